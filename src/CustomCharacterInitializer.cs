/*
 * Builds a Character from fixed stats and a new representation and hands it to the
 * CharacterBehaviour on the same object.
 */
using UnityEngine;

public class CustomCharacterInitializer : MonoBehaviour
{
    private Character character;
    private CharacterBehaviour characterBehaviour;
    private CharacterStats characterStats;
    private CharacterRepresentation representation;

    /// <summary>
    /// Done in Awake so the behaviour holds its character before any Start runs.
    /// </summary>
    void Awake()
    {
        representation = new CharacterRepresentation();
        characterStats = new CharacterStats(1000000, 100, 100, 100, 100 , 100);
        character = new Character(characterStats, representation);
        characterBehaviour = GetComponent<CharacterBehaviour>();
        characterBehaviour.AssignCharacter(character);
    }
}

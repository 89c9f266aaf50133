/*
 * Instantiates one copy of the prefab as a child of every active CharacterBehaviour in the scene
 * when called.
 */
using UnityEngine;

public class GiveAllCharactersPrefab : MonoBehaviour
{
    [SerializeField] private GameObject prefab;

    public void GiveAllCharactersMyPrefab()
    {
        var allCharacters = FindObjectsOfType<CharacterBehaviour>();

        foreach (var characterBehaviour in allCharacters)
        {
            Instantiate(prefab, characterBehaviour.transform);
        }
    }
}

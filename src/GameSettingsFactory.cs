using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The settings of one game: its survivor characters, one per name, all starting with the same
/// stats. It lives in the game scene, so every new game starts with fresh characters.
/// </summary>
public class GameSettingsFactory : GameObjectSingleton<GameSettingsFactory>
{
    [SerializeField]
    private string[] survivorNames = { "Jack", "Rosa", "Hank", "Lou" };

    private List<Character> characters;

    protected override bool dontDestroyOnLoad
    {
        get { return false; }
    }

    public List<Character> Characters
    {
        get
        {
            if (characters == null)
            {
                // Health, stamina, strength, agility, perception (sight range and aim), luck (crits).
                characters = survivorNames.Select(n => new Character(new CharacterStats(150, 150, 50, 50, 10, 20),
                    new CharacterRepresentation { Name = n })).ToList();
            }
            return characters;
        }
    }
}

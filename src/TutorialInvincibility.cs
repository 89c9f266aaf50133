/*
 * Makes the first surviving character invincible once at least three characters are fully damaged.
 * When a wave is won, it clears invincibility on every tracked character and drops all its
 * subscriptions.
 */
using System.Linq;
using UnityEngine;

public class TutorialInvincibility : MonoBehaviour
{
    private IDamagable[] characters;

    private CharacterBehaviour chosenChar;

    private RAGameManager gameManager;



    public void EnableInvincibility()
    {
        this.gameManager = RAGameManager.FindInstance();
        this.gameManager.WaveWon += this.disableInvincibility;

        // The characters are stored as IDamagable, so setting Invincible later needs a cast back
        // to CharacterBehaviour.
        this.characters = FindObjectsOfType<CharacterBehaviour>();
        foreach (var item in this.characters)
        {
            item.ReceivedDamage += this.checkForInvincibility;
        }
    }


    private void checkForInvincibility(IDamagable character, Damage dmg)
    {
        if (!character.IsCompletelyDamaged)
        {
            return;
        }

        // Example: with four characters, the third death triggers the check and the fourth
        // character becomes invincible. With three, nobody is left standing and nothing changes.
        if (this.characters.Count(t => t.IsCompletelyDamaged) < 3)
        {
            return;
        }

        // Every later death past three repeats this, and it picks the first still-standing
        // character in scene-query order.
        var survivor = this.characters.FirstOrDefault(t => !t.IsCompletelyDamaged) as CharacterBehaviour;
        if (survivor != null)
        {
            survivor.Invincible = true;
        }
    }

    private void disableInvincibility(int wave)
    {
        foreach (var item in this.characters)
        {
            var character = item as CharacterBehaviour;
            character.Invincible = false;
        }
        unsubscribeEvents();
    }

    private void unsubscribeEvents()
    {
        this.gameManager.WaveWon -= this.disableInvincibility;
        foreach (var item in this.characters)
        {
            item.ReceivedDamage -= this.checkForInvincibility;
        }
    }
}

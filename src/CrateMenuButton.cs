/*
 * Shows the indicator and plays the child crate's waiting-for-open animation while any loaded loot
 * crate is unlocked; otherwise it hides and stops both.
 */
using ZENRIVAN.Games.RA.Game.CrateSystem;
using UnityEngine;

public class CrateMenuButton : MonoBehaviour 
{
    [SerializeField]
    GameObject indicator;

    [SerializeField]
    LootCrateManager lootCrateManager;

    LootCrateInstanceRepresentation lootCrate;

    void Start()
    {
        // Found before CheckCrates runs, since ResetButton and StartWiggle both use it.
        lootCrate = GetComponentInChildren<LootCrateInstanceRepresentation>();

        lootCrateManager.Load();
        CheckCrates();
    }

    public void CheckCrates()
    {
        // Resetting first leaves the button idle when no crate is unlocked; the loop stops at the
        // first unlocked crate, so the wiggle starts only once.
        ResetButton();

        foreach (LootCrateInstance crate in lootCrateManager.LootCrates)
        {
            if (crate.IsUnlocked)
            {
                StartWiggle();
                break;
            }
        }
    }

    public void StartWiggle()
    {
        lootCrate.PlayWaitingForOpenAnimation();
        indicator.SetActive(true);
    }

    public void ResetButton()
    {
        lootCrate.StopAnimations();
        indicator.SetActive(false);
    }
}

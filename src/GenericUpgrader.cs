/*
 * On each upgrade of the linked Upgradable, fires the event of the progression entry with the
 * highest upgradeLevel not above the new level.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public class GenericUpgrader : MonoBehaviour
{
    [SerializeField] private Upgradable upgradable;
    [SerializeField] private UsableProgression[] usableProgression;


    private void Awake()
    {
        upgradable.WasUpgraded += UpgradableOnWasUpgraded;
    }


    private void OnDestroy()
    {
        upgradable.WasUpgraded -= UpgradableOnWasUpgraded;
    }


    private void UpgradableOnWasUpgraded(int newLevel)
    {
        // With entries at 1 and 3, level 2 picks 1 and level 0 picks none, so nothing fires; on
        // equal levels the first listed wins.
        var currentProgression = usableProgression
            .Where(u => u.upgradeLevel <= newLevel)
            .OrderByDescending(u => u.upgradeLevel)
            .FirstOrDefault();

        if (currentProgression != null)
        {
            currentProgression.upgradeEvent.Invoke();
        }
    }


    [Serializable]
    public class UsableProgression
    {
        public int upgradeLevel;
        public UnityEvent upgradeEvent;
    }
}

/*
 * Saves each Upgradable's level to the encrypted save file whenever it changes, and restores saved
 * levels on start. Listeners are attached in OnEnable before Start loads, so restoring a level
 * fires WasUpgraded and writes the same value back.
 */
using ZENRIVAN.SaveX;
using UnityEngine;
using System;
using System.Collections.Generic;

public class UpgradePersistency : MonoBehaviour
{
    bool loading;
    private Upgradable[] upgradables;
    /// <summary>
    /// Keeps each subscribed delegate so that OnDisable can remove exactly the same instances.
    /// </summary>
    private readonly Dictionary<Upgradable, Action<int>> upgradeCallbackActions = new Dictionary<Upgradable, Action<int>>();

    private void Start()
    {
        loadProgress();
    }

    void loadProgress() {
        foreach(var upgradable in upgradables)
            LoadProgressForUpgradable(upgradable);
    }

    private void OnEnable()
    {
        upgradables = FindObjectsOfType<Upgradable>();
        foreach (var u in upgradables) {
            // A per-iteration copy for the lambda to capture.
            var uTmp = u;
            Action<int> action = (level) => U_WasUpgraded(uTmp, level);
            u.WasUpgraded += action;
            upgradeCallbackActions.Add(u, action);
        }
    }

    private void OnDisable() {
        if (upgradables == null)
            return;

        foreach (var callbackAction in upgradeCallbackActions)
            callbackAction.Key.WasUpgraded -= callbackAction.Value;
        upgradeCallbackActions.Clear();
    }

    private void U_WasUpgraded(Upgradable u, int upgradeLevel)
    {
        SaveFactory.CryptedSaveFile.SetInt(saveKeyForUpgradeable(u), upgradeLevel);
        SaveFactory.CryptedSaveFile.Save();
    }

    static void LoadProgressForUpgradable(Upgradable u) {
        // The current level is the default, so an upgradable with no saved entry keeps its
        // starting level. For example, ID fire reads the key upgradable_fire.
        var upgradeLevel = SaveFactory.CryptedSaveFile.GetInt(saveKeyForUpgradeable(u), u.CurrentLevel);
        u.SetUpgradeLevel(upgradeLevel);
    }

    private static string saveKeyForUpgradeable(Upgradable u)
    {
        return "upgradable_" + u.ID;
    }
}

/*
 * Switches on the first active child toggle when enabled and switches every child toggle off when
 * disabled.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SelectFirstAvailableToggleOnEnable : MonoBehaviour
{
    Toggle[] toggles;

    void OnEnable()
    {
        // Without the includeInactive argument only active toggles are returned, so the first
        // entry is an active one.
        toggles = GetComponentsInChildren<Toggle>();
        selectFirst();
    }

    void selectFirst()
    {
        var first = toggles.FirstOrDefault();
        if (first == null)
        {
            return;
        }
        first.isOn = first.gameObject.activeInHierarchy;
    }

    void OnDisable()
    {
        // Passing true here also resets toggles that are currently inactive.
        toggles = GetComponentsInChildren<Toggle>(true);
        if (toggles == null)
        {
            return;
        }
        foreach (var toggle in toggles)
        {
            toggle.isOn = false;
        }
    }
}

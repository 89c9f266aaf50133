/*
 * Keeps a Text label showing the current prestige level, redrawn whenever the prestige level
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrestigeLevelTextUI : MonoBehaviour
{
    IPrestigeLevel prestigeLevel;
    [SerializeField]
    Text text;
    [SerializeField]
    bool showNextYear;
    readonly string textTemplate = "year_x";

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable means a disabled label gets no updates
        // until it is enabled again.
        prestigeLevel = PrestigeManager.FindInstance();
        prestigeLevel.PrestigeLevelChanged += PrestigeChanged;
    }

    void OnDisable()
    {
        prestigeLevel.PrestigeLevelChanged -= PrestigeChanged;
    }

    void Start()
    {
        // Start runs after the first OnEnable, so prestigeLevel is already set when the initial
        // text is written.
        PrestigeChanged(prestigeLevel.CurrentPrestigeLevel);
    }

    private void PrestigeChanged(int level)
    {
        if (showNextYear)
        {
            // With showNextYear set, level 3 is displayed as 4.
            level++;
        }
        // The localized template is expected to contain a {0} placeholder for the level.
        text.text = string.Format(Loca.Get(textTemplate), level);
    }
}

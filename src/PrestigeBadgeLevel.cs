/*
 * Provides a badge level equal to the prestige level. While enabled it listens to the prestige
 * manager, copies each new level into BadgeLvl and raises BadgeLevelChanged. Start pushes the
 * current level once, so badges show it before any change arrives.
 */
using UnityEngine;

public class PrestigeBadgeLevel : MonoBehaviour, IBadgeLevel
{    
    public int BadgeLvl { get; set; }
    public event System.Action BadgeLevelChanged;

    private IPrestigeLevel prestigeManager;

    private void OnEnable()
    {
        prestigeManager = PrestigeManager.FindInstance();
        prestigeManager.PrestigeLevelChanged += adjustBadgeLevel;
    }

    private void OnDisable()
    {
        if (prestigeManager != null)
        {
            prestigeManager.PrestigeLevelChanged -= adjustBadgeLevel;
        }
    }

    private void Start()
    {
        adjustBadgeLevel(prestigeManager.CurrentPrestigeLevel);
    }

    private void adjustBadgeLevel(int level)
    {
        BadgeLvl = level;
        if(BadgeLevelChanged != null)
        {
            BadgeLevelChanged();
        }
    }
}

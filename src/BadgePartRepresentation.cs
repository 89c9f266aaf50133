using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using Sirenix.OdinInspector;
using DG.Tweening;

/// <summary>
/// Shows the badge state for the highest configured level not above the current badge level.
/// </summary>
public class BadgePartRepresentation : SerializedMonoBehaviour
{
    [System.Serializable]
    public struct BadgeStateForLevel
    {
        public bool Enabled;
        public BadgeColor Color;
        public int BadgeLevel;
    }

    [SerializeField]
    private IBadgeLevel badgeLevel;

    [SerializeField]
    private BadgeStateForLevel[] badgeStates;

    [SerializeField]
    private Image colorablePart;

    // Listens from Awake to OnDestroy, since a hidden badge part must still hear the level change
    // that shows it again.
    private void Awake()
    {
        badgeLevel.BadgeLevelChanged += adjustRepresentation;
    }

    private void OnDestroy()
    {
        if (badgeLevel != null)
        {
            badgeLevel.BadgeLevelChanged -= adjustRepresentation;
        }
    }

    private void Start()
    {
        adjustRepresentation();
    }

    private void adjustRepresentation()
    {
        // badgeStates need no order; the best match is picked by level each time.
        BadgeStateForLevel activeBadge = badgeStates
            .Where(t => t.BadgeLevel <= badgeLevel.BadgeLvl)
            .OrderByDescending(t => t.BadgeLevel)
            .FirstOrDefault();
        /*FirstOrDefault() will return a new instance of BadgeStateForLevel, which will return badgeLevel == 0 if FirstOrDefault is null.
         * For BadgeLevels that is fine, cause it will later check for Enabled*/
            
        if (activeBadge.Color != null)
        {
            // Fades over half a second rather than switching instantly.
            colorablePart.DOColor(activeBadge.Color.Color, 0.5f);
        }

        // No matching state yields the default struct, whose Enabled is false, hiding the badge.
        gameObject.SetActive(activeBadge.Enabled);
    }
}

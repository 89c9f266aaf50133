/*
 * Provides a badge level equal to the user's level from UserLevelFactory. It copies each level
 * change into BadgeLvl and raises BadgeLevelChanged while the component is enabled.
 */
using UnityEngine;

public class UserBadgeLevel : MonoBehaviour, IBadgeLevel
{
    public int BadgeLvl { get; set; }
    public event System.Action BadgeLevelChanged;

    private UserLevel userLevel;

    private void OnEnable()
    {
        userLevel = UserLevelFactory.Instance;
        userLevel.LevelChanged += adjustBadgeLevel;
        // The level is pushed here and again in Start, so BadgeLevelChanged fires twice on the
        // first activation.
        adjustBadgeLevel(userLevel.Level);
    }

    private void OnDisable()
    {
        if (userLevel != null)
        {
            userLevel.LevelChanged -= adjustBadgeLevel;
        }
    }

    private void Start()
    {
        adjustBadgeLevel(userLevel.Level);
    }

    private void adjustBadgeLevel(int level)
    {
        BadgeLvl = level;
        if (BadgeLevelChanged != null)
        {
            BadgeLevelChanged();
        }
    }
}

/*
 * Asset that pairs badge objects with level numbers. The getter returns the array reference
 * itself, so callers see and can change the asset's own entries.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "BadgesForLevel", menuName = "BadgesForLevelList", order = 1)]
public class BadgesForLevels : ScriptableObject
{
    [System.Serializable]
    public struct BadgeForLevel
    {
        public GameObject badgeObject;
        public int forLevel;
    }

    [SerializeField]
    private BadgeForLevel[] levelBadges;

    public BadgeForLevel[] LevelBadges
    {
        get
        {
            return levelBadges;
        }
    }
}

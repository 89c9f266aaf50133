/*
 * Localises the description whose entry is keyed to the level after the given one.
 */
using System.Linq;
using UnityEngine;

public class UpgradeDescriptions : MonoBehaviour {
    [System.Serializable]
    public struct DescriptionForLevel {
        public int level;
        public string description;
    }

    [SerializeField]
    private DescriptionForLevel[] descriptions;

    public string FindDescriptionForLevel(int level) {
        // For example, level 2 looks up the entry with level 3.
        return Loca.Get(descriptions.FirstOrDefault(t => t.level == level + 1).description);

    }
}

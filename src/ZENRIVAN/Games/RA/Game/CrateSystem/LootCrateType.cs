using UnityEngine;

namespace ZENRIVAN.Games.RA.Game.CrateSystem
{
    /// <summary>
    /// A kind of crate: how long it takes to unlock, what it holds, whether a crowbar may force it
    /// and, optionally, its own look in the crate list. Saved crates refer to it by asset name.
    /// </summary>
    [CreateAssetMenu(menuName = "RA/Crates/Loot Crate")]
    public class LootCrateType : ScriptableObject
    {
        [SerializeField]
        private ScriptableDuration unlockDuration;

        [SerializeField]
        private RewardBundleDefinition rewards;

        [SerializeField]
        private bool crowbarOpenable = true;

        [SerializeField]
        private LootCrateInstanceRepresentation crateUIInstanceOverride;

        public ScriptableDuration UnlockDuration
        {
            get { return unlockDuration; }
        }

        public RewardBundleDefinition Rewards
        {
            get { return rewards; }
        }

        public bool CrowbarOpenable
        {
            get { return crowbarOpenable; }
        }

        /// <summary>
        /// Null means the list's default crate look.
        /// </summary>
        public LootCrateInstanceRepresentation CrateUIInstanceOverride
        {
            get { return crateUIInstanceOverride; }
        }
    }
}

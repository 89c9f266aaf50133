using GameAnalyticsSDK;
using UnityEngine;

namespace PS.Games.RA.Game.RewardSystem
{
    /// <summary>
    /// A kind of reward that credits one balance. The resource event is tagged with
    /// GameAnalyticsHelper's current ItemType and ItemId.
    /// </summary>
    public abstract class AbstractRewardType : ScriptableObject
    {
        [SerializeField]
        private Sprite icon;

        public Sprite Icon
        {
            get { return icon; }
        }

        protected abstract IBalance balance { get; }

        protected abstract string currency { get; }

        public void Redeem(long amount)
        {
            GameAnalyticsHelper.Resource(GAResourceFlowType.Source, currency, amount, GameAnalyticsHelper.ItemType, GameAnalyticsHelper.ItemId);
            balance.AddAmount(amount);
        }
    }
}

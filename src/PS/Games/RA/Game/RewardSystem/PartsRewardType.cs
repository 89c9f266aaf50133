/*
 * A parts reward asset: balance reads GameBalance.Instance.PartsBalance afresh on each access, and
 * the currency name is parts.
 */
using UnityEngine;

namespace PS.Games.RA.Game.RewardSystem
{
    [CreateAssetMenu(menuName = "RA/Rewards/Parts Reward")]
    public class PartsRewardType : AbstractRewardType
    {
        protected override IBalance balance
        {
            get { return GameBalance.Instance.PartsBalance; }
        }

        protected override string currency
        {
            get { return "parts"; }
        }
    }
}

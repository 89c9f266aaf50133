/*
 * A scrap reward asset: balance reads GameBalance.Instance.ScrapBalance afresh on each access, and
 * the currency name is scrap.
 */
using UnityEngine;

namespace PS.Games.RA.Game.RewardSystem
{
    [CreateAssetMenu(menuName = "RA/Rewards/Scrap Reward")]
    public class ScrapRewardType : AbstractRewardType
    {
        protected override IBalance balance
        {
            get { return GameBalance.Instance.ScrapBalance; }
        }

        protected override string currency
        {
            get { return "scrap"; }
        }
    }
}

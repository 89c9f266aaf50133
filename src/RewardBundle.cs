using System.Linq;
using PS.Games.RA.Game.RewardSystem;

/// <summary>
/// Rewards handed out together, e.g. a crate's content or a TV reward.
/// </summary>
public class RewardBundle
{
    public RewardBundle(Reward[] rewards)
    {
        Rewards = rewards;
    }

    public Reward[] Rewards { get; private set; }

    public static RewardBundle CreateFromDefintion(RewardBundleDefinition definition)
    {
        return new RewardBundle(definition.Rewards.Select(d => new Reward(d)).ToArray());
    }

    /// <summary>
    /// Credits every reward; calling it twice credits twice.
    /// </summary>
    public void Redeem()
    {
        foreach (Reward reward in Rewards)
        {
            reward.Redeem();
        }
    }
}

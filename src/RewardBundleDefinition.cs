/*
 * An asset holding a serialized array of reward definitions; the getter hands out that same array.
 */
using PS.Games.RA.Game.RewardSystem;
using UnityEngine;

[CreateAssetMenu(menuName = "RA/Rewards/Reward Bundle")]
public class RewardBundleDefinition : ScriptableObject
{
    [SerializeField]
    private RewardDefinition[] rewards;

    public RewardDefinition[] Rewards
    {
        get { return rewards; }
    }
}

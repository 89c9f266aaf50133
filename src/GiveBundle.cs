/*
 * Builds a reward bundle from the serialized definition and redeems it through the redeemer
 * singleton, passing null as the second argument.
 */
using UnityEngine;

public class GiveBundle : MonoBehaviour
{
    [SerializeField]
    private RewardBundleDefinition bundle;


    public void GiveRewardBundle()
    {
        var reward = RewardBundle.CreateFromDefintion(this.bundle);
        GameObjectSingleton<RewardRedeemerController>.Instance.RedeemBundle(reward, null);
    }
}

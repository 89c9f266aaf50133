/*
 * Adds the serialized amount to the player's parts balance when called.
 */
using UnityEngine;

public class GiveParts : MonoBehaviour
{
    [SerializeField]
    private int amount;


    public void GivePartsToPlayer()
    {
        GameBalance.Instance.PartsBalance.AddAmount(this.amount);
    }
}

/*
 * When the object goes back into a pool, kills its transform's DOTween tweens so a recycled pixel
 * stops moving.
 */
using DG.Tweening;
using PS.OptimizationTools;
using UnityEngine;

public class KillBloodAnimationOnReset : MonoBehaviour, IObjectAddedToPool
{
    public void onAddedObjectToPool()
    {
        ShortcutExtensions.DOKill(this.transform);
    }
}

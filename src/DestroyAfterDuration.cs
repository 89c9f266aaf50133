/*
 * Waits the serialized duration from Start, shrinks the object to zero over half a second, then
 * destroys it.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class DestroyAfterDuration : MonoBehaviour
{
    [SerializeField] private float duration;


    // Use this for initialization
    private void Start()
    {
        DestroyAfterSeconds(duration);
    }


    /// <summary>
    /// Each call starts another coroutine, and earlier timers keep running.
    /// </summary>
    public void DestroyAfterSeconds(float timeTODestory)
    {
        StartCoroutine(delayedDestroy(timeTODestory));
    }


    private IEnumerator delayedDestroy(float time)
    {
        yield return new WaitForSeconds(time);

        var tweener = transform.DOScale(Vector3.zero, .5f).SetEase(Ease.InOutExpo);

        tweener.OnComplete(() => { Destroy(gameObject); });
    }
}

/*
 * Half a second after Start, reports finished actions to the TransitionManager singleton.
 */
using UnityEngine;
using System.Collections;

public class HideLoadingScreen : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(routine());
    }

    private IEnumerator routine()
    {
        yield return new WaitForSeconds(0.5f);
        GameObjectSingleton<TransitionManager>.Instance.FinishedActions();
    }
}

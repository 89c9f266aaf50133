using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a gained amount where it was found: after the delay an emission ("+5") appears at the
/// world point, rises and is removed, then the callback runs.
/// </summary>
public abstract class WorldSpaceFeedback<T> : GameObjectSingleton<T> where T : MonoBehaviour
{
    [SerializeField]
    private GameObject emissionPrefab;

    [SerializeField]
    private float riseHeight = 1f;

    [SerializeField]
    private float duration = 1f;

    protected override bool dontDestroyOnLoad
    {
        get { return false; }
    }

    public void ShowPointsEmission(Vector3 worldPosition, long amount, float delay = 0f, Action onFinished = null)
    {
        DOVirtual.DelayedCall(delay, () =>
        {
            GameObject emission = Instantiate(emissionPrefab, worldPosition, Quaternion.identity);
            emission.GetComponentInChildren<Text>().text = "+" + amount;
            emission.transform.DOMove(worldPosition + Vector3.up * riseHeight, duration).OnComplete(() =>
            {
                Destroy(emission);
                if (onFinished != null)
                {
                    onFinished();
                }
            });
        });
    }
}

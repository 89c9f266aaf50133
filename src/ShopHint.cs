/*
 * Pops up a shop hint with a scale tween whenever the upgrade panel reports that an upgrade
 * attempt failed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ShopHint : MonoBehaviour
{
    private UpgradePanel upgradePanel;

    public void ShowHint()
    {
        // Activation comes first so the scale-up is visible while it runs.
        gameObject.SetActive(true);
        gameObject.transform.DOScale(1f, 0.5f).SetEase(Ease.InOutExpo);
    }

    private void Start()
    {
        upgradePanel = FindObjectOfType<UpgradePanel>();
        // The hint starts hidden and its object is deactivated once the half-second shrink
        // finishes.
        HideHint();
        upgradePanel.TriedUpgrade += CheckForHint;
    }

    private void CheckForHint(bool upgraded)
    {
        if (!upgraded)
        {
            ShowHint();
        }
    }

    public void HideHint()
    {
        // Deactivation waits for the tween's completion callback so the shrink plays out.
        gameObject.transform.DOScale(0f, 0.5f).SetEase(Ease.InOutExpo).OnComplete(() => { gameObject.SetActive(false); });
    }
}

using DG.Tweening;
using UnityEngine;

/// <summary>
/// This is a facade for the UI. It is supposed to communicate without needing to know what the GUIs should react to.
/// And therefore nobody should be able to call the GUISpawners animate this's directly.
/// </summary>
public sealed class UIFacade : MonoBehaviour
{
    /// This object has the upgrade GUI as a child.
    [SerializeField]
    private RectTransform upgradeTransform;


    /// This object has the crate GUI as a child.
    [SerializeField]
    private RectTransform crateTransform;

    /// <summary>
    /// This object has the night GUI as a child.
    /// </summary>
    [SerializeField]
    private RectTransform nightTransform;

    /// This object has the HUD GUI as a child.
    [SerializeField]
    private RectTransform hudTransform;

    /// Sets the HUD activation.
    /// <param name="active">If set to <c>true</c> active.</param>
    private void setHudActivation(bool active)
    {
        this.hudTransform.gameObject.SetActive(active);
    }

    /// Sets the upgrade screen activation.
    /// <param name="active">If set to <c>true</c> active.</param>
    private void setUpgradeActivation(bool active)
    {
        this.upgradeTransform.gameObject.SetActive(active);
    }

    /// Sets the night panel screen activation.
    /// <param name="active">If set to <c>true</c> active.</param>
    private void setNightActivation(bool active)
    {
        this.nightTransform.gameObject.SetActive(active);
    }

    /// Sets the crate screen activation.
    /// <param name="active">If set to <c>true</c> active.</param>
    private void setCrateActivation(bool active)
    {
        this.crateTransform.gameObject.SetActive(active);
    }

    /// Display the HUD.
    public void ShowHud()
    {
        this.setHudActivation(true);
        // Killing running tweens first stops a pending hide callback from deactivating the screen
        // after it is shown again.
        hudTransform.DOKill();
        hudTransform.DOScale(Vector3.one, 0.5f);
        // The upgrade screen hides after the HUD appears, so the two briefly animate together.
        HideUpgradeScreen();
    }

    /// Show the upgrade screen.
    public void ShowUpgradeScreen()
    {
        HideHud();
        setUpgradeActivation(true);
        upgradeTransform.DOKill();
        upgradeTransform.DOScale(Vector3.one, 0.5f);
    }

    /// Hide the upgrade screen.
    public void HideUpgradeScreen()
    {
        upgradeTransform.DOKill();
        // A hide grows the screen to twice its size, then deactivates it. A later show scales it
        // back to one.
        var tween = upgradeTransform.DOScale(Vector3.one * 2f, 0.25f);
        tween.OnComplete(() =>
        {
            setUpgradeActivation(false);
        });
    }

    /// Show the crate screen.
    public void ShowCrateScreen()
    {
        HideHud();
        setCrateActivation(true);
        crateTransform.DOKill();
        crateTransform.DOScale(Vector3.one, 0.5f);
    }

    /// Hides the crate screen.
    public void HideCrateScreen()
    {
        crateTransform.DOKill();
        var tween = crateTransform.DOScale(Vector3.one * 2f, 0.25f);
        tween.OnComplete(() =>
        {
            setCrateActivation(false);
        });
    }

    public void ShowNightScreen()
    {
        // The crate screen is closed here because night mode replaces it.
        HideHud();
        setNightActivation(true);
        HideCrateScreen();
        nightTransform.DOKill();
        nightTransform.DOScale(Vector3.one, 0.5f);
    }

    public void HideNightScreen()
    {
        nightTransform.DOKill();
        var tween = nightTransform.DOScale(Vector3.one * 2f, 0.25f);
        tween.OnComplete(() =>
        {
            setNightActivation(false);
        });
        // The HUD shows while the night screen is still animating out.
        ShowHud();
    }

    public void HideHud()
    {
        hudTransform.DOKill();
        var tween = hudTransform.DOScale(Vector3.one * 2f, 0.25f);
        tween.OnComplete(() =>
        {
            setHudActivation(false);
        });
    }
}

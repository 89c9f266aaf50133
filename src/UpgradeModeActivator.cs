/*
 * Switches between upgrade mode and map mode. Upgrade mode shows the upgrade screen and locks the
 * camera to the base; the scene starts in upgrade mode.
 */
using UnityEngine;

public class UpgradeModeActivator : MonoBehaviour {
    [SerializeField]
    private ZoomToBase camera;
    [SerializeField]
    private UIFacade ui;
    public bool UpgradeModeEnabled { get; set; }

    public void EnableUpgradeMode() {
        ui.ShowUpgradeScreen();
        camera.LockToBase();
        UpgradeModeEnabled = true;
    }

    public void DisableUpgradeMode() {
        ui.HideUpgradeScreen();
        camera.LockToMap();
        UpgradeModeEnabled = false;
    }

    void Start() {
        EnableUpgradeMode();
    }
}

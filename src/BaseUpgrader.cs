/*
 * On each left mouse button press, finds the 2D collider under the pointer and, when that object
 * carries an Upgradable, opens the upgrade panel for it.
 */
using UnityEngine;

public sealed class BaseUpgrader : MonoBehaviour {
    
    [SerializeField]
    private UpgradePanel upgradePanel;

    void Update() {
        if (Input.GetMouseButtonDown(0))
            clickToOpenUpgrade();
    }

    private void clickToOpenUpgrade() {
        var hitResult = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
        if(hitResult.collider == null)
            return;
        
        Upgradable upgradable = hitResult.collider.GetComponent<Upgradable>();
        if(upgradable == null)
            return;

        upgradePanel.ShowUpgradable(upgradable);
    }

}

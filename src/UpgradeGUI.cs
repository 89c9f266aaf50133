/*
 * Holds the serialized upgradables and shows a requested one in the upgrade panel after half a
 * second, using a coroutine.
 */
using System.Collections;
using UnityEngine;

public sealed class UpgradeGUI : MonoBehaviour
{
    [SerializeField]
    private Upgradable[] upgradables;

    [SerializeField]
    private UpgradePanel upgradePanel;

    public Upgradable[] Upgradables
    {
        get
        {
            return this.upgradables;
        }
    }

    public void ShowUpgradePanel(Upgradable upgradable)
    {
        this.StartCoroutine(this.deferShow(upgradable));
    }

    private IEnumerator deferShow(Upgradable upgradable)
    {
        // This uses scaled time, so the wait stalls while the time scale is zero.
        yield return new WaitForSeconds(0.5f);
        this.upgradePanel.ShowUpgradable(upgradable);
    }
}

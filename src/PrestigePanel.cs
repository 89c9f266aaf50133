/*
 * Drives the prestige panel: toggles its animator state, shows the upgrade cost and wires the
 * upgrade button to the prestige manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrestigePanel : MonoBehaviour {

    [SerializeField]
    Text costText;

    [SerializeField]
    Button upgradeButton;

    [SerializeField]
    private Animator animator;

    private PrestigeManager prestigeManager;

    // Use this for initialization
    void Start()
    {
        prestigeManager = FindObjectOfType<PrestigeManager>();
    }

    /// <summary>
    /// Depends on Start having already found the prestige manager.
    /// </summary>
    public void ShowPrestigePanel(bool state)
    {
        animator.SetBool("YearPanelState", state);
        updateCost();
        // Clearing listeners first keeps repeated calls from stacking several upgrade handlers on
        // the button.
        upgradeButton.onClick.RemoveAllListeners();
        upgradeButton.onClick.AddListener(() =>
        {
            // The cost is refreshed only after a successful upgrade; a failed attempt leaves the
            // shown value unchanged.
            if (prestigeManager.TryUpgrade())
            {
                updateCost();
            }
        });
    }

    private void updateCost()
    {
        costText.text = NumberToString.Format(prestigeManager.Cost.Parts);
    }
}

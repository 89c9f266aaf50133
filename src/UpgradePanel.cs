/*
 * Displays one upgradable's name, levels, cost, description and lock or max state, and wires the
 * upgrade button to attempt the upgrade. Start hides the detail elements. ShowUpgradable activates
 * the panel, fills in the content and rebinds the button. Each click plays a yes or no stamp
 * animation, redraws the panel and reports the result through TriedUpgrade.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public sealed class UpgradePanel : MonoBehaviour
{
    [SerializeField]
    private Text costText;

    [SerializeField]
    private Text currentLevelText;

    [SerializeField]
    private Text nextlevelText;

    [SerializeField]
    private GameObject levelHolder;

    [SerializeField]
    private GameObject nameHolder;

    [SerializeField]
    private GameObject unlockHolder;

    [SerializeField]
    private GameObject descriptionHolder;

    [SerializeField]
    private GameObject maxHolder;

    [SerializeField]
    private GameObject priceHolder;

    [SerializeField]
    private Text description;

    [SerializeField]
    private Image lockImage;

    [SerializeField]
    private Text nameText;

    [SerializeField]
    private Button upgradeButton;

    [SerializeField]
    private Animator animator;

    [SerializeField]
    private GameObject defaultPanel;

    public event Action<bool> TriedUpgrade;

    private void Start()
    {
        this.setupDefaultContent();
    }

    private void setupDefaultContent()
    {
        levelHolder.SetActive(false);
        upgradeButton.gameObject.SetActive(true);
        priceHolder.SetActive(false);
        unlockHolder.SetActive(false);
        maxHolder.SetActive(false);
        lockImage.enabled = false;
        upgradeButton.gameObject.SetActive(false);
        nameHolder.gameObject.SetActive(false);
        descriptionHolder.SetActive(false);
    }

    public void ShowUpgradable(Upgradable u)
    {
        this.gameObject.SetActive(true);
        this.setupContent(u);
        // Clearing old listeners first keeps one handler per click. Without it, each
        // ShowUpgradable call, including the redraw after a click, would add another upgrade
        // attempt.
        upgradeButton.onClick.RemoveAllListeners();
        upgradeButton.onClick.AddListener(() =>
        {
            var result = u.TryUpgrade();

            animator.SetTrigger(result ? "YesStamp" : "NoStamp");

            // Redrawing after the attempt shows the new level and cost, or the max state after the
            // last level is bought.
            ShowUpgradable(u);
            if (this.TriedUpgrade != null)
            {
                this.TriedUpgrade(result);
            }
        });
    }

    private void setupContent(Upgradable u)
    {
        defaultPanel.SetActive(false);
        priceHolder.SetActive(true);
        upgradeButton.gameObject.SetActive(true);
        nameHolder.gameObject.SetActive(true);
        descriptionHolder.SetActive(true);

        // Level 0 shows the lock and the unlock text. Levels below max show the current and next
        // levels. The max level hides the price, button and description. A level above max matches
        // no branch and keeps the holder states set above.
        if (u.CurrentLevel == 0)
        {
            lockImage.enabled = true;
            levelHolder.SetActive(false);
            unlockHolder.SetActive(true);
            maxHolder.SetActive(false);
        }
        else if (u.CurrentLevel < u.MaxLevel)
        {
            levelHolder.SetActive(true);
            unlockHolder.SetActive(false);
            maxHolder.SetActive(false);
            lockImage.enabled = false;
        }
        else if (u.CurrentLevel == u.MaxLevel)
        {
            levelHolder.SetActive(false);
            priceHolder.SetActive(false);
            unlockHolder.SetActive(false);
            maxHolder.SetActive(true);
            lockImage.enabled = false;
            upgradeButton.gameObject.SetActive(false);
            descriptionHolder.SetActive(false);
        }

        var upgradeDescriptions = u.GetComponent<UpgradeDescriptions>();
        if (upgradeDescriptions != null)
        {
            var descr = upgradeDescriptions.FindDescriptionForLevel(u.CurrentLevel);
            // When no description exists for the level, the previous text stays.
            if (descr != null)
            {
                description.text = descr;
            }
        }

        // These texts are filled in every state, even when their holders are hidden. At max level
        // the next-level text shows one past the max.
        currentLevelText.text = u.CurrentLevel.ToString();
        nextlevelText.text = (u.CurrentLevel + 1).ToString();

        costText.text = NumberToString.Format(u.NextLevelCost);
        nameText.text = u.Name;
    }
}

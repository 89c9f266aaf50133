/*
 * Shows an upgrade category's icons and highlights its background when the owned parts cover the
 * next level cost and the upgrade is below its max level. It listens to parts balance changes
 * while enabled. Setup stores the upgradable and applies the current balance right away.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeCategoryButton : MonoBehaviour
{
    [SerializeField]
    private Image icon;

    [SerializeField]
    private Image background;

    [SerializeField]
    private Toggle toggle;

    [SerializeField]
    private Color upgradePossibleColor;

    private Upgradable myUpgradable;

    private void OnEnable()
    {
        GameBalance.Instance.PartsBalance.BalanceChanged += this.PartsBalanceOnBalanceChanged;
    }

    private void OnDisable()
    {
        GameBalance.Instance.PartsBalance.BalanceChanged -= this.PartsBalanceOnBalanceChanged;
    }

    private void PartsBalanceOnBalanceChanged(float partsAmount)
    {
        setBackgroundAccordingToOwnedParts(partsAmount);
        this.StartCoroutine(this.deferedCheck(partsAmount));
    }

    private void setBackgroundAccordingToOwnedParts(float partsAmount)
    {
        background.color = Color.white;
        // Example: with a cost of 100, 120 parts and level 2 of 5, the background takes the
        // upgrade-possible color. At level 5 of 5 it stays white whatever the balance.
        if (partsAmount >= this.myUpgradable.NextLevelCost && myUpgradable.CurrentLevel < myUpgradable.MaxLevel)
        {
            background.color = this.upgradePossibleColor;
        }
    }

    private IEnumerator deferedCheck(float partsAmount)
    {
        // Waiting one frame lets the check see cost and level values that change later in the same
        // frame as the balance event.
        yield return null;
        this.setBackgroundAccordingToOwnedParts(partsAmount);
    }

    public void Setup(Upgradable upgradable)
    {
        myUpgradable = upgradable;
        icon.sprite = upgradable.Meta.inactiveSprite;
        var image = toggle.targetGraphic as Image;
        if (image)
        {
            image.sprite = upgradable.Meta.activeSprite;
        }
        toggle.group = toggle.GetComponentInParent<ToggleGroup>();
        this.PartsBalanceOnBalanceChanged(GameBalance.Instance.PartsBalance.Amount);
    }
}

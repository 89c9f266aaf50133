/*
 * Places arrow prefabs on loot. Scrap gets the plain arrow, while crates and crowbars get the
 * special arrow. Hints go either on one given loot object or on every matching object found in the
 * scene at the time of the call. Each arrow is instantiated without a parent and then attached to
 * its loot by the shared transform setup.
 */
using UnityEngine;

public class HintGenerator : MonoBehaviour
{
    [SerializeField]
    private GameObject hintArrow;

    [SerializeField]
    private GameObject specialHintArrow;


    /// <summary>
    /// The type checks are independent, so a loot object matching several of these types gets one
    /// arrow per match, and loot of none of them gets no arrow.
    /// </summary>
    public void AddHintToLoot(AbstractCurrencyLoot loot)
    {
        if (loot is ScrapItem)
        {
            var instance = Instantiate(this.hintArrow);
            this.setupTransform(instance.transform, hintArrow, loot.transform);
        }

        if (loot is LootCrateWorldObject)
        {
            var instance = Instantiate(this.specialHintArrow);
            this.setupTransform(instance.transform, specialHintArrow, loot.transform);
        }

        if (loot is CrowbarLoot)
        {
            var instance = Instantiate(this.specialHintArrow);
            this.setupTransform(instance.transform, specialHintArrow, loot.transform);
        }
    }

    public void AddHintArrowToEverything()
    {
        var scrapItems = FindObjectsOfType<ScrapItem>();
        var crates = FindObjectsOfType<LootCrateWorldObject>();
        var crowbars = FindObjectsOfType<CrowbarLoot>();
        foreach (var item in scrapItems)
        {
            var instance = Instantiate(this.hintArrow);
            this.setupTransform(instance.transform, hintArrow, item.transform);
        }

        foreach (var item in crates)
        {
            var instance = Instantiate(this.specialHintArrow);
            this.setupTransform(instance.transform, specialHintArrow, item.transform);
        }

        foreach (var item in crowbars)
        {
            var instance = Instantiate(this.specialHintArrow);
            this.setupTransform(instance.transform, specialHintArrow, item.transform);
        }
    }

    /// <summary>
    /// Copies the prefab's scale because the fresh instance is parented afterwards.
    /// </summary>
    private void setupTransform(Transform arrow, GameObject prefab, Transform parent)
    {
        arrow.localScale = prefab.transform.localScale;
        // Passing false keeps the copied local scale as it is instead of adjusting it for the
        // parent. The position is then zeroed, so the arrow sits at the loot's origin.
        arrow.SetParent(parent, false);
        arrow.localPosition = Vector3.zero;
    }
}

using UnityEngine;

/// <summary>
/// A container on the map (locker, car boot, ...). Searching it opens it and leaves one of its
/// possible contents, drawn with equal weight, lying where it stood.
/// </summary>
public class SearchableContainer : AbstractCurrencyLoot
{
    [SerializeField]
    private AbstractCurrencyLoot[] possibleContents;

    protected override void lootImpl()
    {
        lootAnimation();
        Instantiate(possibleContents[Random.Range(0, possibleContents.Length)], myTransform.position, Quaternion.identity);
    }
}

/*
 * Every frame, asks the WorldMouseClicker for a clicked world position and rejects it if loot lies
 * there (when enabled) or the optional validator refuses it. Otherwise it raises
 * eventOnMousePosition with that point and reports a use through NotifyUse.
 */
using UnityEngine;

public class ClickerUsable : Usable
{
    private CurrencyLooter currencyLooter;
    [SerializeField] private Vector3UnityEvent eventOnMousePosition;
    private WorldMouseClicker mouseClicker;
    private IPositionValidator positionValidator;


    [SerializeField] private MonoBehaviour positionValidatorProvider;

    [SerializeField] private readonly bool checkForLoot = true;


    private void Start()
    {
        mouseClicker = FindObjectOfType<WorldMouseClicker>();

        // The validator is taken from the provider's GameObject; with no provider, every position
        // passes.
        positionValidator = positionValidatorProvider == null
            ? null
            : positionValidatorProvider.GetComponent<IPositionValidator>();


        currencyLooter = FindObjectOfType<CurrencyLooter>();
    }


    private void Update()
    {
        Vector3 worldPosition;

        // No click this frame means nothing else runs.
        if (!mouseClicker.TryGetWorldPosition(out worldPosition))
        {
            return;
        }

        // A click where LootAtPosition returns an object is skipped, so no use is counted.
        if (checkForLoot && currencyLooter != null && currencyLooter.LootAtPosition(worldPosition) != null)
        {
            return;
        }

        if (positionValidator != null && !positionValidator.ValidPosition(worldPosition))
        {
            return;
        }

        eventOnMousePosition.Invoke(worldPosition);

        NotifyUse();
    }
}

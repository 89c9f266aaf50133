/*
 * AI target handler that steers its character to currency loot and loots it on arrival. Priority
 * grows with nearness and shrinks with the number of enemies around the loot. Crowbar, tombstone
 * and searchable-container loot is skipped, and so is all loot while no weapon is equipped. The
 * path position is cached per target, and scrap pickups are reported to the scene's
 * CurrencyLooter, which is found on enable.
 */
using UnityEngine;

public class CurrencyLootBehaviour : AbstractTargetHandler<AbstractCurrencyLoot>
{
    private CurrencyLooter _currencyLooter;
    private AbstractCurrencyLoot lastTarget;
    private Vector3 lastTargetPosition;
    [SerializeField]
    private LayerMask enemyLayerMask;
    private readonly Collider2D[] overlapAlloc = new Collider2D[10];
    protected override float GetPriorityImpl(AbstractCurrencyLoot target)
    {
        // With a threat factor of 1/n, two enemies nearby and a nearness of 0.8 give a priority of
        // 1 + 0.8 * 0.5 = 1.4.
        return 1 + (nearnessScore(target) * threatFactor(target));
    }

    protected override void HandleImpl(AbstractCurrencyLoot target)
    {
        if(target == null) return;
        var targetPosition = lastTargetPosition;
        // The closest reachable position is computed once per new target and then reused from
        // lastTargetPosition.
        if(target != lastTarget)
        {
            // only if we use a new target
            // we dont want to calculate the path again while targeting
            targetPosition = PathfindingHelper.ClosestPosition(target.Position);
            lastTargetPosition = targetPosition;
        }
        lastTarget = target;

        var dist = Vector3.Distance(targetPosition, CharacterResponsibleFor.Position);
        // Within 5 units the character is set to run. Looting waits until it is within 0.2 units,
        // and each call keeps moving it closer.
        if (dist < 5)
        {
            CharacterResponsibleFor.IsRunning = true;
        }
        CharacterResponsibleFor.MoveTowards(targetPosition);
        bool isDestination = dist < 0.2f;
        if(!isDestination) return;

        target.Loot();
        if (target is ScrapItem)
        {
            _currencyLooter.ScrapLooted();
        }
    }

    protected override bool IsValidTargetImpl(AbstractCurrencyLoot target)
    {
        return CharacterResponsibleFor.Character.Stats.WeaponItemSlot != null && !(target is CrowbarLoot) && !(target is TombstoneReward) && !(target is SearchableContainer);
    }

    private float threatFactor(AbstractCurrencyLoot target)
    {
        // The search radius is three times the loot's CircleCollider2D radius; GetComponent
        // returns null if that component is missing.
        float targetHasToBeNearSize = target.GetComponent<CircleCollider2D>().radius * 3;

        // The shared buffer has 10 slots, so at most 10 colliders, and therefore 10 enemies, can
        // be counted.
        for (int i = 0; i < overlapAlloc.Length; i++)
        {
            overlapAlloc[i] = null;
        }

        // Trigger colliders are excluded for this one query, and the global setting is restored
        // right after.
        var queriesHitTriggers = Physics2D.queriesHitTriggers;
        Physics2D.queriesHitTriggers = false;
        int numberOfColliders = Physics2D.OverlapCircleNonAlloc(target.Position, targetHasToBeNearSize, overlapAlloc, enemyLayerMask.value);
        Physics2D.queriesHitTriggers = queriesHitTriggers;

        int numberOfEnemys = 0;
        for (int i = 0; i < numberOfColliders; i++)
        {
            if(overlapAlloc[i] == null) continue;
            if(overlapAlloc[i].GetComponents<IEnemy>().Length > 0)
            {
                numberOfEnemys++;
            }
        }

        // No enemies gives 1 and n enemies give 1/n; for example, 4 enemies give 0.25.
        if (numberOfEnemys == 0)
        {
            return 1;
        }
        return 1f / numberOfEnemys;
    }

    protected override void doOnEnable()
    {
        _currencyLooter = FindObjectOfType<CurrencyLooter>();
    }
}

/*
 * Counts enemy kills reported by `KillObserver` as a long counter under "kills" in objective
 * memory. Progress is that counter divided by `quantity`. When `enemyType` is set, only
 * `StupidEnemy` instances with the same ID count. Otherwise any `IEnemy` counts. Kills are ignored
 * while the objective is inactive or already completed.
 */
using BitStrap;
using UnityEngine;

[CreateAssetMenu(menuName = "RA/Objectives/Kill Objective")]
public class KillObjectiveDefinition : AbstractObjectiveDefinition
{
    private const string memoryKey = "kills";

    [SerializeField]
    private StupidEnemy enemyType;

    private KillObserver killObserver;

    [SerializeField]
    private int quantity;

    protected override float TrackedProgress
    {
        get
        {
            if (memory == null)
            {
                return 0f;
            }

            // For example, 7 kills with a `quantity` of 10 gives 0.7.
            return (float) memory.RememberLong(memoryKey, 0L) / quantity;
        }
    }

    protected override string formatDescription(string input)
    {
        input = input.Replace("{{quantity}}", quantity.ToString());
        input = input.Replace("{{scope}}", scopeString(scope));
        return input;
    }

    protected override void startImpl()
    {
        killObserver = FindObjectOfType<KillObserver>();
        killObserver.DestroyedDamagable += OnDestroyedDamagable;
        startScope(memoryKey);
    }

    protected override void cleanUpImpl()
    {
        if (killObserver != null)
        {
            killObserver.DestroyedDamagable -= OnDestroyedDamagable;
        }
    }

    private void OnDestroyedDamagable(IDamagable damagable)
    {
        if (!Active)
        {
            return;
        }

        if (Completed)
        {
            return;
        }

        // Destroyed objects that are not enemies are never counted.
        if (!(damagable is IEnemy))
        {
            return;
        }

        // Matching is by ID, so any instance of the configured enemy kind counts, not only the
        // referenced asset.
        if (enemyType != null)
        {
            var stupidEnemy = damagable as StupidEnemy;
            if (stupidEnemy == null || stupidEnemy.ID != enemyType.ID)
            {
                return;
            }
        }

        if (Progress == 0f)
        {
            startScope(memoryKey);
        }

        memory.Increase(memoryKey, 1L);
        // `Completed` is read again after the increment. Because of the early return above, this
        // branch runs only when this kill changed it.
        if (Completed)
        {
            InjectCompleted();
        }

        notifiyAboutProgress();
    }
}

/*
 * Tracks how many objectives the objective system reports as completed and finishes once that
 * count reaches `quantity`. `startImpl` finds the `ObjectiveSystem` and subscribes to its
 * completion event, and `cleanUpImpl` removes that handler. After each completion the progress is
 * checked, and listeners are notified.
 */
using BitStrap;
using UnityEngine;

[CreateAssetMenu(menuName = "RA/Objectives/Completed Missions Num Objective")]
public class CompleteNumMissionsObjectiveDefinition : AbstractObjectiveDefinition
{
    [SerializeField]
    private int quantity;

    private ObjectiveSystem objSystem;

    protected override string formatDescription(string input)
    {
        input = input.Replace("{{quantity}}", quantity.ToString());
        return input;
    }

    protected override float TrackedProgress
    {
        get
        {
            // Until `startImpl` has found the objective system, progress reads as zero.
            if (objSystem == null)
            {
                return 0f;
            }

            // Every id in the completed list counts, including ids completed before this objective
            // started. For example, 3 completed ids with a `quantity` of 5 gives 0.6.
            return (float) objSystem.ObjectiveState.CompletedObjectiveIds.Length / quantity;
        }
    }

    protected override void cleanUpImpl()
    {
        if (objSystem != null)
        {
            objSystem.ObjectiveState.ObjectiveCompleted -= OnObjectiveCompleted;
        }
    }

    protected override void startImpl()
    {
        objSystem = FindObjectOfType<ObjectiveSystem>();
        objSystem.ObjectiveState.ObjectiveCompleted += OnObjectiveCompleted;
    }

    private void OnObjectiveCompleted(IGameObjective completedObjective)
    {
        // The threshold check runs before the progress notification, so completion is injected
        // before listeners are told about the new value.
        if (TrackedProgress >= 1f)
        {
            InjectCompleted();
        }

        notifiyAboutProgress();
    }
}

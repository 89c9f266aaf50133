/*
 * Adds score gained since start to a long counter under "points" in objective memory. Each
 * `PointsChanged` value is compared with `lastKnownPoints`, and the difference is added. Progress
 * is the stored total divided by `quantity`. Changes are ignored while the objective is inactive
 * or completed.
 */
using BitStrap;
using UnityEngine;

[CreateAssetMenu(menuName = "RA/Objectives/Score Objective")]
public class PointsObjectiveDefinition : AbstractObjectiveDefinition
{
    private const string memoryKey = "points";
    private long lastKnownPoints;

    [SerializeField]
    private int quantity;

    private GameSessionStats sessionStats;

    protected override float TrackedProgress
    {
        get
        {
            if (memory == null)
            {
                return 0f;
            }

            return (float) memory.RememberLong(memoryKey, 0L) / quantity;
        }
    }

    protected override string formatDescription(string input)
    {
        input = input.Replace("{{quantity}}", quantity.ToString());
        input = input.Replace("{{scope}}", scopeString(scope));
        return input;
    }


    protected override void cleanUpImpl()
    {
        if (sessionStats != null)
        {
            sessionStats.PointsChanged -= OnPointsChanged;
        }
    }

    protected override void startImpl()
    {
        sessionStats = GameSessionStatsFactory.Instance;
        sessionStats.PointsChanged += OnPointsChanged;
        startScope(memoryKey);
        // The baseline is taken here, so points held when the objective starts are not counted.
        lastKnownPoints = sessionStats.Points;
    }

    private void OnPointsChanged(long points)
    {
        if (!Active)
        {
            return;
        }

        if (Completed)
        {
            return;
        }

        // For example, a last value of 200 and a new value of 350 adds 150.
        var increase = points - lastKnownPoints;
        lastKnownPoints = points;

        if (Progress == 0f)
        {
            startScope(memoryKey);
        }

        memory.Increase(memoryKey, increase);
        // `Completed` is read again after the increment. Because of the early return above, this
        // branch runs only when this change altered it.
        if (Completed)
        {
            InjectCompleted();
        }

        notifiyAboutProgress();
    }
}

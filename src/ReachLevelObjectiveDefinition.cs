/*
 * Completes when the user level from `UserLevelFactory` reaches `levelToReach`, and checks this
 * again on every `LevelChanged` event. Progress reads the live level, with no stored memory.
 */
using System;
using UnityEngine;

[CreateAssetMenuAttribute(menuName = "RA/Objectives/Reach Level Objective")]
public class ReachLevelObjectiveDefinition : AbstractObjectiveDefinition
{
    [SerializeField]
    private int levelToReach;

    protected override string formatDescription(string input)
    {
        input = input.Replace("{{levelToReach}}", levelToReach.ToString());
        return input;
    }

    protected override float TrackedProgress
    {
        // For example, level 4 with a `levelToReach` of 8 gives 0.5.
        get { return (float) UserLevelFactory.Instance.Level / levelToReach; }
    }

    protected override void cleanUpImpl()
    {
        UserLevelFactory.Instance.LevelChanged -= OnLevelChanged;
    }

    private void OnLevelChanged(int level)
    {
        // The threshold check runs before the progress notification, so completion is injected
        // first.
        if (TrackedProgress >= 1f)
        {
            InjectCompleted();
        }

        notifiyAboutProgress();
    }

    protected override void startImpl()
    {
        UserLevelFactory.Instance.LevelChanged += OnLevelChanged;
    }
}

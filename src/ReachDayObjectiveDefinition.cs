/*
 * Completes once the game manager's wave number reaches `dayToReach`, and checks this on every
 * wave start. Until `startImpl` has found the manager, progress reads as zero.
 */
using BitStrap;
using UnityEngine;

[CreateAssetMenuAttribute(menuName = "RA/Objectives/Reach Day Objective")]
public class ReachDayObjectiveDefinition : AbstractObjectiveDefinition
{
    private RAGameManager gameManager;

    [SerializeField]
    private int dayToReach;

    protected override string formatDescription(string input)
    {
        input = input.Replace("{{dayToReach}}", dayToReach.ToString());
        return input;
    }


    protected override float TrackedProgress
    {
        get
        {
            if (gameManager == null)
            {
                return 0f;
            }

            // For example, wave 3 with a `dayToReach` of 10 gives 0.3.
            return (float) gameManager.WaveInfo.WaveNumber / dayToReach;
        }
    }

    protected override void cleanUpImpl()
    {
        if (gameManager != null)
        {
            gameManager.WaveStarted -= OnWaveStarted;
        }
    }

    private void OnWaveStarted(int wave)
    {
        // Once completed, later wave starts neither inject completion nor notify listeners.
        if (Completed)
        {
            return;
        }

        if (TrackedProgress >= 1f)
        {
            InjectCompleted();
        }

        notifiyAboutProgress();
    }

    protected override void startImpl()
    {
        gameManager = RAGameManager.FindInstance();
        gameManager.WaveStarted += OnWaveStarted;
    }
}

/*
 * Multiplies the round length by changeFactor on start and divides it back out on cleanup.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "RA/Events/Day Duration Change")]
public class DayDurationChangeEvent : AbstractGameEvent
{
    [SerializeField] float changeFactor;
    RAGameManager gameManager;

    public override void CleanupEvent()
    {
        if (gameManager == null)
            return;
        Active = false;
        // Dividing by the same factor undoes the start: 60 s × 1.5 = 90 s, then 90 / 1.5 = 60 s.
        gameManager.RoundLengthInSeconds /= changeFactor;
    }

    public override void StartEvent()
    {
        gameManager = RAGameManager.FindInstance();

        if (gameManager == null)
            return;

        Active = true;
        gameManager.RoundLengthInSeconds *= changeFactor;
    }
}

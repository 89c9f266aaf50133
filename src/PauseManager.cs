using UnityEngine;

/// <summary>
/// Pauses and resumes game time.
/// </summary>
public class PauseManager : MonoBehaviour
{
    public void SetPaused(bool paused)
    {
        Time.timeScale = paused ? 0f : 1f;
    }
}

/*
 * Forwards the night started event of the scene's NightMode object to an inspector-assigned
 * UnityEvent while this component is enabled.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnNightModeEvent : MonoBehaviour
{
    private NightMode window;

    public UnityEvent onNightMode;

    private void OnEnable()
    {
        this.window = FindObjectOfType<NightMode>();
        this.window.NightStarted += this.onNightModeStarted;
    }

    /// <summary>
    /// Detaches from the cached instance so that the handler stops firing.
    /// </summary>
    private void OnDisable()
    {
        this.window.NightStarted -= this.onNightModeStarted;
    }

    private void onNightModeStarted()
    {
        this.onNightMode.Invoke();
    }
}

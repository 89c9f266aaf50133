/*
 * Relays the crate panel opened event of the scene's NightMode object to an inspector-assigned
 * UnityEvent while this component is enabled.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnCrateScreenOpenEvent : MonoBehaviour
{
    private NightMode window;

    public UnityEvent OnCratePanelOpened;

    private void OnEnable()
    {
        this.window = FindObjectOfType<NightMode>();
        this.window.CratePanelOpened += this.onCratePanelOpened;
    }

    private void OnDisable()
    {
        // Unsubscribes from the same instance that OnEnable found and cached.
        this.window.CratePanelOpened -= this.onCratePanelOpened;
    }

    private void onCratePanelOpened()
    {
        OnCratePanelOpened.Invoke();
    }
}

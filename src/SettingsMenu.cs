/*
 * Tracks whether the settings container is open, sets the animator's "open" bool to match, and
 * raises OnOpenStateChanged with the new state after each Toggle or ForceState.
 */
using System;
using UnityEngine;

public class SettingsMenu : MonoBehaviour
{
    [SerializeField]
    private bool isOpen;
    [SerializeField]
    private Animator animator;

    public event Action<bool> OnOpenStateChanged;
    public bool IsOpen => isOpen;

    private readonly int containerActiveId = Animator.StringToHash("open");

    public void Toggle()
    {
        isOpen = !isOpen;
        SetContainerState(isOpen);
    }

    public void ForceState(bool state)
    {
        isOpen = state;
        SetContainerState(isOpen);
    }

    private void SetContainerState(bool state)
    {
        animator.SetBool(containerActiveId, state);
        // The event is raised even when ForceState passes the state the menu already had.
        if (OnOpenStateChanged != null)
        {
            OnOpenStateChanged(state);
        }
    }

}

using System;
using UnityEngine;

/// <summary>
/// Shows the loading screen, runs an action behind it (a scene load) and hides it again when the new
/// scene reports its actions finished. It is kept across scene loads.
/// </summary>
public class TransitionManager : GameObjectSingleton<TransitionManager>
{
    [SerializeField]
    private GameObject loadingScreen;

    public void ActionBehindLoadingScreen(Action action)
    {
        if (loadingScreen != null)
            loadingScreen.SetActive(true);
        action();
    }

    public void FinishedActions()
    {
        if (loadingScreen != null)
            loadingScreen.SetActive(false);
    }
}

using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public sealed class DelayedLoadMenu : MonoBehaviour
{
    [SerializeField]
    private float delay;


    /// <summary>
    /// After the delay the main menu loads behind the transition's loading screen.
    /// </summary>
    private IEnumerator Start()
    {
        yield return new WaitForSeconds(delay);
        StartLoading();
        enabled = false;
    }

    static void StartLoading()
    {
        TransitionManager.Instance.ActionBehindLoadingScreen(() => { SceneManager.LoadSceneAsync("Main Menu"); });
    }

    void Update()
    {
        if (Input.anyKeyDown)
        {
            // A key press skips the wait; stopping the coroutine keeps the timer from starting a
            // second load, and disabling keeps later keys from it.
            StopAllCoroutines();
            StartLoading();
            enabled = false;
        }
    }
}

/*
 * Fires an action only after a press is held long enough: StartPressing restarts a countdown that
 * updates a fill image each frame, and StopPressing cancels it and empties the image.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

public class HoldButton : MonoBehaviour
{
    [SerializeField]
    private Image progressImage;

    [SerializeField]
    private float holdTimeNeeded = 1f;

    [SerializeField]
    private UnityEvent buttonAction;

    public void StartPressing()
    {
        StopAllCoroutines();
        StartCoroutine(Counting());
    }

    public void StopPressing()
    {
        StopAllCoroutines();
        progressImage.fillAmount = 0f;
    }


    private IEnumerator Counting()
    {
        float timeleft = holdTimeNeeded;
        while (timeleft > 0f)
        {
            // Fill shrinks from 1 toward 0 as time runs out: with holdTimeNeeded 1 and half a
            // second gone, it shows 0.5.
            progressImage.fillAmount = Mathf.Clamp01(timeleft / holdTimeNeeded);
            timeleft -= Time.deltaTime;
            yield return null;
        }
        buttonAction.Invoke();
    }

}

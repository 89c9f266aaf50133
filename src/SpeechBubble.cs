/*
 * Types out a sequence of localized lines one at a time, playing a speech sound for each line and
 * showing a ready icon once a line is fully typed. A call to nextText during typing completes the
 * tween, and a later call advances to the next line. After the last line, BubbleFinished becomes
 * true, and with no lines it is true from Start.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SpeechBubble : MonoBehaviour
{
    [SerializeField]
    private GameObject textReadyIcon;

    [SerializeField]
    private string[] textStrings;

    [SerializeField]
    private VariableSound speechSound;

    private Text bubbleText;

    private Tween myTween;

    private int bubbleIndex;

    private bool bubbleFinished;

    public bool BubbleFinished
    { get
        {
            return this.bubbleFinished;
        }
    }


    private void Start()
    {
        // This sets the DOTween default for all later tweens, so typing still runs while the
        // game's time scale is zero.
        DOTween.defaultTimeScaleIndependent = true;
        bubbleText = GetComponentInChildren<Text>();
        if (textStrings.Length == 0)
        {
            this.bubbleFinished = true;
            return;
        }

        this.showText();
    }

    public void nextText()
    {
        if (bubbleFinished)
        {
            return;
        }

        // An inactive tween means the line is fully shown. Complete jumps straight to the full
        // text and runs OnComplete, which shows the ready icon.
        if ((!myTween.IsActive()))
        {
            bubbleIndex++;
            // Example: with three lines, a call at index 2 raises the index to 3, which is past
            // the end, so the bubble finishes.
            if (bubbleIndex > textStrings.Length - 1)
            {
                bubbleFinished = true;
                return;
            }
            this.showText();
        }
        else
        {
            this.myTween.Complete();
        }
    }

    private void showText()
    {
        this.textReadyIcon.SetActive(false);
        var text = Loca.Get(this.textStrings[bubbleIndex]);
        this.bubbleText.text = text;
        this.bubbleText.text = string.Empty;
        myTween = bubbleText.DOText(text, 1.5f).SetEase(Ease.Linear).OnComplete(() =>
        {
            this.showreadyIcon();
        });
        GameObjectSingleton<SoundSpawner>.Instance.PlaySound(this.speechSound);
    }

    private void showreadyIcon()
    {
        this.textReadyIcon.SetActive(true);
    }
}

/*
 * Runs a one-time tutorial made of screens shown one after another and records completion under
 * its ID in the encrypted save. Start destroys the tutorial if the saved value is already "Done".
 * Otherwise, with autoStart set, it starts the tutorial after half a second. StartTutorial blocks
 * the pause menu, optionally pauses the game, plays tutorial music and shows the first screen.
 * Next drives each screen's speech bubble and moves on once the bubble finishes. EndTutorial
 * restores pausing and music, saves "Done" and destroys the object.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using ZENRIVAN.SaveX;
using Sirenix.OdinInspector;

public class Tutorial : MonoBehaviour
{
    [SerializeField]
    private TutorialScreenEvent[] tutorialScreens;

    [SerializeField]
    private bool doPause;

    [SerializeField]
    private bool autoStart;

    private PauseManager pauseManager;

    private int index;

    [Sirenix.OdinInspector.ValidateInput("IdIsUnique", "ID has to be unique")]
    [SerializeField]
    private string _id;

    public string ID
    {
        get
        {
            return this._id;
        }
    }

    private MusicManager musicManager;

    private PauseMenu pauseMenu;

    [SerializeField]
    private UnityEvent OnTutorialEnd;


    [Button(ButtonSizes.Small)]
    public void ResetTutorial()
    {
        // Clearing the stored value makes the "Done" check fail, so the tutorial runs again the
        // next time Start or StartTutorial checks it.
        SaveFactory.CryptedSaveFile.SetString(this._id, string.Empty);
        SaveFactory.CryptedSaveFile.Save();
    }

    private void Start()
    {
        this.musicManager = FindObjectOfType<MusicManager>();
        this.pauseManager = FindObjectOfType<PauseManager>();
        this.pauseMenu = FindObjectOfType<PauseMenu>();

        if (SaveFactory.CryptedSaveFile.GetString(this._id, string.Empty) == "Done")
        {
            this.destroyMyself();
            return;
        }

        if (this.autoStart)
        {
            // DOVirtual.DelayedCall runs through DOTween, so the delay follows DOTween's
            // time-scale settings.
            DOVirtual.DelayedCall(0.5f, this.StartTutorial);
        }
    }

    private void showTutorialScreen(int index)
    {
        this.resetScreens();
        this.tutorialScreens[index].tutorialScreen.SetActive(true);
        this.tutorialScreens[index].UnityEvent.Invoke();
    }

    private void resetScreens()
    {
        foreach (var item in this.tutorialScreens)
        {
            item.tutorialScreen.SetActive(false);
        }
    }

    public void StartTutorial()
    {
        this.pauseMenu.PauseAllowed = false;
        if (SaveFactory.CryptedSaveFile.GetString(this._id, string.Empty) == "Done")
        {
            this.destroyMyself();
            return;
        }

        if (this.doPause)
        {
            pauseManager.SetPaused(true);
        }

        // Restarting always begins at the first screen, even if StartTutorial is called again
        // mid-run.
        index = 0;
        this.musicManager.PlayTutorialMusic();
        this.showTutorialScreen(index);
    }

    public void Next()
    {
        // A tap first advances or completes the current bubble. If that finishes it, the second
        // check moves on in the same call, so the tap after the last line also switches the
        // screen.
        if ((!this.tutorialScreens[index].SpeechBubble.BubbleFinished))
        {
            this.tutorialScreens[index].SpeechBubble.nextText();
        }

        if (this.tutorialScreens[index].SpeechBubble.BubbleFinished)
        {
            index++;
            // Example: with three screens, the index reaches 3 after the last one, which ends the
            // tutorial.
            if (index > this.tutorialScreens.Length - 1)
            {
                this.EndTutorial();
                return;
            }
            this.showTutorialScreen(index);
        }

    }

    private void EndTutorial()
    {
        this.pauseMenu.PauseAllowed = true;
        this.OnTutorialEnd.Invoke();
        this.musicManager.PlayRoundNormalMusic(0);
        this.resetScreens();
        // The save is written immediately, so completion persists even if the scene changes right
        // after.
        SaveFactory.CryptedSaveFile.SetString(this._id, "Done");
        SaveFactory.CryptedSaveFile.Save();
        if ((this.doPause))
        {
            pauseManager.SetPaused(false);
        }
        this.destroyMyself();
    }

    private void destroyMyself()
    {
        Destroy(this.gameObject);
    }
}

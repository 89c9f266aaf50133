/*
 * Presents the modifier slot machine. The ModifierSlotMachine signals a drawn event or a lack of
 * parts; the UI then plays a timed spin that cycles random event names before revealing the
 * result, or flashes a red warning. The button stays disabled during both sequences and is
 * re-enabled by their closing tween. Each new wave resets the screen to the logo and makes the
 * machine playable again. currentScreen records whether the logo or the result content should
 * reappear after a warning.
 */
using System.Collections;
using System.Diagnostics;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

public class SlotmachineUi : MonoBehaviour
{
    [SerializeField]
    private Text currentModifierText;

    [SerializeField]
    private Color finishColor;

    [SerializeField]
    private Color finishColorHightlight;

    private RAGameManager gameManager;

    [SerializeField]
    private GameObject logo;

    [SerializeField]
    private Text[] pricesTexts;
    [SerializeField]
    private Image screen;
    [SerializeField]
    private GameObject screenContent;

    [SerializeField]
    private Image screenHighlight;

    private ModifierSlotMachine slotmachine;

    private Animator slotmachineAnimator;

    [SerializeField]
    private float timeToShowRandom;

    [SerializeField]
    private Button slotmachineButton;

    [SerializeField]
    private VariableSound failSound;

    [SerializeField]
    private VariableSound winSound;

    [SerializeField]
    private VariableSound spinSound;

    [SerializeField]
    private GameObject warningScreen;

    /// <summary>
    /// Holds either logo or screenContent; showWarning hides it and disableWarning shows it again.
    /// </summary>
    private GameObject currentScreen;

    private void Start()
    {
        slotmachine = FindObjectOfType<ModifierSlotMachine>();
        slotmachine.NewModifierRandomed += DisplayRandomDrawing;
        slotmachine.NotEnoughParts += showWarning;
        gameManager = RAGameManager.FindInstance();
        gameManager.WaveStarted += resetSlotmachine;
        updatePrice();
    }

    private void OnEnable()
    {
        // OnEnable runs before Start, so the animator and the starting screen are ready before any
        // event handler subscribed in Start can fire.
        slotmachineAnimator = GetComponentInChildren<Animator>();
        currentScreen = logo;
    }

    public void ShowSlotmachine()
    {
        transform.DOScale(1, .5f);
        updatePrice();
    }

    public void CloseSlotmachine()
    {
        transform.DOScale(0, .5f);
    }

    private void resetSlotmachine(int wave)
    {
        logo.SetActive(true);
        screenContent.SetActive(false);
        // Rebind returns the animator to its default state, which clears any spin parameters left
        // over from the previous wave.
        slotmachineAnimator.Rebind();
        resetScreenColor();
        makePlayable();
        currentScreen = logo;
    }

    private void DisplayRandomDrawing(AbstractGameEvent drawnEvent)
    {
        StartCoroutine(showRandomDrawingForTime(drawnEvent));
        logo.SetActive(false);
        screenContent.SetActive(true);
    }

    private void updatePrice()
    {
        foreach (var priceText in pricesTexts)
        {
            priceText.DOText(slotmachine.CurrentPrice.ToString(), .5f, true, ScrambleMode.Numerals);
        }
    }

    private void showWarning()
    {
        // Colors are captured before the flash so disableWarning can restore them; four
        // half-second loops take about two seconds.
        var previousColor = screen.color;
        var previoushighlightColor = screenHighlight.color;
        currentScreen.SetActive(false);
        warningScreen.SetActive(true);
        slotmachineButton.interactable = false;
        screen.DOColor(Color.red, .5f).SetLoops(4).SetEase(Ease.InOutExpo);
        screenHighlight.DOColor(Color.red, .5f).SetLoops(4).SetEase(Ease.InOutExpo).OnComplete(() =>
        {
            disableWarning(previoushighlightColor, previousColor);
        });
        GameObjectSingleton<SoundSpawner>.Instance.PlaySound(failSound);
    }

    void disableWarning(Color previoushighlightColor, Color previousColor)
    {
        screenHighlight.DOColor(previoushighlightColor, 0.1f);
        screen.DOColor(previousColor, .1f);
        currentScreen.SetActive(true);
        warningScreen.SetActive(false);
        slotmachineButton.interactable = true;
    }

    private IEnumerator showRandomDrawingForTime(AbstractGameEvent drawnEvent)
    {
        currentScreen = screenContent;
        // The serialized value is overwritten on every spin with a random duration between 5 and 8
        // seconds.
        timeToShowRandom = Random.Range(5f, 8f);
        slotmachineButton.interactable = false;
        resetScreenColor();
        // The list must contain at least one event; indexing an empty array below would throw.
        var available = slotmachine.PossibleEvents.AvailableEvents(gameManager.WaveInfo.WaveNumber);
        // A Stopwatch measures real time, so the spin length ignores Time.timeScale, whereas the
        // WaitForSeconds pauses use scaled time.
        var stopwatch = new Stopwatch();
        stopwatch.Start();
        slotmachineAnimator.SetBool("SpeedMarker", true);
        while (stopwatch.Elapsed < System.TimeSpan.FromSeconds(timeToShowRandom))
        {
            // For a 6-second spin, at 3 seconds elapsed progress is 0.5, SpinSpeed becomes 0.5 and
            // the next name appears after 0.5 seconds, so the reels visibly slow down.
            var progress = stopwatch.Elapsed.TotalSeconds / timeToShowRandom;
            var randEvent = available[Random.Range(0, available.Length)];
            currentModifierText.text = nameForRandEvent(randEvent);
            GameObjectSingleton<SoundSpawner>.Instance.PlaySound(spinSound);
            slotmachineAnimator.SetFloat("SpinSpeed", 1f - (float) progress); //Invert
            // The first pass waits almost zero seconds, and the final wait can run the spin past
            // timeToShowRandom by up to about a second.
            yield return new WaitForSeconds(1f * (float)progress);
        }
        if (drawnEvent is BlankEvent)
        {
            screen.DOColor(Color.red, .5f).SetLoops(5).SetEase(Ease.InOutExpo);
            // The button is re-enabled only after five half-second loops, about 2.5 seconds, when
            // the highlight tween completes.
            screenHighlight.DOColor(Color.red, .5f).SetLoops(5).SetEase(Ease.InOutExpo).OnComplete(makePlayable);
            GameObjectSingleton<SoundSpawner>.Instance.PlaySound(failSound);
        }
        else
        {
            screen.DOColor(finishColor, .5f).SetLoops(5).SetEase(Ease.InOutExpo);
            screenHighlight.DOColor(finishColorHightlight, .5f).SetLoops(5).SetEase(Ease.InOutExpo).OnComplete(makePlayable);
            GameObjectSingleton<SoundSpawner>.Instance.PlaySound(winSound);
        }
        // The drawn event's name replaces whatever random name was shown last.
        currentModifierText.text = nameForRandEvent(drawnEvent);
        slotmachineAnimator.SetBool("SpeedMarker", false);
        // Speed and SpinSpeed are set back so the animator comes to rest after the spin.
        slotmachineAnimator.speed = 1f;
        slotmachineAnimator.SetFloat("SpinSpeed", 0f);
        updatePrice();
    }

    private void resetScreenColor()
    {
        screen.DOColor(Color.white, .1f);
        screenHighlight.DOColor(Color.white, .1f);
    }

    private void makePlayable()
    {
        slotmachineButton.interactable = true;
        slotmachine.CanBePlayed = true;
    }

    private string nameForRandEvent(AbstractGameEvent randEvent)
    {
        // Replaces the {{tier}} placeholder with the tier number, so "Boost {{tier}}" with Tier 2
        // becomes "Boost 2".
        var name = randEvent.EventName;
        var tieredEvent = randEvent as TieredEvent;
        if (tieredEvent == null)
        {
            return name;
        }
        // Tier 0 leaves the placeholder in the returned text.
        if (tieredEvent.Tier != 0)
        {
            name = name.Replace("{{tier}}", tieredEvent.Tier.ToString());
        }
        return name;
    }
}

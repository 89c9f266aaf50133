/*
 * Base for buttons that play a rewarded TV ad through the scene's PartsAndScrapTvWatcher and show
 * the reward it would grant. Subclasses supply the caller id sent with the reward, decide each
 * frame whether the button is hidden, and react after a successful watch, once the shared
 * representation has already been hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class AbstractTvWatcherButton : MonoBehaviour {
    
    [SerializeField]
    private Text amountText;
    [SerializeField]
    private Image partsIcon;

    [SerializeField]
    private GameObject representationToActivate;

    [SerializeField]
    private Image scrapIcon;
    private PartsAndScrapTvWatcher tvWatcher;
    protected Button button;

    protected abstract string callerId();
    protected abstract void watchingComplete();
    protected abstract bool shouldHide();
    
    private void Awake() {
        button = GetComponentInChildren<Button>();
    }

    protected virtual void OnEnable() {
        if(tvWatcher == null) {
            tvWatcher = FindObjectOfType<PartsAndScrapTvWatcher>();
        }

        // Listeners are cleared before adding, so enabling again never leaves two handlers that
        // would start two ads per click.
        registerButtonEvent();
        StartCoroutine(rewardDisplayLoop());
    }

    private System.Collections.IEnumerator rewardDisplayLoop() {
        partsIcon.enabled = amountText.enabled = scrapIcon.enabled = false;
        // All reward visuals stay hidden for one frame before the scrap icon and the amount
        // appear.
        yield return null;
        scrapIcon.enabled = amountText.enabled = true;
        var wait = new WaitForSeconds(2);
        bool showScrap = true;
        while (true) {
            // The amount is read again every two seconds, so level changes show up. With parts
            // above zero the display alternates between scrap and parts; otherwise it stays on
            // scrap.
            var amount = tvWatcher.RewardedAmount();
            amountText.text = "+" + (showScrap ? amount.Scrap : amount.Parts);
            yield return wait;
            if (amount.Parts > 0) {
                showScrap = !showScrap;
                partsIcon.enabled = !showScrap;
                scrapIcon.enabled = showScrap;
            } else {
                partsIcon.enabled = false;
                scrapIcon.enabled = true;
            }
        }
        
    }

    private void registerButtonEvent() {
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() => {
            tvWatcher.StartWatchTV(callerId(), watchCallback);
        });
    }

    private void watchCallback() {
        hideMe();
        watchingComplete();
    }

    protected void hideMe() {
        representationToActivate.SetActive(false);
    }

    protected void show() {
        representationToActivate.SetActive(true);
    }

    private void Update() {
        if (shouldHide()) {
            hideMe();
        } else {
            show();
        }
    }
}

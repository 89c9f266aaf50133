/*
 * Shows a pulsing sprite only while the parent flee handler is active, toggling its visibility
 * every frame.
 */
using DG.Tweening;
using UnityEngine;

public class FleeToBaseHandlerIcon : MonoBehaviour {
    [SerializeField] private SpriteRenderer sprite;
    private FleeToBaseHandler fleeHandler;

    private void Start() {
        fleeHandler = GetComponentInParent<FleeToBaseHandler>();
    }

    private void OnEnable() {
        // A loop count of -1 with Yoyo pulses back and forth forever.
        sprite.transform.DOScale(0.5f, 0.5f).SetLoops(-1, LoopType.Yoyo);
        sprite.DOFade(0.75f, 0.5f).SetLoops(-1, LoopType.Yoyo);
    }

    private void Update() {
        if (fleeHandler.Active) {
            sprite.enabled = true;
        }
        else {
            sprite.enabled = false;
        }
    }
}

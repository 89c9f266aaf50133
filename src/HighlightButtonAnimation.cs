using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class HighlightButtonAnimation : MonoBehaviour {

    [SerializeField] float scaleFactor = 1.1f;
    [SerializeField] float duration = 1f;
    [SerializeField] Color endColor;

    Vector3 initialScale;

    private void Awake()
    {
        initialScale = transform.localScale;
    }

    private void OnEnable()
    {
        // Tweens left from the previous enable are killed and the scale reset, so pulses don't
        // stack or drift.
        DOTween.Kill(transform);
        transform.localScale = initialScale;
        transform.DOScale(initialScale * scaleFactor, duration).SetLoops(-1, LoopType.Yoyo);

        var image = GetComponent<Image>();
        if (image)
            image.DOBlendableColor(endColor, duration).SetLoops(-1, LoopType.Yoyo);
    }
}

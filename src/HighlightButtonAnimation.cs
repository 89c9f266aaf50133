using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class HighlightButtonAnimation : MonoBehaviour {

    [SerializeField] float scaleFactor = 1.1f;
    [SerializeField] float duration = 1f;
    [SerializeField] Color endColor;

    Vector3 initialScale;
    Color initialColor;

    private void Awake()
    {
        initialScale = transform.localScale;
        var image = GetComponent<Image>();
        if (image)
            initialColor = image.color;
    }

    private void OnEnable()
    {
        // Tweens left from the previous enable are killed and the scale and colour reset, so pulses
        // don't stack or drift.
        DOTween.Kill(transform);
        transform.localScale = initialScale;
        transform.DOScale(initialScale * scaleFactor, duration).SetLoops(-1, LoopType.Yoyo);

        var image = GetComponent<Image>();
        if (image)
        {
            DOTween.Kill(image);
            image.color = initialColor;
            image.DOBlendableColor(endColor, duration).SetLoops(-1, LoopType.Yoyo);
        }
    }
}

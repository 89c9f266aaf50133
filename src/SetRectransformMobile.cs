/*
 * Applies serialized anchors, pivot and size to this RectTransform each time the object is
 * enabled.
 */
using UnityEngine;

public class SetRectransformMobile : MonoBehaviour {
    [SerializeField]
    Vector2 minAnchor;
    [SerializeField]
    Vector2 maxAnchor;
    [SerializeField]
    Vector2 pivot;
    [SerializeField]
    float height;
    [SerializeField]
    float width;

    void OnEnable()
    {
        setupAnchors();
    }

    void setupAnchors()
    {
        var rectTransform = GetComponent<RectTransform>();
        // sizeDelta is relative to the area between the anchors, so width and height are exact
        // sizes only when minAnchor equals maxAnchor.
        rectTransform.sizeDelta = new Vector2(width, height);
        rectTransform.pivot = pivot;
        rectTransform.anchorMin = minAnchor;
        rectTransform.anchorMax = maxAnchor;
    }

}

/*
 * On each enable, places this UI element relative to a target. It is parented to the target,
 * anchored at zero, shifted by the offset, rotated by the angle around Z and then returned to its
 * parent.
 */
using UnityEngine;

public class PointingHand : MonoBehaviour
{
    [SerializeField]
    private Transform target;

    [SerializeField]
    private float angle;

    [SerializeField]
    private Vector2 offset;


    private void OnEnable()
    {
        var originalParent = transform.parent;
        transform.SetParent(target);
        var rectTransform = transform.GetComponent<RectTransform>();
        rectTransform.anchoredPosition = new Vector2(0f, 0f);
        rectTransform.Translate(this.offset);
        rectTransform.rotation = Quaternion.Euler(0f, 0f, angle);
        // SetParent keeps world position by default, so the placement computed under the target
        // survives the move back.
        transform.SetParent(originalParent);
    }
}

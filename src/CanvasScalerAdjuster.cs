/*
 * At Start it looks up the CanvasScaler on the same object, then removes only this component and
 * leaves the GameObject in place.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasScalerAdjuster : MonoBehaviour
{
    [SerializeField]
    private float multiplicator = 2f;

    // Use this for initialization
    void Start()
    {
        var scaler = GetComponent<CanvasScaler>();
        Destroy(this);
    }
}

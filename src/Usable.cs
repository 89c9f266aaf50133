using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A tool the player uses on the map; each use fires onUse for the scene to react to.
/// </summary>
public class Usable : MonoBehaviour
{
    [SerializeField]
    private UnityEvent onUse = new UnityEvent();

    protected void NotifyUse()
    {
        onUse.Invoke();
    }
}

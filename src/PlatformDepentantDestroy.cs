/*
 * Destroys its GameObject in Awake according to the serialized requirement, before any Start on
 * that object runs.
 */
using UnityEngine;

public class PlatformDepentantDestroy : MonoBehaviour {

    [SerializeField]
    DestroyRequirement destroyRequirement;

    void Awake()
    {

        // Only Mobile and the four AnythingBut values other than AnythingButMobile lead to
        // destruction; every other value keeps the object.
        if (destroyRequirement == DestroyRequirement.Mobile || destroyRequirement == DestroyRequirement.AnythingButStandalone
             || destroyRequirement == DestroyRequirement.AnythingButSwitch || destroyRequirement == DestroyRequirement.AnythingButConsoles 
             || destroyRequirement == DestroyRequirement.AnythingButPs4)
        {
            Destroy(gameObject);
        }
    }
    
    /// <summary>
    /// Unity stores serialized enums by their integer value, so reordering or inserting members
    /// changes what existing scenes select.
    /// </summary>
    enum DestroyRequirement
    {
        None,
        Mobile,
        Standalone,
        Switch,
        AnythingButMobile,
        AnythingButStandalone,
        AnythingButSwitch,
        PS4,
        AnythingButPs4,
        Consoles,
        AnythingButConsoles
    }
}

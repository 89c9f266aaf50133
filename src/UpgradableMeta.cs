using UnityEngine;

/// <summary>
/// Icons of an upgradable's category button: inactive for the icon, active for the selected
/// toggle.
/// </summary>
[CreateAssetMenu(menuName = "RA/Upgradable Meta")]
public class UpgradableMeta : ScriptableObject
{
    public Sprite activeSprite;
    public Sprite inactiveSprite;
}

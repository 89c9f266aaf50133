using UnityEngine;

/// <summary>
/// One skin in the shop.
/// </summary>
public class SkinUIInstance : MonoBehaviour
{
    [SerializeField]
    private string skinId;

    public string SkinDefinition { get { return skinId; } }

    public UnlockedSkins Skins { get { return UnlockedSkins.Instance; } }
}

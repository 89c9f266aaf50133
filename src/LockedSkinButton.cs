/*
 * Makes a skin button open the shop when the player clicks a skin that is still locked.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class LockedSkinButton : MonoBehaviour
{
    private SkinUIInstance skin;
    private Button button;
    private ShopUI shop;
    private void Start()
    {
        skin = GetComponent<SkinUIInstance>();
        button = GetComponent<Button>();
        // Passing true includes inactive children, which matters because the shop deactivates
        // itself when closed; First throws if no ShopUI exists under the object named "Canvas".
        shop = GameObject.Find("Canvas").GetComponentsInChildren<ShopUI>(true).First();
        SetupButton();
    }

    private void SetupButton()
    {
        button.onClick.AddListener(() =>
        {
            showShopIfSkinLocked();
        });    
    }

    private void showShopIfSkinLocked()
    {
        // Unlocked skins leave the click to the button's other listeners.
        if (!skin.Skins.IsUnlocked(skin.SkinDefinition))
        {
            shop.OpenShop();
        }
    }
}

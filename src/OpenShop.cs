/*
 * Switches the shared main-menu state to the shop when the Button on this object is clicked. From
 * the rewards state, it only sets that state and reloads the "Menu" scene. Otherwise, it also
 * stores this button's store preference globally and logs a tap tagged with the current scene. It
 * then opens the shop by selecting a segment in an open shop or bottom menu, or loads "Shop_Menu"
 * additively if neither exists.
 */
using Prime31;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OpenShop : MonoBehaviour
{
    public StorePreference _storepreference;
    Button _button;

    void Awake()
    {
        // GetComponent only searches this GameObject, so the Button must sit beside this script.
        _button = GetComponent<Button>();
        _button.onClick.AddListener(() => { LoadShopState(); });
    }
    void LoadShopState()
    {
        if (RALVENIXGameConstants.MainMenuState == MENUSTATE.Rewards)
        {
            RALVENIXGameConstants.MainMenuState = MENUSTATE.Shop_Menu;
            UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
        }
        else
        {
            RALVENIXGameConstants.MainMenuState = MENUSTATE.Shop_Menu;
            RALVENIXGameConstants._storepreference = _storepreference;
            if (RALVENIXGameConstants.CurrentScene == "Garage")
            {
                RALVENIXFirebaseHelper.LogFireBaseEvent("screen_button_tap", "store", "garage");
            }
            else
            {
                RALVENIXFirebaseHelper.LogFireBaseEvent("screen_button_tap", "store", "home_screen");
            }
            if (ShopMenu.instance)
            {
                // The enum value is cast directly to a segment index, so the preference enum order
                // must match the shop tab order.
                ShopMenu.instance.ShopControl.selectedSegmentIndex = (int)_storepreference;
            }
            else if (MenuBottomToggle.instance)
            {
                MenuBottomToggle.instance.MenuButtons.selectedSegmentIndex = (int)MENUSTATE.Shop_Menu;
            }
            else
            {
                SceneManager.LoadScene("Shop_Menu", LoadSceneMode.Additive);
            }
        }
    }
}

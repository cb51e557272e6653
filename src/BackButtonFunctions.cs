using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Prime31;

/// <summary>
/// Back handler for settings-style screens; it closes an additively loaded scene before it falls
/// back to any full scene switch.
/// </summary>
public class SettingsBackButtonFunction : BackButtonFunction
{
    public override void GoBack ()
    {    
        // With more than one scene loaded, the last one loaded is the additive overlay, so only
        // that scene is unloaded and the menu under it stays.
        if (SceneManager.sceneCount > 1)
        {
            SceneManager.UnloadSceneAsync (SceneManager.GetSceneAt(SceneManager.sceneCount - 1));
        }
        else
        {
            if(RALVENIXGameConstants.MainMenuState==MENUSTATE.Shop_Menu)
            {
                // With this screen the only scene there is no shop overlay to unload, so the Menu
                // scene is loaded and opens on the academy menu set here.
                RALVENIXGameConstants.MainMenuState=MENUSTATE.Academy_Menu;
                SceneManager.LoadScene("Menu");
            }
            else
            {
                // With no SceneName set, the target comes from PreviousScene. Settings and Profile
                // lead to Menu, MainScene leads nowhere, and any other name is reloaded.
                if(string.IsNullOrEmpty(SceneName))
                {
                    if (RALVENIXGameConstants.PreviousScene == "Settings" || RALVENIXGameConstants.PreviousScene == "Profile") {
                        SceneManager.LoadScene ("Menu");
                    }
                    else if (RALVENIXGameConstants.PreviousScene != "MainScene") {
                        SceneManager.LoadScene (RALVENIXGameConstants.PreviousScene);
                    }

                }
                else
                SceneManager.LoadScene (SceneName);
            }
        }
    }
}

/// <summary>
/// Back handler for the shop. Each press closes one open popup at a time before it leaves the shop.
/// </summary>
public class ShopBackButtonFunction : BackButtonFunction
{
    public override void GoBack ()
    {    
        // The first active popup in list order is closed and the method returns, so one press
        // never closes two popups or the shop as well.
        foreach (var go in PopupsToDisable)
        {
            if(go.activeSelf)
            {
                go.SetActive(false); 
                return;
            }
        }
        // When the bottom toggle bar exists, the shop is a tab of the menu, so going back selects
        // the academy tab instead of unloading a scene.
        if(MenuBottomToggle.instance)
        {
            MenuBottomToggle.instance.MenuButtons.selectedSegmentIndex=(int)MENUSTATE.Academy_Menu;
            if(ShowUpdatePopUp.instance) ShowUpdatePopUp.instance.ShowPopUp();
        }
        else
        {
            // Without the toggle bar, the shop was loaded additively by name and is unloaded here.
            SceneManager.UnloadSceneAsync(MENUSTATE.Shop_Menu.ToString());
        }
    }
}

/*
 * Drives the bottom menu bar: each menu state is a scene of the same name, loaded additively. Only
 * one such scene is kept at a time. Switching also sets the shared game mode, logs the chapter
 * choice, and points GameManager's level list at the matching world. Awake restores the saved menu
 * state into the segmented control.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI.Extensions;
using GameFramework.GameStructure;

public class MenuBottomToggle : MonoBehaviour {

    /// <summary>
    /// Returns the SegmentedControl on this object, or null when it has none.
    /// </summary>
    public SegmentedControl MenuButtons
    {
        get
        {
            if (GetComponent<SegmentedControl>())
                return GetComponent<SegmentedControl>();
            else
                return null;
        }
    }

	/// <summary>
	/// Holds the menu state that was active before the most recent switch, as an int.
	/// </summary>
	public static int _prevMenuState;
    /// <summary>
    /// Name of the menu scene currently shown. It is static, so it persists across instances of
    /// this bar.
    /// </summary>
    static string currentLoadedMenuScene = string.Empty;

    public static MenuBottomToggle instance;

    void Awake()
    {
        instance = this;
        RALVENIXGameConstants.ShiftScenes(gameObject.scene);

        // Coming back from "MainScene" always reopens the academy menu, whatever was stored
        // before.
        if (RALVENIXGameConstants.PreviousScene == "MainScene")
        {

            RALVENIXGameConstants.MainMenuState = MENUSTATE.Academy_Menu;
            
        }

        currentLoadedMenuScene = RALVENIXGameConstants.MainMenuState.ToString();

        // Segment positions must line up with MENUSTATE values, because the enum is cast straight
        // to an index.
        GetComponent<SegmentedControl>().selectedSegmentIndex = (int)RALVENIXGameConstants.MainMenuState;
        LoadDynamicData.dynamicData.LoadLevelData();

    }

    public void LoadMenu(int _menu)
    {
        MENUSTATE menuState = (MENUSTATE)_menu;
        Debug.Log("Prev Menu " + currentLoadedMenuScene );
        // Skips reloading when the requested scene is already open. Awake records a name before
        // its scene loads, so the first request still loads it.
        if (isSceneLoaded(currentLoadedMenuScene) && currentLoadedMenuScene == menuState.ToString())
            return;

        if (!(string.IsNullOrEmpty(currentLoadedMenuScene)))
        {
            // Unloading is asynchronous, so the old and new menu scenes may briefly coexist.
            if (isSceneLoaded(currentLoadedMenuScene))
                SceneManager.UnloadSceneAsync(currentLoadedMenuScene);
        }
		_prevMenuState = (int)RALVENIXGameConstants.MainMenuState;
        RALVENIXGameConstants.MainMenuState = menuState;            
        
        SceneManager.LoadScene(menuState.ToString(), LoadSceneMode.Additive);

        currentLoadedMenuScene = menuState.ToString();

		switch (menuState) {
		case MENUSTATE.Academy_Menu:
			RALVENIXGameConstants.gameMode = GameMode.Academy;

			// "FTUE_chapter_select" is shared by all three chapter cases, so only the first
			// chapter ever opened logs the ftue event.
			if (!PlayerPrefs.HasKey("FTUE_chapter_select"))
			{
				PlayerPrefs.SetString("FTUE_chapter_select", "oneTime");
				RALVENIXFirebaseHelper.LogFireBaseEvent("ftue_chapter_name", "chapter_name", "academy", false);
			}


			RALVENIXFirebaseHelper.LogFireBaseEvent("select_chapter", "chapter_name", RALVENIXGameConstants.gameMode.ToString().ToLower(), false);
			RALVENIXFirebaseHelper.LogFireBaseEvent("select_chapter", "chapter_state", Prime31.P31Prefs.getBool(RALVENIXGameConstants.KEY_ISCHAPTERUNLOCKED + RALVENIXGameConstants.gameMode.ToString()) ? "unlocked" : "locked", false);

			break;
		case MENUSTATE.Extreme_Menu:
			RALVENIXGameConstants.gameMode = GameMode.Extreme;


			if (!PlayerPrefs.HasKey("FTUE_chapter_select"))
			{
				PlayerPrefs.SetString("FTUE_chapter_select", "oneTime");
				RALVENIXFirebaseHelper.LogFireBaseEvent("ftue_chapter_name", "chapter_name", "extreme", false);
			}


			RALVENIXFirebaseHelper.LogFireBaseEvent("select_chapter", "chapter_name", RALVENIXGameConstants.gameMode.ToString().ToLower(), false);
			RALVENIXFirebaseHelper.LogFireBaseEvent("select_chapter", "chapter_state", Prime31.P31Prefs.getBool(RALVENIXGameConstants.KEY_ISCHAPTERUNLOCKED + RALVENIXGameConstants.gameMode.ToString()) ? "unlocked" : "locked", false);
			break;
		case MENUSTATE.FreeDrive_Menu:
			RALVENIXGameConstants.gameMode = GameMode.Open_World;

			if (!PlayerPrefs.HasKey("FTUE_chapter_select"))
			{
				PlayerPrefs.SetString("FTUE_chapter_select", "oneTime");
				RALVENIXFirebaseHelper.LogFireBaseEvent("ftue_chapter_name", "chapter_name", "open_world", false);
			}


			RALVENIXFirebaseHelper.LogFireBaseEvent("select_chapter", "chapter_name", RALVENIXGameConstants.gameMode.ToString().ToLower(), false);
			RALVENIXFirebaseHelper.LogFireBaseEvent("select_chapter", "chapter_state", Prime31.P31Prefs.getBool(RALVENIXGameConstants.KEY_ISCHAPTERUNLOCKED + RALVENIXGameConstants.gameMode.ToString()) ? "unlocked" : "locked", false);
			break;
		// Rewards leaves gameMode unchanged, so the world selected below stays the previous
		// chapter's.
		case MENUSTATE.Rewards:
			RALVENIXGameConstants.rewardsystemClickedFrom = "home_screen";
			break;
		}

        // World numbers are GameMode values plus one: a mode with value 0 selects world 1.
        GameManager.Instance.Worlds.SetSelected((int)RALVENIXGameConstants.gameMode + 1);

        Debug.Log("MenuState " + RALVENIXGameConstants.MainMenuState);

        GameManager.Instance.Levels = GameManager.Instance.Worlds.Selected.Levels;
    }

    /// <summary>
    /// Scans every loaded scene by name; returns false for a name that matches none, including an
    /// empty one.
    /// </summary>
    public bool isSceneLoaded(string name)
    {
        for (int i = 0; i < SceneManager.sceneCount; i++)
        {
            if (SceneManager.GetSceneAt(i).name == name)
                return true;
        }

        return false;
    }
}

/*
 * Level-select button that shows a level's unlocked status, its number within the selected
 * chapter, and a glow on the latest unlocked level. ClickUnlocked compares the level's place in
 * the current mode's chapter with the grace-play allowance and the network state, logs Firebase
 * events, then picks a load path by game mode. LoadLevelDirectly selects and saves the level and
 * calls LoadLevel. LoadLevel increments play counters in PlayerPrefs, mirrors them as Firebase
 * user properties, stores the formatted scene name in a shared field and loads the Loading scene.
 */
using System.Collections;
using GameFramework.GameObjects.Components;
using GameFramework.GameStructure;
using GameFramework.GameStructure.Levels.Components;
using GameFramework.GameStructure.Levels.ObjectModel;
using GameFramework.UI.Dialogs.Components;
using Prime31;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DA2LevelButton : LevelButton
{
    /// <summary>
    /// You can add the format parameter{0} to substitute in the current gameitems number to allow for different scenes 
    /// for each gameitem.
    /// </summary>
    [Tooltip("You can add the format parameter{0} to substitute in the current gameitems number to allow for different scenes for each gameitem.")]
    public string LevelScene;

    public Text LevelStatus;
    
    public Text LevelNumber;

    public GameObject Glow;

    /// <summary>
    /// Set by this class's SetupDisplay. LoadLevelDirectly selects the level by this number.
    /// </summary>
    private int itemNumber;

    protected override void Start()
    {
        base.Start();
        // base.SetupDisplay runs LevelButton's implementation, not the override below; the
        // override, which sets itemNumber, runs only through a virtual call.
        base.SetupDisplay();
    }

    public override void SetupDisplay()
    {
        var item = GetGameItem<Level>();
        itemNumber = item.Number;

        if (LevelStatus)
        {
            GameObjectHelper.SafeSetActive(LevelStatus.gameObject, item.IsUnlocked);
        }

        

        if(LevelNumber)
        {
            // The shown number is relative to the selected world's first level. For example,
            // global level 23 in a world whose Min is 21 shows 3 (23 - 21 + 1).
            // Worlds.Selected.Number is 1-based, hence the - 1 index.
            LevelNumber.text = (item.Number - Singleton<GameManager>.Instance.WorldLevelNumbers[Singleton<GameManager>.Instance.Worlds.Selected.Number - 1].Min + 1).ToString();
        }

        if (Glow)
        {
            // The glow marks the last unlocked level of the current mode, except when that level
            // is the mode's Max, so the final level never glows.
            if (item.Number == LevelDataManager.instance.GetLastUnlockedLevel(RALVENIXGameConstants.gameMode) && item.Number != Singleton<GameManager>.Instance.WorldLevelNumbers[(int) RALVENIXGameConstants.gameMode].Max)
            {
                Glow.SetActive(true);
            }
            else
            {
                Glow.SetActive(false);
            }
        }

    }

    public override void ClickUnlocked()
    {
        // Level position within the mode's chapter, used for the free-play limit.
        int LevelNumberInChapter = GameItem.Number - (Singleton<GameManager>.Instance.WorldLevelNumbers[(int)RALVENIXGameConstants.gameMode].Min - 1);

        RALVENIXGameConstants.levelFromSource = "level_select";

        // With Min 21, level 25 gives LevelNumberInChapter 5 (25 - 20). If that exceeds
        // Grace_plays while offline, the dialog is shown, the flag is set and nothing loads.
        if (LevelNumberInChapter > RALVENIXGameConstants.Grace_plays && Application.internetReachability == NetworkReachability.NotReachable)
        {
            RALVENIXGameConstants.noInternetPopupShown = true;
            //show pop up
            Singleton<DialogManager>.Instance.Show("NoInternetPopup", null, "NoInternetPopup.Title", null, "NoInternetPopup.Message", null, null, null, null, DialogInstance.DialogButtonsType.Ok);
            RALVENIXFirebaseHelper.LogFireBaseEvent("graceplay_popup", "shown", "popup_shown", false);
            return;
        }

        else
            if (LevelNumberInChapter > RALVENIXGameConstants.Grace_plays && Application.internetReachability != NetworkReachability.NotReachable)
        {
            // The flag lets internet_on be logged once after a shown popup, when the network is
            // back, and then it is cleared.
            if (RALVENIXGameConstants.noInternetPopupShown)
            {
                RALVENIXFirebaseHelper.LogFireBaseEvent("graceplay_popup", "internet", "internet_on", false);
                RALVENIXGameConstants.noInternetPopupShown = false;
            }
        }
        else
        if (RALVENIXGameConstants.noInternetPopupShown && Application.internetReachability != NetworkReachability.NotReachable)//Si cambio internet brevemente espues.
        {
            // Reached for levels inside the grace allowance, so network recovery after an earlier
            // popup is still logged once.
            RALVENIXFirebaseHelper.LogFireBaseEvent("graceplay_popup", "internet", "internet_on", false);
            RALVENIXGameConstants.noInternetPopupShown = false;
        }


        // Academy and extreme levels load whatever the network state; every other mode needs a
        // connection and otherwise shows the same dialog.
        if (RALVENIXGameConstants.gameMode == GameMode.Academy)
        {
            // The FTUE key persists in PlayerPrefs, so this event fires only on the first tap of
            // level 1 on the device.
            if (LevelNumberInChapter == 1 && !PlayerPrefs.HasKey("FTUE_tap_level_1"))
            {
                PlayerPrefs.SetString("FTUE_tap_level_1", "oneTime");
                RALVENIXFirebaseHelper.LogFireBaseEvent("ftue_tap_level_1", "tap", "tap", false);
            }
            LoadLevelDirectly();
        }
        else if(RALVENIXGameConstants.gameMode == GameMode.Extreme)
        {
            LoadLevelDirectly();
        }
        else
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Singleton<DialogManager>.Instance.Show("NoInternetPopup", null, "NoInternetPopup.Title", null, "NoInternetPopup.Message", null, null, null, null, DialogInstance.DialogButtonsType.Ok);
            }
            else
            {
                LoadLevelDirectly();
            }

        }

    }
    
    private void LoadLevelDirectly() {
        Singleton<GameManager>.Instance.Levels.Selected = Singleton<GameManager>.Instance.Levels.GetItem (itemNumber);
        Singleton<GameManager>.Instance.Levels.Selected.UpdatePlayerPrefs ();
        PlayerPrefs.Save ();
        LoadLevel();
    }

    private void LoadLevel() {
        // Per-mode counter: the key "academy_played" goes from 4 to 5, and the new value is sent
        // as the user property of the same name.
        PlayerPrefs.SetInt(RALVENIXGameConstants.gameMode.ToString().ToLower() + "_played", PlayerPrefs.GetInt(RALVENIXGameConstants.gameMode.ToString().ToLower() + "_played", 0) + 1);
        PlayerPrefs.Save();
        RALVENIXFirebaseHelper.UserProperty(RALVENIXGameConstants.gameMode.ToString().ToLower()+"_played", PlayerPrefs.GetInt(RALVENIXGameConstants.gameMode.ToString().ToLower() + "_played", 0).ToString());

        if(RALVENIXGameConstants.gameMode == GameMode.Academy)
        {
            Level item = GetGameItem<Level>();
            // The cast requires academy-mode levels to be AcademyLevel assets. The per-difficulty
            // key uses the lower-cased enum name.
            ACADEMYDIFFICULTY dif = ((AcademyLevel)item).Difficulty;
            PlayerPrefs.SetInt(dif.ToString().ToLower() + "_played", PlayerPrefs.GetInt(dif.ToString().ToLower() + "_played", 0) + 1);
            PlayerPrefs.Save();
            RALVENIXFirebaseHelper.UserProperty(dif.ToString().ToLower() + "_played", PlayerPrefs.GetInt(dif.ToString().ToLower() + "_played", 0).ToString());
        }

        // The target name is left in a shared field. The Loading scene replaces all open scenes,
        // because LoadScene defaults to single mode.
        RALVENIXGameConstants.LevelSceneToLoad = string.Format(LevelScene, GameItem.Number);
        SceneManager.LoadScene("Loading");
    }

    private IEnumerator StartSceneCo()
    {
        PlayerPrefs.SetInt(RALVENIXGameConstants.gameMode.ToString().ToLower() + "_played", PlayerPrefs.GetInt(RALVENIXGameConstants.gameMode.ToString().ToLower() + "_played", 0) + 1);
        PlayerPrefs.Save();
        RALVENIXFirebaseHelper.UserProperty(RALVENIXGameConstants.gameMode.ToString().ToLower()+ "_played", PlayerPrefs.GetInt(RALVENIXGameConstants.gameMode.ToString().ToLower() + "_played", 0).ToString());

        if (RALVENIXGameConstants.gameMode == GameMode.Academy)
        {
            Level item = GetGameItem<Level>();
            ACADEMYDIFFICULTY dif = ((AcademyLevel)item).Difficulty;
            PlayerPrefs.SetInt(dif.ToString().ToLower() + "_played", PlayerPrefs.GetInt(dif.ToString().ToLower() + "_played", 0) + 1);
            PlayerPrefs.Save();
            RALVENIXFirebaseHelper.UserProperty(dif.ToString().ToLower() + "_played", PlayerPrefs.GetInt(dif.ToString().ToLower() + "_played", 0).ToString());
        }
     
        RALVENIXGameConstants.LevelSceneToLoad = string.Format(LevelScene, GameItem.Number);

        yield return new WaitForSeconds(0.2f);
        SceneManager.LoadScene("Loading", LoadSceneMode.Additive);
    }

}

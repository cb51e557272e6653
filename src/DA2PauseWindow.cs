/*
 * Pause dialog that hides the banner and the on-screen HUD on Show and switches between a pause
 * message, a control panel and a sound panel. Resume restores the time scale, the HUD and, if
 * enabled, the banner. Restart first logs a batch of end_level Firebase events describing the
 * abandoned run, then asks LevelDataManager to restart the level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameFramework.UI.Dialogs.Components;
using GameFramework.GameStructure;
using GameFramework.UI.Interfaces;
using GameFramework.GameObjects.Components;
using GameFramework.GameStructure.Characters.Components;
using GameFramework.GameStructure.Levels.LevelParts;
using UnityEngine.Scripting;
using GameFramework.GameStructure.Characters.ObjectModel;
using GameFramework.GameStructure.Worlds.ObjectModel;
using GameFramework.GameStructure.Levels.ObjectModel;
using GameFramework.GameStructure.Levels.Components;
using UnityEngine.SceneManagement;
using System;
using Prime31;
using UnityEngine.UI;

public class DA2PauseWindow : PauseWindow
{

    /// <summary>
    /// Format string used by StartSceneCo, where {0} is the current level number.
    /// </summary>
    public string LevelScene;
    public GameObject ControlPanel;
    public GameObject SoundPanel;
    public GameObject PauseMessage;
    public GameObject RestartButton;

    void Start()
    {
    }

    public override void Restart()
    {
            RALVENIXGameConstants.levelFromSource = "replay_pause";

            RALVENIXFirebaseHelper.LogFireBaseEvent("end_level", "chapter_name", RALVENIXGameConstants.gameModePlayed.ToString().ToLower(), false);

            // Academy runs report their difficulty as chapter_played; extreme reports "extreme"
            // and every other mode reports "day".
            if (RALVENIXGameConstants.gameModePlayed == GameMode.Academy)
            {
                RALVENIXFirebaseHelper.LogFireBaseEvent("end_level", "chapter_played", RALVENIXGameConstants.difficultyPlayed.ToString().ToLower(), false);
            }
            else if (RALVENIXGameConstants.gameModePlayed == GameMode.Extreme)
            {
                RALVENIXFirebaseHelper.LogFireBaseEvent("end_level", "chapter_played", "extreme", false);
            }else
            {
                RALVENIXFirebaseHelper.LogFireBaseEvent("end_level", "chapter_played", "day", false);
            }

            
            RALVENIXFirebaseHelper.LogFireBaseEvent("end_level", "current_level_played", RALVENIXGameConstants.LastPlayedLevelNo, false);
            // Level time and revive count are logged only when at least one revive video was
            // watched.
            if (RALVENIXGameConstants.reviveVideoWatched > 0)
            {
                // Elapsed seconds since levelStartTime, truncated: a start 95.7 s ago logs 95.
                RALVENIXFirebaseHelper.LogFireBaseEvent("end_level", "level_time", (int)(DateTime.Now - RALVENIXGameConstants.levelStartTime).TotalSeconds, false);
                RALVENIXFirebaseHelper.LogFireBaseEvent("end_level", "revive_video_watched", RALVENIXGameConstants.reviveVideoWatched, false);
            }
            RALVENIXFirebaseHelper.LogFireBaseEvent("end_level", "closing_coin_balance", ScoreManager.GetCoinBalance(), false);
            RALVENIXFirebaseHelper.LogFireBaseEvent("end_level", "closing_bp_balance", ScoreManager.GetBluePrintsBalance(), false);
            RALVENIXFirebaseHelper.LogFireBaseEvent("end_level", "closing_key_balance", ScoreManager.GetKeysBalance(), false);
            // end_reason is the last event of the batch and the only call here that passes true.
            RALVENIXFirebaseHelper.LogFireBaseEvent("end_level", "end_reason", "abandoned_pause_restart", true);

            LevelDataManager.instance.RestartLevel();
    }

    void LoadLevel()
    {
         StartCoroutine("StartSceneCo");
    }

    /// <summary>
    /// Started by name from LoadLevel, so renaming this method breaks that call without a compile
    /// error.
    /// </summary>
    IEnumerator StartSceneCo()
    {
        yield return new WaitForSeconds(0.1f);
        base.Restart();
        SceneManager.LoadScene(string.Format(LevelScene, Singleton<LevelManager>.Instance.Level.Number), LoadSceneMode.Additive);
    }

    public override void Show()
    {
        RALVENIXAdHelper.ToggleBanner(false);
        DialogInstance.Show(null, null, null, null, null, null, null, null, false, DialogInstance.DialogButtonsType.Custom, null);
        
        // In open world mode the restart button is hidden until the open-world chapter-unlocked
        // key is set in Prime31 prefs. Nothing in this class turns it back on.
        if (RALVENIXGameConstants.gameMode == GameMode.Open_World)
        {
            if(!P31Prefs.getBool(RALVENIXGameConstants.KEY_ISCHAPTERUNLOCKED+ GameMode.Open_World.ToString()))
            {
                RestartButton.SetActive(false);
            }
        }
        if (UIManager.ui)
        {
            UIManager.ui.onScreenUIPanel.SetActive(false);
        }
        // Show always opens on the pause message, with both sub-panels closed.
        ControlPanel.SetActive(false);
        SoundPanel.SetActive(false);
        PauseMessage.SetActive(true);
    }

    /// <summary>
    /// Hides or shows the panel through alpha and interactivity while leaving it active.
    /// </summary>
    void ControlPanelShow(bool flag)
    {
        ControlPanel.GetComponent<CanvasGroup>().alpha = flag ? 1 : 0;
        ControlPanel.GetComponent<CanvasGroup>().interactable = flag;
    }

    void SoundPanelShow(bool flag)
    {
        SoundPanel.GetComponent<CanvasGroup>().alpha = flag ? 1 : 0;
        SoundPanel.GetComponent<CanvasGroup>().interactable = flag;
    }

    /// <summary>
    /// Controls and Sounds each show one panel and hide the other two, so exactly one of the three
    /// is active.
    /// </summary>
    public void Controls()
    {
        PauseMessage.SetActive(false);
        SoundPanel.SetActive(false);
        ControlPanel.SetActive(true);
    }
    public void Sounds()
    {
        PauseMessage.SetActive(false);
        ControlPanel.SetActive(false);
        SoundPanel.SetActive(true);
    }

    public override void Resume()
    {
        // The banner returns only when the in-game banner flag equals 1.
        if (RALVENIXGameConstants.IsInGameBannerOn == 1)
        {
            RALVENIXAdHelper.ToggleBanner(true);
        }
        // The time scale is reset before base.Resume, then the HUD's drive state is updated and
        // both accelerator and brake are set to 0.
        Time.timeScale = 1;
        base.Resume();
        if (UIManager.ui)
        {
            UIManager.ui.UpdateDrive();
            UIManager.ui.Accelerator(0);
            UIManager.ui.Brake(0);
            UIManager.ui.onScreenUIPanel.SetActive(true);
        }
    }
	
}

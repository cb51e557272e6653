/*
 * Awards keys through a dialog when a chapter is completed. GameSetup caches the dialog and runs
 * the completion check. In Academy mode, each difficulty without a "_rewarded" flag whose won
 * count equals its level count unlocks the next difficulty and shows the popup. In Extreme mode,
 * the popup shows once the last level of the world is won. Show hides the banner and opens the
 * dialog, and DoneCallback restores the banner and, only on OK, credits keys, sets the flag and
 * logs events.
 */
using UnityEngine;
using UnityEngine.UI;
using GameFramework.Core.Collections.Lists;
using GameFramework.GameObjects.Components;
using GameFramework.UI.Dialogs.Components;
using GameFramework.Localisation;
using GameFramework.Localisation.ObjectModel;
using GameFramework.UI.Dialogs.Style.Components;
using Prime31;

[RequireComponent(typeof(DialogInstance))]
public class ShowChapterRewardPopup : Singleton<ShowChapterRewardPopup> {

    // The main popup
    DialogInstance _popup;
    public Text RewardText;
    /// <summary>
    /// These two fields carry data from Show to DoneCallback, so a second Show before the dialog
    /// closes overwrites them.
    /// </summary>
    int _chapterRewardValue;
    string _chapterSubChapterName;
    public LocalisableText Title;
    public LocalisableText Title2;
    public LocalisableText Reward;
    public  bool isPopUpShowing;

    protected override void GameSetup()
    {
        _popup = GetComponent<DialogInstance>();
        CheckForChapterCompleted();
    }

    public virtual void Show(int ChapterRewardValue,string ChapterName)
    {
        _chapterSubChapterName = ChapterName;
        _chapterRewardValue = ChapterRewardValue;
        RewardText.text= Reward.FormatValue(ChapterRewardValue);
        // The property name is "unlock_" plus the lowercased chapter name; for example,
        // GameMode.Extreme gives "unlock_extreme".
        RALVENIXFirebaseHelper.UserProperty("unlock_" + _chapterSubChapterName.ToLower(),"1");
        isPopUpShowing = true;
        RALVENIXAdHelper.ToggleBanner(false);
                _popup.Show(null, null, Title.FormatValue(ChapterName), null, Title2.GetValue(), null, null, DoneCallback, false, DialogInstance.DialogButtonsType.Custom);
    }

    public virtual void Show(int ChapterRewardValue, ACADEMYDIFFICULTY ChapterName)
    {
        _chapterSubChapterName = ChapterName.ToString();
        _chapterRewardValue = ChapterRewardValue;
        RewardText.text = Reward.FormatValue(ChapterRewardValue);
        RALVENIXFirebaseHelper.UserProperty("unlock_" + _chapterSubChapterName.ToLower(), "1");
        isPopUpShowing = true;
        RALVENIXAdHelper.ToggleBanner(false); 
        // The title uses the localised text whose key is "Difficulty" followed by the enum's
        // integer value, such as "Difficulty2", not the enum name.
        _popup.Show(null, null, Title.FormatValue(GlobalLocalisation.GetText("Difficulty" + (int)ChapterName, null, false).ToString()), null, Title2.GetValue(), null, null, DoneCallback, false, DialogInstance.DialogButtonsType.Custom);
    }

    public virtual void DoneCallback(DialogInstance dialogInstance)
    {
        isPopUpShowing = false;
        RALVENIXAdHelper.ToggleBanner(true);
        // Any result other than OK leaves the "_rewarded" flag unset, so a later completion check
        // can show the same popup again.
        if (dialogInstance.DialogResult == DialogInstance.DialogResults.OK)
        {
            ScoreManager.UpdateKeysBalance(_chapterRewardValue);
            RALVENIXGameConstants.TotalKeysEarned += _chapterRewardValue;
            P31Prefs.setBool(_chapterSubChapterName + "_rewarded", true);
            RALVENIXFirebaseHelper.LogFireBaseEvent("chapter_reward_popup", "chapter_name", RALVENIXGameConstants.gameModePlayed.ToString().ToLower());

            if (RALVENIXGameConstants.gameModePlayed == GameMode.Academy)
            {
                RALVENIXFirebaseHelper.LogFireBaseEvent("chapter_reward_popup", "chapter_played", RALVENIXGameConstants.difficultyPlayed.ToString().ToLower());
            }
            else if (RALVENIXGameConstants.gameModePlayed == GameMode.Extreme)
            {
                RALVENIXFirebaseHelper.LogFireBaseEvent("chapter_reward_popup", "chapter_played", "extreme");
            }
            else
            {
                RALVENIXFirebaseHelper.LogFireBaseEvent("chapter_reward_popup", "chapter_played", "day");
            }
            RALVENIXFirebaseHelper.LogFireBaseEvent("chapter_reward_popup", "current_level_played", RALVENIXGameConstants.LastPlayedLevelNo);
            RALVENIXFirebaseHelper.LogFireBaseEvent("chapter_reward_popup", "keys", _chapterRewardValue, true);
        }
    }

    void CheckForChapterCompleted()
    {
        if (RALVENIXGameConstants.gameMode == GameMode.Academy)
        {
            foreach (ACADEMYDIFFICULTY diff in System.Enum.GetValues(typeof(ACADEMYDIFFICULTY)))
            {
                if (!P31Prefs.getBool(diff.ToString() + "_rewarded"))
                {
                    if (LevelDataManager.instance.GetTotalLevelsForDifficulty(diff) == LevelDataManager.instance.GetTotalLevelsWonForDifficulty(diff))
                    {
                        // diff + 1 is the next enum value, and its ToString, which is a name or a
                        // number past the last named member, completes the unlock key.
                        P31Prefs.setBool(RALVENIXGameConstants.KEY_ISDIFFICULTYUNLOCKED + (diff + 1).ToString(), true);
                        // The reward amount is read from PlayerPrefs under the difficulty name
                        // plus "_KeysReward" and defaults to 0 when unset.
                        Show(PlayerPrefs.GetInt(diff.ToString() + "_KeysReward", 0), diff);
                    }
                }
            }
        }
        else if (RALVENIXGameConstants.gameMode == GameMode.Extreme)
        {
            if (!P31Prefs.getBool(GameMode.Extreme.ToString() + "_rewarded"))
            {
                if (GameFramework.GameStructure.Game.GameHelper.IsCurrentLevelLastInWorld())
                {
                    if (RALVENIXGameConstants.Level_win_lose)
                        Show(PlayerPrefs.GetInt(GameMode.Extreme.ToString() + "_KeysReward", 0), GameMode.Extreme.ToString());
                }
            }
        }
    }
}

using UnityEngine;
using UnityEngine.UI;
using GameFramework.GameStructure;
using GameFramework.UI.Dialogs.Components;
using Prime31;

/// <summary>
/// Popup that unlocks the free drive chapter for rewarded videos: each watched video lowers
/// RALVENIXGameConstants.FreeDriveUnlockVideoCounter, and at zero the chapter is unlocked.
/// </summary>
public class ShowUnlockChapterPopUp : MonoBehaviour
{
	public static ShowUnlockChapterPopUp instance;

	public DialogInstance _popup;
	public GameMode ChapterToUnlock = GameMode.Open_World;
	[Tooltip("Shows the videos still to watch.")]
	public Text VideosLeftText;

	void Awake()
	{
		instance = this;
		if (_popup == null)
		{
			_popup = GetComponent<DialogInstance>();
		}
	}

	public void ShowPopUp()
	{
		UpdateVideosLeft();
		_popup.Show(null, null, null, null, null, null, null, null, false, DialogInstance.DialogButtonsType.Custom);
	}

	/// <summary>
	/// The popup's video button; the ad helper calls PopUpCloseAfterWatchAd once the video pays.
	/// </summary>
	public void WatchVideo()
	{
		RALVENIXGameConstants.isWatchVideoforFreeDriveUnlock = true;
		RALVENIXAdHelper.ShowRewardedVideo();
	}

	public void PopUpCloseAfterWatchAd()
	{
		RALVENIXGameConstants.FreeDriveUnlockVideoCounter--;
		if (RALVENIXGameConstants.FreeDriveUnlockVideoCounter <= 0)
		{
			P31Prefs.setBool(RALVENIXGameConstants.KEY_ISCHAPTERUNLOCKED + ChapterToUnlock.ToString(), true);
			GameManager.Instance.Worlds.Items[(int)ChapterToUnlock].IsUnlocked = true;
			GameManager.Instance.Worlds.Items[(int)ChapterToUnlock].UpdatePlayerPrefs();
			PlayerPrefs.Save();
		}
		UpdateVideosLeft();
		_popup.DoneOk();
	}

	public void Close()
	{
		_popup.DoneCancel();
	}

	void UpdateVideosLeft()
	{
		if (VideosLeftText)
		{
			VideosLeftText.text = Mathf.Max(RALVENIXGameConstants.FreeDriveUnlockVideoCounter, 0).ToString();
		}
	}
}

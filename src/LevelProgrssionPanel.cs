using System.Collections.Generic;
using GameFramework.GameStructure;
using GameFramework.Localisation;
using GameFramework.Localisation.ObjectModel;
using Prime31;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Picks what the end-of-level panel shows: a free-gift offer, a note of how many levels remain
/// before the next Academy difficulty, or one rotating purchase pack. Awake works out the current
/// and next difficulty and the remaining level count; Start hides everything and then shows at most
/// one of these. Pack rotation keeps its position in PlayerPrefs, so each time the panel appears
/// the next pack is shown. Purchased car packs are dropped from the list, and coin packs are used
/// once none remain.
/// </summary>
public class LevelProgrssionPanel : MonoBehaviour
{
	public static LevelProgrssionPanel instance; 	//To access this script in other scenes(LoadInstructorScene Script)
	public GameObject AcademyChapterPanel;			//parent gameobject for showing next chapter up to levels
	public GameObject FreeGiftPanel;				//parent gameobject for showing free gift up
	public GameObject ClaimButton;
	public GameObject CollectedText;
	public Text AcademyChapterTitle;				//Title (shows which chapter needs to be unlocked -eg: Expert Driver)
	public Text AcademyChapterLevelText;			//Text which shows "COMPLETE 11 LEVELS"
	public LocalisableText AcademyChapterLevelCaption;

	public GameObject[] ChapterLevelImages;			//Shows a car image which needs to be unlocked.

	public List<IAPButton> CarPackButtons;
	public IAPButton[] StorePackButtons;
	int currentLevelNumber;
	int remainingLevelsForDifficulty;

	ACADEMYDIFFICULTY currentDifficulty;
	ACADEMYDIFFICULTY nextDiffficulty;

	/// <summary>
	/// Index of the car pack to show next; kept in PlayerPrefs so it carries over between panel
	/// appearances.
	/// </summary>
	int currCarPackIndex
	{
		get
		{
			return PlayerPrefs.GetInt("currCarPackIndex", 0);
		}
		set
		{
			PlayerPrefs.SetInt("currCarPackIndex", value);
		}
	}
	int currStorePackIndex
	{
		get
		{
			return PlayerPrefs.GetInt("currStorePackIndex", 0);
		}
		set
		{
			PlayerPrefs.SetInt("currStorePackIndex", value);
		}
	}


	void Awake ()
	{
		instance = this;

		if (RALVENIXGameConstants.gameMode == GameMode.Academy)
		{
			currentDifficulty =
				((AcademyLevel)GameManager.Instance.Levels.Selected).Difficulty;
			// At the last difficulty, nextDiffficulty is not set and keeps its default value.
			if (System.Enum.IsDefined(typeof(ACADEMYDIFFICULTY), currentDifficulty + 1))
				nextDiffficulty = currentDifficulty + 1;
			
			currentLevelNumber = RALVENIXGameConstants.CurrentLevelNumber;
			// For example, a difficulty whose last level is 20 and a current level of 17 leave 3.
			remainingLevelsForDifficulty = LevelDataManager.instance.GetLastLevelNumberForDifficulty(currentDifficulty) - currentLevelNumber;
		}
	}


	public bool isLevelEndFreeGiftShown
	{
		get { return PlayerPrefsX.GetBool("isLevelEndFreeGiftShown"); }
		set { PlayerPrefsX.SetBool("isLevelEndFreeGiftShown", value); PlayerPrefs.Save(); }
	}

	/// <summary>
	/// Matches the test Start uses to open AcademyChapterPanel, so the free gift never hides a due
	/// chapter notice.
	/// </summary>
	bool isShowingRemainingLevels
	{
		get
		{
			return RALVENIXGameConstants.gameMode == GameMode.Academy &&
				currentDifficulty != ACADEMYDIFFICULTY.EXPERT &&
				!P31Prefs.getBool(RALVENIXGameConstants.KEY_ISDIFFICULTYUNLOCKED + nextDiffficulty.ToString()) &&
				remainingLevelsForDifficulty > 0 && remainingLevelsForDifficulty <= RALVENIXGameConstants.RemainingLevelsToShow;
		}
	}
	void Start ()
	{
		InitialiseAllPanels();

		if ( RALVENIXGameConstants.ShowFreeGiftOnGameOver == 1 ) // Only show on live!! set it to 0 if you want to not to show it.
		{
			// if once this popup shown dont make it true
			if (!isLevelEndFreeGiftShown && !isShowingRemainingLevels)
			{
				// If the gift was shown last time, or the chapter notice is due, the flag is reset
				// instead, so the gift can appear at most on every other call.
				if (RewardSystem.instance.isRewardAvailable || RewardSystem.instance.isRewardAvailablebyVideo)
				{
					FreeGiftPanel.SetActive (true);
					isLevelEndFreeGiftShown = true;
					return;
				}
			} else
			{
				isLevelEndFreeGiftShown = false;
			}
		}

		if (RALVENIXGameConstants.gameMode == GameMode.Academy)
		{
			if (currentDifficulty != ACADEMYDIFFICULTY.EXPERT)
			{
				if (!P31Prefs.getBool(RALVENIXGameConstants.KEY_ISDIFFICULTYUNLOCKED + nextDiffficulty.ToString ()))
				{
					if (remainingLevelsForDifficulty > 0 && remainingLevelsForDifficulty <= RALVENIXGameConstants.RemainingLevelsToShow)
					{
						AcademyChapterPanel.SetActive(true);
						SetupChapterPanelDisplay();
					}
					else
						CycleIAPPacks ();
				}
				else
					CycleIAPPacks ();
			}
			else
				CycleIAPPacks ();
		}
		else
			CycleIAPPacks ();
	}



	void InitialiseAllPanels()
	{
		AcademyChapterPanel.SetActive(false);
		FreeGiftPanel.SetActive (false);
		// Goes backwards so that removing a purchased pack doesn't skip the button that slides
		// into its slot.
		for (int i = CarPackButtons.Count - 1; i >= 0; i--)
		{
			CarPackButtons[i].transform.gameObject.SetActive (false);
			if (CarPackButtons[i].isPackPurchased())
			{
				CarPackButtons.Remove(CarPackButtons[i]);
			}
		}

		for (int i = 0; i < StorePackButtons.Length; i++)
		{
			StorePackButtons[i].transform.gameObject.SetActive(false);
		}
	}

	void SetupChapterPanelDisplay()
	{
		// The title comes from the localisation key "Difficulty" plus the next difficulty's
		// number.
		AcademyChapterTitle.text = GlobalLocalisation.GetText ("Difficulty" + ((int)nextDiffficulty).ToString ()) + " DRIVER";
		if (remainingLevelsForDifficulty > 1)
			AcademyChapterLevelText.text =
				AcademyChapterLevelCaption.FormatValue(new object[] { remainingLevelsForDifficulty });
		else
			AcademyChapterLevelText.text =
				AcademyChapterLevelCaption.FormatValue(new object[] { remainingLevelsForDifficulty }).Replace("LEVELS", "LEVEL");

		for (int i = 0; i < ChapterLevelImages.Length; i++)
		{
			// Image i belongs to difficulty value i+1, so element 0 goes with difficulty 1.
			ChapterLevelImages[i].SetActive(i + 1 == (int)nextDiffficulty);
		}
	}





	/// <summary>
	/// Once every car pack has been bought and removed, coin packs are rotated instead.
	/// </summary>
	void CycleIAPPacks()
	{
		if (CarPackButtons.Count > 0)
			CycleCarPacks();
		else
			CycleCoinPacks();
	}

	void CycleCarPacks()
	{
		for (int i = 0; i < CarPackButtons.Count; i++)
		{
			CarPackButtons[i].transform.gameObject.SetActive(i == currCarPackIndex);
		}
		// Shows the stored index and then advances it with wraparound; with 3 packs, index 2
		// becomes Repeat(3,3)=0. If the stored index is past the list, for example 4 after packs
		// were removed, no button shows this time and the next index wraps to Repeat(5,3)=2.
		currCarPackIndex = (int)Mathf.Repeat(currCarPackIndex + 1, CarPackButtons.Count);
	}

	void CycleCoinPacks()
	{
		for (int i = 0; i < StorePackButtons.Length; i++)
		{
			StorePackButtons[i].transform.gameObject.SetActive(i == currStorePackIndex);
		}
		currStorePackIndex = (int)Mathf.Repeat(currStorePackIndex + 1, StorePackButtons.Length);
	}
}

/*
 * A Unity UI button for one academy difficulty tier. On wake it sets the novice tier's unlock flag
 * to true, hooks up the click handler, and lights the glow when the saved "AcademyDifficulty"
 * variable matches this tier. On start it fills the label, star count and progress bar from
 * LevelDataManager. When this tier's unlock flag is false, it shows a lock message naming the
 * previous tier. Clicking an unlocked tier records tap counts and Firebase events, saves the tier,
 * then loads SceneToLoad.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GameFramework.GameObjects.Components;
using GameFramework.GameStructure;
using GameFramework.Localisation;
using UnityEngine.Events;
using GameFramework.Localisation.ObjectModel;
using Prime31;

public class AcademyDifficultyButton : MonoBehaviour
{
	public ACADEMYDIFFICULTY Adifficulty = ACADEMYDIFFICULTY.NOVICE;
	public string SceneToLoad;
	public Text DifficultyLabel;
	public Text starsCollected;
	public Image ProgressFill;
	public Image Lock;
	public Text LockText;
	public GameObject Glow;

	[Tooltip("{0} - Previous difficulty to unlock\n {1} - Level Number to reach")]
	public LocalisableText LocalLocktext;
	Button b;

	void Awake()
	{
		// Runs on every Awake, so the novice tier's flag is already true when Start and the click
		// handler read it.
		P31Prefs.setBool(RALVENIXGameConstants.KEY_ISDIFFICULTYUNLOCKED + ACADEMYDIFFICULTY.NOVICE.ToString(), true);

		b = GetComponent<Button>();
		b.onClick.AddListener(delegate
	   	{
			OpenAcademyLevelScene();

		});
		if(GameManager.Instance.Variables.GetInt("AcademyDifficulty").Value == (int)Adifficulty)
		{			
			Glow.SetActive(true);
			// Marks this button as the selected item of a parent ScrollRectEnsureVisible, if there
			// is one.
			if(GetComponentInParent<ScrollRectEnsureVisible>())
				GetComponentInParent<ScrollRectEnsureVisible>().selected = this.gameObject;
		}
		else
        {
			Glow.SetActive(false);
		}
	}
    
    void Start()
    {
		DifficultyLabel.text = GlobalLocalisation.GetText("Difficulty" + ((int)Adifficulty).ToString());		
		// Each level is worth three stars, so 12 stars over 10 levels shows "12/30".
		starsCollected.text = LevelDataManager.instance.GetTotalStarsWonForDifficulty(Adifficulty) + "/" + (LevelDataManager.instance.GetTotalLevelsForDifficulty(Adifficulty) * 3);
		// The 3f forces float division, so 12 / 30f gives a 0.4 fill; integer division would give
		// 0.
		ProgressFill.fillAmount = LevelDataManager.instance.GetTotalStarsWonForDifficulty(Adifficulty) / (LevelDataManager.instance.GetTotalLevelsForDifficulty(Adifficulty) * 3f);
		if (!P31Prefs.getBool(RALVENIXGameConstants.KEY_ISDIFFICULTYUNLOCKED + Adifficulty.ToString()))
		{
			Lock.gameObject.SetActive(true);
			starsCollected.gameObject.SetActive(false);
			// The message fills {0} and {1} with the tier one enum step below this one and that
			// tier's last level number.
			LockText.text = LocalLocktext.FormatValue(((ACADEMYDIFFICULTY)((int)Adifficulty - 1)).ToString(),
				LevelDataManager.instance.GetLastLevelNumberForDifficulty((ACADEMYDIFFICULTY)((int)Adifficulty - 1)));
		}
		else
		{
			Lock.gameObject.SetActive(false);
			starsCollected.gameObject.SetActive(true);
		}
	}

	void OpenAcademyLevelScene()
	{
		// Clicks on a locked tier do nothing.
		if (P31Prefs.getBool(RALVENIXGameConstants.KEY_ISDIFFICULTYUNLOCKED + Adifficulty.ToString()))
		{
			// Counts taps per tier under a key such as "novice_tap" and saves the count before it
			// is sent as a user property.
			PlayerPrefs.SetInt(Adifficulty.ToString().ToLower() + "_tap", PlayerPrefs.GetInt(Adifficulty.ToString().ToLower() + "_tap", 0) + 1);
			PlayerPrefs.Save();
			RALVENIXFirebaseHelper.UserProperty(Adifficulty.ToString().ToLower() + "_tap", PlayerPrefs.GetInt(Adifficulty.ToString().ToLower() + "_tap", 0).ToString());
			RALVENIXFirebaseHelper.LogFireBaseEvent("select_chapter", "chapter_name", RALVENIXGameConstants.gameMode.ToString().ToLower());
			RALVENIXFirebaseHelper.LogFireBaseEvent("select_chapter", "chapter_state", P31Prefs.getBool(RALVENIXGameConstants.KEY_ISCHAPTERUNLOCKED + RALVENIXGameConstants.gameMode.ToString()) ? "unlocked" : "locked");
			RALVENIXFirebaseHelper.LogFireBaseEvent("select_chapter", "chapter_played", Adifficulty.ToString().ToLower(), true);
			// Saves the chosen tier so Awake can light its glow next time, and persists it before
			// the scene changes.
			GameManager.Instance.Variables.GetInt("AcademyDifficulty").Value = (int)Adifficulty;
			RALVENIXGameConstants.difficultyPlayed = Adifficulty;
			GameManager.Instance.Variables.UpdatePlayerPrefs();

			PlayerPrefs.Save();
			SceneManager.LoadScene(SceneToLoad);
		}
	}
}

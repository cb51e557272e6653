/*
 * Checks the game's first scene: Intro and the managers beside it count the session, restore or
 * grant saved progress, log analytics, ask for consent and then move on to the instructor or menu
 * scene. StartIntroScene builds those objects and runs one frame. Tests set prefs or constants
 * before calling it, and a restart reuses the same temporary folder so saved data carries over.
 */
using System;
using System.Linq;
using Firebase.Analytics;
using GameFramework.GameStructure;
using GameFramework.UI.Dialogs.Components;
using Prime31;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
	/// <summary>
	/// Each test instance gets its own temporary folder, which Reset uses for saved data.
	/// </summary>
	readonly string folder = System.IO.Directory.CreateTempSubdirectory("start").FullName;
	Intro intro;
	DialogInstance consent;

	public StartTests()
	{
		EngineHost.Reset(folder);
		Scene.ForgetAnalytics();
		// This static flag outlives earlier tests, so it is cleared for the intro to set afresh.
		RALVENIXGameConstants.HasBeenAskedToLogin = false;
	}

	// The first scene's objects, as the Intro scene holds them, then its first frame.
	void StartIntroScene()
	{
		EngineHost.Build(() =>
		{
			Scene.Make("Main Camera", null, "MainCamera").AddComponent<Camera>();
			GameObject game = Scene.Make("GameManager");
			game.AddComponent<GameManager>().BackGroundAudioSource = game.AddComponent<AudioSource>();
			Scene.Make("AudioManager").AddComponent<AudioManager>().BGAudio = new[] { new AudioClip(), new AudioClip() };
			Scene.Make("MainController").AddComponent<MainController>();
			Scene.Make("DateMaster").AddComponent<DateMaster>();
			Scene.Store();
			Scene.Make("RALVENIXAdHelper").AddComponent<RALVENIXAdHelper>();
			Scene.Make("ScreenResManager").AddComponent<ScreenResManager>();
			Scene.Make("DeviceSize").AddComponent<DeviceSize>();
			GameObject popup = Scene.Make("G2WGDPRPopup");
			GameObject dialog = Scene.Make("Dialog", popup);
			consent = dialog.AddComponent<DialogInstance>();
			// The consent dialog starts hidden, and tests read IsShown to see when the intro
			// raises it.
			dialog.SetActive(false);
			popup.AddComponent<ShowG2WGDPRPopup>()._popup = consent;
			GameObject canvas = Scene.Make("Canvas");
			GameObject exitPanel = Scene.Make("ExitGamePanel", canvas);
			exitPanel.SetActive(false);
			intro = canvas.AddComponent<Intro>();
			intro.exitGamePanel = exitPanel;
		});
		EngineHost.Step();
	}

	/// <summary>
	/// Today's local date in the form the intro stores under lastSavedDateString: its ToBinary
	/// value written as a decimal string.
	/// </summary>
	static string Today { get { return DateTime.Now.Date.ToBinary().ToString(); } }

	[Fact]
	public void TheFirstStartCountsTheSessionUnlocksTheDefaultCarAndTheAcademyAndGivesOfflineCoinsThenTheNextDayGrowsTheStreak()
	{
		// The machine is offline with 1536 MB of memory, and the intro is expected to pick quality
		// level 7 and 30 frames per second.
		Application.internetReachability = NetworkReachability.NotReachable;
		SystemInfo.systemMemorySize = 1536;
		StartIntroScene();

		Assert.Equal(7, QualitySettings.GetQualityLevel());
		Assert.Equal(30, Application.targetFrameRate);
		Assert.Equal(1, RALVENIXGameConstants.SessionCounter);
		Assert.True(P31Prefs.getBool("CarIsUnlock_ts_suv_002"));
		Assert.True(GameManager.Instance.Worlds.Items[(int)GameMode.Academy].IsUnlocked);
		// An offline first start gives 2000 coins, and the internet event logs Action "0".
		Assert.Equal(2000, ScoreManager.GetCoinBalance());
		Assert.Equal(Today, PlayerPrefs.GetString("lastSavedDateString"));
		Assert.Contains(FirebaseAnalytics.Events, e => e.Name == "app_open");
		Assert.Contains(FirebaseAnalytics.Events, e => e.Name == "internet" && (string)e["Action"] == "0");

		// The next start, a day later, online, after the coins were spent and the default car taken away.
		ScoreManager.SetCoinBalance(0);
		P31Prefs.setBool("CarIsUnlock_ts_suv_002", false);
		// Saving yesterday's date makes the next start see two days in a row.
		PlayerPrefs.SetString("lastSavedDateString", DateTime.Now.Date.AddDays(-1).ToBinary().ToString());
		// Quit followed by Reset on the same folder is the restart. The first-start grants are not
		// repeated, so the coins stay 0 and the car stays locked.
		EngineHost.Quit();
		EngineHost.Reset(folder);
		StartIntroScene();

		Assert.Equal(2, RALVENIXGameConstants.SessionCounter);
		Assert.Equal(0, ScoreManager.GetCoinBalance());
		Assert.False(P31Prefs.getBool("CarIsUnlock_ts_suv_002"));
		Assert.Equal(1, RALVENIXGameConstants.ConsecutiveDay);
		Assert.Equal(Today, PlayerPrefs.GetString("lastSavedDateString"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheIntroRestoresChaptersAndBalancesAsksConsentFirstThenOpensTheMenuAndBackTogglesTheExitPanel()
	{
		P31Prefs.setBool("isChapterUnlocked_Open_World", true);
		P31Prefs.setInt("coinbalance", 500);
		P31Prefs.setInt("blueprintbalance", 3);
		P31Prefs.setInt("keybalance", 2);
		PlayerPrefs.SetInt("SelectedInstructorGroup", 1);
		StartIntroScene();

		bool[] unlocked = GameManager.Instance.Worlds.Items.Select(w => w.IsUnlocked).ToArray();
		Assert.Equal(new[] { true, false, false, true, false }, unlocked);
		Assert.Equal(new[] { 500, 3, 2 }, new[] { ScoreManager.GetCoinBalance(), ScoreManager.GetBluePrintsBalance(), ScoreManager.GetKeysBalance() });
		Assert.True(GameManager.Instance.BackGroundAudioSource.isPlaying);
		Assert.True(RALVENIXGameConstants.HasBeenAskedToLogin);

		// With isDelay set, a tap before DelayDuration has passed raises no consent dialog, while
		// Escape toggles the exit panel.
		intro.isDelay = true;
		Input.PressKey(KeyCode.Escape);
		EngineHost.Step();
		Assert.True(intro.exitGamePanel.activeSelf);
		intro.TapToContinue();
		Assert.False(consent.IsShown);
		Input.PressKey(KeyCode.Escape);
		EngineHost.Step();
		Assert.False(intro.exitGamePanel.activeSelf);
		// Once the delay is over, the consent dialog shows by itself, and the scene stays Main
		// until consent is accepted.
		EngineHost.Run(intro.DelayDuration + 0.1f);
		Assert.True(consent.IsShown);
		Assert.Equal("Main", SceneManager.GetActiveScene().name);

		intro.TapToContinue();
		EngineHost.Step();
		Assert.True(consent.IsShown);
		Assert.Equal("Main", SceneManager.GetActiveScene().name);
		// Accepting marks consent as shown, and with an instructor group saved, it opens Menu.
		consent.DoneOk();
		EngineHost.Step();
		Assert.True(RALVENIXGameConstants.G2WGDPRPopupShown);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void WithConsentShownAndNoInstructorChosenTheTapGoesStraightToInstructorSceneWhereAnInstructorOpensTheMenu()
	{
		RALVENIXGameConstants.G2WGDPRPopupShown = true;
		StartIntroScene();

		intro.TapToContinue();
		EngineHost.Step();

		Assert.False(consent.IsShown);
		Assert.Equal("InstructorScene", SceneManager.GetActiveScene().name);
		// Picking a group in the instructor scene saves it and opens Menu.
		Scene.Make("Instructors").AddComponent<InstructorSelect>().SelectInstructorGroup(2);
		EngineHost.Step();
		Assert.Equal(2, RALVENIXGameConstants.SelectedInstructorGroup);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void OfflineWithNoCoinsTheIntroGrantsTheGiveaway()
	{
		Application.internetReachability = NetworkReachability.NotReachable;
		P31Prefs.setBool("YouAreOld", true);
		P31Prefs.setBool("UnlockOlderCar", true);
		P31Prefs.setInt("coinbalance", 0);
		// With no coins while offline, the intro grants exactly the giveaway amount.
		RALVENIXGameConstants.AdditionalGiveAwayCoins = 150;
		StartIntroScene();

		Assert.Equal(150, ScoreManager.GetCoinBalance());
	}
}

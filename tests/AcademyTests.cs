/*
 * Runs the academy screens under xUnit, one fresh engine per test. EngineHost.Reset starts each
 * test, then a GameManager is made that outlives scene loads. Each scene's objects are built in
 * code inside EngineHost.Build. Buttons are tapped by invoking onClick, and frames advance with
 * Step or Run. Every loaded scene name is recorded in loaded, and tests add sceneLoaded handlers
 * that rebuild the menu, list or level-end objects when their scene loads, so navigation can be
 * followed end to end. Progress passes between screens through the GameManager's levels,
 * PlayerPrefs, P31Prefs and RALVENIXGameConstants statics.
 */
using System.Collections.Generic;
using GameFramework.GameStructure;
using GameFramework.GameStructure.Levels.ObjectModel;
using GameFramework.Localisation.ObjectModel;
using GameFramework.UI.Dialogs.Components;
using Prime31;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The academy's tiers, the level list and the level end.
public class AcademyTests
{
	/// <summary>
	/// Scene names in load order since this test began. Tests compare it with sequences such as
	/// Loading then Level_4, or expect it to stay empty when a tap must not start anything.
	/// </summary>
	readonly List<string> loaded = new List<string>();

	public AcademyTests()
	{
		EngineHost.Reset();
		// The statics these jobs read; touching them also loads the game's assembly, where GameManager finds the level classes.
		RALVENIXGameConstants.noInternetPopupShown = false;
		RALVENIXGameConstants.currentStarCount = 0;
		// Subscribed before any scene is loaded here, so the first load is recorded too.
		SceneManager.sceneLoaded += (scene, mode) => loaded.Add(scene.name);
		Scene.Loading();
		// Academy, LevelList and OpenChapter all read GameManager.Instance, so this object must
		// exist before any of them runs.
		Scene.Make("GameManager").AddComponent<GameManager>();
		Scene.Store();
	}

	/// <summary>
	/// Looks up a level of the first world by its number, not its index. Academy(1) is the first
	/// level, and the list shows it on tile index 0.
	/// </summary>
	static Level Academy(int number)
	{
		return GameManager.Instance.Worlds.Items[0].Levels.GetItem(number);
	}

	/// <summary>
	/// Gives each tile a 100 by 100 rect at x along the row. With x = 100 * i, tile i sits at 100i;
	/// for example, index 4 is at 400, the basis of the 50 - 400 scroll position expected later.
	/// </summary>
	static GameObject Child(string name, GameObject parent, float x = 0)
	{
		GameObject go = Scene.Make(name, parent);
		((RectTransform)go.transform).sizeDelta = new Vector2(100, 100);
		((RectTransform)go.transform).anchoredPosition = new Vector2(x, 0);
		return go;
	}

	// The academy menu: a carousel (ScrollRectEnsureVisible) holding the first three tiers' buttons.
	static AcademyDifficultyButton[] Tiers()
	{
		var tiers = new AcademyDifficultyButton[3];
		EngineHost.Build(() =>
		{
			GameObject carousel = Scene.Make("Tiers");
			GameObject content = Scene.Make("Content", carousel);
			carousel.AddComponent<ScrollRect>().content = (RectTransform)content.transform;
			// ScrollRectEnsureVisible acts on this ScrollRect's content. With the second tier
			// stored, the first test expects the content at x = 150 - 100, with that tier's tile
			// at x = 100.
			carousel.AddComponent<ScrollRectEnsureVisible>();
			for (int i = 0; i < tiers.Length; i++)
			{
				GameObject tile = Child("Tier" + i, content, 100 * i);
				tile.AddComponent<Button>();
				var tier = tiers[i] = tile.AddComponent<AcademyDifficultyButton>();
				// Tier i gets the enum value i, so tiers[0] is the first tier (labelled Novice in
				// the tests) and tiers[1] the second.
				tier.Adifficulty = (ACADEMYDIFFICULTY)i;
				tier.SceneToLoad = "AcademyLevels";
				tier.DifficultyLabel = Scene.Make("Label", tile).AddComponent<Text>();
				tier.starsCollected = Scene.Make("Stars", tile).AddComponent<Text>();
				tier.ProgressFill = Scene.Make("Fill", tile).AddComponent<Image>();
				tier.Lock = Scene.Make("Lock", tile).AddComponent<Image>();
				tier.LockText = Scene.Make("LockText", tile).AddComponent<Text>();
				tier.Glow = Scene.Make("Glow", tile);
				// The button fills {0} and {1}; for the locked second tier the tests expect
				// "Finish NOVICE up to level 3".
				tier.LocalLocktext = new LocalisableText(false, "Finish {0} up to level {1}");
			}
		});
		return tiers;
	}

	// The level list: a GridScroller over a DA2LevelButton per level of the selected world, one tab per tier, a dialog manager.
	static GridScroller LevelList()
	{
		GridScroller grid = null;
		EngineHost.Build(() =>
		{
			// The offline test looks up a NoInternetPopup DialogInstance after a tap, so the list
			// scene carries a DialogManager.
			Scene.Make("Dialogs").AddComponent<DialogManager>();
			GameObject list = Scene.Make("Levels");
			GameObject content = Scene.Make("Content", list);
			list.AddComponent<ScrollRect>().content = (RectTransform)content.transform;
			grid = list.AddComponent<GridScroller>();
			grid.snapFactor = 0.5f;
			// One tile per level of GameManager.Instance.Levels, in order, so OpenChapter must run
			// first to list another chapter.
			Level[] levels = GameManager.Instance.Levels.Items;
			for (int i = 0; i < levels.Length; i++)
			{
				GameObject tile = Child("Level" + levels[i].Number, content, 100 * i);
				tile.AddComponent<Button>();
				var button = tile.AddComponent<DA2LevelButton>();
				button.Number = levels[i].Number;
				// Formatted with the level number; tapping level 4 is expected to load Loading,
				// then Level_4.
				button.LevelScene = "Level_{0}";
				button.LockedDisplay = Scene.Make("Lock", tile);
				button.LevelNumber = Scene.Make("Number", tile).AddComponent<Text>();
			}
			grid.Pagination = Scene.Make("Tabs");
			// Tab d is child d and holds difficulty d, so TabOn(grid, t) reads tier t's toggle by
			// child index.
			for (int d = 0; d < 6; d++)
			{
				GameObject tab = Scene.Make("Tab" + d, grid.Pagination);
				tab.AddComponent<Toggle>();
				Scene.Make("Text", tab).AddComponent<Text>();
				var page = tab.AddComponent<GridLayoutPagination>();
				page.Difficulty = (ACADEMYDIFFICULTY)d;
				page.hss = grid;
			}
		});
		return grid;
	}

	static void Tap(Component button)
	{
		// Calls the listeners directly instead of simulating a pointer, then steps one frame so
		// anything a listener deferred runs before the asserts.
		button.GetComponent<Button>().onClick.Invoke();
		EngineHost.Step();
	}

	static GameObject Tile(GridScroller grid, int index)
	{
		// Children keep build order, so index i is the list's i-th level; in the first world,
		// index 3 is level 4.
		return grid._scrollingPanel.GetChild(index).gameObject;
	}

	static bool TabOn(GridScroller grid, int tier)
	{
		return grid.Pagination.transform.GetChild(tier).GetComponent<Toggle>().isOn;
	}

	// The chapter the bottom menu opens (MenuBottomToggle's part).
	static void OpenChapter(GameMode mode)
	{
		RALVENIXGameConstants.gameMode = mode;
		// Selects world (int)mode + 1 and points GameManager.Instance.Levels at that world's
		// levels, which LevelList builds its tiles from.
		GameManager.Instance.Worlds.SetSelected((int)mode + 1);
		GameManager.Instance.Levels = GameManager.Instance.Worlds.Selected.Levels;
	}

	[Fact]
	public void TappingAnUnlockedTierStoresItAndTheListsMoveToItsLastUnlockedLevel()
	{
		// Three plus two gives 5 stars, which the tests expect to show as "5/9" with a fill of
		// 5/9.
		Academy(1).StarsWon = 3;
		Academy(2).StarsWon = 2;
		// The second tier's unlock flag, kept under the key prefix plus the tier name.
		P31Prefs.setBool(RALVENIXGameConstants.KEY_ISDIFFICULTYUNLOCKED + "SKILLED", true);
		// Level 5 is the last unlocked level, so the list is expected to open at currentIndex 4
		// (tile x = 400).
		Academy(2).IsUnlocked = Academy(3).IsUnlocked = Academy(4).IsUnlocked = Academy(5).IsUnlocked = true;
		AcademyDifficultyButton[] tiers = Tiers();
		GridScroller grid = null;
		// Rebuilds the list when AcademyLevels loads and the tier menu for any other scene,
		// replacing the references the later asserts read.
		SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == "AcademyLevels") grid = LevelList(); else tiers = Tiers(); };
		EngineHost.Step();
		Assert.Equal("Novice", tiers[0].DifficultyLabel.text);
		Assert.Equal("5/9", tiers[0].starsCollected.text);
		Assert.Equal(5 / 9f, tiers[0].ProgressFill.fillAmount, 4);
		Assert.False(tiers[1].Lock.gameObject.activeSelf);

		Tap(tiers[1]);
		// Three seconds give the scene load and the list's scroll time to settle.
		EngineHost.Run(3f);

		Assert.Equal("AcademyLevels", SceneManager.GetActiveScene().name);
		Assert.Equal(1, PlayerPrefs.GetInt("Variable.AcademyDifficulty"));
		Assert.Equal(4, grid.currentIndex);
		Assert.Equal(50 - 400, grid._scrollingPanel.anchoredPosition.x, 0);
		Assert.True(TabOn(grid, 1) && !TabOn(grid, 0));
		// Clicks tab 2 with no event data. The list is expected to move to the tile at x = 600
		// (index 6) and turn that tab on.
		grid.Pagination.transform.GetChild(2).GetComponent<GridLayoutPagination>().OnPointerClick(null);
		EngineHost.Run(3f);
		Assert.Equal(50 - 600, grid._scrollingPanel.anchoredPosition.x, 0);
		Assert.True(TabOn(grid, 2));

		// Back on the menu, the tier stored by the tap (difficulty 1) is expected to glow and be
		// scrolled into view.
		SceneManager.LoadScene("AcademyMenu");
		EngineHost.Run(3f);
		Assert.True(tiers[1].Glow.activeSelf && !tiers[0].Glow.activeSelf);
		Assert.Equal(150 - 100, tiers[1].transform.parent.GetComponent<RectTransform>().anchoredPosition.x, 0);
	}

	[Fact]
	public void TappingAnUnlockedLevelSelectsItCountsThePlayAndLoadsIt()
	{
		Academy(4).IsUnlocked = true;
		GridScroller grid = LevelList();
		EngineHost.Step();
		Assert.Equal("4", Tile(grid, 3).GetComponent<DA2LevelButton>().LevelNumber.text);
		Assert.False(Tile(grid, 3).GetComponent<DA2LevelButton>().LockedDisplay.activeSelf);

		// Tile index 3 is level 4, in the second tier, so the play is expected under both
		// academy_played and skilled_played.
		Tap(Tile(grid, 3).transform);
		EngineHost.Step();

		Assert.Same(Academy(4), GameManager.Instance.Levels.Selected);
		Assert.Equal(1, PlayerPrefs.GetInt("academy_played"));
		Assert.Equal(1, PlayerPrefs.GetInt("skilled_played"));
		Assert.Equal(new[] { "Loading", "Level_4" }, loaded);
		Assert.Equal("Level_4", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void OfflineOnlyTheGracePlaysStartAndLaterLevelsShowTheNoInternetPopup()
	{
		Application.internetReachability = NetworkReachability.NotReachable;
		// Every Extreme level is unlocked so that only connectivity decides whether a tap loads.
		OpenChapter(GameMode.Extreme);
		foreach (Level level in GameManager.Instance.Levels.Items) level.IsUnlocked = true;
		GridScroller grid = LevelList();
		EngineHost.Step();
		Assert.Equal("5", Tile(grid, 4).GetComponent<DA2LevelButton>().LevelNumber.text);

		// Offline, level 5 is expected to open the NoInternetPopup and load nothing, while level 3
		// still loads.
		Tap(Tile(grid, 4).transform);
		Assert.True(GameObject.Find("NoInternetPopup").GetComponent<DialogInstance>().IsShown);
		Assert.DoesNotContain("Loading", loaded);

		Tap(Tile(grid, 2).transform);
		Assert.Contains("Loading", loaded);
	}

	[Fact]
	public void LevelSelectStartsOnlyTheGracePlaysOfflineThenOpensTheStoreSettingsAndFreeDrive()
	{
		// Starts paused, so the assert after the first step shows that LevelSelect sets the time
		// scale back to 1.
		Time.timeScale = 0;
		Scene.Make("DateMaster").AddComponent<DateMaster>();
		PlayerPrefs.SetInt("currentDay", 30);
		Application.internetReachability = NetworkReachability.NotReachable;
		LevelSelect select = null;
		EngineHost.Build(() =>
		{
			GameObject screen = Scene.Make("LevelSelect");
			select = screen.AddComponent<LevelSelect>();
			select.coinBalance = Scene.Make("Coins", screen).AddComponent<Text>();
			select.gracePlayMsg = Scene.Make("GraceMsg", screen).AddComponent<Text>();
			select.CarOnGarageBtn = Scene.Make("Garage", screen).AddComponent<Image>();
			select.noInternetPopup = Scene.Make("NoInternet", screen);
			select.noInternetPopup.SetActive(false);
		});
		EngineHost.Step();
		Assert.Equal(1, Time.timeScale);

		// Offline, Level_1_5 is expected to show the popup and Level_1_2 to load through Loading.
		select.StartLevel("Level_1_5");
		EngineHost.Run(0.5f);
		Assert.True(select.noInternetPopup.activeSelf);
		Assert.Empty(loaded);
		select.StartLevel("Level_1_2");
		EngineHost.Run(0.5f);
		Assert.Equal(new[] { "Loading", "Level_1_2" }, loaded);

		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		select.OpenStore();
		select.SettingsBtn();
		select.OpenFreeDrive(1);
		EngineHost.Run(0.5f);
		// The store and the settings load directly, while free drive chapter 1 goes through
		// Loading, then Roadsign_City, Level_free and StarSpawn.
		Assert.Equal(new[] { "Loading", "Level_1_2", "Store", "Settings", "Loading", "Roadsign_City", "Level_free", "StarSpawn" }, loaded);
	}

	// The level-end (Interim) scene: the stars, the progression panel and the chapter reward popup.
	GameObject screen;

	/// <summary>
	/// Each call replaces the screen field that Shown reads, so a handler must have run LevelEnd
	/// for the current load before Shown is called.
	/// </summary>
	void LevelEnd()
	{
		EngineHost.Build(() =>
		{
			screen = Scene.Make("Interim");
			var stars = Scene.Make("Stars", screen).AddComponent<EnableOnStarWon>();
			stars.star1 = Scene.Make("Star1", screen);
			stars.star2 = Scene.Make("Star2", screen);
			stars.star3 = Scene.Make("Star3", screen);
			var panel = Scene.Make("Progression", screen).AddComponent<LevelProgrssionPanel>();
			panel.AcademyChapterPanel = Scene.Make("ChapterPanel", screen);
			panel.FreeGiftPanel = Scene.Make("FreeGift", screen);
			panel.AcademyChapterTitle = Scene.Make("ChapterTitle", screen).AddComponent<Text>();
			panel.AcademyChapterLevelText = Scene.Make("ChapterLevels", screen).AddComponent<Text>();
			// With one Novice level left after winning level 2, the test expects "COMPLETE 1
			// LEVEL", in the singular.
			panel.AcademyChapterLevelCaption = new LocalisableText(false, "COMPLETE {0} LEVELS");
			// After level 2, only Car1 is expected to show.
			panel.ChapterLevelImages = new[] { Scene.Make("Car1", screen), Scene.Make("Car2", screen) };
			panel.CarPackButtons = new List<IAPButton>();
			panel.StorePackButtons = new IAPButton[0];
			var reward = Scene.Make("ChapterReward", screen).AddComponent<ShowChapterRewardPopup>();
			reward.RewardText = Scene.Make("RewardText", reward.gameObject).AddComponent<Text>();
			reward.Title = new LocalisableText(false, "{0} complete");
			reward.Title2 = new LocalisableText(false, "Your keys");
			reward.Reward = new LocalisableText(false, "{0} keys");
		});
	}

	bool Shown(string name)
	{
		// Transform.Find with a bare name searches direct children only, so this reaches the
		// objects made under screen, not RewardText under ChapterReward.
		return screen.transform.Find(name).gameObject.activeSelf;
	}

	[Fact]
	public void TheLevelEndShowsTheStarsTheNextTierHintAndGrantsTheKeysOfACompletedTier()
	{
		// The Novice tier's key reward, expected back as a balance of 5 after DoneOk.
		PlayerPrefs.SetInt("NOVICE_KeysReward", 5);
		SceneManager.sceneLoaded += (scene, mode) => LevelEnd();
		Academy(1).StarsWon = 3;
		// What the level end does on a win (GamePlayManager): the stars won, kept on the level.
		GameManager.Instance.Levels.Selected = Academy(2);
		// The win is recorded on the level and in currentStarCount, as gameplay would leave them
		// before the level end loads.
		Academy(2).StarsWon = RALVENIXGameConstants.currentStarCount = 2;
		SceneManager.LoadScene("Interim");
		EngineHost.Step();

		Assert.True(Shown("Star1") && Shown("Star2") && !Shown("Star3"));
		Assert.True(Shown("ChapterPanel") && !Shown("FreeGift"));
		Assert.Equal("Skilled DRIVER", screen.transform.Find("ChapterTitle").GetComponent<Text>().text);
		Assert.Equal("COMPLETE 1 LEVEL", screen.transform.Find("ChapterLevels").GetComponent<Text>().text);
		Assert.True(Shown("Car1") && !Shown("Car2"));
		Assert.False(ShowChapterRewardPopup.Instance.isPopUpShowing);

		// Level 3 gives all three Novice levels stars, so this load is expected to show the free
		// gift instead of the chapter panel and open the reward popup.
		GameManager.Instance.Levels.Selected = Academy(3);
		Academy(3).StarsWon = RALVENIXGameConstants.currentStarCount = 3;
		SceneManager.LoadScene("Interim");
		EngineHost.Step();

		Assert.True(Shown("Star3"));
		Assert.True(Shown("FreeGift") && !Shown("ChapterPanel"));
		DialogInstance popup = ShowChapterRewardPopup.Instance.GetComponent<DialogInstance>();
		Assert.True(popup.IsShown);
		Assert.Equal("Novice complete", popup.Text);
		Assert.Equal("5 keys", ShowChapterRewardPopup.Instance.RewardText.text);
		popup.DoneOk();
		Assert.Equal(5, ScoreManager.GetKeysBalance());
		Assert.True(P31Prefs.getBool("NOVICE_rewarded"));
	}

	[Fact]
	public void ALockedTierShowsWhatOpensItIgnoresTapsAndOpensWhenThePreviousTierIsComplete()
	{
		AcademyDifficultyButton[] tiers = Tiers();
		EngineHost.Step();
		Assert.True(tiers[1].Lock.gameObject.activeSelf);
		Assert.False(tiers[1].starsCollected.gameObject.activeSelf);
		// The second tier is locked on a fresh start, so it hides its star count and shows what
		// unlocks it.
		Assert.Equal("Finish NOVICE up to level 3", tiers[1].LockText.text);
		Tap(tiers[1]);
		Assert.Empty(loaded);
		Assert.Equal(0, PlayerPrefs.GetInt("Variable.AcademyDifficulty"));

		// Stars on levels 1 to 3 complete the first tier, and the level end for level 3 is
		// expected to unlock the next one.
		Academy(1).StarsWon = Academy(2).StarsWon = Academy(3).StarsWon = 1;
		GameManager.Instance.Levels.Selected = Academy(3);
		SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == "Interim") LevelEnd(); else tiers = Tiers(); };
		SceneManager.LoadScene("Interim");
		EngineHost.Step();
		// Accepting the reward popup completes the level end before the menu is rebuilt.
		ShowChapterRewardPopup.Instance.GetComponent<DialogInstance>().DoneOk();
		SceneManager.LoadScene("AcademyMenu");
		EngineHost.Step();

		Assert.False(tiers[1].Lock.gameObject.activeSelf);
		Assert.True(tiers[2].Lock.gameObject.activeSelf);
		Tap(tiers[1]);
		Assert.Equal("AcademyLevels", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void LockedLevelsShowTheirLockAndIgnoreTaps()
	{
		GridScroller grid = LevelList();
		EngineHost.Step();
		Assert.False(Tile(grid, 0).GetComponent<DA2LevelButton>().LockedDisplay.activeSelf);
		Assert.True(Tile(grid, 1).GetComponent<DA2LevelButton>().LockedDisplay.activeSelf);
		Tap(Tile(grid, 1).transform);
		Assert.Empty(loaded);

		// Only level 3 has a stored value. The buttons for 3 are expected to be unlocked and
		// interactable, and those for 2 locked, for both SelectLevelButtons (named by number) and
		// LevelStatus (named LevelN).
		PlayerPrefs.SetInt("Level3", 3);
		var buttons = new List<GameObject>();
		EngineHost.Build(() =>
		{
			foreach (string name in new[] { "2", "3", "Level2", "Level3" })
			{
				GameObject button = Scene.Make(name);
				button.AddComponent<Button>();
				button.AddComponent<Animator>();
				button.AddComponent<Image>();
				GameObject[] stars = { Scene.Make("s1", button), Scene.Make("s2", button), Scene.Make("s3", button) };
				foreach (GameObject star in stars) star.AddComponent<Image>();
				GameObject lockImage = Scene.Make("lock", button);
				if (name.StartsWith("Level"))
				{
					var status = button.AddComponent<LevelStatus>();
					status.star = stars;
				}
				else
				{
					var select = button.AddComponent<SelectLevelButtons>();
					select.star1 = stars[0].GetComponent<Image>();
					select.star2 = stars[1].GetComponent<Image>();
					select.star3 = stars[2].GetComponent<Image>();
					select.locksprite = lockImage;
					select.text = Scene.Make("text", button);
				}
				buttons.Add(button);
			}
		});
		EngineHost.Step();

		foreach (GameObject button in buttons)
		{
			bool locked = button.name.EndsWith("2");
			Assert.Equal(locked, button.transform.Find("lock").gameObject.activeSelf);
			Assert.Equal(!locked, button.GetComponent<Button>().interactable);
		}
	}
}

/*
 * Drives the main menu through scene loads in the engine host and checks which scenes stay loaded,
 * which mode and world get selected, and what the chapter hub and the back buttons do. The
 * constructor resets the host and hooks sceneLoaded, so Build fills each scene with its objects as
 * soon as that scene loads, additive loads included. Each test loads a scene with Open, taps
 * buttons by object name or sets the tab index, and then runs the host so coroutines and additive
 * loads finish. Only after that does it assert on Loaded and on the shared statics.
 */
using System.Linq;
using Firebase.Analytics;
using GameFramework.GameStructure;
using GameFramework.GameStructure.Worlds.ObjectModel;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

// The main menu's tabs, the chapter hub and the back buttons of the menu screens.
public class MenuTests
{
	/// <summary>
	/// Reassigned each time Menu loads, so a test that reloads Menu always drives the newest tab
	/// bar.
	/// </summary>
	SegmentedControl tabs;
	/// <summary>
	/// Built with Shop_Menu in this order, and the shop back test expects the popups to close in
	/// the same order.
	/// </summary>
	GameObject[] shopPopups;
	/// <summary>
	/// Decides whether the Exit object's BackButtonFunction is added before or after
	/// MenuBottomToggle, so the theory covers both wake orders.
	/// </summary>
	bool menuBackWakesFirst;

	public MenuTests()
	{
		// xUnit builds a new instance for every test, so each test starts from this reset.
		EngineHost.Reset(null, "Intro", "Menu", "Loading", "Roadsign_City");
		// The level data counts as fetched, so the menu calls no outside host.
		RALVENIXGameConstants.isLevelDynamicDataLoaded = true;
		// A static that outlives the host reset, so it is cleared here together with the other
		// menu statics.
		RALVENIXGameConstants.CurrentScene = null;
		// Created before any scene loads, because the tab test reads GameManager.Instance.Worlds
		// and Levels.
		new GameObject("GameManager").AddComponent<GameManager>();
		SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
	}

	// The objects each scene holds, as its inspector wires them.
	void Build(string scene)
	{
		// Scenes without a case here, such as Academy_Menu or Intro, load with nothing built in
		// them.
		switch (scene)
		{
			case "Menu":
				GameObject exit = Scene.Make("Exit");
				// Each Menu load gets exactly one BackButtonFunction on Exit, added here or after
				// the tab bar depending on menuBackWakesFirst.
				if (menuBackWakesFirst) exit.AddComponent<BackButtonFunction>();
				GameObject bar = Scene.Make("MenuButtons");
				tabs = bar.AddComponent<SegmentedControl>();
				// Any change of segment calls LoadMenu with the new index, and the tests set that
				// index as a MENUSTATE value cast to int.
				tabs.onValueChanged.AddListener(bar.AddComponent<MenuBottomToggle>().LoadMenu);
				if (!menuBackWakesFirst) exit.AddComponent<BackButtonFunction>();
				// Loaded additively, which is why the settings test expects Menu, Academy_Menu and
				// Settings side by side.
				Button("Settings").gameObject.AddComponent<OnButtonClickLoadSceneAdditive>().SceneName = "Settings";
				Button("Store").gameObject.AddComponent<OpenShop>();
				break;
			case "Extreme_Menu":
				// The badge is set to check for Extreme mode, and its ConditionMetGameObject
				// "Shown" is what the tab test expects to be active after picking the Extreme tab.
				var badge = Scene.Make("ExtremeBadge").AddComponent<EnableOnChapterSelected>();
				badge._gameModeToCheck = GameMode.Extreme;
				badge.ConditionMetGameObject = Scene.Make("Shown");
				break;
			case "Shop_Menu":
				shopPopups = new[] { Scene.Make("PackPopup"), Scene.Make("CoinsPopup") };
				// The popups go to the back button in array order, and each press is expected to
				// close the next one.
				Button("Back").gameObject.AddComponent<ShopBackButtonFunction>().PopupsToDisable = shopPopups;
				break;
			case "Garage":
				// This is the only back button here that is given an explicit SceneName.
				Button("Back").gameObject.AddComponent<BackButtonFunction>().SceneName = "Menu";
				Button("Store").gameObject.AddComponent<OpenShop>();
				break;
			case "Settings":
			case "LevelSelect":
				// Settings and LevelSelect use a back button with no SceneName, and the theory
				// shows that it picks its target from the previous screen.
				Button("Back").gameObject.AddComponent<SettingsBackButtonFunction>();
				break;
			case "Profile":
			case "MainScene":
				Button("Back").gameObject.AddComponent<BackButtonFunction>();
				break;
		}
	}

	static Button Button(string name) { return Scene.Make(name).AddComponent<Button>(); }

	/// <summary>
	/// Calls onClick directly, without going through input, and GameObject.Find returns a single
	/// active match, so a tapped name must be unique among the loaded scenes.
	/// </summary>
	static void Tap(string name) { GameObject.Find(name).GetComponent<Button>().onClick.Invoke(); }

	/// <summary>
	/// Names come in load order, so index 0 is the scene that was loaded without the additive flag.
	/// </summary>
	static string[] Loaded() { return Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name).ToArray(); }

	static void Open(string scene)
	{
		SceneManager.LoadScene(scene);
		// A fifth of a second lets the new scene's Start run and any additive load it starts
		// finish.
		EngineHost.Run(0.2f);
	}

	[Fact]
	public void ATabLoadsItsMenuSceneAdditivelyAndSetsTheModeAndWorld()
	{
		Open("Menu");
		// Menu on its own brings in Academy_Menu additively.
		Assert.Equal(new[] { "Menu", "Academy_Menu" }, Loaded());

		tabs.selectedSegmentIndex = (int)MENUSTATE.Extreme_Menu;
		EngineHost.Run(0.2f);

		Assert.Equal(new[] { "Menu", "Extreme_Menu" }, Loaded());
		Assert.Equal(MENUSTATE.Extreme_Menu, RALVENIXGameConstants.MainMenuState);
		Assert.Equal(GameMode.Extreme, RALVENIXGameConstants.gameMode);
		World world = GameManager.Instance.Worlds.Selected;
		Assert.Equal("Extreme", world.Name);
		// The selected world's levels must be the same instance that GameManager exposes, not a
		// copy.
		Assert.Same(world.Levels, GameManager.Instance.Levels);
		Assert.True(GameObject.Find("Shown").activeSelf);
		Assert.Empty(EngineHost.Exceptions);
	}

	// Home from a level opens the academy tab; the store from the rewards tab reloads the menu on the shop tab.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AfterALevelHomeThenRewardsThenStoreOpensTheShopTabWhicheverMenuObjectWakesFirst(bool backWakesFirst)
	{
		menuBackWakesFirst = backWakesFirst;
		// Left on Extreme, yet after MainScene the menu is expected to open Academy_Menu anyway.
		RALVENIXGameConstants.MainMenuState = MENUSTATE.Extreme_Menu;
		Open("MainScene");
		Open("Menu");
		Assert.Equal(new[] { "Menu", "Academy_Menu" }, Loaded());

		// Picks the rewards tab so that the store is tapped from that tab.
		tabs.selectedSegmentIndex = (int)MENUSTATE.Rewards;
		EngineHost.Run(0.2f);
		Tap("Store");
		EngineHost.Run(0.2f);

		// Shop_Menu replaces the tab scene, leaving the base Menu loaded.
		Assert.Equal(new[] { "Menu", "Shop_Menu" }, Loaded());
		Assert.Empty(EngineHost.Exceptions);
	}

	/// <summary>
	/// Sets up everything inside one Build callback, so each field is set before ChapterSelect
	/// wakes, and Step then runs its Start.
	/// </summary>
	ChapterSelect Hub()
	{
		ChapterSelect hub = null;
		EngineHost.Build(() =>
		{
			hub = Scene.Make("ChapterSelect").AddComponent<ChapterSelect>();
			hub.coinBalance = Scene.Make("Coins").AddComponent<Text>();
			hub.CharacterImginPermission = Scene.Make("Face").AddComponent<Image>();
			hub.permissionPopup = Scene.Make("PermissionPopup");
			hub.updateGamePopup = Scene.Make("UpdatePopup");
			hub.GarageLoadingPopup = Scene.Make("GarageLoadingPopup");
			// The popups start hidden, so the test can see the hub turn them on.
			hub.permissionPopup.SetActive(false);
			hub.updateGamePopup.SetActive(false);
		});
		EngineHost.Step();
		return hub;
	}

	[Fact]
	public void TheChapterHubShowsTheBalanceAndPromptsAndStartsAFreeMode()
	{
		ScoreManager.SetCoinBalance(250);
		// At a latest version of 2, the hub is expected to show the update popup.
		RALVENIXGameConstants.LatestAppVersion = 2f;

		ChapterSelect hub = Hub();

		Assert.Equal("250", hub.coinBalance.text);
		Assert.True(hub.updateGamePopup.activeSelf);
		Assert.True(hub.permissionPopup.activeSelf);
		// A second hub does not show the permission prompt again.
		Assert.False(Hub().permissionPopup.activeSelf);
		hub.StartFreeModeScene(3);
		EngineHost.Run(0.2f);
		// These are the extra scene names given to Reset, left loaded after free mode 3 starts.
		Assert.Equal(new[] { "Intro", "Loading", "Roadsign_City" }, Loaded());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheHubsGarageOpensTheGarageOnTheShippedCatalogueWhichHoldsTheChallengeCars()
	{
		EngineHost.Build(() =>
		{
			var cars = Scene.Make("CarDynamicData").AddComponent<CarDynamicData>();
			// Each category slot gets a fresh entry before the hub wakes.
			for (int i = 0; i < cars.SortedCategoryCars.Length; i++) cars.SortedCategoryCars[i] = new _SortedCarsPerCategory();
		});
		ChapterSelect hub = Hub();

		hub.Garage();
		EngineHost.Step();

		// The garage replaces every scene instead of loading additively.
		Assert.Equal(new[] { "Garage" }, Loaded());
		Assert.All(RALVENIXGameConstants.PopularCars, car => Assert.Contains(CarDynamicData.carDynamicData.SortedDynamicCars, c => c._CarName == car));
	}

	[Fact]
	public void SettingsBackOverTheMenuClosesOnlyTheSettings()
	{
		Open("Menu");
		Tap("Settings");
		EngineHost.Step();
		Assert.Equal(new[] { "Menu", "Academy_Menu", "Settings" }, Loaded());

		// Escape acts like the settings back button and unloads only the additive Settings scene.
		Input.PressKey(KeyCode.Escape);
		EngineHost.Run(0.2f);

		Assert.Equal(new[] { "Menu", "Academy_Menu" }, Loaded());
	}

	[Theory]
	[InlineData("Garage", "Garage")]
	[InlineData("Profile", "Menu")]
	[InlineData("MainScene", "LevelSelect")]
	public void SettingsBackWithoutASceneNameGoesByThePreviousScreen(string previous, string expected)
	{
		Open(previous);
		Open("LevelSelect");

		Tap("Back");
		EngineHost.Run(0.2f);

		// For example, Profile then LevelSelect lands on Menu, while MainScene then LevelSelect
		// reopens LevelSelect.
		Assert.Equal(expected, Loaded()[0]);
	}

	[Fact]
	public void ShopBackClosesOnePopupPerPressThenReturnsToTheFirstTab()
	{
		Open("Menu");
		Tap("Store");
		EngineHost.Run(0.2f);
		Assert.Equal(new[] { "Menu", "Shop_Menu" }, Loaded());

		Tap("Back");
		// The first press hides only the first popup and changes no scene.
		Assert.False(shopPopups[0].activeSelf);
		Assert.True(shopPopups[1].activeSelf);
		Tap("Back");
		Assert.False(shopPopups[1].activeSelf);
		// With both popups closed, the third press leaves the shop for the first tab,
		// Academy_Menu.
		Tap("Back");
		EngineHost.Run(0.2f);

		Assert.Equal(new[] { "Menu", "Academy_Menu" }, Loaded());
		Assert.Equal(MENUSTATE.Academy_Menu, RALVENIXGameConstants.MainMenuState);
	}

	[Fact]
	public void TheStoreOverTheGarageIsLoggedAsTheGaragesAndItsBackUnloadsIt()
	{
		Open("Garage");
		// Cleared so that only the events logged over the garage are counted.
		FirebaseAnalytics.Events.Clear();

		Tap("Store");
		EngineHost.Step();
		Assert.Equal(new[] { "Garage", "Shop_Menu" }, Loaded());
		// Two presses close the popups and the third unloads the additive shop, leaving Garage
		// loaded.
		for (int i = 0; i < 3; i++) Object.FindObjectOfType<ShopBackButtonFunction>().GoBack();
		EngineHost.Step();
		Assert.Equal(new[] { "Garage" }, Loaded());
		// A second tap sends the first tap's event, which waits for the next one.
		Tap("Store");

		Assert.Equal("garage", FirebaseAnalytics.Events.Last(e => e.Name == "screen_button_tap")["store"]);
	}
}

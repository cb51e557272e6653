/*
 * Drives the car garage through EngineHost. Garage.Open builds the start scene's kept objects and
 * then the garage scene, stepping frames so their startup code runs, and returns the buttons and
 * panels that the tests press and read. Each test starts from EngineHost.Reset with no internet.
 * Only the bundle-car tests switch reachability on, after opening, and so reach the LocalServer.
 * Tap runs half a second of frames after each press. RunUntil waits in real time for the server,
 * which answers on its own thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using GameFramework.GameStructure;
using GameFramework.UI.Dialogs.Components;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The Garage scene's objects, and those kept from the start scene that it uses.
sealed class Garage
{
	// The catalogue's cars with a prefab in Resources, and ts_muscle_006, which its asset bundle gives by its bare name.
	static readonly string[] CarNames = { "ts_suv_002", "ts_suv_005", "ts_suv_007", "ts_muscle_001", "ts_muscle_003", "ts_bus_001", "ts_muscle_006" };

	/// <summary>
	/// The garage component; Car reads its CurrentCarScript.
	/// </summary>
	public BaseGarage Base;
	public Transform Turntable;
	/// <summary>
	/// Next and Previous are also handed to BaseGarage as its own buttons, while Select is only
	/// wired to SelectCar by a listener.
	/// </summary>
	public Button Next, Previous, Select;
	/// <summary>
	/// Panels the garage shows while a bundle car is fetched, when a fetch is about to be
	/// cancelled, and when there is no internet. Open hides them all, so a test sees only what the
	/// garage turns on.
	/// </summary>
	public GameObject NoInternet, Downloading, CancelConfirm;
	/// <summary>
	/// The not-enough-currency dialog, kept inactive so IsShown stays false until the garage asks
	/// for it.
	/// </summary>
	public DialogInstance NotEnough;

	public Cars Car { get { return Base.CurrentCarScript; } }

	// Builds the start scene's kept objects, steps a frame, then builds the garage and lets it settle.
	public static Garage Open()
	{
		var g = new Garage();
		// The car prefabs sit under an inactive holder, so like assets they never wake and no search finds them.
		GameObject assets = Scene.Make("Assets");
		assets.SetActive(false);
		GameObject skids = Scene.Make("Skidmarks", assets);
		skids.AddComponent<Skidmarks>();
		foreach (string name in CarNames)
		{
			GameObject car = Scene.Make(name, assets);
			car.AddComponent<VehicleControl>();
			car.AddComponent<VehicleCharacterSettings>();
			Cars cars = car.AddComponent<Cars>();
			cars.carName = name;
			cars.SkidMarksPrefab = skids;
			cars.body = car.AddComponent<MeshRenderer>();
			// Five materials per car. The paint tests read the body's first material as an index
			// into this array, and the colour picker paints index 4, the fifth.
			cars.myMaterials = new[] { new Material(), new Material(), new Material(), new Material(), new Material() };
			cars.myDecalMaterials = new Material[0];
			// Resources cars are registered under CarsPrefab/, while ts_muscle_006 gets its bare
			// name, so it is looked up as the asset-bundle car that the download tests browse
			// onto.
			EngineHost.RegisterAsset(name == "ts_muscle_006" ? name : "CarsPrefab/" + name, car);
		}
		EngineHost.Build(() =>
		{
			Scene.Make("GameManager").AddComponent<GameManager>();
			Scene.Make("DateMaster").AddComponent<DateMaster>();
			var iap = Scene.Make("IAP").AddComponent<G2WIAPHelper>();
			// The two unlock packs are set before InitialiseCategoryIAPPacks runs, and the
			// category list starts empty.
			iap.Store_IAPPacks = new List<IAPPack> { new IAPPack { IAPName = "UNLOCK_ALL_CARS" }, new IAPPack { IAPName = "UNLOCK_ALL" } };
			iap.Category_IAPPacks = new List<IAPCategoryPack>();
			iap.InitialiseCategoryIAPPacks();
			var data = Scene.Make("CarDynamicData").AddComponent<CarDynamicData>();
			// Every category slot gets its own empty sorted list, which the garage fills from the
			// car data; the tests index it by (int)VehicleCategory.
			for (int i = 0; i < data.SortedCategoryCars.Length; i++) data.SortedCategoryCars[i] = new _SortedCarsPerCategory();
		});
		// This step lets the kept objects' startup code run before any garage object exists.
		EngineHost.Step();

		EngineHost.Build(() =>
		{
			GameObject cam = Scene.Make("Main Camera", null, "MainCamera");
			cam.AddComponent<Camera>();
			g.Turntable = Scene.Make("Turntable").transform;
			// Dragging the mouse turns the turntable: the main test checks that a drag from x 0 to
			// x 60 turns it by more than 10 degrees of yaw.
			var drag = g.Turntable.gameObject.AddComponent<DragMouseOrbit>();
			drag._sensitivity = 1;
			drag.smoothing = 10;
			// The camera orbits the turntable, which is the same transform the shown car is
			// parented to.
			cam.AddComponent<MouseOrbitImproved>().garageBaseObject = g.Turntable;
			var popup = Scene.Make("NotEnoughCurrency");
			g.NotEnough = Scene.Make("Dialog", popup).AddComponent<DialogInstance>();
			g.NotEnough.gameObject.SetActive(false);
			// The popup component is given the dialog directly, so a test can read its title and
			// press DoneOk on it.
			popup.AddComponent<ShowNotEnoughCurrencyPopUp>()._popup = g.NotEnough;
			Scene.Make("DialogManager").AddComponent<DialogManager>();
			var ui = Scene.Make("GarageUI").AddComponent<BaseGarageUIManager>();
			ui.ColorPallete = Scene.Make("ColorPallete");
			ui.PurchaseSlider = Scene.Make("PurchaseSlider");
			ui.PurchaseSliderUnlockCoins = Scene.Make("PurchaseSliderUnlockCoins");
			Scene.Make("CategoryScroller").AddComponent<UIMagnifyScroller>();

			// BaseGarage is made last, and all its fields are set inside this build, before it
			// wakes.
			BaseGarage b = g.Base = Scene.Make("Garage").AddComponent<BaseGarage>();
			b._vehicleChanged = new VehicleEvent();
			b._categoryChanged = new VehicleCategoryEvent();
			b.carSpawnPoint = Scene.Make("SpawnPoint").transform;
			b.NextButton = g.Next = Scene.Make("Next").AddComponent<Button>();
			b.PreviousButton = g.Previous = Scene.Make("Previous").AddComponent<Button>();
			g.Select = Scene.Make("Select").AddComponent<Button>();
			// Browsing and selecting run only through these listeners, so Tap reaches them the way
			// a player's click would.
			g.Next.onClick.AddListener(b._Next);
			g.Previous.onClick.AddListener(b._Previous);
			g.Select.onClick.AddListener(b.SelectCar);
			b.CategoryUpBtn = Scene.Make("CategoryUp");
			b.CategoryDownBtn = Scene.Make("CategoryDown");
			b.GarageGreetingsPopup = Scene.Make("Greetings");
			b.FillImage = Scene.Make("Fill").AddComponent<Image>();
			b.DownloadingText = Scene.Make("DownloadingText").AddComponent<Text>();
			b.DownloadingPercentageText = Scene.Make("Percentage").AddComponent<Text>();
			b.DownloadingPanel = g.Downloading = Scene.Make("Downloading");
			b.DownloadingCancelConfirmPanel = g.CancelConfirm = Scene.Make("CancelConfirm");
			b.NoInternetPopup = g.NoInternet = Scene.Make("NoInternet");
			// All four panels start hidden, so an active panel in a test is one the garage showed.
			foreach (GameObject panel in new[] { g.Downloading, g.CancelConfirm, g.NoInternet, b.GarageGreetingsPopup })
				panel.SetActive(false);
		});
		EngineHost.Run(0.5f);
		return g;
	}
}

public class GarageTests
{
	public GarageTests()
	{
		// Every test starts from a fresh engine and fresh saved data.
		EngineHost.Reset();
		// With no internet the garage never fetches the bundle car unless a test turns
		// reachability on.
		Application.internetReachability = NetworkReachability.NotReachable;
	}

	/// <summary>
	/// The car names of one sorted category list, in their browsing order.
	/// </summary>
	static List<string> Names(List<_DynamicCarProperties> cars) { return cars.ConvertAll(c => c._CarName); }

	// Which of the car's paints its body wears.
	static int Paint(Cars car) { return Array.IndexOf(car.myMaterials, car.body.materials[0]); }

	static void Tap(Button button)
	{
		// Half a second of frames after the click lets the garage finish the change it started,
		// such as placing the next car.
		button.onClick.Invoke();
		EngineHost.Run(0.5f);
	}

	// Steps frames until the condition holds, waiting on real time for the web answers (at most 5 s).
	static void RunUntil(Func<bool> condition)
	{
		var clock = Stopwatch.StartNew();
		// The loop stops on the 5 s limit as well as on the condition and returns either way, so
		// an answer that never comes shows up as a failing assertion, not a hang.
		while (!condition() && clock.ElapsedMilliseconds < 5000)
		{
			EngineHost.Step();
			// The short sleep gives the server's thread time to answer between frames.
			Thread.Sleep(2);
		}
	}

	[Fact]
	public void TheGarageShowsTheCurrentCarBrowsesInGarageOrderAndSelectStartsTheNextLevel()
	{
		// Before the car data exists the garage's category is the saved one.
		Assert.Equal("SUV", RALVENIXGameConstants.GetCarCategoryForGarage);
		// With no saved car, the garage opens on the first car of the SUV category.
		Garage g = Garage.Open();

		var data = CarDynamicData.carDynamicData;
		// Browsing follows this order, not the order of CarNames: ts_suv_007 comes before
		// ts_suv_005, and three hm_ cars that have no prefab here follow them.
		Assert.Equal(new[] { "ts_suv_002", "ts_suv_007", "ts_suv_005", "hm_suv_004", "hm_suv_010", "hm_suv_011" }, Names(data.SortedCategoryCars[(int)VehicleCategory.SUV]._SortedCarsList));
		Assert.Equal(new[] { "ts_muscle_001", "ts_muscle_003", "ts_muscle_006" }, Names(data.SortedCategoryCars[(int)VehicleCategory.MUSCLE]._SortedCarsList).GetRange(0, 3));
		Assert.Equal("ts_suv_002", g.Car.carName);
		Assert.Same(g.Turntable, g.Base.CurrentVisibleCar.transform.parent);
		Tap(g.Next);
		Assert.Equal("ts_suv_007", g.Car.carName);
		// From ts_suv_007, the second of six SUVs, five more Nexts go past hm_suv_011, the last,
		// and onto MUSCLE's first car, which also changes the current category.
		for (int i = 0; i < 5; i++) Tap(g.Next);
		Assert.Equal("ts_muscle_001", g.Car.carName);
		Assert.Equal("MUSCLE", RALVENIXGameConstants.CurrentCarCategory);
		// Scrolling the category scroller back returns to SUV on its first car, not on the car
		// last shown there.
		UIMagnifyScroller._inst.ScrollPrev();
		EngineHost.Run(0.5f);
		Assert.Equal("ts_suv_002", g.Car.carName);

		// The mouse is pressed at x 0 and held while it moves to x 60, so the turntable turns by
		// more than 10 degrees about y.
		Input.mousePosition = Vector3.zero;
		Input.PressMouseButton(0);
		EngineHost.Step();
		Input.mousePosition = new Vector3(60, 0, 0);
		EngineHost.Run(0.5f);
		Assert.True(g.Turntable.eulerAngles.y > 10);
		// Tipped just below level, the turntable reads about 359 degrees of pitch: a drag levels it, not tilts it fully.
		g.Turntable.eulerAngles = new Vector3(-1, g.Turntable.eulerAngles.y, 0);
		Input.mousePosition = new Vector3(90, 0, 0);
		EngineHost.Run(0.5f);
		float pitch = g.Turntable.eulerAngles.x;
		Assert.True(pitch < 1 || pitch > 359, "pitch " + pitch);

		// Next moves to ts_suv_007. Select then saves that car as CurrentCar and loads Level_1.
		Tap(g.Next);
		Scene.Loading();
		Tap(g.Select);
		Assert.Equal("ts_suv_007", PlayerPrefs.GetString("CurrentCar"));
		Assert.Equal("Level_1", SceneManager.GetActiveScene().name);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void SelectInFreeDriveWithTheChapterLockedOpensTheFreeDriveMenu()
	{
		Garage g = Garage.Open();
		// The mode is set after opening, so only Select sees free drive. On freshly reset data,
		// Select goes to the Menu scene in the FreeDrive_Menu state instead of a level.
		RALVENIXGameConstants.gameMode = GameMode.Open_World;

		Tap(g.Select);

		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		Assert.Equal(MENUSTATE.FreeDrive_Menu, RALVENIXGameConstants.MainMenuState);
	}

	[Fact]
	public void BrowsingPastEitherEndMovesToTheNeighbouringCategoryAndAnUnknownCarFallsBackToTheDefault()
	{
		// A saved car that no category holds makes the garage fall back to ts_suv_002.
		PlayerPrefs.SetString("CurrentCar", "ts_gone_009");
		Garage g = Garage.Open();
		Assert.Equal("ts_suv_002", g.Car.carName);

		// Previous from the first SUV crosses into the neighbouring category and lands on
		// ts_bus_001 at index 0. Four Nexts then come round to ts_suv_002, again at index 0.
		Tap(g.Previous);
		Assert.Equal("ts_bus_001", g.Car.carName);
		Assert.Equal(0, RALVENIXGameConstants.Last_Current_Index);
		for (int i = 0; i < 4; i++) Tap(g.Next);
		Assert.Equal("ts_suv_002", g.Car.carName);
		Assert.Equal(0, RALVENIXGameConstants.Last_Current_Index);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void CoinsBlueprintsAndKeysEachUnlockTheirCarForGoodAndASecondTapChargesNothing()
	{
		// Traced balances: blueprints unlock ts_suv_007 for 40 (90 to 50); coins unlock ts_suv_005
		// for 5000 (6000 to 1000); keys unlock hm_suv_011, three Nexts on, for 15 (32 to 17). The
		// second tap on an already unlocked car charges nothing.
		ScoreManager.SetCoinBalance(6000);
		ScoreManager.SetBluePrintsBalance(90);
		ScoreManager.SetKeysBalance(32);
		Garage g = Garage.Open();

		Tap(g.Next);
		g.Base.BluePrintPurchaseButton();
		g.Base.BluePrintPurchaseButton();
		Tap(g.Next);
		g.Base.CoinPurchaseButton();
		for (int i = 0; i < 3; i++) Tap(g.Next);
		g.Base.KeyPurchaseButton();
		g.Base.KeyPurchaseButton();
		EngineHost.Run(0.5f);

		Assert.Equal(1000, ScoreManager.GetCoinBalance());
		Assert.Equal(50, ScoreManager.GetBluePrintsBalance());
		Assert.Equal(17, ScoreManager.GetKeysBalance());
		foreach (string car in new[] { "ts_suv_007", "ts_suv_005", "hm_suv_011" })
		{
			Assert.True(PlayerPrefs.GetInt("CarIsUnlock_" + car) == 1, car);
			// Each unlock is both saved in PlayerPrefs and set on the car's entry in the dynamic
			// data.
			Assert.True(Array.Find(CarDynamicData.carDynamicData.DynamicCars, c => c._CarName == car)._IsCarUnlocked, car);
		}
		// hm_suv_010 was only browsed past, so it stays locked.
		Assert.False(Prime31.P31Prefs.getBool("CarIsUnlock_hm_suv_010"));
	}

	[Fact]
	public void TooFewCoinsOpenTheNotEnoughPopupOnTheCoinStoreAndAnExactBalanceIsEnough()
	{
		// ts_suv_005, two Nexts on, costs 5000. A balance of 4999 is one short, so the popup opens
		// and nothing is charged or unlocked.
		ScoreManager.SetCoinBalance(4999);
		// CARPACKS is set first so the test can see DoneOk switch the store preference to COINS.
		RALVENIXGameConstants._storepreference = StorePreference.CARPACKS;
		Garage g = Garage.Open();
		Tap(g.Next);
		Tap(g.Next);

		g.Base.CoinPurchaseButton();
		Assert.True(g.NotEnough.IsShown);
		Assert.Equal("NOT ENOUGH COINS!", g.NotEnough.Title);
		Assert.Equal(4999, ScoreManager.GetCoinBalance());
		Assert.False(Prime31.P31Prefs.getBool("CarIsUnlock_ts_suv_005"));
		g.NotEnough.DoneOk();
		EngineHost.Step();
		Assert.Equal(StorePreference.COINS, RALVENIXGameConstants._storepreference);
		// The shop is checked as the last loaded scene, not the active one.
		Assert.Equal(MENUSTATE.Shop_Menu.ToString(), SceneManager.GetSceneAt(SceneManager.sceneCount - 1).name);

		// An exact balance of 5000 is enough and leaves 0.
		ScoreManager.SetCoinBalance(5000);
		g.Base.CoinPurchaseButton();
		Assert.Equal(0, ScoreManager.GetCoinBalance());
		Assert.True(Prime31.P31Prefs.getBool("CarIsUnlock_ts_suv_005"));
	}

	[Fact]
	public void APaintIsKeptPerCarAndThePickerColourIsSavedOnceBought()
	{
		ScoreManager.SetCoinBalance(30000);
		Garage g = Garage.Open();

		// Paint 2 is kept for ts_suv_002: the next car shows its own paint 0, and going back shows
		// 2 again.
		g.Base.ColorButton_MultipleColor_func(2);
		Assert.Equal(2, Paint(g.Car));
		Tap(g.Next);
		Assert.Equal(0, Paint(g.Car));
		Tap(g.Previous);
		Assert.Equal(2, Paint(g.Car));

		// Nothing is saved for a slider colour until it is bought. Buying costs 25000 (30000 to
		// 5000) and swaps the palette for the purchase slider. A colour applied after that is
		// saved per channel under the car's name and put on the fifth material, index 4.
		g.Base.SliderColorApplication(Color.blue);
		Assert.False(PlayerPrefs.HasKey("ColorCodeOf5thMat_blue_ts_suv_002"));
		g.Base.ColorSliderPurchaseButton();
		Assert.Equal(5000, ScoreManager.GetCoinBalance());
		Assert.True(BaseGarageUIManager.instance.PurchaseSlider.activeSelf);
		Assert.False(BaseGarageUIManager.instance.ColorPallete.activeSelf);
		g.Base.SliderColorApplication(Color.blue);
		Assert.Equal(1f, PlayerPrefs.GetFloat("ColorCodeOf5thMat_blue_ts_suv_002"));
		Assert.Equal(0f, PlayerPrefs.GetFloat("ColorCodeOf5thMat_red_ts_suv_002"));
		Assert.Equal(4, g.Car.currentColor);
		Assert.Equal(4, Paint(g.Car));
	}

	// Opens the garage on the car before the asset-bundle car, then goes online.
	static Garage OpenBeforeTheBundleCar(LocalServer server)
	{
		// ts_muscle_003 comes just before ts_muscle_006 in MUSCLE, so a single Next asks for the
		// bundle car.
		PlayerPrefs.SetString("CurrentCar", "ts_muscle_003");
		LevelPackManager.Instance.BundleURL = server.Url;
		// The manifest is marked as loaded, so the garage goes straight to fetching the car from
		// the server.
		LevelPackManager.Instance.isCarManifestLoaded = true;
		Garage g = Garage.Open();
		// Reachability is turned on only after opening, so opening itself sends no request.
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		return g;
	}

	[Fact]
	public void ABundleCarDownloadShowsItsProgressAndWhenNotFoundGoesBackToThePreviousCar()
	{
		using var server = new LocalServer();
		Garage g = OpenBeforeTheBundleCar(server);

		// The click is invoked without Tap, so the panel can be read as the download starts: 0 of
		// 1 car, with Next hidden.
		g.Next.onClick.Invoke();
		Assert.True(g.Downloading.activeSelf);
		Assert.Equal("0/1 Car", g.Base.DownloadingPercentageText.text);
		Assert.False(g.Next.gameObject.activeSelf);
		EngineHost.Step();
		// The server holds no files, so its one answer fails. The garage then puts back
		// ts_muscle_003 and shows Next again, and the panel hides itself within a further 1.1 s.
		RunUntil(() => g.Base.CurrentVisibleCar);

		Assert.Equal(1, server.Requests);
		Assert.Equal("ts_muscle_003", g.Car.carName);
		Assert.True(g.Next.gameObject.activeSelf);
		EngineHost.Run(1.1f);
		Assert.False(g.Downloading.activeSelf);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ABundleCarIsFetchedFromTheBundleHostAfterItsManifestAndShown()
	{
		using var server = new LocalServer();
		// The server holds a manifest under Android and the car under its bare name, and the car
		// data URL points at the same server.
		server.Files["Android"] = new byte[] { 1 };
		server.Files["ts_muscle_006"] = new byte[] { 2 };
		RALVENIXGameConstants.CarsDynamicDataURL = server.Url + "car_data.json";
		LevelPackManager.Instance.BundleURL = server.Url;
		PlayerPrefs.SetString("CurrentCar", "ts_muscle_003");
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Garage g = Garage.Open();
		// Once online, the garage asks for its manifest by itself.
		RunUntil(() => LevelPackManager.Instance.isCarManifestLoaded);

		g.Next.onClick.Invoke();
		Assert.Equal("0/1 Car", g.Base.DownloadingPercentageText.text);
		// The car is asked for, answered and taken in before frames go on, so the panel's filling is short of its end at
		// the hand-over.
		SpinWait.SpinUntil(() => server.Requests == 3, 5000);
		Thread.Sleep(500);
		EngineHost.Step();
		RunUntil(() => g.Base.CurrentVisibleCar);

		// The progress text reaches 1/1, and the downloaded car is shown on the turntable.
		Assert.Equal("1/1 Car", g.Base.DownloadingPercentageText.text);
		Assert.Equal("ts_muscle_006", g.Car.carName);
		Assert.Same(g.Turntable, g.Base.CurrentVisibleCar.transform.parent);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ADownloadEndedBrowsingBackLeavesNoProgressCheckBehind()
	{
		using var server = new LocalServer();
		server.Files["ts_muscle_006"] = new byte[] { 2 };
		// hm_spt_033 comes after ts_muscle_006, so Previous goes onto the bundle car, which this
		// server holds.
		PlayerPrefs.SetString("CurrentCar", "hm_spt_033");
		LevelPackManager.Instance.BundleURL = server.Url;
		LevelPackManager.Instance.isCarManifestLoaded = true;
		Garage g = Garage.Open();
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		// Browsing back onto the bundle car starts its download and the 15 s check that it progresses.
		g.Previous.onClick.Invoke();
		EngineHost.Step();
		RunUntil(() => g.Base.CurrentVisibleCar);
		// 31 s is well past the 15 s check; with the car loaded, the no-internet notice stays
		// hidden.
		EngineHost.Run(31f);
		Assert.Equal("ts_muscle_006", g.Car.carName);
		Assert.False(g.NoInternet.activeSelf);

		// A cancelled download ends the check too: the garage stays on the car it went back to.
		Tap(g.Next);
		// The pack is marked not downloaded again and the server's answer is held back, so going
		// back onto the car starts a download that is still running when it is cancelled.
		LevelPackManager.Instance.SetPackStatus(0, LevelPackManager.Instance.NOT_DOWNLOADED);
		server.Answer.Reset();
		Tap(g.Previous);
		g.Base.CancelDownloadYes();
		EngineHost.Run(31f);
		Assert.Equal("ts_muscle_003", g.Car.carName);
		Assert.False(g.NoInternet.activeSelf);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void CancellingADownloadGoesBackToThePreviousCar()
	{
		using var server = new LocalServer();
		Garage g = OpenBeforeTheBundleCar(server);
		// With the answer held back, the download is still under way when CancelDownload asks for
		// confirmation.
		server.Answer.Reset();
		Tap(g.Next);

		g.Base.CancelDownload();
		Assert.True(g.CancelConfirm.activeSelf);
		g.Base.CancelDownloadYes();
		EngineHost.Run(0.5f);

		Assert.False(g.CancelConfirm.activeSelf || g.Downloading.activeSelf);
		Assert.Equal("ts_muscle_003", g.Car.carName);
		// Confirming hides both panels, puts back ts_muscle_003, sets tempCarCounter to 0 and
		// leaves pack 0 not downloaded.
		Assert.Equal(0, g.Base.tempCarCounter);
		Assert.Equal(LevelPackManager.Instance.NOT_DOWNLOADED, LevelPackManager.Instance.GetPackStatus(0));
	}

	[Fact]
	public void WithoutInternetOrStorageABundleCarShowsTheNoticeAndTheGarageStaysOnThePreviousCar()
	{
		using var server = new LocalServer();
		Garage g = OpenBeforeTheBundleCar(server);
		// Offline, Next shows the no-internet notice and the garage stays on its car.
		Application.internetReachability = NetworkReachability.NotReachable;
		Tap(g.Next);
		Assert.True(g.NoInternet.activeSelf);
		Assert.Equal("ts_muscle_003", g.Car.carName);

		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		// Back online, a download count this large is reported as full storage in a dialog, and
		// the server is never asked.
		RALVENIXGameConstants.AssetBundleDownloadCarCount = 100000000;
		Tap(g.Next);
		Assert.Equal("Oops! Storage is full", UnityEngine.Object.FindObjectOfType<DialogInstance>().Text);
		Assert.Equal("ts_muscle_003", g.Car.carName);
		Assert.False(g.Downloading.activeSelf);
		Assert.Equal(0, server.Requests);
	}
}

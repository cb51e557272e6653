/*
 * Covers the game's service hooks: analytics buttons and toggles, push notifications, Play Games
 * sign-in, the home screen's promo slots, more-games and rate-us buttons, and the catalogue and
 * chapter assets. Each test resets the host along with the statics and external-service records
 * that survive a reset, builds components with Scene.Make or Build, and then drives them through
 * taps, raised service events, files in the persistent data path or a local HTTP server. Offline
 * cases set Application.internetReachability and expect only the NoInternet alert. Dispose
 * deactivates any push object so its handlers stop before the next test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Firebase.Analytics;
using Firebase.Messaging;
using GameFramework.GameStructure;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServicesTests : IDisposable
{
	/// <summary>
	/// The alert that offline taps are expected to raise, word for word.
	/// </summary>
	const string NoInternet = "NO INTERNET CONNECTION.: YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.";
	/// <summary>
	/// Kept so that Dispose can deactivate the push object a test created.
	/// </summary>
	G2WPNSAndroid pns;

	public ServicesTests()
	{
		EngineHost.Reset();
		// The analytics, alert and push stand-ins and these statics outlive a reset.
		Scene.ForgetAnalytics();
		EtceteraAndroid.Alerts.Clear();
		// Answers any alert an earlier run left the sign-in helper waiting on.
		EtceteraAndroidManager.RaiseAlertButtonClicked("OK!");
		// These flags are changed by the tests, so each one goes back to false here.
		GameServicesHelper.shouldShowAchievement = false;
		RALVENIXGameConstants.isPNSURLOpened = false;
		RALVENIXFirebaseInitialize.FirebaseDependenciesChecked = false;
		RALVENIXYoYocaching.yoyoLoaded = false;
		GameConstants.dynamic_rateus = false;
	}

	// The push object unsubscribes when disabled, as it would on leaving the app.
	public void Dispose()
	{
		// Runs only for tests that created a push object.
		if (pns != null) pns.gameObject.SetActive(false);
	}

	/// <summary>
	/// Gives the component a Button on the same object, so Tap can reach its onClick.
	/// </summary>
	static T Tappable<T>(string name) where T : Component
	{
		GameObject go = Scene.Make(name);
		go.AddComponent<Button>();
		return go.AddComponent<T>();
	}

	static void Tap(Component c) { c.GetComponent<Button>().onClick.Invoke(); }

	// The menu's promo slots, more-games button and rate-us/purchase pair, with the managers they read.
	static (MoreGamesManager promos, OnButtonClickMoreGames more, DynamicRateUs rate) Menu()
	{
		MoreGamesManager promos = null;
		OnButtonClickMoreGames more = null;
		DynamicRateUs rate = null;
		EngineHost.Build(() =>
		{
			Scene.Make("GameManager").AddComponent<GameManager>();
			Scene.Make("DateMaster").AddComponent<DateMaster>();
			promos = Scene.Make("AlsoPlay").AddComponent<MoreGamesManager>();
			RawImage[] slots = Enumerable.Range(1, 6).Select(i => Scene.Make("Slot" + i, promos.gameObject).AddComponent<RawImage>()).ToArray();
			(promos.alsoPlayImg01, promos.alsoPlayImg02, promos.alsoPlayImg03) = (slots[0], slots[1], slots[2]);
			(promos.alsoPlayImg04, promos.alsoPlayImg05, promos.alsoPlayImg06) = (slots[3], slots[4], slots[5]);
			more = Tappable<OnButtonClickMoreGames>("MoreGames");
			rate = Scene.Make("RateOrBuy").AddComponent<DynamicRateUs>();
			rate.rateUsButton = Scene.Make("RateUs", rate.gameObject);
			rate.puchaseButton = Scene.Make("Purchase", rate.gameObject);
			// Both buttons start hidden, so the test sees which one DynamicRateUs shows.
			rate.rateUsButton.SetActive(false);
			rate.puchaseButton.SetActive(false);
		});
		EngineHost.Step();
		return (promos, more, rate);
	}

	[Fact]
	public void AnalyticsButtonsLogOnStartAndOnTapAndTheGarageButtonRecordsWhereTheGarageWasOpenedFrom()
	{
		EngineHost.Build(() =>
		{
			var rate = Tappable<FireAnalyticsEvent>("Rate");
			(rate.EventLabel, rate.EventParameter, rate.EventValue, rate.FireOnStart) = ("screen_button_tap", "rate_us", "settings", true);
			var garage = Tappable<FireGarageOpenEvent>("Garage");
			(garage.EventLabel, garage.EventParameter, garage.EventValue) = ("screen_button_tap", "garage", "home_screen");
		});
		EngineHost.Step();
		// Cleared, so the assertion proves the garage tap sets it.
		RALVENIXGameConstants.garageSource = null;

		Tap(GameObject.Find("Garage").GetComponent<FireGarageOpenEvent>());

		Assert.Equal(new[] { "screen_button_tap(rate_us=settings)", "screen_button_tap(garage=home_screen)" }, FirebaseAnalytics.Events.Select(e => e.ToString()));
		Assert.Equal("home_screen", RALVENIXGameConstants.garageSource);
	}

	[Fact]
	public void AnEventWithoutAClosingTrueIsSentByTheEndOfItsFrameAndTwoTapsAreTwoEvents()
	{
		Toggle abs = null;
		RALVENIXGameConstants.ABSOn = false;
		EngineHost.Build(() =>
		{
			abs = Scene.Make("ABS").AddComponent<Toggle>();
			abs.gameObject.AddComponent<ABSToggle>().Screenname = "settings";
		});
		EngineHost.Step();

		abs.isOn = true;
		// Each Step lets the frame end, which is when the toggle's event goes out.
		EngineHost.Step();
		Assert.Equal("screen_button_tap(abs_on=settings)", FirebaseAnalytics.Events.Single().ToString());
		abs.isOn = false;
		EngineHost.Step();
		Assert.Equal("screen_button_tap(abs_off=settings)", FirebaseAnalytics.Events.Last().ToString());
		// Switching on and then off gives two separate events, not one merged event.
		Assert.Equal(2, FirebaseAnalytics.Events.Count);
	}

	[Fact]
	public void PushMessagesAreHeardOnceFirebaseIsReadyAndATappedNotificationOpensItsLinkOnce()
	{
		// The push object wakes before Firebase's dependency check has passed.
		EngineHost.Build(() =>
		{
			// Created before the Firebase initializer, so the push object wakes while dependencies
			// are still unchecked.
			pns = Scene.Make("PNS").AddComponent<G2WPNSAndroid>();
			Scene.Make("Firebase").AddComponent<RALVENIXFirebaseInitialize>();
		});
		EngineHost.Step();
		var tapped = new FirebaseMessage { NotificationOpened = true };
		tapped.Data["open_url"] = "market://details?id=com.example.promo";

		FirebaseMessaging.RaiseTokenReceived("device-token");
		FirebaseMessaging.RaiseMessageReceived(tapped);
		// The same tapped message arrives twice but opens its link only once.
		FirebaseMessaging.RaiseMessageReceived(tapped);

		Assert.Equal(new[] { "market://details?id=com.example.promo" }, EngineHost.OpenedUrls);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void APushThatArrivesWhileTheGameIsOpenHasNoLinkOrComesOnceThePushObjectHasStoppedOpensNothing()
	{
		EngineHost.Build(() =>
		{
			Scene.Make("Firebase").AddComponent<RALVENIXFirebaseInitialize>();
			pns = Scene.Make("PNS").AddComponent<G2WPNSAndroid>();
		});
		EngineHost.Step();
		var arrived = new FirebaseMessage();
		arrived.Data["open_url"] = "market://details?id=com.example.promo";

		// Arrives with a link but was not opened from a notification.
		FirebaseMessaging.RaiseMessageReceived(arrived);
		// Opened from a notification but carries no link.
		FirebaseMessaging.RaiseMessageReceived(new FirebaseMessage { NotificationOpened = true });
		pns.gameObject.SetActive(false);
		arrived.NotificationOpened = true;
		// After deactivation the push object no longer hears messages, even a tapped one that has
		// a link.
		FirebaseMessaging.RaiseMessageReceived(arrived);

		Assert.Empty(EngineHost.OpenedUrls);
		Assert.False(RALVENIXGameConstants.isPNSURLOpened);
	}

	[Fact]
	public void ThePlayGamesButtonSignsInThroughTheHelperWhichHearsEachFailureOnceAndAlertsOnceOnARetryOffline()
	{
		var button = Scene.Make("PlayGames").AddComponent<OnButtonClickGameCenter>();
		EngineHost.Step();

		Tap(button);
		// Kept for the achievements to open once a sign-in succeeds.
		Assert.True(GameServicesHelper.shouldShowAchievement);
		Assert.Empty(EtceteraAndroid.Alerts);

		Tap(button);
		Application.internetReachability = NetworkReachability.NotReachable;
		// The retry comes while offline and yields the single sign-in alert.
		EtceteraAndroidManager.RaiseAlertButtonClicked("Retry");

		Assert.Equal(new[] { "Google+ sign in: Unable to Connect to the Internet" }, EtceteraAndroid.Alerts);
	}

	[Fact]
	public void OfflineThePlayGamesButtonOnlyAlertsAndWithoutSignInAnAchievementIsLeftToUnlockLater()
	{
		Scene.Make("GameManager").AddComponent<GameManager>();
		var button = Scene.Make("PlayGames").AddComponent<OnButtonClickGameCenter>();
		EngineHost.Step();
		Application.internetReachability = NetworkReachability.NotReachable;

		Tap(button);
		// Enough XP is set here, but without sign-in no achievement key is stored.
		RALVENIXGameConstants.totalXPCount = 20;

		Assert.Equal(new[] { NoInternet }, EtceteraAndroid.Alerts);
		Assert.False(GameServicesHelper.shouldShowAchievement);
		Assert.False(PlayerPrefs.HasKey(RALVENIXGameConstants.ACH_Experience_gained));
	}

	[Fact]
	public void PromoSlotsShowTheCachedImagesAndOpenTheirLinksMoreGamesOpensThePublisherAndRateUsShows()
	{
		// Writes one file per slot, each holding its own slot number as its only byte.
		for (int i = 1; i <= 6; i++) File.WriteAllBytes(Application.persistentDataPath + "/alsoPlayImg_" + i + ".alsoplay", new[] { (byte)i });
		// The click link and campaign for slot 2 that the promo tap reads.
		PlayerPrefs.SetString("also_play_click_url_2", "market://details?id=com.example.two");
		PlayerPrefs.SetString("also_play_campaign_2", "two_in_da2");
		GameConstants.dynamic_rateus = true;
		var (promos, more, rate) = Menu();

		Assert.Equal(new byte[] { 6 }, ((Texture2D)promos.alsoPlayImg06.texture).EncodeToPNG());
		promos.promoClick2();
		Tap(more);
		EngineHost.Step();

		Assert.Equal(new[] { "market://details?id=com.example.two", "http://www.publisher.example/en/android-games/android-game-apps.asp" }, EngineHost.OpenedUrls);
		LoggedEvent promo = FirebaseAnalytics.Events.Single(e => e.Name == "also_play_homescreen");
		// The campaign is logged under image_url, the slot as a string and the level as a long.
		Assert.Equal(new object[] { "two_in_da2", "2", "academy", 1L }, new[] { promo["image_url"], promo["slot"], promo["chapter_name"], promo["current_level_played"] });
		Assert.Equal("tap", FirebaseAnalytics.Events.Single(e => e.Name == "options")["more_game"]);
		// Online, with dynamic rate-us on, the rate-us button shows instead of purchase.
		Assert.True(rate.rateUsButton.activeSelf);
		Assert.False(rate.puchaseButton.activeSelf);
	}

	[Fact]
	public void OfflineThePromosAndMoreGamesOnlyAlertRateUsGivesWayToPurchaseAndNoPromoListIsFetched()
	{
		Application.internetReachability = NetworkReachability.NotReachable;
		GameConstants.dynamic_rateus = true;
		var (promos, more, rate) = Menu();
		// Added offline, and the test expects no yoyoCount ever to be stored.
		Scene.Make("YoYo").AddComponent<RALVENIXYoYocaching>();

		promos.promoClick1();
		Tap(more);
		EngineHost.Run(0.5f);

		Assert.Equal(new[] { NoInternet, NoInternet }, EtceteraAndroid.Alerts);
		Assert.Empty(EngineHost.OpenedUrls);
		Assert.DoesNotContain(FirebaseAnalytics.Events, e => e.Name == "also_play_homescreen" || e.Name == "options");
		Assert.True(rate.puchaseButton.activeSelf);
		// Going offline also clears dynamic_rateus.
		Assert.False(rate.rateUsButton.activeSelf || GameConstants.dynamic_rateus);
		Assert.False(PlayerPrefs.HasKey("yoyoCount"));
	}

	[Fact]
	public void ThePromosFetchedFromTheDynamicDataLinkShowInTheMenusSlotsAndOpenTheirLinks()
	{
		using var server = new LocalServer();
		string site = server.Url;
		string promo(int i) => "\"" + i + "\": {\"image_url\": \"" + site + "img" + i + "\", \"click_url\": \"" + site + "click" + i + "\", \"campaign\": \"promo" + i + "\"}";
		// The init reply lists six promos, each pointing at an image and a click path on the local
		// server.
		server.Files["init"] = Encoding.UTF8.GetBytes("{\"result\": {\"ingame_multi_promo\": {" + string.Join(", ", Enumerable.Range(1, 6).Select(promo)) + "}}}");
		// Each image is one byte, the character '1' to '6', so the slot order can be read back as
		// a string.
		for (int i = 1; i <= 6; i++) server.Files["img" + i] = new[] { (byte)('0' + i) };
		RALVENIXGameConstants.dynamicDataLink = site + "init";

		Scene.Make("YoYo").AddComponent<RALVENIXYoYocaching>();
		// Polls for up to ten seconds until the sixth cached image exists, stepping the host so
		// the fetch coroutines can run.
		DateTime until = DateTime.Now.AddSeconds(10);
		while (!File.Exists(Application.persistentDataPath + "/alsoPlayImg_6.alsoplay") && DateTime.Now < until)
		{
			EngineHost.Step();
			Thread.Sleep(5);
		}
		// Closed before the menu is built, so the slots must read the cached files and not the
		// network.
		server.Dispose();
		MoreGamesManager promos = Menu().promos;
		promos.promoClick2();

		Assert.Equal("123456", string.Concat(promos.GetComponentsInChildren<RawImage>().Select(r => (char)((Texture2D)r.texture).EncodeToPNG().Single())));
		Assert.Equal(site + "click2", EngineHost.OpenedUrls.Single());
		Assert.Equal("promo2", FirebaseAnalytics.Events.Single(e => e.Name == "also_play_homescreen")["image_url"]);
	}

	// Sets a field the way the inspector does.
	static void Inspector(object asset, string field, object value)
	{
		// Reaches a non-public instance field, and throws if no field has that name, since
		// GetField then returns null.
		asset.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(asset, value);
	}

	[Fact]
	public void TheCatalogueAssetsLoadTheirJsonWriteItBackAndTheChapterAssetsAnswerTheirQueries()
	{
		var cars = ScriptableObject.CreateInstance<CarData>();
		cars.txtCD = Resources.Load<TextAsset>("Android/Car_Data_DA2_android_1_1");
		cars.LoadValues();
		// All 35 catalogue entries load in file order, and GetVehicleIndexinCategory gives
		// ts_suv_007 index 2.
		Assert.Equal(35, cars.cardata.Count);
		Assert.Equal(new[] { "ts_suv_002", "ts_suv_007", "ts_suv_005", "hm_suv_004", "hm_suv_010", "hm_suv_011", "ts_muscle_001" }, cars.cardata.Take(7).Select(c => c._CarName));
		Assert.Equal(2, cars.GetVehicleIndexinCategory("ts_suv_007"));
		cars.cardata.RemoveAt(5);
		_DynamicCarProperties car = cars.cardata[5];
		car._CoinValue = 900;
		cars.cardata[5] = car;
		cars.UpdateValues();
		Assert.Equal(36, cars.carDynamic_Data.Count);
		// After RemoveAt(5), list index 5 holds ts_muscle_001, which is written under key 6, one
		// above its list index.
		Assert.Equal(("ts_muscle_001", 900), ((string)cars.carDynamic_Data["6"]["CarName"], cars.carDynamic_Data["6"]["CoinValue"].AsInt));

		var events = ScriptableObject.CreateInstance<GameEventsData>();
		events.txtCD = Resources.Load<TextAsset>("GameEventsData");
		events.LoadValues();
		Assert.Equal(new[] { 500, 2, 300 }, events.hourlyEventData.Select(e => e._rewardValue));
		events.hourlyEventData[0]._rewardValue = 800;
		events.hourlyEventData.RemoveAt(2);
		events.UpdateValues();
		// The first hourly event is written under key 1 with the new reward of 800.
		Assert.Equal((4, 800, 3), (events.hourlyEventsDynamic_Data.Count, events.hourlyEventsDynamic_Data["1"]["RewardValue"].AsInt, events.hourlyEventsDynamic_Data["1"]["ValueToCheck"].AsInt));

		var chapter = ScriptableObject.CreateInstance<ChapterConfig>();
		chapter.name = "Academy";
		chapter._vehicleCategory = VehicleCategory.BUS;
		Inspector(chapter, "_City1Scenes", new List<string> { "Academy_Level_1" });
		Inspector(chapter, "_City2Scenes", new List<string> { "Academy_level_2" });
		Inspector(chapter, "_environmentScenes", new List<string> { "City1", "City2" });
		Inspector(chapter, "IntroSettings", new[] { new ChapterConfig.CharIntroSettings { IntroText = "Buckle up", AnimNo = 3 } });
		// City numbers are 1-based into the environment scenes, so 2 gives City2.
		Assert.Equal(new[] { "City2", "City1" }, new[] { chapter.GetCityScene(2), chapter.GetCityScene(1) });
		// There is only one intro setting, so asking for intro 2 gives an empty string.
		Assert.Equal(("Buckle up", 3, ""), (chapter.GetIntroTexts(1), chapter.GetIntroAnimNo(1), chapter.GetIntroTexts(2)));
		Assert.Equal(new[] { true, false }, new[] { chapter.isVehicleCategory(VehicleCategory.BUS), chapter.isVehicleCategory(VehicleCategory.SUV) });
	}
}

/*
 * Checks the ad flow through recording classes. MoPubAndroid.Calls and IronSource.Calls keep each
 * SDK call as a string of its name and arguments, and EtceteraAndroid.Alerts keeps each alert as
 * title and message. MoPubManager and IronSourceEvents raise the SDK callbacks when a test asks.
 * Each test starts the persistent store and RALVENIXAdHelper, calls a screen's methods, fires the
 * callbacks in SDK order, and compares the recorded calls and the coin and key balances.
 */
using System.Linq;
using GameFramework.GameStructure;
using GameFramework.UI.Dialogs.Components;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class AdsTests
{
	/// <summary>
	/// Ad unit names as they appear in the recorded calls, e.g. "ShowBanner
	/// MOPUB_BANNER_TAB_AD_UNIT_ID True".
	/// </summary>
	const string Banner = "MOPUB_BANNER_TAB_AD_UNIT_ID", Interstitial = "MOPUB_INTERSTITIAL_TAB_AD_UNIT_ID";

	public AdsTests()
	{
		EngineHost.Reset();
		// The ad stand-ins and the helper's statics outlive a reset.
		MoPubManager.Reset();
		IronSourceEvents.Reset();
		Prime31.EtceteraAndroid.Alerts.Clear();
		// Zeroed so the interstitial countdown starts fresh; the dismissed-ad test expects it back
		// at 0.
		RALVENIXAdHelper.interstitialTimer = 0;
		RALVENIXGameConstants.isInterstitialRequested = RALVENIXGameConstants.isInterstitialLoaded = false;
		RALVENIXGameConstants.isWatchVideoForRewardScreen = RALVENIXGameConstants.isWatchVideoForInterimDoubleCoin = false;
	}

	// The start scene's store (pack 11 removes the ads) and ad helper, both kept across scenes.
	static void StartAds()
	{
		Scene.Store();
		Scene.Make("Ads").AddComponent<RALVENIXAdHelper>();
		// One step lets the helper start and make its first interstitial request.
		EngineHost.Step();
	}

	static void Watch(bool rewarded)
	{
		// Opened, rewarded, then closed. With rewarded false the reward callback is skipped, and
		// the tests expect no payout.
		IronSourceEvents.RaiseRewardedVideoAdOpened();
		if (rewarded) IronSourceEvents.RaiseRewardedVideoAdRewarded(new IronSourcePlacement());
		IronSourceEvents.RaiseRewardedVideoAdClosed();
	}

	[Fact]
	public void TheBannerHidesOutsidePlayAndTheMenuShowsAnInterstitialOnceItsTimeHasRun()
	{
		StartAds();
		SceneManager.sceneLoaded += (s, m) => Scene.Make("Banner").AddComponent<CreateBanner>();
		SceneManager.LoadScene("Menu");
		EngineHost.Step();
		MoPubManager.RaiseAdLoaded(Banner, 50);
		RALVENIXAdHelper.ToggleBanner(true);

		// Expected order: the helper requests an interstitial, the banner is created at the top,
		// hidden on the menu, then shown by ToggleBanner(true).
		Assert.Equal(new[] { "RequestInterstitialAd " + Interstitial, "CreateBanner " + Banner + " TopCenter", "ShowBanner " + Banner + " False", "ShowBanner " + Banner + " True" },
			MoPubAndroid.Calls.Where(c => c.StartsWith("RequestInterstitial") || c.Contains("Banner ")));
		MoPubManager.RaiseInterstitialLoaded(Interstitial);
		// Two seconds in, the timer has not run out, so the loaded interstitial is expected to
		// stay unshown until InterstitialTimer more seconds have passed.
		SceneManager.LoadScene("Menu");
		EngineHost.Run(2f);
		Assert.DoesNotContain("ShowInterstitialAd " + Interstitial, MoPubAndroid.Calls);
		EngineHost.Run(RALVENIXGameConstants.InterstitialTimer);
		SceneManager.LoadScene("Menu");
		EngineHost.Run(1.5f);
		Assert.Contains("ShowInterstitialAd " + Interstitial, MoPubAndroid.Calls);
	}

	[Fact]
	public void AFailedInterstitialIsAskedForAgainAnExpiredOneStillShowsAndADismissedOneRestartsTheTimerAndAsksForTheNext()
	{
		StartAds();
		RALVENIXAdHelper.instance.CheckForInterstitial();
		MoPubManager.RaiseInterstitialFailed(Interstitial, "no fill");
		MoPubManager.RaiseInterstitialLoaded(Interstitial);
		EngineHost.Run(RALVENIXGameConstants.InterstitialTimer);
		MoPubManager.RaiseInterstitialExpired(Interstitial);
		EngineHost.Run(1.5f);
		MoPubManager.RaiseInterstitialDismissed(Interstitial);

		// Trace: CheckForInterstitial requests one, the failure requests again, the timer shows it
		// despite the expiry, and the dismissal requests the next and resets the timer to 0.
		Assert.Equal(new[] { "Request", "Request", "Show", "Request" }, MoPubAndroid.Calls.Where(c => c.EndsWith("InterstitialAd " + Interstitial)).Select(c => c.Substring(0, c.IndexOf("Interstitial"))));
		Assert.Equal(0f, RALVENIXAdHelper.interstitialTimer);
	}

	[Fact]
	public void WithTheNoAdsPackOwnedNoBannerOrInterstitialIsMade()
	{
		StartAds();
		// Set after the helper started, yet the later banner and menu load are expected to make no
		// banner or interstitial and to destroy the banner.
		G2WIAPHelper.instance.Store_IAPPacks[11].IsPurchased = true;
		MoPubManager.RaiseAdLoaded(Banner, 50);
		Scene.Make("Banner").AddComponent<CreateBanner>();
		SceneManager.LoadScene("Menu");
		EngineHost.Step();
		RALVENIXAdHelper.ToggleBanner(true);

		Assert.DoesNotContain(MoPubAndroid.Calls, c => c.StartsWith("CreateBanner") || c.StartsWith("ShowBanner") || c.StartsWith("RequestInterstitial"));
		Assert.Contains("DestroyBanner " + Banner, MoPubAndroid.Calls);
	}

	[Fact]
	public void WithNoVideoOrOfflineTheTapAlertsNothingPlaysAndTheNextVideoPlaysAsItsOwn()
	{
		StartAds();
		var interim = Scene.Make("Interim").AddComponent<InterimScreen>();
		var gift = Scene.Make("FreeGift").AddComponent<RewardInterface>();

		interim.WatchVideoForDoubleCoins();
		Application.internetReachability = NetworkReachability.NotReachable;
		gift.WatchVideoForDoubleCoins();
		// With no video available, the first tap alerts "No Video Available"; offline, the second
		// alerts the missing connection, and neither starts a video.
		Assert.Equal(new[] { "No Video Available.: Please Try Again Later.", "NO INTERNET CONNECTION.: YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER." }, Prime31.EtceteraAndroid.Alerts);
		Assert.DoesNotContain(IronSource.Calls, c => c.StartsWith("showRewardedVideo"));
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		IronSourceEvents.RaiseRewardedVideoAvailabilityChanged(true);
		// After both refusals, this tap is expected to show only its own Collect_Now placement.
		gift.WatchVideoToUnlockRewards();

		Assert.Equal("showRewardedVideo Collect_Now", IronSource.Calls.Single(c => c.StartsWith("showRewardedVideo")));
	}

	[Fact]
	public void TheLevelEndVideoDoublesTheCoinsOnlyWhenItWasWatchedToTheEnd()
	{
		StartAds();
		RALVENIXGameConstants.RoadsignsCoinsEarned = 120;
		var interim = Scene.Make("Interim").AddComponent<InterimScreen>();
		interim.CoinsEarnedText = Scene.Make("Coins").AddComponent<Text>();
		IronSourceEvents.RaiseRewardedVideoAvailabilityChanged(true);
		EngineHost.Step();

		interim.WatchVideoForDoubleCoins();
		// Closing early pays nothing; the full watch that follows adds the 120 earned coins again
		// and shows the doubled 240.
		Watch(false);
		Assert.Equal(0, ScoreManager.GetCoinBalance());
		Watch(true);

		Assert.Contains("showRewardedVideo DoubleBonus", IronSource.Calls);
		Assert.Equal(120, ScoreManager.GetCoinBalance());
		Assert.Equal("240", interim.CoinsEarnedText.text);
	}

	[Fact]
	public void EachFreeDriveVideoCountsDownAndTheLastUnlocksTheChapter()
	{
		StartAds();
		Scene.Make("GameManager").AddComponent<GameManager>();
		GameObject go = Scene.Make("UnlockPopUp");
		go.AddComponent<DialogInstance>();
		var popup = go.AddComponent<ShowUnlockChapterPopUp>();
		// Two videos remain, so the first leaves Open_World locked and the second unlocks it.
		RALVENIXGameConstants.FreeDriveUnlockVideoCounter = 2;
		IronSourceEvents.RaiseRewardedVideoAvailabilityChanged(true);

		popup.WatchVideo();
		Watch(true);
		Assert.False(GameManager.Instance.Worlds.Items[(int)GameMode.Open_World].IsUnlocked);
		popup.WatchVideo();
		Watch(true);

		Assert.Contains("showRewardedVideo Open_World", IronSource.Calls);
		Assert.True(GameManager.Instance.Worlds.Items[(int)GameMode.Open_World].IsUnlocked);
	}

	[Fact]
	public void TheOfferWallCountsTheAdThanksForStarsAndClosesOnBack()
	{
		EarnFreeStars offers = null;
		SceneManager.sceneLoaded += (s, m) =>
		{
			offers = Scene.Make("Offers").AddComponent<EarnFreeStars>();
			offers.congratsPopUp = Scene.Make("Congrats");
			offers.starsText = Scene.Make("Stars").AddComponent<Text>();
		};
		SceneManager.LoadScene("Offers", LoadSceneMode.Additive);
		EngineHost.Step();

		offers.ShowAd();
		offers.ShowThankYou(3);
		// Escape is expected to unload the additively loaded Offers scene within the following
		// second.
		Input.PressKey(KeyCode.Escape);
		EngineHost.Run(1f);

		Assert.Equal(1, offers.numOfAdsWatched);
		Assert.Equal("You have earned 3 stars!", offers.starsText.text);
		Assert.False(SceneManager.GetSceneByName("Offers").isLoaded);
	}

	// The free gift screen as the menu holds it, with one box.
	static RewardInterface FreeGift(out Button box)
	{
		RewardInterface screen = null;
		Button tap = null;
		EngineHost.Build(() =>
		{
			screen = Scene.Make("FreeGift").AddComponent<RewardInterface>();
			screen.RewardBoxesPanel = Scene.Make("Boxes", screen.gameObject);
			screen.TimerPanel = Scene.Make("Timer", screen.gameObject);
			screen.TimerText = Scene.Make("Time", screen.TimerPanel).AddComponent<Text>();
			screen.WatchVideoButton = Scene.Make("Video", screen.TimerPanel);
			screen.DoubleCoinsButton = Scene.Make("Double", screen.gameObject);
			screen.CoinsWonText = Scene.Make("Won", screen.gameObject).AddComponent<Text>();
			GameObject go = Scene.Make("Box", screen.RewardBoxesPanel);
			tap = go.AddComponent<Button>();
			RewardBox rb = go.AddComponent<RewardBox>();
			rb.coins = 50;
			rb.index = 2;
		});
		// An out parameter cannot be captured by the Build lambda, so tap carries the button out
		// and is copied here.
		box = tap;
		return screen;
	}

	[Fact]
	public void ARewardBoxPaysItsCoinsOnceAndTheBlipHidesUntilTheNextGift()
	{
		GameObject blip = Scene.Make("Dot", Scene.Make("Blip"));
		blip.transform.parent.gameObject.AddComponent<FreeGiftBlip>();
		RewardInterface screen = FreeGift(out Button box);
		EngineHost.Run(1f);
		Assert.True(blip.activeSelf);
		Assert.True(screen.RewardBoxesPanel.activeSelf);

		box.onClick.Invoke();
		// The second tap is expected to pay nothing, leaving one payout of the box's 50 coins.
		box.onClick.Invoke();
		EngineHost.Run(1f);

		Assert.Equal(50, ScoreManager.GetCoinBalance());
		Assert.Equal("+50", screen.CoinsWonText.text);
		Assert.True(screen.DoubleCoinsButton.activeSelf);
		Assert.False(blip.activeSelf);

		// Flagging a video reward as available is expected to bring the blip back within a second.
		RewardSystem.instance.isRewardAvailablebyVideo = true;
		EngineHost.Run(1f);
		Assert.True(blip.activeSelf);
	}

	[Fact]
	public void WhileTheGiftWaitsAVideoOpensTheBoxesAndAnotherDoublesTheCoins()
	{
		StartAds();
		// Marks the gift collected, so the screen opens on the timer and the video button, with
		// the boxes hidden.
		RewardSystem.instance.RewardCollected();
		RewardInterface screen = FreeGift(out Button box);
		EngineHost.Step();
		Assert.True(screen.TimerPanel.activeSelf && screen.WatchVideoButton.activeSelf);
		Assert.False(screen.RewardBoxesPanel.activeSelf);
		IronSourceEvents.RaiseRewardedVideoAvailabilityChanged(true);

		screen.WatchVideoToUnlockRewards();
		Watch(true);
		Assert.True(screen.RewardBoxesPanel.activeSelf);
		EngineHost.Step();
		box.onClick.Invoke();
		screen.WatchVideoForDoubleCoins();
		Watch(true);

		Assert.Equal(new[] { "showRewardedVideo Collect_Now", "showRewardedVideo Gift_Double_IT" }, IronSource.Calls.Where(c => c.StartsWith("show")));
		Assert.Equal(100, ScoreManager.GetCoinBalance());
		// The 50-coin box doubled by the Gift_Double_IT video gives 100.
		Assert.Equal("+100", screen.CoinsWonText.text);
	}
}

/*
 * Checks the daily challenge chain. GameManager and GameEventsManager are made and kept across
 * scenes, with the challenges read from the GameEventsData text resource. Progress comes from
 * driving in a built Level scene or from direct RegisterHourlyEvent calls, and the menu's
 * DailyGameEventButton is read after a short run. The tests expect the challenges in resource
 * order (Big_Bus, then hm_bus_005, then gw_bus_002), with CurrentCar deciding whether progress
 * counts.
 */
using GameFramework.GameStructure;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ChallengeTests
{
	public ChallengeTests()
	{
		EngineHost.Reset();
		// The first challenge's car, so the first test's drives count from the start.
		RALVENIXGameConstants.CurrentCar = "Big_Bus";
	}

	// The start scene's managers: the game's and the challenges', both kept across scenes.
	static void StartManagers()
	{
		Scene.Make("GameManager").AddComponent<GameManager>();
		EngineHost.Build(() =>
		{
			var events = Scene.Make("GameEvents").AddComponent<GameEventsManager>();
			events.eventsData = ScriptableObject.CreateInstance<GameEventsData>();
			events.eventsData.txtCD = Resources.Load<TextAsset>("GameEventsData");
		});
	}

	// The menu's daily challenge button.
	static DailyGameEventButton Button()
	{
		DailyGameEventButton button = null;
		EngineHost.Build(() =>
		{
			button = Scene.Make("DailyEvent").AddComponent<DailyGameEventButton>();
			GameObject go = button.gameObject;
			button.EventProgressbar = Scene.Make("Progress", go).AddComponent<Image>();
			button.ClaimButton = Scene.Make("Claim", go).AddComponent<Button>();
			button.SkipButton = Scene.Make("Skip", go).AddComponent<Button>();
			button.EventName = Scene.Make("Name", go).AddComponent<Text>();
			button.Content = Scene.Make("Content", go).AddComponent<Text>();
			button.EventCountDownTimer = Scene.Make("Time", go).AddComponent<Text>();
			button.DelayCountDownTimer = Scene.Make("Delay", go).AddComponent<Text>();
			button.EventCounterPanel = Scene.Make("Counter", go);
			button.DelayCounterPanel = Scene.Make("DelayCounter", go);
			button.ProgressBarPanel = Scene.Make("Bar", go);
		});
		// A fifth of a second lets the button fill its texts, fill amount and panels before the
		// caller reads them.
		EngineHost.Run(0.2f);
		return button;
	}

	[Fact]
	public void EachDriveInTheChallengeCarCountsOnceCompletesTheDailyChallengeAndClaimPaysAndMovesOn()
	{
		StartManagers();
		SceneManager.sceneLoaded += (s, m) =>
		{
			if (s.name != "Level") return;
			EngineHost.Build(() =>
			{
				VehicleControl car = Scene.Make("Car").AddComponent<VehicleControl>();
				car.speed = 1800;
				Scene.Make("GamePlayManager").AddComponent<GamePlayManager>();
				Scene.Make("Distance").AddComponent<DistanceCalculator>();
			});
		};
		// Loads Level, where the handler builds a car at speed 1800 with the gameplay and distance
		// objects, drives for the given seconds, then returns to Menu.
		void Drive(float seconds)
		{
			SceneManager.LoadScene("Level");
			EngineHost.Run(seconds);
			SceneManager.LoadScene("Menu");
			EngineHost.Step();
		}
		Drive(4f);
		Drive(1f);
		// After two drives the challenge is still short of its target, so only the third drive
		// completes it.
		Assert.InRange(GameEventsManager.instance.currentDailyEvent.EventProgress, 0.8f, 0.85f);
		Drive(1.5f);

		DailyGameEventButton button = Button();
		Assert.StartsWith("Drive 3 miles with Big_Bus", button.Content.text);
		Assert.Equal(1f, button.EventProgressbar.fillAmount);
		Assert.True(button.ClaimButton.gameObject.activeSelf);
		Assert.False(button.SkipButton.gameObject.activeSelf);
		button.ClaimButton.onClick.Invoke();
		EngineHost.Run(0.6f);

		// The claim is expected to pay 500 coins and move to the next challenge at zero progress,
		// offering Skip instead of Claim.
		Assert.Equal(500, ScoreManager.GetCoinBalance());
		Assert.StartsWith("Drive 2 miles with hm_bus_005", button.Content.text);
		Assert.Equal(0f, button.EventProgressbar.fillAmount);
		Assert.True(button.SkipButton.gameObject.activeSelf);
		Assert.False(button.ClaimButton.gameObject.activeSelf);
	}

	[Fact]
	public void OnlyProgressOfTheChallengesTypeInItsCarCountsAndAKeysRewardPaysKeys()
	{
		StartManagers();
		DailyGameEventButton button = Button();
		// Skip moves to the hm_bus_005 challenge.
		button.SkipButton.onClick.Invoke();
		GameEventsManager events = GameEventsManager.instance;

		events.RegisterHourlyEvent(GameEventType.Distance, 200);
		RALVENIXGameConstants.CurrentCar = "hm_bus_005";
		// The Distance step counted nothing because Big_Bus is not the challenge car, and the
		// RoadSigns step counted nothing because its type differs, even in the right car.
		events.RegisterHourlyEvent(GameEventType.RoadSigns, 1000);
		Assert.Equal(0f, events.currentDailyEvent.EventProgress);
		events.RegisterHourlyEvent(GameEventType.Distance, 40);
		// Only these two steps count, and together they are expected to complete the challenge.
		events.RegisterHourlyEvent(GameEventType.Distance, 190);
		EngineHost.Run(0.6f);
		Assert.True(button.ClaimButton.gameObject.activeSelf);
		button.ClaimButton.onClick.Invoke();

		// This challenge pays keys, added to both the balance and TotalKeysEarned.
		Assert.Equal(2, ScoreManager.GetKeysBalance());
		Assert.Equal(2, RALVENIXGameConstants.TotalKeysEarned);
		Assert.StartsWith("Drive 5 miles with gw_bus_002", button.Content.text);

		// A step past the target completes the challenge too.
		events.currentDailyEvent.UpdateEvent(600);
		EngineHost.Run(0.6f);
		Assert.True(button.ClaimButton.gameObject.activeSelf);
	}

	[Fact]
	public void AChallengeThatExpiredWhileAwayIsReplacedWhenTheMenuOpens()
	{
		StartManagers();
		// Expires the first challenge before the menu opens, so the button is expected to show the
		// next one.
		GameEventsManager.instance.currentDailyEvent.MakeEventExpired();

		DailyGameEventButton button = Button();

		Assert.StartsWith("Drive 2 miles with hm_bus_005", button.Content.text);
		Assert.True(button.SkipButton.gameObject.activeSelf);
		// Index 1 is the second challenge, hm_bus_005, now stored as current.
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentGameEventIndex"));
	}
}

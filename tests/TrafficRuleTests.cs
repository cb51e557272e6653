/*
 * Checks each road-rule trigger in a level: stop and yield signs, speed zones, traffic lights,
 * blinkers at crossroads, U-turns, bus stops, the toll booth, the weigh station, slippery roads
 * and truck rollover. Level builds a LevelScene with the rule objects a test adds and runs its
 * first frame. Drive then plays the trigger callbacks by sending their messages to a trigger's
 * object in order, in place of physics contacts. Each test sets the car's speed, blinkers,
 * rotation and mass directly, then reads back the coin balance, the UI notice, the manager's game
 * state or animator triggers. A followed rule pays 20 coins and a fine costs 20.
 */
using System;
using GameFramework.Localisation.ObjectModel;
using GameFramework.UI.Dialogs.Components;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The traffic rules and road features met by the car in a level scene.
public class TrafficRuleTests
{
	LevelScene s;
	Collider car;

	public TrafficRuleTests()
	{
		EngineHost.Reset();
		// The double-fine flag is static, so it is cleared for each test.
		RALVENIXGameConstants.isDoubleFine = false;
	}

	// A level with the rule objects that `more` adds, started; `car` is the car's collider.
	void Level(Action<LevelScene> more = null)
	{
		// more runs while the level is being built, so its objects exist before the first frame.
		s = LevelScene.Build(more);
		car = s.CarCollider;
		EngineHost.Step();
	}

	// The car prefab's body collider, two levels under its VehicleControl, where the stop signs look for the car.
	Collider Body()
	{
		return Scene.Make("Body", Scene.Make("Colliders", s.CarObject), "Car").AddComponent<BoxCollider>();
	}

	static T Add<T>(string name, GameObject parent = null) where T : Component
	{
		return Scene.Make(name, parent).AddComponent<T>();
	}

	static int Coins { get { return ScoreManager.GetCoinBalance(); } }
	string Notice { get { return s.UI.rewardText.text; } }

	static void Drive(Component trigger, Collider col, params string[] messages)
	{
		// SendMessage calls the named method on every script of the trigger's object, once per
		// message in the given order, passing the collider.
		foreach (string m in messages) trigger.gameObject.SendMessage(m, col);
	}

	// Stop and yield signs
	[Fact]
	public void StoppingAtAStopSignPaysOnceAndRunningTheStopperFlagsTheRule()
	{
		StopSign sign = null;
		StopSign1 stopper = null;
		Level(l =>
		{
			sign = Add<StopSign>("StopSign", Scene.Make("Junction"));
			stopper = Add<StopSign1>("Stopper");
			stopper.isStopper = true;
		});
		Collider body = Body();

		// At 12 the sign pays nothing. Slowing to 4 and staying pays 20 once and hides the whole
		// junction.
		s.Car.speed = 12;
		Drive(sign, body, "OnTriggerEnter", "OnTriggerStay");
		Assert.Equal(0, Coins);
		s.Car.speed = 4;
		Drive(sign, body, "OnTriggerStay", "OnTriggerStay");

		Assert.Equal(20, Coins);
		Assert.Equal("STOP SIGN FOLLOWED!", Notice);
		Assert.False(sign.transform.parent.gameObject.activeSelf);
		Assert.False(s.Manager.ignoredRule);
		// Entering the stopper afterwards flags the ignored rule.
		Drive(stopper, body, "OnTriggerEnter");
		Assert.True(s.Manager.ignoredRule);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void AStopSignEnteredFromTheWrongSidePaysNothingUntilTheCarComesTheRightWay()
	{
		StopSign sign = null;
		CorrectEntryForStop wrongSide = null;
		Level(l =>
		{
			sign = Add<StopSign>("StopSign", Scene.Make("Junction"));
			wrongSide = Add<CorrectEntryForStop>("WrongSide");
			wrongSide.myStop = sign;
		});
		Collider body = Body();
		s.Car.speed = 0;

		// Entering the wrong-side trigger first spoils that pass even though the car stands still.
		// After the exit, a fresh entry pays.
		Drive(wrongSide, body, "OnTriggerEnter");
		Drive(sign, body, "OnTriggerEnter", "OnTriggerStay", "OnTriggerExit");
		Assert.Equal(0, Coins);
		Drive(sign, body, "OnTriggerEnter", "OnTriggerStay");
		Assert.Equal(20, Coins);
	}

	[Fact]
	public void AYieldSignPaysWhenTheCarSlowsToTheYieldSpeed()
	{
		StopSign sign = null;
		Level(l =>
		{
			sign = Add<StopSign>("YieldSign", Scene.Make("Junction"));
			sign.isYieldStopSign = true;
		});
		Collider body = Body();

		// 21 is too fast to yield and 20 is slow enough, so the limit includes 20.
		s.Car.speed = 21;
		Drive(sign, body, "OnTriggerEnter", "OnTriggerStay");
		Assert.Equal(0, Coins);
		s.Car.speed = 20;
		Drive(sign, body, "OnTriggerStay");

		Assert.Equal(20, Coins);
		Assert.Equal("YIELD SIGN FOLLOWED!", Notice);
		Assert.False(sign.gameObject.activeSelf);
	}

	[Fact]
	public void TheStopperPunishesOnlyACarThatDidNotStopAndOnlyOnce()
	{
		StopSign1 sign = null, stopper = null;
		Level(l =>
		{
			sign = Add<StopSign1>("StopSign");
			stopper = Add<StopSign1>("Stopper", sign.gameObject);
			stopper.isStopper = true;
		});
		Collider body = Body();

		// At speed 1 the car has stopped, so the stopper leaves the rule unbroken.
		s.Car.speed = 1;
		Drive(sign, body, "OnTriggerEnter", "OnTriggerStay");
		Drive(stopper, body, "OnTriggerEnter");
		Drive(sign, body, "OnTriggerExit");
		Assert.False(s.Manager.ignoredRule);

		int before = GameConstants.signaldemage;
		s.Car.speed = 30;
		Drive(sign, body, "OnTriggerEnter", "OnTriggerStay");
		// Two stopper entries at 30 flag the rule but add only one signal damage.
		Drive(stopper, body, "OnTriggerEnter", "OnTriggerEnter");
		Assert.True(s.Manager.ignoredRule);
		Assert.Equal(before + 1, GameConstants.signaldemage);
	}

	// Speed limits and school zones
	[Fact]
	public void SpeedingFinesOncePerPass()
	{
		SpeedLimits zone = null;
		Level(l => zone = Add<SpeedLimits>("SpeedLimit50"));
		// The count of broken rules is static, so it is read before the fine.
		int broken = RALVENIXGameConstants.noOfRulesNotFollowed;

		s.Car.speed = 40;
		// Two stays in one pass fine only once. An exit ends the pass, so the next stay fines
		// again, -40 in all.
		Drive(zone, car, "OnTriggerStay", "OnTriggerStay");
		Assert.Equal(-20, Coins);
		Assert.Equal("SPEED LIMIT EXCEEDED!", Notice);
		Assert.Equal(broken + 1, RALVENIXGameConstants.noOfRulesNotFollowed);
		Drive(zone, car, "OnTriggerExit", "OnTriggerStay");
		Assert.Equal(-40, Coins);
	}

	[Fact]
	public void ASchoolZoneFinesTheScaledSpeedWithItsOwnText()
	{
		SpeedLimits zone = null;
		Level(l =>
		{
			zone = Add<SpeedLimits>("SchoolZone");
			zone.speedLimit = 26;
			zone.isSchoolSpeedLimit = true;
		});

		// With a limit of 26, 20 passes and 21 is fined, with the school-zone text.
		s.Car.speed = 20;
		Drive(zone, car, "OnTriggerStay");
		Assert.Equal(0, Coins);
		s.Car.speed = 21;
		Drive(zone, car, "OnTriggerStay");
		Assert.Equal(-20, Coins);
		Assert.Equal("SPEED LIMIT NOT FOLLOWED!", Notice);
	}

	[Fact]
	public void AFineWithNoDamageLeftLosesTheLevelUnlessReviveIsOn()
	{
		SpeedLimits zone = null;
		Level(l => zone = Add<SpeedLimits>("SpeedLimit50"));
		s.Manager.currentDamage = 0;
		s.Car.speed = 80;

		// The exit ends the first pass, so the next stay is a new fine. With no damage left,
		// revive keeps the game going, and without revive the level is lost.
		Drive(zone, car, "OnTriggerStay", "OnTriggerExit");
		Assert.Equal(GamePlayManager.AllGameStates.INGAME, s.Manager.currentGameState);
		GameConstants.isReviveOn = false;
		Drive(zone, car, "OnTriggerStay");
		// isReviveOn is static, so it is turned back on at once.
		GameConstants.isReviveOn = true;
		Assert.Equal(GamePlayManager.AllGameStates.GAMELOSE, s.Manager.currentGameState);
	}

	[Fact]
	public void FreeDriveIsExemptFromSpeedAndBlinkerFines()
	{
		// Open-world mode makes the level free drive, where neither speeding nor the wrong blinker
		// costs coins.
		RALVENIXGameConstants.gameMode = GameMode.Open_World;
		SpeedLimits zone = null;
		TurnSubColliders[] sides = null;
		Level(l =>
		{
			zone = Add<SpeedLimits>("SpeedLimit50");
			sides = Crossroads();
		});

		s.Car.speed = 80;
		Drive(zone, car, "OnTriggerStay");
		s.Car.isRightBlinkerOn = true;
		TurnLeft(sides);

		Assert.True(s.Manager.isFreeMode);
		Assert.Equal(0, Coins);
	}

	// Traffic lights
	[Fact]
	public void TheLightCyclesAndCrossingOnGreenPays()
	{
		TrafficSignal light = null;
		TrafficSignalTrigger crossing = null;
		Level(l =>
		{
			light = Add<Animator>("Signal").gameObject.AddComponent<TrafficSignal>();
			light.RedLightTime = 3;
			light.YellowLightTime = 1;
			light.GreenLightTime = 2;
			crossing = Crossing(SignalLight.GREEN);
		});
		Animator anim = light.GetComponent<Animator>();

		// The light is red for 3 s, yellow for 1 s and green for 2 s. After 3.1 s the animator has
		// had Yellow, a second later Green, and two more seconds later Red; the triggers
		// accumulate.
		light.StartSignal();
		EngineHost.Run(3.1f);
		Assert.Equal(new[] { "Yellow" }, anim.triggers);
		EngineHost.Run(1f);
		Assert.Equal(new[] { "Yellow", "Green" }, anim.triggers);
		EngineHost.Run(2f);
		Assert.Equal(new[] { "Yellow", "Green", "Red" }, anim.triggers);

		Drive(crossing, car, "OnTriggerEnter");
		Assert.Equal(20, Coins);
		Assert.Equal("SIGNAL FOLLOWED!", Notice);
	}

	[Fact]
	public void RunningARedLightFinesAndRaisesRedSignalBrokeButOnlyInItsHeading()
	{
		TrafficSignalTrigger crossing = null;
		Level(l => crossing = Crossing(SignalLight.RED));
		int broke = 0;
		crossing.RedSignalBroke.AddListener(() => broke++);

		// Yawed 90°, the car faces east, across the line's heading, and is ignored. At identity it
		// faces north, so it is fined 20 and raises RedSignalBroke once.
		s.CarObject.transform.rotation = Quaternion.Euler(0, 90, 0);
		Drive(crossing, car, "OnTriggerEnter");
		Assert.Equal(0, Coins);
		Assert.Equal(0, broke);
		s.CarObject.transform.rotation = Quaternion.identity;
		Drive(crossing, car, "OnTriggerEnter");
		Assert.Equal(-20, Coins);
		Assert.Equal(1, broke);
		Assert.Equal("-20 COINS LOST", s.UI.coinsRewardText.text);
	}

	// A signal's stop line, crossed going north (the trigger's right axis) with the light it is set to.
	static TrafficSignalTrigger Crossing(SignalLight lit)
	{
		var t = Add<TrafficSignalTrigger>("StopLine");
		// A yaw of -90 turns the trigger's right axis (1,0,0) onto world north (0,0,1).
		t.transform.rotation = Quaternion.Euler(0, -90, 0);
		t.SignalMessage = new LocalisableText(false, "Signal followed!");
		t._signalType = lit;
		return t;
	}

	// Blinkers at crossroads
	[Fact]
	public void TheBlinkerOnTheSideOfTheTurnPaysAtACrossroads()
	{
		TurnSubColliders[] sides = null;
		Level(l => sides = Crossroads());

		s.Car.isLeftBlinkerOn = true;
		TurnLeft(sides);

		Assert.Equal(20, Coins);
		Assert.Equal("BLINKERS USED CORRECTLY!", Notice);
	}

	[Fact]
	public void TheWrongBlinkerAtACrossroadsFines()
	{
		TurnSubColliders[] sides = null;
		Level(l => sides = Crossroads());

		s.Car.isRightBlinkerOn = true;
		TurnLeft(sides);

		Assert.Equal(-20, Coins);
		Assert.Equal("USE CORRECT BLINKERS AT CROSS ROADS!", Notice);
	}

	[Fact]
	public void ASecondCrossingOfTheSameCrossroadsIsScoredAfresh()
	{
		TurnSubColliders[] sides = null;
		Level(l => sides = Crossroads());

		s.Car.isLeftBlinkerOn = true;
		TurnLeft(sides);
		TurnLeft(sides);
		Assert.Equal(40, Coins);

		s.Car.isLeftBlinkerOn = false;
		// Going straight from east to west with no blinker pays 20 more, even without the centre
		// exit.
		Drive(sides[1], car, "OnTriggerEnter");
		Drive(sides[1].transform.parent, car, "OnTriggerEnter");
		Drive(sides[3], car, "OnTriggerEnter");
		Assert.Equal(60, Coins);
	}

	// A crossroads: its centre and the south, east, north and west approaches, each knowing the others as seen from it.
	static TurnSubColliders[] Crossroads()
	{
		// BlinkerReward sits on the centre and each approach is its child, so
		// sides[i].transform.parent is the centre.
		GameObject centre = Add<BlinkerReward>("Crossroads").gameObject;
		var d = new TurnSubColliders[4];
		for (int i = 0; i < 4; i++) d[i] = Add<TurnSubColliders>("Approach" + i, centre);
		for (int i = 0; i < 4; i++)
		{
			// From approach i, right is the next one, straight is the opposite and left is the
			// previous. From east (1), left is (1+3)%4 = 0, south, right is 2, north, and straight
			// is 3, west.
			d[i].rightSide = d[(i + 1) % 4];
			d[i].straightSide = d[(i + 2) % 4];
			d[i].leftSide = d[(i + 3) % 4];
		}
		return d;
	}

	// In from the east approach, through the centre, out to the south and away: a left turn.
	void TurnLeft(TurnSubColliders[] sides)
	{
		// The car enters at east, reaches the centre, goes out by south, and then leaves the
		// centre.
		Drive(sides[1], car, "OnTriggerEnter");
		Drive(sides[1].transform.parent, car, "OnTriggerEnter");
		Drive(sides[0], car, "OnTriggerEnter");
		Drive(sides[1].transform.parent, car, "OnTriggerExit");
	}

	// U-turns and turn restrictions
	[Fact]
	public void AUTurnWarnsOrEndsTheRunAndATurnRestrictionShowsItsSignUntilItsExit()
	{
		UTurn uturn = null;
		TurnRestriction restriction = null;
		TurnRestriction exit = null;
		Level(l =>
		{
			uturn = Add<UTurn>("UTurn");
			uturn.msg1 = "No U-turn here!";
			restriction = Add<TurnRestriction>("NoLeftTurn");
			restriction.oneWay = Scene.Make("OneWaySign");
			restriction.oneWay.SetActive(false);
			exit = Add<TurnRestriction>("ExitArea", restriction.gameObject);
			exit.isExitArea = true;
		});

		// The U-turn message is shown in capitals, and without instantDeath the game goes on.
		Drive(uturn, car, "OnTriggerEnter");
		Assert.Equal("NO U-TURN HERE!", s.UI.notificationTextCenter.text);
		Assert.True(s.UI.notificationPanel.activeSelf);
		Assert.Equal(GamePlayManager.AllGameStates.INGAME, s.Manager.currentGameState);
		uturn.instantDeath = true;
		Drive(uturn, car, "OnTriggerEnter");
		// The loss shows only after a frame.
		EngineHost.Step();
		Assert.Equal(GamePlayManager.AllGameStates.GAMELOSE, s.Manager.currentGameState);

		Drive(restriction, car, "OnTriggerEnter");
		Assert.True(restriction.isActive && restriction.oneWay.activeSelf);
		// The exit area, a child of the restriction, turns the restriction off.
		Drive(exit, car, "OnTriggerEnter", "OnTriggerExit");
		Assert.False(restriction.isActive);
	}

	// School bus stop, bike distance, bus stop
	[Fact]
	public void TheSchoolBusStopFinesOnceAndGoesAndTheBikeZoneFinesEveryEntry()
	{
		ColliderGeneric busStop = null, passedStop = null, bike = null;
		Level(l =>
		{
			busStop = Add<ColliderGeneric>("SchoolBusStop");
			passedStop = Add<ColliderGeneric>("LaterSchoolBusStop");
			bike = Add<ColliderGeneric>("Bike");
			bike.isCycling = true;
		});

		// Two entries fine only once and hide the stop. The bike zone then fines both of its
		// entries, -40 more.
		Drive(busStop, car, "OnTriggerEnter", "OnTriggerEnter");
		Assert.Equal(-20, Coins);
		Assert.Equal("SCHOOL BUS STOP RULE NOT FOLLOWED!", Notice);
		Assert.False(busStop.gameObject.activeSelf);

		Drive(bike, car, "OnTriggerEnter", "OnTriggerEnter");
		Assert.Equal(-60, Coins);
		Assert.Equal("MAINTAIN DISTANCE FROM THE BIKE!", Notice);

		Assert.True(passedStop.gameObject.activeSelf);
		// Ten seconds later the school bus stop the car never entered has hidden itself, while the
		// bike zone stays.
		EngineHost.Run(10f);
		Assert.False(passedStop.gameObject.activeSelf);
		Assert.True(bike.gameObject.activeSelf);
	}

	// Toll booth
	[Fact]
	public void TheTollBoothStopsTheCarUntilTheTollIsPaid()
	{
		TollBooth_Trigger booth = null;
		Animator gate = null;
		Level(l =>
		{
			Add<DialogManager>("DialogManager");
			booth = Add<TollBooth_Trigger>("TollBooth");
			gate = Add<Animator>("Gate");
			booth.allTollBoothAnimators = new[] { gate };
		});

		// The stays stop time and open a single toll popup.
		Drive(booth, car, "OnTriggerEnter", "OnTriggerStay", "OnTriggerStay");
		Assert.Equal(0f, Time.timeScale);
		DialogInstance popup = UnityEngine.Object.FindObjectOfType<DialogInstance>();
		Assert.Equal("PayTollPopup", popup.name);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<DialogInstance>());

		// Paying resumes time and opens the gate, and leaving the booth closes it.
		popup.DoneOk();
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(new[] { "OpenGate" }, gate.triggers);
		Drive(booth, car, "OnTriggerExit");
		Assert.Equal(new[] { "OpenGate", "CloseGate" }, gate.triggers);
	}

	[Fact]
	public void TrafficCarsPassTheTollFree()
	{
		TollBooth_Trigger booth = null;
		Animator gate = null;
		Level(l =>
		{
			Add<DialogManager>("DialogManager");
			booth = Add<TollBooth_Trigger>("TollBooth");
			gate = Add<Animator>("Gate");
			booth.allTollBoothAnimators = new[] { gate };
		});
		// The collider of a traffic car, not the player's car.
		Collider traffic = Scene.Car("TrafficCar");

		// A traffic car opens and closes the gate with no popup and no pause.
		Drive(booth, traffic, "OnTriggerEnter", "OnTriggerStay", "OnTriggerExit");

		Assert.Equal(new[] { "OpenGate", "CloseGate" }, gate.triggers);
		Assert.Null(UnityEngine.Object.FindObjectOfType<DialogInstance>());
		Assert.Equal(1f, Time.timeScale);
	}

	// Weigh station
	[Fact]
	public void OnlyAVehicleAtTheWeightLimitGetsTheWeighStationPopupAndOkRaisesItsEvent()
	{
		WeightStation station = null;
		Level(l =>
		{
			Add<DialogManager>("DialogManager");
			station = Add<WeightStation>("WeighStation");
		});
		int checkedOk = 0;
		station.OnWeightChekOK.AddListener(() => checkedOk++);

		// A mass of 2000 is the least that gets the popup.
		s.Car.MyRigidbody.mass = 1999;
		station.ShowPopUp();
		Assert.Null(UnityEngine.Object.FindObjectOfType<DialogInstance>());
		s.Car.MyRigidbody.mass = 2000;
		station.ShowPopUp();
		DialogInstance popup = UnityEngine.Object.FindObjectOfType<DialogInstance>();
		Assert.Equal("WeightStationPopup", popup.name);

		popup.DoneOk();
		Assert.Equal(1, checkedOk);
	}

	// Slippery road
	[Fact]
	public void OverTheSkidSpeedTheCarLosesGripUntilItSlowsOrLeaves()
	{
		SkidSign sign = null;
		Level(l => sign = Add<SkidSign>("SlipperyRoad"));
		VehicleControl.CarSetting setting = s.Car.carSetting;

		// At 20 and at 40, grip halves to 0.5. At 19 it returns to 1, as it also does on leaving.
		s.Car.speed = 20;
		Drive(sign, car, "OnTriggerEnter", "OnTriggerStay");
		Assert.Equal(0.5f, setting.stiffness);
		s.Car.speed = 19;
		Drive(sign, car, "OnTriggerStay");
		Assert.Equal(1f, setting.stiffness);
		s.Car.speed = 40;
		Drive(sign, car, "OnTriggerStay");
		Assert.Equal(0.5f, setting.stiffness);
		Drive(sign, car, "OnTriggerExit");
		Assert.Equal(1f, setting.stiffness);
	}

	// Truck rollover
	[Fact]
	public void TooFastInTheCurveTipsTheTruckAndLosesTheLevel()
	{
		TruckRollOver_Trigger curve = null;
		Level(l =>
		{
			curve = Add<TruckRollOver_Trigger>("Curve");
			curve.allowedSpeedLimit = 40;
		});
		string loaded = null;
		SceneManager.sceneLoaded += (scene, mode) => loaded = scene.name;

		// 60 is over the curve's limit of 40. Two stays a frame apart shift the centre up and to
		// the right.
		s.Car.speed = 60;
		Drive(curve, car, "OnTriggerStay");
		EngineHost.Step();
		Drive(curve, car, "OnTriggerStay");
		Assert.True(s.Car.carSetting.shiftCentre.y > 0 && s.Car.carSetting.shiftCentre.x > 0);
		// The physics' part: the raised centre tips the truck onto its right side, the curve's default.
		s.CarObject.transform.rotation = Quaternion.Euler(0, 0, -90);
		Drive(curve, car, "OnTriggerStay");
		// No scene loads at the moment of tipping; GameOver loads within 1.2 s and the level is
		// lost.
		Assert.Null(loaded);
		EngineHost.Run(1.2f);

		Assert.Equal("GameOver", loaded);
		Assert.Equal(GamePlayManager.AllGameStates.GAMELOSE, s.Manager.currentGameState);
	}
}

using UnityEngine;

/// <summary>
/// The older constants holder beside RALVENIXGameConstants: session statics, and through
/// constants the current scene and mode and the car and camera pose kept across a city reload.
/// </summary>
public class GameConstants
{
	public enum Scenes
	{
		CAR_SELECT,
	}

	/// <summary>
	/// In the order of the theme numbers UIManager.ToGarage gives them.
	/// </summary>
	public enum Modes
	{
		Parking_lot,
		Parking_garage,
		City_test,
		Rain,
		Snow,
		Road_Signs,
		New_City1,
		New_City2,
		New_City3,
		Car_test,
	}

	public static GameConstants constants = new GameConstants();

	public static int citydamage;
	public static int signaldemage;
	public static bool isReviveOn = true;
	public static bool dynamic_rateus;
	public static int collectedStars;
	public static int gamesPlayed;
	public static int restartCount;
	public static string fromScreen;
	public static int themeNumber;
	public static bool ShowNewxCarBlip;
	public static bool comingFromCarUnlockPopUp;
	public static int carCounterOverride;

	public Scenes currentScene;
	public Modes currentMode;

	/// <summary>
	/// Set with the pose below when a fade trigger reloads the city, so the car can be put back.
	/// </summary>
	public bool keepPlayerStats;
	public Vector3 playerPos;
	public Vector3 playerRot;
	public Vector3 cameraPos;
	public Vector3 cameraRot;
	public Vector3 playerVelocity;
}

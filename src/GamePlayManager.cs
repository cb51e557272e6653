using UnityEngine;

/// <summary>
/// The running level's state: its car, the damage left and whether the drive is on, won or lost.
/// The HUD and the road rules write the state; one instance per level scene.
/// </summary>
public class GamePlayManager : MonoBehaviour
{
	public static GamePlayManager gameManager;
	/// <summary>
	/// Set when the level is won; cleared when the next level's manager wakes.
	/// </summary>
	public static bool levelEnd;

	public enum AllGameStates
	{
		INGAME,
		GAMEWIN,
		GAMELOSE
	}

	public AllGameStates currentGameState = AllGameStates.INGAME;
	/// <summary>
	/// Found in the scene when not set in the inspector.
	/// </summary>
	public VehicleControl myCar;
	public int maxDamage = 3;
	[HideInInspector]
	public int currentDamage;
	public bool isFreeMode;
	public GameObject[] allParkings;
	[HideInInspector]
	public int currentParkingNumber;
	[Tooltip("Shown as an important notification when the drive starts; empty shows nothing.")]
	public string startupText = string.Empty;
	[Tooltip("Seconds a notification stays on screen.")]
	public float notificationTime = 5;
	[HideInInspector]
	public bool ignoredRule;
	[HideInInspector]
	public bool gotHitwithAi;
	[HideInInspector]
	public bool addedNewHud;
	[HideInInspector]
	public int timeToStartGame;
	[HideInInspector]
	public float buttonSensitivity;

	void Awake()
	{
		gameManager = this;
		levelEnd = false;
		currentDamage = maxDamage;
		if (RALVENIXGameConstants.gameMode == GameMode.Open_World)
		{
			isFreeMode = true;
		}
		if (myCar == null)
		{
			myCar = FindObjectOfType<VehicleControl>();
		}
	}

	void Start()
	{
		// A car spawned after Awake is picked up here.
		if (myCar == null)
		{
			myCar = FindObjectOfType<VehicleControl>();
		}
	}
}

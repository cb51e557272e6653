using GameFramework.GameStructure;
using GameFramework.GameStructure.Levels.ObjectModel;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The running level's state: its car, the damage left and whether the drive is on, won or lost.
/// The HUD and the road rules write the state; one instance per level scene. It acts on the state:
/// damage run out with revive on offers the revive, a loss opens GameOver, a win scores the stars,
/// unlocks the next level and opens the level end (Interim).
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

	bool reviveOffered;
	bool ended;

	void Awake()
	{
		gameManager = this;
		levelEnd = false;
		currentDamage = maxDamage;
		// The level's coins are counted from 0; the mode and the level's number in its chapter are kept for the events.
		RALVENIXGameConstants.RoadsignsCoinsEarned = 0;
		RALVENIXGameConstants.gameModePlayed = RALVENIXGameConstants.gameMode;
		RALVENIXGameConstants.LastPlayedLevelNo = RALVENIXGameConstants.CurrentLevelNumber;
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

	void Update()
	{
		if (ended)
		{
			return;
		}
		if (currentGameState == AllGameStates.GAMELOSE)
		{
			ended = true;
			RALVENIXGameConstants.Level_win_lose = false;
			SceneManager.LoadScene("GameOver");
		}
		else if (currentGameState == AllGameStates.GAMEWIN)
		{
			ended = true;
			WinLevel();
		}
		else if (currentDamage <= 0 && GameConstants.isReviveOn)
		{
			if (!reviveOffered)
			{
				reviveOffered = true;
				UIManager.ui.ShowRevivePanel(true);
			}
		}
		else
		{
			reviveOffered = false;
		}
	}

	/// <summary>
	/// Stars are 3 with at least percent3_Star percent of maxDamage left, 2 with percent2_Star, else 1; the level keeps
	/// its best, the next level is unlocked and both are saved.
	/// </summary>
	void WinLevel()
	{
		RALVENIXGameConstants.Level_win_lose = true;
		int percentLeft = currentDamage * 100 / maxDamage;
		RALVENIXGameConstants.currentStarCount = percentLeft >= RALVENIXGameConstants.percent3_Star ? 3 : percentLeft >= RALVENIXGameConstants.percent2_Star ? 2 : 1;
		Level level = LevelManager.Instance.Level;
		level.StarsWon = Mathf.Max(level.StarsWon, RALVENIXGameConstants.currentStarCount);
		level.UpdatePlayerPrefs();
		Level next = GameManager.Instance.Levels.GetItem(level.Number + 1);
		if (next != null)
		{
			next.IsUnlocked = true;
			next.UpdatePlayerPrefs();
		}
		PlayerPrefs.Save();
		SceneManager.LoadScene("Interim");
	}
}

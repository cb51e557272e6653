using UnityEngine;
using UnityEngine.SceneManagement;
using GameFramework.GameStructure;
using GameFramework.GameStructure.Levels.ObjectModel;

/// <summary>
/// Answers the menus' questions about level progress and starts levels through the Loading scene.
/// Worlds follow the GameMode order (world index = mode), and the academy world's levels are
/// AcademyLevel assets carrying their difficulty. Created on first use and kept across scenes.
/// </summary>
public class LevelDataManager : MonoBehaviour
{
	static LevelDataManager _instance;

	public static LevelDataManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GameObject("LevelDataManager").AddComponent<LevelDataManager>();
			}
			return _instance;
		}
	}

	[Tooltip("Level scene name; {0} is the level number.")]
	public string LevelScene = "Level_{0}";

	void Awake()
	{
		if (_instance != null && _instance != this)
		{
			Destroy(gameObject);
			return;
		}
		_instance = this;
		DontDestroyOnLoad(gameObject);
	}

	Level[] LevelsOf(GameMode mode)
	{
		return GameManager.Instance.Worlds.Items[(int)mode].Levels.Items;
	}

	int FirstLevelNumber(GameMode mode)
	{
		return GameManager.Instance.WorldLevelNumbers[(int)mode].Min;
	}

	bool IsOfDifficulty(Level level, ACADEMYDIFFICULTY difficulty)
	{
		AcademyLevel academyLevel = level as AcademyLevel;
		return academyLevel != null && academyLevel.Difficulty == difficulty;
	}

	public int GetTotalLevelsForDifficulty(ACADEMYDIFFICULTY difficulty)
	{
		int count = 0;
		foreach (Level level in LevelsOf(GameMode.Academy))
		{
			if (IsOfDifficulty(level, difficulty))
				count++;
		}
		return count;
	}

	/// <summary>
	/// A level counts as won once it has at least one star.
	/// </summary>
	public int GetTotalLevelsWonForDifficulty(ACADEMYDIFFICULTY difficulty)
	{
		int count = 0;
		foreach (Level level in LevelsOf(GameMode.Academy))
		{
			if (IsOfDifficulty(level, difficulty) && level.StarsWon > 0)
				count++;
		}
		return count;
	}

	public int GetTotalStarsWonForDifficulty(ACADEMYDIFFICULTY difficulty)
	{
		int stars = 0;
		foreach (Level level in LevelsOf(GameMode.Academy))
		{
			if (IsOfDifficulty(level, difficulty))
				stars += level.StarsWon;
		}
		return stars;
	}

	/// <summary>
	/// The difficulty's last level, numbered within the academy chapter (from 1); 0 when it has no
	/// level.
	/// </summary>
	public int GetLastLevelNumberForDifficulty(ACADEMYDIFFICULTY difficulty)
	{
		int last = 0;
		foreach (Level level in LevelsOf(GameMode.Academy))
		{
			if (IsOfDifficulty(level, difficulty))
				last = Mathf.Max(last, level.Number - FirstLevelNumber(GameMode.Academy) + 1);
		}
		return last;
	}

	/// <summary>
	/// The global number of the mode's highest unlocked level, or of its first level when none is
	/// unlocked.
	/// </summary>
	public int GetLastUnlockedLevel(GameMode mode)
	{
		int last = FirstLevelNumber(mode);
		foreach (Level level in LevelsOf(mode))
		{
			if (level.IsUnlocked)
				last = Mathf.Max(last, level.Number);
		}
		return last;
	}

	/// <summary>
	/// GetLastUnlockedLevel numbered within the mode's chapter, from 1.
	/// </summary>
	public int GetLastUnlockedLevelRelative(GameMode mode)
	{
		return GetLastUnlockedLevel(mode) - FirstLevelNumber(mode) + 1;
	}

	/// <summary>
	/// The difficulty's highest unlocked level, or its first level when none is unlocked, numbered
	/// within the academy chapter (from 1) as the level grid holds them.
	/// </summary>
	public int GetLastUnlockedLevelRelativeForDifficulty(ACADEMYDIFFICULTY difficulty)
	{
		int last = 0;
		foreach (Level level in LevelsOf(GameMode.Academy))
		{
			if (IsOfDifficulty(level, difficulty) && (last == 0 || level.IsUnlocked))
				last = level.Number;
		}
		return last - FirstLevelNumber(GameMode.Academy) + 1;
	}

	/// <summary>
	/// Selects the current mode's chapter and its highest unlocked level, then starts that level.
	/// </summary>
	public void LoadNextLogicalLevel()
	{
		GameMode mode = RALVENIXGameConstants.gameMode;
		GameManager.Instance.Worlds.SetSelected((int)mode + 1);
		GameManager.Instance.Levels = GameManager.Instance.Worlds.Selected.Levels;
		GameManager.Instance.Levels.Selected = GameManager.Instance.Levels.GetItem(GetLastUnlockedLevel(mode));
		RALVENIXGameConstants.LevelSceneToLoad = string.Format(LevelScene, GameManager.Instance.Levels.Selected.Number);
		LoadLevelScene();
	}

	/// <summary>
	/// Plays the level in RALVENIXGameConstants.LevelSceneToLoad again.
	/// </summary>
	public void RestartLevel()
	{
		LoadLevelScene();
	}

	void LoadLevelScene()
	{
		Time.timeScale = 1;
		SceneManager.LoadScene("Loading");
	}
}

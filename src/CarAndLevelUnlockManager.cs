using UnityEngine;
using Prime31;

/// <summary>
/// Answers which car was unlocked last, for the garage to open at it. Created on first use.
/// </summary>
public class CarAndLevelUnlockManager : MonoBehaviour
{
	static CarAndLevelUnlockManager _instance;

	public static CarAndLevelUnlockManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GameObject("CarAndLevelUnlockManager").AddComponent<CarAndLevelUnlockManager>();
			}
			return _instance;
		}
	}

	void Awake()
	{
		if (_instance != null && _instance != this)
		{
			Destroy(gameObject);
			return;
		}
		_instance = this;
	}

	/// <summary>
	/// The garage-order index (CarDynamicData.SortedDynamicCars) of the last unlocked car; 0 when
	/// none is.
	/// </summary>
	public int GetLatestUnlockedCar2()
	{
		int latest = 0;
		for (int i = 0; i < CarDynamicData.carDynamicData.SortedDynamicCars.Count; i++)
		{
			_DynamicCarProperties car = CarDynamicData.carDynamicData.SortedDynamicCars[i];
			if (car._IsCarUnlocked || P31Prefs.getBool(RALVENIXGameConstants.KEY_ISCARUNLOCKED + car._CarName))
			{
				latest = i;
			}
		}
		return latest;
	}
}

using UnityEngine;

/// <summary>
/// Runs the challenges of GameEventsData one after another, as the daily vehicle challenge: the
/// current entry is played with one of RALVENIXGameConstants.PopularCars and the next one is
/// previewed. The entry's place in the list is saved, and progress counts only in that car. The
/// first instance is kept across scenes.
/// </summary>
public class GameEventsManager : MonoBehaviour
{
	public static GameEventsManager instance;

	const string CurrentEventIndexKey = "CurrentGameEventIndex";

	public GameEventsData eventsData;

	DailyVehicleGameEvent _currentDailyEvent;

	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		eventsData.LoadValues();
	}

	int currentIndex
	{
		get
		{
			return PlayerPrefs.GetInt(CurrentEventIndexKey, 0) % eventsData.hourlyEventData.Count;
		}
		set
		{
			PlayerPrefs.SetInt(CurrentEventIndexKey, value % eventsData.hourlyEventData.Count);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Started by its first reader, which loads saved progress or begins it.
	/// </summary>
	public DailyVehicleGameEvent currentDailyEvent
	{
		get
		{
			if (_currentDailyEvent == null)
			{
				_currentDailyEvent = DailyEventAt(currentIndex);
				_currentDailyEvent.StartEvent();
			}
			return _currentDailyEvent;
		}
	}

	public DailyVehicleGameEvent NextDailyEvent()
	{
		return DailyEventAt(currentIndex + 1);
	}

	DailyVehicleGameEvent DailyEventAt(int index)
	{
		HourlyGameEvent data = eventsData.hourlyEventData[index % eventsData.hourlyEventData.Count];
		int eventValue = data._eventType == GameEventType.Distance ? data._valueToCheck / 100 : data._valueToCheck;
		return new DailyVehicleGameEvent(index % eventsData.hourlyEventData.Count + 1, data._rewardType.ToString(), data._rewardValue, data._eventType.ToString(), eventValue,
			RALVENIXGameConstants.PopularCars[index % RALVENIXGameConstants.PopularCars.Length]);
	}

	/// <summary>
	/// Moves on to the next challenge; the finished one's saved state is cleared so it starts anew
	/// when its turn comes again.
	/// </summary>
	public void SelectNextHourlyEvent()
	{
		currentDailyEvent.ClearEventState();
		currentIndex = currentIndex + 1;
		_currentDailyEvent = null;
	}

	/// <summary>
	/// Adds progress of this type to the running challenge while its car is driven; progress stops
	/// at the target.
	/// </summary>
	public void RegisterHourlyEvent(GameEventType eventType, int value)
	{
		DailyVehicleGameEvent dailyEvent = currentDailyEvent;
		if (dailyEvent._eventType != eventType || !dailyEvent.isEventRunning || dailyEvent._vehicleToCheck != RALVENIXGameConstants.CurrentCar)
		{
			return;
		}
		int done = Mathf.RoundToInt(dailyEvent.EventProgress * dailyEvent._valueToCheck);
		dailyEvent.UpdateEvent(Mathf.Min(value, dailyEvent._valueToCheck - done));
	}
}

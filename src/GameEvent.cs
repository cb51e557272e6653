/*
 * Holds one timed goal, with a target count, a reward and a finish time, and persists progress and
 * finish time in PlayerPrefs under keys built from its type and id. StartEvent must run first to
 * restore or create that state. UpdateEvent, MakeEventCompleted and MakeEventExpired then change
 * the state and save it at once, and the status properties derive everything from progress and the
 * UTC clock.
 */
using UnityEngine;
using System;
using System.Globalization;
[Serializable]
public class GameEvent
{
	protected int EventId;
	[SerializeField]
	public GameEventRewardType _rewardType;
	[SerializeField]
	public int _rewardValue;
	[SerializeField]
	public GameEventType _eventType;
	[SerializeField]
	public int _valueToCheck;

	[Tooltip ("In Seconds")]
	[SerializeField]
	public int EventDuration;
	[SerializeField]
	public DateTime EventFinishTime;
	protected int _currentValue;
	protected GameEvent(int id, string rewardType, int rewardValue, string eventType, int eventvalue, int duration)
	{
		EventId = id;
		_rewardType = EnumHelper.ToEnum(rewardType, GameEventRewardType.COINS);
		_rewardValue = rewardValue;
		_eventType = EnumHelper.ToEnum(eventType, GameEventType.RoadSigns);
		if(_eventType == GameEventType.Distance) {
			// Distance targets are scaled by 100 here, so 3 becomes 300.
			_valueToCheck = eventvalue * 100;
		} else {
			_valueToCheck = eventvalue;
		}
		EventDuration = duration;
	}

	protected virtual string _prefIdentifier
	{
		get
		{
			return "GE" + _eventType.ToString() + EventId.ToString();
		}
	}

	public virtual void StartEvent()
	{
		// The progress key alone decides between restoring and starting anew; if the finish key is
		// absent, the current EventFinishTime is parsed back as the fallback.
		if(PlayerPrefs.HasKey(_prefIdentifier + "_currentvalue"))
		{
			_currentValue = PlayerPrefs.GetInt(_prefIdentifier + "_currentvalue", 0);
			EventFinishTime = DateTime.Parse(PlayerPrefs.GetString(_prefIdentifier + "_finish", EventFinishTime.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
		}
		else
		{
			StartNewEvent();
		}
	}
	protected virtual void StartNewEvent()
	{
		EventFinishTime = DateTime.UtcNow.AddSeconds(EventDuration);
		SaveEventState();
	}

	protected virtual void SaveEventState()
	{
		PlayerPrefs.SetInt(_prefIdentifier + "_currentvalue", _currentValue);
		PlayerPrefs.SetString(_prefIdentifier + "_finish", EventFinishTime.ToString(CultureInfo.InvariantCulture));
		PlayerPrefs.Save();
	}
	public virtual void ClearEventState()
	{
		_currentValue = 0;
		EventFinishTime = DateTime.UtcNow.AddSeconds(EventDuration);
		// Deleting both keys makes the next StartEvent take the fresh-start path.
		PlayerPrefs.DeleteKey(_prefIdentifier + "_currentvalue");
		PlayerPrefs.DeleteKey(_prefIdentifier + "_finish");
		PlayerPrefs.Save();
	}
	public virtual void MakeEventExpired()
	{
        EventFinishTime = DateTime.UtcNow;
		SaveEventState();
	}
    public virtual void MakeEventCompleted() {
        _currentValue = _valueToCheck;
        SaveEventState();
    }
	public virtual void UpdateEvent(int value)
	{
		_currentValue += value;
		SaveEventState();
	}
	public TimeSpan GetTimeRemaining()
	{
		return EventFinishTime.Subtract(DateTime.UtcNow);
	}
	public bool isEventExpired
	{
		get
		{
			// Zero remaining time counts as expired, so MakeEventExpired takes effect at once.
			return GetTimeRemaining().TotalSeconds <= 0;
		}
	}
	public bool isEventCompleted 
	{
		get
		{
			// Progress that goes past the target counts as completed too.
			return _currentValue >= _valueToCheck;
		}
	}
	public bool isEventRunning
	{
		get
		{
			return !isEventExpired && !isEventCompleted;
		}
	}
	public float EventProgress
	{
		get
		{
			// With 150 of 300 this gives 0.5, and 400 of 300 clamps to 1.
			return Mathf.Clamp01((float) _currentValue / (float) _valueToCheck);
		}
	}
}

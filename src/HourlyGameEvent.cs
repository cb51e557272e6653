using System;

/// <summary>
/// A challenge from the hourly events list (GameEventsData), running for its own duration.
/// </summary>
[Serializable]
public class HourlyGameEvent : GameEvent
{
	public HourlyGameEvent(int id, string rewardType, int rewardValue, string eventType, int eventvalue, int duration) : base(id, rewardType, rewardValue, eventType, eventvalue, duration)
	{
	}
}

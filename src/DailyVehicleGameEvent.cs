/*
 * Adds a vehicle name to the base event and saves it in PlayerPrefs beside the base progress and
 * finish time, under keys marked with an extra prefix.
 */
using UnityEngine;
using System;
using System.Globalization;
[Serializable]
public class DailyVehicleGameEvent : GameEvent
{
	[SerializeField]
	public string _vehicleToCheck;

	/// <summary>
	/// Passes 1440 as the duration, which StartNewEvent adds as seconds to the current UTC time.
	/// </summary>
	public DailyVehicleGameEvent(int id, string rewardType, int rewardValue, string eventType, int eventvalue,string vehicleName) : base(id, rewardType, rewardValue, eventType, eventvalue, 1440)
	{
		_vehicleToCheck = vehicleName;
	}

	protected override string _prefIdentifier
	{
		get
		{
			// Event type Keys with id 5 gives VGEKeys5, so keys such as VGEKeys5_currentvalue do
			// not clash with those of a base event that has the same type and id.
			return "V" + base._prefIdentifier;
		}
	}

	public override void StartEvent()
	{
		if (PlayerPrefs.HasKey(_prefIdentifier + "_currentvalue"))
		{
			_vehicleToCheck = PlayerPrefs.GetString(_prefIdentifier + "_vehicleToCheck",RALVENIXGameConstants.DefaultCar);
			_currentValue = PlayerPrefs.GetInt(_prefIdentifier + "_currentvalue", 0);
			EventFinishTime = DateTime.Parse(PlayerPrefs.GetString(_prefIdentifier + "_finish", EventFinishTime.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
		}
		else
		{
			StartNewEvent();
		}
	}
	protected override void SaveEventState()
	{
		PlayerPrefs.SetString(_prefIdentifier + "_vehicleToCheck", _vehicleToCheck);
		base.SaveEventState();
	}
}

/*
 * Loads hourly game events from a JSON text asset into a list and writes that list back into a
 * freshly parsed tree, with entries keyed by 1-based position strings.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[CreateAssetMenu(menuName = "GameEventsData")]
public class GameEventsData : ScriptableObject
{
	public TextAsset txtCD;
	[HideInInspector]
	public SimpleJSON.JSONNode hourlyEventsDynamic_Data;
	public List<HourlyGameEvent> hourlyEventData = new List<HourlyGameEvent>();
	
	public void LoadValues()
	{
		hourlyEventData.Clear ();
		hourlyEventsDynamic_Data = SimpleJSON.JSON.Parse(txtCD.text);
		// i is also handed to the HourlyGameEvent constructor as its first argument.
		for (int i = 1; i < (hourlyEventsDynamic_Data.Count - 1); i++) 
		{
			HourlyGameEvent evt = new HourlyGameEvent (i,
				        	(string)hourlyEventsDynamic_Data [i.ToString ()] ["RewardType"],
				        	hourlyEventsDynamic_Data [i.ToString ()] ["RewardValue"].AsInt,
				        	(string)hourlyEventsDynamic_Data [i.ToString ()] ["EventType"],
				       		hourlyEventsDynamic_Data [i.ToString ()] ["ValueToCheck"].AsInt,
				     		hourlyEventsDynamic_Data [i.ToString ()] ["EventDuration"].AsInt);
			hourlyEventData.Add (evt);
		}
	}

	public void UpdateValues()
	{
		hourlyEventsDynamic_Data = SimpleJSON.JSON.Parse(txtCD.text);

		// A parse that yields null stops here before any keys are touched.
		if (hourlyEventsDynamic_Data == null) {
			return;
		}

		if (hourlyEventsDynamic_Data.Count > hourlyEventData.Count) {
						for (int i = hourlyEventsDynamic_Data.Count; i > hourlyEventData.Count; i--) {
								hourlyEventsDynamic_Data.Remove (i.ToString ());
						}
				}
		for (int i = 1; i <= hourlyEventData.Count; i++) {
						hourlyEventsDynamic_Data [i.ToString ()] ["RewardType"] = (SimpleJSON.JSONNode)(hourlyEventData [i - 1]._rewardType.ToString ());
						hourlyEventsDynamic_Data [i.ToString ()] ["RewardValue"].AsInt = hourlyEventData [i - 1]._rewardValue;
						hourlyEventsDynamic_Data [i.ToString ()] ["EventType"] = (SimpleJSON.JSONNode)(hourlyEventData [i - 1]._eventType.ToString ());
						// Distance events are written divided by 100 with integer division, so
						// 2500 becomes 25 and 250 becomes 2; other event types are written
						// unchanged.
						hourlyEventsDynamic_Data [i.ToString ()] ["ValueToCheck"].AsInt = hourlyEventData [i - 1]._eventType == GameEventType.Distance ? hourlyEventData [i - 1]._valueToCheck / 100 : hourlyEventData [i - 1]._valueToCheck;
						hourlyEventsDynamic_Data [i.ToString ()] ["EventDuration"].AsInt = hourlyEventData [i - 1].EventDuration;
				}
	}

	void OnValidate()
	{
	}
}

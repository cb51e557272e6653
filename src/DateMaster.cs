/*
 * A persistent singleton that tracks day counts. The first saved "DateString" marks the earliest
 * known start, and returnDays counts from it. ConsecutiveDays compares today's date with
 * "lastSavedDateString", which MainController writes after reading it.
 */
using System;
using UnityEngine;

public class DateMaster : MonoBehaviour
{
	DateTime currentDate;
	DateTime oldDate;
	public static DateMaster instance;

	private void Awake()
	{
		// A second copy arriving with a later scene load destroys itself, so the first instance
		// and its dates survive.
		if (instance != null)
		{
			Destroy(gameObject);
			return;
		}

		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		if (!PlayerPrefs.HasKey("DateString"))
		{
			PlayerPrefs.SetString("DateString", DateTime.Now.ToBinary().ToString());
		}

		currentDate = System.DateTime.Now;
		oldDate = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("DateString", System.DateTime.Now.ToBinary().ToString())));
	}

	private void Update()
	{
		if (currentDate != System.DateTime.Now)
		{
			currentDate = System.DateTime.Now;
		}
	}

	//time check after a day
	public double returnDays()
	{
		// The whole-day count is truncated, then one is added: 0.4 days gives 1 and 1.7 days gives
		// 2, so day one is the install day.
		double totalDays = (currentDate - oldDate).TotalDays;
		Debug.Log("Return Days : " + ((int)totalDays + 1));
		return (int)totalDays + 1;
	}
	//time check after a day ends

	void OnApplicationQuit()
	{
	}

	//returns no of consecutive days . 0 means same day 1 means consecutive 
	public double ConsecutiveDays()
	{
		// With no saved key, the fallback is today's midnight, so a first run yields 0. Both sides
		// are dates without a time, so the difference is a whole number of days.
		DateTime lastSavedDate = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("lastSavedDateString", System.DateTime.Now.Date.ToBinary().ToString())));
		double totalDays = (System.DateTime.Now.Date - lastSavedDate).TotalDays;
		return (int)totalDays;
	}
}

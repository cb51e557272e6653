using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The free gift's timer: a reward is available once the time saved at the last collection has
/// passed (RALVENIXGameConstants.RewardInterval hours later), or after a video reset the timer.
/// Created on first use and kept across scenes.
/// </summary>
public class RewardSystem : MonoBehaviour
{
	static RewardSystem _instance;

	public static RewardSystem instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GameObject("RewardSystem").AddComponent<RewardSystem>();
			}
			return _instance;
		}
	}

	const string NextRewardTimeKey = "NextRewardTime";

	[HideInInspector]
	public bool isRewardAvailablebyVideo;

	DateTime nextRewardTime;

	void Awake()
	{
		if (_instance != null && _instance != this)
		{
			Destroy(gameObject);
			return;
		}
		_instance = this;
		DontDestroyOnLoad(gameObject);
		CheckifRewardsAvailable();
	}

	public bool isRewardAvailable
	{
		get
		{
			return DateTime.UtcNow >= nextRewardTime;
		}
	}

	public TimeSpan TimeToNextReward
	{
		get
		{
			return nextRewardTime.Subtract(DateTime.UtcNow);
		}
	}

	/// <summary>
	/// Reads the saved time of the next reward; with none saved, a reward is available.
	/// </summary>
	public void CheckifRewardsAvailable()
	{
		nextRewardTime = DateTime.Parse(PlayerPrefs.GetString(NextRewardTimeKey, DateTime.MinValue.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Starts the wait for the next reward.
	/// </summary>
	public void RewardCollected()
	{
		isRewardAvailablebyVideo = false;
		nextRewardTime = DateTime.UtcNow.AddHours(RALVENIXGameConstants.RewardInterval);
		PlayerPrefs.SetString(NextRewardTimeKey, nextRewardTime.ToString(CultureInfo.InvariantCulture));
		PlayerPrefs.Save();
	}
}

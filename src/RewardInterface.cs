using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The free gift screen: reward boxes to open while RewardSystem has a reward, otherwise the time
/// to the next one and a video that makes the reward available at once. An opened box pays its
/// coins, and a second video pays them once more.
/// </summary>
public class RewardInterface : MonoBehaviour
{
	public static RewardInterface instance;

	public GameObject RewardBoxesPanel;
	public GameObject TimerPanel;
	public Text TimerText;
	public GameObject WatchVideoButton;
	public GameObject DoubleCoinsButton;
	public Text CoinsWonText;
	/// <summary>
	/// Whether the timer can still be skipped by a video; cleared once a video has done it.
	/// </summary>
	[HideInInspector]
	public bool isRewardsUnlockablebyVideo = true;

	int coinsWon;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		RewardSystem.instance.CheckifRewardsAvailable();
		ShowRewardScreen(RewardSystem.instance.isRewardAvailable || RewardSystem.instance.isRewardAvailablebyVideo);
	}

	void Update()
	{
		if (TimerPanel.activeSelf && TimerText)
		{
			System.TimeSpan left = RewardSystem.instance.TimeToNextReward;
			TimerText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", (int)left.TotalHours, left.Minutes, left.Seconds);
			if (left.TotalSeconds <= 0)
			{
				ShowRewardScreen(true);
			}
		}
	}

	/// <summary>
	/// True shows the boxes; false shows the timer, with the video button while it may be used.
	/// </summary>
	public void ShowRewardScreen(bool show)
	{
		RewardBoxesPanel.SetActive(show);
		TimerPanel.SetActive(!show);
		WatchVideoButton.SetActive(!show && isRewardsUnlockablebyVideo);
		DoubleCoinsButton.SetActive(false);
	}

	/// <summary>
	/// The timer's video button; the ad helper makes the reward available once the video pays.
	/// </summary>
	public void WatchVideoToUnlockRewards()
	{
		RALVENIXGameConstants.isWatchVideoForRewardScreen = true;
		RALVENIXAdHelper.ShowRewardedVideo();
	}

	/// <summary>
	/// Pays the box's coins if a reward is available, then starts the wait for the next one.
	/// </summary>
	public void RewardBoxOpened(int coins, int index)
	{
		if (!RewardSystem.instance.isRewardAvailable && !RewardSystem.instance.isRewardAvailablebyVideo)
		{
			return;
		}
		coinsWon = coins;
		ScoreManager.UpdateCoinBalance(coins);
		RALVENIXGameConstants.CoinsEarned += coins;
		RALVENIXGameConstants.rewardSystemCoinsEarned = coins;
		RewardSystem.instance.RewardCollected();
		if (CoinsWonText)
		{
			CoinsWonText.text = "+" + coins;
		}
		DoubleCoinsButton.SetActive(true);
	}

	/// <summary>
	/// The double-coins button; the ad helper calls GiveDoubleCoins once the video pays.
	/// </summary>
	public void WatchVideoForDoubleCoins()
	{
		RALVENIXGameConstants.isWatchVideoForRewardDoubleCoin = true;
		RALVENIXAdHelper.ShowRewardedVideo();
	}

	public void GiveDoubleCoins()
	{
		ScoreManager.UpdateCoinBalance(coinsWon);
		RALVENIXGameConstants.CoinsEarned += coinsWon;
		RALVENIXGameConstants.rewardSystemCoinsEarned += coinsWon;
		if (CoinsWonText)
		{
			CoinsWonText.text = "+" + (2 * coinsWon);
		}
		DoubleCoinsButton.SetActive(false);
	}
}

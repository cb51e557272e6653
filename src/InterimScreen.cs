using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level-end screen's coin tally, with a rewarded video that pays the level's coins once more.
/// </summary>
public class InterimScreen : MonoBehaviour
{
	public static InterimScreen instance;

	public Text CoinsEarnedText;
	public GameObject DoubleCoinsButton;

	void Awake()
	{
		instance = this;
		RALVENIXGameConstants.interimDoubleCoinsEarned = 0;
	}

	void Start()
	{
		UpdateCoinsText();
	}

	/// <summary>
	/// The double-coins button; the ad helper calls GiveDoubleCoins once the video pays.
	/// </summary>
	public void WatchVideoForDoubleCoins()
	{
		RALVENIXGameConstants.isWatchVideoForInterimDoubleCoin = true;
		RALVENIXAdHelper.ShowRewardedVideo();
	}

	public void GiveDoubleCoins()
	{
		int coins = RALVENIXGameConstants.GetDoubleCoinAmount(RALVENIXGameConstants.RoadsignsCoinsEarned);
		ScoreManager.UpdateCoinBalance(coins);
		RALVENIXGameConstants.CoinsEarned += coins;
		RALVENIXGameConstants.interimDoubleCoinsEarned = coins;
		if (DoubleCoinsButton)
		{
			DoubleCoinsButton.SetActive(false);
		}
		UpdateCoinsText();
	}

	void UpdateCoinsText()
	{
		if (CoinsEarnedText)
		{
			CoinsEarnedText.text = (RALVENIXGameConstants.RoadsignsCoinsEarned + RALVENIXGameConstants.interimDoubleCoinsEarned).ToString();
		}
	}
}

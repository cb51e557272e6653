/*
 * Base component that binds a GameEvent to its UI. Initialise fills the progress bar and starts a
 * repeating refresh, which toggles the buttons, panels and countdown from the event's status.
 * Claiming pays the reward, clears the event's saved state and switches to the manager's next
 * event, which runs Initialise again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GameEventButton : MonoBehaviour
{
	public Image EventImage;
	public Image EventProgressbar;
	public Button ClaimButton;
	public Button SkipButton;
	public Text EventName;
	public Text Content;
	public Text EventCountDownTimer;
    public Text DelayCountDownTimer;
	public GameObject EventCounterPanel;
	public GameObject DelayCounterPanel;
    public GameObject ProgressBarPanel;

	protected GameEvent _event;
	protected DateTime NextEventStartTime;
	private bool isEventRewardClaimed;

	protected virtual void Initialise()
	{
		UpdateProgress();
        UpdateImages();
        isEventRewardClaimed = false;
        // Calls the method by name after 0.1 seconds and then every 0.5 seconds.
        InvokeRepeating("UpdateEventDisplay", 0.1f,0.5f);
      
    }
	protected virtual void UpdateProgress()
	{
		if (_event==null)
		{
			return;
		}
		EventProgressbar.fillAmount = _event.EventProgress;
	}

	protected virtual void UpdateButtons()
	{
		if (_event == null)
		{
			return;
		}
		SkipButton.gameObject.SetActive(_event.isEventRunning);
		// Claim shows whenever progress reaches the target, even after the event has expired.
		ClaimButton.gameObject.SetActive(_event.isEventCompleted);
	}
	protected virtual void UpdateEventDisplay()
	{
		if (_event == null)
		{
			return;
		}
        UpdateButtons();
        ProgressBarPanel.SetActive(_event.isEventRunning);
        EventCounterPanel.SetActive(_event.isEventRunning);
        if (_event.isEventRunning)
        {
			EventCountDownTimer.text = string.Format("{0:D2}:{1:D2}:{2:D2}", _event.GetTimeRemaining().Hours, _event.GetTimeRemaining().Minutes, _event.GetTimeRemaining().Seconds);
		}

	}
	protected virtual void UpdateImages()
	{
		if (_event == null)
		{
			return;
		}
	}
	protected virtual void ClaimEventReward()
	{
		isEventRewardClaimed = true;
		// Only COINS and KEYS pay out; any other reward type still clears the event and switches.
		switch(_event._rewardType) {
			case (GameEventRewardType.COINS):
				ScoreManager.UpdateCoinBalance(_event._rewardValue);
				break;
			case (GameEventRewardType.KEYS):
				ScoreManager.UpdateKeysBalance(_event._rewardValue);
                RALVENIXGameConstants.TotalKeysEarned += _event._rewardValue;
				break;
		}
		_event.ClearEventState();
		SwitchToNextEvent();
	}
	protected virtual void SwitchToNextEvent()
	{
		GameEventsManager.instance.SelectNextHourlyEvent();
		Initialise();
	}
	protected TimeSpan GetTimeRemainingToNextEvent() {
		return NextEventStartTime.Subtract(DateTime.UtcNow);
	}
	protected bool isDelayCountdown() {
		// True only while the event is expired or its reward is claimed, and NextEventStartTime is
		// still in the future.
		return (_event.isEventExpired ||isEventRewardClaimed ) && GetTimeRemainingToNextEvent().TotalSeconds > 0;
	}
}

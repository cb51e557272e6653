/*
 * Runs the daily event panel. It loads the manager's current daily event, restores or starts its
 * saved state, shows its name and goal, and hooks Claim and Skip to the base class's claim and
 * switch logic. The base class then calls UpdateEventDisplay every half second. This override adds
 * a wait phase that previews the manager's next daily event and counts down to NextEventStartTime,
 * which is taken from the current event's finish time.
 */
using UnityEngine;
using UnityEngine.UI;
public class DailyGameEventButton : GameEventButton {

    void Start() {
        Initialise();
        // Listeners are added once here, while Initialise runs again on every switch.
        ClaimButton.onClick.AddListener(ClaimEventReward);
        SkipButton.onClick.AddListener(SwitchToNextEvent);
    }

    protected override void Initialise() {
        _event = GameEventsManager.instance.currentDailyEvent;

        // Restores saved progress and finish time if the event has keys in PlayerPrefs, and
        // otherwise starts a fresh countdown; it must run before EventFinishTime is read below.
        _event.StartEvent();
        EventName.text = _event._eventType.ToString() + " Event";
        Content.text = GameEventContext();

        // check when the game event is finished
        NextEventStartTime = _event.EventFinishTime.AddSeconds(0);

        base.Initialise();
        // An event that is already past its finish time is replaced at once instead of being
        // shown.
        if(_event.isEventExpired)
            SwitchToNextEvent();
    }

    protected override void UpdateEventDisplay() {
        base.UpdateEventDisplay();
        DelayCounterPanel.SetActive(isDelayCountdown());
        if(isDelayCountdown()) {
            EventName.text = GameEventsManager.instance.NextDailyEvent()._eventType.ToString() + " Event";
            Content.text = GameEventContext(GameEventsManager.instance.NextDailyEvent());
            // Hours is the 0 to 23 part of the TimeSpan, so a wait of 25 hours shows as 01:00:00.
            DelayCountDownTimer.text = string.Format("{0:D2}:{1:D2}:{2:D2}", GetTimeRemainingToNextEvent().Hours, GetTimeRemainingToNextEvent().Minutes, GetTimeRemainingToNextEvent().Seconds);
            // With a half-second refresh, the tick that falls in the final half second triggers
            // the switch; once the time has passed, isDelayCountdown is false and this branch
            // stops running.
            if(GetTimeRemainingToNextEvent().TotalSeconds < 0.5f) {
                SwitchToNextEvent();
            }
        }
    }

    /// <summary>
    /// The parameter hides the _event field, so this describes the event passed in; {3} is the
    /// vehicle name, which is left out for types that take no vehicle.
    /// </summary>
    protected string GameEventContext(DailyVehicleGameEvent _event) {
        switch(_event._eventType) {
            case (GameEventType.Blueprints):
                return string.Format("Collect {0} Blueprints with {3} \n Reward: {1} {2} ", _event._valueToCheck, _event._rewardValue, _event._rewardType.ToString(),_event._vehicleToCheck);
            case (GameEventType.Distance):
                return string.Format("Drive {0} miles  with {3}\n Reward: {1} {2} ", _event._valueToCheck, _event._rewardValue, _event._rewardType.ToString(), _event._vehicleToCheck);
            case (GameEventType.Keys):
                return string.Format("Collect {0} Keys  with {3}\n Reward: {1} {2} ", _event._valueToCheck, _event._rewardValue, _event._rewardType.ToString(), _event._vehicleToCheck);
            case (GameEventType.RoadSigns):
                return string.Format("Follow {0} Roadsigns  with {3}\n Reward: {1} {2} ", _event._valueToCheck, _event._rewardValue, _event._rewardType.ToString(), _event._vehicleToCheck);
            case (GameEventType.MiniGamesPlayed):
                return string.Format("Play {0} MiniGames\n Reward: {1} {2} ", _event._valueToCheck, _event._rewardValue, _event._rewardType.ToString());
            case (GameEventType.UnlockVehicles):
                return string.Format("Unlock {0} Vehicles\n Reward: {1} {2} ", _event._valueToCheck, _event._rewardValue, _event._rewardType.ToString());
            default: return "error in event type";
        }
    }
    protected string GameEventContext() {
        switch(_event._eventType) {
            case (GameEventType.Blueprints):
                return string.Format("Collect {0} Blueprints  with {3}\n Reward: {1} {2} ", _event._valueToCheck, _event._rewardValue, _event._rewardType.ToString(), ((DailyVehicleGameEvent)_event)._vehicleToCheck);
            case (GameEventType.Distance):
                // Distance targets are stored times 100, so an eventvalue of 3 is kept as 300 and
                // shown here as 3.
                return string.Format("Drive {0} miles with {3}\n Reward: {1} {2} ", _event._valueToCheck / 100f, _event._rewardValue, _event._rewardType.ToString(), ((DailyVehicleGameEvent)_event)._vehicleToCheck);
            case (GameEventType.Keys):
                return string.Format("Collect {0} Keys with {3}\n Reward: {1} {2} ", _event._valueToCheck, _event._rewardValue, _event._rewardType.ToString(), ((DailyVehicleGameEvent)_event)._vehicleToCheck);
            case (GameEventType.RoadSigns):
                return string.Format("Follow {0} Roadsigns with {3}\n Reward: {1} {2} ", _event._valueToCheck, _event._rewardValue, _event._rewardType.ToString(), ((DailyVehicleGameEvent)_event)._vehicleToCheck);
            case (GameEventType.MiniGamesPlayed):
                return string.Format("Play {0} MiniGames\n Reward: {1} {2} ", _event._valueToCheck, _event._rewardValue, _event._rewardType.ToString());
            case (GameEventType.UnlockVehicles):
                return string.Format("Unlock {0} Vehicles\n Reward: {1} {2} ", _event._valueToCheck, _event._rewardValue, _event._rewardType.ToString());
            default: return "error in event type";
        }
    }
}

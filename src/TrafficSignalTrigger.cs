/*
 * When the player's car enters heading along this trigger's right axis, a GREEN _signalType pays
 * TrafficSignalsCoinsReward. Any other value deducts TrafficSignalsCoinsPenalty, counts a broken
 * rule and raises RedSignalBroke. Both cases show SignalMessage.
 */
using UnityEngine;
using UnityEngine.Events;
using GameFramework.Localisation.ObjectModel;

public class TrafficSignalTrigger : MonoBehaviour
{
    public LocalisableText SignalMessage;
    public SignalLight _signalType;
	public UnityEvent RedSignalBroke = new UnityEvent();
	
	private void OnTriggerEnter(Collider col)
    {
		if (!GamePlayManager.gameManager)
			return;
		if (!GamePlayManager.gameManager.myCar)
			return;
		// The collider needs a VehicleControl above it and the Car tag, but the direction check
		// reads myCar, not that collider's vehicle.
		if (col.GetComponentInParent<VehicleControl>() && col.tag == "Car" && isCarEnteringFromRightSide) 
        {
            if (_signalType == SignalLight.GREEN)
            {
				ScoreManager.UpdateCoinBalance(RALVENIXGameConstants.TrafficSignalsCoinsReward);
				RALVENIXGameConstants.RoadsignsCoinsEarned += RALVENIXGameConstants.TrafficSignalsCoinsReward;
				RALVENIXGameConstants.CoinsEarned += RALVENIXGameConstants.TrafficSignalsCoinsReward;
				UIManager.ui.ShowRewardPenaltyNotification(RALVENIXGameConstants.TrafficSignalsCoinsReward,SignalMessage.FormatValue());
			}
			else
			{
				ScoreManager.UpdateCoinBalance(-RALVENIXGameConstants.TrafficSignalsCoinsPenalty);
				RALVENIXGameConstants.totallevelCoinsDeducted += RALVENIXGameConstants.TrafficSignalsCoinsPenalty;
				RALVENIXGameConstants.noOfRulesNotFollowed++;
				UIManager.ui.ShowRewardPenaltyNotification(-RALVENIXGameConstants.TrafficSignalsCoinsPenalty, SignalMessage.FormatValue());
				RedSignalBroke.Invoke();
			}
		}
	}
	private bool isCarEnteringFromRightSide
	{
		get
		{
			// A dot product above 0.8 keeps the car within about 37 degrees of transform.right, so
			// cars crossing the other way or sideways get neither reward nor penalty.
			if (Vector3.Dot(GamePlayManager.gameManager.myCar.transform.forward, transform.right) > 0.8f)
			{
				return true;
			}
			return false;
		}
	}
}

/*
 * Rewards the player for slowing at a stop or yield sign. OnTriggerEnter takes the VehicleControl
 * two parents above the Car-tagged collider. While that car stays, a speed at or below YieldSpeed
 * (yield) or StopSpeed (stop) marks carStopped, hides myChild and pays RoadSignsCoinsReward once.
 * The payout switches off this object for a yield sign, or its parent for a stop sign.
 * OnTriggerExit clears the flags, shows myChild again and resets that child's StopSign.carStopped.
 */
using UnityEngine;
using GameFramework.Localisation.ObjectModel;

public class StopSign : MonoBehaviour
{
	public bool carStopped;
	public VehicleControl playerCar;
	public bool isStopper;
	public bool disableAfterStop;
	public string msg1, msg2;
	public bool instantGameOver;
	public bool isYieldStopSign;
	public Transform myChild;
	public bool collidedWithWrongSide;
	public float StopSpeed = 5f;
	public float YieldSpeed = 20f;

	string[] texts = new string[]{
				"Careful! You’ll ruin the car.",
				"Ouch! We could’ve gotten hurt."};


	public LocalisableText yieldMessage = new LocalisableText(false, "Yield sign followed!");
	public LocalisableText stopSignMessage = new LocalisableText(false, "Stop sign followed!");

	bool rewarded;
	void Start()
	{
		if(myChild !=null)
        {

			// Reparenting myChild to this object's parent keeps it active when this object is
			// switched off after a yield payout.
			myChild.parent = this.transform.parent;
        }

	}
	void OnTriggerEnter(Collider col)
	{

		if (col.gameObject.tag == "Car" && !isStopper)
		{	
			// Looks for VehicleControl on the collider's grandparent; if it has none, playerCar is
			// null and OnTriggerStay does nothing.
			playerCar = col.transform.parent.parent.GetComponent<VehicleControl>();

		}
	}
	void OnTriggerStay (Collider col)
	{
		if (col.gameObject.tag == "Car" && ! isStopper)
		{
			if (playerCar == null)
				return;
			if(isYieldStopSign)
            {
				if (playerCar.speed <= YieldSpeed)
				{
					carStopped = true;
					if (myChild != null)
					{
						myChild.gameObject.SetActive(false);
					}

					// rewarded and collidedWithWrongSide both guard the payout; exit resets only
					// collidedWithWrongSide, so rewarded keeps a sign from paying twice.
					if (!rewarded && !collidedWithWrongSide)
					{
						rewarded = true;

						collidedWithWrongSide = true;
						ScoreManager.UpdateCoinBalance(RALVENIXGameConstants.RoadSignsCoinsReward);
						RALVENIXGameConstants.RoadsignsCoinsEarned += RALVENIXGameConstants.RoadSignsCoinsReward;
						RALVENIXGameConstants.CoinsEarned += RALVENIXGameConstants.RoadSignsCoinsReward;
						this.gameObject.SetActive(false);
						UIManager.ui.ShowRewardPenaltyNotification(RALVENIXGameConstants.RoadSignsCoinsReward,yieldMessage.FormatValue());
					}

				}

			}
            else
            {

				if (playerCar.speed <= StopSpeed)
				{
					carStopped = true;
					if (myChild != null)
					{
						myChild.gameObject.SetActive(false);
					}

					if (!rewarded && !collidedWithWrongSide)
					{
						transform.parent.gameObject.SetActive(false);
						collidedWithWrongSide = true;
						rewarded = true;
						ScoreManager.UpdateCoinBalance(RALVENIXGameConstants.RoadSignsCoinsReward);
						// A myChild carrying a OneWay component flagged isTrafficSignal gets the
						// "Signal followed!" text instead of stopSignMessage.
						if(myChild != null && myChild.GetComponent<OneWay>() && myChild.GetComponent<OneWay>().isTrafficSignal)
                        {
							if (UIManager.ui != null)
							{
								UIManager.ui.ShowRewardPenaltyNotification(RALVENIXGameConstants.RoadSignsCoinsReward, "Signal followed!");
							}

						}
						else
                        {
							if (UIManager.ui != null)
							{
								UIManager.ui.ShowRewardPenaltyNotification(RALVENIXGameConstants.RoadSignsCoinsReward, stopSignMessage.FormatValue());
							}
						}

						RALVENIXGameConstants.RoadsignsCoinsEarned += RALVENIXGameConstants.RoadSignsCoinsReward;
						RALVENIXGameConstants.CoinsEarned += RALVENIXGameConstants.RoadSignsCoinsReward;
					}

				}
			}
			
			
		}
	}
	void OnTriggerExit(Collider col)
	{
		if (col.gameObject.tag == "Car" && ! isStopper)
		{

			collidedWithWrongSide = false;
			print("Car Stopped " + col.gameObject.name);
			playerCar = null;
			carStopped = false;
			if (myChild != null)
			{
				myChild.gameObject.SetActive(true);
				myChild.gameObject.GetComponent<StopSign>().carStopped = false;
			}
		}
	}

}

/*
 * Penalises speeding inside a trigger zone. On each physics step while a Car-tagged collider stays
 * inside, the car's speed is scaled by 1.3 and compared to speedLimit. The first breach sets
 * damageReceived, which blocks further penalties until the car leaves. Outside free mode, a breach
 * costs RoadSignsCoinsPenalty coins and counts as an ignored rule. In any mode the damage UI
 * updates, and zero damage without revive ends the game.
 */
using UnityEngine;

public class SpeedLimits : MonoBehaviour
{
	public int speedLimit = 50;
	public string msg1, msg2;
	string[] texts = new string[]{
				"Careful! You’ll ruin the car.",
				"Ouch! We could’ve gotten hurt."};
	bool damageReceived;
	public bool isSchoolSpeedLimit;

	private string reason = "Speed limit exceeded!";
	private string schoolLimitText = "Speed limit not followed!";
	VehicleControl car;

	private void Start()
	{
		car = GamePlayManager.gameManager.myCar;
	}
	void OnTriggerStay(Collider col)
	{
		if (col.gameObject.tag == "Car")
		{
			// If Start found no car, it is looked up here and this step ends, so the speed check
			// begins on the next stay.
			if (car == null)
			{
				car = GameObject.FindObjectOfType<VehicleControl>();
				return;
			}

			// Speed 39 gives 50.7, over the default limit of 50, while speed 38 gives 49.4 and
			// passes.
			if (car.speed * 1.3f > speedLimit && !damageReceived)
			{
				if(GamePlayManager.gameManager == null)
				{
					return;
				}
				print("car speed" + car.speed * 1.3f + " speed limit " + speedLimit);
				CustomPlayerController Cpc = GamePlayManager.gameManager.myCar.GetComponent<CustomPlayerController>();

				
				if(!GamePlayManager.gameManager.isFreeMode)
                {
					damageReceived = true;
					ScoreManager.UpdateCoinBalance(-RALVENIXGameConstants.RoadSignsCoinsPenalty);
					RALVENIXGameConstants.totallevelCoinsDeducted += RALVENIXGameConstants.RoadSignsCoinsPenalty;


					if (!isSchoolSpeedLimit)
                    {
						RALVENIXGameConstants.noOfRulesNotFollowed++;
						UIManager.ui.ShowRewardPenaltyNotification(-RALVENIXGameConstants.RoadSignsCoinsPenalty, reason);
					}
					else
                    {
						RALVENIXGameConstants.noOfRulesNotFollowed++;
						UIManager.ui.ShowRewardPenaltyNotification(-RALVENIXGameConstants.RoadSignsCoinsPenalty, schoolLimitText);
					}
						
					print("duducted from speed limit " + col.gameObject.name + " this name " + this.gameObject.name);
					GamePlayManager.gameManager.ignoredRule = true;
					GameConstants.signaldemage++;
					GamePlayManager.gameManager.notificationTime = 5;
				}



				damageReceived = true;
				UIManager.ui.UpdateDamage();

				if (GamePlayManager.gameManager.currentDamage <= 0 && GameConstants.isReviveOn == false)
				{
					GamePlayManager.gameManager.currentGameState = GamePlayManager.AllGameStates.GAMELOSE;

					print("death from here");

				}
			}
		}
	}
	void OnTriggerExit(Collider col)
	{
		if (col.gameObject.tag == "Car")
		{
			damageReceived = false;

		}
	}
}

/*
 * Works in pairs of watcher and stopper. A non-stopper sign watches the car's speed and, once it
 * drops to 20 or below (yield) or 1 or below (stop), marks carStopped and hides its first child. A
 * stopper punishes a Car-tagged entry unless its own carStopped is already set: it flags an
 * ignored rule, can force game over through instantGameOver, then sets carStopped and may switch
 * itself off. Leaving the watcher zone shows the child again and clears its StopSign1.carStopped.
 */
using UnityEngine;

public class StopSign1 : MonoBehaviour
{
	public bool carStopped;
	public VehicleControl playerCar;
	public bool isStopper;
	public bool disableAfterStop;
	public string msg1, msg2;
	public bool instantGameOver;
	public bool isYieldStopSign;
	public Transform myChild;
	string[] texts = new string[]{
				"Careful! You’ll ruin the car.",
				"Ouch! We could’ve gotten hurt."};

	private void Start()
	{
		if (!isStopper)
		{
			// A non-stopper sign needs at least one child, since GetChild(0) throws otherwise.
			myChild = this.transform.GetChild(0);
		}

	}
	void OnTriggerEnter(Collider col)
	{

		if (col.gameObject.tag == "Car" && !isStopper)
		{	
			playerCar = col.transform.parent.parent.GetComponent<VehicleControl>();
		}

		if (isStopper && col.gameObject.tag == "Car")
		{
			
			// Set at the end of the first penalty below, so a stopper punishes once until the
			// watcher's exit clears it.
			if (carStopped)
			{
				
				return;
			}
			if(GamePlayManager.gameManager == null)
            {
				return;
            }
			CustomPlayerController Cpc = GamePlayManager.gameManager.myCar.GetComponent<CustomPlayerController>();

			GamePlayManager.gameManager.ignoredRule = true;
			GameConstants.signaldemage++;
			GamePlayManager.gameManager.notificationTime = 5;

			if (instantGameOver)
			{
				GamePlayManager.gameManager.currentDamage = 0;
				GamePlayManager.gameManager.currentGameState = GamePlayManager.AllGameStates.GAMELOSE;
				print("here");

			}
			UIManager.ui.UpdateDamage();

			if (GamePlayManager.gameManager.currentDamage <= 0 && GameConstants.isReviveOn == false)
			{
				GamePlayManager.gameManager.currentGameState = GamePlayManager.AllGameStates.GAMELOSE;

				print("death from here");

			}

			carStopped = true;
			if (disableAfterStop)
			{

				this.gameObject.SetActive(false);
			}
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
				if (playerCar.speed <= 20 )
				{
					carStopped = true;
					if (myChild != null)
					{
						myChild.gameObject.SetActive(false);
					}


				}

			}
            else
            {
				if (playerCar.speed <= 1)
				{
					carStopped = true;
					if (myChild != null)
					{
						myChild.gameObject.SetActive(false);
					}


				}
			}
			
			
		}
	}
	void OnTriggerExit(Collider col)
	{
		if (col.gameObject.tag == "Car" && ! isStopper)
		{
			playerCar = null;
			carStopped = false;
			if (myChild != null)
			{
				myChild.gameObject.SetActive(true);
				myChild.gameObject.GetComponent<StopSign1>().carStopped = false;
			}
		}
	}

}

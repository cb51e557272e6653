/*
 * Handles a car entering a forbidden U-turn trigger. Triggers flagged as the correct or wrong side
 * do nothing. Otherwise it marks the rule as ignored, picks a message by the current damage,
 * optionally sets damage to zero, refreshes the damage display, and switches to GAMELOSE when
 * damage is at or below zero and revive is off.
 */
using UnityEngine;

public class UTurn : MonoBehaviour {

	public bool isCorrectSide;
	public bool isWrongSide;
	public bool isTrigger;
	public bool instantDeath;
	public string msg1;
	public string msg2;

	private string[] texts ={
		"Careful! You’ll ruin the car.",
		"Ouch! We could’ve gotten hurt."
	};

	void OnTriggerEnter(Collider col)
	{
		if (isCorrectSide) return;

		if (isWrongSide) return;

		if (col.gameObject.tag.Equals("Car")) 
		{
			if (GamePlayManager.gameManager == null)
				return;
		
			CustomPlayerController controller =GamePlayManager.gameManager.myCar.GetComponent<CustomPlayerController> ();
			GamePlayManager.gameManager.ignoredRule = true;
			GameConstants.signaldemage++;
			GamePlayManager.gameManager.notificationTime = 5;

			// Damage 2, 3 or 4 shows msg1 with a happy mood, damage 1 shows msg2 with a stern
			// mood, and any other value shows no message.
			if (GamePlayManager.gameManager.currentDamage==3 || GamePlayManager.gameManager.currentDamage==4)
			{
				RALVENIXGameConstants.SelectedInstructorMood="Happy";
				UIManager.ui.ShowNotificationPanel(msg1,false);
			}
			if (GamePlayManager.gameManager.currentDamage==2)
			{
				RALVENIXGameConstants.SelectedInstructorMood="Happy";
				UIManager.ui.ShowNotificationPanel(msg1,false);
			}
			else if (GamePlayManager.gameManager.currentDamage==1)
			{
				RALVENIXGameConstants.SelectedInstructorMood="Stern";
				UIManager.ui.ShowNotificationPanel(msg2,false);
			}

			// This is applied after the message, so the message matches the damage before it was
			// zeroed.
			if (instantDeath) GamePlayManager.gameManager.currentDamage=0;

			UIManager.ui.UpdateDamage ();
			if (GamePlayManager.gameManager.currentDamage <= 0 && !GameConstants.isReviveOn) {
				GamePlayManager.gameManager.currentGameState =GamePlayManager.AllGameStates.GAMELOSE;
				print("death from here");
			}
		}
	}
}

/*
 * Acts as one of several sibling triggers at a crossroads that together score whether the driver
 * used the right blinker. While the parent's BlinkerReward is inactive, a car touching a trigger
 * only marks that trigger as its entry side. Once the reward is active, the trigger the car
 * reaches compares the car's blinkers with which sibling recorded the entry. A left blinker pairs
 * with entry from rightSide, a right blinker with entry from leftSide, and no blinker with entry
 * from straightSide. A match earns coins and any other case costs coins unless free mode is on. No
 * code in this class sets enterFromThisSide back to false.
 */
using UnityEngine;

public class TurnSubColliders : MonoBehaviour
{

    BlinkerReward blinkerReward;
	/// <summary>
	/// All three sibling references must be assigned, because each branch below reads one of them.
	/// </summary>
	public TurnSubColliders leftSide;
	public TurnSubColliders rightSide;
    public TurnSubColliders straightSide;
	public bool enterFromThisSide;

	private string wrongBlinkersMessage="Use correct blinkers at cross roads!";
	private string correctBlinkersMessage="Blinkers used correctly!";

    // Use this for initialization
    void Start()
    {
        // BlinkerReward has to be on the direct parent object.
        blinkerReward = transform.parent.GetComponent<BlinkerReward>();
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag.Equals("Car"))
        {
            

            
            // While the blinker reward is inactive, touching this trigger only records the entry
            // side; scoring happens later at the exit trigger.
            if ((blinkerReward.isActive == false) && (blinkerReward != null))
            {
                enterFromThisSide = true;
            }

            else if (blinkerReward.myCar.isLeftBlinkerOn && rightSide.enterFromThisSide)
            {
                print("Correct left");
                // A reward goes to four places: the balance, the on-screen notice and two running
                // coin totals.
                ScoreManager.UpdateCoinBalance(RALVENIXGameConstants.BlinkersCoinsReward);
				UIManager.ui.ShowRewardPenaltyNotification(RALVENIXGameConstants.BlinkersCoinsReward, correctBlinkersMessage);

				RALVENIXGameConstants.RoadsignsCoinsEarned+=RALVENIXGameConstants.BlinkersCoinsReward;
				RALVENIXGameConstants.CoinsEarned+=RALVENIXGameConstants.BlinkersCoinsReward;

            }

            else if (blinkerReward.myCar.isRightBlinkerOn && leftSide.enterFromThisSide)
            {
                print("Correct right");

                ScoreManager.UpdateCoinBalance(RALVENIXGameConstants.BlinkersCoinsReward);
				UIManager.ui.ShowRewardPenaltyNotification(RALVENIXGameConstants.BlinkersCoinsReward, correctBlinkersMessage);


				RALVENIXGameConstants.RoadsignsCoinsEarned+=RALVENIXGameConstants.BlinkersCoinsReward;
				RALVENIXGameConstants.CoinsEarned+=RALVENIXGameConstants.BlinkersCoinsReward;
            }
            else if (!blinkerReward.myCar.isLeftBlinkerOn && !blinkerReward.myCar.isRightBlinkerOn && straightSide.enterFromThisSide)
            {
                print("Correct straight");
                ScoreManager.UpdateCoinBalance(RALVENIXGameConstants.BlinkersCoinsReward);
                UIManager.ui.ShowRewardPenaltyNotification(RALVENIXGameConstants.BlinkersCoinsReward, correctBlinkersMessage);
                RALVENIXGameConstants.RoadsignsCoinsEarned+=RALVENIXGameConstants.BlinkersCoinsReward;
                RALVENIXGameConstants.CoinsEarned+=RALVENIXGameConstants.BlinkersCoinsReward;
            }

            else if (!GamePlayManager.gameManager.isFreeMode)
				{
					print("wrong indicator damn");
					// The penalty is passed in negated for the balance and notice, but added as a
					// positive amount to the deducted total.
					ScoreManager.UpdateCoinBalance(-RALVENIXGameConstants.BlinkersCoinsPenalty);
					RALVENIXGameConstants.totallevelCoinsDeducted+=RALVENIXGameConstants.BlinkersCoinsPenalty;

					UIManager.ui.ShowRewardPenaltyNotification(-RALVENIXGameConstants.BlinkersCoinsPenalty, wrongBlinkersMessage);
				}

        }
    }


}

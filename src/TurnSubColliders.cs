using UnityEngine;

/// <summary>
/// One trigger per approach of a crossroads; the sibling references let the exit trigger check
/// which side the car entered from.
/// </summary>
public class TurnSubColliders : MonoBehaviour
{

    BlinkerReward rewardCol;
	public TurnSubColliders leftSide;
	public TurnSubColliders rightSide;
    public TurnSubColliders straightSide;
	public bool enterFromThisSide;

	private string reason="Use correct blinkers at cross roads!";
	private string reason2="Blinkers used correctly!";

    // Use this for initialization
    void Start()
    {
        // The parent must carry a BlinkerReward, since every branch of OnTriggerEnter reads it.
        rewardCol = transform.parent.GetComponent<BlinkerReward>();
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag.Equals("Car"))
        {
            

            
            // While the reward collider is inactive, touching this trigger only records the entry
            // side; scoring happens later at the exit trigger.
            if ((rewardCol.isActive == false) && (rewardCol != null))
            {
                enterFromThisSide = true;
            }

            else if (rewardCol.myCar.isLeftBlinkerOn && rightSide.enterFromThisSide)
            {
                print("Correct left");
                ScoreManager.UpdateCoinBalance(RALVENIXGameConstants.BlinkersCoinsReward);
				UIManager.ui.ShowRewardPenaltyNotification(RALVENIXGameConstants.BlinkersCoinsReward, reason2);

				RALVENIXGameConstants.RoadsignsCoinsEarned+=RALVENIXGameConstants.BlinkersCoinsReward;
				RALVENIXGameConstants.CoinsEarned+=RALVENIXGameConstants.BlinkersCoinsReward;

            }

            else if (rewardCol.myCar.isRightBlinkerOn && leftSide.enterFromThisSide)
            {
                print("Correct right");

                ScoreManager.UpdateCoinBalance(RALVENIXGameConstants.BlinkersCoinsReward);
				UIManager.ui.ShowRewardPenaltyNotification(RALVENIXGameConstants.BlinkersCoinsReward, reason2);


				RALVENIXGameConstants.RoadsignsCoinsEarned+=RALVENIXGameConstants.BlinkersCoinsReward;
				RALVENIXGameConstants.CoinsEarned+=RALVENIXGameConstants.BlinkersCoinsReward;
            }
            else if (!rewardCol.myCar.isLeftBlinkerOn && !rewardCol.myCar.isRightBlinkerOn && straightSide.enterFromThisSide)
            {
                print("Correct straight");
                ScoreManager.UpdateCoinBalance(RALVENIXGameConstants.BlinkersCoinsReward);
                UIManager.ui.ShowRewardPenaltyNotification(RALVENIXGameConstants.BlinkersCoinsReward, reason2);
                RALVENIXGameConstants.RoadsignsCoinsEarned+=RALVENIXGameConstants.BlinkersCoinsReward;
                RALVENIXGameConstants.CoinsEarned+=RALVENIXGameConstants.BlinkersCoinsReward;
            }

            else if (!GamePlayManager.gameManager.isFreeMode)
				{
					print("wrong indicator damn");
					ScoreManager.UpdateCoinBalance(-RALVENIXGameConstants.BlinkersCoinsPenalty);
					RALVENIXGameConstants.totallevelCoinsDeducted+=RALVENIXGameConstants.BlinkersCoinsPenalty;

					UIManager.ui.ShowRewardPenaltyNotification(-RALVENIXGameConstants.BlinkersCoinsPenalty, reason);
				}

        }
    }


}

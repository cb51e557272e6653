/*
 * A road-sign penalty zone: each "Car" entry deducts the road-sign coin penalty from the balance
 * and the level total. A non-cycling zone shows the bus-stop message and disables itself, or does
 * so after selfDestroyTime seconds. A cycling zone stays active and penalises every entry.
 */
using UnityEngine;

public class ColliderGeneric : MonoBehaviour {

	public bool isCycling;
	public int selfDestroyTime=10;
	// Use this for initialization
	void Start () {
		// Only non-cycling zones expire, so a cycling zone stays in the scene until something else
		// removes it.
		if (!isCycling)
		{

			Invoke("DisableObj", selfDestroyTime);
		}
	}

	void Update() {

	}

	void DisableObj()
	{
		gameObject.SetActive(false);
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Car")
		{
			
			ScoreManager.UpdateCoinBalance(-RALVENIXGameConstants.RoadSignsCoinsPenalty);
			RALVENIXGameConstants.totallevelCoinsDeducted += RALVENIXGameConstants.RoadSignsCoinsPenalty;
			if (!isCycling)
			{
				UIManager.ui.ShowRewardPenaltyNotification(-RALVENIXGameConstants.RoadSignsCoinsPenalty, "SCHOOL BUS STOP RULE NOT FOLLOWED!");
				// Disabling here means one penalty per zone; the pending Invoke then just
				// re-disables an inactive object.
				DisableObj();
			}
			else
			{
				UIManager.ui.ShowRewardPenaltyNotification(-RALVENIXGameConstants.RoadSignsCoinsPenalty, "MAINTAIN DISTANCE FROM THE BIKE!");
			}

		} 
	}
}

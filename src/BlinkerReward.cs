using UnityEngine;

/// <summary>
/// The crossroads trigger that the TurnSubColliders around it share: once the car has driven in,
/// it is active and holds the car, and the exit trigger then scores the car's blinkers. When the car
/// leaves, it and its sides forget the crossing.
/// </summary>
public class BlinkerReward : MonoBehaviour
{
	public bool isActive;
	public VehicleControl myCar;

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Car")
		{
			isActive = true;
			myCar = col.GetComponentInParent<VehicleControl>();
		}
	}

	void OnTriggerExit(Collider col)
	{
		if (col.gameObject.tag == "Car")
		{
			isActive = false;
			foreach (TurnSubColliders side in GetComponentsInChildren<TurnSubColliders>())
				side.enterFromThisSide = false;
		}
	}
}

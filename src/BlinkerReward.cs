using UnityEngine;

/// <summary>
/// The crossroads trigger that the TurnSubColliders around it share: once the car has driven in,
/// it is active and holds the car, and the exit trigger then scores the car's blinkers.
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
}

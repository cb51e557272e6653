// Stand-in for the vehicle kit's VehicleControl: holds the car's drive state that the scripts read and
// write; no physics runs, so speed and RPM change only when a host sets them. Each method sets the
// fields its name says.
using System;
using UnityEngine;

public class VehicleControl : MonoBehaviour
{
	[Serializable]
	public class CarSetting
	{
		public float LimitForwardSpeed = 220f;
		public float stiffness = 1f;
		public Vector3 shiftCentre;
	}

	public CarSetting carSetting = new CarSetting();

	public bool activeControl = true;
	public float speed;
	public float motorRPM;
	public float steer;
	public float accelForward;
	public float accelBack;
	public bool isGasOn;
	public bool isShifting;
	public bool Backward;
	public bool reverseGearActive;
	public bool isLeftBlinkerOn;
	public bool isRightBlinkerOn;
	public bool headlightsOn;
	public bool upperBeam;
	public GameObject[] leftBlinker = new GameObject[0];

	public Rigidbody MyRigidbody
	{
		get { return GetComponent<Rigidbody>(); }
	}

	/// <summary>Throttle pedal: 0 released, up to 1 fully pressed.</summary>
	public void CarAccelForward(float amount)
	{
		accelForward = amount;
		isGasOn = amount > 0f;
	}

	/// <summary>Brake / reverse pedal: 0 released, down to -1 fully pressed.</summary>
	public void CarAccelBack(float amount)
	{
		accelBack = amount;
	}

	public void HeadlightsOn(bool on)
	{
		headlightsOn = on;
	}

	public void ToggleUpperDipper()
	{
		upperBeam = !upperBeam;
	}

	/// <summary>The kit re-reads its transmission settings here; the stand-in has none to read.</summary>
	public void UpdateManualDrive()
	{
	}
}

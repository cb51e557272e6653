// Stand-in for the RealisticEngineSound asset: holds the engine state the scripts feed it; no sound is made.
using UnityEngine;

public class RealisticEngineSound : MonoBehaviour
{
	public float maxRPMLimit = 7000f;
	public float carMaxSpeed;
	public float engineCurrentRPM;
	public float carCurrentSpeed;
	public bool isShifting;
	public bool enableReverseGear = true;
	public bool isReversing;
	public bool gasPedalPressing;
}

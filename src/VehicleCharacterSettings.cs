using UnityEngine;

/// <summary>
/// A car prefab's size settings for the garage camera: its bounds and aspect. The last car to wake
/// is VehicleCharacterSettings.instance.
/// </summary>
public class VehicleCharacterSettings : MonoBehaviour
{
	public static VehicleCharacterSettings instance;

	public Bounds vehicleBound;
	public float VehicleAspect = 1f;

	void Awake()
	{
		instance = this;
	}
}

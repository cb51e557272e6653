using UnityEngine;

/// <summary>
/// Marks a road-sign child; isTrafficSignal makes StopSign give the signal notice.
/// </summary>
public class OneWay : MonoBehaviour
{
	public bool isTrafficSignal;
}

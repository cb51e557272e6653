// Stand-in for the traffic system's TSTrafficSpawner: holds the spawn distance; no traffic is spawned.
using UnityEngine;

public class TSTrafficSpawner : MonoBehaviour
{
	public float MaxDistance;
}

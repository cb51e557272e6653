// Stand-in for the vehicle kit's Skidmarks: holds the mark width and the wheels it would mark; nothing is drawn.
using UnityEngine;

public class Skidmarks : MonoBehaviour
{
	public float markWidth;
	public WheelCollider[] _wheels;
}

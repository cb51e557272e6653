// Stand-in for the MouseOrbitImproved camera script: holds the garage turntable object that shown cars are put under.
using UnityEngine;

public class MouseOrbitImproved : MonoBehaviour
{
	public Transform garageBaseObject;
}

// Stand-in for the vehicle kit's CarCameras: the chase camera's state (instance, its Camera, views, waiting,
// headlights); nothing follows the car.
using UnityEngine;

public class CarCameras : MonoBehaviour
{
	public static CarCameras instance;

	public Camera cam;
	public bool overrideCam;
	public bool isWaiting;
	public bool headlightsOn;
	public bool backView;

	void Awake()
	{
		instance = this;
		if (cam == null)
			cam = GetComponent<Camera>();
	}

	public void BackCam()
	{
		backView = true;
	}

	public void NormalCam()
	{
		backView = false;
	}
}

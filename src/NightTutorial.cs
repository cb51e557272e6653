using UnityEngine;

/// <summary>
/// The night level's tutorial overlay, shown on the side of the current hand layout.
/// </summary>
public class NightTutorial : MonoBehaviour
{
	public GameObject LeftHandTutorial;
	public GameObject RightHandTutorial;

	void Start()
	{
		UpdateNightTutorial();
	}

	public void UpdateNightTutorial()
	{
		LeftHandTutorial.SetActive(RALVENIXGameConstants.CurrentDrivingType == DrivingType.LEFTHAND);
		RightHandTutorial.SetActive(RALVENIXGameConstants.CurrentDrivingType == DrivingType.RIGHTHAND);
	}
}

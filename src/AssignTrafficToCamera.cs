/*
 * Moves this object under the car camera rig at zero local offset. For levels numbered 3 or below
 * it deactivates itself in Awake instead, so Start never runs there.
 */
using GameFramework.GameObjects.Components;
using GameFramework.GameStructure;
using UnityEngine;

public class AssignTrafficToCamera : MonoBehaviour {
	private void Awake()
	{
		if (Singleton<GameManager>.Instance.Levels.Selected.Number <= 3)
		{
            gameObject.SetActive(false);
		}
    }
    // Use this for initialization
    void Start () {
		if (CarCameras.instance){
			transform.parent = CarCameras.instance.transform;
			transform.localPosition = Vector3.zero;
		}
	}

}

/*
 * Lowers the grip of GamePlayManager's myCar while a collider tagged Car is inside this trigger:
 * at skidSpeedLimit or above, stiffness becomes 0.5, and below it, or on exit, stiffness goes back
 * to the value saved on entry.
 */
using UnityEngine;

public class SkidSign : MonoBehaviour
{
	float ogStiffness;
	public int skidSpeedLimit = 20;

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Car")
		{

			ogStiffness = GamePlayManager.gameManager.myCar.carSetting.stiffness;
		}
	}
	void OnTriggerStay(Collider col)
	{
		if (col.gameObject.tag == "Car")
		{
			if (GamePlayManager.gameManager.myCar.speed < skidSpeedLimit)
			{
				GamePlayManager.gameManager.myCar.carSetting.stiffness = ogStiffness;
			}
			else
			{
				GamePlayManager.gameManager.myCar.carSetting.stiffness = 0.5f;

			}

		}
	}
	void OnTriggerExit(Collider col)
	{
		if (col.gameObject.tag == "Car")
		{
			GamePlayManager.gameManager.myCar.carSetting.stiffness = ogStiffness;
		}
	}
}

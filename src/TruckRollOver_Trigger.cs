using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TruckRollOver_Trigger : MonoBehaviour
{
	VehicleControl vCar;
	public int allowedSpeedLimit;
	public bool isRollingRight = true;
	/// <summary>
	/// -1 rolls the truck to its right, 1 to its left; set from isRollingRight when the trigger starts.
	/// </summary>
	float direction = 1;
	bool gameOverStarted;

	// Use this for initialization
	void Start()
	{
		direction = isRollingRight ? -1f : 1f;
		vCar = GamePlayManager.gameManager.myCar;
	}
	void OnTriggerStay(Collider col)
	{
		if (vCar == null)
		{
			vCar = GamePlayManager.gameManager.myCar;
			return;
		}
		if (col.gameObject.tag == "Car")
		{
			if (vCar.speed > allowedSpeedLimit)
			{
				Debug.Log("Rolling Over");
				// Raises and shifts the centre of mass each frame above allowedSpeedLimit, so the
				// tilt builds over time.
				vCar.carSetting.shiftCentre += (Vector3.up + Vector3.left * direction) * Time.deltaTime;

				Debug.Log("vehicle rolled" + Vector3.Dot(-vCar.transform.right * direction, Vector3.down) + "");
			}


			// Once the car's side faces mostly down, past a dot of 0.85, game over starts, once.
			if (!gameOverStarted && Vector3.Dot(-vCar.transform.right * direction, Vector3.down) > .85f)
			{
				gameOverStarted = true;
				StartCoroutine(GameOver());

			}
	
		}
		
	}

	private void OnDrawGizmos()
	{
		direction = isRollingRight ? -1f : 1f;


		Gizmos.color = Color.magenta;
		Gizmos.DrawSphere(transform.position + transform.right * -direction * 10f, 0.5f);
		Gizmos.DrawRay(transform.position, transform.right * -direction * 10f);
		Gizmos.DrawRay(transform.position, transform.forward * 10f);
	}
	IEnumerator GameOver()
    {
		// The one second wait lets the roll play out before the scene loads.
		yield return new WaitForSeconds(1);
		RALVENIXGameConstants.Level_win_lose = false;
		GamePlayManager.gameManager.currentGameState = GamePlayManager.AllGameStates.GAMELOSE;
		SceneManager.LoadScene("GameOver");
	}
	
}

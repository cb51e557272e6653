/*
 * Menu handlers that start a game mode. Each of Parking, Racing and TimeTrial first loads the
 * "Loading" scene additively, then loads that mode's scene by name. Both calls use the obsolete
 * Application level API, with the obsolete warning switched off around each call. Settings does
 * nothing yet.
 */
using UnityEngine;

public class Chapters : MonoBehaviour {


	void Start ()
	{
		
	}
	
	void Update ()
	{
	
	}
	public void Parking (){
		#pragma warning disable CS0618 // Type or member is obsolete
		Application.LoadLevelAdditive("Loading");
		#pragma warning restore CS0618 // Type or member is obsolete
		#pragma warning disable CS0618 // Type or member is obsolete
		Application.LoadLevel ("Parking Levels");
		#pragma warning restore CS0618 // Type or member is obsolete

	}

	public void Racing(){
		#pragma warning disable CS0618 // Type or member is obsolete
		Application.LoadLevelAdditive("Loading");
		#pragma warning restore CS0618 // Type or member is obsolete
		#pragma warning disable CS0618 // Type or member is obsolete
		Application.LoadLevel ("Racing Levels");
		#pragma warning restore CS0618 // Type or member is obsolete

	}

	public void TimeTrial(){
		#pragma warning disable CS0618 // Type or member is obsolete
		Application.LoadLevelAdditive("Loading");
		#pragma warning restore CS0618 // Type or member is obsolete
		#pragma warning disable CS0618 // Type or member is obsolete
		Application.LoadLevel ("Time Trial");
		#pragma warning restore CS0618 // Type or member is obsolete

	}

	public void Settings(){

	}
}

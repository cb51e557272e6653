/*
 * Holds an AudioSource field; Start does nothing.
 */
using UnityEngine;

public class ControlMusic : MonoBehaviour
{
	AudioSource myAudio;
	void Start ()
	{
		
	}
}

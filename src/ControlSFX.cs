/*
 * Declares only an AudioSource array field, with no behavior.
 */
using UnityEngine;

public class ControlSFX : MonoBehaviour {
	AudioSource[] myAudio;
}

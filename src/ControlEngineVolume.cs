/*
 * Sets every AudioSource on this object to the stored engine volume, on Awake and whenever
 * UpdateVolume is called.
 */
using UnityEngine;

public class ControlEngineVolume : MonoBehaviour {
	AudioSource[] myAudio;
	void Awake(){
		UpdateVolume ();
	}
	public void UpdateVolume(){
		myAudio = this.GetComponents<AudioSource> ();
		if (myAudio.Length > 0) {
			for (int i = 0; i < myAudio.Length; i++) {
				myAudio [i].volume = RALVENIXGameConstants.EngineVolume;
			}
		}
	}
	
}

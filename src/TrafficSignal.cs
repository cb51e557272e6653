using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrafficSignal : MonoBehaviour
{
    Animator signalAnim;
	public float RedLightTime;
	public float GreenLightTime;
	public float YellowLightTime;
    void Awake ()
    {
        signalAnim = this.GetComponent<Animator>();
    }
    /// <summary>
    /// Runs one red, yellow, green cycle and ends on red; calling it again starts an overlapping
    /// cycle.
    /// </summary>
    public void StartSignal ()
    {
        StartCoroutine(PlaySignal());
    }
    /// <summary>
    /// Each wait comes before its trigger, so the light starts on whatever state the animator
    /// already shows.
    /// </summary>
    IEnumerator PlaySignal ()
    {
        //wait for red light
        yield return new WaitForSeconds(RedLightTime);
        //Activate yellow light animation
        signalAnim.SetTrigger ("Yellow");
		//wait for yellow light
		yield return new WaitForSeconds(YellowLightTime);
		//Activate green light animation
		signalAnim.SetTrigger ("Green");
		//wait for green light
		yield return new WaitForSeconds(GreenLightTime);
		//Activate red light animation
		signalAnim.SetTrigger ("Red");
    }
}

/*
 * Streams the city and road-sign scenes in and out around the player's car, driven by trigger
 * volumes whose flags are set per instance. On start it loads the tunnel scene additively unless
 * an object named "HS_Tunnel_Part" already exists. When a car enters, a fade trigger saves the
 * car's and camera's transforms and the car's velocity into GameConstants and then loads "cityday"
 * plus scene index 140. Other triggers start additive loads through coroutines, or schedule
 * unloads two seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.InputLite.Actions;
using UnityEngine.UI;

public class SeamlessLevelManager : MonoBehaviour
{
    public bool createCity;
    public bool createRoadSigns;
    public bool destroyCity;
    public bool destroyRoadSigns;
    public bool isFade;


    // Use this for initialization
    void Start()
    {
        
        if (GameObject.Find("HS_Tunnel_Part") == null)
        {
            Application.LoadLevelAdditiveAsync("HS_TunnelPart");
           
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag.Equals("Car"))
        {
            if (isFade)
            {
                print(FindObjectOfType<VehicleControl>().transform.position);
                GameConstants.constants.keepPlayerStats = true;
                // The car's collider sits two levels below the object whose transform and
                // Rigidbody are saved, so this needs that exact hierarchy depth.
                GameConstants.constants.playerPos = col.transform.parent.parent.position;
                GameConstants.constants.playerRot = col.transform.parent.parent.eulerAngles;
                GameConstants.constants.cameraPos = Camera.main.transform.position;
                GameConstants.constants.cameraRot = Camera.main.transform.eulerAngles;
                GameConstants.constants.playerVelocity = col.transform.parent.parent.GetComponent<Rigidbody>().velocity;
                
                Application.LoadLevel("cityday");
				// Adds scene index 140 on top of the city load, which is done first.
				Application.LoadLevelAdditive (140);
              
                // Returning here means a fade trigger never also runs its create or destroy flags.
                return;
            }
            if (createCity)
                StartCoroutine("LoadCity");
            if (createRoadSigns)
                StartCoroutine("LoadRoadSigns");

            if (destroyCity)
                Invoke("DestroyCity", 2f);
            if (destroyRoadSigns)
                Invoke("DestroyRoadSigns", 2f);



        }
    }

    void DestroyCity()
    {

        SceneManager.UnloadScene("cityday");
        // Clears any other pending DestroyCity calls, for example if the car entered the trigger
        // twice within two seconds.
        CancelInvoke("DestroyCity");
    }
        void DestroyRoadSigns()
        {

            SceneManager.UnloadScene("roadsigns");
            CancelInvoke("DestroyRoadSigns");
        }
    IEnumerator LoadCity()
    {
        if (GameObject.Find("City") == null)
        {
            Application.LoadLevelAdditiveAsync("cityday");

        }
        // The asynchronous load is not awaited; this short wait only gives the method its
        // coroutine shape.
        yield return new WaitForSeconds(0.01f);

    }

    IEnumerator LoadRoadSigns()
    {
        if (GameObject.Find("RoadSigns") == null)
        {
            Application.LoadLevelAdditiveAsync("roadsigns");
        }
        yield return new WaitForSeconds(0.01f);

    }
}

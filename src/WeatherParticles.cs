/*
 * Keeps a rain or snow emitter following the player's vehicle each frame, copying its x and z.
 * Rain sits 0.4 units below the vehicle and snow 5 units above it. Every listed emitter stops
 * emitting while this object is inside a Stop-tagged trigger and resumes on exit.
 */
using UnityEngine;

public class WeatherParticles : MonoBehaviour
{
    public enum particlesTypes
    {
        rain,
        snow
    }
    public particlesTypes myParticleType;

    Vector3 initialPos;

    float heightDiff;

    public Transform target;

    public ParticleEmitter[] myParticles;

    float rainHeight = -3.36f;

    // Use this for initialization
    void Start()
    {
        initialPos = transform.position;
        // Replaces any target set in the inspector with the first VehicleControl found, so one
        // must exist when Start runs.
        target = FindObjectOfType<VehicleControl>().transform;
        initialPos.y = transform.position.y - 0.4f;
    }

    // Update is called once per frame
    void Update()
    {
        heightDiff = initialPos.y - target.position.y; ;

        if (myParticleType == particlesTypes.rain)
        {
            transform.position = new Vector3(target.position.x, target.position.y - .4f, target.position.z);
        }
        else if (myParticleType == particlesTypes.snow)
        {
            transform.position = new Vector3(target.position.x, target.position.y + 5, target.position.z);
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Stop")
        {
            // Emission is switched back on in OnTriggerExit, so emitters stay off only between
            // entering and leaving a Stop trigger.
            for (int i = 0; i < myParticles.Length; i++)
            {
                myParticles[i].emit = false;
            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Stop")
        {
            for (int i = 0; i < myParticles.Length; i++)
            {
                myParticles[i].emit = true;
            }
        }
    }
}

/*
 * Accumulates distance driven across sessions: Start loads the saved DistanceDriven counter,
 * Update adds speed times frame time while the car is under active control, and OnDisable saves
 * the total and reports this session's share.
 */
using UnityEngine;
using GameFramework.GameObjects.Components;
using GameFramework.GameStructure;

public class DistanceCalculator : MonoBehaviour {
    float distanceDriven;
    float distanceAtStart;
    float timeinHours;
    // Use this for initialization
    void Start() {
        distanceAtStart = distanceDriven = Singleton<GameManager>.Instance.Player.GetCounter("DistanceDriven").FloatAmountSaved;
    }

    // Update is called once per frame
    void Update() {
        UpdateDistance();
    }

    void UpdateDistance() {

        if (GamePlayManager.gameManager && GamePlayManager.gameManager.myCar && GamePlayManager.gameManager.myCar.activeControl) {
            // Frame time in hours, so a per-hour speed gives distance; at 60 per hour over 0.5 s
            // this adds about 0.0083.
            timeinHours = Time.deltaTime / 3600.0f;
            distanceDriven += GamePlayManager.gameManager.myCar.speed * timeinHours;
        }
    }

    void OnDisable() {
        Singleton<GameManager>.Instance.Player.GetCounter("DistanceDriven").Set(distanceDriven);
        Singleton<GameManager>.Instance.Player.UpdatePlayerPrefs();
        // Session distance times 100, truncated to int: 0.237 becomes 23.
        GameEventsManager.instance.RegisterHourlyEvent(GameEventType.Distance, (int)((distanceDriven - distanceAtStart) * 100));
    }


}

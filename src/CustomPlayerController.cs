/*
 * Turns the player car's collisions into damage: each hit passes a chain of filters and two timed
 * gates, then lowers the shared GamePlayManager damage counter, shows localized warnings and can
 * set the game to lost. Start slows the car on early Academy levels and loads the two warning
 * texts that OnCollisionEnter later shows. Hitting a pedestrian or train zeroes the counter, so
 * the same pass ends the game. The O key moves the car to the current parking spot.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GameFramework;
using UnityEngine.UI;

using GameFramework.GameStructure;
using GameFramework.GameObjects.Components;
using GameFramework.Localisation;

public class CustomPlayerController : MonoBehaviour {
    private bool blinked;
    private Rigidbody myRigidbody;
    private string msg1;
    private string msg2;
    private VehicleControl myVehicle;

    /// <summary>
    /// Second gate, cleared only when a hit actually costs damage and reopened by Collide one
    /// second later through Invoke.
    /// </summary>
    private bool readyToCollide = true;
    private string[] texts = new string[]{"Careful! You’ll ruin the vehicle.", "Ouch! We could’ve gotten hurt."};
    /// <summary>
    /// First gate, cleared on every hit that passes the filters and reopened by CanTakeDamage after
    /// 0.7 s; Invoke finds both methods by name, so renaming them stops the gates from reopening.
    /// </summary>
    private bool canTakeDamage = true;

    /// <summary>
    /// Multiplier on LimitForwardSpeed for Academy levels 1 to 4; at 0.5 a limit of 100 becomes 50.
    /// </summary>
    [Tooltip("For first few levels")]
    public float SpeedReduction = 0.5f;

    /// <summary>
    /// With double damage on, this alternates between hits: a hit while true is absorbed and sets
    /// it false, and the next hit costs a point and sets it true again.
    /// </summary>
    [HideInInspector]
    public bool noDamage = true;


    void Start() {
        myVehicle = GetComponent<VehicleControl>();


        if (RALVENIXGameConstants.gameMode == GameMode.Academy) {
            if (Singleton<GameManager>.Instance.Levels.Selected.Number == 1 || Singleton<GameManager>.Instance.Levels.Selected.Number == 2 ||
                Singleton<GameManager>.Instance.Levels.Selected.Number == 3 || Singleton<GameManager>.Instance.Levels.Selected.Number == 4) {
                myVehicle.carSetting.LimitForwardSpeed = myVehicle.carSetting.LimitForwardSpeed * SpeedReduction;
            }
        }

        // Upper-cased once here; msg1 warns on earlier hits, msg2 when one point remains.
        msg1 = GlobalLocalisation.GetText("Damage.Text1").ToUpper();
        msg2 = GlobalLocalisation.GetText("Damage.Text2").ToUpper();
    }

    // Update is called once per frame
    void Update() {
        // Pressing O places the car at the current parking spot's position; rotation and velocity
        // are left as they are.
        if (Input.GetKeyDown(KeyCode.O)) {
            this.transform.position = GamePlayManager.gameManager.allParkings[GamePlayManager.gameManager.currentParkingNumber].transform.position;
        }
    }


    void OnTriggerEnter(Collider other) {
        blinked = true;
    }


    void OnCollisionEnter(Collision other) {
        if (other.collider.tag == "Street") {
            return;
        }
        // Academy levels 1 and 2 take no damage at all.
        if (RALVENIXGameConstants.gameMode == GameMode.Academy) {
            if (Singleton<GameManager>.Instance.Levels.Selected.Number == 1 || Singleton<GameManager>.Instance.Levels.Selected.Number == 2) {
                return;
            }
        }

        // Outside INGAME, such as after a loss, hits are ignored; with no manager this check
        // passes and the null check further down returns.
        if (GamePlayManager.gameManager != null && GamePlayManager.gameManager.currentGameState != GamePlayManager.AllGameStates.INGAME) {
            return;
        }

        if (GamePlayManager.gameManager != null) {
            GamePlayManager.gameManager.ignoredRule = false;
        }
        // A hit that passes this gate but finds readyToCollide false still closes the gate for 0.7
        // s without costing damage.
        if (canTakeDamage) {
            canTakeDamage = false;
            Invoke("CanTakeDamage", 0.7f);
            if (readyToCollide) {
                if (GamePlayManager.gameManager == null) {
                    return;
                }

                // Pedestrian and train hits zero the counter, so the decrement below takes it to
                // -1 and the game is lost unless revive is on; setting noDamage false keeps the
                // double-damage branch from absorbing the hit. When currentParkingNumber is above
                // 0 the car is stopped and turned to that spot's heading.
                if (other.gameObject.tag == "Pedestrian") {
                    GamePlayManager.gameManager.currentDamage = 0;
                    noDamage = false;
                    Debug.Log("Normal Pedestrain");
                    other.gameObject.SetActive(false);
                    RALVENIXGameConstants.gameOverByPedestrian = true;
                    if (GamePlayManager.gameManager.currentParkingNumber > 0) {
                        GetComponent<Rigidbody>().velocity = Vector3.zero;
                        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                        transform.eulerAngles = (GamePlayManager.gameManager.allParkings[GamePlayManager.gameManager.currentParkingNumber].transform.eulerAngles);
                    }
                }
                else if (other.gameObject.tag == "Pedestrian_mobile") {
                    GamePlayManager.gameManager.currentDamage = 0;
                    noDamage = false;
                    other.transform.parent.parent.gameObject.SetActive(false);
                    RALVENIXGameConstants.gameOverByPedestrian = true;
                    Debug.Log("Mobile Pedestrain");
                    if (GamePlayManager.gameManager.currentParkingNumber > 0) {
                        GetComponent<Rigidbody>().velocity = Vector3.zero;
                        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                        transform.eulerAngles = (GamePlayManager.gameManager.allParkings[GamePlayManager.gameManager.currentParkingNumber].transform.eulerAngles);
                    }
                }
                else if (other.gameObject.tag == "Trains") {
                    GamePlayManager.gameManager.currentDamage = 0;
                    noDamage = false;
                    other.transform.parent.parent.gameObject.SetActive(false);
                    RALVENIXGameConstants.gameOverByTrains = true;
                    Debug.Log("Trains hit");
                    if (GamePlayManager.gameManager.currentParkingNumber > 0) {
                        GetComponent<Rigidbody>().velocity = Vector3.zero;
                        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                        transform.eulerAngles = (GamePlayManager.gameManager.allParkings[GamePlayManager.gameManager.currentParkingNumber].transform.eulerAngles);
                    }
                }


                // Example with double damage on: noDamage starts true, so the first hit returns
                // here with no loss and the second lowers the counter; readyToCollide stays open
                // after an absorbed hit.
                if (noDamage && RALVENIXGameConstants.IsInGameDoubleDamageOn == 1) {
                    if (GamePlayManager.gameManager.currentDamage == 1) {
                        RALVENIXGameConstants.SelectedInstructorMood = "Stern";
                        UIManager.ui.ShowNotificationPanel(msg2);
                    }
                    noDamage = false;
                    return;
                }

                print("other Object Name " + other.gameObject.name);
                // currentDamage counts the remaining hits down toward zero, while citydamage
                // counts hits up.
                GamePlayManager.gameManager.currentDamage--;
                GameConstants.citydamage++;
                GamePlayManager.gameManager.notificationTime = 5;

                noDamage = true;

                // With maxDamage 5, the first counted hit leaves 4 and shows msg1; at 2 msg1 shows
                // again, and at 1 msg2.
                if (GamePlayManager.gameManager.currentDamage == GamePlayManager.gameManager.maxDamage - 1) {
                    RALVENIXGameConstants.SelectedInstructorMood = "Stern";
                    UIManager.ui.ShowNotificationPanel(msg1);
                }

                if (GamePlayManager.gameManager.currentDamage == 2) {
                    RALVENIXGameConstants.SelectedInstructorMood = "Stern";
                    UIManager.ui.ShowNotificationPanel(msg1);
                }
                else if (GamePlayManager.gameManager.currentDamage == 1) {
                    RALVENIXGameConstants.SelectedInstructorMood = "Stern";
                    UIManager.ui.ShowNotificationPanel(msg2);
                }
                UIManager.ui.UpdateDamage();

                GamePlayManager.gameManager.ignoredRule = false;
                // Reaching zero or below loses the game unless revive is on; GAMELOSE then makes
                // the INGAME check above drop later hits.
                if (GamePlayManager.gameManager.currentDamage <= 0 && !GameConstants.isReviveOn) {
                    GamePlayManager.gameManager.currentGameState = GamePlayManager.AllGameStates.GAMELOSE;
                    print("death from here");
                }
                readyToCollide = false;
                Invoke("Collide", 1.0f);
                if (other.gameObject.tag == "ai") {
                    GamePlayManager.gameManager.gotHitwithAi = true;
                }
            }
        }
    }

    void CanTakeDamage() {
        canTakeDamage = true;
    }

    void Collide() {
        readyToCollide = true;
    }
}

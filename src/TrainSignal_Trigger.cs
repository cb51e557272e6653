/*
 * Switches the red and green signal object groups on or off, each by an int flag where only 1
 * means on.
 */
using Object = UnityEngine.Object;
using UnityEngine;

public class TrainSignal_Trigger : MonoBehaviour
{
    public GameObject[] RedSignalObjects;
    public GameObject[] GreenSignalObjects;

    void EnableObject(Object target)
    {
        GameObject targetObject = (GameObject)target;
        targetObject.SetActive(true);
    }

    void DisableObject(Object target)
    {
        GameObject targetObject = (GameObject)target;
        targetObject.SetActive(false);
    }
    public void RedSignalOn(int isOn)
    {
        foreach (GameObject signalObject in RedSignalObjects)
        {
            // Any value but 1, such as 0 or 2, turns the objects off.
            signalObject.SetActive(isOn == 1 ? true : false);

        }
    }

    public void GreenSignalOn(int isOn)
    {
        foreach (GameObject signalObject in GreenSignalObjects)
        {
            signalObject.SetActive(isOn == 1?true:false);
        }
    }
}

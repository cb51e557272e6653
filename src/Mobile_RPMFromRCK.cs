/*
 * Feeds a root vehicle's RPM, speed, shifting, reverse and throttle state into a
 * RealisticEngineSound on the same object every frame. Start copies the RPM limit and top speed
 * once. Until the vehicle is found, Update retries the lookup each frame and copies those limits
 * when it succeeds.
 */
using UnityEngine;

public class Mobile_RPMFromRCK : MonoBehaviour
{
    VehicleControl mycar;
    RealisticEngineSound res_mob;
    GameObject car;
    public float MaxRPMLimit = 7000;

    void Start()
    {
        // The vehicle is looked up on the hierarchy's root object, not on this object.
        car = transform.root.gameObject;
        mycar = car.GetComponent<VehicleControl>();
        res_mob = gameObject.GetComponent<RealisticEngineSound>();
        // When either component is missing, the sound's RPM limit and top speed are left unset here;
        // Update sets them once it finds the vehicle.
        if ((res_mob == null) || (mycar == null))
        {
            return;
        }
        res_mob.maxRPMLimit = MaxRPMLimit;
        res_mob.carMaxSpeed = mycar.carSetting.LimitForwardSpeed;


    }

    // Update is called once per frame
    void Update()
    {
        if (mycar != null)
        {
            res_mob.engineCurrentRPM = mycar.motorRPM;
            res_mob.carCurrentSpeed = mycar.speed;
            res_mob.isShifting = mycar.isShifting;
            // Reverse state is only updated when the sound has reverse gear enabled; otherwise it
            // keeps its last value.
            if (res_mob.enableReverseGear) //If reverse enabled
            {
                if (mycar.Backward)
                {
                    res_mob.isReversing = true;
                }
                else
                {
                    res_mob.isReversing = false;
                }
            }

            // Throttle counts as pressed only while gas is on and no gear shift is in progress.
            if (mycar.isGasOn)
            {
                if (mycar.isShifting)
                {
                    res_mob.gasPedalPressing = false;
                }
                else
                {
                    res_mob.gasPedalPressing = true;
                }
            }
            if (!mycar.isGasOn)
            {
                res_mob.gasPedalPressing = false;
            }


        }
        else
        {
            mycar = car.GetComponent<VehicleControl>();
            if (mycar != null)
            {
                res_mob.maxRPMLimit = MaxRPMLimit;
                res_mob.carMaxSpeed = mycar.carSetting.LimitForwardSpeed;
            }
        }
    }

}

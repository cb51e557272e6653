using UnityEngine;

public class FreeGiftBlip : MonoBehaviour {

    GameObject blip;

    void Awake()
    {
        blip = gameObject;
    }

    void OnEnable()
    {
        blip = gameObject;
        // Checked twice a second while enabled and cancelled when disabled. Hiding this object
        // disables it too, so the check stops.
        InvokeRepeating("UpdateBlip", 0.1f, 0.5f);
    }

    void OnDisable()
    {
        CancelInvoke("UpdateBlip");
    }

    void UpdateBlip()
    {
        if (RewardSystem.instance)
        {
            RewardSystem.instance.CheckifRewardsAvailable();
            blip.SetActive(RewardSystem.instance.isRewardAvailable || RewardSystem.instance.isRewardAvailablebyVideo);
        }
    }
}

using UnityEngine;

public class FreeGiftBlip : MonoBehaviour {

    GameObject blip;

    void Awake()
    {
        blip = transform.GetChild(0).gameObject;
    }

    void OnEnable()
    {
        blip = transform.GetChild(0).gameObject;
        // Checked twice a second while enabled and cancelled when disabled. The blip shown or
        // hidden is the first child, so this object stays enabled and the check goes on.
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

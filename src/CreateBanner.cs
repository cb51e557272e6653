/*
 * On start, creates a top-centre MoPub banner unless the remove-ads pack is marked purchased,
 * choosing the phone or tablet ad unit ID from the device size.
 */
using UnityEngine;
using GameFramework.GameStructure;
using GameFramework.GameObjects.Components;

public class CreateBanner : MonoBehaviour {
	
	void Start () {
        if (!G2WIAPHelper.instance.Store_IAPPacks[(int)IAP_StorePacks.REMOVE_ADS].IsPurchased)
        {
            MoPubAndroid.CreateBanner(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubBannerPhoneID : RALVENIXGameConstants.mopubBannerTabID, MoPubBase.AdPosition.TopCenter);
            Debug.Log("Banner Create");
        }
	}

}

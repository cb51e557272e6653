/*
 * Drives a shop button for one in-app purchase pack. Awake fetches the pack from G2WIAPHelper by
 * its store-pack enum. Start fills in the price and name. UpdateButtonStatus reflects the purchase
 * state and runs again whenever the pack raises OnUnlock. A click sends Firebase analytics and
 * then starts a consumable or non-consumable purchase through the purchase plugin. The plugin's
 * callback logs the outcome; on success it marks the pack as purchased and, for consumables,
 * credits the purchased coin balance.
 */
using System;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using GameFramework.Localisation;

//This script must be applied to both Shop's Temple and Store's Item UI buttons

public class IAPButton : MonoBehaviour
{
    /// <summary>
    /// Invoked at the start of every status refresh that has a pack, before the labels and
    /// interactability change.
    /// </summary>
    public UnityEvent OnIAPButtonUpdate;

    /// <summary>
    /// Found among the children in Awake; every later method expects it to exist.
    /// </summary>
    protected Button _button;
    public Text _IAPValue;
    public Text _buttonText;

    public Text _DisplayText;

    /// <summary>
    /// Stays null when G2WIAPHelper has no instance at Awake, and then Start and UpdateButtonStatus
    /// return early.
    /// </summary>
    protected IAPPack _currIAPpack;
    public IAP_StorePacks _storePack;

    /// <summary>
    /// Sent as the "source" parameter of both the iap_get and iap_buy events.
    /// </summary>
    public string SourceForGA;

    public bool _hideButtonOnPurchase = false;
    /// <summary>
    /// Unity calls Awake before OnEnable, so the pack is already known when OnEnable subscribes to
    /// its OnUnlock event.
    /// </summary>
    public virtual void Awake()
    {
        _button = GetComponentInChildren<Button>();
        if (G2WIAPHelper.instance)
            _currIAPpack = G2WIAPHelper.instance.GetIAPPack(_storePack);
    }

    public IAPPack Get_IAPPack()
    {
        return _currIAPpack;
    }

    public virtual void Start()
    {
        if (_currIAPpack == null)
            return;

        if (_IAPValue)
        {
            _IAPValue.text = _currIAPpack.IAPValue;
        }
        if (_DisplayText)
        { 
            // The display name is upper-cased; the price text is shown as the pack supplies it.
            _DisplayText.text = _currIAPpack._IAPDisplayName.ToUpper();
        }

        UpdateButtonStatus();
    }

    public virtual void UpdateButtonStatus()
    {
        if (_currIAPpack == null)
            return;

        OnIAPButtonUpdate.Invoke();

        // Only non-consumables show the localised "IAP.Purchased" label and become unclickable; a
        // consumable always stays clickable whatever its IsPurchased value.
        if (_currIAPpack.IsPurchased && !_currIAPpack._isConsumable)
        {
            Debug.Log("Update button " + _currIAPpack.IAPName);
            if (_IAPValue)
                _IAPValue.text = GlobalLocalisation.GetText("IAP.Purchased");

            if (_buttonText)
                _buttonText.text = GlobalLocalisation.GetText("IAP.Purchased");
            _button.interactable = false;

            // Hides the button's own GameObject, which may differ from this component's object,
            // because the button was found among the children.
            if (_hideButtonOnPurchase)
                _button.gameObject.SetActive(false);
        }
        else
        {
            _button.interactable = true;
            if (_IAPValue)
            {
                _IAPValue.text = _currIAPpack.IAPValue;
            }
        }
    }

    void OnEnable()
    {
        // Clearing the listeners first keeps one BuyIAPPack listener per enable. OnDisable removes
        // both subscriptions again.
        _button.onClick.RemoveAllListeners();
        _button.onClick.AddListener(BuyIAPPack);
        if (_currIAPpack != null)
        {
            _currIAPpack.OnUnlock.AddListener(UpdateButtonStatus);
        }

        UpdateButtonStatus();
    }

    protected void BuyIAPPack()
    {
        // Upsell analytics are logged only on the interim screen when no shop menu exists, before
        // the purchase starts.
        if (RALVENIXGameConstants.CurrentScene == "InterimScreen" && ShopMenu.instance == null) //For UpSell
        {
            RALVENIXFirebaseHelper.LogFireBaseEvent("interim_screen_upsell_popup_left", "chapter_name", RALVENIXGameConstants.gameModePlayed.ToString().ToLower());
            // chapter_played is the lower-cased difficulty for Academy, "extreme" for Extreme and
            // "day" for every other mode; the same rule repeats in every event below.
            if (RALVENIXGameConstants.gameModePlayed == GameMode.Academy)
                RALVENIXFirebaseHelper.LogFireBaseEvent("interim_screen_upsell_popup_left", "chapter_played",
                    RALVENIXGameConstants.difficultyPlayed.ToString().ToLower());
            else if (RALVENIXGameConstants.gameModePlayed == GameMode.Extreme)
                RALVENIXFirebaseHelper.LogFireBaseEvent("interim_screen_upsell_popup_left", "chapter_played",
                    "extreme");
            else
                RALVENIXFirebaseHelper.LogFireBaseEvent("interim_screen_upsell_popup_left", "chapter_played",
                    "day");
            RALVENIXFirebaseHelper.LogFireBaseEvent("interim_screen_upsell_popup_left", "current_level_played",
                RALVENIXGameConstants.LastPlayedLevelNo);
            RALVENIXFirebaseHelper.LogFireBaseEvent("interim_screen_upsell_popup_left", "interim_popup_shown_left",
                _currIAPpack.IAPName);
            RALVENIXFirebaseHelper.LogFireBaseEvent("interim_screen_upsell_popup_left", "action", "tap", true);
        }
        // The pack's consumable flag selects the purchase path; this dereference needs a pack
        // found in Awake.
        if (_currIAPpack._isConsumable)
            BuyIAP_consumable();
        else
            BuyIAP_NonConsumable();
    }

    void OnDisable()
    {
        _button.onClick.RemoveAllListeners();
        if (_currIAPpack != null)
        {
            _currIAPpack.OnUnlock.RemoveListener(UpdateButtonStatus);
        }
    }

    public bool isPackPurchased()
    {
        // Needs a non-null pack; unlike Start it has no null check.
        return _currIAPpack.IsPurchased;
    }

    void BuyIAP_consumable()
    {

        // When offline, no event is logged and only an alert is shown.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get", "iap_name",
                _currIAPpack.IAPName.ToLower());
            RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.SessionCounter);
            RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get", "days_since_install",
                DateMaster.instance.returnDays().ToString());
            RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get", "chapter_name", RALVENIXGameConstants.gameModePlayed.ToString().ToLower());
            if (RALVENIXGameConstants.gameModePlayed == GameMode.Academy)
                RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get", "chapter_played",
                    RALVENIXGameConstants.difficultyPlayed.ToString().ToLower());
            else if (RALVENIXGameConstants.gameModePlayed == GameMode.Extreme)
                RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get", "chapter_played",
                    "extreme");
            else
                RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get", "chapter_played",
                    "day");
            RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get", "current_level_played",
                RALVENIXGameConstants.LastPlayedLevelNo);
            RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCounter);
            RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get", "source", SourceForGA);
            RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get", "iap_price", _currIAPpack.IAPValue.ToString());
            // Shop placement is logged only while a shop menu exists. position_no is one-based: a
            // button whose parent is the third child (index 2) reports 3.
            if (ShopMenu.instance)
            {
                RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get", "store_type",
                    ((StorePreference)ShopMenu.instance.shopIndex).ToString().ToLower());
                RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get", "position_no",
                    (this.transform.parent.GetSiblingIndex() + 1));
            }

            // The final call of each event passes an extra true, which the earlier calls leave
            // out.
            RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get", "product_id", _currIAPpack._productID.ToString(), true);
            // The lambda runs later, when the plugin reports the result, and reads the pack and
            // transform at that time.
            IAP.purchaseConsumableProduct(_currIAPpack._productID, (didSucceed, error) => {
                Debug.Log("Purchasing: " + _currIAPpack._productID);
                // With the two error tests combined, any failure lands here whatever the error
                // text, so only a reported success reaches the grant below.
                if (!didSucceed && (error != string.Empty || string.IsNullOrEmpty(error)))
                {
                    Debug.Log("Purchase Error: " + error);
                }
                else
                {
                    // Counts purchases in this run and mirrors the count to a Firebase user
                    // property.
                    RALVENIXGameConstants.fb_bought_iap++;
                    RALVENIXFirebaseHelper.UserProperty("bought_iap", RALVENIXGameConstants.fb_bought_iap.ToString());
                    RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy", "iap_name",
                _currIAPpack.IAPName.ToLower());
                    RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.SessionCounter);
                    RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy", "days_since_install",
                        DateMaster.instance.returnDays().ToString());
                    RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy", "chapter_name", RALVENIXGameConstants.gameModePlayed.ToString().ToLower());
                    if (RALVENIXGameConstants.gameModePlayed == GameMode.Academy)
                        RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy", "chapter_played",
                            RALVENIXGameConstants.difficultyPlayed.ToString().ToLower());
                    else if (RALVENIXGameConstants.gameModePlayed == GameMode.Extreme)
                        RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy", "chapter_played",
                            "extreme");
                    else
                        RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy", "chapter_played",
                            "day");
                    RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy", "current_level_played",
                        RALVENIXGameConstants.LastPlayedLevelNo);
                    RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCounter);
                    RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy", "source", SourceForGA);
                    RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy", "iap_price", _currIAPpack.IAPValue.ToString());
                    // On the buy side, shop placement depends on the scene name rather than on
                    // ShopMenu.instance as in iap_get.
                    if (RALVENIXGameConstants.CurrentScene=="Shop_Menu")
                    {
                        RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy", "position_no",
                            (this.transform.parent.GetSiblingIndex() + 1));
                        RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy", "store_type",
                            ((StorePreference)ShopMenu.instance.shopIndex).ToString().ToLower());
                    }

                    RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy", "product_id", _currIAPpack._productID.ToString(), true);

                    Debug.Log("Purchase Succeed");

                    // Setting this does not disable the button, because UpdateButtonStatus ignores
                    // IsPurchased for consumables.
                    _currIAPpack.IsPurchased = true;

                    // Adds the pack's reward to the stored purchased-coin balance: a balance of
                    // 500 and a reward of 1000 store 1500.
                    P31Prefs.setInt(RALVENIXGameConstants.KEY_COINSBALANCEPURCHASED,
                        ScoreManager.GetCoinBalancePurchased() + _currIAPpack.RewardValue);
                    PlayerPrefs.Save();
                }
                
            });
        }
        else
        {
            EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.",
                "OK");
        }
    }

    void BuyIAP_NonConsumable()
    {
        // An owned non-consumable is never bought again, so a click after purchase does nothing.
        if (_currIAPpack.IsPurchased)
            return;

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get", "iap_name",
                _currIAPpack.IAPName.ToLower());
            RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.SessionCounter);
            RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get", "days_since_install",
                DateMaster.instance.returnDays().ToString());
            RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get", "chapter_name", RALVENIXGameConstants.gameModePlayed.ToString().ToLower());
            if (RALVENIXGameConstants.gameModePlayed == GameMode.Academy)
                RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get", "chapter_played",
                    RALVENIXGameConstants.difficultyPlayed.ToString().ToLower());
            else if (RALVENIXGameConstants.gameModePlayed == GameMode.Extreme)
                RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get", "chapter_played",
                    "extreme");
            else
                RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get", "chapter_played",
                    "day");
            RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get", "current_level_played",
                RALVENIXGameConstants.LastPlayedLevelNo);
            RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCounter);
            RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get", "source", SourceForGA);
            RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get", "iap_price", _currIAPpack.IAPValue.ToString());
            if (ShopMenu.instance)
            {
                RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get", "store_type",
                    ((StorePreference)ShopMenu.instance.shopIndex).ToString().ToLower());
                RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get", "position_no",
                    (this.transform.parent.GetSiblingIndex() + 1));
            }
            RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get", "product_id", _currIAPpack._productID.ToString(), true);
            // Same analytics as the consumable path, but success only marks the pack as purchased
            // and grants no coins.
            IAP.purchaseNonconsumableProduct(_currIAPpack._productID, (didSucceed, error) => {
                Debug.Log("Purchasing: " + _currIAPpack._productID);
                if (!didSucceed && (error != string.Empty || string.IsNullOrEmpty(error)))
                {
                    Debug.Log("Purchase Error: " + error);
                }
                else
                {
                    RALVENIXGameConstants.fb_bought_iap++;
                    RALVENIXFirebaseHelper.UserProperty("bought_iap", RALVENIXGameConstants.fb_bought_iap.ToString());
                    RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy", "iap_name",
                   _currIAPpack.IAPName.ToLower());
                    RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.SessionCounter);
                    RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy", "days_since_install",
                        DateMaster.instance.returnDays().ToString());
                    RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy", "chapter_name", RALVENIXGameConstants.gameModePlayed.ToString().ToLower());
                    if (RALVENIXGameConstants.gameModePlayed == GameMode.Academy)
                        RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy", "chapter_played",
                            RALVENIXGameConstants.difficultyPlayed.ToString().ToLower());
                    else if (RALVENIXGameConstants.gameModePlayed == GameMode.Extreme)
                        RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy", "chapter_played",
                            "extreme");
                    else
                        RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy", "chapter_played",
                            "day");
                    RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy", "current_level_played",
                        RALVENIXGameConstants.LastPlayedLevelNo);
                    RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCounter);
                    RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy", "source", SourceForGA);
                    RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy", "iap_price", _currIAPpack.IAPValue.ToString());
                    if (RALVENIXGameConstants.CurrentScene == "Shop_Menu")
                    {
                        RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy", "position_no",
                            (this.transform.parent.GetSiblingIndex() + 1));
                        RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy", "store_type",
                            ((StorePreference)ShopMenu.instance.shopIndex).ToString().ToLower());

                    }

                    RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy", "product_id", _currIAPpack._productID.ToString(), true);
                    Debug.Log("Purchase Succeed");

                    _currIAPpack.IsPurchased = true;                    
                }
                
            });
        }
        else
        {
            EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.",
                "OK");
        }
    }
}

/*
 * Keeps one persistent in-app purchase manager that loads pack definitions from a JSON config,
 * asks the store for live prices, starts purchases and restores owned items. LoadIAPConfigFile
 * must run before LoadIAPData or UpdateIAPData, which fill Store_IAPPacks and Category_IAPPacks,
 * and those lists must be filled before QueryProducts builds its product-id list from them. A
 * purchase goes through BuyIAPPack to the consumable or non-consumable path. That path logs an
 * iap_get analytics event, and on store success it logs iap_buy and sets IsPurchased, whose setter
 * fires the pack's events that hand out the content. When billing is reported as supported,
 * RestorePurchases runs and marks owned non-consumables and IAP cars as unlocked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

/// <summary>
/// Scene-persistent singleton whose static instance is what the lookup and restore methods read, so
/// the lists of the first created copy are the ones used.
/// </summary>
public class G2WIAPHelper : MonoBehaviour {

	/// <summary>
	/// Set by the first Awake; later copies destroy themselves before they can replace it.
	/// </summary>
	public static G2WIAPHelper instance;


	/// <summary>
	/// Packs whose config entry has no VehicleCategory key; the first one is also the fallback that
	/// GetIAPPack returns when nothing matches.
	/// </summary>
	public List<IAPPack> Store_IAPPacks;
	public List<IAPCategoryPack> Category_IAPPacks;
    /// <summary>
    /// Decoded config, null until LoadIAPConfigFile runs; LoadIAPData and UpdateIAPData index into
    /// it without checks.
    /// </summary>
    private Hashtable IAPConfigJson;
    public TextAsset IAPConfig;

	void Awake()
	{
		// A second helper, such as one created when the scene that holds it is loaded again,
		// destroys its own GameObject, so the kept instance and its lists survive.
		if (instance != null)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// Looks up a pack by store product id; an unknown id falls back to the first store pack, and
	/// an empty list makes that fallback throw ArgumentOutOfRangeException.
	/// </summary>
	public IAPPack GetIAPPack(string productId)
	{
		if (!instance.Store_IAPPacks.Exists(x => x._productID == productId.ToString()))
			return instance.Store_IAPPacks[0];
		else
			return instance.Store_IAPPacks.Find(x => x._productID == productId.ToString());
	}

	/// <summary>
	/// Matches the enum name against IAPName, which the JSON constructor upper-cases with spaces
	/// turned into underscores, so a config name "coin pack" would match a member named COIN_PACK.
	/// </summary>
	public IAPPack GetIAPPack(IAP_StorePacks _packToPurchase)
	{
		if (!instance.Store_IAPPacks.Exists(x => x.IAPName == _packToPurchase.ToString()))
			return instance.Store_IAPPacks[0];
		else
			return instance.Store_IAPPacks.Find(x => x.IAPName == _packToPurchase.ToString());
	}

	/// <summary>
	/// Category packs take their IAPName from the VehicleCategory name, so the enum's ToString
	/// matches directly; unmatched values fall back to the first category pack.
	/// </summary>
	public IAPCategoryPack GetIAPPack(VehicleCategory _packToPurchase)
	{
		if (!instance.Category_IAPPacks.Exists(x => x.IAPName == _packToPurchase.ToString()))
			return instance.Category_IAPPacks[0];
		else
			return instance.Category_IAPPacks.Find(x => x.IAPName == _packToPurchase.ToString());
	}

	/// <summary>
	/// _isConsumable is true only for packs whose config entry carried a RewardValue, so that key
	/// decides which purchase path runs.
	/// </summary>
	public void BuyIAPPack(IAPPack _packToPurchase, string SourceForGA = "store")
	{
		if (_packToPurchase._isConsumable)
			BuyIAP_consumable(_packToPurchase, SourceForGA);
		else
			BuyIAP_NonConsumable(_packToPurchase, SourceForGA);
	}

	/// <summary>
	/// Consumables can be bought repeatedly: there is no IsPurchased check, and each success sets
	/// IsPurchased again, so OnPurchase listeners run every time with RewardValue.
	/// </summary>
	private void BuyIAP_consumable(IAPPack _currIAPpack, string SourceForGA = "store")
	{
		// When offline, nothing is logged and an alert is shown instead of starting the purchase.
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			// load time analytics 
			RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get",
				"iap_name", _currIAPpack.IAPName.ToLower());
			RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get",
				"session", RALVENIXGameConstants.SessionCounter);
			RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get",
				"days_since_install", DateMaster.instance.returnDays().ToString());
			RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get",
				"chapter_name", RALVENIXGameConstants.gameModePlayed.ToString().ToLower());
				
			// chapter_played is the lower-cased difficulty in Academy mode, "extreme" in Extreme
			// mode and "day" for every other mode.
			if(RALVENIXGameConstants.gameModePlayed == GameMode.Academy)
				RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get", 
					"chapter_played",
                    RALVENIXGameConstants.difficultyPlayed.ToString().ToLower());
			else if(RALVENIXGameConstants.gameModePlayed == GameMode.Extreme)
				RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get", 
					"chapter_played",
					"extreme");
			else
				RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get", 
					"chapter_played",
					"day");
			
			RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get",
				"current_level_played",
				RALVENIXGameConstants.LastPlayedLevelNo);
			RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get",
				"gameplays", RALVENIXGameConstants.GamePlayCounter);

			RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get",
				"source", SourceForGA);
			RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get",
				"iap_price", _currIAPpack.IAPValue.ToString());
			
			// Store fields are sent only while a ShopMenu instance exists; the non-consumable path
			// checks the scene name instead.
			if(ShopMenu.instance)
            {
				RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get",
					"store_type", ((StorePreference)ShopMenu.instance.shopIndex).ToString().ToLower());
				// position_no is the sibling index of this helper's parent plus one, so index 2
				// gives 3; it is 0 when the helper has no parent.
				RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get",
					"position_no", transform.parent ? transform.parent.GetSiblingIndex() + 1 : 0);
			}

			// Logged after every other iap_get parameter, and it is the only call that passes true
			// as its extra argument.
			RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get",
				"product_id", _currIAPpack._productID.ToString(), true);
            // load time analytics 
            Prime31.IAP.purchaseConsumableProduct(_currIAPpack._productID,
			(didSucceed, error) =>
			{
				// Runs when the store reports back; the pack, the source and the transform are
				// captured from the call that started the purchase.
				Debug.Log("Purchasing: " + _currIAPpack._productID);
				if (!didSucceed)
				{
					// Failures are only logged; no alert, reward or analytics event follows.
					Debug.Log("Purchase Error: " + error);
				}
				else
				{
					// RALVENIXFirebase_Analytics
                    RALVENIXGameConstants.fb_bought_iap++;
                    // The running count of bought IAPs is incremented first and then pushed as the
                    // bought_iap user property.
                    RALVENIXFirebaseHelper.UserProperty("bought_iap",
						RALVENIXGameConstants.fb_bought_iap.ToString());

                    RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy",
						"iap_name", _currIAPpack.IAPName.ToLower());
					RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy",
						"session", RALVENIXGameConstants.SessionCounter);
					RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy",
						"days_since_install", DateMaster.instance.returnDays().ToString());
					RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy",
						"chapter_name", RALVENIXGameConstants.gameModePlayed.ToString().ToLower());
						
					if(RALVENIXGameConstants.gameModePlayed == GameMode.Academy)
						RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy", 
							"chapter_played",
							RALVENIXGameConstants.difficultyPlayed.ToString().ToLower());
					else if(RALVENIXGameConstants.gameModePlayed == GameMode.Extreme)
						RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy", 
							"chapter_played",
							"extreme");
					else
						RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy", 
							"chapter_played",
							"day");
					
					RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy",
						"current_level_played",
						RALVENIXGameConstants.LastPlayedLevelNo);
					RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy",
						"gameplays", RALVENIXGameConstants.GamePlayCounter);
					
					RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy",
						"source", SourceForGA);
					RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy",
						"iap_price", _currIAPpack.IAPValue.ToString());
					// These are the same shop-only fields as at purchase start, logged in the
					// opposite order.
					if(ShopMenu.instance)
					{
						RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy",
							"position_no", transform.parent ? transform.parent.GetSiblingIndex() + 1 : 0);
						RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy",
							"store_type", ((StorePreference)ShopMenu.instance.shopIndex).ToString().ToLower());
					}
					RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy",
						"product_id", _currIAPpack._productID.ToString(), true);
					// RALVENIXFirebase_Analytics
					Debug.Log("Purchase Succeed");
					// Setting IsPurchased persists the flag and invokes OnPurchase with
					// RewardValue, which is how listeners wired to the pack receive the reward;
					// because it comes after the analytics calls, a throwing listener cannot stop
					// them.
					_currIAPpack.IsPurchased = true;

				}
			});
		}
		else
			Prime31.EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
		
	}


	/// <summary>
	/// A non-consumable already marked purchased in prefs returns here without logging, showing an
	/// alert or contacting the store.
	/// </summary>
	private void BuyIAP_NonConsumable(IAPPack _currIAPpack, string SourceForGA = "store")
	{
		if (!_currIAPpack.IsPurchased)
		{
			if (Application.internetReachability != NetworkReachability.NotReachable)
			{
				// load time analytics 
				RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get",
					"iap_name", _currIAPpack.IAPName.ToLower());
				RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get",
					"session", RALVENIXGameConstants.SessionCounter);
				RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get",
					"days_since_install", DateMaster.instance.returnDays().ToString());
				RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get",
					"chapter_name", RALVENIXGameConstants.gameModePlayed.ToString().ToLower());
					
				if(RALVENIXGameConstants.gameModePlayed == GameMode.Academy)
					RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get", 
						"chapter_played",
                            RALVENIXGameConstants.difficultyPlayed.ToString().ToLower());
				else if(RALVENIXGameConstants.gameModePlayed == GameMode.Extreme)
					RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get", 
						"chapter_played",
						"extreme");
				else
					RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get", 
						"chapter_played",
						"day");
				
				RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get",
					"current_level_played",
					RALVENIXGameConstants.LastPlayedLevelNo);
				RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get",
					"gameplays", RALVENIXGameConstants.GamePlayCounter);

				RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get",
					"source", SourceForGA);
				RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get",
					"iap_price", _currIAPpack.IAPValue.ToString());
				// Store fields are added only when the current scene is named Shop_Menu.
				if (RALVENIXGameConstants.CurrentScene == "Shop_Menu")
                {
					RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get",
                        "store_type", ((StorePreference)ShopMenu.instance.shopIndex).ToString().ToLower());
                    RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get",
                        "position_no", transform.parent ? transform.parent.GetSiblingIndex() + 1 : 0);
                }
				RALVENIXFirebaseHelper.LogFireBaseEvent("iap_get",
					"product_id", _currIAPpack._productID.ToString(), true);
				// load time analytics 
				Prime31.IAP.purchaseNonconsumableProduct(_currIAPpack._productID,
					(didSucceed, error) =>
					{
						Debug.Log("Purchasing: " + _currIAPpack._productID);
						if (!didSucceed)
						{
							Debug.Log("Purchase Error: " + error);
						}
						else
						{
							// RALVENIXFirebase_Analytics
                        RALVENIXGameConstants.fb_bought_iap++;
                        RALVENIXFirebaseHelper.UserProperty("bought_iap",
							RALVENIXGameConstants.fb_bought_iap.ToString());
                        RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy",
								"iap_name", _currIAPpack.IAPName.ToLower());
							RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy",
								"session", RALVENIXGameConstants.SessionCounter);
							RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy",
								"days_since_install", DateMaster.instance.returnDays().ToString());
							RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy",
								"chapter_name", RALVENIXGameConstants.gameModePlayed.ToString().ToLower());
								
							if(RALVENIXGameConstants.gameModePlayed == GameMode.Academy)
								RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy", 
									"chapter_played",
									RALVENIXGameConstants.difficultyPlayed.ToString().ToLower());
							else if(RALVENIXGameConstants.gameModePlayed == GameMode.Extreme)
								RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy", 
									"chapter_played",
									"extreme");
							else
								RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy", 
									"chapter_played",
									"day");
							
							RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy",
								"current_level_played",
								RALVENIXGameConstants.LastPlayedLevelNo);
							RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy",
								"gameplays", RALVENIXGameConstants.GamePlayCounter);
							
							RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy",
								"source", SourceForGA);
							RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy",
								"iap_price", _currIAPpack.IAPValue.ToString());
							if (RALVENIXGameConstants.CurrentScene == "Shop_Menu")
							{
								RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy",
									"position_no", transform.parent ? transform.parent.GetSiblingIndex() + 1 : 0);
								RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy",
									"store_type", ((StorePreference)ShopMenu.instance.shopIndex).ToString().ToLower());
							}
							RALVENIXFirebaseHelper.LogFireBaseEvent("iap_buy",
								"product_id", _currIAPpack._productID.ToString(), true);
							// RALVENIXFirebase_Analytics
							Debug.Log("Purchase Succeed");
							// For a non-consumable, OnPurchase receives 0, and OnUnlock then fires
							// through _isUnlocked.
							_currIAPpack.IsPurchased = true;

						}
					});
			}
			else
				Prime31.EtceteraAndroid.showAlert("NO INTERNET CONNECTION.",
					"YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
		}
	}


    #region Initialisation Functions
    /// <summary>
    /// Prepended to every price string that QueryProducts stores.
    /// </summary>
    static public string currencycode = string.Empty;

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable means a duplicate destroyed in Awake, which
	/// still receives OnEnable before its deferred Destroy completes, removes its handlers again
	/// when it is disabled.
	/// </summary>
	void OnEnable()
	{
		Prime31.GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		Prime31.GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
	}
	void OnDisable()
	{
		Prime31.GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		Prime31.GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
	}
	// Use this for initialization
	void Start()
	{
		// Starts Google Play billing; the result arrives through the billing supported or not
		// supported events subscribed in OnEnable.
		Prime31.GoogleIAB.init("YOUR_GOOGLE_PLAY_LICENSE_KEY", null);
    }

    /// <summary>
    /// Must run before LoadIAPData or UpdateIAPData; a config whose root is not a JSON object
    /// leaves IAPConfigJson null.
    /// </summary>
    public void LoadIAPConfigFile()
    {
        IAPConfigJson = MiniJSON.jsonDecode(IAPConfig.text) as Hashtable;

    }

    /// <summary>
    /// Rebuilds both lists from the config's IAP.Products array, so packs set in the inspector or
    /// by InitialiseCategoryIAPPacks are discarded; an entry with a VehicleCategory key becomes a
    /// category pack, and any other entry becomes a store pack.
    /// </summary>
    public void LoadIAPData()
    {
        Hashtable IAPPacks = IAPConfigJson["IAP"] as Hashtable;
        ArrayList Products = IAPPacks["Products"] as ArrayList;
        Category_IAPPacks.Clear();
        Store_IAPPacks.Clear();
        foreach (object product in Products)
        {
            var attributes = product as Hashtable;
            if (attributes.ContainsKey("VehicleCategory"))
                Category_IAPPacks.Add(new IAPCategoryPack(attributes));
            else
                Store_IAPPacks.Add(new IAPPack(attributes));
            
        }
    }

    /// <summary>
    /// Refreshes packs in place: entries are matched by ProductID, config entries with no matching
    /// pack are ignored, and packs absent from the config keep their values, so list order and
    /// outside references to packs stay valid.
    /// </summary>
    public void UpdateIAPData()
    {
        Hashtable IAPPacks = IAPConfigJson["IAP"] as Hashtable;
        ArrayList Products = IAPPacks["Products"] as ArrayList;
        foreach (object product in Products)
        {
            var attributes = product as Hashtable;
            if (attributes.ContainsKey("VehicleCategory"))
            {
                if(Category_IAPPacks.Exists(x => x._productID == attributes["ProductID"] as string))
                {
                    // Find returns an IAPCategoryPack, so this call binds to the category
                    // overload, which also copies _vehicleCategory.
                    Category_IAPPacks.Find(x => x._productID == attributes["ProductID"] as string)
                        .UpdateIAPPack(new IAPCategoryPack(attributes));
                }
            }
            else
            {
                if(Store_IAPPacks.Exists(x => x._productID == attributes["ProductID"] as string))
                {
                    Store_IAPPacks.Find(x => x._productID == attributes["ProductID"] as string)
                        .UpdateIAPPack(new IAPPack(attributes));
                }
            }
        }
    }

    /// <summary>
    /// Creates one category pack per VehicleCategory value, named after it and with no product id,
    /// price or reward; a later LoadIAPData clears these.
    /// </summary>
    public void InitialiseCategoryIAPPacks()
    {
        Category_IAPPacks.Clear();
        foreach (VehicleCategory vehicleCategory in Enum.GetValues(typeof(VehicleCategory)))
        {
            Category_IAPPacks.Add(new IAPCategoryPack(vehicleCategory));
        }
    }

    /// <summary>
    /// Runs once billing is available; RestorePurchases is invoked by name one second later, and
    /// only when online, so renaming that method silently stops restores.
    /// </summary>
    void billingSupportedEvent()
	{

		Debug.Log("billingSupportedEvent");
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			Invoke("RestorePurchases", 1);
		}


	}

	/// <summary>
	/// Asks the store for details of every known product id and copies the returned prices into
	/// cars, store packs and category packs. The lists must already be loaded, because the id list
	/// is built from them, and the garage is refreshed whether or not a product list comes back.
	/// </summary>
	public void QueryProducts()
	{
		// Ids end up ordered as store packs, then category packs, then IAP-unlockable cars;
		// duplicates are kept.
		string[] skus = new string[] { };
        skus = AddIAPPacksIAPIds(skus);
        skus = AddCarIAPIds(skus);

		// The same id array is passed as both product-id arguments.
		Prime31.IAP.requestProductData(skus, skus, productList =>
		{
			Prime31.Utils.logObject(productList);
			if (productList != null)
			{
				Debug.Log("Products List Count: " + productList.Count);

				for (int i = 0; i < productList.Count; ++i)
				{
                    // Unlockable cars
                    for (int j = 0; j < CarDynamicData.carDynamicData.DynamicCars.Length; ++j)
                    {
                        // Only cars still flagged _UnlockByIAP get a price, and that price is also
                        // saved under the car name plus "_IAP", so a car named X gets the key
                        // X_IAP.
                        if (CarDynamicData.carDynamicData.DynamicCars[j]._UnlockByIAP &&
                            productList[i].productId == CarDynamicData.carDynamicData.DynamicCars[j]._IAP_id)
                        {
                            CarDynamicData.carDynamicData.DynamicCars[j]._IAPValue = currencycode + productList[i].price;
                            Prime31.P31Prefs.setString(CarDynamicData.carDynamicData.DynamicCars[j]._CarName + "_IAP",
                                currencycode + productList[i].price);
                        }
                    }

                    // Store IAP Packs
                    for (int j = 0; j < Store_IAPPacks.Count; ++j)
                    {
                        if (productList[i].productId == Store_IAPPacks[j]._productID)
                        {
                            // The IAPValue setter saves the price in PlayerPrefs under IAPName
                            // plus "_IAP", so it outlasts the session and takes precedence over
                            // the config value.
                            Store_IAPPacks[j].IAPValue = currencycode + productList[i].price;
                        }
                    }

                    // Category IAP Packs
                    for (int j = 0; j < Category_IAPPacks.Count; ++j)
                    {
                        if (productList[i].productId == Category_IAPPacks[j]._productID)
                        {
                            Category_IAPPacks[j].IAPValue = currencycode + productList[i].price;
                        }
                    }
                    Debug.Log("Product name :  " + productList[i].title + 
						" Product ID : " + productList[i].productId + " Product price : " + 
						productList[i].price + i);

				}
			}
			else
			{
                Debug.Log("Product List Null!");
			}

            // Runs even when productList is null, so the garage's loading popup is closed once the
            // store answers.
            if(BaseGarage._inst != null)
            {
                BaseGarage._inst.GarageLoadingPopup.SetActive(false);
                BaseGarage._inst.StartBackgroundDownload();
                BaseGarage._inst.ReLoadLocalGarage();
            }
		});
    }

	void billingNotSupportedEvent(string error)
	{
		Debug.Log("billingNotSupportedEvent: " + error);
	}

    /// <summary>
    /// Returns a new array holding the given ids followed by the ids of cars with _UnlockByIAP set;
    /// the input array is not changed.
    /// </summary>
    private string[] AddCarIAPIds(string[] skus)
    {
        List<string> SkuIds = new List<string>();
        SkuIds.Clear();

        for (int i = 0; i < skus.Length; ++i)
        {
            SkuIds.Add(skus[i]);
        }

        for (int i = 0; i < CarDynamicData.carDynamicData.DynamicCars.Length; ++i)
        {
            if (CarDynamicData.carDynamicData.DynamicCars[i]._UnlockByIAP)
                SkuIds.Add(CarDynamicData.carDynamicData.DynamicCars[i]._IAP_id);
        }
        return SkuIds.ToArray();
    }

    /// <summary>
    /// Uses the same copy-and-append pattern, adding every store pack id and then every category
    /// pack id, including the null ids of packs built by InitialiseCategoryIAPPacks.
    /// </summary>
    private string[]AddIAPPacksIAPIds(string[] skus)
    {
        List<string> SkuIds = new List<string>();
        SkuIds.Clear();

        for (int i = 0; i < skus.Length; ++i)
        {
            SkuIds.Add(skus[i]);
        }

        for (int i = 0; i < Store_IAPPacks.Count; ++i)
        {
            SkuIds.Add(Store_IAPPacks[i]._productID);
        }

        for (int i = 0; i < Category_IAPPacks.Count; ++i)
        {
            SkuIds.Add(Category_IAPPacks[i]._productID);
        }
        return SkuIds.ToArray();
    }

	/// <summary>
	/// Walks the store's record of purchased items and, for each one in the Purchased state, marks
	/// matching non-consumable packs and IAP cars as owned. Setting IsPurchased again re-fires
	/// OnPurchase(0) and OnUnlock on every restore, so those listeners run each time.
	/// </summary>
	public void RestorePurchases()
	{
		for (int i = 0; i < Prime31.IAP.androidPurchasedItems.Count; i++)
		{
			Debug.Log("The purchased item are as follows.... " + Prime31.IAP.androidPurchasedItems[i].productId);

			if (Prime31.IAP.androidPurchasedItems[i].purchaseState == Prime31.GooglePurchase.GooglePurchaseState.Purchased)
			{

                // Consumables are skipped, so a restored consumable purchase grants no reward.
                foreach (IAPPack iap in instance.Store_IAPPacks)
                {
                    if (!iap._isConsumable)
                    {
                        if (iap._productID == Prime31.IAP.androidPurchasedItems[i].productId)
                            iap.IsPurchased = true;

                    }
                }
                foreach (IAPPack iap in instance.Category_IAPPacks)
                {
                    if (!iap._isConsumable)
                    {
                        if (iap._productID == Prime31.IAP.androidPurchasedItems[i].productId)
                            iap.IsPurchased = true;

                    }
                }

                // Cars match on _IAP_id whatever their _UnlockByIAP value; the unlock is saved to
                // prefs and both unlock flags are cleared, which also drops the car from later
                // AddCarIAPIds lists.
                for (int j = 0; j < CarDynamicData.carDynamicData.DynamicCars.Length; ++j)
                {
                    if (Prime31.IAP.androidPurchasedItems[i].productId == CarDynamicData.carDynamicData.DynamicCars[j]._IAP_id)
                    {
                        Prime31.P31Prefs.setBool(RALVENIXGameConstants.KEY_ISCARUNLOCKED + CarDynamicData.carDynamicData.DynamicCars[j]._CarName, true);
                        PlayerPrefs.Save();
                        CarDynamicData.carDynamicData.DynamicCars[j]._IsCarUnlocked = true;
                        CarDynamicData.carDynamicData.DynamicCars[j]._UnlockByCoin = false;
                        CarDynamicData.carDynamicData.DynamicCars[j]._UnlockByIAP = false;

                    }
                }
            }
		}
	}

	void OnRestorePurchasesFailed(string errMessage)
	{

	}


	void OnRestorePurchasesComplete()
	{
		Debug.Log("Store Kit : Restoring complete1");

	}
	#endregion
    #region BuyIAP
    // coin
    public void GiveCoins(int coinstoGive)
    {
        // The spendable balance and the separate total of coins bought both grow by the same
        // amount.
        ScoreManager.UpdateCoinBalance(coinstoGive);
        RALVENIXGameConstants.CoinsBought += coinstoGive;
    }

    public void GiveBlueprints(int amounttoGive)
    {
        RALVENIXGameConstants.TotalBlueprintsBought += amounttoGive;
        ScoreManager.UpdateBluePrintBalance(amounttoGive);
    }

    public void GiveKeys(int amounttoGive)
    {
        RALVENIXGameConstants.TotalKeysBought += amounttoGive;
        ScoreManager.UpdateKeysBalance(amounttoGive);
    }

    // Unlocks all chapters and cars
    public void UnlockAllCarsandChapters()
    {
        // Each world is unlocked in the framework and in prefs under the chapter key plus the
        // GameMode for world.Number minus 1, so world 1 maps to the GameMode whose value is 0.
        foreach (var world in GameFramework.GameObjects.Components.Singleton<GameFramework.GameStructure.GameManager>.Instance.Worlds.Items)
        {
            world.IsUnlocked = true;
            world.UpdatePlayerPrefs();
            Prime31.P31Prefs.setBool(RALVENIXGameConstants.KEY_ISCHAPTERUNLOCKED +((GameMode)(world.Number-1)).ToString(), true);
            // RALVENIXFirebase_Analytics
            RALVENIXFirebaseHelper.UserProperty("unlock_" +
                ((GameMode)(world.Number - 1)).ToString(), "1");
            PlayerPrefs.Save();
        }
        PlayerPrefs.Save();

        //Unlocking of the Cars.
        CarDynamicData.carDynamicData.UnlockAllCars();
    }

    /// <summary>
    /// Store packs come before category packs in the result, and category packs are returned
    /// through their IAPPack base type.
    /// </summary>
    public List<IAPPack> GetStorePacksByType(StorePreference type)
    {
        List<IAPPack> packs = new List<IAPPack>();
        foreach(var iap in Store_IAPPacks)
        {
            if (iap.StoreType == type) packs.Add(iap);
        }
        foreach (var iap in Category_IAPPacks)
        {
            if (iap.StoreType == type) packs.Add(iap);
        }

        return packs;
    }
    #endregion

}

/*
 * Checks the in-app store: the packs shown on the shop menu, purchases through the IAP test
 * switches, restore, price queries and the offline alert. The constructor resets the static IAP
 * state and registers a two-car catalogue. Store builds the persistent managers and a shop menu
 * with one tile per requested pack, and Buy opens a pack's tab and clicks its button. Grants are
 * read back from ScoreManager, P31Prefs and RALVENIXGameConstants, and analytics through Logged.
 */
using System;
using System.IO;
using System.Linq;
using Firebase.Analytics;
using GameFramework.GameStructure;
using GameFramework.Localisation.ObjectModel;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

public class StoreTests
{
	public StoreTests()
	{
		EngineHost.Reset(null, "Shop_Menu");
		// Billing fails unless a test turns it on. The product list, owned purchases and alerts
		// are static, so each is cleared for every test.
		IAP.TestBillingSucceeds = false;
		IAP.TestProducts.Clear();
		IAP.androidPurchasedItems.Clear();
		EtceteraAndroid.Alerts.Clear();
		Scene.ForgetAnalytics();
		RALVENIXGameConstants.CurrentScene = null;
		RALVENIXGameConstants._storepreference = StorePreference.COINS;
		G2WIAPHelper.currencycode = string.Empty;
		// The catalogue holds an unlocked default car and a muscle car sold by IAP; the second has
		// garage number 2.
		EngineHost.RegisterAsset("Android/Car_Data_DA2_android_1_1", new TextAsset("{\"Version\":1," + Car(1, "ts_suv_002", "SUV", "")
			+ "," + Car(2, "ts_muscle_001", "MUSCLE", "car_muscle_001") + ",\"Cars\":2}"));
	}

	/// <summary>
	/// Builds one car entry of the catalogue JSON, keyed by n. An empty iap makes the car unlocked
	/// and not for sale; any other id locks it and sells it under that id. For example, Car(2,
	/// "ts_muscle_001", "MUSCLE", "car_muscle_001") gives IsCarUnlocked false, UnlockByIAP true and
	/// IAP_id car_muscle_001.
	/// </summary>
	static string Car(int n, string name, string category, string iap)
	{
		return "\"" + n + "\":{\"CarName\":\"" + name + "\",\"CarNumbInGarage\":" + n + ",\"CarType\":\"CAR\",\"ColorOption\":\"NO_COLOR\","
			+ "\"PalleteColor_1\":\"NULL\",\"PalleteColor_2\":\"NULL\",\"PalleteColor_3\":\"NULL\",\"PalleteColor_4\":\"NULL\","
			+ "\"IsCarUnlocked\":" + (iap == "" ? "true" : "false") + ",\"UnlockByIAP\":" + (iap != "" ? "true" : "false")
			+ ",\"IAP_id\":\"" + iap + "\",\"IAPValue\":\"$1.99\",\"CarCategory\":\"" + category + "\"}";
	}

	G2WIAPHelper helper;
	ShopMenu shop;
	GameObject restore;

	// The first scene's keepers (game manager, dates, catalogue, IAP helper with its packs wired as the scene
	// wires them), then the Shop_Menu scene: a tab per store section, a tile per pack, the restore button.
	IAPButton[] Store(params IAP_StorePacks[] packs)
	{
		IAPButton[] buttons = new IAPButton[packs.Length];
		EngineHost.Build(() =>
		{
			Scene.Make("GameManager").AddComponent<GameManager>();
			Scene.Make("DateMaster").AddComponent<DateMaster>();
			var cars = Scene.Make("CarDynamicData").AddComponent<CarDynamicData>();
			// Every category slot gets an empty entry before the catalogue loads into it.
			for (int i = 0; i < cars.SortedCategoryCars.Length; i++) cars.SortedCategoryCars[i] = new _SortedCarsPerCategory();
			helper = Scene.Make("IAPHelper").AddComponent<G2WIAPHelper>();
			helper.IAPConfig = Resources.Load<TextAsset>("IAPConfig");
			// Both lists must exist before the config and data are loaded into them.
			helper.Store_IAPPacks = new System.Collections.Generic.List<IAPPack>();
			helper.Category_IAPPacks = new System.Collections.Generic.List<IAPCategoryPack>();
			helper.LoadIAPConfigFile();
			helper.LoadIAPData();
			foreach (IAPPack pack in helper.Store_IAPPacks)
			{
				// The display name comes from the IAP name, with underscores turned to spaces and
				// letters lowered. The COINS_5000 tile later shows "COINS 5000".
				pack.IAPDisplayName = new LocalisableText(false, pack.IAPName.Replace('_', ' ').ToLower());
				if (pack.StoreType == StorePreference.COINS) pack.OnPurchase.AddListener(helper.GiveCoins);
				if (pack.StoreType == StorePreference.BLUEPRINT) pack.OnPurchase.AddListener(helper.GiveBlueprints);
				if (pack.StoreType == StorePreference.KEY) pack.OnPurchase.AddListener(helper.GiveKeys);
			}
			// Store_IAPPacks is indexed by the IAP_StorePacks value, so its order must match the
			// enum. These two packs grant unlocks instead of currency.
			helper.Store_IAPPacks[(int)IAP_StorePacks.UNLOCK_ALL].OnPurchase.AddListener(_ => helper.UnlockAllCarsandChapters());
			helper.Store_IAPPacks[(int)IAP_StorePacks.ALL_CARS].OnPurchase.AddListener(_ => CarDynamicData.carDynamicData.UnlockAllCars());

			Scene.Make("Back").AddComponent<BackButtonFunction>().SceneName = "Menu";
			GameObject menu = Scene.Make("ShopMenu");
			// There is one panel per StorePreference name, in enum order, so a panel's index
			// equals its store type's value. The tiles below and Buy both rely on that.
			GameObject[] panels = Enum.GetNames(typeof(StorePreference)).Select(n => Scene.Make(n, menu)).ToArray();
			shop = menu.AddComponent<ShopMenu>();
			shop.ShopControl = Scene.Make("Tabs", menu).AddComponent<SegmentedControl>();
			shop.ShopPanels = panels;
			for (int i = 0; i < packs.Length; i++)
			{
				// Each tile goes into the panel of its pack's store type.
				GameObject tile = Scene.Make("Tile", panels[(int)helper.Store_IAPPacks[(int)packs[i]].StoreType]);
				GameObject buy = Scene.Make("Buy", tile);
				buy.AddComponent<Button>();
				buttons[i] = buy.AddComponent<IAPButton>();
				buttons[i]._storePack = packs[i];
				buttons[i].OnIAPButtonUpdate = new UnityEngine.Events.UnityEvent();
				buttons[i].SourceForGA = "store";
				buttons[i]._IAPValue = Scene.Make("Price", buy).AddComponent<Text>();
				buttons[i]._DisplayText = Scene.Make("Name", tile).AddComponent<Text>();
				buttons[i]._buttonText = Scene.Make("Label", buy).AddComponent<Text>();
			}
			restore = Scene.Make("Restore", menu);
			restore.AddComponent<Button>();
			restore.AddComponent<OnButtonClickRestorePurchase>();
		});
		// The first frame starts the helper and the shop, and any failure there shows up in the
		// exceptions checked here.
		EngineHost.Step();
		Assert.Empty(EngineHost.Exceptions);
		return buttons;
	}

	// The player opens the pack's section of the store and taps its buy button.
	void Buy(IAPButton button)
	{
		// Selecting the tab first shows the panel that holds the button.
		shop.ShopControl.selectedSegmentIndex = (int)button.Get_IAPPack().StoreType;
		button.GetComponent<Button>().onClick.Invoke();
	}

	static bool Logged(string name, string pack)
	{
		// True when any analytics event has this name and an iap_name parameter equal to pack.
		return FirebaseAnalytics.Events.Any(e => e.Name == name && (string)e["iap_name"] == pack);
	}

	[Fact]
	public void TheStoreShowsItsPacksAndBoughtPacksGrantCoinsBlueprintsAndKeys()
	{
		RALVENIXGameConstants.CurrentScene = "Menu";
		IAPButton[] b = Store(IAP_StorePacks.COINS_5000, IAP_StorePacks.BLUEPRINTS_10, IAP_StorePacks.KEYS_25);
		Assert.Equal("COINS 5000", b[0]._DisplayText.text);
		Assert.Equal("$2.99", b[0]._IAPValue.text);
		// Starting the shop records it as the current scene, replacing the "Menu" set above.
		Assert.Equal("Shop_Menu", RALVENIXGameConstants.CurrentScene);

		IAP.TestBillingSucceeds = true;
		foreach (IAPButton button in b) Buy(button);

		Assert.Empty(EngineHost.Exceptions);
		Assert.Equal(5000, ScoreManager.GetCoinBalance());
		Assert.Equal(5000, RALVENIXGameConstants.CoinsBought);
		Assert.Equal(10, ScoreManager.GetBluePrintsBalance());
		Assert.Equal(10, RALVENIXGameConstants.TotalBlueprintsBought);
		Assert.Equal(25, ScoreManager.GetKeysBalance());
		Assert.Equal(25, RALVENIXGameConstants.TotalKeysBought);
		Assert.True(Logged("iap_get", "coins_5000") && Logged("iap_buy", "coins_5000"));
		// Three successful purchases count as three bought IAPs.
		Assert.Equal(3, RALVENIXGameConstants.fb_bought_iap);
	}

	static GooglePurchase Owned(string productId)
	{
		// A Google purchase record in the Purchased state, like those listed for owned products.
		return new GooglePurchase { productId = productId, purchaseState = GooglePurchase.GooglePurchaseState.Purchased };
	}

	[Fact]
	public void UnpaidBillingFailsThePurchaseAndGrantsNothing()
	{
		IAPButton[] b = Store(IAP_StorePacks.COINS_1000, IAP_StorePacks.UNLOCK_ALL);
		var log = new StringWriter();
		TextWriter console = Console.Out;
		// The purchase error is written to the console, so the output is captured here and
		// restored in finally.
		Console.SetOut(log);
		try { Buy(b[0]); Buy(b[1]); helper.BuyIAPPack(b[0].Get_IAPPack()); helper.BuyIAPPack(b[1].Get_IAPPack()); }
		finally { Console.SetOut(console); }

		// Four attempts, two by tap and two straight through the helper, should each print the
		// unpaid error. Splitting on that error gives five pieces, hence the minus one.
		Assert.Equal(4, log.ToString().Split("Purchase Error: " + IAP.UnpaidError).Length - 1);
		Assert.True(Logged("iap_get", "coins_1000") && Logged("iap_get", "unlock_all"));
		// iap_get is logged when a purchase starts, and iap_buy only when one completes.
		Assert.DoesNotContain(FirebaseAnalytics.Events, e => e.Name == "iap_buy");
		Assert.Equal(0, ScoreManager.GetCoinBalance());
		Assert.False(b[1].isPackPurchased());
		Assert.True(b[1].GetComponent<Button>().interactable);
		Assert.False(P31Prefs.getBool("isChapterUnlocked_Extreme"));
	}

	[Fact]
	public void TheBoughtUnlockAllPackIsOwnedAndUnlocksEveryCarAndChapter()
	{
		IAPButton[] b = Store(IAP_StorePacks.UNLOCK_ALL);
		IAP.TestBillingSucceeds = true;
		Buy(b[0]);
		// A second tap on the owned pack buys nothing more, so only one iap_buy is logged.
		Buy(b[0]);

		Assert.Empty(EngineHost.Exceptions);
		Assert.Single(FirebaseAnalytics.Events, e => e.Name == "iap_buy");
		Assert.Equal("Purchased", b[0]._IAPValue.text);
		Assert.False(b[0].GetComponent<Button>().interactable);
		Assert.True(P31Prefs.getBool("CarIsUnlock_ts_muscle_001"));
		Assert.All(GameManager.Instance.Worlds.Items, w => Assert.True(w.IsUnlocked));
		Assert.True(P31Prefs.getBool("isChapterUnlocked_Extreme"));
		// Unlock all also marks the all-cars pack as bought.
		Assert.True(helper.GetIAPPack(IAP_StorePacks.ALL_CARS).IsPurchased);

		// Other packs, consumable or not, can still be bought after unlock all.
		helper.BuyIAPPack(helper.GetIAPPack(IAP_StorePacks.KEYS_25));
		helper.BuyIAPPack(helper.GetIAPPack(IAP_StorePacks.REMOVE_ADS));
		Assert.Equal(25, ScoreManager.GetKeysBalance());
		Assert.True(helper.GetIAPPack(IAP_StorePacks.REMOVE_ADS).IsPurchased);
	}

	[Fact]
	public void RestoreRegrantsTheOwnedPacksButNoConsumable()
	{
		IAPButton[] b = Store(IAP_StorePacks.UNLOCK_ALL);
		IAP.androidPurchasedItems.Add(Owned("unlock_all"));
		IAP.androidPurchasedItems.Add(Owned("coins_1000"));
		// Restore is tapped with the car packs tab open.
		shop.ShopControl.selectedSegmentIndex = (int)StorePreference.CARPACKS;
		restore.GetComponent<Button>().onClick.Invoke();

		Assert.Equal("Purchased", b[0]._IAPValue.text);
		Assert.True(P31Prefs.getBool("isChapterUnlocked_Extreme"));
		// The owned coin pack is consumable, so restore neither marks it bought nor adds coins.
		Assert.False(helper.GetIAPPack(IAP_StorePacks.COINS_1000).IsPurchased);
		Assert.Equal(0, ScoreManager.GetCoinBalance());
	}

	[Fact]
	public void WhenBillingIsSupportedOwnedCarsAreRestoredASecondAfterStart()
	{
		IAP.TestBillingSucceeds = true;
		IAP.androidPurchasedItems.Add(Owned("car_muscle_001"));
		// A store with no tiles, so only the start-up restore acts.
		Store();
		Assert.False(P31Prefs.getBool("CarIsUnlock_ts_muscle_001"));
		// The owned car is not restored in the first frame but after a second of play. The car
		// with garage number 2 is DynamicCars[1].
		EngineHost.Run(1.1f);

		Assert.True(P31Prefs.getBool("CarIsUnlock_ts_muscle_001"));
		Assert.True(CarDynamicData.carDynamicData.DynamicCars[1]._IsCarUnlocked);
		Assert.False(P31Prefs.getBool("isChapterUnlocked_Extreme"));
	}

	[Fact]
	public void ThePriceQueryFillsPackAndCarPricesOnlyWhenBillingAnswers()
	{
		IAPButton[] b = Store(IAP_StorePacks.COINS_1000);
		helper.QueryProducts();
		// With billing failing, the query changes nothing and the config price stays.
		Assert.Equal("$0.99", b[0].Get_IAPPack().IAPValue);

		IAP.TestBillingSucceeds = true;
		IAP.TestProducts.Add(new IAPProduct { productId = "coins_1000", price = "€1.09" });
		IAP.TestProducts.Add(new IAPProduct { productId = "car_muscle_001", price = "€2.19" });
		helper.QueryProducts();
		// Switching away from the coins tab and back refreshes the coin tile's price text.
		shop.ShopControl.selectedSegmentIndex = (int)StorePreference.KEY;
		shop.ShopControl.selectedSegmentIndex = (int)StorePreference.COINS;

		Assert.Equal("€1.09", b[0]._IAPValue.text);
		Assert.Equal("€2.19", CarDynamicData.carDynamicData.DynamicCars[1]._IAPValue);
		// The car's price is also saved under its car name followed by _IAP.
		Assert.Equal("€2.19", PlayerPrefs.GetString("ts_muscle_001_IAP"));
	}

	[Fact]
	public void OfflineATapAlertsAndStartsNoPurchase()
	{
		IAPButton[] b = Store(IAP_StorePacks.COINS_1000, IAP_StorePacks.UNLOCK_ALL);
		IAP.TestBillingSucceeds = true;
		Application.internetReachability = NetworkReachability.NotReachable;
		Buy(b[0]);
		Buy(b[1]);

		// Each tap shows the no-connection alert and starts no purchase, so there is no iap_get.
		Assert.Equal(2, EtceteraAndroid.Alerts.Count(a => a.StartsWith("NO INTERNET CONNECTION.")));
		Assert.DoesNotContain(FirebaseAnalytics.Events, e => e.Name == "iap_get");
		Assert.Equal(0, ScoreManager.GetCoinBalance());
		Assert.False(b[1].isPackPurchased());
	}
}

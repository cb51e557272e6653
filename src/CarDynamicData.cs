/*
 * Loads the car catalogue from JSON, either a text asset in Resources or a download, and turns it
 * into the DynamicCars array plus a garage-ordered list and one list per category. When the JSON's
 * Version is greater than RALVENIXGameConstants.dynamicVersionDynamicCars, every car attribute is
 * first written to PlayerPrefsX as parallel arrays. GenerateDynamicCarList then always rebuilds
 * the cars from those stored arrays, not from the parsed JSON. One instance survives scene loads
 * and offers name lookups, bulk unlocks saved through Prime31.P31Prefs, and a coin-affordability
 * check.
 */
using UnityEngine;
using SimpleJSON;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// One bucket of SortedCategoryCars: the enum name of a category and that category's cars ordered
/// by garage slot.
/// </summary>
[System.Serializable]
public class _SortedCarsPerCategory
{
	public string _categoryName;
	public List<_DynamicCarProperties> _SortedCarsList = new List<_DynamicCarProperties>();
}

public class CarDynamicData : MonoBehaviour
{
	/// <summary>
	/// Singleton reference set by the first instance to run Awake; later copies destroy themselves.
	/// </summary>
	public static CarDynamicData carDynamicData;
	/// <summary>
	/// When false, LoadGarageData uses only the bundled asset and never starts the download.
	/// </summary>
	[SerializeField] bool isOnline = false;
	/// <summary>
	/// Filled by GenerateDynamicCarList in the same order as the stored PlayerPrefsX arrays; index
	/// i of every stored array describes DynamicCars[i].
	/// </summary>
	public _DynamicCarProperties[] DynamicCars;
	/// <summary>
	/// Copy of DynamicCars ordered by _CarNumbInGarage, rebuilt by UpdateCategoryLists; the name
	/// lookups below search this list.
	/// </summary>
	public List<_DynamicCarProperties> SortedDynamicCars = new List<_DynamicCarProperties>();
	/// <summary>
	/// One slot per VehicleCategory member; slot i is paired with (VehicleCategory)i, so each slot
	/// must hold an instance before UpdateCategoryLists runs.
	/// </summary>
	public _SortedCarsPerCategory[] SortedCategoryCars = new _SortedCarsPerCategory[NoOfCategories];
	public SimpleJSON.JSONNode carDynamic_Data;
    public SimpleJSON.JSONNode root_values;
    string rootjsonstring;
    string json_carDynamic_Data_string;
    /// <summary>
    /// Static, so it is computed before the instance initializer above uses it to size
    /// SortedCategoryCars.
    /// </summary>
    static int NoOfCategories = Enum.GetValues(typeof(VehicleCategory)).Length;
    public static string currencycode = string.Empty;



	/// <summary>
	/// Handlers are added here and removed in OnDisable, so a disabled or destroyed instance no
	/// longer receives billing events.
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
	
	
	void billingSupportedEvent()
	{
		Debug.Log( "billingSupportedEvent" );
	}
	
	
	void billingNotSupportedEvent( string error )
	{
		Debug.Log( "billingNotSupportedEvent: " + error );
	}

	/// <summary>
	/// Keeps the first instance across scene loads and destroys any later duplicate, so only one
	/// copy loads car data.
	/// </summary>
	void Awake()
	{
		if(carDynamicData == null)
		{
			DontDestroyOnLoad(gameObject);
			carDynamicData = this;
		}
		else if(carDynamicData != this)
		{
			Destroy(gameObject);
		}
	}

    void Start()
    {
		LoadGarageData();
    }

	/// <summary>
	/// Offline data is always loaded first so the lists are usable at once. The download only
	/// starts if isOnline is set, no earlier download has completed this session, and the network
	/// is reachable.
	/// </summary>
	public void LoadGarageData()
	{
		if (!isOnline)
		{
			LoadValuesOffline();
			return;
		}

		LoadValuesOffline();
		if(RALVENIXGameConstants.isCarsDynamicDataLoaded == false && Application.internetReachability != NetworkReachability.NotReachable)
		{
			// Started by name, so renaming LoadValuesOnline silently stops the download.
			StartCoroutine("LoadValuesOnline");
		}
	}

    /// <summary>
    /// Waits for the request to finish. On any error it falls back to the same bundled asset as
    /// offline loading, then populates with isOnline true and marks the data as loaded so
    /// LoadGarageData will not download again.
    /// </summary>
    IEnumerator LoadValuesOnline()
    {
		WWW www_CD = new WWW(RALVENIXGameConstants.CarsDynamicDataURL);
		yield return www_CD;
		if (www_CD.error == null)
		{
			json_carDynamic_Data_string = www_CD.text;
		}
		else
		{
			Debug.Log("ERROR: " + www_CD.error);
			TextAsset textAsset = (TextAsset)Resources.Load("Android/Car_Data_DA2_android_1_1", typeof(TextAsset));
			json_carDynamic_Data_string = textAsset.text;
		}


		PopulateValues(true);
		RALVENIXGameConstants.isCarsDynamicDataLoaded = true;
    }

	void LoadValuesOffline()
	{
		TextAsset textAsset1 = (TextAsset)Resources.Load("Android/Car_Data_DA2_android_1_1", typeof(TextAsset));
		json_carDynamic_Data_string = textAsset1.text;

		PopulateValues(false);
	}

    /// <summary>
    /// The parameter shadows the isOnline field and only decides whether store products are queried
    /// after generation.
    /// </summary>
    void PopulateValues(bool isOnline)
    {
		carDynamic_Data = JSON.Parse(json_carDynamic_Data_string);

		// A strictly newer Version rewrites the stored arrays first; an equal or older one reuses
		// whatever PlayerPrefsX already holds. For example, with 1.2 stored, a JSON Version of 1.3
		// rewrites and then updates the stored value to 1.3, while 1.2 does not.
		if (carDynamic_Data["Version"].AsFloat > RALVENIXGameConstants.dynamicVersionDynamicCars)
		{
			RALVENIXGameConstants.dynamicVersionDynamicCars = carDynamic_Data["Version"].AsFloat;
			LoadTargetsDynamicCars(isOnline);
		}
		else
		{
			GenerateDynamicCarList(isOnline);
		}
    }

	[Range(0, 1)]
	public float dragfactor = 0.45f;
	/// <summary>
	/// Copies each car entry of the parsed JSON into parallel lists, one per attribute, saves every
	/// list to PlayerPrefsX under the attribute's name, then rebuilds the cars from those saved
	/// arrays.
	/// </summary>
	void LoadTargetsDynamicCars(bool isOnline)
    {
		List<string> arrayOfCarName = new List<string>();
		List<string> arrayOfCarAssetName = new List<string>();
		List<int> arrayOfCarNumbInGarage = new List<int>();
		List<float> arrayOfGarageCamMargin = new List<float>();
		List<float> arrayOfHeightOffset = new List<float>();
		List<int> arrayOfHealth = new List<int>();
		List<int> arrayOfSpeed = new List<int>();
		List<string> arrayOfCarType = new List<string>();
		List<string> arrayOfColorOption = new List<string>();
		List<string> arrayOfPalleteColor_1 = new List<string>();
		List<string> arrayOfPalleteColor_2 = new List<string>();
		List<string> arrayOfPalleteColor_3 = new List<string>();
		List<string> arrayOfPalleteColor_4 = new List<string>();
		List<int> arrayOfSelectedColor = new List<int>();
		List<bool> arrayOfIsCarUnlocked = new List<bool>();
		List<bool> arrayOfUnlockByCoin = new List<bool>();
		List<bool> arrayOfUnlockByIAP = new List<bool>();
		List<bool> arrayOfUnlockByXP = new List<bool>();
		List<bool> arrayOfUnlockByBluePrints = new List<bool>();
		List<bool> arrayOfUnlockByKeys = new List<bool>();
		List<bool> arrayOfUnlockByAds = new List<bool>();
		List<string> arrayOfIAP_id = new List<string>();
		List<string> arrayOfIAPValue = new List<string>();
		List<int> arrayOfCoinValue = new List<int>();
		List<int> arrayOfLoanCoinValue = new List<int>();
		List<int> arrayOfXPValue = new List<int>();
		List<int> arrayOfBluePrintsValue = new List<int>();
		List<int> arrayOfKeysValue = new List<int>();
		List<int> arrayOfAdsValue = new List<int>();
		List<bool> arrayOfIsAssetBundle = new List<bool>();
		List<string> arrayOfCarCategory = new List<string>();


		// Car entries are looked up by decimal string keys from "1" to Count - 2, where Count is
		// the number of members of the top-level object. With 12 members, keys "1" to "10" are
		// read.
		for (int countCars = 1; countCars < carDynamic_Data.Count - 1; countCars++)
		{
			arrayOfCarName.Add((string)carDynamic_Data[countCars.ToString()]["CarName"]);
			arrayOfCarAssetName.Add((string)carDynamic_Data[countCars.ToString()]["CarAssetName"]);
			arrayOfCarNumbInGarage.Add(carDynamic_Data[countCars.ToString()]["CarNumbInGarage"].AsInt);
			arrayOfGarageCamMargin.Add(carDynamic_Data[countCars.ToString()]["GarageCamMargin"].AsFloat);
			arrayOfHeightOffset.Add(carDynamic_Data[countCars.ToString()]["HeightOffset"].AsFloat);
			arrayOfHealth.Add(carDynamic_Data[countCars.ToString()]["Health"].AsInt);
			arrayOfSpeed.Add(carDynamic_Data[countCars.ToString()]["Speed"].AsInt);
			arrayOfCarType.Add((string)carDynamic_Data[countCars.ToString()]["CarType"]);
			arrayOfColorOption.Add((string)carDynamic_Data[countCars.ToString()]["ColorOption"]);
			arrayOfPalleteColor_1.Add((string)carDynamic_Data[countCars.ToString()]["PalleteColor_1"]);
			arrayOfPalleteColor_2.Add((string)carDynamic_Data[countCars.ToString()]["PalleteColor_2"]);
			arrayOfPalleteColor_3.Add((string)carDynamic_Data[countCars.ToString()]["PalleteColor_3"]);
			arrayOfPalleteColor_4.Add((string)carDynamic_Data[countCars.ToString()]["PalleteColor_4"]);
			arrayOfSelectedColor.Add(carDynamic_Data[countCars.ToString()]["SelectedColor"].AsInt);
			arrayOfIsCarUnlocked.Add(carDynamic_Data[countCars.ToString()]["IsCarUnlocked"].AsBool);
			arrayOfUnlockByCoin.Add(carDynamic_Data[countCars.ToString()]["UnlockByCoin"].AsBool);
			arrayOfUnlockByIAP.Add(carDynamic_Data[countCars.ToString()]["UnlockByIAP"].AsBool);
			arrayOfUnlockByXP.Add(carDynamic_Data[countCars.ToString()]["UnlockByXP"].AsBool);
			arrayOfUnlockByBluePrints.Add(carDynamic_Data[countCars.ToString()]["UnlockByBluePrints"].AsBool);
			arrayOfUnlockByKeys.Add(carDynamic_Data[countCars.ToString()]["UnlockByKeys"].AsBool);
			arrayOfUnlockByAds.Add(carDynamic_Data[countCars.ToString()]["UnlockByAds"].AsBool);
			arrayOfIAP_id.Add((string)carDynamic_Data[countCars.ToString()]["IAP_id"]);
			arrayOfIAPValue.Add((string)carDynamic_Data[countCars.ToString()]["IAPValue"]);
			arrayOfCoinValue.Add(carDynamic_Data[countCars.ToString()]["CoinValue"].AsInt);
			arrayOfLoanCoinValue.Add(carDynamic_Data[countCars.ToString()]["LoanCoinValue"].AsInt);
			arrayOfXPValue.Add(carDynamic_Data[countCars.ToString()]["XPValue"].AsInt);
			arrayOfBluePrintsValue.Add(carDynamic_Data[countCars.ToString()]["BluePrintsValue"].AsInt);
			arrayOfKeysValue.Add(carDynamic_Data[countCars.ToString()]["KeysValue"].AsInt);
			arrayOfAdsValue.Add(carDynamic_Data[countCars.ToString()]["AdsValue"].AsInt);
			arrayOfIsAssetBundle.Add(carDynamic_Data[countCars.ToString()]["IsAssetBundle"].AsBool);
			arrayOfCarCategory.Add((string)carDynamic_Data[countCars.ToString()]["CarCategory"]);
		}


		// Every array is written with the same length and order, which GenerateDynamicCarList
		// relies on when it indexes them all with one counter.
		PlayerPrefsX.SetStringArray("CarName", arrayOfCarName.ToArray());
		PlayerPrefsX.SetStringArray("CarAssetName", arrayOfCarAssetName.ToArray());
		PlayerPrefsX.SetIntArray("CarNumbInGarage", arrayOfCarNumbInGarage.ToArray());
		PlayerPrefsX.SetFloatArray("GarageCamMargin", arrayOfGarageCamMargin.ToArray());
		PlayerPrefsX.SetFloatArray("HeightOffset", arrayOfHeightOffset.ToArray());
		PlayerPrefsX.SetIntArray("Health", arrayOfHealth.ToArray());
		PlayerPrefsX.SetIntArray("Speed", arrayOfSpeed.ToArray());
		PlayerPrefsX.SetStringArray("CarType", arrayOfCarType.ToArray());
		PlayerPrefsX.SetStringArray("ColorOption", arrayOfColorOption.ToArray());
		PlayerPrefsX.SetStringArray("PalleteColor_1", arrayOfPalleteColor_1.ToArray());
		PlayerPrefsX.SetStringArray("PalleteColor_2", arrayOfPalleteColor_2.ToArray());
		PlayerPrefsX.SetStringArray("PalleteColor_3", arrayOfPalleteColor_3.ToArray());
		PlayerPrefsX.SetStringArray("PalleteColor_4", arrayOfPalleteColor_4.ToArray());
		PlayerPrefsX.SetIntArray("SelectedColor", arrayOfSelectedColor.ToArray());
		PlayerPrefsX.SetBoolArray("IsCarUnlocked", arrayOfIsCarUnlocked.ToArray());
		PlayerPrefsX.SetBoolArray("UnlockByCoin", arrayOfUnlockByCoin.ToArray());
		PlayerPrefsX.SetBoolArray("UnlockByIAP", arrayOfUnlockByIAP.ToArray());
		PlayerPrefsX.SetBoolArray("UnlockByXP", arrayOfUnlockByXP.ToArray());
		PlayerPrefsX.SetBoolArray("UnlockByBluePrints", arrayOfUnlockByBluePrints.ToArray());
		PlayerPrefsX.SetBoolArray("UnlockByKeys", arrayOfUnlockByKeys.ToArray());
		PlayerPrefsX.SetBoolArray("UnlockByAds", arrayOfUnlockByAds.ToArray());
		PlayerPrefsX.SetStringArray("IAP_id", arrayOfIAP_id.ToArray());
		PlayerPrefsX.SetStringArray("IAPValue", arrayOfIAPValue.ToArray());
		PlayerPrefsX.SetIntArray("CoinValue", arrayOfCoinValue.ToArray());
		PlayerPrefsX.SetIntArray("LoanCoinValue", arrayOfLoanCoinValue.ToArray());
		PlayerPrefsX.SetIntArray("XPValue", arrayOfXPValue.ToArray());
		PlayerPrefsX.SetIntArray("BluePrintsValue", arrayOfBluePrintsValue.ToArray());
		PlayerPrefsX.SetIntArray("KeysValue", arrayOfKeysValue.ToArray());
		PlayerPrefsX.SetIntArray("AdsValue", arrayOfAdsValue.ToArray());
		PlayerPrefsX.SetBoolArray("IsAssetBundle", arrayOfIsAssetBundle.ToArray());
		PlayerPrefsX.SetStringArray("CarCategory", arrayOfCarCategory.ToArray());


		arrayOfCarName.Clear();
		arrayOfCarAssetName.Clear();
		arrayOfCarNumbInGarage.Clear();
		arrayOfGarageCamMargin.Clear();
		arrayOfHeightOffset.Clear();
		arrayOfHealth.Clear();
		arrayOfSpeed.Clear();
		arrayOfCarType.Clear();
		arrayOfColorOption.Clear();
		arrayOfPalleteColor_1.Clear();
		arrayOfPalleteColor_2.Clear();
		arrayOfPalleteColor_3.Clear();
		arrayOfPalleteColor_4.Clear();
		arrayOfSelectedColor.Clear();
		arrayOfIsCarUnlocked.Clear();
		arrayOfUnlockByCoin.Clear();
		arrayOfUnlockByIAP.Clear();
		arrayOfUnlockByXP.Clear();
		arrayOfUnlockByBluePrints.Clear();
		arrayOfUnlockByKeys.Clear();
		arrayOfUnlockByAds.Clear();
		arrayOfIAP_id.Clear();
		arrayOfIAPValue.Clear();
		arrayOfCoinValue.Clear();
		arrayOfLoanCoinValue.Clear();
		arrayOfXPValue.Clear();
		arrayOfBluePrintsValue.Clear();
		arrayOfKeysValue.Clear();
		arrayOfAdsValue.Clear();
		arrayOfIsAssetBundle.Clear();
		arrayOfCarCategory.Clear();

        GenerateDynamicCarList(isOnline);
    }

	/// <summary>
	/// Reads the parallel arrays back from PlayerPrefsX and builds one _DynamicCarProperties per
	/// entry. It then refreshes the sorted lists and initializes LevelPackManager; after an online
	/// load it also queries store products.
	/// </summary>
	public void GenerateDynamicCarList(bool isOnline)
	{
		string[] tempCarName;
		string[] tempCarAssetName;
		int[] tempCarNumbInGarage;
		float[] tempGarageCamMargin;
		float[] tempHeightOffset;
		int[] tempHealth;
		int[] tempSpeed;
		string[] tempCarType;
		string[] tempColorOption;
		string[] tempPalleteColor_1;
		string[] tempPalleteColor_2;
		string[] tempPalleteColor_3;
		string[] tempPalleteColor_4;
		int[] tempSelectedColor;
		bool[] tempIsCarUnlocked;
		bool[] tempUnlockByCoin;
		bool[] tempUnlockByIAP;
		bool[] tempUnlockByXP;
		bool[] tempUnlockByBluePrints;
		bool[] tempUnlockByKeys;
		bool[] tempUnlockByAds;

		string[] tempIAP_id;
		string[] tempIAPValue;
		int[] tempCoinValue;
		int[] tempLoanCoinValue;
		int[] tempXPValue;
		int[] tempBluePrintsValue;
		int[] tempKeysValue;
		int[] tempAdsValue;
		bool[] tempIsAssetBundle;
		string[] tempCarCategory;



		tempCarName = PlayerPrefsX.GetStringArray("CarName");
		tempCarAssetName = PlayerPrefsX.GetStringArray("CarAssetName");
		tempCarNumbInGarage = PlayerPrefsX.GetIntArray("CarNumbInGarage");
		tempGarageCamMargin = PlayerPrefsX.GetFloatArray("GarageCamMargin");
		tempHeightOffset = PlayerPrefsX.GetFloatArray("HeightOffset");
		tempHealth = PlayerPrefsX.GetIntArray("Health");
		tempSpeed = PlayerPrefsX.GetIntArray("Speed");
		tempCarType = PlayerPrefsX.GetStringArray("CarType");
		tempColorOption = PlayerPrefsX.GetStringArray("ColorOption");
		tempPalleteColor_1 = PlayerPrefsX.GetStringArray("PalleteColor_1");
		tempPalleteColor_2 = PlayerPrefsX.GetStringArray("PalleteColor_2");
		tempPalleteColor_3 = PlayerPrefsX.GetStringArray("PalleteColor_3");
		tempPalleteColor_4 = PlayerPrefsX.GetStringArray("PalleteColor_4");
		tempSelectedColor = PlayerPrefsX.GetIntArray("SelectedColor");
		tempIsCarUnlocked = PlayerPrefsX.GetBoolArray("IsCarUnlocked");
		tempUnlockByCoin = PlayerPrefsX.GetBoolArray("UnlockByCoin");
		tempUnlockByIAP = PlayerPrefsX.GetBoolArray("UnlockByIAP");
		tempUnlockByXP = PlayerPrefsX.GetBoolArray("UnlockByXP");
		tempUnlockByBluePrints = PlayerPrefsX.GetBoolArray("UnlockByBluePrints");
		tempUnlockByKeys = PlayerPrefsX.GetBoolArray("UnlockByKeys");
		tempUnlockByAds = PlayerPrefsX.GetBoolArray("UnlockByAds");
		tempIAP_id = PlayerPrefsX.GetStringArray("IAP_id");
		tempIAPValue = PlayerPrefsX.GetStringArray("IAPValue");
		tempCoinValue = PlayerPrefsX.GetIntArray("CoinValue");
		tempLoanCoinValue = PlayerPrefsX.GetIntArray("LoanCoinValue");
		tempXPValue = PlayerPrefsX.GetIntArray("XPValue");
		tempBluePrintsValue = PlayerPrefsX.GetIntArray("BluePrintsValue");
		tempKeysValue = PlayerPrefsX.GetIntArray("KeysValue");
		tempAdsValue = PlayerPrefsX.GetIntArray("AdsValue");
		tempIsAssetBundle = PlayerPrefsX.GetBoolArray("IsAssetBundle");
		tempCarCategory = PlayerPrefsX.GetStringArray("CarCategory");


		// The array size comes from CarName, so every other stored array must be at least as long
		// or the loop throws IndexOutOfRangeException.
		DynamicCars = new _DynamicCarProperties[tempCarName.Length];

		for (int countCars = 0; countCars < PlayerPrefsX.GetStringArray("CarName").Length; countCars++)
		{
			DynamicCars[countCars]._CarName = tempCarName[countCars];
			DynamicCars[countCars]._CarAssetName = tempCarAssetName[countCars];
			DynamicCars[countCars]._CarNumbInGarage = tempCarNumbInGarage[countCars];
			DynamicCars[countCars]._GarageCamMargin = tempGarageCamMargin[countCars];
			DynamicCars[countCars]._heightOffset = tempHeightOffset[countCars];
			DynamicCars[countCars]._Health = tempHealth[countCars];
			// Enum.Parse throws if the stored text is not a member name of VehicleTypes; the same
			// rule applies to color option and category.
			DynamicCars[countCars]._CarType = (VehicleTypes)Enum.Parse(typeof(VehicleTypes), tempCarType[countCars].ToString());
			DynamicCars[countCars]._ColorOption = (VehicleColorTypes)Enum.Parse(typeof(VehicleColorTypes), tempColorOption[countCars].ToString());
			DynamicCars[countCars]._PalleteColor_1 = hexToColor(tempPalleteColor_1[countCars]);
			DynamicCars[countCars]._PalleteColor_2 = hexToColor(tempPalleteColor_2[countCars]);
			DynamicCars[countCars]._PalleteColor_3 = hexToColor(tempPalleteColor_3[countCars]);
			DynamicCars[countCars]._PalleteColor_4 = hexToColor(tempPalleteColor_4[countCars]);

			// Stored speed is divided by 1.3 and truncated toward zero: 130 becomes 100, and 100
			// becomes 76.
			DynamicCars[countCars]._Speed = (int)(tempSpeed[countCars]/1.3f);

			DynamicCars[countCars]._SelectedColor = tempSelectedColor[countCars];
			DynamicCars[countCars]._IsCarUnlocked = tempIsCarUnlocked[countCars];
			DynamicCars[countCars]._UnlockByCoin = tempUnlockByCoin[countCars];
			DynamicCars[countCars]._UnlockByIAP = tempUnlockByIAP[countCars];
			DynamicCars[countCars]._UnlockByXP = tempUnlockByXP[countCars];
			DynamicCars[countCars]._UnlockByBluePrints = tempUnlockByBluePrints[countCars];
			DynamicCars[countCars]._UnlockByKeys = tempUnlockByKeys[countCars];
			DynamicCars[countCars]._UnlockByAds = tempUnlockByAds[countCars];
			DynamicCars[countCars]._IAP_id = tempIAP_id[countCars];
			DynamicCars[countCars]._IAPValue = tempIAPValue[countCars];
			DynamicCars[countCars]._CoinValue = tempCoinValue[countCars];
			DynamicCars[countCars]._LoanCoinValue = tempLoanCoinValue[countCars];
			DynamicCars[countCars]._XPValue = tempXPValue[countCars];
			DynamicCars[countCars]._KeysValue = tempKeysValue[countCars];
			DynamicCars[countCars]._BluePrintsValue = tempBluePrintsValue[countCars];
			DynamicCars[countCars]._AdsValue = tempAdsValue[countCars];
			DynamicCars[countCars]._IsAssetBundle = tempIsAssetBundle[countCars];
			DynamicCars[countCars]._CarCategory = (VehicleCategory)Enum.Parse(typeof(VehicleCategory), tempCarCategory[countCars].ToString());

			// Sets the global flag once any car is an asset bundle; this method never clears it
			// back to false.
			if(DynamicCars[countCars]._IsAssetBundle == true)
			{
				if(RALVENIXGameConstants.isAssetBundleCars == false)
				{
					RALVENIXGameConstants.isAssetBundleCars = true;
				}
			}
		}


        UpdateCategoryLists();

		LevelPackManager.Instance.Initialize();
		if(isOnline)
		{
			G2WIAPHelper.instance.QueryProducts();
			CheckForAddedCarsUnlocked();
		}
	}

	public void CheckForAddedCarsUnlocked()
	{
	}


	/// <summary>
	/// Converts "RRGGBB" or "RRGGBBAA", with an optional "0x" or "#" prefix, to a Color. For
	/// example, "#FF8000" gives r 255, g 128, b 0 and alpha 255. The exact text "NULL" gives
	/// transparent black. Fewer than six hex digits make Substring throw, and non-hex characters
	/// make byte.Parse throw.
	/// </summary>
	public static Color hexToColor(string hex)
	{
		if(hex != "NULL")
		{
			hex = hex.Replace("0x", "");//in case the string is formatted 0xFFFFFF
			hex = hex.Replace("#", "");//in case the string is formatted #FFFFFF
			byte a = 255;//assume fully visible unless specified in hex
			byte r = byte.Parse(hex.Substring(0,2), NumberStyles.HexNumber);
			byte g = byte.Parse(hex.Substring(2,2), NumberStyles.HexNumber);
			byte b = byte.Parse(hex.Substring(4,2), NumberStyles.HexNumber);
			//Only use alpha if the string has enough characters
			if(hex.Length == 8){
				a = byte.Parse(hex.Substring(6,2), NumberStyles.HexNumber);
			}
			return new Color32(r, g, b, a);
		}
		else
		{
			return new Color32(0, 0, 0, 0);
		}
	}

	void OnApplicationFocus(bool hasFocus)
	{


	}

	bool isPaused = false;
	void OnApplicationPause(bool pauseStatus)
	{
		
	}

	/// <summary>
	/// Returns the type of the first car in SortedDynamicCars whose name matches exactly, so it
	/// depends on UpdateCategoryLists having run.
	/// </summary>
	public VehicleTypes GetCurrentCarType(string carName)
	{
		return SortedDynamicCars.Find(x => x._CarName == carName)._CarType;
	}
	public VehicleCategory GetCurrentCarCategory(string carName)
	{
		return SortedDynamicCars.Find(x => x._CarName == carName)._CarCategory;
	}

	/// <summary>
	/// Rebuilds SortedDynamicCars from DynamicCars ordered by garage number. Each category slot
	/// then gets its enum name by index and the cars whose category equals
	/// (VehicleCategory)catCount. The name and the value refer to the same member only when the
	/// enum values run 0 to N-1 in declaration order.
	/// </summary>
	public void UpdateCategoryLists()
	{
		SortedDynamicCars.Clear();
		for (int dynamicCarCount = 0; dynamicCarCount < DynamicCars.Length; dynamicCarCount++)
		{
			SortedDynamicCars.Add(DynamicCars[dynamicCarCount]);
		}
		SortedDynamicCars = SortedDynamicCars.OrderBy(x => x._CarNumbInGarage).ToList();
		for (int catCount = 0; catCount < SortedCategoryCars.Length; catCount++)
		{
			SortedCategoryCars[catCount]._SortedCarsList.Clear();
			SortedCategoryCars[catCount]._categoryName = Enum.GetNames(typeof(VehicleCategory))[catCount];
			SortedCategoryCars[catCount]._SortedCarsList = SortedDynamicCars.Where(x => x._CarCategory == (VehicleCategory)catCount).ToList();
			SortedCategoryCars[catCount]._SortedCarsList = SortedCategoryCars[catCount]._SortedCarsList.OrderBy(x => x._CarNumbInGarage).ToList();
		}
    }

    /// <summary>
    /// Saves an unlocked flag per car name, saving PlayerPrefs after each one. It clears the coin,
    /// IAP and XP unlock routes on DynamicCars, then marks the all-cars pack and every category
    /// pack unlocked, saving each category by its enum name.
    /// </summary>
    public void UnlockAllCars()
    {
        Debug.Log("Unlocking all cars");
        for (int dynamicCarCount = 0; dynamicCarCount < DynamicCars.Length; dynamicCarCount++)
        {
            Prime31.P31Prefs.setBool(RALVENIXGameConstants.KEY_ISCARUNLOCKED + DynamicCars[dynamicCarCount]._CarName, true);
            PlayerPrefs.Save();
            DynamicCars[dynamicCarCount]._IsCarUnlocked = true;
            DynamicCars[dynamicCarCount]._UnlockByCoin = false;
            DynamicCars[dynamicCarCount]._UnlockByIAP = false;
            DynamicCars[dynamicCarCount]._UnlockByXP = false;
        }
        G2WIAPHelper.instance.Store_IAPPacks[(int)IAP_StorePacks.ALL_CARS]._isUnlocked = true;
        foreach (VehicleCategory c in System.Enum.GetValues(typeof(VehicleCategory)))
        {
            G2WIAPHelper.instance.Category_IAPPacks[(int)c]._isUnlocked = true;
            Prime31.P31Prefs.setBool(RALVENIXGameConstants.KEY_ISCARCATEGORYPURCHASED + c.ToString(), true);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// categoryIndex must be a valid category slot, from 0 to the category count minus one.
    /// </summary>
    public void UnlockAllCategoryCars(int categoryIndex)
    {
        // Works on the category's sorted list, copying each entry, changing the copy and storing
        // it back in the same slot.
        for (int dynamicCarCount = 0; dynamicCarCount < SortedCategoryCars[categoryIndex]._SortedCarsList.Count; dynamicCarCount++)
        {
            _DynamicCarProperties tempDynamicCar = SortedCategoryCars[categoryIndex]._SortedCarsList[dynamicCarCount];
            Prime31.P31Prefs.setBool(RALVENIXGameConstants.KEY_ISCARUNLOCKED + tempDynamicCar._CarName, true);
            PlayerPrefs.Save();
            tempDynamicCar._IsCarUnlocked = true;
            tempDynamicCar._UnlockByCoin = false;
            tempDynamicCar._UnlockByIAP = false;
            tempDynamicCar._UnlockByXP = false;
            SortedCategoryCars[categoryIndex]._SortedCarsList[dynamicCarCount] = tempDynamicCar;
        }
        // The purchased flag here is keyed by the numeric index, while UnlockAllCars keys the same
        // prefix by enum name.
        Prime31.P31Prefs.setBool(RALVENIXGameConstants.KEY_ISCARCATEGORYPURCHASED + categoryIndex.ToString(), true);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// True when any car has no saved unlocked flag and its coin value is strictly below the
    /// current balance. With a balance of 500, a locked car costing 500 does not count, but one
    /// costing 499 does.
    /// </summary>
    public bool CheckifCarIsUnlockablebyCoinBalance()
    {
		return SortedDynamicCars.Exists(x => (Prime31.P31Prefs.getBool(RALVENIXGameConstants.KEY_ISCARUNLOCKED + x._CarName) == false) && (x._CoinValue < ScoreManager.GetCoinBalance()));
    }

}

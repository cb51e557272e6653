/*
 * Runs the car-selection garage: it loads the car catalogue, shows one car at carSpawnPoint, and
 * lets the player step through cars by category, unlock them with coins, blueprints, keys, videos
 * or in-app purchase, recolour them and pick one to play. The shown car is
 * LocalGarageOrder[Last_Current_Index]. _Next, _Previous and SetCarCategory move that shared
 * index, destroy the old model, then either instantiate a Resources prefab or ask LevelPackManager
 * to load or download an asset bundle, whose results come back through the public
 * InstantiateAssetBundle methods. Each frame, Update eases the main camera toward the view stored
 * for the current vehicle type.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.SceneManagement;

using System.Collections.Generic;

using System.Collections;

using System;

using GameFramework.UI.Dialogs.Components;
using GameFramework.GameObjects.Components;
using Prime31;
public class BaseGarage : MonoBehaviour
{
	/// <summary>
	/// Set by the first instance to run Awake. Later instances leave it pointing at that first one,
	/// and nothing in this class clears it.
	/// </summary>
	public static BaseGarage _inst;
	public int totalcars=22;

	[Header("VEHICLE DATA")]
	public List<_DynamicCarProperties> LocalGarageOrder = new List<_DynamicCarProperties> ();
	/// <summary>
	/// Raised with the entry at Last_Current_Index whenever CurrentVisibleCar is assigned and
	/// whenever Init runs.
	/// </summary>
	public VehicleEvent _vehicleChanged; 
	public VehicleEvent _vehicleSelected;
	public VehicleCategoryEvent _categoryChanged;
	private Cars _currentCarScript;
    public float GarageCamMargin;
    public float HeightOffset;
	[HideInInspector]
	public GameObject CurrentVisibleCar{
		get{ 
			return _currentVisibleCar;
		}
		set{ 
			_currentVisibleCar = value; 
			 _DynamicCarProperties currentProps = LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index];


			_currentCarScript = value.GetComponent<Cars> ();

			_vehicleChanged.Invoke(currentProps);
		}
	}
	GameObject _currentVisibleCar;
    /// <summary>
    /// Being static, it keeps its value across instances and scene loads. SetCameraAngleAndColor
    /// writes it, and SetCamera3 turns its name into a CarTypeData asset path every frame.
    /// </summary>
    public static VehicleTypes curVehicleType;
    VehicleColorTypes curVehicleColorTypes;

    /// <summary>
    /// Divisor that GetSpeedBars uses to turn a speed into a whole number of bars.
    /// </summary>
    public float speedbarvalue=37f;
    private CarTypeData carTypeData;
    public Transform carSpawnPoint;
    /// <summary>
    /// Field of view the main camera eases toward each frame. SetCamera3 overwrites it from
    /// CarTypeData unless AutoAdjustCam is set.
    /// </summary>
    public float newFOV=50;

    [SerializeField]
    bool AutoAdjustCam;
	/// <summary>
	/// Gates Update's re-enabling of the Next and Previous buttons for asset-bundle cars. _Next and
	/// _Previous set it to false, so the buttons stay hidden while a bundle car loads.
	/// </summary>
	public bool ShowNextPrevButton=true;
	/// <summary>
	/// Position that SetCamera3 eases the camera toward. It is refreshed each frame from
	/// CarTypeData unless AutoAdjustCam is set.
	/// </summary>
	public Vector3 camTargetPos { get; set; }
	/// <summary>
	/// Plain access to the cached Cars script. Setting it here does not touch CurrentVisibleCar or
	/// raise _vehicleChanged.
	/// </summary>
	public Cars CurrentCarScript{
		get{
			return _currentCarScript;
		}set{
			_currentCarScript = value; 
		}
	}
    /// <summary>
    /// Messages shown on the loading and download panels in rotation. The shared
    /// DownloadingTextCount indexes them and wraps back to 0 after the last one, so its valid range
    /// is 0 to Length - 1.
    /// </summary>
    private string[] DownloadingCarText = {
        "WE’RE REVVING UP THE ENGINES. \nGET READY TO ZOOM!",
        "A FEW SECONDS MORE. YOUR MEAN MACHINE IS GETTING BUFFED!",
        "HOLD ON… WE’RE ADDING THE FINISHING TOUCHES TO YOUR CAR!",
        "ALMOST DONE… \nTHE POLISH JOB WILL MAKE YOUR CAR AS GOOD AS NEW!",
        "HANG ON… WE ARE GETTING ALL FUELED UP!"
    };

	/// <summary>
	/// Number of DynamicCars entries that ReInit and Reiterate_Cars scan for unlock keys. Start
	/// sets it from SortedDynamicCars.Count and ReLoadLocalGarage from DynamicCars.Length, so both
	/// collections must hold the same cars for the loops to cover every car.
	/// </summary>
	int CurrentListSize;
	/// <summary>
	/// Parsed catalogue JSON. Only its Version field is read here; it is compared against
	/// dynamicVersionDynamicCars to decide whether CarDynamicData reloads the garage data.
	/// </summary>
	public SimpleJSON.JSONNode carDynamic_Data;
	public SimpleJSON.JSONNode root_values;
	string json_carDynamic_Data_string;
	string rootjsonstring;

	[Header("BUTTONS")]
	public Button NextButton;
	public Button PreviousButton;
	public GameObject CategoryUpBtn;
	public GameObject CategoryDownBtn;
	public GameObject CarCategoryScroll;
	public GameObject CarCategoryIAPButton;
	public Text coinBalance;
	public Text ComboPrice;
	public GameObject ComboButton;
	public Button BackButton;

	[Header("POPUPS")]
	public GameObject GarageGreetingsPopup;

	/// <summary>
	/// Orbit script on the main camera. Its garageBaseObject is the parent of every spawned model,
	/// and Awake and Start both fetch it before any car is generated.
	/// </summary>
	MouseOrbitImproved _mouseRotator;


	/// <summary>
	/// Restores normal time scale, which a paused game may have left at another value. It then
	/// loads the bundled catalogue first, so data exists offline. The online catalogue is checked
	/// only when the network is reachable and cars come from asset bundles.
	/// </summary>
	void Awake() 
	{
		if (_inst == null)
		{
			_inst = this;
		}

        Time.timeScale = 1f;
        RALVENIXGameConstants.isCarsDynamicDataLoaded = false;

		LoadCarDataOffline();
		if(Application.internetReachability!=NetworkReachability.NotReachable)
			if (RALVENIXGameConstants.isAssetBundleCars)
				StartCoroutine ("checkForManifestVersion");



        // Clears the flag that _Next and HandleAssetBundle raise during a foreground download.
        RALVENIXGameConstants.stopAutoDownload=false;

        _mouseRotator = Camera.main.GetComponent<MouseOrbitImproved>();
	}

	/// <summary>
	/// Fetches the online catalogue JSON and, on any download error, falls back to the same bundled
	/// resource LoadCarDataOffline reads. A higher Version than the stored one shows the loading
	/// popup with the next rotating message and reloads the garage data. An equal or lower Version
	/// starts one background bundle download instead. For example, stored 1.1 with remote 1.2
	/// reloads; remote 1.1 downloads. Either way LocalGarageOrder is then reset to the current
	/// category's list.
	/// </summary>
	IEnumerator checkForManifestVersion(){

        Debug.Log("car_dynamic_data_url " + RALVENIXGameConstants.CarsDynamicDataURL);

		WWW www_CD = new WWW (RALVENIXGameConstants.CarsDynamicDataURL);
		yield return www_CD;

		if (www_CD.error == null)
			json_carDynamic_Data_string = www_CD.text;
		else {
            Debug.Log ("ERROR: " + www_CD.error);
			TextAsset total_data = (TextAsset)Resources.Load ("Android/Car_Data_DA2_android_1_1", typeof(TextAsset));
			json_carDynamic_Data_string = total_data.text;
		}

		carDynamic_Data = SimpleJSON.JSON.Parse (json_carDynamic_Data_string);
        if (carDynamic_Data["Version"].AsFloat > (RALVENIXGameConstants.dynamicVersionDynamicCars)){
            GarageLoadingPopupText.text = DownloadingCarText[RALVENIXGameConstants.DownloadingTextCount];
            // Advances and wraps the message index. With five messages, a count of 4 shows the
            // last message and the count then returns to 0.
            RALVENIXGameConstants.DownloadingTextCount++;
            if (RALVENIXGameConstants.DownloadingTextCount >= DownloadingCarText.Length)
            {
                RALVENIXGameConstants.DownloadingTextCount = 0;
            }
            if (GarageLoadingPopup)
            {
                GarageLoadingPopup.SetActive(true);
            }
            CarDynamicData.carDynamicData.LoadGarageData ();
        }
        else
        {
            StartBackgroundDownload();
        }

        // The stored category name is converted to VehicleCategory with SUV passed as the fallback
        // value. Its int position indexes SortedCategoryCars.
        int _curCategoryNo = (int) EnumHelper.ToEnum<VehicleCategory>(RALVENIXGameConstants.CurrentCarCategory, VehicleCategory.SUV ) ;//set to SUV else last played category
        LocalGarageOrder = CarDynamicData.carDynamicData.SortedCategoryCars[_curCategoryNo]._SortedCarsList;
	}

	/// <summary>
	/// Parses the catalogue bundled in Resources so garage data is available before, or without,
	/// the network check. The resource must exist: Resources.Load returns null for a missing path,
	/// and reading .text would then throw.
	/// </summary>
	void LoadCarDataOffline(){
		TextAsset total_data = (TextAsset)Resources.Load ("Android/Car_Data_DA2_android_1_1", typeof(TextAsset));
		json_carDynamic_Data_string = total_data.text;

		carDynamic_Data = SimpleJSON.JSON.Parse (json_carDynamic_Data_string);
		if (carDynamic_Data["Version"].AsFloat > (RALVENIXGameConstants.dynamicVersionDynamicCars)){
			CarDynamicData.carDynamicData.LoadGarageData ();
		}
	}

    GameObject tempCar;

    /// <summary>
    /// Loads assets named "1" through "15" one after another, each from the bundle of the same
    /// name, and waits for each request before starting the next. If the manager returns no
    /// request, the coroutine stops there. After all fifteen it clones the current car at the spawn
    /// point into tempCar.
    /// </summary>
    protected IEnumerator InstantiateGameObjectAsync()
    {
        float startTime = Time.realtimeSinceStartup;

        for (int i = 0; i < 15; i++)
        {
            AssetBundles.AssetBundleLoadAssetOperation request =
                AssetBundles.AssetBundleManager.LoadAssetAsync((i + 1).ToString(), (i + 1).ToString(), typeof(GameObject));
            if (request == null)
                yield break;
            yield return StartCoroutine(request);
        }

        // Cloning happens only while a car is shown.
        if (CurrentVisibleCar != null)
        {
            tempCar = Instantiate(CurrentVisibleCar, carSpawnPoint.position, carSpawnPoint.rotation);
        }

        float elapsedTime = Time.realtimeSinceStartup - startTime;
    }

	/// <summary>
	/// Runs after Awake has loaded the catalogue. It logs first-open and pause-exit analytics,
	/// shows the greeting popup once per flag, makes sure CurrentCar names a real car, and restores
	/// the saved car's index. It then builds the category view through SetCarCategory.
	/// </summary>
	void Start ()
	{
		// The PlayerPrefs key doubles as a once-only flag, so this event is logged only while the
		// key is absent.
		if (!PlayerPrefs.HasKey ("ftue_open_garage")) {
			RALVENIXFirebaseHelper.LogFireBaseEvent ("ftue_open_garage", "tap", "tap");
			PlayerPrefs.SetInt ("ftue_open_garage", 1);
		}
        // Entering from the pause screen counts as leaving the level. An end_level event with
        // closing balances and the reason abandoned_pause_garage is logged here.
        if (RALVENIXGameConstants.garageSource == "pause_screen")
        {
            RALVENIXFirebaseHelper.LogFireBaseEvent("end_level", "chapter_name", RALVENIXGameConstants.gameModePlayed.ToString().ToLower());
            if (RALVENIXGameConstants.gameModePlayed == GameMode.Academy)
                RALVENIXFirebaseHelper.LogFireBaseEvent("end_level", "chapter_played", RALVENIXGameConstants.difficultyPlayed.ToString().ToLower());
			else if (RALVENIXGameConstants.gameModePlayed == GameMode.Extreme)
				RALVENIXFirebaseHelper.LogFireBaseEvent("end_level", "chapter_played", "extreme");
            else
                RALVENIXFirebaseHelper.LogFireBaseEvent("end_level", "chapter_played", "day");
            RALVENIXFirebaseHelper.LogFireBaseEvent("end_level", "current_level_played", RALVENIXGameConstants.LastPlayedLevelNo);
            RALVENIXFirebaseHelper.LogFireBaseEvent("end_level", "closing_coin_balance", ScoreManager.GetCoinBalance());
            RALVENIXFirebaseHelper.LogFireBaseEvent("end_level", "closing_bp_balance", ScoreManager.GetBluePrintsBalance());
            RALVENIXFirebaseHelper.LogFireBaseEvent("end_level", "closing_key_balance", ScoreManager.GetKeysBalance());
            RALVENIXFirebaseHelper.LogFireBaseEvent("end_level", "end_reason", "abandoned_pause_garage", true);
        }
     
        if (RALVENIXGameConstants.isGarageGreeting)
        {
            RALVENIXGameConstants.isGarageGreeting = false;
            GarageGreetingsPopup.SetActive(true);
        }

		_mouseRotator =Camera.main. GetComponent<MouseOrbitImproved>();

		CurrentListSize = CarDynamicData.carDynamicData.SortedDynamicCars.Count;
		// A saved car name that is missing from the catalogue falls back to DefaultCar. Later Find
		// and IndexOf lookups by CurrentCar then succeed as long as DefaultCar is in the
		// catalogue.
		if (!CarDynamicData.carDynamicData.SortedDynamicCars.Exists (x => x._CarName == RALVENIXGameConstants.CurrentCar)) {
			Debug.Log ("Car Not found");
			RALVENIXGameConstants.CurrentCar = RALVENIXGameConstants.DefaultCar;
		}
		RALVENIXGameConstants.CurrentCar = RALVENIXGameConstants.CurrentCar;
		// Three cases. A saved car with no pending unlock blip jumps to that car's category and
		// index. A pending blip is consumed and the existing index is kept. No saved car starts at
		// index 0. SetCarCategory below then resets the index to 0, and GenerateCar restores the
		// saved car's index only when the category equals GetCarCategoryForGarage.
		if (PlayerPrefs.HasKey ("CurrentCar") && !RALVENIXGameConstants.CarUnlockBlip) {
			_DynamicCarProperties chosenCar = CarDynamicData.carDynamicData.SortedDynamicCars.Find (x => x._CarName == RALVENIXGameConstants.CurrentCar);

			RALVENIXGameConstants.CurrentCarCategory = RALVENIXGameConstants.GetCarCategoryForGarage;
			LocalGarageOrder = CarDynamicData.carDynamicData.SortedCategoryCars [(int)EnumHelper.ToEnum <VehicleCategory> (RALVENIXGameConstants.CurrentCarCategory, VehicleCategory.SUV)]._SortedCarsList;
			RALVENIXGameConstants.Last_Current_Index = LocalGarageOrder.IndexOf (LocalGarageOrder.Find (x => x._CarName == RALVENIXGameConstants.CurrentCar));
		} else if (PlayerPrefs.HasKey ("CurrentCar") && RALVENIXGameConstants.CarUnlockBlip) {
			RALVENIXGameConstants.CarUnlockBlip = false;
		} else {
			RALVENIXGameConstants.Last_Current_Index = 0;
		}
		SetCarCategory (RALVENIXGameConstants.CurrentCarCategory);
    }


	/// <summary>
	/// Returns true only when every DynamicCars entry has its unlock key set in P31Prefs; for
	/// example, 21 of 22 unlocked gives false. An empty array compares 0 with 0 and so returns
	/// true.
	/// </summary>
	public bool CheckForDriveEmAll(){
		int noOfCarsUnlocked = 0;
		for (int i = 0; i < CarDynamicData.carDynamicData.DynamicCars.Length; i++) {
			if (Prime31.P31Prefs.getBool (RALVENIXGameConstants.KEY_ISCARUNLOCKED + CarDynamicData.carDynamicData.DynamicCars [i]._CarName)) {
				noOfCarsUnlocked++;
			}
		}
		if (noOfCarsUnlocked == CarDynamicData.carDynamicData.DynamicCars.Length) {
			return true;
		} else {

			return false;
		}

	}

	/// <summary>
	/// Loads the CarTypeData asset at Resources path CarTypeData/&lt;type&gt;, where type is a
	/// VehicleTypes name. When none exists it creates a runtime instance and calls its Init, so
	/// SetCamera3 always has data. This runs every frame through SetCamera3, so for a type without
	/// an asset the fallback instance is created anew each frame.
	/// </summary>
	private void LoadCarTypeData(string CarTyp){ 
		string PathToFile= "CarTypeData/" + CarTyp;
		carTypeData = Resources.Load<CarTypeData> (PathToFile); 
		if (carTypeData == null) 
		{
			carTypeData = ScriptableObject.CreateInstance<CarTypeData>();
			carTypeData.Init ();
		}
	}

	/// <summary>
	/// Divides by 1024 until the value drops under 1024 or the largest suffix is reached, keeping
	/// the last quotient as a double so two decimals show. Examples: 1536 gives "1.5 KB", 500 gives
	/// "500 B", and 3,221,225,472 gives "3 GB". The long bytes is integer-divided, so only dblBytes
	/// carries the fraction.
	/// </summary>
	static String FormatBytes(long bytes)
	{
		string[] Suffix = { "B", "KB", "MB", "GB", "TB" };
		int i;
		double dblBytes = bytes;

		for (i = 0; i < Suffix.Length && bytes >= 1024; i++, bytes /= 1024)
		{
			dblBytes = bytes / 1024.0;
		}
		return String.Format("{0:0.##} {1}", dblBytes, Suffix[i]);
	}

	/// <summary>
	/// Builds the view for Last_Current_Index after a category change. It first starts ReInit,
	/// which re-reads unlock keys and later raises _vehicleChanged. An empty category returns right
	/// after that. Three loading paths follow: a Resources prefab (or DefaultCar's prefab when the
	/// named one is missing), an already downloaded or in-memory bundle through LoadBundle, or a
	/// fresh download when free space is high enough. With too little space it steps back with
	/// _Previous and reports full storage.
	/// </summary>
	void GenerateCar(){
		StartCoroutine (ReInit ());
		if (LocalGarageOrder.Count <= 0)
			return;

		string garageCategory = RALVENIXGameConstants.GetCarCategoryForGarage;
		// Only in the category GetCarCategoryForGarage does the view jump to the selected car;
		// other categories keep the 0 that SetCarCategory set. This assumes CurrentCar is in the
		// list: otherwise Find gives null and IndexOf then gives -1.
		if (RALVENIXGameConstants.CurrentCarCategory == garageCategory) {
			RALVENIXGameConstants.Last_Current_Index = LocalGarageOrder.IndexOf (LocalGarageOrder.Find (x => x._CarName == RALVENIXGameConstants.CurrentCar));
		}

		if (!LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._IsAssetBundle) {
			if (Resources.Load ("CarsPrefab/" + ((LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._CarName.ToString ())))) {
				CurrentVisibleCar = Instantiate (Resources.Load ("CarsPrefab/" + ((LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._CarName.ToString ()))), carSpawnPoint.position, carSpawnPoint.rotation) as GameObject;
			} else {
				CurrentVisibleCar = Instantiate (Resources.Load ("CarsPrefab/" + RALVENIXGameConstants.DefaultCar), carSpawnPoint.position, carSpawnPoint.rotation) as GameObject;
			}
			// Parents the model under the garageBaseObject that the MouseOrbitImproved component
			// on the main camera exposes.
			if (CurrentVisibleCar.transform != null) {
				CurrentVisibleCar.transform.parent = _mouseRotator.garageBaseObject;
			}
		} else if (LevelPackManager.Instance.GetPackStatus (LevelPackManager.Instance.packNames.IndexOf (LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._CarName)) == LevelPackManager.Instance.IS_DOWNLOADED
			|| LevelPackManager.Instance.GetPackStatus (LevelPackManager.Instance.packNames.IndexOf (LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._CarName)) == LevelPackManager.Instance.IS_LOADED_IN_MEMORY) {
			// Marks the bundle load as started from the garage. InstantiateAssetBundleCar clears
			// the flag once a model is created.
			RALVENIXGameConstants.isCacheingFromGarage = true;
			LevelPackManager.Instance.LoadBundle (LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._CarName);
		} else if (SimpleDiskUtils.DiskUtils.CheckAvailableSpace (true) > (20f + (RALVENIXGameConstants.AssetBundleDownloadCarCount * 1.5f))) {
			DownloadingPanel.SetActive (true);
			progressToAdd = 0;
			if (FillImage) {
				FillImage.fillAmount = 0;
			}
			DownloadingText.text = DownloadingCarText [RALVENIXGameConstants.DownloadingTextCount];
			RALVENIXGameConstants.DownloadingTextCount++;
			if (RALVENIXGameConstants.DownloadingTextCount >= DownloadingCarText.Length) {
				RALVENIXGameConstants.DownloadingTextCount = 0;
			}
			// Any exception thrown while starting the download is discarded, and the panel stays
			// open.
			try {
				LevelPackManager.Instance.DownloadLoadBundleFromCacheInv (LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._CarName);
			} catch (Exception) {
			}
		} else {
			_Previous ();
			DialogManager.Instance.ShowInfo ("Oops! Storage is full");
		}

		// Logs one car_view event call per parameter for the car now at Last_Current_Index. car_no
		// is the 1-based position within the category.
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_view", "car_name", LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._CarName);
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_view", "car_no", RALVENIXGameConstants.Last_Current_Index + 1);
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_view", "source", RALVENIXGameConstants.garageSource);
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_view", "session", RALVENIXGameConstants.SessionCounter);
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_view", "days_since_install", DateMaster.instance.returnDays().ToString());
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_view", "gameplays", RALVENIXGameConstants.GamePlayCounter);
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_view", "car_category", RALVENIXGameConstants.CurrentCarCategory);
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_view", "chapter_name", RALVENIXGameConstants.gameModePlayed.ToString ().ToLower ());
		if (RALVENIXGameConstants.gameModePlayed == GameMode.Academy)
			RALVENIXFirebaseHelper.LogFireBaseEvent ("car_view", "chapter_played", RALVENIXGameConstants.difficultyPlayed.ToString ().ToLower ());
		else if (RALVENIXGameConstants.gameModePlayed == GameMode.Extreme)
			RALVENIXFirebaseHelper.LogFireBaseEvent ("car_view", "chapter_played", "extreme");
		else
			RALVENIXFirebaseHelper.LogFireBaseEvent ("car_view", "chapter_played", "day");
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_view", "current_level_played", RALVENIXGameConstants.LastPlayedLevelNo, true);

		// All four navigation buttons are re-enabled here, even on the bundle paths.
		NextButton.gameObject.SetActive (true);
		PreviousButton.gameObject.SetActive (true);
		CategoryUpBtn.SetActive (true);
		CategoryDownBtn.SetActive (true);
		SetCameraAngleAndColor ();
	}

	/// <summary>
	/// Places the named car prefab under the given spawn point and returns it. Unlike the
	/// parameterless overload, it has no DefaultCar fallback. Parenting to spawnPoint makes the
	/// model follow that transform.
	/// </summary>
	GameObject GenerateCar(_DynamicCarProperties car, Transform spawnPoint)
	{
		GameObject _curCar = Instantiate(Resources.Load("CarsPrefab/" +  ((car._CarName.ToString()))),spawnPoint.position,
			spawnPoint.rotation) as GameObject;
		_curCar.transform.parent = spawnPoint;
		 

		return _curCar;
	}


	/// <summary>
	/// Reads the current car's type and colour option from SortedDynamicCars by name.
	/// curVehicleType then selects the camera preset that SetCamera3 loads every frame. While no
	/// model is shown nothing changes, so the camera keeps the previous car's view.
	/// </summary>
	void SetCameraAngleAndColor(){
		if (CurrentVisibleCar != null) {
			_DynamicCarProperties _LocalCar = CarDynamicData.carDynamicData.SortedDynamicCars.Find (x => x._CarName == LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._CarName);
			curVehicleType = _LocalCar._CarType;
			curVehicleColorTypes=_LocalCar._ColorOption;
		}
	}

	/// <summary>
	/// Rounds up the speed divided by speedbarvalue. With the default 37, speed 100 gives 2.7 and
	/// so 3 bars, and speed 0 gives 0. The division happens in float because speedbarvalue is a
	/// float.
	/// </summary>
	int GetSpeedBars ( int speed ){
		return Mathf.CeilToInt (speed / speedbarvalue);
    }

	/// <summary>
	/// Starts at most one download per call. It walks SortedDynamicCars, begins the first
	/// asset-bundle car whose pack is NOT_DOWNLOADED, records that pack's index in downloadingCarNo
	/// for DownloadNextCar, and breaks once tempNoOfCar is positive. An exception for one car moves
	/// on to the next. Without a loaded manifest it only starts LoadManifest, so a later call is
	/// needed to begin a download.
	/// </summary>
	public void StartBackgroundDownload(){
		if (Application.internetReachability != NetworkReachability.NotReachable && SimpleDiskUtils.DiskUtils.CheckAvailableSpace (true) > (20f + (RALVENIXGameConstants.AssetBundleDownloadCarCount * 1.5f))) {
			if (LevelPackManager.Instance.isCarManifestLoaded) {
				for (int i = 0; i < CarDynamicData.carDynamicData.SortedDynamicCars.Count; i++) {
					_DynamicCarProperties car = CarDynamicData.carDynamicData.SortedDynamicCars [i];
					if (car._IsAssetBundle) {
						if (LevelPackManager.Instance.GetPackStatus (LevelPackManager.Instance.packNames.IndexOf (car._CarName)) == LevelPackManager.Instance.NOT_DOWNLOADED) {
							try {
								LevelPackManager.Instance.DownloadLoadBundleFromCacheInv (car._CarName);
								downloadingCarNo = LevelPackManager.Instance.packNames.IndexOf (car._CarName);
								tempNoOfCar++;
								if (tempNoOfCar > 0)
									break;
							} catch (Exception) {
							}
						}
					}
				}
			} else {
				StartCoroutine (LoadManifest ());
			}
		}
	}

	/// <summary>
	/// Continues the background chain in packNames order, not garage order, and shows the 1-based
	/// pack number. The index advances before the download call, so an index past the end of
	/// packNames throws inside the try, is discarded, and stays advanced.
	/// </summary>
	public void DownloadNextCar(){
		if (Application.internetReachability != NetworkReachability.NotReachable && SimpleDiskUtils.DiskUtils.CheckAvailableSpace (true) > (20f + (RALVENIXGameConstants.AssetBundleDownloadCarCount * 1.5f)) && LevelPackManager.Instance.isCarManifestLoaded) {
			try {
				downloadingCarNo++;
				LevelPackManager.Instance.DownloadLoadBundleFromCacheInv (LevelPackManager.Instance.packNames [downloadingCarNo]);
				if (downloadingCarNoText) {
					downloadingCarNoText.text = (downloadingCarNo + 1).ToString ();
				}
			} catch (Exception) {
			}
		}
	}


    /// <summary>
    /// Refreshes unlock flags the same way ReInit does, then waits for end of frame. Because
    /// counter starts at 0, the first run starts a second pass before counter drops to -1. The
    /// second pass sees -1 and does not repeat, so Init runs twice in total.
    /// </summary>
    System.Collections.IEnumerator Reiterate_Cars()
    {
        for (int carCounter = 0; carCounter < CurrentListSize; carCounter++)
        {
            if (Prime31.P31Prefs.getBool(RALVENIXGameConstants.KEY_ISCARUNLOCKED + CarDynamicData.carDynamicData.DynamicCars[carCounter]._CarName))
            {
                CarDynamicData.carDynamicData.DynamicCars[carCounter]._IsCarUnlocked = true;
                CarDynamicData.carDynamicData.DynamicCars[carCounter]._UnlockByCoin = false;
                CarDynamicData.carDynamicData.DynamicCars[carCounter]._UnlockByIAP = false;
                CarDynamicData.carDynamicData.DynamicCars[carCounter]._UnlockByBluePrints = false;
                CarDynamicData.carDynamicData.DynamicCars[carCounter]._UnlockByKeys = false;
            }
        }

        yield return new WaitForEndOfFrame();

        if (counter >= 0)
        {
            StartCoroutine(Reiterate_Cars());
            counter--;
        }

        Init();
    }

    int counter = 0;
    /// <summary>
    /// Re-applies stored unlock keys to the first CurrentListSize entries of DynamicCars, rebuilds
    /// the category lists and re-fetches the current category's list. After 0.25 s it raises
    /// _vehicleChanged through Init. Every purchase and unlock path starts this coroutine. An empty
    /// category skips Init, which would otherwise index an empty list.
    /// </summary>
    public System.Collections.IEnumerator ReInit()
    {
        for (int carCounter = 0; carCounter < CurrentListSize; carCounter++)
        {
            // A stored unlock key overrides the catalogue: the car is marked unlocked and every
            // _UnlockBy route is switched off.
            if (Prime31.P31Prefs.getBool(RALVENIXGameConstants.KEY_ISCARUNLOCKED + CarDynamicData.carDynamicData.DynamicCars[carCounter]._CarName))
            {
                CarDynamicData.carDynamicData.DynamicCars[carCounter]._IsCarUnlocked = true;
                CarDynamicData.carDynamicData.DynamicCars[carCounter]._UnlockByCoin = false;
                CarDynamicData.carDynamicData.DynamicCars[carCounter]._UnlockByIAP = false;
                CarDynamicData.carDynamicData.DynamicCars[carCounter]._UnlockByBluePrints = false;
                CarDynamicData.carDynamicData.DynamicCars[carCounter]._UnlockByKeys = false;
            }
        }
        
        // Runs after the flag loop and before the re-fetch, so the list taken below comes from the
        // updated category lists.
        CarDynamicData.carDynamicData.UpdateCategoryLists();
        
        int _curCategoryNo = (int)EnumHelper.ToEnum <VehicleCategory> (RALVENIXGameConstants.CurrentCarCategory, VehicleCategory.SUV);
        LocalGarageOrder = CarDynamicData.carDynamicData.SortedCategoryCars[_curCategoryNo]._SortedCarsList;
        
        if (LocalGarageOrder.Count > 0)
        {
            yield return new WaitForSeconds(0.25f);
            Init();
        }
    }

	/// <summary>
	/// Last category SetCarCategory applied. It starts empty, so the first call always goes
	/// through.
	/// </summary>
	string previousCategory = string.Empty;
	/// <summary>
	/// Switches to a category unless it equals the last one applied, in which case it returns
	/// without touching the car. It destroys the shown model and unloads its bundle, resets the
	/// index to 0, takes the category's list and syncs UIMagnifyScroller's element. It then builds
	/// the car immediately or, when delay is above 0, through Invoke after that many seconds. A
	/// model already destroyed, for instance by _Next stepping past the end, tests as null and is
	/// skipped.
	/// </summary>
	public void SetCarCategory(string Category,float delay=0){
		if (previousCategory != Category) {
			previousCategory = Category;
		} else {
			return;
		}
		RALVENIXGameConstants.CurrentCarCategory = Category;
		if(CurrentVisibleCar!=null)
		{
			if (CurrentVisibleCar) {
				Destroy (CurrentVisibleCar);
				// The bundle is unloaded by the cached Cars script's carName, which the
				// CurrentVisibleCar setter keeps in step with the shown model.
				Resources.UnloadUnusedAssets ();
				LevelPackManager.Instance.UnloadAB_bundle (_currentCarScript.carName);

				Destroy (CurrentVisibleCar);
			}

		}
		RALVENIXGameConstants.Last_Current_Index = 0;
		int _curCategoryNo = (int)EnumHelper.ToEnum <VehicleCategory> (RALVENIXGameConstants.CurrentCarCategory, VehicleCategory.SUV);//set to SUV else last played category
		LocalGarageOrder = CarDynamicData.carDynamicData.SortedCategoryCars [_curCategoryNo]._SortedCarsList;

		if (UIMagnifyScroller._inst != null)
		UIMagnifyScroller._inst.currentElementNum = UIMagnifyScroller._inst.GetCategoryNumberForGarage (
			EnumHelper.ToEnum <VehicleCategory> (Category, VehicleCategory.SUV));
		
		if (delay > 0)
		Invoke ("GenerateCar", delay);
		else

			GenerateCar ();
	}
	/// <summary>
	/// Raises _vehicleChanged for the entry at Last_Current_Index. The index must lie inside
	/// LocalGarageOrder when this runs.
	/// </summary>
	void Init(){
		_vehicleChanged.Invoke (LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]);
	}

	/// <summary>
	/// Each frame, re-shows Next and Previous when they are hidden: always for Resources cars, and
	/// for bundle cars only while ShowNextPrevButton is true. Both checks are skipped while the
	/// index sits at Count after stepping past the end. SetCamera3 and the fill animation run every
	/// frame regardless.
	/// </summary>
	void Update(){
		if (RALVENIXGameConstants.Last_Current_Index < LocalGarageOrder.Count) {
			if (!LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._IsAssetBundle) {
				if (!NextButton.gameObject.activeInHierarchy) {
					NextButton.gameObject.SetActive (true);
				}
				if (!PreviousButton.gameObject.activeInHierarchy) {
					PreviousButton.gameObject.SetActive (true);
				}
			}
		}

		if (ShowNextPrevButton && RALVENIXGameConstants.Last_Current_Index < LocalGarageOrder.Count) {
			if (LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._IsAssetBundle) {
				if (!NextButton.gameObject.activeInHierarchy) {
					NextButton.gameObject.SetActive (true);
				}
				if (!PreviousButton.gameObject.activeInHierarchy) {
					PreviousButton.gameObject.SetActive (true);
				}
			}
		}
		SetCamera3 ();

		if (startDownloadAnim) {
			ShowDownloadAnim ();
		}
	}

	/// <summary>
	/// Fixed per-type camera positions in local space, eased with a rate of Time.deltaTime. At 60
	/// frames per second, each frame closes about 1/60 of the remaining distance, so the camera
	/// approaches smoothly rather than snapping. Types not listed leave the camera where it is.
	/// </summary>
	void SetCamera(){
		Transform camtr = Camera.main.transform;
		if (curVehicleType == VehicleTypes.BUS) {
			camtr.localPosition = Vector3.Lerp (camtr.localPosition, new Vector3 (-5.65f,1.7f,-17), 1 * Time.deltaTime);
		} else if (curVehicleType == VehicleTypes.MINI_BUS) {
			camtr.localPosition = Vector3.Lerp (camtr.localPosition, new Vector3 (-5.65f,1.3f,-16), 1 * Time.deltaTime);
        } else if (curVehicleType == VehicleTypes.CAR) {
            camtr.localPosition = Vector3.Lerp (camtr.localPosition, new Vector3 (-5.65f,1.21f,-15.2f), 1 * Time.deltaTime);
        } else if (curVehicleType == VehicleTypes.NEW_CAR) {
            camtr.localPosition = Vector3.Lerp (camtr.localPosition, new Vector3 (-5.65f,1.21f,-15.2f), 1 * Time.deltaTime);
        } else if (curVehicleType == VehicleTypes.NEW_SUV) {
            camtr.localPosition = Vector3.Lerp (camtr.localPosition, new Vector3 (-5.65f,1.4f,-16), 1 * Time.deltaTime);
        } else if (curVehicleType == VehicleTypes.NEW_BUS) {
            camtr.localPosition = Vector3.Lerp (camtr.localPosition, new Vector3 (-1.6f,0f,-10.7f), 1 * Time.deltaTime);
        } else if (curVehicleType == VehicleTypes.NEW_MINI_BUS) {
            camtr.localPosition = Vector3.Lerp (camtr.localPosition, new Vector3 (-0.8f,-1.4f,-11.5f), 1 * Time.deltaTime);
        } else if (curVehicleType == VehicleTypes.MONSTER_CAR) {
            camtr.localPosition = Vector3.Lerp (camtr.localPosition, new Vector3 (-1.6f,0,-10.7f), 1 * Time.deltaTime);
        }else if (curVehicleType == VehicleTypes.SUV) {
            camtr.localPosition = Vector3.Lerp (camtr.localPosition, new Vector3 (-5.65f,1.4f,-16), 1 * Time.deltaTime);
        }
	}

	/// <summary>
	/// A second set of per-type positions, eased the same way as SetCamera. Several types share one
	/// position, and unlisted types leave the camera untouched.
	/// </summary>
	void SetCamera2(){
		Transform camtr = Camera.main.transform;
		if (curVehicleType == VehicleTypes.BUS) {
			camtr.localPosition = Vector3.Lerp (camtr.localPosition, new Vector3 (-1.56f,-0.86f,-10.17f), 1 * Time.deltaTime);
		} else if (curVehicleType == VehicleTypes.MINI_BUS) {
			camtr.localPosition = Vector3.Lerp (camtr.localPosition, new Vector3 (-1.56f,-0.86f,-10.17f), 1 * Time.deltaTime);
        } else if (curVehicleType == VehicleTypes.CAR) {
            camtr.localPosition = Vector3.Lerp (camtr.localPosition, new Vector3 (-0.43f,-2.06f,-11.95f), 1 * Time.deltaTime);
        } else if (curVehicleType == VehicleTypes.NEW_CAR) {
            camtr.localPosition = Vector3.Lerp (camtr.localPosition, new Vector3 (-0.43f,-2.06f,-11.95f), 1 * Time.deltaTime);
        } else if (curVehicleType == VehicleTypes.NEW_SUV) {
            camtr.localPosition = Vector3.Lerp (camtr.localPosition, new Vector3 (-1.03f,-1.28f,-10.74f), 1 * Time.deltaTime);
        } else if (curVehicleType == VehicleTypes.NEW_BUS) {
            camtr.localPosition = Vector3.Lerp (camtr.localPosition, new Vector3 (-1.56f,-0.86f,-10.17f), 1 * Time.deltaTime);
        } else if (curVehicleType == VehicleTypes.NEW_MINI_BUS) {
            camtr.localPosition = Vector3.Lerp (camtr.localPosition, new Vector3 (-1.56f,-0.86f,-10.17f), 1 * Time.deltaTime);
        } else if (curVehicleType == VehicleTypes.MONSTER_CAR) {
            camtr.localPosition = Vector3.Lerp (camtr.localPosition, new Vector3 (-3.78f,0.9f,-6.66f), 1 * Time.deltaTime);
        }else if (curVehicleType == VehicleTypes.SUV) {
            camtr.localPosition = Vector3.Lerp (camtr.localPosition, new Vector3 (-1.03f,-1.28f,-10.74f), 1 * Time.deltaTime);
        }
	}


	/// <summary>
	/// The camera routine Update runs. It loads the CarTypeData for curVehicleType's name and,
	/// unless AutoAdjustCam is set, eases toward its _camTargetPositon and takes its _garageFOV. It
	/// then eases the FOV toward newFOV. Both Lerp calls clamp their third argument to 0..1, so
	/// even a long frame cannot overshoot.
	/// </summary>
	void SetCamera3(){
		Transform camtr = Camera.main.transform;
		LoadCarTypeData (curVehicleType.ToString());
		if (!AutoAdjustCam) {
			
			camTargetPos = carTypeData._camTargetPositon;
				camtr.localPosition = Vector3.Lerp (camtr.localPosition, camTargetPos, 1 * Time.deltaTime);

			newFOV = carTypeData._garageFOV;
		}

		float currFov = Camera.main.GetComponent<Camera> ().fieldOfView;
		Camera.main.GetComponent<Camera> ().fieldOfView = Mathf.Lerp (currFov, newFOV, Time.deltaTime);
	}

    /// <summary>
    /// Called with a finished asset request, and every call counts one unit of download progress.
    /// Only a request whose asset name matches the shown car marks that pack IS_LOADED_IN_MEMORY
    /// and continues with LoadDependencyForGarage. Requests for other cars in the same batch only
    /// advance the counter.
    /// </summary>
    public void InstantiateAssetBundleCarDependency(AssetBundleRequest request)
	{
        Debug.Log("FLOWS:BG InstantiateAssetBundleCarDependency");
        ShowDownloadProgress();

        if (request.asset.name == LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName)
        {
            LevelPackManager.Instance.SetPackStatus(LevelPackManager.Instance.packNames.IndexOf(LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName),LevelPackManager.Instance.IS_LOADED_IN_MEMORY);
            StartCoroutine(LevelPackManager.Instance.LoadDependencyForGarage(request));
        }
	}
	/// <summary>
	/// Receives the loaded car prefab. A real object is cloned at the spawn point through the
	/// CurrentVisibleCar setter, which raises _vehicleChanged. Null means there is no model, so
	/// navigation returns and the view steps back with _Previous. Either way the camera type is
	/// refreshed and all four navigation buttons end up enabled.
	/// </summary>
	public void InstantiateAssetBundleCar(GameObject carGO)
	{
        Debug.Log("FLOWS:BG InstantiateAssetBundleCar");
        if ((carGO != null))
        {
            CurrentVisibleCar = Instantiate(carGO, carSpawnPoint.position, carSpawnPoint.rotation);
            CurrentVisibleCar.transform.parent = _mouseRotator.garageBaseObject;
            RALVENIXGameConstants.isCacheingFromGarage = false;

        }
        else
        {
            NextButton.gameObject.SetActive(true);
            PreviousButton.gameObject.SetActive(true);
            CategoryUpBtn.SetActive(true);
            CategoryDownBtn.SetActive(true);
            _Previous();
        };
        SetCameraAngleAndColor();
		NextButton.gameObject.SetActive (true);
		PreviousButton.gameObject.SetActive (true);
		CategoryUpBtn.SetActive (true);
		CategoryDownBtn.SetActive (true);
	}

	/// <summary>
	/// Moves one car forward. The old model is destroyed and its bundle unloaded by the old index's
	/// name before anything else, so the freed bundle is always the one that was shown. Stepping
	/// past the last car hands over to UIMagnifyScroller to move to the next category and hides the
	/// buttons. The index stays at Count until a category change resets it.
	/// </summary>
	public void _Next()
	{
		int oldIndex = RALVENIXGameConstants.Last_Current_Index;
		ShowNextPrevButton = false;

		RALVENIXGameConstants.Last_Current_Index++;

		Destroy(CurrentVisibleCar);

		Resources.UnloadUnusedAssets ();
		Destroy (CurrentVisibleCar);
		LevelPackManager.Instance.UnloadAB_bundle (LocalGarageOrder [oldIndex]._CarName.ToString ());

		if (RALVENIXGameConstants.Last_Current_Index >= LocalGarageOrder.Count)
		{
			if (UIMagnifyScroller._inst != null){
				UIMagnifyScroller._inst.ScrollNext ();
			}

			NextButton.gameObject.SetActive (false);
			PreviousButton.gameObject.SetActive (false);
			CategoryUpBtn.SetActive (false);
			CategoryDownBtn.SetActive (false);

			return;
		};

		// Resources cars appear at once and re-enable Next and Previous. Bundle cars hide all
		// navigation until the bundle resolves.
		if (!LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._IsAssetBundle) {
			if (Resources.Load ("CarsPrefab/" + ((LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._CarName.ToString ())))) {
				CurrentVisibleCar = Instantiate (Resources.Load ("CarsPrefab/" + ((LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._CarName.ToString ()))), carSpawnPoint.position, carSpawnPoint.rotation) as GameObject;		
			} else {
				CurrentVisibleCar = Instantiate (Resources.Load ("CarsPrefab/" + RALVENIXGameConstants.DefaultCar), carSpawnPoint.position, carSpawnPoint.rotation) as GameObject;		
			}
			CurrentVisibleCar.transform.parent = _mouseRotator.garageBaseObject;
			NextButton.gameObject.SetActive (true);
			PreviousButton.gameObject.SetActive (true);
		} else {
			NextButton.gameObject.SetActive (false);
			PreviousButton.gameObject.SetActive (false);
			CategoryUpBtn.SetActive (false);
			CategoryDownBtn.SetActive (false);
			if (LevelPackManager.Instance.GetPackStatus (LevelPackManager.Instance.packNames.IndexOf (LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._CarName)) == LevelPackManager.Instance.IS_DOWNLOADED
				|| LevelPackManager.Instance.GetPackStatus (LevelPackManager.Instance.packNames.IndexOf (LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._CarName)) == LevelPackManager.Instance.IS_LOADED_IN_MEMORY) {
				Debug.Log ("File Downloaded ");
				RALVENIXGameConstants.isCacheingFromGarage = true;
				LevelPackManager.Instance.LoadBundle (LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._CarName);
			} else if (Application.internetReachability != NetworkReachability.NotReachable) {
				if (SimpleDiskUtils.DiskUtils.CheckAvailableSpace (true) > (20f + (RALVENIXGameConstants.AssetBundleDownloadCarCount * 1.5f))) {
					Debug.Log ("Showing Downloading Panel");
					startDownloadAnim = true;
					if (DownloadingPanel) {
						DownloadingPanel.SetActive (true);
					}
					progressToAdd = 0;
					if (FillImage) {
						FillImage.fillAmount = 0;
					}
					// Raised before the batch starts; SelectCar clears it again.
					RALVENIXGameConstants.stopAutoDownload=true;
                        if(LevelPackManager.Instance.isCarManifestLoaded)
                        {
                        // Queues up to AssetBundleDownloadCarCount cars starting at the current
                        // one, skipping indexes past the end of the list and cars whose pack is
                        // not NOT_DOWNLOADED. For example, with a count of 3 at index 5 of 7 cars,
                        // only indexes 5 and 6 are checked.
                        for(int i=0;i<RALVENIXGameConstants.AssetBundleDownloadCarCount;i++)
						if (RALVENIXGameConstants.Last_Current_Index+i < LocalGarageOrder.Count){
						if (LevelPackManager.Instance.GetPackStatus (LevelPackManager.Instance.packNames.IndexOf (LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index+i]._CarName)) == LevelPackManager.Instance.NOT_DOWNLOADED) {
							try {
                                    Debug.Log("LCFC Next " + LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index + i]._CarName);
                                    LevelPackManager.Instance.DownloadLoadBundleFromCacheInv(LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index+i]._CarName);
							} catch (Exception e) {
									Debug.Log(e, this);
							}
						}
						}
                        }
                        else
                            StartCoroutine(LoadManifest());

                    // The progress label reads done/total, using "Car" for a total of 1 or less
                    // and "Cars" above that. This method reads tempCarCounter but does not set it.
                    Debug.Log("tempCarCounter " + tempCarCounter);

                    if (DownloadingPercentageText)
                    {
                        if (tempCarCounter > 1)
                            DownloadingPercentageText.text = (progressToAdd.ToString()) + "/" + (tempCarCounter) + " Cars";
                        else
                            DownloadingPercentageText.text = (progressToAdd.ToString()) + "/" + (tempCarCounter) + " Car";
                    }
                    if (DownloadingText)
                    {
                        DownloadingText.text = DownloadingCarText[RALVENIXGameConstants.DownloadingTextCount];
                    }

                    RALVENIXGameConstants.DownloadingTextCount++;
                    if (RALVENIXGameConstants.DownloadingTextCount >= DownloadingCarText.Length)
                    {
                        RALVENIXGameConstants.DownloadingTextCount = 0;
                    }
                    RALVENIXGameConstants.isCacheingFromGarage = true;
				} else {
					NextButton.gameObject.SetActive (true);
					PreviousButton.gameObject.SetActive (true);
					CategoryUpBtn.SetActive (true);
					CategoryDownBtn.SetActive (true);
					// With too little space, the view steps back before the dialog opens. All
					// buttons are restored first, since _Previous never re-enables the category
					// buttons and re-enables Next and Previous only for Resources cars.
					_Previous ();
                    DialogManager.Instance.ShowInfo("Oops! Storage is full");

				}
				} else {
					// Offline, ShowNoInternetPopup also steps back one car before showing its
					// popup.
					ShowNoInternetPopup ();
				}
		}
		// When a fallback above has called _Previous, Last_Current_Index has already moved back,
		// so these car_view events describe the car stepped back to.
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_view", "car_name", (LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._CarName).ToString (), false);
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_view", "car_no", RALVENIXGameConstants.Last_Current_Index + 1);
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_view", "source", RALVENIXGameConstants.garageSource);
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_view", "session", RALVENIXGameConstants.SessionCounter);
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_view", "days_since_install", DateMaster.instance.returnDays().ToString());
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_view", "gameplays", RALVENIXGameConstants.GamePlayCounter);
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_view", "car_category", (RALVENIXGameConstants.CurrentCarCategory).ToString ());
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_view", "chapter_name", RALVENIXGameConstants.gameModePlayed.ToString ().ToLower ());
		if (RALVENIXGameConstants.gameModePlayed == GameMode.Academy)
			RALVENIXFirebaseHelper.LogFireBaseEvent ("car_view", "chapter_played", RALVENIXGameConstants.difficultyPlayed.ToString ().ToLower ());
		else if (RALVENIXGameConstants.gameModePlayed == GameMode.Extreme)
			RALVENIXFirebaseHelper.LogFireBaseEvent ("car_view", "chapter_played", "extreme");
		else
			RALVENIXFirebaseHelper.LogFireBaseEvent ("car_view", "chapter_played", "day");
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_view", "current_level_played", RALVENIXGameConstants.LastPlayedLevelNo, true);

		SetCameraAngleAndColor();
	}

	/// <summary>
	/// Mirror of _Next, one step back. Destroying before the decrement and unloading by oldIndex
	/// keeps the freed bundle tied to the car that was shown. Going below 0 asks UIMagnifyScroller
	/// for the previous category and returns with the index at -1. Unlike _Next, it also sets the
	/// spawn height: 2.75 for the two named large vehicles and 1.5 otherwise. That height stays for
	/// later spawns, including those from _Next.
	/// </summary>
	public void _Previous()
	{
		ShowNextPrevButton = false;
		int oldIndex = RALVENIXGameConstants.Last_Current_Index;
		Destroy(CurrentVisibleCar);
		RALVENIXGameConstants.Last_Current_Index--;

		Resources.UnloadUnusedAssets ();
		Destroy (CurrentVisibleCar);
		LevelPackManager.Instance.UnloadAB_bundle (LocalGarageOrder [oldIndex]._CarName.ToString ());

		if (RALVENIXGameConstants.Last_Current_Index < 0) {
			if (UIMagnifyScroller._inst != null) {
				UIMagnifyScroller._inst.ScrollPrev ();
			}
			return;
		}
		if (LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._CarName == "Monster_Bus" || LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._CarName == "Food_Truck") {
			carSpawnPoint.position = new Vector3 (carSpawnPoint.position.x, 2.75f, carSpawnPoint.position.z);
		} else {
			carSpawnPoint.position = new Vector3 (carSpawnPoint.position.x, 1.5f, carSpawnPoint.position.z);
		}
		if (!LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._IsAssetBundle) {
			if (Resources.Load ("CarsPrefab/" + ((LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._CarName.ToString ())))) {
				CurrentVisibleCar = Instantiate (Resources.Load ("CarsPrefab/" + ((LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._CarName.ToString ()))), carSpawnPoint.position, carSpawnPoint.rotation) as GameObject;
			} else {
				CurrentVisibleCar = Instantiate (Resources.Load ("CarsPrefab/" + RALVENIXGameConstants.DefaultCar), carSpawnPoint.position, carSpawnPoint.rotation) as GameObject;							
			}
			CurrentVisibleCar.transform.parent = _mouseRotator.garageBaseObject;
			NextButton.gameObject.SetActive (true);
			PreviousButton.gameObject.SetActive (true);
		} else {
			NextButton.gameObject.SetActive (false);
			PreviousButton.gameObject.SetActive (false);
			CategoryUpBtn.SetActive (false);
			CategoryDownBtn.SetActive (false);
			// The failure paths inside HandleAssetBundle call _Previous again. A run of bundle
			// cars that cannot load is therefore walked back one car per call, until one loads or
			// the index drops below 0.
			HandleAssetBundle ();
		}
		SetCameraAngleAndColor();

		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_view", "car_name", (LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._CarName).ToString (), false);
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_view", "car_no", RALVENIXGameConstants.Last_Current_Index + 1);
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_view", "source", RALVENIXGameConstants.garageSource);
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_view", "session", RALVENIXGameConstants.SessionCounter);
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_view", "days_since_install", DateMaster.instance.returnDays().ToString());
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_view", "gameplays", RALVENIXGameConstants.GamePlayCounter);
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_view", "car_category", (RALVENIXGameConstants.CurrentCarCategory).ToString());
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_view", "chapter_name", RALVENIXGameConstants.gameModePlayed.ToString ().ToLower ());
		if (RALVENIXGameConstants.gameModePlayed == GameMode.Academy)
			RALVENIXFirebaseHelper.LogFireBaseEvent ("car_view", "chapter_played", RALVENIXGameConstants.difficultyPlayed.ToString ().ToLower ());
		else if (RALVENIXGameConstants.gameModePlayed == GameMode.Extreme)
			RALVENIXFirebaseHelper.LogFireBaseEvent ("car_view", "chapter_played", "extreme");
		else
			RALVENIXFirebaseHelper.LogFireBaseEvent ("car_view", "chapter_played", "day");
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_view", "current_level_played", RALVENIXGameConstants.LastPlayedLevelNo, true);
	}

	/// <summary>
	/// Steps to the next VehicleCategory with wrap-around, skipping empty categories by recursing
	/// with the empty one's name. Example with five categories: from index 4, Mathf.Repeat(5, 5)
	/// gives 0, and if category 0 is empty it tries 1. At least one non-empty category is needed
	/// for the recursion to stop. The enum's values must run 0..N-1, because the same number
	/// indexes SortedCategoryCars and Enum.GetNames.
	/// </summary>
	int GetNextCategoryNumber(string currCategory){
		int carCateNo = (int)EnumHelper.ToEnum <VehicleCategory> (currCategory, VehicleCategory.SUV);
		int cateNo = ((int)Mathf.Repeat (carCateNo + 1, Enum.GetValues (typeof(VehicleCategory)).Length));
Debug.Log ("Next Category" + cateNo);
		if (CarDynamicData.carDynamicData.SortedCategoryCars [cateNo]._SortedCarsList.Count > 0) {
			return cateNo;
		}
		return GetNextCategoryNumber (Enum.GetNames (typeof(VehicleCategory)) [cateNo]);
	}

	/// <summary>
	/// The same walk in reverse. From index 0, Mathf.Repeat(-1, 5) gives 4, because Repeat wraps
	/// negatives into the range instead of returning -1 as the % operator would.
	/// </summary>
	int GetPrevCategoryNumber(string currCategory){
		int carCateNo = (int)EnumHelper.ToEnum <VehicleCategory> (currCategory, VehicleCategory.SUV);
		int cateNo = ((int)Mathf.Repeat (carCateNo - 1, Enum.GetValues (typeof(VehicleCategory)).Length));
Debug.Log ("prev Category" + cateNo);
		if (CarDynamicData.carDynamicData.SortedCategoryCars [cateNo]._SortedCarsList.Count > 0) {
			return cateNo;
		}
		return GetPrevCategoryNumber (Enum.GetNames (typeof(VehicleCategory)) [cateNo]);
	}

	/// <summary>
	/// Loads or downloads the bundle car at Last_Current_Index on behalf of _Previous. A pack
	/// already downloaded or in memory is loaded straight away. Otherwise, when online with enough
	/// space, it opens the download panel, schedules CheckProgress every 15 s after an initial 15
	/// s, and queues up to AssetBundleDownloadCarCount cars from the current one. Offline, it steps
	/// back and shows the no-internet popup.
	/// </summary>
	void HandleAssetBundle()
	{
        Debug.Log("FLOWS:BG HandleAssetBundle");

        if (LevelPackManager.Instance.GetPackStatus(LevelPackManager.Instance.packNames.IndexOf(LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName)) == LevelPackManager.Instance.IS_DOWNLOADED
            || LevelPackManager.Instance.GetPackStatus(LevelPackManager.Instance.packNames.IndexOf(LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName)) == LevelPackManager.Instance.IS_LOADED_IN_MEMORY)
		{
			Debug.Log ("File Downloaded ");
			RALVENIXGameConstants.isCacheingFromGarage = true;
			LevelPackManager.Instance.LoadBundle(LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName);
        } else if (Application.internetReachability != NetworkReachability.NotReachable) {
			if (SimpleDiskUtils.DiskUtils.CheckAvailableSpace (true) > (20f + (RALVENIXGameConstants.AssetBundleDownloadCarCount * 1.5f))) {
				Debug.Log ("Showing Downloading Panel");
				InvokeRepeating ("CheckProgress", 15f, 15f);
				startDownloadAnim = true;
				if (DownloadingPanel) {
					DownloadingPanel.SetActive (true);
				}
				progressToAdd = 0;
				if (FillImage) {
					FillImage.fillAmount = 0;
				}
				RALVENIXGameConstants.stopAutoDownload=true;

                if(LevelPackManager.Instance.isCarManifestLoaded)
				for (int i = 0; i < RALVENIXGameConstants.AssetBundleDownloadCarCount; i++) {
					try {
                            Debug.Log("LCFC HandleAssetBundle " + LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index + i]._CarName);
                            LevelPackManager.Instance.DownloadLoadBundleFromCacheInv(LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index+ i]._CarName);
					} catch (Exception) {
					}
				}
                else
                    StartCoroutine(LoadManifest());

                Debug.Log("tempCarCounter "+ tempCarCounter);

                if (DownloadingPercentageText)
                {
                    if (tempCarCounter > 1)
                        DownloadingPercentageText.text = (progressToAdd.ToString()) + "/" + (tempCarCounter) + " Cars";
                    else
                        DownloadingPercentageText.text = (progressToAdd.ToString()) + "/" + (tempCarCounter) + " Car";
                }
                if (DownloadingText)
                {
                    DownloadingText.text = DownloadingCarText[RALVENIXGameConstants.DownloadingTextCount];
                }

                RALVENIXGameConstants.DownloadingTextCount++;
                if (RALVENIXGameConstants.DownloadingTextCount >= DownloadingCarText.Length)
                {
                    RALVENIXGameConstants.DownloadingTextCount = 0;
                }
                RALVENIXGameConstants.isCacheingFromGarage = true;
			} else {
				NextButton.gameObject.SetActive (true);
				PreviousButton.gameObject.SetActive (true);
				// Only Next and Previous are re-enabled on this path; the category buttons are
				// not.
				_Previous ();
                DialogManager.Instance.ShowInfo("Oops! Storage is full");

			}
			} else {
				ShowNoInternetPopup ();
			}
	}

	/// <summary>
	/// Restores all navigation, steps back one car, then shows the popup if one is assigned. This
	/// is also the offline branch of _Next and HandleAssetBundle.
	/// </summary>
	public void ShowNoInternetPopup() {
		NextButton.gameObject.SetActive (true);
		PreviousButton.gameObject.SetActive (true);
		CategoryUpBtn.SetActive (true);
		CategoryDownBtn.SetActive (true);
		_Previous ();
		if (NoInternetPopup) {
			NoInternetPopup.SetActive (true);
		}
	}

	/// <summary>
	/// Same steps as ShowNoInternetPopup, but CarRedownloadPopup must be assigned because it is
	/// used without a check.
	/// </summary>
	public void ShowRedownloadCarPopup() {
		NextButton.gameObject.SetActive (true);
		PreviousButton.gameObject.SetActive (true);
		CategoryUpBtn.SetActive (true);
		CategoryDownBtn.SetActive (true);
		_Previous ();
		CarRedownloadPopup.SetActive (true);
	}

	/// <summary>
	/// Logs car_get for the current car, then buys its product only when online, the car is flagged
	/// _UnlockByIAP and it has a product id. On success the callback writes the unlock key, saves,
	/// logs car_buy and starts ReInit; on failure it only logs the error. The callback reads
	/// LocalGarageOrder and Last_Current_Index when it runs, while chosenCar was captured at the
	/// tap.
	/// </summary>
	public void IAPPurchaseButton()
	{
		string tempCurrentCarName = LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._CarName;
		// chosenCar is looked up by name in SortedDynamicCars, which must contain the shown car
		// for the _CarName and _IAP_id reads below.
		_DynamicCarProperties chosenCar = CarDynamicData.carDynamicData.SortedDynamicCars.Find (x => x._CarName == tempCurrentCarName);
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_get","car_name", chosenCar._CarName );
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_get", "car_no", RALVENIXGameConstants.Last_Current_Index+1);
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_get", "chapter_name", RALVENIXGameConstants.gameModePlayed.ToString ().ToLower ());
		if (RALVENIXGameConstants.gameModePlayed == GameMode.Academy)
				RALVENIXFirebaseHelper.LogFireBaseEvent ("car_get", "chapter_played", RALVENIXGameConstants.difficultyPlayed.ToString ().ToLower ());
			else if (RALVENIXGameConstants.gameModePlayed == GameMode.Extreme)
				RALVENIXFirebaseHelper.LogFireBaseEvent ("car_get", "chapter_played", "extreme");
			else
				RALVENIXFirebaseHelper.LogFireBaseEvent ("car_get", "chapter_played", "day");
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_get","current_level_played", RALVENIXGameConstants.LastPlayedLevelNo);
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_get", "source",RALVENIXGameConstants.garageSource);
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_get", "session",RALVENIXGameConstants.SessionCounter);
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_get","days_since_install", DateMaster.instance.returnDays().ToString());
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_get","gameplays",RALVENIXGameConstants.GamePlayCounter);
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_get", "car_category", (RALVENIXGameConstants.CurrentCarCategory).ToString ());
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_get", "product_id", chosenCar._IAP_id, true);
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			if (LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._UnlockByIAP) {
				if (LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._IAP_id != null) {
					Prime31.IAP.purchaseNonconsumableProduct (LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._IAP_id, (bool didSucceed, string error) => {
						if (!didSucceed) {
							Debug.Log ("purchase error: " + error);
						} else {
							Prime31.P31Prefs.setBool (RALVENIXGameConstants.KEY_ISCARUNLOCKED + LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._CarName, true);
							PlayerPrefs.Save ();
								RALVENIXFirebaseHelper.LogFireBaseEvent ("car_buy","car_name", chosenCar._CarName );
								RALVENIXFirebaseHelper.LogFireBaseEvent ("car_buy", "car_no", RALVENIXGameConstants.Last_Current_Index+1);
								RALVENIXFirebaseHelper.LogFireBaseEvent ("car_buy", "chapter_name", RALVENIXGameConstants.gameModePlayed.ToString ().ToLower ());
							if (RALVENIXGameConstants.gameModePlayed == GameMode.Academy)
									RALVENIXFirebaseHelper.LogFireBaseEvent ("car_buy", "chapter_played", RALVENIXGameConstants.difficultyPlayed.ToString ().ToLower ());
								else if (RALVENIXGameConstants.gameModePlayed == GameMode.Extreme)
									RALVENIXFirebaseHelper.LogFireBaseEvent ("car_buy", "chapter_played", "extreme");
								else
									RALVENIXFirebaseHelper.LogFireBaseEvent ("car_buy", "chapter_played", "day");
								RALVENIXFirebaseHelper.LogFireBaseEvent ("car_buy","current_level_played", RALVENIXGameConstants.LastPlayedLevelNo);
								RALVENIXFirebaseHelper.LogFireBaseEvent ("car_buy", "source",RALVENIXGameConstants.garageSource);
								RALVENIXFirebaseHelper.LogFireBaseEvent ("car_buy", "session",RALVENIXGameConstants.SessionCounter);
								RALVENIXFirebaseHelper.LogFireBaseEvent ("car_buy","days_since_install", DateMaster.instance.returnDays().ToString());
								RALVENIXFirebaseHelper.LogFireBaseEvent ("car_buy","gameplays",RALVENIXGameConstants.GamePlayCounter);
								RALVENIXFirebaseHelper.LogFireBaseEvent ("car_buy","car_category",(RALVENIXGameConstants.CurrentCarCategory).ToString());
								RALVENIXFirebaseHelper.LogFireBaseEvent ("car_buy", "product_id", chosenCar._IAP_id, true);
							StartCoroutine (ReInit ());
						}
					});
				}
			}
		} else {
			EtceteraAndroid.showAlert ("NO INTERNET CONNECTION.","YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
		}
	}

	/// <summary>
	/// Online, it disables the category ScrollRect, which stops manual scrolling; offline, it shows
	/// an Android alert instead.
	/// </summary>
	public void IAP_CarCategory() {
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			CarCategoryScroll.GetComponent<ScrollRect> ().enabled = false;
		} else {
			EtceteraAndroid.showAlert ("NO INTERNET CONNECTION.","YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
		}
	}

	/// <summary>
	/// Unlocks the current car for coins when it is flagged _UnlockByCoin and has a non-zero price;
	/// with a price of 0, or a car not sold for coins, the tap does nothing. With enough balance,
	/// for example 500 coins for a 300-coin car, the balance drops to 200, both spending totals
	/// rise by 300 and are pushed as user properties, the unlock key is saved and ReInit refreshes
	/// the flags. Too little balance opens the not-enough-currency popup instead.
	/// </summary>
	public void CoinPurchaseButton()
	{
		if (LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByCoin)
		{
			if (LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CoinValue != 0)
			{
				if (ScoreManager.GetCoinBalance() >= LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CoinValue)
				{
					ScoreManager.UpdateCoinBalance(-LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CoinValue);

					RALVENIXGameConstants.CoinsSpent += LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._CoinValue;
					RALVENIXGameConstants.CoinsSpentOnCars += LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._CoinValue;
					RALVENIXFirebaseHelper.UserProperty ("total_coins_spent", RALVENIXGameConstants.CoinsSpent.ToString());
					RALVENIXFirebaseHelper.UserProperty ("coins_spent_cars", RALVENIXGameConstants.CoinsSpentOnCars.ToString());



					// The key is KEY_ISCARUNLOCKED followed by the car name, the same key that
					// ReInit and CheckForDriveEmAll read.
					Prime31.P31Prefs.setBool (RALVENIXGameConstants.KEY_ISCARUNLOCKED + LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._CarName, true);
					PlayerPrefs.Save ();
					// IsCoinsBought receives the price, and the label it returns is reported as
					// coin_used and coin_source.
					string coin_source = RALVENIXGameConstants.IsCoinsBought (LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._CoinValue);
						RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","car_name", LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._CarName );
						RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","car_no", RALVENIXGameConstants.Last_Current_Index+1);
						RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","chapter_name", RALVENIXGameConstants.gameModePlayed.ToString ().ToLower ());
					if (RALVENIXGameConstants.gameModePlayed == GameMode.Academy)
					RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","chapter_played", RALVENIXGameConstants.difficultyPlayed.ToString ().ToLower ());
						else if (RALVENIXGameConstants.gameModePlayed == GameMode.Extreme)
							RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","chapter_played", "extreme");
						else
							RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","chapter_played", "day");
						RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","current_level_played", RALVENIXGameConstants.LastPlayedLevelNo);
						RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","source", RALVENIXGameConstants.garageSource);
						RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","session", RALVENIXGameConstants.SessionCounter);
						RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","days_since_install", DateMaster.instance.returnDays().ToString());
						RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","gameplays", RALVENIXGameConstants.GamePlayCounter);
						RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","coins", LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._CoinValue);
						RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","color", _currentCarScript.currentColor);
						RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","coin_used", coin_source);
						RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","vehicle_category", RALVENIXGameConstants.CurrentCarCategory, true);
					RALVENIXFirebaseHelper.LogFireBaseEvent ("spend_virtual_currency","item_name", ("cars_" + LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._CarName).ToString());
						RALVENIXFirebaseHelper.LogFireBaseEvent ("spend_virtual_currency","virtual_currency_name", "coins");
						RALVENIXFirebaseHelper.LogFireBaseEvent ("spend_virtual_currency","coins", LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._CoinValue);
						RALVENIXFirebaseHelper.LogFireBaseEvent ("spend_virtual_currency","coin_source", coin_source);
						RALVENIXFirebaseHelper.LogFireBaseEvent ("spend_virtual_currency","chapter_name", RALVENIXGameConstants.gameModePlayed.ToString ().ToLower ());
					if (RALVENIXGameConstants.gameModePlayed == GameMode.Academy)
					RALVENIXFirebaseHelper.LogFireBaseEvent ("spend_virtual_currency","chapter_played", RALVENIXGameConstants.difficultyPlayed.ToString ().ToLower ());
						else if (RALVENIXGameConstants.gameModePlayed == GameMode.Extreme)
							RALVENIXFirebaseHelper.LogFireBaseEvent ("spend_virtual_currency","chapter_played", "extreme");
						else
							RALVENIXFirebaseHelper.LogFireBaseEvent ("spend_virtual_currency","chapter_played", "day");
						RALVENIXFirebaseHelper.LogFireBaseEvent ("spend_virtual_currency","current_level_played", RALVENIXGameConstants.LastPlayedLevelNo, true);
					StartCoroutine (ReInit ());
				}
				else
				{
					
					ShowNotEnoughCurrencyPopUp.Instance.Show (StorePreference.COINS);
				}
			}
		}
	}
	/// <summary>
	/// Same flow as CoinPurchaseButton, using the blueprint balance and _BluePrintsValue. No
	/// spending totals are updated here, and a shortfall opens the popup with
	/// StorePreference.BLUEPRINT.
	/// </summary>
	public void BluePrintPurchaseButton()
	{
		if (LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByBluePrints)
		{
			if (LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._BluePrintsValue != 0)
			{
				if (ScoreManager.GetBluePrintsBalance() >= LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._BluePrintsValue)
				{
					ScoreManager.UpdateBluePrintBalance(-LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._BluePrintsValue);
					Prime31.P31Prefs.setBool (RALVENIXGameConstants.KEY_ISCARUNLOCKED + LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._CarName, true);
					PlayerPrefs.Save ();
					string bp_source = RALVENIXGameConstants.IsBlueprintsBought (LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._BluePrintsValue);
						RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","car_name", LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._CarName );
						RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","car_no", RALVENIXGameConstants.Last_Current_Index+1);
						RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","chapter_name", RALVENIXGameConstants.gameModePlayed.ToString ().ToLower ());
					if (RALVENIXGameConstants.gameModePlayed == GameMode.Academy)
					RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","chapter_played", RALVENIXGameConstants.difficultyPlayed.ToString ().ToLower ());
						else if (RALVENIXGameConstants.gameModePlayed == GameMode.Extreme)
							RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","chapter_played", "extreme");
						else
							RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","chapter_played", "day");
						RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","current_level_played", RALVENIXGameConstants.LastPlayedLevelNo);
						RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","source", RALVENIXGameConstants.garageSource);
						RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","session", RALVENIXGameConstants.SessionCounter);
						RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","days_since_install", DateMaster.instance.returnDays().ToString());
						RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","gameplays", RALVENIXGameConstants.GamePlayCounter);
						RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","blueprint", LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._BluePrintsValue);
						RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","blueprints_used", bp_source);
						RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","color", _currentCarScript.currentColor);
						RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","vehicle_category", RALVENIXGameConstants.CurrentCarCategory, true);
						RALVENIXFirebaseHelper.LogFireBaseEvent ("spend_virtual_currency","item_name", ("cars_" + LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._CarName).ToString());
						RALVENIXFirebaseHelper.LogFireBaseEvent ("spend_virtual_currency","virtual_currency_name", "blueprints");
						RALVENIXFirebaseHelper.LogFireBaseEvent ("spend_virtual_currency","blueprints", LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._BluePrintsValue);
						RALVENIXFirebaseHelper.LogFireBaseEvent ("spend_virtual_currency","blueprints_source", bp_source);
						RALVENIXFirebaseHelper.LogFireBaseEvent ("spend_virtual_currency","chapter_name", RALVENIXGameConstants.gameModePlayed.ToString ().ToLower ());
					if (RALVENIXGameConstants.gameModePlayed == GameMode.Academy)
					RALVENIXFirebaseHelper.LogFireBaseEvent ("spend_virtual_currency","chapter_played", RALVENIXGameConstants.difficultyPlayed.ToString ().ToLower ());
						else if (RALVENIXGameConstants.gameModePlayed == GameMode.Extreme)
							RALVENIXFirebaseHelper.LogFireBaseEvent ("spend_virtual_currency","chapter_played", "extreme");
						else
							RALVENIXFirebaseHelper.LogFireBaseEvent ("spend_virtual_currency","chapter_played", "day");
						RALVENIXFirebaseHelper.LogFireBaseEvent ("spend_virtual_currency","current_level_played", RALVENIXGameConstants.LastPlayedLevelNo, true);
					StartCoroutine (ReInit ());
				}
				else
				{
					
					ShowNotEnoughCurrencyPopUp.Instance.Show (StorePreference.BLUEPRINT);
				}
			}
		}
	}

	/// <summary>
	/// Same flow again, for keys and _KeysValue, with StorePreference.KEY on a shortfall.
	/// </summary>
	public void KeyPurchaseButton()
	{
		if (LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByKeys)
		{
			if (LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._KeysValue != 0)
			{
				if (ScoreManager.GetKeysBalance() >= LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._KeysValue)
				{
					ScoreManager.UpdateKeysBalance(-LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._KeysValue);
					Prime31.P31Prefs.setBool (RALVENIXGameConstants.KEY_ISCARUNLOCKED + LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._CarName, true);
					PlayerPrefs.Save ();
					string keys_source = RALVENIXGameConstants.IsKeysBought (LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._KeysValue);
						RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","car_name", LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._CarName );
						RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","car_no", RALVENIXGameConstants.Last_Current_Index+1);
						RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","chapter_name", RALVENIXGameConstants.gameModePlayed.ToString ().ToLower ());
						if (RALVENIXGameConstants.gameModePlayed == GameMode.Academy)
							RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","chapter_played", RALVENIXGameConstants.difficultyPlayed.ToString ().ToLower ());
						else if (RALVENIXGameConstants.gameModePlayed == GameMode.Extreme)
							RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","chapter_played", "extreme");
						else
							RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","chapter_played", "day");
						RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","current_level_played", RALVENIXGameConstants.LastPlayedLevelNo);
						RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","source", RALVENIXGameConstants.garageSource);
						RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","session", RALVENIXGameConstants.SessionCounter);
						RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","days_since_install", DateMaster.instance.returnDays().ToString());
						RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","gameplays", RALVENIXGameConstants.GamePlayCounter);
						RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","keys", LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._KeysValue);
						RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","keys_used", keys_source);
						RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","color", _currentCarScript.currentColor);
						RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","vehicle_category", RALVENIXGameConstants.CurrentCarCategory, true);
						RALVENIXFirebaseHelper.LogFireBaseEvent ("spend_virtual_currency","item_name", ("cars_" + LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._CarName).ToString());
						RALVENIXFirebaseHelper.LogFireBaseEvent ("spend_virtual_currency","virtual_currency_name", "keys");
						RALVENIXFirebaseHelper.LogFireBaseEvent ("spend_virtual_currency","keys", LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._KeysValue);
						RALVENIXFirebaseHelper.LogFireBaseEvent ("spend_virtual_currency","keys_source", keys_source);
						RALVENIXFirebaseHelper.LogFireBaseEvent ("spend_virtual_currency","chapter_name", RALVENIXGameConstants.gameModePlayed.ToString ().ToLower ());
						if (RALVENIXGameConstants.gameModePlayed == GameMode.Academy)
							RALVENIXFirebaseHelper.LogFireBaseEvent ("spend_virtual_currency","chapter_played", RALVENIXGameConstants.difficultyPlayed.ToString ().ToLower ());
						else if (RALVENIXGameConstants.gameModePlayed == GameMode.Extreme)
							RALVENIXFirebaseHelper.LogFireBaseEvent ("spend_virtual_currency","chapter_played", "extreme");
						else
							RALVENIXFirebaseHelper.LogFireBaseEvent ("spend_virtual_currency","chapter_played", "day");
						RALVENIXFirebaseHelper.LogFireBaseEvent ("spend_virtual_currency","current_level_played", RALVENIXGameConstants.LastPlayedLevelNo, true);
					StartCoroutine (ReInit ());
				}
				else
				{
					
					ShowNotEnoughCurrencyPopUp.Instance.Show (StorePreference.KEY);
				}
			}
		}
	}

	/// <summary>
	/// Only flags that the next rewarded video is for a car unlock and then shows it. The unlock
	/// itself happens in UnlockCarbyAds, which this method does not call.
	/// </summary>
	public void WatchVideoToUnlockCar(){
		RALVENIXGameConstants.isWatchVideoForCarUnlock = true;
		RALVENIXAdHelper.ShowRewardedVideo ();
	}

	/// <summary>
	/// Counts one watched video for the current car. The PlayerPrefs key &lt;car&gt;_NoAdsWatched
	/// stores how many videos are still needed, defaulting to _AdsValue. With _AdsValue 3, the
	/// first call stores 2 and logs video_count 1, the second stores 1, and the third stores 0,
	/// writes the unlock key and logs car_unlock. Once the count is 0, further calls return before
	/// logging or starting ReInit.
	/// </summary>
	public void UnlockCarbyAds()
	{
		 _DynamicCarProperties chosenCar = LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index];
		int adsLeftToWatch = PlayerPrefs.GetInt (chosenCar._CarName + "_NoAdsWatched",chosenCar._AdsValue);
		if (adsLeftToWatch <= 0)
			return;
		adsLeftToWatch--;
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock_by_watchvideo","car_name",chosenCar._CarName);
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock_by_watchvideo","car_no", RALVENIXGameConstants.Last_Current_Index+1);
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock_by_watchvideo","chapter_name", RALVENIXGameConstants.gameModePlayed.ToString ().ToLower ());
		if (RALVENIXGameConstants.gameModePlayed == GameMode.Academy)
			RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock_by_watchvideo","chapter_played", RALVENIXGameConstants.difficultyPlayed.ToString ().ToLower ());
		else if (RALVENIXGameConstants.gameModePlayed == GameMode.Extreme)
			RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock_by_watchvideo","chapter_played", "extreme");
		else
			RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock_by_watchvideo","chapter_played", "day");
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock_by_watchvideo","current_level_played", RALVENIXGameConstants.LastPlayedLevelNo);
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock_by_watchvideo","video_count", (chosenCar._AdsValue - adsLeftToWatch).ToString ());
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock_by_watchvideo","vehicle_category", RALVENIXGameConstants.CurrentCarCategory, true);
		PlayerPrefs.SetInt (chosenCar._CarName + "_NoAdsWatched", adsLeftToWatch);
		if (adsLeftToWatch <= 0) {
			Prime31.P31Prefs.setBool (RALVENIXGameConstants.KEY_ISCARUNLOCKED + chosenCar._CarName, true);
			PlayerPrefs.Save ();
			RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","car_name", LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._CarName );
			RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","car_no", RALVENIXGameConstants.Last_Current_Index+1);
			RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","chapter_name", RALVENIXGameConstants.gameModePlayed.ToString ().ToLower ());
			if (RALVENIXGameConstants.gameModePlayed == GameMode.Academy)
			RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","chapter_played", RALVENIXGameConstants.difficultyPlayed.ToString ().ToLower ());
			else if (RALVENIXGameConstants.gameModePlayed == GameMode.Extreme)
				RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","chapter_played", "extreme");
			else
				RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","chapter_played", "day");
			RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","current_level_played", RALVENIXGameConstants.LastPlayedLevelNo);
			RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","source", RALVENIXGameConstants.garageSource);
			RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","session", RALVENIXGameConstants.SessionCounter);
			RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","days_since_install", DateMaster.instance.returnDays().ToString());
			RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","gameplays", RALVENIXGameConstants.GamePlayCounter);
			RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","videos", LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index]._AdsValue);
			RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","color", _currentCarScript.currentColor);
			RALVENIXFirebaseHelper.LogFireBaseEvent ("car_unlock","vehicle_category", RALVENIXGameConstants.CurrentCarCategory, true);
		}
		StartCoroutine (ReInit ());
	}

	/// <summary>
	/// Always switches the current car to material slot 0.
	/// </summary>
	public void ColorButtonPinkLambo()
	{
		int currentColorMatNo = 0;
			_currentCarScript.SwitchColor (currentColorMatNo);
	}

	public void LaterCar(){
	}
	public void CarPopUpStore(){
		OpenStore ();
	}

	public void LaterColorSlider(){
	}
		
	/// <summary>
	/// Downloads the platform's manifest bundle from BundleURL plus the platform name and writes it
	/// to persistentDataPath as &lt;platform&gt;.bytes. It then loads the bundle from that file and
	/// stores its AssetBundleManifest in LevelPackManager. Unload(false) frees the bundle while
	/// keeping the loaded manifest object. On a download error, isCarManifestLoaded is set false
	/// and nothing is written.
	/// </summary>
	public IEnumerator LoadManifest(){
        WWW wwwManifest = new WWW(LevelPackManager.Instance.BundleURL + AssetBundles.Utility.GetPlatformName());
        yield return wwwManifest;
		if (wwwManifest.error != null) {
			Debug.Log ("Manifest download had an error:" + wwwManifest.error);
			LevelPackManager.Instance.isCarManifestLoaded = false;
			yield break;
		}
		System.IO.File.WriteAllBytes (Application.persistentDataPath + System.IO.Path.DirectorySeparatorChar  + AssetBundles.Utility.GetPlatformName() + ".bytes", wwwManifest.bytes);

		AssetBundle bundle = AssetBundle.LoadFromFile(Application.persistentDataPath +  System.IO.Path.DirectorySeparatorChar+ AssetBundles.Utility.GetPlatformName() + ".bytes");
		LevelPackManager.m_AssetBundleManifest = (AssetBundleManifest)bundle.LoadAsset("AssetBundleManifest");
		bundle.Unload(false);
		LevelPackManager.Instance.isCarManifestLoaded = true;
	}

	public void ColorSliderStore(){
		OpenStore ();
	}

    /// <summary>
    /// Checks packs in priority order: the unlock-all pack first, then the all-cars pack, each
    /// logging iap_car_used with the selected car. Otherwise it looks up the current category's
    /// pack, passing BUS as the fallback category.
    /// </summary>
    void GA_IAPUsedEvent()
    {
        string iapName = string.Empty;
        if (G2WIAPHelper.instance.Store_IAPPacks [(int)IAP_StorePacks.UNLOCK_ALL].IsPurchased) {
            iapName = G2WIAPHelper.instance.Store_IAPPacks [(int)IAP_StorePacks.UNLOCK_ALL].IAPName;
			RALVENIXFirebaseHelper.LogFireBaseEvent("iap_car_used", "pack_name", iapName);
			RALVENIXFirebaseHelper.LogFireBaseEvent("iap_car_used", "car_id", RALVENIXGameConstants.CurrentCar);
        } else if (G2WIAPHelper.instance.Store_IAPPacks [(int)IAP_StorePacks.ALL_CARS].IsPurchased) {
            iapName = G2WIAPHelper.instance.Store_IAPPacks [(int)IAP_StorePacks.ALL_CARS].IAPName;
			RALVENIXFirebaseHelper.LogFireBaseEvent("iap_car_used", "pack_name", iapName);
			RALVENIXFirebaseHelper.LogFireBaseEvent("iap_car_used", "car_id", RALVENIXGameConstants.CurrentCar);
        } else {
			VehicleCategory category = EnumHelper.ToEnum <VehicleCategory> (RALVENIXGameConstants.CurrentCarCategory, VehicleCategory.BUS);
            if (G2WIAPHelper.instance.Category_IAPPacks [(int)category].IsPurchased) {
                iapName = G2WIAPHelper.instance.Category_IAPPacks [(int)category].IAPName;
            }
        }
    }

	/// <summary>
	/// Commits the shown car as CurrentCar and leaves the garage. Pending downloads are cancelled,
	/// automatic downloading is re-enabled, the background chain restarts from pack 0, and
	/// car_select is logged. In Open_World mode the next level loads only if that chapter's unlock
	/// key is set; otherwise the menu scene opens in FreeDrive_Menu state. Every other mode loads
	/// the next level directly.
	/// </summary>
	public void SelectCar()
	{
			RALVENIXGameConstants.CurrentCar = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName;
        LevelPackManager.Instance.CancelDownload();

        RALVENIXGameConstants.stopAutoDownload=false;

        downloadingCarNo = 0;

        LevelPackManager.Instance.UnloadAB_bundle(string.Empty);

		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_select","car_name", RALVENIXGameConstants.CurrentCar);
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_select","car_no", RALVENIXGameConstants.Last_Current_Index+1);
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_select","chapter_name", RALVENIXGameConstants.gameModePlayed.ToString ().ToLower ());
		if (RALVENIXGameConstants.gameModePlayed == GameMode.Academy)
				RALVENIXFirebaseHelper.LogFireBaseEvent ("car_select","chapter_played", RALVENIXGameConstants.difficultyPlayed.ToString ().ToLower ());
		else if (RALVENIXGameConstants.gameModePlayed == GameMode.Extreme)
			RALVENIXFirebaseHelper.LogFireBaseEvent ("car_select","chapter_played", "extreme");
		else
			RALVENIXFirebaseHelper.LogFireBaseEvent ("car_select","chapter_played", "day");
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_select","current_level_played", RALVENIXGameConstants.LastPlayedLevelNo );
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_select","source", RALVENIXGameConstants.garageSource);
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_select","session", RALVENIXGameConstants.SessionCounter);
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_select","days_since_install", DateMaster.instance.returnDays().ToString());
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_select","gameplays", RALVENIXGameConstants.GamePlayCounter);
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_select","color", _currentCarScript.currentColor);
		RALVENIXFirebaseHelper.LogFireBaseEvent ("car_select","car_category", RALVENIXGameConstants.CurrentCarCategory, true);
		GA_IAPUsedEvent();
		RALVENIXGameConstants.levelFromSource = "garage";

		if (RALVENIXGameConstants.gameMode == GameMode.Open_World) {
			if (Prime31.P31Prefs.getBool (RALVENIXGameConstants.KEY_ISCHAPTERUNLOCKED + GameMode.Open_World.ToString ())) {
				
				LevelDataManager.instance.LoadNextLogicalLevel ();
			} else {
				RALVENIXGameConstants.MainMenuState = MENUSTATE.FreeDrive_Menu;

				SceneManager.LoadScene ("Menu");
			}
		} else {
			
			LevelDataManager.instance.LoadNextLogicalLevel ();
		}
	}

	/// <summary>
	/// Material 5 is handled separately: when the colour picker is purchased it only records
	/// currentColor as 5, without calling SwitchColor. Any other number switches to that material
	/// at once.
	/// </summary>
	public void ColorButton_MultipleColor_func(int MatNo)
	{
		if (MatNo != 5) {
			_currentCarScript.SwitchColor (MatNo);
		} else if (RALVENIXGameConstants.IsColorPickerPurchased) {
			_currentCarScript.currentColor = MatNo;
		}
	}
		

	/// <summary>
	/// Applies a picked colour to material slot 4, which requires at least five materials, and
	/// switches to it. Only when the colour picker is purchased is slot 4 made the current colour
	/// and its red, green and blue saved under keys ending in the car name; alpha is not saved.
	/// </summary>
	public void SliderColorApplication(Color SliderVal)
	{
		Debug.Log ("Color " + SliderVal);
		if (_currentCarScript != null) {
			if (_currentCarScript.myMaterials.Length > 4) {
				
				_currentCarScript.myMaterials [4].color = SliderVal;
				_currentCarScript.SwitchColor (4);

				string tempCarName = _currentCarScript.carName;
				print ("Car name " + tempCarName);
                if (RALVENIXGameConstants.IsColorPickerPurchased) {
					_currentCarScript.currentColor = 4;
					PlayerPrefs.SetFloat ("ColorCodeOf5thMat_red_" + tempCarName, SliderVal.r);
					PlayerPrefs.SetFloat ("ColorCodeOf5thMat_green_" + tempCarName, SliderVal.g);
					PlayerPrefs.SetFloat ("ColorCodeOf5thMat_blue_" + tempCarName, SliderVal.b);
					PlayerPrefs.Save();
				}
			}
		}
	}

    void BuyCarCategory(VehicleCategory carCategory)
    {
    }

	/// <summary>
	/// Buys the colour picker for colorsliderunlock_coins. The purchased flag is set before
	/// SliderColorApplication(Color.red), so red is saved at once as the car's custom colour, and
	/// the balance is reduced afterwards. The label IsCoinsBought returns is not kept.
	/// </summary>
	public void ColorSliderPurchaseButton()
	{
		if (ScoreManager.GetCoinBalance() >= RALVENIXGameConstants.colorsliderunlock_coins)
		{
            BaseGarageUIManager.instance.PurchaseSliderUnlockCoins.SetActive(false);
			BaseGarageUIManager.instance.ColorPallete.SetActive (false);
			BaseGarageUIManager.instance.PurchaseSlider.SetActive (true);
			RALVENIXGameConstants.IsColorPickerPurchased = true;

			SliderColorApplication(Color.red);
			ScoreManager.UpdateCoinBalance (-RALVENIXGameConstants.colorsliderunlock_coins);
			RALVENIXGameConstants.IsCoinsBought (RALVENIXGameConstants.colorsliderunlock_coins);
		}
		else
		{
			ShowNotEnoughCurrencyPopUp.Instance.Show (StorePreference.COINS);
		}
	}

	/// <summary>
	/// Loads the Store scene additively, so the garage scene stays loaded underneath, with COINS as
	/// the store preference.
	/// </summary>
	public void OpenStore()
	{
		RALVENIXGameConstants._storepreference = StorePreference.COINS;
		SceneManager.LoadScene ("Store",LoadSceneMode.Additive);
	}

	/// <summary>
	/// Time-based fill for the first part of the bar. Each frame adds Lerp(0, 0.7, t) and grows t
	/// by 0.0006, so each step grows linearly. Starting from t = 0, the total after n frames is
	/// about 0.00021 × n × (n - 1), which passes 0.6 after roughly 54 frames, and the animation
	/// then stops. ShowDownloadProgress fills the rest from 0.6 upward.
	/// </summary>
	void ShowDownloadAnim(){
		if (!FillImage) {
			return;
		}
		FillImage.fillAmount += Mathf.Lerp (0f, 0.7f, t);
		t += 0.0006f;
		if (FillImage.fillAmount > 0.6f) {
			startDownloadAnim = false;
		}
	}

	/// <summary>
	/// Count of bundle assets finished in the current download. ShowDownloadProgress bumps it,
	/// panels opening or closing reset it to 0, and CheckProgress compares it between ticks.
	/// </summary>
	public float progressToAdd;
	float t;

	[Header("Download Section")]
	public bool startDownloadAnim;

	string persistentPath;
	/// <summary>
	/// Total shown as the denominator of the progress label. A value of 1 or less makes the first
	/// finished asset close the panel through DelayPopup.
	/// </summary>
	public float tempCarCounter;
	public GameObject GarageLoadingPopup;
	public Text GarageLoadingPopupText;
	public Image FillImage;
	public GameObject DownloadingPanel;
	public Text DownloadingText;
	public Text DownloadingPercentageText;
	public GameObject DownloadingCancelConfirmPanel;
	public GameObject NoInternetPopup;
	public GameObject CarRedownloadPopup;
	/// <summary>
	/// Index into packNames for the background download chain. StartBackgroundDownload sets it,
	/// DownloadNextCar advances it and SelectCar resets it to 0.
	/// </summary>
	int downloadingCarNo;
	public Text downloadingCarNoText;
	/// <summary>
	/// Counter that StartBackgroundDownload uses to break after its first started download. It only
	/// ever grows.
	/// </summary>
	int tempNoOfCar;

	/// <summary>
	/// Only asks for confirmation; the download keeps running until CancelDownloadYes.
	/// </summary>
	public void CancelDownload()
	{
        Debug.Log("FLOWS:BG  CancelDownload");
        DownloadingCancelConfirmPanel.SetActive(true);
	}

	/// <summary>
	/// Stops the whole download: restores navigation, hides both panels, stops the stall check,
	/// cancels in LevelPackManager, and marks each car of the current batch window as cancelled,
	/// bounded by the end of the list. tempCarCounter returns to 0, and the view steps back to the
	/// previous car.
	/// </summary>
	public void CancelDownloadYes()
	{
        Debug.Log("FLOWS:BG  CancelDownloadYes");
        NextButton.gameObject.SetActive(true);
		PreviousButton.gameObject.SetActive(true);
		CategoryUpBtn.SetActive(true);
		CategoryDownBtn.SetActive(true);

        if (DownloadingPanel)
        {
            DownloadingPanel.SetActive(false);
        }
        DownloadingCancelConfirmPanel.SetActive(false);
        CancelInvoke("CheckProgress");
        LevelPackManager.Instance.CancelDownload();
        for (int i = 0; i < RALVENIXGameConstants.AssetBundleDownloadCarCount; i++) {
			try {
				Debug.Log ("SetStatusofCancelledCars " + (RALVENIXGameConstants.Last_Current_Index + i + 1));
				if(RALVENIXGameConstants.Last_Current_Index + i < LocalGarageOrder.Count)
				LevelPackManager.Instance.SetStatusofCancelledCars (LocalGarageOrder [RALVENIXGameConstants.Last_Current_Index+i]._CarName);
			} catch (Exception) {
			}
		}

		tempCarCounter = 0;

		_Previous();
	}

	public void CancelDownloadNo()
	{
        Debug.Log("FLOWS:BG  CancelDownloadNo");
        DownloadingCancelConfirmPanel.SetActive(false);
	}

	/// <summary>
	/// Counts one finished asset and updates the label and bar. The bar picks up at 0.6, where the
	/// animation stops, and fills the remaining 0.4 by progressToAdd / (progressToAdd +
	/// tempCarCounter - 1). With tempCarCounter 1, the first asset gives 1/1 and a full bar. With
	/// 3, it gives 1/3, 2/4 and 3/5, so about 0.73, 0.8 and 0.84.
	/// </summary>
	public void ShowDownloadProgress()
	{
		progressToAdd++;
		if (DownloadingPercentageText) {
			if (tempCarCounter > 1)
				DownloadingPercentageText.text = (progressToAdd.ToString ()) + "/" + (tempCarCounter) + " Cars";
			else
				DownloadingPercentageText.text = (progressToAdd.ToString ()) + "/" + (tempCarCounter) + " Car";
		}
		if (FillImage) {
			FillImage.fillAmount = 0.6f + (0.4f * (progressToAdd / (progressToAdd + tempCarCounter - 1f)));
		}
		if (DownloadingPercentageText && progressToAdd >= (0.92f)) {
			if (tempCarCounter > 1) {
				DownloadingPercentageText.text = (progressToAdd.ToString ()) + "/" + (tempCarCounter) + " Cars";
			} else {
				DownloadingPercentageText.text = (progressToAdd.ToString ()) + "/" + (tempCarCounter) + " Car";
			}
		}
        // With one car or fewer in the batch, the first finished asset loads the bundle and closes
        // the panel after a second.
        if(tempCarCounter<=1)
        StartCoroutine("DelayPopup");
	}

    /// <summary>
    /// Stops the stall check and asks LevelPackManager to load the current car's bundle. After one
    /// second it hides both panels and resets the counter and bar for the next download.
    /// </summary>
    IEnumerator DelayPopup()
    {
        Debug.Log("FLOWS:BG  DelayPopup");
        CancelInvoke("CheckProgress");
        LevelPackManager.Instance.LoadBundle(LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName);
        yield return new WaitForSeconds(1);
        StopCoroutine("DelayPopup");
        Debug.Log("after 1 sec");
        if (DownloadingPanel)
        {
            DownloadingPanel.SetActive(false);
        }
        DownloadingCancelConfirmPanel.SetActive(false);
        progressToAdd = 0;
        if (FillImage)
        {
            FillImage.fillAmount = 0;
        }
    }

    public void StartCheckProgress()
	{
	}

	/// <summary>
	/// Restores all four navigation buttons before stepping back, because _Previous never
	/// re-enables the category buttons.
	/// </summary>
	public void TakeBackToThePreviousCar()
	{
		NextButton.gameObject.SetActive (true);
		PreviousButton.gameObject.SetActive (true);
		CategoryUpBtn.SetActive (true);
		CategoryDownBtn.SetActive (true);
		_Previous();
    }

    float previousProgress = 0;
	/// <summary>
	/// Stall check that HandleAssetBundle runs every 15 s. If no asset has finished since the last
	/// tick, it cancels as CancelDownloadYes does and shows the no-internet popup. For example, a
	/// panel opening with progressToAdd 0 and previousProgress 0 is cancelled at the first tick if
	/// nothing finishes in 15 s. previousProgress is not reset between downloads, so a new batch
	/// compares against the last stored value.
	/// </summary>
	void CheckProgress(){
		if (progressToAdd == previousProgress) {
			
			CancelInvoke ("CheckProgress");		
			CancelDownloadYes ();
			NoInternetPopup.SetActive (true);
		} else {
			previousProgress = progressToAdd;
		}
	}

	/// <summary>
	/// Rebuilds the garage around CurrentCar. CurrentListSize takes DynamicCars.Length; then, after
	/// 0.1 s, the category lists are rebuilt, LocalGarageOrder switches to the selected car's own
	/// category and ReInit runs. CurrentCar must be present in SortedDynamicCars, because chosenCar
	/// is used without a check.
	/// </summary>
	public void ReLoadLocalGarage(){
		CurrentListSize = CarDynamicData.carDynamicData.DynamicCars.Length;
		StartCoroutine ("ReLoadLocalGarageOrder");
	}
	IEnumerator ReLoadLocalGarageOrder(){
		yield return new WaitForSeconds (0.1f);
		_DynamicCarProperties chosenCar = CarDynamicData.carDynamicData.SortedDynamicCars.Find (x => x._CarName == RALVENIXGameConstants.CurrentCar);
		CarDynamicData.carDynamicData.UpdateCategoryLists ();
		int _curCategoryNo = (int)chosenCar._CarCategory;
		LocalGarageOrder = CarDynamicData.carDynamicData.SortedCategoryCars [_curCategoryNo]._SortedCarsList;
		StartCoroutine (ReInit ());	
	}

	/// <summary>
	/// Uses the VehicleCharacterSettings on the shown model. It falls back to the static instance
	/// when no model exists or the model was destroyed, since Unity's object test treats a
	/// destroyed object as false.
	/// </summary>
	public Bounds GetCurrentCarBounds(){
		if (CurrentVisibleCar) {
			return CurrentVisibleCar.GetComponent<VehicleCharacterSettings> ().vehicleBound;
		}
		return VehicleCharacterSettings.instance.vehicleBound;
	}


	/// <summary>
	/// Length is the z extent of the same bounds; a bound of 2 × 1.5 × 4.6 gives 4.6.
	/// </summary>
	public float GetCurrentCarLength()
	{
		if (CurrentVisibleCar) {
			return CurrentVisibleCar.GetComponent<VehicleCharacterSettings> ().vehicleBound.size.z;
		}
		return VehicleCharacterSettings.instance.vehicleBound.size.z;
	}

	/// <summary>
	/// Chooses its source the same way for VehicleAspect.
	/// </summary>
	public float GetCurrentVehicleAspect(){
		if (CurrentVisibleCar) {
			return CurrentVisibleCar.GetComponent<VehicleCharacterSettings> ().VehicleAspect;
		}
		return VehicleCharacterSettings.instance.VehicleAspect;
	}
}

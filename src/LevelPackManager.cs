using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Downloads, caches and loads the garage's asset-bundle cars (one pack per car, named after it).
/// A pack is downloaded once into Application.persistentDataPath and counts as downloaded while its
/// file is there. Results go to BaseGarage: a finished download hands over the car's asset request
/// (InstantiateAssetBundleCarDependency), LoadBundle hands over the car (InstantiateAssetBundleCar,
/// null when it cannot be loaded). Created on first use and kept across scenes.
/// </summary>
public class LevelPackManager : MonoBehaviour
{
	static LevelPackManager _instance;

	public static LevelPackManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GameObject("LevelPackManager").AddComponent<LevelPackManager>();
			}
			return _instance;
		}
	}

	public static AssetBundleManifest m_AssetBundleManifest;

	public readonly int NOT_DOWNLOADED = 0;
	public readonly int IS_DOWNLOADED = 1;
	public readonly int IS_LOADED_IN_MEMORY = 2;
	const int DOWNLOADING = 3;

	[Tooltip("Where the packs, and the garage's manifest under the platform name, are downloaded from; the pack name is the car name in lower case.")]
	public string BundleURL = "https://cdn.example/content/driving_academy/android/1_6/cars/Android/";
	public List<string> packNames = new List<string>();
	[HideInInspector]
	public bool isCarManifestLoaded;

	List<int> packStatus = new List<int>();
	Dictionary<string, AssetBundle> loadedBundles = new Dictionary<string, AssetBundle>();

	void Awake()
	{
		if (_instance != null && _instance != this)
		{
			Destroy(gameObject);
			return;
		}
		_instance = this;
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// Lists the catalogue's asset-bundle cars in garage order and reads which are downloaded.
	/// </summary>
	public void Initialize()
	{
		packNames.Clear();
		packStatus.Clear();
		foreach (_DynamicCarProperties car in CarDynamicData.carDynamicData.SortedDynamicCars)
		{
			if (car._IsAssetBundle)
			{
				packNames.Add(car._CarName);
				packStatus.Add(File.Exists(PackPath(car._CarName)) ? IS_DOWNLOADED : NOT_DOWNLOADED);
			}
		}
	}

	string PackPath(string packName)
	{
		return Path.Combine(Application.persistentDataPath, packName.ToLower());
	}

	/// <summary>
	/// A car that is not a pack reads as not downloaded.
	/// </summary>
	public int GetPackStatus(int index)
	{
		if (index < 0 || index >= packStatus.Count)
		{
			return NOT_DOWNLOADED;
		}
		return packStatus[index];
	}

	public void SetPackStatus(int index, int status)
	{
		if (index >= 0 && index < packStatus.Count)
		{
			packStatus[index] = status;
		}
	}

	/// <summary>
	/// Downloads the pack unless it is downloaded or on its way. While the garage waits for its
	/// downloads (RALVENIXGameConstants.stopAutoDownload), each one is counted in its
	/// tempCarCounter until it ends.
	/// </summary>
	public void DownloadLoadBundleFromCacheInv(string packName)
	{
		int index = packNames.IndexOf(packName);
		if (index < 0 || GetPackStatus(index) != NOT_DOWNLOADED)
		{
			return;
		}
		SetPackStatus(index, DOWNLOADING);
		bool counted = RALVENIXGameConstants.stopAutoDownload && BaseGarage._inst;
		if (counted)
		{
			BaseGarage._inst.tempCarCounter++;
		}
		StartCoroutine(Download(packName, counted));
	}

	IEnumerator Download(string packName, bool counted)
	{
		WWW www = new WWW(BundleURL + packName.ToLower());
		yield return www;
		if (www.error == null)
		{
			File.WriteAllBytes(PackPath(packName), www.bytes);
			SetPackStatus(packNames.IndexOf(packName), IS_DOWNLOADED);
		}
		else
		{
			Debug.Log("Pack download had an error: " + www.error);
			SetPackStatus(packNames.IndexOf(packName), NOT_DOWNLOADED);
		}
		if (counted && BaseGarage._inst)
		{
			AssetBundle bundle = www.error == null ? LoadPack(packName) : null;
			if (bundle != null)
			{
				AssetBundleRequest request = bundle.LoadAssetAsync<GameObject>(packName);
				yield return request;
				BaseGarage._inst.InstantiateAssetBundleCarDependency(request);
			}
			else
			{
				// Nothing to hand over; the garage still counts the download as ended.
				BaseGarage._inst.ShowDownloadProgress();
			}
			BaseGarage._inst.tempCarCounter--;
		}
	}

	AssetBundle LoadPack(string packName)
	{
		AssetBundle bundle;
		if (!loadedBundles.TryGetValue(packName, out bundle) || bundle == null)
		{
			bundle = File.Exists(PackPath(packName)) ? AssetBundle.LoadFromFile(PackPath(packName)) : null;
			if (bundle != null)
			{
				loadedBundles[packName] = bundle;
			}
		}
		return bundle;
	}

	/// <summary>
	/// Loads a downloaded pack's car and hands it to the garage.
	/// </summary>
	public void LoadBundle(string packName)
	{
		StartCoroutine(LoadCar(packName));
	}

	IEnumerator LoadCar(string packName)
	{
		AssetBundle bundle = LoadPack(packName);
		GameObject car = null;
		if (bundle != null)
		{
			AssetBundleRequest request = bundle.LoadAssetAsync<GameObject>(packName);
			yield return request;
			car = request.asset as GameObject;
			SetPackStatus(packNames.IndexOf(packName), IS_LOADED_IN_MEMORY);
		}
		else
		{
			SetPackStatus(packNames.IndexOf(packName), NOT_DOWNLOADED);
		}
		if (BaseGarage._inst)
		{
			BaseGarage._inst.InstantiateAssetBundleCar(car);
		}
	}

	/// <summary>
	/// Waits until the garage's car asset has loaded; the car then stays loaded for LoadBundle.
	/// </summary>
	public IEnumerator LoadDependencyForGarage(AssetBundleRequest request)
	{
		yield return request;
	}

	/// <summary>
	/// Unloads a pack from memory, or every pack for an empty name; downloaded packs stay on disk.
	/// </summary>
	public void UnloadAB_bundle(string packName)
	{
		List<string> names = string.IsNullOrEmpty(packName) ? new List<string>(loadedBundles.Keys) : new List<string> { packName };
		foreach (string name in names)
		{
			AssetBundle bundle;
			if (loadedBundles.TryGetValue(name, out bundle))
			{
				if (bundle != null)
				{
					bundle.Unload(false);
				}
				loadedBundles.Remove(name);
				SetPackStatus(packNames.IndexOf(name), IS_DOWNLOADED);
			}
		}
	}

	/// <summary>
	/// Stops every download; SetStatusofCancelledCars then marks the cancelled packs.
	/// </summary>
	public void CancelDownload()
	{
		StopAllCoroutines();
	}

	/// <summary>
	/// A pack whose download was cancelled reads as not downloaded again.
	/// </summary>
	public void SetStatusofCancelledCars(string packName)
	{
		int index = packNames.IndexOf(packName);
		if (GetPackStatus(index) == DOWNLOADING)
		{
			SetPackStatus(index, NOT_DOWNLOADED);
		}
	}
}

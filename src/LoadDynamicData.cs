using System;
using System.Collections;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Fetches the academy and extreme level data once per session and keeps the values that the level
/// screens read from PlayerPrefs. A file is applied only when its "Version" is above the stored one;
/// its "&lt;NAME&gt;_KeysReward" entries (one per difficulty, and "Extreme_KeysReward") are saved under
/// the same keys. Created on first use and kept across scenes.
/// </summary>
public class LoadDynamicData : MonoBehaviour
{
	static LoadDynamicData _dynamicData;

	public static LoadDynamicData dynamicData
	{
		get
		{
			if (_dynamicData == null)
			{
				_dynamicData = new GameObject("LoadDynamicData").AddComponent<LoadDynamicData>();
			}
			return _dynamicData;
		}
	}

	void Awake()
	{
		if (_dynamicData != null && _dynamicData != this)
		{
			Destroy(gameObject);
			return;
		}
		_dynamicData = this;
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// Does nothing once the data is loaded this session, or while offline.
	/// </summary>
	public void LoadLevelData()
	{
		if (RALVENIXGameConstants.isLevelDynamicDataLoaded || Application.internetReachability == NetworkReachability.NotReachable)
		{
			return;
		}
		StartCoroutine(LoadLevelDataOnline());
	}

	IEnumerator LoadLevelDataOnline()
	{
		WWW academy = new WWW(RALVENIXGameConstants.AcademyLevelDataURL);
		yield return academy;
		JSONNode academyData = Parse(academy);
		if (academyData != null && academyData["Version"].AsFloat > RALVENIXGameConstants.dynamicVersionAcademy)
		{
			RALVENIXGameConstants.dynamicVersionAcademy = academyData["Version"].AsFloat;
			foreach (ACADEMYDIFFICULTY difficulty in Enum.GetValues(typeof(ACADEMYDIFFICULTY)))
			{
				SaveKeysReward(academyData, difficulty.ToString());
			}
		}

		WWW extreme = new WWW(RALVENIXGameConstants.ExtremeLevelDataURL);
		yield return extreme;
		JSONNode extremeData = Parse(extreme);
		if (extremeData != null && extremeData["Version"].AsFloat > RALVENIXGameConstants.dynamicVersionExtreme)
		{
			RALVENIXGameConstants.dynamicVersionExtreme = extremeData["Version"].AsFloat;
			SaveKeysReward(extremeData, GameMode.Extreme.ToString());
		}

		// A failed download is tried again at the next call.
		RALVENIXGameConstants.isLevelDynamicDataLoaded = academyData != null && extremeData != null;
	}

	JSONNode Parse(WWW www)
	{
		if (www.error != null)
		{
			Debug.Log("ERROR: " + www.error);
			return null;
		}
		return JSON.Parse(www.text);
	}

	void SaveKeysReward(JSONNode data, string name)
	{
		string key = name + "_KeysReward";
		if (!string.IsNullOrEmpty((string)data[key]))
		{
			PlayerPrefs.SetInt(key, data[key].AsInt);
			PlayerPrefs.Save();
		}
	}
}

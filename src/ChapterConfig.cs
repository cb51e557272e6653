/*
 * Describes one chapter: unlock costs, default vehicle, damage texts, per-level intro text and
 * animation, and which scenes and levels belong to each city or the ITS list. Level lookups match
 * scene names built from the asset's own name plus "_Level_" or "_level_" and the level number.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI.Extensions;

[CreateAssetMenu(menuName="ChapterConfiguration/ChapterConfig")]
public class ChapterConfig : ScriptableObject
{	
    [HeaderAttribute ("CHAPTER DATA")]	
	public Sprite ChapterPopupImage;
	public int UnlockXP;
	public int UnlockCoins;
	public GameObject DefaultVehiclePrefab;
	public VehicleCategory _vehicleCategory;
	public string FirstDamageText;
	public string LastDamageText;

	[SerializeField]
	[ReadOnly] private List<string> _City1Scenes;
	[System.Serializable]
	public struct CharIntroSettings
	{
		public string IntroText;
		public int AnimNo;
	}
	[SerializeField]
	private CharIntroSettings[]  IntroSettings=new CharIntroSettings[20];
	
    [HeaderAttribute("FOR DEBUG")]	
	[SerializeField]
	[ReadOnly] private List<string> _environmentScenes= new List<string>();
	[SerializeField]
	[ReadOnly] private List<string> _City2Scenes=new List<string>();
	[SerializeField]
	[ReadOnly] private List<string> _ITSLevels = new List<string>();

    /// <summary>
    /// Keeps the city chosen by the last GetCityScene call and starts at 0.
    /// </summary>
    private int cityIndex;


    void Awake()
	{
			
	}

	void OnEnable()
	{
	}

	void OnValidate()
	{



	}


	/// <summary>
	/// The second list is checked after the first, so a level in both resolves to city 1; if
	/// neither list matches, the previous call's cityIndex is reused.
	/// </summary>
	public string GetCityScene(int levelNo)
	{
		for (int i = 0; i < _City1Scenes.Count; i++) 
		{
			if ((_City1Scenes [i] == base.name + "_Level_" + levelNo)|| (_City1Scenes [i] == base.name + "_level_" + levelNo)) 
			{
				cityIndex = 0;
			}
		}
		for (int i = 0; i < _City2Scenes.Count; i++) 
		{
			if ((_City2Scenes [i] == base.name + "_Level_" + levelNo)|| (_City2Scenes [i] == base.name + "_level_" + levelNo)) 
			{
				cityIndex = 1;
			}
		}
		return _environmentScenes [cityIndex];
	}

	public bool isITS (int levelNo)
	{
		for (int i = 0; i < _ITSLevels.Count; i++) 
		{
			if ((_ITSLevels [i] == base.name + "_Level_" + levelNo)|| (_ITSLevels [i] == base.name + "_level_" + levelNo)) 
			{
				return true;
			}
		}
		return false;


	}

	public string GetIntroTexts(int levelNo)
	{
		// levelNo is 1-based: 1 reads element 0 and IntroSettings.Length reads the last, while 0,
		// negatives and larger numbers fall through.
		if (levelNo <= IntroSettings.Length&&levelNo>0) 
		{
			return IntroSettings [levelNo - 1].IntroText;
		
		}
		return string.Empty;

	}
	public int GetIntroAnimNo(int levelNo)
	{
		if (levelNo <= IntroSettings.Length&&levelNo>0) 
		{
			return IntroSettings [levelNo - 1].AnimNo;

		}

		return 0;

	}

	/// <summary>
	/// BUS vehicles always pass; other categories pass only when this chapter's category is not
	/// BUS, so a BUS chapter accepts only buses.
	/// </summary>
	public bool isVehicleCategory(VehicleCategory vCategory)
	{
		if (vCategory ==VehicleCategory.BUS) 
		{
			return true;
		}
		else if ((vCategory !=VehicleCategory.BUS) && (_vehicleCategory !=VehicleCategory.BUS)) 
		{
			return true;
		}

		return false;
	}
}

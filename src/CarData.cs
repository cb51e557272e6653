/*
 * Loads a JSON car catalogue from a text asset into a list of car records, sorted by category and
 * then garage number, and can write that list back into a parsed JSON tree. LoadValues has to run
 * before UpdateValues or GetVehicleIndexinCategory, since both read cardata. UpdateValues reparses
 * txtCD and then overwrites keys 1 to cardata.Count from the list. The parsed tree is held in
 * carDynamic_Data and is replaced on each load or update.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[CreateAssetMenu(menuName = "CarData")]
public class CarData : ScriptableObject
{
	/// <summary>
	/// OnValidate clears this, so any editor change to the asset sets it back to false.
	/// </summary>
	public bool isGaragePreview;

	public  TextAsset txtCD;
	[HideInInspector]
	public  SimpleJSON.JSONNode carDynamic_Data;

	/// <summary>
	/// 50 is only the starting capacity; the list grows past it.
	/// </summary>
	public List<_DynamicCarProperties> cardata = new List<_DynamicCarProperties>(50);

	public void LoadValues()
	{
		cardata.Clear ();
		// Each car entry is keyed by its 1-based position as a string, so car i is read from
		// carDynamic_Data["i"].
		carDynamic_Data = SimpleJSON.JSON.Parse(txtCD.text);
		// Reads keys "1" up to Count-2: besides its cars the catalogue holds the Version and CarCount
		// entries, so a catalogue of N top-level entries yields N-2 cars.
		for(int i=1;i<(carDynamic_Data.Count-1);i++)
		{
			_DynamicCarProperties car = new _DynamicCarProperties ();
			car._CarName = (string)carDynamic_Data[i.ToString()]["CarName"];
			car._CarAssetName = (string)carDynamic_Data[i.ToString()]["CarAssetName"];
			car._CarNumbInGarage = carDynamic_Data[i.ToString()]["CarNumbInGarage"].AsInt;
			car._Health = carDynamic_Data[i.ToString()]["Health"].AsInt;
			car._Speed = carDynamic_Data[i.ToString()]["Speed"].AsInt;
			car._GarageCamMargin = carDynamic_Data[i.ToString()]["GarageCamMargin"].AsFloat;
			car._heightOffset=carDynamic_Data[i.ToString()]["HeightOffset"].AsFloat;
			car._CarType = EnumHelper.ToEnum<VehicleTypes>((string)carDynamic_Data[i.ToString()]["CarType"],VehicleTypes.CAR);
			car._ColorOption = EnumHelper.ToEnum<VehicleColorTypes>((string)carDynamic_Data[i.ToString()]["ColorOption"],VehicleColorTypes.ALL_COLOR);
			car._PalleteColor_1 = ( Color32) CarDynamicData.hexToColor((string)carDynamic_Data[i.ToString()]["PalleteColor_1"]);
			car._PalleteColor_2 = ( Color32) CarDynamicData.hexToColor((string)carDynamic_Data[i.ToString()]["PalleteColor_2"]);
			car._PalleteColor_3 = ( Color32) CarDynamicData.hexToColor((string)carDynamic_Data[i.ToString()]["PalleteColor_3"]);
			car._PalleteColor_4 = ( Color32) CarDynamicData.hexToColor((string)carDynamic_Data[i.ToString()]["PalleteColor_4"]);

			car._SelectedColor = carDynamic_Data[i.ToString()]["SelectedColor"].AsInt;
			car._IsCarUnlocked =  (carDynamic_Data[i.ToString()]["IsCarUnlocked"].AsBool);
			car._UnlockByCoin =  (carDynamic_Data[i.ToString()]["UnlockByCoin"].AsBool);		
			car._UnlockByIAP =  (carDynamic_Data[i.ToString()]["UnlockByIAP"].AsBool);
			car._UnlockByXP =  (carDynamic_Data[i.ToString()]["UnlockByXP"].AsBool);
			car._UnlockByBluePrints =  (carDynamic_Data[i.ToString()]["UnlockByBluePrints"].AsBool);
			car._UnlockByKeys =  (carDynamic_Data[i.ToString()]["UnlockByKeys"].AsBool);
			car._UnlockByAds =  (carDynamic_Data[i.ToString()]["UnlockByAds"].AsBool);
			car._IAP_id = (string)carDynamic_Data[i.ToString()]["IAP_id"];
			car._IAPValue = (string)carDynamic_Data[i.ToString()]["IAPValue"];
			
			car._CoinValue= carDynamic_Data[i.ToString()]["CoinValue"].AsInt;
			car._KeysValue= carDynamic_Data[i.ToString()]["KeysValue"].AsInt;
			car._LoanCoinValue= carDynamic_Data[i.ToString()]["LoanCoinValue"].AsInt;
			car._XPValue= carDynamic_Data[i.ToString()]["XPValue"].AsInt;
			car._BluePrintsValue= carDynamic_Data[i.ToString()]["BluePrintsValue"].AsInt;
			car._AdsValue= carDynamic_Data[i.ToString()]["AdsValue"].AsInt;

			car._IsAssetBundle = (carDynamic_Data[i.ToString()]["IsAssetBundle"].AsBool);
			car._CarCategory = EnumHelper.ToEnum<VehicleCategory>((string)carDynamic_Data[i.ToString()]["CarCategory"],VehicleCategory.SUV);
			cardata.Add (car);
		}

		// Ordering is by enum value of category, then garage number, so a list index no longer
		// matches the key the car was read from.
		cardata = cardata.OrderBy (x => x._CarCategory).ThenBy (x => x._CarNumbInGarage).ToList <_DynamicCarProperties>();
	}

	/// <summary>
	/// Returns the car's 1-based position among cars of its own category ordered by
	/// CarNumbInGarage, so the third such car gives 3. An unknown name leaves the category at SUV,
	/// FindIndex gives -1, and the result is 0.
	/// </summary>
	public int GetVehicleIndexinCategory(string carName)
	{
		VehicleCategory carCat = VehicleCategory.SUV;
		if (cardata.Exists (x => x._CarName == carName))
			carCat = cardata.Find (x => x._CarName == carName)._CarCategory;

		return cardata.Where (x => x._CarCategory==carCat).OrderBy (x => x._CarNumbInGarage).ToList<_DynamicCarProperties>().FindIndex(x => x._CarName == carName)+1;
	}

	public void UpdateValues()
	{
		carDynamic_Data = SimpleJSON.JSON.Parse(txtCD.text);
		// Drops numbered keys from Count down to cardata.Count+1, so entries beyond the list go;
		// with 12 top-level entries and 10 cars, keys "12" and "11" are removed.
		if(carDynamic_Data.Count>cardata.Count)
		{
			for(int i=carDynamic_Data.Count;i>cardata.Count;i--)
			{
				carDynamic_Data.Remove(i.ToString());
			}
		}
		// Writes cardata[i-1] under key i, so the keys follow the sorted list order rather than
		// the order the file was read in.
		for(int i=1;i<=cardata.Count;i++)
		{
			carDynamic_Data[i.ToString()]["CarName"] = (SimpleJSON.JSONNode)cardata[i-1]._CarName;
			carDynamic_Data[i.ToString()]["CarAssetName"] = (SimpleJSON.JSONNode)cardata[i-1]._CarAssetName;
			carDynamic_Data[i.ToString()]["CarNumbInGarage"].AsInt = cardata[i-1]._CarNumbInGarage;
			carDynamic_Data[i.ToString()]["Health"].AsInt = cardata[i-1]._Health;
			carDynamic_Data[i.ToString()]["Speed"].AsInt = cardata[i-1]._Speed;
			// Floats are stored as two-decimal strings, so 1.256 becomes "1.26"; the booleans
			// below are stored as the strings "True" or "False".
			carDynamic_Data[i.ToString()]["GarageCamMargin"] =  (SimpleJSON.JSONNode)(cardata[i-1]._GarageCamMargin.ToString("F2"));
			carDynamic_Data[i.ToString()]["HeightOffset"]=(SimpleJSON.JSONNode)(cardata[i-1]._heightOffset.ToString("F2"));
			carDynamic_Data[i.ToString()]["CarType"] = (SimpleJSON.JSONNode)(cardata[i-1]._CarType.ToString());
			carDynamic_Data[i.ToString()]["ColorOption"] = (SimpleJSON.JSONNode)(cardata[i-1]._ColorOption.ToString());
			// ToHtmlStringRGBA gives eight hex digits, alpha included, with no leading '#'.
			carDynamic_Data[i.ToString()]["PalleteColor_1"] = (SimpleJSON.JSONNode)ColorUtility.ToHtmlStringRGBA(cardata[i-1]._PalleteColor_1);
			carDynamic_Data[i.ToString()]["PalleteColor_2"] = (SimpleJSON.JSONNode)ColorUtility.ToHtmlStringRGBA(cardata[i-1]._PalleteColor_2);
			carDynamic_Data[i.ToString()]["PalleteColor_3"] = (SimpleJSON.JSONNode)ColorUtility.ToHtmlStringRGBA(cardata[i-1]._PalleteColor_3);
			carDynamic_Data[i.ToString()]["PalleteColor_4"] = (SimpleJSON.JSONNode)ColorUtility.ToHtmlStringRGBA(cardata[i-1]._PalleteColor_4);
			carDynamic_Data[i.ToString()]["SelectedColor"].AsInt = cardata[i-1]._SelectedColor;
			carDynamic_Data[i.ToString()]["IsCarUnlocked"] =  (SimpleJSON.JSONNode)(cardata[i-1]._IsCarUnlocked.ToString());
			carDynamic_Data[i.ToString()]["UnlockByCoin"] =  (SimpleJSON.JSONNode)(cardata[i-1]._UnlockByCoin.ToString());		
			carDynamic_Data[i.ToString()]["UnlockByIAP"] =  (SimpleJSON.JSONNode)(cardata[i-1]._UnlockByIAP.ToString());
			carDynamic_Data[i.ToString()]["UnlockByXP"] =  (SimpleJSON.JSONNode)(cardata[i-1]._UnlockByXP.ToString());
			carDynamic_Data[i.ToString()]["UnlockByBluePrints"] =  (SimpleJSON.JSONNode)(cardata[i-1]._UnlockByBluePrints.ToString());
			carDynamic_Data[i.ToString()]["UnlockByKeys"] =  (SimpleJSON.JSONNode)(cardata[i-1]._UnlockByKeys.ToString());
			carDynamic_Data[i.ToString()]["UnlockByAds"] =  (SimpleJSON.JSONNode)(cardata[i-1]._UnlockByAds.ToString());
			carDynamic_Data[i.ToString()]["IAP_id"] = (SimpleJSON.JSONNode)(cardata[i-1]._IAP_id);
			carDynamic_Data[i.ToString()]["IAPValue"] = (SimpleJSON.JSONNode)(cardata[i-1]._IAPValue);
			carDynamic_Data[i.ToString()]["CoinValue"].AsInt= cardata[i-1]._CoinValue;
			carDynamic_Data[i.ToString()]["LoanCoinValue"].AsInt= cardata[i-1]._LoanCoinValue;
			carDynamic_Data[i.ToString()]["XPValue"].AsInt= cardata[i-1]._XPValue;
			carDynamic_Data[i.ToString()]["BluePrintsValue"].AsInt= cardata[i-1]._BluePrintsValue;
			carDynamic_Data[i.ToString()]["KeysValue"].AsInt= cardata[i-1]._KeysValue;
			carDynamic_Data[i.ToString()]["AdsValue"].AsInt= cardata[i-1]._AdsValue;
			carDynamic_Data[i.ToString()]["IsAssetBundle"] =  (SimpleJSON.JSONNode)(cardata[i-1]._IsAssetBundle.ToString());
			carDynamic_Data[i.ToString()]["CarCategory"] =  (SimpleJSON.JSONNode)(cardata[i-1]._CarCategory.ToString());
		}
	}

	/// <summary>
	/// Compares every ordered pair, so each duplicate name is logged twice, once from each
	/// position; the scan stops at the first duplicate whose name is empty.
	/// </summary>
	void CheckDuplicates()
	{
		for (int i = 0; i < cardata.Count; i++) 
		{
			for (int j = 0; j < cardata.Count; j++) 
			{
				if (cardata [i]._CarName == cardata [j]._CarName)
				if (i != j) 
				{	
					if (cardata [i]._CarName == string.Empty) 
					{
						return;
					}
					Debug.Log ("Duplicate Value at " + i + " of " + cardata [i]._CarName);
				}
			}
		}
	}
	public void CopyValues()
	{
	}

	/// <summary>
	/// Unity calls this in the editor when the asset loads or an Inspector value changes, which
	/// keeps the preview flag off there.
	/// </summary>
	void OnValidate()
	{
		isGaragePreview=false;
	}
}

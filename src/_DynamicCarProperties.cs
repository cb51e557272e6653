using System;
using UnityEngine;

/// <summary>
/// One car of the catalogue, field for field as the catalogue JSON holds it. A struct: a copy taken
/// from a list or array must be written back into its slot.
/// </summary>
[Serializable]
public struct _DynamicCarProperties
{
	public string _CarName;
	public string _CarAssetName;
	public int _CarNumbInGarage;
	public float _GarageCamMargin;
	public float _heightOffset;
	public int _Health;
	public int _Speed;
	public VehicleTypes _CarType;
	public VehicleColorTypes _ColorOption;
	public Color _PalleteColor_1;
	public Color _PalleteColor_2;
	public Color _PalleteColor_3;
	public Color _PalleteColor_4;
	public int _SelectedColor;
	public bool _IsCarUnlocked;
	public bool _UnlockByCoin;
	public bool _UnlockByIAP;
	public bool _UnlockByXP;
	public bool _UnlockByBluePrints;
	public bool _UnlockByKeys;
	public bool _UnlockByAds;
	public string _IAP_id;
	public string _IAPValue;
	public int _CoinValue;
	public int _LoanCoinValue;
	public int _XPValue;
	public int _BluePrintsValue;
	public int _KeysValue;
	public int _AdsValue;
	public bool _IsAssetBundle;
	public VehicleCategory _CarCategory;
}

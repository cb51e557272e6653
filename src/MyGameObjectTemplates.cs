/*
 * Defines the serializable pack data used by the IAP helper. A pack is built from one decoded JSON
 * product entry or set up in the inspector, and its purchase flag, price and reward are saved in
 * player prefs keyed by IAPName. Setting IsPurchased to true fires OnPurchase and then OnUnlock,
 * which is how buying a pack reaches the code that grants its content. IAPCategoryPack adds a
 * vehicle category and takes its name from it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using GameFramework.Localisation.ObjectModel;

#region IAPPack
/// <summary>
/// Serializable so Unity can show and save OnPurchase listeners, which receive the reward amount.
/// </summary>
[Serializable]
public class IntEvent : UnityEngine.Events.UnityEvent<int> { }

[Serializable]
public class IAPPack
{
    [SerializeField]
    public string IAPName;

    [SerializeField]
    public LocalisableText IAPDisplayName;

    public string _IAPDisplayName { get {
            return IAPDisplayName.FormatValue(new object[0]);
        } }
    [SerializeField]
    public string _productID; // the id purchased

    [SerializeField]
    public bool _isConsumable; // different consumable reward types can be defined

    public IntEvent OnPurchase = new IntEvent();
    public UnityEngine.Events.UnityEvent OnUnlock = new UnityEngine.Events.UnityEvent();

    public IAPPack()
    {
        
    }

    /// <summary>
    /// A config IAPName "coin pack" becomes "COIN_PACK", and a RewardValue of 500 marks the pack
    /// consumable with reward 500; the cast requires the decoded number to be a boxed double.
    /// </summary>
    public IAPPack(Hashtable json)
    {
        if (json.ContainsKey("IAPName"))
            IAPName = (json["IAPName"] as string).Replace(" ", "_").ToUpper();
        if (json.ContainsKey("ProductID"))
            _productID = json["ProductID"] as string;
        if (json.ContainsKey("IAPValue"))
            _IAPValue = json["IAPValue"] as string;
        if (json.ContainsKey("RewardValue"))
        {
            _isConsumable = true;
            _rewardValue = (int)((double)json["RewardValue"]);
        }
            
        if (json.ContainsKey("StoreType"))
            _storeType = EnumHelper.ToEnum<StorePreference>(json["StoreType"] as string, StorePreference.CARPACKS);
    }
    /// <summary>
    /// Write-only flag that shares its pref key with IsPurchased; setting it to true invokes
    /// OnUnlock.
    /// </summary>
    public bool _isUnlocked { set
        {
            Prime31.P31Prefs.setBool(IAPName + "Purchased", value);
            PlayerPrefs.Save();
            if(value)
            {
                OnUnlock.Invoke();
            }
        } }

    public bool IsPurchased
    {
        get { return Prime31.P31Prefs.getBool(IAPName + "Purchased"); }
        set
        {
            Prime31.P31Prefs.setBool(IAPName + "Purchased", value);
            PlayerPrefs.Save();
            if (value)
            {
                if (_isConsumable)
                    OnPurchase.Invoke(RewardValue);
                else
                    OnPurchase.Invoke(0);
                _isUnlocked = true;
            }
        }
    }

    [SerializeField]
    private string _IAPValue;
    /// <summary>
    /// A price saved under IAPName plus "_IAP" takes precedence over the serialized one, so a price
    /// stored by QueryProducts replaces the config value.
    /// </summary>
    public string IAPValue { get { return PlayerPrefs.GetString(IAPName + "_IAP", _IAPValue); } 
                                                                                                set
                                                                                                {
                                                                                                PlayerPrefs.SetString(IAPName + "_IAP", value); PlayerPrefs.Save(); } }
    [SerializeField]
    private int _rewardValue;
    public int RewardValue
    {
        get { return Prime31.P31Prefs.getInt(IAPName + "_rewardValue", _rewardValue); }
        set
        {
            _rewardValue = value;
            Prime31.P31Prefs.setInt(IAPName + "_rewardValue", value);
            PlayerPrefs.Save();
        }
    }

    [SerializeField]
    private StorePreference _storeType;
    public StorePreference StoreType
    {
        get { return _storeType; }
        set { _storeType = value; }
    }

    // Updates the Properties of the IAPPack class from the one supplied as argument
    // Used to update data from the remote data
    public virtual void UpdateIAPPack(IAPPack p)
    {
        // Reads IAPValue and RewardValue from p through their getters, so prefs saved for p's
        // IAPName, and not only p's fields, become the new defaults.
        IAPName = p.IAPName;
        _productID = p._productID;
        _IAPValue = p.IAPValue;
        _isConsumable = p._isConsumable;
        _rewardValue = p.RewardValue;
        _storeType = p.StoreType;
    }
}

[Serializable]
public class IAPCategoryPack : IAPPack
{
    [SerializeField]
    public VehicleCategory _vehicleCategory;

    public IAPCategoryPack(Hashtable json) : base(json)
    {
        if (json.ContainsKey("VehicleCategory"))
        {
            VehicleCategory v = EnumHelper.ToEnum<VehicleCategory>(json["VehicleCategory"] as string, VehicleCategory.MUSCLE);
            // Category packs are always named after their category, for example "MUSCLE", which
            // overrides any IAPName; MUSCLE is also the default passed for an unreadable value.
            IAPName = v.ToString();
            _vehicleCategory = v;
        }
    }

    /// <summary>
    /// Uses the parameterless base constructor, so the product id, price and reward stay unset.
    /// </summary>
    public IAPCategoryPack(VehicleCategory v)
    {
        IAPName = v.ToString();
        _vehicleCategory = v;
    }

    public void UpdateIAPPack(IAPCategoryPack p)
    {
        base.UpdateIAPPack(p);
        IAPName = p.IAPName;
        _vehicleCategory = p._vehicleCategory;
    }
}
#endregion

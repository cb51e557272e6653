/// <summary>
/// Store packs by name: G2WIAPHelper.GetIAPPack finds the pack whose IAPName (the IAP config's name,
/// upper case with underscores) equals the value's name, else the first pack. The values follow the
/// store packs of Resources/IAPConfig.json in order, so the code also indexes Store_IAPPacks with
/// them.
/// </summary>
public enum IAP_StorePacks
{
	UNLOCK_ALL,
	ALL_CARS,
	COINS_1000,
	COINS_5000,
	COINS_12000,
	BLUEPRINTS_10,
	BLUEPRINTS_50,
	BLUEPRINTS_120,
	KEYS_5,
	KEYS_25,
	KEYS_60,
	REMOVE_ADS,
}

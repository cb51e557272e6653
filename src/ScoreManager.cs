using Prime31;

/// <summary>
/// The coin, blueprint and key balances, kept in P31Prefs under the RALVENIXGameConstants keys so
/// a read through P31Prefs or PlayerPrefs sees the same value. Update adds the amount, which is
/// negative for a cost or penalty; balances are not clamped.
/// </summary>
public static class ScoreManager
{
	public static int GetCoinBalance()
	{
		return P31Prefs.getInt(RALVENIXGameConstants.KEY_COINBALANCE, 0);
	}

	public static void SetCoinBalance(int balance)
	{
		P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, balance);
	}

	public static void UpdateCoinBalance(int amount)
	{
		SetCoinBalance(GetCoinBalance() + amount);
	}

	public static int GetBluePrintsBalance()
	{
		return P31Prefs.getInt(RALVENIXGameConstants.KEY_BLUEPRINTBALANCE, 0);
	}

	public static void SetBluePrintsBalance(int balance)
	{
		P31Prefs.setInt(RALVENIXGameConstants.KEY_BLUEPRINTBALANCE, balance);
	}

	public static void UpdateBluePrintBalance(int amount)
	{
		SetBluePrintsBalance(GetBluePrintsBalance() + amount);
	}

	public static int GetKeysBalance()
	{
		return P31Prefs.getInt(RALVENIXGameConstants.KEY_KEYSBALANCE, 0);
	}

	public static void SetKeysBalance(int balance)
	{
		P31Prefs.setInt(RALVENIXGameConstants.KEY_KEYSBALANCE, balance);
	}

	public static void UpdateKeysBalance(int amount)
	{
		SetKeysBalance(GetKeysBalance() + amount);
	}

	/// <summary>
	/// Coins bought with real money; IAPButton adds each consumable pack's reward to it.
	/// </summary>
	public static int GetCoinBalancePurchased()
	{
		return P31Prefs.getInt(RALVENIXGameConstants.KEY_COINSBALANCEPURCHASED, 0);
	}
}

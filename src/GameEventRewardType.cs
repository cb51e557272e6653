/// <summary>
/// What a challenge pays out; names equal the events data's RewardType strings.
/// </summary>
public enum GameEventRewardType
{
	COINS,
	KEYS,
}

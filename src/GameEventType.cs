/// <summary>
/// What a daily or hourly challenge counts; names equal the events data's EventType strings.
/// </summary>
public enum GameEventType
{
	RoadSigns,
	Distance,
	Blueprints,
	Keys,
	MiniGamesPlayed,
	UnlockVehicles,
}

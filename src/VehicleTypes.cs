/// <summary>
/// Vehicle body types; names equal the catalogue's CarType strings.
/// </summary>
public enum VehicleTypes
{
	CAR,
	SUV,
	BUS,
	MINI_BUS,
	MONSTER_CAR,
	NEW_CAR,
	NEW_SUV,
	NEW_BUS,
	NEW_MINI_BUS,
}

/// <summary>
/// Garage categories; names equal the catalogue's CarCategory strings and values index the
/// per-category lists and packs.
/// </summary>
public enum VehicleCategory
{
	SUV,
	MUSCLE,
	BUS,
}

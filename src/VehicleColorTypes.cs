/// <summary>
/// Whether a car can be painted; names equal the catalogue's ColorOption strings.
/// </summary>
public enum VehicleColorTypes
{
	ALL_COLOR,
	NO_COLOR,
}

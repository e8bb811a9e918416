/// <summary>
/// The four places an interior item is set.
/// </summary>
public enum TypeOfInteriorSpot
{
	Kakejiku = 0,
	Tsubo = 1,
	Fusuma = 2,
	Kabin = 3
}

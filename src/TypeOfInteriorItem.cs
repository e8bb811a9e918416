/// <summary>
/// The ten interior item styles.
/// </summary>
public enum TypeOfInteriorItem
{
	Colorful = 0,
	Jiba = 1,
	WhiteSilver = 2,
	BlueBlack = 3,
	Shinsengumi = 4,
	Kinsei = 5,
	Oda = 6,
	Muromachi = 7,
	Kamakura = 8,
	Heian = 9
}

/// <summary>
/// The 30 characters (0..29); NoCharacter means "none".
/// </summary>
public enum TypeOfCharacter
{
	/// <summary>
	/// Values run from 0 to 29 with no gaps, so an int in that range casts to exactly one
	/// character.
	/// </summary>
	Sayo = 0,
	Imaken = 1,
	Midare = 2,
	Yagen = 3,
	Nakigitsune = 4,
	Horikawa = 5,
	Heshikiri = 6,
	Mutsu = 7,
	Kasen = 8,
	Okuri = 9,
	Honebami = 10,
	Namazu = 11,
	Yamato = 12,
	Souza = 13,
	Yamanba = 14,
	Syokudai = 15,
	Shishio = 16,
	Iwa = 17,
	Kosetsu = 18,
	Kashu = 19,
	Taro = 20,
	Ishikiri = 21,
	Hotaru = 22,
	Ichigo = 23,
	Tanuki = 24,
	Uguisu = 25,
	Tsurumaru = 26,
	Mikazuki = 27,
	Izumi = 28,
	Kogitsune = 29,
	/// <summary>
	/// NoCharacter sits at int.MaxValue, far outside 0..29, so a range check over the 30 characters
	/// excludes it.
	/// </summary>
	NoCharacter = int.MaxValue
}

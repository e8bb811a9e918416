/*
 * Row type for a SimpleSQL table holding one row per room, keyed by RoomID, with one string column
 * per character. The public parameterless constructor and get/set properties let the library
 * create rows and fill them from the table.
 */
using SimpleSQL;

public class CharacterDatasheetClass {
	
    public CharacterDatasheetClass()
    {

    }

	/// <summary>
	/// As the primary key, RoomID allows at most one row per room.
	/// </summary>
	[PrimaryKey]	//主キー
	public int RoomID { get; set; }

    /// <summary>
    /// Each property below is a separate column holding that character's text for the row's room.
    /// </summary>
    public string Sayo			{ get; set; }
    public string Imaken		{ get; set; }
    public string Midare		{ get; set; }
    public string Yagen			{ get; set; }
    public string Nakigitsune	{ get; set; }
    public string Horikawa		{ get; set; }
    public string Heshikiri		{ get; set; }
    public string Mutsu			{ get; set; }
    public string Kasen			{ get; set; }
    public string Okuri			{ get; set; }
    public string Honebami		{ get; set; }
    public string Namazu		{ get; set; }
    public string Yamato		{ get; set; }
    public string Souza			{ get; set; }
    public string Yamanba		{ get; set; }
    public string Syokudai		{ get; set; }
    public string Shishio		{ get; set; }
    public string Iwa			{ get; set; }
    public string Kosetsu		{ get; set; }
    public string Kashu			{ get; set; }
    public string Taro			{ get; set; }
    public string Ishikiri		{ get; set; }
    public string Hotaru		{ get; set; }
    public string Ichigo		{ get; set; }
    public string Tanuki		{ get; set; }
    public string Uguisu		{ get; set; }
    public string Tsurumaru		{ get; set; }
    public string Mikazuki		{ get; set; }
    public string Izumi			{ get; set; }
    public string Kogitsune		{ get; set; }
}

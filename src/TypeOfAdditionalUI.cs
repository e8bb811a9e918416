/// <summary>
/// The panel shown over the top screen.
/// </summary>
public enum TypeOfAdditionalUI
{
	Nothing = 0,
	Ninmu = 1,
	KatanaCho = 2,
	InteriorSetting = 3,
	Kuji = 4,
	RoomListView = 5,
	TokenShareView = 6
}

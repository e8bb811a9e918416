/// <summary>
/// Publish mode sent by the server as an int.
/// </summary>
public enum TypeOfPublish
{
	App = 0,
	AppStore = 1,
	TestNinmuCharaNothing = 2,
	TestNinmuNothing = 3
}

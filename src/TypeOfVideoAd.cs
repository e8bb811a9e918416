/// <summary>
/// Video ad networks, in the order of movieSSP's weights.
/// </summary>
public enum TypeOfVideoAd
{
	UnityAd = 0,
	Chartboost = 1,
	AdMob = 2
}

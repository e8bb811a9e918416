// Stand-in for the GoogleMobileAds root namespace, which the game only imports.
namespace GoogleMobileAds
{
	internal static class MobileAds
	{
	}
}

// Stand-in for the UnityEngine.Advertisements (Unity Ads) namespace, which the game only imports.
namespace UnityEngine.Advertisements
{
	internal static class AdvertisementsPlaceholder
	{
	}
}

// Stand-in for the UnityEngine.SocialPlatforms namespace, which the game only imports.
namespace UnityEngine.SocialPlatforms
{
	internal static class SocialPlatformsPlaceholder
	{
	}
}

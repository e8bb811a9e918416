// Stand-in for nend's NendUnityPlugin.Platform namespace, which the game only imports.
namespace NendUnityPlugin.Platform
{
	internal static class NendPlatform
	{
	}
}

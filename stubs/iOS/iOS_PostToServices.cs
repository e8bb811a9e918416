// Stand-in for the iOS_PostToServices native plugin (iOS only, not reached on Android): no iOS
// service is available; a post request is printed.
using UnityEngine;

public static class iOS_PostToServices
{
	public static bool CanPostToSocial(string service)
	{
		return false;
	}

	public static void PostToSocial(string service, string text, string url, Texture2D image, string callbackObject, string callbackMethod)
	{
		Debug.Log("iOS_PostToServices: post to " + service + ": " + text);
	}

	public static uint GetTwitterState()
	{
		return 0;
	}
}

// Stand-in for the Chartboost SDK: cacheInterstitial marks a location cached, hasInterstitial
// answers from that, showInterstitial prints and uses up the cached ad (cache again for the next).
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public static class Chartboost
	{
		static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();

		public static void cacheInterstitial(CBLocation location)
		{
			System.Console.WriteLine("[ad] Chartboost: cache interstitial at " + location);
			cached.Add(location);
		}

		public static bool hasInterstitial(CBLocation location)
		{
			return cached.Contains(location);
		}

		public static void showInterstitial(CBLocation location)
		{
			System.Console.WriteLine("[ad] " + (cached.Remove(location) ? "Chartboost: show interstitial at " + location : "Chartboost: no interstitial at " + location));
		}
	}
}

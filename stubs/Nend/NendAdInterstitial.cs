// Stand-in for nend's NendAdInterstitial: Load remembers the spot, Show prints what it would show.
using UnityEngine;

namespace NendUnityPlugin.AD
{
	public class NendAdInterstitial
	{
		public static readonly NendAdInterstitial Instance = new NendAdInterstitial();

		string spotId;

		public void Load(string apiKey, string spotId)
		{
			System.Console.WriteLine("[ad] nend interstitial: load " + apiKey + " " + spotId);
			this.spotId = spotId;
		}

		public void Show()
		{
			System.Console.WriteLine("[ad] " + (spotId == null ? "nend interstitial: no ad loaded" : "nend interstitial: show " + spotId));
			spotId = null;
		}
	}
}

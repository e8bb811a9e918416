// Stand-in for nend's NendAdBanner: a banner component that never receives an ad; Hide prints.
using System;
using UnityEngine;

namespace NendUnityPlugin.AD
{
	public class NendAdBanner : MonoBehaviour
	{
		public event EventHandler AdLoaded;
		public event EventHandler AdReceived;
		public event EventHandler<NendUnityPlugin.Common.NendAdErrorEventArgs> AdFailedToReceive;

		public void Hide()
		{
			System.Console.WriteLine("[ad] nend banner: hide");
		}
	}
}

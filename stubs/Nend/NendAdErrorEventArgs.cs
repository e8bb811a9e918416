// Stand-in for nend's NendAdErrorEventArgs: the error message of a failed banner load.
using System;

namespace NendUnityPlugin.Common
{
	public class NendAdErrorEventArgs : EventArgs
	{
		public string Message { get; set; }
	}
}

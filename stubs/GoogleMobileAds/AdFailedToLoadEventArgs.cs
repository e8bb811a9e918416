// Stand-in for Google Mobile Ads' AdFailedToLoadEventArgs: the message of a failed ad load.
using System;

namespace GoogleMobileAds.Api
{
	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}
}

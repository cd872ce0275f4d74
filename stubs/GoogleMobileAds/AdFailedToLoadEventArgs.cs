// Stand-in for the Google Mobile Ads SDK for Unity: GoogleMobileAds.Api.AdFailedToLoadEventArgs, why no ad was loaded.
using System;

namespace GoogleMobileAds.Api
{
	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}
}

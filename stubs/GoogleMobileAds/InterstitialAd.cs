// Stand-in for the Google Mobile Ads SDK for Unity: GoogleMobileAds.Api.InterstitialAd, a full-screen ad of one ad unit.
// There is no ad network here: LoadAd answers at the next frame through OnAdFailedToLoad ("No fill"), IsLoaded is false
// and Show shows nothing.
using System;

namespace GoogleMobileAds.Api
{
	public class InterstitialAd
	{
		public InterstitialAd(string adUnitId) { }

		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public event EventHandler<EventArgs> OnAdOpening;

		public event EventHandler<EventArgs> OnAdClosed;

		public void LoadAd(AdRequest request) { MobileAds.NoFill(() => OnAdFailedToLoad, this); }

		public bool IsLoaded() { return false; }

		public void Show() { }

		public void Destroy() { }
	}
}

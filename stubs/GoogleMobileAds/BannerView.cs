// Stand-in for the Google Mobile Ads SDK for Unity: GoogleMobileAds.Api.BannerView, a banner of one ad unit. There is no
// ad network here: LoadAd answers at the next frame through OnAdFailedToLoad ("No fill"); nothing is shown.
using System;

namespace GoogleMobileAds.Api
{
	public class BannerView
	{
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

		public event EventHandler<EventArgs> OnAdLoaded;

		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public void LoadAd(AdRequest request) { MobileAds.NoFill(() => OnAdFailedToLoad, this); }

		public void Show() { }

		public void Hide() { }

		public void Destroy() { }
	}
}

// Stand-in for the Google Mobile Ads SDK for Unity: GoogleMobileAds.Api.RewardBasedVideoAd, the one rewarded video of
// the app. There is no ad network here: LoadAd answers at the next frame through OnAdFailedToLoad ("No fill"), IsLoaded
// is false and Show shows nothing, so no reward is ever given.
using System;

namespace GoogleMobileAds.Api
{
	public class RewardBasedVideoAd
	{
		static readonly RewardBasedVideoAd instance = new RewardBasedVideoAd();

		RewardBasedVideoAd() { }

		public static RewardBasedVideoAd Instance { get { return instance; } }

		public event EventHandler<EventArgs> OnAdLoaded;

		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public event EventHandler<EventArgs> OnAdStarted;

		public event EventHandler<EventArgs> OnAdClosed;

		public event EventHandler<Reward> OnAdRewarded;

		public void LoadAd(AdRequest request, string adUnitId) { MobileAds.NoFill(() => OnAdFailedToLoad, this); }

		public bool IsLoaded() { return false; }

		public void Show() { }
	}
}

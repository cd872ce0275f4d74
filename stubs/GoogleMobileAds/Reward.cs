// Stand-in for the Google Mobile Ads SDK for Unity: GoogleMobileAds.Api.Reward, what a watched rewarded video gives.
using System;

namespace GoogleMobileAds.Api
{
	public class Reward : EventArgs
	{
	}
}

// Stand-in for the Google Mobile Ads SDK for Unity: GoogleMobileAds.Api.MobileAds. There is no ad network here; the
// ads answer every load with "No fill".
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class MobileAds
	{
		public static void Initialize(string appId) { }

		// Answers a load at the next frame through the ad's OnAdFailedToLoad, as the SDK answers when no ad fills the request.
		internal static void NoFill(Func<EventHandler<AdFailedToLoadEventArgs>> failed, object sender)
		{
			PlayerLoop.Later(() =>
			{
				EventHandler<AdFailedToLoadEventArgs> handler = failed();
				if (handler != null) handler(sender, new AdFailedToLoadEventArgs { Message = "No fill" });
			});
		}
	}
}

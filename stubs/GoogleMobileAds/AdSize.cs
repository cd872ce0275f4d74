// Stand-in for the Google Mobile Ads SDK for Unity: GoogleMobileAds.Api.AdSize, the size of a banner.
namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(320, 50);

		public static readonly AdSize MediumRectangle = new AdSize(300, 250);

		public static readonly AdSize IABBanner = new AdSize(468, 60);

		public static readonly AdSize Leaderboard = new AdSize(728, 90);

		public static readonly AdSize SmartBanner = new AdSize(0, 0);

		// No banner is shown here, so the size is not kept.
		public AdSize(int width, int height)
		{
		}
	}
}

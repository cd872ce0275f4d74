// Stand-in for the Google Mobile Ads SDK for Unity: GoogleMobileAds.Api.AdRequest, a request for an ad, made by its Builder.
namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		AdRequest() { }

		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}
}

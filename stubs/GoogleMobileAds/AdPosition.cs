// Stand-in for the Google Mobile Ads SDK for Unity: GoogleMobileAds.Api.AdPosition, where a banner sits on the screen.
namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
		Top = 0,
		Bottom = 1,
		TopLeft = 2,
		TopRight = 3,
		BottomLeft = 4,
		BottomRight = 5,
		Center = 6
	}
}

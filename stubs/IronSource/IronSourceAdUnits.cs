// Stand-in for the IronSource SDK for Unity: IronSourceAdUnits, the names of the ad units.
public class IronSourceAdUnits
{
	public static string REWARDED_VIDEO { get { return "rewardedvideo"; } }

	public static string INTERSTITIAL { get { return "interstitial"; } }

	public static string OFFERWALL { get { return "offerwall"; } }
}

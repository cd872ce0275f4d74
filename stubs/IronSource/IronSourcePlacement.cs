// Stand-in for the IronSource SDK for Unity: IronSourcePlacement, the placement a rewarded video was watched in.
public class IronSourcePlacement
{
	readonly string placementName;

	public IronSourcePlacement(string placementName, string rewardName, int rewardAmount)
	{
		this.placementName = placementName;
	}

	public string getPlacementName() { return placementName; }
}

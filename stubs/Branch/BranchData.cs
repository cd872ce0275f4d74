// Stand-in for the Branch Metrics SDK for Unity: BranchData, the SDK's settings.
public class BranchData
{
	static readonly BranchData instance = new BranchData();

	public bool testMode;

	public bool simulateFreshInstalls;

	public static BranchData Instance { get { return instance; } }
}

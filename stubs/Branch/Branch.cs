// Stand-in for the Branch Metrics SDK for Unity: Branch, referral links and credits. There is no Branch service here:
// the session, the rewards and the share link answer at the next frame with an error, there are no credits and no
// link is made.
using UnityEngine;

public class Branch
{
	const string NoService = "Branch is not reachable: there is no Branch service on this machine";

	public static void setIdentity(string userId) { }

	public static void initSession(BranchCallbackWithBranchUniversalObject callback)
	{
		PlayerLoop.Later(() => callback(null, null, NoService));
	}

	public static void loadRewards(BranchCallbackWithStatus callback)
	{
		PlayerLoop.Later(() => callback(false, NoService));
	}

	public static int getCredits(string bucket) { return 0; }

	public static void redeemRewards(int count, string bucket) { }

	public static void shareLink(BranchUniversalObject universalObject, BranchLinkProperties linkProperties, string message, BranchCallbackWithParams callback)
	{
		PlayerLoop.Later(() => callback(null, NoService));
	}

	public static void logout() { }
}

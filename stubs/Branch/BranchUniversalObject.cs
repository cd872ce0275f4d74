// Stand-in for the Branch Metrics SDK for Unity: BranchUniversalObject, the content a referral link points to.
using System.Collections.Generic;

public class BranchUniversalObject
{
	public string canonicalIdentifier;

	public string title;

	public string contentDescription;

	public string imageUrl;

	public Dictionary<string, string> metadata = new Dictionary<string, string>();
}

// Stand-in for the Branch Metrics SDK for Unity: BranchLinkProperties, the properties of a referral link.
using System.Collections.Generic;

public class BranchLinkProperties
{
	public List<string> tags = new List<string>();

	public string feature;

	public string channel;
}

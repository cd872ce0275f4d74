// Stand-in for the Branch Metrics SDK for Unity: BranchCallbackWithBranchUniversalObject, the answer to initSession.
public delegate void BranchCallbackWithBranchUniversalObject(BranchUniversalObject universalObject, BranchLinkProperties linkProperties, string error);

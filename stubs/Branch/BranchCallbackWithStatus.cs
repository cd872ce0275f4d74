// Stand-in for the Branch Metrics SDK for Unity: BranchCallbackWithStatus, the answer to loadRewards.
public delegate void BranchCallbackWithStatus(bool changed, string error);

// Stand-in for the Branch Metrics SDK for Unity: BranchCallbackWithParams, the answer to shareLink.
using System.Collections.Generic;

public delegate void BranchCallbackWithParams(Dictionary<string, object> parameters, string error);

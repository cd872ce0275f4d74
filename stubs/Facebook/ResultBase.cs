// Stand-in for the Facebook SDK for Unity: Facebook.Unity.ResultBase, the answer the SDK hands to a callback. Its raw
// result is the JSON of its dictionary, as the SDK's is.
using System.Collections.Generic;

namespace Facebook.Unity
{
	internal class ResultBase : ILoginResult, IGraphResult, IShareResult, IAppRequestResult, IAccessTokenRefreshResult, IAppLinkResult
	{
		internal ResultBase(Dictionary<string, object> result, string error, bool cancelled)
		{
			ResultDictionary = result;
			RawResult = MiniJSON.Json.Serialize(result);
			Error = error;
			Cancelled = cancelled;
		}

		public string Error { get; private set; }

		public IDictionary<string, object> ResultDictionary { get; private set; }

		public string RawResult { get; private set; }

		public bool Cancelled { get; private set; }

		public string Url { get { return string.Empty; } }

		public string TargetUrl { get { return string.Empty; } }

		internal static ResultBase Cancel()
		{
			return new ResultBase(new Dictionary<string, object> { { "cancelled", true } }, null, true);
		}

		internal static ResultBase Fail(string error)
		{
			return new ResultBase(new Dictionary<string, object> { { "error", error } }, error, false);
		}
	}
}

// Stand-in for the Facebook SDK for Unity: Facebook.Unity.IResult, the answer to an SDK call.
using System.Collections.Generic;

namespace Facebook.Unity
{
	public interface IResult
	{
		string Error { get; }

		IDictionary<string, object> ResultDictionary { get; }

		string RawResult { get; }

		bool Cancelled { get; }
	}
}

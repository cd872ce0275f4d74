// Stand-in for the Facebook SDK for Unity: Facebook.Unity.IAppLinkResult, the app link (deep link) the game was opened with.
namespace Facebook.Unity
{
	public interface IAppLinkResult : IResult
	{
		string Url { get; }

		string TargetUrl { get; }
	}
}

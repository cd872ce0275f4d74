// Stand-in for the Facebook SDK for Unity: Facebook.Unity.IAccessTokenRefreshResult, the answer to an access token refresh.
namespace Facebook.Unity
{
	public interface IAccessTokenRefreshResult : IResult
	{
	}
}

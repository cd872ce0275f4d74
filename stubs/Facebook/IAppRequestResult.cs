// Stand-in for the Facebook SDK for Unity: Facebook.Unity.IAppRequestResult, the answer to an app request dialog.
namespace Facebook.Unity
{
	public interface IAppRequestResult : IResult
	{
	}
}

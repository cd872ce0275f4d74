// Stand-in for the Facebook SDK for Unity: Facebook.Unity.IShareResult, the answer to a share dialog.
namespace Facebook.Unity
{
	public interface IShareResult : IResult
	{
	}
}

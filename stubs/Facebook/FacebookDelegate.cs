// Stand-in for the Facebook SDK for Unity: Facebook.Unity.FacebookDelegate, the callback of every SDK call.
namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result) where T : IResult;
}

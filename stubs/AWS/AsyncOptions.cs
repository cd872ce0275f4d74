// Stand-in for the AWS SDK for Unity: Amazon.Runtime.AsyncOptions, how a callback call answers.
namespace Amazon.Runtime
{
	public class AsyncOptions
	{
		public bool ExecuteCallbackOnMainThread { get; set; } = true;
	}
}

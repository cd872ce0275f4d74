// Stand-in for the AWS SDK for Unity: Amazon.Runtime.AmazonServiceResult, the answer of a service call: its response,
// or the exception that ended it.
using System;

namespace Amazon.Runtime
{
	public class AmazonServiceResult<TRequest, TResponse>
		where TRequest : AmazonWebServiceRequest
		where TResponse : AmazonWebServiceResponse
	{
		public AmazonServiceResult(TRequest request, TResponse response, Exception exception)
		{
			Request = request;
			Response = response;
			Exception = exception;
		}

		public TRequest Request { get; private set; }

		public TResponse Response { get; private set; }

		public Exception Exception { get; private set; }
	}
}

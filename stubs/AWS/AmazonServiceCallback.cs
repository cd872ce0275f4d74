// Stand-in for the AWS SDK for Unity: Amazon.Runtime.AmazonServiceCallback, the callback of a service call.
namespace Amazon.Runtime
{
	public delegate void AmazonServiceCallback<TRequest, TResponse>(AmazonServiceResult<TRequest, TResponse> responseObject)
		where TRequest : AmazonWebServiceRequest
		where TResponse : AmazonWebServiceResponse;
}

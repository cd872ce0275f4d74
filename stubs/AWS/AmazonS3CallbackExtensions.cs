// Stand-in for the AWS SDK for Unity: the callback form of IAmazonS3.GetObjectAsync that the SDK's Unity flavour has.
// It hands the call on to the AWSSDK.S3 package and answers the callback with the object read into memory (on the
// engine's frame loop when asked for the main thread). The endpoint is a setting: the client's ServiceURL, which the
// package takes from AmazonS3Config.ServiceURL or from the AWS_ENDPOINT_URL_S3 / AWS_ENDPOINT_URL environment
// variables. With no endpoint set, nothing is sent and the callback answers with an exception.
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Amazon.Runtime;
using Amazon.S3.Model;

namespace Amazon.S3
{
	public static class AmazonS3CallbackExtensions
	{
		public static void GetObjectAsync(this IAmazonS3 client, string bucketName, string key, AmazonServiceCallback<GetObjectRequest, GetObjectResponse> callback, AsyncOptions options = null)
		{
			GetObjectRequest request = new GetObjectRequest { BucketName = bucketName, Key = key };
			SynchronizationContext mainThread = options == null || options.ExecuteCallbackOnMainThread ? SynchronizationContext.Current : null;
			if (string.IsNullOrEmpty(client.Config.ServiceURL))
			{
				Answer(callback, new AmazonServiceResult<GetObjectRequest, GetObjectResponse>(request, null, new AmazonClientException("No S3 endpoint is set (AmazonS3Config.ServiceURL, AWS_ENDPOINT_URL_S3 or AWS_ENDPOINT_URL)")), mainThread);
				return;
			}
			Task.Run(async () =>
			{
				AmazonServiceResult<GetObjectRequest, GetObjectResponse> result;
				try
				{
					GetObjectResponse response = await client.GetObjectAsync(request).ConfigureAwait(false);
					MemoryStream content = new MemoryStream();
					using (Stream stream = response.ResponseStream) await stream.CopyToAsync(content).ConfigureAwait(false);
					content.Position = 0;
					response.ResponseStream = content;
					result = new AmazonServiceResult<GetObjectRequest, GetObjectResponse>(request, response, null);
				}
				catch (Exception e)
				{
					result = new AmazonServiceResult<GetObjectRequest, GetObjectResponse>(request, null, e);
				}
				Answer(callback, result, mainThread);
			});
		}

		static void Answer(AmazonServiceCallback<GetObjectRequest, GetObjectResponse> callback, AmazonServiceResult<GetObjectRequest, GetObjectResponse> result, SynchronizationContext mainThread)
		{
			if (callback == null) return;
			if (mainThread != null) mainThread.Post(_ => callback(result), null);
			else callback(result);
		}
	}
}

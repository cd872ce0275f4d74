/*
 * Downloads one S3 object into Unity's temporary cache directory and reports start, failure and
 * completion through three optional selectors. The S3 client and its credentials are built lazily
 * on first use from the key strings and region name given to the constructor, and are then reused.
 * Progress does not come from the transfer itself: GetDownloadProgress moves a counter forward on
 * each call until the response arrives, when the counter is set to 1.
 */
using UnityEngine;
using System.IO;

using Amazon;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;

namespace StarChef
{
	public class SCAS3AssetDownloader 
	{
		IAmazonS3 _s3Client;
		AWSCredentials _credentials;
		string mAccessKey;
		string mSecretKey;
		string mRegionName;
		float mDownloadProgress;
		Neuron.CSelector mDownloadDidStartSel;
		Neuron.CSelector mDownloadDidFailSel;
		Neuron.CSelector mDownloadDidCompleteSel;

		/// <summary>
		/// Hidden so that every instance is created with keys and a region.
		/// </summary>
		private SCAS3AssetDownloader() {}

		public SCAS3AssetDownloader(string inAccessKey, string inSecretKey, string inRegionName )
		{
			mAccessKey = inAccessKey;
			mSecretKey = inSecretKey;
			mRegionName = inRegionName;
			mDownloadProgress = 0.0f;
			mDownloadDidStartSel = null;
			mDownloadDidFailSel = null;
			mDownloadDidCompleteSel = null;
		}

		private Amazon.RegionEndpoint _S3Region
		{
			get { return Amazon.RegionEndpoint.GetBySystemName( mRegionName ); }
		}
		
		private AWSCredentials Credentials
		{
			get
			{
				if ( _credentials == null )
				{
					_credentials = new BasicAWSCredentials( mAccessKey, mSecretKey );
				}
				return _credentials;
			}
		}
		
		private IAmazonS3 Client
		{
			get
			{
				if ( _s3Client == null )
				{
					_s3Client = new AmazonS3Client( Credentials, _S3Region);
				}
				return _s3Client;
			}
		}

		/// <summary>
		/// Each call adds a step whose size depends on the current band. From 0, about four calls
		/// of 0.05 reach 0.2, about twenty calls of 0.01 reach 0.4, then steps of 0.001 run up to
		/// 0.5, and the steps keep shrinking after that. At 0.9 or above no band applies, so the
		/// value stops there until the response handler sets it to 1.
		/// </summary>
		public float GetDownloadProgress()
		{
			if( mDownloadProgress < 0.2f )
			{
				mDownloadProgress += 0.05f;
			}
			else if( mDownloadProgress < 0.4f )
			{
				mDownloadProgress += 0.01f;
			}
			else if( mDownloadProgress < 0.5f )
			{
				mDownloadProgress += 0.001f;
			}
			else if( mDownloadProgress < 0.6f )
			{
				mDownloadProgress += 0.0001f;
			}
			else if( mDownloadProgress < 0.8f )
			{
				mDownloadProgress += 0.00001f;
			}
			else if( mDownloadProgress < 0.9f )
			{
				mDownloadProgress += 0.000001f;
			}
			
			return mDownloadProgress;
		}

		public Neuron.CSelector downloadDidStartSel
		{
			get{ return mDownloadDidStartSel; }
			set{ mDownloadDidStartSel = value; }
		}
		
		public Neuron.CSelector downloadDidFailSel
		{
			get{ return mDownloadDidFailSel; }
			set{ mDownloadDidFailSel = value; }
		}
		
		public Neuron.CSelector downloadDidCompleteSel
		{
			get{ return mDownloadDidCompleteSel; }
			set{ mDownloadDidCompleteSel = value; }
		}

		public void DownloadFileFromAWSBucket( string inBucketName, string inFileName )
		{
			AsyncOptions lOptions = new AsyncOptions();
			// The response lambda, and the selectors it calls, run on Unity's main thread rather
			// than on an SDK worker thread.
			lOptions.ExecuteCallbackOnMainThread = true;
			
			// The object key doubles as the file name. Any earlier file at this path is deleted
			// first, so an old copy is not left behind if this download fails.
			string filePath = Application.temporaryCachePath + Path.DirectorySeparatorChar + inFileName;
			if(File.Exists(filePath))
			{
				File.Delete(filePath);
			}				
			
			if( downloadDidStartSel != null )
			{
				// The start selector fires synchronously, before the request is issued.
				downloadDidStartSel();
			}
			
			mDownloadProgress = 0.0f;
			
			try
			{
				Client.GetObjectAsync( inBucketName, inFileName, new AmazonServiceCallback<GetObjectRequest, GetObjectResponse>(responseObj =>
	              {
	                    // This is set for any response, whether it succeeded or not.
	                    mDownloadProgress = 1.0f;
	                    
						try
						{	                          	
		                    // If reading the response or writing the file throws, including when
		                    // Response is null, the catch below reports failure.
		                    GetObjectResponse lGetObjectResponse = responseObj.Response;
		                    if ( lGetObjectResponse.ResponseStream != null )
		                    {
		                        using ( BinaryReader bReader = new BinaryReader( lGetObjectResponse.ResponseStream ) )
		                        {
	                                // The body is read in one call sized by the stream's reported
	                                // Length and written in one call, so the whole object is held
	                                // in memory at once.
	                                byte[] data = bReader.ReadBytes((int)lGetObjectResponse.ResponseStream.Length);
									File.WriteAllBytes(filePath, data);									
		                        }
					
		                        if ( downloadDidCompleteSel != null )
		                        {
		                            downloadDidCompleteSel();
		                        }
		                    }
		                    else
		                    {
		                       	if( downloadDidFailSel != null )
			                    {
			                        downloadDidFailSel();
			                    }
		                    }
						}
						catch
						{
							if( downloadDidFailSel != null )
							{
								downloadDidFailSel();
							}
						}
						
						return;
	              	}),
	              	lOptions
	            );
			}
			catch
			{	
				if( downloadDidFailSel != null )
				{
					downloadDidFailSel();
				}
				return;
			}
		}
	}
}

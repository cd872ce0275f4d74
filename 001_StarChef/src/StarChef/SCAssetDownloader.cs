/*
 * Downloads one asset described by a CAssetInfo into the temporary cache. It uses WebClient when
 * the asset has a URL, or SCAS3AssetDownloader when it names a bucket; the URL wins when both are
 * set. Both routes end in DownloadDidComplete or DownloadDidFail. After verifying a .zip asset,
 * DownloadDidComplete extracts it into persistent data, records its MD5 in SCAssetUpdater and
 * deletes the zip. Either outcome then notifies the caller's selectors and removes this downloader
 * from SCAssetUpdater's registry by asset name.
 */
using UnityEngine;
using System;
using System.Net;
using System.ComponentModel;
using System.IO;

namespace StarChef
{
	public class SCAssetDownloader
	{
		SCAS3AssetDownloader	mAWSAssetDownloader;
		WebClient	mWebClient;
		
		CAssetInfo	mAssetInfo;
		float		mDownloadProgress;
		string		mDestinationFilePath;
	
		Neuron.CSelector mDownloadDidStartSel;
		Neuron.CSelector mDownloadDidFailSel;
		Neuron.CSelector mDownloadDidCompleteSel;

		public SCAssetDownloader()
		{
			mAWSAssetDownloader = null;
			mWebClient = null;
			mAssetInfo  = null;
			mDownloadProgress = 0.0f;
			mDownloadDidStartSel = null;
			mDownloadDidFailSel = null;
			mDownloadDidCompleteSel = null;
		}
		
		public float GetDownloadProgress()
		{
			// With S3 this is the other downloader's per-call counter; with HTTP it is the last
			// fraction WebClient reported.
			if( mAWSAssetDownloader != null )
			{
				mDownloadProgress = mAWSAssetDownloader.GetDownloadProgress();
			}
			
			return mDownloadProgress;
		}
		
		public Neuron.CSelector DownloadDidStartSel{
			get{ return mDownloadDidStartSel; }
			set{ mDownloadDidStartSel = value; }
		}
		
		public Neuron.CSelector DownloadDidFailSel{
			get{ return mDownloadDidFailSel; }
			set{ mDownloadDidFailSel = value; }
		}
		
		public Neuron.CSelector DownloadDidCompleteSel{
			get{ return mDownloadDidCompleteSel; }
			set{ mDownloadDidCompleteSel = value; }
		}

		public void DownloadAsset( CAssetInfo inAssetInfo )
		{
			mAssetInfo = inAssetInfo;
			
			// A null asset info does nothing, and no selector fires.
			if( inAssetInfo != null )
			{
				// Built with Path.Combine here, while the S3 downloader joins with the separator
				// itself. For a plain file name both give the same path, and DownloadDidComplete
				// unzips from this path.
				mDestinationFilePath = Path.Combine (Application.temporaryCachePath, inAssetInfo.mAssetName);
				if (File.Exists(mDestinationFilePath)) 
				{
					File.Delete(mDestinationFilePath);
				}	
				
				if( !string.IsNullOrEmpty( inAssetInfo.mAssetURL ) )
				{
					mWebClient = new WebClient();
					
					mWebClient.DownloadFileCompleted += new AsyncCompletedEventHandler(WebClientDownloadFileCompleted);
					mWebClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(WebClientDownloadProgressChanged);
					mWebClient.DownloadFileAsync( new System.Uri( inAssetInfo.mAssetURL ), mDestinationFilePath);
					
					// Start is reported after the request is queued, and it resets progress to 0.
					DownloadDidStart();
				}
				else if ( !string.IsNullOrEmpty( inAssetInfo.mAWSBucketName ) )
				{
					mAWSAssetDownloader = new SCAS3AssetDownloader( inAssetInfo.GetAWSAccessKey(), inAssetInfo.GetAWSSecretKey(), inAssetInfo.GetAWSRegionName() );
					// The S3 selectors point back to this object's own handlers, so S3 results
					// pass through the same unzip and registry cleanup as HTTP results.
					mAWSAssetDownloader.downloadDidStartSel = new Neuron.CSelector( DownloadDidStart );
					mAWSAssetDownloader.downloadDidCompleteSel = new Neuron.CSelector( DownloadDidComplete );
					mAWSAssetDownloader.downloadDidFailSel = new Neuron.CSelector( DownloadDidFail );
					
					mAWSAssetDownloader.DownloadFileFromAWSBucket( inAssetInfo.mAWSBucketName, inAssetInfo.mAssetName	 );
				}
			}
		}
		
		private void WebClientDownloadFileCompleted (object sender, AsyncCompletedEventArgs e) 
		{
			// The outcome is queued on the time manager with zero delay instead of being handled
			// inside the WebClient event. A cancelled download with no Error goes the completion
			// route.
			if (e.Error == null )
			{
				Neuron.CTimeManager.Instance().PerformSelectorOnObjectAfterDelay( new Neuron.CSelector( DownloadDidComplete ), null, 0.0f );
			}
			else
			{
				Neuron.CTimeManager.Instance().PerformSelectorOnObjectAfterDelay( new Neuron.CSelector( DownloadDidFail ), null, 0.0f );
			}
		}
		
		private void WebClientDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e) 
		{
			if( e != null )
			{
				// ProgressPercentage runs from 0 to 100, so a report of 37 becomes 0.37.
				mDownloadProgress = e.ProgressPercentage;
				mDownloadProgress /= 100.0f;
			}
		}
		
		public void DownloadDidStart()
		{
			mDownloadProgress = 0.0f;
				
			if( mDownloadDidStartSel != null )
			{
				mDownloadDidStartSel();
			}
		}
		
		public void DownloadDidComplete()
		{
			mDownloadProgress = 1.0f;
				
			bool lUnzipToFileSuccess = true;
			bool zipExists = false;
			
			// unzip the downloaded file
			if( mAssetInfo != null && Path.GetExtension( mAssetInfo.mAssetName ) == ".zip" )
			{
				zipExists = true;
				
				string lDestinationPath = Application.persistentDataPath;
				
				if (!Directory.Exists(lDestinationPath))
					Directory.CreateDirectory (lDestinationPath);	

				try
				{				
					// An empty mAssetMD5 skips verification. Otherwise the computed digest must
					// equal it before extraction, and a mismatch counts as failure.
					if( string.IsNullOrEmpty( mAssetInfo.mAssetMD5 ) || mAssetInfo.mAssetMD5 == SCUtilities.GetMD5DigestForFileAtPath( mAssetInfo.mAssetName ) )
					{
						ZipUtil.Unzip(mDestinationFilePath, lDestinationPath);
						
						//SKIP BACKUP
						SCUtilities.AddSkipBackupAttributeToItemAtPath("assets");
					}
					else
					{
						lUnzipToFileSuccess = false;
					}
				}
				catch
				{
					lUnzipToFileSuccess = false;
				}
				
				// The MD5 is recorded and saved to disk. This keeps SCAssetUpdater's queue filters
				// from downloading the asset again.
				if( lUnzipToFileSuccess && !SCAssetUpdater.Instance().IsDownloadedAsset( mAssetInfo.mAssetMD5 ) )
				{
					SCAssetUpdater.Instance().AddDownloadedAsset( mAssetInfo.mAssetMD5 );
					SCAssetUpdater.Instance().SaveAssetInfo();
				}
			}
				
			if( lUnzipToFileSuccess )
			{
				if( mDownloadDidCompleteSel != null )
				{
					mDownloadDidCompleteSel();
				}
			}
			else
			{
				if( mDownloadDidFailSel != null )
				{
					mDownloadDidFailSel();
				}
			}
			
			// The zip is deleted whether or not extraction succeeded.
			if( zipExists )
			{
				if (File.Exists(mDestinationFilePath))
				{
					File.Delete(mDestinationFilePath);
				}
			}
			
			// The downloader is removed from the registry only after the selectors have run.
			if( mAssetInfo != null )
			{
				SCAssetUpdater.Instance().RemoveAssetDownloader( mAssetInfo.mAssetName );
			}
		}
		
		public void DownloadDidFail()
		{
			// The downloaded file is not deleted on this path.
			if( mDownloadDidFailSel != null )
			{
				mDownloadDidFailSel();
			}
			
			if( mAssetInfo != null )
			{
				SCAssetUpdater.Instance().RemoveAssetDownloader( mAssetInfo.mAssetName );
			}
		}
	}
}

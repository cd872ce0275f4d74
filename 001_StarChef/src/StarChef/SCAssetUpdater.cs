/*
 * Singleton that keeps the catalogue of downloadable assets, remembers which ones are installed,
 * and drives their downloads. InitFromJSON replaces the default assets and InitFromConfig replaces
 * the on-demand ones. Each rebuilds mAvailableAssets as the defaults followed by the on-demand
 * entries. Installed assets are tracked by MD5 in mDownloadedAssets, which is loaded from
 * asset_info.json at construction and written back by SaveAssetInfo. UpdateAssetsToGameLevel
 * builds a queue for a game level, and DownloadAssetsToCurrentLevel walks it one SCAssetDownloader
 * at a time, moved on by DownloadComplete and DownloadFailed. DownloadAsset runs separate
 * per-asset downloads held in mAssetDownloaders.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

using StarChef;

namespace StarChef
{
	public class SCAssetUpdater
	{	
		// current;
		SCAssetDownloader				mAssetDownloader;
		
		// asset vars; 
		List<CAssetInfo>				mAvailableAssets;
		/// <summary>
		/// Filled by InitFromJSON.
		/// </summary>
		List<CAssetInfo>				mDefaultAssets;
		/// <summary>
		/// Filled by InitFromConfig. The queue skips assets by their own mIsOnDemand flag, not by
		/// which list they came from.
		/// </summary>
		List<CAssetInfo>				mOnDemandAssets;
		/// <summary>
		/// The queue for the current pass. UpdateAssetsToGameLevel rebuilds it, and mCurrentIndex
		/// walks it.
		/// </summary>
		List<CAssetInfo> 				mDownloadableAssets;
		/// <summary>
		/// MD5 digests of installed assets. This list is persisted under the "assset_list" key.
		/// </summary>
		List<string>					mDownloadedAssets;
		/// <summary>
		/// Per-asset downloads started by DownloadAsset, keyed by asset name. Each downloader
		/// removes its own entry when it finishes.
		/// </summary>
		Dictionary<string, SCAssetDownloader> 	mAssetDownloaders;
		
		/// <summary>
		/// This is -1 until a queue pass starts and equals the queue's Count once the pass is over.
		/// </summary>
		int 							mCurrentIndex;
		/// <summary>
		/// Read from and written to asset_info.json; nothing in this class changes it otherwise.
		/// </summary>
		int 							mCurrentAssetNum;
		int 							mCurrentGameLevel;
		/// <summary>
		/// Set only by the queue pass. Per-asset downloads through DownloadAsset leave it
		/// untouched.
		/// </summary>
		bool							mIsDownLoading;
		bool							mIsCriticalUpdateDownLoading;
		
		private SCAssetUpdater() 
		{
			// Private constructor, to force the use of Instance method
			
			mAssetDownloader = null;
			
			mCurrentIndex = -1;
			
			mCurrentAssetNum = 0;
			
			mAvailableAssets = new List<CAssetInfo>();
			
			mDefaultAssets = new List<CAssetInfo>();
			
			mOnDemandAssets = new List<CAssetInfo>();
			
			mDownloadableAssets = new List<CAssetInfo>();
			
			mDownloadedAssets = new List<string>();
			
			mAssetDownloaders = new Dictionary<string, SCAssetDownloader>();
			
			// The first Instance() call therefore reads the saved state from disk.
			LoadAssetInfo();
			
			mIsDownLoading = false;
			
			mIsCriticalUpdateDownLoading = false;
		}
		
		private static SCAssetUpdater mAssetUpdater;
		
		public static SCAssetUpdater Instance() 
		{
			// Instance method to insure the same
			// instance is always returned
			if (mAssetUpdater == null)
			{
				mAssetUpdater = new SCAssetUpdater();
			}
			
			return mAssetUpdater;
		}
		
		public void InitFromJSON( Dictionary<string, object> inJsonValue )
		{
			// only set asset info if there are no downloads in progress
			if( inJsonValue != null && !mIsDownLoading && inJsonValue.ContainsKey( "asset_infs" ) )
			{
				mDefaultAssets.Clear();
				
				List<object> lAssetInfoArray = inJsonValue[ "asset_infs" ] as List<object>;
				
				for( int i = 0; i < lAssetInfoArray.Count; i++)
				{
					Dictionary<string, object> lAssetInfodDict = lAssetInfoArray[i] as Dictionary<string, object>;
					CAssetInfo lAssetInfo = new CAssetInfo();
					lAssetInfo.InitFromJSON( lAssetInfodDict );
					
					mDefaultAssets.Add( lAssetInfo );
				}
				
				// Defaults come first, so name lookups return the default entry when a name
				// appears in both lists.
				mAvailableAssets.Clear();
				mAvailableAssets.AddRange( mDefaultAssets );
				mAvailableAssets.AddRange( mOnDemandAssets );
			}
		}
		
		public void InitFromConfig( Dictionary<string, object> inJsonValue )
		{
			// Unlike InitFromJSON, this is accepted during a download. The running queue holds its
			// own list of references and is not affected.
			if( inJsonValue != null && inJsonValue.ContainsKey( "asset_infs" ) )
			{
				mOnDemandAssets.Clear();
				
				List<object> lAssetInfoArray = inJsonValue[ "asset_infs" ] as List<object>;
				
				for( int i = 0; i < lAssetInfoArray.Count; i++)
				{
					Dictionary<string, object> lAssetInfodDict = lAssetInfoArray[i] as Dictionary<string, object>;
					CAssetInfo lAssetInfo = new CAssetInfo();
					lAssetInfo.InitFromJSON( lAssetInfodDict );
					
					mOnDemandAssets.Add( lAssetInfo );
				}
				
				mAvailableAssets.Clear();
				
				mAvailableAssets.AddRange( mDefaultAssets );
				mAvailableAssets.AddRange( mOnDemandAssets );
			}
		}
		
		public void LoadAssetInfo()
		{
			// check documents directory first
			string lAssetInfoFilePath = Neuron.CPathUtilities.GetApplicationDocumentsDirectory() + "/assets/" + "asset_info.json";
			
			if( !Neuron.CPathUtilities.IsFileExistsAtPath( lAssetInfoFilePath ))
			{
				// if there's nothing in documents check cache
				lAssetInfoFilePath = Neuron.CPathUtilities.GetApplicationLibraryCachesDirectory() + "/assets/" + "asset_info.json";
			}
			
			// If neither location has the file, the counters stay at their constructor values and
			// the downloaded list stays empty.
			if( Neuron.CPathUtilities.IsFileExistsAtPath( lAssetInfoFilePath ))
			{
				byte[] lAssetInfoBytes = File.ReadAllBytes(lAssetInfoFilePath);
				if (lAssetInfoBytes != null)
				{
					string lAssetInfoString = System.Text.Encoding.UTF8.GetString(lAssetInfoBytes);
					if( lAssetInfoString != null )
					{
						Dictionary<string, object> lAssetInfoDict = (Dictionary<string, object>)SCUtilities.Deserialize( lAssetInfoString );						
						
						if( lAssetInfoDict != null )
						{
							// A missing "asset_num" key resets the number to 0.
							if( lAssetInfoDict.ContainsKey( "asset_num" ) )
							{
								mCurrentAssetNum = Convert.ToInt32( lAssetInfoDict[ "asset_num" ] );
							}
							else
							{
								mCurrentAssetNum = 0;
							}
							
							// SaveAssetInfo writes this key with the same spelling, so the two
							// must change together.
							if( lAssetInfoDict.ContainsKey( "assset_list" ) )
							{
								List<object> lAssetList = lAssetInfoDict[ "assset_list" ] as List<object>;
								
								if( lAssetList != null )
								{
									for( int i = 0; i < lAssetList.Count; i++)
									{
										// Entries are appended with no duplicate check. A
										// non-string entry becomes null through the as cast.
										mDownloadedAssets.Add( lAssetList[i] as string );
									}
								}
							} 
						}
					}
				}
			}
		}
		
		public void SaveAssetInfo()
		{
			Dictionary<string, object> lAssetInfoDict = new Dictionary<string, object>();
			
			lAssetInfoDict.Add( "asset_num", mCurrentAssetNum );
			
			List<string> lAssetList = new List<string>();
			for( int i = 0; i < mDownloadedAssets.Count; i++)
			{
				lAssetList.Add( mDownloadedAssets[i] );
			}
			
			// The list is stored as a string array.
			lAssetInfoDict.Add( "assset_list", lAssetList.ToArray() );
			
			// The file is always written to the documents directory, even when LoadAssetInfo read
			// it from the caches, so the next load prefers this copy.
			string lAssetInfoFilePath = Neuron.CPathUtilities.GetApplicationDocumentsDirectory() + "/assets/" + "asset_info.json";
			
			if( !Neuron.CPathUtilities.IsFileExistsAtPath( lAssetInfoFilePath ))
			{
				// create the directory if it doesn't already exist
				string lDirectory = Path.GetDirectoryName( lAssetInfoFilePath );
				// The directory is created only when the file is missing.
				Neuron.CPathUtilities.CreateDirectory( lDirectory );
			}
			
			string lAssetInfoString = SCUtilities.Serialize( lAssetInfoDict );
			
			File.WriteAllBytes( lAssetInfoFilePath, System.Text.Encoding.UTF8.GetBytes( lAssetInfoString ));
		}
		
		public bool IsDownloading()
		{
			return mIsDownLoading;
		}
		
		public bool IsCriticalUpdateInProgress()
		{
			return mIsCriticalUpdateDownLoading;
		}
		
		public int GetCurrentAssetNumber()
		{
			return mCurrentAssetNum;
		}
		
		public List<CAssetInfo> GetDefaultAssets()
		{
			// This returns the live list, so a caller's changes alter the catalogue.
			return mDefaultAssets;
		}
		
		// downloaded assets helper functions
		public bool IsDownloadedAsset( string inMd5 )
		{
			// A null or empty MD5 is never reported as downloaded.
			return ( !string.IsNullOrEmpty( inMd5 ) && mDownloadedAssets.Contains( inMd5 ));
		}
		
		public void AddDownloadedAsset( string inMd5 )
		{
			// Null, empty and duplicate values are ignored. This does not save; the caller must
			// call SaveAssetInfo.
			if( !string.IsNullOrEmpty( inMd5 ) && !mDownloadedAssets.Contains( inMd5 ))
			{
				mDownloadedAssets.Add( inMd5 );
			}
		}
		
		public void RemoveDownloadedAsset( string inMd5 )
		{
			if( !string.IsNullOrEmpty( inMd5 ) && mDownloadedAssets.Contains( inMd5 ))
			{
				mDownloadedAssets.Remove( inMd5 );
			}
		}
		
		// asset download helper functions
		public CAssetInfo GetAssetInfoWithName( string inAssetName )
		{
			CAssetInfo lAssetInfo = null;
			
			if( !string.IsNullOrEmpty( inAssetName ) )
			{
				// Returns the first match in catalogue order, defaults before on-demand.
				for( int i = 0; i < mAvailableAssets.Count; i++ )
				{
					if( mAvailableAssets[i].mAssetName == inAssetName )
					{
						lAssetInfo = mAvailableAssets[i];
						break;
					}
				}
			}
			
			return lAssetInfo;
		}
		
		public CAssetInfo GetAvailableAssetInfoWithContentName( string inContentName )
		{
			CAssetInfo lAssetInfo = null;
			
			if( !string.IsNullOrEmpty( inContentName ) )
			{
				for( int i = 0; i < mAvailableAssets.Count; i++ )
				{
					// This is a substring match, so "fish" matches a content name of
					// "swordfish_pack". Already installed entries and entries whose CanDownload is
					// false are passed over.
					if( mAvailableAssets[i].mContentName.Contains( inContentName ) && 
					!mDownloadedAssets.Contains( mAvailableAssets[i].mAssetMD5 ) && mAvailableAssets[i].CanDownload() )
					{
						lAssetInfo = mAvailableAssets[i];
						break;
					}
				}
			}
			
			return lAssetInfo;
		}
		
		public CAssetInfo GetDownloadableAssetInfoWithContentName( string inContentName )
		{
			CAssetInfo lAssetInfo = null;
			
			if( !string.IsNullOrEmpty( inContentName ) )
			{
				for( int i = 0; i < mAvailableAssets.Count; i++ )
				{
					// Same match as above, but installed assets are included.
					if( mAvailableAssets[i].mContentName.Contains( inContentName ) &&  mAvailableAssets[i].CanDownload() )
					{
						lAssetInfo = mAvailableAssets[i];
						break;
					}
				}
			}
			
			return lAssetInfo;
		}
		
		public List<CAssetInfo> GetDownloadableAssetInfosWithContentName( string inContentName )
		{
			List<CAssetInfo> lAssetInfos = new List<CAssetInfo>();
			
			if( !string.IsNullOrEmpty( inContentName ) )
			{
				for( int i = 0; i < mAvailableAssets.Count; i++ )
				{
					if( mAvailableAssets[i].mContentName.Contains( inContentName ) &&  mAvailableAssets[i].CanDownload() )
					{
						lAssetInfos.Add( mAvailableAssets[i] );
					}
				}
			}
			
			return lAssetInfos;
		}
		
		public List<CAssetInfo> GetDownloadableAssetInfosWithPrefix( string inPrefix )
		{
			List<CAssetInfo> lAssetInfos = new List<CAssetInfo>();
			
			if( !string.IsNullOrEmpty( inPrefix ) )
			{
				for( int i = 0; i < mAvailableAssets.Count; i++ )
				{
					// Matches on the asset name's prefix, not on the content name.
					if( mAvailableAssets[i].mAssetName.StartsWith( inPrefix ) &&  mAvailableAssets[i].CanDownload() )
					{
						lAssetInfos.Add( mAvailableAssets[i] );
					}
				}
			}
			
			return lAssetInfos;
		}
		
		private bool DownloadableAssetsContains( string inAssetMD5 )
		{
			bool lContains = false;
			
			// A null or empty MD5 is never found, so entries with a blank MD5 can each be queued.
			if( !string.IsNullOrEmpty( inAssetMD5 ) )
			{
				for( int i = 0; i < mDownloadableAssets.Count; i++ )
				{
					if( mDownloadableAssets[i].mAssetMD5 == inAssetMD5 )
					{
						lContains = true;
						break;
					}		
				}
			}
			
			return lContains;
		}
		
		public void UpdateAssetsToGameLevel( int inLevel, bool isCriticalUpdate )
		{
			// The level is stored even when no pass starts, and both DownloadAssetsToCurrentLevel
			// and IsUpdateComplete compare against it.
			mCurrentGameLevel = inLevel;
			
			// The call is ignored while a queue pass is running or while the catalogue is empty.
			if( !mIsDownLoading && mAvailableAssets.Count > 0 )
			{
				mDownloadableAssets.Clear();
				
				for( int i = 0; (i < mAvailableAssets.Count); i++ )
				{
					// don't download on demand assets
					if( !mAvailableAssets[i].mIsOnDemand )
					{						
						// if we need to critical update to this level, don't download non forced available assets
						if( isCriticalUpdate )
						{							
							// A critical pass filters on mForceGameLevel and a normal pass on
							// mRequiredGameLevel. At level 7, an asset with required level 5 and
							// force level 10 is queued by a normal pass and skipped by a critical
							// one.
							if( mAvailableAssets[i].mForceGameLevel <= mCurrentGameLevel && 
							!mDownloadedAssets.Contains( mAvailableAssets[i].mAssetMD5 ) &&
							mAvailableAssets[i].CanDownload()
							&& !DownloadableAssetsContains( mAvailableAssets[i].mAssetMD5 ) )
							{
								mDownloadableAssets.Add( mAvailableAssets[i] );
							}
						}
						else if( mAvailableAssets[i].mRequiredGameLevel <= mCurrentGameLevel && 
						!mDownloadedAssets.Contains( mAvailableAssets[i].mAssetMD5 ) &&
						mAvailableAssets[i].CanDownload() &&
						!DownloadableAssetsContains( mAvailableAssets[i].mAssetMD5 ) )
						{
							mDownloadableAssets.Add( mAvailableAssets[i] );
						}
					}
				}
				
				// When nothing qualifies, the index and flags keep their previous values.
				if( mDownloadableAssets.Count > 0 )
				{
					bool lHasAssetBundle = false;
					for( int i = 0; (i < mDownloadableAssets.Count) && (lHasAssetBundle == false); i++ )
					{
						// Any asset name containing "asset_bundle_" triggers the start event once
						// for the whole pass.
						if( mDownloadableAssets[i].mAssetName.Contains( "asset_bundle_" ) )
						{
							lHasAssetBundle = true;
						}
					}
					
					if( lHasAssetBundle == true )
					{
						Dictionary<string, string> lEventParams = new Dictionary<string, string>();
						lEventParams.Add("Asset_Bundles", "Start");
						StarChef.SCEventManager.Instance.SendLocalyticsEvent("Asset_Download", lEventParams);
					}

					mIsCriticalUpdateDownLoading = isCriticalUpdate;	
					mCurrentIndex = 0;
					// Downloads run one at a time. Each completion or failure advances the index
					// and calls back into DownloadAssetsToCurrentLevel.
					DownloadAssetsToCurrentLevel();
				}
			}
		}
		
		public bool IsCriticalUpdateRequiredForCurrentLevel( int inLevel )
		{
			bool lIsCritical = false;
			
			for( int i = 0; i < mAvailableAssets.Count; i++ )
			{
				// don't download on demand assets
				if( !mAvailableAssets[i].mIsOnDemand)
				{			
					// if this asset is required then we need to do a critical update
					if( mAvailableAssets[i].mForceGameLevel <= inLevel && 
					!mDownloadedAssets.Contains( mAvailableAssets[i].mAssetMD5 ) )
					{
						lIsCritical = true;
						break;	
					}
				}
			}
			
			return lIsCritical;
		}
		
		public void DownloadAssetsToCurrentLevel()
		{
			// Cleared so that GetUpdateProgress reads 0 progress while entries are being skipped.
			mAssetDownloader = null;
			
			if( mCurrentIndex < mDownloadableAssets.Count )
			{
				CAssetInfo lAssetInfo = mDownloadableAssets[mCurrentIndex];
				
				// Entries queued by force level may need a higher level than the current one. For
				// example, with required level 12, force level 10 and current level 10, the entry
				// is queued and then skipped here.
				if( lAssetInfo.mRequiredGameLevel <= mCurrentGameLevel )
				{
					// skip if there is nothing to download from 
					if( !string.IsNullOrEmpty( lAssetInfo.mAssetURL ) || !string.IsNullOrEmpty( lAssetInfo.mAWSBucketName ) )
					{
						// The flag is set before the download starts. An S3 request that fails
						// synchronously calls DownloadFailed right away, which clears the flag and
						// moves on, and setting it afterwards would leave a finished pass marked
						// as running.
						mIsDownLoading = true;					
						
						mAssetDownloader = new SCAssetDownloader();
						mAssetDownloader.DownloadDidStartSel = new Neuron.CSelector( DownloadStarted );
						mAssetDownloader.DownloadDidCompleteSel = new Neuron.CSelector( DownloadComplete );
						mAssetDownloader.DownloadDidFailSel = new Neuron.CSelector( DownloadFailed );
						
						mAssetDownloader.DownloadAsset( lAssetInfo );
					}
					else
					{
						// skip the current asset
						mCurrentIndex += 1;
						// Each skip recurses, adding one stack frame per skipped entry.
						DownloadAssetsToCurrentLevel();
					}
				}
				else
				{
					// skip the current asset
					mCurrentIndex += 1;
					DownloadAssetsToCurrentLevel();
				}
			}
			else
			{
				// after downloading all assets
				mIsCriticalUpdateDownLoading = false;
				mIsDownLoading = false;

				// send locatic event telling we're finished with the asset downloads
				if( mDownloadableAssets.Count > 0 )
				{
					bool lHasAssetBundle = false;
					for( int i = 0; (i < mDownloadableAssets.Count) && (lHasAssetBundle == false); i++ )
					{
						if( mDownloadableAssets[i].mAssetName.Contains( "asset_bundle_" ) )
						{
							lHasAssetBundle = true;
						}
					}
					
					if( lHasAssetBundle == true )
					{
						Dictionary<string, string> lEventParams = new Dictionary<string, string>();
						lEventParams.Add("Asset_Bundles", "Complete");
						StarChef.SCEventManager.Instance.SendLocalyticsEvent("Asset_Download", lEventParams);
					}
				}
			}
		}
		
		public bool IsUpdateComplete()
		{
			// True before any pass, once the queue is exhausted, or when the current entry needs a
			// higher level than the stored one. So play can continue while later assets are still
			// pending.
			bool lIsUpdateComplete = ( mCurrentIndex == -1 || !( mCurrentIndex < mDownloadableAssets.Count ));
				
			bool lCanPlayCurrentLevel = ( mCurrentIndex >= 0 && mCurrentIndex < mDownloadableAssets.Count && mDownloadableAssets[ mCurrentIndex ].mRequiredGameLevel > mCurrentGameLevel );
			
			return ( lIsUpdateComplete || lCanPlayCurrentLevel );
		}
		
		public float GetUpdateProgress()
		{
			float lProgress = 0;
			
			if( mCurrentIndex >= 0 && mCurrentIndex < mDownloadableAssets.Count )
			{
				float lGameLevelProgress = 0;
				if( mAssetDownloader != null )
				{
					lGameLevelProgress = mAssetDownloader.GetDownloadProgress();
				}
				
				// get base value - value of levels already completed
				float lTotalAssets = mDownloadableAssets.Count;

				// With 4 queued assets, index 1 and downloader progress 0.5, the base is 0.25 and
				// the next step is 0.5. The result is 0.25 + 0.25 × 0.5 = 0.375. When idle or
				// finished, the result is 0.
				lProgress = mCurrentIndex  / lTotalAssets; 
				
				// get offset value - progress of current download
				float lNextLevelProgress = ( mCurrentIndex + 1  ) / lTotalAssets;
				
				lProgress += ( lNextLevelProgress - lProgress ) * lGameLevelProgress;
			}
			
			return lProgress;	
		}
		
		public void DownloadStarted()
		{
		}

		public void DownloadComplete()
		{
			// if we've unzipped a particular asset - prevent accidentally calling DownloadComplete twice
			if( mCurrentIndex < mDownloadableAssets.Count )
			{
				CAssetInfo lAssetInfo = mDownloadableAssets[ mCurrentIndex ];
				
				mCurrentIndex += 1;
				mIsDownLoading = false;
				DownloadAssetsToCurrentLevel();
			}
		}
		
		public void DownloadFailed()
		{
			if( mCurrentIndex < mDownloadableAssets.Count )
			{
				// skip the failed asset; it stays undownloaded and is picked up on the next update
				mCurrentIndex += 1;
				mIsDownLoading = false;
				DownloadAssetsToCurrentLevel();
			}
		}

		/// <summary>
		/// Downloads one asset outside the queue without touching mIsDownLoading. The asset is
		/// looked up by name, so the catalogue's entry is downloaded rather than the one passed in.
		/// An unknown name reports failure at once.
		/// </summary>
		public void DownloadAsset( CAssetInfo inAssetInfo, Neuron.CSelector inDownloadDidStart, Neuron.CSelector inDownloadDidComplete, Neuron.CSelector inDownloadDidFail ) 
		{
			if( inAssetInfo != null )
			{
				// don't redownload the same asset twice
				if( !mAssetDownloaders.ContainsKey( inAssetInfo.mAssetName ) )
				{
					CAssetInfo lAssetInfo = GetAssetInfoWithName( inAssetInfo.mAssetName );

					if( lAssetInfo != null )
					{
						SCAssetDownloader lAssetDownloader = new SCAssetDownloader();
						lAssetDownloader.DownloadDidStartSel = inDownloadDidStart;
						lAssetDownloader.DownloadDidCompleteSel = inDownloadDidComplete;
						lAssetDownloader.DownloadDidFailSel = inDownloadDidFail;
						
						lAssetDownloader.DownloadAsset( lAssetInfo );
						
						mAssetDownloaders.Add( inAssetInfo.mAssetName, lAssetDownloader );
					} 
					else if ( inDownloadDidFail != null )
					{
						inDownloadDidFail();
					}
				}
				else
				{
					// update the delegate funcs
					SCAssetDownloader lAssetDownloader = mAssetDownloaders[ inAssetInfo.mAssetName ];
					
					if (lAssetDownloader != null )
					{
						lAssetDownloader.DownloadDidStartSel = inDownloadDidStart;
						lAssetDownloader.DownloadDidCompleteSel = inDownloadDidComplete;
						lAssetDownloader.DownloadDidFailSel = inDownloadDidFail;
					}
				}
			}
		}
		
		public void RemoveAssetDownloader( string inFileName )
		{
			// A null, empty or unknown name does nothing.
			if( !string.IsNullOrEmpty( inFileName ) && mAssetDownloaders.ContainsKey( inFileName ) )
			{
				mAssetDownloaders.Remove( inFileName );
			}
		}
		
		// remove the downloads selectors when no dependency on them 
		public void RemoveDownloadSelectors( Neuron.CSelector inDownloadDidStart, Neuron.CSelector inDownloadDidComplete, Neuron.CSelector inDownloadDidFail ) 
		{
			// Selectors are compared by delegate equality, meaning the same method on the same
			// target. Each of the three is cleared independently, and entries stay in the
			// dictionary.
			foreach( KeyValuePair<string, SCAssetDownloader> lPair in mAssetDownloaders )
			{
				if( lPair.Value != null )
				{
					if( lPair.Value.DownloadDidStartSel == inDownloadDidStart )
					{
						lPair.Value.DownloadDidStartSel = null;
					}
					if( lPair.Value.DownloadDidCompleteSel == inDownloadDidComplete )
					{
						lPair.Value.DownloadDidCompleteSel = null;
					}
					if( lPair.Value.DownloadDidFailSel == inDownloadDidFail )
					{
						lPair.Value.DownloadDidFailSel = null;
					}
				}
			}
		}
		
		public void Log( string inPrefix, string inFileName, string inTask, double inStartTime )
		{
		}
	}
}

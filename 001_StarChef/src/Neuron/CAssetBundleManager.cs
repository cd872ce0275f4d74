/*
 * Finds, checks and searches Unity asset bundles in per-category lists (default, retina, sound,
 * spine, sprite) on a shared instance that is created on first use. Path helpers place bundle
 * files under the persistent data folder, falling back to streaming assets, and build the
 * in-bundle prefix that each asset path is joined to. CheckAndUpdateDownloadedAssetBundles
 * reconciles the asset updater's bundle records with the files on disk. LoadAssetBundles starts
 * the loading coroutine. Lookups scan the matching list in order and return the first hit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using StarChef;

namespace Neuron
{
	public partial class CAssetBundleManager
	{
		private static CAssetBundleManager _instance;

		/// <summary>
		/// Relative bundle folder, combined with Application.persistentDataPath for downloads and
		/// with Application.streamingAssetsPath as the fallback in GetEffectiveAssetBundlePath.
		/// </summary>
		private const string kBundlePath 			= "assets/assetbundles";
		public const string kBundleZipPrefix 		= "asset_bundle";
		public const string kBundleNameRetina 		= "_retina";
		public const string kBundleNameDefault 		= "_default";
		public const string kBundleNameSound 		= "_sound";
		public const string kBundleNameSpine 		= "_spine";
		public const string kBundleNameSprite 		= "_sprite";

		/// <summary>
		/// Keeps the started enumerator so that LoadAssetBundles starts loading only while this is
		/// null.
		/// </summary>
		private IEnumerator 		mAssetBundleLoadingRoutine;

		/// <summary>
		/// Lookups stop at the first match, so earlier bundles in a list take precedence over later
		/// ones.
		/// </summary>
		private List<AssetBundle>	mDefaultBundles;
		private List<AssetBundle>	mRetinaBundles;
		private List<AssetBundle>	mSoundBundles;
		private List<AssetBundle>	mSpineBundles;
		private List<AssetBundle>	mSpriteBundles;

		private bool mIsDefaultAssetBundleLoaded;
		private bool mIsRetinaAssetBundleLoaded;
		private bool mIsSoundAssetBundleLoaded;
		private bool mIsSpineAssetBundleLoaded;
		private bool mIsSpriteAssetBundleLoaded;

		public static CAssetBundleManager Instance
		{
			get
			{
				if (_instance == null)
					_instance = new CAssetBundleManager();
				
				return _instance;
			}
		}

		/// <summary>
		/// Starts with empty lists and every flag false, so lookups find nothing and
		/// IsAllAssetBundlesLoaded is false until bundles are added and flags are set.
		/// </summary>
		public CAssetBundleManager()
		{
			mAssetBundleLoadingRoutine = null;
			mDefaultBundles			   = new List<AssetBundle>();
			mRetinaBundles			   = new List<AssetBundle>();
			mSoundBundles			   = new List<AssetBundle>();
			mSpineBundles			   = new List<AssetBundle>();
			mSpriteBundles			   = new List<AssetBundle>();

			mIsDefaultAssetBundleLoaded = false;
			mIsRetinaAssetBundleLoaded 	= false;
			mIsSoundAssetBundleLoaded 	= false;
			mIsSpineAssetBundleLoaded 	= false;
			mIsSpriteAssetBundleLoaded 	= false;
		}
			
		public string GetGameThemeAssetBundleSuffix()
		{
			string lSuffix = string.Empty;

			return lSuffix;
		}

		/// <summary>
		/// Appends the theme suffix only when both strings are non-empty; otherwise it returns
		/// string.Empty rather than the plain name.
		/// </summary>
		public string GetGameThemeSpecificAssetBundleName(string inBundleName)
		{
			string lSpecificBundle 		 = string.Empty;
			string lGameThemeBundleSuffix= GetGameThemeAssetBundleSuffix();
			if (!string.IsNullOrEmpty(lGameThemeBundleSuffix) && !string.IsNullOrEmpty(inBundleName))
			{
				lSpecificBundle = inBundleName + lGameThemeBundleSuffix;
			}
			return lSpecificBundle;
		}

		/// <summary>
		/// "_sound" gives "asset_bundle_android_sound", and "sound" gives the same because a
		/// missing leading underscore is added; inBundleName must not be null, since StartsWith is
		/// called on it.
		/// </summary>
		public string GetAssetBundleZipPrefix(string inBundleName)
		{
			string lZipPrefix = kBundleZipPrefix;
			
			lZipPrefix += "_android";

			if (!inBundleName.StartsWith("_"))
				lZipPrefix += "_";
			lZipPrefix += inBundleName;
			return lZipPrefix;
		}

		/// <summary>
		/// Uses the text from the first underscore after position 0: "bundle_sound" finds '_' at 6
		/// and gives "assets/assetbundle_sound/", while a name with no later underscore gives
		/// "assets/assetbundle/". The search starts at index 1, so an empty name throws.
		/// </summary>
		public string GetAssetBundlePathPrefix(string inBundleName)
		{
			string lPathPrefix = "assets/assetbundle";
			int lIndex = inBundleName.IndexOf('_', 1);
			if (lIndex >= 1 && lIndex < inBundleName.Length)
			{
				lPathPrefix += inBundleName.Substring(lIndex);
			}
			lPathPrefix += "/";
			return lPathPrefix;
		}

		/// <summary>
		/// The first pass drops a downloaded record when its file is missing, or when its MD5
		/// differs from a non-empty mContentMD5. The second pass deletes each extensionless file,
		/// with its .manifest, that no mContentName in the list names. A null list skips both
		/// passes, and the record store is saved once, only if a record was dropped.
		/// </summary>
		public void CheckAndUpdateDownloadedAssetBundles()
		{
			bool needSaving = false;
			List<CAssetInfo> list = SCAssetUpdater.Instance().GetDownloadableAssetInfosWithPrefix(CAssetBundleManager.kBundleZipPrefix);
			if(null != list)
			{
				for(int index = 0; index < list.Count; index++)
				{
					CAssetInfo lAssetInfo = list[index];
					if(null != lAssetInfo)
					{
						if(SCAssetUpdater.Instance().IsDownloadedAsset(lAssetInfo.mAssetMD5) && 
							!string.IsNullOrEmpty(lAssetInfo.mContentName))
						{
							string lBundlePath = CAssetBundleManager.Instance.GetDownloadedAssetBundlePath(lAssetInfo.mContentName);
							// The existence check uses the persistent data path. The MD5 is
							// computed from the same persistent data path.
							if(!System.IO.File.Exists(lBundlePath) ||
								(!string.IsNullOrEmpty(lAssetInfo.mContentMD5) &&
							    lAssetInfo.mContentMD5 != SCUtilities.GetMD5DigestForFileAtPath(lBundlePath)))
							{
								SCAssetUpdater.Instance().RemoveDownloadedAsset(lAssetInfo.mAssetMD5);
								needSaving = true;
							}
						}
					}
				}
				
				if(Directory.Exists(CAssetBundleManager.Instance.GetDownloadedAssetBundleFolderPath()))
				{
					DirectoryInfo lDirectoryInfo = new DirectoryInfo(CAssetBundleManager.Instance.GetDownloadedAssetBundleFolderPath());
					FileInfo[] lBundleFileInfos = lDirectoryInfo.GetFiles();
					foreach (FileInfo lBundleFileInfo in lBundleFileInfos)
					{
						// Only extensionless files are tested, so .manifest files are removed only
						// together with their bundle.
						if (string.IsNullOrEmpty(Path.GetExtension(lBundleFileInfo.Name)))
						{
							int index = 0;
							for(; index < list.Count; index++)
							{
								if (!string.IsNullOrEmpty(list[index].mContentName) &&
								lBundleFileInfo.Name == list[index].mContentName)
									break;
							}
							// Reaching the end of the list means no record names this file.
							if(index == list.Count)
							{
								string manifestFilePath = lBundleFileInfo.FullName + ".manifest";
								if(File.Exists(manifestFilePath))
								{
									File.Delete(manifestFilePath);
								}
								if(File.Exists(lBundleFileInfo.FullName))
								{
									File.Delete(lBundleFileInfo.FullName);
								}
							}
						}
					}
				}
			}
			
			if(needSaving)
			{
				SCAssetUpdater.Instance().SaveAssetInfo();
			}
		}

		public string GetDownloadedAssetBundleFolderPath()
		{
			string lFilePath = 	System.IO.Path.Combine(Application.persistentDataPath, kBundlePath);

			return lFilePath;
		}

		/// <summary>
		/// Returns the persistent-data location whether or not the file exists, or string.Empty for
		/// a null or empty name.
		/// </summary>
		public string GetDownloadedAssetBundlePath(string inBundleName)
		{
			string lFilePath = string.Empty;

			if (!string.IsNullOrEmpty(inBundleName))
			{
				string lAssetBundemFilePath = System.IO.Path.Combine(kBundlePath, inBundleName);
				lFilePath = System.IO.Path.Combine(Application.persistentDataPath, lAssetBundemFilePath);
			}
			return lFilePath;
		}

		/// <summary>
		/// Prefers the downloaded copy; if it is absent, returns the streaming-assets path without
		/// checking that it exists.
		/// </summary>
		public string GetEffectiveAssetBundlePath(string inBundleName)
		{
			string lFilePath = string.Empty;
			if(!string.IsNullOrEmpty(inBundleName))
			{
				string lAssetBundemFilePath = System.IO.Path.Combine(kBundlePath, inBundleName);
				lFilePath = System.IO.Path.Combine(Application.persistentDataPath, lAssetBundemFilePath);
				if (!File.Exists(lFilePath))
				{
					lFilePath = System.IO.Path.Combine(Application.streamingAssetsPath, lAssetBundemFilePath);
				}
			}
			return lFilePath;
		}

		public void LoadAssetBundles()
		{
			if (mAssetBundleLoadingRoutine == null)
			{
				mAssetBundleLoadingRoutine = StartLoadingAsssetBundles();
				CCoroutineCreator.Instance().StartCoroutine(mAssetBundleLoadingRoutine);
			}
		}

		/// <summary>
		/// Needs the default, sound, spine and sprite flags; the retina flag is not part of this
		/// test.
		/// </summary>
		public bool IsAllAssetBundlesLoaded()
		{
			return mIsDefaultAssetBundleLoaded && 
					mIsSoundAssetBundleLoaded &&
					mIsSpineAssetBundleLoaded &&
					mIsSpriteAssetBundleLoaded;
		}

		public UnityEngine.Object LoadAssetFromAssetBundle(string inAssetPath, Type inType)
		{
			UnityEngine.Object lAssetObject = null;

			if (mRetinaBundles.Count > 0)
			{
				if (inAssetPath.LastIndexOf("@2x") != -1 || inAssetPath.LastIndexOf("@3x") != -1)
				{
					for (int lBundleIndex=0; lAssetObject==null && lBundleIndex < mRetinaBundles.Count; lBundleIndex++)
					{
						// Asset Bundle Load's syntax does not require extension, Unity Editor version does
						// If Unity ever supports Unity Editor version, add back extension.
						lAssetObject = mRetinaBundles[lBundleIndex].LoadAsset(GetAssetBundlePathPrefix(mRetinaBundles[lBundleIndex].name) + inAssetPath, inType);
					}
					return lAssetObject;
				}
			}

			if (mDefaultBundles.Count > 0)
			{
				for (int lBundleIndex=0; lAssetObject==null && lBundleIndex < mDefaultBundles.Count; lBundleIndex++)
				{
					if(mDefaultBundles[lBundleIndex] != null)
					{
						// Asset Bundle Load's syntax does not require extension, Unity Editor version does
						// If Unity ever supports Unity Editor version, add back extension.
						lAssetObject = mDefaultBundles[lBundleIndex].LoadAsset(GetAssetBundlePathPrefix(mDefaultBundles[lBundleIndex].name) + inAssetPath, inType);
					}
				}
			}

			return lAssetObject;
		}

		/// <summary>
		/// Uses the same routing as LoadAssetFromAssetBundle, but keeps searching while the result
		/// is null or empty, and returns an empty array when both lists are empty.
		/// </summary>
		public UnityEngine.Object[] LoadAssetWithSubAssetFromAssetBundle(string inAssetPath, Type inType)
		{
			UnityEngine.Object[] lAssetObject = new UnityEngine.Object[0];

			if (mRetinaBundles.Count > 0)
			{
				if (inAssetPath.LastIndexOf("@2x") != -1 || inAssetPath.LastIndexOf("@3x") != -1)
				{
					for (int lBundleIndex=0; (lAssetObject == null || lAssetObject.Length == 0) && lBundleIndex < mRetinaBundles.Count; lBundleIndex++)
					{
						// Asset Bundle Load's syntax does not require extension, Unity Editor version does
						// If Unity ever supports Unity Editor version, add back extension.
						lAssetObject = mRetinaBundles[lBundleIndex].LoadAssetWithSubAssets(GetAssetBundlePathPrefix(mRetinaBundles[lBundleIndex].name) + inAssetPath, inType);
					}
					return lAssetObject;
				}
			}

			if (mDefaultBundles.Count > 0)
			{
				for (int lBundleIndex=0; (lAssetObject == null || lAssetObject.Length == 0) && lBundleIndex < mDefaultBundles.Count; lBundleIndex++)
				{
					// Asset Bundle Load's syntax does not require extension, Unity Editor version does
					// If Unity ever supports Unity Editor version, add back extension.
					lAssetObject = mDefaultBundles[lBundleIndex].LoadAssetWithSubAssets(GetAssetBundlePathPrefix(mDefaultBundles[lBundleIndex].name) + inAssetPath, inType);
				}
			}

			return lAssetObject;
		}

		/// <summary>
		/// Tests names with AssetBundle.Contains under the same retina/default routing, without
		/// loading anything.
		/// </summary>
		public bool IsAssetExistsInAssetBundle(string inAssetPath, Type inType)
		{
			bool lAssetExists = false;

			if (mRetinaBundles.Count > 0)
			{
				if (inAssetPath.LastIndexOf("@2x") != -1 || inAssetPath.LastIndexOf("@3x") != -1)
				{
					for (int lBundleIndex=0; !lAssetExists && lBundleIndex < mRetinaBundles.Count; lBundleIndex++)
					{
						lAssetExists = mRetinaBundles[lBundleIndex].Contains(GetAssetBundlePathPrefix(mRetinaBundles[lBundleIndex].name) + inAssetPath);
					}
					return lAssetExists;
				}
			}

			if (mDefaultBundles.Count > 0)
			{
				for (int lBundleIndex=0; !lAssetExists && lBundleIndex < mDefaultBundles.Count; lBundleIndex++)
				{
					// Asset Bundle Load's syntax does not require extension, Unity Editor version does
					// If Unity ever supports Unity Editor version, add back extension.
					lAssetExists = mDefaultBundles[lBundleIndex].Contains(GetAssetBundlePathPrefix(mDefaultBundles[lBundleIndex].name) + inAssetPath);
				}
			}

			return lAssetExists;
		}


		/// <summary>
		/// Searches only the default bundles; retina bundles are not consulted, whatever the path.
		/// </summary>
		public UnityEngine.Object LoadPrefabFromAssetBundle(string inAssetPath, Type inType)
		{
			UnityEngine.Object lAssetObject = null;
			
			if (mDefaultBundles.Count > 0)
			{
				for (int lBundleIndex=0; lAssetObject==null && lBundleIndex < mDefaultBundles.Count; lBundleIndex++)
				{
					// Asset Bundle Load's syntax does not require extension, Unity Editor version does
					// If Unity ever supports Unity Editor version, add back extension.
					lAssetObject = mDefaultBundles[lBundleIndex].LoadAsset(GetAssetBundlePathPrefix(mDefaultBundles[lBundleIndex].name) + inAssetPath, inType);
				}
			}

			return lAssetObject;
		}

		public UnityEngine.Object LoadAssetFromSpriteAssetBundle(string inAssetPath)
		{
			UnityEngine.Object lAssetObject = null;

			for (int lBundleIndex=0; lAssetObject==null && lBundleIndex < mSpriteBundles.Count; lBundleIndex++)
			{
				// Asset Bundle Load's syntax does not require extension, Unity Editor version does
				// If Unity ever supports Unity Editor version, add back extension.
				lAssetObject = mSpriteBundles[lBundleIndex].LoadAsset(GetAssetBundlePathPrefix(mSpriteBundles[lBundleIndex].name) + inAssetPath);
			}

			return lAssetObject;
		}

		/// <summary>
		/// Unloads and removes only the first sprite bundle that yields the asset. Unload(false)
		/// keeps objects already loaded from it alive, and the break stops the loop once RemoveAt
		/// has shifted later entries down.
		/// </summary>
		public void UnloadSpriteAssetBundle(string inAssetPath)
		{
			UnityEngine.Object lAssetObject = null;
			
			for (int lBundleIndex=0; lBundleIndex < mSpriteBundles.Count; lBundleIndex++)
			{
				lAssetObject = mSpriteBundles[lBundleIndex].LoadAsset(GetAssetBundlePathPrefix(mSpriteBundles[lBundleIndex].name) + inAssetPath);
				if (lAssetObject != null)
				{
					// Use true to unload all assets
					mSpriteBundles[lBundleIndex].Unload(false);
					mSpriteBundles.RemoveAt(lBundleIndex);
					break;
				}
			}	
		}

		/// <summary>
		/// A path with no extension gets ".mp3", so "sfx/click" is searched as "sfx/click.mp3",
		/// while "sfx/click.wav" is searched as given.
		/// </summary>
		public UnityEngine.Object LoadAssetFromSoundAssetBundle(string inAssetPath, Type inType)
		{
			UnityEngine.Object lAssetObject = null;

			String file_path = string.Empty;

			// Asset Bundle Load's syntax does not require extension - file extension is optional
			// Unity Editor version does require file extension
			// If the extension is not provided, try MP3
			if (String.IsNullOrEmpty(Path.GetExtension(inAssetPath)))
			{
				file_path = ".mp3";
			}

			// Trying finding the source audio file in the sound bundle
			for (int lBundleIndex=0; lAssetObject==null && lBundleIndex < mSoundBundles.Count; lBundleIndex++)
			{
				lAssetObject = mSoundBundles[lBundleIndex].LoadAsset(GetAssetBundlePathPrefix(mSoundBundles[lBundleIndex].name) + inAssetPath + file_path);
			}
			
			return lAssetObject;
		}
    }
}

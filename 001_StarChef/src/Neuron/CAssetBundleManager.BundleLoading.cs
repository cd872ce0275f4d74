using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Neuron
{
	public partial class CAssetBundleManager
	{
		/// <summary>
		/// Loads the bundles kind by kind, one kind a frame: the bundle "asset" + kind (asset_default, asset_retina,
		/// asset_sound, asset_spine, asset_sprite) and its game-theme variant, each from the downloaded copy or else
		/// from streaming assets. A kind counts as loaded once its files were tried; a missing file leaves its list empty.
		/// </summary>
		private IEnumerator StartLoadingAsssetBundles()
		{
			LoadBundlesOfKind(kBundleNameDefault, mDefaultBundles);
			mIsDefaultAssetBundleLoaded = true;
			yield return null;
			LoadBundlesOfKind(kBundleNameRetina, mRetinaBundles);
			mIsRetinaAssetBundleLoaded = true;
			yield return null;
			LoadBundlesOfKind(kBundleNameSound, mSoundBundles);
			mIsSoundAssetBundleLoaded = true;
			yield return null;
			LoadBundlesOfKind(kBundleNameSpine, mSpineBundles);
			mIsSpineAssetBundleLoaded = true;
			yield return null;
			LoadBundlesOfKind(kBundleNameSprite, mSpriteBundles);
			mIsSpriteAssetBundleLoaded = true;
		}

		private void LoadBundlesOfKind(string inKind, List<AssetBundle> outBundles)
		{
			string lBundleName = "asset" + inKind;
			foreach (string lName in new string[] { lBundleName, GetGameThemeSpecificAssetBundleName(lBundleName) })
			{
				string lPath = GetEffectiveAssetBundlePath(lName);
				if (!string.IsNullOrEmpty(lPath) && File.Exists(lPath))
				{
					AssetBundle lBundle = AssetBundle.LoadFromFile(lPath);
					if (lBundle != null)
					{
						outBundles.Add(lBundle);
					}
				}
			}
		}
	}
}

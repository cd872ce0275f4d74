using System.Linq;
using System.Collections.Generic;
using Neuron;

namespace StarChef
{
	/// <summary>
	/// A managing class, that will contain data about all the native ads in the game.
	/// </summary>
	public class SCAdConfigManager
	{
		private static readonly SCAdConfigManager instance = new SCAdConfigManager();	// Instance.
		private List<SCNativeAdInfo> mNativeAdInfos;							        // List native ads.
		private List<SCAdConfig> mInterstialAdConfigs;								    // List of Interstitial Ad Configs.
		private List<SCAdConfig> mBannerAdConfigs;										// List of Banner Ad Configs.

		/// <summary>
		/// Constructor
		/// </summary>
		public SCAdConfigManager()
		{
			mNativeAdInfos = new List<SCNativeAdInfo>();
			mInterstialAdConfigs = new List<SCAdConfig>();
			mBannerAdConfigs = new List<SCAdConfig>();
		}

		/// <summary>
		/// Gets the instance.
		/// </summary>
		/// <value>The instance.</value>
		public static SCAdConfigManager Instance
		{
			get { return instance; }
		}
		
		~SCAdConfigManager()
		{
			mNativeAdInfos.Clear();
			mInterstialAdConfigs.Clear();
			mBannerAdConfigs.Clear();
		}

		/// <summary>
		/// Loads from json.
		/// </summary>
		/// <param name="inJsonValue">In json value.</param>
		public void LoadFromJson(Dictionary<string, object> inJsonValue)
		{
			if (inJsonValue != null)
			{
				// Load Native Ad Configs.
				mNativeAdInfos.Clear();
				if (inJsonValue.ContainsKey("fb_n_ads"))
				{
					// If the value is not a list, the cast gives null and reading Count throws.
					var collection = inJsonValue["fb_n_ads"] as List<object>;
					for ( int j = 0 ; j < collection.Count ; j++)
					{
						SCNativeAdInfo config = new SCNativeAdInfo();
						// An element that is not a dictionary is passed on as null;
						// SCAdConfig.LoadFromJson then keeps its defaults, so an entry with id 0
						// is still added.
						config.LoadFromJson(collection[j] as Dictionary<string, object>);
						mNativeAdInfos.Add(config);
					}
				}

				//Load ad Interstitial configs.
				mInterstialAdConfigs.Clear();
				if (inJsonValue.ContainsKey("i_ads"))
				{
					var collection = inJsonValue["i_ads"] as List<object>;
					for (int j = 0; j < collection.Count; j++)
					{
						SCAdConfig config = new SCAdConfig();
						config.LoadFromJson(collection[j] as Dictionary<string, object>);
						mInterstialAdConfigs.Add(config);
					}
				}

				//Load Banner Ad configs.
				mBannerAdConfigs.Clear();
				if (inJsonValue.ContainsKey("b_ads"))
				{
					var collection = inJsonValue["b_ads"] as List<object>;
					for (int j = 0; j < collection.Count; j++)
					{
						SCAdConfig config = new SCAdConfig();
						config.LoadFromJson(collection[j] as Dictionary<string, object>);
						mBannerAdConfigs.Add(config);
					}
				}
			}
		}
		
		/// <summary>
		/// Gets the native ad info with identifier.
		/// </summary>
		/// <returns>The native ad info with identifier.</returns>
		/// <param name="inId">In identifier.</param>
		public SCNativeAdInfo GetNativeAdInfoWithId(int inId)
		{
			SCNativeAdInfo adInfo = null;
			for(int i = 0; i < mNativeAdInfos.Count; i++ )
			{
				if(mNativeAdInfos[i] != null && mNativeAdInfos[i].GetId() == inId)
				{
					adInfo = mNativeAdInfos[i];
					break;
				}
			}
			
			return adInfo;
		}
		
		/// <summary>
		/// Gets the native ad info with tile position.
		/// </summary>
		/// <returns>The native ad info with tile position.</returns>
		/// <param name="inPosition">In position.</param>
		public SCNativeAdInfo GetNativeAdInfoWithTilePosition(CPoint inPosition)
		{
			SCNativeAdInfo adInfo = null;
			if(mNativeAdInfos != null)
			{
				for(int i = 0; i < mNativeAdInfos.Count; i++ )
				{
					// Entries are dereferenced without a null check here, unlike
					// GetNativeAdInfoWithId.
					if(CGeometry.CPointEqualToPoint(mNativeAdInfos[i].GetTilePosition(), inPosition))
					{
						adInfo = mNativeAdInfos[i];
						break;
					}
				}
			}

			return adInfo;
		}

		/// <summary>
		/// Gets the native ad info with placement identifier.
		/// </summary>
		/// <returns>The native ad info with placement identifier.</returns>
		/// <param name="inPlacementId">In placement identifier.</param>
		public SCNativeAdInfo GetNativeAdInfoWithPlacementId(string inPlacementId)
		{
			// If nothing matches, or the id is null or empty, a new default SCNativeAdInfo comes
			// back, never null, so callers cannot tell a miss by a null check.
			SCNativeAdInfo adInfo = new SCNativeAdInfo();

			if (!string.IsNullOrEmpty(inPlacementId))
			{
				for (int i = 0; i < mNativeAdInfos.Count; i++)
				{
					if (mNativeAdInfos[i].GetPlacementId() == inPlacementId)
					{
						adInfo = mNativeAdInfos[i];
						break;
					}
				}
			}

			return adInfo;
		}

		/// <summary>
		/// Gets the native ad info with MP placement identifier.
		/// </summary>
		/// <returns>The native ad info with MP placement identifier.</returns>
		/// <param name="inPlacementId">In placement identifier.</param>
		public SCNativeAdInfo GetNativeAdInfoWithMPPlacementId(ref string inPlacementId)
		{
			SCNativeAdInfo adInfo = new SCNativeAdInfo();

			if (mNativeAdInfos != null)
			{
				for (int i = 0; i < mNativeAdInfos.Count; i++)
				{
					if (mNativeAdInfos[i].GetMPPlacementId() == inPlacementId)
					{
						adInfo = mNativeAdInfos[i];
						break;
					}
				}
			}
			
			return adInfo;
		}

		/// <summary>
		/// Gets the native ad infos.
		/// </summary>
		/// <returns>The native ad infos.</returns>
		public List<SCNativeAdInfo> GetNativeAdInfos()
		{
			// This is the live list, so changes by the caller alter the manager's data, and the
			// next load clears it.
			return mNativeAdInfos;
		}

		/// <summary>
		/// Gets the Interstitial ad configuration with id.
		/// </summary>
		/// <returns>The Interstitial ad configuration with identifier.</returns>
		/// <param name="inId">In identifier.</param>
		public SCAdConfig GetInterstitialAdConfigWithId(int inId)
		{
			SCAdConfig adInfo = null;
			for(int i = 0; i < mInterstialAdConfigs.Count; i++ )
			{
				if(mInterstialAdConfigs[i].GetId() == inId)
				{
					adInfo = mInterstialAdConfigs[i];
					break;
				}
			}
			
			return adInfo;
		}

		/// <summary>
		/// Gets the Interstitials ad configuration with AdMob adUnit id.
		/// </summary>
		/// <returns>The interstitial ad configuration with ad mob ad unit identifier.</returns>
		/// <param name="inId">In identifier.</param>
		public SCAdConfig GetInterstitialAdConfigWithAdMobAdUnitId(string inId)
		{
			// A null id can match an entry whose AdMob id became null from a non-string value.
			SCAdConfig adInfo = null;
			for(int i = 0; i < mInterstialAdConfigs.Count; i++ )
			{
				if(mInterstialAdConfigs[i].GetAdMobAdUnitId() == inId)
				{
					adInfo = mInterstialAdConfigs[i];
					break;
				}
			}
			
			return adInfo;
		}

		/// <summary>
		/// Gets the Banner ad configuration with id.
		/// </summary>
		/// <returns>The Banner ad configuration with identifier.</returns>
		/// <param name="inId">In identifier.</param>
		public SCAdConfig GetBannerAdConfigWithId(int inId)
		{
			SCAdConfig adInfo = null;
			for(int i = 0; i < mBannerAdConfigs.Count; i++ )
			{
				if(mBannerAdConfigs[i].GetId() == inId)
				{
					adInfo = mBannerAdConfigs[i];
					break;
				}
			}
			
			return adInfo;
		}

		/// <summary>
		/// Gets the Banner ad configuration with AdMob adUnit id.
		/// </summary>
		/// <returns>The banner ad configuration with ad mob ad unit identifier.</returns>
		/// <param name="inId">In identifier.</param>
		public SCAdConfig GetBannerAdConfigWithAdMobAdUnitId(string inId)
		{
			SCAdConfig adInfo = null;
			for(int i = 0; i < mBannerAdConfigs.Count; i++ )
			{
				if(mBannerAdConfigs[i].GetAdMobAdUnitId() == inId)
				{
					adInfo = mBannerAdConfigs[i];
					break;
				}
			}
			
			return adInfo;
		}


	}
}

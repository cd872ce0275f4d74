using System;
using System.Collections.Generic;

namespace StarChef
{
	/// <summary>
	/// This class contains the config that is needed to load and 
	/// play the a particular ad.
	/// </summary>
	public class SCAdConfig
	{
		protected int mId;					//Id of the ad.
		protected bool mEnabled;			//Is this ad is to be enabled.
		protected int mAdSizeType;			//Ad size type. 0 - Standard, 1 - Large, 2 - Full.
		protected int mAdCountPerDay;		//Number of such ads in a day.
		protected string mName;				//Name of the ad.
		protected string mAdMobAdUnitId;	//Unit Id of the Admob Ad.

		public SCAdConfig ()
		{
			mId = 0;
			mEnabled = false;
			mAdSizeType = 0;
			mAdCountPerDay = 0;
			mName = string.Empty;
			mAdMobAdUnitId = string.Empty;
		}

		/// <summary>
		/// Loads from json.
		/// </summary>
		/// <param name="inJsonValue">In json value.</param>
		public virtual void LoadFromJson(Dictionary<string, object> inJsonValue)
		{
			if (inJsonValue != null)
			{
				if (inJsonValue.ContainsKey("id"))
				{
					mId = Convert.ToInt32(inJsonValue["id"]);
				}
				if (inJsonValue.ContainsKey("en"))
				{
					mEnabled = Convert.ToBoolean(inJsonValue["en"]);
				}

				// ad size is different for Tablet and Phone.
				if (SCUtilities.IsDeviceIPad() && inJsonValue.ContainsKey("ad_sz_tab")) 
				{
					mAdSizeType = Convert.ToInt32(inJsonValue["ad_sz_tab"]);
				} 
				else if (inJsonValue.ContainsKey("ad_sz_ph"))
				{
					mAdSizeType = Convert.ToInt32(inJsonValue["ad_sz_ph"]);
				}

				if (inJsonValue.ContainsKey("cnt_pd"))
				{
					mAdCountPerDay = Convert.ToInt32(inJsonValue["cnt_pd"]);
				}

				if (inJsonValue.ContainsKey("nm"))
				{
					// A value that is not a string becomes null here instead of the empty default.
					mName = inJsonValue["nm"] as string;
				}

				// Only the Android AdMob key is read, so every platform gets that unit id.
				if (inJsonValue.ContainsKey("admob_p_id_and"))
				{
					mAdMobAdUnitId = inJsonValue["admob_p_id_and"] as string;
				}
			}
		}

		/// <summary>
		/// Gets the identifier.
		/// </summary>
		/// <returns>The identifier.</returns>
		public int GetId()
		{
			return mId;
		}

		/// <summary>
		/// Determines whether this instance is enabled the specified ad.
		/// </summary>
		/// <returns><c>true</c> if this instance is enabled; otherwise, <c>false</c>.</returns>
		public bool IsEnabled()
		{
			return mEnabled;
		}

		/// <summary>
		/// Gets the type of the ad size.
		/// </summary>
		/// <returns>The ad size type.</returns>
		public int GetAdSizeType()
		{
			return mAdSizeType;
		}

		/// <summary>
		/// Gets the ad count per day.
		/// </summary>
		/// <returns>The ad count per day.</returns>
		public int GetAdCountPerDay()
		{
			return mAdCountPerDay;
		}

		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <returns>The name.</returns>
		public string GetName()
		{
			return mName;
		}

		/// <summary>
		/// Gets the ad mob ad unit identifier.
		/// </summary>
		/// <returns>The ad mob ad unit identifier.</returns>
		public string GetAdMobAdUnitId()
		{
			return mAdMobAdUnitId;
		}
	}
}

using System;
using System.Linq;
using System.Collections.Generic;

namespace StarChef
{
    /// <summary>
    /// This class contains info about an Ad Tier in a promotion. A tier is a set of Ads, that should be 
    /// available for a give duration.
    /// e.g if tier 2 has duration = 24Hrs, and placementKeys = [0,2],
    /// then ad placements with Id 0 and 2, will provide Ads for 24Hrs since promotion starts from tier1.
    /// 
    /// The JSON looks like :
    /// 
    /// "asm_offr": {
		///			"of_id": 123,
		///			"offr_tiers":[
		///				{
		///					"dur": 10,					//Length of tier in seconds
		///					"ps": [					    //The Fill Rate for this tier
		///						{
		///							"id": 3,				//Interstitial Ad
		///							"p_k": "CF_AsMo_Fail_Inter"
		///						},
		///						{
		///							"id": 2,				//Banner Ad
		///							"p_k": "CF_AsMo_Fail_Banner"
		///						}
		///					]
		///				},
		///				{
		///					"dur": 20,
		///					"ps": [
		///						{
		///							"id": 1,				//Native Ad
		///							"p_k": "CF_AsMo_Fail_Banner"
		///						}
		///					]
		///				}
    /// 
    /// </summary>
    public class SCAdTierInfo
	{
		/// <summary>
		/// Duration is in seconds, as the JSON example above shows.
		/// </summary>
		protected int mDuration;																	//Tier duration.
		private Dictionary<int, string> mPlacementKeys;												//Tier placement keys.

		/// <summary>
		/// Constructor.
		/// </summary>
		public SCAdTierInfo()
		{
			mDuration = 0;
			mPlacementKeys = new Dictionary<int, string> ();
		}

		/// <summary>
		/// Destructor.
		/// </summary>
		~SCAdTierInfo()
		{
		}

		/// <summary>
		/// Sets the duration.
		/// </summary>
		/// <param name="inDuration">In duration.</param>
		public void SetDuration(int inDuration)
		{
			mDuration = inDuration;
		}

		/// <summary>
		/// Gets the duration.
		/// </summary>
		/// <returns>The duration.</returns>
		public int GetDuration()
		{
			return mDuration;
		}

		/// <summary>
		/// Loads from json.
		/// </summary>
		/// <param name="inJsonValue">In json value.</param>
		public virtual void LoadFromJson(Dictionary<string, object> inJsonValue)
		{
			// Placements are added to the existing map and never cleared, so loading the same tier
			// twice throws on the repeated ids.
			if (inJsonValue != null)
			{
				if (inJsonValue.ContainsKey ("dur")) 
				{
					mDuration = Convert.ToInt32 (inJsonValue ["dur"]);
				}

				if (inJsonValue.ContainsKey ("ps")) 
				{
					List<object> collection = inJsonValue ["ps"] as List<object>;
					for(int j = 0; j < collection.Count; j++ )
					{
						// An entry without an id uses 0, so two such entries in one tier collide.
						int placementId = 0;
						string key = string.Empty;

						// An element that is not a dictionary gives null here and the ContainsKey
						// call throws.
						var dict = collection[j] as Dictionary<string, object>;

						if (dict.ContainsKey ("id")) 
						{
							placementId = Convert.ToInt32 (dict ["id"]);
						}

						if (dict.ContainsKey ("p_k")) 
						{
							key = dict ["p_k"] as string;
						}

						// Add throws on a duplicate placement id within a tier; each id must
						// appear once.
						mPlacementKeys.Add (placementId, key);
					}
				}
			}
		}

		/// <summary>
		/// Gets the name of the placement key.
		/// </summary>
		/// <returns>The placement key.</returns>
		/// <param name="inPlacementId">In placement identifier.</param>
		public string GetPlacementKey(int inPlacementId)
		{
			// Returns null for an unknown id, and also when the stored key was not a string.
			string key = null;
			if (mPlacementKeys.ContainsKey (inPlacementId)) 
			{
				key = mPlacementKeys [inPlacementId];
			}
			return key;
		}

		/// <summary>
		/// Gets the name of the placement keys.
		/// </summary>
		/// <returns>The placement keys.</returns>
		public List<string> GetPlacementKeys()
		{
			// Keys are de-duplicated, since several placements may share one key; for example ids
			// 1 and 2 both mapped to the same banner key yield one entry.
			List<string> keys = new List<string> ();

			// ElementAt re-enumerates the values each time, so this loop costs quadratic time in
			// the number of placements.
			for (int i = 0; i < mPlacementKeys.Values.Count; i++) 
			{
				if(!keys.Contains(mPlacementKeys.Values.ElementAt(i)))
				{
					keys.Add (mPlacementKeys.Values.ElementAt (i));
				}
			}

			return keys;
		}
	}
}

/*
 * Holds one reward entry, with the minimum level, a rank, and the reward item and amount. It is
 * loaded from and saved to a dictionary with the keys "l", "r", "r_id" and "r_c". Missing keys on
 * load keep current values, which are zero on a new object.
 */
using System.Collections.Generic;
using System;
// --------------------------------------------------------------------------

namespace StarChef
{
	public class SCCommunityEventRewardConfig
	{
		protected int 					mLevel;
		/// <summary>
		/// The leaderboard lookup compares the rank for exact equality, and an entry without "r"
		/// keeps rank 0.
		/// </summary>
		protected int 					mRank;
		protected int 					mRewardItemId;
		protected int 					mRewardItemCount;

		// ----------------------------------------
		public SCCommunityEventRewardConfig()
		{
			mLevel = 0;
			mRank = 0;
			mRewardItemId = 0;
			mRewardItemCount = 0;
		}

		// ----------------------------------------
		~SCCommunityEventRewardConfig()
		{

		}

		// ----------------------------------------
		public void LoadFromJson( Dictionary<string, object> inJsonValue )
		{
			if ( inJsonValue != null )
			{
				if( inJsonValue.ContainsKey("l") )
				{
					mLevel = Convert.ToInt32(inJsonValue["l"]);
				}
				if( inJsonValue.ContainsKey("r") )
				{
					mRank = Convert.ToInt32(inJsonValue["r"]);
				}
				if( inJsonValue.ContainsKey("r_id") )
				{
					mRewardItemId = Convert.ToInt32(inJsonValue["r_id"]);
				}
				if( inJsonValue.ContainsKey("r_c") )
				{
					mRewardItemCount = Convert.ToInt32(inJsonValue["r_c"]);
				}
			}
		}

		// ----------------------------------------
		public void StartSaveToJSONWriter(Dictionary<string, object> inWriter)
		{
		}
		
		// ----------------------------------------
		public void SaveToJSONWriter(Dictionary<string, object> inWriter)
		{
			// Add throws if these keys already exist, so the caller passes a fresh dictionary.
			inWriter.Add("l", mLevel);
			inWriter.Add("r", mRank);
			inWriter.Add("r_id", mRewardItemId);
			inWriter.Add("r_c", mRewardItemCount);
		}
		
		// ----------------------------------------
		public void EndSaveToJSONWriter(Dictionary<string,object> inWriter)
		{
			
		}

		public int GetLevel()
		{
			return mLevel;
		}
		public int GetRank()
		{
			return mRank;
		}
		public int GetRewardItemId()
		{
			return mRewardItemId;
		}
		public int GetRewardItemCount()
		{
			return mRewardItemCount;
		}
	}
}

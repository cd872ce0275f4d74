/*
 * Holds one personal goal entry, with its level, the count that must be reached, and the reward
 * item and amount. It is read from and written to a dictionary with the short keys "id", "l", "c",
 * "r_id" and "r_c". Keys missing on load keep their current values, which are zeros on a new
 * object. SetId lets the owning event config give an id-less goal its 1-based list position.
 */
using System.Collections.Generic;
using System;
// --------------------------------------------------------------------------

namespace StarChef
{
	public class SCCommunityEventGoalConfig
	{
		protected int 					mId;
		protected int 					mLevel;
		protected int 					mCount;
		protected int 					mRewardItemId;
		protected int 					mRewardItemCount;

		// ----------------------------------------
		public SCCommunityEventGoalConfig()
		{
			mId = 0;
			mLevel = 0;
			mCount = 0;
			mRewardItemId = 0;
			mRewardItemCount = 0;
		}

		// ----------------------------------------
		~SCCommunityEventGoalConfig()
		{

		}

		// ----------------------------------------
		public void LoadFromJson( Dictionary<string, object> inJsonValue )
		{
			// A null input leaves all fields unchanged.
			if ( inJsonValue != null )
			{
				if( inJsonValue.ContainsKey("id") )
				{
					mId = Convert.ToInt32(inJsonValue["id"]);
				}
				if( inJsonValue.ContainsKey("l") )
				{
					mLevel = Convert.ToInt32(inJsonValue["l"]);
				}
				if( inJsonValue.ContainsKey("c") )
				{
					mCount = Convert.ToInt32(inJsonValue["c"]);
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
			// Add throws if these keys already exist, so the caller passes a fresh dictionary; the
			// keys match those LoadFromJson reads.
			inWriter.Add("id", mId);
			inWriter.Add("l", mLevel);
			inWriter.Add("c", mCount);
			inWriter.Add("r_id", mRewardItemId);
			inWriter.Add("r_c", mRewardItemCount);
		}
		
		// ----------------------------------------
		public void EndSaveToJSONWriter(Dictionary<string,object> inWriter)
		{
			
		}
		
		// ----------------------------------------
		public void SetId( int inId )
		{
			mId = inId;
		}
		public int GetId()
		{
			return mId;
		}
		public int GetLevel()
		{
			return mLevel;
		}
		public int GetCount()
		{
			return mCount;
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

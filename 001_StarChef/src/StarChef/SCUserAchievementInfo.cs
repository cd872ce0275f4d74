/*
 * Tracks one achievement's progress for a user: an id, a counter, and completed and rewarded
 * flags. LoadFromJson accepts short or long key names, while SaveToJSONWriter writes only the
 * short ones. SetValue calls CheckCompleted, which compares the counter with the maximum count
 * from SCGameCenterConfig.
 */
using System;
using System.Collections.Generic;
using Neuron;

namespace StarChef
{
	public class SCUserAchievementInfo
	{
		protected string mId;
		protected int mValue;
		protected bool mCompleted;
		protected bool mHasRewarded;

		public SCUserAchievementInfo()
		{
			mId = string.Empty;
			mValue = 0;
			mHasRewarded = false;
			mCompleted = false;
		}

		public void SetId(string inId)
		{
			mId = inId;
		}
		
		public string GetId()
		{
			return mId;
		}

		public int GetValue()
		{
			return mValue;
		}

		public void SetRewarded(bool inVal)
		{
			mHasRewarded = inVal;
		}

		public bool HasRewarded()
		{
			return mHasRewarded;
		}

		public void SetCompleted(bool inVal)
		{
			mCompleted = inVal;
		}

		public bool IsCompleted()
		{
			return mCompleted;
		}
	
		public virtual void LoadFromJson(Dictionary<string, object> inJsonValue)
		{
			if (inJsonValue.ContainsKey("id"))
			{
				mId = inJsonValue["id"] as string;
			}

			// When both forms are present, the short key wins. A missing key leaves the field
			// unchanged.
			if (inJsonValue.ContainsKey("val"))
			{
				mValue = Convert.ToInt32(inJsonValue["val"]);
			}
			else if (inJsonValue.ContainsKey("value"))
			{
				mValue = Convert.ToInt32(inJsonValue["value"]);
			}

			if (inJsonValue.ContainsKey("h_r"))
			{
				// Any number above zero counts as true. A saved bool converts to 1 or 0, so saved
				// data reads back correctly.
				mHasRewarded = Convert.ToInt32(inJsonValue["h_r"]) > 0;
			}
			else if (inJsonValue.ContainsKey("has_rewarded"))
			{
				mHasRewarded = Convert.ToInt32(inJsonValue["has_rewarded"]) > 0;
			}

			if (inJsonValue.ContainsKey("cmp"))
			{
				mCompleted = Convert.ToInt32(inJsonValue["cmp"]) > 0;
			}
			else if (inJsonValue.ContainsKey("compltd"))
			{
				mCompleted = Convert.ToInt32(inJsonValue["compltd"]) > 0;
			}
		}

		public virtual void SaveToJSONWriter(ref Dictionary<string, object> inWriter)
		{
			// Add throws if the dictionary already holds any of these keys.
			inWriter.Add("id", GetId());
			inWriter.Add("val", GetValue());
			inWriter.Add("h_r", HasRewarded());
			inWriter.Add("cmp", IsCompleted());
		}
		
		public void SetValue(int inVal)
		{
			mValue = inVal;
			// Once completed, the flag is not rechecked here, so a later lower value leaves it
			// set.
			if (!IsCompleted())
			{
				CheckCompleted();
			}
		}
		
		public void CheckCompleted()
		{
			SCAchievementInfo info = SCGameCenterConfig.Instance.GetAchievementInfoWithId(GetId());
			if (info != null)
			{
				// For example, a value of 5 against a max count of 5 marks it completed. An
				// unknown id leaves the flag unchanged.
				mCompleted = GetValue() >= info.GetMaxCount();
			}
		}
	}
}

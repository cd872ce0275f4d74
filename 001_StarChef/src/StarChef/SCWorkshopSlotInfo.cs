/*
 * Holds the upgrade state of one workshop slot: the id of the entity being upgraded, the upgrade
 * duration and the start time. All three are zeroed on construction and by ResetSlotInfo. The slot
 * saves itself to a dictionary and restores from one using short keys.
 */
using System;
using System.Collections.Generic;

namespace StarChef
{
	public class SCWorkshopSlotInfo
	{
		//---------------------------------------------------------------------------------------------
		private int mUpgradingEntityId;
		private int mUpgradeDuration;
		private double mUpgradeStartTime;

		//---------------------------------------------------------------------------------------------
		public SCWorkshopSlotInfo()
		{
			// Construction reuses ResetSlotInfo, so a new slot and a reset slot start with the
			// same zero values.
			ResetSlotInfo();
		}

		//---------------------------------------------------------------------------------------------
		public void ResetSlotInfo()
		{
			mUpgradingEntityId	= 0;
			mUpgradeDuration	= 0;
			mUpgradeStartTime	= 0.0;
		}

		//---------------------------------------------------------------------------------------------
		public int GetUpgradingEntityId()
		{
			return mUpgradingEntityId;
		}

		//---------------------------------------------------------------------------------------------
		public void SetUpgradingEntityId(int inId)
		{
			mUpgradingEntityId = inId;
		}

		//---------------------------------------------------------------------------------------------
		public int GetUpgradeDuration()
		{
			return mUpgradeDuration;
		}

		//---------------------------------------------------------------------------------------------
		public void SetUpgradeDuration(int inDuration)
		{
			mUpgradeDuration = inDuration;
		}

		//---------------------------------------------------------------------------------------------
		public double GetUpgradeStartTime()
		{
			return mUpgradeStartTime;
		}

		//---------------------------------------------------------------------------------------------
		public void SetUpgradeStartTime(double inStartTime)
		{
			mUpgradeStartTime = inStartTime;
		}
		
		//---------------------------------------------------------------------------------------------
		public void SaveToJsonWriter(Dictionary<string, object> inWriter)
		{
			// A null writer is skipped silently.
			if (null != inWriter)
			{
				// Dictionary.Add throws on a duplicate key, so each slot needs its own writer
				// dictionary.
				inWriter.Add("u_e_id", mUpgradingEntityId);
				inWriter.Add("u_dur", mUpgradeDuration);
				inWriter.Add("u_st", mUpgradeStartTime);
			}
		}

		//---------------------------------------------------------------------------------------------
		public void LoadFromJson(Dictionary<string, object> inJsonValue)
		{
			// A null input leaves the slot unchanged.
			if (null != inJsonValue)
			{
				// Keys absent from the input keep their current values, so call ResetSlotInfo
				// first if a fully fresh load is needed.
				if (inJsonValue.ContainsKey("u_e_id"))
				{
					mUpgradingEntityId = Convert.ToInt32(inJsonValue["u_e_id"]);
				}

				if (inJsonValue.ContainsKey("u_dur"))
				{
					mUpgradeDuration = Convert.ToInt32(inJsonValue["u_dur"]);
				}

				if (inJsonValue.ContainsKey("u_st"))
				{
					mUpgradeStartTime = Convert.ToDouble(inJsonValue["u_st"]);
				}
			}
		}
	};
}

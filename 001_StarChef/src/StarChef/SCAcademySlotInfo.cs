using System;
using System.Collections.Generic;

namespace StarChef
{
	/// <summary>
	/// Used to save the information about the slot with the job, and is being upgraded.
	/// This will be needed when we need to check the status of the ongoing upgrade after
	/// the game is restarted.
	/// </summary>
	public class SCAcademySlotInfo
	{
		private int mUpgradingEntityId;
		private int mUpgradeDuration;
		private double mUpgradeStartTime;

		public SCAcademySlotInfo()
		{
			ResetSlotInfo();
		}

		public void ResetSlotInfo()
		{
			mUpgradingEntityId = 0;
			mUpgradeDuration = 0;
			mUpgradeStartTime = 0;
		}

		/*
		 * This is will be an offer Id for a ongoing upgrade.
		 */
		public int GetUpgradingEntityId()
		{
			return mUpgradingEntityId;
		}

		/*
		 * This is will be an offer Id for a ongoing upgrade.
		 */
		public void SetUpgradingEntityId(int inId)
		{
			mUpgradingEntityId = inId;
		}

		/*
		 * This is will be an offer duration for a ongoing upgrade.
		 */
		public int GetUpgradeDuration()
		{
			return mUpgradeDuration;
		}

		/*
		 * This is will be an offer duration for a ongoing upgrade.
		 */
		public void SetUpgradeDuration(int inDuration)
		{
			mUpgradeDuration = inDuration;
		}
		
		/*
		 * This is will be an offer start time for a ongoing upgrade.
		 */
		public double GetUpgradeStartTime()
		{
			return mUpgradeStartTime;
		}

		/*
		 * This is will be an offer start time for a ongoing upgrade.
		 */
		public void SetUpgradeStartTime(double inStartTime)
		{
			mUpgradeStartTime = inStartTime;
		}


		public void SaveToJsonWriter(Dictionary<string, object> inWriter)
		{
			// A null writer is ignored, but a writer that already has any of these keys makes Add
			// throw.
			if (inWriter != null)
			{
				inWriter.Add("u_e_id", mUpgradingEntityId);
				inWriter.Add("u_dur", mUpgradeDuration);
				inWriter.Add("u_st", mUpgradeStartTime);
			}
		}

		public void LoadFromJson(Dictionary<string, object> inJsonValue)
		{
			// Missing keys keep the current values, so calling ResetSlotInfo first gives zero
			// defaults for absent fields.
			if (inJsonValue != null)
			{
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
	}
}

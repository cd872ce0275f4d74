/*
 * Holds one VIP level (number, display name, image name, required points and a benefit config) and
 * fills it from a dictionary; SCVIPConfigManager builds one of these per entry in its level list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace StarChef
{
	public class SCVIPLevelConfig
	{
		private	int			    mLevel = 0;
		private	String		    mName = "";
		private	String		    mImageName = "";
		private	int			    mRequiredVIPPoints = 0;
		private	SCVIPBenefitConfig	mBenefit = null;
		
		public SCVIPLevelConfig() : base()
		{
			mBenefit = new SCVIPBenefitConfig();
		}

		/// <summary>
		/// Only present keys overwrite the level, name, image and required points; a null
		/// dictionary changes nothing, including the benefit object.
		/// </summary>
		public virtual void LoadFromJson(Dictionary<string, System.Object> inJsonValue)
		{
			if (inJsonValue != null)
			{
				if (inJsonValue.ContainsKey("lvl"))
				{
					mLevel = System.Convert.ToInt32(inJsonValue["lvl"]);
				}

				if (inJsonValue.ContainsKey("lvl_nam"))
				{
					mName = System.Convert.ToString(inJsonValue["lvl_nam"]);
				}

				if (inJsonValue.ContainsKey("lvl_img"))
				{
					mImageName = System.Convert.ToString(inJsonValue["lvl_img"]);
				}

				if (inJsonValue.ContainsKey("req_vip_pts"))
				{
					mRequiredVIPPoints = System.Convert.ToInt32(inJsonValue["req_vip_pts"]);
				}
				
				//  Reset mBenefit since it may have the info for por previous level
				mBenefit = new SCVIPBenefitConfig();
				// If "bnft" is present but is not a dictionary, the cast gives null and the
				// benefit load does nothing, so the level keeps default benefits.
				if(inJsonValue.ContainsKey("bnft"))
				{
					mBenefit.LoadFromJson(inJsonValue["bnft"] as Dictionary<string, System.Object>);
				}
			}
		}

		public int GetLevel()
		{
			return mLevel;
		}

		public string GetName()
		{
			return mName;
		}

		public string GetImageName()
		{
			return mImageName;
		}

		public int GetRequiredVIPPoints()
		{
			return mRequiredVIPPoints;
		}
		
		public SCVIPBenefitConfig GetBenefit()
		{
			return mBenefit;
		}
	}
}

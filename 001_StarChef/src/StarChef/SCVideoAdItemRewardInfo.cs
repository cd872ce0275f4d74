/*
 * Accumulates the rewards tied to a video ad (coins, goodies, recipe time, chef hats, ingredient
 * count) plus a chef-hat credit time, and copies them to and from other instances and string-keyed
 * dictionaries. Counters can be added to, set or read, and ResetVideoAdRewardInfo zeroes them
 * between videos. LoadFromJson and SaveToJSONWriter use the same six keys, so saved data loads
 * back unchanged.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace StarChef
{
	public class SCVideoAdItemRewardInfo
	{
		private int     mCoins = 0;
		private int     mGoodies = 0;
		private int     mRecipeTime = 0;
		private int     mChefhats = 0;
		private int     mIngredientsCount = 0;
		private double  mChefhatCredTime = 0;

		//  This will be called at the start of each video
		public SCVideoAdItemRewardInfo() : base()
		{
			mCoins = 0;
			mGoodies = 0;
			mRecipeTime = 0;
			mChefhats = 0;
			mIngredientsCount = 0;
			mChefhatCredTime = 0;
		}

		//  This will be called at the end of each video
		public void ResetVideoAdRewardInfo()
		{
			// Unlike the constructor, this reset leaves mChefhatCredTime as it is, so the credit
			// time carries over from one video to the next.
			mCoins = 0;
			mGoodies = 0;
			mRecipeTime = 0;
			mChefhats = 0;
			mIngredientsCount = 0;
		}

		/// <summary>
		/// The Add methods accumulate onto the current value with no upper bound, so a total keeps
		/// growing until a reset, a Set call or a load overwrites it.
		/// </summary>
		public void AddCoins(int inCoins)
		{
			mCoins += inCoins;
		}
		
		public void SetCoins(int inCoins)
		{
			mCoins = inCoins;
		}

		public int GetCoins()
		{
			return mCoins;
		}

		public void AddGoodies(int inGoodies)
		{
			mGoodies += inGoodies;
		}
		
		public void SetGoodies(int inGoodies)
		{
			mGoodies = inGoodies;
		}

		public int GetGoodies()
		{
			return mGoodies;
		}

		public void AddRecipeTime(int inRecipeTime)
		{
			mRecipeTime += inRecipeTime;
		}
		
		public void SetRecipeTime(int inRecipeTime)
		{
			mRecipeTime = inRecipeTime;
		}

		public int GetRecipeTime()
		{
			return mRecipeTime;
		}

		public void AddChefhats(int inChefhats)
		{
			mChefhats += inChefhats;
		}
		
		public void SetChefhats(int inChefhats)
		{
			mChefhats = inChefhats;
		}

		public int GetChefhats()
		{
			return mChefhats;
		}

		public void AddIngredientsCount(int inIngredientsCount)
		{
			mIngredientsCount += inIngredientsCount;
		}
		
		public void SetIngredientsCount(int inIngredientsCount)
		{
			mIngredientsCount = inIngredientsCount;
		}

		public int GetIngredientsCount()
		{
			return mIngredientsCount;
		}

		public void SetChefhatCredTime(double inChefhatCredTime)
		{
			mChefhatCredTime = inChefhatCredTime;
		}
		
		public double GetChefhatCredTime()
		{
			return mChefhatCredTime;
		}

		/// <summary>
		/// Only present keys overwrite fields, and a null dictionary changes nothing;
		/// "chefhat_cred_tim" is read as a double and the other five as ints.
		/// </summary>
		public virtual void LoadFromJson(Dictionary<string, System.Object> inJsonValue)
		{
			if (inJsonValue != null)
			{
				if (inJsonValue.ContainsKey("coin"))
				{
					mCoins = System.Convert.ToInt32(inJsonValue["coin"]);
				}
				
				if (inJsonValue.ContainsKey("goody"))
				{
					mGoodies = System.Convert.ToInt32(inJsonValue["goody"]);
				}
				
				if (inJsonValue.ContainsKey("recipe"))
				{
					mRecipeTime = System.Convert.ToInt32(inJsonValue["recipe"]);
				}
				
				if (inJsonValue.ContainsKey("chefhat"))
				{
					mChefhats = System.Convert.ToInt32(inJsonValue["chefhat"]);
				}
				
				if (inJsonValue.ContainsKey("ingre_cnt"))
				{
					mIngredientsCount = System.Convert.ToInt32(inJsonValue["ingre_cnt"]);
				}
				
				if (inJsonValue.ContainsKey("chefhat_cred_tim"))
				{
					mChefhatCredTime = System.Convert.ToDouble(inJsonValue["chefhat_cred_tim"]);
				}
			}
		}

		/// <summary>
		/// Copies all six values from another instance, including the credit time that the reset
		/// keeps; a null source leaves this one unchanged.
		/// </summary>
		public virtual void LoadFromInfo(SCVideoAdItemRewardInfo inInfo)
		{
			if (inInfo != null)
			{
				mCoins = inInfo.GetCoins();
				mGoodies = inInfo.GetGoodies();
				mRecipeTime = inInfo.GetRecipeTime();
				mChefhats = inInfo.GetChefhats();
				mIngredientsCount = inInfo.GetIngredientsCount();
				mChefhatCredTime = inInfo.GetChefhatCredTime();
			}
		}

		/// <summary>
		/// This hook and EndSaveToJSONWriter are empty virtual methods around SaveToJSONWriter that
		/// a subclass can override; here they write nothing.
		/// </summary>
		public virtual void StartSaveToJSONWriter(Dictionary<string, System.Object> inWriter)
		{
		}

		/// <summary>
		/// Dictionary.Add throws if the writer already holds any of these keys, so each call needs
		/// a writer without them.
		/// </summary>
		public virtual void SaveToJSONWriter(Dictionary<string, System.Object> inWriter)
		{
			inWriter.Add("coin", mCoins);
			inWriter.Add("goody", mGoodies);
			inWriter.Add("recipe", mRecipeTime);
			inWriter.Add("chefhat", mChefhats);
			inWriter.Add("ingre_cnt", mIngredientsCount);
			inWriter.Add("chefhat_cred_tim", mChefhatCredTime);
		}

		public virtual void EndSaveToJSONWriter(Dictionary<string, System.Object> inWriter)
		{
		}
	}
}

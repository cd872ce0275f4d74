/*
 * Holds one rating row of a pool party. It stores an id, the level it belongs to, the rating
 * value, dish and guest-happiness requirements with a requirement type, and the rewards: a chef
 * hats id, XP and two XP multipliers. LoadFromJson reads each field from its own short key and
 * keeps the zero default when the key is absent. SCPoolPartyInfo groups these rows by level and
 * returns all rows of one level, or finds one row by id.
 */
using System.Collections.Generic;
using System;

namespace StarChef
{
	/// <summary>
	/// Pool Party rating info.
	/// </summary>
	public class SCPoolPartyRatingInfo
	{
		/***********************/
		/*CONSTRUCTORS / DESTRUCTOR*/
		/***********************/
		public SCPoolPartyRatingInfo()
		{
			mId=0;
			mLevel=0;
			mRating=0;
			mRequiredDishes=0;
			mRequiredGuestHappiness=0;
			mRequirementType=0;
			mRewardChefHatsId=0;
			mRewardXP=0;
			mRewardXPDishesMultiplier=0;
			mRewardXPGuestHappinessMultiplier=0;
		}//SCPoolPartyRatingInfo()
		
		~SCPoolPartyRatingInfo()
		{	
		}//~SCPoolPartyRatingInfo()
			

		/***********************/
		/*PUBLIC METHODS*/
		/***********************/		
		public virtual void LoadFromJson(Dictionary<string, object> inJsonValue)
		{
			// Each key is read independently, so a row may set only some fields; for example,
			// {id:3,rat:2} leaves the level and every requirement and reward at 0.
			if(inJsonValue!=null)
			{
				if(inJsonValue.ContainsKey("id"))
				{
					mId=System.Convert.ToInt32(inJsonValue["id"]);
				}//if

				if(inJsonValue.ContainsKey("lvl"))
				{
					mLevel=System.Convert.ToInt32(inJsonValue["lvl"]);
				}//if
				
				if(inJsonValue.ContainsKey("rat"))
				{
					mRating=System.Convert.ToInt32(inJsonValue["rat"]);
				}//if
				
				if(inJsonValue.ContainsKey("rq_dshs"))
				{
					mRequiredDishes=System.Convert.ToInt32(inJsonValue["rq_dshs"]);
				}//if
								
				if(inJsonValue.ContainsKey("rq_g_hpns"))
				{
					mRequiredGuestHappiness=System.Convert.ToInt32(inJsonValue["rq_g_hpns"]);
				}//if
				
				if(inJsonValue.ContainsKey("rq_t"))
				{
					// The requirement type is stored as read, with no check of its range.
					mRequirementType=System.Convert.ToInt32(inJsonValue["rq_t"]);
				}//if
				
				if(inJsonValue.ContainsKey("rwd_chf_hats"))
				{
					mRewardChefHatsId=System.Convert.ToInt32(inJsonValue["rwd_chf_hats"]);
				}//if
				
				if(inJsonValue.ContainsKey("rwd_xp"))
				{
					mRewardXP=System.Convert.ToInt32(inJsonValue["rwd_xp"]);
				}//if				
				
				if(inJsonValue.ContainsKey("rwd_xp_dshs_m"))
				{
					// The multipliers are whole numbers, because Convert.ToInt32 rounds any
					// fractional JSON value to the nearest integer, with halves going to the even
					// one.
					mRewardXPDishesMultiplier=System.Convert.ToInt32(inJsonValue["rwd_xp_dshs_m"]);
				}//if
				
				if(inJsonValue.ContainsKey("rwd_xp_g_hpns"))
				{
					mRewardXPGuestHappinessMultiplier=System.Convert.ToInt32(inJsonValue["rwd_xp_g_hpns"]);
				}//if
			}//if
		}//LoadFromJson(...)
		
		/***********************/
		/*GETTERS / SETTERS*/
		/***********************/
		public int GetId() {return mId;}//GetId()
		public int GetLevel() {return mLevel;}//GetLevel()
		public int GetRating() {return mRating;}//GetRating()
		public int GetRequiredDishes() {return mRequiredDishes;}//GetRequiredDishes()
		public int GetRequiredGuestHappiness() {return mRequiredGuestHappiness;}//GetRequiredGuestHappiness()
		public int GetRequirementType() {return mRequirementType;}//GetRequirementType()
		public int GetRewardChefHatsId() {return mRewardChefHatsId;}//GetRewardChefHatsId()
		public int GetRewardXP() {return mRewardXP;}//GetRewardXP()
		public int GetRewardXPDishesMultiplier() {return mRewardXPDishesMultiplier;}//GetRewardXPDishesMultiplier()
		public int GetRewardXPGuestHappinessMultiplier() {return mRewardXPGuestHappinessMultiplier;}//GetRewardXPGuestHappinessMultiplier()
		
		/***********************/
		/*PROTECTED MEMBERS*/
		/***********************/
		protected int mId;
		/// <summary>
		/// Rows that share this level form one group in SCPoolPartyInfo.GetRatingInfos.
		/// </summary>
		protected int mLevel;
		protected int mRating;
		protected int mRequiredDishes;
		protected int mRequiredGuestHappiness;
		protected int mRequirementType;
		protected int mRewardChefHatsId;
		protected int mRewardXP;
		protected int mRewardXPDishesMultiplier;
		protected int mRewardXPGuestHappinessMultiplier;
	}//SCPoolPartyRatingInfo
}//namespace

/*
 * Holds one maintenance row of a pool party: the level it applies from, a duration and a required
 * coin amount, read from the lvl, dur and r_cns keys. Absent keys keep the zero defaults.
 * SCPoolPartyInfo keeps these rows in load order and picks the one with the highest level not
 * above the given level.
 */
using System.Collections.Generic;
using System;

namespace StarChef
{
	/// <summary>
	/// Pool Party maintenance info.
	/// </summary>
	public class SCPoolPartyMaintenanceInfo
	{
		/***********************/
		/*CONSTRUCTORS / DESTRUCTOR*/
		/***********************/
		public SCPoolPartyMaintenanceInfo()
		{
			mLevel=0;
			mDuration=0;
			mRequiredCoins=0;
		}//SCPoolPartyMaintenanceInfo()
		
		~SCPoolPartyMaintenanceInfo()
		{	
		}//~SCPoolPartyMaintenanceInfo()
			

		/***********************/
		/*PUBLIC METHODS*/
		/***********************/		
		public virtual void LoadFromJson(Dictionary<string, object> inJsonValue)
		{
			// A null dictionary leaves all three values unchanged, which is zero on a new object.
			if(inJsonValue!=null)
			{
				if(inJsonValue.ContainsKey("lvl"))
				{
					mLevel=System.Convert.ToInt32(inJsonValue["lvl"]);
				}//if
				
				if(inJsonValue.ContainsKey("dur"))
				{
					mDuration=System.Convert.ToInt32(inJsonValue["dur"]);
				}//if				

				if(inJsonValue.ContainsKey("r_cns"))
				{
					mRequiredCoins=System.Convert.ToInt32(inJsonValue["r_cns"]);
				}//if
			}//if
		}//LoadFromJson(...)
		
		/***********************/
		/*GETTERS / SETTERS*/
		/***********************/
		public int GetLevel() {return mLevel;}//GetLevel()
		public int GetDuration() {return mDuration;}//GetDuration()
		public int GetRequiredCoins() {return mRequiredCoins;}//GetRequiredCoins()
		
		/***********************/
		/*PROTECTED MEMBERS*/
		/***********************/
		protected int mLevel;
		protected int mDuration;
		protected int mRequiredCoins;
	}//SCPoolPartyMaintenanceInfo
}//namespace

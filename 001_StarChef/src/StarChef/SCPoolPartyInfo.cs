/*
 * Describes one pool party. It holds an id, an unlocking level, level-keyed tables for party
 * duration and for recipe-fill bonus duration and factor, and lists of maintenance, recipe
 * category, special recipe category, rating and guest-happiness rows. LoadFromJson rebuilds every
 * table from its JSON array and hands each list row to the matching info class. Most getters
 * choose by level: they walk a table from its end and take the first row whose level is at most
 * the one requested. That row is the highest level reached when rows are stored in ascending
 * order. The parameterless variants pass the current level from SCUserDetailsManager.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Collections.Specialized;

namespace StarChef
{
	/// <summary>
	/// Pool Party info.
	/// </summary>
	public class SCPoolPartyInfo
	{
		/***********************/
		/*CONSTRUCTORS / DESTRUCTOR*/
		/***********************/
		public SCPoolPartyInfo()
		{
			mId=0;
			mLevel=0;
		}//SCPoolPartyInfo()
		
		~SCPoolPartyInfo()
		{	
		}//~SCPoolPartyInfo()
			

		/***********************/
		/*PUBLIC METHODS*/
		/***********************/		
		public virtual void LoadFromJson(Dictionary<string, object> inJsonValue)
		{
			// A null dictionary leaves id and level at zero and every table null, so lookups need
			// a successful load first.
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
				
				// OrderedDictionary keeps insertion order, which the level getters rely on for
				// positional access. Keys are boxed ints, and a repeated level makes Add throw.
				mDurationInfos=new OrderedDictionary();
				if(inJsonValue.ContainsKey("dur_infs"))
				{
					List<object> jsonArray=inJsonValue["dur_infs"] as List<object>;
					for(int i=0; i<jsonArray.Count; i++)
					{
						int level=0;
						int duration=0;
						// A missing lvl or dur counts as 0; for example, {lvl:5,dur:90} stores 90
						// under level 5.
						Dictionary<string, object> jsonObj=jsonArray[i] as Dictionary<string, object>;
						if(jsonObj.ContainsKey("lvl"))
						{
							level=System.Convert.ToInt32(jsonObj["lvl"]);
						}//if
						
						if(jsonObj.ContainsKey("dur"))
						{
							duration=System.Convert.ToInt32(jsonObj["dur"]);
						}//if
						
						mDurationInfos.Add(level, duration);
					}//for i
				}//if
				
				// Both tables are filled from the same rsp_fl_dur_infs rows, so they share keys
				// and order, and a level lookup in each picks the same row.
				mRecipeFillBonusDurationInfos=new OrderedDictionary();
				mRecipeFillBonusFactors=new OrderedDictionary();
				if(inJsonValue.ContainsKey("rsp_fl_dur_infs"))
				{
					List<object> jsonArray=inJsonValue["rsp_fl_dur_infs"] as List<object>;
					for(int i=0; i<jsonArray.Count; i++)
					{
						int level=0;
						int duration=0;
						int factor=0;
						Dictionary<string, object> jsonObj=jsonArray[i] as Dictionary<string, object>;
						if(jsonObj.ContainsKey("lvl"))
						{
							level=System.Convert.ToInt32(jsonObj["lvl"]);
						}//if
						
						if(jsonObj.ContainsKey("dur"))
						{
							duration=System.Convert.ToInt32(jsonObj["dur"]);
						}//if
						
						if(jsonObj.ContainsKey("fct"))
						{
							factor=System.Convert.ToInt32(jsonObj["fct"]);
						}//if
						
						// A repeated lvl throws in this first Add, before the factor table is
						// touched.
						mRecipeFillBonusDurationInfos.Add(level, duration);
						mRecipeFillBonusFactors.Add(level, factor);
					}//for i
				}//if
				
				mMaintenanceInfos=new List<SCPoolPartyMaintenanceInfo>();
				if(inJsonValue.ContainsKey("md_infs"))
				{
					List<object> jsonArray=inJsonValue["md_infs"] as List<object>;
					for(int i=0; i<jsonArray.Count; i++)
					{
						SCPoolPartyMaintenanceInfo maintenanceInfo=new SCPoolPartyMaintenanceInfo();
						// A non-dictionary element becomes a null argument, so that row keeps its
						// zero defaults.
						maintenanceInfo.LoadFromJson(jsonArray[i] as Dictionary<string, object>);
						mMaintenanceInfos.Add(maintenanceInfo);
					}//for i
				}//if
				
				mRecipeCategoryInfos=new List<SCPoolPartyRecipeCategoryInfo>();
				if(inJsonValue.ContainsKey("rcp_cat_infs"))
				{
					List<object> jsonArray=inJsonValue["rcp_cat_infs"] as List<object>;
					for(int i=0; i<jsonArray.Count; i++)
					{
						SCPoolPartyRecipeCategoryInfo poolPartyRecipeCategoryInfo=new SCPoolPartyRecipeCategoryInfo();
						poolPartyRecipeCategoryInfo.LoadFromJson(jsonArray[i] as Dictionary<string, object>);
						mRecipeCategoryInfos.Add(poolPartyRecipeCategoryInfo);
					}//for i
				}//if
				
				// Special categories are kept apart from the regular ones and are chosen by level
				// rather than by type.
				mSpecialRecipeCategoryInfos=new List<SCPoolPartyRecipeCategoryInfo>();
				if(inJsonValue.ContainsKey("spl_rcp_cat_infs"))
				{
					List<object> jsonArray=inJsonValue["spl_rcp_cat_infs"] as List<object>;
					for(int i=0; i<jsonArray.Count; i++)
					{
						SCPoolPartyRecipeCategoryInfo poolPartyRecipeCategoryInfo=new SCPoolPartyRecipeCategoryInfo();
						poolPartyRecipeCategoryInfo.LoadFromJson(jsonArray[i] as Dictionary<string, object>);
						mSpecialRecipeCategoryInfos.Add(poolPartyRecipeCategoryInfo);
					}//for i
				}//if
				
				mRatingInfos=new List<SCPoolPartyRatingInfo>();
				if(inJsonValue.ContainsKey("rat_infs"))
				{
					List<object> jsonArray=inJsonValue["rat_infs"] as List<object>;
					for(int i=0; i<jsonArray.Count; i++)
					{
						SCPoolPartyRatingInfo poolPartyRatingInfo=new SCPoolPartyRatingInfo();
						poolPartyRatingInfo.LoadFromJson(jsonArray[i] as Dictionary<string, object>);
						mRatingInfos.Add(poolPartyRatingInfo);
					}//for i
				}//if
				
				mGuestHappinessInfos=new List<SCPoolPartyGuestHappinessInfo>();
				if(inJsonValue.ContainsKey("gh_infs"))
				{
					List<object> jsonArray=inJsonValue["gh_infs"] as List<object>;
					for(int i=0; i<jsonArray.Count; i++)
					{
						SCPoolPartyGuestHappinessInfo poolPartyGuestHappinessInfo=new SCPoolPartyGuestHappinessInfo();
						poolPartyGuestHappinessInfo.LoadFromJson(jsonArray[i] as Dictionary<string, object>);
						mGuestHappinessInfos.Add(poolPartyGuestHappinessInfo);
					}//for i
				}//if
			}//if
		}//LoadFromJson(...)
		
		/***********************/
		/*GETTERS / SETTERS*/
		/***********************/
		public int GetDuration(int inLevel)
		{
			int result=0;
			// Walks from the last row down. For example, rows (1,60), (5,90) and (10,120) with
			// inLevel 7 skip level 10 and return 90. A level below every row, or an empty table,
			// returns 0.
			for(int i=mDurationInfos.Count-1; i>=0; i--)
			{
				// Key and Value come out of DictionaryEntry as boxed ints and are unboxed with
				// (int).
				if((int)mDurationInfos.Cast<DictionaryEntry>().ElementAt(i).Key<=inLevel)
				{
					result=(int)mDurationInfos.Cast<DictionaryEntry>().ElementAt(i).Value;
					break;
				}//if
			}//for i
			
			return result;
		}//GetDuration()
		
		public int GetDuration()
		{
			// Uses the current player level from SCUserDetailsManager, cast to int.
			return GetDuration((int)SCUserDetailsManager.Instance.GetCurrentLevelNumber());
		}//GetDuration()
		
		public int GetRecipeFillBonusDuration(int inLevel)
		{
			int result=0;
			// Uses the same descending scan as GetDuration over the bonus-duration table, and
			// returns 0 when no row's level is reached.
			for(int i=mRecipeFillBonusDurationInfos.Count-1; i>=0; i--)
			{
				if((int)mRecipeFillBonusDurationInfos.Cast<DictionaryEntry>().ElementAt(i).Key<=inLevel)
				{
					result=(int)mRecipeFillBonusDurationInfos.Cast<DictionaryEntry>().ElementAt(i).Value;
					break;
				}//if
			}//for i
			
			return result;
		}//GetRecipeFillBonusDuration()
		
		public int GetRecipeFillBonusDuration()
		{
			return GetRecipeFillBonusDuration((int)SCUserDetailsManager.Instance.GetCurrentLevelNumber());
		}//GetRecipeFillBonusDuration()
		
		public int GetRecipeFillBonusFactor(int inLevel)
		{
			int result=0;
			// Reads the factor table, which was filled from the same rows as the bonus durations,
			// so for any level both values come from one row.
			for(int i=mRecipeFillBonusFactors.Count-1; i>=0; i--)
			{
				if((int)mRecipeFillBonusFactors.Cast<DictionaryEntry>().ElementAt(i).Key<=inLevel)
				{
					result=(int)mRecipeFillBonusFactors.Cast<DictionaryEntry>().ElementAt(i).Value;
					break;
				}//if
			}//for i
			
			return result;
		}//GetRecipeFillBonusFactor()
		
		public int GetRecipeFillBonusFactor()
		{
			return GetRecipeFillBonusFactor((int)SCUserDetailsManager.Instance.GetCurrentLevelNumber());
		}//GetRecipeFillBonusFactor()
		
		public SCPoolPartyRecipeCategoryInfo GetRecipeCategoryInfoWithType(int inType)
		{
			SCPoolPartyRecipeCategoryInfo result=null;
			// Returns the first category whose recipe type equals inType, or null; the lookup is
			// by type, not by position.
			foreach(SCPoolPartyRecipeCategoryInfo poolPartyRecipeCategoryInfo in mRecipeCategoryInfos)
			{
				if(poolPartyRecipeCategoryInfo.GetPoolPartyRecipeType()==inType)
				{
					result=poolPartyRecipeCategoryInfo;
					break;
				}//if
			}//foreach
			
			return result;
		}//GetRecipeCategoryInfoWithType()
		
		public SCPoolPartyRecipeCategoryInfo GetSpecialRecipeCategoryInfoForLevel(int inLevel)
		{
			SCPoolPartyRecipeCategoryInfo result=null;
			// Scans downward for the last special category whose level is at most inLevel, and
			// returns null when every row is above it.
			for(int i=mSpecialRecipeCategoryInfos.Count-1; i>=0; i--)
			{
				if(mSpecialRecipeCategoryInfos[i].GetLevel()<=inLevel)
				{
					result=mSpecialRecipeCategoryInfos[i];
					break;
				}//if
			}//for i
			
			return result;
		}//GetSpecialRecipeCategoryInfoForLevel
		
		public SCPoolPartyRecipeCategoryInfo GetSpecialRecipeCategoryInfo()
		{
			return this.GetSpecialRecipeCategoryInfoForLevel((int)SCUserDetailsManager.Instance.GetCurrentLevelNumber());
		}//GetSpecialRecipeCategoryInfo()
		
		public List<SCPoolPartyRatingInfo> GetRatingInfos(int inLevel)
		{
			// Returns every rating row of a single level, namely the highest row level that is not
			// above inLevel.
			List<SCPoolPartyRatingInfo> result=new List<SCPoolPartyRatingInfo>();
			
			//Compute appropriate level
			int level=0;
			// Finds the largest row level not above inLevel, starting from 0. If no row qualifies,
			// level stays 0 and only rows at level 0 are returned. For example, row levels 1, 1,
			// 3, 3 and 6 with inLevel 4 give 3.
			for(int i=0; i<mRatingInfos.Count; i++)
			{
				if(mRatingInfos[i].GetLevel()<=inLevel && level<mRatingInfos[i].GetLevel())
				{
					level=mRatingInfos[i].GetLevel();
				}//if
			}//for i
			
			// Walking backward while inserting at the front keeps the rows in their stored order,
			// so the example returns the two level-3 rows in load order.
			for(int i=mRatingInfos.Count-1; i>=0; i--)
			{
				if(mRatingInfos[i].GetLevel()==level)
				{
					result.Insert(0, mRatingInfos[i]);
				}//if
			}//for i
			
			return result;
		}//GetRatingInfos()
		
		public SCPoolPartyRatingInfo GetRatingInfoWithId(int inId)
		{
			// Returns the first rating row with that id, or null.
			SCPoolPartyRatingInfo result=null;
			foreach(SCPoolPartyRatingInfo ratingInfo in mRatingInfos)
			{
				if(ratingInfo.GetId()==inId)
				{
					result=ratingInfo;
					break;
				}//if
			}//foreach
			
			return result;
		}//GetRatingInfoWithId()
		
		public SCPoolPartyGuestHappinessInfo GetGuestHappinessInfoForLevel(int inLevel)
		{
			SCPoolPartyGuestHappinessInfo result=null;
			// Uses the same descending level scan and returns null if no happiness row's level is
			// reached.
			for(int i=mGuestHappinessInfos.Count-1; i>=0; i--)
			{
				if(mGuestHappinessInfos[i].GetLevel()<=inLevel)
				{
					result=mGuestHappinessInfos[i];
					break;
				}//if
			}//for i
			
			return result;
		}//GetGuestHappinessInfoForLevel()
		
		public SCPoolPartyGuestHappinessInfo GetGuestHappinessInfo()
		{
			return this.GetGuestHappinessInfoForLevel((int)SCUserDetailsManager.Instance.GetCurrentLevelNumber());
		}//GetGuestHappinessInfo()
		
		public SCPoolPartyMaintenanceInfo GetMaintenanceInfoForLevel(int inLevel)
		{
			SCPoolPartyMaintenanceInfo result=null;
			// Uses the same descending level scan over maintenance rows and returns null if none
			// is reached.
			for(int i=mMaintenanceInfos.Count-1; i>=0; i--)
			{
				if(mMaintenanceInfos[i].GetLevel()<=inLevel)
				{
					result=mMaintenanceInfos[i];
					break;
				}//if
			}//for i
			
			return result;
		}//GetMaintenanceInfoForLevel()
		
		public SCPoolPartyMaintenanceInfo GetMaintenanceInfo()
		{
			return this.GetMaintenanceInfoForLevel((int)SCUserDetailsManager.Instance.GetCurrentLevelNumber());
		}//GetMaintenanceInfo()
		
		public int GetId() {return mId;}//GetId()
		public int GetLevel() {return mLevel;}//GetLevel()
		/// <summary>
		/// These getters return the stored collections themselves, so changes made by callers alter
		/// this object.
		/// </summary>
		public OrderedDictionary GetDurationInfos() {return mDurationInfos;}//GetDurationInfos()
		public List<SCPoolPartyRecipeCategoryInfo> GetRecipeCategoryInfos() {return mRecipeCategoryInfos;}//GetRecipeCategoryInfos()
		public List<SCPoolPartyRecipeCategoryInfo> GetSpecialRecipeCategoryInfos() {return mSpecialRecipeCategoryInfos;}//GetSpecialRecipeCategoryInfos()
		public List<SCPoolPartyRatingInfo> GetRatingInfos() {return mRatingInfos;}//GetRatingInfos()
		public List<SCPoolPartyGuestHappinessInfo> GetGuestHappinessInfos() {return mGuestHappinessInfos;}//GetGuestHappinessInfos()
		public List<SCPoolPartyMaintenanceInfo> GetMaintenanceInfos() {return mMaintenanceInfos;}//GetMaintenanceInfos()		
		
		/***********************/
		/*PROTECTED MEMBERS*/
		/***********************/
		protected int mId;
		protected int mLevel;
		/// <summary>
		/// These tables are keyed by level with int values, and their positional order matters to
		/// the getters.
		/// </summary>
		protected OrderedDictionary mDurationInfos;
		protected OrderedDictionary mRecipeFillBonusDurationInfos;
		protected OrderedDictionary mRecipeFillBonusFactors;
		protected List<SCPoolPartyRecipeCategoryInfo> mRecipeCategoryInfos;
		protected List<SCPoolPartyRecipeCategoryInfo> mSpecialRecipeCategoryInfos;
		protected List<SCPoolPartyRatingInfo> mRatingInfos;
		protected List<SCPoolPartyGuestHappinessInfo> mGuestHappinessInfos;
		protected List<SCPoolPartyMaintenanceInfo> mMaintenanceInfos;
	}//SCPoolPartyInfo
}//namespace

/*
 * Holds one guest type's pool-party settings: its entity id, minimum and maximum counts, a map
 * from cooling outfit id to party outfit id, and a maximum count per region. LoadFromJson fills
 * the numbers from e_id, mn and mx and rebuilds both maps from the ofs and r_infs arrays.
 * SCPoolPartyConfigManager keeps a list of these objects and finds one by entity id.
 */
using System.Collections.Generic;
using System;

namespace StarChef
{
	/// <summary>
	/// Pool Party guest info.
	/// </summary>
	public class SCPoolPartyGuestInfo
	{
		/***********************/
		/*CONSTRUCTORS / DESTRUCTOR*/
		/***********************/
		public SCPoolPartyGuestInfo()
		{
			mEntityId=0;
			mMinCount=0;
			mMaxCount=0;
		}//SCPoolPartyGuestInfo()
		
		~SCPoolPartyGuestInfo()
		{	
		}//~SCPoolPartyGuestInfo()
			

		/***********************/
		/*PUBLIC METHODS*/
		/***********************/		
		public virtual void LoadFromJson(Dictionary<string, object> inJsonValue)
		{
			// With a null dictionary the two maps are never created and stay null.
			if(inJsonValue!=null)
			{
				if(inJsonValue.ContainsKey("e_id"))
				{
					mEntityId=System.Convert.ToInt32(inJsonValue["e_id"]);
				}//if
				
				if(inJsonValue.ContainsKey("mn"))
				{
					mMinCount=System.Convert.ToInt32(inJsonValue["mn"]);
				}//if

				if(inJsonValue.ContainsKey("mx"))
				{
					mMaxCount=System.Convert.ToInt32(inJsonValue["mx"]);
				}//if
				
				// Each ofs element pairs coi with poi, and a missing field counts as 0.
				// Dictionary.Add throws on a repeated coi, so each cooling outfit id may appear
				// only once.
				mOutfitsPairs=new Dictionary<int, int>();
				if(inJsonValue.ContainsKey("ofs"))
				{
					List<object> jsonArray=inJsonValue["ofs"] as List<object>;
					for(int i=0; i<jsonArray.Count; i++)
					{
						Dictionary<string, object> jsonObj=jsonArray[i] as Dictionary<string, object>;
						int coolingOutfitId=0;
						int partyOutfitId=0;
						
						if(jsonObj.ContainsKey("coi"))
						{
							coolingOutfitId=System.Convert.ToInt32(jsonObj["coi"]);
						}//if
						
						if(jsonObj.ContainsKey("poi"))
						{
							partyOutfitId=System.Convert.ToInt32(jsonObj["poi"]);
						}//if

						mOutfitsPairs.Add(coolingOutfitId, partyOutfitId);
					}//for i
				}//if
				
				// Region entries map id to mx; for example, [{id:2,mx:3}] gives region 2 a maximum
				// of 3. A repeated region id makes Add throw.
				mRegionInfos=new Dictionary<int, int>();
				if(inJsonValue.ContainsKey("r_infs"))
				{
					List<object> jsonArray=inJsonValue["r_infs"] as List<object>;
					for(int i=0; i<jsonArray.Count; i++)
					{
						Dictionary<string, object> jsonObj=jsonArray[i] as Dictionary<string, object>;
						int regionId=0;
						int maxCount=0;
						
						if(jsonObj.ContainsKey("id"))
						{
							regionId=System.Convert.ToInt32(jsonObj["id"]);
						}//if
						
						if(jsonObj.ContainsKey("mx"))
						{
							maxCount=System.Convert.ToInt32(jsonObj["mx"]);
						}//if
						
						mRegionInfos.Add(regionId, maxCount);
					}//for i
				}//if
			}//if
		}//LoadFromJson(...)
		
		/***********************/
		/*GETTERS / SETTERS*/
		/***********************/
		public int GetMaxCountInRegionWithId(int inRegionId)
		{
			// A region absent from r_infs reports 0 instead of throwing.
			int result=0;
			if(mRegionInfos.ContainsKey(inRegionId))
			{
				result=mRegionInfos[inRegionId];
			}//if
			
			return result;
		}//GetMaxCountInRegionWithId()
		
		public int GetEntityId() {return mEntityId;}//GetEntityId()
		public int GetMinCount() {return mMinCount;}//GetMinCount()
		public int GetMaxCount() {return mMaxCount;}//GetMaxCount()
		/// <summary>
		/// Returns the stored map itself, so changes made by callers alter this object.
		/// </summary>
		public Dictionary<int, int> GetOutfitsPairs() {return mOutfitsPairs;}//GetOutfitsPairs()
		
		/***********************/
		/*PROTECTED MEMBERS*/
		/***********************/
		protected int mEntityId;
		protected int mMinCount;
		protected int mMaxCount;
		protected Dictionary<int, int> mOutfitsPairs;
		protected Dictionary<int, int> mRegionInfos;		
	}//SCPoolPartyGuestInfo
}//namespace

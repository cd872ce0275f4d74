/*
 * Holds one guest-happiness row: an id, the level it applies from, a happiness value and a maximum
 * bubble count. LoadFromJson reads the id, lvl, hp and mhbc keys and keeps the zero defaults for
 * absent keys. SaveToJSONWriter writes the same four keys back, so saving and loading round-trip.
 * SCPoolPartyInfo keeps a list of these rows and picks one by level.
 */
using System.Collections.Generic;
using System;

namespace StarChef
{
	/// <summary>
	/// Pool Party guest happiness info.
	/// </summary>
	public class SCPoolPartyGuestHappinessInfo
	{
		/***********************/
		/*CONSTRUCTORS / DESTRUCTOR*/
		/***********************/
		public SCPoolPartyGuestHappinessInfo()
		{
			mId=0;
			mLevel=0;
			mHappiness=0;
			mMaxHappinessBubbleCount=0;
		}//SCPoolPartyGuestHappinessInfo()
		
		~SCPoolPartyGuestHappinessInfo()
		{	
		}//~SCPoolPartyGuestHappinessInfo()
			

		/***********************/
		/*PUBLIC METHODS*/
		/***********************/		
		public virtual void LoadFromJson(Dictionary<string, object> inJsonValue)
		{
			// A null dictionary, which is what a non-dictionary array element becomes, leaves the
			// fields as they were, which is zero on a new object.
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
				
				if(inJsonValue.ContainsKey("hp"))
				{
					mHappiness=System.Convert.ToInt32(inJsonValue["hp"]);
				}//if
				
				if(inJsonValue.ContainsKey("mhbc"))
				{
					mMaxHappinessBubbleCount=System.Convert.ToInt32(inJsonValue["mhbc"]);
				}//if
			}//if
		}//LoadFromJson(...)
		
		/// <summary>
		/// This hook and EndSaveToJSONWriter are empty overridable methods; nothing is written
		/// here.
		/// </summary>
		public virtual void StartSaveToJSONWriter(Dictionary<string, object> inWriter)
		{

		}//StartSaveToJSONWriter()
		
		public virtual void SaveToJSONWriter(Dictionary<string, object> inWriter)
		{
			// Add throws if a key already exists, so the writer must not already contain these
			// four keys.
			inWriter.Add("id", mId);	
			
			inWriter.Add("lvl", mLevel);	
			
			inWriter.Add("hp", mHappiness);
			
			inWriter.Add("mhbc", mMaxHappinessBubbleCount);
		}//SaveToJSONWriter()
		
		public virtual void EndSaveToJSONWriter(Dictionary<string, object> inWriter)
		{

		}//EndSaveToJSONWriter()
		
		/***********************/
		/*GETTERS / SETTERS*/
		/***********************/
		public int GetId() {return mId;}//GetId()		
		public int GetLevel() {return mLevel;}//GetLevel()
		public int GetHappiness() {return mHappiness;}//GetHappiness()
		public int GetMaxHappinessBubbleCount() {return mMaxHappinessBubbleCount;}//GetMaxHappinessBubbleCount()

		
		/***********************/
		/*PROTECTED MEMBERS*/
		/***********************/
		protected int mId;
		protected int mLevel;
		protected int mHappiness;
		protected int mMaxHappinessBubbleCount;
	}//SCPoolPartyGuestHappinessInfo
}//namespace

/*
 * Keeps the pool-party configuration as one shared instance: a list of party settings chosen by
 * level and a list of guest settings chosen by entity id. LoadFromJson rebuilds both lists from
 * the pty_infs and c_infs arrays, handing each element to SCPoolPartyInfo or SCPoolPartyGuestInfo
 * to parse. The lookups scan those lists by id, by entity id or by level, and GetPoolPartyInfo
 * takes the level from SCUserDetailsManager. Both lists stay null until a non-null dictionary is
 * loaded, so LoadFromJson must run before any lookup.
 */
using System.Collections.Generic;

namespace StarChef
{
	/// <summary>
	/// Pool Party config manager.
	/// </summary>
	public class SCPoolPartyConfigManager
	{
		/***********************/
		/*CONSTRUCTORS / DESTRUCTOR*/
		/***********************/
		public SCPoolPartyConfigManager()
		{
		}//SCPoolPartyConfigManager()
		
		/***********************/
		/*PUBLIC METHODS*/
		/***********************/				
		public static SCPoolPartyConfigManager Instance
		{
			// Returns the single object that the static readonly field creates when the type
			// initializes.
			get
			{
				return instance;
			}//get
		}//Instance		
		
		~SCPoolPartyConfigManager()
		{	
		}//~SCPoolPartyConfigManager()

		public virtual void LoadFromJson(Dictionary<string, object> inJsonValue)
		{
			if(inJsonValue!=null)
			{
				// The lists are replaced rather than appended to, so a second load discards
				// earlier entries; a missing key leaves its list empty.
				mPartyInfos=new List<SCPoolPartyInfo>();
				if(inJsonValue.ContainsKey("pty_infs"))
				{
					List<object> jsonArray=inJsonValue["pty_infs"] as List<object>;
					for(int i=0; i<jsonArray.Count; i++)
					{
						SCPoolPartyInfo poolPartyInfo=new SCPoolPartyInfo();
						// An element that is not a dictionary becomes a null argument, so a
						// default entry with id 0 and level 0 is added for it.
						poolPartyInfo.LoadFromJson(jsonArray[i] as Dictionary<string, object>);
						mPartyInfos.Add(poolPartyInfo);
					}//for i
				}//if
				
				mGuestInfos=new List<SCPoolPartyGuestInfo>();
				if(inJsonValue.ContainsKey("c_infs"))
				{
					List<object> jsonArray=inJsonValue["c_infs"] as List<object>;
					for(int i=0; i<jsonArray.Count; i++)
					{
						SCPoolPartyGuestInfo poolPartyGuestInfo=new SCPoolPartyGuestInfo();
						poolPartyGuestInfo.LoadFromJson(jsonArray[i] as Dictionary<string, object>);
						mGuestInfos.Add(poolPartyGuestInfo);
					}//for i
				}//if
			}//if
		}//LoadFromJson(...)
		
		public SCPoolPartyInfo GetPoolPartyInfoWithId(int inId)
		{
			SCPoolPartyInfo result=null;
			// The loop has no break, so with duplicate ids the last matching entry is returned;
			// the result is null when nothing matches.
			foreach(SCPoolPartyInfo poolPartyInfo in mPartyInfos)
			{
				if(poolPartyInfo.GetId()==inId)
				{
					result=poolPartyInfo;
				}//if
			}//foreach
			
			return result;
		}//GetPoolPartyInfoWithId()
		
		public SCPoolPartyInfo GetPoolPartyInfoForLevel(int inLevel)
		{
			SCPoolPartyInfo result=null;
			// Scans from the end and takes the first entry whose level is at most inLevel. When
			// entries are stored in ascending level order, this is the highest unlocked one. For
			// example, levels 1, 5 and 10 with inLevel 7 return the level-5 entry, and inLevel 0
			// returns null.
			for(int i=mPartyInfos.Count-1; i>=0; i--)
			{
				if(mPartyInfos[i].GetLevel()<=inLevel)
				{
					result=mPartyInfos[i];
					break;
				}//if
			}//for i
			
			return result;
		}//GetPoolPartyInfoForLevel()
		
		public SCPoolPartyInfo GetPoolPartyInfo()
		{
			return this.GetPoolPartyInfoForLevel((int)SCUserDetailsManager.Instance.GetCurrentLevelNumber());
		}//GetPoolPartyInfo()
		
		public SCPoolPartyGuestInfo GetGuestInfoWithEntityId(int inEntityId)
		{
			SCPoolPartyGuestInfo result=null;
			// Returns the first guest entry with that entity id, or null.
			foreach(SCPoolPartyGuestInfo guestInfo in mGuestInfos)
			{
				if(guestInfo.GetEntityId()==inEntityId)
				{
					result=guestInfo;
					break;
				}//if
			}//foreach
			
			return result;
		}//GetGuestInfoWithEntityId()
		
		/***********************/
		/*GETTERS / SETTERS*/
		/***********************/		
		public List<SCPoolPartyInfo> GetPoolPartyInfos() {return mPartyInfos;}//GetPoolPartyInfos()
		public List<SCPoolPartyGuestInfo> GetGuestInfos() {return mGuestInfos;}//GetGuestInfos()
		
		

		/***********************/
		/*PROTECTED MEMBERS*/
		/***********************/
		static readonly SCPoolPartyConfigManager instance = new SCPoolPartyConfigManager();
		
		protected List<SCPoolPartyInfo> mPartyInfos;
		protected List<SCPoolPartyGuestInfo> mGuestInfos;
	
	}//SCPoolPartyConfigManager

}//namespace

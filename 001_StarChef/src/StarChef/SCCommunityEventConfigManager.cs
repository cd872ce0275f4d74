/*
 * Holds every community event config parsed from the "es" array and finds them by id through a
 * lazily created shared Instance. LoadFromJson must run on that instance before lookups return
 * anything.
 */
using System;
using System.Collections.Generic;

namespace StarChef
{
	public class SCCommunityEventConfigManager
	{
		private List<SCCommunityEventConfig> 	mCommunityEventConfigs;

		public SCCommunityEventConfigManager()
		{
			mCommunityEventConfigs = new List<SCCommunityEventConfig>();
		}
		
		~SCCommunityEventConfigManager()
		{
			mCommunityEventConfigs = null;
		}

		// -------------------------------------
		public void LoadFromJson( Dictionary<string, object> inJsonValue )
		{
			if ( inJsonValue != null )
			{
				// The old list is cleared only for non-null input; a null input keeps the previous
				// events.
				mCommunityEventConfigs.Clear();

				if( inJsonValue.ContainsKey("es") )
				{
					List<object> lEventList = inJsonValue["es"] as List<object>;
					for(int i=0; i<lEventList.Count; i++)
					{
						SCCommunityEventConfig lNewEvent = new SCCommunityEventConfig();
						lNewEvent.LoadFromJson(lEventList[i] as Dictionary<string, object>);
						mCommunityEventConfigs.Add(lNewEvent);
					}
				}		
			}
		}
		public SCCommunityEventConfig GetCommunityEventConfigWithId( int inId )
		{
			SCCommunityEventConfig lEventConfigDesired = null;

			for(int i=0; i<mCommunityEventConfigs.Count; i++)
			{
				// The first event with a matching id wins, so a later duplicate id is never
				// returned.
				if(mCommunityEventConfigs [i].GetEventId() == inId)
				{
					lEventConfigDesired = mCommunityEventConfigs [i];
					break;
				}
			}

			return lEventConfigDesired;
		}

		// ---------------------------------------
		static SCCommunityEventConfigManager instance;
	    public static SCCommunityEventConfigManager Instance
		{
	        get 
			{
	            // The instance is created on first access and starts with an empty list.
	            if (instance == null) 
				{
	                instance = new SCCommunityEventConfigManager();
				}
	            return instance;
	        }
        }

		public List<SCCommunityEventConfig> GetCommunityEventConfigs()
		{
			return mCommunityEventConfigs;
		}

		private SCCommunityEventConfig GetNextCommunityEventConfig( int inId )
		{
			SCCommunityEventConfig lEventConfig = null;
			for(int i=0; i < mCommunityEventConfigs.Count; i++)
			{
				if( mCommunityEventConfigs[i].GetEventId() == inId )
				{
					// This returns the event after the match in list order, or null when the match
					// is last or absent.
					if((i + 1) < mCommunityEventConfigs.Count)
					{
						lEventConfig = mCommunityEventConfigs[i+1];
					}
					break;
				}
			}
			return lEventConfig;
		}
	}
}

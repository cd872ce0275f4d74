/*
 * Records a store product id with an idle start time, an idle duration and a loop flag. These
 * values are set directly or loaded from a dictionary, and saved back under the same keys. The
 * load and save methods are virtual, so subclasses can extend both.
 */
using System;
using System.Collections.Generic;

namespace StarChef
{
	public class SCCompletedIAPOfferInfo
	{
		protected string 					mOfferStoreID;
		protected double 					mIdleStartTime;
		protected int    					mIdleDuration;
		protected bool						mShouldLoop;

		public SCCompletedIAPOfferInfo()
		{
			mOfferStoreID = string.Empty;
			mIdleStartTime = 0.0;
			mIdleDuration = 0;
			mShouldLoop = false;
		}
		
		~SCCompletedIAPOfferInfo()
		{
			
		}
	
		public void SetOfferStoreID( string inId )
		{
			mOfferStoreID = inId;
		}
		public string GetOfferStoreID()
		{
			return mOfferStoreID;
		}

		public void SetOfferIdleStartTime( double inTime )
		{
			mIdleStartTime = inTime;
		}
		public double GetOfferIdleStartTime()
		{
			return mIdleStartTime;
		}
		
		public void SetOfferIdleDuration( int inDuration )
		{
			mIdleDuration = inDuration;
		}
		public int GetOfferIdleDuration()
		{
			return mIdleDuration;
		}

		public void SetOfferShouldLoop( bool inLoop )
		{
			mShouldLoop = inLoop;
		}
		public bool GetOfferShouldLoop()
		{
			return mShouldLoop;
		}

		public virtual void LoadFromJson( Dictionary<string, object> inJsonValue )
		{
			if ( inJsonValue != null )
			{
				if( inJsonValue.ContainsKey("product_id") )
				{
					// The "as" cast yields null when the value is not a string.
					mOfferStoreID = inJsonValue["product_id"] as string;
				}
				if( inJsonValue.ContainsKey("idle_str_tme") )
				{
					// The value is read through Convert.ToInt32 and then stored as a double, so
					// any fraction is rounded away and values outside the int range throw
					// OverflowException.
					mIdleStartTime = Convert.ToInt32(inJsonValue["idle_str_tme"]);
				}
				if( inJsonValue.ContainsKey("idle_dur") )
				{
					mIdleDuration = Convert.ToInt32(inJsonValue["idle_dur"]);
				}
				if( inJsonValue.ContainsKey("shld_loop") )
				{
					// Numbers above zero mean true, so 1 gives true and 0 or -1 gives false.
					// Convert.ToInt32 also accepts a boxed bool, turning true into 1, so the bool
					// written by SaveToJSONWriter reads back.
					mShouldLoop = Convert.ToInt32(inJsonValue["shld_loop"]) > 0;
				}
			}
		}

		public virtual void SaveToJSONWriter( Dictionary<string, object> in_offer_data)
		{
			// Add throws if any key already exists in in_offer_data.
			in_offer_data.Add( "product_id", mOfferStoreID);
			in_offer_data.Add( "idle_str_tme", mIdleStartTime);
			in_offer_data.Add( "idle_dur", mIdleDuration);
			in_offer_data.Add( "shld_loop", mShouldLoop);
		}
	}
}

/*
 * Describes one native ad unit read from the ad units config: its ID, name, tile position,
 * per-network placement IDs, hourly and daily show caps, minimum level, and which player groups
 * may see it. When given a non-null input, LoadFromJson resets every scalar field and then reads
 * whichever keys are present, so a reload never keeps values from an earlier one. CanLoadAndShowAd
 * combines the enabled flag, the payer flags and the minimum level with the current user's state
 * from SCUserDetailsManager. The show caps are only stored and exposed here.
 */
using System;
using System.Collections.Generic;

namespace StarChef
{
    public class SCNativeAdInfo
    {           
        //Adunit items from AdUnits Config.
        protected int           mId;
        protected string        mName;
        protected Neuron.CPoint mTilePositition;
        protected string        mPlacementId;
        protected bool          mEnabled;
        protected List<int>     mAdTypes;        //Ad Mob, Applovin, Ironsource
        protected string        mIMPlacementId;  //Id for Ironsource
        protected string        mMPPlacementId;  //Placement Id in mopub
        protected int           mCountPerHr;     //Maximum Shows per Hour for the unit
        protected int           mCountPerDay;     //Maximum Shows per Day for the unit.
        protected int           mLevel;            //Min level to show the ad
        /// <summary>
        /// These two flags gate the unit by whether the user has made an in-app purchase. With both
        /// false, CanLoadAndShowAd always returns false.
        /// </summary>
        protected bool          mPayers;
        protected bool          mNonPayers;

        /// <summary>
        /// The defaults leave the unit unable to show until LoadFromJson sets the enabled and payer
        /// flags. mAdTypes stays null until a load.
        /// </summary>
        public SCNativeAdInfo()
        {
            mTilePositition = Neuron.CGeometry.CPointZero;
            mEnabled = false;
            mLevel = 0;
            mPayers = false;    //Default is false
            mNonPayers = false; //Default is false
        }                

        ~SCNativeAdInfo()
        {
            
        }
        
        public virtual void LoadFromJson(Dictionary<string, object> inJsonValue)
        {
            // A null input leaves every field as it was; only a non-null one triggers the reset
            // below.
            if (inJsonValue != null)
            {
				// Reset the Values before reading.
				mId = 0;
				mName = string.Empty;
				mPlacementId = string.Empty;
				mIMPlacementId = string.Empty;
				mMPPlacementId = string.Empty;
				mCountPerHr = 0;
				mCountPerDay = 0;
				mEnabled = false;
				mLevel = 0;
				mPayers = false;
				mNonPayers = false;

                string tilePosition = string.Empty;
				if(inJsonValue.ContainsKey("id"))
				{
					mId =  Convert.ToInt32(inJsonValue["id"]);
				}

                if (inJsonValue.ContainsKey("nm"))
                {
                    // The as casts leave a string field null when its JSON value is not a string,
                    // even though the reset had set it to empty.
                    mName = inJsonValue["nm"] as string;
                }                               

                if (inJsonValue.ContainsKey("anrd_p_id"))
                {
                    mPlacementId = inJsonValue["anrd_p_id"] as string;
                }

                if (inJsonValue.ContainsKey("im_p_id"))
                {
                    mIMPlacementId = inJsonValue["im_p_id"] as string;
                }

                if (inJsonValue.ContainsKey("mp_p_id"))
                {
                    mMPPlacementId = inJsonValue["mp_p_id"] as string;
                }

                if (inJsonValue.ContainsKey("en"))
                {
                    // en is read as a number: any positive value enables the unit, while 0 or a
                    // negative value disables it.
                    mEnabled = Convert.ToInt32(inJsonValue["en"]) > 0 ? true : false;
                }

                if (inJsonValue.ContainsKey("pos"))
                {
                    tilePosition = inJsonValue["pos"] as string;
                }

                if (inJsonValue.ContainsKey("cnt_pd"))
                {
                    mCountPerDay = Convert.ToInt32(inJsonValue["cnt_pd"]);
                }
                if (inJsonValue.ContainsKey("cnt_ph"))
                {
                    mCountPerHr = Convert.ToInt32(inJsonValue["cnt_ph"]);
                }

                if (inJsonValue.ContainsKey("lvl"))
                {
                    mLevel = Convert.ToInt32(inJsonValue["lvl"]);
                }       
                
                // Convert.ToBoolean accepts a JSON bool, a number (non-zero is true) or a
                // true/false string.
                if (inJsonValue.ContainsKey("pay"))
                {
                    mPayers = Convert.ToBoolean(inJsonValue["pay"]);
                }
                
                if (inJsonValue.ContainsKey("n_pay"))
                {
                    mNonPayers = Convert.ToBoolean(inJsonValue["n_pay"]);
                }

                // Runs even when pos is absent, in which case the empty string set above is what
                // gets parsed.
                mTilePositition = Neuron.CGeometry.CPointFromString(tilePosition);

                //Ad Types.
                mAdTypes = new List<int>();
				if(inJsonValue.ContainsKey("ts"))
				{	
					List<System.Object> lConstraints = inJsonValue["ts"] as List<System.Object>;
					
					for(int i = 0; i < lConstraints.Count; i++)
					{
						// Only elements boxed as Int64 are kept. An element of any other type,
						// such as a double or a string, is skipped without error.
						if(lConstraints[i] is System.Int64)
						{
							int mAdTypeInt =  Convert.ToInt32(lConstraints[i]);
							mAdTypes.Add(mAdTypeInt);
						}
					}
				}   
            }
        }

        public int GetId()
        {
            return mId;
        }

        public Neuron.CPoint GetTilePosition()
        {
            return mTilePositition;
        }

        public void  SetPlacementId(ref string inId)
        {
            mPlacementId = inId;
        }
        public string GetPlacementId()
        {
            return mPlacementId;
        }

        public string GetName()
        {
            return mName;
        }

        public void SetEnabled(bool inVal)
        {
            mEnabled = inVal;
        }

        public bool IsEnabled()
        {
            return mEnabled;
        }

        /// <summary>
        /// The checks run in order: a disabled unit fails first, then the payer group, then the
        /// level. Example: with mPayers true, mNonPayers false and mLevel 5, a user who has made an
        /// in-app purchase gets true from level 5 upward, and a non-paying user gets false at any
        /// level.
        /// </summary>
        public bool CanLoadAndShowAd()
        {
            if (!IsEnabled())
                return false;            

            bool canShowForUser = (CanShowForPayers() && SCUserDetailsManager.Instance.HasMadeInApp())
                || (CanShowForNonPayers() && !SCUserDetailsManager.Instance.HasMadeInApp());
            if (!canShowForUser)
                return false;

            // mLevel is a minimum and equal levels pass, so an mLevel of 0 allows any user level
            // of 0 or more.
            if (mLevel > SCUserDetailsManager.Instance.GetCurrentUserLevelNumber())
                return false;            

            return true;
        }

        public List<int> GetAdTypes()
        {
            return mAdTypes;
        }
        public string GetIMPlacementId()
        {
            return mIMPlacementId;
        }

        public string GetMPPlacementId()
        {
            return mMPPlacementId;
        }

        /// <summary>
        /// The per-hour and per-day caps are not consulted by CanLoadAndShowAd.
        /// </summary>
        public int GetCountPerHourLmt()
        {
            return mCountPerHr;
        }

        public void SetCountPerHourLmt(int inCnt)
        {
            mCountPerHr = inCnt;
        }

        public int GetCountPerDayLmt()
        {
            return mCountPerDay;
        }

        public void SetCountPerDayLmt(int inCnt)
        {
            mCountPerDay = inCnt;
        }

        public int GetLevel()
        {
            return mLevel;
        }

        public bool CanShowForPayers()
        {
            return mPayers;
        }
        public bool CanShowForNonPayers()
        {
            return mNonPayers;
        }
    }
}

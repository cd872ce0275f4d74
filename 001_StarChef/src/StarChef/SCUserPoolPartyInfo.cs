/*
 * Holds one player's pool-party state: integer settings and counters, three start times, and five
 * lists of child records for recipes, special recipes, guests, special recipe requests and
 * happiness bubbles. LoadFromJson fills it from a dictionary of short string keys, and
 * SaveToJSONWriter writes the same keys back, with each child list going through its element
 * type's own load and save. Reset, which the constructor calls, zeroes every field and swaps each
 * list for a new empty one, so the lists exist before any load or add. The timing and rating
 * methods combine the stored values with the current time from SCGameTimeManager and with rating
 * rules from SCPoolPartyConfigManager.
 */
using System.Collections.Generic;

namespace StarChef
{
    public class SCUserPoolPartyInfo
    {
        /// <summary>
        /// Party settings read from the keys id, lvl, dur, rcp_bns_dur, rcp_bns_f, m_dur and m_cns.
        /// The durations are added to the start times below, so they must share the time unit of
        /// SCGameTimeManager's current time.
        /// </summary>
        private int mId;
        private int mLevel;
        private int mDuration;
        private int mRecipeFillBonusDuration;
        private int mRecipeFillBonusFactor;
        private int mMaintenanceDuraiton;
        private int mMaintenanceCoins;        

        /// <summary>
        /// Progress counters. mGuestHappiness is compared with rating requirements in
        /// GetRatingInfo, and together with the per-bubble and max-bubble counts it drives
        /// GetGuestHappinessLevel.
        /// </summary>
        private int mState;
        private int mSpecialRecipeRequestCount;
        private int mMaxSpecialRecipeRequestCount;
        private int mGuestHappiness;
        private int mGuestHappinessPerBubble;
        private int mGuestHappinessBubbleCount;
        private int mMaxGuestHappinessBubbleCount;        
        
        /// <summary>
        /// Reward and rating ids are stored exactly as loaded; no method here derives or checks
        /// them.
        /// </summary>
        private int mRewardChefHatsId;   
        private int mRewardChefHatsAmount;        
        private int mRewardXP;                
        private int mRewardBonusXP;
        private int mRatingId;
        
        /// <summary>
        /// Start times are compared directly with SCGameTimeManager's current time in IsActive,
        /// IsMaintenanceActive and the remaining-time methods.
        /// </summary>
        private double mRecipeFillStartTime;
        private double mPartyStartTime;
        private double mMaintenanceStartTime;

        /// <summary>
        /// These lists are created by the RemoveAll methods during Reset and are replaced on every
        /// Reset, not cleared in place.
        /// </summary>
        private List<SCUserPoolPartyRecipeInfo> mRecipeInfos;                
        private List<SCUserPoolPartyRecipeInfo> mSpecialRecipeInfos;
        private List<SCUserPoolPartyGuestInfo> mGuestInfos;
        private List<SCUserPoolPartyRecipeRequestInfo> mSpecialRecipeRequestInfos;
        private List<SCUserPoolPartyGuestHappinessBubbleInfo> mGuestHappinessBubbleInfos;
        
        /// <summary>
        /// Reset must run here because it is what creates the five lists; without it, LoadFromJson
        /// and the Add methods would find null lists.
        /// </summary>
        public SCUserPoolPartyInfo()
        {
            Reset ();
        }

        public void SetId( int inId )
        {
            mId = inId;
        }

        public int GetId()
        {
            return mId;
        }

        public void SetLevel( int inLevel )
        {
            mLevel = inLevel;
        }

        public int GetLevel()
        {
            return mLevel;
        }

        public void SetDuration( int inDur )
        {
            mDuration = inDur;
        }

        public int GetDuration()
        {
            return mDuration;
        }
      
        public void SetState( int inState )
        {
            mState = inState;
        }

        public int GetState()
        {
            return mState;
        }

        public void SetSpecialRecipeRequestCount( int inCount )
        {
            mSpecialRecipeRequestCount = inCount;
        }
        
        public int GetSpecialRecipeRequestCount()
        {
            return mSpecialRecipeRequestCount;
        }

        public void SetMaxSpecialRecipeRequestCount( int inCount )
        {
            mMaxSpecialRecipeRequestCount = inCount;
        }
        
        public int GetMaxSpecialRecipeRequestCount()
        {
            return mMaxSpecialRecipeRequestCount;
        }

        public void SetGuestHappiness( int inVal )
        {
            mGuestHappiness = inVal;
        }

        public int GetGuestHappiness()
        {
            return mGuestHappiness;
        }
                
        public void SetGuestHappinessPerBubble( int inCount )
        {
            mGuestHappinessPerBubble = inCount;
        }

        public int GetGuestHappinessPerBubble()
        {
            return mGuestHappinessPerBubble;
        }
        
        public void SetGuestHappinessBubbleCount( int inCount )
        {
            mGuestHappinessBubbleCount = inCount;
        }

        public int GetGuestHappinessBubbleCount()
        {
            return mGuestHappinessBubbleCount;
        }

        public void SetMaxGuestHappinessBubbleCount( int inCount )
        {
            mMaxGuestHappinessBubbleCount = inCount;
        }
        
        public int GetMaxGuestHappinessBubbleCount()
        {
            return mMaxGuestHappinessBubbleCount;
        }

        public void SetRecipeFillBonusDuration( int inDur )
        {
            mRecipeFillBonusDuration = inDur;
        }

        public int GetRecipeFillBonusDuration()
        {
            return mRecipeFillBonusDuration;
        }

        public void SetRecipeFillBonusFactor( int inDur )
        {
            mRecipeFillBonusFactor = inDur;
        }

        public void SetMaintenanceDuration( int inDur )
        {
            mMaintenanceDuraiton = inDur;
        }

        public int GetMaintenanceDuration()
        {
            return mMaintenanceDuraiton;
        }

        public void SetMaintenanceCoins( int inCoins )
        {
            mMaintenanceCoins = inCoins;
        }

        public int GetMaintenanceCoins()
        {
            return mMaintenanceCoins;
        }

        public int GetRecipeFillBonusFactor()
        {
            return mRecipeFillBonusFactor;
        }

        public void SetRewardChefHatsId( int inId )
        {
            mRewardChefHatsId = inId;
        }

        public int GetRewardChefHatsId()
        {
            return mRewardChefHatsId;
        }

        public void SetRewardChefHatsAmount( int inAmount )
        {
            mRewardChefHatsAmount = inAmount;
        }

        public int GetRewardChefHatsAmount()
        {
            return mRewardChefHatsAmount;
        }
        
        public void SetRewardXP( int inXP )
        {
            mRewardXP = inXP;
        }

        public int GetRewardXP()
        {
            return mRewardXP;
        }        

        public void SetRewardBonusXP( int inXP )
        {
            mRewardBonusXP = inXP;
        }

        public int GetRewardBonusXP()
        {
            return mRewardBonusXP;
        }     

        public void SetRatingId( int inId )
        {
            mRatingId = inId;
        }

        public int GetRatingId()
        {
            return mRatingId;
        }
        
        public void SetRecipeFillStartTime( double inTime )
        {
            mRecipeFillStartTime = inTime;
        }
        
        public double GetRecipeFillStartTime()
        {
            return mRecipeFillStartTime;
        }
        
        public void SetPartyStartTime( double inTime )
        {
            mPartyStartTime = inTime;
        }
        
        public double GetPartyStartTime()
        {
            return mPartyStartTime;
        }
        
        public void SetMaintenanceStartTime( double inTime )
        {
            mMaintenanceStartTime = inTime;
        }

        public double GetMaintenceStartTime()
        {
            return mMaintenanceStartTime;
        }
        
        /// <summary>
        /// Returns the live internal list, so callers can change its contents directly; after Reset
        /// this reference no longer points at the object's current list.
        /// </summary>
        public List<SCUserPoolPartyRecipeInfo> GetRecipeInfos()
        {
            return mRecipeInfos;
        }
        
        public List<SCUserPoolPartyRecipeInfo> GetSpecialRecipeInfos()
        {
            return mSpecialRecipeInfos;
        }

        public List<SCUserPoolPartyGuestInfo> GetGuestInfos()
        {
            return mGuestInfos;
        }

        public List<SCUserPoolPartyRecipeRequestInfo> GetSpecialRecipeRequestInfos()
        {
            return mSpecialRecipeRequestInfos;
        }

        public List<SCUserPoolPartyGuestHappinessBubbleInfo> GetGuestHappinessBubbleInfos()
        {
            return mGuestHappinessBubbleInfos;
        }

        ~SCUserPoolPartyInfo()
        {
            Reset ();
        }

        public void LoadFromJson( Dictionary<string, object> inJsonValue )
        {
            // A null dictionary leaves the object untouched, scalars and lists alike.
            if( inJsonValue != null )
            {
                // Scalars are zeroed first so that any key missing from the input comes out as 0
                // instead of keeping an earlier value.
                mId = 0;
                mLevel = 0;
                mDuration = 0;

                mState = 0;
                mSpecialRecipeRequestCount = 0;
                mMaxSpecialRecipeRequestCount = 0;
                mGuestHappiness = 0;
                mGuestHappinessPerBubble = 0;
                mGuestHappinessBubbleCount = 0;
                mMaxGuestHappinessBubbleCount = 0;

                mRewardChefHatsId = 0;
                mRewardChefHatsAmount = 0;
                mRewardXP = 0;
                mRewardBonusXP = 0;
                mRatingId = 0;                

                mRecipeFillBonusDuration = 0;                
                mRecipeFillBonusFactor = 0;

                mMaintenanceDuraiton = 0;
                mMaintenanceCoins = 0;

                mRecipeFillStartTime = 0;
                mPartyStartTime = 0;
                mMaintenanceStartTime = 0;

				// Each key is optional. Convert.ToInt32 accepts any boxed numeric type or numeric
				// string and turns a null value into 0. It rounds fractional values to the nearest
				// integer, with ties going to even, and it throws if the value is out of Int32
				// range or cannot be converted.
				if (inJsonValue.ContainsKey ("id")) {
					mId = System.Convert.ToInt32( inJsonValue [ "id" ]);
				}

				if (inJsonValue.ContainsKey ("lvl")) {
					mLevel = System.Convert.ToInt32( inJsonValue [ "lvl" ]);
				}

				if (inJsonValue.ContainsKey ("dur")) {
					mDuration = System.Convert.ToInt32( inJsonValue [ "dur" ]);
				}

				if (inJsonValue.ContainsKey ("s")) {
					mState = System.Convert.ToInt32( inJsonValue [ "s" ]);
				}

				if (inJsonValue.ContainsKey ("src")) {
					mSpecialRecipeRequestCount = System.Convert.ToInt32( inJsonValue [ "src" ]);
				}

				if (inJsonValue.ContainsKey ("msrc")) {
					mMaxSpecialRecipeRequestCount = System.Convert.ToInt32( inJsonValue [ "msrc" ]);
				}

				if (inJsonValue.ContainsKey ("gh")) {
					mGuestHappiness = System.Convert.ToInt32( inJsonValue [ "gh" ]);
				}

				if (inJsonValue.ContainsKey ("gh_pb")) {
					mGuestHappinessPerBubble = System.Convert.ToInt32( inJsonValue [ "gh_pb" ]);
				}

				if (inJsonValue.ContainsKey ("gh_bc")) {
					mGuestHappinessBubbleCount = System.Convert.ToInt32( inJsonValue [ "gh_bc" ]);
				}

				if (inJsonValue.ContainsKey ("gh_mbc")) {
					mMaxGuestHappinessBubbleCount = System.Convert.ToInt32( inJsonValue [ "gh_mbc" ]);
				}

				if (inJsonValue.ContainsKey ("r_chid")) {
					mRewardChefHatsId = System.Convert.ToInt32( inJsonValue [ "r_chid" ]);
				}

				if (inJsonValue.ContainsKey ("r_chs")) {
					mRewardChefHatsAmount = System.Convert.ToInt32( inJsonValue [ "r_chs" ]);
				}

				if (inJsonValue.ContainsKey ("r_xp")) {
					mRewardXP = System.Convert.ToInt32( inJsonValue [ "r_xp" ]);
				}

				if (inJsonValue.ContainsKey ("r_ebxp")) {
					mRewardBonusXP = System.Convert.ToInt32( inJsonValue [ "r_ebxp" ]);
				}

				if (inJsonValue.ContainsKey ("r_id")) {
					mRatingId = System.Convert.ToInt32( inJsonValue [ "r_id" ]);
				}

				if (inJsonValue.ContainsKey ("rcp_bns_dur")) {
					mRecipeFillBonusDuration = System.Convert.ToInt32( inJsonValue [ "rcp_bns_dur" ]);
				}

				if (inJsonValue.ContainsKey ("rcp_bns_f")) {
					mRecipeFillBonusFactor = System.Convert.ToInt32( inJsonValue [ "rcp_bns_f" ]);
				}

				if (inJsonValue.ContainsKey ("m_dur")) {
					mMaintenanceDuraiton = System.Convert.ToInt32( inJsonValue [ "m_dur" ]);
				}

				if (inJsonValue.ContainsKey ("m_cns")) {
					mMaintenanceCoins = System.Convert.ToInt32( inJsonValue [ "m_cns" ]);
				}

				if (inJsonValue.ContainsKey ("rcp_ft")) {
					mRecipeFillStartTime = System.Convert.ToInt32( inJsonValue [ "rcp_ft" ]);
				}

				if (inJsonValue.ContainsKey ("s_t")) {
					mPartyStartTime = System.Convert.ToInt32( inJsonValue [ "s_t" ]);
				}

				if (inJsonValue.ContainsKey ("m_t")) {
					mMaintenanceStartTime = System.Convert.ToInt32( inJsonValue [ "m_t" ]);
				}							                

				// Lists are not cleared here, so entries are appended to whatever each list
				// already holds; loading into a used instance without Reset keeps the older
				// entries. The value must be a List<object>, because the `as` cast yields null for
				// anything else and Count would then throw.
				if (inJsonValue.ContainsKey ("r_is")) {
					List<object> recipeInfos = inJsonValue [ "r_is" ] as List<object>;

					for( int i = 0; i < recipeInfos.Count; ++i )
					{
						SCUserPoolPartyRecipeInfo recipeInfo = new SCUserPoolPartyRecipeInfo ();

						// Each element is cast to a dictionary with `as`. An element that is not a
						// dictionary reaches the child's LoadFromJson as null, which for
						// SCUserPoolPartyRecipeInfo loads nothing, so an all-zero entry is still
						// added.
						recipeInfo.LoadFromJson( recipeInfos[ i ] as Dictionary <string, object > );

						mRecipeInfos.Add( recipeInfo );
					}
				}

				// Same pattern as r_is, but it fills the special recipe list from sr_is.
				if (inJsonValue.ContainsKey ("sr_is")) {
					List<object> recipeInfos = inJsonValue [ "sr_is" ] as List<object>;

					for( int i = 0; i < recipeInfos.Count; ++i )
					{
						SCUserPoolPartyRecipeInfo recipeInfo = new SCUserPoolPartyRecipeInfo ();

						recipeInfo.LoadFromJson( recipeInfos[ i ] as Dictionary <string, object > );

						mSpecialRecipeInfos.Add( recipeInfo );
					}
				}

                // The guest, request and bubble lists follow the same pattern under g_infs,
                // srr_infs and ghb_infs, each delegating to its element type's LoadFromJson.
                if (inJsonValue.ContainsKey ("g_infs"))
                {
                    List<object> guestInfos = inJsonValue["g_infs"] as List<object>;

                    for (int i = 0; i < guestInfos.Count; ++i)
                    {
                        SCUserPoolPartyGuestInfo guestInfo = new SCUserPoolPartyGuestInfo();

                        guestInfo.LoadFromJson(guestInfos[i] as Dictionary<string, object>);

                        mGuestInfos.Add(guestInfo);
                    }
                }

                if (inJsonValue.ContainsKey ("srr_infs"))
                {
                    List<object> requestInfos = inJsonValue["srr_infs"] as List<object>;

                    for (int i = 0; i < requestInfos.Count; ++i)
                    {
                        SCUserPoolPartyRecipeRequestInfo requestInfo = new SCUserPoolPartyRecipeRequestInfo();

                        requestInfo.LoadFromJson(requestInfos[i] as Dictionary<string, object>);

                        mSpecialRecipeRequestInfos.Add(requestInfo);
                    }
                }

                if (inJsonValue.ContainsKey ("ghb_infs"))
                {
                    List<object> bubbleInfos = inJsonValue["ghb_infs"] as List<object>;

                    for (int i = 0; i < bubbleInfos.Count; ++i)
                    {
                        SCUserPoolPartyGuestHappinessBubbleInfo bubbleInfo = new SCUserPoolPartyGuestHappinessBubbleInfo();

                        bubbleInfo.LoadFromJson(bubbleInfos[i] as Dictionary<string, object>);

                        mGuestHappinessBubbleInfos.Add(bubbleInfo);
                    }
                }
            }
        }

    	/// <summary>
    	/// Writes every scalar and all five lists under the same keys that LoadFromJson reads.
    	/// Dictionary.Add throws ArgumentException if a key is already present, so the writer must
    	/// not already contain any of these keys.
    	/// </summary>
    	public void SaveToJSONWriter( Dictionary<string, object> inWriter )
    	{
    		inWriter.Add( "id", mId );
    		inWriter.Add( "lvl", mLevel );
    		inWriter.Add( "dur", mDuration );

            inWriter.Add( "s", mState );
            inWriter.Add( "src", mSpecialRecipeRequestCount );
            inWriter.Add( "msrc", mMaxSpecialRecipeRequestCount );
            inWriter.Add( "gh", mGuestHappiness );
            inWriter.Add( "gh_pb", mGuestHappinessPerBubble );
            inWriter.Add( "gh_bc", mGuestHappinessBubbleCount );
            inWriter.Add( "gh_mbc", mMaxGuestHappinessBubbleCount );

            inWriter.Add( "r_chid", mRewardChefHatsId );
            inWriter.Add( "r_chs", mRewardChefHatsAmount );
            inWriter.Add( "r_xp", mRewardXP );
            inWriter.Add( "r_ebxp", mRewardBonusXP );
            inWriter.Add( "r_id", mRatingId );

            inWriter.Add( "rcp_bns_dur", mRecipeFillBonusDuration );
            inWriter.Add( "rcp_bns_f", mRecipeFillBonusFactor );            
            inWriter.Add( "m_dur", mMaintenanceDuraiton );
            inWriter.Add( "m_cns", mMaintenanceCoins );

            // Times are written as double, while every other scalar goes out as int.
            inWriter.Add( "rcp_ft", mRecipeFillStartTime );
            inWriter.Add( "s_t", mPartyStartTime );
            inWriter.Add( "m_t", mMaintenanceStartTime );


            // Each child writes into its own new dictionary, and the list of those dictionaries
            // becomes the value. Empty lists are still written, as empty lists. LoadFromJson reads
            // these values with `as List<object>`, which a List<Dictionary<string, object>> does
            // not match, so its lists must be turned into plain object lists before this map can
            // be loaded again.
            List<Dictionary<string,object>> recipesList = new List<Dictionary<string,object>>();

            foreach( SCUserPoolPartyRecipeInfo recipeInfo in mRecipeInfos )
            {
                Dictionary<string, object> recipeInfoMap = new Dictionary<string,object>();
                recipeInfo.SaveToJSONWriter (recipeInfoMap);

                recipesList.Add( recipeInfoMap );
            }

            inWriter.Add ("r_is", recipesList );


            recipesList = new List<Dictionary<string,object>>( mSpecialRecipeInfos.Count );

            foreach( SCUserPoolPartyRecipeInfo recipeInfo in mSpecialRecipeInfos )
            {
                Dictionary<string, object> recipeInfoMap = new Dictionary<string,object>();
                recipeInfo.SaveToJSONWriter (recipeInfoMap);

                recipesList.Add( recipeInfoMap );
            }

            inWriter.Add ("sr_is", recipesList );

            List< Dictionary<string,object>> guestList = new List<Dictionary<string,object>>( mGuestInfos.Count );

            foreach( SCUserPoolPartyGuestInfo guestInfo in mGuestInfos )
            {
                Dictionary<string, object> guestInfoMap = new Dictionary<string,object>();
                guestInfo.SaveToJSONWriter (guestInfoMap);

                guestList.Add( guestInfoMap );
            }

            inWriter.Add ("g_infs", guestList );

            List< Dictionary<string,object>> requestInfoList = new List<Dictionary<string,object>>( mSpecialRecipeRequestInfos.Count );

            foreach( SCUserPoolPartyRecipeRequestInfo requestInfo in mSpecialRecipeRequestInfos )
            {
                Dictionary<string, object> requestInfoMap = new Dictionary<string,object>();
                requestInfo.SaveToJSONWriter (requestInfoMap);

                requestInfoList.Add( requestInfoMap );
            }

            inWriter.Add ("srr_infs", requestInfoList );
        
            List< Dictionary<string,object>> bubbleInfoList = new List<Dictionary<string,object>>( mGuestHappinessBubbleInfos.Count );

            foreach( SCUserPoolPartyGuestHappinessBubbleInfo bubbleInfo in mGuestHappinessBubbleInfos )
            {
                Dictionary<string, object> bubbleInfoMap = new Dictionary<string,object>();
                bubbleInfo.SaveToJSONWriter (bubbleInfoMap);

                bubbleInfoList.Add( bubbleInfoMap );
            }

            inWriter.Add ("ghb_infs", bubbleInfoList );                
        }

        /// <summary>
        /// Returns the object to the state the constructor gives it: every scalar 0 and every list
        /// a fresh empty list. It is called from both the constructor and the finalizer.
        /// </summary>
        public void Reset()
        {
            mId = 0;
            mLevel = 0;
            mDuration = 0;

            mState = 0;
            mSpecialRecipeRequestCount = 0;
            mMaxSpecialRecipeRequestCount = 0;
            mGuestHappiness = 0;
            mGuestHappinessPerBubble = 0;
            mGuestHappinessBubbleCount = 0;
            mMaxGuestHappinessBubbleCount = 0;

            mRecipeFillBonusDuration = 0;            
            mRecipeFillBonusFactor = 0;
            
            mMaintenanceDuraiton = 0;
            mMaintenanceCoins = 0;

            mRewardChefHatsId = 0;
            mRewardChefHatsAmount = 0;                    
            mRewardXP = 0;                    
            mRewardBonusXP = 0;                    
            mRatingId = 0;

            mRecipeFillStartTime = 0;
            mPartyStartTime = 0;
            mMaintenanceStartTime = 0;

            // Each RemoveAll call creates a new list, so these calls are what keep the lists
            // non-null after Reset.
            RemoveAllRecipeInfos();
            RemoveAllSpecialRecipeInfos();
            RemoveAllGuestInfos();
            RemoveAllSpecialRecipeRequestInfos();
            RemoveAllGuestHappinessBubbleInfos();
        }

        /// <summary>
        /// Level is 0 when happiness is 0 or below, and starts at 1 for any positive happiness. The
        /// bubble capacity (happiness per bubble times max bubble count) is cut into three equal
        /// segments, and one level is added for each segment boundary that happiness goes above.
        /// Example: 10 per bubble and 3 bubbles give capacity 30 and segment 10. Happiness 5 gives
        /// level 1, 11 gives 2, 25 gives 3, and 31 gives 4, since nothing caps the count at the
        /// capacity.
        /// </summary>
        public int GetGuestHappinessLevel()
        {
            int level = 0;
            
            if ( GetGuestHappiness() > 0)
            {
                level = 1;                
            }

            int maxGuestHappinessBubbleCount = GetGuestHappinessPerBubble() * GetMaxGuestHappinessBubbleCount();
            // Integer division means a capacity below 3 gives a segment of 0. The guard below then
            // skips the loop, so the level stays 0 or 1; without that guard the loop would never
            // end, because adding 0 never passes the happiness.
            int guestHappinessSegment = maxGuestHappinessBubbleCount / 3;
            
            int guestHappinessLevelCount = guestHappinessSegment;
            if (maxGuestHappinessBubbleCount > 0 && guestHappinessSegment > 0)
            {
                // The boundary must be strictly below happiness to count. With segment 10,
                // happiness 10 stays at level 1 and happiness 20 reaches only level 2.
                while( guestHappinessLevelCount < GetGuestHappiness() )
                {
                    guestHappinessLevelCount += guestHappinessSegment;
                    level += 1;
                }
            }
            
            return level;
        }

        /// <summary>
        /// True while the current time lies in the window from start to start plus duration, with
        /// both ends included. With start 1000 and duration 600, times 1000 through 1600 count as
        /// active.
        /// </summary>
        public bool IsActive()
        {
            double currentTime = SCGameTimeManager.Instance().GetCurrentTime();            
            return GetPartyStartTime() <= currentTime && currentTime <= GetPartyStartTime() + GetDuration() ;
        }

        /// <summary>
        /// Same inclusive window check, using the maintenance start time and the maintenance
        /// duration.
        /// </summary>
        public bool IsMaintenanceActive()
        {
            double currentTime = SCGameTimeManager.Instance().GetCurrentTime();            
            return GetMaintenceStartTime() <= currentTime && currentTime <= GetMaintenceStartTime() + GetMaintenanceDuration() ;
        }

        /// <summary>
        /// Duration minus elapsed time, or 0 outside the active window. Example: start 1000,
        /// duration 600 and current time 1200 give 600 - 200 = 400. At 1600 it gives 0, and before
        /// 1000 or after 1600 the IsActive check returns 0 without computing anything.
        /// </summary>
        public double GetRemainingPartyTime()
        {
            double remainingTime = 0;
            
            if ( IsActive() )
            {
                remainingTime = GetDuration() - (SCGameTimeManager.Instance().GetCurrentTime() - GetPartyStartTime() );
            }
            
            return remainingTime;
        }

        /// <summary>
        /// Same calculation for maintenance: the maintenance duration minus the time since the
        /// maintenance start, or 0 when maintenance is not active.
        /// </summary>
        public double GetRemainingMaintenanceTime()
        {
            double remainingTime = 0;
            
            if ( IsMaintenanceActive() )
            {
                remainingTime = GetMaintenanceDuration() - (SCGameTimeManager.Instance().GetCurrentTime() - GetMaintenceStartTime() );                
            }
            
            return remainingTime;
        }

        /// <summary>
        /// Returns null when no config entry exists for this party's id or when the rating list is
        /// empty. Otherwise it walks the ratings from the last entry back to the first and stops at
        /// the first one that is met. Requirement type 1 needs both the dish count and the guest
        /// happiness; any other type needs either one. The dish count is
        /// GetServedSpecialRecipesCount, not the plain serve total.
        /// </summary>
        public SCPoolPartyRatingInfo GetRatingInfo()
        {
            SCPoolPartyRatingInfo returnInfo = null;
            
            SCPoolPartyInfo partyInfo = SCPoolPartyConfigManager.Instance.GetPoolPartyInfoWithId(GetId());
            
            if( partyInfo != null )
            {
                int servedSpecialRecipeCount = GetServedSpecialRecipesCount();
                int guestHappiness = GetGuestHappiness();
                
                // Ratings are picked by the player's current level from SCUserDetailsManager, not
                // by this party's mLevel.
                List<SCPoolPartyRatingInfo> ratingInfos = partyInfo.GetRatingInfos((int)SCUserDetailsManager.Instance.GetCurrentLevelNumber() );
                
                // If no rating is met, the loop still ends with returnInfo holding index 0, so the
                // first entry is returned even when its requirements fail. Example: entry 1 is
                // type 1 with 10 dishes and 50 happiness, and entry 0 needs 0 of each. With 12
                // dishes and 40 happiness, entry 1 fails the both-needed rule, so entry 0 is
                // returned.
                for( int index = ratingInfos.Count - 1; index >= 0; --index )
                {
                    returnInfo = ratingInfos[ index ];

                    if( returnInfo.GetRequirementType() == 1 )
                    {
                        if( servedSpecialRecipeCount >= returnInfo.GetRequiredDishes() && guestHappiness >= returnInfo.GetRequiredGuestHappiness() )
                        {
                            break;
                        }
                    }
                    else
                    {
                        if( servedSpecialRecipeCount >= returnInfo.GetRequiredDishes() || guestHappiness >= returnInfo.GetRequiredGuestHappiness() )
                        {
                            break;
                        }
                    }
                }
            }
            
            return returnInfo;
        }

        /// <summary>
        /// Builds a new list of recipe entries whose game entity subtype equals inType. Recipe ids
        /// are cast to uint for the entity lookup, and entries with no matching entity are left
        /// out. It returns an empty list, never null, when nothing matches.
        /// </summary>
        public List<SCUserPoolPartyRecipeInfo> GetRecipeInfosWithType( int inType )
        {
            List<SCUserPoolPartyRecipeInfo> returnInfos = new List<SCUserPoolPartyRecipeInfo>();
            
            foreach( SCUserPoolPartyRecipeInfo recipeInfo in mRecipeInfos )
            {
                SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity( (uint)recipeInfo.GetId() );
                
                if( gameEntity != null && gameEntity.GetEntitySubType() == inType )
                {
                    returnInfos.Add( recipeInfo );
                }
            }
            
            return returnInfos;
        }

        /// <summary>
        /// Returns the first recipe in list order that is selected (IsSelected above 0) and whose
        /// entity subtype equals inType, or null if none qualifies.
        /// </summary>
        public SCUserPoolPartyRecipeInfo GetSelectedRecipeInfoWithType( int inType )
        {
            SCUserPoolPartyRecipeInfo returnInfo = null;
            
            foreach( SCUserPoolPartyRecipeInfo recipeInfo in mRecipeInfos )
            {
                SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity( (uint)recipeInfo.GetId() );
                
                if( recipeInfo.IsSelected() > 0 && gameEntity != null && gameEntity.GetEntitySubType() == inType )
                {
                    returnInfo = recipeInfo;
                    break;
                }
            }
            
            return returnInfo;
        }
                
        /// <summary>
        /// A null argument is ignored; otherwise the given object itself is added by reference.
        /// </summary>
        public void AddRecipeInfo( SCUserPoolPartyRecipeInfo inRecipeInfo )
        {
            if( inRecipeInfo != null )
            {
                mRecipeInfos.Add( inRecipeInfo );
            }
        }

        /// <summary>
        /// Nulls each slot and clears the list, then replaces the field with a new list. A caller
        /// still holding the old list from GetRecipeInfos sees it emptied, and later additions go
        /// only to the new list. The null check covers the first Reset from the constructor, when
        /// the field is still null.
        /// </summary>
        public void RemoveAllRecipeInfos()
        {
            if( mRecipeInfos != null )
            {
                for( int index = 0; index < mRecipeInfos.Count; ++index )
                {
                    mRecipeInfos[ index ] = null;
                }
            
                mRecipeInfos.Clear();
                mRecipeInfos = null;
            }
            
            mRecipeInfos = new List<SCUserPoolPartyRecipeInfo>();
        }

        /// <summary>
        /// Linear search that returns the first special recipe with the given id, or null. With
        /// duplicate ids, the earliest entry wins.
        /// </summary>
        public SCUserPoolPartyRecipeInfo GetSpecialRecipeInfoWithId( int inId )
        {
            SCUserPoolPartyRecipeInfo returnInfo = null;
            
            foreach( SCUserPoolPartyRecipeInfo recipeInfo in mSpecialRecipeInfos )
            {
                if( recipeInfo.GetId() == inId )
                {
                    returnInfo = recipeInfo;
                    break;
                }
            }
            
            return returnInfo;
        }

        /// <summary>
        /// Plain sum of serve counts over the special recipes. Example: serve counts 2 and 1 give
        /// 3.
        /// </summary>
        public int GetSpecialRecipesServeCount()
        {
            int returnCount = 0;
            
            foreach( SCUserPoolPartyRecipeInfo recipeInfo in mSpecialRecipeInfos )
            {
                returnCount += recipeInfo.GetServeCount();
            }
            return returnCount;
        }

        /// <summary>
        /// Sums serve count times need count; this is the figure GetRatingInfo compares with the
        /// required dishes. Example: (serve 2, need 3) and (serve 1, need 5) give 6 + 5 = 11, while
        /// GetSpecialRecipesServeCount gives 3.
        /// </summary>
        public int GetServedSpecialRecipesCount()
        {
            int returnCount = 0;
            
            foreach( SCUserPoolPartyRecipeInfo recipeInfo in mSpecialRecipeInfos )
            {
                returnCount += recipeInfo.GetServeCount() * recipeInfo.GetNeedCount();
            }
            
            return returnCount;
        } 

        public void AddSpecialRecipeInfo( SCUserPoolPartyRecipeInfo inRecipeInfo )
        {
            if( inRecipeInfo != null )
            {
                mSpecialRecipeInfos.Add( inRecipeInfo );
            }
        }

        /// <summary>
        /// Same replace-rather-than-clear behaviour as RemoveAllRecipeInfos, applied to the special
        /// recipe list.
        /// </summary>
        public void RemoveAllSpecialRecipeInfos()
        {
            if( mSpecialRecipeInfos != null )
            {
                for( int index = 0; index < mSpecialRecipeInfos.Count; ++index )
                {
                    mSpecialRecipeInfos[ index ] = null;
                }
                
                mSpecialRecipeInfos.Clear();
                mSpecialRecipeInfos = null;
            }
            
            mSpecialRecipeInfos = new List<SCUserPoolPartyRecipeInfo>();
        }

        /// <summary>
        /// Matches on the guest's object id, not on a list index, and returns the first match or
        /// null.
        /// </summary>
        public SCUserPoolPartyGuestInfo GetGuestInfoWithObjectId( int inId )
        {
            SCUserPoolPartyGuestInfo returnInfo = null;
            
            foreach( SCUserPoolPartyGuestInfo guestInfo in mGuestInfos )
            {
                if( guestInfo.GetObjectId() == inId )
                {
                    returnInfo = guestInfo;
                    break;
                }
            }
            
            return returnInfo;
        }

        public void AddGuestInfo( SCUserPoolPartyGuestInfo inGuestInfo )
        {
            if( inGuestInfo != null )
            {
                mGuestInfos.Add( inGuestInfo );
            }
        }

        /// <summary>
        /// Same replace-rather-than-clear behaviour as RemoveAllRecipeInfos, applied to the guest
        /// list.
        /// </summary>
        public void RemoveAllGuestInfos()
        {
            if( mGuestInfos != null )
            {
                for( int index = 0; index < mGuestInfos.Count; ++index )
                {
                    mGuestInfos[ index ] = null;
                }
                
                mGuestInfos.Clear();
                mGuestInfos = null;
            }
            
            mGuestInfos = new List<SCUserPoolPartyGuestInfo>();
        }

        /// <summary>
        /// Returns the first special recipe request whose table entity id equals inId, or null.
        /// </summary>
        private SCUserPoolPartyRecipeRequestInfo GetSpecialRecipeRequestInfoWithTableEntityId(int inId)
        {
            SCUserPoolPartyRecipeRequestInfo returnInfo = null;
            
            foreach( SCUserPoolPartyRecipeRequestInfo requestInfo in mSpecialRecipeRequestInfos )
            {
                if( requestInfo.GetTableEntityId() == inId )
                {
                    returnInfo = requestInfo;
                    break;
                }
            }
            
            return returnInfo;
        }

        public void AddSpecialRecipeRequestInfo( SCUserPoolPartyRecipeRequestInfo inRequestInfo )
        {
            if( inRequestInfo != null )
            {
                mSpecialRecipeRequestInfos.Add( inRequestInfo );
            }
        }

        /// <summary>
        /// Same replace-rather-than-clear behaviour as RemoveAllRecipeInfos, applied to the request
        /// list.
        /// </summary>
        public void RemoveAllSpecialRecipeRequestInfos()
        {
            if( mSpecialRecipeRequestInfos != null )
            {
                for( int index = 0; index < mSpecialRecipeRequestInfos.Count; ++index )
                {
                    mSpecialRecipeRequestInfos[ index ] = null;
                }
                
                mSpecialRecipeRequestInfos.Clear();
                mSpecialRecipeRequestInfos = null;
            }
            
            mSpecialRecipeRequestInfos = new List<SCUserPoolPartyRecipeRequestInfo>();
        }

        public void AddGuestHappinessBubbleInfo( SCUserPoolPartyGuestHappinessBubbleInfo inBubbleInfo )
        {
            if( inBubbleInfo != null )
            {
                mGuestHappinessBubbleInfos.Add( inBubbleInfo );
            }
        }

        /// <summary>
        /// Same replace-rather-than-clear behaviour as RemoveAllRecipeInfos, applied to the bubble
        /// list.
        /// </summary>
        public void RemoveAllGuestHappinessBubbleInfos()
        {
            if( mGuestHappinessBubbleInfos != null )
            {
                for( int index = 0; index < mGuestHappinessBubbleInfos.Count; ++index )
                {
                    mGuestHappinessBubbleInfos[ index ] = null;
                }
                
                mGuestHappinessBubbleInfos.Clear();
                mGuestHappinessBubbleInfos = null;
            }
            
            mGuestHappinessBubbleInfos = new List<SCUserPoolPartyGuestHappinessBubbleInfo>();
        }
    }
}

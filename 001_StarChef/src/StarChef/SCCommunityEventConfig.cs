/*
 * Turns one community event definition, a dictionary tree from a JSON parser, into fields, writes
 * it back out with the same short keys, and answers time and level lookups against it.
 * LoadFromJson sets each scalar only when its key is present, but it always clears and rebuilds
 * the five collections. A second load therefore replaces every table while keeping earlier scalar
 * values whose keys are absent. Goal and reward entries are parsed and written by
 * SCCommunityEventGoalConfig and SCCommunityEventRewardConfig. The level lookups scan the stored
 * entries backward from the end, so they rely on the source listing entries by ascending level.
 * The time checks read SCGameTimeManager's current time.
 */
using System.Collections;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Linq;
using System;
// --------------------------------------------------------------------------

namespace StarChef
{
	public class SCCommunityEventConfig
	{
		protected int 								mEventId;
		protected int 								mEventType;
		protected int 								mTargetType;
		protected int 								mLevel;
		protected int 								mSinkItemId;
		protected int 								mSinkItemCount;
		protected int 								mBufferDuration;
		protected double 							mStartTime;
		protected double 							mNewParticipationEndTime;
		protected double 							mEndTime;
		protected string							mTextKeySuffix;
		/// <summary>
		/// Maps level (a boxed int key) to a count (a boxed int value) in JSON order; the backward
		/// scans rely on that order, and the lookups unbox with (int) casts.
		/// </summary>
		protected OrderedDictionary					mMaxSinkCountInfos;
		protected OrderedDictionary					mEligibilityGoalInfos;
		/// <summary>
		/// Maps a graphics id to a list holding exactly one path; when an id repeats, the first
		/// entry loaded is kept.
		/// </summary>
		protected Dictionary<int, List<string>> 	mGraphicsInfos;
        /// <summary>
        /// Kept in JSON order, and GetPersonalGoalConfigsForLevel expects entries grouped by
        /// ascending level; any goal loaded with id 0 has been given its 1-based position as id.
        /// </summary>
        protected List<SCCommunityEventGoalConfig>	mPersonalGoalConfigs;
		protected List<SCCommunityEventRewardConfig>mRewardConfigs;
		protected List<SCCommunityEventRewardConfig>mLeaderboardRewardConfigs;

		// ----------------------------------------
		public SCCommunityEventConfig()
		{
			// mTextKeySuffix is left null until "tks" is loaded; C# concatenation treats null as
			// empty, so GetTextKey then returns its argument unchanged.
			mEventId = 0;
			mEventType = 0;
			mTargetType = 0;
			mLevel = 0;
			mSinkItemId = 0;
			mSinkItemCount = 0;
			mBufferDuration = 0;
			mStartTime = 0.0;
			mNewParticipationEndTime = 0.0;
			mEndTime = 0.0;

			mMaxSinkCountInfos = new OrderedDictionary();
			mMaxSinkCountInfos.Clear();
			mEligibilityGoalInfos = new OrderedDictionary();
			mEligibilityGoalInfos.Clear();
			mGraphicsInfos = new Dictionary<int, List<string>>();
			mGraphicsInfos.Clear();
			mPersonalGoalConfigs = new List<SCCommunityEventGoalConfig>();
			mPersonalGoalConfigs.Clear();
			mRewardConfigs = new List<SCCommunityEventRewardConfig>();
			mRewardConfigs.Clear();
			mLeaderboardRewardConfigs = new List<SCCommunityEventRewardConfig>();
			mLeaderboardRewardConfigs.Clear();
		}
		
		// ----------------------------------------
		~SCCommunityEventConfig()
		{
			
		}
		
		// ----------------------------------------
		public void LoadFromJson( Dictionary<string, object> inJsonValue )
		{
			// A null input leaves the whole object as it was, collections included.
			if ( inJsonValue != null )
			{
				if( inJsonValue.ContainsKey("id") )
				{
					// Convert accepts whichever boxed numeric type or numeric string the parser
					// produced; fractional numbers are rounded to the nearest int, with halves
					// going to the even neighbour.
					mEventId = Convert.ToInt32(inJsonValue["id"]);
				}
				if( inJsonValue.ContainsKey("t_t") )
				{
					mTargetType = Convert.ToInt32(inJsonValue["t_t"]);
				}
				if( inJsonValue.ContainsKey("t") )
				{
					mEventType = Convert.ToInt32(inJsonValue["t"]);
				}
				if( inJsonValue.ContainsKey("l") )
				{
					mLevel = Convert.ToInt32(inJsonValue["l"]);
				}
				if( inJsonValue.ContainsKey("si_id") )
				{
					mSinkItemId = Convert.ToInt32(inJsonValue["si_id"]);
				}
				if( inJsonValue.ContainsKey("si_c") )
				{
					mSinkItemCount = Convert.ToInt32(inJsonValue["si_c"]);
				}
				if( inJsonValue.ContainsKey("b_d") )
				{
					mBufferDuration = Convert.ToInt32(inJsonValue["b_d"]);
				}
				if( inJsonValue.ContainsKey("s_t") )
				{
					mStartTime = Convert.ToDouble(inJsonValue["s_t"]);
				}
				if( inJsonValue.ContainsKey("n_p_e_t") )
				{
					mNewParticipationEndTime = Convert.ToDouble(inJsonValue["n_p_e_t"]);
				}
				if( inJsonValue.ContainsKey("e_t") )
				{
					mEndTime = Convert.ToDouble(inJsonValue["e_t"]);
				}
				if( inJsonValue.ContainsKey("tks") )
				{
					mTextKeySuffix = Convert.ToString(inJsonValue["tks"]);
				}	

				mMaxSinkCountInfos.Clear();
				if( inJsonValue.ContainsKey("m_s_t") )
				{
					// The value must be a List<object> of dictionaries; any other type leaves null
					// here, and the Count read then throws.
					List<object> lMaxSinkInfoList = inJsonValue["m_s_t"] as List<object>;
					for(int i=0; i<lMaxSinkInfoList.Count; i++)
					{
						Dictionary<string, object> lMaxSinkInfoDict = lMaxSinkInfoList[i] as Dictionary<string, object>;

						int lLevel = 0;
						int lValue = 0;
						if( lMaxSinkInfoDict.ContainsKey("l") )
						{
							lLevel = Convert.ToInt32(lMaxSinkInfoDict["l"]);
						}
						if( lMaxSinkInfoDict.ContainsKey("c") )
						{
							lValue = Convert.ToInt32(lMaxSinkInfoDict["c"]);	
						}

						// OrderedDictionary.Add throws on a repeated key, so each level may appear
						// only once, and an entry without "l" takes level 0. For example,
						// [{l:1,c:5},{l:10,c:8}] stores 1→5 and then 10→8.
						mMaxSinkCountInfos.Add(lLevel, lValue);
					}
				}

				mEligibilityGoalInfos.Clear();
				if( inJsonValue.ContainsKey("e_gs") )
				{
					List<object> lEligibilityGoalInfoList = inJsonValue["e_gs"] as List<object>;
					for(int i=0; i<lEligibilityGoalInfoList.Count; i++)
					{
						Dictionary<string, object> lEligibilityGoalInfoDict = lEligibilityGoalInfoList[i] as Dictionary<string, object>;
						
						int lLevel = 0;
						int lValue = 0;
						if( lEligibilityGoalInfoDict.ContainsKey("l") )
						{
							lLevel = Convert.ToInt32(lEligibilityGoalInfoDict["l"]);
						}
						if( lEligibilityGoalInfoDict.ContainsKey("c") )
						{
							lValue = Convert.ToInt32(lEligibilityGoalInfoDict["c"]);	
						}
						
						// Like the sink table, a repeated level throws and order is preserved;
						// GetEligibilitySinkCountForLevel uses the first entry as a fallback.
						mEligibilityGoalInfos.Add(lLevel, lValue);
					}
				}

				mPersonalGoalConfigs.Clear();
				if (inJsonValue.ContainsKey ("p_gs")) 
				{
					List<object> lGoalList = inJsonValue["p_gs"] as List<object>;
					for (int i = 0; i < lGoalList.Count; i++)
					{
						SCCommunityEventGoalConfig lNewGoal = new SCCommunityEventGoalConfig();
						lNewGoal.LoadFromJson(lGoalList[i] as Dictionary<string, object>);
						// An id of 0, whether absent or given as 0, is replaced by the goal's
						// 1-based position, so the third goal in the list without an id becomes 3.
						if (lNewGoal.GetId () == 0)
						{
							lNewGoal.SetId (i + 1);
						}
						mPersonalGoalConfigs.Add(lNewGoal);
					}
				}

				mRewardConfigs.Clear();
				if( inJsonValue.ContainsKey("rs") )
				{
					List<object> lRewardList = inJsonValue["rs"] as List<object>;
					for(int i=0; i<lRewardList.Count; i++)
					{
						SCCommunityEventRewardConfig lNewReward = new SCCommunityEventRewardConfig();
						lNewReward.LoadFromJson(lRewardList[i] as Dictionary<string, object>);
						mRewardConfigs.Add(lNewReward);
					}
				}	

				mLeaderboardRewardConfigs.Clear();
				if( inJsonValue.ContainsKey("lrs") )
				{
					List<object> lRewardList = inJsonValue["lrs"] as List<object>;
					for(int i=0; i<lRewardList.Count; i++)
					{
						SCCommunityEventRewardConfig lNewReward = new SCCommunityEventRewardConfig();
						lNewReward.LoadFromJson(lRewardList[i] as Dictionary<string, object>);
						mLeaderboardRewardConfigs.Add(lNewReward);
					}
				}	

				mGraphicsInfos.Clear();
				if( inJsonValue.ContainsKey("grs") )
				{
					List<object> lGraphicsList = inJsonValue["grs"] as List<object>;
					for(int i=0; i<lGraphicsList.Count; i++)
					{
						Dictionary<string, object> lGraphicsInfoDict = lGraphicsList[i] as Dictionary<string, object>;

						int lAddLevel = 0;
						List<string> lGraphicPaths = new List<string>();
						string lGraphicPath = string.Empty;

						if( lGraphicsInfoDict.ContainsKey("id") )
						{
							lAddLevel = Convert.ToInt32(lGraphicsInfoDict["id"]);
						}
						if( lGraphicsInfoDict.ContainsKey("p") )
						{
							lGraphicPath = Convert.ToString(lGraphicsInfoDict["p"]);	
						}

						// Paths that SCUtilities.IsAssetPath rejects are treated as relative to
						// the fixed image folder and get it as a prefix.
						if(!SCUtilities.IsAssetPath(lGraphicPath))
						{
							lGraphicPath = "assets/images/ui_graphics/charity_scene/" + lGraphicPath;
						}

						lGraphicPaths.Add(lGraphicPath);

						// Duplicate ids are skipped rather than merged, so only the first path for
						// each id survives, and an entry without "id" uses key 0.
						if( !mGraphicsInfos.ContainsKey(lAddLevel) )
						{
							mGraphicsInfos.Add(lAddLevel, lGraphicPaths);
						}
					}
				}	
            }
        }

		// ----------------------------------------
		public void StartSaveToJSONWriter(Dictionary<string, object> inWriter)
		{
		}
		
		// ----------------------------------------
		public void SaveToJSONWriter(Dictionary<string, object> inWriter)
		{
			// Add throws if inWriter already holds any of these keys, so the caller passes a fresh
			// dictionary. The keys match those LoadFromJson reads, but the nested values written
			// below are arrays or typed lists rather than List<object>. They reload only after
			// being turned into JSON text and parsed again.
			inWriter.Add("id", mEventId);
			inWriter.Add("t", mEventType);
			inWriter.Add("t_t", mTargetType);
			inWriter.Add("l", mLevel);
			inWriter.Add("si_id", mSinkItemId);
			inWriter.Add("si_c", mSinkItemCount);
			inWriter.Add("b_d", mBufferDuration);
			inWriter.Add("s_t", mStartTime);
			inWriter.Add("n_p_e_t", mNewParticipationEndTime);
			inWriter.Add("e_t", mEndTime);
			inWriter.Add("tks", mTextKeySuffix);

			List<Dictionary<string, object>> lMaxSinkInfoList = new List<Dictionary<string, object>>();
			for(int i=0; i<mMaxSinkCountInfos.Count; i++)
			{
				Dictionary<string, object> lMaxSinkInfoDict = new Dictionary<string, object>();
				// Cast plus ElementAt re-enumerates from the start on every call, so this loop
				// costs quadratic time in the entry count; it keeps insertion order.
				lMaxSinkInfoDict.Add("l", mMaxSinkCountInfos.Cast<DictionaryEntry>().ElementAt(i).Key);
				lMaxSinkInfoDict.Add("c", mMaxSinkCountInfos.Cast<DictionaryEntry>().ElementAt(i).Value);
				lMaxSinkInfoList.Add(lMaxSinkInfoDict);
			}
			inWriter.Add("m_s_t", lMaxSinkInfoList.ToArray());

			List<Dictionary<string, object>> lEligibilityGoalInfoList = new List<Dictionary<string, object>>();
			for(int i=0; i<mEligibilityGoalInfos.Count; i++)
			{
				Dictionary<string, object> lEligibilityGoalInfoDict = new Dictionary<string, object>();
				lEligibilityGoalInfoDict.Add("l", mEligibilityGoalInfos.Cast<DictionaryEntry>().ElementAt(i).Key);
				lEligibilityGoalInfoDict.Add("c", mEligibilityGoalInfos.Cast<DictionaryEntry>().ElementAt(i).Value);
				lEligibilityGoalInfoList.Add(lEligibilityGoalInfoDict);
			}
			inWriter.Add("e_gs", lEligibilityGoalInfoList.ToArray());

			List<Dictionary<string, object>> lGoalJsonList = new List<Dictionary<string, object>> ();
            foreach (SCCommunityEventGoalConfig lGoal in mPersonalGoalConfigs)
			{
				Dictionary<string, object> lGoalJson = new Dictionary<string, object> ();
				lGoal.SaveToJSONWriter (lGoalJson);
				lGoalJsonList.Add (lGoalJson);
			}
			inWriter.Add ("p_gs", lGoalJsonList);

			List<Dictionary<string, object>> lRewardJsonList = new List<Dictionary<string, object>> ();
            foreach (SCCommunityEventRewardConfig lReward in mRewardConfigs)
			{
				Dictionary<string, object> lRewardJson = new Dictionary<string, object> ();
				lReward.SaveToJSONWriter (lRewardJson);
				lRewardJsonList.Add (lRewardJson);
			}
			inWriter.Add ("rs", lRewardJsonList);

			List<Dictionary<string, object>> lLeaderRewardJsonList = new List<Dictionary<string, object>> ();
            foreach (SCCommunityEventRewardConfig lReward in mLeaderboardRewardConfigs)
			{
				Dictionary<string, object> lRewardJson = new Dictionary<string, object> ();
				lReward.SaveToJSONWriter (lRewardJson);
				lLeaderRewardJsonList.Add (lRewardJson);
			}
			inWriter.Add ("lrs", lLeaderRewardJsonList);

			List<Dictionary<string, object>> lGraphicsInfoList = new List<Dictionary<string, object>>();
			for(int i=0; i<mGraphicsInfos.Count; i++)
			{
				Dictionary<string, object> lGraphicsInfoDict = new Dictionary<string, object>();
				lGraphicsInfoDict.Add("id", mGraphicsInfos.ElementAt(i).Key);
				// Only the first path of each id is written, which matches the single path stored
				// per id when loading.
				lGraphicsInfoDict.Add("p", mGraphicsInfos.ElementAt(i).Value.FirstOrDefault());
				lGraphicsInfoList.Add(lGraphicsInfoDict);
			}
			inWriter.Add("grs", lGraphicsInfoList.ToArray());
		}
		
		// ----------------------------------------
		public void EndSaveToJSONWriter(Dictionary<string,object> inWriter)
		{
			
		}

		// ----------------------------------------
		public bool CanParticipate()
		{
			// Both bounds are inclusive. With start 100 and new-participation end 200, it is true
			// at 100 and at 200 and false at 201; the current time is read separately for each
			// comparison.
			return ((GetStartTime() <= SCGameTimeManager.Instance().GetCurrentTime()) && (SCGameTimeManager.Instance().GetCurrentTime() <= GetNewParticipationEndTime()));
		}

		public bool IsEnabled()
		{
			// Only target type 2 counts as enabled; every other value, including the default 0, is
			// disabled.
			return (mTargetType == 2);
		}

		public bool IsActive()
		{
			return ((GetStartTime() <= SCGameTimeManager.Instance().GetCurrentTime()) && (SCGameTimeManager.Instance().GetCurrentTime() <= GetEndTime()));
		}

		// -----------------------------------------
		public double GetRemainingTime()
		{
			// The result is negative once the end has passed: with end 500 and now 520 it returns
			// -20.
			return GetEndTime() - SCGameTimeManager.Instance().GetCurrentTime();
		}
		/// <summary>
		/// If no suffix was loaded, this returns inKey unchanged.
		/// </summary>
		public string GetTextKey(string inKey)
		{
			return inKey + GetTextKeySuffix();
		}
		public int GetMaxSinkCountAtATimeForLevel(int inLevel)
		{
			int lMaxSinkCount = 0;
			// Walks backward to the last entry whose level is at most inLevel. With 1→5 and 10→8,
			// level 12 gives 8, level 5 gives 5, and level 0 gives 0 because no entry qualifies.
			for(int i=mMaxSinkCountInfos.Count-1; i>=0; i--)
			{
			    if((int)(mMaxSinkCountInfos.Cast<DictionaryEntry>().ElementAt(i).Key) <= inLevel)
				{
					lMaxSinkCount = (int)(mMaxSinkCountInfos.Cast<DictionaryEntry>().ElementAt(i).Value);
					break;
				}
			}
			return lMaxSinkCount;
		}
		public int GetEligibilitySinkCountForLevel(int inLevel)
		{
			int lEligibilitySinkCount = 0;
			for(int i=mEligibilityGoalInfos.Count-1; i>=0; i--)
			{
				// Unlike the max-sink lookup, the i == 0 clause makes the first entry a fallback.
				// With 1→5 and 10→8, level 0 returns 5 instead of 0; only an empty table yields 0.
				if((int)(mEligibilityGoalInfos.Cast<DictionaryEntry>().ElementAt(i).Key) <= inLevel || i == 0)
				{
					lEligibilitySinkCount = (int)(mEligibilityGoalInfos.Cast<DictionaryEntry>().ElementAt(i).Value);
					break;
				}
			}
			return lEligibilitySinkCount;
		}
		public List<string> GetGraphicsWithId( int inId )
		{
			List<string> lGraphicPaths = new List<string> ();
			lGraphicPaths.Clear();

			if(mGraphicsInfos.ContainsKey(inId))
			{
				// This returns the stored list itself, so changes made by the caller alter the
				// config; an unknown id gets a new empty list.
				lGraphicPaths = mGraphicsInfos[inId];
			}

			return lGraphicPaths;
		}
		public List<SCCommunityEventGoalConfig> GetPersonalGoalConfigsForLevel( int inLevel )
		{
			List<SCCommunityEventGoalConfig> lGoals = new List<SCCommunityEventGoalConfig> ();
			lGoals.Clear ();
            // Scanning backward, this collects the run of goals sharing the highest level that is
            // at most inLevel. Each goal is inserted at the front to keep file order, and the scan
            // stops at the first qualifying goal of a different level. For goals with levels
            // [1,1,5,5,5], inLevel 7 returns the three level-5 goals and inLevel 3 returns the two
            // level-1 goals.
            for (int i = mPersonalGoalConfigs.Count() - 1; i >= 0; i--)
			{
                if (mPersonalGoalConfigs[i].GetLevel() <= inLevel)
				{
					if (lGoals.Count () != 0 && lGoals [0].GetLevel () != mPersonalGoalConfigs [i].GetLevel ())
					{
						break;
					}
                    lGoals.Insert(0, mPersonalGoalConfigs[i]);
				}
			}
			return lGoals;
		}
		public SCCommunityEventGoalConfig GetNextPersonalGoalConfigForLevel( int inLevel, int inSinkCount )
		{
            SCCommunityEventGoalConfig lGoal = null;
			List<SCCommunityEventGoalConfig> lGoals = GetPersonalGoalConfigsForLevel(inLevel);
			// This returns the first goal in that tier whose count exceeds inSinkCount. With
			// counts 10, 20 and 30, a sink count of 20 gives the 30 goal; 30 or more gives null.
			for(int i=0; i < lGoals.Count(); i++)
			{
				if (inSinkCount < lGoals[i].GetCount())
				{
                    lGoal = lGoals[i];
					break;
				}
			}
			return lGoal;
		}
		public SCCommunityEventRewardConfig GetRewardConfigForLevel( int inLevel )
		{
			SCCommunityEventRewardConfig lRewardDesired = null;
			// This returns the last reward whose level is at most inLevel, or null if every
			// reward's level is higher.
			for(int i = mRewardConfigs.Count() -1; i >= 0; i--)
			{
				if(mRewardConfigs[i].GetLevel() <= inLevel)
				{
					lRewardDesired = mRewardConfigs[i];
					break;
				}
			}
			return lRewardDesired;
		}
		public SCCommunityEventRewardConfig GetLeaderboardRewardConfigForLevel( int inLevel, int inRank )
		{
			SCCommunityEventRewardConfig lRewardDesired = null;
			for(int i = mLeaderboardRewardConfigs.Count() -1; i >= 0; i--)
			{
				// Besides the level bound, the rank must match exactly, so a rank with no entry at
				// or below the level yields null.
				if(mLeaderboardRewardConfigs[i].GetLevel() <= inLevel && mLeaderboardRewardConfigs[i].GetRank() == inRank)
				{
					lRewardDesired = mLeaderboardRewardConfigs[i];
					break;
				}
			}
			return lRewardDesired;
		}

		// ----------------------------------------
		public int GetEventId()
		{
			return mEventId;
		}
		public int GetEventType()
		{
			return mEventType;
		}
		public int GetTargetType()
		{
			return mTargetType;
		}
		public int GetLevel()
		{
			return mLevel;
		}
		public int GetSinkItemId()
		{
			return mSinkItemId;
		}
		public int GetSinkItemCount()
		{
			return mSinkItemCount;
		}
		public int GetBufferDuration()
		{
			return mBufferDuration;
		}
		public double GetStartTime()
		{
			return mStartTime;
		}
		public double GetNewParticipationEndTime()
		{
			return mNewParticipationEndTime;
		}
		public double GetEndTime()
		{
			return mEndTime;
		}
		public string GetTextKeySuffix()
		{
			return mTextKeySuffix;
		}
        /// <summary>
        /// These return the internal lists, so callers that modify them change this config.
        /// </summary>
        public List<SCCommunityEventGoalConfig> GetPersonalGoalConfigs()
        {
            return mPersonalGoalConfigs;
        }
		public List<SCCommunityEventRewardConfig> GetRewardConfigs()
		{
			return mRewardConfigs;
		}
		public List<SCCommunityEventRewardConfig> GetLeaderboardRewardConfigs()
		{
			return mLeaderboardRewardConfigs;
		}
	}
}

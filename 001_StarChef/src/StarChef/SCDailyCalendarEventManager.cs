/*
 * Keeps the player's daily calendar event in one shared instance: an event detail with its goal
 * list, one record per event day, and decor or mystery-box reward slots. State is restored from
 * and written to nested string-keyed dictionaries under "dly_cal_det", and the save method writes
 * the same keys the load method reads. SetupDailyCalendarEvent builds a new event in a fixed
 * order: clear, create the detail and day records, pick crop and recipe goals, then build reward
 * slots. CheckForNewDay moves the event forward by comparing the stored day's start time with the
 * game clock, marking skipped days and choosing dialogs. Other members query or change these lists
 * by day number or reward index, post friend-progress requests and schedule local notifications.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using UnityEngine;

using Neuron;

namespace  StarChef
{
	/// <summary>
	/// The collections are created in the constructor and afterwards only cleared or appended to,
	/// never replaced, so loops over them never meet a null list. The event detail is the one part
	/// that is null whenever no event exists, and many members read it without a check.
	/// </summary>
	public class SCDailyCalendarEventManager
	{
		// this is useful for storing the single chef challenge state

		private static readonly SCDailyCalendarEventManager instance = new SCDailyCalendarEventManager();

		/// <summary>
		/// Set only by loading, by the constructor and by DeleteInstance, and written back under
		/// "dly_cal_hs_crtd_evt" on every save.
		/// </summary>
		private bool mHasCreatedDailyCalendarEvent;
		/// <summary>
		/// Filled from the saved "dly_cal_trgt_usr" value or from the server's "trgt_usr".
		/// CreateDailyCalendarEvent copies it into the new event detail and then resets it to
		/// false, so a true value applies to one created event only.
		/// </summary>
		private bool mIsSpecificTargetedUser;
		/// <summary>
		/// Stays 0 until LoadEasyPercentageFromJson finds "esy_perc"; within this class it is only
		/// handed out by GetEasyPercentage.
		/// </summary>
		private int mEasyPerc;

		/// <summary>
		/// Crop ids gathered by GetEligibleCropList. GetEligibleRecipeList drops recipes whose
		/// associated items include any of these ids, so the crop pass must run before the recipe
		/// pass, as AddRecipeAndCropGoalInfo does. It holds every crop that passed the filters, not
		/// only the crops that were finally drawn.
		/// </summary>
		private List<uint> mSelectedCropGoalInfo;
		/// <summary>
		/// Lookups by day walk this list and take the first record whose mDayNumber matches,
		/// returning a default when none does, so the order and uniqueness of day numbers decide
		/// which record is read.
		/// </summary>
		private List<SCDailyCalendarDayInfo> mDailyCalendarDayInfoList;
		private SCDailyCalendarEventDetail mDailyCalendarEventDetail;
		/// <summary>
		/// Slots are addressed by their mIndex. CheckForDecorOrMystryRewardUnlock also uses that
		/// value as a list position, which matches when the slots were built by
		/// GenerateDecorOrMystryRewardInfo on an empty list.
		/// </summary>
		private List<SCDailyCalendarDecorOrMystryRewardInfo> mDailyCalendarDecorOrMystryRewardInfoList;

		/// <summary>
		/// Maps a friend's Facebook id to that friend's reported day. Entries are added or
		/// overwritten by server responses and never removed after construction.
		/// </summary>
		private Dictionary<string, int> mFbFriendsProgress;

		public static SCDailyCalendarEventManager Instance
		{
			get
			{
				return instance;
			}
		}

		/// <summary>
		/// Leaves the manager with no event detail and empty collections; the targeted-user flag
		/// and the easy percentage keep their default false and 0.
		/// </summary>
		public SCDailyCalendarEventManager()
		{
			mHasCreatedDailyCalendarEvent = false;
			mDailyCalendarEventDetail = null;
			mSelectedCropGoalInfo = new List<uint> ();
			mDailyCalendarDayInfoList = new List<SCDailyCalendarDayInfo> ();

			mDailyCalendarDayInfoList.Clear ();

			mDailyCalendarDecorOrMystryRewardInfoList = new List<SCDailyCalendarDecorOrMystryRewardInfo> ();

			mDailyCalendarDecorOrMystryRewardInfoList.Clear ();

			mFbFriendsProgress = new Dictionary<string, int> ();

			mFbFriendsProgress.Clear ();

		}

		/// <summary>
		/// Returns the live dictionary, so callers see later server updates and any change they
		/// make lands in this manager's state.
		/// </summary>
		public Dictionary<string, int> GetFbFriendsProgress()
		{
			return mFbFriendsProgress;
		}

		/// <summary>
		/// Finalizer that empties the event detail and the day and reward lists through
		/// ClearDailyCalendarEvent when the garbage collector finalizes the object.
		/// </summary>
		~SCDailyCalendarEventManager()
		{
			ClearDailyCalendarEvent ();
		}

		/// <summary>
		/// Keeps the singleton itself and only resets the created flag and clears the event data.
		/// The targeted-user flag, easy percentage, friend progress and crop selection keep their
		/// values.
		/// </summary>
		public void DeleteInstance()
		{
			mHasCreatedDailyCalendarEvent = false;

			ClearDailyCalendarEvent ();
		}

		/// <summary>
		/// Reads the "dly_cal_det" dictionary. A null input or a missing key leaves all state as it
		/// is. Each section, event detail, day list or reward list, is replaced only when its own
		/// key is present, so a save without a day list keeps the day records already in memory.
		/// Within an entry, every missing field falls back to 0, 0.0 or false.
		/// </summary>
		public void LoadSavedDailyCalendarEventDetails(Dictionary<string, object> inJsonObject)
		{
			if (inJsonObject != null && inJsonObject.ContainsKey ("dly_cal_det")) {
				Dictionary<string, object> mainJson = inJsonObject ["dly_cal_det"] as Dictionary<string, object>;

				if (mainJson.ContainsKey ("dly_cal_evt_det")) {
					Dictionary<string, object> dailyCalEventDetailJson = mainJson ["dly_cal_evt_det"] as Dictionary<string, object>;

					// A new detail object replaces any previous one. mIsTargetedUser is not part
					// of this format, so a restored detail keeps whatever value the new object
					// starts with, not the value CreateDailyCalendarEvent set.
					mDailyCalendarEventDetail = new SCDailyCalendarEventDetail ();

					// Explicit defaults, so that a key missing from the saved entry yields zero
					// instead of a stale value.
					mDailyCalendarEventDetail.mEventId = 0;
					mDailyCalendarEventDetail.mEventStartTime = 0.0;
					mDailyCalendarEventDetail.mDayNumber = 0;
					mDailyCalendarEventDetail.mBlockToCollectCount = 0;
					mDailyCalendarEventDetail.mBlockCollectedCount = 0;
					mDailyCalendarEventDetail.mBundleType = 0;
					mDailyCalendarEventDetail.mBundleSize = 0;

					if (dailyCalEventDetailJson.ContainsKey ("evnt_id")) {
						mDailyCalendarEventDetail.mEventId = System.Convert.ToInt32 (dailyCalEventDetailJson ["evnt_id"]);
					}

					if (dailyCalEventDetailJson.ContainsKey ("strt_tim")) {
						mDailyCalendarEventDetail.mEventStartTime = System.Convert.ToDouble (dailyCalEventDetailJson ["strt_tim"]);
					}

					if (dailyCalEventDetailJson.ContainsKey ("evnt_dur")) {
						// The "evnt_dur" key carries the current day number; the save method
						// writes mDayNumber under the same key, so a save and load round trip
						// keeps the day.
						mDailyCalendarEventDetail.mDayNumber = System.Convert.ToInt32 (dailyCalEventDetailJson ["evnt_dur"]);
					}

					if (dailyCalEventDetailJson.ContainsKey ("evnt_blk_to_clt_cnt")) {
						mDailyCalendarEventDetail.mBlockToCollectCount = System.Convert.ToInt32 (dailyCalEventDetailJson ["evnt_blk_to_clt_cnt"]);
					}

					if (dailyCalEventDetailJson.ContainsKey ("evnt_blk_cltd_cnt")) {
						mDailyCalendarEventDetail.mBlockCollectedCount = System.Convert.ToInt32 (dailyCalEventDetailJson ["evnt_blk_cltd_cnt"]);
					}

					if (dailyCalEventDetailJson.ContainsKey ("evnt_bdl_type")) {
						mDailyCalendarEventDetail.mBundleType = System.Convert.ToInt32 (dailyCalEventDetailJson ["evnt_bdl_type"]);
					}

					if (dailyCalEventDetailJson.ContainsKey ("evnt_bdl_size")) {
						mDailyCalendarEventDetail.mBundleSize = System.Convert.ToInt32 (dailyCalEventDetailJson ["evnt_bdl_size"]);
					}

					// Daily Calendar Goal List
					if (dailyCalEventDetailJson.ContainsKey ("evnt_gl_info_lst")) {
						// A fresh goal list is built only when the key exists, and goals are
						// appended in saved order. That order matters because the goal getters and
						// the coin and XP calculators address goals by index.
						List<object> dailyCalEventGoalInfoList = dailyCalEventDetailJson ["evnt_gl_info_lst"] as List<object>;
						
						mDailyCalendarEventDetail.mDailyCalendarEventGoalInfoList = new List<SCDailyCalendarEventGoalInfo> ();
						
						for (int goalInfoIterator = 0; goalInfoIterator < dailyCalEventGoalInfoList.Count; goalInfoIterator++) {
							Dictionary<string, object> dailyCalEventGoalInfoJson = dailyCalEventGoalInfoList [goalInfoIterator] as Dictionary<string, object>;
							
							SCDailyCalendarEventGoalInfo dailyCalEventGoalInfo = new SCDailyCalendarEventGoalInfo ();

							// Each goal starts at zero so that missing goal fields do not keep
							// values from anywhere else.
							dailyCalEventGoalInfo.mGoalType = 0;
							dailyCalEventGoalInfo.mGoalId = 0;
							dailyCalEventGoalInfo.mGoalReqCnt = 0;
							dailyCalEventGoalInfo.mGoalAddedCnt = 0;

							if (dailyCalEventGoalInfoJson.ContainsKey ("gl_typ")) {
								dailyCalEventGoalInfo.mGoalType = System.Convert.ToInt32 (dailyCalEventGoalInfoJson ["gl_typ"]);
							}
							
							if (dailyCalEventGoalInfoJson.ContainsKey ("gl_itm_id")) {
								dailyCalEventGoalInfo.mGoalId = System.Convert.ToInt32 (dailyCalEventGoalInfoJson ["gl_itm_id"]);
							}
							
							if (dailyCalEventGoalInfoJson.ContainsKey ("gl_itm_req_cnt")) {
								dailyCalEventGoalInfo.mGoalReqCnt = System.Convert.ToInt32 (dailyCalEventGoalInfoJson ["gl_itm_req_cnt"]);
							}
							
							if (dailyCalEventGoalInfoJson.ContainsKey ("gl_itm_add_cnt")) {
								dailyCalEventGoalInfo.mGoalAddedCnt = System.Convert.ToInt32 (dailyCalEventGoalInfoJson ["gl_itm_add_cnt"]);
							}

							mDailyCalendarEventDetail.mDailyCalendarEventGoalInfoList.Add (dailyCalEventGoalInfo);
						}
					}
				}

				// Daily Calendar Day Info List
				if (mainJson.ContainsKey ("dly_cal_day_inf_lst")) {
					List<object> dailyCalDayInfoList = mainJson ["dly_cal_day_inf_lst"] as List<object>;
					// Existing day records are dropped only when a saved list is present; records
					// are then appended in stored order, which is the order
					// GetDailyCalendarDifficultyLevelInfo and the notification scheduler walk them
					// in.
					mDailyCalendarDayInfoList.Clear ();
					
					for (int dayInfoIterator = 0; dayInfoIterator < dailyCalDayInfoList.Count; dayInfoIterator++) {
						Dictionary<string, object> dailyCalDayInfoJson = dailyCalDayInfoList [dayInfoIterator] as Dictionary<string, object>;

						SCDailyCalendarDayInfo dailyCalDayInfo = new SCDailyCalendarDayInfo ();

						// Defaults for every field except mHasShownGoalItemScroll, which is only
						// assigned when "day_hs_shwn_scrll" is present.
						dailyCalDayInfo.mDayNumber = 0;
						dailyCalDayInfo.mHasShownUnlock = false;
						dailyCalDayInfo.mDayStartTime = 0.0;
						dailyCalDayInfo.mGoalStartTime = 0.0;
						dailyCalDayInfo.mGoalStatus = 0;
						dailyCalDayInfo.mDifficultyLevel = 0;
						dailyCalDayInfo.mChefHatRewardCount = 0;
						dailyCalDayInfo.mChefHatSpendCount = 0;
						dailyCalDayInfo.mIsUserProgressSent = false;

						if (dailyCalDayInfoJson.ContainsKey ("day_no")) {
							dailyCalDayInfo.mDayNumber = System.Convert.ToInt32 (dailyCalDayInfoJson ["day_no"]);
						}

						if (dailyCalDayInfoJson.ContainsKey ("day_hs_shwn_unlk")) {
							dailyCalDayInfo.mHasShownUnlock = System.Convert.ToBoolean (dailyCalDayInfoJson ["day_hs_shwn_unlk"]);
						}
						
						if (dailyCalDayInfoJson.ContainsKey ("day_hs_shwn_scrll")) {
							dailyCalDayInfo.mHasShownGoalItemScroll = System.Convert.ToBoolean (dailyCalDayInfoJson ["day_hs_shwn_scrll"]);
						}

						if (dailyCalDayInfoJson.ContainsKey ("day_str_tim")) {
							dailyCalDayInfo.mDayStartTime = System.Convert.ToDouble (dailyCalDayInfoJson ["day_str_tim"]);
						}

						if (dailyCalDayInfoJson.ContainsKey ("gl_str_tim")) {
							dailyCalDayInfo.mGoalStartTime = System.Convert.ToDouble (dailyCalDayInfoJson ["gl_str_tim"]);
						}

						if (dailyCalDayInfoJson.ContainsKey ("gl_stus")) {
							dailyCalDayInfo.mGoalStatus = System.Convert.ToInt32 (dailyCalDayInfoJson ["gl_stus"]);
						}
						
						if (dailyCalDayInfoJson.ContainsKey ("dfly_lvl")) {
							dailyCalDayInfo.mDifficultyLevel = System.Convert.ToInt32 (dailyCalDayInfoJson ["dfly_lvl"]);
						}
						
						if (dailyCalDayInfoJson.ContainsKey ("chf_ht_rwd_cnt")) {
							dailyCalDayInfo.mChefHatRewardCount = System.Convert.ToInt32 (dailyCalDayInfoJson ["chf_ht_rwd_cnt"]);
						}
						
						if (dailyCalDayInfoJson.ContainsKey ("chf_ht_spnd_cnt")) {
							dailyCalDayInfo.mChefHatSpendCount = System.Convert.ToInt32 (dailyCalDayInfoJson ["chf_ht_spnd_cnt"]);
						}

						if (dailyCalDayInfoJson.ContainsKey ("day_usr_prgrs_snt")) {
							dailyCalDayInfo.mIsUserProgressSent = System.Convert.ToBoolean (dailyCalDayInfoJson ["day_usr_prgrs_snt"]);
						}

						mDailyCalendarDayInfoList.Add (dailyCalDayInfo);
					}
				}

				// Daily Calendar Decor Or Mystry Reward Info List
				if (mainJson.ContainsKey ("dly_cal_rwd_inf_lst")) {
					List<object> dailyCalDecorOrMystryRewardInfoList = mainJson ["dly_cal_rwd_inf_lst"] as List<object>;
					// Replaced only when a saved reward list exists. mIndex comes from the save
					// rather than from position, so index-based lookups keep pointing at the same
					// slots they pointed at before saving.
					mDailyCalendarDecorOrMystryRewardInfoList.Clear ();
					
					for (int decorOrMystryRewardInfoIterator = 0; decorOrMystryRewardInfoIterator < dailyCalDecorOrMystryRewardInfoList.Count; decorOrMystryRewardInfoIterator++) {
						Dictionary<string, object> dailyCalDecorOrMystryRewardInfoJson = dailyCalDecorOrMystryRewardInfoList [decorOrMystryRewardInfoIterator] as Dictionary<string, object>;
						
						SCDailyCalendarDecorOrMystryRewardInfo dailyCalDecorOrMystryRewardInfo = new SCDailyCalendarDecorOrMystryRewardInfo ();

						// Zero defaults, so a missing "rwd_stt" leaves the slot at state 0.
						dailyCalDecorOrMystryRewardInfo.mIndex = 0;
						dailyCalDecorOrMystryRewardInfo.mDayNumber = 0;
						dailyCalDecorOrMystryRewardInfo.mRewardType = 0;
						dailyCalDecorOrMystryRewardInfo.mRewardState = 0;
						dailyCalDecorOrMystryRewardInfo.mChefHatToSpend = 0;
						
						if (dailyCalDecorOrMystryRewardInfoJson.ContainsKey ("rwd_indx")) {
							dailyCalDecorOrMystryRewardInfo.mIndex = System.Convert.ToInt32 (dailyCalDecorOrMystryRewardInfoJson ["rwd_indx"]);
						}
						
						if (dailyCalDecorOrMystryRewardInfoJson.ContainsKey ("rwd_day_no")) {
							dailyCalDecorOrMystryRewardInfo.mDayNumber = System.Convert.ToInt32 (dailyCalDecorOrMystryRewardInfoJson ["rwd_day_no"]);
						}
						
						if (dailyCalDecorOrMystryRewardInfoJson.ContainsKey ("rwd_typ")) {
							dailyCalDecorOrMystryRewardInfo.mRewardType = System.Convert.ToInt32 (dailyCalDecorOrMystryRewardInfoJson ["rwd_typ"]);
						}
						
						if (dailyCalDecorOrMystryRewardInfoJson.ContainsKey ("rwd_stt")) {
							dailyCalDecorOrMystryRewardInfo.mRewardState = System.Convert.ToInt32 (dailyCalDecorOrMystryRewardInfoJson ["rwd_stt"]);
						}

						if (dailyCalDecorOrMystryRewardInfoJson.ContainsKey ("rwd_chf_ht_spnd")) {
							dailyCalDecorOrMystryRewardInfo.mChefHatToSpend = System.Convert.ToInt32 (dailyCalDecorOrMystryRewardInfoJson ["rwd_chf_ht_spnd"]);
						}
						
						mDailyCalendarDecorOrMystryRewardInfoList.Add (dailyCalDecorOrMystryRewardInfo);
					}
				}

				// Both flags are read after the lists. A missing key keeps the value already held,
				// so an older save without them does not reset a flag set earlier in the session.
				if (mainJson.ContainsKey ("dly_cal_hs_crtd_evt")) {
					mHasCreatedDailyCalendarEvent = System.Convert.ToBoolean (mainJson ["dly_cal_hs_crtd_evt"]);
				}

				if (mainJson.ContainsKey ("dly_cal_trgt_usr")) {
					mIsSpecificTargetedUser = System.Convert.ToBoolean (mainJson ["dly_cal_trgt_usr"]);
				}
			}
		}

		/// <summary>
		/// Reads only "esy_perc" from the "chef_chlnge" block and ignores the rest of that block,
		/// which SetUpChefChallengeInfo handles.
		/// </summary>
		public void LoadEasyPercentageFromJson(Dictionary<string, object> inJsonValue)
		{
			if (inJsonValue != null && inJsonValue.ContainsKey ("chef_chlnge")) {
				Dictionary<string, object> chefChallengeJson = inJsonValue ["chef_chlnge"] as Dictionary<string, object>;

				if (chefChallengeJson.ContainsKey ("esy_perc")) {
					mEasyPerc = System.Convert.ToInt32 (chefChallengeJson ["esy_perc"]);
				}
			}
		}

		/// <summary>
		/// Copies the targeted-user flag into this manager and forwards the difficulty level and
		/// the per-difficulty cook and grow times to SCUserDetailsManager. GetVariableCropDuration
		/// and GetVariableRecipeDuration read those values back, so this must run before goals are
		/// generated for the values to affect goal sizes. Keys that are absent leave the earlier
		/// values in place.
		/// </summary>
		public void SetUpChefChallengeInfo(Dictionary<string, object> inJsonValue)
		{
			if (inJsonValue != null && inJsonValue.ContainsKey ("chef_chlnge")) {
				Dictionary<string, object> chefChallengeJson = inJsonValue ["chef_chlnge"] as Dictionary<string, object>;

				if (chefChallengeJson.ContainsKey ("trgt_usr")) {
					mIsSpecificTargetedUser = System.Convert.ToBoolean (chefChallengeJson ["trgt_usr"]);
				}
				
				if (chefChallengeJson.ContainsKey ("diff_lvl")) {
					int difficultylevel = System.Convert.ToInt32 (chefChallengeJson ["diff_lvl"]);
					
					SCUserDetailsManager.Instance.SetChefChallengeDifficultyLevel (difficultylevel);
				}
				
				if (chefChallengeJson.ContainsKey ("esy_ck_tm")) {
					int easyCookTime = System.Convert.ToInt32 (chefChallengeJson ["esy_ck_tm"]);
					
					SCUserDetailsManager.Instance.SetChefChallengeEasyCookTime (easyCookTime);
				}
				
				if (chefChallengeJson.ContainsKey ("esy_gr_tm")) {
					int easyGrowTime = System.Convert.ToInt32 (chefChallengeJson ["esy_gr_tm"]);
					
					SCUserDetailsManager.Instance.SetChefChallengeEasyGrowTime (easyGrowTime);
				}
				
				if (chefChallengeJson.ContainsKey ("mdm_ck_tm")) {
					int mediumCookTime = System.Convert.ToInt32 (chefChallengeJson ["mdm_ck_tm"]);
					
					SCUserDetailsManager.Instance.SetChefChallengeMediumCookTime (mediumCookTime);
				}
				
				if (chefChallengeJson.ContainsKey ("mdm_gr_tm")) {
					int mediumGrowTime = System.Convert.ToInt32 (chefChallengeJson ["mdm_gr_tm"]);
					
					SCUserDetailsManager.Instance.SetChefChallengeMediumGrowTime (mediumGrowTime);
				}
				
				if (chefChallengeJson.ContainsKey ("hrd_ck_tm")) {
					int hardCookTime = System.Convert.ToInt32 (chefChallengeJson ["hrd_ck_tm"]);
					
					SCUserDetailsManager.Instance.SetChefChallengeHardCookTime (hardCookTime);
				}
				
				if (chefChallengeJson.ContainsKey ("hrd_gr_tm")) {
					int hardGrowTime = System.Convert.ToInt32 (chefChallengeJson ["hrd_gr_tm"]);
					
					SCUserDetailsManager.Instance.SetChefChallengeHardGrowTime (hardGrowTime);
				}
			}
		}

		/// <summary>
		/// Builds the "dly_cal_det" block that LoadSavedDailyCalendarEventDetails reads. The detail
		/// is written only when an event exists, the day and reward lists only when they are
		/// non-empty, and both flags always. The block is added with Dictionary.Add, which throws
		/// ArgumentException if inWriter already holds "dly_cal_det", so each writer takes one
		/// call.
		/// </summary>
		public void SaveDailyCalendarEventDetailsToJSONWriter(Dictionary<string, object> inWriter, bool inOnlyUpdated, double inToken)
		{
			// Daily Calendar main json
			Dictionary<string, object> mainJsonWriter = new Dictionary<string, object> ();

			if (mDailyCalendarEventDetail != null) {
				// Daily Calendar Event Details
				Dictionary<string, object> currDailyCalendarEventDetailJsonWriter = new Dictionary<string, object> ();
			
				currDailyCalendarEventDetailJsonWriter.Add ("evnt_id", mDailyCalendarEventDetail.mEventId);
				currDailyCalendarEventDetailJsonWriter.Add ("strt_tim", mDailyCalendarEventDetail.mEventStartTime);
				currDailyCalendarEventDetailJsonWriter.Add ("evnt_dur", mDailyCalendarEventDetail.mDayNumber);
				currDailyCalendarEventDetailJsonWriter.Add ("evnt_blk_to_clt_cnt", mDailyCalendarEventDetail.mBlockToCollectCount);
				currDailyCalendarEventDetailJsonWriter.Add ("evnt_blk_cltd_cnt", mDailyCalendarEventDetail.mBlockCollectedCount);
				currDailyCalendarEventDetailJsonWriter.Add ("evnt_bdl_type", mDailyCalendarEventDetail.mBundleType);
				currDailyCalendarEventDetailJsonWriter.Add ("evnt_bdl_size", mDailyCalendarEventDetail.mBundleSize);

				// Daily Calendar Event Goal List
				List<object> currGoalInfoList = new List<object> ();
				
				if (mDailyCalendarEventDetail.mDailyCalendarEventGoalInfoList != null) {
					for (int goalInfoIterator = 0; goalInfoIterator < mDailyCalendarEventDetail.mDailyCalendarEventGoalInfoList.Count; goalInfoIterator++) {
						Dictionary<string, object> currGoalInfoJsonWriter = new Dictionary<string, object> ();

						currGoalInfoJsonWriter.Add ("gl_typ", mDailyCalendarEventDetail.mDailyCalendarEventGoalInfoList[goalInfoIterator].mGoalType);
						currGoalInfoJsonWriter.Add ("gl_itm_id", mDailyCalendarEventDetail.mDailyCalendarEventGoalInfoList[goalInfoIterator].mGoalId);
						currGoalInfoJsonWriter.Add ("gl_itm_req_cnt", mDailyCalendarEventDetail.mDailyCalendarEventGoalInfoList[goalInfoIterator].mGoalReqCnt);
						currGoalInfoJsonWriter.Add ("gl_itm_add_cnt", mDailyCalendarEventDetail.mDailyCalendarEventGoalInfoList[goalInfoIterator].mGoalAddedCnt);

						currGoalInfoList.Add (currGoalInfoJsonWriter);
					}
				}

				// The goal list key is always written, as an empty list when the detail has no
				// goal list, so a detail that was saved always comes back with a goal list.
				currDailyCalendarEventDetailJsonWriter.Add ("evnt_gl_info_lst", currGoalInfoList);

				mainJsonWriter.Add ("dly_cal_evt_det", currDailyCalendarEventDetailJsonWriter);
			}

			// Daily Calendar Day Info List
			if (mDailyCalendarDayInfoList != null && mDailyCalendarDayInfoList.Count > 0) {
				List<object> currDailyCalendarDayInfoList = new List<object> ();

				for (int dayInfoIterator = 0; dayInfoIterator < mDailyCalendarDayInfoList.Count; dayInfoIterator++) {
					Dictionary<string, object> currDayInfoJsonWriter = new Dictionary<string, object> ();

					currDayInfoJsonWriter.Add ("day_no", mDailyCalendarDayInfoList [dayInfoIterator].mDayNumber);
					currDayInfoJsonWriter.Add ("day_hs_shwn_unlk", mDailyCalendarDayInfoList [dayInfoIterator].mHasShownUnlock);
					currDayInfoJsonWriter.Add ("day_hs_shwn_scrll", mDailyCalendarDayInfoList [dayInfoIterator].mHasShownGoalItemScroll);
					currDayInfoJsonWriter.Add ("day_str_tim", mDailyCalendarDayInfoList [dayInfoIterator].mDayStartTime);
					currDayInfoJsonWriter.Add ("gl_str_tim", mDailyCalendarDayInfoList [dayInfoIterator].mGoalStartTime);
					currDayInfoJsonWriter.Add ("gl_stus", mDailyCalendarDayInfoList [dayInfoIterator].mGoalStatus);
					currDayInfoJsonWriter.Add ("dfly_lvl", mDailyCalendarDayInfoList [dayInfoIterator].mDifficultyLevel);
					currDayInfoJsonWriter.Add ("chf_ht_rwd_cnt", mDailyCalendarDayInfoList [dayInfoIterator].mChefHatRewardCount);
					currDayInfoJsonWriter.Add ("chf_ht_spnd_cnt", mDailyCalendarDayInfoList [dayInfoIterator].mChefHatSpendCount);
					currDayInfoJsonWriter.Add ("day_usr_prgrs_snt", mDailyCalendarDayInfoList [dayInfoIterator].mIsUserProgressSent);

					currDailyCalendarDayInfoList.Add (currDayInfoJsonWriter);
				}

				mainJsonWriter.Add ("dly_cal_day_inf_lst", currDailyCalendarDayInfoList);
			}

			// Daily Calendar Decor Or Mystry Reward Info List
			if (mDailyCalendarDecorOrMystryRewardInfoList != null && mDailyCalendarDecorOrMystryRewardInfoList.Count > 0) {
				List<object> currDailyCalendarDecorOrMystryRewardInfoList = new List<object> ();
				
				for (int decorOrMystryRewardInfoIterator = 0; decorOrMystryRewardInfoIterator < mDailyCalendarDecorOrMystryRewardInfoList.Count; decorOrMystryRewardInfoIterator++) {
					Dictionary<string, object> currDecorOrMystryRewardInfoJsonWriter = new Dictionary<string, object> ();
					
					currDecorOrMystryRewardInfoJsonWriter.Add ("rwd_indx", mDailyCalendarDecorOrMystryRewardInfoList [decorOrMystryRewardInfoIterator].mIndex);
					currDecorOrMystryRewardInfoJsonWriter.Add ("rwd_day_no", mDailyCalendarDecorOrMystryRewardInfoList [decorOrMystryRewardInfoIterator].mDayNumber);
					currDecorOrMystryRewardInfoJsonWriter.Add ("rwd_typ", mDailyCalendarDecorOrMystryRewardInfoList [decorOrMystryRewardInfoIterator].mRewardType);
					currDecorOrMystryRewardInfoJsonWriter.Add ("rwd_stt", mDailyCalendarDecorOrMystryRewardInfoList [decorOrMystryRewardInfoIterator].mRewardState);
					currDecorOrMystryRewardInfoJsonWriter.Add ("rwd_chf_ht_spnd", mDailyCalendarDecorOrMystryRewardInfoList [decorOrMystryRewardInfoIterator].mChefHatToSpend);
					
					currDailyCalendarDecorOrMystryRewardInfoList.Add (currDecorOrMystryRewardInfoJsonWriter);
				}
				
				mainJsonWriter.Add ("dly_cal_rwd_inf_lst", currDailyCalendarDecorOrMystryRewardInfoList);
			}

			// Written unconditionally, so these two flags survive a save even when no event
			// exists.
			mainJsonWriter.Add ("dly_cal_hs_crtd_evt", mHasCreatedDailyCalendarEvent);
			mainJsonWriter.Add ("dly_cal_trgt_usr", mIsSpecificTargetedUser);

			// Setup the final json write
			inWriter.Add ("dly_cal_det", mainJsonWriter);
		}

		/// <summary>
		/// Drops the event detail and empties the day and reward lists. The flags, the friend
		/// progress and the crop selection are left alone. SetupDailyCalendarEvent relies on this
		/// before creating a new event, and CalendarEventCompleted calls it after recording the
		/// finished event.
		/// </summary>
		public void ClearDailyCalendarEvent()
		{
			if (mDailyCalendarEventDetail != null) {
				mDailyCalendarEventDetail.mDailyCalendarEventGoalInfoList = null;
				mDailyCalendarEventDetail = null;
			}

			mDailyCalendarDayInfoList.Clear ();
			mDailyCalendarDecorOrMystryRewardInfoList.Clear ();
		}

		public bool IsSpecificTargetedUser()
		{
			return mIsSpecificTargetedUser;
		}

		public void SetSpecificTargetedUser(bool inState)
		{
			mIsSpecificTargetedUser = inState;
		}

		/// <summary>
		/// Returns the shortened goal length from config. It takes the place of a real day whenever
		/// the speed-up setting is on, both here and in the day-counting arithmetic.
		/// </summary>
		public int GetDailyCalendarGoalDurationForUnitTesting()
		{
			return SCGameVariablesConfigManager.Instance().GetDailyCalendarEventGoalDurationForSpeedup ();
		}

		/// <summary>
		/// SC_SECONDS_PER_DAY by default. When the speed-up setting is on, the config value is used
		/// instead; for example, a config value of 600 makes each event day last 600 seconds.
		/// </summary>
		public int GetDailyCalendarGoalDuration()
		{
			int durationToUse = SCUtilities.SC_SECONDS_PER_DAY;

			if (SCGameVariablesConfigManager.Instance ().HasDailyCalendarEventEnabledForSpeedup ()) {
				durationToUse = GetDailyCalendarGoalDurationForUnitTesting();
			}

			return durationToUse;
		}

		/// <summary>
		/// Computes duration minus the gap between day one's goal start and day one's start. With a
		/// day start of 1000, a goal start of 8200 and a duration of 86400 the result is 79200. It
		/// is measured from the stored goal start, not from the current time, so it stays constant
		/// through day one. Without a day one record both times are 0.0 and the full duration is
		/// returned.
		/// </summary>
		public double GetRemainingGoalDurationForDayOne()
		{
			//calculate the last day start time
			double dayStartTime = GetDailyCalendarGoalDayStartTimeForDay (1);
			double goalStartTime = GetDailyCalendarGoalStartTimeForDay (1);
			double goalDuration = GetDailyCalendarGoalDuration ();
			double currDuration = goalDuration - (goalStartTime - dayStartTime);
			
			return currDuration;
		}

		/// <summary>
		/// An event counts as shown only when a detail exists and its id is positive; a detail with
		/// id 0 is treated as no event.
		/// </summary>
		public bool IsShowingAnyDailyCalendarEvent()
		{
			bool bIsEventActive = false;

			if (mDailyCalendarEventDetail != null && mDailyCalendarEventDetail.mEventId > 0) {
				bIsEventActive = true;
			}

			return bIsEventActive;
		}

		/// <summary>
		/// Passes through to the config manager and does not look at this manager's stored event.
		/// </summary>
		public bool IsPreviousDayOfDailyCalendarEvent()
		{
			return SCDailyCalendarEventConfigManager.Instance.IsPreviousDayOfDailyCalendarEvent ();
		}

		/// <summary>
		/// Config-level check that does not look at this manager's stored event.
		/// </summary>
		public bool HasAnyDailyCalendarEvent()
		{
			return SCDailyCalendarEventConfigManager.Instance.HasAnyDailyCalendarEvent ();
		}

		/// <summary>
		/// Uses the config's current event id, which can differ from the id of the stored event.
		/// </summary>
		public bool HasShownCurrentDailyCalendarEvent()
		{
			return SCUserDetailsManager.Instance.HasShownDailyCalendarEventWithId (SCDailyCalendarEventConfigManager.Instance.GetCurrentCalendarEventId ());
		}

		/// <summary>
		/// Searches the config's reward-day list for the stored event, stopping at the first match.
		/// Returns false when no event exists.
		/// </summary>
		public bool IsDailyCalendarRewardDay(int inDay)
		{
			bool bisDaySet = false;

			if(mDailyCalendarEventDetail != null) {
				List<int> mRewardDayList = SCDailyCalendarEventConfigManager.Instance.GetRewardDayList (mDailyCalendarEventDetail.mEventId);

				for (int idxRewardDay = 0; idxRewardDay < mRewardDayList.Count; idxRewardDay++) {
					if (mRewardDayList [idxRewardDay] == inDay) {
						bisDaySet = true;
						break;
					}
				}
			}

			return bisDaySet;
		}

		public double GetPreviewDuration()
		{

			// The event that comes after the coming-soon state decides the preview window; the
			// result is its start date minus its preview start time.
			int eventId = SCDailyCalendarEventConfigManager.Instance.GetEventIdForEventAfterComingSoon ();
			
			double dPreviewStartTime = SCDailyCalendarEventConfigManager.Instance.GetCalendarEventPreviewStartTime (eventId);
			double dNextStartTime = SCDailyCalendarEventConfigManager.Instance.GetCalendarEventStartDate (eventId);

			return dNextStartTime - dPreviewStartTime;
		}
		
		/// <summary>
		/// Order matters here. The completion event is sent first because GetEventRemainingTime
		/// reads the current detail and day records. The id is read before ClearDailyCalendarEvent
		/// nulls the detail. The state is saved last, so the save records the cleared event. A
		/// detail must exist when this is called.
		/// </summary>
		public void CalendarEventCompleted()
		{
			// Send Calendar Event Completion Event
			SCEventManager.Instance.SendDailyCalendarEventCompletedEvent (GetEventRemainingTime ());

			// keep track of this completed event
			int eventIdCompleted = mDailyCalendarEventDetail.mEventId;
			// Keeps the finished event's id with the user's details once the local event data has
			// been cleared.
			SCUserDetailsManager.Instance.AddCompletedDailyCalendarEventId (eventIdCompleted);

			// Remove the Current Daily Calendar control
			SCUserInterfaceManager.Instance().GetUserInterfaceScene().RemoveDailyCalendarEventControl();

			// Empty Daily Calendar Event from User State 
			ClearDailyCalendarEvent ();

			// Save the user state
			SCUserStateManager.Instance.SaveUserStateForPlayer(true, true);
		}

		/// <summary>
		/// Decides whether at least one day has passed since the stored day's start. If so, it
		/// either ends the event, when the current day is the last day or the jump goes past it, or
		/// advances through UpdateDailyCalendarEvent. If not, it only shows dialogs. With 7 days,
		/// day 5 and a jump of 3, 5 plus 3 gives 8, which is over 7, so the event ends. A jump of 2
		/// instead moves the event to day 7. The current day's goal status is read before any
		/// update changes it.
		/// </summary>
		public void CheckForNewDay()
		{
			if(mDailyCalendarEventDetail != null) {
				// Get the current day from the event details
				int currDay = mDailyCalendarEventDetail.mDayNumber;

				// Get number of days in the event
				int noOfDaysInEvent = SCDailyCalendarEventConfigManager.Instance.GetNumberOfDaysOfEvent(mDailyCalendarEventDetail.mEventId);

				// Get the goal status of the current day to check weather the user has completed the goal or not
				int goalStatusOfCurrDay = GetDailyCalendarGoalStatusForDay(currDay);

				// Get the current timestamp
				double currTimeStamp = SCGameTimeManager.Instance().GetCurrentTime ();

				// Get the start time of the current day to check how many days have passed since
				double dayStartTime = GetDailyCalendarGoalDayStartTimeForDay (mDailyCalendarEventDetail.mDayNumber);
				int dayDiff = 0;

				// Get the day difference
				if (!SCGameVariablesConfigManager.Instance ().HasDailyCalendarEventEnabledForSpeedup ()) {
					// Whole days between the stored day's start and now, as SCUtilities counts
					// them.
					dayDiff = SCUtilities.GetDayDifference (dayStartTime, currTimeStamp);
				} else {
					// In case of Unit Testing we might need to fake the day based on sped up total time
					dayDiff = (int)((currTimeStamp - dayStartTime) * 1.0 / GetDailyCalendarGoalDurationForUnitTesting ());
				}

				if(dayDiff >= 1) {
					// checking weather Event has been completed or not
					if(currDay >= noOfDaysInEvent || (currDay + dayDiff) > noOfDaysInEvent) {
						// checking weather the user has unlocked all Mystry or Multi Building Decor items

						if (!CheckAllDecorOrMystryRewardUnlocked ()) {
							// The event is over, but at least one reward slot is not Complete, so
							// the failure dialog is shown instead of the completion dialog.
							SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowSCDailyCalendarEventFailureDialog();
						} else {
							SCUserInterfaceManager.Instance ().GetUserInterfaceScene().ShowDailyCalendarEventCompletedDialog ();
						}
					} else {
						//Checking if Previous Day was completed
						if(goalStatusOfCurrDay == 1 && CheckAllGoalsCompleted()) {
							SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowDailyCalendarGoalCompletedScene();
						}

						// Only reached when the event still has days left after the jump.
						UpdateDailyCalendarEvent();
					}
				} else {
					// On the final day with no day change, the completion dialog appears only once
					// every reward slot is Complete; otherwise nothing is shown.
					if(currDay == noOfDaysInEvent) {
						// checking weather the user has unlocked all Mystry or Multi Building Decor items
						if (CheckAllDecorOrMystryRewardUnlocked ()) {
							SCUserInterfaceManager.Instance ().GetUserInterfaceScene().ShowDailyCalendarEventCompletedDialog ();
						}
					} else {
						//Checking if Previous Day was completed
						if(goalStatusOfCurrDay == 1 && CheckAllGoalsCompleted()) {
							SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowDailyCalendarGoalCompletedScene();
						}
					}
				}
			}
		}

		/// <summary>
		/// Clearing first makes GenerateCalendarDayInfo append onto an empty list and lets
		/// GenerateDecorOrMystryRewardInfo number slots from 0. The event must be created before
		/// reward slots are built, because slot generation reads the new detail's event id.
		/// </summary>
		public void SetupDailyCalendarEvent()
		{
			ClearDailyCalendarEvent ();

			CreateDailyCalendarEvent ();

			GenerateDecorOrMystryRewardInfo ();

			// Reset the tutorial tracking for the daily calendar event
			SCTutorialManager.Instance().GetTutorialHandler ().RemoveAllDailyCalendarEventTutorialIds ();

			SCUserInterfaceManager.Instance ().GetUserInterfaceScene().ShowDailyCalendarBriefScene();
		}

		/// <summary>
		/// Requests friends' progress again once saved state has been restored.
		/// </summary>
		public void UpdateFriendInfoAfterLoad()
		{
			GetFBFriendsCalendarEventProgress ();
		}

		/// <summary>
		/// Appends one record for each day from 1 to the event's day count and does not clear
		/// first, so callers must start from an empty list. Each new day starts Locked with zero
		/// times and zero chef hats. A detail must exist, since the day count is looked up by its
		/// event id.
		/// </summary>
		public void GenerateCalendarDayInfo()
		{
			int noOfDaysInEvent = SCDailyCalendarEventConfigManager.Instance.GetNumberOfDaysOfEvent(mDailyCalendarEventDetail.mEventId);

			for(int currDay = 1; currDay <= noOfDaysInEvent; currDay++) {
				SCDailyCalendarDayInfo newDayInfo = new SCDailyCalendarDayInfo ();

				newDayInfo.mDayNumber = currDay;
				newDayInfo.mGoalStartTime = 0.0;
				newDayInfo.mDayStartTime = 0.0;
				newDayInfo.mHasShownUnlock = false;
				newDayInfo.mHasShownGoalItemScroll = false;
				newDayInfo.mGoalStatus = (int)SCDailyCalendarGoal.eSCDailyCalendarGoalLocked;

				// Day one starts VeryEasy here; CreateDailyCalendarEvent later overrides it with
				// None when it activates the day.
				if(currDay == 1) {
					newDayInfo.mDifficultyLevel = (int)SCDailyCalendarDifficulty.eSCDailyCalendarDifficultyVeryEasy;
				} else {
					// The difficulty map passed in already contains the days appended earlier in
					// this loop, so each later day's difficulty can depend on the days before it.
					newDayInfo.mDifficultyLevel = SCDailyCalendarUtilManager.Instance.GetNextGoalDifficulty(GetDailyCalendarDifficultyLevelInfo());
				}

				newDayInfo.mChefHatRewardCount = 0;
				newDayInfo.mChefHatSpendCount = 0;

				mDailyCalendarDayInfoList.Add (newDayInfo);
			}
		}

		/// <summary>
		/// Builds a new detail for the config's current event starting at day one, generates the
		/// day records, activates day one, sets the block and bundle values, then picks goals. The
		/// goal picking reads day one's times and difficulty, so it runs last.
		/// </summary>
		private void CreateDailyCalendarEvent()
		{
			mDailyCalendarEventDetail = new SCDailyCalendarEventDetail ();
			mDailyCalendarEventDetail.mEventId = SCDailyCalendarEventConfigManager.Instance.GetCurrentCalendarEventId ();
			// The pending targeted-user flag moves into the event and is reset at once, so the
			// next event does not inherit it.
			mDailyCalendarEventDetail.mIsTargetedUser = IsSpecificTargetedUser ();
			SetSpecificTargetedUser (false);
			mDailyCalendarEventDetail.mDayNumber = 1;

			// Genenrate Calendar Event's Day Info List
			GenerateCalendarDayInfo ();

			// Update the Day Number Info
			for(int currDayInfoIdx = 0; currDayInfoIdx < mDailyCalendarDayInfoList.Count; currDayInfoIdx++) {
				SCDailyCalendarDayInfo currDayInfo = mDailyCalendarDayInfoList [currDayInfoIdx];

				if(currDayInfo.mDayNumber == 1) {
					currDayInfo.mGoalStartTime = SCGameTimeManager.Instance().GetCurrentTime();
					// Seconds since the calendar day's start, as SCUtilities reports them for the
					// goal start time.
					int dayStartDiff = SCUtilities.GetDiffToDayStartTime(currDayInfo.mGoalStartTime);
					
					if (SCGameVariablesConfigManager.Instance ().HasDailyCalendarEventEnabledForSpeedup ()) {
						// In speed-up mode the offset is folded into one shortened day; with 3600
						// seconds and a 1000-second day it becomes 600.
						dayStartDiff = dayStartDiff % GetDailyCalendarGoalDurationForUnitTesting();
					}
					
					// Day start is the goal start minus the offset, plus 3.0 seconds. For a goal
					// start of 50000 and an offset of 3600 the day start is 46403.
					currDayInfo.mDayStartTime = currDayInfo.mGoalStartTime - dayStartDiff + 3.0;
					
					currDayInfo.mHasShownUnlock = false;
					currDayInfo.mHasShownGoalItemScroll = false;
					currDayInfo.mGoalStatus = (int)SCDailyCalendarGoal.eSCDailyCalendarGoalActive;
					// Day one's difficulty becomes None, replacing the VeryEasy set during
					// generation. Goal sizing and the chef hat formula that follows read this
					// value.
					currDayInfo.mDifficultyLevel = (int)SCDailyCalendarDifficulty.eSCDailyCalendarDifficultyNone;

					int minChefHats = SCDailyCalendarEventConfigManager.Instance.GetMinChefHat(mDailyCalendarEventDetail.mEventId);
					int maxChefHats = SCDailyCalendarEventConfigManager.Instance.GetMaxChefHat(mDailyCalendarEventDetail.mEventId);

					// Linear interpolation between the config's minimum and maximum chef hats by
					// difficulty over VeryHard, truncated. A level equal to VeryHard gives the
					// maximum and a level of 0 gives the minimum; with 10 and 30 and a level
					// halfway to VeryHard the result is 20.
					currDayInfo.mChefHatRewardCount = (int)(minChefHats + ((maxChefHats - minChefHats) * (currDayInfo.mDifficultyLevel * 1.0f / (int)(SCDailyCalendarDifficulty.eSCDailyCalendarDifficultyVeryHard))));
					
					// The event's start time is day one's computed start, not the moment the event
					// was created.
					mDailyCalendarEventDetail.mEventStartTime = currDayInfo.mDayStartTime;

					break;
				}
			}

			// Get Calendar Event's Block to Collect Count
			mDailyCalendarEventDetail.mBlockToCollectCount = SCDailyCalendarEventConfigManager.Instance.GetDecorOrMystryRewardCount(mDailyCalendarEventDetail.mEventId);

			// Get Calendar Event's Bundle Type & Size
			mDailyCalendarEventDetail.mBundleType = SCDailyCalendarEventConfigManager.Instance.GetBundleEntityTypeForDay (mDailyCalendarEventDetail.mEventId, mDailyCalendarEventDetail.mDayNumber);
			mDailyCalendarEventDetail.mBundleSize = SCDailyCalendarEventConfigManager.Instance.GetBundleSizeForDay (mDailyCalendarEventDetail.mEventId, mDailyCalendarEventDetail.mDayNumber);

			// Setup Goal Info List
			AddRecipeAndCropGoalInfo ();
		}

		/// <summary>
		/// Walks the config's reward-day entries for the stored event, and the loop bound is the
		/// number of those entries. Only mystery-box and decor entries get a slot, each Locked,
		/// with zero hats to spend. Its mIndex is the slot count at the time it is added, so
		/// indices run 0, 1, 2 in day order. Entries for day 3 decor and day 5 mystery box, with
		/// another type on day 2, give slots 0 for day 3 and 1 for day 5.
		/// </summary>
		private void GenerateDecorOrMystryRewardInfo()
		{
			List<SCDailyCalendarRewardDayInfo> dailyCalendarRewardDayInfoList = SCDailyCalendarEventConfigManager.Instance.GetRewardDayInfoList (mDailyCalendarEventDetail.mEventId);
			int noOfDaysInEvent = dailyCalendarRewardDayInfoList.Count;
			
			for(int currDayInfoIdx = 0; currDayInfoIdx < noOfDaysInEvent; currDayInfoIdx++) {
				int currMystryRewardInfoListLen = mDailyCalendarDecorOrMystryRewardInfoList.Count;
				SCDailyCalendarRewardDayInfo currDayInfo = dailyCalendarRewardDayInfoList [currDayInfoIdx];

				if (currDayInfo.mRewardType == (int)SCDailyCalendarRewardType.eDailyCalendarRewardTypeMysteryBox ||
				    currDayInfo.mRewardType == (int)SCDailyCalendarRewardType.eDailyCalendarRewardTypeDecor) {
					SCDailyCalendarDecorOrMystryRewardInfo dailyCalendarDecorOrMystryRewardInfo = new SCDailyCalendarDecorOrMystryRewardInfo();

					dailyCalendarDecorOrMystryRewardInfo.mIndex = currMystryRewardInfoListLen;
					dailyCalendarDecorOrMystryRewardInfo.mDayNumber = currDayInfo.mDay;
					dailyCalendarDecorOrMystryRewardInfo.mRewardType = currDayInfo.mRewardType;
					dailyCalendarDecorOrMystryRewardInfo.mRewardState = (int)SCDailyCalendarDecorOrMystry.eSCDailyCalendarDecorOrMystryRewardStateLocked;
					dailyCalendarDecorOrMystryRewardInfo.mChefHatToSpend = 0;

					mDailyCalendarDecorOrMystryRewardInfoList.Add(dailyCalendarDecorOrMystryRewardInfo);
				}
			}
		}

		/// <summary>
		/// The steps must stay in this order. UpdatePreviousDayInfo needs mDayNumber still set to
		/// the old day. SetupEventDay then moves it forward. UpdateUnattemptedDayInfo marks the
		/// Locked days before the new day. Only then is the new day's record activated, with new
		/// times, chef hats and goals.
		/// </summary>
		private void UpdateDailyCalendarEvent()
		{
			// Update Previous day info
			UpdatePreviousDayInfo ();

			// Setup Event Day
			SetupEventDay ();

			// Update Previous unattempted day info
			UpdateUnattemptedDayInfo ();

			bool isDecorOrMystryRewardDay = false;

			// Update Current Day Info
			for(int currDayInfoIdx = 0; currDayInfoIdx < mDailyCalendarDayInfoList.Count; currDayInfoIdx++) {
				SCDailyCalendarDayInfo currDayInfo = mDailyCalendarDayInfoList [currDayInfoIdx];

				if(currDayInfo.mDayNumber == mDailyCalendarEventDetail.mDayNumber) {
					// The goal clock for the new day starts now, even if the calendar day began
					// hours earlier; the day start is derived from it as in
					// CreateDailyCalendarEvent.
					currDayInfo.mGoalStartTime = SCGameTimeManager.Instance ().GetCurrentTime ();
					int dayStartDiff = SCUtilities.GetDiffToDayStartTime(currDayInfo.mGoalStartTime);

					if (SCGameVariablesConfigManager.Instance ().HasDailyCalendarEventEnabledForSpeedup ()) {
						dayStartDiff = dayStartDiff % GetDailyCalendarGoalDurationForUnitTesting ();
					}

					currDayInfo.mDayStartTime = currDayInfo.mGoalStartTime - dayStartDiff + 3.0;
					currDayInfo.mGoalStatus = (int)SCDailyCalendarGoal.eSCDailyCalendarGoalActive;

					isDecorOrMystryRewardDay = IsDailyCalendarRewardDay (mDailyCalendarEventDetail.mDayNumber);

					int minChefHats = SCDailyCalendarEventConfigManager.Instance.GetMinChefHat(mDailyCalendarEventDetail.mEventId);
					int maxChefHats = SCDailyCalendarEventConfigManager.Instance.GetMaxChefHat(mDailyCalendarEventDetail.mEventId);
					
					// Same interpolation as day one, but using the difficulty stored for this day
					// at generation time; the spend count restarts at 0.
					currDayInfo.mChefHatRewardCount = (int)(minChefHats + ((maxChefHats - minChefHats) * (currDayInfo.mDifficultyLevel * 1.0f / (int)(SCDailyCalendarDifficulty.eSCDailyCalendarDifficultyVeryHard))));
					currDayInfo.mChefHatSpendCount = 0;

					// Setup Goal List
					AddRecipeAndCropGoalInfo ();

					break;
				}
			}

			// Update Block Info
			mDailyCalendarEventDetail.mBundleType = SCDailyCalendarEventConfigManager.Instance.GetBundleEntityTypeForDay (mDailyCalendarEventDetail.mEventId, mDailyCalendarEventDetail.mDayNumber);
			mDailyCalendarEventDetail.mBundleSize = SCDailyCalendarEventConfigManager.Instance.GetBundleSizeForDay (mDailyCalendarEventDetail.mEventId, mDailyCalendarEventDetail.mDayNumber);

			// When the new day is a reward day, its slot becomes Active right away unless it is
			// already Complete.
			if(isDecorOrMystryRewardDay) {
				CheckForDecorOrMystryRewardUnlock(mDailyCalendarEventDetail.mDayNumber);
			}
		}

		/// <summary>
		/// Replaces the goal list with crop goals first and recipe goals second. The recipe filters
		/// read the crop ids collected during the crop pass. For each picked item the required
		/// count is the number that fits in the available time, times harvests or stations, plus a
		/// difficulty-based extra. A zero result is raised to a minimum and a large one is capped
		/// by the config maximum. On day one the available time and the config times are shortened
		/// according to how much of the day is left.
		/// </summary>
		private void AddRecipeAndCropGoalInfo()
		{
			mDailyCalendarEventDetail.mDailyCalendarEventGoalInfoList = new List<SCDailyCalendarEventGoalInfo> ();
			
			// Make a mixed list and choose the recipe and crop items for the daily goal
			int unlockedLevel = (int)(SCUserDetailsManager.Instance.GetCurrentLevelNumber ());
			// Difficulty of the current day; day one gets None from CreateDailyCalendarEvent.
			int diffLevel = GetDailyCalendarDifficultyLevelForDay (mDailyCalendarEventDetail.mDayNumber);
			// Shared by both halves; the recipe half assigns its own value before using it.
			double remTime = 0.0;

			/* PERFORMING THIS CODE BEGIN: CROP */
			List<int> cropList = new List<int>();

			// Get Randomised Crop Goals list
			int noCropGoals = SCDailyCalendarEventConfigManager.Instance.GetNumberOfCropGoals (mDailyCalendarEventDetail.mEventId);
			// Also refills mSelectedCropGoalInfo, which the recipe pass depends on.
			List<int> eligibleCropList = GetEligibleCropList();

			if(eligibleCropList.Count < noCropGoals) {
				// When too few crops pass the filters, every unlocked non-soil farm item becomes
				// the pool.
				eligibleCropList = GetAllCropList();
			}

			// Each draw removes the chosen entry from the pool, so no crop is picked twice. The
			// pool must hold at least as many entries as noCropGoals.
			for(int currIdx = 0; currIdx < noCropGoals; currIdx++) {
				int randIdx = UnityEngine.Random.Range(0, eligibleCropList.Count - 1);
				cropList.Add (eligibleCropList[randIdx]);
				eligibleCropList.RemoveAt(randIdx);
			}

			int minGrowTimeForFruit = SCDailyCalendarEventConfigManager.Instance.GetMinGrowTimeForFruit (mDailyCalendarEventDetail.mEventId);
			int maxGrowTimeForFruit = SCDailyCalendarEventConfigManager.Instance.GetMaxGrowTimeForFruit (mDailyCalendarEventDetail.mEventId);
			int minGrowTimeForVeg = SCDailyCalendarEventConfigManager.Instance.GetMinGrowTimeForVeg (mDailyCalendarEventDetail.mEventId);
			int maxGrowTimeForVeg = SCDailyCalendarEventConfigManager.Instance.GetMaxGrowTimeForVeg (mDailyCalendarEventDetail.mEventId);
			int variableDuration = GetVariableCropDuration();

			// Day one has less than a full day left, so the available time is the smaller of the
			// remaining day-one time and the configured crop duration, and the config grow times
			// are cut by a percentage.
			if (mDailyCalendarEventDetail.mDayNumber == 1) {
				//calculate the last day start time
				double dayStartTime = GetDailyCalendarGoalDayStartTimeForDay (mDailyCalendarEventDetail.mDayNumber);
				double goalStartTime = GetDailyCalendarGoalStartTimeForDay (mDailyCalendarEventDetail.mDayNumber);
				double goalDuration = SCUtilities.SC_SECONDS_PER_DAY;

				// to get the first day info, both goals will have the same time
				// which will be time remaining to day end
				double timeToEndDayOne = GetRemainingGoalDurationForDayOne ();

				// if the time is more than default duration taken for crops
				// the default duration needs be applied as the total available time
				if (timeToEndDayOne > variableDuration) {
					remTime = variableDuration;
				} else {
					remTime = timeToEndDayOne;
				}

				// Day length minus the gap between goal start and day start. If SC_SECONDS_PER_DAY
				// is 86400 and the gap is 7200, this gives 79200, which becomes 22 whole hours for
				// the reduction lookup.
				double timeSpentTillNow = goalDuration - SCUtilities.GetTimeDifferenceInSeconds (goalStartTime, dayStartTime);

				// now basic reduction for speedup per hour is applied
				int timePassedInHour = (int)Math.Floor(timeSpentTillNow / SCUtilities.SC_SECONDS_PER_HOUR);
				int speedUperHourPer = SCDailyCalendarEventConfigManager.Instance.GetCookTimeReductionPercentForTime(mDailyCalendarEventDetail.mEventId, timePassedInHour);
				
				// Each bound is scaled by the remaining percentage and truncated; a 20 percent
				// reduction turns 600 into 480.
				minGrowTimeForFruit = (int)(minGrowTimeForFruit * ((double)(100 - speedUperHourPer) / 100));
				maxGrowTimeForFruit = (int)(maxGrowTimeForFruit * ((double)(100 - speedUperHourPer) / 100));
				minGrowTimeForVeg = (int)(minGrowTimeForVeg * ((double)(100 - speedUperHourPer) / 100));
				maxGrowTimeForVeg = (int)(maxGrowTimeForVeg * ((double)(100 - speedUperHourPer) / 100));
			} else {
				// since the day needs to end in 24 hrs, no time reduction is applicable
				// so we take the default as a total available time
				remTime = variableDuration;
			}

			// They numbers should be less or greater depending
			// on the difficulty level.

			// Since its a cutoff reference time, we need to consider added count to it
			int cutOffTimeToGrowFruit = (int)(minGrowTimeForFruit + ((maxGrowTimeForFruit - minGrowTimeForFruit) * (diffLevel * 1.0 / (double)(SCDailyCalendarDifficulty.eSCDailyCalendarDifficultyVeryHard))));

			int cutOffTimeToGrowVeg = (int)(minGrowTimeForVeg + ((maxGrowTimeForVeg - minGrowTimeForVeg) * (diffLevel * 1.0 / (double)(SCDailyCalendarDifficulty.eSCDailyCalendarDifficultyVeryHard))));

			for(int cropListIdx = 0; cropListIdx < cropList.Count; cropListIdx++) {
				// Ids that do not resolve to an entity are skipped, so the goal list can end up
				// shorter than the number of crops drawn.
				SCGameEntity currItems = SCGameEntityManager.Instance.GetGameEntity ((uint)cropList [cropListIdx]);

				if(currItems != null) {

					SCDailyCalendarEventGoalInfo goalInfo = new SCDailyCalendarEventGoalInfo ();

					goalInfo.mGoalType = (int)SCDailyCalendarGoalType.eDailyCalendarGoalTypeFarm;
					goalInfo.mGoalId = cropList [cropListIdx];
					int growTime = currItems.GetBuildTime();
					int maxQty = SCDailyCalendarEventConfigManager.Instance.GetMaxCropQuantity(mDailyCalendarEventDetail.mEventId);
					// The number of items to be delivered as goal req count
					// will depend on the time anf growth time per item (both calculation need be done for veg and fruit)
					int goalReqCount = 0;

					int possCount = 0;
					int numOfHRST = 1;

					// If it's a veg, we need to consider harvestable items
					// check if it's a veg, then string & sapling have more than one harvest state
					if (currItems.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems &&
					    (currItems.GetEntitySubType () == (int)SCFarmItemSubTypes.eSCFarmItemTypeCropBig || currItems.GetEntitySubType () == (int)SCFarmItemSubTypes.eSCFarmItemTypeCropTree)) {
						growTime = currItems.GetHarvestTime ();

						if (growTime == 0) {
							growTime = currItems.GetBuildTime();
						}

						goalReqCount = cutOffTimeToGrowFruit / growTime;

						numOfHRST = SCGameEntityManager.Instance.GetMaxQuantityOfEntityId (cropList [cropListIdx], unlockedLevel);
					} else {
						numOfHRST = 1;

						// For rewards, the reward goal count must be calculated based on 
						// which goal is being chosen. Fruit or Veg
						if (growTime > (12 * SCUtilities.SC_SECONDS_PER_HOUR)) {
							goalReqCount = cutOffTimeToGrowFruit / growTime;
						} else {
							goalReqCount = cutOffTimeToGrowVeg / growTime;
						}
					}

					// Need to calculate the possible count for both
					// this and next day for previous day goals
					growTime = currItems.GetTotalGrowTime();

					// For the first day, the possible count must account for the duration passed
					if (mDailyCalendarEventDetail.mDayNumber == 1) {
						// Whole grow cycles that fit, times harvests. With 14400 seconds
						// available, a 3600-second grow time and 2 harvests the count is 8; on
						// later days a capacity factor of 3 makes it 24.
						possCount = (int)Math.Floor(remTime / growTime) * numOfHRST;
					} else { // for other days, we need to consider the GetCapacity for each entity
						possCount = (int)Math.Floor(remTime / growTime) * numOfHRST * (currItems.GetCapacityFactor());
					}

					// The difficulty extra is added to the possible count, so a higher difficulty
					// asks for more items than fit in the available time.
					int countToAdd = GetAddionalCountToAdd(diffLevel, possCount);

					// increament no. of items to be added for the goal based on the difficulty level
					goalReqCount = possCount + countToAdd;

					// A minium of 1 item should be required for the goal req count
					// and check for a max cap that is defined in the config
					if(goalReqCount == 0) {
						goalReqCount = 1;

						if (mDailyCalendarEventDetail.mDayNumber == 1) {
							goalReqCount = 1;
						} else {
							goalReqCount = numOfHRST * (currItems.GetCapacityFactor());
						}
					} else if(goalReqCount > maxQty) {
						goalReqCount = maxQty;
					}

					goalInfo.mGoalReqCnt = goalReqCount;
					goalInfo.mGoalAddedCnt = 0;
					
					mDailyCalendarEventDetail.mDailyCalendarEventGoalInfoList.Add (goalInfo);
				}
			}
			/* PERFORMING THIS CODE END: CROP */

			/* PERFORMING THIS CODE BEGIN: RECIPE */
			// Get Randomised Receipe Goals list
			List<int> recipeList = new List<int>();
			int noOfRecipeGoals = SCDailyCalendarEventConfigManager.Instance.GetNumberOfRecipeGoals (mDailyCalendarEventDetail.mEventId);
			// Also drops recipes that use selected crops and recipes whose station already has a
			// recipe, so at most one recipe per station is offered.
			List<int> eligibleRecipeList = GetEligibleRecipeList();

			if(eligibleRecipeList.Count < noOfRecipeGoals) {
				// When too few recipes pass, every cooked-once and new recipe becomes the pool,
				// without those filters.
				eligibleRecipeList = GetAllRecipeList();
			}

			// Draws without repeats as in the crop pass; the pool must hold at least
			// noOfRecipeGoals entries.
			for(int currIdx2 = 0; currIdx2 < noOfRecipeGoals; currIdx2++) {
				int randIdx2 = UnityEngine.Random.Range(0, eligibleRecipeList.Count - 1);
				recipeList.Add (eligibleRecipeList[randIdx2]);
				eligibleRecipeList.RemoveAt(randIdx2);
			}

			// The numbers should be less or greater depending
			// on the difficulty level.
			int minCookTime = SCDailyCalendarEventConfigManager.Instance.GetMinCookTime (mDailyCalendarEventDetail.mEventId);
			int maxCookTime = SCDailyCalendarEventConfigManager.Instance.GetMaxCookTime (mDailyCalendarEventDetail.mEventId);
			int recVariableDuration = GetVariableRecipeDuration();
			
			// little bit of calculation to change the speed if it's day1
			if (mDailyCalendarEventDetail.mDayNumber == 1) {
				// to get the first day info, both goals will have the same time
				// which will be time remaining to day end
				double timeToEndDayOne = GetRemainingGoalDurationForDayOne ();

				if (timeToEndDayOne > recVariableDuration) {
					remTime = recVariableDuration;
				} else {
					remTime = timeToEndDayOne;
				}

				//calculate the last day start time
				double dayStartTime = GetDailyCalendarGoalDayStartTimeForDay (mDailyCalendarEventDetail.mDayNumber);
				double goalStartTime = GetDailyCalendarGoalStartTimeForDay (mDailyCalendarEventDetail.mDayNumber);
				double goalDuration = SCUtilities.SC_SECONDS_PER_DAY;
				
				double timeSpentTillNow = goalDuration - SCUtilities.GetTimeDifferenceInSeconds(goalStartTime, dayStartTime);
				
				// now basic reduction for speedup per hour is applied
				int timePassedInHour = (int)Math.Floor(timeSpentTillNow / SCUtilities.SC_SECONDS_PER_HOUR);
				int speedUperHourPer = SCDailyCalendarEventConfigManager.Instance.GetCookTimeReductionPercentForTime(mDailyCalendarEventDetail.mEventId, timePassedInHour);

				minCookTime = (int)(minCookTime * ((double)(100 - speedUperHourPer) / 100));
				maxCookTime = (int)(maxCookTime * ((double)(100 - speedUperHourPer) / 100));
			} else {
				// since the day needs to end in 24 hrs, no time reduction is applicable
				// so we take the default as a total available time
				remTime = recVariableDuration;
			}

			// Since its a cutoff reference time, we need to consider added count to it
			int cutOffTimeToCook = 0;
				
			// Since its a cutoff reference time, we need to consider added count to it
			cutOffTimeToCook = (int)(minCookTime + ((maxCookTime - minCookTime) * (diffLevel * 1.0 / (int)(SCDailyCalendarDifficulty.eSCDailyCalendarDifficultyVeryHard))));

			// PERFORMING THIS CODE END: RECIPE


			SCGameEntity ownerItem = null;

			for(int recipeListIdx = 0; recipeListIdx < recipeList.Count; recipeListIdx++) {
				SCGameEntity currRecipe = SCGameEntityManager.Instance.GetGameEntity ((uint)recipeList [recipeListIdx]);

				if(currRecipe != null) {
					// get number of stations where the order can be placed
					int noOfStations = 0;

					// Only the recipe's first station counts. Its first four slot entries are
					// read, and each one unlocked at the player's level adds one station, giving 0
					// to 4.
					if (currRecipe.GetStations ().Count > 0) {
						ownerItem = SCGameEntityManager.Instance.GetGameEntity (
							(uint)currRecipe.GetStations () [0]);

						if (ownerItem != null) {
							// The station entity is cast to SCUtilityItem, so it must be that
							// type; the slot list must hold at least four entries.
							List<SCSlotInfo> slotList = ((SCUtilityItem)ownerItem).GetSlotInfos ();
							
							for (int slotInfoIterator = 0; slotInfoIterator < 4; slotInfoIterator++) {
								SCSlotInfo slotListItem = slotList[slotInfoIterator];

								if (unlockedLevel >= slotListItem.mUnlockLevel) {
									noOfStations = noOfStations + 1;
								}
							}
						}
					}
					
					SCDailyCalendarEventGoalInfo goalInfo = new SCDailyCalendarEventGoalInfo ();
					
					goalInfo.mGoalType = (int)SCDailyCalendarGoalType.eDailyCalendarGoalTypeRecipe;
					goalInfo.mGoalId = recipeList [recipeListIdx];

					int cookTimeToUse = currRecipe.GetBuildTime();

					int goalCountReq = cutOffTimeToCook / cookTimeToUse;

					cookTimeToUse = currRecipe.GetTotalCookTime ();

					// Whole cook cycles that fit, times unlocked stations. With 7200 seconds, a
					// 1800-second total cook time and 3 stations the count is 12; with no unlocked
					// slot it is 0.
					int possCount = (int)Math.Floor(remTime / cookTimeToUse) * noOfStations;
					int countToAdd = GetAddionalCountToAdd(diffLevel, possCount);
					
					// increament no. of items to be added for the goal based on the difficulty level
					goalCountReq = possCount + countToAdd;

					int maxQty = SCDailyCalendarEventConfigManager.Instance.GetMaxRecipeQuantity(mDailyCalendarEventDetail.mEventId);
					
					// A minium of 1 item should be required for the goal req count
					// and check for a max cap that is defined in the config
					if(goalCountReq == 0) {
						// A zero count becomes 1 on day one and the station count on later days,
						// which stays 0 when no slot is unlocked; non-zero counts are capped by
						// the recipe maximum.
						goalCountReq = 1;

						if (mDailyCalendarEventDetail.mDayNumber == 1) {
							goalCountReq = 1;
						} else {
							goalCountReq = noOfStations;
						}
					} else if(goalCountReq > maxQty) {
						goalCountReq = maxQty;
					}

					goalInfo.mGoalReqCnt = goalCountReq;
					goalInfo.mGoalAddedCnt = 0;
					
					mDailyCalendarEventDetail.mDailyCalendarEventGoalInfoList.Add (goalInfo);
				}
			}
		}

		/// <summary>
		/// Takes the config percentage for the difficulty, applies it to the possible count and
		/// rounds up. At 25 percent, 8 gives 2 and 9 gives 2.25, rounded to 3. A level outside the
		/// six listed gives 0.
		/// </summary>
		private int GetAddionalCountToAdd(int inDiffLvl, int inPossCnt)
		{
			float cntToAdd = 0.0f;

			switch(inDiffLvl) {
			case (int)SCDailyCalendarDifficulty.eSCDailyCalendarDifficultyNone:
				cntToAdd = SCGameVariablesConfigManager.Instance ().GetDailyCalDiffLvlNonePercent () / 100.0f * inPossCnt;
				break;
			case (int)SCDailyCalendarDifficulty.eSCDailyCalendarDifficultyVeryEasy:
				cntToAdd = SCGameVariablesConfigManager.Instance ().GetDailyCalDiffLvlVryEasyPercent () / 100.0f * inPossCnt;
				break;
			case (int)SCDailyCalendarDifficulty.eSCDailyCalendarDifficultyEasy:
				cntToAdd = SCGameVariablesConfigManager.Instance ().GetDailyCalDiffLvlEasyPercent () / 100.0f * inPossCnt;
				break;
			case (int)SCDailyCalendarDifficulty.eSCDailyCalendarDifficultyMedium:
				cntToAdd = SCGameVariablesConfigManager.Instance ().GetDailyCalDiffLvlMediumPercent () / 100.0f * inPossCnt;
				break;
			case (int)SCDailyCalendarDifficulty.eSCDailyCalendarDifficultyHard:
				cntToAdd = SCGameVariablesConfigManager.Instance ().GetDailyCalDiffLvlHardPercent () / 100.0f * inPossCnt;
				break;
			case (int)SCDailyCalendarDifficulty.eSCDailyCalendarDifficultyVeryHard:
				cntToAdd = SCGameVariablesConfigManager.Instance ().GetDailyCalDiffLvlVryHardPercent () / 100.0f * inPossCnt;
				break;
			default:
				break;
			}

			return (int)Math.Ceiling (cntToAdd);
		}

		/// <summary>
		/// Touches only the record of the day that is ending. An Active goal becomes Failed and, on
		/// a reward day, unlocks that day's slot. A Completed or any other status is left as it is.
		/// </summary>
		private void UpdatePreviousDayInfo()
		{
			for(int currDayInfoIdx = 0; currDayInfoIdx < mDailyCalendarDayInfoList.Count; currDayInfoIdx++) {
				SCDailyCalendarDayInfo currDayInfo = mDailyCalendarDayInfoList [currDayInfoIdx];

				if(currDayInfo.mDayNumber == mDailyCalendarEventDetail.mDayNumber) {
					if(currDayInfo.mGoalStatus == (int)SCDailyCalendarGoal.eSCDailyCalendarGoalActive) {
						// Just mark the goal in the current day info as failed
						currDayInfo.mGoalStatus = (int)SCDailyCalendarGoal.eSCDailyCalendarGoalFailed;

						bool isDecorOrMystryRewardDay = IsDailyCalendarRewardDay (mDailyCalendarDayInfoList[currDayInfoIdx].mDayNumber);

						if(isDecorOrMystryRewardDay) {
							CheckForDecorOrMystryRewardUnlock(mDailyCalendarDayInfoList[currDayInfoIdx].mDayNumber);
						}
					}

					break;
				}
			}
		}

		/// <summary>
		/// Moves mDayNumber forward by the whole days elapsed since the stored day's start,
		/// possibly several at once. It does not cap the result at the event length; CheckForNewDay
		/// only calls it when the jump stays within the event.
		/// </summary>
		private void SetupEventDay()
		{
			double currTimeStamp = SCGameTimeManager.Instance ().GetCurrentTime ();

			double dayStartTime = GetDailyCalendarGoalDayStartTimeForDay (mDailyCalendarEventDetail.mDayNumber);

			int dayDiff = 0;

			if (!SCGameVariablesConfigManager.Instance ().HasDailyCalendarEventEnabledForSpeedup ()) {
				// Update the current day number
				dayDiff = SCUtilities.GetDayDifference(dayStartTime, currTimeStamp);
			} else {
				dayDiff = (int)((currTimeStamp - dayStartTime) * 1.0 / GetDailyCalendarGoalDurationForUnitTesting ());
			}

			mDailyCalendarEventDetail.mDayNumber = mDailyCalendarEventDetail.mDayNumber + dayDiff;
		}

		/// <summary>
		/// Every day before the new current day that is still Locked was skipped. It becomes
		/// NotAttempted, its unlock and scroll flags are set so they are not shown again, it earns
		/// the config minimum of chef hats, and it unlocks its reward slot if it has one. Failed or
		/// Completed days are not changed.
		/// </summary>
		private void UpdateUnattemptedDayInfo()
		{
			int currDay = mDailyCalendarEventDetail.mDayNumber;

			for(int currDayNum = 1; currDayNum < currDay; currDayNum++) {
				for(int currDayInfoIdx = 0; currDayInfoIdx < mDailyCalendarDayInfoList.Count; currDayInfoIdx++) {
					SCDailyCalendarDayInfo currDayInfo = mDailyCalendarDayInfoList [currDayInfoIdx];

					if(currDayInfo.mDayNumber == currDayNum) {
						if(currDayInfo.mGoalStatus == (int)SCDailyCalendarGoal.eSCDailyCalendarGoalLocked) {
							currDayInfo.mHasShownUnlock = true;
							currDayInfo.mHasShownGoalItemScroll = true;
							currDayInfo.mGoalStatus = (int)SCDailyCalendarGoal.eSCDailyCalendarGoalNotAttempted;

							bool isDecorOrMystryRewardDay = IsDailyCalendarRewardDay (currDayNum);

							// Update chef hat reward data and chef hat spend data
							int minChefHats = SCDailyCalendarEventConfigManager.Instance.GetMinChefHat(mDailyCalendarEventDetail.mEventId);

							// NotAttempted days earn the minimum without the difficulty
							// interpolation; GetChefHatEarnedCountFromDay later leaves out the
							// first such day.
							currDayInfo.mChefHatRewardCount = minChefHats; // no need to calc the default value, cause its unattempted
							currDayInfo.mChefHatSpendCount = 0;

							if(isDecorOrMystryRewardDay) {
								CheckForDecorOrMystryRewardUnlock(currDayInfo.mDayNumber);
							}
						}

						break;
					}
				}
			}
		}

		/// <summary>
		/// Requires an event detail; it reads the current day's difficulty from the day records.
		/// </summary>
		public int GetDifficultyLevel()
		{
			int currDay = mDailyCalendarEventDetail.mDayNumber;

			return GetDailyCalendarDifficultyLevelForDay (currDay);
		}

		public bool CheckGoalCompletedForCurrDay()
		{
			// Returns True or False depending upon if the goal has been completed 
			// by the current user on the Active day:
			// IN_PROGRESS CHECK FAILS, COMPLETE CHECK PASSES.
			bool isCompleted = false;

			// Get the current day from the event details
			SCDailyCalendarEventManager calEvtMgr = SCDailyCalendarEventManager.Instance;

			// The event check goes through the singleton while the status comes from this object;
			// on the singleton both are the same instance.
			if (calEvtMgr.IsShowingAnyDailyCalendarEvent () && mDailyCalendarEventDetail != null) {
				int currDay = mDailyCalendarEventDetail.mDayNumber;

				// Get the goal status of the current day to check weather the user has completed the goal or not
				int goalStatusOfCurrDay = GetDailyCalendarGoalStatusForDay(currDay);

				if(goalStatusOfCurrDay == (int)SCDailyCalendarGoal.eSCDailyCalendarGoalCompleted) {
					isCompleted = true;
				}
			}
			
			return isCompleted;
		}

		public int GetEasyPercentage()
		{
			return mEasyPerc;
		}

		/// <summary>
		/// True when any day record carries this number.
		/// </summary>
		private bool IsDayInfoExistForDay(int inDay)
		{
			bool dayInfoFound = false;

			for(int currIdx = 0; currIdx < mDailyCalendarDayInfoList.Count; currIdx++) {
				if(mDailyCalendarDayInfoList[currIdx].mDayNumber == inDay) {
					dayInfoFound = true;
					break;
				}
			}

			return dayInfoFound;
		}

		// Daily Calendar Event Details

		public int GetDailyCalendarEventId()
		{
			// 0 means no event, the same value IsShowingAnyDailyCalendarEvent treats as not
			// active.
			int eventId = 0;

			if (mDailyCalendarEventDetail != null) {
				eventId = mDailyCalendarEventDetail.mEventId;
			}

			return eventId;
		}

		public bool GetIsTargetedUser()
		{
			bool isTargetedUserCalendarEvnt = false;

			if (mDailyCalendarEventDetail != null) {
				isTargetedUserCalendarEvnt = mDailyCalendarEventDetail.mIsTargetedUser;
			}
			
			return isTargetedUserCalendarEvnt;
		}

		public int GetDailyCalendarDayNumber()
		{
			// Falls back to 1 without an event, so day-based lookups still target the first day.
			int dayNumber = 1;

			if (mDailyCalendarEventDetail != null) {
				dayNumber = mDailyCalendarEventDetail.mDayNumber;
			}

			return dayNumber;
		}

		public int GetDailyCalendarBlockToCollectCount()
		{
			// Falls back to 1 without an event; IsKeyAvailableToCollect uses this as its loop
			// bound.
			int noBlocksToCollect = 1;

			if (mDailyCalendarEventDetail != null) {
				noBlocksToCollect = mDailyCalendarEventDetail.mBlockToCollectCount;
			}

			return noBlocksToCollect;
		}

		public int GetDailyCalendarBlockCollectedCount()
		{
			// Also falls back to 1 without an event, the same default as the count to collect.
			int noBlocksCollected = 1;

			if (mDailyCalendarEventDetail != null) {
				noBlocksCollected = mDailyCalendarEventDetail.mBlockCollectedCount;
			}

			return noBlocksCollected;
		}

		public void SetDailyCalendarBlockCollectedCount(int inCount)
		{
			if (mDailyCalendarEventDetail != null) {
				mDailyCalendarEventDetail.mBlockCollectedCount = inCount;
			}
		}

		public void AddToDailyCalendarBlockCollectedCount(int inCount)
		{
			// Adds without limiting the total to the count to collect.
			if (mDailyCalendarEventDetail != null) {
				mDailyCalendarEventDetail.mBlockCollectedCount += inCount;
			}
		}

		public int GetDailyCalendarBundleType()
		{
			int bundleType = 0;

			if(mDailyCalendarEventDetail != null) {
				bundleType = mDailyCalendarEventDetail.mBundleType;
			}

			return bundleType;
		}

		public int GetDailyCalendarBundleSize()
		{
			int bundleSize = 0;
			
			if(mDailyCalendarEventDetail != null) {
				bundleSize = mDailyCalendarEventDetail.mBundleSize;
			}
			
			return bundleSize;
		}

		// Daily Calendar Event Goal Info
		public int GetDailyCalendarGoalCount()
		{
			// Reads the goal list directly, so an existing detail must already have its goal list
			// set by creation or by loading.
			int goalCount = 0;

			if (mDailyCalendarEventDetail != null) {
				goalCount = mDailyCalendarEventDetail.mDailyCalendarEventGoalInfoList.Count;
			}
			
			return goalCount;
		}

		public SCDailyCalendarEventGoalInfo GetDailyCalendarEventGoalInfoAtIndex(int inIndex)
		{
			SCDailyCalendarEventGoalInfo goalInfoToReturn = null;

			// Returns null when there is no event or the index is at or beyond the goal count; the
			// typed getters below use the same check and return 0 instead.
			if (mDailyCalendarEventDetail != null && inIndex < mDailyCalendarEventDetail.mDailyCalendarEventGoalInfoList.Count) {
				goalInfoToReturn = mDailyCalendarEventDetail.mDailyCalendarEventGoalInfoList[inIndex];
			}

			return goalInfoToReturn;
		}

		public int GetDailyCalendarGoalTypeAtIndex(int inIndex)
		{
			int goalType = 0;
			
			if (mDailyCalendarEventDetail != null && inIndex < mDailyCalendarEventDetail.mDailyCalendarEventGoalInfoList.Count) {
				SCDailyCalendarEventGoalInfo goalInfo = mDailyCalendarEventDetail.mDailyCalendarEventGoalInfoList[inIndex];
				
				goalType = goalInfo.mGoalType;
			}
			
			return goalType;
		}

		public int GetDailyCalendarGoalIdAtIndex(int inIndex)
		{
			int goalId = 0;
			
			if (mDailyCalendarEventDetail != null && inIndex < mDailyCalendarEventDetail.mDailyCalendarEventGoalInfoList.Count) {
				SCDailyCalendarEventGoalInfo goalInfo = mDailyCalendarEventDetail.mDailyCalendarEventGoalInfoList[inIndex];
				
				goalId = goalInfo.mGoalId;
			}
			
			return goalId;
		}

		public int GetDailyCalendarGoalItemRequiredCountAtIndex(int inIndex)
		{
			int goalItemReqCount = 0;
			
			if (mDailyCalendarEventDetail != null && inIndex < mDailyCalendarEventDetail.mDailyCalendarEventGoalInfoList.Count) {
				SCDailyCalendarEventGoalInfo goalInfo = mDailyCalendarEventDetail.mDailyCalendarEventGoalInfoList[inIndex];
				
				goalItemReqCount = goalInfo.mGoalReqCnt;
			}
			
			return goalItemReqCount;
		}

		public int GetDailyCalendarGoalItemAddedCountAtIndex(int inIndex)
		{
			int goalItemAddedCount = 0;
			
			if (mDailyCalendarEventDetail != null && inIndex < mDailyCalendarEventDetail.mDailyCalendarEventGoalInfoList.Count) {
				SCDailyCalendarEventGoalInfo goalInfo = mDailyCalendarEventDetail.mDailyCalendarEventGoalInfoList[inIndex];
				
				goalItemAddedCount = goalInfo.mGoalAddedCnt;
			}
			
			return goalItemAddedCount;
		}

		public void AddToDailyCalendarGoalItemAddedCntAtIndex(int inIndex, int inCount)
		{
			if (mDailyCalendarEventDetail != null && inIndex < mDailyCalendarEventDetail.mDailyCalendarEventGoalInfoList.Count) {
				SCDailyCalendarEventGoalInfo goalInfo = mDailyCalendarEventDetail.mDailyCalendarEventGoalInfoList[inIndex];
				
				// Added counts are not capped at the required count; completion checks compare
				// with greater-or-equal.
				goalInfo.mGoalAddedCnt += inCount;
			}
		}

		// Daily Calendar Day List
		public bool HasShownDailyCalendarGoalDayUnlockForDay(int inDay)
		{
			// False when no record exists for the day, the same default as the other flag lookups.
			bool hasShownDayUnlock = false;
			
			for(int currIdx = 0; currIdx < mDailyCalendarDayInfoList.Count; currIdx++) {
				if (mDailyCalendarDayInfoList [currIdx].mDayNumber == inDay) {
					hasShownDayUnlock = mDailyCalendarDayInfoList[currIdx].mHasShownUnlock;
					break;
				}
			}
			
			return hasShownDayUnlock;
		}

		public bool HasShownDailyCalendarGoalItemScrollForDay(int inDay)
		{
			bool hasShownDayGoalScroll = false;
			
			for(int currIdx = 0; currIdx < mDailyCalendarDayInfoList.Count; currIdx++) {
				if (mDailyCalendarDayInfoList [currIdx].mDayNumber == inDay) {
					hasShownDayGoalScroll = mDailyCalendarDayInfoList[currIdx].mHasShownGoalItemScroll;
					break;
				}
			}
			
			return hasShownDayGoalScroll;
		}

		public bool IsUserProgressSent(int inDay) {
			// Per-day flag that SetUserProgressSentForDay sets and the save stores as
			// "day_usr_prgrs_snt".
			bool isSentProgress = false;

			for(int currIdx = 0; currIdx < mDailyCalendarDayInfoList.Count; currIdx++) {
				if (mDailyCalendarDayInfoList [currIdx].mDayNumber == inDay) {
					isSentProgress = mDailyCalendarDayInfoList [currIdx].mIsUserProgressSent;
					break;
				}
			}

			return isSentProgress;
		}

		public void SetUserProgressSentForDay(int inDay) {
			for(int currIdx = 0; currIdx < mDailyCalendarDayInfoList.Count; currIdx++) {
				if (mDailyCalendarDayInfoList [currIdx].mDayNumber == inDay) {
					mDailyCalendarDayInfoList [currIdx].mIsUserProgressSent = true;

					break;
				}
			}
		}

		public void SetDailyCalendarGoalDayUnlockAnimShownForDay(int inDay)
		{
			for(int currIdx = 0; currIdx < mDailyCalendarDayInfoList.Count; currIdx++) {
				if (mDailyCalendarDayInfoList [currIdx].mDayNumber == inDay) {
					mDailyCalendarDayInfoList[currIdx].mHasShownUnlock = true;

					break;
				}
			}
		}

		public void SetDailyCalendarGoalItemScrollShownForDay(int inDay)
		{
			for(int currIdx = 0; currIdx < mDailyCalendarDayInfoList.Count; currIdx++) {
				if (mDailyCalendarDayInfoList [currIdx].mDayNumber == inDay) {
					mDailyCalendarDayInfoList[currIdx].mHasShownGoalItemScroll = true;
					
					break;
				}
			}
		}

		public double GetDailyCalendarGoalDayStartTimeForDay(int inDay)
		{
			// 0.0 when no record exists for the day, and callers then use that as a timestamp.
			double dayStartTime = 0.0;
			
			for(int currIdx = 0; currIdx < mDailyCalendarDayInfoList.Count; currIdx++) {
				if (mDailyCalendarDayInfoList [currIdx].mDayNumber == inDay) {
					dayStartTime = mDailyCalendarDayInfoList[currIdx].mDayStartTime;

					break;
				}
			}
			
			return dayStartTime;
		}

		public double GetDailyCalendarGoalStartTimeForDay(int inDay)
		{
			double goalStartTime = 0.0;
			
			for(int currIdx = 0; currIdx < mDailyCalendarDayInfoList.Count; currIdx++) {
				if (mDailyCalendarDayInfoList [currIdx].mDayNumber == inDay) {
					goalStartTime = mDailyCalendarDayInfoList[currIdx].mGoalStartTime;
					
					break;
				}
			}
			
			return goalStartTime;
		}

		public int GetDailyCalendarGoalStatusForDay(int inDay)
		{
			// 0 when no record exists for the day, and callers compare that with the real status
			// values.
			int goalStatus = 0;

			for(int currIdx = 0; currIdx < mDailyCalendarDayInfoList.Count; currIdx++) {
				if (mDailyCalendarDayInfoList [currIdx].mDayNumber == inDay) {
					goalStatus = mDailyCalendarDayInfoList[currIdx].mGoalStatus;
					
					break;
				}
			}
			
			return goalStatus;
		}

		public void SetDailyCalendarGoalStatusForDay(int inDay, int inStatus)
		{
			for(int currIdx = 0; currIdx < mDailyCalendarDayInfoList.Count; currIdx++) {
				if (mDailyCalendarDayInfoList [currIdx].mDayNumber == inDay) {
					mDailyCalendarDayInfoList[currIdx].mGoalStatus = inStatus;

					break;
				}
			}
		}

		public int GetDailyCalendarDifficultyLevelForDay(int inDay)
		{
			// VeryEasy when no record exists for the day.
			int difficultyLevel = (int)SCDailyCalendarDifficulty.eSCDailyCalendarDifficultyVeryEasy;
			
			for(int currIdx = 0; currIdx < mDailyCalendarDayInfoList.Count; currIdx++) {
				if(mDailyCalendarDayInfoList[currIdx].mDayNumber == inDay) {
					difficultyLevel = mDailyCalendarDayInfoList[currIdx].mDifficultyLevel;

					break;
				}
			}
			
			return difficultyLevel;
		}

		public OrderedDictionary GetDailyCalendarDifficultyLevelInfo()
		{
			// Builds a day-to-difficulty map in list order. For a repeated day number the later
			// value replaces the earlier one but keeps the earlier position.
			// GenerateCalendarDayInfo passes it to the difficulty picker.
			OrderedDictionary mDailyCalendarDifficultyLevelInfo = new OrderedDictionary ();

			for(int currIdx = 0; currIdx < mDailyCalendarDayInfoList.Count; currIdx++) {
				if(mDailyCalendarDifficultyLevelInfo.Contains(mDailyCalendarDayInfoList[currIdx].mDayNumber)) {
					mDailyCalendarDifficultyLevelInfo[mDailyCalendarDayInfoList[currIdx].mDayNumber] = mDailyCalendarDayInfoList[currIdx].mDifficultyLevel;
				} else {
					mDailyCalendarDifficultyLevelInfo.Add(mDailyCalendarDayInfoList[currIdx].mDayNumber, mDailyCalendarDayInfoList[currIdx].mDifficultyLevel);
				}
			}

			return mDailyCalendarDifficultyLevelInfo;
		}

		public int GetDailyCalendarChefHatRewardCountForDay(int inDay)
		{
			// 0 when no record exists for the day; GetChefHatEarnedCountFromDay sums these values.
			int chefHatRewardCount = 0;
			
			for(int currIdx = 0; currIdx < mDailyCalendarDayInfoList.Count; currIdx++) {
				if(mDailyCalendarDayInfoList[currIdx].mDayNumber == inDay) {
					chefHatRewardCount = mDailyCalendarDayInfoList[currIdx].mChefHatRewardCount;
					
					break;
				}
			}
			
			return chefHatRewardCount;
		}

		public int GetDailyCalendarChefHatSpendCountForDay(int inDay)
		{
			int chefHatSpendCount = 0;
			
			for(int currIdx = 0; currIdx < mDailyCalendarDayInfoList.Count; currIdx++) {
				if(mDailyCalendarDayInfoList[currIdx].mDayNumber == inDay) {
					chefHatSpendCount = mDailyCalendarDayInfoList[currIdx].mChefHatSpendCount;
					
					break;
				}
			}
			
			return chefHatSpendCount;
		}

		public int GetVariableGoalDuration()
		{
			// Passes the configured goal duration through unchanged.
			return SCGameVariablesConfigManager.Instance().GetDailyCalenderEvntGoalDuration();
		}

		public int GetVariableCropDuration()
		{
			// The configured crop duration is replaced by the grow time for the player's challenge
			// difficulty when that value is positive. A zero or negative value, or another
			// difficulty, keeps the configured value.
			int duration = SCGameVariablesConfigManager.Instance().GetDailyCalendarEvntCropDuration();
			
			int mDifLvl = SCUserDetailsManager.Instance.GetChefChallengeDifficultyLevel ();

			if(mDifLvl == (int)ChefChallengeDifficultyLevel.eChefChallengeDifficultyLevelEasy) {
				int easyGrowTime = SCUserDetailsManager.Instance.GetChefChallengeEasyGrowTime ();

				if(easyGrowTime > 0) {
					duration = easyGrowTime;
				}
			} else if(mDifLvl == (int)ChefChallengeDifficultyLevel.eChefChallengeDifficultyLevelMedium) {
				int mediumGrowTime = SCUserDetailsManager.Instance.GetChefChallengeMediumGrowTime ();

				if(mediumGrowTime > 0) {
					duration = mediumGrowTime;
				}
			} else if(mDifLvl == (int)ChefChallengeDifficultyLevel.eChefChallengeDifficultyLevelHard) {
				int hardGrowTime = SCUserDetailsManager.Instance.GetChefChallengeHardGrowTime ();

				if(hardGrowTime > 0) {
					duration = hardGrowTime;
				}
			}
			
			return duration;

		}

		public int GetVariableRecipeDuration()
		{
			// Same rule as GetVariableCropDuration, using the cook times SetUpChefChallengeInfo
			// stored.
			int duration = SCGameVariablesConfigManager.Instance().GetDailyCalendarEvntRecipeDuration();
			
			int mDifLvl = SCUserDetailsManager.Instance.GetChefChallengeDifficultyLevel ();

			if(mDifLvl == (int)ChefChallengeDifficultyLevel.eChefChallengeDifficultyLevelEasy) {
				int easyCookTime = SCUserDetailsManager.Instance.GetChefChallengeEasyCookTime ();

				if(easyCookTime > 0) {
					duration = easyCookTime;
				}
			} else if(mDifLvl == (int)ChefChallengeDifficultyLevel.eChefChallengeDifficultyLevelMedium) {
				int mediumCookTime = SCUserDetailsManager.Instance.GetChefChallengeMediumCookTime ();

				if(mediumCookTime > 0) {
					duration = mediumCookTime;
				}
			} else if(mDifLvl == (int)ChefChallengeDifficultyLevel.eChefChallengeDifficultyLevelHard) {
				int hardCookTime = SCUserDetailsManager.Instance.GetChefChallengeHardCookTime ();

				if(hardCookTime > 0) {
					duration = hardCookTime;
				}
			}
			
			return duration;
			
		}

		/// <summary>
		/// Every non-soil farm item unlocked at or below the player's level, with no level window
		/// and no time check; it serves as the fallback pool.
		/// </summary>
		private List<int> GetAllCropList() 
		{
			List<int> cropList = new List<int>();

			uint lvl = SCUserDetailsManager.Instance.GetCurrentLevelNumber();

			Dictionary<uint, SCGameEntity> gameEntities = SCGameEntityManager.Instance.GetGameEntities (SCGameEntityTypes.eSCGameEntityTypeFarmItems);
			
			foreach (KeyValuePair<uint, SCGameEntity> gameEntity in gameEntities) {
				if(gameEntity.Value != null && gameEntity.Value.GetEntitySubType () != (int)SCFarmItemSubTypes.eSCFarmItemTypeSoil) {
					uint ulvl = (uint)gameEntity.Value.GetUnlockLevel();

					if(ulvl <= lvl) {
						cropList.Add((int)gameEntity.Value.GetEntityID());
					}
				}
			}

			return cropList;
		}

		private void AddToSelectedCropGoalInfo(uint inCropId)
		{
			mSelectedCropGoalInfo.Add (inCropId);
		}

		/// <summary>
		/// Builds the crop pool in up to three tiers, each starting again from an empty list. The
		/// first tier takes items unlocked within the config's selection offset of the player's
		/// level; on day one an item must also grow within the remaining day-one time.
		/// highestGLevel records the highest unlock level found among all unlocked items, for the
		/// second tier.
		/// </summary>
		private List<int> GetEligibleCropList()
		{
			List<int> cropList = new List<int>();

			int highestGLevel = 0;

			// Clears the selection at the start of each call. The later tiers clear cropList but
			// not this list, so ids from every tier that ran stay selected.
			mSelectedCropGoalInfo.Clear ();

			uint lvl = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			
			Dictionary<uint, SCGameEntity> gameEntities = SCGameEntityManager.Instance.GetGameEntities (SCGameEntityTypes.eSCGameEntityTypeFarmItems);
			
			foreach (KeyValuePair<uint, SCGameEntity> gameEntity in gameEntities) {
				// should not include saplings
				if(gameEntity.Value != null && gameEntity.Value.GetEntitySubType () != (int)SCFarmItemSubTypes.eSCFarmItemTypeSoil) {
					uint ulvl = (uint)gameEntity.Value.GetUnlockLevel();

					if(ulvl <= lvl) {
						if(ulvl > highestGLevel) {
							highestGLevel = (int)ulvl;
						}

						if(ulvl > (lvl - SCDailyCalendarEventConfigManager.Instance.GetItemSelectionOffset(mDailyCalendarEventDetail.mEventId))) {
							if (mDailyCalendarEventDetail.mDayNumber == 1) {
								if (gameEntity.Value.GetTotalGrowTime () <= GetRemainingGoalDurationForDayOne()) {
									cropList.Add ((int)gameEntity.Value.GetEntityID ());

									AddToSelectedCropGoalInfo (gameEntity.Value.GetEntityID ());
								}
							} else {
								cropList.Add ((int)gameEntity.Value.GetEntityID ());
								
								AddToSelectedCropGoalInfo (gameEntity.Value.GetEntityID ());
							}
						}
					}
				}
			}

			int noCropGoals = SCDailyCalendarEventConfigManager.Instance.GetNumberOfCropGoals (mDailyCalendarEventDetail.mEventId);

			// lets add degradation if some goals arent found
			if(cropList.Count == 0 || cropList.Count < noCropGoals) {
				cropList.Clear ();

				int deltaVar = highestGLevel - 30;
				
				if(highestGLevel <= 25) {
					deltaVar = highestGLevel - 10;
				} else if(highestGLevel <= 50) {
					deltaVar = highestGLevel - 20;
				}

				foreach (KeyValuePair<uint, SCGameEntity> gameEntity in gameEntities) {
					// should not include saplings
					if(gameEntity.Value != null && gameEntity.Value.GetEntitySubType () != (int)SCFarmItemSubTypes.eSCFarmItemTypeSoil) {
						uint ulvl = (uint)gameEntity.Value.GetUnlockLevel();

						if(ulvl <= lvl && ulvl > deltaVar && ulvl <= highestGLevel) {
							if (mDailyCalendarEventDetail.mDayNumber == 1) {
								if (gameEntity.Value.GetTotalGrowTime () <= GetRemainingGoalDurationForDayOne()) {
									cropList.Add ((int)gameEntity.Value.GetEntityID ());
									
									AddToSelectedCropGoalInfo (gameEntity.Value.GetEntityID ());
								}
							} else {
								cropList.Add ((int)gameEntity.Value.GetEntityID ());
								
								AddToSelectedCropGoalInfo (gameEntity.Value.GetEntityID ());
							}
						}
					}
				}
			}

			// this can happen in day 1 when a huge task has started so lets add some 
			// goals of value less than remaining goal duration
			if(cropList.Count == 0 || cropList.Count < noCropGoals && mDailyCalendarEventDetail.mDayNumber == 1) {
				cropList.Clear ();

				foreach (KeyValuePair<uint, SCGameEntity> gameEntity in gameEntities) {
					// should not include saplings
					if(gameEntity.Value != null && gameEntity.Value.GetEntitySubType () != (int)SCFarmItemSubTypes.eSCFarmItemTypeSoil) {
						uint ulvl = (uint)gameEntity.Value.GetUnlockLevel();
						
						if(ulvl <= lvl && gameEntity.Value.GetTotalGrowTime () <= GetRemainingGoalDurationForDayOne()) {
							cropList.Add ((int)gameEntity.Value.GetEntityID ());
							
							AddToSelectedCropGoalInfo (gameEntity.Value.GetEntityID ());
						}
					}
				}
			}

			return cropList;
		}

		/// <summary>
		/// Cooked-once recipes followed by new ones; an id in both lists appears twice.
		/// </summary>
		private List<int> GetAllRecipeList()
		{
			// Get RECIPES THAT HAVE BEEN COOKED ONCE OR ARE NEW!
			List<int> cookedList = SCGameStateManager.Instance.GetCookedOnceRecipes ();
			List<int> newList = SCGameStateManager.Instance.GetNewRecipes ();
			List<int> recipeList = new List<int> ();

			recipeList.AddRange (cookedList);
			recipeList.AddRange (newList);

			return recipeList;
		}

		/// <summary>
		/// Builds the recipe pool in up to four tiers, each starting again from an empty list. A
		/// recipe must not use a selected crop, must have a station whose first entry is not
		/// already taken, must not be a Christmas recipe and must have station objects placed.
		/// Tiers differ in the level window and the time check. The result then passes the
		/// garden-restaurant filter.
		/// </summary>
		private List<int> GetEligibleRecipeList()
		{
			// Get RECIPES THAT HAVE BEEN COOKED ONCE OR ARE NEW!
			List<int> cookedList = SCGameStateManager.Instance.GetCookedOnceRecipes ();
			List<int> newList = SCGameStateManager.Instance.GetNewRecipes ();
			List<int> tmpRecipeList = new List<int> ();

			tmpRecipeList.AddRange (cookedList);
			tmpRecipeList.AddRange (newList);
			
			List<int> recipeList = new List<int>();
			List<int> stations = new List<int>();
			int highestGLevel = 0;
			bool bIngMatch = true;
			uint lvl = SCUserDetailsManager.Instance.GetCurrentLevelNumber();

			for(int currIdx = 0; currIdx < tmpRecipeList.Count; currIdx++) {
				SCGameEntity currEntity = SCGameEntityManager.Instance.GetGameEntity((uint)tmpRecipeList[currIdx]);

				if(currEntity != null) {
					List<SCAssociatedItemInfo> assItems = currEntity.GetAssociatedItems ();

					bIngMatch = true;

					for(int idx = 0; idx < assItems.Count; idx++) {
						if(mSelectedCropGoalInfo.Contains((uint)assItems[idx].mItemID)) {
							bIngMatch = false;

							break;
						}
					}

					if(bIngMatch && currEntity != null && currEntity.GetStations ().Count > 0) {
						// The stations list holds one entry per accepted recipe, so at most one
						// recipe per first station is accepted.
						if(stations.Count == 0 || !stations.Contains(currEntity.GetStations () [0])) {

							bool bIsChristmas = SCGameStateManager.Instance.IsChristmasRecipe(tmpRecipeList[currIdx]);

							if(!bIsChristmas) {
								bool bStationIsAvailable = true;

								if (currEntity.GetStations ().Count > 0) {
									int stationId = currEntity.GetStations () [0];
									
									List<SCGameObject> stationObjs = SCGameObjectManager.Instance.GetGameObjectsOfEntityId ((uint)stationId);
									
									// Only an empty object list marks the station unavailable; a
									// null result leaves it available.
									if (stationObjs != null && stationObjs.Count == 0) {
										bStationIsAvailable = false;
									}
								}

								if (bStationIsAvailable) {
									uint rlvl = (uint)currEntity.GetUnlockLevel ();
									
									if (rlvl > highestGLevel) {
										highestGLevel = (int)rlvl;
									}
									
									if (rlvl > (lvl - SCDailyCalendarEventConfigManager.Instance.GetItemSelectionOffset (mDailyCalendarEventDetail.mEventId))
									    && rlvl <= lvl) {
										// The cook-time limit applies only on day one when less
										// than half the goal duration remains. With an
										// 86400-second duration and 30000 seconds left, a recipe
										// must cook within 30000 seconds.
										if (mDailyCalendarEventDetail.mDayNumber == 1
										    && GetRemainingGoalDurationForDayOne () < (GetDailyCalendarGoalDuration () / 2)) {
											if (currEntity.GetTotalCookTime () <= GetRemainingGoalDurationForDayOne ()) {
												recipeList.Add ((int)currEntity.GetEntityID ());
												stations.Add (currEntity.GetStations () [0]);
											}
										} else {
											recipeList.Add ((int)currEntity.GetEntityID ());
											stations.Add (currEntity.GetStations () [0]);
										}
									}
								}
							}
						}
					}
				}
			}

			int noOfRecipeGoals = SCDailyCalendarEventConfigManager.Instance.GetNumberOfRecipeGoals (mDailyCalendarEventDetail.mEventId);

			// lets add degradation if some goals arent found
			if(recipeList.Count == 0 || recipeList.Count < noOfRecipeGoals) {
				recipeList.Clear ();
				stations.Clear ();

				// Same level window as the crop second tier, ending at the highest recipe level
				// found in the first pass.
				int deltaVar = highestGLevel - 30;

				if(highestGLevel <= 25) {
					deltaVar = highestGLevel - 10;
				} else if(highestGLevel <= 50) {
					deltaVar = highestGLevel - 20;
				}

				for(int currIdx = 0; currIdx < tmpRecipeList.Count; currIdx++) {
					SCGameEntity currEntity = SCGameEntityManager.Instance.GetGameEntity((uint)tmpRecipeList[currIdx]);
					
					if(currEntity != null) {
						List<SCAssociatedItemInfo> assItems = currEntity.GetAssociatedItems ();
						
						bIngMatch = true;
						
						for(int idx = 0; idx < assItems.Count; idx++) {
							if(mSelectedCropGoalInfo.Contains((uint)assItems[idx].mItemID)) {
								bIngMatch = false;
								
								break;
							}
						}

						// No need to check for the selected crop goal info
						// as the crop goals with limited tme has already been selected
						// and no item selection is not based on the time limit
						if(bIngMatch && currEntity != null && currEntity.GetStations ().Count > 0) {
							if(stations.Count == 0 || !stations.Contains(currEntity.GetStations () [0])) {

								bool bIsChristmas = SCGameStateManager.Instance.IsChristmasRecipe(tmpRecipeList[currIdx]);
								
								if(!bIsChristmas) {
									bool bStationIsAvailable = true;

									if (currEntity.GetStations ().Count > 0) {
										int stationId = currEntity.GetStations () [0];
										
										List<SCGameObject> stationObjs = SCGameObjectManager.Instance.GetGameObjectsOfEntityId ((uint)stationId);
										
										if (stationObjs != null && stationObjs.Count == 0) {
											bStationIsAvailable = false;
										}
									}

									if(bStationIsAvailable) {
										uint rlvl = (uint)currEntity.GetUnlockLevel ();
										
										if(rlvl > deltaVar && rlvl <= highestGLevel) {
											if (mDailyCalendarEventDetail.mDayNumber == 1 && (GetRemainingGoalDurationForDayOne () < (GetDailyCalendarGoalDuration () / 2))) {
												if(currEntity.GetTotalCookTime () <= GetRemainingGoalDurationForDayOne ()) {
													recipeList.Add ((int)currEntity.GetEntityID ());
													stations.Add (currEntity.GetStations () [0]);
												}
											} else {
												recipeList.Add ((int)currEntity.GetEntityID ());
												stations.Add (currEntity.GetStations () [0]);
											}
										}
									}
								}
							}
						}
					}
				}
			}

			// this can happen in day 1 when a huge task has started so lets add some 
			// goals of value less than remaining goal duration
			if(recipeList.Count == 0 || recipeList.Count < noOfRecipeGoals && mDailyCalendarEventDetail.mDayNumber == 1) {
				recipeList.Clear ();
				stations.Clear ();
				
				for(int currIdx = 0; currIdx < tmpRecipeList.Count; currIdx++) {
					SCGameEntity currEntity = SCGameEntityManager.Instance.GetGameEntity((uint)tmpRecipeList[currIdx]);
					
					if(currEntity != null) {
						List<SCAssociatedItemInfo> assItems = currEntity.GetAssociatedItems ();
						
						bIngMatch = true;
						
						for(int idx = 0; idx < assItems.Count; idx++) {
							if(mSelectedCropGoalInfo.Contains((uint)assItems[idx].mItemID)) {
								bIngMatch = false;
								
								break;
							}
						}
						
						if(bIngMatch && currEntity != null && currEntity.GetStations ().Count > 0) {
							if(stations.Count == 0 || !stations.Contains(currEntity.GetStations () [0])) {

								bool bIsChristmas = SCGameStateManager.Instance.IsChristmasRecipe(tmpRecipeList[currIdx]);
								
								if(!bIsChristmas) {
									bool bStationIsAvailable = true;

									if (currEntity.GetStations ().Count > 0) {
										int stationId = currEntity.GetStations () [0];
										
										List<SCGameObject> stationObjs = SCGameObjectManager.Instance.GetGameObjectsOfEntityId ((uint)stationId);
										
										if (stationObjs != null && stationObjs.Count == 0) {
											bStationIsAvailable = false;
										}
									}

									if(bStationIsAvailable) {
										if (GetRemainingGoalDurationForDayOne () < (GetDailyCalendarGoalDuration () / 2) && currEntity.GetUnlockLevel () <= lvl &&
										    currEntity.GetTotalCookTime () <= GetRemainingGoalDurationForDayOne ()) {
											recipeList.Add ((int)currEntity.GetEntityID ());
											stations.Add (currEntity.GetStations () [0]);
										}
									}
								}
							}
						}
					}
				}
			}

			// Same conditions as the previous tier, but recipes that use selected crops are
			// allowed back in.
			if(recipeList.Count == 0 || recipeList.Count < noOfRecipeGoals && mDailyCalendarEventDetail.mDayNumber == 1) {
				recipeList.Clear ();
				stations.Clear ();
				
				for(int currIdx = 0; currIdx < tmpRecipeList.Count; currIdx++) {
					SCGameEntity currEntity = SCGameEntityManager.Instance.GetGameEntity((uint)tmpRecipeList[currIdx]);

					if(currEntity != null && currEntity.GetStations ().Count > 0) {
						if(stations.Count == 0 || !stations.Contains(currEntity.GetStations () [0])) {
							bool bIsChristmas = SCGameStateManager.Instance.IsChristmasRecipe(tmpRecipeList[currIdx]);

							if(!bIsChristmas) {
								bool bStationIsAvailable = true;

								if (currEntity.GetStations ().Count > 0) {
									int stationId = currEntity.GetStations () [0];
									
									List<SCGameObject> stationObjs = SCGameObjectManager.Instance.GetGameObjectsOfEntityId ((uint)stationId);
									
									if (stationObjs != null && stationObjs.Count == 0) {
										bStationIsAvailable = false;
									}
								}
								
								if(bStationIsAvailable) {
									if (GetRemainingGoalDurationForDayOne () < (GetDailyCalendarGoalDuration () / 2) && currEntity.GetUnlockLevel () <= lvl &&
									    currEntity.GetTotalCookTime () <= GetRemainingGoalDurationForDayOne ()) {
										recipeList.Add ((int)currEntity.GetEntityID ());
										stations.Add (currEntity.GetStations () [0]);
									}
								}
							}
						}
					}
				}
			}

			List<int> updatedRecipeList = new List<int>();

			// Sapling-state recipes the player cannot use yet are removed after all the tiers have
			// run.
			List<int> gardenRestaurantUpdatedRecipeList = CheckAndUpdateGardenRestaurantRecipes(recipeList);
			updatedRecipeList.AddRange(gardenRestaurantUpdatedRecipeList);

			return updatedRecipeList;
		}

		/// <summary>
		/// gardenRestaurantLevel is the constructed level minus one, and the restaurant counts as
		/// built when that is positive. An entry in sapling harvest state is removed unless the
		/// restaurant is built and the player's level reaches gardenRestaurantLevel plus the item's
		/// unlock level. With a constructed level of 3 and an unlock level of 10 the player needs
		/// level 12. Every id must resolve to an entity.
		/// </summary>
		private List<int> CheckAndUpdateGardenRestaurantRecipes(List<int> inRewardList)
		{
			int characterLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber ();
			int gardenRestaurantLevel = SCGameStateManager.Instance.GetGardenRestaurantContructedLevel () - 1;

			bool isGardenRestaurantConstructed = false;
			
			if (gardenRestaurantLevel > 0) {
				isGardenRestaurantConstructed = true;
			}

			List<int> updatedList = new List<int> ();
			updatedList.AddRange (inRewardList);

			List<int> reducedList = new List<int> ();

			for(int idx = 0; idx < inRewardList.Count; idx++) {
				SCGameEntity ent = SCGameEntityManager.Instance.GetGameEntity((uint)inRewardList[idx]);

				bool condCheck = ent.GetHarvestState() == (int)SCHarvestState.eSCHarvestStateSapling;

				if(condCheck) {
					if(!isGardenRestaurantConstructed || characterLevel < gardenRestaurantLevel + ent.GetUnlockLevel ()) {
						reducedList.Add(inRewardList[idx]);
					}
				}
			}
			
			for(int idx = 0; idx < reducedList.Count; idx++) {
				if(updatedList.Contains(reducedList[idx])) {
					// List.Remove drops only the first occurrence, so a duplicated id loses one
					// copy per matching entry in reducedList.
					updatedList.Remove (reducedList [idx]);
				}
			}

			return updatedList;
		}

		/// <summary>
		/// Per item, the value is the goal entity's maximum sale price times the config factor as a
		/// percentage; the total for the count is rounded up. Recipes then add the academy bonus,
		/// rounded to the nearest integer, unless only the base value is wanted. A price of 50, a
		/// factor of 40 and a count of 3 give 60, and a 10 percent bonus raises it to 66. A result
		/// of 0 becomes 1.
		/// </summary>
		public int CalculateCoinValueForEventWithIndexAndCount(int inIndex, int inCount, bool needOnlyCoinValue = false)
		{
			int coinVlaueToReturn = 0;
			
			int entId = GetDailyCalendarGoalIdAtIndex (inIndex);

			int factor = SCDailyCalendarEventConfigManager.Instance.GetCoinPriceFactor (mDailyCalendarEventDetail.mEventId);

			SCGameEntity ent = SCGameEntityManager.Instance.GetGameEntity ((uint)entId);

			int maxSalePrice = ent.GetMaximumSalePrice ();

			float xpOrCoinToAdd = maxSalePrice * (factor / 100.0f);

			int academyCoinBonusPercentage = 0;
			
			coinVlaueToReturn = Mathf.CeilToInt(xpOrCoinToAdd * inCount);

			// Coin Bonus From Academy
			if (ent.GetEntityType () == SCGameEntityTypes.eSCGameEntityTypeRecipe) {
				int academyCoinBonus = 0;
				
				academyCoinBonusPercentage = SCAcademyManager.Instance().GetBonusPercentForRecipe(ent.GetEntityID(), true, true);
				academyCoinBonus = Mathf.RoundToInt(coinVlaueToReturn * (academyCoinBonusPercentage / 100.0f));

				if(needOnlyCoinValue) {
					academyCoinBonus = 0;
				}

				coinVlaueToReturn += academyCoinBonus;
			}
			
			if (coinVlaueToReturn == 0) {
				coinVlaueToReturn = 1;
			}

			return coinVlaueToReturn;
		}

		/// <summary>
		/// True only for a recipe goal whose academy bonus percentage is positive; the count plays
		/// no part in the check.
		/// </summary>
		public bool CanCreditRecipeCoinBonusForEventWithIndexAndCount(int inIndex, int inCount)
		{
			bool canCredit = false;

			int entId = GetDailyCalendarGoalIdAtIndex (inIndex);

			SCGameEntity ent = SCGameEntityManager.Instance.GetGameEntity ((uint)entId);

			if (ent.GetEntityType () == SCGameEntityTypes.eSCGameEntityTypeRecipe) {
				int academyCoinBonusPercentage = SCAcademyManager.Instance().GetBonusPercentForRecipe(ent.GetEntityID(), true, true);
				
				if (academyCoinBonusPercentage > 0) {
					canCredit = true;
				}
			}

			return canCredit;
		}

		/// <summary>
		/// Farm goals give the entity's XP gain per item. Other goals give the count times the
		/// total build time divided by the config factor, using integer division. A count of 4, a
		/// build time of 300 and a factor of 60 give 20. An unknown entity gives 0.
		/// </summary>
		public int CalculateXpValueForEventWithIndexAndCount(int inIndex, int inCount)
		{
			int xpVlaueToReturn = 0;
			
			int factor = SCDailyCalendarEventConfigManager.Instance.GetXpDivisionFactor (mDailyCalendarEventDetail.mEventId);
			
			int entId = GetDailyCalendarGoalIdAtIndex (inIndex);
			
			int goalType = GetDailyCalendarGoalTypeAtIndex (inIndex);
			
			SCGameEntity ent = SCGameEntityManager.Instance.GetGameEntity ((uint)entId);
			
			if (ent != null) {
				if(goalType == (int)SCDailyCalendarGoalType.eDailyCalendarGoalTypeFarm) {
					int xpToAdd = ent.GetXPGain ();
					
					xpVlaueToReturn = xpToAdd * inCount;
				} else {
					int totalBuildTime = ent.GetTotalBuildTime ();
					
					xpVlaueToReturn = inCount * totalBuildTime / factor;
				}
			}
			
			return xpVlaueToReturn;
		}

		/// <summary>
		/// True only when the goal list has at least one goal and every goal's added count has
		/// reached its required count; an empty or null list gives false. An event detail must
		/// exist.
		/// </summary>
		public bool CheckAllGoalsCompleted()
		{
			
			bool isAllGoalsCompleted = false;
			
			if (mDailyCalendarEventDetail.mDailyCalendarEventGoalInfoList != null) {
				for(int currGoalInfoIdx = 0; currGoalInfoIdx < mDailyCalendarEventDetail.mDailyCalendarEventGoalInfoList.Count; currGoalInfoIdx++) {
					SCDailyCalendarEventGoalInfo currGoalInfo = mDailyCalendarEventDetail.mDailyCalendarEventGoalInfoList [currGoalInfoIdx];
					
					if(currGoalInfo.mGoalAddedCnt >= currGoalInfo.mGoalReqCnt) {
						isAllGoalsCompleted = true;
					} else {
						isAllGoalsCompleted = false;

						break;
					}
				}
			}
			
			return isAllGoalsCompleted;
		}

		/// <summary>
		/// Marks the current day Completed, unlocks its reward slot if it has one, reports it and
		/// saves. In speed-up mode it then runs CheckForNewDay right away, so a shortened day can
		/// advance as soon as the goals are done.
		/// </summary>
		public void SetDayGoalComplete()
		{
			SetDailyCalendarGoalStatusForDay (mDailyCalendarEventDetail.mDayNumber, (int)SCDailyCalendarGoal.eSCDailyCalendarGoalCompleted);

			bool isDecorOrMystryRewardDay = IsDailyCalendarRewardDay (mDailyCalendarEventDetail.mDayNumber);

			if(isDecorOrMystryRewardDay) {
				CheckForDecorOrMystryRewardUnlock (mDailyCalendarEventDetail.mDayNumber);
			}

			SCEventManager.Instance.SendDailyCalendarDailyGoalsCompletedEvent ();

			// Save the user state
			SCUserStateManager.Instance.SaveUserStateForPlayer (false, false);

			if (SCGameVariablesConfigManager.Instance ().HasDailyCalendarEventEnabledForSpeedup ()) {
				CheckForNewDay ();
			}
		}

		public void CheckForDecorOrMystryRewardUnlock(int inDay)
		{
			int rewardIndex = GetDecorOrMystryRewardIndexIfExistForDay (inDay);

			// The returned mIndex is used as a list position here. A Complete slot is never moved
			// back to Active.
			if (rewardIndex >= 0 && mDailyCalendarDecorOrMystryRewardInfoList [rewardIndex].mRewardState != (int)SCDailyCalendarDecorOrMystry.eSCDailyCalendarDecorOrMystryRewardStateComplete) {
				UpdateDailyCalendarDecorOrMystryRewardState (rewardIndex, (int)SCDailyCalendarDecorOrMystry.eSCDailyCalendarDecorOrMystryRewardStateActive);
			}
		}

		public int GetDecorOrMystryRewardIndexIfExistForDay(int inDay)
		{
			// -1 when no slot belongs to the day; the first slot that matches wins.
			int rewardIndex = -1;

			for(int currIdx = 0; currIdx < mDailyCalendarDecorOrMystryRewardInfoList.Count; currIdx++) {
				if (mDailyCalendarDecorOrMystryRewardInfoList [currIdx].mDayNumber == inDay) {
					rewardIndex = mDailyCalendarDecorOrMystryRewardInfoList [currIdx].mIndex;

					break;
				}
			}

			return rewardIndex;
		}

		public int GetDailyCalendarDecorOrMystryRewardType(int inIndex)
		{
			// Looked up by mIndex rather than position; 0 when no slot has that index.
			int rewardType = 0;

			for(int currIdx = 0; currIdx < mDailyCalendarDecorOrMystryRewardInfoList.Count; currIdx++) {
				if (mDailyCalendarDecorOrMystryRewardInfoList [currIdx].mIndex == inIndex) {
					rewardType = mDailyCalendarDecorOrMystryRewardInfoList [currIdx].mRewardType;

					break;
				}
			}

			return rewardType;
		}

		public int GetDailyCalendarDecorOrMystryRewardState(int inIndex)
		{
			// 0 when no slot has the index, which IsKeyAvailableToCollect reads as not Active.
			int rewardState = 0;

			for(int currIdx = 0; currIdx < mDailyCalendarDecorOrMystryRewardInfoList.Count; currIdx++) {
				if (mDailyCalendarDecorOrMystryRewardInfoList [currIdx].mIndex == inIndex) {
					rewardState = mDailyCalendarDecorOrMystryRewardInfoList [currIdx].mRewardState;

					break;
				}
			}

			return rewardState;
		}

		public int GetDailyCalendarDecorOrMystryRewardChefHatToSpend(int inIndex)
		{
			// Filled in when the slot turns Active; 0 before that or when no slot has the index.
			int chefHatToSpend = 0;

			for(int currIdx = 0; currIdx < mDailyCalendarDecorOrMystryRewardInfoList.Count; currIdx++) {
				if (mDailyCalendarDecorOrMystryRewardInfoList [currIdx].mIndex == inIndex) {
					chefHatToSpend = mDailyCalendarDecorOrMystryRewardInfoList [currIdx].mChefHatToSpend;

					break;
				}
			}

			return chefHatToSpend;
		}

		/// <summary>
		/// Sets the state of the slot with this mIndex. On Active, it computes the hats to spend
		/// from the hats earned since the previous reward day, plus the config percentage,
		/// truncated.
		/// </summary>
		public void UpdateDailyCalendarDecorOrMystryRewardState(int inIndex, int inState)
		{
			for(int currIdx = 0; currIdx < mDailyCalendarDecorOrMystryRewardInfoList.Count; currIdx++) {
				if (mDailyCalendarDecorOrMystryRewardInfoList [currIdx].mIndex == inIndex) {
					mDailyCalendarDecorOrMystryRewardInfoList [currIdx].mRewardState = inState;

					if (inState == (int)SCDailyCalendarDecorOrMystry.eSCDailyCalendarDecorOrMystryRewardStateActive) {
						// The chef hats to spend depend on the hats earned since the previous reward day
						int previousRewardDay = SCDailyCalendarEventConfigManager.Instance.GetPreviousRewardDayForDay (mDailyCalendarEventDetail.mEventId, mDailyCalendarDecorOrMystryRewardInfoList [currIdx].mDayNumber);

						// A previous reward day above 1 is itself excluded, so counting starts the
						// day after it; a value of 0 or 1 starts the count there.
						if (previousRewardDay > 1) {
							previousRewardDay = previousRewardDay + 1;
						}

						int chefHatsEarned = GetChefHatEarnedCountFromDay (previousRewardDay);

						// With a previous reward day of 3 the count covers days 4 to the current
						// day. If those days earned 45 hats and the factor is 20, the cost is 45
						// plus 9, that is 54.
						mDailyCalendarDecorOrMystryRewardInfoList [currIdx].mChefHatToSpend = chefHatsEarned + (int)(chefHatsEarned * SCDailyCalendarEventConfigManager.Instance.GetChefHatAdditionFactor (mDailyCalendarEventDetail.mEventId) / 100.0);
					}

					break;
				}
			}
		}

		public bool CheckAllDecorOrMystryRewardUnlocked()
		{
			// Starts true, so an event without reward slots counts as fully unlocked.
			bool isAllUnlocked = true;

			for(int currIdx = 0; currIdx < mDailyCalendarDecorOrMystryRewardInfoList.Count; currIdx++) {
				if (mDailyCalendarDecorOrMystryRewardInfoList [currIdx].mRewardState != (int)SCDailyCalendarDecorOrMystry.eSCDailyCalendarDecorOrMystryRewardStateComplete) {
					isAllUnlocked = false;

					break;
				}
			}

			return isAllUnlocked;
		}

		/// <summary>
		/// Sums each day's chef hat reward from inDay up to the current day, leaving out only the
		/// first NotAttempted day. With rewards of 10, 5 and 20 for days 4 to 6 and day 5 not
		/// attempted, the sum is 30; a second not-attempted day would be counted.
		/// </summary>
		public int GetChefHatEarnedCountFromDay(int inDay)
		{
			int chefHatCount = 0;
			int currDay = mDailyCalendarEventDetail.mDayNumber;
			bool hasSkippedUnattemptedDay = false;

			for(int dayIdx = inDay; dayIdx <= currDay; dayIdx++) {
				// the first unattempted day is not counted
				if (GetDailyCalendarGoalStatusForDay (dayIdx) == (int)SCDailyCalendarGoal.eSCDailyCalendarGoalNotAttempted && !hasSkippedUnattemptedDay) {
					hasSkippedUnattemptedDay = true;
				} else {
					chefHatCount += GetDailyCalendarChefHatRewardCountForDay (dayIdx);
				}
			}

			return chefHatCount;
		}

		public void GetFBFriendsCalendarEventProgress()
		{
			// Sent only while a Facebook session is open; the response is handled in
			// DailyCalendarEventRequestDidComplete, which fills mFbFriendsProgress.
			if (CFacebookHandler.SharedManager().IsSessionOpen())
			{
				Dictionary<string, object> reqJson = new Dictionary<string, object>();
				List<object> friendList = new List<object>();
				List<string> friendFbIdList = SCFriendInfoManager.Instance.GetAllFBFriendIdList();
				
				for (int idx = 0, fbListCount = friendFbIdList.Count; idx < fbListCount; idx++)
				{
					friendList.Add(friendFbIdList[idx]);
				}
				
				reqJson.Add("friends", friendList);
				reqJson.Add ("event_id", GetDailyCalendarEventId ());
				
				SCNetworkInterface.Instance().PostRequest(reqJson, SC_MESSAGE_TYPE.SCM_EVENT_CAL_FB_FRD_PROG, this, this.DailyCalendarEventRequestDidStart, this.DailyCalendarEventRequestDidComplete, this.DailyCalendarEventRequestDidFail, true);
			}
		}

		public void SetCalendarEventUserProgress()
		{
			// Needs both an event and an open session; the request carries the user's id, current
			// day and event id.
			if (mDailyCalendarEventDetail != null && CFacebookHandler.SharedManager().IsSessionOpen())
			{
				Dictionary<string, object> reqJson = new Dictionary<string, object>();
				string fbId = SCUserDetailsManager.Instance.GetFaceBookInfoOfUser().mFaceBookID;
				
				reqJson.Add("fbid", fbId);
				reqJson.Add("day", mDailyCalendarEventDetail.mDayNumber);
				reqJson.Add ("event_id", GetDailyCalendarEventId ());
				
				SCNetworkInterface.Instance().PostRequest(reqJson, SC_MESSAGE_TYPE.SCM_EVENT_CAL_USER_PROG, this, this.DailyCalendarEventRequestDidStart, this.DailyCalendarEventRequestDidComplete, this.DailyCalendarEventRequestDidFail, true);
			}
		}

		public void SendCalendarEventCompletionGiftToFriends()
		{
			// Posts without checking for an event or a session; the request carries only the
			// user's Facebook id.
			Dictionary<string, object> reqJson = new Dictionary<string, object>();
			string fbId = SCUserDetailsManager.Instance.GetFaceBookInfoOfUser().mFaceBookID;
			
			reqJson.Add("fbid", fbId);
			
			SCNetworkInterface.Instance().PostRequest(reqJson, SC_MESSAGE_TYPE.SCM_EVENT_CAL_COMP_GIFT, this, this.DailyCalendarEventRequestDidStart, this.DailyCalendarEventRequestDidComplete, this.DailyCalendarEventRequestDidFail, true);
		}

		public void DailyCalendarEventRequestDidStart(object inObject)
		{
		}

		public void DailyCalendarEventRequestDidComplete(object inObject)
		{
			// Acts only when the packet has both "message_data" and "message_type" and the status
			// equals 301. Only the friend-progress reply changes state; the other two message
			// types are accepted without any change.
			Dictionary<string, object> receivedPacket = inObject as Dictionary<string, object>;
			
			if (receivedPacket.ContainsKey("message_data"))
			{
				int messageType = 0;
				
				if (receivedPacket.ContainsKey("message_type"))
				{
					messageType = Convert.ToInt32(receivedPacket["message_type"]);

					Dictionary<string, object> messageData = receivedPacket["message_data"] as Dictionary<string, object>;

 					if (messageData.ContainsKey("status"))
 					{
 						int status = 0;
 						
 						status = Convert.ToInt32(messageData["status"]);

 						if(status == 301) {
 							switch(messageType) {
 								case (int)SC_MESSAGE_TYPE.SCM_EVENT_CAL_FB_FRD_PROG:
 									// Update the User Progress List in this singleton already coming from server side if the user state has already been created
 									if(messageData.ContainsKey("progress")) {
										List<object> progressList = messageData["progress"] as List<object>;

										for(int fbProgressIterator = 0; fbProgressIterator < progressList.Count; fbProgressIterator++) {
											Dictionary<string, object> currFbProgInfo = progressList [fbProgressIterator] as Dictionary<string, object>;

											string fbId = string.Empty;
											int day = 0;

											if(currFbProgInfo.ContainsKey("fbid")) {
												fbId = currFbProgInfo["fbid"] as string;
											}

											if(currFbProgInfo.ContainsKey("day")) {
												day = Convert.ToInt32(currFbProgInfo["day"]);
											}

											// Adds or overwrites one entry per friend; an entry
											// without "fbid" is stored under string.Empty and one
											// without "day" stores 0.
											mFbFriendsProgress[fbId] = day;
										}
 									}
 									break;
								case (int)SC_MESSAGE_TYPE.SCM_EVENT_CAL_USER_PROG:
									break;
								case (int)SC_MESSAGE_TYPE.SCM_EVENT_CAL_COMP_GIFT:
									break;
 							}
 
 							DebugLog.Log ("Successful");
 						} else {
 							DebugLog.Log ("Failed");
 						}
 					}
 				}
			}
		}
		
		public void DailyCalendarEventRequestDidFail(object inObject)
		{
		}

		/// <summary>
		/// Schedules several groups of local notifications, with each time given as seconds from
		/// now. Elapsed time is measured from the current day's start and remaining time is the
		/// goal duration minus that. A notification is skipped when the localization lookup returns
		/// the key itself. Goal status 3 on the current day suppresses that day's reminders.
		/// </summary>
		public void AddDailyCalendarGoalLocalNotification()
		{
			int counter = 0;
			int timeSpan;
			int endDay;

			// Find the starting time stamp of the day goal
			double goalStartTimeStamp = GetDailyCalendarGoalDayStartTimeForDay (GetDailyCalendarDayNumber ());
			double currTimeStamp = SCGameTimeManager.Instance().GetCurrentTime();

			int startDay = mDailyCalendarEventDetail.mDayNumber;
			endDay = SCDailyCalendarEventConfigManager.Instance.GetNumberOfDaysOfEvent(mDailyCalendarEventDetail.mEventId);
			int dayGLD = GetDailyCalendarGoalDuration();
			
			// Goal duration minus the seconds since the day's start; 86400 with 20000 elapsed
			// leaves 66400.
			double remainingTime = dayGLD - SCUtilities.GetTimeDifferenceInSeconds(currTimeStamp, goalStartTimeStamp);
			
			string timeStampSpan = SCUtilities.GetShortStringForTime(remainingTime, false);
			int goalStatus = GetDailyCalendarGoalStatusForDay(startDay);
			
			// get the localized name for display
			string calendarLocalisedName = CLocalizationManager.Instance().GetLocalizedStringForKey(SCDailyCalendarEventConfigManager.Instance.GetCalendarEventHeaderText(Instance.GetDailyCalendarEventId()), string.Empty);
			
			string localisedKey = string.Empty;
			int dayCounter = 0;
			int intervalTimeStamp = 0;

			// 50% left & reward day
			timeSpan = dayGLD / 2;

			for (int intervalIterator = startDay; intervalIterator <= endDay; intervalIterator++) {
				localisedKey = "LOC_NOTI_DLY_CAL_50_REM_TIM";
				string rewardDayKey = "LOC_NOTI_DLY_CAL_RWD_DAY";
				string localisedStr = CLocalizationManager.Instance().GetLocalizedStringForKey(localisedKey, string.Empty);
				string rewardDayStr = CLocalizationManager.Instance().GetLocalizedStringForKey(rewardDayKey, string.Empty);
				bool daycheck = Instance.IsDailyCalendarRewardDay(intervalIterator);

				dayCounter = dayCounter + 1;

				if (dayCounter == 1) {
					// The first half-time reminder comes at half the duration minus the elapsed
					// time, 43200 minus 20000 giving 23200; each later day adds a full duration.
					intervalTimeStamp = (int)(dayGLD / 2 - SCUtilities.GetTimeDifferenceInSeconds(currTimeStamp, goalStartTimeStamp));
				} else {
					intervalTimeStamp = intervalTimeStamp + dayGLD;
				}

				bool isTargetDayAlreadyPerfect = true;

				if(intervalIterator == startDay && goalStatus == 3) {
					isTargetDayAlreadyPerfect = false;
				}

				timeStampSpan = SCUtilities.GetShortStringForTime(timeSpan, false);

				// Reminders whose time has already passed, with a non-positive offset, are skipped
				// one by one, so later days are still scheduled.
				if (isTargetDayAlreadyPerfect && localisedStr != localisedKey && intervalTimeStamp > 0) {
					SCLocalNotificationManager.Instance.GenerateLocalNotification(CUtilities.CStringWithFormat(localisedStr, new object[] {timeStampSpan, calendarLocalisedName}), intervalTimeStamp, 0);
				}

				// The reward-day notice shares the half-time offset and is not sent for the final
				// day.
				if (isTargetDayAlreadyPerfect && rewardDayStr != rewardDayKey && intervalTimeStamp > 0 && daycheck && intervalIterator != endDay) {
					SCLocalNotificationManager.Instance.GenerateLocalNotification(CUtilities.CStringWithFormat(rewardDayStr, new object[] {calendarLocalisedName}), intervalTimeStamp, 0);
				}
			}

			// 1hr left
			timeSpan = 3600;

			// The one-hour reminder is scheduled at remaining time minus 3600 seconds, and only
			// when more than an hour is left and the day's status is not 3.
			if (remainingTime > timeSpan && goalStatus != 3) {
				timeStampSpan = SCUtilities.GetShortStringForTime(timeSpan, false);
				localisedKey = "LOC_NOTI_DLY_CAL_1HR_REM_TIM";
				string localisedStr3 = CLocalizationManager.Instance().GetLocalizedStringForKey(localisedKey, string.Empty);
			
				if(localisedStr3 != localisedKey)
				{
					SCLocalNotificationManager.Instance.GenerateLocalNotification(CUtilities.CStringWithFormat(localisedStr3, new object[] {timeStampSpan, calendarLocalisedName}), remainingTime - timeSpan, 0);
				}
			}
			
			// Easy day after hard days
			for (int idx = 0; idx < mDailyCalendarDayInfoList.Count; idx++) {
				// Counts consecutive day records with a difficulty above 3 and resets on any other
				// record. A notification fires only when the second such day in a row is the
				// record for the day after the current one.
				if (mDailyCalendarDayInfoList [idx].mDifficultyLevel > 3) {
					counter = counter + 1;
				}
				else
				{
					counter = 0;
				}

				if (counter == 2 && mDailyCalendarDayInfoList [idx].mDayNumber == startDay + 1) {
					localisedKey = "LOC_NOTI_DLY_CAL_ESY_DAY";
					string localisedStr1 = CLocalizationManager.Instance().GetLocalizedStringForKey(localisedKey, string.Empty);
				
					if(localisedStr1 != localisedKey)
					{
						SCLocalNotificationManager.Instance.GenerateLocalNotification(localisedStr1, remainingTime + dayGLD / 4, 0);
					}
				}
			}

			int newGoalTimeStamp = 0;
			int dayCount = 0;

			// New Goals:
			for (int intervalIterator = startDay + 1; intervalIterator <= endDay; intervalIterator++) {
				string day1 = string.Empty;
				bool daycheck = IsDailyCalendarRewardDay(intervalIterator);
				
				localisedKey = "LOC_NOTI_DLY_CAL_NEW_GOALS";

				if(daycheck && intervalIterator != endDay)
				{
					day1 = "LOC_NOTI_DLY_CAL_RWD_DAY";
				}
				
				string localisedStr1d = CLocalizationManager.Instance().GetLocalizedStringForKey(localisedKey, string.Empty);
				string day1d = CLocalizationManager.Instance().GetLocalizedStringForKey(day1, string.Empty);
				
				localisedStr1d = CUtilities.CStringWithFormat(localisedStr1d, new object[] {calendarLocalisedName});
				day1d = CUtilities.CStringWithFormat(day1d, new object[] {calendarLocalisedName});

				dayCount = dayCount + 1;

				if(dayCount == 1)
				{
					newGoalTimeStamp = (int)(remainingTime + dayGLD / 4);
				}
				else
				{
					newGoalTimeStamp = newGoalTimeStamp + dayGLD;
				}

				if(localisedStr1d != localisedKey)
				{
					SCLocalNotificationManager.Instance.GenerateLocalNotification(localisedStr1d, newGoalTimeStamp, 0);
				}

				if(day1d != day1 && daycheck && intervalIterator != endDay)
				{
					SCLocalNotificationManager.Instance.GenerateLocalNotification(day1d, newGoalTimeStamp, 0);
				}
				
				if(intervalIterator == endDay)
				{
					localisedKey = "LOC_NOTI_DLY_CAL_LAST_DAY";
					localisedStr1d = CLocalizationManager.Instance().GetLocalizedStringForKey(localisedKey, string.Empty);
					localisedStr1d = CUtilities.CStringWithFormat(localisedStr1d, new object[] {calendarLocalisedName});

					if(localisedStr1d != localisedKey)
					{
						SCLocalNotificationManager.Instance.GenerateLocalNotification(localisedStr1d, newGoalTimeStamp, 0);
					}
				}
			}

			dayCount = 0;
			newGoalTimeStamp = 0;
			timeSpan = dayGLD / 4;

			// 25% left
			for (int intervalIterator = startDay; intervalIterator <= endDay; intervalIterator++) {
				localisedKey = "LOC_NOTI_DLY_CAL_50_REM_TIM";
				string localisedStr1a = CLocalizationManager.Instance().GetLocalizedStringForKey(localisedKey, string.Empty);

				dayCount = dayCount + 1;

				if (dayCount == 1)
				{
					newGoalTimeStamp = (int)(dayGLD / 4 * 3 - SCUtilities.GetTimeDifferenceInSeconds(currTimeStamp, goalStartTimeStamp));
				}
				else
				{
					newGoalTimeStamp = newGoalTimeStamp + dayGLD;
				}

				bool isTargetDayAlreadyPerfect = true;
				
				if(intervalIterator == startDay && goalStatus == 3) {
					isTargetDayAlreadyPerfect = false;
				}
				
				timeStampSpan = SCUtilities.GetShortStringForTime(timeSpan, false);
				
				if (isTargetDayAlreadyPerfect && localisedStr1a != localisedKey && newGoalTimeStamp > 0) {
					SCLocalNotificationManager.Instance.GenerateLocalNotification(CUtilities.CStringWithFormat(localisedStr1a, new object[] {timeStampSpan, calendarLocalisedName}), newGoalTimeStamp, 0);
				}
			}
		}

		/// <summary>
		/// Schedules one notification for the start of the event that follows the coming-soon
		/// state, and only when that start is still in the future.
		/// </summary>
		public void AddDailyCalendarEventStartNotification()
		{
			double currTimeStamp = SCGameTimeManager.Instance().GetCurrentTime();
			double eventStartTimeStamp = SCDailyCalendarEventConfigManager.Instance.GetCalendarEventStartDate(SCDailyCalendarEventConfigManager.Instance.GetEventIdForEventAfterComingSoon());
			double diffSeconds = SCUtilities.GetTimeDifferenceInSeconds(eventStartTimeStamp, currTimeStamp);
			
			string localisedKey = "LOC_NOTI_DLY_CAL_EVNT_START";
			string localisedStr = CLocalizationManager.Instance().GetLocalizedStringForKey(localisedKey, string.Empty);
			string localisedTimeStr = SCUtilities.GetShortStringForTime(diffSeconds, false);
			
			if(diffSeconds > 0 && localisedStr != localisedKey)
			{
				string messageToDisplay = CUtilities.CStringWithFormat(localisedStr, new object[]{localisedTimeStr});
				SCLocalNotificationManager.Instance.GenerateLocalNotification(messageToDisplay, diffSeconds, 0);
			}
		}

		/// <summary>
		/// Goal duration minus the time since the current day's goal start, not its day start; a
		/// goal started 3000 seconds ago on an 86400-second day leaves 83400. An event detail must
		/// exist.
		/// </summary>
		public double GetEventRemainingTime()
		{
			//calculate the last day start time
			double currTimeStamp = SCGameTimeManager.Instance().GetCurrentTime();
			double goalStartTime = GetDailyCalendarGoalStartTimeForDay(mDailyCalendarEventDetail.mDayNumber);
			
			double goalDuration = GetDailyCalendarGoalDuration();
			double currDuration = goalDuration - SCUtilities.GetTimeDifferenceInSeconds(currTimeStamp, goalStartTime);
			
			return currDuration;
		}

		/// <summary>
		/// Checks slot indices 0 up to the block count minus one and reports true as soon as one is
		/// Active. Without an event the count defaults to 1 and the reward list is empty, so the
		/// result is false.
		/// </summary>
		public bool IsKeyAvailableToCollect()
		{
			bool isAvailable = false;

			for(int rewardIterator = 0; rewardIterator < GetDailyCalendarBlockToCollectCount(); rewardIterator++) {
				if(GetDailyCalendarDecorOrMystryRewardState(rewardIterator) == (int)SCDailyCalendarDecorOrMystry.eSCDailyCalendarDecorOrMystryRewardStateActive) {
					isAvailable = true;
					break;
				}
			}

			return isAvailable;
		}

		/// <summary>
		/// Ids of goals whose added count is still below the required count; a crop and a recipe
		/// goal with the same id would both appear.
		/// </summary>
		public List<int> GetChefChallengeRequiredItemsForFoodTruck()
		{
			List<int> reqItems = new List<int>();

			if (mDailyCalendarEventDetail != null && mDailyCalendarEventDetail.mDailyCalendarEventGoalInfoList != null) {
				for(int goalListIterator = 0; goalListIterator < mDailyCalendarEventDetail.mDailyCalendarEventGoalInfoList.Count; goalListIterator++) {
					SCDailyCalendarEventGoalInfo goalInfo = mDailyCalendarEventDetail.mDailyCalendarEventGoalInfoList [goalListIterator];

					if(goalInfo.mGoalAddedCnt < goalInfo.mGoalReqCnt) {
						reqItems.Add(goalInfo.mGoalId);
					}
				}
			}

			return reqItems;
		}

		/// <summary>
		/// Sums the remaining required counts per goal id, so goals that share an id share one
		/// entry holding their combined remainder.
		/// </summary>
		public Dictionary<uint, int> GetChefChallengeRecipeList()
		{
			Dictionary<uint, int> dlyRecipe = new Dictionary<uint, int>();
			
			if (mDailyCalendarEventDetail != null && mDailyCalendarEventDetail.mDailyCalendarEventGoalInfoList != null) {
				for(int goalListIterator = 0; goalListIterator < mDailyCalendarEventDetail.mDailyCalendarEventGoalInfoList.Count; goalListIterator++) {
					SCDailyCalendarEventGoalInfo goalInfo = mDailyCalendarEventDetail.mDailyCalendarEventGoalInfoList [goalListIterator];
					
					if(goalInfo.mGoalAddedCnt < goalInfo.mGoalReqCnt) {
						int reqItemsCount = goalInfo.mGoalReqCnt - goalInfo.mGoalAddedCnt;

						if(!dlyRecipe.ContainsKey((uint)goalInfo.mGoalId)) {
							dlyRecipe.Add((uint)goalInfo.mGoalId, reqItemsCount);
						} else {
							uint currGoalId = (uint)goalInfo.mGoalId;

							dlyRecipe[currGoalId] = dlyRecipe[currGoalId] + reqItemsCount;
						}

					}
				}
			}
			
			return dlyRecipe;
		}
	}
}

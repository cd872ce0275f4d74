/*
 * Runs a multi-day cooking challenge event as one shared state machine whose states are not
 * running, coming soon, running, reward unlocking and generating reward.
 * CheckForRevChefChallengeEvent makes the state transitions, and UpdateRevChefChallengeEvent does
 * the cheaper per-update timer work for the current state. While the event runs,
 * mEventDetail.mDayInfoMap holds one record per day, keyed by day number. Each day record holds
 * crop and recipe goals whose required counts are sized from grow and cook times. Goals are picked
 * ahead of time into mNextGoalCropList and mNextGoalRecipeList, and mPreviousDayGoalItemList stops
 * the same items from repeating on the next day. After a successful finish, mEventRewardInfo
 * cycles through enabled-to-credit, crediting and reloading, and every state change refreshes the
 * banner building's indicators, animation and local notifications.
 */
using System.Collections.Generic;
using UnityEngine;

namespace StarChef
{
	/// <summary>
	/// Lazily created singleton reached through Instance(). Even methods of this class call
	/// Instance() instead of this, so all callers share one set of fields.
	/// </summary>
	public class SCRevChefChallengeEventManager
	{
		/// <summary>
		/// Assigned on the first Instance() call and never reset here. DeleteInstance only clears
		/// the data held by this object.
		/// </summary>
		static SCRevChefChallengeEventManager mInstance = null;
		/// <summary>
		/// Tags used with ChildWithTag to find or create child render elements under the banner's
		/// render element. A Show method and its matching Remove method must use the same tag, or
		/// the old child stays attached.
		/// </summary>
		public const int SC_CALLOUT_SCHEME_TAG = 23021;
		public const int SC_CALLOUT_BG_TAG = 23022;
		public const int SC_CALLOUT_ITEM_TAG = 23023;
		public const int SC_REWARD_ITEM_TAG = 23031;
		public const int SC_REWARD_TIMER_TAG = 23032;
		public const int SC_COMING_SOON_INDI_TAG = 23033;
		public const int SC_ACTIVE_INDI_TAG = 23034;
		public const int SC_UNLOCK_INDI_TAG = 23035;
		public const int SC_CREDITING_INDI_TAG = 23036;
		public const int SC_RELOAD_INDI_TAG = 23037;
		public const int SC_CHEF_CHALLENGE_PACK_COUNT = 6;

		/// <summary>
		/// Days are numbered from 1, and mDayInfoMap uses these day numbers as its keys.
		/// </summary>
		private const int CHEF_CHALLENGE_MIN_DAY = 1;
		/// <summary>
		/// Day 1 is activated with difficulty 0, while GenerateChefChallengeDayInfo gives every
		/// other day difficulty 1. GetAddionalCountToAdd therefore reads a different percentage for
		/// day 1.
		/// </summary>
		private const int CHEF_CHALLENGE_DIFF_LEVEL_NONE = 0;
		private const int CHEF_CHALLENGE_MIN_DIFF_LEVEL = 1;
		private const int CHEF_CHALLENGE_MIN_DAY_INCREMENT = 1;
		private const int CHEF_CHALLENGE_MIN_GOAL_COUNT = 1;
		/// <summary>
		/// Goal status codes are stored in SCChefChallengeDayInfo.mGoalStatus and persisted as
		/// plain ints under "gl_stat", so renumbering them changes the meaning of saved data. New
		/// days start as NEXT_TO_ATTEMPT and the current day becomes ACTIVE. An ACTIVE day left
		/// behind becomes MISSED, a skipped day becomes ATTEMPTED_AND_MISSED, and
		/// SetDayGoalComplete sets COMPLETED.
		/// </summary>
		private const int GOAL_STATUS_NONE = 0;
		private const int GOAL_STATUS_ACTIVE = 1;
		private const int GOAL_STATUS_NEXT_TO_ATTEMPT = 2;
		private const int GOAL_STATUS_COMPLETED = 3;
		private const int GOAL_STATUS_MISSED = 4;
		private const int GOAL_STATUS_ATTEMPTED_AND_MISSED = 5;
		/// <summary>
		/// Goal item kinds are persisted as ints under "gl_typ".
		/// CalculateXpValueForEventWithIndexAndCount treats any type other than CROP as a recipe.
		/// </summary>
		private const int GOAL_ITEM_TYPE_NONE = 0;
		private const int GOAL_ITEM_TYPE_RECIPE = 1;
		private const int GOAL_ITEM_TYPE_CROP = 2;
		/// <summary>
		/// Added after every aligned boundary that the code derives: day starts, the event start
		/// and reward generation start times.
		/// </summary>
		private const double DAY_START_NEXT_BUFFER_SEC = 3.0;
		/// <summary>
		/// Divisor that turns configured percentages into fractions. For example, 25 becomes 0.25.
		/// </summary>
		private const int CHEF_CHALLENGE_PERCENT = 100;
		private const double EVENT_ZERO_TIME_IN_SECONDS = 0.0;
		/// <summary>
		/// Fallback level windows used when the offset-based selection finds too few items. If the
		/// highest unlocked level is 25 or less, the window is PERIOD_2 (10 levels). If it is 50 or
		/// less, the window is PERIOD_3 (20 levels); above that it is PERIOD_1 (30 levels). For
		/// example, a highest level of 40 accepts unlock levels 21 through 40.
		/// </summary>
		private const int CROP_SELECTION_PERIOD_1 = 30;
		private const int CROP_SELECTION_PERIOD_2 = 10;
		private const int CROP_SELECTION_PERIOD_3 = 20;
		private const int RECIPE_SELECTION_PERIOD_1 = 30;
		private const int RECIPE_SELECTION_PERIOD_2 = 10;
		private const int RECIPE_SELECTION_PERIOD_3 = 20;
		private const int ADDITIONAL_SELECTION_LEVEL_PERIOD_1 = 25;
		private const int ADDITIONAL_SELECTION_LEVEL_PERIOD_2 = 50;
		/// <summary>
		/// Tutorial step numbers compared with SCTutorialManager when deciding whether to show the
		/// intro or unlock tutorial.
		/// </summary>
		private const uint NEW_CHEF_CHALLENGE_EVENT_TUTORIAL = 381;
		private const uint NEW_CHEF_CHALLENGE_EVENT_UNLOCK_TUTORIAL = 385;
		/// <summary>
		/// Message type constants compared against "message_type" in
		/// ChefChallengeEventRequestDidComplete. They must be const to serve as case labels, which
		/// is why the enum values are cast here.
		/// </summary>
		private const int MSG_TYPE_FB_FRIENDS_PROGRESS = (int)SC_MESSAGE_TYPE.SCM_EVENT_CAL_FB_FRD_PROG;
		private const int MSG_TYPE_SET_USER_PROGRESS = (int)SC_MESSAGE_TYPE.SCM_EVENT_CAL_USER_PROG;
		private const int MSG_TYPE_SEND_COMPLETION_GIFT = (int)SC_MESSAGE_TYPE.SCM_EVENT_CAL_COMP_GIFT;
		private const int COLLECTIBLE_CALTYPE_SPECIAL_ORDER = 3;
		private const int ENTITY_COLLECTION_SCENE_ID = 30008;
		private const int ENTITY_COLLECTION_SCENE_LAYER_ID = 90;
		private const int REV_CHEF_CHALLENGE_GOAL_SCENE_ID = 15156;
		private const uint BANNER_ENTITY_ID = 10191;
		private const int REWARD_XP_ENTITY_ID = 12010;
		private const int REWARD_GOODIE_ENTITY_ID = 12009;

		// serializing data members
		private SCChefChallengeEventDetail mEventDetail;
		/// <summary>
		/// Holds the event id and the state that GetChefChallengeState interprets. The constructor
		/// creates it, and the clear methods reset its fields while keeping the object.
		/// </summary>
		private SCChefChallengeEventStateInfo mEventStateInfo;
		/// <summary>
		/// Holds the event id and whether the secondary final reward applies. The value is set once
		/// per event: when coming soon starts, or at creation if it is still zero.
		/// </summary>
		private SCChefChallengeEventGeneralInfo mEventGeneralInfo;
		/// <summary>
		/// Non-null only after a successful finish or after loading "chf_chall_rwd_info". Entering
		/// coming soon, a failure or a new event sets it back to null.
		/// </summary>
		private SCChefChallengeEventRewardInfo mEventRewardInfo;
		/// <summary>
		/// Filled by GetEligibleCropList with every crop id it accepts. GetEligibleRecipeList then
		/// drops recipes that use any of those crops, so the crop list must be generated before the
		/// recipe list.
		/// </summary>
		private List<uint> mSelectedCropGoalInfo;
		/// <summary>
		/// Item ids used as goals for the most recently generated day. Both eligibility methods
		/// remove these ids so the next day's goals differ.
		/// </summary>
		private List<int> mPreviousDayGoalItemList;
		/// <summary>
		/// Pre-chosen crop ids for the next day, shown ahead of time by GetNextGoalItemList and
		/// consumed by AddRecipeAndCropGoalInfo.
		/// </summary>
		private List<int> mNextGoalCropList;
		private List<int> mNextGoalRecipeList;

		//local data members
		private bool mIsSpecificTargetedUser;
		private int mEasyPerc;
		/// <summary>
		/// Friend id mapped to the day number reported for that friend. It is filled only by a
		/// successful friends-progress response.
		/// </summary>
		private Dictionary<string, int> mFbFriendsProgress;
		
		/// <summary>
		/// Creates all four lists so later Count reads never see null. It also creates state and
		/// general info with id 0, so GetChefChallengeState reports not running until data is
		/// loaded or an event starts.
		/// </summary>
		private SCRevChefChallengeEventManager()
		{
			mEventDetail = null;
			mEventStateInfo = null;
			mEventGeneralInfo = null;
			mEventRewardInfo = null;
			mSelectedCropGoalInfo = new List<uint>();
			mPreviousDayGoalItemList = new List<int>();
			mNextGoalCropList = new List<int> ();
			mNextGoalRecipeList = new List<int> ();
			SetupChefChallengeEventStateInfo ();
			SetupChefChallengeEventGeneralInfo ();
			mFbFriendsProgress = new Dictionary<string, int> ();
			mFbFriendsProgress.Clear ();
		}
		
		~SCRevChefChallengeEventManager()
		{
			
		}

		/// <summary>
		/// Clears the event data but keeps this singleton. The state and general info objects
		/// survive with zeroed fields, while event detail and reward info become null.
		/// ClearChefChallengeEventStateInfo goes through SetChefChallengeEventState, so the
		/// tutorial, banner and building animation are refreshed as part of the reset.
		/// </summary>
		public void DeleteInstance()
		{
			ClearChefChallengeEvent();
			ClearChefChallengeEventGeneralInfo ();
			ClearChefChallengeEventStateInfo ();
			ClearChefChallengeRewardInfo ();
		}
		
		/// <summary>
		/// Empties each day's goal list, then the day map, then drops the event detail, so any code
		/// still holding a day record sees an empty goal list. It assumes mDayInfoMap is set
		/// whenever mEventDetail is.
		/// </summary>
		public void ClearChefChallengeEvent()
		{
			if (null != mEventDetail) {

				foreach(KeyValuePair<int, SCChefChallengeDayInfo> dayInfo in mEventDetail.mDayInfoMap)
				{
					if (dayInfo.Value != null) {
						SCChefChallengeDayInfo info = dayInfo.Value;

						if (null != info) {
							if (null != info.mDailyGoalItemInfoList && info.mDailyGoalItemInfoList.Count > 0) {
								info.mDailyGoalItemInfoList.Clear();
							}
							info.mDailyGoalItemInfoList = null;
						}
					}
				}
				mEventDetail.mDayInfoMap.Clear();
				mEventDetail.mDayInfoMap = null;
				mEventDetail = null;
			}
		}

		/// <summary>
		/// Empties the goal lists but keeps the list objects, because the save code reads their
		/// Count without null checks.
		/// </summary>
		public void ClearGoalRelatedDetails()
		{
			//clear next goal details
			if (null != mNextGoalCropList && mNextGoalCropList.Count > 0) {
				mNextGoalCropList.Clear ();
			}

			if (null != mNextGoalRecipeList && mNextGoalRecipeList.Count > 0) {
				mNextGoalRecipeList.Clear ();
			}

			if (null != mPreviousDayGoalItemList && mPreviousDayGoalItemList.Count > 0) {
				mPreviousDayGoalItemList.Clear ();
			}
		}
		
		/// <summary>
		/// Replaces the general info with a fresh object. Any reference held elsewhere keeps the
		/// old values.
		/// </summary>
		public void SetupChefChallengeEventGeneralInfo()
		{
			mEventGeneralInfo = new SCChefChallengeEventGeneralInfo ();
			mEventGeneralInfo.mEventId = 0;
			mEventGeneralInfo.mIsUsingSecondaryReward = false;		
		}
		
		/// <summary>
		/// Asks the config for the current event id, then asks whether that event uses the
		/// secondary reward. CheckForRevChefChallengeEvent calls this when entering coming soon.
		/// </summary>
		public void FillChefChallengeEventGeneralInfo()
		{
			if (null == mEventGeneralInfo) {
				mEventGeneralInfo = new SCChefChallengeEventGeneralInfo ();
			}
			mEventGeneralInfo.mEventId = SCRevChefChallengeConfigManager.Instance ().GetCurrentEventId();
			mEventGeneralInfo.mIsUsingSecondaryReward = SCRevChefChallengeConfigManager.Instance().ShouldUseSecondaryReward(mEventGeneralInfo.mEventId);
		}
		
		/// <summary>
		/// Zeroes the fields in place. CreateChefChallengeEvent treats an id of 0 as "not chosen
		/// yet" and fills it again.
		/// </summary>
		public void ClearChefChallengeEventGeneralInfo()
		{
			if (null != mEventGeneralInfo) {
				mEventGeneralInfo.mEventId =  0;
				mEventGeneralInfo.mIsUsingSecondaryReward = false;				
			}
		}
		
		/// <summary>
		/// Replaces the state info with a fresh object set to not running and id 0, without
		/// triggering any banner or tutorial refresh.
		/// </summary>
		public void SetupChefChallengeEventStateInfo()
		{
			mEventStateInfo = new SCChefChallengeEventStateInfo ();
			mEventStateInfo.mEventId = 0;
			mEventStateInfo.mState = SCChefChallengeEventState.eStateNotRunning;
		}
		
		/// <summary>
		/// Routes through SetChefChallengeEventState instead of assigning the field, so the
		/// tutorial, banner and animation side effects still run.
		/// </summary>
		public void ClearChefChallengeEventStateInfo()
		{
			if (null != mEventStateInfo) {
				mEventStateInfo.mEventId = 0;
				SetChefChallengeEventState(SCChefChallengeEventState.eStateNotRunning);
			}
		}
		
		/// <summary>
		/// Every state change funnels through here. Entering coming soon records the config's
		/// current event id and drops leftover reward info from an earlier event. The three refresh
		/// calls run even when mEventStateInfo is null.
		/// </summary>
		public void SetChefChallengeEventState(SCChefChallengeEventState inEventState)
		{
			if (null != mEventStateInfo) {
				mEventStateInfo.mState = inEventState;

				// GenerateNextGoalCropList and GenerateNextGoalRecipeList read
				// mEventStateInfo.mEventId, so this id has to be in place before
				// SetNextGoalItemList runs on the coming-soon path.
				if(inEventState == SCChefChallengeEventState.eStateComingSoon)
				{
					mEventStateInfo.mEventId = SCRevChefChallengeConfigManager.Instance().GetCurrentEventId();
					ClearChefChallengeRewardInfo();
				}
			}

			CheckAndShowTutorialForEventStateChange ();
			UpdateBanner ();
			UpdateChefChallengeBuildingAnimation ();
		}

		/// <summary>
		/// Shows the unlock tutorial step once, when the event is in reward unlocking and no other
		/// tutorial is active. When the state returns to not running while that same step is still
		/// open, the step is marked completed.
		/// </summary>
		public void CheckAndShowTutorialForEventStateChange()
		{
			if(null != mEventStateInfo && mEventStateInfo.mState == SCChefChallengeEventState.eStateRewardUnlocking)
			{
				//Checking whether tutorial is already in progress.
				if (!SCTutorialManager.Instance ().GetIsTutorialActive ()) {
					if (!SCTutorialManager.Instance ().IsTutorialStepCompleted (NEW_CHEF_CHALLENGE_EVENT_UNLOCK_TUTORIAL)) {
						SCTutorialManager.Instance ().ShowTutorialStep (NEW_CHEF_CHALLENGE_EVENT_UNLOCK_TUTORIAL);
					}
				}
			}
			else
			{
				if(null != mEventStateInfo && mEventStateInfo.mState == SCChefChallengeEventState.eStateNotRunning)
				{
					if (SCTutorialManager.Instance ().GetIsTutorialActive ()) {
						if (SCTutorialManager.Instance ().GetCurrentTutorialNumber () == NEW_CHEF_CHALLENGE_EVENT_UNLOCK_TUTORIAL) {
							SCTutorialManager.Instance ().TutorialStepCompleted ();
						}
					}
				}
			}
		}
		
		public bool IsChefChallengeEventState(SCChefChallengeEventState inEventState)
		{
			bool resp = false;
			if (null != mEventStateInfo && mEventStateInfo.mState == inEventState) {
				resp = true;
			}
			return resp;
		}
		
		/// <summary>
		/// Builds fresh reward info for the event in mEventDetail, or for id 0 if there is none.
		/// The final reward type comes from the config, using the secondary flag already stored in
		/// general info. SetRewardState runs after the field is assigned, so it also refreshes the
		/// banner. LoadSavedChefChallengeEvent calls this for defaults and then overwrites the
		/// fields from save data.
		/// </summary>
		public void CreateChefChallengeRewardInfo()
		{
			mEventRewardInfo = new SCChefChallengeEventRewardInfo ();
			mEventRewardInfo.mEventId = 0;
			if (null != mEventDetail) {
				mEventRewardInfo.mEventId = mEventDetail.mEventId;
			}
			mEventRewardInfo.mRewardType = SCRevChefChallengeConfigManager.Instance().GetFinalRewardType(mEventRewardInfo.mEventId, IsUsingSecondaryReward());
			SetRewardState (SCChefChallengeRewardState.eStateNone);
			mEventRewardInfo.mRwdGenerationStartTime = 0;
			mEventRewardInfo.mRwdCreditStartTime = 0;
			mEventRewardInfo.mRwdCreditedCount = 0;
		}
		
		public void ClearChefChallengeRewardInfo()
		{
			mEventRewardInfo = null;
		}
		
		public static SCRevChefChallengeEventManager Instance()
		{
			if (mInstance == null) 
			{
				mInstance = new SCRevChefChallengeEventManager();
			}	
			return mInstance;
		}

		/// <summary>
		/// With no tutorial running, clears the stored event tutorial ids and shows the intro step
		/// unless it was completed before. If the intro step is the tutorial currently running, the
		/// map pans to the challenge building instead.
		/// </summary>
		void ShowInitialTutorial()
		{
				if (!SCTutorialManager.Instance ().GetIsTutorialActive ()) {
					SCTutorialManager.Instance().GetTutorialHandler ().RemoveAllChefChallengeEventTutorialIds ();
					if (!SCTutorialManager.Instance().IsTutorialStepCompleted (NEW_CHEF_CHALLENGE_EVENT_TUTORIAL)) {
						SCTutorialManager.Instance().ShowTutorialStep (NEW_CHEF_CHALLENGE_EVENT_TUTORIAL);
					}
				} else {
					if (SCTutorialManager.Instance ().GetCurrentTutorialNumber () == NEW_CHEF_CHALLENGE_EVENT_TUTORIAL) {
						SCGameObjectManager.Instance.GetTileMapScene().PanToChefChallengeBuilding();
					}
				}
		}

		/// <summary>
		/// Corrects stored times after the device's time zone offset changes. The current day's
		/// start is shifted by (old offset minus new offset). For example, with an old offset of
		/// 19800 s and a new one of 3600 s, the day start moves 16200 s later.
		/// </summary>
		public void CheckAndUpdateDayAndEventStartTime()
		{
			if(null != mEventDetail)
			{
				double prevTime = GetChefChallengeGoalStartTimeForDay(mEventDetail.mCurrentDay);
				// Adding the seconds to the Unix epoch gives the UTC instant. ToLocalTime then
				// yields the offset the device zone has at that instant, which is the current
				// day's start and not the present moment.
				System.DateTimeOffset cDate = new System.DateTimeOffset(1970, 1, 1, 0, 0, 0, new System.TimeSpan (0,0,0)).AddSeconds(prevTime);
				cDate = cDate.ToLocalTime();
				double currTimeOffset = (double)cDate.Offset.TotalSeconds;
				double updGoalStartTimeForDay = prevTime + mEventDetail.mCurrentTimeOffset - currTimeOffset;
				SetChefChallengeGoalStartTimeForDay(mEventDetail.mCurrentDay, updGoalStartTimeForDay);

				//update event start time
				System.DateTimeOffset eDate = new System.DateTimeOffset(1970, 1, 1, 0, 0, 0, new System.TimeSpan (0,0,0)).AddSeconds(mEventDetail.mEventStartTime);
				eDate = eDate.ToLocalTime();
				double prevEventTimeOffset = (double)eDate.Offset.TotalSeconds;
				System.DateTimeOffset crtDate = System.DateTimeOffset.Now;
				double currRealTimeOffset = (double)crtDate.Offset.TotalSeconds;

				// The event start is shifted only when the zone offset at the event start equals
				// the offset now. If an offset change lies between those moments, the event start
				// is left as saved.
				if(prevEventTimeOffset == currRealTimeOffset)
				{
					mEventDetail.mEventStartTime = (mEventDetail.mEventStartTime + mEventDetail.mCurrentTimeOffset - currTimeOffset);
				}

				// Records the new offset so the next call measures its shift from here. Without
				// this, every call would shift the times again.
				mEventDetail.mCurrentTimeOffset = currTimeOffset;
			}
		}
		
		/// <summary>
		/// Main state-transition pass. It does nothing while SCUserDetailsManager still allows the
		/// intro dialog to be shown. Each state branch refreshes the banner, and the building
		/// animation is refreshed after the switch.
		/// </summary>
		public void CheckForRevChefChallengeEvent()
		{
			if(!SCUserDetailsManager.Instance.CanShowRevChefChallengeIntroDialog())
			{
			SCChefChallengeEventState state = GetChefChallengeState();
			
			switch (state) {
			case SCChefChallengeEventState.eStateNotRunning:
				// The state is set before FillChefChallengeEventGeneralInfo and
				// SetNextGoalItemList, so the state info already carries the event id that goal
				// generation reads.
				if(IsPreviewPeriodOfChefChallengeEvent())
				{
					SetChefChallengeEventState(SCChefChallengeEventState.eStateComingSoon);
					FillChefChallengeEventGeneralInfo();
					SetNextGoalItemList();
				}
				else if(HasAnyChefChallengeEvent() && !HasShownCurrentChefChallengeEvent())
				{
					ShowInitialTutorial();
				}
				UpdateBanner();
				break;
			// The intro tutorial takes priority. Only when the event has already been shown, or
			// none exists, does the end of the preview period drop the state back to not running.
			case SCChefChallengeEventState.eStateComingSoon:
				if(HasAnyChefChallengeEvent() && !HasShownCurrentChefChallengeEvent())
				{
					ShowInitialTutorial();
				}
				else if(!IsPreviewPeriodOfChefChallengeEvent())
				{
					//we are here because we have finished the preview period ... lets move to normal.
					SetChefChallengeEventState(SCChefChallengeEventState.eStateNotRunning);
				}
				
				UpdateBanner();
				break;
			// Times are realigned before any day arithmetic, so CheckForNewDay counts days from
			// the corrected day start.
			case SCChefChallengeEventState.eStateRunningEvent:
				CheckAndUpdateDayAndEventStartTime();
				if(!ShouldTerminateEvent())
				{
					CheckForNewDay();
				}
				else
				{
					TerminateEvent();
				}
				UpdateBanner();
				break;
			// In this state only the time correction happens here. Expiry of the unlock window is
			// checked by UpdateChefChallengeUnlockReward.
			case SCChefChallengeEventState.eStateRewardUnlocking:
				CheckAndUpdateDayAndEventStartTime();
				UpdateBanner();
				break;
			// Stays in reward generation until the config offers a preview or a new event.
			// CheckForNewEvent then wipes everything and runs this pass again.
			case SCChefChallengeEventState.eStateGeneratingReward:
				CheckForNewEvent();
				UpdateBanner();
				break;
			}
			
			UpdateChefChallengeBuildingAnimation();
			}
		}
		
		/// <summary>
		/// Per-update dispatch by state. Unlike CheckForRevChefChallengeEvent, it does not refresh
		/// the banner or animation itself.
		/// </summary>
		public void UpdateRevChefChallengeEvent()
		{
			SCChefChallengeEventState state = GetChefChallengeState();
			
			
			switch (state) {
			case SCChefChallengeEventState.eStateNotRunning:
				//nothing to do
				break;
			case SCChefChallengeEventState.eStateComingSoon:
				//check if the previewPeriod is still on
				UpdatePreviewPeriod();
				break;
			case SCChefChallengeEventState.eStateRunningEvent:
				//timer updates
				UpdateChefChallengeEvent();
				break;
			case SCChefChallengeEventState.eStateRewardUnlocking:
				//timer updates
				UpdateChefChallengeUnlockReward();
				break;
			case SCChefChallengeEventState.eStateGeneratingReward:
				//process credit update
				UpdateChefChallengeReward();
				break;
			}
		}
		
		/// <summary>
		/// Opens the dialog that matches the current state. In the running state mEventDetail is
		/// read without a check, so that state expects an event to be present. A completed current
		/// day opens the next-day goal preview instead of the goal scene.
		/// </summary>
		public void ChefChallengeBuildingTapped()
		{
			SCChefChallengeEventState state = GetChefChallengeState();
			
			switch (state) {
			case SCChefChallengeEventState.eStateNotRunning:
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene.ShowRevChefChallengeInactiveDialog();
				break;
			case SCChefChallengeEventState.eStateComingSoon:
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene.ShowRevChefChallengeCommingSoonDialog();
				break;
			case SCChefChallengeEventState.eStateRunningEvent:
				if(GetChefChallengeGoalStatusForDay(mEventDetail.mCurrentDay) == GOAL_STATUS_COMPLETED)
				{
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene.ShowRevChefChallengeNextDayGoalListDialog();
				}
				else
				{
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene.ShowRevChefChallengeScene();
				}
				break;
			case SCChefChallengeEventState.eStateRewardUnlocking:
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene.ShowRevChefChallengeRewardCollectDialog();
				SCTutorialManager.Instance().GetTutorialHandler().ChefChallengeEventCallback ();
				break;
			case SCChefChallengeEventState.eStateGeneratingReward:
				CheckAndShowRewardScene();
				break;
			default:
				break;
			}
		}
		
		/// <summary>
		/// Writes a compact summary under "chf_chall_stat", and only while an event with a positive
		/// id exists. "rwd_clm" is true when reward info with a positive id is present.
		/// </summary>
		public void SaveStateToAuxilaryData(Dictionary<string, object> inWriter)
		{
			if (null != mEventDetail && mEventDetail.mEventId > 0) {
				
				Dictionary<string, object> chefChallengeEventInfo = new Dictionary<string, object>();
				
				chefChallengeEventInfo.Add("evnt_id", mEventDetail.mEventId);
				chefChallengeEventInfo.Add("pyr_stat", SCUserDetailsManager.Instance.HasMadeInApp());
				chefChallengeEventInfo.Add("strt_lvl", mEventDetail.mUserLevelNoOnStart);
				chefChallengeEventInfo.Add("strt_dat", mEventDetail.mEventStartTime);
				chefChallengeEventInfo.Add("coll_key", mEventDetail.mCollectedKeyCount);
				
				if(null != mEventRewardInfo && mEventRewardInfo.mEventId > 0 )
				{
					chefChallengeEventInfo.Add("rwd_clm", true);
				}
				else
				{
					chefChallengeEventInfo.Add("rwd_clm", false);
				}		

				if(null != mEventDetail.mDayInfoMap)
				{
					int dayInfoCount = 0;
					Dictionary<string, object> dayInfoDictionary = new Dictionary<string, object>();
					// Keys are numbered by enumeration position, not by mDayNumber. A null day
					// still advances the counter but writes nothing, leaving a gap such as day_1
					// and day_3.
					foreach(KeyValuePair<int, SCChefChallengeDayInfo> dayInfo in mEventDetail.mDayInfoMap)
					{
						dayInfoCount = dayInfoCount + 1;
						if (dayInfo.Value != null) {
							SCChefChallengeDayInfo info = dayInfo.Value;
							dayInfoDictionary.Add ("day_" + dayInfoCount, info.mGoalStatus == GOAL_STATUS_COMPLETED);
						}
					}

					chefChallengeEventInfo.Add("day_info", dayInfoDictionary);
				}

				inWriter.Add("chf_chall_stat", chefChallengeEventInfo);
			}
		}
		
		/// <summary>
		/// Reads optional difficulty settings from "chef_chlnge". A missing key leaves the previous
		/// value as it is. The difficulty and time overrides go to SCUserDetailsManager, where
		/// GetVariableCropDuration and GetVariableRecipeDuration read them back, and those methods
		/// only use a time override when it is positive.
		/// </summary>
		public void SetUpChefChallengeRobinHoodInfo(Dictionary<string, object> inJsonValue)
		{
			if(null!=inJsonValue && inJsonValue.ContainsKey("chef_chlnge") )
			{
				Dictionary<string,object> chefChallengeInfo = inJsonValue["chef_chlnge"] as Dictionary<string,object>;

				if(chefChallengeInfo.ContainsKey("esy_perc"))
				{
					mEasyPerc = System.Convert.ToInt32(chefChallengeInfo["esy_perc"]);
				}

				if(chefChallengeInfo.ContainsKey("trgt_usr"))
				{
					mIsSpecificTargetedUser = System.Convert.ToBoolean(chefChallengeInfo["trgt_usr"]);
				}

				if(chefChallengeInfo.ContainsKey("diff_lvl"))
				{
					int difflvl = System.Convert.ToInt32(chefChallengeInfo["diff_lvl"]);
					SCUserDetailsManager.Instance.SetChefChallengeDifficultyLevel(difflvl);
				}
				
				if(chefChallengeInfo.ContainsKey("esy_ck_tm"))
				{
					int easyCookTime = System.Convert.ToInt32(chefChallengeInfo["esy_ck_tm"]);
					SCUserDetailsManager.Instance.SetChefChallengeEasyCookTime(easyCookTime);
				}
				
				if(chefChallengeInfo.ContainsKey("esy_gr_tm"))
				{
					int easyGrowTime = System.Convert.ToInt32(chefChallengeInfo["esy_gr_tm"]);
					SCUserDetailsManager.Instance.SetChefChallengeEasyGrowTime(easyGrowTime);
				}
				
				if(chefChallengeInfo.ContainsKey("mdm_ck_tm"))
				{
					int medCookTime = System.Convert.ToInt32(chefChallengeInfo["mdm_ck_tm"]);
					SCUserDetailsManager.Instance.SetChefChallengeMediumCookTime(medCookTime);
				}
				
				if(chefChallengeInfo.ContainsKey("mdm_gr_tm"))
				{
					int medGrowTime = System.Convert.ToInt32(chefChallengeInfo["mdm_gr_tm"]);
					SCUserDetailsManager.Instance.SetChefChallengeMediumGrowTime(medGrowTime);
				}
				
				if(chefChallengeInfo.ContainsKey("hrd_ck_tm"))
				{
					int hardCookTime = System.Convert.ToInt32(chefChallengeInfo["hrd_ck_tm"]);
					SCUserDetailsManager.Instance.SetChefChallengeHardCookTime(hardCookTime);
				}
				
				if(chefChallengeInfo.ContainsKey("hrd_gr_tm"))
				{
					int hardGrowTime = System.Convert.ToInt32(chefChallengeInfo["hrd_gr_tm"]);
					SCUserDetailsManager.Instance.SetChefChallengeHardGrowTime(hardGrowTime);
				}
				
			}			
		}	
		
		
		/// <summary>
		/// Mirror of SaveChefChallengeEventDetailsToJSONWriter, and the keys must match between the
		/// two. Each section is optional. The general info section is read before the reward
		/// section, so the reward defaults built by CreateChefChallengeRewardInfo use the saved
		/// secondary-reward flag.
		/// </summary>
		public void LoadSavedChefChallengeEvent(Dictionary<string, object> inJsonObject)
		{			
			if(null!=inJsonObject)
			{		
				if(inJsonObject.ContainsKey("chf_chall_evnt"))
				{
					Dictionary<string,object> eventDetailDict = inJsonObject["chf_chall_evnt"] as Dictionary<string,object>;
					//Create event object and assign
					mEventDetail = new SCChefChallengeEventDetail();
					
					// Defaults make a record with missing keys load as a fresh day-1 event.
					mEventDetail.mEventId = 0;
					mEventDetail.mIsTargetedUser = false;
					mEventDetail.mEventStartTime = 0;
					mEventDetail.mUserLevelNoOnStart = 0;
					mEventDetail.mCurrentDay = CHEF_CHALLENGE_MIN_DAY;
					mEventDetail.mCurrentTimeOffset = 0;
					mEventDetail.mCollectedKeyCount = 0;
					mEventDetail.mHasTappedInfoButton = false;
					
					if(eventDetailDict.ContainsKey("evnt_id"))
					{
						mEventDetail.mEventId = System.Convert.ToInt32(eventDetailDict["evnt_id"]);
					}
					if(eventDetailDict.ContainsKey("trg_usr"))
					{
					mEventDetail.mIsTargetedUser = System.Convert.ToBoolean(eventDetailDict["trg_usr"]);
					}
					if(eventDetailDict.ContainsKey("evnt_strt_tim"))
					{
						mEventDetail.mEventStartTime = System.Convert.ToDouble(eventDetailDict["evnt_strt_tim"]);
					}
					if(eventDetailDict.ContainsKey("evnt_strt_lvl"))
					{
						mEventDetail.mUserLevelNoOnStart = System.Convert.ToInt32(eventDetailDict["evnt_strt_lvl"]);
					}
					if(eventDetailDict.ContainsKey("curr_day"))
					{
						mEventDetail.mCurrentDay = System.Convert.ToInt32(eventDetailDict["curr_day"]);
					}
					if(eventDetailDict.ContainsKey("curr_tim_off"))
					{
					// Saved as an int by the writer, so only whole seconds of the offset
					// round-trip.
					mEventDetail.mCurrentTimeOffset = System.Convert.ToInt32(eventDetailDict["curr_tim_off"]);
					}
					if(eventDetailDict.ContainsKey("key_cnt"))
					{
					mEventDetail.mCollectedKeyCount = System.Convert.ToInt32(eventDetailDict["key_cnt"]);
					}
					
					if(eventDetailDict.ContainsKey("hs_tp_inf_but"))
					{
						mEventDetail.mHasTappedInfoButton = System.Convert.ToBoolean(eventDetailDict["hs_tp_inf_but"]);
					}
					
					// Without "day_info_lst", mDayInfoMap stays null, and the per-day accessors
					// below index it unchecked.
					if(eventDetailDict.ContainsKey("day_info_lst"))
					{
						List<object> dayInfoList = eventDetailDict["day_info_lst"] as List<object> ;
						mEventDetail.mDayInfoMap = new Dictionary<int, SCChefChallengeDayInfo>();
						for( int i =0; i < dayInfoList.Count; ++i)
						{
							Dictionary<string,object> dayInfoDict = dayInfoList[i] as Dictionary<string,object>;
							SCChefChallengeDayInfo dayInfo = new SCChefChallengeDayInfo();
							
							dayInfo.mDayNumber = 0;
							dayInfo.mHasShownUnlock = false;
							dayInfo.mDayStartTime = 0.0;
							dayInfo.mGoalStartTime = 0.0;
							dayInfo.mGoalStatus = GOAL_STATUS_NONE;
							dayInfo.mDifficultyLevel = CHEF_CHALLENGE_DIFF_LEVEL_NONE;
							dayInfo.mIsUserProgressSent = false;

							if(dayInfoDict.ContainsKey("d_n"))
							{
								dayInfo.mDayNumber = System.Convert.ToInt32(dayInfoDict["d_n"]);
							}
							if(dayInfoDict.ContainsKey("hs_shwn_unlk"))
							{
								dayInfo.mHasShownUnlock = System.Convert.ToBoolean(dayInfoDict["hs_shwn_unlk"]);
							}
							if(dayInfoDict.ContainsKey("d_s_t"))
							{
								dayInfo.mDayStartTime = System.Convert.ToDouble(dayInfoDict["d_s_t"]);
							}
							if(dayInfoDict.ContainsKey("g_s_t"))
							{
								dayInfo.mGoalStartTime = System.Convert.ToDouble(dayInfoDict["g_s_t"]);
							}
							if(dayInfoDict.ContainsKey("gl_stat"))
							{
								dayInfo.mGoalStatus = System.Convert.ToInt32(dayInfoDict["gl_stat"]);
							}
							if(dayInfoDict.ContainsKey("diff_lvl"))
							{
								dayInfo.mDifficultyLevel = System.Convert.ToInt32(dayInfoDict["diff_lvl"]);
							}
							if(dayInfoDict.ContainsKey("usr_prg_snt"))
							{
								dayInfo.mIsUserProgressSent = System.Convert.ToBoolean(dayInfoDict["usr_prg_snt"]);
							}
							
							if(dayInfoDict.ContainsKey("dly_gl_info_lst"))
							{
								List<object> dailyGoalList = dayInfoDict["dly_gl_info_lst"] as List<object> ;
								dayInfo.mDailyGoalItemInfoList = new List<SCChefChallengeDailyGoalItemInfo>();
								for(int j = 0; j<dailyGoalList.Count; ++j)
								{
									Dictionary<string,object> dailyGoalDict = dailyGoalList[j] as Dictionary<string,object>;
									SCChefChallengeDailyGoalItemInfo goalDayInfo = new SCChefChallengeDailyGoalItemInfo();
									
									goalDayInfo.mGoalItemType = GOAL_ITEM_TYPE_NONE;
									goalDayInfo.mGoalEntityId = 0;
									goalDayInfo.mGoalReqCnt = 0;
									goalDayInfo.mCompleted = false;
									if(dailyGoalDict.ContainsKey("gl_typ"))
									{
										goalDayInfo.mGoalItemType = System.Convert.ToInt32(dailyGoalDict["gl_typ"]);
									}
									if(dailyGoalDict.ContainsKey("gl_itm_id"))
									{
										goalDayInfo.mGoalEntityId = System.Convert.ToInt32(dailyGoalDict["gl_itm_id"]);
									}
									if(dailyGoalDict.ContainsKey("gl_itm_req_cnt"))
									{
										goalDayInfo.mGoalReqCnt = System.Convert.ToInt32(dailyGoalDict["gl_itm_req_cnt"]);
									}
									if(dailyGoalDict.ContainsKey("gl_comp"))
									{
										goalDayInfo.mCompleted = System.Convert.ToBoolean(dailyGoalDict["gl_comp"]);
									}
									
									dayInfo.mDailyGoalItemInfoList.Add(goalDayInfo);
								}
								
							}


							// Days are keyed by their saved "d_n". Two entries with the same
							// number make Dictionary.Add throw.
							mEventDetail.mDayInfoMap.Add(dayInfo.mDayNumber, dayInfo);
						}
					}
				}

				if(inJsonObject.ContainsKey("chf_chall_stat_info"))
				{
					// Creates state info if none exists. The saved int is cast straight to the
					// enum, so enum values must keep their numbers across versions of the save
					// data.
					Dictionary<string,object> eventStateInfoDict = inJsonObject["chf_chall_stat_info"] as Dictionary<string,object>;
					if(null == mEventStateInfo)
					{
						SetupChefChallengeEventStateInfo();
					}
					if(eventStateInfoDict.ContainsKey("evnt_id"))
					{
						mEventStateInfo.mEventId = System.Convert.ToInt32(eventStateInfoDict["evnt_id"]);
					}
					if(eventStateInfoDict.ContainsKey("chf_chall_stat"))
					{
						mEventStateInfo.mState = (SCChefChallengeEventState)System.Convert.ToInt32(eventStateInfoDict["chf_chall_stat"]);
					}
				}
				
				if(inJsonObject.ContainsKey("chf_chall_gen_info"))
				{
					Dictionary<string,object> eventGenInfoDict = inJsonObject["chf_chall_gen_info"] as Dictionary<string,object>;
					if(null == mEventGeneralInfo)
					{
						SetupChefChallengeEventGeneralInfo();
					}
					if(eventGenInfoDict.ContainsKey("evnt_id"))
					{
						mEventGeneralInfo.mEventId = System.Convert.ToInt32(eventGenInfoDict["evnt_id"]);
					}
					if(eventGenInfoDict.ContainsKey("usg_snd_rwd"))
					{
						mEventGeneralInfo.mIsUsingSecondaryReward = System.Convert.ToBoolean(eventGenInfoDict["usg_snd_rwd"]);
					}
				}
				
				// CreateChefChallengeRewardInfo supplies the defaults (event id from the
				// just-loaded detail, type from the config) before the saved fields override them.
				// It also calls SetRewardState, which refreshes the banner during loading.
				if(inJsonObject.ContainsKey("chf_chall_rwd_info"))
				{
					Dictionary<string,object> eventRewardInfoDict = inJsonObject["chf_chall_rwd_info"] as Dictionary<string,object>;
					CreateChefChallengeRewardInfo();
					if(eventRewardInfoDict.ContainsKey("evnt_id"))
					{
						mEventRewardInfo.mEventId = System.Convert.ToInt32(eventRewardInfoDict["evnt_id"]);
					}
					if(eventRewardInfoDict.ContainsKey("rwd_typ"))
					{
					mEventRewardInfo.mRewardType = System.Convert.ToInt32(eventRewardInfoDict["rwd_typ"]);
					}
					if(eventRewardInfoDict.ContainsKey("rwd_stat"))
					{
					mEventRewardInfo.mRewardState = (SCChefChallengeRewardState)System.Convert.ToInt32(eventRewardInfoDict["rwd_stat"]);
					}
					if(eventRewardInfoDict.ContainsKey("gen_strt_tim"))
					{
					mEventRewardInfo.mRwdGenerationStartTime = System.Convert.ToDouble(eventRewardInfoDict["gen_strt_tim"]);
					}
					if(eventRewardInfoDict.ContainsKey("crdt_strt_tim"))
					{
					mEventRewardInfo.mRwdCreditStartTime = System.Convert.ToDouble(eventRewardInfoDict["crdt_strt_tim"]);
					}
					if(eventRewardInfoDict.ContainsKey("rwd_crdt_cnt"))
					{
					mEventRewardInfo.mRwdCreditedCount = System.Convert.ToInt32(eventRewardInfoDict["rwd_crdt_cnt"]);
					}
				}
				
				// Each list is replaced only when its key is present. A missing key leaves the
				// in-memory list untouched.
				if(inJsonObject.ContainsKey("prev_day_gl_lst"))
				{
					List<object> prevDayGoalList = inJsonObject["prev_day_gl_lst"] as List<object> ;
					mPreviousDayGoalItemList = new List<int>();
					
					for(int i = 0; i<prevDayGoalList.Count; ++i)
					{
						mPreviousDayGoalItemList.Add(System.Convert.ToInt32(prevDayGoalList[i]));
					}
				}
				
				if(inJsonObject.ContainsKey("nxt_gl_rcp_lst"))
				{
					List<object> nxtGoalRecipeList = inJsonObject["nxt_gl_rcp_lst"] as List<object> ;
					mNextGoalRecipeList = new List<int>();
					
					for(int i = 0; i<nxtGoalRecipeList.Count; ++i)
					{
						mNextGoalRecipeList.Add(System.Convert.ToInt32(nxtGoalRecipeList[i]));
					}
				}
				
				
				if(inJsonObject.ContainsKey("nxt_gl_crp_lst"))
				{
					List<object> nxtGoalCropList = inJsonObject["nxt_gl_crp_lst"] as List<object> ;
					mNextGoalCropList = new List<int>();
					
					for(int i = 0; i<nxtGoalCropList.Count; ++i)
					{
						mNextGoalCropList.Add(System.Convert.ToInt32(nxtGoalCropList[i]));
					}
				}

				if(inJsonObject.ContainsKey("chf_chall_trgt_usr"))
				{
					mIsSpecificTargetedUser = System.Convert.ToBoolean(inJsonObject["chf_chall_trgt_usr"]);
				}

			}
		}
		
		/// <summary>
		/// Writes event detail, state info, general info and reward info when each exists. The
		/// three goal lists are written only when non-empty, and the targeted flag is always
		/// written. Dictionary.Add is used, so inWriter must not already hold any of these keys.
		/// </summary>
		public void SaveChefChallengeEventDetailsToJSONWriter(Dictionary<string, object> inWriter, bool inOnlyUpdated, double inToken)
		{
			if(null != mEventDetail)
			{				
				Dictionary<string, object> chefChallengeEventDetail = new Dictionary<string, object>();
				
				chefChallengeEventDetail.Add("evnt_id", mEventDetail.mEventId);
				chefChallengeEventDetail.Add("trg_usr", mEventDetail.mIsTargetedUser);
				chefChallengeEventDetail.Add("evnt_strt_tim", mEventDetail.mEventStartTime);
				chefChallengeEventDetail.Add("evnt_strt_lvl", mEventDetail.mUserLevelNoOnStart);
				chefChallengeEventDetail.Add("curr_day", mEventDetail.mCurrentDay);
				// The offset is truncated to int here, and the loader reads it back as an int.
				chefChallengeEventDetail.Add("curr_tim_off", (int)mEventDetail.mCurrentTimeOffset);
				chefChallengeEventDetail.Add("key_cnt", mEventDetail.mCollectedKeyCount);

				chefChallengeEventDetail.Add ("hs_tp_inf_but", (bool)mEventDetail.mHasTappedInfoButton);

				List<object> dayInfoList = new List<object>();
				
				if(null != mEventDetail.mDayInfoMap)
				{
					foreach(KeyValuePair<int, SCChefChallengeDayInfo> dayInfo in mEventDetail.mDayInfoMap)
					{
						if (dayInfo.Value != null) {
							SCChefChallengeDayInfo info = dayInfo.Value;
							Dictionary<string, object> infoToStore = new Dictionary<string, object> ();
							
							infoToStore.Add ("d_n", (int)info.mDayNumber);
							infoToStore.Add ("hs_shwn_unlk", (bool)info.mHasShownUnlock);
							infoToStore.Add ("d_s_t", (double)info.mDayStartTime);
							infoToStore.Add ("g_s_t", (double)info.mGoalStartTime);
							infoToStore.Add ("gl_stat", (int)info.mGoalStatus);
							infoToStore.Add ("diff_lvl",(int)info.mDifficultyLevel);
							infoToStore.Add ("usr_prg_snt",(bool)info.mIsUserProgressSent);

							List<object> goalItemInfoList = new List<object>();
							
							if(null != info.mDailyGoalItemInfoList)
							{
								Dictionary<string, object> goalItemToStore;
								
								for (int i = 0; i < info.mDailyGoalItemInfoList.Count; ++i)
								{
									goalItemToStore = new Dictionary<string, object>();
									goalItemToStore.Add ("gl_typ", (int)info.mDailyGoalItemInfoList [i].mGoalItemType);
									goalItemToStore.Add ("gl_itm_id", (int)info.mDailyGoalItemInfoList [i].mGoalEntityId);
									goalItemToStore.Add ("gl_itm_req_cnt", (int)info.mDailyGoalItemInfoList [i].mGoalReqCnt);
									goalItemToStore.Add ("gl_comp", (bool)info.mDailyGoalItemInfoList [i].mCompleted);
									goalItemInfoList.Add (goalItemToStore);
								}
							}
							
							infoToStore.Add ("dly_gl_info_lst", goalItemInfoList);
							dayInfoList.Add (infoToStore);
						}
					}
				}
				
				chefChallengeEventDetail.Add("day_info_lst",dayInfoList);
				
				inWriter.Add("chf_chall_evnt",chefChallengeEventDetail);
			}	
			
			if(null != mEventStateInfo)
			{
				Dictionary<string, object> chefChallEventStateInfo = new Dictionary<string, object>();
				
				chefChallEventStateInfo.Add("evnt_id", mEventStateInfo.mEventId);
				chefChallEventStateInfo.Add("chf_chall_stat", (int)mEventStateInfo.mState);
				
				inWriter.Add("chf_chall_stat_info",chefChallEventStateInfo);
			}
			
			if(null != mEventGeneralInfo)
			{
				Dictionary<string, object> chefChallEventGenInfo = new Dictionary<string, object>();
				
				chefChallEventGenInfo.Add("evnt_id", mEventGeneralInfo.mEventId);
				chefChallEventGenInfo.Add("usg_snd_rwd", mEventGeneralInfo.mIsUsingSecondaryReward);
				
				inWriter.Add("chf_chall_gen_info",chefChallEventGenInfo);				
			}
			
			if(null != mEventRewardInfo)
			{
				Dictionary<string, object> chefChallEventRewardInfo = new Dictionary<string, object>();
				
				chefChallEventRewardInfo.Add("evnt_id", mEventRewardInfo.mEventId);
				chefChallEventRewardInfo.Add("rwd_typ", mEventRewardInfo.mRewardType);
				chefChallEventRewardInfo.Add("rwd_stat", (int)mEventRewardInfo.mRewardState);
				chefChallEventRewardInfo.Add("gen_strt_tim", mEventRewardInfo.mRwdGenerationStartTime);
				chefChallEventRewardInfo.Add("crdt_strt_tim", mEventRewardInfo.mRwdCreditStartTime);
				chefChallEventRewardInfo.Add("rwd_crdt_cnt", mEventRewardInfo.mRwdCreditedCount);
				
				inWriter.Add("chf_chall_rwd_info", chefChallEventRewardInfo);	
			}
			
			// An empty list writes no key. On load the loader then keeps whatever list it already
			// has.
			if(mPreviousDayGoalItemList.Count > 0)
			{
				List<object> goalHistoryList = new List<object>();
				
				
				for(int i = 0; i < mPreviousDayGoalItemList.Count; ++i)
				{
					goalHistoryList.Add(mPreviousDayGoalItemList[i]);
				}
				
				inWriter.Add("prev_day_gl_lst", goalHistoryList);	
			}
			
			if(mNextGoalRecipeList.Count > 0)
			{
				List<object> nxtGoalRecpList = new List<object>();
				
				
				for(int i = 0; i < mNextGoalRecipeList.Count; ++i)
				{
					nxtGoalRecpList.Add(mNextGoalRecipeList[i]);
				}
				
				inWriter.Add("nxt_gl_rcp_lst", nxtGoalRecpList);	
			}
			
			if(mNextGoalCropList.Count > 0)
			{
				List<object> nxtGoalCropList = new List<object>();


				for(int i = 0; i < mNextGoalCropList.Count; ++i)
				{
					nxtGoalCropList.Add(mNextGoalCropList[i]);
				}
				
				inWriter.Add("nxt_gl_crp_lst", nxtGoalCropList);	
			}

			inWriter.Add("chf_chall_trgt_usr", mIsSpecificTargetedUser);
		}

		/// <summary>
		/// Returns the field itself, so callers see later response updates and any change they
		/// make.
		/// </summary>
		public Dictionary<string, int> GetFbFriendsProgress ()
		{
			return mFbFriendsProgress;
		}
		
		/// <summary>
		/// The stored state counts only when the event id is positive. The one exception is coming
		/// soon, which counts with id 0. For example, reward unlocking with id 0 reads as not
		/// running, and that disables the running and reward branches everywhere.
		/// </summary>
		public SCChefChallengeEventState GetChefChallengeState()
		{
			SCChefChallengeEventState state = SCChefChallengeEventState.eStateNotRunning;
			
			if (null != mEventStateInfo && mEventStateInfo.mEventId > 0) {
				state = mEventStateInfo.mState;
			}
			else if(null != mEventStateInfo && mEventStateInfo.mState == SCChefChallengeEventState.eStateComingSoon){
				state = mEventStateInfo.mState;
			}
			
			return state;
		}

		public bool IsUsingSecondaryReward()
		{
			bool useSecondaryReward = false;
			
			if (null != mEventGeneralInfo) {
				useSecondaryReward = mEventGeneralInfo.mIsUsingSecondaryReward;
			}
			
			return useSecondaryReward;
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
		/// A no-op when reward info is null, and then the banner is not refreshed either.
		/// </summary>
		public void SetRewardState(SCChefChallengeRewardState inRewardState)
		{
			if (null != mEventRewardInfo) {
				mEventRewardInfo.mRewardState = inRewardState;
				UpdateBanner();
			}
		}

		/// <summary>
		/// Length of one challenge day while the speedup flag is on. Every day and reward-period
		/// calculation switches to it under that flag.
		/// </summary>
		public int GetChefChallengeGoalDurationForUnitTesting()
		{
			return SCGameVariablesConfigManager.Instance().GetChefChallengeGoalSpeedupDuration();
		}
		
		/// <summary>
		/// Length of a goal day in seconds: SC_SECONDS_PER_DAY, or the speedup duration when that
		/// flag is enabled.
		/// </summary>
		public int GetChefChallengeGoalDuration()
		{
			int duration = SCUtilities.SC_SECONDS_PER_DAY;
			if(SCGameVariablesConfigManager.Instance().HasChefChallengeSpeedupEnabled()){
				duration = GetChefChallengeGoalDurationForUnitTesting();
			}

			return duration;
		}

		/// <summary>
		/// Time left on day 1 when goals were created: day length minus the gap between day 1's
		/// aligned start (mDayStartTime) and the moment goals were made (mGoalStartTime). For
		/// example, a start at 00:00:03 and goals at 18:00:03 give 86400 − 64800 = 21600 s. The
		/// getter named GoalStartTime returns mDayStartTime, and the one named UserLaunchTime
		/// returns mGoalStartTime.
		/// </summary>
		public double GetRemainingGoalDurationForDayOne()
		{
			double firstDayStartTime = GetChefChallengeGoalStartTimeForDay(CHEF_CHALLENGE_MIN_DAY);
			double userDayStartTime = GetChefChallengeGoalUserLaunchTimeForDay(CHEF_CHALLENGE_MIN_DAY);
			double dayTotalDuration = GetChefChallengeGoalDuration();
			double remainingTimeForDay = dayTotalDuration - (userDayStartTime - firstDayStartTime);

			return remainingTimeForDay;
		}
		
		public bool IsShowingAnyChefChallengeEvent()
		{
			bool isShowing = false;
			
			if (null != mEventDetail && mEventDetail.mEventId > 0) {
				isShowing = true;
			}
			return isShowing;
		}

		public bool IsPreviewPeriodOfChefChallengeEvent()
		{
			bool result = SCRevChefChallengeConfigManager.Instance().IsPreviewPeriodOfChefChallengeEvent();
			return result;
		}
		
		public bool HasAnyChefChallengeEvent()
		{
			bool result = SCRevChefChallengeConfigManager.Instance().HasAnyChefChallengeEventToShow();
			return result;
		}
		
		public bool HasShownCurrentChefChallengeEvent()
		{
			bool result = SCUserDetailsManager.Instance.HasShownChefChallengeEventWithId(SCRevChefChallengeConfigManager.Instance().GetCurrentEventId());
			return result;
		}

		/// <summary>
		/// Configured preview length: the event start date minus the preview start date for the
		/// config's current event.
		/// </summary>
		public double GetPreviewDuration()
		{
			int eventId = SCRevChefChallengeConfigManager.Instance().GetCurrentEventId();
			double prevPeriodStartTime = SCRevChefChallengeConfigManager.Instance().GetEventEntryPrevDate(eventId);
			double eventStartTime = SCRevChefChallengeConfigManager.Instance().GetEventEntryStartDate(eventId);

			double previewDuration = (eventStartTime - prevPeriodStartTime);
			
			return previewDuration;
		}

		/// <summary>
		/// Converts the configured start through SCUtilities.GetLocalTime and subtracts the current
		/// game time. The result goes negative once the start has passed.
		/// </summary>
		public double GetRemainingPreviewDuration()
		{
			int eventId = SCRevChefChallengeConfigManager.Instance().GetCurrentEventId();
			double eventStartTime = SCRevChefChallengeConfigManager.Instance().GetEventEntryStartDate(eventId);
			double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
			double remainingForEventStart = SCUtilities.GetLocalTime(eventStartTime);
			
			double result = (remainingForEventStart - currentTime);
			
			return result;
		}

		/// <summary>
		/// Records the event id as completed before clearing, because clearing sets mEventDetail to
		/// null. The state, general and reward info are left in place, so the reward phase can
		/// continue after the event detail is gone.
		/// </summary>
		public void ChefChallengeEventCompleted()
		{
			//add to the completed list before clearing..
			SCUserDetailsManager.Instance.AddToCompletedChefChallengeEventId(mEventDetail.mEventId);
			ClearChefChallengeEvent();
			ClearGoalRelatedDetails();
			SCUserStateManager.Instance.SaveUserStateForPlayer(true, true);
		}
		
		/// <summary>
		/// The order matters. The reward info must be created while mEventDetail still exists, so
		/// it takes the event's id. The generation time and the enabled-to-credit state are set
		/// next, and ChefChallengeEventCompleted then drops the detail. Calling
		/// ChefChallengeEventCompleted first would leave the reward with id 0.
		/// </summary>
		public void ChefChallengeEventCompletedSuccessfully()
		{
			
			SetChefChallengeEventState(SCChefChallengeEventState.eStateGeneratingReward);
			CreateChefChallengeRewardInfo();
			SCUserStateManager.Instance.SaveUserStateForPlayer(true, true);
			SetRewardStateToEnabToCredAndGeneTime();
			ChefChallengeEventCompleted ();
		}
		
		/// <summary>
		/// Records the event as completed, resets every piece of state and saves. It then reruns
		/// the transition pass, which can move straight into coming soon if another preview is
		/// already open.
		/// </summary>
		public void ChefChallengeEventFailed()
		{
			//add to the completed list before clearing..
			SCUserDetailsManager.Instance.AddToCompletedChefChallengeEventId(mEventDetail.mEventId);
			ClearChefChallengeEventStateInfo();
			ClearChefChallengeEventGeneralInfo();
			ClearChefChallengeEvent();
			ClearGoalRelatedDetails();
			ClearChefChallengeRewardInfo();
			SCUserStateManager.Instance.SaveUserStateForPlayer(true, true);
			CheckForRevChefChallengeEvent();
			UpdateBanner();
		}
		
		
		/// <summary>
		/// Moves to reward unlocking only on the event's last day, and only when every goal of that
		/// day is completed.
		/// </summary>
		public void CheckForEndOfEvent()
		{
			if(null != mEventDetail && null != mEventStateInfo 
			   && mEventStateInfo.mState == SCChefChallengeEventState.eStateRunningEvent
			   &&  mEventDetail.mCurrentDay == SCRevChefChallengeConfigManager.Instance().GetEventDurationInDays(mEventDetail.mEventId)
			   && CheckAllGoalsCompleted())
			{
				SetChefChallengeEventState(SCChefChallengeEventState.eStateRewardUnlocking);
			}
		}

		public bool ShouldTerminateEvent()
		{
			bool status = false;
			
			if (null != mEventDetail) {
				status = SCRevChefChallengeConfigManager.Instance ().GetShouldTerminateEvent (mEventDetail.mEventId);
			}
			
			return status;
		}
		
		public void TerminateEvent()
		{
			SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene.ShowRevChefChallengeTerminatedDialog();
			ChefChallengeEventFailed();
		}

		/// <summary>
		/// Called only while rewards are being generated. If the config has a preview or an event
		/// to show, it wipes the reward and all event state, saves and reruns the transition pass.
		/// Because the state then reads as not running, that pass can enter coming soon.
		/// </summary>
		public void CheckForNewEvent()
		{	
			bool hasEventToHandle = false;
			
			if(IsPreviewPeriodOfChefChallengeEvent())
			{
				hasEventToHandle = true;
			}
			else if(HasAnyChefChallengeEvent())
			{
				hasEventToHandle = true;
			}

			if(hasEventToHandle)
			{
				ClearChefChallengeEvent();
				ClearGoalRelatedDetails();
				ClearChefChallengeRewardInfo();
				ClearChefChallengeEventGeneralInfo();
				ClearChefChallengeEventStateInfo();
				SCUserStateManager.Instance.SaveUserStateForPlayer(true, true);
				CheckForRevChefChallengeEvent();
			}
		}

		/// <summary>
		/// Counts whole days elapsed since the current day's aligned start. Goals already met are
		/// turned into a key before any rollover. For example, with a 7-day event, day 5 and 2
		/// elapsed days give 7, a new day. Day 6 with 2 elapsed days gives 8, which takes the
		/// end-of-event branch.
		/// </summary>
		public void CheckForNewDay()
		{
			if(null != mEventDetail)
			{
				int currDay = mEventDetail.mCurrentDay;
				int eventDurationDay = SCRevChefChallengeConfigManager.Instance().GetEventDurationInDays(mEventDetail.mEventId);
				int currGoalStatus = GetChefChallengeGoalStatusForDay(currDay);

				double currTime = SCGameTimeManager.Instance().GetCurrentTime();
				double prevGoalTime = GetChefChallengeGoalStartTimeForDay(mEventDetail.mCurrentDay);

				int numOfDays = 0;

				if (!SCGameVariablesConfigManager.Instance().HasChefChallengeSpeedupEnabled()) {
					numOfDays = SCUtilities.GetDayDifference (prevGoalTime,currTime);
				} else {
					// Under speedup, elapsed time is counted in whole speedup periods. For
					// example, 650 s elapsed with a 300 s period gives 2.
					numOfDays = (int)((currTime - prevGoalTime) * 1.0 / GetChefChallengeGoalDurationForUnitTesting());
				}

				if(numOfDays >= CHEF_CHALLENGE_MIN_DAY_INCREMENT)
				{
					// The event has run out. If the last active day's goals are all done, a key is
					// credited. Otherwise, while the extended reward window is still open the
					// state moves to reward unlocking, and after it closes the failure scene is
					// shown.
					if(currDay + numOfDays > eventDurationDay)
					{
						if(currGoalStatus == GOAL_STATUS_ACTIVE && CheckAllGoalsCompleted())
						{
							CheckForGoalCompletionAndCollectKey();
						}
						else if(CheckCanCollectReward())
						{
							SetChefChallengeEventState(SCChefChallengeEventState.eStateRewardUnlocking);
						}
						else
						{
							SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene.ShowRevChefChallengeFailureScene();
						}
					}
					else if(currDay <= eventDurationDay)
					{
						// Credits any pending key for the day being left before
						// UpdateDailyGoalEvent marks that day missed and moves on.
						if(currGoalStatus == GOAL_STATUS_ACTIVE && CheckAllGoalsCompleted())
						{
							CheckForGoalCompletionAndCollectKey();
						}
						UpdateDailyGoalEvent();
					}
				}
				else
				{
					if(currGoalStatus == GOAL_STATUS_ACTIVE && CheckAllGoalsCompleted())
					{
						CheckForGoalCompletionAndCollectKey();
					}
				}
			}
		}

		/// <summary>
		/// The reward can be claimed until start + days × SC_SECONDS_PER_DAY + extension seconds.
		/// Under speedup, the extension is first divided by SC_SECONDS_PER_DAY as integers and then
		/// scaled to periods. For example, an extension of 172800 with a 300 s period becomes 600,
		/// and an extension of 129600 becomes 300. Expects mEventDetail to be set.
		/// </summary>
		public bool CheckCanCollectReward()
		{
			bool canCollect = true;

			int eventDuration = SCRevChefChallengeConfigManager.Instance().GetEventDurationInDays(mEventDetail.mEventId);
			double currTime = SCGameTimeManager.Instance().GetCurrentTime();
			double eventStartTime = mEventDetail.mEventStartTime;
			int eventTotalDurationInSecs = eventDuration * SCUtilities.SC_SECONDS_PER_DAY;
			int eventExtRewardDurationInSecs = SCRevChefChallengeConfigManager.Instance().GetExtentedRewardDuration(mEventDetail.mEventId);
			double eventEndTimeWithExtReward = eventStartTime + eventTotalDurationInSecs + eventExtRewardDurationInSecs;

			if (SCGameVariablesConfigManager.Instance().HasChefChallengeSpeedupEnabled()) {
				eventTotalDurationInSecs = eventDuration * GetChefChallengeGoalDurationForUnitTesting();
				eventExtRewardDurationInSecs = SCRevChefChallengeConfigManager.Instance().GetExtentedRewardDuration(mEventDetail.mEventId) / SCUtilities.SC_SECONDS_PER_DAY * GetChefChallengeGoalDurationForUnitTesting();
				eventEndTimeWithExtReward = eventStartTime + eventTotalDurationInSecs + eventExtRewardDurationInSecs;
			}

			if(currTime > eventEndTimeWithExtReward)
			{
				canCollect = false;//time exceeded
			}

			return canCollect;
		}

		/// <summary>
		/// Public entry for starting an event. Clearing first makes GenerateChefChallengeDayInfo
		/// work on an empty map.
		/// </summary>
		public void SetupChefChallengeEvent()
		{
			ClearChefChallengeEvent();
			CreateChefChallengeEvent();
		}

		/// <summary>
		/// Refreshes friend progress, which is sent only while a social session is open.
		/// </summary>
		public void UpdateFriendInfoAfterLoad()
		{
			GetFBFriendsChefChallengeProgress ();
		}

		/// <summary>
		/// Creates and starts a new event. The targeted flag moves from the manager into the event,
		/// and the id is put into state info before the state becomes running, so the banner
		/// refresh sees a running event. General info is filled only if coming soon has not already
		/// chosen it.
		/// </summary>
		void CreateChefChallengeEvent()
		{
			mEventDetail = new SCChefChallengeEventDetail();
			mEventDetail.mDayInfoMap = new Dictionary<int, SCChefChallengeDayInfo>();
			
			mEventDetail.mEventId = SCRevChefChallengeConfigManager.Instance().GetCurrentEventId();//from config manager.
			mEventDetail.mIsTargetedUser = IsSpecificTargetedUser();
			mEventDetail.mHasTappedInfoButton = false;
			SetSpecificTargetedUser (false);
			mEventDetail.mCurrentDay = CHEF_CHALLENGE_MIN_DAY;

			if (null == mEventStateInfo) {
				SetupChefChallengeEventStateInfo();		
			}
			mEventStateInfo.mEventId = mEventDetail.mEventId;
			SetChefChallengeEventState(SCChefChallengeEventState.eStateRunningEvent);
			
			if (null == mEventGeneralInfo) {
				SetupChefChallengeEventGeneralInfo ();		
			}

			if (mEventGeneralInfo.mEventId == 0) {
				mEventGeneralInfo.mEventId = mEventDetail.mEventId;
				mEventGeneralInfo.mIsUsingSecondaryReward = SCRevChefChallengeConfigManager.Instance().ShouldUseSecondaryReward(mEventDetail.mEventId);
			}
			
			ClearChefChallengeRewardInfo();
		
			GenerateChefChallengeDayInfo();


			// Day 1 gets its times and active status here. Later days get theirs in
			// UpdateDailyGoalEvent.
			if(mEventDetail.mDayInfoMap.ContainsKey(CHEF_CHALLENGE_MIN_DAY))
			{
				SCChefChallengeDayInfo dayInfo = mEventDetail.mDayInfoMap[CHEF_CHALLENGE_MIN_DAY];
				if (dayInfo.mDayNumber == CHEF_CHALLENGE_MIN_DAY) {
					dayInfo.mGoalStartTime = SCGameTimeManager.Instance().GetCurrentTime();
					// The aligned day start is the goal creation time minus
					// SCUtilities.GetDiffToDayStartTime, plus the 3 s buffer. Under speedup the
					// difference is reduced modulo the period; for example, 1000 with a 300 s
					// period becomes 100, so the start is now − 100 + 3.
					int diffForDayStartTime = SCUtilities.GetDiffToDayStartTime (dayInfo.mGoalStartTime);
					
					if (SCGameVariablesConfigManager.Instance().HasChefChallengeSpeedupEnabled()) {
						diffForDayStartTime = diffForDayStartTime % GetChefChallengeGoalDurationForUnitTesting ();
					}

					dayInfo.mDayStartTime = dayInfo.mGoalStartTime - diffForDayStartTime + DAY_START_NEXT_BUFFER_SEC;
					
					dayInfo.mHasShownUnlock = false;
					dayInfo.mGoalStatus = GOAL_STATUS_ACTIVE;
					dayInfo.mDifficultyLevel = CHEF_CHALLENGE_DIFF_LEVEL_NONE;
					
					//update event start time
					mEventDetail.mUserLevelNoOnStart = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber ();
					// The event start equals day 1's aligned start. CheckCanCollectReward and the
					// unlock notifications measure from it.
					mEventDetail.mEventStartTime = dayInfo.mDayStartTime;
					
					// Stores the zone offset at the event start, which
					// CheckAndUpdateDayAndEventStartTime compares against later.
					System.DateTimeOffset cDate = new System.DateTimeOffset(1970, 1, 1, 0, 0, 0, new System.TimeSpan (0,0,0)).AddSeconds(mEventDetail.mEventStartTime);
					cDate = cDate.ToLocalTime();
					double currTimeOffset = (double)cDate.Offset.TotalSeconds;
					
					mEventDetail.mCurrentTimeOffset = currTimeOffset;
				}
			}
			// Goal generation runs after the times are set, because day-1 sizing and eligibility
			// read GetRemainingGoalDurationForDayOne, which depends on them.
			AddRecipeAndCropGoalInfo();
		}

		/// <summary>
		/// Adds one record per day from 1 to the configured duration. Dictionary.Add throws if a
		/// day already exists, so this must run on an empty map. A duration below 1 creates no
		/// days, and then nothing is activated.
		/// </summary>
		public void GenerateChefChallengeDayInfo()
		{

			int duration = SCRevChefChallengeConfigManager.Instance().GetEventDurationInDays(mEventDetail.mEventId);
			
			for(int i = CHEF_CHALLENGE_MIN_DAY; i<=duration; ++i)
			{
				SCChefChallengeDayInfo dayInfo = new SCChefChallengeDayInfo();
				dayInfo.mDayNumber = i;
				dayInfo.mGoalStartTime = 0;
				dayInfo.mDayStartTime = 0;
				dayInfo.mHasShownUnlock = false;
				dayInfo.mGoalStatus = GOAL_STATUS_NEXT_TO_ATTEMPT;
				dayInfo.mDifficultyLevel = CHEF_CHALLENGE_MIN_DIFF_LEVEL;
				
				mEventDetail.mDayInfoMap.Add(dayInfo.mDayNumber, dayInfo);
			}
		}

		/// <summary>
		/// The order matters. The old day's active status becomes missed before the day number
		/// moves. Skipped days are marked next, and only then is the new current day activated. If
		/// the advanced day has no record, nothing is activated.
		/// </summary>
		void UpdateDailyGoalEvent()
		{
			UpdatePreviousDayInfo();

			SetupEventDay();

			UpdateUnattemptedDayInfo();

			//now we are at the right day.
			if(mEventDetail.mDayInfoMap.ContainsKey(mEventDetail.mCurrentDay))
			{
				// The new day's times are derived the same way as day 1's in
				// CreateChefChallengeEvent.
				SCChefChallengeDayInfo dayInfo = mEventDetail.mDayInfoMap[mEventDetail.mCurrentDay];
				dayInfo.mGoalStartTime = SCGameTimeManager.Instance().GetCurrentTime();
				int diffForDayStartTime = SCUtilities.GetDiffToDayStartTime (dayInfo.mGoalStartTime);
				
				if (SCGameVariablesConfigManager.Instance().HasChefChallengeSpeedupEnabled()) {
					diffForDayStartTime = diffForDayStartTime % GetChefChallengeGoalDurationForUnitTesting ();
				}

				dayInfo.mDayStartTime = dayInfo.mGoalStartTime - diffForDayStartTime + DAY_START_NEXT_BUFFER_SEC;
				dayInfo.mGoalStatus = GOAL_STATUS_ACTIVE;
				
				AddRecipeAndCropGoalInfo();//and adding the goal list
			}
		}

		/// <summary>
		/// Regenerates both lists when either one is empty, then returns a new list of crops
		/// followed by recipes. Changing it does not affect the stored lists.
		/// </summary>
		public List<int> GetNextGoalItemList()
		{
			List<int> refreshList = new List<int>();


			if(null == mNextGoalCropList|| (null != mNextGoalCropList && mNextGoalCropList.Count == 0) || (null == mNextGoalRecipeList || (null != mNextGoalRecipeList && mNextGoalRecipeList.Count == 0)))
			{
				SetNextGoalItemList();
			}

			if(null != mNextGoalCropList && mNextGoalCropList.Count > 0)
			{
				refreshList.AddRange(mNextGoalCropList);
			}

			if(null != mNextGoalRecipeList && mNextGoalRecipeList.Count > 0)
			{
				refreshList.AddRange(mNextGoalRecipeList);
			}
			return refreshList;
		}

		/// <summary>
		/// Crops must come first, because the recipe filter reads mSelectedCropGoalInfo, which crop
		/// eligibility fills.
		/// </summary>
		public void SetNextGoalItemList()
		{
			GenerateNextGoalCropList();

			GenerateNextGoalRecipeList ();
		}

		/// <summary>
		/// Draws a random pick from the eligible list for each configured crop goal, removing each
		/// pick so no crop repeats. If fewer crops are eligible than needed, every unlocked
		/// non-soil crop is used instead. It reads mEventStateInfo.mEventId, which must already be
		/// set.
		/// </summary>
		public void GenerateNextGoalCropList()
		{
			mNextGoalCropList.Clear ();

			int numberOfCrops = SCRevChefChallengeConfigManager.Instance().GetNumberOfCropGoals(mEventStateInfo.mEventId);
			List<int> eligibleList = GetEligibleCropList();

			if(eligibleList.Count < numberOfCrops)
			{
				eligibleList = GetAllCropList();
			}

			for(int i =0; i < numberOfCrops; ++i)
			{
				int index = UnityEngine.Random.Range(0, eligibleList.Count-1);
				mNextGoalCropList.Add(eligibleList[index]);
				eligibleList.RemoveAt(index);
			}

		}

		/// <summary>
		/// Same draw as GenerateNextGoalCropList, but for recipes. The fallback is every
		/// cooked-once or new recipe, without the station, crop or level filters.
		/// </summary>
		public void GenerateNextGoalRecipeList()
		{
			mNextGoalRecipeList.Clear ();

			int numberOfRecipe = SCRevChefChallengeConfigManager.Instance().GetNumberOfRecipeGoals(mEventStateInfo.mEventId);
			List<int> eligibleList = GetEligibleRecipeList();

			if(eligibleList.Count < numberOfRecipe)
			{
				eligibleList = GetAllRecipeList();
			}

			for(int i =0; i < numberOfRecipe; ++i)
			{
				int index = UnityEngine.Random.Range(0, eligibleList.Count -1);
				mNextGoalRecipeList.Add(eligibleList[index]);
				eligibleList.RemoveAt(index);
			}

		}

		/// <summary>
		/// Builds the current day's goals. Each goal needs about as many items as fit in the
		/// difficulty's time window, plus a difficulty-based percentage, with a minimum fallback
		/// and a configured maximum. Afterwards, today's items become the previous-day list and the
		/// next lists are regenerated, so tomorrow's preview excludes today's items.
		/// </summary>
		void AddRecipeAndCropGoalInfo()
		{
			mEventDetail.mDayInfoMap[mEventDetail.mCurrentDay].mDailyGoalItemInfoList = new List<SCChefChallengeDailyGoalItemInfo>();
			
			int MaxAvailableStations = 0;

			int userLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber ();
			int diffLevel = GetChefChallengeDifficultyLevelForDay (mEventDetail.mCurrentDay);
			double remainingTimeForDay = 0;
			
			List<int> cropGoalsList = new List<int>();

			// Nothing was chosen ahead of time, for example on a first day with no coming-soon
			// period, so crops are picked now.
			if(null != mNextGoalCropList && mNextGoalCropList.Count == 0)
			{
				GenerateNextGoalCropList();
			}
			cropGoalsList.AddRange(mNextGoalCropList);
			// On day 1 the window is the smaller of the difficulty's grow duration and the time
			// left on day 1. Later days use the full grow duration.
			int cropGrowDuration = GetVariableCropDuration();
			if (mEventDetail.mCurrentDay == CHEF_CHALLENGE_MIN_DAY) {
				double maxGrowDuration = GetRemainingGoalDurationForDayOne();
				if(maxGrowDuration > cropGrowDuration){
					remainingTimeForDay = cropGrowDuration;
				}
				else
				{
					remainingTimeForDay = maxGrowDuration;
				}
			}
			else
			{
				remainingTimeForDay = cropGrowDuration;
			}

			
			for(int i =0; i< cropGoalsList.Count; i++)
			{
				SCGameEntity objEntity = SCGameEntityManager.Instance.GetGameEntity((uint)cropGoalsList[i]);
				
				if(null != objEntity)
				{
					SCChefChallengeDailyGoalItemInfo dailyGoalItemInfo = new SCChefChallengeDailyGoalItemInfo();
					
					dailyGoalItemInfo.mGoalItemType = GOAL_ITEM_TYPE_CROP;
					dailyGoalItemInfo.mGoalEntityId = cropGoalsList[i];
					
					int buildTime = objEntity.GetBuildTime();
					
					int count = 0;
					int maxCountPossible = 0;
					int remainingCountToAdd = 0;

					int maxCropQty = SCRevChefChallengeConfigManager.Instance().GetMaxCropQuantity(mEventDetail.mEventId);

					// Only the two crop subtypes read a per-station quantity from the entity
					// manager. Everything else counts 1.
					int stationMaxQty = 1;
					if(objEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
					{
						if(objEntity.GetEntitySubType() == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropTree
						   ||objEntity.GetEntitySubType() == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropBig)
						{
							// Only trees have a per-station quantity. Other farm items
							// count as one per batch.
							stationMaxQty = SCGameEntityManager.Instance.GetMaxQuantityOfEntityId(cropGoalsList[i], userLevel);
						}
					}

					
					buildTime = objEntity.GetTotalGrowTime();

					// Day 1 uses no capacity factor. For example, a 14400 s window, 3600 s grow
					// time and quantity 1 give floor(4) × 1 = 4, and 25% extra makes ceil(1.0) =
					// 1, for a total of 5.
					if(mEventDetail.mCurrentDay == CHEF_CHALLENGE_MIN_DAY)
					{
						maxCountPossible = (int)System.Math.Floor(remainingTimeForDay/buildTime)*stationMaxQty;
					}
					else
					{
						// Later days also multiply by the entity's capacity factor.
						maxCountPossible = (int)System.Math.Floor(remainingTimeForDay/buildTime)*stationMaxQty*objEntity.GetCapacityFactor();
					}

					remainingCountToAdd = GetAddionalCountToAdd(diffLevel, maxCountPossible);
					count = maxCountPossible + remainingCountToAdd;//update count with addition of percentage.


					// A zero count, as happens when the grow time exceeds the window or the window
					// is 0, falls back to 1 on day 1. On later days it falls back to one station's
					// quantity times the capacity factor.
					if (count == 0) {
						count = 1;
						if(mEventDetail.mCurrentDay == CHEF_CHALLENGE_MIN_DAY)
						{
							count = 1;
						}
						else
						{
							count = stationMaxQty*objEntity.GetCapacityFactor();
						}
					} else if (count > maxCropQty)//Reject greater than max event qty
					{
						// Caps at the event's maximum crop quantity. For example, a computed 5
						// with a maximum of 4 stores 4.
						count = maxCropQty;
					}

					dailyGoalItemInfo.mGoalReqCnt = count;
					
					mEventDetail.mDayInfoMap[mEventDetail.mCurrentDay].mDailyGoalItemInfoList.Add(dailyGoalItemInfo);
				}
			}
			
			
			List<int> recipeGoalsList = new List<int>();

			if(null != mNextGoalRecipeList && mNextGoalRecipeList.Count == 0)
			{
				GenerateNextGoalRecipeList();
			}
			recipeGoalsList.AddRange(mNextGoalRecipeList);
			
			// Recipes use the cook-duration window, capped on day 1 in the same way as crops.
			int recipeCookDuration = GetVariableRecipeDuration();
			if (mEventDetail.mCurrentDay == CHEF_CHALLENGE_MIN_DAY) {
				double maxCookDuration = GetRemainingGoalDurationForDayOne();
				if(maxCookDuration > recipeCookDuration){
					remainingTimeForDay = recipeCookDuration;
				}
				else
				{
					remainingTimeForDay = maxCookDuration;
				}
			}
			else
			{
				remainingTimeForDay = recipeCookDuration;
			}

			SCGameEntity stationEntity = null;

			for(int i =0; i< recipeGoalsList.Count; i++)
			{
				SCGameEntity recipeObject = SCGameEntityManager.Instance.GetGameEntity((uint)recipeGoalsList[i]);
				if(null != recipeObject)
				{
					// Counts how many of the recipe's first station's slots the player's level has
					// unlocked. This multiplies the count, as if all those slots cooked in
					// parallel.
					MaxAvailableStations = 0;

					if(recipeObject.GetStations().Count > 0)
					{
						stationEntity = SCGameEntityManager.Instance.GetGameEntity((uint)recipeObject.GetStations()[0]);
						
						if(stationEntity != null)
						{
							SCUtilityItem station = (SCUtilityItem)stationEntity;
							List<SCSlotInfo> mSlotInfos = station.GetSlotInfos();
							// Reads exactly four slot infos, so the station must define at least
							// four.
							for (int slotIndex = 0; slotIndex < 4; slotIndex++)
							{
								
								SCSlotInfo slotInfo = mSlotInfos[slotIndex];
								if (userLevel >= slotInfo.mUnlockLevel) {
									MaxAvailableStations += 1;
								}
							}
						}
					}

					SCChefChallengeDailyGoalItemInfo dailyGoalItemInfo = new SCChefChallengeDailyGoalItemInfo();
					
					dailyGoalItemInfo.mGoalItemType = GOAL_ITEM_TYPE_RECIPE;
					dailyGoalItemInfo.mGoalEntityId = recipeGoalsList[i];


					

					int cookTime = recipeObject.GetBuildTime();
					int count = 0;
					
					cookTime = recipeObject.GetTotalCookTime();
					// For example, a 7200 s window, an 1800 s cook time and 3 unlocked slots give
					// 4 × 3 = 12 before the extra and the cap.
					int maxPossibleCount = (int)System.Math.Floor(remainingTimeForDay/cookTime) * MaxAvailableStations;

					count = maxPossibleCount + GetAddionalCountToAdd(diffLevel, maxPossibleCount);

					int maxRecipeQty = SCRevChefChallengeConfigManager.Instance().GetMaxRecipeQuantity(mEventDetail.mEventId);

					// A zero count falls back to 1 on day 1. On later days it falls back to the
					// unlocked slot count, which can itself be 0.
					if (count == 0) {
						count = 1;
						if(mEventDetail.mCurrentDay == CHEF_CHALLENGE_MIN_DAY)
						{
							count = CHEF_CHALLENGE_MIN_GOAL_COUNT;
						}
						else
						{
							count = MaxAvailableStations;
						}
					} else if (count > maxRecipeQty)//Reject greater than max event qty
					{
						count = maxRecipeQty;
					}

					dailyGoalItemInfo.mGoalReqCnt = count;
					
					mEventDetail.mDayInfoMap[mEventDetail.mCurrentDay].mDailyGoalItemInfoList.Add(dailyGoalItemInfo);
				}
			}
			
			// Records exactly the candidates used today, including any whose entity lookup failed,
			// so the eligibility methods exclude them tomorrow.
			mPreviousDayGoalItemList.Clear();
			mPreviousDayGoalItemList.AddRange(cropGoalsList);
			mPreviousDayGoalItemList.AddRange(recipeGoalsList);

			// Regenerates tomorrow's preview now. Because the previous-day list was just updated,
			// today's items cannot be drawn again.
			SetNextGoalItemList();
		}

		/// <summary>
		/// Returns the extra goal count for a difficulty level from 0 to 5: the configured percent
		/// of the base count, rounded up. For example, level 3 at 20% with a base of 7 gives 1.4,
		/// which becomes 2. Any other level gives 0.
		/// </summary>
		int GetAddionalCountToAdd(int inDiffLvl, int inPossCnt)
		{
			float result = 0;
			
			switch (inDiffLvl) 
			{
				case 0:
					result = (((float)SCGameVariablesConfigManager.Instance().GetDailyCalDiffLvlNonePercent() / CHEF_CHALLENGE_PERCENT) * inPossCnt);
					break;
				case 1:
					result = (((float)SCGameVariablesConfigManager.Instance().GetDailyCalDiffLvlVryEasyPercent() / CHEF_CHALLENGE_PERCENT) * inPossCnt);
					break;
				case 2:
					result = (((float)SCGameVariablesConfigManager.Instance().GetDailyCalDiffLvlEasyPercent() / CHEF_CHALLENGE_PERCENT) * inPossCnt);
					break;
				case 3:
					result = (((float)SCGameVariablesConfigManager.Instance().GetDailyCalDiffLvlMediumPercent() / CHEF_CHALLENGE_PERCENT) * inPossCnt);
					break;
				case 4:
					result = (((float)SCGameVariablesConfigManager.Instance().GetDailyCalDiffLvlHardPercent() / CHEF_CHALLENGE_PERCENT) * inPossCnt);
					break;
				case 5:
					result = (((float)SCGameVariablesConfigManager.Instance().GetDailyCalDiffLvlVryHardPercent() / CHEF_CHALLENGE_PERCENT) * inPossCnt);
					break;
				default:
					break;
			}

			return (int)System.Math.Ceiling(result);
		}

		/// <summary>
		/// An active day that was never completed becomes missed before the day number moves past
		/// it. A completed day keeps its status.
		/// </summary>
		void UpdatePreviousDayInfo()
		{
			if(mEventDetail.mDayInfoMap.ContainsKey(mEventDetail.mCurrentDay))
			{
				SCChefChallengeDayInfo dayInfo = mEventDetail.mDayInfoMap[mEventDetail.mCurrentDay];
				
				if(dayInfo.mGoalStatus == GOAL_STATUS_ACTIVE)
				{
					dayInfo.mGoalStatus = GOAL_STATUS_MISSED;
				}

			}
		}

		/// <summary>
		/// Advances the day by the whole days, or speedup periods, elapsed since the current day's
		/// aligned start. The result can move past the last configured day.
		/// </summary>
		void SetupEventDay()
		{
			double currTime = SCGameTimeManager.Instance().GetCurrentTime();
			double prevGoalTime = GetChefChallengeGoalStartTimeForDay(mEventDetail.mCurrentDay);
			
			int numOfDays = 0;
			if (!SCGameVariablesConfigManager.Instance().HasChefChallengeSpeedupEnabled()) {
				numOfDays = SCUtilities.GetDayDifference (prevGoalTime,currTime);
			} else {
				numOfDays = (int)((currTime - prevGoalTime) * 1.0 / GetChefChallengeGoalDurationForUnitTesting());
			}

			mEventDetail.mCurrentDay += numOfDays;
		}
		
		/// <summary>
		/// Days before the current one that were never activated are marked attempted-and-missed.
		/// Their unlock animation is flagged as already shown, so the UI does not play it for them.
		/// </summary>
		void UpdateUnattemptedDayInfo()
		{
			for(int i = CHEF_CHALLENGE_MIN_DAY; i<mEventDetail.mCurrentDay; ++i)
			{
				if(mEventDetail.mDayInfoMap.ContainsKey(i))
				{
					SCChefChallengeDayInfo dayInfo = mEventDetail.mDayInfoMap[i];
					if(dayInfo.mGoalStatus == GOAL_STATUS_NEXT_TO_ATTEMPT)
					{
						dayInfo.mHasShownUnlock = true;
						dayInfo.mGoalStatus = GOAL_STATUS_ATTEMPTED_AND_MISSED;
					}
				}
			}
		}
		
		/// <summary>
		/// True only when an event is showing and the current day's status is COMPLETED.
		/// </summary>
		public bool CheckGoalCompletedForCurrDay()
		{
			bool isCompleted = false;
			
			if (IsShowingAnyChefChallengeEvent() && null != mEventDetail) {
				
				int currDay = mEventDetail.mCurrentDay;
				int currGoalStatus = GetChefChallengeGoalStatusForDay(currDay);
				
				if(currGoalStatus == GOAL_STATUS_COMPLETED)
				{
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
		/// Reports whether a record exists for the day. It expects mEventDetail and its map to be
		/// set.
		/// </summary>
		bool IsDayInfoExistForDay(int inDay)
		{
			bool isLocked = false;
			
			if(mEventDetail.mDayInfoMap.ContainsKey(inDay))
			{
				isLocked = true;
			}
			
			return isLocked;
		}
		
		/// <summary>
		/// Uses the event detail's id while an event exists. Otherwise it falls back to state info,
		/// which keeps the id during coming soon and reward generation.
		/// </summary>
		public int GetChefChallengeEventId()
		{
			int eventId = 0;
			
			if (null != mEventDetail) {
				eventId = mEventDetail.mEventId;
			}
			else if(null != mEventStateInfo)
			{
				eventId = mEventStateInfo.mEventId;
			}
			
			return eventId;
		}
		
		public double GetChefChallengeEventStartTime()
		{
			double startTime = 0;
			
			if (null != mEventDetail) {
				startTime = mEventDetail.mEventStartTime;
			}
			
			return startTime;
		}
		
		public bool GetIsTargetedUser()
		{
			bool eventForTargetUser = false;
			
			if (null != mEventDetail) {
				eventForTargetUser = mEventDetail.mIsTargetedUser;
			}
			
			return eventForTargetUser;
		}

		public bool GetHasTappedInfoButton()
		{
			bool state = false;
			
			if (null != mEventDetail) {
				state = mEventDetail.mHasTappedInfoButton;
			}
			
			return state;
		}

		public void SetHasTappedInfoButton(bool inState)
		{
			if (null != mEventDetail)
			{
				mEventDetail.mHasTappedInfoButton = inState;
			}
		}
		
		public int GetCollectedKeyCount()
		{
			int collectedKeyCount = 0;
				
			if (null != mEventDetail) {
				collectedKeyCount = mEventDetail.mCollectedKeyCount;
			}
			return collectedKeyCount;
		}

		public void AddToCollectedKeyCount(int inCount)
		{
			if (null != mEventDetail) {
				mEventDetail.mCollectedKeyCount += inCount;
			}
		}

		public void IncreamentCollectedKeyCount()
		{
			if (null != mEventDetail) {
				mEventDetail.mCollectedKeyCount++;
			}
		}
				
		/// <summary>
		/// Returns day 1 when no event exists.
		/// </summary>
		public int GetChefChallengeCurrentDayNumber()
		{
			int currentDay = CHEF_CHALLENGE_MIN_DAY;
			
			if (null != mEventDetail) {
				currentDay= mEventDetail.mCurrentDay;
			}
			
			return currentDay;
		}
		
		/// <summary>
		/// The index accessors below all read the current day's goal list. An index at or past the
		/// end returns a default value instead of throwing.
		/// </summary>
		public int GetChefChallengeDailyGoalItemCount()
		{
			int goalItemCount = 0;
			
			if (null != mEventDetail && mEventDetail.mDayInfoMap.ContainsKey(mEventDetail.mCurrentDay)) {
				List<SCChefChallengeDailyGoalItemInfo> goalItemList = mEventDetail.mDayInfoMap[mEventDetail.mCurrentDay].mDailyGoalItemInfoList;
				if (null != goalItemList) {
					goalItemCount = goalItemList.Count;
				}
			}
			
			return goalItemCount;
		}
		
		public SCChefChallengeDailyGoalItemInfo GetChefChallengeEventGoalInfoAtIndex(int inIndex)
		{
			SCChefChallengeDailyGoalItemInfo goalInfo = null;
			
			if (null != mEventDetail && mEventDetail.mDayInfoMap.ContainsKey(mEventDetail.mCurrentDay)) {
				List<SCChefChallengeDailyGoalItemInfo> goalItemList = mEventDetail.mDayInfoMap[mEventDetail.mCurrentDay].mDailyGoalItemInfoList;
				if (null != goalItemList && inIndex < goalItemList.Count) {
					goalInfo = goalItemList[inIndex];
				}
			}
			
			return goalInfo;
		}
		
		public int GetChefChallengeGoalTypeAtIndex(int inIndex)
		{
			int goalType = 0;
			
			if (null != mEventDetail && mEventDetail.mDayInfoMap.ContainsKey(mEventDetail.mCurrentDay)) {
				List<SCChefChallengeDailyGoalItemInfo> goalItemList = mEventDetail.mDayInfoMap[mEventDetail.mCurrentDay].mDailyGoalItemInfoList;
				if (null != goalItemList && inIndex < goalItemList.Count) {
					SCChefChallengeDailyGoalItemInfo goalInfo = goalItemList[inIndex];
					goalType = goalInfo.mGoalItemType;
				}
			}
			
			return goalType;
		}
		
		public int GetChefChallengeGoalIdAtIndex(int inIndex)
		{
			int goalId = 0;
			
			if (null != mEventDetail && mEventDetail.mDayInfoMap.ContainsKey(mEventDetail.mCurrentDay)) {
				List<SCChefChallengeDailyGoalItemInfo> goalItemList = mEventDetail.mDayInfoMap[mEventDetail.mCurrentDay].mDailyGoalItemInfoList;
				if (null != goalItemList && inIndex < goalItemList.Count) {
					SCChefChallengeDailyGoalItemInfo goalInfo = goalItemList[inIndex];
					goalId = goalInfo.mGoalEntityId;
				}
			}
			
			return goalId;
		}
		
		public int GetChefChallengeGoalItemRequiredCountAtIndex(int inIndex)
		{
			int reqCount = 0;
			
			if (null != mEventDetail && mEventDetail.mDayInfoMap.ContainsKey(mEventDetail.mCurrentDay)) {
				List<SCChefChallengeDailyGoalItemInfo> goalItemList = mEventDetail.mDayInfoMap[mEventDetail.mCurrentDay].mDailyGoalItemInfoList;
				if (null != goalItemList && inIndex < goalItemList.Count) {
					SCChefChallengeDailyGoalItemInfo goalInfo = goalItemList[inIndex];
					reqCount = goalInfo.mGoalReqCnt;
				}
			}
			
			return reqCount;
		}
		
		public bool GetHasCompletedChefChallengeGoalItemAtIndex(int inIndex)
		{
			bool status = false;
			
			if (null != mEventDetail && mEventDetail.mDayInfoMap.ContainsKey(mEventDetail.mCurrentDay)) {
				List<SCChefChallengeDailyGoalItemInfo> goalItemList = mEventDetail.mDayInfoMap[mEventDetail.mCurrentDay].mDailyGoalItemInfoList;
				if (null != goalItemList && inIndex < goalItemList.Count) {
					SCChefChallengeDailyGoalItemInfo goalInfo = goalItemList[inIndex];
					status = goalInfo.mCompleted;
				}
			}
			
			return status;
		}
		
		public void SetHasCompletedChefChallengeGoalItemAtIndex(int inIndex, bool inState)
		{
			if (null != mEventDetail && mEventDetail.mDayInfoMap.ContainsKey(mEventDetail.mCurrentDay)) {
				List<SCChefChallengeDailyGoalItemInfo> goalItemList = mEventDetail.mDayInfoMap[mEventDetail.mCurrentDay].mDailyGoalItemInfoList;
				if (null != goalItemList && inIndex < goalItemList.Count) {
					SCChefChallengeDailyGoalItemInfo goalInfo = goalItemList[inIndex];
					goalInfo.mCompleted = inState;
				}
			}
		}
				
		/// <summary>
		/// The per-day accessors below index mEventDetail.mDayInfoMap directly, so they require an
		/// event. An unknown day returns a default, and setters do nothing for an unknown day.
		/// </summary>
		public bool HasShownChefChallengeGoalDayUnlockForDay(int inDay)
		{
			bool shownUnlock = false;
			
			if(mEventDetail.mDayInfoMap.ContainsKey(inDay))
			{
				shownUnlock = mEventDetail.mDayInfoMap[inDay].mHasShownUnlock;
			}
			
			return shownUnlock;
		}

		public bool HasShownChefChallengeGoalItemScrollForDay(int inDay)
		{
			bool result = false;

			if(mEventDetail.mDayInfoMap.ContainsKey(inDay))
			{
			}
			
			return result;
		}

		public bool IsUserProgressSent(int inDay)
		{
			bool isSent = false;
			
			if(mEventDetail.mDayInfoMap.ContainsKey(inDay))
			{
				isSent = mEventDetail.mDayInfoMap[inDay].mIsUserProgressSent;
			}
			
			return isSent;
		}

		public void SetUserProgressSentForDay(int inDay)
		{
			if(mEventDetail.mDayInfoMap.ContainsKey(inDay))
			{
				mEventDetail.mDayInfoMap[inDay].mIsUserProgressSent = true;
			}
		}
		
		public void SetChefChallengeGoalDayUnlockAnimShownForDay(int inDay)
		{
			if(mEventDetail.mDayInfoMap.ContainsKey(inDay))
			{
				mEventDetail.mDayInfoMap[inDay].mHasShownUnlock = true;
			}
		}

		public void SetChefChallengeGoalItemScrollShownForDay(int inDay)
		{
			if(mEventDetail.mDayInfoMap.ContainsKey(inDay))
			{
			}
		}
		
		/// <summary>
		/// Returns the aligned day start (mDayStartTime), not the goal creation time. Day rollover
		/// and the end-of-day timer measure from this value.
		/// </summary>
		public double GetChefChallengeGoalStartTimeForDay(int inDay)
		{
			double startTime = 0;
			
			if(mEventDetail.mDayInfoMap.ContainsKey(inDay))
			{
				startTime = mEventDetail.mDayInfoMap[inDay].mDayStartTime;
			}
			
			return startTime;
		}

		public void SetChefChallengeGoalStartTimeForDay(int inDay, double inStartTime)
		{
			if(mEventDetail.mDayInfoMap.ContainsKey(inDay))
			{
				mEventDetail.mDayInfoMap[inDay].mDayStartTime = inStartTime;
			}
		}
		
		/// <summary>
		/// Returns mGoalStartTime, the moment the day's goals were created.
		/// </summary>
		public double GetChefChallengeGoalUserLaunchTimeForDay(int inDay)
		{
			double userLaunchTime = 0;
			
			if(mEventDetail.mDayInfoMap.ContainsKey(inDay))
			{
				userLaunchTime = mEventDetail.mDayInfoMap[inDay].mGoalStartTime;
			}
			
			return userLaunchTime;
		}
		
		public int GetChefChallengeGoalStatusForDay(int inDay)
		{
			int status = GOAL_STATUS_NONE;
			
			if(mEventDetail.mDayInfoMap.ContainsKey(inDay))
			{
				status = mEventDetail.mDayInfoMap[inDay].mGoalStatus;
			}
			
			return status;
		}	

		public void SetChefChallengeGoalStatusForDay(int inDay, int inStatus)
		{
			if(mEventDetail.mDayInfoMap.ContainsKey(inDay))
			{
				mEventDetail.mDayInfoMap[inDay].mGoalStatus = inStatus;
			}
		}	
		
		/// <summary>
		/// Falls back to difficulty 1 when the day has no record.
		/// </summary>
		public int GetChefChallengeDifficultyLevelForDay(int inDay)
		{
			int diffLevel = CHEF_CHALLENGE_MIN_DIFF_LEVEL;
			
			if(mEventDetail.mDayInfoMap.ContainsKey(inDay))
			{
				diffLevel = mEventDetail.mDayInfoMap[inDay].mDifficultyLevel;
			}
			
			return diffLevel;
		}

		/// <summary>
		/// Measured from goal creation time (mGoalStartTime), so it can differ from
		/// UpdateChefChallengeEvent, which measures from the aligned day start.
		/// </summary>
		public double GetEventRemainingTime()
		{
			double currTime = SCGameTimeManager.Instance().GetCurrentTime();
			double eventStartTime = GetChefChallengeGoalUserLaunchTimeForDay(mEventDetail.mCurrentDay);
			double totalTimeToComplete = GetChefChallengeGoalDuration();
			double remainingTime = totalTimeToComplete - SCUtilities.GetTimeDifferenceInSeconds(currTime, eventStartTime);
			
			return remainingTime;			
		}
		
		/// <summary>
		/// Difficulty comes from SCUserDetailsManager, or from the event config when that value is
		/// 0. Levels 1–3 pick the easy, medium or hard grow time, preferring a positive server
		/// override. Any other level returns 0, which drives every crop count to its zero fallback.
		/// </summary>
		public int GetVariableCropDuration()
		{
			int value = 0;

			int diffLvl = SCUserDetailsManager.Instance.GetChefChallengeDifficultyLevel();

			if(diffLvl == 0)
			{
				diffLvl = SCRevChefChallengeConfigManager.Instance().GetDifficultyLevel(mEventDetail.mEventId);
			}
			if(diffLvl == 1)
			{
				int easyDur = SCUserDetailsManager.Instance.GetChefChallengeEasyGrowTime();
				if(easyDur > 0)
				{
					value = easyDur;
				}
				else
				{
					value = SCRevChefChallengeConfigManager.Instance().GetEasyGrowDuration(mEventDetail.mEventId);
				}
			}
			else if(diffLvl == 2)
			{
				int medDur = SCUserDetailsManager.Instance.GetChefChallengeMediumGrowTime();
				if(medDur > 0)
				{
					value = medDur;
				}
				else
				{
					value = SCRevChefChallengeConfigManager.Instance().GetMediumGrowDuration(mEventDetail.mEventId);
				}
			}
			else if(diffLvl == 3)
			{
				int hardDur = SCUserDetailsManager.Instance.GetChefChallengeHardGrowTime();
				if(hardDur > 0)
				{
					value = hardDur;
				}
				else
				{
					value = SCRevChefChallengeConfigManager.Instance().GetHardGrowDuration(mEventDetail.mEventId);
				}
			}
			return value;
		}
		
		/// <summary>
		/// Same selection as GetVariableCropDuration, but using cook-time overrides and configured
		/// cook durations.
		/// </summary>
		public int GetVariableRecipeDuration()
		{
			int value = 0;
			
			int diffLvl = SCUserDetailsManager.Instance.GetChefChallengeDifficultyLevel();
			if(diffLvl == 0)
			{
				diffLvl = SCRevChefChallengeConfigManager.Instance().GetDifficultyLevel(mEventDetail.mEventId);
			}
			if(diffLvl == 1)
			{
				int easyDur = SCUserDetailsManager.Instance.GetChefChallengeEasyCookTime();
				if(easyDur > 0)
				{
					value = easyDur;
				}
				else
				{
					value = SCRevChefChallengeConfigManager.Instance().GetEasyCookDuration(mEventDetail.mEventId);
				}
			}
			else if(diffLvl == 2)
			{
				int medDur = SCUserDetailsManager.Instance.GetChefChallengeMediumCookTime();
				if(medDur > 0)
				{
					value = medDur;
				}
				else
				{
					value = SCRevChefChallengeConfigManager.Instance().GetMediumCookDuration(mEventDetail.mEventId);
				}
			}
			else if(diffLvl == 3)
			{
				int hardDur = SCUserDetailsManager.Instance.GetChefChallengeHardCookTime();
				if(hardDur > 0)
				{
					value = hardDur;
				}
				else
				{
					value = SCRevChefChallengeConfigManager.Instance().GetHardCookDuration(mEventDetail.mEventId);
				}
			}
			return value;
		}
		
		/// <summary>
		/// Every unlocked farm item except soil plots, with no window and no exclusion of
		/// previous goals. It is the last fallback when the eligible list is too short.
		/// </summary>
		private List<int> GetAllCropList()
		{
			List<int> entityIdList = new List<int>();
			
			uint userLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			Dictionary<uint,SCGameEntity> entites = SCGameEntityManager.Instance.GetGameEntities(SCGameEntityTypes.eSCGameEntityTypeFarmItems);
			
			foreach(KeyValuePair<uint,SCGameEntity> item in entites)
			{
				if(null != item.Value && item.Value.GetEntitySubType() != (uint)SCFarmItemSubTypes.eSCFarmItemTypeSoil)
				{
					uint unLockingLevel = (uint)item.Value.GetUnlockLevel();
					if(unLockingLevel <= userLevel)
					{
						entityIdList.Add ((int)item.Value.GetEntityID());
					}
				}
			}
			
			return entityIdList;
		}
		
		private void AddToSelectedCropGoalInfo(uint inCropId)
		{
			mSelectedCropGoalInfo.Add (inCropId);
		}
		
		/// <summary>
		/// Widens the crop search in up to three passes and then drops yesterday's goals. Pass 1
		/// takes unlocked crops within the configured offset below the player's level. Pass 2 uses
		/// the fixed level window under the highest unlocked crop. Pass 3 takes any unlocked crop
		/// that fits the time left on day 1. Every accepted crop is also recorded for the recipe
		/// filter.
		/// </summary>
		private List<int> GetEligibleCropList()
		{
			List<int> entityIdList = new List<int>();
			int maxLevelUnlockEntity = 0;
			mSelectedCropGoalInfo.Clear ();
			uint userLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			Dictionary<uint,SCGameEntity> entites = SCGameEntityManager.Instance.GetGameEntities(SCGameEntityTypes.eSCGameEntityTypeFarmItems);
			
			foreach(KeyValuePair<uint,SCGameEntity> item in entites)
			{
				if(null != item.Value && item.Value.GetEntitySubType() != (uint)SCFarmItemSubTypes.eSCFarmItemTypeSoil)
				{
					uint unLockingLevel = (uint)item.Value.GetUnlockLevel();
					if(unLockingLevel <= userLevel)
					{
						if(unLockingLevel > maxLevelUnlockEntity)
						{
							maxLevelUnlockEntity = (int)unLockingLevel;
						}

						// For example, level 30 with an offset of 5 accepts unlock levels 26–30.
						if(unLockingLevel > (userLevel - SCRevChefChallengeConfigManager.Instance().GetItemSelectionOffset(GetChefChallengeEventId())))
						{
							// On day 1 a crop must also finish growing within the time left that
							// day.
							if (null != mEventDetail && mEventDetail.mCurrentDay == CHEF_CHALLENGE_MIN_DAY) {
								if(item.Value.GetTotalGrowTime() <= GetRemainingGoalDurationForDayOne())
								{
									entityIdList.Add ((int)item.Value.GetEntityID());
									AddToSelectedCropGoalInfo(item.Value.GetEntityID());
								}
							}
							else 
							{
								entityIdList.Add ((int)item.Value.GetEntityID());
								AddToSelectedCropGoalInfo(item.Value.GetEntityID());
							}
						}
					}
				}
			}
			
			int numberOfCrops = SCRevChefChallengeConfigManager.Instance().GetNumberOfCropGoals(GetChefChallengeEventId());
			// Pass 1 found fewer crops than the goal count, so it is discarded and the fixed
			// window is tried. For example, a highest unlocked level of 40 uses 20 levels,
			// accepting 21–40.
			if(entityIdList.Count == 0 || entityIdList.Count < numberOfCrops)
			{
				entityIdList.Clear();
				int specifiedExistingUserLvl = maxLevelUnlockEntity - (CROP_SELECTION_PERIOD_1);

				if(maxLevelUnlockEntity <= (ADDITIONAL_SELECTION_LEVEL_PERIOD_1))
				{
					specifiedExistingUserLvl = maxLevelUnlockEntity - (CROP_SELECTION_PERIOD_2);
				}
				else if(maxLevelUnlockEntity <= (ADDITIONAL_SELECTION_LEVEL_PERIOD_2))
				{
					specifiedExistingUserLvl = maxLevelUnlockEntity - (CROP_SELECTION_PERIOD_3);
				}
				
				//re-check for conditions
				foreach(KeyValuePair<uint,SCGameEntity> item in entites)
				{
					if(null != item.Value && item.Value.GetEntitySubType() != (uint)SCFarmItemSubTypes.eSCFarmItemTypeSoil)
					{
						uint unLockingLevel = (uint)item.Value.GetUnlockLevel();
						if(unLockingLevel <= userLevel && unLockingLevel > specifiedExistingUserLvl && unLockingLevel <= maxLevelUnlockEntity)
						{
							if (null != mEventDetail && mEventDetail.mCurrentDay == CHEF_CHALLENGE_MIN_DAY) {
								if(item.Value.GetTotalGrowTime() <= GetRemainingGoalDurationForDayOne())
								{
									entityIdList.Add ((int)item.Value.GetEntityID());
									AddToSelectedCropGoalInfo(item.Value.GetEntityID());
								}
							}
							else
							{
								entityIdList.Add ((int)item.Value.GetEntityID());
								AddToSelectedCropGoalInfo(item.Value.GetEntityID());
							}
						}
					}
				}
			}
			
			// Pass 3 runs if nothing was found, or if day 1 is still short. Its day-1 grow-time
			// check applies on any day.
			if(entityIdList.Count == 0 || (entityIdList.Count < numberOfCrops && null != mEventDetail && mEventDetail.mCurrentDay == CHEF_CHALLENGE_MIN_DAY))
			{
				entityIdList.Clear();
				
				//re-check for conditions
				foreach(KeyValuePair<uint,SCGameEntity> item in entites)
				{
					if(null != item.Value && item.Value.GetEntitySubType() != (uint)SCFarmItemSubTypes.eSCFarmItemTypeSoil)
					{
						uint unLockingLevel = (uint)item.Value.GetUnlockLevel();
						if(unLockingLevel <= userLevel 
						   && item.Value.GetTotalGrowTime() <= GetRemainingGoalDurationForDayOne())
						{
							entityIdList.Add ((int)item.Value.GetEntityID());
							AddToSelectedCropGoalInfo(item.Value.GetEntityID());
						}
					}
				}
			}
			
			//to make sure the previous day goals are not repeated
			for(int j =0; j<mPreviousDayGoalItemList.Count; ++j)
			{
				if(entityIdList.Contains(mPreviousDayGoalItemList[j]))
				{
					entityIdList.Remove(mPreviousDayGoalItemList[j]);
				}
			}
			
			return entityIdList;
		}
		
		private List<int> GetAllRecipeList()
		{
			List<int> cookedOnceRecipes = SCGameStateManager.Instance.GetCookedOnceRecipes ();
			List<int> newRecipes = SCGameStateManager.Instance.GetNewRecipes ();
			List<int> recipeIdList = new List<int>();
			
			recipeIdList.AddRange (cookedOnceRecipes);
			recipeIdList.AddRange (newRecipes);
			
			return recipeIdList;
		}
		
		/// <summary>
		/// Up to four passes, each stricter list replaced by a looser one when it comes up short,
		/// and then the garden-restaurant filter and yesterday's exclusion are applied. Every pass
		/// skips recipes with a Christmas flag, recipes without a station, recipes whose first
		/// station has no placed object, and a second recipe for a station already used. The first
		/// three passes also skip recipes that use a crop chosen for today.
		/// </summary>
		private List<int> GetEligibleRecipeList()
		{
			List<int> recipeIdList = new List<int>();
			List<int> selectedStations = new List<int>();
			int mStationLevelUnlockEntity = 0;
			bool isNewItem = true;
			uint userLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			
			List<int> cookedOnceRecipes = SCGameStateManager.Instance.GetCookedOnceRecipes ();
			List<int> newRecipes = SCGameStateManager.Instance.GetNewRecipes ();
			List<int> overAllRecipes = new List<int>();
			
			overAllRecipes.AddRange (cookedOnceRecipes);
			overAllRecipes.AddRange (newRecipes);
			
			for(int i = 0; i < overAllRecipes.Count; i++)
			{
				SCGameEntity recipeObject = SCGameEntityManager.Instance.GetGameEntity((uint)overAllRecipes[i]);
				if (null != recipeObject)
				{
					List<SCAssociatedItemInfo> associatedItemInfos = recipeObject.GetAssociatedItems ();
					isNewItem = true;
					for(int j = 0; j<associatedItemInfos.Count; j++)
					{
						// Excludes recipes that use any crop just chosen as a crop goal, so the
						// crop and recipe goals stay unrelated.
						if(mSelectedCropGoalInfo.Contains((uint)associatedItemInfos[j].mItemID))
						{
							isNewItem = false;
							break;
						}

					}

					if(isNewItem && null != recipeObject && recipeObject.GetStations().Count > 0)
					{
						// Only one recipe per station is taken, so recipe goals never compete for
						// the same station.
						if(selectedStations.Count == 0
						   || !selectedStations.Contains(recipeObject.GetStations()[0]))
						{
							bool isChristmasRecipe = SCGameStateManager.Instance.IsChristmasRecipe(overAllRecipes[i]);
							if(!isChristmasRecipe){
								bool mStationStatus = true;
								if(recipeObject.GetStations().Count > 0)
								{
									int mRecipeStation = recipeObject.GetStations()[0];
									// A null object list leaves the station counted as available.
									// Only an empty list excludes the recipe.
									List<SCGameObject> mObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)mRecipeStation);
									if(null != mObjectList)
									{
										if(mObjectList.Count == 0)
										{
											mStationStatus = false;
										}
									}
								}
								if(mStationStatus)
								{
									// The highest unlock level seen among recipes with a placed
									// station anchors the pass-2 window.
									uint unLockingLevel = (uint)recipeObject.GetUnlockLevel();
									if(unLockingLevel > mStationLevelUnlockEntity)
									{
										mStationLevelUnlockEntity = (int)unLockingLevel;
									}
									
									if(unLockingLevel > (userLevel - SCRevChefChallengeConfigManager.Instance().GetItemSelectionOffset(GetChefChallengeEventId()))
									   && unLockingLevel <= userLevel)
									{
										// Only when less than half of day 1 remains must the cook
										// time fit in that remainder.
										if (mEventDetail != null && mEventDetail.mCurrentDay == CHEF_CHALLENGE_MIN_DAY
										    && GetRemainingGoalDurationForDayOne() < GetChefChallengeGoalDuration()/2) {
											if(recipeObject.GetTotalCookTime() <= GetRemainingGoalDurationForDayOne())
											{
												recipeIdList.Add ((int)recipeObject.GetEntityID());
												selectedStations.Add (recipeObject.GetStations()[0]);
											}
										}
										else
										{
											recipeIdList.Add ((int)recipeObject.GetEntityID());
											selectedStations.Add (recipeObject.GetStations()[0]);
										}
									}
								}
							}
						}
					}
				}
			}
			
			int numberOfRecipe = SCRevChefChallengeConfigManager.Instance().GetNumberOfRecipeGoals(GetChefChallengeEventId());

			// Pass 2 uses the fixed window below the highest unlock level found in pass 1. For
			// example, a highest level of 20 accepts 11–20.
			if(recipeIdList.Count == 0 || recipeIdList.Count < numberOfRecipe)
			{
				recipeIdList.Clear();
				selectedStations.Clear();
				
				int specifiedExistingUserLvl = mStationLevelUnlockEntity - (RECIPE_SELECTION_PERIOD_1);
				
				if(mStationLevelUnlockEntity <= (ADDITIONAL_SELECTION_LEVEL_PERIOD_1))
				{
					specifiedExistingUserLvl = mStationLevelUnlockEntity - (RECIPE_SELECTION_PERIOD_2);
				}
				else if(mStationLevelUnlockEntity <= (ADDITIONAL_SELECTION_LEVEL_PERIOD_2))
				{
					specifiedExistingUserLvl = mStationLevelUnlockEntity - (RECIPE_SELECTION_PERIOD_3);
				}
				
				//re-check for conditions
				for(int i=0; i<overAllRecipes.Count; i++)
				{
					SCGameEntity recipeObject = SCGameEntityManager.Instance.GetGameEntity((uint)overAllRecipes[i]);
					if (null != recipeObject)
					{
						List<SCAssociatedItemInfo> associatedItemInfos = recipeObject.GetAssociatedItems ();
						isNewItem = true;
						for(int j = 0; j<associatedItemInfos.Count; j++)
						{
							if(mSelectedCropGoalInfo.Contains((uint)associatedItemInfos[j].mItemID))
							{
								isNewItem = false;
								break;
							}
						}
						
						if(isNewItem && null != recipeObject && recipeObject.GetStations().Count > 0)
						{
							if(selectedStations.Count == 0 
							   || !selectedStations.Contains(recipeObject.GetStations()[0]))
							{
								bool isChristmasRecipe = SCGameStateManager.Instance.IsChristmasRecipe(overAllRecipes[i]);
								if(!isChristmasRecipe){
									bool mStationStatus = true;
									if(recipeObject.GetStations().Count > 0)
									{
										int mRecipeStation = recipeObject.GetStations()[0];
										List<SCGameObject> mObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)mRecipeStation);
										if(null != mObjectList)
										{
											if(mObjectList.Count == 0)
											{
												mStationStatus = false;
											}
										}
									}
									if(mStationStatus)
									{
										uint unLockingLevel = (uint)recipeObject.GetUnlockLevel();
										if(unLockingLevel > specifiedExistingUserLvl
										   && unLockingLevel <= mStationLevelUnlockEntity)
										{
											if (mEventDetail != null && mEventDetail.mCurrentDay == CHEF_CHALLENGE_MIN_DAY
											    && GetRemainingGoalDurationForDayOne() < GetChefChallengeGoalDuration()/2) {
												if(recipeObject.GetTotalCookTime() <= GetRemainingGoalDurationForDayOne())
												{
													recipeIdList.Add ((int)recipeObject.GetEntityID());
													selectedStations.Add (recipeObject.GetStations()[0]);
												}
											}
											else
											{
												recipeIdList.Add ((int)recipeObject.GetEntityID());
												selectedStations.Add (recipeObject.GetStations()[0]);
											}
										}
									}
								}
							}
						}
					}
				}
			}
			
			// Pass 3 accepts only recipes that fit the day-1 remainder, and only while less than
			// half of day 1 remains. Otherwise it finds nothing.
			if(recipeIdList.Count == 0 || (recipeIdList.Count < numberOfRecipe 
			                               && null != mEventDetail && mEventDetail.mCurrentDay == CHEF_CHALLENGE_MIN_DAY))
			{
				recipeIdList.Clear();
				selectedStations.Clear();
				
				//re-check for conditions
				for(int i=0; i<overAllRecipes.Count; i++)
				{
					SCGameEntity recipeObject = SCGameEntityManager.Instance.GetGameEntity((uint)overAllRecipes[i]);
					if (null != recipeObject)
					{
						List<SCAssociatedItemInfo> associatedItemInfos = recipeObject.GetAssociatedItems ();
						isNewItem = true;
						for(int j = 0; j<associatedItemInfos.Count; j++)
						{
							if(mSelectedCropGoalInfo.Contains((uint)associatedItemInfos[j].mItemID))
							{
								isNewItem = false;
								break;
							}
						}
						
						if(isNewItem && null != recipeObject && recipeObject.GetStations().Count > 0)
						{
							if(selectedStations.Count == 0 
							   || !selectedStations.Contains(recipeObject.GetStations()[0]))
							{
								bool isChristmasRecipe = SCGameStateManager.Instance.IsChristmasRecipe(overAllRecipes[i]);
								if(!isChristmasRecipe){
									bool mStationStatus = true;
									if(recipeObject.GetStations().Count > 0)
									{
										int mRecipeStation = recipeObject.GetStations()[0];
										List<SCGameObject> mObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)mRecipeStation);
										if(null != mObjectList)
										{
											if(mObjectList.Count == 0)
											{
												mStationStatus = false;
											}
										}
									}
									if(mStationStatus && GetRemainingGoalDurationForDayOne() < GetChefChallengeGoalDuration()/2
									   && recipeObject.GetUnlockLevel() <= userLevel
									   && recipeObject.GetTotalCookTime() <= GetRemainingGoalDurationForDayOne())
									{
										recipeIdList.Add ((int)recipeObject.GetEntityID());
										selectedStations.Add (recipeObject.GetStations()[0]);
									}
								}
							}
						}
					}
				}
			}

			// Pass 4 drops the associated-crop filter but keeps every other condition of pass 3.
			if(recipeIdList.Count == 0 || (recipeIdList.Count < numberOfRecipe 
			                               && null != mEventDetail && mEventDetail.mCurrentDay == CHEF_CHALLENGE_MIN_DAY))
			{
				recipeIdList.Clear();
				selectedStations.Clear();
				
				//re-check for conditions without the associated crop filter
				for(int i=0; i<overAllRecipes.Count; i++)
				{
					SCGameEntity recipeObject = SCGameEntityManager.Instance.GetGameEntity((uint)overAllRecipes[i]);
					if(null != recipeObject && recipeObject.GetStations().Count > 0)
					{
						if(selectedStations.Count == 0 
						   || !selectedStations.Contains(recipeObject.GetStations()[0]))
						{
							bool isChristmasRecipe = SCGameStateManager.Instance.IsChristmasRecipe(overAllRecipes[i]);
							if(!isChristmasRecipe){
								bool mStationStatus = true;
								if(recipeObject.GetStations().Count > 0)
								{
									int mRecipeStation = recipeObject.GetStations()[0];
									List<SCGameObject> mObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)mRecipeStation);
									if(null != mObjectList)
									{
										if(mObjectList.Count == 0)
										{
											mStationStatus = false;
										}
									}
								}
								if(mStationStatus && GetRemainingGoalDurationForDayOne() < GetChefChallengeGoalDuration()/2
								   && recipeObject.GetUnlockLevel() <= userLevel
								   && recipeObject.GetTotalCookTime() <= GetRemainingGoalDurationForDayOne())
								{
									recipeIdList.Add ((int)recipeObject.GetEntityID());
									selectedStations.Add (recipeObject.GetStations()[0]);
								}
							}
						}
					}
				}
			}
			
			List<int> refreshedRecipeList = new List<int> ();
			// Recipes that fail the garden-restaurant check are removed before yesterday's goals
			// are excluded.
			List<int> garRecipeRefreshedList = CheckAndUpdateGardenRestaurantRecipes(recipeIdList);
			refreshedRecipeList.AddRange(garRecipeRefreshedList);
			
			//to make sure the previous day goals are not repeated
			for(int m =0; m<mPreviousDayGoalItemList.Count; ++m)
			{
				if(refreshedRecipeList.Contains(mPreviousDayGoalItemList[m]))
				{
					refreshedRecipeList.Remove(mPreviousDayGoalItemList[m]);
				}
			}
			return refreshedRecipeList;
		}

		/// <summary>
		/// Display list for the config's current event rather than the stored one. It has two
		/// passes, no day-1 time check, no previous-day exclusion and no recording into
		/// mSelectedCropGoalInfo.
		/// </summary>
		public List<int> GetEventCropList()
		{
			List<int> entityIdList = new List<int>();
			int maxLevelUnlockEntity = 0;
			uint userLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			
			Dictionary<uint,SCGameEntity> entites = SCGameEntityManager.Instance.GetGameEntities(SCGameEntityTypes.eSCGameEntityTypeFarmItems);
			
			foreach(KeyValuePair<uint,SCGameEntity> item in entites)
			{
				if(null != item.Value && item.Value.GetEntitySubType() != (uint)SCFarmItemSubTypes.eSCFarmItemTypeSoil)
				{
					uint unLockingLevel = (uint)item.Value.GetUnlockLevel();
					if(unLockingLevel <= userLevel)
					{
						if(unLockingLevel > maxLevelUnlockEntity)
						{
							maxLevelUnlockEntity = (int)unLockingLevel;
						}
						
						if(unLockingLevel > (userLevel - SCRevChefChallengeConfigManager.Instance().GetItemSelectionOffset(SCRevChefChallengeConfigManager.Instance().GetCurrentEventId())))
						{
							entityIdList.Add ((int)item.Value.GetEntityID());
						}
					}
				}
			}
			
			// The window fallback runs only when the offset pass finds nothing at all.
			if(entityIdList.Count == 0)
			{
				entityIdList.Clear();
				int specifiedExistingUserLvl = maxLevelUnlockEntity - (CROP_SELECTION_PERIOD_1);
				
				if(maxLevelUnlockEntity <= (ADDITIONAL_SELECTION_LEVEL_PERIOD_1))
				{
					specifiedExistingUserLvl = maxLevelUnlockEntity - (CROP_SELECTION_PERIOD_2);
				}
				else if(maxLevelUnlockEntity <= (ADDITIONAL_SELECTION_LEVEL_PERIOD_2))
				{
					specifiedExistingUserLvl = maxLevelUnlockEntity - (CROP_SELECTION_PERIOD_3);
				}
				
				//re-check for conditions
				foreach(KeyValuePair<uint,SCGameEntity> item in entites)
				{
					if(null != item.Value && item.Value.GetEntitySubType() != (uint)SCFarmItemSubTypes.eSCFarmItemTypeSoil)
					{
						uint unLockingLevel = (uint)item.Value.GetUnlockLevel();
						if(unLockingLevel <= userLevel && unLockingLevel > specifiedExistingUserLvl && unLockingLevel <= maxLevelUnlockEntity)
						{
							entityIdList.Add ((int)item.Value.GetEntityID());
						}
					}
				}
			}
			
			return entityIdList;
		}
		
		/// <summary>
		/// Display list of recipes without duplicates. It has no crop or one-per-station filter,
		/// its window fallback runs only when the first pass is empty, and it passes through the
		/// garden-restaurant filter.
		/// </summary>
		public List<int> GetEventRecipeList()
		{
			List<int> recipeIdList = new List<int>();
			int maxLevelUnlockEntity = 0;
			uint userLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			
			List<int> cookedOnceRecipes = SCGameStateManager.Instance.GetCookedOnceRecipes ();
			List<int> newRecipes = SCGameStateManager.Instance.GetNewRecipes ();
			List<int> overAllRecipes = new List<int>();
			
			overAllRecipes.AddRange (cookedOnceRecipes);
			overAllRecipes.AddRange (newRecipes);
			
			
			for(int i=0; i<overAllRecipes.Count; i++)
			{
				SCGameEntity recipeObject = SCGameEntityManager.Instance.GetGameEntity((uint)overAllRecipes[i]);
				if (null != recipeObject && null != recipeObject)
				{
					bool isChristmasRecipe = SCGameStateManager.Instance.IsChristmasRecipe(overAllRecipes[i]);
					if(!isChristmasRecipe){
						
						bool mStationStatus = true;
						if(recipeObject.GetStations().Count > 0)
						{
							int mRecipeStation = recipeObject.GetStations()[0];
							List<SCGameObject> mObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)mRecipeStation);
							if(null != mObjectList)
							{
								if(mObjectList.Count == 0)
								{
									mStationStatus = false;
								}
							}
						}
						if(mStationStatus)
						{
							uint unLockingLevel = (uint)recipeObject.GetUnlockLevel();
							if(unLockingLevel > maxLevelUnlockEntity)
							{
								maxLevelUnlockEntity = (int)unLockingLevel;
							}
							
							if(unLockingLevel > (userLevel - SCRevChefChallengeConfigManager.Instance().GetItemSelectionOffset(SCRevChefChallengeConfigManager.Instance().GetCurrentEventId())) 
							   && unLockingLevel <= userLevel && !recipeIdList.Contains((int)recipeObject.GetEntityID()))
							{
								recipeIdList.Add ((int)recipeObject.GetEntityID());
							}
						}

					}
				}
			}
			
			if(recipeIdList.Count == 0)
			{
				recipeIdList.Clear();
				
				int specifiedExistingUserLvl = maxLevelUnlockEntity - (RECIPE_SELECTION_PERIOD_1);
				
				if(maxLevelUnlockEntity <= (ADDITIONAL_SELECTION_LEVEL_PERIOD_1))
				{
					specifiedExistingUserLvl = maxLevelUnlockEntity - (RECIPE_SELECTION_PERIOD_2);
				}
				else if(maxLevelUnlockEntity <= (ADDITIONAL_SELECTION_LEVEL_PERIOD_2))
				{
					specifiedExistingUserLvl = maxLevelUnlockEntity - (RECIPE_SELECTION_PERIOD_3);
				}
				
				//re-check for conditions
				for(int i=0; i<overAllRecipes.Count; i++)
				{
					SCGameEntity recipeObject = SCGameEntityManager.Instance.GetGameEntity((uint)overAllRecipes[i]);
					if (null != recipeObject && null != recipeObject)
					{
						bool isChristmasRecipe = SCGameStateManager.Instance.IsChristmasRecipe(overAllRecipes[i]);
						if(!isChristmasRecipe){
							
							bool mStationStatus = true;
							if(recipeObject.GetStations().Count > 0)
							{
								int mRecipeStation = recipeObject.GetStations()[0];
								List<SCGameObject> mObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)mRecipeStation);
								if(null != mObjectList)
								{
									if(mObjectList.Count == 0)
									{
										mStationStatus = false;
									}
								}
							}
							if(mStationStatus)
							{
								uint unLockingLevel = (uint)recipeObject.GetUnlockLevel();
								if(unLockingLevel > specifiedExistingUserLvl && unLockingLevel <= maxLevelUnlockEntity
								   && !recipeIdList.Contains((int)recipeObject.GetEntityID()))
								{
									recipeIdList.Add ((int)recipeObject.GetEntityID());						
								}
							}
						}
					}
				}
			}
			
			List<int> refreshedRecipeList = new List<int> ();
			List<int> garRecipeRefreshedList = CheckAndUpdateGardenRestaurantRecipes(recipeIdList);
			refreshedRecipeList.AddRange(garRecipeRefreshedList);
			return refreshedRecipeList;
		}

		/// <summary>
		/// Keeps every recipe except those whose entity is in the cooked harvest state and whose
		/// garden-restaurant condition fails. The stored construction level minus one must be above
		/// 0 to count as built. For example, a stored 11 gives 10, so a recipe unlocked at 5 needs
		/// player level 15. Every id must resolve to an entity, and the input list is left
		/// unchanged.
		/// </summary>
		List<int> CheckAndUpdateGardenRestaurantRecipes(List<int> inRewardList)
		{
			
			int userLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			int gardenRestaurantContructedLevel = SCGameStateManager.Instance.GetGardenRestaurantContructedLevel()-1;
			
			//check if garden restaurant constructed 
			bool isConstucted = false;
			if(gardenRestaurantContructedLevel > 0)
			{
				isConstucted = true;
			}
			
			//looping all reward entity list
			List<int> refreshList = new List<int>();
			refreshList.AddRange(inRewardList);
			
			List<int> repetitiveList = new List<int>();
			
			for (int i = 0; i < inRewardList.Count; i++) {
				SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)inRewardList[i]);
				
				// Only cooked recipes are subject to the garden-restaurant rule. Others always
				// pass.
				bool isCookedRecipe = gameEntity.GetHarvestState() == (int)SCHarvestState.eSCHarvestStateCooked;
				
				//if in entity list -  already present as cooked recipe.
				if(isCookedRecipe)
				{
					//if garden restaurant not constructed
					//OR
					//user must be in (garden construction level + recipe level) to allow this recipe
					if(!isConstucted || (userLevel < gardenRestaurantContructedLevel + gameEntity.GetUnlockLevel()))
					{
						//remove this recipe and put a new one instead				
						repetitiveList.Add(inRewardList[i]);				
					}
				}
			}
			
			for(int j=0; j<repetitiveList.Count; ++j)
			{
				if(refreshList.Contains(repetitiveList[j]))
				{
					refreshList.Remove(repetitiveList[j]);
				}
			}
			
			return refreshList;
		}
		
		/// <summary>
		/// XP for a goal: crops give their XP gain times the count. Recipes give count × total
		/// build time ÷ the event's division factor, using integer division; for example, 3 × 600 ÷
		/// 100 = 18. Expects mEventDetail to be set.
		/// </summary>
		public int CalculateXpValueForEventWithIndexAndCount(int inIndex, int inCount)
		{
			int totalXpValForGoal = 0;
			int goalDivFactor = SCRevChefChallengeConfigManager.Instance().GetDailyGoalRewardDivisionFactor(mEventDetail.mEventId);
			
			int goalId = GetChefChallengeGoalIdAtIndex(inIndex);
			int goalType = GetChefChallengeGoalTypeAtIndex(inIndex);
			
			SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)goalId);
			
			if (null != gameEntity) 
			{
				if(goalType == GOAL_ITEM_TYPE_CROP)
				{
					//get crop xp value
					int cropXpVal = gameEntity.GetXPGain();
					totalXpValForGoal = cropXpVal*inCount;		
				}
				else
				{
					//get build time
					int buildTime = gameEntity.GetTotalBuildTime();
					totalXpValForGoal = inCount*buildTime/goalDivFactor;
				}
			}
			return totalXpValForGoal;
		}
		
		/// <summary>
		/// True only when the current day has at least one goal and all of them are completed. An
		/// empty goal list returns false, and the list must not be null.
		/// </summary>
		public bool CheckAllGoalsCompleted()
		{
			bool status = false;
			
			if(null != mEventDetail && mEventDetail.mDayInfoMap.ContainsKey(mEventDetail.mCurrentDay))
			{
				
				List<SCChefChallengeDailyGoalItemInfo> goalList = mEventDetail.mDayInfoMap[mEventDetail.mCurrentDay].mDailyGoalItemInfoList;
				
				for (int i = 0; i < goalList.Count; ++i)
				{
					if(!goalList[i].mCompleted)
					{
						status = false;
						break;
					}
					else
					{
						status = true;
					}
				}
			}
			return status;
		}

		/// <summary>
		/// Saves right after marking completion, so a crash cannot lose the finished day. Under
		/// speedup, days are short, so the rollover check runs immediately.
		/// </summary>
		public void SetDayGoalComplete(){
			SetChefChallengeGoalStatusForDay(mEventDetail.mCurrentDay, GOAL_STATUS_COMPLETED);
			SCUserStateManager.Instance.SaveUserStateForPlayer(true, true);			
			//Check for new goal in speedup mode
			if (SCGameVariablesConfigManager.Instance().HasChefChallengeSpeedupEnabled()) {
				CheckForNewDay();
			}
		}
		
		/// <summary>
		/// Sends every friend id with the event id. The reply fills mFbFriendsProgress through
		/// ChefChallengeEventRequestDidComplete.
		/// </summary>
		public void GetFBFriendsChefChallengeProgress()
		{
			if(CFacebookHandler.SharedManager().IsSessionOpen())
			{				
				Dictionary<string,object> mRequestDict = new Dictionary<string,object>();
				
				List<System.Object> friendIdList = new List<System.Object>();
				
				List<string> fbFriendsList = SCFriendInfoManager.Instance.GetAllFBFriendIdList();
				int friendsCount = fbFriendsList.Count;
				
				for (int i = 0; i < friendsCount; ++i)
				{
					friendIdList.Add(fbFriendsList[i]);
				}
				
				mRequestDict.Add("friends", friendIdList);
				mRequestDict.Add("event_id",GetChefChallengeEventId());
				SCNetworkInterface.Instance().PostRequest(mRequestDict,SC_MESSAGE_TYPE.SCM_EVENT_CAL_FB_FRD_PROG, this
				                                          ,new SCNetworkInterface.NetworkActionHandler(ChefChallengeEventRequestDidStart)
				                                          ,new SCNetworkInterface.NetworkActionHandler(ChefChallengeEventRequestDidComplete)
				                                          ,new SCNetworkInterface.NetworkActionHandler(ChefChallengeEventRequestDidFail),true);
			}
		}
		
		/// <summary>
		/// Reports the player's current day. It is sent only while an event exists and a session is
		/// open.
		/// </summary>
		public void SetChefChallengeUserProgress()
		{			
			if( null != mEventDetail && CFacebookHandler.SharedManager().IsSessionOpen())
			{
				Dictionary<string,object> mRequestDict = new Dictionary<string,object>();
				
				string fbId = SCUserDetailsManager.Instance.GetFaceBookInfoOfUser().mFaceBookID;
				mRequestDict.Add("fbid",fbId);
								
				mRequestDict.Add("day",mEventDetail.mCurrentDay);
				mRequestDict.Add("event_id",GetChefChallengeEventId());
				SCNetworkInterface.Instance().PostRequest(mRequestDict,SC_MESSAGE_TYPE.SCM_EVENT_CAL_USER_PROG, this
				                                          ,new SCNetworkInterface.NetworkActionHandler(ChefChallengeEventRequestDidStart)
				                                          ,new SCNetworkInterface.NetworkActionHandler(ChefChallengeEventRequestDidComplete)
				                                          ,new SCNetworkInterface.NetworkActionHandler(ChefChallengeEventRequestDidFail),true);
			}
		}
		
		public void SendChefChallengeCompletionGiftToFriends()
		{
			Dictionary<string,object> mRequestDict = new Dictionary<string,object>();
			
			string fbId = SCUserDetailsManager.Instance.GetFaceBookInfoOfUser().mFaceBookID;
			mRequestDict.Add("fbid",fbId);
			
			SCNetworkInterface.Instance().PostRequest(mRequestDict,SC_MESSAGE_TYPE.SCM_EVENT_CAL_COMP_GIFT, this
			                                          ,new SCNetworkInterface.NetworkActionHandler(ChefChallengeEventRequestDidStart)
			                                          ,new SCNetworkInterface.NetworkActionHandler(ChefChallengeEventRequestDidComplete)
			                                          ,new SCNetworkInterface.NetworkActionHandler(ChefChallengeEventRequestDidFail),true);
		}

		public void ChefChallengeEventRequestDidStart(object inObject)
		{
		}
		
		/// <summary>
		/// Expects a dictionary response and acts only when both "message_data" and "message_type"
		/// are present. Only status 301 counts as success. Only the friends-progress reply carries
		/// data, and each entry overwrites any earlier day for the same friend.
		/// </summary>
		public void ChefChallengeEventRequestDidComplete(object inObject)
		{
			Dictionary<string,object> response = inObject as Dictionary<string,object>; 
			
			if(response.ContainsKey("message_data"))
			{
				int messageType = 0; //type of request
				
				if(response.ContainsKey("message_type"))
				{
					messageType = System.Convert.ToInt32(response["message_type"]);
					
					Dictionary<string,object> mResponse = response["message_data"] as Dictionary<string,object>;
					
					if(mResponse.ContainsKey("status"))
					{
						int status = 0; 
						status = System.Convert.ToInt32(mResponse["status"]);
						
						if(status == 301)
						{
							switch (messageType) 
							{
							case MSG_TYPE_FB_FRIENDS_PROGRESS:
								if(mResponse.ContainsKey("progress"))
								{
									List<object> friendsInfoList = mResponse["progress"] as List<object>;
									
									for (int i = 0; i < friendsInfoList.Count; ++i)
									{
										Dictionary<string,object> friendData = friendsInfoList[i] as Dictionary<string,object>;

										string fbId = string.Empty;
										int dayNumber = 0;

										if(friendData.ContainsKey("fbid"))
										{
											fbId = friendData["fbid"] as string;
										}

										if(friendData.ContainsKey("day"))
										{
											dayNumber =  System.Convert.ToInt32(friendData["day"]);
										}
										mFbFriendsProgress[fbId] = dayNumber;
									}
								}
								break;
							case MSG_TYPE_SET_USER_PROGRESS:
								
								break;
							case MSG_TYPE_SEND_COMPLETION_GIFT:
								
								break;
							default:
								break;
							}
							DebugLog.Log("Successful");
						}
						else
						{
							DebugLog.Log("Failed");
						}				
					}			
				}
			}
		}
		
		public void ChefChallengeEventRequestDidFail(object inObject)
		{
		}
		
		/// <summary>
		/// Takes the reward's event id when reward info exists, otherwise the state's id, and asks
		/// the config for the final type. Unlisted types keep "xp_booster". Unlike
		/// GetRewardItemName, the config is also queried when the id is 0.
		/// </summary>
		public string GetRewardSkinName()
		{
			string skinName = "xp_booster";
			int eventId = 0;
			
			if (null != mEventRewardInfo) {
				eventId = mEventRewardInfo.mEventId;
			}
			else if(null != mEventStateInfo)
			{
				eventId = mEventStateInfo.mEventId;
			}
			
			switch (SCRevChefChallengeConfigManager.Instance().GetFinalRewardType(eventId, IsUsingSecondaryReward())) {
			case (int)SCChefChallengeFinalRewardType.eRewardTypePIL:
				skinName = "vip_luxury";
				break;
			case (int)SCChefChallengeFinalRewardType.eRewardTypeAcademyPerDisc:
				skinName = "academy_tag";
				break;
			case (int)SCChefChallengeFinalRewardType.eRewardTypeFreeAcademyUpgrades:
				skinName = "academy_medal";
				break;
			case (int)SCChefChallengeFinalRewardType.eRewardTypeXPRewards:
				skinName = "xp";
				break;
			case (int)SCChefChallengeFinalRewardType.eRewardTypeGoodieRewards:
				skinName = "goodies";
				break;
			case (int)SCChefChallengeFinalRewardType.eRewardTypeBoosterPerXP:
				skinName = "xp_booster";
				break;
			case (int)SCChefChallengeFinalRewardType.eRewardTypeBoosterPerCoin:
				skinName = "coin_booster";
				break;
			case (int)SCChefChallengeFinalRewardType.eRewardTypeBoosterFasterCooking:
				skinName = "cook_booster";
				break;
			case (int)SCChefChallengeFinalRewardType.eRewardTypeBoosterFasterGoodies:
				skinName = "goodies_booster";
				break;
			case (int)SCChefChallengeFinalRewardType.eRewardTypeFreeRecipeOrCrop:
				skinName = "free_recipe";
				break;
			case (int)SCChefChallengeFinalRewardType.eRewardTypeFreeSkipOrSpeedup:
				skinName = "cook_speed";
				break;
			case (int)SCChefChallengeFinalRewardType.eRewardTypeWorkshopPerDisc:
				skinName = "workshop_tag";
				break;
			case (int)SCChefChallengeFinalRewardType.eRewardTypeFreeWorkshopUpgrades:
				skinName = "workshop_medal";
				break;
			}
			
			return skinName;
		}
		
		/// <summary>
		/// The returned name doubles as an image file name, and the banner methods build
		/// "…/chef_challenge/&lt;name&gt;.png" from it. With no positive event id it stays
		/// "reward_xp".
		/// </summary>
		public string GetRewardItemName()
		{
			string itemName = "reward_xp";
			int eventId = 0;
			if (null != mEventRewardInfo) {
				eventId = mEventRewardInfo.mEventId;
			}
			else if(null != mEventStateInfo)
			{
				eventId = mEventStateInfo.mEventId;
			}
			if (eventId > 0) {
				switch (SCRevChefChallengeConfigManager.Instance().GetFinalRewardType(eventId, IsUsingSecondaryReward())) {
				case (int)SCChefChallengeFinalRewardType.eRewardTypePIL:
					itemName = "reward_vip_luxury";
					break;
				case (int)SCChefChallengeFinalRewardType.eRewardTypeAcademyPerDisc:
					itemName = "reward_academy_01";
					break;
				case (int)SCChefChallengeFinalRewardType.eRewardTypeFreeAcademyUpgrades:
					itemName = "reward_academy_02";
					break;
				case (int)SCChefChallengeFinalRewardType.eRewardTypeXPRewards:
					itemName = "reward_xp";
					break;
				case (int)SCChefChallengeFinalRewardType.eRewardTypeGoodieRewards:
					itemName = "reward_goodies";
					break;
				case (int)SCChefChallengeFinalRewardType.eRewardTypeBoosterPerXP:
					itemName = "reward_xp_booster";
					break;
				case (int)SCChefChallengeFinalRewardType.eRewardTypeBoosterPerCoin:
					itemName = "reward_coin_booster";
					break;
				case (int)SCChefChallengeFinalRewardType.eRewardTypeBoosterFasterCooking:
					itemName = "reward_cook_booster";
					break;
				case (int)SCChefChallengeFinalRewardType.eRewardTypeBoosterFasterGoodies:
					itemName = "reward_goodies_booster";
					break;
				case (int)SCChefChallengeFinalRewardType.eRewardTypeFreeRecipeOrCrop:
					itemName = "reward_recipe";
					break;
				case (int)SCChefChallengeFinalRewardType.eRewardTypeFreeSkipOrSpeedup:
					itemName = "reward_cook_speed";
					break;
				case (int)SCChefChallengeFinalRewardType.eRewardTypeWorkshopPerDisc:
					itemName = "reward_workshop_01";
					break;
				case (int)SCChefChallengeFinalRewardType.eRewardTypeFreeWorkshopUpgrades:
					itemName = "reward_workshop_02";
					break;
				}
			}
			
			return itemName;
		}

		public void IncrementKeyCountWhenByPassed(int incrementCount){
			if(null!=mEventDetail) {
				mEventDetail.mCollectedKeyCount += incrementCount;
			}
		}
		
		/// <summary>
		/// Opens the dialog for the reward state. Reward info that is null, or in any other state,
		/// shows nothing.
		/// </summary>
		public void CheckAndShowRewardScene()
		{
			if ( null != mEventRewardInfo ) {
				switch (mEventRewardInfo.mRewardState) {
				case SCChefChallengeRewardState.eStateReloading:
					UserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene;
					if (userInterfaceScene != null) {
						userInterfaceScene.ShowRevChefChallengeRewardReloadingDialog();
					}
					break;
				case SCChefChallengeRewardState.eStateEnabledToCredit:
					UserInterfaceScene userInterfaceScene2 = SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene;
					if (userInterfaceScene2 != null) {
						userInterfaceScene2.ShowRevChefChallengeRewardClaimConfirmationDialog();
					}
					break;
				case SCChefChallengeRewardState.eStateCrediting:
					UserInterfaceScene userInterfaceScene3 = SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene;
					if (userInterfaceScene3 != null) {
						userInterfaceScene3.ShowRevChefChallengeRewardStatusDialog();
					}
					break;
				default:
					break;
				}
			}
		}

		/// <summary>
		/// Captures the day number before SetDayGoalComplete, which under speedup can advance the
		/// day, so the dialog names the day just finished. The key is counted before the analytics
		/// call, which compares the key total against the event length. A repeated check through
		/// CheckForNewDay does not credit again, because the day's status is no longer ACTIVE.
		/// </summary>
		public void CheckForGoalCompletionAndCollectKey()
		{
			bool status = CheckAllGoalsCompleted();
			if(status)
			{
				
				int dayNo = SCRevChefChallengeEventManager.Instance().GetChefChallengeCurrentDayNumber();
				
				SCRevChefChallengeEventManager.Instance().IncreamentCollectedKeyCount();
				SCRevChefChallengeEventManager.Instance().SetDayGoalComplete();
				SCRevChefChallengeEventManager.Instance().SendChefChallengeApsalarEvents(ChefChallengeApsalarEventType.eDailyGoalsCompleted);
				
				UserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene;
				userInterfaceScene.ShowRevChefChallengeGoalCompletedSceneWithDay(dayNo);
			}

		}

		/// <summary>
		/// Once the game time passes the configured start (converted to local time), the transition
		/// pass runs again and leaves coming soon.
		/// </summary>
		public void UpdatePreviewPeriod()
		{
			double currTime = SCGameTimeManager.Instance().GetCurrentTime();
			int eventId = SCRevChefChallengeConfigManager.Instance().GetCurrentEventId();
			double eventStartTime = SCRevChefChallengeConfigManager.Instance().GetEventEntryStartDate(eventId);
			double eventLeftTime = SCUtilities.GetLocalTime(eventStartTime);
			
			if ((currTime > eventLeftTime)) {
				CheckForRevChefChallengeEvent();
			}
		}
		
		
		/// <summary>
		/// Timer for the running day, measured from the aligned day start. When it runs out with
		/// the collection dialog open over the goal scene, only that dialog is closed on this call.
		/// Otherwise the challenge scenes are closed and the transition pass performs the day
		/// rollover.
		/// </summary>
		public void UpdateChefChallengeEvent()
		{
			if(GetChefChallengeEventId() > 0)
			{
				double startTime = GetChefChallengeGoalStartTimeForDay(GetChefChallengeCurrentDayNumber());
				double currTime = SCGameTimeManager.Instance().GetCurrentTime();
				int goalDurationInSecs = GetChefChallengeGoalDuration();
				double remainingTime = goalDurationInSecs - SCUtilities.GetTimeDifferenceInSeconds(currTime, startTime);
				
				if(remainingTime < EVENT_ZERO_TIME_IN_SECONDS)
				{
					EntityCollectionDialog entityDialog = SceneHandler.Instance().GetDialogScene<EntityCollectionDialog>(ENTITY_COLLECTION_SCENE_ID);
					RevChefChallengeGoalScene goalDialog = SceneHandler.Instance().GetDialogScene<RevChefChallengeGoalScene>(REV_CHEF_CHALLENGE_GOAL_SCENE_ID);

					if(entityDialog != null && entityDialog.gameObject.activeSelf && goalDialog != null && goalDialog.gameObject.activeSelf)
					{
						entityDialog.CloseDialog();
					}
					else
					{
						UserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene;
						if(null != userInterfaceScene)
						{
							userInterfaceScene.CloseAllRevChefChallengeMainScenes();
							userInterfaceScene.CloseAllChefChallengeGoalCompletedScene();
							
							CheckForRevChefChallengeEvent();
						}
					}
					remainingTime = EVENT_ZERO_TIME_IN_SECONDS;
				}
			}
		}

		/// <summary>
		/// While reward unlocking, shows the failure scene once the extended claim window has
		/// passed.
		/// </summary>
		public void UpdateChefChallengeUnlockReward()
		{
			if(!CheckCanCollectReward())
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene.ShowRevChefChallengeFailureScene();
			}
		}
		
		/// <summary>
		/// Advances the reward for its type. Timed types end crediting after a duration, counted
		/// types rely on AddToRewardCreditedCount, and instant types only wait out reloading.
		/// </summary>
		public void UpdateChefChallengeReward()
		{
			if(null != mEventRewardInfo)
			{
				switch (mEventRewardInfo.mRewardType) {
				case (int)SCChefChallengeFinalRewardType.eRewardTypePIL: 
					CheckAndUpdatePILReward();
					break;
				case (int)SCChefChallengeFinalRewardType.eRewardTypeAcademyPerDisc: 
					CheckAndUpdateAcademyPerDiscountReward();
					break;
				case (int)SCChefChallengeFinalRewardType.eRewardTypeFreeAcademyUpgrades: 
					CheckAndUpdateFreeAcademyUpgradeReward();
					break;
				case (int)SCChefChallengeFinalRewardType.eRewardTypeXPRewards: 
					CheckAndUpdateXPReward();
					break;
				case (int)SCChefChallengeFinalRewardType.eRewardTypeGoodieRewards: 
					CheckAndUpdateGoodieReward();
					break;
				case (int)SCChefChallengeFinalRewardType.eRewardTypeBoosterPerXP: 
					CheckAndUpdateBoosterPerXPReward();
					break;
				case (int)SCChefChallengeFinalRewardType.eRewardTypeBoosterPerCoin: 
					CheckAndUpdateBoosterPerCoinReward();
					break;
				case (int)SCChefChallengeFinalRewardType.eRewardTypeBoosterFasterCooking: 
					CheckAndUpdateBoosterFasterCookingReward();
					break;
				case (int)SCChefChallengeFinalRewardType.eRewardTypeBoosterFasterGoodies: 
					CheckAndUpdateBoosterFasterGoodieReward();
					break;
				case (int)SCChefChallengeFinalRewardType.eRewardTypeFreeRecipeOrCrop: 
					CheckAndUpdateFreeRecipeOrCropReward();
					break;
				case (int)SCChefChallengeFinalRewardType.eRewardTypeFreeSkipOrSpeedup: 
					CheckAndUpdateFreeSkipOrSpeedupReward();
					break;
				case (int)SCChefChallengeFinalRewardType.eRewardTypeWorkshopPerDisc: 
					CheckAndUpdateWorkshopPerDiscountReward();
					break;
				case (int)SCChefChallengeFinalRewardType.eRewardTypeFreeWorkshopUpgrades: 
					CheckAndUpdateWorkshopUpgradeReward();
					break;
				}
			}
			
		}
		
		/// <summary>
		/// Called when the player claims. Timed and counted types move to crediting, while the XP,
		/// goodie and free-item types grant immediately through dialogs.
		/// </summary>
		public void CreditChefChallengeReward()
		{
			if(null != mEventRewardInfo)
			{
				switch (mEventRewardInfo.mRewardType) {
				case (int)SCChefChallengeFinalRewardType.eRewardTypePIL: 
					CreditPILReward();
					break;
				case (int)SCChefChallengeFinalRewardType.eRewardTypeAcademyPerDisc: 
					CreditAcademyPerDiscountReward();
					break;
				case (int)SCChefChallengeFinalRewardType.eRewardTypeFreeAcademyUpgrades: 
					CreditFreeAcademyUpgradeReward();
					break;
				case (int)SCChefChallengeFinalRewardType.eRewardTypeXPRewards: 
					CreditXpReward();
					break;
				case (int)SCChefChallengeFinalRewardType.eRewardTypeGoodieRewards: 
					CreditGoodieReward();
					break;
				case (int)SCChefChallengeFinalRewardType.eRewardTypeBoosterPerXP: 
					CreditBoosterPerXPReward();
					break;
				case (int)SCChefChallengeFinalRewardType.eRewardTypeBoosterPerCoin: 
					CreditBoosterPerCoinReward();
					break;
				case (int)SCChefChallengeFinalRewardType.eRewardTypeBoosterFasterCooking: 
					CreditBoosterFasterCookingReward();
					break;
				case (int)SCChefChallengeFinalRewardType.eRewardTypeBoosterFasterGoodies: 
					CreditBoosterFasterGoodieReward();
					break;
				case (int)SCChefChallengeFinalRewardType.eRewardTypeFreeRecipeOrCrop: 
					CreditFreeRecipeOrCropReward();
					break;
				case (int)SCChefChallengeFinalRewardType.eRewardTypeFreeSkipOrSpeedup: 
					CreditFreeSkipOrSpeedupReward();
					break;
				case (int)SCChefChallengeFinalRewardType.eRewardTypeWorkshopPerDisc: 
					CreditWorkshopPerDiscountReward();
					break;
				case (int)SCChefChallengeFinalRewardType.eRewardTypeFreeWorkshopUpgrades: 
					CreditWorkshopUpgradeReward();
					break;
				}
			}
		}

		public void CreditPILReward()
		{
			SetupToCreditReward ();
		}

		public void CreditAcademyPerDiscountReward()
		{
			SetupToCreditReward ();
		}

		public void CreditFreeAcademyUpgradeReward()
		{
			SetupToCreditReward ();
		}

		/// <summary>
		/// The XP amount is computed at claim time. The reward state changes only when the
		/// collection dialog reports it has finished; if the dialog cannot be found, no callback is
		/// set and the reward stays claimable.
		/// </summary>
		public void CreditXpReward()
		{
			int xpCount = GetXpRewardCount ();

			List<KeyValuePair<int, int> > entityList = new List<KeyValuePair<int, int> >();
			entityList.Add( new KeyValuePair<int, int>(REWARD_XP_ENTITY_ID, xpCount) );
			SceneHandler.Instance().ShowEntityCollectionDialog (entityList, ENTITY_COLLECTION_SCENE_ID, ENTITY_COLLECTION_SCENE_LAYER_ID);
			EntityCollectionDialog entityCollectionDialog = SceneHandler.Instance().GetDialogScene<EntityCollectionDialog>(ENTITY_COLLECTION_SCENE_ID);
			if (null != entityCollectionDialog) {
				entityCollectionDialog.SetCollectionDidFinishSelector (new Neuron.CSelectorWithParam (CreditedXpReward));
			}
		}

		/// <summary>
		/// Reloading is timed from an aligned boundary, computed the same way as the day starts.
		/// </summary>
		public void CreditedXpReward(System.Object inObj)
		{
			if (null != mEventRewardInfo) {
				double currentTime = SCGameTimeManager.Instance().GetCurrentTime ();
				int diffForDayStartTime = SCUtilities.GetDiffToDayStartTime (currentTime);

				if (SCGameVariablesConfigManager.Instance().HasChefChallengeSpeedupEnabled()) {
					diffForDayStartTime = diffForDayStartTime % GetChefChallengeGoalDurationForUnitTesting();
				}
				mEventRewardInfo.mRwdGenerationStartTime = currentTime - diffForDayStartTime + DAY_START_NEXT_BUFFER_SEC;
				SetRewardState(SCChefChallengeRewardState.eStateReloading);
			}
		}

		public void CreditGoodieReward()
		{
			int goodideCount = GetGoodieRewardCount ();

			List<KeyValuePair<int, int> > entityList = new List<KeyValuePair<int, int> >();
			entityList.Add( new KeyValuePair<int, int>(REWARD_GOODIE_ENTITY_ID, goodideCount) );
			SceneHandler.Instance().ShowEntityCollectionDialog (entityList, ENTITY_COLLECTION_SCENE_ID, ENTITY_COLLECTION_SCENE_LAYER_ID);
			EntityCollectionDialog entityCollectionDialog = SceneHandler.Instance().GetDialogScene<EntityCollectionDialog>(ENTITY_COLLECTION_SCENE_ID);
			if (null != entityCollectionDialog) {
				entityCollectionDialog.SetCollectionDidFinishSelector (new Neuron.CSelectorWithParam (CreditedGoodieReward));
			}
		}

		public void CreditedGoodieReward(System.Object inObj)
		{
			if (null != mEventRewardInfo) {
				double currentTime = SCGameTimeManager.Instance().GetCurrentTime ();
				int diffForDayStartTime = SCUtilities.GetDiffToDayStartTime (currentTime);

				if (SCGameVariablesConfigManager.Instance().HasChefChallengeSpeedupEnabled()) {
					diffForDayStartTime = diffForDayStartTime % GetChefChallengeGoalDurationForUnitTesting();

				}
				mEventRewardInfo.mRwdGenerationStartTime = currentTime - diffForDayStartTime + DAY_START_NEXT_BUFFER_SEC;
				SetRewardState(SCChefChallengeRewardState.eStateReloading);

			}
		}

		/// <summary>
		/// Applies the boost to work already in progress before crediting starts. Later work checks
		/// IsRewardTypeEnabled while crediting lasts.
		/// </summary>
		public void CreditBoosterPerXPReward()
		{
			EnableChefChallengeRewardBooster ();
			SetupToCreditReward();
		}
		
		public void CreditBoosterPerCoinReward()
		{
			EnableChefChallengeRewardBooster ();
			SetupToCreditReward ();
		}

		public void CreditBoosterFasterCookingReward()
		{
			EnableChefChallengeRewardBooster ();
			SetupToCreditReward ();
		}

		/// <summary>
		/// Unlike the other three boosters, this one does not call
		/// EnableChefChallengeRewardBooster.
		/// </summary>
		public void CreditBoosterFasterGoodieReward()
		{
			SetupToCreditReward ();
		}
		
		/// <summary>
		/// Picks a random item from the first non-empty source: food-truck requirements, then
		/// catering recipes, then the login bonus list. No candidates means nothing happens. When
		/// storage is full, only the storage-full dialog is shown and the state is unchanged, so
		/// the claim can be retried. Entities that are neither recipes nor farm items always count
		/// as full.
		/// </summary>
		public void CreditFreeRecipeOrCropReward()
		{	
			int rewardEntityId = 0;
			List<int> idList = new List<int>();
			
			idList = SCOrderManager.Instance.GetRequiredItemListToRequestForFoodTruck();
			if(idList.Count == 0){
				Dictionary<uint,int>dictCatering = SCCateringOrderManager.Instance.GetRecipeListForOrderes();
				if(dictCatering.Count>0){
					idList = new List<int>();
					foreach(KeyValuePair<uint,int> dictPair in dictCatering){
						idList.Add((int)dictPair.Key);
					}
					
				}
			}
			if(idList.Count == 0){
				idList = SCLoginBonusManager.Instance.GetBonusRewardList();
			}

			int itemCount = idList.Count;
			
			if(itemCount > 0)
			{
				int itemIndex = Random.Range(0,itemCount);
				rewardEntityId = idList[itemIndex];
			}
			
			if(rewardEntityId > 0)
			{
				int availableCount = 0;
				int maxCount = 0;
				int postAvailable= 0;
				bool isValidCount = false;

				SCGameEntity rewGameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)rewardEntityId);
				SCGameEntityTypes entityType = rewGameEntity.GetEntityType();
				SCStorageSubTypes subType = SCStorageSubTypes.eSCStorageTypeNone;
				
				if(entityType == SCGameEntityTypes.eSCGameEntityTypeRecipe)
				{
					availableCount  = SCGameStateManager.Instance.GetAvailableRecipeCount();
					maxCount = SCGameStateManager.Instance.GetMaxAvailableRecipeCount();
					postAvailable = availableCount + 1;
					isValidCount = postAvailable <= maxCount;
					subType = SCStorageSubTypes.eSCStorageTypePantry;
				}
				else if(entityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
				{
					availableCount = SCGameStateManager.Instance.GetAvailableWoodenCabinetIngredientsCount();
					maxCount = SCGameStateManager.Instance.GetMaxWoodenCabinetIngredientsCount();
					postAvailable = availableCount + 1;
					isValidCount = postAvailable <= maxCount;
					subType = SCStorageSubTypes.eSCStorageTypeWoodenCabinet;
				}
				
				UserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene;
				
				if(isValidCount)
				{
					if (null != userInterfaceScene)
					{
						int count = SCRevChefChallengeConfigManager.Instance().GetFinalRewardAmtOrDura(mEventRewardInfo.mEventId, IsUsingSecondaryReward());
						// The configured amount-or-duration value is used as the item count.
						userInterfaceScene.ShowCollectibleCollectedDialog(rewGameEntity.GetEntityID(),count,false, false, COLLECTIBLE_CALTYPE_SPECIAL_ORDER);
	
						SetRewardState(SCChefChallengeRewardState.eStateReloading);
					}	
				}
				else
				{
					if(null != userInterfaceScene)
					{
						userInterfaceScene.ShowStorageFullDialog((int)subType);
					}
				}
			}
		}
		
		public void CreditFreeSkipOrSpeedupReward()
		{
			SetupToCreditReward ();
		}

		public void CreditWorkshopPerDiscountReward()
		{
			SetupToCreditReward ();
		}
		
		public void CreditWorkshopUpgradeReward()
		{
			SetupToCreditReward ();
		}

		/// <summary>
		/// Resets the credited count and starts the credit clock. The crediting state is what
		/// IsRewardTypeEnabled and AddToRewardCreditedCount check for.
		/// </summary>
		public void SetupToCreditReward()
		{
			if (null != mEventRewardInfo) {
				mEventRewardInfo.mRwdCreditedCount = 0;
				mEventRewardInfo.mRwdCreditStartTime = SCGameTimeManager.Instance().GetCurrentTime ();
				SetRewardState (SCChefChallengeRewardState.eStateCrediting);
			}
		}

		/// <summary>
		/// Timed reward: crediting ends once the seconds since credit start exceed the configured
		/// duration. Reloading then returns to enabled-to-credit after the configured number of
		/// days.
		/// </summary>
		public void CheckAndUpdatePILReward()
		{
			if(null != mEventRewardInfo)
			{
				if(mEventRewardInfo.mRewardState == SCChefChallengeRewardState.eStateCrediting)
				{
					if(GetTimeElapsedToRewardCreditTime() > SCRevChefChallengeConfigManager.Instance().GetFinalRewardAmtOrDura(mEventRewardInfo.mEventId, IsUsingSecondaryReward()))
					{
						SetRewardState(SCChefChallengeRewardState.eStateReloading);
					}
				}
				else if(mEventRewardInfo.mRewardState == SCChefChallengeRewardState.eStateReloading)
				{
					UpdateRewardReloadingState();
				}
			}
		}

		public void CheckAndUpdateAcademyPerDiscountReward()
		{
			if(null != mEventRewardInfo)
			{
				if(mEventRewardInfo.mRewardState == SCChefChallengeRewardState.eStateCrediting)
				{
					if(GetTimeElapsedToRewardCreditTime() > SCRevChefChallengeConfigManager.Instance().GetFinalRewardAmtOrDura(mEventRewardInfo.mEventId, IsUsingSecondaryReward()))
					{
						SetRewardState(SCChefChallengeRewardState.eStateReloading);
					}
				}
				else if(mEventRewardInfo.mRewardState == SCChefChallengeRewardState.eStateReloading)
				{
					UpdateRewardReloadingState();
				}
			}
		}

		/// <summary>
		/// Counted reward: uses normally end through AddToRewardCreditedCount. If the reload period
		/// passes while still crediting, the reward goes straight back to enabled-to-credit with a
		/// new generation time.
		/// </summary>
		public void CheckAndUpdateFreeAcademyUpgradeReward()
		{
			if(null != mEventRewardInfo)
			{
				if(mEventRewardInfo.mRewardState == SCChefChallengeRewardState.eStateCrediting)
				{
					if(CanResetReloadingTime())
					{
						SetRewardStateToEnabToCredAndGeneTime();
					}
				}
				else if(mEventRewardInfo.mRewardState == SCChefChallengeRewardState.eStateReloading)
				{
					UpdateRewardReloadingState();
				}
			}
		}

		/// <summary>
		/// Instant reward: only reloading needs watching.
		/// </summary>
		public void CheckAndUpdateXPReward()
		{
			if(null != mEventRewardInfo)
			{
				if(mEventRewardInfo.mRewardState == SCChefChallengeRewardState.eStateReloading)
				{
					UpdateRewardReloadingState();
				}
			}
		}

		public void CheckAndUpdateGoodieReward()
		{
			if(null != mEventRewardInfo)
			{
				if(mEventRewardInfo.mRewardState == SCChefChallengeRewardState.eStateReloading)
				{
					UpdateRewardReloadingState();
				}
			}
		}

		public void CheckAndUpdateBoosterPerXPReward()
		{
			if(null != mEventRewardInfo)
			{
				if(mEventRewardInfo.mRewardState == SCChefChallengeRewardState.eStateCrediting)
				{
					if(GetTimeElapsedToRewardCreditTime() > SCRevChefChallengeConfigManager.Instance().GetFinalRewardAmtOrDura(mEventRewardInfo.mEventId, IsUsingSecondaryReward()))
					{
						SetRewardState(SCChefChallengeRewardState.eStateReloading);
					}
				}
				else if(mEventRewardInfo.mRewardState == SCChefChallengeRewardState.eStateReloading)
				{
					UpdateRewardReloadingState();
				}
			}
		}
		
		public void CheckAndUpdateBoosterPerCoinReward()
		{
			if(null != mEventRewardInfo)
			{
				if(mEventRewardInfo.mRewardState == SCChefChallengeRewardState.eStateCrediting)
				{
					if(GetTimeElapsedToRewardCreditTime() > SCRevChefChallengeConfigManager.Instance().GetFinalRewardAmtOrDura(mEventRewardInfo.mEventId, IsUsingSecondaryReward()))
					{
						SetRewardState(SCChefChallengeRewardState.eStateReloading);
					}
				}
				else if(mEventRewardInfo.mRewardState == SCChefChallengeRewardState.eStateReloading)
				{
					UpdateRewardReloadingState();
				}
			}
		}

		public void CheckAndUpdateBoosterFasterCookingReward()
		{
			if(null != mEventRewardInfo)
			{
				if(mEventRewardInfo.mRewardState == SCChefChallengeRewardState.eStateCrediting)
				{
					if(GetTimeElapsedToRewardCreditTime() > SCRevChefChallengeConfigManager.Instance().GetFinalRewardAmtOrDura(mEventRewardInfo.mEventId, IsUsingSecondaryReward()))
					{
						SetRewardState(SCChefChallengeRewardState.eStateReloading);
					}
				}
				else if(mEventRewardInfo.mRewardState == SCChefChallengeRewardState.eStateReloading)
				{
					UpdateRewardReloadingState();
				}
			}
		}
		
		public void CheckAndUpdateBoosterFasterGoodieReward()
		{
			if(null != mEventRewardInfo)
			{
				if(mEventRewardInfo.mRewardState == SCChefChallengeRewardState.eStateCrediting)
				{
					if(GetTimeElapsedToRewardCreditTime() > SCRevChefChallengeConfigManager.Instance().GetFinalRewardAmtOrDura(mEventRewardInfo.mEventId, IsUsingSecondaryReward()))
					{
						SetRewardState(SCChefChallengeRewardState.eStateReloading);
					}
				}
				else if(mEventRewardInfo.mRewardState == SCChefChallengeRewardState.eStateReloading)
				{
					UpdateRewardReloadingState();
				}
			}
		}
	
		public void CheckAndUpdateFreeRecipeOrCropReward()
		{
			if(null != mEventRewardInfo)
			{
				if(mEventRewardInfo.mRewardState == SCChefChallengeRewardState.eStateReloading)
				{
					UpdateRewardReloadingState();
				}
			}
		}

		public void CheckAndUpdateFreeSkipOrSpeedupReward()
		{
			if(null != mEventRewardInfo)
			{
				if(mEventRewardInfo.mRewardState == SCChefChallengeRewardState.eStateCrediting)
				{
					if(CanResetReloadingTime())
					{
						SetRewardStateToEnabToCredAndGeneTime();
					}
				}
				else if(mEventRewardInfo.mRewardState == SCChefChallengeRewardState.eStateReloading)
				{
					UpdateRewardReloadingState();
				}
			}
		}

		public void CheckAndUpdateWorkshopPerDiscountReward()
		{
			if(null != mEventRewardInfo)
			{
				if(mEventRewardInfo.mRewardState == SCChefChallengeRewardState.eStateCrediting)
				{
					if(GetTimeElapsedToRewardCreditTime() > SCRevChefChallengeConfigManager.Instance().GetFinalRewardAmtOrDura(mEventRewardInfo.mEventId, IsUsingSecondaryReward()))
					{
						SetRewardState(SCChefChallengeRewardState.eStateReloading);
					}
				}
				else if(mEventRewardInfo.mRewardState == SCChefChallengeRewardState.eStateReloading)
				{
					UpdateRewardReloadingState();
				}
			}
		}
		
		public void CheckAndUpdateWorkshopUpgradeReward()
		{
			if(null != mEventRewardInfo)
			{
				if(mEventRewardInfo.mRewardState == SCChefChallengeRewardState.eStateCrediting)
				{
					if(CanResetReloadingTime())
					{
						SetRewardStateToEnabToCredAndGeneTime();
					}
				}
				else if(mEventRewardInfo.mRewardState == SCChefChallengeRewardState.eStateReloading)
				{
					UpdateRewardReloadingState();
				}
			}
		}

		/// <summary>
		/// Starts a new reload period from an aligned boundary and makes the reward claimable.
		/// Reward info must exist.
		/// </summary>
		public void SetRewardStateToEnabToCredAndGeneTime()
		{
			double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
			int diffForDayStartTime = SCUtilities.GetDiffToDayStartTime (currentTime);
			
			if (SCGameVariablesConfigManager.Instance().HasChefChallengeSpeedupEnabled()) {
				diffForDayStartTime = diffForDayStartTime % GetChefChallengeGoalDurationForUnitTesting();

			}
			mEventRewardInfo.mRwdGenerationStartTime = currentTime - diffForDayStartTime + DAY_START_NEXT_BUFFER_SEC;
			SetRewardState(SCChefChallengeRewardState.eStateEnabledToCredit);
		}


		/// <summary>
		/// The IsEnabled checks below are true only while that exact type is being credited.
		/// </summary>
		public bool IsEnabledRewardPIL()
		{
			return IsRewardTypeEnabled((int)SCChefChallengeFinalRewardType.eRewardTypePIL);
		}

		public bool IsEnabledRewardAcademyTrainDiscount()
		{
			return IsRewardTypeEnabled((int)SCChefChallengeFinalRewardType.eRewardTypeAcademyPerDisc);
		}

		public bool IsEnabledRewardAcademyFreeUpgarade()
		{
			return IsRewardTypeEnabled((int)SCChefChallengeFinalRewardType.eRewardTypeFreeAcademyUpgrades);
		}

		public bool IsEnabledRewardWorkshopTrainDiscount()
		{
			return IsRewardTypeEnabled((int)SCChefChallengeFinalRewardType.eRewardTypeWorkshopPerDisc);
		}

		public bool IsEnabledRewardWorkshopFreeUpgarade()
		{
			return IsRewardTypeEnabled((int)SCChefChallengeFinalRewardType.eRewardTypeFreeWorkshopUpgrades);
		}

		public bool IsEnabledRewardBoosterXP()
		{
			return IsRewardTypeEnabled((int)SCChefChallengeFinalRewardType.eRewardTypeBoosterPerXP);
		}

		public bool IsEnabledRewardBoosterCoin()
		{
			return IsRewardTypeEnabled((int)SCChefChallengeFinalRewardType.eRewardTypeBoosterPerCoin);
		}

		public bool IsEnabledRewardBoosterFasterCooking()
		{
			return IsRewardTypeEnabled((int)SCChefChallengeFinalRewardType.eRewardTypeBoosterFasterCooking);
		}

		public bool IsEnabledRewardBoosterFasterGoodie()
		{
			return IsRewardTypeEnabled((int)SCChefChallengeFinalRewardType.eRewardTypeBoosterFasterGoodies);
		}

		public bool IsEnabledRewardFreeSkipOrSpeedup()
		{
			return IsRewardTypeEnabled((int)SCChefChallengeFinalRewardType.eRewardTypeFreeSkipOrSpeedup);
		}

		public bool IsRewardTypeEnabled(int inRewardType)
		{
			bool isEnabled = false;
			
			if(null != mEventRewardInfo && mEventRewardInfo.mRewardType == inRewardType
			   && mEventRewardInfo.mRewardState == SCChefChallengeRewardState.eStateCrediting)
			{
				isEnabled = true;
			}
			
			return isEnabled;
		}


		/// <summary>
		/// Covers coin, XP and faster-cooking boosts. The faster-goodie boost is not included.
		/// </summary>
		public bool IsEnabledAnyBoosterReward()
		{
			return IsRewardTypeEnabled((int)SCChefChallengeFinalRewardType.eRewardTypeBoosterPerCoin) 
			|| IsRewardTypeEnabled((int)SCChefChallengeFinalRewardType.eRewardTypeBoosterPerXP) 
			|| IsRewardTypeEnabled((int)SCChefChallengeFinalRewardType.eRewardTypeBoosterFasterCooking); 
		}

		public void AddToAcademyTrainDiscountCount()
		{
			AddToRewardCreditedCount ((int)SCChefChallengeFinalRewardType.eRewardTypeAcademyPerDisc);
		}
		
		public void AddToAcademyFreeUpgaradeCount()
		{
			AddToRewardCreditedCount ((int)SCChefChallengeFinalRewardType.eRewardTypeFreeAcademyUpgrades);
		}

		public void AddToWorkshopTrainDiscountCount()
		{
			AddToRewardCreditedCount ((int)SCChefChallengeFinalRewardType.eRewardTypeWorkshopPerDisc);
		}
		
		public void AddToWorkshopFreeUpgaradeCount()
		{
			AddToRewardCreditedCount ((int)SCChefChallengeFinalRewardType.eRewardTypeFreeWorkshopUpgrades);
		}
		
		public void AddToFreeSkipOrSpeedupCount()
		{
			AddToRewardCreditedCount ((int)SCChefChallengeFinalRewardType.eRewardTypeFreeSkipOrSpeedup);
		}
	
		/// <summary>
		/// Counts one use of a counted reward while it is being credited. Reaching the configured
		/// amount moves it to reloading; for example, with an amount of 3, the third use ends
		/// crediting.
		/// </summary>
		public void AddToRewardCreditedCount(int inRewardType)
		{
			if(null != mEventRewardInfo && mEventRewardInfo.mRewardType == inRewardType 
			   && mEventRewardInfo.mRewardState == SCChefChallengeRewardState.eStateCrediting)
			{
				 mEventRewardInfo.mRwdCreditedCount += 1;
				
				if(mEventRewardInfo.mRwdCreditedCount >= SCRevChefChallengeConfigManager.Instance().GetFinalRewardAmtOrDura(mEventRewardInfo.mEventId, IsUsingSecondaryReward()))
				{
					SetRewardState(SCChefChallengeRewardState.eStateReloading);
				}
			}
		}

		/// <summary>
		/// Applies a boost to work already in progress. Faster cooking cuts each unlocked, running
		/// cooking or chopping slot by the reward percent of its remaining time. Coin and XP boosts
		/// multiply pending orders on both order wheels once each, and the per-order flags prevent
		/// a second multiplication. Reward info must exist.
		/// </summary>
		public void EnableChefChallengeRewardBooster()
		{
			int rewardType = mEventRewardInfo.mRewardType;
			if (rewardType == (int)SCChefChallengeFinalRewardType.eRewardTypeBoosterFasterCooking) {
				
				List<SCGameObject> stationObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityType (SCGameEntityTypes.eSCGameEntityTypeAppliance);
				for (int index = 0; index < stationObjectList.Count; index++) 
				{
					SCCookingStationObject objCookingStation = stationObjectList [index] as SCCookingStationObject;
					if (objCookingStation != null) {
						SCGameEntity stationEntity = objCookingStation.GetGameEntityRef ();
						if (stationEntity.GetEntitySubType () == ((uint)SCApplianceSubTypes.eSCApplianceCookingStation) ||
						    stationEntity.GetEntitySubType () == ((uint)SCApplianceSubTypes.eSCApplianceChoppingTable)) {
							for (int nCookIndex = 0; nCookIndex < objCookingStation.GetSlotCookInfos().Count; nCookIndex++) {
								SCSlotCookInfo objCookInfo = objCookingStation.GetSlotCookInfos () [nCookIndex];
								
								if (objCookInfo != null 
								    && objCookInfo.mIsUnlocked == true 
								    && objCookInfo.mTotalCookTime > 0 
								    && objCookInfo.mSelectedRecipeID > 0) {
									if (objCookInfo.mCookState == SCCookStates.eSCCookStateStarted 
									    || objCookInfo.mCookState == SCCookStates.eSCCookStateHalfDone) {
										// For example, a total of 600 s started 200 s ago leaves
										// 400 s; at 25% the total drops by 100 to 500.
										int remainingDuration = (int)objCookInfo.mTotalCookTime - (int)(SCGameTimeManager.Instance().GetCurrentTime() - (int)objCookInfo.mCookStartTime);
										if(remainingDuration > 0)
											objCookInfo.mTotalCookTime -= (uint)GetRewardPercentValue(remainingDuration);
									}
								}
							} 
						} 
					}
				}   
			} else if (rewardType == (int)SCChefChallengeFinalRewardType.eRewardTypeBoosterPerCoin ||
			           rewardType == (int)SCChefChallengeFinalRewardType.eRewardTypeBoosterPerXP) {
				List<SCOrder> pendingOrderlist = SCOrderManager.Instance.GetPendingOrders(SCApplianceSubTypes.eSCApplianceOrderWheel);
				
				List<SCOrder> cateringOrderList = SCOrderManager.Instance.GetPendingOrders(SCApplianceSubTypes.eSCApplianceGardenOrderWheel);
				pendingOrderlist.AddRange(cateringOrderList);
				
				for(int index = 0; index < pendingOrderlist.Count; ++index)
				{
					SCOrder order = pendingOrderlist[index];
					if(rewardType == (int)SCChefChallengeFinalRewardType.eRewardTypeBoosterPerCoin && !order.GetChefChallengeRewardBoosterCoinApplied())
					{
						order.SetCoinPoints(GetRewardMultiplierValue(order.GetCoinPoints()));
						order.SetChefChallengeRewardBoosterCoinApplied(true);
					}
					if(rewardType == (int)SCChefChallengeFinalRewardType.eRewardTypeBoosterPerXP && !order.GetChefChallengeRewardBoosterXpApplied())
					{
						order.SetXpPoints(GetRewardMultiplierValue(order.GetXpPoints()));
						order.SetChefChallengeRewardBoosterXpApplied(true);
					}
				}
			}
		}

		public int GetRewardPercent()
		{
			int value = 0;
			
			if(null != mEventRewardInfo)
			{
				value = SCRevChefChallengeConfigManager.Instance().GetFinalRewardPercentOrMultiplier(mEventRewardInfo.mEventId, IsUsingSecondaryReward());
			}
			
			return value;
		}

		/// <summary>
		/// Rounds the percentage to the nearest int. For example, 400 at 25% gives 100.
		/// </summary>
		public int GetRewardPercentValue(int inValue)
		{
			int value = 0;
			
			value = Mathf.RoundToInt((inValue*(((float)SCRevChefChallengeConfigManager.Instance().GetFinalRewardPercentOrMultiplier(mEventRewardInfo.mEventId, IsUsingSecondaryReward()))/CHEF_CHALLENGE_PERCENT)));
			
			return value;
		}

		/// <summary>
		/// Integer multiplier. For example, 50 coins with a multiplier of 2 become 100.
		/// </summary>
		public int GetRewardMultiplierValue(int inValue)
		{
			int value = 0;
			
			value = (int)(inValue*(SCRevChefChallengeConfigManager.Instance().GetFinalRewardPercentOrMultiplier(mEventRewardInfo.mEventId, IsUsingSecondaryReward())));
			
			return value;
		}
		/// <summary>
		/// XP paid for the reload periods that have passed. Zero days counts as 1. With days at or
		/// above the frequency, cycles = days ÷ frequency, and more than one cycle gains an extra
		/// one. For example, with frequency 2 and amount 50: 3 days gives 50, 4 days gives 150 and
		/// 7 days gives 200.
		/// </summary>
		public int GetXpRewardCount()
		{	
			int count = 0;
			int timeDiffAfterRewStartTime = GetDayDiffToRewardStartTime();
			timeDiffAfterRewStartTime = timeDiffAfterRewStartTime == 0 ? 1 : timeDiffAfterRewStartTime;
			
			int noOfCycles = 1;	
			
			int creditFreq = SCRevChefChallengeConfigManager.Instance().GetFinalRewardFrequency(mEventRewardInfo.mEventId, IsUsingSecondaryReward());
			if(timeDiffAfterRewStartTime >= creditFreq)
			{
				noOfCycles = timeDiffAfterRewStartTime/creditFreq;
			}
			
			if(noOfCycles > 1)
				noOfCycles++;
			
			int amount = SCRevChefChallengeConfigManager.Instance().GetFinalRewardAmtOrDura(mEventRewardInfo.mEventId, IsUsingSecondaryReward());

			count = amount * noOfCycles;
			
			return count;
		}

		/// <summary>
		/// Same cycle arithmetic as GetXpRewardCount, using the goodie amount.
		/// </summary>
		public int GetGoodieRewardCount()
		{	
			int count = 0;
			int timeDiffAfterRewStartTime = GetDayDiffToRewardStartTime();
			timeDiffAfterRewStartTime = timeDiffAfterRewStartTime == 0 ? 1 : timeDiffAfterRewStartTime;
			
			int noOfCycles = 1;	
			
			int creditFreq = SCRevChefChallengeConfigManager.Instance().GetFinalRewardFrequency(mEventRewardInfo.mEventId, IsUsingSecondaryReward());
			if(timeDiffAfterRewStartTime >= creditFreq)
			{
				noOfCycles = timeDiffAfterRewStartTime/creditFreq;
			}
			
			if(noOfCycles > 1)
				noOfCycles++;
			
			int amount = SCRevChefChallengeConfigManager.Instance().GetFinalRewardAmtOrDura(mEventRewardInfo.mEventId, IsUsingSecondaryReward());
			
			count = amount * noOfCycles;
			
			return count;
		}

	
		/// <summary>
		/// True once the reload frequency in days has passed since generation start. Under speedup
		/// the days are whole speedup periods; otherwise SCUtilities.GetDayDifference decides.
		/// Reward info must exist.
		/// </summary>
		public bool CanResetReloadingTime()
		{
			bool canReset = false;
			int reloadingDurationInDays = SCRevChefChallengeConfigManager.Instance().GetFinalRewardFrequency(mEventRewardInfo.mEventId, IsUsingSecondaryReward());

			if (SCGameVariablesConfigManager.Instance().HasChefChallengeSpeedupEnabled()) {
				double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
				double rewGenStartTime = mEventRewardInfo.mRwdGenerationStartTime;
				int noOfCycles = (int)((currentTime - rewGenStartTime) * 1.0 / GetChefChallengeGoalDurationForUnitTesting());

				if(noOfCycles >= reloadingDurationInDays)
				{
					canReset = true;
				}
			}
			else
			{
				int timeDiffAfterRewStartTime = GetDayDiffToRewardStartTime();
				
				if(timeDiffAfterRewStartTime >= reloadingDurationInDays)
				{
					canReset = true;
				}
			}
			return canReset;
		}
		
		public int GetDayDiffToRewardStartTime()
		{
			double currTime = SCGameTimeManager.Instance().GetCurrentTime();
			double prevRwdTime = mEventRewardInfo.mRwdGenerationStartTime;
			
			
			int timeDiff = 0;

			if (!SCGameVariablesConfigManager.Instance().HasChefChallengeSpeedupEnabled()) {
				timeDiff = SCUtilities.GetDayDifference (prevRwdTime,currTime);
			} else {
				timeDiff = (int)((currTime - prevRwdTime) * 1.0 / GetChefChallengeGoalDurationForUnitTesting());
			}

			
			return timeDiff;
		}
		
		/// <summary>
		/// Seconds since crediting began. If the clock is behind the stored start, the start is
		/// moved to now and 0 is returned, so crediting restarts from that moment.
		/// </summary>
		public int GetTimeElapsedToRewardCreditTime()
		{
			double currTime = SCGameTimeManager.Instance().GetCurrentTime();
			double creditStartTime = mEventRewardInfo.mRwdCreditStartTime;
			int creditedTime = (int)(currTime - creditStartTime);
			if(creditedTime < 0)
			{
				mEventRewardInfo.mRwdCreditStartTime = currTime;
				creditedTime = 0;
			}
			return creditedTime;
		}
		
		/// <summary>
		/// Every branch clears all indicators before showing at most one new one. The coming-soon
		/// indicator is held back while the intro tutorial runs. Generating reward with null reward
		/// info changes nothing.
		/// </summary>
		public void UpdateBanner()
		{
			SCChefChallengeEventState state = GetChefChallengeState();
			if (state == SCChefChallengeEventState.eStateNotRunning) {
				ResetBuildingIndicator();
			} else if (state == SCChefChallengeEventState.eStateComingSoon) {
				ResetBuildingIndicator();
				if (SCTutorialManager.Instance ().GetCurrentTutorialNumber () != NEW_CHEF_CHALLENGE_EVENT_TUTORIAL) {
					ShowEventComingSoonIndicator();
				}
			} else if (state == SCChefChallengeEventState.eStateRunningEvent) {
				ResetBuildingIndicator();
			} else if (state == SCChefChallengeEventState.eStateRewardUnlocking) {
				ResetBuildingIndicator();
				ShowEventIndicator(SC_UNLOCK_INDI_TAG, 
				                   Neuron.CGeometry.CRectMake (318, 590, 36, 100),
				                   "assets/images/ui_graphics/chef_challenge/exclamation_mark.png",
				                   "guide/attribute_tutorial_bounce");
			} else if (state == SCChefChallengeEventState.eStateGeneratingReward) {
				if (null != mEventRewardInfo) {
					if(mEventRewardInfo.mRewardState == SCChefChallengeRewardState.eStateEnabledToCredit)
					{
						ResetBuildingIndicator();
						ShowRewardCallout();
					}
					else if(mEventRewardInfo.mRewardState == SCChefChallengeRewardState.eStateCrediting)
					{
						ResetBuildingIndicator();
						string imagePath = "assets/images/ui_graphics/chef_challenge/" + GetRewardItemName () + ".png";
						ShowEventIndicator(SC_CREDITING_INDI_TAG, 
						                   Neuron.CGeometry.CRectMake (295, 385, 80, 80),
						                   imagePath,
						                   string.Empty);
					}
					else if(mEventRewardInfo.mRewardState == SCChefChallengeRewardState.eStateReloading)
					{
						ResetBuildingIndicator();
					}
				}
			}
		}
		
		/// <summary>
		/// Writes the remaining credit seconds onto the banner slot "board_image_1".
		/// </summary>
		public void UpdateRewardCreditingTime()
		{
			if(null != mEventRewardInfo && mEventRewardInfo.mRewardState == SCChefChallengeRewardState.eStateCrediting)
			{
				int timeRemaining = SCRevChefChallengeConfigManager.Instance().GetFinalRewardAmtOrDura(mEventRewardInfo.mEventId, IsUsingSecondaryReward()) - GetTimeElapsedToRewardCreditTime();
				UpdateBannerTextWithId ("board_image_1", SCUtilities.GetShortStringForTime (timeRemaining, false));
			}
		}
		
		/// <summary>
		/// Writes the remaining uses of a counted reward onto the banner slot "board_image_1".
		/// </summary>
		public void UpdateRewardCreditingAmount()
		{
			if(null != mEventRewardInfo && mEventRewardInfo.mRewardState == SCChefChallengeRewardState.eStateCrediting)
			{
				int amtRemaining = SCRevChefChallengeConfigManager.Instance().GetFinalRewardAmtOrDura(mEventRewardInfo.mEventId, IsUsingSecondaryReward()) - mEventRewardInfo.mRwdCreditedCount;
				UpdateBannerTextWithId ("board_image_1", amtRemaining.ToString ());
			}
		}

		public void UpdateRewardReloadingState()
		{
			if(CanResetReloadingTime())
			{
				SetRewardStateToEnabToCredAndGeneTime();
			}
		}

		/// <summary>
		/// Remaining reload time is the frequency in days times the day length (or speedup period),
		/// minus the time since generation start.
		/// </summary>
		public void UpdateRewardReloadingTime()
		{
			if(null != mEventRewardInfo && mEventRewardInfo.mRewardState == SCChefChallengeRewardState.eStateReloading)
			{
				double currTime = SCGameTimeManager.Instance().GetCurrentTime();
				double rewGenStartTime = mEventRewardInfo.mRwdGenerationStartTime;
				int reloadingDurationInDays = SCRevChefChallengeConfigManager.Instance().GetFinalRewardFrequency(mEventRewardInfo.mEventId, IsUsingSecondaryReward());
				int reloadingDuration = reloadingDurationInDays * SCUtilities.SC_SECONDS_PER_DAY;

				if (SCGameVariablesConfigManager.Instance().HasChefChallengeSpeedupEnabled()) {
					rewGenStartTime = mEventRewardInfo.mRwdGenerationStartTime;
					reloadingDuration =  reloadingDurationInDays * GetChefChallengeGoalDurationForUnitTesting();
				}
				double remainingTime = reloadingDuration - (currTime - rewGenStartTime);
				UpdateBannerTextWithId ("board_image_1", SCUtilities.GetShortStringForTime (remainingTime, false));
			}
		}
		
		/// <summary>
		/// Removes the callout, the coming-soon indicator and three tagged indicators. The refill
		/// indicator (SC_ACTIVE_INDI_TAG) is not removed here.
		/// </summary>
		public void ResetBuildingIndicator()
		{
			RemoveRewardCallout ();
			RemoveEventComingSoonIndicator ();
			RemoveEventIndicator (SC_UNLOCK_INDI_TAG);
			RemoveEventIndicator (SC_CREDITING_INDI_TAG);
			RemoveEventIndicator (SC_RELOAD_INDI_TAG);
		}

		public void ResetBanner()
		{
			Neuron.CTextImageElement powerText = GetBannerTextElementWithId ("board_text_1");
			if (null != powerText) {
				powerText.renderElement.SetIsVisible (false);
			}

			Neuron.CTextImageElement powerTimeText = GetBannerTextElementWithId ("board_text_2");
			if (null != powerTimeText) {
				powerTimeText.renderElement.SetIsVisible (false);
			}

			Neuron.CTextImageElement eventImg = GetBannerTextElementWithId ("board_image_1");
			if (null != eventImg) {
				eventImg.renderElement.SetIsVisible (false);
			}
			RemoveRewardPicOnBanner();
			RemoveClockImageOnBanner();
		}

		public void ReloadBannerTextWithId(string inTextId, string inTextValue, Neuron.CRect inTextFrame, TextAlignment inAlignment = TextAlignment.Center)
		{		
			Neuron.CTextImageElement textImg = GetBannerTextElementWithId (inTextId);
			if (null != textImg) {
				textImg.renderElement.SetIsVisible (true);
				textImg.renderElement.SetFrame (inTextFrame, false);
				textImg.SetTextAlignment(inAlignment);
				textImg.SetText(inTextValue);
			}
		}
		
		public void UpdateBannerTextWithId(string inTextId, string inTextValue)
		{		
			Neuron.CTextImageElement textImg = GetBannerTextElementWithId (inTextId);
			if (null != textImg) {
				textImg.SetText(inTextValue);
			}
		}
		
		/// <summary>
		/// Uses the first object with the banner entity id and finds its skeleton two levels below
		/// either the parent game object or the render transform. The skeleton must contain a slot
		/// named inTextId, and the text element sits three levels under the child of that name. A
		/// missing step returns null, and all callers check for null.
		/// </summary>
		Neuron.CTextImageElement GetBannerTextElementWithId(string inTextId)
		{
			Neuron.CTextImageElement bannerText = null;

			List<SCGameObject> bannerObjList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId (BANNER_ENTITY_ID);
			if (bannerObjList.Count > 0) {
				SCGameObject bannerObj = bannerObjList[0];
				if (null != bannerObj) {
					Neuron.CRenderElement bannerRender = bannerObj.GetRenderElementRef ();
					
					if (bannerRender != null) {
						Spine.Unity.SkeletonAnimation skeletonAnim = null;
						GameObject bannerGameObj = null;
						if(null != bannerRender.mParGameObject && bannerRender.mParGameObject.transform.childCount > 1){
							bannerGameObj = bannerRender.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
							skeletonAnim = bannerGameObj.GetComponent<Spine.Unity.SkeletonAnimation> ();
						}
						else if (bannerRender.mParGameObject == null && bannerRender.transform.childCount > 1 && bannerRender.transform.GetChild(0).childCount > 0 && bannerRender.transform.GetChild(0).GetChild(0).GetComponent<Spine.Unity.SkeletonAnimation> () != null) {
							bannerGameObj = bannerRender.transform.GetChild ( 0 ).GetChild ( 0 ).gameObject;
							skeletonAnim = bannerGameObj.GetComponent<Spine.Unity.SkeletonAnimation> ();
						}
						if ( null != skeletonAnim && null != bannerGameObj ) {
							Spine.Slot eventTextSlot = skeletonAnim.skeleton.FindSlot (inTextId);
							if (eventTextSlot != null) {
								Transform bannerTextTransform = bannerGameObj.transform.Find(inTextId);
								if (null != bannerTextTransform) {
									bannerText = (Neuron.CTextImageElement)bannerTextTransform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Neuron.CTextImageElement>();
								}
							}
						}
					}
				}
			}
			return bannerText;
		}
		
		/// <summary>
		/// Creates the tagged child only once, but resets its graphic on every call so it follows
		/// the current reward type.
		/// </summary>
		public void ShowRewardPicOnBanner()
		{
			List<SCGameObject> bannerObjList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId (BANNER_ENTITY_ID);
			if (bannerObjList.Count > 0) {
				
				SCGameObject bannerObj = bannerObjList[0];
				
				if (null != bannerObj) {
					Neuron.CRenderElement bannerRender = bannerObj.GetRenderElementRef ();
					
					Neuron.CRenderElement rewardItemRender = bannerRender.ChildWithTag(SC_REWARD_ITEM_TAG);
					if (null == rewardItemRender) {
						
						rewardItemRender = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement(false);
						rewardItemRender.SetTag (SC_REWARD_ITEM_TAG);
						rewardItemRender.SetIsVisible(true);
						rewardItemRender.SetColor(SCDefaults.SC_CLEAR_COLOR);
						rewardItemRender.SetScaleValue(new Neuron.CPoint(rewardItemRender.GetScaleValue().x * 1.5f, rewardItemRender.GetScaleValue().y * 1.5f ));
						rewardItemRender.SetFrame(Neuron.CGeometry.CRectMake(310, 600, 40, 40), false);
						bannerRender.AddChild(rewardItemRender,false);
						rewardItemRender.Release();
					}
					
					if (null != rewardItemRender) {
						rewardItemRender.RemoveAllChilds(false);
						rewardItemRender.ClearGraphics();
						string rewardItemImagePath = "assets/images/ui_graphics/chef_challenge/" + GetRewardItemName () + ".png";
						rewardItemRender.SetGraphics(SCUtilities.GetStringArray(new string[] { rewardItemImagePath, null }));
						rewardItemRender.SetColor (SCDefaults.SC_WHITE_COLOR);
						Neuron.CRenderElement.UpdateElement (rewardItemRender);
					}
				}
			}
		}
		
		public void RemoveRewardPicOnBanner()
		{
			List<SCGameObject> bannerObjList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId (BANNER_ENTITY_ID);
			if (bannerObjList.Count > 0) {
				
				SCGameObject bannerObj = bannerObjList[0];
				
				if (null != bannerObj) {
					Neuron.CRenderElement bannerRender = bannerObj.GetRenderElementRef ();
					Neuron.CRenderElement rewardItemRender = bannerRender.ChildWithTag(SC_REWARD_ITEM_TAG);
					if (null != rewardItemRender) {
						rewardItemRender.SetIsVisible(false);
						rewardItemRender.RemoveFromParent();
					}
				}
			}
		}
		
		/// <summary>
		/// The clock graphic is set only when the child is created. Later calls just make it
		/// visible again.
		/// </summary>
		public void ShowClockImageOnBanner()
		{
			List<SCGameObject> bannerObjList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId (BANNER_ENTITY_ID);
			if (bannerObjList.Count > 0) {
				
				SCGameObject bannerObj = bannerObjList[0];
				
				if (null != bannerObj) {
					Neuron.CRenderElement bannerRender = bannerObj.GetRenderElementRef ();
					
					Neuron.CRenderElement rewardClockRender = bannerRender.ChildWithTag(SC_REWARD_TIMER_TAG);
					if (null == rewardClockRender) {
						
						rewardClockRender = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement(false);
						rewardClockRender.SetTag (SC_REWARD_TIMER_TAG);
						rewardClockRender.SetIsVisible(true);
						rewardClockRender.SetColor(SCDefaults.SC_CLEAR_COLOR);
						rewardClockRender.SetFrame(Neuron.CGeometry.CRectMake(250, 655, 25, 25), false);
						bannerRender.AddChild(rewardClockRender,false);
						
						rewardClockRender.RemoveAllChilds(false);
						rewardClockRender.ClearGraphics();
						string rewardClockImagePath = "assets/images/ui_graphics/charity_scene/charity_clock_01.png";
						rewardClockRender.SetGraphics(SCUtilities.GetStringArray(new string[] { rewardClockImagePath, null }));
						rewardClockRender.SetColor (SCDefaults.SC_WHITE_COLOR);
						Neuron.CRenderElement.UpdateElement (rewardClockRender);
						rewardClockRender.Release();
					}
					
					if (null != rewardClockRender) {				
						rewardClockRender.SetIsVisible(true);
					}
				}
			}
		}
		
		public void RemoveClockImageOnBanner()
		{
			List<SCGameObject> bannerObjList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId (BANNER_ENTITY_ID);
			if (bannerObjList.Count > 0) {
				
				SCGameObject bannerObj = bannerObjList[0];
				
				if (null != bannerObj) {
					Neuron.CRenderElement bannerRender = bannerObj.GetRenderElementRef ();
					Neuron.CRenderElement rewardClockRender = bannerRender.ChildWithTag(SC_REWARD_TIMER_TAG);
					if (null != rewardClockRender) {
						rewardClockRender.SetIsVisible(false);
						rewardClockRender.RemoveFromParent();
					}
				}
			}
		}

		public void ResetChefChallengeBuildingForFriendVisit()
		{
			ResetBuildingIndicator ();
			SetChefChallengeBuildingAnimation ("inactive_state");
		}

		public void UpdateChefChallengeBuildingAnimation()
		{
			string animName = GetChefChallengeBuildingAnimationName ();
			SetChefChallengeBuildingAnimation (animName);

		}
		
		/// <summary>
		/// Works only when the banner has a parent game object with more than one child. An unknown
		/// animation name is skipped rather than set.
		/// </summary>
		public void SetChefChallengeBuildingAnimation(string inAnimationName)
		{
			List<SCGameObject> bannerObjList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId (BANNER_ENTITY_ID);
			if (bannerObjList.Count > 0) {
				
				SCGameObject bannerObj = bannerObjList[0];
				Neuron.CRenderElement bannerRender = bannerObj.GetRenderElementRef ();

				if(null != bannerRender.mParGameObject && bannerRender.mParGameObject.transform.childCount > 1){
					GameObject bannerGameObj = bannerRender.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
					Spine.Unity.SkeletonAnimation skeletonAnim = bannerGameObj.GetComponent<Spine.Unity.SkeletonAnimation> ();
					if (skeletonAnim.skeletonDataAsset.GetSkeletonData (true).FindAnimation (inAnimationName) != null) {
						skeletonAnim.state.SetAnimation (0, inAnimationName, true);
					}
					skeletonAnim.loop = false;	
				}
				
			}
		}
		
		/// <summary>
		/// Coming soon uses the same idle animation as not running.
		/// </summary>
		public string GetChefChallengeBuildingAnimationName()
		{
			string animName = "inactive_state";
			SCChefChallengeEventState state = GetChefChallengeState();
			if (state == SCChefChallengeEventState.eStateNotRunning) {
				animName = "inactive_state";
			} else if (state == SCChefChallengeEventState.eStateComingSoon) {
				animName = "inactive_state";
			} else if (state == SCChefChallengeEventState.eStateRunningEvent) {
				animName = "active_state";
			} else if (state == SCChefChallengeEventState.eStateRewardUnlocking) {
				animName = "active_extend_time";
			} else if (state == SCChefChallengeEventState.eStateGeneratingReward) {
				animName = "reward_state";
			}
			return animName;
		}
		
		/// <summary>
		/// Distinct ids of the current day's unfinished goals. The goal list must not be null when
		/// the day exists.
		/// </summary>
		public List<int> GetRevChefChallengeRequiredItemsForFoodTruck()
		{
			List<int> requiredEntityList = new List<int>();
			
			if (null != mEventDetail && null != mEventDetail.mDayInfoMap && mEventDetail.mDayInfoMap.ContainsKey (mEventDetail.mCurrentDay)) {
				SCChefChallengeDayInfo dayInfo = mEventDetail.mDayInfoMap[mEventDetail.mCurrentDay];
				
				for(int i = 0; i < dayInfo.mDailyGoalItemInfoList.Count; ++i)
				{
					SCChefChallengeDailyGoalItemInfo goalItem = dayInfo.mDailyGoalItemInfoList[i];
					
					if(!goalItem.mCompleted && !requiredEntityList.Contains(goalItem.mGoalEntityId))
					{
						requiredEntityList.Add(goalItem.mGoalEntityId);		
					}
				}
			}

			return requiredEntityList;
		}

		/// <summary>
		/// Maps each unfinished goal id to its required count, summing duplicates. Crop goals are
		/// included as well as recipes.
		/// </summary>
		public Dictionary<uint,int> GetRevChefChallengeRecipeList()
		{
			Dictionary<uint,int> recipeList = new Dictionary<uint,int>();
			
			if (null != mEventDetail && null != mEventDetail.mDayInfoMap && mEventDetail.mDayInfoMap.ContainsKey (mEventDetail.mCurrentDay)) {
				SCChefChallengeDayInfo dayInfo = mEventDetail.mDayInfoMap[mEventDetail.mCurrentDay];
				
				for(int i = 0; i < dayInfo.mDailyGoalItemInfoList.Count; ++i)
				{
					SCChefChallengeDailyGoalItemInfo goalItem = dayInfo.mDailyGoalItemInfoList[i];
					
					if(!goalItem.mCompleted)
					{
						int count = goalItem.mGoalReqCnt ;
						
						if(!recipeList.ContainsKey((uint)goalItem.mGoalEntityId))
						{
							recipeList.Add((uint)goalItem.mGoalEntityId, count);				
						}
						else
						{
							recipeList[(uint)goalItem.mGoalEntityId] = recipeList[(uint)goalItem.mGoalEntityId] + count;
						}
					}
				}
			}

			return recipeList;
		}
		
		/// <summary>
		/// Frame, image and animation are applied only when the tagged child is first created. A
		/// later call with the same tag but a different image only makes the existing child
		/// visible.
		/// </summary>
		public void ShowEventIndicator(int inTag, Neuron.CRect inFrame, string inImagePath, string inAnimationName = "")
		{
			List<SCGameObject> bannerObj = SCGameObjectManager.Instance.GetGameObjectsOfEntityId (BANNER_ENTITY_ID);
			if (bannerObj.Count > 0) {
				SCGameObject objBanner = bannerObj[0];
				if (null != objBanner) {
					Neuron.CRenderElement renderElement = objBanner.GetRenderElementRef();

					Neuron.CRenderElement eventIndicatorRenderElement = renderElement.ChildWithTag(inTag);
					if (null == eventIndicatorRenderElement) {
						eventIndicatorRenderElement = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement(false);
						eventIndicatorRenderElement.SetTag (inTag);
						eventIndicatorRenderElement.SetIsVisible(true);
						eventIndicatorRenderElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
						eventIndicatorRenderElement.SetFrame(inFrame, false);
						renderElement.AddChild(eventIndicatorRenderElement,false);

						eventIndicatorRenderElement.RemoveAllChilds(false);
						eventIndicatorRenderElement.ClearGraphics();
						eventIndicatorRenderElement.SetGraphics(SCUtilities.GetStringArray(new string[] { inImagePath, null }));
						eventIndicatorRenderElement.SetColor (SCDefaults.SC_WHITE_COLOR);
						Neuron.CRenderElement.UpdateElement (eventIndicatorRenderElement);

						if (!string.IsNullOrEmpty (inAnimationName)) {
							SCSchemaManager.Instance.LoadGuideAnimationForElement (eventIndicatorRenderElement, inAnimationName, true, null);
						}
						eventIndicatorRenderElement.Release();
					}

					if (null != eventIndicatorRenderElement) {				
						eventIndicatorRenderElement.SetIsVisible(true);
					}

					
				} 
			}
		}
		
		public void RemoveEventIndicator(int inTag)
		{
			
			List<SCGameObject> bannerObj = SCGameObjectManager.Instance.GetGameObjectsOfEntityId (BANNER_ENTITY_ID);
			if (bannerObj.Count > 0) {
				SCGameObject objBanner = bannerObj[0];
				if (null != objBanner) {
					Neuron.CRenderElement renderElement = objBanner.GetRenderElementRef ();

					Neuron.CRenderElement eventIndicatorRenderElement = renderElement.ChildWithTag(inTag);
					if (null != eventIndicatorRenderElement) {
						eventIndicatorRenderElement.SetIsVisible(false);
						eventIndicatorRenderElement.RemoveFromParent();
					}
					
				} 
			}
		}
		
		/// <summary>
		/// Loads the prefab once. It stays hidden while it is positioned and attached, then becomes
		/// visible at the end. It also starts a looping animation on a fixed child path under the
		/// banner's parent game object, which must therefore exist.
		/// </summary>
		public void ShowEventComingSoonIndicator()
		{
			List<SCGameObject> bannerObj = SCGameObjectManager.Instance.GetGameObjectsOfEntityId (BANNER_ENTITY_ID);
			if (bannerObj.Count > 0) {
				SCGameObject objBanner = bannerObj[0];
				if (null != objBanner) {
					Neuron.CRenderElement renderElement = objBanner.GetRenderElementRef ();
					
					Neuron.CRenderElement comingSoonIndicatorRenderElement = renderElement.ChildWithTag(SC_COMING_SOON_INDI_TAG);
					if (null == comingSoonIndicatorRenderElement) {
						comingSoonIndicatorRenderElement  = SCSchemaManager.Instance.LoadScenePrefab ("chef_challenge_coming_soon/chef_challenge_coming_soon", renderElement.SortingLayer, null, null);
						if (null != comingSoonIndicatorRenderElement) {
							comingSoonIndicatorRenderElement.SetTag (SC_COMING_SOON_INDI_TAG);
							comingSoonIndicatorRenderElement.SetIsVisible (true);
							comingSoonIndicatorRenderElement.SetColor (SCDefaults.SC_CLEAR_COLOR);
							comingSoonIndicatorRenderElement.ClearGraphics ();
							comingSoonIndicatorRenderElement.SetZOrder (100f);
							comingSoonIndicatorRenderElement.SetIsVisible (false);
							Neuron.CRect testFrame = comingSoonIndicatorRenderElement.GetFrame();
							testFrame.origin.x = 333;
							testFrame.origin.y = 790;
							comingSoonIndicatorRenderElement.SetFrame (testFrame, false);
							renderElement.AddChild (comingSoonIndicatorRenderElement, false);
							comingSoonIndicatorRenderElement.Release ();
							GameObject sneezeAnimObj = renderElement.mParGameObject.transform.GetChild(1).GetChild(1).GetChild(0).GetChild(0).gameObject;
							if (null != sneezeAnimObj) {
								sneezeAnimObj.transform.localScale = new Vector3(0.75f, -0.75f, 1);
								Spine.Unity.SkeletonAnimation skeletonAnim = sneezeAnimObj.GetComponent<Spine.Unity.SkeletonAnimation>();
								if(skeletonAnim != null){
									skeletonAnim.AnimationState.SetAnimation(0, "animation", true);
								}
							}			
						}
					}
					
					if (null != comingSoonIndicatorRenderElement) {
						comingSoonIndicatorRenderElement.SetIsVisible (true);	
					}
				}
			}
		}
		
		public void RemoveEventComingSoonIndicator()
		{
			List<SCGameObject> bannerObj = SCGameObjectManager.Instance.GetGameObjectsOfEntityId (BANNER_ENTITY_ID);
			if (bannerObj.Count > 0) {
				SCGameObject objBanner = bannerObj[0];
				if (null != objBanner) {
					Neuron.CRenderElement renderElement = objBanner.GetRenderElementRef ();
					
					Neuron.CRenderElement comingSoonIndicatorRenderElement = renderElement.ChildWithTag(SC_COMING_SOON_INDI_TAG);
					if (null != comingSoonIndicatorRenderElement) {
						comingSoonIndicatorRenderElement.SetIsVisible (false);
						comingSoonIndicatorRenderElement.RemoveFromParent();
					}
				}
			}
		}
		
		/// <summary>
		/// Hides the indicator but keeps it attached, so showing it again does not reload the
		/// prefab.
		/// </summary>
		public void HideEventComingSoonIndicator()
		{
			List<SCGameObject> bannerObj = SCGameObjectManager.Instance.GetGameObjectsOfEntityId (BANNER_ENTITY_ID);
			if (bannerObj.Count > 0) {
				SCGameObject objBanner = bannerObj[0];
				if (null != objBanner) {
					Neuron.CRenderElement renderElement = objBanner.GetRenderElementRef ();
					
					Neuron.CRenderElement comingSoonIndicatorRenderElement = renderElement.ChildWithTag(SC_COMING_SOON_INDI_TAG);
					if (null != comingSoonIndicatorRenderElement) {
						comingSoonIndicatorRenderElement.SetIsVisible (false);
					}
				}
			}
		}
		
		/// <summary>
		/// Uses the SC_ACTIVE_INDI_TAG tag, which ResetBuildingIndicator does not remove. Only
		/// RemoveEventRefillIndicator clears it.
		/// </summary>
		public void ShowEventRefillIndicator()
		{
			List<SCGameObject> bannerObj = SCGameObjectManager.Instance.GetGameObjectsOfEntityId (BANNER_ENTITY_ID);

			if (bannerObj.Count > 0) {
				SCGameObject objBanner = bannerObj[0];
				if (null != objBanner) {
					Neuron.CRenderElement renderElement = objBanner.GetRenderElementRef ();
					Neuron.CRenderElement refillIndicatorRenderElement = renderElement.ChildWithTag(SC_ACTIVE_INDI_TAG);
					if (null == refillIndicatorRenderElement) {
						refillIndicatorRenderElement  = SCSchemaManager.Instance.LoadScenePrefab ("chef_challenge_wait/chef_challenge_wait", renderElement.SortingLayer, null, null);
						if (null != refillIndicatorRenderElement) {
							refillIndicatorRenderElement.SetTag (SC_ACTIVE_INDI_TAG);
							refillIndicatorRenderElement.SetIsVisible (true);
							refillIndicatorRenderElement.SetColor (SCDefaults.SC_CLEAR_COLOR);
							refillIndicatorRenderElement.ClearGraphics ();
							refillIndicatorRenderElement.SetZOrder (100f);
							refillIndicatorRenderElement.SetIsVisible (false);
							Neuron.CRect testFrame = refillIndicatorRenderElement.GetFrame();
							testFrame.origin.x = 333;
							testFrame.origin.y = 640;
							refillIndicatorRenderElement.SetFrame (testFrame, false);
							renderElement.AddChild (refillIndicatorRenderElement, false);
							refillIndicatorRenderElement.Release ();
							GameObject sneezeAnimObj = renderElement.mParGameObject.transform.GetChild(1).GetChild(1).GetChild(0).GetChild(0).gameObject;
							Spine.Unity.SkeletonAnimation skeletonAnim = sneezeAnimObj.GetComponent<Spine.Unity.SkeletonAnimation>();
							if(skeletonAnim != null){
								skeletonAnim.AnimationState.SetAnimation(0, "animation", true);
							}
						}
					}
					
					if (null != refillIndicatorRenderElement) {
						refillIndicatorRenderElement.SetIsVisible (true);	
					}
				}
			}
		}
		
		public void RemoveEventRefillIndicator()
		{
			List<SCGameObject> bannerObj = SCGameObjectManager.Instance.GetGameObjectsOfEntityId (BANNER_ENTITY_ID);
			if (bannerObj.Count > 0) {
				SCGameObject objBanner = bannerObj[0];
				if (null != objBanner) {
					Neuron.CRenderElement renderElement = objBanner.GetRenderElementRef ();
					
					Neuron.CRenderElement refillIndicatorRenderElement = renderElement.ChildWithTag(SC_ACTIVE_INDI_TAG);
					if (null != refillIndicatorRenderElement) {
						refillIndicatorRenderElement.SetIsVisible (false);
						refillIndicatorRenderElement.RemoveFromParent();
					}
				}
			}
		}

		/// <summary>
		/// The callout schema is loaded once. Its reward image, found by SC_CALLOUT_ITEM_TAG, is
		/// refreshed on every call.
		/// </summary>
		public void ShowRewardCallout()
		{		
			List<SCGameObject> bannerObj = SCGameObjectManager.Instance.GetGameObjectsOfEntityId (BANNER_ENTITY_ID);
			
			if (bannerObj.Count > 0) {
				SCGameObject objBanner = bannerObj[0];
				if (null != objBanner) {
					Neuron.CRenderElement renderElement = objBanner.GetRenderElementRef ();
					Neuron.CRenderElement calloutRenderElement = renderElement.ChildWithTag(SC_CALLOUT_SCHEME_TAG);
					if (null == calloutRenderElement) {
						
						calloutRenderElement = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement(false);
						SCSchemaManager.Instance.LoadSceneSchemaForElement(calloutRenderElement, SCGameObjectManager.Instance.GetTileMapScene().renderScene, "terrain/chef_challenge_callout");
						calloutRenderElement.SetTag (SC_CALLOUT_SCHEME_TAG);
						calloutRenderElement.SetIsVisible (true);
						calloutRenderElement.SetColor (SCDefaults.SC_CLEAR_COLOR);
						calloutRenderElement.ClearGraphics ();
						calloutRenderElement.SetZOrder (100f);
						calloutRenderElement.SetScaleValue(new Neuron.CPoint(calloutRenderElement.GetScaleValue().x * 0.75f, calloutRenderElement.GetScaleValue().y * 0.75f ));
						Neuron.CRect testFrame = calloutRenderElement.GetFrame();
						testFrame.origin.x = 282;
						testFrame.origin.y = 550;
						calloutRenderElement.SetFrame (testFrame, false);
						renderElement.AddChild (calloutRenderElement, false);
						calloutRenderElement.Release ();
						
						SCSchemaManager.Instance.LoadGuideAnimationForElement (calloutRenderElement, "guide/attribute_tutorial_bounce", true, null);
					}
					
					if (null != calloutRenderElement) {
						if(!calloutRenderElement.IsVisible()){
							calloutRenderElement.SetIsVisible (true);
						}
						Neuron.CRenderElement calloutRewardImageRenderElement = calloutRenderElement.ChildWithTag(SC_CALLOUT_ITEM_TAG, false);
						
						if (null != calloutRewardImageRenderElement) {
							calloutRewardImageRenderElement.ClearGraphics();
							string rewardItemImagePath = "assets/images/ui_graphics/chef_challenge/" + GetRewardItemName () + ".png";
							calloutRewardImageRenderElement.SetGraphics(SCUtilities.GetStringArray(new string[] { rewardItemImagePath, null }));
						}
					}
				}
			}
		}
		
		public void RemoveRewardCallout()
		{
			List<SCGameObject> bannerObj = SCGameObjectManager.Instance.GetGameObjectsOfEntityId (BANNER_ENTITY_ID);
			if (bannerObj.Count > 0) {
				SCGameObject objBanner = bannerObj[0];
				if (null != objBanner) {
					Neuron.CRenderElement renderElement = objBanner.GetRenderElementRef ();
					Neuron.CRenderElement calloutRenderElement = renderElement.ChildWithTag(SC_CALLOUT_SCHEME_TAG);
					if (null != calloutRenderElement) {						
						calloutRenderElement.SetIsVisible (false);	
						calloutRenderElement.RemoveFromParent ();	
					}
				}
			}
		}

		/// <summary>
		/// Schedules every local notification for the current event and reward state.
		/// </summary>
		public void AddChefChallengeRelatedNotifications()
		{
			AddAnyChefChallengeRewardUnlockNotification();
			CheckForAnyChefChallengeGeneratedRewardNotification();
			GenerateGoalResetNotification();
			GenerateRemainingTimeForGoalCompletionNotification();
		}

		/// <summary>
		/// Schedules reminders before the extended claim window closes. The thresholds are three
		/// configured percentages of the extension plus one fixed time. Each threshold still ahead
		/// fires at (remaining − threshold) seconds from now. Outside speedup the window end uses
		/// whole days, so an extension of 129600 s counts as 1 day.
		/// </summary>
		public void AddAnyChefChallengeRewardUnlockNotification()
		{
			if(null != mEventDetail && mEventDetail.mEventId > 0)
			{
				int eventDurationInDays = SCRevChefChallengeConfigManager.Instance().GetEventDurationInDays(mEventDetail.mEventId);
				double curTime = SCGameTimeManager.Instance().GetCurrentTime();
				int rewardExtInSec = SCRevChefChallengeConfigManager.Instance().GetExtentedRewardDuration(mEventDetail.mEventId);
				int eventDurationPlusExtDurationInDays = eventDurationInDays + rewardExtInSec/SCUtilities.SC_SECONDS_PER_DAY;
				double eventStartTime = GetChefChallengeEventStartTime();
				double eventEndInSec = SCGameTimeManager.Instance().GetDaysInSeconds(eventDurationInDays);
				double eventExtEndInSec = SCGameTimeManager.Instance().GetDaysInSeconds(eventDurationPlusExtDurationInDays);
				double timeFromEventStart = curTime - eventStartTime;

				if (SCGameVariablesConfigManager.Instance().HasChefChallengeSpeedupEnabled()) {
					eventEndInSec = (eventDurationInDays) * GetChefChallengeGoalDurationForUnitTesting();
					rewardExtInSec = SCRevChefChallengeConfigManager.Instance().GetExtentedRewardDuration(mEventDetail.mEventId)/SCUtilities.SC_SECONDS_PER_DAY*GetChefChallengeGoalDurationForUnitTesting();
					eventExtEndInSec = eventEndInSec + rewardExtInSec;
				}

				if(timeFromEventStart <= eventExtEndInSec)
				{
					double eventRemTime = eventExtEndInSec - timeFromEventStart;
					
					List<int> thresholdTimes = new List<int>();
					thresholdTimes.Add(rewardExtInSec*SCGameVariablesConfigManager.Instance().GetRevChefChallengeRewardUnlockPrimaryThreshold()/CHEF_CHALLENGE_PERCENT);
					thresholdTimes.Add(rewardExtInSec*SCGameVariablesConfigManager.Instance().GetRevChefChallengeRewardUnlockSecondaryThreshold()/CHEF_CHALLENGE_PERCENT);
					thresholdTimes.Add(rewardExtInSec*SCGameVariablesConfigManager.Instance().GetRevChefChallengeRewardUnlockTertiaryThreshold()/CHEF_CHALLENGE_PERCENT);
					thresholdTimes.Add(SCGameVariablesConfigManager.Instance().GetRevChefChallengeRewardUnlockNotifyThresholdTime());
					
					int notificationTime = 0;
					
					foreach(int thresholdTime in thresholdTimes)
					{
						if(eventRemTime > thresholdTime)
						{
							notificationTime = (int)(eventRemTime - thresholdTime);
							GenerateLocalNotificationForChefChallengeRewardUnlock(thresholdTime, notificationTime);
						}
					}
				}
				
			}
		}
		
		/// <summary>
		/// A localized string equal to its key counts as missing, and then nothing is scheduled.
		/// </summary>
		public void GenerateLocalNotificationForChefChallengeRewardUnlock(int thresholdDuration, int triggerTime)
		{
				string durationString = SCUtilities.GetShortStringForTime(thresholdDuration, false);			
				string nofitMsgToLocalize = CLocalizationManager.Instance().GetLocalizedStringForKey("LOC_NOTI_CHF_CHL_RWD_UNLK_TIM",string.Empty);
				
				if(nofitMsgToLocalize != "LOC_NOTI_CHF_CHL_RWD_UNLK_TIM")
				{
					SCLocalNotificationManager.Instance.GenerateLocalNotification(
						Neuron.CUtilities.CStringWithFormat(nofitMsgToLocalize, durationString)
						, triggerTime, 0);
				}
		}

		/// <summary>
		/// While reloading, schedules a notification for the moment the next reward becomes
		/// available. Booster types use their own text key.
		/// </summary>
		public void CheckForAnyChefChallengeGeneratedRewardNotification()
		{
			if( GetChefChallengeState() == SCChefChallengeEventState.eStateGeneratingReward 
			   && null != mEventRewardInfo && mEventRewardInfo.mRewardState == SCChefChallengeRewardState.eStateReloading)
			{
				double remainingTimeToAppearnce = GeRemainingTimeForNextRewardAppearence();
				
				if(remainingTimeToAppearnce > 0)
				{
					string notiLocString = "LOC_NOTI_CHF_CHLLN_REWD_RDY";
					
					switch (mEventRewardInfo.mRewardType) {
					case (int)SCChefChallengeFinalRewardType.eRewardTypeBoosterPerXP:
					case (int)SCChefChallengeFinalRewardType.eRewardTypeBoosterPerCoin:
					case (int)SCChefChallengeFinalRewardType.eRewardTypeBoosterFasterCooking:
					case (int)SCChefChallengeFinalRewardType.eRewardTypeBoosterFasterGoodies:
						notiLocString = "LOC_NOTI_CHF_CHLLN_BOOST_REWD_RDY";
						break;
					default:
						notiLocString = "LOC_NOTI_CHF_CHLLN_REWD_RDY";
						break;
					}				
					
					string nofitMsgToLocalize = CLocalizationManager.Instance().GetLocalizedStringForKey(notiLocString,string.Empty);
					
					if(nofitMsgToLocalize != notiLocString)
					{
						SCLocalNotificationManager.Instance.GenerateLocalNotification(nofitMsgToLocalize, remainingTimeToAppearnce, 0);
					}
				}
			}			
		}

		/// <summary>
		/// One notification per remaining day. The first fires a quarter-day after today ends, and
		/// each later one a full day after the one before. The last day uses its own text. For
		/// example, a day of 86400 s with 10000 s left gives 31600, then 118000.
		/// </summary>
		public void GenerateGoalResetNotification()
		{
			if(null != mEventDetail && mEventDetail.mEventId > 0)
			{
				int elapsedTimeInSeconds = 0;
				int notificationCount = 0;
				int dayNumber = mEventDetail.mCurrentDay;
				
				int eventDurationInDays = SCRevChefChallengeConfigManager.Instance().GetEventDurationInDays(mEventDetail.mEventId);
				double currTime = SCGameTimeManager.Instance().GetCurrentTime();
				double goalStartTime = GetChefChallengeGoalStartTimeForDay(GetChefChallengeCurrentDayNumber());
				int goalDurationInSecs = Instance().GetChefChallengeGoalDuration();
				double remainingTime = goalDurationInSecs - SCUtilities.GetTimeDifferenceInSeconds(currTime, goalStartTime);

				for(int i = dayNumber+1;i <= eventDurationInDays;++i)
				{
					string nofitMsgToLocalize = "LOC_NOTI_DLY_REV_CAL_NEW_GOALS";
					string nofitMsgTempl = CLocalizationManager.Instance().GetLocalizedStringForKey(nofitMsgToLocalize,string.Empty);
					
					string msg = Neuron.CUtilities.CStringWithFormat(nofitMsgTempl, i);
					
					if(i == eventDurationInDays)
					{
						nofitMsgToLocalize = "LOC_NOTI_DLY_REV_CAL_LAST_GOAL";
						msg = CLocalizationManager.Instance().GetLocalizedStringForKey(nofitMsgToLocalize,string.Empty);
					}
					
					if(++notificationCount == 1)
					{
						elapsedTimeInSeconds = (int)(remainingTime + goalDurationInSecs/4);
					}
					else
					{
						elapsedTimeInSeconds = elapsedTimeInSeconds + goalDurationInSecs;
					}
					
					if(msg != nofitMsgToLocalize)
					{
						SCLocalNotificationManager.Instance.GenerateLocalNotification(msg, elapsedTimeInSeconds, 0);
					}
				}
			}
		}

		/// <summary>
		/// Reminders at half, a quarter and one hour of the day left, measured from the aligned day
		/// start. They are skipped when today's goals are done, when the text is not localized, or
		/// when the moment has passed. For example, with 20000 s elapsed, the half-day reminder
		/// fires in 86400 − 43200 − 20000 = 23200 s.
		/// </summary>
		public void GenerateRemainingTimeForGoalCompletionNotification()
		{
			if(null != mEventDetail && mEventDetail.mEventId > 0)
			{
				string nofitMsgToLocalize = string.Empty;
				int elapsedTimeInSeconds = 0;
				int goalDurationInSecs = Instance().GetChefChallengeGoalDuration();
				int dayNumber = mEventDetail.mCurrentDay;
				
				double currTime = SCGameTimeManager.Instance().GetCurrentTime();
				double goalStartTime = GetChefChallengeGoalStartTimeForDay(GetChefChallengeCurrentDayNumber());

				//notification for remaining time
				List<int> remainingTimesToAppear = new List<int>();
				remainingTimesToAppear.Add(goalDurationInSecs/2);
				remainingTimesToAppear.Add(goalDurationInSecs/4);
				remainingTimesToAppear.Add(SCUtilities.SC_SECONDS_PER_HOUR);
				

				nofitMsgToLocalize = "LOC_NOTI_DLY_REV_CAL_50_REM_TIM";
				string nofitMsgTempl = CLocalizationManager.Instance().GetLocalizedStringForKey(nofitMsgToLocalize,string.Empty);

				bool showReminder = true;

				if(GetChefChallengeGoalStatusForDay(dayNumber) == GOAL_STATUS_COMPLETED)
				{
					showReminder = false;
				}
				
				foreach(int remainingTime in remainingTimesToAppear)
				{
					elapsedTimeInSeconds = (int)(goalDurationInSecs - remainingTime - SCUtilities.GetTimeDifferenceInSeconds(currTime, goalStartTime));
					
					if(showReminder && (nofitMsgToLocalize != nofitMsgTempl) && elapsedTimeInSeconds > 0)
					{
						string remTimeString = SCUtilities.GetShortStringForTime(remainingTime,false);
						
						SCLocalNotificationManager.Instance.GenerateLocalNotification(Neuron.CUtilities.CStringWithFormat(nofitMsgTempl, remTimeString), elapsedTimeInSeconds, 0);
					}
				}
			}
		}

		/// <summary>
		/// Returns 0 unless the reward is being credited.
		/// </summary>
		public int GetRewardCreditingRemainingTime()
		{
			int timeRemaining = 0;
			if(null != mEventRewardInfo && mEventRewardInfo.mRewardState == SCChefChallengeRewardState.eStateCrediting)
			{
				timeRemaining = SCRevChefChallengeConfigManager.Instance().GetFinalRewardAmtOrDura(mEventRewardInfo.mEventId, IsUsingSecondaryReward()) - GetTimeElapsedToRewardCreditTime();
			}
			return timeRemaining;
		}

		public int GetRewardCreditingRemaingAmount()
		{
			int amtRemaining = 0;
			if(null != mEventRewardInfo && mEventRewardInfo.mRewardState == SCChefChallengeRewardState.eStateCrediting)
			{
				amtRemaining = SCRevChefChallengeConfigManager.Instance().GetFinalRewardAmtOrDura(mEventRewardInfo.mEventId, IsUsingSecondaryReward()) - mEventRewardInfo.mRwdCreditedCount;
			}
			return amtRemaining;
		}

		public int GetChefChallengeEventIdForReward()
		{
			int id = 0;
			if(null != mEventRewardInfo)
			{
				id = mEventRewardInfo.mEventId;
			}
			else if(null != mEventStateInfo)
			{
				id = mEventStateInfo.mEventId;
			}

			return id;
		}

		/// <summary>
		/// Returns 0 unless the reward is reloading. It can be negative once the period has passed
		/// without UpdateRewardReloadingState running.
		/// </summary>
		public double GeRemainingTimeForNextRewardAppearence()
		{
			double remainingTime = 0;
			if(null != mEventRewardInfo && mEventRewardInfo.mRewardState == SCChefChallengeRewardState.eStateReloading)
			{
				double currTime = SCGameTimeManager.Instance().GetCurrentTime();
				double rewGenStartTime = mEventRewardInfo.mRwdGenerationStartTime;
				int reloadingDurationInDays = SCRevChefChallengeConfigManager.Instance().GetFinalRewardFrequency(mEventRewardInfo.mEventId, IsUsingSecondaryReward());
				int reloadingDuration = reloadingDurationInDays * SCUtilities.SC_SECONDS_PER_DAY;

				if (SCGameVariablesConfigManager.Instance().HasChefChallengeSpeedupEnabled()) {
					rewGenStartTime = mEventRewardInfo.mRwdGenerationStartTime;
					reloadingDuration =  reloadingDurationInDays * GetChefChallengeGoalDurationForUnitTesting();
				}

				remainingTime = reloadingDuration - (currTime - rewGenStartTime);
			}
			return remainingTime; 
		}

		/// <summary>
		/// Builds the daily reward text. The argument order differs by type: discounts pass amount
		/// then percent, and boosters pass percent then a duration text. PIL has no case and yields
		/// an empty string.
		/// </summary>
		public string GetRewardDescriptionForDailyRewards()
		{
			string descString = string.Empty;
			string locString = string.Empty;
			
			int eventId = GetChefChallengeEventId();

			int rewARG = SCRevChefChallengeConfigManager.Instance().GetFinalRewardAmtOrDura(eventId, IsUsingSecondaryReward());
			int rewType = SCRevChefChallengeConfigManager.Instance().GetFinalRewardType(eventId, IsUsingSecondaryReward());
			int rewMulti = SCRevChefChallengeConfigManager.Instance().GetFinalRewardPercentOrMultiplier(eventId, IsUsingSecondaryReward());
			switch (rewType) {
			case (int)SCChefChallengeFinalRewardType.eRewardTypeAcademyPerDisc:
				locString = CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CHN_RWD_ADMY_DISC_ED",string.Empty);
				descString = Neuron.CUtilities.CStringWithFormat(locString, rewARG, rewMulti);
				break;
			case (int)SCChefChallengeFinalRewardType.eRewardTypeFreeAcademyUpgrades:
				locString = CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CHN_RWD_ADMY_UPG_ED",string.Empty);			
				descString = Neuron.CUtilities.CStringWithFormat(locString, rewARG);
				break;
			case (int)SCChefChallengeFinalRewardType.eRewardTypeXPRewards:
				locString = CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CHN_RWD_XP_ED",string.Empty);
				descString = Neuron.CUtilities.CStringWithFormat(locString, rewARG);
				break;
			case (int)SCChefChallengeFinalRewardType.eRewardTypeGoodieRewards:
				locString = CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CHN_RWD_GOODIE_ED",string.Empty);
				descString = Neuron.CUtilities.CStringWithFormat(locString, rewARG);	
				break;
			case (int)SCChefChallengeFinalRewardType.eRewardTypeBoosterPerXP:
				locString = CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CHN_RWD_BOOST_XP_ED",string.Empty);
				descString = Neuron.CUtilities.CStringWithFormat(locString, rewMulti, GetTimeDescriptionStringFor(rewARG));
				break;
			case (int)SCChefChallengeFinalRewardType.eRewardTypeBoosterPerCoin:
				locString = CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CHN_RWD_BOOST_COIN_ED",string.Empty);
				descString = Neuron.CUtilities.CStringWithFormat(locString, rewMulti,  GetTimeDescriptionStringFor(rewARG));
				break;
			case (int)SCChefChallengeFinalRewardType.eRewardTypeBoosterFasterCooking:
				locString = CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CHN_RWD_FST_COOK_ED",string.Empty);
				descString = Neuron.CUtilities.CStringWithFormat(locString, rewMulti,  GetTimeDescriptionStringFor(rewARG));
				break;
			case (int)SCChefChallengeFinalRewardType.eRewardTypeBoosterFasterGoodies:
				locString = CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CHN_RWD_FST_GOODIE_ED",string.Empty);
				descString = Neuron.CUtilities.CStringWithFormat(locString, rewMulti, GetTimeDescriptionStringFor(rewARG));
				break;
			case (int)SCChefChallengeFinalRewardType.eRewardTypeFreeRecipeOrCrop:
				locString = CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CHN_RWD_FREE_ITEM_ED",string.Empty);
				descString = Neuron.CUtilities.CStringWithFormat(locString, rewARG);		
				break;
			case (int)SCChefChallengeFinalRewardType.eRewardTypeFreeSkipOrSpeedup:
				locString = CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CHN_RWD_SPEED_UP_ED",string.Empty);
				descString = Neuron.CUtilities.CStringWithFormat(locString, rewARG);		
				break;
			case (int)SCChefChallengeFinalRewardType.eRewardTypeWorkshopPerDisc:
				locString = CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CHN_RWD_WRKSP_DISC_ED",string.Empty);
				descString = Neuron.CUtilities.CStringWithFormat(locString, rewARG, rewMulti);		
				break;
			case (int)SCChefChallengeFinalRewardType.eRewardTypeFreeWorkshopUpgrades:
				locString = CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CHN_RWD_WRKSP_UPG_ED",string.Empty);
				descString = Neuron.CUtilities.CStringWithFormat(locString, rewARG);
				break;
			}
			
			return descString;
		}
		
		/// <summary>
		/// Like GetRewardDescriptionForDailyRewards, but adds the reload frequency in days. For
		/// discounts, frequency comes before percent.
		/// </summary>
		public string GetRewardDescriptionStringForPeriodlyRewards()
		{
			string descString = string.Empty;
			string locString = string.Empty;
			
			int eventId = GetChefChallengeEventId();

			int rewARG = SCRevChefChallengeConfigManager.Instance().GetFinalRewardAmtOrDura(eventId, IsUsingSecondaryReward());
			int rewMulti = SCRevChefChallengeConfigManager.Instance().GetFinalRewardPercentOrMultiplier(eventId, IsUsingSecondaryReward());
			int rewType = SCRevChefChallengeConfigManager.Instance().GetFinalRewardType(eventId, IsUsingSecondaryReward());
			int rewFreq = SCRevChefChallengeConfigManager.Instance().GetFinalRewardFrequency(eventId, IsUsingSecondaryReward());
			
			switch (rewType) {
			case (int)SCChefChallengeFinalRewardType.eRewardTypeAcademyPerDisc:
				locString = CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CHN_RWD_ADMY_DISC",string.Empty);
				descString = Neuron.CUtilities.CStringWithFormat(locString, rewFreq, rewMulti);
				break;
			case (int)SCChefChallengeFinalRewardType.eRewardTypeFreeAcademyUpgrades:
				locString = CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CHN_RWD_ADMY_UPG",string.Empty);			
				descString = Neuron.CUtilities.CStringWithFormat(locString, rewARG, rewFreq);
				break;
			case (int)SCChefChallengeFinalRewardType.eRewardTypeXPRewards:
				locString = CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CHN_RWD_XP",string.Empty);
				descString = Neuron.CUtilities.CStringWithFormat(locString, rewARG, rewFreq);
				break;
			case (int)SCChefChallengeFinalRewardType.eRewardTypeGoodieRewards:
				locString = CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CHN_RWD_GOODIE",string.Empty);
				descString = Neuron.CUtilities.CStringWithFormat(locString, rewARG, rewFreq);	
				break;
			case (int)SCChefChallengeFinalRewardType.eRewardTypeBoosterPerXP:
				locString = CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CHN_RWD_BOOST_XP",string.Empty);
				descString = Neuron.CUtilities.CStringWithFormat(locString, rewMulti, GetTimeDescriptionStringFor(rewARG), rewFreq);
				break;
			case (int)SCChefChallengeFinalRewardType.eRewardTypeBoosterPerCoin:
				locString = CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CHN_RWD_BOOST_COIN",string.Empty);
				descString = Neuron.CUtilities.CStringWithFormat(locString, rewMulti,  GetTimeDescriptionStringFor(rewARG), rewFreq);
				break;
			case (int)SCChefChallengeFinalRewardType.eRewardTypeBoosterFasterCooking:
				locString = CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CHN_RWD_FST_COOK",string.Empty);
				descString = Neuron.CUtilities.CStringWithFormat(locString, rewMulti,  GetTimeDescriptionStringFor(rewARG), rewFreq);
				break;
			case (int)SCChefChallengeFinalRewardType.eRewardTypeBoosterFasterGoodies:
				locString = CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CHN_RWD_FST_GOODIE",string.Empty);
				descString = Neuron.CUtilities.CStringWithFormat(locString, rewMulti, GetTimeDescriptionStringFor(rewARG), rewFreq);
				break;
			case (int)SCChefChallengeFinalRewardType.eRewardTypeFreeRecipeOrCrop:
				locString = CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CHN_RWD_FREE_ITEM",string.Empty);
				descString = Neuron.CUtilities.CStringWithFormat(locString, rewARG, rewFreq);		
				break;
			case (int)SCChefChallengeFinalRewardType.eRewardTypeFreeSkipOrSpeedup:
				locString = CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CHN_RWD_SPEED_UP",string.Empty);
				descString = Neuron.CUtilities.CStringWithFormat(locString, rewARG, rewFreq);		
				break;
			case (int)SCChefChallengeFinalRewardType.eRewardTypeWorkshopPerDisc:
				locString = CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CHN_RWD_WRKSP_DISC",string.Empty);
				descString = Neuron.CUtilities.CStringWithFormat(locString, rewFreq, rewMulti);		
				break;
			case (int)SCChefChallengeFinalRewardType.eRewardTypeFreeWorkshopUpgrades:
				locString = CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CHN_RWD_WRKSP_UPG",string.Empty);
				descString = Neuron.CUtilities.CStringWithFormat(locString, rewARG, rewFreq);
				break;
			}
			return descString;
		}
		
		/// <summary>
		/// Shows the two largest non-zero units with singular or plural words. For example, 90000
		/// becomes 1 day 1 hour, 5400 becomes 1 hour 30 minutes, and 75 becomes 1 minute 15
		/// seconds. Two or more minutes with no hours drop the seconds.
		/// </summary>
		private string GetTimeDescriptionStringFor(double inSeconds)
		{
			int numOfDays = (int)(inSeconds/SCUtilities.SC_SECONDS_PER_DAY);
			double remTime = inSeconds % SCUtilities.SC_SECONDS_PER_DAY;
			int numOfHrs = (int)(remTime/SCUtilities.SC_SECONDS_PER_HOUR);
			remTime = remTime % SCUtilities.SC_SECONDS_PER_HOUR;
			int numOfMin = (int)(remTime/SCUtilities.SC_SECONDS_PER_MINUTE);
			remTime = remTime % SCUtilities.SC_SECONDS_PER_MINUTE;
			int numOfSec = (int) remTime;
			
			string days = CLocalizationManager.Instance ().GetLocalizedStringForKey ("SC_STRING_DAYS", string.Empty);
			string day = CLocalizationManager.Instance ().GetLocalizedStringForKey ("SC_STRING_DAY", string.Empty);
			string hours = CLocalizationManager.Instance ().GetLocalizedStringForKey ("SC_STRING_HOURS", string.Empty);
			string hour = CLocalizationManager.Instance ().GetLocalizedStringForKey ("SC_STRING_HOUR", string.Empty);
			string minutes = CLocalizationManager.Instance ().GetLocalizedStringForKey ("SC_STRING_MINUTES", string.Empty);
			string minute = CLocalizationManager.Instance ().GetLocalizedStringForKey ("SC_STRING_MINUTE", string.Empty);
			string seconds = CLocalizationManager.Instance ().GetLocalizedStringForKey ("SC_STRING_SECONDS", string.Empty);
			
			string result = string.Empty;
			
			if(numOfDays > 1)
			{
				if(numOfHrs > 1)
				{
					result = string.Format("{0} {1} {2} {3}", numOfDays, days, numOfHrs, hours);
				}
				else if(numOfHrs > 0)
				{
					result = string.Format("{0} {1} {2} {3}", numOfDays, days, numOfHrs, hour);
				}
				else
				{
					result = string.Format("{0} {1}", numOfDays, days);
				}
			}
			else if(numOfDays > 0)
			{
				if(numOfHrs > 1)
				{
					result = string.Format("{0} {1} {2} {3}", numOfDays, day, numOfHrs, hours);
				}
				else if(numOfHrs > 0)
				{
					result = string.Format("{0} {1} {2} {3}", numOfDays, day, numOfHrs, hour);
				}
				else
				{
					result = string.Format("{0} {1}", numOfDays, day);
				}
			}
			else if(numOfHrs > 1)
			{
				if(numOfMin > 1)
				{
					result = string.Format("{0} {1} {2} {3}", numOfHrs, hours, numOfMin, minutes);
				}
				else if(numOfMin > 0)
				{
					result = string.Format("{0} {1} {2} {3}", numOfHrs, hours, numOfMin, minute);
				}
				else
				{
					result = string.Format("{0} {1}", numOfHrs, hours);
				}
			}
			else if(numOfHrs > 0)
			{
				if(numOfMin > 1)
				{
					result = string.Format("{0} {1} {2} {3}", numOfHrs, hour, numOfMin, minutes);
				}
				else if(numOfMin > 0)
				{
					result = string.Format("{0} {1} {2} {3}", numOfHrs, hour, numOfMin, minute);
				}
				else
				{
					result = string.Format("{0} {1}", numOfHrs, hour);
				}
			}
			else if(numOfMin > 1)
			{
				result = string.Format("{0} {1}", numOfMin, minutes);
			}
			else if(numOfMin > 0)
			{
				result = string.Format("{0} {1} {2} {3}", numOfMin, minute, numOfSec, seconds);
			}
			else
			{
				result = string.Format("{0} {1}", numOfSec, seconds);
			}
			return result;
		}

		//APSALAR functions
		public void SendChefChallengeApsalarEvents(ChefChallengeApsalarEventType attributeType)
		{
			// Level is padded to three digits, so level 7 on day 3 yields "Level_007_3_1".
			// Goal_Completed is sent when the collected keys equal the event's length in days,
			// which needs the key increment to happen before this call.
			switch (attributeType) {
			case ChefChallengeApsalarEventType.eDailyGoalsCompleted:
				{
					string level = string.Format("{0:000}", (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber());
					int day = GetChefChallengeCurrentDayNumber();
					SingularSDK.Event(SCEventNames.CHEF_CHALLENGE_EVENT, new object[]{"Daily_Goals_Completed", "Level_" + level + "_" + day + "_1"});
					
					if (GetCollectedKeyCount () == SCRevChefChallengeConfigManager.Instance ().GetEventDurationInDays (GetChefChallengeEventId ())) {
						SingularSDK.Event(SCEventNames.CHEF_CHALLENGE_EVENT, new object[]{"Goal_Completed", "Level_" + level});
					}
					break;
				}
			case ChefChallengeApsalarEventType.eRewardClaimed:
				{
					string level = string.Format("{0:000}", (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber());
					SingularSDK.Event(SCEventNames.CHEF_CHALLENGE_EVENT, new object[]{"Reward_Claimed", "Level_" + level});
					break;
				}
			}
		}
		
		/// <summary>
		/// Returns the first unfinished goal's index. The same 0 is returned when goal 0 is
		/// unfinished, when all goals are done, or when there is no current day.
		/// </summary>
		public int FetchAnyInCompleteGoalIndex()
		{
			int index = 0;
			
			if(null != mEventDetail && mEventDetail.mDayInfoMap.ContainsKey(mEventDetail.mCurrentDay))
			{
				
				List<SCChefChallengeDailyGoalItemInfo> goalList = mEventDetail.mDayInfoMap[mEventDetail.mCurrentDay].mDailyGoalItemInfoList;
				
				for (int i = 0; i < goalList.Count; ++i)
				{
					if(!goalList[i].mCompleted)
					{
						index = i;
						break;
					}
				}
			}
			
			return index;
		}
	}
}

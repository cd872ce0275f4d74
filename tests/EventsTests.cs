using System.Collections.Generic;
using Neuron;
using StarChef;
using UnityEngine;
using Xunit;
using static Tests.Shared;

namespace Tests
{
	// Timed events: the chef challenge (J22), the daily calendar (J23), daily challenge goals and seasonal events (J24)
	// and the community event (J26), fed with config in the JSON shape SCGameConfigManager hands the config managers.
	public class EventsTests
	{
		const double Day = 86400;

		// A fresh level-1 profile and catalogue, with the game's one scene holding its UI scene (without its
		// prefab-wired controls), as the managers reach it through SCUserInterfaceManager.
		static void NewGame(params object[] inEntities)
		{
			PlayerLoop.Reset();
			SCUserDetailsManager.Instance.DeleteInstance();
			SCGameStateManager.Instance.DeleteInstance();
			SCGameVariablesConfigManager.Instance().InitFromJSON(D());
			SCGameEntityManager.Instance.InitFromJSON(L(inEntities));
			SCUserSceneManager.Instance().SetCurrentUserScene(SCUserSceneTag.eSCUserSceneSelf);
			SCTutorialManager.Instance().InitFromJSON(L());
			SCTutorialManager.Instance().LoadTutorialsInfoFromJSONObject(D("completed_tuts", L(321L, 381L, 385L)));
			MainScene(false);
			new GameObject("UI Camera") { tag = "UICamera" }.AddComponent<Camera>();
			GameObject canvas = new GameObject("Canvas");
			canvas.AddComponent<Canvas>();
			UserInterfaceScene ui = new GameObject().AddComponent<UserInterfaceScene>();
			canvas.AddComponent<SceneHandler>().mUserInterfaceScene = ui;
			SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene = ui;
		}

		// A dialog the UI scene finds already loaded, so it is shown again rather than built from its prefab.
		static void Loaded<T>(int inTag) where T : DialogScene
		{
			SceneHandler.Instance().AddScene(inTag, new GameObject().AddComponent<T>());
		}

		static Dictionary<string, object> Crop(long inId)
		{
			return D("id", inId, "sub_type", 2L, "unlock_at_level", 1L, "build_time", 600L);
		}

		// A chef challenge event (target: every player) in its entry window since an hour, with one crop goal a day.
		static Dictionary<string, object> ChefEvent(long inId, long inDays, params object[] inMore)
		{
			Dictionary<string, object> info = D("id", inId, "strt_dat", Now() - 3600, "end_dat", Now() + 5 * Day, "prev_dat", Now() - Day, "dura", inDays,
				"trgt_usr", 1L, "lvl_info", L(D("lvl_no", 1L, "no_of_recp_gols", 0L, "no_of_crp_gols", 1L, "diff_lvl", 1L)));
			for (int i = 0; i < inMore.Length; i += 2)
				info[(string)inMore[i]] = inMore[i + 1];
			return info;
		}

		static SCRevChefChallengeEventManager ChefChallenge(params object[] inEvents)
		{
			SCRevChefChallengeEventManager events = SCRevChefChallengeEventManager.Instance();
			events.DeleteInstance();
			events.ClearGoalRelatedDetails();
			SCRevChefChallengeConfigManager.Instance().InitFromJSON(D("chf_chall_evnt", L(inEvents)));
			SCUserDetailsManager.Instance.SetCanShowRevChefChallengeIntroDialog(false);
			return events;
		}

		// J22: an event in its entry window is set up (as the building tap of its intro tutorial does) with one crop goal a
		// day; handing in the crops completes the day, earns its key and, on the last day, unlocks the final reward;
		// collecting it starts the reward cycle with the configured reward type.
		[Fact]
		public void ChefChallengeDayGoalsEarnKeysAndUnlockTheFinalReward()
		{
			NewGame(Crop(4001));
			SCRevChefChallengeEventManager events = ChefChallenge(ChefEvent(7, 1, "strt_dat", Now() - Day, "end_dat", Now() + Day, "prev_dat", Now() - 2 * Day, "fnl_rwd_typ", 3L));
			Assert.True(events.HasAnyChefChallengeEvent());

			events.SetupChefChallengeEvent();
			Assert.Equal(SCChefChallengeEventState.eStateRunningEvent, events.GetChefChallengeState());
			Assert.Equal(1, events.GetChefChallengeDailyGoalItemCount());
			Assert.Equal(4001, events.GetChefChallengeGoalIdAtIndex(0));

			events.SetHasCompletedChefChallengeGoalItemAtIndex(0, true);
			new GameObject().AddComponent<RevChefChallengeGoalScene>().CheckAllGoalsAcheived();
			Assert.Equal(1, events.GetCollectedKeyCount());
			Assert.True(events.CheckGoalCompletedForCurrDay());
			events.CheckForEndOfEvent();
			Assert.Equal(SCChefChallengeEventState.eStateRewardUnlocking, events.GetChefChallengeState());

			events.ChefChallengeEventCompletedSuccessfully();
			Assert.Equal(SCChefChallengeEventState.eStateGeneratingReward, events.GetChefChallengeState());
			Assert.True(SCUserDetailsManager.Instance.HasShownChefChallengeEventWithId(7));
			Assert.Equal("reward_xp", events.GetRewardItemName());
		}
	
		// The calendar as a save from inDays days ago brings it back: its days started that much earlier.
		static void CalendarDaysLater(int inDays)
		{
			Dictionary<string, object> saved = new Dictionary<string, object>();
			SCDailyCalendarEventManager.Instance.SaveDailyCalendarEventDetailsToJSONWriter(saved, false, 0);
			saved = (Dictionary<string, object>)SCUtilities.Deserialize(SCUtilities.Serialize(saved));
			foreach (Dictionary<string, object> day in (List<object>)((Dictionary<string, object>)saved["dly_cal_det"])["dly_cal_day_inf_lst"])
			{
				day["day_str_tim"] = System.Convert.ToDouble(day["day_str_tim"]) - inDays * Day;
				day["gl_str_tim"] = System.Convert.ToDouble(day["gl_str_tim"]) - inDays * Day;
			}
			SCDailyCalendarEventManager.Instance.LoadSavedDailyCalendarEventDetails(saved);
		}

		static SCDailyCalendarEventManager Calendar(long inId, long inDays, long inRewardDay)
		{
			SCDailyCalendarEventManager calendar = SCDailyCalendarEventManager.Instance;
			calendar.DeleteInstance();
			SCDailyCalendarEventConfigManager.Instance.InitFromJSON(D("cal_evnt", L(D("cal_evnt_id", inId, "cal_evnt_trgt", 1L, "evnt_strt_dat", Now() - Day,
				"evnt_end_dat", Now() + 5 * Day, "no_of_days", inDays, "redu_evnt_time", L(), "rewd_day_info", L(D("day", inRewardDay, "type", 1L, "bund_lvl_inf", L(D("lvl_no", 1L, "bund_typ", 4L, "bund_size", 5L)))),
				"cal_evnt_lvl_info", L(D("lvl_no", 1L, "no_of_recp_gols", 0L, "no_of_crp_gols", 1L, "min_cef_hat", 10L, "max_cef_hat", 30L, "cef_hat_ad_fac", 50L))))));
			return calendar;
		}

		// J23: a calendar event in its entry window is set up (as the HUD check does on launch) with its days, day one's
		// crop goal and chef-hat reward, and the mystery box of a reward day; handing in the goal's crops completes the
		// day, which unlocks that day's box at the price of the hats earned so far plus the configured addition.
		[Fact]
		public void DailyCalendarDayGoalUnlocksTheRewardDaysBox()
		{
			NewGame(Crop(4001));
			Loaded<ChefsChallengeBriefScene>(ChefsChallengeBriefScene.ASSET_BUNDLE_ID);
			SCDailyCalendarEventManager calendar = Calendar(3, 3, 1);
			Assert.True(calendar.HasAnyDailyCalendarEvent());

			calendar.SetupDailyCalendarEvent();
			Assert.True(calendar.IsShowingAnyDailyCalendarEvent());
			Assert.Equal(1, calendar.GetDailyCalendarGoalCount());
			Assert.Equal(4001, calendar.GetDailyCalendarGoalIdAtIndex(0));
			Assert.Equal(10, calendar.GetDailyCalendarChefHatRewardCountForDay(1));
			Assert.Equal(1, calendar.GetDailyCalendarBlockToCollectCount());
			Assert.Equal((int)SCDailyCalendarGoal.eSCDailyCalendarGoalLocked, calendar.GetDailyCalendarGoalStatusForDay(2));

			calendar.AddToDailyCalendarGoalItemAddedCntAtIndex(0, calendar.GetDailyCalendarGoalItemRequiredCountAtIndex(0));
			Assert.True(calendar.CheckAllGoalsCompleted());
			calendar.SetDayGoalComplete();
			Assert.True(calendar.CheckGoalCompletedForCurrDay());
			Assert.Equal((int)SCDailyCalendarDecorOrMystry.eSCDailyCalendarDecorOrMystryRewardStateActive, calendar.GetDailyCalendarDecorOrMystryRewardState(0));
			Assert.Equal(15, calendar.GetDailyCalendarDecorOrMystryRewardChefHatToSpend(0));
		}
	
		// J24: a daily challenge in its time window is offered; taking part (what its participate dialog does) builds its
		// harvest goal for the player's level with the configured count; handing in the crops completes it, and the
		// reward is the configured share of the items' sale value; a reload of the saved state keeps the progress.
		[Fact]
		public void DailyChallengeGoalIsBuiltRewardedAndKeptAcrossASave()
		{
			NewGame(D("id", 4001L, "sub_type", 2L, "unlock_at_level", 1L, "build_time", 600L, "max_sale_price", 30L));
			SCDailyChallengeGoalManager challenges = SCDailyChallengeGoalManager.Instance;
			challenges.ClearDailyChallengeGoalDetailList();
			SCDailyChallengeGoalConfigManager.Instance.InitFromJSON(D("daily_challenge_info", L(D("challenge_id", 41L, "challenge_dur", 3600L, "no_of_goal", 1L,
				"coin_rwd_per", 50L, "xp_factor", 10L, "daily_challenge_goal_info", L(D("daily_challenge_lvl_info", L(D("lvl", 1L, "typ", 2L, "cnt", 5L, "lst", L(4001L))))))),
				"daily_challenge_time", L(D("challenge_id", 41L, "start_tim", (long)Now() - 600, "end_tim", (long)(Now() + Day)))));
			Assert.Equal(41, challenges.GetPresentDailyChallengeGoalId());

			challenges.GenerateDailyChallengeGoalDetails(41);
			Assert.Equal(4001, challenges.GetGoalItemForEventIdAtIndex(41, 0));
			Assert.Equal(5, challenges.GetGoalItemReqCntForEventIdAtIndex(41, 0));
			Assert.False(challenges.CheckAllGoalsCompletedForEventId(41));
			challenges.AddToGoalItemAddedCntForEventIdAtIndex(41, 0, 5);
			Assert.True(challenges.CheckAllGoalsCompletedForEventId(41));
			Assert.Equal(75, challenges.CalculateCoinValue(41));

			Dictionary<string, object> saved = new Dictionary<string, object>();
			challenges.SaveDailyChallengeGoalDetailsToJSONWriter(saved, false, 0);
			challenges.ClearDailyChallengeGoalDetailList();
			challenges.LoadSavedDailyChallengeGoalDetails((Dictionary<string, object>)SCUtilities.Deserialize(SCUtilities.Serialize(saved)));
			Assert.Equal(5, challenges.GetGoalItemAddedCntForEventIdAtIndex(41, 0));
			Assert.True(challenges.CheckAllGoalsCompletedForEventId(41));
		}

		// The player joins community event inId (target 100 items, 10 of the player's own for the global event) through
		// the check the HUD makes and the server's answer to it.
		static SCCommunityEventManager JoinCommunityEvent(long inId)
		{
			SCCommunityEventManager.DeleteInstance();
			SCCommunityEventManager community = SCCommunityEventManager.Instance();
			SCCommunityEventConfigManager.Instance.LoadFromJson(D("es", L(D("id", inId, "t_t", 2L, "t", 1L, "l", 1L, "si_id", 4001L, "si_c", 100L,
				"s_t", Now() - 3600, "n_p_e_t", Now() + Day, "e_t", Now() + 2 * Day, "e_gs", L(D("l", 1L, "c", 10L))))));
			Assert.True(community.IsEventConfigActive(SCCommunityEventConfigManager.Instance.GetCommunityEventConfigWithId((int)inId)));
			Assert.False(community.IsParticipatingInCommunityEvent());
			community.CheckAndGenerateEvent();
			community.RequestDidComplete(D("message_type", 173L, "message_data", D("status", 301L, "ei", D("id", inId, "s", 1L, "s_c", 40L))));
			return community;
		}

		// J26: with an active community event the player qualifies for, the check asks the server for the event; its
		// answer makes the player a participant who can contribute; contributions past the eligibility goal put the
		// player in the global event, and the sync answer that confirms the same count clears the unsynced mark.
		[Fact]
		public void CommunityEventAnswerJoinsThePlayerAndTheSyncAnswerConfirmsContributions()
		{
			NewGame(Crop(4001));
			SCCommunityEventManager community = JoinCommunityEvent(5);
			SCCommunityEventInfo info = community.GetCommunityEventInfo();
			Assert.True(community.IsParticipatingInCommunityEvent());
			Assert.True(info.CanContribute());
			Assert.Equal(40, info.GetSinkCount());
			Assert.False(info.IsPlayerEligibleForGlobalEvent());

			info.GetPlayerInfo().SetSinkCount(12);
			info.SetNeedsToSyncServer(true);
			Assert.True(info.IsPlayerEligibleForGlobalEvent());
			community.RequestDidComplete(D("message_type", 175L, "message_data", D("status", 301L, "ei", D("pi", D("s_c", 11L)))));
			Assert.True(info.NeedsToSyncServer());
			community.RequestDidComplete(D("message_type", 175L, "message_data", D("status", 301L, "ei", D("pi", D("s_c", 12L)))));
			Assert.False(info.NeedsToSyncServer());
		}

		// J26: an answer about another event that is already ending is ignored; the joined event's status answers move it
		// to ending (no more contributions, nothing to claim yet) and ended (a reward to claim); claiming when the
		// community missed its target tells the eligible player so (the failure dialog, here already loaded) and closes
		// the event.
		[Fact]
		public void CommunityEventEndsAndAMissedTargetFailsTheClaim()
		{
			NewGame(Crop(4001));
			Loaded<CommunityEventFailureDialog>(15100);
			typeof(SCTileMapScene).GetField("mIsGameLoadingCompleted", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(SCUserInterfaceManager.Instance().GetGameScene(), true);
			SCCommunityEventManager community = JoinCommunityEvent(8);
			SCCommunityEventInfo info = community.GetCommunityEventInfo();
			info.GetPlayerInfo().SetSinkCount(12);

			community.RequestDidComplete(D("message_type", 173L, "message_data", D("status", 301L, "ei", D("id", 9L, "s", 2L))));
			Assert.Equal(8, info.GetId());
			community.RequestDidComplete(D("message_type", 174L, "message_data", D("status", 301L, "ei", D("id", 8L, "s", 2L, "s_c", 60L))));
			Assert.False(info.CanContribute());
			Assert.False(info.CanClaimReward());
			community.RequestDidComplete(D("message_type", 174L, "message_data", D("status", 301L, "ei", D("id", 8L, "s", 3L))));
			Assert.True(info.CanClaimReward());
			Assert.False(info.CanClaimSuccessfulReward());

			community.CheckAndRewardPlayer(inObject => { });
			Assert.True(info.HasRewarded());
			Assert.False(community.IsParticipatingInCommunityEvent());
		}

		// J24: a recipe goal's configured count is a cooking time, turned into the cooks of the chosen recipe that fit
		// it (capped at 6); the next challenge built from the same config asks the same again.
		[Fact]
		public void EveryDailyChallengeTurnsItsCookingTimeIntoCooks()
		{
			NewGame(D("id", 7001L, "sub_type", 1L, "unlock_at_level", 1L, "build_time", 900L), D("id", 7002L, "sub_type", 1L, "unlock_at_level", 1L, "build_time", 900L));
			SCUserDetailsManager.Instance.SetCurrentLevelNumber(3);
			SCGameStateManager.Instance.AddToCookedOnceRecipes(7001);
			SCGameStateManager.Instance.AddToCookedOnceRecipes(7002);
			SCDailyChallengeGoalManager challenges = SCDailyChallengeGoalManager.Instance;
			SCDailyChallengeGoalConfigManager.Instance.InitFromJSON(D("daily_challenge_info", L(D("challenge_id", 42L, "no_of_goal", 1L,
				"daily_challenge_goal_info", L(D("daily_challenge_lvl_info", L(D("lvl", 1L, "offset", 5L, "typ", 1L, "cnt", 3600L))))))));

			for (int i = 0; i < 2; i++)
			{
				challenges.ClearDailyChallengeGoalDetailList();
				challenges.GenerateDailyChallengeGoalDetails(42);
				Assert.Equal(4, challenges.GetGoalItemReqCntForEventIdAtIndex(42, 0));
			}
		}
	
		// J22: the entry window wins over a preview listed before it, and an event already shown is passed over; an
		// academy (workshop) final reward falls back to the secondary one while the academy (workshop) is locked.
		[Fact]
		public void ChefChallengeConfigPicksTheEventAndTheRewardThePlayerCanUse()
		{
			NewGame(D("id", 10187L, "sub_type", 1L, "unlock_at_level", 10L), D("id", 10190L, "sub_type", 1L, "unlock_at_level", 1L));
			SCRevChefChallengeConfigManager config = SCRevChefChallengeConfigManager.Instance();
			ChefChallenge(ChefEvent(1, 3, "prev_dat", Now() - 3600, "strt_dat", Now() + 3600), ChefEvent(2, 3, "fnl_rwd_typ", 1L, "snd_rwd_typ", 3L),
				ChefEvent(3, 3, "fnl_rwd_typ", 11L, "snd_rwd_typ", 4L));

			Assert.Equal(2, config.GetCurrentEventId());
			Assert.True(config.ShouldUseSecondaryReward(2));
			Assert.Equal(3, config.GetFinalRewardType(2, config.ShouldUseSecondaryReward(2)));
			Assert.False(config.ShouldUseSecondaryReward(3));
			Assert.Equal(11, config.GetFinalRewardType(3, config.ShouldUseSecondaryReward(3)));
			SCUserDetailsManager.Instance.AddToCompletedChefChallengeEventId(2);
			Assert.Equal(3, config.GetCurrentEventId());
			SCUserDetailsManager.Instance.AddToCompletedChefChallengeEventId(3);
			Assert.Equal(1, config.GetCurrentEventId());
			Assert.True(config.IsPreviewPeriodOfChefChallengeEvent());
			Assert.False(config.HasAnyChefChallengeEventToShow());
		}

		// J22: a day that ends with its goals undone is missed and the next day brings a goal other than yesterday's;
		// the saved event comes back on that day with its statuses.
		[Fact]
		public void ChefChallengeMissedDayMovesOnToANewGoalAndIsSaved()
		{
			NewGame(Crop(4001), Crop(4002));
			SCRevChefChallengeEventManager events = ChefChallenge(ChefEvent(71, 3));
			events.SetupChefChallengeEvent();
			int firstGoal = events.GetChefChallengeGoalIdAtIndex(0);
			events.SetChefChallengeGoalStartTimeForDay(1, events.GetChefChallengeGoalStartTimeForDay(1) - Day);

			events.CheckForRevChefChallengeEvent();
			Assert.Equal(2, events.GetChefChallengeCurrentDayNumber());
			Assert.Equal((int)SCChefChallengeDailyGoalStatus.eSCStatusFailed, events.GetChefChallengeGoalStatusForDay(1));
			Assert.Equal((int)SCChefChallengeDailyGoalStatus.eSCStatusActive, events.GetChefChallengeGoalStatusForDay(2));
			Assert.Equal(1, events.GetChefChallengeDailyGoalItemCount());
			Assert.NotEqual(firstGoal, events.GetChefChallengeGoalIdAtIndex(0));

			Dictionary<string, object> saved = new Dictionary<string, object>();
			events.SaveChefChallengeEventDetailsToJSONWriter(saved, false, 0);
			events.DeleteInstance();
			events.LoadSavedChefChallengeEvent((Dictionary<string, object>)SCUtilities.Deserialize(SCUtilities.Serialize(saved)));
			Assert.Equal(SCChefChallengeEventState.eStateRunningEvent, events.GetChefChallengeState());
			Assert.Equal(2, events.GetChefChallengeCurrentDayNumber());
			Assert.Equal((int)SCChefChallengeDailyGoalStatus.eSCStatusFailed, events.GetChefChallengeGoalStatusForDay(1));
			Assert.NotEqual(firstGoal, events.GetChefChallengeGoalIdAtIndex(0));
		}

		// J22: an event the config terminates while it runs shows the terminated dialog and ends, never to be offered again.
		[Fact]
		public void ChefChallengeTerminatedByConfigEnds()
		{
			NewGame(Crop(4001));
			Loaded<RevChefChallengeTerminatedDialog>(RevChefChallengeTerminatedDialog.ASSET_BUNDLE_ID);
			SCRevChefChallengeEventManager events = ChefChallenge(ChefEvent(72, 3));
			events.SetupChefChallengeEvent();
			SCRevChefChallengeConfigManager.Instance().InitFromJSON(D("chf_chall_evnt", L(ChefEvent(72, 3, "shd_termi", true))));

			events.CheckForRevChefChallengeEvent();
			Assert.True(SceneHandler.Instance().GetDialogScene(RevChefChallengeTerminatedDialog.ASSET_BUNDLE_ID).gameObject.activeSelf);
			Assert.Equal(SCChefChallengeEventState.eStateNotRunning, events.GetChefChallengeState());
			Assert.False(events.IsShowingAnyChefChallengeEvent());
			Assert.True(SCUserDetailsManager.Instance.HasShownChefChallengeEventWithId(72));
		}

		// J22: a counted final reward (free skips) is credited on claim and reloads once its uses are spent.
		[Fact]
		public void ChefChallengeCountedRewardReloadsWhenItsUsesAreSpent()
		{
			NewGame(Crop(4001));
			SCRevChefChallengeEventManager events = ChefChallenge(ChefEvent(73, 1, "fnl_rwd_typ", 10L, "rwd_lvl_info", L(D("lvl_no", 1L, "fnl_rwd_freq", 1L, "fnl_rwd_amt", 2L))));
			events.SetupChefChallengeEvent();
			events.ChefChallengeEventCompletedSuccessfully();
			Assert.False(events.IsEnabledRewardFreeSkipOrSpeedup());

			events.CreditChefChallengeReward();
			Assert.True(events.IsEnabledRewardFreeSkipOrSpeedup());
			events.AddToFreeSkipOrSpeedupCount();
			Assert.True(events.IsEnabledRewardFreeSkipOrSpeedup());
			events.AddToFreeSkipOrSpeedupCount();
			Assert.False(events.IsEnabledRewardFreeSkipOrSpeedup());
			events.UpdateRevChefChallengeEvent();
			Assert.Equal("reward_cook_speed", events.GetRewardItemName());
		}
	
		// J23: days that pass without their goal fail (the day that was on) or go unattempted (the days skipped), a
		// skipped reward day's box still unlocks, the day reached gets its goal; past the last day with a box not
		// collected, the event fails.
		[Fact]
		public void DailyCalendarSkippedDaysFailAndTheEventEndsInFailure()
		{
			NewGame(Crop(4001));
			Loaded<ChefsChallengeBriefScene>(ChefsChallengeBriefScene.ASSET_BUNDLE_ID);
			Loaded<ChefChallengeFailureScene>(ChefChallengeFailureScene.ASSET_BUNDLE_ID);
			SCDailyCalendarEventManager calendar = Calendar(31, 3, 2);
			calendar.SetupDailyCalendarEvent();
			SceneHandler.Instance().GetDialogScene(ChefChallengeFailureScene.ASSET_BUNDLE_ID).gameObject.SetActive(false);

			CalendarDaysLater(2);
			calendar.CheckForNewDay();
			Assert.Equal(3, calendar.GetDailyCalendarDayNumber());
			Assert.Equal((int)SCDailyCalendarGoal.eSCDailyCalendarGoalFailed, calendar.GetDailyCalendarGoalStatusForDay(1));
			Assert.Equal((int)SCDailyCalendarGoal.eSCDailyCalendarGoalNotAttempted, calendar.GetDailyCalendarGoalStatusForDay(2));
			Assert.Equal((int)SCDailyCalendarGoal.eSCDailyCalendarGoalActive, calendar.GetDailyCalendarGoalStatusForDay(3));
			Assert.Equal(10, calendar.GetDailyCalendarChefHatRewardCountForDay(2));
			Assert.Equal((int)SCDailyCalendarDecorOrMystry.eSCDailyCalendarDecorOrMystryRewardStateActive, calendar.GetDailyCalendarDecorOrMystryRewardState(0));
			Assert.Equal(1, calendar.GetDailyCalendarGoalCount());
			Assert.False(SceneHandler.Instance().GetDialogScene(ChefChallengeFailureScene.ASSET_BUNDLE_ID).gameObject.activeSelf);

			CalendarDaysLater(1);
			calendar.CheckForNewDay();
			Assert.True(SceneHandler.Instance().GetDialogScene(ChefChallengeFailureScene.ASSET_BUNDLE_ID).gameObject.activeSelf);
		}
	
		// J22: the server's answer to the friends' progress request (its reply carries the request's number, as the
		// daily calendar reads the same message) stores each friend's day; a failed status stores nothing.
		[Fact]
		public void ChefChallengeStoresTheFriendsProgressAnswer()
		{
			SCRevChefChallengeEventManager events = SCRevChefChallengeEventManager.Instance();
			events.GetFbFriendsProgress().Clear();
			events.ChefChallengeEventRequestDidComplete(D("message_type", 167L, "message_data", D("status", 302L, "progress", L(D("fbid", "f1", "day", 3L)))));
			Assert.Empty(events.GetFbFriendsProgress());
			events.ChefChallengeEventRequestDidComplete(D("message_type", 167L, "message_data", D("status", 301L, "progress", L(D("fbid", "f1", "day", 3L)))));
			Assert.Equal(3, events.GetFbFriendsProgress()["f1"]);
		}
	}
}

using System;
using System.Linq;
using Neuron;
using StarChef;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.Shared;

namespace Tests
{
	// Timed events from the start, on the shipped events' configs: the chef challenge (J22), the daily calendar (J23),
	// daily challenge goals and seasonal events (J24) and the community event (J26).
	public class EventsTests
	{
		const double Day = 86400;

		static double Now()
		{
			return (DateTime.UtcNow - DateTime.UnixEpoch).TotalSeconds;
		}

		// A returning player at level 15 (where the events unlock), past the first tutorials, with the new player's
		// stove and table, inCarrots carrots in storage and the saved game's parts inMore (JSON, ' for ").
		static string Player(int inCarrots, string inMore = "", string inTutorials = "")
		{
			return "{'completed_tuts':[10,60,117,130,135,141,142,143,144,145,146,211,213,1002" + inTutorials + "]," +
				"'u_details':{'level':15,'coins':500,'cash':30,'goodies':20,'shw_rev_chf_chllng_int_dlg':false}," +
				"'objects':[{'o_id':20001,'entity_id':1001,'o_position':[107,140],'o_state':2,'associated_chef_e_id':6001}," +
				"{'o_id':20002,'entity_id':3101,'o_position':[106,136],'sub_objects':[20003,20004]},{'o_id':20003,'entity_id':3201,'o_position':[106,135],'index_of_so':0}," +
				"{'o_id':20004,'entity_id':3201,'o_position':[106,137],'index_of_so':1,'is_object_flipped':1}]," +
				"'ingredients':[{'ingr_id':4550,'ingr_count':" + inCarrots + "}]" + inMore + "}";
		}

		// The chef challenge's tutorial steps, done.
		const string ChefChallengeTutorials = ",381,382,383,384,385,386,387,388";

		static SCRevChefChallengeEventManager ChefChallenge()
		{
			return SCRevChefChallengeEventManager.Instance();
		}

		static UserInterfaceScene Hud()
		{
			return SceneHandler.Instance().mUserInterfaceScene;
		}

		static SCGameObject ChefChallengeBuilding()
		{
			return SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10191).Single();
		}

		// The running chef challenge 1 on its last (third) day, the first two days' keys held: today asks for 4 carrots.
		static string ChefChallengeLastDay(double inNow)
		{
			string day = "{'d_n':%n,'d_s_t':%t,'g_s_t':%t,'gl_stat':%s,'dly_gl_info_lst':[%g]}";
			Func<int, double, int, string, string> Day = (n, t, s, g) => day.Replace("%n", n.ToString()).Replace("%t", t.ToString("R")).Replace("%s", s.ToString()).Replace("%g", g);
			return ",'chf_chall_evnt':{'evnt_id':1,'evnt_strt_tim':" + (inNow - 2 * EventsTests.Day).ToString("R") + ",'curr_day':3,'key_cnt':2,'day_info_lst':[" +
				Day(1, inNow - 2 * EventsTests.Day, 3, "") + "," + Day(2, inNow - EventsTests.Day, 3, "") + "," +
				Day(3, inNow, 1, "{'gl_typ':2,'gl_itm_id':4550,'gl_itm_req_cnt':4,'gl_comp':false}") + "]}," +
				"'chf_chall_stat_info':{'evnt_id':1,'chf_chall_stat':1},'chf_chall_gen_info':{'evnt_id':1,'usg_snd_rwd':false}";
		}

		// J22: a player who reaches the chef challenge's level sees its intro once; its ok starts the challenge's tutorial,
		// which leads to the building: the tap there starts the live challenge (1 of the shipped config), a day-one goal of a
		// crop the catalogue grows, and opens its calendar. Friends' progress is none while signed out of Facebook. The next
		// boot shows no intro and finds the challenge running.
		[Fact]
		public void ChefChallengeStartsFromItsIntroAndBuilding()
		{
			string root = NewFolder();
			NewProcess(folder =>
			{
				using (Boot(folder, Player(0).Replace(",'shw_rev_chf_chllng_int_dlg':false", ""), () => SceneHandler.Instance() != null && Open<RevChefChallengeIntroDialog>(RevChefChallengeIntroDialog.ASSET_BUNDLE_ID) != null))
				{
					PlayerLoop.Run(30);
					Click(Open<RevChefChallengeIntroDialog>(RevChefChallengeIntroDialog.ASSET_BUNDLE_ID).mOkButton, 60);
					Assert.Null(Open<RevChefChallengeIntroDialog>(RevChefChallengeIntroDialog.ASSET_BUNDLE_ID));
					Assert.True(SceneHandler.Instance().mTopMenu.gameObject.activeSelf);
					Assert.Equal(381u, SCTutorialManager.Instance().GetCurrentTutorialNumber());

					Tap(ChefChallengeBuilding(), 60);
					Assert.Equal(SCChefChallengeEventState.eStateRunningEvent, ChefChallenge().GetChefChallengeState());
					Assert.Equal(1, ChefChallenge().GetChefChallengeEventId());
					Assert.Equal(1, ChefChallenge().GetChefChallengeCurrentDayNumber());
					Assert.Equal(4550, ChefChallenge().GetChefChallengeGoalIdAtIndex(0));
					Assert.NotNull(Open<RevChefChallengeScene>(RevChefChallengeScene.ASSET_BUNDLE_ID));
					Assert.Empty(ChefChallenge().GetFbFriendsProgress());
					SCUserStateManager.Instance.DoImmediateSave();
					PlayerLoop.Run(30);
				}
			}, root);
			NewProcess(folder =>
			{
				using (Boot(folder))
				{
					PlayerLoop.Run(60);
					Assert.Null(SceneHandler.Instance().GetDialogScene(RevChefChallengeIntroDialog.ASSET_BUNDLE_ID));
					Assert.Equal(SCChefChallengeEventState.eStateRunningEvent, ChefChallenge().GetChefChallengeState());
					Assert.Equal(4550, ChefChallenge().GetChefChallengeGoalIdAtIndex(0));
				}
			}, root);
		}

		// J22: on the challenge's last day the building opens the calendar, the day opens its goal, and the hand-in takes the
		// carrots from storage; reopened, the met goal gives the day's key, whose collect ends the days: with every key held
		// the final reward unlocks, and its claim (the collect dialog, then the confirmation) credits the goodies it gives.
		[Fact]
		public void ChefChallengeGoalGivesTheKeyAndTheKeysTheReward()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Player(4, ChefChallengeLastDay(Now()), ChefChallengeTutorials)))
				{
					Tap(ChefChallengeBuilding(), 30);
					RevChefChallengeScene calendar = Open<RevChefChallengeScene>(RevChefChallengeScene.ASSET_BUNDLE_ID);
					Button today = calendar.mDateBlockScrollViewContent.GetComponentsInChildren<RevChefChallengeDateBlockCell>()[2].GetComponent<Button>();
					Click(today, 60);
					RevChefChallengeGoalScene goals = Open<RevChefChallengeGoalScene>(RevChefChallengeGoalScene.ASSET_BUNDLE_ID);
					RevChefChallengeGoalListItem carrots = goals.mGoalList.GetComponentInChildren<RevChefChallengeGoalListItem>();
					Click(carrots.mPackage.GetComponent<Button>(), 90);
					Assert.True(ChefChallenge().GetHasCompletedChefChallengeGoalItemAtIndex(0));
					Assert.False(SCGameStateManager.Instance.GetAvailableIngredients().ContainsKey(4550) && SCGameStateManager.Instance.GetAvailableIngredients()[4550] > 0);

					Click(goals.mCloseControl.GetComponent<Button>(), 60);
					Click(today, 60);
					PlayerLoop.Run(60);
					Assert.Equal(3, ChefChallenge().GetCollectedKeyCount());
					RevChefChallengeGoalCompletedScene key = Open<RevChefChallengeGoalCompletedScene>(RevChefChallengeGoalCompletedScene.ASSET_BUNDLE_ID);
					Click(key.mCollectButton, 150);
					Assert.Equal(SCChefChallengeEventState.eStateRewardUnlocking, ChefChallenge().GetChefChallengeState());

					Tap(ChefChallengeBuilding(), 60);
					RevChefChallengeRewardCollectDialog reward = Open<RevChefChallengeRewardCollectDialog>(RevChefChallengeRewardCollectDialog.ASSET_BUNDLE_ID);
					Click(reward.mClaimButton, 90);
					Assert.Equal(SCChefChallengeEventState.eStateGeneratingReward, ChefChallenge().GetChefChallengeState());
					Assert.True(SCUserDetailsManager.Instance.HasShownChefChallengeEventWithId(1));

					Tap(ChefChallengeBuilding(), 30);
					RevChefChallengeRewardClaimConfirmationDialog claim = Open<RevChefChallengeRewardClaimConfirmationDialog>(RevChefChallengeRewardClaimConfirmationDialog.ASSET_BUNDLE_ID);
					int goodies = (int)SCUserDetailsManager.Instance.GetGoodiesCount();
					Click(claim.mClaimButton, 60);
					EntityCollectionDialog collect = SceneHandler.Instance().GetDialogScene<EntityCollectionDialog>(30008);
					Click(collect.mBackBGGO.GetComponent<Button>(), 120);
					Assert.Equal(goodies + 5, (int)SCUserDetailsManager.Instance.GetGoodiesCount());
				}
			});
		}

		// J22: a player who has had the live challenge sees the next one coming: the building shows its coming-soon dialog
		// with the goal it will ask for.
		[Fact]
		public void ChefChallengeComingNextShowsComingSoon()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Player(0, "").Replace("'shw_rev_chf_chllng_int_dlg':false", "'shw_rev_chf_chllng_int_dlg':false,'chf_chall_comp_evnt_id':[1]")))
				{
					PlayerLoop.Run(60);
					Assert.Equal(SCChefChallengeEventState.eStateComingSoon, ChefChallenge().GetChefChallengeState());
					Tap(ChefChallengeBuilding(), 30);
					Assert.NotNull(Open<RevChefChallengeCommingSoonDialog>(RevChefChallengeCommingSoonDialog.ASSET_BUNDLE_ID));
					Assert.Equal(new[] { 4550 }, ChefChallenge().GetNextGoalItemList());
				}
			});
		}

		// J22: a running challenge that the config terminates (3) ends at the next check with the terminated dialog, whose claim
		// gives the config's goodies, and is never offered again; with the others had too, the building then tells the
		// challenge is inactive.
		[Fact]
		public void ChefChallengeTerminatedByTheConfigEndsAndLeavesItInactive()
		{
			NewProcess(_ =>
			{
				string running = ChefChallengeLastDay(Now()).Replace("'evnt_id':1", "'evnt_id':3");
				using (Boot(null, Player(0, running).Replace("'shw_rev_chf_chllng_int_dlg':false", "'shw_rev_chf_chllng_int_dlg':false,'chf_chall_comp_evnt_id':[1,2]")))
				{
					PlayerLoop.Run(60);
					Assert.NotNull(Open<RevChefChallengeTerminatedDialog>(RevChefChallengeTerminatedDialog.ASSET_BUNDLE_ID));
					Assert.Equal(SCChefChallengeEventState.eStateNotRunning, ChefChallenge().GetChefChallengeState());
					Assert.True(SCUserDetailsManager.Instance.HasShownChefChallengeEventWithId(3));
					Click(Open<RevChefChallengeTerminatedDialog>(RevChefChallengeTerminatedDialog.ASSET_BUNDLE_ID).mClaimButton, 120);
					Assert.Equal(25, (int)SCUserDetailsManager.Instance.GetGoodiesCount());

					Tap(ChefChallengeBuilding(), 30);
					Assert.NotNull(Open<RevChefChallengeInactiveDialog>(RevChefChallengeInactiveDialog.ASSET_BUNDLE_ID));
				}
			});
		}

		// J22: the final reward claimed with a key missing offers the bypass; paid in cash (the config's cash a key), the key
		// count is complete and the claim goes through.
		[Fact]
		public void ChefChallengeMissingKeyIsBoughtWithCash()
		{
			NewProcess(_ =>
			{
				string unlocking = ChefChallengeLastDay(Now() - Day).Replace("'chf_chall_stat':1", "'chf_chall_stat':2");
				using (Boot(null, Player(0, unlocking, ChefChallengeTutorials)))
				{
					Tap(ChefChallengeBuilding(), 60);
					RevChefChallengeRewardCollectDialog reward = Open<RevChefChallengeRewardCollectDialog>(RevChefChallengeRewardCollectDialog.ASSET_BUNDLE_ID);
					Click(reward.mClaimButton, 30);
					Assert.Equal(SCChefChallengeEventState.eStateRewardUnlocking, ChefChallenge().GetChefChallengeState());
					RevChefChallengeKeyBypassDialog bypass = Open<RevChefChallengeKeyBypassDialog>(RevChefChallengeKeyBypassDialog.ASSET_BUNDLE_ID);
					// Cash alone, or cash beside chef hats where the player's level has them; the second tap confirms.
					Button cash = bypass.mCashButton.gameObject.activeInHierarchy ? bypass.mCashButton : bypass.mOptionalCashButton;
					Click(cash);
					Click(cash, 30);
					Assert.Equal(20, (int)SCUserDetailsManager.Instance.GetCashCount());
					Assert.Equal(3, ChefChallenge().GetCollectedKeyCount());

					Click(reward.mClaimButton, 90);
					Assert.Equal(SCChefChallengeEventState.eStateGeneratingReward, ChefChallenge().GetChefChallengeState());
				}
			});
		}
	}
}

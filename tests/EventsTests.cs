using System;
using System.Linq;
using System.Reflection;
using Neuron;
using StarChef;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.Shared;

namespace Tests
{
	// Timed events from the start, on the shipped events' configs: the chef challenge, the daily calendar, daily
	// challenge goals and seasonal events and the community event.
	public class EventsTests
	{
		const double Day = 86400;

		static double Now()
		{
			return (DateTime.UtcNow - DateTime.UnixEpoch).TotalSeconds;
		}

		// A returning player at level inLevel (the chef challenge unlocks at 15, the calendar at 16, daily challenges at 17,
		// the community event at 18), past the first tutorials (the fortune hut's of level 5 among them) and intros (the cuisine
		// intro of level 7's cheese toast, the academy's and workshop's), whose offer of the first level has run out and who is
		// being offered the booster pack since just now, with the new player's stove and table, inCarrots carrots in storage and
		// the saved game's parts inMore (JSON, ' for "); past 15 the player has had the chef challenges, past 16 the calendar.
		static string Player(int inCarrots, string inMore = "", int inLevel = 15, string inDetails = "")
		{
			return "{'completed_tuts':[10,60,117,130,135,141,142,143,144,145,146,211,212,213,1002]," +
				"'u_details':{'level':" + inLevel + ",'star':2,'coins':500,'cash':30,'goodies':20,'shw_rev_chf_chllng_int_dlg':false,'shw_pil_intro_dlg':false," +
				"'shw_admy_intro_dlg':false,'shw_wrksp_intro_dlg':false,'cuisine_intro_shown_ids':[1],'completed_offer_pack':['offer_pack_1']," +
				"'booster_pck_inf':{'id':1,'disp_dur':86400,'disp_st_tme':" + (long)Now() + "}" +
				(inLevel > 15 ? ",'chf_chall_comp_evnt_id':[1,2]" : "") + (inLevel > 16 ? ",'dly_cal_comp_evnt_id':[1]" : "") + inDetails + "}," +
				"'objects':[{'o_id':20001,'entity_id':1001,'o_position':[107,140],'o_state':2,'associated_chef_e_id':6001}," +
				"{'o_id':20002,'entity_id':3101,'o_position':[106,136],'sub_objects':[20003,20004]},{'o_id':20003,'entity_id':3201,'o_position':[106,135],'index_of_so':0}," +
				"{'o_id':20004,'entity_id':3201,'o_position':[106,137],'index_of_so':1,'is_object_flipped':1}]," +
				"'ingredients':[{'ingr_id':4550,'ingr_count':" + inCarrots + "}]" + inMore + "}";
		}

		// The tutorial's step at the top of the screen, read and closed with its ok as the player closes it.
		static void TutorialOk()
		{
			Func<TutorialSmallTopDialog> step = () => Open<TutorialSmallTopDialog>(SceneHandler.SceneType.TutorialSmallTopDialog);
			PlayerLoop.RunUntil(() => step() != null && step().mDoneButton.gameObject.activeInHierarchy, 300);
			Click(step().mDoneButton, 60);
		}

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

		// Whether the chef challenge's goal inId is a crop of the catalogue unlocked at the player's level, one that is sown
		// on a plot or planted (a farm item of a crop kind, not a soil or the workshop's bulk grow).
		static bool IsUnlockedCrop(int inId)
		{
			SCGameEntity crop = SCGameEntityManager.Instance.GetGameEntity((uint)inId);
			return crop != null && crop.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems &&
				crop.GetEntitySubType() >= (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropDwarf && crop.GetUnlockLevel() <= (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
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

		// A player who reaches the chef challenge's level sees its intro once; its ok starts the challenge's tutorial,
		// which leads to the building: the tap there starts the live challenge (1 of the shipped config), a day-one goal of a
		// crop the catalogue grows, and opens its calendar, where the tutorial's ok leads to today, whose tap opens the day's
		// goal. Friends' progress is none while signed out of Facebook. The next boot shows no intro and finds the challenge
		// running with the same goal.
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
					Assert.Equal(381u, SCTutorialManager.Instance().GetCurrentTutorialNumber());

					Tap(ChefChallengeBuilding(), 60);
					Assert.Equal(SCChefChallengeEventState.eStateRunningEvent, ChefChallenge().GetChefChallengeState());
					Assert.Equal(1, ChefChallenge().GetChefChallengeEventId());
					Assert.Equal(1, ChefChallenge().GetChefChallengeCurrentDayNumber());
					int goal = ChefChallenge().GetChefChallengeGoalIdAtIndex(0);
					Assert.True(IsUnlockedCrop(goal));
					// Not by chance: every crop that any of the challenge's draws can take (its widest list) is one.
					object crops = typeof(SCRevChefChallengeEventManager).GetMethod("GetAllCropList", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ChefChallenge(), null);
					Assert.All((System.Collections.Generic.List<int>)crops, crop => Assert.True(IsUnlockedCrop(crop), crop + " is no crop"));
					RevChefChallengeScene calendar = Open<RevChefChallengeScene>(RevChefChallengeScene.ASSET_BUNDLE_ID);
					Assert.Empty(ChefChallenge().GetFbFriendsProgress());
					TutorialOk();
					Click(calendar.mDateBlockScrollViewContent.GetComponentsInChildren<RevChefChallengeDateBlockCell>()[0].GetComponent<Button>(), 60);
					TutorialOk();
					Assert.NotNull(Open<RevChefChallengeGoalScene>(RevChefChallengeGoalScene.ASSET_BUNDLE_ID));
					Assert.False(SCTutorialManager.Instance().GetIsTutorialActive());
					System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "goal"), goal.ToString());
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
					Assert.Equal(System.IO.File.ReadAllText(System.IO.Path.Combine(folder, "goal")), ChefChallenge().GetChefChallengeGoalIdAtIndex(0).ToString());
				}
			}, root);
		}

		// On the challenge's last day the building opens the calendar, the day (after the tutorial's ok) opens its goal,
		// and the hand-in (after the tutorial's ok there) takes the carrots from storage; the met goal gives the day's key,
		// whose collect ends the days: with every key held the final reward unlocks at the building, to which the tutorial
		// points, and its claim (the collect dialog, the tutorial's two oks, then the confirmation) credits its goodies.
		[Fact]
		public void ChefChallengeGoalGivesTheKeyAndTheKeysTheReward()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Player(4, ChefChallengeLastDay(Now()))))
				{
					Tap(ChefChallengeBuilding(), 30);
					RevChefChallengeScene calendar = Open<RevChefChallengeScene>(RevChefChallengeScene.ASSET_BUNDLE_ID);
					TutorialOk();
					Button today = calendar.mDateBlockScrollViewContent.GetComponentsInChildren<RevChefChallengeDateBlockCell>()[2].GetComponent<Button>();
					Click(today, 60);
					TutorialOk();
					RevChefChallengeGoalScene goals = Open<RevChefChallengeGoalScene>(RevChefChallengeGoalScene.ASSET_BUNDLE_ID);
					RevChefChallengeGoalListItem carrots = goals.mGoalList.GetComponentInChildren<RevChefChallengeGoalListItem>();
					Click(carrots.mPackage.GetComponent<Button>(), 90);
					Assert.True(ChefChallenge().GetHasCompletedChefChallengeGoalItemAtIndex(0));
					Assert.False(SCGameStateManager.Instance.GetAvailableIngredients().ContainsKey(4550) && SCGameStateManager.Instance.GetAvailableIngredients()[4550] > 0);

					// The goal's reward (the collectible) closes with the goal, the day's met goal gives its key.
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
					TutorialOk();
					TutorialOk();
					Assert.False(SCTutorialManager.Instance().GetIsTutorialActive());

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

		// A player who has had the live challenge sees the next one coming: the building shows its coming-soon dialog
		// with the goal it will ask for.
		[Fact]
		public void ChefChallengeComingNextShowsComingSoon()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Player(0, inDetails: ",'chf_chall_comp_evnt_id':[1]")))
				{
					PlayerLoop.Run(60);
					Assert.Equal(SCChefChallengeEventState.eStateComingSoon, ChefChallenge().GetChefChallengeState());
					Tap(ChefChallengeBuilding(), 30);
					RevChefChallengeCommingSoonDialog soon = Open<RevChefChallengeCommingSoonDialog>(RevChefChallengeCommingSoonDialog.ASSET_BUNDLE_ID);
					Assert.True(IsUnlockedCrop(Assert.Single(ChefChallenge().GetNextGoalItemList())));
					Assert.True(soon.mGoalList[0].activeSelf);
				}
			});
		}

		// A running challenge that the config terminates (3) ends at the next check with the terminated dialog, whose claim
		// gives the config's goodies, and is never offered again; with the others had too, the building then tells the
		// challenge is inactive.
		[Fact]
		public void ChefChallengeTerminatedByTheConfigEndsAndLeavesItInactive()
		{
			NewProcess(_ =>
			{
				string running = ChefChallengeLastDay(Now()).Replace("'evnt_id':1", "'evnt_id':3");
				using (Boot(null, Player(0, running, inDetails: ",'chf_chall_comp_evnt_id':[1,2]")))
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

		// The final reward claimed with a key missing offers the bypass; paid in cash (the config's cash a key), the key
		// count is complete and the claim goes through.
		[Fact]
		public void ChefChallengeMissingKeyIsBoughtWithCash()
		{
			NewProcess(_ =>
			{
				string unlocking = ChefChallengeLastDay(Now() - Day).Replace("'chf_chall_stat':1", "'chf_chall_stat':2");
				using (Boot(null, Player(0, unlocking)))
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

		static SCCommunityEventInfo Community()
		{
			return SCCommunityEventManager.Instance().GetCommunityEventInfo();
		}

		static SCGameObject CommunityTruck()
		{
			return SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10180).Single();
		}

		// The live community event from its intro: the intro's ok, the truck's tap, and in the event the tutorial's ok.
		static CommunityEventDialog CommunityFromIntro()
		{
			PlayerLoop.RunUntil(() => Open<CommunityEventIntroDialog>(15097) != null, 600);
			Click(Open<CommunityEventIntroDialog>(15097).transform.Find("Button").GetComponent<Button>(), 60);
			Tap(CommunityTruck(), 60);
			TutorialOk();
			return Open<CommunityEventDialog>(15098);
		}

		// Players of the server under inRoot who contributed to community event inEvent (counts of the event as a whole).
		static void Contributors(string inRoot, int inEvent, params int[] inCounts)
		{
			GameServer.PlayerStore players = new GameServer.PlayerStore(System.IO.Path.Combine(inRoot, "server"));
			foreach (int count in inCounts)
				players.Note(players.Register(), "com_evt_" + inEvent, System.Text.Json.Nodes.JsonNode.Parse("{\"s_c\":" + count + ",\"l\":18,\"is_e_g_e\":true,\"r_nm_e\":\"\"}"));
		}

		// At the community event's level the server's answer brings the live event (1): its truck drives in, its intro
		// (the event's tutorial) is shown, and the truck's tap opens the event; contributing takes the carrots from storage and
		// sends them to the server, which keeps them with the player; the next sync is due once the sync interval (30 s) has
		// passed on the game's clock, not before (the server's clock set 50 s past a multiple of 128 s: epoch seconds as a
		// float would step by 128 s there and cross a step within the interval). With another player's 15 carrots on the server, a
		// contribution that reaches the first personal goal tier (20 carrots) makes the player one of the event's
		// contributors, which the tutorial tells; after its ok the tier's goodies are given, credited when collected, and the
		// tutorial's last step tells of the community's total; nothing throws. The next boot's answer gives the total of all
		// the server's players and their ranking; the parked truck's tap opens the event, whose leaderboard has a row for
		// each contributor with their count.
		[Fact]
		public void CommunityEventTruckTakesContributionsForTheServersTotal()
		{
			string root = NewFolder();
			Contributors(root, 1, 15);
			NewProcess(folder =>
			{
				using (Boot(folder, Player(45, inLevel: 18)))
				{
					CommunityEventDialog community = CommunityFromIntro();
					Assert.Equal(15, Community().GetSinkCount());
					Action<double> clock = t => SCGameTimeManager.Instance().GameTimeRequestDidComplete(D("message_type", 117, "message_data", D("status", 301, "server_time", t)));
					clock(Math.Ceiling((SCGameTimeManager.Instance().GetCurrentTime() - 50) / 128) * 128 + 50);
					string log = Logged(() =>
					{
						Click(community.m_TopPanel.m_PersonalPanel.m_ContributeButton, 60);
						Assert.Equal(20, Community().GetPlayerInfo().GetSinkCount());
						Assert.Equal(25, (int)SCGameStateManager.Instance.GetAvailableIngredients()[4550]);
						Assert.False(Community().NeedsToSyncServer());
						clock(SCGameTimeManager.Instance().GetCurrentTime() + 20);
						Assert.False(SCCommunityEventManager.Instance().CanSyncEventInfo());
						clock(SCGameTimeManager.Instance().GetCurrentTime() + 10);
						Assert.True(SCCommunityEventManager.Instance().CanSyncEventInfo());
						TutorialOk();
						PlayerLoop.RunUntil(() => Open<EntityCollectionDialog>(30008) != null, 60);
						Click(Open<EntityCollectionDialog>(30008).mBackBGGO.GetComponent<Button>(), 60);
						Assert.Equal(25, (int)SCUserDetailsManager.Instance.GetGoodiesCount());
						TutorialOk();
					});
					Assert.False(SCTutorialManager.Instance().GetIsTutorialActive());
					Assert.DoesNotContain("Exception", log);
					SCUserStateManager.Instance.DoImmediateSave();
					PlayerLoop.Run(30);
				}
			}, root);
			NewProcess(folder =>
			{
				using (Boot(folder))
				{
					PlayerLoop.Run(60);
					Assert.Equal(35, Community().GetSinkCount());
					Assert.Equal(1, Community().GetPlayerInfo().GetRank());
					PlayerLoop.RunUntil(() => SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10180).OfType<SCVehicle>().Any(truck => truck.IsParkOn()), 1200);
					Tap(CommunityTruck(), 60);
					CommunityEventDialog community = Open<CommunityEventDialog>(15098);
					Click(community.m_TopPanel.m_GlobalTab);
					Assert.Equal(new[] { "20", "15" }, community.m_BottomPanel.m_GlobalList.GetComponentsInChildren<CommunityEventContributorPanel>().Select(p => p.m_ContributionCountText.text));
				}
			}, root);
		}

		// The harmless mistake: contributing with no carrots in storage takes nothing and counts nothing; the instant
		// dialog offers the missing carrots for cash instead. Before it the event shows its last panel, the eligibility
		// target, with the arrow that leads to it.
		[Fact]
		public void CommunityEventContributionWithoutCarrotsOffersThemForCash()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Player(0, inLevel: 18)))
				{
					CommunityEventPersonalPanel panel = CommunityFromIntro().m_TopPanel.m_PersonalPanel;
					Assert.True(panel.m_GoalRewardPanels[3].gameObject.activeSelf);
					Assert.True(panel.m_ArrowElements[2].gameObject.activeSelf);
					Click(panel.m_ContributeButton, 30);
					Assert.NotNull(Open<InstantDialog>(28002));
					Assert.Equal(0, Community().GetPlayerInfo().GetSinkCount());
					Assert.Equal(30, (int)SCUserDetailsManager.Instance.GetCashCount());
				}
			});
		}

		// The returning participant of the community event that has ended (2), with 20 carrots given.
		static string CommunityEventEnded()
		{
			return Player(0, ",'ei':{'id':2,'s':1,'s_t':" + (Now() - 20 * Day).ToString("R") + ",'pi':{'s_c':20,'lvl':18}}", inLevel: 18);
		}

		// At the end, with the community's target (100) met by the server's players, the truck's event (after the
		// tutorial's ok on its personal tab) gives its reward to claim on the community tab, credited when collected.
		[Fact]
		public void CommunityEventMetTargetGivesTheReward()
		{
			string root = NewFolder();
			Contributors(root, 2, 60, 50);
			NewProcess(folder =>
			{
				using (Boot(folder, CommunityEventEnded()))
				{
					PlayerLoop.Run(120);
					Assert.Equal((int)SCCommunityEventState.eSCCommunityEventStateCompleted, Community().GetState());
					Assert.True(Community().CanClaimSuccessfulReward());
					Tap(CommunityTruck(), 60);
					TutorialOk();
					CommunityEventTopPanel panels = Open<CommunityEventDialog>(15098).m_TopPanel;
					Click(panels.m_GlobalTab);
					Click(panels.m_GlobalPanel.m_ClaimButton, 60);
					Click(Open<EntityCollectionDialog>(30008).mBackBGGO.GetComponent<Button>(), 60);
					Assert.Equal(40, (int)SCUserDetailsManager.Instance.GetGoodiesCount());
					Assert.True(Community().HasRewarded());
				}
			}, root);
		}

		// At the end, with the target missed, the truck's tap tells the player so and the event closes: the community
		// board stands in the truck's place again, and its tap tells the player of the next event.
		[Fact]
		public void CommunityEventMissedTargetEndsInFailure()
		{
			string root = NewFolder();
			Contributors(root, 2, 40);
			NewProcess(folder =>
			{
				using (Boot(folder, CommunityEventEnded()))
				{
					PlayerLoop.Run(120);
					Tap(CommunityTruck(), 60);
					Assert.NotNull(Open<CommunityEventFailureDialog>(15100));
					Assert.True(Community().HasRewarded());
					Assert.False(SCCommunityEventManager.Instance().IsParticipatingInCommunityEvent());

					Click(Open<CommunityEventFailureDialog>(15100).transform.Find("Button").GetComponent<Button>(), 60);
					SCGameObject board = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10179).Single();
					Assert.True(board.GetRenderElementRef().IsVisible());
					Tap(board, 60);
					Click(Open<CommunityEventStatusDialog>(15102).transform.Find("Button").GetComponent<Button>(), 60);
					Assert.Null(Open<CommunityEventStatusDialog>(15102));
				}
			}, root);
		}

		static SCDailyCalendarEventManager Calendar()
		{
			return SCDailyCalendarEventManager.Instance;
		}

		// The daily calendar 1 on its day inDay of three, the earlier days with the statuses inEarlier (4 failed, 3 met), its
		// goal (12 carrots) set inAgo seconds ago; the third day's mystery box is still locked.
		static string CalendarDay(int inDay, int inEarlier, double inAgo)
		{
			double now = Now(), start = now - inAgo - (inDay - 1) * Day;
			string days = "";
			for (int d = 1; d <= 3; d++)
			{
				double at = d <= inDay ? start + (d - 1) * Day : 0;
				days += (d > 1 ? "," : "") + "{'day_no':" + d + ",'day_hs_shwn_unlk':true,'day_str_tim':" + at.ToString("R") + ",'gl_str_tim':" + at.ToString("R") +
					",'gl_stus':" + (d < inDay ? inEarlier : d == inDay ? 1 : 2) + ",'chf_ht_rwd_cnt':10}";
			}
			return ",'dly_cal_det':{'dly_cal_evt_det':{'evnt_id':1,'strt_tim':" + start.ToString("R") + ",'evnt_dur':" + inDay + ",'evnt_blk_to_clt_cnt':1,'evnt_blk_cltd_cnt':0," +
				"'evnt_gl_info_lst':[{'gl_typ':2,'gl_itm_id':4550,'gl_itm_req_cnt':12,'gl_itm_add_cnt':0}]},'dly_cal_day_inf_lst':[" + days + "]," +
				"'dly_cal_rwd_inf_lst':[{'rwd_indx':0,'rwd_day_no':3,'rwd_typ':1,'rwd_stt':0,'rwd_chf_ht_spnd':0}]}";
		}

		// A player who reaches the calendar's level gets its brief, whose mystery box (the tutorial's first step) opens
		// the calendar; after the tutorial's ok there today's day opens its goal, a crop the player has none of, which the
		// tutorial (its oks) gives for the first hand-in: the hand-in meets the goal, and once its coins and XP are collected
		// the day's completion scene comes up, whose reward (the day's chef hats) is collected there.
		[Fact]
		public void DailyCalendarDayGoalGivesItsChefHats()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Player(0, inLevel: 16)))
				{
					PlayerLoop.RunUntil(() => Open<ChefsChallengeBriefScene>(ChefsChallengeBriefScene.ASSET_BUNDLE_ID) != null, 300);
					Click(Open<ChefsChallengeBriefScene>(ChefsChallengeBriefScene.ASSET_BUNDLE_ID).mMysteryBox.GetComponent<Button>(), 60);
					ChefsChallengeScene calendar = Open<ChefsChallengeScene>(ChefsChallengeScene.ASSET_BUNDLE_ID);
					TutorialOk();
					Click(calendar.mDateBlockScrollViewContent.GetComponentsInChildren<ChefsChallengeDateBlockCell>()[0].GetComponent<Button>(), 90);
					ChefChallengeGoalScene goals = Open<ChefChallengeGoalScene>(ChefChallengeGoalScene.ASSET_BUNDLE_ID);
					TutorialOk();
					TutorialOk();
					Click(goals.mGoalList.GetComponentInChildren<ChefChallengeGoalListItem>().mContributeButton, 90);
					Assert.Equal(Calendar().GetDailyCalendarGoalItemRequiredCountAtIndex(0), Calendar().GetDailyCalendarGoalItemAddedCountAtIndex(0));
					Assert.False(SCTutorialManager.Instance().GetIsTutorialActive());
					Click(SceneHandler.Instance().GetDialogScene<EntityCollectionDialog>(30008).mBackBGGO.GetComponent<Button>(), 150);
					ChefsChallengeGoalCompletedScene done = Open<ChefsChallengeGoalCompletedScene>(ChefsChallengeGoalCompletedScene.ASSET_BUNDLE_ID);
					Click(done.mGoalCmpltdButton.GetComponent<Button>(), 120);
					Assert.Equal(Calendar().GetDailyCalendarChefHatRewardCountForDay(1), SCUserDetailsManager.Instance.GetChefHats(1));
					Assert.True(SCUserDetailsManager.Instance.GetChefHats(1) > 0);
					Assert.True(Calendar().CheckGoalCompletedForCurrDay());
				}
			});
		}

		// On the calendar's last day, the mystery box's last lock, which the tutorial points out (its ok), opens for the
		// chef hats it asks (the save's hats are the player's); the calendar's completion gives the box's rewards but one
		// drawn at random (the box's cash, where it stays), and its share ends, signed out of Facebook, in the sign-in's
		// cancel, the dialog closed.
		[Fact]
		public void DailyCalendarMysteryBoxOpensForChefHats()
		{
			NewProcess(_ =>
			{
				string rewards = "'dly_cal_rwd_inf_lst':[{'rwd_indx':0,'rwd_day_no':2,'rwd_typ':1,'rwd_stt':2,'rwd_chf_ht_spnd':12},{'rwd_indx':1,'rwd_day_no':3,'rwd_typ':1,'rwd_stt':1,'rwd_chf_ht_spnd':12}]";
				string calendar = CalendarDay(3, 3, 600).Replace("'gl_itm_add_cnt':0", "'gl_itm_add_cnt':12").Replace("'evnt_blk_to_clt_cnt':1,", "'evnt_blk_to_clt_cnt':2,")
					.Replace("'gl_stus':1", "'gl_stus':3");
				calendar = calendar.Substring(0, calendar.IndexOf("'dly_cal_rwd_inf_lst'")) + rewards + "}";
				using (Boot(null, Player(30, calendar, 16, ",'chf_hat_infs':[{'id':1,'cnt':20}]")))
				{
					Assert.Equal(20, SCUserDetailsManager.Instance.GetChefHats(1));
					PlayerLoop.Run(60);
					Click(Hud().mDailyCalendarControl.GetComponent<Button>(), 60);
					ChefsChallengeScene scene = Open<ChefsChallengeScene>(ChefsChallengeScene.ASSET_BUNDLE_ID);
					Assert.Equal("12", scene.mKeyButtonButtons[2].mSncAmtText.text);
					TutorialOk();
					Click(scene.mKeyButtonButtons[2].mKeyButton.GetComponent<Button>(), 10);
					Click(UnityEngine.Object.FindObjectOfType<AlertView2>().m_Button2.GetComponent<Button>(), 200);
					Assert.Equal(8, SCUserDetailsManager.Instance.GetChefHats(1));

					ChefChallengeCompletedDialog done = Open<ChefChallengeCompletedDialog>(ChefChallengeCompletedDialog.ASSET_BUNDLE_ID);
					PlayerLoop.Run(30);
					Click(done.mCollectButton, 60);
					EntityCollectionDialog reward = Open<EntityCollectionDialog>(30008);
					bool cashShown = reward.m_Collection.Any(inTags => inTags.m_Group.activeSelf && inTags.m_CountText.text == "+5");
					Click(reward.mBackBGGO.GetComponent<Button>(), 120);
					Assert.Equal(cashShown ? 35 : 30, SCUserDetailsManager.Instance.GetCashCount());
					ChefChallengeShareYourSuccess share = Open<ChefChallengeShareYourSuccess>(ChefChallengeShareYourSuccess.ASSET_BUNDLE_ID);
					Click(share.mShareButton, 60);
					Assert.Null(Open<ChefChallengeShareYourSuccess>(ChefChallengeShareYourSuccess.ASSET_BUNDLE_ID));
				}
			});
		}

		// The calendar's last day passed without its goal, with the mystery box still locked: the next boot tells the
		// player the calendar failed.
		[Fact]
		public void DailyCalendarMissedShowsItsFailure()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Player(0, CalendarDay(3, 4, 2 * Day), inLevel: 16)))
				{
					PlayerLoop.Run(90);
					Assert.NotNull(Open<ChefChallengeFailureScene>(ChefChallengeFailureScene.ASSET_BUNDLE_ID));
				}
			});
		}
	}
}

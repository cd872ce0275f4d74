using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using StarChef;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.Shared;

namespace Tests
{
	// Levels and star tiers, tutorials and hints, the daily login bonus, collectibles and mystery gifts: from the
	// start on the shipped dialogs and data, then their rules fed with config read from JSON text the way
	// SCGameConfigManager reads its files.
	public class ProgressionTests
	{
		const double Hour = 3600;

		// ---- From the start ----

		// The saved game of a returning player (its level and details given), with the new player's restaurant (and the
		// objects given), the first tutorials done and those its level starts (the Fortune Hut's, as at level 5; the
		// restaurant named, as at level 6), and the tables given.
		static string SavedGame(string inDetails, string inTables = "[]", string inObjects = "")
		{
			return "{'u_details':{" + inDetails + ",'coins':500,'cash':10,'goodies':20}," +
				"'objects':[{'o_id':20001,'entity_id':1001,'o_position':[107,140],'o_state':2,'associated_chef_e_id':6001}," + inObjects +
				"{'o_id':20002,'entity_id':3101,'o_position':[106,136],'sub_objects':[20003,20004]},{'o_id':20003,'entity_id':3201,'o_position':[106,135],'index_of_so':0}," +
				"{'o_id':20004,'entity_id':3201,'o_position':[106,137],'index_of_so':1,'is_object_flipped':1}]," +
				"'tables':" + inTables + ",'completed_tuts':[1,8,10,30,35,60,93,116,212,1002]}";
		}

		static T Shown<T>(int inTag, int inFrames = 600) where T : DialogScene
		{
			PlayerLoop.RunUntil(() => Open<T>(inTag) != null, inFrames);
			PlayerLoop.Run(30);
			return Open<T>(inTag);
		}

		static string Text(string inKey)
		{
			return CLocalizationManager.Instance().GetLocalizedStringForKey(inKey);
		}

		static SCGameObject Table()
		{
			return SCGameObjectManager.Instance.GetGameObjectsOfEntityId(3101).First();
		}

		// A new player's first start runs the first tutorial: its welcome dialog's OK leads to the step that names the
		// table, whose tap collects what the guests paid, enough for level 2; closing the level-up ends it, and the level 2
		// tutorial follows: the star goals' introduction (the gardener on show), whose ok gives the restaurant back to the
		// player: the stove's tap opens its recipes. Both are kept: the next start shows neither, and the hint control then
		// suggests the next action, whose tap shows it.
		[Fact]
		public void FirstTutorialRunsOnceThenTheLevelsTutorialAndHints()
		{
			string root = NewFolder();
			NewProcess(folder =>
			{
				using (Boot(folder))
				{
					TutorialBigDialog welcome = Shown<TutorialBigDialog>(SceneHandler.SceneType.TutorialBigDialog);
					Assert.Equal(Text("TUT_WELCOME"), welcome.mDescriptionText.text);
					Click(welcome.mOkButton, 60);
					TutorialSmallTopDialog step = Shown<TutorialSmallTopDialog>(SceneHandler.SceneType.TutorialSmallTopDialog);
					Assert.Equal(Text("TUT_COLLECT_TABLE"), step.mDesc.text);
					Assert.True(step.mDesc.gameObject.activeInHierarchy);
					Tap(Table());
					Click(Shown<LevelUpScene>(SceneHandler.SceneType.LevelUpScene).m_CollectButton, 90);
					Assert.Equal(2u, SCUserDetailsManager.Instance.GetCurrentLevelNumber());
					Assert.True(SCTutorialManager.Instance().IsTutorialStepCompleted(10));

					TutorialGoalDialog levelTwo = Shown<TutorialGoalDialog>(SceneHandler.SceneType.TutorialGoalDialog);
					Assert.True(levelTwo.mDispObjectOneItem1.transform.childCount > 0);
					Click(levelTwo.mOkButton, 60);
					Assert.True(SCTutorialManager.Instance().IsTutorialStepCompleted(30));
					Assert.True(SCUserDetailsManager.Instance.GetIsStarZeroGoalIntroduced());
					Assert.False(SCTutorialManager.Instance().GetIsTutorialActive());
					CloseOfferAndBoosterPack();
					Tap(SCGameObjectManager.Instance.GetGameObjectFromId(20001));
					Assert.NotNull(Shown<RecipeCookScene>(SceneHandler.SceneType.RecipeCookScene));
				}
			}, root);
			NewProcess(folder =>
			{
				using (Boot(folder))
				{
					PlayerLoop.Run(150);
					Assert.Null(Open<TutorialBigDialog>(SceneHandler.SceneType.TutorialBigDialog));
					Assert.Null(Open<TutorialGoalDialog>(SceneHandler.SceneType.TutorialGoalDialog));
					Assert.False(SCTutorialManager.Instance().GetIsTutorialActive());

					GameObject hint = SceneHandler.Instance().mUserInterfaceScene.mHintAlertControl;
					PlayerLoop.RunUntil(() => hint.IsVisible(), 3000);
					Click(hint.GetComponent<Button>(), 30);
					Assert.Equal(Text("TUT_HINT_PLACE_STOVE"), Shown<TutorialSmallMiddleDialog>(SceneHandler.SceneType.TutorialSmallMiddleDialog).mDescriptionText.text);
					Assert.False(hint.IsVisible());
				}
			}, root);
		}

		// The XP button previews what the next level unlocks; the XP of a served table past the level's mark raises the
		// level: the level-up lists the unlocks and credits the level's coins and cash, the server is told, the level's
		// star comes with its star-up and the goal dialog lists the next star's goal; the next start is at the new level,
		// with the tutorials done (the fortune hut's, which the save keeps as tutorial_data registers it).
		[Fact]
		public void CollectedXpRaisesTheLevelAndTheStar()
		{
			string root = NewFolder();
			NewProcess(folder =>
			{
				using (Boot(folder, SavedGame("'level':5,'xp':790", "[{'t_id':20002,'t_points':true,'t_xp':20,'t_coins':5}]")))
				{
					Click(SceneHandler.Instance().mTopMenu.mXPIndicatorBtn, 30);
					NextLevelScene preview = Shown<NextLevelScene>(SceneHandler.SceneType.NextLevelScene);
					Assert.Equal(3, preview.m_UnlockedItemList.GetComponent<ScrollRect>().content.childCount);
					Click(preview.m_CollectButton, 60);
					// the player plays on a while at level 5, closing the offer and the booster pack that come meanwhile
					PlayerLoop.Run(600);
					CloseOfferAndBoosterPack();

					Tap(Table());
					LevelUpScene levelUp = Shown<LevelUpScene>(SceneHandler.SceneType.LevelUpScene);
					Assert.Equal(6u, SCUserDetailsManager.Instance.GetCurrentLevelNumber());
					Assert.Equal(3, levelUp.m_UnlockedItemList.GetComponent<ScrollRect>().content.childCount);
					Click(levelUp.m_CollectButton, 10);
					Assert.Equal(12, SCUserDetailsManager.Instance.GetCashCount());
					StarUpScene starUp = Shown<StarUpScene>(SceneHandler.SceneType.StarUpScene);
					PlayerLoop.Run(60);
					Assert.Equal("1", starUp.mStarUpNumText.text);
					Click(starUp.mBackBGGO.GetComponent<Button>(), 30);

					GameServer.PlayerStore players = new GameServer.PlayerStore(Path.Combine(folder, "server"));
					System.Text.Json.Nodes.JsonObject record = players.Load(PlayerPrefs.GetString("game_id"));
					Assert.Equal(6, (int)record["level"]);
					Assert.Equal(1, (int)record["star"]);

					Click(SceneHandler.Instance().mTopMenu.mStarUpGoalBtn, 30);
					GoalListItem goal = Shown<StarUpGoalDialog>(SceneHandler.SceneType.StarUpGoalDialog).m_Goal.m_GoalList.GetComponent<ScrollRect>().content.GetChild(0).GetComponent<GoalListItem>();
					Assert.Equal("1/2", goal.m_CountBottomText.text);
				}
			}, root);
			NewProcess(folder =>
			{
				using (Boot(folder))
				{
					Assert.Equal(6u, SCUserDetailsManager.Instance.GetCurrentLevelNumber());
					Assert.Equal(1u, SCUserDetailsManager.Instance.GetStarRating());
					Assert.True(SCTutorialManager.Instance().IsTutorialStepCompleted(212));
				}
			}, root);
		}

		// A star's goal met (a second stove) shows the goal achieved and gives the next star.
		[Fact]
		public void MetStarGoalGivesTheNextStar()
		{
			NewProcess(_ =>
			{
				using (Boot(null, SavedGame("'level':6,'star':1", "[]", "{'o_id':20005,'entity_id':1001,'o_position':[108,140],'o_state':2},")))
				{
					Assert.NotNull(Shown<GoalAchievedDialog>(15037));
					Assert.Equal(2u, SCUserDetailsManager.Instance.GetStarRating());
				}
			});
		}

		// At the fifth star the star shows its status.
		[Fact]
		public void FifthStarShowsItsStatus()
		{
			NewProcess(_ =>
			{
				using (Boot(null, SavedGame("'level':2,'star':5")))
				{
					Click(SceneHandler.Instance().mTopMenu.mStarIndicator.GetComponent<Button>(), 30);
					Assert.NotNull(Open<StarFiveStatusDialog>(SceneHandler.SceneType.StarFiveStatusDialog));
				}
			});
		}

		// On the next calendar day the login box is on the map; its tap shows the day's bonus, the streak's third day
		// with the mystery box; the coins are credited once, the day is marked and the box goes; a second tap on another
		// bonus of the same dialog gives nothing more.
		[Fact]
		public void NextDayLoginBoxGivesTheDaysBonusOnce()
		{
			NewProcess(_ =>
			{
				double yesterday = (DateTime.UtcNow - DateTime.UnixEpoch).TotalSeconds - 24 * Hour;
				using (Boot(null, SavedGame("'level':2,'dly_bonus_login_time':" + yesterday + ",'dly_bonus_conse_login_cnt':2,'dly_bonus_credited':1")))
				{
					PlayerLoop.Run(30);
					Tap(SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)SCGameEntityId.eSCGameEntityIdDailyLogin).First());
					DailyLoginBonusScene bonus = Shown<DailyLoginBonusScene>(15051);
					Assert.Equal(3, SCUserDetailsManager.Instance.GetDailyBonusConsecutiveLoginCount());
					Assert.Equal("70", bonus.m_BonusPanel3.GetComponent<DailyLoginBonusPanel>().m_BonusText.text);
					Assert.True(bonus.m_BonusPanel4.interactable);

					Click(bonus.m_BonusPanel3, 1);
					Click(bonus.m_BonusPanel2, 60);
					Assert.Equal(570, SCUserDetailsManager.Instance.GetCoinsCount());
					Assert.Equal(0, SCUserDetailsManager.Instance.GetPurchasedGoodiesCount());
					Assert.True(SCUserDetailsManager.Instance.IsDailyBonusCredited());
					Assert.Empty(SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)SCGameEntityId.eSCGameEntityIdDailyLogin));
				}
			});
		}

		// Collecting a served table with a note drops a collectible (while the refrigerator, which every restaurant has,
		// lacks the parts of its upgrade, one of those): the collected dialog shows it, it is counted, and it is credited to
		// the player's parts when the dialog closes.
		[Fact]
		public void ServedTableDropsACollectible()
		{
			NewProcess(_ =>
			{
				using (Boot(null, SavedGame("'level':2", "[{'t_id':20002,'t_points':true,'t_xp':5,'t_coins':5,'t_note':true}]")))
				{
					Tap(Table());
					CollectibleCollectedScene collected = Shown<CollectibleCollectedScene>(SceneHandler.SceneType.CollectibleCollectedScene);
					Assert.Equal("+1", collected.m_Collectible.m_Count.text);
					Assert.Equal(1, SCCollectiblesConfigManager.Instance().GetCollectibleCount(SCCollectibleTasks.eSCCollectibleServing));
					Click(collected.m_Close.GetComponent<Button>(), 300);
					Assert.Equal(1, SCUserDetailsManager.Instance.GetCountForCollectibleItem(12400) + SCUserDetailsManager.Instance.GetCountForCollectibleItem(12401));
					Assert.Equal(505, SCUserDetailsManager.Instance.GetCoinsCount());
				}
			});
		}

		// The gift boxes and bottles on the map.
		static IEnumerable<SCGameObject> Gifts()
		{
			return new[] { SCTerrainSubTypes.eSCTerrainTypeCollectibleGiftBox, SCTerrainSubTypes.eSCTerrainTypeCollectibleMysteryGiftBox, SCTerrainSubTypes.eSCTerrainTypeCollectibleBottle, SCTerrainSubTypes.eSCTerrainTypeCollectibleMysteryBottle }
				.SelectMany(sub => SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain, (uint)sub, false));
		}

		// A level 7 player who took the day's free gift hours ago finds a mystery gift on the road by the restaurant; its
		// tap shows the mystery box's price, buying it opens it and shows what it held, which is credited (a part the
		// refrigerator's upgrade lacks). The day's mystery gift is taken: the next start finds none.
		[Fact]
		public void MysteryGiftIsBoughtOpenedAndCredited()
		{
			string root = NewFolder();
			NewProcess(folder =>
			{
				long earlier = (long)((DateTime.UtcNow - DateTime.UnixEpoch).TotalSeconds - 3 * Hour);
				using (Boot(folder, SavedGame("'level':7,'star':1,'completed_offer_pack':['offer_pack_1'],'cuisine_intro_shown_ids':[1],'booster_pck_inf':{'id':1,'disp_dur':86400,'disp_st_tme':" + (earlier + 3 * Hour) + "}," +
					"'collectibles_counters':[{'task_type':3,'count':1,'first_time':" + earlier + ",'last_time':" + earlier + ",'last_selected_time':" + earlier + "}]")))
				{
					SCGameObject gift = Gifts().Single();
					Assert.Contains(gift.GetGameEntityRef().GetEntitySubType(), new[] { (uint)SCTerrainSubTypes.eSCTerrainTypeCollectibleMysteryGiftBox, (uint)SCTerrainSubTypes.eSCTerrainTypeCollectibleMysteryBottle });
					Tap(gift, 30);
					MysteryGiftCollectScene mystery = Open<MysteryGiftCollectScene>(SceneHandler.SceneType.MysteryGiftCollectScene);
					Assert.Equal("2", mystery.mCashValue.text);
					Click(mystery.mBuyButton, 60);
					Assert.Equal(8, SCUserDetailsManager.Instance.GetCashCount());
					CollectibleCollectedScene collected = Shown<CollectibleCollectedScene>(SceneHandler.SceneType.CollectibleCollectedScene);
					Assert.Equal("+1", collected.m_Collectible.m_Count.text);
					Click(collected.m_Close.GetComponent<Button>(), 300);
					Assert.Equal(1, SCUserDetailsManager.Instance.GetCountForCollectibleItem(12400) + SCUserDetailsManager.Instance.GetCountForCollectibleItem(12401));
					Assert.Equal(1, SCCollectiblesConfigManager.Instance().GetMysteryGiftSelectedCount(SCCollectibleTasks.eSCCollectibleDailyLogin));
				}
			}, root);
			NewProcess(folder =>
			{
				using (Boot(folder))
				{
					Assert.Equal(1, SCCollectiblesConfigManager.Instance().GetMysteryGiftSelectedCount(SCCollectibleTasks.eSCCollectibleDailyLogin));
					Assert.Empty(Gifts());
				}
			}, root);
		}

		// The festive reward that the configs hold for German players, in its time: the start shows it; its collect
		// shows what it gives, whose close credits the cash, and the reward is marked claimed.
		[Fact]
		public void FestiveRewardIsShownAndCollected()
		{
			NewProcess(_ =>
			{
				Application.systemLanguage = SystemLanguage.German;
				using (Boot(null, SavedGame("'level':2")))
				{
					SpecialRewardClaimDialog reward = Shown<SpecialRewardClaimDialog>(SpecialRewardClaimDialog.SC_DIALOG_ASSET_BUNDLE_ID);
					Assert.Equal("+5", reward.m_AmountText.text);
					Click(reward.m_CollectButton, 60);
					Click(Open<EntityCollectionDialog>(30008).mBackBGGO.GetComponent<Button>(), 150);
					Assert.Equal(15, SCUserDetailsManager.Instance.GetCashCount());
					Assert.True(SCUserDetailsManager.Instance.HasClaimedSpecialReward(1));
				}
			});
		}

		// ---- Rules ----

		static void Fresh(string inVariables = "{}")
		{
			PlayerLoop.Reset();
			SCUserDetailsManager.Instance.DeleteInstance();
			SCGameVariablesConfigManager.Instance().InitFromJSON(Json<Dictionary<string, object>>(inVariables));
		}

		static List<uint> UnlockedList(object inScene)
		{
			return (List<uint>)inScene.GetType().GetField("mUnlockedItems", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(inScene);
		}

		// The level-up dialog lists what the reached level unlocks, and the next-level preview lists the same
		// for the level to come: garden-tier recipes already on the board, seasonal recipes and garden decor drop out.
		[Fact]
		public void LevelUpListAndNextLevelPreviewShowTheSameNewItems()
		{
			Fresh();
			SCGameEntityManager.Instance.InitFromJSON(Json<List<object>>("[{'id':1021,'sub_type':2,'associated_items':[{'id':7001,'count':1},{'id':7002,'count':1}]}," +
				"{'id':7001,'sub_type':1,'states':{'harvest_state':1}},{'id':7002,'sub_type':1,'states':{'harvest_state':2}}," +
				"{'id':7003,'sub_type':2,'states':{'harvest_state':3}},{'id':3001,'sub_type':25}]"));
			string unlocks = "'unlocked_entities':[7001,7002,7003,3001]}";
			SCGameLevelConfigManager.Instance().InitFromJSON(Json<List<object>>("[{'level_number':1," + unlocks + ",{'level_number':2," + unlocks + "]"));
			SCStarRatingConfigManager.Instance().InitFromJSON(new List<object>());

			NextLevelScene preview = new GameObject("NextLevelScene").AddComponent<NextLevelScene>();
			preview.LoadUnlockedItems();
			LevelUpScene levelUp = new GameObject("LevelUpScene").AddComponent<LevelUpScene>();
			levelUp.LoadUnlockedItems();

			Assert.Equal(new List<uint> { 7001 }, UnlockedList(levelUp));
			Assert.Equal(new List<uint> { 7001 }, UnlockedList(preview));
		}

		// Star tiers carry the level goal, the décor they unlock and the placement caps, whose lists come as
		// [entity id, count] pairs of JSON numbers.
		[Fact]
		public void StarTiersLoadTheirGoalsUnlocksAndPlacementCaps()
		{
			SCStarRatingConfigManager stars = SCStarRatingConfigManager.Instance();
			stars.InitFromJSON(Json<List<object>>("[{'star_rating':1,'goal_level':5,'unlocked_decor':3005,'designation_name':'SOUS_CHEF'," +
				"'staff_hire':{'list':[[6001,1]]},'decor_placement':[{'list':[[3011,2]],'points':40}],'table_placement':{'list':[[3010,2]]}," +
				"'appliance_addition':{'list':[[1002,1,0]],'limit':3},'plot_construction':{'list':[[4001,4]]}}," +
				"{'star_rating':2,'goal_level':10,'unlocked_entity_id':1030}]"));

			SCStarRating first = stars.GetStarRatingDetails(1);
			Assert.Equal(5, first.GetGoalLevel());
			Assert.Equal("SOUS_CHEF_DESC", first.GetChefDesignationDescriptionKey());
			Assert.Equal(1, first.GetStaffHires().mObjectList[6001]);
			Assert.Equal(2, first.GetDecoPlacements((SCDecoTypes)0).mObjectList[3011]);
			Assert.Equal(40, first.GetDecoPlacements((SCDecoTypes)0).mLimitPoint);
			Assert.Equal(2, first.GetTablePlacements().mObjectList[3010]);
			Assert.Equal(1, first.GetApplianceAdditions().mObjectList[1002]);
			Assert.Equal(4, first.GetPlotConstructions().mObjectList[4001]);
			Assert.Equal(1, stars.GetUnlockStarLevel(3005));
			Assert.Equal(2, stars.GetUnlockStarRatingForItem(1030));
			Assert.Null(stars.GetStarRatingDetails(3));
		}

		// At step 113 of the singer stage tutorial the stage dialog's collect tap goes through and its add-supply
		// tap is held back.
		[Fact]
		public void StageTutorialStepLetsOnlyTheCollectTapThrough()
		{
			SCTutorialManager tutorials = SCTutorialManager.Instance();
			typeof(SCTutorialManager).GetField("mCurrentTutorialStep", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(tutorials, 113u);
			tutorials.SetIsTutorialActive(true);
			bool collectHeld = tutorials.GetTutorialHandler().UserInterfaceSceneButtonTappedCallback((uint)SCSchemaManager.SC_BUTTON_TYPE.COLLECT);
			bool supplyHeld = tutorials.GetTutorialHandler().UserInterfaceSceneButtonTappedCallback((uint)SCSchemaManager.SC_BUTTON_TYPE.ADD_SUPPLY);
			tutorials.SetIsTutorialActive(false);
			Assert.False(collectHeld);
			Assert.True(supplyHeld);
		}

		// Hints need the config switch, the player's setting and the unlock level; the wait comes from the
		// last level threshold reached.
		[Fact]
		public void HintsFollowTheirSwitchesAndTheLevelsSpawnTime()
		{
			Fresh("{'should_show_hint_system':true,'hint_system_unlock_level':1}");
			SCHintSystemConfigManager.Instance().InitFromJSON(Json<Dictionary<string, object>>("{'hnt_sys':[{'lvl':1,'hnt_spn_tim':600},{'lvl':5,'hnt_spn_tim':300}]}"));

			Assert.True(SCHintSystemManager.Instance().CanShowHintSystem());
			Assert.Equal(600, SCHintSystemConfigManager.Instance().GetHintSpawnTimeForLevel(4));
			Assert.Equal(300, SCHintSystemConfigManager.Instance().GetHintSpawnTimeForLevel(9));
			Assert.Equal(0, SCHintSystemConfigManager.Instance().GetHintSpawnTimeForLevel(0));

			SCGameVariablesConfigManager.Instance().InitFromJSON(Json<Dictionary<string, object>>("{'should_show_hint_system':true,'hint_system_unlock_level':2}"));
			Assert.False(SCHintSystemManager.Instance().CanShowHintSystem());
			SCGameVariablesConfigManager.Instance().InitFromJSON(Json<Dictionary<string, object>>("{'hint_system_unlock_level':1}"));
			Assert.False(SCHintSystemManager.Instance().CanShowHintSystem());
		}

		const string LoginConfig = "{'daily_login_info':[{'level_number':1,'coins':10,'inc_coins':2,'cash':1,'goodies':3},{'level_number':5,'coins':50}]," +
			"'mystry_rwd_infs':[{'day':2,'rwds':[{'lvl':1,'id':7}]},{'day':5,'b_ps':[41],'rwds':[{'lvl':1,'id':7}]}]," +
			"'mystry_rwd_itm_infs':[{'id':7,'amt':25}],'mystry_b_pck_infs':[{'id':41,'c_type':1}]}";

		// The streak counts calendar days: the same day, the next day, or a new start after a gap or a clock
		// set back.
		[Theory]
		[InlineData(1, DailyLogin.SAMEDAY)]
		[InlineData(24, DailyLogin.CONSECUTIVEDAY)]
		[InlineData(48, DailyLogin.NEWDAY)]
		[InlineData(-24, DailyLogin.NEWDAY)]
		public void LoginDayStatusCountsCalendarDays(int inHoursLater, DailyLogin inStatus)
		{
			double noon = (new System.DateTime(2021, 3, 10, 12, 0, 0, System.DateTimeKind.Local).ToUniversalTime() - new System.DateTime(1970, 1, 1)).TotalSeconds;
			Assert.Equal((int)inStatus, SCLoginBonusManager.Instance.CheckLoginDayStatus(noon, noon + inHoursLater * Hour));
		}

		// A day that offers a booster pack gets the pack; the last configured day comes back every interval of
		// days, and a day with no offer has no mystery reward. A config loaded again replaces the level tiers.
		[Fact]
		public void MysteryRewardFollowsTheDaysOffer()
		{
			Fresh("{'mystery_reward_interval':3}");
			SCDailyLoginConfigManager.Instance.InitFromJSON(Json<Dictionary<string, object>>(LoginConfig));
			SCProbabilityConfigManager.Instance.LoadFromJson(Json<Dictionary<string, object>>("{'p_ds':[]}"));
			SCUserDetailsManager user = SCUserDetailsManager.Instance;

			foreach (int day in new[] { 5, 8 })
			{
				user.SetDailyBonusConsecutiveLoginCount(day);
				SCLoginBonusManager.Instance.CheckAndGenerateMysteryReward();
				Assert.Equal((int)SCMysteryRewardType.eSCMysteryRewardTypeBoosterPack, user.GetMysteryRewardType());
				Assert.Equal(41, user.GetMysteryBoosterPackInfo().GetId());
			}
			user.SetDailyBonusConsecutiveLoginCount(7);
			SCLoginBonusManager.Instance.CheckAndGenerateMysteryReward();
			Assert.Equal((int)SCMysteryRewardType.eSCMysteryRewardTypeNone, user.GetMysteryRewardType());
			Assert.Equal(5, SCDailyLoginConfigManager.Instance.GetNextMysteryRewardDay(2));
			Assert.Equal(11, SCDailyLoginConfigManager.Instance.GetNextMysteryRewardDay(8));

			SCDailyLoginConfigManager.Instance.InitFromJSON(Json<Dictionary<string, object>>("{'daily_login_info':[{'level_number':0,'coins':20}]}"));
			Assert.Equal(20, SCLoginBonusManager.Instance.GetLoginBonusBaseCoinsCount());
		}

		static void CollectiblesAt(double inFirst, double inLast)
		{
			SCCollectiblesConfigManager collectibles = SCCollectiblesConfigManager.Instance();
			collectibles.UpdateCollectibleCount(SCCollectibleTasks.eSCCollectibleDailyLogin, -100);
			collectibles.UpdateMysteryGiftSelectedCount(SCCollectibleTasks.eSCCollectibleDailyLogin, -100);
			collectibles.SetLastGiftBoxSkipped(SCCollectibleTasks.eSCCollectibleDailyLogin, false);
			collectibles.UpdateFirstFreeCollectibleCollectedTime(SCCollectibleTasks.eSCCollectibleDailyLogin, inFirst);
			collectibles.UpdateFreeCollectibleCollectedTime(SCCollectibleTasks.eSCCollectibleDailyLogin, inLast);
			collectibles.UpdateLastGiftBoxSelectedTime(SCCollectibleTasks.eSCCollectibleDailyLogin, inLast);
		}

		const string GiftBoxes = "{'mstry_gft_box_infs':[{'gft_count':0,'restaurant':1,'gft_min_lvl':1,'gft_max_lvl':99,'gft_rewards':[{'r_type':2,'r_min_val':60,'r_max_val':70}]}," +
			"{'gft_count':1,'restaurant':1,'gft_min_lvl':1,'gft_max_lvl':99,'gft_rewards':[{'r_type':1,'r_min_val':4,'r_max_val':4}]}]}";

		// A login gift is free while the level's daily count lasts; once it is collected the next one is a
		// mystery box, offered when the box wait has passed.
		[Fact]
		public void LoginGiftIsFreeFirstThenAMysteryBox()
		{
			Fresh("{'is_mystery_gift_enabled':true}");
			SCGameEntityManager.Instance.InitFromJSON(Json<List<object>>("[{'id':12101,'sub_type':8},{'id':12102,'sub_type':9}]"));
			SCCollectiblesConfigManager collectibles = SCCollectiblesConfigManager.Instance();
			collectibles.InitFromJSON(Json<Dictionary<string, object>>("{'daily_login_infos':[{'level_number':1,'max_count':1,'time_in_hours':4,'mstry_gft_time':2,'mstry_gft_skip_time':6}]}"));
			SCMysteryGiftBoxConfigManager.Instance.InitFromJSON(Json<Dictionary<string, object>>(GiftBoxes));
			CollectiblesAt(Now() - 25 * Hour, Now() - 5 * Hour);

			uint free = collectibles.CanShowCollectible(SCCollectibleTasks.eSCCollectibleDailyLogin);
			Assert.Contains(free, new uint[] { 12101, 12102 });
			Assert.True(collectibles.IsGiftFree(SCCollectibleTasks.eSCCollectibleDailyLogin));

			collectibles.UpdateCollectibleTime(SCCollectibleTasks.eSCCollectibleDailyLogin, Now());
			collectibles.UpdateCollectibleCount(SCCollectibleTasks.eSCCollectibleDailyLogin, 1);
			Assert.Equal(0u, collectibles.CanShowCollectible(SCCollectibleTasks.eSCCollectibleDailyLogin));

			collectibles.UpdateLastGiftBoxSelectedTime(SCCollectibleTasks.eSCCollectibleDailyLogin, Now() - 3 * Hour);
			Assert.Contains(collectibles.CanShowCollectible(SCCollectibleTasks.eSCCollectibleDailyLogin), new uint[] { 12101, 12102 });
			Assert.False(collectibles.IsGiftFree(SCCollectibleTasks.eSCCollectibleDailyLogin));
		}

		// A mystery box pays from the box the player has reached; a reward the box does not list falls back to
		// the default amount.
		[Fact]
		public void MysteryBoxPaysFromTheBoxReached()
		{
			Fresh();
			SCMysteryGiftBoxConfigManager.Instance.InitFromJSON(Json<Dictionary<string, object>>(GiftBoxes));
			CollectiblesAt(Now(), Now());
			SCCollectiblesConfigManager collectibles = SCCollectiblesConfigManager.Instance();

			Assert.InRange(collectibles.GetCreditForRewardType((int)SCMysteryGiftRewardType.eSCMystryGiftRewardTypeCoins), 60, 70);
			Assert.Equal(1, collectibles.GetCreditForRewardType((int)SCMysteryGiftRewardType.eSCMysteryGiftRewardTypeCash));
			collectibles.UpdateMysteryGiftSelectedCount(SCCollectibleTasks.eSCCollectibleDailyLogin, 1);
			Assert.Equal(4, collectibles.GetCreditForRewardType((int)SCMysteryGiftRewardType.eSCMysteryGiftRewardTypeCash));
			Assert.Equal(30, collectibles.GetCreditForRewardType((int)SCMysteryGiftRewardType.eSCMystryGiftRewardTypeCoins));
			Assert.Equal(2, SCMysteryGiftBoxConfigManager.Instance.GetMaximumMysteryGiftCount(0));
		}

		// Reward draws steer towards items drawn less than their share, a sure item wins at once, and every
		// draw is counted in the player's group.
		[Fact]
		public void RewardDrawsKeepToTheirShares()
		{
			Fresh();
			SCProbabilityConfigManager.Instance.LoadFromJson(Json<Dictionary<string, object>>("{'p_ds':[{'id':3,'g_id':2,'p_infs':[{'id':1,'p':0.5},{'id':2,'p':0.5}]}," +
				"{'id':4,'g_id':5,'p_infs':[{'id':8,'p':0},{'id':9,'p':1.0}]}]}"));
			SCUserDetailsManager user = SCUserDetailsManager.Instance;
			SCDistributionInfo drawn = user.GetDistributionInfoWithGroupId(2);
			drawn.SetItemCount(1, 3);
			drawn.SetItemCount(2, 1);

			Assert.Equal(2, user.GetRewardItemId(SCProbabilityConfigManager.Instance.GetProbabilityDistributionInfoWithId(3)));
			Assert.Equal(2, drawn.GetItemCount(2));
			Assert.Equal(9, user.GetRewardItemId(SCProbabilityConfigManager.Instance.GetProbabilityDistributionInfoWithId(4)));
			Assert.Equal(-1, user.GetRewardItemId(null));
		}
	}
}

using System.Collections.Generic;
using System.Reflection;
using StarChef;
using UnityEngine;
using Xunit;
using static Tests.Shared;

namespace Tests
{
	// Levels and star tiers, tutorials and hints, the daily login bonus, collectibles and mystery gifts (J17-J20),
	// fed with config read from JSON text the way SCGameConfigManager reads its files.
	public class ProgressionTests
	{
		const double Hour = 3600;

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

		// J17: the level-up dialog lists what the reached level unlocks, and the next-level preview lists the same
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

		// J17: star tiers carry the level goal, the décor they unlock and the placement caps, whose lists come as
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

		// J18: the completed steps are saved as the ids each step registers, and come back as completed steps; a
		// chain whose steps are all done is skipped to its end and leaves no tutorial running.
		[Fact]
		public void TutorialProgressIsSavedAndRestored()
		{
			Fresh();
			SCTutorialManager tutorials = SCTutorialManager.Instance();
			string steps = "[{'t_num':10,'t_next_step':11,'t_register':[10]},{'t_num':11,'t_next_step':12},{'t_num':12,'t_register':[11,12]}]";
			tutorials.InitFromJSON(Json<List<object>>(steps));
			tutorials.LoadTutorialsInfoFromJSONObject(Json<Dictionary<string, object>>("{'completed_tuts':[10,11,12]}"));
			tutorials.ShowTutorialStep(10);
			Assert.False(tutorials.GetIsTutorialActive());

			Dictionary<string, object> saved = new Dictionary<string, object>();
			tutorials.SaveTutorialInfoToJSONWriter(saved, false, 1);
			tutorials.InitFromJSON(Json<List<object>>(steps));
			Assert.False(tutorials.IsTutorialStepCompleted(11));
			tutorials.LoadTutorialsInfoFromJSONObject((Dictionary<string, object>)SCUtilities.Deserialize(SCUtilities.Serialize(saved)));

			Assert.True(tutorials.IsTutorialStepCompleted(10));
			Assert.True(tutorials.IsTutorialStepCompleted(11));
			Assert.True(tutorials.IsTutorialStepCompleted(12));
			Assert.False(tutorials.IsTutorialStepCompleted(13));
		}

		// J18: at step 113 of the singer stage tutorial the stage dialog's collect tap goes through and its add-supply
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

		// J18: hints need the config switch, the player's setting and the unlock level; the wait comes from the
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

		// J19: a login on the next day continues the streak; the bonus comes from the level's tier and the day's
		// mystery reward is rolled and kept for the login box.
		[Fact]
		public void NextDayLoginGivesTheTierBonusAndTheDaysMysteryReward()
		{
			Fresh();
			SCDailyLoginConfigManager.Instance.InitFromJSON(Json<Dictionary<string, object>>(LoginConfig));
			SCUserDetailsManager user = SCUserDetailsManager.Instance;
			user.SetDailyBonusConsecutiveLoginCount(1);

			user.AddDailyBonusConsecutiveLoginCount();
			SCLoginBonusManager.Instance.CheckAndGenerateMysteryReward();

			Assert.Equal(10, SCLoginBonusManager.Instance.GetLoginBonusBaseCoinsCount());
			Assert.Equal(2, SCLoginBonusManager.Instance.GetLoginBonusIncCoinsCount());
			Assert.Equal(3, SCLoginBonusManager.Instance.GetLoginBonusBaseGoodiesCount());
			Assert.Equal((int)SCMysteryRewardType.eSCMysteryRewardTypeCash, user.GetMysteryRewardType());
			Assert.Equal(25, user.GetMysteryRewardItemInfo().GetAmount());
		}
			// J19: the streak counts calendar days: the same day, the next day, or a new start after a gap or a clock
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

		// J19: a day that offers a booster pack gets the pack; the last configured day comes back every interval of
		// days, and a day with no offer has no mystery reward.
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

		// J20: a login gift is free while the level's daily count lasts; once it is collected the next one is a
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

		// J20: a mystery box pays from the box the player has reached; a reward the box does not list falls back to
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

		// J20: reward draws steer towards items drawn less than their share, a sure item wins at once, and every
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

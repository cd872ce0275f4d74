using System;
using System.Collections.Generic;
using System.IO;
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
	// The venues: Workshop and Academy upgrades, catering orders and the pool party.
	public class VenuesTests
	{
		// A returning player past the first tutorials and the academy and workshop tutorials, who has built the academy
		// and workshop (terrain groups 24, 25) and the catering area (33), has seen the luxury and goody-limit intros, and
		// holds the second star (its goal of two stoves met); at its first restaurant the three stoves and three ovens that
		// its level allows of each cooking station (nicole at the first stove, luca at the first oven), with salads in
		// storage.
		static string Game(int inLevel, string inDetails = "", string inMore = "")
		{
			return ("{'completed_tuts':[10,60,114,117,130,135,141,142,143,144,145,146,151,152,153,154,155,211,213,351,352,353,354,355,356,361,362,363,364,365,366,1002]," +
				"'u_details':{'level':" + inLevel + ",'star':2,'coins':2000,'cash':50,'goodies':20,'shw_pil_intro_dlg':false,'cat_unlck_inc_max_gody_lmt':1" + inDetails + "}," +
				"'terrain_unlock':{'unlocked_terrain':[0,18,24,25,33]},'recepies':[{'r_id':7600,'r_count':10}]" + inMore + ",'objects':[" +
				"{'o_id':20001,'entity_id':1001,'o_position':[107,140],'o_state':2,'associated_chef_e_id':6002}," +
				"{'o_id':21200,'entity_id':1600,'o_position':[105,140],'o_state':2,'associated_chef_e_id':6004}," +
				"{'o_id':21201,'entity_id':1001,'o_position':[108,140],'o_state':2},{'o_id':21202,'entity_id':1001,'o_position':[109,140],'o_state':2}," +
				"{'o_id':21203,'entity_id':1600,'o_position':[104,140],'o_state':2},{'o_id':21204,'entity_id':1600,'o_position':[106,140],'o_state':2}]}").Replace('\'', '"');
		}

		static T Item<T>(ListHandler inList, string inName) where T : Component
		{
			for (int i = 0; i < inList.GetContentTransform().childCount; i++)
			{
				T item = inList.GetObjectAtIndex(i).GetComponent<T>();
				TraineeLevelInfo face = item is WorkshopListItem ? ((WorkshopListItem)(object)item).mTraineeLevelInfo : ((AcademyListItem)(object)item).mTraineeLevelInfo;
				if (face.mTraineeNameTxt.text == inName) return item;
			}
			return null;
		}

		// At its level the workshop's intro shows once; a tap on the workshop lists the stove at level 0 of 2 for its
		// price; upgrading it takes the coins and the only slot, so the oven's upgrade shows the progress of the stove's,
		// whose speed-up takes cash and completes it: the stove is at level 1, and a salad on it takes 10% less time
		// before its chef's 1% (120 s: 119, then 107).
		[Fact]
		public void WorkshopUpgradesTheStoveAndItCooksFaster()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Game(14, ",'shw_admy_intro_dlg':false")))
				{
					PlayerLoop.Run(30);
					SCGameEntity salad = SCGameEntityManager.Instance.GetGameEntity(7600);
					Assert.Equal(119, SCGameUtilities.GetResultantCookTimeForRecipe(salad));
					Click(Open<WorkShopIntroDialog>(SceneHandler.SceneType.WorkShopIntroDialog).mOkButton, 30);
					Assert.False(SCUserDetailsManager.Instance.CanShowWorkShopIntroDialog());
					Tap(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10190).Single());
					WorkshopUIScene workshop = Open<WorkshopUIScene>(WorkshopUIScene.WorkshopUI_ASSET_BUNDLE_ID);
					WorkshopListItem stove = Item<WorkshopListItem>(workshop.mApplianceListHandler, "STOVE");
					Assert.Equal("0/2", stove.mUpgradeLevelInfo.mUpgradeLeveInfoTxt.text);
					Assert.Equal("500", stove.mTraineeLevelInfo.mCoinsTxt.text);

					Click(stove.mTapableBGBtn, 30);
					Click(stove.mTraineeLevelUpgradeInfo.mUpgradeBtn.GetComponent<Button>(), 30);
					Assert.Equal(1500, SCUserDetailsManager.Instance.GetCoinsCount());
					Assert.True(SCWorkshopManager.Instance().IsUpgradingMachineWithEntityId(1001));
					WorkshopListItem oven = Item<WorkshopListItem>(workshop.mApplianceListHandler, "BRICK OVEN");
					Click(oven.mTapableBGBtn, 30);
					Click(oven.mTraineeLevelUpgradeInfo.mUpgradeBtn.GetComponent<Button>(), 30);
					WorkshopUpgradeProgressDialog progress = Open<WorkshopUpgradeProgressDialog>(SceneHandler.SceneType.WorkshopUpgradeProgressDialog);
					Assert.Equal("4", progress.mSpeedUpText.text);
					Assert.Equal(1500, SCUserDetailsManager.Instance.GetCoinsCount());

					Click(progress.mSpeedUpBtn, 30);
					Assert.Equal(46, SCUserDetailsManager.Instance.GetCashCount());
					Assert.Equal(1, SCGameStateManager.Instance.GetEntityLevelInfoForId(1001).GetEntityLevel());
					WorkshopUpgradeCompleteDialog done = Open<WorkshopUpgradeCompleteDialog>(SceneHandler.SceneType.WorkshopUpgradeCompleteDialog);
					Assert.Equal("1/2", done.mUpgradeLeveInfoTxt.text);
					Assert.Equal("10%", done.mUpgradeBenifitPercentText.text);
					Assert.Equal(107, SCGameUtilities.GetResultantCookTimeForRecipe(salad));
				}
			});
		}

		// The bulk grow's upgrade, whose time ran out while the player was away, completes at the start: the bulk grow is
		// at level 1, its completion shows, and the game that the server holds (a game with a table, as the save asks) keeps
		// the level, the freed slot and the upgrade's end time.
		[Fact]
		public void WorkshopUpgradeDoneWhileAwayIsSaved()
		{
			NewProcess(root =>
			{
				using (Boot(root, Game(14, ",'shw_admy_intro_dlg':false,'shw_wrksp_intro_dlg':false", ",'fac_slt_info':[{'u_e_id':4014,'u_dur':1800,'u_st':" + SecondsAgo(1900) + "}]")
					.Replace("\"objects\":[", "\"objects\":[{\"o_id\":20002,\"entity_id\":3101,\"o_position\":[106,136]},")))
				{
					PlayerLoop.RunUntil(() => Open<WorkshopUpgradeCompleteDialog>(SceneHandler.SceneType.WorkshopUpgradeCompleteDialog) != null, 300);
					Assert.Equal(1, SCGameStateManager.Instance.GetEntityLevelInfoForId(4014).GetEntityLevel());
					Func<System.Text.Json.Nodes.JsonObject> saved = () => new GameServer.PlayerStore(Path.Combine(root, "server")).Game(PlayerPrefs.GetString("game_id"));
					PlayerLoop.RunUntil(() => saved()["enty_lvl_infs"] != null, 3000);
					Assert.Contains(saved()["enty_lvl_infs"].AsArray(), info => (int)info["e_id"] == 4014 && (int)info["e_lvl"] == 1);
					Assert.Equal(0, (int)saved()["fac_slt_info"][0]["u_e_id"]);
					Assert.True((double)saved()["u_details"]["ent_upgrd_ed_tm"] > 0);
				}
			}, NewFolder());
		}

		// With fewer coins than the upgrade's price the workshop offers coins instead and starts nothing.
		[Fact]
		public void WorkshopUpgradeWithTooFewCoinsIsRefused()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Game(14, ",'shw_admy_intro_dlg':false,'shw_wrksp_intro_dlg':false").Replace("\"coins\":2000", "\"coins\":300")))
				{
					PlayerLoop.Run(30);
					Tap(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10190).Single());
					WorkshopListItem stove = Item<WorkshopListItem>(Open<WorkshopUIScene>(WorkshopUIScene.WorkshopUI_ASSET_BUNDLE_ID).mApplianceListHandler, "STOVE");
					Click(stove.mTapableBGBtn, 30);
					Click(stove.mTraineeLevelUpgradeInfo.mUpgradeBtn.GetComponent<Button>(), 30);
					Assert.NotNull(Open<OutOfCurrencyDialog>(28001));
					Assert.Equal(300, SCUserDetailsManager.Instance.GetCoinsCount());
					Assert.False(SCWorkshopManager.Instance().IsUpgradingMachineWithEntityId(1001));
				}
			});
		}

		// At its level the academy's intro shows once; a tap on the academy lists nicole, trained once, for the next
		// level's price; training her takes the coins and the only slot, so luca's training shows the progress of hers,
		// whose speed-up takes cash and completes it: nicole is at level 2 and her dishes earn 10% more.
		[Fact]
		public void AcademyTrainsAChef()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Game(10, ",'shw_wrksp_intro_dlg':false", ",'enty_lvl_infs':[{'e_id':6002,'e_lvl':1}]")))
				{
					PlayerLoop.Run(30);
					Click(Open<AcademyIntroDialog>(SceneHandler.SceneType.AcademyIntroDialog).mOkButton, 30);
					Assert.False(SCUserDetailsManager.Instance.CanShowAcademyIntroDialog());
					Tap(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10187).Single());
					AcademyUIScene academy = Open<AcademyUIScene>(AcademyUIScene.AcademyUI_ASSET_BUNDLE_ID);
					AcademyListItem nicole = Item<AcademyListItem>(academy.mChefsListHandler, "NICOLE");
					Assert.Equal("1,200", nicole.mTraineeLevelInfo.mCoinsTxt.text);

					Click(nicole.mTapableBGBtn, 30);
					Click(nicole.mTraineeLevelUpgradeInfo.mUpgradeBtn.GetComponent<Button>(), 30);
					Assert.Equal(800, SCUserDetailsManager.Instance.GetCoinsCount());
					Assert.True(SCAcademyManager.Instance().IsTraningCharacterWithEntityId(6002));
					AcademyListItem luca = Item<AcademyListItem>(academy.mChefsListHandler, "LUCA");
					Click(luca.mTapableBGBtn, 30);
					Click(luca.mTraineeLevelUpgradeInfo.mUpgradeBtn.GetComponent<Button>(), 30);
					AcademyTrainingProgressDialog progress = Open<AcademyTrainingProgressDialog>(SceneHandler.SceneType.AcademyTrainingProgressDialog);

					Click(progress.mSpeedUpBtn, 30);
					Assert.Equal(50 - int.Parse(progress.mSpeedUpText.text), SCUserDetailsManager.Instance.GetCashCount());
					Assert.Equal(2, SCGameStateManager.Instance.GetEntityLevelInfoForId(6002).GetEntityLevel());
					Assert.Equal("+10%", Open<AcademyTrainingCompletedDialog>(SceneHandler.SceneType.AcademyTrainingCompletedDialog).mUpgradeBenifitPercentText.text);
					Assert.Equal(10, SCAcademyManager.Instance().GetBonusPercentForRecipe(7600, true, false));
				}
			});
		}

		static object Catering(string inMethod, params object[] inArgs)
		{
			return Call(Internal("SCCateringOrderManager"), inMethod, inArgs);
		}

		// The catering truck drives in (in game time, which is the clock) and parks at its shop position.
		static SCVehicle TruckArrives()
		{
			Application.targetFrameRate = 30;
			PlayerLoop.RunUntil(() => SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10107).Count > 0 && (int)Catering("GetStateOfTruckWithId", 0) == 3, 600);
			Application.targetFrameRate = -1;
			Assert.Equal(3, (int)Catering("GetStateOfTruckWithId", 0));
			return (SCVehicle)SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10107).Single();
		}

		// In the catering area the truck arrives with an order; its tap shows the order's three containers of salads;
		// each filled from storage takes them and pays its coins and XP; filling all finishes the order, whose collection
		// credits coins, XP and a chef hat, then its time bonus; the completion sends the truck off to rest with the next
		// order lined up.
		[Fact]
		public void CateringOrderIsFilledFromStorage()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Game(12, ",'shw_admy_intro_dlg':false")))
				{
					Tap(TruckArrives(), 20);
					CateringOrderScene order = Open<CateringOrderScene>(SceneHandler.SceneType.CateringOrderScene);
					Assert.Equal("PICNIC", order.mEventNameText.text);
					Assert.Equal("/3", order.mContainerList[0].mNeedText.text);
					Assert.Equal("10", order.mContainerList[0].mHaveText.text);
					for (int i = 0; i < 3; i++)
					{
						Click(order.mContainerList[i].mPackage, 0);
						Shown<CateringContainerCollectScene>(15067);
						Click(Open<CateringContainerCollectScene>(15067).mBackBGGO.GetComponent<Button>(), 0);
						PlayerLoop.RunUntil(() => Open<CateringContainerCollectScene>(15067) == null, 120);
					}
					Assert.Equal(1, (int)SCGameStateManager.Instance.GetCookedRecipes()[7600]);
					Assert.Equal(2090, SCUserDetailsManager.Instance.GetCoinsCount());

					Click(order.mDoorRightFinishButton, 0);
					Shown<CateringCollectionScene>(15062);
					CateringCollectionScene collection = Open<CateringCollectionScene>(15062);
					Assert.Equal("90", collection.mCoinValueText.text);
					Assert.Equal("1", collection.mChefHatValueText.text);
					Click(collection.mBackBGGO.GetComponent<Button>(), 0);
					Shown<CateringBonusCollectionDialog>(15161);
					Assert.Equal(2180, SCUserDetailsManager.Instance.GetCoinsCount());
					Assert.Equal(1, SCUserDetailsManager.Instance.GetChefHats(1));
					Click(Open<CateringBonusCollectionDialog>(15161).mBackBGGO.GetComponent<Button>(), 0);
					Shown<CateringOrderCompletionDialog>(SceneHandler.SceneType.CateringOrderCompletionDialog);
					Click(Open<CateringOrderCompletionDialog>(SceneHandler.SceneType.CateringOrderCompletionDialog).mOkButton, 10);
					Assert.Equal(1, SCUserDetailsManager.Instance.GetCompletedCateringOrderCount());
					Assert.False((bool)Catering("HasAnyEventForTruckId", 0));
					Assert.True((double)Catering("GetRestStartTimeForTruckId", 0) > 0);
					Assert.Equal("PICNIC", Catering("GetNxtEventNameForTruckId", 0));
				}
			});
		}

		// Frames until the dialog is shown and has started (its Start adds its buttons' listeners).
		static T Shown<T>(int inTag) where T : DialogScene
		{
			PlayerLoop.RunUntil(() => Open<T>(inTag) != null, 150);
			PlayerLoop.Run(2);
			return Open<T>(inTag);
		}

		static string SecondsAgo(double inSeconds)
		{
			return ((DateTime.UtcNow - DateTime.UnixEpoch).TotalSeconds - inSeconds).ToString(System.Globalization.CultureInfo.InvariantCulture);
		}

		// While the truck rests its wait board shows the rest left and the next order; speeding the rest up takes cash
		// and the truck comes back with that order.
		[Fact]
		public void CateringTruckRestIsSpedUpForCash()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Game(12, ",'shw_admy_intro_dlg':false", ",'cate_ord_info':{'truck_rest_info':[{'truck_id':0,'strt_tim':" + SecondsAgo(600) +
					"}],'truck_state_info':[{'truck_id':0,'state':1}],'truck_nxt_ent_info':[{'truck_id':0,'evt_nam':'PICNIC','recipe_list':[7600]}]}")))
				{
					PlayerLoop.Run(70);
					Tap(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10116).Single(), 20);
					CateringCoolDownScene rest = Open<CateringCoolDownScene>(15059);
					Assert.Equal("PICNIC", rest.mNextOrderText.text);
					Assert.Matches("^(50m|49m 5[0-9]s)$", rest.mTimeRemainingText.text);
					Assert.Equal("5", rest.mCashText.text);
					Click(rest.mSpeedupButton, 20);
					Assert.Equal(45, SCUserDetailsManager.Instance.GetCashCount());
					TruckArrives();
					Assert.Equal("PICNIC", Catering("GetCateringOrderEventNameForTruckId", 0));
				}
			});
		}

		// The truck's first order is a picnic of three appetizers, of which the player knows two (salad, tomato soup): the
		// order holds those two and no entry for the third, which has none to pick (the event config is the rule's input).
		[Fact]
		public void CateringOrderHoldsOnlyTheRecipesThePlayerKnows()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Game(12, ",'shw_admy_intro_dlg':false")))
				{
					SCCateringOrderConfigManager.Instance.InitFromJSON(Json<Dictionary<string, object>>("{'catering_order_info':[{'evnt_nam':'PICNIC'," +
						"'evnt_cat':{'appetizer':3},'recipe_lst':{'appetizer':[7600]},'evnt_dur':7200}],'cont_max_cook_time':[{'lvl_no':1,'max_cnt':600}]," +
						"'reward_percent':[{'lvl_no':1,'xp':50,'coins':50,'chf_hats':1}]}"));
					TruckArrives();
					Assert.Equal("PICNIC", Catering("GetCateringOrderEventNameForTruckId", 0));
					Assert.Equal(new[] { 7600, 7001, 0 }, new[] { 0, 1, 2 }.Select(i => (int)Catering("GetRecipeIdAtIndexForTruck", 0, i)));
				}
			});
		}

		// An order's time is extended by an hour for cash; cancelling it for cash ends it and the truck goes to rest.
		[Fact]
		public void CateringOrderIsExtendedThenCancelledForCash()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Game(12, ",'shw_admy_intro_dlg':false")))
				{
					Tap(TruckArrives(), 20);
					CateringOrderScene order = Open<CateringOrderScene>(SceneHandler.SceneType.CateringOrderScene);
					Assert.Equal(7200.0, Catering("GetCateringEventDurationForTruckId", 0));
					Click(order.mAddTimeButton, 20);
					CateringExtendTimeDialog extend = Open<CateringExtendTimeDialog>(15063);
					Assert.Equal("20", extend.mCashText.text);
					Click(extend.mExtendTimeButton, 20);
					Assert.Equal(30, SCUserDetailsManager.Instance.GetCashCount());
					Assert.Equal(10800.0, Catering("GetCateringEventDurationForTruckId", 0));

					Click(order.mDoorRightCancelButton, 20);
					CateringCancelEventDialog cancel = Open<CateringCancelEventDialog>(15064);
					Assert.Equal("5", cancel.mCashText.text);
					Click(cancel.mCancelButton, 60);
					Assert.Equal(25, SCUserDetailsManager.Instance.GetCashCount());
					Assert.False((bool)Catering("HasAnyEventForTruckId", 0));
					Assert.Null(Open<CateringOrderScene>(SceneHandler.SceneType.CateringOrderScene));
				}
			});
		}

		// A returning player at the pool (terrain group 21) past the pool's tutorial steps after its intro, with the
		// menu's four courses in storage.
		static string PoolGame(string inMore = "")
		{
			return Game(14, ",'shw_admy_intro_dlg':false,'shw_wrksp_intro_dlg':false" + inMore).Replace("33]", "33,21]").Replace("1002]", "1002,272,273,274,275,276,277,278]")
				.Replace("\"r_count\":10}", "\"r_count\":10},{\"r_id\":7601,\"r_count\":6},{\"r_id\":7602,\"r_count\":5},{\"r_id\":7603,\"r_count\":10}");
		}

		// The pool's menu callout plans a party and first shows the pool party's intro; the next tap opens the menu:
		// a dish picked for each course, the menu confirmed, each course's supply added from storage, and the party starts
		// with its guests.
		[Fact]
		public void PoolPartyIsPlannedSuppliedAndStarted()
		{
			NewProcess(_ =>
			{
				using (Boot(null, PoolGame()))
				{
					PlayerLoop.Run(30);
					Tap(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10177).Single(), 30);
					Click(Open<PoolPartyIntroDialog>(15079).transform.Find("OkButton").GetComponent<Button>(), 30);
					Tap(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10177).Single(), 60);
					PoolPartyRecipePickDialog menu = Open<PoolPartyRecipePickDialog>(15075);
					PoolPartyRecipePickBottomPanel bottom = menu.m_BottomPanel;
					ListHandler list = menu.m_RecipeList.GetComponent<ListHandler>();
					foreach (PoolPartyRecipePickTab tab in new[] { bottom.m_SelectTabAppetiser, bottom.m_SelectTabMainCourse, bottom.m_SelectTabDessert, bottom.m_SelectTabBeverage })
					{
						Click(tab.GetComponent<Button>());
						Click(list.GetObjectAtIndex(0).GetComponent<Button>());
					}
					Click(bottom.m_ConfirmButton, 60);
					Assert.Equal((int)SCPoolPartyState.eSCPoolPartyStateFillRecipe, SCUserDetailsManager.Instance.GetPoolPartyInfo().GetState());
					Assert.Equal("10", menu.m_AddSupplyAppetiser.m_HaveText.text);
					Assert.Equal("/5", menu.m_AddSupplyAppetiser.m_NeedText.text);
					foreach (PoolPartyRecipePickAddSupplyPanel supply in new[] { menu.m_AddSupplyAppetiser, menu.m_AddSupplyMainCourse, menu.m_AddSupplyDessert, menu.m_AddSupplyBeverage })
					{
						Click(supply.m_Button, 40);
					}
					// a tap on the tab of a course already supplied takes nothing more from storage
					Click(bottom.m_SelectTabAppetiser.GetComponent<Button>(), 40);
					Dictionary<uint, uint> stock = SCGameStateManager.Instance.GetCookedRecipes();
					Assert.Equal(new uint[] { 5, 4, 2, 5 }, new[] { stock[7600], stock[7601], stock[7602], stock[7603] });

					Click(bottom.m_StartButton, 30);
					Assert.True(SCUserDetailsManager.Instance.GetPoolPartyInfo().IsActive());
					Assert.Equal(2, SCGameObjectManager.Instance.GetGameObjectsOfEntityId(16001).Count);
					Assert.Empty(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10177));
				}
			});
		}

		// A party at the pool in the given state, as the game keeps it (pp_infos' party 1 at level 14).
		static string Party(int inState, string inMore)
		{
			return ",'pp_inf':{'id':1,'lvl':14,'dur':3600,'s':" + inState + ",'msrc':2,'gh_pb':10,'gh_mbc':3,'rcp_bns_dur':600,'rcp_bns_f':60,'m_dur':1800,'m_cns':100" + inMore + "}";
		}

		// During the party the pool's status board shows the special dishes served (2 servings of 3), the rating
		// that the guests' happiness of 10 reached: 2 stars, and its first happiness icon lit (the reward's too). When
		// the hour is up the party ends and its reward callout's reward is 200 XP for that rating, 2 for each dish
		// served and 1 for each happiness point, and a chef hat; collected, the pool is left dirty.
		[Fact]
		public void PoolPartyShowsItsStatusAndItsEndGivesItsReward()
		{
			NewProcess(_ =>
			{
				using (Boot(null, PoolGame(Party(3, ",'gh':10,'s_t':" + SecondsAgo(3594) + ",'sr_is':[{'id':7604,'n_c':3,'sc':2}]"))))
				{
					PlayerLoop.Run(30);
					Tap(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10162).Single(), 30);
					PoolPartyStatusDialog status = Open<PoolPartyStatusDialog>(15076);
					Assert.Equal("x6", status.m_RecipeServedCountText.text);
					Assert.Equal(new[] { true, true, false }, status.m_RatingIcons.Select(icon => icon.interactable));
					Assert.Equal(new[] { true, false, false }, status.m_HappinessIcons.Select(icon => icon.interactable));
					Click(status.transform.Find("OkButton").GetComponent<Button>(), 30);

					Application.targetFrameRate = 30;
					PlayerLoop.RunUntil(() => SCUserDetailsManager.Instance.GetPoolPartyInfo().GetState() == (int)SCPoolPartyState.eSCPoolPartyStateRewardCollection, 300);
					Application.targetFrameRate = -1;
					PlayerLoop.Run(30);
					Tap(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10176).Single(), 30);
					PoolPartyRewardDialog reward = Open<PoolPartyRewardDialog>(15077);
					Assert.Equal("+222", reward.m_XPAmountText.text);
					Assert.Equal(new[] { true, false, false }, reward.m_HappinessIcons.Select(icon => icon.interactable));
					Assert.Equal("+1", reward.m_ChefHatsAmountText.text);
					Click(reward.m_CollectButton, 30);
					Click(Open<EntityCollectionDialog>(30008).mBackBGGO.GetComponent<Button>(), 90);
					Assert.Equal(222, SCUserDetailsManager.Instance.GetXpCount());
					Assert.Equal(1, SCUserDetailsManager.Instance.GetChefHats(1));
					Assert.Equal((int)SCPoolPartyState.eSCPoolPartyStateDirty, SCUserDetailsManager.Instance.GetPoolPartyInfo().GetState());
					Assert.Single(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10171));

					// While the waitress is away the parking lot places its own dirty board (flagged with unclean dishes) on the
					// spot; her return brings the pool's board back after it, and a further spawn reuses the pool's board.
					SCAcademyManager.Instance().RemoveCharacterWithEntityId(6026);
					SCParkingLotManager.Instance.SpawnDirtyBoard();
					SCAcademyManager.Instance().AddedCharacterWithEntityId(6026);
					SCPoolPartyManager.Instance.SpawnDirtyBoard();
					Assert.Equal(2, SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10171).Count);
				}
			});
		}

		// The status board's first dialog starts the pool's tutorial step 277; its OK closes it and opens the pool
		// party's info, which shows the tomato soup's icon.
		[Fact]
		public void PoolPartyStatusFirstLeadsToItsInfo()
		{
			NewProcess(_ =>
			{
				using (Boot(null, PoolGame(Party(3, ",'s_t':" + SecondsAgo(60))).Replace("276,277,", "276,")))
				{
					PlayerLoop.Run(30);
					Tap(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10162).Single(), 30);
					PoolPartyStatusDialog status = Open<PoolPartyStatusDialog>(15076);
					Assert.Equal(277u, SCTutorialManager.Instance().GetCurrentTutorialNumber());
					Click(status.transform.Find("OkButton").GetComponent<Button>(), 30);
					Assert.True(SCTutorialManager.Instance().IsTutorialStepCompleted(277));
					Assert.False(status.gameObject.activeSelf);
					Assert.NotNull(Open<PoolPartyInfoDialog>(15078).m_RecipeCalloutIcon.sprite);
				}
			});
		}

		// The dirty pool's board, tapped, offers the cleaning for its 100 coins; the pool then rests under maintenance for
		// half an hour, which 3 cash end at once from the maintenance board's tap; the menu callout is back for the next party.
		[Fact]
		public void PoolIsCleanedThenItsMaintenanceIsEndedForCash()
		{
			NewProcess(_ =>
			{
				using (Boot(null, PoolGame(Party(5, ""))))
				{
					PlayerLoop.Run(30);
					Tap(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10171).Single(), 30);
					PoolPartyDirtyDialog dirty = Shown<PoolPartyDirtyDialog>(15085);
					Assert.Equal("100", dirty.m_PopupCoinAmountText.text);
					Click(dirty.m_PopupButton, 30);
					Assert.Equal(1900, SCUserDetailsManager.Instance.GetCoinsCount());
					Assert.Single(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10172));

					Tap(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10172).Single(), 30);
					PoolPartyMaintenanceDialog maintenance = Shown<PoolPartyMaintenanceDialog>(15086);
					Assert.Equal("3", maintenance.m_InstantText.text);
					Click(maintenance.m_InstantButton, 60);
					Assert.Equal(47, SCUserDetailsManager.Instance.GetCashCount());
					Assert.Equal((int)SCPoolPartyState.eSCPoolPartyStateIdle, SCUserDetailsManager.Instance.GetPoolPartyInfo().GetState());
					Assert.Empty(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10172));
					Assert.Single(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10177));
				}
			});
		}

		// A course short of dishes in storage (1 stew of 2) is not supplied; the instant dialog offers the missing
		// stew for the cash of its 5 minutes' cooking (3), and buying it supplies the course.
		[Fact]
		public void PoolCourseShortOfDishesIsSuppliedForCash()
		{
			NewProcess(_ =>
			{
				string menu = ",'r_is':[{'id':7600,'n_c':2,'s':1},{'id':7601,'n_c':2,'s':1},{'id':7602,'n_c':2,'s':1},{'id':7603,'n_c':2,'s':1}]";
				using (Boot(null, PoolGame(Party(2, menu)).Replace("\"r_id\":7601,\"r_count\":6", "\"r_id\":7601,\"r_count\":1").Replace("1002,", "1002,271,")))
				{
					PlayerLoop.Run(30);
					Tap(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10177).Single(), 60);
					PoolPartyRecipePickDialog pick = Open<PoolPartyRecipePickDialog>(15075);
					Click(pick.m_AddSupplyMainCourse.m_Button, 30);
					Assert.Equal(1u, SCGameStateManager.Instance.GetCookedRecipes()[7601]);
					Assert.Equal(0, SCUserDetailsManager.Instance.GetPoolPartyInfo().GetSelectedRecipeInfoWithType(2).GetFillCount());

					InstantDialog instant = Open<InstantDialog>(28002);
					Assert.Equal("3", instant.mSpendItemCountText.text);
					Click(instant.mInstantButton, 30);
					Assert.Equal(47, SCUserDetailsManager.Instance.GetCashCount());
					Assert.Equal(2, SCUserDetailsManager.Instance.GetPoolPartyInfo().GetSelectedRecipeInfoWithType(2).GetFillCount());
				}
			});
		}

		// Half an hour after the last request was served, a guest's next request shows on the pool's pin board; a tap
		// opens it and its button serves the 2 skewers it asks for from storage, counted as served. The guests' happiness
		// bubble, due as well, shows on its tile (traffic region 27); with the pool's stage in view, a tap on the bubble
		// plays the stage's music notes, whose end adds the bubble's 10 happiness, and the status board's icon shows the
		// first happiness level, with nothing thrown.
		[Fact]
		public void PoolPartyGuestRequestIsServedAndHappinessBubbleRaisesTheHappiness()
		{
			NewProcess(_ =>
			{
				string party = Party(3, ",'s_t':" + SecondsAgo(2400) + ",'sr_is':[{'id':7604,'n_c':2}],'srr_infs':[{'id':1,'s':2,'rc_t':" + SecondsAgo(1800) +
					"}],'ghb_infs':[{'id':0,'s':2,'rct':" + SecondsAgo(1200) + "}]");
				using (Boot(null, PoolGame(party).Replace("{\"r_id\":7603,", "{\"r_id\":7604,\"r_count\":3},{\"r_id\":7603,")))
				{
					PlayerLoop.Run(30);
					SCGameObject board = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(3500).Single();
					CRenderElement request = board.GetOutputSubElements("popup_r")[0], popup = board.GetOutputSubElements("popup")[0];
					Assert.True(request.IsVisible());
					Tap(board, 30);
					Assert.True(popup.IsVisible());
					Tap(popup.ChildWithTag(12512), 30);
					Assert.Equal(1u, SCGameStateManager.Instance.GetCookedRecipes()[7604]);
					Assert.Equal(2, SCUserDetailsManager.Instance.GetPoolPartyInfo().GetServedSpecialRecipesCount());
					Assert.False(request.IsVisible() || popup.IsVisible());
					SCGameObject bubble = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10170).Single();
					Assert.Equal(168f, bubble.GetTilePosition().y);
					// Once the storage panel of the served dishes has gone, the player looks at the stage (the camera brought
					// there as the game brings it to an object).
					PlayerLoop.RunUntil(() => Open<StorageCollectionScene>(SceneHandler.SceneType.StorageCollectionScene) == null, 300);
					SCUserInterfaceManager.Instance().GetGameScene().MoveToPoint(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10173).Single().GetTilePosition());
					PlayerLoop.Run(30);
					string log = Logged(() => Tap(bubble, 90));
					Assert.Equal(10, SCUserDetailsManager.Instance.GetPoolPartyInfo().GetGuestHappiness());
					Assert.EndsWith("party_happiness_icon_001.png", SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10162).Single().GetRenderElementRef().ChildWithTag(11331).GetGraphics()[0]);
					Assert.DoesNotContain("Exception", log);
				}
			});
		}

		// While the pool's waitress trains at the academy the menu callout is down; it is back when she returns.
		[Fact]
		public void PoolMenuCalloutWaitsForTheWaitressInTraining()
		{
			NewProcess(_ =>
			{
				using (Boot(null, PoolGame()))
				{
					PlayerLoop.Run(30);
					Assert.Single(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10177));
					SCAcademyManager academy = SCAcademyManager.Instance();
					academy.GetSlotInfoForIndex(academy.GetAvailableSlotIndex()).SetUpgradingEntityId(6026);
					academy.RemoveCharacterWithEntityId(6026);
					Assert.Empty(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10177));
					SCPoolPartyManager.Instance.SpawnMenuCallout();
					Assert.Empty(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10177));

					academy.GetSlotInfoForEnityId(6026).ResetSlotInfo();
					academy.AddedCharacterWithEntityId(6026);
					Assert.Single(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10177));
				}
			});
		}
	}
}

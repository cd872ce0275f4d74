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
	// The venues: Workshop and Academy upgrades (J16), catering orders (J25) and the pool party (J27).
	public class VenuesTests
	{
		// A returning player past the first tutorials and the academy and workshop tutorials, who has built the academy
		// and workshop (terrain groups 24, 25) and the catering area (33), has seen the luxury and goody-limit intros, and
		// runs the first restaurant's stove with nicole at it and an oven with luca, with salads in storage.
		static string Game(int inLevel, string inDetails = "", string inMore = "")
		{
			return ("{'completed_tuts':[10,60,114,117,130,135,141,142,143,144,145,146,151,152,153,154,155,211,213,351,352,353,354,355,356,361,362,363,364,365,366,1002]," +
				"'u_details':{'level':" + inLevel + ",'coins':2000,'cash':50,'goodies':20,'shw_pil_intro_dlg':false,'cat_unlck_inc_max_gody_lmt':1" + inDetails + "}," +
				"'terrain_unlock':{'unlocked_terrain':[0,18,24,25,33]},'recepies':[{'r_id':7600,'r_count':10}]" + inMore + ",'objects':[" +
				"{'o_id':20001,'entity_id':1001,'o_position':[107,140],'o_state':2,'associated_chef_e_id':6002}," +
				"{'o_id':21200,'entity_id':1600,'o_position':[105,140],'o_state':2,'associated_chef_e_id':6004}]}").Replace('\'', '"');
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

		// J16: at its level the workshop's intro shows once; a tap on the workshop lists the stove at level 0 of 2 for its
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
					WorkshopListItem oven = Item<WorkshopListItem>(workshop.mApplianceListHandler, "OVEN");
					Click(oven.mTapableBGBtn, 30);
					Click(oven.mTraineeLevelUpgradeInfo.mUpgradeBtn.GetComponent<Button>(), 30);
					WorkshopUpgradeProgressDialog progress = Open<WorkshopUpgradeProgressDialog>(SceneHandler.SceneType.WorkshopUpgradeProgressDialog);
					Assert.Equal("3", progress.mSpeedUpText.text);
					Assert.Equal(1500, SCUserDetailsManager.Instance.GetCoinsCount());

					Click(progress.mSpeedUpBtn, 30);
					Assert.Equal(47, SCUserDetailsManager.Instance.GetCashCount());
					Assert.Equal(1, SCGameStateManager.Instance.GetEntityLevelInfoForId(1001).GetEntityLevel());
					WorkshopUpgradeCompleteDialog done = Open<WorkshopUpgradeCompleteDialog>(SceneHandler.SceneType.WorkshopUpgradeCompleteDialog);
					Assert.Equal("1/2", done.mUpgradeLeveInfoTxt.text);
					Assert.Equal("10%", done.mUpgradeBenifitPercentText.text);
					Assert.Equal(107, SCGameUtilities.GetResultantCookTimeForRecipe(salad));
				}
			});
		}

		// J16: with fewer coins than the upgrade's price the workshop offers coins instead and starts nothing.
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

		// J16: at its level the academy's intro shows once; a tap on the academy lists nicole, trained once, for the next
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

		// J25: in the catering area the truck arrives with an order; its tap shows the order's three containers of salads;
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

		// J25: while the truck rests its wait board shows the rest left and the next order; speeding the rest up takes cash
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

		// J25: an order's time is extended by an hour for cash; cancelling it for cash ends it and the truck goes to rest.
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
					Assert.Equal("10", extend.mCashText.text);
					Click(extend.mExtendTimeButton, 20);
					Assert.Equal(40, SCUserDetailsManager.Instance.GetCashCount());
					Assert.Equal(10800.0, Catering("GetCateringEventDurationForTruckId", 0));

					Click(order.mDoorRightCancelButton, 20);
					CateringCancelEventDialog cancel = Open<CateringCancelEventDialog>(15064);
					Assert.Equal("5", cancel.mCashText.text);
					Click(cancel.mCancelButton, 60);
					Assert.Equal(35, SCUserDetailsManager.Instance.GetCashCount());
					Assert.False((bool)Catering("HasAnyEventForTruckId", 0));
					Assert.Null(Open<CateringOrderScene>(SceneHandler.SceneType.CateringOrderScene));
				}
			});
		}

	}

	public class PoolRuleTests : IDisposable
	{
		// The objects a test placed on the map go with it.
		public void Dispose()
		{
			SCGameObjectManager.Instance.DeleteInstance();
			PlayerLoop.Reset();
		}

		const int kMapSize = 256;

		// A 256 x 256 map of 64 x 32 tiles with empty object, land and tile-spec layers: the pool party's fixed tiles
		// (up to column 245) lie on it, all on open land.
		static string MapFolder()
		{
			string dir = Path.Combine(TestRun.Root, "venues-tests", "Resources");
			string file = Path.Combine(dir, "assets", "maps", "restaurant_map.bytes");
			if (!File.Exists(file))
			{
				Directory.CreateDirectory(Path.GetDirectoryName(file));
				using (BinaryWriter w = new BinaryWriter(File.Create(file)))
				{
					w.Write(1); w.Write(kMapSize); w.Write(kMapSize); w.Write("isometric"); w.Write(64); w.Write(32);
					w.Write(3);
					foreach (string layer in new[] { "Objects", "LevelUnlocking", "TileSpec" })
					{
						Layer(w, kMapSize, layer, "tilelayer", (x, y) => 0u);
					}
					w.Write(1);
					TileSet(w, 1, "ground", null);
				}
			}
			return dir;
		}

		// The game's one scene as SCMainScene joins it, on a tablet: the tile-map scene, then the UI scene, with the
		// canvas and its dialog handler (holding the prefabs of the given dialogs), the main menu's layout and the
		// character loader; each map layer gets its element, and the player is at home.
		static void Scene(params Type[] inDialogs)
		{
			PlayerLoop.Reset();
			Application.resourcesPath = MapFolder();
			SCSchemaManager.Instance.mBaseTileMap = null;
			CGameManagerWrapper.SetScreenSize(CGeometry.CSizeMake(1024, 768));
			new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
			new GameObject("UI Camera") { tag = "UICamera" }.AddComponent<Camera>();
			GameObject prefabs = new GameObject("Prefabs");
			prefabs.SetActive(false);
			GameObject canvas = new GameObject("Canvas");
			canvas.SetActive(false);
			canvas.AddComponent<RectTransform>();
			canvas.AddComponent<Canvas>();
			SceneHandler handler = canvas.AddComponent<SceneHandler>();
			handler.mUserInterfaceScene = new GameObject().AddComponent<UserInterfaceScene>();
			handler.mUserInterfaceScene.mStorageMoveToObj = new GameObject("StorageMoveTo");
			handler.mTopMenu = (TopMenu)Wired(typeof(TopMenu), canvas.transform);
			handler.mNeighbourMenuHud = new GameObject().AddComponent<NeighbourMenuHud>();
			handler.mScenePrefabsList = new List<GameObject>();
			foreach (Type dialog in inDialogs) handler.mScenePrefabsList.Add(Wired(dialog, prefabs.transform).gameObject);
			canvas.SetActive(true);
			int width = Screen.width, height = Screen.height;
			Screen.width = 1024;
			Screen.height = 768;
			new GameObject("Device").AddComponent<SCDeviceManager>();
			Screen.width = width;
			Screen.height = height;
			Player.Program.SceneObject<SCUnityCharacterLoader>("Characters", loader => loader.mCharactersGO = new List<GameObject> { new GameObject("Character") });
			new GameObject("Snap").AddComponent<Camera>().gameObject.AddComponent<RenderTextureHelper>();
			Player.Program.SceneObject<SCUnityAnimationController>("AnimationHolder", animations =>
			{
				GameObject stored = new GameObject("RenderElement");
				new GameObject().AddComponent<CRenderElement>().transform.SetParent(stored.transform);
				animations.m_StoredRenderElement = stored;
				GameObject menu = new GameObject("main_menu");
				menu.AddComponent<CRenderElement>().SetFrame(CGeometry.CRectMake(0, 0, 1024, 768), false);
				animations.m_SchemaiPadUIPrefabList.Add(menu);
				animations.m_SchemaiPadUIPrefabNames.Add("main_ui/main_menu");
			});
			LayerElements(MainScene(true).GetTileMapScene().GetComponent<SCTileMapScene>());
			SCDeviceProfileManager.Instance.SetCanPlaySound(false);
			SCGameObjectManager.Instance.DeleteInstance();
			SCObjectLayerManager.Instance.DeleteInstance();
			SCTerrainUnlockManager.Instance.DeleteInstance();
			SCUserSceneManager.Instance().SetCurrentUserScene(SCUserSceneTag.eSCUserSceneSelf);
			PlayerLoop.RunFrame();
		}

		static void Fresh(string inVariables, string inEntities, params Type[] inDialogs)
		{
			Scene(inDialogs);
			SCUserDetailsManager.Instance.DeleteInstance();
			SCGameStateManager.Instance.DeleteInstance();
			SCGameVariablesConfigManager.Instance().InitFromJSON(Json<Dictionary<string, object>>(inVariables));
			SCGameEntityManager.Instance.InitFromJSON(Json<List<object>>(inEntities));
		}

		// Pool party menu: a recipe per course (7101-7104) and a special dish (7105) made with a sub-recipe (7106); the
		// pool's waitress (6026), its menu and reward callouts (10177, 10176), dirty and maintenance boards (10171, 10172), a table's pin board (3001) and the steam table (2001).
		const string kPoolEntities = "[{'id':7101,'sub_type':1,'build_time':200},{'id':7102,'sub_type':2,'build_time':200},{'id':7103,'sub_type':3,'build_time':200}," +
			"{'id':7104,'sub_type':4,'build_time':200},{'id':7105,'sub_type':2,'build_time':100,'associated_items':[{'id':7106,'count':2}]},{'id':7106,'sub_type':5,'build_time':50}," +
			"{'id':6026,'sub_type':5,'name':'pam','dimension':'{1,1}','image_infos':[{'image_name':'pam.png','image_size':'{64,64}'}]}," +
			"{'id':10177,'sub_type':5,'dimension':'{1,1}','image_infos':[{'image_name':'menu.png','image_size':'{64,32}'}]},{'id':10176,'sub_type':5,'dimension':'{1,1}','image_infos':[{'image_name':'reward.png','image_size':'{64,32}'}]}," +
			"{'id':10171,'sub_type':5,'dimension':'{1,1}','image_infos':[{'image_name':'dirty.png','image_size':'{64,32}'}]},{'id':10172,'sub_type':5,'dimension':'{1,1}','image_infos':[{'image_name':'repair.png','image_size':'{64,32}'}]}," +
			"{'id':3001,'sub_type':37,'dimension':'{1,1}'},{'id':2001,'sub_type':1,'name':'steam_table'}]";

		static string Course(int inType, int inRecipe)
		{
			return "{'id':" + inType + ",'t':" + inType + ",'lvl':1,'lvl_ofst':5,'opt_sz':1,'smp_sz':3,'ct_infs':[{'lvl':1,'t':600}],'e_ids':[" + inRecipe + "],'rq_infs':[{'lvl':1,'rq':2}]}";
		}

		// A party of an hour on a menu of four courses and a special dish asked for twice, two guests, happiness of 10 a
		// bubble up to 3 bubbles, and two ratings: any party, and one serving 4 special dishes.
		static void PoolParty()
		{
			Fresh("{'max_pool_party_general_recipe_need_count':5,'max_pool_party_special_recipe_need_count':5}", kPoolEntities, typeof(StorageCollectionScene));
			SCChefHatsConfigManager.Instance.LoadFromJson(new Dictionary<string, object>());
			SCUserDetailsManager.Instance.GetPoolPartyInfo().Reset();
			SCPoolPartyConfigManager.Instance.LoadFromJson(Json<Dictionary<string, object>>("{'pty_infs':[{'id':1,'lvl':1,'dur_infs':[{'lvl':1,'dur':3600}]," +
				"'rsp_fl_dur_infs':[{'lvl':1,'dur':600,'fct':60}],'md_infs':[{'lvl':1,'dur':1800,'r_cns':100}],'rcp_cat_infs':[" + Course(1, 7101) + "," +
				Course(2, 7102) + "," + Course(3, 7103) + "," + Course(4, 7104) + "],'spl_rcp_cat_infs':[" + Course(2, 7105) + "]," +
				"'rat_infs':[{'id':1,'lvl':1,'rat':1,'rq_t':1,'rwd_xp':100,'rwd_xp_dshs_m':2,'rwd_xp_g_hpns':1},{'id':2,'lvl':1,'rat':2,'rq_dshs':4,'rq_t':1,'rwd_xp':200,'rwd_xp_dshs_m':2,'rwd_xp_g_hpns':1}]," +
				"'gh_infs':[{'id':1,'lvl':1,'hp':10,'mhbc':3}]}],'c_infs':[{'e_id':16001,'mn':2,'mx':2,'ofs':[{'coi':0,'poi':1}]}]}"));
		}

		// J27: a party is planned with its menu and guests; started, it asks for its special dish at intervals; each
		// dish served counts towards the rating, and when the time is up the party ends rated, with its reward.
		[Fact]
		public void PoolPartyIsPlannedServedAndRated()
		{
			PoolParty();
			SCPoolPartyManager party = SCPoolPartyManager.Instance;
			SCUserPoolPartyInfo info = SCUserDetailsManager.Instance.GetPoolPartyInfo();
			party.CheckAndGenerateParty();
			Assert.Equal((int)SCPoolPartyState.eSCPoolPartyStatePickRecipe, info.GetState());
			Assert.Equal(4, info.GetRecipeInfos().Count);
			Assert.Equal(3, info.GetSpecialRecipeInfoWithId(7105).GetNeedCount());
			Assert.Equal(2, info.GetGuestInfos().Count);

			party.SetPartyState((int)SCPoolPartyState.eSCPoolPartyStateFillRecipe);
			party.StartParty();
			Assert.True(info.IsActive());
			SCGameObjectManager.Instance.RegisterGameObject(new SCGameObject(SCGameEntityTypes.eSCGameEntityTypeDecorative, 3001, new GameObject().AddComponent<CRenderElement>()));
			SCGameStateManager.Instance.AddCookedRecipe(7105, 6);
			party.Update(0f);
			for (int served = 1; served <= 2; served++)
			{
				SCUserPoolPartyRecipeRequestInfo request = info.GetSpecialRecipeRequestInfos()[0];
				Assert.NotEqual(1, request.GetState());
				request.SetRequestClosedTime(Now() - 1800);
				party.Update(0f);
				Assert.Equal(1, request.GetState());
				Assert.Equal(7105, request.GetRecipeId());
				party.FillRecipesForRequest(request, false);
				Assert.Equal(served, info.GetSpecialRecipeInfoWithId(7105).GetServeCount());
			}
			Assert.False(SCGameStateManager.Instance.GetCookedRecipes().ContainsKey(7105) && SCGameStateManager.Instance.GetCookedRecipes()[7105] > 0);

			info.SetPartyStartTime(Now() - 3601);
			party.Update(0f);
			Assert.Equal((int)SCPoolPartyState.eSCPoolPartyStateRewardCollection, info.GetState());
			Assert.Equal(2, info.GetRatingId());
			Assert.Equal(200 + 6 * 2, info.GetRewardXP());
		}

		// J27: the cash price of dishes short for the menu or for a request covers the goodies and the cooking time of
		// the dish and of the sub-recipes it is made with.
		[Fact]
		public void InstantPriceOfPoolDishesCountsTheSubRecipesCookingTime()
		{
			PoolParty();
			SCGameVariablesConfigManager.Instance().InitFromJSON(Json<Dictionary<string, object>>("{'time_linear_info':[{'p_type':3,'level_number':1,'base_minute':1," +
				"'cash_for_minute':1,'cash_for_hour':60,'cash_for_day':1440,'cash_for_week':10080}],'goodies_info':[{'level_number':1,'cash_equivalent':1}]}"));
			SCGameStateManager.Instance.AddCookedRecipe(7105, 1);
			PoolPartyRecipePickDialog dialog = new GameObject().AddComponent<PoolPartyRecipePickDialog>();

			// Two dishes short: 2 x 100 s of the dish and 4 x 50 s of its sub-recipe, each priced at a cash a minute
			// started.
			Assert.Equal(4 + 4, SCPoolPartyManager.Instance.GetBypassCashCount(7105, 3));
			Assert.Equal(4 + 4, dialog.GetBypassCashCount(7105, 3));
			Assert.Equal(0, dialog.GetBypassCashCount(7105, 1));
		}

		static int MenuCallouts()
		{
			return SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10177).Count;
		}

		// J27: while the pool's waitress trains at the academy the menu callout is down, also while the menu is being
		// prepared; it is back when she returns.
		[Fact]
		public void PoolMenuCalloutWaitsForTheWaitressInTraining()
		{
			PoolParty();
			SCAcademyManager.DeleteInstance();
			SCPoolPartyManager party = SCPoolPartyManager.Instance;
			party.CheckAndGenerateParty();
			party.SetPartyState((int)SCPoolPartyState.eSCPoolPartyStateFillRecipe);
			Assert.Equal(1, MenuCallouts());

			SCAcademyManager academy = SCAcademyManager.Instance();
			academy.GetSlotInfoForIndex(academy.GetAvailableSlotIndex()).SetUpgradingEntityId(6026);
			academy.RemoveCharacterWithEntityId(6026);
			Assert.Equal(0, MenuCallouts());
			party.SpawnMenuCallout();
			Assert.Equal(0, MenuCallouts());

			academy.GetSlotInfoForEnityId(6026).ResetSlotInfo();
			academy.AddedCharacterWithEntityId(6026);
			Assert.Equal(1, MenuCallouts());
		}

		// J27: once its reward is collected the pool is dirty until the player pays for the cleaning; it then rests under
		// maintenance for the configured time, after which a new party can be planned.
		[Fact]
		public void PoolIsCleanedThenRestsUnderMaintenance()
		{
			PoolParty();
			SCPoolPartyManager party = SCPoolPartyManager.Instance;
			SCUserPoolPartyInfo info = SCUserDetailsManager.Instance.GetPoolPartyInfo();
			party.CheckAndGenerateParty();
			party.SetPartyState((int)SCPoolPartyState.eSCPoolPartyStateRewardCollection);
			party.RewardCollectionDidEnd(null);
			Assert.Equal((int)SCPoolPartyState.eSCPoolPartyStateDirty, info.GetState());
			Assert.Single(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10171));

			party.SetPartyState((int)SCPoolPartyState.eSCPoolPartyStateMaintenance);
			Assert.Empty(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10171));
			Assert.Single(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10172));
			party.Update(0f);
			Assert.Equal(1800, info.GetRemainingMaintenanceTime(), 0);
			info.SetMaintenanceStartTime(Now() - 1801);
			party.Update(0f);
			Assert.Equal((int)SCPoolPartyState.eSCPoolPartyStateIdle, info.GetState());
			Assert.Empty(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10172));
		}
	}
}

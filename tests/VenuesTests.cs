using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Neuron;
using StarChef;
using UnityEngine;
using Xunit;
using static Tests.Shared;

namespace Tests
{
	// The venues: Workshop and Academy upgrades (J16), catering orders (J25) and the pool party (J27).
	public class VenuesTests : IDisposable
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

		const string kCateringRecipes = "[{'id':7001,'sub_type':1,'build_time':100,'unlock_at_level':1},{'id':7002,'sub_type':2,'build_time':300,'unlock_at_level':1}," +
			"{'id':7003,'sub_type':2,'build_time':300,'unlock_at_level':5}]";

		// The catering manager is internal to the game's assembly: its members are called by name.
		static readonly Type kCatering = typeof(SCGameStateManager).Assembly.GetType("StarChef.SCCateringOrderManager");

		static object Cat(string inMethod, params object[] inArgs)
		{
			object catering = kCatering.GetProperty("Instance").GetValue(null);
			foreach (MethodInfo method in kCatering.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
			{
				if (method.Name == inMethod && method.GetParameters().Length == inArgs.Length)
				{
					return method.Invoke(catering, inArgs);
				}
			}
			throw new MissingMethodException(inMethod);
		}

		static void Catering(string inEvents)
		{
			SCCateringOrderConfigManager.Instance.InitFromJSON(Json<Dictionary<string, object>>("{'catering_order_info':[" + inEvents + "]," +
				"'cont_max_cook_time':[{'lvl_no':1,'max_cnt':600}],'reward_percent':[{'lvl_no':1,'xp':50,'coins':50}]}"));
			SCChefHatsConfigManager.Instance.LoadFromJson(new Dictionary<string, object>());
			Cat("DeleteInstance");
		}

		// J25: a truck's order takes a recipe of each category, enough per container to fill the configured cook time
		// (capped); the three containers of each are filled one by one, the fills are kept in the saved state, and
		// handing the truck back rests it and lines up its next order.
		[Fact]
		public void CateringOrderIsFilledContainerByContainerAndTheTruckRests()
		{
			Fresh("{'catering_max_recipe_cnt_per_container':5}", kCateringRecipes);
			Catering("{'evnt_nam':'picnic','evnt_cat':{'appetizer':1,'main_course':1}," +
				"'recipe_lst':{'appetizer':[7001],'main_course':[7002]},'evnt_dur':7200}");

			Assert.Equal("picnic", Cat("GetCateringOrderEventNameForTruckId", 0));
			Assert.Equal(5, Cat("GetRecipePerContainerCountForTruckIdAndRecipeId", 0, 7001));
			Assert.Equal(2, Cat("GetRecipePerContainerCountForTruckIdAndRecipeId", 0, 7002));
			foreach (int recipe in new[] { 7001, 7002 })
			{
				for (int container = 0; container < 3; container++)
				{
					Assert.False((bool)Cat("HasFilledAllOrdersForTruckId", 0));
					Cat("SetFillRecipeCountForTruckIdAndRecipeId", 0, recipe);
					Cat("SetFilledRecipeIndexForTruckIdAndRecipeId", 0, recipe, container);
				}
				Assert.Equal(3, Cat("GetFilledContainerCountForTruckIdAndRecipeId", 0, recipe));
			}
			Assert.True((bool)Cat("HasFilledAllOrdersForTruckId", 0));
			Dictionary<string, object> saved = new Dictionary<string, object>();
			Cat("SaveCateringOrderDetailsToJSONWriter", saved, false, 0.0);
			Cat("DeleteInstance");
			Cat("LoadSavedCateringOrderDetails", Json<Dictionary<string, object>>(SCUtilities.Serialize(saved)));
			Assert.True((bool)Cat("HasFilledAllOrdersForTruckId", 0));
			Assert.Equal(new List<int> { 0, 1, 2 }, Cat("GetFilledContainerIndexListForTruckIdAndRecipeId", 0, 7002));

			Cat("RemoveTruckInfoForId", 0);
			Assert.False((bool)Cat("HasAnyEventForTruckId", 0));
			Assert.InRange(Now() - (double)Cat("GetRestStartTimeForTruckId", 0), 0, 1);
			Assert.Equal("picnic", Cat("GetNxtEventNameForTruckId", 0));
		}

		// J25: a recipe still locked when an order is picked is not lost from the event: once the player reaches its
		// level it comes up in the next order.
		[Fact]
		public void CateringRecipeLockedAtOneOrderComesUpOnceUnlocked()
		{
			Fresh("{'catering_max_recipe_cnt_per_container':5}", kCateringRecipes);
			Catering("{'evnt_nam':'picnic','evnt_cat':{'main_course':1},'recipe_lst':{'main_course':[7002,7003]},'evnt_dur':7200}");
			Assert.Equal("picnic", Cat("GetCateringOrderEventNameForTruckId", 0));
			Assert.Equal(7002, Cat("GetRecipeIdAtIndexForTruck", 0, 0));

			SCUserDetailsManager.Instance.SetCurrentLevelNumber(7);
			SCGameStateManager.Instance.AddToNewUnlockedRecipes(7003);
			Cat("RemoveTruckInfoForId", 0);
			Assert.Equal(new List<int> { 7003 }, Cat("GetNxtEventRecipeListForTruck", 0));
		}

		// J25: an order lasts its event's duration, lengthened by the catering truck's workshop bonus and by each
		// extension bought; when it runs out the truck loses the order, starts resting and has its next order lined up.
		[Fact]
		public void CateringOrderRunsOutAfterItsBonusAndExtendedTime()
		{
			Fresh("{'catering_max_recipe_cnt_per_container':5,'cat_time_extension_val':1}", kCateringRecipes.Replace("]", ",{'id':10107,'sub_type':1,'l_infs':[{'l':1,'b_p':50}]}]"));
			Catering("{'evnt_nam':'picnic','evnt_cat':{'appetizer':1},'recipe_lst':{'appetizer':[7001]},'evnt_dur':7200}");
			SCGameStateManager.Instance.GetEntityLevelInfoForId(10107).SetEntityLevel(1);
			Cat("GetCateringOrderEventNameForTruckId", 0);
			Assert.Equal(10800.0, Cat("GetCateringEventDurationForTruckId", 0));
			Cat("SetExtendedEventDurationForTruckId", 0);
			Assert.Equal(14400.0, Cat("GetCateringEventDurationForTruckId", 0));

			Cat("SetCateringStartTimeForTruckId", 0, Now() - 14390);
			Cat("UpdateCateringOrders", 0f);
			Assert.True((bool)Cat("HasAnyEventForTruckId", 0));
			Cat("SetCateringStartTimeForTruckId", 0, Now() - 14401);
			Cat("UpdateCateringOrders", 0f);
			Assert.False((bool)Cat("HasAnyEventForTruckId", 0));
			Assert.InRange(Now() - (double)Cat("GetRestStartTimeForTruckId", 0), 0, 1);
			Assert.Equal(new List<int> { 7001 }, Cat("GetNxtEventRecipeListForTruck", 0));
		}

		// An oven and the workshop's other upgradable entities (grill, farm plots and layer, food and catering trucks).
		const string kWorkshopEntities = "[{'id':1005,'sub_type':1,'name':'oven','l_infs':[{'l':1,'b_p':10,'r_c':500,'l_t':600},{'l':2,'b_p':20,'r_c':900,'l_t':1200}]}," +
			"{'id':1021,'sub_type':2},{'id':4001,'sub_type':1},{'id':4014,'sub_type':1},{'id':10087,'sub_type':1},{'id':10107,'sub_type':1}]";

		// J16: an upgrade takes a free workshop slot for its time (kept in the saved state); the workshop's update
		// finishes it when the time is up, raising the appliance's level (and its bonus), freeing the slot and showing
		// the new level.
		[Fact]
		public void WorkshopUpgradeFinishesWhenItsTimeIsUp()
		{
			Fresh("{'work_shop_max_upgrade_levels':10}", kWorkshopEntities, typeof(WorkshopUpgradeCompleteDialog));
			SCWorkshopManager.DeleteInstance();
			SCWorkshopManager workshop = SCWorkshopManager.Instance();
			SCWorkshopSlotInfo slot = workshop.GetSlotInfoForIndex(workshop.GetAvailableSlotIndex());
			slot.SetUpgradingEntityId(1005);
			slot.SetUpgradeStartTime(Now() - 590);
			slot.SetUpgradeDuration(600);
			Assert.Equal(-1, workshop.GetAvailableSlotIndex());
			Dictionary<string, object> saved = new Dictionary<string, object>();
			workshop.SaveToJsonWriter(saved);
			workshop.LoadFromJsonServer(Json<Dictionary<string, object>>(SCUtilities.Serialize(saved)));
			slot = workshop.GetSlotInfoForEnityId(1005);

			workshop.UpdateWorkshop();
			Assert.True(workshop.IsUpgradingMachineWithEntityId(1005));
			slot.SetUpgradeStartTime(Now() - 601);
			workshop.UpdateWorkshop();
			Assert.False(workshop.IsUpgradingMachineWithEntityId(1005));
			Assert.Equal(1, SCGameStateManager.Instance.GetEntityLevelInfoForId(1005).GetEntityLevel());
			Assert.Equal(10, workshop.GetBonusPerForEntityWithId(1005));
			Assert.Equal(0, workshop.GetAvailableSlotIndex());
			Assert.Equal("1/10", SceneHandler.Instance().GetDialogScene<WorkshopUpgradeCompleteDialog>(15199).mUpgradeLeveInfoTxt.text);
		}

		// J16: training takes a free academy slot for its time; when it is up the trainee comes back a level higher and
		// its bonus counts towards the recipes' coins.
		[Fact]
		public void AcademyTrainingFinishesWhenItsTimeIsUp()
		{
			Fresh("{}", "[{'id':6009,'sub_type':1,'name':'linda','l_infs':[{'l':1,'b_p':5,'r_c':500,'l_t':3600}]},{'id':6007,'sub_type':6},{'id':6019,'sub_type':6}]",
				typeof(AcademyTrainingCompletedDialog));
			SCAcademyManager.DeleteInstance();
			SCLineCookManager.Instance.DeleteInstance();
			SCAcademyManager academy = SCAcademyManager.Instance();
			SCAcademySlotInfo slot = academy.GetSlotInfoForIndex(academy.GetAvailableSlotIndex());
			slot.SetUpgradingEntityId(6009);
			slot.SetUpgradeStartTime(Now() - 3590);
			slot.SetUpgradeDuration(3600);

			academy.UpdateAcademy();
			Assert.True(academy.IsTraningCharacterWithEntityId(6009));
			slot.SetUpgradeStartTime(Now() - 3601);
			academy.UpdateAcademy();
			Assert.False(academy.IsTraningCharacterWithEntityId(6009));
			Assert.Equal(1, SCGameStateManager.Instance.GetEntityLevelInfoForId(6009).GetEntityLevel());
			Assert.Equal(5, academy.GetBonusPercentForRecipe(7001, false, true));
			Assert.True(SceneHandler.Instance().IsShowingAcademyCompletionDialog());
		}

		static void Tables(int inCount)
		{
			for (int i = 0; i < inCount; i++)
			{
				SCGameObjectManager.Instance.RegisterGameObject(new SCGameObject(SCGameEntityTypes.eSCGameEntityTypeDecorative, 3002, new GameObject().AddComponent<CRenderElement>()));
			}
		}

		// J16: of fewer than three waiters at work only one trains at a time; with all three, two may.
		[Fact]
		public void AcademyKeepsEnoughWaitersServing()
		{
			Fresh("{'table_cnt_to_unlktird_waiter':6}", "[{'id':6003,'sub_type':5},{'id':6015,'sub_type':5},{'id':6025,'sub_type':5},{'id':6002,'sub_type':3},{'id':3002,'sub_type':1}]");
			SCStarRatingConfigManager.Instance().InitFromJSON(new List<object>());
			SCAcademyManager.DeleteInstance();
			SCAcademyManager academy = SCAcademyManager.Instance();
			Tables(4);
			academy.GetSlotInfoForIndex(0).SetUpgradingEntityId(6003);
			Assert.False(academy.CanTrainWaiter(6015));
			Assert.True(academy.CanTrainWaiter(6002));

			Tables(2);
			SCUserDetailsManager.Instance.SetHasHiredThirdWaiter(true);
			Assert.True(academy.CanTrainWaiter(6015));
			academy.GetSlotInfoForIndex(1).SetUpgradingEntityId(6015);
			Assert.False(academy.CanTrainWaiter(6025));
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

		// J16: a workshop offer from the server adds slots and discounts its group while it runs; once over, its free
		// slots go as they come free, and a running upgrade keeps its slot.
		[Fact]
		public void WorkshopOfferSlotsLastAsLongAsTheOffer()
		{
			Fresh("{'work_shop_max_upgrade_levels':10}", kWorkshopEntities);
			SCWorkshopManager.DeleteInstance();
			SCWorkshopManager workshop = SCWorkshopManager.Instance();
			SCWorkshopOfferManager offers = SCWorkshopOfferManager.Instance;
			offers.LoadFromJson(Json<Dictionary<string, object>>("{'wrksp_ofrs':{'duration':3600,'add_slts':2,'dscnt_offrs':[{'trgt_group':'appliance','coin_prcnt':20}]}}"));
			offers.SetOfferStartTime(Now());
			workshop.InitSlotsAvailableThroughOffer();

			Assert.Equal(3, workshop.GetMaxAvailableUpgradeSlots());
			Assert.True(offers.DoesOfferExistsForType("appliance"));
			Assert.False(offers.DoesOfferExistsForType("other"));
			Assert.Equal(20, offers.GetDiscountInfoForGroupType("appliance").GetCoinDiscountPercent());
			for (int i = 0; i < 3; i++)
			{
				Assert.Equal(i, workshop.GetAvailableSlotIndex());
				workshop.GetSlotInfoForIndex(i).SetUpgradingEntityId(i == 0 ? 1005 : 4001 + i);
			}
			Assert.Equal(-1, workshop.GetAvailableSlotIndex());

			offers.SetOfferStartTime(Now() - 3600);
			Assert.False(offers.DoesOfferExistsForType("appliance"));
			workshop.ResetSlotInfoForIndex(2);
			workshop.UpdateOfferSlotInfoList();
			Assert.Equal(2, workshop.GetMaxAvailableUpgradeSlots());
			Assert.Equal(-1, workshop.GetAvailableSlotIndex());
			Assert.True(workshop.IsUpgradingMachineWithEntityId(1005));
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

using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Neuron;
using StarChef;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class VenuesTests
	{
		static T Json<T>(string inText)
		{
			return (T)SCUtilities.Deserialize(inText.Replace('\'', '"'));
		}

		static double Now()
		{
			return SCGameTimeManager.Instance().GetCurrentTime();
		}

		const int kMapSize = 256;

		// A 256 x 256 map of 64 x 32 tiles with empty object, land and tile-spec layers: the pool party's fixed tiles
		// (up to column 245) lie on it, all on open land.
		static string MapFolder()
		{
			string dir = Path.Combine(Path.GetTempPath(), "venues-tests", "Resources");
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
						w.Write(layer); w.Write("tilelayer"); w.Write(kMapSize); w.Write(kMapSize); w.Write(0); w.Write(0); w.Write(1.0); w.Write(true);
						w.Write(kMapSize * kMapSize);
						for (int i = 0; i < kMapSize * kMapSize; i++) { w.Write(i); w.Write(0u); }
					}
					w.Write(1);
					w.Write(1); w.Write("maps/ground.png"); w.Write(128); w.Write(32); w.Write(0); w.Write("ground"); w.Write(0); w.Write(64); w.Write(32); w.Write(0); w.Write(0);
				}
			}
			return dir;
		}

		// The game's one scene as SCMainScene joins it: the tile-map scene, then the UI scene, with the canvas and its
		// dialog handler (holding the prefabs of the given dialogs); each map layer gets its element, and the player is
		// at home.
		static void Scene(params Type[] inDialogs)
		{
			PlayerLoop.Reset();
			Application.resourcesPath = MapFolder();
			SCSchemaManager.Instance.mBaseTileMap = null;
			CGameManagerWrapper.SetScreenSize(CGeometry.CSizeMake(1024, 768));
			new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
			new GameObject("UI Camera") { tag = "UICamera" }.AddComponent<Camera>();
			GameObject canvas = new GameObject("Canvas");
			canvas.SetActive(false);
			canvas.AddComponent<Canvas>();
			SceneHandler handler = canvas.AddComponent<SceneHandler>();
			handler.mUserInterfaceScene = new GameObject().AddComponent<UserInterfaceScene>();
			GameObject topMenu = Prefab(typeof(TopMenu));
			topMenu.SetActive(true);
			handler.mTopMenu = topMenu.GetComponent<TopMenu>();
			handler.mNeighbourMenuHud = new GameObject().AddComponent<NeighbourMenuHud>();
			handler.mScenePrefabsList = new List<GameObject>();
			foreach (Type dialog in inDialogs) handler.mScenePrefabsList.Add(Prefab(dialog));
			canvas.SetActive(true);
			new GameObject("Device").AddComponent<SCDeviceManager>();
			new GameObject("Snap").AddComponent<Camera>().gameObject.AddComponent<RenderTextureHelper>();
			GameObject holder = new GameObject("AnimationHolder");
			holder.SetActive(false);
			GameObject stored = new GameObject("RenderElement");
			new GameObject().AddComponent<CRenderElement>().transform.SetParent(stored.transform);
			holder.AddComponent<SCUnityAnimationController>().m_StoredRenderElement = stored;
			holder.SetActive(true);
			SCMainScene main = new GameObject().AddComponent<SCMainScene>();
			SCTileMapScene tileMapScene = new GameObject().AddComponent<SCTileMapScene>();
			tileMapScene.BuildUIFromSchema(string.Empty);
			List<CRenderElement> scenes = (List<CRenderElement>)typeof(CRenderMultipleScene).GetField("mRenderSceneList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main.GetComponent<CRenderMultipleScene>());
			scenes.Add(tileMapScene.GetComponent<CRenderElement>());
			scenes.Add(new GameObject().AddComponent<SCUserInterfaceScene>().GetComponent<CRenderElement>());
			CSceneManager.Instance().AddSceneToSceneChain(main.GetComponent<CRenderScene>());
			tileMapScene.ScreenForwardTransitionDidEnd();
			CTileMap map = tileMapScene.GetTileMapInfo();
			foreach (string layer in map.GetLayerNames())
			{
				CRenderElement element = new GameObject(layer).AddComponent<CRenderElement>();
				tileMapScene.GetComponent<CRenderElement>().AddChild(element, true);
				map.MapRenderElementForLayer(map.GetMapLayerByName(layer), element);
			}
			SCDeviceProfileManager.Instance.SetCanPlaySound(false);
			SCGameObjectManager.Instance.DeleteInstance();
			SCObjectLayerManager.Instance.DeleteInstance();
			SCTerrainUnlockManager.Instance.DeleteInstance();
			SCUserSceneManager.Instance().SetCurrentUserScene(SCUserSceneTag.eSCUserSceneSelf);
			PlayerLoop.RunFrame();
		}

		// A dialog's prefab as the scene handler holds it: the dialog with a fresh child object for each control field.
		static GameObject Prefab(Type inDialog)
		{
			GameObject prefab = new GameObject(inDialog.Name);
			prefab.SetActive(false);
			Component dialog = prefab.AddComponent(inDialog);
			foreach (FieldInfo field in inDialog.GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (field.GetValue(dialog) == null && (field.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(field.FieldType)))
				{
					GameObject child = new GameObject(field.Name);
					child.transform.SetParent(prefab.transform);
					field.SetValue(dialog, field.FieldType == typeof(GameObject) ? child : (object)child.AddComponent(field.FieldType));
				}
			}
			return prefab;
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
		static readonly System.Type kCatering = typeof(SCGameStateManager).Assembly.GetType("StarChef.SCCateringOrderManager");

		static object Cat(string inMethod, params object[] inArgs)
		{
			object catering = kCatering.GetProperty("Instance").GetValue(null);
			foreach (System.Reflection.MethodInfo method in kCatering.GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance))
			{
				if (method.Name == inMethod && method.GetParameters().Length == inArgs.Length)
				{
					return method.Invoke(catering, inArgs);
				}
			}
			throw new System.MissingMethodException(inMethod);
		}

		static void Catering(string inEvents)
		{
			SCCateringOrderConfigManager.Instance.InitFromJSON(Json<Dictionary<string, object>>("{'catering_order_info':[" + inEvents + "]," +
				"'cont_max_cook_time':[{'lvl_no':1,'max_cnt':600}],'reward_percent':[{'lvl_no':1,'xp':50,'coins':50}]}"));
			SCChefHatsConfigManager.Instance.LoadFromJson(new Dictionary<string, object>());
			Cat("DeleteInstance");
		}

		// J25: a truck's order takes a recipe of each category, enough per container to fill the configured cook time
		// (capped); the three containers of each are filled one by one, and handing the truck back rests it and lines
		// up its next order.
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

		// J16: an upgrade takes a free workshop slot for its time; the workshop's update finishes it when the time is
		// up, raising the appliance's level (and its bonus) and freeing the slot.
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

			workshop.UpdateWorkshop();
			Assert.True(workshop.IsUpgradingMachineWithEntityId(1005));
			slot.SetUpgradeStartTime(Now() - 601);
			workshop.UpdateWorkshop();
			Assert.False(workshop.IsUpgradingMachineWithEntityId(1005));
			Assert.Equal(1, SCGameStateManager.Instance.GetEntityLevelInfoForId(1005).GetEntityLevel());
			Assert.Equal(10, workshop.GetBonusPerForEntityWithId(1005));
			Assert.Equal(0, workshop.GetAvailableSlotIndex());
		}
	}
}

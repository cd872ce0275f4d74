using System;
using System.Collections.Generic;
using System.Linq;
using Neuron;
using StarChef;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.Shared;

namespace Tests
{
	// The kitchen from the start: cooking in a station's slots, tables, orders and diners, and the staff's message-driven
	// state machines with their task queues; then the rules of cooking times, orders and free tables, on entities that
	// come in through SCGameEntityManager.InitFromJSON, as the game loads virtual_items, and objects registered with
	// SCGameObjectManager as the map loader does.
	public class KitchenTests : IDisposable
	{
		static readonly List<SCGameObject> sPlaced = new List<SCGameObject>();

		// ---- From the start ----

		static SCCookingStationObject TheStove()
		{
			return (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeAppliance, (uint)SCApplianceSubTypes.eSCApplianceCookingStation, true).First();
		}

		// A tap on the stove opens its recipe dialog; frames pass, at the Player's pace, while the recipes slide in (the
		// slide runs on the game's clock).
		static RecipeCookScene OpenRecipes(SCCookingStationObject inStove)
		{
			Application.targetFrameRate = 30;
			Tap(inStove);
			RecipeCookScene scene = Open<RecipeCookScene>(SceneHandler.SceneType.RecipeCookScene);
			PlayerLoop.RunUntil(() => !scene.m_RecipeCookTags.m_RecipeListCoverFlow.GetIsCoverFlowAnimating(), 90);
			return scene;
		}

		static uint Stock(uint inIngredientId)
		{
			Dictionary<uint, uint> stock = SCGameStateManager.Instance.GetAvailableIngredients();
			return stock.ContainsKey(inIngredientId) ? stock[inIngredientId] : 0;
		}

		// The tutorials a player past the first one has done, and those a level 7 player has done.
		const string FirstTutorialDone = "'completed_tuts':[1,8,10,30]";
		const string DoneTutorials = "'completed_tuts':[1,8,10,30,135,141,142,143,144,145,146,211,212,213]";

		// The new player's restaurant (its kitchen and dining room) as a returning player's saved game (profile_data, '
		// for "), with what each test adds. The player has seen the restaurant bundle offer and is being offered the
		// booster pack since just now (both come up 5 s after the start otherwise, over the restaurant), and a player past
		// the first star's goal level (5) holds that star, so no star-up greets the start.
		static string Restaurant(string inMore = "," + FirstTutorialDone, int inLevel = 1, string inObjects = "")
		{
			long now = (long)(DateTime.UtcNow - DateTime.UnixEpoch).TotalSeconds;
			return "{'u_details':{'level':" + inLevel + ",'star':" + (inLevel >= 5 ? 1 : 0) + ",'xp':0,'coins':500,'cash':10,'goodies':20," +
				"'completed_offer_pack':['offer_pack_1'],'booster_pck_inf':{'id':1,'disp_dur':86400,'disp_st_tme':" + now + "}},'objects':[" +
				"{'o_id':20001,'entity_id':1001,'o_position':[107,140],'o_state':2,'associated_chef_e_id':6001}," +
				"{'o_id':20002,'entity_id':3101,'o_position':[106,136],'sub_objects':[20003,20004]}," +
				"{'o_id':20003,'entity_id':3201,'o_position':[106,135],'index_of_so':0}," +
				"{'o_id':20004,'entity_id':3201,'o_position':[106,137],'index_of_so':1,'is_object_flipped':1}," +
				"{'o_id':20800,'entity_id':2001,'o_position':[109,140]},{'o_id':20801,'entity_id':2003,'o_position':[108,140]}," +
				"{'o_id':20700,'entity_id':2002,'o_position':[110,140]},{'o_id':20802,'entity_id':1009,'o_position':[106,141]}," +
				"{'o_id':10700,'entity_id':1350,'o_position':[104,140],'o_state':2}" + inObjects + "]" + inMore + "}";
		}

		// A stove's state in a saved game while it cooks the tomato soup, started just now for ten minutes.
		static string Cooking()
		{
			return "'o_state':3,'appl_cook_info':[{'slot_capacity':1,'slot_recipe_id':7001,'slot_sel_count':1,'slot_start_time':" + (long)(DateTime.UtcNow - DateTime.UnixEpoch).TotalSeconds + ",'slot_tot_time':600,'slot_cook_state':1,'slot_unlocked':1}]";
		}

		// Once past the first tutorial, the new player's stove, tapped, lists the recipes the catalogue gives it
		// (the one of a higher level among them); cooking the first takes the new player's tomatoes from storage and starts
		// it in slot 0 for its time, and the chef comes to stand at the stove; finishing at once takes cash and the dish is
		// ready to collect; collecting puts its serving into storage, and as the recipe's first cook it is announced, whose
		// OK opens the menu book.
		[Fact]
		public void NewPlayerCooksAtTheStove()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Restaurant(",'ingredients':[{'ingr_id':5350,'ingr_count':4}]," + FirstTutorialDone)))
				{
					SCCookingStationObject stove = TheStove();
					RecipeCookScene scene = OpenRecipes(stove);
					Assert.Equal(2, scene.m_RecipeCookTags.m_RecipeListCoverFlow.GetComponentsInChildren<CoverFlowItem>().Length);
					Assert.Equal("TOMATO_SOUP", scene.m_RecipeCookTags.m_RecipeName.text);
					Assert.Equal(4u, Stock(5350));

					Click(scene.m_RecipeCookDetailsTags.m_CookButton.GetComponent<Button>());
					SCSlotCookInfo slot = stove.GetSlotCookInfos()[0];
					Assert.Equal(7001u, slot.mSelectedRecipeID);
					Assert.Equal(60u, slot.mTotalCookTime);
					Assert.Equal(2u, Stock(5350));

					Click(scene.m_RecipeCookSceneTags.m_CloseButton.GetComponent<Button>(), 30);
					Assert.Null(Open<RecipeCookScene>(SceneHandler.SceneType.RecipeCookScene));
					Assert.Equal(SCGameObjectStates.eSCGameObjectStateThree, stove.GetObjectState());
					SCChefState chefState = (SCChefState)stove.GetAssociatedChef().GetStateMachine().GetCurrentState();
					Assert.Equal(SCChefStateTypes.eSCChefStateWalking, chefState.GetPresentState());
					PlayerLoop.RunUntil(() => chefState.GetPresentState() == SCChefStateTypes.eSCChefStateIdle, 300);
					Assert.Equal(SCChefStateTypes.eSCChefStateIdle, chefState.GetPresentState());
					Assert.Same(stove.GetRenderElementRef(), stove.GetAssociatedChef().GetRenderElementRef().GetParentElement());

					scene = OpenRecipes(stove);
					Click(scene.m_RecipeCookTags.m_SpeedupButton.GetComponent<Button>());
					Assert.Equal(9, SCUserDetailsManager.Instance.GetCashCount());
					PlayerLoop.RunUntil(stove.HasRecipeToCollect, 60);
					Assert.Equal(SCCookStates.eSCCookStateComplete, slot.mCookState);
					Assert.True(scene.m_RecipeCookTags.m_CollectButton.activeSelf);

					Click(scene.m_RecipeCookTags.m_CollectButton.GetComponent<Button>(), 30);
					Assert.Equal(1u, SCGameStateManager.Instance.GetCookedRecipes()[7001]);
					Assert.Equal(SCCookStates.eSCCookStateIdle, slot.mCookState);
					NewRecipeCookedScene cooked = Open<NewRecipeCookedScene>(SceneHandler.SceneType.NewRecipeCookedScene);
					Assert.Equal("TOMATO_SOUP", cooked.m_NewRecipe.m_RecipeNameText.text);
					Click(cooked.m_NewRecipe.m_OKButton.GetComponent<Button>(), 30);
					Assert.Null(Open<NewRecipeCookedScene>(SceneHandler.SceneType.NewRecipeCookedScene));
					Assert.NotNull(Open<MenuViewScene>(SceneHandler.SceneType.MenuViewScene));
				}
			});
		}

		// The menu stand, tapped, opens the menu book at the appetizers, where the recipe cooked before is listed.
		[Fact]
		public void MenuBookListsTheCookedRecipes()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Restaurant(",'cooked_already':[7001]," + FirstTutorialDone)))
				{
					Tap(SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)SCGameEntityId.eSCGameEntityIdMenuStand).First());
					MenuViewScene menu = Open<MenuViewScene>(SceneHandler.SceneType.MenuViewScene);
					PlayerLoop.Run(300);
					Assert.Contains("TOMATO_SOUP", menu.GetComponentsInChildren<MenuViewRecipeListItem>().Select(item => item.mRecipeNameText.text));
				}
			});
		}

		// With servings in storage, a group of guests comes to the free table and orders; the order wheel opens the
		// order view with their order, and serving it takes the dishes from storage; the guests eat and leave, a tap on
		// the table takes their payment, and the waiter clears the table for the next guests.
		[Fact]
		public void GuestsAreServedFromStorageAndPay()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Restaurant(",'recepies':[{'r_id':7001,'r_count':6}],'cooked_already':[7001]," + FirstTutorialDone)))
				{
					Application.targetFrameRate = 30;
					PlayerLoop.RunUntil(() => Guests().Count > 0, 900);
					Application.targetFrameRate = 0;
					PlayerLoop.RunUntil(() => SCOrderManager.Instance.GetPendingOrders().Count > 0, 3000);
					SCOrder order = SCOrderManager.Instance.GetPendingOrders().Single();
					SCGameObject table = SCGameObjectManager.Instance.GetGameObjectFromId(order.GetAreaID());
					Assert.All(Guests(), guest => Assert.Equal(SCCustomerStateTypes.eSCWaitingForFood, ((SCCustomerState)guest.GetStateMachine().GetCurrentState()).GetCustomerStateType()));
					int dishes = (int)order.GetOrderDetails().Sum(item => item.mCount);

					Tap(SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeAppliance, (uint)SCApplianceSubTypes.eSCApplianceOrderWheel, false).First());
					OrderViewScene view = Open<OrderViewScene>(SceneHandler.SceneType.OrderViewScene);
					Assert.True(view.mOrderServeButtonTag.interactable);
					Click(view.mOrderServeButtonTag, 60);
					Assert.Empty(SCOrderManager.Instance.GetPendingOrders());
					Assert.Equal((uint)(6 - dishes), SCGameStateManager.Instance.GetCookedRecipes()[7001]);

					PlayerLoop.RunUntil(() => Guests().Count == 0, 3000);
					Assert.True(table.PointsNeedToBeCollected());
					int coins = SCUserDetailsManager.Instance.GetCoinsCount();
					Tap(table);
					Assert.Equal(coins + order.GetCoinPoints(), SCUserDetailsManager.Instance.GetCoinsCount());
					PlayerLoop.RunUntil(() => !table.ContainsUncleanDishes(), 3000);
					Assert.Equal(table.GetObjectID(), SCRestaurentManager.Instance.GetFreeTableID());
				}
			});
		}

		// Past the first levels an order pays from level_data's order fields for the player's level. A returning
		// player at level 10 (its tutorials and the academy's intro done; the level's new recipes in storage, so none is
		// forced into an order as new) gets an order of the recipes it has cooked, worth XP and coins within the level's
		// ranges; once the sign-in reminder is closed, served and collected (the XP with the guest's note when one comes) it
		// pays them, nothing throws, and the game saves the paid coins to the server.
		[Fact]
		public void OrderAtLevelTenPaysFromTheLevelsData()
		{
			NewProcess(folder =>
			{
				string newRecipes = string.Concat(new[] { 7600, 7601, 7602, 7603, 7604 }.Select(id => ",{'r_id':" + id + ",'r_count':1}"));
				using (Boot(folder, Restaurant(",'recepies':[{'r_id':7001,'r_count':6},{'r_id':7351,'r_count':6}" + newRecipes + "],'cooked_already':[7001,7351]," + DoneTutorials.Replace("]", ",60,114,117,130,1002]"), 10).Replace("'goodies':20,", "'goodies':20,'shw_admy_intro_dlg':false,")))
				{
					string log = Logged(() =>
					{
						Application.targetFrameRate = 30;
						PlayerLoop.RunUntil(() => Open<GPGSorFacebookReminderDialog>(15189) != null, 900);
						Click(Open<GPGSorFacebookReminderDialog>(15189).m_Reminder.m_CloseBtn.GetComponent<Button>(), 30);
						PlayerLoop.RunUntil(() => Guests().Count > 0, 900);
						Application.targetFrameRate = 0;
						PlayerLoop.RunUntil(() => SCOrderManager.Instance.GetPendingOrders().Count > 0, 3000);
						SCOrder order = SCOrderManager.Instance.GetPendingOrders().Single();
						SCGameLevel level = SCGameLevelConfigManager.Instance().GetDetailsOfLevel(10);
						Assert.All(order.GetOrderDetails(), dish => Assert.Contains((int)dish.mRecipeID, new[] { 7001, 7351 }));
						Assert.InRange(order.GetXpPoints(), level.GetMinXPPerOrder(), (int)Math.Ceiling((double)level.GetGoalXP() / level.GetMinOrders()) - 1);
						Assert.InRange(order.GetCoinPoints(), level.GetMinCoinsPerOrder(), (int)Math.Ceiling((double)level.GetMaxCoins() / level.GetMinOrders()) - 1);

						Tap(SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeAppliance, (uint)SCApplianceSubTypes.eSCApplianceOrderWheel, false).First());
						Click(Open<OrderViewScene>(SceneHandler.SceneType.OrderViewScene).mOrderServeButtonTag, 60);
						SCGameObject table = SCGameObjectManager.Instance.GetGameObjectFromId(order.GetAreaID());
						PlayerLoop.RunUntil(table.PointsNeedToBeCollected, 3000);
						int coins = SCUserDetailsManager.Instance.GetCoinsCount() + order.GetCoinPoints(), xp = SCUserDetailsManager.Instance.GetXpCount() + order.GetXpPoints();
						Tap(table, 30);
						FeedbackNoteDialog note = Open<FeedbackNoteDialog>(SceneHandler.SceneType.FeedbackNoteDialog);
						if (note != null) Click(note.mOkButton, 300);
						Assert.Equal((coins, xp), (SCUserDetailsManager.Instance.GetCoinsCount(), SCUserDetailsManager.Instance.GetXpCount()));
						Func<int> savedCoins = () => Convert.ToInt32(((Dictionary<string, object>)CoreTests.ServerSave(folder)?["u_details"])?["coins"]);
						PlayerLoop.RunUntil(() => savedCoins() == coins, 3000);
						Assert.Equal(coins, savedCoins());
					});
					Assert.DoesNotContain("Exception:", log);
				}
			}, NewFolder());
		}

		// With nothing cooked yet, guests still come, sit and order, and wait for their food: the order wheel shows
		// their order, which cannot be served from the empty storage.
		[Fact]
		public void GuestsOrderAndWaitWhileNothingIsCooked()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Restaurant()))
				{
					Application.targetFrameRate = 30;
					PlayerLoop.RunUntil(() => Guests().Count > 0, 900);
					Application.targetFrameRate = 0;
					PlayerLoop.RunUntil(() => SCOrderManager.Instance.GetPendingOrders().Count > 0, 3000);
					Assert.NotEmpty(SCOrderManager.Instance.GetPendingOrders().Single().GetOrderDetails());
					Assert.All(Guests(), guest => Assert.Equal(SCCustomerStateTypes.eSCWaitingForFood, ((SCCustomerState)guest.GetStateMachine().GetCurrentState()).GetCustomerStateType()));

					Tap(SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeAppliance, (uint)SCApplianceSubTypes.eSCApplianceOrderWheel, false).First());
					OrderViewScene view = Open<OrderViewScene>(SceneHandler.SceneType.OrderViewScene);
					Assert.False(view.mOrderServeButtonTag.interactable);
					PlayerLoop.Run(300);
					Assert.Single(SCOrderManager.Instance.GetPendingOrders());
					Assert.All(Guests(), guest => Assert.Equal(SCCustomerStateTypes.eSCWaitingForFood, ((SCCustomerState)guest.GetStateMachine().GetCurrentState()).GetCustomerStateType()));
				}
			});
		}

		// When guests sit down, a waiter walks from the waiters' spot (the code's (100,82)) tile by tile over free
		// tiles (the walk-area corridor, then the dining room) to the table's side, takes the order, and walks on to the
		// order wheel, where the order comes up.
		[Fact]
		public void WaiterWalksTileByTileToTakeTheOrder()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Restaurant()))
				{
					Dictionary<uint, List<CPoint>> walks = new Dictionary<uint, List<CPoint>>();
					Func<bool> record = () =>
					{
						foreach (SCGameObject waiter in SCGameObjectManager.Instance.GetGameObjectsOfEntityType(SCGameEntityTypes.eSCGameEntityTypeActor).Where(actor => actor.GetGameEntityRef().GetEntityID() == 6003))
						{
							if (!walks.TryGetValue(waiter.GetObjectID(), out List<CPoint> walk))
							{
								walks[waiter.GetObjectID()] = walk = new List<CPoint>();
							}
							CPoint at = waiter.GetTilePosition();
							if (walk.Count == 0 || !CGeometry.CPointEqualToPoint(walk[walk.Count - 1], at))
							{
								walk.Add(at);
							}
						}
						return SCOrderManager.Instance.GetPendingOrders().Count > 0;
					};
					Application.targetFrameRate = 30;
					PlayerLoop.RunUntil(() => { record(); return Guests().Count > 0; }, 900);
					Application.targetFrameRate = 0;
					PlayerLoop.RunUntil(record, 3000);

					List<CPoint> path = walks.Values.Single(walk => walk.Count > 1);
					Assert.Equal((100f, 82f), (path[0].x, path[0].y));
					int atTable = path.FindIndex(tile => tile.x == 107 && tile.y == 136);
					Assert.True(atTable > 40);
					Assert.Equal((105f, 141f), (path[path.Count - 1].x, path[path.Count - 1].y));
					SCTiledGameEntity waiterEntity = (SCTiledGameEntity)SCGameEntityManager.Instance.GetGameEntity(6003);
					// A walker takes each tile as it sets off for it, from its walk's second step on, so the tile of a walk's
					// first step is not seen: the steps leaving the waiters' spot and the table's side cover two tiles.
					for (int i = 1; i < path.Count; i++)
					{
						float step = Math.Abs(path[i].x - path[i - 1].x) + Math.Abs(path[i].y - path[i - 1].y);
						Assert.Equal(i == 1 || i == atTable + 1 ? 2f : 1f, step);
						Assert.True(waiterEntity.IsAllowedRegion(path[i]));
					}
					Assert.Single(SCOrderManager.Instance.GetPendingOrders());
				}
			});
		}

		// The line cook comes with the first stove, at level 1; while the stove cooks, he takes it as his station, walks
		// to the refrigerator, and brings what he fetched to the stove's side, where he stands by.
		[Fact]
		public void LineCookFetchesFromTheRefrigeratorForTheCookingStove()
		{
			NewProcess(_ =>
			{
				// The new player's restaurant as the server stand-in hands it out, its stove cooking.
				string game = GameServer.GameMessages.NewPlayer().ToJsonString().Replace("\"o_state\":2,\"associated_chef_e_id\"", Cooking() + ",\"associated_chef_e_id\"");
				using (Boot(null, "{" + FirstTutorialDone + "," + game.Substring(game.IndexOf('{') + 1)))
				{
					SCCharacterObject cook = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectsOfEntityId(6010).Single();
					Func<int, int, bool> at = (x, y) => CGeometry.CPointEqualToPoint(CGeometry.CPointMake(x, y), cook.GetTilePosition());
					SCCookingStationObject stove = TheStove();
					Application.targetFrameRate = 0;
					PlayerLoop.RunUntil(() => at(110, 141), 900);
					Assert.True(at(110, 141));
					Assert.Same(cook, stove.GetAssociatedLineCook());
					PlayerLoop.RunUntil(() => at(106, 138) && cook.GetCurrentExpression() == "idle0", 1200);
					Assert.True(at(106, 138));
					Assert.True(stove.IsCooking());
				}
			});
		}

		// Linda, the other line cook, comes with the second stove (level 2); while both stoves cook she takes one, goes
		// to the chopping table and chops there, her figure moved into its place (her own spot hidden), and once the cutting is
		// done she comes back from the table with the plate and stands by at her stove's side; the table, tapped, lists its
		// recipe; nothing throws on the way. (The refrigerator stands where Sam fetches from it, so he is away while she
		// takes a stove: a line cook takes any free cooking stove, a second one too.)
		[Fact]
		public void LineCookChopsAtTheChoppingTable()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Restaurant("," + FirstTutorialDone, 2, ",{'o_id':20005,'entity_id':1001,'o_position':[111,140]," + Cooking() + "}").Replace("'o_state':2,'associated_chef_e_id'", Cooking() + ",'associated_chef_e_id'")))
				{
					SCCharacterObject cook = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectsOfEntityId(6009).Single();
					Func<CPoint, bool> at = tile => CGeometry.CPointEqualToPoint(tile, cook.GetTilePosition());
					CRenderElement figure = cook.GetRenderElementRef().ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG);
					SCGameObject table = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(1009).Single();
					CRenderElement place = table.GetRenderElementRef().ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG).ChildWithTag(1);
					Application.targetFrameRate = 0;
					string log = Logged(() =>
					{
						PlayerLoop.RunUntil(() => figure.GetParentElement() == place, 1800);
						Assert.Same(place, figure.GetParentElement());
						Assert.True(at(CGeometry.CPointMake(106, 140)));
						Assert.Equal("chop", cook.GetCurrentExpression());
						Assert.False(cook.GetRenderElementRef().IsVisible());

						PlayerLoop.RunUntil(() => figure.GetParentElement() != place, 600);
						Assert.Same(cook.GetRenderElementRef(), figure.GetParentElement());
						Assert.True(cook.GetRenderElementRef().IsVisible());
						Assert.Equal("walk_with_plate", cook.GetCurrentExpression());
						// Her stove's side, or a free stove's when an idle moment cleared her stove on the way.
						CPoint[] sides = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(1001).Select(stove => CGeometry.CPointMake(stove.GetTilePosition().x - 1, stove.GetTilePosition().y - 2)).ToArray();
						PlayerLoop.RunUntil(() => sides.Any(at) && cook.GetCurrentExpression() == "idle0", 900);
						Assert.True(sides.Any(at));

						// The table, tapped, lists its recipe as a stove does.
						Tap(table, 30);
						Assert.Equal("CHEESE_TOAST", Open<RecipeCookScene>(SceneHandler.SceneType.RecipeCookScene).m_RecipeCookTags.m_RecipeName.text);
					});
					Assert.DoesNotContain("Exception", log);
				}
			});
		}

		// Guests who ate leave a note now and then (serving collectibles, from level 2 on past its tutorial): a tap on
		// their table takes their payment and opens the feedback note on the dish they ate, with the collectible it brings
		// (one of the parts the refrigerator's upgrade needs, as serving collectibles are); its OK credits the table's XP.
		[Fact]
		public void GuestsLeaveAFeedbackNote()
		{
			NewProcess(_ =>
			{
				string table = ",'tables':[{'t_id':20002,'t_points':true,'t_xp':5,'t_coins':12,'t_note':true,'t_or_items':[{'rec_id':7001,'rec_count':1}]}]";
				using (Boot(null, Restaurant(table + ",'completed_tuts':[1,8,10,30]", 2)))
				{
					Tap(SCGameObjectManager.Instance.GetGameObjectFromId(20002));
					Assert.Equal(512, SCUserDetailsManager.Instance.GetCoinsCount());
					FeedbackNoteDialog note = Open<FeedbackNoteDialog>(SceneHandler.SceneType.FeedbackNoteDialog);
					Assert.Contains(note.mFeedbackNoteText.text, new[] { "The tomato soup was lovely!", "Just like my grandmother's tomato soup." });
					Assert.Equal("+1", note.mCollectibleText.text);

					Click(note.mOkButton, 300);
					Assert.Equal(512, SCUserDetailsManager.Instance.GetCoinsCount());
					Assert.Equal(5, SCUserDetailsManager.Instance.GetXpCount());
					Assert.Null(Open<FeedbackNoteDialog>(SceneHandler.SceneType.FeedbackNoteDialog));
				}
			});
		}

		// The staff store's waiter tab offers speedy service for chef hats (the catalogue's currency item of sub-type 5);
		// buying it takes the hats, gives the waiters its servings and shows SpeedyServiceActive, which OK closes.
		[Fact]
		public void SpeedyServiceIsBoughtWithChefHats()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Restaurant("," + DoneTutorials, 7).Replace("'goodies':20,", "'goodies':20,'chf_hat_infs':[{'id':1,'cnt':25}],")))
				{
					UserInterfaceScene hud = SceneHandler.Instance().mUserInterfaceScene;
					Click(hud.mBottomMenuStoreButton, 60);
					Click(hud.mStoreStaffsButton, 60);
					StaffsScene store = Open<StaffsScene>(15015);
					Click(store.mTabStaffButton.GetComponent<Button>(), 60);
					Assert.Equal("SPEEDY_SERVICE", store.mNameText.text);
					Assert.Equal("10", store.mSpeedUpHatText.text);

					Click(store.mSpeedUpButton, 60);
					Assert.Equal(15, SCUserDetailsManager.Instance.GetChefHats(1));
					Assert.Equal(10, SCUserDetailsManager.Instance.GetSpeedyServiceCount());
					SpeedyServiceActive active = Open<SpeedyServiceActive>(SceneHandler.SceneType.SpeedyServiceActive);
					Click(active.mOkButton, 30);
					Assert.Null(Open<SpeedyServiceActive>(SceneHandler.SceneType.SpeedyServiceActive));
				}
			});
		}

		// The wine counter in the restaurant, tapped, opens its dialog with the dish wine_ctr_info asks for; filling it
		// takes the dishes from storage and starts the counter on them for their sale price.
		[Fact]
		public void WineCounterIsFilledWithDishes()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Restaurant(",'recepies':[{'r_id':7001,'r_count':6}]," + FirstTutorialDone, 1, ",{'o_id':20006,'entity_id':11003,'o_position':[111,138]}")))
				{
					SCSpecialObject counter = (SCSpecialObject)SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)SCGameEntityId.eSCGameEntityIdWineCounter).Single();
					SCSlotProcessInfo slot = counter.GetSlotProcessInfos()[0];
					Assert.Equal(7001u, slot.mSelectedNextIngreID);
					Assert.Equal(3u, slot.mSelectedCountToProcess);
					Tap(counter);
					RecipeFillView view = Open<WineCounterUIScene>(SceneHandler.SceneType.StoreWineCounter).GetComponentInChildren<RecipeFillView>();
					Assert.Equal("/3", view.mNeedText.text);

					Click(view.mAddSupplyBtn, 60);
					Assert.Equal(3u, SCGameStateManager.Instance.GetCookedRecipes()[7001]);
					Assert.Equal(7001u, slot.mSelectedIngreID);
					Assert.True(slot.mProcessStartTime > 0);
					Assert.Equal(45u, slot.mTotalGainCount);
				}
			});
		}

		// The counter's fruit barrel asks for the crop wine_ctr_info lists; filling it takes the crops from storage and
		// starts the barrel on them for their sale price.
		[Fact]
		public void WineCounterIsFilledWithFruit()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Restaurant(",'ingredients':[{'ingr_id':4003,'ingr_count':5}]," + FirstTutorialDone, 1, ",{'o_id':20006,'entity_id':11003,'o_position':[111,138]}")))
				{
					SCSpecialObject counter = (SCSpecialObject)SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)SCGameEntityId.eSCGameEntityIdWineCounter).Single();
					SCSlotProcessInfo barrel = counter.GetSlotProcessInfos()[1];
					Assert.Equal(4003u, barrel.mSelectedNextIngreID);
					Tap(counter);
					FruitFillView view = Open<WineCounterUIScene>(SceneHandler.SceneType.StoreWineCounter).GetComponentInChildren<FruitFillView>();
					Assert.Equal("/3", view.mNeedText.text);

					Click(view.mAddSupplyBtn, 60);
					Assert.Equal(2, SCGameStateManager.Instance.GetAvailableIngredientCountForIngredient(4003));
					Assert.Equal(4003u, barrel.mSelectedIngreID);
					Assert.True(barrel.mProcessStartTime > 0);
					Assert.Equal(15u, barrel.mTotalGainCount);
				}
			});
		}

		static List<SCCharacterObject> Guests()
		{
			return SCGameObjectManager.Instance.GetGameObjectsOfEntityType(SCGameEntityTypes.eSCGameEntityTypeCustomer).Cast<SCCharacterObject>().ToList();
		}

		// Past the servings tutorial, a slot's servings are upgraded for the price the dialog shows: the cash is taken
		// and the slot cooks one serving more.
		[Fact]
		public void SlotServingsAreUpgradedForCash()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Restaurant("," + DoneTutorials.Replace("]", ",122]"), 7)))
				{
					SCCookingStationObject stove = TheStove();
					RecipeCookScene scene = OpenRecipes(stove);
					Assert.True(scene.m_RecipeCookDetailsTags.m_UnitCountUpgradeBtn.activeSelf);
					Click(scene.m_RecipeCookDetailsTags.m_UnitCountUpgradeBtn.GetComponent<Button>());
					ServingsUpgradeDialog upgrade = Open<ServingsUpgradeDialog>(SceneHandler.SceneType.ServingsUpgradeDialog);
					Assert.Equal("5", upgrade.m_Upgrade.m_CashText.text);
					Assert.Equal("x2", upgrade.m_Upgrade.m_ServingsText.text);

					Click(upgrade.m_Upgrade.m_UpgradeBtn.GetComponent<Button>());
					Assert.Equal(5, SCUserDetailsManager.Instance.GetCashCount());
					Assert.Equal(2u, stove.GetSlotCookInfos()[0].mCurrentCapacity);
					Assert.Null(Open<ServingsUpgradeDialog>(SceneHandler.SceneType.ServingsUpgradeDialog));
				}
			});
		}

		// A recipe new to the player that opens a cuisine (cuisine_intro_conf) brings up the cuisine's introduction a
		// while after the restaurant loads, once no tutorial runs (a level 7 player whose tutorials so far are done); once
		// closed it is not shown again.
		[Fact]
		public void NewCuisineIsIntroduced()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Restaurant(",'not_cooked_yet':[7351]," + DoneTutorials, 7)))
				{
					PlayerLoop.RunUntil(() => Open<CuisineIntroDialog>(SceneHandler.SceneType.CuisineIntroDialog) != null, 600);
					CuisineIntroDialog intro = Open<CuisineIntroDialog>(SceneHandler.SceneType.CuisineIntroDialog);
					Assert.True(intro.m_CuisineIntro.m_RecipeImage1.activeSelf);
					Assert.False(SCUserDetailsManager.Instance.IsCuisinIntroShownForId(1));

					Click(intro.m_CuisineIntro.m_CloseButton.GetComponent<Button>());
					Assert.True(SCUserDetailsManager.Instance.IsCuisinIntroShownForId(1));
				}
			});
		}

		// The harmless mistake: a recipe whose ingredients are missing is not cooked; the instant dialog offers the
		// missing tomatoes for cash, and paying cooks it.
		[Fact]
		public void MissingIngredientsAreOfferedForCash()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Restaurant()))
				{
					SCCookingStationObject stove = TheStove();
					RecipeCookScene scene = OpenRecipes(stove);
					Click(scene.m_RecipeCookDetailsTags.m_CookButton.GetComponent<Button>());
					Assert.Equal(0u, stove.GetSlotCookInfos()[0].mSelectedRecipeID);
					InstantDialog instant = Open<InstantDialog>(28002);
					Assert.Equal("2", instant.mSpendItemCountText.text);

					Click(instant.mInstantButton);
					Assert.Equal(8, SCUserDetailsManager.Instance.GetCashCount());
					Assert.Equal(7001u, stove.GetSlotCookInfos()[0].mSelectedRecipeID);
					Assert.Equal(SCCookStates.eSCCookStateStarted, stove.GetSlotCookInfos()[0].mCookState);
				}
			});
		}

		// The objects a test placed leave the map again, so other tests see none of them.
		public void Dispose()
		{
			foreach (SCGameObject placed in sPlaced)
			{
				SCGameObjectManager.Instance.UnregisterGameObject(placed);
			}
			sPlaced.Clear();
		}

		static Dictionary<string, object> Recipe(long inId, long inBuildTime, params object[] inItems)
		{
			return D("id", inId, "sub_type", 1L, "name", "R" + inId, "build_time", inBuildTime, "unlock_at_level", 1L, "associated_items", L(inItems));
		}

		// A stove (slot 0 open from level 1, serving 1 to 3; slot 1 from level 9), the desirable list, a table with its
		// waiter spot, and whatever the test adds.
		static void LoadWorld(params object[] inExtraEntities)
		{
			PlayerLoop.Reset();
			List<object> entities = L(
				D("id", 1001L, "sub_type", 1L, "name", "Stove", "slot_info", L(
					D("initial_capacity", 1L, "max_capacity", 3L, "unlock_level", 1L, "time_reduction_percent", 20L, "cook_time_percent", 10L),
					D("initial_capacity", 1L, "unlock_level", 9L))),
				D("id", 1021L, "sub_type", 5L),
				D("id", 3001L, "sub_type", 1L, "character_pos", "{1,0}"));
			entities.AddRange(inExtraEntities);
			SCGameEntityManager.Instance.InitFromJSON(entities);
			SCGameVariablesConfigManager.Instance().InitFromJSON(D("recently_cooked_recipe_level_selection_percent", 25L));
			SCGameLevelConfigManager.Instance().InitFromJSON(L(D("level_number", 1L, "goal_xp", 100L, "min_orders", 4L, "max_coins_for_orders", 100L)));
			SCUserDetailsManager.Instance.DeleteInstance();
			SCUserSceneManager.Instance().SetCurrentUserScene(SCUserSceneTag.eSCUserSceneSelf);
			SCTutorialManager.Instance().SetIsTutorialActive(false);
			SCGameStateManager.Instance.DeleteInstance();
			SCOrderManager.Instance.DeleteInstance();
			SCRestaurentManager.Instance.DeleteInstance();
		}

		static T Place<T>(T inObject) where T : SCGameObject
		{
			SCGameObjectManager.Instance.RegisterGameObject(inObject);
			sPlaced.Add(inObject);
			return inObject;
		}

		static SCGameObject Table(params uint[] inDiners)
		{
			SCGameObject table = Place(new SCGameObject(SCGameEntityTypes.eSCGameEntityTypeDecorative, 3001, Element()));
			table.SetTilePosition(CGeometry.CPointMake(10, 10));
			SCRestaurentManager.Instance.RegisterTable(table.GetObjectID());
			foreach (uint diner in inDiners)
			{
				table.AddCustomerToArea(diner);
			}
			return table;
		}

		static SCCookingStationObject Stove()
		{
			SCCookingStationObject stove = Place(new SCCookingStationObject(SCGameEntityTypes.eSCGameEntityTypeAppliance, 1001, Element()));
			stove.SetObjectState(SCGameObjectStates.eSCGameObjectStateTwo);
			return stove;
		}

		[Fact]
		public void ServingsShortenEachDishAndSpeedupFinishesTheCook()
		{
			LoadWorld(Recipe(7001, 60));
			SCCookingStationObject stove = Stove();
			SCSlotCookInfo slot = stove.GetSlotCookInfos()[0];

			// 3 x 60 = 180, less 20% for cooking in parallel (144), times 0.9^(3 - 1) for the servings above the first: 117.
			stove.SetSelectedItemToCook(0, 7001, 3);
			Assert.Equal(117u, slot.mTotalCookTime);

			stove.SpeedupCookForSlot(0);
			double now = SCGameTimeManager.Instance().GetCurrentTime();
			Assert.True((int)(slot.mTotalCookTime - (now - slot.mCookStartTime)) <= 0);

			// A busy slot keeps its running cook.
			stove.SetSelectedItemToCook(0, 7001, 1);
			Assert.Equal(117u, slot.mTotalCookTime);
			// The second slot opens at its level (9) only.
			Assert.False(stove.GetSlotCookInfos()[1].mIsUnlocked);
		}

		[Fact]
		public void PendingOrdersComeBackAfterASave()
		{
			LoadWorld(Recipe(7001, 60), Recipe(7002, 45));
			SCGameObject table = Table(99);
			SCOrder order = new SCOrder(table.GetObjectID());
			SCDeliverableItem dish = new SCDeliverableItem();
			dish.mRecipeID = 7002;
			dish.mCount = 2;
			order.AddToOrderList(dish);
			order.SetXpPoints(12);
			order.SetCoinPoints(30);
			SCOrderManager.Instance.AddOrderToPendingList(order);
			Dictionary<string, object> saved = new Dictionary<string, object>();
			SCOrderManager.Instance.SaveOrdersInfoToJSONWriter(saved, false, 1);

			SCOrderManager.Instance.DeleteInstance();
			SCOrderManager.Instance.LoadSavedOrdersInfo((Dictionary<string, object>)SCUtilities.Deserialize(SCUtilities.Serialize(saved)));

			SCOrder loaded = SCOrderManager.Instance.GetPendingOrders()[0];
			Assert.Equal(table.GetObjectID(), loaded.GetAreaID());
			Assert.Equal(7002u, loaded.GetOrderDetails()[0].mRecipeID);
			Assert.Equal(2u, loaded.GetOrderDetails()[0].mCount);
			Assert.Equal(12, loaded.GetXpPoints());
			Assert.Equal(30, loaded.GetCoinPoints());
			Assert.Equal(45, loaded.GetMaxCookTime());
		}

		[Fact]
		public void OrderKeepsToItsTimeClass()
		{
			LoadWorld(Recipe(7001, 20), Recipe(7002, 90));
			SCGameVariablesConfigManager.Instance().InitFromJSON(D("recently_cooked_recipe_level_selection_percent", 25L, "order_selection_class", L(30L, 60L)));
			SCGameStateManager.Instance.LoadStates(D("cooked_already", L(7001L, 7002L)));
			SCGameObject table = Table(99);

			// No cooked recipe lies between 30 and 60 seconds, so the order falls to the class below 30 seconds.
			SCOrder order = SCOrderManager.Instance.GenerateOrderForTable(table.GetObjectID());

			Assert.Equal(new uint[] { 7001 }, order.GetOrderDetails().ConvertAll(d => d.mRecipeID).ToArray());
			Assert.Equal(20, order.GetTotalCookTime());
		}

		[Fact]
		public void CropAlreadyOrderedElsewhereIsNotOrderedAgain()
		{
			// 7001 needs a harvested vegetable (farm sub type 5) that the other table's order already takes.
			LoadWorld(Recipe(7001, 60, D("id", 4001L, "count", 1L)), Recipe(7002, 60, D("id", 5001L, "count", 1L)),
				D("id", 4001L, "sub_type", 5L), D("id", 5001L, "sub_type", 1L));
			SCGameStateManager.Instance.LoadStates(D("cooked_already", L(7001L, 7002L)));
			SCOrder other = new SCOrder(Table(98).GetObjectID());
			foreach (uint recipe in new uint[] { 7001, 7002 })
			{
				SCDeliverableItem dish = new SCDeliverableItem();
				dish.mRecipeID = recipe;
				dish.mCount = 1;
				other.AddToOrderList(dish);
			}
			SCOrderManager.Instance.AddOrderToPendingList(other);

			SCOrder order = SCOrderManager.Instance.GenerateOrderForTable(Table(99).GetObjectID());

			Assert.Equal(new uint[] { 7002 }, order.GetOrderDetails().ConvertAll(d => d.mRecipeID).ToArray());
		}

		[Fact]
		public void NewGuestsGetOnlyAFreeCleanTable()
		{
			LoadWorld();
			SCGameObject reserved = Table();
			SCGameObject dirty = Table();
			SCGameObject free = Table();
			reserved.ReserveForCustomer();
			dirty.SetContainsUncleanDishes(true);

			Assert.Equal(free.GetObjectID(), SCRestaurentManager.Instance.GetFreeTableID());
			free.ReserveForCustomer();
			Assert.Equal(0u, SCRestaurentManager.Instance.GetFreeTableID());
			Assert.Equal(3, SCRestaurentManager.Instance.GetRegisteredRestaurantTables());
		}
	}
}

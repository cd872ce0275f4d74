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
	// Shops and timed sales, storage, the backyard farm, the Order Now booth and the Fortune Hut.
	public class ShopsFarmTests
	{
		// A returning player past the first tutorials, with the new player's restaurant (its stove, table and chairs,
		// refrigerator and vegetable rack) and the given coins and level; objects, details and profile data of their own.
		static string Game(int inCoins, int inLevel = 1, string inObjects = "", string inDetails = "", string inProfile = "")
		{
			return "{" + inProfile + "'completed_tuts':[10,30,35,49,60,93,135,141,142,143,144,145,146,211,212,213,1002]," +
				"'u_details':{'level':" + inLevel + ",'xp':0,'coins':" + inCoins + ",'cash':10,'goodies':20" + inDetails + "},'objects':[" +
				"{'o_id':20001,'entity_id':1001,'o_position':[107,140],'o_state':2,'associated_chef_e_id':6001}," +
				"{'o_id':20002,'entity_id':3101,'o_position':[106,136],'sub_objects':[20003,20004]}," +
				"{'o_id':20003,'entity_id':3201,'o_position':[106,135],'index_of_so':0}," +
				"{'o_id':20004,'entity_id':3201,'o_position':[106,137],'index_of_so':1,'is_object_flipped':1}," +
				"{'o_id':20005,'entity_id':2001,'o_position':[109,140]},{'o_id':20006,'entity_id':2003,'o_position':[108,140]}" + inObjects + "]}";
		}

		static UserInterfaceScene Hud()
		{
			return SceneHandler.Instance().mUserInterfaceScene;
		}

		// A tap on a map object whose touch the game's event counts, as Input.touchCount does while the finger is down.
		static void TapObject(SCGameObject inObject)
		{
			Input.multiTouchEnabled = false;
			Tap(inObject, 30);
			Input.multiTouchEnabled = true;
		}

		// A drag of the object being placed, from its screen position to the given tile, through the game's touch handling.
		static void Drag(SCGameObject inObject, int inX, int inY)
		{
			CRect rect = inObject.GetRenderElementRef().GetTouchRect();
			CSize size = CGameManagerWrapper.GetScreenSize();
			Vector3 camera = Camera.main.transform.localPosition;
			Vector3 from = CEventManager.Instance().ScreenToWorldPoint(new Vector3((rect.origin.x + rect.size.width / 2 - camera.x) * Screen.width / size.width,
				Screen.height - (rect.origin.y + rect.size.height / 2 - camera.y) * Screen.height / size.height, 0));
			CTileMap map = SCGameObjectManager.Instance.GetTileMapScene().GetTileMapInfo();
			CRenderElement mapElement = SCGameObjectManager.Instance.GetTileMapScene().GetComponent<CRenderElement>();
			// The map point under the finger, and how far a map point moves for 100 points of touch.
			CPoint start = mapElement.GetTransformedPoint(CGeometry.CPointMake(from.x, from.y), false);
			CPoint step = mapElement.GetTransformedPoint(CGeometry.CPointMake(from.x + 100, from.y + 100), false);
			CPoint touched = map.TileCoordForPosition(start), at = inObject.GetPresentTileCoordinate();
			// The finger ends in the middle of the tile that puts the object on the target tile.
			CPoint end = map.PositionForTileCoord(CGeometry.CPointMake(inX - at.x + touched.x - 0.5f, inY - at.y + touched.y - 0.5f));
			CPoint[] points = { CGeometry.CPointMake(from.x, from.y),
				CGeometry.CPointMake(from.x + (end.x - start.x) * 100 / (step.x - start.x), from.y + (end.y - start.y) * 100 / (step.y - start.y)) };
			CEvent touchEvent = CEventManager.Instance().GetTouchEvent();
			touchEvent.touchCount = 1;
			CEventManager.Instance().touchesBegan(new List<CTouch> { new CTouch { touchPhase = CTouchPhase.CTouchPhaseBegan, tapCount = 1, currentPoint = points[0], previousPoint = points[0] } }, touchEvent);
			PlayerLoop.Run(1);
			CEventManager.Instance().touchesMoved(new List<CTouch> { new CTouch { touchPhase = CTouchPhase.CTouchPhaseMoved, tapCount = 1, currentPoint = points[1], previousPoint = points[0] } }, touchEvent);
			PlayerLoop.Run(1);
			CEventManager.Instance().touchesEnded(new List<CTouch> { new CTouch { touchPhase = CTouchPhase.CTouchPhaseEnded, tapCount = 1, currentPoint = points[1], previousPoint = points[1] } }, touchEvent);
			PlayerLoop.Run(10);
		}

		// A store's cover flow turned, item by item from the first, until the store shows the one wanted (only the neighbours
		// of the middle item are shown to tap); its animation runs on the clock, so the frames run at the game's pace.
		static void TurnTo(CoverFlowElement inCoverFlow, Text inName, string inWanted)
		{
			Application.targetFrameRate = 30;
			for (int item = 0; inName.text != inWanted; item++)
				Click(inCoverFlow.GetComponentsInChildren<CoverFlowItem>(true).First(i => i.GetItemIndex() == item).GetComponent<Button>(), 60);
			Application.targetFrameRate = 0;
		}

		// The store's appliance list from the HUD, turned to the appliance of that name.
		static ApplianceScene OpenAppliances(string inName)
		{
			Click(Hud().mBottomMenuStoreButton, 60);
			Click(Hud().mStoreAppliancesButton, 60);
			ApplianceScene store = Open<ApplianceScene>(15012);
			TurnTo(store.mCoverFlowElement, store.mNameText, inName);
			return store;
		}

		// The store sells the appliances of the catalogue; the one bought is placed in the kitchen, takes its price and
		// is delivered after its build time, which the delivery status shows.
		[Fact]
		public void ApplianceIsBoughtAndDelivered()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Game(500)))
				{
					CloseOfferAndBoosterPack();
					ApplianceScene store = OpenAppliances("OVEN");
					Assert.Equal("300", store.mBuyButtonText.text);
					Click(store.mBuyButton.GetComponent<Button>(), 60);
					SCGameObject oven = SCGameObjectManager.Instance.GetCurrentSelectedGameObject();
					Assert.Equal(1400u, oven.GetGameEntityRef().GetEntityID());
					Drag(oven, 105, 141);
					Click(Hud().mRedesignControlOk, 30);
					Assert.Equal(200, SCUserDetailsManager.Instance.GetCoinsCount());

					TapObject(oven);
					ApplianceDeliveryStatusScene delivery = Open<ApplianceDeliveryStatusScene>(15020);
					Assert.Matches("^[1-3]s$", delivery.m_SceneTag.m_TimeRemainingText.text);
					Application.targetFrameRate = 30;
					PlayerLoop.RunUntil(() => oven.GetObjectState() != SCGameObjectStates.eSCGameObjectStateZero, 10 * 30);
					Assert.NotEqual(SCGameObjectStates.eSCGameObjectStateZero, oven.GetObjectState());
					Assert.Null(Open<ApplianceDeliveryStatusScene>(15020));
				}
			});
		}

		// A fresh profile (level 1, 1000 coins, 100 cash, 10 goodies) and the given catalogue.
		static void NewGame(params object[] inEntities)
		{
			SCUserDetailsManager.Instance.DeleteInstance();
			SCGameEntityManager.Instance.InitFromJSON(L(inEntities));
		}

		static SCGameObject Place(SCGameObject inObject)
		{
			SCGameObjectManager.Instance.RegisterGameObject(inObject);
			return inObject;
		}

		static Dictionary<string, object> Tree(long inId, long inSubType)
		{
			return D("id", inId, "sub_type", inSubType, "build_time", 600L, "harvest_time", 300L, "multiplier", 2L,
				"states", D("mature_state", 3L, "harvest_state", 5L, "wither_state", 6L), "level_limits", L(D("ln", 1L, "ll", 1L)),
				"image_infos", L(D("image_name", "apple_seed.png"), D("image_name", "apple.png")));
		}

		// The table store sells the tables of the catalogue (two-seat tables below level 5); the one bought, moved into
		// the dining room (tables move from level 4), is placed there with its chairs and takes its price.
		[Fact]
		public void TableIsBoughtWithItsChairs()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Game(500, 4)))
				{
					CloseOfferAndBoosterPack();
					Click(Hud().mBottomMenuStoreButton, 60);
					Click(Hud().mStoreTableSetButton, 60);
					TableSetScene store = Open<TableSetScene>(15014);
					Assert.Equal("200", store.mSceneBuyButtonText.text);
					Click(store.mSceneBuyButton.GetComponent<Button>(), 60);
					SCGameObject table = SCGameObjectManager.Instance.GetCurrentSelectedGameObject();
					Assert.Equal(3400u, table.GetGameEntityRef().GetEntityID());
					Drag(table, 109, 136);
					Click(Hud().mRedesignControlOk, 30);
					Assert.Equal(300, SCUserDetailsManager.Instance.GetCoinsCount());
					Assert.Equal(2, table.GetSubObjects().Count);
					Assert.Equal(2, SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 1u, false).Count);
				}
			});
		}

		// The decor store lists the catalogue's decor by area and kind; the restaurant's floor decor holds the flower pot,
		// which is bought, moved into the dining room and placed there for its coins.
		[Fact]
		public void DecorIsBoughtAndPlaced()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Game(500)))
				{
					CloseOfferAndBoosterPack();
					Click(Hud().mBottomMenuStoreButton, 60);
					Click(Hud().mStoreDecorativesButton, 60);
					DecorativesScene store = Open<DecorativesScene>(15016);
					Click(store.mFloorDecorButton.GetComponent<Button>(), 60);
					Assert.Equal("FLOWER POT", store.mNameText.text);
					Assert.Equal("150", store.mBuyButtonText.text);
					Click(store.mBuyButton.GetComponent<Button>(), 60);
					SCGameObject pot = SCGameObjectManager.Instance.GetCurrentSelectedGameObject();
					Assert.Equal(3401u, pot.GetGameEntityRef().GetEntityID());
					Drag(pot, 108, 138);
					Click(Hud().mRedesignControlOk, 30);
					Assert.Equal(350, SCUserDetailsManager.Instance.GetCoinsCount());
					Assert.Equal(SCGameObjectDesignStates.eSCGameObjectStateIdle, pot.GetObjectDesignState());
					Assert.True(CGeometry.CPointEqualToPoint(CGeometry.CPointMake(108, 138), pot.GetTilePosition()));
				}
			});
		}

		// The staff store's waiter tab hires the third waiter for its coins, and the waiter comes to the restaurant.
		[Fact]
		public void WaiterIsHired()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Game(500)))
				{
					Click(Hud().mBottomMenuStoreButton, 60);
					Click(Hud().mStoreStaffsButton, 60);
					StaffsScene store = Open<StaffsScene>(15015);
					Click(store.mTabStaffButton.GetComponent<Button>(), 60);
					TurnTo(store.mCoverFlowElement, store.mNameText, "THIRD WAITER");
					Click(store.mBuyButton, 30);
					Assert.Equal(100, SCUserDetailsManager.Instance.GetCoinsCount());
					Assert.Single(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(6025));
				}
			});
		}

		// The parking lot's land, where the gardeners live and the backyard farm lies, is unlocked as a new player's is.
		const string Farm = "'terrain_unlock':{'unlocked_terrain':[0,18]},";

		static long SecondsAgo(int inSeconds)
		{
			return (long)(System.DateTime.UtcNow - System.DateTime.UnixEpoch).TotalSeconds - inSeconds;
		}

		static SCCharacterObject Gardener()
		{
			return (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(SCGardenerManager.Instance.GetFreeGardner(0));
		}

		// The gardener spawned at the start walks from his tile to the free plot that the player sows with carrots from
		// the farm store (whose crops tab sells the soil plot, tomatoes and carrots; the crop's goodies taken) and sows it; a tap on the growing crop's plot shows its time, growing it
		// at once takes the cash its time costs and the carrots are ripe; the gardener harvests them on a tap, and a tap on
		// the basket collects them into the vegetable rack, as many as the carrot's capacity factor.
		[Fact]
		public void GardenerSowsGrowsAtOnceAndHarvestsIntoStorage()
		{
			NewProcess(_ =>
			{
				string plots = ",{'o_id':20810,'entity_id':4001,'o_position':[77,171]}";
				using (Boot(null, Game(500, 1, plots, "", Farm).Replace("'cash':10", "'cash':30")))
				{
					CloseOfferAndBoosterPack();
					Assert.Equal(6007u, Gardener().GetGameEntityRef().GetEntityID());
					Click(Hud().mBottomMenuStoreButton, 60);
					Click(Hud().mStoreFarmItemButton, 60);
					BackyardItemsScene store = Open<BackyardItemsScene>(SceneHandler.SceneType.BackyardItemsScene);
					Assert.Equal(new[] { "SOIL_PLOT_DESC", "TOMATO_DESC", "CARROT_DESC" }, store.GetComponentsInChildren<BackyardItemScrollViewCell>().Where(c => c.mItemElements.activeSelf).Select(c => c.mItemName.text));
					BackyardItemScrollViewCell carrot = store.GetComponentsInChildren<BackyardItemScrollViewCell>().First(c => c.mItemName.text == "CARROT_DESC");
					Assert.Equal("1", carrot.mItemGoodiesCount.text);
					Click(carrot.mItemBgButton, 60);
					SCGameObject plot = SCGameObjectManager.Instance.GetGameObjectFromId(20810);
					Assert.Equal(SCGameObjectDesignStates.eSCGameObjectStateSelectedForPlacement, plot.GetObjectDesignState());
					TapObject(plot);
					Assert.Equal(19, SCUserDetailsManager.Instance.GetGoodiesCount());
					PlayerLoop.RunUntil(() => plot.GetSubObjects().Count == 1, 300);
					SCGameObject crop = SCGameObjectManager.Instance.GetGameObjectFromId(plot.GetSubObjects()[0]);
					Assert.Equal(4550u, crop.GetGameEntityRef().GetEntityID());
					Assert.True(CGeometry.CPointEqualToPoint(CGeometry.CPointMake(76, 169), Gardener().GetTilePosition()));

					TapObject(plot);
					CropStatusScene status = Open<CropStatusScene>(15019);
					Assert.Matches("^[0-9]+m$", status.m_TimeRemainingText.text);
					Assert.Equal("11", status.m_InsantGrowText.text);
					Click(status.m_InsantGrowButton, 30);
					Assert.Equal(19, SCUserDetailsManager.Instance.GetCashCount());
					Assert.Equal(SCGameObjectStates.eSCGameObjectStateTwo, crop.GetObjectState());

					TapObject(plot);
					PlayerLoop.RunUntil(() => plot.GetObjectDesignState() == SCGameObjectDesignStates.eSCGameObjectStateCollectProduct, 300);
					Assert.Empty(plot.GetSubObjects());
					TapObject(plot);
					Assert.Equal(4, SCGameStateManager.Instance.GetAvailableCount(4550));
					Assert.Equal(4, SCGameStateManager.Instance.GetAvailableWoodenCabinetIngredientsCount());
				}
			});
		}

		// An apple tree that has given its last apples withers; a tap on it opens the watering dialog, each can costs the
		// tree's price in goodies and sends the gardener to water it, and the fourth can brings the tree back to bearing.
		[Fact]
		public void WitheredTreeIsWateredBackToBearing()
		{
			NewProcess(_ =>
			{
				string tree = ",{'o_id':20813,'entity_id':4400,'o_position':[77,175],'o_prod_count':2,'o_state_start':" + SecondsAgo(2000) + "}";
				using (Boot(null, Game(500, 1, tree, "", Farm)))
				{
					CloseOfferAndBoosterPack();
					SCGameObject apple = SCGameObjectManager.Instance.GetGameObjectFromId(20813);
					TapObject(apple);
					PlayerLoop.RunUntil(() => apple.GetObjectState() == SCGameObjectStates.eSCGameObjectStateSix, 300);
					PlayerLoop.Run(120);
					TapObject(apple);
					AddWaterScene water = Open<AddWaterScene>(SceneHandler.SceneType.AddWaterScene);
					Assert.Equal("1", water.m_WaterScene.m_AddSupplyText.text);
					for (int can = 1; can <= 3; can++)
					{
						Click(water.m_WaterScene.m_AddSupplyBg.GetComponent<Button>(), 30);
						Assert.Equal(can, apple.GetWateringCount());
					}
					Assert.True(CGeometry.CPointEqualToPoint(CGeometry.CPointMake(76, 173), Gardener().GetTilePosition()));
					Click(water.m_WaterScene.m_AddSupplyBg.GetComponent<Button>(), 30);
					Assert.Equal(16, SCUserDetailsManager.Instance.GetGoodiesCount());
					Assert.Equal(SCGameObjectStates.eSCGameObjectStateThree, apple.GetObjectState());
					Assert.Null(Open<AddWaterScene>(SceneHandler.SceneType.AddWaterScene));
				}
			});
		}

		// The HUD's help button shows the first help dialog until the farm tutorial's step 55 is done.
		[Fact]
		public void HelpButtonShowsTheHelpDialog()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Game(500)))
				{
					Click(Hud().mHelpButton, 30);
					HelpDialogOne help = Open<HelpDialogOne>(15035);
					Assert.Equal("1", help.mIndexText1.text);
					Click(help.mCloseButton, 30);
					Assert.Null(Open<HelpDialogOne>(15035));
				}
			});
		}

		// The Fortune Hut, unlocked at its level, opens on a tap; playing for cash draws the prize from the hut's config
		// (in its bundle's size: three tomatoes or 100 coins) and takes its price, and a second play before the prize is
		// revealed takes nothing; the bowl tapped after the shuffle reveals the prize in the entity collection dialog,
		// whose close credits it.
		[Fact]
		public void FortuneHutDrawsThePrizesForCash()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Game(500, 5)))
				{
					TapObject(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10118).Single());
					FortuneHutScene hut = Open<FortuneHutScene>(30007);
					Click(hut.m_Hut.m_IntroPanelPlayButton.GetComponent<Button>(), 90);
					Assert.Equal("5", hut.m_ButtonPanel[2].m_CurrencyPanelAmountText.text);
					Click(hut.m_ButtonPanel[2].m_CurrencyPanelButton.GetComponent<Button>(), 30);
					Assert.Equal(5, SCUserDetailsManager.Instance.GetCashCount());
					Assert.Single(SCUserDetailsManager.Instance.GetSelectedFortuneHutRewardItemInfos());
					Click(hut.m_ButtonPanel[2].m_CurrencyPanelButton.GetComponent<Button>(), 30);
					Assert.Equal(5, SCUserDetailsManager.Instance.GetCashCount());
					SCRewardItemInfo prize = SCUserDetailsManager.Instance.GetSelectedFortuneHutRewardItemInfos().Single();
					Assert.Equal(prize.GetId() == 4003 ? 3 : 100, prize.GetAmount());
					PlayerLoop.RunUntil(() => hut.m_Hut.m_BowlTap01.interactable, 600);
					Click(hut.m_Hut.m_BowlTap01, 30);
					PlayerLoop.RunUntil(() => Open<EntityCollectionDialog>(30008) != null, 600);
					Click(Open<EntityCollectionDialog>(30008).mBackBGGO.GetComponent<Button>(), 90);
					if (prize.GetId() == 4003)
						Assert.Equal(prize.GetAmount(), SCGameStateManager.Instance.GetAvailableCount(4003));
					else
						Assert.Equal(500 + prize.GetAmount(), SCUserDetailsManager.Instance.GetCoinsCount());
				}
			});
		}

		// A tap on the call booth opens the Order Now dialog; ordering a crop takes the call's cash from order_now_info
		// and asks the server for the sellers' listings, after whose answer the order's three bundles are ready and the
		// delivery rider rides to the booth; a tap on the booth then shows the bundles priced from the crop's sale price, and
		// the one bought takes its coins and goes into the vegetable rack, whose collection panel shows it coming in.
		[Fact]
		public void CropIsOrderedAndDeliveredIntoStorage()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Game(500, 1, "", ",'ord_now_state':1")))
				{
					CloseOfferAndBoosterPack();
					TapObject(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10095).Single());
					OrderNowScene order = Open<OrderNowScene>(SceneHandler.SceneType.OrderNowScene);
					Assert.Equal("2", order.mCashValueText.text);
					Click(order.mOrderNowTabCrop.GetComponent<Button>(), 30);
					Click(order.mCropsList.GetComponentsInChildren<StoreListItem>().Single(i => i.ItemId == 4003), 30);
					Click(order.mFindControl, 30);
					Assert.Equal(8, SCUserDetailsManager.Instance.GetCashCount());
					Assert.Equal(4003, SCUserDetailsManager.Instance.GetOrderedItem());
					Assert.Equal(3, SCOrderNowManager.Instance.GetOrderItemInfoList().Count);
					// The rider's ride runs on the clock, so the frames run at the game's pace.
					Application.targetFrameRate = 30;
					PlayerLoop.RunUntil(() => SCUserDetailsManager.Instance.GetOrderNowState() == 3, 600);
					PlayerLoop.Run(30);
					Application.targetFrameRate = 0;
					TapObject(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10095).Single());
					OrderDeliveredScene delivered = Open<OrderDeliveredScene>(SceneHandler.SceneType.OrderDeliveredScene);
					OrderDeliveredSceneCell bundle = delivered.mOrderDeliveredCellArr[0];
					int count = int.Parse(bundle.mCountText.text.Substring(1));
					Assert.Equal((count * 5).ToString(), bundle.mCoinValue.text);
					Click(bundle.mBuyButton, 1);
					Assert.NotNull(Open<StorageCollectionScene>(SceneHandler.SceneType.StorageCollectionScene));
					Assert.Equal(500 - count * 5, SCUserDetailsManager.Instance.GetCoinsCount());
					Assert.Equal(count, SCGameStateManager.Instance.GetAvailableWoodenCabinetIngredientsCount());
				}
			});
		}

		// The order is answered from what the server holds: another player's chef store listing of the ordered crop
		// comes first among the order's bundles, with its seller, count and price, and the game fills the other two.
		[Fact]
		public void OrderedCropComesFromAnotherPlayersListing()
		{
			NewProcess(root =>
			{
				GameServer.PlayerStore players = new GameServer.PlayerStore(System.IO.Path.Combine(root, "server"));
				string ann = players.Register();
				players.Save(ann, System.Uri.EscapeDataString(System.Convert.ToBase64String(Gzip("{\"profile_data\":{\"u_details\":{\"level\":3,\"rest_name_e\":\"" +
					SCUtilities.Base64Encode("Ann") + "\"}}}"))), 0, SecondsAgo(0));
				System.Text.Json.Nodes.JsonObject records = players.Social();
				records["listings"] = System.Text.Json.Nodes.JsonNode.Parse(("{'" + ann + "':[{'m_id':'a1','user_id':'" + ann + "','sale_status':1,'slot_id':0,'entity_id':4003,'sale_count':4,'sale_price':12}]}").Replace('\'', '"'));
				players.SaveSocial(records);
				using (Boot(root, Game(500, 1, "", ",'ord_now_state':1")))
				{
					CloseOfferAndBoosterPack();
					TapObject(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10095).Single());
					OrderNowScene order = Open<OrderNowScene>(SceneHandler.SceneType.OrderNowScene);
					Click(order.mOrderNowTabCrop.GetComponent<Button>(), 30);
					Click(order.mCropsList.GetComponentsInChildren<StoreListItem>().Single(i => i.ItemId == 4003), 30);
					Click(order.mFindControl, 30);
					List<SCOrderNowItemInfo> bundles = SCOrderNowManager.Instance.GetOrderItemInfoList();
					Assert.Equal(3, bundles.Count);
					Assert.Equal(ann, bundles[0].mSellerId);
					Assert.Equal("Ann", bundles[0].mSellerName);
					Assert.Equal(4, bundles[0].mSaleCount);
					Assert.Equal(12, bundles[0].mSalePrice);
					Assert.Equal("", bundles[1].mSellerId ?? "");
				}
			}, NewFolder());
		}

		// A tap on the dairy store beside the restaurant opens the ingredient store on its dairy tab; the cheese bought
		// takes its goodies and goes into the refrigerator.
		[Fact]
		public void IngredientIsBoughtIntoTheFridge()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Game(500)))
				{
					CloseOfferAndBoosterPack();
					TapObject(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(9400).Single());
					IngredientsScene store = Open<IngredientsScene>(SceneHandler.SceneType.IngredientsScene);
					Assert.Equal("CHEESE", store.mNameText.text);
					Assert.Equal("2", store.mBuyBtnText.text);
					Click(store.mCoinButton, 30);
					Assert.Equal(18, SCUserDetailsManager.Instance.GetGoodiesCount());
					Assert.Equal(1, SCGameStateManager.Instance.GetAvailableCount(5351));
					Assert.Equal(1, SCGameStateManager.Instance.GetAvailableRefrigeratorIngredientsCount());
				}
			});
		}

		// A tap on the refrigerator opens its storage; its upgrade button buys the nails and planks the player lacks for cash
		// and raises the fridge to its largest. Opened again, the storage lists the cheese it holds, and the remove panel takes
		// out half of it; its steam table tab lists the soups cooked.
		[Fact]
		public void FridgeIsUpgradedFromItsViewAndAnItemRemoved()
		{
			NewProcess(_ =>
			{
				string game = Game(500, 1, "", "", "'ingredients':[{'ingr_id':5351,'ingr_count':6}],'recepies':[{'r_id':7001,'r_count':2}],");
				using (Boot(null, game))
				{
					CloseOfferAndBoosterPack();
					TapObject(SCGameObjectManager.Instance.GetGameObjectFromId(20005));
					StorageUIScene storage = Open<StorageUIScene>(SceneHandler.SceneType.StorageUIScene);
					StoreRefrigeratorScene shelves = storage.mStorageRefrigeratorScene.GetComponent<StoreRefrigeratorScene>();
					Click(shelves.m_UpgradeButton, 30);
					Click(Open<InstantDialog>(28002).mInstantButton, 30);
					Assert.Equal(6, SCUserDetailsManager.Instance.GetCashCount());
					Assert.Equal(40, SCGameStateManager.Instance.GetMaxRefrigeratorIngredientsCount());
					Assert.False(shelves.m_UpgradeButton.gameObject.activeSelf);

					Click(storage.mCloseControl, 30);
					TapObject(SCGameObjectManager.Instance.GetGameObjectFromId(20005));
					storage = Open<StorageUIScene>(SceneHandler.SceneType.StorageUIScene);
					shelves = storage.mStorageRefrigeratorScene.GetComponent<StoreRefrigeratorScene>();
					StoreListItem cheese = shelves.GetComponentsInChildren<StoreListItem>().Single(i => i.ItemId != 0);
					Assert.Equal(5351, cheese.ItemId);
					Assert.Equal("6", cheese.m_CountText.text);
					Click(shelves.m_EmptyButton, 30);
					Assert.Equal(3, shelves.m_ItemRemovePanel.m_CounterElement.GetCount());
					Click(shelves.m_ItemRemovePanel.m_RemoveButton, 30);
					Assert.Equal(3, SCGameStateManager.Instance.GetAvailableCount(5351));
					Assert.Equal("3", cheese.m_CountText.text);
					Click(storage.mStorageTabSteamTable.GetComponent<Button>(), 30);
					Assert.Equal("2", storage.mStorageSteamTableScene.GetComponentsInChildren<StoreListItem>().Single(i => i.ItemId == 7001).m_CountText.text);
				}
			});
		}

		// A full vegetable rack refuses the delivered bundle; the storage-full dialog, shown when the delivery dialog
		// closes, opens the rack's storage listing what it holds and its upgrade, which takes its price and raises the limit;
		// the empty fridge's tab says it is empty.
		[Fact]
		public void FullStorageRefusesMoreAndShowsWhatItHolds()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Game(500, 1, "", ",'ord_now_state':3,'ord_now_ordered_item':4003",
					"'ingredients':[{'ingr_id':4003,'ingr_count':20}],")))
				{
					TapObject(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10095).Single());
					OrderDeliveredScene delivered = Open<OrderDeliveredScene>(SceneHandler.SceneType.OrderDeliveredScene);
					Click(delivered.mOrderDeliveredCellArr[0].mBuyButton, 30);
					Assert.Equal(500, SCUserDetailsManager.Instance.GetCoinsCount());
					Click(delivered.mBackBGGO.GetComponent<Button>(), 60);
					StorageFullDialog full = Open<StorageFullDialog>(SceneHandler.SceneType.StorageFullDialog);
					Click(full.m_Tags.m_OkControl.GetComponent<Button>(), 30);
					StorageUIScene storage = Open<StorageUIScene>(SceneHandler.SceneType.StorageUIScene);
					Assert.Equal("20/20", storage.mCapacityValue.text);
					StoreListItem tomatoes = storage.mStorageWoodenRackScene.GetComponentsInChildren<StoreListItem>().Single(i => i.ItemId != 0);
					Assert.Equal(4003, tomatoes.ItemId);
					Assert.Equal("20", tomatoes.m_CountText.text);

					// The dialog's button was the rack's upgrade: the nails and planks the player lacks are bought for cash.
					InstantDialog upgrade = Open<InstantDialog>(28002);
					Assert.Equal("4", upgrade.mSpendItemCountText.text);
					Click(upgrade.mInstantButton, 30);
					Assert.Equal(6, SCUserDetailsManager.Instance.GetCashCount());
					Assert.Equal(40, SCGameStateManager.Instance.GetMaxWoodenCabinetIngredientsCount());
					Click(storage.mStorageTabRefrigerator.GetComponent<Button>(), 30);
					Assert.True(storage.mListEmptyText.gameObject.activeSelf);
				}
			});
		}

		// An appliance the player cannot afford goes on sale at a discount from its sale config, whose buy button stands
		// in place of the normal one, and is bought at the sale price.
		[Fact]
		public void ApplianceOnSaleCostsTheSalePrice()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Game(4500)))
				{
					PlayerLoop.Run(300);
					Assert.Equal(20, SCSalesManager.Instance.GetOfferPercentForApplianceWithId(1401));
					ApplianceScene store = OpenAppliances("GRAND OVEN");
					Assert.Equal("4,000", store.mOfferSaleUIOffValText.text);
					Assert.False(store.mBuyButton.activeSelf);
					Click(store.mOfferSaleUIBuy.GetComponent<Button>(), 60);
					Drag(SCGameObjectManager.Instance.GetCurrentSelectedGameObject(), 105, 141);
					Click(Hud().mRedesignControlOk, 30);
					Assert.Equal(500, SCUserDetailsManager.Instance.GetCoinsCount());
					Assert.False(SCSalesManager.Instance.HasAnyOffersForApplianceWithId(1401));
				}
			});
		}

		// The harmless mistake: an appliance that costs more coins than the player has opens the out-of-currency dialog from
		// its prefab, offering the missing coins for cash; with too little cash its instant button leads to the in-app store,
		// and nothing is bought.
		[Fact]
		public void TooFewCoinsOpenOutOfCurrency()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Game(500)))
				{
					PlayerLoop.Run(300);
					ApplianceScene store = OpenAppliances("GRAND OVEN");
					Click(store.mOfferSaleUIBuy.GetComponent<Button>(), 60);
					SCGameObject oven = SCGameObjectManager.Instance.GetCurrentSelectedGameObject();
					Drag(oven, 105, 141);
					Click(Hud().mRedesignControlOk, 30);

					OutOfCurrencyDialog dialog = Open<OutOfCurrencyDialog>(28001);
					Assert.Equal(3500u, dialog.GetCoinsRequired());
					Assert.Equal(dialog.GetCashRequired().ToString(), dialog.mSpendItemCountText.text);
					Assert.Equal(35u, dialog.GetCashRequired());
					Click(dialog.mInstantButton, 30);
					Assert.Equal(500, SCUserDetailsManager.Instance.GetCoinsCount());
					Assert.Equal(10, SCUserDetailsManager.Instance.GetCashCount());
					Assert.Same(oven, SCGameObjectManager.Instance.GetCurrentSelectedGameObject());
				}
			});
		}

		[Fact]
		public void ApplianceSaleOffersHalfTheUnaffordableAppliances()
		{
			NewGame(D("id", 1001L, "sub_type", 1L, "unlock_at_level", 0L, "threshold_limit", 1L, "value_coins", 5000L),
				D("id", 1002L, "sub_type", 1L, "unlock_at_level", 0L, "threshold_limit", 2L, "value_coins", 5000L),
				D("id", 1005L, "sub_type", 1L, "unlock_at_level", 1L, "value_coins", 5000L),
				D("id", 1006L, "sub_type", 1L, "unlock_at_level", 0L, "value_coins", 10L),
				D("id", 1007L, "sub_type", 1L, "unlock_at_level", 2L, "value_coins", 5000L));
			SCGameVariablesConfigManager.Instance().InitFromJSON(D("is_enabled_virtual_item_sale", true, "is_enabled_appl_virtual_item_sale", true,
				"appl_sale_freq", L(D("seg", 0L, "freq", 100L, "dura", 50L, "min_sal_per", 10L, "max_sal_per", 50L))));

			SCSalesManager.Instance.InitializeAllOffers();

			Dictionary<int, int> offers = SCUserDetailsManager.Instance.GetApplianceOfferInfoList();
			Assert.Equal(new Dictionary<int, int> { { 1001, 50 }, { 1002, 30 } }, offers);
			Assert.True(SCUserDetailsManager.Instance.GetApplianceOfferStartTime() > 0);
		}

		[Fact]
		public void ApplianceSaleWaitsForItsCooldownAfterTheLastOfferGoes()
		{
			NewGame(D("id", 1001L, "sub_type", 1L, "unlock_at_level", 1L, "value_coins", 5000L));
			SCGameVariablesConfigManager.Instance().InitFromJSON(D("is_enabled_virtual_item_sale", true, "is_enabled_appl_virtual_item_sale", true));
			SCSalesManager.Instance.InitializeAllOffers();
			Assert.True(SCSalesManager.Instance.HasAnyOffersForApplianceWithId(1001));

			SCSalesManager.Instance.RemoveApplianceOfferWithId(1001);
			Assert.Equal(0.0, SCUserDetailsManager.Instance.GetApplianceOfferStartTime());
			Assert.True(SCUserDetailsManager.Instance.GetApplianceFreqStartTime() > 0);
			SCSalesManager.Instance.InitializeAllOffers();
			Assert.False(SCSalesManager.Instance.HasAnyOffersForAppliances());

			SCSalesManager.Instance.ResetApplianceOfferFreq();
			SCSalesManager.Instance.InitializeAllOffers();
			Assert.Equal(5, SCSalesManager.Instance.GetOfferPercentForApplianceWithId(1001));
		}

		[Fact]
		public void StorageUpgradeRaisesTheCabinetLimitStepByStep()
		{
			NewGame(D("id", 2003L, "sub_type", 3L, "capacity_factor", 40L, "upgrade_info", D("req_collectibles", L(12001L, 12002L),
				"upgrade_stages", L(D("capacity", 60L, "collectibles", L(2L, 3L)), D("capacity", 80L, "collectibles", L(4L, 5L))))));
			SCStorageObject cabinet = (SCStorageObject)Place(new SCStorageObject(SCGameEntityTypes.eSCGameEntityTypeStorage, 2003, Element()));
			SCGameObjectManager manager = SCGameObjectManager.Instance;
			try
			{
				manager.UpdateStorageCapacityToGameState();
				Assert.Equal(40, SCGameStateManager.Instance.GetMaxWoodenCabinetIngredientsCount());
				Assert.Equal(60u, manager.GetNewStorageCapacity(cabinet.GetObjectID()));

				cabinet.SetStorageCapacity(manager.GetNewStorageCapacity(cabinet.GetObjectID()));
				manager.UpdateStorageCapacityToGameState();
				Assert.Equal(60, SCGameStateManager.Instance.GetMaxWoodenCabinetIngredientsCount());
				Assert.True(manager.CanUpgradeStorageCapacity(SCStorageSubTypes.eSCStorageTypeWoodenCabinet));

				cabinet.SetStorageCapacity(manager.GetNewStorageCapacity(cabinet.GetObjectID()));
				Assert.Equal(80u, manager.GetNewStorageCapacity(cabinet.GetObjectID()));
				Assert.False(manager.CanUpgradeStorageCapacity(cabinet.GetObjectID()));
			}
			finally
			{
				manager.UnregisterGameObject(cabinet);
			}
		}

		[Fact]
		public void HarvestedTreeBearsAndRegrowsOnItsHarvestTime()
		{
			NewGame(Tree(4201L, 4L));
			SCGameObject tree = Place(new SCGameObject(SCGameEntityTypes.eSCGameEntityTypeFarmItems, 4201, Element()));
			SCBackYardManager farm = SCBackYardManager.Instance;
			try
			{
				farm.StartObject(tree);
				Assert.Equal(600, farm.GetTime(tree));

				tree.SetObjectState(SCGameObjectStates.eSCGameObjectStateFive);
				farm.HarvestTheCropFromObject((int)tree.GetObjectID());

				Assert.Equal(SCGameObjectStates.eSCGameObjectStateThree, tree.GetObjectState());
				Assert.Equal(1, tree.GetProductCount());
				Assert.Equal(300, farm.GetTime(tree));
			}
			finally
			{
				SCGameObjectManager.Instance.UnregisterGameObject(tree);
			}
		}

		[Fact]
		public void FarmRulesFollowTheFarmSubTypes()
		{
			NewGame(Tree(4201L, 4L), Tree(4301L, 5L), D("id", 4001L, "sub_type", 1L, "level_limits", L(D("ln", 1L, "ll", 2L))),
				D("id", 4101L, "sub_type", 2L, "build_time", 60L, "harvest_time", 30L, "image_infos", L(D("image_name", "tomato_seed.png"), D("image_name", "tomato.png"))),
				D("id", 7001L, "sub_type", 1L, "build_time", 10L, "associated_items", L(D("id", 4201L, "count", 2L), D("id", 4101L, "count", 1L))));
			SCGameEntityManager entities = SCGameEntityManager.Instance;

			Assert.Equal(900, entities.GetGameEntity(4201).GetTotalGrowTime());
			Assert.Equal(900, entities.GetGameEntity(4301).GetTotalGrowTime());
			Assert.Equal(60, entities.GetGameEntity(4101).GetTotalGrowTime());
			Assert.Equal(10 + 2 * 900 + 60, entities.GetGameEntity(7001).GetTotalCookTime());
			Assert.Equal("apple.png", entities.GetGameEntity(4201).GetIngredientImageName());
			Assert.Equal("tomato.png", entities.GetGameEntity(4101).GetIngredientImageName());

			List<int> newlyPlaceable = new List<int>();
			SCGameStateManager.Instance.GetIncreasedFarmEntity(newlyPlaceable);
			Assert.Equal(new List<int> { 4001, 4201, 4301 }, newlyPlaceable);
		}

		[Fact]
		public void FarmHarvestSequenceCollectsOnlyWhenAllItsPlotsAreHarvested()
		{
			SCBackYardManager farm = SCBackYardManager.Instance;
			farm.DeleteInstance();
			farm.AddToHarvestList(31, 7);
			farm.AddToHarvestList(32, 7);

			farm.HarvestedTheCrop(31);
			Assert.False(farm.IsAllCropsHarvestedInSequance(31));
			Assert.True(farm.IsSelectedAsMultiple(31));

			farm.HarvestedTheCrop(32);
			Assert.True(farm.IsAllCropsHarvestedInSequance(31));

			farm.CollectedTheCrop(31);
			Assert.False(farm.IsSelectedAsMultiple(31));
			Assert.True(farm.IsAllCropsHarvestedInSequance(99));
		}

		[Fact]
		public void OrderNowBundlesSurviveASaveAndTopUpToThree()
		{
			NewGame(D("id", 4101L, "sub_type", 2L, "max_sale_price", 5L));
			SCUserDetailsManager.Instance.SetOrderedItem(4101);
			SCOrderNowManager booth = SCOrderNowManager.Instance;
			booth.LoadSavedOrderNowDetails(D("ordered_item_info", L(D("sel_id", "u1", "item_id", 4101L, "sale_cnt", 2L, "sale_price", 9L))));
			Assert.Equal(3, booth.GetOrderItemInfoList().Count);
			Assert.Equal(9, booth.GetOrderItemInfoList()[0].mSalePrice);

			Dictionary<string, object> saved = new Dictionary<string, object>();
			booth.SaveOrderNowDetailsToJSONWriter(saved, false, 0);
			booth.RemoveOrderItemInfo();
			booth.LoadSavedOrderNowDetails(saved);

			Assert.Equal(3, booth.GetOrderItemInfoList().Count);
			Assert.Equal("u1", booth.GetOrderItemInfoList()[0].mSellerId);
			Assert.Equal(2, booth.GetOrderItemInfoList()[0].mSaleCount);
		}

		[Fact]
		public void OrderNowCallCostFollowsLevelAndOverride()
		{
			SCUserDetailsManager.Instance.DeleteInstance();
			SCOrderNowConfigManager config = SCOrderNowConfigManager.Instance;
			config.InitFromJSON(D("order_now_cash_info", L(D("level_number", 1L, "cash", 5L), D("level_number", 10L, "cash", 8L))));
			Assert.Equal(5, config.GetOrderCashCountForCurrentLevel());

			config.LoadSegTarOverrideForOrderNow(D("order_now_cash_info", L(D("level_number", 1L, "cash", 3L))));
			Assert.Equal(3, config.GetOrderCashCountForCurrentLevel());

			config.InitFromJSON(D("order_now_cash_info", L(D("level_number", 2L, "cash", 8L))));
			Assert.Equal(0, config.GetOrderCashCountForCurrentLevel());
		}

		static void LoadFortuneHut()
		{
			NewGame(D("id", 7001L, "sub_type", 1L, "build_time", 30L, "unlock_at_level", 1L),
				D("id", 7002L, "sub_type", 1L, "build_time", 30L, "unlock_at_level", 1L),
				D("id", 15001L, "sub_type", 3L));
			SCProbabilityConfigManager.Instance.LoadFromJson(D("p_ds", L(
				D("id", 1L, "g_id", 901L, "p_infs", L(D("id", 10L, "p", 1.0))),
				D("id", 2L, "g_id", 902L, "p_infs", L(D("id", 2L, "p", 1.0))),
				D("id", 3L, "g_id", 903L, "p_infs", L(D("id", 1L, "p", 1.0))))));
			SCFortuneHutConfigManager.Instance.LoadFromJSON(D(
				"rwd_infs", L(D("id", 5L, "lvl", 1L, "ri_p_pd", 1L, "cs", L(100L), "ris", L(20L))),
				"rwd_itm_infs", L(D("id", 20L, "t", 2L, "e_ids", L(7001L, 7002L), "bsz_ps", L(D("c_id", 100L, "p_id", 3L)), "b_szs", L(D("b_t", 0L, "b_ids", L(50L))))),
				"b_sz_infs", L(D("id", 50L, "sz", 3L, "t", 1L)),
				"c_is", L(D("id", 100L, "e_id", 15001L, "amt", 10L, "m_amt", 20L, "amt_inc", 5L, "p", 2L, "r_c", 1L)),
				"ri_p_infs", L(D("id", 10L, "it_c_infs", L(D("c", 2L, "its", L(2L)))))));
			SCFortuneHutManager.Instance.CheckAndGenerateRewards(1);
		}

		[Fact]
		public void FortuneHutKeepsItsPrizesAndRaisesTheCostToTheCap()
		{
			LoadFortuneHut();
			List<SCRewardItemInfo> prizes = SCUserDetailsManager.Instance.GetFortuneHutRewardItemInfos();
			SCFortuneHutManager.Instance.CheckAndGenerateRewards(1);
			Assert.Same(prizes, SCUserDetailsManager.Instance.GetFortuneHutRewardItemInfos());

			SCCurrencyInfo cash = SCFortuneHutConfigManager.Instance.GetCurrencyInfoWithId(100);
			Assert.Equal(10, SCFortuneHutManager.Instance.GetCurrencyAmount(100));
			SCFortuneHutManager.Instance.SelectRandomRewardItems(cash);
			Assert.Equal(15, SCFortuneHutManager.Instance.GetCurrencyAmount(100));

			SCUserDetailsManager.Instance.SetFortuneHutRewardGenerationTime(1000);
			SCFortuneHutManager.Instance.CheckAndGenerateRewards(1);
			Assert.Same(prizes, SCUserDetailsManager.Instance.GetFortuneHutRewardItemInfos());

			SCFortuneHutManager.Instance.SelectRandomRewardItems(cash);
			SCFortuneHutManager.Instance.SelectRandomRewardItems(cash);
			Assert.Equal(2, SCUserDetailsManager.Instance.GetSelectedFortuneHutRewardItemInfos().Count);
			Assert.Equal(20, SCFortuneHutManager.Instance.GetCurrencyAmount(100));
		}
	}
}

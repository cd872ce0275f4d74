namespace StarChef
{
    using Neuron;
    using System;
    using System.Collections.Generic;

    public class SCFoodTruckManager
    {
        private static SCFoodTruckManager instance;
        private List<SCFoodTruckItemInfo> mTruckItemInfos;
        private List<SCFoodTruckItemInfo> mDefaultTruckItemInfos;
        private int mMaxDefaultItemDisplayCount;
        private bool mIsDataLoaded;
        private bool mIsCheckingItemStatus;
        private double mItemLastLoadTime;
        private Dictionary<int, SCFoodTruckUpdateTarget> mUpdateTagets;
        private int mCurrentFoodTruckType;
        private int mAllPendingItemsPriceCount;
        private bool mIsFreshItemLoaded;
        private bool mIsDataUpdated;
        private bool mIsSentToServer;
        private double mUpdateToken;
        private bool mIsLoadedDefaultItems;
        private bool mIsSpeedUpActivated;

        public SCFoodTruckManager()
        {
            this.mTruckItemInfos = new List<SCFoodTruckItemInfo>();
            this.mDefaultTruckItemInfos = new List<SCFoodTruckItemInfo>();
            this.mIsFreshItemLoaded = false;
            this.mIsLoadedDefaultItems = false;
            this.mIsDataLoaded = false;
            this.mUpdateTagets = new Dictionary<int, SCFoodTruckUpdateTarget>();
            this.mItemLastLoadTime = 0.0;
            // Vehicle 0x2767 is the starting truck. FoodTruckInReloadPosition alternates between
            // it and 0x2768.
            this.mCurrentFoodTruckType = 0x2767;
            this.mAllPendingItemsPriceCount = 0;
            this.mIsCheckingItemStatus = false;
            this.mMaxDefaultItemDisplayCount = 0;
            this.mIsSpeedUpActivated = false;
        }

        ~SCFoodTruckManager()
        {
            // Runs only when the garbage collector finalizes the object, so network callbacks stay
            // registered for as long as the instance is reachable.
            SCNetworkInterface.Instance().RemoveAllSectorsForTarget(this);
            this.mTruckItemInfos.Clear();
            this.mDefaultTruckItemInfos.Clear();
        }

        public bool IsCheckingStatus()
        {
            return this.mIsCheckingItemStatus;
        }

        public bool IsDataUpdated()
        {
            // Also reports true while a save is unconfirmed, so callers keep saving until
            // UpdatedToServer matches the token.
            return (this.mIsDataUpdated || this.mIsSentToServer);
        }

        public int GetAllPendingItemsPriceCount()
        {
            return this.mAllPendingItemsPriceCount;
        }

        public void BuyItemAtIndex(int inSeqNum)
        {
            // The index comes from a server reply and is checked against the current list before
            // use. A stale index past the end is ignored.
            if (inSeqNum < this.mTruckItemInfos.Count)
            {
                if (this.mUpdateTagets.ContainsKey(inSeqNum))
                {
                    SCFoodTruckUpdateTarget truckUpdateTarget = this.mUpdateTagets[inSeqNum];
                    if (truckUpdateTarget.mSelector != null)
                    {
                        truckUpdateTarget.mSelector((object) inSeqNum);
                    }
                    this.mUpdateTagets.Remove(inSeqNum);
                }
                else
                {
                    FoodTruckScene dialogScene = SceneHandler.Instance().GetDialogScene<FoodTruckScene>(0x3ac1);
                    // The collection popup is shown only in strict mode and only when the truck
                    // dialog is not open. It is placed at the vehicle's tile minus the entity
                    // size, or at the screen center if no vehicle exists.
                    if ((dialogScene == null) && SCGameVariablesConfigManager.Instance().IsStrictPurchaseFromFoodTruck())
                    {
                        SCFoodTruckItemInfo info = this.mTruckItemInfos[inSeqNum];
                        List<SCGameObject> gameObjectsOfEntityId = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint) this.mCurrentFoodTruckType);
                        CSize cSize = SCUserInterfaceManager.Instance().GetUIScreenSize();
                        CPoint point = CGeometry.CPointMake(((float) cSize.width) / 2f, ((float) cSize.height) / 2f);
                        if (gameObjectsOfEntityId.Count > 0)
                        {
                            SCVehicle gameObject = gameObjectsOfEntityId[0] as SCVehicle;
                            if (gameObject != null)
                            {
                                SCTileMapScene tileMapScene = SCGameObjectManager.Instance.GetTileMapScene();
                                SCTiledGameEntity gameEntityRef = (SCTiledGameEntity) gameObject.GetGameEntityRef();
                                CPoint tilePosition = gameObject.GetTilePosition();
                                tilePosition.x -= gameEntityRef.GetDimension().width;
                                tilePosition.y -= gameEntityRef.GetDimension().height;
                                CPoint point2 = tileMapScene.GetTileMapInfo().PositionForTileCoord(tilePosition);
                                point = tileMapScene.GetScreenPoint(point2);
                            }
                        }
                        SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint) info.mItermID);
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStorageCollectionUI(gameEntity, point, info.mSaleCount, null);
                    }
                }
            }
        }

        public void CheckStatusOfAllItems(Neuron.CSelectorWithParam inUISelector = null)
        {
            SCFoodTruckUpdateTarget target;
            target = new SCFoodTruckUpdateTarget();
            target.mSelector = inUISelector;
            // Adds the status callback only if none is pending. A second check while one is in
            // flight keeps the first callback.
            if (!this.mUpdateTagets.ContainsKey(this.mTruckItemInfos.Count))
            {
                this.mUpdateTagets.Add(this.mTruckItemInfos.Count, target);
            }
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            this.mIsCheckingItemStatus = true;
            List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
            for (int i = 0; i < this.mTruckItemInfos.Count; i++)
            {
                SCFoodTruckItemInfo info = this.mTruckItemInfos[i];
                Dictionary<string, object> dictionary2 = new Dictionary<string, object>();
                dictionary2.Add("m_id", info.mMongoId);
                // seq_num is the item's position in mTruckItemInfos. Replies use it to find the
                // item, so the list must not be reordered while a request is pending.
                dictionary2.Add("seq_num", i);
                dictionary2.Add("user_id", info.mSellerId);
                dictionary2.Add("entity_id", info.mItermID);
                dictionary2.Add("slot_id", info.mItermSlotId);
                list.Add(dictionary2);
            }
            dictionary.Add("items", list);
            SCNetworkInterface.Instance().PostRequest(dictionary, SC_MESSAGE_TYPE.SCM_FOODTRUCK_CHECK_STATUS, this, new SCNetworkInterface.NetworkActionHandler(this.FoodTruckRequestDidStart), new SCNetworkInterface.NetworkActionHandler(this.FoodTruckRequestDidComplete), new SCNetworkInterface.NetworkActionHandler(this.FoodTruckRequestDidFail), true);
        }

        public void CreateAFoodTruckInTerrain()
        {
            // A fetch is needed only on a first run, when no load time is saved or restored.
            // Otherwise the saved window is used.
            bool flag = true;
            double itemLastLoadTime = this.GetItemLastLoadTime();
            if (itemLastLoadTime > 0.0)
            {
                flag = false;
            }
            if (flag && !SCGameVariablesConfigManager.Instance().IsChefStoreDisabled())
            {
                this.FetchAllItemsFromServer();
            }
            // Both vehicles use the first path of traffic region 3. actualPathToTravel[0] assumes
            // the resolved path has at least one point.
            uint inRegionID = 3;
            int inDefaultIndex = 0;
            List<SCGameObject> gameObjectsOfEntityId = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(0x2767);
            if (gameObjectsOfEntityId.Count == 0)
            {
                this.mCurrentFoodTruckType = 0x2767;
                SCTrafficRegion trafficRegionDetails = SCTrafficDetailsConfigManager.Instance.GetTrafficRegionDetails(inRegionID);
                if ((trafficRegionDetails != null) && (trafficRegionDetails.mRegionPaths.Count > 0))
                {
                    List<CPoint> path = trafficRegionDetails.mRegionPaths[inDefaultIndex];
                    List<CPoint> actualPathToTravel = new List<CPoint>();
                    actualPathToTravel = SCTrafficManager.Instance.GetActualPathToTravel(path);
                    CPoint tileCoordinate = actualPathToTravel[0];
                    SCUtilityItem gameEntity = (SCUtilityItem) SCGameEntityManager.Instance.GetGameEntity(0x2767);
                    SCVehicle gameObject = SCGameObjectManager.Instance.GetNewTiledGameObject(tileCoordinate, gameEntity.GetEntityType(), gameEntity.GetEntityID(), 0, SCGameObjectStates.eSCGameObjectStateZero, false) as SCVehicle;
                    if (gameObject != null)
                    {
                        gameObject.SetTerrainGroupID(gameEntity.GetEntryRegion());
                        gameObject.SetIndexOfSubItem(inDefaultIndex);
                        gameObject.SetPath(actualPathToTravel);
                        // A vehicle with a saved load time is moved at a very high speed to follow
                        // its path, then set back to 250. This places it along its route instead
                        // of replaying the whole drive.
                        if (!flag)
                        {
                            gameObject.SetSpeed(0x48a8);
                            gameObject.SetFollowPathOn();
                            gameObject.SetSpeed(250);
                        }
                        else
                        {
                            gameObject.SetFollowPathOn();
                        }
                        gameObject.Release();
                    }
                }
            }
            // The second vehicle is created on the same path but hidden and not parked.
            // FoodTruckInReloadPosition shows it later when the two vehicles swap.
            gameObjectsOfEntityId = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(0x2768);
            if (gameObjectsOfEntityId.Count == 0)
            {
                SCTrafficRegion region2 = SCTrafficDetailsConfigManager.Instance.GetTrafficRegionDetails(inRegionID);
                if ((region2 != null) && (region2.mRegionPaths.Count > 0))
                {
                    List<CPoint> list3 = region2.mRegionPaths[inDefaultIndex];
                    List<CPoint> list4 = new List<CPoint>();
                    list4 = SCTrafficManager.Instance.GetActualPathToTravel(list3);
                    CPoint point2 = list4[0];
                    SCUtilityItem item2 = (SCUtilityItem) SCGameEntityManager.Instance.GetGameEntity(0x2768);
                    SCVehicle vehicle2 = SCGameObjectManager.Instance.GetNewTiledGameObject(point2, item2.GetEntityType(), item2.GetEntityID(), 0, SCGameObjectStates.eSCGameObjectStateZero, false) as SCVehicle;
                    if (vehicle2 != null)
                    {
                        CRenderElement renderElementRef = vehicle2.GetRenderElementRef();
                        vehicle2.HideObject();
                        vehicle2.SetTerrainGroupID(item2.GetEntryRegion());
                        vehicle2.SetIndexOfSubItem(inDefaultIndex);
                        vehicle2.SetPath(list4);
                        vehicle2.SetParkOff();
                        vehicle2.Release();
                    }
                }
            }
        }

        public void FetchAllItemsFromServer()
        {
            this.SetSpeedUpActivated(false);
            this.mIsFreshItemLoaded = false;
            double num = SCGameTimeManager.Instance().GetCurrentTime();
            int foodTruckDisplayTime = SCFoodTruckConfigManager.Instance.GetFoodTruckDisplayTime();
            // Backdates the load time by one full display period plus a small margin, so a saved
            // or restored time already counts as expired. Example: current time 1000 and display
            // time 300 give 699.9, and 300 - (1000 - 699.9) is negative when the truck next parks.
            this.mItemLastLoadTime = (num - foodTruckDisplayTime) - 0.10000000149011612;
            this.mTruckItemInfos.Clear();
            this.mIsCheckingItemStatus = true;
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            uint currentLevelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            dictionary.Add("level", (int) currentLevelNumber);
            List<int> requiredItemListToRequestForFoodTruck = new List<int>();
            requiredItemListToRequestForFoodTruck = SCOrderManager.Instance.GetRequiredItemListToRequestForFoodTruck();
            dictionary.Add("req_items", requiredItemListToRequestForFoodTruck);
            requiredItemListToRequestForFoodTruck = SCOrderManager.Instance.GetRequiredGardenItemListToRequestForFoodTruck();
            dictionary.Add("req_garden_items", requiredItemListToRequestForFoodTruck);
            // Both event kinds write the same "chf_chalng_itms" key. Dictionary.Add throws if both
            // events are active with items.
            if (SCDailyCalendarEventManager.Instance.IsShowingAnyDailyCalendarEvent())
            {
                requiredItemListToRequestForFoodTruck = SCDailyCalendarEventManager.Instance.GetChefChallengeRequiredItemsForFoodTruck();
                if ((requiredItemListToRequestForFoodTruck != null) && (requiredItemListToRequestForFoodTruck.Count > 0))
                {
                    dictionary.Add("chf_chalng_itms", requiredItemListToRequestForFoodTruck);
                }
            }
            if (SCRevChefChallengeEventManager.Instance().IsShowingAnyChefChallengeEvent())
            {
                requiredItemListToRequestForFoodTruck = SCRevChefChallengeEventManager.Instance().GetRevChefChallengeRequiredItemsForFoodTruck();
                if ((requiredItemListToRequestForFoodTruck != null) && (requiredItemListToRequestForFoodTruck.Count > 0))
                {
                    dictionary.Add("chf_chalng_itms", requiredItemListToRequestForFoodTruck);
                }
            }
            requiredItemListToRequestForFoodTruck = SCGameObjectManager.Instance.GetWineCounterRequiredItems();
            if ((requiredItemListToRequestForFoodTruck != null) && (requiredItemListToRequestForFoodTruck.Count > 0))
            {
                dictionary.Add("win_cntr_itms", requiredItemListToRequestForFoodTruck);
            }
            if (SCCommunityEventManager.Instance().IsParticipatingInCommunityEvent())
            {
                KeyValuePair<uint, int> communityEventRecipeID = SCCommunityEventManager.Instance().GetCommunityEventRecipeID();
                dictionary.Add("comm_evnt_itms", (int) communityEventRecipeID.Key);
            }
            Dictionary<uint, int> poolPartyRecipeList = SCPoolPartyManager.Instance.GetPoolPartyRecipeList();
            if (poolPartyRecipeList.Count > 0)
            {
                requiredItemListToRequestForFoodTruck = new List<int>();
                foreach (KeyValuePair<uint, int> pair2 in poolPartyRecipeList)
                {
                    requiredItemListToRequestForFoodTruck.Add((int) pair2.Key);
                }
                dictionary.Add("pol_prty_itms", requiredItemListToRequestForFoodTruck);
            }
            Dictionary<uint, int> recipeListForOrderes = SCCateringOrderManager.Instance.GetRecipeListForOrderes();
            if (recipeListForOrderes.Count > 0)
            {
                requiredItemListToRequestForFoodTruck = new List<int>();
                foreach (KeyValuePair<uint, int> pair3 in recipeListForOrderes)
                {
                    requiredItemListToRequestForFoodTruck.Add((int) pair3.Key);
                }
                dictionary.Add("cat_truk_itms", requiredItemListToRequestForFoodTruck);
            }
            // Default goods are requested only until the first set is loaded. After that the
            // cached defaults are reused.
            if (this.mDefaultTruckItemInfos.Count == 0)
            {
                dictionary.Add("needs_default_items", true);
            }
            if (SCWorkshopManager.Instance().GetBonusPerForEntityWithId(0x2767) > 0)
            {
                dictionary.Add("extr_slt_cnt", SCWorkshopManager.Instance().GetBonusPerForEntityWithId(0x2767));
            }
            SCNetworkInterface.Instance().PostRequest(dictionary, SC_MESSAGE_TYPE.SCM_FOODTRUCK_GET_ITEMS, this, new SCNetworkInterface.NetworkActionHandler(this.FoodTruckRequestDidStart), new SCNetworkInterface.NetworkActionHandler(this.FoodTruckRequestDidComplete), new SCNetworkInterface.NetworkActionHandler(this.FoodTruckRequestDidFail), true);
        }

        public SCFoodTruckItemInfo GetFoodTruckInfo(int inIndex)
        {
            SCFoodTruckItemInfo info = null;
            if ((inIndex >= 0) && (inIndex < this.mTruckItemInfos.Count))
            {
                info = this.mTruckItemInfos[inIndex];
            }
            return info;
        }

        public int GetFoodTruckItemCount()
        {
            return this.mTruckItemInfos.Count;
        }

        public int GetCurrentFoodTruckType()
        {
            return this.mCurrentFoodTruckType;
        }

        public double GetItemLastLoadTime()
        {
            return this.mItemLastLoadTime;
        }

        public void LoadFoodTruckDefaultItemsFrom(string inItems, int inMaxItemDisplayCount)
        {
            // Loads the fallback goods from a serialized string. A null parse leaves the old
            // defaults and the display cap unchanged. A missing or mistyped "items" entry keeps
            // the old defaults but still updates the cap.
            Dictionary<string, object> inData = (Dictionary<string, object>) SCUtilities.Deserialize(inItems);
            if (inData != null)
            {
                List<object> objArray = inData["items"] as List<object>;
                if (objArray != null)
                {
                    this.mDefaultTruckItemInfos.Clear();
                    for (int i = 0; i < objArray.Count; i++)
                    {
                        Dictionary<string, object> dictionary2 = objArray[i] as Dictionary<string, object>;
                        SCFoodTruckItemInfo item = new SCFoodTruckItemInfo();
                        if (dictionary2.ContainsKey("slot_id"))
                        {
                            item.mItermSlotId = Convert.ToInt32(dictionary2["slot_id"]);
                        }
                        if (dictionary2.ContainsKey("m_id"))
                        {
                            item.mMongoId = dictionary2["m_id"] as string;
                        }
                        if (dictionary2.ContainsKey("entity_id"))
                        {
                            item.mItermID = Convert.ToInt32(dictionary2["entity_id"]);
                        }
                        if (dictionary2.ContainsKey("sale_count"))
                        {
                            item.mSaleCount = Convert.ToInt32(dictionary2["sale_count"]);
                        }
                        if (dictionary2.ContainsKey("sale_price"))
                        {
                            item.mSalePrice = Convert.ToInt32(dictionary2["sale_price"]);
                        }
                        if (dictionary2.ContainsKey("sale_time"))
                        {
                            item.mSaleTime = Convert.ToInt32(dictionary2["sale_time"]);
                        }
                        if (dictionary2.ContainsKey("user_id"))
                        {
                            item.mSellerId = dictionary2["user_id"] as string;
                        }
                        if (dictionary2.ContainsKey("sale_status"))
                        {
                            item.mItemStatus = (SCFoodTruckItemStatus) Convert.ToInt32(dictionary2["sale_status"]);
                        }
                        string str = string.Empty;
                        if (dictionary2.ContainsKey("seller_name_e"))
                        {
                            str = dictionary2["seller_name_e"] as string;
                        }
                        // Prefers the encoded seller name. The plain name is used only when the
                        // encoded one is absent or empty.
                        if (str.Length > 0)
                        {
                            item.mSellerName = SCUtilities.Base64Decode(SCUtilities.GetURLDecode(str));
                        }
                        else if (dictionary2.ContainsKey("seller_name"))
                        {
                            item.mSellerName = dictionary2["seller_name"] as string;
                        }
                        if (dictionary2.ContainsKey("fb_id"))
                        {
                            item.mSellerFBId = dictionary2["fb_id"] as string;
                        }
                        item.mPurchasedUserName = string.Empty;
                        item.mPurchasedUserId = string.Empty;
                        item.mCreditedCoins = 0;
                        item.mIsSentToServer = false;
                        this.mDefaultTruckItemInfos.Add(item);
                    }
                }
                this.mMaxDefaultItemDisplayCount = inMaxItemDisplayCount;
            }
        }

        public void UpdatedToServer(double inToken)
        {
            // Clears the in-flight save flag only when the confirmed token matches the last save.
            // Both values are truncated to int before comparing, so tokens that differ only in
            // their fraction count as equal.
            if (this.mIsSentToServer && (((int) inToken) == ((int) this.mUpdateToken)))
            {
                this.mIsSentToServer = false;
            }
        }

        public void LoadSavedFoodTruckInfo(object inJsonValue)
        {
            // Saved state is read once. Later calls do nothing, even with new data.
            if (!this.mIsDataLoaded)
            {
                if (inJsonValue != null)
                {
                    // The outer object must be a dictionary with a "food_truck_details" key. A
                    // present but non-dictionary value leaves the load time unchanged.
                    Dictionary<string, object> dictionary = (inJsonValue as Dictionary<string, object>)["food_truck_details"] as Dictionary<string, object>;
                    if (dictionary != null)
                    {
                        this.mItemLastLoadTime = Convert.ToDouble(dictionary["last_load_time"]);
                    }
                }
                this.mIsDataLoaded = true;
            }
        }

        public void RefreshFoodTruckOnUpgrade()
        {
            // After an upgrade, a moving truck gets a new list. Any truck is then parked for 1
            // second so it leaves and comes back with the upgraded state.
            List<SCGameObject> gameObjectsOfEntityId = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint) Instance.GetCurrentFoodTruckType());
            if (gameObjectsOfEntityId.Count > 0)
            {
                SCVehicle gameObject = (SCVehicle) gameObjectsOfEntityId[0];
                if (gameObject != null)
                {
                    if (gameObject.IsFollowPathOn())
                    {
                        Instance.FetchAllItemsFromServer();
                    }
                    gameObject.SetParkOn();
                    gameObject.SetParkDuration(1);
                }
            }
        }

        public void RemoveAllUpdateSelectors()
        {
            this.mUpdateTagets.Clear();
        }

        public void RequestForPurchaseOfItem(int inItemIndex, int inCoinsCredited, CSelectorWithParam inUISelector = null)
        {
            // Only one request per index can be pending. A second tap while a callback is
            // registered for that index does nothing, as does an index past the list.
            if (!this.mUpdateTagets.ContainsKey(inItemIndex) && (inItemIndex < this.mTruckItemInfos.Count))
            {
                SCFoodTruckUpdateTarget target;
                target = new SCFoodTruckUpdateTarget();
                target.mSelector = inUISelector;
                this.mUpdateTagets.Add(inItemIndex, target);
                string restaurantNameOfUser = SCUserDetailsManager.Instance.GetRestaurantNameOfUser();
                // The restaurant name is Base64-encoded and then URL-encoded. The receiver
                // reverses this in the opposite order, URL-decode then Base64-decode, as shown for
                // the seller names.
                string urlEncode = SCUtilities.GetURLEncode(SCUtilities.Base64Encode(restaurantNameOfUser));
                SCUserFaceBookInfo faceBookInfoOfUser = SCUserDetailsManager.Instance.GetFaceBookInfoOfUser();
                SCFoodTruckItemInfo item = this.mTruckItemInfos[inItemIndex];
                Dictionary<string, object> dictionary = new Dictionary<string, object>();
                dictionary.Add("m_id", item.mMongoId);
                dictionary.Add("seq_num", inItemIndex);
                dictionary.Add("user_id", item.mSellerId);
                dictionary.Add("entity_id", item.mItermID);
                dictionary.Add("slot_id", item.mItermSlotId);
                dictionary.Add("fb_id", faceBookInfoOfUser.mFaceBookID);
                dictionary.Add("rest_name_e", urlEncode);
                dictionary.Add("fb_name", faceBookInfoOfUser.mFaceBookName);
                // Strict mode only reserves the price and credited coins until the server
                // confirms. The other mode completes the purchase locally right away and sends the
                // request after.
                if (SCGameVariablesConfigManager.Instance().IsStrictPurchaseFromFoodTruck())
                {
                    this.mAllPendingItemsPriceCount += item.mSalePrice;
                    item.mCreditedCoins = inCoinsCredited;
                }
                else
                {
                    item.mItemStatus = SCFoodTruckItemStatus.eSCFoodTruckItemStatePurchased;
                    SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint) item.mItermID);
                    SCGameEntityTypes gameEntityType = SCGameEntity.GetGameEntityType((uint) item.mItermID);
                    if (gameEntityType == SCGameEntityTypes.eSCGameEntityTypeRecipe)
                    {
                        SCGameStateManager.Instance.AddCookedRecipe((uint) item.mItermID, item.mSaleCount);
                        SCUserInterfaceManager.Instance().GetGameScene().UpdateOrderWheelOnTerrain();
                    }
                    else if (gameEntityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
                    {
                        SCGameStateManager.Instance.AddAvailableIngredient((uint) item.mItermID, item.mSaleCount);
                    }
                    SCUserInterfaceManager.Instance().GetGameScene().UpdateStorages();
                    SCUserDetailsManager.Instance.UpdateChefStorePurchaseInfo(item);
                    SCUserDetailsManager.Instance.SpendCoins(item.mSalePrice);
                    item.mCreditedCoins = 0;
                    SCEventManager.Instance.SendCoinSinksByLevelEvent(8, item.mSalePrice);
                    this.SendItemBoughtEvent(gameEntity, item);
                    // The UI callback runs right away, but its entry stays in mUpdateTagets until
                    // the server reply calls BuyItemAtIndex. Until then the same index cannot be
                    // requested again.
                    if (target.mSelector != null)
                    {
                        target.mSelector((object) inItemIndex);
                    }
                }
                // Marks the item as in flight. Failure and error replies clear this flag on every
                // item.
                item.mIsSentToServer = true;
                SCNetworkInterface.Instance().PostRequest(dictionary, SC_MESSAGE_TYPE.SCM_FOODTRUCK_BUY_ITEM, this, new SCNetworkInterface.NetworkActionHandler(this.FoodTruckRequestDidStart), new SCNetworkInterface.NetworkActionHandler(this.FoodTruckRequestDidComplete), new SCNetworkInterface.NetworkActionHandler(this.FoodTruckRequestDidFail), true);
            }
        }

        public void SaveFoodTruckInfo(Dictionary<string, object> inWriter, bool inOnlyUpdated, double inToken)
        {
            Dictionary<string, double> dictionary = new Dictionary<string, double>();
            // Writes when something changed, when an earlier save is still unconfirmed, or when a
            // full save is requested. Each write stores the token that UpdatedToServer must match.
            if ((this.mIsDataUpdated || this.mIsSentToServer) || !inOnlyUpdated)
            {
                dictionary.Add("last_load_time", this.mItemLastLoadTime);
                inWriter.Add("food_truck_details", dictionary);
                this.mIsDataUpdated = false;
                this.mIsSentToServer = true;
                this.mUpdateToken = inToken;
            }
        }

        private void SendItemBoughtEvent(SCGameEntity inEntity, SCFoodTruckItemInfo inItemInfo)
        {
            bool flag = false;
            if (SCGameVariablesConfigManager.Instance().GetShouldShowFoodTruckDiscountPercent_New() > 0)
            {
                int num = inEntity.GetMaximumSalePrice();
                int num2 = num * inItemInfo.mSaleCount;
                // Discount percent, rounded up, of the sale price against the full price. Example:
                // maximum price 10 per unit, 5 units, sale price 35 gives 50 - 35 = 15 of 50, so
                // 30 percent. A total of 0 would divide by zero in float.
                int num3 = (int) Math.Ceiling((double) (((num2 - inItemInfo.mSalePrice) * 100f) / ((float) num2)));
                int foodTruckMinimumDiscountPercent = SCGameVariablesConfigManager.Instance().GetFoodTruckMinimumDiscountPercent();
                // Purchases at or above the configured minimum discount send the discount event.
                // All others send the plain bought event.
                if (num3 >= foodTruckMinimumDiscountPercent)
                {
                    flag = true;
                }
            }
            SCGameEntityTypes entityType = inEntity.GetEntityType();
            if (flag)
            {
                SCEventManager.Instance.SendChefsStore_FoodTruckItemBoughtAtDiscountEvent(inEntity.GetEntityName(), inItemInfo.mSaleCount, inItemInfo.mSalePrice, (int) entityType);
            }
            else
            {
                SCEventManager.Instance.SendChefsStore_FoodTruckItemBoughtEvent(inEntity.GetEntityName(), inItemInfo.mSaleCount, inItemInfo.mSalePrice, (int) entityType);
            }
        }

        public void FoodTruckRequestDidStart(object inObject)
        {
        }

        public void FoodTruckRequestDidComplete(object inObject)
        {
            // Routes a reply by message_type and then by status. Replies missing either key, or
            // with any other status, are ignored.
            Dictionary<string, object> dictionary = inObject as Dictionary<string, object>;
            if (dictionary.ContainsKey("message_type"))
            {
                int num = Convert.ToInt32(dictionary["message_type"]);
                if (dictionary.ContainsKey("message_data"))
                {
                    Dictionary<string, object> dictionary2 = dictionary["message_data"] as Dictionary<string, object>;
                    if (dictionary2.ContainsKey("status"))
                    {
                        switch (Convert.ToInt32(dictionary2["status"]))
                        {
                            case 0x12d:
                                switch (num)
                                {
                                    case 0xed:
                                    {
                                        int num2 = Convert.ToInt32(dictionary2["seq_num"]);
                                        // In strict mode the goods, coin spend and analytics are
                                        // applied only here, after the server replies. In the
                                        // other mode RequestForPurchaseOfItem applied them before
                                        // sending.
                                        if (SCGameVariablesConfigManager.Instance().IsStrictPurchaseFromFoodTruck())
                                        {
                                            SCFoodTruckItemInfo info = this.mTruckItemInfos[num2];
                                            info.mItemStatus = SCFoodTruckItemStatus.eSCFoodTruckItemStatePurchased;
                                            // Removes this item's price from the pending total
                                            // added at request time. The total is clamped at 0 so
                                            // it cannot go negative.
                                            this.mAllPendingItemsPriceCount -= info.mSalePrice;
                                            if (this.mAllPendingItemsPriceCount < 0)
                                            {
                                                this.mAllPendingItemsPriceCount = 0;
                                            }
                                            info.mIsSentToServer = false;
                                            SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint) info.mItermID);
                                            SCGameEntityTypes gameEntityType = SCGameEntity.GetGameEntityType((uint) info.mItermID);
                                            if (gameEntityType == SCGameEntityTypes.eSCGameEntityTypeRecipe)
                                            {
                                                SCGameStateManager.Instance.AddCookedRecipe((uint) info.mItermID, info.mSaleCount);
                                                SCUserInterfaceManager.Instance().GetGameScene().UpdateOrderWheelOnTerrain();
                                            }
                                            else if (gameEntityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
                                            {
                                                SCGameStateManager.Instance.AddAvailableIngredient((uint) info.mItermID, info.mSaleCount);
                                            }
                                            SCUserInterfaceManager.Instance().GetGameScene().UpdateStorages();
                                            SCUserDetailsManager.Instance.UpdateChefStorePurchaseInfo(info);
                                            SCUserDetailsManager.Instance.SpendCoins(info.mSalePrice);
                                            info.mCreditedCoins = 0;
                                            SCEventManager.Instance.SendCoinSinksByLevelEvent(8, info.mSalePrice);
                                            this.SendItemBoughtEvent(gameEntity, info);
                                        }
                                        // BuyItemAtIndex runs in both modes. It calls and removes
                                        // the UI callback registered for this index, or, in strict
                                        // mode with no dialog open, shows the collection popup.
                                        this.BuyItemAtIndex(num2);
                                        break;
                                    }
                                    case 0xee:
                                    {
                                        this.mIsCheckingItemStatus = false;
                                        List<object> list = dictionary2["items"] as List<object>;
                                        if (list == null)
                                        {
                                            break;
                                        }
                                        for (int i = 0; i < list.Count; i++)
                                        {
                                            Dictionary<string, object> dictionary3 = list[i] as Dictionary<string, object>;
                                            int num4 = Convert.ToInt32(dictionary3["seq_num"]);
                                            if (num4 < this.mTruckItemInfos.Count)
                                            {
                                                SCFoodTruckItemInfo info2 = this.mTruckItemInfos[num4];
                                                // Items already bought locally keep their purchased
                                                // state. Any other item takes the server status, and
                                                // "empty" or "purchased" from the server are shown
                                                // as sold, meaning gone to someone else.
                                                if (info2.mItemStatus != SCFoodTruckItemStatus.eSCFoodTruckItemStatePurchased)
                                                {
                                                    info2.mItemStatus = (SCFoodTruckItemStatus) Convert.ToInt32(dictionary3["sale_status"]);
                                                    if ((info2.mItemStatus == SCFoodTruckItemStatus.eSCFoodTruckItemStateEmpty) || (info2.mItemStatus == SCFoodTruckItemStatus.eSCFoodTruckItemStatePurchased))
                                                    {
                                                        info2.mItemStatus = SCFoodTruckItemStatus.eSCFoodTruckItemStateSold;
                                                    }
                                                }
                                            }
                                        }
                                        // The status check registers its callback under the key
                                        // mTruckItemInfos.Count, one past the last item index, so
                                        // it cannot clash with per-item purchase callbacks. This
                                        // only works if the list size has not changed since the
                                        // check was sent.
                                        if (this.mUpdateTagets.ContainsKey(this.mTruckItemInfos.Count))
                                        {
                                            SCFoodTruckUpdateTarget target = this.mUpdateTagets[this.mTruckItemInfos.Count];
                                            if (target.mSelector != null)
                                            {
                                                target.mSelector((object) 0);
                                            }
                                            this.mUpdateTagets.Remove(this.mTruckItemInfos.Count);
                                        }
                                        else
                                        {
                                            // With no registered callback, an open and visible
                                            // dialog is refreshed directly instead.
                                            FoodTruckScene scene2 = SceneHandler.Instance().GetDialogScene<FoodTruckScene>(0x3ac1);
                                            if ((scene2 != null) && scene2.gameObject.IsVisible())
                                            {
                                                scene2.UpdateItemAllItems(null);
                                            }
                                        }
                                        break;
                                    }
                                    case 0xec:
                                    {
                                        this.mIsCheckingItemStatus = false;
                                        bool flag = false;
                                        bool flag2 = false;
                                        List<SCGameObject> gameObjectsOfEntityId = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint) this.mCurrentFoodTruckType);
                                        if (gameObjectsOfEntityId.Count > 0)
                                        {
                                            SCVehicle gameObject = gameObjectsOfEntityId[0] as SCVehicle;
                                            if (gameObject != null)
                                            {
                                                FoodTruckScene scene3 = SceneHandler.Instance().GetDialogScene<FoodTruckScene>(0x3ac1);
                                                flag2 = (scene3 != null) && scene3.gameObject.IsVisible();
                                                flag = gameObject.IsParkOn();
                                            }
                                        }
                                        // If the truck is parked and the dialog is visible, the
                                        // new list is dropped so the goods the player is looking
                                        // at do not change. mIsFreshItemLoaded is still set, which
                                        // keeps the failure and error paths from sending the truck
                                        // away.
                                        if (flag && flag2)
                                        {
                                            this.mIsFreshItemLoaded = true;
                                            this.mIsCheckingItemStatus = false;
                                        }
                                        else
                                        {
                                            List<object> list2 = dictionary2["items"] as List<object>;
                                            if (list2 != null)
                                            {
                                                // A fresh list replaces the old one completely.
                                                // Defaults copied in earlier are dropped and their
                                                // flag is cleared.
                                                this.mTruckItemInfos.Clear();
                                                this.mIsLoadedDefaultItems = false;
                                                for (int j = 0; j < list2.Count; j++)
                                                {
                                                    Dictionary<string, object> dictionary4 = list2[j] as Dictionary<string, object>;
                                                    SCFoodTruckItemInfo item = new SCFoodTruckItemInfo();
                                                    if (dictionary4["m_id"] != null)
                                                    {
                                                        item.mMongoId = dictionary4["m_id"] as string;
                                                    }
                                                    if (dictionary4["slot_id"] != null)
                                                    {
                                                        item.mItermSlotId = Convert.ToInt32(dictionary4["slot_id"]);
                                                    }
                                                    if (dictionary4["entity_id"] != null)
                                                    {
                                                        item.mItermID = Convert.ToInt32(dictionary4["entity_id"]);
                                                    }
                                                    if (dictionary4["sale_count"] != null)
                                                    {
                                                        item.mSaleCount = Convert.ToInt32(dictionary4["sale_count"]);
                                                    }
                                                    if (dictionary4["sale_price"] != null)
                                                    {
                                                        item.mSalePrice = Convert.ToInt32(dictionary4["sale_price"]);
                                                    }
                                                    if (dictionary4["sale_time"] != null)
                                                    {
                                                        item.mSaleTime = Convert.ToInt32(dictionary4["sale_time"]);
                                                    }
                                                    if (dictionary4["user_id"] != null)
                                                    {
                                                        item.mSellerId = dictionary4["user_id"] as string;
                                                    }
                                                    string str2 = string.Empty;
                                                    if (dictionary4["seller_name_e"] != null)
                                                    {
                                                        str2 = dictionary4["seller_name_e"] as string;
                                                    }
                                                    if (str2.Length > 0)
                                                    {
                                                        // A seller name that fails to decode is skipped and
                                                        // leaves mSellerName unset. This keeps one bad entry
                                                        // from stopping the rest of the list.
                                                        try
                                                        {
                                                            item.mSellerName = SCUtilities.Base64Decode(SCUtilities.GetURLDecode(str2));
                                                        }
                                                        catch (Exception)
                                                        {
                                                        }
                                                    }
                                                    else if (dictionary4.ContainsKey("seller_name") && (dictionary4["seller_name"] != null))
                                                    {
                                                        item.mSellerName = dictionary4["seller_name"] as string;
                                                    }
                                                    if (dictionary4["fb_id"] != null)
                                                    {
                                                        item.mSellerFBId = dictionary4["fb_id"] as string;
                                                    }
                                                    if (dictionary4["sale_status"] != null)
                                                    {
                                                        item.mItemStatus = (SCFoodTruckItemStatus) Convert.ToInt32(dictionary4["sale_status"]);
                                                    }
                                                    item.mPurchasedUserName = string.Empty;
                                                    item.mPurchasedUserId = string.Empty;
                                                    item.mCreditedCoins = 0;
                                                    item.mIsSentToServer = false;
                                                    this.mTruckItemInfos.Add(item);
                                                }
                                                // An empty server list does not count as fresh. The
                                                // next arrival in the shop position then falls back
                                                // to default goods.
                                                this.mIsFreshItemLoaded = list2.Count > 0;
                                                // The truck is parked for 1 second from now, so it
                                                // leaves soon and comes back with the new goods.
                                                this.LeaveCurrentFoodTruckToShoping();
                                            }
                                            // Default goods may come with any item response. They
                                            // are re-serialized under "items" so the same loader
                                            // used for saved data can parse them. The display cap
                                            // stays the same unless the server sends a new count.
                                            if (dictionary2.ContainsKey("foodtruck_items"))
                                            {
                                                Dictionary<string, object> dictionary5 = new Dictionary<string, object>();
                                                dictionary5.Add("items", dictionary2["foodtruck_items"]);
                                                string inItems = SCUtilities.Serialize(dictionary5);
                                                int inMaxItemDisplayCount = this.mMaxDefaultItemDisplayCount;
                                                if (dictionary2.ContainsKey("foodtruck_items_count"))
                                                {
                                                    inMaxItemDisplayCount = Convert.ToInt32(dictionary2["foodtruck_items_count"]);
                                                }
                                                this.LoadFoodTruckDefaultItemsFrom(inItems, inMaxItemDisplayCount);
                                            }
                                        }
                                        break;
                                    }
                                    default:
                                        break;
                                }
                                break;

                            case 0x12e:
                                switch (num)
                                {
                                    case 0xed:
                                    {
                                        int inSeqNum = 0;
                                        if (dictionary2.ContainsKey("seq_num"))
                                        {
                                            inSeqNum = Convert.ToInt32(dictionary2["seq_num"]);
                                        }
                                        // In non-strict mode goods and coins were already applied
                                        // before the request. Here the registered callback is only
                                        // called and removed.
                                        if (!SCGameVariablesConfigManager.Instance().IsStrictPurchaseFromFoodTruck())
                                        {
                                            this.BuyItemAtIndex(inSeqNum);
                                            break;
                                        }
                                        if (inSeqNum < this.mTruckItemInfos.Count)
                                        {
                                            SCFoodTruckItemInfo info3 = this.mTruckItemInfos[inSeqNum];
                                            SCFoodTruckItemStatus eSCFoodTruckItemStateEmpty = SCFoodTruckItemStatus.eSCFoodTruckItemStateEmpty;
                                            // The purchase was not completed, so its price leaves
                                            // the pending total, clamped at 0.
                                            this.mAllPendingItemsPriceCount -= info3.mSalePrice;
                                            if (this.mAllPendingItemsPriceCount < 0)
                                            {
                                                this.mAllPendingItemsPriceCount = 0;
                                            }
                                            info3.mIsSentToServer = false;
                                            // Coins credited to this purchase are refunded as
                                            // their cash equivalent and then taken back as coins,
                                            // which reverses the credit. mCreditedCoins is cleared
                                            // so this cannot happen twice.
                                            if (info3.mCreditedCoins > 0)
                                            {
                                                int inEquivalentCash = (int) SCGameVariablesConfigManager.Instance().GetEquivalentCashForCoins((uint) info3.mCreditedCoins);
                                                SCUserDetailsManager.Instance.AddToCashCount(inEquivalentCash, true, false);
                                                SCUserDetailsManager.Instance.SpendCoins(info3.mCreditedCoins);
                                                info3.mCreditedCoins = 0;
                                            }
                                            if (dictionary2.ContainsKey("sale_status"))
                                            {
                                                eSCFoodTruckItemStateEmpty = (SCFoodTruckItemStatus) Convert.ToInt32(dictionary2["sale_status"]);
                                            }
                                            // Without a sale_status in the reply, the item is
                                            // marked empty. A "purchased" reply means another
                                            // player bought it, so it is shown as sold along with
                                            // the buyer's id and name.
                                            if (eSCFoodTruckItemStateEmpty == SCFoodTruckItemStatus.eSCFoodTruckItemStateEmpty)
                                            {
                                                info3.mItemStatus = SCFoodTruckItemStatus.eSCFoodTruckItemStateEmpty;
                                            }
                                            else if (eSCFoodTruckItemStateEmpty == SCFoodTruckItemStatus.eSCFoodTruckItemStatePurchased)
                                            {
                                                info3.mItemStatus = SCFoodTruckItemStatus.eSCFoodTruckItemStateSold;
                                                if (dictionary2["sold_to_user_id"] != null)
                                                {
                                                    info3.mPurchasedUserId = dictionary2["sold_to_user_id"] as string;
                                                }
                                                if (dictionary2["name"] != null)
                                                {
                                                    info3.mPurchasedUserName = dictionary2["name"] as string;
                                                }
                                                string str3 = string.Empty;
                                                if (dictionary2["name_e"] != null)
                                                {
                                                    str3 = dictionary2["name_e"] as string;
                                                }
                                                // An encoded buyer name takes priority over the
                                                // plain "name" set just above it.
                                                if (str3.Length > 0)
                                                {
                                                    info3.mPurchasedUserName = SCUtilities.Base64Decode(SCUtilities.GetURLDecode(str3));
                                                }
                                                else if (dictionary2["name"] != null)
                                                {
                                                    info3.mPurchasedUserName = dictionary2["name"] as string;
                                                }
                                            }
                                            if (this.mUpdateTagets[inSeqNum].mSelector != null)
                                            {
                                                SCFoodTruckUpdateTarget target3 = this.mUpdateTagets[inSeqNum];
                                                if (target3.mSelector != null)
                                                {
                                                    target3.mSelector((object) inSeqNum);
                                                }
                                                this.mUpdateTagets.Remove(inSeqNum);
                                            }
                                        }
                                        break;
                                    }
                                    case 0xec:
                                        // If no fresh goods were loaded, the truck is sent away as
                                        // on a failed request, so it does not stay parked with
                                        // stale or empty goods.
                                        if (!this.mIsFreshItemLoaded)
                                        {
                                            this.LeaveCurrentFoodTruckToShoping();
                                        }
                                        for (int index = 0; index < this.mTruckItemInfos.Count; index++)
                                        {
                                            SCFoodTruckItemInfo info4 = this.mTruckItemInfos[index];
                                            info4.mIsSentToServer = false;
                                        }
                                        break;

                                    case 0xee:
                                        this.mIsCheckingItemStatus = false;
                                        for (int k = 0; k < this.mTruckItemInfos.Count; k++)
                                        {
                                            SCFoodTruckItemInfo info5 = this.mTruckItemInfos[k];
                                            info5.mIsSentToServer = false;
                                        }
                                        break;
                                }
                                break;
                        }
                    }
                }
            }
        }

        public void FoodTruckRequestDidFail(object inObject)
        {
            // If fresh goods never arrived, the truck still leaves after a 1 second park instead
            // of staying indefinitely. Every pending send flag is cleared so items are no longer
            // treated as in flight.
            if (!this.mIsFreshItemLoaded)
            {
                this.LeaveCurrentFoodTruckToShoping();
            }
            for (int i = 0; i < this.mTruckItemInfos.Count; i++)
            {
                SCFoodTruckItemInfo info = this.mTruckItemInfos[i];
                info.mIsSentToServer = false;
            }
        }

        public void FoodTruckInShopPosition()
        {
            List<SCGameObject> gameObjectsOfEntityId = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint) this.mCurrentFoodTruckType);
            if (gameObjectsOfEntityId.Count > 0)
            {
                SCVehicle gameObject = gameObjectsOfEntityId[0] as SCVehicle;
                if (gameObject != null)
                {
                    bool flag = SCGameVariablesConfigManager.Instance().IsChefStoreDisabled();
                    int disableChefStoreDuration = SCGameVariablesConfigManager.Instance().GetDisableChefStoreDuration();
                    // Default goods are copied in only when the truck list is empty. An in-flight
                    // fetch that has not loaded fresh goods yet leaves an empty list too, so the
                    // defaults fill in while waiting. A non-empty list is never mixed with
                    // defaults.
                    if ((!this.mIsFreshItemLoaded && (this.mIsCheckingItemStatus || (this.mTruckItemInfos.Count == 0))) && (this.mTruckItemInfos.Count == 0))
                    {
                        // Caps the defaults shown at mMaxDefaultItemDisplayCount only when that
                        // cap is positive and below the list size. Example: cap 4 with 6 defaults
                        // shows 4. A cap of 0 or 8 shows all 6.
                        int num3 = ((this.mMaxDefaultItemDisplayCount > 0) && (this.mMaxDefaultItemDisplayCount < this.mDefaultTruckItemInfos.Count)) ? this.mMaxDefaultItemDisplayCount : this.mDefaultTruckItemInfos.Count;
                        for (int i = 0; i < num3; i++)
                        {
                            SCFoodTruckItemInfo info = this.mDefaultTruckItemInfos[i];
                            // Each default is copied into a new info object. Purchases then change
                            // the truck list and leave the default template unchanged for later
                            // visits.
                            SCFoodTruckItemInfo item = new SCFoodTruckItemInfo();
                            item.mMongoId = info.mMongoId;
                            item.mItermSlotId = info.mItermSlotId;
                            item.mItermID = info.mItermID;
                            item.mSaleCount = info.mSaleCount;
                            item.mSalePrice = info.mSalePrice;
                            item.mSaleTime = info.mSaleTime;
                            item.mSellerId = info.mSellerId;
                            item.mSellerName = info.mSellerName;
                            item.mSellerFBId = info.mSellerFBId;
                            item.mItemStatus = info.mItemStatus;
                            item.mPurchasedUserName = string.Empty;
                            item.mPurchasedUserId = string.Empty;
                            item.mCreditedCoins = 0;
                            item.mIsSentToServer = false;
                            this.mTruckItemInfos.Add(item);
                        }
                        this.mIsLoadedDefaultItems = true;
                    }
                    SCTutorialManager.Instance().GetTutorialHandler().FoodTruckReachedDestinationCallback();
                    gameObject.OpenShop();
                    SCAudioManager.SC_PLAY_SFX("ahooga_horn_48k");
                    FoodTruckScene scene = SceneHandler.Instance().GetDialogScene<FoodTruckScene>(0x3ac1);
                    bool flag2 = (scene != null) && scene.gameObject.IsVisible();
                    double itemLastLoadTime = this.GetItemLastLoadTime();
                    double deltaTime = SCGameTimeManager.Instance().GetCurrentTime();
                    int num5 = SCFoodTruckConfigManager.Instance.GetFoodTruckDisplayTime();
                    // Seconds left in the current display window, which can be negative. Example:
                    // display time 300, now 1200, last load 1000 gives 100. Last load 800 gives
                    // -100.
                    int num6 = num5 - ((int) (deltaTime - itemLastLoadTime));
                    // A new park period starts only when goods are loaded, the shop dialog is not
                    // visible, and the old window has run out. Only this path resets the load time
                    // and sends the visit event.
                    if ((this.mIsLoadedDefaultItems || this.mIsFreshItemLoaded) && (!flag2 && (num6 < 0)))
                    {
                        if (flag)
                        {
                            gameObject.SetParkDuration(SCFoodTruckConfigManager.Instance.GetFoodTruckDisplayTime() + disableChefStoreDuration);
                        }
                        else
                        {
                            gameObject.SetParkDuration(SCFoodTruckConfigManager.Instance.GetFoodTruckDisplayTime());
                        }
                        this.mItemLastLoadTime = SCGameTimeManager.Instance().GetCurrentTime();
                        SCEventManager.Instance.SendFoodTruckVisitEvent();
                    }
                    else if (itemLastLoadTime > 0.0)
                    {
                        if (num6 < 0)
                        {
                            gameObject.SetParkDuration(1);
                        }
                        else
                        {
                            gameObject.SetParkDuration(num6);
                        }
                        // While the chef store is disabled, the park duration set just above is
                        // replaced by the full display time plus the disable duration.
                        if (flag)
                        {
                            gameObject.SetParkDuration(SCFoodTruckConfigManager.Instance.GetFoodTruckDisplayTime() + disableChefStoreDuration);
                        }
                    }
                    else
                    {
                        if (flag)
                        {
                            gameObject.SetParkDuration(SCFoodTruckConfigManager.Instance.GetFoodTruckDisplayTime() + disableChefStoreDuration);
                        }
                        else
                        {
                            gameObject.SetParkDuration(SCFoodTruckConfigManager.Instance.GetFoodTruckDisplayTime());
                        }
                        this.mItemLastLoadTime = SCGameTimeManager.Instance().GetCurrentTime();
                    }
                    // With the shop dialog open, parking is switched off, so the truck cannot
                    // leave while the player is browsing.
                    if (flag2)
                    {
                        gameObject.SetParkOff();
                    }
                }
            }
        }

        /// <summary>
        /// Hides the current truck, switches to the other vehicle id, shows it and starts a new
        /// fetch unless the chef store is disabled. The two vehicles alternate between 0x2767 and
        /// 0x2768.
        /// </summary>
        public void FoodTruckInReloadPosition()
        {
            bool flag = SCGameVariablesConfigManager.Instance().IsChefStoreDisabled();
            List<SCGameObject> gameObjectsOfEntityId = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint) this.mCurrentFoodTruckType);
            if (gameObjectsOfEntityId.Count > 0)
            {
                SCVehicle gameObject = gameObjectsOfEntityId[0] as SCVehicle;
                if (gameObject != null)
                {
                    gameObject.HideObject();
                    gameObject.SetParkOff();
                }
            }
            if (this.mCurrentFoodTruckType == 0x2767)
            {
                this.mCurrentFoodTruckType = 0x2768;
            }
            else
            {
                this.mCurrentFoodTruckType = 0x2767;
            }
            gameObjectsOfEntityId = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint) this.mCurrentFoodTruckType);
            if (gameObjectsOfEntityId.Count > 0)
            {
                SCVehicle vehicle2 = gameObjectsOfEntityId[0] as SCVehicle;
                if (vehicle2 != null)
                {
                    vehicle2.ShowObject();
                    vehicle2.SetParkOff();
                }
            }
            if (!flag)
            {
                this.FetchAllItemsFromServer();
            }
        }

        public void LeaveCurrentFoodTruckToShoping()
        {
            // Uses only the first object of the current type. A 1 second park from now makes the
            // truck leave almost at once.
            List<SCGameObject> gameObjectsOfEntityId = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint) this.mCurrentFoodTruckType);
            if (gameObjectsOfEntityId.Count > 0)
            {
                SCVehicle gameObject = gameObjectsOfEntityId[0] as SCVehicle;
                if (gameObject != null)
                {
                    gameObject.SetParkOn();
                    gameObject.SetParkDuration(1);
                    gameObject.SetParkStartTime(SCGameTimeManager.Instance().GetCurrentTime());
                }
            }
        }

        public bool IsSpeedUpActivated()
        {
            return this.mIsSpeedUpActivated;
        }

        public void SetSpeedUpActivated(bool speedUp)
        {
            this.mIsSpeedUpActivated = speedUp;
        }

        /// <summary>
        /// Lazily created and not thread-guarded. All callers use this one instance.
        /// </summary>
        public static SCFoodTruckManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SCFoodTruckManager();
                }
                return instance;
            }
        }
    }
}

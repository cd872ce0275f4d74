/*
 * Keeps the food truck's items for sale in step with the server and moves two truck vehicles
 * through their park, open and reload cycle. FetchAllItemsFromServer, CheckStatusOfAllItems and
 * RequestForPurchaseOfItem each post a request. The reply reaches FoodTruckRequestDidComplete or
 * FoodTruckRequestDidFail, which rebuild, refresh or settle entries in mTruckItemInfos. UI callers
 * register selectors in mUpdateTagets before a request, and the reply handlers run and remove
 * them. FoodTruckInShopPosition and FoodTruckInReloadPosition fill the list from cached defaults
 * when nothing has arrived, set how long the truck stays parked, and swap which truck is shown.
 */
namespace StarChef
{
    using Neuron;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// One object holds all food truck state and is reached through the static Instance property,
    /// so every caller shares the same item list, callbacks and timers.
    /// </summary>
    public class SCFoodTruckManager
    {
        /// <summary>
        /// Backing field for Instance; it stays null until the first access creates the object.
        /// </summary>
        private static SCFoodTruckManager instance;
        /// <summary>
        /// Items the truck offers now. An item's index in this list is the seq_num sent to the
        /// server and read back from its replies, so the list must keep its order while a request
        /// is pending.
        /// </summary>
        private List<SCFoodTruckItemInfo> mTruckItemInfos;
        /// <summary>
        /// Default items cached from the last foodtruck_items reply. FoodTruckInShopPosition copies
        /// them into mTruckItemInfos when the truck opens with no server items.
        /// </summary>
        private List<SCFoodTruckItemInfo> mDefaultTruckItemInfos;
        /// <summary>
        /// Upper limit on how many default items are copied when the truck opens; zero or a value
        /// at or above the cache size means all of them.
        /// </summary>
        private int mMaxDefaultItemDisplayCount;
        /// <summary>
        /// Set after the first call to LoadSavedFoodTruckInfo, so saved data is applied at most
        /// once per object.
        /// </summary>
        private bool mIsDataLoaded;
        /// <summary>
        /// Set when a fetch or status check is sent; the reply branches for those requests clear it
        /// again.
        /// </summary>
        private bool mIsCheckingItemStatus;
        /// <summary>
        /// Game time the current items were loaded. Zero means nothing has been loaded yet, which
        /// CreateAFoodTruckInTerrain and FoodTruckInShopPosition treat as the first run.
        /// </summary>
        private double mItemLastLoadTime;
        /// <summary>
        /// Pending UI callbacks. A key below mTruckItemInfos.Count is an item index waiting on a
        /// purchase reply. The key equal to Count marks a full status check; it can never clash
        /// with a valid index.
        /// </summary>
        private Dictionary<int, SCFoodTruckUpdateTarget> mUpdateTagets;
        /// <summary>
        /// Entity id of the truck in use. FoodTruckInReloadPosition toggles it between 0x2767 and
        /// 0x2768.
        /// </summary>
        private int mCurrentFoodTruckType;
        /// <summary>
        /// Sum of sale prices of strict-mode purchases still waiting for a reply. Replies subtract
        /// from it and clamp it at zero.
        /// </summary>
        private int mAllPendingItemsPriceCount;
        /// <summary>
        /// True once a fetch reply held at least one item, or when a fetch reply was held back
        /// because the truck was parked with its dialog open.
        /// </summary>
        private bool mIsFreshItemLoaded;
        /// <summary>
        /// Read together with mIsSentToServer by IsDataUpdated and SaveFoodTruckInfo;
        /// SaveFoodTruckInfo clears it.
        /// </summary>
        private bool mIsDataUpdated;
        /// <summary>
        /// True while a save written by SaveFoodTruckInfo has not been confirmed through
        /// UpdatedToServer.
        /// </summary>
        private bool mIsSentToServer;
        /// <summary>
        /// Token of the save in flight; UpdatedToServer compares incoming tokens against it.
        /// </summary>
        private double mUpdateToken;
        /// <summary>
        /// True when the shown items are copies of the defaults rather than a list fetched from the
        /// server.
        /// </summary>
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
            // The first truck entity is current until a reload swaps it for the second.
            this.mCurrentFoodTruckType = 0x2767;
            this.mAllPendingItemsPriceCount = 0;
            this.mIsCheckingItemStatus = false;
            this.mMaxDefaultItemDisplayCount = 0;
            this.mIsSpeedUpActivated = false;
        }

        ~SCFoodTruckManager()
        {
            // Runs during garbage collection and unregisters every network sector held for this
            // object as target before the item lists are emptied.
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
            // Stays true while changes are unsaved or a written save still waits for
            // UpdatedToServer with the matching token.
            return (this.mIsDataUpdated || this.mIsSentToServer);
        }

        public int GetAllPendingItemsPriceCount()
        {
            // Total price of strict-mode purchases whose reply hasn't arrived yet.
            return this.mAllPendingItemsPriceCount;
        }

        /// <summary>
        /// Finishes a purchase on the UI side. If RequestForPurchaseOfItem registered a selector
        /// for this index, the selector runs with the index and the entry is removed, which lets a
        /// new purchase request for that index through. Otherwise, with strict mode on and the
        /// dialog lookup returning null, it shows the storage collection popup for the bought item.
        /// An index at or past the item count does nothing.
        /// </summary>
        public void BuyItemAtIndex(int inSeqNum)
        {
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
                    // The popup path is taken only when this dialog lookup returns null and strict
                    // purchase mode is on.
                    FoodTruckScene dialogScene = SceneHandler.Instance().GetDialogScene<FoodTruckScene>(0x3ac1);
                    if ((dialogScene == null) && SCGameVariablesConfigManager.Instance().IsStrictPurchaseFromFoodTruck())
                    {
                        SCFoodTruckItemInfo info = this.mTruckItemInfos[inSeqNum];
                        List<SCGameObject> gameObjectsOfEntityId = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint) this.mCurrentFoodTruckType);
                        CSize screenSize = SCUserInterfaceManager.Instance().GetUIScreenSize();
                        // The screen centre is the fallback anchor when no object of the current
                        // truck entity is found.
                        CPoint point = CGeometry.CPointMake(((float) screenSize.width) / 2f, ((float) screenSize.height) / 2f);
                        if (gameObjectsOfEntityId.Count > 0)
                        {
                            SCVehicle foodTruck = gameObjectsOfEntityId[0] as SCVehicle;
                            if (foodTruck != null)
                            {
                                SCTileMapScene tileMapScene = SCGameObjectManager.Instance.GetTileMapScene();
                                SCTiledGameEntity gameEntityRef = (SCTiledGameEntity) foodTruck.GetGameEntityRef();
                                CPoint tilePosition = foodTruck.GetTilePosition();
                                // Steps back from the truck's tile by the entity's width and
                                // height. The popup then anchors at that offset tile, converted to
                                // map and then screen coordinates, rather than at the tile the
                                // truck reports.
                                tilePosition.x -= gameEntityRef.GetDimension().width;
                                tilePosition.y -= gameEntityRef.GetDimension().height;
                                CPoint truckMapPosition = tileMapScene.GetTileMapInfo().PositionForTileCoord(tilePosition);
                                point = tileMapScene.GetScreenPoint(truckMapPosition);
                            }
                        }
                        // The popup shows the bought entity with the item's sale count as its
                        // quantity.
                        SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint) info.mItermID);
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStorageCollectionUI(gameEntity, point, info.mSaleCount, null);
                    }
                }
            }
        }

        /// <summary>
        /// Asks the server for the current sale status of every listed item. The selector is stored
        /// under the key equal to the item count. If an earlier check still holds that key, the
        /// earlier selector is kept and this one is dropped, but the request is still sent. The
        /// reply looks the key up by the count at arrival, so items added or removed in between
        /// route the result to the dialog refresh instead.
        /// </summary>
        public void CheckStatusOfAllItems(Neuron.CSelectorWithParam inUISelector = null)
        {
            SCFoodTruckUpdateTarget target;
            target = new SCFoodTruckUpdateTarget();
            target.mSelector = inUISelector;
            if (!this.mUpdateTagets.ContainsKey(this.mTruckItemInfos.Count))
            {
                this.mUpdateTagets.Add(this.mTruckItemInfos.Count, target);
            }
            Dictionary<string, object> requestData = new Dictionary<string, object>();
            // Set before the request goes out; the 0xee reply branches clear it.
            this.mIsCheckingItemStatus = true;
            List<Dictionary<string, object>> itemList = new List<Dictionary<string, object>>();
            for (int i = 0; i < this.mTruckItemInfos.Count; i++)
            {
                SCFoodTruckItemInfo info = this.mTruckItemInfos[i];
                Dictionary<string, object> itemData = new Dictionary<string, object>();
                itemData.Add("m_id", info.mMongoId);
                // seq_num is the list index; the reply uses it to find the same item again.
                itemData.Add("seq_num", i);
                itemData.Add("user_id", info.mSellerId);
                itemData.Add("entity_id", info.mItermID);
                itemData.Add("slot_id", info.mItermSlotId);
                itemList.Add(itemData);
            }
            requestData.Add("items", itemList);
            // The reply arrives in FoodTruckRequestDidComplete, or in FoodTruckRequestDidFail if
            // the request fails.
            SCNetworkInterface.Instance().PostRequest(requestData, SC_MESSAGE_TYPE.SCM_FOODTRUCK_CHECK_STATUS, this, new SCNetworkInterface.NetworkActionHandler(this.FoodTruckRequestDidStart), new SCNetworkInterface.NetworkActionHandler(this.FoodTruckRequestDidComplete), new SCNetworkInterface.NetworkActionHandler(this.FoodTruckRequestDidFail), true);
        }

        /// <summary>
        /// Puts both truck vehicles on the map when they don't exist yet. Both start at the first
        /// tile of the first path in traffic region 3. The first truck is shown and starts
        /// following the path. The second is hidden and unparked until FoodTruckInReloadPosition
        /// reveals it. A fetch starts only on first run, meaning no load time is recorded, and only
        /// while the chef store is enabled.
        /// </summary>
        public void CreateAFoodTruckInTerrain()
        {
            bool isFirstRun = true;
            double itemLastLoadTime = this.GetItemLastLoadTime();
            if (itemLastLoadTime > 0.0)
            {
                isFirstRun = false;
            }
            if (isFirstRun && !SCGameVariablesConfigManager.Instance().IsChefStoreDisabled())
            {
                this.FetchAllItemsFromServer();
            }
            uint inRegionID = 3;
            int inDefaultIndex = 0;
            List<SCGameObject> gameObjectsOfEntityId = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(0x2767);
            if (gameObjectsOfEntityId.Count == 0)
            {
                // Only when this truck is newly created is the current type reset to it.
                this.mCurrentFoodTruckType = 0x2767;
                SCTrafficRegion trafficRegionDetails = SCTrafficDetailsConfigManager.Instance.GetTrafficRegionDetails(inRegionID);
                if ((trafficRegionDetails != null) && (trafficRegionDetails.mRegionPaths.Count > 0))
                {
                    List<CPoint> path = trafficRegionDetails.mRegionPaths[inDefaultIndex];
                    List<CPoint> actualPathToTravel = new List<CPoint>();
                    actualPathToTravel = SCTrafficManager.Instance.GetActualPathToTravel(path);
                    // The resolved path must hold at least one point, since the truck is placed on
                    // its first tile.
                    CPoint tileCoordinate = actualPathToTravel[0];
                    SCUtilityItem gameEntity = (SCUtilityItem) SCGameEntityManager.Instance.GetGameEntity(0x2767);
                    SCVehicle foodTruck = SCGameObjectManager.Instance.GetNewTiledGameObject(tileCoordinate, gameEntity.GetEntityType(), gameEntity.GetEntityID(), 0, SCGameObjectStates.eSCGameObjectStateZero, false) as SCVehicle;
                    if (foodTruck != null)
                    {
                        foodTruck.SetTerrainGroupID(gameEntity.GetEntryRegion());
                        foodTruck.SetIndexOfSubItem(inDefaultIndex);
                        foodTruck.SetPath(actualPathToTravel);
                        // After the first run the truck gets one speed when path following starts
                        // and is set to 250 right after. On the first run its speed is left as
                        // created.
                        if (!isFirstRun)
                        {
                            foodTruck.SetSpeed(0x48a8);
                            foodTruck.SetFollowPathOn();
                            foodTruck.SetSpeed(250);
                        }
                        else
                        {
                            foodTruck.SetFollowPathOn();
                        }
                        foodTruck.Release();
                    }
                }
            }
            gameObjectsOfEntityId = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(0x2768);
            if (gameObjectsOfEntityId.Count == 0)
            {
                // The second truck uses the same region and path index as the first.
                SCTrafficRegion secondTrafficRegion = SCTrafficDetailsConfigManager.Instance.GetTrafficRegionDetails(inRegionID);
                if ((secondTrafficRegion != null) && (secondTrafficRegion.mRegionPaths.Count > 0))
                {
                    List<CPoint> secondPath = secondTrafficRegion.mRegionPaths[inDefaultIndex];
                    List<CPoint> secondActualPathToTravel = new List<CPoint>();
                    secondActualPathToTravel = SCTrafficManager.Instance.GetActualPathToTravel(secondPath);
                    CPoint secondTileCoordinate = secondActualPathToTravel[0];
                    SCUtilityItem secondGameEntity = (SCUtilityItem) SCGameEntityManager.Instance.GetGameEntity(0x2768);
                    SCVehicle secondFoodTruck = SCGameObjectManager.Instance.GetNewTiledGameObject(secondTileCoordinate, secondGameEntity.GetEntityType(), secondGameEntity.GetEntityID(), 0, SCGameObjectStates.eSCGameObjectStateZero, false) as SCVehicle;
                    if (secondFoodTruck != null)
                    {
                        CRenderElement renderElementRef = secondFoodTruck.GetRenderElementRef();
                        // The second truck starts hidden and unparked. It waits until a reload
                        // makes it the current truck.
                        secondFoodTruck.HideObject();
                        secondFoodTruck.SetTerrainGroupID(secondGameEntity.GetEntryRegion());
                        secondFoodTruck.SetIndexOfSubItem(inDefaultIndex);
                        secondFoodTruck.SetPath(secondActualPathToTravel);
                        secondFoodTruck.SetParkOff();
                        secondFoodTruck.Release();
                    }
                }
            }
        }

        /// <summary>
        /// Starts a full reload. Speed-up is switched off, the current list is emptied and marked
        /// as checking, and the request lists the items that orders and active events need.
        /// Optional lists are added only when they hold entries. The reply goes through the 0xec
        /// branches of the completion handler.
        /// </summary>
        public void FetchAllItemsFromServer()
        {
            this.SetSpeedUpActivated(false);
            this.mIsFreshItemLoaded = false;
            double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
            int foodTruckDisplayTime = SCFoodTruckConfigManager.Instance.GetFoodTruckDisplayTime();
            // Back-dates the load time by a little more than one display period. Example: current
            // time 1000 and display time 300 give 699.9. A second later FoodTruckInShopPosition
            // computes 300 - (int)301.1 = -1, so the expired-period branch applies.
            this.mItemLastLoadTime = (currentTime - foodTruckDisplayTime) - 0.10000000149011612;
            this.mTruckItemInfos.Clear();
            this.mIsCheckingItemStatus = true;
            Dictionary<string, object> requestData = new Dictionary<string, object>();
            uint currentLevelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            // The level is held as uint but sent as int.
            requestData.Add("level", (int) currentLevelNumber);
            List<int> requiredItemListToRequestForFoodTruck = new List<int>();
            requiredItemListToRequestForFoodTruck = SCOrderManager.Instance.GetRequiredItemListToRequestForFoodTruck();
            requestData.Add("req_items", requiredItemListToRequestForFoodTruck);
            requiredItemListToRequestForFoodTruck = SCOrderManager.Instance.GetRequiredGardenItemListToRequestForFoodTruck();
            requestData.Add("req_garden_items", requiredItemListToRequestForFoodTruck);
            // Chef challenge items from the daily calendar event are added only when that event is
            // showing and the list has entries.
            if (SCDailyCalendarEventManager.Instance.IsShowingAnyDailyCalendarEvent())
            {
                requiredItemListToRequestForFoodTruck = SCDailyCalendarEventManager.Instance.GetChefChallengeRequiredItemsForFoodTruck();
                if ((requiredItemListToRequestForFoodTruck != null) && (requiredItemListToRequestForFoodTruck.Count > 0))
                {
                    requestData.Add("chf_chalng_itms", requiredItemListToRequestForFoodTruck);
                }
            }
            if (SCRevChefChallengeEventManager.Instance().IsShowingAnyChefChallengeEvent())
            {
                requiredItemListToRequestForFoodTruck = SCRevChefChallengeEventManager.Instance().GetRevChefChallengeRequiredItemsForFoodTruck();
                if ((requiredItemListToRequestForFoodTruck != null) && (requiredItemListToRequestForFoodTruck.Count > 0))
                {
                    requestData.Add("chf_chalng_itms", requiredItemListToRequestForFoodTruck);
                }
            }
            requiredItemListToRequestForFoodTruck = SCGameObjectManager.Instance.GetWineCounterRequiredItems();
            if ((requiredItemListToRequestForFoodTruck != null) && (requiredItemListToRequestForFoodTruck.Count > 0))
            {
                requestData.Add("win_cntr_itms", requiredItemListToRequestForFoodTruck);
            }
            if (SCCommunityEventManager.Instance().IsParticipatingInCommunityEvent())
            {
                KeyValuePair<uint, int> communityEventRecipeID = SCCommunityEventManager.Instance().GetCommunityEventRecipeID();
                // Only the recipe id, the pair's key, is sent; its int value is not.
                requestData.Add("comm_evnt_itms", (int) communityEventRecipeID.Key);
            }
            Dictionary<uint, int> poolPartyRecipeList = SCPoolPartyManager.Instance.GetPoolPartyRecipeList();
            if (poolPartyRecipeList.Count > 0)
            {
                requiredItemListToRequestForFoodTruck = new List<int>();
                // Only the recipe ids, the dictionary keys, are collected; their counts are not
                // sent.
                foreach (KeyValuePair<uint, int> poolPartyRecipe in poolPartyRecipeList)
                {
                    requiredItemListToRequestForFoodTruck.Add((int) poolPartyRecipe.Key);
                }
                requestData.Add("pol_prty_itms", requiredItemListToRequestForFoodTruck);
            }
            Dictionary<uint, int> recipeListForOrderes = SCCateringOrderManager.Instance.GetRecipeListForOrderes();
            if (recipeListForOrderes.Count > 0)
            {
                requiredItemListToRequestForFoodTruck = new List<int>();
                // Catering recipes go the same way: keys only, under cat_truk_itms.
                foreach (KeyValuePair<uint, int> cateringRecipe in recipeListForOrderes)
                {
                    requiredItemListToRequestForFoodTruck.Add((int) cateringRecipe.Key);
                }
                requestData.Add("cat_truk_itms", requiredItemListToRequestForFoodTruck);
            }
            // Defaults are requested only while the cache is empty; the reply's foodtruck_items
            // then fills it.
            if (this.mDefaultTruckItemInfos.Count == 0)
            {
                requestData.Add("needs_default_items", true);
            }
            // A positive workshop bonus for entity 0x2767 is sent as an extra slot count.
            if (SCWorkshopManager.Instance().GetBonusPerForEntityWithId(0x2767) > 0)
            {
                requestData.Add("extr_slt_cnt", SCWorkshopManager.Instance().GetBonusPerForEntityWithId(0x2767));
            }
            SCNetworkInterface.Instance().PostRequest(requestData, SC_MESSAGE_TYPE.SCM_FOODTRUCK_GET_ITEMS, this, new SCNetworkInterface.NetworkActionHandler(this.FoodTruckRequestDidStart), new SCNetworkInterface.NetworkActionHandler(this.FoodTruckRequestDidComplete), new SCNetworkInterface.NetworkActionHandler(this.FoodTruckRequestDidFail), true);
        }

        /// <summary>
        /// Returns null for a negative index or one at or past the count, rather than throwing.
        /// </summary>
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

        /// <summary>
        /// Replaces the cached default items from a serialized payload whose items key holds a list
        /// of item dictionaries. Each field is read only if its key exists, so missing fields keep
        /// the new object's defaults; purchase fields are reset. The display limit is stored
        /// whenever the payload parses, even when items isn't a list. In that case the old cache is
        /// kept.
        /// </summary>
        public void LoadFoodTruckDefaultItemsFrom(string inItems, int inMaxItemDisplayCount)
        {
            Dictionary<string, object> inData = (Dictionary<string, object>) SCUtilities.Deserialize(inItems);
            if (inData != null)
            {
                // The items key must exist, since the Dictionary indexer throws
                // KeyNotFoundException for a missing key.
                List<object> itemList = inData["items"] as List<object>;
                if (itemList != null)
                {
                    // The old cache is cleared only once a list has been found, so a payload
                    // without one leaves it intact.
                    this.mDefaultTruckItemInfos.Clear();
                    for (int i = 0; i < itemList.Count; i++)
                    {
                        Dictionary<string, object> itemData = itemList[i] as Dictionary<string, object>;
                        SCFoodTruckItemInfo item = new SCFoodTruckItemInfo();
                        if (itemData.ContainsKey("slot_id"))
                        {
                            item.mItermSlotId = Convert.ToInt32(itemData["slot_id"]);
                        }
                        if (itemData.ContainsKey("m_id"))
                        {
                            item.mMongoId = itemData["m_id"] as string;
                        }
                        if (itemData.ContainsKey("entity_id"))
                        {
                            item.mItermID = Convert.ToInt32(itemData["entity_id"]);
                        }
                        if (itemData.ContainsKey("sale_count"))
                        {
                            item.mSaleCount = Convert.ToInt32(itemData["sale_count"]);
                        }
                        if (itemData.ContainsKey("sale_price"))
                        {
                            item.mSalePrice = Convert.ToInt32(itemData["sale_price"]);
                        }
                        if (itemData.ContainsKey("sale_time"))
                        {
                            item.mSaleTime = Convert.ToInt32(itemData["sale_time"]);
                        }
                        if (itemData.ContainsKey("user_id"))
                        {
                            item.mSellerId = itemData["user_id"] as string;
                        }
                        if (itemData.ContainsKey("sale_status"))
                        {
                            item.mItemStatus = (SCFoodTruckItemStatus) Convert.ToInt32(itemData["sale_status"]);
                        }
                        string encodedSellerName = string.Empty;
                        if (itemData.ContainsKey("seller_name_e"))
                        {
                            encodedSellerName = itemData["seller_name_e"] as string;
                        }
                        // The encoded seller name takes priority; it is URL-decoded first, then
                        // Base64-decoded. The plain seller_name is used only when no encoded form
                        // is given.
                        if (encodedSellerName.Length > 0)
                        {
                            item.mSellerName = SCUtilities.Base64Decode(SCUtilities.GetURLDecode(encodedSellerName));
                        }
                        else if (itemData.ContainsKey("seller_name"))
                        {
                            item.mSellerName = itemData["seller_name"] as string;
                        }
                        if (itemData.ContainsKey("fb_id"))
                        {
                            item.mSellerFBId = itemData["fb_id"] as string;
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

        /// <summary>
        /// Clears the pending-save flag only when the confirmed token matches the one stored by
        /// SaveFoodTruckInfo. Both are truncated to int before comparing, so 12.7 and 12.2 count as
        /// equal. A token from an older save leaves the flag set.
        /// </summary>
        public void UpdatedToServer(double inToken)
        {
            if (this.mIsSentToServer && (((int) inToken) == ((int) this.mUpdateToken)))
            {
                this.mIsSentToServer = false;
            }
        }

        /// <summary>
        /// Applies the saved last_load_time once per object. A null value still marks the data as
        /// loaded, so later calls do nothing and the load time stays zero.
        /// </summary>
        public void LoadSavedFoodTruckInfo(object inJsonValue)
        {
            if (!this.mIsDataLoaded)
            {
                if (inJsonValue != null)
                {
                    // Expects a dictionary holding a food_truck_details entry; when that entry
                    // isn't a dictionary, the load time is left unchanged.
                    Dictionary<string, object> foodTruckDetails = (inJsonValue as Dictionary<string, object>)["food_truck_details"] as Dictionary<string, object>;
                    if (foodTruckDetails != null)
                    {
                        this.mItemLastLoadTime = Convert.ToDouble(foodTruckDetails["last_load_time"]);
                    }
                }
                this.mIsDataLoaded = true;
            }
        }

        /// <summary>
        /// When the current truck exists and is following its path, items are fetched again. Either
        /// way the existing truck is then parked with a duration of 1.
        /// </summary>
        public void RefreshFoodTruckOnUpgrade()
        {
            List<SCGameObject> gameObjectsOfEntityId = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint) Instance.GetCurrentFoodTruckType());
            if (gameObjectsOfEntityId.Count > 0)
            {
                SCVehicle foodTruck = (SCVehicle) gameObjectsOfEntityId[0];
                if (foodTruck != null)
                {
                    if (foodTruck.IsFollowPathOn())
                    {
                        Instance.FetchAllItemsFromServer();
                    }
                    foodTruck.SetParkOn();
                    foodTruck.SetParkDuration(1);
                }
            }
        }

        /// <summary>
        /// Drops every pending callback without running it. Replies that arrive later find no entry
        /// and take their non-callback paths.
        /// </summary>
        public void RemoveAllUpdateSelectors()
        {
            this.mUpdateTagets.Clear();
        }

        /// <summary>
        /// Sends a buy request for one item, one at a time per index. The call is ignored while the
        /// index already has an entry in mUpdateTagets, or when it is past the list. The entry
        /// stays until a reply branch removes it, so repeated calls for the same item send nothing
        /// new.
        /// </summary>
        public void RequestForPurchaseOfItem(int inItemIndex, int inCoinsCredited, CSelectorWithParam inUISelector = null)
        {
            if (!this.mUpdateTagets.ContainsKey(inItemIndex) && (inItemIndex < this.mTruckItemInfos.Count))
            {
                SCFoodTruckUpdateTarget target;
                target = new SCFoodTruckUpdateTarget();
                target.mSelector = inUISelector;
                this.mUpdateTagets.Add(inItemIndex, target);
                string restaurantNameOfUser = SCUserDetailsManager.Instance.GetRestaurantNameOfUser();
                // The restaurant name is Base64-encoded, then URL-encoded: the reverse order of
                // the decoding applied to names read in this class.
                string encodedRestaurantName = SCUtilities.GetURLEncode(SCUtilities.Base64Encode(restaurantNameOfUser));
                SCUserFaceBookInfo faceBookInfoOfUser = SCUserDetailsManager.Instance.GetFaceBookInfoOfUser();
                SCFoodTruckItemInfo item = this.mTruckItemInfos[inItemIndex];
                Dictionary<string, object> requestData = new Dictionary<string, object>();
                requestData.Add("m_id", item.mMongoId);
                requestData.Add("seq_num", inItemIndex);
                requestData.Add("user_id", item.mSellerId);
                requestData.Add("entity_id", item.mItermID);
                requestData.Add("slot_id", item.mItermSlotId);
                requestData.Add("fb_id", faceBookInfoOfUser.mFaceBookID);
                requestData.Add("rest_name_e", encodedRestaurantName);
                requestData.Add("fb_name", faceBookInfoOfUser.mFaceBookName);
                // Strict mode defers the purchase. The price joins the pending total and the
                // credited coins are recorded. The item is granted only when the 0x12d reply for
                // message type 0xed arrives.
                if (SCGameVariablesConfigManager.Instance().IsStrictPurchaseFromFoodTruck())
                {
                    this.mAllPendingItemsPriceCount += item.mSalePrice;
                    item.mCreditedCoins = inCoinsCredited;
                }
                else
                {
                    // Non-strict mode grants the item at once, before any reply. Recipes go to
                    // cooked recipes, farm items to ingredients, and other entity types are only
                    // charged. The selector runs now, and its entry stays registered until the
                    // reply.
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
                    if (target.mSelector != null)
                    {
                        target.mSelector((object) inItemIndex);
                    }
                }
                // Marked as in flight; the failure handler and several reply branches reset it.
                item.mIsSentToServer = true;
                SCNetworkInterface.Instance().PostRequest(requestData, SC_MESSAGE_TYPE.SCM_FOODTRUCK_BUY_ITEM, this, new SCNetworkInterface.NetworkActionHandler(this.FoodTruckRequestDidStart), new SCNetworkInterface.NetworkActionHandler(this.FoodTruckRequestDidComplete), new SCNetworkInterface.NetworkActionHandler(this.FoodTruckRequestDidFail), true);
            }
        }

        /// <summary>
        /// Writes last_load_time under food_truck_details when there are unsaved changes, a save
        /// still unconfirmed, or a full save is asked for. Writing marks a save in flight under
        /// this token, which keeps IsDataUpdated true until UpdatedToServer sees the same token.
        /// Dictionary.Add requires that the writer doesn't already hold food_truck_details.
        /// </summary>
        public void SaveFoodTruckInfo(Dictionary<string, object> inWriter, bool inOnlyUpdated, double inToken)
        {
            Dictionary<string, double> foodTruckDetails = new Dictionary<string, double>();
            if ((this.mIsDataUpdated || this.mIsSentToServer) || !inOnlyUpdated)
            {
                foodTruckDetails.Add("last_load_time", this.mItemLastLoadTime);
                inWriter.Add("food_truck_details", foodTruckDetails);
                this.mIsDataUpdated = false;
                this.mIsSentToServer = true;
                this.mUpdateToken = inToken;
            }
        }

        /// <summary>
        /// Reports a purchase to analytics as discounted or not. The discount check runs only when
        /// the discount display setting is positive; otherwise the plain bought event is sent.
        /// </summary>
        private void SendItemBoughtEvent(SCGameEntity inEntity, SCFoodTruckItemInfo inItemInfo)
        {
            bool isDiscounted = false;
            if (SCGameVariablesConfigManager.Instance().GetShouldShowFoodTruckDiscountPercent_New() > 0)
            {
                int maximumSalePrice = inEntity.GetMaximumSalePrice();
                int fullPrice = maximumSalePrice * inItemInfo.mSaleCount;
                // Discount is the saved share of the full price, rounded up. Example: maximum
                // price 10 and count 3 give 30; a sale price of 28 gives 200 / 30 = 6.67, which
                // rounds up to 7.
                int discountPercent = (int) Math.Ceiling((double) (((fullPrice - inItemInfo.mSalePrice) * 100f) / ((float) fullPrice)));
                int foodTruckMinimumDiscountPercent = SCGameVariablesConfigManager.Instance().GetFoodTruckMinimumDiscountPercent();
                // A discount exactly equal to the configured minimum counts as discounted.
                if (discountPercent >= foodTruckMinimumDiscountPercent)
                {
                    isDiscounted = true;
                }
            }
            SCGameEntityTypes entityType = inEntity.GetEntityType();
            if (isDiscounted)
            {
                SCEventManager.Instance.SendChefsStore_FoodTruckItemBoughtAtDiscountEvent(inEntity.GetEntityName(), inItemInfo.mSaleCount, inItemInfo.mSalePrice, (int) entityType);
            }
            else
            {
                SCEventManager.Instance.SendChefsStore_FoodTruckItemBoughtEvent(inEntity.GetEntityName(), inItemInfo.mSaleCount, inItemInfo.mSalePrice, (int) entityType);
            }
        }

        /// <summary>
        /// Nothing happens when a request starts.
        /// </summary>
        public void FoodTruckRequestDidStart(object inObject)
        {
        }

        /// <summary>
        /// Dispatches a reply on the status in message_data, then on message_type. Under status
        /// 0x12d, type 0xed settles one item by seq_num, 0xee applies statuses from a check, and
        /// 0xec rebuilds the list from a fetch. Under status 0x12e the same types release pending
        /// state. A reply missing message_type, message_data or status is ignored.
        /// </summary>
        public void FoodTruckRequestDidComplete(object inObject)
        {
            Dictionary<string, object> response = inObject as Dictionary<string, object>;
            if (response.ContainsKey("message_type"))
            {
                int messageType = Convert.ToInt32(response["message_type"]);
                if (response.ContainsKey("message_data"))
                {
                    Dictionary<string, object> messageData = response["message_data"] as Dictionary<string, object>;
                    if (messageData.ContainsKey("status"))
                    {
                        switch (Convert.ToInt32(messageData["status"]))
                        {
                            case 0x12d:
                                switch (messageType)
                                {
                                    case 0xed:
                                    {
                                        int seqNum = Convert.ToInt32(messageData["seq_num"]);
                                        if (SCGameVariablesConfigManager.Instance().IsStrictPurchaseFromFoodTruck())
                                        {
                                            // In strict mode the deferred purchase is granted
                                            // here. The status becomes purchased, the pending
                                            // total drops and is clamped at zero, the item is
                                            // added to storage, and coins are spent.
                                            SCFoodTruckItemInfo info = this.mTruckItemInfos[seqNum];
                                            info.mItemStatus = SCFoodTruckItemStatus.eSCFoodTruckItemStatePurchased;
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
                                        // Runs in both modes, so any selector registered for this
                                        // index is called and removed, or the popup shown.
                                        this.BuyItemAtIndex(seqNum);
                                        break;
                                    }
                                    case 0xee:
                                    {
                                        this.mIsCheckingItemStatus = false;
                                        List<object> itemList = messageData["items"] as List<object>;
                                        if (itemList == null)
                                        {
                                            break;
                                        }
                                        for (int i = 0; i < itemList.Count; i++)
                                        {
                                            Dictionary<string, object> itemData = itemList[i] as Dictionary<string, object>;
                                            int seqNum = Convert.ToInt32(itemData["seq_num"]);
                                            // Entries whose seq_num is past the current list are
                                            // skipped.
                                            if (seqNum < this.mTruckItemInfos.Count)
                                            {
                                                SCFoodTruckItemInfo info = this.mTruckItemInfos[seqNum];
                                                // Items this client already bought keep their state.
                                                // For the rest, an empty or purchased status from
                                                // the server is stored as sold; any other status is
                                                // kept as sent.
                                                if (info.mItemStatus != SCFoodTruckItemStatus.eSCFoodTruckItemStatePurchased)
                                                {
                                                    info.mItemStatus = (SCFoodTruckItemStatus) Convert.ToInt32(itemData["sale_status"]);
                                                    if ((info.mItemStatus == SCFoodTruckItemStatus.eSCFoodTruckItemStateEmpty) || (info.mItemStatus == SCFoodTruckItemStatus.eSCFoodTruckItemStatePurchased))
                                                    {
                                                        info.mItemStatus = SCFoodTruckItemStatus.eSCFoodTruckItemStateSold;
                                                    }
                                                }
                                            }
                                        }
                                        // Finds the check's selector by the current item count,
                                        // the same key CheckStatusOfAllItems used. The selector
                                        // receives 0, not an index.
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
                                            // With no selector registered, the dialog is refreshed
                                            // directly, but only if it exists and is visible.
                                            FoodTruckScene scene = SceneHandler.Instance().GetDialogScene<FoodTruckScene>(0x3ac1);
                                            if ((scene != null) && scene.gameObject.IsVisible())
                                            {
                                                scene.UpdateItemAllItems(null);
                                            }
                                        }
                                        break;
                                    }
                                    case 0xec:
                                    {
                                        this.mIsCheckingItemStatus = false;
                                        bool isTruckParked = false;
                                        bool isDialogVisible = false;
                                        List<SCGameObject> gameObjectsOfEntityId = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint) this.mCurrentFoodTruckType);
                                        if (gameObjectsOfEntityId.Count > 0)
                                        {
                                            SCVehicle foodTruck = gameObjectsOfEntityId[0] as SCVehicle;
                                            if (foodTruck != null)
                                            {
                                                FoodTruckScene scene = SceneHandler.Instance().GetDialogScene<FoodTruckScene>(0x3ac1);
                                                isDialogVisible = (scene != null) && scene.gameObject.IsVisible();
                                                isTruckParked = foodTruck.IsParkOn();
                                            }
                                        }
                                        // While the truck is parked with its dialog visible, the
                                        // fetched list is not applied, so the items being viewed
                                        // stay as they are. The state is still marked as freshly
                                        // loaded.
                                        if (isTruckParked && isDialogVisible)
                                        {
                                            this.mIsFreshItemLoaded = true;
                                            this.mIsCheckingItemStatus = false;
                                        }
                                        else
                                        {
                                            // Otherwise the list is rebuilt from the reply. Each
                                            // field here is read through the indexer, so every key
                                            // tested must exist in the item; only null values are
                                            // skipped, and seller_name is the one key checked for
                                            // presence.
                                            List<object> itemList = messageData["items"] as List<object>;
                                            if (itemList != null)
                                            {
                                                this.mTruckItemInfos.Clear();
                                                this.mIsLoadedDefaultItems = false;
                                                for (int j = 0; j < itemList.Count; j++)
                                                {
                                                    Dictionary<string, object> itemData = itemList[j] as Dictionary<string, object>;
                                                    SCFoodTruckItemInfo item = new SCFoodTruckItemInfo();
                                                    if (itemData["m_id"] != null)
                                                    {
                                                        item.mMongoId = itemData["m_id"] as string;
                                                    }
                                                    if (itemData["slot_id"] != null)
                                                    {
                                                        item.mItermSlotId = Convert.ToInt32(itemData["slot_id"]);
                                                    }
                                                    if (itemData["entity_id"] != null)
                                                    {
                                                        item.mItermID = Convert.ToInt32(itemData["entity_id"]);
                                                    }
                                                    if (itemData["sale_count"] != null)
                                                    {
                                                        item.mSaleCount = Convert.ToInt32(itemData["sale_count"]);
                                                    }
                                                    if (itemData["sale_price"] != null)
                                                    {
                                                        item.mSalePrice = Convert.ToInt32(itemData["sale_price"]);
                                                    }
                                                    if (itemData["sale_time"] != null)
                                                    {
                                                        item.mSaleTime = Convert.ToInt32(itemData["sale_time"]);
                                                    }
                                                    if (itemData["user_id"] != null)
                                                    {
                                                        item.mSellerId = itemData["user_id"] as string;
                                                    }
                                                    string encodedSellerName = string.Empty;
                                                    if (itemData["seller_name_e"] != null)
                                                    {
                                                        encodedSellerName = itemData["seller_name_e"] as string;
                                                    }
                                                    if (encodedSellerName.Length > 0)
                                                    {
                                                        // A seller name that throws while decoding is left
                                                        // unset, and the rest of the list is still built.
                                                        try
                                                        {
                                                            item.mSellerName = SCUtilities.Base64Decode(SCUtilities.GetURLDecode(encodedSellerName));
                                                        }
                                                        catch (Exception)
                                                        {
                                                        }
                                                    }
                                                    else if (itemData.ContainsKey("seller_name") && (itemData["seller_name"] != null))
                                                    {
                                                        item.mSellerName = itemData["seller_name"] as string;
                                                    }
                                                    if (itemData["fb_id"] != null)
                                                    {
                                                        item.mSellerFBId = itemData["fb_id"] as string;
                                                    }
                                                    if (itemData["sale_status"] != null)
                                                    {
                                                        item.mItemStatus = (SCFoodTruckItemStatus) Convert.ToInt32(itemData["sale_status"]);
                                                    }
                                                    item.mPurchasedUserName = string.Empty;
                                                    item.mPurchasedUserId = string.Empty;
                                                    item.mCreditedCoins = 0;
                                                    item.mIsSentToServer = false;
                                                    this.mTruckItemInfos.Add(item);
                                                }
                                                // An empty list leaves mIsFreshItemLoaded false, so
                                                // FoodTruckInShopPosition falls back to the
                                                // defaults. Either way the truck is parked for a
                                                // duration of 1, counted from now.
                                                this.mIsFreshItemLoaded = itemList.Count > 0;
                                                this.LeaveCurrentFoodTruckToShoping();
                                            }
                                            // Default items arrive in the same reply. They are
                                            // wrapped under an items key and serialized so
                                            // LoadFoodTruckDefaultItemsFrom can parse them like
                                            // any other payload. The display limit keeps its old
                                            // value unless foodtruck_items_count is present. None
                                            // of this runs when the list was held back above.
                                            if (messageData.ContainsKey("foodtruck_items"))
                                            {
                                                Dictionary<string, object> defaultItemsData = new Dictionary<string, object>();
                                                defaultItemsData.Add("items", messageData["foodtruck_items"]);
                                                string inItems = SCUtilities.Serialize(defaultItemsData);
                                                int inMaxItemDisplayCount = this.mMaxDefaultItemDisplayCount;
                                                if (messageData.ContainsKey("foodtruck_items_count"))
                                                {
                                                    inMaxItemDisplayCount = Convert.ToInt32(messageData["foodtruck_items_count"]);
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
                                switch (messageType)
                                {
                                    case 0xed:
                                    {
                                        // seq_num falls back to 0 when the reply doesn't carry it.
                                        int inSeqNum = 0;
                                        if (messageData.ContainsKey("seq_num"))
                                        {
                                            inSeqNum = Convert.ToInt32(messageData["seq_num"]);
                                        }
                                        // In non-strict mode the item was granted when the request
                                        // was sent, so only the callback or popup step in
                                        // BuyItemAtIndex runs.
                                        if (!SCGameVariablesConfigManager.Instance().IsStrictPurchaseFromFoodTruck())
                                        {
                                            this.BuyItemAtIndex(inSeqNum);
                                            break;
                                        }
                                        // Strict mode: the pending price is released. Any credited
                                        // coins are converted to their cash equivalent, added as
                                        // cash, and then taken off the coin count.
                                        if (inSeqNum < this.mTruckItemInfos.Count)
                                        {
                                            SCFoodTruckItemInfo info = this.mTruckItemInfos[inSeqNum];
                                            SCFoodTruckItemStatus saleStatus = SCFoodTruckItemStatus.eSCFoodTruckItemStateEmpty;
                                            this.mAllPendingItemsPriceCount -= info.mSalePrice;
                                            if (this.mAllPendingItemsPriceCount < 0)
                                            {
                                                this.mAllPendingItemsPriceCount = 0;
                                            }
                                            info.mIsSentToServer = false;
                                            if (info.mCreditedCoins > 0)
                                            {
                                                int inEquivalentCash = (int) SCGameVariablesConfigManager.Instance().GetEquivalentCashForCoins((uint) info.mCreditedCoins);
                                                SCUserDetailsManager.Instance.AddToCashCount(inEquivalentCash, true, false);
                                                SCUserDetailsManager.Instance.SpendCoins(info.mCreditedCoins);
                                                info.mCreditedCoins = 0;
                                            }
                                            if (messageData.ContainsKey("sale_status"))
                                            {
                                                saleStatus = (SCFoodTruckItemStatus) Convert.ToInt32(messageData["sale_status"]);
                                            }
                                            // sale_status from the reply sets the new state, with
                                            // a missing value counting as empty. Empty stays
                                            // empty; purchased becomes sold with the buyer's id
                                            // and name. Any other value leaves the status as it
                                            // was.
                                            if (saleStatus == SCFoodTruckItemStatus.eSCFoodTruckItemStateEmpty)
                                            {
                                                info.mItemStatus = SCFoodTruckItemStatus.eSCFoodTruckItemStateEmpty;
                                            }
                                            else if (saleStatus == SCFoodTruckItemStatus.eSCFoodTruckItemStatePurchased)
                                            {
                                                info.mItemStatus = SCFoodTruckItemStatus.eSCFoodTruckItemStateSold;
                                                if (messageData["sold_to_user_id"] != null)
                                                {
                                                    info.mPurchasedUserId = messageData["sold_to_user_id"] as string;
                                                }
                                                if (messageData["name"] != null)
                                                {
                                                    info.mPurchasedUserName = messageData["name"] as string;
                                                }
                                                // An encoded buyer name replaces the plain name when
                                                // present; it is URL-decoded first, then
                                                // Base64-decoded.
                                                string encodedBuyerName = string.Empty;
                                                if (messageData["name_e"] != null)
                                                {
                                                    encodedBuyerName = messageData["name_e"] as string;
                                                }
                                                if (encodedBuyerName.Length > 0)
                                                {
                                                    info.mPurchasedUserName = SCUtilities.Base64Decode(SCUtilities.GetURLDecode(encodedBuyerName));
                                                }
                                                else if (messageData["name"] != null)
                                                {
                                                    info.mPurchasedUserName = messageData["name"] as string;
                                                }
                                            }
                                            // The entry for this index is read directly and
                                            // removed only when it holds a selector.
                                            if (this.mUpdateTagets[inSeqNum].mSelector != null)
                                            {
                                                SCFoodTruckUpdateTarget target = this.mUpdateTagets[inSeqNum];
                                                if (target.mSelector != null)
                                                {
                                                    target.mSelector((object) inSeqNum);
                                                }
                                                this.mUpdateTagets.Remove(inSeqNum);
                                            }
                                        }
                                        break;
                                    }
                                    // For type 0xec the truck is parked for a duration of 1 unless
                                    // fresh items are loaded, and every item's in-flight flag is
                                    // cleared.
                                    case 0xec:
                                        if (!this.mIsFreshItemLoaded)
                                        {
                                            this.LeaveCurrentFoodTruckToShoping();
                                        }
                                        for (int index = 0; index < this.mTruckItemInfos.Count; index++)
                                        {
                                            SCFoodTruckItemInfo info = this.mTruckItemInfos[index];
                                            info.mIsSentToServer = false;
                                        }
                                        break;

                                    // Type 0xee ends the status check and clears the in-flight
                                    // flags, leaving item statuses as they were.
                                    case 0xee:
                                        this.mIsCheckingItemStatus = false;
                                        for (int k = 0; k < this.mTruckItemInfos.Count; k++)
                                        {
                                            SCFoodTruckItemInfo info = this.mTruckItemInfos[k];
                                            info.mIsSentToServer = false;
                                        }
                                        break;
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same handling as the 0xec case under status 0x12e: a short park unless fresh items are
        /// loaded, and every in-flight flag cleared.
        /// </summary>
        public void FoodTruckRequestDidFail(object inObject)
        {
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

        /// <summary>
        /// Opens the current truck's shop. Default items are filled in if no server list is
        /// present, and the shop opens with a horn sound. The park duration comes from how much of
        /// the display period is left. A visible dialog switches parking off again at the end.
        /// </summary>
        public void FoodTruckInShopPosition()
        {
            List<SCGameObject> gameObjectsOfEntityId = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint) this.mCurrentFoodTruckType);
            if (gameObjectsOfEntityId.Count > 0)
            {
                SCVehicle foodTruck = gameObjectsOfEntityId[0] as SCVehicle;
                if (foodTruck != null)
                {
                    bool isChefStoreDisabled = SCGameVariablesConfigManager.Instance().IsChefStoreDisabled();
                    int disableChefStoreDuration = SCGameVariablesConfigManager.Instance().GetDisableChefStoreDuration();
                    // The condition reduces to: no fresh items loaded and the list is empty. Only
                    // then are defaults copied.
                    if ((!this.mIsFreshItemLoaded && (this.mIsCheckingItemStatus || (this.mTruckItemInfos.Count == 0))) && (this.mTruckItemInfos.Count == 0))
                    {
                        // Example: a limit of 3 with 5 cached defaults copies 3; a limit of 0 or 7
                        // copies all 5.
                        int displayCount = ((this.mMaxDefaultItemDisplayCount > 0) && (this.mMaxDefaultItemDisplayCount < this.mDefaultTruckItemInfos.Count)) ? this.mMaxDefaultItemDisplayCount : this.mDefaultTruckItemInfos.Count;
                        for (int i = 0; i < displayCount; i++)
                        {
                            SCFoodTruckItemInfo info = this.mDefaultTruckItemInfos[i];
                            // Each default goes into a new object, so purchases made on the shown
                            // items leave the cache unchanged.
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
                    foodTruck.OpenShop();
                    SCAudioManager.SC_PLAY_SFX("ahooga_horn_48k");
                    FoodTruckScene scene = SceneHandler.Instance().GetDialogScene<FoodTruckScene>(0x3ac1);
                    bool isDialogVisible = (scene != null) && scene.gameObject.IsVisible();
                    double itemLastLoadTime = this.GetItemLastLoadTime();
                    double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
                    int foodTruckDisplayTime = SCFoodTruckConfigManager.Instance.GetFoodTruckDisplayTime();
                    // Time left in the period. Example: display time 300, load time 1000 and
                    // current time 1200 give 300 - 200 = 100.
                    int remainingDisplayTime = foodTruckDisplayTime - ((int) (currentTime - itemLastLoadTime));
                    // A new period starts when items are loaded, the dialog is closed and the
                    // previous period has run out. The truck parks for a full display time, plus
                    // the disabled-store duration when the chef store is off. The load time
                    // becomes now and a visit event is sent.
                    if ((this.mIsLoadedDefaultItems || this.mIsFreshItemLoaded) && (!isDialogVisible && (remainingDisplayTime < 0)))
                    {
                        if (isChefStoreDisabled)
                        {
                            foodTruck.SetParkDuration(SCFoodTruckConfigManager.Instance.GetFoodTruckDisplayTime() + disableChefStoreDuration);
                        }
                        else
                        {
                            foodTruck.SetParkDuration(SCFoodTruckConfigManager.Instance.GetFoodTruckDisplayTime());
                        }
                        this.mItemLastLoadTime = SCGameTimeManager.Instance().GetCurrentTime();
                        SCEventManager.Instance.SendFoodTruckVisitEvent();
                    }
                    else if (itemLastLoadTime > 0.0)
                    {
                        if (remainingDisplayTime < 0)
                        {
                            foodTruck.SetParkDuration(1);
                        }
                        else
                        {
                            foodTruck.SetParkDuration(remainingDisplayTime);
                        }
                        if (isChefStoreDisabled)
                        {
                            foodTruck.SetParkDuration(SCFoodTruckConfigManager.Instance.GetFoodTruckDisplayTime() + disableChefStoreDuration);
                        }
                    }
                    else
                    {
                        if (isChefStoreDisabled)
                        {
                            foodTruck.SetParkDuration(SCFoodTruckConfigManager.Instance.GetFoodTruckDisplayTime() + disableChefStoreDuration);
                        }
                        else
                        {
                            foodTruck.SetParkDuration(SCFoodTruckConfigManager.Instance.GetFoodTruckDisplayTime());
                        }
                        this.mItemLastLoadTime = SCGameTimeManager.Instance().GetCurrentTime();
                    }
                    // Parking is switched off only after the duration has been set.
                    if (isDialogVisible)
                    {
                        foodTruck.SetParkOff();
                    }
                }
            }
        }

        /// <summary>
        /// Hides the current truck and shows the other, toggling mCurrentFoodTruckType, then
        /// fetches a new item list unless the chef store is disabled. Both trucks are left
        /// unparked. Each step runs only when an object of that entity exists.
        /// </summary>
        public void FoodTruckInReloadPosition()
        {
            bool isChefStoreDisabled = SCGameVariablesConfigManager.Instance().IsChefStoreDisabled();
            List<SCGameObject> gameObjectsOfEntityId = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint) this.mCurrentFoodTruckType);
            if (gameObjectsOfEntityId.Count > 0)
            {
                SCVehicle foodTruck = gameObjectsOfEntityId[0] as SCVehicle;
                if (foodTruck != null)
                {
                    foodTruck.HideObject();
                    foodTruck.SetParkOff();
                }
            }
            // Any current type other than 0x2767 switches back to 0x2767.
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
                SCVehicle nextFoodTruck = gameObjectsOfEntityId[0] as SCVehicle;
                if (nextFoodTruck != null)
                {
                    nextFoodTruck.ShowObject();
                    nextFoodTruck.SetParkOff();
                }
            }
            if (!isChefStoreDisabled)
            {
                this.FetchAllItemsFromServer();
            }
        }

        /// <summary>
        /// Parks the current truck for a duration of 1 and sets the park start to the current game
        /// time, so the short duration counts from now.
        /// </summary>
        public void LeaveCurrentFoodTruckToShoping()
        {
            List<SCGameObject> gameObjectsOfEntityId = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint) this.mCurrentFoodTruckType);
            if (gameObjectsOfEntityId.Count > 0)
            {
                SCVehicle foodTruck = gameObjectsOfEntityId[0] as SCVehicle;
                if (foodTruck != null)
                {
                    foodTruck.SetParkOn();
                    foodTruck.SetParkDuration(1);
                    foodTruck.SetParkStartTime(SCGameTimeManager.Instance().GetCurrentTime());
                }
            }
        }

        public bool IsSpeedUpActivated()
        {
            return this.mIsSpeedUpActivated;
        }

        /// <summary>
        /// FetchAllItemsFromServer switches this off at the start of each fetch.
        /// </summary>
        public void SetSpeedUpActivated(bool speedUp)
        {
            this.mIsSpeedUpActivated = speedUp;
        }

        /// <summary>
        /// The object is created on first access, and every later access through this property
        /// returns the same one.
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

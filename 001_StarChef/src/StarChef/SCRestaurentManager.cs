/*
 * Keeps the restaurant's registered table and appliance object ids and drives play from them.
 * UpdateRestaurent is polled while not paused: it seats a new customer group at the first free
 * table once the spawn gap has passed, starts the SpawnAllAssociatedChefs coroutine when chefs are
 * queued by AssociateChefForAppliance, and keeps the wine counter showing customers.
 * mTablesWithFourCustomers is kept by CustomerEnteredToTheTable, CustomerExitedFromTable and
 * LoadSavedTablesInfo, and limits how many tables may receive a full group of four.
 * SaveTablesInfoToJSONWriter and UpdatedToServer form a token handshake with the server, and
 * LoadSavedTablesInfo rebuilds table orders and seated customers from the same keys. SetIsPaused
 * pauses the other managers and hides or shows every character.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Neuron;
using System;


namespace StarChef
{
	/// <summary>
	/// Singleton reached through Instance. The only object is created by the static initializer, so
	/// the constructor runs the first time this type is touched.
	/// </summary>
	public class SCRestaurentManager
	{
        //private system varibales

        private SCRestaurentManager() : base()
        {
			// SCGameTimeManager must already answer when this type is first used, because the
			// spawn timer is seeded here. Starting mLastSpawnTime at the current time means the
			// first group normally waits one full SC_CUSTOMER_SPOWN_DURATION.
			this.mRegisteredTables = new System.Collections.Generic.List<uint>();
			this.mRegisteredAppliances = new System.Collections.Generic.List<uint>();
			this.mIsPaused = false;
			this.mIsDataUpdated = false;
			this.mIsSentToServer = false;
            this.mIsSpawningAssociateChef = false;
            this.mWineCounterObjectId = 0;
			this.mLastSpawnTime = SCGameTimeManager.Instance ().GetCurrentTime ();
            this.mAssociateChefsForAppliances = new List<SCChefSpawnInfo> ();
            this.mTablesWithFourCustomers = new List<uint> ();
        }

        /// <summary>
        /// Resets the single shared object instead of discarding it, so Instance keeps returning
        /// this same object. The spawn timer restarts from the current game time, and queued chef
        /// spawns and four-customer records are dropped.
        /// </summary>
        public void DeleteInstance()
        {
			this.mRegisteredTables.Clear ();
			this.mRegisteredAppliances.Clear ();
			this.mIsPaused = false;
			this.mIsDataUpdated = false;
			this.mIsSentToServer = false;
            this.mIsSpawningAssociateChef = false;
            this.mWineCounterObjectId = 0;
			this.mLastSpawnTime = SCGameTimeManager.Instance ().GetCurrentTime ();
            this.mAssociateChefsForAppliances.Clear ();
            this.mTablesWithFourCustomers.Clear();
        }

		//public api

		public static SCRestaurentManager Instance
		{ get { return instance; } }

        /// <summary>
        /// Does nothing while paused. Otherwise it runs three steps each call: seat a customer
        /// group, start the chef spawn coroutine if needed, then refresh the wine counter.
        /// </summary>
        public void UpdateRestaurent(float inVal)
        {
			if (!this.mIsPaused) {
				uint anFreeTableID = this.GetFreeTableID ();

				// GetFreeTableID returns 0 when no table qualifies, so 0 skips spawning for this
				// call.
				if (anFreeTableID > 0) {
					//check for tutorial control
					bool canSpawnCustomer = SCTutorialManager.Instance ().GetTutorialHandler ().SpawnCustomersForFreeTable (anFreeTableID);

					double anCurrentTime = SCGameTimeManager.Instance ().GetCurrentTime ();

                    uint currentLevelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();

                    bool isFirstLevel = false;

                    if (currentLevelNumber == 1)
                    {
                        isFirstLevel = true;
                    }

					// A group spawns when the tutorial allows it and more than
					// SC_CUSTOMER_SPOWN_DURATION has passed: with the last spawn at 100, a time of
					// 110 fails (110 < 110 is false) and 110.5 spawns. Under tutorial schema type
					// 2 on level 1, both the timer and the tutorial check are bypassed, so any
					// update that finds a free table spawns.
					if (( canSpawnCustomer && (this.mLastSpawnTime + SC_CUSTOMER_SPOWN_DURATION) < anCurrentTime) ||(SCUtilities.IsTutorialSchemaType2() && isFirstLevel)) {
						this.mLastSpawnTime = anCurrentTime;
						SCGameObject anTableObject = SCGameObjectManager.Instance.GetGameObjectFromId (anFreeTableID);
						SCUtilityItem anUtilityItem = (SCUtilityItem)(anTableObject.GetGameEntityRef ());
						int noOfTablesRegistered = GetRegisteredRestaurantTables ();
                        // Only subtype-1 tables are counted. With 9 of them the limit is 9/4 + 1 =
                        // 3; once three tables already hold four customers, a table with capacity
                        // 4 or more gets one fewer seat for this group.
                        int noOfTablesWhichCantHaveFourCustomers = (noOfTablesRegistered / 4) + 1;

                        uint tableCapacity = anUtilityItem.GetCustomerCapacity();

                        if(mTablesWithFourCustomers.Count >= noOfTablesWhichCantHaveFourCustomers && tableCapacity >= 4)
                            tableCapacity--;

                        SCCustomerManager.Instance.SpawnNewCustomerGroup(anFreeTableID, tableCapacity);
						// Reserving the table makes GetFreeTableID skip it on the next update, so
						// the same table is not filled twice.
						anTableObject.ReserveForCustomer ();
						anTableObject.ShowMenusOnTable (true);
						this.mIsDataUpdated = true;
					}
				}


                // mIsSpawningAssociateChef stays true while the coroutine is working through the
                // queue, which keeps a second coroutine from being started over the same list.
                if (this.mAssociateChefsForAppliances.Count > 0 && !mIsSpawningAssociateChef)
                {
                    Neuron.CCoroutineCreator.Instance().StartCoroutine(this.SpawnAllAssociatedChefs());
                }

				// The wine counter id is looked up lazily and cached. It stays 0 until an object
				// with entity id 11003 exists, and then the first one found is kept.
				if (mWineCounterObjectId == 0) {
					List<SCGameObject> anGameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId (11003);
					if (anGameObjects.Count > 0) {
						mWineCounterObjectId = anGameObjects [0].GetObjectID ();
					}
				}

				if (mWineCounterObjectId != 0) {
					SCSpecialObject anWineCounter = (SCSpecialObject) (SCGameObjectManager.Instance.GetGameObjectFromId (mWineCounterObjectId));
					if (anWineCounter != null) {
						if (!SCAcademyManager.Instance ().IsTraningCharacterWithEntityId (6014)) { //waiter on counter training id
							anWineCounter.ShowCustomersForUnlockedCounter ();
						}
					}
				}
			}
        }

		/// <summary>
		/// Works through the chef spawn queue one entry per short wait. The loop reads Count on
		/// every pass, so entries queued while it is waiting are handled in the same run. After the
		/// loop it clears the queue, refreshes star-up goals and, in the player's own scene,
		/// updates the top menu decor values unless a goal achievement is waiting to be shown.
		/// </summary>
		public IEnumerator SpawnAllAssociatedChefs()
		{
			float durInSec = 0.0001f;
			if (mAssociateChefsForAppliances.Count > 0) {
				mIsSpawningAssociateChef = true;
				for (int i = 0; i < mAssociateChefsForAppliances.Count; i++) {
					SCChefSpawnInfo association = mAssociateChefsForAppliances [i];
					uint applianceId = association.mApplianceId;
					uint chefEntityId = association.mChefEntityId;
					// A missing appliance yields null and the entry is skipped. It is still
					// removed by the Clear after the loop.
					SCCookingStationObject anCookingStation = (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId (applianceId);
					if (anCookingStation != null) {
						SCChefManager.Instance.SpawnNewChefForAppliance ((int)chefEntityId, anCookingStation);

						// The first object found with the chef's entity id is the one that
						// receives the move or place message.
						List<SCGameObject> anGameCharacterObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId (chefEntityId);

						if (anGameCharacterObjects.Count > 0) {
							SCCharacterObject anCharacterObject = (SCCharacterObject)anGameCharacterObjects [0];
							// Chefs coming from the store get a walk-to-appliance message and the
							// camera follows them. Other chefs are placed at the appliance
							// directly.
							if (association.mIsFromStore) {
								SCMessageDispatcher.Instance ().DispatchMessage (SCMessagesID.eSCMessageChefMoveToAppliance, anCharacterObject.GetObjectID (), anCharacterObject.GetObjectID (), 0.001f);	
								SCUserInterfaceManager.Instance ().GetGameScene ().SetFollowObjectWithID (anCharacterObject.GetObjectID ());
							} else {
								SCMessageDispatcher.Instance ().DispatchMessage (SCMessagesID.eSCMessageChefPlaceAtAppliance, anCharacterObject.GetObjectID (), anCharacterObject.GetObjectID (), 0.001f);
							}
						}
					}

					yield return new WaitForSeconds (durInSec);
				}

				// Every entry is dropped here, including any skipped because its appliance was
				// missing.
				mAssociateChefsForAppliances.Clear ();
				SCUserDetailsManager.Instance.UpdatedStarUpGoals ();
				if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
				{
					SCUserInterfaceScene anUserInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
					if(!SCUserDetailsManager.Instance.GetIsThereAnyGoalAchievementToShow())
					{
						anUserInterfaceScene.UpdateTopMenuDecorValues();
					}

				}
				mIsSpawningAssociateChef = false;
			}
			yield return null;
		}

        /// <summary>
        /// Duplicate ids are ignored. Unlike RegisterTable, this does not mark data as updated,
        /// because appliances are not part of the saved table data.
        /// </summary>
        public void RegisterAppliance(uint inApplianceID)
        {
            if (!this.mRegisteredAppliances.Contains(inApplianceID))
            {
				this.mRegisteredAppliances.Add(inApplianceID);
			}
		}

        /// <summary>
        /// Returns the manager's own list, so changes made by a caller change the registered
        /// appliances.
        /// </summary>
        public List<uint> GetRegisteredAppliances()
        {
            return mRegisteredAppliances;
        }

		/// <summary>
		/// Allows at most one queued entry per appliance. If the appliance is already queued, the
		/// first entry is kept and only a log line is written, whatever chef is passed.
		/// </summary>
		public void AssociateChefForAppliance(uint inChefEntityId, uint inApplianceId, bool isFromStore = false)
        {
			bool isAlreadyAssociated = false;
			for (int i = 0; i < mAssociateChefsForAppliances.Count; i++) {
				SCChefSpawnInfo spawnInfo = mAssociateChefsForAppliances [i];
				if (spawnInfo.mApplianceId == inApplianceId) {
					isAlreadyAssociated = true;
					break;
				}
			}

			if (!isAlreadyAssociated) {
				SCChefSpawnInfo chefSpawnInfo = new SCChefSpawnInfo ();
				chefSpawnInfo.mApplianceId = inApplianceId;
				chefSpawnInfo.mChefEntityId = inChefEntityId;
				chefSpawnInfo.mIsFromStore = isFromStore;
				this.mAssociateChefsForAppliances.Add (chefSpawnInfo);
			} else {
				DebugLog.Log("Replacing existing chefs.");
			}
        }

		/// <summary>
		/// Returns the chef entity id queued for the appliance, or 0 when none is queued. This only
		/// finds entries until SpawnAllAssociatedChefs clears the queue.
		/// </summary>
		public int GetChefAssociationFor(uint inApplianceId)
        {
			int chefEntityId = 0;
			for (int i = 0; i < mAssociateChefsForAppliances.Count; i++) {
				SCChefSpawnInfo spawnInfo = mAssociateChefsForAppliances [i];
				uint anApplianceID = spawnInfo.mApplianceId;
				if (inApplianceId == anApplianceID) {
					chefEntityId = (int)spawnInfo.mChefEntityId;
					break;
				}
			}
			return chefEntityId;
        }

		/// <summary>
		/// Objects that are missing or are not cooking stations are skipped by the null and as
		/// checks.
		/// </summary>
		public void CheckAndUnlockApplianceSlots()
		{
			for (int i = 0; i < mRegisteredAppliances.Count; i++) {
				SCGameObject anGameObject = SCGameObjectManager.Instance.GetGameObjectFromId (mRegisteredAppliances [i]);
				if (anGameObject != null) {
					SCCookingStationObject appliance = anGameObject as SCCookingStationObject;
					if (appliance != null) {
						appliance.CheckAndUnlockSlots ();
					}
				}
			}
		}

		/// <summary>
		/// Makes three passes over the registered tables and pending orders, then redraws the order
		/// wheel. Customers at tables without a pending order are sent back to placing their order.
		/// Tables with dirty dishes are queued for cleaning. Order items whose recipe has now been
		/// cooked once are updated.
		/// </summary>
		public void PlaceAnyMissingOrders()
		{
            //Setting order wheel customers state which has missing orders to from 'Arriving' to 'Placing Order' state

            List<SCOrder> anOrders = SCOrderManager.Instance.GetPendingOrders(SCApplianceSubTypes.eSCApplianceOrderWheel);
            List<SCOrder> gardenWheelOrders = SCOrderManager.Instance.GetPendingOrders(SCApplianceSubTypes.eSCApplianceGardenOrderWheel);
            // Garden wheel orders are appended after the order wheel ones, so every later pass
            // sees both kinds.
            anOrders.InsertRange(anOrders.Count, gardenWheelOrders);

			//resetting customer at the tables whose orders are not placed
			for (int i = 0; i < mRegisteredTables.Count; i++) {
				bool foundMissingOrder = false;
				// No null check is made here, so every registered table id must resolve to a live
				// object.
				SCGameObject gameObject = SCGameObjectManager.Instance.GetGameObjectFromId (mRegisteredTables[i]);
				for (int j = 0; j < anOrders.Count; j++) {
					if (anOrders [j].GetAreaID () == gameObject.GetObjectID ()) {
						foundMissingOrder = true;
						break;
					}
				}

				if (!foundMissingOrder) {
					List<uint> anCustomersOnTable = gameObject.GetCustomersInArea ();
					for (int j = 0; j < anCustomersOnTable.Count; j++) {
						SCCharacterObject anCustomerCharacterObj = (SCCharacterObject) SCGameObjectManager.Instance.GetGameObjectFromId (anCustomersOnTable [j]);
						if (anCustomerCharacterObj != null && anCustomerCharacterObj.GetStateMachine () != null) {
							SCCustomerStateTypes anCustomerState = ((SCCustomerState)anCustomerCharacterObj.GetStateMachine ().GetCurrentState ()).GetCustomerStateType ();
							// A customer is reset if they are placing an order, or if they are
							// waiting for food and no waiter has attended the table. Customers in
							// any other state keep their state.
							if ((anCustomerState == SCCustomerStateTypes.eSCWaitingForFood && !SCWaiterManager.Instance.HasAttendedTable ((int)gameObject.GetObjectID())) || anCustomerState == SCCustomerStateTypes.eSCPlacingOrder) {
								//setting customer back to the state which places the order
								SCCustomerState anCustomerState1 = (SCCustomerState)anCustomerCharacterObj.GetStateMachine ().GetCurrentState ();
								anCustomerState1.SetCustomerStateType ((uint)SCCustomerStateTypes.eSCPlacingOrder);
								anCustomerState1.LoadSaveState ();
							}
						}
					}
				}
			}


            //for tables having uncleaned plates which doesnt have customer.
            for (int i = 0; i < mRegisteredTables.Count; i++)
            {
                SCGameObject gameObject = SCGameObjectManager.Instance.GetGameObjectFromId(mRegisteredTables[i]);
                // Every table with dirty dishes is queued for the waiters. Plates and tray are
                // drawn only when nobody is seated, because seated customers already account for
                // the table's display.
                if (gameObject.ContainsUncleanDishes())
                {
                    SCWaiterManager.Instance.AddToTablesToClean(gameObject.GetObjectID());
                    if (gameObject.GetCustomersInArea().Count == 0)
                    {
                        gameObject.ShowPlatesOnTable(true);
                        gameObject.ShowTrayOnTable(true);
                    }
                }
            }

            //resetting any orders which has recipes which are not cooked once and recipe gets unlocked now
            List<int> cookedOnceRecipesList = SCGameStateManager.Instance.GetCookedOnceRecipes();
            for (int i = 0; i < anOrders.Count; i++)
            {
                List<SCDeliverableItem> anOrderDetails = anOrders[i].GetOrderDetails();
                for (int j = 0; j < anOrderDetails.Count; j++)
                {
                    // Only items with mCount 0 are considered, and only those whose recipe now
                    // appears in the cooked-once list are updated.
                    if (anOrderDetails[j].mCount == 0)
                    {
                        if (cookedOnceRecipesList.Contains((int)anOrderDetails[j].mRecipeID))
                        {
                            anOrders[i].UpdateOrderWithNewRecipe(anOrderDetails[j].mRecipeID);
                        }
                    }
                }
            }


            //Update order wheel

			SCTileMapScene anTileMapScene = SCUserInterfaceManager.Instance().GetGameScene();
			anTileMapScene.UpdateOrderWheelOnTerrain ();
		}

        /// <summary>
        /// Checks only order wheel orders, not garden wheel ones. Any item whose recipe unlocks
        /// above the current level is swapped for a random cooked-once recipe.
        /// </summary>
        public void CheckForLockedRecipesInOrders()
        {
            List<SCOrder> anOrders = SCOrderManager.Instance.GetPendingOrders(SCApplianceSubTypes.eSCApplianceOrderWheel);

            //replacing any order items whose recipes are still locked for the current level
            List<int> cookedOnceRecipesList = SCGameStateManager.Instance.GetCookedOnceRecipes();
            bool orderReplaced = false;

            uint currentLevelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();

            SCGameEntityManager gameEntityManager = SCGameEntityManager.Instance;

            for (int i = 0; i < anOrders.Count; i++)
            {
                List<SCDeliverableItem> anOrderDetails = anOrders[i].GetOrderDetails();
                for (int j = 0; j < anOrderDetails.Count; j++)
                {
                    uint recipeEntityID = anOrderDetails[j].mRecipeID;
                    // Recipes with no entity are left as they are.
                    SCGameEntity recipeEnitity = gameEntityManager.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeRecipe, recipeEntityID);

                    if (recipeEnitity != null && recipeEnitity.GetUnlockLevel() > currentLevelNumber)
                    {
                        // Random.Range with int arguments excludes the upper bound, so the index
                        // stays inside the list.
                        int randomIndex = UnityEngine.Random.Range(0, cookedOnceRecipesList.Count);

                        int cookedOnceRecipe =  cookedOnceRecipesList[randomIndex];

                        anOrders[i].ReplaceOrderItemWith(anOrderDetails[j].mRecipeID, (uint) cookedOnceRecipe);
                        orderReplaced = true;
                    }
                }
            }

            // The order wheel is redrawn only when at least one item was replaced.
            if(orderReplaced)
            {
                SCTileMapScene anTileMapScene = SCUserInterfaceManager.Instance().GetGameScene();
                anTileMapScene.UpdateOrderWheelOnTerrain();
            }
        }


        /******************************************************************
       REGISTER TABLE SECTION
       ******************************************************************/
        public void RegisterTable(uint inTableID)
        {
            // Each id is kept once. Adding one marks the data as changed so the next save includes
            // it.
            if (!this.mRegisteredTables.Contains(inTableID))
            {
				this.mRegisteredTables.Add(inTableID);
				this.mIsDataUpdated = true;
			}
		}

		/***********************************************************************
		USED TO RETURN THE NUMBER OF TABLES REGISTERED IN THE RESTAURENT
		************************************************************************/
		public int GetRegisteredRestaurantTables()
		{
			// Counts only tables whose entity subtype is 1. GetRegisteredGardenRestaurantTables
			// counts subtype 34 in the same way. Every registered id must resolve to an object,
			// because none is null-checked.
			int noOfTableCount = 0;
			for (int i = 0; i < mRegisteredTables.Count; i++) {
				SCGameObject anGameObject = SCGameObjectManager.Instance.GetGameObjectFromId (mRegisteredTables [i]);
				if (anGameObject.GetGameEntityRef () != null && anGameObject.GetGameEntityRef ().GetEntitySubType () == 1) {
					noOfTableCount++;
				}
			}
			return noOfTableCount;
		}

		/***********************************************************************
		REGISTERED RESTAURENT TABLE WITH POINTS ON TABLE
		************************************************************************/
		public uint GetRegisteredRestaurantTableWithPoints()
		{
				
			// Returns the first subtype-1 table, in registration order, that has points waiting to
			// be collected, or 0 when there is none.
			uint tableObjId = 0;
			for (int i = 0; i < mRegisteredTables.Count; i++) {
				SCGameObject gameObject = SCGameObjectManager.Instance.GetGameObjectFromId (mRegisteredTables [i]);
				if (gameObject.GetGameEntityRef () != null && gameObject.GetGameEntityRef ().GetEntitySubType () == 1 && gameObject.PointsNeedToBeCollected ()) {
					tableObjId = mRegisteredTables [i];
					break;
				}
			}
			return tableObjId;
		}

		public int GetRegisteredGardenRestaurantTables()
		{
			int noOfTableCount = 0;
			for (int i = 0; i < mRegisteredTables.Count; i++) {
				SCGameObject anGameObject = SCGameObjectManager.Instance.GetGameObjectFromId (mRegisteredTables [i]);
				if (anGameObject.GetGameEntityRef () != null && anGameObject.GetGameEntityRef ().GetEntitySubType () == 34) {
					noOfTableCount++;
				}
			}
			return noOfTableCount;
		}


        /// <summary>
        /// Removing an id that is present marks the data as changed. Unknown ids are ignored.
        /// </summary>
        public void UnregisterTable(uint inTableID)
        {
            if (this.mRegisteredTables.Contains(inTableID))
            {
				this.mRegisteredTables.Remove(inTableID);
				this.mIsDataUpdated = true;
			}
		}

        /// <summary>
        /// Scans in registration order and returns the first table that is not reserved, has no
        /// points to collect and has no dirty dishes. Missing objects are skipped. 0 means no table
        /// qualifies.
        /// </summary>
        public uint GetFreeTableID()
        {
			for (int i = 0; i < mRegisteredTables.Count; i++) {
				SCGameObject gameObject = SCGameObjectManager.Instance.GetGameObjectFromId (mRegisteredTables [i]);
				if (gameObject != null) {
					if (!gameObject.IsReserved () && !gameObject.PointsNeedToBeCollected () && !gameObject.ContainsUncleanDishes ()) {
						return mRegisteredTables [i];
					}
				}
			}

			return 0;
		}

        /// <summary>
        /// Passes the pause state to the gardener, the message dispatcher and the waiters first, so
        /// delayed messages and waiter work stop along with the visuals. It then hides or shows
        /// customers, chefs, line cooks and cleaners.
        /// </summary>
        public void SetIsPaused(bool inVal)
        {
            this.mIsPaused = inVal;
			SCGardenerManager.Instance.SetIsPaused (this.mIsPaused);
			//pause any messages that has waiting time left to dispatch
			SCMessageDispatcher.Instance().SetCanDispatchMessage(!this.mIsPaused);
			SCWaiterManager.Instance.SetIsPaused (mIsPaused);
			if (mIsPaused) {
				for (int i = 0; i < mRegisteredTables.Count; i++) {
					SCGameObject gameObject = SCGameObjectManager.Instance.GetGameObjectFromId (mRegisteredTables [i]);
					gameObject.HideCustomersOnTable ();
				}

                for (int i = 0; i < this.mRegisteredAppliances.Count; i++)
                {
                    // This is a direct cast, so every registered appliance must be a cooking
                    // station object.
                    SCCookingStationObject gameObject = (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId(mRegisteredAppliances[i]);
                    gameObject.HideChefs();
                }
                

                SCLineCookManager.Instance.HideLineCooks();
                SCCleanerManager.Instance.HideCleaners();

			}else {
				for (int i = 0; i < mRegisteredTables.Count; i++) {
					SCGameObject gameObject = SCGameObjectManager.Instance.GetGameObjectFromId (mRegisteredTables [i]);
					gameObject.ShowCustomersOnTable ();
				}

                for (int i = 0; i < this.mRegisteredAppliances.Count; i++)
                {
                    SCCookingStationObject gameObject = (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId(mRegisteredAppliances[i]);
                    // On resume, a station's chef is shown only when the game state allows that
                    // chef to be shown.
                    if (SCGameStateManager.Instance.CanShowCookingStationAssociatedChef(gameObject.GetAssociatedChef()))
                    {
                        gameObject.ShowChefs();
                    }
                }
                
                SCLineCookManager.Instance.ShowLineCooks();
                SCCleanerManager.Instance.ShowCleaners();
			}
        }


        /***********************************************************************
        USED TO SAVE JSON DATA FOR THIS MANAGER CLASS
        ************************************************************************/
        void CheckAnyUpdate()
        {
            // Always marks the data as changed, so the condition in SaveTablesInfoToJSONWriter
            // always passes and each call writes the full table state.
            this.mIsDataUpdated = true;
        }


        /// <summary>
        /// Writes every registered table under "tables", and the count of subtype-1 tables under
        /// "tables_cnt". Each table entry holds its flags, coin and xp values, its order items and
        /// its seated customers. The token is remembered for UpdatedToServer.
        /// </summary>
        public void SaveTablesInfoToJSONWriter(Dictionary<string, object> inWriter, bool inOnlyUpdated, double inToken)
        {
            CheckAnyUpdate();
            if (mIsDataUpdated || mIsSentToServer || !inOnlyUpdated)
            {

                if (mRegisteredTables != null)
                {
                    List<object> tablesWriter = new List<object>(mRegisteredTables.Count);

					int tableCount = 0;
                    for (int i = 0; i < mRegisteredTables.Count; i++)
                    {
                        SCGameObject gameObject = SCGameObjectManager.Instance.GetGameObjectFromId(mRegisteredTables[i]);
                        if (gameObject != null)
                        {
							// tables_cnt counts only subtype-1 tables, while every table that
							// resolves to an object is written to the list.
							if(gameObject.GetGameEntityRef().GetEntitySubType() == 1)
							{
								tableCount ++;
							}

                            Dictionary<string, object> tableWriter = new Dictionary<string, object>();

                            tableWriter.Add("t_id", mRegisteredTables[i]);

                            //save unclean dishes of the table
                            tableWriter.Add("t_dishes", gameObject.ContainsUncleanDishes());

                            //save the coins and xp are to be collected for the table
                            tableWriter.Add("t_points", gameObject.PointsNeedToBeCollected());

							tableWriter.Add("t_note", gameObject.IsCollectibleAvailable());

                            tableWriter.Add("t_coins", gameObject.GetCoinsValue());
                            tableWriter.Add("t_xp", gameObject.GetXPValue());


                            // Casting a null order gives null, so the null check that follows
                            // covers the cast as well.
                            SCOrder anOrder = (SCOrder) gameObject.GetTableOrder();
                            if (gameObject.GetTableOrder() != null)
                            {
                                List<SCDeliverableItem> anDeliverableItems = anOrder.GetOrderDetails();
                                List<object> orderItemsWriter = new List<object>(anDeliverableItems.Count);

                                for (int j = 0; j < anDeliverableItems.Count; j++)
                                {
                                    Dictionary<string, object> orderItemWriter = new Dictionary<string, object>();

                                    SCDeliverableItem anDeliverableItem = anDeliverableItems[j];

                                    orderItemWriter.Add("rec_id", anDeliverableItem.mRecipeID);
                                    orderItemWriter.Add("rec_count", (int)anDeliverableItem.mCount);

                                    orderItemsWriter.Add(orderItemWriter);
                                }
                                tableWriter.Add("t_or_items", orderItemsWriter.ToArray());
                            }

                            List<uint> anCharacterObjectIds = gameObject.GetCustomersInArea();
                            List<object> customerObjWriter = new List<object>(anCharacterObjectIds.Count);

                            for (int j = 0; j < anCharacterObjectIds.Count; j++)
                            {
                                SCCharacterObject anCharacterObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(anCharacterObjectIds[j]);
                                if (anCharacterObject != null && anCharacterObject.GetStateMachine() != null)
                                {
                                    SCCustomerStateTypes stateType = ((SCCustomerState)anCharacterObject.GetStateMachine().GetCurrentState()).GetCustomerStateType();

                                    // Exiting customers are left out so they do not reappear when
                                    // the data is loaded.
                                    if (stateType != SCCustomerStateTypes.eSCExitting)
                                    {
                                        Dictionary<string, object> tableCharacterWriter = new Dictionary<string, object>();

                                        SCCharacterEntity anEntityRef = (SCCharacterEntity)anCharacterObject.GetGameEntityRef();

                                        tableCharacterWriter.Add("c_o_id", (int)anCharacterObject.GetObjectID());
                                        tableCharacterWriter.Add("c_e_id", (int)anEntityRef.GetEntityID());
                                        tableCharacterWriter.Add("c_outfit_id", (int)anCharacterObject.GetOutfitSetID());
                                        tableCharacterWriter.Add("c_chair_id", (int)anCharacterObject.GetChairID());
                                        tableCharacterWriter.Add("c_state", (int)stateType);
                                        tableCharacterWriter.Add("c_x_tile_pos", (int)(anCharacterObject.GetTilePosition().x));
                                        tableCharacterWriter.Add("c_y_tile_pos", (int)(anCharacterObject.GetTilePosition().y));

                                        customerObjWriter.Add(tableCharacterWriter);
                                    }
                                }
                            }

                            tableWriter.Add("c_info", customerObjWriter.ToArray());
                            tablesWriter.Add(tableWriter);
                        }
                    }
                    // Dictionary.Add throws if "tables" or "tables_cnt" is already present, so
                    // each writer can be filled only once.
                    inWriter.Add("tables", tablesWriter.ToArray());
					inWriter.Add ("tables_cnt", tableCount);

                    //reset the loca update flags
                    this.mIsDataUpdated = false;
                    this.mIsSentToServer = true;
                    this.mUpdateToken = inToken;
                }
            }
        }

        public void UpdatedToServer(double inToken)
        {
            // Both tokens are truncated to int before comparing, so 1234.7 matches a stored
            // 1234.2. A stale token leaves the sent flag set.
            if (this.mIsSentToServer && (int)inToken == (int)this.mUpdateToken)
            {
                this.mIsSentToServer = false;
            }
        }

        /***********************************************************************
        USED TO LOAD SAVED DATA
        ************************************************************************/
        public void LoadSavedTablesInfo(Dictionary<string, object> inJsonObject)
        {
            // Expects "tables" to be a List<object> of Dictionary<string, object> entries. Tables
            // whose object is not present are skipped. The order and customer steps are filled
            // before dishes and food, because those display steps read the rebuilt table state.
            if (inJsonObject != null && inJsonObject.ContainsKey("tables"))
            {
                List<object> tableObjWriter = inJsonObject["tables"] as List<object>;

                for (int i = 0; i < tableObjWriter.Count; i++)
                {
					bool anOrderIsPlaced = false;
                    Dictionary<string, object> tableWriter = tableObjWriter[i] as Dictionary<string, object>;
                    if (tableWriter.ContainsKey("t_id"))
                    {
                        uint tableObjId = Convert.ToUInt32(tableWriter["t_id"]);
						SCGameObject gameObject = SCGameObjectManager.Instance.GetGameObjectFromId(tableObjId);
                        if (gameObject != null)
                        {
                            if (tableWriter.ContainsKey("t_dishes"))
                                gameObject.SetContainsUncleanDishes(Convert.ToBoolean(tableWriter["t_dishes"]));
                            if (tableWriter.ContainsKey("t_points"))
                                gameObject.SetShowPointsToBeCollected(Convert.ToBoolean(tableWriter["t_points"]));
							// Coins and xp are applied to the table only when both keys are
							// present.
							if (tableWriter.ContainsKey("t_xp") && tableWriter.ContainsKey("t_coins"))
								gameObject.UpdateCoinsAndXpValueForTable (Convert.ToUInt32(tableWriter["t_coins"]), Convert.ToUInt32(tableWriter["t_xp"]));

                            bool isNoteCollectible = false;
                            if (tableWriter.ContainsKey("t_note"))
								isNoteCollectible = Convert.ToBoolean(tableWriter["t_note"]);
							// A missing "t_note" key clears the note icon rather than leaving its
							// current state.
							gameObject.SetShowNoteIcon((bool)isNoteCollectible);

							if (tableWriter.ContainsKey("t_or_items"))
                            {
                                // The order is rebuilt for this table. Its xp and coins are read
                                // from the table-level keys, not from the items.
                                SCOrder anOrderItem = new SCOrder(tableObjId);

								if (tableWriter.ContainsKey("t_xp")) {
									anOrderItem.SetXpPoints(Convert.ToInt32(tableWriter ["t_xp"]));	
								}

								if (tableWriter.ContainsKey("t_coins")) {
									anOrderItem.SetCoinPoints(Convert.ToInt32(tableWriter ["t_coins"]));	
								}

                                List<object> orderItemsWriter = tableWriter["t_or_items"] as List<object>;
                                for (int j = 0; j < orderItemsWriter.Count; j++)
                                {
                                    Dictionary<string, object> orderItemWriter = orderItemsWriter[j] as Dictionary<string, object>;

                                    SCDeliverableItem anDeliverableItem = new SCDeliverableItem();

                                    if (orderItemWriter.ContainsKey("rec_id"))
                                    {
                                        anDeliverableItem.mRecipeID = Convert.ToUInt32(orderItemWriter["rec_id"]);
                                    }
                                    if (orderItemWriter.ContainsKey("rec_count"))
                                    {
                                        anDeliverableItem.mCount = Convert.ToUInt32(orderItemWriter["rec_count"]);
                                    }
                                    anOrderItem.AddToOrderList(anDeliverableItem);
                                }
                                gameObject.UpdateTableOrder(anOrderItem);
								// Records that this table has an order, so a saved
								// waiting-for-food state is loaded as eating instead.
								anOrderIsPlaced = true;
                            }

							if(tableWriter.ContainsKey("c_info"))
							{
								List<object> customerObjWriter = tableWriter["c_info"] as List<object>;
								// Saves leave out exiting customers, so a count of 4 means four
								// customers are still seated or active at the table.
								if (customerObjWriter.Count == 4 && !mTablesWithFourCustomers.Contains(tableObjId)) {
									mTablesWithFourCustomers.Add (tableObjId);
								}

								for (int j = 0; j < customerObjWriter.Count; j++) {
									Dictionary<string, object> tableCharacterWriter = customerObjWriter [j] as Dictionary<string, object>;

									uint characterObjID = 0, characterEntityId = 0;
									int characterOutfitId = 0;
									uint chairId = 0, customerStateType = 0;
									uint tilePosX = 0, tilePosY = 0;

									if (tableCharacterWriter.ContainsKey ("c_o_id")) {
										characterObjID = Convert.ToUInt32 (tableCharacterWriter ["c_o_id"]);
									}
									if (tableCharacterWriter.ContainsKey ("c_e_id")) {
										characterEntityId = Convert.ToUInt32 (tableCharacterWriter ["c_e_id"]);
									}
									if (tableCharacterWriter.ContainsKey ("c_outfit_id")) {
										characterOutfitId = Convert.ToInt32 (tableCharacterWriter ["c_outfit_id"]);
									}
									if (tableCharacterWriter.ContainsKey ("c_chair_id")) {
										chairId = Convert.ToUInt32 (tableCharacterWriter ["c_chair_id"]);
									}
									if (tableCharacterWriter.ContainsKey ("c_state")) {
										customerStateType = Convert.ToUInt32 (tableCharacterWriter ["c_state"]);
									}
									if (tableCharacterWriter.ContainsKey ("c_x_tile_pos")) {
										tilePosX = Convert.ToUInt32 (tableCharacterWriter ["c_x_tile_pos"]);
									}
									if (tableCharacterWriter.ContainsKey ("c_y_tile_pos")) {
										tilePosY = Convert.ToUInt32 (tableCharacterWriter ["c_y_tile_pos"]);
									}
									// A negative saved tile coordinate makes Convert.ToUInt32
									// throw OverflowException, and this happens outside the try
									// block.
									CPoint tilePosition = CGeometry.CPointMake ((float)tilePosX, (float)tilePosY);

                                    // Customers whose object id already exists are skipped
                                    // entirely, so loading the same data twice does not duplicate
                                    // them.
                                    if (SCGameObjectManager.Instance.GetGameObjectFromId(characterObjID) == null)
                                    {
                                        SCCharacterEntity charEntity = (SCCharacterEntity)SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeCustomer, characterEntityId);
                                        // Exceptions during spawning are swallowed. The id is
                                        // still added to the table's area and the table is still
                                        // reserved after a failed spawn.
                                        try
                                        {
                                            SCCharacterObject anCustomer = SCCustomerManager.Instance.SpawnCustomer(charEntity, tilePosition, characterOutfitId, characterObjID);
                                            anCustomer.SetChairID(chairId);
                                            anCustomer.SetTableID(tableObjId);
                                            //set state from table writer value
                                            if (anCustomer.GetStateMachine() != null)
                                            {
                                                SCCustomerState customerState = (SCCustomerState)anCustomer.GetStateMachine().GetCurrentState();

                                                //to avoid the bug which is updating the customer state as waiting for food instead of eating food
                                                if (customerStateType == (uint)SCCustomerStateTypes.eSCWaitingForFood && anOrderIsPlaced)
                                                {
                                                    customerState.SetCustomerStateType((uint)SCCustomerStateTypes.eSCEatingFood);
                                                }
                                                else
                                                {
                                                    customerState.SetCustomerStateType(customerStateType);
                                                }

                                                customerState.LoadSaveState();
                                            }
                                            anCustomer.Release();
                                        }
                                        catch (System.Exception)
                                        {

                                        }

                                        //add customer characters to table gameObject area
                                        gameObject.AddCustomerToArea(characterObjID);
                                        //update table reserve status
                                        gameObject.ReserveForCustomer();
                                    }
								}
							}

							// Repeats the dirty-dish handling from PlaceAnyMissingOrders for each
							// loaded table.
							if(gameObject.ContainsUncleanDishes())
							{
								SCWaiterManager.Instance.AddToTablesToClean (gameObject.GetObjectID());
								if (gameObject.GetCustomersInArea ().Count == 0) {
									gameObject.ShowPlatesOnTable (true);
									gameObject.ShowTrayOnTable (true);
								}
							}

							if (gameObject.GetTableOrder () != null) {
								gameObject.ShowFoodOnTable(true);
							}
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds one to the recipe count of the first dishwasher found. Nothing happens when no
        /// dishwasher exists.
        /// </summary>
        public void AddPlatesToDishWasher()
        {
            List<SCGameObject> dishWasherObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeAppliance, (uint)SCApplianceSubTypes.eSCApplianceDishWasher, false);
            if (dishWasherObjects.Count > 0)
            {
                SCCookingStationObject anCookingStation = (SCCookingStationObject)dishWasherObjects[0];
                anCookingStation.SetNumberOfRecipesCooked((int)(anCookingStation.GetNumberOfRecipesCooked() + 1));
            }
        }

		/// <summary>
		/// Returns ids of registered appliances that have no line cook. The direct cast requires
		/// each registered object to be a cooking station.
		/// </summary>
		public List<uint> GetFreeAppliances()
		{
			List<uint> freeAppliances = new List<uint> ();

			//Find the appliances that dont have a line cook.

			for (int i = 0; i < mRegisteredAppliances.Count; i++) {
				SCCookingStationObject appliance = (SCCookingStationObject)(SCGameObjectManager.Instance.GetGameObjectFromId (mRegisteredAppliances [i]));
				//Add appliace without line cook to freeAppliances list
				if (appliance != null && appliance.GetAssociatedLineCook () == null) {
					freeAppliances.Add (mRegisteredAppliances [i]);
				}
			}

			return freeAppliances;
		}

		/// <summary>
		/// First looks for a cooking appliance with no line cook, excluding entity 1021, and
		/// attaches the given line cook to it. If none is found, it picks at random one of the
		/// appliances that already have this line cook. Returns 0 when neither case applies.
		/// </summary>
		public uint GetFreeApplianceForLineCook(uint inlineCookId)
		{
			uint applianceId = 0;
            List<SCGameObject> cookingStationsWithAssociatedChef = new List<SCGameObject>(mRegisteredAppliances.Count);
			for (int i = 0; i < mRegisteredAppliances.Count; i++) {
                SCCookingStationObject appliance = (SCCookingStationObject)(SCGameObjectManager.Instance.GetGameObjectFromId(mRegisteredAppliances[i]));
                if (appliance != null && appliance.GetAssociatedLineCook() == null && appliance.IsCooking() && appliance.GetGameEntityRef().GetEntityID() != 1021) {
                    SCCharacterObject anLineCook = (SCCharacterObject)(SCGameObjectManager.Instance.GetGameObjectFromId(inlineCookId));
                    if (anLineCook != null) {
                        appliance.SetAssociatedLineCook(anLineCook);
						applianceId = mRegisteredAppliances [i];
						break;
					}
                }
                else if(appliance != null && appliance.GetAssociatedLineCook() != null && appliance.GetAssociatedLineCook().GetObjectID() == inlineCookId)
                {
                    cookingStationsWithAssociatedChef.Add(appliance);
                }
			}

            if(applianceId == 0 && cookingStationsWithAssociatedChef.Count > 0)
            {
                int index = UnityEngine.Random.Range(0, cookingStationsWithAssociatedChef.Count);
                SCGameObject cookingStation = cookingStationsWithAssociatedChef[index];
                applianceId = cookingStation.GetObjectID();
            }

			return applianceId;
		}

		//We use this method after line cook's animation is over
		public void ResetAllTableOrders()
		{
			// Every customer at every registered table is sent back to moving to their chair and
			// restored. The state machine is not null-checked, so each customer object must have
			// one.
			for (int i = 0; i < mRegisteredTables.Count; i++) {
				SCGameObject gameObject = SCGameObjectManager.Instance.GetGameObjectFromId (mRegisteredTables [i]);
				List<uint> customerIds = gameObject.GetCustomersInArea ();
				for (int j = 0; j < customerIds.Count; j++) {
					SCCharacterObject characterObject = (SCCharacterObject) SCGameObjectManager.Instance.GetGameObjectFromId (customerIds [j]);
					if (characterObject != null) {
						((SCCustomerState)characterObject.GetStateMachine ().GetCurrentState ()).SetCustomerStateType((uint)SCCustomerStateTypes.eSCMovingToChair);
						((SCCustomerState)characterObject.GetStateMachine ().GetCurrentState ()).RestoreState ();
					}
				}
			}
		}

		public void CustomerExitedFromTable(uint inTableId)
		{
			// The table stops counting toward the four-customer limit used in UpdateRestaurent.
			if (mTablesWithFourCustomers.Contains (inTableId)) {
				mTablesWithFourCustomers.Remove (inTableId);
			}
		}

		public void CustomerEnteredToTheTable(uint inTableId)
		{
			SCGameObject gameObject = SCGameObjectManager.Instance.GetGameObjectFromId (inTableId);
			// Records the table only when exactly four customers are in its area, and only once.
			if (gameObject.GetCustomersInArea ().Count == 4 && !mTablesWithFourCustomers.Contains (inTableId)) {
				mTablesWithFourCustomers.Add (inTableId);
			}
		}

        /// <summary>
        /// Scans every appliance object, not just the registered ones. It matches the chef by
        /// reference and returns true only if that chef's appliance is cooking.
        /// </summary>
        public bool IsAssociatedApplianceCooking(SCCharacterObject inChef)
        {
            bool isCooking = false;
            List<SCGameObject> gameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityType(SCGameEntityTypes.eSCGameEntityTypeAppliance);
            for (int i = 0, count = gameObjects.Count; i < count; i++)
            {
                SCCookingStationObject gameObject = gameObjects[i] as SCCookingStationObject;
                if (gameObject != null && ReferenceEquals(gameObject.GetAssociatedChef(), inChef) && gameObject.IsCooking())
                {
                    isCooking = true;
                    break;
                }
            }

            return isCooking;
        }

		/// <summary>
		/// Objects that are missing or are not cooking stations are skipped.
		/// </summary>
		public void SetAppliancesAsWorking()
		{
			for (int i = 0; i < mRegisteredAppliances.Count; i++) {
				SCGameObject gameObject = SCGameObjectManager.Instance.GetGameObjectFromId (mRegisteredAppliances [i]);
				if (gameObject != null) {
					SCCookingStationObject cookingStation = gameObject as SCCookingStationObject;
					if (cookingStation != null) {
						cookingStation.SetAsAlwaysCooking ();
					}
				}
			}
		}


		//Accessors

        public List<uint> GetRegisteredTables()
        {
            // Returns the manager's own list, not a copy.
            return this.mRegisteredTables;
        }

        public bool GetIsPaused()
        {
            return this.mIsPaused;
        }

        public bool IsDataUpdated()
        {
            // Also true while a save is waiting for the server's token, so callers keep treating
            // the data as unsynced.
            return this.mIsDataUpdated || this.mIsSentToServer;
        }

        // Academy Ship-It event calls
        public void SendAcademyUpgradeBenefitsEvent(SCOrder orderServed)
        {
            List<SCDeliverableItem> orderDetails = orderServed.GetOrderDetails();
            int xpTotal = 0;
            int chefCoinTotal = 0;
            foreach (SCDeliverableItem orderItem in orderDetails)
            {
                // The same academy call returns the chef's bonus coins when the flag is true and
                // the junior chef's when it is false. Both are summed over the order items.
                xpTotal += SCAcademyManager.Instance().GetBonusCoinForRecipeFromUpgrade(orderItem.mRecipeID, true, (int)orderItem.mCount);
                chefCoinTotal += SCAcademyManager.Instance().GetBonusCoinForRecipeFromUpgrade(orderItem.mRecipeID, false, (int)orderItem.mCount);
            }

            // Each total is sent as its own event, and only when it is above zero.
            if (xpTotal > 0)
            {
                SCEventManager.Instance.SendCoinSourcesByLevelEvent((int)SCEventCoinSourcesByLevel.eSCEventCashSourcesByLevelAttributeSourceAcademyChefDishServed, xpTotal);
            }

            if (chefCoinTotal > 0)
            {
                SCEventManager.Instance.SendCoinSourcesByLevelEvent((int)SCEventCoinSourcesByLevel.eSCEventCashSourcesByLevelAttributeSourceAcademyJnrChefDishServed, chefCoinTotal);
            }
        }


        /// <summary>
        /// Table object ids in registration order. That order decides which free table
        /// GetFreeTableID returns first.
        /// </summary>
        private List<uint> mRegisteredTables;
        private List<uint> mRegisteredAppliances;

		// A spawning queue for chefs - added  to fix bugs in spawing
        private List<SCChefSpawnInfo> mAssociateChefsForAppliances;
        private double mLastSpawnTime;//used to spawn new customers after spawn duration
        /// <summary>
        /// Token of the last save. UpdatedToServer compares it after truncating to int.
        /// </summary>
        private double mUpdateToken;


		/// <summary>
		/// 0 until a wine counter object is found, and then its cached object id.
		/// </summary>
		private uint mWineCounterObjectId;

        private bool mIsPaused;
        /// <summary>
        /// Set when tables are added or removed, and by CheckAnyUpdate, and cleared after each
        /// save.
        /// </summary>
        private bool mIsDataUpdated;
        private bool mIsSentToServer;
        /// <summary>
        /// True while SpawnAllAssociatedChefs is working through the queue.
        /// </summary>
        private bool mIsSpawningAssociateChef;

		/// <summary>
		/// Ids of tables that currently hold four customers, compared against the limit worked out
		/// in UpdateRestaurent.
		/// </summary>
		private List<uint> mTablesWithFourCustomers;


        /// <summary>
        /// Minimum gap between customer spawns, in the units returned by
        /// SCGameTimeManager.GetCurrentTime.
        /// </summary>
        public const int SC_CUSTOMER_SPOWN_DURATION = 10;
        private static readonly SCRestaurentManager instance = new SCRestaurentManager();
    }
}

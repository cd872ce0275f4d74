/*
 * Keeps pending customer orders in three lists (regular tables, garden tables, and orders held for
 * waiters), builds new orders when a table asks for one, and saves and restores them as nested
 * dictionaries. GenerateOrderForTable first hands back a stored order for the table, then a
 * tutorial order, then a garden order for garden tables, and otherwise builds a fresh order. A
 * fresh order gets a cook-time class, may get one newly unlocked recipe forced in, has its other
 * slots filled by weighted picks in GetRecipeToOrder, and is then priced in XP and coins. The
 * weights read the pending lists and mAlreadyOderedRecipes, a per-level history filled as orders
 * are removed, so each removal changes later picks. mIsDataUpdated marks unsaved changes, and
 * SaveOrdersInfoToJSONWriter and UpdatedToServer form a token handshake that keeps the data being
 * rewritten until the matching acknowledgement arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace StarChef
{
	//SCOrderManager follows singleton pattern, it stores data regarding all pending orders...
	public class SCOrderManager
	{
		/// <summary>
		/// Entity id whose associated items form a recipe list. GetRecipeToOrder gives those
		/// recipes zero weight and the regular new-recipe offer drops them, while garden generation
		/// draws its new recipes only from that list and boosts them in GetRecipeToOrderForGraden.
		/// </summary>
		private const uint SC_DESIRABLE_LIST = 1021u;

		/// <summary>
		/// Orders for non-garden tables. Lookups by table act only on the first order whose area id
		/// matches.
		/// </summary>
		private List<SCOrder> mPendingOrders;
		/// <summary>
		/// Filled only through AddOrderToPendingWithWaiterList, with no cap. These orders count in
		/// totals, saves and weighting, but RemoveOrderOfTable, AddBonusXpForTable,
		/// UpdateOrdersWithNew and ResetAllOrders do not touch them.
		/// </summary>
		private List<SCOrder> mPendingWaiterOrders;
		/// <summary>
		/// Cap checked by AddOrderToPendingList for regular orders. An order arriving over the cap
		/// is simply not stored. The constructor and DeleteInstance both set it to 10.
		/// </summary>
		private uint mMaxPendingOrders;
		/// <summary>
		/// Orders for tables whose entity subtype is the garden table.
		/// </summary>
		private List<SCOrder> mPendingGardenOrders;
		/// <summary>
		/// Garden counterpart of mMaxPendingOrders, set to 5.
		/// </summary>
		private uint mMaxPendingGardenOrders;
		/// <summary>
		/// Sum of the total cook time of orders removed in this level. A negative value stops it
		/// from growing, leaves it out of saves and switches off the time-based XP and coin pricing
		/// used above level 5. LoadSavedOrdersInfo sets it to -1 when a save has no tot_cook_time.
		/// </summary>
		private float mTotalTimeInCurLevel;
		/// <summary>
		/// Set by each mutation and cleared when a save is written or loaded. A save that asks for
		/// updates only is written just when this flag or mIsSentToServer is set.
		/// </summary>
		private bool mIsDataUpdated;
		/// <summary>
		/// True from a written save until UpdatedToServer gets the same token back. While it is
		/// true, every later save writes again.
		/// </summary>
		private bool mIsSentToServer;
		/// <summary>
		/// Token of the last written save, compared in UpdatedToServer.
		/// </summary>
		private double mUpdateToken;
		/// <summary>
		/// Per-level history mapping a recipe id to the number of item lines naming it in orders
		/// removed through RemoveOrderOfTable. AlreadyOrderedCount adds it when not limited to
		/// pending orders. ResetOrderListForLevel clears it.
		/// </summary>
		private Dictionary<uint, int> mAlreadyOderedRecipes;

		/// <summary>
		/// Private, so the static instance at the end of the class is the only object.
		/// </summary>
		private SCOrderManager()
		{
			mPendingOrders = new List<SCOrder> ();
            mPendingWaiterOrders = new List<SCOrder>();
            mMaxPendingOrders = 10;
			mPendingGardenOrders = new List<SCOrder> ();
			mMaxPendingGardenOrders = 5;
			mIsDataUpdated = false;
			mIsSentToServer = false;
            mTotalTimeInCurLevel = 0.0f;
            mAlreadyOderedRecipes = new Dictionary<uint, int>();
		}

		/// <summary>
		/// Puts every field back to its constructor value on the same object instead of replacing
		/// the singleton, so references held elsewhere stay valid. Unlike ResetAllOrders, this also
		/// empties the waiter list.
		/// </summary>
		public void DeleteInstance(){
			mPendingOrders.Clear ();
            mPendingWaiterOrders.Clear();
            mMaxPendingOrders = 10;
			mPendingGardenOrders.Clear ();
			mMaxPendingGardenOrders = 5;
			mIsDataUpdated = false;
			mIsSentToServer = false;
            mTotalTimeInCurLevel = 0.0f;
            mAlreadyOderedRecipes.Clear();
        }

        /// <summary>
        /// Returns the single instance created by the static initializer.
        /// </summary>
        public static SCOrderManager Instance 
		{ 
			get { return instance; }
		}

		//Attemps to add order to pending list, fails if pending list is full...
		public void AddOrderToPendingList(SCOrder inOrder) 
		{
			// The order's area id must resolve to a game object whose entity is an SCUtilityItem.
			// The cast below depends on that, and the entity's subtype picks the list.
			SCGameObject GO = SCGameObjectManager.Instance.GetGameObjectFromId (inOrder.GetAreaID ());
            SCUtilityItem Area = (SCUtilityItem)GO.GetGameEntityRef ();

			if ((Area.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenTable)) { 
				// When the list is over its cap the order is dropped, the caller gets no signal,
				// and mIsDataUpdated is still set below.
				if(mPendingGardenOrders.Count <= mMaxPendingGardenOrders) {
					mPendingGardenOrders.Add(inOrder);
				}
			} else { 		
				if(mPendingOrders.Count <= mMaxPendingOrders) {
					mPendingOrders.Add(inOrder);
				}	
			}

			mIsDataUpdated = true;
		}

       public void AddOrderToPendingWithWaiterList(SCOrder inOrder)
        {
            // Appended with no cap or subtype check. GenerateOrderForTable searches this list
            // before the other two.
            mPendingWaiterOrders.Add(inOrder);
            mIsDataUpdated = true;
        }

		//Get pending order list...
		public List<SCOrder> GetPendingOrders (SCApplianceSubTypes inOrderWheelType = SCApplianceSubTypes.eSCApplianceOrderWheel) 
		{
			if (inOrderWheelType == SCApplianceSubTypes.eSCApplianceOrderWheel) {
				// Returns a copy of the list, so callers cannot add or remove stored orders
				// through it, though the SCOrder objects inside are shared. Any wheel type other
				// than eSCApplianceOrderWheel gets the garden list.
				return mPendingOrders.ToList<SCOrder> ();
			} else {
				return mPendingGardenOrders.ToList<SCOrder> ();
			}
		}

		//Add XP bonus for in pending table...
		public void AddBonusXpForTable(uint inTableID, int inBonusXPPer) 
		{
			// Only the first order for the table gets the bonus, searched in the regular list and
			// then the garden list. The bonus is XP times the percentage, rounded: 45 XP at 20
			// percent adds 9 for 54, and 47 XP at 15 percent adds 7.05, which rounds to 7.
			bool lIsFound = false;
			foreach(SCOrder Order in mPendingOrders)
			{
				if(Order.GetAreaID() == inTableID) 
				{
					int lXPPoints = Order.GetXpPoints();
					int lAddCount = Mathf.RoundToInt(lXPPoints * (inBonusXPPer/100.0f));
					Order.SetXpPoints(Order.GetXpPoints() + lAddCount);
					lIsFound = true;
					break;
				}
			}	

			if (lIsFound == false) {
				foreach(SCOrder Order in mPendingGardenOrders)
				{
					if(Order.GetAreaID() == inTableID) 
					{
						int lXPPoints = Order.GetXpPoints();
						int lAddCount = Mathf.RoundToInt(lXPPoints * (inBonusXPPer/100.0f));
						Order.SetXpPoints(Order.GetXpPoints() + lAddCount);
						lIsFound = true;
						break;
					}
				}	
			}
		}

		//Removes all orders associated with table id from pending list...
		public bool RemoveOrderOfTable(uint inTableID) 
		{
			// Removes at most one order, looking in the regular list before the garden list. Each
			// removed order is first written into the level history, and that history lowers its
			// recipes' weights in later picks. The break right after Remove ends the foreach
			// before its enumerator runs again over the changed list.
			bool lIsOrderRemoved = false;
			foreach(SCOrder Order in mPendingOrders)
			{
				if(Order.GetAreaID() == inTableID) 
				{
					UpdateRecipeOrderListForCurrentLevel(Order);
					mPendingOrders.Remove(Order);
					lIsOrderRemoved = true;
					mIsDataUpdated = true;	
					break;
				}
			}	

			if (lIsOrderRemoved == false) {
				foreach(SCOrder Order in mPendingGardenOrders)
				{
					if(Order.GetAreaID() == inTableID) 
					{
						UpdateRecipeOrderListForCurrentLevel(Order);
						mPendingGardenOrders.Remove(Order);
						lIsOrderRemoved = true;
						mIsDataUpdated = true;	
						break;
					}
				}	
			}

			return lIsOrderRemoved;
		}

		//Transfer all orders associated with table id to other entity...
		public void TransferOrderOfTableToTable(uint inOldTableId, uint inNewTableId) {
			// Each of the three lists moves at most its first order for the old table to the new
			// one, so a single call can move up to three orders.
			foreach(SCOrder Order in mPendingOrders)
			{
				if(Order.GetAreaID() == inOldTableId) 
				{
					Order.ChangeAreaTo(inNewTableId);
					mIsDataUpdated = true;	
					break;
				}
			}

			foreach(SCOrder Order in mPendingGardenOrders)
			{
				if(Order.GetAreaID() == inOldTableId) 
				{
					Order.ChangeAreaTo(inNewTableId);
					mIsDataUpdated = true;	
					break;
				}
			}

            foreach (SCOrder Order in mPendingWaiterOrders)
            {
                if (Order.GetAreaID() == inOldTableId)
                {
                    Order.ChangeAreaTo(inNewTableId);
                    mIsDataUpdated = true;
                    break;
                }
            }
        }

		//Removes a order associated with table id from pending list but returns the order...
		public SCOrder GenerateOrderForTable(uint inTableID) 
		{
			// Returns null only when the table id resolves to no game object, and then no list is
			// changed. Otherwise the result is a stored order, a tutorial order, a garden order or
			// a fresh order, tried in that order of preference.
			SCOrder lOrder = null;
			SCGameObject lGameObject = SCGameObjectManager.Instance.GetGameObjectFromId (inTableID);
			if (lGameObject != null) {
				uint lGameObjectID = lGameObject.GetObjectID ();

                // The lists are searched waiter first, then regular, then garden, and each gives
                // up its first order for this table.
                for (int i = 0; i < mPendingWaiterOrders.Count; ++i) {
                    if (lGameObjectID == mPendingWaiterOrders[i].GetAreaID())
                    {
                        lOrder = mPendingWaiterOrders[i];
                        mPendingWaiterOrders.RemoveAt(i);
                        break;
                    }
                }

                for (int i = 0; i < mPendingOrders.Count; ++i) {
					if(lGameObjectID == mPendingOrders[i].GetAreaID()) 
					{
						lOrder = mPendingOrders[i];
						mPendingOrders.RemoveAt(i);
						break;
					}
				}	

				for(int i = 0; i < mPendingGardenOrders.Count; ++i) 
				{
					if(lGameObjectID == mPendingGardenOrders[i].GetAreaID()) 
					{
						lOrder = mPendingGardenOrders[i];
						mPendingGardenOrders.RemoveAt(i);
						break;
					}
				}

				// The tutorial handler is asked on every call. When it returns an order, that
				// order is used even if a stored order was found above.
				SCOrder orderFromTut = SCTutorialManager.Instance().GetTutorialHandler().GenerateOrderCallback(lGameObjectID);
				if (orderFromTut != null && lOrder != null) {
					lOrder = null;
				}

				if (lOrder == null && orderFromTut != null) {
					lOrder = orderFromTut;
				}

				// A garden table with no order found above gets a freshly generated garden order.
				if (lOrder == null && lGameObject.GetGameEntityRef().GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenTable) {
					lOrder = GenerateOrderForGardenTable (inTableID);
				}


				//If no pending order is present, generate a new one !!
				if(lOrder == null) 
				{
					// Fresh order path. Nothing here adds the new order to a pending list.
					lOrder = new SCOrder(lGameObjectID);
					// The customer count at the table sets how many recipes the order may hold,
					// below.
					uint lTotalCusomerCount = (uint)lGameObject.GetCustomersInArea().Count;

					List<int> lNewRecipes = SCGameStateManager.Instance.GetNewRecipes();
					Dictionary<uint, uint> lCookedRecipes = SCGameStateManager.Instance.GetCookedRecipes();
					bool lIsWhatsNewAvailable = false;
					List<int> lRecipesNotCookedOnce = new List<int>();
					List<int> lNewlyAddedAppliances = new List<int>();
					int lLevelNumber = (int)(SCUserDetailsManager.Instance.GetCurrentLevelNumber());
					SCGameLevel lCurGameLevel = SCGameLevelConfigManager.Instance().GetDetailsOfLevel((uint)lLevelNumber);
					int lMaximumOpenedTables = SCRestaurentManager.Instance.GetRegisteredRestaurantTables();

					// The reserve of free orders cannot exceed the number of open tables: with 4
					// tables and a configured 6 it falls back to 1. minLimit below is tables minus
					// this reserve, for example 8 - 2 = 6.
					int mMinimumFreeOrderCount = SCGameVariablesConfigManager.Instance().GetMinimuFreeOrder();
					if (mMinimumFreeOrderCount > lMaximumOpenedTables) {
						mMinimumFreeOrderCount = 1;
					}

					SCGameEntity lRecipeListDesirable = SCGameEntityManager.Instance.GetGameEntity(SC_DESIRABLE_LIST);
					List<SCAssociatedItemInfo> lRecipesDesirable = lRecipeListDesirable.GetAssociatedItems();

					// Recipes on the SC_DESIRABLE_LIST entity are taken out of the regular
					// new-recipe candidates.
					foreach (SCAssociatedItemInfo lInfo in lRecipesDesirable) {
						if (lNewRecipes.Contains(lInfo.mItemID)) {
							lNewRecipes.Remove(lInfo.mItemID);
						}
					}

					List<int> lOrderSelectionClass = SCGameVariablesConfigManager.Instance().GetOrderSelectionClass();
					// Class search starts at the last index and steps down. It stops at the
					// first class that has recipes, or at class 0, or when the class already has
					// its share of orders.
					int lSelectedClass = lOrderSelectionClass.Count;
					float lMaxTimeForOrder = 0;
					bool lIsSearchDone = false;
					if (lOrderSelectionClass.Count > 0) {//Get class that should be allocated
						List<int> lRecipesInClass;
						bool lIsClassOpen = false;
						do{
							lSelectedClass--;
							lRecipesInClass  = GetRecipesInClass(lSelectedClass);
							if(lIsSearchDone == false && lRecipesInClass.Count > 0) {
								// Example with bounds [60, 120, 300]: the search starts at class
								// 2, recipes taking more than 120 and less than 300. If it has
								// recipes, the time budget is 300 plus the bound two steps below,
								// 60, giving 360. Class 1 would give 120 + 60 = 180 and class 0
								// just 60. Only the first class found with recipes and a positive
								// budget sets it.
								lMaxTimeForOrder = lOrderSelectionClass[lSelectedClass];
								if(lSelectedClass > 1) {
									lMaxTimeForOrder += lOrderSelectionClass[lSelectedClass - 2];
								} else if(lSelectedClass > 0) {
									lMaxTimeForOrder += lOrderSelectionClass[lSelectedClass - 1];
								}
								if(lMaxTimeForOrder > 0) {
									lIsSearchDone = true;
								}
							}

							int lOrderCount = GetOrderCountInClass(lSelectedClass);
							// A class stays open while it has no orders or fewer than ceil(tables
							// / 4), which is 3 for 10 tables. An empty class hands over to the one
							// below only while it is open.
							lIsClassOpen = (lOrderCount == 0 || lOrderCount < Mathf.CeilToInt(lMaximumOpenedTables/4.0f));//evenly spread order for both classes
						} while (lRecipesInClass.Count == 0 && (lSelectedClass > 0 && lIsClassOpen));
					} else {
						// An index of -1 tells GetRecipeToOrder to skip all class handling, and
						// lMaxTimeForOrder stays 0.
						lSelectedClass = -1;
					}
					
					if(lNewRecipes.Count > 0) {
						// loverall counts, for each new recipe, the item lines across all three
						// pending lists that name it. toverallpen counts the orders holding at
						// least one new recipe.
						Dictionary<int, int> loverall = new Dictionary<int, int> ();
						int toverallpen = 0;
						List<SCOrder> lOrderCheck = mPendingOrders.ToList<SCOrder>();
						lOrderCheck.InsertRange(lOrderCheck.Count, mPendingWaiterOrders);
						lOrderCheck.InsertRange (lOrderCheck.Count, mPendingGardenOrders);

						for (int x = 0; x < lOrderCheck.Count; x++) {
							SCOrder checkOrder = lOrderCheck[x];
							bool hasNewRecipe = false;
							List<SCDeliverableItem> checkOrderDetails = checkOrder.GetOrderDetails ();
							for (int n = 0; n < checkOrderDetails.Count; n++) {
								int recId = (int)checkOrderDetails[n].mRecipeID;
								for (int v = 0; v < lNewRecipes.Count; v++) {
									if (recId == lNewRecipes [v]) {
										if (!loverall.ContainsKey (recId)) 
										{
											loverall.Add (recId, 0);
										}

										loverall [recId]++;
										hasNewRecipe = true;
									}
								}
							}

							if (hasNewRecipe) {
								toverallpen++;
							}
						}

						// discount counts new recipes accepted through the missing-appliance path
						// below. It is sent through SendSurpriseMeOrderEvent even when it is zero.
						int discount = 0;
						for (int i = 0; i < lNewRecipes.Count; i++) {
							// isfarmnotIngAdded turns false when no game object exists for the
							// recipe's first station. isrecipenotIngAdded turns false when any
							// sub-recipe's first station has no game object. A recipe with no
							// stations keeps both true.
							bool isfarmnotIngAdded = true;
							bool isrecipenotIngAdded = true;
							SCGameEntity checkGameRecipeNew = SCGameEntityManager.Instance.GetGameEntity ((uint)lNewRecipes[i]);
							if (checkGameRecipeNew != null && checkGameRecipeNew.GetStations ().Count > 0) {
								// Recipes that unlock above the current level are skipped
								// outright.
								if (checkGameRecipeNew.GetUnlockLevel () > lLevelNumber) {
									continue;
								}

								int itemAppliance = checkGameRecipeNew.GetStations () [0];
								List<SCGameObject> lTablesItem = SCGameObjectManager.Instance.GetGameObjectsOfEntityId ((uint)itemAppliance);
								if (lTablesItem.Count == 0) {
									isfarmnotIngAdded = false;
								} else {
									List<SCAssociatedItemInfo> lItemsRelated = checkGameRecipeNew.GetAssociatedItems();
									foreach(SCAssociatedItemInfo lItem in lItemsRelated) {
										SCGameEntityTypes lItemType = SCGameEntity.GetGameEntityType((uint)lItem.mItemID);
										if(lItemType == SCGameEntityTypes.eSCGameEntityTypeRecipe) {
											SCGameEntity lGameReceipeRecipeNew = SCGameEntityManager.Instance.GetGameEntity ((uint)lItem.mItemID);
											if(lGameReceipeRecipeNew != null && lGameReceipeRecipeNew.GetStations().Count > 0){
												int itemStn = lGameReceipeRecipeNew.GetStations()[0];
												List<SCGameObject> lTables = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)itemStn);
												if(lTables.Count == 0) {
													isrecipenotIngAdded = false;
												}
											}
										}
									}
								}
							}

							if (checkGameRecipeNew == null) {
								continue;
							}

							int minLimit = lMaximumOpenedTables - mMinimumFreeOrderCount;
							if (isfarmnotIngAdded && isrecipenotIngAdded) {
								// Only recipes named by fewer than minLimit pending item lines are
								// paced here. A recipe at or over the limit falls through to the
								// else-if further down.
								if (!loverall.ContainsKey (lNewRecipes [i]) || loverall[lNewRecipes[i]] < minLimit) {
									int diffLevelMin = checkGameRecipeNew.GetUnlockLevel ();
									int diffLevelMax = checkGameRecipeNew.GetUnlockThresholdLevel ();
									int diffRange = diffLevelMax - diffLevelMin + 1;

									List<int> newIntroRecipes = SCGameStateManager.Instance.GetNewlyIntroducedRecipes ();
									if (newIntroRecipes.Contains ((int)checkGameRecipeNew.GetEntityID ())) {
										diffLevelMin = SCUserDetailsManager.Instance.GetNewIntroRecipeUnlockLevel ();
										diffLevelMax = diffLevelMin + diffRange - 1;
									}

									// Pacing example: unlock 10 and threshold 14 give a range of
									// 5. At level 12, 3 of those 5 levels have passed, so 60. With
									// minLimit 6 and 2 pending uses, 33 is below 60 and the recipe
									// is offered. From the threshold level on it is always
									// offered. A newly introduced recipe keeps its window width
									// but the window starts at its stored introduction level.
									int diffLevelEq = lLevelNumber - diffLevelMin + 1;
									int diffRangePercent = (int)(((float)diffLevelEq / (float)diffRange) * 100.0f);

									int alAddCount = AlreadyOrderedCount (checkGameRecipeNew.GetEntityID (), true);
									int alAddCountPercent = (int)(((float)alAddCount / (float)minLimit) * 100.0f);

									if (lLevelNumber >= diffLevelMax || alAddCountPercent < diffRangePercent) {
										lRecipesNotCookedOnce.Add (lNewRecipes [i]);
									}
									// continue keeps a recipe handled by the pacing above out of
									// the else-if below.
									continue;
								}
							}

							if (!isfarmnotIngAdded || !isrecipenotIngAdded) {
								// Missing-appliance path. The entity checked is the recipe's own
								// first station when that has no game object, otherwise the first
								// sub-recipe station with none. The same pacing then runs on that
								// appliance's unlock window and on how many pending orders already
								// need it.
								SCGameEntity checkGameEntityAppliance = null;

								if (!isfarmnotIngAdded && checkGameRecipeNew != null && checkGameRecipeNew.GetStations().Count > 0) {
									int itemAppliance = checkGameRecipeNew.GetStations()[0];
									checkGameEntityAppliance = SCGameEntityManager.Instance.GetGameEntity((uint)itemAppliance);
								} else if(!isrecipenotIngAdded) {
									List<SCAssociatedItemInfo> lItemsRelated = checkGameRecipeNew.GetAssociatedItems();
									foreach(SCAssociatedItemInfo lItem in lItemsRelated) {
										SCGameEntityTypes lItemType = SCGameEntity.GetGameEntityType((uint)lItem.mItemID);
										if(lItemType == SCGameEntityTypes.eSCGameEntityTypeRecipe) {
											SCGameEntity lGameReceipeRecipeNew = SCGameEntityManager.Instance.GetGameEntity ((uint)lItem.mItemID);
											if(lGameReceipeRecipeNew != null && lGameReceipeRecipeNew.GetStations().Count > 0){
												int itemStn = lGameReceipeRecipeNew.GetStations()[0];
												List<SCGameObject> lTables = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)itemStn);

												if(lTables.Count == 0) {
													checkGameEntityAppliance = SCGameEntityManager.Instance.GetGameEntity((uint)itemStn);
													break;
												}
											}
										}
									}
								}									

								if (checkGameEntityAppliance != null) {
									int diffLevelMin = checkGameEntityAppliance.GetUnlockLevel ();
									int diffLevelMax = checkGameEntityAppliance.GetUnlockThresholdLevel ();
									int diffRange = diffLevelMax - diffLevelMin + 1;
								
									if (SCGameStateManager.Instance.IsApplianceNewlyIntroduced (checkGameEntityAppliance.GetEntityID ())) {
										diffLevelMin = SCGameStateManager.Instance.GetNewlyIntroducedApplianceLevelNumberForAppliance (checkGameEntityAppliance.GetEntityID ());
										diffLevelMax = diffLevelMin + diffRange - 1;
									}

									int diffLevelEq = lLevelNumber - diffLevelMin + 1;
									int diffRangePercent = (int)(((float)diffLevelEq / (float)diffRange) * 100.0f);

									int alAddCount = AlreadyOrderedCountForAppliance (checkGameEntityAppliance.GetEntityID ());
									int alAddCountPercent = (int)(((float)alAddCount / (float)minLimit) * 100.0f);

									if (lLevelNumber >= diffLevelMax || alAddCountPercent < diffRangePercent) {
										// The recipe id is stored, not the appliance id, so the
										// forced item asks for the recipe that needs the new
										// appliance.
										lNewlyAddedAppliances.Add (lNewRecipes [i]);
										discount++;
									}
								}
							} else if (loverall.ContainsKey (lNewRecipes [i]) && loverall [lNewRecipes [i]] >= 0 && lCookedRecipes.ContainsKey ((uint)lNewRecipes [i]) == false) {
								lRecipesNotCookedOnce.Add (lNewRecipes[i]);
							}
						}

						SCEventManager.Instance.SendSurpriseMeOrderEvent (discount);
						// Brings a lower unlock level to index 0 by swapping indices 0 and i. With
						// unlock levels [15, 12, 9], step 1 gives [12, 15, 9] and step 2 gives [9,
						// 15, 12]. Only the first slot is read later.
						for (int i = 1; i < lNewlyAddedAppliances.Count; i++) {
							SCGameEntity lgmRcpPrev = SCGameEntityManager.Instance.GetGameEntity ((uint)lNewlyAddedAppliances[0]);
							SCGameEntity lgmRcpCur = SCGameEntityManager.Instance.GetGameEntity ((uint)lNewlyAddedAppliances[i]);
							if (lgmRcpPrev != null && lgmRcpCur != null) {
								int lgmRcpLevelPrev = lgmRcpPrev.GetUnlockLevel();
								int lgmRcpLevelCur = lgmRcpCur.GetUnlockLevel();
								if (lgmRcpLevelPrev > lgmRcpLevelCur) {
									lNewlyAddedAppliances = SCUtilities.SwapListItems<int> (lNewlyAddedAppliances, 0, i);
								}
							}
						}

						// An offer is made only while fewer orders than minLimit already hold a
						// new recipe. With 8 tables and a reserve of 2, that means at most 5 such
						// orders.
						if (lRecipesNotCookedOnce.Count > 0 || lNewlyAddedAppliances.Count > 0) {
							if (toverallpen < lMaximumOpenedTables - mMinimumFreeOrderCount) {
								lIsWhatsNewAvailable = true;
							}
						}
					}

					int lGeneratedXp = SCUserDetailsManager.Instance.GetXpCount();
					// Example: goal 500 over 8 minimum orders gives ceil(62.5) = 63 per order.
					// With a minimum of 20 the range is 43, and Random.Range(0, 43) excludes 43,
					// so XP falls in 20..62. If the per-order goal is 15, at or below the minimum,
					// the minimum drops to 7 and XP falls in 7..14.
					int mGoalXP = Mathf.CeilToInt((float)lCurGameLevel.GetGoalXP() / lCurGameLevel.GetMinOrders());
					int mMinXPPerOrder = lCurGameLevel.GetMinXPPerOrder();
					if (mGoalXP <= mMinXPPerOrder) {
						mMinXPPerOrder = mGoalXP / 2;
					}

					int lMaxPossibleXp = mGoalXP - mMinXPPerOrder;

					// Coins use the same shape as XP, built from the level's max coins and its
					// minimum coins per order.
					int lMaximumCoins = Mathf.CeilToInt(lCurGameLevel.GetMaxCoins() / (float)lCurGameLevel.GetMinOrders());
					int mMinCoinsPerOrder = lCurGameLevel.GetMinCoinsPerOrder();
					if (lMaximumCoins <= mMinCoinsPerOrder) {
						mMinCoinsPerOrder = lMaximumCoins / 2;
					}
					int lMaxCoinsPossible = lMaximumCoins - mMinCoinsPerOrder;

					int lXpToAdd = 0;
					int lCoinsToAdd = 0;
					// A range of zero or less leaves the reward at 0 instead of calling
					// Random.Range.
					if (lMaxPossibleXp > 0) {
						lXpToAdd = mMinXPPerOrder + UnityEngine.Random.Range (0, lMaxPossibleXp);
					}

					if (lMaxCoinsPossible > 0) {
						lCoinsToAdd = mMinCoinsPerOrder + UnityEngine.Random.Range (0, lMaxCoinsPossible);
					}

					List<int> lRecipesInLastThreeOrders = new List<int> ();

					lRecipesInLastThreeOrders.Clear ();
					// Because the customer count is uint, Random.Range resolves to its float
					// overload, which returns a value from 0 to the count inclusive. The sum is
					// then truncated. With 4 customers: 2 + [0, 4] + 1 gives 3..7, capped to 6.
					// With no customers the count is 1.
					int lMaximumRecipeCountInOrder = (int)(Mathf.CeilToInt(lTotalCusomerCount / 2.0f) + (UnityEngine.Random.Range(0, lTotalCusomerCount) + 1)) ;
					if (lMaximumRecipeCountInOrder > 6)
						lMaximumRecipeCountInOrder = 6;
					int lMinimumMaxCookTime = 0;
					int lTotalCookTime = 0;
					int lMaximumItemsInOrderLimit = SCGameVariablesConfigManager.Instance().GetMaxItemsInOrderForCurrentLevel();

					// Level 3 orders hold one recipe. The first regular order there pays the
					// remaining XP to the goal plus 10 percent: goal 100 with 40 earned gives 60 +
					// 6 = 66.
					if (lLevelNumber == 3) {
						lMaximumRecipeCountInOrder = 1;
						if (mPendingOrders.Count == 0) {
							lXpToAdd = (int)(lCurGameLevel.GetGoalXP() - lGeneratedXp);
							lXpToAdd = lXpToAdd + (int)(lXpToAdd * 0.100f);
						} else {
							// Otherwise the XP is quartered when it and the first pending order
							// together would pass the level goal.
							int xpSummation = mPendingOrders [0].GetXpPoints () + lXpToAdd;
							if (lCurGameLevel.GetGoalXP () < xpSummation) {
								lXpToAdd /= 4;
							}
						}
					} else if(lLevelNumber <= 5) {
						// Levels up to 5, other than 3, cap the order at 2 recipes. Higher levels
						// use the configured item limit, never above 6.
						if (lMaximumRecipeCountInOrder > 2) {
							lMaximumRecipeCountInOrder = 2;
						}
					} else if (lMaximumRecipeCountInOrder > lMaximumItemsInOrderLimit) {
						lMaximumRecipeCountInOrder = lMaximumItemsInOrderLimit > 6 ? 6 : lMaximumItemsInOrderLimit;
					}

					for (int i = 0; i < lMaximumRecipeCountInOrder; i++) {
						SCDeliverableItem lDeliverableItem = new SCDeliverableItem ();

						// The forced item can take the second slot at the earliest, and only once,
						// so a one-recipe order never gets it. Its mCount of 0 makes IsOrderReady
						// report the order as not ready, and GetRecipeListForAllOrderes leaves it
						// out. Setting the class to -1 lifts class limits for the remaining picks.
						if (lIsWhatsNewAvailable && i != 0) {
							//Force add unlocked recipes...
							if(lNewlyAddedAppliances.Count > 0) {
								// The appliance path wins over the not-yet-cooked list, using the
								// entry moved to the front by the swap loop above.
								lDeliverableItem.mRecipeID = (uint)lNewlyAddedAppliances[0];
							} else {
								lDeliverableItem.mRecipeID = (uint)lRecipesNotCookedOnce[UnityEngine.Random.Range (0, lRecipesNotCookedOnce.Count)];
							}							
							lDeliverableItem.mCount = 0;

							SCGameEntity lGameEntity = SCGameEntityManager.Instance.GetGameEntity (lDeliverableItem.mRecipeID);
							if(lGameEntity != null) {
								SCEventManager.Instance.SendWhatsNewRecipeOrderEvent(lGameEntity.GetEntityName(), true);
							}

							lIsWhatsNewAvailable = false;
							lSelectedClass = -1;
						} else {
							// The recipes already picked are passed in so that repeats are avoided
							// and lMaxTimeForOrder is kept. A result of 0 leaves the slot empty,
							// so an order can end with fewer items than
							// lMaximumRecipeCountInOrder.
							int lRecipeToOrder = GetRecipeToOrder(lMaximumRecipeCountInOrder, lRecipesInLastThreeOrders, lSelectedClass, lMaxTimeForOrder);
							lDeliverableItem.mRecipeID = 0;						
							if (lRecipeToOrder > 0) {
								lDeliverableItem.mRecipeID = (uint)lRecipeToOrder;
								lDeliverableItem.mCount = 1;

								lRecipesInLastThreeOrders.Add((int)lDeliverableItem.mRecipeID);
							} 
						}

						if(lDeliverableItem.mRecipeID > 0) {
							SCGameEntity lGameEntity = SCGameEntityManager.Instance.GetGameEntity (lDeliverableItem.mRecipeID);
							if(lGameEntity != null) {
								// The longest single build time becomes the order's max cook time,
								// which GetOrderCountInClass uses to place the order in a class.
								// The sum becomes its total cook time.
								if(lMinimumMaxCookTime < lGameEntity.GetBuildTime()) {
									lMinimumMaxCookTime = lGameEntity.GetBuildTime();
								} 

								lTotalCookTime += lGameEntity.GetBuildTime();
							}

							lOrder.AddToOrderList(lDeliverableItem);
						}
					}

					//Compensate for order time...
					if(lLevelNumber > 5 && mTotalTimeInCurLevel >= 0) {
						lXpToAdd = (int)(SCGameVariablesConfigManager.Instance().GetEquivalentXPForTime((uint)lTotalCookTime));
						lCoinsToAdd = (int)(SCGameVariablesConfigManager.Instance().GetEquivalentCoinsForTime((uint)lTotalCookTime));

						if(lXpToAdd < 10) {
							lXpToAdd += 10;
						}	

						if(lCoinsToAdd < 10) {
							lCoinsToAdd += 10;
						}
					}			

					SCUserBoosterPackInfo lBoosterPackInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();
					int lMultipliedXp = lXpToAdd;	
					// The chef challenge multiplier is applied to the base amount and replaces any
					// booster-pack result instead of stacking on it. The order records that it was
					// applied, and saves keep that flag.
					if(lBoosterPackInfo.IsOfType(4)) {
						lMultipliedXp = lBoosterPackInfo.GetMultipliedValue(lXpToAdd);	
					}
					if (SCRevChefChallengeEventManager.Instance ().IsEnabledRewardBoosterXP ()) {
						lMultipliedXp = SCRevChefChallengeEventManager.Instance().GetRewardMultiplierValue(lXpToAdd);
						lOrder.SetChefChallengeRewardBoosterXpApplied (true);
					}

					int lMultipliedCoins = lCoinsToAdd;
					if(lBoosterPackInfo.IsOfType(3)) {
						lMultipliedCoins = lBoosterPackInfo.GetMultipliedValue(lCoinsToAdd);	
					}
					if (SCRevChefChallengeEventManager.Instance ().IsEnabledRewardBoosterCoin ()) {
						lMultipliedCoins = SCRevChefChallengeEventManager.Instance().GetRewardMultiplierValue(lCoinsToAdd);
						lOrder.SetChefChallengeRewardBoosterCoinApplied (true);
					}

					lOrder.SetXpPoints(lMultipliedXp);
					lOrder.SetCoinPoints(lMultipliedCoins);
					lOrder.SetMaxCookTime(lMinimumMaxCookTime);
					lOrder.SetTotalCookTime(lTotalCookTime);
					// The place time is stamped from the game clock here and is saved and restored
					// as is.
					lOrder.SetOrderPlaceTime(SCGameTimeManager.Instance().GetCurrentTime());
				} 

				// Set on every resolved call, including when a stored order is returned unchanged.
				mIsDataUpdated = true;
			}

			//Return fresh order...
			return lOrder;
		}

		/// <summary>
		/// Builds a fresh garden order without looking in the stored lists and without adding the
		/// result to any of them. Its new-recipe candidates are only those on the SC_DESIRABLE_LIST
		/// entity, with no unlock or station checks. XP and coins start at 0, so at level 5 and
		/// below they stay 0 unless a multiplier changes them.
		/// </summary>
		public SCOrder GenerateOrderForGardenTable(uint inTableID) 
		{
			SCOrder lOrder = null;
			SCGameObject lGameObject = SCGameObjectManager.Instance.GetGameObjectFromId (inTableID);
			if (lGameObject != null) {
				uint lGameObjectID = lGameObject.GetObjectID ();
				uint lTotalCusomerCount = (uint)lGameObject.GetCustomersInArea().Count;

				List<int> lNewRecipes = SCGameStateManager.Instance.GetNewRecipes();
				int lLevelNumber = (int)(SCUserDetailsManager.Instance.GetCurrentLevelNumber());
				// With the reserve fixed at 0, minLimit below equals the number of registered
				// garden tables.
				int lMaximumOpenedTables = 0;
				int mMinimumFreeOrderCount = 0;
				lMaximumOpenedTables = SCRestaurentManager.Instance.GetRegisteredGardenRestaurantTables();

				List<int> lAllRecipes = new List<int>();
				SCGameEntity lRecipeListDesirable = SCGameEntityManager.Instance.GetGameEntity(SC_DESIRABLE_LIST);
				List<SCAssociatedItemInfo> lRecipesDesirable = lRecipeListDesirable.GetAssociatedItems();

				foreach (SCAssociatedItemInfo lInfo in lRecipesDesirable) {
					if (lNewRecipes.Contains(lInfo.mItemID)) {
						lAllRecipes.Add(lInfo.mItemID);
					}
				}

				// From here on lNewRecipes holds only new recipes that are on the
				// SC_DESIRABLE_LIST entity.
				lNewRecipes = lAllRecipes;
				//Generate new (pending) order...
				lOrder = new SCOrder(lGameObjectID);	

				int lMaximumRecipeCountInOrder = (int)(Mathf.CeilToInt(lTotalCusomerCount / 2.0f) + (UnityEngine.Random.Range(0, lTotalCusomerCount) + 1)) ;
				if (lMaximumRecipeCountInOrder > 6)
					lMaximumRecipeCountInOrder = 6;

				Dictionary<int, int> loverall = new Dictionary<int, int> ();
				int toverallpen = 0;
				List<SCOrder> lOrderCheck = mPendingOrders.ToList<SCOrder>();
				lOrderCheck.InsertRange(lOrderCheck.Count, mPendingWaiterOrders);
				lOrderCheck.InsertRange (lOrderCheck.Count, mPendingGardenOrders);

				for (int x = 0; x < lOrderCheck.Count; x++) {
					SCOrder checkOrder = lOrderCheck[x];
					bool hasNewRecipe = false;
					List<SCDeliverableItem> checkOrderDetails = checkOrder.GetOrderDetails ();
					for (int n = 0; n < checkOrderDetails.Count; n++) {
						int recId = (int)checkOrderDetails[n].mRecipeID;
						for (int v = 0; v < lNewRecipes.Count; v++) {
							if (recId == lNewRecipes [v]) {
								if (!loverall.ContainsKey (recId)) 
								{
									loverall.Add (recId, 0);
								}

								loverall [recId]++;
								hasNewRecipe = true;
							}
						}
					}

					if (hasNewRecipe) {
						toverallpen++;
					}
				}

				List<int> lSelectedNewlyAddedRecipes = new List<int>();
				bool lIsWhatsNewOfferGiven = false;
				List<int> lOrderSelectionClass = SCGameVariablesConfigManager.Instance().GetOrderSelectionClass();
				int lSelectedClass = lOrderSelectionClass.Count;
				float lMaxTimeForOrder = 0;
				bool lIsSearchDone = false;
				if (lOrderSelectionClass.Count > 0) {//Get class that should be allocated
					List<int> lRecipesInClass;
					bool lIsClassOpen = false;
					do{
						lSelectedClass--;
						lRecipesInClass  = GetRecipesInClass(lSelectedClass);
						if(lIsSearchDone == false && lRecipesInClass.Count > 0) {
							lMaxTimeForOrder = lOrderSelectionClass[lSelectedClass];
							if(lSelectedClass > 1) {
								lMaxTimeForOrder += lOrderSelectionClass[lSelectedClass - 2];
							} else if(lSelectedClass > 0) {
								lMaxTimeForOrder += lOrderSelectionClass[lSelectedClass - 1];
							}
							if(lMaxTimeForOrder > 0) {
								lIsSearchDone = true;
							}
						}

						int lOrderCount = GetOrderCountInClass(lSelectedClass);
						lIsClassOpen = (lOrderCount == 0 || lOrderCount < Mathf.CeilToInt(lMaximumOpenedTables/4.0f));//evenly spread order for both classes
					} while (lRecipesInClass.Count == 0 && (lSelectedClass > 0 && lIsClassOpen));
				} else {
					lSelectedClass = -1;
				}

				for (int i = 0; i < lNewRecipes.Count; i++) {
					SCGameEntity lGameEntity = SCGameEntityManager.Instance.GetGameEntity ((uint)lNewRecipes[i]);
					int minLimit = lMaximumOpenedTables - mMinimumFreeOrderCount;
					// Same pacing as the regular path but without the introduction-level shift: a
					// recipe is offered once the level reaches its threshold, or while its share
					// of pending uses stays under the share of its unlock window already passed.
					if (!loverall.ContainsKey(lNewRecipes[i]) || loverall.ContainsKey(lNewRecipes[i]) && loverall[lNewRecipes[i]] < minLimit) {
						int diffLevelMin = lGameEntity.GetUnlockLevel ();
						int diffLevelMax = lGameEntity.GetUnlockThresholdLevel ();
						int diffLevelEq = lLevelNumber - diffLevelMin + 1;
						int diffRange = diffLevelMax - diffLevelMin + 1;
						int diffRangePercent = (int)(((float)diffLevelEq / (float)diffRange) * 100.0f);

						int alAddCount = AlreadyOrderedCount(lGameEntity.GetEntityID(), true);
						int alAddCountPercent = (int)(((float)alAddCount / (float)minLimit) * 100.0f);

						if (lLevelNumber >= diffLevelMax || alAddCountPercent < diffRangePercent) {
							lSelectedNewlyAddedRecipes.Add(lNewRecipes[i]);
						}
					}
				}

				// The offer needs at least one paced recipe and fewer orders holding new recipes
				// than there are garden tables.
				if (lSelectedNewlyAddedRecipes.Count > 0 && toverallpen < lMaximumOpenedTables - mMinimumFreeOrderCount) {
					lIsWhatsNewOfferGiven = true;
				}

				List<int> lRecipesInLastThreeOrders = new List<int>();
				int lMinimumMaxCookTime = 0;
				int lTotalCookTime = 0;
				int lGeneratedXp = 0;
				int lGeneratedCoins = 0;

				for (int i = 0; i < lMaximumRecipeCountInOrder; i++) {
					SCDeliverableItem lDeliverableItem = new SCDeliverableItem ();

					if (lIsWhatsNewOfferGiven && i != 0) {
						//Force add unlocked recipe...
						lDeliverableItem.mRecipeID = (uint)lSelectedNewlyAddedRecipes[UnityEngine.Random.Range (0, lSelectedNewlyAddedRecipes.Count)];
						lDeliverableItem.mCount = 0;

						lIsWhatsNewOfferGiven = false;
						lSelectedClass = -1;
					} else {
						// GetRecipeToOrderForGraden scores recipes against the garden list and the
						// garden level offset.
						int lRecipeToOrder = GetRecipeToOrderForGraden(lMaximumRecipeCountInOrder, lRecipesInLastThreeOrders, lSelectedClass, lMaxTimeForOrder);
						lDeliverableItem.mRecipeID = 0;						
						if (lRecipeToOrder > 0) {
							lDeliverableItem.mRecipeID = (uint)lRecipeToOrder;
							lDeliverableItem.mCount = 1;

							lRecipesInLastThreeOrders.Add((int)lDeliverableItem.mRecipeID);
						} 
					}

					if(lDeliverableItem.mRecipeID > 0) {
						SCGameEntity lGameEntity = SCGameEntityManager.Instance.GetGameEntity (lDeliverableItem.mRecipeID);
						if(lGameEntity != null) {
							if(lMinimumMaxCookTime < lGameEntity.GetBuildTime()) {
								lMinimumMaxCookTime = lGameEntity.GetBuildTime();
							} 

							lTotalCookTime += lGameEntity.GetBuildTime();
						}

						lOrder.AddToOrderList(lDeliverableItem);
					}
				}

				//Compensate xp for order time...
				if(lLevelNumber > 5 && mTotalTimeInCurLevel >= 0) {
					lGeneratedXp = (int)(SCGameVariablesConfigManager.Instance().GetEquivalentXPForTime((uint)lTotalCookTime));
					lGeneratedCoins = (int)(SCGameVariablesConfigManager.Instance().GetEquivalentCoinsForTime((uint)lTotalCookTime));

					if(lGeneratedXp < 10) {
						lGeneratedXp += 10;
					}	

					if(lGeneratedCoins < 10) {
						lGeneratedCoins += 10;
					}
				}			

				SCUserBoosterPackInfo lBoosterPackInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();
				int lMultipliedXp = lGeneratedXp;	
				if(lBoosterPackInfo.IsOfType(4)) {
					lMultipliedXp = lBoosterPackInfo.GetMultipliedValue(lGeneratedXp);	
				}
				if (SCRevChefChallengeEventManager.Instance ().IsEnabledRewardBoosterXP ()) {
					lMultipliedXp = SCRevChefChallengeEventManager.Instance().GetRewardMultiplierValue(lGeneratedXp);
					lOrder.SetChefChallengeRewardBoosterXpApplied (true);
				}

				int lMultipliedCoins = lGeneratedCoins;
				if(lBoosterPackInfo.IsOfType(3)) {
					lMultipliedCoins = lBoosterPackInfo.GetMultipliedValue(lGeneratedCoins);	
				}
				// As in the regular path, the challenge multiplier replaces a booster-pack result
				// and flags the order.
				if (SCRevChefChallengeEventManager.Instance ().IsEnabledRewardBoosterCoin ()) {
					lMultipliedCoins = SCRevChefChallengeEventManager.Instance().GetRewardMultiplierValue(lGeneratedCoins);
					lOrder.SetChefChallengeRewardBoosterCoinApplied (true);
				}

				lOrder.SetXpPoints(lMultipliedXp);
				lOrder.SetCoinPoints(lMultipliedCoins);
				lOrder.SetMaxCookTime(lMinimumMaxCookTime);
				lOrder.SetTotalCookTime(lTotalCookTime);
				lOrder.SetOrderPlaceTime(SCGameTimeManager.Instance().GetCurrentTime());
			}
		
			//Return fresh order...
			mIsDataUpdated = true;
			// mIsDataUpdated is set above even when the table id resolves to nothing and null is
			// returned.
			return lOrder;
		}

		//Generate order list...
		public int GetRecipeToOrder( int inRequiredRecipeCount, List<int> inRecentRecipes, int inSelectedClass, float inMaxOrderTime) 
		{
			// Scores every cooked-once recipe in lRecipesWeightage, takes the best through
			// GetRankedRecipe, then picks again to avoid repeats. Returns a recipe id, or 0 when
			// every weight is zero and the order already has items.
			int lRecipeToOrder = 0;
			List<int> lCookedOnceRecipesRef = SCGameStateManager.Instance.GetCookedOnceRecipes ();

			int[] lRecipesWeightage = new int[lCookedOnceRecipesRef.Count];//key: index | value: the weightage of recipe at index in recipe cooked once list

			int lLevelNumber = (int)(SCUserDetailsManager.Instance.GetCurrentLevelNumber ());
			int lRecipePercent = SCGameVariablesConfigManager.Instance ().GetRecentlyCookedRecipeLevelSelectionPercent ();
			// Starting search level: at level 20 with a 25 percent setting it is (int)(20 - 5) =
			// 15.
			int mMinLevel = (int)(lLevelNumber - lLevelNumber * (lRecipePercent / 100.0f));

			SCGameEntity lRecipeList = SCGameEntityManager.Instance.GetGameEntity (SC_DESIRABLE_LIST);
			List<SCAssociatedItemInfo> lRecipes = lRecipeList.GetAssociatedItems ();

			int lTotalCookTime = 0;
			// Total build time of the recipes already in this order. Every id in inRecentRecipes
			// must resolve to an entity.
			for (int j = 0; j < inRecentRecipes.Count; j++) {
				SCGameEntity lCurGameRecipe = SCGameEntityManager.Instance.GetGameEntity ((uint)inRecentRecipes [j]);
				lTotalCookTime += lCurGameRecipe.GetBuildTime ();
			}

			int lQtyToGive = 0; //This is qty which should not be exceesd beyond given time!!
			int lOrderQtyToGive = 0;
			if (inSelectedClass >= 0) {
				// Remaining time budget for the class: 360 minus 200 already picked leaves 160. A
				// negative remainder is clamped to 0.
				lQtyToGive = (int)(inMaxOrderTime - lTotalCookTime);
				lOrderQtyToGive = 0;
				if (lQtyToGive < 0) {
					lQtyToGive = 0;
				}
			}

			// Regular and waiter orders only. Garden orders are not counted in this total.
			int mTotalOrders = mPendingOrders.Count + mPendingWaiterOrders.Count;
			bool mChristmasEnabled = SCGameVariablesConfigManager.Instance().IsChristmasRecipeEnabled();
			int totalRecipeCount = SCGameStateManager.Instance.GetMaxAvailableRecipeCount();
			int totalIngCount = SCGameStateManager.Instance.GetMaxWoodenCabinetIngredientsCount();
			bool applyExcessiveItems = SCGameVariablesConfigManager.Instance().ShouldConsiderExcessiveItemsForOrders();

			for (int i = 0; i < lCookedOnceRecipesRef.Count; i++) {		
				SCGameEntity lCurGameRecipe = SCGameEntityManager.Instance.GetGameEntity((uint)lCookedOnceRecipesRef[i]);
				if (lCurGameRecipe != null) {
					if (lCurGameRecipe.GetUnlockLevel () > lLevelNumber) {
						lRecipesWeightage [i] = 0;					
						continue;
					}

					// Every unlocked recipe starts at 100, so the later bonuses and penalties of a
					// few points mostly break ties among similar recipes.
					lRecipesWeightage [i] = 100;
					List<SCAssociatedItemInfo> lItemsRelated = lCurGameRecipe.GetAssociatedItems ();

					for (int k = 0; k < lItemsRelated.Count; k++) {
						SCGameEntity lGameItemRelatedToRecipe = SCGameEntityManager.Instance.GetGameEntity ((uint)lItemsRelated [k].mItemID);
						int avgctRel = SCGameStateManager.Instance.GetAvailableIngredientCountForIngredient ((uint)lItemsRelated [k].mItemID);

						bool excessiveItemForOrder = false;
						if(totalIngCount > 0 && applyExcessiveItems) {
							// Excess test: at level 20 with an ingredient total of 100, the
							// threshold is 20 / 100 × 10 × 0.049 = 0.098. A stock of 12 gives
							// 0.12, which counts as excessive.
							float levelValueDiff = ((float)lLevelNumber/(float)totalIngCount) * 10f;
							excessiveItemForOrder = (((float)avgctRel / (float)totalIngCount) > (levelValueDiff * 0.049f));
						}

						if (lGameItemRelatedToRecipe.GetEntityType () == SCGameEntityTypes.eSCGameEntityTypeIngredients) {
							if (avgctRel == 0) {
								// A missing ingredient adds 1 more on top of the 1 every
								// ingredient adds.
								lRecipesWeightage [i] += 1;
							}

							lRecipesWeightage [i] += 1;
						} else if (lGameItemRelatedToRecipe.GetEntityType () == SCGameEntityTypes.eSCGameEntityTypeFarmItems) {
							if (avgctRel == 0) {
								lRecipesWeightage [i] += 1;
							} else if (excessiveItemForOrder) {		//Increase priority for crops in demand...
								lRecipesWeightage [i] += 2;
							}

							lRecipesWeightage [i] += 2;

							if (lGameItemRelatedToRecipe.GetEntitySubType() == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropBig || lGameItemRelatedToRecipe.GetEntitySubType() == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropTree) {
							
								int lOtherExistingOrderCount = 0;
								int lRecipeCountInCurrentOrder = 0;
								AlreadyOrderedCountForIngredient ((uint)lItemsRelated [k].mItemID, inRecentRecipes, ref lOtherExistingOrderCount, ref lRecipeCountInCurrentOrder);
								// Cap on other orders using the same big or tree crop: ceil(0.3 ×
								// orders), so 7 orders give 3. With at least 4 orders and the
								// excess option on, it becomes floor(orders × 0.8 × level max /
								// overall max): 10 orders with 30 of 60 give 4.
								int lPerOverallPenOrders = Mathf.CeilToInt(mTotalOrders * 0.30f);
								if (mTotalOrders >= 4 && applyExcessiveItems) {
									int maxQtyEn = SCGameEntityManager.Instance.GetMaxQuantityOfEntityId((int)lGameItemRelatedToRecipe.GetEntityID(), lLevelNumber);
									int maxQtyTotal = SCGameEntityManager.Instance.GetMaxPossibleQuantityOfEntityId((int)lGameItemRelatedToRecipe.GetEntityID());

									float percentGo = (float)maxQtyEn / (float)maxQtyTotal;
									percentGo *= 0.8f;
									lPerOverallPenOrders = Mathf.FloorToInt(mTotalOrders * percentGo);
								}
								
								// A recipe is zeroed when its crop is already at the cap in other
								// orders, or when the order being built already uses that crop.
								if (lOtherExistingOrderCount >= lPerOverallPenOrders || lRecipeCountInCurrentOrder >= 1) {
									lRecipesWeightage [i] = 0;
								}
							}
						}
					}

					Dictionary<uint, uint> lCookedRecipe = SCGameStateManager.Instance.GetCookedRecipes ();
					int cookCountRecipeThis = 0;
					if (lCookedRecipe.ContainsKey (lCurGameRecipe.GetEntityID())) {
						cookCountRecipeThis = (int)lCookedRecipe [lCurGameRecipe.GetEntityID()];
					} 

					bool isRecipeFound = false;
					// Counts pending item lines plus the level history, so any recipe ordered
					// earlier in this level counts here.
					int overallOrderedAnyCountForRecipe = AlreadyOrderedCount (lCurGameRecipe.GetEntityID (), false);
					int PrevSearchLevel = mMinLevel;
					// Example from search level 15 at 25 percent: the level steps through 15, 11,
					// 8, 6, 4, 3, 2, 1, 0. A cooked recipe with unlock level 11 that has never
					// been ordered matches at 11 and gains 11 × 11 / 11 = 11. A recipe never
					// cooked matches on the first pass. A recipe ordered at all this level gains
					// nothing here.
					do {
						if ((cookCountRecipeThis == 0) ||
							(cookCountRecipeThis > 0 && lCurGameRecipe.GetUnlockLevel() >= PrevSearchLevel)) {
							if (overallOrderedAnyCountForRecipe == 0) {
								float ass = (lCurGameRecipe.GetUnlockLevel () >= PrevSearchLevel) ? PrevSearchLevel / (float)lCurGameRecipe.GetUnlockLevel () : 1;
								lRecipesWeightage [i] += (int)(lCurGameRecipe.GetUnlockLevel () * (ass));
								isRecipeFound = true;
							}
						}
							
						PrevSearchLevel = (int)(PrevSearchLevel - PrevSearchLevel * (lRecipePercent / 100.0f));
					} while(isRecipeFound == false && PrevSearchLevel > 0);
					if (isRecipeFound == false && cookCountRecipeThis == 0 && overallOrderedAnyCountForRecipe == 0) {
						lRecipesWeightage [i] += lCurGameRecipe.GetUnlockLevel ();
					} else if (isRecipeFound == false) {
						// Penalty for recipes already ordered: first their total use count, then,
						// if more than one pending line names them, 2 per line plus a fifth of the
						// level. At level 20 with 3 pending lines that is 6 + 4 = 10 more.
						lRecipesWeightage [i] -= overallOrderedAnyCountForRecipe;

						int overallOrderedAnyCountForRecipeNow = AlreadyOrderedCount (lCurGameRecipe.GetEntityID (), true);
						if (overallOrderedAnyCountForRecipeNow > 1) {
							lRecipesWeightage [i] -= overallOrderedAnyCountForRecipeNow * 2 + (int)(lLevelNumber * 0.200f);
						} else if (applyExcessiveItems) {		//Increase priority for recipes in which ing is excessively available...
							// With the excess option on, a recipe with at most one pending line
							// gains its cooked-stock count, plus 2 when that stock passes the same
							// 0.049-scaled threshold used for ingredients.
							lRecipesWeightage [i] += cookCountRecipeThis;
							bool excessiveRecipeForOrder = false;
							if(totalRecipeCount > 0) {
								float levelValueDiff = ((float)lLevelNumber/(float)totalRecipeCount) * 10f;
								excessiveRecipeForOrder = (((float)cookCountRecipeThis / (float)totalRecipeCount) > (levelValueDiff * 0.049f));
							}

							if (excessiveRecipeForOrder) {
								lRecipesWeightage [i] += 2;
							}
						}
					}

					if (!inRecentRecipes.Contains ((int)lCurGameRecipe.GetEntityID ())) {
						//Increase weightage for not recently ordered recipes....
						lRecipesWeightage [i] += 1;
					}

					if (inSelectedClass >= 0) {
						// lOrderQtyToGive stays 0, so inside a class this doubles any recipe with
						// a positive build time that has never been ordered, provided the
						// remaining budget is 0 or fits its build time.
						if (lQtyToGive == 0 || lQtyToGive >= lCurGameRecipe.GetBuildTime ()) {
							//Not found still within class, Increase weightage for one's not recently finished or ordered.... (Taking in considertaio "this" buildtime also, so that some high time recipes also get chance!)
							if (lOrderQtyToGive < lCurGameRecipe.GetBuildTime() && overallOrderedAnyCountForRecipe == 0) {//Higher time orders should not have higher weightage!!
								lRecipesWeightage [i] = lRecipesWeightage [i] * 2;
							}
						}
					}

					if (inMaxOrderTime > 0) {
						// Example with a 360 budget and 200 already used: a recipe taking 150
						// gains 10, while one taking 180 is zeroed.
						if (inMaxOrderTime >= lTotalCookTime + lCurGameRecipe.GetBuildTime ()) {//If "After adding this recipe" total cook time is with in this class, always give priority regardless of weightage...
							lRecipesWeightage [i] += 10;
						} else {//If doesn't match given class, not to be added to class...
							lRecipesWeightage [i] = 0;
						}
					}

					//Check if the recipe is denied, in which case, weightage = 0...
					foreach (SCAssociatedItemInfo lInfo in lRecipes) {
						if (lInfo.mItemID == lCurGameRecipe.GetEntityID ()) {
							lRecipesWeightage [i] = 0;
							break;
						}
					}

					// Recipes in the Christmas harvest state are zeroed unless the config enables
					// them.
					if (lCurGameRecipe.GetHarvestState() == (int)(SCHarvestState.eSCHarvestStateChristmas) && !mChristmasEnabled) {
						lRecipesWeightage[i] = 0;
					}
				}
			}

			int lInsertIndex = 0; //In dealing with multiple arrays backwards loses tracks, so use index based for loop
			GetRankedRecipe (lCookedOnceRecipesRef, lRecipesWeightage, ref lRecipeToOrder, ref lInsertIndex);
			// For the first item of an order, a zero-weight or empty ranking falls back to a
			// uniformly random cooked-once recipe, so the first slot is filled whenever that list
			// is not empty.
			if (lCookedOnceRecipesRef.Count > 0 && 
				((lInsertIndex >= 0 && lInsertIndex < lRecipesWeightage.Length && lRecipesWeightage [lInsertIndex] == 0 && inRecentRecipes.Count == 0) || lRecipeToOrder == 0 && inRecentRecipes.Count == 0)) {
				lRecipeToOrder = lCookedOnceRecipesRef[UnityEngine.Random.Range(0, lCookedOnceRecipesRef.Count)];
			}

			int maxtimeout = 0;
			// Without a class, up to 6 re-picks push away a recipe already in this order, or,
			// after the first item, one already pending anywhere. Each pass zeroes the current
			// winner and ranks again. Once the ranking is exhausted, it picks at random.
			while ((inRecentRecipes.Contains (lRecipeToOrder) || (AlreadyOrderedCount((uint)lRecipeToOrder, true) > 0 && inRecentRecipes.Count > 0)) && inSelectedClass < 0 && maxtimeout < 6){//if we are unable to find recent recipe which is not recently ordered, look at next recent...
				maxtimeout++;
				if (lInsertIndex >= 0 && lInsertIndex < lRecipesWeightage.Length) {
					lRecipesWeightage [lInsertIndex] = 0;
					GetRankedRecipe (lCookedOnceRecipesRef, lRecipesWeightage, ref lRecipeToOrder, ref lInsertIndex);
				} else if (lCookedOnceRecipesRef.Count > 0) {
					lRecipeToOrder = lCookedOnceRecipesRef[UnityEngine.Random.Range(0, lCookedOnceRecipesRef.Count)];
				}
			}

			maxtimeout = 0;
			while (lInsertIndex >= 0 && (inRecentRecipes.Contains (lRecipeToOrder) && inSelectedClass >= 0 && maxtimeout < 6)) {
				maxtimeout++;
				// Inside a class, a repeat can be kept early: Random.Range(0, level) - 2 is 0 with
				// chance 1 in level, so 1 in 10 per pass at level 10. This only applies from level
				// 7.
				int diff = UnityEngine.Random.Range (0, lLevelNumber) - 2;
				if (diff == 0 && lLevelNumber >= 7) {
					break;
				}

				lRecipesWeightage [lInsertIndex] = 0;
				GetRankedRecipe (lCookedOnceRecipesRef, lRecipesWeightage, ref lRecipeToOrder, ref lInsertIndex);
			}
				
			return lRecipeToOrder;
		}

		//Generate order list...
		public int GetRecipeToOrderForGraden( int inRequiredRecipeCount, List<int> inRecentRecipes, int inSelectedClass, float inMaxOrderTime) 
		{
			// Garden variant of GetRecipeToOrder. Recipes on the SC_DESIRABLE_LIST entity need the
			// garden level offset added to their unlock level, and they get a boost instead of
			// being zeroed.
			int lRecipeToOrder = 0;
			List<int> lCookedOnceRecipesRef = SCGameStateManager.Instance.GetCookedOnceRecipes ();

			int[] lRecipesWeightage = new int[lCookedOnceRecipesRef.Count];//key: index | value: the weightage of recipe at index in recipe cooked once list
			int lLevelNumber = (int)(SCUserDetailsManager.Instance.GetCurrentLevelNumber ());
			int lRecipePercent = SCGameVariablesConfigManager.Instance ().GetRecentlyCookedRecipeLevelSelectionPercent ();
			int mMinLevel = (int)(lLevelNumber - lLevelNumber * (lRecipePercent / 100.0f));
			// Offset added to the unlock level of listed recipes: with the garden restaurant built
			// at level 12 it is 11, so a listed recipe unlocking at 8 needs level 19.
			int gardenLevelNumber = SCGameStateManager.Instance.GetGardenRestaurantContructedLevel () - 1;

			int lTotalCookTime = 0;
			SCGameEntity lRecipeList = SCGameEntityManager.Instance.GetGameEntity (SC_DESIRABLE_LIST);
			List<SCAssociatedItemInfo> lRecipes = lRecipeList.GetAssociatedItems ();

			int isNewRecipeForGarden = 0;
			// isNewRecipeForGarden counts how many recipes already picked for this order are on
			// the list. At 2 or more, listed recipes lose their boost below.
			for (int j = 0; j < inRecentRecipes.Count; j++) {
				SCGameEntity lCurGameRecipe = SCGameEntityManager.Instance.GetGameEntity ((uint)inRecentRecipes [j]);

				for (int i = 0; i < lRecipes.Count; i++) {
					if (lRecipes [i].mItemID == inRecentRecipes [j]) {
						isNewRecipeForGarden++;
						break;
					}
				}

				lTotalCookTime += lCurGameRecipe.GetBuildTime ();
			}

			int lQtyToGive = 0; //This is qty which should not be exceesd beyond given time!!
			int lOrderQtyToGive = 0;
			if (inSelectedClass >= 0) {
				lQtyToGive = (int)(inMaxOrderTime - lTotalCookTime);
				lOrderQtyToGive = 0;
				if (lQtyToGive < 0) {
					lQtyToGive = 0;
				}
			}

			int mTotalGardenOrders = mPendingGardenOrders.Count;
			int maxReqLevel = 0;
			bool offerGardenForRcp = true;

			// With exactly one listed recipe already picked, the boost that lifts a listed recipe
			// above the running maximum is allowed only on a coin flip, and only for orders of
			// more than 2 recipes.
			if (isNewRecipeForGarden == 1) {
				offerGardenForRcp = (UnityEngine.Random.Range (0, 2) == 1 && inRequiredRecipeCount > 2);
			}
							
			bool mChristmasEnabled = SCGameVariablesConfigManager.Instance().IsChristmasRecipeEnabled();
			bool applyExcessiveItems = SCGameVariablesConfigManager.Instance().ShouldConsiderExcessiveItemsForOrders();

			bool isNewlyAddedWeight = false;
			for (int i = 0; i < lCookedOnceRecipesRef.Count; i++) {
				SCGameEntity lCurGameRecipe = SCGameEntityManager.Instance.GetGameEntity((uint)lCookedOnceRecipesRef[i]);
				float lvlReq = lCurGameRecipe.GetUnlockLevel ();

				for (int j = 0; j < lRecipes.Count; j++) {
					if (lRecipes [j].mItemID == lCookedOnceRecipesRef[i]) {
						lvlReq += gardenLevelNumber;
						isNewlyAddedWeight = true;
						break;
					}
				}

				if (lCurGameRecipe != null) {
					if (lvlReq > lLevelNumber) {
						lRecipesWeightage [i] = 0;					
						continue;
					}						

					lRecipesWeightage [i] = 100;

					List<SCAssociatedItemInfo> lItemsRelated = lCurGameRecipe.GetAssociatedItems ();
					for (int k = 0; k < lItemsRelated.Count; k++) {
						SCGameEntity lGameItemRelatedToRecipe = SCGameEntityManager.Instance.GetGameEntity ((uint)lItemsRelated [k].mItemID);
						int avgctRel = SCGameStateManager.Instance.GetAvailableIngredientCountForIngredient ((uint)lItemsRelated [k].mItemID);

						if (lGameItemRelatedToRecipe.GetEntityType () == SCGameEntityTypes.eSCGameEntityTypeIngredients) {
							if (avgctRel == 0) {
								lRecipesWeightage [i] += 1;
							}

							lRecipesWeightage [i] += 1;
						} else if (lGameItemRelatedToRecipe.GetEntityType () == SCGameEntityTypes.eSCGameEntityTypeFarmItems) {
							if (avgctRel == 0) {
								lRecipesWeightage [i] += 1;
							}

							lRecipesWeightage [i] += 2;
							if (lGameItemRelatedToRecipe.GetEntitySubType() == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropBig || lGameItemRelatedToRecipe.GetEntitySubType() == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropTree) {
								int lOtherExistingOrderCount = 0;
								int lRecipeCountInCurrentOrder = 0;

								AlreadyOrderedCountForIngredient ((uint)lItemsRelated [k].mItemID, inRecentRecipes, ref lOtherExistingOrderCount, ref lRecipeCountInCurrentOrder);

								// Crop cap over garden orders only: ceil(0.3 × n), so 5 orders
								// give 2. With 2 or more orders and the excess option on it is
								// ceil(0.8 × n), which gives 4.
								int lPerOverallPenOrders = Mathf.CeilToInt(mTotalGardenOrders * 0.30f);
								if (mTotalGardenOrders >= 2 && applyExcessiveItems) {
									lPerOverallPenOrders = Mathf.CeilToInt(mTotalGardenOrders * 0.8f);
								}
								if (lOtherExistingOrderCount >= lPerOverallPenOrders || lRecipeCountInCurrentOrder >= 1) {
									lRecipesWeightage [i] = 0;
								}
							}
						} 
					}

					Dictionary<uint, uint> lCookedRecipe = SCGameStateManager.Instance.GetCookedRecipes ();

					int cookCountRecipeThis = 0;
					if (lCookedRecipe.ContainsKey (lCurGameRecipe.GetEntityID())) {
						cookCountRecipeThis = (int)lCookedRecipe [lCurGameRecipe.GetEntityID()];
					} 

					bool isRecipeFound = false;
					int overallOrderedAnyCountForRecipe = AlreadyOrderedCount (lCurGameRecipe.GetEntityID (), false);
					int PrevSearchLevel = mMinLevel;
					do {
						if ((cookCountRecipeThis == 0) ||
							(cookCountRecipeThis > 0 && lvlReq >= PrevSearchLevel)) {
							if (overallOrderedAnyCountForRecipe == 0) {
								// Same stepped level search as the regular version, but it uses
								// the offset-adjusted level requirement in place of the unlock
								// level.
								float ass = (lvlReq >= PrevSearchLevel) ? PrevSearchLevel / lvlReq : 1;
								lRecipesWeightage [i] += (int)(lvlReq * (ass));
								isRecipeFound = true;
							}
						}

						PrevSearchLevel = (int)(PrevSearchLevel - PrevSearchLevel * (lRecipePercent / 100.0f));
					} while(isRecipeFound == false && PrevSearchLevel > 0);

					if (isRecipeFound == false && cookCountRecipeThis == 0 && overallOrderedAnyCountForRecipe == 0) {
						lRecipesWeightage [i] += (int)lvlReq;
					} else if (isRecipeFound == false) {
						if (isNewlyAddedWeight) {
							// When isNewlyAddedWeight is set, the penalty is softened to a quarter
							// of uses plus 3, truncated: 5 uses cost 2 instead of 5.
							lRecipesWeightage [i] -= (int)((overallOrderedAnyCountForRecipe + 3)*0.25f);
						} else {
							lRecipesWeightage [i] -= overallOrderedAnyCountForRecipe;
						}
					}

					if (!inRecentRecipes.Contains ((int)lCurGameRecipe.GetEntityID ())) {
						//Increase weightage for not recently ordered recipes....
						lRecipesWeightage [i] += 1;
					}

					if (inSelectedClass >= 0) {
						if (lQtyToGive == 0 || lQtyToGive >= lCurGameRecipe.GetBuildTime ()) {
							//Not found still within class, Increase weightage for one's not recently finished or ordered.... (Taking in considertaio "this" buildtime also, so that some high time recipes also get chance!)
							if (lOrderQtyToGive < lCurGameRecipe.GetBuildTime() && overallOrderedAnyCountForRecipe == 0) {//Higher time orders should not have higher weightage!!
								lRecipesWeightage [i] = lRecipesWeightage [i] * 2;
							}
						}
					}

					if (inMaxOrderTime > 0) {
						if (inMaxOrderTime >= lTotalCookTime + lCurGameRecipe.GetBuildTime ()) {//If "After adding this recipe" total cook time is with in this class, always give priority regardless of weightage...
							lRecipesWeightage [i] += 10;
						} else {//If doesn't match given class, noot to be added to class...
							lRecipesWeightage [i] = 0;
						}
					}

					//Check if the recipe is denied, in which case, weightage = 0...
					bool doNotGive = false;
					foreach (SCAssociatedItemInfo lInfo in lRecipes) {
						if (lInfo.mItemID == lCurGameRecipe.GetEntityID ()) {
							doNotGive = true;
							break;
						}
					}

					// Boost example at level 20 for a listed recipe used twice this level: a
					// weight of 0 is first raised to 20, then 20 - 2 is added for 38. If an
					// earlier recipe reached 130 and the boost is allowed, it becomes 130 - 2 + 10
					// = 138. One pending line then takes 3, leaving 135.
					if (doNotGive && isNewRecipeForGarden < 2) {
						if (lRecipesWeightage [i] <= 0) {
							lRecipesWeightage [i] = lLevelNumber;
						}

						lRecipesWeightage [i] += (lLevelNumber - overallOrderedAnyCountForRecipe);
						if (lRecipesWeightage [i] < maxReqLevel && offerGardenForRcp) {
							lRecipesWeightage [i] = maxReqLevel - overallOrderedAnyCountForRecipe + 10;
						}

						int overallOrderedAnyCountForRecipeNow = AlreadyOrderedCount (lCurGameRecipe.GetEntityID (), true);
						lRecipesWeightage [i] -= overallOrderedAnyCountForRecipeNow * 3;
					}

					// maxReqLevel is the running maximum over the recipes scored so far, so the
					// boost depends on the order of the cooked-once list.
					if (maxReqLevel < lRecipesWeightage [i]) {
						maxReqLevel = lRecipesWeightage [i];
					}

					if (lCurGameRecipe.GetHarvestState() == (int)(SCHarvestState.eSCHarvestStateChristmas) && !mChristmasEnabled) {
						lRecipesWeightage[i] = 0;
					}
				}
			}

			int lInsertIndex = 0; //In dealing with multiple arrays backwards loses tracks, so use index based for loop
			GetRankedRecipe (lCookedOnceRecipesRef, lRecipesWeightage, ref lRecipeToOrder, ref lInsertIndex);

			// Same first-slot fallback as the regular version, but without its check that the
			// cooked-once list is non-empty.
			if (lInsertIndex >= 0 && lInsertIndex < lRecipesWeightage.Length && lRecipesWeightage [lInsertIndex] == 0 && inRecentRecipes.Count == 0 || lRecipeToOrder == 0 && inRecentRecipes.Count == 0) {
				lRecipeToOrder = lCookedOnceRecipesRef[UnityEngine.Random.Range(0, lCookedOnceRecipesRef.Count)];
			}

			int maxtimeout = 0;
			while ((inRecentRecipes.Contains (lRecipeToOrder) || (AlreadyOrderedCount((uint)lRecipeToOrder, true) > 0 && inRecentRecipes.Count > 0)) && inSelectedClass < 0 && maxtimeout < 6){//if we are unable to find recent recipe which is not recently ordered, look at next recent..
				maxtimeout++;
				if (lInsertIndex >= 0 && lInsertIndex < lRecipesWeightage.Length) {
					lRecipesWeightage [lInsertIndex] = 0;
					GetRankedRecipe (lCookedOnceRecipesRef, lRecipesWeightage, ref lRecipeToOrder, ref lInsertIndex);
				} else {
					lRecipeToOrder = lCookedOnceRecipesRef[UnityEngine.Random.Range(0, lCookedOnceRecipesRef.Count)];
				}
			}

			maxtimeout = 0;
			while (lInsertIndex >= 0 && (inRecentRecipes.Contains (lRecipeToOrder) && inSelectedClass >= 0 && maxtimeout < 6)) {
				maxtimeout++;
				int diff = UnityEngine.Random.Range (0, lLevelNumber) - 2;
				if (diff == 0 && lLevelNumber >= 7) {
					break;
				}

				lRecipesWeightage [lInsertIndex] = 0;
				GetRankedRecipe (lCookedOnceRecipesRef, lRecipesWeightage, ref lRecipeToOrder, ref lInsertIndex);
			}

			return lRecipeToOrder;
		}

		/// <summary>
		/// Picks the index of the highest weight. On a tie a coin flip decides whether the later
		/// index replaces the current one, which favours later entries: weights [5, 9, 9, 9] end at
		/// index 3 half the time and at 1 or 2 a quarter each. When the best weight is 0 or less,
		/// or the array is empty, it returns recipe 0 and index -1.
		/// </summary>
		private void GetRankedRecipe(List<int> inRecipeList, int[] inRankList, ref int outRecipeId, ref int outRankIndex) {
			int lInsertIndex = 0; 
			for (int j = 1; j < inRankList.Length; j++) {
				if (inRankList[lInsertIndex] < inRankList[j]) {
					lInsertIndex = j;
				} else if (inRankList[lInsertIndex] == inRankList[j]) {
					if (UnityEngine.Random.Range(0, 2) == 1) {
						lInsertIndex = j;
					}
				}
			}

			if (lInsertIndex >= 0 && lInsertIndex < inRankList.Length && inRankList[lInsertIndex] > 0) {
				outRecipeId = inRecipeList[lInsertIndex];
				outRankIndex = lInsertIndex;
			} else {
				outRecipeId = 0;
				outRankIndex = -1;
			}
		}

		//gets number of times a particular entity id is repeated in order list...
		public int AlreadyOrderedCount(uint inEntityId, bool considerOnlyPendingOrders = false)
		{
			// Counts item lines, not mCount, across all three lists, so the same recipe twice in
			// one order counts 2.
			int lTotalCount = 0;

			List<SCOrder> lOrdersToCheck = mPendingOrders.ToList<SCOrder>();
			lOrdersToCheck.InsertRange(lOrdersToCheck.Count, mPendingWaiterOrders);
			lOrdersToCheck.InsertRange (lOrdersToCheck.Count, mPendingGardenOrders);
			for (int i = 0; i < lOrdersToCheck.Count; i++) {
				SCOrder lOrder = lOrdersToCheck[i];
				List<SCDeliverableItem> lOrderedItems = lOrder.GetOrderDetails ();
				for (int j = 0; j < lOrderedItems.Count; j++) {	
					if (inEntityId == lOrderedItems [j].mRecipeID) {
						lTotalCount++;
					}
				}
			}

			if (considerOnlyPendingOrders == false) {
				// History is added only when considerOnlyPendingOrders is false.
				lTotalCount += mAlreadyOderedRecipes.ContainsKey (inEntityId) ? mAlreadyOderedRecipes [inEntityId] : 0;
			}
			return lTotalCount;
		}

		//gets number of times a particular entity id is repeated in order list...
		public int AlreadyOrderedCountForAppliance(uint inApplianceEntityId)
		{
			// Counts orders rather than item lines. An order counts once when any of its recipes
			// has this appliance as its first station, or has a sub-recipe whose first station it
			// is.
			int lTotalCount = 0;

			List<SCOrder> lOrdersToCheck = mPendingOrders.ToList<SCOrder>();
			lOrdersToCheck.InsertRange(lOrdersToCheck.Count, mPendingWaiterOrders);
			lOrdersToCheck.InsertRange (lOrdersToCheck.Count, mPendingGardenOrders);
			for (int i = 0; i < lOrdersToCheck.Count; i++) {
				SCOrder lOrder = lOrdersToCheck[i];
				List<SCDeliverableItem> lOrderedItems = lOrder.GetOrderDetails ();

				bool isFound = false;
				for (int j = 0; j < lOrderedItems.Count; j++) {	
					SCGameEntity lCurRecipe = SCGameEntityManager.Instance.GetGameEntity (lOrderedItems[j].mRecipeID);
					if (lCurRecipe != null && lCurRecipe.GetStations().Count > 0) {
						int itemAppliance = lCurRecipe.GetStations()[0];
						if (itemAppliance == inApplianceEntityId) {
							isFound = true;
						} else {
							List<SCAssociatedItemInfo> lRelatedItems = lCurRecipe.GetAssociatedItems();
							foreach(SCAssociatedItemInfo lItem in lRelatedItems) {
								SCGameEntityTypes lItemType = SCGameEntity.GetGameEntityType((uint)lItem.mItemID);
								if(lItemType == SCGameEntityTypes.eSCGameEntityTypeRecipe) {
									SCGameEntity lGameReceipeRecipeNew = SCGameEntityManager.Instance.GetGameEntity ((uint)lItem.mItemID);
									if(lGameReceipeRecipeNew != null && lGameReceipeRecipeNew.GetStations().Count > 0){
										int itemStn = lGameReceipeRecipeNew.GetStations()[0];
										if(itemStn == inApplianceEntityId) {
											isFound = true;
										}
									}
								}
							}
						}
					}
				}

				if (isFound) {
					lTotalCount++;
				}
			}

			return lTotalCount;
		}

		//gets number of times a particular entity id is repeated in order list...
		public void AlreadyOrderedCountForIngredient(uint inCropId, List<int> inRecentRecipes, ref int outOtherOrderCount, ref int outRecipeCountInCurrentOrder)
		{
			// Both outputs are added to rather than set, so callers pass zeroed variables. Every
			// item line in every pending list whose recipe lists the crop adds 1 to the first, and
			// every recipe already in the current order that lists it adds 1 to the second.
			List<SCOrder> lOrdersToCheck = mPendingOrders.ToList<SCOrder>();
			lOrdersToCheck.InsertRange(lOrdersToCheck.Count, mPendingWaiterOrders);
			lOrdersToCheck.InsertRange (lOrdersToCheck.Count, mPendingGardenOrders);
			for (int i = 0; i < lOrdersToCheck.Count; i++) {
				SCOrder lOrder = lOrdersToCheck[i];
				List<SCDeliverableItem> lOrderedItems = lOrder.GetOrderDetails ();
				for (int j = 0; j < lOrderedItems.Count; j++) {	
					SCGameEntity lCurRecipe = SCGameEntityManager.Instance.GetGameEntity (lOrderedItems[j].mRecipeID);

					List<SCAssociatedItemInfo> lAssociatedItems = lCurRecipe.GetAssociatedItems();
					for (int k = 0; k < lAssociatedItems.Count; k++) {
						if (inCropId == lAssociatedItems [k].mItemID) {
							outOtherOrderCount = outOtherOrderCount + 1 ; 
						}
					}
				}
			}

			for (int j = 0; j < inRecentRecipes.Count; j++) {	
				SCGameEntity lCurRecipe = SCGameEntityManager.Instance.GetGameEntity ((uint)inRecentRecipes [j]);

				List<SCAssociatedItemInfo> lAssociatedItems = lCurRecipe.GetAssociatedItems();
				for (int k = 0; k < lAssociatedItems.Count; k++) {
					if (inCropId == lAssociatedItems [k].mItemID) {
						outRecipeCountInCurrentOrder = outRecipeCountInCurrentOrder + 1 ; 
					}
				}
			}
		}

		//Update level dependent order data if the order is removed from pending list...
		private void UpdateRecipeOrderListForCurrentLevel(SCOrder inOrder)
		{
			// Adds one history count per item line, whatever its mCount, and adds the order's
			// total cook time unless the level total has been switched off by a negative value.
			if (inOrder != null) {
				List<SCDeliverableItem> lOrderDetails = inOrder.GetOrderDetails ();
				for (int i = 0; i < lOrderDetails.Count; i++) {
					uint lRecipeId = lOrderDetails [i].mRecipeID;
					if (mAlreadyOderedRecipes.ContainsKey (lRecipeId)) {
						mAlreadyOderedRecipes [lRecipeId]++;
					} else { 
						mAlreadyOderedRecipes.Add (lRecipeId, 1);
					}
				}

				if (mTotalTimeInCurLevel >= 0) {
					mTotalTimeInCurLevel += inOrder.GetTotalCookTime ();
				}
			}
		}

		/// <summary>
		/// Class i takes cooked-once recipes with build time strictly between bound i-1 and bound
		/// i. With bounds [60, 120, 300], class 1 holds recipes taking more than 60 and less than
		/// 120. An index at or past the bound count yields an empty list.
		/// </summary>
		private List<int> GetRecipesInClass(int inClassIndex) {
			List<int> lCookedOnceRecipes = SCGameStateManager.Instance.GetCookedOnceRecipes ();
			List<int> lOrderSelectionClass = SCGameVariablesConfigManager.Instance().GetOrderSelectionClass();

			List<int> lResultTime = new List<int>();

			int lTotalClass = lOrderSelectionClass.Count;
			// Class i holds recipes with build time above bound[i-1] and below bound[i]. Class 0
			// takes every cooked-once recipe with a positive build time below bound[0].
			if (inClassIndex < lTotalClass) {
				int lMaxTimeForClass = lOrderSelectionClass[inClassIndex];

				int lMinTimeForClass = 0;
				if (inClassIndex > 0) {
					lMinTimeForClass = lOrderSelectionClass[inClassIndex  - 1];
				}
			
				for (int i = 0; i < lCookedOnceRecipes.Count; i++) {
					SCGameEntity lRecipeEntity = SCGameEntityManager.Instance.GetGameEntity ((uint)lCookedOnceRecipes [i]);

					if (lRecipeEntity != null) {
						if (lMaxTimeForClass == 0 || lMaxTimeForClass > lRecipeEntity.GetBuildTime ()) {
							if (lMinTimeForClass < lRecipeEntity.GetBuildTime ()) {
								lResultTime.Add (lCookedOnceRecipes[i]);
							}
						}
					}
				}
			}

			return lResultTime;
		}

		/// <summary>
		/// Places each pending order in all three lists by its max cook time, with strict bounds on
		/// both sides, so an order whose time equals a bound falls in neither neighbouring class.
		/// </summary>
		private int GetOrderCountInClass(int inClassIndex) {
			int result = 0;
			List<int> lOrderSelectionClass = SCGameVariablesConfigManager.Instance().GetOrderSelectionClass();
			if (inClassIndex < (int)lOrderSelectionClass.Count) {
				int lMaxTimeForClass = lOrderSelectionClass[inClassIndex];

				int lMinTimeForClass = 0;
				if (inClassIndex > 0) {
					lMinTimeForClass = lOrderSelectionClass[inClassIndex  - 1];
				}

				List<SCOrder> lOrdersToCheck = mPendingOrders.ToList<SCOrder>();
				lOrdersToCheck.InsertRange(lOrdersToCheck.Count, mPendingWaiterOrders);
				lOrdersToCheck.InsertRange (lOrdersToCheck.Count, mPendingGardenOrders);
				for (int i = 0; i < lOrdersToCheck.Count; i++) {
					SCOrder lCurOrder = lOrdersToCheck[i];
					if (lMaxTimeForClass > lCurOrder.GetMaxCookTime () && lMinTimeForClass < lCurOrder.GetMaxCookTime ()) {
						result++;
					}
				}
			}
				
			return result;
		}

		/// <summary>
		/// Clears the per-level history and the level's cook time. Pending orders stay.
		/// </summary>
		public void ResetOrderListForLevel()
		{
			mAlreadyOderedRecipes.Clear ();
			mTotalTimeInCurLevel = 0.0f;
		}

		/// <summary>
		/// Empties the regular and garden lists and the level data. The waiter list is kept.
		/// </summary>
		public void ResetAllOrders() {
			mPendingOrders.Clear ();
			mPendingGardenOrders.Clear ();
			ResetOrderListForLevel ();
		}

		//Checks weather a perticular order is ready to give...
		public bool IsOrderReady(uint inOrderIndex, SCApplianceSubTypes inOrderWheelType = SCApplianceSubTypes.eSCApplianceOrderWheel) 
		{
			// Only eSCApplianceGardenOrderWheel selects the garden list here. The index counts
			// within that list, and an index past its end returns false.
			List<SCOrder> lListToSearch = mPendingOrders.ToList<SCOrder>();
			if (inOrderWheelType == SCApplianceSubTypes.eSCApplianceGardenOrderWheel) {
				lListToSearch = mPendingGardenOrders.ToList<SCOrder>();
			}

			if (inOrderIndex < lListToSearch.Count) {
				SCOrder lOrderToCheckFor = lListToSearch [(int)inOrderIndex];
				List<SCDeliverableItem> lItemList = lOrderToCheckFor.GetOrderDetails ();
				bool lIsOrderReady = true;
				Dictionary<uint, uint> lCookedRecipesRef = SCGameStateManager.Instance.GetCookedRecipes ();

				for(int i = 0; i < lItemList.Count; i ++)
				{
					int lRequiredRecipeCount = (int)lItemList[i].mCount;
					// Ready means each item's required count is met by the cooked stock. Any item
					// with mCount 0, such as a forced new recipe, makes the order not ready. An
					// order with no items counts as ready.
					if(lRequiredRecipeCount != 0)
					{
						int lCookedRecipeCount  = 0;
						if(lCookedRecipesRef.ContainsKey(lItemList[i].mRecipeID))
						{
							lCookedRecipeCount = (int)lCookedRecipesRef[lItemList[i].mRecipeID];
						}

						if(lRequiredRecipeCount > lCookedRecipeCount)
						{
							lIsOrderReady = false;
							break;
						}
					}
					else
					{
						lIsOrderReady = false;
						break;
					}
				}

				return lIsOrderReady;
			}

			return false;
		}

		//Update pending orders with new...
		public void UpdateOrdersWithNew(int inRecipeId) {
			// Regular and garden orders are passed the recipe. Waiter orders are not, and the
			// dirty flag changes only when a list is non-empty.
			if ((int)mPendingOrders.Count > 0) {
				for (int i = 0; i < (int)mPendingOrders.Count; i++) {
					mPendingOrders[i].UpdateOrderWithNewRecipe((uint)inRecipeId);
					mIsDataUpdated = true;
				}
			}

			if ((int)mPendingGardenOrders.Count > 0) {
				for (int i = 0; i < (int)mPendingGardenOrders.Count; i++) {
					mPendingGardenOrders[i].UpdateOrderWithNewRecipe((uint)inRecipeId);
					mIsDataUpdated = true;
				}
            }
		}

		//Save orders meta data into writer object...
		public void SaveOrdersInfoToJSONWriter(Dictionary<string, object> inWriter, bool inOnlyUpdated, double inToken)
		{
            // Called on every save, before the dirty check, whether or not anything is written.
            SCWaiterManager.Instance.SavePendingOrdersWithAllTheWaiters();
            // Writes when there are unsaved changes, when the last save is still unacknowledged,
            // or when a full write is asked for. inWriter must not already hold the keys added
            // below, since Dictionary.Add throws on a duplicate key.
            if (mIsDataUpdated || mIsSentToServer || !inOnlyUpdated) {
                // All three lists are written into one orders array. Loading sends every order
                // back through AddOrderToPendingList, which files it by table subtype.
                List<SCOrder> lOrdersToCheck = mPendingOrders.ToList<SCOrder>();
                lOrdersToCheck.InsertRange(lOrdersToCheck.Count, mPendingWaiterOrders);
                lOrdersToCheck.InsertRange (lOrdersToCheck.Count, mPendingGardenOrders);
                List<System.Object> lOrdersList = new List<System.Object>();
                for (int i = 0; i < lOrdersToCheck.Count; i++) {
                    Dictionary<string , object> lOrderJson = new Dictionary<string , object>();
                    SCOrder lOrder = lOrdersToCheck[i];
                    lOrderJson.Add("or_area_id",  lOrder.GetAreaID());
                    lOrderJson.Add("or_coins",  lOrder.GetCoinPoints());
                    lOrderJson.Add("or_xp",  lOrder.GetXpPoints());
                    // The tutorial and new flags are written as 0 or 1, while the chef challenge
                    // flags are written as booleans. Convert.ToBoolean on load accepts both forms.
                    lOrderJson.Add("or_tut",  Convert.ToUInt32(lOrder.GetIsMarked()));
                    lOrderJson.Add("is_new",  Convert.ToUInt32(lOrder.IsNew()));
                    lOrderJson.Add("or_pls_tim",  lOrder.GetOrderPlaceTime());
                    lOrderJson.Add("hnt_ord_whl_cnt", lOrder.GetHintOrderWheelCount());
                    lOrderJson.Add("chf_cha_rwd_xp_app", lOrder.GetChefChallengeRewardBoosterXpApplied());
                    lOrderJson.Add("chf_cha_rwd_coin_app", lOrder.GetChefChallengeRewardBoosterCoinApplied());

                    List<SCDeliverableItem> lDeliverableItems = lOrder.GetOrderDetails();
                    List<System.Object> lDeliverableJsonItems = new List<System.Object>();
                    for (int j = 0; j < lDeliverableItems.Count; j++) {
                        Dictionary<string , object> lDeliverableJsonItem = new Dictionary<string, object>();
                        SCDeliverableItem lDeliverableItem = lDeliverableItems[j];
                        lDeliverableJsonItem.Add("rec_id",  lDeliverableItem.mRecipeID);
                        lDeliverableJsonItem.Add("rec_count",  lDeliverableItem.mCount);

                        List<System.Object> lDeliverableItemHints = new List<System.Object>();
                        foreach (KeyValuePair<int, int> lDeliverableItemHint in lDeliverableItem.mItemHintInfos) {
                            Dictionary<string , object> lDeliverableItemHintInfo = new Dictionary<string, object>();
                            lDeliverableItemHintInfo.Add("sub_itm_id",  lDeliverableItemHint.Key);
                            lDeliverableItemHintInfo.Add("sub_itm_cnt",  lDeliverableItemHint.Value);

                            lDeliverableItemHints.Add(lDeliverableItemHintInfo);
                        }

                        lDeliverableJsonItem.Add("sub_itm_infs", lDeliverableItemHints.ToArray());
                        lDeliverableJsonItems.Add(lDeliverableJsonItem);
                    }

                    lOrderJson.Add("or_items", lDeliverableJsonItems.ToArray());
                    lOrdersList.Add(lOrderJson);
                }

                inWriter.Add("orders",  lOrdersList.ToArray());

                List<System.Object> lOrdersHistory = new List<System.Object>();
                foreach (KeyValuePair<uint, int> lItem in mAlreadyOderedRecipes) {
                    Dictionary<string , object> lOrderItem = new Dictionary<string, object>();
                    lOrderItem.Add("rec_id",  lItem.Key);
                    lOrderItem.Add("rec_count",  lItem.Value);
                    lOrdersHistory.Add (lOrderItem);
                }
                inWriter.Add("orders_history",  lOrdersHistory.ToArray());

                if (mTotalTimeInCurLevel >= 0) {
                    // Left out while the level total is switched off, so a later load sets it to
                    // -1 again.
                    inWriter.Add ("tot_cook_time", mTotalTimeInCurLevel);
                }

                // The token ties this write to the acknowledgement that UpdatedToServer expects.
                mIsDataUpdated = false;
                mIsSentToServer = true;
                mUpdateToken = inToken;
            }
		}

		public void UpdatedToServer(double inToken)
		{
			// Both tokens are truncated to int before comparing, so 12.7 and 12.2 match. An
			// acknowledgement with another token leaves the data marked for resending.
			if (mIsSentToServer && (int)inToken == (int)mUpdateToken) {
				mIsSentToServer = false;
			} 
		}

		//Load orders from data json...
		public void LoadSavedOrdersInfo(Dictionary<string, object> inJsonObject)
		{
			if (inJsonObject != null) {
				if (inJsonObject.ContainsKey("orders")) {
					// The casts expect a parser that yields List<object> and Dictionary<string,
					// object>. A missing key leaves its field at the SCOrder default.
					List<System.Object> lPendingOrders = inJsonObject ["orders"] as List<System.Object>;
					
					for (int i = 0; i < lPendingOrders.Count; i++) {
						Dictionary<string, System.Object> lPendingOrder = lPendingOrders[i] as Dictionary<string, System.Object>;
						uint lTableId = 0;
						if (lPendingOrder.ContainsKey ("or_area_id")) {
							lTableId = Convert.ToUInt32(lPendingOrder ["or_area_id"]);
						}
							
						// An order whose area id no longer resolves to a game object is dropped. A
						// missing area id becomes 0.
						SCGameObject lGameObject = SCGameObjectManager.Instance.GetGameObjectFromId(lTableId);
						if (lGameObject != null) {
							SCOrder lOrder = new SCOrder(lTableId);
							if (lPendingOrder.ContainsKey ("or_xp")) {
								lOrder.SetXpPoints (Convert.ToInt32 (lPendingOrder ["or_xp"]));
							}

							if (lPendingOrder.ContainsKey ("or_coins")) {
								lOrder.SetCoinPoints (Convert.ToInt32 (lPendingOrder ["or_coins"]));
							}

							if (lPendingOrder.ContainsKey ("or_tut")) {
								lOrder.MarkedForTutorail (Convert.ToBoolean (lPendingOrder ["or_tut"]));
							}

							if (lPendingOrder.ContainsKey ("is_new")) {
								lOrder.SetAsNew (Convert.ToBoolean (lPendingOrder ["is_new"]));
							}

                            if (lPendingOrder.ContainsKey("or_pls_tim"))
                            {
                                lOrder.SetOrderPlaceTime(Convert.ToDouble(lPendingOrder["or_pls_tim"]));
                            }

                            if (lPendingOrder.ContainsKey("hnt_ord_whl_cnt"))
                            {
                                lOrder.SetHintOrderWheelCount(Convert.ToInt32(lPendingOrder["hnt_ord_whl_cnt"]));
                            }

							if (lPendingOrder.ContainsKey("chf_cha_rwd_xp_app"))
							{
								lOrder.SetChefChallengeRewardBoosterXpApplied(Convert.ToBoolean(lPendingOrder["chf_cha_rwd_xp_app"]));
							}

							if (lPendingOrder.ContainsKey("chf_cha_rwd_coin_app"))
							{
								lOrder.SetChefChallengeRewardBoosterCoinApplied(Convert.ToBoolean(lPendingOrder["chf_cha_rwd_coin_app"]));
							}

							// Max and total cook time are not saved. They are recomputed from each
							// recipe's current build time.
							int lMaximumCookTime = 0;
							int lTotalCookTime = 0;
							if (lPendingOrder.ContainsKey ("or_items")) {
								List<System.Object> lDeliverableItems = lPendingOrder ["or_items"] as List<System.Object>;
								for (int j = 0; j < lDeliverableItems.Count; j++) {
									Dictionary<string, System.Object> lDeliverableItem = lDeliverableItems[j] as Dictionary<string, System.Object>;
									SCDeliverableItem lDeliverable = new SCDeliverableItem();
									if (lDeliverableItem.ContainsKey ("rec_id")) {
										lDeliverable.mRecipeID = Convert.ToUInt32(lDeliverableItem ["rec_id"]);
									}

									if (lDeliverableItem.ContainsKey ("rec_count")) {
										lDeliverable.mCount = Convert.ToUInt32(lDeliverableItem ["rec_count"]);
									}

									if (lDeliverableItem.ContainsKey ("sub_itm_infs")) {
										List<System.Object> lDeliverableItemHints = lDeliverableItem ["sub_itm_infs"] as List<System.Object>;
										for (int k = 0; k < lDeliverableItemHints.Count; k++) {
											Dictionary<string, System.Object> lDeliverableItemHint = lDeliverableItemHints[k] as Dictionary<string, System.Object>;
											if (lDeliverableItemHint.ContainsKey ("sub_itm_id") && lDeliverableItemHint.ContainsKey ("sub_itm_cnt")) {
												int lSubItemId = Convert.ToInt32(lDeliverableItemHint ["sub_itm_id"]);
												int lSubItemCount = Convert.ToInt32 (lDeliverableItemHint ["sub_itm_cnt"]);

												// A repeated hint id keeps its first count.
												if (!lDeliverable.mItemHintInfos.ContainsKey(lSubItemId)) {
													lDeliverable.mItemHintInfos.Add(lSubItemId, lSubItemCount);
												}
											}
										}
									}

									SCGameEntity lCurGameRecipe = SCGameEntityManager.Instance.GetGameEntity(lDeliverable.mRecipeID);
									if (lCurGameRecipe != null) {
										if (lMaximumCookTime < lCurGameRecipe.GetBuildTime ()) {
											lMaximumCookTime = lCurGameRecipe.GetBuildTime ();
										}

										lTotalCookTime += lCurGameRecipe.GetBuildTime ();
									}

									lOrder.AddToOrderList(lDeliverable);
								}
							}

							lOrder.SetMaxCookTime(lMaximumCookTime);
							lOrder.SetTotalCookTime(lTotalCookTime);
							// Goes through the normal add, so caps apply and waiter orders return
							// to the regular or garden list.
							AddOrderToPendingList (lOrder);
						}
					}
				}

				if (inJsonObject.ContainsKey ("orders_history")) {
					List<System.Object> lOrdersHistory = inJsonObject ["orders_history"] as List<System.Object>;

					for (int j = 0; j < lOrdersHistory.Count; j++) {
						Dictionary<string, System.Object> lOrderHistory = lOrdersHistory [j] as Dictionary<string, System.Object>;
						if (lOrderHistory.ContainsKey ("rec_id") && lOrderHistory.ContainsKey ("rec_count")) {
							uint lRecId = Convert.ToUInt32 (lOrderHistory ["rec_id"]);
							int lCount = Convert.ToInt32 (lOrderHistory ["rec_count"]);
							// Entries already in the history are kept, and repeated ids in the
							// save keep their first count.
							if (mAlreadyOderedRecipes.ContainsKey (lRecId) == false) {
								mAlreadyOderedRecipes.Add (lRecId, lCount);
							}
						}
					}
				}

				if (inJsonObject.ContainsKey ("tot_cook_time")) {
					mTotalTimeInCurLevel = (float)(Convert.ToDouble (inJsonObject ["tot_cook_time"]));
				} else {
					// A save without the level total switches accumulation and time-based pricing
					// off until ResetOrderListForLevel sets it back to 0.
					mTotalTimeInCurLevel = -1.0f;
				}

				// Cleared after loading, even though each add above set it, so a plain reload is
				// not treated as a change.
				mIsDataUpdated = false;
			}
		}

		/// <summary>
		/// Gathers unique recipe ids, including sub-recipes, and farm items from regular orders,
		/// then draws at random without repeats, taking up to 10 items in total.
		/// </summary>
		public List<int> GetRequiredItemListToRequestForFoodTruck()//For now, returns one item of each option...
		{
			List<SCOrder> lOrdersToCheck = mPendingOrders.ToList<SCOrder>();
			List<int> lResult = new List<int>();
			List<int> lRecipeIDs = new List<int>();
			List<int> lFarmItemIDs = new List<int>();

			for (int i = 0; i < lOrdersToCheck.Count; i++) {
				SCOrder lCurOrder = lOrdersToCheck[i];
				List<SCDeliverableItem> lCurOrderList = lCurOrder.GetOrderDetails();
				for (int j = 0; j < lCurOrderList.Count; j++) {
					int lRecipeId = (int)lCurOrderList[j].mRecipeID;
					if (!lRecipeIDs.Contains (lRecipeId)) {
						lRecipeIDs.Add(lRecipeId);
					}

					SCGameEntity lRecipeGEntity = SCGameEntityManager.Instance.GetGameEntity((uint)lRecipeId);
					if (lRecipeGEntity != null) {
						List<SCAssociatedItemInfo> lRelatedItems = lRecipeGEntity.GetAssociatedItems();
						for (int k = 0; k < lRelatedItems.Count; k++) {
							SCGameEntityTypes lido = SCGameEntity.GetGameEntityType ((uint)lRelatedItems [k].mItemID);
							if (lido == SCGameEntityTypes.eSCGameEntityTypeFarmItems) {
								if (!lFarmItemIDs.Contains (lRelatedItems [k].mItemID)) {
									lFarmItemIDs.Add (lRelatedItems [k].mItemID);
								}
							} else if (lido == SCGameEntityTypes.eSCGameEntityTypeRecipe) {
								if (!lRecipeIDs.Contains (lRelatedItems [k].mItemID)) {
									lRecipeIDs.Add(lRelatedItems [k].mItemID);
								}
							}
						}
					}
				}
			}

			int recsDefCount = lRecipeIDs.Count, cropsDefCount = lFarmItemIDs.Count;
			// The smaller group is drawn first, up to 5 items, and the other group fills the rest
			// up to 10. With 8 recipes and 3 farm items: all 3 farm items, then 7 of the recipes.
			// With 2 recipes and 6 farm items: both recipes, then all 6 farm items.
			if (recsDefCount > cropsDefCount) {
				int refc = 0;
				if (cropsDefCount >= 5) {
					refc = (5);
				} else {
					refc = (cropsDefCount);
				}

				for (int i = 0; i < refc; i++) {
					int rd = UnityEngine.Random.Range (0, cropsDefCount);
					int cn = lFarmItemIDs [rd];

					lResult.Add (cn);
					lFarmItemIDs.RemoveAt (rd);
					cropsDefCount = lFarmItemIDs.Count;
				}

				int refcBal = (10 - refc);
				if (recsDefCount >= refcBal) {
					refc = (refcBal);
				} else {
					refc = (recsDefCount);
				}

				for (int i = 0; i < refc; i++) {
					int rd = UnityEngine.Random.Range (0, recsDefCount);
					int cn = lRecipeIDs [rd];

					lResult.Add (cn);
					lRecipeIDs.RemoveAt (rd);
					recsDefCount = lRecipeIDs.Count;
				}
			} else {
				int refc = 0;
				if (recsDefCount >= 5) {
					refc = (5);
				} else {
					refc = (recsDefCount);
				}

				for (int i = 0; i < refc; i++) {
					int rd = UnityEngine.Random.Range (0, recsDefCount);
					int cn = lRecipeIDs [rd];

					lResult.Add (cn);
					lRecipeIDs.RemoveAt (rd);
					recsDefCount = lRecipeIDs.Count;
				}

				int refcBal = (10 - refc);
				if (cropsDefCount >= refcBal) {
					refc = (refcBal);
				} else {
					refc = (cropsDefCount);
				}

				for (int i = 0; i < refc; i++) {
					int rd = UnityEngine.Random.Range (0, cropsDefCount);
					int cn = lFarmItemIDs [rd];

					lResult.Add (cn);
					lFarmItemIDs.RemoveAt (rd);
					cropsDefCount = lFarmItemIDs.Count;
				}
			}

			return lResult;
		}

		public List<int> GetRequiredIngredientsForSendGift()
		{
			// Returns each ingredient-type item needed by regular orders once, in the order first
			// met. Garden and waiter orders are not read.
			List<SCOrder> lOrdersToCheck = mPendingOrders.ToList<SCOrder>();

			List<int> lIngredientIDs = new List<int>();
			for (int i = 0; i < lOrdersToCheck.Count; i++) {
				SCOrder lCurOrder = lOrdersToCheck[i];
				List<SCDeliverableItem> lCurOrderList = lCurOrder.GetOrderDetails();
				for (int j = 0; j < lCurOrderList.Count; j++) {
					int lRecipeId = (int)lCurOrderList[j].mRecipeID;
					SCGameEntity lRecipeGEntity = SCGameEntityManager.Instance.GetGameEntity((uint)lRecipeId);
					if (lRecipeGEntity != null) {
						List<SCAssociatedItemInfo> lRelatedItems = lRecipeGEntity.GetAssociatedItems();
						for (int k = 0; k < lRelatedItems.Count; k++) {
							SCGameEntityTypes lido = SCGameEntity.GetGameEntityType ((uint)lRelatedItems [k].mItemID);
							if (lido == SCGameEntityTypes.eSCGameEntityTypeIngredients) {
								if (!lIngredientIDs.Contains (lRelatedItems [k].mItemID)) {
									lIngredientIDs.Add (lRelatedItems [k].mItemID);
								}
							}
						}
					}
				}
			}

			return lIngredientIDs;
		}
		/// <summary>
		/// Merges garden order recipe ids, their farm items and their sub-recipes into one
		/// deduplicated list, then returns up to 5 of them drawn at random without repeats.
		/// </summary>
		public List<int> GetRequiredGardenItemListToRequestForFoodTruck()//For now, returns one item of each option...
		{
			List<SCOrder> lOrdersToCheck = mPendingGardenOrders.ToList<SCOrder>();
			List<int> lResult = new List<int>();
			List<int> lFarmItemIDs = new List<int>();
			for (int i = 0; i < lOrdersToCheck.Count; i++) {
				SCOrder lCurOrder = lOrdersToCheck[i];
				List<SCDeliverableItem> lCurOrderList = lCurOrder.GetOrderDetails();
				for (int j = 0; j < lCurOrderList.Count; j++) {
					int lRecipeId = (int)lCurOrderList[j].mRecipeID;
					if (!lFarmItemIDs.Contains (lRecipeId)) {
						lFarmItemIDs.Add(lRecipeId);
					}

					SCGameEntity lRecipeGEntity = SCGameEntityManager.Instance.GetGameEntity((uint)lRecipeId);
					if (lRecipeGEntity != null) {
						List<SCAssociatedItemInfo> lRelatedItems = lRecipeGEntity.GetAssociatedItems();
						for (int k = 0; k < lRelatedItems.Count; k++) {
							SCGameEntityTypes lido = SCGameEntity.GetGameEntityType ((uint)lRelatedItems [k].mItemID);
							if (lido == SCGameEntityTypes.eSCGameEntityTypeFarmItems) {
								if (!lFarmItemIDs.Contains (lRelatedItems [k].mItemID)) {
									lFarmItemIDs.Add (lRelatedItems [k].mItemID);
								}
							} else if (lido == SCGameEntityTypes.eSCGameEntityTypeRecipe) {
								if (!lFarmItemIDs.Contains (lRelatedItems [k].mItemID)) {
									lFarmItemIDs.Add(lRelatedItems [k].mItemID);
								}
							}
						}
					}
				}
			}

			int lFarmItemNum = lFarmItemIDs.Count;

			int lVal = 0;
			if (lFarmItemNum >= 5) {
				lVal = 5;
			} else {
				lVal = lFarmItemNum;
			}
			for (int i = 0; i < lVal; i++) {
				int lRand = UnityEngine.Random.Range (0, lFarmItemIDs.Count);
				int lRes = lFarmItemIDs [lRand];
				lResult.Add (lRes);
				lFarmItemIDs.RemoveAt (lRand);
				lFarmItemNum = lFarmItemIDs.Count;
			}

			return lResult;
		}

		public Dictionary<uint, int> GetRecipeListForAllOrderes() 
		{
			// Sums mCount per recipe over all three lists. Items with count 0 or recipe id 0 are
			// skipped, so forced new-recipe items are not included.
			Dictionary<uint, int> lAllOrderedRecipes = new Dictionary<uint, int>();

			List<SCOrder> lOrdersToCheck = mPendingOrders.ToList<SCOrder>();
			lOrdersToCheck.InsertRange(lOrdersToCheck.Count, mPendingWaiterOrders);
			lOrdersToCheck.InsertRange (lOrdersToCheck.Count, mPendingGardenOrders);
			for (int i = 0; i < lOrdersToCheck.Count; i++) {
				SCOrder lOrder = lOrdersToCheck[i];
				List<SCDeliverableItem> lDeliverableItems = lOrder.GetOrderDetails();
				for (int j = 0; j < lDeliverableItems.Count; j++) {
					SCDeliverableItem lDeliverableItem = lDeliverableItems[j];
					int lRecipeCount = (int)lDeliverableItem.mCount;

					if (lRecipeCount > 0 && lDeliverableItem.mRecipeID > 0) {
						if (!lAllOrderedRecipes.ContainsKey(lDeliverableItem.mRecipeID)) {
							lAllOrderedRecipes.Add (lDeliverableItem.mRecipeID, lRecipeCount);
						} else {
							lAllOrderedRecipes [lDeliverableItem.mRecipeID] += lRecipeCount;
						}
					}
				}
			}

			return lAllOrderedRecipes;
		}

		/// <summary>
		/// True when a big or tree crop of the recipe, or the cooked recipe itself, is over its
		/// stock threshold. Crops use 0.07: at level 20 with an ingredient total of 100 the
		/// threshold is 0.14, and 15 in stock gives 0.15. Recipes use 0.049: at level 20 with a
		/// total of 50 the threshold is 0.196, and 10 cooked gives 0.2. Returns false for an
		/// unknown recipe id.
		/// </summary>
		public bool HasExcessItemsInStore(int inRecipeId) {
			bool hasExcess = false;

			int totalRecipeCount = SCGameStateManager.Instance.GetMaxAvailableRecipeCount();
			int totalIngCount = SCGameStateManager.Instance.GetMaxWoodenCabinetIngredientsCount();
			int lLevelNumber = (int)(SCUserDetailsManager.Instance.GetCurrentLevelNumber());

			SCGameEntity lCurRecipe = SCGameEntityManager.Instance.GetGameEntity((uint)inRecipeId);
			if (lCurRecipe != null) {

				List<SCAssociatedItemInfo> lItemsRelated = lCurRecipe.GetAssociatedItems ();
				bool isIngExcess = false;
				bool isRecipeExcess = false; 

				for (int k = 0; k < lItemsRelated.Count; k++) {
					SCGameEntity lGameItemRelatedToRecipe = SCGameEntityManager.Instance.GetGameEntity ((uint)lItemsRelated [k].mItemID);
					if (lGameItemRelatedToRecipe.GetEntitySubType () == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropBig ||
						lGameItemRelatedToRecipe.GetEntitySubType () == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropTree) {

						int avgctRel = SCGameStateManager.Instance.GetAvailableIngredientCountForIngredient ((uint)lItemsRelated [k].mItemID);
						if (totalIngCount > 0) {
							float levelValueDiff = ((float)lLevelNumber/(float)totalIngCount) * 10f;

							isIngExcess = (((float)avgctRel / (float)totalIngCount) > (levelValueDiff * 0.07f));
							if (isIngExcess) {
								break;
							}
						}
					}
				}

				Dictionary<uint, uint> lCookedRecipe = SCGameStateManager.Instance.GetCookedRecipes ();
				int cookCountRecipeThis = 0;
				if (lCookedRecipe.ContainsKey (lCurRecipe.GetEntityID())) {
					cookCountRecipeThis = (int)lCookedRecipe [lCurRecipe.GetEntityID()];
				}

				if(totalRecipeCount > 0) {
					float levelValueDiff = ((float)lLevelNumber/(float)totalRecipeCount) * 10f;
					isRecipeExcess = (((float)cookCountRecipeThis / (float)totalRecipeCount) > (levelValueDiff * 0.049f));
				}

				hasExcess = (isRecipeExcess || isIngExcess);
			}
				
			return hasExcess;
		}
		/// <summary>
		/// Created once by the static initializer. DeleteInstance resets its contents but never
		/// replaces it.
		/// </summary>
		private static readonly SCOrderManager instance = new SCOrderManager ();
	}
}

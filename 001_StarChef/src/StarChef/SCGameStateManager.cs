/*
 * Holds the player's kitchen and progression state in one process-wide instance. That state covers
 * cooked recipe stock, ingredient stock, per-recipe-slot ingredient requests with purchase
 * progress, decor stock, newly unlocked recipes and entities, per-entity level info and the garden
 * construction level. Mutating methods set a dirty flag; SaveStates clears it while writing
 * everything into a string-keyed dictionary, and LoadStates rebuilds the state from such a
 * dictionary by replaying the same add methods, then clears the flag. After a save, the state
 * stays pending until UpdatedToServer arrives with the matching token. Unlock bookkeeping asks the
 * entity, level, config and user-detail managers, and shifts garden-related unlock levels by the
 * garden construction level.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

/// <summary>
/// Value type carrying three reminder-shown flags. SaveStates copies them from the reminder manager
/// into "reminder_val", and LoadStates builds a new one and hands it back. Because it is a struct,
/// every copy passed between the managers is independent of the others.
/// </summary>
struct SCGameReminderStates
{
	public bool mIsSoilReminderShown;
	public bool mIsPlotReminderShown;
	public bool mIsTableReminderShown;
};

namespace StarChef
{
	/// <summary>
	/// Several methods read state through the static Instance rather than through this object, so
	/// they only agree with the object they run on when that object is the singleton; the public
	/// constructor still allows other instances.
	/// </summary>
	public class SCGameStateManager
	{
		/// <summary>
		/// Recipe entity ID to the number of portions in stock. UseRecipe can leave an entry at
		/// zero instead of removing it, and GetAvailableRecipeCount skips key 0.
		/// </summary>
		protected Dictionary <uint,uint> mCookedRecipes;
		/// <summary>
		/// Recipe ID to requested count. AddRequestForRecipe and ServeRecipe both read the key
		/// through the indexer and never create it, so it must already exist.
		/// </summary>
		protected Dictionary <uint,uint> mRequestedRecipes;
		/// <summary>
		/// Ingredient or farm-item entity ID to the quantity held. UseIngredient removes an entry
		/// when it drops to zero, so a missing key means zero. The refrigerator, cabinet, spice
		/// rack and freezer views are filtered copies of this one dictionary.
		/// </summary>
		protected Dictionary <uint,uint> mAvailableIngredients;
		/// <summary>
		/// One entry per (recipe ID, cook slot) pair, each with a list of ingredient requests
		/// holding requested count, purchased count and purchased flag. AddRequestForIngredient
		/// keeps each pair unique and merges repeats of the same ingredient within it.
		/// </summary>
		protected List <SCRecipeIngredentReq> mRequestedIngredients;
		protected Dictionary <uint,uint> mPlacedTables;
		/// <summary>
		/// Decor entity ID to count held in stock. AddToStock raises it and RestoreFromStock lowers
		/// it one at a time.
		/// </summary>
		protected Dictionary <uint,uint> mStockedDecores;
		/// <summary>
		/// Nested map handed out by reference from GetRecipeStationInfo. SaveStates and LoadStates
		/// do not touch it, so it is not carried through a save and reload.
		/// </summary>
		protected Dictionary <uint, Dictionary<uint,SCRecipeSlotInformation>> mRecipeStationInfo;
		/// <summary>
		/// Appliance ID to the player level number recorded when the appliance was first flagged as
		/// newly introduced. Later adds for the same ID are ignored.
		/// </summary>
		protected Dictionary <uint,uint> mNewlyIntroducedApplianceInfo;
		/// <summary>
		/// Entity ID to its level info. GetEntityLevelInfoForId creates missing entries on demand,
		/// and LoadStates replaces the whole map when the save has "enty_lvl_infs".
		/// </summary>
		protected Dictionary <int,SCEntityLevelInfo> mEntityLevelInfoMap;
		/// <summary>
		/// Recipes cooked at least once. AddToCookedOnceRecipes appends without checking, so an ID
		/// can appear more than once.
		/// </summary>
		protected List<int> mAlreadyCookedRecipes;
		/// <summary>
		/// Sub-recipes cooked at least once. AddToCookedOnceSubRecipes keeps it distinct, and
		/// LoadStates sorts and deduplicates it after reading.
		/// </summary>
		protected List<int> mAlreadyCookedSubRecipes;
		/// <summary>
		/// Recipes unlocked but not yet cooked. AddToCookedOnceRecipes removes a recipe from here
		/// once it is cooked.
		/// </summary>
		protected List<int> mNewUnlockedRecipes;
		/// <summary>
		/// Recipes that CheckForUnlockedRecipes found with an unlock level already behind the
		/// player; cleared alongside the new-recipe list by AddToCookedOnceRecipes.
		/// </summary>
		protected List<int> mNewlyIntroducedRecipes;
		/// <summary>
		/// Entity IDs flagged as new for the player; MarkAsVisitedForUnlockedEnity removes them one
		/// by one. UpdateAllUnlockedItemsForLevel and LoadStates leave it sorted ascending without
		/// repeats.
		/// </summary>
		protected List<int> mNewUnlockedEntities;
		/// <summary>
		/// Player level at which the garden was constructed, 0 until set. Garden unlock levels are
		/// offset by this value minus one.
		/// </summary>
		protected int mGardenRestaurantContructedLevel;
		protected int mChristmasThemeEnabledLevel; 

		// Save - Load - Update
		protected bool mIsDataUpdated;
		/// <summary>
		/// SaveStates clears mIsDataUpdated and sets this flag; UpdatedToServer clears it only for
		/// the matching token. IsDataUpdated therefore stays true from a save until the server
		/// confirms it. It starts true, so a fresh or reset instance reports pending data.
		/// </summary>
		protected bool mIsSentToServer;
		/// <summary>
		/// Token passed to the last SaveStates; UpdatedToServer compares only its integer part.
		/// </summary>
		protected double mUpdateToken;
		/// <summary>
		/// Makes LoadStates apply a save at most once until DeleteInstance resets it.
		/// </summary>
		protected bool mIsDataLoaded;
		/// <summary>
		/// These three capacities are only stored here through their setters and read back by their
		/// getters; they stay 0 until set.
		/// </summary>
		protected int mMaxAvailableRecipeCount;
		protected int mMaxRefrigeratorIngredientsCount;
		protected int mMaxWoodenCabinetIngredientsCount;

		//GAME STATE MANAGER
		public SCGameStateManager()
		{
			mAlreadyCookedRecipes = new List<int> ();
			mNewUnlockedRecipes = new List<int> ();
			mNewlyIntroducedRecipes = new List<int> ();
			mRequestedIngredients = new List<SCRecipeIngredentReq> ();
			mNewUnlockedEntities = new List<int>();
			mCookedRecipes = new Dictionary<uint, uint> ();
			mRequestedRecipes = new Dictionary<uint, uint> ();
			mAvailableIngredients = new Dictionary<uint, uint> ();
			mPlacedTables = new Dictionary<uint, uint> ();
			mStockedDecores = new Dictionary<uint, uint> ();
			mRecipeStationInfo = new Dictionary<uint, Dictionary<uint, SCRecipeSlotInformation>> ();
			mNewlyIntroducedApplianceInfo = new Dictionary<uint, uint> ();
			mEntityLevelInfoMap = new Dictionary<int,SCEntityLevelInfo> ();

			mIsDataUpdated = false;
			mIsSentToServer = true;
			mIsDataLoaded = false;
			mMaxAvailableRecipeCount = 0;
			mMaxRefrigeratorIngredientsCount = 0;
			mMaxWoodenCabinetIngredientsCount = 0;
			mGardenRestaurantContructedLevel = 0;
			mAlreadyCookedSubRecipes = new List<int> ();
		}

		/// <summary>
		/// Returns the singleton to its constructor state in place, since the static readonly field
		/// cannot be swapped for a new object. mUpdateToken and mChristmasThemeEnabledLevel are not
		/// reset here.
		/// </summary>
		public void DeleteInstance()
		{
			mAlreadyCookedRecipes.Clear();
			mNewUnlockedRecipes.Clear();
			mNewlyIntroducedRecipes.Clear();
			mRequestedIngredients.Clear();
			mNewUnlockedEntities.Clear();
			mCookedRecipes.Clear();
			mRequestedRecipes.Clear();
			mAvailableIngredients.Clear();
			mPlacedTables.Clear();
			mStockedDecores.Clear();
			mRecipeStationInfo.Clear();
			mNewlyIntroducedApplianceInfo.Clear();
			mEntityLevelInfoMap.Clear();

			mIsDataUpdated = false;
			mIsSentToServer = true;
			mIsDataLoaded = false;
			mMaxAvailableRecipeCount = 0;
			mMaxRefrigeratorIngredientsCount = 0;
			mMaxWoodenCabinetIngredientsCount = 0;
			mGardenRestaurantContructedLevel = 0;
			mAlreadyCookedSubRecipes.Clear();
		}

		/// <summary>
		/// Created the first time the class is used and never replaced for the life of the process.
		/// </summary>
		static readonly SCGameStateManager instance = new SCGameStateManager();
		public static SCGameStateManager Instance {
			get { return instance; }
		}

		//This function returns cooking recipes
		public Dictionary <uint,uint> GetCookedRecipes()
		{
			// Returns the live dictionary. A caller that edits it changes the stock directly,
			// without setting the dirty flag.
			return mCookedRecipes;
		}

		//This function returns recipePadsids and corresponding quntities
		public Dictionary <uint,uint> GetRequestedRecipes()
		{
			// Live dictionary, like GetCookedRecipes; edits by callers are not flagged as changes.
			return mRequestedRecipes;
		}

		//This function returns ingredient quantity currently present in cookbook appliance
		public Dictionary <uint,uint> GetAvailableIngredients()
		{
			// Builds and returns a copy, unlike the other getters, so callers can alter the result
			// without touching the stock.
			Dictionary <uint,uint> temp = new Dictionary<uint, uint>();
			foreach(KeyValuePair<uint,uint> item in mAvailableIngredients)
			{
				temp.Add(item.Key,item.Value);
			}
			return temp;
		}

		//This function returns table entity id and the corresponding quantity
		public Dictionary <uint,uint> GetPlacedTables()
		{
			// Live dictionary; nothing in this class adds to it.
			return mPlacedTables;
		}

		//This function returns Requested Ingredients
		public List <SCRecipeIngredentReq> GetRequestedIngredients()
		{
			// Live list of request entries; changes made through it are not flagged as changes.
			return mRequestedIngredients;
		}

		public Dictionary <uint,uint> GetStockedDecores()
		{
			return mStockedDecores;
		}

		public int GetGardenRestaurantContructedLevel()
		{
			return mGardenRestaurantContructedLevel;
		}

		public void AddRequestForRecipe(uint inRecipeId,int inCount)
		{
			// The indexer throws KeyNotFoundException when the recipe has no entry, so the key
			// must be added elsewhere first. The sum is done in int and cast back, so a negative
			// inCount lowers the request.
			int count = (int)mRequestedRecipes[inRecipeId];
			mRequestedRecipes[inRecipeId] = (uint)((int)count + inCount);
		}

		public void AddCookedRecipe(uint inRecipeId,int inCount)
		{
			// Only counts from 0 to 999 are applied; anything else is ignored, yet the dirty flag
			// below is still set. Example: a save with r_count 1500 leaves that recipe out of the
			// stock after LoadStates.
			if((inCount >= 0) && (inCount < 1000))
			{
				if(mCookedRecipes.ContainsKey(inRecipeId)) 
				{
					uint tempCnt = mCookedRecipes[inRecipeId];
					mCookedRecipes[inRecipeId] = (uint)(tempCnt + inCount);
				}
				else
				{
					mCookedRecipes.Add(inRecipeId,(uint)inCount);
				}
			}
			mIsDataUpdated = true;
		}

		public void UseRecipe(uint inRecipeId,int inCount)
		{
			// Unknown recipe IDs are left alone. A known one is floored at zero and kept as a key:
			// stock 3, use 5 gives -2, stored as 0.
			if(mCookedRecipes.ContainsKey(inRecipeId))
			{
				int count = (int)mCookedRecipes[inRecipeId];
				count -= inCount;
				if(count < 0)
				{
					mCookedRecipes[inRecipeId] = 0;
				}
				else
				{
					mCookedRecipes[inRecipeId] = (uint)count;
				}
			}
			mIsDataUpdated = true;
		}

		public void AddAvailableIngredient(uint inIngriId,int inCount)
		{
			// Same 0 to 999 guard as AddCookedRecipe. A new ID is first added at 0 so the indexer
			// write below always finds the key; example, stock 4 plus 3 stores 7, and an unseen ID
			// plus 3 stores 3.
			uint tempCount = 0;
			if((inCount >= 0) && (inCount < 1000))
			{
				if(mAvailableIngredients.ContainsKey(inIngriId))
				{
					tempCount = mAvailableIngredients[inIngriId];
				}
				else
				{
					mAvailableIngredients.Add(inIngriId,tempCount);
				}
				mAvailableIngredients[inIngriId] = (uint)(tempCount + inCount);
			}
			mIsDataUpdated = true;
		}

		public List<SCIngredientRequestInfo> GetRequestedIngredients(int inRecipeID,int inSlotID)
		{
			// Returns the live list of the first entry matching both recipe and slot, so changes
			// through it alter the stored request. Without a match it returns a new empty list.
			List<SCIngredientRequestInfo> tempList = new List<SCIngredientRequestInfo>();
			foreach(SCRecipeIngredentReq item in mRequestedIngredients)
			{
				if(item.mRecipeID == inRecipeID && item.mRecipeCookSlotID == inSlotID)
				{
					tempList = item.mIngredientReqs;
					break;
				}
			}
			return tempList;
		}

		public List<SCIngredientRequestInfo> GetRequestedIngredientsForAllSlots(int inRecipeID)
		{
			// Concatenates the request lists of every slot of the recipe into a new list. The same
			// ingredient can appear once per slot, with each slot's counts kept separate.
			List<SCIngredientRequestInfo> tempList = new List<SCIngredientRequestInfo>();
			foreach(SCRecipeIngredentReq item in mRequestedIngredients)
			{
				if(item.mRecipeID == inRecipeID)
				{
					foreach(SCIngredientRequestInfo newItem in item.mIngredientReqs)
					{
						tempList.Add(newItem);
					}
				}
			}
			return tempList;
		}

		public int GetRequestedIngredientCount(int inIngriId)
		{
			// Sums requested counts, not remaining ones, of the ingredient across every recipe and
			// slot; purchases are not subtracted.
			int count = 0;
			foreach(SCRecipeIngredentReq item in mRequestedIngredients)
			{

				foreach(SCIngredientRequestInfo tempItem in item.mIngredientReqs)
				{
					if(tempItem.mIngredientID == inIngriId)
					{
						count += (int)tempItem.mIngredientRequestCount;
					}	
				}
			}
			return count;
		}

		public int GetRequestedIngredientCountWithRecipeID(int inIngriId,int inRecipeID)
		{
			// Same sum as GetRequestedIngredientCount but limited to entries of one recipe, across
			// all its slots.
			int count = 0;
			foreach(SCRecipeIngredentReq item in mRequestedIngredients)
			{
				if(item.mRecipeID == inRecipeID)
				{
					foreach(SCIngredientRequestInfo tempItem in item.mIngredientReqs)
					{
						if(tempItem.mIngredientID == inIngriId)
						{
							count += (int)tempItem.mIngredientRequestCount;
						}	
					}
				}
			}
			return count;
		}

		public int GetRequestedIngredientCountWithRecipeIDAndSlotID(int inRecipeID,int inSlotID,int inIngriId)
		{
			// Stops after the first entry matching recipe and slot, because
			// AddRequestForIngredient keeps that pair unique.
			int count = 0;
			foreach(SCRecipeIngredentReq item in mRequestedIngredients)
			{
				if((item.mRecipeID == inRecipeID) && (item.mRecipeCookSlotID == inSlotID))
				{
					foreach(SCIngredientRequestInfo tempItem in item.mIngredientReqs)
					{
						if(tempItem.mIngredientID == inIngriId)
						{
							count += (int)tempItem.mIngredientRequestCount;
						}	
					}

					break;
				}
			}
			return count;
		}

		public Dictionary <uint,uint> GetRecipesForIngredients(int inIngriId)
		{
			// Maps each recipe that needs the ingredient to the amount still to buy, summed across
			// its slots. Example: slot 1 requests 5 with 2 bought and slot 2 requests 3 with none
			// bought, giving 3 + 3 = 6. TryGetValue leaves 0 for a recipe seen for the first time.
			Dictionary <uint,uint> tempList = new Dictionary<uint,uint>();
			foreach(SCRecipeIngredentReq item in mRequestedIngredients)
			{
				foreach(SCIngredientRequestInfo reqInfo in item.mIngredientReqs)
				{
					if(reqInfo.mIngredientID == inIngriId)
					{
						uint currentCount = 0;
						tempList.TryGetValue(item.mRecipeID, out currentCount);
						tempList[item.mRecipeID] = currentCount + reqInfo.mIngredientRequestCount - reqInfo.mIngredientPurchaseCount; 
					}	
				}
			}
			return tempList;
		}

		public bool GetIsAllDairyIngredientsPurchasedForRecipe(int inRecipeID)
		{
			// Starts true, so a recipe with no requests or no dairy ingredients reports all
			// purchased. The break leaves only the current slot's list; later slots are still
			// scanned, but the result cannot return to true.
			bool tempIsAllDairyIngredientsPurchased = true;
			foreach(SCRecipeIngredentReq item in mRequestedIngredients)
			{
				if(item.mRecipeID == inRecipeID)
				{
					foreach(SCIngredientRequestInfo reqInfo in item.mIngredientReqs)
					{
						SCGameEntity tempGameEntity = SCGameEntityManager.Instance.GetGameEntity(reqInfo.mIngredientID);
						if((tempGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeIngredients) &&
							(tempGameEntity.GetEntitySubType() == (uint)SCIngredientSubTypes.eSCIngredientTypeMilkProducts) &&
							reqInfo.mIsPurchased == false)
						{
							tempIsAllDairyIngredientsPurchased = false;
							
							break;
						}	
					}
				}
			}
			return tempIsAllDairyIngredientsPurchased;
		}

		public bool GetIsAllMeatIngredientsPurchasedForRecipe(int inRecipeID)
		{
			// Same scan as the dairy check, matching the meat subtype; true when nothing is left
			// to buy or no meat is requested.
			bool tempIsAllMeatIngredientsPurchased = true;
			foreach(SCRecipeIngredentReq item in mRequestedIngredients)
			{
				if(item.mRecipeID == inRecipeID)
				{
					foreach(SCIngredientRequestInfo reqInfo in item.mIngredientReqs)
					{
						SCGameEntity tempGameEntity = SCGameEntityManager.Instance.GetGameEntity(reqInfo.mIngredientID);
						if((tempGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeIngredients) &&
							(tempGameEntity.GetEntitySubType() == (uint)SCIngredientSubTypes.eSCIngredientTypeMeats) &&
							reqInfo.mIsPurchased == false)
						{
							tempIsAllMeatIngredientsPurchased = false;
							
							break;
						}	
					}
				}
			}
			return tempIsAllMeatIngredientsPurchased;
		}

		public bool GetIsAllSuperMarketIngredientsPurchasedForRecipe(int inRecipeID)
		{
			// Grocery and Others subtypes together count as supermarket items here. It has the
			// same true default and the same early exit from one slot's list.
			bool tempIsAllMeatIngredientsPurchased = true;
			foreach(SCRecipeIngredentReq item in mRequestedIngredients)
			{
				if(item.mRecipeID == inRecipeID)
				{
					foreach(SCIngredientRequestInfo reqInfo in item.mIngredientReqs)
					{
						SCGameEntity tempGameEntity = SCGameEntityManager.Instance.GetGameEntity(reqInfo.mIngredientID);
						if(tempGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeIngredients)
						{
							if(tempGameEntity.GetEntitySubType() == (uint)SCIngredientSubTypes.eSCIngredientTypeGrocery ||
								tempGameEntity.GetEntitySubType() == (uint)SCIngredientSubTypes.eSCIngredientTypeOthers)
							{
								if(reqInfo.mIsPurchased == false)
								{
									tempIsAllMeatIngredientsPurchased = false;
									break;
								}
							}
						}
					}
				}
			}
			return tempIsAllMeatIngredientsPurchased;
		}

		public uint GetAllDairyIngredientsToPurchaseCount()
		{
			// Sums the remaining amount, requested minus purchased, of unpurchased dairy requests
			// across every recipe and slot. Entries already flagged purchased add nothing.
			uint tempCount = 0;
			foreach(SCRecipeIngredentReq item in mRequestedIngredients)
			{
				foreach(SCIngredientRequestInfo reqInfo in item.mIngredientReqs)
				{
					SCGameEntity tempGameEntity = SCGameEntityManager.Instance.GetGameEntity(reqInfo.mIngredientID);
					if((tempGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeIngredients) &&
						(tempGameEntity.GetEntitySubType() == (uint)SCIngredientSubTypes.eSCIngredientTypeMilkProducts) &&
						reqInfo.mIsPurchased == false)
					{
						tempCount += (reqInfo.mIngredientRequestCount - reqInfo.mIngredientPurchaseCount);
					}	
				}
			}
			return tempCount;
		}

		public uint GetAllMeatIngredientsToPurchaseCount()
		{
			// Same remaining-amount sum as the dairy version, for the meat subtype.
			uint tempCount = 0;
			foreach(SCRecipeIngredentReq item in mRequestedIngredients)
			{
				foreach(SCIngredientRequestInfo reqInfo in item.mIngredientReqs)
				{
					SCGameEntity tempGameEntity = SCGameEntityManager.Instance.GetGameEntity(reqInfo.mIngredientID);
					if((tempGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeIngredients) &&
						(tempGameEntity.GetEntitySubType() == (uint)SCIngredientSubTypes.eSCIngredientTypeMeats) &&
						reqInfo.mIsPurchased == false)
					{
						tempCount += (reqInfo.mIngredientRequestCount - reqInfo.mIngredientPurchaseCount);
					}	
				}
			}
			return tempCount;
		}

		public uint GetAllSuperMarketIngredientsToPurchaseCount()
		{
			// Same remaining-amount sum, for the Grocery and Others subtypes together.
			uint tempCount = 0;
			foreach(SCRecipeIngredentReq item in mRequestedIngredients)
			{
				foreach(SCIngredientRequestInfo reqInfo in item.mIngredientReqs)
				{
					SCGameEntity tempGameEntity = SCGameEntityManager.Instance.GetGameEntity(reqInfo.mIngredientID);
					if(tempGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeIngredients)
					{
						if(tempGameEntity.GetEntitySubType() == (uint)SCIngredientSubTypes.eSCIngredientTypeGrocery ||
							tempGameEntity.GetEntitySubType() == (uint)SCIngredientSubTypes.eSCIngredientTypeOthers)
						{
							if(reqInfo.mIsPurchased == false)
							{
								tempCount += (reqInfo.mIngredientRequestCount - reqInfo.mIngredientPurchaseCount);		
							}
						}
					}
				}
			}
			return tempCount;
		}
		
		public void SetIngredientWithRecipePurchased(int inRecipeID,int inIngriId,uint inPurchaseQuantity)
		{
			// Spreads inPurchaseQuantity over every matching request of the recipe, slot by slot
			// in list order. Each request takes what it still lacks and passes the rest on.
			// Example: request 5 with 2 bought and quantity 4 leaves 3 lacking, so the entry
			// reaches 5, is flagged purchased, and 1 carries to the next matching slot. A smaller
			// quantity is added in full and the carry becomes 0.
			foreach(SCRecipeIngredentReq item in mRequestedIngredients)
			{
				if(item.mRecipeID == inRecipeID)
				{
					foreach(SCIngredientRequestInfo reqInfo in item.mIngredientReqs)
					{
						if(reqInfo.mIngredientID == inIngriId)
						{
							if(inPurchaseQuantity >= (reqInfo.mIngredientRequestCount - reqInfo.mIngredientPurchaseCount))
							{
								inPurchaseQuantity -= (reqInfo.mIngredientRequestCount - reqInfo.mIngredientPurchaseCount);
								reqInfo.mIngredientPurchaseCount = reqInfo.mIngredientRequestCount;
							}
							else
							{
								reqInfo.mIngredientPurchaseCount += inPurchaseQuantity;
								inPurchaseQuantity = 0;
							}
							
							// Caps the purchase at the request, so the purchased flag below is set
							// exactly when the entry is full.
							if(reqInfo.mIngredientPurchaseCount > reqInfo.mIngredientRequestCount)
							{
								reqInfo.mIngredientPurchaseCount = reqInfo.mIngredientRequestCount;
							}
							
							if(reqInfo.mIngredientRequestCount == reqInfo.mIngredientPurchaseCount)
							{
								reqInfo.mIsPurchased = true;
							}	
						}
					}
				}
			}
			mIsDataUpdated = true;
		}

		public void SetIngredientWithRecipeNotPurchased(uint inRecipeId,uint inIngriId)
		{
			// Clears purchase progress for the ingredient in the first entry of the recipe only.
			// The break stops after that entry even if other slots of the recipe list the same
			// ingredient.
			foreach(SCRecipeIngredentReq item in mRequestedIngredients)
			{
				if(item.mRecipeID == inRecipeId)
				{
					foreach(SCIngredientRequestInfo reqInfo in item.mIngredientReqs)
					{
						if(reqInfo.mIngredientID == inIngriId)
						{
							reqInfo.mIsPurchased = false;
							reqInfo.mIngredientPurchaseCount = 0;
						}
					}
					break;
				}
			}
			mIsDataUpdated = true;
		}

		public void RemoveAllRequestForIngredient(int inRecipeID)
		{
			if (mRequestedIngredients.Count > 0) {
				// Walks from the end so that removing an entry does not shift entries not yet
				// visited.
				for (int requestIndex = mRequestedIngredients.Count - 1; requestIndex >= 0; requestIndex--) {
					SCRecipeIngredentReq item = mRequestedIngredients [requestIndex];
					if (item.mRecipeID == inRecipeID) {
						mRequestedIngredients.Remove (item);
					}
				}
			}
			mIsDataUpdated = true;
		}

		public void RemoveRequestForIngredientAtSlot(int inRecipeID,int inSlotID)
		{
			foreach(SCRecipeIngredentReq item in mRequestedIngredients)
			{
				if(item.mRecipeID == inRecipeID && item.mRecipeCookSlotID == inSlotID)
				{
					mRequestedIngredients.Remove(item);
					// The break right after Remove is required: continuing a foreach over a List
					// after changing it throws InvalidOperationException.
					break;
				}
			}
			mIsDataUpdated = true;
		}

		//This function will register the ingredients required to a PadId
		public void AddRequestForIngredient(int inRecipeID,int inSlotID ,uint inIngriId ,int inCount ,uint inPurchasedCount = 0 , bool inIsPurchased = false)
		{
			// There are three cases. If the (recipe, slot) entry exists and already lists the
			// ingredient, only its request count grows. If it exists without the ingredient, a new
			// request is appended; with no entry at all, a new entry is created. In the first case
			// inPurchasedCount and inIsPurchased are ignored, so the existing purchase state wins.
			bool bFound = false;
			foreach(SCRecipeIngredentReq item in mRequestedIngredients)
			{
				if(item.mRecipeID == inRecipeID && item.mRecipeCookSlotID == inSlotID)
				{
					foreach(SCIngredientRequestInfo reqInfo in item.mIngredientReqs)
					{
						if(reqInfo.mIngredientID == inIngriId)
						{
							// Added in int and cast back, so a negative inCount lowers the
							// request.
							int tempCount = (int)reqInfo.mIngredientRequestCount;
							reqInfo.mIngredientRequestCount = (uint)(tempCount + inCount);
							bFound = true;
							break;
						}
					}
					if(bFound == false)
					{
						SCIngredientRequestInfo tempInfo = new SCIngredientRequestInfo();
						tempInfo.mIngredientID = inIngriId;
						tempInfo.mIngredientRequestCount = (uint)inCount;	
						tempInfo.mIngredientPurchaseCount = inPurchasedCount;
						tempInfo.mIsPurchased = inIsPurchased;
						item.mIngredientReqs.Add(tempInfo);
						bFound = true;
					}
					// Breaks after the matching entry either way, since bFound is true by now in
					// both branches and the creation block below is skipped.
					break;
				}
			}
			if(bFound == false)
			{
				SCRecipeIngredentReq tempReq = new SCRecipeIngredentReq();
				tempReq.mRecipeID = (uint)inRecipeID;
				tempReq.mRecipeCookSlotID = (uint)inSlotID;
				tempReq.mIngredientReqs = new List<SCIngredientRequestInfo>();
				SCIngredientRequestInfo tempInfo = new SCIngredientRequestInfo();
				tempInfo.mIngredientID = inIngriId;
				tempInfo.mIngredientRequestCount = (uint)inCount;
				tempInfo.mIngredientPurchaseCount = inPurchasedCount;
				tempInfo.mIsPurchased = inIsPurchased;
				tempReq.mIngredientReqs.Add(tempInfo);
				mRequestedIngredients.Add(tempReq);
			}
			mIsDataUpdated = true;
		}

		
		public void UseIngredient(uint inIngriId,int inCount)
		{
			// A missing ingredient counts as 0. The entry is removed rather than kept at zero or
			// below: stock 2 using 5 removes it, while stock 6 using 2 stores 4.
			int count = 0;
			if(mAvailableIngredients.ContainsKey(inIngriId))
			{
				count = (int)mAvailableIngredients[inIngriId];	
			}
			int updateCount = count - inCount;
			
			if(updateCount <= 0)
			{
				mAvailableIngredients.Remove(inIngriId);
			}
			else
			{
				mAvailableIngredients[inIngriId] = (uint)updateCount;
			}
			mIsDataUpdated = true;
		}


		public int GetAvailableIngredientCountForIngredient(uint inIngriId)
		{
			int count = 0;
			if(mAvailableIngredients.ContainsKey(inIngriId))
			{
				count = (int)mAvailableIngredients[inIngriId];
			}
			return count;
		}

		public void ServeRecipe(uint inRecipeId,int inCount)
		{
			// Same precondition as AddRequestForRecipe: the recipe key must exist or the indexer
			// throws.
			int count = (int)mRequestedRecipes[inRecipeId];
			mRequestedRecipes[inRecipeId] = (uint)(count - inCount);
			mIsDataUpdated = true;
		}

		public Dictionary <uint, Dictionary<uint,SCRecipeSlotInformation>> GetRecipeStationInfo()
		{
			return mRecipeStationInfo;
		}

		public void AddToStock(int inDecorId,int inCount = 1)
		{
			// Creates the key at 0 so the read below never throws. Example: two calls with the
			// default count of 1 give a stock of 2.
			if(mStockedDecores.ContainsKey((uint)inDecorId) == false)
			{
				mStockedDecores.Add((uint)inDecorId,0);
			}
			int count = (int)mStockedDecores[(uint)inDecorId];
			count += inCount;
			mStockedDecores[(uint)inDecorId] = (uint)count;
			mIsDataUpdated = true;
		}

		public void RestoreFromStock(int inDecorId)
		{
			if(mStockedDecores.ContainsKey((uint)inDecorId) == true)
			{
				// Lowers the count by one only when it is above 0. The dirty flag is set only when
				// a decrement happened.
				int count = (int)mStockedDecores[(uint)inDecorId];
				if(count > 0)
				{
					count--;
					mStockedDecores[(uint)inDecorId] = (uint)count;
					mIsDataUpdated = true;
				}
			}
		}

		public int GetCountInStock(int inDecorId)
		{
			int count = 0;
			if(mStockedDecores.ContainsKey((uint)inDecorId) == true)
			{
				count = (int)mStockedDecores[(uint)inDecorId];	
			}
			return count;
		}

		public void UpdateStates(float inVal)
		{
	
		}

		public void AddEntityLevelInfo(SCEntityLevelInfo inLevelInfo)
		{
			// The first info stored for an ID wins; later ones with the same ID are dropped.
			if(false == mEntityLevelInfoMap.ContainsKey(inLevelInfo.GetEntityId()))
			{
				mEntityLevelInfoMap.Add(inLevelInfo.GetEntityId(),inLevelInfo);
			}
		}

		public SCEntityLevelInfo GetEntityLevelInfoForId(int inId)
		{
			// Always returns an object. A missing ID gets a new info carrying that ID, which is
			// also stored, so later calls return the same object.
			SCEntityLevelInfo tempInfo = null;
			if(mEntityLevelInfoMap.ContainsKey(inId))
			{
				tempInfo = mEntityLevelInfoMap[inId];
			}
			else
			{
				tempInfo = new SCEntityLevelInfo();
				tempInfo.SetEntityId(inId);
				AddEntityLevelInfo(tempInfo);
			}
			return tempInfo;
		}

		public bool HasCompletedAtLeastOnTrainingLevel()
		{
			// True once any stored info has a positive entity ID and a positive level. Entries
			// created on demand by GetEntityLevelInfoForId count only after their level is raised.
			bool tempHasCompletedOne = false;
			foreach(KeyValuePair<int,SCEntityLevelInfo> item in mEntityLevelInfoMap)
			{
				if(item.Value != null)
				{
					SCEntityLevelInfo levelInfo = (SCEntityLevelInfo)item.Value;
					if(levelInfo != null && levelInfo.GetEntityId() > 0 && levelInfo.GetEntityLevel() > 0)
					{
						tempHasCompletedOne = true;
						break;
					}
				}
			}
			return tempHasCompletedOne;
		}

		public bool HasEntityLevelInfoForId(int inId)
		{
			bool tempRetVal = false;

			if(mEntityLevelInfoMap.ContainsKey(inId))
			{
				tempRetVal = true;
			}

			return tempRetVal;
		}

		public void AddNewlyIntroducedApplianceInfo(uint inApplId,uint inLvlNum)
		{
			// Keeps the first level recorded for an appliance.
			if(mNewlyIntroducedApplianceInfo.ContainsKey(inApplId) == false)
			{
				mNewlyIntroducedApplianceInfo.Add(inApplId,inLvlNum);
			}
		}

		public int GetNewlyIntroducedApplianceLevelNumberForAppliance(uint inApplId)
		{
			int LvlNum = 0;
			
			if(mNewlyIntroducedApplianceInfo.ContainsKey(inApplId))
			{
			 // A missing appliance yields 0; IsApplianceNewlyIntroduced relies on key presence
			 // rather than on this value.
			 LvlNum = Convert.ToInt32(mNewlyIntroducedApplianceInfo[inApplId]);
			}
			
			return LvlNum;
		}

		public bool IsApplianceNewlyIntroduced(uint inApplId)
		{
			bool isNewlyIntro = false;

			if(mNewlyIntroducedApplianceInfo.ContainsKey(inApplId))
			{
				isNewlyIntro = true;
			}

			return isNewlyIntro;
		}

		public void AddAllNewItemsforCurrentVersion()
		{
			// Looks up the item IDs configured for the running app version and flags every one
			// already reached at the player's current level.
			string currentVersion = SCUtilities.GetAppVersion();

			List<int> itemList = SCNewIntroItemsConfigManager.Instance.GetNewIntroItemsInfoForVersion(currentVersion);

			uint currentLevelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();

			for(int index =0; index < itemList.Count ;index++)
			{
				SCGameEntity tempEntity = SCGameEntityManager.Instance.GetGameEntity((uint)itemList[index]);
				int unlockLevel = tempEntity.GetUnlockLevel();

				if(tempEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative)
				{
					SCDecorativeSubTypes tempDecorSubType = (SCDecorativeSubTypes)tempEntity.GetEntitySubType();
					// Garden wall middle decor unlocks relative to garden construction: its level
					// becomes base plus garden level minus one. Example: constructed at 12 with
					// base 3 gives 14. When the garden was built at level 1 or not at all,
					// unlockLevel becomes 0, which the check below treats as locked.
					if(tempDecorSubType == SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorMiddle)
					{
						int gardenLevel = Instance.GetGardenRestaurantContructedLevel() - 1;
						if(gardenLevel > 0)
						{
							unlockLevel = unlockLevel + gardenLevel;
						}
						else
						{
							unlockLevel = 0;
						}
					}
				}

				// An unlock level of 0 never passes, so items without one are not flagged.
				if(unlockLevel > 0 && currentLevelNumber >= unlockLevel)
				{
					if(mNewUnlockedEntities.Contains((int)itemList[index]) == false)
						mNewUnlockedEntities.Add((int)itemList[index]);
				}

				// Appliances are also recorded with the current level;
				// AddNewlyIntroducedApplianceInfo keeps an earlier level if one is present.
				if(tempEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeAppliance)
				{
					if(unlockLevel > 0 && currentLevelNumber >= unlockLevel)
						AddNewlyIntroducedApplianceInfo((uint)itemList[index],currentLevelNumber);
				}
			}
		}

		public void UpdateAllUnlockedItemsForLevel(int inLevel)
		{
			// Does nothing when the level has no config.
			SCGameLevel tempLevelObj = SCGameLevelConfigManager.Instance().GetDetailsOfLevel((uint)inLevel);
			if(tempLevelObj != null)
			{
				// Recipes associated with entity 1021 are skipped below; UpdateGardenItemsForLevel
				// adds them using the garden offset.
				SCGameEntity itemEntity = SCGameEntityManager.Instance.GetGameEntity(1021);
				List<uint> entityList = tempLevelObj.GetLevelUnlockedEntities();
				List<int> filteredItems = new List<int>();
				bool addedItem = true;
				for(int index = 0; index < entityList.Count; index++)
				{
					SCGameEntity tempEntity = SCGameEntityManager.Instance.GetGameEntity(entityList[index]);

					// Reset for each entity so one entity's exclusion does not carry to the next.
					addedItem = true;

					//Recipe related items
					if(tempEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe &&
					   tempEntity.GetEntitySubType() != (uint)SCRecipeSubTypes.eSCRecipeTypePartialProduct)
					{
						if(itemEntity != null)
						{
							List<SCAssociatedItemInfo> itemList = itemEntity.GetAssociatedItems();
							
							foreach(SCAssociatedItemInfo item in itemList)
							{
								if(item.mItemID == tempEntity.GetEntityID())
								{
									addedItem = false;
									break;
								}
							}
						}
						
						if(tempEntity.GetHarvestState() == (uint)SCHarvestState.eSCHarvestStateChristmas &&
						   SCGameVariablesConfigManager.Instance().IsChristmasRecipeEnabled() == false)
						{
							addedItem = false;
						}

						if(addedItem)
						{
							AddToNewUnlockedRecipes((uint)entityList[index]);		
						}
					}
					else
					{
						if(tempEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative)
						{
							//These items should be filtered from the item list and have to be shown in the garden
							SCDecorativeSubTypes tempDecorSubType = (SCDecorativeSubTypes)tempEntity.GetEntitySubType();
							// Garden decor subtypes are left out here; UpdateGardenItemsForLevel
							// adds them once the garden offset applies.
							if(tempDecorSubType == SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorFull ||
							   tempDecorSubType == SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorTop ||
							   tempDecorSubType == SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorMiddle ||
							   tempDecorSubType == SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall ||
							   tempDecorSubType == SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor ||
							   tempDecorSubType == SCDecorativeSubTypes.eSCDecorativeTypeGardenFloorDecor ||
							   tempDecorSubType == SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor ||
							   tempDecorSubType == SCDecorativeSubTypes.eSCDecorativeTypeGardenTable ||
							   tempDecorSubType == SCDecorativeSubTypes.eSCDecorativeTypeGardenPillar ||
							   tempDecorSubType == SCDecorativeSubTypes.eSCDecorativeTypeGardenChair ||
							   tempDecorSubType == SCDecorativeSubTypes.eSCDecorativeTypeGardenWall)
							{
								addedItem = false;
							}
						}

						// Items whose first associated item is entity 1021 are held back while no
						// garden level is set.
						if(addedItem
						   && tempEntity.GetAssociatedItems().Count > 0 && tempEntity.GetAssociatedItems()[0].mItemID == 1021
						   && Instance.GetGardenRestaurantContructedLevel()<=0)
						{
							addedItem = false;
						}
						

						// Keeps only items with a cash, coin or chef-hat price. Entity 10184 is
						// kept regardless, since its check sits outside the addedItem condition.
						if((addedItem
						   && (tempEntity.GetPriceCash()>0
						    || tempEntity.GetPriceCoins() > 0
						    || tempEntity.GetChefHatsRequired() > 0))
						   || tempEntity.GetEntityID() == 10184)
							filteredItems.Add((int)entityList[index]);
					}
				}

				// Appends soil, tree and big-crop farm entities whose maximum quantity rose at the
				// current level.
				GetIncreasedFarmEntity(filteredItems);
				// The sort after the insert makes the insert position irrelevant, and Distinct
				// then removes repeats, leaving the list ascending with no duplicates.
				mNewUnlockedEntities.InsertRange(0,filteredItems);
				mNewUnlockedEntities.Sort();
				mNewUnlockedEntities = mNewUnlockedEntities.Distinct().ToList();
				mIsDataUpdated = true;
			}
		}

		public int GetCountOfUnlockedTerrainEntities()
		{
			// Counts new entities of the appliance, decorative, farm or actor types, whatever
			// their subtype.
			int unlockedEntityCount = 0; 
			foreach(int itemId in mNewUnlockedEntities)
			{
				SCGameEntityTypes tempEntityType = SCGameEntity.GetGameEntityType((uint)itemId);
				
				if(tempEntityType == SCGameEntityTypes.eSCGameEntityTypeAppliance 
				   || tempEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative
				   || tempEntityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems
				   || tempEntityType == SCGameEntityTypes.eSCGameEntityTypeActor
				   || tempEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative)
				{
					unlockedEntityCount ++;
				}
			}

			return unlockedEntityCount;
		}

		public int GetCountOfUnlockedApplianceEntities()
		{
			return GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeAppliance);
		}

		public int GetCountOfUnlockedFarmEntities()
		{
			return GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeFarmItems);
		}

		public int GetCountOfUnlockedTableSetEntities()
		{
			// Table sets are counted through the decorative table subtype.
			return GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeDecorative, (uint)SCDecorativeSubTypes.eSCDecorativeTypeTable);
		}

		public int GetCountOfUnlockedStaffEntities()
		{
			// Adds the counts of four actor subtypes and of the service currency entity.
			int count = Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeActor,(uint)SCActorSubTypes.eSCActorTypeWaiter);
			count += Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeActor,(uint)SCActorSubTypes.eSCActorTypeMaleLineCook);
			count += Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeActor,(uint)SCActorSubTypes.eSCActorTypeGardener);
			count += Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeActor,(uint)SCActorSubTypes.eSCActorTypeBarTender);
			count += Instance.GetCountOfUnlockedEntities(SCGameEntityTypes.eSCGameEntityTypeCurrency,(uint)SCCurrencyType.eSCCurrencyService);	

			return count;
		}

		public int GetCountOfUnlockedDecoEntities()
		{
			// Counts new decorative entities whose subtype is one of the listed wall, floor,
			// pillar, farm and decor subtypes for the restaurant, kitchen and garden. Other
			// decorative subtypes, such as tables, are not counted, and entities missing from the
			// manager are skipped.
			int unlockedEntityCount = 0; 
			foreach(int itemId in mNewUnlockedEntities)
			{
				SCGameEntityTypes tempEntityType = SCGameEntity.GetGameEntityType((uint)itemId);
				if(tempEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative)
				{
					SCGameEntity tempGameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)itemId);
					if(tempGameEntity != null)
					{
						SCDecorativeSubTypes tempSubType = (SCDecorativeSubTypes)(int)tempGameEntity.GetEntitySubType();
						if((tempSubType == SCDecorativeSubTypes.eSCDecorativeTypeWall) ||
						   (tempSubType == SCDecorativeSubTypes.eSCDecorativeTypeFloor) ||  
						   (tempSubType == SCDecorativeSubTypes.eSCDecorativeTypeSpecialWall) ||
						   (tempSubType == SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor) ||
						   (tempSubType == SCDecorativeSubTypes.eSCDecorativeTypeFloorDecor) || 
						   (tempSubType == SCDecorativeSubTypes.eSCDecorativeTypeWallDecorTop) ||
						   (tempSubType == SCDecorativeSubTypes.eSCDecorativeTypePillar) ||
						   (tempSubType == SCDecorativeSubTypes.eSCDecorativeTypeFarm) ||
						   (tempSubType == SCDecorativeSubTypes.eSCDecorativeTypeFarmFloor) ||
						   (tempSubType == SCDecorativeSubTypes.eSCDecorativeTypeWallDecorMiddle) ||
						   (tempSubType == SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor) ||
						   (tempSubType == SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialFloor) ||
						   (tempSubType == SCDecorativeSubTypes.eSCDecorativeTypeKitchenWall) ||
						   (tempSubType == SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialWall) ||
						   (tempSubType == SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloorDecor) ||
						   (tempSubType == SCDecorativeSubTypes.eSCDecorativeTypeKitchenWallDecorTop) ||
						   (tempSubType == SCDecorativeSubTypes.eSCDecorativeTypeKitchenWallDecorMiddle) ||
						   (tempSubType == SCDecorativeSubTypes.eSCDecorativeTypeKitchenPillar) ||
						   (tempSubType == SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor) ||
						   (tempSubType == SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor) ||
						   (tempSubType == SCDecorativeSubTypes.eSCDecorativeTypeGardenWall) ||
						   (tempSubType == SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall) ||
						   (tempSubType == SCDecorativeSubTypes.eSCDecorativeTypeGardenFloorDecor) ||
						   (tempSubType == SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorTop) ||
						   (tempSubType == SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorMiddle) ||
						   (tempSubType == SCDecorativeSubTypes.eSCDecorativeTypeGardenPillar) ||
						   (tempSubType == SCDecorativeSubTypes.eSCDecorativeTypeWallDecorFull) ||
						   (tempSubType == SCDecorativeSubTypes.eSCDecorativeTypeWallKitchenDecorFull) ||
						   (tempSubType == SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorFull))
						{
							unlockedEntityCount ++;
						}
					}
				}
			}
			return unlockedEntityCount;
		}

		public int GetCountOfUnlockedEntities(SCGameEntityTypes inEntityType,uint inEntitySubType = 0)
		{
			int unlockedEntityCount = 0; 
			foreach(int itemId in mNewUnlockedEntities)
			{
				SCGameEntityTypes tempEntityType = SCGameEntity.GetGameEntityType((uint)itemId);
				if(tempEntityType == inEntityType)
				{
					// A subtype of 0 means any subtype; otherwise the entity is loaded and its
					// subtype compared. The enum cast keeps the numeric value, so actor or
					// currency subtypes compare correctly too.
					if(inEntitySubType > 0)
					{
						SCGameEntity tempGameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)itemId);
						if(tempGameEntity != null)
						{
							SCDecorativeSubTypes tempSubType = (SCDecorativeSubTypes)(int)tempGameEntity.GetEntitySubType();
							if((uint)tempSubType == inEntitySubType)
							{
								unlockedEntityCount ++;
							}
						}
					}
					else
					{
						unlockedEntityCount ++;
					}
				}
			}
			return unlockedEntityCount;
		}

		public void GetIncreasedFarmEntity(List<int> inFilteredItems)
		{
			// Compares the maximum allowed quantities at the previous and the current player
			// level.
			int levelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			int prevMaxQty = SCGameEntityManager.Instance.GetMaxQuantityOfEntity(SCGameEntityTypes.eSCGameEntityTypeFarmItems, (int)SCFarmItemSubTypes.eSCFarmItemTypeSoil, levelNumber - 1);
			int currMaxQty = SCGameEntityManager.Instance.GetMaxQuantityOfEntity(SCGameEntityTypes.eSCGameEntityTypeFarmItems, (int)SCFarmItemSubTypes.eSCFarmItemTypeSoil, levelNumber);
			// All table items are the same, so only the first one is used for the unlock notification
			if(currMaxQty > prevMaxQty)
			{
				// For soil, only the first soil entity in the list is added, once, when the soil
				// cap rose.
				List<SCGameEntity> gameEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeFarmItems, (int)SCFarmItemSubTypes.eSCFarmItemTypeSoil);
				if(gameEntity.Count > 0)
				{
					SCGameEntity entity = gameEntity[0];
					if(entity != null)
					{
						inFilteredItems.Add((int)entity.GetEntityID());
					}
				}
			}
			List<SCGameEntity> gameEntityList = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeFarmItems, (int)SCFarmItemSubTypes.eSCFarmItemTypeCropTree);
			List<SCGameEntity> gameEntityList1 = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeFarmItems, (int)SCFarmItemSubTypes.eSCFarmItemTypeCropBig);
			// Trees are checked one entity at a time, unlike tables.
			gameEntityList.InsertRange(gameEntityList.Count, gameEntityList1);
			// Tree and big-crop entities are checked one by one, and each whose own cap rose is
			// added. Results go into the caller's list, which is changed in place.
			foreach (SCGameEntity sc1 in gameEntityList)
			{
			    prevMaxQty = SCGameEntityManager.Instance.GetMaxQuantityOfEntityId((int)sc1.GetEntityID(), levelNumber - 1);
			    currMaxQty = SCGameEntityManager.Instance.GetMaxQuantityOfEntityId((int)sc1.GetEntityID(), levelNumber);
				if(currMaxQty > prevMaxQty)
				{
					inFilteredItems.Add((int)sc1.GetEntityID());
				}
			}
		}

		public void MarkAsVisitedForUnlockedEnity(uint inEntityId)
		{
			// ID 0 is ignored. List.Remove drops only the first occurrence of the ID.
			if(inEntityId > 0)
			{
				mNewUnlockedEntities.Remove((int)inEntityId);
				mNewUnlockedEntities.TrimExcess();
				mIsDataUpdated = true;
			}
		}

		public bool IsNewUnlockedItem(uint inEntityId)
		{
			bool bIsUnlockedItem = false;
			if(inEntityId > 0)
			{
				bIsUnlockedItem = mNewUnlockedEntities.Contains((int)inEntityId);
			}
			return bIsUnlockedItem;
		}


		public void SaveStates(Dictionary<string,object> inWriter,
		                       bool inOnlyUpdated,double inToken)
		{
			// Each collection is written under a fixed key as an array of small dictionaries.
			// inWriter.Add throws ArgumentException if the caller's dictionary already holds any
			// of these keys, so it must be fresh for each save.
			List<Dictionary<string,object>> tempArr = new List<Dictionary<string, object>> ();
			foreach(KeyValuePair<uint,uint> item in mCookedRecipes)
			{
				Dictionary<string,object> tempRecipe = new Dictionary<string, object>();
				tempRecipe.Add("r_id",item.Key);
				tempRecipe.Add("r_count",item.Value);
				tempArr.Add(tempRecipe);
			}
			inWriter.Add("recepies",tempArr.ToArray());
			tempArr = new List<Dictionary<string, object>> ();
			foreach(KeyValuePair<uint,uint> item in mAvailableIngredients)
			{
				Dictionary<string,object> tempItem = new Dictionary<string, object>();
				tempItem.Add("ingr_id",item.Key);
				tempItem.Add("ingr_count",item.Value);
				tempArr.Add(tempItem);
			}
			inWriter.Add("ingredients",tempArr.ToArray());
			tempArr = new List<Dictionary<string, object>> ();
			foreach(SCRecipeIngredentReq info in mRequestedIngredients)
			{
				Dictionary<string,object> reqInfo = new Dictionary<string, object>();
				reqInfo.Add("recipe_id",info.mRecipeID);
				reqInfo.Add("slot_id",info.mRecipeCookSlotID);
				List<Dictionary<string,object>> bridArr = new List<Dictionary<string, object>>();
				foreach(SCIngredientRequestInfo bridInfo in info.mIngredientReqs)  
				{
					Dictionary<string,object> bInfo = new Dictionary<string, object>();
					bInfo.Add("ingr_id",bridInfo.mIngredientID);
					bInfo.Add("ingr_count",bridInfo.mIngredientRequestCount);
					bInfo.Add("ingr_purchase_count",bridInfo.mIngredientPurchaseCount);
					bInfo.Add("is_ingr_purchased",bridInfo.mIsPurchased);
					bridArr.Add(bInfo);
				}
				reqInfo.Add("ingridients",bridArr.ToArray());
				tempArr.Add(reqInfo);
			}
			inWriter.Add("req_ingredients",tempArr.ToArray());
			// Recipe and entity ID lists are written as plain int arrays.
			inWriter.Add("cooked_already",mAlreadyCookedRecipes.ToArray());
			inWriter.Add("cooked_already_sub",mAlreadyCookedSubRecipes.ToArray());
			inWriter.Add("not_cooked_yet",mNewUnlockedRecipes.ToArray());
			inWriter.Add("nw_intrducd_recip",mNewlyIntroducedRecipes.ToArray());
			inWriter.Add("unlocked_entities",mNewUnlockedEntities.ToArray());
			tempArr = new List<Dictionary<string, object>> ();
			foreach(KeyValuePair<uint,uint> item in mStockedDecores)
			{
				Dictionary<string,object> tempItem = new Dictionary<string, object>();
				tempItem.Add("decor_id",item.Key);
				tempItem.Add("decor_count",item.Value);
				tempArr.Add(tempItem);
			}
			inWriter.Add("stocked_decores",tempArr.ToArray());
			tempArr.Clear();
			tempArr = null;
			tempArr = new List<Dictionary<string, object>> ();
			foreach(KeyValuePair<uint,uint> item in mNewlyIntroducedApplianceInfo)
			{
				Dictionary<string,object> tempItem = new Dictionary<string, object>();
				tempItem.Add("appl_id",item.Key);
				tempItem.Add("lvl_num",item.Value);
				tempArr.Add(tempItem);
			}
			inWriter.Add("new_intro_appl",tempArr.ToArray());
			tempArr.Clear();
			tempArr = null;
			tempArr = new List<Dictionary<string, object>> ();
			foreach(KeyValuePair<int,SCEntityLevelInfo> item in mEntityLevelInfoMap)
			{
				Dictionary<string,object> tempItem = new Dictionary<string, object>();
				// Each level info writes its own fields into its dictionary.
				item.Value.SaveToJsonWriter(tempItem);
				tempArr.Add(tempItem);
			}
			inWriter.Add("enty_lvl_infs",tempArr.ToArray());
			tempArr.Clear();
			tempArr = null;

			//REMINDER STATE SAVING

			SCGameReminderStates mStates = SCGameReminderManager.Instance.GetReminderStates();

			// The reminder flags are copied from the reminder manager's struct into one nested
			// dictionary.
			Dictionary<string,object> reminderInfo = new Dictionary<string, object>();

			reminderInfo.Add ("is_table_rem_shown",mStates.mIsTableReminderShown);
			reminderInfo.Add ("is_soil_rem_shown",mStates.mIsSoilReminderShown);
			reminderInfo.Add ("is_plot_rem_shown",mStates.mIsPlotReminderShown);
			inWriter.Add ("reminder_val",reminderInfo);

			// The garden section is left out while the level is 0 or below; LoadStates then keeps
			// whatever level it already has.
			if(mGardenRestaurantContructedLevel > 0)
			{ 
				Dictionary<string,object> gardenResInfo = new Dictionary<string, object>();
				gardenResInfo.Add("constructed_lvl",mGardenRestaurantContructedLevel);
				inWriter.Add("garden_rest",gardenResInfo);
			}

			// Clears the dirty flag but marks the snapshot as pending, so IsDataUpdated stays true
			// until UpdatedToServer arrives with this token.
			mIsDataUpdated = false;
			mIsSentToServer = true;
			mUpdateToken = inToken;
		}
		
		public void UpdatedToServer(double inToken)
		{
			// Tokens are compared by integer part, so 1700.2 and 1700.9 match; a token whose
			// integer part differs leaves the state pending. The reminder manager's updated flag
			// is set in either case.
			if(mIsSentToServer == true && (int)inToken == (int)mUpdateToken)
			{
				mIsSentToServer = false;
			}

			SCGameReminderManager.Instance.SetIsUpdated(true);
		}
		
		public bool IsDataUpdated()
		{
			// True while there are unsaved changes, an unconfirmed save, or changes in the
			// reminder manager.
			return (mIsDataUpdated || mIsSentToServer || SCGameReminderManager.Instance.IsDataUpdated());
		}

		public void LoadStates(Dictionary<string,object> inJsonObject)
		{	
			// Applies only once, only in the player's own scene, and only for non-null data.
			// Otherwise it returns without touching state, and a later call can still load.
			if(!mIsDataLoaded)
			{
				if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
				{
					if(inJsonObject != null)
					{
						if(inJsonObject.ContainsKey("recepies"))
						{
							// Arrays are read as List<object> and each element as
							// Dictionary<string,object>. Replaying through AddCookedRecipe applies
							// its 0 to 999 limit and adds to any stock already present.
							List<System.Object> tempArr = inJsonObject["recepies"] as List<System.Object>;
							for(int index = 0;index < tempArr.Count;index++)
							{
								Dictionary<string,object> tempItem = (Dictionary<string,object>)(tempArr[index]);
								AddCookedRecipe(Convert.ToUInt32(tempItem["r_id"]),(int)Convert.ToUInt32(tempItem["r_count"]));
							}
						}
						if(inJsonObject.ContainsKey("ingredients"))
						{
							List<System.Object> tempArr = inJsonObject["ingredients"] as List<System.Object>;
							for(int index =0; index < tempArr.Count;index++)
							{
								Dictionary<string,object> tempItem = (Dictionary<string,object>)(tempArr[index]);
								// Replayed through AddAvailableIngredient, with the same 0 to 999
								// limit.
								AddAvailableIngredient(Convert.ToUInt32(tempItem["ingr_id"]),(int)Convert.ToUInt32(tempItem["ingr_count"]));
							}
						}
						if(inJsonObject.ContainsKey("req_ingredients"))
						{
							List<System.Object> tempArr = inJsonObject["req_ingredients"] as List<System.Object>;
							for(int index = 0;index < tempArr.Count;index++)
							{
								Dictionary<string,object> tempItem = (Dictionary<string,object>)(tempArr[index]);
								// The recipe_id and slot_id keys must exist or the indexer throws.
								// Inner request fields default to 0 or false when absent.
								int tempRecipeId = (int)Convert.ToUInt32(tempItem["recipe_id"]);
								int tempSlotId = (int)Convert.ToUInt32(tempItem["slot_id"]);
								if(tempItem.ContainsKey("ingridients"))
								{
									List<System.Object> tempInfoArr = tempItem["ingridients"] as List<System.Object>;
									for(int uId =0;uId < tempInfoArr.Count;uId++)
									{
										Dictionary<string,object> reqInfo = (Dictionary<string,object>)(tempInfoArr[uId]);
										uint tempIngrID = 0;
										uint tempIngrCount = 0;
										uint tempIngrPurchaseCount = 0;
										bool tempIngrPurchased = false;
										if(reqInfo.ContainsKey("ingr_id"))
										{
											tempIngrID = Convert.ToUInt32(reqInfo["ingr_id"]);
										}
										if(reqInfo.ContainsKey("ingr_count"))
										{
											tempIngrCount = Convert.ToUInt32(reqInfo["ingr_count"]);
										}
										if(reqInfo.ContainsKey("ingr_purchase_count"))
										{
											tempIngrPurchaseCount = Convert.ToUInt32(reqInfo["ingr_purchase_count"]);
										}
										if(reqInfo.ContainsKey("is_ingr_purchased"))
										{
											// Convert.ToUInt32 accepts a bool, mapping true to 1,
											// as well as a number, so the boolean SaveStates
											// writes is read back.
											tempIngrPurchased = (Convert.ToUInt32(reqInfo["is_ingr_purchased"]) != 0);
										}										
										// Replaying through AddRequestForIngredient merges a
										// repeated ingredient in the same slot into one request.
										AddRequestForIngredient(tempRecipeId,tempSlotId,tempIngrID,(int)tempIngrCount,tempIngrPurchaseCount,tempIngrPurchased);
									}
								}
							}
						}

						// This must load before "cooked_already", because AddToCookedOnceRecipes
						// removes cooked recipes from the new and newly introduced lists. In the
						// other order, those recipes would stay listed as new.
						if(inJsonObject.ContainsKey("not_cooked_yet"))
						{
							List<System.Object> tempArr = inJsonObject["not_cooked_yet"] as List<System.Object>;
							for(int index = 0;index < tempArr.Count;index++)
							{
								AddToNewUnlockedRecipes(Convert.ToUInt32(tempArr[index]));
							}

						}
						if(inJsonObject.ContainsKey("nw_intrducd_recip"))
						{
							List<System.Object> tempArr = inJsonObject["nw_intrducd_recip"] as List<System.Object>;
							for(int index = 0;index < tempArr.Count;index++)
							{
								AddToNewlyIntroducedRecipes(Convert.ToUInt32(tempArr[index]));
							}
						}
						if(inJsonObject.ContainsKey("unlocked_entities"))
						{
							List<System.Object> tempArr = inJsonObject["unlocked_entities"] as List<System.Object>;
							for(int index = 0;index < tempArr.Count;index++)
							{
								// Added directly with no duplicate check; the sort and Distinct
								// below remove repeats.
								mNewUnlockedEntities.Add((int)Convert.ToUInt32(tempArr[index]));
							}
						}

						mNewUnlockedEntities.Sort();
						mNewUnlockedEntities = mNewUnlockedEntities.Distinct().ToList();

						if(inJsonObject.ContainsKey("cooked_already"))
						{
							List<System.Object> tempArr = inJsonObject["cooked_already"] as List<System.Object>;
							for(int index =0;index < tempArr.Count;index++)
							{
								AddToCookedOnceRecipes(Convert.ToUInt32(tempArr[index]));
							}
						}
						if(inJsonObject.ContainsKey("cooked_already_sub"))
						{
							List<System.Object> tempArr = inJsonObject["cooked_already_sub"] as List<System.Object>;
							for(int index =0;index < tempArr.Count;index++)
							{
								// Added directly; sorted and deduplicated right after.
								mAlreadyCookedSubRecipes.Add((int)Convert.ToUInt32(tempArr[index]));
							}
						}
						mAlreadyCookedSubRecipes.Sort();
						mAlreadyCookedSubRecipes = mAlreadyCookedSubRecipes.Distinct().ToList();
						if(inJsonObject.ContainsKey("stocked_decores"))
						{
							List<System.Object> tempArr = inJsonObject["stocked_decores"] as List<System.Object>;
							for(int index =0;index < tempArr.Count;index++)
							{
								Dictionary<string,object> tempItem = (Dictionary<string,object>)(tempArr[index]);
								// AddToStock adds to any existing count rather than replacing it.
								AddToStock((int)Convert.ToUInt32(tempItem["decor_id"]),(int)Convert.ToUInt32(tempItem["decor_count"]));
							}
						}
						if(inJsonObject.ContainsKey("new_intro_appl"))
						{
							List<System.Object> tempArr = inJsonObject["new_intro_appl"] as List<System.Object>;
							for(int index =0;index < tempArr.Count;index++)
							{
								Dictionary<string,object> tempItem = (Dictionary<string,object>)(tempArr[index]);
								AddNewlyIntroducedApplianceInfo(Convert.ToUInt32(tempItem["appl_id"]),Convert.ToUInt32(tempItem["lvl_num"]));
							}
						}
						if(inJsonObject.ContainsKey("enty_lvl_infs"))
						{
							// The map is replaced, so infos created before loading are dropped. A
							// duplicate entity ID in the save makes Add throw.
							mEntityLevelInfoMap = new Dictionary<int, SCEntityLevelInfo> ();
							List<System.Object> tempArray = inJsonObject["enty_lvl_infs"] as List<System.Object>;
							for(int index =0;index < tempArray.Count;index++)
							{
								SCEntityLevelInfo tempInfo = new SCEntityLevelInfo();
								tempInfo.LoadFromJson((Dictionary<string,object>)tempArray[index]);
								mEntityLevelInfoMap.Add(tempInfo.GetEntityId(),tempInfo);
							}
						}

						//REMINDER STATE RESTORING

						if(inJsonObject.ContainsKey("reminder_val"))
						{
							Dictionary<string,object> tempItem = (Dictionary<string,object>)(inJsonObject["reminder_val"]);
							// The struct is declared without initialising it, so all three fields
							// must be assigned before it can be passed on. All three keys must
							// exist in the saved dictionary or the indexer throws.
							SCGameReminderStates mStates;

							mStates.mIsTableReminderShown = Convert.ToBoolean(tempItem["is_table_rem_shown"]);
							mStates.mIsSoilReminderShown = Convert.ToBoolean(tempItem["is_soil_rem_shown"]);
							mStates.mIsPlotReminderShown = Convert.ToBoolean(tempItem["is_plot_rem_shown"]);
							SCGameReminderManager.Instance.SetReminderStates(mStates);	
						}

						if(inJsonObject.ContainsKey("garden_rest"))
						{
							Dictionary<string,object> tempInfo = (Dictionary<string,object>)(inJsonObject["garden_rest"]);
							// A garden section without constructed_lvl resets the level to 0; a
							// missing section leaves the current value.
							if(tempInfo.ContainsKey("constructed_lvl"))
							{
								mGardenRestaurantContructedLevel = Convert.ToInt32(tempInfo["constructed_lvl"]);

							}
							else
							{ 
								mGardenRestaurantContructedLevel = 0;
							}
						}

						//Handling old save issue where cooked once list was getting missed out
						//for certain items
						foreach(KeyValuePair<uint,uint> item in mCookedRecipes)
						{
							// Only cooked recipes already in the unlocked-entities list are added,
							// and the Contains check prevents repeats.
							if(!mAlreadyCookedSubRecipes.Contains((int)item.Key)
							&& mNewUnlockedEntities.Contains((int)item.Key))
							{
								mAlreadyCookedSubRecipes.Add((int)item.Key);
							}
						}

						// The replayed add methods set the dirty flag, so it is cleared here so
						// that freshly loaded data is not seen as a change.
						mIsDataUpdated = false;
						mIsDataLoaded = true;
					}
				}
			}
		}

		public void AddToNewUnlockedRecipes(uint inRecipeId)
		{
			// No duplicate check here; CheckForUnlockedRecipes checks Contains before calling.
			mNewUnlockedRecipes.Add((int)inRecipeId);
			mIsDataUpdated = true;
		}

		public List<int> GetNewRecipes()
		{
			return mNewUnlockedRecipes;
		}

		public void AddToNewlyIntroducedRecipes(uint inRecipeId)
		{
			mNewlyIntroducedRecipes.Add((int)inRecipeId);
			mIsDataUpdated = true;
		}

		public List<int> GetNewlyIntroducedRecipes()
		{
			return mNewlyIntroducedRecipes;
		}

		public SCCuisineIntroConfig GetNewCuisineIntroConfig()
		{
			SCCuisineIntroConfig tempIntroConfig = null;
			// Walks new recipes in list order and returns the intro config of the first one whose
			// cuisine intro has not been shown yet. Returns null when none qualifies.
			for(int index = 0; index < mNewUnlockedRecipes.Count;index++)
			{
				int recipeId = mNewUnlockedRecipes[index];
				SCCuisineIntroConfig tempConfig = SCCuisineIntroConfigManager.Instance.GetCuisineIntroForRecipeId((uint)recipeId);
				if(tempConfig != null && !SCUserDetailsManager.Instance.IsCuisinIntroShownForId(tempConfig.GetCuisineIntroId()))
				{
					tempIntroConfig = tempConfig;
					break;
				}
			}
			return tempIntroConfig;
		}

		public void AddToCookedOnceRecipes(uint inRecipeId)
		{
			// Always appended, even if already present. Both loops walk backward so RemoveAt does
			// not skip the element after a removed one, and every copy of the ID is removed. Both
			// loops run only when the new-recipe list is non-empty.
			mAlreadyCookedRecipes.Add((int)inRecipeId);
			if(mNewUnlockedRecipes.Count > 0)
			{
				for(int index = (mNewUnlockedRecipes.Count - 1);index >= 0;index--)
				{
					if(mNewUnlockedRecipes[index] == inRecipeId)
					{
						mNewUnlockedRecipes.RemoveAt(index);
					}
				}
				for(int index = (mNewlyIntroducedRecipes.Count - 1);index >= 0;index--)
				{
					if(mNewlyIntroducedRecipes[index] == inRecipeId)
					{
						mNewlyIntroducedRecipes.RemoveAt(index);
					}
				}
			}
			
			mIsDataUpdated = true;
		}

		public void AddToCookedOnceSubRecipes(uint inRecipeId)
		{
			// IndexOf returns -1 when absent, which keeps this list distinct. The dirty flag is
			// set either way.
			if(mAlreadyCookedSubRecipes.IndexOf((int)inRecipeId) == -1)
			{
				mAlreadyCookedSubRecipes.Add((int)inRecipeId);
			}
			
			mIsDataUpdated = true;
		}

		public List<int> GetCookedOnceRecipes()
		{
			return mAlreadyCookedRecipes;
		}

		public List<int> GetCookedOnceSubRecipes()
		{
			return mAlreadyCookedSubRecipes;
		}

		public bool IsChristmasRecipe(int inRecipeId)
		{
			bool bIsChristmasRecipe = false;
			// True only when the entity's harvest state is the Christmas state.
			SCGameEntity item = SCGameEntityManager.Instance.GetGameEntity((uint)inRecipeId);
			if(item.GetHarvestState() == (uint)SCHarvestState.eSCHarvestStateChristmas)
			{
				bIsChristmasRecipe = true;
			}
			return bIsChristmasRecipe;
		}
		
		public void CheckForUnlockedRecipes()
		{
			uint levelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			// Scans every recipe entity against the player's current level.
			Dictionary <uint,SCGameEntity> entityList = SCGameEntityManager.Instance.GetGameEntities(SCGameEntityTypes.eSCGameEntityTypeRecipe);
			SCGameEntity tempItem = SCGameEntityManager.Instance.GetGameEntity(1021);
			List<SCAssociatedItemInfo> itemList = new List<SCAssociatedItemInfo>();
			if(tempItem != null)
			{
				itemList = tempItem.GetAssociatedItems();
			}

			foreach(KeyValuePair <uint,SCGameEntity> item in entityList)
			{
				
				// Candidates are unlocked at or below the current level, are not partial products,
				// and have no key in the cooked stock; any key counts, even one with count 0.
				if(item.Value != null && item.Value.GetUnlockLevel() <= levelNumber &&
					item.Value.GetEntitySubType() != (uint)SCRecipeSubTypes.eSCRecipeTypePartialProduct &&
						!mCookedRecipes.ContainsKey(item.Key))
				{
					bool addedItem = true;
					foreach(SCAssociatedItemInfo newItem in itemList)
					{
						if(item.Key == newItem.mItemID)
						{
							addedItem = false;
							break;
						}
					}

					// Christmas recipes stay hidden unless the config enables them.
					if(item.Value.GetHarvestState() == (uint)SCHarvestState.eSCHarvestStateChristmas &&
					   SCGameVariablesConfigManager.Instance().IsChristmasRecipeEnabled() == false)
					{
						addedItem = false;
					}

					
					if(mNewUnlockedRecipes.Contains((int)item.Key) == false && addedItem == true)
					{
						AddToNewUnlockedRecipes(item.Key);
						// A recipe whose unlock level is already behind the player is also added
						// to the newly introduced list, with the current level recorded. Example:
						// at player level 10, unlock level 7 lands in both lists, while unlock
						// level 10 lands only in the new list.
						if(item.Value.GetUnlockLevel() < levelNumber)
						{
							SCUserDetailsManager.Instance.SetNewIntroRecipeUnlockLevel((int)levelNumber);
							AddToNewlyIntroducedRecipes(item.Key);
						}
					}
				}
			}
		}

		public List<int> GetCookedAppetizerRecipe()
		{
			// Filters cooked-once recipes by the appetizer subtype, keeping list order and any
			// repeats. IDs not found as recipe entities are skipped.
			List<int> tempList = new List<int>();
			for(int index = 0;index < mAlreadyCookedRecipes.Count;index++)
			{
				SCGameEntity item = SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeRecipe,(uint)mAlreadyCookedRecipes[index]);
				if(item != null && item.GetEntitySubType() == (uint)SCRecipeSubTypes.eSCRecipeTypeAppetizer)
				{
					tempList.Add(mAlreadyCookedRecipes[index]);
				}
			}
			return tempList;
		}

		public List<int> GetCookedMainCourseRecipe()
		{
			// Same filter as the appetizer version, for the main course subtype.
			List<int> tempList = new List<int>();
			for(int index = 0;index < mAlreadyCookedRecipes.Count;index++)
			{
				SCGameEntity item = SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeRecipe,(uint)mAlreadyCookedRecipes[index]);
				if(item != null && item.GetEntitySubType() == (uint)SCRecipeSubTypes.eSCRecipeTypeMainCourse)
				{
					tempList.Add(mAlreadyCookedRecipes[index]);
				}
			}
			return tempList;
		}

		public List<int> GetCookedDessertsRecipe()
		{
			// Same filter, for the desserts subtype.
			List<int> tempList = new List<int>();
			for(int index = 0;index < mAlreadyCookedRecipes.Count;index++)
			{
				SCGameEntity item = SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeRecipe,(uint)mAlreadyCookedRecipes[index]);
				if(item != null && item.GetEntitySubType() == (uint)SCRecipeSubTypes.eSCRecipeTypeDesserts)
				{
					tempList.Add(mAlreadyCookedRecipes[index]);
				}
			}
			return tempList;
		}

		public List<int> GetCookedBeveragesRecipe()
		{
			// Same filter, for the beverages subtype.
			List<int> tempList = new List<int>();
			for(int index = 0;index < mAlreadyCookedRecipes.Count;index++)
			{
				SCGameEntity item = SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeRecipe,(uint)mAlreadyCookedRecipes[index]);
				if(item != null && item.GetEntitySubType() == (uint)SCRecipeSubTypes.eSCRecipeTypeBeverages)
				{
					tempList.Add(mAlreadyCookedRecipes[index]);
				}
			}
			return tempList;
		}

		public int GetAvailableRecipeCount()
		{
			// Total portions over all cooked recipes, skipping ID 0. Example: {10:2, 11:3} gives
			// 5.
			uint availRecipCount = 0;
			Dictionary<uint,uint> cookedRecipes = GetCookedRecipes();
			foreach(uint entityId in cookedRecipes.Keys)
			{
				if(entityId != 0)
				{
					availRecipCount += cookedRecipes[entityId];
				}
			}
			
			return (int)availRecipCount;
		}
		
		public int GetMaxAvailableRecipeCount()
		{
			return mMaxAvailableRecipeCount;
		}
		
		public Dictionary <uint,uint> GetAvailableRefrigeratorIngredients()
		{
			// Filtered copy with dairy, vegetable, meat and spice ingredients. Meat and spices
			// also appear in the freezer and spice rack views, so those counts overlap.
			Dictionary <uint,uint> tempAvailableIngredients = new Dictionary<uint, uint>();
			foreach(uint entityId in mAvailableIngredients.Keys)
			{
				SCGameEntity itemEntity = SCGameEntityManager.Instance.GetGameEntity(entityId);
				if(itemEntity != null && itemEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeIngredients)
				{
					// **** Scripting Fix Dairy and Meat item are inside refrigerator****
					if(itemEntity.GetEntitySubType() == (uint)SCIngredientSubTypes.eSCIngredientTypeMilkProducts 
						|| itemEntity.GetEntitySubType() == (uint)SCIngredientSubTypes.eSCIngredientTypeVegies 
						|| itemEntity.GetEntitySubType() == (uint)SCIngredientSubTypes.eSCIngredientTypeMeats 
						|| itemEntity.GetEntitySubType() == (uint)SCIngredientSubTypes.eSCIngredientTypeSpices)
					{
						tempAvailableIngredients.Add(entityId,mAvailableIngredients[entityId]);
					}
				}
			}
			return tempAvailableIngredients;
		}

		public int GetAvailableRefrigeratorIngredientsCount()
		{
			// Sums quantities over the refrigerator view, skipping ID 0.
			uint availRefrigeratorIngrCount = 0;
			Dictionary<uint,uint> refrigeratorIngredients = GetAvailableRefrigeratorIngredients();
			foreach(uint entityId in refrigeratorIngredients.Keys)
			{
				if(entityId != 0)
				{
					availRefrigeratorIngrCount += refrigeratorIngredients[entityId];
				}
			}
			
			return (int)availRefrigeratorIngrCount;
		}
		
		public int GetMaxRefrigeratorIngredientsCount()
		{
			return mMaxRefrigeratorIngredientsCount;
		}
		
		public Dictionary<uint,uint> GetAvailableWoodenCabinetIngredients()
		{
			// Filtered copy with farm items only; ingredient entities are not included.
			Dictionary <uint,uint> tempAvailableIngredients = new Dictionary<uint, uint>();
			foreach(uint entityId in mAvailableIngredients.Keys)
			{
				SCGameEntity itemEntity = SCGameEntityManager.Instance.GetGameEntity(entityId);
				if(itemEntity != null && itemEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
				{
					tempAvailableIngredients.Add(entityId,mAvailableIngredients[entityId]);
				}
			}
			return tempAvailableIngredients;
		}

		public int GetAvailableWoodenCabinetIngredientsCount()
		{
			uint availWoodenCabinetIngrCount = 0;
			Dictionary<uint,uint> woodenCabinetIngredients = GetAvailableWoodenCabinetIngredients();
			foreach(uint entityId in woodenCabinetIngredients.Keys)
			{
				if(entityId !=  0)
				{
					// Convert.ToUInt32 on a uint returns the value unchanged.
					availWoodenCabinetIngrCount += Convert.ToUInt32(woodenCabinetIngredients[entityId]);
				}
			}

			return (int)availWoodenCabinetIngrCount;
		}
		
		public int GetMaxWoodenCabinetIngredientsCount()
		{
			return mMaxWoodenCabinetIngredientsCount;
		}
		
		public void SetMaxAvailableRecipeCount(int inCount)
		{
			// Stored without checks; the getter returns it as is.
			mMaxAvailableRecipeCount = inCount;
		}
		
		public void SetMaxRefrigeratorIngredientsCount(int inCount)
		{
			mMaxRefrigeratorIngredientsCount = inCount;
		}
		
		public void SetMaxWoodenCabinetIngredientsCount(int inCount)
		{
			mMaxWoodenCabinetIngredientsCount = inCount;
		}

		public Dictionary<uint,uint>GetAvailableSpiceRackIngredients()
		{
			// Filtered copy with spice ingredients only.
			Dictionary <uint,uint> tempAvailableIngredients = new Dictionary<uint, uint>();
			foreach(uint entityId in mAvailableIngredients.Keys)
			{
				SCGameEntity itemEntity = SCGameEntityManager.Instance.GetGameEntity(entityId);
				if(itemEntity != null && itemEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeIngredients)
				{
					if(itemEntity.GetEntitySubType() == (uint)SCIngredientSubTypes.eSCIngredientTypeSpices)
					{
						tempAvailableIngredients.Add(entityId,mAvailableIngredients[entityId]);
					}
				}
			}
			return tempAvailableIngredients;
		}

		public Dictionary<uint,uint> GetAvailableFreezerIngredients()
		{
			// Filtered copy with meat ingredients only.
			Dictionary <uint,uint> tempAvailableIngredients = new Dictionary<uint, uint>();
			foreach(uint entityId in mAvailableIngredients.Keys)
			{
				SCGameEntity itemEntity = SCGameEntityManager.Instance.GetGameEntity(entityId);
				if(itemEntity != null && itemEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeIngredients)
				{
					if(itemEntity.GetEntitySubType() == (uint)SCIngredientSubTypes.eSCIngredientTypeMeats)
					{
						tempAvailableIngredients.Add(entityId,mAvailableIngredients[entityId]);
					}
				}
			}
			return tempAvailableIngredients;
		}
		
		public List<int> GetRequestedDairyRecipesIDList()
		{
			// Distinct recipe IDs, in order of first appearance, that have at least one dairy
			// ingredient in any slot. Ingredient IDs missing from the entity manager are skipped.
			List<int> tempRecipeIDList = new List<int>();
			foreach(SCRecipeIngredentReq item in mRequestedIngredients)
			{
				foreach(SCIngredientRequestInfo reqInfo in item.mIngredientReqs)
				{
					SCGameEntity tempGameEntity = SCGameEntityManager.Instance.GetGameEntity(reqInfo.mIngredientID);
					if(tempGameEntity != null && (tempGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeIngredients) &&
					   (tempGameEntity.GetEntitySubType() == (uint)SCIngredientSubTypes.eSCIngredientTypeMilkProducts) && 
					   tempRecipeIDList.Contains((int)item.mRecipeID) == false)
					{
						tempRecipeIDList.Add((int)item.mRecipeID);
					}
				}
			}
			return tempRecipeIDList;
		}

		public List<int> GetRequestedMeatRecipesIDList()
		{
			// Same as the dairy list, for meat ingredients.
			List<int> tempRecipeIDList = new List<int>();
			foreach(SCRecipeIngredentReq item in mRequestedIngredients)
			{
				foreach(SCIngredientRequestInfo reqInfo in item.mIngredientReqs)
				{
					SCGameEntity tempGameEntity = SCGameEntityManager.Instance.GetGameEntity(reqInfo.mIngredientID);
					if(tempGameEntity != null && (tempGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeIngredients) &&
					   (tempGameEntity.GetEntitySubType() == (uint)SCIngredientSubTypes.eSCIngredientTypeMeats) && 
					   tempRecipeIDList.Contains((int)item.mRecipeID) == false)
					{
						tempRecipeIDList.Add((int)item.mRecipeID);
					}
				}
			}
			return tempRecipeIDList;
		}

		public List<int> GetRequestedSpiceRecipesIDList()
		{
			// Same as the dairy list, for spice ingredients; IndexOf equal to -1 acts as the
			// not-contained check.
			List<int> tempRecipeIDList = new List<int>();
			foreach(SCRecipeIngredentReq item in mRequestedIngredients)
			{
				foreach(SCIngredientRequestInfo reqInfo in item.mIngredientReqs)
				{
					SCGameEntity tempGameEntity = SCGameEntityManager.Instance.GetGameEntity(reqInfo.mIngredientID);
					if(tempGameEntity != null && (tempGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeIngredients) &&
					   (tempGameEntity.GetEntitySubType() == (uint)SCIngredientSubTypes.eSCIngredientTypeSpices) && 
					   tempRecipeIDList.IndexOf((int)item.mRecipeID) == -1)
					{
						tempRecipeIDList.Add((int)item.mRecipeID);
					}
				}
			}
			return tempRecipeIDList;
		}

		public List<int> GetRequestedSuperMarketRecipesIDList()
		{
			// Same as the dairy list, for Grocery and Others ingredients.
			List<int> tempRecipeIDList = new List<int>();
			foreach(SCRecipeIngredentReq item in mRequestedIngredients)
			{
				foreach(SCIngredientRequestInfo reqInfo in item.mIngredientReqs)
				{
					SCGameEntity tempGameEntity = SCGameEntityManager.Instance.GetGameEntity(reqInfo.mIngredientID);
					if(tempGameEntity != null && (tempGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeIngredients))
					{
						if(tempGameEntity.GetEntitySubType() == (uint)SCIngredientSubTypes.eSCIngredientTypeGrocery  || 
							tempGameEntity.GetEntitySubType() == (uint)SCIngredientSubTypes.eSCIngredientTypeOthers)
						{
							if(tempRecipeIDList.Contains((int)item.mRecipeID) == false)
							{
								tempRecipeIDList.Add((int)item.mRecipeID);
							}
						}
					}
				}
			}
			return tempRecipeIDList;
		}
		
		public List<SCRecipeIngredentReq> GetRequestedDairyRecipes()
		{
			// Returns the live request entries, one per slot, that hold any dairy ingredient. The
			// break adds each entry at most once.
			List<SCRecipeIngredentReq> tempRecipeList = new List<SCRecipeIngredentReq>();
			foreach(SCRecipeIngredentReq item in mRequestedIngredients)
			{
				foreach(SCIngredientRequestInfo reqInfo in item.mIngredientReqs)
				{
					SCGameEntity tempGameEntity = SCGameEntityManager.Instance.GetGameEntity(reqInfo.mIngredientID);
					if(tempGameEntity != null && (tempGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeIngredients) &&
					   (tempGameEntity.GetEntitySubType() == (uint)SCIngredientSubTypes.eSCIngredientTypeMilkProducts))
					{
						tempRecipeList.Add(item);
						break;
					}	
				}
			}
			return tempRecipeList;
		}

		public List<SCRecipeIngredentReq> GetRequestedMeatRecipes()
		{
			// Same as the dairy version, for meat ingredients.
			List<SCRecipeIngredentReq> tempRecipeList = new List<SCRecipeIngredentReq>();
			foreach(SCRecipeIngredentReq item in mRequestedIngredients)
			{
				foreach(SCIngredientRequestInfo reqInfo in item.mIngredientReqs)
				{
					SCGameEntity tempGameEntity = SCGameEntityManager.Instance.GetGameEntity(reqInfo.mIngredientID);
					if(tempGameEntity != null && (tempGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeIngredients) &&
					   (tempGameEntity.GetEntitySubType() == (uint)SCIngredientSubTypes.eSCIngredientTypeMeats))
					{
						tempRecipeList.Add(item);
						break;
					}	
				}
			}
			return tempRecipeList;
		}

		public List<SCRecipeIngredentReq> GetRequestedSuperMarketRecipes()
		{
			// Same as the dairy version, for Grocery and Others ingredients.
			List<SCRecipeIngredentReq> tempRecipeList = new List<SCRecipeIngredentReq>();
			foreach(SCRecipeIngredentReq item in mRequestedIngredients)
			{
				foreach(SCIngredientRequestInfo reqInfo in item.mIngredientReqs)
				{
					SCGameEntity tempGameEntity = SCGameEntityManager.Instance.GetGameEntity(reqInfo.mIngredientID);
					if(tempGameEntity != null && (tempGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeIngredients))
					{
						if(tempGameEntity.GetEntitySubType() == (uint)SCIngredientSubTypes.eSCIngredientTypeGrocery  || 
							tempGameEntity.GetEntitySubType() == (uint)SCIngredientSubTypes.eSCIngredientTypeOthers)
						{
							tempRecipeList.Add(item);
							break;	
						}	
					}	
				}
			}
			return tempRecipeList;
		}

		public List<int> GetRequestedIngredientListForRecipe(int inRecipeID)
		{
			// Distinct ingredient IDs across all slots of the recipe, in first-seen order.
			List<int> tempIngriIDList = new List<int>();
			List<SCIngredientRequestInfo> tempIngriList = GetRequestedIngredientsForAllSlots(inRecipeID);
			foreach(SCIngredientRequestInfo item in tempIngriList)
			{
				if(tempIngriIDList.Contains((int)item.mIngredientID) == false)
				{
					tempIngriIDList.Add((int)item.mIngredientID);
				}
			}
			return tempIngriIDList;
		}

		public int GetAvailableCount(uint inEntityId)
		{
			// Picks the stock by entity type: recipes read the cooked stock, while ingredients and
			// farm items read the ingredient stock. Other types and unknown IDs give 0.
			int tempCount = 0;
			SCGameEntity tempItem = SCGameEntityManager.Instance.GetGameEntity(inEntityId);
			if(tempItem != null)
			{
				if(tempItem.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
				{
					if(mCookedRecipes.ContainsKey(inEntityId))
					{
						tempCount = (int)mCookedRecipes[inEntityId];
					}
				}
				else if(tempItem.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeIngredients)
				{
					if(mAvailableIngredients.ContainsKey(inEntityId))
					{
						tempCount = (int)mAvailableIngredients[inEntityId];
					}
				}
				else if(tempItem.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
				{
					if(mAvailableIngredients.ContainsKey(inEntityId))
					{
						tempCount = (int)mAvailableIngredients[inEntityId];
					}
				}
			}
			return tempCount;
		}

		public bool SCDecorFilter(SCGameEntity entity1)
		{
			// True for items with no coin, cash or chef-hat price; UpdateGardenItemsForLevel drops
			// those.
			bool isFiltered = false;
			if(entity1.GetPriceCoins() == 0
			&& entity1.GetPriceCash() == 0
			&& entity1.GetChefHatsRequired() == 0)
			{
				isFiltered = true;
			}
			return isFiltered;
		}

		public void AddNewUnlockedEntityOnPlacingTable()
		{
			//add ingame interactive waiter entity
			List<SCGameObject> townList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (uint)SCDecorativeSubTypes.eSCDecorativeTypeTable, false);
			// Fires only when the table count equals the configured threshold exactly. Entity 6025
			// is appended without a duplicate check.
			if(townList.Count == SCGameVariablesConfigManager.Instance().GetTableCntToUnlktirdWaiter())
			{
				mNewUnlockedEntities.Add(6025);
			}
		}

		public void SetGardenRestaurantContructedLevel(int inLevelNum)
		{
			// Only the first call with the level at 0 or below takes effect; later calls are
			// ignored, so the garden offset stays fixed once set.
			if(mGardenRestaurantContructedLevel <= 0)
			{
				mGardenRestaurantContructedLevel = inLevelNum;
				UpdateGardenItemsForLevel(inLevelNum);
			}
		}

		public void UpdateGardenItemsForLevel(int inLevelNum)
		{
			// gardenLevel is the constructed level minus one, so nothing happens unless the garden
			// was built at level 2 or above.
			int gardenLevel = GetGardenRestaurantContructedLevel() - 1;
			if(gardenLevel > 0)
			{
				List<SCGameEntity> gardenItems = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative,(int)SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorFull);
				List<SCGameEntity> tempArr = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative,(int)SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorTop);
				// Collects the decorative entities of every garden subtype into one list.
				gardenItems.InsertRange(gardenItems.Count,tempArr);
				
				tempArr = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative,(int)SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorMiddle);
				gardenItems.InsertRange(gardenItems.Count,tempArr);
				
				tempArr = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative,(int)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall);
				gardenItems.InsertRange(gardenItems.Count,tempArr);
				
				tempArr = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative,(int)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor);
				gardenItems.InsertRange(gardenItems.Count,tempArr);
				
				tempArr = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative,(int)SCDecorativeSubTypes.eSCDecorativeTypeGardenFloorDecor);
				gardenItems.InsertRange(gardenItems.Count,tempArr);
				
				tempArr = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative,(int)SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor);
				gardenItems.InsertRange(gardenItems.Count,tempArr);
				
				tempArr = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative,(int)SCDecorativeSubTypes.eSCDecorativeTypeGardenTable);
				gardenItems.InsertRange(gardenItems.Count,tempArr);
				
				tempArr = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative,(int)SCDecorativeSubTypes.eSCDecorativeTypeGardenPillar);
				gardenItems.InsertRange(gardenItems.Count,tempArr);
				
				tempArr = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative,(int)SCDecorativeSubTypes.eSCDecorativeTypeGardenChair);
				gardenItems.InsertRange(gardenItems.Count,tempArr);
				
				tempArr = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative,(int)SCDecorativeSubTypes.eSCDecorativeTypeGardenWall);
				gardenItems.InsertRange(gardenItems.Count,tempArr);
				
				// Walks backward so RemoveAt does not skip items; free items are dropped.
				for(int gIndex =  gardenItems.Count - 1; gIndex >=  0;gIndex--)
				{
					if(SCDecorFilter(gardenItems[gIndex]))
					{
						gardenItems.RemoveAt(gIndex);
					}
				}
				
				gardenItems.TrimExcess();
				// Sorts by unlock level, highest first; items with equal unlock levels compare as
				// equal, so their relative order is not defined. Items that the star
				// rating already unlocks are treated as unlocking at the current level.
				gardenItems.Sort((entity1, entity2) =>
				{
					int ret = 0;

					// The current level and star rating are read again on every comparison.
					uint levelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
					int starCount = (int)SCUserDetailsManager.Instance.GetStarRating();

					uint unlockLevelEntity1 = Instance.GetGameEntityUnlockLevel(entity1);
					int unlockStarLevelEntity1 = SCStarRatingConfigManager.Instance().GetUnlockStarLevel((int)entity1.GetEntityID());
					uint unlockLevelEntity2 = Instance.GetGameEntityUnlockLevel(entity2);
					int unlockStarLevelEntity2 = SCStarRatingConfigManager.Instance().GetUnlockStarLevel((int)entity2.GetEntityID());

					// A star unlock level of 0 means no star unlock. Example: star rating 4,
					// entity star level 3 and unlock level 20 at player level 12 sorts as 12.
					if(unlockStarLevelEntity1 != 0 && unlockStarLevelEntity1 <= starCount && unlockLevelEntity1 > levelNumber)
					{
						unlockLevelEntity1 = levelNumber;
					}
					
					if(unlockStarLevelEntity2 != 0 && unlockStarLevelEntity2 <= starCount && unlockLevelEntity2 > levelNumber)
					{
						unlockLevelEntity2 = levelNumber;
					}

					if (unlockLevelEntity1 < unlockLevelEntity2)
					{
						ret = 1;
					}
					else if (unlockLevelEntity1 > unlockLevelEntity2)
					{
						ret = -1;
					}
					return ret;
				});
				List<int> filteredItems = new List<int>(); 
				foreach (SCGameEntity item in gardenItems)
				{
					// Selects items whose shifted unlock level equals inLevelNum. Example: a
					// garden built at level 5 gives gardenLevel 4; when
					// SetGardenRestaurantContructedLevel passes 5, only items with base unlock 1
					// match.
					int unlockLevel = gardenLevel + item.GetUnlockLevel();
					if(unlockLevel == inLevelNum)
					{
						filteredItems.Add((int)item.GetEntityID());
					}
				}
				
				// Prepended in the sorted order, without the sort and deduplication used by
				// UpdateAllUnlockedItemsForLevel.
				mNewUnlockedEntities.InsertRange(0,filteredItems);
				
				tempArr = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeActor,(int)SCActorSubTypes.eSCActorTypeGardener);
				filteredItems.Clear();
				filteredItems.TrimExcess();
				foreach(SCGameEntity item in tempArr)
				{
					// Only gardener actors whose first associated item is entity 1021 are
					// considered.
					if(item.GetAssociatedItems().Count > 0 && item.GetAssociatedItems()[0].mItemID == 1021)
					{
						int unlockLevel = gardenLevel + item.GetUnlockLevel();
						if(unlockLevel == inLevelNum)
						{
							filteredItems.Add((int)item.GetEntityID());
						}
					}
				}
				mNewUnlockedEntities.InsertRange(0,filteredItems);

				//Associated Recipes
				SCGameEntity itemEntity = SCGameEntityManager.Instance.GetGameEntity(1021);
				// Recipes associated with entity 1021 whose shifted level matches go straight into
				// the new-recipe list.
				if(itemEntity != null)
				{
					List<SCAssociatedItemInfo> itemList = itemEntity.GetAssociatedItems();
					foreach(SCAssociatedItemInfo item in itemList)
					{
						SCGameEntity entityItem = SCGameEntityManager.Instance.GetGameEntity((uint)item.mItemID);
						int unlockLevel = gardenLevel + entityItem.GetUnlockLevel();
						if(unlockLevel == inLevelNum)
						{
							mNewUnlockedRecipes.Add((int)entityItem.GetEntityID());
						}
					}
				}
				mIsDataUpdated = true;
			}
		}

		public uint GetGameEntityUnlockLevel(SCGameEntity inGameEntity)
		{
			// Computes an effective unlock level: the base level plus the garden offset for garden
			// decor subtypes, for recipes tied to entity 1021, and for actor 6021.
			int gardenLevel = GetGardenRestaurantContructedLevel() - 1;
			uint unlockLevel = (uint)inGameEntity.GetUnlockLevel();
			if(inGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative)
			{
				if(inGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorFull ||
				   inGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorTop ||
				   inGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorMiddle ||
				   inGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall ||
				   inGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor ||
				   inGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenFloorDecor ||
				   inGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor ||
				   inGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenTable ||
				   inGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenPillar ||
				   inGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenChair ||
				   inGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWall)
				{
					// Example: base 2 with the garden built at level 6 gives 2 + 5 = 7.
					unlockLevel = unlockLevel + (uint)gardenLevel;
				}
			}
			else
			{
				if(inGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
				{
					// Recipes shift only once the garden offset is positive.
					if(gardenLevel > 0)
					{
						SCGameEntity gardenEntity = SCGameEntityManager.Instance.GetGameEntity(1021);
						if(gardenEntity != null)
						{
							List<SCAssociatedItemInfo> itemList = gardenEntity.GetAssociatedItems();
							// Partial products shift when any item associated with entity 1021
							// lists them, two levels deep. The outer break applies the shift at
							// most once.
							if(inGameEntity.GetEntitySubType() == (uint)SCRecipeSubTypes.eSCRecipeTypePartialProduct)
							{
								bool isFound = false;
								foreach(SCAssociatedItemInfo item in itemList)
								{
									SCGameEntity itemEntity = SCGameEntityManager.Instance.GetGameEntity((uint)item.mItemID);
									List<SCAssociatedItemInfo> drinkList = itemEntity.GetAssociatedItems();
									foreach(SCAssociatedItemInfo drinkItem in drinkList)
									{
										if(drinkItem.mItemID == inGameEntity.GetEntityID())
										{
											unlockLevel = unlockLevel + (uint)gardenLevel;
											isFound = true;
											break;
										}
									}
									if(isFound)
									{
										break;
									}
								}
							}
							else
							{
								// Other recipes shift when entity 1021 lists them directly.
								foreach(SCAssociatedItemInfo item in itemList)
								{
									if(item.mItemID == inGameEntity.GetEntityID())
									{
										unlockLevel = unlockLevel + (uint)gardenLevel;
										break;
									}
								}
							}
						}
					}
				}
				else if(inGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeActor)
				{
					// Actor 6021 shifts only while the garden offset is positive.
					if(gardenLevel > 0 && inGameEntity.GetEntityID() == 6021)
					{
						unlockLevel = unlockLevel + (uint)gardenLevel;
					}
				}
			}
			return unlockLevel;
		}

		public bool IsFacebookEnabled()
		{
			bool isFacebookEnabled = true;// this is the default
			
			string lang = SCUtilities.GetSelectedLanguage();
			// The default stays true when no info exists for the selected language.
			SCLanguageInfo langInfo = SCLanguageConfigManager.Instance().GetLanguageInfo(lang);
			if(langInfo != null)
			{
				isFacebookEnabled = langInfo.mFacebookEnabled;
			}
			
			return isFacebookEnabled;
		}
	
		public bool IsGameModeNightActive()
		{
			bool gameModeNightActive = false;

			// check within allocated mode night time
			int nightTimeStart = SCGameVariablesConfigManager.Instance().GetGameModeNightStartTime();
			int nightTimeEnd = SCGameVariablesConfigManager.Instance().GetGameModeNightEndTime();

			// A negative start or end turns the check off, leaving the mode inactive.
			if(nightTimeStart >= 0 && nightTimeEnd >= 0)
			{
				DateTime dtNow = DateTime.Now;
				DateTime dtUniversal = dtNow.ToLocalTime();
				// Seconds since midnight. ToLocalTime on a DateTime that is already local returns
				// the same time, so this is local wall-clock time.
				int timeChk = dtUniversal.Hour * SCUtilities.SC_SECONDS_PER_HOUR + dtUniversal.Minute * SCUtilities.SC_SECONDS_PER_MINUTE + dtUniversal.Second;

				// When start is below end, the window lies within one day and includes both ends;
				// otherwise it wraps midnight. Example: start 79200 and end 21600 include 84600
				// and 10800 but not 43200.
				if((nightTimeStart < nightTimeEnd && nightTimeStart <= timeChk && timeChk <= nightTimeEnd) ||
				   (nightTimeStart >= nightTimeEnd && (nightTimeStart <= timeChk || timeChk <= nightTimeEnd)))
				{
					gameModeNightActive = true;
				}
			}

			// Sends an event on every call, with 2 when active and 1 otherwise.
			if(gameModeNightActive)
			{
				SCEventManager.Instance.SendNightModeEvent(2);
			}
			else
			{
				SCEventManager.Instance.SendNightModeEvent(1);
			}

			return gameModeNightActive;
		}

		public void AddToUnlockedEntities(int unlockedItem)
		{
			// Skips IDs already present; the dirty flag is not set here.
			if(mNewUnlockedEntities.Contains(unlockedItem) == false)
			{
				mNewUnlockedEntities.Add(unlockedItem);
			}
		}

		public bool CanRegisterWaiter(int inWaiterEntityId)
		{
			bool canShow = true;
			// False while the academy reports this entity as in training.
			if(SCAcademyManager.Instance().IsTraningCharacterWithEntityId(inWaiterEntityId))
			{
				// don't show it in the Restaurant if he is training atm
				canShow = false;
			}
			return canShow;
		}

		public bool CanShowChefWithEntityId(uint inChefEntityId)
		{
			bool canShow = true;

			// Same academy check as CanRegisterWaiter, for a chef entity ID.
			if(SCAcademyManager.Instance().IsTraningCharacterWithEntityId((int)inChefEntityId))
			{
				// don't show it in the Restaurant if he is training atm
				canShow = false;
			}

			return canShow;
		}

		public bool CanShowCookingStationAssociatedChef(SCCharacterObject inCharacterObject)
		{
			bool canShow = true;
			
			// A null object or a null entity reference leaves canShow true; only a character found
			// in training returns false.
			if(null != inCharacterObject && null != inCharacterObject.GetGameEntityRef() && SCAcademyManager.Instance().IsTraningCharacterWithEntityId((int)inCharacterObject.GetGameEntityRef().GetEntityID()))
			{
				// don't show it in the Restaurant if he is training atm
				canShow = false;
			}
			
			return canShow;
		}
	}
}

/*
 * Holds the sale slots of a chef store in memory, either the player's own or, after
 * LoadChefStoreInfo, those of another game id, and keeps them in step with the server. Slots are
 * built from saved data by LoadSavedChefStoreInfo and added by UnlockNextSlot, and each slot's id
 * matches its list index. Placing, clearing, buying and status fetches post network requests, and
 * each may register a UI selector in mUpdateTagets under the slot id, or under mUnlockedSlotCount
 * for a status fetch. While such a key exists, a repeat request for it is not sent.
 * ChefStoreRequestDidComplete routes each reply by message type and status, updates slots,
 * inventory and coins, then calls and removes the matching selector. Only the unlocked slot count
 * is saved, through SaveChefStoreInfo, and UpdatedToServer confirms that save by its token.
 */
using UnityEngine;
using System.Collections.Generic;
using Neuron;

namespace StarChef
{
/// <summary>
/// Process-wide singleton reached through Instance; all slot, request and save state lives in the
/// fields below.
/// </summary>
public class SCChefStoreManager
{
	/// <summary>
	/// Number of usable slots; kept equal to the length of mSaleSlotInfos by LoadSavedChefStoreInfo
	/// and UnlockNextSlot.
	/// </summary>
	private int mUnlockedSlotCount ;
	/// <summary>
	/// Slot objects indexed by slot id; callers get the same objects back, so changes they make are
	/// seen here.
	/// </summary>
	private List<SCChefStoreSlotInfo> mSaleSlotInfos;
	/// <summary>
	/// Guards LoadSavedChefStoreInfo so the slot list is built only once until DeleteInstance
	/// resets it.
	/// </summary>
	private bool mIsDataLoaded;
	/// <summary>
	/// Empty for the player's own store; otherwise sent as user_id on status fetches and copied
	/// into each loaded slot's mUserId.
	/// </summary>
	private string mFriendGameId;
	/// <summary>
	/// Pending-request registry: a key is a slot id, or mUnlockedSlotCount for the whole-store
	/// status fetch, and its presence blocks new requests for that key.
	/// </summary>
	private Dictionary<int, SCChefStoreUpdateTarget> mUpdateTagets;
	/// <summary>
	/// Set when the unlocked slot count changed and has not yet been written by SaveChefStoreInfo.
	/// </summary>
	private	bool mIsDataUpdated;
	/// <summary>
	/// Set after SaveChefStoreInfo writes the count, cleared by UpdatedToServer when the matching
	/// token comes back.
	/// </summary>
	private bool mIsSentToServer;
	/// <summary>
	/// Token of the last save that wrote store data; only its integer part is compared in
	/// UpdatedToServer.
	/// </summary>
	private double mUpdateToken;
	/// <summary>
	/// Running total of sale prices for strict-mode purchases that are still waiting for a server
	/// reply.
	/// </summary>
	private int mAllPendingItemsPriceCount;
	private static SCChefStoreManager instance;
	/// <summary>
	/// Time summed by UpdateItems since the last status fetch or loaded reply.
	/// </summary>
	float mDeltaAccum;
	
	public SCChefStoreManager()
	{
		mUnlockedSlotCount = 0;
		mSaleSlotInfos = new List<SCChefStoreSlotInfo>();
		mFriendGameId = string.Empty;
		mIsDataUpdated = false;
		mIsSentToServer = false;
		mIsDataLoaded = false;
		mAllPendingItemsPriceCount = 0;
		mDeltaAccum = 0.0f;
		mUpdateTagets = new Dictionary<int, SCChefStoreUpdateTarget>();
	}
	
	/// <summary>
	/// Creates the manager on first access; DeleteInstance empties it but leaves this same object
	/// in place.
	/// </summary>
	public static SCChefStoreManager Instance
	{
		get {
			if (instance == null) {
				instance = new SCChefStoreManager();
			}
			return instance;
		}
	}
	
	public int GetUnlockedSlotCount()
	{
		return mUnlockedSlotCount;
	}
	
	/// <summary>
	/// True while the slot count is either unsaved or saved but not yet acknowledged, so callers
	/// know store data is still in flight.
	/// </summary>
	public bool IsDataUpdated()
	{
		return mIsDataUpdated || mIsSentToServer;
	}
	
	public int GetAllPendingItemsPriceCount()
	{
		return mAllPendingItemsPriceCount;
	}
	
	// Deleting Instance
	public void DeleteInstance()
	{
		// Removing all requests from Manager
		try{
			// Drops any queued network requests that would call back into this manager; a failure
			// here is only logged so the reset below still runs.
			SCNetworkInterface.Instance().RemoveAllSectorsForTarget(this);
		}
		catch(System.Exception ex){
			DebugLog.Log("SCChefStoreManager DeleteInstance!" + ex.Message);
		}
		// Returns every field to its constructor value, which lets LoadSavedChefStoreInfo build
		// the slots again.
		mUnlockedSlotCount = 0;
		mSaleSlotInfos.Clear();
		mFriendGameId = string.Empty;
		mIsDataUpdated = false;
		mIsSentToServer = false;
		mIsDataLoaded = false;
		mAllPendingItemsPriceCount = 0;
		mDeltaAccum = 0.0f;
		mUpdateTagets.Clear();
	}
	
	/*==========================================================*/
	// SAVING AND LOADING
	/*==========================================================*/
	
	public void LoadSavedChefStoreInfo(Dictionary<string, object> inJsonValue)
	{
		// Runs once; later calls are ignored until DeleteInstance clears mIsDataLoaded.
		if (!mIsDataLoaded) {
			if(inJsonValue != null && 
				inJsonValue.ContainsKey("chef_store_details")) {
				// The cast yields null if the entry is not a dictionary, and the next line expects
				// a dictionary.
				Dictionary<string, object> chefStoreSlotDetails = inJsonValue["chef_store_details"] as Dictionary<string, object>;
				if(chefStoreSlotDetails.ContainsKey ("unlocked_sale_slots")) {
					this.mUnlockedSlotCount = System.Convert.ToInt32(chefStoreSlotDetails["unlocked_sale_slots"]); 
				}
			}	
			
			// A missing or zero saved count falls back to the configured initial count and marks
			// it for saving, so a new player gets starter slots stored on the server.
			if (this.mUnlockedSlotCount == 0) {	
				this.mUnlockedSlotCount = SCChefStoreConfigManager.Instance.GetInitialUnlockedSlotCount();			
				mIsDataUpdated = true;
			}
					
			// Builds one empty slot per unlocked slot with id equal to its index; their sale
			// contents arrive later from a status fetch.
			for (int lSlotId = 0; lSlotId < mUnlockedSlotCount; lSlotId++) {
				SCChefStoreSlotInfo lSlotInfo = new SCChefStoreSlotInfo();
				lSlotInfo.mSlotID = lSlotId;
				lSlotInfo.mItermID = 0;
				lSlotInfo.mSaleCount = 0;
				lSlotInfo.mSalePrice = 0;
				lSlotInfo.mSaleTime = 0;
				lSlotInfo.mSaleStatus = SCChefStoreSlotStates.eSCChefStoreSlotStateEmpty;
				lSlotInfo.mIsSentToServer = false;
				lSlotInfo.mCreditedCoins = 0;
				lSlotInfo.mUserId = string.Empty;
				lSlotInfo.mPurchasedUserId = string.Empty;
				lSlotInfo.mPurchasedUserName = string.Empty;
				lSlotInfo.mPurchasedFBId = string.Empty;
				lSlotInfo.mMongoId = string.Empty;

				mSaleSlotInfos.Add(lSlotInfo);
			}
			mIsDataLoaded = true;
		}
	}
	
	/// <summary>
	/// Writes only the unlocked slot count; with inOnlyUpdated true it writes nothing unless the
	/// count is unsaved or still unacknowledged.
	/// </summary>
	public void SaveChefStoreInfo(Dictionary<string, object> inWriter, bool inOnlyUpdated, double inToken)
	{
		Dictionary<string, int> lChefStoreSlotDetails = new Dictionary<string, int >();
		// A save that was sent but not acknowledged is written again, so a lost save is retried on
		// the next call.
		if(mIsDataUpdated || mIsSentToServer || !inOnlyUpdated) {
			lChefStoreSlotDetails.Add ("unlocked_sale_slots", mUnlockedSlotCount);
			
			inWriter.Add("chef_store_details", lChefStoreSlotDetails);
			
			// Moves the state from changed to sent and remembers the token so UpdatedToServer can
			// match the acknowledgement.
			mIsDataUpdated = false;
			mIsSentToServer = true;
			mUpdateToken = inToken;
		}
	}
	/// <summary>
	/// Clears the sent flag only for the token of the latest save; for example tokens 12.7 and 12.2
	/// both truncate to 12 and match.
	/// </summary>
	public void UpdatedToServer(double inToken)
	{
		if (mIsSentToServer && ((int) inToken == (int) mUpdateToken)) {
			mIsSentToServer = false;
		}
	}

	/**************************************/
	// GET NEXT FREE SLOT IN CHEF STORE
	// RETURNS -1 IF NO SLOT AVAILABLE
	/**************************************/
	public int GetFreeSlotId()
	{		
		// Scans from slot 0, so the lowest-numbered empty slot wins; -1 means every unlocked slot
		// holds something.
		int lFreeSlot = -1;
		
		for (int lSlotId = 0; lSlotId < mUnlockedSlotCount; lSlotId++) {
			SCChefStoreSlotInfo lSlotInfo = mSaleSlotInfos[lSlotId];
			if (lSlotInfo.mSaleStatus == SCChefStoreSlotStates.eSCChefStoreSlotStateEmpty) {
				lFreeSlot = lSlotId;
				break;
			}
		}
		
		return lFreeSlot;
	}
	/*
	 * Get the Sale Slot Info Structure from the Slot Id
	 * The function returns null if the slot id is greater than
	 * or equal to the number of unlocked slots we have
	 * else it will return the Sale Slot Info structure.
	*/
	public SCChefStoreSlotInfo GetSaleSlotInfo(int inSlotId)
	{
		SCChefStoreSlotInfo lSaleSlotInfo = null;
		
		// Negative ids and ids at or past the unlocked count both give null.
		if (inSlotId >= 0 && inSlotId < mUnlockedSlotCount) {
			lSaleSlotInfo = mSaleSlotInfos[inSlotId];
		}
		
		return lSaleSlotInfo;
	}
	/*==========================================================*/
	// USER INTERFACE
	/*==========================================================*/
	
	public void LoadChefStoreInfo(string inGameId)
	{
		// Switches which store later status fetches ask for; pass an empty string to return to the
		// player's own store.
		this.mFriendGameId = inGameId;
	}
	
	/// <summary>
	/// Adds the elapsed time and, when the chef store is enabled and the sum passes the configured
	/// duration, fetches the store status and restarts the count.
	/// </summary>
	public void UpdateItems(float inVal)
	{
		this.mDeltaAccum += inVal;
		// While the store is disabled time keeps adding up, so the first update after enabling
		// fetches at once if the sum already passes the duration.
		if(!SCGameVariablesConfigManager.Instance().IsChefStoreDisabled()) {
			int lDuration = SCGameVariablesConfigManager.Instance().GetChefStoreStatusCheckDuration();
			if (mDeltaAccum > lDuration) {
				FetchAllItemsKeptForSale();
				this.mDeltaAccum = 0.0f;
			}
			
		}
	}
	
	/// <summary>
	/// Fills the slot locally as kept for sale and posts a sell request; the item is only taken
	/// from inventory when the success reply arrives.
	/// </summary>
	public void PlaceAnItemToSale(int inSlotId, int inEntityId, int inCount, int inPrice, CSelectorWithParam inUISelector = null)
	{
		SCChefStoreUpdateTarget lUpdateTarget = null;
		// A registered key means a request for this slot is still pending, and the whole call is
		// skipped.
		if (mUpdateTagets.ContainsKey(inSlotId)) {
			lUpdateTarget = mUpdateTagets[inSlotId];
		}
		
		if (lUpdateTarget == null) {
			// Ids at or past the unlocked count are ignored; no lower bound is checked here.
			if (inSlotId < mUnlockedSlotCount) {
				// The selector is registered only when given, so calls without one do not block
				// later calls for the slot.
				if (inUISelector != null) {
					lUpdateTarget = new SCChefStoreUpdateTarget();
					lUpdateTarget.mSelector = inUISelector;
					mUpdateTagets.Add(inSlotId, lUpdateTarget);
				}
				
				SCChefStoreSlotInfo lSlotInfo = mSaleSlotInfos[inSlotId];
				lSlotInfo.mSlotID = inSlotId;
				lSlotInfo.mItermID = inEntityId;
				lSlotInfo.mSaleCount = inCount;
				lSlotInfo.mSalePrice = inPrice;
				// Sale time is the current game time truncated to whole units.
				lSlotInfo.mSaleTime = (int) SCGameTimeManager.Instance().GetCurrentTime();
				lSlotInfo.mSaleStatus = SCChefStoreSlotStates.eSCChefStoreSlotStateKeptForSale;			
				lSlotInfo.mUserId = string.Empty;
				lSlotInfo.mCreditedCoins = 0;
				// Marks the slot as waiting for the sell reply; both success and failure handling
				// look at this flag.
				lSlotInfo.mIsSentToServer = true;
				lSlotInfo.mPurchasedUserId = string.Empty;
				lSlotInfo.mPurchasedUserName = string.Empty;
				lSlotInfo.mPurchasedFBId = string.Empty;
				lSlotInfo.mMongoId = string.Empty;
				
				SCGameEntity lGameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)lSlotInfo.mItermID);
				
				SCUserDetailsManager lUserDetails = SCUserDetailsManager.Instance;
				uint lUserLevel = lUserDetails.GetCurrentLevelNumber();
				uint lEntityUnlockLevel = 0;
				if(lGameEntity != null) {
					lEntityUnlockLevel = (uint)lGameEntity.GetUnlockLevel();
				}
				
				bool lIsMaster = SCUserStateManager.Instance.IsPlayerHacker();
				
				//Restaurant Name
				string lEnRestName = SCUtilities.GetURLEncode(SCUtilities.Base64Encode(lUserDetails.GetRestaurantName()));
				
				SCUserFaceBookInfo lUserFBInfo = lUserDetails.GetFaceBookInfo();
				
				Dictionary<string, object> lWriter = new Dictionary<string, object> ();
				lWriter.Add("slot_id", lSlotInfo.mSlotID);
				lWriter.Add("entity_id", lSlotInfo.mItermID);
				lWriter.Add("sale_count", lSlotInfo.mSaleCount);
				lWriter.Add("sale_price", lSlotInfo.mSalePrice);
				lWriter.Add("sale_time", lSlotInfo.mSaleTime);
				lWriter.Add("entity_unlock_level", (int)lEntityUnlockLevel);
				lWriter.Add("user_level", (int)lUserLevel);
				lWriter.Add("fb_id", lUserFBInfo.mFaceBookID);
				lWriter.Add("rest_name_e", lEnRestName);
				lWriter.Add("fb_name", lUserFBInfo.mFaceBookName);
				lWriter.Add ("is_master", lIsMaster);
				
				// The reply comes back to ChefStoreRequestDidComplete as SCM_CHEFSTORE_SELL.
				SCNetworkInterface.Instance().PostRequest(lWriter, SC_MESSAGE_TYPE.SCM_CHEFSTORE_SELL, this, 
					new SCNetworkInterface.NetworkActionHandler(ChefStoreRequestDidStart),
					new SCNetworkInterface.NetworkActionHandler(ChefStoreRequestDidComplete),
					new SCNetworkInterface.NetworkActionHandler(ChefStoreRequestDidFail));		
			}
		}
	}
	
	/// <summary>
	/// Asks the server for all slots of the current store; its success reply is handled by
	/// LoadChefStoreInfoFrom.
	/// </summary>
	public void FetchAllItemsKeptForSale(CSelectorWithParam inUISelector = null)
	{
		// The key mUnlockedSlotCount is one past the last slot id, so it never collides with a
		// slot's own key and marks the fetch as pending.
		if (!mUpdateTagets.ContainsKey(mUnlockedSlotCount)) {
			if (inUISelector != null) {
				SCChefStoreUpdateTarget lUpdateTarget = new SCChefStoreUpdateTarget();
				lUpdateTarget.mSelector = inUISelector;
				mUpdateTagets.Add(mUnlockedSlotCount, lUpdateTarget);
			}
			
			Dictionary<string, object> lWriter = new Dictionary<string, object> ();
			// With no friend game id the request carries no user_id.
			if (mFriendGameId.Length > 0) {
				lWriter.Add("user_id", mFriendGameId);
			}

			SCNetworkInterface.Instance().PostRequest(lWriter, SC_MESSAGE_TYPE.SCM_CHEFSTORE_CHECK_STATUS, this, 
				new SCNetworkInterface.NetworkActionHandler(ChefStoreRequestDidStart),
				new SCNetworkInterface.NetworkActionHandler(ChefStoreRequestDidComplete),
				new SCNetworkInterface.NetworkActionHandler(ChefStoreRequestDidFail));					
		}
	}
	
	/// <summary>
	/// Asks the server to drop the record for a slot; the reply empties the slot locally.
	/// </summary>
	public void ClearAnItemKeptForSale(int inSlotId, CSelectorWithParam inUISelector = null)
	{
		if (!mUpdateTagets.ContainsKey(inSlotId)) {
			if (inUISelector != null) {
				SCChefStoreUpdateTarget lUpdateTarget = new SCChefStoreUpdateTarget();
				lUpdateTarget.mSelector = inUISelector;
				mUpdateTagets.Add(inSlotId, lUpdateTarget);
			}
			
			// The slot id is used as a list index directly, so it must be below the slot count.
			SCChefStoreSlotInfo lSlotInfo = mSaleSlotInfos[inSlotId];
			// The sent flag stops a second remove for the same slot while one is in flight; it is
			// set before posting.
			if (lSlotInfo.mIsSentToServer == false) {
				Dictionary<string, object> lWriter = new Dictionary<string, object> ();
				lSlotInfo.mIsSentToServer = true;
				lWriter.Add("m_id", lSlotInfo.mMongoId);
				lWriter.Add("slot_id", inSlotId);
				
				SCNetworkInterface.Instance().PostRequest(lWriter, SC_MESSAGE_TYPE.SCM_CHEFSTORE_REMOVE_ITEM, this, 
					new SCNetworkInterface.NetworkActionHandler(ChefStoreRequestDidStart),
					new SCNetworkInterface.NetworkActionHandler(ChefStoreRequestDidComplete),
					new SCNetworkInterface.NetworkActionHandler(ChefStoreRequestDidFail));		
			}
			
		}
	}
	/// <summary>
	/// Buys the item in a slot of the store being viewed; what happens locally before the reply
	/// depends on the strict purchase setting.
	/// </summary>
	public void RequestForPurchaseOfItem(int inSlotId, int inCoinsCredited, CSelectorWithParam inUISelector = null)
	{
		// Unlike the other requests, a target is always registered here, even with a null
		// selector, so repeat purchases of the slot are blocked until the reply removes the key.
		if (!mUpdateTagets.ContainsKey(inSlotId) && inSlotId < mSaleSlotInfos.Count ) {
			// check if already an entry for update, and only add one, if not 
			SCChefStoreUpdateTarget lUpdateTarget = new SCChefStoreUpdateTarget();
			lUpdateTarget.mSelector = inUISelector;
			mUpdateTagets.Add(inSlotId, lUpdateTarget);
			
			SCUserDetailsManager lUserDetails = SCUserDetailsManager.Instance;
			//Restaurant Name
			string lEnRestName = SCUtilities.GetURLEncode(SCUtilities.Base64Encode(lUserDetails.GetRestaurantNameOfUser()));
			SCUserFaceBookInfo lUserFBInfo = lUserDetails.GetFaceBookInfoOfUser();
			
			SCChefStoreSlotInfo lSlotInfo = mSaleSlotInfos[inSlotId];
			Dictionary<string, object> lWriter = new Dictionary<string, object> ();

			// Strict mode only records the coins and the pending price and waits for the server;
			// BuyItemAtIndex finishes the purchase on success.
			if (SCGameVariablesConfigManager.Instance().IsStrictPurchaseFromFoodTruck()) {
				lSlotInfo.mCreditedCoins = inCoinsCredited;
				// For example two pending buys priced 40 and 25 give a total of 65, which each
				// reply lowers again.
				mAllPendingItemsPriceCount += lSlotInfo.mSalePrice;
			} 
			else {
				// Non-strict mode finishes the purchase at once: the slot is marked sold, the
				// goods are added, coins are spent and the selector runs before the request is
				// even sent.
				lSlotInfo.mSaleStatus = SCChefStoreSlotStates.eSCChefStoreSlotStateSold;	
				lSlotInfo.mPurchasedUserName = SCUserDetailsManager.Instance.GetRestaurantNameOfUser();

				SCGameEntity lGameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)lSlotInfo.mItermID);
				SCGameEntityTypes lEntityType = SCGameEntity.GetGameEntityType((uint)lSlotInfo.mItermID);
				// Recipes go to cooked stock and farm items to ingredients; other entity types add
				// nothing but still cost coins.
				if(lEntityType ==  SCGameEntityTypes.eSCGameEntityTypeRecipe) {
					SCGameStateManager.Instance.AddCookedRecipe((uint)lSlotInfo.mItermID, lSlotInfo.mSaleCount);
					SCUserInterfaceManager.Instance().GetGameScene().UpdateOrderWheelOnTerrain();
				}
				else
				if(lEntityType ==  SCGameEntityTypes.eSCGameEntityTypeFarmItems) {
					SCGameStateManager.Instance.AddAvailableIngredient((uint)lSlotInfo.mItermID, lSlotInfo.mSaleCount);
				}
				
				// Update storages
				SCUserInterfaceManager.Instance().GetGameScene().UpdateStorages();
				
				SCUserDetailsManager.Instance.SpendCoins(lSlotInfo.mSalePrice);
				
				lSlotInfo.mCreditedCoins = 0;
				SendItemBoughtEvent(lGameEntity, lSlotInfo);
				
				// Calling the selector as soon as we react back
				if (lUpdateTarget.mSelector != null) {
					// The target stays registered after this call, so the slot remains blocked
					// until the server's buy reply removes it.
					lUpdateTarget.mSelector(inSlotId);
				}			
			}		

			// seq_num carries the slot index the server echoes back, and the reply handlers use it
			// to find the slot.
			lWriter.Add("m_id", lSlotInfo.mMongoId);
			lWriter.Add("seq_num", inSlotId);
			lWriter.Add("user_id", lSlotInfo.mUserId);
			lWriter.Add("entity_id", lSlotInfo.mItermID);
			lWriter.Add("slot_id", lSlotInfo.mSlotID);
			lWriter.Add("fb_id", lUserFBInfo.mFaceBookID);
			lWriter.Add("rest_name_e", lEnRestName);
			lWriter.Add("fb_name", lUserFBInfo.mFaceBookName);
			
			SCNetworkInterface.Instance().PostRequest(lWriter, SC_MESSAGE_TYPE.SCM_FOODTRUCK_BUY_ITEM, this, 
				new SCNetworkInterface.NetworkActionHandler(ChefStoreRequestDidStart),
				new SCNetworkInterface.NetworkActionHandler(ChefStoreRequestDidComplete),
				new SCNetworkInterface.NetworkActionHandler(ChefStoreRequestDidFail));
		}
	}
	
#region ChefStore FB Slot Management
	
	/// <summary>
	/// Besides the rules listed below, Facebook must be enabled and the configured maximum of
	/// Facebook slots must be above zero.
	/// </summary>
	public bool IsFBSlotAvailable()
	{
		bool lRetVal = false;
		
		//Following rules should be strictly followed:
		// 1) Player should be on Home Scene
		// 2) ChefStore Tutorial is completed
		// 3) Player has reached level 9
		
		if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf &&  
			SCGameStateManager.Instance.IsFacebookEnabled() &&
			SCGameVariablesConfigManager.Instance().GetMaxFBChefStoreSlots() > 0 &&
			SCTutorialManager.Instance().GetTutorialHandler().IsChefStoreTutorialCompleted() == true &&
			SCUserDetailsManager.Instance.GetCurrentUserLevelNumber() >= 9) {
			lRetVal = true;
		}		
		return lRetVal;
	}
	
	public bool IsAllFBSlotsUnlocked()
	{
		bool lRetVal = false;
				
		// Compares slots already granted with the configured maximum; a maximum of zero makes this
		// true for any count.
		if(SCUserDetailsManager.Instance.GetFBChefStoreSlotsCount() >= SCGameVariablesConfigManager.Instance().GetMaxFBChefStoreSlots()) {
			lRetVal = true;
		}
		
		return lRetVal;
	}
	
	/// <summary>
	/// Returns how many more Facebook slots the current friend count earns beyond those already
	/// granted; for example an allowance of 3 with 1 granted gives 2, and never less than 0.
	/// </summary>
	public int GetUnlockedFBSlotsCount()
	{
		int lUnlockableCount = 0;
		int lTotalFBSlotsCount = 0;
		
		lTotalFBSlotsCount = SCGameVariablesConfigManager.Instance().GetFBChefStoreSlots(SCFriendInfoManager.Instance.GetFBFriendInfos().Count);
 		if(lTotalFBSlotsCount > SCUserDetailsManager.Instance.GetFBChefStoreSlotsCount()) 
		{
			lUnlockableCount = lTotalFBSlotsCount - SCUserDetailsManager.Instance.GetFBChefStoreSlotsCount();
		}
		
		return lUnlockableCount;
	}
	
	public bool CanDisplayLockedFBSlot()
	{
		bool lRetVal = false;
		
		// Shows a locked slot only while granted plus earnable slots stay below the maximum, for
		// example 1 plus 2 below 4.
		if(IsFBSlotAvailable() &&
			((SCUserDetailsManager.Instance.GetFBChefStoreSlotsCount() + GetUnlockedFBSlotsCount()) < SCGameVariablesConfigManager.Instance().GetMaxFBChefStoreSlots()) ) {
			lRetVal = true;
		}
		
		return lRetVal;
	}
	
	public bool CanUnlockFBSlots()
	{
		bool lRetVal = false;
		
		if(IsFBSlotAvailable() && GetUnlockedFBSlotsCount() > 0) {
			lRetVal = true;
		}
		return lRetVal;
	}
	
	/// <summary>
	/// Turns every earned Facebook slot into a store slot and raises the granted count by the same
	/// number, so a second call unlocks nothing until the friend count grows.
	/// </summary>
	public void CheckAndUnlockFBSlots()
	{
		if(CanUnlockFBSlots()) {
			int lCount = GetUnlockedFBSlotsCount();
			if(lCount > 0) {
				for(int i = 0; i < lCount; i++) {
					UnlockNextSlot();
				}
				
				SCUserDetailsManager.Instance.SetFBChefStoreSlotsCount(lCount + SCUserDetailsManager.Instance.GetFBChefStoreSlotsCount());
			}			
		}
	}
	
	/*
	 * This will unlock the next slot in ChefStore.
	 * 
	*/
	public void UnlockNextSlot()
	{
		// The new slot takes the current count as its id, which keeps the id equal to its list
		// index.
		SCChefStoreSlotInfo lSlotInfo = new SCChefStoreSlotInfo();
		lSlotInfo.mSlotID = mUnlockedSlotCount;
		lSlotInfo.mItermID = 0;
		lSlotInfo.mSaleCount = 0;
		lSlotInfo.mSalePrice = 0;
		lSlotInfo.mSaleTime = 0;
		lSlotInfo.mSaleStatus = SCChefStoreSlotStates.eSCChefStoreSlotStateEmpty;
		lSlotInfo.mIsSentToServer = false;
		lSlotInfo.mCreditedCoins = 0;
		lSlotInfo.mUserId = string.Empty;
		lSlotInfo.mPurchasedUserId = string.Empty;
		lSlotInfo.mPurchasedUserName = string.Empty;
		lSlotInfo.mPurchasedFBId = string.Empty;
		lSlotInfo.mMongoId = string.Empty;

		mSaleSlotInfos.Add(lSlotInfo);
		
		mUnlockedSlotCount++;
		// Marks the new count for the next SaveChefStoreInfo.
		mIsDataUpdated = true;
	}
	
#endregion
	
	public void VisitChefStore()
	{
		
	}
	
	/// <summary>
	/// True if any unlocked slot is in the sold state.
	/// </summary>
	public bool AnySoldItems()
	{
		bool lAnyItemSold = false;
		
		int lUnlockedSlots = GetUnlockedSlotCount();
		for (int lSlotId = 0; lSlotId < lUnlockedSlots; lSlotId++) {
			SCChefStoreSlotInfo lSlotInfo = GetSaleSlotInfo(lSlotId);
			if (lSlotInfo.mSaleStatus == SCChefStoreSlotStates.eSCChefStoreSlotStateSold) {
				lAnyItemSold = true;
				break;
			}
		}
		return lAnyItemSold;
	}
	
	/// <summary>
	/// Sold slots still waiting on a remove request do not count as new.
	/// </summary>
	public bool AnyNewSoldItems()
	{
		bool lAnyItemSold = false;
		
		int lUnlockedSlots = GetUnlockedSlotCount();
		for (int lSlotId = 0; lSlotId < lUnlockedSlots; lSlotId++) {
			SCChefStoreSlotInfo lSlotInfo = GetSaleSlotInfo(lSlotId);
			if (lSlotInfo.mSaleStatus == SCChefStoreSlotStates.eSCChefStoreSlotStateSold &&
				lSlotInfo.mIsSentToServer == false) {
				lAnyItemSold = true;
				break;
			}
		}
		return lAnyItemSold;
	}
	
	/// <summary>
	/// True if any unlocked slot still has an item on sale.
	/// </summary>
	public bool AnySaleItems()
	{
		bool lAnyItemSold = false;
		
		int lUnlockedSlots = GetUnlockedSlotCount();
		
		for (int lSlotId = 0; lSlotId < lUnlockedSlots; lSlotId++) {
			SCChefStoreSlotInfo lSlotInfo = GetSaleSlotInfo(lSlotId);
			if (lSlotInfo.mSaleStatus == SCChefStoreSlotStates.eSCChefStoreSlotStateKeptForSale) {
				lAnyItemSold = true;
				break;
			}
		}
		
		return lAnyItemSold;
	}
	
	/// <summary>
	/// Returns the live slot objects, not copies, for every slot that is not empty.
	/// </summary>
	public List<SCChefStoreSlotInfo>  GetNonEmptySlots()
	{
		List<SCChefStoreSlotInfo> lList = new List<SCChefStoreSlotInfo>();
		
		int lUnlockedSlots = GetUnlockedSlotCount();
		for (int lSlotId = 0; lSlotId < lUnlockedSlots; lSlotId++) {
			SCChefStoreSlotInfo lSlotInfo = GetSaleSlotInfo(lSlotId);
			if (lSlotInfo.mSaleStatus != SCChefStoreSlotStates.eSCChefStoreSlotStateEmpty) {
				lList.Add(lSlotInfo);
			}
		}
		
		return lList;
	}
	
	/// <summary>
	/// Live slot objects currently on sale, in slot order.
	/// </summary>
	public List<SCChefStoreSlotInfo> GetSaleItems()
	{
		List<SCChefStoreSlotInfo> lList = new List<SCChefStoreSlotInfo>();
		
		int lUnlockedSlots = GetUnlockedSlotCount();
		for (int lSlotId = 0; lSlotId < lUnlockedSlots; lSlotId++) {
			SCChefStoreSlotInfo lSlotInfo = GetSaleSlotInfo(lSlotId);
			if (lSlotInfo.mSaleStatus == SCChefStoreSlotStates.eSCChefStoreSlotStateKeptForSale) {
				lList.Add(lSlotInfo);
			}
		}
		
		return lList;
	}
	
	/// <summary>
	/// Live slot objects in the sold state, in slot order.
	/// </summary>
	public List<SCChefStoreSlotInfo> GetSoldItems()
	{
		List<SCChefStoreSlotInfo> lList = new List<SCChefStoreSlotInfo>();
		
		int lUnlockedSlots = GetUnlockedSlotCount();
		for (int lSlotId = 0; lSlotId < lUnlockedSlots; lSlotId++) {
			SCChefStoreSlotInfo lSlotInfo = GetSaleSlotInfo(lSlotId);
			if (lSlotInfo.mSaleStatus == SCChefStoreSlotStates.eSCChefStoreSlotStateSold) {
				lList.Add(lSlotInfo);
			}
		}
		
		return lList;
	}
	
	/// <summary>
	/// Forgets every pending target, which unblocks all slots and the status fetch without waiting
	/// for replies.
	/// </summary>
	public void RemoveAllUpdateSelectors()
	{
		mUpdateTagets.Clear();
	}
	
	/// <summary>
	/// Parses a JSON string and loads it; a null parse result leaves the slots unchanged.
	/// </summary>
	public void LoadChefStoreInfoFrom(string inStoreItems)
	{
		Dictionary<string, object> lJsonValue = (Dictionary<string, object>) SCUtilities.Deserialize(inStoreItems);
		if(lJsonValue != null) {
			this.LoadChefStoreInfoFrom(lJsonValue);
		}
	}
	
	/// <summary>
	/// Replaces the contents of all unlocked slots with the server's item list and then refreshes
	/// the UI; input without an items key changes nothing.
	/// </summary>
	public void LoadChefStoreInfoFrom(Dictionary<string, object> inJsonValue)
	{
		if(inJsonValue.ContainsKey ("items")) {
			int lSlotId = 0;
			
			//clear all
			for (int lLopper = 0; lLopper < mUnlockedSlotCount; lLopper++) {
				SCChefStoreSlotInfo lSlotInfo = mSaleSlotInfos[lLopper];
				lSlotInfo.mItermID = 0;
				lSlotInfo.mSaleCount = 0;
				lSlotInfo.mSalePrice = 0;
				lSlotInfo.mSaleTime = 0;
				lSlotInfo.mSaleStatus = SCChefStoreSlotStates.eSCChefStoreSlotStateEmpty;
				lSlotInfo.mIsSentToServer = false;
				lSlotInfo.mCreditedCoins = 0;
				lSlotInfo.mUserId = string.Empty;
				lSlotInfo.mPurchasedUserId = string.Empty;
				lSlotInfo.mPurchasedUserName = string.Empty;
				lSlotInfo.mPurchasedFBId = string.Empty;
			}
			
			List<object> lItems = inJsonValue["items"] as List<object>;
			if(lItems != null) {
				// Entries without slot_id, or with an id outside the unlocked range, are skipped.
				for(int i = 0; i < lItems.Count; i++) {
					// conversion of dictionary entries to get slot id 
					Dictionary<string, object> lItem = lItems[i] as Dictionary<string, object>;
					// The entry is cast without a null check, so each list element must be a
					// dictionary.
					if(lItem.ContainsKey ("slot_id")) {
						lSlotId = System.Convert.ToInt32(lItem["slot_id"]);
						
						if(lSlotId >= 0 && lSlotId < mUnlockedSlotCount) {
							SCChefStoreSlotInfo lSlotInfo = mSaleSlotInfos[lSlotId];
							
							if(lItem.ContainsKey ("m_id")) {			
								lSlotInfo.mMongoId = lItem["m_id"] as string;
							}
							if(lItem.ContainsKey ("entity_id")) {			
								lSlotInfo.mItermID = System.Convert.ToInt32(lItem["entity_id"]);
							}			
							
							if(lItem.ContainsKey ("sale_count")) {
								lSlotInfo.mSaleCount = System.Convert.ToInt32(lItem["sale_count"]);	
							}
							if(lItem.ContainsKey ("sale_price")) {
								lSlotInfo.mSalePrice = System.Convert.ToInt32(lItem["sale_price"]);
							}
							if(lItem.ContainsKey ("sale_time")) {
								lSlotInfo.mSaleTime = System.Convert.ToInt32(lItem["sale_time"]);
							}
							if(lItem.ContainsKey ("sale_status")) {
								lSlotInfo.mSaleStatus = (SCChefStoreSlotStates) System.Convert.ToInt32(lItem["sale_status"]);
							}
							if(lItem.ContainsKey("sold_to_user_id")) {
								lSlotInfo.mPurchasedUserId = lItem["sold_to_user_id"] as string;
							}
							
							string lEncByrName = string.Empty;
							if(lItem.ContainsKey("name_e")) {
								lEncByrName = lItem["name_e"] as string;
							}
							
							// An encoded name is URL-decoded and then Base64-decoded; the plain
							// name key is used only when no encoded name is given.
							if(lEncByrName.Length > 0) {
								lSlotInfo.mPurchasedUserName = SCUtilities.Base64Decode(SCUtilities.GetURLDecode(lEncByrName));
							}
							else if(lItem.ContainsKey("name")) {
								lSlotInfo.mPurchasedUserName = lItem["name"] as string;
							}
							
							if(lItem.ContainsKey ("fb_id")) {
								lSlotInfo.mPurchasedFBId = lItem["fb_id"] as string;
							}				
							
							// Slots of a friend's store carry the friend's id; own slots carry the
							// player's id from SCUIDManager.
							if (mFriendGameId.Length > 0) {
								lSlotInfo.mUserId = mFriendGameId;
							}
							else {
								lSlotInfo.mUserId = string.Empty;
								lSlotInfo.mUserId = SCUIDManager.Instance.GetUIDFromStore();
							}
							// Slots with no pending request for their id are not marked as waiting
							// for the server.
							if (mUpdateTagets.ContainsKey(lSlotInfo.mSlotID) == false) {
								lSlotInfo.mIsSentToServer = false;
							}
							lSlotInfo.mCreditedCoins = 0;
							
							// A record with no item, count or price is treated as empty and the
							// server is asked to delete it; the reset above has cleared the sent
							// flag, so the remove request is sent.
							if(lSlotInfo.mItermID == 0 || lSlotInfo.mSaleCount == 0 || lSlotInfo.mSalePrice == 0) {
								lSlotInfo.mSaleStatus = SCChefStoreSlotStates.eSCChefStoreSlotStateEmpty;
								ClearAnItemKeptForSale(lSlotId);
							}
				
						}
					}
				}
			}
			
			// Once more clears the waiting flag of every slot that has no pending request,
			// including slots absent from the reply.
			for (int lLopper = 0; lLopper < mUnlockedSlotCount; lLopper++) {
				SCChefStoreSlotInfo lSlotInfo = mSaleSlotInfos[lLopper];
				if (mUpdateTagets.ContainsKey(lSlotInfo.mSlotID) == false) {
					lSlotInfo.mIsSentToServer = false;
				}
			}
			
			/** UPDATE THE UI **/
			SCTileMapScene lTileMapScene = SCGameObjectManager.Instance.GetTileMapScene() as SCTileMapScene;
			// update the selectors
			if (mUpdateTagets.ContainsKey(mUnlockedSlotCount)) {
				SCChefStoreUpdateTarget lUpdateCheck = mUpdateTagets[mUnlockedSlotCount];  
				if (lUpdateCheck.mSelector != null) {
					lUpdateCheck.mSelector(mUnlockedSlotCount);
				}
				if (lTileMapScene != null) {
					lTileMapScene.ChefStoreItemsUpdated(null);
				}
				
				mUpdateTagets.Remove(mUnlockedSlotCount);
			}
			else {
				if (lTileMapScene != null) {
					lTileMapScene.ChefStoreItemsUpdated(null);
				}
			}
			ChefStoreScene lChefStoreScene = SceneHandler.Instance().GetDialogScene<ChefStoreScene>(SceneHandler.SceneType.ChefStoreScene);
			// The store dialog is refreshed only when it exists and is visible.
			if (lChefStoreScene != null && GameObject_Ext.IsVisible(lChefStoreScene.gameObject)) {
				lChefStoreScene.UpdateItemAllItems(null);
			}
			
			// A loaded reply restarts the periodic status countdown in UpdateItems.
			mDeltaAccum = 0.0f;
		}
	}
	
	/*
	 * Buying an item at this index
	*/
	public void BuyItemAtIndex(int inSeqNum)
	{
		// Finishes a strict-mode purchase after the server confirms it; without strict mode this
		// does nothing.
		if (SCGameVariablesConfigManager.Instance().IsStrictPurchaseFromFoodTruck()) {
			if (inSeqNum < mUnlockedSlotCount) {
				SCChefStoreSlotInfo lSlotInfo = mSaleSlotInfos[inSeqNum];
				lSlotInfo.mSaleStatus = SCChefStoreSlotStates.eSCChefStoreSlotStateSold;	
				lSlotInfo.mPurchasedUserName = SCUserDetailsManager.Instance.GetRestaurantNameOfUser();
				
				// Takes the price off the pending total and floors it at zero; for example 50
				// pending minus a price of 80 gives 0, not -30.
				mAllPendingItemsPriceCount -= lSlotInfo.mSalePrice;
				if (mAllPendingItemsPriceCount < 0) {
					mAllPendingItemsPriceCount = 0;
				}
				SCGameEntity lGameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)lSlotInfo.mItermID);
				SCGameEntityTypes lEntityType = SCGameEntity.GetGameEntityType((uint)lSlotInfo.mItermID);
				if(lEntityType ==  SCGameEntityTypes.eSCGameEntityTypeRecipe) {
					SCGameStateManager.Instance.AddCookedRecipe((uint)lSlotInfo.mItermID, lSlotInfo.mSaleCount);
					SCUserInterfaceManager.Instance().GetGameScene().UpdateOrderWheelOnTerrain();
				}
				else
				if(lEntityType ==  SCGameEntityTypes.eSCGameEntityTypeFarmItems) {
					SCGameStateManager.Instance.AddAvailableIngredient((uint)lSlotInfo.mItermID, lSlotInfo.mSaleCount);
				}
				
				SCUserInterfaceManager.Instance().GetGameScene().UpdateStorages();
				
				lSlotInfo.mCreditedCoins = 0;
				// Coins are spent only here in strict mode, after the server has accepted the
				// purchase.
				SCUserDetailsManager.Instance.SpendCoins(lSlotInfo.mSalePrice);
				
				SendItemBoughtEvent(lGameEntity, lSlotInfo);
				
				// Send an update target with the action..
				SCChefStoreUpdateTarget lUpdateTarget = mUpdateTagets[inSeqNum];
				if (lUpdateTarget.mSelector != null) {
					SCChefStoreUpdateTarget lUpdateCheck = lUpdateTarget;
					if (lUpdateCheck.mSelector != null) {
						lUpdateCheck.mSelector(inSeqNum);
					}
					// Removing the key unblocks the slot for new purchases.
					mUpdateTagets.Remove(inSeqNum);
				}
				else {
					// Trying to display the items received in a chefstore box
					List<SCGameObject> lObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeStore, 3u, false);
					CSize lWinSize = SCUserInterfaceManager.Instance().GetUIScreenSize();
					CPoint lPoint = CGeometry.CPointMake(lWinSize.width/2.0f, lWinSize.height/2.0f);
					if(lObjects.Count > 0) {
						SCGameObject lFirstStoreObject = lObjects[0];
						if(lFirstStoreObject != null) {
							SCTileMapScene lTileMapScene = SCGameObjectManager.Instance.GetTileMapScene() as SCTileMapScene;
							SCTiledGameEntity lEntity = lFirstStoreObject.GetGameEntityRef() as SCTiledGameEntity;
							CPoint lPPoint = lFirstStoreObject.GetTilePosition();
							// The tile position is moved back by the entity's width and height
							// before it is turned into a screen point.
							lPPoint.x -= lEntity.GetDimension().width;
							lPPoint.y -= lEntity.GetDimension().height;
							CPoint lPos = lTileMapScene.GetTileMapInfo().PositionForTileCoord(lPPoint); 
							lPoint = lTileMapScene.GetScreenPoint(lPos);
						}
					}
					lGameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)lSlotInfo.mItermID);
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStorageCollectionUI(lGameEntity, lPoint, lSlotInfo.mSaleCount);
				}
			}			
		}
	}
	
	/*==========================================================*/
	// DELEGATE METHODS FOR NETWORKING
	/*==========================================================*/	
	
	public void ChefStoreRequestDidStart(object inObject)
	{
	}
	
	/// <summary>
	/// Handles every reply of the requests above: it reads message_type and message_data, then acts
	/// on the status and message type.
	/// </summary>
	public void ChefStoreRequestDidComplete(object inObject)
	{
		// The response is used without a null check, so it must be a dictionary.
		Dictionary<string, object> lServerResponse = inObject as Dictionary<string, object>;
		
		int lMessageType = 0;
		
		if(lServerResponse.ContainsKey("message_type")) {
			lMessageType = System.Convert.ToInt32(lServerResponse["message_type"]);
		}
		if(lServerResponse.ContainsKey("message_data")) {
			Dictionary<string, object> lMessageResponse = lServerResponse["message_data"] as Dictionary<string, object>;
			
			if(lMessageResponse.ContainsKey("status")) {
				int lStatus;
				int lSlotId = 0;
				
				lStatus = System.Convert.ToInt32(lMessageResponse["status"]);
				
				if(lMessageResponse.ContainsKey("slot_id")) {
					// Without slot_id the handlers act on slot 0.
					lSlotId = System.Convert.ToInt32(lMessageResponse["slot_id"]);
				}
				
				if(lStatus == (int)SC_MESSAGE_STATUS.SC_STATUS_SUCCESS) {
					switch (lMessageType) {
						
						// SCM_CHEFSTORE_SELL
					case (int)SC_MESSAGE_TYPE.SCM_CHEFSTORE_SELL:
						// On success the sold goods are taken from inventory, the slot is no
						// longer waiting and it gets the player's id and the server's record id.
						if (lSlotId >= 0 && lSlotId < mUnlockedSlotCount) {
							SCChefStoreSlotInfo lSlotInfo = mSaleSlotInfos[lSlotId];
							lSlotInfo.mIsSentToServer = false;
							lSlotInfo.mUserId = string.Empty;
							lSlotInfo.mUserId = SCUIDManager.Instance.GetUIDFromStore();
							lSlotInfo.mCreditedCoins = 0;
							SCGameEntity lGameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)lSlotInfo.mItermID);
							if (lGameEntity != null && lGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe) {
								SCGameStateManager.Instance.UseRecipe((uint)lSlotInfo.mItermID, lSlotInfo.mSaleCount);
								SCUserInterfaceManager.Instance().GetGameScene().UpdateOrderWheelOnTerrain();
							}
							else
							if (lGameEntity != null && lGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems) {
								SCGameStateManager.Instance.UseIngredient((uint)lSlotInfo.mItermID, lSlotInfo.mSaleCount);		
							}
							SCHintSystemManager.Instance().CheckAndResetIfShowingRecipeCookHint();
							
							if(lMessageResponse.ContainsKey("m_id")) {
								lSlotInfo.mMongoId = lMessageResponse["m_id"] as string;
							}
							
							// Call if there is anything registered for this event.
							if (mUpdateTagets.ContainsKey(lSlotId)) {
								SCChefStoreUpdateTarget lUpdateTarget = mUpdateTagets[lSlotId];
								if (lUpdateTarget.mSelector != null) {
									SCChefStoreUpdateTarget lUpdateCheck = lUpdateTarget;
									if (lUpdateCheck.mSelector != null) {
										lUpdateCheck.mSelector(lSlotId);
									}									
									mUpdateTagets.Remove(lSlotId);
								}
							}
						}
						break;
						// SCM_CHEFSTORE_SELL end
						
						
						// SCM_CHEFSTORE_REMOVE_ITEM
					case (int)SC_MESSAGE_TYPE.SCM_CHEFSTORE_REMOVE_ITEM:
						// The slot index is used without a range check here, so it must be below
						// the list length.
						SCChefStoreSlotInfo lRemovedSlotInfo = mSaleSlotInfos[lSlotId];
						// Only a slot waiting on a remove is cleared; a sold slot with a buyer
						// first has its sale recorded through UpdateChefStoreSellInfo.
						if (lRemovedSlotInfo.mIsSentToServer == true) {					
							if (lRemovedSlotInfo.mPurchasedUserId != string.Empty) {
								SCUserDetailsManager.Instance.UpdateChefStoreSellInfo(lRemovedSlotInfo);
							}
							lRemovedSlotInfo.mItermID = 0;
							lRemovedSlotInfo.mSaleCount = 0;
							lRemovedSlotInfo.mSalePrice = 0;
							lRemovedSlotInfo.mSaleTime = 0;
							lRemovedSlotInfo.mIsSentToServer = false;
							lRemovedSlotInfo.mSaleStatus = SCChefStoreSlotStates.eSCChefStoreSlotStateEmpty;
							lRemovedSlotInfo.mUserId = string.Empty;
							lRemovedSlotInfo.mCreditedCoins = 0;
							lRemovedSlotInfo.mPurchasedUserId = string.Empty;
							lRemovedSlotInfo.mPurchasedUserName = string.Empty;
							lRemovedSlotInfo.mPurchasedFBId = string.Empty;
							
							if (mUpdateTagets.ContainsKey(lSlotId)) {
								SCChefStoreUpdateTarget lUpdateTarget = mUpdateTagets[lSlotId];
								if (lUpdateTarget.mSelector != null) {
									SCChefStoreUpdateTarget lUpdateCheck = lUpdateTarget;
									if (lUpdateCheck.mSelector != null) {
										lUpdateCheck.mSelector(lSlotId);
									}									
									mUpdateTagets.Remove(lSlotId);
								}
							}
						}
						break;
	 					// SCM_CHEFSTORE_REMOVE_ITEM end
						
						
						// SCM_CHEFSTORE_CHECK_STATUS
					case (int)SC_MESSAGE_TYPE.SCM_CHEFSTORE_CHECK_STATUS:
						// The whole message data is loaded as the store's items.
						LoadChefStoreInfoFrom(lMessageResponse);
						break;
						// SCM_CHEFSTORE_CHECK_STATUS end
						
						// The buy reply is the food truck's message, answered as SCR_ (request + 100) as
						// SCFoodTruckManager reads it.
					case (int)SC_MESSAGE_TYPE.SCR_FOODTRUCK_BUY_ITEM:
						int lSeqNum = 0;
						if(lMessageResponse.ContainsKey("seq_num")) {
							lSeqNum = System.Convert.ToInt32(lMessageResponse["seq_num"]);
						}
						// BuyItemAtIndex acts only in strict mode; the key is removed here in
						// either mode, which unblocks the slot.
						BuyItemAtIndex(lSeqNum);
						mUpdateTagets.Remove(lSeqNum);
						break;
						
						// SCM_SET_CHEFSTORE_BALANCE
					case (int)SC_MESSAGE_TYPE.SCM_SET_CHEFSTORE_BALANCE:
						break;
						// SCM_SET_CHEFSTORE_BALANCE end
						
					default:
						break;
					}				
				}			
				else 
				if(lStatus == (int)SC_MESSAGE_STATUS.SC_STATUS_FAILED) {
					switch (lMessageType) {
						// SCM_CHEFSTORE_SELL
					case (int)SC_MESSAGE_TYPE.SCM_CHEFSTORE_SELL:
						// A failed sell is undone only for a slot still waiting on it: an alert is
						// shown and the slot is emptied, and inventory was never reduced.
						if (lSlotId >= 0 && lSlotId < mUnlockedSlotCount) {
							SCChefStoreSlotInfo lSlotInfo = mSaleSlotInfos[lSlotId];
							
							if (lSlotInfo.mIsSentToServer == true) {
								string lTitleString = "CHEF_STORE_ITEM_PLACE_FAILED";
								string lDescString = "CHEF_STORE_ITEM_PLACE_FAILED_DESC";
								string lTitle = CLocalizationManager.Instance().GetLocalizedStringForKey(lTitleString, string.Empty);
								string lDesc = CLocalizationManager.Instance().GetLocalizedStringForKey(lDescString, string.Empty);
								// When localization returns the key itself, English text is used
								// instead of the key.
								if(lTitle == lTitleString) {
									lTitleString = "Could not sell the item";
								}
								if(lDesc == lDescString) {
									lDescString = "The item has been credited back to your storage.";
								}
								SCUtilities.ShowAlertDialogForKey(lTitleString, lDescString);
								
								lSlotInfo.mItermID = 0;
								lSlotInfo.mSaleCount = 0;
								lSlotInfo.mSalePrice = 0;
								lSlotInfo.mSaleTime = 0;
								lSlotInfo.mSaleStatus = SCChefStoreSlotStates.eSCChefStoreSlotStateEmpty;
								lSlotInfo.mIsSentToServer = false;
								lSlotInfo.mCreditedCoins = 0;
								lSlotInfo.mUserId = string.Empty;
								lSlotInfo.mPurchasedUserId = string.Empty;
								lSlotInfo.mPurchasedUserName = string.Empty;
								lSlotInfo.mPurchasedFBId = string.Empty;
								
								// Call if there is anything registered for this event.
								if (mUpdateTagets.ContainsKey(lSlotId)) {
									SCChefStoreUpdateTarget lUpdateTarget = mUpdateTagets[lSlotId];
									if (lUpdateTarget.mSelector != null) {
										SCChefStoreUpdateTarget lUpdateCheck = lUpdateTarget;
										if (lUpdateCheck.mSelector != null) {
											lUpdateCheck.mSelector(lSlotId);
										}									
										mUpdateTagets.Remove(lSlotId);
									}
								}
							}
						}
						break;
						// SCM_CHEFSTORE_SELL end
						
						
						// case (int)SC_MESSAGE_TYPE.SCM_CHEFSTORE_REMOVE_ITEM
					case (int)SC_MESSAGE_TYPE.SCM_CHEFSTORE_REMOVE_ITEM:
						// An out-of-range slot id falls back to a new object whose flag is false,
						// so nothing below runs for it.
						SCChefStoreSlotInfo lSlotInfo1 = new SCChefStoreSlotInfo();
						if (lSlotId >= 0 && lSlotId < mSaleSlotInfos.Count) {
							lSlotInfo1 = mSaleSlotInfos[lSlotId];
						}
						else
						{
							lSlotInfo1.mIsSentToServer = false;
						}
						// A failed remove also empties the slot locally and calls its selector.
						if (lSlotInfo1.mIsSentToServer) {
							lSlotInfo1.mItermID = 0;
							lSlotInfo1.mSaleCount = 0;
							lSlotInfo1.mSalePrice = 0;
							lSlotInfo1.mSaleTime = 0;
							lSlotInfo1.mSaleStatus = SCChefStoreSlotStates.eSCChefStoreSlotStateEmpty;
							lSlotInfo1.mIsSentToServer = false;
							lSlotInfo1.mCreditedCoins = 0;
							lSlotInfo1.mUserId = string.Empty;
							lSlotInfo1.mPurchasedUserId = string.Empty;
							lSlotInfo1.mPurchasedUserName = string.Empty;
							lSlotInfo1.mPurchasedFBId = string.Empty;
							
							if (mUpdateTagets.ContainsKey(lSlotId)) {
								SCChefStoreUpdateTarget lUpdateTarget = mUpdateTagets[lSlotId];
								if (lUpdateTarget.mSelector != null) {
									SCChefStoreUpdateTarget lUpdateCheck = lUpdateTarget;
									if (lUpdateCheck.mSelector != null) {
										lUpdateCheck.mSelector(lSlotId);
									}									
									mUpdateTagets.Remove(lSlotId);
								}
							}
						}
						break;
						// case (int)SC_MESSAGE_TYPE.SCM_CHEFSTORE_REMOVE_ITEM end
						
						
						// case (int)SC_MESSAGE_TYPE.SCM_CHEFSTORE_CHECK_STATUS
					case (int)SC_MESSAGE_TYPE.SCM_CHEFSTORE_CHECK_STATUS:
						// A failed fetch leaves all slots unchanged and only calls and unregisters
						// the fetch selector.
						if (mUpdateTagets.ContainsKey(mUnlockedSlotCount)) {
							SCChefStoreUpdateTarget lUpdateTarget = mUpdateTagets[mUnlockedSlotCount];
							if (lUpdateTarget.mSelector != null) {
								SCChefStoreUpdateTarget lUpdateCheck = lUpdateTarget;
								if (lUpdateCheck.mSelector != null) {
									lUpdateCheck.mSelector(mUnlockedSlotCount);
								}									
								mUpdateTagets.Remove(mUnlockedSlotCount);
							}
						}
						break;
						// case (int)SC_MESSAGE_TYPE.SCM_CHEFSTORE_CHECK_STATUS end
						
						// SCM_FOODTRUCK_BUY_ITEM
					case (int)SC_MESSAGE_TYPE.SCR_FOODTRUCK_BUY_ITEM:
						int lSeqNum = 0;
						if(lMessageResponse.ContainsKey("seq_num")) {
							lSeqNum = System.Convert.ToInt32(lMessageResponse["seq_num"]);
						}
						
						// Failure of a strict purchase: the pending price is taken off, recorded
						// coins are converted, and the slot follows the server's sale_status.
						if (SCGameVariablesConfigManager.Instance().IsStrictPurchaseFromFoodTruck()) {
							if (lSeqNum < mUnlockedSlotCount) {
								SCChefStoreSlotInfo lBuySlotInfo = mSaleSlotInfos[lSeqNum];		
								SCChefStoreSlotStates lSaleStatus = SCChefStoreSlotStates.eSCChefStoreSlotStateEmpty;
								
								mAllPendingItemsPriceCount -= lBuySlotInfo.mSalePrice;
								if (mAllPendingItemsPriceCount < 0) {
									mAllPendingItemsPriceCount = 0;
								}
								if (lBuySlotInfo.mCreditedCoins > 0) {
									// Recorded coins are turned into their configured cash value,
									// which is added, and then the same coins are spent.
									int lCashEquivalent = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForCoins((uint)lBuySlotInfo.mCreditedCoins);
									
									SCUserDetailsManager.Instance.AddToCashCount(lCashEquivalent, true, false);
									SCUserDetailsManager.Instance.SpendCoins(lBuySlotInfo.mCreditedCoins);
									
									lBuySlotInfo.mCreditedCoins = 0;
								}   
								
								if (lMessageResponse.ContainsKey("sale_status")) {
									lSaleStatus = (SCChefStoreSlotStates)System.Convert.ToInt32(lMessageResponse["sale_status"]);
								} 
								
								// A missing sale_status counts as empty; a sold status marks the
								// slot as sold to someone else and records that buyer.
								if (lSaleStatus == SCChefStoreSlotStates.eSCChefStoreSlotStateEmpty) {
									lBuySlotInfo.mSaleStatus = SCChefStoreSlotStates.eSCChefStoreSlotStateEmpty;
								}
								else if (lSaleStatus == SCChefStoreSlotStates.eSCChefStoreSlotStateSold)
								{			
									lBuySlotInfo.mSaleStatus = SCChefStoreSlotStates.eSCChefStoreSlotStateSoldToOthers;

									if(lMessageResponse.ContainsKey("sold_to_user_id")){
										lBuySlotInfo.mPurchasedUserId = lMessageResponse["sold_to_user_id"] as string;
									}
									
									string lEncByrName = string.Empty;
									if(lMessageResponse.ContainsKey("name_e")) {
										lEncByrName = lMessageResponse["name_e"] as string;
									}
									
									// Here name_e is only URL-decoded, unlike the load path.
									if(lEncByrName.Length > 0) {
										lBuySlotInfo.mPurchasedUserName = SCUtilities.GetURLDecode(lEncByrName);
									}
									else if(lMessageResponse.ContainsKey("name")) {
										lBuySlotInfo.mPurchasedUserName = lMessageResponse["name"] as string;
									}
								}	
								// Call if there is anything registered for this event.
								if (mUpdateTagets.ContainsKey(lSeqNum)) {
									SCChefStoreUpdateTarget lUpdateTarget = mUpdateTagets[lSeqNum];
									if (lUpdateTarget.mSelector != null) {
										SCChefStoreUpdateTarget lUpdateCheck = lUpdateTarget;
										if (lUpdateCheck.mSelector != null) {
											lUpdateCheck.mSelector(lSeqNum);
										}		
										
										mUpdateTagets.Remove(lSeqNum);
									}
								}
							}			
						}
						// The key is removed whatever the mode or slot index, so the slot is
						// unblocked even when nothing else ran.
						mUpdateTagets.Remove(lSeqNum);
						break;
						// SCM_FOODTRUCK_BUY_ITEM end
						
						// SCM_SET_CHEFSTORE_BALANCE
					case (int)SC_MESSAGE_TYPE.SCM_SET_CHEFSTORE_BALANCE:
						break;
						// SCM_SET_CHEFSTORE_BALANCE end
						
					default:
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Has no body: a request that fails this way leaves its key in mUpdateTagets, blocking that
	/// slot until a reply, RemoveAllUpdateSelectors or DeleteInstance removes it.
	/// </summary>
	public void ChefStoreRequestDidFail(object inObject)
	{
	}

	/// <summary>
	/// Sends an analytics event for a purchase, choosing the discount event when the price is far
	/// enough below the item's full value.
	/// </summary>
	private void SendItemBoughtEvent(SCGameEntity inEntity, SCChefStoreSlotInfo inItemInfo)
	{
		bool lThresholdCondition = false;
		
		if(SCGameVariablesConfigManager.Instance().GetShouldShowFoodTruckDiscountPercent_New() > 0) {
			int lActualPrice = inEntity.GetMaximumSalePrice();
			int lActualTotalPrice = lActualPrice*inItemInfo.mSaleCount;
			// Discount is the percent below full value, rounded up; for example a maximum price of
			// 10 for 5 items gives 50, and a sale price of 40 gives 20 percent.
			int lDiscountPercent = (int)System.Math.Ceiling((((lActualTotalPrice - inItemInfo.mSalePrice) * 100.0f)/lActualTotalPrice));
			int lMinPercent = SCGameVariablesConfigManager.Instance().GetFoodTruckMinimumDiscountPercent();
			
			// Condition for percent discount
			if(lDiscountPercent >= lMinPercent) {
				lThresholdCondition = true;
			}
		}
		
		SCGameEntityTypes lEntityType = inEntity.GetEntityType();
		if(lThresholdCondition) {
			SCEventManager.Instance.SendChefsStore_FoodTruckItemBoughtAtDiscountEvent(inEntity.GetEntityName(),inItemInfo.mSaleCount,inItemInfo.mSalePrice, (int)lEntityType);
		}
		else {
			SCEventManager.Instance.SendChefsStore_FoodTruckItemBoughtEvent(inEntity.GetEntityName(),inItemInfo.mSaleCount,inItemInfo.mSalePrice, (int)lEntityType);
		}
	}
}
}

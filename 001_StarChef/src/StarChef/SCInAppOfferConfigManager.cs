/*
 * Keeps the in-app offer catalogue parsed from server JSON: regular offer packs, promo packs,
 * booster packs, personal packs and personal segments, each in its own list on one shared
 * instance. The Load methods fill these lists and tag packs with the source and source id they
 * came from. The Get and Is methods search the lists linearly by id, level or type, and several
 * return the first match, so the order in which packs are added decides which pack wins a tie. The
 * Post methods send a pack's segment id and the player's current balances to the server.
 */
using System.Collections.Generic;

namespace StarChef
{
	public class SCInAppOfferConfigManager
	{
		private static readonly SCInAppOfferConfigManager instance = new SCInAppOfferConfigManager();

		/// <summary>
		/// Main offer list, searched by most lookups. LoadComboPacksFromJson rebuilds it and
		/// LoadStarterPacksFromJson appends to it.
		/// </summary>
		List<SCOfferStore>		mOfferStoreList;
		List<SCOfferStore> 		mPersonalOfferPacks;
		List<SCBoosterPackInfo> mBoosterPackInfos;
		List<SCOfferSegment> 	mPersonalOfferSegments;
		/// <summary>
		/// Filled only by LoadPromoPacksFromJson. GetOfferStoreDetailsForID falls back to this list
		/// when the main list has no match.
		/// </summary>
		List<SCOfferStore>		mPromoOfferStoreList;

		private SCInAppOfferConfigManager()
		{
			mOfferStoreList = new List<SCOfferStore>();
			mPersonalOfferPacks = new List<SCOfferStore>();
			mBoosterPackInfos = new List<SCBoosterPackInfo>();
			mPersonalOfferSegments = new List<SCOfferSegment>();
			mPromoOfferStoreList = new List<SCOfferStore>();
		}

		~SCInAppOfferConfigManager()
		{
			mOfferStoreList.Clear();
			mBoosterPackInfos.Clear();
			mPersonalOfferPacks.Clear();
			mPersonalOfferSegments.Clear();
			mPromoOfferStoreList.Clear();
		}


		public static SCInAppOfferConfigManager Instance
		{
			get
			{
				return instance;
			}
		}

		/// <summary>
		/// Returns the live list, not a copy, so changes the caller makes alter the manager's
		/// booster data.
		/// </summary>
		public List<SCBoosterPackInfo> GetBoosterPackInfos()
		{
			return mBoosterPackInfos;
		}

		private void DeleteInstance()
		{
			mOfferStoreList.Clear();
			mPersonalOfferPacks.Clear();
			mBoosterPackInfos.Clear();
			mPersonalOfferSegments.Clear();
			mPromoOfferStoreList.Clear();
		}

		/// <summary>
		/// Clears every list, promo packs included, before reading. Starter packs are read from
		/// "offer_packs" only when GetShouldShowStarterPackFromRobinhood is false or
		/// GetShouldShowOfferPacksTab is above 0, and they land in the main list that was just
		/// emptied. Booster packs, personal packs and personal segments each get a fresh list,
		/// which stays empty when its key is missing.
		/// </summary>
		public void InitFromJSON(Dictionary<string, object> inJsonValue)
		{
			DeleteInstance();
			if(inJsonValue != null)
			{
				if(!SCGameVariablesConfigManager.Instance().GetShouldShowStarterPackFromRobinhood() || SCGameVariablesConfigManager.Instance().GetShouldShowOfferPacksTab()>0)
				{
					LoadStarterPacksFromJson(inJsonValue);
				}

				mBoosterPackInfos = new List<SCBoosterPackInfo>();
				if(inJsonValue.ContainsKey("booster_p_infs"))
				{
					List<object> boosterPackInfosArray = inJsonValue["booster_p_infs"] as List<object>;
					for(int i= 0; i<boosterPackInfosArray.Count; i++)
					{
						Dictionary<string, object> boosterPackInfoJsonDict = boosterPackInfosArray[i] as Dictionary<string,object>;
						
						SCBoosterPackInfo boosterPackInfo = new SCBoosterPackInfo();
						boosterPackInfo.LoadFromJson(boosterPackInfoJsonDict);
						mBoosterPackInfos.Add(boosterPackInfo);
					}
				}
				
				mPersonalOfferPacks = new List<SCOfferStore>();
				if(inJsonValue.ContainsKey("prsnl_pcks"))
				{
					List<object> offerPacksArray = inJsonValue["prsnl_pcks"] as List<object>;
					for(int i= 0; i<offerPacksArray.Count; i++)
					{
						Dictionary<string, object> offerStoreJsonDict = offerPacksArray[i] as Dictionary<string,object>;
						
						SCOfferStore offerStore = new SCOfferStore();
						offerStore.InitFromJSON(offerStoreJsonDict);
						mPersonalOfferPacks.Add(offerStore);
					}
				}


				mPersonalOfferSegments = new List<SCOfferSegment>();
				if(inJsonValue.ContainsKey("prsnl_pck_sgmnts"))
				{
					
					List<object> offerSegmentArray = inJsonValue["prsnl_pck_sgmnts"] as List<object>;
					for(int i= 0; i<offerSegmentArray.Count; i++)
					{
						Dictionary<string, object> offerSegmentJsonDict = offerSegmentArray[i] as Dictionary<string,object>;
						
						SCOfferSegment offerSegment = new SCOfferSegment();
						offerSegment.LoadFromJson(offerSegmentJsonDict);
						mPersonalOfferSegments.Add(offerSegment);
					}
				}
			}
		}

		/// <summary>
		/// Searches the main list first and the promo list second, so an id present in both
		/// resolves to the main-list pack. Returns null when neither list has the id.
		/// </summary>
		public SCOfferStore GetOfferStoreDetailsForID(string inID)
		{
			SCOfferStore offerStore = null;
			for(int i =0; i < mOfferStoreList.Count; ++i)
			{
				if(mOfferStoreList[i].GetOfferStoreID() == inID)
				{
					offerStore = mOfferStoreList[i];
					break;
				}
			}

			if(offerStore == null)
			{
				for(int i =0; i < mPromoOfferStoreList.Count; ++i)
				{
					if(mPromoOfferStoreList[i].GetOfferStoreID() == inID)
					{
						offerStore = mPromoOfferStoreList[i];
						break;
					}
				}
			}

			return offerStore;
		}

		/// <summary>
		/// Offer type 1 marks a general offer here. Matching packs are returned in main-list order.
		/// </summary>
		public List<SCOfferStore> GetGeneralOfferStores()
		{
			List<SCOfferStore> generalOfferStore = new List<SCOfferStore>();
			for(int i=0; i<mOfferStoreList.Count; ++i)
			{
				if(mOfferStoreList[i].GetOfferType() == 1u)
				{
					generalOfferStore.Add(mOfferStoreList[i]);
				}
			}
			return generalOfferStore;
		}

		/// <summary>
		/// Each pack decides whether it has the key, and matches keep main-list order.
		/// </summary>
		public List<SCOfferStore> GetOfferStoresWithLanguageKey(string inLanguageKey)
		{
			List<SCOfferStore> generalOfferStore = new List<SCOfferStore>();
			for(int i=0; i<mOfferStoreList.Count; ++i)
			{
				if(mOfferStoreList[i].DoesLanguageKeyExist(inLanguageKey))
				{
					generalOfferStore.Add(mOfferStoreList[i]);
				}
			}
			return generalOfferStore;
		}

		/// <summary>
		/// Lists main-list ids only. Promo ids come from GetAvailablePromoPackIds.
		/// </summary>
		public List<string> GetAvailablePackIds()
		{
			List<string> availablePackIds = new List<string>();
			for(int i=0; i<mOfferStoreList.Count; i++)
			{
				availablePackIds.Add(mOfferStoreList[i].GetOfferStoreID());
			}
			return availablePackIds;
		}

		public List<string> GetAvailablePromoPackIds()
		{
			List<string> availablePackIds = new List<string>();
			for(int i=0; i<mPromoOfferStoreList.Count; i++)
			{
				availablePackIds.Add(mPromoOfferStoreList[i].GetOfferStoreID());
			}
			return availablePackIds;
		}

		/// <summary>
		/// Exact match on the unlock level, so packs with unlock level 0 match only a query for 0.
		/// </summary>
		public bool IsOfferExistForLevel(uint inLevelNumber)
		{
			bool doesOfferExistForLevel = false;
			for(int i=0; i<mOfferStoreList.Count; i++)
			{
				if(mOfferStoreList[i].GetOfferPackUnlockAtLevel() == inLevelNumber)
				{
					doesOfferExistForLevel = true;
					break;
				}
			}
			return doesOfferExistForLevel;
		}

		/// <summary>
		/// Membership test on the main list only, so an id held only by a promo pack returns false.
		/// </summary>
		public bool IsOfferExist(string inOfferId)
		{
			bool doesOfferExistForLevel = false;
			for(int i=0; i<mOfferStoreList.Count; i++)
			{
				if(mOfferStoreList[i].GetOfferStoreID() == inOfferId)
				{
					doesOfferExistForLevel = true;
					break;
				}
			}
			return doesOfferExistForLevel;
		}

		/// <summary>
		/// Returns the id of the first pack of any type that unlocks at that level, or an empty
		/// string.
		/// </summary>
		public string GetPackIdForLevel(uint inLevelNumber)
		{
			string packIdForLevel = string.Empty;
			for(int i=0; i<mOfferStoreList.Count; i++)
			{
				if(mOfferStoreList[i].GetOfferPackUnlockAtLevel() == inLevelNumber)
				{
					packIdForLevel = mOfferStoreList[i].GetOfferStoreID();
					break;
				}
			}
			return packIdForLevel;
		}

		/// <summary>
		/// Works like GetPackIdForLevel but also requires offer type 0, so a general pack at the
		/// same level is skipped.
		/// </summary>
		public string GetStarterPackIdForLevel(uint inLevelNumber)
		{
			string packIdForLevel = string.Empty;
			for(int i=0; i<mOfferStoreList.Count; i++)
			{
				if(mOfferStoreList[i].GetOfferPackUnlockAtLevel() == inLevelNumber && mOfferStoreList[i].GetOfferType() == 0u)
				{
					packIdForLevel = mOfferStoreList[i].GetOfferStoreID();
					break;
				}
			}
			return packIdForLevel;
		}

		/// <summary>
		/// This method and GetAllNonLevelBasedPackIds treat an unlock level of 0 as not tied to a
		/// level.
		/// </summary>
		public bool IsAnyNonLevelBasedOfferExist()
		{
			bool isNonLevelBasedOfferExist = false;
			for(int i=0; i<mOfferStoreList.Count; i++)
			{
				if(mOfferStoreList[i].GetOfferPackUnlockAtLevel() == 0)
				{
					isNonLevelBasedOfferExist = true;
					break;
				}
			}
			return isNonLevelBasedOfferExist;
		}

		public List<string> GetAllNonLevelBasedPackIds()
		{
			List<string> nonLevelBasedPackIds = new List<string>();
			for(int i=0; i<mOfferStoreList.Count; i++)
			{
				if(mOfferStoreList[i].GetOfferPackUnlockAtLevel() == 0)
				{
					nonLevelBasedPackIds.Add(mOfferStoreList[i].GetOfferStoreID());
				}
			}
			return nonLevelBasedPackIds;
		}

		/// <summary>
		/// The loop does not break, so the result is true if any pack with that id has type 0.
		/// </summary>
		public bool IsStarterPack(string inProductId)
		{
			bool isStarterPack = false;
			for(int i=0; i<mOfferStoreList.Count; i++)
			{
				if(mOfferStoreList[i].GetOfferStoreID() == inProductId && mOfferStoreList[i].GetOfferType() == 0u)
				{
					isStarterPack = true;
				}
			}
			return isStarterPack;
		}

		/// <summary>
		/// Uses the first pack with the id. Because of load order, an active pack comes before a
		/// language-keyed or normal one.
		/// </summary>
		public bool IsComboOffer(string inProductId)
		{
			bool isComboOffer = false;
			for(int i=0; i<mOfferStoreList.Count; i++)
			{
				if(mOfferStoreList[i].GetOfferStoreID() == inProductId)
				{
					isComboOffer = mOfferStoreList[i].IsComboOffer();
					break;
				}
			}
			return isComboOffer;
		}
		
		/// <summary>
		/// Keeps the type of the last matching pack. Returns 0 when no pack has the id, which is
		/// the same value the starter checks test for.
		/// </summary>
		public uint GetOfferPackTpye(string inProductId)
		{
			uint offerPackType = 0u;
			for(int i=0; i<mOfferStoreList.Count; i++)
			{
				if(mOfferStoreList[i].GetOfferStoreID() == inProductId)
				{
					offerPackType = mOfferStoreList[i].GetOfferType();
				}
			}
			return offerPackType;
		}

		public List<string> GetAllGeneralOfferPackIds()
		{
			List<string> generalPackIds = new List<string>();
			for(int i=0; i<mOfferStoreList.Count; i++)
			{
				if(mOfferStoreList[i].GetOfferType() == 1u)
				{
					generalPackIds.Add(mOfferStoreList[i].GetOfferStoreID());
				}
			}
			return generalPackIds;
		}
		
		/// <summary>
		/// Never returns null. When no id matches, the caller gets a freshly constructed default
		/// SCBoosterPackInfo.
		/// </summary>
		public SCBoosterPackInfo GetBoosterPackInfo(int inId)
		{
			SCBoosterPackInfo boosterPackInfo = new SCBoosterPackInfo();
			foreach(SCBoosterPackInfo packInfo in mBoosterPackInfos)
			{
				if(packInfo.GetId() == inId)
				{
					boosterPackInfo = packInfo;
					break;
				}
			}
			return boosterPackInfo;
		}
		
		/// <summary>
		/// Uses the same fallback as GetBoosterPackInfo: an unmatched id yields a new default
		/// SCOfferStore. Null entries in the list are skipped.
		/// </summary>
		public SCOfferStore GetPersonalOfferPack(int inID)
		{
			SCOfferStore personalOfferPack = new SCOfferStore();
			foreach(SCOfferStore packInfo in mPersonalOfferPacks)
			{
				if(packInfo != null && packInfo.GetOfferID() == inID)
				{
					personalOfferPack = packInfo;
					break;
				}
			}
			return personalOfferPack;
		}
		
		/// <summary>
		/// Walks from the end and takes the first segment whose level is at most inLevel, which is
		/// the highest qualifying one when levels ascend. Example: with levels 1, 10 and 20,
		/// inLevel 15 gives the level-10 segment and inLevel 0 gives a new default segment.
		/// </summary>
		public SCOfferSegment GetPersonalOfferSegment(int inLevel)
		{
			SCOfferSegment offerSegment = new SCOfferSegment();
			for(int i = mPersonalOfferSegments.Count-1; i >=0 ; i--)
			{
				if(mPersonalOfferSegments[i].GetLevel() <= inLevel)
				{
					offerSegment = mPersonalOfferSegments[i];
					break;
				}
			}
			return offerSegment;
		}

		//POST OFFER DATA TO SERVER 
		
		public void PostOfferInfoToServerOfId(string inId, int inState)
		{
			// Only ids found in the main or promo lists are posted. An unknown id sends nothing.
			SCOfferStore offerInfo = GetOfferStoreDetailsForID(inId);
			
			if(offerInfo != null)
			{
				Dictionary<string, object> requestInfo = new Dictionary<string, object>();
				int cash = SCUserDetailsManager.Instance.GetCashCount();
				int coins = SCUserDetailsManager.Instance.GetCoinsCount();
				int xp = SCUserDetailsManager.Instance.GetXpCount();
				int goodies = SCUserDetailsManager.Instance.GetGoodiesCount();
				
				string segmentId = offerInfo.GetOfferSegmentID();
				
				// The payload pairs the pack's segment id and the given state with the player's
				// cash, coins, xp and goodies, read just above at the moment of the call.
				requestInfo.Add("tar_id", segmentId);
				requestInfo.Add("state", inState);
				requestInfo.Add("cash", cash);
				requestInfo.Add("coin", coins);
				requestInfo.Add("xp", xp);
				requestInfo.Add("goodies", goodies);
				
				SCNetworkInterface.Instance().PostRequest(	requestInfo, 
				                                         	SC_MESSAGE_TYPE.SCM_INAPP_PACK_STATE, 
				                                         	null, 
				                                         	null,
				                                         	null,
				                                         	null,
				                                          	false);
			}
		}
		
		public void PostBoosterInfoToServerOfId(int inId, int inState)
		{
			// GetBoosterPackInfo falls back to a default object rather than null, so this posts
			// even for an unknown id, carrying whatever segment id a default booster reports.
			SCBoosterPackInfo offerInfo = GetBoosterPackInfo(inId);
			
			if(offerInfo != null)
			{
				Dictionary<string, object> requestInfo = new Dictionary<string, object>();
				int cash = SCUserDetailsManager.Instance.GetCashCount();
				int coins = SCUserDetailsManager.Instance.GetCoinsCount();
				int xp = SCUserDetailsManager.Instance.GetXpCount();
				int goodies = SCUserDetailsManager.Instance.GetGoodiesCount();
				
				string segmentId = offerInfo.GetOfferSegmentId();
				
				requestInfo.Add("tar_id", segmentId);
				requestInfo.Add("state", inState);
				requestInfo.Add("cash", cash);
				requestInfo.Add("coin", coins);
				requestInfo.Add("xp", xp);
				requestInfo.Add("goodies", goodies);
				
				SCNetworkInterface.Instance().PostRequest(	requestInfo, 
				                                         	SC_MESSAGE_TYPE.SCM_INAPP_PACK_STATE, 
				                                         	null, 
				                                         	null,
				                                         	null,
				                                         	null,
				                                          	false);
			}
		}		
		
		public void LoadBoosterPacksFromJson(Dictionary<string, object> inJsonValue, int offerSource = 0, int offerSourceId = -1)
		{
			// Empties the existing booster list and refills it, where InitFromJSON swaps in a new
			// list. Every loaded entry is tagged with the given source and source id, which
			// default to 0 and -1.
			mBoosterPackInfos.Clear();
			if(inJsonValue.ContainsKey("booster_p_infs"))
			{
				List<object> boosterPackInfosArray = inJsonValue["booster_p_infs"] as List<object>;
				for(int i= 0; i<boosterPackInfosArray.Count; i++)
				{
					Dictionary<string, object> boosterPackInfoJsonDict = boosterPackInfosArray[i] as Dictionary<string,object>;
					
					SCBoosterPackInfo boosterPackInfo = new SCBoosterPackInfo();
					boosterPackInfo.LoadFromJson(boosterPackInfoJsonDict);
					
					boosterPackInfo.SetOfferSource(offerSource);
					boosterPackInfo.SetOfferSourceId(offerSourceId);
					
					mBoosterPackInfos.Add(boosterPackInfo);
				}
			}
		}

		public void LoadOrderDeliveryOfferFromJson(Dictionary<string, object> inJsonValue, int offerSource = 0, int offerSourceId = -1)
		{
			// Every entry loads into the single order-delivery object held by
			// SCUserDetailsManager, so with several entries the later ones overwrite fields set by
			// earlier ones. The purchased time is reset to 0.0 after each load.
			SCUserOrderDeliveryOfferInfo userOrderDeliveryOfferInfo = SCUserDetailsManager.Instance.GetOrderDeliveryOfferInfo();
			if(inJsonValue.ContainsKey("ordr_dlvy_inf"))
			{
				List<object> orderDelivaryInfoArray = inJsonValue["ordr_dlvy_inf"] as List<object>;
				for(int i= 0; i<orderDelivaryInfoArray.Count; i++)
				{
					Dictionary<string, object> orderDelivaryInfoJsonDict = orderDelivaryInfoArray[i] as Dictionary<string,object>;
					
					userOrderDeliveryOfferInfo.LoadFromJson(orderDelivaryInfoJsonDict);
					userOrderDeliveryOfferInfo.SetPurchasedTime(0.0);
				}
			}
		}

		/// <summary>
		/// Combo packs must load first. LoadComboPacksFromJson clears the main list, and
		/// LoadStarterPacksFromJson then appends the starter packs after the combo packs.
		/// </summary>
		public void LoadOfferPacksFromJson(Dictionary<string, object> inJsonValue, int offerSource = 0, int offerSourceId = -1)
		{
			LoadComboPacksFromJson(inJsonValue, offerSource, offerSourceId);
			LoadStarterPacksFromJson(inJsonValue, offerSource, offerSourceId);
		}
		
		/// <summary>
		/// Appends to the main list and never clears it. The grouping puts active packs ahead of
		/// the others, so first-match lookups such as GetPackIdForLevel and IsComboOffer prefer
		/// them.
		/// </summary>
		public void LoadStarterPacksFromJson(Dictionary<string, object> inJsonValue, int offerSource = 0, int offerSourceId = -1)
		{
			List<SCOfferStore> activeOfferPacks = new List<SCOfferStore>();
			List<SCOfferStore> languageOfferPacks = new List<SCOfferStore>();
			List<SCOfferStore> normalOfferPacks = new List<SCOfferStore>();
			
			if(inJsonValue.ContainsKey("offer_packs"))
			{
				List<object> offerPacksArray = inJsonValue["offer_packs"] as List<object>;
				if(offerPacksArray != null)
				{
					for(int i= 0; i<offerPacksArray.Count; i++)
					{
						Dictionary<string, object> offerStoreJsonDict = offerPacksArray[i] as Dictionary<string,object>;
						if(offerStoreJsonDict != null)
						{
							SCOfferStore offerStore = new SCOfferStore();
							offerStore.InitFromJSON(offerStoreJsonDict);
							
							offerStore.SetOfferSource(offerSource);
							offerStore.SetOfferSourceId(offerSourceId);
							
							// A pack counts as active only when its start time and duration are
							// both positive. A pack with language keys but no active window goes
							// to the language group.
							if(offerStore.GetOfferActiveStartTime() > 0 && offerStore.GetOfferActiveDuration() > 0 )
							{
								// Active Packs
								activeOfferPacks.Add(offerStore);
							}
							else if(offerStore.GetOfferLanguageKeys().Count > 0)
							{
								// Language Packs
								languageOfferPacks.Add(offerStore);
							}
							else
							{
								// Normal Packs
								normalOfferPacks.Add(offerStore);
							}
						}
					}
				}
			}
			
			//Must be added in this order Active > Language > Normal
			mOfferStoreList.AddRange(activeOfferPacks);
			mOfferStoreList.AddRange(languageOfferPacks);
			mOfferStoreList.AddRange(normalOfferPacks);
		}


		public void LoadComboPacksFromJson(Dictionary<string, object> inJsonValue, int offerSource = 0, int offerSourceId = -1)
		{
			List<SCOfferStore> activeOfferPacks = new List<SCOfferStore>();
			List<SCOfferStore> languageOfferPacks = new List<SCOfferStore>();
			List<SCOfferStore> normalOfferPacks = new List<SCOfferStore>();
			
			// Clears the main list when either key is present, so a payload with only
			// "offer_packs" still empties it before the starter packs are appended. With neither
			// key, the list is left untouched.
			if(inJsonValue.ContainsKey("offer_packs") ||  inJsonValue.ContainsKey("combo_offer_packs"))
			{
				mOfferStoreList.Clear();
			}
			
			if(inJsonValue.ContainsKey("combo_offer_packs"))
			{
				List<object> offerPacksArray = inJsonValue["combo_offer_packs"] as List<object>;
				if(offerPacksArray != null)
				{
					for(int i= 0; i<offerPacksArray.Count; i++)
					{
						Dictionary<string, object> offerStoreJsonDict = offerPacksArray[i] as Dictionary<string,object>;
						if(offerStoreJsonDict != null)
						{
							SCOfferStore offerStore = new SCOfferStore();
							offerStore.InitFromJSON(offerStoreJsonDict);
							
							offerStore.SetOfferSource(offerSource);
							offerStore.SetOfferSourceId(offerSourceId);
							
							if(offerStore.GetOfferActiveStartTime() > 0 && offerStore.GetOfferActiveDuration() > 0 )
							{
								// Active Packs
								activeOfferPacks.Add(offerStore);
							}
							else if(offerStore.GetOfferLanguageKeys().Count > 0)
							{
								// Language Packs
								languageOfferPacks.Add(offerStore);
							}
							else
							{
								// Normal Packs
								normalOfferPacks.Add(offerStore);
							}
						}
					}
				}
			}
			
			//Must be added in this order Active > Language > Normal
			mOfferStoreList.AddRange(activeOfferPacks);
			mOfferStoreList.AddRange(languageOfferPacks);
			mOfferStoreList.AddRange(normalOfferPacks);
		}
		
		
		
		
		/// <summary>
		/// Clears the promo list under the same two-key rule as LoadComboPacksFromJson but reads
		/// only "combo_offer_packs". Packs are appended in JSON order, with no active or language
		/// grouping.
		/// </summary>
		public void LoadPromoPacksFromJson(Dictionary<string, object> inJsonValue, int offerSource = 0, int offerSourceId = -1)
		{
			List<SCOfferStore> activeOfferPacks = new List<SCOfferStore>();
			List<SCOfferStore> languageOfferPacks = new List<SCOfferStore>();
			List<SCOfferStore> normalOfferPacks = new List<SCOfferStore>();
			
			if(inJsonValue.ContainsKey("offer_packs") ||  inJsonValue.ContainsKey("combo_offer_packs"))
			{
				mPromoOfferStoreList.Clear();
			}
			
			if(inJsonValue.ContainsKey("combo_offer_packs"))
			{
				List<object> offerPacksArray = inJsonValue["combo_offer_packs"] as List<object>;
				if(offerPacksArray != null)
				{
					for(int i= 0; i<offerPacksArray.Count; i++)
					{
						Dictionary<string, object> offerStoreJsonDict = offerPacksArray[i] as Dictionary<string,object>;
						if(offerStoreJsonDict != null)
						{
							SCOfferStore offerStore = new SCOfferStore();
							offerStore.InitFromJSON(offerStoreJsonDict);
							
							offerStore.SetOfferSource(offerSource);
							offerStore.SetOfferSourceId(offerSourceId);
							
							mPromoOfferStoreList.Add(offerStore);
						}
					}
				}
			}
		}
	}
}

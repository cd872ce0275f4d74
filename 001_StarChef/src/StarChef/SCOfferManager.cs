/*
 * Coordinates booster packs and store offers for the current player. Listeners register one
 * CSelector per target object, and BoosterPackOfferDidEnd calls them all. EnableBoosterPack either
 * extends a pack that is already active or purchased, or starts one and applies its effect to
 * cooking stations, pending orders or farm items by pack type; BoosterPackPurchaseDidComplete and
 * LoadSegmentTargetGoodyBoosterPack both end in it. The remaining methods pick a daily personal
 * offer pack from the player's cash, coins and goodies, and a combo offer pack from the general
 * offer stores, storing each choice on the player's details.
 */
using UnityEngine;
using System.Collections.Generic;
using Neuron;

namespace StarChef
{
	public class SCOfferManager
	{
		/// <summary>
		/// Holds one end-of-offer callback per target; keys are compared by the target object's own
		/// equality.
		/// </summary>
		Dictionary <object, CSelector>	mBoosterPackOfferDidEndSelectors;
		private static SCOfferManager instance;

		public SCOfferManager()
		{
			mBoosterPackOfferDidEndSelectors = new Dictionary <object, CSelector>();
		}

		/// <summary>
		/// Created on first read, then reused.
		/// </summary>
		public static SCOfferManager Instance
		{
			get
			{
				if(instance == null)
				{
					instance = new SCOfferManager();
				}

				return instance;
			}
		}

		~SCOfferManager()
		{
			mBoosterPackOfferDidEndSelectors.Clear();
		}

		/// <summary>
		/// Registering a target again replaces its earlier selector, so each target gets at most
		/// one call per BoosterPackOfferDidEnd.
		/// </summary>
		public void SetBoosterPackOfferDidEndTarget(object inTarget, CSelector inSelector)
		{
			if (mBoosterPackOfferDidEndSelectors.ContainsKey(inTarget))
			{
				mBoosterPackOfferDidEndSelectors[inTarget] = inSelector;
			}
			else
			{
				mBoosterPackOfferDidEndSelectors.Add(inTarget, inSelector);
			}
		}

		public void RemoveBoosterPackOfferDidEndTarget(object inTarget)
		{
			if (mBoosterPackOfferDidEndSelectors.ContainsKey(inTarget))
			{
				mBoosterPackOfferDidEndSelectors.Remove(inTarget);
			}
		}

		/// <summary>
		/// Calls every registered selector, skipping null ones, in dictionary enumeration order; a
		/// callback must not register or remove targets while this runs, since changing a
		/// Dictionary inside its foreach throws.
		/// </summary>
		public void BoosterPackOfferDidEnd()
		{
			foreach (KeyValuePair<object, CSelector> lPair in mBoosterPackOfferDidEndSelectors)
			{
				CSelector lSelector = lPair.Value;
				if (lSelector != null)
				{
					lSelector ();
				}
			}
		}

		/// <summary>
		/// A null info is ignored. The first branch handles a pack that is already active or
		/// bought; it changes only the timing and does not apply the per-type effects below.
		/// </summary>
		public void EnableBoosterPack(SCUserBoosterPackInfo inBoosterPackInfo)
		{
			if(inBoosterPackInfo != null)
			{
				if(inBoosterPackInfo.IsActive() || inBoosterPackInfo.HasPurchased())
				{
					// The time left on the current term, truncated to int, plus the extension
					// becomes the new duration, counted from now. A pack bought at 1000 for 600,
					// with now at 1300, has 300 left; a 3600 extension gives 3900, ending at 5200.
					double lPurchasedTillNow = inBoosterPackInfo.GetPurchasedTime() + inBoosterPackInfo.GetActiveDuration() - SCGameTimeManager.Instance().GetCurrentTime();
					int lTotalDuration = (int)lPurchasedTillNow + inBoosterPackInfo.GetActiveDurationExt();
					inBoosterPackInfo.SetActiveDuration(lTotalDuration);
					inBoosterPackInfo.SetShownExtentendDialog(false);
					SCVIPManager.Instance.SetHasBoosterPackExtended(true);
					inBoosterPackInfo.SetPurchasedTime(SCGameTimeManager.Instance().GetCurrentTime());
				}
				else
				{
					// A fresh pack starts now and applies a one-time effect chosen by type: 2
					// shortens ongoing cooking, 3 and 4 change pending orders, and 5 and 6 refresh
					// farm items.
					inBoosterPackInfo.SetPurchasedTime(SCGameTimeManager.Instance().GetCurrentTime());
					if(inBoosterPackInfo.IsOfType(2))
					{
						List <SCGameObject> lGameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityType(SCGameEntityTypes.eSCGameEntityTypeAppliance);
						for(int lGCounter = 0; lGCounter < lGameObjects.Count; lGCounter++)
						{
							SCCookingStationObject lCookingStationObject = lGameObjects[lGCounter] as SCCookingStationObject;
							if(lCookingStationObject != null)
							{
								SCGameEntity lCookingStationEntity = lCookingStationObject.GetGameEntityRef();
								if((lCookingStationEntity.GetEntitySubType() == 1) || (lCookingStationEntity.GetEntitySubType() == 5))
								{
									for(int lSCounter = 0; lSCounter < lCookingStationObject.GetSlotCookInfos().Count; lSCounter++)
									{
										SCSlotCookInfo lSlotCookInfo = lCookingStationObject.GetSlotCookInfos()[lSCounter];
										if(lSlotCookInfo != null)
										{
											// Only unlocked slots with a selected recipe that are
											// cooking, either started or half done, are shortened.
											if(lSlotCookInfo.mIsUnlocked && lSlotCookInfo.mTotalCookTime > 0 && lSlotCookInfo.mSelectedRecipeID > 0)
											{
												if(lSlotCookInfo.mCookState == SCCookStates.eSCCookStateStarted || lSlotCookInfo.mCookState == SCCookStates.eSCCookStateHalfDone)
												{
													// Remaining time is total minus elapsed, and the
													// total then drops by what GetReducedValue takes
													// off. With a total of 600, a start at 1000 and now
													// at 1200, 400 remain; if GetReducedValue(400) is
													// 200, the total becomes 400 and cooking ends at
													// 1400 instead of 1600. Slots with nothing left are
													// untouched.
													int lBaseRemainingTime = (int)lSlotCookInfo.mTotalCookTime - (int)(SCGameTimeManager.Instance().GetCurrentTime() - (int)lSlotCookInfo.mCookStartTime);
													if(lBaseRemainingTime > 0)
													{
														lSlotCookInfo.mTotalCookTime -= (uint)(lBaseRemainingTime - inBoosterPackInfo.GetReducedValue(lBaseRemainingTime));
													}
												}
											}
										}
									}
								}
							}
						}
					}
					else if(inBoosterPackInfo.IsOfType(3) || inBoosterPackInfo.IsOfType(4))
					{
						List <SCOrder> lPendingOrder = SCOrderManager.Instance.GetPendingOrders(SCApplianceSubTypes.eSCApplianceOrderWheel);
						List <SCOrder> lGPendingOrder = SCOrderManager.Instance.GetPendingOrders(SCApplianceSubTypes.eSCApplianceGardenOrderWheel);
						// Orders from both the regular and the garden order wheel are included;
						// types 3 and 4 are tested separately, so a pack matching both changes
						// coins and XP.
						lPendingOrder.AddRange(lGPendingOrder);
						for(int lOCounter = 0; lOCounter < lPendingOrder.Count; lOCounter++)
						{
							SCOrder lOrder = lPendingOrder[lOCounter];
							if(inBoosterPackInfo.IsOfType(3))
							{
								lOrder.SetCoinPoints(inBoosterPackInfo.GetMultipliedValue(lOrder.GetCoinPoints()));
							}
							
							if(inBoosterPackInfo.IsOfType(4))
							{
								lOrder.SetXpPoints(inBoosterPackInfo.GetMultipliedValue(lOrder.GetXpPoints()));
							}
						}
					}
					else if(inBoosterPackInfo.IsOfType(5) || inBoosterPackInfo.IsOfType(6))
					{
						// Farm items of subtypes 2 to 5 are gathered and each one is passed to
						// SCBackYardManager.UpdateObject.
						List <SCGameObject> lGameObjects = new List<SCGameObject>();
						List <SCGameObject> lTempGameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeFarmItems, 2u, false);
						lGameObjects.AddRange(lTempGameObjects);
						lTempGameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeFarmItems, 3u, false);
						lGameObjects.AddRange(lTempGameObjects);
						lTempGameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeFarmItems, 4u, false);
						lGameObjects.AddRange(lTempGameObjects);
						lTempGameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeFarmItems, 5u, false);
						lGameObjects.AddRange(lTempGameObjects);

						for(int lGCounter = 0; lGCounter < lGameObjects.Count; lGCounter++)
						{
							SCBackYardManager.Instance.UpdateObject(lGameObjects[lGCounter]);
						}
					}
				}
			}
		}

		/// <summary>
		/// Applies the player's booster pack, posts its ID to the server with the value 1, then
		/// sends a purchase event whose item field is the pack ID when the currency type is 1 and
		/// the literal "cash" otherwise.
		/// </summary>
		public void BoosterPackPurchaseDidComplete()
		{
			SCUserBoosterPackInfo lBooterPackInfo = SCUserDetailsManager.Instance.GetBoosterPackInfo();
			this.EnableBoosterPack(lBooterPackInfo);

			SCInAppOfferConfigManager.Instance.PostBoosterInfoToServerOfId(lBooterPackInfo.GetId(), 1);

			SCEventManager.Instance.SendBoosterPackPurchaseEvent(lBooterPackInfo.GetOfferType(), lBooterPackInfo.GetCurrencyType(),
			                                                     ((lBooterPackInfo.GetCurrencyType() == 1)?lBooterPackInfo.GetPackId():"cash"), lBooterPackInfo.GetCurrencyAmount());        
		}

		/// <summary>
		/// Runs only in the player's own scene and from the configured level onward. The daily
		/// count resets when the stored generation time falls on a different local day than now;
		/// then, while under the daily cap and with no pack on display or being bought, a pack is
		/// chosen for the level's segment.
		/// </summary>
		public void CheckAndGeneratePersonalOfferPack()
		{
			if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
			{
				if(SCUserDetailsManager.Instance.GetCurrentLevelNumber() >= SCGameVariablesConfigManager.Instance().GetPersonalOfferPackLevel())
				{
					double lPersonalOfferPackGeneratedTime = SCUtilities.GetLocalTime(SCUserDetailsManager.Instance.GetPersonalOfferPackTime());
					double lCurrentTime = SCGameTimeManager.Instance().GetCurrentTime();
					double lLocalTime = SCUtilities.GetLocalTime(lCurrentTime);
					if(!SCUtilities.IsSameDay(lPersonalOfferPackGeneratedTime, lLocalTime))
					{
						SCUserDetailsManager.Instance.SetPersonalOfferPackTime(lCurrentTime);
						SCUserDetailsManager.Instance.SetPersonalOfferPackCount(0);
					}

					if(SCUserDetailsManager.Instance.GetPersonalOfferPackCount() < SCGameVariablesConfigManager.Instance().GetPersonalOfferPackPerDay())
					{								
						SCUserOfferStore lUserOfferStore = SCUserDetailsManager.Instance.GetPersonalOfferPack();
						if(lUserOfferStore != null && !lUserOfferStore.CanDisplay() && !lUserOfferStore.IsPurchasing())
						{
							SCOfferSegment lOfferSegment = SCInAppOfferConfigManager.Instance.GetPersonalOfferSegment((int)SCUserDetailsManager.Instance.GetCurrentLevelNumber());
							if(lOfferSegment != null)
							{
								int lCashCount = SCUserDetailsManager.Instance.GetCashCount();
								int lCoinsCount = SCUserDetailsManager.Instance.GetCoinsCount();
								int lGoodyCount = SCUserDetailsManager.Instance.GetGoodiesCount();

								SCOfferConstraint lTempConstraint = null;
								SCOfferStore lSelctedGeneralOfferStore = null;

								// Constraints are tried in the order cash, coins, goodies, and the
								// first whose pack ID resolves to a pack wins, so a cash match
								// hides the others.
								if(lSelctedGeneralOfferStore == null)
								{
									lTempConstraint = lOfferSegment.GetCashConstraint(lCashCount);
									if(lTempConstraint != null)
									{
										lSelctedGeneralOfferStore = SCInAppOfferConfigManager.Instance.GetPersonalOfferPack(lTempConstraint.GetPackID());
									}
								}

								if(lSelctedGeneralOfferStore == null)
								{
									lTempConstraint = lOfferSegment.GetCoinsConstraint(lCoinsCount);
									if(lTempConstraint != null)
									{
										lSelctedGeneralOfferStore = SCInAppOfferConfigManager.Instance.GetPersonalOfferPack(lTempConstraint.GetPackID());
									}
								}
								if(lSelctedGeneralOfferStore == null)
								{
									lTempConstraint = lOfferSegment.GetGoodiesConstraint(lGoodyCount);
									if(lTempConstraint != null)
									{
										lSelctedGeneralOfferStore = SCInAppOfferConfigManager.Instance.GetPersonalOfferPack(lTempConstraint.GetPackID());
									}
								}
								
								// Stores the pack with its display start set to now, counts it
								// toward today's cap and saves the player state.
								if(lSelctedGeneralOfferStore != null)
								{																
									SCUserOfferStore lUserOfferStroe = SCUserDetailsManager.Instance.GetPersonalOfferPack();
									lUserOfferStroe.SetOfferInfo(lSelctedGeneralOfferStore);
									lUserOfferStroe.SetDisplayStartTime(SCGameTimeManager.Instance().GetCurrentTime());
									SCUserDetailsManager.Instance.SetPersonalOfferPackCount(SCUserDetailsManager.Instance.GetPersonalOfferPackCount()+1);
									SCUserStateManager.Instance.SaveUserStateForPlayer(false, false);
								}
							}
						}
					}
					
					// The offer animation is refreshed whenever the level check passes, whether or
					// not a pack was generated.
					SCUserInterfaceScene lSCUserInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
					if(lSCUserInterfaceScene != null)
					{
						lSCUserInterfaceScene.UpdatePersonalOfferPackAnim(null);
					}
				}
			}
		}
		
		/// <summary>
		/// True only when the config allows the combo tab and the stored pack is unpurchased,
		/// active and has a non-empty store ID.
		/// </summary>
		public bool IsComboOfferPackAvailable()
		{
			bool lIsComboOfferPackAvilable = true;
			SCUserOfferStore lUserComboOfferPack = SCUserDetailsManager.Instance.GetComboOfferPack();
			lIsComboOfferPackAvilable = SCGameVariablesConfigManager.Instance().CanShowComboOfferPackTab() && 
										(!lUserComboOfferPack.HasPurchased() && (lUserComboOfferPack.IsActive() && !string.IsNullOrEmpty(lUserComboOfferPack.GetOfferStoreID())));

			return lIsComboOfferPackAvilable;
		}
		
		/// <summary>
		/// When no combo pack is available and none is being bought, copies in the first general
		/// store that is an active combo offer, differs in start time from the stored pack (or the
		/// stored pack has no ID), lists no languages or includes the selected one, and exists for
		/// this device family. Nothing changes if no store qualifies.
		/// </summary>
		public void CheckAndGenerateComboOfferPack()
		{
			SCUserOfferStore lExistingOfferPack = SCUserDetailsManager.Instance.GetComboOfferPack();
			if(!IsComboOfferPackAvailable() && !lExistingOfferPack.IsPurchasing())
			{
				string lSelectedLanguage = CLocalizationManager.Instance().GetSelectedLanguage();
				List <SCOfferStore> lGeneralOfferStores = SCInAppOfferConfigManager.Instance.GetGeneralOfferStores();
				if(lGeneralOfferStores != null)
				{
					for(int lSCounter = 0; lSCounter < lGeneralOfferStores.Count; lSCounter++)
					{
						if(lGeneralOfferStores[lSCounter].IsActive() && lGeneralOfferStores[lSCounter].IsComboOffer())
						{
							if(lGeneralOfferStores[lSCounter].GetOfferActiveStartTime() != lExistingOfferPack.GetOfferActiveStartTime() || string.IsNullOrEmpty(lExistingOfferPack.GetOfferStoreID()))
							{
								if(lGeneralOfferStores[lSCounter].GetOfferLanguageKeys().Count == 0 || lGeneralOfferStores[lSCounter].DoesLanguageKeyExist(lSelectedLanguage))
								{ 
									if(lGeneralOfferStores[lSCounter].DoesOfferExistsForFamilyType(SCUtilities.GetDeviceFamilyType()))
									{
										lExistingOfferPack.SetOfferInfo(lGeneralOfferStores[lSCounter]);
										break;
									}
								}
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Runs only when the current booster pack is neither displayable nor active and the JSON
		/// holds a "booster_p_info" entry.
		/// </summary>
		public void LoadSegmentTargetGoodyBoosterPack(Dictionary <string,object> inJsonValue)
		{
			SCUserBoosterPackInfo lExistingBoosterPackInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();
			if(lExistingBoosterPackInfo != null && !lExistingBoosterPackInfo.CanDisplay() && !lExistingBoosterPackInfo.IsActive() && inJsonValue.ContainsKey("booster_p_info"))
			{
				// The entry is parsed into a temporary info; its ID is recorded as shown, and the
				// player's booster info is filled from it before EnableBoosterPack runs and the
				// state is saved.
				Dictionary <string,object> lBoosterInfo = inJsonValue["booster_p_info"] as Dictionary <string,object>;
				SCBoosterPackInfo lTempBoosterPackInfo = new SCBoosterPackInfo();
				lTempBoosterPackInfo.LoadFromJson(lBoosterInfo);
				
				SCUserBoosterPackInfo lAssignBoosterPackInfo = SCUserDetailsManager.Instance.GetBoosterPackInfo();

				SCUserDetailsManager.Instance.AddShownBoosterPack(lTempBoosterPackInfo.GetId());

				lAssignBoosterPackInfo.LoadFromInfo(lTempBoosterPackInfo);

				// Whether this extends or starts the pack depends on IsActive and HasPurchased of
				// the info just loaded.
				Instance.EnableBoosterPack(lAssignBoosterPackInfo);
				
				SCUserStateManager.Instance.SaveUserStateForPlayer(false, false);
			}
		}
	}
}

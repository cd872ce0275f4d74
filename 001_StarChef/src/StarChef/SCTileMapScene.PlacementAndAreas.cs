/*
 * Places tile-map objects and pans the scene camera between areas. ConfirmPlaceObject prices the
 * selected object, checks the player's balance or stock, and commits the placement through
 * SCGameObjectManager. On success it charges the player and reports analytics; on a shortfall it
 * opens a currency dialog instead. The Move methods pick a target point (an area center, the tile
 * under the screen center, or fixed coordinates) and pass it to MoveToPoint, most with
 * SceneMoveDone as the completion selector. SceneMoveDone uses the pending
 * mPlacableType/mPlacableTypeID pair to create the new object where GetObjectPlacementLocation
 * says, then clears that pair; mTMMode decides throughout whether a placement is a new purchase or
 * a rearrangement.
 */
using UnityEngine;
using System.Collections.Generic;
using Neuron;
namespace StarChef
{
    public partial class SCTileMapScene : MonoBehaviour
    {
        /// <summary>
        /// Commits the object currently selected in SCGameObjectManager and returns whether
        /// PlaceGameObject accepted it. Crop-tree and big-crop farm items are paid in goodies.
        /// Every other entity is priced in coins, else cash, else chef hats, in that order of
        /// precedence. The entity-type and entity-id outputs stay at None and 0 unless a new object
        /// was placed in add-new mode, so a caller can tell a purchase from a rearrangement.
        /// outObjectId is always set to the selected object's id. A false return also covers a
        /// funds shortfall that showed a dialog.
        /// </summary>
        public bool ConfirmPlaceObject(out SCGameEntityTypes outGameEntityType, out uint outEntityId, out uint outObjectId)
        {
            // Stays false on every path that never reaches PlaceGameObject, such as the goodies
            // shortfall or a failed affordability check below.
            bool isPlacingValid = false;
            outEntityId = 0;
            outGameEntityType = SCGameEntityTypes.eSCGameEntityTypeNone;

            // The selected object is used without a null check, so this method is only usable
            // while an object is selected.
            SCGameObject currentObject = SCGameObjectManager.Instance.GetCurrentSelectedGameObject();
            outObjectId = currentObject.GetObjectID();
            SCGameEntity currGameEntity = currentObject.GetGameEntityRef();
            // Only crop-tree and big-crop farm items take this goodies branch; every other entity
            // type and farm subtype goes to the coin, cash or chef-hat pricing further down.
            if (currGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems && (currGameEntity.GetEntitySubType() == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropTree || currGameEntity.GetEntitySubType() == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropBig))
            {
                // Only add-new placements are charged. Moving an existing crop tree skips the cost
                // and goes straight to the plain PlaceGameObject call in the else branch.
                if (mTMMode == SCTileMapMode.eTMModeAddNew)
                {
                    SCUserBoosterPackInfo currentBoosterPackInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();
                    int buildingCost = currGameEntity.GetGoodiesRequired();
                    // A goodies booster pack passes the base cost through GetReducedValue. The
                    // reduced value is then used for the balance check, the deduction and the sink
                    // event alike.
                    if (currentBoosterPackInfo.IsOfType((int)SCBoosterPackType.eSCBoosterPackTypeGoodies))
                    {
                        buildingCost = currentBoosterPackInfo.GetReducedValue(buildingCost);
                    }
                    
                    // An equal balance is enough: with 40 goodies and a cost of 40, placement
                    // proceeds.
                    if (SCUserDetailsManager.Instance.GetGoodiesCount() >= buildingCost)
                    {
                        // PlaceGameObject can still reject the spot; in that case nothing is
                        // charged, the mode is unchanged and the method returns false.
                        isPlacingValid = SCGameObjectManager.Instance.PlaceGameObject(currentObject, (mTMMode == SCTileMapMode.eTMModeAddNew));
                        if (isPlacingValid)
                        {
                            if (mTMMode == SCTileMapMode.eTMModeAddNew)
                            {
                                // The mode goes back to gameplay before the outputs are filled.
                                // Goodies are spent only after PlaceGameObject has succeeded.
                                ChangeTMMode(SCTileMapMode.eTMModeGamePlay, SCTMModeAddNewType.eTMAddNone, SCTMModeRearrangeType.eTMRearrangeNone);
                                outGameEntityType = currGameEntity.GetEntityType();
                                outEntityId = currGameEntity.GetEntityID();
                                
                                // This is the only goodies deduction. The sink event reports the
                                // same post-booster cost.
                                SCUserDetailsManager.Instance.UseGoodies(buildingCost, true);
                                SCEventManager.Instance.SendGoodieSinksByLevel(2,buildingCost);
                            }
                            // Clears an active alpha check on the render element before the
                            // selection is released, so the next interaction starts with no
                            // selected object.
                            CControlElement rr = currentObject.GetRenderElementRef().GetComponent<CControlElement>() as CControlElement;
                            if (!object.ReferenceEquals(rr, null) && rr.IsCheckingAlpha())
                            {
                                rr.ResetAlphaCheck();
                            }
                            SCGameObjectManager.Instance.ResetCurrentObject();
                            // Star-up goals are refreshed after every successful goodies
                            // placement.
                            SCUserDetailsManager.Instance.UpdatedStarUpGoals();
                        }
                    }
                    else
                    {
                        //Show Out of product dialog
                        SCEventManager.Instance.SetBypassGlobalVariables(currGameEntity.GetEntityName(), (int)eSCBypassPaymentAddSubTypes.eSCBypassPaymentAddSubTypePlanter);
                        // ResetCurrentObject is not called on this path, so the object stays
                        // selected while the out-of-currency dialog asks for the missing goodies.
                        // BuyButtonTappedForConfirmingPlacement is passed as the buy selector.
                        SCUserInterfaceScene uiScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                        uiScene.ShowOutOfCurrencyDialog(SCCurrencyType.eSCCurrencyGoodies, (uint)buildingCost, new CSelectorWithParam(uiScene.BuyButtonTappedForConfirmingPlacement), null);
                    }
                }
                else
                {
                    // Rearranging a crop tree costs nothing. None of the follow-up calls from the
                    // add-new path run here.
                    isPlacingValid = SCGameObjectManager.Instance.PlaceGameObject(currentObject, (mTMMode == SCTileMapMode.eTMModeAddNew));
                }
            }
            else
            {
                // At most one flag ends up true: coins win when a coin price exists, then cash,
                // then chef hats. When all three prices are zero, no flag is set and expectedPrice
                // stays 0, so the affordability check below passes and nothing is spent.
                bool hasCoinCost = false, hasCashCost = false, hasChefHatsCost = false;
                int expectedPrice = currGameEntity.GetPriceCoins();
                
                // A positive coin price decides the currency even if the entity also has a cash or
                // chef-hat price; those are then never read.
                if (expectedPrice > 0)
                {
                    hasCoinCost = true;

                    // Appliance offers apply only to coin prices in this branch. Decorative offers
                    // apply to both coin and cash prices, but never to chef hats.
                    if (currGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeAppliance)
                    {
                        if (SCSalesManager.Instance.HasAnyOffersForApplianceWithId((int)currGameEntity.GetEntityID()))
                        {
                            //Has appliance offer
                            int applianceDiscountPercent = SCSalesManager.Instance.GetOfferPercentForApplianceWithId((int)currGameEntity.GetEntityID());
                            // Integer arithmetic truncates: a 20 percent offer on 999 coins gives
                            // (80 * 999) / 100 = 79920 / 100 = 799.
                            expectedPrice = ((100 - applianceDiscountPercent) * expectedPrice)/100;
                        }
                    }
                    else if(currGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative)
                    {
                        //Decorative Object
                        SCUtilityItem utilityItem = (SCUtilityItem)currGameEntity;
                        // Special-event decoratives cost 0 coins but keep hasCoinCost true. The
                        // balance check then passes with any non-negative balance, and SpendCoins
                        // later receives 0.
                        if(utilityItem.IsSpecialEventItem())
                        {
                            expectedPrice = 0;
                        }
                        else if (SCSalesManager.Instance.HasAnyOffersForDecorativeWithId((int)currGameEntity.GetEntityID()))
                        {
                            //Has decorative offer
                            int decorPercent = SCSalesManager.Instance.GetOfferPercentForDecorativeWithId((int)currGameEntity.GetEntityID());
                            // Same truncating formula as the appliance offer. It is only reached
                            // when the decorative is not a special-event item.
                            expectedPrice = ((100 - decorPercent) * expectedPrice) / 100;
                        }
                    }
                }
                else
                {
                    // Reached only when the coin price is zero or negative; the cash price becomes
                    // the candidate.
                    expectedPrice = currGameEntity.GetPriceCash();
                    
                    if (expectedPrice > 0)
                    {
                        hasCashCost = true;
                    }
                    else
                    {
                        // Chef hats are the last fallback and are only read when the cash price is
                        // also not positive.
                        expectedPrice = currGameEntity.GetChefHatsRequired();
                        if(expectedPrice > 0)
                        {
                            hasChefHatsCost = true;
                        }
                    }
                    
                    // Applies the decorative offer to a cash price. For example, 30 percent off a
                    // 50-cash table gives (70 * 50) / 100 = 35. The hasChefHatsCost guard keeps
                    // chef-hat prices undiscounted.
                    if (currGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative &&
                        SCSalesManager.Instance.HasAnyOffersForDecorativeWithId((int)currGameEntity.GetEntityID()) && 
                        hasChefHatsCost == false)
                    {
                        //Has sale on decorative
                        int decorPercent = SCSalesManager.Instance.GetOfferPercentForDecorativeWithId((int)currGameEntity.GetEntityID());
                        expectedPrice = ((100 - decorPercent) * expectedPrice) / 100;
                    }
                }
                
                // Stock lets an item the player already owns be placed again without funds. Each
                // affordability test below fails only when this count is 0.
                int gameEntityStockCount = SCGameStateManager.Instance.GetCountInStock((int)currGameEntity.GetEntityID());
                // Starts true so any placement that is not add-new, such as a rearrangement, goes
                // to PlaceGameObject without a balance check.
                bool canProceedPlacing = true;
                if (mTMMode == SCTileMapMode.eTMModeAddNew)
                {
                    // Example: a price of 500 coins with 499 coins and 0 in stock blocks
                    // placement. The same shortfall with 1 in stock proceeds and takes the item
                    // from stock.
                    if(hasCoinCost && SCUserDetailsManager.Instance.GetCoinsCount() < expectedPrice && gameEntityStockCount == 0)
                    {
                        canProceedPlacing = false;
                    }
                    else if(hasCashCost && SCUserDetailsManager.Instance.GetCashCount() < expectedPrice && gameEntityStockCount == 0)
                    {
                        canProceedPlacing = false;
                    }
                    else if(hasChefHatsCost && SCUserDetailsManager.Instance.GetChefHats((int)SCChefHatsType.eSCChefHatsStandardId) < expectedPrice && gameEntityStockCount == 0)
                    {
                        canProceedPlacing = false;
                    }
                }
                
                if (canProceedPlacing)
                {
                    // If PlaceGameObject rejects the placement, none of the steps inside run. The
                    // object stays selected and the method returns false.
                    isPlacingValid = SCGameObjectManager.Instance.PlaceGameObject(currentObject, (mTMMode == SCTileMapMode.eTMModeAddNew));
                    if (isPlacingValid)
                    {
                        // Charging, analytics, decor points and VIP rewards happen only for
                        // add-new placements. A successful rearrangement skips straight to the
                        // shared appliance, table and cleanup steps further down.
                        if (mTMMode == SCTileMapMode.eTMModeAddNew)
                        {
                            ChangeTMMode(SCTileMapMode.eTMModeGamePlay, SCTMModeAddNewType.eTMAddNone, SCTMModeRearrangeType.eTMRearrangeNone);
                            outGameEntityType = currGameEntity.GetEntityType();
                            outEntityId = currGameEntity.GetEntityID();
                            // An item taken from stock is restored rather than bought. No currency
                            // is spent, and no purchase, sink or decor-point updates are issued
                            // for it.
                            if (gameEntityStockCount > 0)
                            {
                                SCGameStateManager.Instance.RestoreFromStock((int)currGameEntity.GetEntityID());
                                // Special decoratives that come from stock have their currency
                                // state set back to buy through SetCurrencyStateToBuy. This only
                                // happens when the object really is an SCSpecialDecorativeObject.
                                if(outGameEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && SCGameEntityManager.Instance.IsSpecialDecorativeEntity(outEntityId))
                                {
                                    SCSpecialDecorativeObject specialDecorativeObject = currentObject as SCSpecialDecorativeObject;
                                    if (specialDecorativeObject!=null)
                                    {
                                        specialDecorativeObject.SetCurrencyStateToBuy();
                                    }
                                }
                            }
                            else
                            {
                                //Notify purchase event if any
                                string itemName = currGameEntity.GetEntityName();
                                // Only coin and cash purchases send a virtual-item event. Chef-hat
                                // purchases report through SendChefHatSinkEvent further down
                                // instead.
                                if (hasCoinCost)
                                {
                                    SCEventManager.Instance.SendVirtualItemPurchaseEvent(itemName, SCEventNames.VIRTUAL_CURRENCY_COINS, expectedPrice, 1);
                                }
                                else if (hasCashCost)
                                {
                                    SCEventManager.Instance.SendVirtualItemPurchaseEvent(itemName, SCEventNames.VIRTUAL_CURRENCY_CASH, expectedPrice, 1);
                                }
                                
                                //Notify simple purchase event if any
                                if (currGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeAppliance)
                                {
                                    // Appliance purchases reset the place-appliance hint counter
                                    // before the event is sent. The chain stops at the first
                                    // matching category. Decorative subtypes not named in any
                                    // branch send no simple purchase event.
                                    SCHintSystemManager.Instance().ResetPlaceApplianceHintCount();
                                    SCEventManager.Instance.SendSimplePurchaseEvent((int)eSCSimpleAnalyticsEventTypes.eSCSimpleAnalyticsEventTypeAppliancePurchased, itemName, -1);
                                }
                                else if (currGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative && (currGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeFloorDecor || currGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeFarmFloor ))
                                {
                                    // Some of these events pass the entity id as the last
                                    // argument; others pass -1.
                                    SCEventManager.Instance.SendSimplePurchaseEvent((int)eSCSimpleAnalyticsEventTypes.eSCSimpleAnalyticsEventTypeDecorationPropsPurchased, itemName, (int)currGameEntity.GetEntityID());
                                }
                                else if (currGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative && currGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWallDecorTop)
                                {
                                    SCEventManager.Instance.SendSimplePurchaseEvent((int)eSCSimpleAnalyticsEventTypes.eSCSimpleAnalyticsEventTypeDecorationTieraHoodPurchased, itemName, -1);
                                }
                                else if (currGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative && currGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWall)
                                {
                                    SCEventManager.Instance.SendSimplePurchaseEvent((int)eSCSimpleAnalyticsEventTypes.eSCSimpleAnalyticsEventTypeDecorationWallPaperPurchased, itemName, (int)currGameEntity.GetEntityID());
                                }
                                else if (currGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative && currGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloorDecor)
                                {
                                    SCEventManager.Instance.SendSimplePurchaseEvent((int)eSCSimpleAnalyticsEventTypes.eSCSimpleAnalyticsEventTypeDecorationTrashCanPurchased, itemName, -1);
                                }
                                else if (currGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative && currGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeTable)
                                {
                                    SCEventManager.Instance.SendSimplePurchaseEvent((int)eSCSimpleAnalyticsEventTypes.eSCSimpleAnalyticsEventTypeTablePurchased, itemName, -1);
                                }
                                else if (currGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative && currGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeChair)
                                {
                                    SCEventManager.Instance.SendSimplePurchaseEvent((int)eSCSimpleAnalyticsEventTypes.eSCSimpleAnalyticsEventTypeCollectionsRabbitPurchased, itemName, -1);
                                }
                                else if (currGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative && (currGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallDecorTop || currGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallDecorMiddle || currGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallDecorFull || currGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorTop || currGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorMiddle))
                                {
                                    SCEventManager.Instance.SendSimplePurchaseEvent((int)eSCSimpleAnalyticsEventTypes.eSCSimpleAnalyticsEventTypeDecorationWallPaintingPurchased, itemName, -1);
                                }
                                else if (currGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative && (currGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenFloorDecor || currGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypePoolFloorDecor || currGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeFarm || currGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeOthers))
                                {
                                    SCEventManager.Instance.SendSimplePurchaseEvent((int)eSCSimpleAnalyticsEventTypes.eSCSimpleAnalyticsEventTypeCollectableDecorationPurchased, itemName, (int)currGameEntity.GetEntityID());
                                }
                                else if (currGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative && (currGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenChair || currGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypePoolChair || currGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenTable || currGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypePoolTable))
                                {
                                    SCEventManager.Instance.SendSimplePurchaseEvent((int)eSCSimpleAnalyticsEventTypes.eSCSimpleAnalyticsEventTypeFurniturePurchased, itemName, -1);
                                }
                            
                                //Notify coin sink event if any
                                if (hasCoinCost)
                                {
                                    // The coin sink level argument is 1 for appliances, 3 for
                                    // decorative tables and chairs, and 2 for other decoratives.
                                    // Other entity types send no coin sink event.
                                    if (currGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeAppliance)
                                    {
                                        SCEventManager.Instance.SendCoinSinksByLevelEvent(1, expectedPrice);
                                    }
                                    else if(currGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative)
                                    {
                                        if(currGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeTable || currGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeChair)
                                        {
                                            //this is within furniture category
                                            SCEventManager.Instance.SendCoinSinksByLevelEvent(3, expectedPrice);
                                        }
                                        else
                                        {
                                            SCEventManager.Instance.SendCoinSinksByLevelEvent(2, expectedPrice);
                                        }
                                    }
                                }
                            
                                //Awarding decor-points for placed object
                                CRect worldPosition = SCUserInterfaceManager.Instance().GetUIRect(currentObject.GetRenderElementRef().GetTouchRect());
                                // Moves the UI rect's origin to its center, so the decor-points
                                // animation starts from the middle of the object's touch area. For
                                // example, a rect at (100, 200) of size 80 x 40 gives (140, 220).
                                worldPosition.origin.x += worldPosition.size.width/2.0f;
                                worldPosition.origin.y += worldPosition.size.height/2.0f;
                                // Decor points are added once per purchase. They are not added for
                                // stock placements or rearrangements.
                                SCUserDetailsManager.Instance.AddToDecorPoints(currGameEntity.GetDecorPoint());
                                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowDecorPointsCollectingAnimation(worldPosition.origin, currGameEntity.GetDecorPoint());
                            
                                int moneyBackValue = 0;
                                int vipBenefitSubType = 0;
                                int spendConditionSubType = 0;
                                // VIP money-back applies only to appliances and only while the
                                // benefit is available. For any other entity, moneyBackValue stays
                                // 0 and no reward is scheduled.
                                if(currGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeAppliance && SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.mApplianceMoneyBack))
                                {
                                    moneyBackValue = SCVIPManager.Instance.GetMoneyBackValue(SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.mApplianceMoneyBack), expectedPrice);
                                }
                            
                                if(hasCoinCost)
                                {
                                    // The coin charge uses expectedPrice after any offer discount,
                                    // matching the amount checked and reported above.
                                    SCUserDetailsManager.Instance.SpendCoins(expectedPrice);
                                    // vipBenefitSubType carries the money-back amount.
                                    // spendConditionSubType picks the collectible subtype that
                                    // matches the currency spent, and that subtype later selects
                                    // the reward entity.
                                    vipBenefitSubType = moneyBackValue;
                                    spendConditionSubType = (int)SCCollectibleSubTypes.eSCCollectibleTypeCoin;
                                }
                                else if (hasCashCost)
                                {
                                    // The cash charge also uses the discounted expectedPrice; the
                                    // money-back amount is carried the same way as for coins.
                                    SCUserDetailsManager.Instance.SpendCash(expectedPrice, true);
                                    spendConditionSubType = (int)SCCollectibleSubTypes.eSCCollectibleTypeCash; ;
                                    vipBenefitSubType = moneyBackValue;
                                }
                                else if (hasChefHatsCost)
                                {
                                    // Chef hats are spent from the standard id, and a sink event
                                    // with the item's name follows.
                                    SCUserDetailsManager.Instance.SpendChefHats((int)SCChefHatsType.eSCChefHatsStandardId, expectedPrice);
                                    vipBenefitSubType = moneyBackValue;
                                    spendConditionSubType = (int)SCCollectibleSubTypes.eSCCollectibleTypeChefHats;
                                    SCEventManager.Instance.SendChefHatSinkEvent(2, expectedPrice, 1, 0, currGameEntity.GetEntityName());
                                }
                            
                                //Monet back VIP Benefit Reward
                                if(moneyBackValue > 0)
                                {
                                    SCUserInterfaceScene uiScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                                    // The reward is the first collectible entity whose subtype
                                    // matches the spent currency. If none is found, no reward is
                                    // shown, even when moneyBackValue is positive.
                                    List<SCGameEntity> rewardCollectibles = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeCollectible, spendConditionSubType);
                                    if(rewardCollectibles.Count > 0)
                                    {
                                        SCGameEntity moneyRewardEntity = rewardCollectibles[0];
                                        if(moneyRewardEntity != null)
                                        {
                                            SCVIPManager.Instance.SetAndShowVIPRewardAfterDelay(moneyRewardEntity.GetEntityID(), vipBenefitSubType);
                                        }
                                    }
                                }
                            }
                        
                            // This block runs for every valid placement, new or rearranged, so
                            // RegisterAppliance and the offer removal also run when an existing
                            // appliance is moved. Appliance subtypes 3 and 4 are excluded.
                            if (currGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeAppliance && currGameEntity.GetEntitySubType() != 3 && currGameEntity.GetEntitySubType() != 4)
                            {
                                //Register for cookable items if applicable
                                SCRestaurentManager.Instance.RegisterAppliance(currentObject.GetObjectID());
                                SCSalesManager.Instance.RemoveApplianceOfferWithId((int)currGameEntity.GetEntityID());
                            
                                // The build-time reduction applies only while the TelraRa manager
                                // is active, and only to objects that are SCCookingStationObject
                                // instances.
                                if (SCTelraRaManager.Instance().IsActive())
                                {
                                    SCCookingStationObject cookingStationObject = currentObject as SCCookingStationObject;
                                    if (cookingStationObject != null)
                                    {
                                        int constructionTime = cookingStationObject.GetGameEntityRef().GetBuildTime();
                                        int fasterApplianceDeliveryValue = (int)SCTelraRaManager.Instance().GetBenifitValueForBenifitType(TelraRaBenifitType.eFasterApplianceDelivery);

                                        // The TelraRa benefit cuts build time by a percent,
                                        // rounded to the nearest whole number: 25% off 90 gives 90
                                        // - RoundToInt(22.5) = 90 - 22 = 68, because Unity rounds
                                        // halves to even.
                                        constructionTime -= Mathf.RoundToInt(constructionTime * fasterApplianceDeliveryValue / 100f);

                                        // The reduced time is written back to the object. With a
                                        // benefit value of 0, the build time stays unchanged.
                                        cookingStationObject.SetConstructionTime(constructionTime);
                                    }
                                }
                            
                            }

                            if (currGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative && currGameEntity.GetEntitySubType() == (int)SCDecorativeSubTypes.eSCDecorativeTypeFarmFloor)
                            {
                                // The farm floor's tile position is kept in mPlacablePrevTileCoord
                                // after every valid placement of that subtype.
                                mPlacablePrevTileCoord = currentObject.GetTilePosition();
                            }
                            if (currGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative && currGameEntity.GetEntitySubType() == (int)SCDecorativeSubTypes.eSCDecorativeTypeTable)
                            {
                                // Every valid table placement, new or moved, calls
                                // AddNewUnlockedEntityOnPlacingTable.
                                SCGameStateManager.Instance.AddNewUnlockedEntityOnPlacingTable();
                            }
                            if (SCGameEntityManager.Instance.IsEntityIdRestaurantBoard(currGameEntity.GetEntityID()))
                            {
                                // The restaurant-board event fires on any valid placement of a
                                // board entity, including a rearrangement.
                                SCEventManager.Instance.SendRestaurantBoardPlaced_Event(currGameEntity.GetEntityName());
                            }
                        }

                        // This cleanup is shared by every valid placement: the alpha check is
                        // cleared and the selection is released before staff are spawned or
                        // repositioned.
                        CControlElement crr = currentObject.GetRenderElementRef().GetComponent<CControlElement>() as CControlElement;
                        if (!object.ReferenceEquals(crr, null) && crr.IsCheckingAlpha())
                        {
                            crr.ResetAlphaCheck();
                        }
                        SCGameObjectManager.Instance.ResetCurrentObject();
                        // Waiter and line-cook spawning, then line-cook and cleaner repositioning,
                        // run against the layout that now includes the placed object.
                        SCGameObjectManager.Instance.CheckAndSpownWaiters();
                        SCGameObjectManager.Instance.CheckAndSpownLinecooks();
                        SCLineCookManager.Instance.RePositionLineCooks();
                        SCCleanerManager.Instance.RePositionCleaners();
                        SCUserDetailsManager.Instance.UpdatedStarUpGoals();
                        // The user state is saved last, so the save includes the placement and any
                        // currency spent above.
                        SCUserStateManager.Instance.SaveUserStateForPlayer(true, false);
                    }
                }
                else
                {
                    // Failure path. A bypass-payment category is recorded first: appliances, soil
                    // plots, other farm items, furniture, and other decoratives. Any other entity
                    // type falls back to the decoration category.
                    if (currGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeAppliance)
                    {
                        SCEventManager.Instance.SetBypassGlobalVariables(currGameEntity.GetEntityName(), (int)eSCBypassPaymentAddSubTypes.eSCBypassPaymentAddSubTypeAppliance);
                    }
                    else if (currGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
                    {
                        if (currGameEntity.GetEntitySubType() == (uint)SCFarmItemSubTypes.eSCFarmItemTypeSoil)
                        {
                            SCEventManager.Instance.SetBypassGlobalVariables(currGameEntity.GetEntityName(), (int)eSCBypassPaymentAddSubTypes.eSCBypassPaymentAddSubTypeNewSoilPlot);
                        }
						else
						{
							SCEventManager.Instance.SetBypassGlobalVariables(currGameEntity.GetEntityName(), (int)eSCBypassPaymentAddSubTypes.eSCBypassPaymentAddSubTypePlanter);
						}
                    }
					else if(currGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative)
					{
						// Tables and chairs count as furniture. All other decorative subtypes use
						// the general decoration category.
						if(currGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeTable || currGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeChair)
						{
							SCEventManager.Instance.SetBypassGlobalVariables(currGameEntity.GetEntityName(), (int)eSCBypassPaymentAddSubTypes.eSCBypassPaymentAddSubTypeDecorationFurniture);
						}
						else
						{
							//Default case All other decorative Entities
							SCEventManager.Instance.SetBypassGlobalVariables(currGameEntity.GetEntityName(), (int)eSCBypassPaymentAddSubTypes.eSCBypassPaymentAddSubTypeDecoration);
						}
					}
                    else
                    {
                        //Default case All other Entities
						SCEventManager.Instance.SetBypassGlobalVariables(currGameEntity.GetEntityName(), (int)eSCBypassPaymentAddSubTypes.eSCBypassPaymentAddSubTypeDecoration);
                    }
                    
                    // Coin shortfalls open the out-of-currency dialog with the placement-confirm
                    // buy selector. Cash and chef-hat shortfalls open the in-app store scene for
                    // that currency. If no flag is set, no dialog is shown.
                    SCUserInterfaceScene uiScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                    if (hasCoinCost)
                    {
                        uiScene.ShowOutOfCurrencyDialog(SCCurrencyType.eSCCurrencyCoins, (uint)expectedPrice, new CSelectorWithParam(uiScene.BuyButtonTappedForConfirmingPlacement), null);
                    }
                    else if (hasCashCost)
                    {
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyCash);
                    }
                    else if (hasChefHatsCost)
                    {
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyChefHats);
                    }
                    // ResetCurrentObject is not called on this path, so the object stays selected
                    // and its redesign control is shown again.
                    SCGameObjectManager.Instance.ShowRedesignControlForObject(currentObject);
                }
            }

            // True only when PlaceGameObject accepted the object. A funds shortfall returns false
            // even though a dialog was opened.
            return isPlacingValid;
        }
        
        /// <summary>
        /// Removes the selected object, clears the selection, and leaves add-new mode if active; a
        /// cancel in other modes leaves mTMMode unchanged. The object is captured first, because
        /// the selection is cleared before its entity is read. If the cancelled object was a
        /// restaurant board, the tutorial handler's RestaurantBoardPlaced is called.
        /// </summary>
        public void CancelPlaceObject()
        {
            SCGameObject obj = SCGameObjectManager.Instance.GetCurrentSelectedGameObject();
            SCGameObjectManager.Instance.RemoveGameObject(SCGameObjectManager.Instance.GetCurrentSelectedGameObject());
            SCGameObjectManager.Instance.ResetCurrentObject();
            // Only add-new mode is switched back to gameplay.
            if (mTMMode == SCTileMapMode.eTMModeAddNew)
            {
                ChangeTMMode(SCTileMapMode.eTMModeGamePlay, SCTMModeAddNewType.eTMAddNone, SCTMModeRearrangeType.eTMRearrangeNone);
            }

            // A null selection skips the restaurant-board check entirely.
            if(obj != null)
            {
                uint entityId = obj.GetGameEntityRef().GetEntityID();
                if (SCGameEntityManager.Instance.IsEntityIdRestaurantBoard(entityId))
                {
                    // The tutorial handler is notified through RestaurantBoardPlaced even though
                    // the board was removed rather than placed.
                    SCTutorialManager.Instance().GetTutorialHandler().RestaurantBoardPlaced();
                }
            }
        }
        
        /// <summary>
        /// Switches the tile map to rearrange mode first, then tells the object manager to enter
        /// redesign mode.
        /// </summary>
        public void StartReordering() {
            ChangeTMMode(SCTileMapMode.eTMModeRearrange, SCTMModeAddNewType.eTMAddNone, SCTMModeRearrangeType.eTMRearrangeNone);
            SCGameObjectManager.Instance.EnterRedesignMode();
        }
        
        /// <summary>
        /// Returns the tile map to gameplay mode first, then tells the object manager to leave
        /// redesign mode; this mirrors StartReordering.
        /// </summary>
        public void FinishReordering() {
            ChangeTMMode(SCTileMapMode.eTMModeGamePlay, SCTMModeAddNewType.eTMAddNone, SCTMModeRearrangeType.eTMRearrangeNone);
            SCGameObjectManager.Instance.ExitRedesignMode();
        }
        
        public void CancelReordering() {
        }
        
        public void RemoveSelectedObject() {
        }
        
        /// <summary>
        /// Pans either to the kitchen center or to the tile under the current screen center, then
        /// hands SceneMoveDone to MoveToPoint. inEntityId defaults to 0, which adds no offset.
        /// </summary>
        public void MoveToKitchenArea(bool inShouldPanToKitchenArea, int inEntityId = 0)
        {
            CPoint pointToMoveTo;
            if (inShouldPanToKitchenArea)
            {
                pointToMoveTo = GetKitchenCenterPosition();
            }
            else {
                CSize screenSize = CGameManagerWrapper.GetScreenSize();
                // The screen center is mapped through the render element's transform and then
                // TileCoordForPosition. The target is therefore the tile the view is already
                // centered on, and SceneMoveDone is still passed as the completion selector.
                CPoint screenCenterPoint = renderElement.GetTransformedPoint(CGeometry.CPointMake(screenSize.width/2.0f, screenSize.height/2.0f), true);
                pointToMoveTo = mTileMapInfo.TileCoordForPosition(screenCenterPoint);
            }
            
            if(inEntityId > 0)
            {
                // Only entity id 1004 shifts the target, by (+4, +2). For example, a kitchen
                // center of (100, 120) becomes (104, 122).
                if(inEntityId == 1004)
                {
                    pointToMoveTo.x += 4;
                    pointToMoveTo.y += 2;
                }
            }
            
            MoveToPoint(pointToMoveTo, new CSelectorWithParam(SceneMoveDone));
        }
        
        /// <summary>
        /// When inShouldPanToKitchenArea is true, the target is GetGardenCenterPosition().
        /// Otherwise it is the tile under the screen center, as in MoveToKitchenArea.
        /// </summary>
        public void MoveToGardenArea(bool inShouldPanToKitchenArea)
        {
            CPoint pointToMoveTo;
            if (inShouldPanToKitchenArea)
            {
                pointToMoveTo = GetGardenCenterPosition();
            }
            else {
                CSize screenSize = CGameManagerWrapper.GetScreenSize();
                CPoint screenCenterPoint = renderElement.GetTransformedPoint(CGeometry.CPointMake(screenSize.width/2.0f, screenSize.height/2.0f), true);
                pointToMoveTo = mTileMapInfo.TileCoordForPosition(screenCenterPoint);
            }
            
            MoveToPoint(pointToMoveTo, new CSelectorWithParam(SceneMoveDone));
        }

		/// <summary>
		/// Above level 5, this follows the same center-or-screen-center choice as the other area
		/// methods. At levels 5 and below, the argument is ignored and a fixed point is used: (111,
		/// 138) at level 1 under tutorial schema type 2, otherwise (112, 147).
		/// </summary>
		public void MoveToRestaurentArea(bool inShouldPanToRestaurantArea)
		{
            int currentLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            if (currentLevel > 5)
            {
                CPoint pointToMoveTo;
                if (inShouldPanToRestaurantArea)
                {
                    pointToMoveTo = GetRestaurantCenterPosition();
                }
                else {
                    CSize screenSize = CGameManagerWrapper.GetScreenSize();
                    CPoint screenCenterPoint = renderElement.GetTransformedPoint(CGeometry.CPointMake(screenSize.width / 2.0f, screenSize.height / 2.0f), true);
                    pointToMoveTo = mTileMapInfo.TileCoordForPosition(screenCenterPoint);
                }

                MoveToPoint(pointToMoveTo, new CSelectorWithParam(SceneMoveDone));
            }
            else
            {
                if (SCUtilities.IsTutorialSchemaType2() && currentLevel == 1)
                {
                    MoveToPoint(CGeometry.CPointMake(111.0f, 138.0f), new CSelectorWithParam(SceneMoveDone));
				}
                else
                {
					MoveToPoint(CGeometry.CPointMake(112.0f, 147.0f), new CSelectorWithParam(SceneMoveDone));
				}
			}
		}


		public void MoveToRestaurantNameBoard()
		{
			// The same fixed point, (84, 137), is where SceneMoveDone places a restaurant board.
			// The extra true argument goes to MoveToPoint.
			MoveToPoint(CGeometry.CPointMake(84.0f, 137.0f), new CSelectorWithParam(SceneMoveDone), true);
		}
        
        /// <summary>
        /// Targets the placement location for the pending object. On devices other than iPad, the
        /// point is shifted by (-2, -2); the wall fallback (107, 130) becomes (105, 128).
        /// </summary>
        public void MoveToWallSideArea()
        {
            CPoint pointToMoveTo = GetObjectPlacementLocation();
            if(!SCUtilities.IsDeviceIPad())
            {
                pointToMoveTo.x = pointToMoveTo.x - 2;
                pointToMoveTo.y = pointToMoveTo.y - 2;
            }
            
            MoveToPoint(pointToMoveTo, new CSelectorWithParam(SceneMoveDone));
        }
        
        /// <summary>
        /// Same shift as MoveToWallSideArea. For example, the kitchen-wall fallback (101, 102)
        /// becomes (99, 100) on devices other than iPad.
        /// </summary>
        public void MoveToKitchenWallSideArea()
        {
            CPoint pointToMoveTo = GetObjectPlacementLocation();
            if (!SCUtilities.IsDeviceIPad())
            {
                pointToMoveTo.x = pointToMoveTo.x - 2;
                pointToMoveTo.y = pointToMoveTo.y - 2;
            }
            MoveToPoint(pointToMoveTo, new CSelectorWithParam(SceneMoveDone));
        }
        
        public void MoveToGardenWallSideArea()
        {
            // The garden wall uses the placement location without any device-dependent shift.
            CPoint pointToMoveTo = GetObjectPlacementLocation();
            MoveToPoint(pointToMoveTo, new CSelectorWithParam(SceneMoveDone));
        }
        
        public void MoveToMainDoor()
        {
            // (99, 136) is also the fixed location GetObjectPlacementLocation returns for a new
            // door.
            MoveToPoint(CGeometry.CPointMake(99, 136), new CSelectorWithParam(SceneMoveDone));
        }
        
        /// <summary>
        /// Same choice as the other area methods: the backyard center when the flag is set,
        /// otherwise the tile under the screen center.
        /// </summary>
        public void MoveToBackYardArea(bool inShouldPanToBackYardArea)
        {
            CPoint pointToMoveTo;
            if (inShouldPanToBackYardArea)
            {
                pointToMoveTo = GetBackyardCenterPosition();
            }
            else {
                CSize screenSize = CGameManagerWrapper.GetScreenSize();
                CPoint screenCenterPoint = renderElement.GetTransformedPoint(CGeometry.CPointMake(screenSize.width/2.0f, screenSize.height/2.0f), true);
                pointToMoveTo = mTileMapInfo.TileCoordForPosition(screenCenterPoint);
            }
            MoveToPoint(pointToMoveTo, new CSelectorWithParam(SceneMoveDone));
        }
        
        public void MoveToBackYardAreaAtPosition(CPoint inPosition)
        {
            // Moves to the given point unchanged, with SceneMoveDone as the completion selector.
            MoveToPoint(inPosition, new CSelectorWithParam(SceneMoveDone));
        }
        
        public void MoveToAreaAtPosition(CPoint inPosition)
        {
            // Passes null instead of a SceneMoveDone selector, then positions the redesign control
            // at (512, 384) pointing down.
            MoveToPoint(CGeometry.CPointMake(inPosition.x, inPosition.y), null);
            SCUserInterfaceManager.Instance().SetRedesignControlPosition(CGeometry.CPointMake(512.0f, 384.0f), SCRedesignControlPosition.eRedesignControlPositionDown);
        }



		/// <summary>
		/// Completion handler for the Move methods. When a placeable is pending in
		/// mPlacableType/mPlacableTypeID, it prepares or creates that object and then clears the
		/// pending pair, so a later move does nothing here. Actors and the listed wall, pillar and
		/// wall-decor subtypes fall into empty branches, so for them this handler only clears the
		/// pair.
		/// </summary>
		public void SceneMoveDone(object inElement)
		{
            if (mPlacableType != SCGameEntityTypes.eSCGameEntityTypeNone)
            {
                // The pending pair must name an existing entity, because its subtype is read
                // straight away.
                SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity(mPlacableType, mPlacableTypeID);
                uint gameEntitySubType = gameEntity.GetEntitySubType();
                    
                // Dwarf and medium crops are handed to the backyard manager. No tiled object is
                // created here for them.
                if (mPlacableType == SCGameEntityTypes.eSCGameEntityTypeFarmItems && (gameEntitySubType == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropDwarf || gameEntitySubType == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropMedium))
                {
                    SCBackYardManager.Instance.PrepareToPlaceObject(mPlacableType, (int)mPlacableTypeID);
                }
                else if (mPlacableType == SCGameEntityTypes.eSCGameEntityTypeActor)
                {
                }
                else if (mPlacableType == SCGameEntityTypes.eSCGameEntityTypeDecorative && (gameEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallDecorTop || gameEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallDecorMiddle || gameEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallDecorFull || gameEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypePillar || gameEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWallDecorMiddle || gameEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWallDecorTop || gameEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenPillar || gameEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallKitchenDecorFull || gameEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorTop || gameEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorMiddle|| gameEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenPillar || gameEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorFull))
                {
                } 
                else if(mPlacableType == SCGameEntityTypes.eSCGameEntityTypeDecorative && (gameEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeTable || gameEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeChair))
                {
                    // Tables and chairs are capped per level. Below the cap a new object is
                    // created; at or above it, matching placed furniture is offered for upgrade
                    // instead.
                    uint currentLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();

                    // Chairs are checked against a lower level: at level 20 with a garden
                    // restaurant constructed level of 3, extraFurnitureStates is 2 and chairs use
                    // level 18. Tables always use the current level.
                    int extraFurnitureStates = SCGameStateManager.Instance.GetGardenRestaurantContructedLevel() - 1;
                    int levelToUse = (int)currentLevel;
                    if (gameEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeChair)
                    {
                        levelToUse = levelToUse - extraFurnitureStates;
                    }
                    int maxItemsAllowed = SCGameEntityManager.Instance.GetMaxQuantityOfEntity(mPlacableType, (int)gameEntitySubType, levelToUse);
                    List<SCGameObject> alreadyPlacedObjectsOfThisType = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(mPlacableType, gameEntitySubType, false);
                    int alreadyPlaced = alreadyPlacedObjectsOfThisType.Count;
                    // For example, with a cap of 6 and 6 already placed, the upgrade branch runs
                    // instead of creating a seventh object.
                    if(alreadyPlaced < maxItemsAllowed)
                    {
                        

                        #region Upgrade Redisign
						// At level 1 under tutorial schema type 2, the point is (111, 138). Below
						// level 5 it is (112, 147). Otherwise it is the computed placement
						// location, which in farm-floor add-new mode can itself start a pan.
						CPoint placementPoint = GetObjectPlacementLocation();
						uint level = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
						if (SCUtilities.IsTutorialSchemaType2() && level == 1)
						{
							placementPoint = CGeometry.CPointMake(111.0f, 138.0f);
						}
						else if (level < 5)
						{
							placementPoint = CGeometry.CPointMake(112.0f, 147.0f);
						}

                        // The new object is created at the chosen point with state zero and the
                        // pending entity type and id.
                        SCGameObject gameObject = SCGameObjectManager.Instance.GetNewTiledGameObject(placementPoint, mPlacableType, mPlacableTypeID, 0, SCGameObjectStates.eSCGameObjectStateZero, false);
                        if (gameObject != null)
                        {
                            // Order matters: the redesign state is set, then the object is made
                            // the current selection, then the manager is put into the new-object
                            // rearrange state. ConfirmPlaceObject and CancelPlaceObject later act
                            // on this selection.
                            SCGameObjectManager.Instance.SetRedesignStateForObject(gameObject);
                            SCGameObjectManager.Instance.SetCurrentSelectedGameObject(gameObject);
                            SCGameObjectManager.Instance.SetCurrentGameState(SCGameObjectManagerStates.NewObject, SCGameObjectManagerNewObjectType.Rearrange );
                            CRenderElement renderElement = gameObject.GetRenderElementRef();
                            // A hidden render element is made visible before its z-order is set.
                            if(null != renderElement && !renderElement.IsVisible())
                            {
                                renderElement.SetIsVisible(true);
                            }
                            // The z-order is the integer sum of the tile coordinates plus 40. For
                            // example, the point (112, 147) gives 299.
                            renderElement.SetZOrder((float)((uint)placementPoint.x+(uint)placementPoint.y+40 ));
                            SCUserInterfaceManager.Instance().SetRedesignControlPosition(CGeometry.CPointMake(512.0f, 384.0f), SCRedesignControlPosition.eRedesignControlPositionDown);
                            
                            // The object is brought to its current state only after its redesign
                            // state, visibility and z-order have been set.
                            gameObject.UpdateToCurrentState();
                            gameObject.Release();
                        }
                        #endregion
                    }
                    else
                    {
                        // At the cap, every placed furniture of this subtype is checked as an
                        // upgrade target for the pending entity.
                        SCUtilityItem currActiveFurniture = (SCUtilityItem)gameEntity;
                        //Check for other placed furnitures for upgrading
                        foreach (SCGameObject obj in alreadyPlacedObjectsOfThisType)
                        {
                            SCGameObject placedObject = obj;
                            SCUtilityItem placedFurniture = (SCUtilityItem)placedObject.GetGameEntityRef();
                            // A placed piece qualifies when its entity id differs from the pending
                            // one and it has no more sub-items than the pending one. With 3
                            // sub-items pending, placed pieces with 2 or 3 qualify and a piece
                            // with 4 does not.
                            if(placedFurniture != null && placedFurniture.GetEntityID() != mPlacableTypeID && placedFurniture.GetSubItems().Count <= currActiveFurniture.GetSubItems().Count)
                            {
                                placedObject.SelectObjectForUpgradeWith(mPlacableTypeID);
                            }
                            
                        }
                        // The pending pair is cleared here and again after the branch chain, with
                        // the same result.
                        mPlacableType = SCGameEntityTypes.eSCGameEntityTypeNone; mPlacableTypeID = 0;
                    }
                    
                } 
                else
                {
                    #region Upgrade Redisign
					// All remaining entity types start from the computed placement location. Soil
					// plots and restaurant boards may override it.
					CPoint placementPoint = GetObjectPlacementLocation();

					// Below level 10, soil plots get their position from
					// GetSoilPlotPlacementPosition, which is seeded with the computed location.
					if (mPlacableType == SCGameEntityTypes.eSCGameEntityTypeFarmItems && gameEntitySubType == (uint)SCFarmItemSubTypes.eSCFarmItemTypeSoil && SCUserDetailsManager.Instance.GetCurrentLevelNumber() < 10)
					{
						placementPoint = GetSoilPlotPlacementPosition(placementPoint);
					}
                    // Restaurant boards switch the manager into board-upgrade handling and always
                    // use the fixed point (84, 137).
                    if(SCGameEntityManager.Instance.IsEntityIdRestaurantBoard(mPlacableTypeID))
                    {
                        SCGameObjectManager.Instance.SetUpgradingRestaurantBoard();
                        placementPoint = CGeometry.CPointMake(84.0f, 137.0f);
                    }
					
                    SCGameObject gameObject = SCGameObjectManager.Instance.GetNewTiledGameObject(placementPoint, mPlacableType, mPlacableTypeID, 0, SCGameObjectStates.eSCGameObjectStateZero, false);
                    if (gameObject != null)
                    {
                        SCGameObjectManager.Instance.SetRedesignStateForObject(gameObject);
                        SCGameObjectManager.Instance.SetCurrentSelectedGameObject(gameObject);
                        SCGameObjectManager.Instance.SetCurrentGameState(SCGameObjectManagerStates.NewObject, SCGameObjectManagerNewObjectType.Rearrange );
                        CRenderElement renderElement = gameObject.GetRenderElementRef();
                        if(null != renderElement && !renderElement.IsVisible())
                        {
                            renderElement.SetIsVisible(true);
                        }
                        // The same z-order rule as for furniture applies: the integer x plus y
                        // plus 40.
                        renderElement.SetZOrder((float)((uint)placementPoint.x+(uint)placementPoint.y+40 ));
                        SCUserInterfaceManager.Instance().SetRedesignControlPosition(CGeometry.CPointMake(512.0f, 384.0f), SCRedesignControlPosition.eRedesignControlPositionDown);

                        gameObject.UpdateToCurrentState();
                        gameObject.Release();

                        //Some objects like hedge entity object is not visible until we move it a bit from its position
                        //So call DisableUnusedObjects after such entity is initialized for redesign mode on
                        if (mPlacableType == SCGameEntityTypes.eSCGameEntityTypeDecorative && gameEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeFarmFloor)
                        {
                            SCGameObjectManager.Instance.DisableUnusedObjects();
                        }
                    }
                    #endregion
                }
                
                // The pair is cleared only after GetObjectPlacementLocation has read it above.
                // Clearing it earlier would make that lookup use type None.
                mPlacableType = SCGameEntityTypes.eSCGameEntityTypeNone;
                mPlacableTypeID = 0;
            }
			
		}
		
		/// <summary>
		/// Picks where a new object should appear, reading mTMMode, mNewObjectType and the pending
		/// entity. Special placement applies only in add-new mode. There, a zero point from the
		/// manager means no position was found, and a fixed fallback is used. All other cases use
		/// the tile under the screen center.
		/// </summary>
		public CPoint GetObjectPlacementLocation()
        {
			CPoint pointToMoveTo = CGeometry.CPointMake(0,0);
			// Looked up from the pending pair, so this call is only meaningful while mPlacableType
			// and mPlacableTypeID are set.
			SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity(mPlacableType, mPlacableTypeID);
			
			if(mTMMode == SCTileMapMode.eTMModeAddNew && mNewObjectType == SCTMModeAddNewType.eTMAddNewWallDecorative)
			{
				pointToMoveTo = SCGameObjectManager.Instance.GetWallDecorativePlacementPosition(gameEntity);
				// CPointZero is treated as "no position found". A real placement at (0, 0) would
				// therefore be replaced by (107, 130).
				if(CGeometry.CPointEqualToPoint(pointToMoveTo, CGeometry.CPointZero) == true)
				{
					pointToMoveTo = CGeometry.CPointMake(107, 130);
				}
			}
			else if(mTMMode == SCTileMapMode.eTMModeAddNew && mNewObjectType == SCTMModeAddNewType.eTMAddNewKitchenWallDecorative)
			{
				pointToMoveTo = SCGameObjectManager.Instance.GetKitchenWallDecorativePlacementPosition(gameEntity);
				if(CGeometry.CPointEqualToPoint(pointToMoveTo, CGeometry.CPointZero) == true)
				{
					pointToMoveTo = CGeometry.CPointMake(101, 102);
				}
			}
			else if(mTMMode == SCTileMapMode.eTMModeAddNew && mNewObjectType == SCTMModeAddNewType.eTMAddNewGardenWallDecorative)
			{
				pointToMoveTo = SCGameObjectManager.Instance.GetGardenWallDecorativePlacementPosition(gameEntity);
				if(CGeometry.CPointEqualToPoint(pointToMoveTo, CGeometry.CPointZero) == true)
				{
					pointToMoveTo = CGeometry.CPointMake(165, 140);
				}
			}
			else if(mTMMode == SCTileMapMode.eTMModeAddNew && mNewObjectType == SCTMModeAddNewType.eTMAddNewDoor)
			{
				// Doors always use the fixed point (99, 136), the same point used by
				// MoveToMainDoor.
				pointToMoveTo = CGeometry.CPointMake(99, 136);
			}
			else if(mTMMode == SCTileMapMode.eTMModeAddNew && mNewObjectType == SCTMModeAddNewType.eTMAddNewFarmFloorDecorative)
			{
				// For farm floors, a zero result falls back to the tile under the screen center.
				pointToMoveTo = GetFarmFloorPlacementPosition();
				if(CGeometry.CPointEqualToPoint(pointToMoveTo, CGeometry.CPointZero) == true)
				{
					CSize screenSize = CGameManagerWrapper.GetScreenSize();
					CPoint screenCenterPoint = renderElement.GetTransformedPoint(CGeometry.CPointMake(screenSize.width/2.0f, screenSize.height/2.0f), true);
					pointToMoveTo = mTileMapInfo.TileCoordForPosition(screenCenterPoint);
				}
				else
				{
					// A non-zero farm-floor position also pans the camera there through
					// MoveToPoint with no selector, so this getter has a side effect in that case.
					MoveToPoint(pointToMoveTo, null);
				}
			}
			else
			{
				// Every other mode or object type uses the tile under the middle of the screen.
				CSize screenSize = CGameManagerWrapper.GetScreenSize();
				CPoint screenCenterPoint = renderElement.GetTransformedPoint(CGeometry.CPointMake(screenSize.width/2.0f, screenSize.height/2.0f), true);
				pointToMoveTo = mTileMapInfo.TileCoordForPosition(screenCenterPoint);
			}
			
			return pointToMoveTo;
        }
    }
}

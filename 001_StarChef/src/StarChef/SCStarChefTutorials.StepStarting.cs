/*
 * Runs the setup for a tutorial step at the moment it starts, keyed by the step number. Depending
 * on the step, that setup moves or focuses the camera, highlights and activates world objects,
 * opens dialogs, or highlights controls inside them. Cases that target a world object find it
 * through the game object manager by entity id or by type and subtype, use only the first match,
 * and skip the work when nothing matches. Dialog cases fetch the scene from the scene handler and
 * touch it only when it is non-null, and many also require it to be active. A few steps also
 * change shared state: the gardener id field, a step's content text, the completed-tutorials list,
 * the bot gift time and a player preference.
 */
using System.Collections.Generic;
using Neuron;
using UnityEngine;
using UnityEngine.UI;
using AppleMusic;

namespace StarChef
{
    public partial class SCStarChefTutorials
    {
        /// <summary>
        /// Called with the number of the step that is starting. The switch has no default branch,
        /// so a number with no case does nothing, just like the listed cases whose bodies are
        /// empty. Several numbers share one body through stacked case labels.
        /// </summary>
        public void StarChefTutorialStepStarting(uint inTutorialNum)
        {
            // The region labels only group the cases. Because the switch dispatches on the value
            // alone, case order has no effect, and a region may hold numbers from unrelated
            // ranges.
            switch (inTutorialNum)
            {
                #region TUTORIAL_START_00
                // Step 1 points the camera at the soup station stored in the class field and
                // resets the active state with false.
                case 1:
                    {
                        FocusCameraOnObject(mSoupStationID);
                        RestoreActiveState(false);

                        break;
                    }
                // The hint-system manager can return a non-positive order wheel id. Only a
                // positive id is used: with zero or a negative value, the focus, reset, highlight
                // and activation are all skipped.
                case 1513:
                    {
                        // The id is an int here. It is checked while still signed, and only then
                        // cast to uint for the object calls.
                        int orderwheelId = SCHintSystemManager.Instance().GetHintSystemOrderWheelId();
                        if (orderwheelId > 0)
                        {
                            FocusCameraOnObject((uint)orderwheelId);
                            RestoreActiveState(false);
                            HighlightObject((uint)orderwheelId, true);
                            ActivateObject((uint)orderwheelId);
                        }
                        break;
                    }
                // Step 1514 sends the game scene to the kitchen area. Step 1515, next, sends it to
                // the restaurant area. The arguments are passed as they stand to those scene
                // methods.
                case 1514:
                    {
                        SCUserInterfaceManager.Instance().GetGameScene().MoveToKitchenArea(true, 0);
                        break;
                    }
                case 1515:
                    {
                        SCUserInterfaceManager.Instance().GetGameScene().MoveToRestaurentArea(true);
                        break;
                    }
                // The hint-system unlock-plot id is cast to uint and focused with no check on its
                // value.
                case 1516:
                    {
                        int UnlockPlotId = SCHintSystemManager.Instance().GetHintSystemUnlockPlotObjectId();
                        FocusCameraOnObject((uint)UnlockPlotId);
                        break;
                    }
                // The VIP lounge id comes from the VIP manager and is focused as returned.
                case 1517:
                    {
                        uint vipLounge = SCVIPManager.Instance.GetVIPLoungeObjectId();
                        FocusCameraOnObject(vipLounge);
                        break;
                    }
                // The academy building id comes from the academy manager and is focused as
                // returned.
                case 1518:
                    {
                        uint academyBuilding = SCAcademyManager.Instance().GetAcademyBuildingObjectId();
                        FocusCameraOnObject(academyBuilding);
                        break;
                    }
                // Instead of focusing an object, this step moves the game scene to the fixed map
                // point (36, 121), passing null as the second argument.
                case 1519:
                    {
                        SCTileMapScene gameScene = SCUserInterfaceManager.Instance().GetGameScene();
                        CPoint point = CGeometry.CPointMake(36, 121);
                        gameScene.MoveToPoint(point, null);
                        break;
                    }
                // Steps 40 and 1005 share this body. Both only open the star-up goal dialog,
                // passing true.
                case 40:
                case 1005:
                    {
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStarUpGoalDialogUI(true);
                        break;
                    }
                // This step can change its own dialog text before the dialog opens. In the second
                // tutorial schema, it first updates the star-up goals and posts an achievement.
                // Under config id 4, it swaps the content text for this step's number. The dialog
                // is opened last, so any new text is already in place.
                case 181:
                    {
                        if (SCUtilities.IsTutorialSchemaType2())
                        {
                            SCUserDetailsManager.Instance.UpdatedStarUpGoals();
                            SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCChefInitiate, 1, true);
                        }
                        if (SCGameConfigManager.Instance().GetConfigId() == 4)
                        {
                            // inTutorialNum is 181 at this point, so the text is set for this same
                            // step.
                            SCTutorialManager.Instance().SetContentTextForTutorialId(inTutorialNum, "TUT_BBQ_GOAL_DLG");
                        }
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStarUpGoalDialogUI(true);
                        break;
                    }
                // The gift time is stamped only for the first entry of the bot info map, using the
                // current game time. With an empty map, nothing at all happens.
                case 183:
                    {
                        List<SCBotInfo> kBotInfoMap = SCBotConfigManager.Instance().GetBotInfoMap();
                        if (kBotInfoMap.Count > 0)
                        {
                            SCBotInfoManager.Instance.SetGiftSentByBotTime(kBotInfoMap[0].mId, SCGameTimeManager.Instance().GetCurrentTime());
                            // The newsletter notification is shown only when the current user
                            // scene is the player's own.
                            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
                            {
                                SceneHandler.Instance().mUserInterfaceScene.mNewsLetterNotification.SetActive(true);
                            }
                        }
                        break;
                    }
                // Listed, but it does nothing when the step starts.
                case 184:
                    {
                        break;
                    }
                #endregion
                #region CARPENTERY_TUTORIAL
                // The first object with entity id 10188 gets a highlight only. Nothing is focused
                // or activated.
                case 351:
                    {
                        List<SCGameObject> kCarpenter = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10188);
                        if (kCarpenter.Count > 0)
                        {
                            HighlightObject(kCarpenter[0].GetObjectID(), true);
                        }
                    }
                    break;
                // Everything here, including the reset, runs only when an object with entity id
                // 10187 exists. The camera moves to the fixed point (55, 90) rather than to the
                // object, and the object is then activated and highlighted.
                case 352:
                    {
                        List<SCGameObject> kCarpenterWorkshop = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10187);
                        if(kCarpenterWorkshop.Count > 0){
                            RestoreActiveState(false);
                            SCTileMapScene kGameScene = SCUserInterfaceManager.Instance().GetGameScene();
                            CPoint point = new CPoint(55, 90);
                            // This MoveToPoint call passes a third argument of false, which the
                            // overload used in step 1519 does not.
                            kGameScene.MoveToPoint(point, null, false);
                            ActivateObject(kCarpenterWorkshop[0].GetObjectID());
                            HighlightObject(kCarpenterWorkshop[0].GetObjectID(), true);
                        }
                    }
                    break;
                // Listed, but it does nothing when the step starts.
                case 356:
                    break;
                #endregion
                #region SMELTER_TUTORIAL
                // Same pattern as step 351, using entity id 10189: a highlight only.
                case 361:
                    {
                        List<SCGameObject> kSmelter = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10189);
                        if (kSmelter.Count > 0)
                        {
                            HighlightObject(kSmelter[0].GetObjectID(), true);
                        }
                    }
                    break;
                // Same pattern as step 352, with entity id 10190 and fixed point (30, 115). The
                // reset, move, activation and highlight are all skipped when no such object
                // exists.
                case 362:
                    {
                        List<SCGameObject> kSmelterWorkshop = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10190);
                        if(kSmelterWorkshop.Count > 0){
                            RestoreActiveState(false);
                            SCTileMapScene kGameScene = SCUserInterfaceManager.Instance().GetGameScene();
                            CPoint point = new CPoint(30, 115);
                            kGameScene.MoveToPoint(point, null, false);
                            
                            ActivateObject(kSmelterWorkshop[0].GetObjectID());
                            HighlightObject(kSmelterWorkshop[0].GetObjectID(), true);
                        }
                    }
                    break;
                #endregion
                #region TECHNOPOLIS_BUILDING_TUTORIAL
                // Step 381 clears the challenge event building indicator, resets the active state
                // and pans to the challenge building. None of this depends on whether a building
                // object exists.
                case 381:
                    {
                        SCRevChefChallengeEventManager.Instance().ResetBuildingIndicator();
                        RestoreActiveState(false);
                        // The "as" cast gives null if the returned scene is not an SCTileMapScene.
                        // The next line uses the result without a check.
                        SCTileMapScene kGameScene = SCUserInterfaceManager.Instance().GetGameScene() as SCTileMapScene;
                        kGameScene.PanToChefChallengeBuilding();
                    }
                    break;
                // Step 385 does the work of step 381 plus activating and highlighting the first
                // object with entity id 10191. It skips all of it when no such object exists, and
                // it does not clear the building indicator.
                case 385:
                    {
                        List<SCGameObject> kTechnoPolisBuilding = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10191);
                        if(kTechnoPolisBuilding.Count > 0)
                        {
                            RestoreActiveState(false);
                            SCTileMapScene kGameScene = SCUserInterfaceManager.Instance().GetGameScene() as SCTileMapScene;
                            kGameScene.PanToChefChallengeBuilding();
                            ActivateObject(kTechnoPolisBuilding[0].GetObjectID());
                            HighlightObject(kTechnoPolisBuilding[0].GetObjectID(), true);
                        }
                    }
                    break;
                // The challenge dialog is looked up by the number 15155. The tutorial arrow is
                // shown only when that dialog exists and is active.
                case 383:
                    {
                        RevChefChallengeScene kRevChefChallengeScene = SceneHandler.Instance().GetDialogScene<RevChefChallengeScene>(15155);
                        if(kRevChefChallengeScene != null && kRevChefChallengeScene.gameObject.activeSelf)
                        {
                            kRevChefChallengeScene.ShowTutorialArrow();
                        }
                    }
                    break;
                // The config id picks the step's content text: id 4 and id 5 each get their own
                // key, and any other id keeps the text already set. The text is set before the
                // star-up goal dialog opens.
                case 386:
                    {
                        List<SCGameObject> kTechnoPolisBuilding = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10191);
                        if (kTechnoPolisBuilding.Count > 0)
                        {
                            SCTileMapScene kGameScene = SCUserInterfaceManager.Instance().GetGameScene() as SCTileMapScene;
                            kGameScene.PanToChefChallengeBuilding();
                        }
                    }
                    break;
                #endregion
                #region BBQ_PLOT_GOALS
                case 191:
                    {
                        if (SCGameConfigManager.Instance().GetConfigId() == 4)
                        {
                            SCTutorialManager.Instance().SetContentTextForTutorialId(191, "TUT_FRH_CUIS_GOAL_DLG");
                        }
                        else if (SCGameConfigManager.Instance().GetConfigId() == 5)
                        {
                            SCTutorialManager.Instance().SetContentTextForTutorialId(191, "TUT_BBQ_GOAL_DLG_CONF_04");
                        }
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStarUpGoalDialogUI(true);
                    }
                    break;
                // Step 301 opens the star-up goal dialog with no change to its text.
                case 301:
                    {
                        
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStarUpGoalDialogUI(true);
                    }
                    break;
                // Steps 171 and 172 only reset the active state, passing false.
                case 171:
                case 172:
                    {
                        RestoreActiveState(false);
                    }
                    break;
                #endregion

                #region TUTORIAL_START_00
                // The order of steps matters here. The waiter is first moved to its default
                // tutorial ticket position. The game scene then follows the waiter's id, and the
                // camera focuses on it.
                case 3:
                    {
                        SCGameObjectManager.Instance.RepositionGameObject(SCGameObjectManager.Instance.GetGameObjectFromId(mWaiterID), SCDefaults.SC_WAITER_DEFAULT_TUT_TICKET_POS);
                        SCUserInterfaceManager.Instance().GetGameScene().SetFollowObjectWithID(mWaiterID);
                        FocusCameraOnObject(mWaiterID);

                        // In the second tutorial schema, the table in mTableID is queued for the
                        // waiter, but only if the waiter has no tables to attend yet. This keeps
                        // the table from being added twice when the queue already has work.
                        if (SCUtilities.IsTutorialSchemaType2() && !SCWaiterManager.Instance.AreThereTablesToAttend())
                        {
                            SCWaiterManager.Instance.AddToTablesToAttend(mTableID);
                        }

                        break;
                    }
                // The order wheel from the class field is focused, the active state is reset, and
                // the wheel is highlighted and then activated.
                case 4:
                    {
                        FocusCameraOnObject(mOrderWheelID);
                        RestoreActiveState(false);
                        HighlightObject(mOrderWheelID, true);
                        ActivateObject(mOrderWheelID);
                        break;
                    }
                // The order view is opened first, so that the scene lookup that follows can find
                // it.
                case 5:
                    {
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowOrderView(SCApplianceSubTypes.eSCApplianceOrderWheel);

                        OrderViewScene orderViewScene = SceneHandler.Instance().GetDialogScene<OrderViewScene>(SceneHandler.SceneType.OrderViewScene);
                        // The highlights run only when the order view exists and is active. All
                        // three highlight kinds (glow, paper animation and arrow) go on the first
                        // order wheel paper, with the same pair of numbers 5202 and 5040.
                        if(orderViewScene != null && orderViewScene.gameObject.activeSelf)
                        {
                            orderViewScene.UpdateOrderViewForTutorialBegin((int)inTutorialNum);
                            HighlightUIElement(orderViewScene.mOrderWheelPapers[0].gameObject, SCTutHighlightTypes.eSCTutUIElementGlowHighlight, true, 5202, 5040);
                            HighlightUIElement(orderViewScene.mOrderWheelPapers[0].gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationPaper, true, 5202, 5040);
                            HighlightUIElement(orderViewScene.mOrderWheelPapers[0].gameObject, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, true, 5202, 5040);
                        }
                        break;
                    }
                // The order view is opened again and looked up. Unlike step 5, only a non-null
                // check is done here; the active flag is not tested.
                case 6:
                    {
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowOrderView(SCApplianceSubTypes.eSCApplianceOrderWheel);

                        OrderViewScene orderViewScene = SceneHandler.Instance().GetDialogScene<OrderViewScene>(SceneHandler.SceneType.OrderViewScene);
                        if(orderViewScene != null)
                        {
                            // The arrow on the order details panel appears only in the second
                            // tutorial schema. The serve button's animation highlight is added in
                            // every schema.
                            if(SCUtilities.IsTutorialSchemaType2())
                            {
                                HighlightUIElement(orderViewScene.mOrderDetailsPanelHolder, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, true, 5202, 5059);
                            }
                            HighlightUIElement(orderViewScene.mOrderServeButtonTag.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, true, 5202, 5059);
                        }
                        break;
                    }
                    
                // Steps 12, 29, 41 and 284 share this body. They reset the active state and
                // activate the order wheel, without any focus or highlight.
                case 12:
                case 29:
                case 41:
                case 284:
                    {
                        RestoreActiveState(false);
                        ActivateObject(mOrderWheelID);
                        break;
                    }
                // Steps 13 and 9210 only open the order view for the order wheel appliance
                // subtype.
                case 13:
                case 9210:
                    {
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowOrderView(SCApplianceSubTypes.eSCApplianceOrderWheel);
                        break;
                    }
                // Listed, but it does nothing when the step starts.
                case 14:
                    {
                        break;
                    }
                // Steps 15 and 44 only move the camera onto the soup station.
                case 15:
                case 44:
                    {
                        FocusCameraOnObject(mSoupStationID);
                        break;
                    }
                // The recipe preparation UI opens for the first appliance of the cooking-station
                // subtype. With no such appliance, the step does nothing.
                case 17:
                case 1700:
                    {
                        List<SCGameObject> soupPots = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeAppliance, (uint)SCApplianceSubTypes.eSCApplianceCookingStation);
                        if (soupPots.Count > 0)
                        {
                            SCUserInterfaceManager.Instance().ShowRecipePreparationUIWithID(soupPots[0].GetObjectID());
                        }
                    }
                    break;
                // The ingredient store UI opens for the first store of the dairy subtype. With no
                // such store, the step does nothing.
                case 19:
                    {
                        List<SCGameObject> inventoryStores = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeStore, (uint)SCStoreSubTypes.eSCStoreTypeDairy);
                        if (inventoryStores.Count > 0)
                        {
                            SCUserInterfaceManager.Instance().ShowIngredientStoreUIWithID(inventoryStores[0].GetObjectID());
                        }
                        break;
                    }
                // The scroll view is arrowed only when the ingredients scene exists. The active
                // flag is not checked.
                case 20:
                    {
                        IngredientsScene ingredientsScene = SceneHandler.Instance().GetDialogScene<IngredientsScene>(SceneHandler.SceneType.IngredientsScene);
                        if(ingredientsScene != null)
                        {
                            HighlightUIElement(ingredientsScene.mIngredientScrollView.gameObject, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, true, 15017, 4314);
                        }

                        // Only case label 20 reaches this body, so the check always holds: both
                        // events are sent each time the step starts, whether or not the scene was
                        // found.
                        if (inTutorialNum == 20)
                        {
                            SCEventManager.Instance.SendEvent(SCEventNames.T_CART_LIST_TUTORIAL_SHOWN, string.Empty);
                            SCEventManager.Instance.SendTutorialEvent(SCEventNames.T_CART_LIST_TUTORIAL_SHOWN_APSALAR, string.Empty);
                        }

                    }
                    break;
                // The goodies icon is highlighted only when the scene handler has a top menu.
                case 1021:
                    {
                        if (SceneHandler.Instance().mTopMenu != null)
                        {
                            HighlightUIElement(SceneHandler.Instance().mTopMenu.mGoodiesIconImage.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, true, 1001, 4580);
                        }
                    }
                    break;
                // The scene is fetched before the store UI is opened. Its tutorial update runs
                // only if the scene was already active. The later highlights use that same earlier
                // reference, so they are skipped if the scene was null at the start of the step.
                case 21:
                    {
                        IngredientsScene ingredientsScene = SceneHandler.Instance().GetDialogScene<IngredientsScene>(SceneHandler.SceneType.IngredientsScene);
                        if(ingredientsScene != null && ingredientsScene.gameObject.activeSelf)
                        {
                            ingredientsScene.UpdateIngredientSceneForTutorialStart(inTutorialNum);
                        }

                        List<SCGameObject> inventoryStores = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeStore, (uint)SCStoreSubTypes.eSCStoreTypeDairy);
                        if (inventoryStores.Count > 0)
                        {
                            SCUserInterfaceManager.Instance().ShowIngredientStoreUIWithID(inventoryStores[0].GetObjectID());
                        }

                        if (ingredientsScene != null)
                        {
                            // Both buttons get an animation highlight. They share 15017 and 4454,
                            // but the last argument differs: 1 for the coin button and 6102 for
                            // the buy text.
                            HighlightUIElement(ingredientsScene.mCoinButton.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, true, 15017, 4454, 1);
                            HighlightUIElement(ingredientsScene.mBuyBtnText.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, true, 15017, 4454, 6102);
                        }
                        break;
                    }
                // Step 22 repeats the store opening of step 19, with no highlights.
                case 22:
                    {
                        List<SCGameObject> inventoryStores = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeStore, (uint)SCStoreSubTypes.eSCStoreTypeDairy);
                        if (inventoryStores.Count > 0)
                        {
                            SCUserInterfaceManager.Instance().ShowIngredientStoreUIWithID(inventoryStores[0].GetObjectID());
                        }
                        break;
                    }
                // Steps 1121 and 1122 open the cooking-station recipe UI only in the second
                // tutorial schema. In any other schema they do nothing.
                case 1121:
                case 1122:
                    {
                        if (SCUtilities.IsTutorialSchemaType2())
                        {
                            List<SCGameObject> soupPots = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeAppliance, (uint)SCApplianceSubTypes.eSCApplianceCookingStation);
                            if (soupPots.Count > 0)
                            {
                                SCUserInterfaceManager.Instance().ShowRecipePreparationUIWithID(soupPots[0].GetObjectID());
                            }
                        }
                    }
                    break;
                // Steps 24 and 25 open the first cooking-station recipe UI, the same way as step
                // 17.
                case 24:
                case 25:
                    {
                        List<SCGameObject> soupPots = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeAppliance, (uint)SCApplianceSubTypes.eSCApplianceCookingStation);
                        if (soupPots.Count > 0)
                        {
                            SCUserInterfaceManager.Instance().ShowRecipePreparationUIWithID(soupPots[0].GetObjectID());
                        }
                    }
                    break;
                // This is one of the few steps that resets the active state with true instead of
                // false.
                case 30:
                    {
                        RestoreActiveState(true);
                    }
                    break;
                // Step 32 only resets the active state, passing false.
                case 32:
                    {
                        RestoreActiveState(false);
                    }
                    break;
                // The store table set button is not highlighted right away. It gets its highlight
                // from a LeanTween callback that runs 1.5 seconds later. The callback is scheduled
                // only if the user interface scene exists when the step starts.
                case 33:
                    {
                        RestoreActiveState(false);

                        if(SceneHandler.Instance().mUserInterfaceScene!=null)
                        {
                            LeanTween.delayedCall(1.5f, delegate()
                            {
                                // The callback checks the current tutorial number again when it
                                // fires. If the player has moved past step 33 within the 1.5
                                // seconds, no highlight is applied, so it cannot land on a later
                                // step.
                                uint _currentTut = SCTutorialManager.Instance().GetCurrentTutorialNumber();
                                if (_currentTut == 33)
                                {
                                    HighlightUIElement(SceneHandler.Instance().mUserInterfaceScene.mStoreTableSetButton.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, true, 1002, 5014);
                                }

                            });
                        }
                    }
                    break;
                // Step 280 only focuses the camera on the table in the class field.
                case 280:
                    {
                        FocusCameraOnObject(mTableID);
                    }
                    break;
                // Step 281 focuses the camera on the soup station and highlights it, without
                // activating it.
                case 281:
                    {
                        FocusCameraOnObject(mSoupStationID);
                        HighlightObject(mSoupStationID, true);
                    }
                    break;
                // The restaurant manager returns a table id. A value of 0 means there is nothing
                // to show, so the camera moves only when the id is above zero.
                case 286:
                    {
                        uint pointsTable = SCRestaurentManager.Instance.GetRegisteredRestaurantTableWithPoints();
                        if (pointsTable > 0)
                        {
                            FocusCameraOnObject(pointsTable);
                        }
                    }
                    break;
                // Steps 42, 43, 9211 and 70 share this body. Each only opens the order view for
                // the order wheel.
                case 42:
                case 43:
                case 9211:
                case 70:
                    {
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowOrderView(SCApplianceSubTypes.eSCApplianceOrderWheel);
                    }
                    break;
                // The recipe scene's ingredient highlight is turned off and its close control is
                // shown. Then, if the recipe cook scene is active, its show and hide animation
                // timings are set before button action 5140 runs, so that action plays with these
                // values.
                case 9212:
                    {
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().HighlightRecipeSceneIngredients(false);
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowRecipeSceneClose(true);

                        RecipeCookScene _recipeCookScene = SceneHandler.Instance().GetDialogScene<RecipeCookScene>(SceneHandler.SceneType.RecipeCookScene);
                        if(_recipeCookScene != null && _recipeCookScene.gameObject.activeSelf)
                        {
                            _recipeCookScene.SetDialogShowStartScale(0.001f);
                            _recipeCookScene.SetShowAnimDuration(1.5f);
                            _recipeCookScene.SetHideAnimDuration(1.0f);
                            _recipeCookScene.HandleButtonAction(5140);
                        }
                    }
                    break;              
                // Despite the local name, the id comes from the hint system's soil plot getter. It
                // is cast and focused with no check on its value.
                case 1511:
                    {
                        int OrderwheelId = SCHintSystemManager.Instance().GetHintSystemSoilPlotId();
                        FocusCameraOnObject((uint)OrderwheelId);
                    }
                    break;

                case 47:
                    {
                        //Focus on Gardner
                        RestoreActiveState(false);
                        // The gardener id kept from earlier is tried first. It is used only when
                        // the id is non-zero and still resolves to a game object.
                        SCGameObject kGardner = SCGameObjectManager.Instance.GetGameObjectFromId(mGardnerID);

                        if (mGardnerID != 0 && kGardner != null)
                        {
                            FocusCameraOnObject(mGardnerID);
                            SCUserInterfaceManager.Instance().GetGameScene().SetFollowObjectWithID(mGardnerID);
                        }
                        else
                        {
                            // Fallback: the purchased objects on screen are scanned in list order.
                            // The first actor whose subtype is gardener becomes the new
                            // mGardnerID, and the loop stops there.
                            List<uint> kPurchasedObjectsOnScreen = SCGameObjectManager.Instance.GetListOfPurchasedObjectsOnScreen();
                            for (int i = 0; i < kPurchasedObjectsOnScreen.Count; i++)
                            {
                                SCGameObject kTemp = SCGameObjectManager.Instance.GetGameObjectFromId(kPurchasedObjectsOnScreen[i]);
                                SCGameEntity kGameEntity = kTemp.GetGameEntityRef();
                                if (kGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeActor && kGameEntity.GetEntitySubType() == (uint)SCActorSubTypes.eSCActorTypeGardener)
                                {
                                    // This write changes the class field, so later steps that use
                                    // mGardnerID see the gardener found here.
                                    mGardnerID = kPurchasedObjectsOnScreen[i];
                                    break;
                                }
                            }
                            // The id is resolved again after the scan. If the scan found no
                            // gardener and the old id was 0 or stale, this check fails and the
                            // camera is left where it was.
                            kGardner = SCGameObjectManager.Instance.GetGameObjectFromId(mGardnerID);
                            if (mGardnerID != 0 && kGardner != null)
                            {
                                FocusCameraOnObject(mGardnerID);
                                SCUserInterfaceManager.Instance().GetGameScene().SetFollowObjectWithID(mGardnerID);
                            }
                        }
                    }
                    break;
                // The soil plots are gathered once and used for two separate passes.
                case 49:
                    {
                        RestoreActiveState(false);
                        List<SCGameObject> kFarms = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeFarmItems, (uint)SCFarmItemSubTypes.eSCFarmItemTypeSoil);
                        if (kFarms.Count > 0)
                        {
                            // Only the first plot with no sub-objects and an idle design state
                            // gets the camera and the highlight. The loop breaks after that one
                            // plot.
                            foreach (SCGameObject kFarm in kFarms)
                            {
                                if (kFarm.GetSubObjects().Count == 0 && kFarm.GetObjectDesignState() == SCGameObjectDesignStates.eSCGameObjectStateIdle)
                                {
                                    FocusCameraOnObject(kFarm.GetObjectID());
                                    HighlightObject(kFarm.GetObjectID(), true);
                                    break;
                                }
                            }
                            // The second pass activates every soil plot, including the ones the
                            // first pass skipped. So all plots take input, while only one is
                            // pointed out.
                            foreach (SCGameObject kFarm in kFarms)
                            {
                                ActivateObject(kFarm.GetObjectID());
                            }
                        }
                    }
                    break;
                // The target is the child at index 3 of the grid layout inside the items scroll
                // content, which is the fourth cell. The check 3 < childCount means at least four
                // cells are needed; with fewer, both references stay null.
                case 50:
                    {
                        BackyardItemsScene kBackYardItemScene = SceneHandler.Instance().GetDialogScene<BackyardItemsScene>(SceneHandler.SceneType.BackyardItemsScene);
                        if (kBackYardItemScene != null)
                        {
                            GameObject kTomatoGameObjectImage = null;
                            GameObject kTomatoGameObject = null;

                            GridLayoutGroup kLayoutGroup = kBackYardItemScene.mItemsScrollRect.content.GetComponent<GridLayoutGroup>();
                            if (kLayoutGroup != null && 3 < kLayoutGroup.transform.childCount)
                            {
                                Transform kChildTransform = kLayoutGroup.transform.GetChild(3);
                                kTomatoGameObject = kChildTransform.gameObject;
                                BackyardItemScrollViewCell kBackYardCell = kTomatoGameObject.GetComponent<BackyardItemScrollViewCell>();
                                if (kBackYardCell != null)
                                {
                                    kTomatoGameObjectImage = kBackYardCell.mItemImage.gameObject;
                                }
                            }

                            // The image highlight is requested even when no cell was found, in
                            // which case the first argument is null. The extra arrow on the whole
                            // cell appears only in the second tutorial schema, and only when the
                            // cell was found.
                            HighlightUIElement(kTomatoGameObjectImage, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, true, 15013, 4067, 4, 4609);
                            if(SCUtilities.IsTutorialSchemaType2() && kTomatoGameObject != null)
                            {
                                HighlightUIElement(kTomatoGameObject, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, true, 15013, 4067, 4, 4609);
                            }
                        }
                    }
                    break;
                // Steps 51 and 54 play the soil plot swipe animation on the game scene.
                case 51:
                case 54:
                    {
                        SCUserInterfaceManager.Instance().GetGameScene().ShowSoilPlotSwipeAnimation();
                    }
                    break;
                // Step 67 focuses the camera on the order wheel and highlights it. Unlike step 4,
                // it does not reset the active state or activate the wheel.
                case 67:
                    {
                        FocusCameraOnObject(mOrderWheelID);
                        HighlightObject(mOrderWheelID, true);
                    }
                    break;
                // Step 75 focuses the camera on the table in the class field.
                case 75:
                    {
                        FocusCameraOnObject(mTableID);
                    }
                    break;
                // Step 80 only resets the active state, passing false.
                case 80:
                    {
                        RestoreActiveState(false);
                    }
                    break;
                // The active state is reset, the social control is shown with its UI animation,
                // and the help button is hidden. Step 92 shows the help button again.
                case 1003:
                    {
                        RestoreActiveState(false);
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowSocialControlWithUIAnimation();
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowHelpButton(false);
                    }
                    break;
                // The camera moves to the first object with entity id 10086, if one exists. The
                // active state is reset in either case.
                case 1004:
                    {
                        List<SCGameObject> chefCircleBuilding = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10086);
                        if (chefCircleBuilding.Count > 0)
                        {
                            SCGameObject gameObj = chefCircleBuilding[0];
                            FocusCameraOnObject(gameObj.GetObjectID());
                        }
                        
                        RestoreActiveState(false);
                    }
                    break;
                // The social button is brought to the front before its arrow highlight is added.
                // The highlight itself needs the user interface scene to exist.
                case 81:
                    {
                        RestoreActiveState(false);
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().BringSocialButtonToFront(true);
                        if(SceneHandler.Instance().mUserInterfaceScene!=null)
                        {
                            HighlightUIElement(SceneHandler.Instance().mUserInterfaceScene.mSocialButton.gameObject, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, true, 0, 5649);
                        }
                    }
                    break;
                // Steps 83 and 84 open the chef circle scene with the argument 1. Step 252 uses 3.
                case 83:
                case 84:
                    {
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowChefCircleScene(1);
                    }
                    break;
                // Like step 183, this step stamps the gift time only for the first bot, and does
                // nothing when the map is empty.
                case 88:
                    {
                        List<SCBotInfo> kBotInfoMap = SCBotConfigManager.Instance().GetBotInfoMap();
                        if (kBotInfoMap.Count > 0)
                        {
                            SCBotInfoManager.Instance.SetGiftSentByBotTime(kBotInfoMap[0].mId, SCGameTimeManager.Instance().GetCurrentTime());
                            SCUserInterfaceScene kUserInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                            // The notification is found by child tag 4717 on the UI scene's render
                            // element. It is made visible only in the player's own scene.
                            CRenderElement _socialNewGiftNotification = kUserInterfaceScene.renderElement.ChildWithTag(4717);
                            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
                            {
                                _socialNewGiftNotification.SetIsVisible(true);
                            }
                            if (SceneHandler.Instance().mUserInterfaceScene != null)
                            {
                                // Both the request icon and the social button are highlighted
                                // whenever the user interface scene exists, whichever user scene
                                // is current.
                                HighlightUIElement(SceneHandler.Instance().mUserInterfaceScene.mSocialRequestIcon.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, true, 0, 4717);
                                HighlightUIElement(SceneHandler.Instance().mUserInterfaceScene.mSocialButton.gameObject, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, true, 0, 5649);
                            }
                        }
                    }
                    break;
                // When step 89 starts, tutorial 91 is added to the completed list, so step 91
                // counts as done without running.
                case 89:
                    {
                        SCTutorialManager.Instance().AddToCompletedTutorialsList(91);
                    }
                    break;
                // Steps 90 and 91 are listed, but they do nothing when they start.
                case 90:
                    {
                        break;
                    }
                case 91:
                    {
                        break;
                    }

                // Step 92 shows the help button again, passing true.
                case 92:
                    {
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowHelpButton(true);
                        break;
                    }

                // Step 93 opens the play-with-friend scene.
                case 93:
                    {
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowPlayWithFriendScene();
                        break;
                    }
                // Steps 110 and 111 only reset the active state, passing false.
                case 110:
                    {
                        RestoreActiveState(false);
                    }
                    break;
                case 111:
                    {
                        RestoreActiveState(false);
                    }
                    break;
                // The singer stage from the class field is focused, activated and highlighted, and
                // a sound effect plays. After that, the special-object unlock check runs, and some
                // XP is added to the stage.
                case 112:
                    {
                        RestoreActiveState(false);
                        FocusCameraOnObject(mSingerStage);
                        ActivateObject(mSingerStage);
                        HighlightObject(mSingerStage, true);
                        SCAudioManager.SC_PLAY_SFX("harp_flourish_01");
                        SCGameObjectManager.Instance.CheckAndUnlockSpecialObjects();
                        SCGameObjectManager.Instance.AddSomeXpToSingerStage();
                    }
                    break;
                // The special-object UI opens for the first stage-subtype object, if one exists.
                // The collect button is highlighted only if the UI scene is then found. XP is
                // added to the stage whether or not either of these succeeded.
                case 113:
                    {
                        List<SCGameObject> kSingerStages = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeSpecial, (uint)SCSpecialSubTypes.eSCSpecialTypeStage);
                        if (kSingerStages.Count > 0)
                        {
                            SCUserInterfaceManager.Instance().ShowSpecialObjectOfType((uint)SCSpecialSubTypes.eSCSpecialTypeStage, kSingerStages[0].GetObjectID());
                        }
                        SpecialObjectUIScene kSpecialUIScene = SceneHandler.Instance().GetDialogScene<SpecialObjectUIScene>(SceneHandler.SceneType.SpecialObjectUIScene);
                        if (kSpecialUIScene != null)
                        {
                            HighlightUIElement(kSpecialUIScene.m_CollectBtn.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, true, 17003, 5686);
                        }
                        SCGameObjectManager.Instance.AddSomeXpToSingerStage();
                        break;
                    }
                // Step 114 opens the same stage UI and highlights its first coin icon, but unlike
                // step 113 it adds no XP.
                case 114:
                    {
                        List<SCGameObject> kSingerStages = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeSpecial, (uint)SCSpecialSubTypes.eSCSpecialTypeStage);
                        if (kSingerStages.Count > 0)
                        {
                            SCUserInterfaceManager.Instance().ShowSpecialObjectOfType((uint)SCSpecialSubTypes.eSCSpecialTypeStage, kSingerStages[0].GetObjectID());
                        }
                        SpecialObjectUIScene kSpecialUIScene = SceneHandler.Instance().GetDialogScene<SpecialObjectUIScene>(SceneHandler.SceneType.SpecialObjectUIScene);
                        if (kSpecialUIScene != null)
                        {
                            HighlightUIElement(kSpecialUIScene.m_CoinIcon1, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, true, 17003, 4695, 4696);
                        }
                        break;
                    }

                // The goal dialog opens, with false, only when the star rating is non-zero and
                // there is at least one star-up goal. With a rating of 0 or no goals, nothing
                // happens.
                case 117:
                    {
                        if (SCUserDetailsManager.Instance.GetStarRating() != 0 && SCUserDetailsManager.Instance.GetStarUpGoalCount() > 0)
                        {
                            SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStarUpGoalDialogUI(false);
                        }
                        break;
                    }
                // Step 120 only resets the active state, passing false.
                case 120:
                    {
                        RestoreActiveState(false);
                        break;
                    }
                // Steps 122 and 123 run the same code. Each turns off the recipe scene's
                // cover-flow state, but only if that scene is active.
                case 122:
                    {
                        RecipeCookScene _recipeCookScene = SceneHandler.Instance().GetDialogScene<RecipeCookScene>(SceneHandler.SceneType.RecipeCookScene);
                        if(_recipeCookScene != null && _recipeCookScene.gameObject.activeSelf)
                        {
                            _recipeCookScene.SetCoverFlowStateForTutorial(false);
                        }

                        break;
                    }
                case 123:
                    {
                        RecipeCookScene _recipeCookScene = SceneHandler.Instance().GetDialogScene<RecipeCookScene>(SceneHandler.SceneType.RecipeCookScene);
                        if (_recipeCookScene != null && _recipeCookScene.gameObject.activeSelf)
                        {
                            _recipeCookScene.SetCoverFlowStateForTutorial(false);
                        }
                        break;
                    }
                // Only case label 125 reaches this body, so both events are sent every time the
                // step starts.
                case 125:
                    {
                        if (inTutorialNum == 125)
                        {
                            SCEventManager.Instance.SendEvent(SCEventNames.T_CART_LIST_TUTORIAL_SHOWN, string.Empty);
                            SCEventManager.Instance.SendTutorialEvent(SCEventNames.T_CART_LIST_TUTORIAL_SHOWN_APSALAR, string.Empty);
                        }
                    }
                    break;

                #endregion

                #region FOODTRUCK_TUTORIAL
                // Steps 129 and 130 focus the camera on the first spice-subtype store and reset
                // the active state. They do nothing if no such store exists.
                case 129:
                case 130:
                    {
                        List<SCGameObject> kFoodTrucks = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeStore, (uint)SCStoreSubTypes.eSCStoreTypeSpice);
                        if (kFoodTrucks.Count > 0)
                        {
                            SCGameObject kParkFoodTruck = kFoodTrucks[0];
                            FocusCameraOnObject(kParkFoodTruck.GetObjectID());
                            RestoreActiveState(false);
                        }
                    }
                    break;

                // Step 131 finds the same store and focuses, highlights and activates it, without
                // resetting the active state.
                case 131:
                    {
                        List<SCGameObject> kFoodTrucks = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeStore, (uint)SCStoreSubTypes.eSCStoreTypeSpice);
                        if (kFoodTrucks.Count > 0)
                        {
                            SCGameObject kParkFoodTruck = kFoodTrucks[0];
                            FocusCameraOnObject(kParkFoodTruck.GetObjectID());
                            HighlightObject(kParkFoodTruck.GetObjectID(), true);
                            ActivateObject(kParkFoodTruck.GetObjectID());
                        }
                    }
                    break;
                // Step 133 resets the active state and has the food truck manager create a truck
                // in the terrain. It is the only case in this group with no braces around its
                // body.
                case 133:
                    RestoreActiveState(false);
                    SCFoodTruckManager.Instance.CreateAFoodTruckInTerrain();
                    break;
                // The objects are looked up by entity type terrain with the arguments 7 and 10102,
                // and only the first match is used. Everything in this step is skipped if there is
                // no match.
                case 135:
                    {
                        List<SCGameObject> kFoodTrucks = SCGameObjectManager.Instance.GetGameObjects(SCGameEntityTypes.eSCGameEntityTypeTerrain, 7, 10102);
                        if(kFoodTrucks.Count > 0)
                        {
                            SCGameObjectManager.Instance.ShowRestaurantLikeTrophy(true);
                            SCGameObject kFoodTruck = kFoodTrucks[0];
                            FocusCameraOnObject(kFoodTruck.GetObjectID());
                            SCUserDetailsManager.Instance.PostInVogueAchievements();
                            // The player preference is set to 1 only in that case. This value is
                            // kept by Unity between sessions.
                            PlayerPrefs.SetInt("can_like_rest_by_bot", 1);
                        }
                        
                    }
                    break;
                #endregion

                #region SERVE_OUR_FRIENDS_TUTORIAL

                case 141:
                    {
                        RestoreActiveState(false);
                    }
                    break;
                // The bottom-right buttons are hidden and the active state is reset. The camera
                // then moves to the first object with entity id 6022, if one exists.
                case 142:
                    {
                        RestoreActiveState(false);
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowBottomRightButtonsForTutorials(false);

                        List<SCGameObject> kCaterer = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(6022);
                        if (kCaterer.Count > 0)
                        {
                            SCGameObject kActor = kCaterer[0];
                            if (kActor != null)
                            {
                                FocusCameraOnObject(kActor.GetObjectID());
                            }
                        }
                    }
                    break;
                // Step 143 hides the bottom-right buttons, then highlights and activates the first
                // object with entity id 10095, without moving the camera.
                case 143:
                    {
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowBottomRightButtonsForTutorials(false);

                        List<SCGameObject> kCaterer = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10095);
                        if (kCaterer.Count > 0)
                        {
                            SCGameObject kActor = kCaterer[0];
                            HighlightObject(kActor.GetObjectID(), true);
                            ActivateObject(kActor.GetObjectID());
                        }
                    }
                    break;
                // When the order dialog is active, its cash is set to zero and its close button is
                // hidden before the two highlights, so the player cannot close it during the step.
                case 144:
                    {
                        OrderNowScene orderNowSCene = SceneHandler.Instance().GetDialogScene<OrderNowScene>(SceneHandler.SceneType.OrderNowScene);
                        if (orderNowSCene != null && orderNowSCene.gameObject.activeSelf)
                        {
                            orderNowSCene.SetCashToZero();
                            orderNowSCene.HideCloseButtonForTutorial();
                            HighlightUIElement(orderNowSCene.mFindControl.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, true, 15048, 10494);
                            HighlightUIElement(orderNowSCene.mFreeServiceText.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, true, 15048, 11493);
                        }
                        break;
                    }

                // Step 145 uses the same entity id as step 143, but has the game scene follow the
                // object instead of highlighting it.
                case 145:
                    {
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowBottomRightButtonsForTutorials(false);

                        List<SCGameObject> kCaterer = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10095);
                        if (kCaterer.Count > 0)
                        {
                            SCGameObject kActor = kCaterer[0];
                            if (kActor != null)
                            {
                                SCUserInterfaceManager.Instance().GetGameScene().SetFollowObjectWithID(kActor.GetObjectID());
                            }
                        }
                    }
                    break;
                // Here the target is the first actor of the caterer subtype, not an entity id.
                // That actor is focused, highlighted and activated.
                case 146:
                    {
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowBottomRightButtonsForTutorials(false);

                        List<SCGameObject> kCatererCustomers = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeActor, (uint)SCActorSubTypes.eSCActorTypeCaterer);
                        if (kCatererCustomers.Count > 0)
                        {
                            SCGameObject kActor = kCatererCustomers[0];
                            uint actorId = kActor.GetObjectID();
                            FocusCameraOnObject(actorId);
                            HighlightObject(actorId, true);
                            ActivateObject(actorId);
                        }
                    }
                    break;
                // Step 147 only hides the order dialog's close button, and only if that dialog is
                // active.
                case 147:
                    {
                        OrderNowScene orderNowSCene = SceneHandler.Instance().GetDialogScene<OrderNowScene>(SceneHandler.SceneType.OrderNowScene);
                        if (orderNowSCene != null && orderNowSCene.gameObject.activeSelf)
                        {
                            orderNowSCene.HideCloseButtonForTutorial();
                        }
                    }
                    break;
                // The first object with entity id 10107 is highlighted, and the caterer is moved
                // using that same id. Both are skipped if no such object exists.
                case 155:
                    {
                        List<SCGameObject> kTruck = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10107);
                        if (kTruck.Count > 0)
                        {
                            SCGameObject kActor = kTruck[0];
                            uint actorId = kActor.GetObjectID();
                            HighlightObject(actorId, true);

                            // animate person back to truck
                            SCCateringOrderManager.Instance.MoveCatererToTruckPosition(10107);
                        }
                    }
                    break;

                #endregion

                #region DAILY_STUFF_TUTORIAL
                // The first object with entity id 10104 is highlighted and a sound effect plays.
                // The camera is not moved.
                case 231:
                    {
                        List<SCGameObject> kBillboard = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10104);
                        if (kBillboard.Count > 0)
                        {
                            SCGameObject kActor = kBillboard[0];
                            uint actorId = kActor.GetObjectID();
                            HighlightObject(actorId, true);
                            SCAudioManager.SC_PLAY_SFX("harp_flourish_01");
                        }
                    }
                    break;
                #endregion

                #region SERVING_FRIENDS_TUTORIAL

                // This step repeats the social-button setup of step 81. Then, whether or not the
                // highlight ran, it adds a help request through the friend info manager.
                case 251:
                    {
                        RestoreActiveState(false);
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().BringSocialButtonToFront(true);
                        if(SceneHandler.Instance().mUserInterfaceScene!=null)
                        {
                            HighlightUIElement(SceneHandler.Instance().mUserInterfaceScene.mSocialButton.gameObject, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, true, 0, 5649);
                        }
                        
                        SCFriendInfoManager.Instance.AddMattHelpRequest();
                    }
                    break;
                // The chef circle scene opens with the argument 3, and its close control is
                // hidden.
                case 252:
                    {
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowChefCircleScene(3);
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowChefCircleSceneClose(false);
                    }
                    break;
                #endregion

                #region CORNER_STORE_TUTORIAL
                // The camera moves and the active state is reset only when an object with entity
                // id 1003 exists. Otherwise neither happens.
                case 256:
                    {
                        //Focus corner store
                        List<SCGameObject> cornerStores = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(1003);
                        if (cornerStores.Count > 0)
                        {
                            SCGameObject kCornerStore = cornerStores[0];
                            FocusCameraOnObject(kCornerStore.GetObjectID());
                            RestoreActiveState(false);
                        }
                    }
                    break;
                #endregion

                #region POOL_PARTY_EVENT_TUTORIAL
                // Step 271 opens the pool party intro dialog.
                case 271:
                    {
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowPoolPartyIntroDialog();
                    }
                    break;
                // Steps 273 and 278 turn off the recipe pick dialog's close control, but only if
                // the dialog, looked up by 15075, is active.
                case 273:
                case 278:
                    {
                        PoolPartyRecipePickDialog kPoolPickRecipeScene = SceneHandler.Instance().GetDialogScene<PoolPartyRecipePickDialog>(15075);
                        if (kPoolPickRecipeScene != null && kPoolPickRecipeScene.gameObject.activeSelf)
                        {
                            kPoolPickRecipeScene.EnableCloseControl(false);
                        }
                        break;
                    }
                // Step 274 does the same, and also highlights the start button in the dialog's
                // bottom panel.
                case 274:
                    {
                        PoolPartyRecipePickDialog kPoolPickRecipeScene = SceneHandler.Instance().GetDialogScene<PoolPartyRecipePickDialog>(15075);
                        if (kPoolPickRecipeScene != null && kPoolPickRecipeScene.gameObject.activeSelf)
                        {
                            kPoolPickRecipeScene.EnableCloseControl(false);
                            HighlightUIElement(kPoolPickRecipeScene.m_BottomPanel.m_StartButton.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, true, 15075, 11203, 12346);
                        }
                    }
                    break;
                // Step 276 only resets the active state, passing false.
                case 276:
                    {
                        RestoreActiveState(false);
                    }
                    break;
                #endregion
                
                #region CHEFS_CHALLENGE_TUTORIAL
                // The tutorial arrow is shown only if the dialog looked up by 15089 is active.
                case 313:
                    {
                        ChefsChallengeScene kChallengeScene = SceneHandler.Instance().GetDialogScene<ChefsChallengeScene>(15089);
                        if(kChallengeScene != null && kChallengeScene.gameObject.activeSelf)
                        {
                            kChallengeScene.ShowTutorialArrow();
                        }
                    }
                    break;
                // Steps 315 and 316 both look up the goal dialog by 15096 and act only if it is
                // active. Step 315 credits and animates the free contribution; step 316 highlights
                // the contribute button.
                case 315:
                    {
                        ChefChallengeGoalScene kChallengeScene = SceneHandler.Instance().GetDialogScene<ChefChallengeGoalScene>(15096);
                        if (kChallengeScene != null && kChallengeScene.gameObject.activeSelf)
                        {
                            kChallengeScene.CreditAndShowFreeContributionAndAnimation();
                        }
                        break;
                    }
                case 316:
                    {
                        ChefChallengeGoalScene kChallengeScene = SceneHandler.Instance().GetDialogScene<ChefChallengeGoalScene>(15096);
                        if (kChallengeScene != null && kChallengeScene.gameObject.activeSelf)
                        {
                            kChallengeScene.HighlightContributebutton();
                        }
                        break;
                    }
                #endregion

                #region COMMUNITY_EVENT_TUTORIAL
                // Step 321 only resets the active state, passing false.
                case 321:
                    {
                        RestoreActiveState(false);
                    }
                    break;
                // Steps 322 and 329 only focus the camera on the first object with entity id
                // 10180. Step 323 also highlights and activates it.
                case 322:
                    {
                        List<SCGameObject> kObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10180);
                        if(kObjects.Count > 0)
                        {
                            SCGameObject kTentGameObject = kObjects[0]; 
                            uint tentGameObjectId = kTentGameObject.GetObjectID();
                            FocusCameraOnObject(tentGameObjectId);
                        }
                    }
                    break;
                case 323:
                    {
                        List<SCGameObject> kObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10180);
                        if (kObjects.Count > 0)
                        {
                            SCGameObject kTentGameObject = kObjects[0];
                            uint tentGameObjectId = kTentGameObject.GetObjectID();
                            FocusCameraOnObject(tentGameObjectId);
                            HighlightObject(tentGameObjectId, true);
                            ActivateObject(tentGameObjectId);
                        }
                    }
                    break;
                // Steps 324 to 326 turn off the community event counter control and then select
                // the personal tab.
                case 324:
                case 325:
                case 326:
                    {
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().EnableCommunityEventCounterControl(false);
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().SelectCommunityEventPersonalTab();
                        break;
                    }
                // Step 327 turns off the same counter control and then shows the contribute tap
                // tutorial.
                case 327:
                    {
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().EnableCommunityEventCounterControl(false);
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowCommunityEventContributeTapTutorial();
                    }
                    break;
                case 329:
                    {
                        List<SCGameObject> kObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10180);
                        if (kObjects.Count > 0)
                        {
                            SCGameObject kTentGameObject = kObjects[0];
                            uint tentGameObjectId = kTentGameObject.GetObjectID();
                            FocusCameraOnObject(tentGameObjectId);
                        }
                    }
                    break;
                #endregion

                #region HINT_SYSTEM_TUTORIAL
                // The hint-system appliance id is cast to uint and focused as returned.
                case 1512:
                    {
                        int applianceId = SCHintSystemManager.Instance().GetHintSystemApplianceId();
                        FocusCameraOnObject((uint)applianceId);
                    }
                    break;
                #endregion
                #region VIP_CONTROL_TUTORIAL
                // Two dialogs are closed by the numbers 50001 and 28000. 50001 is the number that
                // step 9703 uses to look up its dialog.
                case 9600:
                    {
                        SceneHandler.Instance().CloseDialogScene(50001);
                        SceneHandler.Instance().CloseDialogScene(28000);
                        break;
                    }
                case 9701:
                    {
                        // The lounge is activated and highlighted only when one is placed. The camera
                        // goes to a fixed point (47, 143), not onto the lounge.
                        List<SCGameObject> VIPLouge = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10186);
                        RestoreActiveState(false);
                        SCTileMapScene kGameScene = SCUserInterfaceManager.Instance().GetGameScene() as SCTileMapScene;                       
                        CPoint point = new CPoint(47, 143);
                        kGameScene.MoveToPoint(point, null, false);
                        if (VIPLouge.Count > 0)
                        {
                            ActivateObject(VIPLouge[0].GetObjectID());
                            HighlightObject(VIPLouge[0].GetObjectID(), true);
                        }
                        break;
                    }
                // Following id 0 is passed to the game scene before the active state is reset.
                case 9702:
                    {
                        SCUserInterfaceManager.Instance().GetGameScene().SetFollowObjectWithID(0);
                        RestoreActiveState(false);
                        break;
                    }
                case 9703:
                    {
                        // The dialog is used only when it is found. Its two tabs are made
                        // interactable before the active state is reset and the time tab is
                        // highlighted.
                        VIPSystemScene _vIPScene = SceneHandler.Instance().GetDialogScene<VIPSystemScene>(50001);
                        if (_vIPScene != null)
                        {
                            _vIPScene.mTabVIPTime.interactable = true;
                            _vIPScene.mTabVIPCenter.interactable = true;
                            RestoreActiveState(true);
                            HighlightUIElement(_vIPScene.mTabVIPTime.gameObject, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, true, 50001);
                        }
                        break;
                    }
                #endregion
                #region AppleMusic_VIP_Player_Tutorial
                // The settings button is arrowed only when the user interface scene exists.
                case 368:
                {
                    if(SceneHandler.Instance().mUserInterfaceScene!=null)
                    {
                        HighlightUIElement(SceneHandler.Instance().mUserInterfaceScene.mSettingButton.gameObject, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, true, 0, 2004); 
                    }
                    break;
                }

                // The dialog text is picked in this order. If the music service is not authorized,
                // the text for key a is used. If it is authorized but cannot play the catalog, key
                // b is used. Otherwise key c is used. Nothing changes if the dialog is not found.
                case 369:
                {
                    // This is an explicit cast, not "as". A scene of another type would raise an
                    // exception here instead of giving null.
                    TutorialSmallBottomDialog kTutorialSmallBottomDialog = ( TutorialSmallBottomDialog )SceneHandler.Instance().GetDialogScene( SceneHandler.SceneType.TutorialSmallBottomDialog );
                    if ( kTutorialSmallBottomDialog != null )
                    {
                        if ( AppleMusicManager.Instance.GetCloudServiceAuthorizationStatus() != CloudServiceAuthorizationStatus.CloudServiceAuthorizationStatusAuthorized )
                        {
                            kTutorialSmallBottomDialog.mDesc.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey( "APL_MSC_TUT_02a", string.Empty ) );
                        }
                        else if ( !AppleMusicManager.Instance.CanPlayMusicCatalog() )
                        {
                            kTutorialSmallBottomDialog.mDesc.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey( "APL_MSC_TUT_02b", string.Empty ) );
                        }
                        else
                        {
                            kTutorialSmallBottomDialog.mDesc.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey( "APL_MSC_TUT_02c", string.Empty ) );
                        }
                    }
                    break;
                }
                // The settings scene is fetched with an explicit cast, and its music button is
                // arrowed only when the scene exists.
                case 370:
                {
                    SettingsScene kSettingScene = ( SettingsScene )SceneHandler.Instance().GetDialogScene( SceneHandler.SceneType.SettingsScene );
                    if(kSettingScene!=null)
                    {
                        HighlightUIElement(kSettingScene.mAppleMusicButton.gameObject, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, true, 0, 2004);
                    }
                    break;
                }
                #endregion  //AppleMusic_VIP_Player_Tutorial
            }
        }

    }
}

/*
 * Drives the tutorial from player input and order-system callbacks. It reads and advances the
 * current step number kept by SCTutorialManager. The OK-button handler maps a dialog's step number
 * to analytics events, UI side effects and calls to TutorialStepCompleted. The other callbacks
 * read the current step and act only for specific numbers. GenerateOrderCallback builds scripted
 * orders for tutorial tables, and the order-view callbacks return a bool telling their caller
 * whether the tutorial claimed the scene. Several handlers complete a step and then re-read or
 * complete again, so call order matters: a second completion acts on the step the first one moved
 * to.
 */
using System.Collections.Generic;
using UnityEngine;
using Neuron;

namespace StarChef
{
    public partial class SCStarChefTutorials
    {
        /// <summary>
        /// Takes the number of the dialog whose OK button was pressed. Each explicit case sends its
        /// events, does its side effects and usually completes the step. Exceptions: 3 and 65 only
        /// hide the tutorial, 20 and 1702 complete only when a condition holds, and 1701 completes
        /// after a delay. Any number with no case of its own goes to the default branch. That
        /// branch sends events for the numbers it knows and then completes the step, even for
        /// numbers it does not list.
        /// </summary>
        public void StarChefTutorialOkButtonPressed(uint inTutorialNum)
        {
            switch (inTutorialNum)
            {
                case 1:
                    // The started and OK-pressed events each go out twice: once through SendEvent
                    // and once as a tutorial event under the _APSALAR name. SendTutorialStartEvent
                    // then marks the start of the first tutorial.
                    SCEventManager.Instance.SendEvent(SCEventNames.T1_TUTORIAL_STARTED, string.Empty);
                    SCEventManager.Instance.SendTutorialEvent(SCEventNames.T1_TUTORIAL_STARTED_APSALAR, string.Empty);
                    SCEventManager.Instance.SendEvent(SCEventNames.T1_WELCOME_DIALOG_OK_PRESSED, string.Empty);
                    SCEventManager.Instance.SendTutorialEvent(SCEventNames.T1_WELCOME_DIALOG_OK_PRESSED_APSALAR, string.Empty);
                    SCEventManager.Instance.SendTutorialStartEvent(SCEventNames.T1_TUTORIAL_STARTED_APSALAR);

                    // mTableID is a field of this class, set outside this method. It is queued
                    // with the waiter manager before the step advances, so it is already in the
                    // attend list when the next step's handlers run.
                    SCWaiterManager.Instance.AddToTablesToAttend(mTableID);
                    SCTutorialManager.Instance().TutorialStepCompleted();
                    break;
                case 2:
                    // Inside case 2 this test always holds, so the order-wheel events are sent
                    // every time step 2 is acknowledged.
                    if (inTutorialNum == 2)
                    {
                        SCEventManager.Instance.SendEvent(SCEventNames.T1_ORDERWHEEL_TUTORIAL_STARTED, string.Empty);
                        SCEventManager.Instance.SendTutorialEvent(SCEventNames.T1_ORDERWHEEL_TUTORIAL_STARTED_APSALAR, string.Empty);
                        SCEventManager.Instance.SendEvent(SCEventNames.T1_WAITING_ORDER_DIALOG_OK_PRESSED, string.Empty);
                        SCEventManager.Instance.SendTutorialEvent(SCEventNames.T1_WAITING_ORDER_DIALOG_OK_PRESSED_APSALAR, string.Empty);
                    }

                    // As in case 1, the table is queued with the waiter manager first and the step
                    // completes second.
                    SCWaiterManager.Instance.AddToTablesToAttend(mTableID);
                    SCTutorialManager.Instance().TutorialStepCompleted();
                    break;
                case 3:
                // Steps 3 and 65 share this branch, but only 65 does the extra work. Both end by
                // hiding the tutorial without completing a step. Step 3 is instead advanced by
                // WaiterReachedOrderWheelCallback when the waiter reaches the order wheel.
                case 65:

                    if (inTutorialNum == 65)
                    {
                        // Looks up special-type entities of subtype 1, passing false as given.
                        // Only the first match is used. With no match the UI step is skipped, but
                        // the three events below are still sent.
                        List<SCGameObject> objs = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeSpecial, 1, false);

                        if (objs.Count > 0)
                        {
                            SCGameObject clickedTable = objs[0];
                            // The first special object's ID is handed to the UI manager together
                            // with subtype 1, the same subtype used in the lookup.
                            SCUserInterfaceManager.Instance().ShowSpecialObjectOfType(1, clickedTable.GetObjectID());
                        }

                        SCEventManager.Instance.SendEvent(SCEventNames.T4_MENUCARD_DIALOG_OK_PRESSED, string.Empty);
                        SCEventManager.Instance.SendTutorialEvent(SCEventNames.T4_MENUCARD_DIALOG_OK_PRESSED_APSALAR, string.Empty);
                        SCEventManager.Instance.SendTutorialEvent(SCEventNames.T4_MENUCARD_ADDEDTOMENU_DIALOG_OK_PRESSED_APSALAR, string.Empty);
                    }
                    // Hides the tutorial overlay. No step is completed here, unlike most cases in
                    // this switch.
                    SCTutorialManager.Instance().HideTutorial();
                    break;

                case 66:
                    // The test always holds in case 66, so one step is completed.
                    // OrderWheelTappedCallback also completes a step when the current number is
                    // 66.
                    if (inTutorialNum == 66)
                    {
                        SCTutorialManager.Instance().TutorialStepCompleted();
                    }
                break;
                    
                case 1702:
                    // Only under tutorial schema type 2 is anything done here. Two goodies are
                    // credited, the collection animation plays with the same count of 2, and the
                    // step completes at once. In any other schema this dialog leaves the step
                    // unchanged.
                    if (SCUtilities.IsTutorialSchemaType2())
                    {
                        SCUserDetailsManager.Instance.AddToGoodiesCount(2, false);
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowGoodiesCollectionAnimation(2);
                        SCTutorialManager.Instance().TutorialStepCompleted();

                        // This test always holds inside case 1702; the goodie-collect events are
                        // sent after the step has already completed.
                        if (inTutorialNum == 1702)
                        {
                            SCEventManager.Instance.SendEvent(SCEventNames.T2_TAPPED_ON_COLLECT_BUTTON_GOODIE_DIALOG, string.Empty);
                            SCEventManager.Instance.SendTutorialEvent(SCEventNames.T2_TAPPED_ON_COLLECT_BUTTON_GOODIE_DIALOG_APSALAR, string.Empty);
                        }
                    }
                break;

                case 1701:

                    // Unlike 1702, step 1701 credits the two goodies and plays the animation in
                    // every schema.
                    SCUserDetailsManager.Instance.AddToGoodiesCount(2, false);
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowGoodiesCollectionAnimation(2);
                    // Completion is not called directly. The time manager calls
                    // TutorialStepCompleted on the tutorial manager after a delay of 1.5f. Until
                    // then the current step stays 1701, and the events below are sent immediately,
                    // before the step advances.
                    CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(new CSelector(SCTutorialManager.Instance().TutorialStepCompleted), SCTutorialManager.Instance(), 1.5f);

                    if (inTutorialNum == 1701)
                    {
                        SCEventManager.Instance.SendEvent(SCEventNames.T2_TAPPED_ON_COLLECT_BUTTON_GOODIE_DIALOG, string.Empty);
                        SCEventManager.Instance.SendTutorialEvent(SCEventNames.T2_TAPPED_ON_COLLECT_BUTTON_GOODIE_DIALOG_APSALAR, string.Empty);
                    }
                    break;

				case 19:

                    if (inTutorialNum == 19)
                    {
                        SCEventManager.Instance.SendEvent(SCEventNames.T2_CREAM_STORE_WELCOME_DIALOG_OK_PRESSED, string.Empty);
                        SCEventManager.Instance.SendTutorialEvent(SCEventNames.T2_CREAM_STORE_WELCOME_DIALOG_OK_PRESSED_APSALAR, string.Empty);
                    }
                    // If the ingredients dialog exists and is active, its sub-background animation
                    // is switched off. The step completes below whether or not that scene was
                    // found.
                    IngredientsScene ingredientScene = SceneHandler.Instance().GetDialogScene<IngredientsScene>(SceneHandler.SceneType.IngredientsScene);
                    if (ingredientScene != null && ingredientScene.gameObject.activeSelf)
                    {
                        ingredientScene.ShowSubBgAnimation(false);
                    }

                    SCTutorialManager.Instance().TutorialStepCompleted();
                    break;

                case 20:
                    if (inTutorialNum == 20)
                    {
                        SCEventManager.Instance.SendEvent(SCEventNames.T2_CREAM_STORE_CART_TUTORIAL_DIALOG_OK_PRESSED, string.Empty);
                        SCEventManager.Instance.SendTutorialEvent(SCEventNames.T2_CREAM_STORE_CART_TUTORIAL_DIALOG_OK_PRESSED_APSALAR, string.Empty);
                    }
                    // Unlike case 19, hiding and completion happen only when the ingredients scene
                    // is open and active. If the scene is closed, the step stays at 20 and this OK
                    // press has no effect on progress.
                    IngredientsScene ingredientScene1 = SceneHandler.Instance().GetDialogScene<IngredientsScene>(SceneHandler.SceneType.IngredientsScene);
                    if (ingredientScene1 != null && ingredientScene1.gameObject.activeSelf)
                    {
                        ingredientScene1.ShowSubBgAnimation(false);
                        SCTutorialManager.Instance().HideTutorial();
                        SCTutorialManager.Instance().TutorialStepCompleted();
                    }
                    break;

                case 45:
                    if (inTutorialNum == 45)
                    {
                        SCEventManager.Instance.SendEvent(SCEventNames.T4_TOMATO_SOUP_INFO_DIALOG_OK_PRESSED, string.Empty);
                        SCEventManager.Instance.SendTutorialEvent(SCEventNames.T4_TOMATO_SOUP_INFO_DIALOG_OK_PRESSED_APSALAR, string.Empty);
                    }
                    // The recipe cook scene's sub-background animation is started with argument 1
                    // only when the scene is active. The step completes below either way.
                    RecipeCookScene recipeCookScene = SceneHandler.Instance().GetDialogScene<RecipeCookScene>(SceneHandler.SceneType.RecipeCookScene);
                    if (recipeCookScene != null && recipeCookScene.gameObject.activeSelf)
                    {
                        recipeCookScene.ShowSubBgAnimation(1);
                    }
                    
                    SCTutorialManager.Instance().TutorialStepCompleted();
                   break;

                case 40:
                    if (inTutorialNum == 40)
                    {
                        SCEventManager.Instance.SendEvent(SCEventNames.T4_TOLD_TO_WAIT_FOR_NEW_ORDER, string.Empty);
                        SCEventManager.Instance.SendTutorialEvent(SCEventNames.T4_TOLD_TO_WAIT_FOR_NEW_ORDER_APSALAR, string.Empty);
                    }
                    // Step 40 is completed first. If any order already counts recipe 7001
                    // (AlreadyOrderedCount with false, as given), a second completion runs and
                    // skips the step after 40 as well. For example, with step 40 current and one
                    // such order, the manager ends two steps ahead. GenerateOrderCallback uses
                    // 7001 as its fallback recipe for steps 40, 41 and 171.
                    SCTutorialManager.Instance().TutorialStepCompleted();
                    if (SCOrderManager.Instance.AlreadyOrderedCount(7001, false) > 0)
                    {
                        SCTutorialManager.Instance().TutorialStepCompleted();
                    }
                    break;

                case 161:
                    // The block is empty, so step 161 only advances and sends no events.
                    if (inTutorialNum == 161)
                    {
                    }
                    SCTutorialManager.Instance().TutorialStepCompleted();
                    break;

                case 162:
                    if (inTutorialNum == 162)
                    {
                        SCEventManager.Instance.SendEvent (SCEventNames.T3_TUTORIAL_GOALDIALOGSHOWN, string.Empty);
                        SCEventManager.Instance.SendTutorialEvent(SCEventNames.T3_TUTORIAL_GOALDIALOGSHOWN_APSALAR, string.Empty);
                        // SendTutorialStartEvent is given the same _APSALAR name sent just above,
                        // marking the start of the T3 goal tutorial.
                        SCEventManager.Instance.SendTutorialStartEvent(SCEventNames.T3_TUTORIAL_GOALDIALOGSHOWN_APSALAR);
                    }
                    SCTutorialManager.Instance().TutorialStepCompleted();
					break;

                // 181, 191 and 1005 share one completion, but each sends only the events that
                // match its own number. For example, 181 sends the French cuisine event through
                // SendEvent alone, with no _APSALAR variant and no start event.
                case 181:
                case 191:
                case 1005:
                    if (inTutorialNum == 1005)
                    {
                        SCEventManager.Instance.SendEvent(SCEventNames.T5_FIFTH_LEVEL_TUTORIAL_STARTED, string.Empty);
                        SCEventManager.Instance.SendTutorialEvent(SCEventNames.T5_FIFTH_LEVEL_TUTORIAL_STARTED_APSALAR, string.Empty);
                        SCEventManager.Instance.SendTutorialStartEvent(SCEventNames.T5_FIFTH_LEVEL_TUTORIAL_STARTED_APSALAR);
                    }
                    if (inTutorialNum == 181)
                    {
                        SCEventManager.Instance.SendEvent(SCEventNames.T5_FIFTH_LEVEL_TUTORIAL_EXPLORE_FRENCH_CUISNE, string.Empty);
                    }
                    if (inTutorialNum == 191)
                    {
                        SCEventManager.Instance.SendEvent(SCEventNames.T6_SIXTH_LEVEL_TUTORIAL_COOK_BBQ_SERVING, string.Empty);
                    }
                    SCTutorialManager.Instance().TutorialStepCompleted();
                break;
                case 211:
                SCTutorialManager.Instance().TutorialStepCompleted();
                break;

                case 277:
                    // This dialog is looked up by the numeric scene id 15076 rather than a
                    // SceneType value. It is closed only if it is active, and the step completes
                    // regardless.
                    PoolPartyStatusDialog _poolsPartyScene = SceneHandler.Instance().GetDialogScene<PoolPartyStatusDialog>(15076);
                    if (_poolsPartyScene != null && _poolsPartyScene.gameObject.activeSelf){
                        _poolsPartyScene.CloseDialog();
                    }
                    SCTutorialManager.Instance().TutorialStepCompleted();
                    break;
                case 312:
                    SCTutorialManager.Instance().TutorialStepCompleted();
                break;

                case 314:
                    SCTutorialManager.Instance().TutorialStepCompleted();
                    break;
                
                case 9600:
                    SCTutorialManager.Instance().TutorialStepCompleted();
                    break;

                case 9700:
                    // Closes dialog scene 50001 before advancing, so that dialog is closed when
                    // the next step starts.
                    SceneHandler.Instance().CloseDialogScene(50001);
                    SCTutorialManager.Instance().TutorialStepCompleted();
                    break;
                case 9800:
                    // Closes three dialog scenes by id, then centres the camera on the first
                    // object whose entity id is 10186 and completes the step. The step expects at
                    // least one such object to exist, because the list is indexed at 0 directly.
                    SceneHandler.Instance().CloseDialogScene(28000);
                    SceneHandler.Instance().CloseDialogScene(40010);
                    SceneHandler.Instance().CloseDialogScene(15071);
                    List<SCGameObject> completedObjs = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10186);
                    SCTileMapScene tileMapScene = SCUserInterfaceManager.Instance().GetGameScene();

                    FocusCameraOnObject(completedObjs[0].GetObjectID());
                    SCTutorialManager.Instance().TutorialStepCompleted();
                break;
                case 371:
                    // Uses the non-generic GetDialogScene and casts the result. The popup is
                    // hidden whenever it is found, with no active check, and the step completes
                    // either way.
                    RecommendedMusicPopupScene recommendedMusicPopupScene = (RecommendedMusicPopupScene) SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.RecommendedMusicPopupScene);
                    if (recommendedMusicPopupScene != null)
                    {
                        recommendedMusicPopupScene.Hide();
                    }
                    SCTutorialManager.Instance().TutorialStepCompleted();

                    break;

                default:
                    // This nested switch only chooses which analytics events to send. The
                    // completion after it runs for every number that reached the default branch.
                    // For example, step 14 sends the line-cook events and then completes, while an
                    // unlisted step such as 500 sends nothing and still completes.
                    switch (inTutorialNum)
                    {
                        case 7: //first level tutorial dialog to tap the coins clicked, make player aware about gameloop, he needs serve to get the coins. 
                            SCEventManager.Instance.SendEvent(SCEventNames.T1_TAP_TO_COLLECT_COINS_DIALOG_OK_PRESSED, string.Empty);
                            SCEventManager.Instance.SendTutorialEvent(SCEventNames.T1_TAP_TO_COLLECT_COINS_DIALOG_OK_PRESSED_APSALAR, string.Empty);
                            break;

                        case 14:
                            SCEventManager.Instance.SendEvent(SCEventNames.T2_INTRODUCED_TO_LINECOOK, string.Empty);
                            SCEventManager.Instance.SendTutorialEvent(SCEventNames.T2_INTRODUCED_TO_LINECOOK_APSALAR, string.Empty);
                            break;

                        case 28:
                            SCEventManager.Instance.SendEvent(SCEventNames.T2_FIRST_DISH_COOKED_WELCOM_DIALOG_OK_PRESSED, string.Empty);
                            SCEventManager.Instance.SendTutorialEvent(SCEventNames.T2_FIRST_DISH_COOKED_WELCOM_DIALOG_OK_PRESSED_APSALAR, string.Empty);
                            break;

                        case 31:
                            // Step 31 opens the third-level tutorial. It sends the level start
                            // pair, marks the start, and adds the object-placement start and
                            // place-table dialog events.
                            SCEventManager.Instance.SendEvent(SCEventNames.T3_TUTORIAL_STARTED, string.Empty);
                            SCEventManager.Instance.SendTutorialEvent(SCEventNames.T3_TUTORIAL_STARTED_APSALAR, string.Empty);
                            SCEventManager.Instance.SendTutorialStartEvent(SCEventNames.T3_TUTORIAL_STARTED_APSALAR);
                            SCEventManager.Instance.SendEvent(SCEventNames.T3_OBJECT_PLACEMENT_TUTORIAL_STARTED, string.Empty);
                            SCEventManager.Instance.SendTutorialEvent(SCEventNames.T3_OBJECT_PLACEMENT_TUTORIAL_STARTED_APSALAR, string.Empty);
                            SCEventManager.Instance.SendEvent(SCEventNames.T3_PLACE_NEW_TABLE_DIALOG_OK_PRESSED, string.Empty);
                            SCEventManager.Instance.SendTutorialEvent(SCEventNames.T3_PLACE_NEW_TABLE_DIALOG_OK_PRESSED_APSALAR, string.Empty);
                            break;

                        case 35:
                            // Step 35 closes both the placement tutorial and the third level. Its
                            // SendTutorialCompleteEvent uses the same _APSALAR name that step 31
                            // passed to SendTutorialStartEvent.
                            SCEventManager.Instance.SendEvent(SCEventNames.T3_OBJECT_PLACEMENT_TUTORIAL_COMPLETE, string.Empty);
                            SCEventManager.Instance.SendTutorialEvent(SCEventNames.T3_OBJECT_PLACEMENT_TUTORIAL_COMPLETE_APSALAR, string.Empty);
                            SCEventManager.Instance.SendEvent(SCEventNames.T3_THIRD_LEVEL_TUTORIAL_COMPLETED, string.Empty);
                            SCEventManager.Instance.SendTutorialEvent(SCEventNames.T3_THIRD_LEVEL_TUTORIAL_COMPLETED_APSALAR, string.Empty);
                            SCEventManager.Instance.SendTutorialCompleteEvent(SCEventNames.T3_THIRD_LEVEL_TUTORIAL_COMPLETED_APSALAR);
                            break;
					
                        case 47:
                            SCEventManager.Instance.SendEvent(SCEventNames.T4_BACKYARD_TUTORIAL_STARTED, string.Empty);
                            SCEventManager.Instance.SendTutorialEvent(SCEventNames.T4_BACKYARD_TUTORIAL_STARTED_APSALAR, string.Empty);
                            SCEventManager.Instance.SendEvent(SCEventNames.T4_GARDNER_WELCOME_DIALOG_OK_PRESSED, string.Empty);
                            SCEventManager.Instance.SendTutorialEvent(SCEventNames.T4_GARDNER_WELCOME_DIALOG_OK_PRESSED_APSALAR, string.Empty);
                            break;

                        case 48:
                            SCEventManager.Instance.SendEvent(SCEventNames.T4_GARDNER_SECOND_INFO_DIALOG_OK_PRESSED, string.Empty);
                            SCEventManager.Instance.SendTutorialEvent(SCEventNames.T4_GARDNER_SECOND_INFO_DIALOG_OK_PRESSED_APSALAR, string.Empty);
                            break;

                        case 55:
                            SCEventManager.Instance.SendEvent(SCEventNames.T4_BACKYARD_TUTORIAL_COMPLETED, string.Empty);
                            SCEventManager.Instance.SendTutorialEvent(SCEventNames.T4_BACKYARD_TUTORIAL_COMPLETED_APSALAR, string.Empty);
                            break;


                        case 75:
                            // Step 75 sends the good-luck dialog events and closes the
                            // fourth-level tutorial with its complete event.
                            SCEventManager.Instance.SendEvent(SCEventNames.T4_GOODLUCK_DIALOG_OK_PRESSED, string.Empty);
                            SCEventManager.Instance.SendTutorialEvent(SCEventNames.T4_GOODLUCK_DIALOG_OK_PRESSED_APSALAR, string.Empty);
                            SCEventManager.Instance.SendEvent(SCEventNames.T4_FOURTH_LEVEL_TUTORIAL_COMPLETED, string.Empty);
                            SCEventManager.Instance.SendTutorialEvent(SCEventNames.T4_FOURTH_LEVEL_TUTORIAL_COMPLETED_APSALAR, string.Empty);
                            SCEventManager.Instance.SendTutorialCompleteEvent(SCEventNames.T4_FOURTH_LEVEL_TUTORIAL_COMPLETED_APSALAR);
                            break;

                        case 80:
                            // Step 80 sends the same fifth-level start events and start marker
                            // that case 1005 sends in the outer switch, plus its own add-friends
                            // events.
                            SCEventManager.Instance.SendEvent(SCEventNames.T5_FIFTH_LEVEL_TUTORIAL_STARTED, string.Empty);
                            SCEventManager.Instance.SendTutorialEvent(SCEventNames.T5_FIFTH_LEVEL_TUTORIAL_STARTED_APSALAR, string.Empty);
                            SCEventManager.Instance.SendEvent(SCEventNames.T5_NOTIFIED_TO_ADD_FRIENDS_DIALOG_OK_PRESSED, string.Empty);
                            SCEventManager.Instance.SendTutorialEvent(SCEventNames.T5_NOTIFIED_TO_ADD_FRIENDS_DIALOG_OK_PRESSED_APSALAR, string.Empty);
                            SCEventManager.Instance.SendTutorialStartEvent(SCEventNames.T5_FIFTH_LEVEL_TUTORIAL_STARTED_APSALAR);
                            break;



                        case 82:
                            SCEventManager.Instance.SendEvent(SCEventNames.T5_ADDFRIEND_DIALOG_OK_BUTTON_PRESSED, string.Empty);
                            SCEventManager.Instance.SendTutorialEvent(SCEventNames.T5_ADDFRIEND_DIALOG_OK_BUTTON_PRESSED_APSALAR, string.Empty);
                            break;

                        case 85:
                            SCEventManager.Instance.SendEvent(SCEventNames.T5_BOT_RESTAURENT_WELCOME_DIALOG_OK_PRESSED, string.Empty);
                            SCEventManager.Instance.SendTutorialEvent(SCEventNames.T5_BOT_RESTAURENT_WELCOME_DIALOG_OK_PRESSED_APSALAR, string.Empty);
                            break;
                        case 86:
                            SCEventManager.Instance.SendEvent(SCEventNames.T5_NOTIFIED_OF_HOME_BUTTON, string.Empty);
                            SCEventManager.Instance.SendTutorialEvent(SCEventNames.T5_NOTIFIED_OF_HOME_BUTTON_APSALAR, string.Empty);
                            break;

                        case 88:
                            SCEventManager.Instance.SendEvent(SCEventNames.T5_FRIEND_NOTIFICATION_DIALOG_OK_PRESSED, string.Empty);
                            SCEventManager.Instance.SendTutorialEvent(SCEventNames.T5_FRIEND_NOTIFICATION_DIALOG_OK_PRESSED_APSALAR, string.Empty);
                            break;

                        case 94:
                            SCEventManager.Instance.SendEvent(SCEventNames.T5_GOODIES_PANEL_INFO_DIALOG_OK_PRESSED, string.Empty);
                            SCEventManager.Instance.SendTutorialEvent(SCEventNames.T5_GOODIES_PANEL_INFO_DIALOG_OK_PRESSED_APSALAR, string.Empty);
                            break;
                        case 110:
                            // Step 110 closes the star-up congratulations dialog and opens the
                            // sixth-level tutorial. Step 115 below sends the matching T6 completed
                            // events.
                            SCEventManager.Instance.SendEvent(SCEventNames.T6_STARUP_TUTORIAL_CONGRATS_DIALOG_OK_PRESSED, string.Empty);
                            SCEventManager.Instance.SendTutorialEvent(SCEventNames.T6_STARUP_TUTORIAL_CONGRATS_DIALOG_OK_PRESSED_APSALAR, string.Empty);
                            SCEventManager.Instance.SendEvent(SCEventNames.T6_TUTORIAL_STARTED, string.Empty);
                            SCEventManager.Instance.SendTutorialEvent(SCEventNames.T6_TUTORIAL_STARTED_APSALAR, string.Empty);
                            SCEventManager.Instance.SendTutorialStartEvent(SCEventNames.T6_TUTORIAL_STARTED_APSALAR);
                            break;
                        case 111:
                            SCEventManager.Instance.SendEvent(SCEventNames.T6_GETCLASSY_DIALOG_OK_PRESSED, string.Empty);
                            SCEventManager.Instance.SendTutorialEvent(SCEventNames.T6_GETCLASSY_DIALOG_OK_PRESSED_APSALAR, string.Empty);
                            break;
                        case 112:
                            SCEventManager.Instance.SendEvent(SCEventNames.T6_SINGER_STAGE_INFO_DIALOG_OK_PRESSED, string.Empty);
                            SCEventManager.Instance.SendTutorialEvent(SCEventNames.T6_SINGER_STAGE_INFO_DIALOG_OK_PRESSED_APSALAR, string.Empty);
                            break;

                        case 114:
                            SCEventManager.Instance.SendEvent(SCEventNames.T6_SINGER_STAGE_COLLECT_BUTTON_INFO_DIALOG_OK_PRESSED, string.Empty);
                            SCEventManager.Instance.SendTutorialEvent(SCEventNames.T6_SINGER_STAGE_COLLECT_BUTTON_INFO_DIALOG_OK_PRESSED_APSALAR, string.Empty);
                            break;
                        case 115:
                            SCEventManager.Instance.SendEvent(SCEventNames.T6_SINGER_STAGE_UPGRADE_INFO_DIALOG_OK_PRESSED, string.Empty);
                            SCEventManager.Instance.SendTutorialEvent(SCEventNames.T6_SINGER_STAGE_UPGRADE_INFO_DIALOG_OK_PRESSED_APSALAR, string.Empty);
                            SCEventManager.Instance.SendEvent(SCEventNames.T6_TUTORIAL_COMPLETED, string.Empty);
                            SCEventManager.Instance.SendTutorialEvent(SCEventNames.T6_TUTORIAL_COMPLETED_APSALAR, string.Empty);
                            SCEventManager.Instance.SendTutorialCompleteEvent(SCEventNames.T6_TUTORIAL_COMPLETED_APSALAR);
                            break;

                        case 1000:
                            SCEventManager.Instance.SendEvent(SCEventNames.T1_CUTSCENE_JOURNEY_OK_PRESSED, string.Empty);
                            SCEventManager.Instance.SendTutorialEvent(SCEventNames.T1_CUTSCENE_JOURNEY_OK_PRESSED_APSALAR, string.Empty);
                            break;
                        case 1004:
                            // Steps 1004 and 1102 send only the _APSALAR tutorial event, and only
                            // under schema type 2. In other schemas they send nothing but are
                            // still completed below.
                            if (SCUtilities.IsTutorialSchemaType2())
                            {
                                SCEventManager.Instance.SendTutorialEvent(SCEventNames.T2_ADDFRIEND_DIALOG_OK_BUTTON_PRESSED_APSALAR, string.Empty);
                            }
                            break;
                        case 1021:
                            SCEventManager.Instance.SendEvent(SCEventNames.T2_GOODIE_INTRODUCTION_OK_PRESSED, string.Empty);
                            SCEventManager.Instance.SendTutorialEvent(SCEventNames.T2_GOODIE_INTRODUCTION_OK_PRESSED_APSALAR, string.Empty);
                        break;
                        case 1102:
                            if (SCUtilities.IsTutorialSchemaType2())
                            {
                                SCEventManager.Instance.SendTutorialEvent(SCEventNames.T1_PLACE_FIRST_TABLE_APSALAR, string.Empty);
                            }
                            break;    
                    }
                     // Shared completion for the default branch. It runs once for every step
                     // number not matched by an outer case.
                     SCTutorialManager.Instance().TutorialStepCompleted();
                    break;
            }
        }

        /// <summary>
        /// Refocuses the camera when the current tutorial step is 131, aiming at the first spice
        /// store found. When no tutorial is active, or for any other step, it does nothing. The
        /// uint step is cast to int only so the switch can use int case labels.
        /// </summary>
        public void ResetTutorialOnMultitask()
        {
            if (SCTutorialManager.Instance().GetIsTutorialActive())
            {
                uint tutNum = SCTutorialManager.Instance().GetCurrentTutorialNumber();
                switch ((int)tutNum)
                {
                    case 131:
                        // Looks up store entities of the spice subtype, with false passed as
                        // given. Only the first is used, and if the list is empty the camera is
                        // left where it is.
                        List<SCGameObject> objs = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeStore, (uint)SCStoreSubTypes.eSCStoreTypeSpice, false);
                        if (objs.Count > 0)
                        {
                            SCGameObject artWorkCookStation = objs[0];
                            FocusCameraOnObject(artWorkCookStation.GetObjectID());
                        }
                        break;
                    default:
                        break;
                }
            }

        }

        /// <summary>
        /// Advances the tutorial when the waiter reaches the order wheel, but only for steps 3, 11
        /// and 171. Step 3 is never completed by its OK button, which only hides the tutorial.
        /// Steps 11 and 171 also have scripted orders in GenerateOrderCallback.
        /// </summary>
        public void WaiterReachedOrderWheelCallback()
        {
            if (SCTutorialManager.Instance().GetIsTutorialActive())
            {
                uint curTutNum = SCTutorialManager.Instance().GetCurrentTutorialNumber();
                switch (curTutNum)
                {
                    case 3:
                        SCTutorialManager.Instance().TutorialStepCompleted();
                        break;
                    case 11:
                        SCTutorialManager.Instance().TutorialStepCompleted();
                        break;
                    case 171:
                        SCTutorialManager.Instance().TutorialStepCompleted();
                        break;
                }
            }
        }

        /// <summary>
        /// Completes step 11 if the order wheel already holds at least one pending order. Unlike
        /// the other callbacks it does not check GetIsTutorialActive; it reads the current number
        /// directly. With any other current step, pending orders change nothing.
        /// </summary>
        public void CheckAlreadyPlacedAnOrder()
        {
            uint curTutNum = SCTutorialManager.Instance().GetCurrentTutorialNumber();
            List<SCOrder> orders = SCOrderManager.Instance.GetPendingOrders(SCApplianceSubTypes.eSCApplianceOrderWheel);
            if(orders.Count>0 ){
                if(curTutNum == 11){
                    SCTutorialManager.Instance().TutorialStepCompleted();
                }
            }
        }

        /// <summary>
        /// Builds a scripted order for the given table when the current tutorial step needs one. It
        /// returns null when no tutorial is active, when the level config for the player's level is
        /// missing, or when neither the step switch nor the level-2 fallback produced an order.
        /// </summary>
        public SCOrder GenerateOrderCallback(uint inTableID)
        {
            SCOrder anOrder = null;

            if (SCTutorialManager.Instance().GetIsTutorialActive())
            {
                uint curTutNum = SCTutorialManager.Instance().GetCurrentTutorialNumber();
                // The level is held as an int so it can be compared with 2 in the fallback below;
                // it is cast back to uint for the config lookup.
                int playerLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
                SCGameLevel theGameLevel = SCGameLevelConfigManager.Instance().GetDetailsOfLevel((uint)playerLevel);

                if (theGameLevel != null)
                {
                    switch (curTutNum)
                    {
                        case 2:
                        case 3:
                        case 4:
                            {
                                // XP is the level's goal XP times 1.1, truncated by the int cast;
                                // a goal of 45 gives 45 × 1.1 = 49.5, stored as 49. Coins come
                                // from the level's minimum per order, while the other branches use
                                // a fixed 70. The order carries one unit of recipe 7002.
                                uint orderPoints = theGameLevel.GetGoalXP();
                                anOrder = new SCOrder(inTableID);
                                anOrder.SetXpPoints((int)(orderPoints * 1.1f));
                                anOrder.SetCoinPoints(theGameLevel.GetMinCoinsPerOrder());

                                SCDeliverableItem aDeliverable = new SCDeliverableItem();
                                aDeliverable.mRecipeID = 7002;
                                aDeliverable.mCount = 1;
                                anOrder.AddToOrderList(aDeliverable);
                            }
                            break;

                        case 1002:
                        case 1004:
                            // Steps 1002 and 1004 get an order only under schema type 2. Otherwise
                            // anOrder stays null, and the level-2 fallback below cannot fill it
                            // either, because it also requires schema type 2.
                            if (SCUtilities.IsTutorialSchemaType2())
                            {
                                uint orderPoints = theGameLevel.GetGoalXP();
                                anOrder = new SCOrder(inTableID);
                                anOrder.SetXpPoints((int)(orderPoints * 1.1f));
                                anOrder.SetCoinPoints(70);

                                SCDeliverableItem aDeliverable = new SCDeliverableItem();
                                aDeliverable.mRecipeID = 7002;
                                aDeliverable.mCount = 1;
                                anOrder.AddToOrderList(aDeliverable);
                            }
                            break;

                        case 11:
                        case 12:
                            {
                                // Steps 11 and 12 build the same order as steps 2–4, with the same
                                // 1.1 XP multiplier, but with a fixed 70 coins.
                                uint orderPoints = theGameLevel.GetGoalXP();
                                anOrder = new SCOrder(inTableID);
                                anOrder.SetXpPoints((int)(orderPoints * 1.1f));
                                anOrder.SetCoinPoints(70);

                                SCDeliverableItem aDeliverable = new SCDeliverableItem();
                                aDeliverable.mRecipeID = 7002;
                                aDeliverable.mCount = 1;
                                anOrder.AddToOrderList(aDeliverable);
                            }
                            break;

                        case 40:
                        case 41:
                        case 171:
                            {
                                // These steps use a 1.2 multiplier, so a goal of 50 gives 60 XP.
                                // The order is flagged through MarkedForTutorail(true).
                                uint orderPoints = theGameLevel.GetGoalXP();
                                anOrder = new SCOrder(inTableID);
                                anOrder.SetXpPoints((int)(orderPoints * 1.2f));
                                anOrder.SetCoinPoints(70);
                                anOrder.MarkedForTutorail(true);
                                SCDeliverableItem aDeliverable = new SCDeliverableItem();
                                // The recipe is the first entry from GetNewRecipes, or 7001 when
                                // that list is empty. Its count is set to 0, while every other
                                // branch uses 1.
                                if (SCGameStateManager.Instance.GetNewRecipes().Count > 0)
                                {
                                    aDeliverable.mRecipeID = (uint)SCGameStateManager.Instance.GetNewRecipes()[0];
                                }
                                else
                                {
                                    aDeliverable.mRecipeID = 7001;
                                }
                                aDeliverable.mCount = 0;
                                anOrder.AddToOrderList(aDeliverable);
                            }
                            break;
                        default:
                            break;
                    }
                    //else Provision to generated order incase if order is null .
                    if (SCUtilities.IsTutorialSchemaType2())
                    {
                        // The fallback runs only when the player is on level 2 under schema type 2
                        // and the switch left anOrder null. For example, on level 2 at step 7 it
                        // yields the 7002 order with 70 coins; on level 3 at the same step the
                        // method returns null.
                        if (playerLevel == 2 && anOrder == null)
                        {
                            uint orderPoints = theGameLevel.GetGoalXP();
                            anOrder = new SCOrder(inTableID);
                            anOrder.SetXpPoints((int)(orderPoints * 1.1f));
                            anOrder.SetCoinPoints(70);

                            SCDeliverableItem aDeliverable = new SCDeliverableItem();
                            aDeliverable.mRecipeID = 7002;
                            aDeliverable.mCount = 1;
                            anOrder.AddToOrderList(aDeliverable);
                        }
                    }
                }
            }
            // Null unless one of the branches above created an order.
            return anOrder;
        }
		
		/// <summary>
		/// Tapping the order wheel advances the tutorial for the listed steps. After completing, it
		/// re-reads the current number, and if that is now 67 it completes once more. So a tap on
		/// step 66 that moves the tutorial to 67 also moves it past 67. A tap while 67 is already
		/// current completes it only once, unless the next number is again 67.
		/// </summary>
		public void OrderWheelTappedCallback()
		{
			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				uint curTutNum = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				switch (curTutNum) {
				case 4:
				case 12:
				case 29:
				case 67:
				case 41:
				case 284:
				case 66:
                case 1513:
					SCTutorialManager.Instance().TutorialStepCompleted();
					curTutNum = SCTutorialManager.Instance().GetCurrentTutorialNumber();
					if (curTutNum == 67) {
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					break;

				default:
					break;
				}
			}
		}
    
		/// <summary>
		/// Returns true when the tutorial has filled the order view itself: step 5, step 42, and
		/// the step-70 branch. Step 13 only adds a highlight and returns false. The inScene
		/// argument is not read. Steps 5 and 42 and the step-70 branch call orderViewScene without
		/// a null check, so they expect the order view dialog to be loaded.
		/// </summary>
		public bool OrderViewSceneUpdateCallback(object inScene)
		{
            bool result = false;

            OrderViewScene orderViewScene = SceneHandler.Instance().GetDialogScene<OrderViewScene>(SceneHandler.SceneType.OrderViewScene);
			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				uint curTutNum = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				switch (curTutNum) {
				case 5:
                    orderViewScene.AddOrderXPAndCoinDetails();
					result = true;
					break;
				case 13:
					// This case fetches the scene again and checks it for null. It then highlights
					// the quantity text of the first order wheel holder, passing the numeric
					// arguments as given. The result stays false.
					OrderViewScene scene = SceneHandler.Instance().GetDialogScene<OrderViewScene>(SceneHandler.SceneType.OrderViewScene);
					if(scene != null)
					{
						// Show the tutorial pointer
						HighlightUIElement(scene.mOrderWheelHolders[0].mItemQuantityText.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, true, 5202u, 5050u, 6054u, 0u);
					}
					break;

				case 42:
				{

					List<SCOrder> orders = SCOrderManager.Instance.GetPendingOrders(SCApplianceSubTypes.eSCApplianceOrderWheel);
					uint orderIndex = 0 ;
					// If the first pending order is not marked, ticket 0 is reset and index 1 is
					// shown; otherwise index 0 is shown. The pending list must hold at least one
					// order, and two when the first is unmarked.
					if(!orders[0].GetIsMarked())
					{
						orderViewScene.ResetOrderTicket(0);
						orderIndex = 1;
					}
					orderViewScene.SetCurrentOrderIndex(orderIndex);
                    orderViewScene.AddOrderXPAndCoinDetails();
                    orderViewScene.ShowOrderDetails();

					// mSoupStationID is a field of this class. If that object is a cooking station
					// with an associated chef, slot 0 is sped up; with no chef, or a non-station
					// object, nothing is sped up.
					SCGameObject aGameObject = SCGameObjectManager.Instance.GetGameObjectFromId(mSoupStationID);
					SCCookingStationObject aStation = aGameObject as SCCookingStationObject;
					if(aStation != null)
					{
						SCCharacterObject aChef =  aStation.GetAssociatedChef();
						if(aChef!=null)
                        {
                            aStation.SpeedupCookForSlot(0);
						}

					}
                    result = true;
                    break;
					}	
				default:
					break;
				}
			}
			else if(!SCTutorialManager.Instance().IsTutorialStepCompleted(70) && SCTutorialManager.Instance().IsTutorialStepCompleted(65))
			{
				// Outside an active tutorial, this branch shows step 70 when step 65 is done and
				// 70 is not. OrderViewSceneClosedCallback completes 70 when it is current, and
				// after that this branch no longer runs.
				SCTutorialManager.Instance().ShowTutorialStep(70);
				List<SCOrder> orders = SCOrderManager.Instance.GetPendingOrders(SCApplianceSubTypes.eSCApplianceOrderWheel);
				uint orderIndex = 0 ;
				// Same index choice as step 42: index 1 if the first pending order is unmarked,
				// else 0. Here ticket 0 is not reset, and no cook slot is sped up.
				if(!orders[0].GetIsMarked())
				{
					orderIndex = 1;
				}
				orderViewScene.SetCurrentOrderIndex(orderIndex);
				orderViewScene.AddOrderXPAndCoinDetails();
				orderViewScene.ShowOrderDetails();

                OrderViewScene scene = SceneHandler.Instance().GetDialogScene<OrderViewScene>(SceneHandler.SceneType.OrderViewScene);
                if (scene != null)
				{
                    // Under schema type 2 the details panel also gets an arrow highlight. The
                    // serve-button highlight after this block runs in every schema.
                    if (SCUtilities.IsTutorialSchemaType2())
                    {
                        HighlightUIElement(scene.mOrderDetailsPanelHolder, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, true, 5202u, 5059u, 0u, 0u);
                    }
                        HighlightUIElement(scene.mOrderServeButtonTag.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, true, 5202u, 5059u, 0u, 0u);
                }
                result = true;
			}
            return result;
		}

        /// <summary>
        /// Returns true while the current step is one of 5, 6, 12, 13, 42 or 43, without changing
        /// the step. For 9210, 9211 and 70 it completes the step and returns false. With no
        /// tutorial active it returns false.
        /// </summary>
        public bool OrderViewSceneClosedCallback()
        {
            bool result = false;
            if (SCTutorialManager.Instance().GetIsTutorialActive())
            {
                uint curTutNum = SCTutorialManager.Instance().GetCurrentTutorialNumber();
                switch ((int)curTutNum)
                {
                    case 5:
                    case 6:
                    case 12:
                    case 13:
                    case 42:
                    case 43:
                        result = true;
                        break;

                    case 9210:
                    case 9211:
                    case 70:
                        SCTutorialManager.Instance().TutorialStepCompleted();
                        break;
                    default:
                        break;
                }
            }
            return result;
        }


            
    }
}

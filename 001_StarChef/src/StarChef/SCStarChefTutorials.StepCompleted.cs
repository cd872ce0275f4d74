/*
 * Reacts to the completion of one tutorial step, given its number. A single switch routes each
 * number to a small action: it sends analytics event pairs, highlights world objects or UI
 * elements, moves or resets the camera, restores the scene's active state, closes dialogs, or
 * schedules a delayed callback. World objects are found through SCGameObjectManager by entity id
 * or subtype, and most cases use only the first match. UI elements come from dialog scenes that
 * SceneHandler returns, and these are checked for null, and often for activeSelf, before use. The
 * class fields mOrderWheelID, mTableID, mSoupStationID and mSingerStage hold the ids of fixed
 * world objects that several cases highlight. Numbers without an outer case label go to a nested
 * switch in the default branch, which handles further steps that mostly only send events.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Neuron;
using System.Linq;

namespace StarChef
{
	public partial class SCStarChefTutorials
	{
		/// <summary>
		/// Entry point called with the number of the tutorial step that just finished. It returns
		/// nothing; every effect is a side effect on managers, scenes or analytics. A number that
		/// matches no label in either switch does nothing. A case whose scene or object is not
		/// present at that moment skips the affected calls instead of failing.
		/// </summary>
		public void StarChefTutorialStepCompleted( uint inTutorialNum )
		{
            // The case labels are not in numeric order. Before adding a number, search the whole
            // switch, because a second label with the same value will not compile. Several cases
            // also declare locals without braces, and those share one scope across the switch
            // block, so their names must stay distinct.
            switch (inTutorialNum)
            {
                // Passing 0 to FocusCameraOnObject ends this step with no other action.
                case 1512:
                    {
                        FocusCameraOnObject(0);
                        break;
                    }
                case 1513:
                    {
                        // The hint system stores the order wheel id that step 1513 highlighted.
                        int lHintSystemOrderWheelID = SCHintSystemManager.Instance().GetHintSystemOrderWheelId();
                        // A stored value of 0 or below means no wheel id is set, and then the
                        // whole block is skipped.
                        if (lHintSystemOrderWheelID > 0)
                        {
                            FocusCameraOnObject(0);
                            RestoreActiveState(true);
                            // The cast to uint is safe here because the guard above ensures the
                            // value is positive.
                            HighlightObject((uint)lHintSystemOrderWheelID, false);
                            // Stores 0 in the hint manager after the wheel is handled, so the
                            // stored id no longer points at it.
                            SCHintSystemManager.Instance().SetHintSystemOrderWheelId(0);
                        }
                        break;
                    }

                case 351:
                    {
                        // Looks up objects by a fixed entity id and highlights only the first one
                        // in the returned list. If the list is empty, nothing happens.
                        List<SCGameObject> mGameObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10188);
                        if (mGameObjectList.Count > 0)
                        {
                            HighlightObject(mGameObjectList[0].GetObjectID(), false);
                        }
                        break;
                    }
                case 352:
                    {
                        // Same lookup pattern as 351, but RestoreActiveState(true) runs first, and
                        // only when a matching object exists.
                        List<SCGameObject> mGameObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10187);
                        if (mGameObjectList.Count > 0)
                        {
                            RestoreActiveState(true);
                            HighlightObject(mGameObjectList[0].GetObjectID(), false);
                        }
                        break;
                    }

                case 356:
                    {
                        // Schedules CheckAndShowWorkshopTutorial on the game scene after 1.0
                        // seconds instead of calling it at once. The game scene is fetched twice:
                        // once as the delegate's target and once as the object argument.
                        CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(new CSelector(SCUserInterfaceManager.Instance().GetGameScene().CheckAndShowWorkshopTutorial), SCUserInterfaceManager.Instance().GetGameScene(), 1.0f);
                        break;
                    }

                case 361:
                    {
                        // Mirrors 351 with a different entity id: first match only, no restore
                        // call.
                        List<SCGameObject> mGameObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10189);
                        if (mGameObjectList.Count > 0)
                        {
                            HighlightObject(mGameObjectList[0].GetObjectID(), false);
                        }
                        break;
                    }
                case 362:
                    {
                        // Mirrors 352: restores active state before highlighting, and only when an
                        // object is found.
                        List<SCGameObject> mGameObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10190);
                        if (mGameObjectList.Count > 0)
                        {
                            RestoreActiveState(true);
                            HighlightObject(mGameObjectList[0].GetObjectID(), false);
                        }
                        break;
                    }

                // Steps 381 and 385 share one block, so both highlight the first object with the
                // same entity id.
                case 381:
                case 385:
                    {
                        List<SCGameObject> mGameObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10191);
                        if (mGameObjectList.Count > 0)
                        {
                            RestoreActiveState(true);
                            HighlightObject(mGameObjectList[0].GetObjectID(), false);
                        }
                        break;
                    }
                case 366:
                    {
                        // Same delayed pattern as 356, here scheduling the academy check after 1.0
                        // seconds.
                        CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(new CSelector(SCUserInterfaceManager.Instance().GetGameScene().CheckAndShowAcademyTutorial), SCUserInterfaceManager.Instance().GetGameScene(), 1.0f);
                        break;
                    }

                case 1514:
                    {
                        // The appliances scene opens only if the interface scene's mInterfaceScene
                        // exists. The appliance to show comes from the id held in the hint system.
                        if (SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene != null)
                        {
                            SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene.ShowApplicancesScene(SCHintSystemManager.Instance().GetHintSystemApplianceId());
                        }
                        break;
                    }
                case 1515:
                    {
                        // Unlike 1514, this step calls into the user interface scene without
                        // checking mInterfaceScene.
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowTableSetScene();
                        break;
                    }

                case 1518:
                    {
                        // Opens the academy UI on its chef tab.
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowAcademyUIeScene(AcademyUITabNames.eAcademyUITabChef);
                        break;
                    }
                case 1519:
                    {
                        // Opens the workshop UI on its appliance tab.
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowWorkshopUIScene(WorkshopUITabNames.eWorkshopUITabAppliance);
                        break;
                    }

				case 1102:
				{
					// The whole step runs only under tutorial schema type 2; under any other
					// schema it does nothing.
					if ( SCUtilities.IsTutorialSchemaType2() )
					{	
						FocusCameraOnObject( 0 );
						// Passing 0 to both the camera focus and the follow target clears them
						// together.
						SCUserInterfaceManager.Instance().GetGameScene().SetFollowObjectWithID( 0 );
						if ( SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene != null )
						{
							// The redesign cancel control is enabled only when mInterfaceScene
							// exists; the camera reset above happens either way.
							SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene.EnableRedesignCancelControl( true );
						}
					}
					break;
				}

                // Sends the waiter-reached-order-wheel event pair, then passes 0 to
                // SetFollowObjectWithID so the camera stops following an object.
                case 3:
                    //Waiter reached the order wheel
                    if ( inTutorialNum == 3 )
                    {
                        SCEventManager.Instance.SendEvent( SCEventNames.T1_WAITER_REACHED_ORDER_WHEEL, string.Empty );
                        SCEventManager.Instance.SendTutorialEvent( SCEventNames.T1_WAITER_REACHED_ORDER_WHEEL_APSALAR, string.Empty );
                    }
                    SCUserInterfaceManager.Instance().GetGameScene().SetFollowObjectWithID( 0 );
                    break;	

                // Five steps share one block. The if chain picks which analytics pair to send, and
                // every step then highlights the order wheel. For example, 29 sends the
                // serve-first-cooked-recipe pair and then highlights mOrderWheelID, while 284
                // matches no branch, sends nothing and only highlights.
                case 4:
                case 12:
                case 29:
                case 41:	
				case 284:
                    if ( inTutorialNum == 4 )
                    {
                        // Each tracked step sends two events: one through SendEvent and a parallel
                        // name through SendTutorialEvent. This pairing repeats throughout the
                        // method.
                        SCEventManager.Instance.SendEvent( SCEventNames.T1_TAPS_ORDER_WHEEL, string.Empty );
                        SCEventManager.Instance.SendTutorialEvent( SCEventNames.T1_TAPS_ORDER_WHEEL_APSALAR, string.Empty );
                    }
                    else
					if ( inTutorialNum == 12 )
                    {
                        SCEventManager.Instance.SendEvent( SCEventNames.T2_TAPPED_ON_ORDER_WHEEL, string.Empty );
                        SCEventManager.Instance.SendTutorialEvent( SCEventNames.T2_TAPPED_ON_ORDER_WHEEL_APSALAR, string.Empty );
                    }
                    else
                    if ( inTutorialNum == 29 )
                    {
                        SCEventManager.Instance.SendEvent( SCEventNames.T2_ORDER_WHEEL_TAPPED_TO_SERVE_FIRST_COOKED_RECIPE, string.Empty );
                        SCEventManager.Instance.SendTutorialEvent( SCEventNames.T2_ORDER_WHEEL_TAPPED_TO_SERVE_FIRST_COOKED_RECIPE_APSALAR, string.Empty );
                    }
                    else
                    if ( inTutorialNum == 41 )
                    {
                        SCEventManager.Instance.SendEvent( SCEventNames.T4_TAPPED_ON_ORDERWHEEL_TO_CHECK_WHATSNEW, string.Empty );
                        SCEventManager.Instance.SendTutorialEvent( SCEventNames.T4_TAPPED_ON_ORDERWHEEL_TO_CHECK_WHATSNEW_APSALAR, string.Empty );
                    }
					
					// Runs for all five step numbers, after whichever event pair was chosen above.
					HighlightObject( mOrderWheelID, false );

                    break;
                case 287:
					// This local is declared without braces, so its name is visible across the
					// switch block. Later sections use lOrderView, lOrderView1 and so on to avoid
					// a clash.
					OrderViewScene lOrderViewScene = SceneHandler.Instance().GetDialogScene<OrderViewScene>( SceneHandler.SceneType.OrderViewScene );
                    if ( lOrderViewScene != null )
                    {
						// Under schema type 2 an extra arrow is placed on the order details panel.
						// It carries the serve-button tag, matching the highlight below.
						if ( SCUtilities.IsTutorialSchemaType2() )
						{
							HighlightUIElement( lOrderViewScene.mOrderDetailsPanelHolder, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, false,
												( uint ) SceneHandler.SceneType.OrderViewScene , ( uint )OrderViewSceneTags.eOrderServeButtonTag, 0, 0 );
						}
						
						// The serve button gets the animation highlight under every schema, but
						// only while the order view scene exists.
						HighlightUIElement( lOrderViewScene.mOrderServeButtonTag.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, false,
					  						( uint ) SceneHandler.SceneType.OrderViewScene , ( uint )OrderViewSceneTags.eOrderServeButtonTag, 0, 0 );
                    }
                    break;

                // Step 5 sends its event pair, then works on the order view if it is open.
                case 5:
                    //The order paper is shown with a glow 1
                    if ( inTutorialNum == 5 )
                    {
                        SCEventManager.Instance.SendEvent( SCEventNames.T1_ORDER_PAPER_GLOW_SHOWN, string.Empty );
                        SCEventManager.Instance.SendTutorialEvent( SCEventNames.T1_ORDER_PAPER_GLOW_SHOWN_APSALAR, string.Empty );
                    }
                    OrderViewScene lOrderView = SceneHandler.Instance().GetDialogScene<OrderViewScene>( SceneHandler.SceneType.OrderViewScene );
                    if ( lOrderView != null )
                    {
                        // The order view is updated with the step number, cast to int, before the
                        // highlights are applied.
                        lOrderView.UpdateOrderViewForTutorialEnd( ( int ) inTutorialNum );

                        // The first order paper gets three separate highlights: glow, paper
                        // animation and arrow, each registered with the same first-paper tag.
                        // Indexing [0] expects the open order view to hold at least one paper.
                        HighlightUIElement(	lOrderView.mOrderWheelPapers[0].gameObject, SCTutHighlightTypes.eSCTutUIElementGlowHighlight, false,
											( uint )SceneHandler.SceneType.OrderViewScene, ( uint )OrderViewSceneTags.eFirstOrderPaperTag, 0, 0 );

                        HighlightUIElement(	lOrderView.mOrderWheelPapers[0].gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationPaper, false,
											( uint )SceneHandler.SceneType.OrderViewScene, ( uint )OrderViewSceneTags.eFirstOrderPaperTag, 0, 0 );
                        
						HighlightUIElement(	lOrderView.mOrderWheelPapers[0].gameObject, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, false,
											( uint )SceneHandler.SceneType.OrderViewScene, ( uint )OrderViewSceneTags.eFirstOrderPaperTag, 0, 0 );
                    }

                    break;	

                // Step 6 sends two event pairs back to back: one for the serve tap and one for the
                // customer finishing the meal.
                case 6:
                    //The player has taped on the server button
                    if ( inTutorialNum == 6 )
                    {
                        SCEventManager.Instance.SendEvent( SCEventNames.T1_ORDER_SERVE_BUTTON_TAPPED, string.Empty );
                        SCEventManager.Instance.SendTutorialEvent( SCEventNames.T1_ORDER_SERVE_BUTTON_TAPPED_APSALAR, string.Empty );

                        SCEventManager.Instance.SendEvent( SCEventNames.T1_CUSTOMER_FINISHES_MEAL, string.Empty );
                        SCEventManager.Instance.SendTutorialEvent( SCEventNames.T1_CUSTOMER_FINISHES_MEAL_APSALAR, string.Empty );
                    }

                    // Same highlight pair as step 287: an arrow on the details panel under schema
                    // 2, and an animation on the serve button.
                    OrderViewScene lOrderView1 = SceneHandler.Instance().GetDialogScene<OrderViewScene>( SceneHandler.SceneType.OrderViewScene );
                    if ( lOrderView1 != null )
                    {
						if ( SCUtilities.IsTutorialSchemaType2() )
						{
							HighlightUIElement( lOrderView1.mOrderDetailsPanelHolder, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, false,
												( uint ) SceneHandler.SceneType.OrderViewScene , ( uint )OrderViewSceneTags.eOrderServeButtonTag, 0, 0 );
						}
						
						HighlightUIElement(lOrderView1.mOrderServeButtonTag.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, false,
                                           ( uint ) SceneHandler.SceneType.OrderViewScene, ( uint )OrderViewSceneTags.eOrderServeButtonTag, 0, 0 );
                    }
                    break;	

                // Sends the collect-coins event pair and highlights the table whose id is in
                // mTableID.
                case 8:
                    //The player is notified to tap on the table
                    if ( inTutorialNum == 8 )
                    {
                        SCEventManager.Instance.SendEvent( SCEventNames.T1_TAPPED_ON_TABLE_TO_COLLECT_COINS, string.Empty );
                        SCEventManager.Instance.SendTutorialEvent( SCEventNames.T1_TAPPED_ON_TABLE_TO_COLLECT_COINS_APSALAR, string.Empty );
                    }
                    HighlightObject( mTableID, false );
                    break;

                case 9210:
                    {
                        //Close button in Recipe Screen notified
                        if ( inTutorialNum == 13 )
                        {
                            //The player has taped on close button of order view screen
                            SCEventManager.Instance.SendEvent( SCEventNames.T2_TAPPED_ON_CLOSE_BUTTON_IN_ORDER_SCREEN, string.Empty );
                            SCEventManager.Instance.SendTutorialEvent( SCEventNames.T2_TAPPED_ON_CLOSE_BUTTON_IN_ORDER_SCREEN_APSALAR, string.Empty );
                        }
                        // Looks up the order view again. When it is open, the close button gets
                        // both animation and glow highlights.
                        OrderViewScene lOrderView2 = SceneHandler.Instance().GetDialogScene<OrderViewScene>( SceneHandler.SceneType.OrderViewScene );
                        if ( lOrderView2 != null )
                        {
                            HighlightUIElement(	lOrderView2.mOrderViewCloseButtonTag.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, false,
												( uint )SceneHandler.SceneType.OrderViewScene, ( uint )OrderViewSceneTags.eOrderViewCloseButtonTag, 0, 0 );

                            HighlightUIElement(	lOrderView2.mOrderViewCloseButtonTag.gameObject, SCTutHighlightTypes.eSCTutUIElementGlowHighlight, false,
												( uint )SceneHandler.SceneType.OrderViewScene, ( uint )OrderViewSceneTags.eOrderViewCloseButtonTag, 0, 0 );	

                            // Highlights the quantity text of the first order slot. This uses a
                            // two-level tag path, first order slot then item quantity text, so it
                            // relies on mOrderWheelHolders holding at least one entry.
                            HighlightUIElement(	lOrderView2.mOrderWheelHolders[0].mItemQuantityText.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, false,
												( uint )SceneHandler.SceneType.OrderViewScene, ( uint )OrderViewSceneTags.eFirstOrderSlotTag,
                                               ( uint )OrderViewSceneTags.eItemQuantityText, 0 );
                        }
                    }   
                    break;

                // Step 16 sends the cream-cart event pair, then highlights parts of the first
                // ingredient row in the recipe cook scene.
                case 16:
                    {
                    if ( inTutorialNum == 16 )
                    {
                        //The player has tapped on the cream cart button
                        SCEventManager.Instance.SendEvent( SCEventNames.T2_TAPPED_ON_CREAM_CART_BUTTON, string.Empty );
                        SCEventManager.Instance.SendTutorialEvent( SCEventNames.T2_TAPPED_ON_CREAM_CART_BUTTON_APSALAR, string.Empty );
                    }
                    RecipeCookScene lRecipeView = SceneHandler.Instance().GetDialogScene<RecipeCookScene>( SceneHandler.SceneType.RecipeCookScene );
                    if ( lRecipeView != null )
                    {
                        // The first three highlights are animations on the add button, cart image
                        // and have-value text. Each is addressed as scene, bottom menu, ingredient
                        // 1, then element tag.
                        HighlightUIElement(	lRecipeView.m_RecipeIngrediantTags[0].m_IngrediantAddButton.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, false,
											( uint )SceneHandler.SceneType.RecipeCookScene, ( uint )SCRecipeCookSceneTags.eSCRecipeCookSceneBottomMenu, ( uint )SCRecipeCookDetailsTags.eSCRecipeCookDetailsIngrediant1,
											( uint )SCRecipeIngrediantTags.eSCRecipeIngrediantAddButton );	

                        HighlightUIElement( lRecipeView.m_RecipeIngrediantTags[0].m_IngrediantKartImage.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, false,
											( uint )SceneHandler.SceneType.RecipeCookScene, ( uint )SCRecipeCookSceneTags.eSCRecipeCookSceneBottomMenu, ( uint )SCRecipeCookDetailsTags.eSCRecipeCookDetailsIngrediant1,
											( uint ) SCRecipeIngrediantTags.eSCRecipeIngrediantKartImage );
						
                        HighlightUIElement( lRecipeView.m_RecipeIngrediantTags[0].m_IngrediantHaveValueText.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, false,
											( uint )SceneHandler.SceneType.RecipeCookScene, ( uint )SCRecipeCookSceneTags.eSCRecipeCookSceneBottomMenu, ( uint )SCRecipeCookDetailsTags.eSCRecipeCookDetailsIngrediant1,
											( uint ) SCRecipeIngrediantTags.eSCRecipeIngrediantHaveValueText );

                        // The arrow goes on the ingredient entry itself, so its tag path stops at
                        // ingredient 1 with a trailing 0.
                        HighlightUIElement( lRecipeView.m_RecipeCookDetailsTags.m_Ingrediant[0].gameObject, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, false,
											( uint )SceneHandler.SceneType.RecipeCookScene, ( uint ) SCRecipeCookSceneTags.eSCRecipeCookSceneBottomMenu, ( uint )SCRecipeCookDetailsTags.eSCRecipeCookDetailsIngrediant1, 0 );
                    }
                    break;	
                    }

                // Step 17 performs no action.
                case 17:
                    break;	

                case 1700:
                    //Close button in Recipe Screen notified
                    if( inTutorialNum == 17 )
					{
						//The player has taped on the close button on cook screen
						SCEventManager.Instance.SendEvent( SCEventNames.T2_TAPPED_ON_CLOSE_BUTTON_RECIPE_SCREEN, string.Empty );
						SCEventManager.Instance.SendTutorialEvent( SCEventNames.T2_TAPPED_ON_CLOSE_BUTTON_RECIPE_SCREEN_APSALAR, string.Empty );
					}
                    break;

                // Finds stores of the dairy subtype and works on the first one only. Nothing
                // happens, events included, if none exists.
                case 18:
                    {
                    //The player has taped on the cream cart button
                    List<SCGameObject> mGameObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType( SCGameEntityTypes.eSCGameEntityTypeStore, ( uint )SCStoreSubTypes.eSCStoreTypeDairy, false );
                    if ( mGameObjectList.Count > 0 )
                    {
                        SCGameObject scGameObject = mGameObjectList[ 0 ];
						
                        // The highlight runs before the swipe element is removed from the store's
                        // render element.
                        HighlightObject( scGameObject.GetObjectID(), false );
						
                        //Remove guiding animation from store before you tap on it
                        CRenderElement storeElement = scGameObject.GetRenderElementRef();
                        // The child with this tag may be absent, for example if it was already
                        // removed, so the null check keeps the removal optional.
                        CRenderElement swipeElement = storeElement.ChildWithTag( ( int )UserInterfaceIDs.STORE_SWIPE_ELEMENT );
						
						if ( swipeElement != null )
						{
							swipeElement.RemoveFromParent( );
						}
                        
                        // These events are sent only when a dairy store was found.
                        SCEventManager.Instance.SendEvent( SCEventNames.T2_TAPPED_ON_CREAM_STORE_BUILDING, string.Empty );
                        SCEventManager.Instance.SendTutorialEvent( SCEventNames.T2_TAPPED_ON_CREAM_STORE_BUILDING_APSALAR, string.Empty );
                    }
                    break;	
                    }

                // Step 45 performs no action.
                case 45:
                    break;	

                // Step 46 sends its close-button event pair unconditionally.
                case 46:
                    //The player has taped on the close button on cook screen
                    SCEventManager.Instance.SendEvent( SCEventNames.T4_TAPPED_CLOSE_BUTTON_IN_RECIPE_SCREEN, string.Empty );
                    SCEventManager.Instance.SendTutorialEvent( SCEventNames.T4_TAPPED_CLOSE_BUTTON_IN_RECIPE_SCREEN_APSALAR, string.Empty );
                    break;	

                case 9212:
                    //Close button in Cook screen tap notified
                    if( inTutorialNum == 46 )
                    {
                        //The player has taped on the close button on cook screen
                        SCEventManager.Instance.SendEvent( SCEventNames.T4_TAPPED_CLOSE_BUTTON_IN_RECIPE_SCREEN, string.Empty );
                        SCEventManager.Instance.SendTutorialEvent( SCEventNames.T4_TAPPED_CLOSE_BUTTON_IN_RECIPE_SCREEN_APSALAR, string.Empty );
                    }
                    // When the recipe cook scene exists, its close button gets animation and glow
                    // highlights. Both calls pass true as the flag, while most calls in this
                    // method pass false.
                    RecipeCookScene lRecipeView3 = SceneHandler.Instance().GetDialogScene<RecipeCookScene>( SceneHandler.SceneType.RecipeCookScene );
                    if ( lRecipeView3 != null )
                    {
                        HighlightUIElement(	lRecipeView3.m_RecipeCookSceneTags.m_CloseButton.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, true,
											( uint )SceneHandler.SceneType.RecipeCookScene, ( uint )SCRecipeCookSceneTags.eSCRecipeCookSceneCloseButton, 0, 0 );

                        HighlightUIElement( lRecipeView3.m_RecipeCookSceneTags.m_CloseButton.gameObject, SCTutHighlightTypes.eSCTutUIElementGlowHighlight, true,
											( uint )SceneHandler.SceneType.RecipeCookScene, ( uint ) SCRecipeCookSceneTags.eSCRecipeCookSceneCloseButton, 0, 0 );
                    }
                    break;

				// Five steps share the soup station highlight, and the if chain picks the
				// analytics. For example, 15 sends three events, plus a fourth only when the
				// schema is not type 2, while 283 sends none and only highlights.
				case 15:
				case 23:
				case 27:
				case 44:
				case 283:
				{
					if ( inTutorialNum == 15 )
					{
						//The player has tapped on the soup station
						SCEventManager.Instance.SendEvent( SCEventNames.T2_TAPPED_ON_SOUP_STATION, string.Empty );
						SCEventManager.Instance.SendTutorialEvent( SCEventNames.T2_TAPPED_ON_SOUP_STATION_APSALAR, string.Empty );
						SCEventManager.Instance.SendEvent( SCEventNames.T2_STARTED_APPLIANCE_INGREDIENT_TUTORIAL, string.Empty );
						// Under schema type 2 this tutorial event is sent by step 281 instead. The
						// schema therefore decides which of the two steps reports the
						// appliance-ingredient start.
						if ( !SCUtilities.IsTutorialSchemaType2() )
						{
							SCEventManager.Instance.SendTutorialEvent( SCEventNames.T2_STARTED_APPLIANCE_INGREDIENT_TUTORIAL_APSALAR, string.Empty );
						}
					}
					else
					if ( inTutorialNum == 23 )
					{
						SCEventManager.Instance.SendEvent( SCEventNames.T2_SOUP_STATION_TAPPED_TO_COOK, string.Empty );
						SCEventManager.Instance.SendTutorialEvent( SCEventNames.T2_SOUP_STATION_TAPPED_TO_COOK_APSALAR, string.Empty );
					}
					else
					if ( inTutorialNum == 27 )
					{
						SCEventManager.Instance.SendEvent( SCEventNames.T2_SOUP_STATION_TAPPED_TO_COLLECT_RECIPE, string.Empty );
						SCEventManager.Instance.SendTutorialEvent( SCEventNames.T2_SOUP_STATION_TAPPED_TO_COLLECT_RECIPE_APSALAR, string.Empty );
					}
					else
					if ( inTutorialNum == 44 )
					{
						SCEventManager.Instance.SendEvent( SCEventNames.T4_TAPPED_ON_SOUP_STATION_TO_COOK_WHATSNEW, string.Empty );
						SCEventManager.Instance.SendTutorialEvent( SCEventNames.T4_TAPPED_ON_SOUP_STATION_TO_COOK_WHATSNEW_APSALAR, string.Empty );
					}

					// Runs for all five numbers and highlights the station whose id is in
					// mSoupStationID.
					HighlightObject( mSoupStationID, false );
					break;
				}

				case 20:
				{
					// When the ingredients scene exists, an arrow is placed on its scroll view.
					// Its element tag is given as a literal.
					IngredientsScene lIngredientsView = SceneHandler.Instance().GetDialogScene<IngredientsScene>( SceneHandler.SceneType.IngredientsScene );
					if ( lIngredientsView != null )
					{
						HighlightUIElement(	lIngredientsView.mIngredientScrollView.gameObject, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, false,
											( uint )SceneHandler.SceneType.IngredientsScene, 4314, 0, 0 );
					}
					break;
				}

				case 1021:
				{
					// The goodies icon is highlighted only if the top menu exists. The scene and
					// element ids are passed as literals.
					if ( SceneHandler.Instance().mTopMenu != null )
					{
						HighlightUIElement(	SceneHandler.Instance().mTopMenu.mGoodiesIconImage.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, false,
											1001, 4580, 0, 0 );
					}
					break;
				}

				case 21:
				{
					if ( inTutorialNum == 21 )
					{
						//The player has pressed the buy button of the cream store
						SCEventManager.Instance.SendEvent( SCEventNames.T2_CREAM_STORE_BUY_BUTTON_PRESSED, string.Empty );
						SCEventManager.Instance.SendTutorialEvent( SCEventNames.T2_CREAM_STORE_BUY_BUTTON_PRESSED_APSALAR, string.Empty );
					}
					// The ingredients scene is updated with the step number first. Then the coin
					// button and the buy text get animation highlights, both under the same parent
					// tag 4454.
					IngredientsScene lIngredientsView = SceneHandler.Instance().GetDialogScene<IngredientsScene>( SceneHandler.SceneType.IngredientsScene );
					if ( lIngredientsView != null )
					{
						lIngredientsView.UpdateIngredientSceneForTutorialEnd( inTutorialNum );

						HighlightUIElement(	lIngredientsView.mCoinButton.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, false,
											( uint )SceneHandler.SceneType.IngredientsScene, 4454, 1, 0 );

						HighlightUIElement(	lIngredientsView.mBuyBtnText.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, false,
											( uint )SceneHandler.SceneType.IngredientsScene, 4454, 6102, 0 );
					}
					break;
				}

				// Sends two event pairs: the close-button press and the completion of the
				// appliance-ingredient tutorial.
				case 22:
				{
					if ( inTutorialNum == 22 )
					{
						//The player has pressed the close button of the cream store
						SCEventManager.Instance.SendEvent( SCEventNames.T2_CREAM_STORE_CLOSE_BUTTON_PRESSED, string.Empty );
						SCEventManager.Instance.SendTutorialEvent( SCEventNames.T2_CREAM_STORE_CLOSE_BUTTON_PRESSED_APSALAR, string.Empty );
						SCEventManager.Instance.SendEvent( SCEventNames.T2_COMPLETED_APPLIANCE_INGREDIENT_TUTORIAL, string.Empty );
						SCEventManager.Instance.SendTutorialEvent( SCEventNames.T2_COMPLETED_APPLIANCE_INGREDIENT_TUTORIAL_APSALR, string.Empty );
					}
					IngredientsScene lIngredientsView = SceneHandler.Instance().GetDialogScene<IngredientsScene>( SceneHandler.SceneType.IngredientsScene );
					// Requires the dialog to be both present and active. An existing but hidden
					// ingredients scene is left alone.
					if ( lIngredientsView != null && lIngredientsView.gameObject.activeSelf )
					{
						// The animation settings are applied before HandleButtonAction(0) runs, so
						// whatever that call triggers sees a start scale of 0.001, a 1.5 second
						// show and a 1.0 second hide.
						lIngredientsView.SetAnimateShowHide( true );
						lIngredientsView.SetDialogShowStartScale( 0.001f );
						lIngredientsView.SetShowAnimDuration( 1.5f );
						lIngredientsView.SetHideAnimDuration( 1.0f );
						lIngredientsView.HandleButtonAction( 0 );
					}
					break;
				}

				case 1121:
				{
					// Applies only under schema type 2. It sends just the tutorial event, with no
					// SendEvent counterpart, and then repeats step 24's cook button highlights.
					if ( SCUtilities.IsTutorialSchemaType2() )
					{
						if ( inTutorialNum == 1121 )
						{
							SCEventManager.Instance.SendTutorialEvent( SCEventNames.T3_COOK_BUTTON_PRESSED_IN_RECIPE_SCENE_APSALAR, string.Empty );
						}
						RecipeCookScene lRecipeCookView = SceneHandler.Instance().GetDialogScene<RecipeCookScene>( SceneHandler.SceneType.RecipeCookScene );
						if ( lRecipeCookView != null )
						{
							// The cook button and its label are highlighted with the same parent
							// path but different literal leaf tags.
							HighlightUIElement(	lRecipeCookView.m_RecipeCookDetailsTags.m_CookButton.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, false,
												( uint )SceneHandler.SceneType.RecipeCookScene, ( uint )SCRecipeCookSceneTags.eSCRecipeCookSceneBottomMenu, 5151, 0 );

							HighlightUIElement(	lRecipeCookView.m_RecipeCookDetailsTags.m_CookText.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, false,
												( uint )SceneHandler.SceneType.RecipeCookScene, ( uint )SCRecipeCookSceneTags.eSCRecipeCookSceneBottomMenu, 6151, 0 );
						}
					}
					break;
				}

				// Step 24 is the counterpart of 1121: the event pair is sent under any schema,
				// followed by the same two cook-button highlights.
				case 24:
				{
					if ( inTutorialNum == 24 )
					{
						//The player has pressed the cook button
						SCEventManager.Instance.SendEvent( SCEventNames.T2_COOK_BUTTON_PRESSED_IN_RECIPE_SCENE, string.Empty );
						SCEventManager.Instance.SendTutorialEvent( SCEventNames.T2_COOK_BUTTON_PRESSED_IN_RECIPE_SCENE_APSALAR, string.Empty );
					}
					RecipeCookScene lRecipeCookView = SceneHandler.Instance().GetDialogScene<RecipeCookScene>( SceneHandler.SceneType.RecipeCookScene );
					if ( lRecipeCookView != null )
					{
						HighlightUIElement(	lRecipeCookView.m_RecipeCookDetailsTags.m_CookButton.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, false,
											( uint )SceneHandler.SceneType.RecipeCookScene, ( uint )SCRecipeCookSceneTags.eSCRecipeCookSceneBottomMenu, 5151, 0 );

						HighlightUIElement(	lRecipeCookView.m_RecipeCookDetailsTags.m_CookText.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, false,
											( uint )SceneHandler.SceneType.RecipeCookScene, ( uint )SCRecipeCookSceneTags.eSCRecipeCookSceneBottomMenu, 6151, 0 );
					}
					break;
				}

				case 1122:
				{
					// Applies only under schema type 2. It sends the instant-button tutorial event
					// and highlights the speed-up holder in the same way as step 25.
					if ( SCUtilities.IsTutorialSchemaType2() )
					{
						if ( inTutorialNum == 1122 && SCUtilities.IsTutorialSchemaType2() )
						{
							SCEventManager.Instance.SendTutorialEvent( SCEventNames.T3_INSTANT_BUTTON_PRESSED_IN_RECIPE_SCENE_APSALAR, string.Empty );
						}
						RecipeCookScene lRecipeCookView = SceneHandler.Instance().GetDialogScene<RecipeCookScene>( SceneHandler.SceneType.RecipeCookScene );
						if ( lRecipeCookView != null )
						{
							// The speed-up holder is addressed by three literal tag levels below
							// the recipe cook scene.
							HighlightUIElement(	lRecipeCookView.m_RecipeCookTags.m_SpeedupButtonHolder, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, false,
												( uint )SceneHandler.SceneType.RecipeCookScene, 4140, 4144, 6030 );
						}
					}
					break;
				}

				// Step 25 sends its event pair under any schema, then applies the same speed-up
				// highlight as 1122.
				case 25:
				{
					if ( inTutorialNum == 25 )
					{
						//The player has pressed the instant button
						SCEventManager.Instance.SendEvent( SCEventNames.T2_INSTANT_BUTTON_PRESSED_IN_RECIPE_SCENE, string.Empty );
						SCEventManager.Instance.SendTutorialEvent( SCEventNames.T2_INSTANT_BUTTON_PRESSED_IN_RECIPE_SCENE_APSALAR, string.Empty );
					}
					RecipeCookScene lRecipeCookView = SceneHandler.Instance().GetDialogScene<RecipeCookScene>( SceneHandler.SceneType.RecipeCookScene );
					if ( lRecipeCookView != null )
					{
						HighlightUIElement(	lRecipeCookView.m_RecipeCookTags.m_SpeedupButtonHolder, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, false,
											( uint )SceneHandler.SceneType.RecipeCookScene, 4140, 4144, 6030 );
					}
					break;
				}

				case 280:
				{
					// Step 280 highlights the table whose id is in mTableID, with no events.
					HighlightObject( mTableID, false );
					break;
				}

				case 286:
				{
					// Asks the restaurant manager for the registered table that has points. A
					// return value of 0 means there is none, and the highlight is skipped.
					uint lTableWithPoints = SCRestaurentManager.Instance.GetRegisteredRestaurantTableWithPoints();
					if ( lTableWithPoints > 0 )
					{
						HighlightObject( lTableWithPoints, false );
					}
					break;
				}

				case 32:
				{
					// Sends the HUD-open event pair, then restores the active state before
					// touching the UI.
					if ( inTutorialNum == 32 )
					{
						//The player has tapped on the hud open button
						SCEventManager.Instance.SendEvent( SCEventNames.T3_TAPPED_HUD_OPEN_BUTTON, string.Empty );
						SCEventManager.Instance.SendTutorialEvent( SCEventNames.T3_TAPPED_HUD_OPEN_BUTTON_APSALAR, string.Empty );
					}
					RestoreActiveState( true );
					if ( SceneHandler.Instance().mUserInterfaceScene != null )
					{
						// Both highlights target the bottom menu of the interface scene, which is
						// passed as scene 1002: an animation on the store element and an arrow on
						// the store button.
						HighlightUIElement(	SceneHandler.Instance().mUserInterfaceScene.mBottomMenuStoreElement, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, false,
											1002, 4339, 0, 0 );

						HighlightUIElement(	SceneHandler.Instance().mUserInterfaceScene.mBottomMenuStoreButton.gameObject, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, false,
											1002, 5010, 0, 0 );
					}
					break;
				}

				case 33:
				{
					// Step 33 follows the same order as 32: events, restore, then one animation on
					// the table-set button.
					if ( inTutorialNum == 33 )
					{
						//The player has tapped on the hud table button
						SCEventManager.Instance.SendEvent( SCEventNames.T3_TAPPED_HUD_TABLE_BUTTON, string.Empty );
						SCEventManager.Instance.SendTutorialEvent( SCEventNames.T3_TAPPED_HUD_TABLE_BUTTON_APSALAR, string.Empty );
					}
					RestoreActiveState( true );
					if ( SceneHandler.Instance().mUserInterfaceScene != null )
					{
						HighlightUIElement(	SceneHandler.Instance().mUserInterfaceScene.mStoreTableSetButton.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, false,
											1002, 5014, 0, 0 );
					}
					break;
				}

				case 35:
				{
					// Shows the help button. Both arguments are true.
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowHelpButton( true, true );
					break;
				}

				case 281:
				{
					// Highlights the soup station, and under schema type 2 also sends the
					// appliance-ingredient start event that step 15 sends under other schemas.
					HighlightObject( mSoupStationID, false );
					if ( SCUtilities.IsTutorialSchemaType2() )
					{
						SCEventManager.Instance.SendTutorialEvent( SCEventNames.T2_STARTED_APPLIANCE_INGREDIENT_TUTORIAL_APSALAR, string.Empty );
					}
					break;
				}

				case 40:
				{
					// If the star-up goal dialog is open and active, it is closed for the
					// tutorial.
					StarUpGoalDialog lStarUpGoalView = SceneHandler.Instance().GetDialogScene<StarUpGoalDialog>( SceneHandler.SceneType.StarUpGoalDialog );
					if ( lStarUpGoalView != null && lStarUpGoalView.gameObject.activeSelf )
					{
						lStarUpGoalView.CloseGoalDialogForTutorial();
					}
					break;
				}

				// Step 43 performs no action.
				case 43:
				{
					break;
				}

                case 9211:
					{
						//Order Screen
						if( inTutorialNum == 43)
						{
							//The player has taped on the close button of order screen
							SCEventManager.Instance.SendEvent( SCEventNames.T4_TAPPED_ON_CLOSE_BUTTON_IN_ORDER_SCREEN, string.Empty );
							SCEventManager.Instance.SendTutorialEvent( SCEventNames.T4_TAPPED_ON_CLOSE_BUTTON_IN_ORDER_SCREEN_APSALAR, string.Empty );
						}
						// When the order view exists, its close button gets animation and glow
						// highlights, the same pair as in case 9210.
						OrderViewScene lOrderView5 = SceneHandler.Instance().GetDialogScene<OrderViewScene>( SceneHandler.SceneType.OrderViewScene );
						if(lOrderView5 != null)
						{
							HighlightUIElement(	lOrderView5.mOrderViewCloseButtonTag.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, false,
												( uint )SceneHandler.SceneType.OrderViewScene, ( uint )OrderViewSceneTags.eOrderViewCloseButtonTag, 0, 0 );

							HighlightUIElement(	lOrderView5.mOrderViewCloseButtonTag.gameObject, SCTutHighlightTypes.eSCTutUIElementGlowHighlight, false,
												( uint )SceneHandler.SceneType.OrderViewScene, ( uint )OrderViewSceneTags.eOrderViewCloseButtonTag, 0, 0 );
						}
						break;
                    }

                    case 1511:
                    {
                        // Clears the camera focus and stores 0 as the hint system's soil plot id.
                        FocusCameraOnObject(0);
                        SCHintSystemManager.Instance().SetHintSystemSoilPlotId(0);
                        break;
                    }
                    

                    case 47:
                    {
                        // Step 47 only passes 0 to SetFollowObjectWithID.
                        SCUserInterfaceManager.Instance().GetGameScene().SetFollowObjectWithID(0);
                        break;
                    }
					
                    case 49:
					{
                        if (inTutorialNum == 49)
                        {
                            //The player has tapped on the Soil Plot 
                            SCEventManager.Instance.SendEvent(SCEventNames.T4_TAPPED_ON_SOIL_PLOT_TO_OPEN_UI, string.Empty);
                            SCEventManager.Instance.SendTutorialEvent(SCEventNames.T4_TAPPED_ON_SOIL_PLOT_TO_OPEN_UI_APSALAR, string.Empty);
                        }

                        // Unlike most cases, which take only the first match, this loop highlights
                        // every soil plot returned. An empty list highlights nothing.
                        List<SCGameObject> mGameObjectList1 = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeFarmItems, (uint)SCFarmItemSubTypes.eSCFarmItemTypeSoil, false);
                        foreach (SCGameObject lSCGameObject in mGameObjectList1)
                        {
                            HighlightObject(lSCGameObject.GetObjectID(), false);
                        }
					break;
					}
					
					case 50:
					{
						if ( inTutorialNum == 50 )
						{
							//The player has tapped on the Buy Button to purchase seeds
							SCEventManager.Instance.SendEvent( SCEventNames.T4_TAPPED_ON_BUY_BUTTON_TO_PURCHASE_SEEDS, string.Empty );
							SCEventManager.Instance.SendTutorialEvent( SCEventNames.T4_TAPPED_ON_BUY_BUTTON_TO_PURCHASE_SEEDS_APSALAR, string.Empty );
						}
						
						// Step 50 points at a seed cell in the backyard items grid, found by its
						// child index.
						BackyardItemsScene lBackyardItemsView = SceneHandler.Instance().GetDialogScene<BackyardItemsScene>( SceneHandler.SceneType.BackyardItemsScene );
						if ( lBackyardItemsView != null )
						{
							// Stays null unless the grid, the child and the cell component are all
							// found. The highlight calls below still run when it is null.
							GameObject lBuyBtnImageGameObject = null;
							
							GridLayoutGroup lGridLayoutGroup = lBackyardItemsView.mItemsScrollRect.content.GetComponent< GridLayoutGroup >();
							{
								// Requires more than three children before calling GetChild(3).
								// With five cells, index 3 is the fourth cell; with three cells,
								// the block is skipped.
								if ( lGridLayoutGroup != null && 3 < lGridLayoutGroup.transform.childCount )
								{
									Transform lSeedCellTransform = lGridLayoutGroup.transform.GetChild( 3 );
									GameObject lSeedCellGameObject = lSeedCellTransform.gameObject;
									BackyardItemScrollViewCell lSeedCell = lSeedCellGameObject.GetComponent<BackyardItemScrollViewCell>();
									if ( lSeedCell != null )
									{
                                        lBuyBtnImageGameObject = lSeedCell.mItemImage.gameObject;
									}
								}
							}
							
							// This call goes through the tutorial manager's handler rather than
							// this instance's HighlightUIElement. Its tag path is container, 4,
							// then item image.
							SCTutorialManager.Instance().GetTutorialHandler().HighlightUIElement( lBuyBtnImageGameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, false,
															( uint ) SceneHandler.SceneType.BackyardItemsScene, ( uint ) BackYardSceneTags.eSCBackYardSceneContainer,
															4, ( uint ) BackYardSceneTags.eSCBackYardSceneItemImage );

							// Under schema type 2 an arrow is added with the same tag path as the
							// animation above.
							if ( SCUtilities.IsTutorialSchemaType2() )
							{
								HighlightUIElement(	lBuyBtnImageGameObject, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, false,
									  				( uint ) SceneHandler.SceneType.BackyardItemsScene, ( uint ) BackYardSceneTags.eSCBackYardSceneContainer,
	                                               	4, ( uint ) BackYardSceneTags.eSCBackYardSceneItemImage );
							}
						}
						
						break;
					}

                    case 51:
                    {
                        // Step 51 removes the soil plot swipe animation from the game scene.
                        SCUserInterfaceManager.Instance().GetGameScene().RemoveSoilPlotSwipeAnimation();
                        break;
                    }

                    case 53:
                    {
                        // Sends the harvest-dialog event pair and passes 0 to
                        // SetFollowObjectWithID.
                        SCEventManager.Instance.SendEvent( SCEventNames.T4_HARVEST_DIALOG_IS_PRESENTED, string.Empty );
                        SCEventManager.Instance.SendTutorialEvent( SCEventNames.T4_HARVEST_DIALOG_IS_PRESENTED_APSALAR, string.Empty );
                        SCUserInterfaceManager.Instance().GetGameScene().SetFollowObjectWithID(0);
                        break;
                    }
                    case 54:
                    {
                        // Sends the harvesting-complete event pair, then removes the soil plot
                        // swipe animation, just as step 51 does.
                        SCEventManager.Instance.SendEvent( SCEventNames.T4_GARDNER_COMPLETED_HARVESTING, string.Empty );
                        SCEventManager.Instance.SendTutorialEvent( SCEventNames.T4_GARDNER_COMPLETED_HARVESTING_APSALAR, string.Empty );
                        SCUserInterfaceManager.Instance().GetGameScene().RemoveSoilPlotSwipeAnimation();
                        break;
                    }
                    case 55:
                    {
                        // Step 55 only restores the active state.
                        RestoreActiveState( true );
                        break;
                    }

                    case 61:
                    {
                        // This is the one place in the method where RestoreActiveState is called
                        // with false. It runs after the soup station highlight.
                        HighlightObject( mSoupStationID, false );
                        RestoreActiveState( false );
                        break;
                    }
				
					case 66:
					{
                        // If the menu view is open and active, the same kind of animation settings
                        // used in step 22 are applied before HandleButtonAction() runs.
                        MenuViewScene lMenuView = SceneHandler.Instance().GetDialogScene<MenuViewScene>(SceneHandler.SceneType.MenuViewScene);
                        if ( lMenuView != null && lMenuView.gameObject.activeSelf )
                        {
                            lMenuView.SetAnimateShowHide( true );
                            lMenuView.SetDialogShowStartScale( 0.001f );
                            lMenuView.SetShowAnimDuration( 1.5f );
                            lMenuView.SetHideAnimDuration( 1.0f );
                            lMenuView.HandleButtonAction();
                        }

						// The close-button event pair is sent whether or not the menu view was
						// found.
						SCEventManager.Instance.SendEvent( SCEventNames.T4_MENUCARD_CLOSE_BUTTON_TAPPED, string.Empty );
						SCEventManager.Instance.SendTutorialEvent( SCEventNames.T4_MENUCARD_CLOSE_BUTTON_TAPPED_APSALAR, string.Empty );
						
						break;
					}
		
					case 65:	//Hand cart in Garage
					{
						// Looks up special-type entities by the literal subtype 1u and highlights
						// only the first match.
						List<SCGameObject> mGameObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType( SCGameEntityTypes.eSCGameEntityTypeSpecial, 1u, false );
						if ( mGameObjectList.Count > 0 )
						{
							SCGameObject scGameObject = mGameObjectList[ 0 ];
							
                            HighlightObject( scGameObject.GetObjectID(), false );
							
							if ( inTutorialNum == 66)
							{
								//The player has taped OK button of dialog
								SCEventManager.Instance.SendEvent( SCEventNames.T4_MENUTABLE_INFO_DIALOG_OK_PRESSED, string.Empty );
								SCEventManager.Instance.SendTutorialEvent( SCEventNames.T4_MENUTABLE_INFO_DIALOG_OK_PRESSED_APSALAR, string.Empty );
							}
						}
						
						break;
					}
		
					case 67:
					{
						// Step 67 highlights the order wheel without sending any events.
						HighlightObject( mOrderWheelID, false );
						break;
					}
					
					case 70:
					{
						if ( inTutorialNum == 70)
						{
							//The player has taped on the serve button for Tomato Soup in the TM Placed Order
							SCEventManager.Instance.SendEvent( SCEventNames.T4_SERVE_BUTTON_TAPPED_FOR_TOMATO_SOUP, string.Empty );
							SCEventManager.Instance.SendTutorialEvent( SCEventNames.T4_SERVE_BUTTON_TAPPED_FOR_TOMATO_SOUP_APSALAR, string.Empty );
						}

						// Requires the order view to be active. Under schema type 2 it adds the
						// details-panel arrow, then animates the serve button, as in steps 287 and
						// 6.
						OrderViewScene lOrderView6 = SceneHandler.Instance().GetDialogScene<OrderViewScene>( SceneHandler.SceneType.OrderViewScene );
						if ( lOrderView6 != null && lOrderView6.gameObject.activeSelf )
						{
							if ( SCUtilities.IsTutorialSchemaType2() )
							{
								HighlightUIElement( lOrderView6.mOrderDetailsPanelHolder, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, false,
													( uint ) SceneHandler.SceneType.OrderViewScene , ( uint )OrderViewSceneTags.eOrderServeButtonTag, 0, 0 );
							}
							
							HighlightUIElement( lOrderView6.mOrderServeButtonTag.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, false,
												( uint )SceneHandler.SceneType.OrderViewScene, ( uint ) OrderViewSceneTags.eOrderServeButtonTag, 0, 0 );
						}

						break;
					}
					
					case 1004:
					{
						//restore the active state of Game Scene
						RestoreActiveState( true );
						break;
					}
					
					case 81:
					{	//Tap on Social Button
						if ( inTutorialNum == 81 )
						{
							//The player has tapped on the social button
							SCEventManager.Instance.SendEvent( SCEventNames.T5_TAPPED_ON_SOCIAL_BUTTON, string.Empty );
							SCEventManager.Instance.SendTutorialEvent( SCEventNames.T5_TAPPED_ON_SOCIAL_BUTTON_APSALAR, string.Empty );
						}
						// The interface scene is reached here through SCUserInterfaceManager,
						// which is not null-checked. The arrow below reaches it through
						// SceneHandler's mUserInterfaceScene, which is checked.
						SCUserInterfaceManager.Instance().GetUserInterfaceScene().BringSocialButtonToFront( false );
						if ( SceneHandler.Instance().mUserInterfaceScene != null )
						{
							HighlightUIElement(	SceneHandler.Instance().mUserInterfaceScene.mSocialButton.gameObject, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, false,
												0, ( uint )UserInterfaceIDs.SOCIAL_BUTTON, 0, 0 );
						}
						break;
					}

					case 84:
					{	//Tap on Bot Restaurent Icon
						if (inTutorialNum == 84)
						{
							//The player has tapped on the bot resturant icon
							SCEventManager.Instance.SendEvent( SCEventNames.T5_BOT_RESTAURENT_ICON_TAPPED, string.Empty );
							SCEventManager.Instance.SendTutorialEvent( SCEventNames.T5_BOT_RESTAURENT_ICON_TAPPED_APSALAR, string.Empty );
						}
						// When the chef circle scene is open and active, it removes its list
						// element arrow.
						ChefCircleScene lChefCircleScene = SceneHandler.Instance().GetDialogScene<ChefCircleScene>( SceneHandler.SceneType.ChefCircleScene );
						if ( lChefCircleScene != null && lChefCircleScene.gameObject.activeSelf )
						{
							lChefCircleScene.HideListElementArrowHighlight();
						}
						break;
					}
					
					case 86:
					{	//Guide to tap Home Control on top menu
						// The home control gets an animation highlight with the flag false and an
						// arrow highlight with the flag true. Step 87 repeats the arrow call with
						// false.
						if ( SceneHandler.Instance().mNeighbourMenuHud != null )
						{
							HighlightUIElement(	SceneHandler.Instance().mNeighbourMenuHud.mMenuHudHomeControl.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight,
												false,1003, ( uint )NeighbourMenuHudTags.eSCNeighbourMenuHudHomeControl, 0, 0 );

							HighlightUIElement(	SceneHandler.Instance().mNeighbourMenuHud.mMenuHudHomeControl.gameObject, SCTutHighlightTypes.eSCTutUIElementArrowHighlight,
												true,1003, ( uint )NeighbourMenuHudTags.eSCNeighbourMenuHudHomeControl, 0, 0 );
						}
						break;
					}

					case 87:
					{	//Remove guiding animation from Home Control on top menu
						if ( SceneHandler.Instance().mNeighbourMenuHud != null)
						{
							// This is the same arrow call as in step 86, differing only in that
							// the flag is false.
							HighlightUIElement(	SceneHandler.Instance().mNeighbourMenuHud.mMenuHudHomeControl.gameObject, SCTutHighlightTypes.eSCTutUIElementArrowHighlight,
												false,1003, ( uint )NeighbourMenuHudTags.eSCNeighbourMenuHudHomeControl, 0, 0 );
						} 
						break;
					}

					case 88:
					{
						// Step 88 performs no action.
						break;
					}
					
					case 89:
					{	//Gift Animation at Social Button
						if ( inTutorialNum == 89 )
						{
							//The player has tapped on the social button with gift animation
							SCEventManager.Instance.SendEvent( SCEventNames.T5_TAPPED_ON_SOCIAL_BUTTON_WITH_GIFT_ANIMATION, string.Empty );
							SCEventManager.Instance.SendTutorialEvent( SCEventNames.T5_TAPPED_ON_SOCIAL_BUTTON_WITH_GIFT_ANIMATION_APSALAR, string.Empty );
						}

						// Adds an animation on the social request icon and an arrow on the social
						// button, both addressed from scene 0 by UserInterfaceIDs tags.
						if ( SceneHandler.Instance().mUserInterfaceScene != null )
						{
							HighlightUIElement(	SceneHandler.Instance().mUserInterfaceScene.mSocialRequestIcon.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight,
												false, 0, ( uint )UserInterfaceIDs.SOCIAL_NONIDLE_ANIM_CONTROL, 0, 0 );

							HighlightUIElement(	SceneHandler.Instance().mUserInterfaceScene.mSocialButton.gameObject, SCTutHighlightTypes.eSCTutUIElementArrowHighlight,
												false, 0, ( uint )UserInterfaceIDs.SOCIAL_BUTTON, 0, 0 );
						}

						// Opens the chef circle scene with arguments 1 and 0. This runs even if
						// mUserInterfaceScene was null and the highlights were skipped.
						SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowChefCircleScene(1, 0);
						
						break;
					}
					
					case 90:
					{
						// Steps 90 and 91 only send their event pairs.
						if ( inTutorialNum == 90 )
						{
							//The player was notified that he has a DM from the Bot User
							SCEventManager.Instance.SendEvent( SCEventNames.T5_NOTIFIED_ABOUT_GIFT_FROM_BOT, string.Empty );
							SCEventManager.Instance.SendTutorialEvent( SCEventNames.T5_NOTIFIED_ABOUT_GIFT_FROM_BOT_APSALAR, string.Empty );
						}
						break;				
					}
					
					case 91:
					{
						if ( inTutorialNum == 91 )
						{
							//The player tapped on the bot user profile picture
							SCEventManager.Instance.SendEvent( SCEventNames.T5_TAPPED_ON_CHECKBOX_BOT_ICON, string.Empty );
							SCEventManager.Instance.SendTutorialEvent( SCEventNames.T5_TAPPED_ON_CHECKBOX_BOT_ICON_APSALAR, string.Empty );
						}
						break;				
					}

					case 92:
					{
						if ( inTutorialNum == 92 )
						{
							SCEventManager.Instance.SendEvent( SCEventNames.T5_TAPPED_ON_ACCEPT_BUTTON_IN_SOCIAL_UI, string.Empty );
							SCEventManager.Instance.SendTutorialEvent( SCEventNames.T5_TAPPED_ON_ACCEPT_BUTTON_IN_SOCIAL_UI_APSALAR, string.Empty );
						}
						
						// After the accept-button events, the star-up goals are refreshed.
						SCUserDetailsManager.Instance.UpdatedStarUpGoals();
						break;				
					}
					
					case 9201:
					{
						if ( inTutorialNum == 9201 )
						{
							SCEventManager.Instance.SendEvent( SCEventNames.T5_TAPPED_ON_ADDFRIEND_TAB_IN_SOCIAL_UI, string.Empty );
							SCEventManager.Instance.SendTutorialEvent( SCEventNames.T5_TAPPED_ON_ADDFRIEND_TAB_IN_SOCIAL_UI_APSALAR, string.Empty );
						}
								
						ChefCircleScene lChefCircleScene = SceneHandler.Instance().GetDialogScene<ChefCircleScene>( SceneHandler.SceneType.ChefCircleScene );
						if ( lChefCircleScene != null && lChefCircleScene.gameObject.activeSelf )
						{
						}
						break;
					}
					
					// Sends the add-friend confirmation pair, then the fifth-level completion
					// pair, and finally the completion event. This is the same completion sequence
					// that step 100 sends in the default branch.
					case 9202:
					{
						if ( inTutorialNum == 9202 )
						{
							SCEventManager.Instance.SendEvent( SCEventNames.T5_ADDFRIEND_INFO_DIALOG_OK_PRESSED, string.Empty );
							SCEventManager.Instance.SendTutorialEvent( SCEventNames.T5_ADDFRIEND_INFO_DIALOG_OK_PRESSED_APSALAR, string.Empty );
						
							SCEventManager.Instance.SendEvent( SCEventNames.T5_FIFTH_LEVEL_TUTORIAL_COMPLETED, string.Empty );
							SCEventManager.Instance.SendTutorialEvent( SCEventNames.T5_FIFTH_LEVEL_TUTORIAL_COMPLETED_APSALAR, string.Empty );
							
							SCEventManager.Instance.SendTutorialCompleteEvent( SCEventNames.T5_FIFTH_LEVEL_TUTORIAL_COMPLETED_APSALAR );
						}
						break;
					}

					case 9203:
					{
						if ( inTutorialNum == 9203 )
						{
						}
                        // This overload addresses the element only by numeric scene and element
                        // ids, with no GameObject. The chef circle tag comes from
                        // ChefCircleSceneTags.
                        HighlightUIElement(15029, 9037, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, false, (uint)ChefCircleSceneTags.eSCChefCircleBottomSceneVisitRandomCtl, 0);
						break;
					}		
					
					case 93:
					{	//Social Close Button.
						// Step 93 only sends the event pair for closing the social UI.
						if ( inTutorialNum == 93 )
						{
							//The player has taped on the close button of Chef Circle UI
							SCEventManager.Instance.SendEvent( SCEventNames.T5_TAPPED_ON_CLOSE_BUTTON_IN_SOCIAL_UI, string.Empty );
							SCEventManager.Instance.SendTutorialEvent( SCEventNames.T5_TAPPED_ON_CLOSE_BUTTON_IN_SOCIAL_UI_APSALAR, string.Empty );
						}
						break;
					}
					
					case 110:
					{
						// Step 110 performs no action.
						break;
					}

					case 112:
					{
						if ( inTutorialNum == 112 )
						{
							//The player has taped on Singer Stage building
							SCEventManager.Instance.SendEvent( SCEventNames.T6_SINGER_STAGE_USER_TAPPED, string.Empty );
							SCEventManager.Instance.SendTutorialEvent( SCEventNames.T6_SINGER_STAGE_USER_TAPPED_APSALAR, string.Empty );
						}
						
						// The active state is restored before the singer stage, held in
						// mSingerStage, is highlighted.
						RestoreActiveState( true );
						HighlightObject( mSingerStage, false );
						break;
					}
					
					case 113:
					{
						//Collect Animation tutorial
						SpecialObjectUIScene lSpecialObjectUIScene = SceneHandler.Instance().GetDialogScene<SpecialObjectUIScene>( SceneHandler.SceneType.SpecialObjectUIScene );
						if ( lSpecialObjectUIScene != null )
						{
							HighlightUIElement(	lSpecialObjectUIScene.m_CollectBtn.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, false,
												( uint )SceneHandler.SceneType.SpecialObjectUIScene, ( uint )SCDecoXPEarnSceneTags.eSCDecoXPEarnSceneCollectBtn, 0, 0 );
						}	
						break;
					}
					
					case 114:
					{
						//Tap on coin Animation tutorial
						SpecialObjectUIScene lSpecialObjectUIScene = SceneHandler.Instance().GetDialogScene<SpecialObjectUIScene>( SceneHandler.SceneType.SpecialObjectUIScene );
						if ( lSpecialObjectUIScene != null )
						{
							// Highlights the first coin icon, then closes the dialog.
							HighlightUIElement(	lSpecialObjectUIScene.m_CoinIcon1, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, false,
												( uint )SceneHandler.SceneType.SpecialObjectUIScene, ( uint )SCDecoXPEarnSceneTags.eSCDecoXPEarnSceneSupplyPointer, ( uint )SCAddSupplySceneTags.eSCAddSupplySceneCoinIcon1, 0 );
						}	

						// The scene is fetched again, and this time activeSelf is checked before
						// closing. The hide duration of 0.1 seconds is much shorter than the 1.0
						// seconds used in steps 22 and 66.
						lSpecialObjectUIScene = SceneHandler.Instance().GetDialogScene<SpecialObjectUIScene>( SceneHandler.SceneType.SpecialObjectUIScene );
						if( lSpecialObjectUIScene != null && lSpecialObjectUIScene.gameObject.activeSelf )
						{
							lSpecialObjectUIScene.SetAnimateShowHide( true );
							lSpecialObjectUIScene.SetDialogShowStartScale( 0.001f );
							lSpecialObjectUIScene.SetShowAnimDuration( 1.5f );
							lSpecialObjectUIScene.SetHideAnimDuration( 0.1f );
							lSpecialObjectUIScene.CloseThisDialog( null );
						}
						break;
					}
					
					case 116:
					{		//Star up goal button
						// If the top menu exists, an arrow is placed on the star-up goal button.
						if ( SceneHandler.Instance().mTopMenu != null )
						{
							HighlightUIElement(	SceneHandler.Instance().mTopMenu.mStarUpGoalBtn.gameObject, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, false,
												1001 , ( uint )TopMenuPanelIDS.TM_STARUPGOALBUTTON, 0, 0 );
						}
						break;
					}
					
					case 117:
					{
						//Remove arrow in Play Button
						RestoreActiveState( true );
						
						// After restoring the active state, an active star-up goal dialog resets
						// its background offset, stops its sub-background animation and shows its
						// close button, in that order.
						StarUpGoalDialog lStarUpGoalView = SceneHandler.Instance().GetDialogScene<StarUpGoalDialog>( SceneHandler.SceneType.StarUpGoalDialog );
						if ( lStarUpGoalView != null && lStarUpGoalView.gameObject.activeSelf )
						{
							lStarUpGoalView.ResetBgDisplacement();
							lStarUpGoalView.ShowSubBgAnimation( false );
							lStarUpGoalView.ShowCloseButton();
						}
						break;
					}
					
					case 119:
					{	//Show Panel Behind Close Button to notify that gear is tapped
						// Step 119 opens the redesign tutorial. Besides the event pair, it sends a
						// tutorial start event, and then puts a glow on the special object scene's
						// close button.
						if ( inTutorialNum == 119 )
						{
							//The player has tapped on the gear
							SCEventManager.Instance.SendEvent( SCEventNames.T7_REDISIGN_TUTORIAL_STARTED, string.Empty );
							SCEventManager.Instance.SendTutorialEvent( SCEventNames.T7_REDISIGN_TUTORIAL_STARTED_APSALAR, string.Empty );
							SCEventManager.Instance.SendTutorialStartEvent( SCEventNames.T7_REDISIGN_TUTORIAL_STARTED_APSALAR );
						}
						
						SpecialObjectUIScene lSpecialObjectUIScene = SceneHandler.Instance().GetDialogScene<SpecialObjectUIScene>( SceneHandler.SceneType.SpecialObjectUIScene );
						if ( lSpecialObjectUIScene != null )
						{
							HighlightUIElement(	lSpecialObjectUIScene.m_CloseBtn.gameObject, SCTutHighlightTypes.eSCTutUIElementGlowHighlight, false,
												( uint )SceneHandler.SceneType.SpecialObjectUIScene, ( uint )SCDecoXPEarnSceneTags.eSCDecoXPEarnSceneCloseBtn, 0, 0 );
						}
						break;
					}
					case 120:
					{	//Tutorial End: Guide to tap on redesign button
						// Step 120 closes the redesign tutorial with the completion pair and
						// completion event. It then restores the active state and calls
						// BringRedesignButtonToFront(false).
						if ( inTutorialNum == 120 )
						{
							//Redesign Tutorial Ended
							SCEventManager.Instance.SendEvent( SCEventNames.T7_REDISIGN_TUTORIAL_COMPLETED, string.Empty );
							SCEventManager.Instance.SendTutorialEvent( SCEventNames.T7_REDISIGN_TUTORIAL_COMPLETED_APSALAR, string.Empty );
							SCEventManager.Instance.SendTutorialCompleteEvent( SCEventNames.T7_REDISIGN_TUTORIAL_COMPLETED_APSALAR );
						}
						RestoreActiveState( true );
						SCUserInterfaceManager.Instance().GetUserInterfaceScene().BringRedesignButtonToFront( false );
						break;
					}

					case 121:
					{	//Show the Cart tutorial
						if (inTutorialNum == 121)
						{
							//Event for cart hints notification
							SCEventManager.Instance.SendEvent( SCEventNames.T_CART_TUTORIAL_SHOWN, string.Empty );
							SCEventManager.Instance.SendTutorialEvent( SCEventNames.T_CART_TUTORIAL_SHOWN_APSALAR, string.Empty );
						}
						
						// Requires an active recipe cook scene before highlighting the cart.
						RecipeCookScene lRecipeView = SceneHandler.Instance().GetDialogScene<RecipeCookScene>( SceneHandler.SceneType.RecipeCookScene );
						if( lRecipeView != null && lRecipeView.gameObject.activeSelf )
						{
							// Add an animation around cart control button
							HighlightUIElement(	lRecipeView.m_RecipeCookSceneTags.m_CartControl, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, false,
												( uint )SceneHandler.SceneType.RecipeCookScene, ( uint )SCRecipeCookSceneTags.eSCRecipeCookSceneTopItem, ( uint )SCRecipeCookSceneTags.eSCRecipeCookSceneCartControl,
                                                0 );


							// The device type picks both the element and its leaf tag: on an iPad
							// device it is m_CartBg with the CartBg tag, and otherwise
							// m_CartBgControl with the CartBgControl tag. The two conditions must
							// stay in step.
							HighlightUIElement(	SCUtilities.IsDeviceIPad() ? lRecipeView.m_RecipeCookSceneTags.m_CartBg : lRecipeView.m_RecipeCookSceneTags.m_CartBgControl,
												SCTutHighlightTypes.eSCTutUIElementArrowHighlight, false, ( uint )SceneHandler.SceneType.RecipeCookScene,
												( uint )SCRecipeCookSceneTags.eSCRecipeCookSceneTopItem, SCUtilities.IsDeviceIPad() ? ( uint )SCRecipeCookSceneTags.eSCRecipeCookSceneCartBg : ( uint )SCRecipeCookSceneTags.eSCRecipeCookSceneCartBgControl, 0 );
											
                            // The cover flow state is set and the current state saved only after
                            // both highlights are in place.
                            lRecipeView.SetCoverFlowStateForTutorial( true );
                            lRecipeView.SaveCurrentState();
						}
						
						break;
					}	

					case 122:
					{
						if ( inTutorialNum == 122 )
						{
							//Show the servings tutorial
						}
						
						// Step 122 puts an arrow on the servings background and sets the cover
						// flow state, but only while the recipe cook scene is active.
						RecipeCookScene lRecipeView = SceneHandler.Instance().GetDialogScene<RecipeCookScene>( SceneHandler.SceneType.RecipeCookScene );
						if( lRecipeView != null && lRecipeView.gameObject.activeSelf )
						{
							HighlightUIElement(	lRecipeView.m_RecipeCookDetailsTags.m_ServingsBg, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, false,
												( uint )SceneHandler.SceneType.RecipeCookScene, ( uint ) SCRecipeCookSceneTags.eSCRecipeCookSceneBottomMenu, ( uint )SCRecipeCookDetailsTags.eSCRecipeCookDetailsServingsBg, 0 );
                            lRecipeView.SetCoverFlowStateForTutorial( true );
						}
						
						break;
					}
					
					case 123:
					{	//One of the notification has completed.
						// Step 123 only sets the cover flow state on an active recipe cook scene.
						RecipeCookScene lRecipeView = SceneHandler.Instance().GetDialogScene<RecipeCookScene>( SceneHandler.SceneType.RecipeCookScene );
						if( lRecipeView != null && lRecipeView.gameObject.activeSelf )
						{
                            lRecipeView.SetCoverFlowStateForTutorial( true );
						}

						break;
					}
					
					case 125:
					{
						// If the ingredients scene is active, its sub-background animation is
						// turned off and the cart ingredient panel gets an arrow, addressed
						// through three levels of IngredientsSceneTags.
						IngredientsScene lIngredientsView = SceneHandler.Instance().GetDialogScene<IngredientsScene>( SceneHandler.SceneType.IngredientsScene );
						
						if( lIngredientsView != null && lIngredientsView.gameObject.activeSelf )
						{	
							lIngredientsView.ShowSubBgAnimation( false );
							HighlightUIElement(	lIngredientsView.mCartIngredientPanel, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, false,
												( uint )SceneHandler.SceneType.IngredientsScene, ( uint )IngredientsSceneTags.eSCIngredientsSceneTop,
												( uint )IngredientsSceneTags.eSCIngredientsSceneListViewBg, ( uint )IngredientsSceneTags.eSCIngredientsSceneCartIngredientPanel );
						}	
						break;
					}

					case 131:
					{
						//restore the active state of Game Scene
						RestoreActiveState( true );

						// After restoring the active state, finds stores of the spice subtype and
						// highlights the first one.
						List<SCGameObject> mGameObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType( SCGameEntityTypes.eSCGameEntityTypeStore, 
																														( uint )SCStoreSubTypes.eSCStoreTypeSpice, false );
						if ( mGameObjectList.Count > 0 )
						{
							SCGameObject scGameObject = mGameObjectList[ 0 ];
							HighlightObject( scGameObject.GetObjectID(), false );
						}
						
						break;
					}
					
					case 134:
					{
						//restore the active state of Game Scene
						RestoreActiveState( true );
						
						// Step 134 restores the active state, then refreshes the star-up goals.
						SCUserDetailsManager.Instance.UpdatedStarUpGoals();
						
						break;
					}
					
					case 142:
					{
						// Step 142 shows the bottom-right buttons used by tutorials.
						SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowBottomRightButtonsForTutorials( true );
						break;
					}

					case 143:
					{
						// Shows the bottom-right buttons, then highlights the first chef call
						// booth entity if one exists.
						SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowBottomRightButtonsForTutorials( true );
						
						//Restaurant Car
						List<SCGameObject> mGameObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId( ( uint )SCGameEntityId.eSCGameEntityIdChefCallBooth );
						if ( mGameObjectList.Count > 0 )
						{
							SCGameObject scGameObject = mGameObjectList[ 0 ];
							HighlightObject( scGameObject.GetObjectID(), false );
						}
						break;
					}
					
					case 144:
					{
						// When the order-now scene exists, the find control and the free-service
						// text both get animation highlights.
						OrderNowScene lOrderNowScene = SceneHandler.Instance().GetDialogScene<OrderNowScene>( SceneHandler.SceneType.OrderNowScene );
						if ( lOrderNowScene != null )
						{
							HighlightUIElement(	lOrderNowScene.mFindControl.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, false,
												( uint ) SceneHandler.SceneType.OrderNowScene, ( uint ) OrderNowSceneTags.eSCOrderNowSceneFreeService, 0, 0 );

							HighlightUIElement(	lOrderNowScene.mFreeServiceText.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, false,
												( uint ) SceneHandler.SceneType.OrderNowScene, ( uint ) OrderNowSceneTags.eSCOrderNowSceneFreeServiceText, 0, 0 );
						}
						break;
					}

					case 145:
					{
						// Shows the bottom-right buttons and passes 0 to SetFollowObjectWithID.
						SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowBottomRightButtonsForTutorials( true );

						SCUserInterfaceManager.Instance().GetGameScene().SetFollowObjectWithID( 0 );
						break;
					}

					case 146:
					{
						// Restores the active state and shows the buttons first. It then
						// highlights the first actor of the caterer subtype.
						RestoreActiveState( true );

						SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowBottomRightButtonsForTutorials( true );
						
						//Caterer
						List<SCGameObject> mGameObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType( SCGameEntityTypes.eSCGameEntityTypeActor, ( uint )SCActorSubTypes.eSCActorTypeCaterer, false );
						if ( mGameObjectList.Count > 0 )
						{
							SCGameObject scGameObject = mGameObjectList[ 0 ];
							HighlightObject( scGameObject.GetObjectID(), false );
						}
						break;
					}
					
					case 151:
					{
						// Step 151 only passes 0 to FocusCameraOnObject.
						FocusCameraOnObject( 0 );
						break;
					}
					
					case 152:
					{
						// Schedules SpawnNewCaterer on the catering order manager after 0.3
						// seconds instead of calling it directly.
						CTimeManager.Instance().PerformSelectorOnObjectAfterDelay( new CSelector( SCCateringOrderManager.Instance.SpawnNewCaterer ), SCCateringOrderManager.Instance, 0.3f );
						break;
					}

					case 155:
					{
						// Clears the camera focus and follow target before highlighting the first
						// catering truck entity.
						FocusCameraOnObject( 0 );
						
						SCUserInterfaceManager.Instance().GetGameScene().SetFollowObjectWithID( 0 );
				
						List<SCGameObject> mGameObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId( ( uint )SCGameEntityId.eSCGameEntityIdCateringTruck );
						if ( mGameObjectList.Count > 0 )
						{
							SCGameObject scGameObject = mGameObjectList[ 0 ];
							uint mTablePackObject = scGameObject.GetObjectID();
							HighlightObject( mTablePackObject, false );
						}
						break;
					}				
				
					case 161:
					{
						// Step 161 performs no action.
						break;
					}
				
					case 31:
					{
						//Star up goal screen open
						StarUpGoalDialog lStarUpGoalView = SceneHandler.Instance().GetDialogScene<StarUpGoalDialog>( SceneHandler.SceneType.StarUpGoalDialog );
						if ( lStarUpGoalView != null && lStarUpGoalView.gameObject.activeSelf )
						{
							SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowTopMenuInitialStarAnimation(); 
							lStarUpGoalView.CloseGoalDialogForTutorial();
						}
						break;
					}

					// Four steps share this block. Each closes an active star-up goal dialog,
					// without the star animation that step 31 adds.
					case 181:
					case 1005:
					case 191:
					case 301:
					{
						//Star up goal screen open
						StarUpGoalDialog lStarUpGoalView = SceneHandler.Instance().GetDialogScene<StarUpGoalDialog>( SceneHandler.SceneType.StarUpGoalDialog );
						if ( lStarUpGoalView != null && lStarUpGoalView.gameObject.activeSelf )
						{
							lStarUpGoalView.CloseGoalDialogForTutorial();
						}
						break;
					}

                    case 183:
                    {
                        //Remove tutorial arrow button for pointer to mailbox button on bottom hud
                        if ( SceneHandler.Instance().mUserInterfaceScene != null )
                        {
                            // If the interface scene exists, the arrow highlight is applied to the
                            // newsletter button.
                            HighlightUIElement(	SceneHandler.Instance().mUserInterfaceScene.mNewsLetterButton.gameObject, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, false,
												0, ( uint )UserInterfaceIDs.NEWS_LETTER_BUTTON, 0, 0 );
						}
                        break;
                    }
	
					case 184:
					{
						//Mail Box open
						MailBoxDialog lMailBoxScene = SceneHandler.Instance().GetDialogScene<MailBoxDialog>( 30022 );
						if( lMailBoxScene != null && lMailBoxScene.gameObject.activeSelf )
						{
							lMailBoxScene.UpdateMailBoxForTutorialEnd( inTutorialNum );
						}
						break;
					}

                    case 185:
                        {
							// Applies only when the schema is not type 2. It refreshes the star-up
							// goals, then posts an achievement with the values 1 and true.
							if ( !SCUtilities.IsTutorialSchemaType2() )
							{
	                        	SCUserDetailsManager.Instance.UpdatedStarUpGoals();
								//Game Center Acheivement
								SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier( SCGameCenterHeader.kGCChefInitiate, 1, true );
							}
						}
							
						break;
                    case 213:
						{
							// Step 213 shows the bottom panel of the staff scene.
							SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStaffsSceneBottomPanel();
							break;
						}
					
					case 232:
					{
						//Sous Chef tutorial to teach the player to tap taxi
						List<SCGameObject> mGameObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId( ( uint )SCGameEntityId.eSCGameEntityIdVideoAd );
						if ( mGameObjectList.Count > 0 )
						{
							SCGameObject scGameObject = mGameObjectList[ 0 ];
							uint mTaxiObject = scGameObject.GetObjectID();
							HighlightObject( mTaxiObject, false );
							SCTutorialManager.Instance().AddToCompletedTutorialsList( 233 );
						}
						break;
					}
					
					case 233:
					{
						//Sous Chef tutorial to teach the player to tap taxi after he skip the tutorial
						List<SCGameObject> mGameObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId( ( uint )SCGameEntityId.eSCGameEntityIdVideoAd );
						if ( mGameObjectList.Count > 0 )
						{
							SCGameObject scGameObject = mGameObjectList[ 0 ];
							uint mTaxiObject = scGameObject.GetObjectID();
							HighlightObject( mTaxiObject, false );
						}
						break;
					}
					
					case 242:
					{
						//Application Center tutorial
						List<SCGameObject> mGameObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId( ( uint )SCGameEntityId.eSCGameEntityIdOfferWall );
						if ( mGameObjectList.Count > 0 )
						{
							SCGameObject scGameObject = mGameObjectList[ 0 ];
							uint mApplicationCenterObject = scGameObject.GetObjectID();
							HighlightObject( mApplicationCenterObject, false );
						}
						break;
					}
						
					case 251:
					{
						// Brings the social button forward and, if the interface scene exists,
						// places an arrow on it. The active state is restored after both.
						SCUserInterfaceManager.Instance().GetUserInterfaceScene().BringSocialButtonToFront( false );
						
						if ( SceneHandler.Instance().mUserInterfaceScene != null )
						{
							HighlightUIElement(	SceneHandler.Instance().mUserInterfaceScene.mSocialButton.gameObject, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, false,
												0, ( uint )UserInterfaceIDs.SOCIAL_BUTTON, 0, 0 );
						}

						RestoreActiveState( true );
						break;
					}

					case 253:
					{	//The close buttons to be highlighted while finding a friend
						// Step 253 shows the chef circle scene's close control.
						SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowChefCircleSceneClose(true);
						break;
					}					

					case 254:
					{	//The search button to be highlighted after typing the Friend Code in Account Dialog
						// Two animation highlights in the same scene and element (15029, 60404),
						// differing only in the last literal tag.
						HighlightUIElement(	15029, 60404, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, false, 1, 10043 );

						HighlightUIElement(	15029, 60404, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, false, 1, 11041 );
						
						break;
					}	

					case 257:
					{	//The gift button to be highlighted after the Guest Avatar is presented
						// Looks up the soup station by entity id through the object manager
						// instead of using mSoupStationID, then highlights the first match.
						List<SCGameObject> mGameObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId( ( uint )SCGameEntityId.eSCGameEntityIdSoupStation );
						if ( mGameObjectList.Count > 0 )
						{
							SCGameObject scGameObject = mGameObjectList[ 0 ];
							uint mGiftButtonObject = scGameObject.GetObjectID();
							HighlightObject( mGiftButtonObject, false );
						}
						break;
					}		
					
					case 258:
					{
						//restore the active state of Game Scene
						RestoreActiveState( true );
						
						if ( SceneHandler.Instance().mNeighbourMenuHud != null )
						{
							//Guiding animation around Home Control cancelled before tapping on it.
							HighlightUIElement(	SceneHandler.Instance().mNeighbourMenuHud.mMenuHudHomeControl.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight,
												true, 1003, ( uint )NeighbourMenuHudTags.eSCNeighbourMenuHudHomeControl, 0, 0 );
						}
						break;
					}	

					case 261:
					{
						//The player should tap on close button to go back to neighbour kitchen
						RecipeCookScene lRecipeCookView = SceneHandler.Instance().GetDialogScene<RecipeCookScene>( SceneHandler.SceneType.RecipeCookScene );
						if ( lRecipeCookView != null && lRecipeCookView.gameObject.activeSelf )
						{
								lRecipeCookView.ShowCloseButton( true );
						}
						break;
					}
					
					case 262:
					{
						RecipeCookScene lRecipeCookView = SceneHandler.Instance().GetDialogScene<RecipeCookScene>( SceneHandler.SceneType.RecipeCookScene );
						if ( lRecipeCookView != null && lRecipeCookView.gameObject.activeSelf )
						{
								lRecipeCookView.ShowCloseButton( true );
						}
						break;
					}
					
					case 272:
					{
						FocusCameraOnObject( 0 );
						//Reset camera position to the Pool Party building
						SCUserInterfaceManager.Instance().GetGameScene().SetFollowObjectWithID( 0 );
						break;
					}	
					case 273:
					{
						// The pool party recipe dialog is fetched by the literal id 15075. If it
						// is active, the slide animation starts before the close control is
						// enabled.
						PoolPartyRecipePickDialog lPoolPartyRecipePickDialog = SceneHandler.Instance().GetDialogScene<PoolPartyRecipePickDialog>( 15075 );
						if ( lPoolPartyRecipePickDialog != null && lPoolPartyRecipePickDialog.gameObject.activeSelf )
						{
							//The player tapped on cart buttons once
							lPoolPartyRecipePickDialog.ShowRecipeListSlideAnimation();
							
							//enable close control
							lPoolPartyRecipePickDialog.EnableCloseControl( true );
						}
						break;
					}
					
					case 274:
					{
						// Enables the close control, then animates the start button in the
						// dialog's bottom panel.
						PoolPartyRecipePickDialog lPoolPartyRecipePickDialog = SceneHandler.Instance().GetDialogScene<PoolPartyRecipePickDialog>( 15075 );
						if ( lPoolPartyRecipePickDialog != null && lPoolPartyRecipePickDialog.gameObject.activeSelf )
						{
							//The player has selected recipes
							//Enable close button
							lPoolPartyRecipePickDialog.EnableCloseControl( true );
							
							HighlightUIElement(	lPoolPartyRecipePickDialog.m_BottomPanel.m_StartButton.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, false,
												15075, ( uint )PoolPartyRecipePickDialogTags.eSCPoolPartyRecipeBottomPanel, ( uint )PoolPartyRecipePickDialogTags.eSCPoolPartyRecipePickBottomStartButton, 0 );
						}
						break;
					}

					case 276:
					{
						// Highlights the first pool party status board. The camera focus and
						// follow target are cleared only when a board is found, but the active
						// state is restored in every case.
						List<SCGameObject> mGameObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId( ( uint )SCGameEntityId.eSCGameEntityIdPoolPartyStatusBoard );
						if ( mGameObjectList.Count > 0 )
						{
							SCGameObject scGameObject = mGameObjectList[ 0 ];
							uint mObjectID = scGameObject.GetObjectID();
							HighlightObject( mObjectID, false );
							
							//Reset camera position to the Pool Party building
							FocusCameraOnObject( 0 );
							SCUserInterfaceManager.Instance().GetGameScene().SetFollowObjectWithID( 0 );
						}
						
						//restore the active state of Game Scene
						RestoreActiveState( true );
						break;
					}
					
					case 277:
					{
						//Show the Pool Party Tutorial Dialog
						SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowPoolPartyInfoDialog();
						break;
					}
					
					case 278:
					{
						// If the pool party dialog is active, add-supplies is shown with argument
						// 0 and the close control is enabled.
						PoolPartyRecipePickDialog lPoolPartyRecipePickDialog = SceneHandler.Instance().GetDialogScene<PoolPartyRecipePickDialog>( 15075 );
						if ( lPoolPartyRecipePickDialog != null && lPoolPartyRecipePickDialog.gameObject.activeSelf )
						{
							lPoolPartyRecipePickDialog.ShowAddSupplies( 0 );
							
							//enable close control
							lPoolPartyRecipePickDialog.EnableCloseControl( true );
						}
						break;
					}
					
					case 314:
					{	//Sequence - done
						// The goal scene is fetched by its ASSET_BUNDLE_ID. When active, it checks
						// for the next tutorial after a delay it schedules itself.
						ChefChallengeGoalScene lChefChallengeGoalScene = SceneHandler.Instance().GetDialogScene<ChefChallengeGoalScene>( ChefChallengeGoalScene.ASSET_BUNDLE_ID );
						if ( lChefChallengeGoalScene != null && lChefChallengeGoalScene.gameObject.activeSelf )
						{
							lChefChallengeGoalScene.CheckForNextTutorialAfterDelay();
						}
						break;
					}
					
					case 317:
					{	//Chef Challenge tutorial show
						// If the chef challenge scene is active, its key highlight is disabled.
						ChefsChallengeScene lChefChallengeScene = SceneHandler.Instance().GetDialogScene<ChefsChallengeScene>( ChefsChallengeScene.ASSET_BUNDLE_ID );
						if ( lChefChallengeScene != null && lChefChallengeScene.gameObject.activeSelf )
						{
							lChefChallengeScene.DisableKeyHighlight();
						}
						break;
					}
					
					case 323:
					{
						//restore the active state of Game Scene
						RestoreActiveState( true );

						// After restoring the active state, highlights the first community truck
						// entity.
						List<SCGameObject> mGameObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId( ( uint )SCGameEntityId.eSCGameEntityIdCommunityTruck );
						if ( mGameObjectList.Count > 0 )
						{
							SCGameObject scGameObject = mGameObjectList[ 0 ];
							uint mObjectID = scGameObject.GetObjectID();
							HighlightObject( mObjectID, false );
						}
						break;
					}
					
					// Three steps share one action: enabling the community event counter control.
					case 324:
					case 326:
					case 327:
					{
						//Showing Community Events
						SCUserInterfaceManager.Instance().GetUserInterfaceScene().EnableCommunityEventCounterControl( true );
						break;
					}
					
					case 325:
					{
						//Contribution Complete
						//Showing Community Events
						SCUserInterfaceManager.Instance().GetUserInterfaceScene().EnableCommunityEventCounterControl( true );
						
						//Check if Event reached to a stage that requires a free contribution for the tutorial
						CTimeManager.Instance().PerformSelectorOnObjectAfterDelay( new CSelector( SCUserInterfaceManager.Instance().GetUserInterfaceScene().CheckCommunityEventEligibleForFreeContribution ), SCUserInterfaceManager.Instance().GetUserInterfaceScene(), 0.3f );
						break;
					}

					case 1002:
					{
						break;
					}

					case 368:
					{
                        // If the interface scene exists, an arrow goes on the settings button,
                        // tagged with the top menu settings id from scene 0.
                        if ( SceneHandler.Instance().mUserInterfaceScene != null )
                        {
                            HighlightUIElement(	SceneHandler.Instance().mUserInterfaceScene.mSettingButton.gameObject, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, false,
												0, ( uint )TopMenuPanelIDS.TM_SETTINGSBUTTON, 0, 0 );
						}
						break;
					}

					case 370:
					{
                        // Uses the non-generic lookup with an explicit cast. If the returned scene
                        // were of another type, the cast would throw InvalidCastException rather
                        // than return null. The arrow reuses the settings-button tag.
                        SettingsScene lSettingScene = (SettingsScene)SceneHandler.Instance().GetDialogScene( SceneHandler.SceneType.SettingsScene );
                        if ( lSettingScene != null )
                        {
                            HighlightUIElement(	lSettingScene.mAppleMusicButton.gameObject, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, false,
												0, ( uint )TopMenuPanelIDS.TM_SETTINGSBUTTON, 0, 0 );

						}
						break;
					}
                    

                // Reached only for numbers that have no label in the outer switch. A number given
                // a label here must not also appear above, or the outer case runs instead.
                default:
				{
					// The uint is cast to int before matching. A value above int.MaxValue wraps to
					// a negative number, for example 4294967295 becomes -1, and matches no label.
					switch ( ( int ) inTutorialNum )
					{
						case 10:
						{
							// Step 10 ends the first level: the completion pair, then the
							// completion event.
							SCEventManager.Instance.SendEvent( SCEventNames.T1_FIRST_LEVEL_TUTORIAL_COMPLETED, string.Empty );
							SCEventManager.Instance.SendTutorialEvent( SCEventNames.T1_FIRST_LEVEL_TUTORIAL_COMPLETED_APSALAR, string.Empty );
							SCEventManager.Instance.SendTutorialCompleteEvent( SCEventNames.T1_FIRST_LEVEL_TUTORIAL_COMPLETED_APSALAR );
							break;
						}

						case 11:
						{
							//Tutorial Started
							SCEventManager.Instance.SendEvent( SCEventNames.T2_TUTORIAL_STARTED, string.Empty );
							SCEventManager.Instance.SendTutorialEvent( SCEventNames.T2_TUTORIAL_STARTED_APSALAR, string.Empty );		
							
							SCEventManager.Instance.SendEvent( SCEventNames.T2_PLACED_NEW_ORDERS_ON_ORDERWHEEL, string.Empty );
							SCEventManager.Instance.SendTutorialEvent( SCEventNames.T2_PLACED_NEW_ORDERS_ON_ORDERWHEEL_APSALAR, string.Empty );
							SCEventManager.Instance.SendTutorialStartEvent( SCEventNames.T2_TUTORIAL_STARTED_APSALAR );
							break;
						}
													
						case 14:
						{
							// Step 14 only sends the notified-to-tap-soup-station event pair.
							SCEventManager.Instance.SendEvent( SCEventNames.T2_NOTIFIED_TO_TAP_SOUP_STATION, string.Empty );
							SCEventManager.Instance.SendTutorialEvent( SCEventNames.T2_NOTIFIED_TO_TAP_SOUP_STATION_APSALAR, string.Empty );
							break;
						}
						
						case 30:
						{
							// Step 30 ends the second level with the same three calls as step 10.
							SCEventManager.Instance.SendEvent( SCEventNames.T2_SECOND_LEVEL_TUTORIAL_COMPLETED, string.Empty );
							SCEventManager.Instance.SendTutorialEvent( SCEventNames.T2_SECOND_LEVEL_TUTORIAL_COMPLETED_APSALAR, string.Empty );
							SCEventManager.Instance.SendTutorialCompleteEvent( SCEventNames.T2_SECOND_LEVEL_TUTORIAL_COMPLETED_APSALAR );
							break;
						}

                        case 34:
                        {
                            //Table Set is now Active
                            SCEventManager.Instance.SendEvent( SCEventNames.T3_TABLE_SUCCESSFULLY_PALCED, string.Empty );
                            SCEventManager.Instance.SendTutorialEvent( SCEventNames.T3_TABLE_SUCCESSFULLY_PALCED_APSALAR, string.Empty );
                            break;
                        }

						case 39:
						{
							// Step 39 performs no action.
							break;
						}
						
						case 40:
						{
							SCEventManager.Instance.SendEvent( SCEventNames.T4_TUTORIAL_STARTED, string.Empty );
							SCEventManager.Instance.SendTutorialEvent( SCEventNames.T4_TUTORIAL_STARTED_APSALAR, string.Empty );
							SCEventManager.Instance.SendEvent( SCEventNames.T4_WAITER_PLACED_WHATSNEW_ORDER, string.Empty );
							SCEventManager.Instance.SendTutorialEvent( SCEventNames.T4_WAITER_PLACED_WHATSNEW_ORDER_APSALAR, string.Empty );
							SCEventManager.Instance.SendTutorialStartEvent( SCEventNames.T4_TUTORIAL_STARTED_APSALAR );
							break;
						}
						
						case 51:
						{
							SCEventManager.Instance.SendEvent( SCEventNames.T4_SWIPED_ON_SOIL_PLOTS_TO_SEED, string.Empty );
							SCEventManager.Instance.SendTutorialEvent( SCEventNames.T4_SWIPED_ON_SOIL_PLOTS_TO_SEED_APSALAR, string.Empty );
							break;
						}

						case 52:
                        {
                            // Step 52 sends two event pairs: seeding complete and instant-complete
                            // dialog shown.
                            SCEventManager.Instance.SendEvent( SCEventNames.T4_GARDNER_COMPLETED_SEEDING, string.Empty );
                            SCEventManager.Instance.SendTutorialEvent( SCEventNames.T4_GARDNER_COMPLETED_SEEDING_APSALAR, string.Empty );
                            SCEventManager.Instance.SendEvent( SCEventNames.T4_INSTANT_COMPLETE_DIALOG_IS_PRESENTED, string.Empty );
                            SCEventManager.Instance.SendTutorialEvent( SCEventNames.T4_INSTANT_COMPLETE_DIALOG_IS_PRESENTED_APSALAR, string.Empty );
                            break;
                        }

						case 83:
						{
							//Bot Restaurent Icon shows highlight
							SCEventManager.Instance.SendEvent( SCEventNames.T5_BOT_RESTAURENT_HIGHLIGHT_ANIM_SHOWN, string.Empty );
							SCEventManager.Instance.SendTutorialEvent( SCEventNames.T5_BOT_RESTAURENT_HIGHLIGHT_ANIM_SHOWN_APSALAR, string.Empty );
							break;
						}
						
						case 87:
						{
							SCEventManager.Instance.SendEvent( SCEventNames.T5_TAPPED_HOME_BUTTON_IN_BOT_RESTAURENT, string.Empty );
							SCEventManager.Instance.SendTutorialEvent( SCEventNames.T5_TAPPED_HOME_BUTTON_IN_BOT_RESTAURENT_APSALAR, string.Empty );
							break;
						}
						
						case 100:
						{	//End of Social Tutorial
							// Step 100 ends the social tutorial with the same completion sequence
							// as step 9202.
							SCEventManager.Instance.SendEvent( SCEventNames.T5_FIFTH_LEVEL_TUTORIAL_COMPLETED, string.Empty );
							SCEventManager.Instance.SendTutorialEvent( SCEventNames.T5_FIFTH_LEVEL_TUTORIAL_COMPLETED_APSALAR, string.Empty );
							
							SCEventManager.Instance.SendTutorialCompleteEvent( SCEventNames.T5_FIFTH_LEVEL_TUTORIAL_COMPLETED_APSALAR );
							break;
						}
					
						case 1001:
						{
							//User taps on Ok button
							SCEventManager.Instance.SendEvent( SCEventNames.T1_CUTSCENE_GETTINGSTARTED_OK_PRESSED, string.Empty );
							SCEventManager.Instance.SendTutorialEvent( SCEventNames.T1_CUTSCENE_GETTINGSTARTED_OK_PRESSED_APSALAR, string.Empty );
							break;
						}
						
						case 1002:
						{
							//AccountDetails screen closes
							SCEventManager.Instance.SendEvent( SCEventNames.T1_CUTSCENE_RESTAURENT_NAME_ENTERED, string.Empty );
							SCEventManager.Instance.SendTutorialEvent( SCEventNames.T1_CUTSCENE_RESTAURENT_NAME_ENTERED_APSALAR, string.Empty );

							break;
						}

						case 9703:
						{
							// Expects the VIP scene with id 50001 and the interface scene to exist
							// when this step completes, because neither lookup is null-checked
							// before use. The arrow goes on the VIP time tab, and then the
							// interface scene checks whether to show the VIP panel.
							VIPSystemScene lVIPSystemScene = SceneHandler.Instance().GetDialogScene<VIPSystemScene>( 50001 );
							HighlightUIElement(	lVIPSystemScene.mTabVIPTime.gameObject, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, false,
												50001, 0, 0, 0 );
							
							UserInterfaceScene lUserInterfaceScene = SceneHandler.Instance().mUserInterfaceScene;
							lUserInterfaceScene.CheckAndShowVIPPanel();
							break;
						}
					}
					// Ends the default section. Numbers that matched no inner label reach this
					// point having done nothing.
					break;
				}
            }
        }
    }
}

/*
 * Tutorial hooks that kitchen gameplay, character messages and the recipe, ingredient and store
 * scenes call on taps, messages and updates. Each hook reads the shared SCTutorialManager
 * singleton: its active flag, current step number and set of completed steps. From these it either
 * advances the current step with TutorialStepCompleted, starts a step with ShowTutorialStep,
 * adjusts a scene, or hands a bool back to the caller. When the tutorial is inactive, several
 * hooks instead test completed steps and the player's level to decide whether to start a step.
 * Since TutorialStepCompleted changes the current number, some hooks keep the number they read
 * first in a local and test that copy afterwards.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace StarChef
{
	public partial class SCStarChefTutorials
	{
		// Button Listeners
		public bool OrderTicketTappedCallback()
		{
			// Ends true only while the tutorial is active on steps 42, 43, 70, 281 to 285 or 9211.
			// Step 5 completes the step and still returns false, and every other case returns
			// false, including an inactive tutorial.
			bool ret = false;
			if( SCTutorialManager.Instance().GetIsTutorialActive() )
			{
				switch( SCTutorialManager.Instance().GetCurrentTutorialNumber() )
				{
				case 5:
				{
					SCTutorialManager.Instance().TutorialStepCompleted();
				}
				break;
				case 42:
				case 43:
				case 70:
				case 281:
				case 282:
				case 283:
				case 284:
				case 285:
				case 9211:
				{
					// Stop ticket from appearing
					ret = true;
				}
				break;
				default:
					break;
				}
			}

			return ret;
		}

		/// <summary>
		/// Never changes ret, so it always returns false; all its work is side effects that depend
		/// on the step. The branches are else-if, so completing step 6 here cannot also reach the
		/// step-70 branch in the same call.
		/// </summary>
		public bool ServeButtonTappedCallback()
		{
			bool ret = false;
			if( SCTutorialManager.Instance().GetIsTutorialActive() )
			{
				if( SCTutorialManager.Instance().GetCurrentTutorialNumber() == 6 )
				{
					// Repostion the waiter to the serve position (so the faster arrival
					// is visible when a message is sent to the waiter).
					SCGameObjectManager.Instance.RepositionGameObject( SCGameObjectManager.Instance.GetGameObjectFromId( mWaiterID ), SCDefaults.SC_WAITER_DEFAULT_TUT_SERVE_POS );

					// Runs after the waiter is moved and before the tutorial is hidden, so the
					// follow set below starts from the serve position.
					RestoreActiveState( false );

					SCTutorialManager.Instance().HideTutorial();

					// Make the camera follow the waiter.
					SCUserInterfaceManager.Instance().GetGameScene().SetFollowObjectWithID( mWaiterID );

					// Completion comes last, after the camera is told to follow mWaiterID;
					// WaiterOnMessageCallback later passes 0 to the same setter at steps 7 or 8.
					SCTutorialManager.Instance().TutorialStepCompleted();
				}
				else if (SCTutorialManager.Instance().GetCurrentTutorialNumber() == 70)
                {
					SCTutorialManager.Instance().TutorialStepCompleted();
				}
				else if (SCTutorialManager.Instance().GetCurrentTutorialNumber() == 287 )
				{
					// Step 287 only moves the waiter here. The step is completed in
					// CustomerOnMessageCallback when the customer sends the exit-restaurant
					// message.
					SCGameObjectManager.Instance.RepositionGameObject( SCGameObjectManager.Instance.GetGameObjectFromId( mWaiterID ), SCDefaults.SC_WAITER_DEFAULT_TUT_SERVE_POS );
				}
			}

			return ret;
		}

		// Called from an SCMessage on the waiter gmae object.
		public bool WaiterOnMessageCallback( SCMessage inMsg )
		{
			// Returns true only for an attend-table message during steps 1, 2, 1000 or 1001, or
			// during steps 1101 to 1103 when schema type 2 holds. Any other message or step
			// returns false.
			bool ret = false;
			if( SCTutorialManager.Instance().GetIsTutorialActive() )
			{
				if( inMsg.GetId() == SCMessagesID.eSCMessageAttendTable )
				{
					if( SCTutorialManager.Instance().GetCurrentTutorialNumber() == 1 ||
					    SCTutorialManager.Instance().GetCurrentTutorialNumber() == 2 ||
					    SCTutorialManager.Instance().GetCurrentTutorialNumber() == 1000 ||
					    SCTutorialManager.Instance().GetCurrentTutorialNumber() == 1001 ||
						( SCUtilities.IsTutorialSchemaType2() &&
						( SCTutorialManager.Instance().GetCurrentTutorialNumber() == 1101 ||
				          SCTutorialManager.Instance().GetCurrentTutorialNumber() == 1102 ||
				          SCTutorialManager.Instance().GetCurrentTutorialNumber() == 1103 ) ) )
					{
						ret = true;
					}
				}
				else if( inMsg.GetId() == SCMessagesID.eSCMessageOrderServed )
				{
					uint tutorial_number = SCTutorialManager.Instance().GetCurrentTutorialNumber();
					if(tutorial_number == 7 || tutorial_number == 8)
					{
						// Passes 0 in place of the waiter id that ServeButtonTappedCallback set at
						// step 6.
						SCUserInterfaceManager.Instance().GetGameScene().SetFollowObjectWithID( 0 );
					}
				}
			}

			return ret;
		}

		// Called from an SCMessage on the customer game object.
		public bool CustomerOnMessageCallback( SCMessage inMsg )
		{
			// Always returns false. tut_num is read before the active check but is used only in
			// the active branch; the inactive branch reads the number again.
			bool ret = false;
			uint tut_num = SCTutorialManager.Instance().GetCurrentTutorialNumber();
			if( SCTutorialManager.Instance().GetIsTutorialActive() )
			{
				if( inMsg.GetId() == SCMessagesID.eSCMessageExitRestaurant )
				{
					// Steps 6, 287 and 285 all complete on the customer's exit, in separate
					// else-if branches, so at most one completion runs per message.
					if( tut_num == 6 )
					{
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					else if (tut_num == 287)
                    {
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					else if (tut_num == 285)
                    {
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
				}
				else if( inMsg.GetId() == SCMessagesID.eSCMessageOrderServed )
				{
					if( SCTutorialManager.Instance().GetCurrentTutorialNumber() == 6 )
					{
						SCUserInterfaceManager.Instance().GetGameScene().SetFollowObjectWithID( 0 );
					}
				}
			}
			else
			{
				// Runs only while the tutorial is inactive, yet the current step number still
				// decides whether the table is highlighted.
				if( inMsg.GetId() == SCMessagesID.eSCMessageExitRestaurant )
				{
					if( SCTutorialManager.Instance().GetCurrentTutorialNumber() == 26 )
					{
						HighlightObject( mTableID, true );
					}
				}
				else if( inMsg.GetId() == SCMessagesID.eSCMessageDoneEating )
				{
					uint playerLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
					// Step 75 can start only after step 70 is done and before 75 is. Each object
					// in the sender, table and order chain is null-checked, and a null result from
					// GetGameObjectFromId passes the cast unchanged.
					if( !SCTutorialManager.Instance().IsTutorialStepCompleted( 75 ) &&
					    SCTutorialManager.Instance().IsTutorialStepCompleted( 70 ) )
					{
						SCCharacterObject character = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId( inMsg.GetSenderId() );
						if( character != null )
						{
							SCGameObject table = SCGameObjectManager.Instance.GetGameObjectFromId( character.GetTableID() );
							if( table != null )
							{
								SCOrder tableOrder = (SCOrder)table.GetTableOrder();
								if( tableOrder != null )
								{
									List<SCDeliverableItem> orderDetails = tableOrder.GetOrderDetails();
									// Stops at the first item with recipe 7001, so
									// ShowTutorialStep(75) runs at most once per message.
									for( int i = 0; i < orderDetails.Count; i ++ )
									{
										SCDeliverableItem itemDetails = orderDetails[ i ];
										if( itemDetails.mRecipeID == 7001 )
										{
											SCTutorialManager.Instance().ShowTutorialStep( 75 );
											break;
										}
									}
								}
							}
						}
					}
					
					// This test is independent of the step-75 test above, so one done-eating
					// message can request both steps. The level bounds are inclusive: only levels
					// 6 and 7 qualify.
					if( !SCTutorialManager.Instance().IsTutorialStepCompleted( 1002 ) &&
						( playerLevel >= 6 && playerLevel <= 7 ) )
					{
						SCTutorialManager.Instance().ShowTutorialStep( 1002 );
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// The three ifs are not chained with else. Each one reads the current number again, so if
		/// completing step 8 made 280 current, the next if completes 280 in the same call, and
		/// likewise 280 then 286.
		/// </summary>
		public void TableTappedToCollectPointsCallback( uint inTableID )
		{
			if( SCTutorialManager.Instance().GetIsTutorialActive() )
			{
				if( SCTutorialManager.Instance().GetCurrentTutorialNumber() == 8 )
				{
					SCTutorialManager.Instance().TutorialStepCompleted();
				}
				if( SCTutorialManager.Instance().GetCurrentTutorialNumber() == 280 )
				{
					SCTutorialManager.Instance().TutorialStepCompleted();
				}
				if( SCTutorialManager.Instance().GetCurrentTutorialNumber() == 286 )
				{
					SCTutorialManager.Instance().TutorialStepCompleted();
				}
			}
            else
            {
				// Outside the tutorial, step 60 is offered at level 3 when this table's XP would
				// reach the level 3 goal. For example, with current XP 90, table XP 15 and goal
				// 100, 105 >= 100, so step 60 is shown.
				if( !SCTutorialManager.Instance().IsTutorialStepCompleted( 60 ) &&
					SCUserDetailsManager.Instance.GetCurrentLevelNumber() == 3 )
				{
					SCGameObject table = SCGameObjectManager.Instance.GetGameObjectFromId( inTableID );
					if( ( SCUserDetailsManager.Instance.GetXpCount() + table.GetXPValue() ) >= SCGameLevelConfigManager.Instance().GetDetailsOfLevel( 3 ).GetGoalXP() )
					{
						SCTutorialManager.Instance().ShowTutorialStep( 60 );
					}
				}
			}
		}
		
		public bool CookingStationTappedCallback( uint inObjectID )
		{
			// Returns true only for step 47. Steps 15, 23, 44, 61 and 281 complete and return
			// false.
			bool	ret = false;
			uint 	tutorialNum = SCTutorialManager.Instance().GetCurrentTutorialNumber();

			if( SCTutorialManager.Instance().GetIsTutorialActive() )
			{
				switch( tutorialNum )
				{
				case 15:
				case 23:
				case 44:
				case 61:
				case 281:
				{
					SCTutorialManager.Instance().TutorialStepCompleted();
				}
				break;
				case 47:
				{
					ret = true;
				}
				break;
				default:
					break;
				}
			}

			return ret;
		}

		/// <summary>
		/// Defaults to true and becomes false only while the tutorial is active and the step
		/// appears in the list for fromScene. Scene 0 lists steps 19, 45 and 125; scene 1 lists 81,
		/// 83, 84 and 89 to 92; scene 2 lists 40, 116, 117, 162, 181, 191, 301 and 1005. Any other
		/// fromScene value keeps true.
		/// </summary>
		public bool ShouldShowSubAnimation( int fromScene = 0 )
		{
			bool ret = true;

			if ( SCTutorialManager.Instance().GetIsTutorialActive() )
			{
				uint tut_num = SCTutorialManager.Instance().GetCurrentTutorialNumber();

				switch ( fromScene )
				{
					case 0:
					{
						switch ( tut_num )
						{
							case 19:
							case 45:
							case 125:
							{
								ret = false;
							}
							break;
						}
					}
					break;
					case 1:
					{
						switch ( tut_num )
						{
							case 81:
							case 89:
							case 90:
							case 91:
							case 92:
							case 83:
							case 84:
							{
								ret = false;
							}
							break;
						}
					}
					break;
					case 2:
					{
						switch ( tut_num )
						{
							case 116:
							case 117:
							case 40:
							case 162:
							case 181:
							case 191:
							case 301:
							case 1005:
							{
								ret = false;
							}
							break;
						}
					}
					break;
				}
			}

			return ret;
		
		}

		public bool StarUpGoalShouldHideCloseButton()
		{
			// Both case groups set true, so the result is true for any of steps 31, 40, 116, 117,
			// 162, 181, 191, 301 and 1005 during an active tutorial, and false otherwise.
			bool ret = false;
			if ( SCTutorialManager.Instance().GetIsTutorialActive() )
			{
				switch ( SCTutorialManager.Instance().GetCurrentTutorialNumber() )
				{
					case 40:
					case 181:
					case 191:
					case 301:
					case 1005:
					{
						ret = true;
					}
					break;
					
					case 31:
					case 116:
					case 117:
					case 162:
					{
						ret = true;
					}
					break;
				}
			}
			
			
			return ret;
		}
		
		public bool CanShowStarUPGoalAnimation()
		{
			// True only during an active tutorial on steps 40, 181, 191, 201, 221, 301 or 1005.
			// This list differs from the close-button list above: it has 201 and 221, and lacks
			// 31, 116, 117 and 162.
			bool ret = false;
			if ( SCTutorialManager.Instance().GetIsTutorialActive() )
			{
				switch ( SCTutorialManager.Instance().GetCurrentTutorialNumber() )
				{
					case 40:
					case 181: case 191: case 201:
					case 221:
					case 301:
					case 1005:
					{
						ret = true;
					}
					break;
				}
			}
			
			return ret;
		}

		// Recipe Scene
		public bool RecipeSceneLoadPreviousStateCallback()
		{
			bool ret = true;
			// The number is read outside the active check because the step-61 test below applies
			// only while the tutorial is inactive.
			uint tutorial_number = SCTutorialManager.Instance().GetCurrentTutorialNumber();
			if ( SCTutorialManager.Instance().GetIsTutorialActive() )
			{
				switch( tutorial_number )
				{
				case 45:
				case 46:
					ret = false;
					break;
				default:
					break;
				}
			}

			// Step 61 blocks loading the previous state only when the tutorial is not active;
			// steps 45 and 46 block it only when the tutorial is active.
			if( 
				(tutorial_number == 61)
				&&
				(!					SCTutorialManager.Instance().GetIsTutorialActive()) )
			{
				ret = false;
			}

			return ret;
		}

		public void RecipeSceneShowCompleteCallback( System.Object inScene )
		{
			uint tutorial_number = SCTutorialManager.Instance().GetCurrentTutorialNumber();


		}

		public bool RecipeSceneUpdateCallback( System.Object inScene )
		{
			// Returns false only for steps 45 and 46 during an active tutorial; all other paths
			// return true.
			bool ret = true;
			// Cast the scene reference.
			RecipeCookScene recipeCookScene = (RecipeCookScene)inScene;
			// A direct cast throws if inScene is another type, but a null scene passes the cast
			// and skips all work here.
			if( recipeCookScene != null )
			{
				if( SCTutorialManager.Instance().GetIsTutorialActive() )
				{
					uint tutorial_number = SCTutorialManager.Instance().GetCurrentTutorialNumber();
					switch( tutorial_number )
					{
					case 17 :
					case 24 :
						{
							// Steps 17 and 24 pin the cover flow at offset 0 and stop it from
							// moving. Steps 45 and 46 pin it at offset 1 and also highlight
							// ingredients and hide the close control.
							recipeCookScene.SetCoverFlowOffsetForTutorial( 0 );
							recipeCookScene.SetCoverFlowStateForTutorial( false );
						}
						break;
					case 45 :
					case 46 :
						{
							recipeCookScene.SetCoverFlowOffsetForTutorial( 1 );
							recipeCookScene.SetCoverFlowStateForTutorial( false );
							ret = false;
							SCUserInterfaceManager.Instance().GetUserInterfaceScene().HighlightRecipeSceneIngredients( true );
							SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowRecipeSceneClose( false );
						}
						break;
					case 121:
					case 122:
					{
						// Steps 121 and 122 freeze the cover flow where it is and save the scene
						// state, without changing the offset.
						recipeCookScene.SetCoverFlowStateForTutorial( false );
						recipeCookScene.SaveCurrentState();
					}
					break;
					case 123:
					{
						SCTutorialManager.Instance().ShowTutorialStep( 123 );
					}
					break;
					case 1121:
					{
						// Step 1121 pins offset 0 only under schema type 2; under other schemas
						// the update does nothing for it.
						if( SCUtilities.IsTutorialSchemaType2() )
						{
							recipeCookScene.SetCoverFlowOffsetForTutorial( 0 );
							recipeCookScene.SetCoverFlowStateForTutorial( false );
						}
					}
					break;
					default:
						break;
					}
				}
				else if( !SCTutorialManager.Instance().GetIsTutorialActive() )
				{
					// Outside the tutorial, step 122 starts at levels 7 or 8, after 121 and before
					// 122, and only while nothing is cooking in the selected slot.
					int player_level = 0;
					player_level = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
					if( SCTutorialManager.Instance().IsTutorialStepCompleted( 121 ) &&
					   !SCTutorialManager.Instance().IsTutorialStepCompleted( 122 ) &&
					   ( player_level >= 7 && player_level <= 8 ) &&
					   ! recipeCookScene.IsCookingInSelectedSlot() )
					{
						SCTutorialManager.Instance().ShowTutorialStep( 122 );
						
						// If the step is now shown, run the update again so the scene is set up for it
						uint current_tutorial = SCTutorialManager.Instance().GetCurrentTutorialNumber();
						// If ShowTutorialStep has also made the tutorial active, the repeat call
						// goes through the active branch and reaches case 122, which freezes and
						// saves the scene.
						if( current_tutorial == 122 )
						{
							RecipeSceneUpdateCallback( inScene );
						}
					}
				}
			}
			
			return ret;
		}

		public bool RecipeSceneHandleButtonTappedCallback( uint inButtonTag )
		{
			// During an active tutorial the button tag picks a group, and inside it the step
			// number decides whether to complete the step or return true. Tags and steps not
			// listed return false.
			bool ret = false;
			if( SCTutorialManager.Instance().GetIsTutorialActive() )
			{
				uint tutorial_number = SCTutorialManager.Instance().GetCurrentTutorialNumber();

				switch( inButtonTag )
				{
				case 5140 :
					{
						switch( tutorial_number )
						{
						case 16:
						case 17:
						case 24:
						case 25:
						case 45:
						case 46:
						case 121:
						case 122:
						case 123:
						case 261:
						case 262:
							{
								ret = true;
							}
							break;
						case 1121:
						case 1122:
						{
							// Steps 1121 and 1122 return true for tag 5140 only under schema type
							// 2; the same rule applies to tags 5141 to 5144.
							if( SCUtilities.IsTutorialSchemaType2() )
							{
								ret = true;
							}
						}
						break;
						// Step 1700 completes on tag 5140 but returns true on tags 5151 and 5141
						// to 5144.
						case 1700 :
							{
								SCTutorialManager.Instance().TutorialStepCompleted();
							}
							break;
                        default:
							break;
						}
					}
					break;
				case 5151 :
					{
						switch( tutorial_number )
						{
						case 24 :
							{
								SCTutorialManager.Instance().TutorialStepCompleted();
							}
							break;
						case 1121 :
							{
								// Step 1121 completes on tag 5151 only under schema type 2.
								if( SCUtilities.IsTutorialSchemaType2() )
								{
									SCTutorialManager.Instance().TutorialStepCompleted();
								}
							}
							break;
						case 11:
						case 12:
						case 13:
						case 14:
						case 15:
						case 122:
						case 123:
						case 261:
						case 262:
						case 1700 :
						case 9212 :
							{
								ret = true;
							}
							break;
                        default:
							break;
						}
					}
					break;
				case 5141 :
				case 5142 :
				case 5143 :
				case 5144 :
					{
						switch( tutorial_number )
						{
						case 121:
						case 122:
						case 123:
						case 16:
						case 17:
						case 24:
						case 25:
						case 45:
						case 46:
						case 261:
						case 262:
						case 1700 :
						case 9212 :
							{
								ret = true;
							}
							break;
						case 1121:
						case 1122:
						{
							if( SCUtilities.IsTutorialSchemaType2() )
							{
								ret = true;
							}
						}
						break;
                        default:
							break;
						}
					}
					break;
				case 5401 :
					{
						switch( tutorial_number )
						{
						case 1122:
						{
							if( SCUtilities.IsTutorialSchemaType2() )
							{
								SCTutorialManager.Instance().TutorialStepCompleted();
							}
						}
						break;
						case 25 :
							{
								SCTutorialManager.Instance().TutorialStepCompleted();
							}
							break;
						case 261:
						case 262:
							{
								ret = true;
							}
							break;
                        default:
							break;
						}
					}
					break;
				case 5498 :
					{
						switch( tutorial_number )
						{
						case 1123:
						{
							if( SCUtilities.IsTutorialSchemaType2() )
							{
								SCTutorialManager.Instance().TutorialStepCompleted();
							}
						}
						break;
						case 26 :
						case 27 :
							{
								// Enable next tutorial step
								SCTutorialManager.Instance().TutorialStepCompleted();
							}
							break;
						case 282 :
							{
								// Calls completion twice, so one tap during step 282 advances two
								// steps.
								SCTutorialManager.Instance().TutorialStepCompleted();
								SCTutorialManager.Instance().TutorialStepCompleted();
							}
							break;
                        default:
							break;
						}
					}
					break;
				case 10492 :
				case 10521 :
					{
						switch( tutorial_number )
						{
						// Tags 10492 and 10521 complete step 261 but return true for step 262.
						case 261 :
							{
								SCTutorialManager.Instance().TutorialStepCompleted();
							}
							break;
						case 262 :
							{
								ret = true;
							}
							break;
                        default:
							break;
						}
					}
					break;
				case 1 :
				case 2 :
					{
						// Tags 1 and 2 complete step 122; for every other active step they return
						// true.
						if( tutorial_number == 122 )
						{
							SCTutorialManager.Instance().TutorialStepCompleted();
						}
						else
						{
							ret = true;
						}
					}
					break;
				case 4601 :
					{
						switch( tutorial_number )
						{
						case 121:
						case 122:
						case 123:
							{
								ret = true;
							}
							break;
                        default:
							break;
						}
					}
					break;
				case 3 :
					{
						// Tag 3 at step 121 completes it and goes straight to step 123. For every
						// other active step, tag 3 returns true.
						if( tutorial_number == 121 )
						{
							SCTutorialManager.Instance().TutorialStepCompleted();
							SCTutorialManager.Instance().ShowTutorialStep( 123 );
						}
						else
						{
							ret = true;
						}
					}
					break;
				default:
					break;
				}
			}
			else
			{
				// Outside the tutorial, only tag 3 acts: it starts step 123 once 121 is done and
				// 123 is not.
				if( ( inButtonTag == 3 ) &&
					SCTutorialManager.Instance().IsTutorialStepCompleted( 121 ) &&
				   ! SCTutorialManager.Instance().IsTutorialStepCompleted( 123 ) )
				{
					SCTutorialManager.Instance().ShowTutorialStep( 123 );
				}
			}

			return ret;
		}

		public bool RecipeSceneAddedToCartButtonTappedCallback( System.Object inObject )
		{
			// Always returns false; only step 16 reacts.
			bool ret = false;			
			if( SCTutorialManager.Instance().GetIsTutorialActive() )
			{
				uint tutorial_number = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				switch( tutorial_number )
				{
				case 16 :
				{
					SCAudioManager.SC_PLAY_SFX( "tap" );
                    RecipeCookScene recipe_scene = SceneHandler.Instance().GetDialogScene< RecipeCookScene >( SceneHandler.SceneType.ET_RECIPE );
					if( ( recipe_scene != null ) && recipe_scene.gameObject.activeSelf )
					{
						// Lets the cover flow move again, but only when the recipe dialog exists
						// and its game object is active.
						recipe_scene.SetCoverFlowStateForTutorial( true );
					}
					
					SCTutorialManager.Instance().TutorialStepCompleted();
				}
				break;
				}
			}
			
			return ret;
		}
		
		public void CookingCompletedCallback()
		{
			if( SCTutorialManager.Instance().GetIsTutorialActive() )
			{
				// The number is captured before any completion, so the later checks against 25 and
				// 26 test the step that was current on entry, not the one completion moved to.
				uint tutorial_number = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				switch( tutorial_number )
				{
					case 1122:
					{
						// Under schema type 2, step 1122 completes, shows step 283 and closes the
						// recipe dialog, in that order.
						if( SCUtilities.IsTutorialSchemaType2() )
						{
							SCTutorialManager.Instance().TutorialStepCompleted();

							if( SCUtilities.IsTutorialSchemaType2() )
							{
								SCTutorialManager.Instance().ShowTutorialStep( 283 );
							}

							RecipeCookScene recipe_scene = SceneHandler.Instance().GetDialogScene< RecipeCookScene >( SceneHandler.SceneType.ET_RECIPE );
							if( ( recipe_scene != null ) && recipe_scene.gameObject.activeSelf )
							{
								recipe_scene.CloseDialog();
							}
						}
					}
					break;
					case 25 :
					{
						// New recipe just created, tell tutorial done
						SCTutorialManager.Instance().TutorialStepCompleted();

						if( tutorial_number == 25 )
						{
							// Always true in this case, because tutorial_number is the captured
							// 25; step 27 is shown right after the completion.
							SCTutorialManager.Instance().ShowTutorialStep( 27 );
						}

						RecipeCookScene recipe_scene = SceneHandler.Instance().GetDialogScene< RecipeCookScene >( SceneHandler.SceneType.ET_RECIPE );
						if( ( recipe_scene != null ) && recipe_scene.gameObject.activeSelf )
						{
							recipe_scene.CloseDialog();
						}
					}
					break;
					case 1123:
					{
						// Step 1123 does not complete the step. It only closes the dialog with the
						// slower animation settings and shows step 283 under schema type 2.
						if( SCUtilities.IsTutorialSchemaType2() )
						{
							RecipeCookScene recipe_scene = SceneHandler.Instance().GetDialogScene< RecipeCookScene >( SceneHandler.SceneType.ET_RECIPE );
							if( ( recipe_scene != null ) && recipe_scene.gameObject.activeSelf )
							{
								recipe_scene.SetDialogShowStartScale( 0.001f );
								recipe_scene.SetShowAnimDuration( 1.5f );
								recipe_scene.SetHideAnimDuration( 1.0f );
								recipe_scene.CloseDialog();
							}

							if( tutorial_number == 26 )
							{
								SCTutorialManager.Instance().ShowTutorialStep( 27 );
							}
							else if( SCUtilities.IsTutorialSchemaType2() )
							{
								SCTutorialManager.Instance().ShowTutorialStep( 283 );
							}
						}
					}
					break;
					case 26:
					{
						RecipeCookScene recipe_scene = SceneHandler.Instance().GetDialogScene< RecipeCookScene >( SceneHandler.SceneType.ET_RECIPE );
						if( ( recipe_scene != null ) && recipe_scene.gameObject.activeSelf )
						{
							// Before closing, the dialog is given a start scale of 0.001, a 1.5
							// second show and a 1.0 second hide. Step 1123 uses the same values
							// above, and step 282 below.
							recipe_scene.SetDialogShowStartScale( 0.001f );
							recipe_scene.SetShowAnimDuration( 1.5f );
							recipe_scene.SetHideAnimDuration( 1.0f );
							recipe_scene.CloseDialog();
						}

						if( tutorial_number == 26 )
						{
							// tutorial_number is 26 in this case, so step 27 is shown and the
							// schema branch is not reached.
							SCTutorialManager.Instance().ShowTutorialStep( 27 );
						}
						else if( SCUtilities.IsTutorialSchemaType2() )
						{
							SCTutorialManager.Instance().ShowTutorialStep( 283 );
						}
					}
					break;
					case 282:
					{
						RecipeCookScene recipe_scene = SceneHandler.Instance().GetDialogScene< RecipeCookScene >( SceneHandler.SceneType.ET_RECIPE );
						if( ( recipe_scene != null ) && recipe_scene.gameObject.activeSelf )
						{
							recipe_scene.SetDialogShowStartScale( 0.001f );
							recipe_scene.SetShowAnimDuration( 1.5f );
							recipe_scene.SetHideAnimDuration( 1.0f );
							recipe_scene.CloseDialog();
						}

						// Step 282 completes after the dialog close is requested; steps 25 and
						// 1122 complete before closing.
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					break;
					default:
						break;
				}
			}
		}

		public bool TappedToCollectRecipeCallback()
		{
			// Always returns false. During an active tutorial, steps 27 and 283 complete on this
			// tap.
			bool ret = false;
			if( SCTutorialManager.Instance().GetIsTutorialActive() )
			{
				switch( SCTutorialManager.Instance().GetCurrentTutorialNumber() )
				{
				case 27 :
				case 283 :
					{
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					break;
				}
			}
			else if ( SCUtilities.IsTutorialSchemaType2() )
			{
				// Outside the tutorial and only under schema type 2, step 284 starts at level 3
				// once 283 is done and 284 is not.
				uint player_level = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
				if( player_level == 3 )
				{
					if( SCTutorialManager.Instance().IsTutorialStepCompleted( 283 ) &&
					    ! SCTutorialManager.Instance().IsTutorialStepCompleted( 284 ) )
					{
						SCTutorialManager.Instance().ShowTutorialStep( 284 );
					}
				}
			}
			
			return ret;
		}
		
		public void RecipeSceneHandleIngredientCart()
		{
			// Does not check the active flag. Step 121 starts at levels 6 or 7 whenever it is not
			// yet done, and it is the step that the 122, 123 and 125 offers elsewhere wait for.
			int player_level = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			if( ! SCTutorialManager.Instance().IsTutorialStepCompleted( 121 ) &&
				( player_level >= 6 && player_level <= 7 ) )
			{
				SCTutorialManager.Instance().ShowTutorialStep( 121 );
			}
		}

		public void RecipeSceneHandleServings()
		{
			if ( ! SCTutorialManager.Instance().GetIsTutorialActive() )
			{
				int player_level = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
				// The level range here is 7 to 9, while RecipeSceneUpdateCallback offers the same
				// step 122 only at levels 7 to 8.
				if( SCTutorialManager.Instance().IsTutorialStepCompleted( 121 ) &&
					! SCTutorialManager.Instance().IsTutorialStepCompleted( 122 ) &&
					( player_level >= 7 && player_level <= 9 ) )
				{
					SCTutorialManager.Instance().ShowTutorialStep( 122 );
				}
			}
		}

		public bool CanShowServingsButtons()
		{
			bool ret = false;
			// The servings buttons stay hidden until step 122 has been completed at least once.
			ret = SCTutorialManager.Instance().IsTutorialStepCompleted( 122 );
			return ret;
		}

		public bool CanCollectRecipeViaButton()
		{
			bool ret = true;

			// Depends only on the current number, not on the active flag. Collecting by button is
			// blocked on steps 25 and 27, and on 1122 or 283 under schema type 2;
			// CookingCompletedCallback and TappedToCollectRecipeCallback handle those steps.
			uint tutorial_number = SCTutorialManager.Instance().GetCurrentTutorialNumber();

			if(
				( tutorial_number == 25 ) ||
				( tutorial_number == 27 ) ||
				( SCUtilities.IsTutorialSchemaType2() &&
					( ( tutorial_number == 1122 ) || ( tutorial_number == 283 ) ) ) )
			{
				ret = false;
			}

			return ret;

		}

		public bool CanShowHelpControl()
		{
			bool ret = false;
			// This gate and the four like it below each return whether one step is completed: 35
			// for help, 55 for the second help dialog, 1002 for the name board, 133 for the food
			// truck and 132 for the chef store tutorial.
			ret = SCTutorialManager.Instance().IsTutorialStepCompleted( 35 ) ;
			return ret;
		}

        public bool CanShowHelpDialogTwo()
        {
            bool ret = false;
			ret = SCTutorialManager.Instance().IsTutorialStepCompleted( 55 ) ;
            return ret;
        }

        public bool CanShowNameBoard()
        {
			bool ret = false;
			ret = SCTutorialManager.Instance().IsTutorialStepCompleted( 1002 ) ;
			return ret;
        }
		
		public bool CanEnableChefStore()
		{
			// Returns true regardless of tutorial state.
			bool ret = true;
			return ret;
		}
		
		public bool CanShowFoodTruck()
		{
			bool ret = false;
			ret = SCTutorialManager.Instance().IsTutorialStepCompleted( 133 );
			return ret;
		}
		
		public bool IsChefStoreTutorialCompleted()
		{
			bool ret = false;
			ret = SCTutorialManager.Instance().IsTutorialStepCompleted( 132 );
			return ret;
		}

		public bool IngredientsStoreTappedCallback( uint inObjectID )
		{
			// Always returns false. During an active tutorial, only step 18 completes on this tap.
			bool ret = false;
			if( SCTutorialManager.Instance().GetIsTutorialActive() )
			{
				uint tutorial_number = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				switch( tutorial_number )
				{
				case 18 :
				{
					SCTutorialManager.Instance().TutorialStepCompleted();
				}
				break;
				default:
					break;
				}
			}
			else
			{
				int player_level = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
				
				// Outside the tutorial, step 125 starts at levels 6 to 9, after 121 and before
				// 125, only if the tapped store has pending ingredient requests.
				if( SCTutorialManager.Instance().IsTutorialStepCompleted( 121 ) &&
				   ! SCTutorialManager.Instance().IsTutorialStepCompleted( 125 ) &&
				   ( player_level >= 6 && player_level <= 9 ) )
				{
					SCGameObject go = SCGameObjectManager.Instance.GetGameObjectFromId( inObjectID );
					SCGameEntity entity = ( go != null ) ? go.GetGameEntityRef() : null;
					if( go != null && entity != null )
					{
						uint eType = entity.GetEntitySubType();
						// Subtypes other than 1, 2 and 4 keep this empty list, so Count is 0 and
						// step 125 is not shown.
						List< SCRecipeIngredentReq > requests = new List< SCRecipeIngredentReq >();
						if( eType == 1 ) // Dairy
						{
							requests = SCGameStateManager.Instance.GetRequestedDairyRecipes();
						}
						else if( eType == 2 ) // Meat
						{
							requests = SCGameStateManager.Instance.GetRequestedMeatRecipes();
						}
						else if( eType == 4 ) // Supermarket
						{
							requests = SCGameStateManager.Instance.GetRequestedSuperMarketRecipes();
						}

						if( requests.Count > 0 )
						{
							SCTutorialManager.Instance().ShowTutorialStep( 125 );
						}
					}
				}
			}
			
			return ret;
		}
		
		public void IngredientSceneUpdateCallback( System.Object inScene )
		{
			IngredientsScene ingredients_scene = (IngredientsScene)inScene;
			// A null scene or an inactive tutorial skips the update; a non-null object of another
			// type makes the cast throw.
			if( ( ingredients_scene != null ) &&
			    SCTutorialManager.Instance().GetIsTutorialActive() )
			{
				uint tutorial_number = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				switch( tutorial_number )
				{
				case 19 :
				{
					// Hide the close button
					GameObject_Ext.SetIsVisible( ingredients_scene.mCloseButton, false );
				}
				break;
				default:
					break;
				}
			}
		}

		public bool IngredientSceneButtonTappedCallback( uint inButtonTag )
		{
			// During an active tutorial the button tag picks a group and the step decides the
			// result. Anything not listed returns false, including step 22 for tags 0 and 8.
			bool ret = false;
			if( SCTutorialManager.Instance().GetIsTutorialActive() )
			{
				uint tutorial_number = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				switch( inButtonTag )
				{
				case 0 : // Cupboard ingredients selected
				case 8 : // Shelf scroll button tapped
				{
					switch( tutorial_number )
					{
					case 19 :
					case 20 :
					case 21 :
					case 125 :
						{
							ret = true;
						}
						break;
					case 22 :
						break;
					default:
						break;
					}
				}
				break;
				case 2 : // Slide Up Top
				case 3 : // Slide Up Bottom
				case 4 : // Dairy Button
				case 5 : // Meat Button
				case 6 : // Supermarket Button
				{
					// Slide and store buttons return true on steps 19 to 22 and 125; step 22 is
					// the only step here that differs from tags 0 and 8.
					switch( tutorial_number )
					{
					case 19 :
					case 20 :
					case 21 :
					case 22 :
					case 125 :
						{
							ret = true;
						}
						break;
					default:
						break;
					}
				}
				break;
				case 1 : // X Button Selected
				{
					switch( tutorial_number )
					{
					// The X button completes step 21, returns true on 22 and 125, and returns
					// false elsewhere.
					case 21:
					{
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
						break;
					case 22 :
					case 125 :
						{
							ret = true;
						}
						break;
					default:
						break;
					}
				}
				break;
				default:
					break;
				}
			}
			else
			{
				int player_level = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
				if( SCTutorialManager.Instance().IsTutorialStepCompleted( 121 ) &&
				   ! SCTutorialManager.Instance().IsTutorialStepCompleted( 125 ) &&
				   ( player_level >= 6 && player_level <= 9 ) )
				{
					// Starts as null so that tags other than 4, 5 and 6 fail the null test below
					// and show nothing.
					List< SCRecipeIngredentReq > requests = null;
					switch( inButtonTag )
					{
					case 4 : // Dairy Button
					{
						requests = SCGameStateManager.Instance.GetRequestedDairyRecipes();
					}
						break;
					case 5 : // Meat Button
					{
						requests = SCGameStateManager.Instance.GetRequestedMeatRecipes();
					}
						break;
					case 6 : // Supermarket Button
					{
						requests = SCGameStateManager.Instance.GetRequestedSuperMarketRecipes();
					}
						break;
					default:
						break;
					}

					// Uses the same level range and step conditions as
					// IngredientsStoreTappedCallback. Here the sub background animation is also
					// started on the ingredients dialog, if that dialog is active.
					if( requests != null && requests.Count > 0 )
					{
						SCTutorialManager.Instance().ShowTutorialStep( 125 );

						IngredientsScene ingredients_scene = SceneHandler.Instance().GetDialogScene< IngredientsScene >( SceneHandler.SceneType.ET_INGREDIENT );
						if( ( ingredients_scene != null ) && ingredients_scene.gameObject.activeSelf )
						{
							ingredients_scene.ShowSubBgAnimation( true );
						}
					}
				}
			}

			return ret;
		}

		public void SingerStageCollectTapped()
		{
			// Completes whatever step is current whenever the tutorial is active, with no
			// step-number check.
			if( SCTutorialManager.Instance().GetIsTutorialActive() )
			{
				SCTutorialManager.Instance().TutorialStepCompleted();
			}
		}

		public void BackyardItemsStoreSetupCallback( System.Object inScene )
		{
			// Only step 49 reacts: the store setup completes it, and the scene argument is not
			// read.
			if( SCTutorialManager.Instance().GetIsTutorialActive() )
			{
				uint tutorial_number = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				switch( tutorial_number )
				{
					case 49:
					{
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					break;
					default:
						break;
				}
			}
		}
	}
}

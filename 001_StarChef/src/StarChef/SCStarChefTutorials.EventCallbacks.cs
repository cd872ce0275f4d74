/*
 * Tutorial hooks that game systems call at fixed points: when an object is placed, a scene loads,
 * a dialog closes, a vehicle arrives or a button is tapped. Nearly every method first asks
 * SCTutorialManager whether a tutorial is active and which step number is current. Depending on
 * that, it either completes the step, starts another step, or returns a bool telling the caller
 * whether to allow the action. Outside an active tutorial, most tap gates fall back to a fixed
 * default. Step progress is shared through the manager singleton, and a step completed by one
 * callback changes what every later callback sees.
 */
using System.Collections.Generic;


namespace StarChef
{
	public partial class SCStarChefTutorials
	{
		/// <summary>
		/// Reacts to an object being placed, but only during step 1102 (when the tutorial schema is
		/// type 2) or step 34; those two cases run the same sequence. The sequence is: highlight
		/// the table-set dialog's buy button, complete the step, refresh the store menu bar, then
		/// play a sound and a ribbon effect on the placed object. inEntityID is not read.
		/// </summary>
		public void ObjectPlacementDoneCallback(uint inEntityID, uint inObjectID)
		{
			if( SCTutorialManager.Instance().GetIsTutorialActive() )
			{
				switch(SCTutorialManager.Instance().GetCurrentTutorialNumber())
				{
				case 1102:
					{
						// Step 1102 does nothing at all unless the schema check passes. The step
						// stays current and the callback waits for a later placement.
						if( SCUtilities.IsTutorialSchemaType2() )
						{
							TableSetScene tableSetDialog = SceneHandler.Instance().GetDialogScene<TableSetScene>(15014);
							if( tableSetDialog != null )
							{
								// The buy-button highlight is tried first and is skipped only when
								// the dialog is not open. Completing the step does not depend on
								// the dialog being present.
								HighlightUIElement( tableSetDialog.mSceneBuyButton.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, false, 15014, 4988, 5221 );
							}

							SCTutorialManager.Instance().TutorialStepCompleted();
							SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowHideStoreMenuBar();

							// An object ID of 0 means there is no object to decorate. The step is
							// still completed above, but the sound and the effect are skipped.
							if(inObjectID > 0)
							{
								SCGameObject gameObject = SCGameObjectManager.Instance.GetGameObjectFromId( inObjectID );
								if( gameObject != null )
								{
									SCAudioManager.SC_PLAY_SFX( "harp_flourish_01" );

									Neuron.CRenderElement renderElement = gameObject.GetRenderElementRef();
									if( renderElement != null )
									{
										Neuron.CRenderElement animationElement = new UnityEngine.GameObject().AddComponent<Neuron.CRenderElement>();
										Neuron.CRect renderElementFrame = renderElement.GetFrame();
										// The child frame gets half the parent's width and height
										// as its first two values and the parent's full size as
										// its last two. A 200x100 parent therefore gives (100, 50,
										// 200, 100).
										animationElement.SetFrame( Neuron.CGeometry.CRectMake(renderElementFrame.size.width/2, 
																							  renderElementFrame.size.height/2,
																							  renderElementFrame.size.width,
																							  renderElementFrame.size.height) );
										animationElement.SetIsVisible( true );

										renderElement.AddChild( animationElement );


										SCTileMapScene gameScene = SCUserInterfaceManager.Instance().GetGameScene();
										// TableBlastAnimDidEnd is passed as the end callback,
										// which is what later removes this child from the placed
										// object.
										SCSchemaManager.Instance.LoadSpineAnimationForElement(animationElement, gameScene.renderScene, "particles/ribbon_fly", "", false, 0, TableBlastAnimDidEnd);

										// The local handle is released and cleared only after the
										// element has been parented and its animation requested.
										animationElement.Release();
										animationElement = null;
									}
								}
							}
						}
					}
					break;

				case 34:
					{
						// Same sequence as step 1102, but with no schema-type check.
						TableSetScene tableSetDialog = SceneHandler.Instance().GetDialogScene<TableSetScene>(15014);
						if( tableSetDialog != null )
						{
							HighlightUIElement( tableSetDialog.mSceneBuyButton.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, false, 15014, 4988, 5221 );
						}
						SCTutorialManager.Instance().TutorialStepCompleted();
						SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowHideStoreMenuBar();
						if(inObjectID > 0)
						{
							SCGameObject gameObject = SCGameObjectManager.Instance.GetGameObjectFromId( inObjectID );
							if( gameObject != null )
							{
								SCAudioManager.SC_PLAY_SFX( "harp_flourish_01" );

								Neuron.CRenderElement renderElement = gameObject.GetRenderElementRef();
								if( renderElement != null )
								{
									Neuron.CRenderElement animationElement = new UnityEngine.GameObject().AddComponent<Neuron.CRenderElement>();
									Neuron.CRect renderElementFrame = renderElement.GetFrame();
									animationElement.SetFrame( Neuron.CGeometry.CRectMake(renderElementFrame.size.width/2, 
																						  renderElementFrame.size.height/2,
																						  renderElementFrame.size.width,
																						  renderElementFrame.size.height) );
									animationElement.SetIsVisible( true );

									renderElement.AddChild( animationElement );

									SCTileMapScene gameScene = SCUserInterfaceManager.Instance().GetGameScene();
									SCSchemaManager.Instance.LoadSpineAnimationForElement(animationElement, gameScene.renderScene, "particles/ribbon_fly", "", false, 0, TableBlastAnimDidEnd);

									animationElement.Release();
									animationElement = null;
								}
							}
						}
					}
					break;
				}
			}
		}

		/// <summary>
		/// Starts step 181 once, when the schema is type 2 and the player is exactly on level 5.
		/// Level 4 or 6 never triggers it.
		/// </summary>
		public void RestaurantBoardPlaced()
		{
			uint starChefUserLevelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			if( SCUtilities.IsTutorialSchemaType2() && 
				starChefUserLevelNumber == 5 && 
				!SCTutorialManager.Instance().IsTutorialStepCompleted(181) )
			{
				SCTutorialManager.Instance().ShowTutorialStep( 181 );
			}
		}

		/// <summary>
		/// End callback for the ribbon effect. It removes the animation element from its parent. A
		/// null argument is ignored, while an object of any other type makes the explicit cast
		/// throw.
		/// </summary>
		public void TableBlastAnimDidEnd(object inObject)
		{
			Neuron.CRenderElement animationElement = (Neuron.CRenderElement)inObject;
			if( animationElement != null )
			{
				animationElement.RemoveFromParent();
			}
		}

		/// <summary>
		/// Returns false while step 6, 7, 8, 10, 30 or 39 is current, so free tables stay empty. It
		/// returns true otherwise, including when no tutorial is active. inFreeTableID is not read.
		/// </summary>
		public bool SpawnCustomersForFreeTable(uint inFreeTableID)
		{
			bool canSpawnCustomer = true;

			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				switch(SCTutorialManager.Instance().GetCurrentTutorialNumber())
				{
				case 6:
				case 7:
				case 8:
				case 10:
				case 30:
				case 39: canSpawnCustomer = false; break;
				}
			}

			return canSpawnCustomer;
		}

		/// <summary>
		/// Loops the order-paper guide animation by registering itself as the end callback of each
		/// new animation. The receiver of the animation that just ended is reused as the target.
		/// </summary>
		public void PaperAnimationDidEnd(object inObject)
		{
			Neuron.CAnimation animation 		    = (Neuron.CAnimation)inObject;
			Neuron.CRenderElement tableFoodElement  = animation.GetAnimationReceiver();
			Neuron.CSegmentedAnimation nextAnimation = SCSchemaManager.Instance.LoadGuideAnimationForElement(tableFoodElement, "guide/order_paper_tap_anim", false, PaperAnimationDidEnd);
			// The anchor is set to half the element's width and 0 height. A 60-wide element gets
			// anchor (30, 0).
			tableFoodElement.SetAnchorPoint(Neuron.CGeometry.CPointMake(tableFoodElement.Frame.size.width / 2, 0));

			// Each repetition gets tag 4 and waits 3 seconds before playing. The loop stops when
			// the loader returns null, because then no end callback can fire.
			if( nextAnimation != null )
			{
				nextAnimation.SetTag(4);
				nextAnimation.SetDelay(3.0f);
			}
		}

		/// <summary>
		/// Gate for buying an ingredient. During step 50 only entity 3 is accepted, and accepting
		/// it also completes the step. During step 51 entity 3 is still the only one accepted, but
		/// nothing is completed. Every other step, or no tutorial, accepts all entities.
		/// </summary>
		public bool IngredientBought(int inEntityID)
		{
			bool ingredientAvaillable = true;

			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				switch(SCTutorialManager.Instance().GetCurrentTutorialNumber())
				{
				case 50:
				{
					if(inEntityID == 3)
					{
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					else
						ingredientAvaillable = false;
				}break;

				case 51:
				{
					if(inEntityID != 3)
					{
						ingredientAvaillable = false;
					}
				}break;
				}
			}

			return ingredientAvaillable;
		}

		/// <summary>
		/// Returns false for tutorial steps 0 through 6 and true otherwise. Because the step number
		/// is unsigned, "&lt;= 6" covers exactly 0 to 6.
		/// </summary>
		public bool TerrainInfoCallback()
		{
			bool insideChef = true;

			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				uint tutorialStepId = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				if(tutorialStepId <= 6)
					insideChef = false;
			}

			return insideChef;
		}

		/// <summary>
		/// Outside a tutorial, offers step 117 to players on level 10 or 11 who have not completed
		/// it. Level 12 or higher never gets it from this callback.
		/// </summary>
		public void StarUpCloseTappedCallback()
		{
			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				return; // we are inside the tutorial so no need to initiate more tutorial
			}

			int starChefUserLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			if(!SCTutorialManager.Instance().IsTutorialStepCompleted(117) && (starChefUserLevelNumber >= 10 && starChefUserLevelNumber <= 11))
			{
				SCTutorialManager.Instance().ShowTutorialStep(117);
			}
		}

		/// <summary>
		/// Inside a tutorial, closing the dialog completes step 201 or step 221. Step 221 can chain
		/// straight into step 133. Outside a tutorial, it offers step 114 under the same level
		/// 10–11 rule as step 117 above.
		/// </summary>
		public void StarUpGoalDlgCloseTappedCallback()
		{
			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				if(SCTutorialManager.Instance().GetCurrentTutorialNumber() == 201)//Three Diamonds dialog close tetrio
				{
					SCTutorialManager.Instance().TutorialStepCompleted();
				}
				else if(SCTutorialManager.Instance().GetCurrentTutorialNumber() == 221)//Level Up Restuarant Goal Dialog close tetrio
				{
					SCTutorialManager.Instance().TutorialStepCompleted();
					// The scene is read only after step 221 is completed. Step 133 starts only in
					// the player's own scene and only if it is not already completed.
					SCUserSceneTag userSceneType = SCUserSceneManager.Instance().GetCurrentUserScene();
					if(userSceneType == SCUserSceneTag.eSCUserSceneSelf && !SCTutorialManager.Instance().IsTutorialStepCompleted(133))
						SCTutorialManager.Instance().ShowTutorialStep(133);
				}
				return; // we are inside the tutorial so no need to initiate more tutorial
			}

			int starChefUserLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			if(!SCTutorialManager.Instance().IsTutorialStepCompleted(114) && (starChefUserLevelNumber >= 10 && starChefUserLevelNumber <= 11))
			{
				SCTutorialManager.Instance().ShowTutorialStep(114);
			}
		}

		/// <summary>
		/// True once step 117 is completed. The result does not depend on whether a tutorial is
		/// active.
		/// </summary>
		private bool CanShowStarUpGoalDlgBgAnim()
		{
			bool canShowStarUpGoalDlgBgAnim = SCTutorialManager.Instance().IsTutorialStepCompleted(117);
			return canShowStarUpGoalDlgBgAnim;
		}

		// UI Elements
		public void SpecialObjectUICallback(object inScene)
		{
			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				uint stepID = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				if(stepID == 112)
				{
					SCTutorialManager.Instance().TutorialStepCompleted();
				}
			}
		}

		/// <summary>
		/// Completes step 257 when it is current.
		/// </summary>
		public void ApplianceTapInFriendSceneCallback()
		{
			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				uint stepID = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				if(stepID == 257)
					SCTutorialManager.Instance().TutorialStepCompleted();
			}
		}

		/// <summary>
		/// Completes step 311 when it is current.
		/// </summary>
		public void DailyCalendarBriefSceneCallback()
		{
			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				uint stepID = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				if(stepID == 311)
					SCTutorialManager.Instance().TutorialStepCompleted();
			}
		}

		/// <summary>
		/// Completes step 313 when it is current.
		/// </summary>
		public void DailyCalendarDaySceneCallback()
		{
			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				uint stepID = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				if(stepID == 313)
					SCTutorialManager.Instance().TutorialStepCompleted();
			}
		}

		/// <summary>
		/// Completes step 316 when it is current.
		/// </summary>
		public void DailyCalendarGoalSceneCallback()
		{
			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				uint stepID = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				if(stepID == 316)
					SCTutorialManager.Instance().TutorialStepCompleted();
			}
		}

		/// <summary>
		/// Taps are refused only while step 312 is current and allowed in every other case.
		/// </summary>
		public bool DailyCalendarSceneCanHandleTap()
		{
			bool canHandleTap = true;
			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				uint stepID = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				if(stepID == 312)
					canHandleTap = false;
			}
			return canHandleTap;
		}

		/// <summary>
		/// Both step 383 and step 385 are completed by the same event.
		/// </summary>
		public void ChefChallengeEventCallback()
		{
			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				uint stepID = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				if(stepID == 383)
					SCTutorialManager.Instance().TutorialStepCompleted();
				else if(stepID == 385)
					SCTutorialManager.Instance().TutorialStepCompleted();
			}
		}

		/// <summary>
		/// Sets up the chef challenge event before completing step 381, so the event is in place
		/// when the tutorial moves on.
		/// </summary>
		public void ChefChallengeBuildingTapCallback()
		{
			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				uint stepID = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				if(stepID == 381)
				{
					SCRevChefChallengeEventManager.Instance().SetupChefChallengeEvent();
					SCTutorialManager.Instance().TutorialStepCompleted();
				}
			}
		}

		/// <summary>
		/// While step 382 or 388 is current, the details, day and info controls are refused. During
		/// step 383 the day control is allowed again, while details and info stay refused. All
		/// other tags, steps, or no tutorial, are allowed.
		/// </summary>
		public bool CanHandleChefChallengeMainSceneControlWithTag(SCChefChallengeControlTag inTag)
		{
			bool ableToHandle = true;
			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				uint stepID = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				switch(stepID)
				{
				case 382:
				case 388: 
					if(inTag == SCChefChallengeControlTag.eChallengeDetailsTag || 
						inTag == SCChefChallengeControlTag.eDayControlTag || 
						inTag == SCChefChallengeControlTag.eInfoControlTag)
					{
						ableToHandle = false;
					}
					break;
				case 383:
					if(inTag == SCChefChallengeControlTag.eChallengeDetailsTag || 
						inTag == SCChefChallengeControlTag.eInfoControlTag)
					{
						ableToHandle = false;
					}
					break;
				}
			}

			return ableToHandle;
		}

		/// <summary>
		/// Only during step 384 are the goal detail dialog and container controls refused.
		/// Everything else is allowed.
		/// </summary>
		public bool CanHandleChefChallengeGoalSceneControlWithTag(SCChefChallengeGoalControlTag inTag)
		{
			bool ableToHandle = true;
			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				uint stepID = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				if(stepID == 384)
				{
					if(inTag == SCChefChallengeGoalControlTag.eGoalDetailDialogTag || 
						inTag == SCChefChallengeGoalControlTag.eContainerControlTag)
					{
						ableToHandle = false;
					}
				}
			}

			return ableToHandle;
		}

		/// <summary>
		/// Returns false on every call. inScene is not read.
		/// </summary>
		public bool SocialSceneCallabck(object inScene)
		{
			bool canTakeTap = false;

			return canTakeTap;
		}

		/// <summary>
		/// Visits are allowed only while a tutorial is active and the current step is not 84, 91,
		/// 93 or 254. Steps 84 and 91 are completed here, but the visit is still refused. With no
		/// active tutorial the result is false. inSelectedIndex is not read.
		/// </summary>
		public bool VisitingFriendAtIndexCallback(uint inSelectedIndex)
		{
			bool canVisit = false;
			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				uint tutorialStepId = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				if(tutorialStepId == 84)//INITITAL FRIEND VISIT PROMPT
				{
					SCTutorialManager.Instance().TutorialStepCompleted();
				}
				else if(tutorialStepId == 91)//MEAL TEMPLATE freind selection prompt
				{
					SCTutorialManager.Instance().TutorialStepCompleted();
				}
				else if(tutorialStepId == 93)//1ST FRIEND MEAL SERVING
				{
				}
				else if(tutorialStepId == 254)//CHEF UPGRADE TUTORIAL FRIEND VISIT PROMPT
				{
				}
				else
				{
					canVisit = true;
				}
			}

			return canVisit;
		}

		/// <summary>
		/// Runs when a restaurant scene loads. It first sets up game object IDs, then picks at most
		/// one tutorial step to show. Scene tag 0 or 1 selects the branch.
		/// </summary>
		public void RestaurantLoadedCallback(uint inSceneTag)
		{
			int starChefUserLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			if(this != null)
			{
				// Set all necessary gameObject IDs
				InitializeGameObjectIds();
			}

			// With a tutorial active, only step 85 (scene tag 1) or step 114 (scene tag 0) can
			// start.
			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				if(inSceneTag == 1 && !SCTutorialManager.Instance().IsTutorialStepCompleted(85))// unlocking expanded sky in resturant
				{
					SCTutorialManager.Instance().ShowTutorialStep(85);
				}
				else if (inSceneTag == 0 && SCTutorialManager.Instance().IsTutorialStepCompleted(117) && !SCTutorialManager.Instance().IsTutorialStepCompleted(114) && starChefUserLevelNumber >= 10 && starChefUserLevelNumber <= 11) {
					SCTutorialManager.Instance().ShowTutorialStep(114);
				}
			}
			else
			{
				// Outside a tutorial, the else-if chain shows the first eligible step only, in
				// this order: 114, 1002, 117, 135, 145. For example, a level-10 player with step
				// 117 not yet completed fails the 114 check, fails the level 6–7 check for 1002,
				// and gets 117. Once 117 and 114 are both done, the same player falls through to
				// 135 if their level has reached the configured vote level.
				if(inSceneTag == 0 && SCTutorialManager.Instance().IsTutorialStepCompleted(117) && !SCTutorialManager.Instance().IsTutorialStepCompleted(114) && starChefUserLevelNumber >= 10 && starChefUserLevelNumber <= 11) {
					SCTutorialManager.Instance().ShowTutorialStep(114);
				}
				else if(inSceneTag == 0 && !SCTutorialManager.Instance().IsTutorialStepCompleted(1002) && starChefUserLevelNumber >= 6 && starChefUserLevelNumber <= 7)
				{
					SCTutorialManager.Instance().ShowTutorialStep(1002);
				}
				else if(inSceneTag == 0 && !SCTutorialManager.Instance().IsTutorialStepCompleted(117) && starChefUserLevelNumber >= 10)
				{
					SCTutorialManager.Instance().ShowTutorialStep(117);
				}
				else if(inSceneTag == 0 && !SCTutorialManager.Instance().IsTutorialStepCompleted(135) && starChefUserLevelNumber >= SCGameVariablesConfigManager.Instance().GetRestaurantVoteLevel())
				{
					SCTutorialManager.Instance().ShowTutorialStep(135);
				}
				else if(inSceneTag == 0 && !SCTutorialManager.Instance().IsTutorialStepCompleted(145) && SCTutorialManager.Instance().IsTutorialStepCompleted(141))
				{
					SCTutorialManager.Instance().ShowTutorialStep(145);
				}
			}
		}

		/// <summary>
		/// End callback that switches the receiving element to a looping waving animation. It then
		/// marks every segmented animation on that element to always play.
		/// </summary>
		public void BartMovedToDest(object inObject)
		{
			Neuron.CAnimation animation = (Neuron.CAnimation)inObject;
			Neuron.CRenderElement element = animation.GetAnimationReceiver();

			if (element != null) {
				Neuron.CAnimatorHelper animator = SCSchemaManager.Instance.LoadAnimationForElement (element, 
					SCUserInterfaceManager.Instance ().GetGameScene ().renderScene,
					"fortuneguy/m_bart_waving", "", "assets/images/character/male/bart", true, 1, null);
				animator.AlwaysPlay = true;
				List<Neuron.CAnimation> animations = element.Animations ();
				for (int i = 0; i < animations.Count; i++) {
					Neuron.CSegmentedAnimation segAni = animations [i] as Neuron.CSegmentedAnimation;
					if (segAni != null) {
						// Each segmented animation is advanced one frame as well as being flagged,
						// so the new loop starts moving right away. Other animation types in the
						// list are left untouched.
						segAni.UpdateToNextFrame ();
						segAni.AlwaysPlay = true;
					}
				}
			}
		}

		/// <summary>
		/// In-app purchase UI is blocked for as long as any tutorial is active.
		/// </summary>
		public bool CanShowInAppUI()
		{
			bool canShowInAppUI = true;

			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				canShowInAppUI = false;
			}

			return canShowInAppUI;
		}

		/// <summary>
		/// Highlights the OK button of the small top dialog for steps 45, 123 and 9202, or of the
		/// small bottom dialog for steps 90 and 135. Other step numbers do nothing, and so does a
		/// dialog that is not open.
		/// </summary>
		public void ShowHighlightToTutorialOkButton(int inTutorialNumber)
		{
			switch(inTutorialNumber)
			{
				case 45:
				case 123:
				case 9202:
					{
						TutorialSmallTopDialog dialog = SceneHandler.Instance().GetDialogScene<TutorialSmallTopDialog>(SceneHandler.SceneType.TutorialSmallTopDialog);
						if( dialog != null )
						{
							HighlightUIElement( dialog.mDoneButton.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, true, 25001, 5397 );
						}
					}
					break;

				case 90:
				case 135:
				{
					TutorialSmallBottomDialog dialog = SceneHandler.Instance().GetDialogScene<TutorialSmallBottomDialog>(SceneHandler.SceneType.TutorialSmallBottomDialog);
					if( dialog != null )
					{
						HighlightUIElement( dialog.mDoneButton.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, true, 25001, 5397 );
					}
				}
				break;
			}
		}

		/// <summary>
		/// Shows step 130 only when all of these hold: the player is in their own scene on exactly
		/// level 9, the step is not completed and not already current, the game is not in local
		/// save, and the server is reachable.
		/// </summary>
		public void ShowChefStoreTutorial()
		{
			if( SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf && 
				!SCTutorialManager.Instance().IsTutorialStepCompleted(130) && 
				SCUserDetailsManager.Instance.GetCurrentLevelNumber() == 9 &&
				!SCGameTimeManager.Instance().IsInLocalSave() &&
				SCNetworkInterface.Instance().IsServerReachable() &&
				SCTutorialManager.Instance().GetCurrentTutorialNumber() != 130 )
			{
			    SCTutorialManager.Instance().ShowTutorialStep(130);
			}
		}

		/// <summary>
		/// Completes step 131 when it is current.
		/// </summary>
		public void ChefStoreTappedCallback()
		{
			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				uint stepID = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				if(stepID == 131)
				{
					SCTutorialManager.Instance().TutorialStepCompleted();
				}
			}
		}

		/// <summary>
		/// Outside a tutorial every button is refused. Inside one, only tags 10248 and 9253 are
		/// accepted, and only while step 132 is current.
		/// </summary>
		public bool ChefStoreSceneButtonTappedCallback(uint inButtonTag)
		{
			bool ableToTap = false;

			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				uint stepID = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				switch(inButtonTag)
				{
					case 10248://TUTORIAL ON
						if(stepID == 132)
						{
							ableToTap = true;
						}
						break;
					case 9253://TUTORIAL OFF
						if(stepID == 132)
						{
							ableToTap = true;
						}
						break;
				}
			}

			return ableToTap;
		}

		/// <summary>
		/// Pick buttons with tags 0 to 7 are accepted only during step 9500 or 9501. Any other tag,
		/// step, or no tutorial returns false.
		/// </summary>
		public bool StoreItemPickButtonTappedCallback(uint inButtonTag)
		{
			bool ableToTap = false;

			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				uint stepID = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				switch(inButtonTag)
				{
					case 0://ChefStore pick button
					case 1://ChefStore pick button
					case 2://ChefStore pick button
					case 3://ChefStore pick button
					case 4://ChefStore pick button
					case 5://ChefStore pick button
					case 6://ChefStore pick button
					case 7://ChefStore pick button
						if(stepID == 9500 || stepID == 9501)
						{
							ableToTap = true;
						}
					break;
				}
			}

			return ableToTap;
		}

		/// <summary>
		/// Tags 0, 3, 4 and 5 are accepted during steps 9700 to 9703. Tags 1 and 2 are accepted
		/// only during steps 9700 to 9702, so at step 9703 they are refused. Outside a tutorial
		/// every tag is refused.
		/// </summary>
		public bool VIPSystemButtonTappedCallback(int inButtonTag)
		{
			bool ableToTap = false;

			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				uint stepID = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				switch(inButtonTag)
				{
				   case 0://initial pop up dialog button
				   case 3://Perks Dialog button
				   case 4://Perk link button
				   case 5://VIP Status UI Button
				      if(stepID == 9700 || stepID == 9701 || stepID == 9702 || stepID == 9703)
					      ableToTap = true;
				      break;
				   case 1://initial pop up dialog button
				   case 2://initial pop up dialog button
					if(stepID == 9700 || stepID == 9701 || stepID == 9702)
						ableToTap = true;
					break;
				}
			}

			return ableToTap;
		}

		/// <summary>
		/// When the food truck arrives during step 133, the followed object ID is set to 0 before
		/// the step is completed.
		/// </summary>
		public void FoodTruckReachedDestinationCallback()
		{
			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				uint stepID = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				if(stepID == 133)
				{
					SCUserInterfaceManager.Instance().GetGameScene().SetFollowObjectWithID(0);
					SCTutorialManager.Instance().TutorialStepCompleted();
				}
			}
		}

		/// <summary>
		/// Same arrival handling as the food truck, but for step 321.
		/// </summary>
		public void CommunityTruckReachedDestinationCallback()
		{
			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				uint stepID = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				if(stepID == 321)
				{
					SCUserInterfaceManager.Instance().GetGameScene().SetFollowObjectWithID(0);
					SCTutorialManager.Instance().TutorialStepCompleted();
				}
			}
		}

		/// <summary>
		/// Completes step 322 when it is current.
		/// </summary>
		public void CommunityTruckIntroDialogCallback()
		{
			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				uint stepID = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				if(stepID == 322)
				{
					SCTutorialManager.Instance().TutorialStepCompleted();
				}
			}
		}

		/// <summary>
		/// Completes step 323 when it is current.
		/// </summary>
		public void CommunityTruckTappedCallback()
		{
			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				uint stepID = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				if(stepID == 323)
				{
					SCTutorialManager.Instance().TutorialStepCompleted();
				}
			}
		}

		/// <summary>
		/// Completes step 327 when it is current.
		/// </summary>
		public void CommunityEventContributeButtonTappedCallback()
		{
			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				uint stepID = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				if(stepID == 327)
				{
					SCTutorialManager.Instance().TutorialStepCompleted();
				}
			}
		}

		/// <summary>
		/// During steps 324, 325, 326 and 328, the listed dialog buttons are accepted. Step 327
		/// accepts the same list except tag 15043. Every other tag or step, and no active tutorial,
		/// returns false.
		/// </summary>
		public bool CommunityEventDialogHandleButtonTappedCallback(int inButtonTag)
		{
			bool canHandleTap = false;

			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				uint stepID = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				if(stepID == 324 || stepID == 325 || stepID == 326 || stepID == 328)
				{
					switch(inButtonTag)
					{
					case 15106://Community Event dialog NONE
					case 15107://Community Event dialog Incresed
					case 15108://Community Event dialog Treasured
					case 15026://Community Event dialog Info
					case 15027://Community Event dialog How To Play
					case 15047://Community Event dialog Bananza
					case 15048://Community Event dialog Big Prizes
					case 15014://Community Event dialog Contribute to Community
					case 15043://Team Selection dialog Select Team button
					case 15058://Team Selection dialog Make Team Changes button
						canHandleTap = true;
						break;
					}
				}
				else if(stepID == 327)
				{
					switch(inButtonTag)
					{
					case 15106://Community Event dialog NONE
					case 15107://Community Event dialog Incresed
					case 15108://Community Event dialog Treasured
					case 15026://Community Event dialog Info
					case 15027://Community Event dialog How To Play
					case 15047://Community Event dialog Bananza
					case 15048://Community Event dialog Big Prizes
					case 15014://Community Event dialog Contribute to Community
					case 15058://Team Selection dialog Make Team Changes button
						canHandleTap = true;
						break;
					}
				}
			}

			return canHandleTap;
		}

		/// <summary>
		/// The food truck ignores taps during steps 133 and 134, which covers the food truck
		/// arrival handled above.
		/// </summary>
		public bool FoodTruckCanTakeTap()
		{
			bool foodTruckCanTakeTap = true;
			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				switch(SCTutorialManager.Instance().GetCurrentTutorialNumber())
				{
				case 133:
				case 134: foodTruckCanTakeTap = false; break;
				}
			}
			return foodTruckCanTakeTap;
		}

		/// <summary>
		/// During step 141 the followed object ID is set to 0, then the step is completed.
		/// Completing 141 is what later makes step 145 eligible when the restaurant loads.
		/// </summary>
		public void DeliveryGuyReachedCallBoothCallback()
		{
			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				uint stepID = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				if(stepID == 141)
				{
					SCUserInterfaceManager.Instance().GetGameScene().SetFollowObjectWithID(0);
					SCTutorialManager.Instance().TutorialStepCompleted();
				}
			}
		}

		/// <summary>
		/// Completes step 145 when it is current.
		/// </summary>
		public void DeliveryGuyArrivedWithItemCallBoothCallback()
		{
			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				uint stepID = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				if(stepID == 145)
				{
					SCTutorialManager.Instance().TutorialStepCompleted();
				}
			}
		}

		/// <summary>
		/// Tapping order-now completes step 143 or step 146, whichever is current.
		/// </summary>
		public void OrderNowCallBoothTappedCallback()
		{
			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				switch(SCTutorialManager.Instance().GetCurrentTutorialNumber())
				{
				case 143://Free order
				case 146://Free order again
					{
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					break;
				}
			}
		}

		/// <summary>
		/// Free ordering is allowed only while step 144 is current.
		/// </summary>
		public bool CanOrderItemForFree()
		{
			bool canOrderItemForFree = false;
			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				uint stepID = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				if(stepID == 144)
				{
					canOrderItemForFree = true;
				}
			}
			return canOrderItemForFree;
		}

		/// <summary>
		/// True once step 146 is completed, whether or not a tutorial is active.
		/// </summary>
		public bool IsOrderNowTutorialComplete()
		{
			bool isOrderNowTutorialComplete = false;
			if(SCTutorialManager.Instance().IsTutorialStepCompleted(146))
			{
				isOrderNowTutorialComplete = true;
			}
			return isOrderNowTutorialComplete;
		}

		/// <summary>
		/// During step 144 or 147, the try-free button is accepted. During step 144, cancel tag
		/// 10430 completes the step; during step 147, cancel tag 10494 does. Those cancel taps
		/// still return false.
		/// </summary>
		public bool OrderNowSceneButtonTappedCallback(uint inButtonTag)
		{
			bool ableToTap = false;

			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				uint stepID = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				switch(inButtonTag)
				{
				case 10433://Try this meal for free button
					{
						if(stepID == 144 || stepID == 147)
						{
							ableToTap = true;
						}
					}break;
				case 10430://cancel button
					{
						if(stepID == 144)
						{
							SCTutorialManager.Instance().TutorialStepCompleted();
						}
					}break;
				case 10494://cancel button
					{
						if(stepID == 147)
						{
							SCTutorialManager.Instance().TutorialStepCompleted();
						}
					}break;
				}
			}

			return ableToTap;
		}

		/// <summary>
		/// Returns true on every path. Inside a tutorial, it keeps the camera on the fortune truck,
		/// the caterer, or object 0, depending on the step. Outside a tutorial, it shows step 155
		/// once.
		/// </summary>
		public bool CateringManagerInitializedCallback()
		{
			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				uint tutorialStepNumber = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				List<SCGameObject> fortuneTruckList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10107);
				if(tutorialStepNumber == 151)//Teiro about fortune truck moving
				{
					if(fortuneTruckList.Count > 0)//check if fortune truck is available on map
					{
						SCVehicle fortuneTruck = (SCVehicle)fortuneTruckList[0];
						if(fortuneTruck.IsParkOn())//move on only if fortune truck is on place if not then this turorial will run until fortune truck reaches destination
						{
							SCTutorialManager.Instance().TutorialStepCompleted();
						}
					}
					// The step is read again after a possible completion, so a parked truck can
					// move this same call straight from step 151 into the step 152 block below.
					tutorialStepNumber = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				}
				// Example: truck list is not empty and the first truck is parked. The camera is
				// focused on it and the method returns. With no truck, or a truck not parked,
				// focus goes to object 0 and execution continues to the later checks.
				if(tutorialStepNumber == 152)
				{
					if(fortuneTruckList.Count > 0)//check if fortune truck is available on map
					{
						SCVehicle fortuneTruck = (SCVehicle)fortuneTruckList[0];
						if(fortuneTruck.IsParkOn())//keep on focusing truck until it reaches 
						{
							FocusCameraOnObject(fortuneTruck.GetObjectID());
							return true;
						}
					}
					// This runs only when the truck was not focused above, so focus falls back
					// to object 0.
					FocusCameraOnObject(0);//else focus on game
				}
				if(tutorialStepNumber == 153)//Tetorial of intro o caterer comming
				{
					// Looks for actors of subtype 11. The first one found gets the camera and the
					// method returns; if none exist, focus goes to object 0.
					List<SCGameObject> catererGuyList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(
						SCGameEntityTypes.eSCGameEntityTypeActor, 
						11,
						false);
					if(catererGuyList.Count > 0)//if available to focus on it 
					{
						SCGameObject catererDude = catererGuyList[0];
						uint objectId = catererDude.GetObjectID();
						FocusCameraOnObject(objectId);
						return true;
					}
					FocusCameraOnObject(0);//else focus on game
				}
				// Steps 154 and 155 use the same parked-truck focus rule as step 152.
				if(tutorialStepNumber == 154 || tutorialStepNumber == 155)
				{
					if(fortuneTruckList.Count > 0)//check if fortune truck is available on map
					{
						SCVehicle fortuneTruck = (SCVehicle)fortuneTruckList[0];
						if(fortuneTruck.IsParkOn())//keep on focusing truck until it reaches 
						{
							FocusCameraOnObject(fortuneTruck.GetObjectID());
							return true;
						}
					}
					FocusCameraOnObject(0);//else focus on game
				}
			}
			else
			{
				if(!SCTutorialManager.Instance().IsTutorialStepCompleted(155))
				{
					SCTutorialManager.Instance().ShowTutorialStep(155);
				}
			}

			return true;
		}

		/// <summary>
		/// Returns true on every path. If step 151 is still current when the truck arrives, it sets
		/// the followed object ID to 0 and completes the step.
		/// </summary>
		public bool CateringManagerTruckReachedCallback()
		{
			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				uint tutorialStepNumber = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				if(tutorialStepNumber == 151)
				{
					SCUserInterfaceManager.Instance().GetGameScene().SetFollowObjectWithID(0);
					SCTutorialManager.Instance().TutorialStepCompleted();
				}
			}

			return true;
		}

		/// <summary>
		/// Returns true on every path. Completes step 155 when it is current, so opening the
		/// catering UI finishes the step shown when the manager was initialized.
		/// </summary>
		public bool CateringUIOpenedCallback()
		{
			if(SCTutorialManager.Instance().GetIsTutorialActive())
			{
				uint tutorialStepNumber = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				if(tutorialStepNumber == 155)
				{
                    SCTutorialManager.Instance().TutorialStepCompleted();
				}
			}

			return true;
		}

		/// <summary>
		/// The caterer may appear only after step 152 is completed.
		/// </summary>
		public bool CanSpawnCaterer()
		{
			bool canSpawnCaterer = SCTutorialManager.Instance().IsTutorialStepCompleted(152);
			return canSpawnCaterer;
		}

		/// <summary>
		/// Indicates whether the pool party tutorial has been shown already
		/// </summary>
		public bool HasShownPoolPartyTutorial()
		{
			bool hasShownTutorial = false;
			if(SCTutorialManager.Instance().IsTutorialStepCompleted(271))
			{
				hasShownTutorial = true;
			}
			return hasShownTutorial;
		}

		/// <summary>
		/// Indicates whether the ChefStore discount tutorial for ChefBucks has been shown already
		/// </summary>
		public bool HasShownChefStoreDiscountTutorial()
		{
			bool hasShownTutorial = false;
			if(SCTutorialManager.Instance().IsTutorialStepCompleted(9500))
			{
				hasShownTutorial = true;
			}
			return hasShownTutorial;
		}

		/// <summary>
		/// True once step 9600 is completed.
		/// </summary>
		public bool HasShownVIPInitialPayerTutorial()
		{
			bool hasShownTutorial = false;
			if(SCTutorialManager.Instance().IsTutorialStepCompleted(9600))
			{
				hasShownTutorial = true;
			}
			return hasShownTutorial;
		}

		/// <summary>
		/// True once step 9700 is completed.
		/// </summary>
		public bool HasShownVIPExistingPayerTutorial()
		{
			bool hasShownTutorial = false;
			if(SCTutorialManager.Instance().IsTutorialStepCompleted(9700))
			{
				hasShownTutorial = true;
			}
			return hasShownTutorial;
		}

		/// <summary>
		/// Indicates whether the pool party status board tutorial has been shown already
		/// </summary>
		private bool HasShownPoolPartyStatusBoardTutorial()
		{
			// The return value reflects the state before this call. If step 276 is current, it is
			// completed here, but this call still returns false; only later calls return true.
			bool hasShownTutorial = false;
			if(SCTutorialManager.Instance().IsTutorialStepCompleted(276))
			{
				hasShownTutorial = true;
			}
			else if(SCTutorialManager.Instance().GetIsTutorialActive() && 
				SCTutorialManager.Instance().GetCurrentTutorialNumber() == 276)
			{
				SCTutorialManager.Instance().TutorialStepCompleted();
			}
			return hasShownTutorial;
		}

		/// <summary>
		/// Indicates whether the pool party status dialog tutorial has been shown already
		/// </summary>
		public bool HasShownPoolPartyStatusDialogTutorial()
		{
			bool hasShownTutorial = false;
			if(SCTutorialManager.Instance().IsTutorialStepCompleted(277))
			{
				hasShownTutorial = true;
			}
			return hasShownTutorial;
		}

		/// <summary>
		/// True only while a tutorial is active and step 273 is current.
		/// </summary>
		public bool IsShowingRecipePickTutorial()
		{
			bool isShowing = false;
			if(SCTutorialManager.Instance().GetIsTutorialActive() && 
			   SCTutorialManager.Instance().GetCurrentTutorialNumber() == 273)
			{
				isShowing = true;
			}
			return isShowing;
		}

		/// <summary>
		/// True only while a tutorial is active and step 278 is current.
		/// </summary>
		public bool IsShowingRecipeFillTutorial()
		{
			bool isShowing = false;
			if(SCTutorialManager.Instance().GetIsTutorialActive() && 
			   SCTutorialManager.Instance().GetCurrentTutorialNumber() == 278)
			{
				isShowing = true;
			}
			return isShowing;
		}

		/// <summary>
		/// Shows the pool party tutorial.
		/// </summary>
		public void ShowPoolPartyTutorial()
		{
			if(!SCTutorialManager.Instance().IsTutorialStepCompleted(271))
			{
				SCTutorialManager.Instance().ShowTutorialStep(271);
			}
		}

		/// <summary>
		/// Shows the chef store discount tutorial
		/// </summary>
		public void ShowChefStoreDiscountTutorial()
		{
			if(!SCTutorialManager.Instance().IsTutorialStepCompleted(9500))
			{
				SCTutorialManager.Instance().ShowTutorialStep(9500);
			}
		}

		/// <summary>
		/// Shows the VIP initial payer tutorial.
		/// </summary>
		public void ShowVIPInitialPayerTutorial()
		{
			// Skipped once step 9600 or step 9701 is completed. Otherwise the VIP manager's
			// tutorial flag is set first, then step 9600 is shown.
			if(!SCTutorialManager.Instance().IsTutorialStepCompleted(9600) && 
				!SCTutorialManager.Instance().IsTutorialStepCompleted(9701))
			{
				SCVIPManager.Instance.SetTutorialActive(true);
				SCTutorialManager.Instance().ShowTutorialStep(9600);
			}
		}

		/// <summary>
		/// Shows the VIP existing payer tutorial.
		/// </summary>
		public void ShowVIPExisitngPayerTutorial()
		{
			// Does not start a tutorial step directly. As long as step 9700 is not completed, it
			// asks the user interface scene to check for and show the VIP intro dialog.
			if(!SCTutorialManager.Instance().IsTutorialStepCompleted(9700))
			{
				SceneHandler.Instance().mUserInterfaceScene.CheckAndShowVIPSystemIntroDialog();
			}
		}

		/// <summary>
		/// No completion check is made, so step 9800 is requested on every call.
		/// </summary>
		public void ShowVIPLevelUpTutorial()
		{
			SCTutorialManager.Instance().ShowTutorialStep(9800);	
		}

		/// <summary>
		/// Shows step 273 once. IsShowingRecipePickTutorial reports it while it is current.
		/// </summary>
		public void ShowRecipePickTutorial()
		{
			if(!SCTutorialManager.Instance().IsTutorialStepCompleted(273))
			{
				SCTutorialManager.Instance().ShowTutorialStep(273);
			}
		}

		/// <summary>
		/// Shows step 278 once. IsShowingRecipeFillTutorial reports it while it is current.
		/// </summary>
		public void ShowPoolPartyRecipeFillTutorial()
		{
			if(!SCTutorialManager.Instance().IsTutorialStepCompleted(278))
			{
				SCTutorialManager.Instance().ShowTutorialStep(278);
			}
		}

		/// <summary>
		/// Shows step 274 once, only if it is not already completed.
		/// </summary>
		public void ShowPoolPartyStartPartyTutorial()
		{
			if(!SCTutorialManager.Instance().IsTutorialStepCompleted(274))
			{
				SCTutorialManager.Instance().ShowTutorialStep(274);
			}
		}
	}
}

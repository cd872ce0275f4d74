/*
 * Runs the setup for one numbered tutorial step. A single switch maps each step number to actions:
 * moving the camera, highlighting and activating world objects or UI elements, opening or closing
 * dialogs, or setting a step's OK-button animation flag. World-object cases look objects up
 * through SCGameObjectManager, by entity type and subtype or by entity id, and act on the first
 * match. UI cases fetch a dialog from SceneHandler and act only if it exists, often only if it is
 * also active. The fields mTableID, mOrderWheelID and mSoupStationID carry object ids across
 * steps; steps 1102 and 8 can fill mTableID, which later steps such as 280 read.
 */
using System;
using System.Collections.Generic;
using Neuron;
using UnityEngine;

namespace StarChef {
public partial class SCStarChefTutorials {
/// <summary>
/// Called with the tutorial step number. There is no default branch, so a number not listed returns
/// with no effect. Every case reads the singletons at the moment it runs, so its result reflects
/// the scene as it is then.
/// </summary>
public void RunStarChefTutorial (uint inTutorialNum)
{
	switch (inTutorialNum) {
	// Step 1 has no setup here, and neither do steps 40, 22, 46, 92, 9201, 9212 and 9702.
	case 1:
		break;
	// Selects the appliance that the hint system reports by passing its id to the UI scene's
	// selection handler. The id comes back as an int and is cast to the uint that the selection
	// call takes.
	case 1512: {
		int hintSystemApplianceId = SCHintSystemManager.Instance ().GetHintSystemApplianceId ();
		SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().ObjectSelectedWithID ((uint)hintSystemApplianceId);
		break;
	}
	// Only the second tutorial schema opens the table set scene; under other schemas this step
	// does nothing.
	case 1101:
		if (SCUtilities.IsTutorialSchemaType2 ()) {
			SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().ShowTableSetScene ();
		}
		break;
	case 1102:
		// The mTableID == 0 check means this runs only while no table id is cached. Once a table
		// is found, repeated runs of step 1102 leave the camera and the follow target unchanged.
		if (SCUtilities.IsTutorialSchemaType2 () && this.mTableID == 0u) {
			// The first decorative object of subtype 1 is taken as the table. If there are none,
			// mTableID stays 0 and nothing else in this branch runs.
			List<SCGameObject> gameObjectsOfEntitySubType = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType (SCGameEntityTypes.eSCGameEntityTypeDecorative, 1u, false);
			if (gameObjectsOfEntitySubType.Count > 0) {
				this.mTableID = gameObjectsOfEntitySubType [0].GetObjectID ();
				this.FocusCameraOnObject (this.mTableID);
				// Besides centring the camera, the game scene is set to keep following the table.
				SCUserInterfaceManager.Instance ().GetGameScene ().SetFollowObjectWithID (this.mTableID);
				// mInterfaceScene can be null, so the redesign cancel control is disabled only
				// when that scene exists.
				if (SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().mInterfaceScene != null) {
					SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().mInterfaceScene.EnableRedesignCancelControl (false);
				}
			}
		}
		break;
	case 1103:
		// ShowHideStoreMenuBar takes no argument, so this visibility check decides when it runs:
		// only under schema 2 and only while the menu bar is visible.
		if (SCUtilities.IsTutorialSchemaType2 () && SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().IsMenuBarVisible ()) {
			SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().ShowHideStoreMenuBar ();
		}
		break;
	case 8: {
		// Under schema 2 the table id is re-read from the first decorative subtype-1 object and
		// replaces any cached value. Under other schemas, the id cached by an earlier step is used
		// as is.
		if (SCUtilities.IsTutorialSchemaType2 ()) {
			List<SCGameObject> gameObjectsOfEntitySubType2 = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType (SCGameEntityTypes.eSCGameEntityTypeDecorative, 1u, false);
			if (gameObjectsOfEntitySubType2.Count > 0) {
				this.mTableID = gameObjectsOfEntitySubType2 [0].GetObjectID ();
			}
		}
		SCGameObject gameObjectFromId = SCGameObjectManager.Instance.GetGameObjectFromId (this.mTableID);
		// Points are set up only when the table does not already need points collected; otherwise
		// the coin and XP values are left as they are.
		if (!gameObjectFromId.PointsNeedToBeCollected ()) {
			gameObjectFromId.SetShowPointsToBeCollected (true);
			uint currentLevelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber ();
			uint goalXP = SCGameLevelConfigManager.Instance ().GetDetailsOfLevel (currentLevelNumber).GetGoalXP ();
			int xpCount = SCUserDetailsManager.Instance.GetXpCount ();
			// The first argument is 2, and the XP value is the gap to the level goal plus 2.
			// Example: a goal of 100 XP with 90 XP earned gives 100 - 90 + 2 = 12.
			gameObjectFromId.UpdateCoinsAndXpValueForTable (2u, goalXP - (uint)xpCount + 2u);
		}
		// RestoreActiveState(false) runs before HighlightObject and ActivateObject, the same order
		// used by most world-object steps in this switch.
		this.FocusCameraOnObject (this.mTableID);
		this.RestoreActiveState (false);
		this.HighlightObject (this.mTableID, true);
		this.ActivateObject (this.mTableID);
		break;
	}
	case 11:
		if (SCUtilities.IsTutorialSchemaType2 ()) {
			// After a one-second LeanTween delayed call, CheckAlreadyPlacedAnOrder runs; this
			// happens only under schema 2.
			LeanTween.delayedCall (1f, new Action (this.CheckAlreadyPlacedAnOrder));
		}
		break;
	// Four step numbers share the same focus and highlight, using whatever object id mOrderWheelID
	// holds when the step runs.
	case 12:
	case 29:
	case 41:
	case 284:
		this.FocusCameraOnObject (this.mOrderWheelID);
		this.HighlightObject (this.mOrderWheelID, true);
		break;
	case 287: {
		// The order view is looked up by scene type, and nothing is highlighted if it is not
		// loaded. The arrow on the details panel is added only under schema 2; the serve button
		// animation is added under every schema.
		OrderViewScene dialogScene = SceneHandler.Instance ().GetDialogScene<OrderViewScene> (SceneHandler.SceneType.OrderViewScene);
		if (dialogScene != null) {
			if (SCUtilities.IsTutorialSchemaType2 ()) {
				this.HighlightUIElement (dialogScene.mOrderDetailsPanelHolder, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, true, 5202u, 5059u, 0u, 0u);
			}
			this.HighlightUIElement (dialogScene.mOrderServeButtonTag.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, true, 5202u, 5059u, 0u, 0u);
		}
		break;
	}
	// Hides the order view close button and highlights the orders; step 9210 reverses both
	// settings.
	case 13:
		SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().ShowOrderViewClose (false);
		SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().HighlightOrderViewOrders (true);
		break;
	// Restores the close button and clears the order highlight from step 13. It then closes the
	// order view only if the view is loaded and active, so a dialog that is already closed gets no
	// second close call.
	case 9210: {
		SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().ShowOrderViewClose (true);
		SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().HighlightOrderViewOrders (false);
		OrderViewScene dialogScene2 = SceneHandler.Instance ().GetDialogScene<OrderViewScene> (SceneHandler.SceneType.OrderViewScene);
		if (dialogScene2 != null && dialogScene2.gameObject.activeSelf) {
			dialogScene2.OnClickCloseButton ();
		}
		break;
	}
	case 40:
		break;
	// Same actions as step 13; step 9211 is its counterpart.
	case 42:
		SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().ShowOrderViewClose (false);
		SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().HighlightOrderViewOrders (true);
		break;
	// Same actions as step 9210; reverses step 42.
	case 9211: {
		SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().ShowOrderViewClose (true);
		SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().HighlightOrderViewOrders (false);
		OrderViewScene dialogScene3 = SceneHandler.Instance ().GetDialogScene<OrderViewScene> (SceneHandler.SceneType.OrderViewScene);
		if (dialogScene3 != null && dialogScene3.gameObject.activeSelf) {
			dialogScene3.OnClickCloseButton ();
		}
		break;
	}
	// Uses the table id cached earlier by step 1102 or 8 and does not move the camera.
	case 280:
		this.HighlightObject (this.mTableID, true);
		this.ActivateObject (this.mTableID);
		break;
	case 286: {
		// A return of 0 is treated as no table, and the step does nothing. Any other value is used
		// as the object id to focus, highlight and activate.
		uint registeredRestaurantTableWithPoints = SCRestaurentManager.Instance.GetRegisteredRestaurantTableWithPoints ();
		if (registeredRestaurantTableWithPoints > 0u) {
			this.FocusCameraOnObject (registeredRestaurantTableWithPoints);
			this.HighlightObject (registeredRestaurantTableWithPoints, true);
			this.ActivateObject (registeredRestaurantTableWithPoints);
		}
		break;
	}
	// Restores the active state, then highlights and activates mSoupStationID without moving the
	// camera. Steps 23, 27 and 283 add a camera focus to the same actions.
	case 15:
	case 44:
		this.RestoreActiveState (false);
		this.HighlightObject (this.mSoupStationID, true);
		this.ActivateObject (this.mSoupStationID);
		break;
	case 16: {
		// Highlights three parts of the first ingredient tag and places an arrow on the first
		// ingredient in the cook details. Element 0 is indexed directly, so at least one
		// ingredient tag and one ingredient entry must exist.
		RecipeCookScene dialogScene4 = SceneHandler.Instance ().GetDialogScene<RecipeCookScene> (SceneHandler.SceneType.RecipeCookScene);
		if (dialogScene4 != null) {
			this.HighlightUIElement (dialogScene4.m_RecipeIngrediantTags [0].m_IngrediantAddButton.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, true, 15018u, 4450u, 4172u, 5172u);
			this.HighlightUIElement (dialogScene4.m_RecipeIngrediantTags [0].m_IngrediantKartImage.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, true, 15018u, 4450u, 4172u, 4172u);
			this.HighlightUIElement (dialogScene4.m_RecipeIngrediantTags [0].m_IngrediantHaveValueText.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, true, 15018u, 4450u, 4172u, 6171u);
			this.HighlightUIElement (dialogScene4.m_RecipeCookDetailsTags.m_Ingrediant [0].gameObject, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, true, 15018u, 4450u, 4172u, 0u);
		}
		break;
	}
	// Hides the recipe scene close button and highlights its ingredients; step 1700 clears the
	// highlight.
	case 17:
		SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().ShowRecipeSceneClose (false);
		SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().HighlightRecipeSceneIngredients (true);
		break;
	// Keeps the close button hidden and clears the ingredient highlight. If the recipe scene is
	// active, it then sets the start scale and the show and hide durations, and finally sends
	// button action 5140 to the scene.
	case 1700: {
		SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().ShowRecipeSceneClose (false);
		SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().HighlightRecipeSceneIngredients (false);
		RecipeCookScene dialogScene5 = SceneHandler.Instance ().GetDialogScene<RecipeCookScene> (SceneHandler.SceneType.RecipeCookScene);
		if (dialogScene5 != null && dialogScene5.gameObject.activeSelf) {
			// The scale and durations are set before HandleButtonAction, so they are already in
			// place when that call runs.
			dialogScene5.SetDialogShowStartScale (0.001f);
			dialogScene5.SetShowAnimDuration (1.5f);
			dialogScene5.SetHideAnimDuration (1f);
			dialogScene5.HandleButtonAction (5140);
		}
		break;
	}
	case 1702:
		// Under schema 2 only, restores the active state, then focuses on, highlights and
		// activates the first store object of subtype 1. Step 18 does the same under every schema
		// and adds a walking character.
		if (SCUtilities.IsTutorialSchemaType2 ()) {
			List<SCGameObject> gameObjectsOfEntitySubType3 = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType (SCGameEntityTypes.eSCGameEntityTypeStore, 1u, false);
			if (gameObjectsOfEntitySubType3.Count > 0) {
				SCGameObject scgameObject = gameObjectsOfEntitySubType3 [0];
				this.FocusCameraOnObject (scgameObject.GetObjectID ());
				this.RestoreActiveState (false);
				this.HighlightObject (scgameObject.GetObjectID (), true);
				this.ActivateObject (scgameObject.GetObjectID ());
			}
		}
		break;
	case 18: {
		List<SCGameObject> gameObjectsOfEntitySubType4 = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType (SCGameEntityTypes.eSCGameEntityTypeStore, 1u, false);
		if (gameObjectsOfEntitySubType4.Count > 0) {
			SCGameObject scgameObject2 = gameObjectsOfEntitySubType4 [0];
			this.FocusCameraOnObject (scgameObject2.GetObjectID ());
			this.RestoreActiveState (false);
			this.HighlightObject (scgameObject2.GetObjectID (), true);
			this.ActivateObject (scgameObject2.GetObjectID ());
			// Creates a new render element as a child of the store, 108 by 194 in size and 20
			// above the store in z order. It then loads a walk animation onto the element and
			// moves it across the store's frame.
			CRenderElement renderElementRef = scgameObject2.GetRenderElementRef ();
			CRect frame = renderElementRef.GetFrame ();
			CSize count = CGeometry.CSizeMake (108f, 194f);
			CRenderElement crenderElement = new GameObject ().AddComponent<CRenderElement> ();
			// The start point is in the store's frame: x = width/2 + 108 * 1.2 = width/2 + 129.6
			// and y = height - 194. For a 300 by 400 frame, that gives (279.6, 206).
			CRect rect = CGeometry.CRectMake (frame.size.width / 2f + count.width * 1.2f, frame.size.height - count.height * 1f, count.width, count.height);
			crenderElement.SetFrame (rect, false);
			crenderElement.SetZOrder (renderElementRef.ZOrder + 20);
			crenderElement.SetColor (SCDefaults.SC_CLEAR_COLOR);
			crenderElement.SetTag (51011);
			renderElementRef.AddChild (crenderElement, false);
			CAnimatorHelper scanimatorHelper = SCSchemaManager.Instance.LoadAnimationForElement (crenderElement, SCUserInterfaceManager.Instance ().GetGameScene ().renderScene, "fortuneguy/m_bart_walk", string.Empty, "assets/images/character/male/bart", true, 1, null);
			scanimatorHelper.AlwaysPlay = true;
			// The end point is x = width/2 - 108 * 0.8 = width/2 - 86.4 at the same y, so the move
			// is horizontal and 129.6 + 86.4 = 216 units long.
			CPoint origin = CGeometry.CPointMake (frame.size.width / 2f - count.width * 0.8f, frame.size.height - count.height * 1f);
			// Duration is distance divided by the waiter walk speed. At 108 units per second, the
			// 216-unit walk takes 2 seconds.
			float duration = CGeometry.CDistanceBetweenPoints (rect.origin, origin) / SCDefaults.SC_WAITER_WALK_SPEED;
			CMoveAnimation cmoveAnimation = new CMoveAnimation ();
			cmoveAnimation.Init (duration, origin);
			cmoveAnimation.SetHandlerTarget (this);
			// BartMovedToDest on this object is set as the handler for when the move ends, so any
			// follow-up to the walk is done there.
			cmoveAnimation.SetAnimationDidEndSelector (new AniamtionHandler (this.BartMovedToDest));
			crenderElement.AddAnimation (cmoveAnimation);
			// Both local references are released only after the animation has been added to the
			// element and the element has been added to the store.
			cmoveAnimation.Release ();
			crenderElement.Release ();
		}
		break;
	}
	case 22:
		break;
	// Unlike steps 15 and 44, these also centre the camera on mSoupStationID before highlighting
	// it.
	case 23:
	case 27:
	case 283:
		this.FocusCameraOnObject (this.mSoupStationID);
		this.RestoreActiveState (false);
		this.HighlightObject (this.mSoupStationID, true);
		this.ActivateObject (this.mSoupStationID);
		break;
	case 1121:
		// The schema 2 form of step 24: hides the recipe scene close button and highlights the
		// cook button and cook text.
		if (SCUtilities.IsTutorialSchemaType2 ()) {
			RecipeCookScene dialogScene6 = SceneHandler.Instance ().GetDialogScene<RecipeCookScene> (SceneHandler.SceneType.RecipeCookScene);
			if (dialogScene6 != null) {
				dialogScene6.m_RecipeCookSceneTags.m_CloseButton.SetActive (false);
				this.HighlightUIElement (dialogScene6.m_RecipeCookDetailsTags.m_CookButton.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, true, 15018u, 4450u, 5151u, 0u);
				this.HighlightUIElement (dialogScene6.m_RecipeCookDetailsTags.m_CookText.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, true, 15018u, 4450u, 6151u, 0u);
			}
		}
		break;
	// Same actions as step 1121, without the schema check.
	case 24: {
		RecipeCookScene dialogScene7 = SceneHandler.Instance ().GetDialogScene<RecipeCookScene> (SceneHandler.SceneType.RecipeCookScene);
		if (dialogScene7 != null) {
			dialogScene7.m_RecipeCookSceneTags.m_CloseButton.SetActive (false);
			this.HighlightUIElement (dialogScene7.m_RecipeCookDetailsTags.m_CookButton.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, true, 15018u, 4450u, 5151u, 0u);
			this.HighlightUIElement (dialogScene7.m_RecipeCookDetailsTags.m_CookText.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, true, 15018u, 4450u, 6151u, 0u);
		}
		break;
	}
	// The schema 2 form of step 25: hides the close button and highlights the speed-up button
	// holder.
	case 1122:
		if (SCUtilities.IsTutorialSchemaType2 ()) {
			RecipeCookScene dialogScene8 = SceneHandler.Instance ().GetDialogScene<RecipeCookScene> (SceneHandler.SceneType.RecipeCookScene);
			if (dialogScene8 != null) {
				dialogScene8.m_RecipeCookSceneTags.m_CloseButton.SetActive (false);
				this.HighlightUIElement (dialogScene8.m_RecipeCookTags.m_SpeedupButtonHolder, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, true, 15018u, 4140u, 4144u, 6030u);
			}
		}
		break;
	case 25: {
		RecipeCookScene dialogScene9 = SceneHandler.Instance ().GetDialogScene<RecipeCookScene> (SceneHandler.SceneType.RecipeCookScene);
		if (dialogScene9 != null) {
			dialogScene9.m_RecipeCookSceneTags.m_CloseButton.SetActive (false);
			this.HighlightUIElement (dialogScene9.m_RecipeCookTags.m_SpeedupButtonHolder, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, true, 15018u, 4140u, 4144u, 6030u);
		}
		break;
	}
	case 31: {
		// The goal highlight is shown only when the star-up goal dialog is loaded and active.
		StarUpGoalDialog dialogScene10 = SceneHandler.Instance ().GetDialogScene<StarUpGoalDialog> (SceneHandler.SceneType.StarUpGoalDialog);
		if (dialogScene10 != null && dialogScene10.gameObject.activeSelf) {
			dialogScene10.ShowGoalHighlight ();
		}
		break;
	}
	case 32:
		// mUserInterfaceScene can be null; when it is, both the store element animation and the
		// store button arrow are skipped.
		if (SceneHandler.Instance ().mUserInterfaceScene != null) {
			this.HighlightUIElement (SceneHandler.Instance ().mUserInterfaceScene.mBottomMenuStoreElement, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, true, 1002u, 4339u, 0u, 0u);
			this.HighlightUIElement (SceneHandler.Instance ().mUserInterfaceScene.mBottomMenuStoreButton.gameObject, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, true, 1002u, 5010u, 0u, 0u);
		}
		break;
	case 45:
		SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().ShowRecipeSceneClose (false);
		// Sets the flag on step 45's own details so its OK button animates. Steps 90, 123, 9202
		// and 135 set the same flag on their own details.
		SCTutorialManager.Instance ().GetDetailsOfTutorial (45u).mShouldAnimateOkButton = true;
		break;
	case 46:
		break;
	case 9212:
		break;
	// Focuses on and follows the first farm item of subtype 1, activates every farm item, and
	// opens the crop status for at most one crop.
	case 53: {
		this.RestoreActiveState (false);
		List<SCGameObject> gameObjectsOfEntitySubType5 = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType (SCGameEntityTypes.eSCGameEntityTypeFarmItems, 1u, false);
		int count2 = gameObjectsOfEntitySubType5.Count;
		if (count2 > 0) {
			this.FocusCameraOnObject (gameObjectsOfEntitySubType5 [0].GetObjectID ());
			SCUserInterfaceManager.Instance ().GetGameScene ().SetFollowObjectWithID (gameObjectsOfEntitySubType5 [0].GetObjectID ());
			// cropStatusShown stops the loop from opening the status UI for a second farm item
			// once one has been shown.
			bool cropStatusShown = false;
			foreach (SCGameObject scgameObject3 in gameObjectsOfEntitySubType5) {
				this.ActivateObject (scgameObject3.GetObjectID ());
				// Only the first sub-object of each farm item is checked, and only if the item has
				// any sub-objects.
				if (!cropStatusShown && scgameObject3.GetSubObjects ().Count > 0) {
					SCGameObject gameObjectFromId2 = SCGameObjectManager.Instance.GetGameObjectFromId (scgameObject3.GetSubObjects () [0]);
					if (gameObjectFromId2 != null) {
						SCGameEntity gameEntityRef = gameObjectFromId2.GetGameEntityRef ();
						// A crop qualifies while its object state is below the entity's harvest
						// state and its design state is not collect-product. Example: state 1 with
						// harvest state 3 qualifies, while state 3 does not.
						if (gameEntityRef != null && (int)gameObjectFromId2.GetObjectState () < gameEntityRef.GetHarvestState () && gameObjectFromId2.GetObjectDesignState () != SCGameObjectDesignStates.eSCGameObjectStateCollectProduct) {
							SCUserInterfaceManager.Instance ().ShowCropStatusUIWithID (scgameObject3.GetSubObjects () [0]);
							cropStatusShown = true;
						}
					}
				}
			}
			// Dialog 15019 is fetched by number after the loop, which may have opened it, and is
			// moved only if it is loaded and active.
			CropStatusScene dialogScene11 = SceneHandler.Instance ().GetDialogScene<CropStatusScene> (15019);
			if (dialogScene11 != null && dialogScene11.gameObject.activeSelf) {
				SCGameEntity gameEntityRef2 = gameObjectsOfEntitySubType5 [0].GetGameEntityRef ();
				// The first farm item's entity is cast to SCTiledGameEntity to read its tile
				// dimension, which sets the offset.
				CSize dimension = ((SCTiledGameEntity)gameEntityRef2).GetDimension ();
				// The offset is 10 times the width and 3 times the height. Example: a 2 by 3 item
				// adds 20 to the dialog's local x and 9 to its local y.
				CPoint cpoint = CGeometry.CPointMake (dimension.width * 10f, dimension.height * 3f);
				Vector3 localPosition = dialogScene11.transform.localPosition;
				localPosition.x += cpoint.x;
				localPosition.y += cpoint.y;
				dialogScene11.transform.localPosition = localPosition;
			}
		}
		break;
	}
	// Like step 53 without following, crop status or the dialog offset: it focuses on the first
	// farm item and activates every farm item.
	case 54: {
		this.RestoreActiveState (false);
		List<SCGameObject> gameObjectsOfEntitySubType6 = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType (SCGameEntityTypes.eSCGameEntityTypeFarmItems, 1u, false);
		int count3 = gameObjectsOfEntitySubType6.Count;
		if (count3 > 0) {
			this.FocusCameraOnObject (gameObjectsOfEntitySubType6 [0].GetObjectID ());
			foreach (SCGameObject scgameObject4 in gameObjectsOfEntitySubType6) {
				this.ActivateObject (scgameObject4.GetObjectID ());
			}
		}
		break;
	}
	// Focuses on and highlights mSoupStationID without restoring the active state or activating
	// the object.
	case 61:
		this.FocusCameraOnObject (this.mSoupStationID);
		this.HighlightObject (this.mSoupStationID, true);
		break;
	case 65: {
		// Takes the first special object of subtype 1, loads the bounce guide animation on its
		// render element, then activates, focuses on and highlights it.
		List<SCGameObject> gameObjectsOfEntitySubType7 = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType (SCGameEntityTypes.eSCGameEntityTypeSpecial, 1u, false);
		if (gameObjectsOfEntitySubType7.Count > 0) {
			SCGameObject scgameObject5 = gameObjectsOfEntitySubType7 [0];
			SCSchemaManager.Instance.LoadGuideAnimationForElement (scgameObject5.GetRenderElementRef (), "guide/attribute_tutorial_bounce", false, null);
			this.ActivateObject (scgameObject5.GetObjectID ());
			this.FocusCameraOnObject (scgameObject5.GetObjectID ());
			this.HighlightObject (scgameObject5.GetObjectID (), true);
		}
		break;
	}
	case 1004:
		SCGameObjectManager.Instance.ShowRestaurentNameInBoard (true);
		break;
	// Places an arrow on the social button, skipped when the UI scene is not loaded; step 251 does
	// the same.
	case 81:
		if (SceneHandler.Instance ().mUserInterfaceScene != null) {
			this.HighlightUIElement (SceneHandler.Instance ().mUserInterfaceScene.mSocialButton.gameObject, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, true, 0u, 5649u, 0u, 0u);
		}
		break;
	case 84: {
		// The chef circle list arrow is shown only when that scene is loaded and active.
		ChefCircleScene dialogScene12 = SceneHandler.Instance ().GetDialogScene<ChefCircleScene> (SceneHandler.SceneType.ChefCircleScene);
		if (dialogScene12 != null && dialogScene12.gameObject.activeSelf) {
			dialogScene12.ShowListElementArrowHighlight ();
		}
		break;
	}
	// Two separate lookups: the home control on the neighbour HUD held by SceneHandler is
	// highlighted, and animations are removed from the home button of HUD dialog 1003 if that
	// dialog is active. Either part can run without the other.
	case 86: {
		if (SceneHandler.Instance ().mNeighbourMenuHud != null) {
			NeighbourMenuHud mNeighbourMenuHud = SceneHandler.Instance ().mNeighbourMenuHud;
			this.HighlightUIElement (mNeighbourMenuHud.mMenuHudHomeControl.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, true, 1003u, 2077u, 0u, 0u);
		}
		NeighbourMenuHud dialogScene13 = SceneHandler.Instance ().GetDialogScene<NeighbourMenuHud> (1003);
		if (dialogScene13 != null && dialogScene13.gameObject.activeSelf) {
			dialogScene13.RemoveAllAnimationFromHomeButton ();
		}
		break;
	}
	case 90:
		SCTutorialManager.Instance ().GetDetailsOfTutorial (90u).mShouldAnimateOkButton = true;
		break;
	// This HighlightUIElement overload identifies the element by numbers rather than by a
	// GameObject; steps 9203 and 253 use it as well.
	case 91:
		this.HighlightUIElement (15029u, 60402u, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, true, 1u, 9485u);
		break;
	case 92:
		break;
	case 9201:
		break;
	case 9202:
		SCTutorialManager.Instance ().GetDetailsOfTutorial (9202u).mShouldAnimateOkButton = true;
		break;
	case 9203:
		this.HighlightUIElement (15029u, 9037u, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, true, 10049u, 0u);
		break;
	// Places an arrow on the star-up goal button in the top menu, skipped when the top menu is
	// null.
	case 116:
		if (SceneHandler.Instance ().mTopMenu != null) {
			this.HighlightUIElement (SceneHandler.Instance ().mTopMenu.mStarUpGoalBtn.gameObject, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, true, 1001u, 5582u, 0u, 0u);
		}
		break;
	case 119: {
		SpecialObjectUIScene dialogScene15 = SceneHandler.Instance ().GetDialogScene<SpecialObjectUIScene> (SceneHandler.SceneType.SpecialObjectUIScene);
		if (dialogScene15 != null) {
			this.HighlightUIElement (dialogScene15.m_CloseBtn.gameObject, SCTutHighlightTypes.eSCTutUIElementGlowHighlight, true, 17003u, 5687u, 0u, 0u);
		}
		break;
	}
	case 120:
		SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().BringRedesignButtonToFront (true);
		break;
	// On iPad the arrow targets m_CartBg with 4623; on other devices it targets m_CartBgControl
	// with 10347. IsDeviceIPad is read once for each choice. Cover flow is then turned off and the
	// scene's current state is saved.
	case 121: {
		RecipeCookScene dialogScene16 = SceneHandler.Instance ().GetDialogScene<RecipeCookScene> (SceneHandler.SceneType.RecipeCookScene);
		if (dialogScene16 != null && dialogScene16.gameObject.activeSelf) {
			this.HighlightUIElement (dialogScene16.m_RecipeCookSceneTags.m_CartControl, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, true, 15018u, 4140u, 5623u, 0u);
			this.HighlightUIElement (SCUtilities.IsDeviceIPad () ? dialogScene16.m_RecipeCookSceneTags.m_CartBg : dialogScene16.m_RecipeCookSceneTags.m_CartBgControl, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, true, 15018u, 4140u, SCUtilities.IsDeviceIPad () ? 4623u : 10347u, 0u);
			dialogScene16.SetCoverFlowStateForTutorial (false);
			dialogScene16.SaveCurrentState ();
		}
		break;
	}
	// The servings buttons are shown before the arrow is placed on their background.
	case 122: {
		RecipeCookScene dialogScene17 = SceneHandler.Instance ().GetDialogScene<RecipeCookScene> (SceneHandler.SceneType.RecipeCookScene);
		if (dialogScene17 != null && dialogScene17.gameObject.activeSelf) {
			dialogScene17.ShowServingsButtons ();
			this.HighlightUIElement (dialogScene17.m_RecipeCookDetailsTags.m_ServingsBg, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, true, 15018u, 4450u, 4456u, 0u);
		}
		break;
	}
	case 123:
		SCTutorialManager.Instance ().GetDetailsOfTutorial (123u).mShouldAnimateOkButton = true;
		break;
	// Places an arrow on the cart ingredient panel only when the ingredients scene is active.
	case 125: {
		IngredientsScene dialogScene18 = SceneHandler.Instance ().GetDialogScene<IngredientsScene> (SceneHandler.SceneType.IngredientsScene);
		if (dialogScene18 != null && dialogScene18.gameObject.activeSelf) {
			this.HighlightUIElement (dialogScene18.mCartIngredientPanel, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, true, 15017u, 4986u, 4568u, 4564u);
		}
		break;
	}
	case 1002:
		SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().AskUserToEnterRestaurantName ();
		break;
	// Sends the tutorial event, then opens the star-up goal dialog; step 162 opens the same dialog
	// without the event.
	case 201:
		SCEventManager.Instance.SendTutorialEvent(SCEventNames.T7_SEVENTH_LEVEL_TUTORIAL_BBQ_COMPL, string.Empty);
		SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().ShowStarUpGoalDialogUI (true);
		break;
	// Steps 130 and 131 both focus the camera on the first store object of subtype 3.
	case 130:
	case 131: {
		List<SCGameObject> gameObjectsOfEntitySubType8 = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType (SCGameEntityTypes.eSCGameEntityTypeStore, 3u, false);
		if (gameObjectsOfEntitySubType8.Count > 0) {
			SCGameObject scgameObject6 = gameObjectsOfEntitySubType8 [0];
			this.FocusCameraOnObject (scgameObject6.GetObjectID ());
		}
		break;
	}
	// Food trucks are found by an entity id equal to the current food truck type. The first one is
	// cast to SCVehicle, and the camera focuses on and follows it.
	case 133: {
		List<SCGameObject> foodTrucks = SCGameObjectManager.Instance.GetGameObjectsOfEntityId ((uint)SCFoodTruckManager.Instance.GetCurrentFoodTruckType ());
		if (foodTrucks.Count > 0) {
			SCVehicle scvehicle = (SCVehicle)foodTrucks [0];
			if (scvehicle != null) {
				this.FocusCameraOnObject (scvehicle.GetObjectID ());
				SCUserInterfaceManager.Instance ().GetGameScene ().SetFollowObjectWithID (scvehicle.GetObjectID ());
			}
		}
		break;
	}
	// Unlike the other OK-button steps, this one checks the step details for null before setting
	// the flag.
	case 135: {
		SCTutorialStep detailsOfTutorial = SCTutorialManager.Instance ().GetDetailsOfTutorial (135u);
		if (detailsOfTutorial != null) {
			detailsOfTutorial.mShouldAnimateOkButton = true;
		}
		break;
	}
	// Sets the game scene to follow the first object with entity id 6022 without a separate camera
	// focus.
	case 141: {
		List<SCGameObject> deliveryGuys = SCGameObjectManager.Instance.GetGameObjectsOfEntityId (6022u);
		if (deliveryGuys.Count > 0) {
			SCGameObject deliveryGuy = deliveryGuys [0];
			if (deliveryGuy != null) {
				SCUserInterfaceManager.Instance ().GetGameScene ().SetFollowObjectWithID (deliveryGuy.GetObjectID ());
			}
		}
		break;
	}
	// If the order-now scene is active, calls SetCashToZero and hides its close button before
	// highlighting the find control.
	case 144: {
		OrderNowScene dialogScene19 = SceneHandler.Instance ().GetDialogScene<OrderNowScene> (SceneHandler.SceneType.OrderNowScene);
		if (dialogScene19 != null && dialogScene19.gameObject.activeSelf) {
			dialogScene19.SetCashToZero ();
			dialogScene19.HideCloseButtonForTutorial ();
			this.HighlightUIElement (dialogScene19.mFindControl.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, true, 15048u, 10494u, 0u, 0u);
		}
		break;
	}
	// Focuses on and follows the first object with entity id 10107.
	case 151: {
		List<SCGameObject> cateringVans = SCGameObjectManager.Instance.GetGameObjectsOfEntityId (10107u);
		if (cateringVans.Count > 0) {
			SCGameObject cateringVan = cateringVans [0];
			uint objectID = cateringVan.GetObjectID ();
			this.FocusCameraOnObject (objectID);
			SCUserInterfaceManager.Instance ().GetGameScene ().SetFollowObjectWithID (objectID);
		}
		break;
	}
	// The camera focuses on the first actor of subtype 11.
	case 153: {
		List<SCGameObject> caterers = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType (SCGameEntityTypes.eSCGameEntityTypeActor, 11u, false);
		if (caterers.Count > 0) {
			SCGameObject caterer = caterers [0];
			uint objectID = caterer.GetObjectID ();
			this.FocusCameraOnObject (objectID);
		}
		break;
	}
	case 154:
		this.FocusCameraOnObject (0u);
		break;
	case 162:
		SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().ShowStarUpGoalDialogUI (true);
		break;
	// Places an arrow on the newsletter button when the UI scene is loaded.
	case 183:
		if (SceneHandler.Instance ().mUserInterfaceScene != null) {
			this.HighlightUIElement (SceneHandler.Instance ().mUserInterfaceScene.mNewsLetterButton.gameObject, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, true, 0u, 2005u, 0u, 0u);
		}
		break;
	// Mail box dialog 30022 receives the step number, but only when the dialog is loaded and
	// active.
	case 184: {
		MailBoxDialog dialogScene20 = SceneHandler.Instance ().GetDialogScene<MailBoxDialog> (30022);
		if (dialogScene20 != null && dialogScene20.gameObject.activeSelf) {
			dialogScene20.UpdateMailBoxForTutorialBegin (inTutorialNum);
		}
		break;
	}
	// Steps 353 to 355 each restore the active state with true, then pass their own number to
	// academy dialog 50003. The cast is direct, so dialog 50003 must be an AcademyUIScene.
	case 353: {
		this.RestoreActiveState (true);
		AcademyUIScene acadery = (AcademyUIScene)SceneHandler.Instance ().GetDialogScene (50003);
		if (acadery != null) {
			acadery.UpdateUIForTutorial (353);
		}
		break;
	}
	case 354: {
		this.RestoreActiveState (true);
		AcademyUIScene acadery2 = (AcademyUIScene)SceneHandler.Instance ().GetDialogScene (50003);
		if (acadery2 != null) {
			acadery2.UpdateUIForTutorial (354);
		}
		break;
	}
	case 355: {
		this.RestoreActiveState (true);
		AcademyUIScene acadery3 = (AcademyUIScene)SceneHandler.Instance ().GetDialogScene (50003);
		if (acadery3 != null) {
			acadery3.UpdateUIForTutorial (355);
		}
		break;
	}
	// Steps 363 to 365 follow the same pattern with workshop dialog 50005, which must be a
	// WorkshopUIScene.
	case 363: {
		this.RestoreActiveState (true);
		WorkshopUIScene workshopy = (WorkshopUIScene)SceneHandler.Instance ().GetDialogScene (50005);
		if (workshopy != null) {
			workshopy.UpdateUIForTutorial (363);
		}
		break;
	}
	case 364: {
		this.RestoreActiveState (true);
		WorkshopUIScene workshopy2 = (WorkshopUIScene)SceneHandler.Instance ().GetDialogScene (50005);
		if (workshopy2 != null) {
			workshopy2.UpdateUIForTutorial (364);
		}
		break;
	}
	case 365: {
		this.RestoreActiveState (true);
		WorkshopUIScene workshopy3 = (WorkshopUIScene)SceneHandler.Instance ().GetDialogScene (50005);
		if (workshopy3 != null) {
			workshopy3.UpdateUIForTutorial (365);
		}
		break;
	}
	// Activates and highlights the first object with entity id 10191, with no camera move.
	case 381: {
		List<SCGameObject> chefChallengeBuildings = SCGameObjectManager.Instance.GetGameObjectsOfEntityId (10191u);
		if (chefChallengeBuildings.Count > 0) {
			this.ActivateObject (chefChallengeBuildings [0].GetObjectID ());
			this.HighlightObject (chefChallengeBuildings [0].GetObjectID (), true);
		}
		break;
	}
	// Focuses on the first object with entity id 10118.
	case 212: {
		List<SCGameObject> fortuneHuts = SCGameObjectManager.Instance.GetGameObjectsOfEntityId (10118u);
		if (fortuneHuts.Count > 0) {
			SCGameObject fortuneHut = fortuneHuts [0];
			this.FocusCameraOnObject (fortuneHut.GetObjectID ());
		}
		break;
	}
	case 213:
		SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().ShowStaffsScene (1, 0u);
		break;
	// Highlights the first object with entity id 10104, then focuses on it.
	case 233: {
		List<SCGameObject> videoAds = SCGameObjectManager.Instance.GetGameObjectsOfEntityId (10104u);
		if (videoAds.Count > 0) {
			SCGameObject videoAd = videoAds [0];
			uint objectID = videoAd.GetObjectID ();
			this.HighlightObject (objectID, true);
			this.FocusCameraOnObject (objectID);
		}
		break;
	}
	// Steps 241 and 242 both use the first object with entity id 10115. Step 241 highlights and
	// focuses on it; step 242 plays its unlock animation and a sound.
	case 241: {
		DebugLog.Log ("offer wall tutorial 1");
		List<SCGameObject> offerWalls = SCGameObjectManager.Instance.GetGameObjectsOfEntityId (10115u);
		if (offerWalls.Count > 0) {
			SCGameObject offerWall = offerWalls [0];
			uint objectID = offerWall.GetObjectID ();
			this.HighlightObject (objectID, true);
			this.FocusCameraOnObject (objectID);
		}
		break;
	}
	case 242: {
		DebugLog.Log ("offer wall tutorial 2");
		List<SCGameObject> offerWalls = SCGameObjectManager.Instance.GetGameObjectsOfEntityId (10115u);
		if (offerWalls.Count > 0) {
			SCGameObject offerWall = offerWalls [0];
			uint objectID = offerWall.GetObjectID ();
			SCUserInterfaceManager.Instance ().GetGameScene ().ShowObjectUnlockAnimation ((int)objectID);
			SCAudioManager.SC_PLAY_SFX ("harp_flourish_01");
		}
		break;
	}
	case 251:
		if (SceneHandler.Instance ().mUserInterfaceScene != null) {
			this.HighlightUIElement (SceneHandler.Instance ().mUserInterfaceScene.mSocialButton.gameObject, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, true, 0u, 5649u, 0u, 0u);
		}
		break;
	// Hides the chef circle close button and adds two animation highlights that differ only in
	// their last argument.
	case 253:
		SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().ShowChefCircleSceneClose (false);
		this.HighlightUIElement (15029u, 60404u, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, true, 1u, 10043u);
		this.HighlightUIElement (15029u, 60404u, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, true, 1u, 11041u);
		break;
	// Steps 256 and 257 share entity id 1003. Step 256 focuses on the object and adds help icon 2;
	// step 257 highlights and activates it.
	case 256: {
		List<SCGameObject> soupStations = SCGameObjectManager.Instance.GetGameObjectsOfEntityId (1003u);
		if (soupStations.Count > 0) {
			SCGameObject soupStation = soupStations [0];
			uint objectID = soupStation.GetObjectID ();
			this.FocusCameraOnObject (objectID);
			SCGameObjectManager.Instance.AddHelpIcon (objectID, 2);
		}
		break;
	}
	case 257: {
		List<SCGameObject> soupStations = SCGameObjectManager.Instance.GetGameObjectsOfEntityId (1003u);
		if (soupStations.Count > 0) {
			SCGameObject soupStation = soupStations [0];
			uint objectID = soupStation.GetObjectID ();
			this.HighlightObject (objectID, true);
			this.ActivateObject (objectID);
		}
		break;
	}
	// Steps 261 and 262 differ only in the third HighlightUIElement argument, true here and false
	// in 262; both hide the close button.
	case 261: {
		RecipeCookScene dialogScene21 = SceneHandler.Instance ().GetDialogScene<RecipeCookScene> (SceneHandler.SceneType.RecipeCookScene);
		if (dialogScene21 != null && dialogScene21.gameObject.activeSelf) {
			this.HighlightUIElement (dialogScene21.m_RecipeCookSceneTags.m_HelpRequest, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, true, 15018u, 9495u, 0u, 0u);
			dialogScene21.ShowCloseButton (false);
		}
		break;
	}
	case 262: {
		RecipeCookScene dialogScene22 = SceneHandler.Instance ().GetDialogScene<RecipeCookScene> (SceneHandler.SceneType.RecipeCookScene);
		if (dialogScene22 != null && dialogScene22.gameObject.activeSelf) {
			this.HighlightUIElement (dialogScene22.m_RecipeCookSceneTags.m_HelpRequest, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, false, 15018u, 9495u, 0u, 0u);
			dialogScene22.ShowCloseButton (false);
		}
		break;
	}
	case 272: {
		List<SCGameObject> poolPartyStages = SCGameObjectManager.Instance.GetGameObjectsOfEntityId (10173u);
		if (poolPartyStages.Count > 0) {
			SCGameObject poolPartyStage = poolPartyStages [0];
			uint objectID = poolPartyStage.GetObjectID ();
			this.FocusCameraOnObject (objectID);
			SCUserInterfaceManager.Instance ().GetGameScene ().SetFollowObjectWithID (objectID);
		}
		break;
	}
	// Starts the pool party status board tutorial after a 0.6-second delay, scheduled on the game
	// scene's render element.
	case 276:
		SCUserInterfaceManager.Instance ().GetGameScene ().renderElement.PerformSelectorAfterDelay (new CSelector (this.BeginPoolPartyStatusBoardTutorial), 0.6f);
		break;
	// Focuses on and follows the first object with entity id 10180.
	case 321: {
		List<SCGameObject> communityTrucks = SCGameObjectManager.Instance.GetGameObjectsOfEntityId (10180u);
		if (communityTrucks.Count > 0) {
			SCGameObject communityTruck = communityTrucks [0];
			uint objectID = communityTruck.GetObjectID ();
			this.FocusCameraOnObject (objectID);
			SCUserInterfaceManager.Instance ().GetGameScene ().SetFollowObjectWithID (objectID);
		}
		break;
	}
	case 322:
		SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().ShowCommunityEventIntroDialog ();
		break;
	case 9702:
		break;
	// Places an arrow on the settings button when the UI scene is loaded; step 370 uses the same
	// numbers on the settings scene's Apple Music button.
	case 368:
		if (SceneHandler.Instance ().mUserInterfaceScene != null) {
			this.HighlightUIElement (SceneHandler.Instance ().mUserInterfaceScene.mSettingButton.gameObject, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, true, 0u, 2004u, 0u, 0u);
		}
		break;
	// Picks one of three localized texts. 02a is used when cloud service access is not authorized,
	// 02b when access is authorized but the catalog cannot be played, and 02c otherwise.
	// Authorization is checked first, so an unauthorized user always gets 02a.
	case 369: {
		TutorialSmallBottomDialog dialogScene23 = (TutorialSmallBottomDialog)SceneHandler.Instance ().GetDialogScene (SceneHandler.SceneType.TutorialSmallBottomDialog);
		if (dialogScene23 != null) {
			if (AppleMusic.AppleMusicManager.Instance.GetCloudServiceAuthorizationStatus () != AppleMusic.CloudServiceAuthorizationStatus.CloudServiceAuthorizationStatusAuthorized) {
				GameObject_Ext.SetText (dialogScene23.mDesc, CLocalizationManager.Instance ().GetLocalizedStringForKey ("APL_MSC_TUT_02a", string.Empty));
			} else if (!AppleMusic.AppleMusicManager.Instance.CanPlayMusicCatalog ()) {
				GameObject_Ext.SetText (dialogScene23.mDesc, CLocalizationManager.Instance ().GetLocalizedStringForKey ("APL_MSC_TUT_02b", string.Empty));
			} else {
				GameObject_Ext.SetText (dialogScene23.mDesc, CLocalizationManager.Instance ().GetLocalizedStringForKey ("APL_MSC_TUT_02c", string.Empty));
			}
		}
		break;
	}
	case 370: {
		SettingsScene dialog = (SettingsScene)SceneHandler.Instance ().GetDialogScene (SceneHandler.SceneType.SettingsScene);
		if (dialog != null) {
			this.HighlightUIElement (dialog.mAppleMusicButton.gameObject, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, true, 0u, 2004u, 0u, 0u);
		}
		break;
	}
	}
}
}
}

/*
 * Opens, reshows and closes the dialog scenes of two challenge features, and handles several store
 * and menu buttons. Almost every Show method asks SceneHandler for an existing dialog by its asset
 * bundle id and loads one with SCDialogManager.LoadDialogFor and SetupAndShowDialog only when none
 * exists; some then reshow a hidden instance with SetIsVisible(true), while others leave an
 * existing one alone. Close methods look the scene up and close it only when it is present and
 * visible. The reward pop-up runs as a chain of LeanTween callbacks:
 * ShowRevChefChallengeRewardPopUpScene slides the pop-up between mStorageFromToObj and
 * mStorageMoveToObj, then MoveRewardToChefChallengePopUpScene flies a reward image onto it before
 * the pop-up slides back and closes. Each button handler first reports its button id to the
 * tutorial handler and acts only when that call does not ask to abort.
 */
using UnityEngine;
using UnityEngine.UI;
using Neuron;

namespace StarChef
{
	public partial class UserInterfaceScene : MonoBehaviour
	{
		#region Public
	
		/// <summary>
		/// Shows the intro dialog only after three gates pass in order: the user-details check, no
		/// active tutorial, and either a running challenge event or its preview period. Failing any
		/// gate returns without loading anything.
		/// </summary>
		public void ShowRevChefChallenegeIntroDialog ()
		{
			if(!SCUserDetailsManager.Instance.CanShowRevChefChallengeIntroDialog())
			{
				return;
			}
	
			if (SCTutorialManager.Instance ().GetIsTutorialActive ()) {
				return;
			}
	
			// Either flag is enough to continue, so the intro also appears during a preview period
			// before any event is active.
			bool isActiveAchievement = SCRevChefChallengeEventManager.Instance ().HasAnyChefChallengeEvent ();
			
			bool isPreviewAhivement = SCRevChefChallengeEventManager.Instance ().IsPreviewPeriodOfChefChallengeEvent ();
	
			if (!isActiveAchievement && !isPreviewAhivement) {
				return;
			}
	
			RevChefChallengeIntroDialog achievementScene = (RevChefChallengeIntroDialog)(SceneHandler.Instance ().GetDialogScene (RevChefChallengeIntroDialog.ASSET_BUNDLE_ID));
			
			// If the intro dialog is already loaded, nothing happens, even when it is hidden; it
			// is not made visible again.
			if (achievementScene == null) {
				
				achievementScene = SCDialogManager.Instance.LoadDialogFor<RevChefChallengeIntroDialog> (RevChefChallengeIntroDialog.ASSET_BUNDLE_ID, 90);
				SCDialogManager.Instance.SetupAndShowDialog (achievementScene, 90, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, true);
			}
		}
	
		/// <summary>
		/// Unlike most Show methods here, this one reuses an existing instance by making it visible
		/// again instead of doing nothing, so a scene hidden earlier comes back with its current
		/// state.
		/// </summary>
		public void ShowRevChefChallengeScene ()
		{
			RevChefChallengeScene achievementScene = (RevChefChallengeScene)(SceneHandler.Instance ().GetDialogScene (RevChefChallengeScene.ASSET_BUNDLE_ID));
			
			if (achievementScene == null) {
				
				achievementScene = SCDialogManager.Instance.LoadDialogFor<RevChefChallengeScene> (RevChefChallengeScene.ASSET_BUNDLE_ID, 75);
				SCDialogManager.Instance.SetupAndShowDialog (achievementScene, 75, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
			} else {
				
				achievementScene.gameObject.SetIsVisible (true);
			}
		}
		
		/// <summary>
		/// Closes only a scene that is both loaded and visible; a hidden instance stays loaded.
		/// </summary>
		public void CloseRevChefChallengeScene ()
		{
			RevChefChallengeScene achievementScene = SceneHandler.Instance().GetDialogScene<RevChefChallengeScene>(RevChefChallengeScene.ASSET_BUNDLE_ID);
			if ((achievementScene != null) && (achievementScene.gameObject.IsVisible ())) {
				achievementScene.CloseDialog();
			}
		}
		
		public void ShowRevChefChallengeGoalScene (bool inShouldAnimate = true)
		{
			// An existing goal scene is left as it is; only a missing one is loaded and shown.
			RevChefChallengeGoalScene chefCalendarGoalscene = (RevChefChallengeGoalScene)(SceneHandler.Instance().GetDialogScene(RevChefChallengeGoalScene.ASSET_BUNDLE_ID));
			
			if (chefCalendarGoalscene == null) {
				
				chefCalendarGoalscene = SCDialogManager.Instance.LoadDialogFor<RevChefChallengeGoalScene>(RevChefChallengeGoalScene.ASSET_BUNDLE_ID, 77);
				SCDialogManager.Instance.SetupAndShowDialog (chefCalendarGoalscene, 77, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
			}
		}

		public void ShowRevChefChallengeRewardInfoScene ()
		{
			// Opens the reward info scene only when none is loaded; otherwise the call has no
			// effect.
			RevChefChallengeRewardInfoScene rewardInfoScene = (RevChefChallengeRewardInfoScene)(SceneHandler.Instance ().GetDialogScene (RevChefChallengeRewardInfoScene.ASSET_BUNDLE_ID));
			
			if (rewardInfoScene == null) {
				
				rewardInfoScene = SCDialogManager.Instance.LoadDialogFor<RevChefChallengeRewardInfoScene> (RevChefChallengeRewardInfoScene.ASSET_BUNDLE_ID, 75);
				SCDialogManager.Instance.SetupAndShowDialog (rewardInfoScene, 77, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
			}
		}

		public void ShowRevChefChallengeRewardCollectDialog ()
		{
			// Opens the reward collect dialog only when none is loaded.
			// MoveRewardToChefChallengePopUpScene later looks this dialog up to call
			// CheckForAnyTutorial.
			RevChefChallengeRewardCollectDialog rewardInfoScene = (RevChefChallengeRewardCollectDialog)(SceneHandler.Instance ().GetDialogScene (RevChefChallengeRewardCollectDialog.ASSET_BUNDLE_ID));
			
			if (rewardInfoScene == null) {
				
				rewardInfoScene = SCDialogManager.Instance.LoadDialogFor<RevChefChallengeRewardCollectDialog> (RevChefChallengeRewardCollectDialog.ASSET_BUNDLE_ID, 75);
				SCDialogManager.Instance.SetupAndShowDialog (rewardInfoScene, 75, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
			}
		}

		/// <summary>
		/// Opens the key bypass dialog and hands it the key counts and the three callbacks.
		/// </summary>
		public void ShowRevChefChallengeKeyBypassDialog (int totalKeyCount, int collectedKeyCount, CSelectorWithParam inSuccesSelector, CSelectorWithParam inFailSelector, CSelector inOnCloseButtonTapped)
		{
			RevChefChallengeKeyBypassDialog rewardInfoScene = (RevChefChallengeKeyBypassDialog)(SceneHandler.Instance ().GetDialogScene (RevChefChallengeKeyBypassDialog.ASSET_BUNDLE_ID));
			
			if (rewardInfoScene == null) {
				
				rewardInfoScene = SCDialogManager.Instance.LoadDialogFor<RevChefChallengeKeyBypassDialog> (RevChefChallengeKeyBypassDialog.ASSET_BUNDLE_ID, 77);
				SCDialogManager.Instance.SetupAndShowDialog (rewardInfoScene, 77, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
				// Intialize runs after SetupAndShowDialog, and only on a fresh load; when the
				// dialog is already loaded, the counts and callbacks passed here are dropped, and
				// the open dialog keeps the ones it received before.
				rewardInfoScene.Intialize (totalKeyCount, collectedKeyCount, inSuccesSelector, inFailSelector, inOnCloseButtonTapped);
			}
		}
		
		/// <summary>
		/// Opens the goal-completed scene, optionally with a day value. If the scene is already
		/// loaded, inDayValue is ignored.
		/// </summary>
		public void ShowRevChefChallengeGoalCompletedSceneWithDay (int inDayValue = 0)
		{
			RevChefChallengeGoalCompletedScene chefChallengeCompletedScene = (RevChefChallengeGoalCompletedScene)(SceneHandler.Instance().GetDialogScene(RevChefChallengeGoalCompletedScene.ASSET_BUNDLE_ID));
			
			if (chefChallengeCompletedScene == null) {
				
				chefChallengeCompletedScene = SCDialogManager.Instance.LoadDialogFor<RevChefChallengeGoalCompletedScene> (RevChefChallengeGoalCompletedScene.ASSET_BUNDLE_ID, 95);
				SCDialogManager.Instance.SetupAndShowDialog (chefChallengeCompletedScene, 95, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);

				// Only positive days are passed on; 0, the default and the value
				// ShowRevChefChallengeGoalCompletedScene uses, leaves the scene's own day
				// untouched. For example, 3 calls SetDayValue(3) and 0 skips the call.
				if (inDayValue > 0) {
					chefChallengeCompletedScene.SetDayValue (inDayValue);
				}
			}
		}
		
		/// <summary>
		/// Shorthand for opening the goal-completed scene without setting a day.
		/// </summary>
		public void ShowRevChefChallengeGoalCompletedScene ()
		{
			ShowRevChefChallengeGoalCompletedSceneWithDay (0);
		}

		public void ShowRevChefChallengeCommingSoonDialog()
		{
			// Opens the coming-soon dialog only when it is not already loaded.
			RevChefChallengeCommingSoonDialog chefChallengeEventRewardClaimScene = (RevChefChallengeCommingSoonDialog) (SceneHandler.Instance().GetDialogScene(RevChefChallengeCommingSoonDialog.ASSET_BUNDLE_ID));

			if (chefChallengeEventRewardClaimScene == null) 
			{
			
				chefChallengeEventRewardClaimScene = SCDialogManager.Instance.LoadDialogFor<RevChefChallengeCommingSoonDialog>(RevChefChallengeCommingSoonDialog.ASSET_BUNDLE_ID, 75);
				SCDialogManager.Instance.SetupAndShowDialog (chefChallengeEventRewardClaimScene, 75, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
			} 
		}

		public void ShowRevChefChallengeRewardClaimConfirmationDialog()
		{
			// Opens the claim confirmation dialog only when it is not already loaded.
			RevChefChallengeRewardClaimConfirmationDialog chefChallengeEventRewardClaimScene = (RevChefChallengeRewardClaimConfirmationDialog) (SceneHandler.Instance().GetDialogScene(RevChefChallengeRewardClaimConfirmationDialog.ASSET_BUNDLE_ID));

			if (chefChallengeEventRewardClaimScene == null) 
			{
			
				chefChallengeEventRewardClaimScene = SCDialogManager.Instance.LoadDialogFor<RevChefChallengeRewardClaimConfirmationDialog>(RevChefChallengeRewardClaimConfirmationDialog.ASSET_BUNDLE_ID, 75);
				SCDialogManager.Instance.SetupAndShowDialog (chefChallengeEventRewardClaimScene, 75, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
			}
		}
		
		public void ShowRevChefChallengeFailureScene ()
		{
			// Opens the failure scene only when it is not already loaded; an existing one is not
			// reshown.
			RevChefChallengeFailureScene chefCalendarFailureEventScene = (RevChefChallengeFailureScene)(SceneHandler.Instance().GetDialogScene(RevChefChallengeFailureScene.ASSET_BUNDLE_ID));
			if (chefCalendarFailureEventScene == null) {
				
				chefCalendarFailureEventScene = SCDialogManager.Instance.LoadDialogFor<RevChefChallengeFailureScene> (RevChefChallengeFailureScene.ASSET_BUNDLE_ID, 95);
				SCDialogManager.Instance.SetupAndShowDialog (chefCalendarFailureEventScene, 95, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
			}
		}

		public void ShowRevChefChallengeKeyCollectionDialog ()
		{
			// Opens the key collection dialog only when it is not already loaded.
			RevChefChallengeKeyCollectionDialog keyChallengeEventRewardClaimScene = (RevChefChallengeKeyCollectionDialog)(SceneHandler.Instance ().GetDialogScene (RevChefChallengeKeyCollectionDialog.ASSET_BUNDLE_ID));

			if (keyChallengeEventRewardClaimScene == null) {
				
				keyChallengeEventRewardClaimScene = SCDialogManager.Instance.LoadDialogFor<RevChefChallengeKeyCollectionDialog> (RevChefChallengeKeyCollectionDialog.ASSET_BUNDLE_ID, 75);
				SCDialogManager.Instance.SetupAndShowDialog (keyChallengeEventRewardClaimScene, 75, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
			}
		}

		public void ShowRevChefChallengeTerminatedDialog ()
		{
			// Opens the terminated dialog only when it is not already loaded.
			RevChefChallengeTerminatedDialog keyChallengeEventRewardClaimScene = (RevChefChallengeTerminatedDialog)(SceneHandler.Instance ().GetDialogScene (RevChefChallengeTerminatedDialog.ASSET_BUNDLE_ID));
			
			if (keyChallengeEventRewardClaimScene == null) {
				
				keyChallengeEventRewardClaimScene = SCDialogManager.Instance.LoadDialogFor<RevChefChallengeTerminatedDialog> (RevChefChallengeTerminatedDialog.ASSET_BUNDLE_ID, 75);
				SCDialogManager.Instance.SetupAndShowDialog (keyChallengeEventRewardClaimScene, 75, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
			}
		}

		public void ShowRevChefChallengeRewardStatusDialog ()
		{
			// Opens the reward status dialog only when it is not already loaded.
			RevChefChallengeRewardStatusDialog keyChallengeEventRewardClaimScene = (RevChefChallengeRewardStatusDialog)(SceneHandler.Instance ().GetDialogScene (RevChefChallengeRewardStatusDialog.ASSET_BUNDLE_ID));
			
			if (keyChallengeEventRewardClaimScene == null) {
				
				keyChallengeEventRewardClaimScene = SCDialogManager.Instance.LoadDialogFor<RevChefChallengeRewardStatusDialog> (RevChefChallengeRewardStatusDialog.ASSET_BUNDLE_ID, 75);
				SCDialogManager.Instance.SetupAndShowDialog (keyChallengeEventRewardClaimScene, 75, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
			}
		}

		public void ShowRevChefChallengeRewardReloadingDialog ()
		{
			// Opens the reward reloading dialog only when it is not already loaded.
			RevChefChallengeRewardReloadingDialog keyChallengeEventRewardClaimScene = (RevChefChallengeRewardReloadingDialog)(SceneHandler.Instance ().GetDialogScene (RevChefChallengeRewardReloadingDialog.ASSET_BUNDLE_ID));
			
			if (keyChallengeEventRewardClaimScene == null) {
				
				keyChallengeEventRewardClaimScene = SCDialogManager.Instance.LoadDialogFor<RevChefChallengeRewardReloadingDialog> (RevChefChallengeRewardReloadingDialog.ASSET_BUNDLE_ID, 75);
				SCDialogManager.Instance.SetupAndShowDialog (keyChallengeEventRewardClaimScene, 75, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
			}
		}

		public void ShowRevChefChallengeInactiveDialog ()
		{
			// Opens the inactive dialog only when it is not already loaded.
			RevChefChallengeInactiveDialog keyChallengeEventRewardClaimScene = (RevChefChallengeInactiveDialog)(SceneHandler.Instance ().GetDialogScene (RevChefChallengeInactiveDialog.ASSET_BUNDLE_ID));
			
			if (keyChallengeEventRewardClaimScene == null) {
				
				keyChallengeEventRewardClaimScene = SCDialogManager.Instance.LoadDialogFor<RevChefChallengeInactiveDialog> (RevChefChallengeInactiveDialog.ASSET_BUNDLE_ID, 75);
				SCDialogManager.Instance.SetupAndShowDialog (keyChallengeEventRewardClaimScene, 75, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
			}
		}

		public void ShowRevChefChallengeNextDayGoalListDialog ()
		{
			// Opens the next-day goal list dialog only when it is not already loaded.
			RevChefChallengeNextDayGoalListDialog keyChallengeEventRewardClaimScene = (RevChefChallengeNextDayGoalListDialog)(SceneHandler.Instance ().GetDialogScene (RevChefChallengeNextDayGoalListDialog.ASSET_BUNDLE_ID));
			
			if (keyChallengeEventRewardClaimScene == null) {
				
				keyChallengeEventRewardClaimScene = SCDialogManager.Instance.LoadDialogFor<RevChefChallengeNextDayGoalListDialog> (RevChefChallengeNextDayGoalListDialog.ASSET_BUNDLE_ID, 75);
				SCDialogManager.Instance.SetupAndShowDialog (keyChallengeEventRewardClaimScene, 75, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
			}
		}
		
		/// <summary>
		/// Starts the reward animation. inInitialPosition is where the flying reward image starts,
		/// imagePath is its sprite, and isFinalReward picks the text key and the image scale.
		/// </summary>
		public void ShowRevChefChallengeRewardPopUpScene (Vector3 inInitialPosition, string imagePath, bool isFinalReward)
		{
			// The canvas size is read up front because the first-open branch places the pop-up
			// relative to the canvas height.
			RectTransform canvasRectT = SCUtilities.GetCurrentUICanvasObject ().GetComponent<RectTransform> ();
	
			RevChefChallengeRewardPopUpScene rewardPopUpScene = (RevChefChallengeRewardPopUpScene)(SceneHandler.Instance ().GetDialogScene (RevChefChallengeRewardPopUpScene.ASSET_BUNDLE_ID));
			// First call: load the pop-up, choose its description key, place it and slide it in. A
			// later call while it is still open takes the else branch and only redirects the
			// slide.
			if ((rewardPopUpScene == null)) {
				rewardPopUpScene = SCDialogManager.Instance.LoadDialogFor<RevChefChallengeRewardPopUpScene> (RevChefChallengeRewardPopUpScene.ASSET_BUNDLE_ID, 60);
				SCDialogManager.Instance.SetupAndShowDialog (rewardPopUpScene, 130, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
				
				// The key picks between the final-reward text and the daily-reward text. It is set
				// only on first load, so a second call with a different isFinalReward keeps the
				// first call's key.
				if (isFinalReward) {
					rewardPopUpScene.SetDescriptionKey ("CHF_CHLN_FNL_RWD");
				} else {
					rewardPopUpScene.SetDescriptionKey ("CHF_CHLN_DLY_RWD");
				}
	
				Vector3 initialPosition = Vector3.zero;
				
				// Puts the pop-up a full pop-up height above the canvas's vertical centre, for
				// example 384 + 120 = 504 on a 768-high canvas with a 120-high pop-up.
				initialPosition.y = canvasRectT.rect.height / 2 + rewardPopUpScene.gameObject.GetComponent<RectTransform> ().rect.height;
				
				rewardPopUpScene.gameObject.transform.localPosition = initialPosition;
				// The world position is then set to the start marker, and that is where the slide
				// begins.
				rewardPopUpScene.gameObject.transform.position = mStorageFromToObj.transform.position;
				// The slide takes a fixed 0.5 seconds. When it finishes, the reward image flight
				// starts, aimed at the marker the pop-up has just reached.
				LeanTween.move (rewardPopUpScene.gameObject, mStorageMoveToObj.transform.position, 0.5f).setOnComplete (() => {
					MoveRewardToChefChallengePopUpScene (mStorageMoveToObj.transform.position, inInitialPosition, imagePath, isFinalReward);
				});
			} else {
	
				// Stops every tween on the pop-up, so the earlier slide's completion callback is
				// dropped and the reward flight runs once, from this new tween.
				LeanTween.cancel (rewardPopUpScene.gameObject);
				
				float distance = Vector3.Distance (rewardPopUpScene.gameObject.transform.position, mStorageMoveToObj.transform.position);
				
				// Duration grows with the remaining distance: at 200 units away it is 200 ×
				// SC_COLLECT_ANIMATION_DURATION_MULTIPLIER, so a nearly arrived pop-up finishes
				// almost at once.
				float timeToMove = distance * SC_COLLECT_ANIMATION_DURATION_MULTIPLIER;
				LeanTween.move (rewardPopUpScene.gameObject, mStorageMoveToObj.transform.position, timeToMove).setOnComplete (() => {
					MoveRewardToChefChallengePopUpScene (mStorageMoveToObj.transform.position, inInitialPosition, imagePath, isFinalReward);
				});
			}
		}
	
		/// <summary>
		/// Flies a temporary reward image into the open reward pop-up, then pulses the pop-up's
		/// building image and slides the pop-up back to the start marker before closing it. It
		/// expects the pop-up to be loaded, which holds when it is called from the slide callbacks
		/// above.
		/// </summary>
		public void MoveRewardToChefChallengePopUpScene (Vector3 inMoveToPosition, Vector3 inInitialPosition, string imagePath, bool isFinalReward)
		{
			RevChefChallengeRewardPopUpScene rewardPopUpScene = (RevChefChallengeRewardPopUpScene)(SceneHandler.Instance ().GetDialogScene (RevChefChallengeRewardPopUpScene.ASSET_BUNDLE_ID));
	
			GameObject canvasObject = SCUtilities.GetCurrentUICanvasObject ();
			
			// The flying image is a new canvas child with its own Image component. It is destroyed
			// when its flight ends.
			GameObject animationElement = new GameObject ("RewardCollAnim");
			
			canvasObject.AddChild (animationElement);
			
			Image aImage = animationElement.AddComponent<Image> ();
			
			// Vector3.zero means no start point was given, and the image stays where it was
			// created on the canvas.
			if (inInitialPosition != Vector3.zero) {
				animationElement.transform.position = inInitialPosition;
			}
			
			UIUtilities.FillImage (aImage, imagePath, null, "gen_texture/", true);
	
			// Needs to move the popUp the distance of the image width since image has offset due to gem icon is added stretched
	
			float xDiff = Mathf.Abs (rewardPopUpScene.mBuildingImage.gameObject.transform.position.x - inMoveToPosition.x);
			// Shifts the target left by the horizontal gap between the building image and the
			// target. For example, with target x 500 and image x 420 the gap is 80, and the target
			// becomes 420, the image's own x.
			inMoveToPosition.x -= xDiff;
			
			float distance = Vector3.Distance (animationElement.transform.position, inMoveToPosition);
			// Duration follows the distance from the image's start to the shifted target, using
			// the same multiplier as the pop-up slide.
			float timeToMove = distance * SC_COLLECT_ANIMATION_DURATION_MULTIPLIER;
	
			// The element stays inactive while it scales down and is switched on only when the
			// move starts.
			animationElement.SetActive (false);

			// Final scale by case: iPad final reward 1, iPad daily reward 0.6, other devices 0.5
			// for the final reward and 0.3 for a daily reward.
			Vector3 targetScale = Vector3.one;
			if (SCUtilities.IsDeviceIPad ()) {
				if (!isFinalReward) {
					targetScale = new Vector3 (0.6f, 0.6f, 1f);
				}
			} else {
				if (isFinalReward) {
					targetScale = new Vector3 (0.5f, 0.5f, 1f);
				} else {
					targetScale = new Vector3 (0.3f, 0.3f, 1f);
				}
			}

			// Steps in sequence: a 0.2 s ease-in scale, then a Bezier move to the shifted target.
			// When the move starts, the final reward asks the collect dialog to check for
			// tutorials, a daily reward closes the goal-completed scene, and the image becomes
			// visible.
			LeanTween.scale (animationElement, targetScale, 0.2f).setEase (LeanTweenType.easeInCubic).setOnComplete (() => {
				LeanTween.move (animationElement, UIUtilities.GetBezierPath (animationElement.transform.position, inMoveToPosition), timeToMove).setEase (LeanTweenType.easeInOutCubic).setOnStart(() => {
					if (isFinalReward) {
						RevChefChallengeRewardCollectDialog rewardCollectionDialog = (RevChefChallengeRewardCollectDialog) (SceneHandler.Instance ().GetDialogScene (RevChefChallengeRewardCollectDialog.ASSET_BUNDLE_ID));
						if (rewardCollectionDialog != null) {
							rewardCollectionDialog.CheckForAnyTutorial ();
						}
					} else {
						RevChefChallengeGoalCompletedScene rewardCompleteScene = (RevChefChallengeGoalCompletedScene) (SceneHandler.Instance ().GetDialogScene (RevChefChallengeGoalCompletedScene.ASSET_BUNDLE_ID));
						if (rewardCompleteScene != null) {
							rewardCompleteScene.CloseDialog ();
						}
					}
					animationElement.SetActive(true);
				}).setOnComplete (() => {
					// When the move completes, the temporary image is destroyed before the pop-up
					// reacts, so only one flying element exists per reward.
					GameObject virtualCurrencyIconAnim = animationElement;
					Destroy (virtualCurrencyIconAnim);
					
					// setLoopPingPong(1) scales the building image to 1.2× over 0.5 s and back
					// once. After that, the pop-up waits 0.5 s, slides back to the start marker
					// over 0.5 s and closes.
					LeanTween.scale (rewardPopUpScene.mBuildingImage.GetComponent<RectTransform> (), Vector3.one * 1.2f, 0.5f).setLoopPingPong (1).setEase (LeanTweenType.linear).setOnComplete (() => {
						GameObject popUpObject = rewardPopUpScene.gameObject;
						LeanTween.move (popUpObject, mStorageFromToObj.transform.position, 0.5f).setDelay (0.5f).setOnComplete (() => {
							rewardPopUpScene.CloseDialog ();
						});
					});
				});
			});
		}

		/// <summary>
		/// Closes the main challenge scene, the goal scene and the reward info scene by id,
		/// whatever their visibility.
		/// </summary>
		public void CloseAllRevChefChallengeMainScenes()
		{
	
			SceneHandler.Instance ().CloseDialogScene (RevChefChallengeScene.ASSET_BUNDLE_ID);
			SceneHandler.Instance ().CloseDialogScene (RevChefChallengeGoalScene.ASSET_BUNDLE_ID);
			SceneHandler.Instance ().CloseDialogScene (RevChefChallengeRewardInfoScene.ASSET_BUNDLE_ID);
		}
	
		
		/// <summary>
		/// A visible goal-completed scene is closed through its collect-button handler, so it runs
		/// the same steps as a tap. A hidden or missing one is closed directly by id.
		/// </summary>
		public void CloseAllChefChallengeGoalCompletedScene()
		{
			
			RevChefChallengeGoalCompletedScene chefChallengeCompletedScene = SceneHandler.Instance().GetDialogScene<RevChefChallengeGoalCompletedScene>(RevChefChallengeGoalCompletedScene.ASSET_BUNDLE_ID);
			
			if ((chefChallengeCompletedScene != null) && (chefChallengeCompletedScene.gameObject.IsVisible ())) {
	
				chefChallengeCompletedScene.OnCollectButtonTapped();
			}
			else
			{
	
				SceneHandler.Instance().CloseDialogScene(RevChefChallengeGoalCompletedScene.ASSET_BUNDLE_ID);
			}
		}
		
		/// <summary>
		/// Same pattern as ShowRevChefChallengeScene: a missing scene is loaded, and an existing
		/// one is made visible again.
		/// </summary>
		public void ShowDailyCalendarScene ()
		{
			ChefsChallengeScene achievementScene = (ChefsChallengeScene)(SceneHandler.Instance ().GetDialogScene (ChefsChallengeScene.ASSET_BUNDLE_ID));
			
			if (achievementScene == null) {
				
				achievementScene = SCDialogManager.Instance.LoadDialogFor<ChefsChallengeScene> (ChefsChallengeScene.ASSET_BUNDLE_ID, 75);
				SCDialogManager.Instance.SetupAndShowDialog (achievementScene, 75, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
			} else {
				
				achievementScene.gameObject.SetIsVisible (true);
			}
		}
		
		/// <summary>
		/// Loads the coming-soon dialog, or makes an existing instance visible again.
		/// </summary>
		public void ShowDailyCalendarCmngSoonScene ()
		{
			ChefChallengeCommingSoonDialog achievementScene = (ChefChallengeCommingSoonDialog)(SceneHandler.Instance ().GetDialogScene (ChefChallengeCommingSoonDialog.ASSET_BUNDLE_ID));
			
			if (achievementScene == null) {
				
				achievementScene = SCDialogManager.Instance.LoadDialogFor<ChefChallengeCommingSoonDialog> (ChefChallengeCommingSoonDialog.ASSET_BUNDLE_ID, 50);
				SCDialogManager.Instance.SetupAndShowDialog (achievementScene, 50, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
			} else {
				
				achievementScene.gameObject.SetIsVisible (true);
			}
		}
		
		/// <summary>
		/// Closes the calendar scene only when it is loaded and visible.
		/// </summary>
		public void CloseDailyCalendarScene()
		{
			ChefsChallengeScene achievementScene = SceneHandler.Instance().GetDialogScene<ChefsChallengeScene>(ChefsChallengeScene.ASSET_BUNDLE_ID);
			if ((achievementScene != null) && (achievementScene.gameObject.IsVisible ())) {
				
				achievementScene.CloseDialog();
			}
		}
	
		/// <summary>
		/// Closes the coming-soon dialog only when it is loaded and visible.
		/// </summary>
		public void CloseDailyCalendarCmngSoonScene()
		{
			ChefChallengeCommingSoonDialog achievementScene = SceneHandler.Instance().GetDialogScene<ChefChallengeCommingSoonDialog>(ChefChallengeCommingSoonDialog.ASSET_BUNDLE_ID);
			if ((achievementScene != null) && (achievementScene.gameObject.IsVisible ())) {
				
				achievementScene.CloseDialog();
			}
		}
	
		/// <summary>
		/// Asks the calendar scene to refresh itself when it is loaded, even if hidden; otherwise
		/// does nothing.
		/// </summary>
		public void RefreshDailyCalendarScene ()
		{
			ChefsChallengeScene chefCalendarscene = SceneHandler.Instance ().GetDialogScene<ChefsChallengeScene> (ChefsChallengeScene.ASSET_BUNDLE_ID);
			
			if (chefCalendarscene != null) {
				chefCalendarscene.RefreshDailyCalendarScene ();
			}
		}
		
		/// <summary>
		/// Loads the event-completed dialog, or makes an existing one visible again.
		/// </summary>
		public void ShowDailyCalendarEventCompletedDialog ()
		{
			ChefChallengeCompletedDialog chefChallengeCompletedDialog = (ChefChallengeCompletedDialog)(SceneHandler.Instance ().GetDialogScene (ChefChallengeCompletedDialog.ASSET_BUNDLE_ID));
			
			if (chefChallengeCompletedDialog == null) {
				
				chefChallengeCompletedDialog = SCDialogManager.Instance.LoadDialogFor<ChefChallengeCompletedDialog> (ChefChallengeCompletedDialog.ASSET_BUNDLE_ID, 45);
				SCDialogManager.Instance.SetupAndShowDialog (chefChallengeCompletedDialog, 45, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
			} else {
				
				chefChallengeCompletedDialog.gameObject.SetIsVisible (true);
			}
		}
		
		/// <summary>
		/// Loads the failure dialog, or makes an existing one visible again.
		/// </summary>
		public void ShowSCDailyCalendarEventFailureDialog ()
		{
			ChefChallengeFailureScene chefCalendarFailureEventScene = (ChefChallengeFailureScene)(SceneHandler.Instance ().GetDialogScene (ChefChallengeFailureScene.ASSET_BUNDLE_ID));
			if (chefCalendarFailureEventScene == null) {
				
				chefCalendarFailureEventScene = SCDialogManager.Instance.LoadDialogFor<ChefChallengeFailureScene> (ChefChallengeFailureScene.ASSET_BUNDLE_ID, 95);
				SCDialogManager.Instance.SetupAndShowDialog (chefCalendarFailureEventScene, 75, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
			} else {
				
				chefCalendarFailureEventScene.gameObject.SetIsVisible (true);
			}
		}

		public void ShowDlyCalRewardRedeemScene (bool shouldAnimate = true)
		{
		}
		
		/// <summary>
		/// Returns true only when the brief scene is both loaded and visible; a loaded but hidden
		/// scene counts as not showing.
		/// </summary>
		public bool IsShowingDailyCalendarBriefScene ()
		{
			bool isVisb = false;
			ChefsChallengeBriefScene ratingPopupScene = SceneHandler.Instance ().GetDialogScene<ChefsChallengeBriefScene> (ChefsChallengeBriefScene.ASSET_BUNDLE_ID);
			
			if (ratingPopupScene != null) {
				
				if (ratingPopupScene.gameObject.IsVisible ()) {
					isVisb = true;
				}
			}
			return isVisb;
		}

		/// <summary>
		/// Loads the brief scene, or makes an existing instance visible again.
		/// </summary>
		public void ShowDailyCalendarBriefScene ()
		{
			ChefsChallengeBriefScene achievementScene = (ChefsChallengeBriefScene)(SceneHandler.Instance ().GetDialogScene (ChefsChallengeBriefScene.ASSET_BUNDLE_ID));
			
			if (achievementScene == null) {
				
				achievementScene = SCDialogManager.Instance.LoadDialogFor<ChefsChallengeBriefScene> (ChefsChallengeBriefScene.ASSET_BUNDLE_ID, 75);
				SCDialogManager.Instance.SetupAndShowDialog (achievementScene, 75, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
			} else {
				
				achievementScene.gameObject.SetIsVisible (true);
			}
		}
	
		/// <summary>
		/// Loads the goal-completed scene, or makes an existing instance visible again.
		/// </summary>
		public void ShowDailyCalendarGoalCompletedScene ()
		{
			ChefsChallengeGoalCompletedScene chefChallengeCompletedScene = (ChefsChallengeGoalCompletedScene)(SceneHandler.Instance ().GetDialogScene (ChefsChallengeGoalCompletedScene.ASSET_BUNDLE_ID));
			
			if (chefChallengeCompletedScene == null) {
				
				chefChallengeCompletedScene = SCDialogManager.Instance.LoadDialogFor<ChefsChallengeGoalCompletedScene> (ChefsChallengeGoalCompletedScene.ASSET_BUNDLE_ID, 50);
				SCDialogManager.Instance.SetupAndShowDialog (chefChallengeCompletedScene, 50, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
			} else {
				
				chefChallengeCompletedScene.gameObject.SetIsVisible (true);
			}
		}

		/// <summary>
		/// An existing goal scene is left alone; only a missing one is loaded and shown.
		/// </summary>
		public void ShowDailyCalendarGoalScene (bool inShouldAnimate = true)
		{
			ChefChallengeGoalScene chefCalendarGoalscene = (ChefChallengeGoalScene)(SceneHandler.Instance ().GetDialogScene (ChefChallengeGoalScene.ASSET_BUNDLE_ID));
			
			if (chefCalendarGoalscene == null) {
				
				chefCalendarGoalscene = SCDialogManager.Instance.LoadDialogFor<ChefChallengeGoalScene> (ChefChallengeGoalScene.ASSET_BUNDLE_ID, 77);
				SCDialogManager.Instance.SetupAndShowDialog (chefCalendarGoalscene, 77, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
			}
		}
	
		/// <summary>
		/// Loads the crop reward dialog, or makes an existing one visible again.
		/// </summary>
		public void ShowDailyCalendarRedeemCropRewardDialog ()
		{
			ChefChallengeRedeemCropRewardDialog target = (ChefChallengeRedeemCropRewardDialog)(SceneHandler.Instance ().GetDialogScene (ChefChallengeRedeemCropRewardDialog.ASSET_BUNDLE_ID));
			if (target == null) {
				
				target = SCDialogManager.Instance.LoadDialogFor<ChefChallengeRedeemCropRewardDialog> (ChefChallengeRedeemCropRewardDialog.ASSET_BUNDLE_ID, 75);
				SCDialogManager.Instance.SetupAndShowDialog (target, 75, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
			} else {
				
				target.gameObject.SetIsVisible (true);
			}
		}
	
		/// <summary>
		/// Loads the share dialog, or makes an existing one visible again;
		/// DailyCalendarEventRewardCollectionEnded also leads here.
		/// </summary>
		public void ShowDailyCalendarShareYourSuccessDialog ()
		{
			ChefChallengeShareYourSuccess target = (ChefChallengeShareYourSuccess)(SceneHandler.Instance ().GetDialogScene (ChefChallengeShareYourSuccess.ASSET_BUNDLE_ID));
			if (target == null) {
				
				target = SCDialogManager.Instance.LoadDialogFor<ChefChallengeShareYourSuccess> (ChefChallengeShareYourSuccess.ASSET_BUNDLE_ID, 50);
				SCDialogManager.Instance.SetupAndShowDialog (target, 50, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
			} else {
				
				target.gameObject.SetIsVisible (true);
			}
		}
	
		/// <summary>
		/// Theme types 1 to 4 open SpecialEventRewardDialog, and any other type opens
		/// SpecialRewardClaimDialog. In both cases the reward info is set before
		/// SetupAndShowDialog, and when the chosen dialog is already loaded the new reward info is
		/// dropped.
		/// </summary>
		public void ShowChristmasGiftDialog (SCRewardInfo inRewardInfo)
		{
			if (inRewardInfo.GetThemeType () == 2 ||
				inRewardInfo.GetThemeType () == 1 ||
				inRewardInfo.GetThemeType () == 3 ||
				inRewardInfo.GetThemeType () == 4) {
				if (SceneHandler.Instance ().GetDialogScene (SpecialEventRewardDialog.SC_DIALOG_ASSET_BUNDLE_ID) == null) {
					SpecialEventRewardDialog dialog = SCDialogManager.Instance.LoadDialogFor<SpecialEventRewardDialog> (SpecialEventRewardDialog.SC_DIALOG_ASSET_BUNDLE_ID, 90);
					dialog.SetRewardInfo (inRewardInfo);
					SCDialogManager.Instance.SetupAndShowDialog (dialog, 90, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 2, false);
				}
			} else {
				if (SceneHandler.Instance ().GetDialogScene (SpecialRewardClaimDialog.SC_DIALOG_ASSET_BUNDLE_ID) == null) {
					SpecialRewardClaimDialog dialog = SCDialogManager.Instance.LoadDialogFor<SpecialRewardClaimDialog> (SpecialRewardClaimDialog.SC_DIALOG_ASSET_BUNDLE_ID, 90);
					dialog.SetRewardInfo (inRewardInfo);
					SCDialogManager.Instance.SetupAndShowDialog (dialog, 90, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 2, false);
				}
			}
		}
	
		/// <summary>
		/// Show Academy to be opened from dialog.
		/// </summary>
		public void ShowAcademyUIScene (AcademyUITabNames inTabName = AcademyUITabNames.eAcademyUITabChef)
		{
			// The tab is selected only when the academy is freshly loaded; an academy that is
			// already open keeps its current tab, and inTabName is ignored.
			AcademyUIScene dialog = (AcademyUIScene)(SceneHandler.Instance ().GetDialogScene (AcademyUIScene.AcademyUI_ASSET_BUNDLE_ID));
			if (dialog == null) {
		
				dialog = SCDialogManager.Instance.LoadDialogFor<AcademyUIScene> (AcademyUIScene.AcademyUI_ASSET_BUNDLE_ID, 50);
				SCDialogManager.Instance.SetupAndShowDialog (dialog, 50, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
		
				dialog.SelectTab (inTabName);
			}
		}
	
		public void ShowWorkshopUIScene (WorkshopUITabNames inTabName = WorkshopUITabNames.eWorkshopUITabAppliance)
		{
			// As with the academy, inTabName applies only when the workshop scene is freshly
			// loaded.
			WorkshopUIScene dialog = (WorkshopUIScene)(SceneHandler.Instance ().GetDialogScene (WorkshopUIScene.WorkshopUI_ASSET_BUNDLE_ID));
			if (dialog == null) {
		
				dialog = SCDialogManager.Instance.LoadDialogFor<WorkshopUIScene> (WorkshopUIScene.WorkshopUI_ASSET_BUNDLE_ID, 50);
				SCDialogManager.Instance.SetupAndShowDialog (dialog, 50, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
		
				dialog.SelectTab (inTabName);
			}
		}
		
		/// <summary>
		/// Callback-shaped entry point; inObject is ignored and the share dialog is opened.
		/// </summary>
		public void DailyCalendarEventRewardCollectionEnded (object inObject)
		{
			ShowDailyCalendarShareYourSuccessDialog ();
		}
		
		public void HideDailyCalendarSceneFadeBg ()
		{
			// Turns off the calendar scene's background fade when the scene is loaded, even if
			// hidden.
			ChefsChallengeScene chefCalendarScene = SceneHandler.Instance ().GetDialogScene<ChefsChallengeScene> (ChefsChallengeScene.ASSET_BUNDLE_ID);
			
			if (chefCalendarScene != null) {
				
				chefCalendarScene.ShowDialogBg (false);
			}

		}
	
		/// <summary>
		/// Closes the calendar scene, its goal scene and its middle menu scene by id, whatever
		/// their visibility.
		/// </summary>
		public void CloseAllDailyCalendarMainScenes ()
		{
	
			SceneHandler.Instance ().CloseDialogScene (ChefsChallengeScene.ASSET_BUNDLE_ID);
			SceneHandler.Instance ().CloseDialogScene (ChefChallengeGoalScene.ASSET_BUNDLE_ID);
			SceneHandler.Instance ().CloseDialogScene (ChefsChallengeMiddleMenuScene.ASSET_BUNDLE_ID);
		}
	
		
		public void CloseAllDailyCalendarGoalCompletedScene ()
		{
			
			// Unlike CloseAllChefChallengeGoalCompletedScene, this closes only a visible scene,
			// through CloseDialogForcefully, and leaves a hidden one loaded.
			ChefsChallengeGoalCompletedScene chefCalendarCompletedScene = SceneHandler.Instance ().GetDialogScene<ChefsChallengeGoalCompletedScene> (ChefsChallengeGoalCompletedScene.ASSET_BUNDLE_ID);
			
			if ((chefCalendarCompletedScene != null) && (chefCalendarCompletedScene.gameObject.IsVisible ())) {
				
				chefCalendarCompletedScene.CloseDialogForcefully ();
			}
		}
	
		public void PurchasedDailyCalendarKey ()
		{
			// The purchase is passed on only when the calendar scene is visible; otherwise the
			// call has no effect here.
			ChefsChallengeScene chefCalendarscene = SceneHandler.Instance ().GetDialogScene<ChefsChallengeScene> (ChefsChallengeScene.ASSET_BUNDLE_ID);
			
			if ((chefCalendarscene != null) && (chefCalendarscene.gameObject.IsVisible ())) {
	
				chefCalendarscene.PurchasedKeyWithChefHat ();
			}
		}
	
		public void OnClickBottomMenuCloseButton ()
		{
			// The tutorial handler gets this button's id, and a true result stops the tap.
			// Otherwise open dialogs are hidden before the store bar is toggled.
			bool shouldAbort = SCTutorialManager.Instance ().GetTutorialHandler ().UserInterfaceSceneButtonTappedCallback (5011u);
			if (!shouldAbort) {
				HideActiveUIDialogs ();
				ShowHideStoreMenuBar ();
			}
		}
	
		public void OnClickBottomMenuStoreButton ()
		{
			// The tutorial number is read before the tap is reported, so the check below uses the
			// tutorial state as it was when the button was pressed.
			var currTutorialId = SCTutorialManager.Instance ().GetCurrentTutorialNumber ();
			bool shouldAbort = SCTutorialManager.Instance ().GetTutorialHandler ().UserInterfaceSceneButtonTappedCallback (5010u);
	
			// The store bar stays put while tutorial 30 is current, even when the handler does not
			// ask to abort.
			if (!shouldAbort && currTutorialId != 30u) {
				HideActiveUIDialogs ();
				ShowHideStoreMenuBar ();
			}
		}
	
		public void OnClickStoreAppliancesButton ()
		{
			// Each store button below follows the same steps: report its own id to the tutorial
			// handler, then hide open dialogs and open its store scene.
			bool shouldAbort = SCTutorialManager.Instance ().GetTutorialHandler ().UserInterfaceSceneButtonTappedCallback (5012u);
			if (!shouldAbort) {
				HideActiveUIDialogs ();
				ShowApplicancesScene (0);
			}
		}
	
		public void OnClickStoreDecorativesButton ()
		{
			bool shouldAbort = SCTutorialManager.Instance ().GetTutorialHandler ().UserInterfaceSceneButtonTappedCallback (5016u);
			if (!shouldAbort) {
				HideActiveUIDialogs ();
				ShowDecorativesScene ();
			}
		}
	
		public void OnClickStoreTableSetButton ()
		{
			bool shouldAbort = SCTutorialManager.Instance ().GetTutorialHandler ().UserInterfaceSceneButtonTappedCallback (5014u);
			if (!shouldAbort) {
				HideActiveUIDialogs ();
				ShowTableSetScene ();
			}
		}
	
		public void OnClickStoreStaffsButton ()
		{
			bool shouldAbort = SCTutorialManager.Instance ().GetTutorialHandler ().UserInterfaceSceneButtonTappedCallback (5015u);
			if (!shouldAbort) {
				HideActiveUIDialogs ();
				// Opens the staff scene with both arguments zero.
				ShowStaffsScene (0, 0u);
			}
		}
	
		public void OnClickStoreFarmItemButton ()
		{
			bool shouldAbort = SCTutorialManager.Instance ().GetTutorialHandler ().UserInterfaceSceneButtonTappedCallback (5013u);
			if (!shouldAbort) {
				HideActiveUIDialogs ();
				ShowBackyardItemsScene ();
			}
		}
	
		public void OnClickRedesignBtn ()
		{
			// When not stopped by the tutorial, this sends a fun nuggets event, switches the
			// interface to rearrange mode and pauses the restaurant, in that order.
			bool shouldAbort = SCTutorialManager.Instance ().GetTutorialHandler ().UserInterfaceSceneButtonTappedCallback (2003u);
			if (!shouldAbort) {
				SCEventManager.Instance.SendFunNuggetsEvent (25, 0, 0);
				ShowUIMode (SCUserInterfaceMode.eUIModeRearrange);
				SCRestaurentManager.Instance.SetIsPaused (true);
			}
		}
		#endregion
	
	}
// class UserInterfaceScene
} // namespace

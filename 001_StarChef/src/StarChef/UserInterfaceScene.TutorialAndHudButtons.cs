/*
 * Opens, closes and refreshes the dialogs and heads-up buttons of the user interface scene. Most
 * show methods follow one pattern: ask SceneHandler for the registered dialog of a scene type, and
 * only when none is found, load it with SCDialogManager.LoadDialogFor and display it with
 * SetupAndShowDialog at a sort order. Most forwarding methods act only when the target scene is
 * found and visible or active, and otherwise do nothing. ShowTutorialDialogFor first closes the
 * tutorial scene types through HideTutorialDialog, then picks one tutorial dialog from the step's
 * dialog type. The community-event truck, cater truck and share buttons move through MoveAnimBtn
 * and the DidEnd callbacks, which share visibility flags stored in SCUserDetailsManager.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public partial class UserInterfaceScene : MonoBehaviour
	{
		/// <summary>
		/// Shows the dialog for one tutorial step. The step record from SCTutorialManager decides
		/// which of the dialog kinds is used. Some cases update an instance that is still
		/// registered, while others only configure a freshly loaded one.
		/// </summary>
		public void ShowTutorialDialogFor(uint inTutorialNumber)
		{
			// The step details are read before anything is hidden. If mDialogTypeID matches no
			// case, the switch shows nothing, but the earlier tutorial dialogs have still been
			// closed by the next line.
			SCTutorialStep tempTutorialDetails = SCTutorialManager.Instance().GetDetailsOfTutorial(inTutorialNumber);
			// Closing first means the previous step's dialog does not stay on screen beside the
			// new one, whatever kind the new step uses.
			this.HideTutorialDialog();

			switch(tempTutorialDetails.mDialogTypeID) 
			{
			case SCTutorialManager.TutorialDialogType.Normal:
			{
				// GetDialogScene returns the registered base scene or null, so the result is cast
				// to the concrete dialog type for this kind.
				TutorialBigDialog tempInstanceOfTutorialBigDialog = (TutorialBigDialog)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.TutorialBigDialog);
				if(tempInstanceOfTutorialBigDialog == null)
				{
					// A fresh dialog is loaded and shown at sort order 80 before SetupScene
					// receives the tutorial number. The content is therefore filled in on an
					// instance that already exists on screen.
					tempInstanceOfTutorialBigDialog = SCDialogManager.Instance.LoadDialogFor<TutorialBigDialog>((int)SceneHandler.SceneType.TutorialBigDialog, 80);
					SCDialogManager.Instance.SetupAndShowDialog(tempInstanceOfTutorialBigDialog, 80, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
					tempInstanceOfTutorialBigDialog.SetupScene(inTutorialNumber);
				}
				else
				{
					// A registered instance is reused, and only its content is switched to the new
					// tutorial number.
					tempInstanceOfTutorialBigDialog.ShowBigTutorialDialogFor(inTutorialNumber);
				}
				SCAudioManager.SC_PLAY_SFX("notifier_02_48k");
			}break;
			case SCTutorialManager.TutorialDialogType.Small:
			{
				TutorialSmallBottomDialog tempInstanceOfTutorialSmallBottomDialog = (TutorialSmallBottomDialog)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.TutorialSmallBottomDialog);
				// Only tutorial numbers 9600 and 9800 get sort order 95; every other number gets
				// 80. For example, 9600 gives 95 and 9700 gives 80. The load call below still
				// passes 80, and only the show call uses sortOrder.
				int sortOrder = (inTutorialNumber == 9600 || inTutorialNumber == 9800) ? 95 : 80;
				// In this case a still-registered bottom dialog is left unchanged, so the new
				// tutorial number only reaches a freshly loaded dialog.
				if(tempInstanceOfTutorialSmallBottomDialog == null)
				{
					tempInstanceOfTutorialSmallBottomDialog = SCDialogManager.Instance.LoadDialogFor<TutorialSmallBottomDialog>((int)SceneHandler.SceneType.TutorialSmallBottomDialog,80);
					SCDialogManager.Instance.SetupAndShowDialog(tempInstanceOfTutorialSmallBottomDialog, sortOrder, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0 ,false);
					tempInstanceOfTutorialSmallBottomDialog.SetupScene(inTutorialNumber);
				}
			}break;
			// Like the bottom variant, the top dialog is configured only when it is newly loaded.
			case SCTutorialManager.TutorialDialogType.SmallTop:
			{
				TutorialSmallTopDialog tempInstanceOfTutorialSmallTopDialog = (TutorialSmallTopDialog)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.TutorialSmallTopDialog);
				if(tempInstanceOfTutorialSmallTopDialog == null)
				{
					tempInstanceOfTutorialSmallTopDialog = SCDialogManager.Instance.LoadDialogFor<TutorialSmallTopDialog>((int)SceneHandler.SceneType.TutorialSmallTopDialog,80);
					SCDialogManager.Instance.SetupAndShowDialog(tempInstanceOfTutorialSmallTopDialog, 80, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
					tempInstanceOfTutorialSmallTopDialog.SetupScene(inTutorialNumber);
				}
			}break;
			case SCTutorialManager.TutorialDialogType.SmallCenter:
			{
				TutorialSmallMiddleDialog tempInstanceOfTutorialSmallMiddleDialog = (TutorialSmallMiddleDialog)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.TutorialSmallMiddleDialog);
				if(tempInstanceOfTutorialSmallMiddleDialog == null)
				{
					tempInstanceOfTutorialSmallMiddleDialog = SCDialogManager.Instance.LoadDialogFor<TutorialSmallMiddleDialog>((int)SceneHandler.SceneType.TutorialSmallMiddleDialog,80);
					SCDialogManager.Instance.SetupAndShowDialog(tempInstanceOfTutorialSmallMiddleDialog, 80, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
					tempInstanceOfTutorialSmallMiddleDialog.SetupScene(inTutorialNumber);
				}
				else
				{
					// The middle dialog handles reuse with its own method instead of SetupScene.
					tempInstanceOfTutorialSmallMiddleDialog.ShowSmallMiddleTutorialDialogFor(inTutorialNumber);
				}
			}break;
			case SCTutorialManager.TutorialDialogType.SmallIngStore:
			{
				TutorialIngredientStoreDialog tempInstanceOfTutorialIngredientStoreDialog = (TutorialIngredientStoreDialog)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.TutorialIngredientStoreDialog);
				if(tempInstanceOfTutorialIngredientStoreDialog == null)
				{
					tempInstanceOfTutorialIngredientStoreDialog = SCDialogManager.Instance.LoadDialogFor<TutorialIngredientStoreDialog>((int)SceneHandler.SceneType.TutorialIngredientStoreDialog,80);
					SCDialogManager.Instance.SetupAndShowDialog(tempInstanceOfTutorialIngredientStoreDialog, 80, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
					// Both branches end in ShowIngStoreTutorialDialogFor, so new and reused
					// ingredient store dialogs get the tutorial number the same way.
					tempInstanceOfTutorialIngredientStoreDialog.ShowIngStoreTutorialDialogFor(inTutorialNumber);
				}
				else
				{
					tempInstanceOfTutorialIngredientStoreDialog.ShowIngStoreTutorialDialogFor(inTutorialNumber);
				}
			}break;
			case SCTutorialManager.TutorialDialogType.Intro:
			{
				TutorialIntroScene tempInstanceOfTutorialIntroScene = (TutorialIntroScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.TutorialIntroScene);
				if(tempInstanceOfTutorialIntroScene == null)
				{
					tempInstanceOfTutorialIntroScene = SCDialogManager.Instance.LoadDialogFor<TutorialIntroScene>((int)SceneHandler.SceneType.TutorialIntroScene,80);
					SCDialogManager.Instance.SetupAndShowDialog(tempInstanceOfTutorialIntroScene, 80, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
				}
				// The intro scene receives the tutorial number on both paths, after loading when
				// needed.
				tempInstanceOfTutorialIntroScene.ShowIntroSceneFor(inTutorialNumber);
			}break;
			case SCTutorialManager.TutorialDialogType.Goodie:
			{
				// The goodie dialog is looked up, loaded and registered under the
				// TutorialBigDialog scene type, so it shares that slot with the Normal case. It is
				// also closed by HideTutorialDialog's TutorialBigDialog call.
				TutorialGoodieDialog tempInstanceOfTutorialGoodiesDialog = (TutorialGoodieDialog)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.TutorialBigDialog);
				if(tempInstanceOfTutorialGoodiesDialog == null)
				{
					tempInstanceOfTutorialGoodiesDialog = SCDialogManager.Instance.LoadDialogFor<TutorialGoodieDialog>((int)SceneHandler.SceneType.TutorialBigDialog,80);
					SCDialogManager.Instance.SetupAndShowDialog(tempInstanceOfTutorialGoodiesDialog, 80, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
				}
				tempInstanceOfTutorialGoodiesDialog.ShowGoodieTutorialDialogFor(inTutorialNumber);
				// The notifier sound plays for the Normal, Goodie, NewBigDialog, GoalDialog and
				// ChefHat kinds, whether the dialog was new or reused.
				SCAudioManager.SC_PLAY_SFX("notifier_02_48k");
			}break;
			case SCTutorialManager.TutorialDialogType.Callout:
			{
				TutorialCalloutDialog tempInstanceOfTutorialCalloutDialog = (TutorialCalloutDialog)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.TutorialCalloutDialog);
				if(tempInstanceOfTutorialCalloutDialog == null)
				{
					tempInstanceOfTutorialCalloutDialog = SCDialogManager.Instance.LoadDialogFor<TutorialCalloutDialog>((int)SceneHandler.SceneType.TutorialCalloutDialog,80);
					SCDialogManager.Instance.SetupAndShowDialog(tempInstanceOfTutorialCalloutDialog, 80, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
					tempInstanceOfTutorialCalloutDialog.SetupScene(inTutorialNumber);
				}
			}break;
			case SCTutorialManager.TutorialDialogType.NewBigDialog:
			{
				TutorialNewBigDialog tempInstanceOfTutorialNewBigDialog = (TutorialNewBigDialog)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.TutorialNewBigDialog);
				if(tempInstanceOfTutorialNewBigDialog == null)
				{
					tempInstanceOfTutorialNewBigDialog = SCDialogManager.Instance.LoadDialogFor<TutorialNewBigDialog>((int)SceneHandler.SceneType.TutorialNewBigDialog, 80);
					SCDialogManager.Instance.SetupAndShowDialog(tempInstanceOfTutorialNewBigDialog, 80, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
				}
				// The new big dialog receives the tutorial number on both paths, unlike Normal,
				// which uses SetupScene only for a fresh load.
				tempInstanceOfTutorialNewBigDialog.ShowBigTutorialDialogFor(inTutorialNumber);
				SCAudioManager.SC_PLAY_SFX("notifier_02_48k");
			}break;
			case SCTutorialManager.TutorialDialogType.GoalDialog:
			{
				TutorialGoalDialog tempInstanceOfTutorialNewBigDialog = (TutorialGoalDialog)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.TutorialGoalDialog);
				if(tempInstanceOfTutorialNewBigDialog == null)
				{
					tempInstanceOfTutorialNewBigDialog = SCDialogManager.Instance.LoadDialogFor<TutorialGoalDialog>((int)SceneHandler.SceneType.TutorialGoalDialog, 80);
					SCDialogManager.Instance.SetupAndShowDialog(tempInstanceOfTutorialNewBigDialog, 80, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
					// The goal dialog gets its tutorial number only on a fresh load.
					tempInstanceOfTutorialNewBigDialog.SetupScene(inTutorialNumber);
				}
				SCAudioManager.SC_PLAY_SFX("notifier_02_48k");
			}break;
			case SCTutorialManager.TutorialDialogType.ChefHat:
			{
				TutorialChefHatDialog tempInstanceOfTutorialNewBigDialog = (TutorialChefHatDialog)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.TutorialChefHatDialog);
				if(tempInstanceOfTutorialNewBigDialog == null)
				{
					tempInstanceOfTutorialNewBigDialog = SCDialogManager.Instance.LoadDialogFor<TutorialChefHatDialog>((int)SceneHandler.SceneType.TutorialChefHatDialog, 80);
					// Unlike the other cases, the chef hat dialog receives its number before
					// SetupAndShowDialog, as an int cast from the uint parameter.
					tempInstanceOfTutorialNewBigDialog.SetTutorialNumber((int)inTutorialNumber);
					SCDialogManager.Instance.SetupAndShowDialog(tempInstanceOfTutorialNewBigDialog, 80, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
				}
				SCAudioManager.SC_PLAY_SFX("notifier_02_48k");
			}break;
			}
		}
		
		/// <summary>
		/// Closes nine tutorial scene types through SceneHandler, one call each. Closing a type
		/// that has no open dialog is part of the normal flow, because ShowTutorialDialogFor calls
		/// this on every step.
		/// </summary>
		public void HideTutorialDialog()
		{
			SceneHandler.Instance().CloseDialogScene(SceneHandler.SceneType.TutorialIntroScene);
			SceneHandler.Instance().CloseDialogScene(SceneHandler.SceneType.TutorialBigDialog);
			SceneHandler.Instance().CloseDialogScene(SceneHandler.SceneType.TutorialNewBigDialog);
			SceneHandler.Instance().CloseDialogScene(SceneHandler.SceneType.TutorialSmallBottomDialog);
			SceneHandler.Instance().CloseDialogScene(SceneHandler.SceneType.TutorialSmallTopDialog);
			SceneHandler.Instance().CloseDialogScene(SceneHandler.SceneType.TutorialSmallMiddleDialog);
			SceneHandler.Instance().CloseDialogScene(SceneHandler.SceneType.TutorialIngredientStoreDialog);
			SceneHandler.Instance().CloseDialogScene(SceneHandler.SceneType.TutorialCalloutDialog);
			SceneHandler.Instance().CloseDialogScene(SceneHandler.SceneType.TutorialGoalDialog);
		}

		public void AddAllUILocalNotification()
		{
			// Passes the request to the top menu held by SceneHandler, which adds the
			// goodies-generated notification.
			SceneHandler.Instance().mTopMenu.AddGoodiesGeneratedNotification();
		}

		public void ShowSettingsScene()
		{
			// The settings dialog opens from the settings button's RectTransform rect position,
			// instead of DialogScene.SC_DIALOG_DEFAULT_PT like the other dialogs in this file.
			Vector2 buttonPos = this.mSettingButton.GetComponent<RectTransform>().rect.position;
			SettingsScene settingsScene = (SettingsScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.SettingsScene) as SettingsScene;
			if(settingsScene == null)
			{
				// Sort order 75 is used for both the load and the show, matching the
				// change-restaurant-name dialog.
				settingsScene = SCDialogManager.Instance.LoadDialogFor<SettingsScene>((int)SceneHandler.SceneType.SettingsScene,75); 
				SCDialogManager.Instance.SetupAndShowDialog(settingsScene, 75, buttonPos, 1, 0, false);
			}
		}

		public void ShowNextLevelScene()
		{
			NextLevelScene nextLevelScene = (NextLevelScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.NextLevelScene);
			if(nextLevelScene == null)
			{
				// Sort order 90 is shared by the next-level, special-offer and board-placement
				// scenes.
				nextLevelScene = SCDialogManager.Instance.LoadDialogFor<NextLevelScene>((int)SceneHandler.SceneType.NextLevelScene, 90); 
				SCDialogManager.Instance.SetupAndShowDialog(nextLevelScene, 90, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
			}
		}

		public void ShowOrderDeliverySpecialOfferScene()
		{
			OrderDeliverySpecialOfferScene offerScene = (OrderDeliverySpecialOfferScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.OrderDeliverySpecialOfferScene);
			if(offerScene == null)
			{
				// The offer info is fetched before the scene is loaded and is applied with
				// SetupScene after the scene is shown.
				SCUserOrderDeliveryOfferInfo offerInfo = SCUserDetailsManager.Instance.GetOrderDeliveryOfferInfo();
				offerScene = SCDialogManager.Instance.LoadDialogFor<OrderDeliverySpecialOfferScene>((int)SceneHandler.SceneType.OrderDeliverySpecialOfferScene, 90); 
				SCDialogManager.Instance.SetupAndShowDialog(offerScene, 90, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
				offerScene.SetupScene(offerInfo);
			}
		}

		public void ShowRestaurantBoardPlacementScene()
		{
			RestaurantBoardPlacementScene voucherScene = (RestaurantBoardPlacementScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.RestaurantBoardPlacementScene);
			if(voucherScene == null)
			{
				voucherScene = SCDialogManager.Instance.LoadDialogFor<RestaurantBoardPlacementScene>((int)SceneHandler.SceneType.RestaurantBoardPlacementScene, 90); 
				SCDialogManager.Instance.SetupAndShowDialog(voucherScene, 90, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
				// SetupScene runs only on a fresh load, so a board placement scene that is already
				// registered keeps its current content.
				voucherScene.SetupScene();
			}
		}

		public void ShowChangeLanguageScene()
		{
			LanguageSelectionDialog languageScene = (LanguageSelectionDialog)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.LanguageSelectionDialog);
			if(languageScene == null)
			{
				languageScene = SCDialogManager.Instance.LoadDialogFor<LanguageSelectionDialog>((int)SceneHandler.SceneType.LanguageSelectionDialog,80); 
				SCDialogManager.Instance.SetupAndShowDialog(languageScene, 80, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
			}
		}

		public void ShowLocalNotificationSelectionDialog()
		{
			LocalNotificationSelectionDialog notifScene = (LocalNotificationSelectionDialog)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.LocalNotificationSelectionDialog);
			if(notifScene == null)
			{
				// The notification selection dialog uses sort order 95, the same value the Small
				// tutorial dialog uses for tutorial numbers 9600 and 9800.
				notifScene = SCDialogManager.Instance.LoadDialogFor<LocalNotificationSelectionDialog>((int)SceneHandler.SceneType.LocalNotificationSelectionDialog,95); 
				SCDialogManager.Instance.SetupAndShowDialog(notifScene, 95, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
			}
		}

		public void ShowProfileVisitorDialog()
		{
		}

		/// <summary>
		/// When game loading has finished, the rename dialog opens at once. Otherwise the request
		/// is recorded in mAskUserToEnterRestaurantName, and nothing is shown.
		/// </summary>
		public void AskUserToEnterRestaurantName()
		{
			if(SCUserInterfaceManager.Instance().GetGameScene().IsGameLoadingCompleted())
			{
				this.ShowChangeRestaurantNameDialog(false);
			}
			else
			{
				this.mAskUserToEnterRestaurantName = true;
			}
		}

		public void ShowChangeRestaurantNameDialog(bool shouldCloseDlgForOutsideTap)
		{
			// No lookup for an existing instance happens here, so every call loads and shows
			// another rename dialog at sort order 75.
			ChangeRestaurantNameDialog tempInstanceOfChangeRestaurantNameDialog = SCDialogManager.Instance.LoadDialogFor<ChangeRestaurantNameDialog>((int)SceneHandler.SceneType.ChangeRestaurantNameDialog,75);
			SCDialogManager.Instance.SetupAndShowDialog(tempInstanceOfChangeRestaurantNameDialog, 75, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
		}

		/// <summary>
		/// Refreshes up to three store scenes, and each is handled only when registered. The wooden
		/// cabinet is tested with IsVisible, while the recipe cook and wine counter scenes are
		/// tested with activeSelf.
		/// </summary>
		public void RefreshWoodenCabinetScene()
		{
			StoreWoodenCabinetScene tempInstanceOfStoreWoodenCabinetScene = SceneHandler.Instance().GetDialogScene<StoreWoodenCabinetScene>(SceneHandler.SceneType.StoreWoodenCabinet);
			if((tempInstanceOfStoreWoodenCabinetScene != null) && tempInstanceOfStoreWoodenCabinetScene.gameObject.IsVisible())
			{
				tempInstanceOfStoreWoodenCabinetScene.Reload();
			}

			RecipeCookScene tempInstanceOfRecipeCookScene = SceneHandler.Instance().GetDialogScene<RecipeCookScene>(SceneHandler.SceneType.RecipeCookScene);
			if((tempInstanceOfRecipeCookScene != null) && tempInstanceOfRecipeCookScene.gameObject.activeSelf)
			{
				tempInstanceOfRecipeCookScene.RefreshRecipeCookScene();
			}
			WineCounterUIScene tempInstanceOfWineCounterUIScene = SceneHandler.Instance().GetDialogScene<WineCounterUIScene>(SceneHandler.SceneType.StoreWineCounter);
			if((tempInstanceOfWineCounterUIScene != null) && tempInstanceOfWineCounterUIScene.gameObject.activeSelf)
			{
				tempInstanceOfWineCounterUIScene.UpdateUIForCurrentState();
			}
		}

		public bool IsShowingSocialScene()
		{
			bool isShowingSocialScene = false;
			return isShowingSocialScene;
		}

		/// <summary>
		/// Returns true only when a chef circle scene is registered and its GameObject is active
		/// itself.
		/// </summary>
		public bool IsShowingChefCircleScene()
		{
			bool isShowingCCScene = false;
			ChefCircleScene tempInstanceOfChefCircleScene = (ChefCircleScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.ChefCircleScene);
			if((tempInstanceOfChefCircleScene != null) && tempInstanceOfChefCircleScene.gameObject.activeSelf)
			{
				isShowingCCScene = true;
			}
			return isShowingCCScene;
		}

		public void ShowGamePlayMode()
		{
			// Switches the UI to the gameplay mode through ShowUIMode.
			this.ShowUIMode(SCUserInterfaceMode.eUIModeGamePlay);
		}

		/// <summary>
		/// Passes the close-button state to the recipe cook scene, but only while that scene is
		/// registered and active.
		/// </summary>
		public void ShowRecipeSceneClose(bool inState)
		{
			RecipeCookScene tempInstanceOfRecipeCookScene = SceneHandler.Instance().GetDialogScene<RecipeCookScene>(SceneHandler.SceneType.RecipeCookScene);
			if((tempInstanceOfRecipeCookScene != null) && tempInstanceOfRecipeCookScene.gameObject.activeSelf)
			{
				tempInstanceOfRecipeCookScene.ShowCloseButton(inState);
			}
		}

		/// <summary>
		/// Passes the ingredient highlight state to the recipe cook scene under the same
		/// registered-and-active condition.
		/// </summary>
		public void HighlightRecipeSceneIngredients(bool inState)
		{
			RecipeCookScene tempInstanceOfRecipeCookScene = SceneHandler.Instance().GetDialogScene<RecipeCookScene>(SceneHandler.SceneType.RecipeCookScene);
			if((tempInstanceOfRecipeCookScene != null) && tempInstanceOfRecipeCookScene.gameObject.activeSelf)
			{
				tempInstanceOfRecipeCookScene.HighlightRecipeSceneIngredients(inState);
			}
		}

		/// <summary>
		/// Passes the close-button state to the order view scene when it is registered and visible.
		/// </summary>
		public void ShowOrderViewClose(bool inState)
		{
			OrderViewScene tempInstanceOfOrderViewScene = SceneHandler.Instance().GetDialogScene<OrderViewScene>(SceneHandler.SceneType.OrderViewScene);
			if((tempInstanceOfOrderViewScene != null) && tempInstanceOfOrderViewScene.gameObject.IsVisible())
			{
				tempInstanceOfOrderViewScene.ShowCloseButton(inState);
			}
		}

		/// <summary>
		/// Turns the highlight of current orders on or off in a visible order view scene.
		/// </summary>
		public void HighlightOrderViewOrders(bool inState)
		{
			OrderViewScene tempInstanceOfOrderViewScene = SceneHandler.Instance().GetDialogScene<OrderViewScene>(SceneHandler.SceneType.OrderViewScene);
			if((tempInstanceOfOrderViewScene != null) && tempInstanceOfOrderViewScene.gameObject.IsVisible())
			{
				tempInstanceOfOrderViewScene.HighlightCurrentOrders(inState);
			}
		}

		public void ShowChefCircleSceneClose(bool inState)
		{
		}

		/// <summary>
		/// Sets the help button's visibility to inState. The pop-in animation runs only when
		/// animation is requested and the button is hidden at the time of the call.
		/// </summary>
		public void ShowHelpButton(bool inState,bool shouldAniamte=false)
		{
			GameObject mHelpBtn = this.mHelpButton.gameObject;
			if((mHelpBtn != null) && !mHelpBtn.IsVisible() && shouldAniamte)
			{
				// The button starts at 1.8 times its size and is tweened back to Vector3.one over
				// 0.85 seconds with a bounce ease-out, so it appears to drop into place.
				mHelpBtn.transform.localScale = new Vector3(1.8f, 1.8f, 1f);
				LeanTween.scale(mHelpBtn, Vector3.one, 0.85f).setEase(LeanTweenType.easeOutBounce);
			}
			mHelpBtn.SetIsVisible(inState);
		}

		/// <summary>
		/// The refer-friend button is shown once the player's level reaches mReferMinReqLvl. Below
		/// that level the button is left as it is, and only the stored was-active flag is cleared.
		/// </summary>
		public void CheckAndShowReferFriendButton()
		{
			// Uses >=, so a player at exactly the minimum level qualifies. For example, a minimum
			// of 10 with level 10 shows the button.
			if(SCUserDetailsManager.Instance.GetCurrentUserLevelNumber() >= SCReferralLinkManager.Instance().mReferMinReqLvl)
			{
				Button mReferFriendBtn = this.mReferFriendButton;
				if((mReferFriendBtn != null) && !mReferFriendBtn.gameObject.IsVisible())
				{
					mReferFriendBtn.gameObject.SetIsVisible(true);
				}
			}
			else
			{
				// Below the required level the stored was-active flag becomes false.
				SCUserDetailsManager.Instance.SetWasReferFriendBtnActive(false);
			}
		}

		/// <summary>
		/// Makes room for the community event truck button when SCUserDetailsManager says it should
		/// be shown. Only one branch runs per call, in priority order: a visible share button, then
		/// a visible cater truck button, then the truck button itself. The PIL status control check
		/// runs at the end in every case.
		/// </summary>
		public void CheckAndShowCommunityEventTruckButton()
		{
			Button localFBShareButton        = this.mFBShareButton;
			Button localReferFriendButton    = this.mReferFriendButton;
			Button localCommunityEventButton = this.mCommunityEventTruckButton;
			Button localCaterTruckButton     = this.mCaterTruckButton;
			bool shouldShowCETruckButton     = SCUserDetailsManager.Instance.GetShouldShowCommunityTruckBtn();
			if(shouldShowCETruckButton)
			{
				// A visible share button is moved with MoveAnimBtn, and
				// SetWasFBShareBtnActive(true) is stored first.
				// CommunityEventTruckHideBtnAnimDidEnd and CaterTruckHideBtnAnimDidEnd read that
				// flag later to bring the share button back.
				if(localFBShareButton.gameObject.IsVisible())
				{
					SCUserDetailsManager.Instance.SetWasFBShareBtnActive(true);
					this.MoveAnimBtn(false,true,(uint)SC_UI_BUTTON_TAGS.FB_SHARE_BUTTON_TAG,localFBShareButton);
				}
				else if(localCaterTruckButton.gameObject.IsVisible())
				{
					// When the cater truck button is visible, it is moved instead, and no flag is
					// stored for it here.
					this.MoveAnimBtn(false,true,(uint)SC_UI_BUTTON_TAGS.CHEFS_TABLE_BUTTON_TAG,localCaterTruckButton);
				}
				else
				{
					// The truck button field may be null, so its GameObject is read only after a
					// null check.
					GameObject localCEBtn = (localCommunityEventButton != null) ? localCommunityEventButton.gameObject : null;
					if((localCEBtn != null) && !localCEBtn.IsVisible())
					{
						// For a hidden truck button, MoveAnimBtn is called with (false, false)
						// before the button is made visible, and with (true, true) after. The
						// visible step sits between the two calls.
						this.MoveAnimBtn(false,false,(uint)SC_UI_BUTTON_TAGS.COMMUNITY_EVENT_BUTTON_TAG,this.mCommunityEventTruckButton);
						localCEBtn.SetIsVisible(true);
						this.MoveAnimBtn(true,true,(uint)SC_UI_BUTTON_TAGS.COMMUNITY_EVENT_BUTTON_TAG,this.mCommunityEventTruckButton);
					}
				}
			}
			// Runs whether or not the truck button was wanted.
			this.CheckAndShowPILStatusBtnControl(true);
		}

		/// <summary>
		/// Handles the end of the truck button's hide animation, receiving the animated button as
		/// an object. A null argument does nothing, and any other value is cast to GameObject.
		/// </summary>
		public void CommunityEventTruckHideBtnAnimDidEnd(object inObject)
		{
			if(inObject != null)
			{
				GameObject inButton = (GameObject)inObject;
				inButton.SetIsVisible(false);
				// Clearing the should-show flag stops CheckAndShowCommunityEventTruckButton from
				// bringing the truck button back until that flag is set again.
				SCUserDetailsManager.Instance.SetShouldShowCommunityTruckBtn(false);
				// Restores the share button only if it was visible when the truck button took its
				// place. The flag is then reset, so one hide restores it once.
				if(SCUserDetailsManager.Instance.GetWasFBShareBtnActive())
				{
					this.mFBShareButton.gameObject.SetIsVisible(true);
					this.MoveAnimBtn(true,true,(uint)SC_UI_BUTTON_TAGS.FB_SHARE_BUTTON_TAG,this.mFBShareButton);
					SCUserDetailsManager.Instance.SetWasFBShareBtnActive(false);
				}
				// The cater truck button is brought back with the same hidden-then-visible
				// MoveAnimBtn sequence used for the truck button.
				if(SCUserDetailsManager.Instance.GetCanShowCaterTruckBtn())
				{
					this.MoveAnimBtn(false,false,(uint)SC_UI_BUTTON_TAGS.CHEFS_TABLE_BUTTON_TAG,this.mCaterTruckButton);
					this.mCaterTruckButton.gameObject.SetIsVisible(true);
					this.MoveAnimBtn(true,true,(uint)SC_UI_BUTTON_TAGS.CHEFS_TABLE_BUTTON_TAG,this.mCaterTruckButton);
				}
				this.CheckAndShowPILStatusBtnControl(true);
			}
		}

		/// <summary>
		/// Runs when the cater truck button has arrived, and starts the guide bounce animation on
		/// it through AnimationManager.
		/// </summary>
		public void CaterTruckButtonDidArrive(object inObject)
		{
			if(inObject != null)
			{
				GameObject inCaterTruckButton = (GameObject)inObject;
				AnimationManager.Instance().LoadGuideAnimationForElement(inCaterTruckButton,"guide/attribute_pack_bounce_delay",true);

			}
		}

		/// <summary>
		/// Handles the end of the cater truck button's hide animation. It hides the button, clears
		/// the can-show flag and restores the share button if the stored flag asks for it.
		/// </summary>
		public void CaterTruckHideBtnAnimDidEnd(object inObject)
		{
			if(inObject != null)
			{
				GameObject inCaterTruckButton = (GameObject)inObject;
				inCaterTruckButton.SetIsVisible(false);
				SCUserDetailsManager.Instance.SetCanShowCaterTruckBtn(false);
				if(SCUserDetailsManager.Instance.GetWasFBShareBtnActive())
				{
					this.mFBShareButton.gameObject.SetIsVisible(true);
					this.MoveAnimBtn(true,true,(uint)SC_UI_BUTTON_TAGS.FB_SHARE_BUTTON_TAG,this.mFBShareButton);
					SCUserDetailsManager.Instance.SetWasFBShareBtnActive(false);
				}
			}
		}

		public void CheckAndShowFBShareButton(bool inAnimate)
		{
		}

		/// <summary>
		/// Hides the button passed in by the share button's hide animation, unless the argument is
		/// null.
		/// </summary>
		public void FBShareButtonHideAnimDidEnd(object inObject)
		{
			if(inObject != null)
			{
				GameObject inButton = (GameObject)inObject;
				inButton.SetIsVisible(false);
			}
		}

		/// <summary>
		/// Hides the refer-friend button at the end of its hide animation, with the same null
		/// guard.
		/// </summary>
		public void ReferFriendButtonHideAnimDidEnd(object inObject)
		{
			if(inObject != null)
			{
				GameObject inButton = (GameObject)inObject;
				inButton.SetIsVisible(false);
			}
		}

		public void BringSocialButtonToFront(bool inState)
		{
		}

		public void BringRedesignButtonToFront(bool inState)
		{
		}

		/// <summary>
		/// Slides the settings, social, mail-to-us, redesign, newsletter and refer-friend buttons
		/// back to their stored initial local x positions over one second each.
		/// </summary>
		public void ShowSocialControlWithUIAnimation()
		{
			GameObject localSettingsBtn        = this.mSettingButton.gameObject;
			GameObject localSocialButton = this.mSocialButton.gameObject;
			GameObject localMailToUsButton = this.mMailToUsButton.gameObject;
			GameObject localRedesignButton = this.mRedesignBtn.gameObject;
			GameObject localNewsLetterButton = this.mNewsLetterButton.gameObject;

			// Runs when the social button is hidden, or when the settings button is not tweening
			// and the social button is away from mSocialButtonInitPos. Checking the tween keeps a
			// slide that is still running from being restarted.
			if(!localSocialButton.gameObject.IsVisible() || (!LeanTween.isTweening(localSettingsBtn) && this.mSocialButton.gameObject.transform.localPosition != this.mSocialButtonInitPos))
			{
				localSocialButton.gameObject.SetIsVisible(true);
				localRedesignButton.gameObject.SetIsVisible(true);
				localSettingsBtn.gameObject.SetIsVisible(true);
				localMailToUsButton.gameObject.SetIsVisible(true);
				localNewsLetterButton.gameObject.SetIsVisible(true);

				// Five buttons are made visible first, because a hidden button would slide in
				// unseen.
				LeanTween.moveLocalX(localRedesignButton, mRedesignBtnInitPos.x, 1f);
				LeanTween.moveLocalX(localSocialButton, this.mSocialButtonInitPos.x, 1f);
				LeanTween.moveLocalX(localMailToUsButton, this.mMailToUsButtonInitPos.x, 1f);
				LeanTween.moveLocalX(localSettingsBtn, this.mSettingButtonInitPos.x, 1f);
				LeanTween.moveLocalX(localNewsLetterButton, this.mNewsLetterButtonInitPos.x, 1f);
				// The refer-friend button slides too, but its visibility is not changed here and
				// stays under CheckAndShowReferFriendButton.
				LeanTween.moveLocalX(this.mReferFriendButton.gameObject, this.mReferFriendButtonInitPos.x, 1f);
			}
		}

		public void UpdateOrderDeliveredSceneFBImages()
		{
		}

		/// <summary>
		/// Passes the same state for both arguments, so both groups of bottom-right buttons are
		/// shown or hidden together during tutorials.
		/// </summary>
		public void ShowBottomRightButtonsForTutorials(bool inState)
		{
			this.ShowBottomRightButtons(inState,inState);
		}

		/// <summary>
		/// Returns true when either of two dialogs is registered and visible: the Facebook level-up
		/// share dialog or the cuisine intro dialog. No other dialog is checked.
		/// </summary>
		public bool IsShowingAnyDialog()
		{
			bool isShowingADialog = false;

			FBLevelUpShareDialog tempInstanceOfFBLevelUpShareDialog = SceneHandler.Instance().GetDialogScene<FBLevelUpShareDialog>(SceneHandler.SceneType.FacebookLevelUpDialog);
			if((tempInstanceOfFBLevelUpShareDialog != null) && tempInstanceOfFBLevelUpShareDialog.gameObject.IsVisible())
			{
				isShowingADialog = true;
			}

			CuisineIntroDialog tempInstanceOfCuisineIntroDialog = SceneHandler.Instance().GetDialogScene<CuisineIntroDialog>(SceneHandler.SceneType.CuisineIntroDialog);
			if((tempInstanceOfCuisineIntroDialog != null) && tempInstanceOfCuisineIntroDialog.gameObject.IsVisible())
			{
				isShowingADialog = true;
			}

			return isShowingADialog;
		}

		/// <summary>
		/// This and the next two methods forward catering event changes to the catering order
		/// scene, but only while it is registered and visible; otherwise the call is dropped.
		/// </summary>
		public void CloseCateringUISceneForEventCompletion()
		{
			CateringOrderScene tempInstanceOfCatOrderScene = SceneHandler.Instance().GetDialogScene<CateringOrderScene>(SceneHandler.SceneType.CateringOrderScene);
			if((tempInstanceOfCatOrderScene != null) && tempInstanceOfCatOrderScene.gameObject.IsVisible())
			{
				tempInstanceOfCatOrderScene.CateringEventCompletedSuccessfully();
			}
		}

		public void ExtendCateringEventTime()
		{
			CateringOrderScene tempInstanceOfCatOrderScene = SceneHandler.Instance().GetDialogScene<CateringOrderScene>(SceneHandler.SceneType.CateringOrderScene);
			if((tempInstanceOfCatOrderScene != null) && tempInstanceOfCatOrderScene.gameObject.IsVisible())
			{
				tempInstanceOfCatOrderScene.ExtendCateringEventDuration();
			}
		}

		public void CancelCateringOrderEvent()
		{
			CateringOrderScene tempInstanceOfCatOrderScene = SceneHandler.Instance().GetDialogScene<CateringOrderScene>(SceneHandler.SceneType.CateringOrderScene);
			if((tempInstanceOfCatOrderScene != null) && tempInstanceOfCatOrderScene.gameObject.IsVisible())
			{
				tempInstanceOfCatOrderScene.CancelCateringEvent();
			}
		}

		/// <summary>
		/// The purchase and purchase-animation methods forward to the in-app purchase scene only
		/// while it is visible, so calls made after it closes have no effect.
		/// </summary>
		public void PurchaseGoodyPack()
		{
			InAppPurchaseScene tempInstanceOfInAppPurchaseScene = SceneHandler.Instance().GetDialogScene<InAppPurchaseScene>(SceneHandler.SceneType.InAppPurchaseScene);
			if((tempInstanceOfInAppPurchaseScene != null) && tempInstanceOfInAppPurchaseScene.gameObject.IsVisible())
			{
				tempInstanceOfInAppPurchaseScene.BuyGoodyPack();
			}
		}

		public void PurchaseChefHatsPack()
		{
			InAppPurchaseScene tempInstanceOfInAppPurchaseScene = SceneHandler.Instance().GetDialogScene<InAppPurchaseScene>(SceneHandler.SceneType.InAppPurchaseScene);
			if((tempInstanceOfInAppPurchaseScene != null) && tempInstanceOfInAppPurchaseScene.gameObject.IsVisible())
			{
				tempInstanceOfInAppPurchaseScene.BuyChefHatsPack();
			}
		}

		public void ShowGoodyPackPurchaseAnimation()
		{
			InAppPurchaseScene tempInstanceOfInAppPurchaseScene = SceneHandler.Instance().GetDialogScene<InAppPurchaseScene>(SceneHandler.SceneType.InAppPurchaseScene);
			if((tempInstanceOfInAppPurchaseScene != null) && tempInstanceOfInAppPurchaseScene.gameObject.IsVisible())
			{
				tempInstanceOfInAppPurchaseScene.ShowGoodyPurchaseAnimation();
			}
		}

		public void ShowChefHatsPurchaseAnimation()
		{
			InAppPurchaseScene tempInstanceOfInAppPurchaseScene = SceneHandler.Instance().GetDialogScene<InAppPurchaseScene>(SceneHandler.SceneType.InAppPurchaseScene);
			if((tempInstanceOfInAppPurchaseScene != null) && tempInstanceOfInAppPurchaseScene.gameObject.IsVisible())
			{
				tempInstanceOfInAppPurchaseScene.ShowChefHatsPurchaseAnimation();
			}
		}

		/// <summary>
		/// Used only when Facebook is enabled. The login dialog for the first help request appears
		/// at most once, and only to a player who is not logged in.
		/// </summary>
		public void CheckAndShowFacebookLoginDialogForFirstHelpReq()
		{
			if(SCGameStateManager.Instance.IsFacebookEnabled())
			{
				// In both branches the has-shown flag ends up true. A player who is already logged
				// in has the flag set without seeing the dialog, so logging out later will not
				// bring it back.
				if(!SCUserDetailsManager.Instance.GetIsLoggedInToFB() && !SCUserDetailsManager.Instance.GetHasShownFBLoginAlertForFstHelpReq())
				{	
					this.ShowFacebookLoginDialogForFirstHelpReq();
					SCUserDetailsManager.Instance.SetHasShownFBLoginAlertForFstHelpReq(true);
				}
				else if(!SCUserDetailsManager.Instance.GetHasShownFBLoginAlertForFstHelpReq())
				{
					SCUserDetailsManager.Instance.SetHasShownFBLoginAlertForFstHelpReq(true);
				}
			}
		}

		public void CloseCateringCompletionDialog()//used by server
		{
			// Removes the truck info from the catering completion dialog, but only while that
			// dialog is registered and visible.
			CateringOrderCompletionDialog tempInstanceOfCatOrderCompletionDialog = SceneHandler.Instance().GetDialogScene<CateringOrderCompletionDialog>(SceneHandler.SceneType.CateringOrderCompletionDialog);
			if((tempInstanceOfCatOrderCompletionDialog != null) && tempInstanceOfCatOrderCompletionDialog.gameObject.IsVisible())
			{
				tempInstanceOfCatOrderCompletionDialog.RemoveTruckInfo();
			}
		}

		/// <summary>
		/// Starts the bottom panel animation of a visible staff scene.
		/// </summary>
		public void ShowStaffsSceneBottomPanel()
		{
			StaffsScene tempInstanceOfStaffsScene = SceneHandler.Instance().GetDialogScene<StaffsScene>(SceneHandler.SceneType.StaffsScene);
			if((tempInstanceOfStaffsScene != null) && tempInstanceOfStaffsScene.gameObject.IsVisible())
			{
				tempInstanceOfStaffsScene.ShowBottomPanelWithAnimation();
			}
		}

		/// <summary>
		/// Asks a visible ingredients scene to check for a video ad.
		/// </summary>
		public void CheckAndShowIngredientSceneVideoAd()
		{
			IngredientsScene tempInstanceOfIngScene = SceneHandler.Instance().GetDialogScene<IngredientsScene>(SceneHandler.SceneType.IngredientsScene);
			if((tempInstanceOfIngScene != null) && tempInstanceOfIngScene.gameObject.IsVisible())
			{
				tempInstanceOfIngScene.CheckForVideoAd();
			}
		}

		/// <summary>
		/// Updates the unread badge on the mail-to-us button. Nothing happens when the button field
		/// is null.
		/// </summary>
		public void ShowTalkTousUnreadCountOverIcon(int unReadCount)
		{
			Button mailToUsBtn = this.mMailToUsButton;
			if(mailToUsBtn != null)
			{
				GameObject mailToUsIcon = this.mMailToUsNotifIcon;

				// With no badge object, the text field is set to "0" and then given the text
				// config entry for its key. The two null checks below are separate, so at most one
				// of the two blocks runs.
				if(mailToUsIcon == null)
				{
					Text mailToUsText = this.mMailToUsNIconText;
					mailToUsText.SetText("0");
					SCTextConfigManager.Instance().ApplyTextToTextComponent(mailToUsText,"unlck_noitif_count",true,false,false);
				}

				if(mailToUsIcon != null)
				{
					// A positive count shows the badge with the number formatted through "%d"; for
					// example, 3 shows "3". Zero or a negative count hides the badge.
					if(unReadCount > 0)
					{
						mailToUsIcon.SetIsVisible(true);
						Text mailToUsText = this.mMailToUsNIconText;
						mailToUsText.SetText(Neuron.CUtilities.CStringWithFormat("%d",unReadCount));
					}
					else
					{
						mailToUsIcon.SetIsVisible(false);
					}
				}
			}
		}

		public bool ShowAndroidGiftDialog()//android gift
		{
			bool isShowingGiftDialog = false;
			return isShowingGiftDialog;
		}

		public void displayAndroidGiftDialog()
		{

		}

		public void ShowOverlayMessage(string inMessage)
		{
		}

		/// <summary>
		/// Shows no dialog here. It only turns the stored should-show flag for the theme intro
		/// dialog back to true when it is false.
		/// </summary>
		public void CheckAndShowThemeIntroDialog()
		{
			if(!SCUserDetailsManager.Instance.ShouldShowThemeIntroDialog())
			{
				SCUserDetailsManager.Instance.SetShouldShowThemeIntroDialog(true);
			}
		}

		/// <summary>
		/// Opens the VIP intro dialog at sort order 130 for players above level 5, so level 6 and
		/// up. The level is read as a number and cast to int.
		/// </summary>
		public void CheckAndShowVIPSystemIntroDialog()
		{
			int tempCurrentLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			if (tempCurrentLevel > 5)
			{
				// The tapped-once flag is set before the lookup, so it becomes true even when the
				// dialog is already registered and nothing new opens.
				SCUserDetailsManager.Instance.SetHasTappedVIPIntroButtonOnce(true);

				VIPSystemIntroDialog tempInstanceOfIntroDialog = (VIPSystemIntroDialog)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.RedesignVIPMemberDialog);
				if(tempInstanceOfIntroDialog == null)
				{
					tempInstanceOfIntroDialog = SCDialogManager.Instance.LoadDialogFor<VIPSystemIntroDialog>((int)SceneHandler.SceneType.RedesignVIPMemberDialog, 130);
					SCDialogManager.Instance.SetupAndShowDialog(tempInstanceOfIntroDialog, 130, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
					tempInstanceOfIntroDialog.SetupScene();
				}
			}
		}

		/// <summary>
		/// Uses the same level threshold and sort order 130 as the VIP intro. SetupScene runs only
		/// on a fresh load.
		/// </summary>
		public void ShowRemyCrossPromoDialog()
		{
			int tempCurrentLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			if (tempCurrentLevel > 5)
			{
				RemyCrossPromotionDialog tempInstanceOfCrossPromoDialog = (RemyCrossPromotionDialog)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.RemyCrossPromotionDialog);
				if(tempInstanceOfCrossPromoDialog == null)
				{
					tempInstanceOfCrossPromoDialog = SCDialogManager.Instance.LoadDialogFor<RemyCrossPromotionDialog>((int)SceneHandler.SceneType.RemyCrossPromotionDialog, 130);
					SCDialogManager.Instance.SetupAndShowDialog(tempInstanceOfCrossPromoDialog, 130, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
					tempInstanceOfCrossPromoDialog.SetupScene();
				}
			}
		}

		public void HideOverlayMessage()
		{
		}

		/// <summary>
		/// Opens the collect dialog when any one of the coin, cash or goodie in-app totals is above
		/// zero. For example, 0 coins, 0 cash and 2 goodies still opens it.
		/// </summary>
		public void CheckAndShowInAppCollectDialog()
		{

			int tempInAppPurchasedCoins   = SCUserDetailsManager.Instance.GetInAppPurchasedCoins();
			int tempInAppPurchasedCash   = SCUserDetailsManager.Instance.GetInAppPurchasedCash();
			int tempInAppPurchasedGoodies = SCUserDetailsManager.Instance.GetInAppPurchasedGoodies();
			if(tempInAppPurchasedCoins > 0 || tempInAppPurchasedCash > 0 || tempInAppPurchasedGoodies > 0)
			{
				this.ShowInAppCollectDialog();
			}
		}

		public void ShowInAppCollectDialog()
		{
			// The collect dialog is loaded only when none is registered, at sort order 100.
			InAppCollectDialog inAppCollectDialog = (InAppCollectDialog)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.InAppCollectDialog);
			if(inAppCollectDialog == null)
			{
				inAppCollectDialog = SCDialogManager.Instance.LoadDialogFor<InAppCollectDialog>((int)SceneHandler.SceneType.InAppCollectDialog,100); 
				SCDialogManager.Instance.SetupAndShowDialog(inAppCollectDialog, 100, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
			}
		}
		/// <summary>
		/// Runs only once terrain group 35 is unlocked. It generates the community event, then
		/// schedules the reward collection tutorial check on the event manager after a delay of 10
		/// through CTimeManager.
		/// </summary>
		public void CheckAndShowCommunityTruckEvent()
		{
			if(SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(35))
			{
				SCCommunityEventManager.Instance().CheckAndGenerateEvent();
				Neuron.CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(SCCommunityEventManager.Instance().CheckAndShowRewardCollectionTutorial, SCCommunityEventManager.Instance(),10);
			}
		}
	}
}

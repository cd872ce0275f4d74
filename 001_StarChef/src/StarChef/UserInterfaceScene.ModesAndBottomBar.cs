/*
 * Drives the restaurant screen's UI: it switches UI states and UI modes, slides the bottom store
 * menu bar open and shut, enables the bar's five store buttons with staggered pop-in animations
 * and count badges, and opens the store dialogs. ShowUIState and ShowUIMode each hide what the
 * current mUIState or mUIMode shows, store the new value, then show it, so those fields must
 * always match what is on screen. MoveStoreMenuBar flips mIsMenuBarVisible before its tween
 * starts. When the tween finishes, StoreMenuAnimationEnded reads that flag to settle button
 * visibility, clears mIsMenuBarAnimating and refreshes the bar through UpdateBottomBarControl.
 * Badge counts and sale tags are recomputed from the game-state and sales managers on every
 * refresh.
 */
namespace StarChef
{
	using Neuron;
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.UI;

	public partial class UserInterfaceScene : MonoBehaviour
	{
		/// <summary>
		/// Undoes only what UpdateUIState showed for the current mUIState and leaves the field
		/// unchanged. The external player state and any unlisted state have no hide step here.
		/// </summary>
		public void HideUIState()
		{
			if (this.mUIState == SCUserInterfaceState.eStateGameUI)
			{
				this.ShowGameSceneUI(false);
				this.ShowSettingsSceneControl(false);
			}
			else if (this.mUIState == SCUserInterfaceState.eStateRedesignUI)
			{
				this.ShowRedesignSceneUI(false);
			}
			else if (this.mUIState == SCUserInterfaceState.eStateObjectPlacementUI)
			{
				this.HideGameObjectPlacementButton();
			}
			else if (this.mUIState == SCUserInterfaceState.eStateBasicDecorativePatternPlacementUI)
			{
				this.ShowBasicDecorativeDone(false);
				this.HideGameObjectPlacementButton();
			}
			else if (this.mUIState == SCUserInterfaceState.eStateSeedPlacementUI)
			{
				this.ShowBasicDecorativeDone(false);
			}
		}

		/// <summary>
		/// Leaves the add-new, rearrange, upgrade-start or upgrade mode and returns to gameplay.
		/// Wall and floor add-new types keep their replacements through ConfirmAllReplacedObjects;
		/// every other case cancels placement. Any other mode makes this a no-op.
		/// </summary>
		public void EndRedesignMode()
		{
			// Both tutorial values are read once and reused by the two tutorial checks below.
			int tutorialNumber = (int)SCTutorialManager.Instance().GetCurrentTutorialNumber();
			bool isTutorialActive = SCTutorialManager.Instance().GetIsTutorialActive();
			if (this.mUIMode == SCUserInterfaceMode.eUIModeAddNew || this.mUIMode == SCUserInterfaceMode.eUIModeRearrange || this.mUIMode == SCUserInterfaceMode.eUIModeUpgradeStart || this.mUIMode == SCUserInterfaceMode.eUIModeUpgrade || this.mUIMode == SCUserInterfaceMode.eUIModeRearrange)
			{
				if (this.mUIMode == SCUserInterfaceMode.eUIModeAddNew)
				{
					if (this.mUIModeAddNewType == SCUIModeAddNewType.eUIAddNewBaseWall || this.mUIModeAddNewType == SCUIModeAddNewType.eUIAddNewSpecialWall || this.mUIModeAddNewType == SCUIModeAddNewType.eUIAddNewBaseFloor || this.mUIModeAddNewType == SCUIModeAddNewType.eUIAddNewSpecialFloor)
					{
						this.ConfirmAllReplacedObjects();
					}
					else if (!isTutorialActive || (tutorialNumber != 0x22 && tutorialNumber != 0x44a))
					{
						this.CancelObjectPlacement();
					}
				}
				else
				{
					// Rearrange, upgrade-start and upgrade modes cancel placement even while those
					// tutorials run.
					this.CancelObjectPlacement();
				}
				// Example: tutorial active with number 0x22 leaves the mode unchanged and the
				// restaurant paused. No active tutorial, or any other number, switches to gameplay
				// and unpauses.
				if (!isTutorialActive || (tutorialNumber != 0x22 && tutorialNumber != 0x44a))
				{
					this.ShowUIMode(SCUserInterfaceMode.eUIModeGamePlay);
					SCRestaurentManager.Instance.SetIsPaused(false);
				}
			}
		}

		public void CloseRequiredUI()
		{
			this.CloseCateringCompletionDialog();
		}

		/// <summary>
		/// Order matters: HideUIState must run while mUIState still holds the old state, or it
		/// would hide the new state's pieces instead of the old ones.
		/// </summary>
		public void ShowUIState(SCUserInterfaceState inState)
		{
			this.HideUIState();
			this.mUIState = inState;
			this.UpdateUIState();
		}

		/// <summary>
		/// Shows the pieces for mUIState without hiding anything first. Pattern placement shows
		/// both the basic decorative placement and the object placement scene, which is why
		/// HideUIState hides both the decorative done control and the placement button for that
		/// state.
		/// </summary>
		public void UpdateUIState()
		{
			switch (this.mUIState)
			{
			case SCUserInterfaceState.eStateGameUI:
				this.ShowGameScene();
				break;
			case SCUserInterfaceState.eStateRedesignUI:
				this.ShowRedesignScene();
				break;
			case SCUserInterfaceState.eStateObjectPlacementUI:
				this.ShowObjectPlacementScene();
				break;
			// The external player state shows nothing from here.
			case SCUserInterfaceState.eStateExternalPlayerUI:
				break;
			case SCUserInterfaceState.eStateSeedPlacementUI:
				this.ShowBasicDecorativePlacementScene();
				break;
			case SCUserInterfaceState.eStateBasicDecorativePatternPlacementUI:
				this.ShowBasicDecorativePlacementScene();
				this.ShowObjectPlacementScene();
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// Mirrors UpdateUIMode case by case. Add-new and upgrade share one object placement scene,
		/// so both hide it.
		/// </summary>
		public void HideUIMode()
		{
			switch (this.mUIMode)
			{
			case SCUserInterfaceMode.eUIModeGamePlay:
				this.HideGameScene();
				break;
			case SCUserInterfaceMode.eUIModeRearrange:
				this.HideRedesignScene();
				break;
			case SCUserInterfaceMode.eUIModeUpgradeStart:
				this.ShowUpgradeSelectioneUI(false);
				break;
			case SCUserInterfaceMode.eUIModeAddNew:
			case SCUserInterfaceMode.eUIModeUpgrade:
				this.HideObjectPlacementScene();
				break;
			case SCUserInterfaceMode.eUIModeOtherRestaurent:
				this.HideFriendRestaurantUI();
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// Same hide, store, show order as ShowUIState. EndRedesignMode uses this to return to
		/// gameplay.
		/// </summary>
		public void ShowUIMode(SCUserInterfaceMode inMode)
		{
			this.HideUIMode();
			this.mUIMode = inMode;
			this.UpdateUIMode();
		}

		public void UpdateUIMode()
		{
			switch (this.mUIMode)
			{
			case SCUserInterfaceMode.eUIModeGamePlay:
				this.ShowGameScene();
				break;
			case SCUserInterfaceMode.eUIModeRearrange:
				this.ShowRedesignScene();
				break;
			case SCUserInterfaceMode.eUIModeUpgradeStart:
				this.ShowUpgradeSelectioneUI(true);
				break;
			case SCUserInterfaceMode.eUIModeAddNew:
			case SCUserInterfaceMode.eUIModeUpgrade:
				this.ShowObjectPlacementScene();
				break;
			case SCUserInterfaceMode.eUIModeOtherRestaurent:
				this.ShowFriendRestaurantUI();
				break;
			default:
				break;
			}
		}

		public bool IsUIModeUpgradeStart()
		{
			return this.mUIMode == SCUserInterfaceMode.eUIModeUpgradeStart;
		}

		/// <summary>
		/// Closes the store bar when it is open. The tutorial handler is told about button 5011
		/// first; if it returns true, the tutorial has taken the tap and the bar stays as it is.
		/// </summary>
		public void HideStoreMenuBarIfVisible()
		{
			SCStarChefTutorials tutorialHandler = SCTutorialManager.Instance().GetTutorialHandler();
			// The callback runs before the null checks, so the tutorial is notified even when the
			// method returns early.
			bool handledByTutorial = tutorialHandler.UserInterfaceSceneButtonTappedCallback(5011u);
			GameObject storeButtonObject = this.mBottomMenuStoreButton.gameObject;
			GameObject closeButtonObject = this.mBottomMenuCloseButton.gameObject;
			// Unity's overloaded comparison treats destroyed objects as null, so the method quits
			// if either button object is gone.
			if (!(storeButtonObject != null) || !(closeButtonObject != null))
			{
				return;
			}
			// The bar is toggled only when it is flagged open and one of its two buttons shows.
			// Because it is open, MoveStoreMenuBar will slide it closed.
			if ((storeButtonObject.IsVisible() || closeButtonObject.IsVisible()) && this.mIsMenuBarVisible && !handledByTutorial)
			{
				this.ShowHideStoreMenuBar();
			}
		}

		/// <summary>
		/// Thin wrapper; all toggle logic lives in MoveStoreMenuBar.
		/// </summary>
		public void ShowHideStoreMenuBar()
		{
			this.MoveStoreMenuBar();
		}

		/// <summary>
		/// Toggles the store bar by sliding the item holder. Controls are disabled before the tween
		/// check, so a tap during a running slide leaves them disabled until that slide's
		/// completion callback calls UpdateBottomBarControl.
		/// </summary>
		public void MoveStoreMenuBar()
		{
			GameObject bottomMenu = this.mBottomMenu;
			Button storeButton = this.mBottomMenuStoreButton;
			GameObject closeStateOffTag = null;
			if (this.mStoreCloseStateOffTag != null)
			{
				closeStateOffTag = this.mStoreCloseStateOffTag.gameObject;
			}
			GameObject storeNIcon = this.mStoreNIcon;
			Button closeButton = this.mBottomMenuCloseButton;
			GameObject openStateOffTag = null;
			if (this.mStoreOpenStateOffTag != null)
			{
				openStateOffTag = this.mStoreOpenStateOffTag.gameObject;
			}
			GameObject itemHolder = this.mBottomMenuItemHolder;
			GameObject storeElement = this.mBottomMenuStoreElement;
			this.EnableBottomBarControl(false);
			// The holder width is read before any movement. The closing branch uses it to push the
			// holder fully out of view.
			float width = itemHolder.GetComponent<RectTransform>().rect.width;
			itemHolder.SetIsVisible(true);
			// A holder that is already sliding makes repeated taps do nothing, so two tweens never
			// fight over its x position.
			if (LeanTween.isTweening(itemHolder))
			{
				return;
			}
			this.mIsMenuBarAnimating = true;
			// An open bar closes. Example: initial x 0, holder width 600, close button width 80
			// gives a target x of -680, sliding the holder left past its own width plus the close
			// button.
			if (this.mIsMenuBarVisible)
			{
				this.mIsMenuBarVisible = false;
				float targetX = this.mBottomMenuItemHolderInitPos.x - width - closeButton.GetComponent<RectTransform>().rect.width;
				LeanTween.moveLocalX(itemHolder, targetX, SCUserInterfaceManager.kUIBottomMainMenuCloseSpeed).setOnComplete(delegate()
				{
					this.StoreMenuAnimationEnded(itemHolder);
				});
				// During the slide, both branches show the close button and, with offers, the
				// open-state sale tag. StoreMenuAnimationEnded sets the final visibility once the
				// tween ends.
				closeButton.gameObject.SetIsVisible(true);
				if (SCSalesManager.Instance.HasAnyOffersForAppliances() || SCSalesManager.Instance.HasAnyOffersForDecorative())
				{
					if (openStateOffTag != null)
					{
						openStateOffTag.SetIsVisible(true);
					}
				}
				storeButton.gameObject.SetIsVisible(false);
				if (closeStateOffTag != null)
				{
					closeStateOffTag.SetIsVisible(false);
				}
				storeNIcon.SetIsVisible(false);
				storeElement.SetIsVisible(false);
				// The closing branch passes true as the first argument to ShowBottomRightButtons;
				// the opening branch passes false.
				this.ShowBottomRightButtons(true, true);
			}
			else
			{
				// A closed bar opens by sliding back to the recorded initial x.
				this.mIsMenuBarVisible = true;
				float targetX = this.mBottomMenuItemHolderInitPos.x;
				LeanTween.moveLocalX(itemHolder, targetX, SCUserInterfaceManager.kUIBottomMainMenuOpenSpeed).setOnComplete(delegate()
				{
					this.StoreMenuAnimationEnded(itemHolder);
				});
				closeButton.gameObject.SetIsVisible(true);
				if (SCSalesManager.Instance.HasAnyOffersForAppliances() || SCSalesManager.Instance.HasAnyOffersForDecorative())
				{
					if (openStateOffTag != null)
					{
						openStateOffTag.SetIsVisible(true);
					}
				}
				storeButton.gameObject.SetIsVisible(false);
				if (closeStateOffTag != null)
				{
					closeStateOffTag.SetIsVisible(false);
				}
				storeNIcon.SetIsVisible(false);
				storeElement.SetIsVisible(false);
				this.ShowBottomRightButtons(false, true);
			}
			// Sparkles are refreshed after the sale tags have been toggled above.
			this.UpdateCloseSalesTagSparkleAnimation(null);
			this.UpdateOpenSalesTagSparkleAnimation(null);
		}

		/// <summary>
		/// Completion callback for both slide directions. An open bar hides the store button and
		/// store element. A closed bar shows them and hides the close button and the open-state
		/// tag. The animating flag is cleared before the controls are refreshed.
		/// </summary>
		public void StoreMenuAnimationEnded(object inObj)
		{
			Button storeButton = this.mBottomMenuStoreButton;
			Button closeButton = this.mBottomMenuCloseButton;
			GameObject openStateOffTag = null;
			if (this.mStoreOpenStateOffTag != null)
			{
				openStateOffTag = this.mStoreOpenStateOffTag.gameObject;
			}
			GameObject storeElement = this.mBottomMenuStoreElement;
			if (this.mIsMenuBarVisible)
			{
				storeButton.gameObject.SetIsVisible(false);
				storeElement.SetIsVisible(false);
			}
			else
			{
				storeButton.gameObject.SetIsVisible(true);
				storeElement.SetIsVisible(true);
				closeButton.gameObject.SetIsVisible(false);
				if (openStateOffTag != null)
				{
					openStateOffTag.SetIsVisible(false);
				}
			}
			this.mIsMenuBarAnimating = false;
			this.UpdateBottomBarControl();
		}

		/// <summary>
		/// Acts only on the player's own restaurant scene. Controls are enabled only in gameplay
		/// mode with the bar open; every other combination disables them.
		/// </summary>
		public void UpdateBottomBarControl()
		{
			if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf && this != null)
			{
				this.EnableBottomBarControl(this.mUIMode == SCUserInterfaceMode.eUIModeGamePlay && this.mIsMenuBarVisible);
			}
		}

		/// <summary>
		/// Refreshes the store bar. True activates the holder, writes badge counts and pops in each
		/// hidden button. False deactivates the holder and hides buttons and badges at once. If any
		/// of the ten button or badge references is null, that whole block is skipped, but the
		/// open-state and per-button sale tag logic at the end still runs.
		/// </summary>
		public void EnableBottomBarControl(bool inState)
		{
			Button applianceButton = this.mStoreAppliancesButton;
			Button farmButton = this.mStoreFarmItemButton;
			Button tableSetButton = this.mStoreTableSetButton;
			Button staffButton = this.mStoreStaffsButton;
			Button decoreButton = this.mStoreDecorativesButton;
			GameObject storeAppNIcon = this.mStoreAppliancesNIcon;
			GameObject storeFarmItemNIcon = this.mStoreFarmItemNIcon;
			GameObject storeTableSetNIcon = this.mStoreTableSetNIcon;
			GameObject storeStaffsNIcon = this.mStoreStaffsNIcon;
			GameObject storeDecorativesNIcon = this.mStoreDecorativesNIcon;
			// Offers are queried once and reused for every tag decision below.
			bool hasApplianceOffers = false;
			bool hasDecorativeOffers = false;
			if (SCSalesManager.Instance.HasAnyOffersForAppliances())
			{
				hasApplianceOffers = true;
			}
			if (SCSalesManager.Instance.HasAnyOffersForDecorative())
			{
				hasDecorativeOffers = true;
			}
			if (applianceButton != null && farmButton != null && tableSetButton != null && staffButton != null && decoreButton != null && storeAppNIcon != null && storeFarmItemNIcon != null && storeTableSetNIcon != null && storeStaffsNIcon != null && storeDecorativesNIcon != null)
			{
				// All off tags start hidden and are shown again below only where the matching
				// button is visible and has offers.
				if (this.mStoreCloseStateOffTag != null)
				{
					this.mStoreCloseStateOffTag.gameObject.SetIsVisible(false);
				}
				this.mStoreAppliancesOffTag.gameObject.SetIsVisible(false);
				this.mStoreFarmItemOffTag.gameObject.SetIsVisible(false);
				this.mStoreTableSetOffTag.gameObject.SetIsVisible(false);
				this.mStoreStaffsOffTag.gameObject.SetIsVisible(false);
				this.mStoreDecorativesOffTag.gameObject.SetIsVisible(false);
				GameObject storeNIcon = this.mStoreNIcon;
				// Example: 3 unlocked terrain entities, a decorative subtype-1 maximum of 5 at the
				// current level, and 2 placed gives a badge of 3 + 5 - 2 = 6. Placing more than
				// the maximum makes the second term negative.
				int storeBadgeCount = SCGameStateManager.Instance.GetCountOfUnlockedTerrainEntities();
				GameObject storeButtonObject = this.mBottomMenuStoreButton.gameObject;
				uint levelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
				int maxQuantityOfEntity = SCGameEntityManager.Instance.GetMaxQuantityOfEntity(SCGameEntityTypes.eSCGameEntityTypeDecorative, 1, (int)levelNumber);
				List<SCGameObject> gameObjectsOfEntitySubType = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 1u, false);
				int count = gameObjectsOfEntitySubType.Count;
				storeBadgeCount += maxQuantityOfEntity - count;
				if (storeButtonObject.IsVisible())
				{
					if (storeNIcon != null)
					{
						// The store badge shows only when the bar is being disabled and the count
						// is positive. When enabling, the per-button badges take over.
						storeNIcon.SetIsVisible(!inState && storeBadgeCount > 0);
					}
					if (storeBadgeCount > 0)
					{
						Text storeNIconText = this.mStoreNIconText;
						storeNIconText.SetText(CUtilities.CStringWithFormat("%d", new object[]
						{
							storeBadgeCount
						}));
						// The style keyed "unlck_noitif_count" is applied after the text is set.
						SCTextConfigManager.Instance().ApplyTextToTextComponent(storeNIconText, "unlck_noitif_count", true, false, false);
					}
					if ((hasApplianceOffers || hasDecorativeOffers) && this.mStoreCloseStateOffTag != null)
					{
						this.mStoreCloseStateOffTag.gameObject.SetIsVisible(true);
					}
				}
				else
				{
					if (storeNIcon != null)
					{
						storeNIcon.SetIsVisible(false);
					}
					if (this.mStoreCloseStateOffTag != null)
					{
						this.mStoreCloseStateOffTag.gameObject.SetIsVisible(false);
					}
				}
				this.UpdateCloseSalesTagSparkleAnimation(null);
				this.UpdateOpenSalesTagSparkleAnimation(null);
				// This counter is reused for each button in turn, so each block sets it before
				// reading it.
				int unlockedCount = 0;
				// When enabling, each button pops in after a staggered delay of popInDelay times its
				// index: 0, 0.01, 0.02, 0.03 and 0.04 seconds. This only happens if its visibility
				// differs from the requested state.
				if (inState)
				{
					// The holder and close button are activated before any delayed call, so each
					// pop-in acts on active objects.
					this.mBottomMenuItemHolder.SetActive(inState);
					this.mBottomMenuCloseButton.gameObject.SetActive(inState);
					// Cancelling pending tweens and delayed calls on the button keeps a second
					// enable from stacking a second pop-in.
					LeanTween.cancel(applianceButton.gameObject, false);
					float popInDelay = 0.01f;
					unlockedCount = SCGameStateManager.Instance.GetCountOfUnlockedApplianceEntities();
					if (unlockedCount > 0)
					{
						// The InfoHolder carries the badge object to ButtonPopupDidEnd, which
						// shows the badge and destroys the holder when the pop animation ends. An
						// existing holder is reused. If the button is already visible, no pop-in
						// runs and the badge is not shown from here.
						InfoHolder applianceInfoHolder = applianceButton.gameObject.GetComponent<InfoHolder>();
						if (applianceInfoHolder == null)
						{
							applianceInfoHolder = applianceButton.gameObject.AddComponent<InfoHolder>();
						}
						applianceInfoHolder.SetInfo(storeAppNIcon);
						Text storeAppNIconText = this.mStoreAppliancesNIconText;
						storeAppNIconText.SetText(CUtilities.CStringWithFormat("%d", new object[]
						{
							unlockedCount
						}));
						SCTextConfigManager.Instance().ApplyTextToTextComponent(storeAppNIconText, "unlck_noitif_count", true, false, false);
					}
					// Only buttons whose visibility differs from the request get a pop-in; an
					// already visible button keeps its state without animating.
					if (applianceButton.gameObject.IsVisible() != inState)
					{
						LeanTween.delayedCall(applianceButton.gameObject, popInDelay * 0f, delegate()
						{
							this.ShowAndAnimateBottomBarControl(applianceButton);
						});
					}
					LeanTween.cancel(farmButton.gameObject, false);
					unlockedCount = SCGameStateManager.Instance.GetCountOfUnlockedFarmEntities();
					if (unlockedCount > 0)
					{
						InfoHolder farmInfoHolder = farmButton.gameObject.GetComponent<InfoHolder>();
						if (farmInfoHolder == null)
						{
							farmInfoHolder = farmButton.gameObject.AddComponent<InfoHolder>();
						}
						farmInfoHolder.SetInfo(storeFarmItemNIcon);
						Text storeFarmItemNIconText = this.mStoreFarmItemNIconText;
						storeFarmItemNIconText.SetText(CUtilities.CStringWithFormat("%d", new object[]
						{
							unlockedCount
						}));
						SCTextConfigManager.Instance().ApplyTextToTextComponent(storeFarmItemNIconText, "unlck_noitif_count", true, false, false);
					}
					if (farmButton.gameObject.IsVisible() != inState)
					{
						LeanTween.delayedCall(farmButton.gameObject, popInDelay * 1f, delegate()
						{
							this.ShowAndAnimateBottomBarControl(farmButton);
						});
					}
					LeanTween.cancel(tableSetButton.gameObject, false);
					unlockedCount = SCGameStateManager.Instance.GetCountOfUnlockedTableSetEntities();
					// The table set badge also counts free decorative subtype-1 slots. Example: 0
					// unlocked table sets, maximum 5, 2 placed gives a badge of 3. Any unlocked
					// table sets show only their own count.
					if (unlockedCount > 0 || maxQuantityOfEntity > count)
					{
						if (unlockedCount == 0)
						{
							unlockedCount = maxQuantityOfEntity - count;
						}
						InfoHolder tableSetInfoHolder = tableSetButton.gameObject.GetComponent<InfoHolder>();
						if (tableSetInfoHolder == null)
						{
							tableSetInfoHolder = tableSetButton.gameObject.AddComponent<InfoHolder>();
						}
						tableSetInfoHolder.SetInfo(storeTableSetNIcon);
						Text storeTableSetNIconText = this.mStoreTableSetNIconText;
						storeTableSetNIconText.SetText(CUtilities.CStringWithFormat("%d", new object[]
						{
							unlockedCount
						}));
						SCTextConfigManager.Instance().ApplyTextToTextComponent(storeTableSetNIconText, "unlck_noitif_count", true, false, false);
					}
					if (tableSetButton.gameObject.IsVisible() != inState)
					{
						LeanTween.delayedCall(tableSetButton.gameObject, popInDelay * 2f, delegate()
						{
							this.ShowAndAnimateBottomBarControl(tableSetButton);
						});
					}
					LeanTween.cancel(staffButton.gameObject, false);
					unlockedCount = SCGameStateManager.Instance.GetCountOfUnlockedStaffEntities();
					if (unlockedCount > 0)
					{
						InfoHolder staffInfoHolder = staffButton.gameObject.GetComponent<InfoHolder>();
						if (staffInfoHolder == null)
						{
							staffInfoHolder = staffButton.gameObject.AddComponent<InfoHolder>();
						}
						staffInfoHolder.SetInfo(storeStaffsNIcon);
						Text storeStaffsNIconText = this.mStoreStaffsNIconText;
						storeStaffsNIconText.SetText(CUtilities.CStringWithFormat("%d", new object[]
						{
							unlockedCount
						}));
						SCTextConfigManager.Instance().ApplyTextToTextComponent(storeStaffsNIconText, "unlck_noitif_count", true, false, false);
					}
					if (staffButton.gameObject.IsVisible() != inState)
					{
						LeanTween.delayedCall(staffButton.gameObject, popInDelay * 3f, delegate()
						{
							this.ShowAndAnimateBottomBarControl(staffButton);
						});
					}
					LeanTween.cancel(decoreButton.gameObject, false);
					unlockedCount = SCGameStateManager.Instance.GetCountOfUnlockedDecoEntities();
					if (unlockedCount > 0)
					{
						InfoHolder decoreInfoHolder = decoreButton.gameObject.GetComponent<InfoHolder>();
						if (decoreInfoHolder == null)
						{
							decoreInfoHolder = decoreButton.gameObject.AddComponent<InfoHolder>();
						}
						decoreInfoHolder.SetInfo(storeDecorativesNIcon);
						Text storeDecorativesNIconText = this.mStoreDecorativesNIconText;
						storeDecorativesNIconText.SetText(CUtilities.CStringWithFormat("%d", new object[]
						{
							unlockedCount
						}));
						SCTextConfigManager.Instance().ApplyTextToTextComponent(storeDecorativesNIconText, "unlck_noitif_count", true, false, false);
					}
					if (decoreButton.gameObject.IsVisible() != inState)
					{
						LeanTween.delayedCall(decoreButton.gameObject, popInDelay * 4f, delegate()
						{
							this.ShowAndAnimateBottomBarControl(decoreButton);
						});
					}
				}
				else
				{
					// The holder and close button are deactivated only if the holder is active.
					if (this.mBottomMenuItemHolder.activeSelf)
					{
						this.mBottomMenuItemHolder.SetActive(false);
						this.mBottomMenuCloseButton.gameObject.SetActive(false);
					}
					LeanTween.cancel(applianceButton.gameObject, false);
					// This also stops any pending delayed pop-in, so a button cannot reappear
					// after it is hidden here.
					this.RemoveBottomBarAnimation(applianceButton.gameObject);
					applianceButton.gameObject.SetIsVisible(inState);
					LeanTween.cancel(farmButton.gameObject, false);
					this.RemoveBottomBarAnimation(farmButton.gameObject);
					farmButton.gameObject.SetIsVisible(inState);
					LeanTween.cancel(tableSetButton.gameObject, false);
					this.RemoveBottomBarAnimation(tableSetButton.gameObject);
					tableSetButton.gameObject.SetIsVisible(inState);
					LeanTween.cancel(staffButton.gameObject, false);
					this.RemoveBottomBarAnimation(staffButton.gameObject);
					staffButton.gameObject.SetIsVisible(inState);
					LeanTween.cancel(decoreButton.gameObject, false);
					this.RemoveBottomBarAnimation(decoreButton.gameObject);
					decoreButton.gameObject.SetIsVisible(inState);
					// Badges are hidden directly, because no pop-in will run ButtonPopupDidEnd for
					// them.
					storeAppNIcon.SetIsVisible(inState);
					storeFarmItemNIcon.SetIsVisible(inState);
					storeTableSetNIcon.SetIsVisible(inState);
					storeStaffsNIcon.SetIsVisible(inState);
					storeDecorativesNIcon.SetIsVisible(inState);
				}
			}
			// The open-state tag is reset to hidden. It shows again only with offers, the bar
			// flagged open and the item holder visible.
			GameObject openStateOffTag = null;
			if (this.mStoreOpenStateOffTag != null)
			{
				openStateOffTag = this.mStoreOpenStateOffTag.gameObject;
			}
			if (openStateOffTag != null)
			{
				openStateOffTag.SetIsVisible(false);
			}
			if (hasApplianceOffers || hasDecorativeOffers)
			{
				if (openStateOffTag != null && this.mIsMenuBarVisible)
				{
					GameObject itemHolder = this.mBottomMenuItemHolder;
					if (itemHolder.IsVisible())
					{
						openStateOffTag.SetIsVisible(true);
					}
				}
			}
			// When enabling, the buttons are usually still hidden until their pop-in, so these
			// tags are set again in ButtonPopupDidEnd.
			if (applianceButton != null && applianceButton.gameObject.IsVisible() && hasApplianceOffers)
			{
				this.mStoreAppliancesOffTag.gameObject.SetIsVisible(true);
			}
			if (decoreButton != null && decoreButton.gameObject.IsVisible() && hasDecorativeOffers)
			{
				this.mStoreDecorativesOffTag.gameObject.SetIsVisible(true);
			}
		}

		/// <summary>
		/// Target of the delayed calls in EnableBottomBarControl, which pass a Button; any other
		/// type makes the cast throw. Other tweens on the object are cancelled, alpha is set to 0,
		/// and the object is made visible. The guide pop_up animation is then played, and its end
		/// calls ButtonPopupDidEnd.
		/// </summary>
		public void ShowAndAnimateBottomBarControl(object inObject)
		{
			Button button = (Button)inObject;
			if (button != null)
			{
				GameObject buttonObject = button.gameObject;
				this.RemoveBottomBarAnimation(buttonObject);
				buttonObject.SetAlpha(0f);
				this.ButtonPopupWillStart(buttonObject);
				AnimationManager animationManager = AnimationManager.Instance();
				animationManager.LoadGuideAnimationForElement(buttonObject, "guide/pop_up_anim", false, new AnimationDidEndSelector(this.ButtonPopupDidEnd));
			}
		}

		/// <summary>
		/// Cancels every LeanTween tween and delayed call on the element; null does nothing.
		/// </summary>
		public void RemoveBottomBarAnimation(GameObject inElement)
		{
			if (inElement != null)
			{
				LeanTween.cancel(inElement);
			}
		}

		/// <summary>
		/// Receives the GameObject, not the Button, so the button becomes visible but stays at
		/// alpha 0 until the animation takes over.
		/// </summary>
		public void ButtonPopupWillStart(object inObject)
		{
			GameObject buttonObject = (GameObject)inObject;
			if (buttonObject != null)
			{
				buttonObject.SetIsVisible(true);
			}
		}

		/// <summary>
		/// Receives the finished GuideAnimationElement and restores alpha 1, undoing the 0 set
		/// before the pop. The holder is destroyed after its badge is shown, so a later pop without
		/// a new count cannot show a stale badge. Sale tags are re-shown from the current offers,
		/// whichever button finished.
		/// </summary>
		public void ButtonPopupDidEnd(object inObject)
		{
			GuideAnimationElement guideAnimationElement = (GuideAnimationElement)inObject;
			if (guideAnimationElement != null)
			{
				GameObject buttonObject = guideAnimationElement.gameObject;
				buttonObject.SetAlpha(1f);
				InfoHolder infoHolder = buttonObject.GetComponent<InfoHolder>();
				if (infoHolder != null)
				{
					// The cast relies on EnableBottomBarControl storing a badge GameObject through
					// SetInfo.
					GameObject badgeIcon = (GameObject)infoHolder.GetInfo();
					badgeIcon.SetIsVisible(true);
					UnityEngine.Object.Destroy(infoHolder);
				}
				if (SCSalesManager.Instance.HasAnyOffersForAppliances())
				{
					this.mStoreAppliancesOffTag.gameObject.SetIsVisible(true);
				}
				if (SCSalesManager.Instance.HasAnyOffersForDecorative())
				{
					this.mStoreDecorativesOffTag.gameObject.SetIsVisible(true);
				}
			}
		}

		/// <summary>
		/// Reuses an existing dialog scene 15012 by making it visible. Otherwise it loads one with
		/// 45 and shows it from the appliance button's rect position. The entity id is set only on
		/// first load, so a reused dialog keeps whatever id it had.
		/// </summary>
		public void ShowApplicancesScene(int inApplianceEntityId = 0)
		{
			Vector2 rect = this.mStoreAppliancesButton.GetComponent<RectTransform>().rect.position;
			ApplianceScene applianceScene = (ApplianceScene)SceneHandler.Instance().GetDialogScene(15012);
			if (applianceScene == null)
			{
				applianceScene = SCDialogManager.Instance.LoadDialogFor<ApplianceScene>(15012, 45);
				SCDialogManager.Instance.SetupAndShowDialog(applianceScene, 45, rect, 1, 0, false);
				applianceScene.SetApplianceEntityId(inApplianceEntityId);
			}
			else
			{
				applianceScene.gameObject.SetIsVisible(true);
			}
		}

		/// <summary>
		/// Same reuse-or-load pattern as the appliance dialog, anchored on the table set button's
		/// rect position.
		/// </summary>
		public void ShowTableSetScene()
		{
			Vector2 rect = this.mStoreTableSetButton.GetComponent<RectTransform>().rect.position;
			TableSetScene tableSetScene = (TableSetScene)SceneHandler.Instance().GetDialogScene(15014);
			if (tableSetScene == null)
			{
				tableSetScene = SCDialogManager.Instance.LoadDialogFor<TableSetScene>(15014, 45);
				SCDialogManager.Instance.SetupAndShowDialog(tableSetScene, 45, rect, 1, 0, false);
			}
			else
			{
				tableSetScene.gameObject.SetIsVisible(true);
			}
		}

		/// <summary>
		/// Same reuse-or-load pattern, anchored on the decoratives button's rect position.
		/// </summary>
		public void ShowDecorativesScene()
		{
			Vector2 rect = this.mStoreDecorativesButton.GetComponent<RectTransform>().rect.position;
			DecorativesScene decorativesScene = (DecorativesScene)SceneHandler.Instance().GetDialogScene(15016);
			if (decorativesScene == null)
			{
				decorativesScene = SCDialogManager.Instance.LoadDialogFor<DecorativesScene>(15016, 45);
				SCDialogManager.Instance.SetupAndShowDialog(decorativesScene, 45, rect, 1, 0, false);
			}
			else
			{
				decorativesScene.gameObject.SetIsVisible(true);
			}
		}

		/// <summary>
		/// Opens at the given screen point rather than at a button. The ingredient type is applied
		/// only when the dialog is first created.
		/// </summary>
		public void ShowIngredientsScene(uint inSubType, CPoint inScreenPoint)
		{
			IngredientsScene ingredientsScene = (IngredientsScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.IngredientsScene);
			if (ingredientsScene == null)
			{
				ingredientsScene = SCDialogManager.Instance.LoadDialogFor<IngredientsScene>(SceneHandler.SceneType.IngredientsScene, 45);
				SCDialogManager.Instance.SetupAndShowDialog(ingredientsScene, 45, new Vector2(inScreenPoint.x, inScreenPoint.y), 1, 0, false);
				ingredientsScene.SelectForIngredientType(inSubType);
			}
			else
			{
				ingredientsScene.gameObject.SetIsVisible(true);
			}
		}

		/// <summary>
		/// The entity id and tab are set before SetupAndShowDialog, unlike the appliance id, which
		/// is set after. Like the others, a reused dialog only becomes visible and ignores both
		/// arguments.
		/// </summary>
		public void ShowStaffsScene(int inTab = 0, uint inSelectedEntityID = 0u)
		{
			Vector2 rect = this.mStoreStaffsButton.GetComponent<RectTransform>().rect.position;
			StaffsScene staffsScene = (StaffsScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.StaffsScene);
			if (staffsScene == null)
			{
				staffsScene = SCDialogManager.Instance.LoadDialogFor<StaffsScene>(SceneHandler.SceneType.StaffsScene, 45);
				staffsScene.SelectedEntityID(inSelectedEntityID);
				staffsScene.SetSelectedTab((SCStaffsTabNames)inTab);
				SCDialogManager.Instance.SetupAndShowDialog(staffsScene, 45, rect, 1, 0, false);
			}
			else
			{
				staffsScene.gameObject.SetIsVisible(true);
			}
		}

		/// <summary>
		/// Forwards (-1, -1) as the point to the CPoint overload.
		/// </summary>
		public void ShowBackyardItemsScene()
		{
			this.ShowBackyardItemsScene(new CPoint(-1f, -1f));
		}
	}
}

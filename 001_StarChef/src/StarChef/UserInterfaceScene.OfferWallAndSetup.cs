/*
 * Keeps the main HUD in step with game state. It decides when the cross-promo button, offer wall
 * icon, daily calendar, daily challenge and tutorials appear, credits offer wall rewards, puts the
 * HUD into its starting state, reacts to scene transitions and language changes, and opens
 * purchase and out-of-currency dialogs. The offer wall methods find their map object by looking up
 * entity id 10115 and use the first match. The daily offer wall tally kept in SCUserDetailsManager
 * is reset by CheckAndShowOfferWall on a new local day and increased by CreditOfferWallReward,
 * which then calls CheckAndShowOfferWall again. The four visibility and touch setters each keep a
 * signed counter that every show or hide call moves by one, so each hide must be matched by a
 * show.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;
using Neuron;
using Spine;

namespace StarChef
{
	public partial class UserInterfaceScene : MonoBehaviour
{
		/// <summary>
		/// Shows the button only when four conditions hold: the user details flag allows it, the
		/// player level has reached the configured display level, neither daily calendar control is
		/// visible, and the store link has not been visited. Otherwise it hides the button and
		/// clears its animation. Because it reads the calendar controls' visibility, it gives the
		/// right answer only after those controls have been shown or hidden.
		/// </summary>
		public void CheckAndShowRemyCrossPromoBtnControl()
		{
			bool isDailyCalendarVisiblity = GameObject_Ext.IsVisible(mDailyCalendarControl) ||
																	GameObject_Ext.IsVisible(mDailyCalendarComingSoonCntrl);
			bool hasAlreadyVisitedRemyStoreUrl = SCUserDetailsManager.Instance.HasVisitedRemyStoreLink();
			
			// The level is cast to int before the comparison. Level 12 against a display level of
			// 10 passes, and level 9 fails.
			bool hasReachedPlayerLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber() >=
																	 SCGameVariablesConfigManager.Instance().GetRemyCrossPromoBtnDisplayLevel();
			
			if(SCUserDetailsManager.Instance.ShouldShowRemyCrossPromoBtn() &&
				 hasReachedPlayerLevel &&
				 !isDailyCalendarVisiblity &&
				 !hasAlreadyVisitedRemyStoreUrl)
			{
				if(mRemyCrossPromoBtn != null)
				{
					mRemyCrossPromoBtn.gameObject.SetActive(true);
				}
				if(mRemyCrossPromoAnim.AnimationState != null)
				{
					// Starts the looping "new_game" animation on track 0 only when nothing is
					// playing there. Repeated calls while the button is shown therefore leave the
					// running loop alone instead of restarting it.
					TrackEntry track = mRemyCrossPromoAnim.AnimationState.GetCurrent (0);
					if(track == null)
					{
						mRemyCrossPromoAnim.AnimationState.SetAnimation(0, "new_game", true);
					}
				}
			}
			else
			{
				if(mRemyCrossPromoBtn != null)
				{
					mRemyCrossPromoBtn.gameObject.SetActive(false);
				}
				if(mRemyCrossPromoAnim.AnimationState != null)
				{
					// Clearing track 0 on hide leaves the track empty, so the next time the button
					// is shown the loop starts again.
					mRemyCrossPromoAnim.AnimationState.ClearTrack(0);
				}
			}
		}
		
		/// <summary>
		/// Shows the increased goodies limit dialog in variant 1. This happens only while the cater
		/// unlock limit is not yet usable and terrain group 33 is unlocked.
		/// </summary>
		public void CheckAndShowGoodyLimitIncreaseForCaterUnlock()
		{
			if(!SCUserDetailsManager.Instance.CanUseCaterUnlkGodyMaxLimit() &&
				 SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(33)){
				ShowIncreasedMaxGoodiesDialog(1);
			}		
		}
		
		public void CheckAndShowGoodyLimitIncreaseForFBFriendAdd()
		{
			// Runs only while the friend-add limit is not yet usable. Both thresholds must then be
			// met. For example, level 20 against a configured level of 18, with 5 friends against
			// a required 5, shows dialog variant 2. At level 17 nothing is shown, whatever the
			// friend count.
			if(!SCUserDetailsManager.Instance.CanUseFBFriendAddGodyMaxLimit()){
				int fbFriendCnt = SCFriendInfoManager.Instance.GetFacebookFriendCount();
				int neededFBFrndCnt = SCGameVariablesConfigManager.Instance().GetFBFrdCntToIncGodyMaxLmt();
				int lastGoodyMaxLmtPlyrLvl = (int)SCGameVariablesConfigManager.Instance().GetLastGoodiesMaxLimitLevel();
				int playerLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
				
				if(playerLevel>=lastGoodyMaxLmtPlyrLvl &&
					 fbFriendCnt>=neededFBFrndCnt){
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowIncreasedMaxGoodiesDialog(2);
				}
			}		
		}
		
		/// <summary>
		/// The app and saved versions are compared as plain strings, so any difference counts as a
		/// change, including a lower app version. Storing the app version after adding the new
		/// items makes this pass run once per version change.
		/// </summary>
		public void CheckForNewItemOnVersionUpgrade()
		{
			string appVersionNumber = SCUtilities.GetAppVersion();
			string userSavedVersionNo = SCUserDetailsManager.Instance.GetCurrVersionNumber();
			
			if(appVersionNumber != userSavedVersionNo){
				SCGameStateManager.Instance.AddAllNewItemsforCurrentVersion();				
				SCUserDetailsManager.Instance.SetCurrVersionNumber(appVersionNumber);
			}
		}
		
		/// <summary>
		/// The three branches are exclusive and checked in priority order: an event that is already
		/// showing, then the day before an event (coming-soon control), then a pending event not
		/// yet shown, which is set up before its control is displayed.
		/// </summary>
		public void CheckForDailyCalendarEvent()
		{
			SCDailyCalendarEventManager dailyCalEventManager = SCDailyCalendarEventManager.Instance;
			
			if(dailyCalEventManager.IsShowingAnyDailyCalendarEvent()){
				// The day rollover is checked before the control is shown, so the control reflects
				// the current day.
				dailyCalEventManager.CheckForNewDay();
				ShowDailyCalendarEventControlForEvent();
				// The day's tick is removed only while the current day's goal is still incomplete.
				if(!SCDailyCalendarEventManager.Instance.CheckGoalCompletedForCurrDay()){
					RemoveTickOnDayGoalStart();
				}
			}
			else if(dailyCalEventManager.IsPreviousDayOfDailyCalendarEvent()){
				ShowDailyCalendarCmngSoonControlForEvent();
			}
			else if(dailyCalEventManager.HasAnyDailyCalendarEvent() &&
							!dailyCalEventManager.HasShownCurrentDailyCalendarEvent())
			{
				dailyCalEventManager.SetupDailyCalendarEvent();
				ShowDailyCalendarEventControlForEvent();
			}
			
		}
		
		
		
		/// <summary>
		/// Once the player reaches the unlock level, the goal check runs one second later through
		/// LeanTween rather than straight away. Below the unlock level nothing is scheduled.
		/// </summary>
		public void CheckAndShowDailyChallengeEventGoal()
		{
			uint playerLevelNo = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			long dailyChallengeUnlockLevel = SCGameVariablesConfigManager.Instance().GetDailyChallengeUnlockLevel();
			
			if(playerLevelNo >= dailyChallengeUnlockLevel)
			{
				LeanTween.delayedCall(1.0f,
					() =>
					{
						SCDailyChallengeGoalManager.Instance.CheckAndShowAnyDailyChallengeGoal();
					});				
			}
		}
		
		/// <summary>
		/// Tutorial step 231 is shown first. Step 233 is shown only after 231 is complete, and once
		/// both are complete nothing happens.
		/// </summary>
		public void ShowVideoAdTutorial()
		{
			if(!SCTutorialManager.Instance().IsTutorialStepCompleted(231u)){
				SCTutorialManager.Instance().ShowTutorialStep(231u);
			
			}else if(!SCTutorialManager.Instance().IsTutorialStepCompleted(233u)){
				SCTutorialManager.Instance().ShowTutorialStep(233u);
			}
		}
		
		/// <summary>
		/// Finds the offer wall object and its CControlElement and returns quietly if either is
		/// missing. When the user details allow the offer wall, it resets the daily tally on a new
		/// local day, may start the tutorial, and makes the icon active and looping only while
		/// today's earned amount is below the level's cap. When the offer wall is not allowed, the
		/// object is hidden and put in its end state.
		/// </summary>
		public void CheckAndShowOfferWall(System.Object inObject)
		{
			List<SCGameObject> listGameObjs = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10115);
			
			
			if(listGameObjs!=null && listGameObjs.Count > 0){
				SCGameObject gameObj = listGameObjs[0];
				CControlElement coinsIconControl = null;
				if(gameObj!=null && gameObj.GetRenderElementRef()!=null){
					coinsIconControl = gameObj.GetRenderElementRef().gameObject.GetComponent<CControlElement>();
				}
				
				int currPlrLvl = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
				if(coinsIconControl!=null){
					CRenderElement renderEle = null;
					
					// Prefers the child element tagged SC_OBJECT_ITEM_ELE_TAG and falls back to
					// the control's own render element when there is no such child.
					if((renderEle = coinsIconControl.renderElement.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG, false))==null){
						renderEle = coinsIconControl.renderElement;
					}
					// Only when the parent holds more than one child, the first child is set to a
					// fixed 0.75 scale. Because the scale is assigned rather than multiplied,
					// repeated calls do not shrink it further.
					if(renderEle.mParGameObject != null && renderEle.mParGameObject.transform.childCount > 1){
						GameObject gameObj2 = renderEle.mParGameObject.transform.GetChild(0).gameObject;
						gameObj2.transform.localScale = new Vector3(0.75f, 0.75f, 1.0f);
					}
					
					if(SCUserDetailsManager.Instance.CanShowOfferWall()){
						// Both the saved time and the current time are converted to local time, so
						// IsSameDay compares local calendar days. On a new day the stored time
						// becomes now and the earned amount goes back to 0.
						double tapjoyOfferWallTime = SCUtilities.GetLocalTime(SCUserDetailsManager.Instance.GetTapjoyOfferWallTime());
						double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
						double currentLocalTime = SCUtilities.GetLocalTime(currentTime);
						
						bool canShowOfferWall = false;
						if(!SCUtilities.IsSameDay(tapjoyOfferWallTime, currentLocalTime)){
							SCUserDetailsManager.Instance.SetTapjoyOfferWallTime(currentTime);
							SCUserDetailsManager.Instance.SetTapjoyOfferWallRewardAmount(0);
						}
						
						int playerLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
						int tapjoyOffersUnlockLevel = SCGameVariablesConfigManager.Instance().GetTapjoyOffersUnlockLevel();
						// Uses equality rather than >=, so the tutorial is offered only while the
						// player is exactly at the unlock level and in their own scene.
						// ShowOfferWallTutorial itself skips a step that is already complete.
						if( playerLevel == tapjoyOffersUnlockLevel &&  
								SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf){
							ShowOfferWallTutorial();
								
						}

						// Example: with 40 earned against a cap of 50 the icon is active and
						// loops. With 50 earned it becomes inactive, goes to its end state, and
						// the new-plus effect is shown instead.
						if(SCUserDetailsManager.Instance.GetTapjoyOfferWallRewardAmount()
							< SCGameVariablesConfigManager.Instance().GetTapjoyOffersRewardAmount(currPlrLvl)){
							canShowOfferWall = true;	
						}
						
						// The object is shown in both the capped and uncapped cases; only its
						// active state, the plus effect and its animation state differ.
						gameObj.ShowObject();
						
						
						coinsIconControl.SetIsActive(canShowOfferWall);						
						CRenderElement newPlusEle = null;
						
						newPlusEle = coinsIconControl.renderElement.ChildWithTag((int)CustomTags.SC_TERRAIN_NEW_PLUS_EFFECT);
						if(newPlusEle != null){
							newPlusEle.SetIsVisible(!canShowOfferWall);
						}
						
						if(canShowOfferWall){
							gameObj.GotoRunningState("loop","end",true,null);
						}else{
							gameObj.GotoEndState();
						}
					}else{	
						gameObj.HideObject();
						gameObj.GotoEndState();
					}
					
					
				}
				
			}
		}
		
	/// <summary>
	/// Hides only the icon's render element and ends its state. A later CheckAndShowOfferWall can
	/// show it again.
	/// </summary>
	public void HideOfferWall()
		{
			List<SCGameObject> listOfferWallGameObjs = 
				SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10115);		 
			if(listOfferWallGameObjs.Count>0){
				SCGameObject gameObj = listOfferWallGameObjs[0];
				CControlElement coinsIconControl = 
				gameObj.GetRenderElementRef().gameObject.GetComponent<CControlElement>();
				coinsIconControl.renderElement.SetIsVisible(false);
				gameObj.GotoEndState();
			}
		}
		
		/// <summary>
		/// While any dialog is showing or queued, this method calls itself again after one second.
		/// Tutorial step 241 therefore appears only once no dialog is pending, and whether it is
		/// complete is checked at that moment.
		/// </summary>
		public void ShowOfferWallTutorial()
		{
			if(SCDialogManager.Instance.IsShowingOrQueuedAnyDialog())
			{
				LeanTween.delayedCall(1.0f,
					() => 
					{
						ShowOfferWallTutorial();
					});
				return ;
			}			
			
			if(!SCTutorialManager.Instance().IsTutorialStepCompleted(241u)){
				SCTutorialManager.Instance().ShowTutorialStep(241u);
			}
		}
		
		/// <summary>
		/// Builds the alert from the localized title and description keys and shows it through
		/// SCUtilities.
		/// </summary>
		public void ShowVideoAdUnAvailableAlert()
		{
			string title = CLocalizationManager.Instance().GetLocalizedStringForKey("VID_AD_ERR_TIT", 
				string.Empty);
			string description = CLocalizationManager.Instance().GetLocalizedStringForKey("VID_AD_ERR_DES", 
				string.Empty);
			
			SCUtilities.ShowAlertDialogForKey(title, description);
			
		}
		
		
		public void OfferWallViewDidDisappear()
		{
			//enable main screen music
			SCAudioManager.SC_PLAY_MUSIC(SCDefaults.kDefaultMusic);  
		}
		
		
		/// <summary>
		/// Loads and shows dialog 15058 only when none exists, so calling this again while the
		/// dialog is open does not stack a second copy.
		/// </summary>
		public void ShowOfferWallRewardDialog()
		{
			OfferWallRewardDialog oWallRwdDialog = (OfferWallRewardDialog)SceneHandler.Instance().GetDialogScene(15058);
			
			if(oWallRwdDialog == null)
			{
				oWallRwdDialog = SCDialogManager.Instance.LoadDialogFor<OfferWallRewardDialog>(15058, 45);
				SCDialogManager.Instance.SetupAndShowDialog(oWallRwdDialog, 45, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
			}
		}
		
		/// <summary>
		/// Credits the pending offer wall amount held by the handler. The raw amount is added to
		/// today's tally, then the workshop bonus percent is applied and the total is credited as
		/// coins with a collect animation. Finally the pending amount is zeroed, the conversion is
		/// reported, and the icon is re-checked against the cap.
		/// </summary>
		public void CreditOfferWallReward()
		{
			Neuron.CSize screenSize = SCUserInterfaceManager.Instance().GetUIScreenSize();
			Neuron.CSize coinForDisplaySize = SCUtilities.GetUIScaledSize(Neuron.CGeometry.CSizeMake(70,70));
			
			CRect fromRect = CGeometry.CRectMake(
				screenSize.width/2 - coinForDisplaySize.width/2,
				screenSize.height/2 - coinForDisplaySize.height/2,
				coinForDisplaySize.width,
				coinForDisplaySize.height);
			
			int tapjoyRewardAmt = SCTapjoyHandler.Instance.GetOffersRewardAmount();
			
			//Adding value to our mecanism for tracking tapjoy offer reward for the day
			int alreadyEarnedTapjoyOfferWallRewardAmt = SCUserDetailsManager.Instance.GetTapjoyOfferWallRewardAmount();
			// The daily tally takes the amount before the bonus, so bonus coins never count toward
			// the cap checked in CheckAndShowOfferWall.
			int finalTpjyOfrRwrdAmtForDay = alreadyEarnedTapjoyOfferWallRewardAmt + tapjoyRewardAmt;
			SCUserDetailsManager.Instance.SetTapjoyOfferWallRewardAmount(finalTpjyOfrRwrdAmtForDay);
			int tapjoyOfferWalId = 10115;
			int bonusPercent = SCWorkshopManager.Instance().GetBonusPerForEntityWithId(tapjoyOfferWalId);
			// Example: 25 coins at a 10% bonus gives 2.5, which Mathf.RoundToInt rounds to 2, so
			// 27 are credited. For 4 coins at 10%, 0.4 rounds to 0 and the next line raises it to
			// 1, so any positive bonus adds at least one coin.
			int bonusAmt = Mathf.RoundToInt(tapjoyRewardAmt * (bonusPercent / 100.0f));
			bonusAmt = bonusPercent>0&&bonusAmt==0?1:bonusAmt;
			tapjoyRewardAmt += bonusAmt;

			//Credit offer wall amt after 
			SCUserDetailsManager.Instance.AddToCoinsCount(tapjoyRewardAmt, false, false);
			
			// When no offer wall object exists the animation starts from Vector3.zero. Otherwise
			// it starts from the object's touch rect converted to canvas space.
			Vector3 fromPosition = Vector3.zero;
			
			List<SCGameObject> listOfferWallGameObjs = 
				SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10115);
				 
			if(listOfferWallGameObjs.Count>0){
				SCGameObject gameObj = listOfferWallGameObjs[0];
				
				fromPosition = SCUtilities.GetOnCanvasPositionForCRect(
					SCUserInterfaceManager.Instance().GetUIRect(gameObj.GetRenderElementRef().GetTouchRect()));
			}
			
			ShowCoinsCollectingAnimation(fromPosition,tapjoyRewardAmt , true, null);
			
			SCTapjoyHandler.Instance.SetOffersRewardAmount(0);
			SCEventManager.Instance.SendTapjoyOfferWallConversions(2, tapjoyRewardAmt);
			// Re-evaluating right after the tally update turns the icon inactive as soon as this
			// credit reaches the daily cap.
			CheckAndShowOfferWall(null);
		}
		
		/// <summary>
		/// Runs Init and InitScene first, then puts the HUD into its starting state. Secondary
		/// buttons, offer pack, hint, calendar, booster pack and storage elements are hidden. Each
		/// store category badge text is set to "0" with the unlck_noitif_count style. Other methods
		/// in this class reveal these elements later as state requires.
		/// </summary>
		public void BuildUIFromSchema(string inSchemaName)
		{
			Init();
			InitScene();

			Button mailToUsButton = mMailToUsButton;
			GameObject_Ext.SetIsVisible(mailToUsButton.gameObject, false);
		
			TopMenu topMenu = SceneHandler.Instance().mTopMenu;
			topMenu.InitializeTopMenu(); 
			
			GameObject_Ext.SetIsVisible(mSocialRequestIcon, false);
			
			GameObject gameObj = mCaterTruckButton.gameObject;
			if(gameObj!=null){
				GameObject_Ext.SetIsVisible(gameObj, false);
			}
			
			gameObj = mHelpButton.gameObject;
			if(gameObj!=null){
				GameObject_Ext.SetIsVisible(gameObj, false);
			}
			
			gameObj = mFBShareButton.gameObject;
			if(gameObj!=null){
				GameObject_Ext.SetIsVisible(gameObj, false);
			}
			
			gameObj = mReferFriendButton.gameObject;
			if(gameObj!=null){
				GameObject_Ext.SetIsVisible(gameObj, false);
			}
			
			gameObj = mCommunityEventTruckButton.gameObject;
			if(gameObj!=null){
				GameObject_Ext.SetIsVisible(gameObj, false);
			}
			
			// The badge texts are reset only when a bottom menu exists.
			if(mBottomMenu != null){
				GameObject_Ext.SetIsVisible(mBottomMenuCloseButton.gameObject, false);
				
				GameObject_Ext.SetText(mStoreNIconText, "0");
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mStoreNIconText, 
				                                                        "unlck_noitif_count", true, false, false);
				
				GameObject_Ext.SetText(mStoreAppliancesNIconText, "0");
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mStoreAppliancesNIconText, 
				                                                        "unlck_noitif_count", true, false, false);
				
				GameObject_Ext.SetText(mStoreFarmItemNIconText, "0");
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mStoreFarmItemNIconText, 
				                                                        "unlck_noitif_count", true, false, false);
				
				GameObject_Ext.SetText(mStoreTableSetNIconText, "0");
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mStoreTableSetNIconText, 
				                                                        "unlck_noitif_count", true, false, false);
				
				GameObject_Ext.SetText(mStoreStaffsNIconText, "0");
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mStoreStaffsNIconText,
				                                                        "unlck_noitif_count", true, false, false);
				
				GameObject_Ext.SetText(mStoreDecorativesNIconText, "0");
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mStoreDecorativesNIconText,
				                                                        "unlck_noitif_count", true, false, false);
			}
			
			LoadChefHatsPanel();
			
			GameObject_Ext.SetIsVisible(mOfferPackControl, false);
			GameObject_Ext.SetIsVisible(mSplEventGoalControl, false);
			GameObject_Ext.SetIsVisible(mHintAlertControl, false);
			
			GameObject_Ext.SetIsVisible(mDailyCalendarControl, false);
			GameObject_Ext.SetIsVisible(mDailyCalendarComingSoonCntrl, false);
			
			GameObject_Ext.SetIsVisible(mBoosterPackPanel, false);
			
			// The booster panel's glow, its three sparkles (indexes 0 to 2), its active panel and
			// its time text are hidden one by one, apart from the panel itself.
			GameObject_Ext.SetIsVisible(mBoosterPackPanelRef.mBoosterPackPanelGlowAnim, false);
			GameObject_Ext.SetIsVisible(mBoosterPackPanelRef.mBoosterPackPanelSparkleAnim[0], false);
			GameObject_Ext.SetIsVisible(mBoosterPackPanelRef.mBoosterPackPanelSparkleAnim[1], false);
			GameObject_Ext.SetIsVisible(mBoosterPackPanelRef.mBoosterPackPanelSparkleAnim[2], false);
			GameObject_Ext.SetIsVisible(mBoosterPackPanelRef.mBoosterPackPanelActivePanel, false);
			GameObject_Ext.SetIsVisible(mBoosterPackPanelRef.mBoosterPackPanelTimeText.gameObject, false);
			
			if(mStorageDisplayElement != null){
				GameObject_Ext.SetIsVisible(mStorageDisplayElement, false);
			}
			
			if(mMailToUsNIcon != null){
				GameObject_Ext.SetIsVisible(mMailToUsNIcon, false);
			}
		}
		
		/// <summary>
		/// Called both from ScreenForwardTransitionWillBegin and from SetupUIControls. The
		/// activeSelf check keeps the HUD from being initialized a second time while it is already
		/// showing.
		/// </summary>
		public void SetupNeighbourHud()
		{
			NeighbourMenuHud neighbourMenuHud = SceneHandler.Instance().mNeighbourMenuHud;
			
			//Only setup if not already visible
			if(!neighbourMenuHud.gameObject.activeSelf){
				neighbourMenuHud.InitializeNeighbourMenuHud();
			}
		}
		
		public void MoveAnimationEnded()
		{
			
		}
		
		/// <summary>
		/// Picks the UI mode before the transition starts. A friend's scene gets the neighbour HUD
		/// and the other-restaurant mode; every other scene gets the gameplay mode.
		/// </summary>
		public void ScreenForwardTransitionWillBegin()
		{
			if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneFriend){
				SetupNeighbourHud();
				ShowUIMode(SCUserInterfaceMode.eUIModeOtherRestaurent);
			}else{
				ShowUIMode(SCUserInterfaceMode.eUIModeGamePlay);
			}
		}
		
		public void ScreenForwardTransitionDidEnd()
		{
			//Post actions only
			SetUpUserInterfaceScene();
		}
		
		/// <summary>
		/// Shows the control for each offer pack that has a recorded start time and has already
		/// started showing. An empty list shows nothing.
		/// </summary>
		public void CheckAnyOfferExist()
		{
			Dictionary<string,double> offerList = SCUserDetailsManager.Instance.GetOfferPackStartTimeList();
			foreach(KeyValuePair<string,double> keyValuePair in offerList)
			{				
				if(SCUserDetailsManager.Instance.HasStartedShowingOfferWithId(keyValuePair.Key))
				{
					ShowOfferPackControl(keyValuePair.Key);
				}
			}
			
		}
		
		/// <summary>
		/// Passes the language change to the top menu (when present), the terrain, the settings
		/// scene (only when it exists and is visible), and finally the sale tag texts.
		/// </summary>
		public void LanguageChanged()
		{
			TopMenu topMenu = SceneHandler.Instance().mTopMenu;
			
			if(topMenu != null)
			{
				topMenu.UpdateForLanguageChange();
			}
			
			SCUserInterfaceManager.Instance().GetGameScene().UpdateTerrainLanguage();
			SettingsScene settingScn = SceneHandler.Instance().GetDialogScene<SettingsScene>(SceneHandler.SceneType.SettingsScene);
			if(settingScn != null && GameObject_Ext.IsVisible(settingScn.gameObject))
			{
				settingScn.UpdateLanguage();
			}
			
			UpdateLanguageString();
		}
		
		/// <summary>
		/// Both the closed and open store sale tags get the same localized "SALE" text, each only
		/// when present.
		/// </summary>
		public void UpdateLanguageString()
		{
			if(mStoreCloseStateOffTag != null)
			{
				GameObject_Ext.SetText(mStoreCloseStateOffTag.mStoreStateOffTagText,
				                                     CLocalizationManager.Instance().GetLocalizedStringForKey("SALE" ,string.Empty));
				
			}
			
			if(mStoreOpenStateOffTag != null)
			{
				GameObject_Ext.SetText(mStoreOpenStateOffTag.mStoreStateOffTagText,
				                                     CLocalizationManager.Instance().GetLocalizedStringForKey("SALE" ,string.Empty));
			}
		}
		
		/// <summary>
		/// Run after each forward transition. It leaves the settings, social, mail, redesign and
		/// newsletter buttons hidden.
		/// </summary>
		public void SetUpUserInterfaceScene()
		{
			GameObject_Ext.SetIsVisible(mSettingButton.gameObject, false);
			GameObject_Ext.SetIsVisible(mSocialButton.gameObject, false);
			GameObject_Ext.SetIsVisible(mMailToUsButton.gameObject, false);
			GameObject_Ext.SetIsVisible(mRedesignBtn.gameObject, false);
			GameObject_Ext.SetIsVisible(mNewsLetterButton.gameObject, false);
		}		
		
		/// <summary>
		/// Common setup runs first. In the player's own scene, the decorative and redesign controls
		/// are set up and the order view is reused, or else created, before the top menu is
		/// refreshed. In any other scene, the neighbour HUD and the neighbour top menu are used
		/// instead.
		/// </summary>
		public void SetupUIControls()
		{
			UpdateBottomMenuButton();
			ShowChefDesigIconForStar();
			SetupRedesignScene();
			
			if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
			{
				setupBasicDecorativeDoneControl();
				SetupRedesignControl();
				OrderViewScene orderViewScene = SceneHandler.Instance().GetDialogScene<OrderViewScene>(SceneHandler.SceneType.OrderViewScene);
				
				if(orderViewScene != null){
					orderViewScene.InitializeOrderScene();
				}else{
					// A missing order view is loaded, attached to the current UI canvas, set up
					// and initialized, then hidden, so it already exists when it is needed later.
					orderViewScene = SCDialogManager.Instance.LoadDialogFor<OrderViewScene>(SceneHandler.SceneType.OrderViewScene, 45);
					GameObject uiCanvasObject = SCUtilities.GetCurrentUICanvasObject();
					GameObject_Ext.AddChild(uiCanvasObject, orderViewScene.gameObject);
					orderViewScene.SetupScene();
					orderViewScene.InitializeOrderScene();
					GameObject_Ext.SetIsVisible(orderViewScene.gameObject, false);
				}
				
				UpdateTopMenu();
			}else
			{
				//Setup the neighbour hud menu
				SetupNeighbourHud();
				UpdateNeighbourTopMenu();
			}
		}
		
		/// <summary>
		/// In the player's own scene the store badge counts unlocked terrain entities plus the
		/// decorative slots still free at this level. Example: 3 unlocked, a maximum of 10
		/// decoratives and 7 placed gives 3 + 10 - 7 = 6. The badge shows only when the sum is
		/// positive and the menu bar is closed; a zero or negative sum hides it.
		/// </summary>
		public void UpdateBottomMenuButton()
		{
			if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf){
				int storeUnlockCount = SCGameStateManager.Instance.GetCountOfUnlockedTerrainEntities();

	      uint currentLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();

        int maxDecorCountInCurrentLev = SCGameEntityManager.Instance.GetMaxQuantityOfEntity(
            SCGameEntityTypes.eSCGameEntityTypeDecorative, 1, (int)currentLevel );
        List<SCGameObject> listallDecorGameObjs = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(
            SCGameEntityTypes.eSCGameEntityTypeDecorative, 1u, false );
        int existDecorCount = listallDecorGameObjs.Count;

        storeUnlockCount += maxDecorCountInCurrentLev - existDecorCount;
        
				GameObject_Ext.SetIsVisible(mStoreNIcon.gameObject, storeUnlockCount>0 && !mIsMenuBarVisible );

				if(storeUnlockCount>0){
					// The text is rewritten only for a positive count. Otherwise the badge is
					// hidden and keeps its old text.
					GameObject_Ext.SetText(mStoreNIconText,CUtilities.CStringWithFormat("%d", storeUnlockCount));
					SCTextConfigManager.Instance().ApplyTextToTextComponent(mStoreNIconText, 
					                                                        "unlck_noitif_count", false, false, false);
				}
				
				Text textElement = null;
				
				// Each time this runs, both sale tags get their style, the localized text and the
				// looping guide animation again.
				if(mStoreCloseStateOffTag != null){
					textElement = mStoreCloseStateOffTag.mStoreStateOffTagText;
					SCTextConfigManager.Instance().ApplyTextToTextComponent(textElement, 
					                                                        "bot_sale_txt", false, false, false);
					GameObject_Ext.SetText(textElement,CLocalizationManager.Instance().GetLocalizedStringForKey("SALE" ,string.Empty));
					AnimationManager.Instance().LoadGuideAnimationForElement(mStoreCloseStateOffTag.gameObject, 
					                                                         "guide/sale_menu_tag_anim", 
					                                                         true, null);
				}
				
				if(mStoreOpenStateOffTag != null){
					textElement = mStoreOpenStateOffTag.mStoreStateOffTagText;
					SCTextConfigManager.Instance().ApplyTextToTextComponent(textElement, 
					                                                        "bot_sale_txt", false, false, false);
					GameObject_Ext.SetText(textElement,CLocalizationManager.Instance().GetLocalizedStringForKey("SALE" ,string.Empty));
					AnimationManager.Instance().LoadGuideAnimationForElement(mStoreOpenStateOffTag.gameObject, 
						"guide/sale_menu_tag_anim", 
					                                                         true, null);
				}
				
				
			}else{
				// In any scene other than the player's own, the store badge is hidden.
				GameObject_Ext.SetIsVisible(mStoreNIcon, false);
			}
		}
		
		/// <summary>
		/// Alternates the two sparkles on the closed sale tag. It hides the current sparkle, moves
		/// the index between 0 and 1, and plays the sparkle animation on the other one with this
		/// method as its completion callback. The loop therefore continues until the tag is missing
		/// or hidden. mSalesTagSparkleIndex is shared with the open-tag version.
		/// </summary>
		public void UpdateCloseSalesTagSparkleAnimation(System.Object inObj)
		{
			if(mStoreCloseStateOffTag != null && GameObject_Ext.IsVisible(mStoreCloseStateOffTag.gameObject)){
					GameObject_Ext.SetIsVisible(mStoreCloseStateOffTag.mStoreStateOffTagSpark[mSalesTagSparkleIndex],
				                                            false);
				mSalesTagSparkleIndex = (mSalesTagSparkleIndex + 1)%2;
				GameObject sparkleImage = mStoreCloseStateOffTag.mStoreStateOffTagSpark[mSalesTagSparkleIndex];
				
				AnimationManager.Instance().LoadAnimationForElement (sparkleImage, 
				                                                     "ui/sparkle_anim", 
				                                                     string.Empty, 
				                                                     "assets/images/ui_graphics/level_up", 
				                                                     false,
				                                                     1,
				                                                     UpdateCloseSalesTagSparkleAnimation);
			}
		}
		
		/// <summary>
		/// Same alternation as the closed-tag version, applied to the open sale tag's two sparkles
		/// with this method as the callback.
		/// </summary>
		public void UpdateOpenSalesTagSparkleAnimation(System.Object inObj)
		{
			if(mStoreOpenStateOffTag != null && GameObject_Ext.IsVisible(mStoreOpenStateOffTag.gameObject)){
				GameObject_Ext.SetIsVisible(mStoreOpenStateOffTag.mStoreStateOffTagSpark[mSalesTagSparkleIndex],
					false);
				mSalesTagSparkleIndex = (mSalesTagSparkleIndex + 1)%2;
				GameObject sparkleImage = mStoreOpenStateOffTag.mStoreStateOffTagSpark[mSalesTagSparkleIndex];
				
				AnimationManager.Instance().LoadAnimationForElement (sparkleImage, 
				                                                     "ui/sparkle_anim", 
				                                                     string.Empty, 
				                                                     "assets/images/ui_graphics/level_up", 
				                                                     false,
				                                                     1,
				                                                     UpdateOpenSalesTagSparkleAnimation);
			}
		}
		
		/// <summary>
		/// The top menu counts as visible while mUITopMenuShowMutex is at least 0. It moves only
		/// when that test changes: showing takes 0.4 s with ease-out, and hiding takes 0.36 s with
		/// ease-in, or the move is instant when canAnimate is false. While config loading or
		/// unloading is in progress, the counter still changes but nothing moves and the touch
		/// counter is left alone.
		/// </summary>
		public void SetUITopMenuVisibility(bool inVal, bool canAnimate)
		{
			// Example: from 0, two hides give -2 (hidden). One show gives -1, still hidden, and a
			// second show gives 0 (visible).
			bool wasTopMenuVisible = mUITopMenuShowMutex >= 0 ? true : false;
			if(inVal){ mUITopMenuShowMutex++; }
			else { mUITopMenuShowMutex--; }
			bool isTopMenuVisible = mUITopMenuShowMutex >= 0 ? true : false;
			
			if(!CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>().IsLoadUnloadConfig())
			{
				TopMenu topMenu = SceneHandler.Instance().mTopMenu;
				GameObject topMenuObj = topMenu.gameObject;
				
				// Acting only on a change of the >= 0 test means nested hides do not start the
				// tween again.
				if(topMenu != null && wasTopMenuVisible != isTopMenuVisible){
					Vector3 originalPosition = topMenu.GetOriginalPosition();
					
					Vector3 finalPosition = originalPosition;
					
					//Forcibly top menu is off screen, move it some pixel
					finalPosition.y = originalPosition.y +
						(float)(GameObject_Ext.GetFrameSize(topMenuObj).height * 1.25);
					
					if(canAnimate){
						if(isTopMenuVisible){
							LeanTween.moveLocalY(topMenuObj, originalPosition.y, 0.4f)
								.setEase(LeanTweenType.easeOutQuad);
						}else{
							LeanTween.moveLocalY(topMenuObj, finalPosition.y, 0.36f)
								.setEase(LeanTweenType.easeInQuad);
						}
					}else{
						if(isTopMenuVisible){
							topMenuObj.transform.localPosition = originalPosition;
						}else{
							topMenuObj.transform.localPosition = finalPosition;
						}
					}
				}
				
				// Passes the same value on, so the touch counter moves with the visibility
				// counter.
				SetUITopMenuActive(inVal);
			}
		}
		
		/// <summary>
		/// Uses the same counter rule: touches on the top menu are allowed while
		/// mUITopMenuActiveMutex is at least 0. The counter changes even while config loading or
		/// unloading is in progress, but touch is updated only when it is not.
		/// </summary>
		public void SetUITopMenuActive(bool inVal)
		{
			if(inVal){ mUITopMenuActiveMutex++; }
			else { mUITopMenuActiveMutex--; }
			bool isTopMenuActive = mUITopMenuActiveMutex >= 0 ? true : false;
			
			if(!CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>().IsLoadUnloadConfig())
			{
				TopMenu topMenu = SceneHandler.Instance().mTopMenu;
				if(topMenu != null){
					topMenu.SetAllowTouch(isTopMenuActive);
				}
			}
		}
		
		/// <summary>
		/// Uses the same counter rule for the chef hats button. Before reading the load state it
		/// checks that a current scene and its SCMainScene component exist. The button is enabled
		/// while the counter is at least 0.
		/// </summary>
		public void SetUIChefHatsButtonActive(bool inVal)
		{
			if(inVal){ mUIChefHatsButtonActiveMutex++; }
			else { mUIChefHatsButtonActiveMutex--; }
			
			bool isChefHatsBtnActive = mUIChefHatsButtonActiveMutex >= 0 ? true : false;
			
			if(CSceneManager.Instance().CurrentScene() != null){
				SCMainScene mainSceneComponent = CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>();
				if(mainSceneComponent != null && !mainSceneComponent.IsLoadUnloadConfig()){
					Button crntChefHatBtn = mSCChefHatsButton;
					
					if(crntChefHatBtn != null)
					{
						Button_Ext.SetIsActive(crntChefHatBtn, isChefHatsBtnActive);
					}
				}
			}
			
		}
		
		/// <summary>
		/// Uses the same counter rule for the side and bottom buttons and acts only when their
		/// visibility changes. On show, the right buttons, bottom menu and bottom-left buttons
		/// appear; with the menu bar open the bar is re-enabled unless ignoreForTutorial is set,
		/// and otherwise the bottom-right buttons appear. On hide, everything is turned off
		/// regardless of ignoreForTutorial.
		/// </summary>
		public void SetUIButtonsVisibility(bool inVal, bool canAnimate, bool ignoreForTutorial = false)
		{
			bool wasUiBtnVisible = mUIButtonsShowMutex >= 0 ? true : false;
			
			if(inVal){ mUIButtonsShowMutex++; }
			else { mUIButtonsShowMutex--; }
			
			bool isUiBtnVisible = mUIButtonsShowMutex >= 0 ? true : false;
			
			if(!CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>().IsLoadUnloadConfig()){
				if(wasUiBtnVisible != isUiBtnVisible){
					if(isUiBtnVisible){
						ShowRightButtons(true, canAnimate);
				
						mBottomMenu.SetActive(true);
						
						if(mIsMenuBarVisible){
							if(!ignoreForTutorial)
							{
								EnableBottomBarControl(true);
							}
						}else{
							ShowBottomRightButtons(true, canAnimate);
						}
						
						ShowBottomLeftButtons(true, canAnimate);
					}else{
				
						ShowRightButtons(false, canAnimate);
						mBottomMenu.SetActive(false);
						if(mIsMenuBarVisible){
							EnableBottomBarControl(false);
						}
						ShowBottomRightButtons(false, canAnimate);
					
						ShowBottomLeftButtons(false, canAnimate);
					}
				}
			}
		}
		
		/// <summary>
		/// Refreshes the top menu only in the player's own scene.
		/// </summary>
		public void ShowChefDesigIconForStar()
		{
			if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf){
				UpdateTopMenu();
			}
		}
		
		/// <summary>
		/// Big dialogs are hidden first. The purchase scene is loaded, shown, initialized and given
		/// a tab only when it does not already exist; an open scene keeps its current tab. A
		/// currency with no matching case leaves the scene's default tab.
		/// </summary>
		public void ShowInAppScene(SCCurrencyType inCurrency)
		{
			HideBigUiDialogs();
			InAppPurchaseScene inAppPurchaseScene = (InAppPurchaseScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.InAppPurchaseScene);
			
			if(inAppPurchaseScene == null)
			{
				inAppPurchaseScene = SCDialogManager.Instance.LoadDialogFor<InAppPurchaseScene>(SceneHandler.SceneType.InAppPurchaseScene, 90);
				SCDialogManager.Instance.SetupAndShowDialog(inAppPurchaseScene, 90, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
				inAppPurchaseScene.InitializeInAppScene();
				
				switch(inCurrency)
				{
				case SCCurrencyType.eSCCurrencyCash:
					inAppPurchaseScene.SelectTab(SCInAppTabNames.eSCInAppTabCash, true);
					break;
				case SCCurrencyType.eSCCurrencyCoins:
					inAppPurchaseScene.SelectTab(SCInAppTabNames.eSCInAppTabCoins, true);
					break;
				case SCCurrencyType.eSCCurrencyGoodies:
					inAppPurchaseScene.SelectTab(SCInAppTabNames.eSCInAppTabTrade, true);
					break;
				case SCCurrencyType.eSCCurrencyChefHats:
					inAppPurchaseScene.SelectTab(SCInAppTabNames.eSCInAppTabChefHats, true);
					break;
				}
			}
		}
		
		/// <summary>
		/// Both branches look up dialog 28001 and do nothing when it already exists. Goodies load
		/// it as OutOfGoodiesDialog, while every other currency loads it as OutOfCurrencyDialog.
		/// SetupScene runs after the dialog has been shown, with the required count and both
		/// callbacks.
		/// </summary>
		public void ShowOutOfCurrencyDialog(SCCurrencyType inCurrencyType, uint inRequiredCount, CSelectorWithParam inSelector, CSelector inCloseSelector)
		{
			if(inCurrencyType == SCCurrencyType.eSCCurrencyGoodies)
			{
				OutOfCurrencyDialog oOutOfCurrencyDialog = (OutOfCurrencyDialog)SceneHandler.Instance().GetDialogScene(28001);
			
				if(oOutOfCurrencyDialog == null)
				{
					oOutOfCurrencyDialog = SCDialogManager.Instance.LoadDialogFor<OutOfGoodiesDialog>(28001, 90);
					SCDialogManager.Instance.SetupAndShowDialog(oOutOfCurrencyDialog, 90, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
					oOutOfCurrencyDialog.SetupScene(inCurrencyType, inRequiredCount, inSelector, inCloseSelector);
				}
			}else
			{
				OutOfCurrencyDialog oOutOfCurrencyDialog = (OutOfCurrencyDialog)SceneHandler.Instance().GetDialogScene(28001);
			
				if(oOutOfCurrencyDialog == null)
				{
					oOutOfCurrencyDialog = SCDialogManager.Instance.LoadDialogFor<OutOfCurrencyDialog>(28001, 90);
					SCDialogManager.Instance.SetupAndShowDialog(oOutOfCurrencyDialog, 90, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
					oOutOfCurrencyDialog.SetupScene(inCurrencyType, inRequiredCount, inSelector, inCloseSelector);
				}
			}
		}
	}
}

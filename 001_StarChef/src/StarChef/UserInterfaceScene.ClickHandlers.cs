/*
 * Handles taps on the main game screen's buttons and opens the dialogs they lead to. Many handlers
 * first pass a button tag to the tutorial handler; when it returns true, the normal action is
 * skipped, and otherwise they hide open dialogs and show the target scene. Most dialog show
 * methods follow one pattern: look the dialog up in SceneHandler, and only when none exists load
 * it through SCDialogManager at its own priority, configure it, and hand it to SetupAndShowDialog,
 * so repeated calls do not create duplicates. CheckAndShowPILStatusBtnControl shows the status
 * button only while the cater truck, help, share and community event buttons are all hidden, and
 * UpdatePILStatusPanel fills its text. The mCanShowRecommendedMusic flag is set on launch in
 * CheckAndShowAppleMusic and cleared when ShowRecommendedPopupScene creates its popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

namespace StarChef
{
	public partial class UserInterfaceScene : MonoBehaviour
	{
		// code to handle redesign state buttons
		public void OnClickRedesignDone(){

			// Records whether a placement confirmation ran below. When it did, the unpause, save
			// and level-up steps at the end are skipped. It is set for wall and floor replacement
			// as well as for seeds.
			Boolean isSeedPlacementDone = false;
			// Only add-new mode has pending placements to confirm. In any other mode the flag
			// stays false and the resume, save and level-up path always runs.
			if(mUIMode == SCUserInterfaceMode.eUIModeAddNew)
			{
				if(mUIModeAddNewType == SCUIModeAddNewType.eUIAddNewBaseWall || 
				   mUIModeAddNewType == SCUIModeAddNewType.eUIAddNewSpecialWall || 
				   mUIModeAddNewType == SCUIModeAddNewType.eUIAddNewBaseFloor ||
				   mUIModeAddNewType == SCUIModeAddNewType.eUIAddNewSpecialFloor)
				{
					// The wall and floor types commit every replaced object in one call instead of
					// one object at a time.
					ConfirmAllReplacedObjects();
					isSeedPlacementDone = true;
				}
				else if (mUIModeAddNewType == SCUIModeAddNewType.eUIAddNewSeed)
				{
					SeedPlacementDone();
					isSeedPlacementDone = true;
				}
			}

			// The UI switches back to game-play mode whichever branch ran, before the state is
			// resumed or saved.
			ShowUIMode(SCUserInterfaceMode.eUIModeGamePlay);

			// The restaurant is unpaused before the user state is saved, and the level-up check
			// runs last, after the save.
			if (!isSeedPlacementDone) 
			{
				SCRestaurentManager.Instance.SetIsPaused(false);
				SCUserStateManager.Instance.SaveUserStateForPlayer(true);
				SCUserDetailsManager.Instance.CheckForLevelUp();
			}
		}

		public void OnClickRedesignControlOk(){
			PlaceObject();
		}
		
		public void OnClickRedesignControlCancel(){
			// The tutorial handler sees the tap first; when it returns true, the cancel is
			// swallowed and the object being placed stays where it is.
			bool tutorialStatus = SCTutorialManager.Instance ().GetTutorialHandler ().UserInterfaceSceneButtonTappedCallback ((13012u));
			if (tutorialStatus == false) {
				CancelObjectPlacement ();	
			}
		}
		
		public void OnClickRedesignControlFlip(){
			FlipSelectedObject();
		}
		
		public void OnClickRedesignControlStore(){
			// Open dialogs are closed first, then StoreSelectedObject is called with null.
			HideActiveUIDialogs ();
			StoreSelectedObject(null);
		}
		
		// code to handle upgrade state buttons
		public void OnClickUpgradeControlElement(GameObject upgareBtn){
			// The upgrade button carries its SCGameObject in an InfoHolder. A button with no
			// holder, or a holder whose info is null, is ignored. Info of any other non-null type
			// makes the explicit cast throw InvalidCastException.
			InfoHolder holder = upgareBtn.GetComponent<InfoHolder>();
			if(holder != null){
				SCGameObject gameObject = (SCGameObject)holder.GetInfo();
				if(gameObject != null){
					SCGameObjectManager.Instance.PrepareForUpgradeGameObject(gameObject);
				}
			}
		}
		
		public void OnClickUpgradeCancelControlElement(){
			// The keys of mUpgradeControls are treated as game object ids. They are resolved into
			// a separate list first, so the dictionary is no longer being enumerated while
			// RemoveFromUpgrade runs on each object.
			List<SCGameObject> gameObjects = new List<SCGameObject>();
			foreach(KeyValuePair<int, GameObject> entry in mUpgradeControls){
				gameObjects.Add(SCGameObjectManager.Instance.GetGameObjectFromId((uint)entry.Key));
			}
			
			foreach(SCGameObject gameObject in gameObjects){
				gameObject.RemoveFromUpgrade();
			}
			
			// After every listed object leaves upgrade, the UI returns to game-play mode.
			ShowUIMode(SCUserInterfaceMode.eUIModeGamePlay);
		}
		
		
		
		/// <summary>
		/// Performs the same add-new confirmation as OnClickRedesignDone, then returns to game
		/// play, but never unpauses, saves or checks for a level-up.
		/// </summary>
		public void OnClickBasicDecorativeDone(){
			if(mUIMode == SCUserInterfaceMode.eUIModeAddNew)
			{
				if(mUIModeAddNewType == SCUIModeAddNewType.eUIAddNewBaseWall || 
				   mUIModeAddNewType == SCUIModeAddNewType.eUIAddNewSpecialWall || 
				   mUIModeAddNewType == SCUIModeAddNewType.eUIAddNewBaseFloor ||
				   mUIModeAddNewType == SCUIModeAddNewType.eUIAddNewSpecialFloor)
				{
					ConfirmAllReplacedObjects();
				}
				else if (mUIModeAddNewType == SCUIModeAddNewType.eUIAddNewSeed)
				{
					SeedPlacementDone();
				}
			}
			
			ShowUIMode(SCUserInterfaceMode.eUIModeGamePlay);
		}
		
		public void OnClickMailBoxButton(){
			// The mailbox opens only when the tutorial handler returns false for this tag.
			bool isTutorialState = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback((2005u));
			if (isTutorialState == false) {
				HideActiveUIDialogs();
				ShowMailBoxDialog();
			}
		}

		public void OnClickVIPStatusButton()
		{
			// The tap does nothing when there is no current VIP level config or while the VIP
			// tutorial is active; otherwise the VIP scene opens on the VIP time tab.
			if((null != SCVIPManager.Instance.GetCurrentVIPLevelConfig()) && !SCVIPManager.Instance.IsVIPTutorialActive())
			{
				this.ShowVIPSystemScene(false, VIPSystemTabType.eVIPSystemTabVIPTime);
			}
		}
		
		public void OnClickSettingButton(){
			// Same gate as the mailbox button with its own tag: a true result from the tutorial
			// handler leaves the settings scene closed.
			bool isTutorialState = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback((2004u));
			if (isTutorialState == false) {
				HideActiveUIDialogs ();
				ShowSettingsScene();
			}
		}
		
		public void OnClickXpStatus(){

			// This is the same tag value that OnClickRedesignControlCancel passes, so the tutorial
			// handler answers both buttons alike.
			bool isStatusButtonEnabled = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback((13012u));
			if (isStatusButtonEnabled == false) {
				HideActiveUIDialogs ();
				ShowNextLevelScene();
			}
		}

		public void OnClickSocialButton(){
			// Dialogs are hidden before the tutorial check, so they close even when the tutorial
			// takes the tap.
			HideActiveUIDialogs ();


			bool tutorialStatus = SCTutorialManager.Instance ().GetTutorialHandler ().UserInterfaceSceneButtonTappedCallback ((5649u));
			if (tutorialStatus == false) {

				uint currentLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
				// Below the social unlock level the button does nothing beyond closing dialogs.
				if((currentLevel) >= SCDefaults.SC_LEVEL_TO_UNLOCK_SOCIAL)
				{
					// The chef circle is refused only when all three hold: the game is in local
					// save, no tutorial is active, and the server is unreachable. In that case a
					// localized alert appears instead of the scene.
					if( SCGameTimeManager.Instance().IsInLocalSave() && 
					   !SCTutorialManager.Instance().GetIsTutorialActive() && 
					   SCNetworkInterface.Instance().IsServerReachable() == false)
					{
						SCUtilities.ShowAlertDialogForString ("NO_CHEF_CIRCLE", CLocalizationManager.Instance().GetLocalizedStringForKey("NO_CHEF_CIRCLE_DESC", string.Empty));
					}
					else{
						ShowChefCircleScene(1 , 0 );
					}

					// After the chef circle step, and only with an open session, the friends read
					// permission is requested when it was neither granted nor declined. For
					// example, if it was granted, the flag is true and nothing is requested; if it
					// was declined, the second check makes the flag true and nothing is requested;
					// if neither holds, the request goes out with SCFacebookFriend as the
					// completion target.
					if(SCGameStateManager.Instance.IsFacebookEnabled() && CFacebookHandler.SharedManager().IsSessionOpen())
					{
						List<string> permissions = new List<string>();
						permissions.Add(CFacebookHandler.kFBPermissionUserFriends);
						// The variable is reused to mean the user has already answered, either
						// way.
						bool isReadPermissionFriend = CFacebookHandler.SharedManager().HasGrantedPermission(CFacebookHandler.kFBPermissionUserFriends);
						if(!isReadPermissionFriend)
						{
							isReadPermissionFriend = CFacebookHandler.SharedManager().HasDeclinedPermission(CFacebookHandler.kFBPermissionUserFriends);
						}
						if(isReadPermissionFriend == false)
						{
							CFacebookHandler.SharedManager().RequestReadPermissions(permissions, SCFacebookFriend.Instance, new Neuron.CSelectorWithParam(SCFacebookFriend.Instance.FBUserFriendsReadPermissionRequestComplete), null);
						}
					}

				}
				
			}
		}
		
		public void OnClickHelpButton(){  
			uint currentLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber ();

			// Help is shown only below the hide level. Dialog two is chosen when the tutorial
			// handler allows it, otherwise dialog one, and the event reports the matching number,
			// 2 or 1.
			if ((currentLevel) < SCDefaults.SC_LEVEL_TO_HIDE_HELP_DIALOG)
			{
				if (SCTutorialManager.Instance ().GetTutorialHandler ().CanShowHelpDialogTwo () == true) {
					
					ShowHelpDialogTwo ();
					SCEventManager.Instance.SendTutorialHelpDialogTappedEvent(2);		
					
				} else {
					
					ShowHelpDialogOne ();
					SCEventManager.Instance.SendTutorialHelpDialogTappedEvent(1);		
				}
			}
		}

		public void OnClickCaterTruckButton(){

			// The view focuses on the arrived truck's entity ID before that ID is reset to 0, so
			// the ID must be read first.
			int truckEntityID = SCCateringOrderManager.Instance.GetArrivedTruckEntityID();
			this.FocusCateringTruck(truckEntityID);
			Button truckButton = this.mCaterTruckButton;
			
			//inform catering manager if the truck is clicked
			SCCateringOrderManager.Instance.SetArrivedTruckEntityID(0);
			// Hiding the truck button can leave all four on-screen buttons hidden, so the PIL
			// status button is rechecked right after.
			truckButton.gameObject.SetIsVisible(false);
			this.CheckAndShowPILStatusBtnControl();
		}
		
		public void OnClickFBShareButton(){
			this.ShowFBStarUpShareDialog();
		}

		public void OnClickReferFriendButton(){
			this.ShowReferFriendDialog();
		}
		
		public void OnClickCommunityEventTruckButton()
		{
			// The community event truck is focused through a fixed catering ID instead of an
			// arrived-truck ID, and its button is then animated by tag.
			this.FocusCateringTruck((int)SCCateringOrderManager.SC_COMMUNITY_EVENT_TIMED_CATER_ID);
			this.MoveAnimBtn(false, true, ((uint)SC_UI_BUTTON_TAGS.COMMUNITY_EVENT_BUTTON_TAG), this.mCommunityEventTruckButton);
		}

		public void OnClickSCChefHatsButton()
		{
			// The chef hats panel is shown while the special event, calendar, coming-soon and
			// cross-promo panels slide out. The VIP panel also slides out, but only when
			// SCUtilities.IsDeviceIPhoneX returns true.
			this.mChefHatsPanel.Show(true, true);
			this.SlideOutSpecialEventPanel();
			this.SlideOutDailyCalendarCmngSoonPanel();
			this.SlideOutDailyCalendarEventPanel();
			this.SlideOutRemyCrossPromoBtn();

			if(SCUtilities.IsDeviceIPhoneX())
			{
				SlideOutVipPanel();
			}
		}
		
		public void OnClickOfferPackControl(){
			HideActiveUIDialogs ();
			// The pack id comes from the control's InfoHolder; with no holder, nothing opens.
			// Without an offer store, source 0 and source id -1 are passed instead of the store's
			// values.
			InfoHolder holder = mOfferPackControl.GetComponent<InfoHolder>();
			if(holder != null){
				string packId = (string)holder.GetInfo();
				SCOfferStore store = SCUserDetailsManager.Instance.GetInAppOfferInfo();
				if(store == null)
				{
					ShowGeneralOfferPackScene(packId, 0, -1, false);
				}
				else
				{
					ShowGeneralOfferPackScene(packId, store.GetOfferSource(), store.GetOfferSourceId(), false);
				}
			}
		}

		
		public	void  ShowHintControl(int inHintType)
		{
			// The hint icon pops in: when the tween starts, its scale is set to 0.1 on x and y,
			// and it then grows to full size over one second with a cubic ease-in.
			mHintAlertControl.SetIsVisible(true);
			LeanTween.scale(mHintAlertControl, Vector3.one, 1.0f).setOnStart(() => {
				mHintAlertControl.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
				})
				.setEase(LeanTweenType.easeInCubic);

			string spriteName = string.Empty;
			// Maps the hint type to a tutorial portrait. Type 2 gets the gardener, types 3 and 4
			// get the chef, and types 1, 5, 6, 7, 8 and any unknown value get the neighbour.
			switch (inHintType) {
			case 1: //HINTROOM
			case 8: //HINT_SERVINGANDENERGY_ID
				spriteName = "assets/images/ui_graphics/tutorials/m_neighbour.png";
				break;
			case 2: //HINT_PLANTCROPS_ID
				spriteName = "assets/images/ui_graphics/tutorials/m_gardener.png";
				break;

			case 3: //HINT_FLYINBUTTONS_ID 
				spriteName = "assets/images/ui_graphics/tutorials/f_chef.png";
				break;
				
			case 4: //HINT_FOLDWOTKSTATION_ID
				spriteName = "assets/images/ui_graphics/tutorials/f_chef.png";
				break;
				
			case 5: //HINT_CATERINFO_ID
				spriteName = "assets/images/ui_graphics/tutorials/m_neighbour.png";
				break;
				
			case 6: //HINT_SOCIALBUTTON_ID
				spriteName = "assets/images/ui_graphics/tutorials/m_neighbour.png";
				break;
				
			case 7: //HINT_XPSTATUS_ID
				spriteName = "assets/images/ui_graphics/tutorials/m_neighbour.png";
				break;
			default:
				spriteName = "assets/images/ui_graphics/tutorials/m_neighbour.png";
				break;
			}

			// The sprite is applied only when the control has an Image component; otherwise the
			// icon animates with its current sprite.
			Image cont = mHintAlertControl.GetComponent<Image>();
			if(cont != null){
				UIUtilities.FillImage(cont, spriteName);
			}

		}
		
		public void OnClickHintAlertControl() {
			// Taps are ignored while a tutorial is active. Otherwise the hint manager is told
			// about the tap first, and the icon is hidden after.
			if (!SCTutorialManager.Instance ().GetIsTutorialActive ()) {
				SCHintSystemManager.Instance().OnHintControlTapped();
				HideHintIcon();
			}
		}

		public void OnClickBoosterPackPanel()
		{
			HideActiveUIDialogs ();
			// The offer dialog opens when the pack can display and is not active, and the status
			// dialog opens when it is active and cannot display. When both or neither hold, only
			// the open dialogs are closed.
			if(SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo().CanDisplay() && !SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo().IsActive())
			{
				ShowBoosterPackDialog(false);
			}
			else if(!SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo().CanDisplay() && SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo().IsActive())
			{
				ShowBoosterPackStatusDialog();
			}
			
		}
		
		public	void HideHintIcon()
		{
			mHintAlertControl.SetIsVisible(false);
			
			
		}
		
		public void OnClickMailToUsButton()
		{
			// Without a network connection, only an alert appears and no dialogs are hidden.
			if (SCNetworkInterface.Instance().IsConnectedToNetwork()) {
				HideActiveUIDialogs ();
				// The game variables config picks the support path. The FAQ path stops music,
				// clears the unread badge and the stored "unread_msg_cnt" count to 0, then opens
				// the FAQs; the other path opens the in-app mail window.
				if(SCGameVariablesConfigManager.Instance().ShouldShowFreshDeskSupportPage())
				{
					SCAudioManager.SC_STOP_MUSIC ();
					ShowTalkTousUnreadCountOverIcon(0);
					PlayerPrefs.SetInt("unread_msg_cnt",0);
					SCHelpshiftHandler.Instance().ShowFAQs(0);
				}
				else{
					CInAppMailManager inappmailMgr = CInAppMailManager.Instance;
					inappmailMgr.DisplayTalkToUsMailWindow ();
				}
				
			} else {
				SCUtilities.ShowAlertDialogForKey ("NO_INTERNET_TITLE", "NO_INTERNET_DESC");
			}
		}
		
		public void OnClickSplEventGoalControl() {
			ShowDailyChallengeGoalScene(false);
		}
		
		public void OnClickDailyCalendarControl() {
			ShowDailyCalendarScene();
		}

		public void OnClickDailyCalendarComingSoonCntrl(){
			ShowDailyCalendarCmngSoonScene();
		}

		public void OnClickChefHatsPanelButton()
		{
			// Opens the in-app store on the chef hats currency, but only when the tutorial handler
			// allows in-app UI.
			if(SCTutorialManager.Instance().GetTutorialHandler().CanShowInAppUI())
			{
				HideActiveUIDialogs ();
				ShowInAppScene(SCCurrencyType.eSCCurrencyChefHats);
			}
		}


		public void ShowAcademyTrainingCompletedDialog(int inEntityID)
		{
			// If the dialog already exists, nothing happens, and the new entity ID is not applied
			// to the existing dialog.
			AcademyTrainingCompletedDialog acadTrainingCompleteDia = (AcademyTrainingCompletedDialog)SceneHandler.Instance().GetDialogScene((int)SceneHandler.SceneType.AcademyTrainingCompletedDialog);
			if(acadTrainingCompleteDia == null)
			{
				acadTrainingCompleteDia = SCDialogManager.Instance.LoadDialogFor<AcademyTrainingCompletedDialog>((int)SceneHandler.SceneType.AcademyTrainingCompletedDialog, (int)SCDialogManager.SC_DIALOG_ACADEMY_TRAINING_COMPLETE_PRIORITY);
				// The entity ID is set before SetupAndShowDialog, so the dialog holds it by the
				// time it is set up.
				acadTrainingCompleteDia.SetEnityID(inEntityID);
				SCDialogManager.Instance.SetupAndShowDialog(acadTrainingCompleteDia, (int)SCDialogManager.SC_DIALOG_ACADEMY_TRAINING_COMPLETE_PRIORITY, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
			}
		}

		public void ShowAcademyTrainingProgressDialog()
		{
			AcademyTrainingProgressDialog acadTrainingProDia = (AcademyTrainingProgressDialog)SceneHandler.Instance().GetDialogScene((int)SceneHandler.SceneType.AcademyTrainingProgressDialog);
			if(acadTrainingProDia == null)
			{
				acadTrainingProDia = SCDialogManager.Instance.LoadDialogFor<AcademyTrainingProgressDialog>((int)SceneHandler.SceneType.AcademyTrainingProgressDialog, (int)SCDialogManager.SC_DIALOG_ACADEMY_TRAINING_UPGRAD_PROGRESS_PRIORITY);
				SCDialogManager.Instance.SetupAndShowDialog(acadTrainingProDia, (int)SCDialogManager.SC_DIALOG_ACADEMY_TRAINING_UPGRAD_PROGRESS_PRIORITY, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
			}
		}
	
		public void ShowAcademyIntroDialog()
		{
			// The academy intro needs all three conditions: the user details allow it, no tutorial
			// is active, and the user level is at least the configured academy intro level.
			if (SCUserDetailsManager.Instance.CanShowAcademyIntroDialog() && !SCTutorialManager.Instance().GetIsTutorialActive() && (SCUserDetailsManager.Instance.GetCurrentUserLevelNumber() >= SCGameVariablesConfigManager.Instance().GetAcademyIntroLevel())) 
			{
				AcademyIntroDialog acadieIntroDialog = (AcademyIntroDialog)SceneHandler.Instance().GetDialogScene((int)SceneHandler.SceneType.AcademyIntroDialog);
				if(acadieIntroDialog == null)
				{
					acadieIntroDialog = SCDialogManager.Instance.LoadDialogFor<AcademyIntroDialog>((int)SceneHandler.SceneType.AcademyIntroDialog, (int)SCDialogManager.SC_DIALOG_ACADEMYINTRO_PRIORITY);
					SCDialogManager.Instance.SetupAndShowDialog(acadieIntroDialog, (int)SCDialogManager.SC_DIALOG_ACADEMYINTRO_PRIORITY, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 2, true);
				}
			}
		}

		public void ShowWorkShopIntroDialog()
		{
			// The workshop intro uses the same three-way gate with the workshop intro level.
			if (SCUserDetailsManager.Instance.CanShowWorkShopIntroDialog() && !SCTutorialManager.Instance().GetIsTutorialActive() && (SCUserDetailsManager.Instance.GetCurrentUserLevelNumber() >= SCGameVariablesConfigManager.Instance().GetWorkShopIntroLevel()))
			{
				WorkShopIntroDialog workShopIntroDialog = (WorkShopIntroDialog)SceneHandler.Instance().GetDialogScene((int)SceneHandler.SceneType.WorkShopIntroDialog);
				if(workShopIntroDialog == null)
				{
					workShopIntroDialog = SCDialogManager.Instance.LoadDialogFor<WorkShopIntroDialog>((int)SceneHandler.SceneType.WorkShopIntroDialog, (int)SCDialogManager.SC_DIALOG_WORKSSHOP_INSTRO_PRIORITY);
					SCDialogManager.Instance.SetupAndShowDialog(workShopIntroDialog, (int)SCDialogManager.SC_DIALOG_WORKSSHOP_INSTRO_PRIORITY, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 1, true);
				}
			}
		}

		public void ShowWorkshopUpgardeProgressDialog()
		{
			WorkshopUpgradeProgressDialog workShopProgDialog = (WorkshopUpgradeProgressDialog)SceneHandler.Instance().GetDialogScene((int)SceneHandler.SceneType.WorkshopUpgradeProgressDialog);
			if(workShopProgDialog == null)
			{
				workShopProgDialog = SCDialogManager.Instance.LoadDialogFor<WorkshopUpgradeProgressDialog>((int)SceneHandler.SceneType.WorkshopUpgradeProgressDialog, (int)SCDialogManager.SC_DIALOG_WORKSSHOP_UPGRADE_PROGRESS_PRIORITY);
				SCDialogManager.Instance.SetupAndShowDialog(workShopProgDialog, (int)SCDialogManager.SC_DIALOG_WORKSSHOP_UPGRADE_PROGRESS_PRIORITY, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
			}
		}

		public void ShowWorkshopUpgradeCompleteDialog(int inEntityID)
		{
			WorkshopUpgradeCompleteDialog workShopCompleteDialog = (WorkshopUpgradeCompleteDialog)SceneHandler.Instance().GetDialogScene((int)SceneHandler.SceneType.WorkshopUpgradeCompleteDialog);
			if(workShopCompleteDialog == null)
			{
				workShopCompleteDialog = SCDialogManager.Instance.LoadDialogFor<WorkshopUpgradeCompleteDialog>((int)SceneHandler.SceneType.WorkshopUpgradeCompleteDialog, (int)SCDialogManager.SC_DIALOG_WORKSHOP_UPGRADE_COMPLETE_PRIORITY);
				// The entity ID is assigned before the dialog is set up and shown, as in the
				// academy completion dialog.
				workShopCompleteDialog.SetEnityID(inEntityID);
				SCDialogManager.Instance.SetupAndShowDialog(workShopCompleteDialog, (int)SCDialogManager.SC_DIALOG_WORKSHOP_UPGRADE_COMPLETE_PRIORITY, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
			}
		}

		public void CheckAndShowAppleMusic(Boolean isLaunch)
		{
			// Every music step below runs only in the player's own scene, with music enabled in
			// config, the service available, and the level at or above the configured music level.
			if((SCUserSceneTag.eSCUserSceneSelf ==  SCUserSceneManager.Instance().GetCurrentUserScene()) &&
			   (true == SCMusicConfigManager.Instance.IsAppleMusicEnabled()) && 
			   AppleMusic.AppleMusicManager.Instance.IsAppleMusicAvailable() && 
			   (SCUserDetailsManager.Instance.GetCurrentLevelNumber() >= SCMusicConfigManager.Instance.GetAppleMusicLevel())){
				// The branches follow tutorial progress. If the intro is done and the settings
				// tutorial is done, the authorization status decides. If the intro is done but the
				// settings tutorial is not, that tutorial may start. If the intro is not done, the
				// intro dialog may show.
				if(SCTutorialManager.Instance().GetTutorialHandler().IsAppleMusicIntroTutorialCompleted()){
					if(SCTutorialManager.Instance().GetTutorialHandler().IsAppleMusicSettingsTutorialCompleted()){
						// An undetermined authorization asks for access, and an authorized one
						// goes on to playback. Any other status does nothing here.
						if(AppleMusic.CloudServiceAuthorizationStatus.CloudServiceAuthorizationStatusNotDetermined == AppleMusic.AppleMusicManager.Instance.GetCloudServiceAuthorizationStatus()){
							// show apple music access dialog
							ShowAppleMusicAccessDialog();
						}
						else if(AppleMusic.CloudServiceAuthorizationStatus.CloudServiceAuthorizationStatusAuthorized == AppleMusic.AppleMusicManager.Instance.GetCloudServiceAuthorizationStatus()){
							if(isLaunch)
							{
								// On launch the flag is refreshed from config. On later calls it
								// keeps its value until ShowRecommendedPopupScene clears it.
								mCanShowRecommendedMusic = SCMusicConfigManager.Instance.NeedsToShowAppleMusicDailyRecommendationsOnLaunch();
							}
							// Playback is attempted only when the system does not hint that
							// secondary audio should be silenced.
							if(!AppleMusic.AppleMusicManager.Instance.SecondaryAudioShouldBeSilencedHint()){
								double savedTime = PlayerPrefsManager.Instance ().GetAppleMusicDailyRecommendationsTime ();
								double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
								bool isPlayingRecommendation = false;
								// A recommendation can play when the saved recommendation time
								// falls on a different day from now, or when the flag is set. It
								// also needs config, player prefs, the recommendation level and
								// catalog playback to allow it.
								if(!SCUtilities.IsSameDay((double)savedTime, (double)currentTime) || mCanShowRecommendedMusic){
									if(SCMusicConfigManager.Instance.IsAppleMusicDailyRecommendationsEnabled() && 
									   PlayerPrefsManager.Instance ().IsAppleMusicDailyRecommendationsEnabled() && 
									   (SCUserDetailsManager.Instance.GetCurrentLevelNumber() >= SCMusicConfigManager.Instance.GetAppleMusicDailyRecommendationsLevel()) && 
									   AppleMusic.AppleMusicManager.Instance.CanPlayMusicCatalog()){
										AppleMusic.AppleMusicManager.Instance.PlayRandomRecommendedResource();
										isPlayingRecommendation = true;
									}
								}
								// The fallback applies only on launch: if no recommendation
								// started and config allows restoring, the previous resources play
								// again.
								if(!isPlayingRecommendation && isLaunch && SCMusicConfigManager.Instance.CanAppleMusicRestorePlayback()){
									AppleMusic.AppleMusicManager.Instance.PlayPreviousResources();
								}
							}
						}
					}
					else if((AppleMusic.CloudServiceAuthorizationStatus.CloudServiceAuthorizationStatusNotDetermined == AppleMusic.AppleMusicManager.Instance.GetCloudServiceAuthorizationStatus()) || (AppleMusic.CloudServiceAuthorizationStatus.CloudServiceAuthorizationStatusAuthorized == AppleMusic.AppleMusicManager.Instance.GetCloudServiceAuthorizationStatus())){
						if(!SCDialogManager.Instance.IsShowingOrQueuedAnyDialog() && !SCTutorialManager.Instance().GetIsTutorialActive()){
							if(!SCTutorialManager.Instance().GetTutorialHandler().IsAppleMusicSettingsTutorialStarted()){
								SCTutorialManager.Instance().GetTutorialHandler().StartAppleMusicSettingsTutorial();
							}
						}
					}
				}
				else if(!SCDialogManager.Instance.IsShowingOrQueuedAnyDialog() && !SCDialogManager.Instance.IsAnyDialogShowing()){
					if(!SCTutorialManager.Instance().GetIsTutorialActive()){
						ShowAppleMusicIntroDialog();
					}
					else if(SCTutorialManager.Instance().GetTutorialHandler().IsAppleMusicIntroTutorialActive()){
						ShowAppleMusicIntroDialog();
					}
				}
			}
		}

		public void ShowAppleMusicIntroDialog()
		{
			AppleMusicIntroDialog appleMusicIntroDialog = (AppleMusicIntroDialog)SceneHandler.Instance().GetDialogScene((int)SceneHandler.SceneType.AppleMusicIntroDialog);
			if(appleMusicIntroDialog == null)
			{
				appleMusicIntroDialog = SCDialogManager.Instance.LoadDialogFor<AppleMusicIntroDialog>((int)SceneHandler.SceneType.AppleMusicIntroDialog, (int)SCDialogManager.SC_DIALOG_APPLEMUSIC_INTRO_PRIORITY);
				SCDialogManager.Instance.SetupAndShowDialog(appleMusicIntroDialog, (int)SCDialogManager.SC_DIALOG_APPLEMUSIC_INTRO_PRIORITY, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
			}
		}

		public void ShowAppleMusicAccessDialog()
		{
			AppleMusicAccessDialog appleMusicAccessDialog = (AppleMusicAccessDialog)SceneHandler.Instance().GetDialogScene((int)SceneHandler.SceneType.AppleMusicAccessDialog);
			if(appleMusicAccessDialog == null)
			{
				appleMusicAccessDialog = SCDialogManager.Instance.LoadDialogFor<AppleMusicAccessDialog>((int)SceneHandler.SceneType.AppleMusicAccessDialog, (int)SCDialogManager.SC_DIALOG_APPLEMUSIC_ACCESS_PRIORITY);
				SCDialogManager.Instance.SetupAndShowDialog(appleMusicAccessDialog, (int)SCDialogManager.SC_DIALOG_APPLEMUSIC_ACCESS_PRIORITY, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
			}
		}

		public void ShowRecommendedMusicResourceDialog(string inResourceId, string inResourceName, string inResourceArtworkURL)
		{
			RecommendedMusicDialog recommendedMusicDialog = (RecommendedMusicDialog)SceneHandler.Instance().GetDialogScene((int)SceneHandler.SceneType.RecommendedMusicDialog);
			if(recommendedMusicDialog == null)
			{
				recommendedMusicDialog = SCDialogManager.Instance.LoadDialogFor<RecommendedMusicDialog>((int)SceneHandler.SceneType.RecommendedMusicDialog, (int)SCDialogManager.SC_DIALOG_APPLEMUSIC_RECOMMENDED_PRIORITY);
				// The resource fields are filled before the dialog is set up and shown, so the
				// dialog has them when it displays.
				recommendedMusicDialog.musicResourceId = inResourceId;
				recommendedMusicDialog.musicResourceName = inResourceName;
				recommendedMusicDialog.musicResourceArtworkURL = inResourceArtworkURL;
				SCDialogManager.Instance.SetupAndShowDialog(recommendedMusicDialog, (int)SCDialogManager.SC_DIALOG_APPLEMUSIC_RECOMMENDED_PRIORITY, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
			}
		}

		public void ShowRecommendedPopupScene(string inReourceId, string inResourceName, string inResourceArtworkURL)
		{
			RecommendedMusicPopupScene recommendedMusicPopup = (RecommendedMusicPopupScene)SceneHandler.Instance().GetDialogScene((int)SceneHandler.SceneType.RecommendedMusicPopupScene);
			if(recommendedMusicPopup == null)
			{
				recommendedMusicPopup = SCDialogManager.Instance.LoadDialogFor<RecommendedMusicPopupScene>((int)SceneHandler.SceneType.RecommendedMusicPopupScene, (int)SCDialogManager.SC_DIALOG_APPLEMUSIC_RECOMMENDED_POPUP_PRIORITY);
				recommendedMusicPopup.musicResourceId = inReourceId;
				recommendedMusicPopup.musicResourceName = inResourceName;
				recommendedMusicPopup.musicResourceArtworkURL = inResourceArtworkURL;
				// This call uses SetupAndShowDialog's default trailing arguments, unlike the
				// others in this file.
				SCDialogManager.Instance.SetupAndShowDialog(recommendedMusicPopup, (int)SCDialogManager.SC_DIALOG_APPLEMUSIC_RECOMMENDED_POPUP_PRIORITY, DialogScene.SC_DIALOG_DEFAULT_PT);
				// The flag is cleared only when a new popup was created; if one already exists,
				// the flag stays set.
				mCanShowRecommendedMusic = false;
			}
		}

		public void ShowSpecialOfferDialog(Boolean isAcademyOffer)
		{
			SpecialOfferDialog specialOfferDilaog = (SpecialOfferDialog)SceneHandler.Instance().GetDialogScene((int)SceneHandler.SceneType.SpecialOfferDialog);
			if(specialOfferDilaog == null)
			{
				specialOfferDilaog = SCDialogManager.Instance.LoadDialogFor<SpecialOfferDialog>((int)SceneHandler.SceneType.SpecialOfferDialog, (int)SCDialogManager.SC_DIALOG_SPECIAL_OFFER_PRIORITY);
				// Intialize receives the academy flag before the dialog is set up and shown.
				specialOfferDilaog.Intialize(isAcademyOffer);
				SCDialogManager.Instance.SetupAndShowDialog(specialOfferDilaog, (int)SCDialogManager.SC_DIALOG_SPECIAL_OFFER_PRIORITY, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 1, false);
			}
		}


		public void ShowTelraRaIntroDialog()
		{
			// The intro shows only when user details allow it and the user level is at least the
			// configured intro level; ShowTelraRaIntroDialog itself does not check for an active
			// tutorial.
			if((SCUserDetailsManager.Instance.CanShowTelraRaIntroDialog()) && (SCUserDetailsManager.Instance.GetCurrentUserLevelNumber() >= SCGameVariablesConfigManager.Instance().GetTelraRaIntroLevel()))
			{
				TelraRaIntroDialog telraRaIntroPopup = (TelraRaIntroDialog)SceneHandler.Instance().GetDialogScene((int)SceneHandler.SceneType.TelraRaIntroDialog);
				if(telraRaIntroPopup == null)
				{
					telraRaIntroPopup = SCDialogManager.Instance.LoadDialogFor<TelraRaIntroDialog>((int)SceneHandler.SceneType.TelraRaIntroDialog, (int)SCDialogManager.SC_DIALOG_PIL_INTRO_PRIORITY);
					SCDialogManager.Instance.SetupAndShowDialog(telraRaIntroPopup, (int)SCDialogManager.SC_DIALOG_PIL_INTRO_PRIORITY, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 3, true);
				}
			}
		}


		public void ShowTelraRaInAppScene()
		{
			TelraRaInAppScene specialOfferDilaog = (TelraRaInAppScene)SceneHandler.Instance().GetDialogScene((int)SceneHandler.SceneType.TelraRaInAppScene);
			if(specialOfferDilaog == null)
			{
				specialOfferDilaog = SCDialogManager.Instance.LoadDialogFor<TelraRaInAppScene>((int)SceneHandler.SceneType.TelraRaInAppScene, (int)SCDialogManager.SC_DIALOG_PIL_INAPP_PRIORITY);
				SCDialogManager.Instance.SetupAndShowDialog(specialOfferDilaog, (int)SCDialogManager.SC_DIALOG_PIL_INAPP_PRIORITY, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 2, true);
			}
		}


		public void ShowTelraRaConfirmationDialog(SCTelraRaInfo inTelraRaInfo)
		{
			TelraRaConfirmationDialog specialOfferDilaog = (TelraRaConfirmationDialog)SceneHandler.Instance().GetDialogScene((int)SceneHandler.SceneType.TelraRaConfirmationDialog);
			if(specialOfferDilaog == null)
			{
				specialOfferDilaog = SCDialogManager.Instance.LoadDialogFor<TelraRaConfirmationDialog>((int)SceneHandler.SceneType.TelraRaConfirmationDialog, (int)SCDialogManager.SC_DIALOG_PIL_INAPP_CONFORMATION_PRIORITY);
				// The info object is handed to the dialog before display, and the same order holds
				// for the success and terms dialogs below.
				specialOfferDilaog.Intialize(inTelraRaInfo);
				SCDialogManager.Instance.SetupAndShowDialog(specialOfferDilaog, (int)SCDialogManager.SC_DIALOG_PIL_INAPP_CONFORMATION_PRIORITY, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 2, true);
			}
		}


		public void ShowTelraRaPurchaseSuccessDialog(SCTelraRaInfo inTelraRaInfo)
		{
			TelraRaPurchaseSuccessDialog specialOfferDilaog = (TelraRaPurchaseSuccessDialog)SceneHandler.Instance().GetDialogScene((int)SceneHandler.SceneType.TelraRaPurchaseSuccessDialog);
			if(specialOfferDilaog == null)
			{
				specialOfferDilaog = SCDialogManager.Instance.LoadDialogFor<TelraRaPurchaseSuccessDialog>((int)SceneHandler.SceneType.TelraRaPurchaseSuccessDialog, (int)SCDialogManager.SC_DIALOG_PIL_SUCCESS_PRIORITY);
				specialOfferDilaog.Intialize(inTelraRaInfo);
				SCDialogManager.Instance.SetupAndShowDialog(specialOfferDilaog, (int)SCDialogManager.SC_DIALOG_PIL_SUCCESS_PRIORITY, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, true);
			}
		}


		public void ShowTelraRaTermsAndConditionsDialog(SCTelraRaInfo inTelraRaInfo)
		{
			TelraRaTermsAndConditionsDialog termsAndConditionsDialog = (TelraRaTermsAndConditionsDialog)SceneHandler.Instance().GetDialogScene((int)SceneHandler.SceneType.TelraRaTermsAndConditionsDialog);
			if(termsAndConditionsDialog == null)
			{
				termsAndConditionsDialog = SCDialogManager.Instance.LoadDialogFor<TelraRaTermsAndConditionsDialog>((int)SceneHandler.SceneType.TelraRaTermsAndConditionsDialog, (int)SCDialogManager.SC_DIALOG_PIL_TERMS_AND_CONDITIONS_PRIORITY);
				termsAndConditionsDialog.Intialize(inTelraRaInfo);
				SCDialogManager.Instance.SetupAndShowDialog(termsAndConditionsDialog, (int)SCDialogManager.SC_DIALOG_PIL_TERMS_AND_CONDITIONS_PRIORITY, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 2, true);
			}
		}


		public void ShowTelraRaActiveDialog()
		{
			TelraRaActiveDialog specialOfferDilaog = (TelraRaActiveDialog)SceneHandler.Instance().GetDialogScene((int)SceneHandler.SceneType.TelraRaActiveDialog);
			if(specialOfferDilaog == null)
			{
				specialOfferDilaog = SCDialogManager.Instance.LoadDialogFor<TelraRaActiveDialog>((int)SceneHandler.SceneType.TelraRaActiveDialog, (int)SCDialogManager.SC_DIALOG_PIL_ACTIVE_PRIORITY);
				SCDialogManager.Instance.SetupAndShowDialog(specialOfferDilaog, (int)SCDialogManager.SC_DIALOG_PIL_ACTIVE_PRIORITY, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 2, true);
			}
		}

		public void CheckAndShowPILStatusBtnControl(bool isInGameMode = true){
			if (isInGameMode) {
				// Any one of the four visible buttons is enough to keep the status button hidden.
				bool isOnScreenBtnShowing = this.mCaterTruckButton.gameObject.IsVisible () || this.mHelpButton.gameObject.IsVisible () || this.mFBShareButton.gameObject.IsVisible () || this.mCommunityEventTruckButton.gameObject.IsVisible ();
				bool isUserLevelEnough = SCUserDetailsManager.Instance.GetCurrentLevelNumber () >= SCGameVariablesConfigManager.Instance ().GetTelraRaIntroLevel ();
				
				// For example, if all four buttons are hidden, the level reaches the intro level,
				// and the intro dialog can no longer show, the button is activated and its text
				// refreshed. Any failed condition, or a call with isInGameMode false, deactivates
				// it.
				if (!isOnScreenBtnShowing && isUserLevelEnough && !SCUserDetailsManager.Instance.CanShowTelraRaIntroDialog()) {
					this.mPILStausBtn.gameObject.SetActive(true);
					UpdatePILStatusPanel();
				}else {
					this.mPILStausBtn.gameObject.SetActive(false);
				}
			}
			else {
					this.mPILStausBtn.gameObject.SetActive(false);
			}

		}

		public void CreateSpaceForPILStatusPanel()
		{
			// Deactivates the same four buttons that CheckAndShowPILStatusBtnControl inspects
			// before showing the status button.
			this.mCaterTruckButton.gameObject.SetActive(false);
			this.mHelpButton.gameObject.SetActive(false);
			this.mFBShareButton.gameObject.gameObject.SetActive(false);
			this.mCommunityEventTruckButton.gameObject.SetActive(false);
		}

		public void ShowTelraRaDialog()
		{
			// An active subscription opens the active dialog. Otherwise the in-app scene opens and
			// a view event is sent tagged as coming from the status top panel.
			if (SCTelraRaManager.Instance ().IsSubscriptionActive ())  {
				ShowTelraRaActiveDialog();
			}else {
				ShowTelraRaInAppScene();
				
				SCEventManager.Instance.SendTelraRaEventWithPackId((int)SCTelraRaEventType.SC_PIL_EVENT_VIEW, (int)SC_PIL_VIEW_PAGE_TYPE.SC_PIL_VIEW_PAGE_STATUS_TOP_PANEL_TYPE, null);
			}
		}

		public void UpdatePILStatusPanel()
		{
			string activePackID = SCTelraRaManager.Instance ().GetActivePackId ();
			// The remaining-time text is used only when the subscription is active and a pack id
			// is present; a null or empty id falls through to the activate text.
			if (SCTelraRaManager.Instance().IsSubscriptionActive() && !string.IsNullOrEmpty(activePackID)) {
				if(!this.mPILRemainingTimeText.gameObject.IsVisible()){
					this.mPILRemainingTimeText.gameObject.SetActive(true);
				}
				if(this.mPILActivateText.gameObject.IsVisible()){
					this.mPILActivateText.gameObject.SetActive(false);
				}

				// A positive free-trial time takes precedence over the renewal time. The label is
				// rewritten only when the formatted string changes, and a negative renewal time
				// leaves the current text as it is.
				double remainingFreeTrial = SCTelraRaManager.Instance().GetRemainingFreeTrialDuration(activePackID);
				if(remainingFreeTrial > 0){
					if(remainingFreeTrial >= 0 && this.mPILRemainingTimeText.text != SCUtilities.GetShortStringForTime(remainingFreeTrial, false)){
						this.mPILRemainingTimeText.SetText(SCUtilities.GetShortStringForTime(remainingFreeTrial, false));
					}
				}else{
					double remainingRenewalTime = SCTelraRaManager.Instance ().GetRemainingRenewalTime();
					if (remainingRenewalTime >= 0 && this.mPILRemainingTimeText.text != SCUtilities.GetShortStringForTime (remainingRenewalTime, false)) {
						this.mPILRemainingTimeText.SetText(SCUtilities.GetShortStringForTime(remainingRenewalTime,false));
					}
				}
			}else {
				if(!this.mPILActivateText.gameObject.IsVisible()){
					this.mPILActivateText.gameObject.SetActive(true);
				}
				if(this.mPILRemainingTimeText.gameObject.IsVisible()){
					this.mPILRemainingTimeText.gameObject.SetActive(false);
				}
				// The localized "ACTIVATE" text is written once, and the flag is then cleared so
				// later refreshes skip the lookup.
				if(this.mPILActivateTextNeedsUpdate)
				{
					this.mPILActivateText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("ACTIVATE", string.Empty));
					this.mPILActivateTextNeedsUpdate = false;
				}
				
			}
		}
	}
}

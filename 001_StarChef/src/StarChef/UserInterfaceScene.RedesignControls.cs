/*
 * Opens the game's dialogs and popups and runs per-frame UI upkeep for the scene. Most Show
 * methods look up a dialog by its SceneHandler scene type. Only when none exists do they load it
 * through SCDialogManager with a size, then call SetupAndShowDialog with modal and opaque values;
 * many of them make an existing one visible again instead. The Game Center, remote notification
 * and helper info popups are slid on and off screen by LeanTween tweens chained through completion
 * callbacks. Update refreshes panels every frame, and once the game scene has loaded it ticks
 * event managers and expires appliance and decorative sale offers. Upgrade buttons are kept in
 * mUpgradeControls by game object id, created once and destroyed on hide.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Neuron;

namespace StarChef
{
	public partial class UserInterfaceScene : MonoBehaviour 
	{
		/// <summary>
		/// Returns true only when all three gates pass: the level (truncated to int) is at least
		/// the configured share level, the level-up share cash for that level is positive, and
		/// Facebook is enabled. It also returns true when the dialog is already open, because
		/// ShowFBLeveUpShareDialog then does nothing.
		/// </summary>
		public bool CheckAndShowFBLeveUpShareDialog() {
			bool result = false;
			int currentLevel = (int) SCUserDetailsManager.Instance.GetCurrentLevelNumber ();
			if (currentLevel >= SCGameVariablesConfigManager.Instance ().GetFBLevelUpShareLevel ()) {
				if (SCShareConfigManager.Instance.GetLevelUpShareCash (currentLevel) > 0) {
					if (SCGameStateManager.Instance.IsFacebookEnabled ()) {
						ShowFBLeveUpShareDialog();
						result = true;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// If a level-up share dialog is already present, nothing happens; it is neither re-shown
		/// nor brought forward.
		/// </summary>
		public void ShowFBLeveUpShareDialog() 
		{
			FBLevelUpShareDialog fBLevelUpShareDialog = (FBLevelUpShareDialog)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.FacebookLevelUpDialog); 
			if(fBLevelUpShareDialog == null) 
			{
				fBLevelUpShareDialog = SCDialogManager.Instance.LoadDialogFor<FBLevelUpShareDialog>( SceneHandler.SceneType.FacebookLevelUpDialog, SCDialogManager.SC_SCENE_SIZE_MEDIUM );
				SCDialogManager.Instance.SetupAndShowDialog(fBLevelUpShareDialog, SCDialogManager.SC_SCENE_SIZE_MEDIUM, DialogScene.SC_DIALOG_DEFAULT_PT, SCDialogManager.SC_DIALOG_LEVEL_UP_HOWTO_MODAL, SCDialogManager.SC_DIALOG_LEVEL_UP_HOWTO_OPAQUE );
			}
		}

		/// <summary>
		/// The level gate uses the current level number, but the cash lookup is keyed by the star
		/// rating. Unlike the level-up variant, it reports nothing back to the caller.
		/// </summary>
		public void CheckAndShowFBStarUpShareDialog() {
			int currentStar = (int) SCUserDetailsManager.Instance.GetStarRating();
			if (SCUserDetailsManager.Instance.GetCurrentLevelNumber () >= SCGameVariablesConfigManager.Instance ().GetFBStarUpShareLevel ()) {
				if (SCShareConfigManager.Instance.GetStarUpShareCash (currentStar) > 0) {
					if (SCGameStateManager.Instance.IsFacebookEnabled ()) {
						ShowFBStarUpShareDialog();
					}
				}
			}
		}

		/// <summary>
		/// Shown only when no star-up share dialog exists; an existing one is left untouched.
		/// </summary>
		public void ShowFBStarUpShareDialog() 
		{
			FBStarUpShareDialog fBStarUpShareDialog = (FBStarUpShareDialog)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.FBStarUpShareDialog); 
			if(fBStarUpShareDialog == null) 
			{
				fBStarUpShareDialog = SCDialogManager.Instance.LoadDialogFor<FBStarUpShareDialog>( SceneHandler.SceneType.FBStarUpShareDialog, SCDialogManager.SC_SCENE_SIZE_MEDIUM );
				SCDialogManager.Instance.SetupAndShowDialog(fBStarUpShareDialog, SCDialogManager.SC_SCENE_SIZE_MEDIUM, DialogScene.SC_DIALOG_DEFAULT_PT, SCDialogManager.SC_DIALOG_LEVEL_UP_SKILL_MODAL, SCDialogManager.SC_DIALOG_STAR_UP_SKILL_OPAQUE );
			}
		}

		/// <summary>
		/// Delegates to the SCUserInterfaceScene held by SCUserInterfaceManager, which owns the
		/// refer-friend dialog.
		/// </summary>
		public void ShowReferFriendDialog()
		{
			SCUserInterfaceScene scUi = SCUserInterfaceManager.Instance ().GetUserInterfaceScene ();
			scUi.ShowReferFriendShareDialog ();
		}
		public void ShowRestaurantLikeDialog()
		{
			ShowChefCircleScene (2, 0);
		}
		/// <summary>
		/// Shown only when no achievement dialog exists; an existing one is left as it is.
		/// </summary>
		public void ShowAchievementDialog ( int inObjectID )
		{
			AchievementDialog achievementDialog = (AchievementDialog)SceneHandler.Instance ().GetDialogScene (SceneHandler.SceneType.AchievementDialog);
			if( achievementDialog == null)
			{
				achievementDialog = SCDialogManager.Instance.LoadDialogFor<AchievementDialog> ( SceneHandler.SceneType.AchievementDialog, SCDialogManager.SC_SCENE_SIZE_MEDIUM);
				SCDialogManager.Instance.SetupAndShowDialog( achievementDialog , SCDialogManager.SC_SCENE_SIZE_MEDIUM , DialogScene.SC_DIALOG_DEFAULT_PT , SCDialogManager.SC_DIALOG_GO_MENU_MODAL , SCDialogManager.SC_DIALOG_GO_MENU_OPAQUE ) ;
			}
				
		}
		/// <summary>
		/// Popup flow: the popup is loaded at size 180 and set up, then parked one screen height
		/// above its start. It tweens down to a third of the screen height over 1 second.
		/// Completion calls GameCenterAchievementUIPopedIn, which starts
		/// PopOutGameCenterAchievementUI. If a popup already exists, the new achievement id is
		/// dropped.
		/// </summary>
		public void ShowGameCenterAchievementUI ( string inAchievementId)
		{
			GCAcheivementPopupScene gCAcheivementPopupScene = (GCAcheivementPopupScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.GCAcheivementPopupScene);
			if( gCAcheivementPopupScene == null )
			{
				gCAcheivementPopupScene = SCDialogManager.Instance.LoadDialogFor<GCAcheivementPopupScene> ( SceneHandler.SceneType.GCAcheivementPopupScene , 180);
				SCDialogManager.Instance.SetupAndShowDialog( gCAcheivementPopupScene , 180 , DialogScene.SC_DIALOG_DEFAULT_PT , SCDialogManager.SC_DIALOG_ACHIVE_GC_MODAL , SCDialogManager.SC_DIALOG_GO_GC_OPAQUE ) ;
				gCAcheivementPopupScene.SetupScene ( inAchievementId);
				if( gCAcheivementPopupScene != null)
				{
					Vector3 panelLocalPosition = gCAcheivementPopupScene.gameObject.transform.localPosition;
					
					// Move panel out of screen//
					CSize uiScreenSize = SCUserInterfaceManager.Instance ().GetUIScreenSize ();
					Vector3 outLocalPosition = panelLocalPosition;
					// Example: with a start y of 0 and a screen height of 960, the panel is parked
					// at y 960 before the slide-in begins.
					outLocalPosition.y = outLocalPosition.y + uiScreenSize.height;
					gCAcheivementPopupScene.gameObject.transform.localPosition = outLocalPosition;

					//Popup In Effect//
					panelLocalPosition = gCAcheivementPopupScene.gameObject.transform.localPosition;
					// The target is absolute, not relative to the parked position: with a height
					// of 960 the panel slides from 960 down to 320.
					panelLocalPosition.y = uiScreenSize.height/3;

					LTDescr descr = LeanTween.moveLocalY(gCAcheivementPopupScene.gameObject, panelLocalPosition.y, 1);
					descr.setOnComplete ((Action)(() => {
						GameCenterAchievementUIPopedIn( null);
					}));
				}
			}
			
		}

		/// <summary>
		/// The drop-down parks the popup near the canvas top, at half the canvas height plus a
		/// quarter of its own height. It slides down by half its own height in 0.5 s, holds for 2
		/// s, slides back in 0.5 s, then closes itself. If a popup already exists, this
		/// notification is dropped rather than queued.
		/// </summary>
		public void ShowRemoteNotificationPopupScene ( string inNotificationText, int inNotificationType)
		{
			RemoteNotificationPopupScene remoteNotificationPopupScene = (RemoteNotificationPopupScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.RemoteNotificationPopupScene);
			if( remoteNotificationPopupScene == null )
			{
				remoteNotificationPopupScene = SCDialogManager.Instance.LoadDialogFor<RemoteNotificationPopupScene> ( SceneHandler.SceneType.RemoteNotificationPopupScene , SCDialogManager.SC_SCENE_SIZE_MICRO);
				SCDialogManager.Instance.SetupAndShowDialog( remoteNotificationPopupScene , SCDialogManager.SC_SCENE_SIZE_MICRO , DialogScene.SC_DIALOG_DEFAULT_PT , SCDialogManager.SC_DIALOG_ACHIVE_GC_MODAL , SCDialogManager.SC_DIALOG_GO_GC_OPAQUE ) ;
				remoteNotificationPopupScene.SetNotificationInfo ( inNotificationText, inNotificationType);
				
				GameObject notificationDropDownGO = remoteNotificationPopupScene.gameObject;
				Vector3 uiPos = notificationDropDownGO.transform.localPosition;
				RectTransform rect = null;
				rect = SCStarChefDelegate.Instance().LoadedCanvas.GetComponent<RectTransform>();
				// Example: a canvas 1920 high and a popup 200 high give a start y of 960 + 50 =
				// 1010.
				uiPos.y = rect.rect.height / 2 + notificationDropDownGO.GetComponent<RectTransform>().rect.height/4;
				
				// With the same numbers, 1010 - 100 = 910 is where the popup rests while visible.
				float outPosY = uiPos.y - notificationDropDownGO.GetComponent<RectTransform>().rect.height/2;
				notificationDropDownGO.transform.localPosition = uiPos;
				// Each nested callback starts the next phase (in, hold, out, close), so the whole
				// sequence takes about 3 seconds. uiPos is captured by the closures to return to
				// the start height.
				LeanTween.moveLocalY( notificationDropDownGO, outPosY, 0.5f).setOnComplete((Action)(() => {
					LeanTween.delayedCall(2.000f , (Action)(()=>
					{
						LeanTween.moveLocalY( notificationDropDownGO, uiPos.y, 0.5f).setOnComplete((Action)(() => {
							remoteNotificationPopupScene.CloseDialog ();
						}));
					}));
				}));
				
			}
			
		}

		/// <summary>
		/// Uses the same drop-down animation as the remote notification popup. Returns true only
		/// when a new popup was created. False means one is already showing, and inHelperInfo is
		/// then ignored.
		/// </summary>
		public bool ShowHelperInfoUI ( string inHelperInfo )
		{
			bool isNewInfo = false;
			HelperInfoPopupScene helperInfoPopupScene = (HelperInfoPopupScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.HelperInfoPopupScene);
			if( helperInfoPopupScene == null )
			{
				isNewInfo = true;
				helperInfoPopupScene = SCDialogManager.Instance.LoadDialogFor<HelperInfoPopupScene> ( SceneHandler.SceneType.HelperInfoPopupScene , SCDialogManager.SC_SCENE_SIZE_MICRO);
				SCDialogManager.Instance.SetupAndShowDialog( helperInfoPopupScene , SCDialogManager.SC_SCENE_SIZE_MICRO , DialogScene.SC_DIALOG_DEFAULT_PT , SCDialogManager.SC_DIALOG_ACHIVE_GC_MODAL , SCDialogManager.SC_DIALOG_GO_GC_OPAQUE ) ;
				helperInfoPopupScene.SetDescription ( inHelperInfo);
				
				GameObject notificationDropDownGO = helperInfoPopupScene.gameObject;
				Vector3 uiPos = notificationDropDownGO.transform.localPosition;
				RectTransform rect = null;
				rect = SCStarChefDelegate.Instance().LoadedCanvas.GetComponent<RectTransform>();
				uiPos.y = rect.rect.height / 2 + notificationDropDownGO.GetComponent<RectTransform>().rect.height/4;
				
				float outPosY = uiPos.y - notificationDropDownGO.GetComponent<RectTransform>().rect.height/2;
				notificationDropDownGO.transform.localPosition = uiPos;
				LeanTween.moveLocalY( notificationDropDownGO, outPosY, 0.5f).setOnComplete((Action)(() => {
					LeanTween.delayedCall(2.000f , (Action)(()=>
					{
						LeanTween.moveLocalY( notificationDropDownGO, uiPos.y, 0.5f).setOnComplete((Action)(() => {
							helperInfoPopupScene.CloseDialog ();
						}));
					}));
				}));
				
			}
			return isNewInfo;
		}

		/// <summary>
		/// Second half of the Game Center popup flow. It captures the current position and waits 2
		/// s on screen through the tween delay. It then tweens up by one screen height over 1
		/// second. Nothing happens if no popup exists.
		/// </summary>
		public void PopOutGameCenterAchievementUI ( object inObject)
		{
			GCAcheivementPopupScene popupScene = SceneHandler.Instance().GetDialogScene<GCAcheivementPopupScene>(SceneHandler.SceneType.GCAcheivementPopupScene);
			if( popupScene != null)
			{	

				Vector3 panelLocalPosition = popupScene.gameObject.transform.localPosition;

				// Move panel out of screen//
				CSize uiScreenSize = SCUserInterfaceManager.Instance ().GetUIScreenSize ();

				// Example: resting at 320 with a height of 960, the panel leaves toward y 1280.
				LTDescr descr = LeanTween.moveLocalY(popupScene.gameObject, panelLocalPosition.y + uiScreenSize.height, 1);
				descr.delay = 2.0f;
				descr.setOnComplete ((Action)(() => {
					GameCenterAchievementUIPopedOut( null);
					// The captured resting position is written back after
					// GameCenterAchievementUIPopedOut closes the dialog.
					popupScene.gameObject.transform.localPosition = panelLocalPosition;

				}));
			}
		}
		
		/// <summary>
		/// Bridges the slide-in completion to the slide-out; the argument is not used.
		/// </summary>
		public void GameCenterAchievementUIPopedIn ( object inElement)
		{
			PopOutGameCenterAchievementUI ( null);
		}
		
		/// <summary>
		/// Looks the popup up again by scene type instead of using the instance captured by the
		/// tween.
		/// </summary>
		public void GameCenterAchievementUIPopedOut ( CAnimation inElement)
		{
			//Delete popup
			GCAcheivementPopupScene gcPopupScene = SceneHandler.Instance ().GetDialogScene <GCAcheivementPopupScene> ( SceneHandler.SceneType.GCAcheivementPopupScene);
			gcPopupScene.CloseDialog ();
		}
		
		/// <summary>
		/// Swaps the file name of every graphic path on the element for inAssetName, keeping each
		/// directory. Example: ["ui/a_n.png", "ui/a_p.png"] with "b.png" becomes ["ui/b.png",
		/// "ui/b.png"], so every state ends up with the same asset. An empty list leaves the
		/// element unchanged.
		/// </summary>
		public void ResetGraphics( CRenderElement inElement, string inAssetName)
		{
			List<string> inGraphicsList = inElement.GetGraphics();
			List<string> outGraphicsList = new List<string>();
			foreach( string curString in inGraphicsList)
			{
				string testString = curString.ToString();
				outGraphicsList.Add( ReplaceAssetName( testString, inAssetName));
			}
			
			if( outGraphicsList.Count > 0)
			{
				inElement.ClearGraphics();
				inElement.SetGraphics( outGraphicsList);
			}	
		}
		
		/// <summary>
		/// LastIndexOf finds the final slash, and everything up to and including it is kept.
		/// Example: "assets/ui/btn.png" with "new.png" gives index 9, prefix "assets/ui/" and
		/// result "assets/ui/new.png". With no slash, the index is -1, the prefix is empty, and the
		/// result is just inAssetName.
		/// </summary>
		public string ReplaceAssetName( string inPath, string inAssetName)
		{
			int startOfAssetName = inPath.LastIndexOf("/");
			
			string pathOnly = inPath.Substring(0,startOfAssetName + 1);
			
			return( pathOnly + inAssetName );
		}

		public void Update() {
			float delta = Time.deltaTime;

			// The loop runs over a new Dictionary built from the start-time list, so changes to
			// the source during UpdateOfferPackControl do not disturb it. Only the keys are used.
			Dictionary<string,double> dict = new Dictionary<string, double> (SCUserDetailsManager.Instance.GetOfferPackStartTimeList ());
			foreach( KeyValuePair<string, double> pair in dict)
			{
				UpdateOfferPackControl( pair.Key);
			}

			GameObject booster = mBoosterPackPanel;
			// The booster panel is refreshed only while its GameObject exists and is visible.
			if (booster != null && GameObject_Ext.IsVisible (booster)) {
				UpdateBoosterPackPanel ();
			}

			UpdateVIPStatusPanel ();
			UpdatePILStatusPanel ();

			// Everything below waits until the game scene exists and reports loading complete,
			// including sale expiry and the dialog manager tick.
			if ( SCUserInterfaceManager.Instance().GetGameScene() != null && 
			    SCUserInterfaceManager.Instance().GetGameScene().IsGameLoadingCompleted() ) {

                // Event, hint, academy, workshop and similar managers are ticked only while the
                // current user scene is eSCUserSceneSelf. In any other scene, a visible daily
                // challenge goal control is removed instead.
                if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
                {
                    SCDailyChallengeGoalManager.Instance.UpdateEvent();
                    UpdateDailyChallengeGoalControl();
					UpdateDailyCalendarEventControl();
                    UpdateDailyCalendarCmngSoonControl();
					SCRevChefChallengeEventManager.Instance().UpdateRevChefChallengeEvent ();
					SCCommunityEventManager.Instance ().Update ( delta);
					// The hint system receives the frame delta only while CanShowHintSystem allows
					// it.
					if (SCHintSystemManager.Instance ().CanShowHintSystem ()) {
						SCHintSystemManager.Instance ().UpdateHintSystem ( delta);
					}
					SCAcademyManager.Instance ().UpdateAcademy ();
					SCWorkshopManager.Instance ().UpdateWorkshop ();
					SCTelraRaManager.Instance().UpdateTelraRa();
				}
				else
				{
					GameObject dcGoal = mSplEventGoalControl;
					if(dcGoal != null && GameObject_Ext.IsVisible(dcGoal))
					{
						RemoveDailyChallengeGoalControl();
					}
				}
				
				// Remaining time is start + segment duration - now, in the units GetCurrentTime
				// uses. Example: start 1000, duration 3600, now 4600 gives 0, which is below 1.
				// All appliance offers are then removed and the bottom bar is refreshed.
				if(SCSalesManager.Instance.HasAnyOffersForAppliances())
				{
					double offerTimeDone = SCUserDetailsManager.Instance.GetApplianceOfferStartTime() + 
						SCSaleInfoConfigManager.Instance.GetApplDuraForSegment(SCGameConfigManager.Instance().GetInAppSegGroupId())  //Duration for Offer Screen 
							- SCGameTimeManager.Instance().GetCurrentTime();

					if( offerTimeDone < 1 )
					{
						SCSalesManager.Instance.RemoveAllApplianceOffers();
						UpdateBottomBarControl();
					}
				}
				else
				{
					// With no active appliance offers, a positive frequency start time marks a
					// waiting period. When start + frequency - now drops below 1, the frequency is
					// reset. A start time of 0 or less skips the check.
					if(SCUserDetailsManager.Instance.GetApplianceFreqStartTime()>0){
						double offerTimeDone_1 = SCUserDetailsManager.Instance.GetApplianceFreqStartTime() + 
							SCSaleInfoConfigManager.Instance.GetApplFreqForSegment(SCGameConfigManager.Instance().GetInAppSegGroupId())  //Duration for Offer Screen 
								- SCGameTimeManager.Instance().GetCurrentTime();
						
						if( offerTimeDone_1 < 1 )
						{
							SCSalesManager.Instance.ResetApplianceOfferFreq();
						}
					}
				}
				
				
				// Same expiry rule as the appliance block, using the decorative start time and
				// duration for the player's in-app segment group.
				if(SCSalesManager.Instance.HasAnyOffersForDecorative())
				{
					double offerTimeDone = SCUserDetailsManager.Instance.GetDecorativeOfferStartTime() + 
						SCSaleInfoConfigManager.Instance.GetDecoDuraForSegment(SCGameConfigManager.Instance().GetInAppSegGroupId())  //Duration for Offer Screen 
							- SCGameTimeManager.Instance().GetCurrentTime();
					
					if( offerTimeDone < 1 )
					{
						SCSalesManager.Instance.RemoveAllDecorativeOffers();
						UpdateBottomBarControl();
					}
				}
				else
				{
					// Decorative counterpart of the appliance frequency reset; it runs only when
					// the decorative frequency start time is positive.
					if(SCUserDetailsManager.Instance.GetDecorativeFreqStartTime()>0){
						double offerTimeDone_1 = SCUserDetailsManager.Instance.GetDecorativeFreqStartTime() + 
							SCSaleInfoConfigManager.Instance.GetDecoFreqForSegment(SCGameConfigManager.Instance().GetInAppSegGroupId())  //Duration for Offer Screen 
								- SCGameTimeManager.Instance().GetCurrentTime();
						
						if( offerTimeDone_1 < 1 )
						{
							SCSalesManager.Instance.ResetDecorativeOfferFreq();
						}
					}
				}

				// The dialog manager is ticked with the frame delta only after game loading
				// completes.
				SCDialogManager.Instance.Update ( delta);
			}
		}

		public void setupBasicDecorativeDoneControl()
		{
			GameObject_Ext.SetIsVisible ( mBasicDecorativeDone.gameObject, false);
		}

		public void SetupRedesignScene ()
		{
			// Null-guarded, so calling this before mRedesignDone is assigned does nothing.
			if (mRedesignDone != null) {
				GameObject_Ext.SetIsVisible (mRedesignDone.gameObject, false);
			}
		}
		
		public void SetupRedesignControl ()
		{
		}

		/// <summary>
		/// Converts the point to canvas space and shifts left by half the panel width, less 32
		/// scaled units. Up raises it by the full scaled 64 height, Center by half of it, and Down
		/// leaves y as is. Example at scale 1 with a 192-wide panel: x -= 96 - 32 = 64, and Up adds
		/// 64 to y.
		/// </summary>
		public void SetRedesignControlPosition ( CPoint inPos, SCRedesignControlPosition inPosition) {
			Vector3 position = SCUtilities.GetOnCanvasPositionForCPoint( inPos);
			GameObject elementGO = mRedesignControlElement;
			CRect uiRect = SCUtilities.GetUIScaledRect( new CRect( 0, 0, 128, 64));

			// Size of the panel
			RectTransform panelRect = elementGO.GetComponent<RectTransform>();

			// The panel width comes from sizeDelta, which SetRedesignControlOrder sets. Call that
			// first so the offset matches the current button count.
			position.x -= ( ( panelRect.sizeDelta.x/2) - SCUtilities.GetUIScaledX(32));
			if( inPosition == SCRedesignControlPosition.eRedesignControlPositionUp)
			{
				position.y += uiRect.size.height;
			}
			
			else if( inPosition == SCRedesignControlPosition.eRedesignControlPositionCenter)
			{
				position.y += uiRect.size.height/2;
			}
			
			else if( inPosition == SCRedesignControlPosition.eRedesignControlPositionDown)
			{
				position.y = position.y;
			}
			
			elementGO.transform.localPosition = position;
		}

		/// <summary>
		/// Lays the buttons out left to right as flip, store, cancel, ok, each at the running posx.
		/// Each shown button advances posx by 64 scaled units, and the panel is then sized to the
		/// total. Example at scale 1 with flip hidden and the rest shown: store 0, cancel 64, ok
		/// 128, width 192.
		/// </summary>
		public void SetRedesignControlOrder( bool showOk, bool showCancel, bool showFlip, bool showStore) {
			GameObject control = mRedesignControlElement;
			if(control != null)
			{
				float posx = 0;				
				float btnWidth = SCUtilities.GetUIScaledX(64);
				
				Button flipBtn = mRedesignControlFlip;
				if(flipBtn != null)
				{
					Vector3 pos = flipBtn.transform.localPosition;
					// A hidden button still moves to the current posx; it just does not claim a
					// slot, so the next visible button takes the same x.
					pos.x = posx;
					flipBtn.transform.localPosition = pos;
					
					GameObject_Ext.SetIsVisible( flipBtn.gameObject, showFlip);
					
					if(showFlip)
						posx += btnWidth;
				}
				
				Button storeBtns = mRedesignControlStore;
				if(storeBtns != null)
				{
					Vector3 pos = storeBtns.transform.localPosition;
					pos.x = posx;
					storeBtns.transform.localPosition = pos;
					
					GameObject_Ext.SetIsVisible( storeBtns.gameObject, showStore);
					
					if(showStore)
						posx += btnWidth;
				}
				
				
				Button cancelbtn = mRedesignControlCancel;
				if(cancelbtn != null)
				{
					Vector3 pos = cancelbtn.transform.localPosition;
					pos.x = posx;
					cancelbtn.transform.localPosition = pos;
					
					GameObject_Ext.SetIsVisible( cancelbtn.gameObject, showCancel);
					
					if(showCancel)
						posx += btnWidth;
				}
				
				Button okbtn = mRedesignControlOk;
				if(okbtn != null)
				{
					Vector3 pos = okbtn.transform.localPosition;
					pos.x = posx;
					okbtn.transform.localPosition = pos;
					
					// OK is made active or inactive instead of hidden, and it always advances
					// posx, so its slot is reserved even when showOk is false.
					Button_Ext.SetIsActive( okbtn, showOk);
					
					posx += btnWidth;
				}
				
				RectTransform panelRect = control.GetComponent<RectTransform>();
				// Only the width changes; the height is kept. This width is what
				// SetRedesignControlPosition uses to centre the panel.
				panelRect.sizeDelta = new Vector2(posx, panelRect.sizeDelta.y);
			}
		}
		
		/// <summary>
		/// Passes true to ShowRedesignSceneUI and hides the placement button.
		/// </summary>
		public void HideRedesignControl () {
			ShowRedesignSceneUI( true);
			HideGameObjectPlacementButton ();
		}

		/// <summary>
		/// Only toggles whether the cancel button responds; its visibility is unchanged.
		/// </summary>
		public void EnableRedesignCancelControl( bool inState ){
			mRedesignControlCancel.interactable = inState;
		}

		/// <summary>
		/// Creates at most one button per id; repeat calls for an id already in mUpgradeControls do
		/// nothing. The button is parented to the scene handler's top object, sized to 64x64 scaled
		/// units, and given the two listed graphics. The int id is cast to uint for the lookup.
		/// </summary>
		public void SetupUpgradeControlForGameObjectId( int inGameObjectId) {
			
			if( !mUpgradeControls.ContainsKey( inGameObjectId) )
			{
				// This local named gameObject hides the MonoBehaviour gameObject property for the
				// rest of this block.
				SCGameObject gameObject = SCGameObjectManager.Instance.GetGameObjectFromId( (uint) inGameObjectId);
				CRect uiRect = SCUtilities.GetUIScaledRect( new CRect( 0, 0, 64, 64));
				
				GameObject handlerRoot = SceneHandler.Instance().GetSceneHandlerTopObject();
				GameObject storeBtnObj = new GameObject("upgradebtn"+inGameObjectId );
				GameObject_Ext.AddChild ( handlerRoot, storeBtnObj);

				RectTransform storeRT = storeBtnObj.AddComponent<RectTransform>();
				storeRT.sizeDelta = new Vector2(uiRect.size.width, uiRect.size.height );
				
				List <string> tbGraphics = new List<string>();
				tbGraphics.Add ( "assets/images/ui_graphics/gameplay_scene/storage_n.png");
				tbGraphics.Add ( "assets/images/ui_graphics/gameplay_scene/storage_p.png");
				
				Button mainBtn = storeBtnObj.AddComponent<Button>();
				Button_Ext.SetGraphics (mainBtn, tbGraphics);

				// The lambda captures the button's own GameObject, so the click handler can read
				// the InfoHolder attached below to know which game object was tapped.
				mainBtn.onClick.AddListener( () => OnClickUpgradeControlElement( storeBtnObj));
				mainBtn.interactable = true;

				// Add the info
				InfoHolder infoHolder = mainBtn.gameObject.AddComponent<InfoHolder>();
				infoHolder.SetInfo( gameObject);

				mUpgradeControls[ inGameObjectId] = mainBtn.gameObject;
			}
		}

		/// <summary>
		/// Centres the button horizontally on the converted point by subtracting half its width. Up
		/// and Center both add half of the scaled 64 height, and Down leaves y unchanged. Example
		/// at scale 1 with a 64-wide button: x -= 32, and Up adds 32 to y. Ids without a control
		/// are ignored.
		/// </summary>
		public void SetUpgradeControlPosition( int inGameObjectId, CPoint inPos, SCRedesignControlPosition inPosition) {
			if( mUpgradeControls.ContainsKey( inGameObjectId) )
			{
				GameObject gameObject = mUpgradeControls[ inGameObjectId];
				CRect uiRect = SCUtilities.GetUIScaledRect( new CRect( 0, 0, 128, 64));
				
				Vector3 position = SCUtilities.GetOnCanvasPositionForCPoint( inPos);
				// Size of the panel
				RectTransform panelRect = gameObject.GetComponent<RectTransform>();

				position.x -= ( ( panelRect.sizeDelta.x/2));
				
				if( inPosition == SCRedesignControlPosition.eRedesignControlPositionUp)
				{
					position.y += uiRect.size.height/2;
				}
				
				else if( inPosition == SCRedesignControlPosition.eRedesignControlPositionCenter)
				{
					position.y += uiRect.size.height/2;
				}
				
				else if( inPosition == SCRedesignControlPosition.eRedesignControlPositionDown)
				{
					position.y = position.y;
				}
				
				gameObject.transform.localPosition = position;
			}
		}

		public void HideUpgradeControlOfGameObjectId( int inGameObjectId) {
			if( mUpgradeControls.ContainsKey( inGameObjectId) )
			{
				GameObject control = mUpgradeControls[ inGameObjectId];
				// Unity destroys the object at the end of the frame, but the dictionary entry is
				// removed at once, so a later Setup call for this id builds a fresh button.
				GameObject.Destroy(control);
				mUpgradeControls.Remove(inGameObjectId);
				
			}
		}

		/// <summary>
		/// Destroy does not touch the dictionary, so iterating and then clearing afterwards is
		/// valid. The null check skips entries whose objects Unity already destroyed.
		/// </summary>
		public void HideAllUpgradeControls() {
			foreach(KeyValuePair<int, GameObject> item in mUpgradeControls)
			{
				GameObject obj = item.Value;
				if(obj != null)
				{
					GameObject.Destroy( obj);
				}
			}
			mUpgradeControls.Clear();
		}

		/// <summary>
		/// A new dialog is loaded and shown; an existing one is just made visible again.
		/// </summary>
		public void ShowLevelUp() 
		{
			LevelUpScene levelUpScene = (LevelUpScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.LevelUpScene);
			if( levelUpScene == null)
			{
				levelUpScene = SCDialogManager.Instance.LoadDialogFor<LevelUpScene> ( SceneHandler.SceneType.LevelUpScene , SCDialogManager.SC_SCENE_SIZE_LARGE);
				SCDialogManager.Instance.SetupAndShowDialog( levelUpScene , SCDialogManager.SC_SCENE_SIZE_LARGE , DialogScene.SC_DIALOG_DEFAULT_PT , SCDialogManager.SC_DIALOG_GO_MENU_MODAL , 1 ) ;
			}
			else
			{
				GameObject_Ext.SetIsVisible ( levelUpScene.gameObject, true);
			}
		}

		/// <summary>
		/// Setup runs only for a newly loaded dialog. If one exists, it is simply made visible, and
		/// the new recipe, collectible and counts are not applied.
		/// </summary>
		public void ShowFeedbackUI ( uint inRecipeId, uint inCollectibleId, int inCount, int inXpCount, bool isQuick) 
		{
			FeedbackNoteDialog feedbackNoteDialog = (FeedbackNoteDialog)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.FeedbackNoteDialog);
			if( feedbackNoteDialog == null)
			{
				feedbackNoteDialog = SCDialogManager.Instance.LoadDialogFor<FeedbackNoteDialog> ( SceneHandler.SceneType.FeedbackNoteDialog , 50);
				SCDialogManager.Instance.SetupAndShowDialog( feedbackNoteDialog , 50 , DialogScene.SC_DIALOG_DEFAULT_PT , SCDialogManager.SC_DIALOG_GO_MENU_MODAL , SCDialogManager.SC_DIALOG_GO_MENU_OPAQUE ) ;
				feedbackNoteDialog.SetupScene( inRecipeId, inCollectibleId, inCount, inXpCount, isQuick);
			}
			else
			{
				GameObject_Ext.SetIsVisible ( feedbackNoteDialog.gameObject, true);
			}
		}

		/// <summary>
		/// While a tutorial is active, this re-schedules itself every 3 seconds until the tutorial
		/// ends. After that, a dialog opens only for the three listed reminder types and only if
		/// none is already open. Any other type shows nothing and sends no event.
		/// </summary>
		public void ShowGameReminderDialogUI () {
			if (SCTutorialManager.Instance ().GetIsTutorialActive ()) {
				LeanTween.delayedCall ( 3.0f, () =>
				{
					ShowGameReminderDialogUI();
				});
			} else {
				GameRemainderDialog gameRemainderDialog = (GameRemainderDialog)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.GameRemainderDialog);
				if( gameRemainderDialog == null)
				{
					SCGameReminderTypes reminderToShow = SCGameReminderManager.Instance.GetReminderTypeToShow();
					if( reminderToShow == SCGameReminderTypes.eSCGameReminderForceContructTerrainPlots ||
					   reminderToShow == SCGameReminderTypes.eSCGameReminderInstallMoreSoilPlots ||
					   reminderToShow == SCGameReminderTypes.eSCGameReminderInstallMoreTables )
					{
						gameRemainderDialog = SCDialogManager.Instance.LoadDialogFor<GameRemainderDialog> (SceneHandler.SceneType.GameRemainderDialog, SCDialogManager.SC_SCENE_SIZE_MEDIUM);
						SCDialogManager.Instance.SetupAndShowDialog( gameRemainderDialog , SCDialogManager.SC_SCENE_SIZE_MEDIUM , DialogScene.SC_DIALOG_DEFAULT_PT , SCDialogManager.SC_DIALOG_FEED_BACK_MODAL , 4 ) ;
						
						gameRemainderDialog.SetupScene ( reminderToShow);
						// The reminder event is sent only after the dialog is set up, so it fires
						// once per dialog actually shown.
						SCEventManager.Instance.SendRemainderDialogEvents((int)reminderToShow);
					}
				}
			}
		}
		
		public void ShowStarUpScene() 
		{
			// Shown only if absent; an existing star-up scene is neither re-shown nor changed.
			StarUpScene starUpScene = (StarUpScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.StarUpScene);
			if( starUpScene == null)
			{
				starUpScene = SCDialogManager.Instance.LoadDialogFor<StarUpScene> ( SceneHandler.SceneType.StarUpScene , SCDialogManager.SC_SCENE_SIZE_MEDIUM);
				SCDialogManager.Instance.SetupAndShowDialog( starUpScene , SCDialogManager.SC_SCENE_SIZE_MEDIUM , DialogScene.SC_DIALOG_DEFAULT_PT , SCDialogManager.SC_DIALOG_GO_MENU_MODAL , 1 ) ;
			}
		}

		/// <summary>
		/// Other active dialogs are hidden first. The star rating is truncated to int and loaded
		/// only into a newly created dialog; an existing one is just made visible.
		/// </summary>
		public void ShowStarUpGoalDialogUI ( bool inShouldAnimate = false) 
		{
			HideActiveUIDialogs();
			int inStarLevel = (int) SCUserDetailsManager.Instance.GetStarRating();
			
			StarUpGoalDialog starUpGoalDialog = (StarUpGoalDialog)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.StarUpGoalDialog);
			if( starUpGoalDialog == null)
			{
				starUpGoalDialog = SCDialogManager.Instance.LoadDialogFor<StarUpGoalDialog> ( SceneHandler.SceneType.StarUpGoalDialog , SCDialogManager.SC_SCENE_SIZE_XLARGE);
				SCDialogManager.Instance.SetupAndShowDialog( starUpGoalDialog , SCDialogManager.SC_SCENE_SIZE_XLARGE , DialogScene.SC_DIALOG_DEFAULT_PT , SCDialogManager.SC_DIALOG_FEED_BACK_MODAL , 0 ) ;
				starUpGoalDialog.LoadStarLevelDetailsFor( inStarLevel);
			}
			else
			{
				GameObject_Ext.SetIsVisible ( starUpGoalDialog.gameObject, true);
			}
		}
		
		public void ShowStarFiveStatusDialog () 
		{
			// Hides other active dialogs so this status dialog appears on its own.
			HideActiveUIDialogs();
			StarFiveStatusDialog starFiveStatusDialog = (StarFiveStatusDialog)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.StarFiveStatusDialog);
			if( starFiveStatusDialog == null)
			{
				starFiveStatusDialog = SCDialogManager.Instance.LoadDialogFor<StarFiveStatusDialog> ( SceneHandler.SceneType.StarFiveStatusDialog , SCDialogManager.SC_SCENE_SIZE_MEDIUM);
				SCDialogManager.Instance.SetupAndShowDialog( starFiveStatusDialog , SCDialogManager.SC_SCENE_SIZE_MEDIUM , DialogScene.SC_DIALOG_DEFAULT_PT , SCDialogManager.SC_DIALOG_MAP_CERTIFICATE_MODAL , SCDialogManager.SC_DIALOG_MAP_CERTIFICATE_OPAQUE ) ;
			}
			else
			{
				GameObject_Ext.SetIsVisible ( starFiveStatusDialog.gameObject, true);
			}
		}
		
		/// <summary>
		/// Returns the dialog whether newly loaded or already present. For a new one, details are
		/// loaded before SetupAndShowDialog, which here receives an extra true argument.
		/// </summary>
		public CuisineIntroDialog ShowCuisineIntroDialogUI ( uint inRecipeId) 
		{

			CuisineIntroDialog cuisineIntroDialog = (CuisineIntroDialog)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.CuisineIntroDialog);
			if( cuisineIntroDialog == null)
			{
				cuisineIntroDialog = SCDialogManager.Instance.LoadDialogFor<CuisineIntroDialog> ( SceneHandler.SceneType.CuisineIntroDialog , SCDialogManager.SC_SCENE_SIZE_LARGE);
				cuisineIntroDialog.LoadCuisineIntroDetailsFor( (int) inRecipeId);
				SCDialogManager.Instance.SetupAndShowDialog( cuisineIntroDialog , SCDialogManager.SC_SCENE_SIZE_LARGE , DialogScene.SC_DIALOG_DEFAULT_PT , SCDialogManager.SC_DIALOG_CUISINE_STAR_BUY_MODAL , SCDialogManager.SC_DIALOG_CUISINE_STAR_BUT_OPAQUE , true ) ;
			}
			else
			{
				GameObject_Ext.SetIsVisible ( cuisineIntroDialog.gameObject, true);
			}

			return cuisineIntroDialog;
		}

		public void ShowNewRecipeCookedDialogUI ( uint inRecipeId) 
		{
			NewRecipeCookedScene newRecipeCookedScene = (NewRecipeCookedScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.NewRecipeCookedScene);
			if( newRecipeCookedScene == null)
			{
				// Loaded at size 44; the recipe details are filled in before the dialog is set up
				// and shown.
				newRecipeCookedScene = SCDialogManager.Instance.LoadDialogFor<NewRecipeCookedScene> ( SceneHandler.SceneType.NewRecipeCookedScene , 44);
				newRecipeCookedScene.LoadRecipeCookedDialogFor( (int) inRecipeId);
				SCDialogManager.Instance.SetupAndShowDialog( newRecipeCookedScene , 44 , DialogScene.SC_DIALOG_DEFAULT_PT , SCDialogManager.SC_DIALOG_NEW_RECIPE_MODAL , SCDialogManager.SC_DIALOG_NEW_RECIPE_OPAQUE ) ;
			}
			else
			{
				GameObject_Ext.SetIsVisible ( newRecipeCookedScene.gameObject, true);
			}
		}

		/// <summary>
		/// The slot details are loaded after showing and only for a new dialog; an existing one
		/// keeps its earlier slot.
		/// </summary>
		public void ShowChefStoreItemDeleteDialog ( int inSlotId) {
			ChefStoreItemRemoveDialog chefStoreItemRemoveDialog = (ChefStoreItemRemoveDialog)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.ChefStoreItemRemoveDialog);
			if( chefStoreItemRemoveDialog == null)
			{
				chefStoreItemRemoveDialog = SCDialogManager.Instance.LoadDialogFor<ChefStoreItemRemoveDialog> ( SceneHandler.SceneType.ChefStoreItemRemoveDialog , SCDialogManager.SC_SCENE_SIZE_LARGE);
				SCDialogManager.Instance.SetupAndShowDialog( chefStoreItemRemoveDialog , SCDialogManager.SC_SCENE_SIZE_LARGE , DialogScene.SC_DIALOG_DEFAULT_PT , SCDialogManager.SC_DIALOG_GO_MENU_MODAL , SCDialogManager.SC_DIALOG_GO_MENU_OPAQUE ) ;
				chefStoreItemRemoveDialog.LoadDetailsForStoreSlot( inSlotId);
			}
			else
			{
				GameObject_Ext.SetIsVisible ( chefStoreItemRemoveDialog.gameObject, true);
			}
		}

		public void ShowOrderNowScene() 
		{
			// The sound plays on every call, even when the dialog already exists and is only made
			// visible.
			SCAudioManager.SC_PLAY_SFX( "starchef_tap_bike");
			OrderNowScene orderNowScene = (OrderNowScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.OrderNowScene);
			if( orderNowScene == null)
			{
				orderNowScene = SCDialogManager.Instance.LoadDialogFor<OrderNowScene> ( SceneHandler.SceneType.OrderNowScene , SCDialogManager.SC_SCENE_SIZE_MEDIUM);
				SCDialogManager.Instance.SetupAndShowDialog( orderNowScene , SCDialogManager.SC_SCENE_SIZE_MEDIUM , DialogScene.SC_DIALOG_DEFAULT_PT , SCDialogManager.SC_DIALOG_GO_MENU_MODAL , SCDialogManager.SC_DIALOG_GO_MENU_OPAQUE ) ;
			}
			else
			{
				GameObject_Ext.SetIsVisible ( orderNowScene.gameObject, true);
			}
		}
		
		public void ShowOrderDeliveredScene() 
		{
			OrderDeliveredScene orderDeliveredScene = (OrderDeliveredScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.OrderDeliveredScene);
			if( orderDeliveredScene == null)
			{
				orderDeliveredScene = SCDialogManager.Instance.LoadDialogFor<OrderDeliveredScene> ( SceneHandler.SceneType.OrderDeliveredScene , SCDialogManager.SC_SCENE_SIZE_MEDIUM);
				SCDialogManager.Instance.SetupAndShowDialog( orderDeliveredScene , SCDialogManager.SC_SCENE_SIZE_MEDIUM , DialogScene.SC_DIALOG_DEFAULT_PT , SCDialogManager.SC_DIALOG_GO_MENU_MODAL , SCDialogManager.SC_DIALOG_GO_MENU_OPAQUE ) ;
			}
			else
			{
				GameObject_Ext.SetIsVisible ( orderDeliveredScene.gameObject, true);
			}
		}

		public void ShowCateringOrderScene( CPoint inScreenPoint, int inTruckId) {
			// A visible catering truck button is hidden and the PIL status button check runs with
			// true before the order scene opens.
			if (mCaterTruckButton != null && GameObject_Ext.IsVisible (mCaterTruckButton.gameObject)) {
				GameObject_Ext.SetIsVisible (mCaterTruckButton.gameObject, false);
				CheckAndShowPILStatusBtnControl( true);
			}
			CateringOrderScene cateringOrderScene = (CateringOrderScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.CateringOrderScene);
			if( cateringOrderScene == null)
			{
				cateringOrderScene = SCDialogManager.Instance.LoadDialogFor<CateringOrderScene> ( SceneHandler.SceneType.CateringOrderScene , 75);
				// The truck id is set before setup and only on a new dialog; an existing one keeps
				// its earlier truck.
				cateringOrderScene.SetTruckId( inTruckId);
				SCDialogManager.Instance.SetupAndShowDialog( cateringOrderScene , 75 , DialogScene.SC_DIALOG_DEFAULT_PT , SCDialogManager.SC_DIALOG_GO_MENU_MODAL , SCDialogManager.SC_DIALOG_GO_MENU_OPAQUE ) ;
			}
			else
			{
				GameObject_Ext.SetIsVisible ( cateringOrderScene.gameObject, true);
			}
		}

		/// <summary>
		/// Despite its name, this shows the completion dialog, and applies the event name and truck
		/// id only when creating it.
		/// </summary>
		public void SetCateringOrderCompletionDialog ( string inEventName, int inTruckId) {
			CateringOrderCompletionDialog cateringOrderCompletionDialog = (CateringOrderCompletionDialog)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.CateringOrderCompletionDialog);
			if( cateringOrderCompletionDialog == null)
			{
				cateringOrderCompletionDialog = SCDialogManager.Instance.LoadDialogFor<CateringOrderCompletionDialog> ( SceneHandler.SceneType.CateringOrderCompletionDialog , SCDialogManager.SC_SCENE_SIZE_XLARGE);
				SCDialogManager.Instance.SetupAndShowDialog( cateringOrderCompletionDialog , SCDialogManager.SC_SCENE_SIZE_XLARGE , DialogScene.SC_DIALOG_DEFAULT_PT , SCDialogManager.SC_DIALOG_GO_MENU_MODAL , SCDialogManager.SC_DIALOG_GO_MENU_OPAQUE ) ;
				
				cateringOrderCompletionDialog.SetupScene ( inEventName, inTruckId);//Event Specific//
			}
			else
			{
				GameObject_Ext.SetIsVisible ( cateringOrderCompletionDialog.gameObject, true);
			}
		}
		public void ShowCateringOrderCompletionDialog()
		{

		}
	}
}

/*
 * Drives the player-facing interface: it refreshes the top-menu HUD from the user-details
 * singleton, runs the confirm and cancel flow for placing, rearranging and upgrading objects,
 * switches between the own game scene, redesign and placement views, and opens other players'
 * restaurants. Nearly every branch is chosen by the shared fields mUIMode, mUIModeAddNewType and
 * mUIModeRearrangeType, so these must already hold the current mode before any placement method is
 * called. Wall and floor work goes to the replacement calls on SCUserInterfaceManager. Other
 * objects go through ObjectPlacementDone or ObjectPlacementCancel, which leave placement through
 * RemoveObjectPlacementScene. Restaurant visits record friend type, name and chef id in
 * SCUserStateManager before the friend scene is requested.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Neuron;

namespace StarChef
{
	public partial class UserInterfaceScene : MonoBehaviour 
	{
		/// <summary>
		/// Reuses dialog 28002 when SceneHandler already holds one; in that case the call does
		/// nothing and the given cost, items and selectors are not passed to it. Otherwise the
		/// dialog is loaded, set up and shown with depth 95, and initialized before
		/// ShowNewDialogFor fills it with the request.
		/// </summary>
		public void    ShowInstantDialog(SCInstantType inInstantType, uint inCashRequired, List<InstantPurchaseInfo> inItems , CSelectorWithParam inSuccesSelector, CSelectorWithParam inFailSelector, CSelector inOnCloseButtonTapped)
		{
			InstantDialog lInstantDialog = (InstantDialog)SceneHandler.Instance().GetDialogScene(28002);
	       	if(lInstantDialog == null)
	       	{
		       	lInstantDialog = SCDialogManager.Instance.LoadDialogFor<InstantDialog>(28002, 95);
	       		SCDialogManager.Instance.SetupAndShowDialog(lInstantDialog, 95, DialogScene.SC_DIALOG_DEFAULT_PT);
	       		lInstantDialog.InitializeScene();
		        lInstantDialog.ShowNewDialogFor(inInstantType, inCashRequired, inItems, inSuccesSelector, inFailSelector, inOnCloseButtonTapped);
	       	}
		}
		
		/// <summary>
		/// Expects SceneHandler to already hold a neighbour HUD, because mNeighbourMenuHud is used
		/// without a null check.
		/// </summary>
		public void		UpdateNeighbourTopMenu()
        {
           	NeighbourMenuHud lNeighbourMenuHud = SceneHandler.Instance().mNeighbourMenuHud;
			lNeighbourMenuHud.UpdateWithValues();
        }
		
		/// <summary>
		/// Each top-menu updater below fetches mTopMenu from SceneHandler and does nothing when it
		/// is null, so calling them before the top menu exists is harmless.
		/// </summary>
		public void		UpdateTopMenu()
        {
           	TopMenu lTopMenu = SceneHandler.Instance().mTopMenu;
			if(lTopMenu != null)
			{
				lTopMenu.UpdateWithValues();
			}
        }
		
		public void		UpdateTopMenuXPValue()
        {
           	TopMenu lTopMenu = SceneHandler.Instance().mTopMenu;
			if(lTopMenu != null)
			{
				lTopMenu.SetXPValue(SCUserDetailsManager.Instance.GetXpCount());
			}
        }
		
		public void		UpdateTopMenuLevelNumber()
        {
           	TopMenu lTopMenu = SceneHandler.Instance().mTopMenu;
			if(lTopMenu != null)
			{
				// The level number is a uint in the user-details manager and is cast to int for
				// the menu.
				lTopMenu.SetGameLevel((int)SCUserDetailsManager.Instance.GetCurrentLevelNumber());
			}
        }
		
		/// <summary>
		/// The cash total is always refreshed from the manager first. State 1 then plays the
		/// collection animation and state 2 the deduction animation for inVal; any other state, or
		/// inShouldAnimate false, only sets the total. Example: state 2, inVal 50 sets the total
		/// from the manager and animates a deduction of 50.
		/// </summary>
		public void		UpdateTopMenuCash(int	inState, int inVal, bool inShouldAnimate = true)
        {
           	TopMenu lTopMenu = SceneHandler.Instance().mTopMenu;
			if(lTopMenu != null)
			{
				lTopMenu.SetTotalCollectedCash(SCUserDetailsManager.Instance.GetCashCount());
				if(inState == 1 && inShouldAnimate)
				{
					lTopMenu.ShowCashCollectionAnimation(null);
				}
				else if(inState == 2 && inShouldAnimate)
				{
					lTopMenu.ShowCashDeductionAnimation(inVal);
				}
			}
        }
		
		/// <summary>
		/// Unlike cash, an animated coin change computes the shown total from the menu's last
		/// displayed value instead of the manager. Example: last value 120, inVal 30 shows 150 for
		/// state 1 and 90 for state 2. Every other case re-reads the manager's coin count, which
		/// resyncs the display.
		/// </summary>
		public void		UpdateTopMenuCoin(int	inState, int inVal, bool inShouldAnimate = true)
        {
           	TopMenu lTopMenu = SceneHandler.Instance().mTopMenu;
			if(lTopMenu != null)
			{
				
				if(inShouldAnimate && inState == 1)
				{
					lTopMenu.SetTotalCollectedCoins(lTopMenu.GetLastCoinVal() + inVal);
					lTopMenu.ShowCoinsCollectionAnimation(null);	
				}
				else if(inShouldAnimate && inState == 2)
				{
					lTopMenu.SetTotalCollectedCoins(lTopMenu.GetLastCoinVal() - inVal);
					lTopMenu.ShowCoinsDeductionAnimation(inVal);
				}
				else
				{
					lTopMenu.SetTotalCollectedCoins(SCUserDetailsManager.Instance.GetCoinsCount());
				}
			}
        }
		
		public void		UpdateTopMenuStarRating()
        {
           	TopMenu lTopMenu = SceneHandler.Instance().mTopMenu;
			if(lTopMenu != null)
			{
				lTopMenu.SetGameStar((int)SCUserDetailsManager.Instance.GetStarRating());
			}
        }
		
		public void		UpdateTopMenuDecorValues()
        {
           	TopMenu lTopMenu = SceneHandler.Instance().mTopMenu;
			if(lTopMenu != null)
			{
				lTopMenu.SetTotalDecorPoints(SCUserDetailsManager.Instance.GetDecorPointsCount());
			}
        }
		
		/// <summary>
		/// Takes no value, because the menu derives the refill time on its own.
		/// </summary>
		public void		UpdateTopMenuGoodiesTime()
        {
           	TopMenu lTopMenu = SceneHandler.Instance().mTopMenu;
			if(lTopMenu != null)
			{
				lTopMenu.SetGoodiesRefillTime();
			}
        }
		
		public void		ShowTopMenuStarAnimation()
		{
           	TopMenu lTopMenu = SceneHandler.Instance().mTopMenu;
			if(lTopMenu != null)
			{
				lTopMenu.ShowStarBounceAnimation();
			}
		}
		
		public void		ShowTopMenuInitialStarAnimation()
		{
           	TopMenu lTopMenu = SceneHandler.Instance().mTopMenu;
			if(lTopMenu != null)
			{
				lTopMenu.ShowInitialStarBounceAnimation();
			}
		}
		
		/// <summary>
		/// Sets the collected total before starting the animation, so the menu holds the current
		/// count while it animates.
		/// </summary>
		public void		ShowTopMenuGoodiesCollectionAnimation()
		{
           	TopMenu lTopMenu = SceneHandler.Instance().mTopMenu;
			if(lTopMenu != null)
			{
				lTopMenu.SetTotalCollectedGoodies(SCUserDetailsManager.Instance.GetGeneratedGoodiesCount());
				lTopMenu.ShowGoodiesCollectionAnimation(null);
			}
		}
		
		/// <summary>
		/// With inShouldAnimate false nothing changes, not even the totals. When animating, both
		/// the generated and the purchased counts are refreshed, and then state 1 plays collection
		/// or state 2 plays deduction for inVal.
		/// </summary>
		public void		UpdateTopMenuGoodiesUI(int	inState, int inVal, bool inShouldAnimate = true)
		{
           	TopMenu lTopMenu = SceneHandler.Instance().mTopMenu;
			if(lTopMenu != null)
			{
				if(inShouldAnimate)
				{
					lTopMenu.SetTotalCollectedGoodies(SCUserDetailsManager.Instance.GetGeneratedGoodiesCount());
					lTopMenu.SetTotalPurchasedGoodies(SCUserDetailsManager.Instance.GetPurchasedGoodiesCount());
				}
				
				if(inShouldAnimate && inState == 1)
				{		
					lTopMenu.ShowGoodiesCollectionAnimation(null);	
				}
				else if(inShouldAnimate && inState == 2)
				{
					lTopMenu.ShowGoodiesDeductionAnimation(inVal);
				}
			}
		}
		
		/// <summary>
		/// Confirms the object being placed. In add-new mode, walls and floors are confirmed
		/// through the replacement calls and every other type goes through ObjectPlacementDone;
		/// star-up goals are refreshed for every add-new type. In rearrange mode, special walls and
		/// floors are confirmed directly and the redesign done button is restored. In upgrade mode
		/// the object goes through ObjectPlacementDone. Any other mode is ignored.
		/// </summary>
		public void   PlaceObject()
		{
			if(mUIMode == SCUserInterfaceMode.eUIModeAddNew)
			{
				if(mUIModeAddNewType == SCUIModeAddNewType.eUIAddNewBaseWall || mUIModeAddNewType == SCUIModeAddNewType.eUIAddNewSpecialWall)
				{
					SCUserInterfaceManager.Instance().ConfirmWallReplacement(); //Wall replacement starts at the same time as add new
				}
				else if(mUIModeAddNewType == SCUIModeAddNewType.eUIAddNewBaseFloor || mUIModeAddNewType == SCUIModeAddNewType.eUIAddNewSpecialFloor)
				{
					SCUserInterfaceManager.Instance().ConfirmFloorReplacement(); //Floor replacement starts at the same time as add new
				}
				else
				{
			    	ObjectPlacementDone();
				}
				
				SCUserDetailsManager.Instance.UpdatedStarUpGoals();
			}
			else if(mUIMode == SCUserInterfaceMode.eUIModeRearrange)
			{
				if(mUIModeRearrangeType == SCUIModeRearrangeType.eUIRearrangeSpecialWall)
				{
					ShowRedesignSceneUI(true);
					SCUserInterfaceManager.Instance().ConfirmRearrangedWall();
					RemoveObjectPlacementScene();
				}
				else if(mUIModeRearrangeType == SCUIModeRearrangeType.eUIRearrangeSpecialFloor)
				{
					ShowRedesignSceneUI(true);
					SCUserInterfaceManager.Instance().ConfirmRearrangedFloor();
					RemoveObjectPlacementScene();
				}
				else
				{
			    	ObjectPlacementDone();
				}
			}
			else if(mUIMode == SCUserInterfaceMode.eUIModeUpgrade)
			{
				ObjectPlacementDone();
			}
		}

		/// <summary>
		/// Confirms placement only while the out-of-currency dialog 28001 exists and is visible, so
		/// a tap from anywhere else has no effect.
		/// </summary>
		public void  BuyButtonTappedForConfirmingPlacement(object inObject)
		{
			OutOfCurrencyDialog lOutOfCurrencyDialog = SceneHandler.Instance().GetDialogScene<OutOfCurrencyDialog>(28001);
			if(lOutOfCurrencyDialog != null && GameObject_Ext.IsVisible(lOutOfCurrencyDialog.gameObject))
			{
				PlaceObject();
			}
		}

		/// <summary>
		/// Mirrors PlaceObject for cancelling. Walls and floors hide the placement button before
		/// the replacement is undone. In rearrange mode the redesign done button is shown for every
		/// rearrange type, before the type-specific cancel runs.
		/// </summary>
		public void   CancelObjectPlacement()
		{
			if(mUIMode == SCUserInterfaceMode.eUIModeAddNew)
			{
				if(mUIModeAddNewType == SCUIModeAddNewType.eUIAddNewBaseWall || mUIModeAddNewType == SCUIModeAddNewType.eUIAddNewSpecialWall)
				{
					HideGameObjectPlacementButton();
					SCUserInterfaceManager.Instance().CancelWallReplacement();
				}
				else if(mUIModeAddNewType == SCUIModeAddNewType.eUIAddNewBaseFloor || mUIModeAddNewType == SCUIModeAddNewType.eUIAddNewSpecialFloor)
				{
					HideGameObjectPlacementButton();
					SCUserInterfaceManager.Instance().CancelFloorReplacement();
				}
				else
				{
			    	ObjectPlacementCancel();
				}
			}
			else if(mUIMode == SCUserInterfaceMode.eUIModeRearrange)
			{
				ShowRedesignSceneUI(true);
				if(mUIModeRearrangeType == SCUIModeRearrangeType.eUIRearrangeSpecialWall)
				{
					SCUserInterfaceManager.Instance().CancelRearrangedWall();
					RemoveObjectPlacementScene();
				}
				else if(mUIModeRearrangeType == SCUIModeRearrangeType.eUIRearrangeSpecialFloor)
				{
					SCUserInterfaceManager.Instance().CancelRearrangedFloor();
					RemoveObjectPlacementScene();
				}
				else
				{
					ObjectPlacementCancel();
				}
			}
			else if(mUIMode == SCUserInterfaceMode.eUIModeUpgrade)
			{
				ObjectPlacementCancel();
			}
		}
		
		/// <summary>
		/// The manager stores the object first, then the UI is adjusted. In add-new mode the
		/// placement button stays visible for wall decoratives, pillars, special walls and special
		/// floors, and is hidden for all other types; in every other mode the redesign control is
		/// hidden instead.
		/// </summary>
		public void		StoreSelectedObject(object	inObject)
		{
			SCUserInterfaceManager.Instance().StoreObject();
			
			if(mUIMode == SCUserInterfaceMode.eUIModeAddNew)
			{
				if(mUIModeAddNewType == SCUIModeAddNewType.eUIAddNewWallDecorative || mUIModeAddNewType == SCUIModeAddNewType.eUIAddNewPillar)
				{
				}
				else if(mUIModeAddNewType != SCUIModeAddNewType.eUIAddNewSpecialWall && mUIModeAddNewType != SCUIModeAddNewType.eUIAddNewSpecialFloor)
				{
					HideGameObjectPlacementButton();
				}
			}
			else
			{
				HideRedesignControl();
			}
		}
		
		public void		FlipSelectedObject()
		{
			SCUserInterfaceManager.Instance().FlipObject();
		}

		/// <summary>
		/// The current user scene is set to self first, because ShowSettingsSceneControl ends in
		/// UpdateSocialNotifIcon, which only acts when the self scene is current.
		/// </summary>
		public void   ShowGameScene()
		{
			SCUserSceneManager.Instance().SetCurrentUserScene(SCUserSceneTag.eSCUserSceneSelf);
			ShowGameSceneUI(true);
			ShowSettingsSceneControl(true);
			SCUserInterfaceManager.Instance().ShowGameScene();
		}
		
		/// <summary>
		/// Only hides the bottom menu and settings controls; the current user scene and the
		/// manager's scene are left unchanged.
		/// </summary>
		public void   HideGameScene()
		{
			ShowGameSceneUI(false);
			ShowSettingsSceneControl(false);
		}
		
		/// <summary>
		/// Shows the redesign done button with its glow, then lets the manager switch the world
		/// into redesign.
		/// </summary>
		public void   ShowRedesignScene()
		{
			ShowRedesignSceneUI(true);
			
			switch(mUIModeRearrangeType)
			{
				case SCUIModeRearrangeType.eUIRearrangeStation:
					break;
				
				case SCUIModeRearrangeType.eUIRearrangeDecorative:
					break;
					
				case SCUIModeRearrangeType.eUIRearrangeSpecialFloor:
					break;
				
				case SCUIModeRearrangeType.eUIRearrangeWallDecorative:
					break;
				
				case SCUIModeRearrangeType.eUIRearrangeSoil:
					break;
				
				case SCUIModeRearrangeType.eUIRearrangeSeed:
					break;
				
				case SCUIModeRearrangeType.eUIRearrangeTree:
					break;
			}
			
			SCUserInterfaceManager.Instance().ShowRedesignScene();
		}
		
		/// <summary>
		/// Hiding the redesign UI also destroys the done-button glow, so the next ShowRedesignScene
		/// rebuilds it.
		/// </summary>
		public void		HideRedesignScene()
		{
			ShowRedesignSceneUI(false);
			
			switch(mUIModeRearrangeType)
			{
				case SCUIModeRearrangeType.eUIRearrangeStation:
					break;
				
				case SCUIModeRearrangeType.eUIRearrangeDecorative:
					break;
					
				case SCUIModeRearrangeType.eUIRearrangeSpecialFloor:
					break;
				
				case SCUIModeRearrangeType.eUIRearrangeWallDecorative:
					break;
				
				case SCUIModeRearrangeType.eUIRearrangeSoil:
					break;
				
				case SCUIModeRearrangeType.eUIRearrangeSeed:
					break;
				
				case SCUIModeRearrangeType.eUIRearrangeTree:
					break;
			}
		}
		
		/// <summary>
		/// Chooses placement UI by add-new type only. Base and special walls and floors also switch
		/// to the basic decorative view, which hides the game UI and settings and shows its done
		/// button. Seeds get only that view and no placement button. Every other listed type gets
		/// just the placement button, and unlisted types get nothing.
		/// </summary>
		public void   ShowObjectPlacementScene()
		{
			switch(mUIModeAddNewType)
            {
				case SCUIModeAddNewType.eUIAddNewStation:
					ShowGameObjectPlacementButton();
					break;
				
				case SCUIModeAddNewType.eUIAddNewDecorative:
					ShowGameObjectPlacementButton();
					break;
				
				case SCUIModeAddNewType.eUIAddNewBaseWall:
               		ShowBasicDecorativePlacementScene();
					ShowGameObjectPlacementButton();
               		break;
				
				case SCUIModeAddNewType.eUIAddNewSpecialWall:
					ShowBasicDecorativePlacementScene();
					ShowGameObjectPlacementButton();
               		break;
				
				case SCUIModeAddNewType.eUIAddNewBaseFloor:
               		ShowBasicDecorativePlacementScene();
					ShowGameObjectPlacementButton();
               		break;
				
				case SCUIModeAddNewType.eUIAddNewSpecialFloor:
					ShowBasicDecorativePlacementScene();
					ShowGameObjectPlacementButton();
               		break;
				
				case SCUIModeAddNewType.eUIAddNewWallDecorative:
               		ShowGameObjectPlacementButton();
               		break;
				
				case SCUIModeAddNewType.eUIAddNewPillar:
					ShowGameObjectPlacementButton();
               		break;
               
				case SCUIModeAddNewType.eUIAddNewSoil:
               		ShowGameObjectPlacementButton();
               		break;
				
				case SCUIModeAddNewType.eUIAddNewSeed:
					ShowBasicDecorativePlacementScene();
               		break;

			case SCUIModeAddNewType.eUIAddNewTree:
				ShowGameObjectPlacementButton();
				break;
				
				case SCUIModeAddNewType.eUIAddNewChef:
					ShowGameObjectPlacementButton();
					break;
				
				case SCUIModeAddNewType.eUIAddNewWaiter:
					ShowGameObjectPlacementButton();
					break;
				
				default:
					break;
			}
		}
		
		/// <summary>
		/// Undoes ShowObjectPlacementScene per type. It does not re-show the game scene UI or
		/// settings controls that ShowBasicDecorativePlacementScene hid.
		/// </summary>
		public void   HideObjectPlacementScene()
		{
			switch(mUIModeAddNewType)
            {
				case SCUIModeAddNewType.eUIAddNewStation:
					HideGameObjectPlacementButton();
					break;
				
				case SCUIModeAddNewType.eUIAddNewDecorative:
					HideGameObjectPlacementButton();
					break;
				
				case SCUIModeAddNewType.eUIAddNewBaseWall:
               		ShowBasicDecorativeDone(false);
               		HideGameObjectPlacementButton();
               		break;
				
				case SCUIModeAddNewType.eUIAddNewSpecialWall:
               		ShowBasicDecorativeDone(false);
               		HideGameObjectPlacementButton();
               		break;
				
				case SCUIModeAddNewType.eUIAddNewBaseFloor:
               		ShowBasicDecorativeDone(false);
               		HideGameObjectPlacementButton();
               		break;
				
				case SCUIModeAddNewType.eUIAddNewSpecialFloor:
               		ShowBasicDecorativeDone(false);
               		HideGameObjectPlacementButton();
               		break;
				
				case SCUIModeAddNewType.eUIAddNewWallDecorative:
					HideGameObjectPlacementButton();
               		break;
				
				case SCUIModeAddNewType.eUIAddNewPillar:
					HideGameObjectPlacementButton();
               		break;
               
				case SCUIModeAddNewType.eUIAddNewSoil:
					HideGameObjectPlacementButton();
               		break;
				
				case SCUIModeAddNewType.eUIAddNewSeed:
               		ShowBasicDecorativeDone(false);
               		break;

			case SCUIModeAddNewType.eUIAddNewTree:
				HideGameObjectPlacementButton();
				break;
				
				case SCUIModeAddNewType.eUIAddNewChef:
					HideGameObjectPlacementButton();
					break;
				
				case SCUIModeAddNewType.eUIAddNewWaiter:
					HideGameObjectPlacementButton();
					break;
				
				default:
					break;
			}
		}

		/// <summary>
		/// Deactivates the own-restaurant top menu; the neighbour HUD is not activated here.
		/// </summary>
		public void  ShowFriendRestaurantUI()
		{
			NeighbourMenuHud lNeighbourMenuHud = SceneHandler.Instance().mNeighbourMenuHud;
			
			TopMenu lTopMenu = SceneHandler.Instance().mTopMenu;
			lTopMenu.gameObject.SetActive(false);
		}

		/// <summary>
		/// Deactivates the neighbour HUD only; the top menu must be reactivated separately, for
		/// example through ShowTopMenu.
		/// </summary>
		public void  HideFriendRestaurantUI()
		{
			NeighbourMenuHud lNeighbourMenuHud = SceneHandler.Instance().mNeighbourMenuHud;
			lNeighbourMenuHud.gameObject.SetActive(false);
		}

		public void UpdateNeighbourRestaurantGiftIcon()
		{
			NeighbourMenuHud lNeighbourMenuHud = SceneHandler.Instance().mNeighbourMenuHud;
			lNeighbourMenuHud.UpdateChefCircleIcon();			
		}

		/// <summary>
		/// Opens the friend scene for the fixed id "bot1" without setting friend type, friend name
		/// or chef id in SCUserStateManager.
		/// </summary>
		public void    ShowFriendRestaurant()
		{
			ShowUIMode(SCUserInterfaceMode.eUIModeOtherRestaurent);
			
			SCUserInterfaceManager.Instance().ShowFriendScene("bot1");
		}

		/// <summary>
		/// Records that friends were visited and clears the crown flag, then runs the visit as a
		/// coroutine through CCoroutineCreator.
		/// </summary>
		public void  ShowFriendRestaurantWithID(string	inPlayerID)
		{
			mHasVisitedFriends = true;
			mHasSetVIPCrown = false;
			Neuron.CCoroutineCreator.Instance().MakeCoroutine(ShowFriendRestaurantWithID_parallel(inPlayerID));
		}
		
		/// <summary>
		/// All work runs in the coroutine's first step, before the single yield. A paused
		/// restaurant first leaves redesign mode so the visit does not start inside it.
		/// </summary>
		IEnumerator		ShowFriendRestaurantWithID_parallel(string inPlayerID)
		{
			SCUserStateManager.Instance.SetIsVisitingOthersRestaurent(true);
			SCUserStateManager.Instance.GetAllSocialFriendList();
			
			if(SCRestaurentManager.Instance.GetIsPaused())
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().EndRedesignMode();
			}
			
			// friendType is a bit mask: 0 unknown, 1 for a Game Center friend, 2 for a Facebook
			// friend, 3 for both.
			int			friendType = 0;			// ID:0 = OTHER
			string		playerId = inPlayerID;	// Handles the case where we don't know who the friend is
			
			SCFriendInfo	friendInfo = SCFriendInfoManager.Instance.GetFriendInfoWithUniqueId(inPlayerID);
			// The friend name is only set when the id is known; for an unknown id the previously
			// stored name is kept.
			if(friendInfo != null)
			{
				SCUserStateManager.Instance.SetFriendName(friendInfo.mFriendName);
				
				if(friendInfo.mIsFBFriend)
				{
					friendType |= 2;
					// For a Facebook friend the scene is loaded with the Facebook id instead of
					// the unique id passed in.
					playerId	= friendInfo.mFriendFBID;
				}
				
				if(friendInfo.mIsGCFriend)
				{
					friendType |= 1;
				}
			}
			
			// Friend type is stored before the UI mode switch, and the chef id before
			// ShowFriendScene.
			SCUserStateManager.Instance.SetFriendType(friendType);
			
			ShowUIMode(SCUserInterfaceMode.eUIModeOtherRestaurent);
			
			SCUserStateManager.Instance.SetChefId(playerId);
			SCUserInterfaceManager.Instance().ShowFriendScene(playerId);
			yield return null;
		}

        /// <summary>
        /// Same mask as the friend visit, but it runs synchronously, does not set the visiting flag
        /// or the visit fields, always clears the friend name, and always loads the scene with the
        /// id passed in, even for Facebook friends.
        /// </summary>
        public void ShowRamdomChefRestaurantWithID(string inPlayerID)
        {
			if(SCRestaurentManager.Instance.GetIsPaused())
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().EndRedesignMode();
			}
			
			int			friendType = 0;			// ID:0 = OTHER
			
			SCFriendInfo	friendInfo = SCFriendInfoManager.Instance.GetFriendInfoWithUniqueId(inPlayerID);
			if(friendInfo != null)
			{
				if(friendInfo.mIsFBFriend)
				{
					friendType |= 2;
				}
				
				if(friendInfo.mIsGCFriend)
				{
					friendType |= 1;
				}
			}
			
			SCUserStateManager.Instance.SetFriendType(friendType);
			SCUserStateManager.Instance.SetFriendName(string.Empty);
			
			ShowUIMode(SCUserInterfaceMode.eUIModeOtherRestaurent);
			SCUserStateManager.Instance.SetChefId(inPlayerID);
			SCUserInterfaceManager.Instance().ShowFriendScene(inPlayerID);
        }

		/// <summary>
		/// Returns to gameplay mode, clears chef id and friend name, and asks the manager for the
		/// user scene of the given id.
		/// </summary>
		public void  ShowGameCenterRestaurantWithID(string	inPlayerID)
		{
			ShowUIMode(SCUserInterfaceMode.eUIModeGamePlay);
			SCUserStateManager.Instance.SetChefId(string.Empty);
			SCUserStateManager.Instance.SetFriendName(string.Empty);
			SCUserInterfaceManager.Instance().ShowUserScene(inPlayerID, null);
		}

		/// <summary>
		/// Same reset as ShowGameCenterRestaurantWithID but with an empty id. The visiting flag set
		/// by the friend-visit coroutine is not cleared here.
		/// </summary>
		public void  RemoveFriendRestaurant()
		{
			ShowUIMode(SCUserInterfaceMode.eUIModeGamePlay);
			SCUserStateManager.Instance.SetChefId(string.Empty);
			SCUserStateManager.Instance.SetFriendName(string.Empty);
			SCUserInterfaceManager.Instance().ShowUserScene(string.Empty, null);
		}

       	public void	ToggleNightMode()
        {
        	// Passes true when CanSwitchToNightMode returns false, and false when it returns true.
        	SCGameObjectManager.Instance.SwitchToNightMode(!SCGameObjectManager.Instance.CanSwitchToNightMode());
        }
		
		public void		ShowRectElement(CRect	inRect)
		{
		}
		
		/// <summary>
		/// Hides the game UI and settings before showing the done button, so only the decorative
		/// controls stay on screen.
		/// </summary>
		public void		ShowBasicDecorativePlacementScene()
		{
			ShowGameSceneUI(false);
			ShowSettingsSceneControl(false);
			
			ShowBasicDecorativeDone(true);
		}
		
		/// <summary>
		/// Acts only in the player's own scene, at or above the social unlock level and outside
		/// rearrange mode; otherwise the icon keeps its previous state. The gift-dialog check runs
		/// on both show and hide, and the bounce only starts when showing.
		/// </summary>
		public void		ShowSocialRequestIcon(bool	inState)
		{
			uint lLevelToUnlock = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			
			if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf  && (lLevelToUnlock >= SCDefaults.SC_LEVEL_TO_UNLOCK_SOCIAL) && mUIMode != SCUserInterfaceMode.eUIModeRearrange)
			{
				GameObject_Ext.SetIsVisible(mSocialRequestIcon, inState);
				
				CheckAndShowCollectGiftDialog();
				
				if(inState)
				{
					ShowNotifIconAnimation();
				}
			}
		}

		public void		ShowNewsLetterNotificationIcon(bool inState)
		{
			mNewsLetterNotification.SetActive(inState);
		}

		/// <summary>
		/// Settings and mail buttons always follow inState. The other buttons are only touched when
		/// their condition holds, so if a condition is false a later hide leaves that button as it
		/// was. The help button is handled only below the hide level and while the tutorial allows
		/// it.
		/// </summary>
		public void   ShowSettingsSceneControl(bool inState)
        {
   			GameObject_Ext.SetIsVisible(mSettingButton.gameObject, inState);
			
            GameObject_Ext.SetIsVisible(mMailToUsButton.gameObject, inState);
            
            if(SCUserDetailsManager.Instance.GetCurrentUserLevelNumber() >= SCDefaults.SC_LEVEL_TO_SHOW_REFER_FRIEND_ICON)
            {
                GameObject_Ext.SetIsVisible(mReferFriendButton.gameObject, inState);
            }
            
            if(SCGameVariablesConfigManager.Instance().GetVIPIntroDlgBtnDisplayLevel() <= SCUserDetailsManager.Instance.GetCurrentUserLevelNumber()
               && !SCUserDetailsManager.Instance.HasMadeInApp())
            {
                GameObject_Ext.SetIsVisible(mVIPIntroDlgBtn.gameObject, inState);
            }
            
			if(SCVIPManager.Instance.IsVIPTimeActive() && SCUserDetailsManager.Instance.GetCurrentLevelNumber() > 5)
			{
				mVIPStatusButton.gameObject.SetActive(inState);
			}
           
            CheckAndShowPILStatusBtnControl(inState);
            
           	uint 	lLevelToLock = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			
            if(lLevelToLock < SCDefaults.SC_LEVEL_TO_HIDE_HELP_DIALOG && SCTutorialManager.Instance().GetTutorialHandler().CanShowHelpControl())
            {
                ShowHelpButton(inState, false);
            }
			
            if(lLevelToLock >= SCDefaults.SC_LEVEL_TO_UNLOCK_SOCIAL)
            {
           		GameObject_Ext.SetIsVisible(mSocialButton.gameObject, inState);
				GameObject_Ext.SetIsVisible(mNewsLetterButton.gameObject, inState);
    		}
			
			UpdateSocialNotifIcon(inState);
        }
		
		/// <summary>
		/// The icon is requested when a player liked the restaurant recently or there is a new
		/// helper. ShowSocialRequestIcon applies its own guard, so these calls only take effect in
		/// the own scene, outside rearrange, at or above the social unlock level.
		/// </summary>
		public void   UpdateSocialNotifIcon(bool	inState = true)
		{
			bool	mFriendsHelpedAnimation = SCRestaurantLikeManager.Instance.HasAnyPlayerLikedRecently();
			if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf && mUIMode != SCUserInterfaceMode.eUIModeRearrange)
			{
				if(mFriendsHelpedAnimation ||  SCUserDetailsManager.Instance.GetHasAnyNewHelper())
				{
					ShowSocialRequestIcon(inState);
				}
				else
				{
					ShowSocialRequestIcon(false);
				}
			}
			else
			{
				ShowSocialRequestIcon(false);
			}
		}

		/// <summary>
		/// The badge shows when any of three triggers holds: the new-gift flag, a pending
		/// friend-request count, or an unread newsletter.
		/// </summary>
		public void   UpdateNewsLetterNotification()
		{
			bool lToCheckForTrigger = SCUserDetailsManager.Instance.GetShouldShowNewGiftIcon();
			
			int lHelpCountToCheck = SCUserDetailsManager.Instance.GetRegisHelpRequestReceivedCount();
			int lGiftCountToCheck = SCFriendInfoManager.Instance.GetRequestReceivedCount();
			bool lIsToShowNewFriendRequest = false;
			// Example: 3 received requests and 3 help requests give no badge, while 3 and 2 show
			// it; 0 received never shows it.
			if(lGiftCountToCheck > 0 && lGiftCountToCheck != lHelpCountToCheck)
			{
				lIsToShowNewFriendRequest = true;
			}

			bool lIsToShowNewNewsLetter = false;
			// Example: latest newsletter id 12 and last read id 11 show the badge; equal ids do
			// not.
			if(SCNewsLetterManager.Instance.GetLatestNewsLetterId() > SCNewsLetterManager.Instance.GetLastReadNewsId())
			{
				lIsToShowNewNewsLetter = true;
			}
			if(lToCheckForTrigger || lIsToShowNewFriendRequest || lIsToShowNewNewsLetter)
			{
				mNewsLetterNotification.SetActive(true);
			}
			else
			{
				mNewsLetterNotification.SetActive(false);
			} 
		}

		public void   ShowNotifIconAnimation()
		{
			// Skipping an icon that is already animating keeps repeated calls from stacking bounce
			// animations.
			if(mSocialRequestIcon != null && !GameObject_Ext.IsAnimating(mSocialRequestIcon))
			{
				AnimationManager.Instance().LoadGuideAnimationForElement(mSocialRequestIcon, "guide/delay_bounce_anim", true, null);
			}
		}

		/// <summary>
		/// The bottom menu has two states picked by mIsMenuBarVisible. When it is false, the store
		/// button, its off tag, the N icon and the store element show. When it is true, the close
		/// button, its off tag and the item holder show, and the bar control is enabled. With
		/// inState false all of them hide. The off tags are optional and skipped when null. The
		/// redesign button follows inState alone.
		/// </summary>
		public void   ShowGameSceneUI(bool	inState)
		{
			UnityEngine.UI.Button		lStoreBtn = mBottomMenuStoreButton;
			GameObject					lStoreBtnOffTag = null;
			if(mStoreCloseStateOffTag != null)
			{
				lStoreBtnOffTag = mStoreCloseStateOffTag.gameObject;
			}
			GameObject					lStoreNIcon = mStoreNIcon;
			UnityEngine.UI.Button		lCloseBtn = mBottomMenuCloseButton;
			GameObject					lCloseBtnOffTag = null;
			if(mStoreOpenStateOffTag != null)
			{
				lCloseBtnOffTag = mStoreOpenStateOffTag.gameObject;
			}
			if(lCloseBtnOffTag != null)
			{
				GameObject_Ext.SetIsVisible(lCloseBtnOffTag, (inState && mIsMenuBarVisible));
			}
			GameObject					lMIHolder = mBottomMenuItemHolder;
			GameObject					lMStoreE = mBottomMenuStoreElement;
			GameObject_Ext.SetIsVisible(lStoreBtn.gameObject, (inState && !mIsMenuBarVisible));
			if(lStoreBtnOffTag != null)
			{
				GameObject_Ext.SetIsVisible(lStoreBtnOffTag, (inState && !mIsMenuBarVisible));
			}
			GameObject_Ext.SetIsVisible(lStoreNIcon, (inState && !mIsMenuBarVisible));
			GameObject_Ext.SetIsVisible(lMStoreE, (inState && !mIsMenuBarVisible));
			GameObject_Ext.SetIsVisible(lCloseBtn.gameObject, (inState && mIsMenuBarVisible));
			GameObject_Ext.SetIsVisible(lMIHolder, (inState && mIsMenuBarVisible));
			EnableBottomBarControl((inState && mIsMenuBarVisible));
			
			GameObject_Ext.SetIsVisible(mRedesignBtn.gameObject, inState);
        }
		
		public void   ShowTopMenu(bool 	inState)
		{
			SceneHandler.Instance().mTopMenu.gameObject.SetActive(inState);
		}
		
		/// <summary>
		/// The glow is created lazily on the first show, then reused by making it visible again.
		/// Hiding destroys it and clears mRedesignDoneGlow, so a later show rebuilds it.
		/// </summary>
		public void   ShowRedesignSceneUI(bool	inState)
		{
			UnityEngine.UI.Button	lRedeBtn = mRedesignDone;
			GameObject_Ext.SetIsVisible(lRedeBtn.gameObject, inState);
			if(inState)
			{
				GameObject	lRedesignDoneGlowable = mRedesignDoneGlow;
				if(lRedesignDoneGlowable == null)
				{
					lRedesignDoneGlowable = new GameObject();
		        	mRedesignDoneGlow = lRedesignDoneGlowable;
		        	RectTransform	lGlowTransform = lRedesignDoneGlowable.AddComponent<RectTransform>();
		        	// The glow is parented under mBasicDecorativeDoneDoneGlowAnim, not under the
		        	// redesign button, and gets its size from the button.
		        	GameObject_Ext.AddChild(mBasicDecorativeDoneDoneGlowAnim, lRedesignDoneGlowable);
		        	Vector2	lbtnSize = lRedeBtn.GetComponent<RectTransform>().sizeDelta;
		        	// Both axes grow by one eighth of the button width: an 80 by 60 button gives
		        	// an extra 10 and a 90 by 70 glow.
		        	float	extraSize = (lbtnSize.x * 10)/80;
		        	lbtnSize.x += extraSize;
		        	lbtnSize.y += extraSize;
		        	lGlowTransform.sizeDelta = lbtnSize;
		        	UnityEngine.UI.Image	lrdImage = lRedesignDoneGlowable.AddComponent<UnityEngine.UI.Image>();
					lrdImage.sprite = SCSpriteSheetController.SharedInstance().GetSprite("assets/images/ui_graphics/common/close_glow.png");
					AnimationManager.Instance().LoadGuideAnimationForElement(lRedesignDoneGlowable, "guide/button_blink_anim", true, null);
				}
				else
				{
					GameObject_Ext.SetIsVisible(lRedesignDoneGlowable, true);
				}
			}
			else
			{
				GameObject	lRedesignDoneGlowable = mRedesignDoneGlow;
				if(lRedesignDoneGlowable != null)
				{
					GuideAnimationElement	lAnimElement = lRedesignDoneGlowable.GetComponent<GuideAnimationElement>();
					if(lAnimElement != null)
					{
						// The blink animation is cancelled before the object is destroyed, so it
						// does not keep running on a destroyed object.
						lAnimElement.Cancel();
					}
					GameObject.Destroy(lRedesignDoneGlowable);
				}
				mRedesignDoneGlow = null;
			}
		}
		
		public void   ShowBasicDecorativeDone(bool	inState)
		{
			GameObject_Ext.SetIsVisible(mBasicDecorativeDone.gameObject, inState);
		}
	
		/// <summary>
		/// The placement button and the redesign control share mRedesignControlElement, so showing
		/// or hiding one also affects the other.
		/// </summary>
		public void   ShowGameObjectPlacementButton()
		{
			GameObject_Ext.SetIsVisible(mRedesignControlElement, true);
		}

		public void   HideGameObjectPlacementButton()
		{
			GameObject_Ext.SetIsVisible(mRedesignControlElement, false);
		}

		public void   ShowUpgradeSelectioneUI(bool inState)
		{
			GameObject_Ext.SetIsVisible(mUpgradeCancelControlElement.gameObject, inState);
		}

		/// <summary>
		/// Nothing happens unless the manager confirms the placement, which also supplies the
		/// entity type and id; only confirmed placements refresh star-up goals. In add-new mode, an
		/// entity that allows duplicates immediately starts placing another copy of itself;
		/// otherwise placement ends. Upgrade mode leaves placement first and then tells the manager
		/// it was cancelled.
		/// </summary>
		public void  ObjectPlacementDone()
        {
            SCGameEntityTypes   lEntityType = SCGameEntityTypes.eSCGameEntityTypeNone;
            uint                lEntityID = 0;

            bool lObjectPlacmentConfirmed = SCUserInterfaceManager.Instance().ObjectPlacementConfirmed(out lEntityType, out lEntityID);
            if (lObjectPlacmentConfirmed)
            {
				if(mUIMode == SCUserInterfaceMode.eUIModeAddNew)
				{
					//Place the item IE: Buildings
	                if (SCUserInterfaceManager.Instance().CanCreateDuplicate(SCGameEntityManager.Instance.GetGameEntity(lEntityType, lEntityID)))
					{
						SCUserInterfaceManager.Instance().AddNewGameObject(lEntityType, lEntityID, false);
					}
					else
					{
						//when it is the last one
						RemoveObjectPlacementScene();
					}
				}
				else if(mUIMode == SCUserInterfaceMode.eUIModeRearrange)
				{
					ShowRedesignSceneUI(true);
					RemoveObjectPlacementScene();
				}
				else if(mUIMode == SCUserInterfaceMode.eUIModeUpgrade)
				{
					RemoveObjectPlacementScene();
					SCUserInterfaceManager.Instance().ObjectPlacementCancelled();
				}
				
                SCUserDetailsManager.Instance.UpdatedStarUpGoals();
            }
        }

        /// <summary>
        /// The manager drops the pending placement before the UI leaves placement.
        /// </summary>
        public void ObjectPlacementCancel()
        {
            SCUserInterfaceManager.Instance().ObjectPlacementCancelled();

            RemoveObjectPlacementScene();
        }

		/// <summary>
		/// Add-new and upgrade return to gameplay mode. Rearrange stays in its mode and only hides
		/// the placement button, so further objects can be rearranged. Other modes are left
		/// unchanged.
		/// </summary>
		public void 	RemoveObjectPlacementScene()
		{
			if(mUIMode == SCUserInterfaceMode.eUIModeAddNew || mUIMode == SCUserInterfaceMode.eUIModeUpgrade)
			{
				ShowUIMode(SCUserInterfaceMode.eUIModeGamePlay);
			}
			else if(mUIMode == SCUserInterfaceMode.eUIModeRearrange)
			{
				HideGameObjectPlacementButton();
			}
		}

		/// <summary>
		/// Base walls and floors replace every modified piece, while special ones confirm the
		/// updated pieces. Other add-new types only refresh star-up goals.
		/// </summary>
		public void ConfirmAllReplacedObjects()
		{
			if(mUIModeAddNewType == SCUIModeAddNewType.eUIAddNewBaseWall)
			{
				SCUserInterfaceManager.Instance().ReplaceAllModifiedWalls();
			}
			else if(mUIModeAddNewType == SCUIModeAddNewType.eUIAddNewSpecialWall)
			{
				SCUserInterfaceManager.Instance().ConfirmAllUpdatedSpecialWalls();
			}
			else if(mUIModeAddNewType == SCUIModeAddNewType.eUIAddNewBaseFloor)
			{
				SCUserInterfaceManager.Instance().ReplaceAllModifiedFloors();
			}
			else if(mUIModeAddNewType == SCUIModeAddNewType.eUIAddNewSpecialFloor)
			{
				SCUserInterfaceManager.Instance().ConfirmAllUpdatedSpecialFloors();
			}
			
			SCUserDetailsManager.Instance.UpdatedStarUpGoals();
		}
		
		/// <summary>
		/// The manager confirms the seed placement before star-up goals are refreshed.
		/// </summary>
		public void SeedPlacementDone()
        {
            SCUserInterfaceManager.Instance().ConfirmSeedPlacement();

            SCUserDetailsManager.Instance.UpdatedStarUpGoals();
		}
	}
}

/*
 * Acts as a Unity component that sits beside a CRenderScene and gives the rest of the game one
 * place to drive the user interface. Nearly every method passes its arguments, unchanged or with a
 * fixed extra value, to the UserInterfaceScene that Awake takes from SceneHandler's singleton, and
 * returns that object's result as is. Awake also registers two of this component's methods as
 * renderScene's forward transition callbacks, and those callbacks forward too. The shared state is
 * mInterfaceScene, renderElement and renderScene, so Awake has to run before anything else is
 * called. Two methods do real work here: ShowCashCollectingAnimation(CRect) builds a cash icon
 * with a "+amount" label and flies it to the top menu cash item, and HideAllUpgradeControls also
 * destroys the GameObjects kept in this class's own dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Neuron;

namespace StarChef
{

	/// <summary>
	/// RequireComponent makes Unity add a CRenderScene alongside this component, so the renderScene
	/// lookup in Awake finds one. There is no such guarantee for CRenderElement: renderElement is
	/// null when the GameObject has none, and GetFinalScaleValue and
	/// ShowCashCollectingAnimation(CRect) both dereference it.
	/// </summary>
	[RequireComponent( typeof(CRenderScene) )]
	public class SCUserInterfaceScene : MonoBehaviour
	{
		/// <summary>
		/// The state passed to the top menu and chef hat updates: 1 plays the collection
		/// animation, 2 the deduction.
		/// </summary>
		public enum eSCConstruction
		{
			/// <summary>
			/// Several members share a value, so the enum has only two distinct values, 1 and 2.
			/// Enum.ToString and Enum.GetName may report any of the names that share a value, and a
			/// switch cannot list two same-valued names as separate cases.
			/// </summary>
			eSC_ACQUIRE_COINS = 1,
			eSC_ACQUIRE_CASH = 1,
			eSC_ACQUIRE_GOODIES = 1,
			/// <summary>
			/// Every spend member equals 2. The top menu update methods below take a plain int
			/// state, so a caller passing one of these members has to cast it:
			/// (int)eSCConstruction.eSC_SPEND_CASH gives 2.
			/// </summary>
			eSC_SPEND_COINS = 2,
			eSC_SPEND_CASH = 2,
			eSC_SPEND_GOODIES = 2,
			eSC_SPEND_CHEFHATS = 2
		}

		/// <summary>
		/// Public, so it can show in the Inspector, but Awake overwrites it with the scene
		/// handler's instance. Every forwarding method below dereferences it directly, so it must
		/// be set before any of them runs.
		/// </summary>
		public UserInterfaceScene			mInterfaceScene;
			
		/// <summary>
		/// Looked up in Awake from the same GameObject. Its m_FinalScaleValue is what
		/// GetFinalScaleValue returns, and it is the parent of the cash icon that
		/// ShowCashCollectingAnimation(CRect) creates.
		/// </summary>
		internal CRenderElement				renderElement;
		/// <summary>
		/// The CRenderScene guaranteed by the class attribute. Awake stores this component's two
		/// forward transition handlers on it.
		/// </summary>
		internal CRenderScene				renderScene;

		/// <summary>
		/// Holds GameObjects keyed by int. HideAllUpgradeControls destroys each non-null value and
		/// then empties the map. It is created together with the component, so the map itself is
		/// never null.
		/// </summary>
		Dictionary<int,GameObject>			mUpgradeControls = new Dictionary<int,GameObject>();
			
		public  bool IsMenuBarAnimating()
		{
			// The bool queries in this class return the shared scene's answer unchanged and cache
			// nothing, so each call reflects that object's state at the time of the call.
			return mInterfaceScene.IsMenuBarAnimating();
		}

		public bool	IsMenuBarVisible()
		{
			// The answer comes straight from the shared scene; this component keeps no visibility
			// flag of its own that could fall out of step with it.
			return mInterfaceScene.IsMenuBarVisible();
		}	

		/// <summary>
		/// Reads the field directly from renderElement rather than from the shared scene, so a
		/// CRenderElement must be on this GameObject.
		/// </summary>
		public	CPoint GetFinalScaleValue()
		{
			return renderElement.m_FinalScaleValue;
		}

		/// <summary>
		/// The flag is forwarded without being stored here. CheckAndShowObjectPlacementDefect,
		/// further down, asks the shared scene and not this class.
		/// </summary>
		public void SetHasObjectPlacementDefect( bool inHasDefect )
		{
			mInterfaceScene.SetHasObjectPlacementDefect(inHasDefect);	
		}

		/// <summary>
		/// ShowCashCollectingAnimation(CRect) divides a distance by this value to get a travel
		/// time, so there it behaves as a rate rather than a duration. That method has a worked
		/// example.
		/// </summary>
		public float GetCollectAnimDuration()
		{
			return mInterfaceScene.GetCollectAnimDuration();
		}

		#region initialize

		/// <summary>
		/// Unity calls Awake once per instance, before Start. The order inside matters: the two
		/// components are fetched first because the delegate assignments dereference renderScene,
		/// and the shared scene is fetched last.
		/// </summary>
		private void Awake()
		{
			this.renderElement = (base.GetComponent(typeof(CRenderElement)) as CRenderElement);
			this.renderScene = (base.GetComponent(typeof(CRenderScene)) as CRenderScene);
			// Uses plain assignment, not +=, so this component's handler is stored in place of any
			// earlier one for both transition events.
			renderScene.m_ScreenForwardTransitionWillBegin = new ScreenForwardTransition(ScreenForwardTransitionWillBegin);
			renderScene.m_ScreenForwardTransitionDidEnd = new ScreenForwardTransition(ScreenForwardTransitionDidEnd);
			// Fetched once. This component never looks it up again, so every later call goes to
			// the object taken here.
			mInterfaceScene = SceneHandler.Instance().mUserInterfaceScene;
		}

		/// <summary>
		/// InitScene and the loading notifications below each forward one setup step. This class
		/// does not check the order in which they are called.
		/// </summary>
		public void InitScene()
		{
			mInterfaceScene.InitScene();
		}

		/// <summary>
		/// Starts the shared scene's GameLoadingCompleted_parallel coroutine on the object returned
		/// by CCoroutineCreator.Instance(), not on this component, so the coroutine's lifetime
		/// follows that object. This method can return before the coroutine's work is done.
		/// </summary>
		public void GameLoadingCompleted ()
		{
			CCoroutineCreator.Instance().StartCoroutine(mInterfaceScene.GameLoadingCompleted_parallel());
		}
		
		/// <summary>
		/// Has no access modifier, so it is private, like the other such methods in this class. It
		/// forwards in the same way as the public ones.
		/// </summary>
		void MakeCaterTruckBtnInvisible ()
		{
			mInterfaceScene.MakeCaterTruckBtnInvisible();
		}
	
		public void GameUserStateLoadingCompleted ()
		{
			mInterfaceScene.GameUserStateLoadingCompleted();
		}

		/// <summary>
		/// Takes no level number. Whatever the new level is must already be known to the shared
		/// scene when this is called.
		/// </summary>
		public void UpdateUserInterfaceSceneOnEnteringNewLevel ()
		{
			mInterfaceScene.UpdateUserInterfaceSceneOnEnteringNewLevel();
		}
		
		/// <summary>
		/// Fonts are refreshed by the shared scene. This component holds no text elements of its
		/// own for the top menu.
		/// </summary>
		public void UpdateTopMenuFonts()
		{
			mInterfaceScene.UpdateTopMenuFonts();
		}

		/// <summary>
		/// Forwards without arguments. The three button-group methods that follow take explicit
		/// visibility and animation flags instead.
		/// </summary>
		public void ShowBottomUIAnimation ()
		{
			mInterfaceScene.ShowBottomUIAnimation();
		}	

		/// <summary>
		/// inState and canAnimate pass through unchanged for each of the three button groups. The
		/// current visibility is not checked before forwarding, so repeated calls all reach the
		/// shared scene.
		/// </summary>
		public void ShowRightButtons ( bool inState, bool canAnimate)
		{
			mInterfaceScene.ShowRightButtons( inState, canAnimate);
		}
			
		public void ShowBottomLeftButtons ( bool inState, bool canAnimate)
		{
			mInterfaceScene.ShowBottomLeftButtons(inState, canAnimate);
		}

		public void ShowBottomRightButtons( bool inState, bool canAnimate)
		{
			mInterfaceScene.ShowBottomRightButtons(inState,canAnimate);
		}

		/// <summary>
		/// Each CheckAndShow and CheckAnd method forwards the check and the showing as one call.
		/// Whether anything appears depends only on the shared scene, and nothing is returned to
		/// the caller.
		/// </summary>
		public void CheckAndUpdateGiftFromFriends()
		{
			mInterfaceScene.CheckAndUpdateGiftFromFriends();
		}

		public void CheckAndShowOfferPack()
		{
			mInterfaceScene.CheckAndShowOfferPack();
		}

		public void CheckAndShowBoosterPack()
		{
			mInterfaceScene.CheckAndShowBoosterPack();
		}

		public void CheckCanRateApp ()
		{
			mInterfaceScene.CheckCanRateApp();
		}

		public void CheckAndShowPlayWithFriendDialog()
		{
			mInterfaceScene.CheckAndShowPlayWithFriendDialog();	
		}

		public void CheckAndShowCollectGiftDialog ()
		{
			mInterfaceScene.CheckAndShowCollectGiftDialog();
		}

		/// <summary>
		/// Returns System.Boolean, which is the same type as bool, passed on from the shared scene
		/// unchanged.
		/// </summary>
		public Boolean CanShowCollectGiftDialog()
		{
			return mInterfaceScene.CanShowCollectGiftDialog();
		}

		public void CheckAndShowRegisterPushNotification ()
		{
			mInterfaceScene.CheckAndShowRegisterPushNotification();
		}
		
		public void CheckAndFetchAllInappProducts()
		{
			mInterfaceScene.CheckAndFetchAllInappProducts();	
		}

        public void CheckAndShowFriendVisitSource()
        {
            mInterfaceScene.CheckAndShowFriendVisitSource();
        }
		void ShowChefCircleOnReturning ()
		{
			mInterfaceScene.ShowChefCircleOnReturning();
		}

		/// <summary>
		/// The tutorial triggers from here down to CheckAndShowFoodTutorial take no arguments. The
		/// conditions for showing each tutorial are evaluated by the shared scene, not by this
		/// component.
		/// </summary>
		public void CheckAndUpdateStarUpGoals()
		{
			mInterfaceScene.CheckAndUpdateStarUpGoals();
		}

		public void CheckAndShowChefStoreTutorial()
		{
			mInterfaceScene.CheckAndShowChefStoreTutorial();
		}

		public void ShowChefStoreTutorial()
		{
			mInterfaceScene.ShowChefStoreTutorial();	
		}

		public void CheckAndShowChefHatTutorial()
		{
			mInterfaceScene.CheckAndShowChefHatTutorial();	
		}

		public void CheckAndShowFortuneHutTutorial()
		{
			mInterfaceScene.CheckAndShowFortuneHutTutorial();
		}

		public void CheckAndShowHelpRequestTutorial()
		{
			mInterfaceScene.CheckAndShowHelpRequestTutorial();
		}

		public void CheckAndShowBotHelpRequestTutorial()
		{
			mInterfaceScene.CheckAndShowBotHelpRequestTutorial();
		}

		public void CheckAndShowAskHelpTutorial()
		{
			mInterfaceScene.CheckAndShowAskHelpTutorial();
		}

		public void CheckAndShowAskHelpTutorialPart2()
		{
			mInterfaceScene.CheckAndShowAskHelpTutorialPart2();
		}
		
		public void CheckAndShowFoodTutorial()
		{
			mInterfaceScene.CheckAndShowFoodTutorial();	
		}

		public void CheckAndShowObjectPlacementDefect()
		{	
			mInterfaceScene.CheckAndShowObjectPlacementDefect();
		}	

		/// <summary>
		/// withAnim has no default value here, so every caller has to choose whether the help
		/// control animates in.
		/// </summary>
		public void CheckAndShowHelpControl(bool withAnim)
		{
			mInterfaceScene.CheckAndShowHelpControl(withAnim);
		}

		public void CheckAndShowGoodyLimitIncreaseForCaterUnlock()
		{
			mInterfaceScene.CheckAndShowGoodyLimitIncreaseForCaterUnlock();
		}
		
		public void CheckAndShowGoodyLimitIncreaseForFBFriendAdd()
		{
			mInterfaceScene.CheckAndShowGoodyLimitIncreaseForFBFriendAdd();
		}

		public void CheckForNewItemOnVersionUpgrade()
		{
			mInterfaceScene.CheckForNewItemOnVersionUpgrade();
		} 

		public void CheckForDailyCalendarEvent ()
		{
			mInterfaceScene.CheckForDailyCalendarEvent();
		}
		
		public void CheckAndShowDailyChallengeEventGoal()
		{
			mInterfaceScene.CheckAndShowDailyChallengeEventGoal();
		}
		
		/// <summary>
		/// Shows the tutorial without a CheckAnd step, unlike the tutorial triggers above.
		/// </summary>
		public void ShowVideoAdTutorial()
		{
			mInterfaceScene.ShowVideoAdTutorial();
		}

		/// <summary>
		/// The offer wall callbacks take an untyped object and hand it on untouched. This component
		/// never inspects it.
		/// </summary>
		public void CheckAndShowOfferWall (object inObject)
		{
			mInterfaceScene.CheckAndShowOfferWall(inObject);
		}

		/// <summary>
		/// Hiding is forwarded separately from CheckAndShowOfferWall. This class keeps no record of
		/// whether the wall is open.
		/// </summary>
		public void HideOfferWall ()
		{
			mInterfaceScene.HideOfferWall();
		}	
		
		public void ShowOfferWallTutorial ()
		{
			mInterfaceScene.ShowOfferWallTutorial();
		}

		public void ShowVideoAdUnAvailableAlert ()
		{
			mInterfaceScene.ShowVideoAdUnAvailableAlert();
		}	
		
		/// <summary>
		/// A disappearance notification that forwards without arguments.
		/// </summary>
		public void OfferWallViewDidDisappear ()
		{
			mInterfaceScene.OfferWallViewDidDisappear();
		}
		
		public void ShowOfferWallRewardDialog ()
		{
			mInterfaceScene.ShowOfferWallRewardDialog();
		}

		/// <summary>
		/// Crediting is a separate call from ShowOfferWallRewardDialog just above. Calling one does
		/// not trigger the other from this class.
		/// </summary>
		public void CreditOfferWallReward ()
		{
			mInterfaceScene.CreditOfferWallReward();
		}

		/// <summary>
		/// The schema name is passed through as given, with no lookup or validation here.
		/// </summary>
		public void BuildUIFromSchema(string inSchemaName)
		{
			this.mInterfaceScene.BuildUIFromSchema (inSchemaName);
		}

		/// <summary>
		/// The neighbour HUD setup pairs with UpdateNeighbourTopMenu further down. Both forward
		/// without arguments.
		/// </summary>
		public void SetupNeighbourHud()
		{
			mInterfaceScene.SetupNeighbourHud();
		}
		/// <summary>
		/// The body is empty, so calling this has no effect.
		/// </summary>
		public void MoveAnimationEnded()
		{
		}

		/// <summary>
		/// Stored on renderScene in Awake as the will-begin transition handler. It is also public,
		/// so calling it directly has the same effect.
		/// </summary>
		public void ScreenForwardTransitionWillBegin()
		{
			mInterfaceScene.ScreenForwardTransitionWillBegin();
		}

		/// <summary>
		/// Stored on renderScene in Awake as the did-end transition handler. It forwards in the
		/// same way as the will-begin handler above.
		/// </summary>
		public void ScreenForwardTransitionDidEnd() 
		{
			mInterfaceScene.ScreenForwardTransitionDidEnd();
		}

	#region A/B testing
		/// <summary>
		/// Forwards the offer existence check and returns nothing, so callers cannot read the
		/// outcome through this class.
		/// </summary>
		public void CheckAnyOfferExist(){
			mInterfaceScene.CheckAnyOfferExist();
		}

		#endregion

		/// <summary>
		/// LanguageChanged and UpdateLanguageString reach two separate shared-scene methods. Each
		/// wrapper calls exactly one of them.
		/// </summary>
		public void LanguageChanged()
		{
			mInterfaceScene.LanguageChanged();
		}
		
		public void UpdateLanguageString ()
		{
			mInterfaceScene.UpdateLanguageString();
		}

		/// <summary>
		/// SetUpUserInterfaceScene and SetupUIControls are separate steps. This class runs neither
		/// from Awake, so their callers decide when each happens.
		/// </summary>
		public void SetUpUserInterfaceScene()
		{
			mInterfaceScene.SetUpUserInterfaceScene();
		}
		
		public void SetupUIControls()
		{
			mInterfaceScene.SetupUIControls();
		}

		/// <summary>
		/// Forwards the bottom menu refresh. UpdateBottomBarControl, further down, is a distinct
		/// shared-scene method.
		/// </summary>
		public void UpdateBottomMenuButton()
		{
			mInterfaceScene.UpdateBottomMenuButton();
		}

		/// <summary>
		/// The sparkle animation updaters take an object and pass it through unchanged, like the
		/// other untyped animation callbacks in this class.
		/// </summary>
		public void UpdateCloseSalesTagSparkleAnimation(object inObj)
		{
			mInterfaceScene.UpdateCloseSalesTagSparkleAnimation(inObj);
		}

		public void UpdateOpenSalesTagSparkleAnimation(object inObj)
		{
			mInterfaceScene.UpdateOpenSalesTagSparkleAnimation(inObj);
		}

		#endregion

		#region UI Visibility

		/// <summary>
		/// inVal is the target visibility and canAnimate says whether the change may animate. Both
		/// pass straight through.
		/// </summary>
		public  void SetUITopMenuVisibility(bool inVal, bool canAnimate)
		{
			mInterfaceScene.SetUITopMenuVisibility(inVal,canAnimate);
		}

		/// <summary>
		/// Sets active state with a single flag and no animation option, unlike
		/// SetUITopMenuVisibility above.
		/// </summary>
		public void SetUITopMenuActive(bool inVal)
		{
			mInterfaceScene.SetUITopMenuActive(inVal);	
		}

		/// <summary>
		/// Only the chef hats button's active state is forwarded. The rest of the top menu is
		/// unaffected from this class's side.
		/// </summary>
		public void SetUIChefHatsButtonActive(bool inVal)
		{
			mInterfaceScene.SetUIChefHatsButtonActive(inVal);		
		}
		
		/// <summary>
		/// ignoreForTutorial defaults to false, so the shared scene always receives all three
		/// values, even when the caller omits the last one.
		/// </summary>
		public void SetUIButtonsVisibility(bool inVal, bool canAnimate,bool ignoreForTutorial = false)
		{
			mInterfaceScene.SetUIButtonsVisibility( inVal, canAnimate,ignoreForTutorial);
		}

		/// <summary>
		/// Forwards without arguments; the star value comes from the shared scene's own state.
		/// </summary>
		public void ShowChefDesigIconForStar()
		{
			mInterfaceScene.ShowChefDesigIconForStar();
		}
		
		/// <summary>
		/// The currency type picks the in-app scene; it is forwarded unchanged.
		/// </summary>
		public void ShowInAppScene( SCCurrencyType inCurrency )
		{
			mInterfaceScene.ShowInAppScene(inCurrency);
		}

		/// <summary>
		/// Both selectors are handed on for the shared scene to use; this method neither invokes
		/// nor checks them. inRequiredCount is unsigned, so a negative amount cannot be passed in.
		/// </summary>
		public void ShowOutOfCurrencyDialog( SCCurrencyType inCurrencyType, uint inRequiredCount, CSelectorWithParam inSelector,  CSelector inCloseSelector)
		{
			mInterfaceScene.ShowOutOfCurrencyDialog(inCurrencyType, inRequiredCount, inSelector, inCloseSelector );
		}
			
		/// <summary>
		/// All six arguments pass through in order. inCashRequired is unsigned, the success and
		/// failure selectors take a parameter, and the close selector does not.
		/// </summary>
		public void ShowInstantDialog(SCInstantType inInstantType, uint inCashRequired, List<InstantPurchaseInfo> inItems, CSelectorWithParam inSuccesSelector, CSelectorWithParam inFailSelector, CSelector inOnCloseButtonTapped)
		{
			mInterfaceScene.ShowInstantDialog(inInstantType, inCashRequired, inItems, inSuccesSelector, inFailSelector, inOnCloseButtonTapped);
        }

		/// <summary>
		/// The neighbour variant of the top menu refresh, separate from UpdateTopMenu below.
		/// </summary>
		public void UpdateNeighbourTopMenu()
		{
			mInterfaceScene.UpdateNeighbourTopMenu();
		}
		
		public void UpdateTopMenu()
		{
			this.mInterfaceScene.UpdateTopMenu(); 	
		}
		
		/// <summary>
		/// Refreshes only the XP value, unlike the full UpdateTopMenu just above.
		/// </summary>
		public void UpdateTopMenuXPValue()
		{
			mInterfaceScene.UpdateTopMenuXPValue();
		}
		
		/// <summary>
		/// Refreshes only the level number shown in the top menu.
		/// </summary>
		public void UpdateTopMenuLevelNumber()
		{
			mInterfaceScene.UpdateTopMenuLevelNumber();
		}
		
		/// <summary>
		/// inShouldAnimate defaults to true, so a caller must pass false to change the cash figure
		/// without animation. UpdateTopMenuCoin and UpdateTopMenuGoodiesUI have the same default.
		/// </summary>
		public void UpdateTopMenuCash(int inState, int inVal, bool inShouldAnimate = true)
		{
			mInterfaceScene.UpdateTopMenuCash(inState,inVal, inShouldAnimate);
		}
		/// <summary>
		/// Takes the same (state, value, animate) arguments as the cash variant, forwarded in the
		/// same order.
		/// </summary>
		public void UpdateTopMenuCoin(int inState, int inVal, bool inShouldAnimate = true)
		{
			mInterfaceScene.UpdateTopMenuCoin(inState,inVal, inShouldAnimate);
		}

		/// <summary>
		/// Each single-field top menu refresh from here to UpdateTopMenuGoodiesTime forwards
		/// without arguments.
		/// </summary>
		public void UpdateTopMenuStarRating()
		{
			mInterfaceScene.UpdateTopMenuStarRating();
		}
		
		public void UpdateTopMenuDecorValues()
		{
			mInterfaceScene.UpdateTopMenuDecorValues();
		}

		public void UpdateTopMenuGoodiesTime()
		{
			mInterfaceScene.UpdateTopMenuGoodiesTime();
		}
		
		public void ShowTopMenuStarAnimation()
		{
				mInterfaceScene.ShowTopMenuStarAnimation();
		}
		
		/// <summary>
		/// The initial star animation is a separate shared-scene method from
		/// ShowTopMenuStarAnimation above.
		/// </summary>
		public void ShowTopMenuInitialStarAnimation()
		{
			mInterfaceScene.ShowTopMenuInitialStarAnimation();
		}

		/// <summary>
		/// The top menu goodies animation takes no count, unlike ShowGoodiesCollectionAnimation
		/// further down.
		/// </summary>
		public void ShowTopMenuGoodiesCollectionAnimation()
		{
			mInterfaceScene.ShowTopMenuGoodiesCollectionAnimation();	
		}

		/// <summary>
		/// Goodies use the same state, value and animate triple as the cash and coin updates.
		/// </summary>
		public void UpdateTopMenuGoodiesUI(int inState, int inVal, bool inShouldAnimate = true)
		{
			mInterfaceScene.UpdateTopMenuGoodiesUI(inState,inVal, inShouldAnimate);
		}

		/// <summary>
		/// The body is empty, so inState is ignored and nothing changes.
		/// </summary>
		public void BringTopMenuToFront(bool inState)
		{
		}

		/// <summary>
		/// PlaceObject, BuyButtonTappedForConfirmingPlacement, CancelObjectPlacement,
		/// StoreSelectedObject and FlipSelectedObject each forward one placement step. This
		/// component keeps no placement state of its own.
		/// </summary>
		public void PlaceObject()
		{
			this.mInterfaceScene.PlaceObject();
		}

		public void BuyButtonTappedForConfirmingPlacement(object inObject )
		{
			mInterfaceScene.BuyButtonTappedForConfirmingPlacement(inObject);
		}
		
		/// <summary>
		/// Cancelling is forwarded on its own. ObjectPlacementCancel, in the UI Modes region, is a
		/// separate shared-scene method.
		/// </summary>
		public void CancelObjectPlacement()
		{
			mInterfaceScene.CancelObjectPlacement();
		}

		/// <summary>
		/// The selected object is handed on untyped. Flipping below acts on whatever the shared
		/// scene stored, not on anything kept here.
		/// </summary>
		public void StoreSelectedObject(object inObject)
		{
			mInterfaceScene.StoreSelectedObject(inObject);
		}

		public void FlipSelectedObject()
		{
			mInterfaceScene.FlipSelectedObject();
		}

		#endregion
		
		#region UI Modes
		/// <summary>
		/// The Show and Hide methods in this region forward independently. This class adds no
		/// pairing check, so repeated or unmatched calls all reach the shared scene.
		/// </summary>
		public void ShowGameScene()
		{
			mInterfaceScene.ShowGameScene();
		}
		
		public void HideGameScene()
		{
			mInterfaceScene.HideGameScene();
		}
	
		/// <summary>
		/// Redesign mode is entered here. EndRedesignMode, further down, is a different
		/// shared-scene method from HideRedesignScene.
		/// </summary>
		public void ShowRedesignScene()
		{
			mInterfaceScene.ShowRedesignScene();
		}

		public void HideRedesignScene()
		{
			mInterfaceScene.HideRedesignScene();
		}

		/// <summary>
		/// The object placement scene has a show, a hide and a separate RemoveObjectPlacementScene
		/// below, each forwarded as its own call.
		/// </summary>
		public void ShowObjectPlacementScene()
		{
			mInterfaceScene.ShowObjectPlacementScene();
		}
	
		public void HideObjectPlacementScene()
		{
			mInterfaceScene.HideObjectPlacementScene();
		}

		/// <summary>
		/// Friend restaurant UI visibility, separate from ShowFriendRestaurant and
		/// RemoveFriendRestaurant just below.
		/// </summary>
		public void ShowFriendRestaurantUI()
		{
			mInterfaceScene.ShowFriendRestaurantUI();
		}

		public void HideFriendRestaurantUI()
		{
			mInterfaceScene.HideFriendRestaurantUI();
		}

		/// <summary>
		/// Refreshes the gift icon only and takes no friend id.
		/// </summary>
		public void UpdateNeighbourRestaurantGiftIcon()
		{
			mInterfaceScene.UpdateNeighbourRestaurantGiftIcon();
		}

		/// <summary>
		/// The argument-free form of showing a friend restaurant. The three methods below each take
		/// a player id string.
		/// </summary>
		public void ShowFriendRestaurant()
		{
			mInterfaceScene.ShowFriendRestaurant();
		}

		/// <summary>
		/// The three WithID methods differ only in which shared-scene method receives the player
		/// id. The id is not validated here.
		/// </summary>
		public void ShowFriendRestaurantWithID(string inPlayerID)
		{
			mInterfaceScene.ShowFriendRestaurantWithID(inPlayerID);
		}

		public void ShowRamdomChefRestaurantWithID(string inPlayerID)
		{
			mInterfaceScene.ShowRamdomChefRestaurantWithID(inPlayerID);
		}

		public void ShowGameCenterRestaurantWithID(string inPlayerID)
		{
			mInterfaceScene.ShowGameCenterRestaurantWithID(inPlayerID);
		}


		/// <summary>
		/// Removes the friend restaurant without an id, so it acts on whichever one the shared
		/// scene currently shows.
		/// </summary>
		public void RemoveFriendRestaurant()
		{
			mInterfaceScene.RemoveFriendRestaurant();	
		}

		/// <summary>
		/// A toggle with no argument, so each call flips the night mode state held by the shared
		/// scene.
		/// </summary>
		public void ToggleNightMode()
		{
			mInterfaceScene.ToggleNightMode();
		}

		/// <summary>
		/// The rectangle is passed through unchanged.
		/// </summary>
		public void ShowRectElement(CRect inRect)
		{
			mInterfaceScene.ShowRectElement(inRect);
		}

		public void ShowBasicDecorativePlacementScene()
		{
			mInterfaceScene.ShowBasicDecorativePlacementScene();
		}
		
		/// <summary>
		/// A single flag drives visibility for both the social request icon and, below, the
		/// settings control.
		/// </summary>
		public void ShowSocialRequestIcon(bool inState)
		{
			mInterfaceScene.ShowSocialRequestIcon(inState);
		}
		
		public void ShowSettingsSceneControl(bool inState)
		{
			mInterfaceScene.ShowSettingsSceneControl(inState);
		}
		
		/// <summary>
		/// inState defaults to true, so a bare call forwards true.
		/// </summary>
		public void UpdateSocialNotifIcon(bool inState = true)
		{
			mInterfaceScene.UpdateSocialNotifIcon(inState);
		}
		
		/// <summary>
		/// The public name differs from the target: it forwards to UpdateNewsLetterNotification on
		/// the shared scene.
		/// </summary>
		public void UpdateNewsLetterNotifIcon()
		{
			mInterfaceScene.UpdateNewsLetterNotification();
		}
		
		/// <summary>
		/// Forwards without arguments. Which icon animates is decided by the shared scene.
		/// </summary>
		public void ShowNotifIconAnimation()
		{
			mInterfaceScene.ShowNotifIconAnimation();
		}

		/// <summary>
		/// The per-area show methods from here to ShowBasicDecorativeDone each take one visibility
		/// flag and forward it unchanged.
		/// </summary>
		public void ShowGameSceneUI(bool inState)
		{
			mInterfaceScene.ShowGameSceneUI(inState);
		}

		public void ShowTopMenu(bool inState)
		{
			mInterfaceScene.ShowTopMenu(inState);
		}

		public void ShowRedesignSceneUI(bool inState)
		{
			mInterfaceScene.ShowRedesignSceneUI(inState);
		}

		public void ShowBasicDecorativeDone(bool inState)
		{
			mInterfaceScene.ShowBasicDecorativeDone(inState);
		}

		/// <summary>
		/// The show and hide for the placement button are separate argument-free calls rather than
		/// one method with a flag.
		/// </summary>
		public void ShowGameObjectPlacementButton()
		{
			mInterfaceScene.ShowGameObjectPlacementButton();
		}

		public void HideGameObjectPlacementButton()
		{
			mInterfaceScene.HideGameObjectPlacementButton();
		}

		/// <summary>
		/// The name is spelled as declared on both sides. The flag passes through.
		/// </summary>
		public void ShowUpgradeSelectioneUI(bool inState)
		{
			mInterfaceScene.ShowUpgradeSelectioneUI(inState);
		}
		
		/// <summary>
		/// ObjectPlacementDone and ObjectPlacementCancel finish placement in the two directions.
		/// Neither takes the object, which the shared scene already holds.
		/// </summary>
		public void ObjectPlacementDone()
		{
			mInterfaceScene.ObjectPlacementDone();
		}

		public void ObjectPlacementCancel()
		{
			mInterfaceScene.ObjectPlacementCancel();
		}

		/// <summary>
		/// Removal is separate from HideObjectPlacementScene above, and both are forwarded as
		/// distinct calls.
		/// </summary>
		public void RemoveObjectPlacementScene()
		{
			mInterfaceScene.RemoveObjectPlacementScene();
		}
		
		/// <summary>
		/// Confirms all replaced objects at once; no list is passed from this class.
		/// </summary>
		public void ConfirmAllReplacedObjects()
		{
			mInterfaceScene.ConfirmAllReplacedObjects();
		}

		/// <summary>
		/// Forwards the end of seed placement.
		/// </summary>
		public void SeedPlacementDone()
		{
			mInterfaceScene.SeedPlacementDone();
		}

		/// <summary>
		/// Hides the current UI state without naming it; the state to hide is whatever the shared
		/// scene holds.
		/// </summary>
		public void HideUIState()
		{
			mInterfaceScene.HideUIState();
		}

		/// <summary>
		/// Ends redesign mode; this is a different call from HideRedesignScene.
		/// </summary>
		public void EndRedesignMode()
		{
			mInterfaceScene.EndRedesignMode();
		}

		/// <summary>
		/// Closes whichever UI the shared scene treats as required; this method takes no argument
		/// to choose it.
		/// </summary>
		public void CloseRequiredUI()
		{
			mInterfaceScene.CloseRequiredUI();
		}

		/// <summary>
		/// UI state and UI mode are separate. ShowUIState, HideUIState and UpdateUIState forward to
		/// a different set of methods than the UIMode trio, and only the Show methods take a typed
		/// argument.
		/// </summary>
		public void ShowUIState(SCUserInterfaceState inState)
		{
			mInterfaceScene.ShowUIState(inState);
		}

		public void UpdateUIState()
		{
			mInterfaceScene.UpdateUIState();
		}

		/// <summary>
		/// Hides the current mode without naming it.
		/// </summary>
		public void HideUIMode()
		{
			mInterfaceScene.HideUIMode();
		}

		public void ShowUIMode(SCUserInterfaceMode inMode)
		{
			mInterfaceScene.ShowUIMode(inMode);
		}
		
		/// <summary>
		/// Refreshes the current mode in place.
		/// </summary>
		public void UpdateUIMode()
		{
			mInterfaceScene.UpdateUIMode();
		}
		
		/// <summary>
		/// Returns the shared scene's bool unchanged.
		/// </summary>
		public bool IsUIModeUpgradeStart()
		{
			 return mInterfaceScene.IsUIModeUpgradeStart();
		}
		#endregion

		#region UI Visibility Selector
		/// <summary>
		/// Hides the store menu bar only when it is visible. The check happens in the shared scene,
		/// not here.
		/// </summary>
		public void HideStoreMenuBarIfVisible()
		{
			mInterfaceScene.HideStoreMenuBarIfVisible();
		}
		
		/// <summary>
		/// Show and hide in one call, so the result depends on the bar's current state in the
		/// shared scene.
		/// </summary>
		public void ShowHideStoreMenuBar()
		{
			mInterfaceScene.ShowHideStoreMenuBar();
		}
		
		/// <summary>
		/// Moves the store menu bar without taking a target position.
		/// </summary>
		public void MoveStoreMenuBar()
		{
			mInterfaceScene.MoveStoreMenuBar();
		}
		
		/// <summary>
		/// The animation's end callback takes an untyped object and hands it on unchanged.
		/// </summary>
		public void StoreMenuAnimationEnded(object inObj)
		{
			mInterfaceScene.StoreMenuAnimationEnded(inObj);
		}
		
		/// <summary>
		/// UpdateBottomBarControl, EnableBottomBarControl and ShowAndAnimateBottomBarControl form
		/// three separate entry points for the same control.
		/// </summary>
		public void UpdateBottomBarControl()
		{
			mInterfaceScene.UpdateBottomBarControl();
		}
		
		/// <summary>
		/// Enables or disables the bottom bar with one flag.
		/// </summary>
		public void EnableBottomBarControl(bool inState)
		{
			mInterfaceScene.EnableBottomBarControl(inState);
		}
		
		/// <summary>
		/// The object argument is handed on unchanged.
		/// </summary>
		public void ShowAndAnimateBottomBarControl(object inObject)
		{
			mInterfaceScene.ShowAndAnimateBottomBarControl(inObject);
		}
		
		/// <summary>
		/// The body is empty, so the element argument is ignored.
		/// </summary>
		public void RemoveBottomBarAnimation(CRenderElement inElement)
		{
		}

		/// <summary>
		/// Forwards the popup start notification. ButtonPopupDidEnd, just below, forwards the
		/// matching end.
		/// </summary>
		public void ButtonPopupWillStart(object inObject )
		{
			mInterfaceScene.ButtonPopupWillStart(inObject);
		}

		public void ButtonPopupDidEnd(object inObject )
		{
			mInterfaceScene.ButtonPopupDidEnd(inObject);
		}
		#endregion

		#region Store Scene

		/// <summary>
		/// inApplianceEntityId defaults to 0, which is forwarded as is. The method keeps its
		/// declared spelling on both sides.
		/// </summary>
		public void ShowApplicancesScene( int inApplianceEntityId = 0)
		{
			mInterfaceScene.ShowApplicancesScene(inApplianceEntityId);
		}
		
		/// <summary>
		/// The table set and decoratives scenes take no arguments, unlike the appliance scene
		/// above.
		/// </summary>
		public void ShowTableSetScene()
		{
			mInterfaceScene.ShowTableSetScene();
		}
		
		public void ShowDecorativesScene()
		{
			mInterfaceScene.ShowDecorativesScene();
		}
		
		/// <summary>
		/// The subtype is unsigned and the screen point is passed through with it.
		/// </summary>
		public void ShowIngredientsScene( uint inSubType, CPoint inScreenPoint )
		{
			mInterfaceScene.ShowIngredientsScene(inSubType, inScreenPoint);
		}
		
		/// <summary>
		/// inTab is a signed int and inSelectedEntityID is unsigned; both default to 0, so a bare
		/// call forwards (0, 0).
		/// </summary>
		public void ShowStaffsScene( int inTab = 0, uint inSelectedEntityID = 0)
		{
			mInterfaceScene.ShowStaffsScene( inTab, inSelectedEntityID);
		}

		/// <summary>
		/// Overloaded: the argument-free form and the CPoint form each call the matching overload
		/// on the shared scene, so the screen position is optional.
		/// </summary>
		public void ShowBackyardItemsScene()
		{
			mInterfaceScene.ShowBackyardItemsScene();
		}

		/// <summary>
		/// Takes a screen position and hands it to the shared scene's CPoint overload.
		/// </summary>
		public void ShowBackyardItemsScene(CPoint inScreenPos)
		{
			mInterfaceScene.ShowBackyardItemsScene(inScreenPos);
		}

		/// <summary>
		/// A single uint argument binds to this overload. A call with no arguments, or with an
		/// SCRecipeSubTypes value, binds to the next one, whose defaults are eSCRecipeTypeAppetizer
		/// and 0.
		/// </summary>
		public void ShowRecipeMenu(uint inNewRecipeId)
		{
			mInterfaceScene.ShowRecipeMenu(inNewRecipeId);
		}

		public void ShowRecipeMenu(SCRecipeSubTypes inRecipeType = SCRecipeSubTypes.eSCRecipeTypeAppetizer, uint inNewRecipeId = 0)
		{
			mInterfaceScene.ShowRecipeMenu(inRecipeType,inNewRecipeId);
		}

		/// <summary>
		/// The show-all-views flag has no default here and must always be supplied.
		/// </summary>
		public void ShowRecipeStoreScene(uint inGameObjectID, CPoint inScreenPoint, bool inShouldAutomaticallyShowAllViews)
		{
			mInterfaceScene.ShowRecipeStoreScene(inGameObjectID, inScreenPoint, inShouldAutomaticallyShowAllViews);
		}

		/// <summary>
		/// Unlike the recipe and cabinet variants next to it, this one defaults
		/// inShouldAutomaticallyShowAllViews to false.
		/// </summary>
		public void ShowStoreRefrigeratorScene(uint inGameObjectID, CPoint inScreenPoint, bool inShouldAutomaticallyShowAllViews = false)
		{
			mInterfaceScene.ShowStoreRefrigeratorScene(inGameObjectID, inScreenPoint, inShouldAutomaticallyShowAllViews );
		}

		public void ShowStoreWoodenCabinetScene(uint inGameObjectID, CPoint inScreenPoint, bool inShouldAutomaticallyShowAllViews)
		{
			mInterfaceScene.ShowStoreWoodenCabinetScene(inGameObjectID, inScreenPoint, inShouldAutomaticallyShowAllViews);
		}

		/// <summary>
		/// The slot id is unsigned.
		/// </summary>
		public void ShowStoreItemPickScene(uint inSlotId)
		{
			mInterfaceScene.ShowStoreItemPickScene(inSlotId);
		}
		
		/// <summary>
		/// Defaults are inTab 1 and inPriority 0, so a bare call forwards (1, 0).
		/// </summary>
		public void ShowChefCircleScene( int inTab = 1, int inPriority = 0)
		{
			mInterfaceScene.ShowChefCircleScene(inTab, inPriority);
		}
		
		/// <summary>
		/// The chef store and food truck scenes each take only a screen point.
		/// </summary>
		public void ShowChefStoreScene( CPoint inScreenPoint )
		{
			mInterfaceScene.ShowChefStoreScene( inScreenPoint );
		}

		public void ShowFoodTruckScene( CPoint inScreenPoint)
		{
			mInterfaceScene.ShowFoodTruckScene(inScreenPoint);
		}
		
		/// <summary>
		/// The invite and ask-friend scenes forward without arguments.
		/// </summary>
		public void ShowInviteFriendsScene()
		{
			mInterfaceScene.ShowInviteFriendsScene();
		}
		
		public void ShowAskFriendScene()
		{
			mInterfaceScene.ShowAskFriendScene();
		}
		
		/// <summary>
		/// The object id is unsigned and passed through.
		/// </summary>
		public void ShowWateringAddingScene( uint inObjectId )
		{
			mInterfaceScene.ShowWateringAddingScene( inObjectId );
		}

		#endregion

		#region Popup UI
		/// <summary>
		/// The sync type is an int; the user name and level number both arrive as strings and are
		/// forwarded without parsing.
		/// </summary>
		public void ShowGameSyncAlertDialog ( int inGameSyncType, string inUserName, string inUserLevelNumber)
		{
			mInterfaceScene.ShowGameSyncAlertDialog(inGameSyncType, inUserName, inUserLevelNumber);
		}

		/// <summary>
		/// Closes the login alert without arguments.
		/// </summary>
		public void CloseGameCenterLoginAlert ()
		{
			mInterfaceScene.CloseGameCenterLoginAlert();
		}

		/// <summary>
		/// Here the level number is an int, unlike the string form in ShowGameSyncAlertDialog
		/// above.
		/// </summary>
		public void ShowGameSyncConfirmDialog ( int inGameSyncType, int inLevelNumber)
		{
			mInterfaceScene.ShowGameSyncConfirmDialog(inGameSyncType, inLevelNumber);
		}

		/// <summary>
		/// Only the level number is forwarded.
		/// </summary>
		public void ShowGameCenterPlayCurrentAlert (int inGCLevelNumber)
		{
			mInterfaceScene.ShowGameCenterPlayCurrentAlert(inGCLevelNumber);
		}

		/// <summary>
		/// Area and storage ids are signed ints, while object ids in nearby methods are uint. Each
		/// is passed through without conversion.
		/// </summary>
		public void ShowIncreasedMaxGoodiesDialog( int inAreaId )
		{
			mInterfaceScene.ShowIncreasedMaxGoodiesDialog(inAreaId);
		}
		
		public void ShowStorageFullDialog( int inStorageSubType )
		{
			mInterfaceScene.ShowStorageFullDialog(inStorageSubType);
		}
		
		/// <summary>
		/// The special object and wine counter ids are unsigned.
		/// </summary>
		public void ShowSpecialObjectUI(uint inSpecialObjectID)
		{
			mInterfaceScene.ShowSpecialObjectUI(inSpecialObjectID);
		}
		
		public void ShowWineCounterUI(uint inObjectId)
		{
			mInterfaceScene.ShowWineCounterUI(inObjectId);
		}
		
		/// <summary>
		/// The Remove methods forward removal of the store scenes opened above. This class does not
		/// track which scenes are open.
		/// </summary>
		public void RemoveApplicancesScene()
		{
			mInterfaceScene.RemoveApplicancesScene();
		}
		
		public void RemoveDecorativesScene()
		{
			mInterfaceScene.RemoveDecorativesScene();
		}
		
		public void RemoveIngredientsScene()
		{
			mInterfaceScene.RemoveIngredientsScene();
		}
		
		public void RemoveStaffsScene()
		{
			mInterfaceScene.RemoveStaffsScene();
		}
		
		/// <summary>
		/// The settings, server selection and about scenes each forward without arguments.
		/// </summary>
		public void	ShowAdvancedSettingScene()
		{
			mInterfaceScene.ShowAdvancedSettingScene();
		}
		
		public void ShowServerSelectionDialog()
		{
			mInterfaceScene.ShowServerSelectionDialog();
		}
		
		public void ShowAboutScene()
		{
			mInterfaceScene.ShowAboutScene();
		}

		/// <summary>
		/// offerSource defaults to 0 and offerSourceId to -1 when omitted; both reach the shared
		/// scene unchanged.
		/// </summary>
		public void ShowOfferPackScene(string inOfferPackId, int offerSource=0, int offerSourceId=-1)
		{
			mInterfaceScene.ShowOfferPackScene(inOfferPackId, offerSource, offerSourceId);
		}

		/// <summary>
		/// Same defaults as ShowOfferPackScene, but a fixed false is added as the fourth argument,
		/// so callers of this class cannot set that flag.
		/// </summary>
		public void ShowGeneralOfferPackScene(string inOfferPackId, int offerSource=0, int offerSourceId=-1)
		{
			mInterfaceScene.ShowGeneralOfferPackScene(inOfferPackId, offerSource, offerSourceId, false);
		}

		/// <summary>
		/// The special event and daily challenge goal controls are handled in parallel pairs from
		/// here on: one method for each, forwarded separately.
		/// </summary>
		public void ShowSpecialEventGoalControlIfHiddenForEvent( int inEventId)
		{
			mInterfaceScene.ShowSpecialEventGoalControlIfHiddenForEvent(inEventId);
		}

		/// <summary>
		/// The animation form takes no event id, unlike the IfHiddenForEvent form above.
		/// </summary>
		public void ShowSpecialEventGoalControlAnimation()
		{
			mInterfaceScene.ShowSpecialEventGoalControlAnimation();
		}

		public void ShowDailyChallengeGoalControlIfHiddenForEvent( int inEventId)
		{
			mInterfaceScene.ShowDailyChallengeGoalControlIfHiddenForEvent(inEventId);
		}
		
		public void ShowDailyChallengeGoalControlAnimation()
		{
			mInterfaceScene.ShowDailyChallengeGoalControlAnimation();
		}
		
		public void ShowSpecialEventGoalControlForEvent( int inEventId )
		{
			mInterfaceScene.ShowSpecialEventGoalControlForEvent(inEventId);
		}
		
		public void ShowDailyChallengeGoalControlForEvent( int inEventId )
		{
			mInterfaceScene.ShowDailyChallengeGoalControlForEvent(inEventId);
		}
		
		/// <summary>
		/// Sparkle callbacks pass their untyped object through unchanged.
		/// </summary>
		public void ShowSpecialEventGoalSparkleAnimation( object inObject)
		{
			mInterfaceScene.ShowSpecialEventGoalSparkleAnimation( inObject );
		}
		
		public void ShowDailyEventGoalSparkleAnimation( object inObject)
		{
			mInterfaceScene.ShowDailyEventGoalSparkleAnimation( inObject );
		}
		
		/// <summary>
		/// The Update, Remove and SlideOut methods for both goal controls forward without
		/// arguments, so they act on whatever event the shared scene currently holds.
		/// </summary>
		public void UpdateSpecialEventGoalControl()
		{
			mInterfaceScene.UpdateSpecialEventGoalControl();
		}
		
		public void UpdateDailyChallengeGoalControl()
		{
			mInterfaceScene.UpdateDailyChallengeGoalControl();
		}
		
		public void RemoveDailyChallengeGoalControl()
		{
			mInterfaceScene.RemoveDailyChallengeGoalControl();
		}

		public void RemoveSpecialEventGoalControl()
		{
			mInterfaceScene.RemoveSpecialEventGoalControl();
		}

		/// <summary>
		/// Slide-out forwards here; the matching slide-in methods appear further down, after the
		/// chef hats panel methods.
		/// </summary>
		public void SlideOutSpecialEventPanel()
		{
			mInterfaceScene.SlideOutSpecialEventPanel();
		}
		
		public void SlideOutDailyChallengePanel()
		{
			mInterfaceScene.SlideOutDailyChallengePanel();
		}
	#region Daily calendar event
		/// <summary>
		/// Loading and CheckAndShow are separate calls for the chef hats panel.
		/// </summary>
		public void LoadChefHatsPanel()
		{
			mInterfaceScene.LoadChefHatsPanel();
		}

		public void CheckAndShowChefHatsPanel()
		{
			mInterfaceScene.CheckAndShowChefHatsPanel();
		}
		
		/// <summary>
		/// The will-show and did-hide notifications each hand on their untyped object unchanged.
		/// </summary>
		public void ChefHatsPanelWillShow(object inObject)
		{
			mInterfaceScene.ChefHatsPanelWillShow(inObject);
		}

		public void ChefHatsPanelDidHide(object inObject)
		{
			mInterfaceScene.ChefHatsPanelDidHide(inObject);
		}

		/// <summary>
		/// The PIL panel slides in and out through two argument-free calls.
		/// </summary>
		public void SlideOutPILPanel()
		{
			mInterfaceScene.SlideOutPILPanel();
		}

		public void SlideInPILPanel()
		{
			mInterfaceScene.SlideInPILPanel();
		}

		/// <summary>
		/// Takes a CAnimation rather than object, unlike most animation callbacks here, and passes
		/// it through.
		/// </summary>
		public void ChefHatsButtonFadeAnimationDidEnd( CAnimation inObject )
		{
			mInterfaceScene.ChefHatsButtonFadeAnimationDidEnd(inObject);
		}

		/// <summary>
		/// Slide-in counterparts of the slide-out methods above.
		/// </summary>
		public void SlideInSpecialEventPanel()
		{
			mInterfaceScene.SlideInSpecialEventPanel();
		}
		
		public void SlideInDailyChallengePanel()
		{
			mInterfaceScene.SlideInDailyChallengePanel();
		}
		
		/// <summary>
		/// Takes an event id, while the private daily calendar methods below take none.
		/// </summary>
		public void ShowDailyCalendarEventControlIfHiddenForEvent(int inEventId)
		{
			mInterfaceScene.ShowDailyCalendarEventControlIfHiddenForEvent(inEventId);
		}
		
		/// <summary>
		/// This and the other daily calendar methods below without an access modifier are private.
		/// They forward in the same way as the public ones.
		/// </summary>
		void ShowDailyCalendarEventControlAnimation()
		{
			mInterfaceScene.ShowDailyCalendarEventControlAnimation();
		}

		/// <summary>
		/// Adding and removing the day goal tick are two separate calls with no argument naming the
		/// day.
		/// </summary>
		public void AddTickAfterDayGoalCompletion()
		{
			mInterfaceScene.AddTickAfterDayGoalCompletion();
		}
		
		public void RemoveTickOnDayGoalStart()
		{
			mInterfaceScene.RemoveTickOnDayGoalStart();
		}

		void ShowDailyCalendarEventControlForEvent()
		{
			mInterfaceScene.ShowDailyCalendarEventControlForEvent();
		}
		
		void ShowDailyCalendarCmngSoonControlForEvent()
		{
			mInterfaceScene.ShowDailyCalendarCmngSoonControlForEvent();
		}
		
		void ShowDailyCalendarEventSparkleAnimation( object inObject)
		{
			mInterfaceScene.ShowDailyCalendarEventSparkleAnimation( inObject );
		}
		
		void ShowDailyCalendarCmngSoonEvntSparkleAnim( object inObject)
		{
			mInterfaceScene.ShowDailyCalendarCmngSoonEvntSparkleAnim( inObject );
		}
		void UpdateDailyCalendarEventControl()
		{
			mInterfaceScene.UpdateDailyCalendarEventControl();
		}
		
		void UpdateDailyCalendarCmngSoonControl()
		{
			mInterfaceScene.UpdateDailyCalendarCmngSoonControl();
		}
		
		/// <summary>
		/// Public, unlike the coming soon counterpart just below.
		/// </summary>
		public void RemoveDailyCalendarEventControl()
		{
			mInterfaceScene.RemoveDailyCalendarEventControl();
		}
				
		void RemoveDailyCalendarCmngSoonControl()
		{
			mInterfaceScene.RemoveDailyCalendarCmngSoonControl();
		}

		
		/// <summary>
		/// The event panel and the coming soon panel each have their own slide-in and slide-out
		/// calls.
		/// </summary>
		void SlideOutDailyCalendarEventPanel()
		{
			mInterfaceScene.SlideOutDailyCalendarEventPanel();
		}

		void SlideInDailyCalendarEventPanel()
		{
			mInterfaceScene.SlideInDailyCalendarEventPanel();
		}
		//For Daily Calendar Coming Soon Panel
		void SlideInDailyCalendarCmngSoonPanel()
		{
			mInterfaceScene.SlideInDailyCalendarCmngSoonPanel();
		}

		void SlideOutDailyCalendarCmngSoonPanel()
		{
			mInterfaceScene.SlideOutDailyCalendarCmngSoonPanel();
		}
#endregion

		/// <summary>
		/// The visibility check happens in the shared scene.
		/// </summary>
		public	void HideChefHatsPanelIfVisible ()
		{
			mInterfaceScene.HideChefHatsPanelIfVisible();
		}

		/// <summary>
		/// The pack id string is passed through without lookup.
		/// </summary>
		public	void ShowOfferPackControl(string inPackId)
		{
			mInterfaceScene.ShowOfferPackControl( inPackId );
		}

		public	void UpdateOfferPackControl(string inPackId)
		{
			mInterfaceScene.UpdateOfferPackControl( inPackId );
		}

		/// <summary>
		/// Hiding takes no pack id, so it applies to whatever control the shared scene shows.
		/// </summary>
		public void HideOfferPackControl()
		{
			mInterfaceScene.HideOfferPackControl();
		}

		public void UpdateOfferPackControlSparkleAnimation(object inObject)
		{
			mInterfaceScene.UpdateOfferPackControlSparkleAnimation(inObject);
		}

		/// <summary>
		/// The booster pack panel and its sparkle callback mirror the offer pack pair above.
		/// </summary>
		public void UpdateBoosterPackPanel()
		{
			mInterfaceScene.UpdateBoosterPackPanel();
		}

		public void UpdateBoosterPackPanelSparkleAnimation(object inObject)
		{
			mInterfaceScene.UpdateBoosterPackPanelSparkleAnimation(inObject);
		}

		/// <summary>
		/// Always forwards false, so this entry point cannot ask the shared scene's
		/// ShowBoosterPackDialog for its other mode.
		/// </summary>
		public	void ShowBoosterPackDialog()
		{
			mInterfaceScene.ShowBoosterPackDialog(false);
		}

		/// <summary>
		/// The status and collect dialogs forward without arguments.
		/// </summary>
		public void ShowBoosterPackStatusDialog()
		{
			mInterfaceScene.ShowBoosterPackStatusDialog();
		}

		public	void ShowBoosterPackCollectDialog()
		{
			mInterfaceScene.ShowBoosterPackCollectDialog();
		}

		/// <summary>
		/// The untyped animation object passes through unchanged.
		/// </summary>
		public void UpdatePersonalOfferPackAnim(object inObject)
		{
			mInterfaceScene.UpdatePersonalOfferPackAnim(inObject);
		}

		/// <summary>
		/// Refreshes all offer panels in one call.
		/// </summary>
		public void UpdateOfferPanels()
		{
			mInterfaceScene.UpdateOfferPanels();	
		}

		/// <summary>
		/// Forwards the end of a special animation with its untyped object.
		/// </summary>
		public void SpecialAnimDidEnd(object inObject)
		{
			mInterfaceScene.SpecialAnimDidEnd(inObject);
		}


		/// <summary>
		/// The rate and play-with-friend scenes forward without arguments.
		/// </summary>
		public void ShowRateNowScene()
		{
			mInterfaceScene.ShowRateNowScene();	
		}

		public void ShowPlayWithFriendScene()
		{
			mInterfaceScene.ShowPlayWithFriendScene();
		}

		/// <summary>
		/// ShowFacebookLoginDialogForFirstHelpReq shows the dialog directly.
		/// CheckAndShowFacebookLoginDialogForFirstHelpReq, further down, leaves the decision to the
		/// shared scene.
		/// </summary>
		public void ShowFacebookLoginDialogForFirstHelpReq()
		{
			mInterfaceScene.ShowFacebookLoginDialogForFirstHelpReq();
		}

		/// <summary>
		/// Two check variants, one general and one for after an in-app purchase, plus a direct show
		/// below. All three forward without arguments.
		/// </summary>
		public void CheckAndShowGPGSorFacebookReminderDialog ()
		{
			mInterfaceScene.CheckAndShowGPGSorFacebookReminderDialog();
		}

		public void CheckAndShowGPGSorFacebookReminderDialogAfterInAppPurchase ()
		{
			mInterfaceScene.CheckAndShowGPGSorFacebookReminderDialogAfterInAppPurchase();
		}

		public void ShowGPGSorFacebookReminderDialog ()
		{
			mInterfaceScene.ShowGPGSorFacebookReminderDialog();
		}

		/// <summary>
		/// Gift and placement defect dialogs are shown directly, without a check step.
		/// </summary>
		public void ShowYouHaveAGiftScene()
		{
			mInterfaceScene.ShowYouHaveAGiftScene();	
		}
		
		public void ShowPlacementDefectDialog()
		{
			mInterfaceScene.ShowPlacementDefectDialog();	
		}	

		public void ShowWineCounterUpgradeCreditDialog() {
			mInterfaceScene.ShowWineCounterUpgradeCreditDialog();
		}
		
		/// <summary>
		/// Each credit dialog from here forwards without arguments; the credited amounts are not
		/// passed through this class.
		/// </summary>
		public void ShowServerDownCreditDialog()
		{
			mInterfaceScene.ShowServerDownCreditDialog();
		}

		public void ShowGMESupportCreditDialog(){

			mInterfaceScene.ShowGMESupportCreditDialog ();
		}

		public void ShowSupportCreditDialog()
		{
			mInterfaceScene.ShowSupportCreditDialog();	
		}

		/// <summary>
		/// Server credit is applied through the shared scene; this method passes no amounts.
		/// </summary>
		public void UpdateUserProfileWithServerCredit()
		{
			mInterfaceScene.UpdateUserProfileWithServerCredit();
		}

		/// <summary>
		/// The five credit amounts pass through in this order: cash, coin, goodie, standard chef
		/// hat, premium chef hat. They are signed ints and are not range-checked here.
		/// </summary>
		public void UpdateUserProfileGMECredit( int cashVal, int coinVal, int goodieVal, int standardChefHatVal, int premiumChefHatVal)
		{
			mInterfaceScene.UpdateUserProfileGMECredit( cashVal, coinVal, goodieVal, standardChefHatVal, premiumChefHatVal );
		}

		/// <summary>
		/// The push notification and help dialogs forward without arguments.
		/// </summary>
		public void ShowPushNotificationDialog()
		{
			mInterfaceScene.ShowPushNotificationDialog();
		}	

		public void ShowHelpDialogOne()
		{
			mInterfaceScene.ShowHelpDialogOne();
		}	

		public void ShowHelpDialogTwo()
		{
			mInterfaceScene.ShowHelpDialogTwo();
		}	
		
		/// <summary>
		/// Four values pass through in order: image, type, count and utility name.
		/// </summary>
		public void ShowGoalAchievedDialog( string inGoalImage, string inType, int inCount ,string inUtilityName)
		{
			mInterfaceScene.ShowGoalAchievedDialog(inGoalImage, inType, inCount, inUtilityName);			
		}

		/// <summary>
		/// The element from the move end passes through untyped.
		/// </summary>
		public void GoalCompleteDialogMoveEnd (object inElement)
		{
			mInterfaceScene.GoalCompleteDialogMoveEnd (inElement);
		}

		public void ShowDailyLoginBonusScene()
		{
			mInterfaceScene.ShowDailyLoginBonusScene();	
		}

		/// <summary>
		/// The begin and end video ad dialogs are separate calls.
		/// </summary>
		public void ShowVideoAdBeginDialog()
		{
			mInterfaceScene.ShowVideoAdBeginDialog();
		}
		
		/// <summary>
		/// success defaults to true, so a call that gives only the ad type reports success.
		/// </summary>
		public void ShowVideoAdEndDialog( int inVideoAdType, bool success = true)
		{
			mInterfaceScene.ShowVideoAdEndDialog( inVideoAdType, success );
		}

		/// <summary>
		/// Each scene from here to the cater truck button forwards without arguments.
		/// </summary>
		public void ShowNewsDisplayScene()
		{
			mInterfaceScene.ShowNewsDisplayScene();	
		}

		public void ShowFortuneHutScene()
		{
			mInterfaceScene.ShowFortuneHutScene();
		}

		public void	ShowCaterTruckButton()
		{
			mInterfaceScene.ShowCaterTruckButton();
		}

		/// <summary>
		/// The entity id is a signed int.
		/// </summary>
		public void		FocusCateringTruck(int inEntityID)
		{
			mInterfaceScene.FocusCateringTruck(inEntityID);	
		}

		/// <summary>
		/// The pool party and parking lot dialogs from here forward without arguments, each to its
		/// own shared-scene method.
		/// </summary>
		public void ShowPoolPartyRecipePickDialog()
		{
			mInterfaceScene.ShowPoolPartyRecipePickDialog();
		}
		
		public void ShowPoolPartyStatusDialog()
		{
			mInterfaceScene.ShowPoolPartyStatusDialog();
		}
	
		public void ShowPoolPartyRewardDialog()
		{
			mInterfaceScene.ShowPoolPartyRewardDialog();
		}

		public void ShowPoolPartyInfoDialog()
		{
			mInterfaceScene.ShowPoolPartyInfoDialog();
		}

		public void ShowPoolPartyIntroDialog()
		{
			mInterfaceScene.ShowPoolPartyIntroDialog();
		}

		public void ShowPoolPartyDirtyDialog()
		{
			mInterfaceScene.ShowPoolPartyDirtyDialog();
		}

		public void ShowPoolPartyMaintenanceDialog()
		{
			mInterfaceScene.ShowPoolPartyMaintenanceDialog();
		}

		public void ShowParkingLotMaintenanceDialog()
		{
			mInterfaceScene.ShowParkingLotMaintenanceDialog();
		}
		
		public void ShowParkingLotDirtyDialog()
		{
			mInterfaceScene.ShowParkingLotDirtyDialog();
		}
		
		/// <summary>
		/// The intro, participate, completion and failure dialogs for special goal events and daily
		/// challenges all take an int event id.
		/// </summary>
		public void ShowSpecialGoalEventIntroDialog( int inEventId )
		{
			mInterfaceScene.ShowSpecialGoalEventIntroDialog(inEventId);
		}
		
		public void ShowDailyChallengeGoalIntroDialog( int inEventId )
		{
			mInterfaceScene.ShowDailyChallengeGoalIntroDialog(inEventId);
		}

		public void ShowSpecialGoalEventParticipateDialog( int inEventId )
		{
			mInterfaceScene.ShowSpecialGoalEventParticipateDialog(inEventId);
		}
		
		public void ShowDailyChallengeGoalParticipateDialog( int inEventId )
		{
			mInterfaceScene.ShowDailyChallengeGoalParticipateDialog(inEventId);
		}

		/// <summary>
		/// The flag chooses whether the goal scene animates in.
		/// </summary>
		public void ShowSpecialGoalEventScene(bool inShouldAnimate)
		{
			mInterfaceScene.ShowSpecialGoalEventScene( inShouldAnimate );
		}
		
		public void ShowDailyChallengeGoalScene(bool inShouldAnimate)
		{
			mInterfaceScene.ShowDailyChallengeGoalScene( inShouldAnimate );
		}

		public void ShowSpecialEventCompletionCreditDialog( int inEventId )
		{
			mInterfaceScene.ShowSpecialEventCompletionCreditDialog(inEventId);
		}
		/// <summary>
		/// The WithDelay variant takes an int event id, while the direct
		/// ShowDailyChallengeCompletionCreditDialog below takes object, matching the untyped
		/// callbacks used elsewhere here.
		/// </summary>
		public void ShowDailyChallengeCompletionCreditDialogWithDelay( int inEventId )
		{
			mInterfaceScene.ShowDailyChallengeCompletionCreditDialogWithDelay(inEventId);
		}
		/// <summary>
		/// The event id arrives as object and is forwarded without a cast.
		/// </summary>
		public void ShowDailyChallengeCompletionCreditDialog( object inEventId )
		{
			mInterfaceScene.ShowDailyChallengeCompletionCreditDialog(inEventId);
		}

		public void ShowSpecialEventCompletionCongratsDialog( int inEventId )
		{
			mInterfaceScene.ShowSpecialEventCompletionCongratsDialog(inEventId);
		}

		public void ShowSpecialEventFailureDialog( int inEventId )
		{
			mInterfaceScene.ShowSpecialEventFailureDialog(inEventId);
		}
		
		public void ShowDailyChallengeFailureDialog( int inEventId )
		{
			mInterfaceScene.ShowDailyChallengeFailureDialog(inEventId);
		}

		/// <summary>
		/// The failure-with-reward dialog takes the same int event id as the plain failure dialog.
		/// </summary>
		public void ShowSpecialEventFailureWithRewardDialog( int inEventId)
		{
			mInterfaceScene.ShowSpecialEventFailureWithRewardDialog(inEventId);
		}

		/// <summary>
		/// The community event dialogs from here mostly forward without arguments.
		/// </summary>
		public void ShowCommunityEventIntroDialog()
		{
			mInterfaceScene.ShowCommunityEventIntroDialog();
		}
		
		public void ShowCommunityEventStatusDialog()
		{
			mInterfaceScene.ShowCommunityEventStatusDialog();
		}
		
		/// <summary>
		/// Returns the shared scene's bool unchanged.
		/// </summary>
		public bool IsShowingCommunityEventDialog()
		{
			return mInterfaceScene.IsShowingCommunityEventDialog();
		}

		/// <summary>
		/// The reward info object is forwarded unchanged.
		/// </summary>
		public void ShowFBRewardClaimDialog( SCRewardInfo rwdInfo )
		{
			mInterfaceScene.ShowFBRewardClaimDialog( rwdInfo );
		}
		//Error Claiming Reward
		public void ShowFBRewardErrorDialog( SCRewardInfo rwdInfo )
		{
			// Takes the same SCRewardInfo type as the claim dialog above.
			mInterfaceScene.ShowFBRewardErrorDialog( rwdInfo );
		}

		public void ShowReferFriendShareDialog()
		{
			mInterfaceScene.ShowReferFriendShareDialog();
		}

		/// <summary>
		/// The reward type enum passes through unchanged.
		/// </summary>
		public void ShowReferFriendRewardDialog( ReferRewardType rwdType )
		{
			mInterfaceScene.ShowReferFriendRewardDialog( rwdType );
		}

        public void ShowCommunityEventDialog()
        {
            mInterfaceScene.ShowCommunityEventDialog();
        }
        public void ShowCommunityEventSuccessDialog()
        {
            mInterfaceScene.ShowCommunityEventSuccessDialog();
        }
		
		/// <summary>
		/// Header and description text arrive already built as strings and are forwarded without
		/// formatting.
		/// </summary>
		public void ShowCommunityEventFailureDialog( string inHeaderText, string inDesc1Text  )
		{
			mInterfaceScene.ShowCommunityEventFailureDialog(inHeaderText, inDesc1Text);
		}

		public void ShowCommunityEventTopContributorDialog()
		{
			mInterfaceScene.ShowCommunityEventTopContributorDialog();
		}

        /// <summary>
        /// Same two-string shape as the failure dialog above.
        /// </summary>
        public void ShowCommunityEventInfoDialog( string inHeader, string inDesc)
        {
            mInterfaceScene.ShowCommunityEventInfoDialog( inHeader, inDesc );
        }

        /// <summary>
        /// The three community event tutorials each forward without arguments.
        /// </summary>
        public void ShowCommunityEventPersonalGoalCompleteTutorial()
        {
            mInterfaceScene.ShowCommunityEventPersonalGoalCompleteTutorial();
        }

        public void ShowCommunityEventContributeTapTutorial()
        {
            mInterfaceScene.ShowCommunityEventContributeTapTutorial();
        }

        public void ShowCommunityEventGlobalTutorial()
        {
            mInterfaceScene.ShowCommunityEventGlobalTutorial();
        }

        /// <summary>
        /// One flag enables or disables the counter control.
        /// </summary>
        public void EnableCommunityEventCounterControl(bool inState)
        {
            mInterfaceScene.EnableCommunityEventCounterControl( inState );
        }

        public void ShowCommunityEventContributeButtonBounceAnim()
        {
            mInterfaceScene.ShowCommunityEventContributeButtonBounceAnim();   
        }

        public void SelectCommunityEventPersonalTab()
        {
            mInterfaceScene.SelectCommunityEventPersonalTab();
        }

        /// <summary>
        /// Forwards the eligibility check and returns nothing to the caller.
        /// </summary>
        public void CheckCommunityEventEligibleForFreeContribution()
        {
            mInterfaceScene.CheckCommunityEventEligibleForFreeContribution();
        }

        public void ShowCommunityEventBufferDurationDialog()
        {
            mInterfaceScene.ShowCommunityEventBufferDurationDialog();
        }

		public void ShowDailyChallengeFailureWithRewardDialog(int inEventId)
		{
			mInterfaceScene.ShowDailyChallengeFailureWithRewardDialog( inEventId );	
		}

		/// <summary>
		/// The native ad object is passed through unchanged.
		/// </summary>
		public void ShowFBNativeAdDialog(CFBNativeAd nativeAd)
		{
			mInterfaceScene.ShowFBNativeAdDialog(nativeAd);
		}
		
		/// <summary>
		/// isForUpgrade defaults to false. The entity type and the unsigned id are forwarded
		/// unchanged.
		/// </summary>
		public void ChangeUIModeForAddNew( SCGameEntityTypes inGameEntityType, uint inEntityId, bool isForUpgrade=false )
		{
			mInterfaceScene.ChangeUIModeForAddNew(inGameEntityType, inEntityId, isForUpgrade);
		}

		/// <summary>
		/// Takes the selected entity itself, while the two methods below take an unsigned id.
		/// </summary>
		public void GameObjectSelected(SCGameEntity inEntity)
		{
			mInterfaceScene.GameObjectSelected(inEntity);
		}

		/// <summary>
		/// Two overloads: this one passes the show-all-views flag, and the next leaves it to the
		/// shared scene's one-argument overload.
		/// </summary>
		public void ObjectSelectedWithID( uint inObjectID,bool inShouldAutomaticallyShowAllViews){
			mInterfaceScene.ObjectSelectedWithID (inObjectID,inShouldAutomaticallyShowAllViews);
		}

		
		public void ObjectSelectedWithID( uint inObjectID )
		{
			mInterfaceScene.ObjectSelectedWithID(inObjectID);
		}

		/// <summary>
		/// inText is an int, not a string, and inState defaults to 0.
		/// </summary>
		public void ShowTerrainLockedDialog(int inText, CPoint inPosition, int inState=0)
		{
			mInterfaceScene.ShowTerrainLockedDialog(inText, inPosition, inState);
		}
		
		/// <summary>
		/// A fixed false is added as the fourth argument.
		/// </summary>
		public void ShowUnlockAtDialog(string inHeader, string inDescription, CPoint inPosition)
		{
			mInterfaceScene.ShowUnlockAtDialog(inHeader, inDescription, inPosition, false);
		}

		/// <summary>
		/// The entity id is signed and the position is passed with it.
		/// </summary>
		public void ShowLockedDialog(int inEntityId, CPoint inPosition)
		{
			mInterfaceScene.ShowLockedDialog(inEntityId, inPosition);
		}

		public void ShowOrderDeliveryBreakScene()
		{
			mInterfaceScene.ShowOrderDeliveryBreakScene();
		}
		
		/// <summary>
		/// The terrain group id is a signed int.
		/// </summary>
		public void ShowCateringCoolDownScene( int inTerrainGroupId )
		{
			mInterfaceScene.ShowCateringCoolDownScene( inTerrainGroupId );
		}

		/// <summary>
		/// The status and renew calls for special decoratives both take an unsigned object id.
		/// </summary>
		public void ShowSpecialDecorativeStatusScene(uint inObjectID)
		{
			mInterfaceScene.ShowSpecialDecorativeStatusScene(inObjectID);
		}

		public void ShowSpecialDecorativeRenewDialog(uint inObjectID)
		{
			mInterfaceScene.ShowSpecialDecorativeRenewDialog(inObjectID);
		}

		/// <summary>
		/// The table object id is unsigned.
		/// </summary>
		public void CreateOrderForTable(uint inTableObjectID)
		{
			mInterfaceScene.CreateOrderForTable(inTableObjectID);
		}
	
		/// <summary>
		/// The order wheel type enum passes through unchanged.
		/// </summary>
		public void ShowOrderView( SCApplianceSubTypes inOrderWheelType )
		{
			mInterfaceScene.ShowOrderView( inOrderWheelType );
		}
		/// <summary>
		/// The new-level and orders-delivered checks take untyped objects. The next method returns
		/// a dialog instead.
		/// </summary>
		public void CheckAnyCuisineIntroForNewLevel( object inObj )
		{
			mInterfaceScene.CheckAnyCuisineIntroForNewLevel( inObj );
		}

		public void CheckAnyCuisineIntroForOrdersDel( object inObj )
		{
			mInterfaceScene.CheckAnyCuisineIntroForOrdersDel( inObj );
		}

		/// <summary>
		/// Returns the shared scene's CuisineIntroDialog as is, without checks.
		/// </summary>
		public CuisineIntroDialog CheckAnyCuisineIntroForOrders( )
		{
			return mInterfaceScene.CheckAnyCuisineIntroForOrders();
		}

		/// <summary>
		/// Takes the unsigned id of the object under construction.
		/// </summary>
		public void ShowTerrainUnderConstructionDialog(uint inObjectID)
		{
			mInterfaceScene.ShowTerrainUnderConstructionDialog(inObjectID);
		}

		/// <summary>
		/// The frame and game object are forwarded unchanged.
		/// </summary>
		public void ShowAddingToStoreAnimation(CRect inElementFrame, SCGameObject inGameObject)
		{
			mInterfaceScene.ShowAddingToStoreAnimation(inElementFrame,inGameObject);
		}
		
		/// <summary>
		/// The completion callbacks for store, replaceable-object and crop animations each forward
		/// their untyped element.
		/// </summary>
		public void AddingToStoreAnimationDidComplete(object inElement)
		{
			mInterfaceScene.AddingToStoreAnimationDidComplete(inElement);
		}
		
		/// <summary>
		/// inElement defaults to null.
		/// </summary>
		public void ShowAddingToStoreAnimationForReplaceableGameObject(CRect inElementFrame, SCGameEntity inGameEntity, GameObject inElement=null)
		{
			mInterfaceScene.ShowAddingToStoreAnimationForReplaceableGameObject(inElementFrame, inGameEntity, inElement);
		}
		
		public void AddingToStoreAnimationForReplaceableGameObjectDidComplete(object inElement)
		{
			mInterfaceScene.AddingToStoreAnimationForReplaceableGameObjectDidComplete(inElement);
		}
		
		public void CropAddingToStoreAnimationDidComplete(object inElement)
		{
			mInterfaceScene.CropAddingToStoreAnimationDidComplete(inElement);
		}
		
		/// <summary>
		/// Crop storage element visibility uses two argument-free calls.
		/// </summary>
		public void ShowCropStorageElement()
		{
			mInterfaceScene.ShowCropStorageElement();
		}
		
		public void HideCropStorageElement()
		{
			mInterfaceScene.HideCropStorageElement();
		}
		
		/// <summary>
		/// Both counts are returned unchanged as signed ints.
		/// </summary>
		public int GetAvailableFarmItemCount()
		{
			return mInterfaceScene.GetAvailableFarmItemCount();
		}
		
		public int GetFarmItemStorageCapacity()
		{
			return mInterfaceScene.GetFarmItemStorageCapacity();
		}
		
		/// <summary>
		/// Passes null as the second argument, so callers of this class cannot supply it.
		/// </summary>
		public void ShowGoodiesCollectionAnimation( int inGoodiesCount)
		{
			mInterfaceScene.ShowGoodiesCollectionAnimation(inGoodiesCount , null);
		}
		
		/// <summary>
		/// Forwards the completed element untyped.
		/// </summary>
		public void GoodiesCollectionAnimationDidComplete(object inElement)
		{
			mInterfaceScene.GoodiesCollectionAnimationDidComplete(inElement);
		}

		/// <summary>
		/// Overloaded by position type: the Vector3 form also takes isLocalPosition (default false)
		/// and the CPoint form does not. Both forward a collected count (default 0) and an optional
		/// end callback (default null).
		/// </summary>
		public void ShowStorageCollectionUI(SCGameEntity inGameEntity, Vector3 inInitialPosition, int inCollectedCount=0, bool isLocalPosition = false, CSelector inAnimationEndCallback=null)
		{
			mInterfaceScene.ShowStorageCollectionUI(inGameEntity,inInitialPosition,  inCollectedCount, isLocalPosition, inAnimationEndCallback);
		}
		
		public void ShowStorageCollectionUI(SCGameEntity inGameEntity, CPoint inInitialPosition, int inCollectedCount=0, CSelector inAnimationEndCallback=null)
		{
			mInterfaceScene.ShowStorageCollectionUI(inGameEntity,inInitialPosition,  inCollectedCount, inAnimationEndCallback);
		}
		
		
		/// <summary>
		/// Without showAtTop this calls the shared scene's two-argument overload rather than
		/// supplying a value, so that overload's own behaviour applies.
		/// </summary>
		public void ShowStorageDeductionUI(SCGameEntity inGameEntity, int inDeductionCount)
		{
			mInterfaceScene.ShowStorageDeductionUI( inGameEntity, inDeductionCount);
		}
		
		public void ShowStorageDeductionUI(SCGameEntity inGameEntity, int inDeductionCount, bool showAtTop)
		{
			mInterfaceScene.ShowStorageDeductionUI( inGameEntity, inDeductionCount, showAtTop );
		}

		/// <summary>
		/// inPosition defaults to 0 and inDelay to 0.0f.
		/// </summary>
		public void ShowNotificationPopupUI( string inDesc, uint inPosition = 0, float inDelay = 0.0f )
		{
			mInterfaceScene.ShowNotificationPopupUI( inDesc, inPosition, inDelay );
		}

		/// <summary>
		/// The login error object is forwarded untyped.
		/// </summary>
		public void ShowFBLoginErrorDialog(object inObject)
		{
			mInterfaceScene.ShowFBLoginErrorDialog( inObject );
		}

		public void ShowFBLikeDialog()
		{
			mInterfaceScene.ShowFBLikeDialog();
		}

		/// <summary>
		/// Returns the shared scene's bool unchanged. The direct show method below returns nothing.
		/// </summary>
		public bool CheckAndShowFBLeveUpShareDialog ()
		{
			return mInterfaceScene.CheckAndShowFBLeveUpShareDialog();	
		}

		public void ShowFBLeveUpShareDialog()
		{
			mInterfaceScene.ShowFBLeveUpShareDialog();
		}
		
		/// <summary>
		/// Unlike the level-up check above, the star-up check returns nothing.
		/// </summary>
		public void CheckAndShowFBStarUpShareDialog ()
		{
			mInterfaceScene.CheckAndShowFBStarUpShareDialog();
		}

		public void ShowFBStarUpShareDialog()
		{
			mInterfaceScene.ShowFBStarUpShareDialog();
		}

		public void ShowRestaurantLikeDialog()
		{
			mInterfaceScene.ShowRestaurantLikeDialog();
		}

		/// <summary>
		/// The achievement id is a signed int.
		/// </summary>
		public void ShowAchievementDialog(int inObjectID)
		{
			mInterfaceScene.ShowAchievementDialog(inObjectID);
		}

/*///// Game Center UI - In Game Toast  ///// */
		public void ShowGameCenterAchievementUI(string inAchievementId)
		{
			// The achievement id is a string here, unlike the int id in ShowAchievementDialog.
			mInterfaceScene.ShowGameCenterAchievementUI(inAchievementId);
		}

		public void ShowRemoteNotificationPopupScene ( string inNotificationText, int inNotifType )
		{
			// The notification text and an int type pass through.
			mInterfaceScene.ShowRemoteNotificationPopupScene(inNotificationText, inNotifType);
		}

		public bool ShowHelperInfoUI(string inHelperInfo)
		{
			// The result is held in a local and returned unchanged.
			bool lState = mInterfaceScene.ShowHelperInfoUI(inHelperInfo);
			return lState;
		}

		public void PopOutGameCenterAchievementUI(object inObject)
		{
			// The pop-out, popped-in and popped-out callbacks each forward their argument. The
			// popped-out one takes a CAnimation.
			mInterfaceScene.PopOutGameCenterAchievementUI(inObject);
		}

		public void GameCenterAchievementUIPopedIn(object inElement)
		{
			mInterfaceScene.GameCenterAchievementUIPopedIn(inElement);
		}

		public void GameCenterAchievementUIPopedOut(CAnimation inElement)
		{
			mInterfaceScene.GameCenterAchievementUIPopedOut(inElement);
		}
/*///// Game Center UI - In Game Toast ///// */

		public void ResetGraphics (CRenderElement inElement, string inAssetName)
		{
			// The element and asset name are forwarded unchanged.
			mInterfaceScene.ResetGraphics(inElement, inAssetName);
		}

		public string ReplaceAssetName(string inPath, string inAssetName)
		{
			// Returns the shared scene's string as is.
			return mInterfaceScene.ReplaceAssetName(inPath, inAssetName); 	
		}

		#endregion
		
		#region Redesign

		public void setupBasicDecorativeDoneControl()
		{
			// Forwards to the identically named lowercase method.
			mInterfaceScene.setupBasicDecorativeDoneControl();
		}

		public void SetupRedesignScene()
		{
			// Scene setup and control setup are separate calls.
			mInterfaceScene.SetupRedesignScene();
		}

		public void SetupRedesignControl()
		{
			mInterfaceScene.SetupRedesignControl();
		}

		public void SetRedesignControlPosition(CPoint inPos, SCRedesignControlPosition inPosition)
		{
			// The position and the position enum pass through unchanged.
			mInterfaceScene.SetRedesignControlPosition(inPos, inPosition);
		}
	
		public void SetRedesignControlOrder(bool showOk, bool showCancel, bool showFlip, bool showStore)
		{
			// Four flags choose which redesign buttons show, in this order: ok, cancel, flip,
			// store.
			mInterfaceScene.SetRedesignControlOrder(showOk, showCancel, showFlip, showStore);
		}
		
		public void HideRedesignControl()
		{
			// Hides the redesign control without arguments.
			mInterfaceScene.HideRedesignControl();
		}

		public void SetupUpgradeControlForGameObjectId(int inGameObjectId)
		{
			// The upgrade control methods take the game object id as a signed int.
			mInterfaceScene.SetupUpgradeControlForGameObjectId(inGameObjectId);
		}

		public void SetUpgradeControlPosition(int inGameObjectId, CPoint inPos, SCRedesignControlPosition inPosition)
		{
			mInterfaceScene.SetUpgradeControlPosition(inGameObjectId, inPos, inPosition);
		}

		public void HideUpgradeControlOfGameObjectId(int inGameObjectId)
		{
			mInterfaceScene.HideUpgradeControlOfGameObjectId(inGameObjectId);
		}

		public void HideAllUpgradeControls()
		{
			// Forwards first so the shared scene hides its controls, then destroys this class's
			// own GameObjects. Unity's Destroy takes effect at the end of the frame, so those
			// objects still exist until then.
			mInterfaceScene.HideAllUpgradeControls();
			foreach( var item in mUpgradeControls)
			{
				GameObject lObj = item.Value;
				// Unity's overloaded != also treats an already destroyed object as null, so
				// entries destroyed elsewhere are skipped.
				if(lObj != null)
				{
					Destroy(lObj);
				}
			}
			// Runs after the loop because changing a Dictionary during foreach throws
			// InvalidOperationException. It empties the map, null entries included, so the next
			// call starts empty.
			mUpgradeControls.Clear();
		}
		#endregion
		
		#region Feedback UI
	
		public void ShowLevelUp()
		{
			// The level-up display forwards without arguments.
			mInterfaceScene.ShowLevelUp();
		}
	
		public void ShowFeedbackUI(uint inRecipeId, uint inCollectibleId, int inCount, int inXpCount, bool isQuick)
		{
			// The recipe and collectible ids are unsigned, the counts are signed, and isQuick
			// passes through.
			mInterfaceScene.ShowFeedbackUI(inRecipeId, inCollectibleId, inCount, inXpCount, isQuick);
		}

		public void ShowGameReminderDialogUI()
		{
			// The reminder, star-up and five-star dialogs forward without arguments.
			mInterfaceScene.ShowGameReminderDialogUI();
		}

		public void ShowStarUpScene()
		{
			mInterfaceScene.ShowStarUpScene();	
		}

		public void ShowStarUpGoalDialogUI(bool inShouldAnimate = false )
		{
			// inShouldAnimate defaults to false here, unlike the daily calendar goal scene, which
			// defaults to true.
			mInterfaceScene.ShowStarUpGoalDialogUI(inShouldAnimate);
		}

		public void ShowStarFiveStatusDialog()
		{
			mInterfaceScene.ShowStarFiveStatusDialog();
		}

		public void ShowNewRecipeCookedDialogUI(uint inRecipeId)
		{
			// The recipe id is unsigned.
			mInterfaceScene.ShowNewRecipeCookedDialogUI( inRecipeId );
		}

		public void ShowChefStoreItemDeleteDialog(int inSlotId)
		{
			// The slot id is a signed int.
			mInterfaceScene.ShowChefStoreItemDeleteDialog(inSlotId);
		}

		public void ShowOrderNowScene()
		{
			// The order-now and order-delivered scenes forward without arguments.
			mInterfaceScene.ShowOrderNowScene();
		}

		public void ShowOrderDeliveredScene()
		{
			mInterfaceScene.ShowOrderDeliveredScene();
		}

		public void ShowCateringOrderScene(CPoint inScreenPoint, int inTruckId)
		{
			// The screen point and truck id pass through.
			mInterfaceScene.ShowCateringOrderScene(inScreenPoint, inTruckId);
		}	
	
		public void SetCateringOrderCompletionDialog(string inEventName, int inTruckId)
		{
			// The event name and truck id are set here. The show method below takes no arguments.
			mInterfaceScene.SetCateringOrderCompletionDialog(inEventName,inTruckId);
		}

		public void ShowCateringOrderCompletionDialog()
		{
			mInterfaceScene.ShowCateringOrderCompletionDialog();
		}

		public void ShowCateringHelpAlertDialog( int inTruckId, int inRecipeId )
		{
			// The truck and recipe ids are signed ints.
			mInterfaceScene.ShowCateringHelpAlertDialog( inTruckId, inRecipeId );
		}
	
		public void ShowCateringExtendTimeDialog()
		{
			// The extend-time and cancel-event dialogs forward without arguments.
			mInterfaceScene.ShowCateringExtendTimeDialog();
		}

		public void ShowCateringCancelEventDialog()
		{
			mInterfaceScene.ShowCateringCancelEventDialog();
		}

		public void ShowCateringCollectionScene(int inCoinVal, int inXpVal, int inChefHatsId, int inChefHatsVal,  int inTruckId )
		{
			// Five ints pass through in order: coin, XP, chef hats id, chef hats value, truck id.
			mInterfaceScene.ShowCateringCollectionScene(inCoinVal, inXpVal, inChefHatsId, inChefHatsVal, inTruckId);
		}

		public	void ShowCateringBonusCollectionScene(int inTruckId)
		{
			// Only the truck id is passed.
			mInterfaceScene.ShowCateringBonusCollectionScene(inTruckId);
		}	
		
		public void ShowCateringContainerCollectionScene( int inCoinVal, int inXpVal, int coinPerContainer, int recipeId)
		{
			// Four ints pass through: coins, XP, coins per container, recipe id.
			mInterfaceScene.ShowCateringContainerCollectionScene( inCoinVal, inXpVal, coinPerContainer, recipeId);
		}	

		public void HideActiveUIDialogs()
		{
			// HideActiveUIDialogs and HideBigUiDialogs are separate shared-scene calls.
			mInterfaceScene.HideActiveUIDialogs();
		}
		
		public void HideBigUiDialogs()
		{
			mInterfaceScene.HideBigUiDialogs();
		}
		#endregion
		
		#region Collection animations
		
		/// <summary>
		/// The body is empty, so the element is ignored.
		/// </summary>
		public  void ShowCollectionAnimation(CRenderElement inEle)
		{
		}
		
		public void ShowDeductionAnimation(GameObject inObj, string inIconPath, string inText)
		{
			// The object, icon path and text pass through unchanged.
			mInterfaceScene.ShowDeductionAnimation(inObj, inIconPath, inText);
		}
		
		public void DeductionAnimationDidEnd(object inEle)
		{
			// Forwards the finished element untyped.
			mInterfaceScene.DeductionAnimationDidEnd(inEle);
		}
		
		public void ShowCashCollectingAnimation(Vector3 inCashPosition, int inCashVal)
		{	
			// The cast fixes the null's type as CSelector for overload resolution on the shared
			// scene.
			mInterfaceScene.ShowCashCollectingAnimation(inCashPosition, inCashVal, (CSelector)null);
		}

		/// <summary>
		/// Builds the cash flying icon here instead of forwarding. It clones a render element,
		/// gives it the cash icon and a "+amount" label, and parents it to renderElement. It then
		/// sends the icon along a bezier curve to the top menu cash item, with
		/// CashMoveAnimationDidComplete as the end handler. It needs renderElement, plus a child
		/// tagged 1001 that holds the cash item.
		/// </summary>
		public void ShowCashCollectingAnimation(CRect inCashFrame, int inCashVal)
		{
			// This target size sets the label frame: 82 by 82 on iPad and 42 by 42 on other
			// devices.
			CSize lTargetSize = CGeometry.CSizeMake(82,82);
			if( !SCUtilities.IsDeviceIPad ())
			{
				lTargetSize = CGeometry.CSizeMake(42,42);
			}
			
			CRect lCashTargetFrame = inCashFrame;
			// Only the size changes. The origin stays at inCashFrame's origin, which is also the
			// start point for the distance below.
			lCashTargetFrame.size = lTargetSize;
			CRenderElement lCashEle = SCUnityAnimationController.Instance().GetClonedRenderElement(false);
			List<string> lImages = new List<string>();
			lImages.Add("assets/images/ui_graphics/gameplay_scene/cash_icon.png");
			// The graphics call takes a list, which here holds the single cash icon path.
			lCashEle.SetGraphics( lImages );
			// The icon starts at the caller's frame, so its own size is the caller's. Only the
			// label uses the 82 or 42 target size.
			lCashEle.SetFrame(inCashFrame,false);
			// The icon gets z order 130. The label created below gets 2 and is then brought to
			// front inside the icon.
			lCashEle.SetZOrder(130);
			renderElement.AddChild(lCashEle,false);

			// Each call creates a new GameObject for the label. It is attached to the icon below
			// and not destroyed in this method.
			CTextImageElement lCounterControl = new GameObject().AddComponent<CTextImageElement>();
			// The origin is (0, half the target height) and the size is half by half. With the 42
			// target this gives (0, 21, 21, 21); on iPad it gives (0, 41, 41, 41).
			CRect lFontFrame = CGeometry.CRectMake(0,lCashTargetFrame.size.height*0.5f,lCashTargetFrame.size.width*0.5f,lCashTargetFrame.size.height*0.5f);
			lCounterControl.renderElement.SetFrame( lFontFrame, false );	
			SCTextConfigManager.Instance().ApplyConfigToTextElement( lCounterControl, "top_menu_cash" );
			// The configured size is read back and raised by 2 when switching to Helvetica-Bold,
			// so a configured 14 becomes 16.
			lCounterControl.SetFontWithSize("Helvetica-Bold", lCounterControl.GetFontSize()+ 2 , true);
			// The plus sign is literal: 25 gives "+25" and -25 gives "+-25".
			lCounterControl.SetText(string.Format("+{0}", inCashVal));
			lCounterControl.renderElement.SetIsVisible(true);
			lCounterControl.renderElement.SetZOrder(2);
		
			lCashEle.AddChild( lCounterControl.renderElement, false );
			lCounterControl.renderElement.BringToFront();
			// Released only after the label has been added to the icon and brought to front. The
			// method does not use it again.
			lCounterControl.renderElement.Release();

			int val = 0;
			val = inCashVal;
			// The amount is stored on the element itself, so it stays with the element that the
			// animation carries.
			lCashEle.SetInfo(val);
			
			// Walks from renderElement to the child tagged 1001, then to that child's cash item,
			// takes its touch rect and converts it with GetUIRect. Both children must be present
			// for the chained calls to work.
			CRect lCashTopMenuFrame = SCUserInterfaceManager.Instance().GetUIRect( renderElement.ChildWithTag(1001,false).ChildWithTag( (int)TopMenuItemTag.CashItem ).GetTouchRect() );
			// The destination x is the item's x minus 40% of its width, and y is the item's y with
			// the sign flipped. A converted rect at (600, 20) with width 100 gives (560, -20).
			CPoint lCashDestination = CGeometry.CPointMake( lCashTopMenuFrame.origin.x-(lCashTopMenuFrame.size.width*0.4f),-lCashTopMenuFrame.origin.y);
			float lDistance = CGeometry.CDistanceBetweenPoints( lCashDestination,lCashTargetFrame.origin );
			// The distance is divided by GetCollectAnimDuration(), so that value acts as a speed:
			// a distance of 300 with a value of 600 gives 0.5. Longer trips take longer, and a
			// value of 0 makes the time infinite under float division.
			float time = lDistance/GetCollectAnimDuration();
			
			CBezierCurveMoveAnimation lCashAnim = new CBezierCurveMoveAnimation();
			lCashAnim.Init(time,lCashDestination);
			// The start is delayed by 0.5 on top of the computed travel time, and the cubic in-out
			// ease then shapes the motion.
			lCashAnim.SetDelay(0.5f);
			CEaseBase lCashEase = new CEaseCubicInOut();
			lCashAnim.SetEase(lCashEase);
			lCashAnim.SetHandlerTarget(this);
			// The end selector targets this component, so this class's
			// CashMoveAnimationDidComplete runs first and then forwards to the shared scene.
			lCashAnim.SetAnimationDidEndSelector(new AniamtionHandler(CashMoveAnimationDidComplete));
			lCashEle.AddAnimation(lCashAnim);
			// The sorting layer is set after the animation and the label child have been attached.
			lCashEle.UpdateSortingLayer("CollectionAnimTop", true);
			// Released last, once all setup on the icon is done.
			lCashEle.Release();		
		}

		/// <summary>
		/// Registered by ShowCashCollectingAnimation(CRect) as the end selector. It forwards the
		/// finished element to the shared scene.
		/// </summary>
		public void CashMoveAnimationDidComplete(object inElement)
		{			
			mInterfaceScene.CashMoveAnimationDidComplete(inElement);
		}
		
		public void ShowCoinsCollectingAnimation(Vector3 inCoinPosition, int inCoinVal, CSelector inAnimationEndCallBack = null)
		{
			// Adds false as the third argument, before the callback.
			mInterfaceScene.ShowCoinsCollectingAnimation(inCoinPosition, inCoinVal, false, inAnimationEndCallBack);
		}

		public void ShowCoinsCollectingAnimation(CRect inCoinFrame, int inCoinVal)
		{
			// The CRect overload takes no callback and forwards two arguments.
			mInterfaceScene.ShowCoinsCollectingAnimation(inCoinFrame, inCoinVal);
		}
		
		public void CoinsMoveAnimationDidComplete(object inElement)
		{			
			// Forwards the finished coin element untyped.
			mInterfaceScene.CoinsMoveAnimationDidComplete(inElement);
		}
		
		public void ShowXpCollectingAnimation(Vector3 inXPPos, int inXpVal, bool inShouldPopup = false, float starDelay = 0.0f, CSelector inAnimationEndCallback = null)
		{
			// Adds false as the fifth argument, between starDelay and the callback. The CRect
			// overload below takes no callback.
			mInterfaceScene.ShowXpCollectingAnimation( inXPPos, inXpVal, inShouldPopup, starDelay, false, inAnimationEndCallback );
		}

		public void ShowXpCollectingAnimation(CRect inXpFrame, int inXpVal, bool inShouldPopup = false, float starDelay = 0.0f)
		{
			// inShouldPopup defaults to false and starDelay to 0.0f, the same as in the Vector3
			// overload.
			mInterfaceScene.ShowXpCollectingAnimation(inXpFrame, inXpVal, inShouldPopup, starDelay);
		}

		public void XpMoveAnimationStarted(object inElement)
		{
			// The start callback forwards its element untyped.
			mInterfaceScene.XpMoveAnimationStarted(inElement);
		}

		public void XpMoveAnimationDidComplete(object inElement)
		{
			// Adds null as the second argument.
			mInterfaceScene.XpMoveAnimationDidComplete(inElement, null);
		}

		public void ShowChefHatsUpdateAnimation( int inOperation, int inChefHatsId, int inVal )
		{
			// The operation, chef hats id and value are signed ints passed in order.
			mInterfaceScene.ShowChefHatsUpdateAnimation( inOperation, inChefHatsId, inVal );
		}	
		
		public void ShowChefHatsCollectionAnimation(Vector3 inChefHatsPos, Vector2 inChefHatSize, int inChefHatsId, int inVal, CSelector inAnimationEndCallback = null)
		{
			// The position, size, id and value pass through. The callback defaults to null.
			mInterfaceScene.ShowChefHatsCollectionAnimation( inChefHatsPos, inChefHatSize, inChefHatsId, inVal, inAnimationEndCallback );
		}
		
		public void ChefHatsCollectionMoveAnimationDidEnd( object inObject )
		{
			// The move-end object is forwarded unchanged.
			mInterfaceScene.ChefHatsCollectionMoveAnimationDidEnd( inObject );
		}
		
		public void ShowStandardAndPremiumChefHatCollectionAnimation( int inStdCnt, int inPremCnt , int inTutorialHatCollTag )
		{
			// The standard count, premium count and tutorial tag pass through in that order.
			mInterfaceScene.ShowStandardAndPremiumChefHatCollectionAnimation( inStdCnt, inPremCnt, inTutorialHatCollTag );
		}

		public void StandardAndPremiumChefHatCollectionDidFinish( object inObject )
		{
			// Forwards the finish notification's untyped object.
			mInterfaceScene.StandardAndPremiumChefHatCollectionDidFinish( inObject );
		}

		public	void ShowGoalAchievementAnimation(string inImagePath)
		{
			// Only an image path is passed.
			mInterfaceScene.ShowGoalAchievementAnimation(inImagePath);
		}
		
		public void GoalAchievementMoveAnimationDidComplete(object inElement)
		{
			// The move-complete element is forwarded untyped.
			mInterfaceScene.GoalAchievementMoveAnimationDidComplete(inElement);
		}
		
		public void ShowDailyLoginRewardCollectDialog(uint inType, int inColledCount, bool shouldSetMaterial)
		{
			// The type is unsigned, the count signed, and shouldSetMaterial passes through.
			mInterfaceScene.ShowDailyLoginRewardCollectDialog(inType, inColledCount, shouldSetMaterial);
		}
		
		public void ShowVideoAdRewardCollectDialog(uint inType, int inColledCount, bool isVip=false, bool isAd=false)
		{
			// isVip and isAd default to false.
			mInterfaceScene.ShowVideoAdRewardCollectDialog(inType, inColledCount, isVip, isAd);
		}

		public void ShowVIPMoneyBackDialog(uint inType, int inColledCount,bool isAd=false)
		{
			// isAd defaults to false.
			mInterfaceScene.ShowVIPMoneyBackDialog(inType, inColledCount, isAd);
		}

		public void ShowMysteryGiftCollectDialog( uint inType )
		{
			// Only the unsigned type is passed.
			mInterfaceScene.ShowMysteryGiftCollectDialog(inType);
		}

		public void ShowCollectibleCollectedDialog(uint inType, int inColledCount, bool isDailyLoginBonus = false, 
			bool shouldHideAuto = false , int inAutoHideDuration = 3)
		{
			// shouldHideAuto defaults to false and inAutoHideDuration to 3. The duration only
			// passes through here.
			mInterfaceScene.ShowCollectibleCollectedDialog(inType, inColledCount, isDailyLoginBonus, shouldHideAuto ,inAutoHideDuration );
		}
		
		public void ShowCollectiblesCollectingAnimation(Vector3 inCollectiblePos, uint inEntityId, int inCollectibleVal)
		{
			// The entity id is unsigned and the collected value signed.
			mInterfaceScene.ShowCollectiblesCollectingAnimation(inCollectiblePos, inEntityId ,inCollectibleVal);
		}

		public void CollectiblesMoveAnimationDidComplete(object inElement)
		{
			// Forwards the finished collectible element untyped.
			mInterfaceScene.CollectiblesMoveAnimationDidComplete(inElement);
		}

		public void ShowDecorPointsCollectingAnimation(CPoint inDecorPointPos, int inDecorVal)
		{
			// A CPoint position and a signed value pass through.
			mInterfaceScene.ShowDecorPointsCollectingAnimation( inDecorPointPos, inDecorVal );
		}
		
		public void DecorPointsMoveAnimationDidComplete(object inElement)
		{
			// Forwards the finished decor element untyped.
			mInterfaceScene.DecorPointsMoveAnimationDidComplete(inElement);
		}
		
		public void ShowBoosterPackCollectionAnimation( SCUserBoosterPackInfo inBoosterPackInfo, GameObject inObj )
		{
			// The booster pack info and the GameObject pass through.
			mInterfaceScene.ShowBoosterPackCollectionAnimation( inBoosterPackInfo, inObj );
		}
		
		public void BoosterPackCollectionAnimationDidEnd( object inObject )
		{
			// Forwards the animation end object unchanged.
			mInterfaceScene.BoosterPackCollectionAnimationDidEnd( inObject );
		}

		public void ShowServingsUpgradeDialog( int inSelectedSlot, int inCash, int inServingsCount, int inReductionPercent )
		{
			// Four ints pass in order: selected slot, cash, servings count, reduction percent.
			mInterfaceScene.ShowServingsUpgradeDialog( inSelectedSlot, inCash, inServingsCount, inReductionPercent );
		}
		
		public void ShowSpeedyServiceActiveDialog( int inServiceCount )
		{
			// The service count is a signed int.
			mInterfaceScene.ShowSpeedyServiceActiveDialog(inServiceCount);
		}
		

		public void ShowDailyLoginBonusText()
		{
			// The daily login text has show, hide and two animation callbacks. The FB variant
			// below takes a visibility flag instead.
			mInterfaceScene.ShowDailyLoginBonusText();
		}

		public void ShowFBLoginBonusText(bool show)
		{
			// One flag toggles the FB login bonus text.
			mInterfaceScene.ShowFBLoginBonusText(show);
		}

		public void HideDailyLoginBonusText()
		{
			mInterfaceScene.HideDailyLoginBonusText();
		}

		public void DailyLoginBonusTextEntered()
		{
			// Entered takes no argument, while Exited takes an untyped object.
			mInterfaceScene.DailyLoginBonusTextEntered();
		}
		
		public void DailyLoginBonusTextExited(object inObject)
		{
			mInterfaceScene.DailyLoginBonusTextExited(inObject);
		}

		#endregion
		
		#region miscellaneous
		
		public void ShowStoreElement()
		{
			// Forwards without arguments.
			mInterfaceScene.ShowStoreElement();
		}

		public void ShowTutorialDialogFor(uint inTutorialNumber)
		{
			// The tutorial number is unsigned. HideTutorialDialog below takes none, so it hides
			// whichever dialog is shown.
			mInterfaceScene.ShowTutorialDialogFor(inTutorialNumber);
		}

		public void HideTutorialDialog()
		{
			mInterfaceScene.HideTutorialDialog();
		}

		public void AddAllUILocalNotification()
		{
			// Registers all local notifications in one argument-free call.
			mInterfaceScene.AddAllUILocalNotification();
		}
		
		public void ShowNextLevelScene()
		{	
			// Each scene and dialog from here to the restaurant name dialog forwards without
			// arguments.
			mInterfaceScene.ShowNextLevelScene();	
		}

		public void	ShowOrderDeliverySpecialOfferScene()
		{
			mInterfaceScene.ShowOrderDeliverySpecialOfferScene();	
		}

		public void ShowRestaurantBoardPlacementScene()
		{
			mInterfaceScene.ShowRestaurantBoardPlacementScene();	
		}

		public void	ShowSettingsScene()
		{
			mInterfaceScene.ShowSettingsScene();
		}

		public void	ShowChangeLanguageScene()
		{
			mInterfaceScene.ShowChangeLanguageScene();
		}

		public void	ShowLocalNotificationSelectionDialog()
		{
			mInterfaceScene.ShowLocalNotificationSelectionDialog();
		}
		
		public void	ShowProfileVisitorDialog()
		{
			mInterfaceScene.ShowProfileVisitorDialog();
		}
		
		public void AskUserToEnterRestaurantName()
		{
			mInterfaceScene.AskUserToEnterRestaurantName();
		}

		public void ShowChangeRestaurantNameDialog(bool shouldCloseDlgForOutsideTap )
		{
			// The flag says whether an outside tap closes the dialog.
			mInterfaceScene.ShowChangeRestaurantNameDialog(shouldCloseDlgForOutsideTap);
		}

		public void RefreshWoodenCabinetScene()
		{
			// Refreshes the cabinet scene in place.
			mInterfaceScene.RefreshWoodenCabinetScene();
		}

		public bool IsShowingSocialScene()
		{
			// Both IsShowing queries return the shared scene's bool unchanged.
			return mInterfaceScene.IsShowingSocialScene();		
		}

		public bool IsShowingChefCircleScene()
		{
			return mInterfaceScene.IsShowingChefCircleScene();
		}

		public void ShowGamePlayMode()
		{
			// Switches to play mode without arguments.
			mInterfaceScene.ShowGamePlayMode();	
		}

		public void ShowRecipeSceneClose( bool inState)
		{
			// The recipe scene, order view and chef circle flags each drive one close or highlight
			// state.
			mInterfaceScene.ShowRecipeSceneClose( inState );		
		}

		public void HighlightRecipeSceneIngredients( bool inState )
		{
			mInterfaceScene.HighlightRecipeSceneIngredients( inState );
		}

		public void ShowOrderViewClose( bool inState)
		{
			mInterfaceScene.ShowOrderViewClose( inState );
		}

		public void HighlightOrderViewOrders( bool inState )
		{
			mInterfaceScene.HighlightOrderViewOrders( inState );
		}

		public void ShowChefCircleSceneClose( bool inState )
		{
			mInterfaceScene.ShowChefCircleSceneClose( inState );
		}

		public void ShowHelpButton(bool inState, bool shouldAniamte = false)
		{
			// shouldAniamte defaults to false. The name is kept as declared.
			mInterfaceScene.ShowHelpButton( inState , shouldAniamte);
		}

		public	void  CheckAndShowCommunityEventTruckButton()
		{
			// The community truck button check forwards, and its hide-animation callback below
			// passes an untyped object.
			mInterfaceScene.CheckAndShowCommunityEventTruckButton();
		}

		public void CommunityEventTruckHideBtnAnimDidEnd(object inObject)	
		{
			mInterfaceScene.CommunityEventTruckHideBtnAnimDidEnd(inObject);
		}

		public void CaterTruckButtonDidArrive(object inObject)
		{
			// The arrive and hide callbacks for the cater truck button each forward their object.
			mInterfaceScene.CaterTruckButtonDidArrive(inObject);

		}

		public void CaterTruckHideBtnAnimDidEnd (object inObject)
		{
			mInterfaceScene.CaterTruckHideBtnAnimDidEnd(inObject);
		}


		public void	CheckAndShowFBShareButton (bool inAnimate){
			// inAnimate has no default here.
			mInterfaceScene.CheckAndShowFBShareButton ( inAnimate );
		}
		
		public void FBShareButtonHideAnimDidEnd( object inObject)
		{
			// Forwards the hide-animation object unchanged.
			mInterfaceScene.FBShareButtonHideAnimDidEnd( inObject );
		}

		/// <summary>
		/// The body is empty, so the flag is ignored.
		/// </summary>
		public void BringSocialButtonToFront(  bool inState )
		{
		}

		/// <summary>
		/// The body is empty, so the flag is ignored.
		/// </summary>
		public void BringRedesignButtonToFront(  bool inState )
		{
		}

		public void ShowSocialControlWithUIAnimation()
		{
			// Forwards without arguments.
			mInterfaceScene.ShowSocialControlWithUIAnimation();	
		}

		public void ShowBottomRightButtonsForTutorials(bool inState)
		{
			// A single flag sets the tutorial-specific visibility.
			mInterfaceScene.ShowBottomRightButtonsForTutorials(inState);
		}
		
		public bool IsShowingAnyDialog()
		{
			// Returns the shared scene's bool unchanged.
			return mInterfaceScene.IsShowingAnyDialog();
		}
		
		
		/*-----------------Catering Event Methods------------------*/

		public void CloseCateringUISceneForEventCompletion()
		{
			// The three catering event actions forward without arguments.
			mInterfaceScene.CloseCateringUISceneForEventCompletion();
		}

		public void ExtendCateringEventTime()
		{
			mInterfaceScene.ExtendCateringEventTime();
		}

		public void CancelCateringOrderEvent()
		{
			mInterfaceScene.CancelCateringOrderEvent();
		}
			
		//-----------Buy Button Actions---------------
		public void PurchaseGoodyPack()
		{
			// The purchase actions and their matching animations are four separate calls.
			mInterfaceScene.PurchaseGoodyPack();
		}

		public void PurchaseChefHatsPack()
		{
			mInterfaceScene.PurchaseChefHatsPack();
		}

		public void ShowGoodyPackPurchaseAnimation()
		{
			mInterfaceScene.ShowGoodyPackPurchaseAnimation();
		}

		public void ShowChefHatsPurchaseAnimation()
		{
			mInterfaceScene.ShowChefHatsPurchaseAnimation();
		}	

		public void CheckAndShowFacebookLoginDialogForFirstHelpReq()
		{
			// Unlike ShowFacebookLoginDialogForFirstHelpReq, this leaves the decision to show the
			// dialog to the shared scene.
			mInterfaceScene.CheckAndShowFacebookLoginDialogForFirstHelpReq();		
		}

		public void CloseCateringCompletionDialog()
		{
			// Forwards without arguments.
			mInterfaceScene.CloseCateringCompletionDialog();		
		}
		
		public void ShowStaffsSceneBottomPanel()
		{
			// Shows only the staffs bottom panel.
			mInterfaceScene.ShowStaffsSceneBottomPanel();
		}

		public void CheckAndShowIngredientSceneVideoAd()
		{
			// The video ad check returns nothing.
			mInterfaceScene.CheckAndShowIngredientSceneVideoAd();
		}

		public void ShowTalkTousUnreadCountOverIcon(int unReadCount)
		{
			// The unread count is a signed int passed as is.
			mInterfaceScene.ShowTalkTousUnreadCountOverIcon(unReadCount);
		}
		
		public bool ShowAndroidGiftDialog() {
			// Returns the shared scene's bool unchanged.
			return mInterfaceScene.ShowAndroidGiftDialog();
		}

		private void displayAndroidGiftDialog(){
			// Private, and it forwards to the identically named lowercase method.
			mInterfaceScene.displayAndroidGiftDialog();
		}
		
		public void ShowOverlayMessage(string inMessage)
		{
			// The message string is passed through. Hiding takes no argument.
			mInterfaceScene.ShowOverlayMessage(inMessage);
		}

		public void HideOverlayMessage()
		{
			mInterfaceScene.HideOverlayMessage();	
		}

		#endregion

		#region InApp Collect Dialog
		
		public void CheckAndShowInAppCollectDialog()
		{
			// The CheckAndShow form and the direct Show form below are separate calls.
			mInterfaceScene.CheckAndShowInAppCollectDialog();
		}
		
		public void ShowInAppCollectDialog()
		{
			mInterfaceScene.ShowInAppCollectDialog();
		}

		#endregion
		
		#region Event Sync Changes
		public void CheckAndShowCommunityTruckEvent()
		{
			// Forwards without arguments.
			mInterfaceScene.CheckAndShowCommunityTruckEvent();
		}
		#endregion
		
		#region Daily calendar Life Skill Control
		public void ShowDailyCalendarScene()
		{
			// The daily calendar scenes and their coming soon variants each have their own show
			// and close calls.
			mInterfaceScene.ShowDailyCalendarScene();
		}
		
		public void ShowDailyCalendarCmngSoonScene()
		{
			mInterfaceScene.ShowDailyCalendarCmngSoonScene();
		}	
		
		public void CloseDailyCalendarScene()
		{
			mInterfaceScene.CloseDailyCalendarScene();
		}
		
		public void CloseDailyCalendarCmngSoonScene()
		{
			mInterfaceScene.CloseDailyCalendarCmngSoonScene();
		}	

		public void RefreshDailyCalendarScene()
		{
			// Refreshes the calendar scene in place.
			mInterfaceScene.RefreshDailyCalendarScene();
		}

		public void ShowDailyCalendarEventCompletedDialog()
		{
			// The completed and failure dialogs forward without arguments.
			mInterfaceScene.ShowDailyCalendarEventCompletedDialog();
		}

		public void ShowSCDailyCalendarEventFailureDialog()
		{
			mInterfaceScene.ShowSCDailyCalendarEventFailureDialog();
		}

		public void ShowDlyCalRewardRedeemScene(bool shouldAnimate = true)
		{
			// shouldAnimate defaults to true.
			mInterfaceScene.ShowDlyCalRewardRedeemScene(shouldAnimate);
		}

		public bool IsShowingDailyCalendarBriefScene( )
		{
			// Returns the shared scene's bool unchanged.
			return mInterfaceScene.IsShowingDailyCalendarBriefScene();		
		}

		public void ShowDailyCalendarBriefScene()
		{
			// The brief and goal completed scenes forward without arguments.
			mInterfaceScene.ShowDailyCalendarBriefScene();
		}
		
		public void ShowDailyCalendarGoalCompletedScene()
		{
			mInterfaceScene.ShowDailyCalendarGoalCompletedScene();
		}
		
		public void ShowDailyCalendarGoalScene(bool inShouldAnimate = true)
		{
			// inShouldAnimate defaults to true.
			mInterfaceScene.ShowDailyCalendarGoalScene(inShouldAnimate);
		}
		
		public void ShowDailyCalendarRedeemCropRewardDialog()
		{
			// The redeem and share dialogs forward without arguments.
			mInterfaceScene.ShowDailyCalendarRedeemCropRewardDialog();
		}
		
		public void ShowDailyCalendarShareYourSuccessDialog()
		{
			mInterfaceScene.ShowDailyCalendarShareYourSuccessDialog();
		}

		public	void	ShowChristmasGiftDialog(SCRewardInfo inRewardInfo)
		{
			// The reward info object passes through.
			mInterfaceScene.ShowChristmasGiftDialog(inRewardInfo);
		}
		
		public	void	DailyCalendarEventRewardCollectionEnded(object inObject)
		{
			// Forwards the reward collection end object untyped.
			mInterfaceScene.DailyCalendarEventRewardCollectionEnded(inObject);
		}
		
		public void HideDailyCalendarSceneFadeBg()
		{
			// Hides only the fade background.
			mInterfaceScene.HideDailyCalendarSceneFadeBg();
		}

		public void CloseAllDailyCalendarMainScenes()
		{
			// The two close-all calls cover the main scenes and the goal completed scene
			// separately.
			mInterfaceScene.CloseAllDailyCalendarMainScenes();
		}
		
		public void CloseAllDailyCalendarGoalCompletedScene()
		{
			mInterfaceScene.CloseAllDailyCalendarGoalCompletedScene();
		}

		public void PurchasedDailyCalendarKey()
		{
			// Forwards the key purchase notification.
			mInterfaceScene.PurchasedDailyCalendarKey();
		}

		#endregion
		
		#region Academy_UI
		
		public void	ShowAcademyUIeScene(AcademyUITabNames inTabName = AcademyUITabNames.eAcademyUITabChef)
		{
			// The public name ShowAcademyUIeScene forwards to ShowAcademyUIScene. The default tab
			// is eAcademyUITabChef.
			mInterfaceScene.ShowAcademyUIScene(inTabName);
		}

		public	void ShowAcademyTrainingCompletedDialog(int inEntityID)
		{
			// The entity id is a signed int. The progress dialog below takes none.
			mInterfaceScene.ShowAcademyTrainingCompletedDialog(inEntityID);
		}
		public	void 	ShowAcademyTrainingProgressDialog()
		{
			mInterfaceScene.ShowAcademyTrainingProgressDialog();
		}
		#endregion

		#region WorkShopUI
		public	void	ShowWorkshopUpgradeCompleteDialog(int inEntityID)
		{
			// The entity id is a signed int. The progress dialog below takes none.
			mInterfaceScene.ShowWorkshopUpgradeCompleteDialog(inEntityID);
		}
		public	void 	ShowWorkshopUpgardeProgressDialog()
		{
			mInterfaceScene.ShowWorkshopUpgardeProgressDialog();		
		}
		public	void 	ShowWorkshopUIScene(WorkshopUITabNames inTabName = WorkshopUITabNames.eWorkshopUITabAppliance)
		{
			// The default tab is eWorkshopUITabAppliance.
			mInterfaceScene.ShowWorkshopUIScene( inTabName );
		}
		#endregion	

		public void CheckAndShowAppleMusic (bool isLaunch)
		{
			// The launch flag passes through.
			mInterfaceScene.CheckAndShowAppleMusic (isLaunch);
		}

		public void ShowAppleMusicAccessDialog ()
		{
			// Forwards without arguments.
			mInterfaceScene.ShowAppleMusicAccessDialog();
		}

		#region EnvPackBackyardUnlocksPackControl
		
		public void ShowRecommendedPopupScene(string inReourceId, string inResourceName, string inResourceArtworkURL)
		{
			// Three strings pass in order: resource id, name and artwork URL. Nothing is fetched
			// here.
			mInterfaceScene.ShowRecommendedPopupScene( inReourceId, inResourceName, inResourceArtworkURL );
		}	
		#endregion EnvPackBackyardUnlocksPackControl

		#region Specil Offer Control
		public void ShowSpecialOfferDialog(bool isAcademyOffer)
		{
			// One flag marks the offer as the academy one.
			mInterfaceScene.ShowSpecialOfferDialog(isAcademyOffer);
		}	
		#endregion Specil Offer Control

		#region TelraRa
		public void ShowTelraRaIntroDialog()
		{
			// The intro, in-app and active dialogs take no arguments.
			mInterfaceScene.ShowTelraRaIntroDialog();
		}	

		public void ShowTelraRaInAppScene()
		{
			mInterfaceScene.ShowTelraRaInAppScene();
		}	

		public void ShowTelraRaConfirmationDialog( SCTelraRaInfo inTelraRaInfo )
		{
			// The confirmation, success and terms dialogs each pass the same SCTelraRaInfo type
			// through.
			mInterfaceScene.ShowTelraRaConfirmationDialog( inTelraRaInfo );
		}	

		public void ShowTelraRaPurchaseSuccessDialog( SCTelraRaInfo inTelraRaInfo )
		{
			mInterfaceScene.ShowTelraRaPurchaseSuccessDialog( inTelraRaInfo );
		}	

		public void ShowTelraRaActiveDialog()
		{
			mInterfaceScene.ShowTelraRaActiveDialog();
		}	

		public void ShowTelraRaTermsAndConditionsDialog( SCTelraRaInfo inTelraRaInfo )
		{
			mInterfaceScene.ShowTelraRaTermsAndConditionsDialog( inTelraRaInfo );
		}

		public void UpdatePILStatusPanel()
		{
			// Refreshes the PIL status panel without arguments.
			mInterfaceScene.UpdatePILStatusPanel();
		}
		#endregion TelraRa

		#region Rev Chef Challenge
		public void ShowRevChefChallengeRewardInfoScene()
		{
			// Forwards without arguments.
			mInterfaceScene.ShowRevChefChallengeRewardInfoScene();
		}
		#endregion Rev Chef Challenge
	}
}

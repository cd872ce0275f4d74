/*
 * Runs an in-app store dialog in which tabs choose a category, ShowAvailablePacks fills up to six
 * cells from that category's config manager, and a cell tap comes back through SelectedObject into
 * RequestToBuyPack. Real-money tabs pass a product id to SCInappPurchaseManager. Goodies and chef
 * hats are paid for with in-game cash inside this class, then saved and reported to analytics.
 * mPreviousTab holds the current tab, and the purchase and display code branches on it. ShowScene
 * is the entry point: it generates offer packs, sets texts and tab visibility, then selects a tab.
 * While the scene lives, the purchase manager can call back into RefreshItems.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using Neuron;

namespace StarChef
{
	/// <summary>
	/// Serves as the SelectableViewDelegate of every cell in mInAppViewCellsArr, so cell taps
	/// arrive in SelectedObject.
	/// </summary>
	public class InAppPurchaseScene : DialogScene, SelectableViewDelegate
	{
		/// <summary>
		/// Slot i of a tab's pack list is shown in cell i, so the array needs at least
		/// InAppSceneMaxSlots entries for ShowAvailablePacks. BuyChefHats and RefreshGoodiesCount
		/// also read cell 0.
		/// </summary>
		public InAppScrollViewCell[] mInAppViewCellsArr;
		public TabControl mIAPTabControl;
		public Text mPacksHeaderNameText;
		public Text mFBAddText;	
		
		/// <summary>
		/// Holds the tab set by the latest SelectTab call, not an earlier one. RequestToBuyPack,
		/// ShowAvailablePacks, CheckForFBFriendAddText and RefreshGoodiesCount all branch on it.
		/// </summary>
		private SCInAppTabNames mPreviousTab;
		/// <summary>
		/// Used as the index into the starter pack id list, and with one added as the pack slot in
		/// the individual in-app analytics events. Awake and OnDestroy set it to 0.
		/// </summary>
		private uint mTappedPackIndex;
		/// <summary>
		/// Holds the goodies amount from the last successful BuyGoodies until
		/// ShowGoodyPurchaseAnimation plays it and resets it to 0.
		/// </summary>
		private int mGoodyPackValue;	
		/// <summary>
		/// This field, mChefHatsId and mChefHatSize hold the last chef hats purchase until
		/// ShowChefHatsPurchaseAnimation plays it.
		/// </summary>
		private int mChefHatsValue;
		private int mChefHatsId;
		private Vector2 mChefHatSize;

		/// <summary>
		/// Controls whether store should take tap.
		/// </summary>
		private bool mShouldTakeTap;
		/// <summary>
		/// ShowScene runs the personal offer check only while this is true and then clears it.
		/// Start sets it to true.
		/// </summary>
		private bool mCheckForPersonalOfferPack;
		/// <summary>
		/// Store item from the last tapped cell. RequestToBuyPack, BuyGoodies and BuyChefHats cast
		/// it to the store type of mPreviousTab, so it has to come from a cell of the current tab.
		/// </summary>
		object mSelectedIAPObj;
		/// <summary>
		/// ShowAvailablePacks walks exactly this many slots and hides cells past the end of the
		/// pack list.
		/// </summary>
		private const int InAppSceneMaxSlots = 6; // Maximum number of items shown on one IAP page.

		/// <summary>
		/// HideVIPInfo fades this text out five seconds after Start.
		/// </summary>
		public Text mVIPInfoTxt;
		
		public override void Awake()
		{
			base.Awake();
			mShouldTakeTap = false;
			mTappedPackIndex = 0;
			mGoodyPackValue = 0;
			mChefHatsValue = 0;
			mChefHatsId = 0;
			// Registers RefreshItems as the purchase manager's refresh callback. OnDestroy clears
			// the registration by passing nulls.
			SCInappPurchaseManager.Instance.SetRefreshTargetWithSelector( this, new CSelector( RefreshItems ) );
		}
		
		private void Start()
		{
			mCheckForPersonalOfferPack = true;
			// Tab taps go to OnTabSelected, which goes on to SelectTab.
			mIAPTabControl.OnTabSelectedCallBack += OnTabSelected;

			for( int i = 0; i < mInAppViewCellsArr.Length; i++ )
			{
				// Each cell reports its taps to SelectedObject on this scene.
				mInAppViewCellsArr[i].SetDelegate( this );
			}
			// Starts the delayed fade of the VIP text, with a wait of 5 seconds.
			StartCoroutine(HideVIPInfo(mVIPInfoTxt.gameObject, 5));

		}

		/// <summary>
		/// Waits t seconds, then tweens a value from 1 to 0 over one second with linear easing,
		/// passing each step to SetAlpha on the object.
		/// </summary>
		private IEnumerator HideVIPInfo(GameObject obj, float t){
			yield return new WaitForSeconds(t);
			LeanTween.value(1, 0, 1).setEase(LeanTweenType.linear).setOnUpdate((float val)=>{
				obj.SetAlpha(val);
			});
		}
		
		public override void OnDestroy()
		{
			// Resets the tab and tap state and removes the refresh callback before base cleanup
			// runs.
			mPreviousTab = SCInAppTabNames.eSCInAppTabCash;
			mShouldTakeTap = false;
			mTappedPackIndex = 0;
			SCInappPurchaseManager.Instance.SetRefreshTargetWithSelector( null, null );
			base.OnDestroy();
		}

		public void ShowScene( SCInAppTabNames selectedTab )
		{
			// The offer-pack checks run before InitializeInAppScene and SelectTab, so
			// ShowAvailablePacks reads the pack lists after any generation. Unlike the personal
			// offer check, the combo check runs on every ShowScene call.
			if( mCheckForPersonalOfferPack )
			{
				// Check if Personal Offer pack should be created.
				SCOfferManager.Instance.CheckAndGeneratePersonalOfferPack();
				
				// Dont need to make subsequent calls to CheckAndGeneratePersonalOfferPack
				mCheckForPersonalOfferPack = false;
			}
			
			// Check and create combo offer pack.
			SCOfferManager.Instance.CheckAndGenerateComboOfferPack();
		
			InitializeInAppScene();
			
			SelectTab( selectedTab );
		}
		
		/// <summary>
		/// Clears cell selection, records the tab, highlights it, then refills the cells and
		/// updates the friend text for that tab. Calling it with the tab already shown just
		/// refreshes that tab.
		/// </summary>
		public void SelectTab( SCInAppTabNames inSelectedTab, bool inShouldSelect = true )
		{
			UnSelectIAPCells();
			mPreviousTab = inSelectedTab;
			// The tab enum value is used directly as the TabControl index, so enum order must
			// match the order of the tab buttons.
			mIAPTabControl.HighlightTab((int)mPreviousTab);
		
			ShowAvailablePacks();
		
			CheckForFBFriendAddText();
		}
		
		/// <summary>
		/// Sets the localized header, Facebook friend and VIP texts, shifts the layout on iPhone X,
		/// and decides which tab buttons are visible.
		/// </summary>
		public void InitializeInAppScene()
		{
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mPacksHeaderNameText, 
			                                                        "inapp_scene_packs_header",
			                                                        false, 
			                                                        true,
			                                                        false);

			SCTextConfigManager.Instance().ApplyTextToTextComponent(mFBAddText, 
			                                                        "inapp_scene_fb_frd_add",
			                                                        false);

			mVIPInfoTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("TMP_VIPTIME_IAP"));


		
			// On iPhone X the dialog moves up 7 units and mBackBGGO moves down 7 units, both in
			// local coordinates.
			if( SCUtilities.IsDeviceIPhoneX() )
			{
				Vector3 pos = this.gameObject.transform.localPosition;
				pos.y += 7.0f;
				this.gameObject.transform.localPosition = pos;
				pos = mBackBGGO.transform.localPosition;
				pos.y -=7.0f;
				mBackBGGO.transform.localPosition = pos;
			}
		
			if( mFBAddText != null )
			{
				// The text is shown only at or above the last goodies max-limit level while the
				// Facebook-friend limit raise cannot yet be used. Otherwise it is hidden.
				int fbFriendCount = SCFriendInfoManager.Instance.GetFacebookFriendCount();
				int requiredFriendCount =  SCGameVariablesConfigManager.Instance().GetFBFrdCntToIncGodyMaxLmt();
				int maxLimitLevel = (int)SCGameVariablesConfigManager.Instance().GetLastGoodiesMaxLimitLevel();
				int currentLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			
				if( currentLevel >= maxLimitLevel && !SCUserDetailsManager.Instance.CanUseFBFriendAddGodyMaxLimit() )
				{
					// The shortfall picks the key and fills it in. For example, 5 required friends
					// and 4 present gives 1, so the singular key is used; 3 present gives 2, so
					// the plural key is formatted with 2.
					string text = CLocalizationManager.Instance().GetLocalizedStringForKey( requiredFriendCount - fbFriendCount == 1 ? "FB_FRD_ADD_SNGL" : "FB_FRD_ADD" );
					mFBAddText.SetText( CUtilities.CStringWithFormat( text, ( requiredFriendCount - fbFriendCount ) ));
				}
				else
				{
					mFBAddText.gameObject.SetActive( false );
				}
			}
		
			// Check if we should show chef hats tab.
			if( SCUserDetailsManager.Instance.GetCurrentLevelNumber() < SCGameVariablesConfigManager.Instance().GetChefHatsLevel() )
			{
				// The chef hats tab button is hidden below GetChefHatsLevel and shown at or above
				// it. With level 10 required, level 9 hides it and level 10 shows it.
				mIAPTabControl.mTabButtons[( int )SCInAppTabNames.eSCInAppTabChefHats].gameObject.SetActive( false );
			}
			else
			{
				mIAPTabControl.mTabButtons[( int )SCInAppTabNames.eSCInAppTabChefHats].gameObject.SetActive( true );
			}
		
			// The combo offer tab button is hidden on every call, regardless of level.
			mIAPTabControl.mTabButtons[( int )SCInAppTabNames.eSCInAppTabComboOfferPack].gameObject.SetActive( false );
		}
		
		/// <summary>
		/// Plays the tap sound, then branches on the current tab. Real-money tabs start a store
		/// purchase only when none is in progress and then refill the cells. Goodies and chef hats
		/// either show a confirm alert or buy at once with cash.
		/// </summary>
		private void RequestToBuyPack(object target)
		{
			SCInappPurchaseManager inappManager = SCInappPurchaseManager.Instance;
		
			// Play button tap sfx
			SCAudioManager.SC_PLAY_SFX( "tap" );
		
			switch( mPreviousTab )
			{
			case SCInAppTabNames.eSCInAppTabCash:
			{
				// While a purchase is running, a tap on this tab does nothing.
				if( !inappManager.IsPurchasing() )
				{
					// A direct cast throws InvalidCastException if the selected item is another
					// store type, so the tap must come from a cash-tab cell.
					SCCashStore targetCashStore = (SCCashStore)mSelectedIAPObj;

					if (targetCashStore != null)
					{
						string productStoreId = targetCashStore.GetCashStoreID();
					
						string analyticsPackName = inappManager.GetProductPackName( productStoreId );
						SCEventManager.Instance.SendInAppStorePackTappedEvent(1, analyticsPackName);
					
						inappManager.BuyProductWithId( productStoreId, 1 );
					    // Refills the cells after the purchase starts, so they get the
					    // mShouldTakeTap that FetchAllInAppPacks computes at that moment.
					    ShowAvailablePacks();
					}
				}
			}
				break;
			
			case SCInAppTabNames.eSCInAppTabCoins:
			{
				if( !inappManager.IsPurchasing() )
				{
					SCCoinStore targetCoinStore = (SCCoinStore)mSelectedIAPObj;
				
					if (targetCoinStore != null)
					{
						string productStoreId = targetCoinStore.GetCoinStoreID();
					
						string analyticsPackName = inappManager.GetProductPackName( productStoreId );
						SCEventManager.Instance.SendInAppStorePackTappedEvent(2, analyticsPackName);
					
						inappManager.BuyProductWithId( productStoreId, 2 );
					    ShowAvailablePacks();
					}
				}
			}
			break;
			
			case SCInAppTabNames.eSCInAppTabTrade:		
			{
				string alertTitle = CLocalizationManager.Instance().GetLocalizedStringForKey( "GODY_PUR_HDR" );
				string alertText = CLocalizationManager.Instance().GetLocalizedStringForKey( "GODY_PUR_DESC" );
				string okButtonText = CLocalizationManager.Instance().GetLocalizedStringForKey( "OK" );
				string cancelButtonText = CLocalizationManager.Instance().GetLocalizedStringForKey( "CANCEL" );

				// The confirm alert is skipped and goodies are bought at once only when the config
				// hides the alert and the user has already made an in-app purchase. In any other
				// case the alert with id 161 is shown instead.
				if( !SCGameVariablesConfigManager.Instance().GetHideInAppGoodyPurchaseAlert() )
				{
					SCUtilities.ShowAlertDialogForStringOKCancel( alertTitle, alertText, 161, okButtonText, cancelButtonText);

				}
				else if( !SCUserDetailsManager.Instance.HasMadeInApp() )
				{
					SCUtilities.ShowAlertDialogForStringOKCancel( alertTitle, alertText, 161, okButtonText, cancelButtonText);
				}
				else
				{
					BuyGoodies();
				}
			}
				break;

			case SCInAppTabNames.eSCInAppTabChefHats:	
			{
				string alertTitle = CLocalizationManager.Instance().GetLocalizedStringForKey( "CHF_HATS_PUR_HDR" );
				string alertText = CLocalizationManager.Instance().GetLocalizedStringForKey( "CHF_HATS_PUR_DESC" );					
				string okButtonText = CLocalizationManager.Instance().GetLocalizedStringForKey( "OK" );
				string cancelButtonText = CLocalizationManager.Instance().GetLocalizedStringForKey( "CANCEL" );

				// Chef hats read the same GetHideInAppGoodyPurchaseAlert flag as goodies, so one
				// setting controls both alerts.
				if( !SCGameVariablesConfigManager.Instance().GetHideInAppGoodyPurchaseAlert() )
				{
					SCUtilities.ShowAlertDialogForStringOKCancel( alertTitle, alertText, 166, okButtonText, cancelButtonText);
				}
				else if( !SCUserDetailsManager.Instance.HasMadeInApp() )
				{
					SCUtilities.ShowAlertDialogForStringOKCancel( alertTitle, alertText, 166, okButtonText, cancelButtonText);
				}
				else
				{
					BuyChefHats();
				}
			}
				break;
			
			case SCInAppTabNames.eSCInAppTabOfferPacks:
			{
				if( !inappManager.IsPurchasing() )
				{
					SCOfferStore targetOfferStore = ( SCOfferStore )mSelectedIAPObj;
					string productStoreId = targetOfferStore.GetOfferStoreID();
					// Only a non-empty store id starts a purchase.
					if( productStoreId.Length > 0 )
					{
						inappManager.BuyProductWithId( productStoreId, 5 );
					    ShowAvailablePacks();
					}
				}
			}
				break;
					
			case SCInAppTabNames.eSCInAppTabStarterPack:
			{
				if( !inappManager.IsPurchasing() )
				{
					List<string> availablePackIds = SCInAppOfferConfigManager.Instance.GetAvailablePackIds();
					// The starter pack is looked up by mTappedPackIndex in the starter id list,
					// not taken from mSelectedIAPObj. The index must be below that list's count.
					SCOfferStore targetOfferStore = SCInAppOfferConfigManager.Instance.GetOfferStoreDetailsForID( availablePackIds[( int )mTappedPackIndex] );
				
					if (targetOfferStore != null)
					{
						string productStoreId = targetOfferStore.GetOfferStoreID();
					
						string analyticsPackName = inappManager.GetProductPackName( productStoreId );
						SCEventManager.Instance.SendInAppStorePackTappedEvent( 2, analyticsPackName );
					
						inappManager.BuyProductWithId( productStoreId, 3 );
					    ShowAvailablePacks();
					}
				}
			}
			break;

			case SCInAppTabNames.eSCInAppTabComboOfferPack:
			{
				if( !inappManager.IsPurchasing() )
				{
					SCUserOfferStore targetUserOfferStore = SCUserDetailsManager.Instance.GetComboOfferPack();
					string productStoreId = targetUserOfferStore.GetOfferStoreID();
					if( productStoreId.Length > 0 )
					{
						// The user's combo pack is marked as purchasing before BuyProductWithId
						// runs.
						targetUserOfferStore.SetPurchasing( true );
						// Set purchase type as combo offer pack.
						inappManager.BuyProductWithId( productStoreId, 8 );
					    ShowAvailablePacks();
					}
				}
			}
			break;

			default: break;
			}
		}
		
		/// <summary>
		/// Public entry point that runs the same cash purchase RequestToBuyPack uses when no alert
		/// is needed.
		/// </summary>
		public void BuyGoodyPack()
		{
			BuyGoodies();
		}
		
		/// <summary>
		/// Public entry point for the chef hats cash purchase.
		/// </summary>
		public void BuyChefHatsPack()
		{
			BuyChefHats();
		}
		
		/// <summary>
		/// Animates the amount stored by the last BuyGoodies, then resets it to 0. A second call
		/// with no new purchase animates 0.
		/// </summary>
		public void ShowGoodyPurchaseAnimation()
		{
			SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
			userInterfaceScene.ShowGoodiesCollectionAnimation( mGoodyPackValue );
			mGoodyPackValue = 0;
		}
		
		public void ShowChefHatsPurchaseAnimation()
		{
			SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
			// The animation starts at Vector3.zero and uses the cell image size saved in
			// BuyChefHats.
			userInterfaceScene.ShowChefHatsCollectionAnimation( Vector3.zero, mChefHatSize, mChefHatsId, mChefHatsValue, null );
			mChefHatsId = 0;
			mChefHatsValue = 0;
		}
		
		private void BuyGoodies()
		{
			SCGoodieStore targetGoodieStore = ( SCGoodieStore )mSelectedIAPObj;
			
			if( targetGoodieStore != null )
			{
				// GetGoodieCount takes the user's level number, so the pack size depends on level.
				// A count of 0 turns the tap into a max-limit upgrade.
				uint currentLevelGoodyCount = SCUserDetailsManager.Instance.GetCurrentUserLevelNumber();
				uint goodyCount = ( uint )targetGoodieStore.GetGoodieCount( currentLevelGoodyCount );
				if( goodyCount > 0 )
				{
					uint goodyDiscount = ( uint )targetGoodieStore.GetGoodieDiscount();
					// The discount percent is added as a bonus, and the double result is
					// truncated. For example, 200 goodies with 25 gives 200 * 1.25 = 250; 3
					// goodies with 15 gives 3.45, which becomes 3.
					uint purchasedGoodyCount = ( uint )( goodyCount * ( 1 + ( goodyDiscount / 100.0 ) ) );
				
					// Cash equal to the cost is enough. With less cash the view switches to the
					// cash tab and nothing is bought.
					if( SCUserDetailsManager.Instance.GetCashCount() >= targetGoodieStore.GetGoodieCost() )
					{
						//send analytics for innapp purchase
						SCEventManager.Instance.SendIndividualInAppEvents( 3,( ( int )mTappedPackIndex + 1 ), SCUserDetailsManager.Instance.GetGoodiesCount(),SCUserDetailsManager.Instance.GetCashCount());
						
						string popupMessage = CLocalizationManager.Instance().GetLocalizedStringForKey( "ADDING_TO_PROFILE" );
						// {0:n0} adds thousands separators for the current culture, so 1500 prints
						// as "1,500 Goodies" under an English culture.
						popupMessage = CUtilities.CStringWithFormat( popupMessage , string.Format("{0:n0} Goodies", 	purchasedGoodyCount) );
						SCUtilities.ShowAlertDialogForString( "PURCHASE_SUCCESSFUL", popupMessage, 165, "OK",string.Empty);
						// Goodies are added, cash is spent and the amount is stored for the
						// animation, all before the state is saved.
						SCUserDetailsManager.Instance.AddToPurchasedGoodies( ( int )purchasedGoodyCount );
				
						SCUserDetailsManager.Instance.SpendCash( (int)targetGoodieStore.GetGoodieCost(), true );
						mGoodyPackValue = ( int )purchasedGoodyCount;
				
						SCAudioManager.SC_PLAY_SFX( "sfx_instant_complete" );
					
						// Save the current state
						SCUserStateManager.Instance.SaveUserStateForPlayer();
					
						// Send user cash spending related analytics events.
						string productStoreId = targetGoodieStore.GetGoodieStoreID();
						SCEventManager.Instance.SendVirtualItemPurchaseEvent( productStoreId, SCEventNames.VIRTUAL_CURRENCY_CASH, (int)targetGoodieStore.GetGoodieCost(), 1 );
						SCEventManager.Instance.SendSimplePurchaseEvent( 12, productStoreId );
						SCEventManager.Instance.SendCashSinksByLevelEvent( 1, (int)targetGoodieStore.GetGoodieCost() );
					}
					else
					{
						SelectTab( SCInAppTabNames.eSCInAppTabCash );
					}
				}
				else
				{
					UpgradeGoodiesMaxCount();
				}
			}
		}
		
		/// <summary>
		/// Same flow as BuyGoodies, except the hat count does not depend on level. A zero count
		/// does nothing rather than offering an upgrade.
		/// </summary>
		public void BuyChefHats()
		{
			SCChefHatsStore targetChefHatsStore = ( SCChefHatsStore )mSelectedIAPObj;
			if( targetChefHatsStore != null )
			{
				uint chefHatsCount = targetChefHatsStore.GetChefHatsCount();
				if( chefHatsCount > 0 )
				{
					uint hatsDiscount = targetChefHatsStore.GetChefHatsDiscount();
					// Same truncated bonus as goodies: 10 hats with 50 gives 10 * 1.5 = 15.
					uint purchasedChefHatsCount = ( uint )( chefHatsCount * ( 1 + ( hatsDiscount / 100.0 ) ) );
				
					if( SCUserDetailsManager.Instance.GetCashCount() >= targetChefHatsStore.GetChefHatsCost() )
					{
						//send analytics for innapp purchase
						SCEventManager.Instance.SendIndividualInAppEvents( 6,( ( int )mTappedPackIndex + 1 ), SCUserDetailsManager.Instance.GetChefHats(targetChefHatsStore.GetChefHatsID()),SCUserDetailsManager.Instance.GetCashCount());
					
						SCChefHatsInfo chefHatsInfo = SCChefHatsConfigManager.Instance.GetChefHatsInfoWithId( targetChefHatsStore.GetChefHatsID() );
					
						string popupMessage = CLocalizationManager.Instance().GetLocalizedStringForKey( "ADDING_TO_PROFILE" );
						string chefHatsName = CLocalizationManager.Instance().GetLocalizedStringForKey( chefHatsInfo.GetNameKey() );
						// A count of exactly 1 uses the STD_CH_1 text instead of the hat's own
						// name key. Any other count keeps the hat name, for example "12 " followed
						// by that name.
						if( purchasedChefHatsCount == 1 )
						{
							chefHatsName = CLocalizationManager.Instance().GetLocalizedStringForKey( "STD_CH_1" );
						}
						string chefHatsText = string.Format("{0:n0} {1}", purchasedChefHatsCount,chefHatsName);
						
						popupMessage = CUtilities.CStringWithFormat( popupMessage , chefHatsText );
						SCUtilities.ShowAlertDialogForString( "PURCHASE_SUCCESSFUL", popupMessage, 167, "OK", string.Empty );
						SCUserDetailsManager.Instance.AddChefHats( targetChefHatsStore.GetChefHatsID(), ( int )purchasedChefHatsCount );
					
						// Add analytics events for chef hats received.
						SCEventManager.Instance.SendChefHatSourceEvent( 6, ( int )purchasedChefHatsCount, targetChefHatsStore.GetChefHatsID() );
						SCEventManager.Instance.SendChefHatSourcesByLevelEvent( 2, ( int )purchasedChefHatsCount );
						
						SCUserDetailsManager.Instance.SpendCash( (int)targetChefHatsStore.GetChefHatsCost(), true );
						mChefHatsId = targetChefHatsStore.GetChefHatsID();
						mChefHatsValue = ( int )purchasedChefHatsCount;
						// The animation size comes from cell 0's image, so at least one cell must
						// exist.
						mChefHatSize = mInAppViewCellsArr[0].mCellImage.GetComponent<RectTransform>().sizeDelta;
					
						SCAudioManager.SC_PLAY_SFX( "sfx_instant_complete" );
					
						// Save the current state
						SCUserStateManager.Instance.SaveUserStateForPlayer();
					
						// Send user cash spending related analytics events.
						string productStoreId = targetChefHatsStore.GetChefHatsStoreID();
						SCEventManager.Instance.SendVirtualItemPurchaseEvent( productStoreId, SCEventNames.VIRTUAL_CURRENCY_CASH, (int)targetChefHatsStore.GetChefHatsCost(), 1 );
						SCEventManager.Instance.SendSimplePurchaseEvent( 18, productStoreId );
						SCEventManager.Instance.SendCashSinksByLevelEvent( 26, (int)targetChefHatsStore.GetChefHatsCost() );
					
					}
					else
					{
						SelectTab( SCInAppTabNames.eSCInAppTabCash );
					}
				}
			}
		}
		
		/// <summary>
		/// Shows the friend text only on the goodies tab, under the same level and limit condition
		/// as InitializeInAppScene. The wording itself is set there.
		/// </summary>
		private void CheckForFBFriendAddText()
		{
			if( mFBAddText != null )
			{
				if( mPreviousTab == SCInAppTabNames.eSCInAppTabTrade )
				{
					int maxLimitLevel = ( int )SCGameVariablesConfigManager.Instance().GetLastGoodiesMaxLimitLevel();
					int currentLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
				
					if( currentLevel >= maxLimitLevel && !SCUserDetailsManager.Instance.CanUseFBFriendAddGodyMaxLimit() )
					{
						mFBAddText.gameObject.SetActive( true );
					}
					else
					{
						mFBAddText.gameObject.SetActive( false );
					}
				}
				else
				{
					mFBAddText.gameObject.SetActive( false );
				}
			}
		}
		
		/// <summary>
		/// Callback from the purchase manager. Unlike ShowScene, it re-runs the personal offer
		/// check on every call, then refills the cells.
		/// </summary>
		private void RefreshItems()
		{
			// Update personal offer pack info ( if any )
			SCOfferManager.Instance.CheckAndGeneratePersonalOfferPack();
		
			ShowAvailablePacks();
		}
		
		/// <summary>
		/// Fetches or checks product data, sets the header for the current tab, then fills or hides
		/// each of the six cells.
		/// </summary>
		private void ShowAvailablePacks()
		{
			SCInappPurchaseManager inappManager = SCInappPurchaseManager.Instance;
		
			// Fetch all in-app packs
			FetchAllInAppPacks();
		
			bool shouldReturnFromHere = false;//if there are no products CommanPopup's initialisation is done from ExecuteActionForMessage(), so return.

			switch( mPreviousTab )
			{
			case SCInAppTabNames.eSCInAppTabCash: 
			{
				// The starter pack and combo tabs fall to the default case and keep whatever
				// header was set before.
				mPacksHeaderNameText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey( "CASH_PACKS" ) );
			}
			break;
			
			case SCInAppTabNames.eSCInAppTabCoins: 
			{
				mPacksHeaderNameText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey( "COIN_PACKS" ) );
			}
			break;
			
			case SCInAppTabNames.eSCInAppTabTrade: 
			{
				mPacksHeaderNameText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey( "GOODIES_PACKS" ) );
			}
			break;

			case SCInAppTabNames.eSCInAppTabChefHats: 
			{
				mPacksHeaderNameText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey( "CHF_HATS_PACKS" ) );
			}
			break;

			case SCInAppTabNames.eSCInAppTabOfferPacks: 
			{
				mPacksHeaderNameText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey( "OFFER_PACKS" ) );
			}
			break;
			
			default: break;
			}
		
			if (shouldReturnFromHere)
			{
				return;
			}
		
			// Show available packs
			for( int i = 0; i < InAppSceneMaxSlots; ++i )
			{
				string packCost = string.Empty;
				
				switch( mPreviousTab )
				{
				case SCInAppTabNames.eSCInAppTabCash:
				{
					List<string> availablePackIds = SCCashStoreConfigManager.Instance.GetAvailablePackIds();
					
					SCCashStore targetCashStore = null;
					if( i < availablePackIds.Count )
					{
						targetCashStore = SCCashStoreConfigManager.Instance.GetCashStoreDetailsForID( availablePackIds[i] );
					}
					
					if( targetCashStore != null )
					{
						// SetActive runs only when the state actually changes.
						if( !mInAppViewCellsArr[i].gameObject.activeSelf )
							 mInAppViewCellsArr[i].gameObject.SetActive( true );
						mInAppViewCellsArr[i].SetInAppDetail( targetCashStore, SCInAppTabNames.eSCInAppTabCash, i, mShouldTakeTap );
					}
					else
					{
						if( mInAppViewCellsArr[i].gameObject.activeSelf )
							mInAppViewCellsArr[i].gameObject.SetActive( false );
					}
				}
					break;
				
				case SCInAppTabNames.eSCInAppTabCoins: 
				{
					List<string> availablePackIds = SCCoinStoreConfigManager.Instance.GetAvailablePackIds();
					
					SCCoinStore targetCoinStore = null;
					if( i < availablePackIds.Count )
					{
						targetCoinStore = SCCoinStoreConfigManager.Instance.GetCoinStoreDetailsForID( availablePackIds[i] );
					}
					
					if( targetCoinStore != null )
					{
						if( !mInAppViewCellsArr[i].gameObject.activeSelf )
							mInAppViewCellsArr[i].gameObject.SetActive( true );
						mInAppViewCellsArr[i].SetInAppDetail( targetCoinStore, SCInAppTabNames.eSCInAppTabCoins, i, mShouldTakeTap );
					}
					else
					{
						if( mInAppViewCellsArr[i].gameObject.activeSelf )
							mInAppViewCellsArr[i].gameObject.SetActive( false );
					}
				}
				break;
				
				case SCInAppTabNames.eSCInAppTabTrade: 
				{
					List<string> availablePackIds = SCGoodieStoreConfigManager.Instance.GetAvailablePackIds();
					
					SCGoodieStore targetGoodyStore = null;
					if( i < availablePackIds.Count )
					{
						targetGoodyStore = SCGoodieStoreConfigManager.Instance.GetGoodieStoreDetailsForID( availablePackIds[i] );
					}
					
					if( targetGoodyStore != null )
					{
						if( !mInAppViewCellsArr[i].gameObject.activeSelf )
							mInAppViewCellsArr[i].gameObject.SetActive( true );
						mInAppViewCellsArr[i].SetInAppDetail( targetGoodyStore, SCInAppTabNames.eSCInAppTabTrade, i, mShouldTakeTap );
						// After slot 0 is filled on the goodies tab, cell 0 also refreshes its
						// max-count display.
						if( i == 0 )
						{
							RefreshGoodiesCount();
						}
					}
					else
					{
						if( mInAppViewCellsArr[i].gameObject.activeSelf )
							mInAppViewCellsArr[i].gameObject.SetActive( false );
					}
				}
				break;
				
				case SCInAppTabNames.eSCInAppTabChefHats: 
				{
					List<string> availablePackIds = SCChefHatsStoreConfigManager.Instance.GetAvailablePackIds();
					
					SCChefHatsStore targetGoodyStore = null;
					if( i < availablePackIds.Count )
					{
						targetGoodyStore = SCChefHatsStoreConfigManager.Instance.GetChefHatsStoreDetailsForID( availablePackIds[i] );
					}
					
					if( targetGoodyStore != null )
					{
						if( !mInAppViewCellsArr[i].gameObject.activeSelf )
							mInAppViewCellsArr[i].gameObject.SetActive( true );
						mInAppViewCellsArr[i].SetInAppDetail( targetGoodyStore, SCInAppTabNames.eSCInAppTabChefHats, i, mShouldTakeTap );
					}
					else
					{
						if( mInAppViewCellsArr[i].gameObject.activeSelf )
							mInAppViewCellsArr[i].gameObject.SetActive( false );
					}
				}
				break;
				
				case SCInAppTabNames.eSCInAppTabOfferPacks: 
				{
					List<string> availablePackIds = SCInAppOfferConfigManager.Instance.GetAvailablePromoPackIds();
					
					SCOfferStore targetOfferStore = null;
					if( i < availablePackIds.Count )
					{
						targetOfferStore = SCInAppOfferConfigManager.Instance.GetOfferStoreDetailsForID( availablePackIds[i] );
					}
					
					// On the offer tab, only promo packs with offer type 1 get a cell. Other types
					// are hidden even if listed.
					if (targetOfferStore != null && targetOfferStore.GetOfferType() == 1u )
					{
						if( !mInAppViewCellsArr[i].gameObject.activeSelf )
							mInAppViewCellsArr[i].gameObject.SetActive( true );
						mInAppViewCellsArr[i].SetInAppDetail( targetOfferStore, SCInAppTabNames.eSCInAppTabOfferPacks, i, mShouldTakeTap );
					}
					else
					{
						if( mInAppViewCellsArr[i].gameObject.activeSelf )
							mInAppViewCellsArr[i].gameObject.SetActive( false );
					}
				}
				break;
				
				// Starter pack slots only toggle cell visibility and work out packCost. If the
				// store price string is empty, packCost falls back to "$" plus the configured
				// offer cost. These cells are not given details here.
				case SCInAppTabNames.eSCInAppTabStarterPack: 
				{
					List<string> availablePackIds = SCInAppOfferConfigManager.Instance.GetAvailablePackIds();
					
					SCOfferStore targetOfferStore = null;
					if( i < availablePackIds.Count )
					{
						targetOfferStore = SCInAppOfferConfigManager.Instance.GetOfferStoreDetailsForID( availablePackIds[i] );
					}
					
					if( targetOfferStore != null )
					{
						if( !mInAppViewCellsArr[i].gameObject.activeSelf )
							mInAppViewCellsArr[i].gameObject.SetActive( true );
						string productStoreId = targetOfferStore.GetOfferStoreID();
						packCost = inappManager.GetProductCostString( productStoreId );;
						if( packCost.Length == 0 )
						{
							packCost = "$" + targetOfferStore.GetOfferCost().ToString().Trim();
						}
					}
					else
					{
						if( mInAppViewCellsArr[i].gameObject.activeSelf )
							mInAppViewCellsArr[i].gameObject.SetActive( false );
					}
				}
				break;
				default: break;
				}
			}
		}
		
		/// <summary>
		/// Has three cases. If not all ids are fetched but product info is, taps are allowed when
		/// no purchase runs. If ids are missing and no fetch is running, a fetch starts. Once all
		/// ids are fetched, taps are again allowed when no purchase runs. While a fetch is still
		/// running, mShouldTakeTap is left as it is.
		/// </summary>
		private void FetchAllInAppPacks()
		{
			SCInappPurchaseManager inappManager = SCInappPurchaseManager.Instance;
		
			if( !inappManager.IsAllProductIdFetched() && inappManager.IsProductInfoFetched() )
			{
				// Not all IAP pack ids are fetched but product information is already fetched.
				// So update the mShouldTakeTap and take next interaction to purchase the target pack
				mShouldTakeTap = !inappManager.IsPurchasing();
			}
			else if( !inappManager.IsAllProductIdFetched() && !inappManager.IsProductInfoFetching() )
			{
				// If all product ids are not fetched
				SCInappPurchaseManager.Instance.FetchAllInappPurchaseProducts();
			}
			else if( inappManager.IsAllProductIdFetched() )
			{
				// ALL IAP pack ids are fetched and If product information is also fetched do not make any calls to request in-app products info from server.
				mShouldTakeTap = !inappManager.IsPurchasing();
			}
		}

		/// <summary>
		/// Buys the next goodies max limit for the configured cash cost. It spends the cash, sets
		/// the limit, updates the top menu, saves and confirms. With too little cash it switches to
		/// the cash tab instead.
		/// </summary>
		private void UpgradeGoodiesMaxCount()
		{
			uint cashRequiredForUpgrade = SCGameVariablesConfigManager.Instance().GetCashValueToIncreaseMaxLimit();
			if( SCUserDetailsManager.Instance.GetCashCount() >= cashRequiredForUpgrade )
			{
				uint maxLimitCount = SCGameVariablesConfigManager.Instance().GetNextGoodiesMaxLimit();
				SCEventManager.Instance.SendMaxGoodieLimitIncreaseEvents( (int)maxLimitCount );
				
				SCUserDetailsManager.Instance.SpendCash( ( int )cashRequiredForUpgrade, true );
				SCUserDetailsManager.Instance.SetMaxLimitOfGoodies( ( int )maxLimitCount );
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().UpdateTopMenu();
				
				SCUserStateManager.Instance.SaveUserStateForPlayer();
			
				string message = CLocalizationManager.Instance().GetLocalizedStringForKey("GOODIES_MAX_UPGRD_DLG");
				// The new limit is appended to the localized text with no separator, so a limit of
				// 500 adds "500" straight after the message.
				message += string.Format("{0}", maxLimitCount);
				SCUtilities.ShowAlertDialogForString( "UPGRADE_SUCCESSFUL", message, 0 ,"OK" ,string.Empty);
			
				RefreshGoodiesCount();
			
				SCEventManager.Instance.SendCashSinksByLevelEvent( 2, (int)cashRequiredForUpgrade );
			}
			else
			{
				SelectTab( SCInAppTabNames.eSCInAppTabCash );
			}
		}
		
		/// <summary>
		/// Only on the goodies tab, cell 0 redraws its max-count display.
		/// </summary>
		private void RefreshGoodiesCount()
		{
			if( mPreviousTab == SCInAppTabNames.eSCInAppTabTrade )
			{
				mInAppViewCellsArr[0].UpdateGoodiesMaxCount();
			}
		}
		
		public void Update()
		{
		}
		
		private void UnSelectIAPCells()
		{
			for( int i = 0; i < mInAppViewCellsArr.Length; i++ )
			{
				mInAppViewCellsArr[i].UnSelectCell();
			}
		}
		
		private void OnTabSelected( uint inSelectedTab )
		{
			UnSelectIAPCells();
			// The tab control's uint is cast straight to the tab enum, so tab indices must equal
			// the enum values.
			SelectTab((SCInAppTabNames)inSelectedTab);
		}
		
		public void CloseScene()
		{
		}
		
		/// <summary>
		/// Cell tap callback. It stores selectedObj as the item to buy and runs the purchase flow
		/// at once, with no separate confirm step here.
		/// </summary>
		public void SelectedObject(object sendingObj, object selectedObj)
		{
			UnSelectIAPCells();
			this.mSelectedIAPObj = selectedObj;
			this.RequestToBuyPack(null);
			CloseScene();
		}		

		public void Notify(object sendingObj, object selectedObj)
		{
		}
	}
}

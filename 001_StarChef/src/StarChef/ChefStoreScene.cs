/*
 * Runs the store dialog as a one-column scrolling list. Its indices first cover the stored sale
 * slots and then, in the player's own scene only, extra tiles for unlocked FB slots, a locked FB
 * slot, a buy-slot tile and native ads. During a ListHandler reload, ListItemOrder writes those
 * extra indices into shared fields, and ListItemAtIndex builds a wrapper per index that
 * FillItemInfoForElement fills with the prefab for that slot's state. Taps come back through
 * SelectedObject to ListItemTapEnded, which dispatches by state or special index. Requests sent to
 * SCChefStoreManager pass UpdateItemAtIndex or UpdatePurchasedItemAtIndex as callbacks that redraw
 * one tile.
 */
namespace StarChef
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    using Neuron;

    /// <summary>
    /// Serves as its list's ListDelegate, answering ListItemOrder and ListItemAtIndex. It is also
    /// the SelectableViewDelegate of every tile and BuyerDetail it creates, so their taps arrive in
    /// SelectedObject. Tiles carry their list index in itemData, and several methods find a tile
    /// again by using a slot id as a child index of the ScrollRect content. List index, slot id and
    /// content child order are therefore treated as the same number.
    /// </summary>
    public class ChefStoreScene : DialogScene, ListDelegate, SelectableViewDelegate
    {

        /// <summary>
        /// Holds the scene's wired references: the list object carrying ListHandler, ScrollRect and
        /// Image, plus the header, tip, hand animation and close button objects.
        /// </summary>
        public ChefStoreSceneTags m_ChefStore;
        /// <summary>
        /// Prefabs for each tile kind, instantiated by FillItemInfoForElement under a per-index
        /// wrapper. The buy tile prefab also supplies the size of both wrapper kinds made in
        /// GetItemAtIndex, so changing its rect resizes every row.
        /// </summary>
        public GameObject m_ListAddItemPrefab;
        public GameObject m_ListUnlockItemPrefab;
        public GameObject m_ListSaleItemPrefab;
        public GameObject m_ListSoldItemPrefab;
        public GameObject m_ListBuyItemPrefab;
        public GameObject m_ListFbItemPrefab;
        public GameObject m_ListNativeAdIconPrefab;
        /// <summary>
        /// Instantiated under the third level of a visit animation only when that level has no
        /// child yet. It is then wired as a tappable BuyerDetail, and a tap opens the buyer's
        /// restaurant through VisitProfileAtIndex.
        /// </summary>
        public GameObject m_BuyerDetailItemPrefab;
        /// <summary>
        /// Slot id kept while the out-of-coins dialog is open, so BuyAnItemAtIndexWithCash knows
        /// which slot to retry. A value of -1 means none; it is reset to -1 in SetupScene and after
        /// each retry.
        /// </summary>
        private int _selectedSlotIdOfOutOfCurrency;
        /// <summary>
        /// List index of the buy-slot tile, or -1 when ListItemOrder adds none, which is the case
        /// outside the player's own scene. It is rewritten on every reload.
        /// </summary>
        private int mBuySlotIndex;
        /// <summary>
        /// List index of the locked FB tile, or -1 when that tile is not shown. ListItemTapEnded
        /// only handles indices of zero or more, so the -1 value never matches a tap.
        /// </summary>
        private int mLockedFBSlotIndex;
        /// <summary>
        /// Indices of the unlocked FB tiles. They are contiguous and start right after the last
        /// stored slot. ListItemOrder clears and rebuilds them, and the middle entry is read when
        /// choosing a row to pan to.
        /// </summary>
        private List<int> mUnlockedFBSlotIndices;
        /// <summary>
        /// Row the list pans to once the dialog is shown. SetupScene stores it, one-based for sale
        /// and sold slots. DialogShowComplete decrements and uses it, then resets it to -1 so later
        /// shows do not pan again.
        /// </summary>
        private int mAnimSlotIndex;
        /// <summary>
        /// Double-tap confirmation state for buying as a visitor: whether one tap is armed and on
        /// which slot (-1 when none).
        /// </summary>
        private bool mHasTappedOnce;
        private int mTappedIndex;
        /// <summary>
        /// Recipe element currently playing the guide animation from a first tap, kept so that
        /// arming another slot can stop the previous highlight first.
        /// </summary>
        private GameObject mSaleItemAnimationHolder;
        /// <summary>
        /// Maps a list index to the id of the native ad placed there. The keys follow the buy-slot
        /// index and are rebuilt by ListItemOrder on every reload.
        /// </summary>
        private Dictionary<int, int> mNativeAdIndexIdInfos = new Dictionary<int, int>();

        #region Chef Store Overrides
        /// <summary>
        /// Resets the index and tap state to their -1/false defaults. In the player's own scene it
        /// hides the shared UI buttons and, except on iPad, the top menu; OnDestroy restores both
        /// under the same checks. It also routes the close button through HandleButtonAction.
        /// </summary>
        public override void Awake()
        {
            base.Awake();            
            mBuySlotIndex = -1;
            mLockedFBSlotIndex = -1;
            mAnimSlotIndex = -1;
            mUnlockedFBSlotIndices = new List<int>();
            CanCloseDialogForOutsideTap = true;
            mHasTappedOnce = false;
            mTappedIndex = -1;
            mSaleItemAnimationHolder = null;

            // Both conditions are checked because the UI scene can be null. Outside the player's
            // own scene the shared UI is left untouched, here and in OnDestroy.
            if (SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null 
                && SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf 
            )
            {
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIButtonsVisibility(false, true, false);
                // The top menu is only toggled on non-iPad devices, matching the same check in
                // OnDestroy.
                if (SCUtilities.IsDeviceIPad() == false)
                {
                   SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(false, true); 
                }
                uint levelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
                // When GetCurrentLevelNumber returns 9, outside taps stop closing the dialog.
                // Closing with the close button still goes through HandleButtonAction, which runs
                // CheckForStarUpDialog first.
                if(levelNumber == 9)
                {
                    CanCloseDialogForOutsideTap = false;
                }
            }

            //Set Tags For Chef Store Scene
            if (m_ChefStore.m_SceneClose != null && m_ChefStore.m_SceneClose.GetComponent<UnityEngine.UI.Button>() != null)
            {
                UnityEngine.UI.Button closeButton = m_ChefStore.m_SceneClose.GetComponent<UnityEngine.UI.Button>();
                // Listeners added at runtime are cleared before the handler is added, so one tap
                // sends close tag 10248 to HandleButtonAction once. CanCloseDialog and CloseDialog
                // pass the same tag to the tutorial handler.
                closeButton.onClick.RemoveAllListeners();
                closeButton.onClick.AddListener(() =>
                {
                    HandleButtonAction(10248);
                });
            }
        }

        /// <summary>
        /// Cancels every LeanTween tween bound to this gameObject, which includes the staggered
        /// blasts from UnlockFBSlots. The delayed call in VisitProfileAtIndex is not bound to it
        /// and still runs. The UI hidden in Awake is then restored before the base teardown.
        /// </summary>
        public override void OnDestroy()
        {
            LeanTween.cancel(gameObject);

            if (SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null 
                && SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf
            )
            {
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIButtonsVisibility(true, true, false);
                if (SCUtilities.IsDeviceIPad() == false)
                {
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(true, true); 
                }
            }
            base.OnDestroy();

        }

        /// <summary>
        /// Fills the header and tip text, hooks the list to this scene, reloads it, and works out
        /// the row DialogShowComplete should pan to. In the own scene that row comes from the
        /// middle unlocked FB tile or else the first sold slot. When visiting, it comes from the
        /// first sale slot or else the first non-empty slot.
        /// </summary>
        public override void SetupScene()
        {
            base.SetupScene();
            // Clears any out-of-coins retry left from a previous use of the dialog.
            _selectedSlotIdOfOutOfCurrency = -1;
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_ChefStore.m_HeaderText, "cs_header_text", false, true, false);
            GameObject_Ext.SetText(m_ChefStore.m_HeaderText, CLocalizationManager.Instance().GetLocalizedStringForKey("ENT_CHEF_S_STORE", string.Empty));
            // Players at user level 20 or lower see the first tip; any higher level sees the
            // second.
            if (SCUserDetailsManager.Instance.GetCurrentUserLevelNumber() <= 20)
            {
                GameObject_Ext.SetText(m_ChefStore.m_TipText, CLocalizationManager.Instance().GetLocalizedStringForKey("CHEF_STORE_TIP1", string.Empty));
            }
            else
            {
                GameObject_Ext.SetText(m_ChefStore.m_TipText, CLocalizationManager.Instance().GetLocalizedStringForKey("CHEF_STORE_TIP2", string.Empty));
            }

            // Setting up references
            m_ChefStore.m_SceneList.GetComponent<ListHandler>().ListDelegate = this;
            m_ChefStore.m_SceneList.GetComponent<ListHandler>().autoload = false;
            // The delegate is assigned just above, before this reload, so the handler asks this
            // scene for its order and items. The pan calculation below reads
            // mUnlockedFBSlotIndices, which ListItemOrder fills when the handler asks for the
            // order.
            m_ChefStore.m_SceneList.GetComponent<ListHandler>().Reload();

            // The list's own background image is switched off and its sprite dropped, so only the
            // tiles are drawn.
            if (m_ChefStore.m_SceneList.GetComponent<UnityEngine.UI.Image>() != null)
            {
                m_ChefStore.m_SceneList.GetComponent<UnityEngine.UI.Image>().enabled = false;
                m_ChefStore.m_SceneList.GetComponent<UnityEngine.UI.Image>().sprite = null;
            }
           
            AnimationManager.Instance().LoadAnimationForElement(m_ChefStore.m_HandAnim, "ui/chef_hand_anim", string.Empty, "assets/images/store", true);

            ListHandler listHandler = m_ChefStore.m_SceneList.GetComponent<ListHandler>();
            // The row maths treats itemOrder.x as the column count and y as the tile count;
            // ListItemOrder returns x = 1. A row is only computed when the list can scroll, which
            // ListItemOrder turns on for more than three tiles.
            Vector2 itemOrder = listHandler.ItemOrder;
            if (listHandler.CanScroll() && itemOrder.x > 0 && itemOrder.y > 0)
            {
                if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
                {
                    List<SCChefStoreSlotInfo> soldItems = SCChefStoreManager.Instance.GetSoldItems();
                    if (mUnlockedFBSlotIndices.Count > 0)
                    {
                        // Takes the middle unlocked FB index and turns it into a row by removing
                        // the column remainder. For indices 5, 6, 7 with one column, Count / 2 = 1
                        // picks 6, 6 % 1 = 0, so the row is 6. No one is added in this branch,
                        // unlike the other three.
                        int animatedIndex = mUnlockedFBSlotIndices[mUnlockedFBSlotIndices.Count / 2];
                        int loc = animatedIndex % (int)itemOrder.x;
                        mAnimSlotIndex = (animatedIndex - loc) / (int)itemOrder.x;
                    }
                    else if (soldItems.Count > 0)
                    {
                        // With the first sold slot at id 4 and one column, the row is 4, and
                        // adding one gives 5. DialogShowComplete later subtracts one before
                        // panning.
                        int animatedIndex = soldItems[0].mSlotID;
                        int loc = animatedIndex % (int)itemOrder.x;
                        mAnimSlotIndex = (animatedIndex - loc) / (int)itemOrder.x;
                        mAnimSlotIndex = mAnimSlotIndex + 1;
                    }
                }
                else
                {
                    // When visiting, the first slot on sale wins; if there is none, the first
                    // non-empty slot is used. If neither list has entries, mAnimSlotIndex keeps
                    // its earlier value, which is -1 after Awake or after DialogShowComplete, and
                    // no pan happens.
                    List<SCChefStoreSlotInfo> saleItems = SCChefStoreManager.Instance.GetSaleItems();
                    List<SCChefStoreSlotInfo> nonEmptySlotes = SCChefStoreManager.Instance.GetNonEmptySlots();
                    if (saleItems.Count > 0)
                    {
                        int animatedIndex = saleItems[0].mSlotID;
                        int loc = animatedIndex % (int)itemOrder.x;
                        mAnimSlotIndex = (animatedIndex - loc) / (int)itemOrder.x;
                        mAnimSlotIndex = mAnimSlotIndex + 1;
                    }
                    else if (nonEmptySlotes.Count > 0)
                    {
                        int animatedIndex = nonEmptySlotes[0].mSlotID;
                        int loc = animatedIndex % (int)itemOrder.x;
                        mAnimSlotIndex = (animatedIndex - loc) / (int)itemOrder.x;
                        mAnimSlotIndex = mAnimSlotIndex + 1;
                    }
                }
            }
        }

        #endregion

        #region ---------------------------------------------
        #region Handling Scene Storage UI Events

        /// <summary>
        /// Gives the tutorial handler the first chance at the tag; when it reports the tap as
        /// processed, nothing else happens. Tag 10248 runs the star-up check and then closes. Any
        /// other tag has no case and is ignored.
        /// </summary>
        public void HandleButtonAction(int inButtonTag)
        {
            bool isProcessed = SCTutorialManager.Instance().GetTutorialHandler().ChefStoreSceneButtonTappedCallback((uint)inButtonTag);
            if (isProcessed == false)
            {
                switch (inButtonTag)
                {
                    case 10248:
                        CheckForStarUpDialog();
                        CloseDialog();
                        break;
                }
            }
        }

        /// <summary>
        /// Acts only when the user level is exactly 9 and tutorial step 221 is not yet completed.
        /// It then shows that step and asks the UI scene for the star-up goal dialog. At any other
        /// level it does nothing.
        /// </summary>
        public void CheckForStarUpDialog()
        {
            uint userLevelNumber = SCUserDetailsManager.Instance.GetCurrentUserLevelNumber();
            if (userLevelNumber == 9 && SCTutorialManager.Instance().IsTutorialStepCompleted(221) == false)
            {
                SCTutorialManager.Instance().ShowTutorialStep(221);
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStarUpGoalDialogUI(true);
            }
        }

        /// <summary>
        /// Receives taps from tiles and buyer details. selectedObj is the tile's itemData, which
        /// FillItemInfoForElement sets to the list index, so Convert.ToInt32 turns it back into a
        /// slot index. A BuyerDetail tap opens that buyer's restaurant; any other sender goes to
        /// the slot dispatch.
        /// </summary>
        public void SelectedObject(System.Object sendingObj, System.Object selectedObj)
        {
            SCAudioManager.SC_PLAY_SFX("tap");
            int slotId = Convert.ToInt32(selectedObj);
            if (sendingObj is BuyerDetail)
            {
                VisitProfileAtIndex(slotId);
                return;
            }
            ListItemTapEnded(sendingObj, slotId);
        }

        /// <summary>
        /// Does nothing; notifications from tiles are ignored.
        /// </summary>
        public void Notify(System.Object sendingObj, System.Object obj)
        {

        }

        /// <summary>
        /// Dispatches a tile tap by index. Indices below the unlocked slot count are stored slots
        /// and act by their state. Higher indices are matched against the locked FB, buy and native
        /// ad indices set by ListItemOrder. Unlocked FB tile indices have no branch, so tapping
        /// them does nothing here.
        /// </summary>
        public void ListItemTapEnded(object inObject, int inIndex)
        {
            if (inObject != null)
            {
				// Tutorial tag 9253 is offered to the tutorial handler first; if the handler
				// processes it, the tap is dropped.
				bool isProcessed = SCTutorialManager.Instance().GetTutorialHandler().ChefStoreSceneButtonTappedCallback(9253);
                if (isProcessed == false)
                {                   
                    Vector2 itemOrder = m_ChefStore.m_SceneList.GetComponent<ListHandler>().ItemOrder;
                    if (inIndex >= 0)
                    {
                        int unlockedSlotCount = SCChefStoreManager.Instance.GetUnlockedSlotCount();
                        // Example with 6 unlocked slots, 2 unlocked FB slots and a displayable
                        // locked FB slot: indices 0 to 5 land here, 6 and 7 are FB tiles with no
                        // action, 8 opens add-friend, 9 buys a slot, and 10 onward are ads.
                        if (inIndex >= 0 && inIndex < unlockedSlotCount)
                        {
                            SCChefStoreSlotInfo saleInfo = SCChefStoreManager.Instance.GetSaleSlotInfo(inIndex);
                            if (saleInfo != null)
                            {
                                SCChefStoreSlotStates state = saleInfo.mSaleStatus;

                                // A slot with a request in flight is left alone until the reply
                                // redraws its tile; such tiles show the busy spinner.
                                if (saleInfo.mIsSentToServer == false)
                                {
                                    switch (state)
                                    {
                                        case SCChefStoreSlotStates.eSCChefStoreSlotStateEmpty:
                                            SCAudioManager.SC_PLAY_SFX("tap");
                                            EmptySlotTapped(saleInfo.mSlotID);
                                            break;
                                        case SCChefStoreSlotStates.eSCChefStoreSlotStateKeptForSale:
                                            // The as-casts matter because a visitor may see a
                                            // locked StoreSceneUnlockItem in place of the sale
                                            // tile. In that case the cast gives null and only the
                                            // tap sound plays.
                                            StoreSceneSaleItem saleItem = inObject as StoreSceneSaleItem;
                                            SCAudioManager.SC_PLAY_SFX("tap");
                                            if (saleItem != null)
                                            {
                                                OnKeptForSaleSlotTapped(saleItem.gameObject, saleInfo.mSlotID, 0);
                                            }                              
                                            break;
                                        case SCChefStoreSlotStates.eSCChefStoreSlotStateSold:
                                            StoreSceneSoldItem soldItem = inObject as StoreSceneSoldItem;                                        
                                            SCAudioManager.SC_PLAY_SFX("tap");
                                            if (soldItem != null)
                                            {
                                                SoldSlotTapped(soldItem.gameObject, saleInfo.mSlotID);
                                            }
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                        }
                        else if (inIndex == mLockedFBSlotIndex)
                        {
                            SCAudioManager.SC_PLAY_SFX("tap");
                            SCFacebookFriend.Instance.AddFacebookFriend();
                        }
                        else if (inIndex == mBuySlotIndex)
                        {
                            // Cash and cost are compared as uint. When the slot is affordable, the
                            // spent amount is recorded, the slot is unlocked and the list
                            // reloaded, and then cash is spent and events sent. Otherwise the cash
                            // in-app scene opens.
                            uint currentCash = (uint)SCUserDetailsManager.Instance.GetCashCount();
                            uint slotCost = (uint)SCChefStoreConfigManager.Instance.GetSlotUnlockCash();
                            SCAudioManager.SC_PLAY_SFX("tap");
                            if (slotCost <= currentCash)
                            {
                                SCUserDetailsManager.Instance.SetChefStoreSpentAmountForPlot((int)slotCost);
                                UnlockNewSlot();
                                SCUserDetailsManager.Instance.SpendCash((int)slotCost, true);
                                SCEventManager.Instance.SendCashSinksByLevelEvent(17, (int)slotCost);
                                // unlockedSlotCount was read before UnlockNewSlot, so adding one
                                // reports the new total: with 6 slots the event receives 7.
                                SCEventManager.Instance.SendChefsStoreSlotPurchasedEvent(unlockedSlotCount + 1);
                            }
                            else
                            {
                                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyCash);
                            }                            
                        }
                        else if (mNativeAdIndexIdInfos.ContainsKey(inIndex))
                        {
                            // Whichever ad index was tapped, the ad info fetched is id 6, and its
                            // view opens only when CanShowNativeAd allows it.
                            SCNativeAdInfo adInfo = SCAdConfigManager.Instance.GetNativeAdInfoWithId(6);
                            if (SCAdManager.Instance.CanShowNativeAd(adInfo))
                            {
                                SCAdManager.Instance.ShowNativeAdView(adInfo);
                            }
                        }
                    }
                }                
            }
        }

        /// <summary>
        /// In the own scene it records the store visit; when FB slots can be unlocked, it cancels
        /// the pan and queues the FB alert. Otherwise it pans the list to the row chosen in
        /// SetupScene. In every case mAnimSlotIndex is cleared before the base completion.
        /// </summary>
        public override void DialogShowComplete(object inObject)
        {
            bool shouldShowMsg = false;
            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                SCChefStoreManager.Instance.VisitChefStore();
                
                if (SCChefStoreManager.Instance.CanUnlockFBSlots())
                {
                    mAnimSlotIndex = -1;
                    shouldShowMsg = true;
                }
            }

            ListHandler handler = m_ChefStore.m_SceneList.GetComponent<ListHandler>();
            if (handler.CanScroll())
            {
                if (handler.ItemOrder.x > 0)
                {
                    float numColumn = handler.ItemOrder.y;
                    // The pan only happens for a row above zero and no larger than y, the tile
                    // count, which is named numColumn here. The row is decremented and divided by
                    // y as a float: with y = 10 and row 5, PanContentsBy gets 4 / 10 = 0.4. A row
                    // of 0 or less, including the -1 value, skips panning.
                    if (numColumn > 0 && mAnimSlotIndex > 0)
                    {
                        if (mAnimSlotIndex <= numColumn)
                        {
                            mAnimSlotIndex--;
                            float numColumn2 = handler.ItemOrder.y;
                            float newVal = mAnimSlotIndex / numColumn2;
                            handler.PanContentsBy(newVal, true);
                        }
                    }
                }
            }

            if (shouldShowMsg)
            {
				// The alert runs as a coroutine on CCoroutineCreator's instance and appears one
				// second later.
				CCoroutineCreator.Instance().StartCoroutine(ShowFBSlotAlert());
            }
            mAnimSlotIndex = -1;
            base.DialogShowComplete(inObject);
        }

        /// <summary>
        /// Waits one second, then formats the localized body with the unlocked FB slot count and
        /// shows it with the header key and the values passed as-is.
        /// </summary>
        IEnumerator ShowFBSlotAlert()
		{
			yield return new WaitForSeconds(1f);
			string msg = CLocalizationManager.Instance().GetLocalizedStringForKey("FB_CHF_SLT_D", string.Empty);
			msg = CUtilities.CStringWithFormat(msg, SCChefStoreManager.Instance.GetUnlockedFBSlotsCount());
			SCUtilities.ShowAlertDialogForString("FB_CHF_SLT_H", msg, 162, "OK", string.Empty);
			yield return null;
		}

        public override void DialogShowWillStart(object inObject)
        {
            base.DialogShowWillStart(inObject);
        }

        /// <summary>
        /// After the base hide completes, tells the tile map that store items changed, with no
        /// payload, so its display refreshes. It then removes the store manager's update selectors,
        /// as VisitProfileAtIndex also does before closing.
        /// </summary>
        public override void DialogHideComplete(CAnimation canimation = null)
        {
            base.DialogHideComplete(canimation);

            //Send Empty Event to Update Storage Item Display
            SCTileMapScene tileMap = SCGameObjectManager.Instance.GetTileMapScene();
            if (tileMap != null)
            {
                tileMap.ChefStoreItemsUpdated(null);
            }

            SCChefStoreManager.Instance.RemoveAllUpdateSelectors();
        }

        #endregion
        #endregion

        #region ---------------------------------------------
        #region Handling Slot Item Events

        /// <summary>
        /// Only the owner can fill an empty slot: the tap opens the item pick scene for that slot
        /// id. A visitor's tap does nothing.
        /// </summary>
        public void EmptySlotTapped(int inSlotId)
        {
            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStoreItemPickScene((uint)inSlotId);
            }
        }

        /// <summary>
        /// When the player's preference asks for double taps and the store belongs to someone else,
        /// the first tap on a slot arms it and a second tap on the same slot buys. Example: a tap
        /// on slot 3 arms 3; a tap on slot 5 re-arms on 5 and moves the highlight; another tap on
        /// slot 5 resets to -1 and buys. In all other cases the tap goes straight to
        /// KeptForSaleSlotTapped.
        /// </summary>
        public void OnKeptForSaleSlotTapped(GameObject inItem, int inSlotId, int inCoinCredited)
        {
            if (PlayerPrefsManager.Instance().GetDoubleTapRequirementForPlayer()
                && SCUserSceneManager.Instance().GetCurrentUserScene() != SCUserSceneTag.eSCUserSceneSelf
            )
            {
                if (mHasTappedOnce == true && inSlotId == mTappedIndex)
                {
                    mHasTappedOnce = false;
                    mTappedIndex = -1;
                    KeptForSaleSlotTapped(inItem, inSlotId, inCoinCredited);
                }
                else
                {
                    mHasTappedOnce = true;
                    mTappedIndex = inSlotId;
                    // The previous slot's guide animation is removed before the new one starts, so
                    // only one slot is highlighted at a time.
                    if (mSaleItemAnimationHolder != null)
                    {
                        mSaleItemAnimationHolder.RemoveAllAnimations();
                    }
                    // The flying text and guide animation read the StoreSceneSaleItem on the tile;
                    // ListItemTapEnded only calls this method after that cast succeeded.
                    SCUtilities.ShowFlyingTextForObject(inItem.GetComponent<StoreSceneSaleItem>().m_PriceBoard.gameObject, "TAP_TO_CONFIRM", false);
                    AnimationManager.Instance().LoadGuideAnimationForElement(inItem.GetComponent<StoreSceneSaleItem>().m_SaleSceneRecipe, "guide/button_resize_anim", true);
                    mSaleItemAnimationHolder = inItem.GetComponent<StoreSceneSaleItem>().m_SaleSceneRecipe;
                }
            }
            else
            {
                KeptForSaleSlotTapped(inItem, inSlotId, inCoinCredited);
            }
        }

        /// <summary>
        /// In the own scene it shows a busy spinner on the tile and opens the delete confirmation
        /// for the slot. When visiting, it tries to buy the item: the entity must be unlocked at
        /// the player's level, its storage must fit the sale count, and coins minus the prices of
        /// pending purchases must cover the sale price. Success sends a purchase request whose
        /// reply redraws the tile through UpdatePurchasedItemAtIndex.
        /// </summary>
        public void KeptForSaleSlotTapped(GameObject inItem, int inSlotId, int inCoinCredited)
        {
            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                GameObject storeItem = inItem;
                if (storeItem != null)
                {
                    StoreSceneSaleItem saleItem = storeItem.GetComponent<StoreSceneSaleItem>();
                    AnimationManager.Instance().LoadAnimationForElement(saleItem.m_RotatingItem, "ui/connection_busy_anim", string.Empty, "assets/images/ui_graphics/chefs_store_ui", true);
                }

                //Show the Delete Confirmation option.
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowChefStoreItemDeleteDialog(inSlotId);
            }
            else
            {
                SCChefStoreSlotInfo saleInfo = SCChefStoreManager.Instance.GetSaleSlotInfo(inSlotId);
                SCGameEntity entityInfo = SCGameEntityManager.Instance.GetGameEntity((uint)saleInfo.mItermID);
                // Items above the player's level do nothing here; FillItemInfoForElement draws
                // such tiles as locked.
                if (saleInfo != null && entityInfo != null && entityInfo.GetUnlockLevel() <= SCUserDetailsManager.Instance.GetCurrentUserLevelNumber())
                {
                    bool enoughSpace = false;
                    SCStorageSubTypes specificStorage = SCStorageSubTypes.eSCStorageTypeNone;
                    int availableStorageCount;
                    int maxStorageCount;
                    int currentStorageCount;
                    // Recipes are checked against the pantry and farm items against the wooden
                    // cabinet. Example: 45 held plus 10 on sale is 55 against a maximum of 50, so
                    // the storage full dialog opens. Any other entity type leaves enoughSpace
                    // false, and the dialog gets eSCStorageTypeNone.
                    if (entityInfo.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
                    {
                        availableStorageCount = SCGameStateManager.Instance.GetAvailableRecipeCount();
                        maxStorageCount = SCGameStateManager.Instance.GetMaxAvailableRecipeCount();
                        currentStorageCount = availableStorageCount + saleInfo.mSaleCount;
                        enoughSpace = (currentStorageCount <= maxStorageCount);
                        specificStorage = SCStorageSubTypes.eSCStorageTypePantry;
                    }
                    else if (entityInfo.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
                    {
                        availableStorageCount = SCGameStateManager.Instance.GetAvailableWoodenCabinetIngredientsCount();
                        maxStorageCount = SCGameStateManager.Instance.GetMaxWoodenCabinetIngredientsCount();
                        currentStorageCount = availableStorageCount + saleInfo.mSaleCount;
                        enoughSpace = (currentStorageCount <= maxStorageCount);
                        specificStorage = SCStorageSubTypes.eSCStorageTypeWoodenCabinet;
                    }

                    if (enoughSpace)
                    {
                        // Coins already promised to pending purchases are subtracted first.
                        // Example: 500 coins with 200 pending leaves 300, which covers a price of
                        // 250 but not 350.
                        int coinsCount = SCUserDetailsManager.Instance.GetCoinsCount();
                        int pendingCoinsCount = SCChefStoreManager.Instance.GetAllPendingItemsPriceCount();
                        coinsCount -= pendingCoinsCount;
                        if (coinsCount >= saleInfo.mSalePrice)
                        {
                            // The spinner is only started here when the strict purchase setting is
                            // on and a tile object was given.
                            if (inItem != null && SCGameVariablesConfigManager.Instance().IsStrictPurchaseFromFoodTruck() == true)
                            {
                                GameObject storeItem = inItem;
                                AnimationManager.Instance().LoadAnimationForElement(storeItem.GetComponent<StoreSceneSaleItem>().m_RotatingItem, "ui/connection_busy_anim", string.Empty, "assets/images/ui_graphics/chefs_store_ui", true);
                            }
                            
							if (entityInfo != null)
                            {
								SCEventManager.Instance.SendChefStore_PlayerVisitAndPurchaseEvent(entityInfo.GetEntityName(), saleInfo.mSaleCount, saleInfo.mSalePrice);
							}
                            // inCoinCredited is 0 for a direct tap. When the purchase is retried
                            // from BuyAnItemAtIndexWithCash, it is the dialog's required coins.
                            SCChefStoreManager.Instance.RequestForPurchaseOfItem(inSlotId, inCoinCredited, new CSelectorWithParam(UpdatePurchasedItemAtIndex));
                        }
                        else
                        {
                            // The slot is remembered for the retry before the out-of-coins dialog
                            // opens. The amount asked for includes the pending total: a price of
                            // 350 with 200 pending asks for 550.
                            SCEventManager.Instance.SetBypassGlobalVariables("Store_Items", 13);
                            _selectedSlotIdOfOutOfCurrency = inSlotId;
                            SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowOutOfCurrencyDialog(SCCurrencyType.eSCCurrencyCoins, (uint)(saleInfo.mSalePrice + pendingCoinsCount), new CSelectorWithParam(BuyAnItemAtIndexWithCash), null);
                        }
                    }
                    else
                    {
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStorageFullDialog((int)specificStorage);
                    }
                }
            }
        }

        /// <summary>
        /// Callback of the out-of-coins dialog. It reads the coins the dialog required, finds the
        /// remembered slot's tile as the content child at that slot id, and unwraps it from its
        /// single-child wrapper. It then runs the purchase again with that credit and clears the
        /// slot to -1, so a second callback does nothing. inData is cast directly, so another type
        /// throws, while null leaves the credit at 0.
        /// </summary>
        public void BuyAnItemAtIndexWithCash(object inData)
        {
            OutOfCurrencyDialog dialog = (OutOfCurrencyDialog)inData;

            int inCoinCredited = 0;
            if (dialog != null)
            {
                inCoinCredited = (int)dialog.GetCoinsRequired();
            }

            if (_selectedSlotIdOfOutOfCurrency >= 0)
            {
                GameObject inItem = m_ChefStore.m_SceneList.GetComponent<ScrollRect>().content.GetChild(_selectedSlotIdOfOutOfCurrency).gameObject;
                if (inItem.transform.childCount == 1)
                {
                    inItem = inItem.transform.GetChild(0).gameObject;
                }
                KeptForSaleSlotTapped(inItem, _selectedSlotIdOfOutOfCurrency, inCoinCredited);
                _selectedSlotIdOfOutOfCurrency = -1;
            }
        }

        /// <summary>
        /// Opens the restaurant of the player who bought the slot. Only stored slots with a
        /// non-empty purchaser id qualify. It records the visit source and friend name, loads the
        /// temporary intro scene, and opens the friend's restaurant 0.1 seconds later. That delayed
        /// call is not bound to this dialog, so OnDestroy does not cancel it. The update selectors
        /// are removed before the dialog closes.
        /// </summary>
        public void VisitProfileAtIndex(int inIndex)
        {
            int unlockedSlotCount = SCChefStoreManager.Instance.GetUnlockedSlotCount();
            if (inIndex < unlockedSlotCount)
            {
                SCChefStoreSlotInfo slotInfo = SCChefStoreManager.Instance.GetSaleSlotInfo(inIndex);
                if (slotInfo.mPurchasedUserId.Length > 0)
                {
                    SCEventManager.Instance.SendChefStore_PlayerVisitEvent();
                    SCUserStateManager.Instance.SetVisitSource(SCFriendVisitSource.eSCFriendVisitSourceChefStore);
                    SCUserStateManager.Instance.SetFriendName(slotInfo.mPurchasedUserName);
                    CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>().LoadTempIntroScene();
                    LeanTween.delayedCall(0.1f, () =>
                    {
                        SCUserInterfaceScene userInterface = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                        userInterface.ShowFriendRestaurantWithID(slotInfo.mPurchasedUserId);
                    });
                    SCChefStoreManager.Instance.RemoveAllUpdateSelectors();
                    CloseDialog();
                }
            }
        }

        /// <summary>
        /// Plays a star blast on each unlocked FB tile, staggered by 0.25 seconds per position (0,
        /// 0.25 and 0.5 s for three tiles). Only the last tile gets FBSlotUnlockAnimDidEnd as its
        /// end callback. A tile is skipped when its index is not below the content count or its
        /// wrapper does not hold exactly one child; if the last one is skipped, no end callback is
        /// attached.
        /// </summary>
        public void UnlockFBSlots()
        {
            int itemCount = m_ChefStore.m_SceneList.GetComponent<ScrollRect>().content.childCount;
            if (SCChefStoreManager.Instance.CanUnlockFBSlots() && itemCount > 0)
            {
                RectTransform rect = m_ChefStore.m_SceneList.GetComponent<ScrollRect>().content;
                for (int indx = 0; indx < mUnlockedFBSlotIndices.Count; indx++)
                {
                    GameObject storeItem = null;
                    if (mUnlockedFBSlotIndices[indx] < itemCount && rect.GetChild(mUnlockedFBSlotIndices[indx]).gameObject.transform.childCount == 1)
                    {
                        storeItem = rect.GetChild(mUnlockedFBSlotIndices[indx]).gameObject.transform.GetChild(0).gameObject;
                    }

                    if (storeItem != null)
                    {
                        StoreSceneFBItem fbItem = storeItem.GetComponent<StoreSceneFBItem>();
                        if (fbItem != null)
                        {
                            fbItem.m_UnlockSceneAnim.SetActive(true);
                            if (fbItem.m_UnlockSceneAnim.GetComponent<UnityEngine.UI.Image>() != null)
                            {
                                // The blast target's own image is hidden, made clear and shrunk to
                                // half size before the animation is loaded into it.
                                fbItem.m_UnlockSceneAnim.GetComponent<UnityEngine.UI.Image>().enabled = false;
                                fbItem.m_UnlockSceneAnim.GetComponent<UnityEngine.UI.Image>().color = Color.clear;
                                fbItem.m_UnlockSceneAnim.transform.localScale = new Vector3(0.5f, 0.5f, 1);
                            }

                            AnimationDidEndSelector sel = null;
                            if (indx == mUnlockedFBSlotIndices.Count - 1)
                            {
                                sel = FBSlotUnlockAnimDidEnd;
                            }

                            // The delayed calls are bound to this gameObject, so OnDestroy cancels
                            // blasts that have not started yet. fbItem and sel are declared inside
                            // the loop, so each closure keeps its own tile and callback.
                            LeanTween.delayedCall(gameObject, indx * 0.25f, () =>
                            {
                                AnimationManager.Instance().LoadAnimationForElement(fbItem.m_UnlockSceneAnim, "ui/star_blast_anim", string.Empty, "assets/images/particles", false, 1, sel);
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects a sold slot in the own scene. Unless a request is already pending, it adds the
        /// sale price to coins, plays the coin animation from the tile's coin icon and sends
        /// coin-source events. It then asks the manager to clear the slot, and the reply redraws
        /// the tile through UpdateItemAtIndex. A visitor's tap does nothing.
        /// </summary>
        public void SoldSlotTapped(GameObject inItem, int inSlotId)
        {
            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {

                SCChefStoreSlotInfo soldInfo = SCChefStoreManager.Instance.GetSaleSlotInfo(inSlotId);

                if (inItem != null)
                {
                    AnimationManager.Instance().LoadAnimationForElement(inItem.GetComponent<StoreSceneSoldItem>().m_RotatingItem, "ui/connection_busy_anim", string.Empty, "assets/images/ui_graphics/chefs_store_ui", true);
                }
                // Coins are credited locally only when no request is pending for the slot; the
                // clear request below is sent either way.
                if (soldInfo.mIsSentToServer == false)
                {
                    SCAudioManager.SC_PLAY_SFX("sfx_coins_gain");
                    SCUserDetailsManager.Instance.AddToCoinsCount(soldInfo.mSalePrice, false,false);
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowCoinsCollectingAnimation(inItem.GetComponent<StoreSceneSoldItem>().m_SoldSceneCoinIcon.transform.position, soldInfo.mSalePrice, null);
                    SCEventManager.Instance.SendCoinSourcesByLevelEvent(2, soldInfo.mSalePrice);

                    SCGameEntity entityInfo = SCGameEntityManager.Instance.GetGameEntity((uint)soldInfo.mItermID);
                    int entitySalePrice = entityInfo.GetMaximumSalePrice();
                    // For recipes, the surplus over the default price is reported separately.
                    // Example: 3 items at a maximum sale price of 40 make 120; sold for 150, so 30
                    // is sent.
                    if (entityInfo.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
                    {
                        int defaultSalePrice = soldInfo.mSaleCount * entitySalePrice;
                        if (soldInfo.mSalePrice > defaultSalePrice)
                        {
                            SCEventManager.Instance.SendCoinSourcesByLevelEvent(15, (soldInfo.mSalePrice - defaultSalePrice));
                        }
                    }
                }                
                SCChefStoreManager.Instance.ClearAnItemKeptForSale(inSlotId, new CSelectorWithParam(UpdateItemAtIndex));
            }
        }

        /// <summary>
        /// Unlocks the next slot in the manager, then reloads the list so ListItemOrder moves every
        /// special index one place further down. The user state is saved afterwards. Only the
        /// owner's scene does any of this.
        /// </summary>
        public void UnlockNewSlot()
        {
            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                SCChefStoreManager.Instance.UnlockNextSlot();

                Vector2 itemOrder = m_ChefStore.m_SceneList.GetComponent<ListHandler>().ItemOrder;
                m_ChefStore.m_SceneList.GetComponent<ListHandler>().Reload();

                SCUserStateManager.Instance.SaveUserStateForPlayer(true, false);
            }
        }

        /// <summary>
        /// The add tile reads as an add prompt for the owner and as empty for visitors.
        /// </summary>
        public void UpdateAddItem(GameObject inListItem)
        {
            if (inListItem != null)
            {
                StoreSceneAddItem addItem = inListItem.GetComponent<StoreSceneAddItem>();
                if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
                {
                    GameObject_Ext.SetText(addItem.m_AddSceneAddText, CLocalizationManager.Instance().GetLocalizedStringForKey("CS_ADD", string.Empty));
                }
                else
                {
                    GameObject_Ext.SetText(addItem.m_AddSceneAddText, CLocalizationManager.Instance().GetLocalizedStringForKey("CS_EMPTY", string.Empty));
                }
            }
        }

        /// <summary>
        /// Fills the image, count and price of a kept-for-sale tile after FillItemInfoForElement
        /// has chosen its prefab. It repeats that method's lock rule (visitor scene and an unlock
        /// level above the player's level), so it fetches the same component type that was
        /// instantiated. An unknown entity leaves the tile unfilled.
        /// </summary>
        public void UpdateSaleItem(GameObject inListItem, int inIndex)
        {
            if (inListItem != null)
            {
                SCChefStoreSlotInfo saleInfo = SCChefStoreManager.Instance.GetSaleSlotInfo(inIndex);
                SCGameEntity entityInfo = SCGameEntityManager.Instance.GetGameEntity((uint)saleInfo.mItermID);
                if (entityInfo == null)
                {
                    return;
                }

                bool isLocked = false;
                uint playerCurrentLevel = SCUserDetailsManager.Instance.GetCurrentUserLevelNumber();
                uint requiredUnlockLevel = (uint)entityInfo.GetUnlockLevel();
                if (SCUserSceneManager.Instance().GetCurrentUserScene() != SCUserSceneTag.eSCUserSceneSelf)
                {
                    if (requiredUnlockLevel > playerCurrentLevel)
                    {
                        isLocked = true;
                    }
                }

                if (isLocked == true)
                {
                    StoreSceneUnlockItem unlockItem = inListItem.GetComponent<StoreSceneUnlockItem>();
                    if (entityInfo.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
                    {
                        unlockItem.m_UnlockSceneRecipe.GetComponent<UnityEngine.UI.Image>().color = Color.white;
                        // Recipe images load through a callback that records each texture name
                        // once in mLoadedTextureNames; farm items load through
                        // LoadEntityImageToElement. Any other entity type gets no image.
                        SCGameObjectManager.Instance.FillRecipeForElement(unlockItem.m_UnlockSceneRecipe.GetComponent<UnityEngine.UI.Image>(), saleInfo.mItermID, SCCookStates.eSCCookStateComplete, true, (Texture2D texObj) =>
                                {
                                    if(mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
                                    {
                                        mLoadedTextureNames.Add(texObj.name);
                                    }
                                });
                    }
                    else if (entityInfo.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
                    {
                        LoadEntityImageToElement(entityInfo, unlockItem.m_UnlockSceneRecipe.GetComponent<UnityEngine.UI.Image>(), false);
                    }

                    string textVal = CLocalizationManager.Instance().GetLocalizedStringForKey("UNLOCKS_AT_LEVEL", string.Empty);
                    GameObject_Ext.SetText(unlockItem.m_UnlockSceneUnlockLevel, CUtilities.CStringWithFormat(textVal, requiredUnlockLevel));

                    if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
                    {
                        GameObject buyerGo = (unlockItem.m_UnlockSceneVisitAnim.transform.childCount > 0 ? unlockItem.m_UnlockSceneVisitAnim.transform.GetChild(0).gameObject : null);
                        if (buyerGo != null)
                        {
                            GameObject buyerDetailParent = (buyerGo.transform.childCount > 0 ? buyerGo.transform.GetChild(0).gameObject : null);
                            GameObject buyerDetailParent2 = (buyerDetailParent != null && buyerDetailParent.transform.childCount > 0 ? buyerDetailParent.transform.GetChild(0).gameObject : null);
                            if (buyerDetailParent2 != null)
                            {
                                BuyerDetail detail = buyerDetailParent2.GetComponent<BuyerDetail>();
                                GameObject_Ext.SetText(detail.m_PlayerName, saleInfo.mPurchasedUserName);
                            }
                        }
                    }
                }
                else
                {
                    StoreSceneSaleItem saleItem = inListItem.GetComponent<StoreSceneSaleItem>();
                    if (entityInfo.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
                    {
                        saleItem.m_SaleSceneRecipe.GetComponent<UnityEngine.UI.Image>().color = Color.white;
                        SCGameObjectManager.Instance.FillRecipeForElement(saleItem.m_SaleSceneRecipe.GetComponent<UnityEngine.UI.Image>(), saleInfo.mItermID, SCCookStates.eSCCookStateComplete, true, (Texture2D texObj) =>
                                {
                                    if(mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
                                    {
                                        mLoadedTextureNames.Add(texObj.name);
                                    }
                                });
                    }
                    else if (entityInfo.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
                    {
                        LoadEntityImageToElement(entityInfo, saleItem.m_SaleSceneRecipe.GetComponent<UnityEngine.UI.Image>(), false);
                    }
                    // The n0 format adds group separators for the current culture, so a count of
                    // 1200 shows as 1,200x under English formatting.
                    GameObject_Ext.SetText(saleItem.m_SaleSceneCountValue1, string.Format("{0:n0}x", saleInfo.mSaleCount));
                    GameObject_Ext.SetText(saleItem.m_SaleSceneCoinValue, string.Format("{0:n0}", saleInfo.mSalePrice));
                }
            }
        }

        /// <summary>
        /// Follows the same flow as UpdateSaleItem for sold tiles, and also writes the buyer name
        /// in the own scene.
        /// </summary>
        public void UpdateSoldItem(GameObject inListItem, int inIndex)
        {
            if (inListItem != null)
            {
                SCChefStoreSlotInfo purchasedInfo = SCChefStoreManager.Instance.GetSaleSlotInfo(inIndex);
                SCGameEntity entityInfo = SCGameEntityManager.Instance.GetGameEntity((uint)purchasedInfo.mItermID);

                if (entityInfo == null)
                {
                    return;
                }

                bool isLocked = false;
                uint playerCurrentLevel = SCUserDetailsManager.Instance.GetCurrentUserLevelNumber();
                uint requiredUnlockLevel = (uint)entityInfo.GetUnlockLevel();

                if (SCUserSceneManager.Instance().GetCurrentUserScene() != SCUserSceneTag.eSCUserSceneSelf)
                {
                    if (requiredUnlockLevel > playerCurrentLevel)
                    {
                        isLocked = true;
                    }
                }

                if (isLocked == true)
                {
                    StoreSceneUnlockItem unlockItem = inListItem.GetComponent<StoreSceneUnlockItem>();
                    if (entityInfo.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
                    {
                        unlockItem.m_UnlockSceneRecipe.GetComponent<UnityEngine.UI.Image>().color = Color.white;
                        SCGameObjectManager.Instance.FillRecipeForElement(unlockItem.m_UnlockSceneRecipe.GetComponent<UnityEngine.UI.Image>(), purchasedInfo.mItermID, SCCookStates.eSCCookStateComplete, true, (Texture2D texObj) =>
                                {
                                    if(mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
                                    {
                                        mLoadedTextureNames.Add(texObj.name);
                                    }
                                });
                    }
                    else if (entityInfo.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
                    {
                        LoadEntityImageToElement(entityInfo, unlockItem.m_UnlockSceneRecipe.GetComponent<UnityEngine.UI.Image>(), false);
                    }

                    string textVal = CLocalizationManager.Instance().GetLocalizedStringForKey("UNLOCKS_AT_LEVEL", string.Empty);
                    GameObject_Ext.SetText(unlockItem.m_UnlockSceneUnlockLevel, CUtilities.CStringWithFormat(textVal, requiredUnlockLevel));

                    if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
                    {
                        GameObject buyerGo = (unlockItem.m_UnlockSceneVisitAnim.transform.childCount > 0 ? unlockItem.m_UnlockSceneVisitAnim.transform.GetChild(0).gameObject : null);
                        if (buyerGo != null)
                        {
                            GameObject buyerDetailParent = (buyerGo.transform.childCount > 0 ? buyerGo.transform.GetChild(0).gameObject : null);
                            GameObject buyerDetailParent2 = (buyerDetailParent != null && buyerDetailParent.transform.childCount > 0 ? buyerDetailParent.transform.GetChild(0).gameObject : null);
                            if (buyerDetailParent2 != null)
                            {
                                BuyerDetail detail = buyerDetailParent2.GetComponent<BuyerDetail>();
                                GameObject_Ext.SetText(detail.m_PlayerName, purchasedInfo.mPurchasedUserName);
                            }
                        }
                    }
                }
                else
                {
                    StoreSceneSoldItem soldItem = inListItem.GetComponent<StoreSceneSoldItem>();
                    if (entityInfo.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
                    {
                        soldItem.m_SoldSceneRecipe.GetComponent<UnityEngine.UI.Image>().color = Color.white;
                        SCGameObjectManager.Instance.FillRecipeForElement(soldItem.m_SoldSceneRecipe.GetComponent<UnityEngine.UI.Image>(), purchasedInfo.mItermID, SCCookStates.eSCCookStateComplete, true, (Texture2D texObj) =>
                                {
                                    if(mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
                                    {
                                        mLoadedTextureNames.Add(texObj.name);   
                                    }
                                });
                    }
                    else if (entityInfo.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
                    {
                        LoadEntityImageToElement(entityInfo, soldItem.m_SoldSceneRecipe.GetComponent<UnityEngine.UI.Image>(), false);
                    }

                    GameObject_Ext.SetText(soldItem.m_SoldSceneCoinValue, string.Format("{0:n0}", purchasedInfo.mSalePrice));

                    if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
                    {
                        // The buyer name sits three levels under the visit animation: the
                        // animation child, its child, then the BuyerDetail built in
                        // FillItemInfoForElement. If any level is missing, the name is skipped.
                        GameObject buyerGo = (soldItem.m_SoldSceneVisitAnim.transform.childCount > 0 ? soldItem.m_SoldSceneVisitAnim.transform.GetChild(0).gameObject : null);
                        if (buyerGo != null)
                        {
                            GameObject buyerDetailParent = (buyerGo.transform.childCount > 0 ? buyerGo.transform.GetChild(0).gameObject : null);
                            GameObject buyerDetailParent2 = (buyerDetailParent != null && buyerDetailParent.transform.childCount > 0 ? buyerDetailParent.transform.GetChild(0).gameObject : null);
                            if (buyerDetailParent2 != null)
                            {
                                BuyerDetail detail = buyerDetailParent2.GetComponent<BuyerDetail>();
                                GameObject_Ext.SetText(detail.m_PlayerName, purchasedInfo.mPurchasedUserName);
                            }
                        }
                    }
                    // This plain concatenation replaces the grouped n0 text FillItemInfoForElement
                    // set just before, so 1200 shows as 1200x.
                    GameObject_Ext.SetText(soldItem.m_SoldSceneCountValue, purchasedInfo.mSaleCount + "x");
                }
            }
        }

        /// <summary>
        /// True when the index was given to an unlocked FB tile in the last ListItemOrder run.
        /// </summary>
        public bool IsUnlockedFBSlotIndex(int inIndex)
        {
            return mUnlockedFBSlotIndices.Contains(inIndex);
        }

        /// <summary>
        /// Builds the wrapper for one list position, computing the index as x plus y times the
        /// column count. Stored slots, and in the own scene the special indices, each get a
        /// RectTransform wrapper sized like the buy prefab and filled by FillItemInfoForElement.
        /// Any other index returns null. ListItemOrder starts the special indices at the unlocked
        /// slot count, so only one of the two blocks creates a wrapper.
        /// </summary>
        private GameObject GetItemAtIndex(int inX, int inY)
        {
            Vector2 itemOrder = m_ChefStore.m_SceneList.GetComponent<ListHandler>().ItemOrder;
            int itemAtIndex = inX + (inY * (int)itemOrder.x) ;

            GameObject itemContainer = null;

            int unlockedSlotCount = SCChefStoreManager.Instance.GetUnlockedSlotCount();
            if (itemAtIndex < unlockedSlotCount)
            {
                itemContainer = new GameObject("list_sell_item", new Type[1] { typeof(RectTransform) });
                RectTransform rect = itemContainer.GetComponent<RectTransform>();
                rect.sizeDelta = m_ListBuyItemPrefab.GetComponent<RectTransform>().rect.size;
                FillItemInfoForElement(itemContainer, itemAtIndex);
            }


            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                if (itemAtIndex == mBuySlotIndex || itemAtIndex == mLockedFBSlotIndex || IsUnlockedFBSlotIndex(itemAtIndex) || mNativeAdIndexIdInfos.ContainsKey(itemAtIndex))
                {
                    itemContainer = new GameObject("list_special_item", new Type[1] { typeof(RectTransform) });
                    RectTransform rect = itemContainer.GetComponent<RectTransform>();
                    rect.sizeDelta = m_ListBuyItemPrefab.GetComponent<RectTransform>().rect.size;
                    FillItemInfoForElement(itemContainer, itemAtIndex);
                }
            }

            return itemContainer;
        }

        /// <summary>
        /// Rebuilds the single tile inside a wrapper for the given list index. Sold-to-others slots
        /// are drawn as sold. Indices with no slot info become the locked FB, unlocked FB, ad or
        /// buy tile. The plain numbers must match the ChefStoreSceneSlotTags case labels below.
        /// </summary>
        public void FillItemInfoForElement(GameObject inListItem, int inItemIndex)
        {
            // Null for indices past the stored slots, which selects one of the special fill types
            // below.
            SCChefStoreSlotInfo saleInfo = SCChefStoreManager.Instance.GetSaleSlotInfo(inItemIndex);

            int fillType = 0;
            if (saleInfo != null)
            {
                fillType = (int)saleInfo.mSaleStatus;
                if (saleInfo.mSaleStatus == SCChefStoreSlotStates.eSCChefStoreSlotStateSoldToOthers)
                {
                    fillType = (int)SCChefStoreSlotStates.eSCChefStoreSlotStateSold;
                }
            }
            else if (inItemIndex == mLockedFBSlotIndex)
            {
                fillType = 4;
            }
            else if (IsUnlockedFBSlotIndex(inItemIndex))
            {
                fillType = 5;
            }
            else if (mNativeAdIndexIdInfos.ContainsKey(inItemIndex))
            {
                fillType = 6;
            }
            else
            {
                fillType = 3;
            }

            // DestroyImmediate removes the old tile now rather than at the end of the frame, so
            // childCount drops before the new tile is added. Callers that unwrap a tile by
            // checking childCount == 1 depend on the wrapper holding exactly one child.
            if (inListItem.transform.childCount > 0)
            {
                GameObject.DestroyImmediate(inListItem.transform.GetChild(0).gameObject);
            }

            GameObject rotatingObj = null;
            switch (fillType)
            {
                // Empty slot: the add prompt with its plate image. Its rotating item is shown or
                // hidden by the pending check at the end.
                case (int)ChefStoreSceneSlotTags.eSCChefStoreSceneSlotStateEmpty:
                    {
                        GameObject item = UnityEngine.Object.Instantiate(m_ListAddItemPrefab) as GameObject;
                        StoreSceneAddItem addItem = item.GetComponent<StoreSceneAddItem>();
                        addItem.SetDelegate(this);
                        addItem.itemData = inItemIndex;
                        item.transform.SetParent(inListItem.transform);
                        item.transform.localPosition = Vector3.zero;
                        item.transform.localScale = Vector3.one;
                        SCTextConfigManager.Instance().ApplyTextToTextComponent(addItem.m_AddSceneAddText, "cs_add_item", false, false, false);

                        addItem.m_AddScenePlate.GetComponent<UnityEngine.UI.Image>().color = Color.white;
                        UIUtilities.FillImage(addItem.m_AddScenePlate.GetComponent<UnityEngine.UI.Image>(), "assets/images/recipe/plate_0002.png", null, "gen_texture/", true);
                        UpdateAddItem(item);
                        rotatingObj = addItem.m_RotatingItem;
                    }
                    break;
                case (int)ChefStoreSceneSlotTags.eSCChefStoreSceneSlotStateKeptForSale:
                    {
                        // The tile is locked only for visitors whose level is below the item's
                        // unlock level. A locked item uses the unlock prefab, with a SOLD label
                        // that is hidden while the slot is still for sale.
                        bool isLocked = false;
                        if (SCUserSceneManager.Instance().GetCurrentUserScene() != SCUserSceneTag.eSCUserSceneSelf)
                        {
                            uint playerCurrentLevel = SCUserDetailsManager.Instance.GetCurrentUserLevelNumber();
                            SCGameEntity entityInfo = SCGameEntityManager.Instance.GetGameEntity((uint)saleInfo.mItermID);
                            if (entityInfo != null)
                            {
                                uint requiredUnlockLevel = (uint)entityInfo.GetUnlockLevel();
                                if (requiredUnlockLevel > playerCurrentLevel)
                                {
                                    isLocked = true;
                                }
                            }
                        }

                        GameObject item = null;
                        if (isLocked == true)
                        {
                            item = UnityEngine.Object.Instantiate(m_ListUnlockItemPrefab) as GameObject;
                            StoreSceneUnlockItem unlockItem = item.GetComponent<StoreSceneUnlockItem>();
                            unlockItem.SetDelegate(this);
                            unlockItem.itemData = inItemIndex;
                            item.transform.SetParent(inListItem.transform);
                            item.transform.localPosition = Vector3.zero;
                            item.transform.localScale = Vector3.one;
                            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
                            {
                                unlockItem.m_UnlockSceneVisitAnim.RemoveAllChilds();

                                AnimationManager.Instance().LoadAnimationForElement(unlockItem.m_UnlockSceneVisitAnim, "ui/player_visit_anim", string.Empty, "assets/images/ui_graphics/chefs_store_ui", false);
                                unlockItem.m_UnlockSceneVisitAnim.GetComponent<UnityEngine.UI.Image>().color = Color.clear;

                                GameObject buyerGo = (unlockItem.m_UnlockSceneVisitAnim.transform.childCount > 0 ? unlockItem.m_UnlockSceneVisitAnim.transform.GetChild(0).gameObject : null);
                                if (buyerGo != null)
                                {
                                    GameObject buyerDetailParent = (buyerGo.transform.childCount > 0 ? buyerGo.transform.GetChild(0).gameObject : null);
                                    if (buyerDetailParent != null)
                                    {
                                        GameObject buyerDetailParent2 = (buyerDetailParent.transform.childCount > 0 ? buyerDetailParent.transform.GetChild(0).gameObject : null);
                                        if (buyerDetailParent2 == null)
                                        {
                                            buyerDetailParent2 = UnityEngine.Object.Instantiate(m_BuyerDetailItemPrefab) as GameObject;
                                            buyerDetailParent2.transform.SetParent(buyerDetailParent.transform);
                                            buyerDetailParent2.transform.localPosition = Vector3.zero;
                                            buyerDetailParent2.transform.localScale = Vector3.one;
                                        }

                                        BuyerDetail detail = buyerDetailParent2.GetComponent<BuyerDetail>();
                                        detail.SetDelegate(this);
                                        detail.itemData = inItemIndex;

                                        SCTextConfigManager.Instance().ApplyTextToTextComponent(detail.m_PlayerName, "cs_buy_name", false, false, false);
                                        DynamicTextImage.AddDynamicTextImageToText(detail.m_PlayerName, 1, true);
                                        GameObject_Ext.SetText(detail.m_PlayerName, saleInfo.mPurchasedUserName);

                                        PlayerInfoLoader.LoadPlayerInfo(detail.m_PlayerPhoto.GetComponent<UnityEngine.UI.Image>(), detail.m_PlayerName, saleInfo.mPurchasedUserId, saleInfo.mPurchasedFBId, string.Empty, saleInfo.mPurchasedUserName);
                                    }
                                }
                            }
                            else
                            {
                                unlockItem.m_UnlockSceneVisitAnim.SetActive(false);
                            }

                            SCTextConfigManager.Instance().ApplyTextToTextComponent(unlockItem.m_UnlockSceneUnlockLevel, "cs_unlock_text", false, false, false);
                            SCTextConfigManager.Instance().ApplyTextToTextComponent(unlockItem.m_UnlockSceneSoldText, "cs_sold_text", false, false, false);

                            GameObject_Ext.SetText(unlockItem.m_UnlockSceneSoldText, CLocalizationManager.Instance().GetLocalizedStringForKey("SOLD", string.Empty));

                            if (saleInfo.mSaleStatus == SCChefStoreSlotStates.eSCChefStoreSlotStateKeptForSale)
                            {
                                unlockItem.m_UnlockSceneSoldText.gameObject.SetActive(false);
                            }

                            rotatingObj = unlockItem.m_RotatingItem;
                        }
                        else
                        {
                            // Unlocked: the sale prefab, with a discount badge when the food truck
                            // discount setting is non-zero.
                            item = UnityEngine.Object.Instantiate(m_ListSaleItemPrefab) as GameObject;
                            StoreSceneSaleItem saleItem = item.GetComponent<StoreSceneSaleItem>();
                            saleItem.SetDelegate(this);
                            saleItem.itemData = inItemIndex;
                            item.transform.SetParent(inListItem.transform);
                            item.transform.localPosition = Vector3.zero;
                            item.transform.localScale = Vector3.one;

                            SCTextConfigManager.Instance().ApplyTextToTextComponent(saleItem.m_SaleSceneCoinValue, "cs_coin_val", true, false, false);
                            SCTextConfigManager.Instance().ApplyTextToTextComponent(saleItem.m_SaleSceneCountValue1, "cs_count_val", true, false, false);

                            if (SCGameVariablesConfigManager.Instance().GetShouldShowFoodTruckDiscountPercent_New() != 0)
                            {
                                saleInfo = SCChefStoreManager.Instance.GetSaleSlotInfo(inItemIndex);

                                SCGameEntity entityInfo = SCGameEntityManager.Instance.GetGameEntity((uint)saleInfo.mItermID);
                                if (entityInfo != null)
                                {
                                    int entitySalePrice = entityInfo.GetMaximumSalePrice();
                                    if (entityInfo.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
                                    {
                                        // The discount is measured against a default price: the
                                        // maximum sale price, raised for recipes by the academy
                                        // bonus percent, times the count. Example: a price of 40
                                        // with a 25 percent bonus adds RoundToInt(10), giving 50;
                                        // four items make 200; offered at 150, the discount is
                                        // floor(50 * 100 / 200) = 25 percent.
                                        int bonusOfferPercentValue = SCAcademyManager.Instance().GetBonusPercentForRecipe(entityInfo.GetEntityID(), true, true);
                                        int bonusOfferCoinPrice = Mathf.RoundToInt(entitySalePrice * (bonusOfferPercentValue / 100f));
                                        entitySalePrice += bonusOfferCoinPrice;
                                    }
                                    int defaultSalePrice = entitySalePrice * saleInfo.mSaleCount;
                                    int percentForValue = (int)Math.Floor((float)((defaultSalePrice - saleInfo.mSalePrice) * 100) / defaultSalePrice);

                                    int minPercentToHide = SCGameVariablesConfigManager.Instance().GetFoodTruckMinimumDiscountPercent();
                                    int maxPercentToHide = SCGameVariablesConfigManager.Instance().GetFoodTruckMaximumDiscountPercent();

                                    SCTextConfigManager.Instance().ApplyTextToTextComponent(saleItem.m_DiscountBadgeText, "cs_percent_val", false, false, false);
                                    // With a minimum of 10 and a maximum of 30, a discount of 25
                                    // hides the red badge. A discount of 30 or more hides the
                                    // purple one, because the first check wins at exactly the
                                    // maximum. Below 10, including a price above the default,
                                    // every badge part is hidden.
                                    if (percentForValue >= maxPercentToHide)
                                    {
                                        saleItem.m_DiscountBadgePurple.SetActive(false);
                                        GameObject_Ext.SetText(saleItem.m_DiscountBadgeText, "% " + CLocalizationManager.Instance().GetLocalizedStringForKey("FOOD_TRUCK_OFF", string.Empty));
                                    }
                                    else if (percentForValue >= minPercentToHide && percentForValue <= maxPercentToHide)
                                    {
                                        saleItem.m_DiscountBadgeRed.SetActive(false);
                                        GameObject_Ext.SetText(saleItem.m_DiscountBadgeText, "% " + CLocalizationManager.Instance().GetLocalizedStringForKey("FOOD_TRUCK_OFF", string.Empty));
                                    }
                                    else
                                    {
                                        saleItem.m_DiscountBadgeRed.SetActive(false);
                                        saleItem.m_DiscountBadgePurple.SetActive(false);
                                        saleItem.m_DiscountBadgeText.gameObject.SetActive(false);
                                    }
                                }
                            }
                            else
                            {
                                saleItem.m_DiscountBadgeRed.SetActive(false);
                                saleItem.m_DiscountBadgePurple.SetActive(false);
                                saleItem.m_DiscountBadgeText.gameObject.SetActive(false);
                            }

                            rotatingObj = saleItem.m_RotatingItem;
                        }
                        // The content is filled after the prefab choice; UpdateSaleItem works out
                        // the lock state again so it reads the matching component.
                        UpdateSaleItem(item, inItemIndex);
                    }
                    break;
                // Sold slots, including those sold to others, get the same lock rule. The unlocked
                // form shows the sold banner in place of the panel, and in the own scene the
                // buyer's photo and name.
                case (int)ChefStoreSceneSlotTags.eSCChefStoreSceneSlotStateSold:
                    {
                        bool isLocked = false;
                        if (SCUserSceneManager.Instance().GetCurrentUserScene() != SCUserSceneTag.eSCUserSceneSelf)
                        {
                            uint playerCurrentLevel = SCUserDetailsManager.Instance.GetCurrentUserLevelNumber();
                            SCGameEntity entityInfo = SCGameEntityManager.Instance.GetGameEntity((uint)saleInfo.mItermID);
                            if (entityInfo != null)
                            {
                                uint requiredUnlockLevel = (uint)entityInfo.GetUnlockLevel();
                                if (requiredUnlockLevel > playerCurrentLevel)
                                {
                                    isLocked = true;
                                }
                            }
                        }

                        GameObject item = null;
                        if (isLocked == true)
                        {
                            item = UnityEngine.Object.Instantiate(m_ListUnlockItemPrefab) as GameObject;
                            StoreSceneUnlockItem unlockItem = item.GetComponent<StoreSceneUnlockItem>();
                            unlockItem.SetDelegate(this);
                            unlockItem.itemData = inItemIndex;
                            item.transform.SetParent(inListItem.transform);
                            item.transform.localPosition = Vector3.zero;
                            item.transform.localScale = Vector3.one;
                            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
                            {
                                unlockItem.m_UnlockSceneVisitAnim.RemoveAllChilds();

                                AnimationManager.Instance().LoadAnimationForElement(unlockItem.m_UnlockSceneVisitAnim, "ui/player_visit_anim", string.Empty, "assets/images/ui_graphics/chefs_store_ui", false);
                                unlockItem.m_UnlockSceneVisitAnim.GetComponent<UnityEngine.UI.Image>().color = Color.clear;

                                GameObject buyerGo = (unlockItem.m_UnlockSceneVisitAnim.transform.childCount > 0 ? unlockItem.m_UnlockSceneVisitAnim.transform.GetChild(0).gameObject : null);
                                if (buyerGo != null)
                                {
                                    GameObject buyerDetailParent = (buyerGo.transform.childCount > 0 ? buyerGo.transform.GetChild(0).gameObject : null);
                                    if (buyerDetailParent != null)
                                    {
                                        GameObject buyerDetailParent2 = (buyerDetailParent.transform.childCount > 0 ? buyerDetailParent.transform.GetChild(0).gameObject : null);
                                        if (buyerDetailParent2 == null)
                                        {
                                            buyerDetailParent2 = UnityEngine.Object.Instantiate(m_BuyerDetailItemPrefab) as GameObject;
                                            buyerDetailParent2.transform.SetParent(buyerDetailParent.transform);
                                            buyerDetailParent2.transform.localPosition = Vector3.zero;
                                            buyerDetailParent2.transform.localScale = Vector3.one;
                                        }

                                        BuyerDetail detail = buyerDetailParent2.GetComponent<BuyerDetail>();
                                        detail.SetDelegate(this);
                                        detail.itemData = inItemIndex;

                                        SCTextConfigManager.Instance().ApplyTextToTextComponent(detail.m_PlayerName, "cs_buy_name", false, false, false);
                                        DynamicTextImage.AddDynamicTextImageToText(detail.m_PlayerName, 1, true);
                                        GameObject_Ext.SetText(detail.m_PlayerName, saleInfo.mPurchasedUserName);

                                        PlayerInfoLoader.LoadPlayerInfo(detail.m_PlayerPhoto.GetComponent<UnityEngine.UI.Image>(), detail.m_PlayerName, saleInfo.mPurchasedUserId, saleInfo.mPurchasedFBId, string.Empty, saleInfo.mPurchasedUserName);
                                    }
                                }
                            }
                            else
                            {
                                unlockItem.m_UnlockSceneVisitAnim.SetActive(false);
                            }

                            SCTextConfigManager.Instance().ApplyTextToTextComponent(unlockItem.m_UnlockSceneUnlockLevel, "cs_unlock_text", false, false, false);
                            SCTextConfigManager.Instance().ApplyTextToTextComponent(unlockItem.m_UnlockSceneSoldText, "cs_sold_text", false, false, false);
                            GameObject_Ext.SetText(unlockItem.m_UnlockSceneSoldText, CLocalizationManager.Instance().GetLocalizedStringForKey("SOLD", string.Empty));
                            rotatingObj = unlockItem.m_RotatingItem;
                        }
                        else
                        {
                            item = UnityEngine.Object.Instantiate(m_ListSoldItemPrefab) as GameObject;
                            StoreSceneSoldItem soldItem = item.GetComponent<StoreSceneSoldItem>();
                            soldItem.SetDelegate(this);
                            soldItem.itemData = inItemIndex;
                            item.transform.SetParent(inListItem.transform);
                            item.transform.localPosition = Vector3.zero;
                            item.transform.localScale = Vector3.one;

                            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
                            {
                                // Children left from an earlier visit animation are removed before
                                // a fresh one is loaded. The buyer detail is then created under
                                // its third level if that level is empty.
                                soldItem.m_SoldSceneVisitAnim.RemoveAllChilds();
                                AnimationManager.Instance().LoadAnimationForElement(soldItem.m_SoldSceneVisitAnim, "ui/player_visit_anim", string.Empty, "assets/images/ui_graphics/chefs_store_ui", false);
                                soldItem.m_SoldSceneVisitAnim.GetComponent<UnityEngine.UI.Image>().color = Color.clear;

                                GameObject buyerGo = (soldItem.m_SoldSceneVisitAnim.transform.childCount > 0 ? soldItem.m_SoldSceneVisitAnim.transform.GetChild(0).gameObject : null);
                                if (buyerGo != null)
                                {
                                    GameObject buyerDetailParent = (buyerGo.transform.childCount > 0 ? buyerGo.transform.GetChild(0).gameObject : null);
                                    if (buyerDetailParent != null)
                                    {
                                        GameObject buyerDetailParent2 = (buyerDetailParent.transform.childCount > 0 ? buyerDetailParent.transform.GetChild(0).gameObject : null);
                                        if (buyerDetailParent2 == null)
                                        {
                                            buyerDetailParent2 = UnityEngine.Object.Instantiate(m_BuyerDetailItemPrefab) as GameObject;
                                            buyerDetailParent2.transform.SetParent(buyerDetailParent.transform);
                                            buyerDetailParent2.transform.localPosition = Vector3.zero;
                                            buyerDetailParent2.transform.localScale = Vector3.one;
                                        }

                                        BuyerDetail detail = buyerDetailParent2.GetComponent<BuyerDetail>();
                                        detail.SetDelegate(this);
                                        detail.itemData = inItemIndex;

                                        SCTextConfigManager.Instance().ApplyTextToTextComponent(detail.m_PlayerName, "cs_buy_name", false, false, false);
                                        DynamicTextImage.AddDynamicTextImageToText(detail.m_PlayerName, 1, true);
                                        GameObject_Ext.SetText(detail.m_PlayerName, saleInfo.mPurchasedUserName);

                                        PlayerInfoLoader.LoadPlayerInfo(detail.m_PlayerPhoto.GetComponent<UnityEngine.UI.Image>(), detail.m_PlayerName, saleInfo.mPurchasedUserId, saleInfo.mPurchasedFBId, string.Empty, saleInfo.mPurchasedUserName);
                                    }
                                }
                            }
                            else
                            {
                                // For visitors the visit animation is switched off, so no buyer
                                // detail is shown.
                                soldItem.m_SoldSceneVisitAnim.SetActive(false);
                            }

                            SCTextConfigManager.Instance().ApplyTextToTextComponent(soldItem.m_SoldSceneCoinValue, "cs_coin_val", true, false, false);
                            SCTextConfigManager.Instance().ApplyTextToTextComponent(soldItem.m_SoldSceneCountValue, "cs_count_val", false, false, false);

                            GameObject_Ext.SetText(soldItem.m_SoldSceneCountValue, string.Format("{0:n0}x", saleInfo.mSaleCount));
                            rotatingObj = soldItem.m_RotatingItem;
                            soldItem.m_SoldPanel.gameObject.SetActive(false);
                            soldItem.m_SoldBanner.gameObject.SetActive(true);
                            soldItem.m_SoldSceneAlreadyPurchasedText.gameObject.SetActive(false);
                            GameObject_Ext.SetText(soldItem.m_SoldBannerSoldText, CLocalizationManager.Instance().GetLocalizedStringForKey("SOLD", string.Empty));
                            soldItem.m_SoldBannerSoldText.gameObject.SetActive(true);
                        }
                        // UpdateSoldItem then fills the image, price, buyer name and count.
                        UpdateSoldItem(item, inItemIndex);
                    }
                    break;
                // Buy tile: shows the slot unlock cash from config, the same cost ListItemTapEnded
                // charges.
                case (int)ChefStoreSceneSlotTags.eSCChefStoreSceneSlotStateBuy:
                    {
                        GameObject item = UnityEngine.Object.Instantiate(m_ListBuyItemPrefab) as GameObject;
                        StoreSceneBuyItem buyItem = item.GetComponent<StoreSceneBuyItem>();
                        buyItem.SetDelegate(this);
                        buyItem.itemData = inItemIndex;
                        item.transform.SetParent(inListItem.transform);
                        item.transform.localPosition = Vector3.zero;
                        item.transform.localScale = Vector3.one;
                        SCTextConfigManager.Instance().ApplyTextToTextComponent(buyItem.m_BuySceneCashValue, "cs_slot_cash", true, false, false);
                        GameObject_Ext.SetText(buyItem.m_BuySceneCashValue, string.Format("{0:n0}",SCChefStoreConfigManager.Instance.GetSlotUnlockCash()));
                        rotatingObj = buyItem.m_RotatingItem;
                    }
                    break;
                // Locked FB tile. No rotating item is set for FB tiles, so the pending check at
                // the end leaves them untouched.
                case (int)ChefStoreSceneSlotTags.eSCChefStoreSceneSlotStateFBLock:
                    {
                        GameObject item = UnityEngine.Object.Instantiate(m_ListFbItemPrefab) as GameObject;
                        StoreSceneFBItem fbItem = item.GetComponent<StoreSceneFBItem>();
                        fbItem.SetDelegate(this);
                        fbItem.itemData = inItemIndex;
                        item.transform.SetParent(inListItem.transform);
                        item.transform.localPosition = Vector3.zero;
                        item.transform.localScale = Vector3.one;
                        SCTextConfigManager.Instance().ApplyTextToTextComponent(fbItem.m_UnlockSceneText, "cs_slot_fb_unlck", false, false, false);

                        fbItem.m_UnlockSceneText.text = string.Empty;
                        fbItem.m_UnlockSceneAnim.SetActive(false);

                        int unlockedCount = SCUserDetailsManager.Instance.GetFBChefStoreSlotsCount() + SCChefStoreManager.Instance.GetUnlockedFBSlotsCount();
                        KeyValuePair<int, int> kv = SCGameVariablesConfigManager.Instance().GetNextFBChefStoreSlotInfo(unlockedCount);


                        // unlockedCount adds the user's FB slots to the manager's unlocked FB
                        // slots, and the config returns a pair for the next step. Example: with
                        // pair (10, 4), 7 FB friends and 2 unlocked slots, 3 friends remain and 2
                        // free slots are offered. Exactly 1 remaining uses the singular text, and
                        // with none remaining the text stays empty.
                        int remainingCount = kv.Key - SCFriendInfoManager.Instance.GetFBFriendInfos().Count;
                        int freeSlotCount = kv.Value - unlockedCount;
                        
                        if (remainingCount > 0)
                        {
                            string lstr = CLocalizationManager.Instance().GetLocalizedStringForKey("CS_SLOT_FB_UNLCK", string.Empty);
                            if (remainingCount == 1)
                            {
                                lstr = CLocalizationManager.Instance().GetLocalizedStringForKey("CS_SLOT_FB_UNLCK_SNGL", string.Empty);
                            }
							lstr = CUtilities.CStringWithFormat(lstr, remainingCount, freeSlotCount);
							GameObject_Ext.SetText(fbItem.m_UnlockSceneText, lstr);
                        }

                        GameObject_Ext.SetText(fbItem.m_FreeSlotText, CLocalizationManager.Instance().GetLocalizedStringForKey("CS_FREE_SLOT", string.Empty));
                    }
                    break;
                case (int)ChefStoreSceneSlotTags.eSCChefStoreSceneSlotStateFBUnlock:
                    {
                        GameObject item = UnityEngine.Object.Instantiate(m_ListFbItemPrefab) as GameObject;
                        StoreSceneFBItem fbItem = item.GetComponent<StoreSceneFBItem>();
                        fbItem.SetDelegate(this);
                        fbItem.itemData = inItemIndex;
                        item.transform.SetParent(inListItem.transform);
                        item.transform.localPosition = Vector3.zero;
                        item.transform.localScale = Vector3.one;
                        SCTextConfigManager.Instance().ApplyTextToTextComponent(fbItem.m_UnlockSceneText, "cs_slot_fb_unlck", false, false, false);
                        fbItem.m_UnlockSceneAnim.SetActive(false);
                        GameObject_Ext.SetText(fbItem.m_UnlockSceneText, CLocalizationManager.Instance().GetLocalizedStringForKey("UNLOCKED", string.Empty));
                    }
                    break;
                // Ad tile for ad info id 6. If that info is missing, the wrapper is left empty
                // because the old tile was already destroyed.
                case (int)ChefStoreSceneSlotTags.eSCChefStoreSceneSlotStateFBNativeAd:
                    SCNativeAdInfo adInfo = SCAdConfigManager.Instance.GetNativeAdInfoWithId(6);
                    if (adInfo != null)
                    {
                        GameObject item = UnityEngine.Object.Instantiate(m_ListNativeAdIconPrefab) as GameObject;
                        StoreSceneNativeAdItem nativeAdItem = item.GetComponent<StoreSceneNativeAdItem>();
						nativeAdItem.SetDelegate(this);
						nativeAdItem.itemData = inItemIndex;
                        item.transform.SetParent(inListItem.transform);
                        item.transform.localPosition = Vector3.zero;
                        item.transform.localScale = Vector3.one;

                        //Fill native ad icon
                        CFBNativeAd nativeAdObj = CFacebookHandler.SharedManager().GetNativeAdWithPlacementID(adInfo.GetPlacementId());
                        // The icon sprite covers the whole texture with a centred pivot. The
                        // placement id and ad type are only set when an icon texture is available.
                        if (nativeAdObj != null)
                        {
                            Texture2D iconTex = nativeAdObj.GetIconTexture();
                            if (iconTex != null)
                            {
                                Rect dimensons = new Rect(0f, 0.0f, iconTex.width, iconTex.height);
                                Sprite adIconSprite = Sprite.Create(iconTex, dimensons, new Vector2(0.5f, 0.5f));
                                nativeAdItem.m_FBNativeAdIcon.GetComponent<UnityEngine.UI.Image>().sprite = adIconSprite;
                                nativeAdItem.m_FBNativeAdIcon.GetComponent<UnityEngine.UI.Image>().color = Color.white;
                                nativeAdItem.PlacementId = adInfo.GetPlacementId();
                                nativeAdItem.NativeAdType = 1;
                            }
                        }

                        // The connection animation is hidden and becomes the rotating item. Ad
                        // indices have no slot info, so the final check hides it again.
                        nativeAdItem.m_FBNativeAdConnectionAnim.SetActive(false);

                        SCTextConfigManager.Instance().ApplyTextToTextComponent(nativeAdItem.m_FBNativeAdSponsoredText, "slt_fnad_spnsd", false, false, false);
                        GameObject_Ext.SetText(nativeAdItem.m_FBNativeAdSponsoredText, CLocalizationManager.Instance().GetLocalizedStringForKey("SPONSORED", string.Empty));
                        rotatingObj = nativeAdItem.m_FBNativeAdConnectionAnim;
                    }
                    break;
                // A fill type with no case gets a bare add prefab, with no text or image setup.
                default:
                    {
                        GameObject item = UnityEngine.Object.Instantiate(m_ListAddItemPrefab) as GameObject;
                        StoreSceneAddItem addItem = item.GetComponent<StoreSceneAddItem>();
                        addItem.SetDelegate(this);
                        addItem.itemData = inItemIndex;
                        item.transform.SetParent(inListItem.transform);
                        item.transform.localPosition = Vector3.zero;
                        item.transform.localScale = Vector3.one;
                    }
                    break;
            }

            // Pending slots show the busy spinner on their rotating item. Every other tile that
            // has one, including all special tiles, has it hidden.
            if (rotatingObj != null)
            {
                if (saleInfo != null && saleInfo.mIsSentToServer)
                {
                    AnimationManager.Instance().LoadAnimationForElement(rotatingObj, "ui/connection_busy_anim", string.Empty, "assets/images/ui_graphics/chefs_store_ui", true);
                }
                else
                {
                    rotatingObj.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Starts placing an item for sale in a slot. A spinner is shown only if the tile at that
        /// content position carries StoreSceneBuyItem; then the manager is asked, and its reply
        /// redraws the slot through UpdateItemAtIndex. GetChild needs the slot id to be below the
        /// content's child count.
        /// </summary>
        public void PlaceItemForSale(int inSlotId, int inEntityId, int inCount, int inPrice)
        {
            GameObject itemContainer = m_ChefStore.m_SceneList.GetComponent<ScrollRect>().content.GetChild(inSlotId).gameObject;
            if(itemContainer != null)
            {
                if(itemContainer.transform.childCount == 1)
                {
                    itemContainer = itemContainer.transform.GetChild(0).gameObject;
                }

                StoreSceneBuyItem buyItem = itemContainer.GetComponent<StoreSceneBuyItem>();
                if(buyItem != null)
                {
                   AnimationManager.Instance().LoadAnimationForElement(buyItem.m_RotatingItem, "ui/connection_busy_anim", string.Empty, "assets/images/ui_graphics/chefs_store_ui", true);
                }
            }

            SCChefStoreManager.Instance.PlaceAnItemToSale(inSlotId, inEntityId, inCount, inPrice, new CSelectorWithParam(UpdateItemAtIndex));
        }

        /// <summary>
        /// Redraw callback: the payload is converted to a slot id, and only stored slots are
        /// redrawn, using the content child at that id as the wrapper.
        /// </summary>
        public void UpdateItemAtIndex(System.Object inData)
        {
            int slotId = Convert.ToInt32(inData);
            int unlockedSlotCount = SCChefStoreManager.Instance.GetUnlockedSlotCount();
            if(slotId < unlockedSlotCount)
            {
                GameObject itemContainer = m_ChefStore.m_SceneList.GetComponent<ScrollRect>().content.GetChild(slotId).gameObject;
                FillItemInfoForElement(itemContainer, slotId);
            }           
        }

        /// <summary>
        /// Purchase reply: redraws the slot and, if its state is now Sold, shows the storage
        /// collection effect for the item and count at the tile's position. Any other state only
        /// redraws.
        /// </summary>
        public void UpdatePurchasedItemAtIndex(System.Object inData)
        {
            int slotId = Convert.ToInt32(inData);
            int unlockedSlotCount = SCChefStoreManager.Instance.GetUnlockedSlotCount();
            if (slotId < unlockedSlotCount)
            {
                SCChefStoreSlotInfo saleInfo = SCChefStoreManager.Instance.GetSaleSlotInfo(slotId);

                GameObject itemContainer = m_ChefStore.m_SceneList.GetComponent<ScrollRect>().content.GetChild(slotId).gameObject;
                FillItemInfoForElement(itemContainer, slotId);

                if (saleInfo.mSaleStatus == SCChefStoreSlotStates.eSCChefStoreSlotStateSold)
                {
                    SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)saleInfo.mItermID);
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStorageCollectionUI(gameEntity, itemContainer.transform.position, saleInfo.mSaleCount, false, null);
                }
            }
        }

        /// <summary>
        /// Rebuilds the whole list, which runs ListItemOrder again and so recomputes every special
        /// index.
        /// </summary>
        public void UpdateItemAllItems(System.Object inData)
        {
            m_ChefStore.m_SceneList.GetComponent<ListHandler>().Reload();
        }

        #endregion

        #endregion

        #region ---------------------------------------------
        #region Scene Animations, Animation Handlers and Helper Functions

        /// <summary>
        /// Refuses to close while the tutorial handler processes close tag 10248. The starting
        /// value of true is always overwritten.
        /// </summary>
        public override bool CanCloseDialog()
        {
            bool isProcessed = true;
            isProcessed = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback(10248);
            return (!isProcessed);
        }

        /// <summary>
        /// Closes only when the tutorial handler lets tag 10248 through and no dialog load is in
        /// progress. The list's children are removed before the base close.
        /// </summary>
        public override void CloseDialog()
        {
            bool isProcessed = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback(10248);
            if (isProcessed == false && mIsDialogLoading == false)
            {
                m_ChefStore.m_SceneList.GetComponent<ListHandler>().RemoveAllChilds();
                base.CloseDialog();
            }            
        }

        /// <summary>
        /// End callback of the last FB blast. If FB slots can still be unlocked and the list has
        /// tiles, the manager unlocks them and the middle unlocked FB index becomes the row; it is
        /// read before the reload rebuilds the indices. After the reload the list pans to row / y
        /// when the row is above zero and strictly below y. Example: indices 6, 7, 8 give row 7,
        /// and with 12 tiles the pan is 7 / 12.
        /// </summary>
        public void FBSlotUnlockAnimDidEnd(object inObject)
        {
            ListHandler handler = m_ChefStore.m_SceneList.GetComponent<ListHandler>();
            int newAnimSlotIndex = -1;
            int itemCount = m_ChefStore.m_SceneList.GetComponent<ScrollRect>().content.childCount;

            if (SCChefStoreManager.Instance.CanUnlockFBSlots() && itemCount > 0)
            {
                SCChefStoreManager.Instance.CheckAndUnlockFBSlots();

                if (mUnlockedFBSlotIndices.Count > 0)
                {
                    int animatedIndex = mUnlockedFBSlotIndices[mUnlockedFBSlotIndices.Count / 2];
                    int loc = animatedIndex % (int)handler.ItemOrder.x;
                    newAnimSlotIndex = (animatedIndex - loc) / (int)handler.ItemOrder.x;
                }
                m_ChefStore.m_SceneList.GetComponent<ListHandler>().Reload();
                if (handler.CanScroll() && newAnimSlotIndex > 0)
                {
                    if (newAnimSlotIndex < handler.ItemOrder.y)
                    {
                        float numColumn = handler.ItemOrder.y;
                        float newVal = newAnimSlotIndex / numColumn;
                        handler.PanContentsBy(newVal, false);
                    }
                }               
            }
        }
        #endregion

        /// <summary>
        /// Computes the list layout and assigns the special indices. Stored slots take 0 to
        /// unlockedSlotCount - 1. In the own scene the unlocked FB tiles, the locked FB tile if it
        /// can be displayed, the buy tile and then each showable native ad for ids 6, 7 and 18 are
        /// appended in that order. Scrolling is enabled for more than three tiles.
        /// </summary>
        public UnityEngine.Vector2 ListItemOrder(GameObject list)
        {
            Vector2 order = new Vector2();
            int unlockedSlotCount = SCChefStoreManager.Instance.GetUnlockedSlotCount();
            mBuySlotIndex = -1;
            mLockedFBSlotIndex = -1;
            mNativeAdIndexIdInfos.Clear();
            mUnlockedFBSlotIndices.Clear();
            // Example: 5 slots, 2 unlocked FB slots, a displayable locked slot and showable ads 6
            // and 18 give FB tiles at 5 and 6, the locked tile at 7, buy at 8, ads at 9 and 10,
            // and the order (1, 11). A visitor with 3 slots gets (1, 3) and no scrolling.
            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                int unlockedFBSlotsCount = SCChefStoreManager.Instance.GetUnlockedFBSlotsCount();
                for (int indx = 0; indx < unlockedFBSlotsCount; indx++)
                {
                    // The post-increment uses the current count as the index and then advances it,
                    // so the special indices follow on without gaps.
                    mUnlockedFBSlotIndices.Add(unlockedSlotCount++);
                }

                if (SCChefStoreManager.Instance.CanDisplayLockedFBSlot())
                {
                    mLockedFBSlotIndex = unlockedSlotCount++;
                }
                
                mBuySlotIndex = unlockedSlotCount++;

                int[] nativeAids = new int[3] { 6, 7, 18 };
                for (int indx = 0; indx < nativeAids.Length; indx++)
                {
                    SCNativeAdInfo adInfo = SCAdConfigManager.Instance.GetNativeAdInfoWithId(nativeAids[indx]);
                    if (SCAdManager.Instance.CanShowNativeAd(adInfo))
                    {
                        // Each showable ad takes the next index and is keyed to the id its info
                        // returns.
                        mNativeAdIndexIdInfos[unlockedSlotCount++] = adInfo.GetId();
                    }
                }
            }

            // With x = 1 the column remainder in the row maths is 0, and each row holds one tile.
            order = new Vector2(1f, (float)unlockedSlotCount);
            if (order.y > 3f)
            {
                list.GetComponent<ListHandler>().SetCanScroll(true);
            }
            else
            {
                list.GetComponent<ListHandler>().SetCanScroll(false);
            }
            return order;
        }

        //  uilist scrollrecthandler delegate
        //      provides children
        public UnityEngine.GameObject ListItemAtIndex(GameObject list, int x, int y)
        {
            // Returns GetItemAtIndex's wrapper, which is null for an index that has no tile.
            GameObject item = null;
            item = GetItemAtIndex(x, y);
            return item;
        }

        #endregion
    }
}

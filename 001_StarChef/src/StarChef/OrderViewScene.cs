/*
 * Drives the order-ticket dialog for one order wheel: it lays out up to ten pending orders as
 * paper tickets, shows the selected order's items in six holder slots with owned-versus-needed
 * counts, and serves that order. Data comes from the order manager's pending list for
 * mSelectedOrderWheelType, indexed by mCurrentOrderIndex, which the detail, cost and serve methods
 * all read, so that index must stay inside the list. Taps from papers and holders come back
 * through SelectedObject, which selects a ticket or opens the item bubble. Serving runs at once
 * when the order is ready, or goes through an instant-purchase dialog priced by
 * GetBypassCashCount. The paper-fall animation then hands off to OrderPaperFallingAnimEnded, which
 * consumes recipes, credits the table and closes the view, while mShouldTakeTapOnPaper blocks taps
 * in between.
 */
using UnityEngine.UI;
using System.Collections.Generic;
using Neuron;
using UnityEngine;
using UnityEngine.Events;
using TapjoyUnity;

namespace StarChef
{
    /// <summary>
    /// A dialog that also acts as the delegate for its paper, holder and native-ad views, so their
    /// taps arrive in SelectedObject with the index each view was given in Initialize.
    /// </summary>
    public class OrderViewScene : DialogScene, SelectableViewDelegate
    {
        /* User Interface Components Start */

        public GameObject mOrderDetailsPanelHolder;
        /// <summary>
        /// The panel that ShowOrderDetails turns on or off; its parent mOrderDetailsPanelHolder is
        /// what the tutorial hooks hide.
        /// </summary>
        public GameObject mOrderDetailsPanel;

        //Order item description bubble
        public GameObject mOrderItemDetailsBubbleTag;
        /// <summary>
        /// Wired once in Initialize to OnClickCloseButton, which ignores taps while a paper is
        /// falling.
        /// </summary>
        public Button mOrderViewCloseButtonTag;
        /// <summary>
        /// Wired once in Initialize to OnClickServeOrderButton; ShowServeButton decides whether it
        /// is interactable.
        /// </summary>
        public Button mOrderServeButtonTag;

        /// <summary>
        /// The wheel graphic and its shaft are shown only when more than five orders are pending;
        /// see AddOrderXPAndCoinDetails.
        /// </summary>
        public GameObject mOrderViewSceneWheel;
        public GameObject mOrderViewSceneWheelShaft;
        /// <summary>
        /// Localized once in InitializeOrderScene; ShowServeButton shows it only when no waiter is
        /// free and the order counts as prepared.
        /// </summary>
        public Text mWaiterBusyText;
        /// <summary>
        /// Both masks are toggled together by ShowOrderViewMask and hidden again by
        /// InitializeOrderScene.
        /// </summary>
        public GameObject mOrderViewMask;
        public GameObject mOrderViewHolderMask;
        /// <summary>
        /// Indexed directly by order position, so it needs at least mMaxOrderCount entries; the
        /// loops in Initialize and AddOrderXPAndCoinDetails read all ten.
        /// </summary>
        public OrderWheelPaper[] mOrderWheelPapers;
        /// <summary>
        /// Indexed by item position within the selected order, so it needs at least mMaxItemCount
        /// entries; slot 5 doubles as the native-ad slot.
        /// </summary>
        public OrderWheelHolder[] mOrderWheelHolders;

        //Order wheel details callout
        public Text mCaloutRecipeName;
        /// <summary>
        /// The callout texts below fill the item bubble in ShowItemDetail; mSurprizeHeader replaces
        /// the recipe name for items whose count is zero.
        /// </summary>
        public Text mCaloutTime;
        public Text mCaloutApplienceName;
        public Image mItem4;
        public Text mSurprizeHeader;
        /// <summary>
        /// Hidden along with the recipe name for zero-count items in ShowItemDetail.
        /// </summary>
        public GameObject mClockindicator;
        /// <summary>
        /// Shown in holder slot 5 only when the selected order has fewer than six items and an ad
        /// is available.
        /// </summary>
        public GameObject mNativeAdIcon;
        /// <summary>
        /// Number of paper tickets; pending orders past the tenth are not drawn.
        /// </summary>
        private const int mMaxOrderCount = 10;
        /// <summary>
        /// Number of item holders per order; items past the sixth are not drawn.
        /// </summary>
        private const int mMaxItemCount = 6;
        /// <summary>
        /// Position of the selected order in the pending list and in mOrderWheelPapers; reset to 0
        /// by ShowOrderDetails when it points past the list.
        /// </summary>
        private uint mCurrentOrderIndex;
        private CRect mTempframe;
        /// <summary>
        /// Tap gate: cleared by ShowOrderPaperFalling and set again in OrderPaperFallingAnimEnded,
        /// so close, serve and paper taps are ignored during the fall animation.
        /// </summary>
        private bool mShouldTakeTapOnPaper;
        /// <summary>
        /// Chooses which pending list every lookup uses; Initialize resets it to the main wheel on
        /// its first run, so SetOrderWheelType must come after that.
        /// </summary>
        private SCApplianceSubTypes mSelectedOrderWheelType;

        /// <summary>
        /// True while this view has hidden the top menu and buttons; it pairs ShowOrderView with
        /// CloseOrderView so the controls are restored only once.
        /// </summary>
        private bool mShouldShowControls;
        /// <summary>
        /// Makes the body of Initialize run once, which keeps the button listeners from being added
        /// again on every InitializeOrderScene call.
        /// </summary>
        private bool mIsInitialized;
        /// <summary>
        /// The listener last added to the native-ad tap button, kept so the next refresh can remove
        /// it before adding a new one.
        /// </summary>
        private UnityAction mNativeAdTapAction;
        /* User Interface Components End */

        /* Class Methods Start */
        public void SetOrderWheelType(SCApplianceSubTypes inType) { mSelectedOrderWheelType = inType; }

        // Setup
        private void Initialize()
        {
            // Set on every call, even after the one-time setup, so outside taps never dismiss this
            // dialog.
            CanCloseDialogForOutsideTap = false;

            if (!mIsInitialized)
            {
                // Default state for a new view: first ticket selected, taps accepted, main order
                // wheel, controls not yet hidden.
                mCurrentOrderIndex = 0;
                mShouldTakeTapOnPaper = true;
                mSelectedOrderWheelType = SCApplianceSubTypes.eSCApplianceOrderWheel;

                mShouldShowControls = false;

                // On iPhone X the dialog moves up 2 units, the background down 2, the details
                // holder up 3 and the close button down 2; being inside the one-time block, the
                // shift is applied once.
                if (SCUtilities.IsDeviceIPhoneX())
                {
                    Vector3 tmpPos = gameObject.transform.localPosition;
                    tmpPos.y += 2;
                    gameObject.transform.localPosition = tmpPos;

                    tmpPos = mBackBGGO.transform.localPosition;
                    tmpPos.y -= 2;
                    mBackBGGO.transform.localPosition = tmpPos;

                    tmpPos = mOrderDetailsPanelHolder.transform.localPosition;
                    tmpPos.y += 3;
                    mOrderDetailsPanelHolder.transform.localPosition = tmpPos;

                    tmpPos = mOrderViewCloseButtonTag.transform.localPosition;
                    tmpPos.y -= 2;
                    mOrderViewCloseButtonTag.transform.localPosition = tmpPos;
                }

                //New order wheel

                for (int i = 0; i < mMaxOrderCount; i++)
                {
                    // Each paper gets its position in the array as paperIndex, which is the index
                    // that later comes back through SelectedObject.
                    mOrderWheelPapers[i].SetDelegate(this);
                    mOrderWheelPapers[i].paperIndex = i;
                }

                for (int i = 0; i < mMaxItemCount; i++)
                {
                    // Each holder gets its slot number as holderIndex, so a holder tap reports
                    // which item of the current order was tapped.
                    mOrderWheelHolders[i].SetDelegate(this);
                    mOrderWheelHolders[i].holderIndex = i;
                }

                //Close
                mOrderServeButtonTag.onClick.AddListener(delegate() { OnClickServeOrderButton(); });
                // Both button listeners are added only inside the one-time block; adding them on
                // every initialize would fire the handlers several times per tap.
                mOrderViewCloseButtonTag.onClick.AddListener(delegate() { OnClickCloseButton(); });
                // Hide the 'Title' of the Native Ad View.
                mSurprizeHeader.gameObject.SetActive(false);

                // Set last, so a failure earlier in the block lets the next call run the setup
                // again.
                mIsInitialized = true;
            }
        }

        // Called when the an instance is created before the Start() functions are called on the scene objects.
        public override void Awake()
        {
            // Registers for booster-pack offer end notifications; OnDestroy removes the
            // registration, and the callback refreshes the booster animations.
            base.Awake();
            SCOfferManager.Instance.SetBoosterPackOfferDidEndTarget(this, BoosterPackOfferDidEnd);
        }

        /// <summary>
        /// Releasing textures when the view is disabled covers both closing and destruction,
        /// because CloseOrderView deactivates the game object.
        /// </summary>
        public void OnDisable()
        {
            ReleaseLoadedTextures();
        }

        /// <summary>
        /// Closing first restores the top menu and buttons if this view had hidden them, then the
        /// booster callback is unregistered before the base teardown.
        /// </summary>
        public override void OnDestroy()
        {
            CloseOrderView();
            SCOfferManager.Instance.RemoveBoosterPackOfferDidEndTarget(this);

            base.OnDestroy();
        }

        /// <summary>
        /// Repeats the outside-tap setting before the base setup, so it holds even if SetupScene
        /// runs before Initialize.
        /// </summary>
        public override void SetupScene()
        {
            CanCloseDialogForOutsideTap = false;
            base.SetupScene();
        }

        /// <summary>
        /// Puts every paper and holder back into a hidden, non-interactable state and loads the
        /// paused booster animations; call it before UpdateOrders, since UpdateBoosterDetails uses
        /// the animation elements loaded here.
        /// </summary>
        public void InitializeOrderScene()
        {
            // The one-time setup has to run first so delegates, indexes and listeners exist before
            // the views are reset.
            Initialize();

            for (int i = 0; i < mMaxOrderCount; i++)
            {
                // All ten papers start hidden and non-interactable; AddOrderXPAndCoinDetails later
                // shows only those with a pending order.
                mOrderWheelPapers[i].gameObject.SetActive(false);
                mOrderWheelPapers[i].gameObject.GetComponent<Button>().interactable = false;
                mOrderWheelPapers[i].mTicketGlowEleTag.SetActive(false);

                // Booster animations are loaded for each paper that has a slot for them, paused at
                // once and hidden; UpdateBoosterDetails resumes them when a booster applies.
                if (mOrderWheelPapers[i].mOrderCoinsBoosterAnim != null)
                {
                    mOrderWheelPapers[i].mCoinsBoosterAnimElem = AnimationManager.Instance().LoadBoosterMagicAnimation(mOrderWheelPapers[i].mOrderCoinsBoosterAnim);
                    mOrderWheelPapers[i].mCoinsBoosterAnimElem.PauseAnimations();
                    mOrderWheelPapers[i].mOrderCoinsBoosterAnim.SetActive(false);
                }

                if (mOrderWheelPapers[i].mOrderXPBoosterAnim != null)
                {
                    mOrderWheelPapers[i].mXPBoosterAnimElem = AnimationManager.Instance().LoadBoosterMagicAnimation(mOrderWheelPapers[i].mOrderXPBoosterAnim);
                    mOrderWheelPapers[i].mXPBoosterAnimElem.PauseAnimations();
                    mOrderWheelPapers[i].mOrderXPBoosterAnim.SetActive(false);
                }
            }

            // Holders start hidden and disabled; ShowOrderDetails activates all six again when an
            // order is selected.
            for (int i = 0; i < mMaxItemCount; i++)
            {
                mOrderWheelHolders[i].gameObject.SetActive(false);
                mOrderWheelHolders[i].gameObject.GetComponent<Button>().interactable = false;
            }

            mOrderViewMask.SetActive(false);
            mOrderViewHolderMask.SetActive(false);

            // The item bubble, masks and serve button start off, while the close button stays
            // usable so the dialog can always be left.
            mOrderItemDetailsBubbleTag.SetActive(false);
            mOrderViewCloseButtonTag.interactable = true;
            mOrderServeButtonTag.interactable = false;

            // Set 'Waiter Busy' msg.
            if (mWaiterBusyText != null)
            {
                // The waiter-busy text is only styled and hidden here; ShowServeButton sets its
                // localized string when it has to show it.
                SCTextConfigManager.Instance().ApplyTextToTextComponent(mWaiterBusyText, "or_scene_waiter_busy", false, false, false);
                mWaiterBusyText.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Only switches the glow on; clearing the other glows is left to DeActivaeTicketGlows.
        /// </summary>
        public void ShowGlowForOrderPaper(int inIndex)
        {
            mOrderWheelPapers[inIndex].mTicketGlowEleTag.SetActive(true);
        }

        /// <summary>
        /// Refreshes the whole view: the tutorial handler may take over the paper and detail
        /// refresh, but the booster animations are updated in every case.
        /// </summary>
        public void UpdateOrders()
        {
            // Update Tutorial Specific Stuff.
            bool isTutorialHandled = SCTutorialManager.Instance().GetTutorialHandler().OrderViewSceneUpdateCallback(this);
            // When the tutorial callback returns true it has updated the view itself, so the
            // normal ticket and detail refresh is skipped.
            if (!isTutorialHandled)
            {
                AddOrderXPAndCoinDetails();
                ShowOrderDetails();
            }
            UpdateBoosterDetails();
        }

        /// <summary>
        /// Shows one paper per pending order, up to ten, with XP and coins including bonuses, a
        /// ready check and a NEW badge; unused papers are hidden.
        /// </summary>
        public void AddOrderXPAndCoinDetails()
        {
            List<SCOrder> pendingOrderWheelChits = SCOrderManager.Instance.GetPendingOrders(mSelectedOrderWheelType);

            // Five or fewer pending orders hide the wheel and shaft; six or more show them.
            if (pendingOrderWheelChits.Count <= 5)
            {
                mOrderViewSceneWheel.SetActive(false);
                mOrderViewSceneWheelShaft.SetActive(false);
            }
            else
            {
                mOrderViewSceneWheel.SetActive(true);
                mOrderViewSceneWheelShaft.SetActive(true);
            }

            for (int i = 0; i < mMaxOrderCount; i++)
            {
                OrderWheelPaper orderWheelPaper = mOrderWheelPapers[i];

                // Papers at or beyond the pending count are hidden, so a list of 3 orders shows
                // papers 0 to 2 and hides 3 to 9.
                if (i < pendingOrderWheelChits.Count)
                {
                    orderWheelPaper.gameObject.SetActive(true);
                    orderWheelPaper.gameObject.GetComponent<Button>().interactable = true;

                    // Every visible paper gets the plain ticket image here; ShowOrderDetails then
                    // swaps the selected one to the ready image.
                    UIUtilities.FillImage(orderWheelPaper.mPaperImage, "assets/images/ui_graphics/order_scene/order_paper.png", (Texture2D texObj) =>
                    {
                        // The callback records each loaded texture name once in
                        // mLoadedTextureNames and skips null textures or a null list.
                        if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
                            mLoadedTextureNames.Add(texObj.name);
                    });

                    SCTextConfigManager.Instance().ApplyTextToTextComponent(orderWheelPaper.mOrderXP, "or_scene_xp", true);
                    // Shown XP is the order's base XP plus the bonus, formatted with "{0:n0}" so,
                    // in an English culture, 1200 + 50 prints as "1,250".
                    int bonusXp = SCTelraRaManager.Instance().GetBonusXpForOrderWheelChit(pendingOrderWheelChits[i]);
                    orderWheelPaper.mOrderXP.SetText(string.Format("{0:n0}", pendingOrderWheelChits[i].GetXpPoints() + bonusXp));
                    orderWheelPaper.mOrderXP.resizeTextMinSize = 5;
                    orderWheelPaper.mOrderXP.alignment = TextAnchor.MiddleLeft;
                    orderWheelPaper.mOrderXP.gameObject.SetActive(true);

                    SCTextConfigManager.Instance().ApplyTextToTextComponent(orderWheelPaper.mOrderCoins, "or_scene_coin", true);
                    // The coin bonus comes from a different manager than the XP bonus, and a
                    // positive value switches the coin text to the green material.
                    int bonusCoins = SCAcademyManager.Instance().GetBonusCoinsForOrderWheelChit(pendingOrderWheelChits[i]);
                    orderWheelPaper.mOrderCoins.SetText(string.Format("{0:n0}", pendingOrderWheelChits[i].GetCoinPoints() + bonusCoins));
                    orderWheelPaper.mOrderCoins.resizeTextMinSize = 5;
                    orderWheelPaper.mOrderCoins.alignment = TextAnchor.MiddleLeft;
                    orderWheelPaper.mOrderCoins.gameObject.SetActive(true);

                    if (bonusCoins > 0)
                        orderWheelPaper.mOrderCoins.SetTextMaterial("Materials/UI_Green_FontMat");
                    else
                        orderWheelPaper.mOrderCoins.SetTextMaterial("Materials/Description_01_FontMat");

                    // The XP text's material is chosen by the benefit helper for order XP boosts,
                    // falling back to the description font material.
                    SCTelraRaManager.Instance().ApplyPILBenefitTextMaterialTo(orderWheelPaper.mOrderXP, TelraRaBenifitType.eXPBoostForOrders, 
                                                                                    SCDefaults.SC_UI_DESC_01_FONT_MATERIAL, false);

                    // The check mark uses the same paper index that the order manager uses to test
                    // readiness.
                    orderWheelPaper.mCheckImageTag.SetActive(SCOrderManager.Instance.IsOrderReady((uint)i, mSelectedOrderWheelType));
                    orderWheelPaper.mOrderNewIconTag.SetActive(pendingOrderWheelChits[i].IsNew());

                    // The NEW label is localized only when the badge is actually shown.
                    if (orderWheelPaper.mOrderNewIconTag.activeSelf)
                        orderWheelPaper.mNewText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("NEW_CAP"));
                }
                else
                {
                    orderWheelPaper.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Shortcut that always shows the details panel.
        /// </summary>
        public void ShowOrderDetails()
        {
            ShowOrderDetails(true);
        }

        /// <summary>
        /// With true, fills the details panel for the order at mCurrentOrderIndex, marks that paper
        /// as selected and updates the serve button; with false, hides the panel, the holders and
        /// the serve button.
        /// </summary>
        public void ShowOrderDetails(bool shouldShow)
        {
            // The panel follows the flag directly, so a false call hides it before the holders are
            // cleared below.
            mOrderDetailsPanel.SetActive(shouldShow);

            if (shouldShow)
            {
                List<SCOrder> pendingOrderWheelChits = SCOrderManager.Instance.GetPendingOrders(mSelectedOrderWheelType);
                // If the pending list shrank below the selected index, for example after a serve,
                // the selection falls back to the first ticket with its glow.
                if (mCurrentOrderIndex >= pendingOrderWheelChits.Count)
                {
                    ResetOrderTicket(mCurrentOrderIndex);
                    ShowGlowForOrderPaper(0);
                    mCurrentOrderIndex = 0;
                }

                // An empty pending list skips the whole detail fill, leaving the holders as they
                // were and the serve button untouched.
                if (pendingOrderWheelChits.Count > 0 && mCurrentOrderIndex >= 0 && mCurrentOrderIndex < pendingOrderWheelChits.Count)
                {
                    // The order and the paper are both taken at mCurrentOrderIndex, which relies
                    // on papers and pending orders sharing the same positions.
                    SCOrder orderOfChit = pendingOrderWheelChits[(int)mCurrentOrderIndex];
                    List<SCDeliverableItem> orderDetails = orderOfChit.GetOrderDetails();

                    // The selected paper switches to the ready image, loses its NEW badge and is
                    // marked touched, so the next AddOrderXPAndCoinDetails no longer shows it as
                    // new.
                    OrderWheelPaper orderWheelPaper = mOrderWheelPapers[mCurrentOrderIndex];
                    if (orderWheelPaper != null)
                    {
                        UIUtilities.FillImage(orderWheelPaper.mPaperImage, "assets/images/ui_graphics/order_scene/order_paper_ready.png");
                        orderWheelPaper.mOrderNewIconTag.SetActive(false);
                        orderOfChit.SetAsTouched();

                        ShowGlowForOrderPaper((int)mCurrentOrderIndex);
                        // The item count decides which holders show items; the rest are disabled,
                        // except slot 5 which may carry the native ad.
                        uint recipeCount = (uint)orderDetails.Count;

                        // All six holders are activated first and then filled, disabled, or used
                        // for the ad depending on their slot.
                        for (int i = 0; i < mMaxItemCount; i++)
                        {
                            OrderWheelHolder orderWheelHolder = mOrderWheelHolders[i];
                            if (orderWheelHolder != null)
                            {
                                orderWheelHolder.gameObject.SetActive(true);

                                Image itemImage = orderWheelHolder.mItemImageTag;
                                Text itemQTYText = orderWheelHolder.mItemQuantityText;
                                Text itemNeedText = orderWheelHolder.mItemNeedCountText;
                                Text itemNameText = orderWheelHolder.mItmeNameText;
                                GameObject itemTick = orderWheelHolder.mItemTickMark;

                                // Holders below the item count show an item: a normal recipe if
                                // its count is positive, or a surprise item showing only its
                                // appliance when the count is zero.
                                if (i < recipeCount)
                                {
                                    orderWheelHolder.isHolderEnabled = true;

                                    // A sixth item takes over slot 5, so an ad shown there by an
                                    // earlier refresh is hidden.
                                    if (i == 5)
                                    {
                                        // Hide the native ad IF already shown..
                                        if (mNativeAdIcon.IsVisible())
                                            mNativeAdIcon.SetActive(false);
                                    }

                                    // Normal item: shows the recipe image, owned count, needed
                                    // count and name, with a tick when enough are cooked.
                                    if (orderDetails[i].mCount > 0)
                                    {
                                        orderWheelHolder.GetComponent<Button>().interactable = true;

                                        // Owned count is the cooked stock for this recipe, or 0
                                        // when the recipe has never been cooked.
                                        int ownedRecipeCount = 0;
                                        Dictionary<uint, uint> recipesCollected = SCGameStateManager.Instance.GetCookedRecipes();
                                        if (recipesCollected.ContainsKey(orderDetails[i].mRecipeID))
                                            ownedRecipeCount = (int)recipesCollected[orderDetails[i].mRecipeID];

                                        SCGameEntity recipe = SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeRecipe, orderDetails[i].mRecipeID);
                                        itemImage.gameObject.SetActive(true);
                                        orderWheelHolder.mApplienceImage.gameObject.SetActive(false);
                                        // Earlier children of the item image are cleared before
                                        // the recipe image is filled again, so repeated refreshes
                                        // do not pile up images.
                                        itemImage.gameObject.RemoveAllChilds();

                                        SCGameObjectManager.Instance.FillRecipeForElement(itemImage, (int)orderDetails[i].mRecipeID, SCCookStates.eSCCookStateComplete, true, (Texture2D texObj) =>
                                        {
                                            if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
                                                mLoadedTextureNames.Add(texObj.name);
                                        });

                                        // Owned at or above the need ticks the item in normal
                                        // colour; below it, the owned number turns red, for
                                        // example owned 2 of 3 shows "2" in red next to "/3".
                                        if (ownedRecipeCount >= orderDetails[i].mCount)
                                        {
                                            itemTick.SetActive(true);
                                            SCTextConfigManager.Instance().ApplyTextToTextComponent(itemQTYText, "or_scene_req_qty", true);
                                            itemQTYText.color = itemNeedText.color;
                                        }
                                        else
                                        {
                                            itemTick.SetActive(false);
                                            SCTextConfigManager.Instance().ApplyTextToTextComponent(itemQTYText, "or_scene_req_qty_red", true);
                                            itemQTYText.color = UIUtilities.ConvertToUnityFontColor(SCDefaults.SC_UI_RED_TEXT_FONT_COLOR);
                                        }
                                        itemQTYText.SetText(ownedRecipeCount.ToString());
                                        itemQTYText.gameObject.SetActive(true);

                                        SCTextConfigManager.Instance().ApplyTextToTextComponent(itemNeedText, "or_scene_need_qty", true);
                                        // The need text carries its own slash, so the two texts
                                        // read as owned/needed side by side.
                                        itemNeedText.SetText("/" + orderDetails[i].mCount);
                                        itemNeedText.gameObject.SetActive(true);

                                        if (itemNameText != null)
                                        {
                                            SCTextConfigManager.Instance().ApplyTextToTextComponent(itemNameText, "or_scene_item_name", false);
                                            itemNameText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(recipe.GetEntityName()));
                                            itemNameText.gameObject.SetActive(true);
                                        }
                                    }
                                    else
                                    {
                                        // Surprise item: the recipe's first station, if it has
                                        // one, is the appliance whose image is shown in place of
                                        // the recipe.
                                        SCGameEntity recipe = SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeRecipe, orderDetails[i].mRecipeID);
                                        SCGameEntity req_app = null;
                                        if (recipe != null && recipe.GetStations().Count > 0)
                                            req_app = SCGameEntityManager.Instance.GetGameEntity((uint)recipe.GetStations()[0]);

                                        orderWheelHolder.gameObject.GetComponent<Button>().interactable = true;

                                        itemImage.gameObject.SetActive(false);
                                        // The base appliance image path is built first; with a
                                        // known appliance its first image name is appended to it.
                                        string appString = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeAppliance, 0);

                                        if (req_app != null)
                                        {
                                            appString = appString + "/" + req_app.GetImageName(0);

                                            // A texture key is formatted from the appliance's
                                            // type, id and first image name; if that texture
                                            // loads, it becomes the sprite directly.
                                            string appString2 = CUtilities.CStringWithFormat("o_%d_%d_%s.texture", req_app.GetEntityType(), req_app.GetEntityID(), req_app.GetImageName(0));
                                            orderWheelHolder.mApplienceImage.color = Color.clear;

                                            Texture2D loadedtexture2d = CTextureManager.Instance().LoadTextureWithFile(appString2, TextureAlpha.TextureAlphaHigh);

                                            // When that texture does not load, the entity image
                                            // loader fills the appliance image instead.
                                            if (loadedtexture2d == null)
                                            {
                                                LoadEntityImageToElement(req_app, orderWheelHolder.mApplienceImage, false);
                                                itemImage.gameObject.SetActive(false);
                                                orderWheelHolder.mApplienceImage.gameObject.SetActive(true);
                                            }
                                            else
                                            {
                                                //Extract it's rect
                                                Rect imagesRect = new Rect(0, 0, loadedtexture2d.width, loadedtexture2d.height);
                                                // The sprite covers the whole texture with a centred
                                                // pivot and 100 pixels per unit.
                                                orderWheelHolder.mApplienceImage.sprite = Sprite.Create(loadedtexture2d, imagesRect, new Vector2(0.5f, 0.5f), 100f);
                                                orderWheelHolder.mApplienceImage.gameObject.SetActive(true);
                                            }
                                        }
                                        else
                                        {
                                            orderWheelHolder.mApplienceImage.gameObject.SetActive(false);
                                        }

                                        // Surprise items hide the quantity texts and tick and
                                        // label the slot with the surprise text style.
                                        itemQTYText.gameObject.SetActive(false);
                                        itemNeedText.gameObject.SetActive(false);
                                        if (itemNameText != null)
                                        {
                                            SCTextConfigManager.Instance().ApplyTextToTextComponent(itemNameText, "or_scene_suprise", false);
                                            itemNameText.gameObject.SetActive(true);
                                        }

                                        itemTick.SetActive(false);
                                    }
                                }
                                else
                                {
                                    // Slot 5 with no item is cleared like any empty holder and
                                    // then offered to the native ad.
                                    if (i == 5)
                                    {
                                        orderWheelHolder.isHolderEnabled = false;
                                        orderWheelHolder.GetComponent<Button>().interactable = false;

                                        itemImage.gameObject.SetActive(false);
                                        orderWheelHolder.mApplienceImage.gameObject.SetActive(false);
                                        itemQTYText.gameObject.SetActive(false);
                                        itemNeedText.gameObject.SetActive(false);

                                        if (itemNameText != null)
                                            itemNameText.gameObject.SetActive(false);

                                        itemTick.SetActive(false);

                                        // Show NativeAd at this placeholder.
                                        SCNativeAdInfo fpNativeAdInfo = SCAdConfigManager.Instance.GetNativeAdInfoWithId(27);
                                        // The ad icon is shown only when both the ad info and a
                                        // Facebook native ad for its placement exist; otherwise
                                        // the slot stays empty.
                                        CFBNativeAd fbNativeAdObjIconInfo = null;
                                        if (fpNativeAdInfo != null)
                                        {
                                            // fb header ad
                                            fbNativeAdObjIconInfo = CFacebookHandler.SharedManager().GetNativeAdWithPlacementID(fpNativeAdInfo.GetPlacementId());
                                        }

                                        if (fpNativeAdInfo != null && fbNativeAdObjIconInfo != null)
                                        {
                                            mNativeAdIcon.SetActive(true);

                                            // The ad view reports back to this scene with its slot
                                            // index, and the icon sprite is built from the ad's
                                            // icon texture only when that texture exists.
                                            StoreSceneNativeAdItem adView = mNativeAdIcon.GetComponent<StoreSceneNativeAdItem>();
                                            adView.SetDelegate(this);
                                            adView.itemData = i;

                                            if (fbNativeAdObjIconInfo != null)
                                            {
                                                Texture2D tex = fbNativeAdObjIconInfo.GetIconTexture();

                                                if (tex != null)
                                                {
                                                    Rect imagesRect = new Rect(0, 0, tex.width, tex.height);
                                                    Sprite sp = Sprite.Create(tex, imagesRect, new Vector2(0.5f, 0.5f), 100f);
                                                    adView.m_FBNativeAdIcon.GetComponent<Image>().sprite = sp;
                                                    adView.m_FBNativeAdIcon.GetComponent<Image>().color = Color.white;

                                                    adView.PlacementId = fpNativeAdInfo.GetPlacementId();
                                                    adView.NativeAdType = 1;

                                                    // Add tap action click on Ad...
                                                    Button tapButton = adView.m_FBNativeAdTapArea.GetComponent<Button>();
                                                    // The previous tap listener is removed before the
                                                    // new one is added, so repeated refreshes leave one
                                                    // listener on the ad button.
                                                    if (mNativeAdTapAction != null)
                                                        tapButton.onClick.RemoveListener(mNativeAdTapAction);
                                                    // The closure checks at tap time whether the native
                                                    // ad can still be shown, not when the listener is
                                                    // created.
                                                    mNativeAdTapAction = () =>
                                                    {
                                                        if (SCAdManager.Instance.CanShowNativeAd(fpNativeAdInfo))
                                                            SCAdManager.Instance.ShowNativeAdView(fpNativeAdInfo);
                                                    };
                                                    tapButton.onClick.AddListener(mNativeAdTapAction);
                                                }
                                            }

                                            // Set sponsored text
                                            adView.m_FBNativeAdSponsoredText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("SPONSORED"));
                                        }
                                    }
                                    else
                                    {
                                        // Empty holders other than slot 5 are made
                                        // non-interactable with every part hidden.
                                        orderWheelHolder.isHolderEnabled = false;
                                        orderWheelHolder.GetComponent<Button>().interactable = false;

                                        itemImage.gameObject.SetActive(false);
                                        orderWheelHolder.mApplienceImage.gameObject.SetActive(false);
                                        itemQTYText.gameObject.SetActive(false);
                                        itemNeedText.gameObject.SetActive(false);

                                        if (itemNameText != null)
                                            itemNameText.gameObject.SetActive(false);

                                        itemTick.SetActive(false);
                                    }
                                }
                            }
                        }
                    }

                    // Do I need to show it?
                    ShowServeButton();
                }
            }
            else
            {
                // Hiding the panel also hides all six holders and the serve button.
                for (int i = 0; i < mMaxItemCount; i++)
                    mOrderWheelHolders[i].gameObject.SetActive(false);

                mOrderServeButtonTag.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Shows and runs, or hides and pauses, the coin and XP booster animations on each of the
        /// ten papers; the elements loaded by InitializeOrderScene must already exist.
        /// </summary>
        public void UpdateBoosterDetails()
        {
            // Booster pack info is read once and used for every paper.
            SCUserBoosterPackInfo currentBoosterPackInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();

            for (int i = 0; i < mMaxOrderCount; i++)
            {
                OrderWheelPaper orderWheelPaper = mOrderWheelPapers[i];

                if (orderWheelPaper != null)
                {
                    GameObject tmpCoinsBoosterAnim = orderWheelPaper.mOrderCoinsBoosterAnim;
                    GameObject tmpXPBoosterAnim = orderWheelPaper.mOrderXPBoosterAnim;

                    if (tmpCoinsBoosterAnim != null)
                    {
                        // The coin animation runs when the dialog is active with an active
                        // order-coins booster pack, or whenever the challenge event grants a coin
                        // reward booster even if the dialog is inactive.
                        if ((gameObject.activeSelf && currentBoosterPackInfo.IsActive() && currentBoosterPackInfo.IsOfType((int)SCBoosterPackType.eSCBoosterPackTypeOrderCoins)) ||
                            SCRevChefChallengeEventManager.Instance().IsEnabledRewardBoosterCoin())
                        {
                            tmpCoinsBoosterAnim.SetActive(true);
                            orderWheelPaper.mCoinsBoosterAnimElem.ResumeAnimations();
                            tmpCoinsBoosterAnim.SetAlpha(1f);
                        }
                        else
                        {
                            tmpCoinsBoosterAnim.SetActive(false);
                            orderWheelPaper.mCoinsBoosterAnimElem.PauseAnimations();
                        }
                    }

                    if (tmpXPBoosterAnim != null)
                    {
                        // The same rule for XP, using the order-XP pack type and the event's XP
                        // booster flag.
                        if ((gameObject.activeSelf && currentBoosterPackInfo.IsActive() && currentBoosterPackInfo.IsOfType((int)SCBoosterPackType.eSCBoosterPackTypeOrderXP)) ||
                            SCRevChefChallengeEventManager.Instance().IsEnabledRewardBoosterXP())
                        {
                            tmpXPBoosterAnim.SetActive(true);
                            orderWheelPaper.mXPBoosterAnimElem.ResumeAnimations();
                            tmpXPBoosterAnim.SetAlpha(1f);
                        }
                        else
                        {
                            tmpXPBoosterAnim.SetActive(false);
                            orderWheelPaper.mXPBoosterAnimElem.PauseAnimations();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the selection without refreshing the view; call ShowOrderDetails afterwards to show
        /// it.
        /// </summary>
        public void SetCurrentOrderIndex(uint inIndex)
        {
            mCurrentOrderIndex = inIndex;
        }

        /// <summary>
        /// Shows the serve button and decides whether it can be tapped from the order's readiness,
        /// the player's level and whether a waiter is free.
        /// </summary>
        public void ShowServeButton()
        {
            // Readiness is checked for the selected order on the selected wheel.
            bool orderPrepared = SCOrderManager.Instance.IsOrderReady(mCurrentOrderIndex, mSelectedOrderWheelType);
            uint userLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();

            // If User Level is more than SimMentor/StarChef level, then show Serve button even though needed items are not cooked...
            // Simmentor chit is not serving.
            if (userLevel > 4)
                orderPrepared = true;

            // The button is always shown and reset to full alpha with the busy text hidden, so
            // state from a previous call does not carry over.
            mOrderServeButtonTag.gameObject.SetActive(true);
            mOrderServeButtonTag.interactable = orderPrepared;

            // Above level 4 the button is enabled even for an unready order; tapping it then leads
            // ServeOrder to the instant-purchase dialog.
            UIUtilities.SetAlpha(mOrderServeButtonTag.gameObject.GetComponent<Image>(), 1f);
            mWaiterBusyText.gameObject.SetActive(false);

            // A free waiter id of 0 dims the button to half alpha and disables it, whatever the
            // readiness, and the busy message appears only when the order counts as prepared.
            if (SCWaiterManager.Instance.GetFreeWaiterID(mSelectedOrderWheelType) == 0)
            {
                UIUtilities.SetAlpha(mOrderServeButtonTag.gameObject.GetComponent<Image>(), 0.5f);
                mOrderServeButtonTag.interactable = false;

                // Show 'Waiter Busy' msg if order is prepared.
                if (mWaiterBusyText != null && orderPrepared)
                {
                    mWaiterBusyText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("WAITER_BUSY"));
                    mWaiterBusyText.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Serves the selected order when it is ready or when shouldByPass is true; otherwise opens
        /// the instant-serve dialog whose confirm action calls back with the bypass set.
        /// </summary>
        public void ServeOrder(bool shouldByPass = false)
        {
            // Taps arriving while a paper is falling are ignored entirely.
            if (mShouldTakeTapOnPaper)
            {
                // Readiness is checked again here rather than trusting the button state, since
                // ShowServeButton can enable the button for unready orders.
                bool orderPrepared = SCOrderManager.Instance.IsOrderReady(mCurrentOrderIndex, mSelectedOrderWheelType);

                // The serve path plays the bell, tells the tutorial, then starts the paper fall;
                // the order is consumed later in OrderPaperFallingAnimEnded.
                if (orderPrepared || shouldByPass)
                {
                    SCAudioManager.SC_PLAY_SFX("service_bell_01_48k");
                    SCTutorialManager.Instance().GetTutorialHandler().ServeButtonTappedCallback();
                    ShowOrderPaperFalling();

                    // Bypass serves also set the bypass variables and send the cash bypass event
                    // before the common events.
                    if (shouldByPass)
                    {
                        SCEventManager.Instance.SetBypassGlobalVariables("OrderBypass", mMaxOrderCount);
                        SCEventManager.Instance.SendBypassWithCashEvents(mMaxOrderCount);
                    }

                    // Send fun nuggets event
                    SCEventManager.Instance.SendFunNuggetsEvent(mMaxOrderCount);
                    SegTar.GameLearningDataManager.Instance.TrackGameActivity(SegTar.eGameActivityType.eCoreLoop);
                }
                else
                {
                    // The dialog receives the cash price for the missing dishes and the per-recipe
                    // shortfall list, with DoInstantServe as its confirm callback.
                    int cashCount = GetBypassCashCount();
                    List<InstantPurchaseInfo> missingIngredientInfo = GetMissingIngredientsInfo();
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInstantDialog(SCInstantType.eSCInstantServe, 
                                                                                                (uint)cashCount, missingIngredientInfo, 
                                                                                                DoInstantServe, null, null);
                }
            }
        }

        /// <summary>
        /// The dialog's argument is ignored; serving proceeds with the readiness check skipped.
        /// </summary>
        public void DoInstantServe(object inObject) { ServeOrder(true); }

        /// <summary>
        /// Collects the recipe ids of the selected order that are short, never cooked, or listed as
        /// new; a recipe both short and new is added twice.
        /// </summary>
        public List<int> GetMissingRecipes()
        {
            List<int> missingRecipes = new List<int>();

            // Indexes the pending list directly, so mCurrentOrderIndex must be within it.
            SCOrder orderOfChit = SCOrderManager.Instance.GetPendingOrders(mSelectedOrderWheelType)[(int)mCurrentOrderIndex];
            SCGameStateManager gameState = SCGameStateManager.Instance;
            Dictionary<uint, uint> recipesCollected = gameState.GetCookedRecipes();
            List<int> newRecipes = gameState.GetNewRecipes();

            // Recipes never cooked are always added; cooked ones are added when stock is below the
            // count and again when they are in the new-recipes list.
            for (int i = 0; i < orderOfChit.GetOrderDetails().Count; i++)
            {
                SCDeliverableItem deliverableOrderItem = orderOfChit.GetOrderDetails()[i];
                if (recipesCollected.ContainsKey(deliverableOrderItem.mRecipeID))
                {
                    if (recipesCollected[deliverableOrderItem.mRecipeID] < deliverableOrderItem.mCount)
                        missingRecipes.Add((int)deliverableOrderItem.mRecipeID);
                    
                    if (newRecipes.Contains((int)deliverableOrderItem.mRecipeID))
                        missingRecipes.Add((int)deliverableOrderItem.mRecipeID);
                }
                else
                    missingRecipes.Add((int)deliverableOrderItem.mRecipeID);
            }

            return missingRecipes;
        }

        /// <summary>
        /// Builds one purchase entry per shortfall of the selected order: have and need counts for
        /// short recipes, and have 0 with need at least 1 for new or never-cooked ones.
        /// </summary>
        public List<InstantPurchaseInfo> GetMissingIngredientsInfo()
        {
            List<InstantPurchaseInfo> missingIngredientInfo = new List<InstantPurchaseInfo>();

            // Indexes the pending list directly, so mCurrentOrderIndex must be within it.
            SCOrder orderOfChit = SCOrderManager.Instance.GetPendingOrders(mSelectedOrderWheelType)[(int)mCurrentOrderIndex];
            SCGameStateManager gameState = SCGameStateManager.Instance;
            Dictionary<uint, uint> recipesCollected = gameState.GetCookedRecipes();
            List<int> newRecipes = gameState.GetNewRecipes();

            for (int i = 0; i < orderOfChit.GetOrderDetails().Count; i++)
            {
                SCDeliverableItem deliverableOrderItem = orderOfChit.GetOrderDetails()[i];

                // Cooked recipe: a shortfall entry copies both counts, for example 1 owned of 3
                // gives have 1, need 3.
                if (recipesCollected.ContainsKey(deliverableOrderItem.mRecipeID))
                {
                    if (recipesCollected[deliverableOrderItem.mRecipeID] < deliverableOrderItem.mCount)
                    {
                        InstantPurchaseInfo purchaseInfo = new InstantPurchaseInfo();
                        purchaseInfo.mEntityId = (int)deliverableOrderItem.mRecipeID;
                        purchaseInfo.mHaveCount = (int)recipesCollected[deliverableOrderItem.mRecipeID];
                        purchaseInfo.mNeedCount = (int)deliverableOrderItem.mCount;

                        missingIngredientInfo.Add(purchaseInfo);
                    }

                    // A new recipe also gets its own entry with have 0 and need raised to 1 when
                    // the order's count is 0, so a recipe that is both short and new appears
                    // twice.
                    if (newRecipes.Contains((int)deliverableOrderItem.mRecipeID))
                    {
                        InstantPurchaseInfo purchaseInfo = new InstantPurchaseInfo();
                        purchaseInfo.mEntityId = (int)deliverableOrderItem.mRecipeID;
                        purchaseInfo.mHaveCount = 0;
                        int count = (int)deliverableOrderItem.mCount;
                        if (count == 0)
                            count = 1;
                        purchaseInfo.mNeedCount = count;

                        missingIngredientInfo.Add(purchaseInfo);
                    }
                }
                else
                {
                    // Never-cooked recipe: have 0 and need equal to the count, or 1 for a
                    // zero-count surprise item.
                    InstantPurchaseInfo purchaseInfo = new InstantPurchaseInfo();
                    purchaseInfo.mEntityId = (int)deliverableOrderItem.mRecipeID;
                    purchaseInfo.mHaveCount = 0;
                    int count = (int)deliverableOrderItem.mCount;
                    if (count == 0)
                        count = 1;
                    purchaseInfo.mNeedCount = count;

                    missingIngredientInfo.Add(purchaseInfo);
                }
            }

            return missingIngredientInfo;
        }

        /// <summary>
        /// Prices the missing dishes of the selected order in cash: for each recipe, the goodies of
        /// its ingredients plus the cook time for it and for any intermediate recipes, summed over
        /// all items.
        /// </summary>
        public int GetBypassCashCount()
        {
            // Zero is returned when nothing is missing or no recipe entity is found.
            int bypassCashCount = 0;

            // Indexes the pending list directly, so mCurrentOrderIndex must be within it.
            SCOrder orderOfChit = SCOrderManager.Instance.GetPendingOrders(mSelectedOrderWheelType)[(int)mCurrentOrderIndex];
            Dictionary<uint, uint> recipesCollected = SCGameStateManager.Instance.GetCookedRecipes();
            List<int> newRecipes = SCGameStateManager.Instance.GetNewRecipes();

            for (int i = 0; i < orderOfChit.GetOrderDetails().Count; i++)
            {
                SCDeliverableItem deliverableOrderItem = orderOfChit.GetOrderDetails()[i];
                // Needed count starts as the full order count and is cut down by stock below.
                int neededCount = (int)deliverableOrderItem.mCount;

                // With stock, needed is count minus owned, clamped at zero, so owning 5 of 3 needs
                // 0 and owning 1 of 3 needs 2.
                if (recipesCollected.ContainsKey(deliverableOrderItem.mRecipeID))
                {
                    neededCount = (int)(deliverableOrderItem.mCount - recipesCollected[deliverableOrderItem.mRecipeID]);
                    if (neededCount < 0)
                        neededCount = 0;

                    // A new recipe with a zero count is charged for one dish, as is a never-cooked
                    // recipe with a zero count.
                    if (newRecipes.Contains((int)deliverableOrderItem.mRecipeID) && deliverableOrderItem.mCount == 0)
                        neededCount = 1;
                }
                else if (neededCount == 0)
                    neededCount = 1;

                // Recipes with nothing needed, or with no entity found, add nothing to the price.
                SCGameEntity recipe = SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeRecipe, deliverableOrderItem.mRecipeID);

                // Goodies and cash are gathered per recipe and converted at the end, so every
                // ingredient's goodies go through a single cash conversion.
                if (recipe != null && neededCount > 0)
                {
                    List<SCAssociatedItemInfo> assocItemList = recipe.GetAssociatedItems();

                    int goodiesRequired = 0;
                    int cashRequired = 0;
                    int cashForTime = 0;

                    // Each associated item is needed its own count times the dishes missing, for
                    // example 2 per dish with 3 dishes needed gives 6.
                    for (int ii = 0; ii < assocItemList.Count; ii++)
                    {
                        SCGameEntity assoctiateItem = SCGameEntityManager.Instance.GetGameEntity((uint)assocItemList[ii].mItemID);
                        int reqCount = assocItemList[ii].mCount * neededCount;

                        // An ingredient that is itself a recipe is priced through its own
                        // ingredients plus its cook time.
                        if (assoctiateItem.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
                        {
                            int intermediateGoodies = 0;

                            // The intermediate's goodies per unit are the sum of its ingredients'
                            // goodies times their counts, for example 4 and 3 units of goodies 2
                            // give 4 × 1 + 3 × 2 = 10.
                            SCGameEntity tempRecipe = SCGameEntityManager.Instance.GetGameEntity((uint)assocItemList[ii].mItemID);
                            List<SCAssociatedItemInfo> tempList = tempRecipe.GetAssociatedItems();
                            for (int iii = 0; iii < tempList.Count; iii++)
                            {
                                SCGameEntity tempEntity = SCGameEntityManager.Instance.GetGameEntity((uint)tempList[iii].mItemID);
                                intermediateGoodies += tempEntity.GetGoodiesRequired() * tempList[iii].mCount;
                            }

                            // Those per-unit goodies scale by the required count, so 10 per unit
                            // with 6 required adds 60 goodies.
                            goodiesRequired += intermediateGoodies * reqCount;
                            // The intermediate's cook time is multiplied by the required count
                            // before conversion, and the resulting cash is added at once.
                            cashForTime = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)(tempRecipe.GetBuildTime() * reqCount), SCTimeLinearType.eSCPurposeRecipeCook);
                            cashRequired += cashForTime;
                        }
                        else
                        {
                            // A plain ingredient adds its goodies times the required count.
                            goodiesRequired += assoctiateItem.GetGoodiesRequired() * reqCount;
                        }
                    }

                    // The summed goodies become cash in one conversion, added to any intermediate
                    // cook-time cash.
                    cashRequired += (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForGoodies((uint)goodiesRequired);
                    // The recipe's own cook time for all the missing dishes is then converted and
                    // added.
                    cashForTime = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)(recipe.GetBuildTime() * neededCount), SCTimeLinearType.eSCPurposeRecipeCook);
                    cashRequired += cashForTime;

                    // Each recipe's total feeds the order total that ServeOrder shows in the
                    // instant dialog.
                    bypassCashCount += cashRequired;
                }
            }

            return bypassCashCount;
        }

        /// <summary>
        /// Opens the info bubble above the holder at inItemIndex for the selected order, showing
        /// name, appliance and cook time, or a surprise header for zero-count items.
        /// </summary>
        public void ShowItemDetail(int inItemIndex)
        {
            // During certain tutorial steps the bubble is suppressed entirely.
            uint tutorialNumber = SCTutorialManager.Instance().GetCurrentTutorialNumber();
            bool shouldShowItemdetails = true;

            if (SCTutorialManager.Instance().GetIsTutorialActive())
            {
                if (tutorialNumber == 6 ||
                    tutorialNumber == 13 ||
                    tutorialNumber == 43 ||
                    tutorialNumber == 70)
                {
                    shouldShowItemdetails = false;
                }
            }

            // The item index is the holder index, which matches the position in the order's item
            // list.
            if (shouldShowItemdetails)
            {
                // Indexes the pending list and the item list directly, so both indexes must be in
                // range.
                SCOrder orderOfChit = SCOrderManager.Instance.GetPendingOrders(mSelectedOrderWheelType)[(int)mCurrentOrderIndex];

                List<SCDeliverableItem> orderDetails = orderOfChit.GetOrderDetails();
                int recipeId = (int)orderDetails[inItemIndex].mRecipeID;
                int recipeCount = (int)orderDetails[inItemIndex].mCount;

                SCGameEntity recipe = SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeRecipe, (uint)recipeId);

                SCGameEntity app = null;
                // The appliance is the recipe's first station; with no station the name stays
                // empty and no workshop bonus is checked.
                if (recipe.GetStations().Count > 0)
                    app = SCGameEntityManager.Instance.GetGameEntity((uint)recipe.GetStations()[0]);

                string appName = string.Empty;
                if (app != null)
                    appName = app.GetEntityName();

                // The bubble is first placed at the holder's world position, then moved in local
                // space relative to that point.
                GameObject itemTag = mOrderWheelHolders[inItemIndex].gameObject;
                Vector3 itemPos = itemTag.transform.position;

                mOrderItemDetailsBubbleTag.transform.position = itemPos;
                Vector3 newBubblePos = mOrderItemDetailsBubbleTag.transform.localPosition;

                // Show bubble above icon if iPad...
                if (SCUtilities.IsDeviceIPad())
                {
                    // On iPad the bubble is raised by half the holder height; elsewhere also by
                    // half the bubble's own height, so it sits fully above the icon.
                    newBubblePos.y += (itemTag.GetComponent<RectTransform>().rect.height / 2);
                }
                else // iPhone..
                {
                    newBubblePos.y += (itemTag.GetComponent<RectTransform>().rect.height / 2) + (mOrderItemDetailsBubbleTag.gameObject.GetComponent<RectTransform>().rect.height / 2);
                }

                // Horizontally the bubble is aligned to the local x of the holder's parent rather
                // than of the holder.
                newBubblePos.x = itemTag.transform.parent.localPosition.x;
                mOrderItemDetailsBubbleTag.gameObject.transform.localPosition = newBubblePos;

                // Show tooltip bubble
                mOrderItemDetailsBubbleTag.SetActive(true);

                // Fill the Tooltip data
                if (recipeCount > 0)
                {
                    // Normal item: the recipe name, appliance, cook time and clock are shown and
                    // the surprise header hidden.
                    mSurprizeHeader.gameObject.SetActive(false);
                    mCaloutRecipeName.gameObject.SetActive(true);
                    mCaloutTime.gameObject.SetActive(true);
                    mCaloutApplienceName.gameObject.SetActive(true);
                    mClockindicator.SetActive(true);

                    SCTextConfigManager.Instance().ApplyTextToTextComponent(mCaloutRecipeName, "or_scene_item_name", false);
                    mCaloutRecipeName.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(recipe.GetEntityName()));

                    SCTextConfigManager.Instance().ApplyTextToTextComponent(mCaloutApplienceName, "or_scene_cook_app", false);
                    mCaloutApplienceName.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(appName));

                    SCTextConfigManager.Instance().ApplyTextToTextComponent(mCaloutTime, "or_scene_item_name", false);
                    // Cook time is the recipe's resultant time from the game utilities, shown in
                    // short form; a positive workshop bonus for the appliance turns it green.
                    int totalTimeToCook = SCGameUtilities.GetResultantCookTimeForRecipe(recipe);
                    mCaloutTime.SetText(SCUtilities.GetShortStringForTime(totalTimeToCook));

                    if (app != null)
                    {
                        int bonusPer = SCWorkshopManager.Instance().GetBonusPerForEntityWithId((int)app.GetEntityID());

                        if (bonusPer > 0)
                            mCaloutTime.SetTextMaterial("Materials/UI_Green_FontMat");
                        else
                            mCaloutTime.SetTextMaterial("Materials/Description_01_FontMat");
                    }

                    UIUtilities.FillApplianceImage(mItem4, app);
                }
                else
                {
                    // Zero-count item: the surprise header replaces the recipe name and the time
                    // and clock are hidden, while the appliance name and image are still shown.
                    mSurprizeHeader.gameObject.SetActive(true);
                    mCaloutRecipeName.gameObject.SetActive(false);
                    mClockindicator.SetActive(false);
                    SCTextConfigManager.Instance().ApplyTextToTextComponent(mSurprizeHeader, "SC_ORDVW_NEW_COOK", false);
                    mSurprizeHeader.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("SC_ORDVW_NEW_COOK"));

                    //Hide the cookime

                    mCaloutTime.gameObject.SetActive(false);
                    // The appliance name is shown in both cases, and can be empty when the recipe
                    // has no station.
                    mCaloutApplienceName.gameObject.SetActive(true);

                    SCTextConfigManager.Instance().ApplyTextToTextComponent(mCaloutApplienceName, "or_scene_cook_app", false);
                    mCaloutApplienceName.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(appName));

                    UIUtilities.FillApplianceImage(mItem4, app);
                }
            }
        }

        /// <summary>
        /// The argument is unused; SelectedObject passes null when a holder reports a negative
        /// index.
        /// </summary>
        public void HideItemDetail(object inElement) { mOrderItemDetailsBubbleTag.SetActive(false); }

        /// <summary>
        /// Activates the dialog, fades in the background and hides the top menu and buttons, doing
        /// the hiding only once until CloseOrderView undoes it.
        /// </summary>
        public void ShowOrderView()
        {
            gameObject.SetActive(true);

            // Clearing the loading flag marks the dialog as shown.
            mIsDialogLoading = false;

            // The background starts clear and fades to the alpha held in mBGColor.size.height over
            // 95% of the show animation time.
            if (mBackBGGO != null && mBackBGGO.GetComponent<Image>() != null)
            {
                mBackBGGO.GetComponent<Image>().color = Color.clear;
                mBackBGGO.GetComponent<Image>().enabled = true;
                LeanTween.alpha(mBackBGGO.GetComponent<RectTransform>(), mBGColor.size.height, mShowAnimDuration * 0.95f);
            }

            //Disable the UI line up
            if (!mShouldShowControls)
            {
                // The controls are hidden only when the user interface scene exists, but the flag
                // is set either way.
                if (SCUserInterfaceManager.Instance().GetUserInterfaceScene()  != null )
                {
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(false, false);
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIButtonsVisibility(false, false, false);
                }

                mShouldShowControls = true;
            }
        }

        /// <summary>
        /// Deactivates the dialog and restores the top menu and buttons only if ShowOrderView hid
        /// them; also reached from OnDestroy.
        /// </summary>
        public void CloseOrderView()
        {
            gameObject.SetActive(false);
            // The flag keeps repeated closes from restoring the controls again.
            if (mShouldShowControls)
            {
                if (SCUserInterfaceManager.Instance().GetUserInterfaceScene()  != null)
                {
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(true, true);
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIButtonsVisibility(true, true, false);
                }
                mShouldShowControls = false;
            }
        }

        public void ShowAnimForPreapredOrders()
        {
            List<SCOrder> pendingOrderWheelChits = SCOrderManager.Instance.GetPendingOrders(mSelectedOrderWheelType);

            for (int i = 0; i < pendingOrderWheelChits.Count; i++)
            {
                if (SCOrderManager.Instance.IsOrderReady((uint)i, mSelectedOrderWheelType))
                {
                }
            }
        }

        /// <summary>
        /// Starts the serve animation: taps are blocked, glows cleared, and
        /// OrderPaperFallingAnimEnded is called when the selected paper's fall finishes.
        /// </summary>
        public void ShowOrderPaperFalling()
        {
            // From here until the animation's end callback, close, serve and paper taps are
            // ignored.
            mShouldTakeTapOnPaper = false;
            DeActivaeTicketGlows();

            //Show Paper falling optional
            OrderWheelPaper orderWheelPaper = mOrderWheelPapers[mCurrentOrderIndex];
            // The animation runs on the paper at mCurrentOrderIndex, and the end callback reads
            // the same index, so nothing should change the selection meanwhile.
            AnimationManager.Instance().LoadGuideAnimationForElement(orderWheelPaper.gameObject, "guide/order_paper_fall_anim", false, OrderPaperFallingAnimEnded);
        }

        /// <summary>
        /// Completes a serve: restores the fallen paper, posts achievements, sends the waiter, uses
        /// up the recipes, credits the table, removes the order, refreshes the wheel on the map and
        /// closes the view.
        /// </summary>
        public void OrderPaperFallingAnimEnded(object inObject)
        {
            OrderWheelPaper orderWheelPaper = mOrderWheelPapers[mCurrentOrderIndex];
            // The animation moved, scaled, rotated and faded the paper, so its transform and alpha
            // are reset before it is hidden for reuse.
            orderWheelPaper.transform.localPosition = Vector3.zero;
            orderWheelPaper.transform.localScale = Vector3.one;
            orderWheelPaper.transform.eulerAngles = Vector3.zero;
            orderWheelPaper.SetAlpha(1f);
            orderWheelPaper.gameObject.SetActive(false);

            ResetOrderTicket(mCurrentOrderIndex);

            // Achievements depend on the wheel type: the main wheel posts the experienced-chef
            // trio and the garden wheel the outdoors trio.
            if (mSelectedOrderWheelType == SCApplianceSubTypes.eSCApplianceOrderWheel)
            {
                // Acheivement update when orderwheel chit is completed served..
                SCUserAchievementInfo expChefAchivementLevel_1 = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId(SCGameCenterHeader.kGCExperiencedChef_I);
                // Before posting, the second and third levels take the first level's value if they
                // are still zero, so all three continue from the same progress.
                SCUserAchievementInfo expChefAchivementLevel_2 = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId(SCGameCenterHeader.kGCExperiencedChef_II);
                SCUserAchievementInfo expChefAchivementLevel_3 = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId(SCGameCenterHeader.kGCExperiencedChef_III);

                // Multiple achievement not unlocked on Game Center.
                if (expChefAchivementLevel_2.GetValue() == 0)
                    expChefAchivementLevel_2.SetValue(expChefAchivementLevel_1.GetValue());
                if (expChefAchivementLevel_3.GetValue() == 0)
                    expChefAchivementLevel_3.SetValue(expChefAchivementLevel_1.GetValue());

                SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCExperiencedChef_I, 1);
                SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCExperiencedChef_II, 1);
                SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCExperiencedChef_III, 1);
            }
            else if (mSelectedOrderWheelType == SCApplianceSubTypes.eSCApplianceGardenOrderWheel)
            {
                // Outdoors Dining: for garden order wheel..
                SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCSweetOutdoors_I, 1);
                SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCSweetOutdoors_II, 1);
                SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCSweetOutdoors_III, 1);
            }

            // The order is read while still in the pending list; it must be fetched before
            // RemoveOrderOfTable below, since that removes it.
            SCOrder orderOfChit = SCOrderManager.Instance.GetPendingOrders(mSelectedOrderWheelType)[(int)mCurrentOrderIndex];

            //Send notification to get the waiter serving the orders
            SCWaiterManager.Instance.AddToTablesToServe(orderOfChit.GetAreaID());

            // For each item a dish event is sent with its count and the recipe stock is reduced by
            // that count.
            for (int i = 0; i < orderOfChit.GetOrderDetails().Count; i++)
            {
                SCGameEntity recipe = SCGameEntityManager.Instance.GetGameEntity(orderOfChit.GetOrderDetails()[i].mRecipeID);
                // CUntil proper event types are defined we send default "dish" event
                SCEventManager.Instance.SendLevelvsDishesEvent(recipe.GetEntityName(), (int)orderOfChit.GetOrderDetails()[i].mCount );

                SCGameStateManager.Instance.UseRecipe(orderOfChit.GetOrderDetails()[i].mRecipeID, (int)orderOfChit.GetOrderDetails()[i].mCount);
            }

            // The table receives the same coin and XP totals, bonuses included, that the paper
            // showed.
            int bonusCoins = SCAcademyManager.Instance().GetBonusCoinsForOrderWheelChit(orderOfChit);
            int bonusXp = SCTelraRaManager.Instance().GetBonusXpForOrderWheelChit(orderOfChit);
            SCGameObjectManager.Instance.GetGameObjectFromId(orderOfChit.GetAreaID()).UpdateCoinsAndXpValueForTable((uint)(orderOfChit.GetCoinPoints() + bonusCoins), (uint)(orderOfChit.GetXpPoints() + bonusXp));

            // The table's order is updated before the order is removed from the order manager.
            SCGameObjectManager.Instance.GetGameObjectFromId(orderOfChit.GetAreaID()).UpdateTableOrder(orderOfChit);
            SCOrderManager.Instance.RemoveOrderOfTable(orderOfChit.GetAreaID());

            // The map scene is reached through the current scene's main-scene component so the
            // wheel on the terrain reflects the removed order.
            SCTileMapScene tileMapScene = ((Component)((Component)CSceneManager.Instance().CurrentScene()).gameObject.GetComponent<SCMainScene>().GetTileMapScene()).gameObject.GetComponent<SCTileMapScene>();
            tileMapScene.UpdateOrderWheelOnTerrain();

            // Taps are accepted again only after the order has been processed, then the dialog
            // closes.
            mShouldTakeTapOnPaper = true;

            CloseOrderView();
        }

        /// <summary>
        /// Puts the plain ticket image back on the paper at mCurrentOrderIndex, undoing the ready
        /// image that ShowOrderDetails set.
        /// </summary>
        public void ResetOrderTicket(uint inIndex)
        {
            OrderWheelPaper orderWheelPaper = mOrderWheelPapers[mCurrentOrderIndex];
            UIUtilities.FillImage(orderWheelPaper.mPaperImage, "assets/images/ui_graphics/order_scene/order_paper.png");
        }

        /// <summary>
        /// Lets the tutorial hide or show the close button.
        /// </summary>
        public void ShowCloseButton(bool inState) { mOrderViewCloseButtonTag.gameObject.SetActive(inState); }

        /// <summary>
        /// Highlighting the current orders is done by showing both masks.
        /// </summary>
        public void HighlightCurrentOrders(bool inState) { ShowOrderViewMask(inState); }

        /// <summary>
        /// Booster offer end callback registered in Awake; it only refreshes the booster
        /// animations.
        /// </summary>
        public void BoosterPackOfferDidEnd() { UpdateBoosterDetails(); }

        /// <summary>
        /// Shows or hides both masks together; on iPhone X, showing them also widens them by 6%
        /// horizontally.
        /// </summary>
        public void ShowOrderViewMask(bool inState)
        {
            mOrderViewMask.SetActive(inState);
            mOrderViewHolderMask.SetActive(inState);

            if (inState)
            {
                if (SCUtilities.IsDeviceIPhoneX())
                {
                    mOrderViewMask.GetComponent<RectTransform>().localScale = new Vector3(1.06f, 1f, 1f);
                    mOrderViewHolderMask.GetComponent<RectTransform>().localScale = new Vector3(1.06f, 1f, 1f);
                }
            }
        }

        /// <summary>
        /// Switches off every ticket glow, before a new one is lit or while a paper is falling.
        /// </summary>
        private void DeActivaeTicketGlows()
        {
            for (int i = 0; i < mMaxOrderCount; i++)
                mOrderWheelPapers[i].mTicketGlowEleTag.SetActive(false);
        }

        /// <summary>
        /// Tutorial 5 hides the details panel holder while it runs; other tutorial numbers change
        /// nothing.
        /// </summary>
        public void UpdateOrderViewForTutorialBegin(int inTutorialNum)
        {
            switch (inTutorialNum)
            {
                case 5:
                    mOrderDetailsPanelHolder.SetActive(false);
                break;
            }
        }

        /// <summary>
        /// Tutorial 5 shows the details panel holder again when it ends; other tutorial numbers
        /// change nothing.
        /// </summary>
        public void UpdateOrderViewForTutorialEnd(int inTutorialNum)
        {
            switch (inTutorialNum)
            {
                case 5:
                    mOrderDetailsPanelHolder.SetActive(true);
                break;
            }
        }

        /// <summary>
        /// Closes on tap unless a paper is falling or the tutorial handler consumes the close.
        /// </summary>
        public void OnClickCloseButton()
        {
            if (mShouldTakeTapOnPaper)
            {
                // A true result means the tutorial has dealt with the close, so no sound plays and
                // the view stays open.
                bool isTutorialHandled = SCTutorialManager.Instance().GetTutorialHandler().OrderViewSceneClosedCallback();
                if (!isTutorialHandled)
                {
                    SCAudioManager.SC_PLAY_SFX("tap");
                    CloseOrderView();
                }
            }
        }

        /// <summary>
        /// Serve taps are also gated, so a second tap during the fall animation cannot serve again.
        /// </summary>
        private void OnClickServeOrderButton()
        {
            if (mShouldTakeTapOnPaper)
                ServeOrder();
        }

        /// <summary>
        /// Switches the selection to the tapped paper: the old ticket returns to its plain image,
        /// glows move to the new one, details refresh and a tap animation plays.
        /// </summary>
        private void OnClickOrderPaper(int inIndex)
        {
            if (mShouldTakeTapOnPaper)
            {
                // The tutorial handler can consume the tap, in which case the selection does not
                // change.
                bool isTutorialHandled = SCTutorialManager.Instance().GetTutorialHandler().OrderTicketTappedCallback();
                if (!isTutorialHandled)
                {
                    SCAudioManager.SC_PLAY_SFX("tap");

                    // The reset must happen before mCurrentOrderIndex changes, because
                    // ResetOrderTicket works on the current index.
                    ResetOrderTicket(mCurrentOrderIndex);
                    DeActivaeTicketGlows();

                    // The paper index and the order index are the same, so the tapped paper
                    // selects the matching pending order.
                    mCurrentOrderIndex = (uint)inIndex;
                    ShowGlowForOrderPaper((int)mCurrentOrderIndex);
                    ShowOrderDetails();

                    // The tap animation plays on the newly selected paper.
                    AnimationManager.Instance().LoadGuideAnimationForElement(mOrderWheelPapers[mCurrentOrderIndex].gameObject, "guide/order_paper_tap_anim");
                }
            }
        }

        // USed for a notification received from:
        // 1. orderWheelPaper 2. orderWheelHolder 3. buttons 4. Native Ad slot
        public void SelectedObject(object sendingObj, object selectedObj)
        {
            // The selected object is converted to an int, so paper and holder views must report
            // numeric indexes.
            int index = System.Convert.ToInt32(selectedObj);
            // Paper taps with a non-negative index select that order; negative ones are ignored.
            if (sendingObj is OrderWheelPaper)
            {
                if (index >= 0)
                    OnClickOrderPaper(index);
            }
            else if (sendingObj is OrderWheelHolder)
            {
                // Holder taps with a non-negative index open that item's bubble, and a negative
                // index closes it.
                if (index >= 0)
                    ShowItemDetail(index);
                else
                    HideItemDetail(null);
            }
        }

        // USed for a notification received from: 1) orderWheelPaper 2) orderWheelHolder 3) Native Ad slot..
        public void Notify(object sendingObj, object obj)
        {
        }
        /* Class Methods End */
    }
}

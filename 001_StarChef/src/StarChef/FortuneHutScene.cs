/*
 * Runs a fortune hut dialog in which the player pays cash, coins or chef hats, watches a character
 * shuffle three cups, then taps one or two cups to reveal and collect prizes. The state changes
 * only through SetState, which runs OnExit for the old state before OnEnter for the new one. Most
 * steps advance from animation end callbacks or LeanTween completions: CurrencyCollection,
 * WearHat, MoveCharacterToCenter, ShuffleCups, bowl taps, RevealGifts, Credit. SetupScene must run
 * first. SetUpUI then picks the starting state from progress saved in SCUserDetailsManager, so a
 * reopened hut resumes an unfinished selection or an uncollected reward.
 */
namespace StarChef
{
    using UnityEngine;
    using Neuron;
    using System.Collections.Generic;
    using UnityEngine.UI;


    /// <summary>
    /// Overrides SetupScene, OnDestroy and CloseDialog to bracket a hut session. Setup hides the
    /// shared menus, wires every button and fills in texts. Close and destroy cancel this scene's
    /// tweens and hide the banner ad, and close also restores the shared menus through
    /// FortuneHutDialogClose. Button listeners, tween completions and animation end selectors all
    /// read the instance fields below, so the field values when a callback fires, not when it was
    /// registered, decide what happens.
    /// </summary>
    public class FortuneHutScene : DialogScene
    {
        // Fortune Guy anims
        // Idle
        public const string kSCFortuneGuyIdleAnim1              = "fortuneguy/m_fortuneguy_idle_01";
        public const string kSCFortuneGuyIdleAnim2              = "fortuneguy/m_fortuneguy_idle_02";
        // Reveal
        public const string kSCFortuneGuyRevealIdleAnim         = "fortuneguy/m_fortuneguy_reavel_idle";
        /// <summary>
        /// Single-reward reveals for bowls one and two. These strings equal
        /// kSCFortuneGuyRevealOneBowlAnim1 and 2, so PlayCharacterAnim's name comparison treats
        /// either constant as a reveal and fills the gift slots for it.
        /// </summary>
        public const string kSCFortuneGuyRevealAnim1            = "fortuneguy/m_fortuneguy_reveal_01";
        public const string kSCFortuneGuyRevealAnim2            = "fortuneguy/m_fortuneguy_reveal_02";
        // Shuffle
        public const string kSCFortuneGuyShuffleAnim            = "fortuneguy/m_fortuneguy_shuffle";
        // Wear Hat
        public const string kSCFortuneGuyWearHatAnim            = "fortuneguy/m_fortuneguy_wear_hat_01";
        // Drop
        public const string kSCFortuneGuyDragAnim               = "fortuneguy/m_fortuneguy_wear_hat_02";
        // Wait 
        public const string kSCFortuneGuyWaitAnim               = "fortuneguy/m_fortuneguy_wait";

        // Reveal with one box
        public const string kSCFortuneGuyRevealOneBowlAnim1     = "fortuneguy/m_fortuneguy_reveal_01";
        public const string kSCFortuneGuyRevealOneBowlAnim2     = "fortuneguy/m_fortuneguy_reveal_02";
        /// <summary>
        /// OnEnter picks this constant when the only tapped bowl in a single-reward round is
        /// eBowlIndexThree.
        /// </summary>
        public const string kSCFortuneGuyRevealOneBowlAnim3     = "fortuneguy/m_fortuneguy_reveal_03";
        // Reveal with two box
        public const string kSCFortuneGuyRevealTwoBowlAnim1     = "fortuneguy/m_fortuneguy_reveal_05";
        /// <summary>
        /// OnEnter chooses a two-reward reveal by the pair of tapped bowls, whatever the tap order:
        /// one and two use TwoBowlAnim1, one and three use TwoBowlAnim3, and two and three use
        /// TwoBowlAnim2.
        /// </summary>
        public const string kSCFortuneGuyRevealTwoBowlAnim2     = "fortuneguy/m_fortuneguy_reveal_06";
        public const string kSCFortuneGuyRevealTwoBowlAnim3     = "fortuneguy/m_fortuneguy_reveal_04";

        // Animation timers
        public static readonly float SC_FH_SEL_PANEL_SHOW_ANIM_DUR = (SCUtilities.IsDeviceIPad() ? 0.84f : 0.78f); 
        /// <summary>
        /// These durations are computed once, when the class is first used, from
        /// SCUtilities.IsDeviceIPad, which gives iPad slightly longer values. Being static
        /// readonly, they are the same for every instance.
        /// </summary>
        public static readonly float SC_FH_SEL_PANEL_HIDE_ANIM_DUR = (SCUtilities.IsDeviceIPad() ? 0.82f : 0.76f);
        /// <summary>
        /// The move-to-center duration times the character tween to x 0 in SetUpUI and in the
        /// MoveCharacterToCenter state. The panel hide duration also times the character's slide
        /// back when the Selection state is entered.
        /// </summary>
        public static readonly float SC_FH_CHAR_MOVE_CENTER_ANIM_DUR = (SCUtilities.IsDeviceIPad() ? 0.86f : 0.8f);
        public static readonly float SC_FH_CHAR_MOVE_LEFT_ANIM_DUR = (SCUtilities.IsDeviceIPad() ? 0.8f : 0.72f);

        // Inspector Properties
        public FortuneHutTags m_Hut;
        /// <summary>
        /// Indexed 0 to 2 without a length check. Entry 0 is the cash-or-coins option shown next to
        /// the chef hats option, entry 1 is the chef hats option, and entry 2 is the cash-or-coins
        /// option shown when there is no chef hats option.
        /// </summary>
        public ButtonPanelDetails[] m_ButtonPanel;

        // Internal Variables
        private FortuneHutState                                     mState;
        /// <summary>
        /// Number of extra shuffle plays. Entering ShuffleCups resets it to 0, and
        /// CharacterShuffleAnimationDidEnd decrements it after each play.
        /// </summary>
        private int                                     mShuffleAnimRepeatCount;
        /// <summary>
        /// Initialize replaces these initializers by setting all three reward fields to null, and
        /// CheckAndGenerateRewards then refills them from config. mFortuneHutRewardInfo stays null
        /// when no reward info exists for the stored id.
        /// </summary>
        private SCFortuneHutRewardInfo                  mFortuneHutRewardInfo = new SCFortuneHutRewardInfo();
        /// <summary>
        /// mCurrencyInfo1 is the cash-or-coins entry, with cash preferred, and mCurrencyInfo2 is
        /// the chef hats entry. A null value hides that option in SetUpSelectionPanelCurrencyUI and
        /// makes HandleButtonAction ignore the matching tag.
        /// </summary>
        private SCCurrencyInfo                          mCurrencyInfo1 = new SCCurrencyInfo();
        private SCCurrencyInfo                          mCurrencyInfo2 = new SCCurrencyInfo();
        /// <summary>
        /// HandleButtonAction sets the price just spent and its icon path before entering
        /// CurrencyCollection. The hat animation shows "-amount" beside that icon, and the wear-hat
        /// animation reuses the icon.
        /// </summary>
        private int                                     mCurrencyAmount;
        /// <summary>
        /// Becomes true only when the Intro state exits, and CurrencyCollection sets it back to
        /// false. HighlightSelectionPanelButtons adds bounce animations while it is true and
        /// removes them while it is false.
        /// </summary>
        private bool                                    mHightlightCurrencyButtons;
        /// <summary>
        /// True while this scene has made the top menu visible for a reward collection.
        /// RewardItemsCollectionAnimationDidEnd hides the menu again and clears the flag, and
        /// FortuneHutDialogClose skips re-showing the menu while the flag is set.
        /// </summary>
        private bool                                    mTopMenuShown;
        /// <summary>
        /// Name of the animation last requested through PlayCharacterAnim, compared by OnEnter to
        /// avoid restarting an idle that is already playing.
        /// </summary>
        private string                                  mCharacterAnim;
        private string                                  mCurrencyIconPath;
        /// <summary>
        /// Distinct bowls tapped in the current round, in tap order. mSelectedBowlCount always
        /// equals its length, because only AddSelectedBowlIndex and ResetSelectedBowlInfo change
        /// either value.
        /// </summary>
        private List<FortuneHutBowlIndex>               mSelectedBowlIndexList;
        private int                                     mSelectedBowlCount;

        // Chache Animation references
        private Vector3     _selectionPlaneOrigin;
        /// <summary>
        /// Local positions cached at setup and used as the home positions. Selection panel shows
        /// slide back to its x, and CloseDialog snaps both the panel and the character back to
        /// these values.
        /// </summary>
        private Vector3     _characterPanelOrigin;
        /// <summary>
        /// Unique ids of the selection panel's slide and shadow fade tweens. ShowSelectionPanel
        /// cancels exactly these before starting a new pair, so a show that interrupts a hide does
        /// not let the old slide's completion deactivate the panel afterwards.
        /// </summary>
        private int         _panelSlideAnimId;
        private int         _panelFadeAnimId;
        private int         _characterPopAnimId;
        private int         _cashPanelPopAnimId;
        private int         _chefhatPanelPopAnimId;


        /// <summary>
        /// The banner is hidden in OnDestroy and CloseDialog on the main thread, so the finalizer
        /// touches no engine state.
        /// </summary>
        ~FortuneHutScene()
        {
        }

        /// <summary>
        /// The order matters. Initialize resets the fields and wires the buttons.
        /// CheckAndGenerateRewards must run before SetUpSelectionPanel, because the currency panel
        /// layout reads mCurrencyInfo1 and 2. SetUpSelectionPanel caches the panel origin before
        /// ShowSelectionPanel(false, false) moves the panel off screen. All three panels are hidden
        /// without animation before SetUpUI enters the first state.
        /// </summary>
        public override void SetupScene()
        {
            base.SetupScene();

            // Initialize
            Initialize();

            // Check and generate the rewards first if there isn't any!
            CheckAndGenerateRewards();

            // Intro panel
            SetUpIntroPanel();

            // Selection Panel
            SetUpSelectionPanel();

            // Wait panel
            SetUpWaitPanel();

            // Show intro panel
            ShowIntroPanel(false);

            // Show selection planel
            ShowSelectionPanel(false, false);

            // Show wait panel
            ShowWaitPanel(false);

            // Setup!
            SetUpUI();

            // Show banner ad
            if (!SCUtilities.IsDeviceIPhoneX()) {
				// The banner is loaded and shown on every device except iPhone X. OnDestroy and
				// CloseDialog both hide the same config id.
				SCAdManager.Instance.LoadBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdFortuneHut);
				SCAdManager.Instance.ShowBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdFortuneHut);
			}
        }

        /// <summary>
        /// Resets every session field, hides the shared menus, and binds each button to
        /// HandleButtonAction or BowlTapped. It also resets character visuals and the reveal and
        /// tutorial widgets to a hidden starting state.
        /// </summary>
        private void Initialize()
        {
            // The three reward fields set to null here are refilled right away by
            // CheckAndGenerateRewards in SetupScene. mSelectedBowlIndexList gets a fresh list,
            // which ResetSelectedBowlInfo later clears in place.
            mFortuneHutRewardInfo = null;
            mCurrencyInfo1 = null;
            mCurrencyInfo2 = null;
            mState = FortuneHutState.eFortuneHutStateNone;
            mShuffleAnimRepeatCount = 0;
            mTopMenuShown = false;
            mHightlightCurrencyButtons = false;
            mCurrencyAmount = 0;
            mCharacterAnim = string.Empty;
            mCurrencyIconPath = string.Empty;
            mSelectedBowlIndexList = new List<FortuneHutBowlIndex>();
            mSelectedBowlCount = 0;

            // Hide different user interface
            SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(false, true);
            // Hides and deactivates the shared top menu, chef hats button and bottom buttons, and
            // brings the top menu to the front. FortuneHutDialogClose makes the reverse calls on
            // close.
            SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuActive(false);
            SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIChefHatsButtonActive(false);
            SCUserInterfaceManager.Instance().GetUserInterfaceScene().BringTopMenuToFront(true);
            SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowBottomLeftButtons(false, true);
            SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowBottomRightButtons(false, true);

            // Adjust the size for widescreen ratio displays
            if (SCUtilities.IsWideScreenDisplay())
            {
                // Stretches only the background width on widescreen displays. For example, a
                // 1000-unit-wide background spans 1300 units, while its height stays the same.
                m_Hut.m_hut_bg.GetComponent<RectTransform>().localScale = new Vector3(1.3f, 1.0f, 1.0f);
            }

            // Close dialog
            if (m_Hut.m_CloseButton != null && m_Hut.m_CloseButton.GetComponent<Button>() != null)
            {
                // Each button clears its listeners before adding one, so running Initialize again
                // on the same buttons leaves a single handler. The tags passed to
                // HandleButtonAction are 0 close, 1 cash or coins, 2 chef hats, and 3 intro play.
                Button closeButton = m_Hut.m_CloseButton.GetComponent<Button>();
                closeButton.onClick.RemoveAllListeners();
                closeButton.onClick.AddListener(() =>
                {
                    HandleButtonAction(0);
                });
            }

            // Intro panel close
            if (m_Hut.m_IntroPanelPlayButton != null && m_Hut.m_IntroPanelPlayButton.GetComponent<Button>() != null)
            {
                Button closeButton = m_Hut.m_IntroPanelPlayButton.GetComponent<Button>();
                closeButton.onClick.RemoveAllListeners();
                closeButton.onClick.AddListener(() =>
                {
                    HandleButtonAction(3); // Intro
                });
            }

            // Currency buttons
            if (m_ButtonPanel[0].m_CurrencyPanelButton != null && m_ButtonPanel[0].m_CurrencyPanelButton.GetComponent<Button>() != null)
            {
                // m_ButtonPanel entries are accessed directly and only the Button component is
                // tested for null, so the array must hold entries 0 to 2.
                Button cashButton = m_ButtonPanel[0].m_CurrencyPanelButton.GetComponent<Button>();
                cashButton.onClick.RemoveAllListeners();
                cashButton.onClick.AddListener(() =>
                {
                    HandleButtonAction(1); // Cash
                });
            }
            if (m_ButtonPanel[1].m_CurrencyPanelButton != null && m_ButtonPanel[1].m_CurrencyPanelButton.GetComponent<Button>() != null)
            {
                Button chefhatButton = m_ButtonPanel[1].m_CurrencyPanelButton.GetComponent<Button>();
                chefhatButton.onClick.RemoveAllListeners();
                chefhatButton.onClick.AddListener(() =>
                {
                    HandleButtonAction(2);  // ChefHat
                });
            }
            if (m_ButtonPanel[2].m_CurrencyPanelButton != null && m_ButtonPanel[2].m_CurrencyPanelButton.GetComponent<Button>() != null)
            {
                // The alternate panel also sends tag 1, because it offers the same mCurrencyInfo1
                // option when there is no chef hats option.
                Button cashAltbutton = m_ButtonPanel[2].m_CurrencyPanelButton.GetComponent<Button>();
                cashAltbutton.onClick.RemoveAllListeners();
                cashAltbutton.onClick.AddListener(() =>
                {
                    HandleButtonAction(1); // Cash Alt
                });
            }

            // Bowl 1
            if (m_Hut.m_BowlTap01 != null)
            {
                // Bowls start non-interactive. EnableBowlSelection(true) turns them on only when
                // cup selection begins, and each bowl reports its own index to BowlTapped.
                m_Hut.m_BowlTap01.interactable = false;
                m_Hut.m_BowlTap01.onClick.RemoveAllListeners();
                m_Hut.m_BowlTap01.onClick.AddListener(() =>
                {
                    BowlTapped(FortuneHutBowlIndex.eBowlIndexOne);
                });
            }

            // Bowl 2
            if (m_Hut.m_BowlTap02 != null)
            {
                m_Hut.m_BowlTap02.interactable = false;
                m_Hut.m_BowlTap02.onClick.RemoveAllListeners();
                m_Hut.m_BowlTap02.onClick.AddListener(() =>
                {
                    BowlTapped(FortuneHutBowlIndex.eBowlIndexTwo);
                });
            }

            // Bowl 3
            if (m_Hut.m_BowlTap03 != null)
            {
                m_Hut.m_BowlTap03.interactable = false;
                m_Hut.m_BowlTap03.onClick.RemoveAllListeners();
                m_Hut.m_BowlTap03.onClick.AddListener(() =>
                {
                    BowlTapped(FortuneHutBowlIndex.eBowlIndexThree);
                });
            }

            // Captured before anything moves the character. SetUpUI, the Selection and Wait states
            // and CloseDialog all position the character relative to this value or return it here.
            _characterPanelOrigin = m_Hut.m_Character.transform.localPosition;

            // Disable images
            if (m_Hut.m_CharacterHat.GetComponent<Image>() != null)
            {
                // The root Image components are switched off. The visible character and hat come
                // from animation children that PlayCharacterAnim and the hat loader add under
                // these objects, and the RemoveAllChilds calls at the end of this method clear any
                // children left from earlier loads.
                m_Hut.m_CharacterHat.GetComponent<Image>().enabled = false;
            }
            if (m_Hut.m_Character.GetComponent<Image>() != null)
            {
                m_Hut.m_Character.GetComponent<Image>().enabled = false;
            }

            // Tutorial Arrows
            if (m_Hut.m_TutArrow01 != null) {
                // Tutorial arrows start hidden. SetupAndShowBowlSelectionArrow shows them only to
                // players who have not yet completed a cup selection.
                m_Hut.m_TutArrow01.SetActive(false);
            }
            if (m_Hut.m_TutArrow02 != null) {
                m_Hut.m_TutArrow02.SetActive(false);
            }
            if (m_Hut.m_TutArrow03 != null) {
                m_Hut.m_TutArrow03.SetActive(false);
            }

            // Reveal Dialog
            if (m_Hut.m_RevealDialogBg != null) {
                // The reveal prompt starts hidden. This call applies only the text style config,
                // and ShowRevealDialog sets the localized words later.
                m_Hut.m_RevealDialogBg.SetActive(false);
            }
            if (m_Hut.m_RevealDialogText != null) {
                SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Hut.m_RevealDialogText, "ftn_rev_diag");
            }

            // Remove all children
            m_Hut.m_CharacterHat.RemoveAllChilds();
            m_Hut.m_Character.RemoveAllChilds();
        }

        /// <summary>
        /// Cancels tweens on every object this scene animates, including delayed calls registered
        /// on its own gameObject, so collection-end, highlight-restart and reveal callbacks do not
        /// fire after destruction. Then it hides the banner and calls the base.
        /// </summary>
        public override void OnDestroy()
        {
            LeanTween.cancel(m_Hut.m_SelectionPanel);
            LeanTween.cancel(m_Hut.m_Shadow);
            LeanTween.cancel(m_Hut.m_CharacterHat);
            LeanTween.cancel(m_Hut.m_Character);
            LeanTween.cancel(gameObject);
			SCAdManager.Instance.HideBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdFortuneHut);
			base.OnDestroy();
        }

        ///////////////////////////////////////////////
        // FortuneHut and ButtonPanel Related Methods//
        ///////////////////////////////////////////////
        public void FortuneHutDialogClose()
        {
            // Show the different user interface
            if (!mTopMenuShown)
            {
                // Skipped while mTopMenuShown is true, because RewardItemsCollectionDidFinish has
                // already made the top menu visible. The remaining calls reverse what Initialize
                // hid and deactivated.
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(true, true);
            }
            SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuActive(true);
            SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIChefHatsButtonActive(true);
            SCUserInterfaceManager.Instance().GetUserInterfaceScene().BringTopMenuToFront(false);
            SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowBottomLeftButtons(true, true);
            SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowBottomRightButtons(true, true);
        }

        ////////////////////////////////////////
        // Intro panel related public methods //
        ////////////////////////////////////////
        private void SetUpIntroPanel()
        {
            // The panel starts hidden and only the Intro state shows it. The keys apply text
            // config to the header and description.
            m_Hut.m_IntroPanel.SetActive(false);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Hut.m_IntroPanelHeaderText, "ftn_int_hd");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Hut.m_IntroPanelDescriptionText, "ftn_int_disc");
        }

        /////////////////////////////////////////////////
        // Selection panel related public methods //
        /////////////////////////////////////////////////
        private void CheckAndGenerateRewards()
        {
            // Asks the manager to generate rewards for the current level if needed, then loads the
            // reward info for the stored id. Both currency fields are cleared first, so a missing
            // reward info leaves no option available. This method also runs after each collection,
            // so the next round's options reflect newly generated rewards.
            SCFortuneHutManager.Instance.CheckAndGenerateRewards((int)SCUserDetailsManager.Instance.GetCurrentLevelNumber());
            mFortuneHutRewardInfo = SCFortuneHutConfigManager.Instance.GetFortuneHutRewardInfoWithId(SCUserDetailsManager.Instance.GetFortuneHutRewardId());
            mCurrencyInfo1 = null;
            mCurrencyInfo2 = null;
            if (mFortuneHutRewardInfo != null)
            {
                // Cash is preferred over coins. Coins are looked up only when the reward info has
                // no cash entry, so a reward offering both shows only cash.
                SCCurrencyInfo currencyInfo = mFortuneHutRewardInfo.GetCurrencyInfoWithEntitySubType((int)SCCurrencyType.eSCCurrencyCash);
                if (currencyInfo != null)
                {
                    mCurrencyInfo1 = currencyInfo;
                }
                else
                {
                    currencyInfo = mFortuneHutRewardInfo.GetCurrencyInfoWithEntitySubType((int)SCCurrencyType.eSCCurrencyCoins);
                    if (currencyInfo != null)
                    {
                        mCurrencyInfo1 = currencyInfo;
                    }
                }
                // Chef hats are looked up separately from cash and coins, so a reward can offer
                // both mCurrencyInfo1 and mCurrencyInfo2.
                currencyInfo = mFortuneHutRewardInfo.GetCurrencyInfoWithEntitySubType((int)SCCurrencyType.eSCCurrencyChefHats);
                if (currencyInfo != null)
                {
                    mCurrencyInfo2 = currencyInfo;
                }
            }
        }

        private void SetUpSelectionPanel()
        {
            // Must be read here, before SetupScene calls ShowSelectionPanel(false, false) and
            // moves the panel off to the right. Later shows slide the panel back to this x.
            _selectionPlaneOrigin = m_Hut.m_SelectionPanel.transform.localPosition;

            // Header text
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Hut.m_SelectionPanelHeaderText, "ftn_sel_hd");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Hut.m_SelectionPanelORText, "ftn_sel_or");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Hut.m_SelectionPanelCashDescriptionText, "ftn_sel_csh_desc");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Hut.m_SelectionPanelChefHatsDescriptionText, "ftn_sel_chf_hats_desc");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Hut.m_SelectionPanelCashAltDescriptionText, "ftn_sel_csh_desc");

            // Apply texts
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_ButtonPanel[0].m_CurrencyPanelAmountText, "ftn_btn_amt", true);
            // Each of the three amount texts gets its style config and has its text cleared.
            // SetUpSelectionPanelCurrencyUI writes the prices later.
            m_ButtonPanel[0].m_CurrencyPanelAmountText.text = string.Empty;

            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_ButtonPanel[1].m_CurrencyPanelAmountText, "ftn_btn_amt", true);
            m_ButtonPanel[2].m_CurrencyPanelAmountText.text = string.Empty;

            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_ButtonPanel[2].m_CurrencyPanelAmountText, "ftn_btn_amt", true);
            m_ButtonPanel[1].m_CurrencyPanelAmountText.text = string.Empty;

            // Setup gift boxes
            for (int i = 0; i < m_Hut.m_SelectionPanelGiftBox.Length; i++)
            {
                // Box i shows reward item i. Boxes beyond the number of available reward items
                // keep whatever image they had.
                if (i < SCUserDetailsManager.Instance.GetFortuneHutRewardItemInfos().Count)
                {
                    UpdateGiftBox(m_Hut.m_SelectionPanelGiftBoxImage[i], SCUserDetailsManager.Instance.GetFortuneHutRewardItemInfos()[i]);
                }
            }

            // Setup button panel ui
            SetUpSelectionPanelCurrencyUI();
        }

        /// <summary>
        /// Lays out the currency options from the two fields and runs again on every
        /// ShowSelectionPanel(true). With both options, panel 0 shows cash or coins and panel 1
        /// shows chef hats. With only mCurrencyInfo1, the alternate panel 2 shows it and the chef
        /// hats panel is hidden. If no reward info exists for the stored id, nothing changes.
        /// </summary>
        public void SetUpSelectionPanelCurrencyUI()
        {
            SCFortuneHutRewardInfo fortuneHutRewardInfo = SCFortuneHutConfigManager.Instance.GetFortuneHutRewardInfoWithId(SCUserDetailsManager.Instance.GetFortuneHutRewardId());
            if (fortuneHutRewardInfo != null)
            {
                // Cash panel alt setup
                if (mCurrencyInfo2 == null)
                {
                    m_Hut.m_SelectionPanelCashPanel.SetActive(false);
                    m_Hut.m_SelectionPanelCashDescriptionText.gameObject.SetActive(false);
                    m_Hut.m_SelectionPanelCashAltPanel.SetActive(true);
                    m_Hut.m_SelectionPanelCashAltDescriptionText.gameObject.SetActive(true);
                }
                else
                {
                    m_Hut.m_SelectionPanelCashPanel.SetActive(true);
                    m_Hut.m_SelectionPanelCashDescriptionText.gameObject.SetActive(true);
                    m_Hut.m_SelectionPanelCashAltPanel.SetActive(false);
                    m_Hut.m_SelectionPanelCashAltDescriptionText.gameObject.SetActive(false);
                }
                if (mCurrencyInfo1 != null)
                {
                    // The target panel is chosen by whether chef hats exist. For example, a
                    // cash-only reward writes into m_ButtonPanel[2], the alternate panel made
                    // active just above, while a cash plus chef hats reward writes into
                    // m_ButtonPanel[0].
                    int index = 0;
                    if (mCurrencyInfo2 == null)
                    {
                        index = 2; // Cash Alt
                    }
                    // Only cash and coins are handled. A mCurrencyInfo1 of any other type leaves
                    // the panel's icons and amount as they were.
                    if (mCurrencyInfo1.IsOfCurrencyType((int)SCCurrencyType.eSCCurrencyCash))
                    {
                        m_ButtonPanel[index].m_CurrencyPanelCashIcon.SetActive(true);
                        m_ButtonPanel[index].m_CurrencyPanelCoinIcon.SetActive(false);
                        m_ButtonPanel[index].m_CurrencyPanelChefHatsIcon.SetActive(false);
                        // The label shows the price from SCFortuneHutManager.GetCurrencyAmount for
                        // this currency id, the same value HandleButtonAction compares against the
                        // balance and spends.
                        m_ButtonPanel[index].m_CurrencyPanelAmountText.SetText(SCFortuneHutManager.Instance.GetCurrencyAmount(mCurrencyInfo1.GetId()).ToString());
                    }
                    else if (mCurrencyInfo1.IsOfCurrencyType((int)SCCurrencyType.eSCCurrencyCoins))
                    {
                        m_ButtonPanel[index].m_CurrencyPanelCashIcon.SetActive(false);
                        m_ButtonPanel[index].m_CurrencyPanelCoinIcon.SetActive(true);
                        m_ButtonPanel[index].m_CurrencyPanelChefHatsIcon.SetActive(false);
                        m_ButtonPanel[index].m_CurrencyPanelAmountText.SetText(SCFortuneHutManager.Instance.GetCurrencyAmount(mCurrencyInfo1.GetId()).ToString());
                    }
                }
                if (mCurrencyInfo2 != null)
                {
                    SCChefHatsInfo chefHatsInfo = SCChefHatsConfigManager.Instance.GetChefHatsInfoWithEntityId(mCurrencyInfo2.GetEntityId());
                    if (chefHatsInfo != null) {
                        m_ButtonPanel[1].m_CurrencyPanelCashIcon.SetActive(false);
                        m_ButtonPanel[1].m_CurrencyPanelCoinIcon.SetActive(false);
                        // The chef hat icon loads asynchronously from the chef hats config. As
                        // with every image load in this class, the callback records each loaded
                        // texture name once in mLoadedTextureNames.
                        UIUtilities.FillImage(m_ButtonPanel[1].m_CurrencyPanelChefHatsIcon.GetComponent<Image>(), chefHatsInfo.GetIconPath(), (Texture2D texObj) => {
                            if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name)) {
                                mLoadedTextureNames.Add(texObj.name);
                            }
                        }, "gen_texture/", true);
                        m_ButtonPanel[1].m_CurrencyPanelChefHatsIcon.SetActive(true);
                        m_ButtonPanel[1].m_CurrencyPanelAmountText.SetText(SCFortuneHutManager.Instance.GetCurrencyAmount(mCurrencyInfo2.GetId()).ToString());
                    }
                }

                // Chefhats
                if (mCurrencyInfo1 != null && mCurrencyInfo2 != null)
                {
                    // With both options, the regular cash panel and the chef hats panel are shown.
                    // With only mCurrencyInfo1, the chef hats panel is hidden. With only
                    // mCurrencyInfo2, neither branch runs and the chef hats panel keeps its
                    // current active state.
                    m_Hut.m_SelectionPanelCashPanel.SetActive(true);
                    m_Hut.m_SelectionPanelChefHatsPanel.SetActive(true);
                    m_Hut.m_SelectionPanelChefHatsDescriptionText.gameObject.SetActive(true);
                }
                else if (mCurrencyInfo1 != null)
                {
                    m_Hut.m_SelectionPanelChefHatsPanel.SetActive(false);
                    m_Hut.m_SelectionPanelChefHatsDescriptionText.gameObject.SetActive(false);
                }
            }
        }

        private void SetUpWaitPanel()
        {
            // The wait panel starts hidden, and only the Wait state shows it.
            m_Hut.m_WaitPanel.SetActive(false);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Hut.m_WaitPanelHeaderText, "ftn_wait_hd");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Hut.m_WaitPanelDescriptionText, "ftn_wait_disc");
        }

        /// <summary>
        /// Chooses the state from saved progress, in this order: an unseen intro with items
        /// available leads to Intro. Existing selected items lead either to the credit path, when a
        /// reward is waiting to be collected, or back to cup picking. Otherwise the hut enters Wait
        /// or Selection. This runs at setup, after the intro Play button, and after each collection
        /// ends.
        /// </summary>
        private void SetUpUI()
        {
            // The intro appears only while reward items exist. With an empty item list the intro
            // flag stays unset, and the later checks decide the state.
            if (!SCUserDetailsManager.Instance.HasShownFortuneHutIntroDialog() && SCUserDetailsManager.Instance.GetFortuneHutRewardItemInfos().Count > 0)
            {
                // Intro panel 
                SetState(FortuneHutState.eFortuneHutStateIntro);
            }
            else if (SCUserDetailsManager.Instance.GetSelectedFortuneHutRewardItemInfos().Count > 0)
            {
                // Show chef and current selection
                if (SCUserDetailsManager.Instance.IsFortuneHutWaitingToCollectReward())
                {
                    // When rewards are still waiting to be collected, the character is placed one
                    // panel width left of its origin. The origin was taken from localPosition, so
                    // it is applied through localPosition as well.
                    float characterXOffset = m_Hut.m_Character.GetComponent<RectTransform>().rect.width;
                    Vector3 newPos = _characterPanelOrigin;
                    newPos.x -= characterXOffset;
                    m_Hut.m_Character.transform.localPosition = newPos;

                    // Character idle
                    PlayCharacterAnim(kSCFortuneGuyIdleAnim1, CharacterIdleAnimationDidEnd);

                    // Show selected currency and the expected rewards
                    SetState(FortuneHutState.eFortuneHutStateCredit);
                }
                else
                {
                    // Bring character to the center
                    float centeredCharacterXOffset = 0.0f;
                    // Resuming an unfinished pick skips payment and shuffling. The character is
                    // tweened to x 0, where MoveCharacterToCenter would have left it, and bowl
                    // selection starts directly without a SetState call, so mState is left
                    // unchanged.
                    LeanTween.moveLocalX(m_Hut.m_Character, centeredCharacterXOffset, SC_FH_CHAR_MOVE_CENTER_ANIM_DUR);

                    // Character is reveal wait state
                    PlayCharacterAnim(kSCFortuneGuyRevealIdleAnim, null, true);

                    // User selection
                    OnEnterUserBowlSelection();
                }
            }
            else
            {
                SCFortuneHutRewardInfo fortuneHutRewardInfo = SCFortuneHutConfigManager.Instance.GetFortuneHutRewardInfoWithId(SCUserDetailsManager.Instance.GetFortuneHutRewardId());
                // If no reward info exists for the stored id, no state is entered. Otherwise,
                // trials at or above the limit (for example 3 used of 3) or an empty item list
                // lead to Wait, and anything else leads to Selection.
                if(fortuneHutRewardInfo != null) {
                    // Max trial count is over or no item is generated
					if (SCUserDetailsManager.Instance.GetFortuneHutTrialCount() >= fortuneHutRewardInfo.GetTrialCount() || SCUserDetailsManager.Instance.GetFortuneHutRewardItemInfos().Count == 0)
                    {
                        // Wait panel
                        SetState(FortuneHutState.eFortuneHutStateWait);
                    }
                    else if (SCUserDetailsManager.Instance.GetFortuneHutRewardItemInfos().Count > 0)
                    {
                        // Show up the selection screen!
                        SetState(FortuneHutState.eFortuneHutStateSelection);
                    }
                }
            }
        }

        /// <summary>
        /// Empties the pick list and zeroes the count together, keeping the two in step.
        /// </summary>
        private void ResetSelectedBowlInfo()
        {
            mSelectedBowlIndexList.Clear();
            mSelectedBowlCount = 0;
        }

        /// <summary>
        /// Ignores a bowl that is already listed, so a repeated tap neither lengthens the list nor
        /// raises mSelectedBowlCount.
        /// </summary>
        private void AddSelectedBowlIndex(FortuneHutBowlIndex inIndex)
        {
            if (!mSelectedBowlIndexList.Contains(inIndex))
            {
                mSelectedBowlIndexList.Add(inIndex);
                mSelectedBowlCount++;
            }
        }

        /// <summary>
        /// Turning selection on enables all three bowls and then disables each bowl already picked.
        /// In a two-reward round, this stops the first bowl from being picked again.
        /// </summary>
        private void EnableBowlSelection(bool inState)
        {
            if (inState)
            {
                m_Hut.m_BowlTap01.interactable = true;
                m_Hut.m_BowlTap02.interactable = true;
                m_Hut.m_BowlTap03.interactable = true;

                // Mask the selected bowl
                for (int i = 0; i < mSelectedBowlIndexList.Count; i++)
                {
                    FortuneHutBowlIndex tapIndex = mSelectedBowlIndexList[i];
                    if (tapIndex == FortuneHutBowlIndex.eBowlIndexOne)
                    {
                        m_Hut.m_BowlTap01.interactable = false;
                    }
                    else if (tapIndex == FortuneHutBowlIndex.eBowlIndexTwo)
                    {
                        m_Hut.m_BowlTap02.interactable = false;
                    }
                    else if (tapIndex == FortuneHutBowlIndex.eBowlIndexThree)
                    {
                        m_Hut.m_BowlTap03.interactable = false;
                    }
                }
            }
            else
            {
                m_Hut.m_BowlTap01.interactable = false;
                m_Hut.m_BowlTap02.interactable = false;
                m_Hut.m_BowlTap03.interactable = false;
            }
        }

        /// <summary>
        /// Chooses the prompt key from the reward count and the taps so far. With one reward, 0
        /// taps asks for any one bowl and 1 tap says collect. With two rewards, 0 taps asks for any
        /// two, 1 tap asks for the next, and 2 taps say collect.
        /// </summary>
        private void SetupRevealDialog()
        {
            if (SCUserDetailsManager.Instance.GetSelectedFortuneHutRewardItemInfos().Count == 1)
            {
                // Any one bowl
                if (mSelectedBowlCount == 0)
                {
                    ShowRevealDialog("FH_TP_ANY_ONE");
                }
                else
                {
                    ShowRevealDialog("FH_COL_RWD");
                }
            }
            else
            {
                // Any two bowl
                if (mSelectedBowlCount == 0)
                {
                    ShowRevealDialog("FH_TP_ANY_TWO");
                }
                else if (mSelectedBowlCount == 1)
                {
                    ShowRevealDialog("FH_TP_NXT");
                }
                else
                {
                    ShowRevealDialog("FH_COL_RWD");
                }
            }
        }

        /// <summary>
        /// Treats the argument as a localization key and shows the background even when the text
        /// component is missing.
        /// </summary>
        private void ShowRevealDialog(string inText)
        {
            m_Hut.m_RevealDialogBg.SetActive(true);
            if (m_Hut.m_RevealDialogText != null)
            {
                m_Hut.m_RevealDialogText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(inText));
            }
        }

        /// <summary>
        /// Arrows appear only while neither the one-reward nor the two-reward arrow flag is set.
        /// Because HideBowlSelectionArrow sets one of these flags when a selection ends, the arrows
        /// show only until the first completed selection of either kind.
        /// </summary>
        private void SetupAndShowBowlSelectionArrow()
        {
            if (SCUserDetailsManager.Instance.GetSelectedFortuneHutRewardItemInfos().Count == 1) {
                if(!SCUserDetailsManager.Instance.HasShownFortuneHutArrowForOneReward() && !SCUserDetailsManager.Instance.HasShownFortuneHutArrowForTwoReward()) {
                    m_Hut.m_TutArrow01.SetActive(true);
                    m_Hut.m_TutArrow02.SetActive(true);
                    m_Hut.m_TutArrow03.SetActive(true);
                }
            } else {
                if( !SCUserDetailsManager.Instance.HasShownFortuneHutArrowForTwoReward() && !SCUserDetailsManager.Instance.HasShownFortuneHutArrowForOneReward()) {
                    m_Hut.m_TutArrow01.SetActive(true);
                    m_Hut.m_TutArrow02.SetActive(true);
                    m_Hut.m_TutArrow03.SetActive(true);
                    // After the first tap of a two-reward round, the arrow over the bowl already
                    // picked is hidden and the other two stay visible.
                    if (mSelectedBowlCount == 1) {
                        
                        for (int i = 0; i < mSelectedBowlIndexList.Count; i++) {
                            FortuneHutBowlIndex tapIndex = mSelectedBowlIndexList[i];
                            if (tapIndex == FortuneHutBowlIndex.eBowlIndexOne) {
                                m_Hut.m_TutArrow01.SetActive(false);
                            }
                            else if (tapIndex == FortuneHutBowlIndex.eBowlIndexTwo) {
                                m_Hut.m_TutArrow02.SetActive(false);
                            }
                            else if (tapIndex == FortuneHutBowlIndex.eBowlIndexThree) {
                                m_Hut.m_TutArrow03.SetActive(false);
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Hides all three arrows and records the flag for the current round type, which stops
        /// SetupAndShowBowlSelectionArrow from showing arrows again.
        /// </summary>
        private void HideBowlSelectionArrow()
        {
            m_Hut.m_TutArrow01.SetActive(false);
            m_Hut.m_TutArrow02.SetActive(false);
            m_Hut.m_TutArrow03.SetActive(false);

            if (SCUserDetailsManager.Instance.GetSelectedFortuneHutRewardItemInfos().Count == 1) {
                if (!SCUserDetailsManager.Instance.HasShownFortuneHutArrowForOneReward()) {
                    SCUserDetailsManager.Instance.SetHasShownFortuneHutArrowForOneReward(true);
                }
            } else {
                if (!SCUserDetailsManager.Instance.HasShownFortuneHutArrowForTwoReward()) {
                    SCUserDetailsManager.Instance.SetHasShownFortuneHutArrowForTwoReward(true);
                }
            }
        }

        private void HideRevealDialog()
        {
            m_Hut.m_RevealDialogBg.SetActive(false);
        }

        //////////////////////////////
        // Selection Panel Handlers //
        //////////////////////////////

        private void UpdateGiftBox(GameObject inBoxIcon, SCRewardItemInfo inItemInfo)
        {
            // Clears the image colour before the asynchronous fill, so the old sprite is not
            // visible while loading. The entity is looked up by the item id to get its type and
            // entity id.
            if (inBoxIcon != null && inItemInfo != null)
            {
                Image img = inBoxIcon.GetComponent<Image>();
                img.color = Color.clear;
                SCGameObjectManager.Instance.FillItemForElement(img, SCGameEntityManager.Instance.GetGameEntity((uint)inItemInfo.GetId()).GetEntityType(), (int)SCGameEntityManager.Instance.GetGameEntity((uint)inItemInfo.GetId()).GetEntityID(), true, (Texture2D texObj) => {
                    if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name)) {
                        mLoadedTextureNames.Add(texObj.name);
                    }
                }, "gen_texture/");
            }
        }

        private void ShowIntroPanel(bool inState)
        {
            m_Hut.m_IntroPanel.SetActive(inState);
            if (inState) {
                // The Play button gets a bounce animation each time the intro panel is shown.
                SCAnimationManager.Instance.LoadDoneBounceAnimation(m_Hut.m_IntroPanelPlayButton);
            }
        }

        private void ShowWaitPanel(bool inState)
        {
            m_Hut.m_WaitPanel.SetActive(inState);
        }
            
        /// <summary>
        /// Moves the selection panel in or out and fades the shadow with it. When canAnimate is
        /// false, it sets the final position, runs a 0.01-second fade, and calls the same start and
        /// end callbacks immediately, so callers see identical end states either way.
        /// </summary>
        private void ShowSelectionPanel(bool inState, bool canAnimate)
        {
            float selectionPanelPosX = m_Hut.m_SelectionPanel.transform.localPosition.x;
            float shadowPanelAlpha = 0.0f;

            LeanTween.cancel(m_Hut.m_SelectionPanel, _panelSlideAnimId);
            LeanTween.cancel(m_Hut.m_Shadow, _panelFadeAnimId);

            // The currency buttons stay disabled for the whole transition. Only
            // SelectionPanelShowAnimationDidEnd or SelectionPanelHideAnimationDidEnd enables them
            // again.
            EnableSelectionPanelButtons(false);

            if (inState)
            {
                // Refreshes the option layout on every show, so prices and panels reflect the
                // latest CheckAndGenerateRewards.
                SetUpSelectionPanelCurrencyUI();

                selectionPanelPosX = _selectionPlaneOrigin.x;
                shadowPanelAlpha = 1.0f;

                if (canAnimate)
                {
                    LTDescr moveAnim = LeanTween.moveLocalX(m_Hut.m_SelectionPanel, selectionPanelPosX, SC_FH_SEL_PANEL_SHOW_ANIM_DUR);
                    moveAnim.setEaseOutCubic();
                    LTDescr fadeAnim = LeanTween.alpha(m_Hut.m_Shadow, shadowPanelAlpha, SC_FH_SEL_PANEL_SHOW_ANIM_DUR);
                    // The start callback activates the panel as the slide begins, so the panel is
                    // visible while it moves in. The completion enables the buttons, swings the
                    // origami and starts the highlights.
                    _panelSlideAnimId = moveAnim.setOnStart(SelectionPanelShowAnimationWillStart).setOnComplete(SelectionPanelShowAnimationDidEnd).uniqueId;
                    _panelFadeAnimId = fadeAnim.setEaseOutCubic().uniqueId;

                    SCAudioManager.SC_PLAY_SFX("starchef_sfx_hut_cupboard");
                }
                else
                {
                    m_Hut.m_SelectionPanel.transform.localPosition = _selectionPlaneOrigin;
                    var fadeAnim = LeanTween.alpha(m_Hut.m_Shadow, shadowPanelAlpha, 0.01f);

                    _panelFadeAnimId = fadeAnim.uniqueId;
                    SelectionPanelShowAnimationWillStart();
                    SelectionPanelShowAnimationDidEnd();   
                }

            }
            else
            {
                // The hidden position is the panel's own width plus 15 to the right. For example,
                // a panel 600 units wide parks at x 615, just clear of its width.
                selectionPanelPosX = m_Hut.m_SelectionPanel.GetComponent<RectTransform>().rect.width + 15.0f;
                shadowPanelAlpha = 0.0f;
                if (canAnimate)
                {
                    LTDescr slideAnim = LeanTween.moveLocalX(m_Hut.m_SelectionPanel, selectionPanelPosX, SC_FH_SEL_PANEL_HIDE_ANIM_DUR);
                    slideAnim.setEaseInCubic();
                    LTDescr fadeAnim = LeanTween.alpha(m_Hut.m_Shadow, shadowPanelAlpha, SC_FH_SEL_PANEL_HIDE_ANIM_DUR);
                    // The hide completion deactivates the panel. It is registered only on the
                    // slide, so the fade finishing on its own has no effect on the panel.
                    _panelSlideAnimId = slideAnim.setOnComplete(SelectionPanelHideAnimationDidEnd).uniqueId;
                    _panelFadeAnimId = fadeAnim.setEaseOutCubic().uniqueId;
				}
                else
                {
                    var vec = m_Hut.m_SelectionPanel.transform.localPosition;
					vec.x = selectionPanelPosX;
					m_Hut.m_SelectionPanel.transform.localPosition = vec;
                    var fadeAnim = LeanTween.alpha(m_Hut.m_Shadow, shadowPanelAlpha, 0.01f);

                    _panelFadeAnimId = fadeAnim.uniqueId;
                    // Deactivates the panel at once and restores the buttons' interactable state,
                    // just as the animated hide completion does.
                    SelectionPanelHideAnimationDidEnd();   
                }
            }
        }

        private void EnableSelectionPanelButtons(bool inState)
        {
            // Sets all three entries, including those whose panels are currently hidden.
            m_ButtonPanel[0].m_CurrencyPanelButton.GetComponent<Button>().interactable = inState;
            m_ButtonPanel[1].m_CurrencyPanelButton.GetComponent<Button>().interactable = inState;
            m_ButtonPanel[2].m_CurrencyPanelButton.GetComponent<Button>().interactable = inState;
        }

        /// <summary>
        /// While mHightlightCurrencyButtons is true, adds a bounce guide animation to each
        /// affordable option (price at or below balance) that is not already bouncing. When the
        /// animation ends, SelectionPanelButtonHighlightAnimationDidEnd schedules this method again
        /// after 10 seconds, so affordability is rechecked periodically. While the flag is false,
        /// removes both bounces and resets the panel scales.
        /// </summary>
        private void HighlightSelectionPanelButtons()
        {

            GuideAnimationElement _elem = null;
            GameObject cashPanel = m_Hut.m_SelectionPanelCashPanel;
            // The bounce goes on whichever cash panel the layout currently uses: the alternate one
            // when there is no chef hats option.
            if (mCurrencyInfo2 == null)
            {
                cashPanel = m_Hut.m_SelectionPanelCashAltPanel;
            }
            
            if (mHightlightCurrencyButtons)
            {
                if (mCurrencyInfo1 != null)
                {
                    if (mCurrencyInfo1.IsOfCurrencyType((int)SCCurrencyType.eSCCurrencyCash))
                    {
                        int amount = SCUserDetailsManager.Instance.GetCashCount();
						int prizeAmount = SCFortuneHutManager.Instance.GetCurrencyAmount(mCurrencyInfo1.GetId());
                        if (prizeAmount <= amount && cashPanel.GetComponent<GuideAnimationElement>() == null)
                        {
                            // Resets the scale to 1 before attaching the bounce, so the animation
                            // starts from normal size and not from a leftover scale.
                            cashPanel.transform.localScale = new Vector3(1,1,1);
                            _elem = AnimationManager.Instance().LoadGuideAnimationForElement(cashPanel, "guide/attribute_pack_bounce", false);
                        }
                    }
                    else if (mCurrencyInfo1.IsOfCurrencyType((int)SCCurrencyType.eSCCurrencyCoins))
                    {
                        int amount = SCUserDetailsManager.Instance.GetCoinsCount();
						int prizeAmount = SCFortuneHutManager.Instance.GetCurrencyAmount(mCurrencyInfo1.GetId());
                        if (prizeAmount <= amount && cashPanel.GetComponent<GuideAnimationElement>() == null)
                        {
                            cashPanel.transform.localScale = new Vector3(1,1,1);
                            _elem = AnimationManager.Instance().LoadGuideAnimationForElement(cashPanel, "guide/attribute_pack_bounce", false);
                        }
                    }
                }

                // The chef hats panel is checked only when a cash or coin bounce was added in this
                // same call. If a chef hat bounce is added, _elem then refers to it, and only that
                // last element gets the end selector.
                if (_elem != null && mCurrencyInfo2 != null)
                {
                    SCChefHatsInfo chefHatsInfo = SCChefHatsConfigManager.Instance.GetChefHatsInfoWithEntityId(mCurrencyInfo2.GetEntityId());
                    if (chefHatsInfo != null)
                    {
						int prizeAmount = SCFortuneHutManager.Instance.GetCurrencyAmount(mCurrencyInfo2.GetId());
                        int amount = SCUserDetailsManager.Instance.GetChefHats(chefHatsInfo.GetId());
                        if (prizeAmount <= amount && m_Hut.m_SelectionPanelChefHatsPanel.GetComponent<GuideAnimationElement>() == null)
                        {
                            m_Hut.m_SelectionPanelChefHatsPanel.transform.localScale = new Vector3(1,1,1);
                            _elem = AnimationManager.Instance().LoadGuideAnimationForElement(m_Hut.m_SelectionPanelChefHatsPanel, "guide/attribute_pack_bounce", false);
                        }
                    }
                }

                if (_elem != null)
                {
                    _elem.SetAnimationDidEndSelector(SelectionPanelButtonHighlightAnimationDidEnd);
                }
            }
            else
            {
                // Guide Animation
                _elem = cashPanel.GetComponent<GuideAnimationElement>();
                // DestroyImmediate removes the component right away, so the GetComponent null
                // checks in the next highlight pass already see it gone.
                if (_elem != null)
                {
                    cashPanel.transform.localScale = new Vector3(1,1,1);
                    DestroyImmediate(_elem);
                }

                _elem = m_Hut.m_SelectionPanelChefHatsPanel.GetComponent<GuideAnimationElement>();
                if (_elem != null)
                {
                    m_Hut.m_SelectionPanelChefHatsPanel.transform.localScale = new Vector3(1,1,1);
                    DestroyImmediate(_elem);
                }
            }
        }

        /// <summary>
        /// Hands the selected items to the shared collection dialog as id and amount pairs. It
        /// first hides the revealed gift objects tagged with RevealRewardInfo under the character's
        /// first child. The dialog is then moved beside the close button, and collection finishing
        /// calls RewardItemsCollectionDidFinish.
        /// </summary>
        private void ShowCreditPanel()
        {
            List<SCRewardItemInfo> rewardItemInfos = SCUserDetailsManager.Instance.GetSelectedFortuneHutRewardItemInfos();
            List<KeyValuePair<int, int>> revealRewardInfos = new List<KeyValuePair<int, int>>();
            foreach(SCRewardItemInfo itemInfo in rewardItemInfos) {
                revealRewardInfos.Add(new KeyValuePair<int, int>(itemInfo.GetId(), itemInfo.GetAmount()));
            }

            CPoint closeButtonPos = new CPoint(-1.0f, -1.0f);

            // Remove currency items
            Transform revealItemParent = null;
            if (m_Hut.m_Character.transform.childCount > 0) {
                revealItemParent = m_Hut.m_Character.transform.GetChild(0);
            }
            if(revealItemParent != null) {
                for (int i = 0; i < revealItemParent.childCount; i++) {
                    GameObject revealItem = revealItemParent.GetChild(i).gameObject;
                    // Only children carrying RevealRewardInfo, which
                    // LoadFortuneGuyGiftsRevealAnimation adds to filled gift slots, are hidden.
                    // Other parts of the reveal animation stay visible.
                    if (revealItem.GetComponent<RevealRewardInfo>() != null) {
                        revealItem.SetActive(false);
                        Vector3 worldPos = RectTransformUtility.WorldToScreenPoint(null, revealItem.transform.localPosition);
                        closeButtonPos.x = worldPos.x;
                        closeButtonPos.y = worldPos.y;
                    }
				}
            }

            SceneHandler.Instance().ShowEntityCollectionDialog(revealRewardInfos, 30008, 88);

            // The dialog is fetched back by scene type. If the lookup returns null, the fonts,
            // parenting and finish callback below are skipped, and RewardItemsCollectionDidFinish
            // is not registered.
            EntityCollectionDialog entityCollectionDialog = SceneHandler.Instance().GetDialogScene<EntityCollectionDialog>(SceneHandler.SceneType.EntityCollectionDialog);
            if (entityCollectionDialog != null)
            {
				SCAudioManager.SC_PLAY_SFX("smooth_flourish_02_48k");

                for (int i = 0; i < revealRewardInfos.Count; i++)
                {
                    // The font slot is 2 for a single reward and the item index otherwise. For
                    // example, two rewards use slots 0 and 1, and one reward uses slot 2.
                    int fontIndex = 0;
                    if (revealRewardInfos.Count == 1) {
                        fontIndex = 2;
                    }
                    else {
                        fontIndex = i;
                    }

                    SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)revealRewardInfos[i].Key);
                    // Currency entries, except one excluded entity id, get the green font material
                    // when the academy bonus lookup for the given id returns more than zero.
                    if (gameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeCurrency && gameEntity.GetEntityID() != 15001u && SCAcademyManager.Instance().GetBonusPerForEntityWithId(6031) > 0) {
                        entityCollectionDialog.SetFontColorAtIndex(fontIndex, "Materials/UI_Green_FontMat");
                    }
                    // For two specific entity ids, the amount is also reported through a chef hat
                    // source event.
                    if (gameEntity.GetEntityID() == 15005u || gameEntity.GetEntityID() == 15004u) {
                        SCEventManager.Instance.SendChefHatSourcesByLevelEvent(5, revealRewardInfos[i].Value);
                    }
                }
                // Parenting the dialog under the close button's parent at the close button's
                // sibling index places it in the same layer as the close button, ahead of it in
                // draw order.
                entityCollectionDialog.transform.SetParent(m_Hut.m_CloseButton.transform.parent);
                entityCollectionDialog.transform.SetSiblingIndex(m_Hut.m_CloseButton.transform.GetSiblingIndex());
                entityCollectionDialog.SetCollectionDidFinishSelector(RewardItemsCollectionDidFinish);
                entityCollectionDialog.SetCheckLimit(true);
            }
        }

        /////////////////////////////////
        // Animation/Class State Logic //
        /////////////////////////////////
        public void OnEnter(FortuneHutState inState)
        {
            // Starts the visuals for the new state. Several states hand control to the next one
            // only through the animation end callback they register here.
            switch (inState)
            {
                case FortuneHutState.eFortuneHutStateIntro:
                {
                    // Show intro panel
                    ShowIntroPanel(true);

                    // Character idle
					if(mCharacterAnim != FortuneHutScene.kSCFortuneGuyIdleAnim1 && mCharacterAnim != FortuneHutScene.kSCFortuneGuyIdleAnim2) {
                    	// Starts the idle loop only if neither idle is already the current
                    	// animation.
                    	PlayCharacterAnim(FortuneHutScene.kSCFortuneGuyIdleAnim1, CharacterIdleAnimationDidEnd);
                    }

                    break;
                }
                case FortuneHutState.eFortuneHutStateSelection:
                {
                    // Slide in the Selection Panel
                    ShowSelectionPanel(true, true);

                    // Play idle animation if the guy is not idling already
                    if(mCharacterAnim != FortuneHutScene.kSCFortuneGuyIdleAnim1 && mCharacterAnim != FortuneHutScene.kSCFortuneGuyIdleAnim2)
                    {
                        PlayCharacterAnim(FortuneHutScene.kSCFortuneGuyIdleAnim1, CharacterIdleAnimationDidEnd);
                    }

                    // Slide back the fortune guy
                    if (m_Hut.m_Character.transform.localPosition.x != _characterPanelOrigin.x)
                    {
                        // When the character sits left of its origin at a negative x, as after
                        // SetUpUI's credit-path offset, it snaps straight back. Otherwise it
                        // slides to the current x plus the origin x. For example, from the center
                        // at 0 with an origin of -200, it slides to -200, easing out and resuming
                        // its animation on completion.
                        if (m_Hut.m_Character.transform.localPosition.x < 0.0f && m_Hut.m_Character.transform.localPosition.x < _characterPanelOrigin.x)
                        {
                            m_Hut.m_Character.transform.localPosition = _characterPanelOrigin;
                        }
                        else
                        {
                            float characterPosX = m_Hut.m_Character.transform.localPosition.x + _characterPanelOrigin.x;

                            // Animation
                            LTDescr slideCharAnim = LeanTween.moveLocalX(m_Hut.m_Character, characterPosX, SC_FH_SEL_PANEL_HIDE_ANIM_DUR);
                            // Slide transition
                            if(characterPosX > 0.0f)
                            {
                                slideCharAnim.setEaseInCubic();
                            }
                            else
                            {
                                slideCharAnim.setEaseOutCubic();
                                slideCharAnim.setOnComplete(CharacterMoveToOriginalPositionAnimationDidEnd);
                            }

                        }
                    }
                    // Enables the currency buttons right away. ShowSelectionPanel disabled them at
                    // its start, and its show completion enables them again.
                    EnableSelectionPanelButtons(true);
                    break;
                }
                case FortuneHutState.eFortuneHutStateCurrencyCollection:
                {
                    // Shows the hat object, clears earlier tweens and children from it, and turns
                    // the highlights off before the currency collection animation plays.
                    // CurrencyCollectionAnimationDidEnd then moves to WearHat.
                    m_Hut.m_CharacterHat.SetActive(true);
                    LeanTween.cancel(m_Hut.m_CharacterHat);

                    m_Hut.m_CharacterHat.RemoveAllChilds();
                    mHightlightCurrencyButtons = false;
                    HighlightSelectionPanelButtons();

                    int attireId = SCUserDetailsManager.Instance.GetFortuneHutGuyAttireId();
                    // The attire id is formatted to three digits to build the asset folder. For
                    // example, id 7 gives the folder ending in "007".
                    string attirePath = CUtilities.CStringWithFormat("assets/images/character/male/fortuneguy/%s", attireId.ToString("000"));

                    // Uses the icon path and price stored by HandleButtonAction, so the hat shows
                    // the spent currency with a "-price" label.
                    LoadFortuneGuyHatCurrencyCollectionAnimation(m_Hut.m_CharacterHat, "fortuneguy/m_fortuneguy_hat", attirePath, mCurrencyIconPath, mCurrencyAmount, CurrencyCollectionAnimationDidEnd);
                    break;
                }
                case FortuneHutState.eFortuneHutStateWearHat:
                {
                    PlayCharacterAnim(FortuneHutScene.kSCFortuneGuyWearHatAnim, CharacterWearHatAnimationDidEnd);
                    break;
                }
                case FortuneHutState.eFortuneHutStateMoveCharacterToCenter:
                {
                    SCAudioManager.SC_PLAY_SFX("starchef_sfx_hut_cupboard");
                    // The drag animation's end callback advances to ShuffleCups. Meanwhile the
                    // character tweens to x 0 and the selection panel slides out.
                    PlayCharacterAnim(FortuneHutScene.kSCFortuneGuyDragAnim, CharacterMoveToCenterAnimationDidEnd);

                    // Move character to center
                    float centeredCharacterXOffset = 0.0f;
                    LeanTween.moveLocalX(m_Hut.m_Character, centeredCharacterXOffset, SC_FH_CHAR_MOVE_CENTER_ANIM_DUR);

                    ShowSelectionPanel(false, true);
                    break;
                }
                case FortuneHutState.eFortuneHutStateShuffleCups:
                {
                    // Play shuffle
                    mShuffleAnimRepeatCount = 0;
                    // Resetting the count to 0 means the shuffle plays once.
                    // CharacterShuffleAnimationDidEnd then starts cup picking.
                    PlayCharacterAnim(FortuneHutScene.kSCFortuneGuyShuffleAnim, CharacterShuffleAnimationDidEnd);
                    break;
                }
                case FortuneHutState.eFortuneHutStateRevealGifts:
                {
                    // Play reveal
                    if(SCUserDetailsManager.Instance.GetSelectedFortuneHutRewardItemInfos().Count == 1) 
                    {
                        // A single-reward reveal follows the first tapped bowl. When the list is
                        // empty, none of the branches match and no reveal animation starts.
                        FortuneHutBowlIndex index = FortuneHutBowlIndex.eBowlIndexNone;
                        if (mSelectedBowlIndexList.Count > 0)
                        {
                            index = mSelectedBowlIndexList[0];
                        }
                        if (index == FortuneHutBowlIndex.eBowlIndexOne) {
                            PlayCharacterAnim(FortuneHutScene.kSCFortuneGuyRevealAnim1, CharacterRevealAnimationDidEnd);
                        }
                        else if (index == FortuneHutBowlIndex.eBowlIndexTwo) {
                            PlayCharacterAnim(FortuneHutScene.kSCFortuneGuyRevealAnim2, CharacterRevealAnimationDidEnd);
                        }
                        else if (index == FortuneHutBowlIndex.eBowlIndexThree) {
                            PlayCharacterAnim(FortuneHutScene.kSCFortuneGuyRevealOneBowlAnim3, CharacterRevealAnimationDidEnd);
                        }
                    }
                    else {
                        FortuneHutBowlIndex index1 = FortuneHutBowlIndex.eBowlIndexNone;
                        FortuneHutBowlIndex index2 = FortuneHutBowlIndex.eBowlIndexNone;
                        // Two taps are needed to read the pair. The checks are order-independent,
                        // so tapping three and then one picks the same animation as tapping one
                        // and then three.
                        if (mSelectedBowlIndexList.Count > 1)
                        {
                            index1 = mSelectedBowlIndexList[0];
                            index2 = mSelectedBowlIndexList[1];
                        }   
                        if(index1 == FortuneHutBowlIndex.eBowlIndexOne || index2 == FortuneHutBowlIndex.eBowlIndexOne) {
                            if (index1 == FortuneHutBowlIndex.eBowlIndexTwo || index2 == FortuneHutBowlIndex.eBowlIndexTwo) {
                                PlayCharacterAnim(FortuneHutScene.kSCFortuneGuyRevealTwoBowlAnim1, CharacterRevealAnimationDidEnd);
                            }
                            else if (index1 == FortuneHutBowlIndex.eBowlIndexThree || index2 == FortuneHutBowlIndex.eBowlIndexThree) {
                                PlayCharacterAnim(FortuneHutScene.kSCFortuneGuyRevealTwoBowlAnim3, CharacterRevealAnimationDidEnd);
                            }
                        }
                        else if (index1 == FortuneHutBowlIndex.eBowlIndexTwo || index2 == FortuneHutBowlIndex.eBowlIndexTwo) {
                            if (index1 == FortuneHutBowlIndex.eBowlIndexThree || index2 == FortuneHutBowlIndex.eBowlIndexThree) {
                                PlayCharacterAnim(FortuneHutScene.kSCFortuneGuyRevealTwoBowlAnim2, CharacterRevealAnimationDidEnd);
                            }
                        }
                    }
                    break;
                }
                case FortuneHutState.eFortuneHutStateCredit:
                {
                    // ShowCreditPanel needs the reveal animation's tagged gift objects under the
                    // character to still exist, so it can hide them.
                    ShowCreditPanel();
                    break;
                }
                case FortuneHutState.eFortuneHutStateWait:
                {
                    // Returns the character to its origin over 0.1 seconds if it is elsewhere. The
                    // wait animation has no end callback, so the character stays in that pose
                    // until another animation replaces it.
                    float characterPosX = _characterPanelOrigin.x;
                    if(characterPosX != m_Hut.m_Character.transform.localPosition.x) {
                        LeanTween.moveLocalX(m_Hut.m_Character, characterPosX, 0.1f);
                    } 
                    // Character is wait state
                    PlayCharacterAnim(FortuneHutScene.kSCFortuneGuyWaitAnim, null);

                    // Wait panel
                    ShowWaitPanel(true);
                    break;
                }
                default:
                    break;
            }
        }

        /// <summary>
        /// Cleans up the state being left. It runs before the next OnEnter, so anything hidden here
        /// can be shown again by the new state.
        /// </summary>
        public void OnExit(FortuneHutState inState)
        {
            switch (inState)
            {
                case FortuneHutState.eFortuneHutStateNone:
                {
                    // Leaving the initial None state, which happens on the first SetState of a
                    // session, starts the origami idle loop.
                    PlayOrigamiAnim(FortuneHutOrigamiAnimType.eFortuneHutOrigamiAnimTypeIdle);
                    break;
                }
                case FortuneHutState.eFortuneHutStateIntro:
                {
                    // This is the only place the highlight flag becomes true, so currency bounces
                    // start only after the intro has been dismissed in this scene.
                    mHightlightCurrencyButtons = true;
                    ShowIntroPanel(false);
                    break;
                }
                case FortuneHutState.eFortuneHutStateSelection:
                {
                    EnableSelectionPanelButtons(false);
                    break;
                }
                case FortuneHutState.eFortuneHutStateCurrencyCollection:
                {
                    // The hat object is hidden once its currency animation has handed over to
                    // WearHat.
                    m_Hut.m_CharacterHat.SetActive(false);
                    break;
                }
                case FortuneHutState.eFortuneHutStateWearHat:
                {
                    break;
                }
                case FortuneHutState.eFortuneHutStateMoveCharacterToCenter:
                {
                    // The origami swing starts as the character finishes moving to the center.
                    // Each swing's end callback puts its origami back into idle.
                    PlayOrigamiAnim(FortuneHutOrigamiAnimType.eFortuneHutOrigamiAnimTypeSwing);
                    break;
                }
                case FortuneHutState.eFortuneHutStateWait:
                {
                    ShowWaitPanel(false);
                    break;
                }
                default:
                    break;
            }
        }

        /// <summary>
        /// OnExit always runs before OnEnter, and there is no same-state check, so setting the
        /// current state again re-runs both.
        /// </summary>
        private void SetState(FortuneHutState inState)
        {
            OnExit(mState);
            mState = inState;
            OnEnter(mState);
        }

        /// <summary>
        /// Keeps one character animation at a time by removing all existing children before loading
        /// a new one. The loader is chosen by name: wear-hat with the currency icon, reveals with
        /// the selected item ids, reveal idle with cup setup, and any other name with the generic
        /// non-looping loader. inShouldLoop affects only the reveal idle path.
        /// </summary>
        private void PlayCharacterAnim(string inAnimName, AnimationDidEndSelector inDidEndSel, bool inShouldLoop = false)
        {
            AnimationElement animElem = null;
            // Recorded before loading, so OnEnter's idle checks see the new name even if the
            // loader produces nothing.
            mCharacterAnim = inAnimName;

            // Remove all animations
            m_Hut.m_Character.RemoveAllChilds();

            int attireId = SCUserDetailsManager.Instance.GetFortuneHutGuyAttireId();
			string attirePath = CUtilities.CStringWithFormat("assets/images/character/male/fortuneguy/%s", attireId.ToString("000"));

            if (inAnimName == kSCFortuneGuyWearHatAnim)
            {
                animElem = LoadFortuneGuyWearHatAnimation(m_Hut.m_Character, kSCFortuneGuyWearHatAnim, attirePath, mCurrencyIconPath, inDidEndSel);
            }
            else if (inAnimName == FortuneHutScene.kSCFortuneGuyRevealAnim1 
                     || inAnimName == FortuneHutScene.kSCFortuneGuyRevealAnim2
                     || inAnimName == FortuneHutScene.kSCFortuneGuyRevealOneBowlAnim3
                     || inAnimName == FortuneHutScene.kSCFortuneGuyRevealTwoBowlAnim1
                     || inAnimName == FortuneHutScene.kSCFortuneGuyRevealTwoBowlAnim2
                     || inAnimName == FortuneHutScene.kSCFortuneGuyRevealTwoBowlAnim3)
            {
                // The ids keep the order of the selected items. The first id fills the first gift
                // slot found, and the second id fills the later slots.
                List<SCRewardItemInfo> rewardItems = SCUserDetailsManager.Instance.GetSelectedFortuneHutRewardItemInfos();
                List<int> entityIds = new List<int>();
                foreach(SCRewardItemInfo info in rewardItems) {
                    entityIds.Add(info.GetId());
                }
                animElem = LoadFortuneGuyGiftsRevealAnimation(m_Hut.m_Character, inAnimName, attirePath, entityIds, inDidEndSel);
            }
            else if (inAnimName == kSCFortuneGuyRevealIdleAnim)
            {
                animElem = LoadFortuneGuyGiftsRevealIdleAnimation(m_Hut.m_Character, inAnimName, attirePath, inShouldLoop, inDidEndSel);
            }
            else
            {
                animElem = AnimationManager.Instance().LoadAnimationForElement(m_Hut.m_Character, inAnimName, string.Empty, attirePath, false, 1, inDidEndSel);
            }
        }

        /// <summary>
        /// Chooses the schema by which origami object is passed. Objects 11 and 12 use the first
        /// origami set, and 21 and 22 use the second. Any other object, including null, is ignored.
        /// Swing plays once and then calls OrigamiSwingAnimationDidEnd, and idle loops.
        /// </summary>
        private void PlayOrigamiAnim(GameObject inObj, FortuneHutOrigamiAnimType inType)
        {
            if (inObj != null)
            {
                switch (inType)
                {
                    case FortuneHutOrigamiAnimType.eFortuneHutOrigamiAnimTypeIdle:
                    {
                        if (inObj == m_Hut.m_OrigamiAnim11 || inObj == m_Hut.m_OrigamiAnim12) {
                            AnimationManager.Instance().LoadAnimationForElement(inObj, "ui/origami_01_idol_anim", string.Empty, "assets/images/ui_graphics/fortune_hut", true);
                        }
                        if (inObj == m_Hut.m_OrigamiAnim21 || inObj == m_Hut.m_OrigamiAnim22) {
                            AnimationManager.Instance().LoadAnimationForElement(inObj, "ui/origami_02_idol_anim", string.Empty, "assets/images/ui_graphics/fortune_hut", true);
                        }
                        break;
                    }
                    case FortuneHutOrigamiAnimType.eFortuneHutOrigamiAnimTypeSwing:
                    {
                        if (inObj == m_Hut.m_OrigamiAnim11 || inObj == m_Hut.m_OrigamiAnim12) {
                            AnimationManager.Instance().LoadAnimationForElement(inObj, "ui/origami_01_swing_anim", string.Empty, "assets/images/ui_graphics/fortune_hut", false, 1, OrigamiSwingAnimationDidEnd);
                        }
                        if (inObj == m_Hut.m_OrigamiAnim21 || inObj == m_Hut.m_OrigamiAnim22) {
                            AnimationManager.Instance().LoadAnimationForElement(inObj, "ui/origami_02_swing_anim", string.Empty, "assets/images/ui_graphics/fortune_hut", false, 1, OrigamiSwingAnimationDidEnd);
                        }
                        break;
                    }
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Applies the same animation type to all four origami objects.
        /// </summary>
        public void PlayOrigamiAnim(FortuneHutOrigamiAnimType inType)
        {
            switch (inType)
            {
                case FortuneHutOrigamiAnimType.eFortuneHutOrigamiAnimTypeIdle:
                {
                    PlayOrigamiAnim(m_Hut.m_OrigamiAnim11, FortuneHutOrigamiAnimType.eFortuneHutOrigamiAnimTypeIdle);
                    PlayOrigamiAnim(m_Hut.m_OrigamiAnim21, FortuneHutOrigamiAnimType.eFortuneHutOrigamiAnimTypeIdle);

                    PlayOrigamiAnim(m_Hut.m_OrigamiAnim12, FortuneHutOrigamiAnimType.eFortuneHutOrigamiAnimTypeIdle);
                    PlayOrigamiAnim(m_Hut.m_OrigamiAnim22, FortuneHutOrigamiAnimType.eFortuneHutOrigamiAnimTypeIdle);
                    break;
                }
                case FortuneHutOrigamiAnimType.eFortuneHutOrigamiAnimTypeSwing:
                {
                    PlayOrigamiAnim(m_Hut.m_OrigamiAnim11, FortuneHutOrigamiAnimType.eFortuneHutOrigamiAnimTypeSwing);
                    PlayOrigamiAnim(m_Hut.m_OrigamiAnim21, FortuneHutOrigamiAnimType.eFortuneHutOrigamiAnimTypeSwing);

                    PlayOrigamiAnim(m_Hut.m_OrigamiAnim12, FortuneHutOrigamiAnimType.eFortuneHutOrigamiAnimTypeSwing);
                    PlayOrigamiAnim(m_Hut.m_OrigamiAnim22, FortuneHutOrigamiAnimType.eFortuneHutOrigamiAnimTypeSwing);
                    break;
                }
                default:
                    break;
            }
        }

        /// <summary>
        /// Every purchase tag follows the same steps. It checks that the price is at or below the
        /// balance and that no items are already selected. It then picks random reward items,
        /// spends the price, clears the waiting-to-collect flag, sends a sink event, stores the
        /// icon and amount, enters CurrencyCollection, and saves. When the balance is short, it
        /// opens the store for that currency.
        /// </summary>
        public void HandleButtonAction(int inButtonTag)
        {
            switch (inButtonTag)
            {
                case 0: // Close
                {
                    CloseDialog();
                    break;
                }

                case 1: // Cash
                {
                    if (mCurrencyInfo1 != null)
                    {
                        if (mCurrencyInfo1.IsOfCurrencyType((int)SCCurrencyType.eSCCurrencyCash))
                        {
                            int curCash = SCUserDetailsManager.Instance.GetCashCount();
							int prizeAmount = SCFortuneHutManager.Instance.GetCurrencyAmount(mCurrencyInfo1.GetId());
                            // The comparison allows an exact balance. For example, a price of 50
                            // with 50 cash buys, while 49 cash opens the cash store.
                            if (prizeAmount <= curCash)
                            {
                                // A tap while a selection already exists does nothing, so the
                                // price is spent at most once per selection.
                                if (SCUserDetailsManager.Instance.GetSelectedFortuneHutRewardItemInfos().Count == 0)
                                {
                                    SCFortuneHutManager.Instance.SelectRandomRewardItems(mCurrencyInfo1);
									SCUserDetailsManager.Instance.SpendCash(prizeAmount);
                                    SCUserDetailsManager.Instance.SetFortuneHutWaitingToCollectReward(false);

									// currency sink event
									SCEventManager.Instance.SendCashSinksByLevelEvent( 25, prizeAmount );

                                    mCurrencyIconPath = "assets/images/ui_graphics/gameplay_scene/cash_icon.png";
                                    mCurrencyAmount = prizeAmount;
                                    // The state is entered before the save, so the saved user
                                    // state already includes the spent currency and the selected
                                    // items.
                                    SetState(FortuneHutState.eFortuneHutStateCurrencyCollection);
                                    SCUserStateManager.Instance.SaveUserStateForPlayer(false, false);
                                }
                            }
                            else
                            {
                                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyCash);
                            }
                        }
                        else if (mCurrencyInfo1.IsOfCurrencyType((int)SCCurrencyType.eSCCurrencyCoins))
                        {
                            int curCoins = SCUserDetailsManager.Instance.GetCoinsCount();
                            int prizeAmount = SCFortuneHutManager.Instance.GetCurrencyAmount(mCurrencyInfo1.GetId());
                            if (prizeAmount <= curCoins)
                            {
                                if (SCUserDetailsManager.Instance.GetSelectedFortuneHutRewardItemInfos().Count == 0)
                                {
                                    SCFortuneHutManager.Instance.SelectRandomRewardItems(mCurrencyInfo1);
                                    SCUserDetailsManager.Instance.SpendCoins(prizeAmount);
                                    SCUserDetailsManager.Instance.SetFortuneHutWaitingToCollectReward(false);

                                    // currency sink event
                                    SCEventManager.Instance.SendCoinSinksByLevelEvent( 10, prizeAmount );

                                    mCurrencyIconPath = "assets/images/ui_graphics/gameplay_scene/coin_icon.png";
                                    mCurrencyAmount = prizeAmount;
                                    SetState(FortuneHutState.eFortuneHutStateCurrencyCollection);
                                    SCUserStateManager.Instance.SaveUserStateForPlayer(false, false);
                                }
                            }
                            else
                            {
                                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyCoins);
                            }
                        }
                    }
                    break;
                }

                case 2: // ChefHat
                {
                    if (mCurrencyInfo2 != null)
                    {
                        // The chef hat price is checked against the hat count for this chef hats
                        // info id. The tag is ignored if the config has no info for the entity.
                        SCChefHatsInfo chefHatsInfo = SCChefHatsConfigManager.Instance.GetChefHatsInfoWithEntityId(mCurrencyInfo2.GetEntityId());
                        if (chefHatsInfo != null)
                        {
                            int prizeAmount = SCFortuneHutManager.Instance.GetCurrencyAmount(mCurrencyInfo2.GetId());
                            int curChefHats = SCUserDetailsManager.Instance.GetChefHats(chefHatsInfo.GetId());
                            if (prizeAmount <= curChefHats)
                            {
                                if (SCUserDetailsManager.Instance.GetSelectedFortuneHutRewardItemInfos().Count == 0)
                                {
                                    SCFortuneHutManager.Instance.SelectRandomRewardItems(mCurrencyInfo2);
                                    SCUserDetailsManager.Instance.SpendChefHats(chefHatsInfo.GetId(), prizeAmount);
                                    SCUserDetailsManager.Instance.SetFortuneHutWaitingToCollectReward(false);

                                    // chef hat sink event
                                    SCEventManager.Instance.SendChefHatSinkEvent(1, prizeAmount, chefHatsInfo.GetId(), 0 , string.Empty);

                                    mCurrencyIconPath = "assets/images/ui_graphics/gameplay_scene/chef_hat_standard_icon.png";
                                    mCurrencyAmount = prizeAmount;
                                    SetState(FortuneHutState.eFortuneHutStateCurrencyCollection);
                                    SCUserStateManager.Instance.SaveUserStateForPlayer(false, false);
                                }
                            }
                            else
                            {
                                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyChefHats);
                            }
                        }
                    }
                    break;
                }

                case 3: // Intro
                {
                    // Storing the flag first makes SetUpUI skip the intro branch. SetUpUI's next
                    // SetState also runs OnExit for Intro, which hides the intro panel and enables
                    // highlighting.
                    SCUserDetailsManager.Instance.SetFortuneHutIntroDialogShown(true);
                    SetUpUI();
                    break;
                }

                default:
                {
                    break;
                }
            }
        }

        /// <summary>
        /// With one reward, the first tap reveals. With two rewards, the first tap only refreshes
        /// the prompt, arrows and idle cups, and the second tap reveals. Picked bowls are
        /// non-interactive, so a bowl cannot count twice.
        /// </summary>
        public void BowlTapped(FortuneHutBowlIndex inIndex)
        {
            AddSelectedBowlIndex(inIndex);
            if (SCUserDetailsManager.Instance.GetSelectedFortuneHutRewardItemInfos().Count == 1) {
                ShowRevealRewardAnimation();
            }
            else {
                if (mSelectedBowlCount == 1) {
                    OnUpdateUserBowlSelection();
                }
                else if (mSelectedBowlCount == 2) {
                    ShowRevealRewardAnimation();
                }
            }
        }

        public override void CloseDialog()
        {
            // While the main scene reports a config load or unload in progress, the close request
            // is ignored and the dialog stays open.
            if (!CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>().IsLoadUnloadConfig() )
            {
                SCAudioManager.SC_STOP_MUSIC();
                SCAudioManager.SC_PLAY_MUSIC(SCDefaults.kDefaultMusic);

                // Close Effect
                EntityCollectionDialog entcollDialog = SceneHandler.Instance().GetDialogScene<EntityCollectionDialog>(SceneHandler.SceneType.EntityCollectionDialog);
                // An open collection dialog is closed with crediting turned off before the hut
                // closes.
                if(entcollDialog != null && entcollDialog.gameObject.activeSelf) {
                    entcollDialog.SetCreditOnClose(false);
                    entcollDialog.CloseDialog();
                }

                // Snaps both moving objects back to their cached origins, since the tweens that
                // might still be moving them are cancelled just after.
                m_Hut.m_Character.transform.localPosition = _characterPanelOrigin;
                m_Hut.m_SelectionPanel.transform.localPosition = _selectionPlaneOrigin;
                FortuneHutDialogClose();
                // The false argument cancels every tween and delayed call on this scene's
                // gameObject without running their completions, so pending reveal, collection-end
                // and highlight-restart calls are dropped.
                LeanTween.cancel(gameObject, false);
				SCAdManager.Instance.HideBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdFortuneHut);
                base.CloseDialog();
            }
        }

        /// <summary>
        /// Marks each Selected item as Credited, sends its analytics events, and makes the top menu
        /// visible if any credited item is goods, coins or cash. Then it regenerates rewards,
        /// saves, and schedules RewardItemsCollectionAnimationDidEnd. Items not in the Selected
        /// state are skipped, so calling this twice sends no duplicate events.
        /// </summary>
        public void RewardItemsCollectionDidFinish(object inObj)
        {
            List<SCRewardItemInfo> rewardItemInfos = SCUserDetailsManager.Instance.GetSelectedFortuneHutRewardItemInfos();
            bool shouldTopMenuAppear = false;
            // Increase entity and set state as collected
            foreach (SCRewardItemInfo rewardItemInfo in rewardItemInfos) {
                SCRewardItemInfo itemInfo = rewardItemInfo as SCRewardItemInfo;
                if (itemInfo.GetState() == (int)SCFortuneHutRewardItemState.eSCFortuneHutRewardItemStateSelected) {
                    itemInfo.SetState((int)SCFortuneHutRewardItemState.eSCFortuneHutRewardItemStateCredited);

                    if (itemInfo.GetRewardType() == (int)SCFortuneHutRewardType.eSCFortuneHutRewardTypeGoodies ||
                        itemInfo.GetRewardType() == (int)SCFortuneHutRewardType.eSCFortuneHutRewardTypeCoins       ||
                        itemInfo.GetRewardType() == (int)SCFortuneHutRewardType.eSCFortuneHutRewardTypeCash) {
                        shouldTopMenuAppear = true;
                    }

                    // send hut event
                    int totalChoices = rewardItemInfos.Count;
                    // totalChoices is the number of selected items, 1 or 2, sent with each
                    // credited item.
                    SCEventManager.Instance.SendFortuneHutEvent(itemInfo.GetRewardType(), totalChoices, itemInfo.GetAmount());


                    // Cash and coin rewards also produce a currency source event with the item's
                    // amount. Other reward types send only the hut event.
                    switch ( itemInfo.GetRewardType() )
                    {
                        case (int)SCFortuneHutRewardType.eSCFortuneHutRewardTypeCash:
                            SCEventManager.Instance.SendCashSourcesByLevel( 13, itemInfo.GetAmount() );
                            break;
                        
                        case (int)SCFortuneHutRewardType.eSCFortuneHutRewardTypeCoins:
                            SCEventManager.Instance.SendCoinSourcesByLevelEvent( 11, itemInfo.GetAmount() );
                            break;

                        default:
                            break;
                    }
                }
            }

            if (!mTopMenuShown && shouldTopMenuAppear)
            {
                // Show the different user interface
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(true, true);
                mTopMenuShown = true;
                m_Hut.m_CloseButton.SetActive(false);
            }
            // The close button stays hidden until RewardItemsCollectionAnimationDidEnd shows it
            // again.
            m_Hut.m_CloseButton.SetActive(false);

            // Check if it should generate new rewards
            CheckAndGenerateRewards();
            // Regenerating before saving means the saved state already holds the next round's
            // rewards, and the refreshed currency fields are ready when SetUpUI runs after the
            // delay.
            SCUserStateManager.Instance.SaveUserStateForPlayer(false, false);

            // Call RewardItemsCollectionAnimationDidEnd() after collecting animations is done
            float currentDelay = SCUserInterfaceManager.Instance().GetUIScreenSize().width / SCUserInterfaceManager.Instance().GetUserInterfaceScene().GetCollectAnimDuration();
            // The collect animation value is a speed in screen units per second (220, or 440 on
            // iPad), so the delay is the time a flight takes to cross the screen: a width of 1024
            // at 440 gives about 2.3 seconds.
            LeanTween.delayedCall(gameObject, currentDelay, ()=>
            {
                // Registered on the scene's own gameObject, so if the hut closes or is destroyed
                // first, the cancel on that gameObject drops this call.
                RewardItemsCollectionAnimationDidEnd();
            });
        }

        /// <summary>
        /// SetUpUI picks the next state from the credited progress, for example Wait once the
        /// trials are used up. The top menu is hidden again only if this scene showed it, and the
        /// close button returns.
        /// </summary>
        public void RewardItemsCollectionAnimationDidEnd()
        {
            // Update UI
            SetUpUI();

            if (mTopMenuShown)
            {
                // Hide the different user interface
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(false, true);
                mTopMenuShown = false;
                m_Hut.m_CloseButton.SetActive(true);
            }
            m_Hut.m_CloseButton.SetActive(true);
        }

        /// <summary>
        /// Activates the panel at the start of the show slide, or at once when the show is not
        /// animated.
        /// </summary>
        public void SelectionPanelShowAnimationWillStart()
        {
            m_Hut.m_SelectionPanel.SetActive(true);
        }

        /// <summary>
        /// Runs when the show slide completes. It enables the currency buttons, swings the origami,
        /// and applies or removes the highlights according to the current flag.
        /// </summary>
        public void SelectionPanelShowAnimationDidEnd()
        {
            EnableSelectionPanelButtons(true);
            PlayOrigamiAnim(FortuneHutOrigamiAnimType.eFortuneHutOrigamiAnimTypeSwing);
            HighlightSelectionPanelButtons();
        }

        /// <summary>
        /// Deactivates the panel after it has moved out and restores the buttons' interactable
        /// state. The next ShowSelectionPanel disables the buttons again until its show completes.
        /// </summary>
        public void SelectionPanelHideAnimationDidEnd()
        {
            m_Hut.m_SelectionPanel.SetActive(false);
            EnableSelectionPanelButtons(true);
        }

        public void CharacterIdleAnimationDidEnd(object inObject)
        {
            // Random.Range with integers excludes the upper bound and gives 0 to 5. Values 0 to 3,
            // four chances in six, replay idle 1, and 4 or 5 play idle 2. Both branches register
            // this method again, so idling continues until another PlayCharacterAnim replaces it.
            int rand = Random.Range(0, 6);
            if (rand <= 3)
            {
                PlayCharacterAnim(FortuneHutScene.kSCFortuneGuyIdleAnim1, CharacterIdleAnimationDidEnd);
                if (m_Hut.m_IntroPanel.activeSelf) {
                    rand = 1;
                }
                else {
                    rand = Random.Range(0, 6);
                }
            }
            else
            {
                PlayCharacterAnim(FortuneHutScene.kSCFortuneGuyIdleAnim2, CharacterIdleAnimationDidEnd);
                rand = 1;
            }
        }

        public void CurrencyCollectionAnimationDidEnd(object inObject)
        {
            // This method and the next three callbacks chain the states: currency collection leads
            // to WearHat, WearHat to MoveCharacterToCenter, and the move to ShuffleCups.
            SetState(FortuneHutState.eFortuneHutStateWearHat);
        }

        public void CharacterWearHatAnimationDidEnd(object inObject)
        {
            SetState(FortuneHutState.eFortuneHutStateMoveCharacterToCenter);
        }

        public void CharacterMoveToOriginalPositionAnimationDidEnd(object inObject)
        {
            // Expects the callback object to be a CAnimation and resumes animations on its
            // receiver. A null object is ignored.
            if (inObject != null) {
                CRenderElement re = (inObject as CAnimation).GetAnimationReceiver();
                re.ResumeAnimations();
            }
        }

        public void CharacterMoveToCenterAnimationDidEnd(object inObject) {
            SetState(FortuneHutState.eFortuneHutStateShuffleCups);
        }

		public void CharacterShuffleAnimationDidEnd(object inObject)
        {
            // Post-decrement tests the value before lowering it. With the count reset to 0, the
            // first end callback sees 0, sets the count to -1, and goes straight to the looping
            // reveal idle and cup picking. A starting count of n gives n extra shuffles.
            if (mShuffleAnimRepeatCount-- > 0) {
                PlayCharacterAnim(FortuneHutScene.kSCFortuneGuyShuffleAnim, CharacterShuffleAnimationDidEnd);
            }
            else {
                PlayCharacterAnim(FortuneHutScene.kSCFortuneGuyRevealIdleAnim, null, true);
                OnEnterUserBowlSelection();
            }
        }

        private void OnEnterUserBowlSelection()
        {
            // The reset must come first, so that all three bowls are enabled and the prompt and
            // arrows see zero taps.
            ResetSelectedBowlInfo();
            EnableBowlSelection(true);
            SetupRevealDialog();
            SetupAndShowBowlSelectionArrow();
        }

        /// <summary>
        /// Called after the first of two taps. It re-enables the bowls with the picked bowl masked,
        /// updates the prompt, and reloads the reveal idle so the picked cup stops shaking.
        /// </summary>
        private void OnUpdateUserBowlSelection()
        {
            EnableBowlSelection(true);
            SetupRevealDialog();
            SetupAndShowBowlSelectionArrow();
            PlayCharacterAnim(FortuneHutScene.kSCFortuneGuyRevealIdleAnim, null, true);
        }

        private void OnExitUserBowlSelection()
        {
            // Clears the taps and disables the bowls. Hiding the arrows here also records the
            // arrow-shown flag for the round type.
            ResetSelectedBowlInfo();
            EnableBowlSelection(false);
            HideRevealDialog();
            HideBowlSelectionArrow();
        }

        private void ShowRevealRewardAnimation()
        {
            // The prompt is updated to collect and the bowls are disabled at once, so no tap lands
            // during the one-second pause.
            SetupRevealDialog();
            EnableBowlSelection(false);

            // RevealReward must run before OnExitUserBowlSelection, because OnEnter for
            // RevealGifts reads mSelectedBowlIndexList synchronously to choose the animation, and
            // the exit then clears it.
            LeanTween.delayedCall(gameObject, 1.0f, ()=>{
                RevealReward();
                OnExitUserBowlSelection();
            });
        }

        public void RevealReward()
        {
            SetState(FortuneHutState.eFortuneHutStateRevealGifts);
        }

        public void CharacterRevealAnimationDidEnd(object inObject)
        {
            // Repeats the bowl exit cleanup before crediting. The list is usually already empty by
            // now, so this mainly ensures the prompt and arrows are hidden.
            OnExitUserBowlSelection();
            SetState(FortuneHutState.eFortuneHutStateCredit);
            // Set after the Credit state starts, so a hut reopened before collection finishes goes
            // back to the credit path in SetUpUI.
            SCUserDetailsManager.Instance.SetFortuneHutWaitingToCollectReward(true);
        }

        public void OrigamiSwingAnimationDidEnd(object inObject)
        {
            if (inObject != null) {
                // The callback object is expected to be the animation's GameObject, and its parent
                // is the origami object passed back in. PlayOrigamiAnim matches that parent
                // against the four origami fields, and any other object is ignored.
                GameObject origami = (inObject as GameObject).transform.parent.gameObject;
                PlayOrigamiAnim(origami, FortuneHutOrigamiAnimType.eFortuneHutOrigamiAnimTypeIdle);
            }
        }
        
        /// <summary>
        /// Restarts the highlight pass 10 seconds after a bounce ends. Because it is registered on
        /// the scene's gameObject, closing or destroying the hut cancels it.
        /// </summary>
        public void SelectionPanelButtonHighlightAnimationDidEnd(object inObject)
        {
            // Restart
            LeanTween.delayedCall(gameObject, 10.0f, HighlightSelectionPanelButtons);
        }

		/// <summary>
		/// Loads the animation once and then searches its direct children for names ending
		/// "attribute_cash_01". In each match, child 0 gets the currency icon, and child 1 gets the
		/// deduction text, for example "-50" for an amount of 50. Filling is skipped when the icon
		/// path is empty or nothing loaded.
		/// </summary>
		public AnimationElement LoadFortuneGuyHatCurrencyCollectionAnimation( GameObject inObject, string inSchemaName, string inAssetPath, string inIconPath, int inAmount, AnimationDidEndSelector inDidEndSel )
        {
            AnimationElement _elem = null;
            if (inObject != null)
            {
				_elem = AnimationManager.Instance().LoadAnimationForElement( inObject, inSchemaName, string.Empty, inAssetPath, false, 1, inDidEndSel );
                if ( _elem != null && !string.IsNullOrEmpty(inIconPath) )
                {
                    // Fill currency icon
                    for ( int j = 0; j < _elem.gameObject.transform.childCount; j++ )
                    {
                        GameObject cur_obj = (_elem.gameObject.transform.GetChild(j)).gameObject;
                        if (cur_obj.name.EndsWith("attribute_cash_01"))
                        {
                            GameObject iconObj = (cur_obj.transform.childCount>0 ? (cur_obj.transform.GetChild(0)).gameObject : null);
                            if(iconObj != null) {
                                Image img = iconObj.GetComponent<Image>();
                                if(img != null)
                                {
									UIUtilities.FillImage(img, inIconPath, (Texture2D texObj) => {
										if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name)) {
											mLoadedTextureNames.Add(texObj.name);
										}
									}, "gen_texture/", true);
                                }
                            }

                            // The text child is optional. A match with only one child gets the
                            // icon and no amount.
                            GameObject textObj = (cur_obj.transform.childCount>1 ? (cur_obj.transform.GetChild(1)).gameObject : null);
                            if(textObj != null) {
                                Text txt = textObj.GetComponent<Text>();
                                if(txt != null) {
                                    SCTextConfigManager.Instance().ApplyTextToTextComponent(txt, "ftn_deduction_score", true);
                                    txt.SetText("-" + inAmount.ToString());
                                }   
                            }
                        }
                    }
                }
            }

            return _elem;
        }

		/// <summary>
		/// Same icon fill as the currency collection loader, for the wear-hat animation, with no
		/// amount text. It returns the loaded element, which PlayCharacterAnim discards.
		/// </summary>
		public AnimationElement LoadFortuneGuyWearHatAnimation( GameObject inObject, string inSchemaName, string inAssetPath, string inIconPath, AnimationDidEndSelector inDidEndSel )
        {
            AnimationElement _elem = null;
            if (inObject != null)
            {
				_elem = AnimationManager.Instance().LoadAnimationForElement( inObject, inSchemaName, string.Empty, inAssetPath, false, 1, inDidEndSel );

                // Fill currency icon
                for ( int j = 0; j < _elem.gameObject.transform.childCount; j++ )
                {
                    GameObject cur_obj = (_elem.gameObject.transform.GetChild(j)).gameObject;
                    if (cur_obj.name.EndsWith("attribute_cash_01"))
                    {
                        GameObject iconObj = (cur_obj.transform.childCount>0 ? (cur_obj.transform.GetChild(0)).gameObject : null);
                        if(iconObj != null) {
                            Image img = iconObj.GetComponent<Image>();
                            if(img != null)
                            {
								UIUtilities.FillImage(img, inIconPath, (Texture2D texObj) => {
									if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name)) {
										mLoadedTextureNames.Add(texObj.name);
									}
								}, "gen_texture/", true);
                            }
                        }
                    }
                }
            }
            return _elem;
        }

        /// <summary>
        /// Puts reward icons into the reveal animation's gift slots. The first child named gift_01,
        /// gift_11 or gift_02 gets the first id. After that, children named gift_01, gift_02,
        /// gift_03 or gift_12 get the second id, if there are two. Each filled slot also gets a
        /// RevealRewardInfo holding its entity id, which ShowCreditPanel later uses to hide it.
        /// </summary>
        public AnimationElement LoadFortuneGuyGiftsRevealAnimation( GameObject inObject, string inSchemaName, string inAssetPath, List<int> inEntityIds, AnimationDidEndSelector inDidEndSel )
        {
            AnimationElement _elem = null;
            if (inObject != null)
            {
				_elem = AnimationManager.Instance().LoadAnimationForElement( inObject, inSchemaName, string.Empty, inAssetPath, false, 1, inDidEndSel );
                bool filled = false;
                for ( int j = 0; j < _elem.gameObject.transform.childCount; j++ )
                {
                    GameObject curObj = (_elem.gameObject.transform.GetChild(j)).gameObject;
                    // Example: with children gift_01 then gift_02 and two ids, gift_01 takes the
                    // first id and gift_02 the second. With one id, gift_02 stays empty.
                    if (!filled && (curObj.name.EndsWith("attribute_gift_01") || curObj.name.EndsWith("attribute_gift_11") || curObj.name.EndsWith("attribute_gift_02"))) {
                        if (inEntityIds.Count >= 1) {
                            filled = true;
                            GameObject iconObj = (curObj.transform.childCount>0 ? (curObj.transform.GetChild(0)).gameObject : null);
                            if(iconObj != null) {
                                RevealRewardInfo rewardInfo = curObj.GetComponent<RevealRewardInfo>();
                                if (rewardInfo == null) {
                                    rewardInfo = curObj.AddComponent<RevealRewardInfo>();
                                }
                                // An existing RevealRewardInfo is reused and its id overwritten,
                                // so reloading over the same slot never adds a second component.
                                rewardInfo.m_EntityID = inEntityIds[0];

                                Image iconImg = iconObj.GetComponent<Image>();
                                if (iconImg != null) {
                                    SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)inEntityIds[0]);
                                    if (gameEntity != null) {
                                        SCGameObjectManager.Instance.FillItemForElement(iconImg, gameEntity.GetEntityType(), (int)gameEntity.GetEntityID(), true, (Texture2D texObj) => {
                                            if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name)) {
                                                mLoadedTextureNames.Add(texObj.name);
                                            }
                                        }, "gen_texture/");
                                    }
                                }
                            }
                        }
                        // Skips the second-slot check for any child matched here, so the slot that
                        // took the first id is not overwritten with the second. This also skips
                        // that check for such a child when there are no ids at all.
                        continue;
                    }
                    if (curObj.name.EndsWith("attribute_gift_02") || curObj.name.EndsWith("attribute_gift_12") || curObj.name.EndsWith("attribute_gift_03") || curObj.name.EndsWith("attribute_gift_01")) {
                        if (inEntityIds.Count >= 2) {
                            GameObject iconObj = (curObj.transform.childCount > 0 ? (curObj.transform.GetChild(0)).gameObject : null);
                            if(iconObj != null) {
                                RevealRewardInfo rewardInfo = curObj.GetComponent<RevealRewardInfo>();
                                if (rewardInfo == null) {
                                    rewardInfo = curObj.AddComponent<RevealRewardInfo>();
                                }
                                rewardInfo.m_EntityID = inEntityIds[1];

                                Image iconImg = iconObj.GetComponent<Image>();
                                if (iconImg != null) {
                                    SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)inEntityIds[1]);
                                    if (gameEntity != null) {
                                        SCGameObjectManager.Instance.FillItemForElement(iconImg, gameEntity.GetEntityType(), (int)gameEntity.GetEntityID(), true, (Texture2D texObj) => {
                                            if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name)) {
                                                mLoadedTextureNames.Add(texObj.name);
                                            }
                                        }, "gen_texture/");
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return _elem;
        }

        /// <summary>
        /// Prepares the cup-picking pose. Every child ending cup_01, cup_02 or cup_03 has its first
        /// child's image set to a fixed cup texture and its animations removed. Cups whose bowl is
        /// not in mSelectedBowlIndexList then get a looping shake, so only unpicked cups move.
        /// </summary>
        public AnimationElement LoadFortuneGuyGiftsRevealIdleAnimation(GameObject inObject, string inSchemaName, string inAssetPath, bool inShouldLoop, AnimationDidEndSelector inDidEndSel)
        {
            AnimationElement _elem = null;
            if (inObject != null)
            {
                _elem = AnimationManager.Instance().LoadAnimationForElement(inObject, inSchemaName, string.Empty, inAssetPath, inShouldLoop, 1, inDidEndSel);
                for (int j = 0; j < _elem.gameObject.transform.childCount; j++)
                {
                    GameObject curObj = (_elem.gameObject.transform.GetChild(j)).gameObject;
                    bool should = false;
                    if (curObj.name.EndsWith("cup_01") || curObj.name.EndsWith("cup_02") || curObj.name.EndsWith("cup_03")) {
                        GameObject iconObj = (curObj.transform.childCount > 0 ? (curObj.transform.GetChild(0)).gameObject : null);
                        if (iconObj != null) {
                            Image img = iconObj.GetComponent<Image>();
                            if (img != null) {
								// The cup image path is fixed and does not follow the attire
								// folder that the character animation itself is loaded from.
								UIUtilities.FillImage(img, "assets/images/character/male/fortuneguy/001/cup_01.png", null, "gen_texture/", true);
                            }
                            iconObj.RemoveAllAnimations();
                        }
                    }

                    if (curObj.name.EndsWith("cup_01")) {
                        if (!mSelectedBowlIndexList.Contains(FortuneHutBowlIndex.eBowlIndexOne)) {
                            should = true;
                        }
                    }
                    else if (curObj.name.EndsWith("cup_02")) {
                        if (!mSelectedBowlIndexList.Contains(FortuneHutBowlIndex.eBowlIndexTwo)) {
                            should = true;
                        }
                    }
                    else if (curObj.name.EndsWith("cup_03")) {
                        if (!mSelectedBowlIndexList.Contains(FortuneHutBowlIndex.eBowlIndexThree)) {
                            should = true;
                        }
                    }

                    // The shake is added after the earlier RemoveAllAnimations, so picked cups
                    // stay still and unpicked cups shake even on a reload.
                    if (should) {
                        GameObject iconObj = (curObj.transform.childCount > 0 ? (curObj.transform.GetChild(0)).gameObject : null);
                        if (iconObj != null) {
                            AnimationManager.Instance().LoadGuideAnimationForElement(iconObj, "guide/paper_shake_anim", true);
                        }
                    }
                }
            }
            return _elem;
        }

    }
}

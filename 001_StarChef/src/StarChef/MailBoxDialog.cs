/*
 * Runs the mailbox dialog with three tabs: gifts from friends, friends' help requests and
 * announcements. The three panels share one header, one description and one alert text. SetupScene
 * loads the gift and help-request lists from SCFriendInfoManager, hides tabs the player's level
 * has not unlocked, makes this object the delegate of the two looping horizontal lists and the
 * announcements ListHandler, then opens the first visible tab that has entries. Cells are filled
 * and reset through FillScrollListItemAtIndex and ResetScrollListItemAtIndex, and each cell's
 * buttons lead to the collect, send, visit and paid-send flows. Collecting a gift updates manager
 * state, grants the reward and plays an animation, then turns the cell into a send or done state
 * and refreshes the list; m_CanSwitchTab blocks tab changes from the collect until that refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;
using System.Collections.Generic;
using Neuron;

namespace StarChef
{
	public class MailBoxDialog : DialogScene, ListDelegate, UnityEngine.UI.LoopScrollRectDelegate
	{
		/// <summary>
		/// Help-request rows shown in the help-requests list; a cell's m_InfoIndex is its position
		/// in this list, as set by FillHelpRequestsListItemAtIndex.
		/// </summary>
		List<SCFriendInfo>				mFriendHelpReqInfo;
		/// <summary>
		/// Gift rows shown in the gifts list. A cell's m_InfoIndex is its position here and is
		/// passed to SCFriendInfoManager.UpdateGiftInfoForInfoAndIndex, so this list must keep the
		/// manager's order.
		/// </summary>
		List<SCFriendRequestAndGiftInfo> mFriendRequestAndGiftInfo;
		public GameObject				m_GiftsListPrefab;
		public GameObject				m_HelpRequestsListPrefab;
		public GameObject				m_AnnouncementsListPrefab;
		public GameObject				m_GiftsPanel;
		public GameObject				m_HelpRequestsPanel;
		public GameObject				m_AnnouncementsPanel;
        public MailBoxTab               m_GiftsTab;
        public MailBoxTab               m_HelpRequestsTab;
        public MailBoxTab               m_AnnouncementsTab;
        /// <summary>
        /// Tab that is currently open. It stays null until the first SelectTab call, which is why
        /// OnExitTab accepts null.
        /// </summary>
        MailBoxTab                      m_SelectedTab;
        public GameObject				m_GiftsListObject;
		public GameObject				m_HelpRequestsListObject;
		public ListHandler				m_AnnouncementsList;
		public Text						m_HeaderText;
        public Text                     m_DescriptionText;
        public Text                     m_AlertText;
        public GameObject               mArrowObject;
        public GameObject               m_GiftMoreUIObject;
        public Text                     m_GiftMoreUITitleText;
        public Text                     m_GiftMoreUIDescText;
        public Text                     m_GiftMoreUINameText;
        public Text                     m_GiftMoreUICashText;
        public Image                    m_GiftMoreUIProfilePane;
        public Image                    m_GiftMoreUIProfileImage;
        public Button                   m_GiftMoreUICloseButton;
        public Button                   m_GiftMoreUIGiftButton;
        public Button                   m_GiftMoreUIInfoControl;
        public GameObject               m_SendMoreGiftInfoUIObject;
        public Text                     m_SendMoreGiftInfoUIDescText;
        public Button                   m_SendMoreGiftInfoUIButton;
        public GameObject               mGiftCountInfoHolder;
        public Text                     mGiftCountText;
		/// <summary>
		/// Cleared by CollectOrClearGifts when a gift is collected and set again by ReloadGiftInfo
		/// once the collect animation ends, so OnTabButtonClick cannot change tabs while a collect
		/// is running.
		/// </summary>
		bool         					m_CanSwitchTab                  = true;
        /// <summary>
        /// Raised by the gifts list's scroll listener; nothing in this class resets it.
        /// </summary>
        bool                            m_NeedsToUpdateGiftsList        = false;
        bool                            m_NeedsToUpdateHelpRequestsList = false;
        /// <summary>
        /// Double-tap state used by OnListItemTapEnded: whether a first tap is waiting for
        /// confirmation, and on which m_InfoIndex it landed (-1 when none).
        /// </summary>
        bool                            mHasTappedOnce                  = false;
        int                             mPrevoiusTappedIndex            = -1;
        /// <summary>
        /// Profile image that is playing the "tap to confirm" guide animation, kept so the
        /// animation can be removed on a tab change, on a tap on another cell, or when the cell is
        /// recycled.
        /// </summary>
        GameObject                      mProfilePicAnimHolder           = null;

		/// <summary>
		/// Sets the starting state of the lists and the double-tap tracking, and turns on the
		/// inherited CanCloseDialogForOutsideTap flag.
		/// </summary>
		MailBoxDialog() : base()
		{
			m_SelectedTab           = null;
			mFriendHelpReqInfo      = new List<SCFriendInfo>();
			mFriendRequestAndGiftInfo = new List<SCFriendRequestAndGiftInfo>();
			mHasTappedOnce          = false;
			mPrevoiusTappedIndex    = -1;
			mProfilePicAnimHolder   = null;
            CanCloseDialogForOutsideTap  = true;
		}

		/// <summary>
		/// Teardown. The download callbacks registered in AnnouncementsListItemAtIndex are removed
		/// here, the gifts banner ad is hidden in case CloseDialog did not run, and tweens bound to
		/// this gameObject are cancelled. That includes the one-second tutorial close set up in
		/// CollectGiftFromFriend, so it cannot run on a destroyed dialog.
		/// </summary>
		public override void OnDestroy()
		{
			mFriendHelpReqInfo.Clear();
			mFriendRequestAndGiftInfo.Clear();
			SCAssetUpdater.Instance().RemoveDownloadSelectors(new CSelector(FileDownloadDidStart), new CSelector(FileDownloadDidComplete), new CSelector(FileDownloadDidFail));
			SCAdManager.Instance.HideBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdGifts);

			LeanTween.cancel(this.gameObject);
			base.OnDestroy();
		}

        // Use this for initialization
        void Start()
        {
            // Only the close button gets its listener once. The popup's gift button is rebound for
            // each cell in ShowMaxLimitToSendGiftReached because its target panel changes.
            m_GiftMoreUICloseButton.onClick.AddListener(OnGiftMoreUICloseTapped);
        }

        /// <summary>
        /// Builds the dialog each time it opens. The order matters: the lists are filled before
        /// SetupAllList sets each scroll view's totalCount, and SetupAllList runs before SelectTab
        /// so that RefreshCells in OnEnterTab sees the right counts.
        /// </summary>
        public override void SetupScene()
        {
            base.SetupScene();

			// On that device, when the gifts banner ad is enabled and may be shown, the dialog is
			// moved up 15 units and mBackBGGO is moved down 15 units.
			if (SCUtilities.IsDeviceIPhoneX())
			{
				SCAdConfig config = SCAdConfigManager.Instance.GetBannerAdConfigWithId((int)SCBannerAdConfigId.eSCBannerAdConfigIdGifts);
				if (config != null && config.IsEnabled() && SCAdManager.Instance.CanShowAdMobBannerAds())
				{
					Vector3 pos = gameObject.transform.localPosition;
					pos.y += 15f;
					gameObject.transform.localPosition = pos;

					pos = mBackBGGO.transform.localPosition;
					pos.y -= 15f;
					mBackBGGO.transform.localPosition = pos;
				}
			}

			FillFriendGiftInfo();
			FillHelpRequestInfo();
			m_CanSwitchTab = true;

            SetupGiftMoreUI();
            SetupSendMoreGiftInfoUI();
            mArrowObject.SetActive(false);
			/// Set texts ///////////////////////////
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_HeaderText, "mb_header");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_DescriptionText, "mb_desc");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_AlertText, "mb_alert");

			// Hide every tabs
			m_GiftsPanel.SetActive(false);
			m_HelpRequestsPanel.SetActive(false);
			m_AnnouncementsPanel.SetActive(false);

			// Set new gift, request icon
			m_GiftsTab.m_IndicatorIcon.gameObject.SetActive(SCUserDetailsManager.Instance.GetShouldShowNewGiftIcon());
			int regisHelpRequestCount = SCUserDetailsManager.Instance.GetRegisHelpRequestReceivedCount();
			int helpRequestCount = SCFriendInfoManager.Instance.GetRequestReceivedCount();
			m_HelpRequestsTab.m_IndicatorIcon.gameObject.SetActive(helpRequestCount > 0 && helpRequestCount != regisHelpRequestCount);
			m_AnnouncementsTab.m_IndicatorIcon.gameObject.SetActive(SCNewsLetterManager.Instance.GetLatestNewsLetterId() > SCNewsLetterManager.Instance.GetLastReadNewsId());

            // Locked tabs are hidden and the announcements tab takes their slot. If both are
            // locked, the second check runs last, so announcements ends up where the gifts tab
            // was.
            uint currentLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            if (currentLevel < SCGameVariablesConfigManager.Instance().GetHelpRequestUnlockLevel())
            {
                m_HelpRequestsTab.gameObject.SetActive(false);
                m_AnnouncementsTab.gameObject.GetComponent<RectTransform>().localPosition = m_HelpRequestsTab.gameObject.transform.localPosition;
            }
            if (currentLevel < SCDefaults.SC_LEVEL_TO_UNLOCK_SOCIAL)
            {
                m_GiftsTab.gameObject.SetActive(false);
                m_AnnouncementsTab.gameObject.GetComponent<RectTransform>().localPosition = m_GiftsTab.gameObject.transform.localPosition;
            }

            SetupAllList();
            // Opening tab: gifts when visible and non-empty, otherwise help requests when visible
            // and non-empty, otherwise announcements, which is chosen even when it is empty.
            if (m_GiftsTab.gameObject.activeSelf == true && mFriendRequestAndGiftInfo.Count > 0)
			{
				SelectTab(m_GiftsTab);
			}
			else if (m_HelpRequestsTab.gameObject.activeSelf == true && mFriendHelpReqInfo.Count > 0)
            {
                SelectTab(m_HelpRequestsTab);
            }
            else
            {
                SelectTab(m_AnnouncementsTab);
            }

			SCAdManager.Instance.LoadBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdGifts);
			SCAdManager.Instance.ShowBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdGifts);
        }

        /// <summary>
        /// Wires both looping scroll views to this object. Their cells are then requested through
        /// FillScrollListItemAtIndex and ResetScrollListItemAtIndex, with totalCount taken from the
        /// lists filled just before. A missing object or scroll component leaves that list unwired.
        /// </summary>
        void SetupAllList()
        {
            // Setup List //////////////////////////
            if(m_GiftsListObject != null)
            {
                LoopHorizontalScrollRect scrollRect = m_GiftsListObject.GetComponent<UnityEngine.UI.LoopHorizontalScrollRect>();
                if(scrollRect != null)
                {
                    scrollRect.mDelegate = this;
                    scrollRect.totalCount = mFriendRequestAndGiftInfo.Count;
                    scrollRect.onValueChanged.AddListener(OnGiftsListValueChanged);
                }
            }
            if(m_HelpRequestsListObject != null)
            {
                LoopHorizontalScrollRect scrollRect = m_HelpRequestsListObject.GetComponent<UnityEngine.UI.LoopHorizontalScrollRect>();
                if(scrollRect != null)
                {
                    scrollRect.mDelegate = this;
                    scrollRect.totalCount = mFriendHelpReqInfo.Count;
                    scrollRect.onValueChanged.AddListener(OnHelpRequestsListValueChanged);
                }
            }

            // The announcements list is a ListHandler rather than a looping scroll view, so it
            // gets its items through ListItemOrder and ListItemAtIndex.
            m_AnnouncementsList.ListDelegate = this;
        }

        /// <summary>
        /// Hides the paid "gift more" popup and applies its text styles. Its name, cash and image
        /// are filled per friend in ShowMaxLimitToSendGiftReached.
        /// </summary>
        void SetupGiftMoreUI()
        {
            m_GiftMoreUIObject.SetActive(false);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_GiftMoreUITitleText, "cc_gm_title");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_GiftMoreUIDescText, "cc_gm_desc");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_GiftMoreUINameText, "cc_gm_name");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_GiftMoreUICashText, "cc_gm_cash");
        }

        /// <summary>
        /// Fills the info text about raising the send limit. Both counts are looked up for the
        /// current friend count, and the singular text key is used when the next threshold is
        /// exactly 1 friend.
        /// </summary>
        void SetupSendMoreGiftInfoUI()
        {
            int friendCount = SCFriendInfoManager.Instance.GetFacebookFriendCount();
            int nextFriendLimitCount = SCGameVariablesConfigManager.Instance().GetChefCircleNextSendGiftFrdCntForFriendCount(friendCount);
            int sendGiftLimitCount = SCGameVariablesConfigManager.Instance().GetChefCircleNextSendGiftLimitForFriendCount(friendCount);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_SendMoreGiftInfoUIDescText, "cc_gift_inc_desc");
            string giftIncDescText = CLocalizationManager.Instance().GetLocalizedStringForKey(nextFriendLimitCount == 1 ? "GIFT_INC_DESC_SNGL" : "GIFT_INC_DESC");
            m_SendMoreGiftInfoUIDescText.SetText(CUtilities.CStringWithFormat(giftIncDescText, nextFriendLimitCount, sendGiftLimitCount));
        }

		/// <summary>
		/// Replaces the gift list with the manager's current list. Any cell index held from before
		/// must be treated as stale afterwards.
		/// </summary>
		public void FillFriendGiftInfo()
		{
			mFriendRequestAndGiftInfo.Clear();
			mFriendRequestAndGiftInfo = SCFriendInfoManager.Instance.GetFriendRequestAndGiftInfo();
		}

		public void FillHelpRequestInfo()
        {
            mFriendHelpReqInfo.Clear();
            mFriendHelpReqInfo = SCFriendInfoManager.Instance.GetFriendHelpReqInfo();
        }

        /// <summary>
        /// Exits the current tab before entering the new one, so the old panel is hidden and its
        /// button re-enabled first. Calling it with the already open tab re-runs the enter logic,
        /// which refreshes that tab.
        /// </summary>
        public void SelectTab(MailBoxTab inTab)
        {
            OnExitTab(m_SelectedTab);
            m_SelectedTab = inTab;
            OnEnterTab(m_SelectedTab);
        }

        /// <summary>
        /// Shows the panel of the given tab and refreshes its list. It picks the header,
        /// description and alert texts for that tab, clears the tab's "new" marker in stored state,
        /// and then, for any tab, makes the tab button non-interactable and its icon fully opaque.
        /// A tab that matches none of the three fields only gets the shared texts set to empty
        /// strings.
        /// </summary>
        public void OnEnterTab(MailBoxTab inTab)
        {
            if (inTab != null)
            {
                Button tabButtonBg = null;
                Button tabIcon = null;
                string headerText = String.Empty;
                string descriptionText = string.Empty;
                string alertText = string.Empty;

                if (inTab == m_GiftsTab)
                {
                    m_GiftsPanel.SetActive(true);

                    LoopHorizontalScrollRect scrollRect = m_GiftsListObject.GetComponent<UnityEngine.UI.LoopHorizontalScrollRect>();
                    if(scrollRect != null)
                    {
                        scrollRect.RefreshCells();
                    }
                    tabButtonBg = m_GiftsTab.m_ButtonBG;
                    tabIcon = m_GiftsTab.m_Icon;
                    headerText = (string)CLocalizationManager.Instance().GetLocalizedStringForKey("GIFTS");
                    descriptionText = (string)CLocalizationManager.Instance().GetLocalizedStringForKey("MB_DESC_GIFTS");
                    alertText = (string)CLocalizationManager.Instance().GetLocalizedStringForKey("MB_NO_GIFTS");
                    
                    // With entries, the description is shown; with none, the alert (the "no gifts"
                    // text) is shown instead.
                    if (mFriendRequestAndGiftInfo.Count > 0)
                    {
                        m_DescriptionText.gameObject.SetActive(true);
                        m_AlertText.gameObject.SetActive(false);
                    }
                    else
                    {
                        m_DescriptionText.gameObject.SetActive(false);
                        m_AlertText.gameObject.SetActive(true);
                    }

                    // Entering the gifts tab clears the stored new-gift flag. UpdateGiftsTab then
                    // shows the free-send counter, which the other two tabs hide.
                    SCUserDetailsManager.Instance.SetShouldShowNewGiftIcon(false);
                    //update send gift info
                    UpdateGiftsTab();
                    m_GiftsTab.m_IndicatorIcon.gameObject.SetActive(false);
                }
                else if (inTab == m_HelpRequestsTab)
                {
                    mGiftCountInfoHolder.SetActive(false);
                    m_HelpRequestsPanel.SetActive(true);

                    LoopHorizontalScrollRect scrollRect = m_HelpRequestsListObject.GetComponent<UnityEngine.UI.LoopHorizontalScrollRect>();
                    if(scrollRect != null)
                    {
                        scrollRect.RefreshCells();
                    }
                    tabButtonBg = m_HelpRequestsTab.m_ButtonBG;
                    tabIcon = m_HelpRequestsTab.m_Icon;
                    headerText = (string)CLocalizationManager.Instance().GetLocalizedStringForKey("MB_HDR_HELP_REQUESTS");
                    descriptionText = (string)CLocalizationManager.Instance().GetLocalizedStringForKey("CC_HELP_REQ_FROM_FRND");
                    alertText = (string)CLocalizationManager.Instance().GetLocalizedStringForKey("CC_HELP_REQ_EMPTY");
                    if (mFriendHelpReqInfo.Count > 0)
                    {
                        m_DescriptionText.gameObject.SetActive(true);
                        m_AlertText.gameObject.SetActive(false);
                    }
                    else
                    {
                        m_DescriptionText.gameObject.SetActive(false);
                        m_AlertText.gameObject.SetActive(true);
                    }

                    // Records the current received count as seen. SetupScene compares this value
                    // against the live count to decide whether the help indicator shows on the
                    // next opening.
                    int getHelpRequestReceivedCount = SCFriendInfoManager.Instance.GetRequestReceivedCount();
                    SCUserDetailsManager.Instance.SetRegisHelpRequestReceivedCount(getHelpRequestReceivedCount);
                    SCUserDetailsManager.Instance.SetShouldShowNewHelpRequestIcon(false);
                    m_HelpRequestsTab.m_IndicatorIcon.gameObject.SetActive(false);
                }
                else if (inTab == m_AnnouncementsTab)
                {
                    mGiftCountInfoHolder.SetActive(false);
                    m_AnnouncementsPanel.SetActive(true);
                    // ScrollView's OnEnabled will trigger OnValueChanged if the position of scroll view changed.
                    // Since this is already first step to be reloaded, just Reload() list to avoid redundant reloading.
                    m_AnnouncementsList.Reload();
                    tabButtonBg = m_AnnouncementsTab.m_ButtonBG;
                    tabIcon = m_AnnouncementsTab.m_Icon;
                    headerText = (string)CLocalizationManager.Instance().GetLocalizedStringForKey("MB_HDR_ANNOUNCEMENTS");
                    descriptionText = string.Empty;
                    alertText = (string)CLocalizationManager.Instance().GetLocalizedStringForKey("NS_NO_NEWS");

                    // The announcements tab never shows the description text, and shows the alert
                    // only when there are no newsletters.
                    if (SCNewsLetterManager.Instance.GetNewsLetters().Count > 0)
                    {
                        m_DescriptionText.gameObject.SetActive(false);
                        m_AlertText.gameObject.SetActive(false);
                    }
                    else
                    {
                        m_DescriptionText.gameObject.SetActive(false);
                        m_AlertText.gameObject.SetActive(true);
                    }

                    // Marks every newsletter up to the newest id as read, which turns the
                    // announcements indicator off on later openings.
                    SCNewsLetterManager.Instance.SetLastReadNewsId(SCNewsLetterManager.Instance.GetLatestNewsLetterId());
                    m_AnnouncementsTab.m_IndicatorIcon.gameObject.SetActive(false);
                }

                if (tabButtonBg != null)
                {
                    tabButtonBg.interactable = false;
                }

                if (tabIcon != null)
                {
                    tabIcon.gameObject.SetAlpha(1f);
                }

                // Texts are only written when they differ from what is already shown.
                if (m_HeaderText.text != headerText)
                {
                    m_HeaderText.SetText(headerText);
                }

                if (m_DescriptionText.text != descriptionText)
                {
                    m_DescriptionText.SetText(descriptionText);
                }

                if (m_AlertText.text != alertText)
                {
                    m_AlertText.SetText(alertText);
                }
            }
        }

        /// <summary>
        /// Reverses OnEnterTab's visual state for the tab: hides its panel, makes its button
        /// tappable again and dims its icon to half alpha. Null, on the first SelectTab, does
        /// nothing.
        /// </summary>
        public void OnExitTab(MailBoxTab inTab)
        {
            if (inTab != null)
            {
                Button tabButtonBg = null;
                Button tabIcon = null;
                if (inTab == m_GiftsTab)
                {
                    m_GiftsPanel.SetActive(false);
                    tabButtonBg = m_GiftsTab.m_ButtonBG;
                    tabIcon = m_GiftsTab.m_Icon;
                }
                else if (inTab == m_HelpRequestsTab)
                {
                    m_HelpRequestsPanel.SetActive(false);
                    tabButtonBg = m_HelpRequestsTab.m_ButtonBG;
                    tabIcon = m_HelpRequestsTab.m_Icon;
                }
                else if (inTab == m_AnnouncementsTab)
                {
                    m_AnnouncementsPanel.SetActive(false);
                    tabButtonBg = m_AnnouncementsTab.m_ButtonBG;
                    tabIcon = m_AnnouncementsTab.m_Icon;
                }

                if (tabButtonBg != null)
                {
                    tabButtonBg.interactable = true;
                }

                if (tabIcon != null)
                {
                    tabIcon.gameObject.SetAlpha(0.5f);
                }
            }
        }
		/// <summary>
		/// Leaves the mailbox to show a friend's restaurant; a null or empty id does nothing. The
		/// visit source is set first, the temporary intro scene is loaded, and the restaurant is
		/// opened 0.1 s later. This delayed call is not bound to this gameObject, so the
		/// LeanTween.cancel in OnDestroy does not target it and it still runs after CloseDialog
		/// below.
		/// </summary>
		public void VisitRestaurant(string uniqueId)
		{
			if (!string.IsNullOrEmpty(uniqueId))
			{
				SCUserStateManager.Instance.SetVisitSource(SCFriendVisitSource.eSCFriendVisitSourceMailBox);

				CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>().LoadTempIntroScene();
                LeanTween.delayedCall(0.1f, ()=>
                {                
                    SCUserInterfaceScene inUIScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                    inUIScene.ShowFriendRestaurantWithID(uniqueId);
                });

				// Only for a visit started from the gifts tab, the friend type is stored from the
				// friend record before the dialog closes; an unknown id skips this.
				if (m_SelectedTab == m_GiftsTab)
				{
					SCFriendInfo info = SCFriendInfoManager.Instance.GetFriendInfoWithUniqueId(uniqueId);
					if (info != null)
					{
						// Set friend type before close the dialog.
						// Do not need to go back to each restaurant if visit source is from MailBox
						if (info.mFriendUniqueID != null)
						{
							SCUserStateManager.Instance.SetFriendType(info.GetFriendType());
						}
					}
				}
                SCEventManager.Instance.SendVisitOtherRestaurentEvents((int)SCFriendVisitSource.eSCFriendVisitSourceMailBox);
                CloseDialog();
			}
		}

		/// <summary>
		/// Handles the collect button on a gift cell. Recipe and ingredient gifts are first checked
		/// against storage capacity: for example 48 stored recipes plus a 5-recipe gift against a
		/// cap of 50 shows the storage-full dialog, plays only the tap sound and collects nothing.
		/// Gifts with no random-gift info or of other types skip the check.
		/// </summary>
		public void CollectGiftFromFriend(SocialPanelItem inPanel)
		{
            SCFriendRequestAndGiftInfo friendRequestAndGiftInfo = inPanel.m_FriendRequestAndGiftInfo;
			SCRandomGiftInfo giftInfoForID = SCUserDetailsManager.Instance.GetSocialRandomGiftInfo(friendRequestAndGiftInfo.mUserGiftID);
			bool shouldUpdateGiftInfo = true;
			if (giftInfoForID != null) 
			{
				if ((SCSocialGiftType)giftInfoForID.GetGiftType () == SCSocialGiftType.eSCSocialGiftTYpeRecipes)
				{
					if (SCGameStateManager.Instance.GetAvailableRecipeCount () + giftInfoForID.GetAmount () > SCGameStateManager.Instance.GetMaxAvailableRecipeCount ()) {
						SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().ShowStorageFullDialog (1);
						shouldUpdateGiftInfo = false;
					}
				} 
                else if ((SCSocialGiftType)giftInfoForID.GetGiftType () == SCSocialGiftType.eSCSocialGiftTypeIngredients)
				{
					if (SCGameStateManager.Instance.GetAvailableRefrigeratorIngredientsCount () + giftInfoForID.GetAmount () > SCGameStateManager.Instance.GetMaxRefrigeratorIngredientsCount ()) {
						SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().ShowStorageFullDialog (2);
						shouldUpdateGiftInfo = false;
					}
				}
			}

			if (shouldUpdateGiftInfo)
            {
                SCAudioManager.SC_PLAY_SFX("harp_flourish_01");

                // The tutorial handler is told about the tap before the collect runs. Under
                // tutorial schema type 2, a completed step schedules the board-placement scene and
                // the dialog's closing one second later; the collect below still runs at once.
                bool isStepCompleted = SCTutorialManager.Instance().GetTutorialHandler().MailBoxDialogGiftButtonTapped();

                if(SCUtilities.IsTutorialSchemaType2())
                {
					if(isStepCompleted == true)
					{
						LeanTween.delayedCall(gameObject, 1f, ()=>
						{
							if (SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene != null)
							{
								SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene.ShowRestaurantBoardPlacementScene();
							}
							CloseDialog();
						});
					}
				}

                // The server notification is sent with the gift's current state before
                // CollectOrClearGifts changes local state and grants the reward.
                SendRequestToCollectOrClearGift(inPanel);
                CollectOrClearGifts(inPanel);
            }
            else
            {
                SCAudioManager.SC_PLAY_SFX("tap");
            }
		}

		/// <summary>
		/// Sends one free gift to the friend on the cell. The send button is disabled first, so
		/// repeated taps during the request do nothing. The target id is the friend's FB id when
		/// present, otherwise the from id, and the user's own FB id is only included when the
		/// target is an FB friend.
		/// </summary>
		public void SendGiftToFriend(SocialPanelItem inPanel)
		{
			SCFriendRequestAndGiftInfo friendRequestAndGiftInfo = inPanel.m_FriendRequestAndGiftInfo;
			// Do NOT need to send below data in parse format. It automatically made the take care of converting to json
			Dictionary<string, object> mainData = new Dictionary<string, object>();
			Dictionary<string, object> userInfo = new Dictionary<string, object>();
			Dictionary<string, object> friendInfo = new Dictionary<string, object>();
			SCUserFaceBookInfo ownInfo = SCUserDetailsManager.Instance.GetFaceBookInfoOfUser();

            inPanel.mSendGiftControl.interactable = false;
			string friendID = string.Empty;
			int giftType = 1;
			if (!string.IsNullOrEmpty(friendRequestAndGiftInfo.mFriendFBID)) 
			{
				friendID = friendRequestAndGiftInfo.mFriendFBID;
			}
			else
			{
				friendID = friendRequestAndGiftInfo.mFriendFromID;
			}

			bool isFriend = SCFriendInfoManager.Instance.CheckIsFBFriendForId(friendID);
			if (isFriend)
			{
				userInfo.Add("id", ownInfo.mFaceBookID);
			}
			else
			{
				userInfo.Add("id", string.Empty);
			}

			// Payload shape: {"user_id": {"id": own id or ""}, "friends": [{"id": target,
			// "item_state": PostStateToOther, "type": 1, "count": 1}]}.
			mainData.Add("user_id", userInfo);
			friendInfo.Add("id", friendID);
			friendInfo.Add("item_state", (int)SCSocialGiftStates.PostStateToOther);
			friendInfo.Add("type", (int)giftType);
			friendInfo.Add("count", 1);
			List<Dictionary<string, object>> tierItemsList = new List<Dictionary<string, object>>();
			tierItemsList.Add(friendInfo);
			mainData.Add("friends", tierItemsList);

			// Bot friends get no server request. Both paths still record the gift locally through
			// GiftSentToFriend, and the achievements below are posted in either case.
			if (!SCBotConfigManager.Instance().CheckIsBotId(friendID))
			{
				SCEventManager.Instance.SendSocialGiftSentRecievedEvents(true, false, false);
				GiftSentToFriend(inPanel);
				SCFriendInfoManager.Instance.SendGiftToFriend(mainData);
			}
			else
			{
				// sending gift to bot friend count along with false values we are passing the isBot value as true;
				SCEventManager.Instance.SendSocialGiftSentRecievedEvents(true, false, true);
				GiftSentToFriend(inPanel);
			}
			SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCTheSocialButterfly_I, 1);
			SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCTheSocialButterfly_II, 1);
			SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCTheSocialButterfly_III, 1);
		}

		/// <summary>
		/// Local bookkeeping after a gift is sent, whether free or paid. The id saved to the sent
		/// list is the unique id when that id is a follower or friend, otherwise the FB id when
		/// that one is, and otherwise the from id. The daily sent count goes up by one, bots get a
		/// sent time, and the counter and gift cells are refreshed.
		/// </summary>
		public void GiftSentToFriend(SocialPanelItem inPanel)
		{
			SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowNotificationPopupUI("gft_frd", 0u, 0f);
            SCFriendRequestAndGiftInfo friendRequestAndGiftInfo = inPanel.m_FriendRequestAndGiftInfo;
			string friendId = string.Empty;
            friendId = friendRequestAndGiftInfo.mFriendFromID;
			if (SCFriendInfoManager.Instance.CheckIsFollowerOrFriendForId(friendRequestAndGiftInfo.mFriendUniqueID) == false)
			{
				if (SCFriendInfoManager.Instance.CheckIsFollowerOrFriendForId(friendRequestAndGiftInfo.mFriendFBID))
				{
					friendId = friendRequestAndGiftInfo.mFriendFBID;
				}
			}
            else
            {
                friendId = friendRequestAndGiftInfo.mFriendUniqueID;
            }
            // This increment has no upper bound, so a paid send past the limit can push the count
            // above the daily maximum; UpdateGiftsTab clamps the shown remainder to 0.
            SCUserDetailsManager.Instance.SetChefCircleGiftCount(SCUserDetailsManager.Instance.GetChefCircleGiftCount() + 1);
           
            if (SCBotConfigManager.Instance().CheckIsBotId(friendId))
            {
                SCBotInfoManager.Instance.SetGiftSentToBotTime(friendId, SCGameTimeManager.Instance().GetCurrentTime());
            }
            //update send gift info
            UpdateGiftsTab();
			SCUserDetailsManager.Instance.AddFriendIdToGiftSentList(friendId);
            UpdateGiftInfo();
		}

		/// <summary>
		/// Tells the server about a collect or clear on a gift from a real friend, using the
		/// entry's mPostState and mPostType as they are when called. Gifts from bots send nothing.
		/// </summary>
		public void SendRequestToCollectOrClearGift(SocialPanelItem inPanel)
		{
			bool sendRequestStatus = false;
            SCFriendRequestAndGiftInfo friendRequestAndGiftInfo = inPanel.m_FriendRequestAndGiftInfo;
			Dictionary<string, object> mainData = new Dictionary<string, object>();
			Dictionary<string, object>  userInfo = new Dictionary<string, object> ();
			SCUserFaceBookInfo ownInfo = SCUserDetailsManager.Instance.GetFaceBookInfoOfUser();
			userInfo.Add("id", ownInfo.mFaceBookID);
			mainData.Add("user_id", userInfo);
			List<Dictionary<string, object>> tierItemsList = new List<Dictionary<string, object>>();
            if (!SCBotConfigManager.Instance().CheckIsBotId(friendRequestAndGiftInfo.mFriendFromID))
            {
                sendRequestStatus = true;
                Dictionary<string, object> friendInfo = new Dictionary<string, object>();
                friendInfo.Add("id", friendRequestAndGiftInfo.mFriendFromID);
                friendInfo.Add("item_state", friendRequestAndGiftInfo.mPostState);
                friendInfo.Add("type", friendRequestAndGiftInfo.mPostType);
                tierItemsList.Add(friendInfo);
            }
			mainData.Add("friends", tierItemsList);
			if (sendRequestStatus)
            {
                SCFriendInfoManager.Instance.NotifyToFriends(mainData);
            }
		}

		/// <summary>
		/// Applies the collect or clear locally. On a real collect, tab switching is locked and the
		/// cell's reward icons and count are hidden while the reward animation plays, then gift
		/// info and user state are saved. Either way, the main UI's newsletter notification
		/// afterwards shows only while received gifts remain.
		/// </summary>
		public void CollectOrClearGifts(SocialPanelItem inPanel)
		{
			bool isCollect = UpdateCollectOrClearGift(inPanel);
			if (isCollect)
			{
                m_CanSwitchTab = false;
                inPanel.mCollectGiftControl.interactable = false;
                inPanel.mCollectGiftControlCashItem.SetActive(false);
                inPanel.mCollectGiftControlChefHatItem.SetActive(false);
                inPanel.mCollectGiftControlCoinItem.SetActive(false);
                inPanel.mCollectGiftControlGoodyItem.SetActive(false);
                inPanel.mCollectGiftControlRecipeOrIngredientItem.gameObject.SetActive(false);

                inPanel.mCollectGiftControlItemCountText.gameObject.SetActive(false);

                SCFriendInfoManager.Instance.SaveFriendGiftInfo();
                SCUserStateManager.Instance.SaveUserStateForPlayer(false, false);
            }

            if (SceneHandler.Instance().mUserInterfaceScene != null)
            {
                if (SCFriendInfoManager.Instance.GetGiftReceivedCount() > 0)
                {
                    SceneHandler.Instance().mUserInterfaceScene.mNewsLetterNotification.SetActive(true);
                }
                else
                {
                    SceneHandler.Instance().mUserInterfaceScene.mNewsLetterNotification.SetActive(false);
                }
            }
		}

        /// <summary>
        /// Shows how many free gifts can still be sent today. For example a limit of 5 plus a VIP
        /// bonus of 2, with 3 sent, shows 4. IsMaxLimitToSendGiftReached runs first because on a
        /// new day it resets the stored count to 0, and the count read afterwards already includes
        /// that reset.
        /// </summary>
        void UpdateGiftsTab()
        {
            int freeGiftsToSend = 0;
            if (!IsMaxLimitToSendGiftReached())
            {
                int maxLimit = GetSendGiftMaxLimitCount();
                long sentCount = SCUserDetailsManager.Instance.GetChefCircleGiftCount();

                // Clamped at 0 because paid sends can push the sent count past the limit: a limit
                // of 5 with 6 sent gives -1, which is shown as 0.
                freeGiftsToSend = (int) (maxLimit - sentCount);
                if(freeGiftsToSend < 0)
                {
                    freeGiftsToSend = 0;
                }
            }

            mGiftCountInfoHolder.SetActive(true);
            mGiftCountText.SetText(freeGiftsToSend.ToString());
        }

        /// <summary>
        /// Daily send limit. The config's per-day maximum is replaced by the friend-count limit
        /// when that limit is above 0, and the VIP slot bonus is then added.
        /// IsMaxLimitToSendGiftReached computes its maxCount with the same steps, so the two must
        /// be changed together.
        /// </summary>
        int GetSendGiftMaxLimitCount()
        {
            int giftLimit = 0;
            giftLimit = SCGameVariablesConfigManager.Instance().GetChefCircleGiftMaxCountPerDay();

            // see if special friend count need to be increased
            int facebookFriendCount = SCFriendInfoManager.Instance.GetFacebookFriendCount();
            int friendLimitCount = SCGameVariablesConfigManager.Instance().GetChefCircleSendGiftLimitForFriendCount(facebookFriendCount);
            if(friendLimitCount > 0)
            {
                giftLimit = friendLimitCount;
            }

            //check if there is any VIP benefit
            if (SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.eSendGiftSlots))
            {
                int vipBenefit = SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.eSendGiftSlots);
                giftLimit += vipBenefit;
            }

            return giftLimit;
        }

		/// <summary>
		/// Updates the gift record in the manager according to its post state and reports whether
		/// it was a real collect. Collect grants the reward, sends events and tells the tutorial
		/// and, for bots, the bot manager. Invalid_Collect only updates the record and withdraws a
		/// bot's pending gift. Any other state changes nothing and returns false.
		/// </summary>
		bool UpdateCollectOrClearGift(SocialPanelItem inPanel)
		{
			bool isCollect = false;
			SCFriendRequestAndGiftInfo friendAndGiftInfo = inPanel.m_FriendRequestAndGiftInfo;
            int infoIndex = inPanel.m_InfoIndex;

			SCRandomGiftInfo giftInfo = SCUserDetailsManager.Instance.GetSocialRandomGiftInfo(friendAndGiftInfo.mUserGiftID);
			bool isBotFriend = SCBotConfigManager.Instance().CheckIsBotId(friendAndGiftInfo.mFriendFromID);
			if (friendAndGiftInfo.mPostState == (int)SCSocialGiftStates.Collect)
			{
                SCFriendInfoManager.Instance.UpdateGiftInfoForInfoAndIndex(infoIndex, friendAndGiftInfo.mPostState);
				isCollect = true;
                if (isBotFriend)
                {
                    SCBotInfoManager.Instance.GiftSentByBotAccepted(friendAndGiftInfo.mFriendFromID);
                    SCEventManager.Instance.SendEvent(SCEventNames.SOCIAL_GIFTRECEIVED_BOT_GOODIE, string.Empty);
                    SCEventManager.Instance.SendApsalarEvent(SCEventNames.SOCIAL_GIFTRECEIVED_BOT_GOODIE_APSALAR, string.Empty);
                }
                else
                {
                    SCEventManager.Instance.SendEvent(SCEventNames.SOCIAL_GIFTRECEIVED_FRIEND_GOODIE, string.Empty);
					SCEventManager.Instance.SendApsalarEvent(SCEventNames.SOCIAL_GIFTRECEIVED_FRIEND_GOODIE_APSALAR, string.Empty);
                }
                SCTutorialManager.Instance().GetTutorialHandler().VisitingFriendAtIndexCallback((uint)inPanel.m_InfoIndex);
			}
			else if (friendAndGiftInfo.mPostState == (int)SCSocialGiftStates.Invalid_Collect)
			{
                SCFriendInfoManager.Instance.UpdateGiftInfoForInfoAndIndex(infoIndex, friendAndGiftInfo.mPostState);
				isCollect = false;
                if (isBotFriend)
                {
                    SCBotInfoManager.Instance.RemoveGiftSentByBot(friendAndGiftInfo.mFriendFromID);
                }
			}

            if (isCollect)
			{
				// With no random-gift record, the gift counts as cash worth the configured
				// chef-circle amount. A zero or negative amount grants nothing and sends no gift
				// event, though isCollect stays true.
				int rewardType = (int) SCSocialGiftType.eSCSocialGiftTypeCash;
				int giftValue = SCGameVariablesConfigManager.Instance().GetChefCircleGiftAmount();
				if (giftInfo != null)
				{
					rewardType = giftInfo.GetGiftType();
					giftValue = giftInfo.GetAmount();
				}
				if (giftValue > 0)
				{
					// Each reward case adds the currency or item and starts an animation whose
					// completion calls StorageCollectionAnimationEnded to swap the cell's state. A
					// reward type that matches no case starts no animation.
					switch ((SCSocialGiftType)rewardType)
					{
						case SCSocialGiftType.eSCSocialGiftTypeCash:
                            SCUserDetailsManager.Instance.AddToCashCount(giftValue);
							Vector3 cashAdPos = inPanel.mCollectGiftControl.gameObject.transform.position;
                            SceneHandler.Instance().mUserInterfaceScene.ShowCashCollectingAnimation(cashAdPos, giftValue, delegate(){StorageCollectionAnimationEnded(inPanel);});
							SCEventManager.Instance.SendCashSourcesByLevel(1, giftValue);
                            break;
						case SCSocialGiftType.eSCSocialGiftTypeCoins:
							SCAudioManager.SC_PLAY_SFX("sfx_coins_gain");
							SCUserDetailsManager.Instance.AddToCoinsCount(giftValue);
							SCEventManager.Instance.SendCoinSourcesByLevelEvent(5, giftValue);
							Vector3 coinsAdPos = inPanel.mCollectGiftControl.gameObject.transform.position;
                            SceneHandler.Instance().mUserInterfaceScene.ShowCoinsCollectingAnimation(coinsAdPos, giftValue, false, delegate(){StorageCollectionAnimationEnded(inPanel);});
                            break;
						case SCSocialGiftType.eSCSocialGiftTypeGoodies:
							SCUserDetailsManager.Instance.AddToPurchasedGoodies (giftValue);
							SceneHandler.Instance().mUserInterfaceScene.ShowGoodiesCollectionAnimation (giftValue, delegate(){StorageCollectionAnimationEnded(inPanel);});
							break;
                        // The type can only be a recipe or ingredient when giftInfo was found (the
                        // default type is cash), so giftInfo is non-null in these two cases. If
                        // the item id matches no game entity, nothing is added and no animation
                        // runs.
                        case SCSocialGiftType.eSCSocialGiftTYpeRecipes:
							SCGameEntity storableEntity = SCGameEntityManager.Instance.GetGameEntity((uint)giftInfo.GetItemID());
							if(storableEntity != null)
                            {
								Vector3 adPos = inPanel.mCollectGiftControl.gameObject.transform.position;
								SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStorageCollectionUI(storableEntity, adPos, giftValue, false, delegate(){StorageCollectionAnimationEnded(inPanel);});
                                SCGameStateManager.Instance.AddCookedRecipe(storableEntity.GetEntityID(), giftValue);
                            }
                            break;
                        case SCSocialGiftType.eSCSocialGiftTypeIngredients:
							SCGameEntity entityIngredient = SCGameEntityManager.Instance.GetGameEntity((uint)giftInfo.GetItemID());
							if(entityIngredient != null)
                            {
								Vector3 adPos = inPanel.mCollectGiftControl.gameObject.transform.position;
								SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStorageCollectionUI(entityIngredient, adPos, giftValue, false, delegate(){StorageCollectionAnimationEnded(inPanel);});
								SCGameStateManager.Instance.AddAvailableIngredient(entityIngredient.GetEntityID(), giftValue);
							}
                            break;
						case SCSocialGiftType.eSCSocialGiftTypeChefHat:
                            SCUserDetailsManager.Instance.AddChefHats(1, giftValue);
                            SCEventManager.Instance.SendChefHatSourcesByLevelEvent(7, giftValue);
							Vector3 adPos1 = inPanel.mCollectGiftControl.gameObject.transform.position;
							SceneHandler.Instance().mUserInterfaceScene.ShowChefHatsCollectionAnimation(adPos1, inPanel.mCollectGiftControl.gameObject.GetComponent<RectTransform>().sizeDelta, 1, giftValue, delegate(){StorageCollectionAnimationEnded(inPanel);});
                            break;
						default:
							break;
					}
					// For entries whose post type equals BotNotify, the gift event reports
					// category 33 instead of the reward type; all other entries report the reward
					// type itself.
					if(friendAndGiftInfo.mPostType == (int)SCSocialGiftStates.BotNotify)
						SCEventManager.Instance.SendGiftsRandomFriend((int) SCUserDetailsManager.Instance.GetCurrentLevelNumber(), 33, giftInfo != null ? giftInfo.GetItemID() : 0, giftValue);
					else
						SCEventManager.Instance.SendGiftsRandomFriend((int) SCUserDetailsManager.Instance.GetCurrentLevelNumber(), rewardType, giftInfo != null ? giftInfo.GetItemID() : 0, giftValue);
				}
            }
			return isCollect;
		}

        /// <summary>
        /// Called when a reward animation ends. It shrinks the collect button to zero over 0.5 s
        /// and then rebuilds the cell. The dialog lookup by id 30022 is checked both before and
        /// after the tween, because the dialog can close while the tween runs.
        /// </summary>
        void StorageCollectionAnimationEnded(SocialPanelItem inPanel)
        {
            if(SceneHandler.Instance().GetDialogScene(30022) != null && inPanel != null)
            {
                LeanTween.scale(inPanel.mCollectGiftControl.gameObject, Vector3.zero, 0.5f).setEase(LeanTweenType.easeInCubic).setOnComplete(()=>
                {
                    if (SceneHandler.Instance().GetDialogScene(30022) != null)
                    {
                        HideFriendGiftPanel(inPanel);
                    }
                });
            }
        }

        /// <summary>
        /// Turns a collected cell into its next state. The collect button's scale is restored to
        /// one, because a cell may be reused later after being shrunk. If gifts may still go to
        /// both the unique id and, when present, the FB id, the send button and gift image grow in;
        /// otherwise the done image and help-request background grow in.
        /// </summary>
        void HideFriendGiftPanel(SocialPanelItem inPanel)
		{
            if (inPanel != null)
            {
                inPanel.mCollectGiftControl.transform.localScale = Vector3.one;
                SCFriendRequestAndGiftInfo friendAndGiftInfo = inPanel.m_FriendRequestAndGiftInfo;
                bool canSendGift = SCUserDetailsManager.Instance.CanSendGiftToFriendId(friendAndGiftInfo.GetUniqueID());
                if (canSendGift == true && !string.IsNullOrEmpty(friendAndGiftInfo.mFriendFBID))
                {
                    canSendGift = SCUserDetailsManager.Instance.CanSendGiftToFriendId(friendAndGiftInfo.mFriendFBID);
                }

                if (canSendGift == true)
                {
                    inPanel.mSendGiftControl.interactable = true;
                    inPanel.mHelpStatusBtnText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("SC_SEND"));
                    inPanel.mSendGiftControl.gameObject.SetActive(true);
                    inPanel.mSendGiftControl.gameObject.transform.localScale = Vector3.zero;
                    inPanel.mGiftImage.gameObject.transform.localScale = Vector3.zero;
                    LeanTween.scale(inPanel.mSendGiftControl.gameObject, new Vector3(1f, 1f, 1f), 0.5f).setEase(LeanTweenType.easeInCubic).setOnComplete(() =>
                    {
                        // This needs to be called after mSendGiftControl is back to original size. Otherwise mSendGiftControl will have 0 width.
                        if (SceneHandler.Instance().GetDialogScene(30022) != null)
                        {
                            ReloadGiftInfo(false, true);
                        }
                    });

                    LeanTween.scale(inPanel.mGiftImage.gameObject, new Vector3(1f, 1f, 1f), 0.5f).setEase(LeanTweenType.easeInCubic);
                    inPanel.mCollectGiftControl.gameObject.SetActive(false);
                    inPanel.mDoneImage.gameObject.SetActive(false);
                    inPanel.mHelpRequestBg.gameObject.SetActive(false);
                }
                else
                {
                    inPanel.mDoneImage.gameObject.SetActive(true);
                    inPanel.mHelpRequestBg.gameObject.SetActive(false);
                    inPanel.mDoneImage.gameObject.transform.localScale = Vector3.zero;
                    inPanel.mHelpRequestBg.gameObject.transform.localScale = Vector3.zero;
                    LeanTween.scale(inPanel.mDoneImage.gameObject, new Vector3(1f, 1f, 1f), 0.5f).setEase(LeanTweenType.easeInCubic);
                    LeanTween.scale(inPanel.mHelpRequestBg.gameObject, new Vector3(1f, 1f, 1f), 0.5f).setEase(LeanTweenType.easeInCubic).setOnComplete(() =>
                    {
                        // This needs to be called after mHelpStatusBg is back to original size. Otherwise mHelpStatusBg will have 0 width.
                        if (SceneHandler.Instance().GetDialogScene(30022) != null)
                        {
                            ReloadGiftInfo(false, true);
                        }
                    });
                    inPanel.mCollectGiftControl.gameObject.SetActive(false);
                    inPanel.mGiftImage.gameObject.SetActive(false);
                    inPanel.mSendGiftControl.gameObject.SetActive(false);
                }
            }
		}

		/// <summary>
		/// Re-reads the gift list, records the received count as seen and always re-enables tab
		/// switching. inShouldRefresh refreshes the cells directly, otherwise inShouldUpdate does
		/// it through UpdateGiftInfo. With both false, only the data and flag are updated.
		/// </summary>
		public void ReloadGiftInfo(bool inShouldRefresh, bool inShouldUpdate)
		{
			m_CanSwitchTab = true;

            FillFriendGiftInfo();
            int getGiftReceivedCount = SCFriendInfoManager.Instance.GetGiftReceivedCount();
            SCUserDetailsManager.Instance.SetRegisteredGiftReceivedCount(getGiftReceivedCount);

			if (inShouldRefresh == true)
			{
				LoopHorizontalScrollRect scrollRect = m_GiftsListObject.GetComponent<UnityEngine.UI.LoopHorizontalScrollRect>();
				if (scrollRect != null)
				{
					scrollRect.RefreshCells();
				}
			}
			else
			{
                if (inShouldUpdate == true)
                {
                    UpdateGiftInfo();
                }
			}
		}
        public void UpdateGiftInfo()
        {
			LoopHorizontalScrollRect scrollRect = m_GiftsListObject.GetComponent<UnityEngine.UI.LoopHorizontalScrollRect>();
			if (scrollRect != null)
			{
				scrollRect.RefreshCells();
			}
        }

		/// <summary>
		/// Discards a gift without a reward. A still-collectable gift is first reported with its
		/// Collect state, then its state is switched to Invalid_Collect. The next notification
		/// therefore carries Invalid_Collect, and CollectOrClearGifts takes the no-reward branch.
		/// </summary>
		public void ClearGiftFromFriend(SocialPanelItem inPanel)
		{
			SCFriendRequestAndGiftInfo friendAndGiftInfo = inPanel.m_FriendRequestAndGiftInfo;
			if (friendAndGiftInfo.mPostState == (int)SCSocialGiftStates.Collect)
			{
				SendRequestToCollectOrClearGift(inPanel);
                friendAndGiftInfo.mPostState = (int)SCSocialGiftStates.Invalid_Collect;
			}

            SendRequestToCollectOrClearGift(inPanel);
			CollectOrClearGifts(inPanel);
		}

        /// <summary>
        /// Binds a gift entry to a recycled cell. The profile pane is blue for FB or GC friends and
        /// white otherwise or when the friend is unknown. Button listeners are cleared before new
        /// ones are added, so a reused cell fires only the current entry's handlers, once. The cell
        /// shows the collect control for gifts in the Collect state and otherwise a send button or
        /// a done mark.
        /// </summary>
        public void UpdateGiftPanel(SocialPanelItem inPanel, SCFriendRequestAndGiftInfo inGiftInfo)
		{
            if (inPanel != null)
            {
                string friendId = inGiftInfo.GetUniqueID();
                SCFriendInfo friendInfo = SCFriendInfoManager.Instance.GetFriendInfoWithUniqueId(friendId);

                inPanel.m_FriendRequestAndGiftInfo = inGiftInfo;
                if (friendInfo != null && friendInfo.mFriendUniqueID != null)
                {
                    if (friendInfo.mIsFBFriend)
                    {
                        UIUtilities.FillImage(inPanel.mProfilePane, "assets/images/ui_graphics/common/chef_blue_panel.png", null, "gen_texture/", true);
                    }
                    else if (friendInfo.mIsGCFriend)
                    {
                        UIUtilities.FillImage(inPanel.mProfilePane, "assets/images/ui_graphics/common/chef_blue_panel.png", null, "gen_texture/", true);
                    }
                    else
                    {
                        UIUtilities.FillImage(inPanel.mProfilePane, "assets/images/ui_graphics/common/chef_white_panel.png", null, "gen_texture/", true);
                    }
                }
                else
                {
                    UIUtilities.FillImage(inPanel.mProfilePane, "assets/images/ui_graphics/common/chef_white_panel.png", null, "gen_texture/", true);
                }

                SCTextConfigManager.Instance().ApplyTextToTextComponent(inPanel.mProfileRank, "soc_scene_star", true);
                inPanel.mProfileRank.SetText(inGiftInfo.mStar.ToString());
                // Zero or negative stars hide the star count and icon.
                if (inGiftInfo.mStar <= 0)
                {
                    inPanel.mProfileRank.gameObject.SetActive(false);
                    inPanel.mStar.gameObject.SetActive(false);
                }

                inPanel.mNewImage.gameObject.SetActive(false);
                inPanel.mGiftImage.sprite = m_GiftsTab.m_Icon.GetComponent<Image>().sprite;
                inPanel.mPanelControl.onClick.RemoveAllListeners();
                inPanel.mPanelControl.onClick.AddListener(() =>
                {
                    OnListItemTapEnded(inPanel, m_GiftsTab);
                });

                inPanel.mCollectGiftControl.onClick.RemoveAllListeners();
                inPanel.mCollectGiftControl.onClick.AddListener(() =>
                {
                    OnGiftsListItemFriendGiftControlClick(inPanel);
                });

                inPanel.mSendGiftControl.gameObject.SetActive(false);
                inPanel.mSendGiftControl.onClick.RemoveAllListeners();
                inPanel.mSendGiftControl.onClick.AddListener(() =>
                {
                    OnGiftsListItemSendGiftControlClick(inPanel);
                });

                SCTextConfigManager.Instance().ApplyTextToTextComponent(inPanel.mProfileName, "soc_scene_profile_name");
                DynamicTextImage.AddDynamicTextImageToText(inPanel.mProfileName, 1);
                inPanel.mProfileName.SetText(SCUtilities.MakeFriendNameShort(inGiftInfo.mName));

                SCTextConfigManager.Instance().ApplyTextToTextComponent(inPanel.mProfileLevel, "soc_scene_level_status", true);
                inPanel.mProfileLevel.SetText(inGiftInfo.mLevel.ToString());

                // Collectable gift: every reward icon is hidden first, then the one matching the
                // gift type is shown, so a reused cell does not keep the icon of its previous
                // entry.
                if (inGiftInfo.mPostState == (int)SCSocialGiftStates.Collect)
                {
                    inPanel.mCollectGiftControl.interactable = true;
                    inPanel.mCollectGiftControl.gameObject.SetActive(true);
                    inPanel.mGiftImage.gameObject.SetActive(false);
                    inPanel.mDoneImage.gameObject.SetActive(false);
                    inPanel.mHelpRequestBg.gameObject.SetActive(false);

                    inPanel.mCollectGiftControlThankIcon.SetActive(false);
                    inPanel.mCollectGiftControlRibbonIcon.SetActive(false);
                    inPanel.mCollectGiftControlCashItem.SetActive(false);
                    inPanel.mCollectGiftControlCoinItem.SetActive(false);
                    inPanel.mCollectGiftControlGoodyItem.SetActive(false);
                    inPanel.mCollectGiftControlChefHatItem.SetActive(false);
                    inPanel.mCollectGiftControlItemCountText.gameObject.SetActive(false);
                    inPanel.mCollectGiftControlRecipeOrIngredientItem.gameObject.SetActive(false);

                    inPanel.mCollectGiftControlItemCountBg.SetActive(false);

                    inPanel.mCollectGiftControlItemCountText.gameObject.SetActive(true);

                    // Without a random-gift record the cell shows the cash icon with the
                    // configured amount. With one, the amount comes from the record; recipes and
                    // ingredients draw their item into the slot after clearing old children, and
                    // the loaded texture names are recorded once each in mLoadedTextureNames.
                    int giftValue = SCGameVariablesConfigManager.Instance().GetChefCircleGiftAmount();
                    SCRandomGiftInfo giftInfo = SCUserDetailsManager.Instance.GetSocialRandomGiftInfo(inGiftInfo.mUserGiftID);
                    if (giftInfo != null)
                    {
                        giftValue = giftInfo.GetAmount();

                        switch ((SCSocialGiftType)giftInfo.GetGiftType())
                        {
                            case SCSocialGiftType.eSCSocialGiftTypeCash:
                                inPanel.mCollectGiftControlCashItem.SetActive(true);
                                break;
                            case SCSocialGiftType.eSCSocialGiftTypeCoins:
                                inPanel.mCollectGiftControlCoinItem.SetActive(true);
                                break;
                            case SCSocialGiftType.eSCSocialGiftTypeGoodies:
                                inPanel.mCollectGiftControlGoodyItem.SetActive(true);
                                break;
                            case SCSocialGiftType.eSCSocialGiftTYpeRecipes:
                                inPanel.mCollectGiftControlRecipeOrIngredientItem.gameObject.SetActive(true);
                                inPanel.mCollectGiftControlRecipeOrIngredientItem.gameObject.RemoveAllChilds();
                                SCGameObjectManager.Instance.FillRecipeForElement(inPanel.mCollectGiftControlRecipeOrIngredientItem, giftInfo.GetItemID(), SCCookStates.eSCCookStateComplete, true, (Texture2D texObj) =>
                                {
                                    if (mLoadedTextureNames != null && texObj != null)
                                    {
                                        if (!mLoadedTextureNames.Contains(texObj.name))
                                        {
                                            mLoadedTextureNames.Add(texObj.name);
                                        }
                                    }
                                });
                                break;
                            case SCSocialGiftType.eSCSocialGiftTypeIngredients:
                                inPanel.mCollectGiftControlRecipeOrIngredientItem.gameObject.SetActive(true);
                                inPanel.mCollectGiftControlRecipeOrIngredientItem.gameObject.RemoveAllChilds();
                                SCGameObjectManager.Instance.FillItemForElement(inPanel.mCollectGiftControlRecipeOrIngredientItem, SCGameEntityTypes.eSCGameEntityTypeIngredients, giftInfo.GetItemID(), true, (Texture2D texObj) =>
                                {
                                    if (mLoadedTextureNames != null && texObj != null)
                                    {
                                        if (!mLoadedTextureNames.Contains(texObj.name))
                                        {
                                            mLoadedTextureNames.Add(texObj.name);
                                        }
                                    }
                                }, "MailBoxDialog/");
                                break;
                            case SCSocialGiftType.eSCSocialGiftTypeChefHat:
                                inPanel.mCollectGiftControlChefHatItem.SetActive(true);
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        inPanel.mCollectGiftControlCashItem.SetActive(true);
                    }

                    // The count is shown with an x prefix; an amount of 25 shows "x25".
                    inPanel.mCollectGiftControlItemCountText.SetText("x" + CUtilities.CStringWithFormat("%d", giftValue));
                }
                else
                {
                    // Both the unique id and, when present, the FB id must still allow a gift
                    // today for the send button to show. Otherwise the cell shows the done mark
                    // with no buttons.
                    bool canSendGift = SCUserDetailsManager.Instance.CanSendGiftToFriendId(inGiftInfo.GetUniqueID());
                    if (canSendGift == true && !string.IsNullOrEmpty(inGiftInfo.mFriendFBID))
                    {
                        canSendGift = SCUserDetailsManager.Instance.CanSendGiftToFriendId(inGiftInfo.mFriendFBID);
                    }
                    if (canSendGift == true)
                    {
                        inPanel.mSendGiftControl.interactable = true;
                        inPanel.mHelpStatusBtnText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("SC_SEND"));
                        inPanel.mSendGiftControl.gameObject.SetActive(true);
                        inPanel.mCollectGiftControl.gameObject.SetActive(false);
                        inPanel.mDoneImage.gameObject.SetActive(false);
                        inPanel.mHelpRequestBg.gameObject.SetActive(false);
                    }
                    else
                    {
                        inPanel.mCollectGiftControl.gameObject.SetActive(false);
                        inPanel.mDoneImage.gameObject.SetActive(true);
                        inPanel.mHelpRequestBg.gameObject.SetActive(false);
                        inPanel.mGiftImage.gameObject.SetActive(false);
                        inPanel.mSendGiftControl.gameObject.SetActive(false);
                    }
                }

                inPanel.SetPlayerInfo(inGiftInfo.GetUniqueID(), inGiftInfo.mFriendFBID, string.Empty, inGiftInfo.mName);
                inPanel.LoadPlayerInfo(true, true, true, true, true);
            }
		}

		/// <summary>
		/// Only closes while the tutorial handler accepts mailbox taps; otherwise the call is
		/// ignored and the dialog stays open. Before closing, it tells the tutorial, updates the
		/// main UI's newsletter icon, saves gift info and hides the banner ad.
		/// </summary>
		public override void CloseDialog()
		{
            if (SCTutorialManager.Instance().GetTutorialHandler().CanHandleMailBoxDialogTap())
			{
                SCTutorialManager.Instance().GetTutorialHandler().MailBoxDialogCloseButtonTapped();

                SCUserInterfaceManager.Instance().GetUserInterfaceScene().UpdateNewsLetterNotifIcon();
				SCFriendInfoManager.Instance.SaveFriendGiftInfo();

				SCAdManager.Instance.HideBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdGifts);

				base.CloseDialog();
			}
		}

		public void OnCloseButtonClick(Button inButton)
		{
            if(SCTutorialManager.Instance().GetTutorialHandler().CanHandleMailBoxDialogTap())
			{
				CloseDialog();
			}
		}

        /// <summary>
        /// The pending double-tap animation is cleared on every tab tap, even when the switch
        /// itself is blocked by a running collect or by the tutorial.
        /// </summary>
        public void OnTabButtonClick(MailBoxTab inTab)
        {
            RemoveAnimFromProfilePicOnTabChange();

            if (m_CanSwitchTab == true)
            {
                if (SCTutorialManager.Instance().GetTutorialHandler().CanHandleMailBoxDialogTap())
                {
                    SelectTab(inTab);
                }
            }
        }

        /// <summary>
        /// Resets the double-tap state when the view changes: the pending first tap is dropped and
        /// the guide animation removed. mPrevoiusTappedIndex is kept, but it has no effect while
        /// mHasTappedOnce is false.
        /// </summary>
        public void RemoveAnimFromProfilePicOnTabChange()
        {
            mHasTappedOnce = false;
            if(mProfilePicAnimHolder != null)
            {
                mProfilePicAnimHolder.RemoveAllAnimations();
            }
            mProfilePicAnimHolder = null;
        }

        /// <summary>
        /// With the double-tap preference on, the first tap on a cell only arms it, showing "tap to
        /// confirm" text and a pulse on the profile image, and a second tap on the same m_InfoIndex
        /// runs the action. For example, tapping index 2, then 3, then 3 arms 2, re-arms on 3, then
        /// visits 3. With the preference off, one tap acts at once.
        /// </summary>
        public void OnListItemTapEnded(SocialPanelItem panelItem, MailBoxTab tabSelected)
        {
            if(PlayerPrefsManager.Instance().GetDoubleTapRequirementForPlayer() == true)
            {
                if(mHasTappedOnce == true && panelItem.m_InfoIndex == mPrevoiusTappedIndex)
                {
                    mHasTappedOnce = false;
                    mPrevoiusTappedIndex = -1;

                    if(tabSelected == m_GiftsTab)
                    {
                        OnGiftsListItemPanelClick(panelItem);
                    }
                    else if(tabSelected == m_HelpRequestsTab)
                    {
                        OnHelpRequestsListItemPanelClick(panelItem);
                    }
                }
                else
                {
                    mHasTappedOnce = true;
                    mPrevoiusTappedIndex = panelItem.m_InfoIndex;

                    if (mProfilePicAnimHolder != null)
                    {
                        mProfilePicAnimHolder.RemoveAllAnimations();
                    }

                    SCUtilities.ShowFlyingTextForObject(panelItem.mProfileImage.gameObject, "TAP_TO_CONFIRM", true);

                    AnimationManager.Instance().LoadGuideAnimationForElement(panelItem.mProfileImage.gameObject, "guide/button_resize_anim");

                    mProfilePicAnimHolder = panelItem.mProfileImage.gameObject;
                }
            }
            else
            {
                if(tabSelected == m_GiftsTab)
                {
                    OnGiftsListItemPanelClick(panelItem);
                }
                else if(tabSelected == m_HelpRequestsTab)
                {
                    OnHelpRequestsListItemPanelClick(panelItem);
                }
            }
        }

        /// <summary>
        /// Visiting from a gift cell uses the entry's unique id and is ignored while the tutorial
        /// blocks mailbox taps.
        /// </summary>
        public void OnGiftsListItemPanelClick(SocialPanelItem inPanel)
        {
            if (inPanel != null)
            {
                if (SCTutorialManager.Instance().GetTutorialHandler().CanHandleMailBoxDialogTap())
                {
                    VisitRestaurant(inPanel.m_FriendRequestAndGiftInfo.GetUniqueID());
                }
            }
        }

		public void OnGiftsListItemFriendGiftControlClick(SocialPanelItem inPanel)
		{
			if (inPanel != null)
			{
				CollectGiftFromFriend(inPanel);
			}
		}

		/// <summary>
		/// Under today's limit the gift is sent free; at the limit the paid "gift more" popup opens
		/// for this friend instead. The limit check can also reset the daily count when the day has
		/// changed.
		/// </summary>
		public void OnGiftsListItemSendGiftControlClick(SocialPanelItem inPanel)
		{
			if (inPanel != null)
			{
                if(!IsMaxLimitToSendGiftReached())
                {
                    SendGiftToFriend(inPanel);
                }
                else
                {
                    ShowMaxLimitToSendGiftReached(inPanel);
                }
			}
		}

		public void OnHelpRequestsListItemPanelClick(SocialPanelItem inPanel)
		{
			if (inPanel != null)
			{
				VisitRestaurant(inPanel.m_FriendInfo.mFriendUniqueID);
			}
		}

		/// <summary>
		/// For link announcements, opens the first link the device reports it can open and skips
		/// the rest. The event is sent even when no link could be opened.
		/// </summary>
		public void OnAnnouncementsButtonClick(MailBoxAnnouncementsListItem inListItem)
		{
			if (inListItem.m_NewsLetter.mNsAction == "link")
            {
                for (int i = 0; i < inListItem.m_NewsLetter.mNsLinks.Count; i++ )
                {
                    if (SCUtilities.CanOpenURL(inListItem.m_NewsLetter.mNsLinks[i]))
                    {
                        SCUtilities.OpenURL(inListItem.m_NewsLetter.mNsLinks[i]);
                        break;
                    }
                }
				SCEventManager.Instance.SendSocialConnectEvent(3);
            }
        }

        public void OnInfoControlTapped()
        {
        }

        public void OnGiftMoreUICloseTapped()
        {
            m_GiftMoreUIObject.SetActive(false);
        }

        /// <summary>
        /// Paid send from the popup. If the player has at least the configured cash cost, it is
        /// spent and the gift is sent as usual, which also adds one to the daily count. Otherwise
        /// the cash store opens. The popup closes in both cases.
        /// </summary>
        public void OnGiftMoreUISendGiftTapped(SocialPanelItem inPanel)
        {
            int cash = SCGameVariablesConfigManager.Instance().GetChefCircleCashSpentToSendGift();
            long userCash = SCUserDetailsManager.Instance.GetCashCount();
            if (userCash >= cash)
            {
                SCUserDetailsManager.Instance.SpendCash(cash);
                SCEventManager.Instance.SendCashSinksByLevelEvent(28, cash);
                SendGiftToFriend(inPanel);
            }
            else
            {
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyCash);
            }
            m_GiftMoreUIObject.SetActive(false);
        }

        public void OnSendMoreGiftInfoUIOkTapped()
        {
        }

        /// <summary>
        /// Fills and opens the paid-send popup for one cell. The gift button is rebound to this
        /// panel, and the cost, friend name and picture are set. The picture is the friend's FB or
        /// GC photo when one exists, the default photo otherwise, and a fixed bot image for bot
        /// ids. The cell's own profile pane colour is set here too.
        /// </summary>
        public void ShowMaxLimitToSendGiftReached(SocialPanelItem inPanel)
        {
            SCFriendRequestAndGiftInfo friendRequestAndGiftInfo = inPanel.m_FriendRequestAndGiftInfo;
            string friendId = friendRequestAndGiftInfo.GetUniqueID();
            SCFriendInfo friendInfo = SCFriendInfoManager.Instance.GetFriendInfoWithUniqueId(friendId);

            m_GiftMoreUIGiftButton.onClick.RemoveAllListeners();
            m_GiftMoreUIGiftButton.onClick.AddListener(() =>
            {
                OnGiftMoreUISendGiftTapped(inPanel);
            });

            m_GiftMoreUICashText.SetText("" + SCGameVariablesConfigManager.Instance().GetChefCircleCashSpentToSendGift());

            DynamicTextImage.AddDynamicTextImageToText(m_GiftMoreUINameText, 1);
            m_GiftMoreUINameText.SetText(friendRequestAndGiftInfo.mName);

            Sprite profileSprite = null;
            if (friendInfo != null && friendInfo.mFriendUniqueID != null)
            {
                if (friendInfo.mIsFBFriend)
                {
                    profileSprite = CFacebookHandler.SharedManager().GetProfilePictureSpriteFromID(friendInfo.mFriendFBID);
                    UIUtilities.FillImage(inPanel.mProfilePane, "assets/images/ui_graphics/common/chef_blue_panel.png", null, "gen_texture/", true);
                }
                else if (friendInfo.mIsGCFriend)
                {
                    profileSprite = SCGameCenterManager.Instance.GetPlayerPhotoSpriteFromID(friendInfo.mFriendGCID);
                    UIUtilities.FillImage(inPanel.mProfilePane, "assets/images/ui_graphics/common/chef_blue_panel.png", null, "gen_texture/", true);
                }
                else
                {
                    UIUtilities.FillImage(inPanel.mProfilePane, "assets/images/ui_graphics/common/chef_white_panel.png", null, "gen_texture/", true);
                }

                if (!SCBotConfigManager.Instance().CheckIsBotId(friendInfo.mFriendUniqueID))
                {
                    if (profileSprite != null)
                    {
                        m_GiftMoreUIProfileImage.sprite = profileSprite;
                    }
                    else
                    {
                        UIUtilities.FillImage(m_GiftMoreUIProfileImage, "assets/images/ui_graphics/social_scene/default_photo.png", null, "gen_texture/", true);
                    }
                }
                else
                {
                    UIUtilities.FillImage(m_GiftMoreUIProfileImage, "assets/images/ui_graphics/social_scene/gusteau.png", null, "gen_texture/", true);
                }
            }
            else
            {
                UIUtilities.FillImage(inPanel.mProfilePane, "assets/images/ui_graphics/common/chef_white_panel.png", null, "gen_texture/", true);
                if (!SCBotConfigManager.Instance().CheckIsBotId(friendRequestAndGiftInfo.mFriendUniqueID))
                {
                    UIUtilities.FillImage(m_GiftMoreUIProfileImage, "assets/images/ui_graphics/social_scene/default_photo.png", null, "gen_texture/", true);
                }
                else
                {
                    UIUtilities.FillImage(m_GiftMoreUIProfileImage, "assets/images/ui_graphics/social_scene/gusteau.png", null, "gen_texture/", true);
                }
            }

            m_GiftMoreUIObject.SetActive(true);
        }

        /// <summary>
        /// Reports whether today's free sends are used up, with the same limit as
        /// GetSendGiftMaxLimitCount. When the stored gift day differs from now by any whole day,
        /// the day and count are reset and false is returned without comparing. For example a limit
        /// of 5 with 5 sent is reached on the same day; on the next day the count resets to 0 and
        /// the call returns false.
        /// </summary>
        bool IsMaxLimitToSendGiftReached()
        {
            bool limitReached = false;
            int maxCount = SCGameVariablesConfigManager.Instance().GetChefCircleGiftMaxCountPerDay();
            int countSent = (int)SCUserDetailsManager.Instance.GetChefCircleGiftCount();
            double lastDay = SCUserDetailsManager.Instance.GetChefCircleGiftDay();
            double currentDate = SCGameTimeManager.Instance().GetCurrentTime();

            // see if special friend count need to be increased
            int facebookFriendCount = SCFriendInfoManager.Instance.GetFacebookFriendCount();
            int friendLimitCount = SCGameVariablesConfigManager.Instance().GetChefCircleSendGiftLimitForFriendCount(facebookFriendCount);
            if (friendLimitCount > 0)
            {
                maxCount = friendLimitCount;
            }

            //check if there is any VIP benefit
            if (SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.eSendGiftSlots))
            {
                int vipBenefit = SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.eSendGiftSlots);
                maxCount += vipBenefit;
            }

            int dayDiff = (int)SCUtilities.GetDayDifference(lastDay, currentDate);
            if (dayDiff != 0)
            {
                SCUserDetailsManager.Instance.SetChefCircleGiftDay(currentDate);
                SCUserDetailsManager.Instance.SetChefCircleGiftCount(0);
            }
            else
            {
                if (maxCount <= countSent)
                {
                    limitReached = true;
                }
            }
            return limitReached;
        }

		/// <summary>
		/// Announcements grid size as (columns, rows): one column and one row per newsletter. Any
		/// other list gets (0, 0).
		/// </summary>
		public Vector2 ListItemOrder(GameObject list)
		{
			Vector2 itemOrder = Vector2.zero;

			if (m_AnnouncementsList.gameObject == list)
			{
				itemOrder = new Vector2(1, SCNewsLetterManager.Instance.GetNewsLetters().Count);
			}

			return itemOrder;
		}

		/// <summary>
		/// Only the announcements ListHandler builds items through this path; for any other list it
		/// returns null.
		/// </summary>
		public GameObject ListItemAtIndex(GameObject list, int x, int y)
		{
			GameObject listItem = null;

            if (m_AnnouncementsList.gameObject == list)
            {
                listItem = AnnouncementsListItemAtIndex(list, x, y);
            }

            return listItem;
		}

        /// <summary>
        /// Both looping lists share this delegate, so the calling scroll view's object decides
        /// which fill or reset routine runs; an unknown scroll view is ignored.
        /// </summary>
        public void FillScrollListItemAtIndex(GameObject inScrollViewObject, GameObject inGameObject, int inIndex)
		{
			if (inScrollViewObject == m_GiftsListObject)
			{
				FillGiftsListItemAtIndex(inGameObject, inIndex);
			}
			else if (inScrollViewObject == m_HelpRequestsListObject)
			{
				FillHelpRequestsListItemAtIndex(inGameObject, inIndex);
			}
		}

        public void ResetScrollListItemAtIndex(GameObject inScrollViewObject, GameObject inGameObject)
		{
			if (inScrollViewObject == m_GiftsListObject)
			{
				ResetGiftsListItemAtIndex(inGameObject);
			}
			else if (inScrollViewObject == m_HelpRequestsListObject)
			{
				ResetHelpRequestsListItemAtIndex(inGameObject);
			}
		}

        /// <summary>
        /// Fills a recycled gift cell. An index past the end of the list leaves the cell untouched.
        /// Gifts in the Receive state are also left unfilled until tutorial step 93 is done, so the
        /// cell keeps its reset look. The cell stores its index as m_InfoIndex for later manager
        /// updates and tap checks.
        /// </summary>
        public GameObject FillGiftsListItemAtIndex(GameObject listItem, int itemIndex)
        {
            if (itemIndex < mFriendRequestAndGiftInfo.Count)
			{
				SocialPanelItem panelItem = listItem.GetComponent<SocialPanelItem>();
                bool shouldShowGift = true;

                if (mFriendRequestAndGiftInfo[itemIndex].mPostState == (int)SCSocialGiftStates.Receive)
                {
                    if (!SCTutorialManager.Instance().IsTutorialStepCompleted(93))
                    {
                        shouldShowGift = false;
                    }
                }
                if(shouldShowGift == true)
                {
					panelItem.mHelpIconHolder.SetActive(false);
                    SCFriendRequestAndGiftInfo friendRequestAndGiftInfo = mFriendRequestAndGiftInfo[itemIndex];
					panelItem.m_Index = new Vector2(0, itemIndex);
                    panelItem.m_InfoIndex = itemIndex;
                    UpdateGiftPanel(panelItem, friendRequestAndGiftInfo);
                }
			}
            return listItem;
		}

        /// <summary>
        /// Fills a recycled help-request cell with the friend's name, stars, level and profile pane
        /// colour, and binds its tap to the double-tap handler. Gift controls are hidden because
        /// these cells only visit.
        /// </summary>
        public void FillHelpRequestsListItemAtIndex(GameObject listItem, int itemIndex)
        {
            if (itemIndex < mFriendHelpReqInfo.Count)
			{
                SCFriendInfo friendInfo = mFriendHelpReqInfo[itemIndex];
                SocialPanelItem panelItem = listItem.GetComponent<SocialPanelItem>();
				panelItem.mHelpIconHolder.SetActive(false);
                panelItem.m_FriendInfo = friendInfo;
                panelItem.m_Index = new Vector2(0, itemIndex);
                panelItem.m_InfoIndex = itemIndex;
                panelItem.mPanelControl.onClick.RemoveAllListeners();
                panelItem.mPanelControl.onClick.AddListener(() =>
                {
                    OnListItemTapEnded(panelItem, m_HelpRequestsTab);
                });

                SCTextConfigManager.Instance().ApplyTextToTextComponent(panelItem.mProfileName, "soc_scene_profile_name");
				DynamicTextImage.AddDynamicTextImageToText(panelItem.mProfileName, 1);
				panelItem.mProfileName.SetText(SCUtilities.MakeFriendNameShort(friendInfo.mFriendName));

                SCTextConfigManager.Instance().ApplyTextToTextComponent(panelItem.mProfileRank, "soc_scene_star", true);
                panelItem.mProfileRank.SetText(friendInfo.mStarNumber.ToString());
                if (friendInfo.mStarNumber <= 0)
                {
                    panelItem.mProfileRank.gameObject.SetActive(false);
                    panelItem.mStar.gameObject.SetActive(false);
                }

                SCTextConfigManager.Instance().ApplyTextToTextComponent(panelItem.mProfileLevel, "soc_scene_level_status", true);
                panelItem.mProfileLevel.SetText(friendInfo.mLevelNumber.ToString());

                if (friendInfo.mFriendUniqueID != null)
                {
                    if (friendInfo.mIsFBFriend)
                    {
						UIUtilities.FillImage(panelItem.mProfilePane, "assets/images/ui_graphics/common/chef_blue_panel.png", null, "gen_texture/", true);
                    }
                    else if (friendInfo.mIsGCFriend)
                    {
						UIUtilities.FillImage(panelItem.mProfilePane, "assets/images/ui_graphics/common/chef_blue_panel.png", null, "gen_texture/", true);
                    }
                    else
                    {
						UIUtilities.FillImage(panelItem.mProfilePane, "assets/images/ui_graphics/common/chef_white_panel.png", null, "gen_texture/", true);
                    }
                }
                else
                {
					UIUtilities.FillImage(panelItem.mProfilePane, "assets/images/ui_graphics/common/chef_white_panel.png", null, "gen_texture/", true);
                }

				panelItem.SetPlayerInfo(friendInfo.mFriendUniqueID, friendInfo.mFriendFBID, friendInfo.mFriendGCID, friendInfo.mFriendName);
                panelItem.LoadPlayerInfo(true, true, true, true, true);

                panelItem.mNewImage.gameObject.SetIsVisible(false);
                panelItem.mDoneImage.gameObject.SetIsVisible(false);
                panelItem.mSendGiftControl.gameObject.SetActive(false);
                panelItem.mCollectGiftControl.gameObject.SetActive(false);

                // One icon shows the kind of help requested, with cooking first, then water, then
                // catering. For example cook 0, water 2, cater 1 shows the drop icon. With no
                // counts, or no count record, the icon and background are hidden.
                SCRequestCountInfo requestCount = SCFriendInfoManager.Instance.GetFriendHelpReqCountInfoWithUniqueId(friendInfo.mFriendUniqueID);
                if (requestCount != null)
                {
                    if (requestCount.mWaterCount > 0 || requestCount.mCookCount > 0 || requestCount.mCaterCount > 0)
                    {
                        panelItem.mGiftImage.gameObject.SetActive(true);

                        if (requestCount.mCookCount > 0)
                        {
							UIUtilities.FillImage(panelItem.mGiftImage, "assets/images/ui_graphics/common/chef_cooking.png", null, "gen_texture/", true);
						}
                        else if (requestCount.mWaterCount > 0)
                        {
							UIUtilities.FillImage(panelItem.mGiftImage, "assets/images/ui_graphics/common/chef_drop.png", null, "gen_texture/", true);
						}
						else if (requestCount.mCaterCount > 0)
						{
							UIUtilities.FillImage(panelItem.mGiftImage, "assets/images/ui_graphics/common/help_catering.png", null, "gen_texture/", true);
                        }
                    }
                    else
                    {
                        panelItem.mGiftImage.gameObject.SetActive(false);
                        panelItem.mHelpRequestBg.gameObject.SetActive(false);
                    }
                }
                else
                {
					panelItem.mGiftImage.gameObject.SetActive(false);
        			panelItem.mHelpRequestBg.gameObject.SetActive(false);
                }
			}
        }

		/// <summary>
		/// Resets a gift cell before reuse. Tweens on the send button and gift image are cancelled
		/// and their scales restored, because a cell can be recycled partway through
		/// HideFriendGiftPanel's grow animations. If this cell's profile image holds the pending
		/// double-tap animation, that state is cleared too.
		/// </summary>
		public void ResetGiftsListItemAtIndex(GameObject listItem)
		{
			SocialPanelItem panelItem = listItem.GetComponent<SocialPanelItem>();
			if (panelItem != null)
			{
                if(mProfilePicAnimHolder == panelItem.mProfileImage.gameObject)
                {
                    RemoveAnimFromProfilePicOnTabChange();
                }

                panelItem.mCollectGiftControl.gameObject.SetActive(false);
				panelItem.mHelpRequestBg.gameObject.SetActive(false);
				panelItem.mNewImage.gameObject.SetActive(false);
				
                LeanTween.cancel(panelItem.mSendGiftControl.gameObject);
                panelItem.mSendGiftControl.gameObject.transform.localScale = Vector3.one;
                panelItem.mSendGiftControl.onClick.RemoveAllListeners();

				LeanTween.cancel(panelItem.mGiftImage.gameObject);
				panelItem.mGiftImage.gameObject.transform.localScale = Vector3.one;
				panelItem.mGiftImage.gameObject.RemoveAllChilds();

				panelItem.mPanelControl.onClick.RemoveAllListeners();
                panelItem.SetDefaultInfo();
                UIUtilities.FillImage(panelItem.mProfilePane, "assets/images/ui_graphics/common/chef_white_panel.png", null, "gen_texture/", true);
            }
		}

		/// <summary>
		/// Resets a help-request cell before reuse: it removes the guide animation if this cell
		/// holds it, hides the gift-related parts and drops old listeners so a recycled cell cannot
		/// fire a previous entry's handler.
		/// </summary>
		public void ResetHelpRequestsListItemAtIndex(GameObject listItem)
		{
			SocialPanelItem panelItem = listItem.GetComponent<SocialPanelItem>();
			if (panelItem != null)
			{
				if (mProfilePicAnimHolder == panelItem.mProfileImage.gameObject)
				{
					panelItem.mProfileImage.gameObject.RemoveAllAnimations();
                    mProfilePicAnimHolder = null;
				}

				panelItem.mCollectGiftControl.gameObject.SetActive(false);
				panelItem.mHelpRequestBg.gameObject.SetActive(false);
				panelItem.mNewImage.gameObject.SetActive(false);

				panelItem.mSendGiftControl.onClick.RemoveAllListeners();
				panelItem.mPanelControl.onClick.RemoveAllListeners();

                panelItem.SetDefaultInfo();
                UIUtilities.FillImage(panelItem.mProfilePane, "assets/images/ui_graphics/common/chef_white_panel.png", null, "gen_texture/", true);
            }
		}

        /// <summary>
        /// Builds one announcement item for row y; a row beyond the newsletter count returns null.
        /// Each call creates a new instance from the prefab. Link newsletters with at least one
        /// link show the button and the second description text, and all others show the first
        /// description text alone.
        /// </summary>
        public GameObject AnnouncementsListItemAtIndex(GameObject list, int x, int y)
        {
            GameObject listItem = null;

			List<SCNewsLetter> newsLetters = SCNewsLetterManager.Instance.GetNewsLetters();

			if(y < newsLetters.Count)
			{
				listItem = (GameObject) Instantiate(m_AnnouncementsListPrefab);
				listItem.SetActive(true);
				MailBoxAnnouncementsListItem mailBoxAnnouncementsListItem = listItem.GetComponent<MailBoxAnnouncementsListItem>();
				
				SCNewsLetter newsLetter = newsLetters[y];
				mailBoxAnnouncementsListItem.m_NewsLetter = newsLetter;

				SCTextConfigManager.Instance().ApplyTextToTextComponent(mailBoxAnnouncementsListItem.m_HeaderText, "ns_item_hdr_txt");
				mailBoxAnnouncementsListItem.m_HeaderText.SetText(newsLetter.mNsHeader);
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mailBoxAnnouncementsListItem.m_DescriptionText1, "ns_item_msg_txt");
				mailBoxAnnouncementsListItem.m_DescriptionText1.SetText(newsLetter.mNsDesc);
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mailBoxAnnouncementsListItem.m_DescriptionText2, "ns_item_msg_txt");
				mailBoxAnnouncementsListItem.m_DescriptionText2.SetText(newsLetter.mNsDesc);
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mailBoxAnnouncementsListItem.m_ButtonText, "ns_item_btn_txt");
				mailBoxAnnouncementsListItem.m_ButtonText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("NS_BTN_GO"));
				if (newsLetter.mNsAction == "link" && newsLetter.mNsLinks.Count > 0)
                {
					mailBoxAnnouncementsListItem.m_Button.gameObject.SetActive(true);
                    mailBoxAnnouncementsListItem.m_DescriptionText1.gameObject.SetActive(false);
					mailBoxAnnouncementsListItem.m_DescriptionText2.gameObject.SetActive(true);
					mailBoxAnnouncementsListItem.m_Button.onClick.AddListener(() =>
					{
						OnAnnouncementsButtonClick(mailBoxAnnouncementsListItem);
					});
				}
				else
				{
					mailBoxAnnouncementsListItem.m_Button.gameObject.SetActive(false);
					mailBoxAnnouncementsListItem.m_DescriptionText1.gameObject.SetActive(true);
					mailBoxAnnouncementsListItem.m_DescriptionText2.gameObject.SetActive(false);
				}
				
                // After loading the cover image, the code looks up the matching asset by file
                // name. If no available asset is found and the current sprite's name does not
                // contain that file name, a downloadable asset is looked up instead. Any asset
                // found starts a download whose completion reloads every cover through
                // FileDownloadDidComplete.
                if (!string.IsNullOrEmpty(newsLetter.mNsCoverImage))
                {
                    UIUtilities.FillImage(mailBoxAnnouncementsListItem.m_CoverImage, newsLetter.mNsCoverImage, delegate(Texture2D texObj)
                        {
                            if (mLoadedTextureNames != null && texObj != null)
                            {
                                if (!mLoadedTextureNames.Contains(texObj.name))
                                {
                                    mLoadedTextureNames.Add(texObj.name);
                                }
                            }
                        }, "gen_texture/MailBoxDialog/", false);
					

					string fileName = Path.GetFileNameWithoutExtension(newsLetter.mNsCoverImage);
					string contentName = string.Empty;
					CAssetInfo assetInfo = SCAssetUpdater.Instance().GetAvailableAssetInfoWithContentName(fileName);
					if (mailBoxAnnouncementsListItem.m_CoverImage.sprite != null) 
					{
						contentName = Path.GetFileNameWithoutExtension(mailBoxAnnouncementsListItem.m_CoverImage.sprite.name);
					}
					if(assetInfo == null && !contentName.Contains(fileName))
					{
						assetInfo = SCAssetUpdater.Instance().GetDownloadableAssetInfoWithContentName(fileName);
					}
					if (assetInfo != null)
                    {
						SCAssetUpdater.Instance().DownloadAsset(assetInfo, new CSelector(FileDownloadDidStart), new CSelector(FileDownloadDidComplete), new CSelector(FileDownloadDidFail));
                    }
                }
            }

			return listItem;
        }
        
		/// <summary>
		/// Marks the gifts list as scrolled since setup; once set, it stays set.
		/// </summary>
		public void OnGiftsListValueChanged(Vector2 pos)
		{
            if(m_NeedsToUpdateGiftsList == false)
            {
                m_NeedsToUpdateGiftsList = true;
            }
		}

		/// <summary>
		/// Same one-way flag for the help-requests list.
		/// </summary>
		public void OnHelpRequestsListValueChanged(Vector2 pos)
		{
            if(m_NeedsToUpdateHelpRequestsList == false)
            {
                m_NeedsToUpdateHelpRequestsList = true;
            }
        }

        public void FileDownloadDidStart()
		{	
		}
        
		/// <summary>
		/// Runs after any announcement asset download. It walks the whole ItemOrder grid and
		/// refills the cover image of every created item that names one, so the downloaded file
		/// replaces what was shown. Empty slots are skipped.
		/// </summary>
		public void FileDownloadDidComplete()
        {
            for (ushort i = 0; i < m_AnnouncementsList.ItemOrder.x; i++)
            {
                for (ushort j = 0; j < m_AnnouncementsList.ItemOrder.y; j++)
                {
					GameObject listItem = m_AnnouncementsList.GetObjectAtIndex(i, j);
                    if (listItem != null)
                    {
						MailBoxAnnouncementsListItem mailBoxAnnouncementsListItem = listItem.GetComponent<MailBoxAnnouncementsListItem>();
						if (!string.IsNullOrEmpty(mailBoxAnnouncementsListItem.m_NewsLetter.mNsCoverImage))
						{
							UIUtilities.FillImage(mailBoxAnnouncementsListItem.m_CoverImage, mailBoxAnnouncementsListItem.m_NewsLetter.mNsCoverImage, delegate(Texture2D texObj)
								{
									if (mLoadedTextureNames != null && texObj != null)
									{
										if (!mLoadedTextureNames.Contains(texObj.name))
										{
											mLoadedTextureNames.Add(texObj.name);
										}
									}
								}, "gen_texture/MailBoxDialog/", false);
						}
                    }
                }
            }
        }
        
		public void FileDownloadDidFail()
		{	
		}
        
        /// <summary>
        /// Only tutorial 184 changes this dialog. The arrow's own Image is disabled so only the
        /// loaded animation shows, and the arrow is turned 180 degrees about the z axis.
        /// </summary>
        public void UpdateMailBoxForTutorialBegin(uint inTutorialNum)
        {
            if(inTutorialNum == 184)
            {
                mArrowObject.SetActive(true);

                if (mArrowObject.GetComponent<Image>() != null)
                {
                    mArrowObject.GetComponent<Image>().enabled = false;
                }
                AnimationManager.Instance().LoadAnimationForElement(mArrowObject, "ui/tutorial_arrow_anim", null, null, true);
                mArrowObject.transform.localRotation = Quaternion.AngleAxis(-180, Vector3.forward);
            }
        }
        
        /// <summary>
        /// Undoes UpdateMailBoxForTutorialBegin for the same tutorial number by hiding the arrow
        /// and removing its animations.
        /// </summary>
        public void UpdateMailBoxForTutorialEnd(uint inTutorialNum)
        {
            if (inTutorialNum == 184)
            {
                mArrowObject.SetActive(false);
                mArrowObject.RemoveAllAnimations();
            }
        }
	}
}

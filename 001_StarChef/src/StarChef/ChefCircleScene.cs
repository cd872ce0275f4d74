/*
 * Shows a social dialog with three horizontally looping lists: friends, players returned by the
 * restaurant-like manager's likers list, and helpers. From it the player can send gifts, send
 * thank-you gifts to helpers, or visit another restaurant. SetupScene copies data from singleton
 * managers into three list fields, then makes this scene the delegate of each
 * LoopHorizontalScrollRect. The scroll views then call FillScrollListItemAtIndex and
 * ResetScrollListItemAtIndex to bind recycled cells by index. Button taps go through
 * HandleButtonAction's integer tags, and the tutorial handler gets the first chance to consume
 * each one. Friend gifts are capped per day, with a cash-paid extra gift once the cap is hit;
 * visits load a temporary intro scene, schedule the target restaurant with a short LeanTween
 * delay, and close the dialog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

using Neuron;

namespace StarChef
{
/// <summary>
/// Acts as delegate for the three scroll views, and as the callback target of SCFriendInfoManager
/// between SetupScene's SetDelegate(this) and OnDestroy's SetDelegate(null).
/// </summary>
public class ChefCircleScene : DialogScene, LoopScrollRectDelegate, SCFacebookFriendInfoDelegate
{
    /// <summary>
    /// Each tab object must carry a Toggle: SelectTab reads it, and OnTabTapped tells the tabs
    /// apart by comparing the GameObject reference.
    /// </summary>
    public GameObject mTabChefCircle;
    public GameObject mTabAdmirers;
	public GameObject mTabHelpers;
    
    /// <summary>
    /// Visible only while the friends tab is shown; the admirer and helper tab updates hide it.
    /// </summary>
    public GameObject mFriendCountInfoHolder;

	/// <summary>
	/// These four buttons are wired in Start to numeric tags, so taps reach HandleButtonAction and
	/// can be intercepted by the tutorial.
	/// </summary>
	public Button mInviteFriendControl;
	public Button mVisitRandomChefControl;
	public Button mCloseControl;
	public Button mInfoControl;

	public Text mInviteFriendText;
	public Text mVisitRandomText;
	public Text mHeaderText;
	/// <summary>
	/// On the friends tab this text holds only the number of free gifts left today, written by
	/// UpdateFriendsTab; the other tabs put a localized description here.
	/// </summary>
	public Text mTabDescText;

    /// <summary>
    /// Shows the admirer error message or the empty-helpers message; hidden on the friends tab.
    /// </summary>
    public Text mAlertText;

    /// <summary>
    /// The three list objects must each carry a LoopHorizontalScrollRect; delegate callbacks
    /// identify the calling list by reference equality with these fields.
    /// </summary>
    public GameObject mFriendsListObject;
    public GameObject mAdmirersListObject;
	public GameObject mHelpersListObject;
    public GameObject mListObjectPrefab;

    /// <summary>
    /// Panel offering a cash-paid gift once the daily free-gift cap is reached; filled per friend
    /// by ShowMaxLimitToSendGiftReached.
    /// </summary>
    public GameObject mGiftMoreUIObject;

    public Text mGiftMoreUITitleText;
    public Text mGiftMoreUIDescText;

	public Text mGiftMoreUINameText;
    public Text mGiftMoreUICashText;

	public Image mGiftMoreUIProfilePane;
    public Image mGiftMoreUIProfileImage;

	public Button mGiftMoreUICloseButton;
    public Button mGiftMoreUIGiftButton;

    /// <summary>
    /// Its description text is built in SetupSendMoreGiftInfoUI from the configured next
    /// friend-count step and gift limit.
    /// </summary>
    public GameObject mSendMoreGiftInfoUIObject;

    public Text mSendMoreGiftInfoUIDescText;
	public Button mSendMoreGiftInfoUIButton;

    /// <summary>
    /// Arrow shown by ShowListElementArrowHighlight and hidden by HideListElementArrowHighlight and
    /// during SetupScene.
    /// </summary>
    public GameObject mArrowObject;

	/// <summary>
	/// Badges marking new helpers and recent likes; each is cleared when its tab is opened.
	/// </summary>
	public GameObject mHelperTabIndicator;
	public GameObject mAdmirerTabIndicator;

    /// <summary>
    /// Set only by ShowTab; the gift and thank-you senders read it to choose which list an index
    /// belongs to.
    /// </summary>
    ChefCircleTabType mSelectChefCircleTabType;

    /// <summary>
    /// Lists backing the three scroll views; an item index from a cell is an index into the
    /// matching list.
    /// </summary>
    List<SCFriendInfo> mFriendsInfo;
    List<SCPlayerInfo> mAdmirersInfo;
	List<SCFriendInfo> mHelpersInfo;
    /// <summary>
    /// Snapshot of previously liked player IDs taken in SetupScene; read only by
    /// HasPlayerLikedPreviously.
    /// </summary>
    List<string> mPreviouslyLikedPlayerGameIDs;

    /// <summary>
    /// Number of rows per list column, used to turn a flat item index into a (column, row) pair on
    /// each cell.
    /// </summary>
    int mListRowCount;

    /// <summary>
    /// False when SetupScene decides the admirer list cannot be shown; mRecentAdmirerErrStr then
    /// holds the localization key of the reason.
    /// </summary>
    bool mCanShowAdmirerList;
    string mRecentAdmirerErrStr;
	
    /// <summary>
    /// Latched to true by the matching onValueChanged listener the first time its list scrolls;
    /// nothing in this class sets them back to false.
    /// </summary>
    bool m_NeedsToUpdateFriendsList;
    bool m_NeedsToUpdateAdmirersList;
	bool m_NeedsToUpdateHelpersList;

	/// <summary>
	/// Double-tap confirmation state for list cells: whether a first tap is pending, which item
	/// index it was on, and which profile image carries the guide animation.
	/// </summary>
	bool mHasTappedOnce;
    /// <summary>
    /// Same pending-first-tap flag, but for the gift button on the paid-gift panel.
    /// </summary>
    bool mHasTappedOnceForSendMoreGift;
    int mTappedIndex;
    GameObject mProfilePicAnimHolder;

    /// <summary>
    /// Creates the lists so the Fill and Setup calls and OnDestroy find non-null collections, and
    /// resets the double-tap state; mTappedIndex -1 means no cell is waiting for a second tap.
    /// </summary>
    public override void Awake()
    {
        base.Awake();

		mFriendsInfo = new List<SCFriendInfo>();
		mAdmirersInfo = new List<SCPlayerInfo>();
		mHelpersInfo = new List<SCFriendInfo>();
        mPreviouslyLikedPlayerGameIDs = new List<string>();

        // With 2 rows, item index 5 maps to column 5 / 2 = 2 and row 5 % 2 = 1.
        mListRowCount = 2;
        mCanShowAdmirerList = true;
        mRecentAdmirerErrStr = string.Empty;
        mHasTappedOnce = false;
        mHasTappedOnceForSendMoreGift = false;
        mTappedIndex = -1;
        mProfilePicAnimHolder = null;

        CanCloseDialogForOutsideTap = true;
    }

    /// <summary>
    /// Each lambda forwards a fixed tag, so these buttons pass the tutorial check in
    /// HandleButtonAction; the paid-gift close button is wired directly and skips that check.
    /// </summary>
    void Start()
	{
		mInviteFriendControl.onClick.AddListener( () => { HandleButtonAction(10047); } );
		mVisitRandomChefControl.onClick.AddListener( () => { HandleButtonAction(10049); } );
		mCloseControl.onClick.AddListener( () => { HandleButtonAction(10033); } );
		mInfoControl.onClick.AddListener( () => { HandleButtonAction(10990); } );

		mGiftMoreUICloseButton.onClick.AddListener(OnGiftMoreUICloseTapped);
	}

    /// <summary>
    /// Unregisters from SCFriendInfoManager before anything else, so manager callbacks no longer
    /// reach this destroyed scene, then hides this dialog's banner ad.
    /// </summary>
    public override  void OnDestroy()
    {

        SCFriendInfoManager.Instance.SetDelegate(null);

        if (mFriendsInfo != null)
        {
            mFriendsInfo.Clear();
        }

        if (mHelpersInfo != null)
        {
            mHelpersInfo.Clear();
        }

        if (mAdmirersInfo != null)
        {
            mAdmirersInfo = null;
        }

        SCAdManager.Instance.HideBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdChefCircle);

        base.OnDestroy();
    }

    /// <summary>
    /// Must run after Awake and before the lists are scrolled. Order matters: the lists are filled
    /// before SetupAllList reads their counts, and the gift day is checked before ShowTab computes
    /// the remaining gift count.
    /// </summary>
    public void SetupScene(int inTab)
    {
        base.SetupScene();
        // From here on, Facebook and friend-fetch results arrive through FacebookLoginDidComplete,
        // GetFriendsCompleted and RandomChefFetchFailed.
        SCFriendInfoManager.Instance.SetDelegate(this);

        // Check and apply additional y offset for iphone X family.
        if (SCUtilities.IsDeviceIPhoneX())
        {
            // The 15-unit shift is applied only when the banner config with id 4 exists, is
            // enabled, and the ad manager reports that banner ads can show.
            SCAdConfig bannerAdConfig = SCAdConfigManager.Instance.GetBannerAdConfigWithId(4);
            if (bannerAdConfig != null && bannerAdConfig.IsEnabled() && SCAdManager.Instance.CanShowAdMobBannerAds())
            {
                Vector3 newPos = gameObject.transform.localPosition;
                newPos.y += 15f;
				gameObject.transform.localPosition = newPos;

                newPos = mBackBGGO.transform.localPosition;
                newPos.y -= 15f;
				mBackBGGO.transform.localPosition = newPos;
            }
        }

        {
            // Each text is styled with ApplyTextToTextComponent before its content is written; for
            // the invite button, UpdateFacebookLoginButtonStatus then replaces the text according
            // to the Facebook session.
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeaderText, "cc_header_new", false, false, false);

            SCTextConfigManager.Instance().ApplyTextToTextComponent(mTabDescText, "cc_send_gift", false, false, false);

            SCTextConfigManager.Instance().ApplyTextToTextComponent(mInviteFriendText, "cc_controls", false, false, false);
			GameObject_Ext.SetText(mInviteFriendText, CLocalizationManager.Instance().GetLocalizedStringForKey("CC_CONTROLS_01_NEW"));
            UpdateFacebookLoginButtonStatus();

            SCTextConfigManager.Instance().ApplyTextToTextComponent(mVisitRandomText, "cc_controls", false, false, false);
			GameObject_Ext.SetText(mVisitRandomText, CLocalizationManager.Instance().GetLocalizedStringForKey("CC_CONTROLS_03_NEW"));

			mFriendCountInfoHolder.SetActive(false);

            List<SCPlayerInfo> admirers = SCRestaurantLikeManager.Instance.GetLikersInfos();

            // The local-save check wins over the empty-list check. Example for the second branch:
            // with a list maximum of 50, a player with 60 likes and at most one liker info gets
            // RES_LKE_EMPTY.
            if (SCGameTimeManager.Instance().IsInLocalSave() && !SCNetworkInterface.Instance().IsServerReachable())
            {
                mCanShowAdmirerList = false;                
                mRecentAdmirerErrStr = "RES_LKE_LCL_SVE_ALRT";
            }
            else if ((admirers.Count <= 1) && (SCUserDetailsManager.Instance.GetRestaurantLikes() >= SCGameVariablesConfigManager.Instance().GetRestaurantLikeMaximumListSize()))
            {
                mCanShowAdmirerList = false;                
                mRecentAdmirerErrStr = "RES_LKE_EMPTY";
            }
            
			// Helper badge starts hidden and is shown only when the user details report a new
			// helper.
			GameObject_Ext.SetIsVisible(mHelperTabIndicator, false);
            if (SCUserDetailsManager.Instance.GetHasAnyNewHelper() == true)
            {
				GameObject_Ext.SetIsVisible(mHelperTabIndicator, true);
            }
            
			mAdmirerTabIndicator.SetActive(false);
			bool hasPlayerLikesRecently = SCRestaurantLikeManager.Instance.HasAnyPlayerLikedRecently();
			if (hasPlayerLikesRecently)
			{
				mAdmirerTabIndicator.SetActive(true);
			}
			
            // Replaces the empty list created in Awake with the stored IDs.
            mPreviouslyLikedPlayerGameIDs = SCUserDetailsManager.Instance.GetPreviouslyLikedPlayerGameIDs();
        }

        mArrowObject.SetActive(false);

        FillFriendsInfo();
        FillAdmirersInfo();
		FillHelpersInfo();

        // Resets the daily gift counter if the stored gift day is no longer the current day,
        // before any tab displays it.
        CheckAndUpdateCurrentDate();

        SetupSendMoreGiftInfoUI();
        SetupGiftMoreUI();

        // Hooks up the scroll views only after all three lists are filled, because each totalCount
        // is read here once.
        SetupAllList();

        // May hide the helpers tab toggle when the player is below the unlock level.
        ShowHelpTab();

        // inTab is cast straight to the tab enum; a value that matches no case selects no toggle
        // and, through ShowTab, leaves all three lists hidden.
        SelectTab((ChefCircleTabType)inTab);
        ShowTab((ChefCircleTabType)inTab);

        // The banner shown here is hidden again on every close path below and in OnDestroy.
        SCAdManager.Instance.LoadBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdChefCircle);
        SCAdManager.Instance.ShowBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdChefCircle);
    }

    public override void DialogShowComplete(object inObject)
    {
        base.DialogShowComplete(inObject);
    }

    /// <summary>
    /// Takes the manager's friend list as the new backing list; callers must then update the scroll
    /// view's totalCount, as UpdateFriendInfo does.
    /// </summary>
    void FillFriendsInfo()
    {
        mFriendsInfo.Clear();
        mFriendsInfo = SCFriendInfoManager.Instance.GetFriendInfo();
    }

    /// <summary>
    /// Replaces the admirer list reference with the manager's likers list.
    /// </summary>
    void FillAdmirersInfo()
    {
        mAdmirersInfo = SCRestaurantLikeManager.Instance.GetLikersInfos();
    }

    /// <summary>
    /// Replaces the helper list reference with the manager's helper list.
    /// </summary>
    void FillHelpersInfo()
    {
        mHelpersInfo.Clear();
        mHelpersInfo = SCFriendInfoManager.Instance.GetHelperInfo();
    }

    /// <summary>
    /// Turns the chosen toggle on and makes it non-interactable, so the active tab cannot be tapped
    /// again; OnTabTapped restores interactability when a toggle goes off.
    /// </summary>
    public void SelectTab(ChefCircleTabType inTabType)
    {
        Toggle selectTabObject = null;
        switch (inTabType)
        {
            case ChefCircleTabType.eChefCircleSceneTabTypeFriends:
                selectTabObject = mTabChefCircle.GetComponent<Toggle>();
                break;
            case ChefCircleTabType.eChefCircleSceneTabTypeAdmirers:
                selectTabObject = mTabAdmirers.GetComponent<Toggle>();
                break;
			case ChefCircleTabType.eChefCircleSceneTabTypeHelpers:
				selectTabObject = mTabHelpers.GetComponent<Toggle>();
				break;

            default:
                break;
        }

        if (selectTabObject != null)
        {
            selectTabObject.isOn = true;
            selectTabObject.interactable = false;
        }
    }

    /// <summary>
    /// Records the tab, shows only its list object, then runs the tab-specific header and
    /// description update.
    /// </summary>
    public void ShowTab(ChefCircleTabType inTabType)
    {
        mSelectChefCircleTabType = inTabType;

        ShowSelectedListObject();

        switch (inTabType)
        {
            case ChefCircleTabType.eChefCircleSceneTabTypeFriends:
                UpdateFriendsTab();
                break;
            case ChefCircleTabType.eChefCircleSceneTabTypeAdmirers:
                UpdateAdmirerTab();
                break;
			case ChefCircleTabType.eChefCircleSceneTabTypeHelpers:
				UpdateHelperTab();
				break;
            default:
                break;
        }

        // Refreshes the social notification icon on the main UI after every tab switch, since the
        // tab updates may clear new-helper and recent-like state.
        SCUserInterfaceManager.Instance().GetUserInterfaceScene().UpdateSocialNotifIcon(true);
    }

    /// <summary>
    /// Hides the panel and styles its texts; the gift button's listener is attached later, per
    /// friend, in ShowMaxLimitToSendGiftReached.
    /// </summary>
    void SetupGiftMoreUI()
    {
		mGiftMoreUIObject.SetActive(false);

		SCTextConfigManager.Instance().ApplyTextToTextComponent(mGiftMoreUITitleText, "cc_gm_title", false, false, false);
		SCTextConfigManager.Instance().ApplyTextToTextComponent(mGiftMoreUIDescText, "cc_gm_desc", false, false, false);
		SCTextConfigManager.Instance().ApplyTextToTextComponent(mGiftMoreUINameText, "cc_gm_name", false, false, false);
		SCTextConfigManager.Instance().ApplyTextToTextComponent(mGiftMoreUICashText, "cc_gm_cash", false, false, false);
	}

    /// <summary>
    /// Formats the description with two values: the friend-count step and the gift limit. Example:
    /// a step of 1 and a limit of 10 picks the singular key GIFT_INC_DESC_SNGL and formats it with
    /// (1, 10).
    /// </summary>
    void SetupSendMoreGiftInfoUI()
    {
        int facebookFriendCount = SCFriendInfoManager.Instance.GetFacebookFriendCount();
        int sendFriendCountIncrease = SCGameVariablesConfigManager.Instance().GetChefCircleNextSendGiftFrdCntForFriendCount(facebookFriendCount);
        int sendMoreGiftLimit = SCGameVariablesConfigManager.Instance().GetChefCircleNextSendGiftLimitForFriendCount(facebookFriendCount);
        SCTextConfigManager.Instance().ApplyTextToTextComponent(mSendMoreGiftInfoUIDescText, "cc_gift_inc_desc", false, false, false);
        {
			string textId = sendFriendCountIncrease == 1 ? "GIFT_INC_DESC_SNGL" : "GIFT_INC_DESC";
			string descTextValue = CLocalizationManager.Instance().GetLocalizedStringForKey(textId);
			GameObject_Ext.SetText(mSendMoreGiftInfoUIDescText, CUtilities.CStringWithFormat(descTextValue, sendFriendCountIncrease, sendMoreGiftLimit));
        }
    }

    /// <summary>
    /// Each list object is optional; a missing object or scroll component skips that list. Only the
    /// friends count is refreshed later, in UpdateFriendInfo; the admirer and helper scroll views
    /// keep the counts set here.
    /// </summary>
    void SetupAllList()
    {
		if (mFriendsListObject != null)
		{
			// init friendlist
			LoopHorizontalScrollRect loopHorizontalScrollRect = mFriendsListObject.GetComponent<LoopHorizontalScrollRect>();
			if(loopHorizontalScrollRect != null)
			{
				loopHorizontalScrollRect.mDelegate = this;
				loopHorizontalScrollRect.totalCount = mFriendsInfo.Count;

				loopHorizontalScrollRect.onValueChanged.AddListener(OnFriendsListValueChanged);
			}
		}

		if (mAdmirersListObject != null)
		{
			// init admirers list
			LoopHorizontalScrollRect loopHorizontalScrollRect2 = mAdmirersListObject.GetComponent<LoopHorizontalScrollRect>();
			if(loopHorizontalScrollRect2 != null)
			{
				loopHorizontalScrollRect2.mDelegate = this;
				loopHorizontalScrollRect2.totalCount = mAdmirersInfo.Count;

				loopHorizontalScrollRect2.onValueChanged.AddListener(OnAdmirersListValueChanged);
			}
		}

		if (mHelpersListObject != null)
		{
			// init helpers list
			LoopHorizontalScrollRect loopHorizontalScrollRect = mHelpersListObject.GetComponent<LoopHorizontalScrollRect>();
			if(loopHorizontalScrollRect != null)
			{
				loopHorizontalScrollRect.mDelegate = this;
				loopHorizontalScrollRect.totalCount = mHelpersInfo.Count;
				
				loopHorizontalScrollRect.onValueChanged.AddListener(OnHelpersListValueChanged);
			}
		}
    }
	
	/// <summary>
	/// The uint level and int unlock level are compared after C# widens both to long. Example:
	/// level 4 with unlock level 5 hides the helpers tab toggle.
	/// </summary>
	private void ShowHelpTab()
	{
		uint userLvl = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
		int unlockLvl = SCGameVariablesConfigManager.Instance().GetHelpRequestUnlockLevel();
		if(userLvl < unlockLvl)
		{
			mTabHelpers.SetActive(false);
		}
	}

    /// <summary>
    /// Deactivates all three lists, then activates the one for mSelectChefCircleTabType; an unknown
    /// tab leaves all three hidden.
    /// </summary>
    void ShowSelectedListObject()
    {
        HideAllListObject();

        switch (mSelectChefCircleTabType)
        {
            case ChefCircleTabType.eChefCircleSceneTabTypeFriends:
                mFriendsListObject.SetActive(true);
                break;
            case ChefCircleTabType.eChefCircleSceneTabTypeAdmirers:
                mAdmirersListObject.SetActive(true); 
                break;
			case ChefCircleTabType.eChefCircleSceneTabTypeHelpers:
				mHelpersListObject.SetActive(true);
				break;
            default:
                break;
        }
    }

    void HideAllListObject()
    {
        mFriendsListObject.SetActive(false);
        mAdmirersListObject.SetActive(false);
		mHelpersListObject.SetActive(false);
    }

    /// <summary>
    /// The remaining count is the daily maximum minus gifts already sent, clamped at 0. Example:
    /// maximum 12, sent 13 gives -1, which is shown as 0.
    /// </summary>
    void UpdateFriendsTab()
    {
		mTabDescText.gameObject.SetActive(true);   
        mAlertText.gameObject.SetActive(false);

		GameObject_Ext.SetText(mHeaderText, CLocalizationManager.Instance().GetLocalizedStringForKey("FRIENDS"));

        int sendGiftLimitCount = GetSendGiftMaxLimitCount() - SCUserDetailsManager.Instance.GetChefCircleGiftCount();
        if(sendGiftLimitCount < 0)
        {
            sendGiftLimitCount = 0;
        }

		mFriendCountInfoHolder.SetActive(true);
		GameObject_Ext.SetText(mTabDescText, sendGiftLimitCount.ToString());
    }

    /// <summary>
    /// ShowSelectedListObject has already activated the admirer list; this update hides it again
    /// when an error key is set. Opening the tab also records state: the first visit marks the like
    /// dialog as shown, and recent likes are saved as previously liked.
    /// </summary>
    void UpdateAdmirerTab()
    {
		mTabDescText.gameObject.SetActive(true);
		mFriendCountInfoHolder.SetActive(false);

		mAlertText.gameObject.SetActive(!mCanShowAdmirerList);	    

		GameObject_Ext.SetText(mHeaderText, CLocalizationManager.Instance().GetLocalizedStringForKey("CC_ADMIRER")); 
		GameObject_Ext.SetText(mTabDescText, CLocalizationManager.Instance().GetLocalizedStringForKey("CC_ADMIRER_DESC"));   
		GameObject_Ext.SetText(mAlertText, string.Empty);

        // A non-empty error key hides the list and shows the localized reason; otherwise the alert
        // text stays empty.
        if (string.IsNullOrEmpty(mRecentAdmirerErrStr) == false)
        {
			mAdmirersListObject.SetActive(false);			
			GameObject_Ext.SetText(mAlertText, CLocalizationManager.Instance().GetLocalizedStringForKey(mRecentAdmirerErrStr));
        }
        else
        {
			mAdmirersListObject.SetActive(true);
        }

            bool bShouldUpdatePreviouslyLikedPlayers = false;

            if (!SCUserDetailsManager.Instance.HasShownRestaurantLikeDialog())
            {
                SCUserDetailsManager.Instance.SetHasShownRestaurantLikeDialog(true);
                bShouldUpdatePreviouslyLikedPlayers = true;
            }

            if (SCRestaurantLikeManager.Instance.HasAnyPlayerLikedRecently())
            {
                SCUserDetailsManager.Instance.SetPreviouslyLikedPlayerGameIDs(SCRestaurantLikeManager.Instance.GetLikersGameIDs());
                bShouldUpdatePreviouslyLikedPlayers = true;
            }

            // The like trophy is hidden after either the first-ever visit or a visit with recent
            // likes.
            if (bShouldUpdatePreviouslyLikedPlayers == true)
            {
                SCGameObjectManager.Instance.ShowRestaurantLikeTrophy(false);
            }
		
		// The admirer badge is cleared on every visit to this tab.
		mAdmirerTabIndicator.SetActive(false);
    }
	
	/// <summary>
	/// Shows the helper description when at least one helper is listed; otherwise shows the empty
	/// message in the alert text. Either way the new-helper badge and stored flag are cleared.
	/// </summary>
	private void UpdateHelperTab()
	{
		mTabDescText.gameObject.SetActive(true);
		mAlertText.gameObject.SetActive(false);
		mFriendCountInfoHolder.SetActive(false);  
		
		GameObject_Ext.SetText(mHeaderText, CLocalizationManager.Instance().GetLocalizedStringForKey("CC_HELPER"));      

		int listedItemCount = mHelpersInfo.Count;
		
		if (listedItemCount >= 1)
		{
			GameObject_Ext.SetText(mTabDescText, CLocalizationManager.Instance().GetLocalizedStringForKey("CC_HELPER_DESC"));
			mTabDescText.gameObject.SetActive(true);
		}
		else
		{
			GameObject_Ext.SetText(mAlertText, CLocalizationManager.Instance().GetLocalizedStringForKey("CC_HELPER_DESC_EMTY"));	    
			mAlertText.gameObject.SetActive(true);
		}
		
		GameObject_Ext.SetIsVisible(mHelperTabIndicator, false);
		SCUserDetailsManager.Instance.SetHasAnyNewHelper(false);
	}

    /// <summary>
    /// The tutorial handler sees each tag first and may consume it; only unconsumed tags reach the
    /// switch, and unknown tags are ignored.
    /// </summary>
    public void HandleButtonAction(int inButtonTag)
    {
        bool bIsHandledByTutorial = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback((uint)inButtonTag);

        if (bIsHandledByTutorial) { return; }

        switch (inButtonTag)
        {
            case 10033:   // close button
                OnCloseTapped();
                break;
            case 10034:    // tab 1
                ShowTab(ChefCircleTabType.eChefCircleSceneTabTypeFriends);
                break;
            case 10035:    // tab 2
                ShowTab(ChefCircleTabType.eChefCircleSceneTabTypeAdmirers);
                break;
			case 10975:    // tab 3
				ShowTab(ChefCircleTabType.eChefCircleSceneTabTypeHelpers);
				break;
            case 10047:    // invite friend button
                OnFBLoginInviteButtonTapped();
                break;
            case 10049:    // visit chef button
                OnVisitRandomChefTapped();
                break;
			case 10990: //info button
				OnInfoControlTapped();
				break;
            default:
                break;
        }
    }

    /// <summary>
    /// Toggle groups fire this for both the toggle going off and the one going on. The one going
    /// off becomes interactable again and returns; only the newly selected tab plays the sound and
    /// dispatches its tag. Any pending double-tap confirmation is cleared first.
    /// </summary>
    public void OnTabTapped(GameObject inGameObject)
    {
        RemoveAnimFromProfilePicOnTabChange();

        Toggle toggle = inGameObject.GetComponent<Toggle>();
        toggle.interactable = !toggle.isOn;
        if (toggle.isOn == false) { return; }

        SCAudioManager.SC_PLAY_SFX("tap");

        if (mTabChefCircle == inGameObject)
        {
            HandleButtonAction(10034);
        }
        else if (mTabAdmirers == inGameObject)
        {
            HandleButtonAction(10035);
        }
		else if (mTabHelpers == inGameObject)
		{
			HandleButtonAction(10975);
		}
    }

    /// <summary>
    /// Cancels a pending first tap and stops the guide animation on the profile image that holds
    /// it. mTappedIndex is left as is, but with mHasTappedOnce false the next tap starts a new
    /// confirmation.
    /// </summary>
    public void RemoveAnimFromProfilePicOnTabChange()
    {
        mHasTappedOnce = false;

        if (mProfilePicAnimHolder != null)
        {
            mProfilePicAnimHolder.RemoveAllAnimations();
        }

        mProfilePicAnimHolder = null;
    }

    /// <summary>
    /// Without an open session the button starts a Facebook login, whose result comes back through
    /// FacebookLoginDidComplete; with a session it invites friends.
    /// </summary>
    public void OnFBLoginInviteButtonTapped()
    {
        if (CFacebookHandler.SharedManager().IsSessionOpen() == false)
        {
            SCFacebookFriend.Instance.LoginToFacebook();            
        }
        else
        {
            OnInviteFriendTapped();
        }
    }

    public void OnInviteFriendTapped()
    {      
        SCFacebookFriend.Instance.AddFacebookFriend();
    }

    /// <summary>
    /// Loads the intro scene and hides the top menu first. GetRandomChef then runs 0.01 s later,
    /// after this dialog has closed. If the fetch fails, RandomChefFetchFailed shows the top menu
    /// again.
    /// </summary>
    public void OnVisitRandomChefTapped()
    {
        LoadIntroScene();

		SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
        userInterfaceScene.ShowTopMenu(false);

		LeanTween.delayedCall( 0.01f, GetRandomChef );

        SCEventManager.Instance.SendVisitOtherRestaurentEvents(1);

        SCAdManager.Instance.HideBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdChefCircle);

        // base.CloseDialog is called directly, which skips this class's CloseDialog override and
        // its tutorial check.
        base.CloseDialog();
    }

    /// <summary>
    /// Only this close path saves friend gift info and schedules the gift check on the main UI
    /// before closing.
    /// </summary>
    public void OnCloseTapped()
    {
        bool bIsHandledByTutorial = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback(10033);

        if (bIsHandledByTutorial) { return; }

        // Update things according to the server
        UpdateAnyServerRelatedInfo();

        SCAdManager.Instance.HideBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdChefCircle);

        base.CloseDialog();
    }

    /// <summary>
    /// Used for closes not started by the close button, such as outside taps. The tutorial may
    /// block it; unlike OnCloseTapped, it does not call UpdateAnyServerRelatedInfo.
    /// </summary>
    public override void CloseDialog()
    {
        bool bIsHandledByTutorial = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback(10033);

        if (bIsHandledByTutorial) { return; }

        SCAdManager.Instance.HideBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdChefCircle);

        base.CloseDialog();
    }

	public void OnInfoControlTapped()
	{
		
	}

    public void OnGiftMoreUICloseTapped()
    {
        mGiftMoreUIObject.SetActive(false);
    }

    /// <summary>
    /// Double-tap confirmation applies only when the player preference requires it and the player
    /// can afford the gift. Otherwise one tap goes straight to GiftMoreUISendGiftTapped, which
    /// opens the cash shop when cash is short. The first tap shows a TAP_TO_CONFIRM text and a
    /// resize guide on the gift button.
    /// </summary>
    public void OnGiftMoreUISendGiftTapped(int inIndex)
    {          
        int cashSpendToSendGift = SCGameVariablesConfigManager.Instance().GetChefCircleCashSpentToSendGift();

        if (PlayerPrefsManager.Instance().GetDoubleTapRequirementForPlayer() &&
            SCUserDetailsManager.Instance.GetCashCount() >= cashSpendToSendGift)
        {
            if (mHasTappedOnceForSendMoreGift)
            {
                mHasTappedOnceForSendMoreGift = false;
                GiftMoreUISendGiftTapped(inIndex);
                return;
            }

            mHasTappedOnceForSendMoreGift = true;
            SCUtilities.ShowFlyingTextForObject(mGiftMoreUIGiftButton.gameObject, "TAP_TO_CONFIRM");
            AnimationManager.Instance().LoadGuideAnimationForElement(mGiftMoreUIGiftButton.gameObject,
                "guide/button_resize_anim");
        }
        else
        {
            GiftMoreUISendGiftTapped(inIndex);
        }
    }
    /// <summary>
    /// With enough cash, spends it, logs the cash-sink event, and sends the gift. Through
    /// GiftSentToFriend the paid gift also raises the daily count, so the free remaining count
    /// stays at 0. Otherwise the cash shop opens. The panel is hidden in both cases.
    /// </summary>
    public void GiftMoreUISendGiftTapped(int inIndex)
    {
        int cashSpendToSendGift = SCGameVariablesConfigManager.Instance().GetChefCircleCashSpentToSendGift();
        int currentCashCount = SCUserDetailsManager.Instance.GetCashCount();

        if (currentCashCount >= cashSpendToSendGift)
        {
            SCUserDetailsManager.Instance.SpendCash(cashSpendToSendGift, true);
			SCEventManager.Instance.SendCashSinksByLevelEvent(27, cashSpendToSendGift);
            SendGiftToFriend(inIndex);
        }
        else
        {
            SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyCash);
        }

        mGiftMoreUIObject.SetActive(false);
    }

    public void OnSendMoreGiftInfoUIOkTapped()
    {

    }

    /// <summary>
    /// Listeners added in SetupAllList; they only latch the matching update flag on the first
    /// scroll change.
    /// </summary>
    public void OnFriendsListValueChanged(Vector2 pos)
    {
        if (m_NeedsToUpdateFriendsList == false)
        {
            m_NeedsToUpdateFriendsList = true;
        }
    }

    public void OnAdmirersListValueChanged(Vector2 pos)
    {	
        if (m_NeedsToUpdateAdmirersList == false)
        {
            m_NeedsToUpdateAdmirersList = true;
        }
    }
	
	public void OnHelpersListValueChanged(Vector2 pos)
	{
		if (m_NeedsToUpdateHelpersList == false)
		{
			m_NeedsToUpdateHelpersList = true;
		}
	}

    /// <summary>
    /// Expects the current scene's GameObject to carry an SCMainScene component.
    /// </summary>
    public void LoadIntroScene()
    {
		SCMainScene mainScene = CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>();
		mainScene.LoadTempIntroScene();
    }

    /// <summary>
    /// Used as a LeanTween callback by OnVisitRandomChefTapped; the result reaches this scene only
    /// through the delegate callbacks.
    /// </summary>
    public void GetRandomChef()
    {
		SCFriendInfoManager.Instance.GetRandomChef();
    }

    /// <summary>
    /// Saves friend gift info, then asks the main UI to check for gifts from friends one second
    /// later.
    /// </summary>
    public void UpdateAnyServerRelatedInfo()
    {
        SCFriendInfoManager.Instance.SaveFriendGiftInfo();

        LeanTween.delayedCall(1.0f, SCUserInterfaceManager.Instance().GetUserInterfaceScene().CheckAndUpdateGiftFromFriends);
    }

    /// <summary>
    /// Starts from the per-day maximum, replaces it with the friend-count limit when that limit is
    /// positive, then adds any VIP send-gift slots. Example: daily 5, friend-count limit 8, VIP +3
    /// gives 11. IsMaxLimitToSendGiftReached repeats this formula, so a change here must be
    /// mirrored there.
    /// </summary>
    private int GetSendGiftMaxLimitCount()
    {
        int sendGiftMaxLimitCount = 0;

        sendGiftMaxLimitCount = SCGameVariablesConfigManager.Instance().GetChefCircleGiftMaxCountPerDay();

        int facebookFriendCount = SCFriendInfoManager.Instance.GetFacebookFriendCount();
        int sendFriendLimit = SCGameVariablesConfigManager.Instance().GetChefCircleSendGiftLimitForFriendCount(facebookFriendCount);
        if (sendFriendLimit > 0)
        {
            sendGiftMaxLimitCount = sendFriendLimit;
        }

        if (SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.eSendGiftSlots))
        {
            int vipBenefit = SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.eSendGiftSlots);
            sendGiftMaxLimitCount = sendGiftMaxLimitCount + vipBenefit;
        }

        return sendGiftMaxLimitCount;
    }

    #region DelegateList
    /// <summary>
    /// Called by the scroll views for each cell that becomes visible; the list is identified by
    /// reference, and an unknown scroll view is ignored.
    /// </summary>
    public void FillScrollListItemAtIndex(GameObject inScrollViewObject, GameObject inGameObject, int inIndex)
    {
        if (inScrollViewObject == mFriendsListObject)
        {
            FillFriendListItemAtIndex(inGameObject, inIndex);
        }
        else if (inScrollViewObject == mAdmirersListObject)
        {
            FillAdmirerListItemAtIndex(inGameObject, inIndex);
        }
		else if (inScrollViewObject == mHelpersListObject)
        {
			FillHelperListItemAtIndex(inGameObject, inIndex);
        }
    }
    /// <summary>
    /// Called when a cell leaves view and is recycled; dispatches the same way as the fill
    /// callback.
    /// </summary>
    public void ResetScrollListItemAtIndex(GameObject inScrollViewObject, GameObject inGameObject)
    {
        if (inScrollViewObject == mFriendsListObject)
        {
            ResetFriendListItemAtIndex(inGameObject);
        }
        else if (inScrollViewObject == mAdmirersListObject)
        {
            ResetAdmirerListItemAtIndex(inGameObject);
        }
		else if (inScrollViewObject == mHelpersListObject)
        {
			ResetHelperListItemAtIndex(inGameObject);
        }
    }

    /// <summary>
    /// Indexes at or beyond the list count are ignored. Because cells are recycled, every visual
    /// element is set on each fill, and old listeners are removed before new ones are added;
    /// otherwise a recycled cell would still act on its previous item. The lambdas capture this
    /// call's itemIndex.
    /// </summary>
    public void FillFriendListItemAtIndex(GameObject listItem, int itemIndex)
    {
        if (itemIndex < mFriendsInfo.Count)
        {
            SocialPanelItem panelItem = listItem.GetComponent<SocialPanelItem>();
            panelItem.mHelpIconHolder.SetActive(false);

            SCFriendInfo friendInfo = mFriendsInfo[itemIndex];

            // Example: itemIndex 5 with 2 rows gives m_Index (2, 1).
            int indexX = itemIndex / mListRowCount;
            int indexY = itemIndex % mListRowCount;

            panelItem.m_Index = new Vector2(indexX, indexY);

			panelItem.mCollectGiftControl.gameObject.SetActive(false);
			panelItem.mHelpRequestBg.gameObject.SetActive(false);
			panelItem.mNewImage.gameObject.SetActive(false);

			panelItem.mSendGiftControl.onClick.RemoveAllListeners();
			panelItem.mSendGiftControl.onClick.AddListener( () => { OnSendGiftToFriendTapped(itemIndex); } );

			panelItem.mPanelControl.onClick.RemoveAllListeners();
			panelItem.mPanelControl.onClick.AddListener( () => { OnListItemTapEnded(itemIndex, panelItem, mFriendsListObject); } );

            // A gift is allowed only if the unique ID passes the check and, when a Facebook ID is
            // present, that ID passes as well.
            bool bCanSendGift = SCUserDetailsManager.Instance.CanSendGiftToFriendId(friendInfo.mFriendUniqueID);
            if (bCanSendGift)
            {
                if (string.IsNullOrEmpty(friendInfo.mFriendFBID) == false)
                {
                    bCanSendGift = SCUserDetailsManager.Instance.CanSendGiftToFriendId(friendInfo.mFriendFBID);
                }
            }

            // Sendable cells show the send button with the gift icon; the rest show the done image
            // and hide the button text.
            if (bCanSendGift)
            {
				panelItem.mDoneImage.gameObject.SetActive(false);
				panelItem.mSendGiftControl.gameObject.SetActive(true);
				panelItem.mGiftImage.gameObject.SetActive(false);
				panelItem.mHelpStatusBtnText.gameObject.SetActive(true);
				
				UIUtilities.FillImage(panelItem.mGiftStatusIcon, "assets/images/ui_graphics/common/chef_gift.png", null, "gen_texture/", true);
				GameObject_Ext.SetText(panelItem.mHelpStatusBtnText, CLocalizationManager.Instance().GetLocalizedStringForKey("SC_SEND"));
            }
            else
            {
				panelItem.mDoneImage.gameObject.SetActive(true);
				panelItem.mSendGiftControl.gameObject.SetActive(false);
				panelItem.mGiftImage.gameObject.SetActive(false);
				panelItem.mHelpStatusBtnText.gameObject.SetActive(false);
            }

            SCTextConfigManager.Instance().ApplyTextToTextComponent(panelItem.mProfileName, "soc_scene_profile_name", false, false, false);
            string friendName = SCUtilities.MakeFriendNameShort(friendInfo.mFriendName);
			DynamicTextImage.AddDynamicTextImageToText(panelItem.mProfileName, 1, false);
			GameObject_Ext.SetText(panelItem.mProfileName, friendName);

            panelItem.SetPlayerInfo(friendInfo.mFriendUniqueID, friendInfo.mFriendFBID, friendInfo.mFriendGCID, friendInfo.mFriendName);
            panelItem.LoadPlayerInfo(true, true, true, true, true);

			// Facebook and Game Center friends get the blue panel; other friends, and entries with
			// a null unique ID, get the white panel.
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


            SCTextConfigManager.Instance().ApplyTextToTextComponent(panelItem.mProfileRank, "soc_scene_star", true, false, false);
            int star = friendInfo.mStarNumber;

            // A star count of 0 or less hides both the rank text and the star icon.
            if (star > 0)
            {
				GameObject_Ext.SetText(panelItem.mProfileRank, star.ToString());
				panelItem.mProfileRank.gameObject.SetActive(true);
				panelItem.mStar.gameObject.SetActive(true);
            }
            else
            {
				panelItem.mProfileRank.gameObject.SetActive(false);
				panelItem.mStar.gameObject.SetActive(false);
            }

            SCTextConfigManager.Instance().ApplyTextToTextComponent(panelItem.mProfileLevel, "soc_scene_level_status", true, false, false);
			GameObject_Ext.SetText(panelItem.mProfileLevel, friendInfo.mLevelNumber.ToString());

            // The help icon is shown when any request count is positive, with cooking taking
            // priority over water and water over catering.
            SCRequestCountInfo reqCountInfo = SCFriendInfoManager.Instance.GetFriendHelpReqCountInfoWithUniqueId(friendInfo.mFriendUniqueID);
            if (reqCountInfo != null && (reqCountInfo.mWaterCount > 0 || reqCountInfo.mCookCount > 0 || reqCountInfo.mCaterCount > 0))
            {
                panelItem.mHelpIconHolder.SetActive(true);

                if (reqCountInfo.mCookCount > 0)
                {
                    UIUtilities.FillImage(panelItem.mHelpIcon.GetComponent<Image>(), "assets/images/ui_graphics/common/chef_cooking.png", null, "gen_texture/", true);
                }
                else if (reqCountInfo.mWaterCount > 0)
                {
                    UIUtilities.FillImage(panelItem.mHelpIcon.GetComponent<Image>(), "assets/images/ui_graphics/common/chef_drop.png", null, "gen_texture/", true);
                }
                else if (reqCountInfo.mCaterCount > 0)
                {
                    UIUtilities.FillImage(panelItem.mHelpIcon.GetComponent<Image>(), "assets/images/ui_graphics/common/help_catering.png", null, "gen_texture/", true);
                }
            }
            else
            {
                panelItem.mHelpIconHolder.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Admirer cells never show the send-gift button. The panel colour depends on whether the
    /// admirer's game ID is also found among friends, and the name is moved to the
    /// mRecentAdmirerNamePos position.
    /// </summary>
    public void FillAdmirerListItemAtIndex(GameObject listItem, int itemIndex)
    {
        if (itemIndex < mAdmirersInfo.Count)
        {
            SocialPanelItem panelItem = listItem.GetComponent<SocialPanelItem>();
            panelItem.mHelpIconHolder.SetActive(false);
            SCPlayerInfo playerInfo = mAdmirersInfo[itemIndex];

            int indexX = itemIndex / mListRowCount;
            int indexY = itemIndex % mListRowCount;

            panelItem.m_Index = new Vector2(indexX, indexY);

			panelItem.mCollectGiftControl.gameObject.SetActive(false);
			panelItem.mHelpRequestBg.gameObject.SetActive(false);
			panelItem.mNewImage.gameObject.SetActive(false);

			panelItem.mDoneImage.gameObject.SetActive(false);
			panelItem.mSendGiftControl.gameObject.SetActive(false);
			panelItem.mGiftImage.gameObject.SetActive(false);

			panelItem.mPanelControl.onClick.RemoveAllListeners();
			panelItem.mPanelControl.onClick.AddListener( () => { OnListItemTapEnded(itemIndex, panelItem, mAdmirersListObject); } );
			
            string newProfileName = string.Empty;

            SCFriendInfo isThisAFriend = SCFriendInfoManager.Instance.GetFriendInfoWithUniqueId(playerInfo.GetGameID());
            panelItem.mProfileName.transform.localPosition = panelItem.mRecentAdmirerNamePos.transform.localPosition;
            SCTextConfigManager.Instance().ApplyTextToTextComponent(panelItem.mProfileName, "soc_scene_profile_name", false, false, false);
            DynamicTextImage.AddDynamicTextImageToText(panelItem.mProfileName, 1, false);

            if (newProfileName.Length == 0)
            {
                newProfileName = playerInfo.GetRestaurantName();
            }

            // Name and level text are written only when they differ from what the recycled cell
            // already shows.
            if (newProfileName != panelItem.mProfileName.text)
            {
				GameObject_Ext.SetText(panelItem.mProfileName, newProfileName);
            }

            panelItem.SetPlayerInfo(playerInfo.GetGameID(), playerInfo.GetFBID(), playerInfo.GetGCID(), playerInfo.GetRestaurantName());
            panelItem.LoadPlayerInfo(true, true, true, true, true);

            if (isThisAFriend != null && isThisAFriend.mFriendUniqueID != null)
            {
                if (isThisAFriend.mIsFBFriend)
                {
                    UIUtilities.FillImage(panelItem.mProfilePane, "assets/images/ui_graphics/common/chef_blue_panel.png", null, "gen_texture/", true);
                }
                else if (isThisAFriend.mIsGCFriend)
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

            // set profile name;
            if (playerInfo.GetRestaurantName() != panelItem.mProfileName.text)
            {
				GameObject_Ext.SetText(panelItem.mProfileName, playerInfo.GetRestaurantName());
            }

            SCTextConfigManager.Instance().ApplyTextToTextComponent(panelItem.mProfileRank, "soc_scene_star", true, false, false);
            // Same star rule as the friend cells: 0 or less hides the rank and the star icon.
            if (playerInfo.GetStar() > 0)
            {
                panelItem.mProfileRank.gameObject.SetActive(true);
                panelItem.mStar.gameObject.SetActive(true);

                string starNumStr = playerInfo.GetStar().ToString();
				GameObject_Ext.SetText(panelItem.mProfileRank, starNumStr);
            }
            else
            {
				panelItem.mProfileRank.gameObject.SetActive(false);
				panelItem.mStar.gameObject.SetActive(false);
            }

            // set level number
            SCTextConfigManager.Instance().ApplyTextToTextComponent(panelItem.mProfileLevel, "soc_scene_level_status", true, false, false);

            string levelNumStr = playerInfo.GetLevel().ToString();
            if (panelItem.mProfileLevel.text != levelNumStr)
            {
				GameObject_Ext.SetText(panelItem.mProfileLevel, levelNumStr);
            }			
        }
    }
	
	/// <summary>
	/// Helper cells reuse the send button as a thank-you button. It stays available while the
	/// helper's unique ID is not in the helper gift-sent list; GiftSentToHelper adds the ID and
	/// redraws the cells.
	/// </summary>
	public void FillHelperListItemAtIndex(GameObject listItem, int itemIndex)
	{
		if (itemIndex < mHelpersInfo.Count)
		{
			SocialPanelItem panelItem = listItem.GetComponent<SocialPanelItem>();
			panelItem.mHelpIconHolder.SetActive(false);

			SCFriendInfo friendInfo = mHelpersInfo[itemIndex];

			int indexX = itemIndex / mListRowCount;
			int indexY = itemIndex % mListRowCount;

			panelItem.m_Index = new Vector2(indexX, indexY);

			panelItem.mCollectGiftControl.gameObject.SetActive(false);
			panelItem.mHelpRequestBg.gameObject.SetActive(false);
			panelItem.mNewImage.gameObject.SetActive(false);

			panelItem.mSendGiftControl.onClick.RemoveAllListeners();
			panelItem.mSendGiftControl.onClick.AddListener( () => { OnSendThankyouGiftToHelperTapped(itemIndex); } );

			panelItem.mPanelControl.onClick.RemoveAllListeners();
			panelItem.mPanelControl.onClick.AddListener( () => { OnListItemTapEnded(itemIndex, panelItem, mHelpersListObject); } );

			// Only the unique ID is checked here, unlike the friend cells, which also check the
			// Facebook ID.
			bool canSendGift = SCUserDetailsManager.Instance.IsHelperIdExistInGiftSentList(friendInfo.mFriendUniqueID) == false;

			if (canSendGift)
			{
				panelItem.mDoneImage.gameObject.SetActive(false);
				panelItem.mSendGiftControl.gameObject.SetActive(true);
				panelItem.mGiftImage.gameObject.SetActive(false);
				panelItem.mHelpStatusBtnText.gameObject.SetActive(true);
				
				UIUtilities.FillImage(panelItem.mGiftStatusIcon, "assets/images/ui_graphics/common/chef_gift_thank.png", null, "gen_texture/", true);
				GameObject_Ext.SetText(panelItem.mHelpStatusBtnText, CLocalizationManager.Instance().GetLocalizedStringForKey("SC_THANKYOU"));
			}
			else
			{
				panelItem.mDoneImage.gameObject.SetActive(true);
				panelItem.mSendGiftControl.gameObject.SetActive(false);
				panelItem.mGiftImage.gameObject.SetActive(false);
				panelItem.mHelpStatusBtnText.gameObject.SetActive(false);	  
			}

			SCTextConfigManager.Instance().ApplyTextToTextComponent(panelItem.mProfileName, "soc_scene_profile_name", false, false, false);
			string friendName = SCUtilities.MakeFriendNameShort(friendInfo.mFriendName);
			DynamicTextImage.AddDynamicTextImageToText(panelItem.mProfileName, 1, false);
			GameObject_Ext.SetText(panelItem.mProfileName, friendName);

			panelItem.SetPlayerInfo(friendInfo.mFriendUniqueID, friendInfo.mFriendFBID, friendInfo.mFriendGCID, friendInfo.mFriendName);
			panelItem.LoadPlayerInfo(true, true, true, true, true);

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


			SCTextConfigManager.Instance().ApplyTextToTextComponent(panelItem.mProfileRank, "soc_scene_star", true, false, false);
			int star = friendInfo.mStarNumber;

			if (star > 0)
			{
				GameObject_Ext.SetText(panelItem.mProfileRank, star.ToString());
				panelItem.mProfileRank.gameObject.SetActive(true);
				panelItem.mStar.gameObject.SetActive(true);
			}
			else
			{
				panelItem.mProfileRank.gameObject.SetActive(false);
				panelItem.mStar.gameObject.SetActive(false);
			}

			SCTextConfigManager.Instance().ApplyTextToTextComponent(panelItem.mProfileLevel, "soc_scene_level_status", true, false, false);
			GameObject_Ext.SetText(panelItem.mProfileLevel, friendInfo.mLevelNumber.ToString());
		}
	}
	
	/// <summary>
	/// If the recycled cell's profile image holds the pending double-tap animation, the
	/// confirmation is cancelled, so the animation does not follow the reused cell to another item.
	/// Listeners are removed and default info restored before the cell is reused.
	/// </summary>
	public void ResetFriendListItemAtIndex(GameObject listItem)
	{
		SocialPanelItem panelItem = listItem.GetComponent<SocialPanelItem>();
		if (panelItem != null)
		{
			if (ReferenceEquals(mProfilePicAnimHolder, panelItem.mProfileImage.gameObject))
			{
				RemoveAnimFromProfilePicOnTabChange();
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
	/// Same cleanup as the friend cell reset, applied to admirer cells.
	/// </summary>
	public void ResetAdmirerListItemAtIndex(GameObject listItem)
	{
		SocialPanelItem panelItem = listItem.GetComponent<SocialPanelItem>();
		if (panelItem != null)
		{
			if (ReferenceEquals(mProfilePicAnimHolder, panelItem.mProfileImage.gameObject))
			{
				RemoveAnimFromProfilePicOnTabChange();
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
	/// Same cleanup as the friend cell reset, applied to helper cells.
	/// </summary>
	public void ResetHelperListItemAtIndex(GameObject listItem)
	{
		SocialPanelItem panelItem = listItem.GetComponent<SocialPanelItem>();
		if (panelItem != null)
		{
			if (ReferenceEquals(mProfilePicAnimHolder, panelItem.mProfileImage.gameObject))
			{
				RemoveAnimFromProfilePicOnTabChange();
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
	/// Returns the item count of the list matching the object, or 0 for any other object.
	/// </summary>
	uint GetListElementCountForObject(GameObject inListObject)
	{
		uint lElementCount = 0;
		if (inListObject == mFriendsListObject) { lElementCount = (uint)mFriendsInfo.Count; }
		else if (inListObject == mAdmirersListObject) { lElementCount = (uint)mAdmirersInfo.Count; }
		else if (inListObject == mHelpersListObject) { lElementCount = (uint)mHelpersInfo.Count; }
		
		return lElementCount;
	}
	
    #endregion

	#region private_methods


    /// <summary>
    /// The tutorial may consume the tap. Under the daily cap the gift is sent free; at the cap the
    /// paid-gift panel opens for this friend instead.
    /// </summary>
    void OnSendGiftToFriendTapped(int inIndex)
    {
        bool bIsHandledByTutorial = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback(10042);
        if (bIsHandledByTutorial) { return; }

        if (IsMaxLimitToSendGiftReached() == false)
        {
            SendGiftToFriend(inIndex);
        }
        else
        {
            ShowMaxLimitToSendGiftReached(inIndex);
        }
    }

    /// <summary>
    /// Ignores taps while the list is dragged or its horizontal velocity is 0.1 or more in either
    /// direction, so releasing a scroll does not start a visit. Example: velocity.x 0.05 continues,
    /// -0.2 is ignored.
    /// </summary>
    void OnTappedVisitFriendAtIndex(int inIndex)
    {
        LoopHorizontalScrollRect source = mFriendsListObject.GetComponent<LoopHorizontalScrollRect>();

        if (!source.GetIsOnDrag() && source.velocity.x < 0.1f && source.velocity.x > -0.1f)
        {	
            bool bIsHandledByTutorial = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback(10043);
            if (bIsHandledByTutorial) { return; }

            SCUserStateManager.Instance.SetIsFirstVisitToBot();
            SCFriendInfo friendInfo = mFriendsInfo[inIndex];
            string friendId = friendInfo.mFriendUniqueID;

            // A tutorial hook can still consume the visit here, after SetIsFirstVisitToBot has
            // already been called.
            if (SCTutorialManager.Instance().GetTutorialHandler().VisitingFriendAtIndexCallback(0))
            {
                return;
            }

            SCUserStateManager.Instance.SetVisitSource(SCFriendVisitSource.eSCFriendVisitSourceChefCircle);
            SCUserStateManager.Instance.SetVisitSourceSubValue((int)ChefCircleTabType.eChefCircleSceneTabTypeFriends);

            // friendId is read before the delayed call, so the callback does not need this list
            // after the dialog closes.
            LoadIntroScene();

            LeanTween.delayedCall(0.1f, delegate ()
            {
				SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                userInterfaceScene.ShowFriendRestaurantWithID(friendId);
            });

            SCEventManager.Instance.SendVisitOtherRestaurentEvents(2);

            base.CloseDialog();
        }
    }
	
	/// <summary>
	/// Builds a request shaped as user_id: {id} and friends: [{id, item_state, type, count 1}]. The
	/// sender's Facebook ID is included only when the recipient ID is a Facebook friend. Bot
	/// recipients get only the local update and event, not the server request. Achievements are
	/// posted either way.
	/// </summary>
	void OnSendThankyouGiftToHelperTapped(int inIndex)
	{
        //Sending Gift to Helper
        Dictionary<string, object> doc = new Dictionary<string, object>();
        Dictionary<string, object> tempDoc = new Dictionary<string, object>();
        Dictionary<string, object> friendDoc = new Dictionary<string, object>();

        SCUserFaceBookInfo userFBInfo = SCUserDetailsManager.Instance.GetFaceBookInfoOfUser();
		string giftedUserFBId = string.Empty;
		int type = 1;

		// On any tab other than helpers the recipient ID stays empty and the type stays 1.
		if (mSelectChefCircleTabType == ChefCircleTabType.eChefCircleSceneTabTypeHelpers)
		{
			type = 2;
			SCFriendInfo friendInfo = mHelpersInfo[inIndex];
			if (friendInfo.mIsFBFriend == true)
			{
				giftedUserFBId = friendInfo.mFriendFBID;
			}
			else
			{
                giftedUserFBId = friendInfo.mFriendUniqueID;
            }
        }

        bool isFBFriend = SCFriendInfoManager.Instance.CheckIsFBFriendForId(giftedUserFBId);

        if (isFBFriend)
        {
            tempDoc.Add("id", userFBInfo.mFaceBookID);            
        }
        else
        {
            tempDoc.Add("id", string.Empty);
        }

        doc.Add("user_id", tempDoc);

        friendDoc.Add("id",giftedUserFBId);
        friendDoc.Add("item_state", 2);

        friendDoc.Add("type", type);
        friendDoc.Add("count",1);

        List < Dictionary<string, object> > tempList = new List<Dictionary<string, object> >();
        tempList.Add(friendDoc);

        doc.Add("friends", tempList);

        if (!SCBotConfigManager.Instance().CheckIsBotId(giftedUserFBId))
        {
            SCEventManager.Instance.SendSocialGiftSentRecievedEvents(true);
            GiftSentToHelper(inIndex);

            SCFriendInfoManager.Instance.SendGiftToFriend(doc);
        }
        else
        {
            SCEventManager.Instance.SendSocialGiftSentRecievedEvents(true, false, true);
            GiftSentToHelper(inIndex);
        }

		//send gift to helper achievement
		SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCTheSocialButterfly_I, 1, true);
		SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCTheSocialButterfly_II, 1, true);
		SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCTheSocialButterfly_III, 1, true);
	}
	
	/// <summary>
	/// When the preference requires it and the player is above level 5, a first tap arms the
	/// confirmation and animates the profile image, and a second tap on the same index visits.
	/// Example: tap 3 arms 3; tap 4 re-arms on 4; tap 4 again visits. Otherwise one tap visits at
	/// once.
	/// </summary>
	public void OnListItemTapEnded(int inIndex, SocialPanelItem panelItem, GameObject tabSelected)
    {
        int currentLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();

        if (PlayerPrefsManager.Instance().GetDoubleTapRequirementForPlayer() && currentLevel > 5)
        {
            if (mHasTappedOnce && inIndex == mTappedIndex)
            {
                mHasTappedOnce = false;
                mTappedIndex = -1;

                if (tabSelected == mFriendsListObject)
                {
                    OnTappedVisitFriendAtIndex(inIndex);
                    return;
                }
                else if (tabSelected == mAdmirersListObject)
                {
                    OnTappedVisitAdmirerAtIndex(inIndex);
                    return;
                }
				else if (tabSelected == mHelpersListObject)
				{
					OnTappedVisitHelperAtIndex(inIndex);
					return;
				}

                // A tabSelected that matches no list clears the pending tap and does nothing else.
                return;
            }

            mHasTappedOnce = true;
            mTappedIndex = inIndex;

            // Stops the guide animation on the previously armed cell before arming this one.
            if (mProfilePicAnimHolder != null)
            {
                mProfilePicAnimHolder.RemoveAllAnimations();
            }

            SCUtilities.ShowFlyingTextForObject(panelItem.mProfileImage.gameObject, "TAP_TO_CONFIRM", true);
            AnimationManager.Instance().LoadGuideAnimationForElement(panelItem.mProfileImage.gameObject,
                "guide/button_resize_anim");
            mProfilePicAnimHolder = panelItem.mProfileImage.gameObject;

            return;
        }

        if (tabSelected == mFriendsListObject)
        {
            OnTappedVisitFriendAtIndex(inIndex);
        }
        else if (tabSelected == mAdmirersListObject)
        {
            OnTappedVisitAdmirerAtIndex(inIndex);
        }
		else if (tabSelected == mHelpersListObject)
		{
			OnTappedVisitHelperAtIndex(inIndex);
		}
    }

    /// <summary>
    /// Uses the same drag and velocity guard as friend visits, plus a bounds check. The restaurant
    /// load is scheduled only for a non-empty game ID, but the visit event and close happen in both
    /// cases.
    /// </summary>
    void OnTappedVisitAdmirerAtIndex(int inIndex)
    {
		LoopHorizontalScrollRect source = mAdmirersListObject.GetComponent<LoopHorizontalScrollRect>();

        if (!source.GetIsOnDrag() && source.velocity.x < 0.1f && source.velocity.x > -0.1f)
        {   
            if (inIndex < 0 || inIndex >= mAdmirersInfo.Count) { return; }

            SCPlayerInfo playerInfo = mAdmirersInfo[inIndex];
            string newProfileName = string.Empty;
            if (newProfileName.Length == 0)
            {
                newProfileName = playerInfo.GetRestaurantName();
            }

            SCUserStateManager.Instance.SetVisitSource(SCFriendVisitSource.eSCFriendVisitSourceChefCircle);
            SCUserStateManager.Instance.SetVisitSourceSubValue((int)ChefCircleTabType.eChefCircleSceneTabTypeAdmirers);

            if (playerInfo.GetGameID().Length > 0)
            {
                SCUserStateManager.Instance.SetFriendName(newProfileName);

                LoadIntroScene();

                // The closure captures playerInfo and reads its game ID when the 0.1 s delay ends.
                LeanTween.delayedCall(0.1f, delegate ()
                    {
						SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                        userInterfaceScene.ShowFriendRestaurantWithID(playerInfo.GetGameID());
                    });
            }

            SCEventManager.Instance.SendVisitOtherRestaurentEvents(2);

            base.CloseDialog();
        }
    }
	
	/// <summary>
	/// Uses the same drag and velocity guard as the other visits. It logs a recent-help-tab event,
	/// records the helpers tab as visit source, and schedules the helper's restaurant after 0.1 s.
	/// </summary>
	void OnTappedVisitHelperAtIndex(int inIndex)
	{
		LoopHorizontalScrollRect source = mHelpersListObject.GetComponent<LoopHorizontalScrollRect>();

		if (!source.GetIsOnDrag() && source.velocity.x < 0.1f && source.velocity.x > -0.1f)
		{
			SCFriendInfo friendInfo = mHelpersInfo[inIndex];
			string friendId = friendInfo.mFriendUniqueID;

            SCEventManager.Instance.SendRecentHelpTabEvent(2);

            SCUserStateManager.Instance.SetVisitSource(SCFriendVisitSource.eSCFriendVisitSourceChefCircle);
			SCUserStateManager.Instance.SetVisitSourceSubValue((int)ChefCircleTabType.eChefCircleSceneTabTypeHelpers);

			LoadIntroScene();

			LeanTween.delayedCall(0.1f, delegate ()
			                      {
				SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
				userInterfaceScene.ShowFriendRestaurantWithID(friendId);		
			});

            SCEventManager.Instance.SendVisitOtherRestaurentEvents(2);

			base.CloseDialog();
		}
	}
    #endregion

    #region gift_actions

    /// <summary>
    /// When GetDayDifference reports any difference between the stored gift day and the current
    /// time, stores the current time and resets the daily gift count to 0.
    /// </summary>
    public void CheckAndUpdateCurrentDate()
    {
        double currentDateFromLocal = SCUserDetailsManager.Instance.GetChefCircleGiftDay();
        double currentSvrTime = SCGameTimeManager.Instance().GetCurrentTime();

        int dayDiff = SCUtilities.GetDayDifference(currentDateFromLocal, currentSvrTime);
        if (dayDiff != 0)
        {
            SCUserDetailsManager.Instance.SetChefCircleGiftDay(currentSvrTime);
            SCUserDetailsManager.Instance.SetChefCircleGiftCount(0);
        }
    }

    /// <summary>
    /// Performs the same day rollover as CheckAndUpdateCurrentDate, and on a rollover reports the
    /// limit as not reached. On the same day the limit is reached when the count is at or above the
    /// maximum. Example: maximum 11 and 11 gifts sent gives true.
    /// </summary>
    bool IsMaxLimitToSendGiftReached()
    {
        bool bIsMaxLimitReached = false;

        int maxSendGiftLimitCount = SCGameVariablesConfigManager.Instance().GetChefCircleGiftMaxCountPerDay();
        int currentSendGiftCount = SCUserDetailsManager.Instance.GetChefCircleGiftCount();
        double currentDateFromLocal = SCUserDetailsManager.Instance.GetChefCircleGiftDay();
        double currentSvrTime = SCGameTimeManager.Instance().GetCurrentTime();

        int facebookFriendCount = SCFriendInfoManager.Instance.GetFacebookFriendCount();
        int sendFriendLimit = SCGameVariablesConfigManager.Instance().GetChefCircleSendGiftLimitForFriendCount(facebookFriendCount);
        if (sendFriendLimit > 0)
        {
            maxSendGiftLimitCount = sendFriendLimit;
        }

        if (SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.eSendGiftSlots))
        {
            int vipBenefit = SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.eSendGiftSlots);
            maxSendGiftLimitCount = maxSendGiftLimitCount + vipBenefit;
        }

        int dayDiff = SCUtilities.GetDayDifference(currentDateFromLocal, currentSvrTime);

		if(dayDiff != 0)
		{
			SCUserDetailsManager.Instance.SetChefCircleGiftDay(currentSvrTime);
			SCUserDetailsManager.Instance.SetChefCircleGiftCount(0);
		}
		else
		{
			if(maxSendGiftLimitCount <= currentSendGiftCount)
			{
				bIsMaxLimitReached = true;
			}
		}

        return bIsMaxLimitReached;
    }

    /// <summary>
    /// The recipient ID is filled only while the friends tab is selected. A Facebook friend is
    /// addressed by Facebook ID, anyone else by unique ID. The local update runs before the server
    /// request; bot IDs skip the request entirely.
    /// </summary>
    public void SendGiftToFriend(int inIndex)
    {
        Dictionary<string, object> doc = new Dictionary<string, object>();
        Dictionary<string, object> tempDoc = new Dictionary<string, object>();
        Dictionary<string, object> friendDoc = new Dictionary<string, object>();

        SCUserFaceBookInfo userFBInfo = SCUserDetailsManager.Instance.GetFaceBookInfoOfUser();
        string giftedUserFBId = string.Empty;
		int type = 1;

		if (mSelectChefCircleTabType == ChefCircleTabType.eChefCircleSceneTabTypeFriends)
		{
			SCFriendInfo friendInfo = mFriendsInfo[inIndex];
			if (friendInfo.mIsFBFriend == true)
			{
				giftedUserFBId = friendInfo.mFriendFBID;
			}
			else
			{
                giftedUserFBId = friendInfo.mFriendUniqueID;
            }	
		}

        bool isFBFriend = SCFriendInfoManager.Instance.CheckIsFBFriendForId(giftedUserFBId);

        if (isFBFriend)
        {
            tempDoc.Add("id", userFBInfo.mFaceBookID);            
        }
        else
        {
            tempDoc.Add("id", string.Empty);
        }

        doc.Add("user_id", tempDoc);

        friendDoc.Add("id",giftedUserFBId);
        friendDoc.Add("item_state", 2);
		friendDoc.Add("type",type);
        friendDoc.Add("count",1);

        List < Dictionary<string, object> > tempList = new List<Dictionary<string, object> >();
        tempList.Add(friendDoc);

        doc.Add("friends", tempList);

        if (!SCBotConfigManager.Instance().CheckIsBotId(giftedUserFBId))
        {
            SCEventManager.Instance.SendSocialGiftSentRecievedEvents(true);
            GiftSentToFriend(inIndex);

            SCFriendInfoManager.Instance.SendGiftToFriend(doc);
        }
        else
        {
            SCEventManager.Instance.SendSocialGiftSentRecievedEvents(true, false, true);
            GiftSentToFriend(inIndex);
        }

		//send gift achievement
		SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCTheSocialButterfly_I, 1, true);
		SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCTheSocialButterfly_II, 1, true);
		SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCTheSocialButterfly_III, 1, true);
    }

    /// <summary>
    /// Shows the gift popup and raises the daily count. It then refreshes the friends tab text and
    /// stores the send time for bots. Finally it adds the recipient ID to the gift-sent list and
    /// redraws the visible cells.
    /// </summary>
    public void GiftSentToFriend(int inIndex)
    {
        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowNotificationPopupUI("gft_frd", 0, 0.0f);

		string giftedUserFBId = string.Empty;
		if (mSelectChefCircleTabType == ChefCircleTabType.eChefCircleSceneTabTypeFriends)
		{
			SCFriendInfo friendInfo = mFriendsInfo[inIndex];
			if (friendInfo.mIsFBFriend == true)
			{
				giftedUserFBId = friendInfo.mFriendFBID;
			}
			else
			{
                giftedUserFBId = friendInfo.mFriendUniqueID;
            }     
		}

        // The count is incremented here, so every path that sends a friend gift, including the
        // paid one, counts toward the day.
        SCUserDetailsManager.Instance.SetChefCircleGiftCount(SCUserDetailsManager.Instance.GetChefCircleGiftCount() + 1);
		UpdateFriendsTab();

        // Update bot info
        if (SCBotConfigManager.Instance().CheckIsBotId(giftedUserFBId))
        {
            SCBotInfoManager.Instance.SetGiftSentToBotTime(giftedUserFBId, SCGameTimeManager.Instance().GetCurrentTime());
        }

        SCUserDetailsManager.Instance.AddFriendIdToGiftSentList(giftedUserFBId);

        RefreshFriendsList(inIndex);
    }

    /// <summary>
    /// Redraws the visible friend cells, so FillFriendListItemAtIndex re-evaluates their send
    /// state; the index argument is not needed for this.
    /// </summary>
    void RefreshFriendsList(int inIndex)
    {
        if (mFriendsListObject != null)
        {
			LoopHorizontalScrollRect loopHorizontalScrollRect = mFriendsListObject.GetComponent<LoopHorizontalScrollRect>();
            if (loopHorizontalScrollRect != null)
            {
                loopHorizontalScrollRect.RefreshCells();
            }
        }
    }

    /// <summary>
    /// Prepares the paid-gift panel for one friend. The gift button's listener is replaced, so it
    /// targets only this index. The photo comes from Facebook or Game Center when available; bots
    /// get a fixed image, and other friends without a photo get the default one.
    /// </summary>
    public void ShowMaxLimitToSendGiftReached(int inIndex)
    {
        // Fill In Gift3 UI info
        SCFriendInfo friendInfo = mFriendsInfo[inIndex];

		mGiftMoreUIGiftButton.onClick.RemoveAllListeners();
		mGiftMoreUIGiftButton.onClick.AddListener(() => { OnGiftMoreUISendGiftTapped(inIndex); } );

        // Concatenating with an empty string turns the configured cash cost into text.
        GameObject_Ext.SetText(mGiftMoreUICashText, "" + SCGameVariablesConfigManager.Instance().GetChefCircleCashSpentToSendGift());
		DynamicTextImage.AddDynamicTextImageToText(mGiftMoreUINameText, 1, false);
		GameObject_Ext.SetText(mGiftMoreUINameText, friendInfo.mFriendName);

        Sprite profilePhotoSprite = null;
        if (friendInfo.mFriendUniqueID != null)
        {
            if (friendInfo.mIsFBFriend)
            {
                profilePhotoSprite = CFacebookHandler.SharedManager().GetProfilePictureSpriteFromID(friendInfo.mFriendFBID);
                UIUtilities.FillImage(mGiftMoreUIProfilePane, "assets/images/ui_graphics/common/chef_blue_panel.png", null, "gen_texture/", true);
            }
            else if (friendInfo.mIsGCFriend)
            {
                profilePhotoSprite = SCGameCenterManager.Instance.GetPlayerPhotoSpriteFromID(friendInfo.mFriendGCID);
                UIUtilities.FillImage(mGiftMoreUIProfilePane, "assets/images/ui_graphics/common/chef_blue_panel.png", null, "gen_texture/", true);
            }
            else
            {
                UIUtilities.FillImage(mGiftMoreUIProfilePane, "assets/images/ui_graphics/common/chef_white_panel.png", null, "gen_texture/", true);
            }
        }
        else
        {
            UIUtilities.FillImage(mGiftMoreUIProfilePane, "assets/images/ui_graphics/common/chef_white_panel.png", null, "gen_texture/", true);
        }

        if (!SCBotConfigManager.Instance().CheckIsBotId(friendInfo.mFriendUniqueID))
        {
            if (profilePhotoSprite != null)
            {
                mGiftMoreUIProfileImage.sprite = profilePhotoSprite;
            }
            else
            {
                UIUtilities.FillImage(mGiftMoreUIProfileImage, "assets/images/ui_graphics/social_scene/default_photo.png", null, "gen_texture/", true);
            }
        }
        else
        {
            UIUtilities.FillImage(mGiftMoreUIProfileImage, "assets/images/ui_graphics/social_scene/gusteau.png", null, "gen_texture/", true);
        }

        mGiftMoreUIObject.SetActive(true);
    }
	
	/// <summary>
	/// Records the thank-you only when the helpers tab is selected. It adds the helper's unique ID
	/// to the helper gift-sent list, logs the event, and redraws the helper cells so the thank-you
	/// button is replaced by the done image.
	/// </summary>
	private void GiftSentToHelper(int inIndex)
	{
		SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowNotificationPopupUI("gft_frd", 0, 0.0f);
		
		string giftedUserFBId = string.Empty;
        if (mSelectChefCircleTabType == ChefCircleTabType.eChefCircleSceneTabTypeHelpers)
		{
			SCFriendInfo friendInfo = mHelpersInfo[inIndex];
            giftedUserFBId = friendInfo.mFriendUniqueID;
			
			SCUserDetailsManager.Instance.AddHelperIdToGiftSentList(giftedUserFBId);
			
			SCEventManager.Instance.SendRecentHelpTabEvent(1);
			RefreshHelpersList(inIndex);
		}
	}
	
	void RefreshHelpersList(int inIndex)
	{
		if (mHelpersListObject != null)
		{
			LoopHorizontalScrollRect loopHorizontalScrollRect = mHelpersListObject.GetComponent<LoopHorizontalScrollRect>();
			if (loopHorizontalScrollRect != null)
			{
				loopHorizontalScrollRect.RefreshCells();
			}
		}
	}

    /// <summary>
    /// Checks membership in the snapshot taken in SetupScene, so likes recorded after the dialog
    /// opened are not seen.
    /// </summary>
    bool HasPlayerLikedPreviously(string inGameID)
    {
        return mPreviouslyLikedPlayerGameIDs.Contains(inGameID);
    }

#endregion
	
	/// <summary>
	/// Disables the arrow's own Image so only the tutorial animation shows, then rotates it 180
	/// degrees about the z axis.
	/// </summary>
	public void ShowListElementArrowHighlight()
	{
		mArrowObject.SetActive(true);
		
		if (mArrowObject.GetComponent<Image>() != null)
		{
			mArrowObject.GetComponent<Image>().enabled = false;
		}
		
		AnimationManager.Instance().LoadAnimationForElement(mArrowObject, "ui/tutorial_arrow_anim");
		mArrowObject.transform.localRotation = Quaternion.AngleAxis(180.0f, Vector3.forward);
    }
	
	public void HideListElementArrowHighlight()
	{
		mArrowObject.SetActive(false);
		mArrowObject.RemoveAllAnimations();
	}

    #region external_invoke
    
    /// <summary>
    /// Labels the invite button with the invite text when a Facebook session is open, and with the
    /// login prompt otherwise.
    /// </summary>
    public void UpdateFacebookLoginButtonStatus()
    {
        if(CFacebookHandler.SharedManager().IsSessionOpen() == true)
        {
			GameObject_Ext.SetText(mInviteFriendText, CLocalizationManager.Instance().GetLocalizedStringForKey("CC_CONTROLS_01_NEW"));
        }
        else
        {
			GameObject_Ext.SetText(mInviteFriendText, CLocalizationManager.Instance().GetLocalizedStringForKey("LOGIN_TO_FB"));
        }
    }

    /// <summary>
    /// The login bonus is granted only the first time, guarded by the stored logged-in flag. The
    /// dialog uses the first matching collectible's entity ID, or 0 when none exists, and the
    /// configured cash reward. Friends are fetched 0.3 s later.
    /// </summary>
    public void FacebookLoginDidComplete()
    {
        UpdateFacebookLoginButtonStatus();

        if (!SCUserDetailsManager.Instance.GetIsLoggedInToFB())
        {
            SCUserDetailsManager.Instance.SetIsLoggedInToFB(true);

            List<SCGameEntity> collectibleList = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeCollectible, 0x7);
            int friendEntityId = 0;
            if (collectibleList.Count > 0)
            {
                SCGameEntity colletibleEntity = collectibleList[0];

                if (colletibleEntity != null) { friendEntityId = (int)colletibleEntity.GetEntityID(); }                   
            }

			var uiScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
			uiScene.ShowFBLoginBonusText(true);

			int cashReward = (int)SCFestiveRewardConfigManager.Instance.GetFBLoginCashRewardCount();
			uiScene.ShowCollectibleCollectedDialog((uint)friendEntityId, cashReward, false, false, 3);

			SCEventManager.Instance.SendFacebookLoginEvents(1);
        }

        // Invoke looks the method up by name, so renaming GetFriendsInfo breaks this call without
        // a compile error.
        Invoke("GetFriendsInfo", 0.3f);
    }

    /// <summary>
    /// Starts a server fetch and reloads the list at once from what the manager already holds;
    /// GetFriendsCompleted reloads it again when the fetch reports back.
    /// </summary>
    void GetFriendsInfo()
    {
		SCFriendInfoManager.Instance.GetFriendInfoFromServer(false);

        UpdateFriendInfo(true);
    }

    /// <summary>
    /// Reloading replaces the backing list, then updates the scroll view's totalCount before
    /// redrawing, so cell indexes stay within the new list. The friends tab text is refreshed only
    /// while that tab is selected.
    /// </summary>
    public void UpdateFriendInfo(bool shouldReloadFriend)
    {
        if (shouldReloadFriend)
        {
            FillFriendsInfo();
            LoopHorizontalScrollRect loopHorizontalScrollRect = mFriendsListObject.GetComponent<LoopHorizontalScrollRect>();
            if(loopHorizontalScrollRect != null)
            {
                loopHorizontalScrollRect.totalCount = mFriendsInfo.Count;
                loopHorizontalScrollRect.RefreshCells();
            }
        }

		if (mSelectChefCircleTabType == ChefCircleTabType.eChefCircleSceneTabTypeFriends)
        {
            UpdateFriendsTab();
        }
    }

    /// <summary>
    /// Reloads the friends list, then sends an event with the new friend count.
    /// </summary>
    public void GetFriendsCompleted()
    {
        UpdateFriendInfo(true);
		
		SCEventManager.Instance.SendSocialAddFriendEvent(mFriendsInfo.Count);
    }

    public void SendOrRequestGiftCompleted()
    {
    }

    public void GetRequestOrGiftFromFriendCompleted()
    {
    }

	/// <summary>
	/// Shows the top menu again, which OnVisitRandomChefTapped hid before the random chef fetch.
	/// </summary>
	public void RandomChefFetchFailed()
    {
        SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
        userInterfaceScene.ShowTopMenu(true);
    }

    public void NotifyAcceptCompleted()
    {
    }

    public void NotifyAcceptFailed()
    {
    }

    #endregion
}

}

/*
 * Coordinates the game's Facebook features on top of CFacebookHandler and the network interface:
 * login, reward-link claiming, share rewards and Open Graph story publishing. Login and publish
 * calls store the caller's target and callback selectors in fields, hand this handler's own
 * methods to CFacebookHandler as callbacks, and forward the outcome to the stored selectors when
 * the flow ends. Reward ids that arrive before the game scene has finished loading wait in a
 * pending list. Once the scene is ready, a reward-info request is posted, and its response decides
 * whether a claim dialog or an error dialog appears. Each successful share adds its cash or
 * goodies amount to pending totals, and a single alert offers to claim them.
 */
using System;
using System.Collections.Generic;

namespace StarChef
{
public class SCFacebookHandler
{
    /// <summary>
    /// Starts with no stored callbacks, an empty last-requested reward id, an empty pending id
    /// list, an empty story info dictionary and zero pending share rewards, so the later
    /// string.Empty, Contains and null checks work without extra guards.
    /// </summary>
    public    SCFacebookHandler               ()
    {
        mOGStoryInfos                               = new Dictionary<string,object>();
        mFBRewardId                                 = string.Empty;
        mPendingFBRewardIds                         = new List<string>();
        mLoginTarget                                = null;
        mLoginDidCompleteSel                        = null;
        mLoginDidFailSel                            = null;
        mOGTarget                                   = null;
        mOGDidCompleteSel                           = null;
        mOGDidFailSel                               = null;
        mPendingFBShareRewardCash                   = 0;
        mPendingFBShareRewardGoodies                = 0;
        mFBShareRewardClaimDialogShown              = false;
	}
    
    /// <summary>
    /// Removes every network sector registered for this instance, so the network interface keeps no
    /// reference to it as a request target.
    /// </summary>
    ~SCFacebookHandler              ()
    {
		SCNetworkInterface.Instance ().RemoveAllSectorsForTarget (this);
    }
    
    /// <summary>
    /// Created eagerly by the static initializer, so every caller of Instance shares the same
    /// stored callbacks, pending reward ids and share totals.
    /// </summary>
    private     static  readonly    SCFacebookHandler       instance                            = new SCFacebookHandler();
    public      static              SCFacebookHandler       Instance                                   { get { return instance; } }

    /// <summary>
    /// Keys read from the Open Graph story info dictionary; OGPublishDidComplete reads the amount,
    /// source and story id with the indexer, plus the type when the amount is positive, so a
    /// publish that succeeds needs all of them present.
    /// </summary>
    public      static              string                  kSCFBOGShareRewardAmount            = "shr_rwd_amt";
    public      static              string                  kSCFBOGShareRewardType              = "shr_rwd_type";
    public      static              string                  kSCFBOGShareSource                  = "shr_src";
    public      static              string                  kSCFBOGShareItemID                  = "shr_itm_id";
    public      static              string                  kSCFBOGShareStoryID                 = "shr_sty_id";
    
    // FB Login Interface
    public      static              bool                    mFBLogingIn                         = false;

    // FB Reward
    protected                       string                  mFBRewardId;
    /// <summary>
    /// Reward ids that arrived while CanClaimFBReward was false, each held once;
    /// ClaimPendingFBRewards replays them later.
    /// </summary>
    protected                       List<string>            mPendingFBRewardIds;
    /// <summary>
    /// Running totals added to by successful shares; ClaimPendingFBShareRewards shows its alert
    /// while either total is above zero.
    /// </summary>
    protected                       int                     mPendingFBShareRewardCash;
    protected                       int                     mPendingFBShareRewardGoodies;
    /// <summary>
    /// Set once the share claim alert is shown, so ClaimPendingFBShareRewards shows nothing more
    /// until it is set back to false.
    /// </summary>
    protected                       bool                    mFBShareRewardClaimDialogShown;
    
    // FB Login
    protected                       System.Object           mLoginTarget;
    /// <summary>
    /// The login caller's selectors; they are forwarded to only when mLoginTarget is also non-null,
    /// even though the target itself is never called.
    /// </summary>
    protected                       Neuron.CSelectorWithParam mLoginDidCompleteSel;
    protected                       Neuron.CSelectorWithParam mLoginDidFailSel;

    // OG
    protected                       Dictionary<string,object> mOGStoryInfos;
    /// <summary>
    /// Kept across the login and permission round trips so the callbacks can call
    /// PublishOpenGraphStory again with the same arguments.
    /// </summary>
    protected                       System.Object           mOGTarget;
    protected                       Neuron.CSelectorWithParam mOGDidCompleteSel;
    protected                       Neuron.CSelectorWithParam mOGDidFailSel;

    protected                       string                  mProfileFacebookId;

    // FB Share Reward;
    public              void                    SetPendingFBShareRewardCash                 (int inVal)                                         { mPendingFBShareRewardCash = inVal; }
    public              int                     GetPendingFBShareRewardCash                 ()                                                  { return mPendingFBShareRewardCash; }
    public              void                    SetPendingFBShareRewardGoodies              (int inVal)                                         { mPendingFBShareRewardGoodies = inVal; }
    public              int                     GetPendingFBShareRewardGoodies              ()                                                  { return mPendingFBShareRewardGoodies; }
    public              void                    SetFBShareRewardClaimDialogShown            (bool inVal)                                        { mFBShareRewardClaimDialogShown = inVal; }
    public              bool                    IsFBShareRewardClaimDialogShown             ()                                                  { return mFBShareRewardClaimDialogShown; }
    
    // Profile Facebook
	public              void                    SetProfileFacebookId                        (string inFacebookId)                               { mProfileFacebookId = inFacebookId; }
	public              string                  GetProfileFacebookId                        ()                                                  { return mProfileFacebookId; }
    
    // FB Claiming
    private             bool                    CanShowFBRewardDialog                       (int inId)
    {
        // Returns false when there is no user interface scene, or when a claim dialog found under
        // its fixed tag already shows a reward with the same id; this keeps a second dialog from
        // opening for one reward.
        bool    aCanShow            = true;
        
        SCUserInterfaceScene    aUserIntScene   = SCUserInterfaceManager.Instance ().GetUserInterfaceScene ();
        if(aUserIntScene!=null)
        {
            FBRewardClaimDialog     aClaimDialog    = SceneHandler.Instance ().GetDialogScene<FBRewardClaimDialog> (30001);

            if (aClaimDialog != null && aClaimDialog.GetRewardInfo ().GetId () == inId)
                aCanShow = false;
        }
        else
        {
            aCanShow = false;
        }

        return aCanShow;
    }
    
    public              bool                    CanClaimFBReward                            ()
    {
        // Claims are allowed only when the game scene exists and reports that loading is complete;
        // until then ClaimFBReward adds the id to the pending list.
        bool    aCanClaim   = false;

        if (SCUserInterfaceManager.Instance () .GetGameScene () != null && SCUserInterfaceManager.Instance () .GetGameScene () .IsGameLoadingCompleted ())
            aCanClaim = true;

        return aCanClaim;
    }
    
    public              void                    ResetLoginInfos                             ()
    {
        // Runs at the end of every login flow that goes through OnLoginComplete or OnLoginFailure,
        // so a later flow cannot fire the previous caller's selectors.
        mLoginTarget                                = null;
        mLoginDidCompleteSel                        = null;
        mLoginDidFailSel                            = null;
    }

    public              void                    LoginWithReadPermissions                    (bool inAllowingUI, System.Object inTarget, Neuron.CSelectorWithParam inDidCompleteSel, Neuron.CSelectorWithParam inDidFailSel)
    {
        // Stores the caller's callbacks, then asks for the public profile and friends read
        // permissions. On success control goes to OnLoginComplete, which forwards to the stored
        // complete selector; on failure control goes straight to the caller's fail selector, not
        // through OnLoginFailure.
        mLoginTarget                                = inTarget;
        mLoginDidCompleteSel                        = inDidCompleteSel;
        mLoginDidFailSel                            = inDidFailSel;

        List<string>    aPermissions    = new List<string>();
        aPermissions.Add(CFacebookHandler.kFBPermissionPublicProfile);
        aPermissions.Add(CFacebookHandler.kFBPermissionUserFriends);
        CFacebookHandler.SharedManager().LoginWithReadPermissions(aPermissions, inTarget, new Neuron.CSelectorWithParam(OnLoginComplete), inDidFailSel);
    }

    public              void                    OnLoginComplete                             (System.Object inObject)
    {
        // Starts fetching the user's and app friends' info, forwards to the caller, sends the
        // Facebook user id as a user event when one is known, and then clears the login callbacks.
        SCFacebookFriend.Instance.FetchUserAndAppFriendInfos ();
        
        // Forward to target
        if (mLoginTarget != null && mLoginDidCompleteSel != null)
            mLoginDidCompleteSel.Invoke(inObject);
        
        // Send User event
        string facebookId = CFacebookHandler.SharedManager().GetUserID();
        // An empty id means no user is known, so no user event is sent.
        if (facebookId != string.Empty)
        {
            SegTar.STEUserEvent uEvent = new SegTar.STEUserEvent();
            uEvent.fbID = facebookId;
            SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SendUserEvent(uEvent);
        }
        
        ResetLoginInfos ();
    }

    public              void                    OnLoginFailure                              (System.Object inObject)
    {
        // Forwards the failure to the stored fail selector if one is set, then clears the login
        // callbacks.
        if (mLoginTarget != null && mLoginDidFailSel != null)
            mLoginDidFailSel.Invoke(inObject);
        
        ResetLoginInfos ();
    }
    
    public              void                    LoginDidComplete                            (System.Object inObject)
    {
		OnLoginComplete (inObject);

		// When the friends permission has not been granted, a read-permission request for it is
		// issued, and its result goes to the two handlers below.
		if (CFacebookHandler.SharedManager ().HasGrantedPermission (CFacebookHandler.kFBPermissionUserFriends))
			OnLoginComplete (inObject);
		else
		{
            List<string>    aPermissions    = new List<string>();
			aPermissions.Add(CFacebookHandler.kFBPermissionUserFriends);

            CFacebookHandler.SharedManager().RequestReadPermissions(aPermissions, this, new Neuron.CSelectorWithParam(UserFriendsReadPermissionRequestDidComplete), new Neuron.CSelectorWithParam(UserFriendsReadPermissionRequestDidFail));
        }
    }

    public              void                    LoginDidFail                                (System.Object inObject)
    {
        OnLoginFailure(inObject);
    }
    
    public              void                    UserFriendsReadPermissionRequestDidComplete (System.Object inObject)
    {
        OnLoginComplete (inObject);
    }

    public              void                    UserFriendsReadPermissionRequestDidFail     (System.Object inObject)
    {
        // A declined or failed friends permission request still counts as a login success while
        // the session stays open; only a closed session is reported as a login failure.
        if (CFacebookHandler.SharedManager ().IsSessionOpen ())
            OnLoginComplete (inObject);
        else
            OnLoginFailure (inObject);
    }
    
    public              bool                    HasValidFBRewardItems                       (SCRewardInfo inRwdInfo)
    {
        // Returns true only when the info is non-null, holds at least one item, and every item's
        // type is cash, coins, XP or goodies; a single item of any other type makes the whole
        // reward invalid. For example, [cash, coins] gives true, [cash, other] gives false at the
        // second item, and an empty list gives false.
        bool    aValidRwdItemsExist  = false;

        if (inRwdInfo != null)
        {
            List<SCRewardItemInfo>  aRewardItems        = inRwdInfo.GetRewardItemInfos ();
            if (aRewardItems.Count > 0)
            {
                aValidRwdItemsExist = true;
                
                foreach (SCRewardItemInfo aRwdItemInfo in aRewardItems)
                    if (aRwdItemInfo.GetRewardType () != (int) SCFBRewardType.eSCRewardTypeCash &&
                        aRwdItemInfo.GetRewardType () != (int) SCFBRewardType.eSCRewardTypeCoins &&
                        aRwdItemInfo.GetRewardType () != (int) SCFBRewardType.eSCRewardTypeXP    &&
                        aRwdItemInfo.GetRewardType () != (int) SCFBRewardType.eSCRewardTypeGoodies)
                    {
                        aValidRwdItemsExist = false;
                        break;
                    }
            }
        }

        return aValidRwdItemsExist;
    }

    public              List<string>            GetIcons                                    (SCRewardItemInfo inRwdItmInfo)
    {
        // Returns a list with one icon path for each of the four supported reward types; a null
        // item or any other type gives an empty list rather than null.
        List<string>    aIcons          = new List<string>();

        if (inRwdItmInfo != null)
        {
            switch ((SCFBRewardType) inRwdItmInfo.GetRewardType ())
            {
                case SCFBRewardType.eSCRewardTypeCash:
                    aIcons.Add("assets/images/ui_graphics/gameplay_scene/cash_icon.png");
                    break;
                          
                case SCFBRewardType.eSCRewardTypeCoins:
                    aIcons.Add("assets/images/ui_graphics/gameplay_scene/coin_icon.png");
                    break;
                          
                case SCFBRewardType.eSCRewardTypeXP:
                    aIcons.Add("assets/images/ui_graphics/gameplay_scene/xp_icon.png");
                    break;
                    
                case SCFBRewardType.eSCRewardTypeGoodies:
                    aIcons.Add("assets/images/ui_graphics/gameplay_scene/goodies_icon.png");
                    break;
                    
                default:
                    break;
            }
        }

        return aIcons;
    }
    
    public              void                    ClaimFBReward                               (string inId)
    {
        // When claiming is possible, a reward-info request is posted unless this id was the last
        // one requested, and the id is then removed from the pending list; otherwise the id is
        // queued once. For example, claiming "a" during loading queues it, ClaimPendingFBRewards
        // later posts for "a", and claiming "a" again posts nothing until a failed request clears
        // mFBRewardId.
        if (CanClaimFBReward ())
        {
            if (mFBRewardId != inId)
            {
                // Create rwd info request data packets.
                Dictionary<string,object> aPktData = new Dictionary<string,object>();
                aPktData.Add("rwd_id", inId);

                // Make rwd info request.
                SCNetworkInterface sNetInt  = SCNetworkInterface.Instance();
                sNetInt.PostRequest(aPktData, SC_MESSAGE_TYPE.SCM_FB_REWARD_INFO, this, null, new SCNetworkInterface.NetworkActionHandler (FBRewardInfoRequestDidComplete), new SCNetworkInterface.NetworkActionHandler (FBRewardInfoRequestDidFail));

                // Recorded after posting. FBRewardInfoRequestDidFail clears it so the same id can
                // be retried, while a successful response leaves it set, so repeat requests for
                // that id are blocked.
                mFBRewardId = inId;
            }
            
            // Removing the id here means a queued id leaves the pending list once claiming is
            // possible, even when no new request was posted because it matched mFBRewardId.
            if (mPendingFBRewardIds.Contains (inId))
                mPendingFBRewardIds.Remove (inId);
        }
        else if (!mPendingFBRewardIds.Contains (inId))
            mPendingFBRewardIds.Add (inId);
    }

    public              void                    ClaimPendingFBRewards                       ()
    {
        if (mPendingFBRewardIds != null)
        {
            // Loops over a copy because ClaimFBReward removes ids from mPendingFBRewardIds during
            // the loop; going through the live list by index would shift entries and skip some of
            // them.
            List<string>    aPendingIds     = new List<string>(mPendingFBRewardIds);
            for (int i = 0;i < aPendingIds.Count;i ++)
                ClaimFBReward (aPendingIds[i]);
        }
    }
    
    public              void                    ClaimPendingFBShareRewards                  ()
    {
        // Shows the share-success alert when any cash or goodies amount is pending, the alert has
        // not been shown yet and the game scene has finished loading; the pending amounts are not
        // changed here.
        if (GetPendingFBShareRewardCash () > 0 || GetPendingFBShareRewardGoodies () > 0)
        {
            if (IsFBShareRewardClaimDialogShown () == false &&
                SCUserInterfaceManager.Instance () .GetGameScene () != null         &&
                SCUserInterfaceManager.Instance () .GetGameScene () .IsGameLoadingCompleted ())
            {
                SCUtilities.ShowAlertDialogForString(   "FB_SHR_SUCCESS_HEAD",
                                                        CLocalizationManager.Instance().GetLocalizedStringForKey("FB_SHR_SUCCESS_DESC", string.Empty),
                                                        132,
                                                        "FB_SHR_CLAIM",
                                                        string.Empty);
                
                // Marking the alert as shown keeps repeated successful shares from stacking more
                // alerts.
                SetFBShareRewardClaimDialogShown(true);
            }
        }
    }
    
    // Handlers
    public              void                    FBRewardInfoRequestDidStart                 (System.Object inObject)
    {
    }

    public              void                    FBRewardInfoRequestDidComplete              (System.Object inObject)
    {
        // Processing continues only when the response has message_type, its message_data has
        // status, the status is 301, the type is SCR_FB_REWARD_INFO and rwd_inf is present; in
        // every other case the method returns without doing anything.
        Dictionary<string,object> aPktData	= inObject as Dictionary<string,object>;

        if (aPktData.ContainsKey("message_type"))
        {
            int aMsgType    = 0;
            aMsgType        = Convert.ToInt32(aPktData["message_type"]);

            Dictionary<string,object>   aMsgData    = aPktData["message_data"] as Dictionary<string,object>;

            if (aMsgData.ContainsKey("status"))
            {
                int aStatus = 0;
                aStatus     = Convert.ToInt32(aMsgData["status"]);

                if (aStatus == 301)
                {
                    switch ((SC_MESSAGE_TYPE) aMsgType)
                    {
                        case SC_MESSAGE_TYPE.SCR_FB_REWARD_INFO:
                        {
                            // Process parsed packet.
                            if (aMsgData.ContainsKey("rwd_inf"))
                            {
                                // Parse for Reward Info
                                Dictionary<string,object>   aRwdInfoData = aMsgData["rwd_inf"] as Dictionary<string,object>;
                                SCRewardInfo    aRwdInfo = new SCRewardInfo();
                                aRwdInfo.LoadFromJson(aRwdInfoData);

                                // Rewards that already have a dialog open, or whose item types
                                // fall outside the four supported ones, show nothing at all.
                                if (CanShowFBRewardDialog (aRwdInfo.GetId ()))
                                {
                                    // Give info to UI Interface
                                    SCUserFBRewardInfo  aFBRwdInfo          = SCUserDetailsManager.Instance.GetUserFBRewardInfoWithId(aRwdInfo.GetId());
                                    SCUserInterfaceScene    aUserIntScene   = SCUserInterfaceManager.Instance ().GetUserInterfaceScene ();
                                    if (HasValidFBRewardItems (aRwdInfo))
                                    {
                                        // The error dialog is chosen when the reward reports it
                                        // cannot be granted or the user's stored entry for this
                                        // reward has state 1; otherwise the claim dialog opens.
                                        if (!aRwdInfo.CanReward() || aFBRwdInfo.GetState () == 1)
                                        {
                                            aUserIntScene.ShowFBRewardErrorDialog(aRwdInfo);
                                        }
                                        else
                                        {
                                            aUserIntScene.ShowFBRewardClaimDialog(aRwdInfo);
                                        }
                                    }
                                }
                            }
                        }
                        break;

                        default:
                        break;
                    }
                }
            }
        }
    }

    public              void                    FBRewardInfoRequestDidFail                  (System.Object inObject)
    {
        // Clearing the last requested id lets ClaimFBReward post a request for the same reward
        // again after a failure.
        mFBRewardId = string.Empty;
    }
    
    public              void                    PostShareAchievements                       ()
    {
        // Posts a value of 1 with the true flag to each of the three share achievements after
        // every successful publish.
        SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCShareTheFun_I,    1, true);
        SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCShareTheFun_II,   1, true);
        SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCShareTheFun_III,  1, true);
    }
    
    public              int                     GetErrorCode                                (System.Object inObject)
    {
        int mErrorCode = 0;
        return mErrorCode;
    }

    // Open Graph Publishing
    public              void                    PublishOpenGraphStory                       (Dictionary<string,object> inInfos, System.Object inTarget, Neuron.CSelectorWithParam inDidCompleteSel, Neuron.CSelectorWithParam inDidFailSel)
    {
        // Stores every argument first so the login and permission callbacks can resume this same
        // publish. No open session leads to a login; an open session without publish rights leads
        // to a permission request; otherwise the story is published through the API.
        mOGStoryInfos       = inInfos;
        mOGTarget           = inTarget;
        mOGDidCompleteSel   = inDidCompleteSel;
        mOGDidFailSel       = inDidFailSel;

        // An empty info dictionary fails at once through OGPublishDidFail with a null result
        // object.
        if (inInfos.Count > 0)
        {
            if (CFacebookHandler.SharedManager().IsSessionOpen())
            {
                if (CFacebookHandler.SharedManager().CanPublishContents())
                {
                    CFacebookHandler.SharedManager().PublishOpenGraphStoryUsingAPI(inInfos, this, new Neuron.CSelectorWithParam(OGPublishDidComplete), new Neuron.CSelectorWithParam(OGPublishDidFail));
                }
                else
                {
                    List<string>    aPermissions = new List<string>();
                    aPermissions.Add(CFacebookHandler.kFBPermissionPublishActions);

                    CFacebookHandler.SharedManager().RequestPublishPermissions(aPermissions, this, new Neuron.CSelectorWithParam(OGRequestPublishPermissionsDidComplete), new Neuron.CSelectorWithParam(OGRequestPublishPermissionsDidFail));
                }
            }
            else
            {
                // The login callbacks point back at this handler, so OGLoginDidComplete and
                // OGLoginDidFail continue the publish instead of the caller receiving login
                // results.
                LoginWithReadPermissions(true, this, new Neuron.CSelectorWithParam(OGLoginDidComplete), new Neuron.CSelectorWithParam(OGLoginDidFail));
            }
        }
        else
        {
            OGPublishDidFail(null);
        }
    }

    public              void                    PublishOpenGraphStory                       ()
    {
        // Retries with the stored arguments. After ResetFBOGInfos the stored dictionary is empty,
        // so a call made after a success goes straight to OGPublishDidFail.
        PublishOpenGraphStory(mOGStoryInfos, mOGTarget, mOGDidCompleteSel, mOGDidFailSel);
    }
    
    public              void                    ResetFBOGInfos                              ()
    {
        // Called only after a successful publish; a failure leaves the stored infos and selectors
        // in place so the parameterless PublishOpenGraphStory can retry.
        mOGStoryInfos                               = new Dictionary<string,object>();
        mOGTarget                                   = null;
        mOGDidCompleteSel                           = null;
        mOGDidFailSel                               = null;
    }

    public              void                    OGPublishDidComplete                        (System.Object inObject)
    {
        // The source value is cast directly from object, so it must be stored in the dictionary as
        // a boxed SCFBOGShareSource; the numeric values go through Convert.ToInt32 and accept any
        // convertible type.
        int    aOGShareRwdAmt  = Convert.ToInt32(mOGStoryInfos[kSCFBOGShareRewardAmount]);
        SCFBOGShareSource   aOGShareSource  = (SCFBOGShareSource) mOGStoryInfos[kSCFBOGShareSource];
        int    aOGShareStyId   = Convert.ToInt32(mOGStoryInfos[kSCFBOGShareStoryID]);

        // For example, an amount of 50 with the cash type raises pending cash from 0 to 50, and
        // the claim alert may then appear; types other than cash and goodies add nothing but still
        // reach ClaimPendingFBShareRewards.
        if (aOGShareRwdAmt > 0)
        {
            int    aOGShareRwdType = Convert.ToInt32(mOGStoryInfos[kSCFBOGShareRewardType]);
            switch ((SCFBShareRewardType) aOGShareRwdType)
            {
                case SCFBShareRewardType.eSCFBShareRewardTypeCash:
                    SetPendingFBShareRewardCash(GetPendingFBShareRewardCash() + aOGShareRwdAmt);
                    break;
                    
                case SCFBShareRewardType.eSCFBShareRewardTypeGoodies:
                    SetPendingFBShareRewardGoodies(GetPendingFBShareRewardGoodies() + aOGShareRwdAmt);
                    break;
                    
                default:
                    break;
            }

            ClaimPendingFBShareRewards ();
        }
        
        // Each story id sends a fixed event code, the five chef-rank stories share one code, and
        // any story id not listed sends no event.
        switch ((eSCFBOGStory) aOGShareStyId)
        {
            case eSCFBOGStory.eSCFBOGStoryAddDishID:
			SCEventManager.Instance.SendFacebookOpenGraphShareEvent(6);
                break;
                
            case eSCFBOGStory.eSCFBOGStoryDiscoverRecipeID:
			SCEventManager.Instance.SendFacebookOpenGraphShareEvent(7);
                break;
                
            case eSCFBOGStory.eSCFBOGStoryExploreCuisineID:
			SCEventManager.Instance.SendFacebookOpenGraphShareEvent(8);
                break;
                
            case eSCFBOGStory.eSCFBOGStoryUnlockDecorID:
			SCEventManager.Instance.SendFacebookOpenGraphShareEvent(9);
                break;
                
            case eSCFBOGStory.eSCFBOGStoryUnlockApplianceID:
			SCEventManager.Instance.SendFacebookOpenGraphShareEvent(10);
                break;
                
            case eSCFBOGStory.eSCFBOGStoryReachLevelID:
			SCEventManager.Instance.SendFacebookOpenGraphShareEvent(1);
                break;
                
            case eSCFBOGStory.eSCFBOGStoryBecomeHeadChefID:
            case eSCFBOGStory.eSCFBOGStoryBecomeSousChefID:
            case eSCFBOGStory.eSCFBOGStoryBecomeStarChefID:
            case eSCFBOGStory.eSCFBOGStoryBecomeStationChefID:
            case eSCFBOGStory.eSCFBOGStoryBecomeExecutiveChefID:
			SCEventManager.Instance.SendFacebookOpenGraphShareEvent(2);
                break;
                
            default:
                break;
        }

        // A share from the star-up source records the current star rating and level with a true
        // flag and asks the user interface scene, if there is one, to check the share button
        // again.
        switch (aOGShareSource)
        {
            case SCFBOGShareSource.eSCFBOGShareSourceStarUp:
                
                int aLevelNum       = (int) SCUserDetailsManager.Instance.GetCurrentLevelNumber();
                int aStarRating     = (int) SCUserDetailsManager.Instance.GetStarRating();
                
                SCUserDetailsManager.Instance.SetFBStarUpShareInfos(aStarRating, aLevelNum, true);
                
                SCUserInterfaceScene    aUserIntScene   = SCUserInterfaceManager.Instance ().GetUserInterfaceScene ();
                if (aUserIntScene != null)
                    aUserIntScene.CheckAndShowFBShareButton(true);
                
                break;
                
            default:
                break;
        }

        // Forward to target
        if (mOGTarget != null && mOGDidCompleteSel != null)
            mOGDidCompleteSel.Invoke(inObject);
        
        // This must come after the forward because it sets the stored selectors to null; the infos
        // become an empty dictionary, not null.
        ResetFBOGInfos();
        
        PostShareAchievements();
    }

    public              void                    OGPublishDidFail                            (System.Object inObject)
    {
        // Shows a retry/cancel alert, sends a failure event for the story, records a failed
        // star-up share, and then forwards to the caller's fail selector. Unlike the success path
        // it checks keys with ContainsKey, so empty or partial infos only skip the event and
        // star-up steps.
        string    aFailHeadText   = CLocalizationManager.Instance().GetLocalizedStringForKey("FB_SHR_FAIL_HEAD",     string.Empty);
        string    aFailDescText   = CLocalizationManager.Instance().GetLocalizedStringForKey("FB_SHR_FAIL_DESC",     string.Empty);
        string    aFailCORetry    = CLocalizationManager.Instance().GetLocalizedStringForKey("RETRY_LATER",          string.Empty);
        string    aFailCOClose    = CLocalizationManager.Instance().GetLocalizedStringForKey("CANCEL",    string.Empty);
        
        SCUtilities.ShowAlertDialogForStringOKCancel(aFailHeadText,
                                                    aFailDescText,
                                                    163,
                                                    aFailCORetry,
                                                    aFailCOClose);
        
        if (mOGStoryInfos != null && mOGStoryInfos.ContainsKey (kSCFBOGShareStoryID))
        {
            int   aOGShareStyId   = Convert.ToInt32(mOGStoryInfos[kSCFBOGShareStoryID]);
            int   aErrorCode      = GetErrorCode(inObject);
            
            // Uses the same story-to-code mapping as OGPublishDidComplete, with the error code
            // added to each event.
            switch ((eSCFBOGStory) aOGShareStyId)
            {
                case eSCFBOGStory.eSCFBOGStoryAddDishID:
				SCEventManager.Instance.SendFacebookOpenGraphShareFAILEvent(6, aErrorCode);
                    break;
                    
                case eSCFBOGStory.eSCFBOGStoryDiscoverRecipeID:
				SCEventManager.Instance.SendFacebookOpenGraphShareFAILEvent(7, aErrorCode);
                    break;
                    
                case eSCFBOGStory.eSCFBOGStoryExploreCuisineID:
				SCEventManager.Instance.SendFacebookOpenGraphShareFAILEvent(8, aErrorCode);
                    break;
                    
                case eSCFBOGStory.eSCFBOGStoryUnlockDecorID:
				SCEventManager.Instance.SendFacebookOpenGraphShareFAILEvent(9, aErrorCode);
                    break;
                    
                case eSCFBOGStory.eSCFBOGStoryUnlockApplianceID:
				SCEventManager.Instance.SendFacebookOpenGraphShareFAILEvent(10, aErrorCode);
                    break;
                    
                case eSCFBOGStory.eSCFBOGStoryReachLevelID:
				SCEventManager.Instance.SendFacebookOpenGraphShareFAILEvent(1, aErrorCode);
                    break;
                    
                case eSCFBOGStory.eSCFBOGStoryBecomeHeadChefID:
                case eSCFBOGStory.eSCFBOGStoryBecomeSousChefID:
                case eSCFBOGStory.eSCFBOGStoryBecomeStarChefID:
                case eSCFBOGStory.eSCFBOGStoryBecomeStationChefID:
                case eSCFBOGStory.eSCFBOGStoryBecomeExecutiveChefID:
				SCEventManager.Instance.SendFacebookOpenGraphShareFAILEvent(2, aErrorCode);
                    break;
                    
                default:
                    break;
            }
        }
        
        if (mOGStoryInfos != null && mOGStoryInfos.ContainsKey (kSCFBOGShareSource))
        {
            SCFBOGShareSource   aOGShareSource  = (SCFBOGShareSource) mOGStoryInfos[kSCFBOGShareSource];
            
            switch (aOGShareSource)
            {
                case SCFBOGShareSource.eSCFBOGShareSourceStarUp:
                    
                    int aLevelNum       = (int) SCUserDetailsManager.Instance.GetCurrentLevelNumber();
                    int aStarRating     = (int) SCUserDetailsManager.Instance.GetStarRating();
                    
                    // Same as the success path except that the star-up share is recorded with a
                    // false flag.
                    SCUserDetailsManager.Instance.SetFBStarUpShareInfos(aStarRating, aLevelNum, false);
                    
                    SCUserInterfaceScene    aUserIntScene   = SCUserInterfaceManager.Instance ().GetUserInterfaceScene ();
                    if (aUserIntScene != null)
                        aUserIntScene.CheckAndShowFBShareButton(true);
                    
                    break;
                    
                default:
                    break;
            }
        }
        
        // Forward to target
        if (mOGTarget != null && mOGDidFailSel != null)
            mOGDidFailSel.Invoke(inObject);
    }
    
    public              void                    OGLoginDidComplete                          (System.Object inObject)
    {
        // After login, publishes at once if the publish permission is already granted, calling
        // PublishOpenGraphStory again with the stored arguments; otherwise that permission is
        // requested first.
        if (CFacebookHandler.SharedManager().HasGrantedPermission (CFacebookHandler.kFBPermissionPublishActions))
        {
            PublishOpenGraphStory(mOGStoryInfos, mOGTarget, mOGDidCompleteSel, mOGDidFailSel);
        }
        else
        {
            List<string>    aPermissions    = new List<string>();
            aPermissions.Add(CFacebookHandler.kFBPermissionPublishActions);

            CFacebookHandler.SharedManager().RequestPublishPermissions(aPermissions, this, new Neuron.CSelectorWithParam(OGRequestPublishPermissionsDidComplete), new Neuron.CSelectorWithParam(OGRequestPublishPermissionsDidFail));
        }
    }
    
    public              void                    OGLoginDidFail                              (System.Object inObject)
    {
        // A failed login is reported as a publish failure with no result object.
        OGPublishDidFail(null);
    }

    public              void                    OGRequestPublishPermissionsDidComplete      (System.Object inObject)
    {
        // A request that completes without the publish permission granted is treated as a publish
        // failure.
        if (CFacebookHandler.SharedManager().HasGrantedPermission(CFacebookHandler.kFBPermissionPublishActions))
            PublishOpenGraphStory(mOGStoryInfos, mOGTarget, mOGDidCompleteSel, mOGDidFailSel);
        else
            OGPublishDidFail(null);
    }

    public              void                    OGRequestPublishPermissionsDidFail          (System.Object inObject)
    {
        OGPublishDidFail(null);
    }
    
    public              void                    InterstitialAdDidClick                      (System.Object inObject)
    {
        // Reports a Facebook interstitial click with the current level number, or with
        // GetCurrentUserLevelNumber when the current user scene is not eSCUserSceneSelf.
        int aLevelNum = (int) SCUserDetailsManager.Instance.GetCurrentLevelNumber();
        if ((int) SCUserSceneManager.Instance().GetCurrentUserScene() != (int) SCUserSceneTag.eSCUserSceneSelf)
            aLevelNum = (int) SCUserDetailsManager.Instance.GetCurrentUserLevelNumber();
        SCEventManager.Instance.SendInterstitialAdsClickEvent((int) eSCInterstitialAd.eSCInterstitialAdFacebook, aLevelNum );
    }
}
}

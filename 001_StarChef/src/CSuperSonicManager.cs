/*
 * Wraps the IronSource SDK for rewarded video ads and connects its callbacks to the game's UI and
 * video-ad managers. Instance() lazily builds one GameObject that carries both the
 * IronSourceEvents component and this manager, and Unity's Start then runs Init, which sets the
 * user ID, initialises the SDK and subscribes the handlers. Availability callbacks update
 * mCanShowSuperSonicVideoAd and ask the terrain video TV to refresh. showSuperSonicVideoAd clears
 * the claimed flag, and the reward or show-failure handlers then raise the end dialog at most once
 * per show. SCUtilities.mDelayedBackSwitch is set while an ad runs and cleared when it ends,
 * closes, rewards or fails.
 */
using UnityEngine;
using System.Collections;
using System;
using StarChef;

public class CSuperSonicManager : MonoBehaviour {

	static private CSuperSonicManager s_globalRef = null;

	private bool mHasSuperSonicVideoAds;
	private bool mCanShowSuperSonicVideoAd;
	public bool mDidVideoAdEnd;
    bool mIsShowingSuperSonicVideoAd;
	bool mSuperSonicRewardClaimed;


    /// <summary>
    /// Lazily creates the singleton under the interface utility parent; the SDK event component is
    /// added on the same object so its callbacks have a host.
    /// </summary>
    public static CSuperSonicManager Instance()
    {
        if(s_globalRef == null)
        {
            GameObject go = InterfaceUtility.GetInterfaceUtilityParent();
            GameObject superSonicGO = new GameObject("CSuperSonicManager");
            superSonicGO.transform.parent = go.transform;
            superSonicGO.AddComponent<IronSourceEvents>();
            s_globalRef = superSonicGO.AddComponent<CSuperSonicManager>();
        }
        return s_globalRef;
    }  

	void Start()
	{
        Init();
	}

	public void Init(){

        mHasSuperSonicVideoAds = false;
		mCanShowSuperSonicVideoAd = false;

        IronSource.Agent.reportAppStarted();
        IronSourceConfig.Instance.setClientSideCallbacks(true);
		string lUUID = SCUIDManager.Instance.GetUIDFromStore();
        // An empty UID or "0" is sent to IronSource as the user ID "NewUser".
        if (string.IsNullOrEmpty(lUUID) || lUUID == "0")
        {
            lUUID = "NewUser";
        }

        // lUUID is your user ID.
        IronSource.Agent.setUserId(lUUID);
		IronSource.Agent.init (SCDefaults.kSuperSonicAppKey,IronSourceAdUnits.REWARDED_VIDEO,IronSourceAdUnits.INTERSTITIAL,IronSourceAdUnits.OFFERWALL);
        IronSource.Agent.init(SCDefaults.kSuperSonicAppKey);

		IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
		IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
		IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
		IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoShowFailEvent;
		IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += VideoAvailabilityChangedEvent;
		IronSourceEvents.onRewardedVideoAdStartedEvent += VideoStartEvent;
		IronSourceEvents.onRewardedVideoAdEndedEvent += VideoEndEvent;

        mIsShowingSuperSonicVideoAd = false;
	}

	public void onApplicationPause(bool inValue) {
		// The SDK is told about app pauses only while no ad is being shown by this manager.
		if (!mIsShowingSuperSonicVideoAd)
        {
            IronSource.Agent.onApplicationPause(inValue);
        }
	}

	public void CheckAndShowVideoAd()
	{
		// Nothing happens until the game scene exists and has finished loading, so availability
		// changes during loading do not touch the terrain TV.
		if (SCUserInterfaceManager.Instance().GetGameScene() != null && SCUserInterfaceManager.Instance().GetGameScene().IsGameLoadingCompleted() == true)
		{
			if (mCanShowSuperSonicVideoAd)
            {
                mHasSuperSonicVideoAds = true;
            }
			else
            {
                mHasSuperSonicVideoAds = false;
			}
			SCVideoAdManager.Instance.CheckAndShowVideoAdTVInTerrain();
		}
	}

    void VideoAvailabilityChangedEvent(bool canShowAd)
    {
        if (canShowAd)
        {
            mCanShowSuperSonicVideoAd = true;
        }
        else //(fail and unavailable cases)
        {
            mCanShowSuperSonicVideoAd = false;
        }
		// Every availability change, true or false, re-runs the check so the terrain TV matches
		// the new state.
		CheckAndShowVideoAd ();
    }

    //Not used, but keeping it in because maybe it is called in a normal flow also
    void RewardedVideoInitFailEvent(IronSourceError error)
    {
        SCVideoAdManager.Instance.HideVideoAdTVInTerrain();
		mIsShowingSuperSonicVideoAd = false;
    }

    void RewardedVideoAdOpenedEvent()
    {
        SCUtilities.mDelayedBackSwitch = true;
        SCUserDetailsManager.Instance.SetClaimVideoRewardType(eSCVideo.eSCVideoAdSuperSonic);
		mIsShowingSuperSonicVideoAd = false;
    }

	void RewardedVideoAdRewardedEvent(IronSourcePlacement ssp) {

		mIsShowingSuperSonicVideoAd = false;
		SCUtilities.mDelayedBackSwitch = false;
		// Only these two placement names produce a dialog and conversion event; any other
		// placement only resets the claim type below.
		if (ssp.getPlacementName().Equals ("DefaultRewardedVideo")) {
			// The claimed flag, cleared in showSuperSonicVideoAd, stops a second dialog for the
			// same show.
			if (!IsSuperSonicVideAdRewardAlreadyClaimed ()) {
				SetSuperSonicVideAdRewardAlreadyClaimed (true);
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowVideoAdEndDialog(4, true);
				SCEventManager.Instance.SendSuperSonicVideoConversionEvent ();
			}
		} else if (ssp.getPlacementName().Equals ("Store_UI_Goodies")) {
			if (!IsSuperSonicVideAdRewardAlreadyClaimed ()) {
				SetSuperSonicVideAdRewardAlreadyClaimed (true);
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowVideoAdEndDialog(4, true);
				SCEventManager.Instance.SendSuperSonicVideoConversionEvent ();
			}
		}
        SCUserDetailsManager.Instance.SetClaimVideoRewardType(eSCVideo.eSCVideoAdNone);
    }

    void RewardedVideoShowFailEvent(IronSourceError error)
    {
		SCUtilities.mDelayedBackSwitch = false;
		// Shares the claimed flag with the reward handler, so a failed show gets one failure
		// dialog (false) unless a result was already shown.
		if (!IsSuperSonicVideAdRewardAlreadyClaimed ()) {
			SetSuperSonicVideAdRewardAlreadyClaimed (true);
			SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().ShowVideoAdEndDialog (4, false);
		}

        SCUserDetailsManager.Instance.SetClaimVideoRewardType(eSCVideo.eSCVideoAdNone);
        mCanShowSuperSonicVideoAd = false;
        SCVideoAdManager.Instance.HideVideoAdTVInTerrain();
    }

    void RewardedVideoAdClosedEvent()
    {
        SCUtilities.mDelayedBackSwitch = false;
        SCUserDetailsManager.Instance.SetClaimVideoRewardType(eSCVideo.eSCVideoAdNone);
    }

    void VideoStartEvent()
    {
        SCUtilities.mDelayedBackSwitch = true;
    }

    void VideoEndEvent()
    {
        mDidVideoAdEnd = true;
        SCUtilities.mDelayedBackSwitch = false;
    }

    public bool isSuperSonicVideoAvaialbityChanged()
    {
        return mCanShowSuperSonicVideoAd;
    }

	public bool isSuperSonicVideoAdAvailable()
	{
		return (IronSource.Agent.isRewardedVideoAvailable ());
	}

	public bool IsSuperSonicVideAdRewardAlreadyClaimed()
	{
		return mSuperSonicRewardClaimed;
	}

	public void SetSuperSonicVideAdRewardAlreadyClaimed(bool claimed)
	{
		mSuperSonicRewardClaimed = claimed;
	}

	public void showSuperSonicVideoAd(string placementName)
	{
		// Resets the claim guard before showing, so the next reward or failure callback may show
		// its dialog.
		SetSuperSonicVideAdRewardAlreadyClaimed (false);
        mIsShowingSuperSonicVideoAd = true;
        SCUtilities.mDelayedBackSwitch = true;
        IronSource.Agent.showRewardedVideo(placementName);
	}

	//Not using this. would delay returning to app
    public IEnumerator ShowSuperSonicAdDelayed(string placementName)
    {
        yield return new WaitForSeconds(0.1f);
		IronSource.Agent.showRewardedVideo(placementName);
    }
}

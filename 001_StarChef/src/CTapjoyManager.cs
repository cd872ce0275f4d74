/*
 * Wraps the Tapjoy SDK as one Unity component that connects, keeps two placements loaded (rewarded
 * video and offer wall) and shows them on request. Start must run before any callback can reach
 * it, because it connects and subscribes every handler. HandleConnectSuccess then creates both
 * placements and requests their content. A failed request or a dismissed ad requests content
 * again, so each placement is reloaded for the next show. mAdType records which kind was last
 * shown, which the video-complete and currency-balance callbacks check before granting anything;
 * offer-wall currency is passed to SCTapjoyHandler and the same amount is then spent.
 */
using System;
using UnityEngine;
using StarChef;
using TapjoyUnity;

public class CTapjoyManager : MonoBehaviour
{
	/// <summary>
	/// The values 1, 2 and 4 are distinct bits, but mAdType is only ever assigned one value and
	/// compared for equality.
	/// </summary>
	enum TapjoyAd
	{
		eTapjoyAdNone		= 0,
		eTapjoyAdVideo		= 1,
		eTapjoyAdOffers		= 2,
		eTapjoyAdFullscreen = 4,
	};
	
	/// <summary>
	/// Static, so a placement created once is reused by any later instance: HandleConnectSuccess
	/// only creates it while it is null.
	/// </summary>
	public static TapjoyUnity.TJPlacement mOfferWallPlacement;
	
	/// <summary>
	/// Set to None in Awake, to Video by ShowVideoAd and to Offers by ShowOffers; no shown code
	/// resets it after a show.
	/// </summary>
	CTapjoyManager.TapjoyAd mAdType;
	
	/// <summary>
	/// Empty until Awake assigns it, so name comparisons before Awake match nothing.
	/// </summary>
	string mOfferWallPlacementName = string.Empty;
	string mPlacementName = "video_ad_1";
	
	TapjoyUnity.TJPlacement mDirectPlayPlacement;
	
	/// <summary>
	/// Set true when either placement's request succeeds with content, so it means at least one is
	/// loaded; only a video dismiss clears it.
	/// </summary>
	bool mIsContentReadyForPlacement = false;
	bool mIsVideoContentAvailable = false;
	
	private static CTapjoyManager s_globalRef = null;
	
	int mVideoAdRewardAmount = 0;	

	/// <summary>
	/// Creates the GameObject lazily; Unity runs Awake inside AddComponent, which also stores the
	/// reference, and a later instance's Awake replaces it.
	/// </summary>
	public static CTapjoyManager Instance()
	{
		if (s_globalRef == null) {
			GameObject go = new GameObject("CTapjoyManager");
			s_globalRef = go.AddComponent<CTapjoyManager>();
		}
		return s_globalRef;
	}
	
	public bool IsContentReadyForPlacement()
	{
		return mIsContentReadyForPlacement;
	}
	
	void Awake()
	{
		s_globalRef = this;

	    mOfferWallPlacementName = "offerwall_android";
		
	    mAdType = CTapjoyManager.TapjoyAd.eTapjoyAdNone;
	}
		
	public void Start()
	{
		
		// Only the connect call is guarded: after an exception is logged, the handlers below are
		// still subscribed.
		try
		{
		
			if(!Tapjoy.IsConnected)
			{
				Tapjoy.Connect("YOUR_TAPJOY_SDK_KEY");
			}
			
		}
		catch
		{
			DebugLog.Log("Tapjoy Exception");
		}
		
	    //Add delegates to events
	    Tapjoy.OnConnectSuccess 	+= HandleConnectSuccess;
	    // OnDestroy removes exactly these handlers; keep both lists in step, since these are
	    // static SDK events that would otherwise keep calling a destroyed component.
	    Tapjoy.OnConnectFailure 	+= HandleConnectFailure;
		Tapjoy.OnVideoStart			+= HandleVideoStart;
		Tapjoy.OnVideoError			+= HandleVideoError;
		Tapjoy.OnVideoComplete		+= HandleVideoComplete;
		
	    TJPlacement.OnRequestSuccess   += HandlePlacementRequestSuccess;
	    TJPlacement.OnRequestFailure   += HandlePlacementRequestFailure;
	    TJPlacement.OnContentReady     += HandlePlacementContentReady;
	    TJPlacement.OnContentShow      += HandlePlacementContentShow;
	    TJPlacement.OnContentDismiss   += HandlePlacementContentDismiss;
	    TJPlacement.OnPurchaseRequest  += HandleOnPurchaseRequest;
	    TJPlacement.OnRewardRequest    += HandleOnRewardRequest;

		Tapjoy.OnGetCurrencyBalanceResponse += HandleOnGetCurrencyBalanceResponse;		
	}
	
	void OnDestroy()
	{
	    //Remove delegates from events
	    Tapjoy.OnConnectSuccess -= HandleConnectSuccess;
	    Tapjoy.OnConnectFailure -= HandleConnectFailure;
		Tapjoy.OnVideoStart		-= HandleVideoStart;
		Tapjoy.OnVideoError		-= HandleVideoError;
		Tapjoy.OnVideoComplete	-= HandleVideoComplete;
		
	    TJPlacement.OnRequestSuccess   -= HandlePlacementRequestSuccess;
	    TJPlacement.OnRequestFailure   -= HandlePlacementRequestFailure;
	    TJPlacement.OnContentReady     -= HandlePlacementContentReady;
	    TJPlacement.OnContentShow      -= HandlePlacementContentShow;
	    TJPlacement.OnContentDismiss   -= HandlePlacementContentDismiss;
	    TJPlacement.OnPurchaseRequest  -= HandleOnPurchaseRequest;
	    TJPlacement.OnRewardRequest    -= HandleOnRewardRequest;	

		Tapjoy.OnGetCurrencyBalanceResponse -= HandleOnGetCurrencyBalanceResponse;			
	}
	
    public void HandleConnectSuccess()
    {
		// The user id is set before either placement requests content.
		Tapjoy.SetUserID(SCUIDManager.Instance.GetUIDFromStore());	
		
		if(mDirectPlayPlacement == null)
		{
			mDirectPlayPlacement = TJPlacement.CreatePlacement(mPlacementName);
			if(mDirectPlayPlacement != null)
			{
				mDirectPlayPlacement.RequestContent ();
			}
		}
		
        if (mOfferWallPlacement == null)
        {
            mOfferWallPlacement = TJPlacement.CreatePlacement(mOfferWallPlacementName);

            if (mOfferWallPlacement != null)
            {
                mOfferWallPlacement.RequestContent();
            }
        }			
    }

    public void HandleConnectFailure()
    {
    }
	
	public void HandlePlacementRequestSuccess(TJPlacement placement)
	{
		if (placement.IsContentAvailable())
		{
			// Both placement names set the same flag.
			if(placement.GetName() == mPlacementName || placement.GetName() == mOfferWallPlacementName)
			{
				mIsContentReadyForPlacement = true;
			}
		}
		else
		{
		}
	}
	
	public void HandlePlacementRequestFailure(TJPlacement placement, string error)
	{
		// On failure the same placement requests again at once; this method adds no delay or
		// count.
		if (placement.GetName().Equals (mPlacementName)) {
							
				PreLoadVideoAd ();

		}
		else if(placement.GetName().Equals(mOfferWallPlacementName))
		{
			CacheOffers();
		}
	}
	
	public void HandlePlacementContentReady(TJPlacement placement)
	{
						
		// Offer-wall readiness is not stored here; ShowOffers asks the placement directly.
		if (placement.GetName() == mOfferWallPlacementName) 
		{
		} 
		else if (placement.GetName() == mPlacementName) 
		{ 
			if (placement.IsContentAvailable()) {
				mIsVideoContentAvailable = true;	
									
			} else {
				mIsVideoContentAvailable = false;
	
			}
			
		}
	}
	
	public void HandlePlacementContentShow(TJPlacement placement)
	{
	}
	
	public void HandlePlacementContentDismiss(TJPlacement placement)
	{
	{
	   // Clearing the flag and reloading lets the next video be prepared straight after this one
	   // closes.
	   if (placement.GetName().Equals (mPlacementName)) {
					
			mIsContentReadyForPlacement = false;
					
			PreLoadVideoAd ();
		}
		if( placement.GetName().Equals (mOfferWallPlacementName))
		{
			// With no UI scene the wall is not re-requested here, but the balance below is still
			// fetched.
			if (SCUserInterfaceManager.Instance().GetUserInterfaceScene() !=null) 
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().OfferWallViewDidDisappear () ;
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().HideOfferWall() ;
				CacheOffers();			
			}
			// The result arrives asynchronously in HandleOnGetCurrencyBalanceResponse.
			GetTapPoints() ;
		}
		}
	}
	
   private void HandleOnPurchaseRequest(TJPlacement placement, TJActionRequest request, string productId)
    {
		// Both action requests are completed without granting any item.
		request.Completed();
    }
	
    private void HandleOnRewardRequest(TJPlacement placement, TJActionRequest request, string itemId, int quantity)
    {
		request.Completed();
    }
	
	public void HandleVideoStart()
	{
		// Stays true while an ad is on screen; video error and video completion set it back to
		// false.
		SCUtilities.mDelayedBackSwitch  = true ;	
	}

	public void HandleVideoError(string status)
	{
		PreLoadVideoAd() ;		
		if (SCUserInterfaceManager.Instance().GetUserInterfaceScene() !=null) 
		{	
			SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowVideoAdUnAvailableAlert() ;
		}
		SCUtilities.mDelayedBackSwitch  = false;
	}
	
	public void HandleVideoComplete() // Reward the user
	{
		// Only a show started by ShowVideoAd is rewarded. Example: pending 0 and a reward of 50
		// gives 50; a second completion before it is claimed gives 100.
		if(mAdType == CTapjoyManager.TapjoyAd.eTapjoyAdVideo)
		{
			
			//reward
			int Reward = (int)SCFestiveRewardConfigManager.Instance.GetVideoRewardCoinsCount();
			
			SetVideoAdRewardAmount(GetVideoAdRewardAmount() + Reward);
				
			ClaimReward ();
			SCUtilities.mDelayedBackSwitch  = false;
					
		}	
	}
	
	public void PreLoadVideoAd()
	{
		if(mDirectPlayPlacement != null)
		{
			mDirectPlayPlacement.RequestContent();			
		}
	}
	
	public void ShowVideoAd()
	{
		// Requires the placement to have content that is both available and ready.
		if (IsVideoAdAvailable()) 
		{
			SCUtilities.mDelayedBackSwitch  = true;	
			mDirectPlayPlacement.ShowContent();
			mAdType = CTapjoyManager.TapjoyAd.eTapjoyAdVideo;
		}	
	}
	
	public bool IsVideoAdAvailable()
	{	
		if(mDirectPlayPlacement != null)
		{
			if(mDirectPlayPlacement.IsContentAvailable() && mDirectPlayPlacement.IsContentReady() == true)
			{	
				return true;
			}
		}
		return false;
	}
	
	public void ClaimReward()
	{
		// Nothing is granted until the game scene exists, has finished loading and the pending
		// amount is positive.
		if(SCUserInterfaceManager.Instance().GetGameScene() != null && SCUserInterfaceManager.Instance().GetGameScene().IsGameLoadingCompleted() && mVideoAdRewardAmount > 0)
		{
		}
	}
	
	private void SetVideoAdRewardAmount(int inAmount)
	{
		mVideoAdRewardAmount = inAmount;	
	}
	
	private int GetVideoAdRewardAmount()
	{
		return mVideoAdRewardAmount;
	}
		
	/// <summary>
	/// Always reports false.
	/// </summary>
	public bool isAdVisible()
    {
        return false;
    }

    private bool isOfferWallContentReady()
    {
        return mOfferWallPlacement != null && mOfferWallPlacement.IsContentReady();
    }	
	
	private void CacheOffers()
	{
		if(mOfferWallPlacement != null)
		{
			mOfferWallPlacement.RequestContent();
		}
	}
		
    public void ShowOffers()
    {
        if (mOfferWallPlacement != null)
        {	
            // Only ready content is shown; otherwise an alert appears, yet mAdType still becomes
            // Offers whenever the placement exists.
            if(mOfferWallPlacement.IsContentReady())
            {
                SCAudioManager.SC_STOP_MUSIC();
				SCUtilities.mDelayedBackSwitch  = true;
                mOfferWallPlacement.ShowContent();
            }
            else
            {
                SCUtilities.ShowAlertDialogForKey("NO_ADS","NO_ADS_DESC");
            }

			mAdType = CTapjoyManager.TapjoyAd.eTapjoyAdOffers;
        }
        else
        {
            SCUtilities.ShowAlertDialogForKey("NO_ADS","NO_ADS_DESC");
        }
    }
	
	public void GetTapPoints()
	{
		Tapjoy.GetCurrencyBalance();	
	}
	
    private void HandleOnGetCurrencyBalanceResponse(string currency, int amount)
    {
        // Example: a balance of 30 after the offer wall adds 30 to the handler's reward and claims
        // it, then spends 30. A zero balance does nothing.
        if (amount > 0)
        {
			if(mAdType == CTapjoyManager.TapjoyAd.eTapjoyAdOffers || mAdType == CTapjoyManager.TapjoyAd.eTapjoyAdNone)
			{
            	SCTapjoyHandler.Instance.SetOffersRewardAmount(SCTapjoyHandler.Instance.GetOffersRewardAmount() + amount);
            	SCTapjoyHandler.Instance.ClaimReward();				
			}
			
         	// Spent whatever mAdType is, so the same balance is not reported again.
         	SpendTapPoints(amount); 
        }
    }
	
	private void SpendTapPoints(int points)
	{
		Tapjoy.SpendCurrency(points);	
	}
		
}

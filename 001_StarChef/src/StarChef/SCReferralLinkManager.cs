/*
 * Wraps the Branch SDK for referral rewards as a scene singleton. InitializeBranch resets state,
 * sets the user identity and opens a Branch session. The session callback detects a first open
 * from link metadata, remembers the install channel and loads credits. LoadReferralRewards reads
 * two credit buckets into the install and referral reward fields; RedeemReward spends one bucket,
 * sends analytics and reloads; ShareReferralLink builds and shares an invite link.
 * LoadReferConfigs must run before the methods that divide by the per-install and per-referral
 * amounts, because it is what makes those divisors positive.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StarChef {
	public class SCReferralLinkManager : MonoBehaviour
	{
		/// <summary>
		/// Set by the first instance to wake; any later instance destroys its own GameObject in
		/// Awake.
		/// </summary>
		private static SCReferralLinkManager _instance = null;
		
		/// <summary>
		/// Metadata key read by the session callback; its value counts as a first open when it
		/// equals "true", ignoring case.
		/// </summary>
		private const string kIsFirstSession = "+is_first_session";
		/// <summary>
		/// Branch credit bucket read into mInstallReward and spent in the eFirstInstallReward case
		/// of RedeemReward.
		/// </summary>
		private const string kInstallRewardBucket = "Goodies_Referred";
		/// <summary>
		/// Branch credit bucket read into mReferReward and spent in the eReferredReward case of
		/// RedeemReward.
		/// </summary>
		private const string kReferralRewardBucket = "Goodies_Referring";

		/// <summary>
		/// Together with mInstallChannel, gates the one-time install event in
		/// SendGameReferralEvents.
		/// </summary>
		private bool mIsFirstTimeOpen = false;
		private string mInstallChannel = null;

		public delegate void CallBackComepleteHandler();
		
		/// <summary>
		/// Last reward kind seen. LoadReferralRewards overwrites it with whichever bucket grew, and
		/// the referral bucket wins when both grow.
		/// </summary>
		public ReferralRedeemType mRewardType = ReferralRedeemType.eNone;
		
		//For Receiving
		private int mInstallReward = 0;
		private int mReferReward = 0;
		
		//For Generating
		public SCReferRewardType mReferRewardType;
		private int mReferRewardPerInstall ;
		private int mReferRewardPerReferral;
		public int mReferMinReqLvl;
		
		
		//Common Values
		private string kImageURL;
		/// <summary>
		/// True only after a successful credit load; InitializeBranch and a failed load reset it to
		/// false.
		/// </summary>
		public bool mIsRewardFetched = false;
		
		public int GetInstallReward()
		{
			return mInstallReward;
		}
		
		public int GetReferReward()
		{
			return mReferReward;
		}
		
		/// <summary>
		/// Returns null until some instance has run Awake.
		/// </summary>
		public static SCReferralLinkManager Instance()
		{
			return _instance;
		}

		private void Awake()
		{
			// These Branch flags are set before the duplicate check, so a duplicate instance still
			// writes them before it is destroyed.
			BranchData.Instance.simulateFreshInstalls = false;
			BranchData.Instance.testMode = false;
			
			if (_instance != null && _instance != this)
			{
				Destroy(this.gameObject);
				return;
			}
			else
			{
				_instance = this;
			}
		}

		/// <summary>
		/// Each value falls back to a default when the config gives none. Non-positive rewards
		/// become 100, an empty image URL becomes a fixed URL, and a minimum level of exactly 0
		/// becomes 6; a negative level is kept as is.
		/// </summary>
		public void LoadReferConfigs ()
		{
			mReferRewardType = SCGameVariablesConfigManager.Instance ().GetReferRewardType;
			mReferRewardPerInstall = SCGameVariablesConfigManager.Instance().GetReferRewardPerInstall;
			if (mReferRewardPerInstall <= 0)
			{
				mReferRewardPerInstall  = 100;
			}
			mReferRewardPerReferral = SCGameVariablesConfigManager.Instance().GetReferRewardPerReferral;
			if (mReferRewardPerReferral <= 0)
			{
				mReferRewardPerReferral = 100;
			}
			
			
			kImageURL =  SCGameVariablesConfigManager.Instance().GetReferImageUrl;
			if(String.IsNullOrEmpty (kImageURL))
			{
				kImageURL = "http://media.example/sc/share/fb_refer_friends_en_retina.jpg";
			}
			mReferMinReqLvl  = SCGameVariablesConfigManager.Instance().GetReferFriendMinLevel;
			if (mReferMinReqLvl == 0)
			{
				mReferMinReqLvl  = 6;
			}
		}
		/// <summary>
		/// Clears reward state and the image URL, then starts a session. The session result arrives
		/// later in CallbackWithBranchUniversalObject.
		/// </summary>
		public void InitializeBranch()
		{
			mRewardType = ReferralRedeemType.eNone;
			
			//Receiver Values
			mInstallReward = 0;
			mReferReward = 0;
			
			//Common Values
			mIsRewardFetched = false;
			kImageURL = String.Empty;
			
			mIsFirstTimeOpen = false;
			mInstallChannel = String.Empty;

			
			Branch.setIdentity (SCUIDManager.Instance.GetUIDFromStore());
			Branch.initSession(CallbackWithBranchUniversalObject);
		}

		/// <summary>
		/// An error is only logged, and a null object with no error changes nothing.
		/// </summary>
		public void CallbackWithBranchUniversalObject(BranchUniversalObject universalObject, BranchLinkProperties linkProperties , String error) {
			if (error != null) {
				// report error
				Debug.Log (" BranchIO Initialization Error: " + error);
			} else if (universalObject != null) {
				mIsFirstTimeOpen = false;
				if(universalObject.metadata.ContainsKey(kIsFirstSession))
				{
					string firstOpenValue = universalObject.metadata[kIsFirstSession];
					mIsFirstTimeOpen = String.Equals(firstOpenValue , "true", StringComparison.OrdinalIgnoreCase);
				}
				
				// The reward type is set before loading, so a load that finds no growth in either
				// bucket still leaves eFirstInstallReward in place.
				if(mIsFirstTimeOpen)
				{
					mRewardType = ReferralRedeemType.eFirstInstallReward;
					LoadReferralRewards(null);
					mInstallChannel = linkProperties.channel;
					
					Debug.Log("BranchIO : first_install");
				}
				else
				{
					Debug.Log("BranchIO  : not_first_install");
				}
			}
		}
		
		
		
		#region LoadingReferralRewards
		/// <summary>
		/// Does nothing below level 6, and in that case the callback never runs. The callback also
		/// never runs when the load reports an error.
		/// </summary>
		public void LoadReferralRewards(CallBackComepleteHandler inRewardLoadedCallback)
		{
			if(SCUserDetailsManager.Instance.GetCurrentUserLevelNumber() >= 6)
			{
				Branch.loadRewards(delegate (bool changed, string error) {
					int mNewCreditTotal = 0;
					if(error != null)
					{
						Debug.Log("XXXXXXBranch :LoadReferralRewards: "+error);
						mIsRewardFetched = false;
					}
					else
					{
						int mCurrentCreditBackup = mInstallReward;
						mNewCreditTotal = Branch.getCredits(kInstallRewardBucket);
						// Only a rise in the bucket total replaces the stored value, so an
						// unchanged or lower total leaves both the value and the reward type
						// alone.
						if(mNewCreditTotal > mCurrentCreditBackup)
						{
							mInstallReward = mNewCreditTotal;
							//Change current Type
							mRewardType = ReferralRedeemType.eFirstInstallReward;
						}
						
						mCurrentCreditBackup = mReferReward;
						mNewCreditTotal = Branch.getCredits(kReferralRewardBucket);
						if(mNewCreditTotal > mCurrentCreditBackup)
						{
							mReferReward = mNewCreditTotal;
							mRewardType = ReferralRedeemType.eReferredReward;
						}
						
						mIsRewardFetched = true;
						if(inRewardLoadedCallback != null)
						{
							inRewardLoadedCallback();
						}
					}
				});
			}
		}
		#endregion
		
		#region Referring

		/// <summary>
		/// Example: 300 referral credits at 100 per referral gives 3. Integer division drops
		/// remainders, so 250 gives 2; with no credits it returns 1.
		/// </summary>
		public int ReferUserCount()
		{
			if(mReferReward != 0)
			{
				return mReferReward / mReferRewardPerReferral;
			}
			return 1;
		}
		#endregion
		
		#region RedeemingRewards
		/// <summary>
		/// Spends the whole stored amount of the chosen bucket, zeroes it locally and then reloads.
		/// An unknown type is only logged before the reload.
		/// </summary>
		public void RedeemReward(ReferralRedeemType inReward)
		{
			int mRewardcoins = 0;
			int mReferralCount = 1;
			switch(inReward)
			{
			case ReferralRedeemType.eFirstInstallReward:
				mRewardcoins = mInstallReward;
				// Example: 200 install credits at 100 per install gives 2, although the install
				// analytics below send a count of 1.
				mReferralCount = mRewardcoins  / mReferRewardPerInstall;
				Branch.redeemRewards(mRewardcoins, kInstallRewardBucket);
				//Send Analytics
				SCEventManager.Instance.SendGameReferralRewardRedeemInfo(1, 1);
				SCEventManager.Instance.SendBranchReferRedeemInfo(ReferralRedeemType.eFirstInstallReward.ToString(), 1);
				mInstallReward = 0;
				break;
				
			case ReferralRedeemType.eReferredReward:
				mRewardcoins = mReferReward ;
				mReferralCount = mRewardcoins  / mReferRewardPerReferral;
				Branch.redeemRewards(mRewardcoins, kReferralRewardBucket);
				
				//Send Analytics
				SCEventManager.Instance.SendGameReferralRewardRedeemInfo(2, mReferralCount);
				SCEventManager.Instance.SendBranchReferRedeemInfo(ReferralRedeemType.eReferredReward.ToString(), mReferralCount);
				mReferReward = 0;
				break;
			default:
				{
					Debug.Log("Branch Redeem wrong ReferralRedeemType");
				}
				break;
			}
			
			LoadReferralRewards(null);
		}
		
		#endregion
		
		#region GeneratingReferralLink
		public string ShareReferralLink(CallBackComepleteHandler inSharedLinkCallBack)
		{
			string mReferalURL = null;
			
			BranchUniversalObject buo = new BranchUniversalObject();
			
			
			// Appending today's date gives the same user a different identifier each day.
			buo.canonicalIdentifier = SCUIDManager.Instance.GetUIDFromStore() + DateTime.Today.ToString();
			buo.title = CLocalizationManager.Instance().GetLocalizedStringForKey("RFER_FRND_POST_HEAD", string.Empty);
			buo.contentDescription = CLocalizationManager.Instance().GetLocalizedStringForKey("RFER_FRND_POST_DESC", string.Empty);
			buo.imageUrl =  kImageURL;
			
			BranchLinkProperties _properties = new BranchLinkProperties();
			_properties.tags.Add(SCUtilities.GetDeviceName());
			_properties.feature = "Invite";
			// The callback runs only on success; a failure is just logged.
			Branch.shareLink(buo , _properties , CLocalizationManager.Instance().GetLocalizedStringForKey("RFER_FRND_POST_MSG", string.Empty),  delegate(Dictionary<string, object> resp, string error) {
				if (error != null) {
					Debug.Log(" Branch.shareLink failed: " + error);
				}
				else
				{
					if(inSharedLinkCallBack != null)
					{
						inSharedLinkCallBack();
					}
				}
			});

			return mReferalURL;
		}
		#endregion

		/// <summary>
		/// Sends the install event at most once per first open, then clears both fields. Without a
		/// channel, nothing is sent.
		/// </summary>
		public void SendGameReferralEvents()
		{
			if(mIsFirstTimeOpen && ! string.IsNullOrEmpty(mInstallChannel))
			{
				SCEventManager.Instance.SendGameReferralInstallEvent(mInstallChannel, 1);
				mInstallChannel = string.Empty;
				mIsFirstTimeOpen = false;
			}
		}

		/// <summary>
		/// Ends the Branch session when the application quits.
		/// </summary>
		void OnApplicationQuit() {
			Branch.logout();
		}

		#region Data Types
		/// <summary>
		/// eNone is the state after InitializeBranch; the other two values match the install and
		/// referral credit buckets.
		/// </summary>
		public enum ReferralRedeemType {
			eNone,
			eFirstInstallReward,
			eReferredReward
		}

		#endregion
	}
}

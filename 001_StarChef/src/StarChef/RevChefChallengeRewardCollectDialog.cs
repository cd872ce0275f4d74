/*
 * Shows the end-of-challenge reward dialog: it compares collected keys with the event's length in
 * days, lets the player claim the reward or open a key bypass dialog, and counts down the claim
 * window. Awake hides the main UI and parks the header, key row and claim button off screen;
 * DialogShowComplete slides them back to the positions Awake stored. Update closes the dialog when
 * the window runs out, unless a claim has cleared mShouldUpdateClaimTime. A claim plays the box's
 * key_open Spine animation, whose Complete event hands off to ShowRewardMoveAnim to open the
 * reward pop-up; OnDestroy restores the main UI.
 */
using UnityEngine;
using UnityEngine.UI;
using Neuron;
using Spine;
using Spine.Unity;
using StarChef;

namespace StarChef
{
	public class RevChefChallengeRewardCollectDialog : DialogScene
	{
		public const int ASSET_BUNDLE_ID = 15158;
		public Text mHeader;
		public Text mDescText;
		public Text mKeysCountText;
		public Text mClaimButtonText;
		public Text mClaimTimeDescText;
		public Text mRemainingTimeText;
		public Button mClaimButton;
		public Button mCloseButton;
		public GameObject mChefChallengeBoxAnim;
		public GameObject mHeaderObjHolder;
		public GameObject mKeysObjHolder;
		public GameObject mClaimButtonHolder;
		public GameObject mKeyCountHolder;
		public GameObject mRewardImage;
		public Transform mAnimEndPoint;
		public GameObject mRemainingTimeTextHolder;

		/// <summary>
		/// Resting local positions, read in Awake before the holders are moved off screen;
		/// StartSceneAnimations tweens back to them.
		/// </summary>
		private Vector3 mHeaderObjHolderOrgPosition;
		private Vector3 mKeysObjHolderOrgPosition;
		private Vector3 mClaimButtonHolderOrgPosition;

		private int mEventId;
		/// <summary>
		/// Event length in days, used as the number of keys needed; SetupScene clamps
		/// mCollectedKeyCount to it.
		/// </summary>
		private int mTotalKeyCount;
		private int mCollectedKeyCount;
		private string mEventName;
		/// <summary>
		/// Cleared when a claim succeeds, so Update stops refreshing the countdown and can no
		/// longer close the dialog while the unlock animation plays.
		/// </summary>
		private bool mShouldUpdateClaimTime;

		public override void Awake()
		{
			base.Awake();
			// The interface scene may be absent, so the main UI buttons and top menu are hidden
			// only when it exists; OnDestroy undoes this behind the same check.
			if(SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null)
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIButtonsVisibility(false,true,false);				
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(false,true);
			}
			mTotalKeyCount = 0;
			mCollectedKeyCount = 0;
			mShouldUpdateClaimTime = true;
			mHeaderObjHolder.gameObject.SetActive(false);
 			mKeysObjHolder.SetActive(false);
 			mClaimButtonHolder.SetActive(false);
 			mCloseButton.gameObject.SetActive(false);
			
 			// The resting positions must be captured before the offsets below, or the tweens would
 			// return the holders to their off-screen spots.
 			mHeaderObjHolderOrgPosition = mHeaderObjHolder.transform.localPosition;
 			mKeysObjHolderOrgPosition = mKeysObjHolder.transform.localPosition;
 			mClaimButtonHolderOrgPosition = mClaimButtonHolder.transform.localPosition;

			// Example with a 1600 x 1000 UI screen: the header starts 1100 below its resting y,
			// the key row 1000 left of its resting x, and the claim button 500 below its resting
			// y.
			CSize lScreenSize = SCUserInterfaceManager.Instance().GetUIScreenSize();
			Vector3 lTempPos = mHeaderObjHolderOrgPosition;
			lTempPos.y -= lScreenSize.height * 1.1f;
			mHeaderObjHolder.transform.localPosition = lTempPos;
			lTempPos = mKeysObjHolderOrgPosition;
			lTempPos.x -= lScreenSize.width / 1.6f;
			mKeysObjHolder.transform.localPosition = lTempPos;
			lTempPos = mClaimButtonHolderOrgPosition;
			lTempPos.y -= lScreenSize.height / 2.0f;
			mClaimButtonHolder.transform.localPosition = lTempPos;
		}

		public void Start()
		{
			// Clearing listeners before adding leaves each button with exactly this one handler.
			if(mClaimButton != null)
			{
				mClaimButton.onClick.RemoveAllListeners();
				mClaimButton.onClick.AddListener(OnClaimButtonTapped);
			}
			if(mCloseButton != null)
			{
				mCloseButton.onClick.RemoveAllListeners();
				mCloseButton.onClick.AddListener(OnCloseButtonTapped);
			}
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
			if(SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null){
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIButtonsVisibility(true,true,false);				
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(true,true);
			}
			// Stops any tween still running on the reward image.
			LeanTween.cancel(mRewardImage);
		}

		public override void SetupScene()
		{
			base.SetupScene();
			// The event id picks both the config values and the localization key prefix; the
			// header, success and failure texts are that prefix plus a suffix.
			mEventId = SCRevChefChallengeEventManager.Instance().GetChefChallengeEventId();
			mEventName = SCRevChefChallengeConfigManager.Instance().GetEventKey(mEventId);

			mHeader.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(mEventName + "_REWD_HDR", string.Empty));
			mClaimButtonText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CLAIM", string.Empty));
			mClaimTimeDescText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CLAIM_TIME", string.Empty));

			// One key per event day: a 7-day event needs 7 keys.
			mTotalKeyCount = SCRevChefChallengeConfigManager.Instance().GetEventDurationInDays(mEventId);
			mCollectedKeyCount = SCRevChefChallengeEventManager.Instance().GetCollectedKeyCount();
			// Extra keys count as exactly complete: 9 collected of 7 shows 7/7 with the success
			// text, while 5 of 7 shows the 5 in red with the failure text.
			if(mCollectedKeyCount > mTotalKeyCount)
				mCollectedKeyCount = mTotalKeyCount;

			if(mCollectedKeyCount == mTotalKeyCount)
			{			
				mKeysCountText.SetText (mCollectedKeyCount + "/" + mTotalKeyCount);
				mDescText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(mEventName + "_COMP_SUC", string.Empty));
			}
			else
			{
				mKeysCountText.SetText ("<color=red>" + mCollectedKeyCount + "</color>/" + mTotalKeyCount);
				mDescText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(mEventName + "_COMP_FAIL", string.Empty));
			}
		}

		void Update()
		{
			if(mShouldUpdateClaimTime)
			{
				// Values are re-read from the managers every frame rather than taken from
				// SetupScene; an event id of 0 skips the whole update.
				int lEventID = SCRevChefChallengeEventManager.Instance().GetChefChallengeEventId();
				if(lEventID != 0)
				{
					int lEventDuration = SCRevChefChallengeConfigManager.Instance().GetEventDurationInDays(lEventID);
					double lCurrentTime = SCGameTimeManager.Instance().GetCurrentTime();
					double lEventStartTime = SCRevChefChallengeEventManager.Instance().GetChefChallengeEventStartTime();
					int lEventTime =  lEventDuration * SCUtilities.SC_SECONDS_PER_DAY;
					int lExtendedRewardDuration = SCRevChefChallengeConfigManager.Instance().GetExtentedRewardDuration(lEventID);
					// Remaining = start + days x SC_SECONDS_PER_DAY + extension seconds - now, so
					// the claim window runs past the event's end by the extension.
					double lRemainingTime = (lEventStartTime + lEventTime + lExtendedRewardDuration) - lCurrentTime;
					// With speedup on, each day lasts GetChefChallengeGoalDurationForUnitTesting()
					// instead, and the extension is first cut to whole days by integer division,
					// so an extension of one and a half days counts as one sped-up day.
					if(SCGameVariablesConfigManager.Instance().HasChefChallengeSpeedupEnabled())
					{
						lEventTime = lEventDuration  * SCRevChefChallengeEventManager.Instance().GetChefChallengeGoalDurationForUnitTesting();
						lExtendedRewardDuration = (SCRevChefChallengeConfigManager.Instance().GetExtentedRewardDuration(lEventID) / SCUtilities.SC_SECONDS_PER_DAY) * SCRevChefChallengeEventManager.Instance().GetChefChallengeGoalDurationForUnitTesting();
						lRemainingTime = (lEventStartTime + lEventTime + lExtendedRewardDuration) - lCurrentTime;
					}

					// Once the window has passed, the dialog closes itself on that frame, even
					// while it is still sliding in.
					if(lRemainingTime > 0)
					{
						mRemainingTimeText.SetText(SCUtilities.GetShortStringForTime(lRemainingTime,false));
					}
					else
					{
						CloseDialog();
					}
				}
			}
		}

		public override void DialogShowComplete(object inObject)
		{
			base.DialogShowComplete(inObject);
			StartSceneAnimations();
		}

		public void OnClaimButtonTapped()
		{
			// Met when every key is collected, including after a bypass has refreshed
			// mCollectedKeyCount.
			if(mCollectedKeyCount >= mTotalKeyCount)
			{
				//stop updating the claim time
				mShouldUpdateClaimTime = false;
				// Plays the unlock animation, then marks the event completed and sends the
				// eRewardClaimed event.
				ShowRewardUnlockAnimation();

				SCRevChefChallengeEventManager.Instance().ChefChallengeEventCompletedSuccessfully();
				SCRevChefChallengeEventManager.Instance().SendChefChallengeApsalarEvents(ChefChallengeApsalarEventType.eRewardClaimed);
			}
			else
			{
				// Short of keys: opens the bypass dialog with both counts; its first callback
				// refreshes this dialog's texts and its second closes this dialog.
				UserInterfaceScene lUserInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene;
				if(lUserInterfaceScene != null)
				{
					lUserInterfaceScene.ShowRevChefChallengeKeyBypassDialog(mTotalKeyCount,mCollectedKeyCount,UpdateUIOnBypass,CloseThisDialog,null);
				}
			}
		}

		public void UpdateUIOnBypass(object inObject)
		{
			// Acts only while SceneHandler still finds a dialog under this dialog's id, the same
			// value as ASSET_BUNDLE_ID.
			if(SceneHandler.Instance().GetDialogScene(15158) != null)
			{
				mDescText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(mEventName + "_COMP_SUC", string.Empty));
				// The count is re-read without the SetupScene clamp, so a later claim tap takes
				// the success path once it reaches mTotalKeyCount.
				mCollectedKeyCount = SCRevChefChallengeEventManager.Instance().GetCollectedKeyCount();
				mKeysCountText.SetText(mCollectedKeyCount + "/" + mTotalKeyCount);
			}
		}

		public void CloseThisDialog(object inObject)
		{
			if(SceneHandler.Instance().GetDialogScene(15158) != null)
			{
				CloseDialog();
			}
		}

		public void OnCloseButtonTapped()
		{
			CloseDialog();
		}

		public void StartSceneAnimations()
		{
			// The header moves in over 0 to 0.75 s, the key row over 0.3 to 1.05 s and the claim
			// button over 0.5 to 1.25 s. The close button then grows from half to full scale over
			// 0.5 s, ending about 1.75 s after the start.
			float lAnimDuration = 0.75f;

			mHeaderObjHolder.SetActive(true);
			LeanTween.moveLocalY(mHeaderObjHolder,mHeaderObjHolderOrgPosition.y,lAnimDuration).setEase(LeanTweenType.easeOutCubic);

			mKeysObjHolder.SetActive(true);
			// The box skin and its looping info animation are set only when the key row starts
			// moving.
			LeanTween.moveLocalX(mKeysObjHolder,mKeysObjHolderOrgPosition.x,lAnimDuration).setDelay(0.3f).setEase(LeanTweenType.easeOutCubic).setOnStart(()=>{
				SkeletonGraphic lBoxSkeletonGraphic = mChefChallengeBoxAnim.GetComponent<SkeletonGraphic>();
				if(lBoxSkeletonGraphic != null)
				{
					lBoxSkeletonGraphic.Skeleton.SetSkin(SCRevChefChallengeEventManager.Instance().GetRewardSkinName());
					lBoxSkeletonGraphic.AnimationState.SetAnimation(0,"info",true);
				}
			});

			mClaimButtonHolder.SetActive(true);
			LeanTween.moveLocalY(mClaimButtonHolder,mClaimButtonHolderOrgPosition.y,lAnimDuration).setDelay(0.5f).setEase(LeanTweenType.easeOutCubic).setOnComplete(()=>{
				RectTransform mCloseButtonRectTransform = mCloseButton.gameObject.GetComponent<RectTransform>();
				mCloseButtonRectTransform.localScale = new Vector3(0.5f,0.5f,0.5f);
				LeanTween.scale(mCloseButton.gameObject,new Vector3(1.0f,1.0f,1.0f),0.5f).setEase(LeanTweenType.easeOutBack).setOnStart(()=>{
					mCloseButton.gameObject.SetActive(true);
				});
			});
		}

		public void ShowRewardUnlockAnimation()
		{
			// Hides the key count, close button and countdown and disables the claim button, so
			// nothing can be tapped while the box opens.
			mKeyCountHolder.SetActive(false);
			mClaimButton.interactable = false;
			mClaimButtonText.SetButtonTextEnable(false);
			mCloseButton.gameObject.SetActive(false);
			mRemainingTimeTextHolder.SetActive(false);
			SkeletonGraphic lBoxSkeletonGraphic = mChefChallengeBoxAnim.GetComponent<SkeletonGraphic>();
			if(lBoxSkeletonGraphic != null)
			{
				lBoxSkeletonGraphic.AnimationState.SetAnimation(0,"key_open",false);
				lBoxSkeletonGraphic.AnimationState.AddAnimation(0,"empty",false,0);
				// ShowRewardMoveAnim detaches itself at the first Complete event, so it runs
				// once, when "key_open" ends.
				lBoxSkeletonGraphic.AnimationState.Complete += ShowRewardMoveAnim;
			}
		}

		public void ShowRewardMoveAnim(TrackEntry inTrackEntry)
		{
			SkeletonGraphic lBoxSkeletonGraphic = mChefChallengeBoxAnim.GetComponent<SkeletonGraphic>();
			if(lBoxSkeletonGraphic != null)
			{
				lBoxSkeletonGraphic.AnimationState.Complete -= ShowRewardMoveAnim;
			}
			// The image path comes from the event manager's reward item name and is passed to the
			// pop-up, which is placed at the reward image's world position.
			string lImagePath = "assets/images/ui_graphics/chef_challenge/" + SCRevChefChallengeEventManager.Instance().GetRewardItemName() + ".png";
			mRewardImage.SetGraphics(SCUtilities.GetStringArray(new string[]{lImagePath, null}));
			mRewardImage.SetColor(SCDefaults.SC_WHITE_COLOR);
			mRewardImage.SetActive (true);

			SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene.ShowRevChefChallengeRewardPopUpScene(mRewardImage.transform.position,lImagePath,true);
		}

		public void CheckForAnyTutorial()
		{
			// Tutorial step 386 is shown only when the event is generating its reward, no tutorial
			// is running and that step is not yet done; the dialog closes in every case.
			if(SCRevChefChallengeEventManager.Instance().IsChefChallengeEventState(SCChefChallengeEventState.eStateGeneratingReward))
			{
				if(!SCTutorialManager.Instance().GetIsTutorialActive())
				{
					if(!SCTutorialManager.Instance().IsTutorialStepCompleted(386u))
					{
						SCTutorialManager.Instance().ShowTutorialStep(386u);
					}
				}
			}
			CloseDialog();
		}
	}
}

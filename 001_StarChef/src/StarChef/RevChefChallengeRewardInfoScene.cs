/*
 * Shows a panel describing the chef challenge's final reward, with slide-in and slide-out motion.
 * Awake stores each element's resting position, then hides it and moves it off screen;
 * DialogShowComplete slides the elements in, and the scroll button rises only after the
 * description arrives. Every close goes through ShowSceneSlideOutAnimations, which mIsSlidingOut
 * limits to one run per slide-in. Only when the header has left does it tell the challenge scene
 * to animate and call the base close.
 */
using UnityEngine;
using UnityEngine.UI;
using Neuron;
using Spine.Unity;

namespace StarChef
{
	public class RevChefChallengeRewardInfoScene : DialogScene
	{
		public const int ASSET_BUNDLE_ID = 15157;
		public Text mHeaderText;
		public Text mRewardDescription1;
		public Text mRewardDuartionText;
		public GameObject mRewardBoxAnim;
		public Button mScrollButton;
		public GameObject mRewardDescriptionHolder;

		private string rewardDescriptionKey;
		private Vector3 mHeaderTextOrgPos;
		private Vector3 mChefChallengeBoxOrgPos;
		private Vector3 mRewardDescriptionHolderOrgPos;
		private Vector3 mScrollButtonOrgPos;
		/// <summary>
		/// Off-screen positions from Awake. The slide-out sends the box, description and scroll
		/// button back here, but the header rises from wherever it currently is.
		/// </summary>
		private Vector3 mHeaderTextMovedPos;
		private Vector3 mChefChallengeBoxMovedPos;
		private Vector3 mRewardDescriptionHolderMovedPos;
		private Vector3 mScrollButtonMovedPos;
		private Neuron.CSize screenSize;
		/// <summary>
		/// Set while the slide-out runs, so repeated close or scroll taps start no second set of
		/// tweens; each slide-in resets it.
		/// </summary>
		private bool mIsSlidingOut;

		public override void Awake()
		{
			base.Awake();
			mHeaderText.gameObject.SetActive(false);
			mRewardDescriptionHolder.SetActive(false);
			mRewardBoxAnim.SetActive(false);
			mScrollButton.gameObject.SetActive(false);

			mHeaderTextOrgPos = mHeaderText.transform.localPosition;
			mChefChallengeBoxOrgPos = mRewardBoxAnim.transform.localPosition;
			mRewardDescriptionHolderOrgPos = mRewardDescriptionHolder.transform.localPosition;
			mScrollButtonOrgPos = mScrollButton.transform.localPosition;

			screenSize = SCUserInterfaceManager.Instance().GetUIScreenSize();

			// Example with a 1200 x 800 UI screen: the header starts 800 below its resting y, the
			// box 800 left of its resting x and the description 1000 right of it.
			mHeaderTextMovedPos = mHeaderTextOrgPos;
			mHeaderTextMovedPos.y -= screenSize.height;
			mHeaderText.transform.localPosition = mHeaderTextMovedPos;

			mChefChallengeBoxMovedPos = mChefChallengeBoxOrgPos;
			mChefChallengeBoxMovedPos.x -= screenSize.width / 1.5f;
			mRewardBoxAnim.transform.localPosition = mChefChallengeBoxMovedPos;

			mRewardDescriptionHolderMovedPos = mRewardDescriptionHolderOrgPos;
			mRewardDescriptionHolderMovedPos.x += screenSize.width / 1.2f;
			mRewardDescriptionHolder.transform.localPosition = mRewardDescriptionHolderMovedPos;

			mScrollButtonMovedPos = mScrollButtonOrgPos;
			// The scroll button drops by its own RectTransform height.
			mScrollButtonMovedPos.y -= mScrollButton.GetComponent<RectTransform>().sizeDelta.y;
			mScrollButton.transform.localPosition = mScrollButtonMovedPos;
		}

		public override void OnDestroy()
		{
			// Cancels any tween still running on the four animated objects before the base
			// teardown.
			LeanTween.cancel(mHeaderText.gameObject);
			LeanTween.cancel(mRewardBoxAnim);
			LeanTween.cancel(mRewardDescriptionHolder);
			LeanTween.cancel(mScrollButton.gameObject);
			base.OnDestroy();
		}

		void Start()
		{
			if(mScrollButton != null)
			{
				mScrollButton.onClick.RemoveAllListeners();
				mScrollButton.onClick.AddListener(OnScrollButtonTapped);
			}
		}

		public override void SetupScene()
		{
			base.SetupScene();

			int lEventId = SCRevChefChallengeEventManager.Instance().GetChefChallengeEventId();
			int lRewardFreqency = SCRevChefChallengeConfigManager.Instance().GetFinalRewardFrequency(lEventId,SCRevChefChallengeEventManager.Instance().IsUsingSecondaryReward());

			mHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CLNG_REWD_INFO_HDR", string.Empty));
			// Frequency 1 selects the daily description and above 1 the periodic one; 0 or less
			// leaves the text unchanged.
			if(lRewardFreqency == 1)
			{
				mRewardDescription1.SetText(SCRevChefChallengeEventManager.Instance().GetRewardDescriptionForDailyRewards());
			}
			else if(lRewardFreqency > 1)
			{
				mRewardDescription1.SetText(SCRevChefChallengeEventManager.Instance().GetRewardDescriptionStringForPeriodlyRewards());
			}
			mRewardDuartionText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CLNG_REWD_DUR_DESC", string.Empty));
		}

		public override void DialogShowComplete(object inObject)
		{
			base.DialogShowComplete(inObject);
			ShowSceneSlideInAnimations();
		}

		public void ShowSceneSlideInAnimations()
		{
			// The header, box and description each take 0.75 s, the last two after a 0.1 s delay.
			// The scroll button's 0.75 s rise starts when the description arrives, about 0.85 s
			// in. mBackBGGO is turned off as the header starts.
			float animDuartion = 0.75f;
			mIsSlidingOut = false;
			mHeaderText.gameObject.SetActive(true);
			LeanTween.moveLocalY(mHeaderText.gameObject, mHeaderTextOrgPos.y, animDuartion).setEase(LeanTweenType.easeOutCubic).setOnStart(()=>{ mBackBGGO.SetActive(false); });
			mRewardBoxAnim.SetActive(true);
			LeanTween.moveLocalX(mRewardBoxAnim, mChefChallengeBoxOrgPos.x, animDuartion).setDelay(0.1f).setEase(LeanTweenType.easeOutCubic).setOnStart(()=>{
				SkeletonGraphic lBoxSkeletonGraphic = mRewardBoxAnim.GetComponent<SkeletonGraphic>();
				if(lBoxSkeletonGraphic != null)
				{
					lBoxSkeletonGraphic.Skeleton.SetSkin(SCRevChefChallengeEventManager.Instance().GetRewardSkinName());
					lBoxSkeletonGraphic.AnimationState.SetAnimation(0,"info",true);
				}
			});
			mRewardDescriptionHolder.SetActive(true);
			LeanTween.moveLocalX(mRewardDescriptionHolder, mRewardDescriptionHolderOrgPos.x, animDuartion).setDelay(0.1f).setEase(LeanTweenType.easeOutCubic).setOnComplete(()=>{
				if(mScrollButton != null)
				{
					mScrollButton.gameObject.SetActive(true);
					LeanTween.moveLocalY(mScrollButton.gameObject, mScrollButtonOrgPos.y, animDuartion).setEase(LeanTweenType.easeOutCubic);
				}
			});
		}

		public void ShowSceneSlideOutAnimations()
		{
			if(mIsSlidingOut)
			{
				return;
			}
			mIsSlidingOut = true;
			// The box and description leave over 0.5 s after 0.1 s. The header rises by a quarter
			// of the screen height from its current y, so 200 on an 800-high screen, and the
			// scroll button starts dropping when the header starts.
			float animDuartion = 0.5f;
			LeanTween.moveLocalX(mRewardBoxAnim, mChefChallengeBoxMovedPos.x, animDuartion).setDelay(0.1f).setEase(LeanTweenType.easeOutCubic).setOnComplete(()=>{ mRewardBoxAnim.SetActive(true); });
			LeanTween.moveLocalX(mRewardDescriptionHolder, mRewardDescriptionHolderMovedPos.x, animDuartion).setDelay(0.1f).setEase(LeanTweenType.easeOutCubic).setOnComplete(()=>{ mRewardDescriptionHolder.SetActive(false); });
			LeanTween.moveLocalY(mHeaderText.gameObject, mHeaderText.transform.localPosition.y + screenSize.height / 4.0f, animDuartion).setDelay(0.1f).setEase(LeanTweenType.easeOutCubic).setOnStart(()=>{
				if(mScrollButton != null)
				{
					LeanTween.moveLocalY(mScrollButton.gameObject, mScrollButtonMovedPos.y, animDuartion).setEase(LeanTweenType.easeOutCubic).setOnComplete(()=>{
						mScrollButton.gameObject.SetActive(false);
					});
				}
			}).setOnComplete(()=>{
				// When the header finishes, it is hidden, the challenge scene is asked to animate,
				// and base.CloseDialog does the real close, because this class's CloseDialog only
				// starts the slide-out.
				mHeaderText.gameObject.SetActive(false);
				ShowChefChallengeSceneAnimations();
				base.CloseDialog();
			});
		}

		/// <summary>
		/// Redirected so every close plays the slide-out first.
		/// </summary>
		public override void CloseDialog()
		{
			ShowSceneSlideOutAnimations();
		}

		public void OnScrollButtonTapped()
		{
			ShowSceneSlideOutAnimations();
		}

		/// <summary>
		/// Both helpers act only when the challenge scene under id 15155 exists and its object is
		/// active.
		/// </summary>
		public void AnimateCalendarScene(int sceneType)
		{
			RevChefChallengeScene lChefChallengeScene = SceneHandler.Instance().GetDialogScene<RevChefChallengeScene>(15155);
			if(lChefChallengeScene != null && lChefChallengeScene.gameObject.activeSelf)
			{
				lChefChallengeScene.AnimateToShowScene(false,sceneType);
			}
		}

		public void ShowChefChallengeSceneAnimations()
		{
			RevChefChallengeScene lChefChallengeScene = SceneHandler.Instance().GetDialogScene<RevChefChallengeScene>(15155);
			if(lChefChallengeScene != null && lChefChallengeScene.gameObject.activeSelf)
			{
				lChefChallengeScene.ShowSceneAnimationFor(2);
			}
		}
	}
}

/*
 * Shows a terms and conditions dialog that gates buying a trial pack through in-app purchase.
 * Awake wires the buttons and parks mMattImage off to the left. SetupScene fills the texts, picks
 * the pack id, sizes the scroll content, disables the start-trial button and starts a chained
 * LeanTween intro. In that intro mMattImage slides in, the content rises, the start-trial and
 * close buttons pop in, and the text scrolls down and back up. Only after that does CanStartTrial,
 * called on scrollbar changes, unlock the button. Purchase callbacks arrive through the delegate
 * interface, which is registered in SetupScene and removed in OnDestroy.
 */
using Neuron;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class TelraRaTermsAndConditionsDialog : DialogScene, SCInappPurchaseManagerDelegate
	{
		/// <summary>
		/// This duration is shared by the mMattImage slide and the content rise.
		/// </summary>
		public static readonly float mMoveDuration = 0.75f;

		public Text mTCHeader;

		public Text mTCDesc;

		public Text mStarTrialBtnText;

		public Button mStartTrialBtn;

		public Button mCloseButton;

		public GameObject mScrollViewContent;

		public Scrollbar mScrollBar;

		public Button mPrivatePolicyBtn;

		public Text mPrivatePolicyBtnTxt;

		public Button mTermsOfUseBtn;

		public Text mTermsOfUseBtnTxt;

		public GameObject mMattImage;

		public GameObject mContents;

		public ScrollRect mScrollRect;

		/// <summary>
		/// Set once the start-trial button has been unlocked, so CanStartTrial unlocks it only
		/// once. Intialize resets it.
		/// </summary>
		private bool mHasReadTermsAndConditions;

		/// <summary>
		/// Set only when the intro auto-scroll has returned to the top. Until then CanStartTrial
		/// ignores every scrollbar change.
		/// </summary>
		private bool mIsScrollAnimComplete;

		private SCTelraRaInfo mTelraRaInfo;

		private string mPackId;

		private Vector3 mMattOriginalPosition;

		public override void Awake()
		{
			base.Awake();
			mCloseButton.onClick.AddListener(delegate
			{
				CloseDialog();
			});
			mStartTrialBtn.onClick.AddListener(delegate
			{
				StartTrialBtnClicked();
			});
			mPrivatePolicyBtn.onClick.AddListener(delegate
			{
				SCUtilities.OpenURL(SCUtilities.GetLocalizedPolicyURL());
			});
			mTermsOfUseBtn.onClick.AddListener(delegate
			{
				SCUtilities.OpenURL(SCUtilities.GetLocalizedTermsOfUseURL());
			});
			mMattImage.SetActive(false);
			// Every scrollbar change checks whether the trial can be unlocked. Changes before the
			// intro finishes are ignored by CanStartTrial.
			mScrollBar.onValueChanged.AddListener(delegate(float scrollVal)
			{
				  CanStartTrial();
			});
			// On iPhone X the start-trial button is raised by 6 local units.
			if (SCUtilities.IsDeviceIPhoneX())
			{
				Vector3 localPosition = mStartTrialBtn.gameObject.transform.localPosition;
				localPosition.y += 6f;
				mStartTrialBtn.gameObject.transform.localPosition = localPosition;
			}
			// The resting position is stored, then the image is shifted left by twice its width;
			// for example, a width of 200 starts it 400 units left. StartMattMoveAnimation tweens
			// x back to the stored value.
			mMattOriginalPosition = mMattImage.transform.localPosition;
			Vector3 localPosition2 = mMattOriginalPosition;
			localPosition2.x -= mMattImage.GetComponent<RectTransform>().sizeDelta.x * 2f;
			mMattImage.transform.localPosition = localPosition2;
		}

		public override void OnDestroy()
		{
			SCInappPurchaseManager.Instance.RemoveSceneDelegate(this);
			base.OnDestroy();
		}

		/// <summary>
		/// Must be called before SetupScene, which reads the pack id from mTelraRaInfo. It also
		/// resets both gating flags.
		/// </summary>
		public void Intialize(SCTelraRaInfo inTelraRaInfo)
		{
			mTelraRaInfo = inTelraRaInfo;
			mHasReadTermsAndConditions = false;
			mIsScrollAnimComplete = false;
		}

		public override void SetupScene()
		{
			base.SetupScene();
			SCInappPurchaseManager.Instance.SetSceneDelegate(this);
			GameObject_Ext.SetText(mTCHeader, CLocalizationManager.Instance().GetLocalizedStringForKey("TC_HDR", string.Empty));
			GameObject_Ext.SetText(mTCDesc, CLocalizationManager.Instance().GetLocalizedStringForKey("TC_DESC", string.Empty));
			mPackId = mTelraRaInfo.GetPackId();
			// The offer pack id replaces the base pack id only when offers can be shown and the
			// config returns a non-empty id.
			if (SCTelraRaManager.Instance().CanShowOfferPack())
			{
				string text = SCTelraRaConfigManager.Instance().GetTelraRaOfferPackIdForId(mPackId);
				if (!string.IsNullOrEmpty(text))
				{
					mPackId = text;
				}
			}
			string localizedStringForKey = CLocalizationManager.Instance().GetLocalizedStringForKey("ABOUT_SCENE_POLICY", string.Empty);
			GameObject_Ext.SetText(mPrivatePolicyBtnTxt, localizedStringForKey);
			string localizedStringForKey2 = CLocalizationManager.Instance().GetLocalizedStringForKey("TERMS_OF_USE", string.Empty);
			GameObject_Ext.SetText(mTermsOfUseBtnTxt, localizedStringForKey2);
			GameObject_Ext.SetText(mStarTrialBtnText, CLocalizationManager.Instance().GetLocalizedStringForKey("AGREE", string.Empty));
			// The content keeps its width and takes the description's preferred height plus the
			// header height plus 10; for example, 600 + 80 + 10 = 690.
			Rect rect = mScrollViewContent.GetComponent<RectTransform>().rect;
			float height = mTCHeader.GetComponent<RectTransform>().rect.height;
			float preferredHeight = mTCDesc.GetComponent<Text>().preferredHeight;
			Vector2 sizeDelta = new Vector2(rect.width, preferredHeight + height + 10f);
			mScrollViewContent.GetComponent<RectTransform>().sizeDelta = sizeDelta;
			// The button stays disabled until CanStartTrial unlocks it, or until the intro finds
			// the scrollbar inactive.
			mStartTrialBtn.interactable = false;
			mStarTrialBtnText.SetButtonTextEnable(false);
			StartMattMoveAnimation();
			LeanTween.delayedCall(base.gameObject, 0.1f, delegate()
			{
				CanStartTrial();
			});
		}

		public void CanStartTrial()
		{
			if (mIsScrollAnimComplete)
			{
				// A scrollbar value of 0.1 or below counts as read, once the intro has finished.
				if (!mHasReadTermsAndConditions && mScrollBar.value <= 0.1f)
				{
					mStartTrialBtn.interactable = true;
					mStarTrialBtnText.SetButtonTextEnable(true);
					mHasReadTermsAndConditions = true;
				}
			}
		}

		public void StartTrialBtnClicked()
		{
			// After the purchase request the button is disabled, so further taps do nothing. An
			// event is then sent with the pack id.
			SCInappPurchaseManager.Instance.BuyProductWithId(mPackId, 9);
			mStartTrialBtn.interactable = false;
			mStarTrialBtnText.SetButtonTextEnable(true);
			SCEventManager.Instance.SendTelraRaEventWithPackId(4, 0, mPackId);
		}

		/// <summary>
		/// This cancels the tweens on the four animated objects, so their chained callbacks stop
		/// when the dialog closes. The scroll value tweens are not tied to these objects, so they
		/// guard on mCloseButton instead.
		/// </summary>
		public override void CloseDialog()
		{
			LeanTween.cancel(mMattImage);
			LeanTween.cancel(mContents);
			LeanTween.cancel(mStartTrialBtn.gameObject);
			LeanTween.cancel(mCloseButton.gameObject);
			base.CloseDialog();
		}

		/// <summary>
		/// An alert is shown only when the device is offline; an online fetch start does nothing
		/// here.
		/// </summary>
		public void ProductsFetchStarted()
		{
			if (!SCNetworkInterface.Instance().IsConnectedToNetwork())
			{
				SCUtilities.ShowAlertDialogForKey("NO_INTERNET_TITLE", "NO_INTERNET_DESC");
			}
		}

		public void ProductsFetchCompleted()
		{
		}

		public void ProductsFetchFailed()
		{
			if (!SCNetworkInterface.Instance().IsConnectedToNetwork())
			{
				SCUtilities.ShowAlertDialogForKey("NO_INTERNET_TITLE", "NO_INTERNET_DESC");
			}
		}

		/// <summary>
		/// A successful purchase closes the dialog. A failed or removed transaction leaves it open.
		/// </summary>
		public void TransactionSuccessful()
		{
			CloseDialog();
		}

		public void TransactionFailed()
		{
		}

		public void TransactionRemoved()
		{
		}

		/// <summary>
		/// The slide starts after a 0.4 s delay. When it starts, it shows the image and begins the
		/// content animation, which waits its own 0.2 s delay.
		/// </summary>
		public void StartMattMoveAnimation()
		{
			LeanTween.moveLocalX(mMattImage, mMattOriginalPosition.x, mMoveDuration).setEase(LeanTweenType.easeOutCubic).setDelay(0.4f)
				.setOnStart(delegate
				{
					mMattImage.SetActive(true);
					PlayContentMoveAnim();
				});
		}

		public void PlayContentMoveAnim()
		{
			// The content is dropped 285 units and then tweened back up to its original y.
			Vector3 localPosition = mContents.GetComponent<RectTransform>().localPosition;
			mContents.GetComponent<RectTransform>().localPosition = new Vector3(localPosition.x, localPosition.y - 285f, localPosition.z);
			LeanTween.moveLocalY(mContents, localPosition.y, mMoveDuration).setEase(LeanTweenType.easeOutCubic).setDelay(0.2f)
				.setOnStart(delegate
				{
					mContents.SetActive(true);
				})
				.setOnComplete(delegate()
				{
					RectTransform component = mStartTrialBtn.gameObject.GetComponent<RectTransform>();
					float num = 0.5f;
					component.localScale = new Vector3(num, num, num);
					// The start-trial button grows from half scale to full. If its scrollbar
					// object is inactive, no scroll will ever call CanStartTrial, so the button is
					// unlocked here right away.
					LeanTween.scale(mStartTrialBtn.gameObject, new Vector3(1f, 1f, 1f), 0.5f).setEase(LeanTweenType.easeOutBack).setOnStart(delegate
					{
						mStartTrialBtn.gameObject.SetActive(true);
						if (!mScrollBar.gameObject.activeSelf)
						{
							mStartTrialBtn.interactable = true;
							mStarTrialBtnText.SetButtonTextEnable(true);
							mHasReadTermsAndConditions = true;
						}
					})
						.setOnComplete(delegate()
						{
							// This reuses the captured variable for the close button, which gets
							// the same 0.5 starting scale.
							component = mCloseButton.gameObject.GetComponent<RectTransform>();
							component.localScale = new Vector3(num, num, num);
							LeanTween.scale(mCloseButton.gameObject, new Vector3(1f, 1f, 1f), 0.5f).setEase(LeanTweenType.easeOutBack).setOnStart(delegate
							{
								// The auto-scroll moves verticalNormalizedPosition from 1 (the
								// top) down to 0.4, or 0.2 on iPad, over 0.6 s. It then returns to
								// 1, and only after that sets mIsScrollAnimComplete.
								float scrolVal = 0.4f;
								if (SCUtilities.IsDeviceIPad())
								{
									scrolVal = 0.2f;
								}
								LeanTween.value(1f, scrolVal, 0.6f).setEase(LeanTweenType.easeOutCubic).setOnUpdate(delegate(float val)
								{
									// The destroyed-object check on mCloseButton stops updates
									// after the dialog is gone, because CloseDialog does not
									// cancel these value tweens.
									if (mCloseButton != null)
									{
										mScrollRect.verticalNormalizedPosition = val;
									}
								})
									.setOnComplete(delegate()
									{
										LeanTween.value(scrolVal, 1f, 0.6f).setEase(LeanTweenType.easeOutCubic).setOnUpdate(delegate(float val)
										{
											if (mCloseButton != null)
											{
												mScrollRect.verticalNormalizedPosition = val;
											}
										})
											.setOnComplete(delegate()
											{
												// From this point, scrollbar changes can unlock the
												// start-trial button through CanStartTrial.
												mIsScrollAnimComplete = true;
											});
									});
								mCloseButton.gameObject.SetActive(true);
							});
						});
				});
		}
	}
}

/*
 * Drives the main scene's HUD for the booster pack, the offer pack icon and VIP status, and opens
 * a set of dialogs. UpdateBoosterPackPanel is built to be called again and again. Each call
 * refreshes the countdown and the animation state, while the fade-in, asset loading and teardown
 * happen only when the panel's visibility changes. Most Show...Dialog methods look up a dialog by
 * numeric scene ID through SceneHandler and only load and show it through SCDialogManager when
 * none exists. Two animations keep themselves going: the sparkle through its own end callback, and
 * the personal offer pack check through a 4-second LeanTween delayed call.
 */
namespace StarChef
{
	using System;
	using Facebook.Unity;
	using Neuron;
	using UnityEngine;
	using UnityEngine.UI;

	public partial class UserInterfaceScene : MonoBehaviour
	{
		/// <summary>
		/// Handler for the Spine Complete event, the same event RemoveOfferPackIconAnimationEvents
		/// detaches it from. It queues the animation that just finished back onto track 0, without
		/// looping, after the configured repeat delay. Each finish fires Complete again, so the
		/// icon keeps repeating with a pause until the handler is removed.
		/// </summary>
		public void OfferPackAnimationCompleted(Spine.TrackEntry inTrackEntry)
		{
			Spine.TrackEntry lTrackEntry = inTrackEntry;
			if (mOfferPackControlRef != null)
			{
				GameObject lOfferPackControlBg = mOfferPackControlRef.mOfferPackIconAnimBg;
				// The icon animation lives in a child named "offPakIcnAnim" under the background
				// object; if that child or its SkeletonGraphic is missing, nothing is queued and
				// the cycle stops.
				GameObject lOffPackAnimation = GameObject_Ext.ChildWithName(lOfferPackControlBg, "offPakIcnAnim");
				if (lOffPackAnimation != null)
				{
					Spine.Unity.SkeletonGraphic lOffPackSpineAnim = lOffPackAnimation.GetComponent<Spine.Unity.SkeletonGraphic>();
					if (lOffPackSpineAnim != null)
					{
						int lOffPackAnimDelay = SCGameVariablesConfigManager.Instance().GetOffPackHUDIconAnimRepeatDelay();
						lOffPackSpineAnim.AnimationState.AddAnimation(0, lTrackEntry.Animation, false, lOffPackAnimDelay);
					}
				}
			}
		}

		/// <summary>
		/// Detaches OfferPackAnimationCompleted by finding the same SkeletonGraphic with the same
		/// child lookup; if the lookup fails, the handler stays attached.
		/// </summary>
		private void RemoveOfferPackIconAnimationEvents()
		{
			if (mOfferPackControlRef != null)
			{
				GameObject lOfferPackControlBg = mOfferPackControlRef.mOfferPackIconAnimBg;
				GameObject lOffPackAnimation = GameObject_Ext.ChildWithName(lOfferPackControlBg, "offPakIcnAnim");
				if (lOffPackAnimation != null)
				{
					Spine.Unity.SkeletonGraphic lOffPackSpineAnim = lOffPackAnimation.GetComponent<Spine.Unity.SkeletonGraphic>();
					if (lOffPackSpineAnim != null)
					{
						lOffPackSpineAnim.AnimationState.Complete -= OfferPackAnimationCompleted;
					}
				}
			}
		}

		/// <summary>
		/// Shows the booster pack HUD panel while the pack is active, or while it is displayable
		/// and purchasable, and hides it otherwise. A null mBoosterPackPanel makes the whole call a
		/// no-op.
		/// </summary>
		public void UpdateBoosterPackPanel()
		{
			SCUserBoosterPackInfo lBoosterPackInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();
			GameObject lHUDPanel = mBoosterPackPanel;
			if (lHUDPanel != null)
			{
				GameObject lAnimContainer = null;
				Text lTimeText = null;
				// An active pack is shown whether or not it is inside its display window; an
				// inactive one needs both CanDisplay and IsPurchasable.
				if (lBoosterPackInfo.IsActive () || (lBoosterPackInfo.CanDisplay () && lBoosterPackInfo.IsPurchasable())) // show icon
				{
					// One-time setup, run only on the hidden-to-visible transition, so repeated
					// calls do not restart the fade or reload the assets.
					if (!lHUDPanel.IsVisible())
					{
						lHUDPanel.SetIsVisible(true);
						// Passing null starts the sparkle chain without hiding any earlier sparkle
						// element.
						UpdateBoosterPackPanelSparkleAnimation(null);
						lTimeText = mBoosterPackPanelRef.mBoosterPackPanelTimeText;
						SCTextConfigManager.Instance().ApplyTextToTextComponent(lTimeText, "boost_pnl_tme", false, false, false);
						lTimeText.alignment = TextAnchor.MiddleCenter;
						
						//--------------------
						// Show with a 0.3 sec fade in
						//--------------------
						lHUDPanel.SetAlpha(0f);								
						// Tweens the panel alpha from 0 to 1 over 0.3 s. On completion the panel's
						// own Image is enabled in white at alpha 0.1, so its background stays
						// faint after the fade.
						LeanTween.alpha(lHUDPanel.GetComponent<RectTransform>(), 1f, 0.3f)
						.setEase(LeanTweenType.easeInQuad)
						.setOnComplete( () => {
							var image = lHUDPanel.GetComponent<Image>();
							if( image != null ){
								image.enabled = true;
								Color color = Color.white;
								color.a = 0.1f;
								image.color = color;
							}
						});

						lAnimContainer = mBoosterPackPanelRef.mBoosterPackPanelBoosterAnim;
						// The booster animation is loaded paused and hidden here; the active
						// branch below resumes it and shows it.
						AnimationElement lBoosterAnimation = AnimationManager.Instance().LoadBoosterAnimation(lAnimContainer, lBoosterPackInfo.GetIconPath());
						lBoosterAnimation.PauseAnimations();
						lAnimContainer.SetIsVisible(false);
						if (lAnimContainer.GetComponent<Image>() != null)
						{
							lAnimContainer.GetComponent<Image>().enabled = false;
						}

						lAnimContainer = mBoosterPackPanelRef.mBoosterPackPanelIcon;
						lAnimContainer.SetGraphics(SCUtilities.GetStringArray(lBoosterPackInfo.GetThumbnailPath()));

						// Offer Panel Updation
						UpdateOfferPanels();
					}

					// The countdown end depends on state. Active: purchase time plus active
					// duration, e.g. purchased at 1000 with 3600 s duration and now 4000 gives 600
					// s left. Otherwise it is the end of the display window.
					double lCurrentTime = SCGameTimeManager.Instance().GetCurrentTime();

					double lEndTime;
					if (lBoosterPackInfo.IsActive()) // animation
					{
						lEndTime = lBoosterPackInfo.GetPurchasedTime() + lBoosterPackInfo.GetActiveDuration();

						lAnimContainer = mBoosterPackPanelRef.mBoosterPackPanelBoosterAnim;
						AnimationElement lBoosterAnimation = AnimationManager.Instance().GetAnimationElementForParent(lAnimContainer);
						// Resumed and shown first, then paused again below in the same call when
						// the pack is near expiry.
						lBoosterAnimation.ResumeAnimations();
						lAnimContainer.SetIsVisible(true);
						// Near expiry means remaining time is at most the extended display
						// duration. For example, 600 s left with an extension window of 900 s
						// pauses the booster animation and shows the extend alert.
						if (lEndTime - lCurrentTime <= lBoosterPackInfo.GetDisplayDurationExt())
						{
							lBoosterAnimation.PauseAnimations();
							// The IsAnimating check keeps the guide animation from being reloaded
							// on every call while the alert is already running.
							if (!mBoosterExtendAlertIcon.IsAnimating())
							{
								mBoosterExtendAlertIcon.SetActive(true);
								AnimationManager.Instance().LoadGuideAnimationForElement(mBoosterExtendAlertIcon, "guide/button_resize_anim", true, null);
							}
						}
						else
						{
							lBoosterAnimation.ResumeAnimations();
							mBoosterExtendAlertIcon.RemoveAllAnimations();
							mBoosterExtendAlertIcon.SetActive(false);
						}
						// While active, only the animation shows; the static thumbnail icon is
						// hidden.
						lAnimContainer = mBoosterPackPanelRef.mBoosterPackPanelIcon;
						lAnimContainer.SetIsVisible(false);
					}
					else
					{
						// Inactive but displayable: the countdown runs to display start plus
						// display duration, and only the static icon is shown.
						lEndTime = lBoosterPackInfo.GetDisplayStartTime() + lBoosterPackInfo.GetDisplayDuration();

						lAnimContainer = mBoosterPackPanelRef.mBoosterPackPanelBoosterAnim;
						AnimationElement lBoosterAnimation = AnimationManager.Instance().GetAnimationElementForParent(lAnimContainer);
						lBoosterAnimation.PauseAnimations();
						lAnimContainer.SetIsVisible(false);

						lAnimContainer = mBoosterPackPanelRef.mBoosterPackPanelIcon;
						lAnimContainer.SetIsVisible(true);
					}

					lAnimContainer = mBoosterPackPanelRef.mBoosterPackPanelActivePanel;
					lAnimContainer.SetIsVisible(lBoosterPackInfo.IsActive());
					// The active-panel graphic is replaced only when it is empty or points at a
					// different path, which avoids reloading the same image each call.
					if (lAnimContainer.GetGraphics().Count == 0 ||
						lAnimContainer.GetGraphics()[0] != lBoosterPackInfo.GetActivePanelPath())
					{
						lAnimContainer.SetGraphics(SCUtilities.GetStringArray(lBoosterPackInfo.GetActivePanelPath()));
					}

					lTimeText = mBoosterPackPanelRef.mBoosterPackPanelTimeText;
					lTimeText.gameObject.SetIsVisible(true);
					lTimeText.SetText(SCUtilities.GetShortStringForTime(lEndTime - lCurrentTime, false));

					lAnimContainer = mBoosterPackPanelRef.mBoosterPackPanelGlowAnim;
					AnimationElement lGlowAnimation = AnimationManager.Instance().GetAnimationElementForParent(lAnimContainer);
					// The glow is loaded once; later calls find the existing element and skip the
					// load.
					if (lGlowAnimation == null)
					{
						AnimationManager.Instance().LoadAnimationForElement(lAnimContainer, "ui/star_glow_anim", string.Empty, "assets/images/ui_graphics/level_up", true, 1, null);
					}
				}
				else // hide icon
				{
					// Teardown runs only on the visible-to-hidden transition. It clears the glow
					// and all three sparkle containers, then restores the offer panel layout.
					if (lHUDPanel.IsVisible())
					{
						lHUDPanel.SetIsVisible(false);

						lAnimContainer = mBoosterPackPanelRef.mBoosterPackPanelGlowAnim;
						lAnimContainer.SetIsVisible(false);
						lAnimContainer.RemoveAllChilds();

						lAnimContainer = mBoosterPackPanelRef.mBoosterPackPanelSparkleAnim[0];
						lAnimContainer.SetIsVisible(false);
						lAnimContainer.RemoveAllChilds();

						lAnimContainer = mBoosterPackPanelRef.mBoosterPackPanelSparkleAnim[1];
						lAnimContainer.SetIsVisible(false);
						lAnimContainer.RemoveAllChilds();

						lAnimContainer = mBoosterPackPanelRef.mBoosterPackPanelSparkleAnim[2];
						lAnimContainer.SetIsVisible(false);
						lAnimContainer.RemoveAllChilds();

						// When booster pack disabled - show offer
						if (SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo().HasPurchased()) // if expired - resume normal offer
						{
							SCOfferManager.Instance.BoosterPackOfferDidEnd();
						}

						UpdateOfferPanels();
					}
				}
			}
		}

		public void UpdateBoosterPackPanelSparkleAnimation(object inObject)
		{
			if (inObject != null)
			{
				if (inObject is CRenderElement)
				{
					CRenderElement lRenderElement = (CRenderElement)inObject;
					lRenderElement.SetIsVisible(false);
				}
				else
				{
					CAnimation lAnimation = (CAnimation)inObject;
					CRenderElement lRenderElement = lAnimation.GetAnimationReceiver();
					lRenderElement.SetIsVisible(false);
				}
			}

			// Random.value lies in [0, 1]. Truncating value*2 gives 0 below 0.5 and 1 from 0.5 up
			// to below 1.0. It gives 2 only when value is exactly 1.0.
			int lChoice = (int)(UnityEngine.Random.value * 2.0f);
			GameObject lBoosterPackSparkleAnim = mBoosterPackPanelRef.mBoosterPackPanelSparkleAnim[lChoice];
			if (lBoosterPackSparkleAnim != null)
			{
				// The sparkle is loaded without looping so that it ends and fires this method
				// again.
				AnimationManager.Instance().LoadAnimationForElement(lBoosterPackSparkleAnim, "ui/sparkle_anim", string.Empty, "assets/images/ui_graphics/level_up", false, 1, UpdateBoosterPackPanelSparkleAnimation);
			}
		}

		/// <summary>
		/// Shows the booster pack offer dialog (scene 15054). It uses GetBoosterPackInfo rather
		/// than the current pack info. If the dialog already exists, it is left untouched, and
		/// SetupScene runs only on the newly shown instance.
		/// </summary>
		public void ShowBoosterPackDialog(bool inDelayIfTutorialActive = false)
		{
			SCUserBoosterPackInfo lBoosterPackInfo = SCUserDetailsManager.Instance.GetBoosterPackInfo();

			BoosterPackDialog lBoosterPackDialog = (BoosterPackDialog)SceneHandler.Instance().GetDialogScene(15054);
			if (lBoosterPackDialog == null)
			{
				lBoosterPackDialog = SCDialogManager.Instance.LoadDialogFor<BoosterPackDialog>(15054, 90);
				SCDialogManager.Instance.SetupAndShowDialog(lBoosterPackDialog, 90, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 3, inDelayIfTutorialActive);

				lBoosterPackDialog.SetupScene(lBoosterPackInfo);
			}
		}

		/// <summary>
		/// Shows the booster pack status dialog (scene 15055) for the current pack. Pack info is
		/// read only when a new dialog has to be created.
		/// </summary>
		public void ShowBoosterPackStatusDialog()
		{
			BoosterPackStatusDialog lBoosterPackStatusDialog = (BoosterPackStatusDialog)SceneHandler.Instance().GetDialogScene(15055);
			if (lBoosterPackStatusDialog == null)
			{
				SCUserBoosterPackInfo lBoosterPackInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();

				lBoosterPackStatusDialog = SCDialogManager.Instance.LoadDialogFor<BoosterPackStatusDialog>(15055, 90);
				SCDialogManager.Instance.SetupAndShowDialog(lBoosterPackStatusDialog, 90, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);

				lBoosterPackStatusDialog.SetupScene(lBoosterPackInfo);
			}
		}

		/// <summary>
		/// Same pattern as the status dialog, for the collect dialog (scene 15068).
		/// </summary>
		public void ShowBoosterPackCollectDialog()
		{
			BoosterPackCollectDialog lBoosterPackCollectDialog = (BoosterPackCollectDialog)SceneHandler.Instance().GetDialogScene(15068);
			if (lBoosterPackCollectDialog == null)
			{
				SCUserBoosterPackInfo lBoosterPackInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();

				lBoosterPackCollectDialog = SCDialogManager.Instance.LoadDialogFor<BoosterPackCollectDialog>(15068, 90);
				SCDialogManager.Instance.SetupAndShowDialog(lBoosterPackCollectDialog, 90, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);

				lBoosterPackCollectDialog.SetupScene(lBoosterPackInfo);
			}
		}

		/// <summary>
		/// Refreshes mVIPCrownAnim from the holder. The bounce is applied to the VIP status button,
		/// and only when the crown child already exists.
		/// </summary>
		public void ShowVIPCrownBounceAnimation()
		{
			mVIPCrownAnim = GameObject_Ext.ChildWithName(mVIPCrownHolder, "vipCrownAnim");
			if (mVIPCrownAnim != null)
			{
				AnimationManager.Instance().LoadGuideAnimationForElement(mVIPStatusButton.gameObject, "guide/attribute_tutorial_bounce", false, null);
			}
		}

		/// <summary>
		/// Shows the VIP button only while VIP time is active and the player is above level 5. The
		/// label reads unlimited for levels whose benefit grants unlimited VIP time, and shows the
		/// begin text otherwise.
		/// </summary>
		public void CheckAndShowVIPPanel()
		{
			if (SCVIPManager.Instance.IsVIPTimeActive() && SCUserDetailsManager.Instance.GetCurrentLevelNumber() > 5)
			{
				mVIPStatusButton.gameObject.SetActive(true);

				SCVIPLevelConfig lVIPLevelConfig = SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(SCUserDetailsManager.Instance.GetVIPLevel());
				if (lVIPLevelConfig.GetBenefit().IsBenefitUnlimitedVIPTimeAvailable())
				{
					mVIPStatusDuration.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("BOOST_GOODIES_UNLIMITED"));
				}
				else
				{
					mVIPStatusDuration.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("START_VIP_PRIVILEGES_CONFIG_BEGIN"));
				}

				SetUpVIPCrownAnimation(mVIPCrownHolder);
			}
		}

		/// <summary>
		/// Countdown is VIP start plus duration minus now. For example, start 1000, duration 86400
		/// and now 50000 give 37400 s. Text is set only when the formatted string changes, and
		/// unlimited levels keep their fixed label.
		/// </summary>
		public void UpdateVIPStatusPanel()
		{
			if (SCVIPManager.Instance.IsVIPTimeActive())
			{
				SCVIPLevelConfig lVIPLevelConfig = SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(SCUserDetailsManager.Instance.GetVIPLevel());
				if (!lVIPLevelConfig.GetBenefit().IsBenefitUnlimitedVIPTimeAvailable())
				{
					string lVIPStatusString = SCUtilities.GetShortStringForTime(SCUserDetailsManager.Instance.GetVIPStartTime() + SCUserDetailsManager.Instance.GetVIPDuration() - SCGameTimeManager.Instance().GetCurrentTime(), false);
					if (mVIPStatusDuration.text != lVIPStatusString)
					{
						mVIPStatusDuration.SetText(lVIPStatusString);
					}
				}
			}
			else if (mVIPStatusButton.IsActive())
			{
				mVIPStatusButton.gameObject.SetActive(false);
				mShouldShowVIPCrown = true;
			}
		}

		/// <summary>
		/// Unlike CheckAndShowVIPPanel, this does not check IsVIPTimeActive, and it always shows
		/// the unlimited label. It only requires the player to be above level 5.
		/// </summary>
		public void ShowVIPStatusAfterIAP()
		{
			if (SCUserDetailsManager.Instance.GetCurrentLevelNumber() > 5)
			{
				mVIPStatusButton.gameObject.SetActive(true);

				if (mVIPIntroDlgBtn.IsActive())
				{
					mVIPIntroDlgBtn.gameObject.SetActive(false);
				}

				SetUpVIPCrownAnimation(mVIPCrownHolder);

				mVIPStatusDuration.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("BOOST_GOODIES_UNLIMITED"));
			}
		}

		public void SetVIPStatusDurationAsUnlimited()
		{
			mVIPStatusDuration.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("BOOST_GOODIES_UNLIMITED"));
		}

		/// <summary>
		/// Creates the crown only when the holder has no child named "vipCrownAnim", so repeated
		/// calls do not duplicate it. The scale and offset are applied to the holder's
		/// RectTransform, with separate values for iPad.
		/// </summary>
		public void SetUpVIPCrownAnimation(GameObject holder)
		{
			mVIPCrownAnim = GameObject_Ext.ChildWithName(holder, "vipCrownAnim");
			RectTransform lPlayerLevelHolderTransform = holder.GetComponent<RectTransform>();

			if (mVIPCrownAnim == null && mVIPCrownPrefab != null && holder != null)
			{
				if (SCUtilities.IsDeviceIPad())
				{
					lPlayerLevelHolderTransform.localScale = new Vector3(0.004f, 0.004f, 0.01f);
					lPlayerLevelHolderTransform.anchoredPosition = new Vector2(6f, -7f);
				}
				else
				{
					lPlayerLevelHolderTransform.localScale = new Vector3(0.003f, 0.003f, 0.01f);
					lPlayerLevelHolderTransform.anchoredPosition = new Vector2(6f, -5f);
				}

				mVIPCrownAnim = GameObject.Instantiate(mVIPCrownPrefab);

				Spine.Unity.SkeletonGraphic vipCrownSpineAnim = mVIPCrownAnim.GetComponent<Spine.Unity.SkeletonGraphic>();
				if (vipCrownSpineAnim != null)
				{
					// Clears tracks and resets slots before parenting, so the instance starts from
					// its setup pose. It is then named so that later ChildWithName lookups find
					// it.
					vipCrownSpineAnim.AnimationState.ClearTracks();
					vipCrownSpineAnim.Skeleton.SetSlotsToSetupPose();
					mVIPCrownAnim.name = "vipCrownAnim";
					holder.AddChild(mVIPCrownAnim);

					if (vipCrownSpineAnim != null)
					{
						vipCrownSpineAnim.AnimationState.SetAnimation(0, "vip_crown_loop", true);
					}
				}
			}
		}

		/// <summary>
		/// A personal offer pack counts as new while it can be displayed and has not been shown.
		/// While it is new, one top-menu icon animates, chosen in the order cash, then coins, then
		/// goodies, by which count is positive.
		/// </summary>
		public void UpdatePersonalOfferPackAnim(object inObject)
		{
			TopMenu lTopMenu = SceneHandler.Instance().mTopMenu;
			bool lIsStarterPackNew = false;

			SCUserOfferStore personalOfferPack = SCUserDetailsManager.Instance.GetPersonalOfferPack();
			if (personalOfferPack.CanDisplay() && !personalOfferPack.HasShown())
			{
				lIsStarterPackNew = true;
			}
			else
			{
				lIsStarterPackNew = false;
			}

			if (lIsStarterPackNew)
			{
				if (personalOfferPack.GetOfferCashCount() > 0)
				{
					lTopMenu.StartCashPackAnimation();
					lTopMenu.ShowCashIconBounceAnim();
				}
				else if (personalOfferPack.GetOfferCoinsCount() > 0)
				{
					lTopMenu.StartCoinsPackAnimation();
					lTopMenu.ShowCoinsIconBounceAnim();
				}
				else if (personalOfferPack.GetOfferGoodiesCount() > 0)
				{
					lTopMenu.StartGoodiesPackAnimation();
					lTopMenu.ShowGoodiesIconBounceAnim();
				}

				// Re-checks every 4 s while the pack stays new; once it is shown or can no longer
				// display, the next check stops all three animations.
				LeanTween.delayedCall(4f, () => {
					UpdatePersonalOfferPackAnim(null);
				});
			}
			else
			{
				lTopMenu.StopCashPackAnimation();
				lTopMenu.StopCoinsPackAnimation();
				lTopMenu.StopGoodiesPackAnimation();
			}
		}

		/// <summary>
		/// When the offer pack control is hidden, the booster panel moves to the offer control's
		/// initial position and takes its slot. When the control is visible, positions are left as
		/// they are.
		/// </summary>
		public void UpdateOfferPanels()
		{
			GameObject lBoosterPanel = mBoosterPackPanel;
			GameObject lOfferPackPanel = mOfferPackControl;

			if (lOfferPackPanel != null && lBoosterPanel != null)
			{
				if (!lOfferPackPanel.IsVisible())
				{
					mBoosterPackPanel.transform.localPosition = mOfferPackControlInitPos;
				}
			}
		}


		// -------------------------------------------------------------------------
		// Show Special Animation
		// -------------------------------------------------------------------------
		public void ShowSpecialAnimForElement(GameObject inObj, string inAnim = "", string inAssetPath = "", AniamtionSelector inDidEndSel = null)
		{
			// Creates an 82x90 RectTransform host under inObj for a one-shot animation. An empty
			// inAnim falls back to the star blast animation, and SpecialAnimDidEnd removes the
			// host when the animation ends.
			GameObject that = inObj;

			GameObject lSpecialAnim = new GameObject();
			RectTransform lSpecialAnimRectTransform = lSpecialAnim.AddComponent<RectTransform>();
			lSpecialAnimRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 82.0f);
			lSpecialAnimRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 90.0f);

			that.AddChild(lSpecialAnim);

			string lSpecialAnimation = inAnim;
			if (lSpecialAnimation.Length == 0)
			{
				lSpecialAnimation = "ui/star_blast_anim";
			}
			AnimationManager.Instance().LoadAnimationForElement(lSpecialAnim, lSpecialAnimation, string.Empty, inAssetPath, false, 0, SpecialAnimDidEnd);
		}

		/// <summary>
		/// End callback for ShowSpecialAnimForElement; destroys the GameObject of the finished
		/// animation element.
		/// </summary>
		public void SpecialAnimDidEnd(object inObject)
		{
			AnimationElement lAnimationElement = (AnimationElement)inObject;
			if (lAnimationElement != null)
			{
				Destroy(lAnimationElement.gameObject);
			}
		}

		public void ShowRateNowScene()
		{
			// The sound plays on every call, even when the dialog is already open.
			SCAudioManager.SC_PLAY_SFX("notifier_02_48k");
			RateNowScene lRateNowScene = (RateNowScene)SceneHandler.Instance().GetDialogScene(15028);
			if (lRateNowScene == null)
			{
				lRateNowScene = SCDialogManager.Instance.LoadDialogFor<RateNowScene>(15028, 90);
				SCDialogManager.Instance.SetupAndShowDialog(lRateNowScene, 90, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 4, false);
			}
		}

		/// <summary>
		/// Here and in the following dialogs, an existing instance is made visible again instead of
		/// being reloaded.
		/// </summary>
		public void ShowPlayWithFriendScene()
		{
			PlayWithFriendDialog lPlayWithFriendDialog = (PlayWithFriendDialog)SceneHandler.Instance().GetDialogScene(15031);
			if (lPlayWithFriendDialog == null)
			{
				lPlayWithFriendDialog = SCDialogManager.Instance.LoadDialogFor<PlayWithFriendDialog>(15031, 90);
				SCDialogManager.Instance.SetupAndShowDialog(lPlayWithFriendDialog, 90, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
			}
			else
			{
				lPlayWithFriendDialog.gameObject.SetIsVisible(true);
			}
		}

		public void ShowFacebookLoginDialogForFirstHelpReq()
		{
			FacebookLoginAlertDialog lFBLoginAlertDialog = (FacebookLoginAlertDialog)SceneHandler.Instance().GetDialogScene(15066);
            if (lFBLoginAlertDialog == null)
            {
				lFBLoginAlertDialog = SCDialogManager.Instance.LoadDialogFor<FacebookLoginAlertDialog>(15066, 90);
				SCDialogManager.Instance.SetupAndShowDialog(lFBLoginAlertDialog, 90, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
            }
			else
			{
				lFBLoginAlertDialog.gameObject.SetIsVisible(true);
			}
		}

		/// <summary>
		/// Reminder check. The level must be at or past the start level and either on the repeat
		/// interval, just after app open, or just after an update. It also needs no active tutorial
		/// and no saved Facebook or game center ID.
		/// </summary>
		public void CheckAndShowGPGSorFacebookReminderDialog()
		{
			bool IsShowGPGSorFacebookLoginReminderDialog = false;
			int lCurrentGameLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			int lGPGSorFacebookLoginReminderStatrLevel = SCGameVariablesConfigManager.Instance().GetLevelForFBorGPGSloginReminderBegin();
			int lGPGSorFacebookLoginRemindRepeatInterval = SCGameVariablesConfigManager.Instance().GetRepeatIntervalForGPGSorFBloginReminder();

			if ( lCurrentGameLevel >= lGPGSorFacebookLoginReminderStatrLevel ) {				
				// Example: start level 10, interval 5. Levels 10, 15 and 20 match because
				// (20-10)%5 is 0, while 17 does not. An interval of 0 throws
				// DivideByZeroException.
				if( Math.Abs(lCurrentGameLevel - lGPGSorFacebookLoginReminderStatrLevel) % lGPGSorFacebookLoginRemindRepeatInterval == 0 || mAppJustOpened || SCUserStateManager.Instance.IsJustUpdatedAppAPK() ) {			
					if( SCTutorialManager.Instance().GetIsTutorialActive() == false && SCUserDetailsManager.Instance.isSavedFacebookID() == false && SCGameCenterManager.Instance.IsSavedGameCenterID() == false ) {
						IsShowGPGSorFacebookLoginReminderDialog = true;
					}
				}
			}

			if( IsShowGPGSorFacebookLoginReminderDialog ) {
				ShowGPGSorFacebookReminderDialog();
			}
			// Cleared on every call, so the just-opened path applies only to the first check after
			// launch.
			mAppJustOpened = false;
		}

		/// <summary>
		/// After a purchase, the reminder shows only for the first two in-app purchases at or past
		/// the start level, and only with no saved IDs. No interval or tutorial check is made here.
		/// </summary>
		public void CheckAndShowGPGSorFacebookReminderDialogAfterInAppPurchase()
		{
			int lInAppPurchaseNumber = SCUserDetailsManager.Instance.GetInAppPurchaseNumber();
			int lCurrentGameLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			int lGPGSorFacebookLoginReminderStatrLevel = SCGameVariablesConfigManager.Instance().GetLevelForFBorGPGSloginReminderBegin();
			bool IsShowGPGSorFacebookLoginReminderDialog = false;

			if( lInAppPurchaseNumber <= 2 && lCurrentGameLevel >= lGPGSorFacebookLoginReminderStatrLevel ) {	
				if( SCUserDetailsManager.Instance.isSavedFacebookID() == false && SCGameCenterManager.Instance.IsSavedGameCenterID() == false ) {
					IsShowGPGSorFacebookLoginReminderDialog = true;
				}

				if( IsShowGPGSorFacebookLoginReminderDialog ) {
					ShowGPGSorFacebookReminderDialog();
				}
			}
		}

		/// <summary>
		/// Loads this dialog at 75 rather than the 90 used elsewhere, with the last setup argument
		/// true. It refreshes the button state right after showing.
		/// </summary>
		public void ShowGPGSorFacebookReminderDialog()
		{
			GPGSorFacebookReminderDialog lGPGSorFacebookReminderDialog = (GPGSorFacebookReminderDialog)SceneHandler.Instance().GetDialogScene(15189);
            if ( lGPGSorFacebookReminderDialog == null )
            {
				lGPGSorFacebookReminderDialog = SCDialogManager.Instance.LoadDialogFor<GPGSorFacebookReminderDialog>(15189, 75);
				SCDialogManager.Instance.SetupAndShowDialog(lGPGSorFacebookReminderDialog, 75, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 4, true);
				lGPGSorFacebookReminderDialog.UpdateButtonStatus();
            }
			else
			{
				lGPGSorFacebookReminderDialog.gameObject.SetIsVisible(true);
			}
		}
		
		public void ShowYouHaveAGiftScene()
		{
			YouHaveAGiftDialog lYouHaveAGiftDialog = (YouHaveAGiftDialog)SceneHandler.Instance().GetDialogScene(15032);
			if (lYouHaveAGiftDialog == null)
			{
				lYouHaveAGiftDialog =  SCDialogManager.Instance.LoadDialogFor<YouHaveAGiftDialog>(15032, 90);
				SCDialogManager.Instance.SetupAndShowDialog(lYouHaveAGiftDialog, 90, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 4, false);
			}
			else
			{
				lYouHaveAGiftDialog.gameObject.SetIsVisible(true);
			}
		}

		// GME / STE / Server support credit

		public void ShowPlacementDefectDialog()
		{
		}

        public void ShowWineCounterUpgradeCreditDialog()
        {
        }

		public void ShowServerDownCreditDialog()
		{
			ServerDownCreditDialog lServerDownCreditDialog = (ServerDownCreditDialog)SceneHandler.Instance().GetDialogScene(15039);
			if (lServerDownCreditDialog == null)
			{
				lServerDownCreditDialog = SCDialogManager.Instance.LoadDialogFor<ServerDownCreditDialog>(15039, 90);
				SCDialogManager.Instance.SetupAndShowDialog(lServerDownCreditDialog, 90, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 1, false);
			}
			else
			{
				lServerDownCreditDialog.gameObject.SetIsVisible(true);
			}
		}

		/// <summary>
		/// Shows the support credit alert only on the player's own scene, and returns early when
		/// all five credit values are zero. The message starts as the generic FB_RWD_CLAIM text and
		/// is replaced by the first branch that matches.
		/// </summary>
		public void ShowGMESupportCreditDialog()
		{
			// Only Show on Menu Scene
			if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
			{
				int lSTECashValue = SCStarChefDelegate.Instance().getSTECashValue();
				int lSTECoinValue = SCStarChefDelegate.Instance().getSTECoinValue();
				int lSTEGoodiesValue = SCStarChefDelegate.Instance().getSTEGoodiesValue();
				int lSTEStdChefHatValue = SCStarChefDelegate.Instance().getSTEStandardChefHatValue();
				int lSTEPreChefHatValue = SCStarChefDelegate.Instance().getSTEPremiumChefHatValue();

				if (lSTECashValue == 0 && lSTECoinValue == 0 && lSTEGoodiesValue == 0 && lSTEStdChefHatValue == 0 && lSTEPreChefHatValue == 0)
					// No support credits avaiable
					return;

				string lMessage = CLocalizationManager.Instance().GetLocalizedStringForKey("FB_RWD_CLAIM");

				// Branch order matters. With cash 50, coins 0 and goodies 10, the cash-only branch
				// wins and goodies go unmentioned. Chef hat branches are reached only when cash
				// and coins are both zero, and goodies alone match no branch, which keeps the
				// generic text.
				if (lSTECashValue > 0 && lSTECoinValue > 0 && lSTEGoodiesValue > 0)
				{
					string lFormat = CLocalizationManager.Instance().GetLocalizedStringForKey("SUPPORT_CREDIT_DESC_CASH_COIN_GOODIES");
					lMessage = CUtilities.CStringWithFormat(lFormat, lSTECashValue, lSTECoinValue, lSTEGoodiesValue);
				}
				else if (lSTECashValue > 0 && lSTECoinValue > 0 && lSTEGoodiesValue == 0)
				{
					string lFormat = CLocalizationManager.Instance().GetLocalizedStringForKey("SUPPORT_CREDIT_DESC_CASH_COIN");
					lMessage = CUtilities.CStringWithFormat(lFormat, lSTECashValue, lSTECoinValue);
				}
				else if (lSTECashValue > 0 && lSTECoinValue == 0)
				{
					string lFormat = CLocalizationManager.Instance().GetLocalizedStringForKey("SUPPORT_CREDIT_DESC_CASH");
					lMessage = CUtilities.CStringWithFormat(lFormat, lSTECashValue);
				}
				else if (lSTECashValue == 0 && lSTECoinValue > 0)
				{
					string lFormat = CLocalizationManager.Instance().GetLocalizedStringForKey("SUPPORT_CREDIT_DESC_COIN");
					lMessage = CUtilities.CStringWithFormat(lFormat, lSTECoinValue);
				}
				else if (lSTEStdChefHatValue > 0 && lSTEPreChefHatValue == 0)
				{
					string lFormat = CLocalizationManager.Instance().GetLocalizedStringForKey("SUPPORT_CREDIT_DESC_CHEF_HAT_STD");
					lMessage = CUtilities.CStringWithFormat(lFormat, lSTEStdChefHatValue);
				}
				else if (lSTEPreChefHatValue > 0 && lSTEStdChefHatValue == 0)
				{
					string lFormat = CLocalizationManager.Instance().GetLocalizedStringForKey("SUPPORT_CREDIT_DESC_CHEF_HAT_PRE");
					lMessage = CUtilities.CStringWithFormat(lFormat, lSTEPreChefHatValue);
				}
				else if (lSTEStdChefHatValue > 0 && lSTEPreChefHatValue > 0)
				{
					string lFormat = CLocalizationManager.Instance().GetLocalizedStringForKey("SUPPORT_CREDIT_DESC_CHEF_HAT_BOTH");
					lMessage = CUtilities.CStringWithFormat(lFormat, lSTEStdChefHatValue, lSTEPreChefHatValue);
				}

				SCUtilities.ShowAlertDialogForString("GME_CREDIT_HDR", lMessage, 133, "SUPPORT_CREDIT_COLLECT", string.Empty);

				// Records that the credit dialog was displayed; this method does not read the flag
				// itself.
				SCUserStateManager.Instance.SetServerCreditDialogDisplayed(true);
			}
		}
	}
}

/*
 * Drives the side-panel widgets of the user interface scene: the goal control, the chef hats
 * button and panel, the daily calendar event and coming-soon controls, the cross-promo, VIP and
 * PIL buttons, and the offer pack control. Every slide animation moves a widget along local x with
 * LeanTween, between its cached initial position (slid in) and that position plus its own width
 * (slid out). The calendar and offer controls are shown once to set up text, glow and sparkles,
 * then refreshed by Update methods that count time down from a start time. When a countdown runs
 * out, they hide the control and update stored user state. Sparkle effects cycle through three
 * slots by passing their own method back to the animation manager as the callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Neuron;

namespace StarChef
{
	public partial class UserInterfaceScene : MonoBehaviour
	{
		// Goal Control
		public void RemoveSpecialEventGoalControl()
		{
			// A missing control is ignored; otherwise the control is only hidden, not destroyed,
			// so it can be shown again later.
			if (mSplEventGoalControl != null)
			{
				GameObject_Ext.SetIsVisible(mSplEventGoalControl, false);
			}
		}

		public void SlideOutSpecialEventPanel()
		{
			// Sliding out happens only while the player's own scene is current; on other scenes
			// the control is left where it is.
			if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
			{
				GameObject splEventGoalControl = mSplEventGoalControl;
				if (splEventGoalControl != null && GameObject_Ext.IsVisible(splEventGoalControl))
				{
					// Slide-out target is the initial x plus the panel width, so the panel moves
					// right by its own width. For example, an initial x of 100 and a width of 200
					// give 300, or 320 when IsDeviceIPhoneX reports true.
					float width = splEventGoalControl.GetComponent<RectTransform>().rect.width;
					if (SCUtilities.IsDeviceIPhoneX())
						width = splEventGoalControl.GetComponent<RectTransform>().rect.width + 20;//LEAN_TWEEN_TAG:CHANGE WIDTH ON IPHONE X 

					LeanTween.moveLocalX(splEventGoalControl, mSplEventGoalControlInitPos.x + width, SC_BOTTOM_UI_SHOW_ANIM_DURATION).setEase(LeanTweenType.easeOutCubic);
				}
			}
		}


		public void SlideOutDailyChallengePanel()
		{
			// Same guard, source control and offset as SlideOutSpecialEventPanel, so both methods
			// move the same goal control.
			if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
			{
				GameObject splEventGoalControl = mSplEventGoalControl;
				if (splEventGoalControl != null && GameObject_Ext.IsVisible(splEventGoalControl))
				{
					float width = splEventGoalControl.GetComponent<RectTransform>().rect.width;
					if (SCUtilities.IsDeviceIPhoneX())
						width = splEventGoalControl.GetComponent<RectTransform>().rect.width + 20;//LEAN_TWEEN_TAG:CHANGE WIDTH ON IPHONE X 

					LeanTween.moveLocalX(splEventGoalControl, mSplEventGoalControlInitPos.x + width, SC_BOTTOM_UI_SHOW_ANIM_DURATION).setEase(LeanTweenType.easeOutCubic);
				}
			}
		}

		// Chef Hats
		public void LoadChefHatsPanel()
		{
			// Loads the panel and calls Show(false, false), then hides the chef hats button, so
			// the button stays hidden until CheckAndShowChefHatsPanel runs.
			mChefHatsPanel.Load();
			mChefHatsPanel.Show(false, false);
			Button chefHatsBtn = mSCChefHatsButton;
			GameObject_Ext.SetIsVisible(chefHatsBtn.gameObject, false);
		}

		public void CheckAndShowChefHatsPanel()
		{
			Button chefHatsBtn = mSCChefHatsButton;
			// The button appears once the player's level reaches the configured chef hats level.
			// For example, a configured level of 5 shows it at level 5 or higher and hides it at
			// level 4.
			if (SCGameVariablesConfigManager.Instance().GetChefHatsLevel() <= SCUserDetailsManager.Instance.GetCurrentLevelNumber())
			{
				if (chefHatsBtn != null)
				{
					GameObject_Ext.SetIsVisible(chefHatsBtn.gameObject, true);
				}
			}
			else
			{
				if (chefHatsBtn != null)
				{
					GameObject_Ext.SetIsVisible(chefHatsBtn.gameObject, false);
				}
			}
		}

		public void ChefHatsPanelWillShow(System.Object inObject)
		{
			GameObject chefHatsBtn = mSCChefHatsButton.gameObject;
			if (chefHatsBtn != null)
			{
				// The button is activated so its alpha can be set to 0, then deactivated again, so
				// it is both transparent and inactive while the panel is on screen.
				SetUIChefHatsButtonActive(true);
				GameObject_Ext.SetAlpha(chefHatsBtn, 0);
				SetUIChefHatsButtonActive(false);
			}
		}

		public void ChefHatsPanelDidHide(System.Object inObject)
		{
			// Show Chef Hats Icon
			GameObject chefHatsBtn = mSCChefHatsButton.gameObject;
			if (chefHatsBtn != null)
			{
				// Alpha is restored first, then the button gets its single graphic and is
				// reactivated before the fade tween starts; the normal and pressed graphics arrive
				// only when that tween ends.
				GameObject_Ext.SetAlpha(chefHatsBtn, 1);
				Button_Ext.SetGraphics(chefHatsBtn.GetComponent<Button>(), SCUtilities.GetStringArray("assets/images/ui_graphics/gameplay_scene/chef_hat_icon_s.png", null));
				SetUIChefHatsButtonActive(true);
				// The lambda captures chefHatsBtn and passes it as the object that
				// ChefHatsButtonFadeAnimationDidEnd casts back to GameObject.
				LeanTween.alpha(chefHatsBtn.GetComponent<RectTransform>(), 1f, 0.1f).setOnComplete(() =>
				{
					ChefHatsButtonFadeAnimationDidEnd(chefHatsBtn);
				});
			}

			// After the chef hats panel hides, the calendar, challenge and cross-promo widgets
			// slide back to their initial positions; each slide-in does nothing for a widget that
			// is missing or hidden.
			SlideInDailyChallengePanel();
			SlideInDailyCalendarCmngSoonPanel();
			SlideInDailyCalendarEventPanel();
			SlideInRemyCrossPromoBtn();
            // The VIP panel is slid back only when IsDeviceIPhoneX reports true.
            if (SCUtilities.IsDeviceIPhoneX())
                SlideInVipPanel();
        }

		public void ChefHatsButtonFadeAnimationDidEnd(System.Object inObject)
		{
			// The object must be the button's GameObject; a null argument does nothing, and any
			// other type fails the cast.
			if (inObject != null)
			{
				GameObject chefHatsBtn = (GameObject)inObject;

				SetUIChefHatsButtonActive(true);
				// Sets separate graphics for the button's normal and pressed states, replacing the
				// single graphic set while the fade ran.
				Button_Ext.SetGraphics(chefHatsBtn.GetComponent<Button>(), SCUtilities.GetStringArray("assets/images/ui_graphics/gameplay_scene/chef_hat_icon_n.png",
																						 "assets/images/ui_graphics/gameplay_scene/chef_hat_icon_p.png", null));
			}
		}


		// Daily Cal Event Control
		public void SlideInSpecialEventPanel()
		{
			GameObject splEventGoalControl = mSplEventGoalControl;
			if (splEventGoalControl != null && GameObject_Ext.IsVisible(splEventGoalControl))
			{
				// Slide-in returns the goal control to its cached initial x, which undoes the
				// width offset added by the slide-out methods.
				LeanTween.moveLocalX(splEventGoalControl, mSplEventGoalControlInitPos.x, SC_BOTTOM_UI_SHOW_ANIM_DURATION).setEase(LeanTweenType.easeOutCubic);
			}
		}
		public void SlideInDailyChallengePanel()
		{
			GameObject splEventGoalControl = mSplEventGoalControl;
			if (splEventGoalControl != null && GameObject_Ext.IsVisible(splEventGoalControl))
			{
				LeanTween.moveLocalX(splEventGoalControl, mSplEventGoalControlInitPos.x, SC_BOTTOM_UI_SHOW_ANIM_DURATION).setEase(LeanTweenType.easeOutCubic);
			}
		}
		public void ShowDailyCalendarEventControlIfHiddenForEvent(int inEventId)
		{
		}
		
		public void ShowDailyCalendarEventControlAnimation()
		{
			GameObject dailyCalendarEventControl = mDailyCalendarControl;
			if (dailyCalendarEventControl != null)
			{
				// Plays a bounce guide animation together with a star blast on the calendar
				// control to draw the player's attention to it.
				AnimationManager.Instance().LoadGuideAnimationForElement(dailyCalendarEventControl, "guide/attribute_bounce");
				ShowSpecialAnimForElement(dailyCalendarEventControl, "ui/star_blast_anim", "assets/images/particles");
			}
		}

		public void AddTickAfterDayGoalCompletion()
		{
			// The tick on the daily calendar marks a finished day goal; the visibility check makes
			// repeated calls harmless.
			GameObject TickImage = mDailyCalendarControlRef.mDailyCalendarDayGoalDone;
			if (TickImage != null)
			{
				if (!GameObject_Ext.IsVisible(TickImage))
				{
					GameObject_Ext.SetIsVisible(TickImage, true);
				}
			}
		}

		public void RemoveTickOnDayGoalStart()
		{
			// Clears the day-goal tick when a new day goal starts; it is called from the countdown
			// expiry path in UpdateDailyCalendarEventControl.
			GameObject TickImage = mDailyCalendarControlRef.mDailyCalendarDayGoalDone;
			if (TickImage != null)
			{
				if (GameObject_Ext.IsVisible(TickImage))
				{
					GameObject_Ext.SetIsVisible(TickImage, false);
				}
			}
		}

		public void ShowDailyCalendarEventControlForEvent()
		{
			// The cross-promo button and the calendar control are not shown together;
			// RemoveDailyCalendarEventControl asks for the button to be reconsidered once the
			// calendar hides.
			if(GameObject_Ext.IsVisible(mRemyCrossPromoBtn.gameObject))
			{
				mRemyCrossPromoBtn.gameObject.SetActive(false);
			}

			GameObject dailyCalendarEventControl = mDailyCalendarControl;
			// Full setup runs only when the control exists and is hidden. A control that is
			// already visible is just slid back in, so glow, text and sparkles are not set up
			// twice.
			if(dailyCalendarEventControl != null && !GameObject_Ext.IsVisible(dailyCalendarEventControl))
			{
				GameObject_Ext.SetIsVisible(dailyCalendarEventControl, true);

				GameObject starGlow = mDailyCalendarControlRef.mDailyCalendarStarGlow;
				AnimationManager.Instance().LoadAnimationForElement(starGlow, "ui/star_glow_anim", string.Empty, "assets/images/ui_graphics/level_up", true);

				// All three sparkle slots are hidden before the cycle starts, so only the slot
				// picked by ShowDailyCalendarEventSparkleAnimation is ever seen.
				GameObject_Ext.SetIsVisible(mDailyCalendarControlRef.mDailyCalendarSparkleAnim[0], false);
				GameObject_Ext.SetIsVisible(mDailyCalendarControlRef.mDailyCalendarSparkleAnim[1], false);
				GameObject_Ext.SetIsVisible(mDailyCalendarControlRef.mDailyCalendarSparkleAnim[2], false);
				ShowDailyCalendarEventSparkleAnimation(null);

				GameObject_Ext.SetGraphics(mDailyCalendarControlRef.mDailyCalendarIcon, new List<string>(){
					"assets/images/ui_graphics/common/daily_calendar_icon.png"
				});

				Text dailyCalendarTimeText = mDailyCalendarControlRef.mDailyCalendarTimeText;
				SCTextConfigManager.Instance().ApplyTextToTextComponent(dailyCalendarTimeText, "offer_pack_time");

				Text dailyCalendarDayText = mDailyCalendarControlRef.mDailyCalendarDayText;
				SCTextConfigManager.Instance().ApplyTextToTextComponent(dailyCalendarDayText, "dly_cal_scne_day");

				// Both the day label and the day number are turned to 13 degrees around z and
				// given fixed RGBA colours.
				Vector3 currentRotation = dailyCalendarDayText.gameObject.transform.eulerAngles;
				currentRotation.z = 13f;
				dailyCalendarDayText.gameObject.transform.eulerAngles = currentRotation;
				dailyCalendarDayText.color = UIUtilities.ConvertToUnityFontColor(231, 76, 60, 255);

				Text dailyCalendarDayNumberText = mDailyCalendarControlRef.mDailyCalendarDayNumberText;
				// The extra true argument is passed only for the day number text; the day label
				// and the time text use the two-argument form.
				SCTextConfigManager.Instance().ApplyTextToTextComponent(dailyCalendarDayNumberText, "dl_cal_day_num_text", true);

				Vector3 currentDayNumberRotation = dailyCalendarDayNumberText.gameObject.transform.eulerAngles;
				currentDayNumberRotation.z = 13f;
				dailyCalendarDayNumberText.gameObject.transform.eulerAngles = currentDayNumberRotation;
				dailyCalendarDayNumberText.color = UIUtilities.ConvertToUnityFontColor(135, 129, 124, 255);
			}
			else
			{
				SlideInDailyCalendarEventPanel();
			}
		}

		public void ShowDailyCalendarCmngSoonControlForEvent()
		{
			if (GameObject_Ext.IsVisible(mRemyCrossPromoBtn.gameObject))
			{
				mRemyCrossPromoBtn.gameObject.SetActive(false);
			}

			GameObject dailyCalendarCmngSoonControl = mDailyCalendarComingSoonCntrl;
			// Same show-once pattern as the event control: setup happens only when the coming-soon
			// control exists and is hidden. Unlike the event control, it has no slide-in fallback.
			if (dailyCalendarCmngSoonControl != null && !GameObject_Ext.IsVisible(dailyCalendarCmngSoonControl))
			{
				GameObject_Ext.SetIsVisible(dailyCalendarCmngSoonControl, true);

				Text dailyCalCmgSoonRemTimeText = mDailyCalendarComingSoonCntrlRef.mDailyCalCmngSoonRemTimetext;
				SCTextConfigManager.Instance().ApplyTextToTextComponent(dailyCalCmgSoonRemTimeText, "offer_pack_time");
				// The remaining-time text is made visible explicitly after its placeholder text is
				// applied.
				GameObject_Ext.SetIsVisible(dailyCalCmgSoonRemTimeText.gameObject, true);

				GameObject starGlow = mDailyCalendarComingSoonCntrlRef.mDailyCalendarCmngSoonStarGlow;
				AnimationManager.Instance().LoadAnimationForElement(starGlow, "ui/star_glow_anim", string.Empty, "assets/images/ui_graphics/level_up", true);

				GameObject_Ext.SetIsVisible(mDailyCalendarComingSoonCntrlRef.mDailyCalCmngSoonSparleAnim[0], false);
				GameObject_Ext.SetIsVisible(mDailyCalendarComingSoonCntrlRef.mDailyCalCmngSoonSparleAnim[1], false);
				GameObject_Ext.SetIsVisible(mDailyCalendarComingSoonCntrlRef.mDailyCalCmngSoonSparleAnim[2], false);
				ShowDailyCalendarCmngSoonEvntSparkleAnim(null);
			}
		}

		public void ShowDailyCalendarEventSparkleAnimation(System.Object inObject)
		{
			// Each call hides the slot that just played, advances the index modulo 3 and plays the
			// sparkle in the next slot. For example, index 2 becomes 0, so the slots run 0, 1, 2,
			// 0.
			GameObject_Ext.SetIsVisible(mDailyCalendarControlRef.mDailyCalendarSparkleAnim[mDailyCalendarEventSparkleIndex], false);
			mDailyCalendarEventSparkleIndex = (mDailyCalendarEventSparkleIndex + 1) % 3;

			GameObject sparkleObject = mDailyCalendarControlRef.mDailyCalendarSparkleAnim[mDailyCalendarEventSparkleIndex];
			// The method hands itself to LoadAnimationForElement as the callback, so the cycle
			// keeps going for as long as the manager keeps calling it back.
			AnimationManager.Instance().LoadAnimationForElement(sparkleObject, "ui/sparkle_anim", string.Empty, "assets/images/ui_graphics/level_up", false, 1, ShowDailyCalendarEventSparkleAnimation);
		}

		public void ShowDailyCalendarCmngSoonEvntSparkleAnim(System.Object inObject)
		{
			// The coming-soon control has its own index field, so its rotation runs separately
			// from the event control's sparkles.
			GameObject_Ext.SetIsVisible(mDailyCalendarComingSoonCntrlRef.mDailyCalCmngSoonSparleAnim[mDailyCalCmngSoonSparkleIndex], false);
			mDailyCalCmngSoonSparkleIndex = (mDailyCalCmngSoonSparkleIndex + 1) % 3;

			GameObject sparkleObject = mDailyCalendarComingSoonCntrlRef.mDailyCalCmngSoonSparleAnim[mDailyCalCmngSoonSparkleIndex];
			AnimationManager.Instance().LoadAnimationForElement(sparkleObject, "ui/sparkle_anim", string.Empty, "assets/images/ui_graphics/level_up", false, 1, ShowDailyCalendarCmngSoonEvntSparkleAnim);
		}

		public void UpdateDailyCalendarEventControl()
		{
			GameObject dailyCalendarControl = mDailyCalendarControl;
			if (dailyCalendarControl != null && GameObject_Ext.IsVisible(dailyCalendarControl))
			{
				Text dailyCalendarTimeText = mDailyCalendarControlRef.mDailyCalendarTimeText;

				// Remaining time is the configured day duration minus the seconds elapsed since
				// the current day's goal started.
				double currentGoalDayStartTime = SCDailyCalendarEventManager.Instance.GetDailyCalendarGoalDayStartTimeForDay(SCDailyCalendarEventManager.Instance.GetDailyCalendarDayNumber());
				double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
				int dayDuration = SCDailyCalendarEventManager.Instance.GetDailyCalendarGoalDuration();
				double remainingTime = dayDuration - SCUtilities.GetTimeDifferenceInSeconds(currentTime, currentGoalDayStartTime);
				// A negative remainder means the day has ended. For example, a duration of 86400
				// with 90000 seconds elapsed gives -3600, which starts the end-of-day handling and
				// is then shown as 0.
				if(remainingTime < 0)
				{
					EntityCollectionDialog entityCollectionDialog = SceneHandler.Instance().GetDialogScene<EntityCollectionDialog>((int)SceneHandler.SceneType.EntityCollectionDialog);
					ChefChallengeGoalScene challengeGoalScene = SceneHandler.Instance().GetDialogScene<ChefChallengeGoalScene>((int)ChefChallengeGoalScene.ASSET_BUNDLE_ID);
					// If both the entity collection dialog and the challenge goal scene are
					// active, only the entity dialog is closed on this tick. The full reset then
					// runs on a later tick, while the remainder is still negative.
					if (entityCollectionDialog != null && entityCollectionDialog.gameObject.activeSelf && challengeGoalScene != null && challengeGoalScene.gameObject.activeSelf)
                    {
						entityCollectionDialog.CloseDialog();
					}
					else
					{
						// The full reset closes the calendar main and goal-completed scenes,
						// checks for the calendar event again and clears the day-goal tick.
						CloseAllDailyCalendarMainScenes();
						CloseAllDailyCalendarGoalCompletedScene();
						CheckForDailyCalendarEvent();
						RemoveTickOnDayGoalStart();
					}
					// Clamping to zero keeps the timer text from showing a negative duration.
					remainingTime = 0;
				}

				string remainingTimeString = SCUtilities.GetShortStringForTime(remainingTime, false);
				GameObject_Ext.SetText(dailyCalendarTimeText, remainingTimeString);

				Text dayNumberText = mDailyCalendarControlRef.mDailyCalendarDayNumberText;

                int currentDayNumber = SCDailyCalendarEventManager.Instance.GetDailyCalendarDayNumber();
                // When the manager reports day 0, the text reads "0".
                if (currentDayNumber != 0)
                {
                    GameObject_Ext.SetText(dayNumberText, CUtilities.CStringWithFormat("%d", currentDayNumber));
                }
                else
                {
                    GameObject_Ext.SetText(dayNumberText, CUtilities.CStringWithFormat("%d", 0));
                }
            }
		}

		public void UpdateDailyCalendarCmngSoonControl()
		{
			GameObject dailyCalendarCmgSoonCntrl = mDailyCalendarComingSoonCntrl;
			if (dailyCalendarCmgSoonCntrl != null && GameObject_Ext.IsVisible(dailyCalendarCmgSoonCntrl))
			{
				double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
				// The countdown targets the start date of the event that follows the coming-soon
				// period, converted to local time.
				double startTime = SCDailyCalendarEventConfigManager.Instance.GetCalendarEventStartDate(SCDailyCalendarEventConfigManager.Instance.GetEventIdForEventAfterComingSoon());

				// The arguments are in the opposite order to the day timer's, so this gives the
				// seconds still left before that start date rather than the seconds elapsed.
				double remainingTime = SCUtilities.GetTimeDifferenceInSeconds(SCUtilities.GetLocalTime(startTime), currentTime);
				if (remainingTime < 0)
				{
					ChefChallengeCommingSoonDialog commingSoonCtrl = SceneHandler.Instance().GetDialogScene<ChefChallengeCommingSoonDialog>((int)ChefChallengeCommingSoonDialog.ASSET_BUNDLE_ID);
					if (commingSoonCtrl != null && GameObject_Ext.IsVisible(commingSoonCtrl.gameObject))
					{
						commingSoonCtrl.CloseDialog();
					}

					// When the start date has passed, the coming-soon widget is hidden, the
					// calendar event is set up and its control is shown. The widget is hidden
					// first, so that ShowDailyCalendarEventControlForEvent takes over that area.
					RemoveDailyCalendarCmngSoonControl();
					SCDailyCalendarEventManager.Instance.SetupDailyCalendarEvent();
					ShowDailyCalendarEventControlForEvent();
				}
				else
				{
					Text dailyCalCmgSoonRemTimeText = mDailyCalendarComingSoonCntrlRef.mDailyCalCmngSoonRemTimetext;
					string remTimeString = SCUtilities.GetShortStringForTime(remainingTime, false);
					// The text is written only when the formatted string changes, which avoids a
					// text update every frame.
					if (remTimeString != dailyCalCmgSoonRemTimeText.text)
						GameObject_Ext.SetText(dailyCalCmgSoonRemTimeText, remTimeString); 
				}
			}
		}

		public void RemoveDailyCalendarEventControl()
		{
			GameObject dailyCalendarEventControl = mDailyCalendarControl;
			if (dailyCalendarEventControl != null)
			{
				GameObject_Ext.SetIsVisible(dailyCalendarEventControl, false);
			}

			// Hiding the calendar control gives the cross-promo button a chance to come back,
			// because showing the calendar hides it.
			CheckAndShowRemyCrossPromoBtnControl();
		}

		public void RemoveDailyCalendarCmngSoonControl()
		{
			GameObject dailyCalendarCmgSoonCntrl = mDailyCalendarComingSoonCntrl;
			if (dailyCalendarCmgSoonCntrl != null)
			{
				GameObject_Ext.SetIsVisible(dailyCalendarCmgSoonCntrl, false);
			}
		}

		public void SlideOutDailyCalendarEventPanel()
		{
			GameObject dailyCalendarEventControl = mDailyCalendarControl;
			if(dailyCalendarEventControl != null && GameObject_Ext.IsVisible(dailyCalendarEventControl))
			{
				float width = dailyCalendarEventControl.GetComponent<RectTransform>().rect.width;
                // On devices where IsDeviceIPhoneX reports true, the offset grows by 50 rather
                // than the goal control's 20.
                if (SCUtilities.IsDeviceIPhoneX())
                    width = dailyCalendarEventControl.GetComponent<RectTransform>().rect.width + 50;//LEAN_TWEEN_TAG:CHANGE WIDTH ON IPHONE X 
				float xPos = mDailyCalendarControlInitPos.x + width;
				LeanTween.moveLocalX(dailyCalendarEventControl, xPos, SC_BOTTOM_UI_SHOW_ANIM_DURATION).setEase(LeanTweenType.easeOutCubic);
			}
		}

		public void SlideInDailyCalendarEventPanel()
		{
			GameObject dailyCalendarEventControl = mDailyCalendarControl;
			if(dailyCalendarEventControl != null && GameObject_Ext.IsVisible(dailyCalendarEventControl))
			{
				// If the control is already at its initial x, no tween is started, so repeated
				// slide-in calls do not restart the animation.
				if(dailyCalendarEventControl.transform.localPosition.x != mDailyCalendarControlInitPos.x)
				{
					LeanTween.moveLocalX(dailyCalendarEventControl, mDailyCalendarControlInitPos.x, SC_BOTTOM_UI_SHOW_ANIM_DURATION).setEase(LeanTweenType.easeOutCubic);
				}
			}
		}

		public void SlideInRemyCrossPromoBtn()
		{
			GameObject remySurpriseBtn = mRemyCrossPromoBtn.gameObject;
			if (remySurpriseBtn != null && GameObject_Ext.IsVisible(remySurpriseBtn))
			{
				// Same guard as the calendar slide-in, so the tween runs only when the button has
				// moved away from its initial x.
				if (remySurpriseBtn.transform.localPosition.x != mRemyCrossPromoBtnInitPos.x)
				{
					LeanTween.moveLocalX(remySurpriseBtn, mRemyCrossPromoBtnInitPos.x, SC_BOTTOM_UI_SHOW_ANIM_DURATION).setEase(LeanTweenType.easeOutCubic);
				}
			}
		}

        public void SlideOutRemyCrossPromoBtn()
        {
            GameObject remySurpriseBtn = mRemyCrossPromoBtn.gameObject;
            if (remySurpriseBtn != null && GameObject_Ext.IsVisible(remySurpriseBtn))
            {
                float width = remySurpriseBtn.GetComponent<RectTransform>().rect.width;
                // Slide-out uses the plain width with no device-specific extra.
                LeanTween.moveLocalX(remySurpriseBtn, mRemyCrossPromoBtnInitPos.x + width, SC_BOTTOM_UI_SHOW_ANIM_DURATION).setEase(LeanTweenType.easeOutCubic);
            }
        }

        public void SlideInDailyCalendarCmngSoonPanel()
		{
			GameObject dailyCalendarCmgSoonCntrl = mDailyCalendarComingSoonCntrl;
			if (dailyCalendarCmgSoonCntrl != null && GameObject_Ext.IsVisible(dailyCalendarCmgSoonCntrl))
			{
				LeanTween.moveLocalX(dailyCalendarCmgSoonCntrl, mDailyCalendarComingSoonCntrlInitPos.x, SC_BOTTOM_UI_SHOW_ANIM_DURATION).setEase(LeanTweenType.easeOutCubic);
			}
		}

		public void SlideOutDailyCalendarCmngSoonPanel()
		{
			GameObject dailyCalendarCmgSoonCntrl = mDailyCalendarComingSoonCntrl;
			if (dailyCalendarCmgSoonCntrl != null && GameObject_Ext.IsVisible(dailyCalendarCmgSoonCntrl))
			{
				float width = dailyCalendarCmgSoonCntrl.GetComponent<RectTransform>().rect.width;
				LeanTween.moveLocalX(dailyCalendarCmgSoonCntrl, mDailyCalendarComingSoonCntrlInitPos.x + width, SC_BOTTOM_UI_SHOW_ANIM_DURATION).setEase(LeanTweenType.easeOutCubic);
			}
		}

		public void SlideInVipPanel()
		{
			GameObject vipStatusBtn = mVIPStatusButton.gameObject;
			Vector3 vipStatusBtnPos = mVIPStatusButtonInitPos;

			// While the VIP intro dialog button is active, it takes the place of the VIP status
			// button, together with its own cached initial position. SlideOutVipPanel makes the
			// same choice, so the two methods always act on the same button.
			if (mVIPIntroDlgBtn.IsActive())
			{
				vipStatusBtn = mVIPIntroDlgBtn.gameObject;
				vipStatusBtnPos = mVIPIntroDlgBtnInitPos;
			}

			if (vipStatusBtn != null && GameObject_Ext.IsVisible(vipStatusBtn))
			{
				LeanTween.moveLocalX(vipStatusBtn, vipStatusBtnPos.x, SC_BOTTOM_UI_SHOW_ANIM_DURATION).setEase(LeanTweenType.easeOutCubic);
			}
		}

        public void SlideInPILPanel()
        {
            // Unlike the other slide-ins, there is no visibility check here; the button is
            // activated in the tween's start callback instead.
            GameObject telraRaBtn = mPILStausBtn.gameObject;
            if (telraRaBtn != null)
            {
                LeanTween.moveLocalX(telraRaBtn, mPILStausBtnInitPos.x, SC_BOTTOM_UI_SHOW_ANIM_DURATION).setEase(LeanTweenType.easeOutCubic)
                    .setOnStart(() =>
                    {
                        mPILStausBtn.gameObject.SetActive(true);
                        // Activating the button and updating its panel when the tween starts means
                        // the status is already filled in as the button slides into view.
                        UpdatePILStatusPanel();
                    })
                    .setOnComplete(()=>
                    {
                        // Once the slide-in completes, the intro dialog is switched off so it is
                        // not offered again, and a tutorial bounce plays on the button.
                        SCUserDetailsManager.Instance.SetCanShowTelraRaIntroDialog(false);
                        AnimationManager.Instance().LoadGuideAnimationForElement(mPILStausBtn.gameObject, "guide/attribute_tutorial_bounce");
                    })
                    ;
            }
        }
        
        public void SlideOutPILPanel()
        {
            GameObject telraRaBtn = mPILStausBtn.gameObject;
            if (telraRaBtn != null)
            {

                float width = telraRaBtn.GetComponent<RectTransform>().rect.width;
                LeanTween.moveLocalX(telraRaBtn, mPILStausBtnInitPos.x + width, SC_BOTTOM_UI_SHOW_ANIM_DURATION).setEase(LeanTweenType.easeOutCubic);
                // CreateSpaceForPILStatusPanel is called right after the slide-out tween starts,
                // not when it finishes.
                CreateSpaceForPILStatusPanel();

            }
        }

        public void SlideOutVipPanel()
		{
			GameObject vipStatusBtn = mVIPStatusButton.gameObject;
			Vector3 vipStatusBtnPos = mVIPStatusButtonInitPos;

			if (mVIPIntroDlgBtn.IsActive())
			{
				vipStatusBtn = mVIPIntroDlgBtn.gameObject;
				vipStatusBtnPos = mVIPIntroDlgBtnInitPos;
			}

			if (vipStatusBtn != null && GameObject_Ext.IsVisible(vipStatusBtn))
			{
				float width = vipStatusBtn.GetComponent<RectTransform>().rect.width;
				// The VIP button moves out by its width plus 3 more units. For example, an initial
				// x of 50 and a width of 120 give 173.
				LeanTween.moveLocalX(vipStatusBtn, vipStatusBtnPos.x + width + 3, SC_BOTTOM_UI_SHOW_ANIM_DURATION).setEase(LeanTweenType.easeOutCubic);
			}
		}

		public void HideChefHatsPanelIfVisible()
		{
			ChefHatsPanel chefHatsPanel = mChefHatsPanel;
			InAppPurchaseScene iapScene = SceneHandler.Instance().GetDialogScene<InAppPurchaseScene>((int)SceneHandler.SceneType.InAppPurchaseScene);

			// The chef hats panel is closed only while it is visible and the in-app purchase scene
			// is not open; while that scene is open, the panel is left as it is.
			if (chefHatsPanel != null && chefHatsPanel.GetVisibilityState() && iapScene == null)
			{
				chefHatsPanel.Show(false, true);
			}
		}

		// Offer Pack
		public void ShowOfferPackControl(string inPackId)
		{
			GameObject offerPackCtrl = mOfferPackControl;
			if(offerPackCtrl != null)
			{
				string infoHolderText = inPackId;
				// The pack id is kept in an InfoHolder on the control itself; one is added if
				// missing, and HideOfferPackControl later destroys it.
				InfoHolder offerPackIDHolder = offerPackCtrl.GetComponent<InfoHolder>();
				if (offerPackIDHolder == null)
				{
					offerPackIDHolder = offerPackCtrl.AddComponent<InfoHolder>();
				}
				offerPackIDHolder.SetInfo(infoHolderText);

				GameObject_Ext.SetIsVisible(offerPackCtrl, true);

				GameObject offersPackAnmn = mOfferPackControlRef.mOfferPackAnim;
				AnimationManager.Instance().LoadAnimationForElement(offersPackAnmn, "ui/star_glow_anim", string.Empty, "assets/images/ui_graphics/level_up", true);

				Text offerPackTimeText = mOfferPackControlRef.mOfferPackTextTime;
				SCTextConfigManager.Instance().ApplyTextToTextComponent(offerPackTimeText, "offer_pack_time");
				offerPackTimeText.alignment = TextAnchor.MiddleCenter;

				// Start time, offer details and the saved user state are written only the first
				// time a pack is shown. Later calls keep the original start time, so the countdown
				// carries on instead of restarting.
				if (!SCUserDetailsManager.Instance.HasStartedShowingOfferWithId(inPackId))
				{
					double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
					SCUserDetailsManager.Instance.AddOfferPackStartTimeWithId(inPackId, currentTime);

					SCOfferStore offerStoreDetails = SCInAppOfferConfigManager.Instance.GetOfferStoreDetailsForID(inPackId);
					SCUserDetailsManager.Instance.AddInAppOfferInfo(offerStoreDetails);

					SCUserStateManager.Instance.SaveUserStateForPlayer(false, false);
				}

				SetupOfferIconAnim(inPackId);
				UpdateOfferPackControlSparkleAnimation(null);

				UpdateOfferPanels();
			}
		}

		public void UpdateOfferPackControl(string inPackId)
		{
			GameObject offerPackCtrl = mOfferPackControl;
			if (offerPackCtrl != null)
			{
				double timeRemaining = 0;
				// A stored start time of zero or less leaves timeRemaining at 0, which takes the
				// expiry branch below and marks the pack completed.
				double offerPackStartTime = SCUserDetailsManager.Instance.GetOfferStartTimeWithId(inPackId);
				if (offerPackStartTime > 0d)
				{
					double curTime = SCGameTimeManager.Instance().GetCurrentTime();
					// The duration comes from the offer info saved in ShowOfferPackControl, not
					// from a new lookup by pack id; if no info is stored, the duration is 0.
					SCOfferStore offerInfo = SCUserDetailsManager.Instance.GetInAppOfferInfo();
					int offerDuration = 0;
					if (offerInfo != null)
					offerDuration = (int)offerInfo.GetOfferDuration();

					double timeElapsed = curTime - offerPackStartTime;
					// For example, a 3600-second offer started 1000 seconds ago leaves 2600
					// seconds, which is formatted as short time text.
					timeRemaining = offerDuration - timeElapsed;
				}

				if (timeRemaining > 0)
				{
					Text offerPackTimeText = mOfferPackControlRef.mOfferPackTextTime;
					GameObject_Ext.SetText(offerPackTimeText, SCUtilities.GetShortStringForTime(timeRemaining, false));
					offerPackTimeText.alignment = TextAnchor.MiddleCenter;
				}
				else
				{
					// On expiry the start time is removed, the pack is recorded as completed and
					// the stored offer info is cleared before the control is hidden.
					SCUserDetailsManager.Instance.RemoveOfferPackStartTimeWithId(inPackId);
					SCUserDetailsManager.Instance.AddCompletedOfferPackWithId(inPackId);
					SCUserDetailsManager.Instance.RemoveInAppOfferInfo();
					HideOfferPackControl();
				}
			}
		}

		public void HideOfferPackControl()
		{
			GameObject offerPackCtrl = mOfferPackControl;
			if(offerPackCtrl != null)
			{
				GameObject_Ext.SetIsVisible(offerPackCtrl, false);

				InfoHolder offerPackIdHolder = offerPackCtrl.GetComponent<InfoHolder>();
				if (offerPackIdHolder != null)
				{
					// The holder is destroyed only when it holds a non-null id, so that a later
					// ShowOfferPackControl call adds or reuses one.
					string offerPackId = (string)offerPackIdHolder.GetInfo();
					if (offerPackId != null)
					{
						Destroy(offerPackIdHolder);
					}
				}

				GameObject offerStarPackAnim = mOfferPackControlRef.mOfferPackAnim;
				// Removing the glow animation's children clears what ShowOfferPackControl loaded,
				// so the next show starts with no leftover glow.
				GameObject_Ext.RemoveAllChilds(offerStarPackAnim);

				UpdateOfferPanels();
			}
		}
		
		public void UpdateOfferPackControlSparkleAnimation(System.Object inObject)
		{
			// Same three-slot rotation as the calendar sparkles, using the mSparkleIndex field and
			// the starter pack sparkle slots.
			GameObject_Ext.SetIsVisible(mOfferPackControlRef.mSCStarterPackControlSparkleAnim[mSparkleIndex], false);
			mSparkleIndex = (mSparkleIndex + 1) % 3;

			GameObject sparkleObject = mOfferPackControlRef.mSCStarterPackControlSparkleAnim[mSparkleIndex];
			AnimationManager.Instance().LoadAnimationForElement(sparkleObject, "ui/sparkle_anim", string.Empty, "assets/images/ui_graphics/level_up", false, 1, UpdateOfferPackControlSparkleAnimation);
		}

		void SetupOfferIconAnim(string inPackId)
		{
			// The config entry for the id is used when there is one; otherwise the offer info
			// stored for the user is used instead.
			SCOfferStore offer = SCInAppOfferConfigManager.Instance.GetOfferStoreDetailsForID(inPackId);
			if (offer == null)
			{
				offer = SCUserDetailsManager.Instance.GetInAppOfferInfo();
			}

			int prefix = 0;
			int icon = -1;   // 0: star,    1: gold,    2: cash,    3: goldcash   -1:NOICON

			if (offer != null)
			{
				// General offers always get prefix 2 and icon 3. For other offers, the prefix
				// comes from the actor id and the icon from the counts of cash, coins and goodies.
				if (offer.GetOfferType() == (uint)SCOfferType.eSCOfferTypeGeneral)
				{
					prefix = 2;
					icon = 3;
				}
				else
				{

					// Setup prefix
					prefix = offer.GetActorID();

					// Actor ids above 3, or of 0 and below, are mapped to 3. For example, 5 and 0
					// both become 3, while 2 stays 2.
					if (prefix > 3)
					{
						prefix = 3;
					}
					else if (prefix <= 0)
					{
						prefix = 3;
					}


					// Setup icon
					if (offer.GetOfferCashCount() > 0 && offer.GetOfferCoinsCount() > 0)
					{
						icon = 3;
					}
					else if (offer.GetOfferCashCount() > 0)
					{
						icon = 2;
					}
					else if (offer.GetOfferCoinsCount() > 0)
					{
						icon = 1;
					}
					else if (offer.GetOfferGoodiesCount() > 0)
					{
						icon = 0;
					}
				}
			}

			// The Spine icon is created only for icon values 1 to 3; icon 0 and -1 add nothing.
			if (icon > 0)
			{
				// Object
				GameObject iconObject = GameObject_Ext.ChildWithName(mOfferPackControlRef.mOfferPackIconAnimBg, "offPakIcnAnim");
				// The child name "offPakIcnAnim" marks an icon that already exists, so repeated
				// setup calls reuse it instead of creating a duplicate.
				if (iconObject == null)
				{
					iconObject = Instantiate(mOfferPackControlRef.mOfferPackIconAnimPrefab);
					Spine.Unity.SkeletonGraphic ske = iconObject.GetComponent<Spine.Unity.SkeletonGraphic>();

					// Skin
					if (prefix == 1)
					{
						ske.Skeleton.SetSkin("woodbox");
					}
					else if (prefix == 2)
					{
						ske.Skeleton.SetSkin("tray");
					}
					else // prefix == 3
					{
						ske.Skeleton.SetSkin("suitcase");
					}

					// Slots are reset to the setup pose after the skin is changed, so the
					// attachments of the new skin are applied.
					ske.Skeleton.SetSlotsToSetupPose();

					// Animation
					string animationName = "woodbox_goldcash";  // default

					// The animation name joins the skin name with gold, cash or goldcash according
					// to the icon value. For example, prefix 2 with icon 1 gives "tray_gold".
					switch (icon)
					{
						case 0:
							break;

						case 1:
							if (prefix == 1)
							{
								animationName = "woodbox_gold";
							}
							else if (prefix == 2)
							{
								animationName = "tray_gold";
							}
							else
							{
								animationName = "suitcase_gold";
							}
							break;

						case 2:
							if (prefix == 1)
							{
								animationName = "woodbox_cash";
							}
							else if (prefix == 2)
							{
								animationName = "tray_cash";
							}
							else
							{
								animationName = "suitcase_cash";
							}
							break;

						case 3:
							if (prefix == 1)
							{
								animationName = "woodbox_goldcash";
							}
							else if (prefix == 2)
							{
								animationName = "tray_goldcash";
							}
							else
							{
								animationName = "suitcase_goldcash";
							}
							break;
					}

					// The animation plays once without looping on track 0, and
					// OfferPackAnimationCompleted is subscribed to the Complete event of its
					// animation state.
					ske.AnimationState.SetAnimation(0, animationName, false);
					ske.AnimationState.Complete += OfferPackAnimationCompleted;

					// Parent
					iconObject.name = "offPakIcnAnim";
					// The new icon is named before it is parented, so that the ChildWithName
					// lookup above finds it on the next call.
					GameObject_Ext.AddChild(mOfferPackControlRef.mOfferPackIconAnimBg, iconObject);
				}

			}
		}
	}
}

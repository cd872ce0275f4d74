/*
 * Awards coins and XP for the time left on a catering truck's event, sized by how much of the
 * event remains. SetTruckId must be called before SetupScene, which marks the truck's XP reward as
 * given, computes both bonus amounts, starts two star glow animations and shows the values. A
 * close request does not close the dialog at once; it starts a coin animation and an XP animation.
 * Each animation's end callback credits its reward and counts itself in mAnimIndex, and once both
 * have finished the catering interface is closed for event completion and the dialog closes. A
 * level-up found after adding XP can close the dialog earlier.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace StarChef
{
    public class CateringBonusCollectionDialog : DialogScene
    {
        public GameObject mStarGlowAnimBonus1;
        public GameObject mStarGlowAnimBonus2;

        public Text mGiftHeaderBonusText;
        public Text mXpValueBonusText;
        public Text mCoinValueBonusText;

        public GameObject mXpIconBonus;
        public GameObject mCoinIconBonus;

        /// <summary>
        /// Bonus amounts set by SetupScene; they are never negative.
        /// </summary>
        int mBonusCoinVal;
        int mBonusXpVal;

        int mTruckId;
        /// <summary>
        /// Stays true until collection starts, so a second close request cannot restart the
        /// animations or credit the rewards again.
        /// </summary>
        bool mCanClose;
        /// <summary>
        /// Counts finished collection animations; the dialog closes when it reaches 2.
        /// </summary>
        int mAnimIndex;

        public CateringBonusCollectionDialog()
            : base()
        {
        }

        public override void Awake()
        {
            base.Awake();
            mBonusCoinVal = 0;
            mBonusXpVal = 0;
            mTruckId = 0;
            mCanClose = true;
            mAnimIndex = 0;

            // A tap outside the dialog starts the collection, and CloseDialog then turns this off
            // while the animations run.
            CanCloseDialogForOutsideTap = true;
        }

        public override void SetupScene()
        {
            // The truck's XP reward is marked as given before the bonus is shown, and only if it
            // is not already marked.
            if (!SCCateringOrderManager.Instance.CheckIfXpRewarded(mTruckId))
            {
                SCCateringOrderManager.Instance.SetXpRewardedInfo(mTruckId);
            }
            base.SetupScene();
            double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
            double eventStartTime = SCCateringOrderManager.Instance.GetEventStartTimeForTruckId(mTruckId);
            double eventDuration = SCCateringOrderManager.Instance.GetCateringEventDurationForTruckId(mTruckId);
            int xpFactor = SCGameVariablesConfigManager.Instance().GetCatBonusXpFactor();
            int coinFactor = SCGameVariablesConfigManager.Instance().GetCatBonusCoinFactor();

            // Remaining event time is the duration minus the elapsed time. With a duration of 3600
            // and a start 1000 before now, 2600 remains; an XP factor of 60 gives ceil(43.33) = 44
            // XP, and a coin factor of 100 gives 26 coins.
            double timeLeft = eventDuration - (currentTime - eventStartTime);

            mBonusXpVal = (int)(Math.Ceiling(timeLeft / xpFactor));
            mBonusCoinVal = (int)(Math.Ceiling(timeLeft / coinFactor));

            // After the event has ended, timeLeft is negative. Ceiling can then still give a
            // negative value (-150 / 100 = -1.5 becomes -1), so both amounts are clamped to 0.
            if (mBonusXpVal < 0)
            {
                mBonusXpVal = 0;
            }

            if (mBonusCoinVal < 0)
            {
                mBonusCoinVal = 0;
            }

            AnimationManager.Instance().LoadAnimationForElement(mStarGlowAnimBonus1, "ui/star_glow_anim",
                string.Empty, "assets/images/ui_graphics/level_up", true);
            AnimationManager.Instance().LoadAnimationForElement(mStarGlowAnimBonus2, "ui/star_glow_anim",
                string.Empty, "assets/images/ui_graphics/level_up", true);

            // Values use the n0 format, so 1500 is shown with a group separator and no decimals.
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mCoinValueBonusText, "cat_collec_coin", true, false, false);
            mCoinValueBonusText.SetText(string.Format("{0:n0}", mBonusCoinVal));
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mXpValueBonusText, "cat_collec_xp", true, false, false);
            mXpValueBonusText.SetText(string.Format("{0:n0}", mBonusXpVal));
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mGiftHeaderBonusText, "cat_collec_bons");
            mGiftHeaderBonusText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CAT_COLL_TIM_BONS"));
            mStarGlowAnimBonus1.SetActive(true);
            mStarGlowAnimBonus2.SetActive(true);
            mGiftHeaderBonusText.gameObject.SetActive(true);
            mXpValueBonusText.gameObject.SetActive(true);
            mCoinValueBonusText.gameObject.SetActive(true);
            mXpIconBonus.SetActive(true);
            mCoinIconBonus.SetActive(true);
        }

        public void SetTruckId(int inTruckId)
        {
            mTruckId = inTruckId;
        }

        /// <summary>
        /// Replaces the normal close: the first call starts collection and blocks outside taps, and
        /// later calls do nothing. The base close happens in the animation callbacks.
        /// </summary>
        public override void CloseDialog()
        {
            if (mCanClose)
            {
                CollectXpAndCoin();
                CanCloseDialogForOutsideTap = false;
            }
        }

        public override void DialogShowComplete(System.Object inObject)
        {
            base.DialogShowComplete(inObject);
        }

        /// <summary>
        /// Starts each animation only if its icon exists, then hides all the bonus UI at once, so
        /// the values disappear while the rewards are animating.
        /// </summary>
        public void CollectXpAndCoin()
        {
            if (mCoinIconBonus != null)
            {
                ShowCoinCollectionAnimation();
            }

            if (mXpIconBonus != null)
            {
                ShowXpCollectionAnimation();
            }

            mStarGlowAnimBonus1.SetActive(false);
            mStarGlowAnimBonus2.SetActive(false);
            mGiftHeaderBonusText.gameObject.SetActive(false);
            mXpValueBonusText.gameObject.SetActive(false);
            mCoinValueBonusText.gameObject.SetActive(false);
            mXpIconBonus.SetActive(false);
            mCoinIconBonus.SetActive(false);
            mCanClose = false;
        }

        void ShowCoinCollectionAnimation()
        {
            // The animation starts at the coin icon's world position and carries the bonus amount;
            // the icon is hidden once the animation starts.
            Vector3 startPosition = mCoinIconBonus.transform.position;
            SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
            userInterfaceScene.ShowCoinsCollectingAnimation(startPosition, mBonusCoinVal, CoinCollectionFadeAnimationEnded);
            mCoinIconBonus.SetActive(false);
        }

        void CoinCollectionFadeAnimationEnded()
        {
            // Coins are credited and logged as a catering bonus coin source when the coin
            // animation ends, not when it starts.
            mAnimIndex++;
            SCAudioManager.SC_PLAY_SFX("sfx_coins_gain");
            SCUserDetailsManager.Instance.AddToCoinsCount(mBonusCoinVal, false, false);
            SCEventManager.Instance.SendCoinSourcesByLevelEvent((int)SCEventCoinSourcesByLevel.eSCEventCoinSourcesByLevelAttributeSourceCateringBonus, mBonusCoinVal);
            if (mAnimIndex == 2)
            {
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().CloseCateringUISceneForEventCompletion();
                base.CloseDialog();
            }
        }

        void ShowXpCollectionAnimation()
        {
            Vector3 startPosition = mXpIconBonus.transform.position;
            SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
            userInterfaceScene.ShowXpCollectingAnimation(startPosition, mBonusXpVal, false, 0f, XpCollectionFadeAnimationEnded);
            mXpIconBonus.SetActive(false);
        }

        void XpCollectionFadeAnimationEnded()
        {
            mAnimIndex++;
            // XP is added before the level check so that the check sees the new total.
            SCUserDetailsManager.Instance.AddXP(mBonusXpVal);
            CheckForLevelUp();
            if (mAnimIndex == 2)
            {
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().CloseCateringUISceneForEventCompletion();
                base.CloseDialog();
            }
        }

        /// <summary>
        /// Runs only in the player's own scene. It reads the current level's goal XP, lets the user
        /// details manager run its level-up check, and closes the dialog if the XP total read
        /// before that check reaches the goal. A missing level config skips the check.
        /// </summary>
        public void CheckForLevelUp()
        {
            int currUserScene = (int)SCUserSceneManager.Instance().GetCurrentUserScene();
            if (currUserScene == (int)SCUserSceneTag.eSCUserSceneSelf)
            {
                int currUserLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
                SCGameLevel nextLevel = SCGameLevelConfigManager.Instance().GetDetailsOfLevel((uint)currUserLevel);
                if (nextLevel != null)
                {
                    int userXp = SCUserDetailsManager.Instance.GetXpCount();
                    uint mxXp = nextLevel.GetGoalXP();
                    SCUserDetailsManager.Instance.CheckForLevelUp();
                    if (userXp >= mxXp)
                    {
                        base.CloseDialog();
                    }
                }
            }
        }
    }
}

/**
     * Show support credit dialog, to show if user has any credit and waiting to be collected.
     */

using System;
using System.Collections.Generic;
using Neuron;
using UnityEngine;
using UnityEngine.UI;


namespace StarChef
{
public partial class UserInterfaceScene  : MonoBehaviour
{

    /// <summary>
    /// Builds one localized line that sums up pending server credit and shows it in an alert, but
    /// only in the eSCUserSceneSelf scene and only while the displayed flag is unset. It applies
    /// nothing itself. UpdateUserProfileWithServerCredit reads the same SCUserStateManager getters,
    /// applies the values and clears the flag, so this method is meant to run before it. A second
    /// call before that clear finds the flag set and shows nothing.
    /// </summary>
    public void ShowSupportCreditDialog()
    {
        // The current user scene is read on each call, so a call made while another user's scene
        // is current skips the dialog and does not set the flag.
        SCUserSceneTag scene = SCUserSceneManager.Instance().GetCurrentUserScene();
        // Both conditions must hold. In any other scene, or once the flag is set, the method
        // returns without reading any credit values.
        if (scene == SCUserSceneTag.eSCUserSceneSelf && !SCUserStateManager.Instance.IsServerCreditDialogDisplayed() )
        {
           
            //Check if user has any credit and show the alert dialog if credited.
            int cashCount = SCUserStateManager.Instance.GetServerCreditCash();
            // Each count is read separately from the shared state manager. The branches below
            // compare them with zero, so they are expected to be zero when nothing was granted of
            // that kind.
            int coinCount = SCUserStateManager.Instance.GetServerCreditCoins();
            int goodiesCount = SCUserStateManager.Instance.GetServerCreditGoodies();
            // Standard and premium hat counts are read together because three of the branches
            // below depend on how the two compare.
            int standardHatCount = SCUserStateManager.Instance.GetServerCreditStandardChefHats();
            int premiumHatCount = SCUserStateManager.Instance.GetServerCreditPremiumChefHats();

            // VIP points and VIP time are likewise paired. Three branches pick a key from whether
            // each one is positive or zero.
            int vipPoints = SCUserStateManager.Instance.GetServerCreditVIPPoints();
            int vipTime = SCUserStateManager.Instance.GetServerCreditVIPTime();

            // Every lookup in this method passes string.Empty as its second argument. This default
            // text is what the alert shows when no branch below matches, for example when every
            // count is zero.
            string alertMessage = CLocalizationManager.Instance().GetLocalizedStringForKey("FB_RWD_CLAIM", string.Empty);
            // The key count is checked only in the last branch, so it appears in the message only
            // when every other count failed its branch test.
            int chefChallengeKey = SCUserStateManager.Instance.GetServerCreditChefChallengeKey();

            // Only one line of text reaches the alert, so the first matching branch wins: when any
            // cash, coin or goodies credit exists, hats, VIP and keys granted in the same credit
            // are left out of the message though they are still credited. If nothing matches, the
            // message stays as the FB_RWD_CLAIM text.
            if (cashCount > 0 && coinCount > 0 && goodiesCount > 0)
            {
                //Cash, coin and goodies credit.
                string temp = CLocalizationManager.Instance().GetLocalizedStringForKey("SUPPORT_CREDIT_DESC_CASH_COIN_GOODIES", string.Empty);
                // Example: cash 5, coin 10 and goodies 2 take this branch, and the three values
                // fill the format in the order cash, coin, goodies.
                alertMessage = CUtilities.CStringWithFormat(temp, cashCount, coinCount, goodiesCount);               
            }
            else if (cashCount > 0 && coinCount > 0 && goodiesCount == 0)
            {
                //Cash and coin credit.
                string temp = CLocalizationManager.Instance().GetLocalizedStringForKey("SUPPORT_CREDIT_DESC_CASH_COIN", string.Empty);
                // Example: cash 5, coin 10 and goodies 0 give a two-value message with cash first
                // and coin second.
                alertMessage = CUtilities.CStringWithFormat(temp, cashCount, coinCount);
            }
            else if (cashCount > 0 && coinCount == 0)
            {
                //Cash credit alone.
                string temp = CLocalizationManager.Instance().GetLocalizedStringForKey("SUPPORT_CREDIT_DESC_CASH", string.Empty);
                // Goodies are not tested in this branch. With cash 3, coin 0 and goodies 4, this
                // branch is taken and only the cash count is formatted.
                alertMessage = CUtilities.CStringWithFormat(temp, cashCount);
            }
            else if (cashCount == 0 && coinCount > 0)
            {
                //Coin credit alone.
                string temp = CLocalizationManager.Instance().GetLocalizedStringForKey("SUPPORT_CREDIT_DESC_COIN", string.Empty);
                // This branch mirrors the cash-only branch. Goodies are not tested here either, so
                // coin 7 with goodies 2 formats only the coin count.
                alertMessage = CUtilities.CStringWithFormat(temp, coinCount);
            }else if (cashCount == 0 && coinCount == 0 && goodiesCount > 0)
            {
                //Goodies credit alone.
                string temp = CLocalizationManager.Instance().GetLocalizedStringForKey("SUPPORT_CREDIT_DESC_GOODIES", string.Empty);
                // This branch is reached only when cash and coin are both zero. The branches above
                // have already taken every case where either of them is positive.
                alertMessage = CUtilities.CStringWithFormat(temp, goodiesCount);               
            }else if (standardHatCount > 0 && premiumHatCount == 0)
            {
                // The hat branches run only when every currency branch above failed. Example:
                // standard 2, premium 0 and no currency give the standard-hat text with 2.
                string temp = CLocalizationManager.Instance().GetLocalizedStringForKey("SUPPORT_CREDIT_DESC_CHEF_HAT_STD", string.Empty);
                alertMessage = CUtilities.CStringWithFormat(temp, standardHatCount);                
            }
            else if (premiumHatCount > 0 && standardHatCount == 0)
            {
                // This is the premium-only case. For example, premium 1 with standard 0 formats
                // the single premium count.
                string temp = CLocalizationManager.Instance().GetLocalizedStringForKey("SUPPORT_CREDIT_DESC_CHEF_HAT_PRE", string.Empty);
                alertMessage = CUtilities.CStringWithFormat(temp, premiumHatCount);                
            }
            else  if (standardHatCount > 0 && premiumHatCount > 0)
            {
                // Both hat kinds go into one message with standard first and premium second.
                // Example: standard 2 and premium 1 give the values 2 and 1.
                string temp = CLocalizationManager.Instance().GetLocalizedStringForKey("SUPPORT_CREDIT_DESC_CHEF_HAT_BOTH", string.Empty);
                alertMessage = CUtilities.CStringWithFormat(temp, standardHatCount, premiumHatCount);                              
            }
            else if (vipPoints > 0 && vipTime > 0)
            {
                // VIP points and time are checked only when no currency or hat branch matched.
                // This branch needs both of them to be positive.
                string temp = CLocalizationManager.Instance().GetLocalizedStringForKey("SUPPORT_CREDIT_DESC_VIP_POINTS_TIME", string.Empty);
                // VIP time is turned into a short time string before formatting, so the key's
                // placeholder takes text, not a number.
                alertMessage = CUtilities.CStringWithFormat(temp, vipPoints, SCUtilities.GetShortStringForTime(vipTime, true));
            }
            else if (vipPoints > 0 && vipTime == 0)
            {
                // Points are formatted alone when VIP time is exactly zero.
                string temp = CLocalizationManager.Instance().GetLocalizedStringForKey("SUPPORT_CREDIT_DESC_VIP_POINTS", string.Empty);
                alertMessage = CUtilities.CStringWithFormat(temp, vipPoints);
            }
            else if (vipPoints == 0 && vipTime > 0)
            {
                // Time alone is formatted through the same short time string as the combined case,
                // so this key's placeholder also takes text.
                string temp = CLocalizationManager.Instance().GetLocalizedStringForKey("SUPPORT_CREDIT_DESC_VIP_TIME", string.Empty);
                alertMessage = CUtilities.CStringWithFormat(temp, SCUtilities.GetShortStringForTime(vipTime, true));
            }
            else if (chefChallengeKey > 0)
            {                
                // Keys are the final case. If the key count is also zero or less, the message
                // stays as the FB_RWD_CLAIM text.
                string temp = CLocalizationManager.Instance().GetLocalizedStringForKey("SUPPORT_CREDIT_DESC_CHF_CHAL_KEY", string.Empty);
                alertMessage = CUtilities.CStringWithFormat(temp, chefChallengeKey);
            }
			// The alert only shows the summary; the values are credited in
			// UpdateUserProfileWithServerCredit.
			SCUtilities.ShowAlertDialogForString( "SUPPORT_CREDIT_HDR", alertMessage, 131, "SUPPORT_CREDIT_COLLECT",   string.Empty);
       
            // Setting this flag stops the guard above from showing the alert again until the
            // credit is applied and the flag is cleared.
            SCUserStateManager.Instance.SetServerCreditDialogDisplayed(true);
        }
    }

    /// <summary>
    /// Applies every pending server credit to the profile, plays the matching collect animations
    /// and saves. Nothing is done outside the interface scene.
    /// </summary>
    public void UpdateUserProfileWithServerCredit()
    {
        // The scene is checked first. Outside eSCUserSceneSelf nothing runs at all: the dialog
        // flag is not cleared, nothing is credited and nothing is saved.
        SCUserSceneTag scene = SCUserSceneManager.Instance().GetCurrentUserScene();
        if (scene == SCUserSceneTag.eSCUserSceneSelf)
        {
            //Update user profile with the credited values and save the states.
            SCUserStateManager.Instance.SetServerCreditDialogDisplayed(false);
            // The counts are read again here rather than passed in from the dialog, so whatever
            // the state manager holds at this moment is what gets applied.
            int cashCount = SCUserStateManager.Instance.GetServerCreditCash();
            int coinCount = SCUserStateManager.Instance.GetServerCreditCoins();
            int goodiesCount = SCUserStateManager.Instance.GetServerCreditGoodies();

            // The hat counts are applied below as two independent grants, unlike the dialog, which
            // picks one hat message.
            int standardHatCount = SCUserStateManager.Instance.GetServerCreditStandardChefHats();
            int premiumHatCount = SCUserStateManager.Instance.GetServerCreditPremiumChefHats();

            // VIP points and time are read together because the VIP step below chooses a single
            // call based on both.
            int vipPoints = SCUserStateManager.Instance.GetServerCreditVIPPoints();
            int vipTime = SCUserStateManager.Instance.GetServerCreditVIPTime();

            // The key count read here drives both the key grant and the reward popup below.
            int chefChallengeKey = SCUserStateManager.Instance.GetServerCreditChefChallengeKey();

            // All currency animations start from a 100x64 rect, scaled for the UI, centred on
            // screen. For example, on a 1024x768 screen with no scaling the origin is (462, 352).
            CSize screenSize=SCUserInterfaceManager.Instance().GetUIScreenSize();
            // The 100x64 base size is passed through UI scaling before it is centred, so the
            // animation start point follows the device's UI scale.
            CSize imageSize=SCUtilities.GetUIScaledSize(CGeometry.CSizeMake(100,64));
            // Each coordinate is half the screen minus half the image. Using the same rect for
            // coins and cash makes both animations start from one point.
            CRect imageRect = CGeometry.CRectMake(screenSize.width / 2 - imageSize.width / 2,
                screenSize.height / 2 - imageSize.height / 2, imageSize.width, imageSize.height);

            // Zero or negative counts are skipped, so only positive grants change the profile.
            if (coinCount > 0)
            {
                // Coins are added before cash and goodies. Each grant here is followed at once by
                // its own animation, so several animations can play together.
                SCUserDetailsManager.Instance.AddToCoinsCount(coinCount, false, false);
                    // The coin count is passed to the animation as well as to the profile, so the
                    // animation shows the same amount that was added.
                    ShowCoinsCollectingAnimation(imageRect, coinCount);
            }

            if (cashCount > 0)
            {
                // The cash grant uses the same two false flags as the coin grant above it.
                SCUserDetailsManager.Instance.AddToCashCount(cashCount,false, false);
                // The cash animation starts from the same centred rect as the coin animation.
                ShowCashCollectingAnimation(imageRect, cashCount);            
            }

            if (goodiesCount > 0)
            {
                // The goodies animation takes the count and null, and no rect, so it does not use
                // the centred origin that coins and cash use.
                SCUserDetailsManager.Instance.AddToPurchasedGoodies(goodiesCount, false);
                ShowGoodiesCollectionAnimation(goodiesCount, null);
            }

            if (standardHatCount > 0)
            {
                // Standard hats are added under the standard id, with the count as the second
                // argument.
                SCUserDetailsManager.Instance.AddChefHats((int)SCChefHatsType.eSCChefHatsStandardId, standardHatCount);
                // The first argument is Standard for both hat kinds; only the second argument
                // tells the animation which hat type was added.
                ShowChefHatsUpdateAnimation((int)SCChefHatsType.eSCChefHatsStandardId, (int)SCChefHatsType.eSCChefHatsStandardId, standardHatCount);
            }

            if (premiumHatCount > 0)
            {
                // Premium hats go through the same AddChefHats call with the premium id. If both
                // hat counts are positive, both grants and both animations run.
                SCUserDetailsManager.Instance.AddChefHats((int)SCChefHatsType.eSCChefHatsPremiumId, premiumHatCount);
                ShowChefHatsUpdateAnimation((int)SCChefHatsType.eSCChefHatsStandardId, (int)SCChefHatsType.eSCChefHatsPremiumId, premiumHatCount);
            }

            //VIP Credit.

            if (vipPoints > 0 && vipTime > 0)
            {
                // The else-if chain makes at most one VIP call. When points and time are both
                // positive, they are passed together in one AddVIPInfos call instead of two
                // separate adds.
                SCVIPManager.Instance.AddVIPInfos(vipPoints, vipTime);
            }
            else if (vipPoints > 0)
            {
                // Only the points-only path calls CheckForVIPLevelUp from this method. The
                // combined path and the time-only path do not call it here.
                SCVIPManager.Instance.AddVIPPoints(vipPoints);
                SCVIPManager.Instance.CheckForVIPLevelUp();
            }else if (vipTime > 0)
            {
                // The time-only grant adds duration with no level-up check, since no points were
                // added.
                SCVIPManager.Instance.AddVIPDuration(vipTime);
            }

            if (chefChallengeKey > 0)
            {
                // The key grant goes to the event manager, not to SCUserDetailsManager as the
                // other grants do.
                SCRevChefChallengeEventManager.Instance().AddToCollectedKeyCount(chefChallengeKey);
                // The key popup always opens at the origin with the key image, however many keys
                // were added.
                ShowRevChefChallengeRewardPopUpScene(Vector3.zero, "assets/images/ui_graphics/chef_challenge/chef_chellenge_key.png",false);
            }

            // The save runs after every credit is applied, so the stored state holds all grants at
            // once. SetServerValuesCredited comes last, once both saves have been called.
            SCUserStateManager.Instance.DoImmediateSave();
            // A second save follows the immediate save, with the arguments true and false.
            SCUserStateManager.Instance.SaveUserStateForPlayer(true, false);
            // The credited flag is set only after both save calls. A call that returns early
            // because of the scene check never sets it.
            SCUserStateManager.Instance.SetServerValuesCredited(true);
        }
    }


    /// <summary>
    /// Credits the given amounts in the same way as the server credit path, but it does not touch
    /// VIP or keys and it does not change the dialog flag. Like that path, it does nothing outside
    /// the interface scene.
    /// </summary>
    public void UpdateUserProfileGMECredit(int cashVal, int coinVal, int goodieVal, int standardChefHatVal, int premiumChefHatVal)
    {
        // The scene check matches the server credit path, so credit passed in outside
        // eSCUserSceneSelf is neither applied nor saved.
        SCUserSceneTag scene = SCUserSceneManager.Instance().GetCurrentUserScene();
        if (scene == SCUserSceneTag.eSCUserSceneSelf)
        {
            //Update user profile with the credited values and save the states.
            SCUserInterfaceScene interfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
            // The parameters are copied as they are, with no clamping. Each grant below runs only
            // when its value is above zero.
            int cashCount = cashVal;
            int coinCount = coinVal;
            int goodiesCount = goodieVal;
            int standardHatCount = standardChefHatVal;
            int premiumHatCount = premiumChefHatVal;

            // The animation origin is worked out the same way as in
            // UpdateUserProfileWithServerCredit: a scaled 100x64 rect centred on the UI screen.
            CSize screenSize = SCUserInterfaceManager.Instance().GetUIScreenSize();
            CSize imageSize = SCUtilities.GetUIScaledSize(CGeometry.CSizeMake(100, 64));
            CRect imageRect = CGeometry.CRectMake(screenSize.width / 2 - imageSize.width / 2,
                screenSize.height / 2 - imageSize.height / 2,
                                                  imageSize.width, imageSize.height);

            // The grant order, coins, then cash, then goodies, then hats, matches the server
            // credit path, so the animations play in the same order.
            if (coinCount > 0)
            {
                SCUserDetailsManager.Instance.AddToCoinsCount(coinCount, false, false);
                ShowCoinsCollectingAnimation(imageRect, coinCount);
            }

            // Cash uses the same centred rect as coins, so both animations start from one point.
            if (cashCount > 0)
            {
                SCUserDetailsManager.Instance.AddToCashCount(cashCount, false, false);
                ShowCashCollectingAnimation(imageRect, cashCount);
            }

            // As in the server path, the goodies animation receives null and no rect.
            if (goodiesCount > 0)
            {
                SCUserDetailsManager.Instance.AddToPurchasedGoodies(goodiesCount, false);
                ShowGoodiesCollectionAnimation(goodiesCount, null);
            }

            // Standard hats are added here with the standard id. The animation call below carries
            // the hat type in its second argument.
            if (standardHatCount > 0)
            {
                SCUserDetailsManager.Instance.AddChefHats((int)SCChefHatsType.eSCChefHatsStandardId, standardHatCount);
                // The hat animation runs through the scene returned by the interface manager, not
                // through this instance, unlike the server credit path.
                interfaceScene.ShowChefHatsUpdateAnimation((int)SCChefHatsType.eSCChefHatsStandardId, (int)SCChefHatsType.eSCChefHatsStandardId, standardHatCount);
            }

            // Premium hats are handled the same way as standard hats. Positive values for both
            // kinds add both and run both animations.
            if (premiumHatCount > 0)
            {
                SCUserDetailsManager.Instance.AddChefHats((int)SCChefHatsType.eSCChefHatsPremiumId, premiumHatCount);
                interfaceScene.ShowChefHatsUpdateAnimation((int)SCChefHatsType.eSCChefHatsStandardId, (int)SCChefHatsType.eSCChefHatsPremiumId, premiumHatCount);
            }

            // The same immediate save, player save and credited flag sequence ends this path, in
            // the same order as the server credit path.
            SCUserStateManager.Instance.DoImmediateSave();
            SCUserStateManager.Instance.SaveUserStateForPlayer(true, false);
            SCUserStateManager.Instance.SetServerValuesCredited(true);
        }
    }

    /// <summary>
    /// Dialog 15034 is loaded and shown at depth 90 only when the scene handler has none. When one
    /// already exists, this method does nothing, not even a visibility change.
    /// </summary>
    public void ShowPushNotificationDialog()
    {
        // Each Show method below follows the same pattern: it looks the dialog up by its id and
        // loads it, sets it up and shows it only if none exists. The second number passed to
        // LoadDialogFor and SetupAndShowDialog is the same value in each call.
        PushNotificationDialog pushNotificationDialog = (PushNotificationDialog) SceneHandler.Instance().GetDialogScene(15034);
        // A null result from GetDialogScene is the only case that leads to loading.
        if (pushNotificationDialog == null)
        {
            // The loaded instance goes straight into SetupAndShowDialog with the same depth of 90.
            pushNotificationDialog =
                SCDialogManager.Instance.LoadDialogFor<PushNotificationDialog>(15034, 90);
            
            // This call passes 1 and 0 as its fourth and fifth arguments, the same pair most
            // dialogs in this class use.
            SCDialogManager.Instance.SetupAndShowDialog(pushNotificationDialog, 90,
                DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
        }
    }

    /// <summary>
    /// Unlike the push notification dialog, an existing help dialog can be made visible again, but
    /// only while the dialog manager reports that no dialog is showing.
    /// </summary>
    public void ShowHelpDialogOne()
    {
        // Help dialog one is looked up by id 15035.
        HelpDialogOne helpDialogOne = (HelpDialogOne)SceneHandler.Instance().GetDialogScene(15035);
        if (helpDialogOne == null)
        {
            // A newly loaded help dialog is set up and shown without checking whether other
            // dialogs are showing. That check applies only to re-showing an existing one.
            helpDialogOne = SCDialogManager.Instance.LoadDialogFor<HelpDialogOne>(15035, 90);
            SCDialogManager.Instance.SetupAndShowDialog(helpDialogOne, 90,
                DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
        }
        else if (!SCDialogManager.Instance.IsShowingAnyDialog() && !SCDialogManager.Instance.IsAnyDialogShowing())
        {
            // When any dialog is showing, the existing help dialog stays as it is and the call has
            // no effect.
            helpDialogOne.gameObject.SetIsVisible(true);
        }
    }

    /// <summary>
    /// This mirrors ShowHelpDialogOne, with id 15036 and the same two-check condition for
    /// re-showing.
    /// </summary>
    public void ShowHelpDialogTwo()
    {
        // The cast to HelpDialogTwo relies on id 15036 being registered for that type.
        HelpDialogTwo helpDialogTwo = (HelpDialogTwo)SceneHandler.Instance().GetDialogScene(15036);
        if (helpDialogTwo == null)
        {
            // Depth 90 matches help dialog one, so the two help dialogs load at the same depth.
            helpDialogTwo = SCDialogManager.Instance.LoadDialogFor<HelpDialogTwo>(15036, 90);
            SCDialogManager.Instance.SetupAndShowDialog(helpDialogTwo, 90,
                DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
        }
        else if (!SCDialogManager.Instance.IsShowingAnyDialog() && !SCDialogManager.Instance.IsAnyDialogShowing())
        {
            // Re-showing uses SetIsVisible(true) on the existing game object. It does not set the
            // dialog up again.
            helpDialogTwo.gameObject.SetIsVisible(true);
        }
    }

    /// <summary>
    /// The goal dialog, id 15037, is loaded at depth 45. When it already exists, it is made visible
    /// with no condition on other dialogs.
    /// </summary>
    public void ShowGoalAchievedDialog(string inGoalImage, string inType, int inCount, string inUtilityName)
    {
        // GoalCompleteDialogMoveEnd later looks up the same id 15037, so both methods work on this
        // one instance.
        GoalAchievedDialog goalDialog = (GoalAchievedDialog)SceneHandler.Instance().GetDialogScene(15037);
        if (goalDialog == null)
        {
            // Depth 45 here is lower than the 90 the help dialogs use.
            goalDialog = SCDialogManager.Instance.LoadDialogFor<GoalAchievedDialog>(15037, 45);
            // This call passes 1 and 1 as its last two numeric arguments, where most dialogs in
            // this class pass 1 and 0.
            SCDialogManager.Instance.SetupAndShowDialog(goalDialog, 45,
                DialogScene.SC_DIALOG_DEFAULT_PT, 1, 1, false);

            // Setup runs after SetupAndShowDialog. An existing dialog is re-shown with its old
            // content, and the new arguments are ignored.
            goalDialog.SetupScene(inGoalImage, inType, inCount, inUtilityName);
        }
        else
        {
            // The re-show path skips SetupScene entirely, so the image, type, count and utility
            // name passed in go unused here.
            goalDialog.gameObject.SetIsVisible(true);
        }
    }

    /// <summary>
    /// Looks up the goal dialog through the generic getter with id 15037 and forwards the end of
    /// its move animation. When no goal dialog exists, the call does nothing.
    /// </summary>
    public  void GoalCompleteDialogMoveEnd(System.Object inElement)
    {
        // The generic GetDialogScene overload returns the typed dialog, so no cast is written
        // here.
        GoalAchievedDialog goalDialog = SceneHandler.Instance().GetDialogScene<GoalAchievedDialog>(15037);
        if (goalDialog != null)
        {
            // MoveAnimationComplete is called only on an existing instance.
            goalDialog.MoveAnimationComplete();
        }
    }

    /// <summary>
    /// The daily login bonus dialog, id 15051, is loaded at depth 45, or made visible with no
    /// condition if it already exists.
    /// </summary>
    public void ShowDailyLoginBonusScene()
    {
        // The lookup by id decides between first load and re-show.
        DailyLoginBonusScene dailyLoginBonusScene = (DailyLoginBonusScene) SceneHandler.Instance().GetDialogScene(15051);
        if (dailyLoginBonusScene == null)
        {
            // Load and show both use depth 45.
            dailyLoginBonusScene = SCDialogManager.Instance.LoadDialogFor<DailyLoginBonusScene>(15051, 45);
            SCDialogManager.Instance.SetupAndShowDialog(dailyLoginBonusScene, 45,
                DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
        }
        else
        {
            // An existing instance is only made visible, with no new setup.
            dailyLoginBonusScene.gameObject.SetIsVisible(true);
        }
    }

    /// <summary>
    /// The video ad begin dialog, id 15052, is handled the same way: it is loaded at depth 45 if
    /// absent and made visible otherwise.
    /// </summary>
    public void ShowVideoAdBeginDialog()
    {
        // The cast assumes id 15052 maps to VideoAdBeginDialog.
        VideoAdBeginDialog videoAdBeginDialog = (VideoAdBeginDialog) SceneHandler.Instance().GetDialogScene(15052);
        if (videoAdBeginDialog == null)
        {
            // Load and show both use depth 45.
            videoAdBeginDialog = SCDialogManager.Instance.LoadDialogFor<VideoAdBeginDialog>(15052, 45);
            SCDialogManager.Instance.SetupAndShowDialog(videoAdBeginDialog, 45,
                DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
        }
        else
        {
            // Re-show is unconditional here, unlike the help dialogs.
            videoAdBeginDialog.gameObject.SetIsVisible(true);
        }
    }

    /// <summary>
    /// The video ad end dialog, id 15053, loads at depth 77. success defaults to true, so callers
    /// that omit it get the success header on first load.
    /// </summary>
    public void ShowVideoAdEndDialog(int inVideoAdType, bool success = true)
    {
        // A non-null result sends control to the re-show branch, which uses neither argument.
        VideoAdEndDialog videoAdEndDialog = (VideoAdEndDialog) SceneHandler.Instance().GetDialogScene(15053);
        if (videoAdEndDialog == null)
        {
            // The depth of 77 for load and for show sits between the 45 and 90 depths used
            // elsewhere in this class.
            videoAdEndDialog = SCDialogManager.Instance.LoadDialogFor<VideoAdEndDialog>(15053, 77);
            // The ad type is set before setup, but the header text is set after it. On re-show,
            // neither the ad type nor the success value is applied.
            videoAdEndDialog.SetVideoAdType(inVideoAdType);
            // Setup and show run between SetVideoAdType and SetTextForVideoAdHeader.
            SCDialogManager.Instance.SetupAndShowDialog(videoAdEndDialog, 77,
                DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
            // The header text is applied last, once setup has run.
            videoAdEndDialog.SetTextForVideoAdHeader(success);
        }
        else
        {
            // An existing end dialog is only made visible.
            videoAdEndDialog.gameObject.SetIsVisible(true);
        }
    }

    /// <summary>
    /// This flag lives only in this object's memory and is never saved.
    /// </summary>
    public bool IsSuperSonicVideAdRewardAlreadyClaimed()
    {
        // The getter returns the field as it is. It reads false unless
        // SetSuperSonicVideAdRewardAlreadyClaimed set it on this instance.
        return mSuperSonicRewardClaimed;
    }
    
    public void SetSuperSonicVideAdRewardAlreadyClaimed(bool claimed)
    {
        // The value is stored with no other side effect. No save is triggered here.
        mSuperSonicRewardClaimed = claimed;
    }

    public void ShowNewsDisplayScene()
    {   
    }

    /// <summary>
    /// The mail box dialog, id 30022, loads at depth 50 only when absent. An existing one is left
    /// as it is.
    /// </summary>
    public void ShowMailBoxDialog()
    {

        // This id sits in the 30000 range, like the FB reward claim and fortune hut dialogs,
        // rather than the 15000 range most dialogs here use.
        MailBoxDialog mailBoxDialog = (MailBoxDialog)SceneHandler.Instance().GetDialogScene(30022);
        if(mailBoxDialog == null)
        {
            // Load and show both use depth 50.
            mailBoxDialog = SCDialogManager.Instance.LoadDialogFor<MailBoxDialog>(30022, 50);
            SCDialogManager.Instance.SetupAndShowDialog(mailBoxDialog, 50,
                DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
        }
    }

    /// <summary>
    /// The fortune hut check runs before the music change, so the ambience track starts only when
    /// the dialog is about to be created.
    /// </summary>
    public void ShowFortuneHutScene()
    {
        // Nothing happens at all if dialog 30007 already exists, so the music is not restarted.
        if (!SCDialogManager.Instance.DoesDialogExists(30007))
        {
            // The current music is stopped before the hut ambience starts, so the two tracks do
            // not play together.
            SCAudioManager.SC_STOP_MUSIC();
            // The ambience track is named by the string passed here. Music is not restored in this
            // method.
            SCAudioManager.SC_PLAY_MUSIC("starchef_sfx_hut_ambience");
            // Both the iPad case and the non-iPad case end with a z-index of 39.
            float dialogZIndex= 39.0f;
            if (!SCUtilities.IsDeviceIPad())
            {
                dialogZIndex = 39.0f;
            }
            // After DoesDialogExists has returned false, this lookup is expected to find nothing,
            // and the null check below repeats the test.
            FortuneHutScene fortuneHutScene = (FortuneHutScene)SceneHandler.Instance().GetDialogScene(30007);
            if (fortuneHutScene == null)
            {
                // The float z-index is cast to int for LoadDialogFor. 39.0f becomes 39.
                fortuneHutScene =
                    (FortuneHutScene)
                        SCDialogManager.Instance.LoadDialogFor<FortuneHutScene>(30007,
                                                                                (int)
                                                                                    dialogZIndex);
                                                                                  
                // This call passes 0 and 0 where most dialogs pass 1 and 0, and it uses the same
                // int depth as the load.
                SCDialogManager.Instance.SetupAndShowDialog(fortuneHutScene, (int)dialogZIndex, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
            }
        }
    }

    /// <summary>
    /// Shows the caterer truck button when the user details allow it, first moving the FB share
    /// button away. The PIL status control check at the end runs whether or not the truck is shown.
    /// </summary>
    public void ShowCaterTruckButton()
    {
        // The fields are read into locals once. Note that the FB move below passes the field
        // mFBShareButton, not this local.
        var fbShareButton = mFBShareButton;
        var communityEventTruckButton = mCommunityEventTruckButton;
        
        // Everything about the truck and the FB button depends on this flag. When it is false,
        // only the status control check runs.
        if (SCUserDetailsManager.Instance.GetCanShowCaterTruckBtn())
        {
            // The FB share button is moved away first, and the was-active flag is recorded before
            // the move.
            if (fbShareButton.gameObject.IsVisible())
            {
                // The was-active flag is set only when the FB button is visible. If it is hidden,
                // the flag is left unchanged.
                SCUserDetailsManager.Instance.SetWasFBShareBtnActive(true);
                // The FB button move passes false and true with the value 10404u, unlike the truck
                // moves below.
                MoveAnimBtn(false, true, 10404u, mFBShareButton);
            }

            // The caterer truck is not shown while the community event truck is visible.
            if (!communityEventTruckButton.gameObject.IsVisible()) 
            {
                // The truck is read from its field. A null field skips the whole show sequence.
                Button catererTruck = mCaterTruckButton;
                // An already visible truck is left alone, so repeated calls do not replay the
                // slide-in.
                if( catererTruck != null  && !catererTruck.gameObject.IsVisible() )
                {
                    // The button is moved to its start position while it is still hidden, then
                    // made visible and moved in.
                    MoveAnimBtn(false, false, 13100u, catererTruck);

                    // The truck becomes visible only after the first move has placed it.
                    catererTruck.gameObject.SetIsVisible(true);
                    // The second move, with true and true, runs only after the button has been
                    // made visible.
                    MoveAnimBtn(true, true, 13100u, catererTruck);
                }
            }
        }
        // This runs whether or not the truck could be shown.
        CheckAndShowPILStatusBtnControl(true);
    }
    
    /// <summary>
    /// To focus catering truck.
    /// </summary>
    public void FocusCateringTruck(int inEntityID)
    {
        // Only the first object with the entity id is used. If the list is empty, the view does
        // not move.
        List<SCGameObject> gameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)inEntityID);
        // The list is indexed only when it has at least one item, which guards index 0 against an
        // empty result.
        if (gameObjects.Count > 0)
        {
            // When several objects share the entity id, the first one in the list is used.
            SCGameObject currentSCGameObject = gameObjects[0];
            // A null first entry also leaves the view unmoved.
            if (currentSCGameObject != null)
            {
                // This is a direct cast, so if the entity reference is not an SCTiledGameEntity it
                // throws InvalidCastException instead of returning null.
                SCTiledGameEntity tiledGameEntity = (SCTiledGameEntity) currentSCGameObject.GetGameEntityRef();
                // The entity's size sets how far the view target moves back from the object's tile
                // position.
                CSize entityDimension = tiledGameEntity.GetDimension();
                // The view target is the tile position minus the entity size, both cast to uint.
                // If the size is larger than the position, this wraps around to a very large
                // value.
                CPoint  inViewTilePosition = CGeometry.CPointMake(currentSCGameObject.GetTilePosition().x - (uint)(entityDimension.width), currentSCGameObject.GetTilePosition().y - (uint)(entityDimension.height));
                // The camera moves through the game scene from SCUserInterfaceManager, with null
                // and true as its other arguments.
                SCUserInterfaceManager.Instance().GetGameScene().MoveToPoint( inViewTilePosition,null,true);
            }
        }
            
    }
    #region PoolParty

    /// <summary>
    /// The recipe pick dialog, id 15075, loads at depth 50 with 0 and 0 as its last numeric pair.
    /// An existing one is not touched.
    /// </summary>
    public void ShowPoolPartyRecipePickDialog()
    {
        // Only the null check decides whether to load. A hidden existing instance stays hidden.
        PoolPartyRecipePickDialog poolPartyRecipePickDialog = (PoolPartyRecipePickDialog)SceneHandler.Instance().GetDialogScene(15075);
        if(poolPartyRecipePickDialog == null)
        {
            // Load and show both use depth 50.
            poolPartyRecipePickDialog = SCDialogManager.Instance.LoadDialogFor<PoolPartyRecipePickDialog>(15075, 50);
            SCDialogManager.Instance.SetupAndShowDialog(poolPartyRecipePickDialog, 50,
                DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
        }
    }
    
    /// <summary>
    /// The status dialog, id 15076, loads at depth 45 with the 1 and 0 pair, only when absent.
    /// </summary>
    public void ShowPoolPartyStatusDialog()
    {
        // The lookup by id 15076 is the only test before loading.
        PoolPartyStatusDialog poolPartystatusDialog = (PoolPartyStatusDialog)SceneHandler.Instance().GetDialogScene(15076);
        if(poolPartystatusDialog == null)
        {
            // Load and show both use depth 45.
            poolPartystatusDialog = SCDialogManager.Instance.LoadDialogFor<PoolPartyStatusDialog>(15076, 45);
            SCDialogManager.Instance.SetupAndShowDialog(poolPartystatusDialog, 45,
                DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
        }
    }
    
    /// <summary>
    /// The cheer sound plays before the lookup, so it plays on every call, even when the reward
    /// dialog already exists.
    /// </summary>
    public void ShowPoolPartyRewardDialog()
    {
        SCAudioManager.SC_PLAY_SFX("crowd_01_cheers_applause_03");
        
        // The reward dialog uses id 15077.
        PoolPartyRewardDialog poolPartyRewardDialog = (PoolPartyRewardDialog)SceneHandler.Instance().GetDialogScene(15077);
        if(poolPartyRewardDialog == null)
        {
            // Depth 90 here is higher than the other pool party dialogs, which use 45, 50 or 80.
            poolPartyRewardDialog = SCDialogManager.Instance.LoadDialogFor<PoolPartyRewardDialog>(15077, 90);
            SCDialogManager.Instance.SetupAndShowDialog(poolPartyRewardDialog, 90,
                DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
        }
    }
    
    /// <summary>
    /// The info dialog, id 15078, loads at depth 80 only when absent.
    /// </summary>
    public void ShowPoolPartyInfoDialog()
    {
        // A non-null result ends the call with no change.
        PoolPartyInfoDialog poolPartyInfoDialog = (PoolPartyInfoDialog)SceneHandler.Instance().GetDialogScene(15078);
        if(poolPartyInfoDialog == null)
        {
            // Load and show both use depth 80.
            poolPartyInfoDialog = SCDialogManager.Instance.LoadDialogFor<PoolPartyInfoDialog>(15078, 80);
            SCDialogManager.Instance.SetupAndShowDialog(poolPartyInfoDialog, 80,
                DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
        }
    }

    /// <summary>
    /// The intro dialog, id 15079, follows the same rule as the info dialog, at depth 80.
    /// </summary>
    public void ShowPoolPartyIntroDialog()
    {
        // Only a missing dialog leads to loading.
        PoolPartyIntroDialog poolPartyIntroDialog = (PoolPartyIntroDialog)SceneHandler.Instance().GetDialogScene(15079);
        if (poolPartyIntroDialog == null)
        {
            // Load and show both use depth 80.
            poolPartyIntroDialog = SCDialogManager.Instance.LoadDialogFor<PoolPartyIntroDialog>(15079, 80);
            SCDialogManager.Instance.SetupAndShowDialog(poolPartyIntroDialog, 80,
                DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
        }
    }
	
	#endregion
	
	#region ParkingLot
    
    /// <summary>
    /// The parking lot dirty dialog, id 40001, loads at depth 80 with 0 and 0 as its last numeric
    /// pair.
    /// </summary>
    public void ShowParkingLotDirtyDialog()
    {
        // The lookup by id 40001 decides whether anything happens.
        ParkingLotDirtyDialog parkingLotDirtyDialog = (ParkingLotDirtyDialog) SceneHandler.Instance().GetDialogScene(40001);
        if (parkingLotDirtyDialog == null)
        {
            // Load and show both use depth 80.
            parkingLotDirtyDialog = SCDialogManager.Instance.LoadDialogFor<ParkingLotDirtyDialog>(40001, 80);
            SCDialogManager.Instance.SetupAndShowDialog(parkingLotDirtyDialog, 80,
                DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
        }
    }
    
    /// <summary>
    /// The maintenance dialog, id 40002, follows the dirty dialog: depth 80 with 0 and 0, loaded
    /// only when absent.
    /// </summary>
    public void ShowParkingLotMaintenanceDialog()
    {
        // An existing instance is left unchanged.
        ParkingLotMaintenanceDialog parkingLotMaintenanceDialog = (ParkingLotMaintenanceDialog)SceneHandler.Instance().GetDialogScene(40002);
        if (parkingLotMaintenanceDialog == null)
        {
            // Load and show both use depth 80.
            parkingLotMaintenanceDialog = SCDialogManager.Instance.LoadDialogFor<ParkingLotMaintenanceDialog>(40002, 80);
            SCDialogManager.Instance.SetupAndShowDialog(parkingLotMaintenanceDialog, 80,
                DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
        }
    }

    /// <summary>
    /// Sits in the ParkingLot region but uses pool party dialog id 15085, at depth 80 with 0 and 0.
    /// </summary>
    public void ShowPoolPartyDirtyDialog()
    {
        // The lookup casts to PoolPartyDirtyDialog from id 15085.
        PoolPartyDirtyDialog poolPartyDirtyDialog =
                (PoolPartyDirtyDialog) SceneHandler.Instance().GetDialogScene(15085);
        if (poolPartyDirtyDialog == null)
        {
            // The result of the generic LoadDialogFor is cast again to the same type.
            poolPartyDirtyDialog =
                (PoolPartyDirtyDialog) SCDialogManager.Instance
                                                    .LoadDialogFor<PoolPartyDirtyDialog>(15085, 80);
            // Show uses the same depth of 80 as the load.
            SCDialogManager.Instance.SetupAndShowDialog(poolPartyDirtyDialog, 80,
                DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
        }
    }
    
    /// <summary>
    /// Pool party maintenance, id 15086, is handled like the dirty dialog above it.
    /// </summary>
    public void ShowPoolPartyMaintenanceDialog()
    {
        // The cast to PoolPartyMaintenanceDialog relies on id 15086.
        PoolPartyMaintenanceDialog poolPartyMaintenanceDialog =
            (PoolPartyMaintenanceDialog) SceneHandler.Instance().GetDialogScene(15086);
        if (poolPartyMaintenanceDialog == null)
        {
            // Loading happens only after the null result above.
            poolPartyMaintenanceDialog =
                (PoolPartyMaintenanceDialog) SCDialogManager.Instance
                                                            .LoadDialogFor<PoolPartyMaintenanceDialog>(15086, 80);
            // Show uses depth 80, the same as the load.
            SCDialogManager.Instance.SetupAndShowDialog(poolPartyMaintenanceDialog, 80,
                DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
        }
    }
    #endregion

    #region SpecialGoalEvent
    
    public void ShowSpecialGoalEventIntroDialog(int inEventId)
    {
    }
    
    public void ShowDailyChallengeGoalIntroDialog(int inEventId)
    {
    }

    public void ShowSpecialGoalEventParticipateDialog(int inEventId)
    {
        
    }

    public void ShowDailyChallengeGoalParticipateDialog(int inEventId)
    {

    }
    
    public void ShowSpecialGoalEventScene(bool inShouldAnimate)
    {
        
    }
    public void ShowDailyChallengeGoalScene(bool inShouldAnimate)
    {

    }
    
    #region Special Goal Event

    public void ShowSpecialEventCompletionCreditDialog(int inEventId)
    {

    }

    public void ShowDailyChallengeCompletionCreditDialogWithDelay(int inEventId)
    {
        // The dialog is shown after a one second delay by LeanTween.
        LeanTween.delayedCall(1,() =>
        {
            // inEventId is an int here and is boxed to match the System.Object parameter of
            // ShowDailyChallengeCompletionCreditDialog.
            ShowDailyChallengeCompletionCreditDialog(inEventId);
        });
    }
   
    public void ShowDailyChallengeCompletionCreditDialog(System.Object inEventId)
    {
    }

    public void ShowSpecialEventCompletionCongratsDialog(int inEventId)
    {
    }
    
    public void ShowSpecialEventFailureDialog(int inEventId)
    {
    }
    
    public void ShowDailyChallengeFailureDialog(int inEventId)
    {
    }
    
    public void ShowSpecialEventFailureWithRewardDialog(int inEventId)
    {
    }
    #endregion
    
    #endregion

    #region Community Event

    /// <summary>
    /// The community event intro dialog, id 15097, loads at depth 80 with 1 and 0, only when
    /// absent.
    /// </summary>
    public void ShowCommunityEventIntroDialog()
    {
    	// A non-null result skips loading, and the existing dialog's visibility is not changed.
    	CommunityEventIntroDialog communityEventIntroDialog = (CommunityEventIntroDialog) SceneHandler.Instance().GetDialogScene(15097);
        if (communityEventIntroDialog == null)
        {
            // Load and show both use depth 80.
            communityEventIntroDialog =
                SCDialogManager.Instance.LoadDialogFor<CommunityEventIntroDialog>(15097, 80);
            SCDialogManager.Instance.SetupAndShowDialog(communityEventIntroDialog, 80,
                DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
        }    
    }
    
    /// <summary>
    /// The status dialog, id 15102, is handled like the intro dialog, at depth 80.
    /// </summary>
    public void ShowCommunityEventStatusDialog()
    {
	    // Only the null check leads to loading.
	    CommunityEventStatusDialog communityEventStatusDialog = (CommunityEventStatusDialog) SceneHandler.Instance().GetDialogScene(15102);
	    if (communityEventStatusDialog == null)
	    {
		    // Load and show both use depth 80.
		    communityEventStatusDialog = SCDialogManager.Instance.LoadDialogFor<CommunityEventStatusDialog>(
				    15102, 80);
		    SCDialogManager.Instance.SetupAndShowDialog(communityEventStatusDialog, 80,
				    DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
	    }
    }
    
    /// <summary>
    /// Returns true only when the community event dialog exists and its game object is visible. A
    /// hidden instance returns false.
    /// </summary>
    public bool IsShowingCommunityEventDialog()
    {
	    // The result defaults to false, which covers the case where no dialog exists.
	    bool retVal = false;
		// Uses the same id, 15098, as ShowCommunityEventDialog. It counts only when the dialog
		// exists and is visible.
		CommunityEventDialog communityEventDialog = SceneHandler.Instance().GetDialogScene<CommunityEventDialog>(SceneHandler.SceneType.CommunityEventDialog);
		// The null test comes first, so IsVisible is never read on a missing dialog.
		if (communityEventDialog != null && communityEventDialog.gameObject.IsVisible())
		{
		    retVal = true;
		}
		
		return retVal;
    }

    #endregion
    
    #region FB Reward
    
    /// <summary>
    /// The FB reward claim dialog, id 30001, loads at depth 45 only when absent.
    /// </summary>
    public void ShowFBRewardClaimDialog(SCRewardInfo rwdInfo)
    {           
        // The generic getter returns the typed dialog directly, with no cast.
        FBRewardClaimDialog rewardClaimDialog = SceneHandler.Instance().GetDialogScene<FBRewardClaimDialog>(30001);

        if (rewardClaimDialog == null)
        {           
            // The reward info is set after loading and before setup and show.
            rewardClaimDialog = SCDialogManager.Instance.LoadDialogFor<FBRewardClaimDialog>(30001, 45);
            // The reward info is set only when the dialog is first loaded. If the dialog already
            // exists, the new info is ignored.
            rewardClaimDialog.SetRewardInfo(rwdInfo);
            SCDialogManager.Instance.SetupAndShowDialog(rewardClaimDialog, 45,
                DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
        }
    }
    
    /// <summary>
    /// Mirrors ShowFBRewardClaimDialog for the error dialog, id 40009. The reward info is set only
    /// on first load.
    /// </summary>
    public void ShowFBRewardErrorDialog(SCRewardInfo rwdInfo)
    {
        // An existing error dialog makes this call do nothing.
        FBRewardErrorDialog rewardErrorDialog = SceneHandler.Instance().GetDialogScene<FBRewardErrorDialog>(40009);
        
        if (rewardErrorDialog == null)
        {           
            // Load and show both use depth 45, the same as the claim dialog.
            rewardErrorDialog = SCDialogManager.Instance.LoadDialogFor<FBRewardErrorDialog>(40009, 45);                   
            // The info goes onto the new instance before SetupAndShowDialog runs.
            rewardErrorDialog.SetRewardInfo(rwdInfo);                        
            SCDialogManager.Instance.SetupAndShowDialog(rewardErrorDialog, 45,
                DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
        }
        
    }

    #endregion
    #region ReferFriendDialog
    /// <summary>
    /// The refer friend share dialog, id 4006, loads at depth 60 when absent.
    /// </summary>
    public void ShowReferFriendShareDialog()
    {
        // The generic lookup makes a cast unnecessary.
        ReferFriendShareDialog referFriendDlg = SceneHandler.Instance().GetDialogScene<ReferFriendShareDialog>(4006);

        if (referFriendDlg == null)
        {
            // Load and show both use depth 60.
            referFriendDlg = SCDialogManager.Instance.LoadDialogFor<ReferFriendShareDialog>(4006, 60);
            SCDialogManager.Instance.SetupAndShowDialog(referFriendDlg, 60,
                DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
        }
    }
    
    /// <summary>
    /// The refer friend reward dialog, id 4007, loads at depth 60. The reward type is applied only
    /// on first load.
    /// </summary>
    public void ShowReferFriendRewardDialog(ReferRewardType rwdType)
    {
        // An existing instance keeps its earlier reward type.
        ReferFriendRewardDialog referFriendDlg = SceneHandler.Instance().GetDialogScene<ReferFriendRewardDialog>(4007);
        if (referFriendDlg == null)
        {
            referFriendDlg = SCDialogManager.Instance.LoadDialogFor<ReferFriendRewardDialog>(4007, 60);
            // The reward type is set before setup and show, as with the FB reward dialogs.
            referFriendDlg.SetRewardType(rwdType);
            SCDialogManager.Instance.SetupAndShowDialog(referFriendDlg, 60,
                DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
        }
    }
    #endregion

    #region VIP System
    /// <summary>
    /// The VIP system dialog, id 50001, loads at depth 75. Both optional arguments have defaults,
    /// so a call with no arguments opens the VIP center tab with isNewVIPLevel false.
    /// </summary>
    public void ShowVIPSystemScene(bool isNewVIPLevel = false, VIPSystemTabType inCurrTabType = VIPSystemTabType.eVIPSystemTabVIPCenter)
    {
        // An existing VIP dialog is not changed, so its tab stays as it is.
        VIPSystemScene vipSystemDialogScene = SceneHandler.Instance().GetDialogScene<VIPSystemScene>(50001);
        if (vipSystemDialogScene == null)
        {
            // Load and show both use depth 75.
            vipSystemDialogScene = SCDialogManager.Instance.LoadDialogFor<VIPSystemScene>(50001, 75);
            SCDialogManager.Instance.SetupAndShowDialog(vipSystemDialogScene, 75,
                DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
            // The tab and the new-level flag are applied only on first load, after the dialog is
            // shown.
            vipSystemDialogScene.SetupScene(isNewVIPLevel, inCurrTabType);
        }
    }
    #endregion

    /// <summary>
    /// The lookup and the load both use SceneHandler.SceneType.CommunityEventDialog, the same key
    /// that IsShowingCommunityEventDialog checks, at depth 75 with 0 and 0.
    /// </summary>
    public void ShowCommunityEventDialog()
    {
        // If the dialog exists but is hidden, this method leaves it hidden, and
        // IsShowingCommunityEventDialog keeps returning false.
        CommunityEventDialog communityEventDialog = (CommunityEventDialog) SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.CommunityEventDialog);
        if (communityEventDialog == null)
        {
            // The generic LoadDialogFor takes the scene type value rather than a numeric literal.
            communityEventDialog =
                SCDialogManager.Instance.LoadDialogFor<CommunityEventDialog>(SceneHandler.SceneType.CommunityEventDialog, 75);
            SCDialogManager.Instance.SetupAndShowDialog(communityEventDialog, 75,
                DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
        }
    }

    /// <summary>
    /// The success dialog, id 15099, loads at depth 80 with 0 and 0, only when absent.
    /// </summary>
    public void ShowCommunityEventSuccessDialog()
    {
        // A non-null result ends the call.
        CommunityEventSuccessDialog communityEventSuccessDialog = (CommunityEventSuccessDialog)SceneHandler.Instance().GetDialogScene(15099);
        if (communityEventSuccessDialog == null)
        {
            // Load and show both use depth 80.
            communityEventSuccessDialog =
                SCDialogManager.Instance.LoadDialogFor<CommunityEventSuccessDialog>(15099, 80);
            SCDialogManager.Instance.SetupAndShowDialog(communityEventSuccessDialog, 80,
                DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
        }
    }

    /// <summary>
    /// The failure dialog, id 15100, loads at depth 80. The header and first description are
    /// applied only to a new instance.
    /// </summary>
    public void ShowCommunityEventFailureDialog(string inHeaderText, string inDesc1Text)
    {
        // An existing failure dialog keeps its earlier texts.
        CommunityEventFailureDialog communityEventFailureDialog = (CommunityEventFailureDialog)SceneHandler.Instance().GetDialogScene(15100);
        if (communityEventFailureDialog == null)
        {
            // Load and show both use depth 80.
            communityEventFailureDialog =
                SCDialogManager.Instance.LoadDialogFor<CommunityEventFailureDialog>(15100, 80);
            SCDialogManager.Instance.SetupAndShowDialog(communityEventFailureDialog, 80,
                DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
            // The texts are set after setup, and only when the dialog is newly created.
            communityEventFailureDialog.SetHeaderText(inHeaderText);
            // The description is set after the header, once the dialog is already set up and
            // shown.
            communityEventFailureDialog.SetDescriptionText1(inDesc1Text);
        }
    }

    /// <summary>
    /// The top contributor dialog, id 15101, loads at depth 80 with 0 and 0 when absent.
    /// </summary>
    public void ShowCommunityEventTopContributorDialog()
    {
        // Only a null lookup leads to loading.
        CommunityEventTopContributorDialog communityEventTopContributorDialog = (CommunityEventTopContributorDialog)SceneHandler.Instance().GetDialogScene(15101);
        if (communityEventTopContributorDialog == null)
        {
            // Load and show both use depth 80.
            communityEventTopContributorDialog =
                SCDialogManager.Instance.LoadDialogFor<CommunityEventTopContributorDialog>(15101, 80);
            SCDialogManager.Instance.SetupAndShowDialog(communityEventTopContributorDialog, 80,
                DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
        }
    }
    
    /// <summary>
    /// The info dialog, id 15103, takes its header and description, and sets both only on first
    /// load, after it is shown.
    /// </summary>
    public void ShowCommunityEventInfoDialog(string inHeader,  string inDesc)
    {
        // An existing info dialog is left as it is, whatever text is passed.
        CommunityEventInfoDialog communityEventInfoDialog = (CommunityEventInfoDialog)SceneHandler.Instance().GetDialogScene(15103);
        if (communityEventInfoDialog == null)
        {
            // Load and show both use depth 80.
            communityEventInfoDialog =
                SCDialogManager.Instance.LoadDialogFor<CommunityEventInfoDialog>(15103, 80);
            SCDialogManager.Instance.SetupAndShowDialog(communityEventInfoDialog, 80,
                DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
            // The header is set before the description, and both are set after SetupAndShowDialog.
            communityEventInfoDialog.SetHeaderText(inHeader);
            communityEventInfoDialog.SetDescriptionText(inDesc);
        }
    } 
}
}

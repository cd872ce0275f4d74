/*
 * Reads and drives the singleton tutorial manager. Methods check whether numbered steps are
 * completed or current, show steps, and mark the current step completed. Other methods add or
 * remove fixed ranges of step ids for event features, or answer UI questions for the current step,
 * such as mail box taps, collectible rewards and localized tutorial text. The Apple Music
 * callbacks combine the cloud service authorization status with step state: intro step 372 is
 * completed before settings step 367 is started, and 367 only starts when no other tutorial is
 * active. ShowTutorials puts an arrow highlight on an open recipe cook scene.
 */
using AppleMusic;
using Neuron;
using System;

namespace StarChef
{
    public partial class SCStarChefTutorials
    {
        #region Pool Party
        public void ShowPoolPartyStatusDialogTutorial()
        {
            // The completion check keeps repeated calls from replaying step 277 once it has been
            // finished.
            if (!SCTutorialManager.Instance().IsTutorialStepCompleted(277))
            {
                SCTutorialManager.Instance().ShowTutorialStep(277);
            }
        }

        private bool CanShowStartButton()
        {
            // Stays false until step 274 is recorded as completed, whatever step is current.
            bool flag = false;

            if (SCTutorialManager.Instance().IsTutorialStepCompleted(274))
            {
                flag = true;
            }

            return flag;
        }

        public void RemovePoolPartyTutorial()
        {
            // Only steps 271, 272 and 276 are advanced here; with no active tutorial or any other
            // current step nothing changes.
            if (SCTutorialManager.Instance().GetIsTutorialActive())
            {
                switch (SCTutorialManager.Instance().GetCurrentTutorialNumber())
                {
                    case 271:
                        {
                            SCTutorialManager.Instance().TutorialStepCompleted();
                        }
                        break;

                    case 272:
                        {
                            SCTutorialManager.Instance().TutorialStepCompleted();
                        }
                        break;

                    case 276:
                        {
                            SCTutorialManager.Instance().TutorialStepCompleted();
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        public bool CanCloseDialog()
        {
            // No step is consulted, so this returns true in every state.
            bool flag = true;
            return flag;
        }
        #endregion

        #region Daily Caleandar Event
        public void RemoveAllDailyCalendarEventTutorialIds()
        {
            // Both bounds are inclusive, so 311 to 317 covers seven ids;
            // AddAllDailyCalendarEventTutorialIds uses the same range.
            for (int i = 311; i <= 317; ++i)
            {
                SCTutorialManager.Instance().RemoveTutorialWithId((uint)i);
            }
        }
        public void AddAllDailyCalendarEventTutorialIds()
        {
            // Marks the same seven ids as completed rather than removing them, so the two methods
            // must keep matching bounds.
            for (int i = 311; i <= 317; ++i)
            {
                SCTutorialManager.Instance().AddToCompletedTutorialsList((uint)i);
            }
        }
        #endregion //Daily Caleandar Event

        #region Chef Chalange
        public void RemoveAllChefChallengeEventTutorialIds()
        {
            // Inclusive bounds give eight ids, 381 through 388.
            for (int i = 381; i <= 388; ++i)
            {
                SCTutorialManager.Instance().RemoveTutorialWithId((uint)i);
            }
        }
        #endregion

        #region Daily Calendar Event
        public string GetTutorialContent(string inContentKey)
        {
            string retVal = string.Empty;

            // The text depends on the current step, not only on inContentKey; any other step, or a
            // failed config or entity lookup in steps 325 and 326, returns the empty string.
            switch (SCTutorialManager.Instance().GetCurrentTutorialNumber())
            {
                case 311:
                    {
                        string localizedEventName = CLocalizationManager.Instance().GetLocalizedStringForKey(SCDailyCalendarEventConfigManager.Instance.GetCalendarEventHeaderText(SCDailyCalendarEventManager.Instance.GetDailyCalendarEventId()), string.Empty);
                        retVal = CLocalizationManager.Instance().GetLocalizedStringForKey("DLY_CAL_EVT_TUT_001", string.Empty);
                        // A lookup that comes back empty or returns the key itself is treated as
                        // not found, and the caller's inContentKey is used instead.
                        if (retVal.Length == 0 || retVal == "DLY_CAL_EVT_TUT_001")
                        {
                            retVal = CLocalizationManager.Instance().GetLocalizedStringForKey(inContentKey, string.Empty);
                        }
                        // The localized event header name is the single format argument.
                        retVal = Neuron.CUtilities.CStringWithFormat(retVal, localizedEventName);
                    }
                    break;
                case 325:
                    {
                        SCCommunityEventInfo eventInfo = SCCommunityEventManager.Instance().GetCommunityEventInfo();
                        SCCommunityEventConfig config = SCCommunityEventConfigManager.Instance.GetCommunityEventConfigWithId(eventInfo.GetId());
                        if (config != null)
                        {
                            // The sink item id from the event config is cast to UInt32 to fetch
                            // the ingredient entity whose name fills the text.
                            SCGameEntity ingredient = SCGameEntityManager.Instance.GetGameEntity((UInt32)config.GetSinkItemId());
                            if (ingredient != null)
                            {
                                string localizedIngredientName = CLocalizationManager.Instance().GetLocalizedStringForKey(ingredient.GetEntityName(), string.Empty);
                                string localizedEventName = CLocalizationManager.Instance().GetLocalizedStringForKey(config.GetTextKey("CMNTY_EVNT_ABR_NAME"), string.Empty);
                                // Argument order matters for the placeholders: ingredient name
                                // first, then the event's abbreviated name.
                                retVal = CLocalizationManager.Instance().GetLocalizedStringForKey(inContentKey, string.Empty);                                retVal = Neuron.CUtilities.CStringWithFormat(retVal, localizedIngredientName, localizedEventName);
                            }
                        }
                    }
                    break;
                case 326:
                    {
                        SCCommunityEventInfo eventInfo = SCCommunityEventManager.Instance().GetCommunityEventInfo();
                        SCCommunityEventConfig config = SCCommunityEventConfigManager.Instance.GetCommunityEventConfigWithId(eventInfo.GetId());
                        if (config != null)
                        {
                            SCGameEntity ingredient = SCGameEntityManager.Instance.GetGameEntity((UInt32)config.GetSinkItemId());
                            if (ingredient != null)
                            {
                                string localizedIngredientName = CLocalizationManager.Instance().GetLocalizedStringForKey(ingredient.GetEntityName(), string.Empty);
                                // Unlike step 325, only the ingredient name is passed as a format
                                // argument.
                                retVal = CLocalizationManager.Instance().GetLocalizedStringForKey(inContentKey, string.Empty);                                retVal = Neuron.CUtilities.CStringWithFormat(retVal, localizedIngredientName);
                            }
                        }
                    }
                    break;
                default:
                    break;
            }

            return retVal;
        }
        #endregion //Daily Calendar Event

        #region Community Event
        public void RemoveAllCommunityEventTutorialIds()
        {
            // Inclusive range 321 to 328, eight ids, which includes steps 325 and 326 used by
            // GetTutorialContent.
            for (int i = 321; i <= 328; ++i)
            {
                SCTutorialManager.Instance().RemoveTutorialWithId((uint)i);
            }
        }
        public void AddAllCommunityEventTutorialIds()
        {
            // Same eight ids as the remove loop, marked completed.
            for (int i = 321; i <= 328; ++i)
            {
                SCTutorialManager.Instance().AddToCompletedTutorialsList((uint)i);
            }
        }
        #endregion //Community Event

        #region some dialog popup Tutorial
        public int GetCollectibleItemToCollect()
        {
            int retVal = 0;

            // Only step 85 yields 12008; every other step yields 0. The active flag is not checked
            // here.
            if (SCTutorialManager.Instance().GetCurrentTutorialNumber() == 85)
            {
                retVal = 12008;
            }

            return retVal;
        }

        public bool CanHandleMailBoxDialogTap()
        {
            bool retVal = true;

            // Taps are refused only while step 184 is both active and current.
            if (SCTutorialManager.Instance().GetIsTutorialActive()
                && SCTutorialManager.Instance().GetCurrentTutorialNumber() == 184)
            {
                retVal = false;
            }

            return retVal;
        }

        public bool MailBoxDialogGiftButtonTapped()
        {
            bool retVal = false;

            // Returns true only when the tap advanced step 184, so the caller can tell the
            // tutorial consumed it; otherwise nothing changes and false is returned.
            if (SCTutorialManager.Instance().GetIsTutorialActive()
                && SCTutorialManager.Instance().GetCurrentTutorialNumber() == 184)
            {
                SCTutorialManager.Instance().TutorialStepCompleted();
                retVal = true;
            }

            return retVal;
        }

        public void MailBoxDialogCloseButtonTapped()
        {
            if (SCTutorialManager.Instance().GetIsTutorialActive()
                && SCTutorialManager.Instance().GetCurrentTutorialNumber() == 185)
            {
                SCTutorialManager.Instance().TutorialStepCompleted();
            }
        }

        public int GetCollectibleCoinsToCredit()
        {
            int retVal = 0;
            uint currentTutorialNumber = SCTutorialManager.Instance().GetCurrentTutorialNumber();

            // Inclusive range: step 86 gives 70, while step 84 or 88 gives 0.
            if (currentTutorialNumber >= 85 
                && currentTutorialNumber <= 87)
            {
                retVal = 70;
            }

            return retVal;
        }
        #endregion //region some dialog popup Tutorial
        public bool IsAppleMusicIntroTutorialCompleted()
        {
            return SCTutorialManager.Instance().IsTutorialStepCompleted(372);
        }

        public bool IsAppleMusicIntroTutorialActive()
        {
            return SCTutorialManager.Instance().GetIsTutorialActive()
                && SCTutorialManager.Instance().GetCurrentTutorialNumber() == 372;
        }

        public void StartAppleMusicIntroTutorial()
        {
            SCTutorialManager.Instance().ShowTutorialStep(372);
        }

        public bool IsAppleMusicSettingsTutorialStarted()
        {
            // Counts as started while 367 is current even if no tutorial is active, because
            // GetIsTutorialActive is not checked.
            return SCTutorialManager.Instance().IsTutorialStepCompleted(367)
                || SCTutorialManager.Instance().GetCurrentTutorialNumber() == 367;
        }

        public bool IsAppleMusicSettingsTutorialCompleted()
        {
            // Completion of the settings flow is judged by step 370, not by 367.
            return SCTutorialManager.Instance().IsTutorialStepCompleted(370);
        }

        public void StartAppleMusicSettingsTutorial()
        {
            SCTutorialManager.Instance().ShowTutorialStep(367);
        }

        public bool IsRecommendedMusicTutorialCompleted()
        {
            return SCTutorialManager.Instance().IsTutorialStepCompleted(371);
        }

        public void AppleMusicIntroDialogOkButtonTappedCallback()
        {
            // Without authorization the access dialog is shown and the intro step stays open for
            // that dialog's callback to complete.
            if (AppleMusicManager.Instance.GetCloudServiceAuthorizationStatus() != CloudServiceAuthorizationStatus.CloudServiceAuthorizationStatusAuthorized)
            {
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowAppleMusicAccessDialog();
            }
            else
            {
                // The intro step is completed before the active check below, so that check sees
                // the state after step 372 has been closed.
                if (IsAppleMusicIntroTutorialActive())
                {
                    SCTutorialManager.Instance().TutorialStepCompleted();
                }
                if (!SCTutorialManager.Instance().GetIsTutorialActive() && !IsAppleMusicSettingsTutorialStarted())
                {
                    StartAppleMusicSettingsTutorial();
                }
            }
        }

        public void AppleMusicAccessDialogOkButtonTappedCallback()
        {
            // Unlike the intro dialog callback, the intro step is completed here before the
            // authorization status is known.
            if (IsAppleMusicIntroTutorialActive())
            {
                SCTutorialManager.Instance().TutorialStepCompleted();
            }
            // NotDetermined leads to a system request; any other non-authorized status sends the
            // user to the app's media settings instead.
            if (AppleMusicManager.Instance.GetCloudServiceAuthorizationStatus() == CloudServiceAuthorizationStatus.CloudServiceAuthorizationStatusNotDetermined)
            {
                AppleMusicManager.Instance.RequestCloudServiceAuthorization();
            }
            else if (AppleMusicManager.Instance.GetCloudServiceAuthorizationStatus() != CloudServiceAuthorizationStatus.CloudServiceAuthorizationStatusAuthorized)
            {
                AppleMusicManager.Instance.OpenApplicationMediaSettings();
            }
            else
            {
                // Reaches the same checks through the manager's tutorial handler rather than this
                // instance; if the settings tutorial is already finished, the Apple Music UI is
                // shown with false.
                if (!SCTutorialManager.Instance().GetIsTutorialActive() && !SCTutorialManager.Instance().GetTutorialHandler().IsAppleMusicSettingsTutorialStarted())
                {
                    SCTutorialManager.Instance().GetTutorialHandler().StartAppleMusicSettingsTutorial();
                }
                else if (SCTutorialManager.Instance().GetTutorialHandler().IsAppleMusicSettingsTutorialCompleted())
                {
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().CheckAndShowAppleMusic(false);
                }
            }
        }


        #region  Tut 53
        static int tutNum53Counter = 0;

        #endregion

        #region //Tut 253
        public void ShowTutorials()
        {
            RecipeCookScene scene = SceneHandler.Instance().GetDialogScene<RecipeCookScene>(SceneHandler.SceneType.RecipeCookScene);
            // The scene must exist and be active, otherwise nothing is shown.
            if (scene != null && scene.gameObject.activeSelf)
            {
                // The servings buttons are shown before the highlight so the arrow points at
                // visible UI; the numeric arguments are passed through unchanged.
                scene.ShowServingsButtons();
                // Show the arrow for appropriate item here
                HighlightUIElement(scene.m_RecipeCookDetailsTags.m_ServingsBg, SCTutHighlightTypes.eSCTutUIElementArrowHighlight, true, 15018, 4450, 4456, 0);
            }
        }

        #endregion


    }
}

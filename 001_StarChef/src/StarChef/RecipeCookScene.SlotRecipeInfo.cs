/*
 * Sets up the recipe cooking dialog for one appliance slot, switching the visible widgets between
 * three layouts: an empty slot with a recipe picker and menu cart list, a slot that is cooking or
 * finished, and a locked slot with its unlock price. FillApplianceSlotRecipeInfo first resets the
 * widgets the three layouts share, such as the cart buttons, the help request panel, the alert
 * text and the booster effects, and then branches on the cook state it is given. The cooking and
 * locked branches read the selected station through mSelectedApplianceObjectID and the selected
 * slot through mSelectedSlotIndex, so both fields must be set before the call. The two coverflow
 * methods scroll the recipe carousel to the recipe stored in mSelectedRecipeIndex for that slot,
 * and SCRecipeCookSceneSort orders associated items by their count.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace StarChef
{
	public partial class RecipeCookScene : DialogScene, Neuron.CCoverFlowDelegate, ListDelegate, SelectableViewDelegate, ItemInfoToolTipDelegate
	{
        /// <summary>
        /// Rebuilds the slot panel from scratch on every call, so each branch must switch on the
        /// widgets it uses and switch off the ones left from another layout. Most optional widgets
        /// are null-checked before use, which lets scene layouts that leave them out still work;
        /// the widgets used without a check must be assigned in every layout.
        /// </summary>
        public void FillApplianceSlotRecipeInfo(RecipeCookStates inCookState)
        {
            m_RecipeCookSceneTags.m_ItemInfoPanel.HideItemPanel();

            // Listeners are removed before one is added because this method runs each time a slot
            // is shown; without the removal, each refresh would add another handler and one tap
            // would add the ingredients several times.
            if (m_RecipeCookSceneTags.m_CartControl.GetComponent<Button>() != null)
            {
                m_RecipeCookSceneTags.m_CartControl.GetComponent<Button>().onClick.RemoveAllListeners();
                m_RecipeCookSceneTags.m_CartControl.GetComponent<Button>().onClick.AddListener(() => AddAllRequiredIngredientsOfSelectedRecipeToKart());
            }

            // The background cart control is optional and gets the same handler, so a tap on
            // either control adds every required ingredient of the selected recipe to the cart.
            if(m_RecipeCookSceneTags.m_CartBgControl!=null && m_RecipeCookSceneTags.m_CartBgControl.GetComponent<Button>()!=null)
            {
                m_RecipeCookSceneTags.m_CartBgControl.GetComponent<Button>().onClick.RemoveAllListeners();
                m_RecipeCookSceneTags.m_CartBgControl.GetComponent<Button>().onClick.AddListener(() => AddAllRequiredIngredientsOfSelectedRecipeToKart());
            }

            {	
				// Both cart widgets are hidden and the cart button is made non-interactable no
				// matter which cook state follows.
				m_RecipeCookSceneTags.m_CartBg.SetActive(false);
				m_RecipeCookSceneTags.m_CartControl.SetActive(false);
                if (m_RecipeCookSceneTags.m_CartControl.GetComponent<Button>() != null)
                {
                    m_RecipeCookSceneTags.m_CartControl.GetComponent<Button>().interactable = false;
                }
			}

            if (m_RecipeCookSceneTags.m_HelpRequest != null)
            {
                m_RecipeCookSceneTags.m_HelpRequest.SetActive(false);
            }

            if (m_RecipeCookSceneTags.m_AlertText != null)
            {
                m_RecipeCookSceneTags.m_AlertText.gameObject.SetActive(false);
            }

            // The booster image is made transparent only while it has no children, which is before
            // LoadBoosterMagicAnimation has filled it, so the bare base image does not show.
            if (m_RecipeCookTags.m_BoosterAnim2 != null && m_RecipeCookTags.m_BoosterAnim2.transform.childCount == 0)
            {
                m_RecipeCookTags.m_BoosterAnim2.GetComponent<Image>().color = Color.clear;
            }

            // The booster check on the next line (pack of type 2 and active, or the challenge
            // event's faster-cooking reward) is repeated later for each booster widget. Because &&
            // binds tighter than ||, the challenge reward alone is enough to make it true.
            SCUserBoosterPackInfo boosterInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();

            if (boosterInfo.IsOfType(2) && boosterInfo.IsActive() || SCRevChefChallengeEventManager.Instance().IsEnabledRewardBoosterFasterCooking())
            {
                // When the booster check holds, child index 1 of the cook time background is
                // hidden, so this code depends on the order of that object's children.
                m_RecipeCookTags.m_RecipeCookTimeBg.transform.GetChild(1).gameObject.SetActive(false);
            }

            // Empty slot: show the recipe carousel and the cooking time texts, and fill the menu
            // cart list so the player can choose what to cook.
            if (inCookState == RecipeCookStates.eSCRecipeCookStateEmpty)
			{
                if (m_RecipeCookTags.m_RecipeListCoverFlow != null)
                {
                    m_RecipeCookTags.m_RecipeListCoverFlow.gameObject.SetActive(true);
                }

                m_RecipeCookDetailsTags.m_RecipeCookingTimeText.gameObject.SetActive(true);

                if(m_RecipeCookDetailsTags.m_RecipeCookingTimeIcon!=null)
                    m_RecipeCookDetailsTags.m_RecipeCookingTimeIcon.gameObject.SetActive(true);

                if (m_RecipeCookDetailsTags.m_BoostedCookingTimeText != null)
                {
                    m_RecipeCookDetailsTags.m_BoostedCookingTimeText.gameObject.SetActive(true);
                }
				
				// The name text gets its style from the "rec_scene_name" configuration and is then
				// cleared, because an empty slot has no recipe name to show yet.
				SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RecipeCookTags.m_RecipeName, "rec_scene_name", false, true, false);
                m_RecipeCookTags.m_RecipeName.gameObject.SetActive(true);
				m_RecipeCookTags.m_RecipeName.text = string.Empty;

                if (m_RecipeCookDetailsTags.m_BoostedCookingTimeText != null)
                {
                    SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RecipeCookDetailsTags.m_BoostedCookingTimeText, "rec_scene_cook_time", false, false, false);
                    m_RecipeCookDetailsTags.m_BoostedCookingTimeText.gameObject.SetActive(true);
                    m_RecipeCookDetailsTags.m_BoostedCookingTimeText.text = string.Empty;
                }

				// The delegate is set before Reload so the reload asks this scene for its rows.
				// Autoload is turned off so the list fills only when this explicit Reload runs.
				m_RecipeCookTags.m_MenuCartItemList.GetComponent<ListHandler>().ListDelegate = this;						
				m_RecipeCookTags.m_MenuCartItemList.GetComponent<ListHandler>().autoload = false;				
				m_RecipeCookTags.m_MenuCartItemList.GetComponent<ListHandler>().Reload();		

                if (m_RecipeCookTags.m_BoosterAnim2 != null)
                {
                    if (m_RecipeCookTags.m_BoosterAnim2.transform.childCount == 0)
                    {
                        m_RecipeCookTags.m_BoosterAnim2.GetComponent<Image>().color = Color.clear;
                        // LoadBoosterMagicAnimation runs only while the holder has no children, so
                        // showing the slot again does not load a second copy of the animation.
                        AnimationManager.Instance().LoadBoosterMagicAnimation(m_RecipeCookTags.m_BoosterAnim2);
                    }
                    m_RecipeCookTags.m_BoosterAnim2.SetActive(boosterInfo.IsOfType(2) && boosterInfo.IsActive() || SCRevChefChallengeEventManager.Instance().IsEnabledRewardBoosterFasterCooking());					
                }
				
				// Resets the previous item index to the first entry each time an empty slot is
				// shown.
				mPreviousItemIndex = 0;

                if (m_RecipeCookTags.m_BoosterHolder1 != null)
                {
                    m_RecipeCookTags.m_BoosterHolder1.SetActive(boosterInfo.IsOfType(2) && boosterInfo.IsActive() || SCRevChefChallengeEventManager.Instance().IsEnabledRewardBoosterFasterCooking());
                }
				m_RecipeCookSceneTags.m_RecipeCookingGroup.SetActive(false);
				m_RecipeCookSceneTags.m_RecipeLockedGroup.SetActive(false);
				m_RecipeCookTags.m_MenuCartList.SetActive(true);
				
				m_RecipeCookTags.m_CountHolder.SetActive(true);
				// The recipe count widget gets the "items_storage_count" style; only this branch
				// switches the count holder on, and the cooking and locked branches switch it off.
				SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RecipeCookTags.m_RecipeCount, "items_storage_count", true, false, false);
			}
			else if (inCookState == RecipeCookStates.eSCRecipeCookStateCooking)
			{
				// The cast assumes the selected object is a cooking station; a different object
				// type would throw InvalidCastException here.
				SCCookingStationObject cookingStationRef = (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mSelectedApplianceObjectID);
				
				// The recipe entity is looked up by the recipe ID stored in the selected slot's
				// cook info; it is used later to build the localized dish name.
				SCGameEntity gameEntityRecipe = SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeRecipe, cookingStationRef.GetSlotCookInfos()[mSelectedSlotIndex].mSelectedRecipeID);

				m_RecipeCookSceneTags.m_RecipeCookImage.GetComponent<Image>().color = Color.white;
				// Old children are removed before the new recipe image is loaded, so images from a
				// slot shown earlier do not pile up.
				GameObject_Ext.RemoveAllChilds(m_RecipeCookSceneTags.m_RecipeCookImage);
                // The callback records the name of each loaded texture in mLoadedTextureNames at
                // most once; the Contains check skips duplicates, and a null list or null texture
                // is ignored.
                SCGameObjectManager.Instance.FillRecipeForElement(m_RecipeCookSceneTags.m_RecipeCookImage.GetComponent<Image>(), (int)cookingStationRef.GetSlotCookInfos()[mSelectedSlotIndex].mSelectedRecipeID, cookingStationRef.GetSlotCookInfos()[mSelectedSlotIndex].mCookState, (SCUtilities.IsDeviceIPad() == false), (texObj) => {
                    if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
                    {
                        mLoadedTextureNames.Add(texObj.name);
                    }
                });

                if (m_RecipeCookTags.m_RecipeListCoverFlow != null)
                {
                    m_RecipeCookTags.m_RecipeListCoverFlow.gameObject.SetActive(false);
                }

                m_RecipeCookDetailsTags.m_RecipeCookingTimeText.gameObject.SetActive(false);

                if (m_RecipeCookDetailsTags.m_RecipeCookingTimeIcon != null)
                    m_RecipeCookDetailsTags.m_RecipeCookingTimeIcon.gameObject.SetActive(false);

                if (m_RecipeCookDetailsTags.m_BoostedCookingTimeText != null)
                {
                    m_RecipeCookDetailsTags.m_BoostedCookingTimeText.gameObject.SetActive(false);
                }

                m_RecipeCookSceneTags.m_RecipeCookingGroup.SetActive(true);
                m_RecipeCookSceneTags.m_RecipeLockedGroup.SetActive(false);
				
				{
					// The burner animation is hidden first and switched on again below only for a
					// hot appliance whose slot is not complete.
					m_RecipeCookTags.m_RecipeBurnerAnim.SetActive(false);
				}
				SCUtilityItem utilityItem = (SCUtilityItem)cookingStationRef.GetGameEntityRef();
				
				// When the recipe image has children, the base image is made transparent if the
				// appliance hides its recipe base and the dish is not yet complete; otherwise it
				// stays white.
				if (m_RecipeCookSceneTags.m_RecipeCookImage.transform.childCount > 0)
				{
					m_RecipeCookSceneTags.m_RecipeCookImage.GetComponent<Image>().color = (utilityItem.ShouldHideRecipeBase() && cookingStationRef.GetSlotCookInfos()[mSelectedSlotIndex].mCookState != SCCookStates.eSCCookStateComplete) ? Color.clear : Color.white;
				}

				{
					// GetApplianceProdType is compared against exact strings, so "hot" must match
					// the appliance data letter for letter, including case.
					if (utilityItem.GetApplianceProdType() == "hot" && cookingStationRef.GetSlotCookInfos()[mSelectedSlotIndex].mCookState != SCCookStates.eSCCookStateComplete)
					{
						m_RecipeCookTags.m_RecipeBurnerAnim.GetComponent<Image>().color = Color.clear;
						m_RecipeCookTags.m_RecipeBurnerAnim.SetActive(true);
						string burnerAnim = utilityItem.GetApplianceBaseCookAnim();
						string burnerAnimBundle = utilityItem.GetApplianceBaseCookAnimImagePath();
						AnimationManager.Instance().LoadAnimationForElement(m_RecipeCookTags.m_RecipeBurnerAnim, burnerAnim, burnerAnimBundle); 					
					}
				}

				// The smoke image starts transparent and gets an animation only once cooking has
				// started; the >= test relies on the cook states being declared in order of
				// progress.
				m_RecipeCookTags.m_RecipeSmokeAnim.GetComponent<Image>().color = Color.clear;
				
				if (cookingStationRef.GetSlotCookInfos()[mSelectedSlotIndex].mCookState >= SCCookStates.eSCCookStateStarted)
				{	
					string smokeAnimPath = string.Empty;
					string smokeAnimBundle = string.Empty;
					utilityItem = (SCUtilityItem)cookingStationRef.GetGameEntityRef();
					// Cold appliances get the salad particle animation and hot ones the bowl smoke
					// animation. Any other type leaves the path empty, so the Length check below
					// skips loading and no smoke is shown.
					if (utilityItem.GetApplianceProdType() == "cold")
					{
                        smokeAnimPath = "ui/salad_particle_anim";
                        smokeAnimBundle = "assets/images/particles";
					}
					else if (utilityItem.GetApplianceProdType() == "hot")
					{
                        smokeAnimPath = "ui/bowl_smoke_anim";
                        smokeAnimBundle = "assets/images/particles/smoke_sequence";
					}
					if (smokeAnimPath.Length > 0)
					{
                        // Earlier smoke children are cleared before the new animation loads, so
                        // refreshing the panel does not stack animations.
                        GameObject_Ext.RemoveAllChilds(m_RecipeCookTags.m_RecipeSmokeAnim);
						AnimationManager.Instance().LoadAnimationForElement(m_RecipeCookTags.m_RecipeSmokeAnim, smokeAnimPath, smokeAnimBundle); 					
					}
				}
				
				SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RecipeCookTags.m_RecipeName, "rec_scene_name", false, true, false);
                m_RecipeCookTags.m_RecipeName.gameObject.SetActive(true);
                // The dish name is the recipe entity name looked up as a localization key.
                GameObject_Ext.SetText(m_RecipeCookTags.m_RecipeName, CLocalizationManager.Instance().GetLocalizedStringForKey(gameEntityRecipe.GetEntityName(), string.Empty));
								
				// The cook time background, speed-up cash icon and speed-up button are hidden
				// here; the background is shown again further down before the timer is computed.
				m_RecipeCookTags.m_RecipeCookTimeBg.SetActive(false);
				m_RecipeCookTags.m_SpeedupCashIcon.SetActive(false);
				m_RecipeCookTags.m_SpeedupButton.SetActive(false);
                if (m_RecipeCookTags.m_AskHelpSpeedupText != null)
                {
                    m_RecipeCookTags.m_AskHelpSpeedupText.gameObject.SetActive(false);
                }

                SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RecipeCookTags.m_SpeedupButtonText, "rec_scene_speedup", false, false, false);
				m_RecipeCookTags.m_SpeedupButtonText.gameObject.SetActive(true);
				GameObject_Ext.SetText(m_RecipeCookTags.m_SpeedupButtonText, "10");

				SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RecipeCookTags.m_SpeedupButtonFreeText, "rec_scene_speedup", false, false, false);
				// The free speed-up label gets its localized text but stays hidden.
				m_RecipeCookTags.m_SpeedupButtonFreeText.gameObject.SetActive(false);
                GameObject_Ext.SetText(m_RecipeCookTags.m_SpeedupButtonFreeText, CLocalizationManager.Instance().GetLocalizedStringForKey("BOOST_GOODIES_FREE", string.Empty));

				SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RecipeCookTags.m_CookTimeText, "rec_scene_cook_time", false, false, false);
				m_RecipeCookTags.m_CookTimeText.gameObject.SetActive(true);
				GameObject_Ext.SetText(m_RecipeCookTags.m_CookTimeText, "10");
				
				SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RecipeCookTags.m_CollectButtonText, "rec_scene_collect", false, false, false);
				m_RecipeCookTags.m_CollectButtonText.gameObject.SetActive(true);
				// The collect button starts hidden.
				m_RecipeCookTags.m_CollectButton.SetActive(false);
				
				m_RecipeCookTags.m_CountHolder.SetActive(false);
				
                if (m_RecipeCookTags.m_DishReadyText != null)
                {
                    m_RecipeCookTags.m_DishReadyText.gameObject.SetActive(false);
                }

				if(m_RecipeCookTags.m_BoosterHolder2 != null)
                {
                    m_RecipeCookTags.m_BoosterHolder2.SetActive(false);
                }

                if (m_RecipeCookTags.m_BoosterAnim1 != null)
                {
                    if (m_RecipeCookTags.m_BoosterAnim1.transform.childCount == 0)
                    {
                        m_RecipeCookTags.m_BoosterAnim1.GetComponent<Image>().color = Color.clear;
                        AnimationManager.Instance().LoadBoosterMagicAnimation(m_RecipeCookTags.m_BoosterAnim1);
                    }
                    // The same booster check as above decides whether this booster animation is
                    // visible; BoosterHolder2 and BoosterHolder1 are hidden in the cooking layout.
                    m_RecipeCookTags.m_BoosterAnim1.SetActive(boosterInfo.IsOfType(2) && boosterInfo.IsActive() || SCRevChefChallengeEventManager.Instance().IsEnabledRewardBoosterFasterCooking());   
                }
                if (m_RecipeCookTags.m_BoosterHolder1 != null)
                {
                    m_RecipeCookTags.m_BoosterHolder1.SetActive(false);
                }
				
				
				m_RecipeCookTags.m_RecipeCookTimeBg.SetActive(true);
				int remainingTime = 0;
				
				SCSlotCookInfo slotCookInfo = cookingStationRef.GetSlotCookInfos()[mSelectedSlotIndex];
				// Remaining time is the total cook time minus the time since cooking started, each
				// part cast to int. For example, a total of 300, a start of 1000 and a current
				// time of 1100 give 300 - 100 = 200; at a current time of 1400 the result is -100,
				// so the value goes negative once cooking has run past its total.
				remainingTime = (int)slotCookInfo.mTotalCookTime - (int)(SCGameTimeManager.Instance().GetCurrentTime() - slotCookInfo.mCookStartTime);
			
				// Any state at or beyond complete is passed as finished, together with the
				// remaining time just computed.
				if (cookingStationRef.GetSlotCookInfos()[mSelectedSlotIndex].mCookState >= SCCookStates.eSCCookStateComplete)
				{
					RecipeCookingCompleted(true, remainingTime);	
				}
				else
				{
					RecipeCookingCompleted(false, remainingTime); 
				}

				m_RecipeCookTags.m_MenuCartList.SetActive(false);
                SCHelpRequest matchingHelpRequest = null;
                int matchingSlotIndex = 0;
                // Checks slot indexes 0 to 3 of this appliance and stops at the first help request
                // found. matchingSlotIndex keeps 0 when none is found, but matchingHelpRequest is
                // then null, so the 0 is never used on its own.
                for (int i = 0; i < 4; ++i)
                {
                    matchingHelpRequest = SCHelpRequestManager.Instance.GetHelpRequestFor((uint)mSelectedApplianceObjectID, i, 0);
                    if (matchingHelpRequest != null)
                    {
                        matchingSlotIndex = i;
                        break;
                    }
                }
                uint userLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
                int helpRequestLevel = (int)SCGameVariablesConfigManager.Instance().GetHelpRequestUnlockLevel();
                // The help panel needs the widget, help requests enabled in the game variables,
                // and a user level at least equal to the unlock level. For example, an unlock
                // level of 8 and a user level of 7 keep the panel hidden, as it was set at the top
                // of the method.
                if (m_RecipeCookSceneTags.m_HelpRequest != null && SCGameVariablesConfigManager.Instance().IsHelpRequestEnabled() && helpRequestLevel <= (long)userLevel)
                {
                    // The panel is shown when the appliance has no help request, or when its
                    // request belongs to the selected slot, so a request on another slot hides the
                    // panel for this one. Completed dishes never show it.
                    if (matchingHelpRequest == null || (matchingHelpRequest != null && matchingSlotIndex == mSelectedSlotIndex))
                    {
                        if (cookingStationRef.GetSlotCookInfos()[mSelectedSlotIndex].mCookState < SCCookStates.eSCCookStateComplete)
                        {
                            m_RecipeCookSceneTags.m_HelpRequest.SetActive(true);

                            int reqSent = SCHelpRequestManager.Instance.GetTotalReqSent();
                            int maxHelpRequestPerDay = SCHelpRequestManager.Instance.GetMaxHelpRequestPerDay();
                            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RecipeCookSceneTags.m_HelpRequestCount, "request_help_count", false, false, false);
                            string localizedText = CLocalizationManager.Instance().GetLocalizedStringForKey("ASK_HELP_COUNT", string.Empty);
                            // The count label formats the localized "ASK_HELP_COUNT" text with
                            // requests sent and the daily maximum, for example 3 and 5.
                            GameObject_Ext.SetText(m_RecipeCookSceneTags.m_HelpRequestCount, Neuron.CUtilities.CStringWithFormat(localizedText, reqSent, maxHelpRequestPerDay));

                            bool hasGeneralHelpRequestSend = (matchingHelpRequest != null && matchingHelpRequest.mRequestState == SCHelpRequestState.eSCHelpRequestStateRequested);
                            bool hasGeneralHelpRequestShared = (matchingHelpRequest != null && matchingHelpRequest.mRequestState == SCHelpRequestState.eSCHelpRequestStateShared);
                            bool hasHelpRequestServed = (matchingHelpRequest != null && matchingHelpRequest.mRequestState == SCHelpRequestState.eSCHelpRequestStateServed);
                            bool hasFBHelpRequest = (SCGameStateManager.Instance.IsFacebookEnabled());

                            //ask for help button state setup
                            m_RecipeCookSceneTags.m_HelpRequestHelpIcon.SetActive(hasGeneralHelpRequestShared || (hasGeneralHelpRequestSend && !hasFBHelpRequest) || !(hasGeneralHelpRequestSend || hasGeneralHelpRequestShared));
                            m_RecipeCookSceneTags.m_HelpRequestCount.gameObject.SetActive(true);
                            m_RecipeCookSceneTags.m_HelpRequestSentIcon.SetActive(hasGeneralHelpRequestShared || (hasGeneralHelpRequestSend && !hasFBHelpRequest));
                            m_RecipeCookSceneTags.m_HelpRequestFBIcon.SetActive(hasGeneralHelpRequestSend && !hasGeneralHelpRequestShared && hasFBHelpRequest);
                            m_RecipeCookSceneTags.m_HelpRequestBtn.SetActive(true);
                            m_RecipeCookSceneTags.m_HelpRequestAlertBtn.SetActive(false);

                            if (matchingHelpRequest != null)
                            {
                                // A shared request, or one sent while Facebook is disabled, swaps
                                // the normal help button for the alert button unless the request
                                // has been served.
                                if (hasGeneralHelpRequestShared || (hasGeneralHelpRequestSend && !hasFBHelpRequest))
                                {
                                    if (!hasHelpRequestServed)
                                    {
                                        m_RecipeCookSceneTags.m_HelpRequestHelpIcon.SetActive(true);
                                        m_RecipeCookSceneTags.m_HelpRequestBtn.SetActive(false);
                                        m_RecipeCookSceneTags.m_HelpRequestAlertBtn.SetActive(true);
                                    }
                                }
                            }

                            int recipeCountToSend = (int)slotCookInfo.mSelectedCountToCook;

                            // The ask-help tutorial is offered only when there is no request yet,
                            // the slot's recipe count still fits under the daily cap, and at least
                            // 600 remains on the timer in the units that remainingTime uses.
                            if (matchingHelpRequest == null && reqSent + recipeCountToSend <= maxHelpRequestPerDay && remainingTime >= 600)
                            {
                                SCUserInterfaceManager.Instance().GetUserInterfaceScene().CheckAndShowAskHelpTutorial();
                            }

                            if (matchingHelpRequest == null)
                            {
                                // With no request, the alert button replaces the help button when
                                // the daily cap is already reached or this slot's count would pass
                                // it. For example, 3 sent with a cap of 5 and a count of 2 gives 5
                                // <= 5, so the button stays; a count of 3 gives 6 > 5 and the
                                // alert button is shown.
                                if (reqSent >= maxHelpRequestPerDay || (reqSent + recipeCountToSend) > maxHelpRequestPerDay)
                                {
                                    m_RecipeCookSceneTags.m_HelpRequestHelpIcon.SetActive(true);
                                    m_RecipeCookSceneTags.m_HelpRequestSentIcon.SetActive(false);
                                    m_RecipeCookSceneTags.m_HelpRequestFBIcon.SetActive(false);
                                    m_RecipeCookSceneTags.m_HelpRequestCount.gameObject.SetActive(true);
                                    m_RecipeCookSceneTags.m_HelpRequestBtn.SetActive(false);
                                    m_RecipeCookSceneTags.m_HelpRequestAlertBtn.SetActive(true);
                                }
                            }

                            if (SCHelpRequestManager.Instance.IsFBHelpRequestsAvailable() && !SCHelpRequestManager.Instance.IsAllFBHelpRequestsUnlocked())
                            {
                                // Works out how many more friends unlock the next tier and how
                                // many extra requests it adds. For example, with 4 friends, a
                                // current tier of 5 and a next tier of Key 6 and Value 8, the
                                // message says 2 more friends give 3 more requests, using the
                                // plural key because 2 is not 1.
                                int fbUnlockedInitialCount = SCFriendInfoManager.Instance.GetFBFriendInfos().Count;
                                int currentRange = SCGameVariablesConfigManager.Instance().GetFBHelpRequestsPerDay(fbUnlockedInitialCount);
                                var nextFBHelpRqstRange = SCGameVariablesConfigManager.Instance().GetNextFBHelpRequestInfo(fbUnlockedInitialCount);
                                int nextFBFriendRange = nextFBHelpRqstRange.Key - fbUnlockedInitialCount;
                                int nextFBHelpRequestsCount = nextFBHelpRqstRange.Value - currentRange;
                                if (m_RecipeCookSceneTags.m_AlertText != null)
                                {
                                    string friendPluralText = CLocalizationManager.Instance().GetLocalizedStringForKey((nextFBFriendRange == 1) ? "FB_RQST_ALRT_SNGL" : "FB_RQST_ALRT", string.Empty);
                                    friendPluralText = Neuron.CUtilities.CStringWithFormat(friendPluralText, nextFBFriendRange, nextFBHelpRequestsCount);
                                    GameObject_Ext.SetText(m_RecipeCookSceneTags.m_AlertText, friendPluralText);
                                    m_RecipeCookSceneTags.m_AlertText.gameObject.SetActive(true);

                                    var textColor = m_RecipeCookSceneTags.m_AlertText.color;
                                    // Alpha is set to 0 before the tween so the message fades in
                                    // from invisible.
                                    textColor.a = 0.0f;
                                    m_RecipeCookSceneTags.m_AlertText.color = textColor;

                                    // Cancelling earlier tweens on the text keeps repeated
                                    // refreshes from running overlapping fades and early hide
                                    // callbacks.
                                    LeanTween.cancel(m_RecipeCookSceneTags.m_AlertText.gameObject);
                                    // The text fades to full alpha over 0.4, a second tween on the
                                    // same text starts after a 0.8 delay, and when that second
                                    // tween completes the text is hidden.
                                    LeanTween.alphaText(m_RecipeCookSceneTags.m_AlertText.gameObject.GetComponent<RectTransform>(), 1.0f, 0.4f).setOnComplete(() =>
                                    {
                                        LeanTween.alphaText(m_RecipeCookSceneTags.m_AlertText.gameObject.GetComponent<RectTransform>(), 1.0f, 0.4f).setDelay(0.8f).setOnComplete(() =>
                                        {
                                            m_RecipeCookSceneTags.m_AlertText.gameObject.SetActive(false);
                                        });
                                    });
                                }
                            }

                            // This checks whether the FB icon is active, as set above; when it is,
                            // the count label shows the localized "POST" text instead of the
                            // request count.
                            if (m_RecipeCookSceneTags.m_HelpRequestFBIcon.activeSelf) //FACEBOOK POST
                            {
                                GameObject_Ext.SetText(m_RecipeCookSceneTags.m_HelpRequestCount, CLocalizationManager.Instance().GetLocalizedStringForKey("POST", string.Empty));
                            }
                            else
                            {
                                GameObject_Ext.SetText(m_RecipeCookSceneTags.m_HelpRequestCount, Neuron.CUtilities.CStringWithFormat(localizedText, reqSent, maxHelpRequestPerDay));
                                // The count is written again and then passed to
                                // ApplyPILBenefitTextMaterialTo with the extra-daily-help-requests
                                // benefit and the recipe name font material.
                                SCTelraRaManager.Instance().ApplyPILBenefitTextMaterialTo(m_RecipeCookSceneTags.m_HelpRequestCount, TelraRaBenifitType.eExtraDailyHelpRequests, SCDefaults.SC_UI_RECIPE_NAME_FONT_MATERIAL, true);
                            }

                        }
                    }
                }
            }
            else if (inCookState == RecipeCookStates.eSCRecipeCookStateLocked)
            {
                // The locked layout reads the station and its utility item with the same casts as
                // the cooking branch, so the selected object must again be a cooking station.
                SCCookingStationObject cookingStationRef = (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mSelectedApplianceObjectID);
                SCUtilityItem utilityItem = (SCUtilityItem)cookingStationRef.GetGameEntityRef();


                SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RecipeCookTags.m_RecipeName, "rec_scene_name", false, true, false);
                m_RecipeCookTags.m_RecipeName.gameObject.SetActive(true);

                m_RecipeCookSceneTags.m_RecipeCookingGroup.SetActive(false);
                m_RecipeCookSceneTags.m_RecipeLockedGroup.SetActive(true);

                m_RecipeCookDetailsTags.m_RecipeCookingTimeText.gameObject.SetActive(false);
                if (m_RecipeCookDetailsTags.m_RecipeCookingTimeIcon != null)
                    m_RecipeCookDetailsTags.m_RecipeCookingTimeIcon.gameObject.SetActive(false);

                if (m_RecipeCookDetailsTags.m_BoostedCookingTimeText != null)
                {
                    m_RecipeCookDetailsTags.m_BoostedCookingTimeText.gameObject.SetActive(false);
                }

                if (m_RecipeCookTags.m_RecipeListCoverFlow != null)
                {
                    m_RecipeCookTags.m_RecipeListCoverFlow.gameObject.SetActive(false);
                }

                SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RecipeCookTags.m_UnlockButtonText, "rec_scene_speedup", false, false, false);

                // The slot index is checked against the appliance's slot list; when it is out of
                // range, only the name style and the group visibility above are applied, and the
                // unlock text and button are left as they were.
                if (utilityItem.GetSlotInfos().Count > mSelectedSlotIndex)
                {
                    SCSlotInfo currentSlotInfo = utilityItem.GetSlotInfos()[mSelectedSlotIndex];

                    int unlockLevel = (int)currentSlotInfo.mUnlockLevel;
                    int gardenUnlockLevel = 0;
                    // For an entity of subtype 5, the level at which the garden restaurant was
                    // built, minus one, is added to the slot's unlock level. For example, an
                    // unlock level of 10 and a built level of 3 give 10 + 2 = 12 in the
                    // "UNLOCKS_AT_LEVEL" text.
                    if (cookingStationRef.GetGameEntityRef().GetEntitySubType() == 5u)
                    {
                        gardenUnlockLevel = SCGameStateManager.Instance.GetGardenRestaurantContructedLevel() - 1;
                    }
                    int levelForGardenBackyard = unlockLevel + gardenUnlockLevel;
                    string localizedText = CLocalizationManager.Instance().GetLocalizedStringForKey("UNLOCKS_AT_LEVEL", string.Empty);
                    GameObject_Ext.SetText(m_RecipeCookTags.m_RecipeName, Neuron.CUtilities.CStringWithFormat(localizedText, levelForGardenBackyard));
                    m_RecipeCookTags.m_UnlockButton.SetActive(true);
                    m_RecipeCookTags.m_UnlockButtonText.gameObject.SetActive(true);
                    // The unlock price is written with a printf-style "%d" format through
                    // CStringWithFormat.
                    GameObject_Ext.SetText(m_RecipeCookTags.m_UnlockButtonText, Neuron.CUtilities.CStringWithFormat("%d", currentSlotInfo.mUnlockCash));

                    m_RecipeCookTags.m_MenuCartList.SetActive(false);

                    if (m_RecipeCookTags.m_UnlockNowText != null)
                    {
                        GameObject_Ext.SetText(m_RecipeCookTags.m_UnlockNowText, CLocalizationManager.Instance().GetLocalizedStringForKey("UNLOCK_NOW", string.Empty));
                        m_RecipeCookTags.m_UnlockNowText.gameObject.SetActive(true);
                    }

                    m_RecipeCookTags.m_CountHolder.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Scrolls the recipe carousel to the recipe remembered for the selected slot and starts
        /// its slide, except while a tutorial is active. Each branch sets the offset to that index
        /// and calls SetSlideAnimation.
        /// </summary>
        public void ShowCoverflowAnimation()
        {            
            if (!SCTutorialManager.Instance().GetIsTutorialActive())
            {
                if (mSelectedRecipeIndex[mSelectedSlotIndex] == 0)
                {
                    if (m_RecipeCookTags.m_RecipeListCoverFlow.GetOffset() == 0)
                    {
                        m_RecipeCookTags.m_RecipeListCoverFlow.SetOffset(mSelectedRecipeIndex[mSelectedSlotIndex]);
                        m_RecipeCookTags.m_RecipeListCoverFlow.SetSlideAnimation();
                    }
                    else
                    {
                        m_RecipeCookTags.m_RecipeListCoverFlow.SetOffset(mSelectedRecipeIndex[mSelectedSlotIndex]);
                        m_RecipeCookTags.m_RecipeListCoverFlow.SetSlideAnimation();
                    }
                }
                else
                {
                    m_RecipeCookTags.m_RecipeListCoverFlow.SetOffset(mSelectedRecipeIndex[mSelectedSlotIndex]);
                    m_RecipeCookTags.m_RecipeListCoverFlow.SetSlideAnimation();
                }
            }
        }

        /// <summary>
        /// Performs the same carousel scroll as ShowCoverflowAnimation but without the tutorial
        /// check, so it still runs while a tutorial is active.
        /// </summary>
        public void ShowCoverflowAnimationForHint() 
        {
            if (mSelectedRecipeIndex[mSelectedSlotIndex] == 0)
            {
                if (m_RecipeCookTags.m_RecipeListCoverFlow.GetOffset() == 0)
                {
                    m_RecipeCookTags.m_RecipeListCoverFlow.SetOffset(mSelectedRecipeIndex[mSelectedSlotIndex]);
                    m_RecipeCookTags.m_RecipeListCoverFlow.SetSlideAnimation();
                }
                else
                {
                    m_RecipeCookTags.m_RecipeListCoverFlow.SetOffset(mSelectedRecipeIndex[mSelectedSlotIndex]);
                    m_RecipeCookTags.m_RecipeListCoverFlow.SetSlideAnimation();
                }
            }
            else
            {
                m_RecipeCookTags.m_RecipeListCoverFlow.SetOffset(mSelectedRecipeIndex[mSelectedSlotIndex]);
                m_RecipeCookTags.m_RecipeListCoverFlow.SetSlideAnimation();
            }            
        }

        /// <summary>
        /// Returns the result of comparing the two counts, which fits List.Sort and gives ascending
        /// order. For example, counts of 5 and 2 give a positive result, so the item with 2 comes
        /// first; equal counts give 0 and keep no fixed order.
        /// </summary>
        public int SCRecipeCookSceneSort(SCAssociatedItemInfo item1, SCAssociatedItemInfo item2)
        {
            return item1.mCount.CompareTo(item2.mCount);
        }
    }
}

/*
 * Refreshes the cooking dialog for the selected appliance and provides show/hide helpers that
 * other scenes and tutorials call. UpdateScene walks the station's slot list and derives each
 * slot's remaining time from the game clock. It does the heavy redraws (image reloads, particle
 * animations, panel swaps) only when a slot's mCookStateNeedsUIUpdate flag is set, then clears the
 * flag so they run once per state change. RecipeCookingCompleted switches the selected slot's
 * panel between the speedup view and the collect view. The slot queries read the same station
 * object that mSelectedApplianceObjectID looks up.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public partial class RecipeCookScene : DialogScene, Neuron.CCoverFlowDelegate, ListDelegate, SelectableViewDelegate, ItemInfoToolTipDelegate
	{
		/// <summary>
		/// Each pass measures every slot against one clock reading. Non-selected cooking slots get
		/// fresh countdown text on every pass. The selected slot and finished or emptied slots are
		/// redrawn only while their update flag is set.
		/// </summary>
		public void UpdateScene()
		{
			SCCookingStationObject sCCookingStationObject = (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mSelectedApplianceObjectID);
			double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
			for (int i = 0; i < sCCookingStationObject.GetSlotCookInfos().Count; i++)
			{
				System.Collections.Generic.List<SCSlotCookInfo> slotCookInfos = sCCookingStationObject.GetSlotCookInfos();
				SCUtilityItem sCUtilityItem = (SCUtilityItem)sCCookingStationObject.GetGameEntityRef();
				SCSlotCookInfo sCSlotCookInfo = slotCookInfos[i];
				string timeText = string.Empty;
				if (sCSlotCookInfo.mTotalCookTime > 0u)
				{
					// Remaining time is total minus elapsed. For example, total 300, started at
					// 1000, now 1120 gives 180. The int cast truncates, and the value goes
					// negative once cooking is overdue.
					int remainingTime = (int)(sCSlotCookInfo.mTotalCookTime - (currentTime - sCSlotCookInfo.mCookStartTime));
					timeText = SCUtilities.GetShortStringForTime(remainingTime);
					if (remainingTime <= 0)
					{
						// The selected finished slot reloads its dish image at the current cook
						// state, hides the burner, and switches the panel to the collect view.
						if (mSelectedSlotIndex == i && sCSlotCookInfo.mCookStateNeedsUIUpdate)
						{
							m_RecipeCookSceneTags.m_RecipeCookImage.GetComponent<Image>().color = Color.white;
							m_RecipeCookSceneTags.m_RecipeCookImage.RemoveAllChilds();
							// The texture callback records each loaded texture name once in
							// mLoadedTextureNames, and only when that list exists.
							SCGameObjectManager.Instance.FillRecipeForElement(m_RecipeCookSceneTags.m_RecipeCookImage.GetComponent<Image>(), (int)sCSlotCookInfo.mSelectedRecipeID, sCSlotCookInfo.mCookState, !SCUtilities.IsDeviceIPad(), delegate(Texture2D texObj)
							{
								if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
								{
									mLoadedTextureNames.Add(texObj.name);
								}
							});
							m_RecipeCookTags.m_RecipeBurnerAnim.SetActive(false);
							m_RecipeCookTags.m_CookTimeText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("READY"));
							m_RecipeCookTags.m_CookTimeText.gameObject.SetActive(false);
							RecipeCookingCompleted(true, remainingTime);
							// mSelectedSlotIndex equals i here, so this updates the same slot
							// being processed.
							UpdateApplianceSlotInfo(mSelectedSlotIndex, RecipeCookStates.eSCRecipeCookStateCooking);
							m_RecipeCookSlotTags[i].m_SlotCookTimeText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("READY"));
							if (m_RecipeCookSceneTags.m_HelpRequest != null)
							{
								m_RecipeCookSceneTags.m_HelpRequest.SetActive(false);
							}
						}
						else if (sCSlotCookInfo.mCookStateNeedsUIUpdate)
						{
							m_RecipeCookSlotTags[i].m_SlotCookTimeText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("READY"));
						}
						// Both finished branches clear the flag, so the switch to "ready" runs
						// once per state change.
						sCSlotCookInfo.mCookStateNeedsUIUpdate = false;
					}
					else
					{
						// Fraction of time still left, above zero here. For example, 180 of 300
						// gives 0.6.
						float remainingRatio = (float)remainingTime / (float)sCSlotCookInfo.mTotalCookTime;
						if (mSelectedSlotIndex != i)
						{
							m_RecipeCookSlotTags[i].m_SlotCookTimeText.SetText(timeText);
						}
						else
						{
							// The first pass after a state change re-shows the speedup panel
							// instead of the collect view.
							if (sCSlotCookInfo.mCookStateNeedsUIUpdate)
							{
								RecipeCookingCompleted(false, remainingTime);
							}
							// This branch clears the flag at its end, so the image and particle
							// swap happen only on a pass where the flag is set and less than half
							// the time remains. For example, 140 of 300 gives about 0.47.
							if ((double)remainingRatio < 0.5 && sCSlotCookInfo.mCookStateNeedsUIUpdate)
							{
								m_RecipeCookSceneTags.m_RecipeCookImage.GetComponent<Image>().color = Color.white;
								m_RecipeCookSceneTags.m_RecipeCookImage.RemoveAllChilds();
								SCGameObjectManager.Instance.FillRecipeForElement(m_RecipeCookSceneTags.m_RecipeCookImage.GetComponent<Image>(), (int)sCSlotCookInfo.mSelectedRecipeID, sCSlotCookInfo.mCookState, !SCUtilities.IsDeviceIPad(), delegate(Texture2D texObj)
								{
									if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
									{
										mLoadedTextureNames.Add(texObj.name);
									}
								});
								if (m_RecipeCookTags.m_RecipeSmokeAnim != null)
								{
									string animName = string.Empty;
									string animPath = string.Empty;
									// The appliance product type picks the particle effect: "cold"
									// gives the salad effect and "hot" gives the smoke effect. Any
									// other type leaves the name empty, and nothing is loaded.
									if (sCUtilityItem.GetApplianceProdType() == "cold")
									{
										animName = "ui/salad_particle_anim";
										animPath = "assets/images/particles";
									}
									else if (sCUtilityItem.GetApplianceProdType() == "hot")
									{
										animName = "ui/bowl_smoke_anim";
										animPath = "assets/images/particles/smoke_sequence";
									}
									if (animName.Length > 0)
									{
										m_RecipeCookTags.m_RecipeSmokeAnim.RemoveAllChilds();
										AnimationManager.Instance().LoadAnimationForElement(m_RecipeCookTags.m_RecipeSmokeAnim, animName, animPath);
									}
								}
							}
							// A positive workshop bonus for this appliance turns the countdown
							// text green.
							if (SCWorkshopManager.Instance().GetBonusPerForEntityWithId((int)sCUtilityItem.GetEntityID()) > 0)
							{
								Text_Ext.SetTextMaterial(m_RecipeCookTags.m_CookTimeText, "Materials/UI_Green_FontMat");
							}
							m_RecipeCookTags.m_CookTimeText.SetText(timeText);
							// The speedup price is converted from the remaining time by the game
							// config and shown as a whole number.
							int speedupCost = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)remainingTime, SCTimeLinearType.eSCPurposeRecipeCook);
							m_RecipeCookTags.m_SpeedupButtonText.SetText(Neuron.CUtilities.CStringWithFormat("%d", new object[1]
							{
								speedupCost
							}));
							if (m_RecipeCookTags.m_SpeedupButton != null)
							{
								m_RecipeCookTags.m_SpeedupButton.GetComponent<Button>().interactable = true;
							}
							// Any one of the three conditions makes the speedup free, and the cash
							// label is replaced by the "free" label. RecipeCookingCompleted tests
							// the same three conditions.
							if (SCUtilities.IsSpeedUpFree() || SCTelraRaManager.Instance().CanSkipCookingTime(remainingTime) || SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup())
							{
								m_RecipeCookTags.m_SpeedupButtonFreeText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("BOOST_GOODIES_FREE"));
								SCTelraRaManager.Instance().ApplyPILBenefitTextMaterialTo(m_RecipeCookTags.m_SpeedupButtonFreeText, TelraRaBenifitType.eFreeSkipOnCookingTime, SCDefaults.SC_UI_BUTTON_FONT_MATERIAL);
								m_RecipeCookTags.m_SpeedupButtonFreeText.gameObject.SetActive(true);
								m_RecipeCookTags.m_SpeedupCashIcon.SetActive(false);
								m_RecipeCookTags.m_SpeedupButtonText.gameObject.SetActive(false);
							}
							sCSlotCookInfo.mCookStateNeedsUIUpdate = false;
						}
					}
				}
				else if (sCSlotCookInfo.mCookStateNeedsUIUpdate)
				{
					// A total cook time of zero means nothing is cooking. The slot is shown as
					// empty and, if it is selected, the whole recipe and ingredient panel is
					// rebuilt.
					UpdateApplianceSlotInfo(i, RecipeCookStates.eSCRecipeCookStateEmpty);
					if (mSelectedSlotIndex == i)
					{
						FillApplianceSlotRecipeInfo(RecipeCookStates.eSCRecipeCookStateEmpty);
						FillApplianceSlotRecipeDetails(RecipeCookStates.eSCRecipeCookStateEmpty);
						UpdateRecipeDetails();
						UpdateIngrediantDetails();
						UpdateRecipeAndIngredientValues();
						UpdateButtons();
					}
					sCSlotCookInfo.mCookStateNeedsUIUpdate = false;
				}
				// The first locked slot is still refreshed, but every slot after it is skipped.
				if (!sCSlotCookInfo.mIsUnlocked)
				{
					break;
				}
			}
		}

		/// <summary>
		/// true shows the collect view. false shows the speedup view with the cook timer.
		/// mIsFreeButtonAnimating stops the free-speedup pulse from being restarted on every call.
		/// </summary>
		public void RecipeCookingCompleted(bool inState, int remainingTime)
		{
			if (inState)
			{
				m_RecipeCookTags.m_SpeedupButtonHolder.SetActive(false);
				m_RecipeCookTags.m_SpeedupButtonHolder.RemoveAllAnimations();
				if (m_RecipeCookTags.m_AskHelpSpeedupText != null)
				{
					m_RecipeCookTags.m_AskHelpSpeedupText.gameObject.SetActive(false);
				}
				m_RecipeCookTags.m_RecipeCookTimeBg.SetActive(false);
				m_RecipeCookTags.m_CookTimeText.gameObject.SetActive(false);
				m_RecipeCookTags.m_CollectButtonText.gameObject.SetActive(true);
				m_RecipeCookTags.m_CollectButton.SetActive(true);
				if (m_RecipeCookTags.m_DishReadyText != null)
				{
					m_RecipeCookTags.m_DishReadyText.gameObject.SetActive(true);
				}
				if (m_RecipeCookTags.m_BoosterAnim1 != null)
				{
					m_RecipeCookTags.m_BoosterAnim1.SetActive(false);
				}
				if (m_RecipeCookTags.m_BoosterHolder1 != null)
				{
					m_RecipeCookTags.m_BoosterHolder1.SetActive(false);
				}
				// Resetting the flag lets the pulse start again for the next cooking run.
				mIsFreeButtonAnimating = false;
				return;
			}
			// The pulse starts only once while speedup stays free.
			if (SCUtilities.IsSpeedUpFree() && !mIsFreeButtonAnimating)
			{
				SCUtilities.ScaleUpAndDownAnimation(m_RecipeCookTags.m_SpeedupButtonHolder.gameObject);
				mIsFreeButtonAnimating = true;
			}
			m_RecipeCookTags.m_SpeedupButtonHolder.SetActive(true);
			m_RecipeCookTags.m_SpeedupButton.SetActive(true);
			if (m_RecipeCookTags.m_AskHelpSpeedupText != null)
			{
				m_RecipeCookTags.m_AskHelpSpeedupText.gameObject.SetActive(true);
			}
			m_RecipeCookTags.m_SpeedupCashIcon.SetActive(true);
			m_RecipeCookTags.m_SpeedupButtonText.gameObject.SetActive(true);
			m_RecipeCookTags.m_SpeedupButtonFreeText.gameObject.SetActive(false);
			// When the speedup is free for any of these reasons, the price label is hidden in
			// favour of the free label.
			if (SCUtilities.IsSpeedUpFree() || SCTelraRaManager.Instance().CanSkipCookingTime(remainingTime) || SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup())
			{
				m_RecipeCookTags.m_SpeedupButtonText.gameObject.SetActive(false);
				m_RecipeCookTags.m_SpeedupButtonFreeText.gameObject.SetActive(true);
			}
			SCUserBoosterPackInfo currentBoosterPackInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();
			m_RecipeCookTags.m_RecipeCookTimeBg.SetActive(true);
			m_RecipeCookTags.m_CollectButtonText.gameObject.SetActive(false);
			m_RecipeCookTags.m_CollectButton.SetActive(false);
			if (m_RecipeCookTags.m_DishReadyText != null)
			{
				m_RecipeCookTags.m_DishReadyText.gameObject.SetActive(false);
			}
			if (m_RecipeCookTags.m_BoosterAnim1 != null)
			{
				m_RecipeCookTags.m_BoosterAnim1.SetActive(true);
			}
			if (m_RecipeCookTags.m_BoosterHolder1 != null)
			{
				// The booster badge shows when a booster pack of type 2 is active or the challenge
				// event grants faster cooking.
				m_RecipeCookTags.m_BoosterHolder1.SetActive(currentBoosterPackInfo.IsOfType(2) && currentBoosterPackInfo.IsActive() || SCRevChefChallengeEventManager.Instance().IsEnabledRewardBoosterFasterCooking());
			}
		}

		/// <summary>
		/// -1 hides the bottom menu; any other value shows it.
		/// </summary>
		public void ShowSubBgAnimation(int inMoveDirection = 1)
		{
			if (inMoveDirection == -1)
			{
				m_RecipeCookSceneTags.m_BottomMenu.SetActive(false);
			}
			else
			{
				m_RecipeCookSceneTags.m_BottomMenu.SetActive(true);
			}
		}

		/// <summary>
		/// Each of the four slot objects slides one width left when shown and one width right when
		/// hidden. Null entries are skipped. Pending tweens are cancelled first, so the move starts
		/// from wherever the slot currently sits.
		/// </summary>
		public void ShowSlots(bool shouldShow)
		{
			for (int i = 0; i < 4; i++)
			{
				GameObject gameObject = m_RecipeCookSceneTags.m_Slots[i];
				if (!(gameObject != null))
				{
					continue;
				}
				LeanTween.cancel(gameObject);
				RectTransform component = gameObject.GetComponent<RectTransform>();
				float width = component.rect.width;
				float to = 0f;
				if (shouldShow)
				{
					to = component.localPosition.x - width;
				}
				else
				{
					to = component.localPosition.x + width;
				}
				// Durations are staggered per slot: slot 0 takes 0.3 s and slot 3 takes 0.45 s.
				LeanTween.moveLocalX(gameObject, to, 0.3f + (float)i * 0.05f).setEase(LeanTweenType.easeInQuad);
			}
		}

		/// <summary>
		/// The target scale is divided by the element's current scale. For example, at a current
		/// scale of 0.5, a touch gives 0.7/0.5 = 1.4. Removing tag 101110 first keeps one pending
		/// slot scale animation per element.
		/// </summary>
		private void AnimateSlotWith(Neuron.CRenderElement inElement, bool isTouch)
		{
			SCUtilities.RemoveAnimationWithTag(inElement, 101110);
			Neuron.CScaleAnimation cScaleAnimation = new Neuron.CScaleAnimation();
			Neuron.CPoint scaleValue = inElement.GetScaleValue();
			Neuron.CPoint outTargetScale;
			if (isTouch)
			{
				outTargetScale = new Neuron.CPoint(0.7f / scaleValue.x, 0.7f / scaleValue.y);
			}
			else
			{
				outTargetScale = new Neuron.CPoint(1f / scaleValue.x, 1f / scaleValue.y);
			}
			cScaleAnimation.Init(0.25f, scaleValue, outTargetScale);
			cScaleAnimation.SetTag(101110);
			cScaleAnimation.SetDelay(0.1f);
			inElement.AddAnimation(cScaleAnimation);
		}

		/// <summary>
		/// Runs the same panel update sequence as UpdateScene's empty-slot branch, without
		/// refilling the slot info.
		/// </summary>
		public void RefreshRecipeCookScene()
		{
			UpdateRecipeDetails();
			UpdateIngrediantDetails();
			UpdateRecipeAndIngredientValues();
			UpdateButtons();
		}

		/// <summary>
		/// true only when a slot is selected, its index is within the list, its cook state is
		/// nonzero, and it is unlocked. Any exception from the lookup is swallowed, and the result
		/// stays false.
		/// </summary>
		public bool IsCookingInSelectedSlot()
		{
			bool result = false;
			SCCookingStationObject sCCookingStationObject = (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mSelectedApplianceObjectID);
			try
			{
				if (mSelectedSlotIndex >= 0)
				{
					result = (sCCookingStationObject.GetSlotCookInfos().Count > mSelectedSlotIndex && sCCookingStationObject.GetSlotCookInfos()[mSelectedSlotIndex].mCookState != 0 && sCCookingStationObject.GetSlotCookInfos()[mSelectedSlotIndex].mIsUnlocked);
				}
			}
			catch (System.Exception)
			{
			}
			return result;
		}

		/// <summary>
		/// A negative index, meaning no slot is selected, gives false.
		/// </summary>
		public bool IsSelectedSlotUnlocked()
		{
			bool result = false;
			SCCookingStationObject sCCookingStationObject = (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mSelectedApplianceObjectID);
			if (mSelectedSlotIndex >= 0)
			{
				result = sCCookingStationObject.GetSlotCookInfos()[mSelectedSlotIndex].mIsUnlocked;
			}
			return result;
		}

		/// <summary>
		/// Reveals the servings controls, then UpdateButtons sets their enabled state.
		/// </summary>
		public void ShowServingsButtons()
		{
			if (m_RecipeCookDetailsTags.m_UnitCountUpgradeBtn != null)
			{
				m_RecipeCookDetailsTags.m_UnitCountUpgradeBtn.SetActive(true);
			}
			m_RecipeCookDetailsTags.m_UnitCountPlusBtn.SetActive(true);
			m_RecipeCookDetailsTags.m_UnitCountMinusBtn.SetActive(true);
			m_RecipeCookDetailsTags.m_ServingsText.gameObject.SetActive(true);
			m_RecipeCookDetailsTags.m_ServingsBg.SetActive(true);
			UpdateButtons();
		}

		public void ServingsButtonShowDidEnd(object inObject)
		{
		}

		public void ShowCloseButton(bool inState)
		{
			m_RecipeCookSceneTags.m_CloseButton.SetActive(inState);
		}

		/// <summary>
		/// Shows or hides the top and bottom tutorial masks together.
		/// </summary>
		public void HighlightRecipeSceneIngredients(bool inState)
		{
			mTutorialMaskTop.SetActive(inState);
			mTutorialMaskBottom.SetActive(inState);
		}

		public void ShowRecipeCookSceneMask(bool inState)
		{
		}

		public void SetBottomMenuMask()
		{
		}

		public void ShowRecipeCookSceneBottomMenuMask(bool inState)
		{
		}

		/// <summary>
		/// Null checks let tutorial steps call these before the cover flow exists.
		/// </summary>
		public void SetCoverFlowStateForTutorial(bool inState)
		{
			if (m_RecipeCookTags.m_RecipeListCoverFlow != null)
			{
				m_RecipeCookTags.m_RecipeListCoverFlow.SetActiveState(inState);
			}
		}

		public void SetCoverFlowOffsetForTutorial(uint inOffset)
		{
			if (m_RecipeCookTags.m_RecipeListCoverFlow != null)
			{
				m_RecipeCookTags.m_RecipeListCoverFlow.SetOffset(inOffset);
			}
		}

		/// <summary>
		/// Clears mHasTappedOnce along with the speedup button's animations.
		/// </summary>
		public void RemoveAnimFrmSpeedUpBtn()
		{
			mHasTappedOnce = false;
			m_RecipeCookTags.m_SpeedupButton.RemoveAllAnimations();
		}

		/// <summary>
		/// The state comes from total cook time and the unlock flag. Time 0 on an unlocked slot
		/// gives Empty, any time above 0 gives Cooking (even when finished), and time 0 on a locked
		/// slot gives Locked. A missing station or entity also gives Locked.
		/// </summary>
		public RecipeCookStates GetCookStateOfIndex(int index)
		{
			SCCookingStationObject sCCookingStationObject = (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mSelectedApplianceObjectID);
			RecipeCookStates result = RecipeCookStates.eSCRecipeCookStateLocked;
			if (sCCookingStationObject != null)
			{
				SCUtilityItem sCUtilityItem = (SCUtilityItem)sCCookingStationObject.GetGameEntityRef();
				System.Collections.Generic.List<SCSlotCookInfo> slotCookInfos = sCCookingStationObject.GetSlotCookInfos();
				if (sCUtilityItem != null)
				{
					SCSlotCookInfo sCSlotCookInfo = slotCookInfos[index];
					if (sCSlotCookInfo.mTotalCookTime == 0 && sCSlotCookInfo.mIsUnlocked)
					{
						result = RecipeCookStates.eSCRecipeCookStateEmpty;
					}
					else if (sCSlotCookInfo.mTotalCookTime > 0)
					{
						result = RecipeCookStates.eSCRecipeCookStateCooking;
					}
					else
					{
						result = RecipeCookStates.eSCRecipeCookStateLocked;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Refreshes the recipe details after the booster pack offer closes.
		/// </summary>
		public void BoosterPackOfferDidEnd()
		{
			UpdateRecipeDetails();
			SCUserBoosterPackInfo currentBoosterPackInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();
		}

		public void CoverFlowTouchesMoved()
		{
		}

		public void CoverFlowTouchesEnded()
		{
		}

		public void WillStartToMoveToIndex(int inIndex)
		{
		}

		public void ReachedToIndex(int inIndex)
		{
		}
	}
}

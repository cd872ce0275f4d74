/*
 * Runs the cook flow for the recipe cook dialog. Tapping cook checks the recipe's unlock level and
 * the cover flow animation. It then either starts cooking on the selected appliance slot and
 * consumes the recipe's inputs, or opens an instant-purchase dialog whose confirm callback reruns
 * the cook with the ingredient check bypassed. Menu taps map a recipe ID to its cover flow index
 * and highlight the matching cart item. Slot selection rebuilds each slot's state from the
 * station's slot cook infos, and UpdateRecipeDetails computes the displayed cook time through a
 * chain of reductions, all keyed by mSelectedSlotIndex and the per-slot lists mSelectedRecipeIndex
 * and mRecipeCookCount.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace StarChef
{
	public partial class RecipeCookScene : DialogScene, Neuron.CCoverFlowDelegate, ListDelegate, SelectableViewDelegate, ItemInfoToolTipDelegate
	{
		#region Handlers
		/// <summary>
		/// The recipe is found by indexing mRecipeCoverFlowItems with the recipe index stored for
		/// the selected slot. isBypassed skips only the ingredient check; it is how DoInstantCook
		/// re-enters after the instant dialog is confirmed. A locked recipe or a tap during cover
		/// flow animation does nothing at all.
		/// </summary>
		public void CookButtonTapped(bool isBypassed = false)
		{
			SCGameEntity gameEntity 						= SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeRecipe, (uint)mRecipeCoverFlowItems[mSelectedRecipeIndex[mSelectedSlotIndex]]);
			SCCookingStationObject cookingStationObject 	= (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId ((uint)mSelectedApplianceObjectID);
			uint playerLevel 								= SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			int recipeUnlockLevel							= GetUnlockLevelFor(gameEntity);
			// An int compared with a uint is widened to long, so a player at level 5 can cook a
			// recipe whose unlock level is 5 or lower.
			bool isUnlocked									= recipeUnlockLevel <= playerLevel;
			bool isCoverFlowAnimating 						= false;
			
			isCoverFlowAnimating 							= m_RecipeCookTags.m_RecipeListCoverFlow.GetIsCoverFlowAnimating();
			
			if (isUnlocked && !isCoverFlowAnimating)
			{
				if (mHaveEnoughIngredients || isBypassed)
				{
					// The station is told the slot, recipe ID and unit count before the slot UI is
					// redrawn in the Cooking state, so the redraw reads the new selection.
					cookingStationObject.SetSelectedItemToCook(mSelectedSlotIndex, (uint)mRecipeCoverFlowItems[mSelectedRecipeIndex[mSelectedSlotIndex]], mRecipeCookCount[mSelectedSlotIndex]);
					UpdateApplianceSlotInfo(mSelectedSlotIndex, RecipeCookStates.eSCRecipeCookStateCooking);
					FillApplianceSlotRecipeInfo(RecipeCookStates.eSCRecipeCookStateCooking);
					FillApplianceSlotRecipeDetails(RecipeCookStates.eSCRecipeCookStateCooking);
				
					gameEntity 				= SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeRecipe, (uint)mRecipeCoverFlowItems[mSelectedRecipeIndex[mSelectedSlotIndex]]);
					m_RecipeCookTags.m_SpeedupButton.GetComponent<Button>().interactable = true;
				
					List<SCAssociatedItemInfo> requiredIngredients = gameEntity.GetAssociatedItems();
					
					SCUtilityItem currentUtility	= (SCUtilityItem)cookingStationObject.GetGameEntityRef();
					// The count sent with the success event is read back from the station's slot
					// cook info, which SetSelectedItemToCook has just filled.
					SCEventManager.Instance.SendRecipeCookedEvent(currentUtility.GetEntityName(), gameEntity.GetEntityName(), true, false, (int)cookingStationObject.GetSlotCookInfos()[mSelectedSlotIndex].mSelectedCountToCook);  
					
					// The needs-more mark is hidden only when this recipe has an entry in
					// mRecipeMenuItemReqCounts.
					if (mRecipeMenuItemReqCounts.ContainsKey(gameEntity.GetEntityID()))
					{
						mNeedMoreRecipeMark.SetActive(false);
					}
					
					// Each associated item is consumed as its per-unit count times the units
					// cooked; for example, 2 per unit cooking 3 units uses 6. Items whose entity
					// type is a recipe come out of cooked recipes through UseRecipe, and all other
					// items go through UseIngredient.
					for (int i = 0; i < requiredIngredients.Count; i++)
					{
						if (SCGameEntity.GetGameEntityType((uint)requiredIngredients[i].mItemID) == SCGameEntityTypes.eSCGameEntityTypeRecipe)
						{
							SCGameStateManager.Instance.UseRecipe((uint)requiredIngredients[i].mItemID, requiredIngredients[i].mCount * (int)mRecipeCookCount[mSelectedSlotIndex]);
						}
						else
						{
							SCGameStateManager.Instance.UseIngredient((uint)requiredIngredients[i].mItemID, requiredIngredients[i].mCount * (int)mRecipeCookCount[mSelectedSlotIndex]);
						}
					}
				
					// Pending requests are cleared using the recipe's own entity ID once its
					// inputs are spent.
					SCGameStateManager.Instance.RemoveAllRequestForIngredient((int)gameEntity.GetEntityID());

					SCHintSystemManager.Instance().CheckAndResetIfShowingRecipeCookHint();

					// State is saved only after cooking has started and the inputs are consumed,
					// so the saved state includes both.
					SCUserStateManager.Instance.SaveUserStateForPlayer(true, false);
				}
				else
				{
					cookingStationObject			= (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mSelectedApplianceObjectID);
					
					SCUtilityItem currentUtility	= (SCUtilityItem)cookingStationObject.GetGameEntityRef();
					// The failure event carries a false flag and a count of zero, because nothing
					// was queued.
					SCEventManager.Instance.SendRecipeCookedEvent(currentUtility.GetEntityName(), gameEntity.GetEntityName(), false, false, 0);
					
					// The missing items and the cash price are computed before the dialog opens.
					// Confirm routes to DoInstantCook, and cancel routes to CloseThisDialog.
					List<InstantPurchaseInfo> missingIngredientInfo	= GetMissingIngredientsInfo();
					int bypassCashCount 							= GetBypassCashCount();
					
					SCEventManager.Instance.SetBypassGlobalVariables(gameEntity.GetEntityName(), 1);
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInstantDialog(SCInstantType.eSCInstantCook, 	(uint)bypassCashCount, 
																																missingIngredientInfo, 
																																new Neuron.CSelectorWithParam(DoInstantCook), 
																																new Neuron.CSelectorWithParam(CloseThisDialog), null);
				}
			}
		}
		
		/// <summary>
		/// The dialog parameter is ignored. The rerun repeats the unlock and animation checks, and
		/// consumption still requests the full amounts through UseIngredient and UseRecipe.
		/// </summary>
		public void DoInstantCook(object inObject)
		{
			CookButtonTapped(isBypassed: true);
		}
		
		public void RecipeMenuButtonTapped()
		{

		}
		
		/// <summary>
		/// Convert.ToUInt32 throws if selectedObj cannot be converted. The tap sound plays before
		/// routing to RecipeMenuItemTapped.
		/// </summary>
		public void SelectedObject(object sendingObj, object selectedObj)
		{
			uint recipeId = System.Convert.ToUInt32(selectedObj);

			SCAudioManager.SC_PLAY_SFX("tap");
			RecipeMenuItemTapped(recipeId);
		}
		
		public void Notify(object sendingObj, object obj)
		{
			
		}
		
		/// <summary>
		/// Taps are ignored while the cover flow animates or when the menu list is empty. A recipe
		/// ID that is not among the cover flow items is ignored as well.
		/// </summary>
		public void RecipeMenuItemTapped(uint inRecipeID)
		{
			bool isCoverFlowAnimating 		= false;
			
			isCoverFlowAnimating 			= m_RecipeCookTags.m_RecipeListCoverFlow.GetIsCoverFlowAnimating();
			
			if (!isCoverFlowAnimating && mRecipeMenuItems.Count > 0)
			{
				int recipeIdInt	= (int)inRecipeID;
				int index		= -1;
				// Linear search for the first cover flow position holding this recipe ID.
				for (int i = 0; i < mRecipeCoverFlowItems.Count; i++)
				{
					if (mRecipeCoverFlowItems[i] == recipeIdInt)
					{
						index	= i;
						break;
					}
				}
				
				if (index >= 0)
				{
					// The cover flow is slid to the found index, and the same index is selected so
					// the cart highlight follows the slide.
					m_RecipeCookTags.m_RecipeListCoverFlow.CoverFlowSlideToIndex(index, 4);
					SelectRecipeAtIndex(index);
				}
			}
		}
		#endregion Handlers
			
		/// <summary>
		/// The grid child at mPreviousItemIndex is unhighlighted: its selection background is
		/// hidden and its image faded to 0.75 alpha over 0.1 seconds. The recipe is then located in
		/// mRecipeMenuItems and the grid child at that position is highlighted at full alpha. Grid
		/// child order is taken to match mRecipeMenuItems order.
		/// </summary>
		public void SelectRecipeAtIndex(int inSelectedIndex)
		{
			if (m_RecipeCookTags.m_MenuCartItemList != null)
			{
				GridLayoutGroup gridLayoutGroupFirst	= m_RecipeCookTags.m_MenuCartItemList.GetComponent<ScrollRect>().content.GetComponent<GridLayoutGroup>();
				Transform trans 						= null;
				if (gridLayoutGroupFirst.transform.childCount > 0)
				{
					// GetChild needs mPreviousItemIndex to be below childCount.
					trans								= gridLayoutGroupFirst.transform.GetChild(mPreviousItemIndex);
				}
				
				if (trans != null)
				{
					AddCartView addCartView 			= trans.gameObject.GetComponent<AddCartView>();
					if (addCartView.m_ItemOnSelectionBG != null)
					{
						addCartView.m_ItemOnSelectionBG.SetActive(false);
					}
					
					if (addCartView.m_ItemImage != null)
					{
						addCartView.m_ItemImage.CrossFadeAlpha(0.75f, 0.1f, true);
					}
				}
				
				int recipeId		= mRecipeCoverFlowItems[inSelectedIndex];
				int newItemIndex	= -1;
				for (int i = 0; i < mRecipeMenuItems.Count; i++)
				{
					if (mRecipeMenuItems[i] == recipeId)
					{
						newItemIndex	= i;
						break;
					}
				}
				
				// If the recipe is not in the menu list, the old item stays unhighlighted and
				// mPreviousItemIndex is left unchanged.
				if (newItemIndex >= 0)
				{
					if (gridLayoutGroupFirst.transform.childCount > 0)
					{
						trans	= gridLayoutGroupFirst.transform.GetChild(newItemIndex);
					}
					
					if (trans != null)
					{
						AddCartView addCartViewSecond 	= trans.gameObject.GetComponent<AddCartView>();
						if (addCartViewSecond.m_ItemOnSelectionBG != null)
						{
							addCartViewSecond.m_ItemOnSelectionBG.SetActive(true);
						}
						
						if (addCartViewSecond.m_ItemImage != null)
						{
							addCartViewSecond.m_ItemImage.CrossFadeAlpha(1f, 0.1f, true);
						}
					}
					
					mPreviousItemIndex = newItemIndex;
				}
			}
		}
		
		/// <summary>
		/// The speed-up animation is always removed. The rest runs only when the slot or its recipe
		/// index actually changes, so repeating the same selection does not redraw the panels.
		/// </summary>
		public void UpdateUIForSlotSelection(int inSlotIndex, int inItemSelectionIndex = 0, bool isInitial = false)
		{						
			RemoveAnimFrmSpeedUpBtn();
			
			if (mSelectedSlotIndex != inSlotIndex || mSelectedRecipeIndex[inSlotIndex] != inItemSelectionIndex)
			{
				mSelectedSlotIndex					= inSlotIndex;
				mSelectedRecipeIndex[inSlotIndex]	= inItemSelectionIndex;
				
				// A non-positive unit count is raised to kMinimumCountOfUnitToCook, so the
				// cook-time math always works with at least that many units.
				if (mRecipeCookCount[inSlotIndex] <= 0)
				{
					mRecipeCookCount[inSlotIndex]	= kMinimumCountOfUnitToCook;
				}
				
				// If the station or utility is missing, or the loop stops before the selected
				// slot, the state stays Locked.
				RecipeCookStates inCookState				= RecipeCookStates.eSCRecipeCookStateLocked;
				
				SCCookingStationObject cookingStationObject = (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mSelectedApplianceObjectID);
				if (cookingStationObject != null)
				{
					SCUtilityItem utility						= (SCUtilityItem)cookingStationObject.GetGameEntityRef();
					List<SCSlotCookInfo> slotCookInfos			= cookingStationObject.GetSlotCookInfos();
					
					if (utility != null)
					{
						RecipeCookStates utilityCookState			= RecipeCookStates.eSCRecipeCookStateLocked;
						
						// A slot is Empty when its total cook time is 0 and it is unlocked,
						// Cooking when the total cook time is positive, and Locked otherwise. The
						// loop stops after the first locked slot. For slots [empty, cooking,
						// locked, locked], slots 0 to 2 are refreshed and slot 3 is not.
						for (int i = 0; i < slotCookInfos.Count; i++)
						{
							SCSlotCookInfo slotCookInfo				= slotCookInfos[i];
							
							if ((slotCookInfo.mTotalCookTime == 0) && (slotCookInfo.mIsUnlocked))
							{
								utilityCookState					= RecipeCookStates.eSCRecipeCookStateEmpty;
							}
							else if (slotCookInfo.mTotalCookTime > 0)
							{
								utilityCookState					= RecipeCookStates.eSCRecipeCookStateCooking;
							}
							else
							{
								utilityCookState					= RecipeCookStates.eSCRecipeCookStateLocked;
							}
							
							// The just-unlocked flag is cleared only for the slot being selected.
							if (i == inSlotIndex && slotCookInfo.mIsJustUnlockedNow)
							{
								slotCookInfo.mIsJustUnlockedNow	= false;
							}
							
							UpdateApplianceSlotInfo(i, utilityCookState);
							
							// Each visited slot's flag is cleared after its UI is refreshed.
							slotCookInfo.mCookStateNeedsUIUpdate = false;
							
							if (i == inSlotIndex)
							{
								inCookState						= utilityCookState;
							}
							
							if (!slotCookInfo.mIsUnlocked)
							{
								break;
							}
						}
					}
				}
								
				FillApplianceSlotRecipeInfo(inCookState);
				ShowCoverflowAnimation();
				FillApplianceSlotRecipeDetails(inCookState);
				
				// The recipe, ingredient, value and button panels are refilled only for an empty
				// slot.
				if (inCookState == RecipeCookStates.eSCRecipeCookStateEmpty)
				{
					UpdateRecipeDetails();
					UpdateIngrediantDetails();
					UpdateRecipeAndIngredientValues();
					UpdateButtons();
				}
			}
		}
		
		/// <summary>
		/// Runs the full refresh only when there is a valid selection and the selected slot is
		/// unlocked and idle. An unlocked, idle slot without a valid selection shows the not-found
		/// key instead.
		/// </summary>
		public void UpdateRecipeDetails()
		{
			if ((mRecipeCoverFlowItems.Count > 0) && (mSelectedRecipeIndex.Count > 0) && (mSelectedSlotIndex >= 0) && (mSelectedRecipeIndex[mSelectedSlotIndex] >= 0) && 
			    !IsCookingInSelectedSlot() && IsSelectedSlotUnlocked())
			{
				CheckAndShowAddToKartControl();
				
				SCGameEntity gameEntity 						= SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeRecipe, (uint)mRecipeCoverFlowItems[mSelectedRecipeIndex[mSelectedSlotIndex]]);
				SCCookingStationObject cookingStationObject = (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mSelectedApplianceObjectID);
				uint playerLevel 								= SCUserDetailsManager.Instance.GetCurrentLevelNumber();
				int recipeUnlockLevel							= GetUnlockLevelFor(gameEntity);
				bool isUnlock									= recipeUnlockLevel <= playerLevel;
					
				SCUtilityItem currentUtility						= (SCUtilityItem)cookingStationObject.GetGameEntityRef();
				SCSlotInfo slotInfo									= currentUtility.GetSlotInfos()[mSelectedSlotIndex];
				
				// Base time is build time times units. For more than one unit, the flat
				// mCookTimeReduction percent is subtracted with truncation. The result is then
				// multiplied by (1 - mCookTimeReductionPercent/100) raised to the power of units
				// minus mInitialCapacity, and rounded up. Example: build 60 and 3 units give 180;
				// a reduction of 10 gives 162; 5 percent with initial capacity 1 gives 162 × 0.95²
				// = 146.205, rounded up to 147.
				int cookTimeInSecondes								= (int)gameEntity.GetBuildTime() * (int)mRecipeCookCount[mSelectedSlotIndex];
				if (mRecipeCookCount[mSelectedSlotIndex] > 1)
				{
					cookTimeInSecondes -= (int)((float)cookTimeInSecondes * ((float)slotInfo.mCookTimeReduction/100.0f));
					
					float percentage                                                = slotInfo.mCookTimeReductionPercent/100.0f;
					float mCookTimeReductionPercentPlay                             = (mRecipeCookCount[mSelectedSlotIndex]-slotInfo.mInitialCapacity);
					cookTimeInSecondes= (int)System.Math.Ceiling(cookTimeInSecondes*System.Math.Pow((1-percentage),mCookTimeReductionPercentPlay));
				}
				
                // The workshop bonus is rounded, with a minimum of one second whenever the bonus
                // is positive. For example, 10 percent of 147 is 14.7, which rounds to 15 and
                // leaves 132. A positive bonus also turns the time text green.
                int bonusPercentage                                       = SCWorkshopManager.Instance().GetBonusPerForEntityWithId((int)currentUtility.GetEntityID());
				if(bonusPercentage > 0)
				{
					int bonusValue                                            = Mathf.RoundToInt(cookTimeInSecondes*(bonusPercentage/100f));
					bonusValue                                                = bonusPercentage > 0 && bonusValue == 0 ? 1 : bonusValue;
					cookTimeInSecondes                                        -= bonusValue;
				}
				
				// The chef's multiplier is a percent cut with truncation, skipped while that chef
				// is in academy training. For example, 20 percent of 132 is 26.4, which truncates
				// to 26 and leaves 106.
				if(cookingStationObject.GetAssociatedChef() != null)
				{
					SCGameEntity gameEntityChef                                 = cookingStationObject.GetAssociatedChef().GetGameEntityRef();
					if(gameEntityChef != null)
					{
						if(!SCAcademyManager.Instance().IsTraningCharacterWithEntityId((int)gameEntityChef.GetEntityID()))
						{
							int gameEntityChefMultiplier                            = gameEntityChef.GetMultiplier();
							cookTimeInSecondes                                      -= (int)(cookTimeInSecondes * (gameEntityChefMultiplier/100f));
						}
					}
				}
				
				SCUserBoosterPackInfo boosterPackInfo 			= SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();
				// The challenge reward is computed from the time before the booster pack is
				// applied, so the booster does not shrink it.
				int iOldCookTimeValue							= cookTimeInSecondes;
				if (boosterPackInfo.IsOfType(2)) {
					cookTimeInSecondes							= boosterPackInfo.GetReducedValue(cookTimeInSecondes);
				}
				
				if (SCRevChefChallengeEventManager.Instance().IsEnabledRewardBoosterFasterCooking())
				{
					cookTimeInSecondes = cookTimeInSecondes - SCRevChefChallengeEventManager.Instance().GetRewardPercentValue(iOldCookTimeValue);
				}
				
				// Unlocked recipes show name, time and a count holder with how many times the
				// recipe has been cooked, defaulting to 0 when it has no entry. Locked recipes
				// still show the name but clear the time and hide the holders.
				if (isUnlock)
				{
					GameObject_Ext.SetText(m_RecipeCookTags.m_RecipeName, CLocalizationManager.Instance().GetLocalizedStringForKey(gameEntity.GetEntityName(), string.Empty));
					
					if(m_RecipeCookTags.m_CookTimeText != null)
					{
						if (bonusPercentage > 0)
						{
							Text_Ext.SetTextMaterial(m_RecipeCookTags.m_CookTimeText, "Materials/UI_Green_FontMat");
						}
						
						GameObject_Ext.SetText(m_RecipeCookTags.m_CookTimeText, SCUtilities.GetShortStringForTime(cookTimeInSecondes, false));
					}
					
					if(m_RecipeCookDetailsTags.m_RecipeCookingTimeText != null)
					{
						m_RecipeCookDetailsTags.m_RecipeCookingTimeText.gameObject.SetActive(true);
					}
					if(m_RecipeCookDetailsTags.m_RecipeCookingTimeIcon != null)
					{
						m_RecipeCookDetailsTags.m_RecipeCookingTimeIcon.gameObject.SetActive(true);
					}
					
					if(m_RecipeCookTags.m_BoosterHolder2 != null)
					{
						m_RecipeCookTags.m_BoosterHolder2.SetActive(true);
					}
					m_RecipeCookTags.m_CountHolder.SetActive(true);
				
					uint currentCount = 0;
					if(SCGameStateManager.Instance.GetCookedRecipes().ContainsKey(gameEntity.GetEntityID()))
						currentCount = SCGameStateManager.Instance.GetCookedRecipes()[gameEntity.GetEntityID()];
					
					GameObject_Ext.SetText(m_RecipeCookTags.m_RecipeCount, currentCount.ToString());
				}
				else
				{
					GameObject_Ext.SetText(m_RecipeCookTags.m_RecipeName, CLocalizationManager.Instance().GetLocalizedStringForKey(gameEntity.GetEntityName(), string.Empty));
					
					if(m_RecipeCookTags.m_CookTimeText != null)
					{
						m_RecipeCookTags.m_CookTimeText.text										= string.Empty;
					}
				
					if(m_RecipeCookTags.m_BoosterHolder2 != null)
					{
						m_RecipeCookTags.m_BoosterHolder2.SetActive(false);
					}
					m_RecipeCookTags.m_CountHolder.SetActive(false);
					
					if(m_RecipeCookDetailsTags.m_RecipeCookingTimeText != null)
					{
						m_RecipeCookDetailsTags.m_RecipeCookingTimeText.gameObject.SetActive(false);
					}
					if(m_RecipeCookDetailsTags.m_RecipeCookingTimeIcon != null)
					{
						m_RecipeCookDetailsTags.m_RecipeCookingTimeIcon.gameObject.SetActive(false);
					}
				}
				
				// The details time text is set in both branches. When the recipe is locked, its
				// game object was just deactivated, so the text does not show.
				if(m_RecipeCookDetailsTags.m_RecipeCookingTimeText != null)
				{
					if (bonusPercentage > 0)
					{
						Text_Ext.SetTextMaterial(m_RecipeCookDetailsTags.m_RecipeCookingTimeText, "Materials/UI_Green_FontMat");
					}
					
					GameObject_Ext.SetText(m_RecipeCookDetailsTags.m_RecipeCookingTimeText, SCUtilities.GetShortStringForTime(cookTimeInSecondes, false));
				}
			}
			else if (!IsCookingInSelectedSlot() && IsSelectedSlotUnlocked())
			{
				GameObject_Ext.SetText(m_RecipeCookTags.m_RecipeName, CLocalizationManager.Instance().GetLocalizedStringForKey("ITM_NOT_FND", string.Empty));
				
			}
		}
	}
}

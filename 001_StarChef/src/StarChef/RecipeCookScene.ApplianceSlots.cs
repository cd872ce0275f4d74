/*
 * Drives the appliance cooking slots of the recipe cook dialog. When the dialog finishes showing,
 * the slots are shown, the tutorial handler is notified, and a pending hint from the hint system
 * can preselect a recipe for one slot before a delayed coverflow animation. FillApplianceSlotInfo
 * resets one slot to a hidden, locked default. UpdateApplianceSlotInfo rebuilds a visible slot
 * from the cook info of the appliance whose ID is in mSelectedApplianceObjectID. In the empty,
 * cooking and locked states, the slot in mSelectedSlotIndex gets its button on at full scale,
 * while other slots stay at 0.6 scale.
 */
#region "Using"

using System;
using System.Linq;
using Neuron;
using UnityEngine;
using UnityEngine.UI;

using PlayerId = System.UInt32;

#endregion

namespace StarChef
{
	public partial class RecipeCookScene : DialogScene,
								   CCoverFlowDelegate,
								   ListDelegate,
								   SelectableViewDelegate,
								   ItemInfoToolTipDelegate
	{
		#region "DialogScene Redefined Methods"

		// ----------------------------------------------------------------------------
		public override void DialogShowComplete(object inObject)                                  
		{
			base.DialogShowComplete(inObject);

			// The order is base completion, then the slots, then the tutorial show-complete
			// callback before its update callback. The hint comes last, so its slot and recipe
			// choice is applied after all of these.
			ShowSlots(true);

			SCTutorialManager.Instance().GetTutorialHandler().RecipeSceneShowCompleteCallback(this);

			SCTutorialManager.Instance().GetTutorialHandler().RecipeSceneUpdateCallback(this);

			ShowHint();
		}

		/// <summary>
		/// Applies a pending recipe-cook hint by mapping the hinted recipe ID to its coverflow
		/// position and storing it as the recipe for the hinted slot. If the slot index is negative
		/// or the recipe is not in mRecipeCoverFlowItems, nothing changes and the hint manager's
		/// state is left as it was.
		/// </summary>
		private void ShowHint() { 
			if (SCHintSystemManager.Instance().GetCanExecuteRecipeCookHint()) {
				int recipeId = SCHintSystemManager.Instance().GetHintSystemRecipeId();
				int SlotCookIndex = SCHintSystemManager.Instance().GetRecipeCookSlotIndex();
				if (SlotCookIndex >= 0) {
					int recipeIndex = GetSelectedRecipeIndex (recipeId);
					if (recipeIndex >= 0) {
						// No slot stays selected while the hinted slot's recipe is shown.
						mSelectedSlotIndex = -1;
						mSelectedRecipeIndex [SlotCookIndex] = recipeIndex;
						UpdateUIForSlotSelection (SlotCookIndex, recipeIndex, false);
						// After a 0.5 second delay tied to this gameObject, the coverflow hint
						// animation plays and the hint state is reset to recipe ID 0, slot -1 and
						// both flags false, so the hint runs only once.
						LeanTween.delayedCall (gameObject, 0.5f, delegate () {
							ShowCoverflowAnimationForHint ();
							SCHintSystemManager.Instance ().SetHintSystemRecipeId (0);
							SCHintSystemManager.Instance ().SetRecipeCookSlotIndex (-1);
							SCHintSystemManager.Instance ().SetCanExecuteRecipeCookHint (false);
							SCHintSystemManager.Instance ().SetIsShowingRecipeCookHint (false);
						});
					}
				}
			}
		}

		/// <summary>
		/// Linear search that returns the position of the first coverflow item equal to inRecipeID,
		/// or -1 when none matches or the list is empty. For example, items {12, 7, 7} with ID 7
		/// give 1.
		/// </summary>
		private int GetSelectedRecipeIndex (int inRecipeID){
			int retVal = -1;

			for (int i = 0; i < mRecipeCoverFlowItems.Count; i++) {
				if (mRecipeCoverFlowItems [i] == inRecipeID) {
					retVal = i;
					break;
				}
			}
			return retVal;
		}
		#endregion

		#region "Public Methods"

		// ----------------------------------------------------------------------------
		public void FillApplianceSlotInfo(                                  
			int inSlotIndex                                   
		)
		{
			// Resets a slot to its hidden, locked default. Running tweens on the slot are
			// cancelled first, so none of them moves it after the position reset below.
			LeanTween.cancel(m_RecipeCookSceneTags.m_Slots[inSlotIndex]);			
			RectTransform rt = m_RecipeCookSceneTags.m_Slots[inSlotIndex].GetComponent<RectTransform>();
			var pos = rt.localPosition;
			// The slot is parked at an x equal to its own rect width, and the write is skipped
			// when it is already there.
			if(rt.localPosition.x != rt.rect.width)
			{
				pos.x = rt.rect.width;
				rt.localPosition = pos;
			}

			m_RecipeCookSceneTags.m_Slots[inSlotIndex].SetActive(false);

			m_RecipeCookSlotTags[inSlotIndex].m_SlotButton.GetComponent<OnOffControl>().SetState(false);
			
			m_RecipeCookSlotTags[inSlotIndex].m_SlotImage.SetActive(false);
			
			m_RecipeCookSlotTags[inSlotIndex].m_SlotLockImage.SetActive(true);
			
			m_RecipeCookSlotTags[inSlotIndex].m_SlotUnitBg.SetActive(false);

			// The new icon is optional per slot. When present, it is hidden and its Text, if any,
			// gets the localized NEW_CAP string, ready for UpdateApplianceSlotInfo to show it.
			if(m_RecipeCookSlotTags[inSlotIndex].m_SlotNewIcon != null)
			{
				m_RecipeCookSlotTags[inSlotIndex].m_SlotNewIcon.SetActive(false);

				Text txt = m_RecipeCookSlotTags[inSlotIndex].m_SlotNewIcon.GetComponent<Text>();
				if(txt != null)
				{
					txt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("NEW_CAP", string.Empty));
				}
			}
			m_RecipeCookSlotTags[inSlotIndex].m_SlotUnitUpgradeBtn.SetActive(false);		
			// The count and cook time texts take their text settings from lApplSlotUnitCnt and
			// lApplSlotUnitTime, then stay hidden until a cooking slot turns them on.
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RecipeCookSlotTags[inSlotIndex].m_SlotUnitCountText, lApplSlotUnitCnt, true, false, false);
			m_RecipeCookSlotTags[inSlotIndex].m_SlotUnitCountText.gameObject.SetActive(false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RecipeCookSlotTags[inSlotIndex].m_SlotCookTimeText, lApplSlotUnitTime, false, false, false);
			m_RecipeCookSlotTags[inSlotIndex].m_SlotCookTimeText.gameObject.SetActive(false);


		}

		// ----------------------------------------------------------------------------
		public void FillRecipeCookSceneBottomMenu()
		{			
			// Only hides the bottom menu; nothing is filled here.
			m_RecipeCookSceneTags.m_BottomMenu.SetActive(false);			
		}

		

		// ----------------------------------------------------------------------------
		public void UpdateApplianceSlotInfo(                                  
			int                 inSlotIndex,                                     
			RecipeCookStates	inCookState                                      
		)
		{
			// Every subview is first switched off and the slot shrunk to 0.6 scale, so each state
			// branch below only turns on what it needs. A state other than empty, cooking or
			// locked keeps these defaults.
			m_RecipeCookSceneTags.m_Slots[inSlotIndex].SetActive(true);

			m_RecipeCookSlotTags[inSlotIndex].m_SlotButton.GetComponent<OnOffControl>().SetState(false);

			m_RecipeCookSlotTags[inSlotIndex].m_SlotUnitUpgradeBtn.SetActive(false);
			
			m_RecipeCookSlotTags[inSlotIndex].m_SlotImage.SetActive(false);
			
			m_RecipeCookSlotTags[inSlotIndex].m_SlotLockImage.SetActive(false);

			m_RecipeCookSlotTags[inSlotIndex].m_SlotCookTimeText.gameObject.SetActive(false);
			
			m_RecipeCookSlotTags[inSlotIndex].m_SlotUnitBg.SetActive(false);
			
			m_RecipeCookSlotTags[inSlotIndex].m_SlotUnitCountText.gameObject.SetActive(false);
		
			if(m_RecipeCookSlotTags[inSlotIndex].m_SlotNewIcon != null)
			{
				m_RecipeCookSlotTags[inSlotIndex].m_SlotNewIcon.SetActive(false);
			}
			
			RectTransform rt = m_RecipeCookSceneTags.m_Slots[inSlotIndex].GetComponent<RectTransform>();
			rt.localScale = new Vector3(0.6f, 0.6f, 1.0f);

			// The ID is cast to PlayerId (uint) for the lookup and the result is cast to
			// SCCookingStationObject. Its slot cook infos are indexed by the same inSlotIndex as
			// the UI slots.
			SCCookingStationObject lApplianceObject = (SCCookingStationObject) SCGameObjectManager.Instance.GetGameObjectFromId((PlayerId)mSelectedApplianceObjectID);
			SCSlotCookInfo info = lApplianceObject.GetSlotCookInfos()[inSlotIndex];
			// The new icon shows only on an unlocked, just-unlocked slot that is not the selected
			// one.
			if(mSelectedSlotIndex != inSlotIndex && info.mIsUnlocked)
			{
				if (info.mIsJustUnlockedNow && m_RecipeCookSlotTags[inSlotIndex].m_SlotNewIcon != null)
				{
					m_RecipeCookSlotTags[inSlotIndex].m_SlotNewIcon.SetActive(true);
				}
			}
			// In the empty state, only the selected slot changes, with its button on and full
			// scale.
			if(inCookState == RecipeCookStates.eSCRecipeCookStateEmpty)
			{ 
				if(mSelectedSlotIndex == inSlotIndex)
				{
					m_RecipeCookSlotTags[inSlotIndex].m_SlotButton.GetComponent<OnOffControl>().SetState(true);
					rt = m_RecipeCookSceneTags.m_Slots[inSlotIndex].GetComponent<RectTransform>();
					rt.localScale = new Vector3(1f, 1f, 1.0f);
				}
								
			}
			else if(inCookState == RecipeCookStates.eSCRecipeCookStateCooking)
			{	
				if(mSelectedSlotIndex == inSlotIndex)
				{
					m_RecipeCookSlotTags[inSlotIndex].m_SlotButton.GetComponent<OnOffControl>().SetState(true);
					rt = m_RecipeCookSceneTags.m_Slots[inSlotIndex].GetComponent<RectTransform>();
					rt.localScale = new Vector3(1f, 1f, 1.0f);
				}
				else
				{
					// Unselected cooking slots show the cook time text in place of the highlight.
					m_RecipeCookSlotTags[inSlotIndex].m_SlotCookTimeText.gameObject.SetActive(true);
				}


				// The unit background graphic index is the count to cook minus one, clamped at 0.
				// A count of 3 selects graphic 2, and a count of 0 or 1 selects graphic 0.
				int lSelectedIndex = (int)info.mSelectedCountToCook - 1;
				if(lSelectedIndex < 0)
				{
					lSelectedIndex = 0;
				}
				m_RecipeCookSlotTags[inSlotIndex].m_SlotUnitBg.SetActive(true);
				m_RecipeCookSlotTags[inSlotIndex].m_SlotUnitBg.SetCurrentGraphicsIndex(lSelectedIndex);
				
				m_RecipeCookSlotTags[inSlotIndex].m_SlotUnitCountText.gameObject.SetActive(true);
				
				m_RecipeCookSlotTags[inSlotIndex].m_SlotImage.SetActive(true);
				// Children of the slot image are removed before the recipe image is filled into
				// it.
				GameObject_Ext.RemoveAllChilds(m_RecipeCookSlotTags[inSlotIndex].m_SlotImage);

				SCGameObjectManager.Instance.FillRecipeForElement(
					m_RecipeCookSlotTags[inSlotIndex].m_SlotImage.GetComponent<Image>(), 
					(int)lApplianceObject.GetSlotCookInfos()[inSlotIndex].mSelectedRecipeID,
					lApplianceObject.GetSlotCookInfos()[inSlotIndex].mCookState,
					true,
					(inTexture) => { 
						// Each loaded texture name is recorded once in mLoadedTextureNames, and a
						// null list or texture is skipped.
						if (mLoadedTextureNames != null && inTexture != null && !mLoadedTextureNames.Contains(inTexture.name))
							mLoadedTextureNames.Add(inTexture.name);
					}
					);
				
				// For example, a count of 4 is shown as x4.
				m_RecipeCookSlotTags[inSlotIndex].m_SlotUnitCountText.SetText ("x" + info.mSelectedCountToCook);
			}
			else if(inCookState == RecipeCookStates.eSCRecipeCookStateLocked)
			{
				// In the locked state, the selected slot is highlighted as in the other states,
				// and the lock image is shown either way.
				if(mSelectedSlotIndex == inSlotIndex)
				{
					m_RecipeCookSlotTags[inSlotIndex].m_SlotButton.GetComponent<OnOffControl>().SetState(true);
					rt = m_RecipeCookSceneTags.m_Slots[inSlotIndex].GetComponent<RectTransform>();
					rt.localScale = new Vector3(1f, 1f, 1.0f);
				}
				m_RecipeCookSlotTags[inSlotIndex].m_SlotLockImage.SetActive(true);
			}
		}

		
		#endregion

	}
          
}

/*
 * Handles the per-slot controls of the recipe cooking dialog: the servings count, the capacity
 * upgrade offer, ingredient cart requests and the help request and share flow. All methods read
 * the same selection state: mSelectedApplianceObjectID picks the cooking station,
 * mSelectedSlotIndex picks a slot on it, and mRecipeCookCount and mSelectedRecipeIndex are indexed
 * by that slot. Most tap handlers first let the tutorial handler consume the tap, and do nothing
 * more if it does. After changing state they call UpdateRecipeDetails,
 * UpdateRecipeAndIngredientValues and UpdateButtons in that order to refresh the UI. The help flow
 * goes from DoHelpRequest through ShareHelpRequest to the Complete or Failed callback, and
 * HelpRequestSent and HelpRequestShared reset the help button afterwards.
 */
using System;
using System.Collections.Generic;
using Neuron;
using UnityEngine;
using UnityEngine.UI;
namespace StarChef
{
	public partial class RecipeCookScene : DialogScene, CCoverFlowDelegate, ListDelegate, SelectableViewDelegate, ItemInfoToolTipDelegate
	{
/// <summary>
/// Works out the price and cook-time bonus of the next capacity step and opens the upgrade dialog
/// with them; nothing is bought here.
/// </summary>
public void HandleUnitCountUpgrade()
		{
			SCAudioManager.SC_PLAY_SFX("tap");
			
			SCCookingStationObject cookingStationObject = (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mSelectedApplianceObjectID);
			SCSlotCookInfo slotCookInfo = cookingStationObject.GetSlotCookInfos()[mSelectedSlotIndex];
			
			SCUtilityItem utilItemEntity = (SCUtilityItem)cookingStationObject.GetGameEntityRef();
			List<SCSlotInfo> slotInfos = utilItemEntity.GetSlotInfos();
			
			//************** Capacity upgrade price ******************
			int capacityUpgradeCost = slotInfos[mSelectedSlotIndex].mServingsUnlockCash;
			// Cost grows by the percentage once for each capacity step above the initial one.
			// Example: base 100 cash, 10 percent, capacity 3 with initial 2 gives ceil(100 *
			// 1.1^1) = 110.
			float growthRate = slotInfos[mSelectedSlotIndex].mServingsUnlockCashIncresePercent/100.0f;//growth rate converted to exponential part
			float exponential = (slotCookInfo.mCurrentCapacity - slotInfos[mSelectedSlotIndex].mInitialCapacity);
			capacityUpgradeCost = (int)Math.Ceiling(capacityUpgradeCost * Math.Pow((1 + growthRate), exponential));

			//************** Cook time upgrade percentage ******************
			float maxPreparationTimeLeft = 100 - (float)slotInfos[mSelectedSlotIndex].mCookTimeReduction;
			// Remaining time shrinks by the decay percentage for each step, counted for the
			// capacity after the upgrade. Example: reduction 20 leaves 80; decay 10 percent with
			// capacity 3, initial 2 gives exponent 2, so 80 * 0.81 = 64.8 and floor(100 - 64.8) =
			// 35 is passed on.
			float decayRate = slotInfos[mSelectedSlotIndex].mCookTimeReductionPercent/100.0f;//decay rate converted to exponential part
			float decayExponential = (slotCookInfo.mCurrentCapacity + 1 - slotInfos[mSelectedSlotIndex].mInitialCapacity);
			maxPreparationTimeLeft = (int)Math.Floor(100 - (maxPreparationTimeLeft * Math.Pow((1.0f - decayRate), decayExponential)));
			
			// The dialog is given the capacity after the upgrade, which is current + 1.
			SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowServingsUpgradeDialog(mSelectedSlotIndex, capacityUpgradeCost,
			                                                                                    (int)slotCookInfo.mCurrentCapacity + 1,
			                                                                                    (int)maxPreparationTimeLeft);
		}

/// <summary>
/// Raises the servings to cook in the selected slot by one, but never above the slot's current
/// capacity.
/// </summary>
public void HandleUnitCountPlus()
        {
			// Tutorial - Callback
			bool consume = SCTutorialManager.Instance().GetTutorialHandler().RecipeSceneHandleButtonTappedCallback((uint)SCTutorialAction.RecipeSceneActionTypeQuantityPlus);
			// When the tutorial consumes the tap, the count stays the same and the UI is not
			// refreshed.
			if(!consume)
			{
	            SCAudioManager.SC_PLAY_SFX("tap");
	
	            SCCookingStationObject cookingStationObject = (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mSelectedApplianceObjectID);
	            SCSlotCookInfo slotCookInfo = cookingStationObject.GetSlotCookInfos()[mSelectedSlotIndex];
	
	            // At full capacity the tap only refreshes the UI.
	            if (mRecipeCookCount[mSelectedSlotIndex] < slotCookInfo.mCurrentCapacity)
	            {
	                mRecipeCookCount[mSelectedSlotIndex] = mRecipeCookCount[mSelectedSlotIndex] + 1;
	            }
	
	            // The three refresh calls run even when the count did not change, so the buttons
	            // always match the count.
	            UpdateRecipeDetails();
				UpdateRecipeAndIngredientValues();
	            UpdateButtons();
			}
        }

        /// <summary>
        /// Lowers the servings by one, never below kMinimumCountOfUnitToCook; there is no capacity
        /// lookup because lowering can't break the upper bound.
        /// </summary>
        public void HandleUnitCountMinus()
        {
			// Tutorial - Callback
			bool consume = SCTutorialManager.Instance().GetTutorialHandler().RecipeSceneHandleButtonTappedCallback((uint)SCTutorialAction.RecipeSceneActionTypeQuantityMinus);
			if(!consume)
			{
	            SCAudioManager.SC_PLAY_SFX("tap");
	
	            if (mRecipeCookCount[mSelectedSlotIndex] > kMinimumCountOfUnitToCook)
	            {
	                mRecipeCookCount[mSelectedSlotIndex] = mRecipeCookCount[mSelectedSlotIndex] - 1;
	            }
	
				UpdateRecipeDetails();
				UpdateRecipeAndIngredientValues();
	            UpdateButtons();	
			}
        }
		
		/// <summary>
		/// Applies one capacity step to a slot of the selected station, writing straight into that
		/// slot's SCSlotCookInfo.
		/// </summary>
		public void UpgradeServingsForSlot(int inSlotId)
		{
			SCCookingStationObject cookingStationObject = (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mSelectedApplianceObjectID);
			// A slot id outside the station's slot list changes nothing, but the UI refresh below
			// still runs.
			if(inSlotId < cookingStationObject.GetSlotCookInfos().Count)
			{
				SCSlotCookInfo slotCookInfo = cookingStationObject.GetSlotCookInfos()[inSlotId];
				SCUtilityItem utilItemEntity = (SCUtilityItem)cookingStationObject.GetGameEntityRef();
				List<SCSlotInfo> slotInfos = utilItemEntity.GetSlotInfos();
				
				// Capacity stops at the slot's mMaxCapacity; an upgrade at the cap changes
				// nothing.
				if(slotCookInfo.mCurrentCapacity < slotInfos[inSlotId].mMaxCapacity)
				{
					slotCookInfo.mCurrentCapacity++;
					// Any cook count below the new capacity goes up by one along with it. Example:
					// count 3 at capacity 3 becomes 4 when capacity becomes 4.
					if (mRecipeCookCount[inSlotId] < slotCookInfo.mCurrentCapacity)
					{
						mRecipeCookCount[inSlotId] = mRecipeCookCount[inSlotId] + 1;
					}
				}
			}		
			
			UpdateRecipeDetails();
			UpdateRecipeAndIngredientValues();
            UpdateButtons();
		}
		
        /// <summary>
        /// Puts the missing amount of one ingredient of the selected recipe into the cart. inObject
        /// is the tapped ingredient control, and its render element carries the
        /// SCAssociatedItemInfo.
        /// </summary>
        public void AddToKartSelected(object inObject)
        {
			bool consume = SCTutorialManager.Instance().GetTutorialHandler().RecipeSceneAddedToCartButtonTappedCallback(inObject);
			if(!consume)
			{
		        SCAudioManager.SC_PLAY_SFX("tap");
				
		        CControlElement control = (CControlElement)inObject;
		        // A control that has already been used has its info cleared below, so a second tap
		        // on it ends here.
		        if (control != null && control.renderElement.GetInfo() != null)
		        {
		            int recipeId = mRecipeCoverFlowItems[mSelectedRecipeIndex[mSelectedSlotIndex]];
					
		            SCGameStateManager gameStateManager = SCGameStateManager.Instance;
		            SCAssociatedItemInfo associatedItemInfo = (SCAssociatedItemInfo)control.renderElement.GetInfo();
		            
		            int totalCountOfRequiredIngredient = 0;
		            if (SCGameEntity.GetGameEntityType((uint)associatedItemInfo.mItemID) == SCGameEntityTypes.eSCGameEntityTypeRecipe)
		            {
		                // For an item of recipe type the stock comes from cooked recipes, not from
		                // raw ingredients; a recipe never cooked counts as 0.
		                totalCountOfRequiredIngredient = (int)(gameStateManager.GetCookedRecipes().ContainsKey((uint)associatedItemInfo.mItemID) ? gameStateManager.GetCookedRecipes()[(uint)associatedItemInfo.mItemID] : 0);
		            }
		            else
		            {
		                // Ingredients that are not in the dictionary count as 0 in stock.
		                totalCountOfRequiredIngredient = (int)(gameStateManager.GetAvailableIngredients().ContainsKey((uint)associatedItemInfo.mItemID) ? gameStateManager.GetAvailableIngredients()[(uint)associatedItemInfo.mItemID] : 0);
		            }
		            
		            // What is needed scales with the servings. Example: 2 per serving times 3
		            // servings = 6.
		            int requiredCountOfIngredient = associatedItemInfo.mCount * mRecipeCookCount[mSelectedSlotIndex];
		            
		            if (totalCountOfRequiredIngredient < requiredCountOfIngredient)
		            {
		                // Any amount already requested for this recipe, slot and item is taken
		                // off, so the cart only gets the rest. Example: 6 needed, 2 already
		                // requested, so 4 are added.
		                int requestedItemCount = SCGameStateManager.Instance.GetRequestedIngredientCountWithRecipeIDAndSlotID(recipeId, mSelectedSlotIndex, associatedItemInfo.mItemID);
		                int neededItemCount = requiredCountOfIngredient - requestedItemCount;

		                gameStateManager.AddRequestForIngredient(mRecipeCoverFlowItems[mSelectedRecipeIndex[mSelectedSlotIndex]],
		                                                         mSelectedSlotIndex,
		                                                         (uint)associatedItemInfo.mItemID,
		                                                         neededItemCount,
		                                                         0,
		                                                         false);
						
						// The appliance and ingredient names are looked up only to send the cart
						// event.
						SCCookingStationObject cookingStationObject = (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mSelectedApplianceObjectID);
						SCUtilityItem utilItemEntity = (SCUtilityItem)cookingStationObject.GetGameEntityRef();
						string applianceType = utilItemEntity.GetEntityName();
						SCGameEntity ingredientEntity = SCGameEntityManager.Instance.GetGameEntity((uint)associatedItemInfo.mItemID);
						SCEventManager.Instance.SendIngrediantAddedToCartEvent(applianceType, ingredientEntity.GetEntityName(), neededItemCount);

		                // Clearing the info and turning the control off stops the same ingredient
		                // from being added twice.
		                control.renderElement.SetInfo(null);
		                control.SetIsActive(false);
						
						UpdateRecipeAndIngredientValues();
		            }
		        }
			}
        }

        /// <summary>
        /// Does what AddToKartSelected does for every associated item of type ingredient in the
        /// selected recipe; items of recipe type are skipped here.
        /// </summary>
        public void AddAllRequiredIngredientsOfSelectedRecipeToKart()
        {
			// Tutorial - Callback
			bool consume = SCTutorialManager.Instance().GetTutorialHandler().RecipeSceneHandleButtonTappedCallback((uint)SCTutorialAction.RecipeSceneActionTypeAddAllIngredient);
			if(!consume)
			{
		        SCAudioManager.SC_PLAY_SFX("tap");
		
		        int recipeId = mRecipeCoverFlowItems[mSelectedRecipeIndex[mSelectedSlotIndex]];
		        SCGameEntity recipeEntity = SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeRecipe, (uint)recipeId);
		        List<SCAssociatedItemInfo> associatedItems = recipeEntity.GetAssociatedItems();
		        SCGameStateManager gameStateManager = SCGameStateManager.Instance;
		
		        foreach (SCAssociatedItemInfo associatedItemInfo in associatedItems)
		        {
		            SCGameEntity associatedItemEntity = SCGameEntityManager.Instance.GetGameEntity((uint)associatedItemInfo.mItemID);
		            if (associatedItemEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeIngredients)
		            {
		                // Stock comes only from available ingredients, since items of recipe type
		                // never get this far.
		                int totalCountOfRequiredIngredient = (int)(gameStateManager.GetAvailableIngredients().ContainsKey((uint)associatedItemInfo.mItemID) ? gameStateManager.GetAvailableIngredients()[(uint)associatedItemInfo.mItemID] : 0);
		                int requiredCountOfIngredient = associatedItemInfo.mCount * mRecipeCookCount[mSelectedSlotIndex];

		                // Items already in stock are not requested at all.
		                if (totalCountOfRequiredIngredient < requiredCountOfIngredient)
		                {
		                    int requestedItemCount = SCGameStateManager.Instance.GetRequestedIngredientCountWithRecipeIDAndSlotID(recipeId, mSelectedSlotIndex, associatedItemInfo.mItemID);
		                    int neededItemCount = requiredCountOfIngredient - requestedItemCount;
		                    gameStateManager.AddRequestForIngredient(mRecipeCoverFlowItems[mSelectedRecipeIndex[mSelectedSlotIndex]], mSelectedSlotIndex, (uint)associatedItemInfo.mItemID, neededItemCount, 0, false);
							
							SCCookingStationObject cookingStationObject = (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mSelectedApplianceObjectID);
							SCUtilityItem utilItemEntity = (SCUtilityItem)cookingStationObject.GetGameEntityRef();
							string applianceType = utilItemEntity.GetEntityName();
							SCGameEntity ingredientEntity = SCGameEntityManager.Instance.GetGameEntity((uint)associatedItemInfo.mItemID);
							SCEventManager.Instance.SendIngrediantAddedToCartEvent(applianceType, ingredientEntity.GetEntityName(), neededItemCount);
		                }
		            }
		        }
				
		        // Re-checks the cart button after the requests so it can turn inactive or hide
		        // once nothing more is missing.
		        CheckAndShowAddToKartControl();
			}
			// This refresh sits outside the tutorial check, so it also runs when the tutorial
			// consumes the tap.
			UpdateRecipeAndIngredientValues();
		}

        /// <summary>
        /// Reacts to the help button, depending on the slot's help request state. With isDeactive
        /// set it only shows why no request can be sent. With no request, or one in some state
        /// other than requested, shared or served, it sends a new request. With a request in the
        /// requested state it moves on to sharing.
        /// </summary>
        public void DoHelpRequest(bool isDeactive = false)
        {
			// Looks up the existing request for this appliance and slot, if there is one; null
			// means none has been made.
			SCHelpRequest helpRequest = SCHelpRequestManager.Instance.GetHelpRequestFor((uint)mSelectedApplianceObjectID, (int)mSelectedSlotIndex, 0);
			
			// With no help request UI in the scene, the method does nothing.
			if (m_RecipeCookSceneTags.m_HelpRequest != null)
			{
				bool isRequested = helpRequest != null && helpRequest.mRequestState == SCHelpRequestState.eSCHelpRequestStateRequested;
				bool isShared = helpRequest != null && helpRequest.mRequestState == SCHelpRequestState.eSCHelpRequestStateShared;
				bool isFulfilled = helpRequest != null && helpRequest.mRequestState == SCHelpRequestState.eSCHelpRequestStateServed;
				
				// The help button is swapped for its alert version before any branch runs.
				m_RecipeCookSceneTags.m_HelpRequestBtn.SetActive(false);
				m_RecipeCookSceneTags.m_HelpRequestAlertBtn.SetActive(true);

				// Alert text pop up
				GameObject textPrefab = (GameObject)GameObject.Instantiate(m_RecipeCookSceneTags.m_AlertText.gameObject);
				textPrefab.SetActive(true);
				textPrefab.transform.parent = m_RecipeCookSceneTags.m_AlertText.transform.parent;
				RectTransform textTrans = textPrefab.GetComponent<RectTransform>();
				Text text = textPrefab.GetComponent<Text>();
				textTrans.localScale = new Vector3(1,1,1);
				textTrans.localPosition = m_RecipeCookSceneTags.m_AlertText.transform.localPosition;
				
				SCTextConfigManager.Instance().ApplyTextToTextComponent(text.GetComponent<Text>(), "request_help_sent", false);
				UnityEngine.Color c;
				c = text.color;
				c.a = 1;
				// Alpha is forced to 1 so the copy starts fully visible, whatever alpha the
				// template has.
				text.color = c;
				
				if (isDeactive)
				{
					int totalCount = SCHelpRequestManager.Instance.GetTotalReqSent();
					int maxCount = SCHelpRequestManager.Instance.GetMaxHelpRequestPerDay();
					
					// The message is chosen in order: a request already exists, then the daily
					// limit is reached (total sent >= max per day), then the third key.
					if (helpRequest != null)
					{
						text.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("HELP_REQ_WAITING",string.Empty));
					}
					else if (totalCount >= maxCount)
					{
						text.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("HELP_REQ_EXCEDED",string.Empty));
					}
					else
					{
						text.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("HELP_REQ_EXCEDES",string.Empty));
					}
					
					// Alert text
					LeanTween.alphaText(textTrans, 0.01f, 2.0f).setDestroyOnComplete(true);
				}
				else if (helpRequest == null || (helpRequest != null && !isRequested && !isShared && !isFulfilled))
				{	
					//Tutorial
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().CheckAndShowAskHelpTutorialPart2();
					
					SCCookingStationObject cookingStationObject = (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mSelectedApplianceObjectID);
					List<SCSlotCookInfo> slotCookInfos = cookingStationObject.GetSlotCookInfos();
					SCSlotCookInfo slotCookInfo = slotCookInfos[mSelectedSlotIndex];
					// The request is recorded as requested, and the slot's mSelectedCountToCook is
					// sent as its count.
					SCHelpRequestManager.Instance.DoHelpRequestFor((uint)mSelectedApplianceObjectID, (int)mSelectedSlotIndex, SCHelpRequestState.eSCHelpRequestStateRequested, (int)slotCookInfo.mSelectedCountToCook, SCHelpRequestType.eSCHelpRequestTypeCooking, 0, 0);
					
					// Alert text
					text.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("HELP_REQ_SENT",string.Empty));
					// The text first tweens alpha to 1 for 2 seconds, then fades out and is
					// destroyed; HelpRequestSent runs only once that first tween ends.
					LeanTween.alphaText(textTrans, 1.0f, 2.0f).setOnComplete(()=>
					{
						LeanTween.alphaText(textTrans, 0.01f, 2.0f).setDestroyOnComplete(true);
						HelpRequestSent();
					});

					m_RecipeCookSceneTags.m_HelpRequestSentIcon.SetActive(true);
				}
				else if (helpRequest != null && isRequested && !isShared && !isFulfilled)
				{
					// A request that is already pending is shared rather than sent again; its
					// alert copy just fades away.
					ShareHelpRequest();
					LeanTween.alphaText(textTrans, 0.01f, 2.0f).setDestroyOnComplete(true);
				}
			}
        }

        /// <summary>
        /// Builds the share post from localized header, caption and description keys plus the share
        /// link from game config. It opens the feed dialog, and the result comes back through
        /// ShareHelpRequestComplete or ShareHelpRequestFailed.
        /// </summary>
        public void ShareHelpRequest()
        {
			string shareHeader = CLocalizationManager.Instance().GetLocalizedStringForKey("HELP_REQ_COOK_FB_SHARE_HDR", string.Empty);
			string shareCaption = CLocalizationManager.Instance().GetLocalizedStringForKey("HELP_REQ_COOK_FB_SHARE_CAPT", string.Empty);
			string shareDescription = CLocalizationManager.Instance().GetLocalizedStringForKey("HELP_REQ_COOK_FB_SHARE_DESC", string.Empty);
			string shareImageURL = "http://www.sample-studio.example/sc/share/level_up_icon.png";
			
			Dictionary<string, object> fbLinkParams = new Dictionary<string, object>();
			fbLinkParams.Add(CFacebookHandler.kFBShareLink, SCGameVariablesConfigManager.Instance().GetFBShareLink());
			fbLinkParams.Add(CFacebookHandler.kFBShareName, shareHeader);
			fbLinkParams.Add(CFacebookHandler.kFBShareCaption, shareCaption);
			fbLinkParams.Add(CFacebookHandler.kFBShareDescription, shareDescription);
			fbLinkParams.Add(CFacebookHandler.kFBShareImageURL, shareImageURL);
			
			CFacebookHandler.SharedManager().ShareUsingFeedDialog(fbLinkParams,
				                                                  this,
				                                                  new CSelectorWithParam(this.ShareHelpRequestComplete),
				                                                  new CSelectorWithParam(this.ShareHelpRequestFailed));
		}
		
		/// <summary>
		/// Runs when sharing succeeds: it animates a confirmation text, marks the slot's request as
		/// shared and sends the share event.
		/// </summary>
		public void ShareHelpRequestComplete(object inObject)
		{
			// The callback can come after the dialog is closed, so the scene work only happens
			// while a RecipeCookScene is still open.
			if(SceneHandler.Instance().GetDialogScene<RecipeCookScene>(SceneHandler.SceneType.RecipeCookScene) != null)
			{
				// Alert text
				GameObject textPrefab = (GameObject)GameObject.Instantiate(m_RecipeCookSceneTags.m_AlertText.gameObject);
				
				textPrefab.SetActive(true);
				// This copy goes under the scene root, not the template's parent, so its local
				// position is relative to the scene.
				textPrefab.transform.parent = this.transform;
				RectTransform textTrans = textPrefab.GetComponent<RectTransform>();
				Text text = textPrefab.GetComponent<Text>();
				
				// On iPad the text moves down by 30% of its height; on other devices it moves up
				// by 28% of its height instead.
				Vector3 textPosition = new Vector3(textTrans.localPosition.x, textTrans.localPosition.y - (textTrans.rect.height * 0.30f));
				
				if (!SCUtilities.IsDeviceIPad())
				{
					textPosition.y = textTrans.localPosition.y + (textTrans.rect.height * 0.28f);
				}
				
				SCTextConfigManager.Instance().ApplyTextToTextComponent(text.GetComponent<Text>(), "request_help_sent", false);
				
				// Moves for 2 seconds, then fades for 1 second and is destroyed; HelpRequestShared
				// runs once the move ends.
				LeanTween.moveLocalY(textPrefab, textPosition.y, 2.0f).setOnComplete(()=>
				{
					LeanTween.alphaText(textTrans, 0.01f, 1f).setDestroyOnComplete(true);
					HelpRequestShared();
				});

				// End Alert text
				
				SCHelpRequestManager.Instance.DoHelpRequestFor((uint)mSelectedApplianceObjectID, mSelectedSlotIndex, SCHelpRequestState.eSCHelpRequestStateShared, 0, SCHelpRequestType.eSCHelpRequestTypeCooking,0,0);
				
				// This text replaces the config text set above before the move animation has shown
				// much of it.
				text.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("HELP_REQ_SHARED",string.Empty));
				
				m_RecipeCookSceneTags.m_HelpRequestBtn.SetActive(false);
				m_RecipeCookSceneTags.m_HelpRequestAlertBtn.SetActive(true);
				
				SCEventManager.Instance.SendFacebookOpenGraphShareEvent(4);
			}
            // Share achievements are posted even when the scene is already closed.
            SCFacebookHandler.Instance.PostShareAchievements();
		}
		
		/// <summary>
		/// Runs when sharing fails: it brings back the normal help button so the player can try
		/// again, and reports the handler's error code.
		/// </summary>
		public void ShareHelpRequestFailed(object inObject)
		{
			m_RecipeCookSceneTags.m_HelpRequestBtn.SetActive(true);
			m_RecipeCookSceneTags.m_HelpRequestAlertBtn.SetActive(false);
			
			SCEventManager.Instance.SendFacebookOpenGraphShareFAILEvent(4, SCFacebookHandler.Instance.GetErrorCode(inObject));
		}
		
		/// <summary>
		/// Resets the help button after a request is sent. The look depends on whether Facebook is
		/// enabled: with Facebook the button stays usable and reads as a post action, and without
		/// it the alert button and sent icon stay shown.
		/// </summary>
		public void HelpRequestSent()
		{
			bool isFacebookEnabled = SCGameStateManager.Instance.IsFacebookEnabled();
			m_RecipeCookSceneTags.m_HelpRequestHelpIcon.SetActive(!isFacebookEnabled);
			m_RecipeCookSceneTags.m_HelpRequestFBIcon.SetActive(isFacebookEnabled);
			
			int totalCount = SCHelpRequestManager.Instance.GetTotalReqSent();
			int maxCount = SCHelpRequestManager.Instance.GetMaxHelpRequestPerDay();

			// The check reads the icon's state just set from isFacebookEnabled, so it follows that
			// flag.
			if (m_RecipeCookSceneTags.m_HelpRequestFBIcon.activeSelf)
			{
				m_RecipeCookSceneTags.m_HelpRequestCount.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("POST", string.Empty));
				Text_Ext.SetTextMaterial(m_RecipeCookSceneTags.m_HelpRequestCount, "Materials/Recipe_name_FontMat");

				Outline o = m_RecipeCookSceneTags.m_HelpRequestCount.gameObject.GetComponent<Outline>();
				if (o != null)
					o.effectColor = UIUtilities.ConvertToUnityFontColor(SCDefaults.SC_UI_RECIPE_FONT_OUTLINE_COLOR);
			}
			else
			{
				// Fills the count label from the localized format with total sent and max per day,
				// and applies the benefit material that relates to extra daily help requests.
				string locString = CLocalizationManager.Instance().GetLocalizedStringForKey("ASK_HELP_COUNT",string.Empty);
				m_RecipeCookSceneTags.m_HelpRequestCount.SetText(CUtilities.CStringWithFormat(locString, totalCount, maxCount));
				SCTelraRaManager.Instance().ApplyPILBenefitTextMaterialTo(m_RecipeCookSceneTags.m_HelpRequestCount, TelraRaBenifitType.eExtraDailyHelpRequests, SCDefaults.SC_UI_RECIPE_NAME_FONT_MATERIAL);
			}
			
			// With Facebook the normal button comes back so the next tap reaches the share branch
			// of DoHelpRequest.
			m_RecipeCookSceneTags.m_HelpRequestBtn.SetActive(isFacebookEnabled);
			m_RecipeCookSceneTags.m_HelpRequestAlertBtn.SetActive(!isFacebookEnabled);
			
			m_RecipeCookSceneTags.m_HelpRequestSentIcon.SetActive(!isFacebookEnabled);
		}
		
		/// <summary>
		/// Shows the final look after a share: the help and sent icons are on, and the alert button
		/// takes the place of the normal one.
		/// </summary>
		public void HelpRequestShared()
		{
			m_RecipeCookSceneTags.m_HelpRequestHelpIcon.SetActive(true);
			m_RecipeCookSceneTags.m_HelpRequestFBIcon.SetActive(false);
			m_RecipeCookSceneTags.m_HelpRequestSentIcon.SetActive(true);
			
			m_RecipeCookSceneTags.m_HelpRequestBtn.SetActive(false);
			m_RecipeCookSceneTags.m_HelpRequestAlertBtn.SetActive(true);
			
			
			if (m_RecipeCookSceneTags.m_HelpRequestFBIcon.activeSelf)
			{
				m_RecipeCookSceneTags.m_HelpRequestCount.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("POST", string.Empty));
			}
			else
			{
				// The label shows requests sent against the daily maximum, as in HelpRequestSent.
				int totalCount = SCHelpRequestManager.Instance.GetTotalReqSent();
				int maxCount = SCHelpRequestManager.Instance.GetMaxHelpRequestPerDay();
				
				string locString = CLocalizationManager.Instance().GetLocalizedStringForKey("ASK_HELP_COUNT",string.Empty);
				m_RecipeCookSceneTags.m_HelpRequestCount.SetText(CUtilities.CStringWithFormat(locString, totalCount, maxCount));
				SCTelraRaManager.Instance().ApplyPILBenefitTextMaterialTo(m_RecipeCookSceneTags.m_HelpRequestCount, TelraRaBenifitType.eExtraDailyHelpRequests, SCDefaults.SC_UI_RECIPE_NAME_FONT_MATERIAL);
			}
		}
		
		/// <summary>
		/// Returns true when at least one ingredient of the selected recipe is short in stock and
		/// not yet fully requested, which means the cart button should be active.
		/// </summary>
		public bool ShouldShowAddToKart()
		{
		    bool isEnabled = false;
			// A slot that is cooking or locked never shows an active cart.
			if (!IsCookingInSelectedSlot() && IsSelectedSlotUnlocked())
			{
				int recipeId = mRecipeCoverFlowItems[mSelectedRecipeIndex[mSelectedSlotIndex]];
		        int levelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
		        SCGameEntity recipeEntity = SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeRecipe, (uint)recipeId);
		        // Recipes above the player's level are skipped, so their cart stays off.
		        int requiredLevelForRecipe = GetUnlockLevelFor(recipeEntity);
		        bool requiredLevelForRecipeHasReached = (requiredLevelForRecipe <= levelNumber);
				
				if (requiredLevelForRecipeHasReached)
				{
			        List<SCAssociatedItemInfo> associatedItems = recipeEntity.GetAssociatedItems();
			        SCGameStateManager gameStateManager = SCGameStateManager.Instance;
			
			        foreach (SCAssociatedItemInfo associatedItemInfo in associatedItems)
			        {
			            SCGameEntity associatedItemEntity = SCGameEntityManager.Instance.GetGameEntity((uint)associatedItemInfo.mItemID);
			            if (associatedItemEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeIngredients)
			            {
			                int totalCountOfRequiredIngredient = (int)(gameStateManager.GetAvailableIngredients().ContainsKey((uint)associatedItemInfo.mItemID) ? gameStateManager.GetAvailableIngredients()[(uint)associatedItemInfo.mItemID] : 0);
			                int requiredCountOfIngredient = associatedItemInfo.mCount * mRecipeCookCount[mSelectedSlotIndex];
							
			                if (totalCountOfRequiredIngredient < requiredCountOfIngredient)
			                {
			                    int requestedItemCount = SCGameStateManager.Instance.GetRequestedIngredientCountWithRecipeIDAndSlotID(recipeId, mSelectedSlotIndex, associatedItemInfo.mItemID);
			
			                    // An item counts only while its requested amount is below what is
			                    // needed. Example: need 6, have 4, requested 0 gives true;
			                    // requested 6 leaves this item out.
			                    if (requestedItemCount < requiredCountOfIngredient)
			                    {
									isEnabled = true;
									break;
			                    }
			                }
			            }
			        }
				}
			}
		    return isEnabled;
		}

        /// <summary>
        /// Returns true when some short ingredient already has a request above zero; the cart then
        /// shows but can't be tapped. Unlike ShouldShowAddToKart it does not check the slot's
        /// cooking or lock state.
        /// </summary>
        private bool CheckAnyIngredientAddedToKart()
        {
		    bool isEnabled = false;
            int recipeId = mRecipeCoverFlowItems[mSelectedRecipeIndex[mSelectedSlotIndex]];
	        int levelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
	        SCGameEntity recipeEntity = SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeRecipe, (uint)recipeId);
	        int requiredLevelForRecipe = GetUnlockLevelFor(recipeEntity);
	        bool requiredLevelForRecipeHasReached = (requiredLevelForRecipe <= levelNumber);
			
			if (requiredLevelForRecipeHasReached)
			{
		        List<SCAssociatedItemInfo> associatedItems = recipeEntity.GetAssociatedItems();
		        SCGameStateManager gameStateManager = SCGameStateManager.Instance;
		
		        foreach (SCAssociatedItemInfo associatedItemInfo in associatedItems)
		        {
		            SCGameEntity associatedItemEntity = SCGameEntityManager.Instance.GetGameEntity((uint)associatedItemInfo.mItemID);
		            if (associatedItemEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeIngredients)
		            {
		                int totalCountOfRequiredIngredient = (int)(gameStateManager.GetAvailableIngredients().ContainsKey((uint)associatedItemInfo.mItemID) ? gameStateManager.GetAvailableIngredients()[(uint)associatedItemInfo.mItemID] : 0);
		                int requiredCountOfIngredient = associatedItemInfo.mCount * mRecipeCookCount[mSelectedSlotIndex];
		
		                if (totalCountOfRequiredIngredient < requiredCountOfIngredient)
		                {
		                    int requestedItemCount = SCGameStateManager.Instance.GetRequestedIngredientCountWithRecipeIDAndSlotID(recipeId, mSelectedSlotIndex, associatedItemInfo.mItemID);
		
		                    if (requestedItemCount > 0)
		                    {
								isEnabled = true;
								break;
		                    }
		                }
		            }
		        }
			}
		    return isEnabled;
        }

        /// <summary>
        /// Sets the cart button to one of three states: active and tappable while something is
        /// still missing, shown but not tappable once everything missing has been requested, or
        /// hidden.
        /// </summary>
        public void CheckAndShowAddToKartControl()
        {
            uint currentUserLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            // Below level 6, or with no cart control, the cart UI is left as it is.
            if (currentUserLevel >= 6 && m_RecipeCookSceneTags.m_CartControl != null)
            {
                if (ShouldShowAddToKart())
                {
					m_RecipeCookSceneTags.m_CartBg.SetActive(true);
					m_RecipeCookSceneTags.m_CartControl.SetActive(true);
					m_RecipeCookSceneTags.m_CartControl.GetComponent<Button>().interactable = true;
					
		            // Tutorial
					SCTutorialManager.Instance().GetTutorialHandler().RecipeSceneHandleIngredientCart();
					// The tutorial hooks run only when the cart becomes tappable.
					SCTutorialManager.Instance().GetTutorialHandler().RecipeSceneUpdateCallback(this);
				}
				else if (CheckAnyIngredientAddedToKart())
				{
					m_RecipeCookSceneTags.m_CartBg.SetActive(true);
					m_RecipeCookSceneTags.m_CartControl.SetActive(true);
					m_RecipeCookSceneTags.m_CartControl.GetComponent<Button>().interactable = false;
				}
                else
                {
					m_RecipeCookSceneTags.m_CartBg.SetActive(false);
					m_RecipeCookSceneTags.m_CartControl.SetActive(false);
					m_RecipeCookSceneTags.m_CartControl.GetComponent<Button>().interactable = false;
                }
            }   
        }
		
		/// <summary>
		/// Opens the item info panel for a tapped ingredient. The panel keeps its own y and takes
		/// the x of the tapped object's local position.
		/// </summary>
		public void ShowWhereToFindIngredientDialogBegin(SCGameEntity inEntity, GameObject inObj)
		{
			SCAudioManager.SC_PLAY_SFX("tap");
			
			// A null entity gives only the tap sound.
			if(inEntity != null)
			{
				// Get new panel pos
				RectTransform panelRect = m_RecipeCookSceneTags.m_ItemInfoPanel.GetComponent<RectTransform>();
				Vector3 ingPos = panelRect.localPosition;
				ingPos.x = inObj.GetComponent<RectTransform>().localPosition.x;
				
				
				m_RecipeCookSceneTags.m_ItemInfoPanel.SetupItemInfoDetail((int)inEntity.GetEntityID(), "recipe_cook/");
				m_RecipeCookSceneTags.m_ItemInfoPanel.ShowItemPanel(ingPos);
			}
		}
		
		public void ShowWhereToFindIngredientDialogEnd()
		{
			m_RecipeCookSceneTags.m_ItemInfoPanel.HideItemPanel();
		}

        public void AddToLoadedTextureName(string inTexName)
        {
            // Adds the name only once, and only when the list exists; the list is then used to
            // know which textures were loaded.
            if (mLoadedTextureNames != null && !mLoadedTextureNames.Contains(inTexName))
            {
                mLoadedTextureNames.Add(inTexName);
            }
        }
            
        /// <summary>
        /// Unity calls this once per frame, so UpdateScene runs every frame while this component is
        /// active.
        /// </summary>
        private void Update()
		{
			UpdateScene();
		}
	}
}

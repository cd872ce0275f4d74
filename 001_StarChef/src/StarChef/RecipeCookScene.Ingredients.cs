/*
 * Refreshes the ingredient panel and the serving and cook controls of the recipe-cooking dialog
 * for the selected slot and recipe, and routes its button taps. UpdateIngrediantDetails rebuilds
 * the four ingredient cells: their visibility, images, pointer handlers and counts.
 * UpdateRecipeAndIngredientValues then recomputes the have and need counts and the shared
 * mHaveEnoughIngredients flag. UpdateButtons enables the serving and cook buttons, and
 * SelectedCoverFlowElementIndex stores a new recipe choice and runs these refreshes in that order.
 * All of them read per-slot state: mSelectedSlotIndex indexes mSelectedRecipeIndex and
 * mRecipeCookCount, and the selected recipe index indexes mRecipeCoverFlowItems.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace StarChef
{
	public partial class RecipeCookScene : DialogScene, Neuron.CCoverFlowDelegate, ListDelegate, SelectableViewDelegate, ItemInfoToolTipDelegate
	{
		/// <summary>
		/// Rebuilds the ingredient cells only when the coverflow has items, the current slot has a
		/// recipe selected (index &gt;= 0), nothing is cooking in the slot and the slot is
		/// unlocked. In any other case it only plays ShowSubBgAnimation(-1) and leaves the cells
		/// untouched.
		/// </summary>
		public void UpdateIngrediantDetails()
		{
			//If any recipe in coverflow selected
			if (mRecipeCoverFlowItems.Count > 0 && this.mSelectedRecipeIndex[this.mSelectedSlotIndex] >= 0 && !IsCookingInSelectedSlot() && this.IsSelectedSlotUnlocked())
			{
				// The recipe ID is the coverflow entry at this slot's selected index, looked up as
				// a recipe-type entity.
				SCGameEntity resultGameEntity = SCGameEntityManager.Instance.GetGameEntity (SCGameEntityTypes.eSCGameEntityTypeRecipe, (uint)mRecipeCoverFlowItems[this.mSelectedRecipeIndex[this.mSelectedSlotIndex]]);
				mCartSelectedIndex = -1;
				uint level = SCUserDetailsManager.Instance.GetCurrentLevelNumber ();	
				int unlockLevel = GetUnlockLevelFor (resultGameEntity);
				// The comparison is inclusive: an unlock level of 5 counts as unlocked at level 5
				// and as locked at level 4.
				bool recipeUnlocked = unlockLevel <= level;
			
				// Both branches play ShowSubBgAnimation(1). Only the unlocked branch notifies the
				// tutorial about servings, and it hides the lock icon and lock text.
				if (recipeUnlocked) 
				{

					this.ShowSubBgAnimation(1);
				
					SCTutorialManager.Instance().GetTutorialHandler().RecipeSceneHandleServings();
					if (m_RecipeCookDetailsTags.m_RecipeLockedIcon != null) 
					{
						m_RecipeCookDetailsTags.m_RecipeLockedIcon.SetActive (false);
					}			
					if (m_RecipeCookDetailsTags.m_RecipeLockedText != null) 
					{
						m_RecipeCookDetailsTags.m_RecipeLockedText.gameObject.SetActive (false);
					}
				}	
				else
				{
				
					// The locked branch shows the lock icon and fills the localized
					// "UNLOCKS_AT_LEVEL" format with unlockLevel. It also calls
					// CheckAndShowAddToKartControl, which the unlocked branch never calls.
					this.ShowSubBgAnimation(1);
					if (m_RecipeCookDetailsTags.m_RecipeLockedIcon != null) 
					{
						m_RecipeCookDetailsTags.m_RecipeLockedIcon.SetActive (true);
					}
					if (m_RecipeCookDetailsTags.m_RecipeLockedText != null) 
					{
						string lockedText = CLocalizationManager.Instance ().GetLocalizedStringForKey ("UNLOCKS_AT_LEVEL",string.Empty);
						GameObject_Ext.SetText (m_RecipeCookDetailsTags.m_RecipeLockedText, Neuron.CUtilities.CStringWithFormat(lockedText, unlockLevel));
						m_RecipeCookDetailsTags.m_RecipeLockedText.gameObject.SetActive (true);
					}
					CheckAndShowAddToKartControl ();
				}
				List<SCAssociatedItemInfo> tempAssociatedItems = resultGameEntity.GetAssociatedItems ();
				int ingrIndex = 0;
				// The ingredient image folder is fetched once, with argument 2, and is reused for
				// every non-recipe ingredient below.
				string ingrimagePath = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeIngredients, 2);
				// The number of cells is fixed at four, so only the first four associated items
				// are shown. Cells past the end of the list are drawn empty.
				int itemCount = 4;
				// Without a bottom menu the whole cell loop is skipped, although the lock visuals
				// above are still updated.
				if(m_RecipeCookSceneTags.m_BottomMenu!=null)
				{
					for (int k = 0; k < itemCount; k++)
					{
						bool ingrAvailable = false;

						if(ingrIndex == tempAssociatedItems.Count)
						{
							ingrAvailable = false;
						}
						else
						{
							ingrAvailable = true;
						}
						SCGameEntity ingriEntity = null;
						if(ingrAvailable)
						{
							ingriEntity = SCGameEntityManager.Instance.GetGameEntity ((uint)tempAssociatedItems[ingrIndex].mItemID);
						}	
						// The cell container follows the recipe's unlock state, not the
						// ingredient's presence.
						m_RecipeCookDetailsTags.m_Ingrediant[k].SetActive(recipeUnlocked);
						if (m_RecipeIngrediantTags [k].m_IngrediantBg != null) 
						{
							m_RecipeIngrediantTags [k].m_IngrediantBg.SetActive(true);
							// The background stays visible on every cell but accepts clicks only
							// when the cell holds an ingredient.
							m_RecipeIngrediantTags [k].m_IngrediantBg.GetComponent<Button>().interactable = ingrAvailable;	
						}
						m_RecipeIngrediantTags [k].m_IngrediantImage.SetActive(ingrAvailable);

						if (m_RecipeIngrediantTags [k].m_IngrediantNameText != null) {
							// Every overlay is hidden first, so no state from the previously shown
							// recipe survives. The filled-cell branch below then turns back on the
							// parts it needs.
							m_RecipeIngrediantTags [k].m_IngrediantNameText.gameObject.SetActive (false);
						}	
						m_RecipeIngrediantTags [k].m_IngrediantTickImage.SetActive(false);
						m_RecipeIngrediantTags [k].m_IngrediantAvaiableTickImage.SetActive(false);	
						m_RecipeIngrediantTags [k].m_IngrediantKartImage.SetActive(false);	
						m_RecipeIngrediantTags [k].m_IngrediantAddButton.SetActive(false);
						m_RecipeIngrediantTags [k].m_IngrediantHaveValueText.gameObject.SetActive(false);	
						m_RecipeIngrediantTags [k].m_IngrediantNeedValueText.gameObject.SetActive(false);	

						// For the background, tick image and add button, the trigger is reused or
						// added and each event entry is found or created. Its listeners are always
						// cleared before new ones are added, so repeated refreshes do not stack
						// handlers. Empty cells end up with entries that have no listeners.
						if (m_RecipeIngrediantTags [k].m_IngrediantBg != null) 
						{
							// refGo and ingriEntity are declared inside the loop, so each lambda
							// captures its own cell's object and ingredient rather than the last
							// one.
							GameObject refGo = m_RecipeCookDetailsTags.m_Ingrediant [k];
							EventTrigger trigger = m_RecipeIngrediantTags [k].m_IngrediantBg.GetComponent<EventTrigger> ();
							if (trigger == null)
								trigger = m_RecipeIngrediantTags [k].m_IngrediantBg.AddComponent<EventTrigger> ();
							EventTrigger.Entry entry1 = trigger.triggers.Find (entry => entry.eventID == EventTriggerType.PointerDown);
							if (entry1 == null) {
								entry1 = new EventTrigger.Entry ();
								entry1.eventID = EventTriggerType.PointerDown;
								trigger.triggers.Add (entry1);
							}

							entry1.callback.RemoveAllListeners ();
							if (ingrAvailable) 
							{

								// Pressing starts the where-to-find dialog for this ingredient,
								// anchored on the cell. Releasing ends it.
								entry1.callback.AddListener (data => ShowWhereToFindIngredientDialogBegin(ingriEntity, refGo));
							}
							EventTrigger.Entry entry2 = trigger.triggers.Find (entry => entry.eventID == EventTriggerType.PointerUp);
							if (entry2 == null) {
								entry2 = new EventTrigger.Entry ();
								entry2.eventID = EventTriggerType.PointerUp;
								trigger.triggers.Add (entry2);
							}

							entry2.callback.RemoveAllListeners ();
							if (ingrAvailable)
							{

								entry2.callback.AddListener (data => ShowWhereToFindIngredientDialogEnd());
							}
						}
						// Unlike the background, the tick image also ends the dialog on
						// PointerExit, so it closes when the pointer leaves as well as on release.
						if (m_RecipeIngrediantTags [k].m_IngrediantTickImage != null) 
						{
							GameObject refGo = m_RecipeCookDetailsTags.m_Ingrediant [k];
							EventTrigger trigger = m_RecipeIngrediantTags [k].m_IngrediantTickImage.GetComponent<EventTrigger> ();
							if (trigger == null)
								trigger = m_RecipeIngrediantTags [k].m_IngrediantTickImage.AddComponent<EventTrigger> ();
							EventTrigger.Entry entry1 = trigger.triggers.Find (entry => entry.eventID == EventTriggerType.PointerDown);
							if (entry1 == null) {
								entry1 = new EventTrigger.Entry ();
								entry1.eventID = EventTriggerType.PointerDown;
								trigger.triggers.Add (entry1);
							}

							entry1.callback.RemoveAllListeners ();
							if (ingrAvailable) {

								entry1.callback.AddListener (data => ShowWhereToFindIngredientDialogBegin(ingriEntity, refGo));
							}
							EventTrigger.Entry entry2 = trigger.triggers.Find (entry => entry.eventID == EventTriggerType.PointerUp);
							if (entry2 == null) {
								entry2 = new EventTrigger.Entry ();
								entry2.eventID = EventTriggerType.PointerUp;
								trigger.triggers.Add (entry2);
							}

							entry2.callback.RemoveAllListeners ();
							if (ingrAvailable) 
							{

								entry2.callback.AddListener (data => ShowWhereToFindIngredientDialogEnd());
							}
							EventTrigger.Entry entry3 = trigger.triggers.Find (entry => entry.eventID == EventTriggerType.PointerExit);
							if (entry3 == null) {
								entry3 = new EventTrigger.Entry ();
								entry3.eventID = EventTriggerType.PointerExit;
								trigger.triggers.Add (entry3);
							}

							entry3.callback.RemoveAllListeners ();
							if (ingrAvailable) 
							{

								entry3.callback.AddListener (data => ShowWhereToFindIngredientDialogEnd());
							}
						}
						// The add button gets the same three-event setup as the tick image.
						if (m_RecipeIngrediantTags [k].m_IngrediantAddButton != null) 
						{
							GameObject refGo = m_RecipeCookDetailsTags.m_Ingrediant [k];
							EventTrigger trigger = m_RecipeIngrediantTags [k].m_IngrediantAddButton.GetComponent<EventTrigger> ();
							if (trigger == null)
								trigger = m_RecipeIngrediantTags [k].m_IngrediantAddButton.AddComponent<EventTrigger> ();
							EventTrigger.Entry entry1 = trigger.triggers.Find (entry => entry.eventID == EventTriggerType.PointerDown);
							if (entry1 == null) {
								entry1 = new EventTrigger.Entry ();
								entry1.eventID = EventTriggerType.PointerDown;
								trigger.triggers.Add (entry1);
							}

							entry1.callback.RemoveAllListeners ();
							if (ingrAvailable) {

								entry1.callback.AddListener (data => ShowWhereToFindIngredientDialogBegin(ingriEntity, refGo));
							}
							EventTrigger.Entry entry2 = trigger.triggers.Find (entry => entry.eventID == EventTriggerType.PointerUp);
							if (entry2 == null) {
								entry2 = new EventTrigger.Entry ();
								entry2.eventID = EventTriggerType.PointerUp;
								trigger.triggers.Add (entry2);
							}

							entry2.callback.RemoveAllListeners ();
							if (ingrAvailable) 
							{

								entry2.callback.AddListener (data => ShowWhereToFindIngredientDialogEnd());
							}
							EventTrigger.Entry entry3 = trigger.triggers.Find (entry => entry.eventID == EventTriggerType.PointerExit);
							if (entry3 == null) {
								entry3 = new EventTrigger.Entry ();
								entry3.eventID = EventTriggerType.PointerExit;
								trigger.triggers.Add (entry3);
							}

							entry3.callback.RemoveAllListeners ();
							if (ingrAvailable) 
							{

								entry3.callback.AddListener (data => ShowWhereToFindIngredientDialogEnd());
							}
						}


						if (ingrAvailable) 
						{
							// A sub-recipe ingredient is drawn with FillRecipeForElement in the
							// completed cook state, after the image's children are removed. Each
							// loaded texture name is added to mLoadedTextureNames only once.
							if (ingriEntity.GetEntityType () == SCGameEntityTypes.eSCGameEntityTypeRecipe) 
							{								
								GameObject_Ext.RemoveAllChilds (m_RecipeIngrediantTags [k].m_IngrediantImage);
								SCGameObjectManager.Instance.FillRecipeForElement (m_RecipeIngrediantTags [k].m_IngrediantImage.GetComponent<Image>(), (int)tempAssociatedItems [ingrIndex].mItemID, SCCookStates.eSCCookStateComplete,true,delegate(Texture2D texObj) {
									if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains (texObj.name))
										mLoadedTextureNames.Add (texObj.name);
								});
							} 
							else 
							{
								// A plain ingredient uses the folder path plus its image name.
								// Existing children of the image are hidden rather than removed
								// before FillImage loads it.
								string imagePath = ingrimagePath + "/" + ingriEntity.GetIngredientImageName ();
								for (int l = 0; l < m_RecipeIngrediantTags [k].m_IngrediantImage.transform.childCount; l++) 
								{
									m_RecipeIngrediantTags [k].m_IngrediantImage.transform.GetChild (l).gameObject.SetActive (false);
								}
								UIUtilities.FillImage (m_RecipeIngrediantTags [k].m_IngrediantImage.GetComponent<Image>(), imagePath, delegate(Texture2D texObj) {
									if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains (texObj.name))
										mLoadedTextureNames.Add (texObj.name);
								}, "recipe_cook/", true);
							}
							if (m_RecipeIngrediantTags [k].m_IngrediantNameText != null) 
							{
								SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RecipeIngrediantTags [k].m_IngrediantNameText, "rec_scene_ingr_name", false, false, false);
								GameObject_Ext.SetText (m_RecipeIngrediantTags [k].m_IngrediantNameText, CLocalizationManager.Instance ().GetLocalizedStringForKey (ingriEntity.GetEntityName (), string.Empty));
							}
							// Sub-recipes count from the cooked-recipe dictionary and plain
							// ingredients from the available-ingredient dictionary. An ID missing
							// from the dictionary counts as 0.
							int availableCount = 0;
							if (ingriEntity.GetEntityType () == SCGameEntityTypes.eSCGameEntityTypeRecipe) {
								availableCount = (int)(SCGameStateManager.Instance.GetCookedRecipes().ContainsKey((uint)tempAssociatedItems[ingrIndex].mItemID) ? SCGameStateManager.Instance.GetCookedRecipes()[((uint)tempAssociatedItems[ingrIndex].mItemID)] : 0u); 
							} 
							else 
							{
								availableCount = (int)(SCGameStateManager.Instance.GetAvailableIngredients().ContainsKey((uint)tempAssociatedItems[ingrIndex].mItemID) ? SCGameStateManager.Instance.GetAvailableIngredients()[(uint)tempAssociatedItems[ingrIndex].mItemID] : 0u);
							}
							m_RecipeIngrediantTags [k].m_IngrediantHaveValueText.gameObject.SetActive(true);	
							SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RecipeIngrediantTags [k].m_IngrediantHaveValueText, "rec_scene_ingr_qty", true, false, false);
							GameObject_Ext.SetText (m_RecipeIngrediantTags [k].m_IngrediantHaveValueText, Neuron.CUtilities.CStringWithFormat("%d", availableCount));
							m_RecipeIngrediantTags [k].m_IngrediantNeedValueText.gameObject.SetActive(true);
							SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RecipeIngrediantTags [k].m_IngrediantNeedValueText, "rec_scene_ingr_need", true, false, false);
							// Here the need text shows only "/" plus the serving count.
							// UpdateRecipeAndIngredientValues, which SelectedCoverFlowElementIndex
							// calls next, overwrites it with the per-ingredient total.
							GameObject_Ext.SetText (m_RecipeIngrediantTags [k].m_IngrediantNeedValueText, Neuron.CUtilities.CStringWithFormat("/%d", this.mRecipeCookCount[mSelectedSlotIndex]));
							bool ingrEnough = true;
							// An ingredient is enough when the available count is at least mCount
							// times the servings. For example, mCount 2 and 3 servings need 6, so
							// 5 available is not enough.
							if (availableCount < tempAssociatedItems [ingrIndex].mCount * this.mRecipeCookCount[mSelectedSlotIndex]) 
							{
								ingrEnough = false;
							}
							m_RecipeIngrediantTags [k].m_IngrediantTickImage.SetActive(false);	
							m_RecipeIngrediantTags [k].m_IngrediantTickImage.GetComponent<Button>().interactable = false;	
							// The tick image is hidden and made non-interactable, and the
							// available tick shows only when the ingredient is enough.
							m_RecipeIngrediantTags [k].m_IngrediantAvaiableTickImage.SetActive(ingrEnough);	

							if (ingriEntity.GetEntityType () == SCGameEntityTypes.eSCGameEntityTypeIngredients) 
							{								
								// From level 6, plain ingredients hide the kart image and the add
								// button. The add button is set non-interactable when a positive
								// requested count already covers the need. For example, a need of
								// 6 with 6 requested disables it, while 0 requested leaves it
								// enabled.
								if (level >= 6) 
								{
									m_RecipeIngrediantTags [k].m_IngrediantKartImage.SetActive(false);	
									m_RecipeIngrediantTags [k].m_IngrediantAddButton.SetActive(false);	
									int finalIngrCount = tempAssociatedItems [ingrIndex].mCount * this.mRecipeCookCount[mSelectedSlotIndex];
									int reqIngrCount = SCGameStateManager.Instance.GetRequestedIngredientCountWithRecipeIDAndSlotID(mRecipeCoverFlowItems [this.mSelectedRecipeIndex[this.mSelectedSlotIndex]], this.mSelectedSlotIndex, tempAssociatedItems [ingrIndex].mItemID);
									if (reqIngrCount > 0 && reqIngrCount >= finalIngrCount) 
									{
										m_RecipeIngrediantTags [k].m_IngrediantAddButton.GetComponent<Button>().interactable = false;	
									} 
									else 
									{
										m_RecipeIngrediantTags [k].m_IngrediantAddButton.GetComponent<Button>().interactable = true;
									}
								}
								else if (!ingrEnough) 
								{
									m_RecipeIngrediantTags [k].m_IngrediantKartImage.SetActive(false);	
								}
							}	
							else if (!ingrEnough)
							{
								m_RecipeIngrediantTags [k].m_IngrediantTickImage.SetActive(false);	
							}
							// The index advances only for filled cells, which keeps ingrIndex in
							// step with k until the list runs out.
							ingrIndex++;
						}
					}
				}


			}
			else
			{
				// Also reached when nothing is selected, the slot is busy, or the slot is locked.
				this.ShowSubBgAnimation(-1);
			}
		}

		/// <summary>
		/// Recomputes the have and need texts without the cooking and slot-lock checks of
		/// UpdateIngrediantDetails. mHaveEnoughIngredients starts true and is ANDed with each
		/// ingredient's result, so a recipe with no ingredients, or no selection at all, leaves it
		/// true.
		/// </summary>
		public void UpdateRecipeAndIngredientValues()
		{
			this.mHaveEnoughIngredients = true;
		
			if (mRecipeCoverFlowItems.Count > 0 && this.mSelectedRecipeIndex[this.mSelectedSlotIndex] >= 0) 
			{
				SCGameEntity resultGameEntity = SCGameEntityManager.Instance.GetGameEntity (SCGameEntityTypes.eSCGameEntityTypeRecipe, (uint)mRecipeCoverFlowItems[this.mSelectedRecipeIndex[this.mSelectedSlotIndex]]);
				uint level = SCUserDetailsManager.Instance.GetCurrentLevelNumber ();	
				List<SCAssociatedItemInfo> tempAssociatedItems = resultGameEntity.GetAssociatedItems ();
				int ingrIndex = 0;
				for (int i = 0; i < tempAssociatedItems.Count; i++) 
				{
					// The ingredient entity is looked up by ID alone, because it may be either a
					// plain ingredient or a sub-recipe.
					SCGameEntity ingriEntity = SCGameEntityManager.Instance.GetGameEntity ((uint)tempAssociatedItems [ingrIndex].mItemID);

					int availableCount = 0;
					if (ingriEntity.GetEntityType () == SCGameEntityTypes.eSCGameEntityTypeRecipe) {
						availableCount = (int)(SCGameStateManager.Instance.GetCookedRecipes().ContainsKey((uint)tempAssociatedItems [ingrIndex].mItemID) ? SCGameStateManager.Instance.GetCookedRecipes()[(uint)tempAssociatedItems [ingrIndex].mItemID] : 0u);
					} else {
						availableCount = (int)(SCGameStateManager.Instance.GetAvailableIngredients().ContainsKey((uint)tempAssociatedItems [ingrIndex].mItemID) ? SCGameStateManager.Instance.GetAvailableIngredients()[(uint)tempAssociatedItems [ingrIndex].mItemID] : 0u);
					}
					GameObject_Ext.SetText (m_RecipeIngrediantTags [i].m_IngrediantHaveValueText, Neuron.CUtilities.CStringWithFormat("%d", availableCount));
					// The need text here is the full amount. For example, mCount 2 and 3 servings
					// gives "/6".
					GameObject_Ext.SetText (m_RecipeIngrediantTags [i].m_IngrediantNeedValueText, Neuron.CUtilities.CStringWithFormat("/%d", tempAssociatedItems [ingrIndex].mCount * this.mRecipeCookCount[mSelectedSlotIndex]));
					bool ingrEnough = true;
					if (availableCount < tempAssociatedItems [ingrIndex].mCount * this.mRecipeCookCount[mSelectedSlotIndex]) 
					{
						ingrEnough = false;
					}
					m_RecipeIngrediantTags [i].m_IngrediantTickImage.SetActive(false);	
					m_RecipeIngrediantTags [i].m_IngrediantAvaiableTickImage.SetActive(ingrEnough);
					if (ingriEntity.GetEntityType () == SCGameEntityTypes.eSCGameEntityTypeIngredients) 
					{								
						if (level >= 6) 
						{
							m_RecipeIngrediantTags [i].m_IngrediantKartImage.SetActive(false);	
							m_RecipeIngrediantTags [i].m_IngrediantAddButton.SetActive(false);
							int finalIngrCount = tempAssociatedItems [ingrIndex].mCount * this.mRecipeCookCount[mSelectedSlotIndex];
							int reqIngrCount = SCGameStateManager.Instance.GetRequestedIngredientCountWithRecipeIDAndSlotID(mRecipeCoverFlowItems [this.mSelectedRecipeIndex[this.mSelectedSlotIndex]], this.mSelectedSlotIndex, tempAssociatedItems [ingrIndex].mItemID);
							if (reqIngrCount > 0 && reqIngrCount >= finalIngrCount) 
							{
								m_RecipeIngrediantTags [i].m_IngrediantAddButton.GetComponent<Button>().interactable = false;	
							} 
							else 
							{
								m_RecipeIngrediantTags [i].m_IngrediantAddButton.GetComponent<Button>().interactable = true;
							}
						}
						else if (!ingrEnough) 
						{
							m_RecipeIngrediantTags [i].m_IngrediantTickImage.GetComponent<Button>().interactable = true;
						}
					}	
					else if (!ingrEnough)
					{
						m_RecipeIngrediantTags [i].m_IngrediantTickImage.GetComponent<Button>().interactable = true;
					}
					// The have count switches to the red font material when the ingredient is
					// short, and back to the normal material otherwise.
					if (ingrEnough) 
					{
						m_RecipeIngrediantTags [i].m_IngrediantHaveValueText.SetTextMaterial("Materials/Description_01_FontMat");
					}
					else
					{
						m_RecipeIngrediantTags [i].m_IngrediantHaveValueText.SetTextMaterial("Materials/UI_Red_FontMat");
					}
					// A single short ingredient makes the flag false for the whole recipe.
					this.mHaveEnoughIngredients &= ingrEnough;
					ingrIndex++;
				}

				// The servings label fills the localized "SERVINGS_COUNT" format with the slot's
				// serving count.
				string servingText = CLocalizationManager.Instance().GetLocalizedStringForKey("SERVINGS_COUNT", string.Empty);	
				GameObject_Ext.SetText (m_RecipeCookDetailsTags.m_ServingsText, Neuron.CUtilities.CStringWithFormat(servingText, this.mRecipeCookCount[mSelectedSlotIndex]));
			}
		}

		/// <summary>
		/// The appliance is found from mSelectedApplianceObjectID. The current slot's cook info
		/// gives its current capacity, and the appliance entity's slot infos give its maximum
		/// capacity.
		/// </summary>
		public void UpdateButtons()
		{
			SCCookingStationObject applianceObject = (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId ((uint)this.mSelectedApplianceObjectID);
			SCSlotCookInfo slotCookInfo = applianceObject.GetSlotCookInfos () [this.mSelectedSlotIndex];
			SCUtilityItem applianceEntity = (SCUtilityItem)applianceObject.GetGameEntityRef();
			List<SCSlotInfo> applianceSlots = applianceEntity.GetSlotInfos ();

			int recipeId = this.mRecipeCoverFlowItems[this.mSelectedRecipeIndex[this.mSelectedSlotIndex]];

			int currentLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber ();
			SCGameEntity recipeEntity = SCGameEntityManager.Instance.GetGameEntity (SCGameEntityTypes.eSCGameEntityTypeRecipe, (uint)recipeId);
			int unlockLevel = GetUnlockLevelFor (recipeEntity);
			bool recipeUnlocked = unlockLevel <= currentLevel;

			// Every count button needs the recipe to be unlocked. Minus needs more than one
			// serving and plus needs fewer servings than the current capacity. For example, with
			// capacity 3, a count of 1 disables minus and a count of 3 disables plus.
			m_RecipeCookDetailsTags.m_UnitCountMinusBtn.GetComponent<Button>().interactable = this.mRecipeCookCount[mSelectedSlotIndex] > 1 && recipeUnlocked;	
			m_RecipeCookDetailsTags.m_UnitCountPlusBtn.GetComponent<Button>().interactable = this.mRecipeCookCount[mSelectedSlotIndex] < slotCookInfo.mCurrentCapacity&& recipeUnlocked;	
			m_RecipeCookDetailsTags.m_CookButton.GetComponent<Button>().interactable = recipeUnlocked;	

			if (m_RecipeCookDetailsTags.m_UnitCountUpgradeBtn != null) 
			{
			
				// The plus button's visibility is changed only above level 9, or from level 7 when
				// the tutorial allows the servings buttons. Otherwise its active state is left as
				// it was.
				if (currentLevel > 9 || (currentLevel >= 7 && SCTutorialManager.Instance().GetTutorialHandler().CanShowServingsButtons()))
				{
					m_RecipeCookDetailsTags.m_UnitCountPlusBtn.SetActive(this.mRecipeCookCount [mSelectedSlotIndex] < slotCookInfo.mCurrentCapacity);
				}

				// Upgrade is clickable when the count has reached the current capacity, that
				// capacity is below the maximum, and the recipe is unlocked. It is shown whenever
				// the count equals the capacity and the capacity does not exceed the maximum. So
				// with capacity 4, maximum 4 and count 4, it is shown but disabled.
				m_RecipeCookDetailsTags.m_UnitCountUpgradeBtn.GetComponent<Button> ().interactable = this.mRecipeCookCount [mSelectedSlotIndex] == slotCookInfo.mCurrentCapacity && slotCookInfo.mCurrentCapacity < applianceSlots [mSelectedSlotIndex].mMaxCapacity && recipeUnlocked;
				m_RecipeCookDetailsTags.m_UnitCountUpgradeBtn.SetActive (this.mRecipeCookCount [mSelectedSlotIndex] == slotCookInfo.mCurrentCapacity && !(slotCookInfo.mCurrentCapacity > applianceSlots [mSelectedSlotIndex].mMaxCapacity));
			}
		}

		/// <summary>
		/// Stores the choice for the current slot before refreshing, because every update reads
		/// mSelectedRecipeIndex. The order matters: the values pass overwrites texts set by the
		/// details pass, and SelectRecipeAtIndex runs last.
		/// </summary>
		public void SelectedCoverFlowElementIndex(int inIndex)
		{
			mSelectedRecipeIndex[mSelectedSlotIndex] = inIndex;
			UpdateRecipeDetails ();
			UpdateIngrediantDetails ();
			UpdateRecipeAndIngredientValues ();
			UpdateButtons ();

			SelectRecipeAtIndex (inIndex);
		}

		/// <summary>
		/// The tutorial handler gets each tap first: the general UI callback, then the recipe-scene
		/// callback. A true result from either means the tap was consumed and the switch is
		/// skipped.
		/// </summary>
		public void HandleButtonAction(int inButtonTag)
		{
			bool tutorialResult = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback((uint)inButtonTag);		
			
			if(!tutorialResult)
			{
				tutorialResult = SCTutorialManager.Instance().GetTutorialHandler().RecipeSceneHandleButtonTappedCallback((uint)inButtonTag);
			}
			if(!tutorialResult)
			{
				switch ((RecipeCookSceneButtonTags) inButtonTag)
				{
					case RecipeCookSceneButtonTags.eSCRecipeCookSceneCloseButton:
							SCAudioManager.SC_PLAY_SFX("tap");
						CloseDialog ();
					break;
					case RecipeCookSceneButtonTags.eSCRecipeCookButton:
							SCAudioManager.SC_PLAY_SFX("tap");
						CookButtonTapped(false);
						break;
					case RecipeCookSceneButtonTags.eSCRecipeCookSpeedupButton:
						// Speedup plays no tap sound, unlike the other buttons.
						OnCookSpeedupButtonTapped ();
						break;
					case RecipeCookSceneButtonTags.eSCRecipeCookCollectButton:
						SCAudioManager.SC_PLAY_SFX("sfx_item_collection");
						CollectRecipeButtonTapped();
						break;
					case RecipeCookSceneButtonTags.eSCRecipeCookMenuButton:
						SCAudioManager.SC_PLAY_SFX("tap");
						RecipeMenuButtonTapped();
						break;
					// Taps on the cart item list tag are ignored here.
					case RecipeCookSceneButtonTags.eSCRecipeCookMenuCartItemList:
					break;
					case RecipeCookSceneButtonTags.eSCRecipeCookSceneSlot1:
					case RecipeCookSceneButtonTags.eSCRecipeCookSceneSlot2:
					case RecipeCookSceneButtonTags.eSCRecipeCookSceneSlot3:
					case RecipeCookSceneButtonTags.eSCRecipeCookSceneSlot4:
						{
							SCAudioManager.SC_PLAY_SFX("tap");
							// The slot index is the tag's offset from the Slot1 tag, so Slot1
							// gives 0. Menu counts are recalculated before switching, and the
							// target slot's stored recipe index is passed on.
							int selectedSlotIndex =inButtonTag - (int)RecipeCookSceneButtonTags.eSCRecipeCookSceneSlot1;
							CalculateRecipeCountForMenuItems ();
							UpdateUIForSlotSelection (selectedSlotIndex, this.mSelectedRecipeIndex [selectedSlotIndex], false);
						}
						break;
					case RecipeCookSceneButtonTags.eSCRecipeCookSceneHelpRequestBtn:
						// The two help buttons share one request method and differ only in the
						// boolean passed.
						this.DoHelpRequest(true);
						break;
					case RecipeCookSceneButtonTags.eSCRecipeCookSceneHelpRequestChefBtn:
						this.DoHelpRequest(false);
						break;
					default:
						break;
				}
			}
		}
	}
}

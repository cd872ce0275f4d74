/*
 * Builds and drives parts of the recipe cooking dialog: the cover-flow elements for the selectable
 * recipes, the list cells for the recipe menu, and the bottom details panel for an empty slot. It
 * also works out which ingredients the selected recipe still lacks and what cash would bypass
 * them. The shared state is the selection: mSelectedSlotIndex picks an entry in
 * mSelectedRecipeIndex and mRecipeCookCount, and that recipe index picks an id from
 * mRecipeCoverFlowItems, so all of these must be set and in range before the ingredient,
 * bypass-cost and speed-up methods run. A speed-up tap goes through OnCookSpeedupButtonTapped,
 * which may ask for a confirming second tap, and then CookSpeedupButtonTapped, which either
 * finishes the running cook for cash or buys a locked slot open.
 */
using System;
using System.Collections.Generic;
using Neuron;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public partial class RecipeCookScene : DialogScene,	CCoverFlowDelegate, ListDelegate, SelectableViewDelegate, 
                                                ItemInfoToolTipDelegate
	{
		#region Protected/Non Public Methods
        /// <summary>
        /// Creates one cover-flow element per id in mRecipeCoverFlowItems, in the same order, so
        /// element i stands for recipe mRecipeCoverFlowItems[i]. Each element is instantiated from
        /// m_CoverFlowElementItemRef, sized to mRecipeElementSize and given a clear background. Its
        /// picture is loaded later by a delayed call, so elements near the selected recipe get
        /// their images first and the rest follow in a staggered way.
        /// </summary>
        public List<CoverFlowItem> GetElementsForRecipes()
        {
            List<CoverFlowItem> elements = new List<CoverFlowItem>();
            for (int i = 0; i < mRecipeCoverFlowItems.Count; ++i)
            {                
                // The entity is looked up by id alone; the delayed image load below captures it,
                // and the NEW badge check reads its id.
                SCGameEntity entity = SCGameEntityManager.Instance.GetGameEntity((uint)mRecipeCoverFlowItems[i]);
                GameObject newItemObj = GameObject.Instantiate( m_CoverFlowElementItemRef ) as GameObject;

                CoverFlowItem coverItem = newItemObj.GetComponent<CoverFlowItem>();
                coverItem.SetFrame(CGeometry.CRectMake(0f,0f,mRecipeElementSize.width,mRecipeElementSize.height));
                coverItem.SetColor(SCDefaults.SC_CLEAR_COLOR);

                // lIndex is the distance from the recipe already selected for this slot and is
                // used only to stagger image loading. When the selected index is zero or below, it
                // is simply the position i, so the first items load first.
                int lIndex = i;
                if (mSelectedRecipeIndex[mSelectedSlotIndex] > 0)
                {
                    // Example: with selected index 5, items 3 to 7 get distances 2, 1, 0, 1, 2,
                    // while items 2 and 8 both get distance 3.
                    lIndex = Math.Abs(i - mSelectedRecipeIndex[mSelectedSlotIndex]);
                }

                // The delay grows linearly with distance. The three nearest distances (0, 1, 2)
                // load at once; every other item also gets the start and skip offsets added, which
                // leaves a gap between the nearby batch and the rest. Example: distance 4 waits 4
                // × offset + start + skip.
                float recipeLoadDelayTime = RecipeCookScene.SC_ITEM_LOAD_OFFSET_DELAY * (float)lIndex;
                if (lIndex < 3)
                {
                    recipeLoadDelayTime = 0.0f;                                            
                }
                else
                {                    
                    recipeLoadDelayTime += RecipeCookScene.SC_ITEM_LOAD_START_DELAY + RecipeCookScene.SC_ITEM_LOAD_OFFSET_DELAY_SKIP;
                }

                // The callback runs after the delay, by which time the element may have been
                // destroyed. The null checks guard against that, and Unity's overloaded comparison
                // treats destroyed components as null.
                LeanTween.delayedCall(recipeLoadDelayTime, () =>
                    {
                        if ((null != coverItem) && (null != coverItem.mItemImage))
                        {
                            // The image is set to opaque white before loading so the loaded
                            // picture is not tinted. Hit testing on the image is turned on only
                            // after the load has been started.
                            coverItem.mItemImage.color = Color.white;                                                    
                            LoadEntityImageToElement(entity, coverItem.mItemImage,false,string.Empty);  
                            Image lImage = coverItem.mItemImage.GetComponent<Image>();
                            if (null != lImage)
                            {
                                lImage.raycastTarget = true;
                            }
                        }
                    });                                                                                    

                // Recipes found in the game state's new-recipe list get a localized NEW badge. For
                // all others the badge is explicitly hidden, so every element ends up in a known
                // state.
                if (IsRecentlyUnlockedRecipe((int)entity.GetEntityID()))
                {
                    coverItem.mNewText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey("NEW", string.Empty) );

                    // SET VISIBILITY ENABLED
                    coverItem.mNewText.gameObject.SetActive( true );

                    // APPLY DIMENSION AND POSITIONING FOR iPAD OR EQUIVALENT
                    RectTransform newTextRectTransform = coverItem.mNewText.GetComponent<RectTransform>();
                    Vector3 newTextPos                 = newTextRectTransform.localPosition;
                    Vector2 newTextSize                = newTextRectTransform.sizeDelta;

                    // On iPad the badge uses font size 18 and position (81, 57) and its height is
                    // forced to 25; on other devices it uses size 13 and position (48, 41) and
                    // keeps the prefab height. Best fit is capped at the same size in both cases,
                    // so the text can shrink but never grows past it.
                    if (SCUtilities.IsDeviceIPad())
                    {
                        newTextSize.y = 25; //   THE LABEL DIMENSION AND POSITIONING ARE NOT SCALED TO DEVICE
                        coverItem.mNewText.fontSize = 18;
                        coverItem.mNewText.resizeTextForBestFit = true;
                        coverItem.mNewText.resizeTextMaxSize = 18;
                    }
                    else
                    {
                        coverItem.mNewText.fontSize = 13;
                        coverItem.mNewText.resizeTextForBestFit = true;
                        coverItem.mNewText.resizeTextMaxSize = 13;
                    }

                    newTextPos.x = SCUtilities.IsDeviceIPad() ? 81.0f : 48.0f;
                    newTextPos.y = SCUtilities.IsDeviceIPad() ? 57.0f : 41.0f;

                    //   UPDATE VALUE
                    newTextRectTransform.localPosition = newTextPos;
                    newTextRectTransform.sizeDelta     = newTextSize;
                }
                else
                {
                    coverItem.mNewText.gameObject.SetActive( false );
                }

                elements.Add(coverItem);
            }
            return elements;
        }

        /// <summary>
        /// Reports whether the id is in the game state's new-recipe list. The list is always
        /// fetched, but ids of zero or below always give false without being searched for.
        /// </summary>
        public bool IsRecentlyUnlockedRecipe(int inRecipeId)
        {
            bool lIsRecipeNew = false;

            List<int> lNewRecipes = SCGameStateManager.Instance.GetNewRecipes();

            if(inRecipeId>0)
            {
                lIsRecipeNew = lNewRecipes.Contains(inRecipeId);                
            }

            return lIsRecipeNew;
        }

        /// <summary>
        /// Only the empty state fills in the bottom panel. The cooking and locked states only hide
        /// the sub-background animation.
        /// </summary>
        public void FillApplianceSlotRecipeDetails(RecipeCookStates inCookState)
        {
            // If the bottom menu tag is missing, the method does nothing for any state.
            GameObject lCookContainer = m_RecipeCookSceneTags.m_BottomMenu;       

            if(null!=lCookContainer)
            {                
                if(RecipeCookStates.eSCRecipeCookStateEmpty == inCookState)
                {                                                                       
                    // For an empty slot the tutorial decides whether the sub-background animation
                    // is shown; when it says no, the animation is left as it is.
                    bool lIsNeedToShowAnim = SCTutorialManager.Instance().GetTutorialHandler().ShouldShowSubAnimation(0);

                    if(lIsNeedToShowAnim)
                    {
                        ShowSubBgAnimation(1);
                    }

                    // All four ingredient rows are hidden, so m_Ingrediant must hold at least four
                    // entries.
                    m_RecipeCookDetailsTags.m_Ingrediant[0].SetActive(false);
                    m_RecipeCookDetailsTags.m_Ingrediant[1].SetActive(false);
                    m_RecipeCookDetailsTags.m_Ingrediant[2].SetActive(false);
                    m_RecipeCookDetailsTags.m_Ingrediant[3].SetActive(false);                    

                    if(null!= m_RecipeCookDetailsTags.m_UnitCountUpgradeBtn)
                    {
                        // Listeners are cleared before adding, so calling this method repeatedly
                        // leaves exactly one handler on each button instead of stacking
                        // duplicates.
                        m_RecipeCookDetailsTags.m_UnitCountUpgradeBtn.GetComponent<Button>().onClick.RemoveAllListeners();
                        m_RecipeCookDetailsTags.m_UnitCountUpgradeBtn.GetComponent<Button>().onClick.AddListener(
                          HandleUnitCountUpgrade);
                    }
                    
                    // Unlike the upgrade button, the plus and minus buttons are not null-checked,
                    // so both must be assigned.
                    m_RecipeCookDetailsTags.m_UnitCountPlusBtn.GetComponent<Button>().onClick.RemoveAllListeners();
                    m_RecipeCookDetailsTags.m_UnitCountPlusBtn.GetComponent<Button>().onClick.AddListener(
                      HandleUnitCountPlus);
                    
                    m_RecipeCookDetailsTags.m_UnitCountMinusBtn.GetComponent<Button>().onClick.RemoveAllListeners(); 
                    m_RecipeCookDetailsTags.m_UnitCountMinusBtn.GetComponent<Button>().onClick.AddListener(
                      HandleUnitCountMinus);
                                        
                    SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RecipeCookDetailsTags.m_CookText, "rec_scene_cook",false,false,false);
                    m_RecipeCookDetailsTags.m_CookText.gameObject.SetActive(true);

                    SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RecipeCookDetailsTags.m_ServingsText, "rec_scene_servings",false,false,false);
                    m_RecipeCookDetailsTags.m_ServingsText.gameObject.SetActive(true);
					// The configured servings text is overwritten with x1 right after it is
					// applied, so an empty slot always starts at one serving.
					m_RecipeCookDetailsTags.m_ServingsText.SetText("x1");					

                    if(null != m_RecipeCookDetailsTags.m_RecipeCookingTimeText)
                    {
                        SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RecipeCookDetailsTags.m_RecipeCookingTimeText, "rec_scene_cook_time",false,false,false);
                        m_RecipeCookDetailsTags.m_RecipeCookingTimeText.gameObject.SetActive(true);
                    }

                    if(null != m_RecipeCookDetailsTags.m_RecipeCookingTimeIcon)
                    {
                      m_RecipeCookDetailsTags.m_RecipeCookingTimeIcon.gameObject.SetActive(true);
                    }
                    
                    // Servings controls are hidden for levels up to 6, and for levels 7 to 9
                    // unless the tutorial allows them; from level 10 on, this block leaves them as
                    // they are. Example: level 8 with CanShowServingsButtons false hides them all.
                    uint level = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
                    if(level <= 9)
                    {
                        if(level < 7 || !SCTutorialManager.Instance().GetTutorialHandler().CanShowServingsButtons())
                        {
                          if(null != m_RecipeCookDetailsTags.m_UnitCountUpgradeBtn)
                          {
                              m_RecipeCookDetailsTags.m_UnitCountUpgradeBtn.SetActive(false);
                          }
                          m_RecipeCookDetailsTags.m_UnitCountPlusBtn.SetActive(false);
                          m_RecipeCookDetailsTags.m_UnitCountMinusBtn.SetActive(false);
                          m_RecipeCookDetailsTags.m_ServingsText.gameObject.SetActive(false);
                          m_RecipeCookDetailsTags.m_ServingsBg.SetActive(false);
                        }
                    }

                    // The cook-time booster counts as on when the current booster pack is of the
                    // cook-time type and active, or when the challenge event's faster-cooking
                    // reward is enabled. The same condition is evaluated again for each widget
                    // below, and boosterPackInfo is only read inside those null-checked widget
                    // branches.
                    SCUserBoosterPackInfo boosterPackInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();
                    if (null != m_RecipeCookDetailsTags.m_BoosterAnim)
                    {
                        // The booster animation is loaded only while its holder has no children,
                        // so it is added once. The holder's own image is made clear so only the
                        // loaded animation shows.
                        if (0 == m_RecipeCookDetailsTags.m_BoosterAnim.transform.childCount)
                        {
                            m_RecipeCookDetailsTags.m_BoosterAnim.GetComponent<Image>().color = Color.clear;
                            AnimationManager.Instance().LoadBoosterMagicAnimation(m_RecipeCookDetailsTags.m_BoosterAnim);
                        }
						m_RecipeCookDetailsTags.m_BoosterAnim.SetActive((boosterPackInfo.IsOfType((int)SCBoosterPackType.eSCBoosterPackTypeCookTime) && boosterPackInfo.IsActive()) || SCRevChefChallengeEventManager.Instance().IsEnabledRewardBoosterFasterCooking());
						if ((boosterPackInfo.IsOfType((int)SCBoosterPackType.eSCBoosterPackTypeCookTime) && boosterPackInfo.IsActive()) || SCRevChefChallengeEventManager.Instance().IsEnabledRewardBoosterFasterCooking())
                        {
                            // While the booster applies, the first child of the time background is
                            // hidden.
                            m_RecipeCookDetailsTags.m_TimeBg.transform.GetChild(0).gameObject.SetActive(false);
                        }
                    }
                    if (null != m_RecipeCookDetailsTags.m_BoosterHolder)
                    {
						m_RecipeCookDetailsTags.m_BoosterHolder.SetActive((boosterPackInfo.IsOfType((int)SCBoosterPackType.eSCBoosterPackTypeCookTime) && boosterPackInfo.IsActive()) || SCRevChefChallengeEventManager.Instance().IsEnabledRewardBoosterFasterCooking());
                    }
                    if (null != m_RecipeCookDetailsTags.m_BoostedCookingTimeText)
                    {
						// This text uses the inverse condition: it is visible only when no booster
						// applies.
						m_RecipeCookDetailsTags.m_BoostedCookingTimeText.gameObject.SetActive(!((boosterPackInfo.IsOfType((int)SCBoosterPackType.eSCBoosterPackTypeCookTime) && boosterPackInfo.IsActive()) || SCRevChefChallengeEventManager.Instance().IsEnabledRewardBoosterFasterCooking()));
                    }
                }
                else
                {
                    // Cooking and locked states both just hide the sub-background animation with
                    // -1; any other non-empty state changes nothing.
                    if(RecipeCookStates.eSCRecipeCookStateCooking == inCookState)
                    {   
                        ShowSubBgAnimation(-1);
                    }
                    else if(RecipeCookStates.eSCRecipeCookStateLocked == inCookState)
                    {                        
                        ShowSubBgAnimation(-1);
                    }
                }               
            }
        }
        
        /// <summary>
        /// Describes the list as one column (x) by a row count (y). A non-empty menu reports one
        /// more row than it has items, for example 4 items give (1, 5), while an empty menu gives
        /// (1, 0).
        /// </summary>
        public Vector2 ListItemOrder(GameObject list)
        {
            Vector2 orders       = Vector2.zero;            
            orders.x = 1; 
            if(mRecipeMenuItems.Count > 0)
            {
                orders.y = mRecipeMenuItems.Count+1;
            }
            else
            {
                orders.y = mRecipeMenuItems.Count;                
            }

            return orders;
        }
        
        /// <summary>
        /// Builds the cell for one grid position. With a single column, x is 0 and the index is
        /// just the row. Indices at or past the item count, such as the extra row from
        /// ListItemOrder, yield null.
        /// </summary>
        public GameObject ListItemAtIndex(GameObject list, int inX, int inY)
        {
            int lIndex = inX+inY;
            GameObject listItem = null;
            if(lIndex < mRecipeMenuItems.Count)
            {
                uint itemId = mRecipeMenuItems[lIndex];
                listItem = GameObject.Instantiate(m_RecipeMenuCartItemPrefab) as GameObject;
                AddCartView addCartItem = listItem.GetComponent<AddCartView>();
                addCartItem.SetDelegate(this);
                // The recipe id is stored boxed as the cell's item data so it can be read back
                // from the cell later.
                addCartItem.itemData    = (object)itemId;
                
                if (null != addCartItem.m_TickMark)
                {
                    // Tick, selection background and glow all start off; each is optional on the
                    // prefab.
                    addCartItem.m_TickMark.SetActive(false);
                }

                if (null != addCartItem.m_ItemOnSelectionBG)
                {
                    addCartItem.m_ItemOnSelectionBG.SetActive(false);
                }

                if (null != addCartItem.m_ItemOnSelectionGlow)
                {
                    addCartItem.m_ItemOnSelectionGlow.SetActive(false);
                }

                if (null != addCartItem.m_NeedMoreMark)                
                {
                    // mNeedMoreRecipeMark is overwritten on every call, so it holds the mark of
                    // the last cell built. The mark is shown only when the recipe id has an entry
                    // in mRecipeMenuItemReqCounts.
                    mNeedMoreRecipeMark = addCartItem.m_NeedMoreMark;
                    if (mRecipeMenuItemReqCounts.ContainsKey(itemId))
                    {
                        addCartItem.m_NeedMoreMark.SetActive(true);
                    } 
                    else
                    {
                        addCartItem.m_NeedMoreMark.SetActive(false);
                    }
                }

                // Loads the recipe's completed-state image. The callback records each loaded
                // texture's name once in mLoadedTextureNames, skipping null textures and names
                // already present, and does nothing when the collection is null.
                SCGameObjectManager.Instance.FillRecipeForElement(addCartItem.m_ItemImage.GetComponent<Image>(),(int)itemId, SCCookStates.eSCCookStateComplete,true,( Texture2D texObj ) =>
                    {
                        if(null != mLoadedTextureNames)
                        {
                            if((null!=texObj) && (!mLoadedTextureNames.Contains(texObj.name)))
                            {
                                mLoadedTextureNames.Add(texObj.name);
                            }                    
                        }
                    }                    
                );

                // A pop-up guide animation is attached to the cell image, and GlowEnded is called
                // when it finishes.
                AnimationManager.Instance().LoadGuideAnimationForElement(addCartItem.m_ItemImage.gameObject, "guide/pop_up_anim", false, GlowEnded);
            }
            
            return listItem;
        }

        /// <summary>
        /// Receives the finished guide animation element and fades its image to 0.6 alpha over 0.1
        /// seconds, ignoring the time scale.
        /// </summary>
        public void GlowEnded(object inObject)
        {
            // The argument must be a GuideAnimationElement or null; a null one is ignored.
            GuideAnimationElement lGuideElement = (GuideAnimationElement)inObject;
            if (null != lGuideElement)
            {
                Image lImage = lGuideElement.gameObject.GetComponent<Image>();
                if (null != lImage)
                {
                    lImage.CrossFadeAlpha(0.6f, 0.1f, true);
                }
            }
        }
		#endregion

		#region Public Methods
        /// <summary>
        /// Lists the ids of the selected recipe's components where the needed amount exceeds what
        /// the player holds. The needed amount is the component count times the slot's cook count.
        /// Sub-recipe components are checked against cooked recipes and all others against
        /// available ingredients, with a missing entry counting as zero. Example: 2 per cook,
        /// cooking 3, holding 4 gives 6 - 4 = 2 short, so the id is listed. Each associated item
        /// adds at most one entry, in the recipe's order.
        /// </summary>
        public List<int> GetMissingIngredients()
        {            
            List<int>lMissingIngredients = new List<int>();

            // The recipe id comes from the cover-flow list at the slot's selected index, so that
            // index must be valid for mRecipeCoverFlowItems.
            SCGameEntity gameEntity       = SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeRecipe,(uint)mRecipeCoverFlowItems[mSelectedRecipeIndex[mSelectedSlotIndex]]);
            List<SCAssociatedItemInfo> lAssociatedItems = gameEntity.GetAssociatedItems();
            
            for(int i=0; i < lAssociatedItems.Count; ++i)
            {
                SCGameEntity assoEntity = SCGameEntityManager.Instance.GetGameEntity((uint)lAssociatedItems[i].mItemID);
                int lGotItem            = 0;
                int lMissingItem        = 0;
                int lItemCount          = lAssociatedItems[i].mCount*mRecipeCookCount[mSelectedSlotIndex];
                
                if(SCGameEntityTypes.eSCGameEntityTypeRecipe == assoEntity.GetEntityType())
                {
                    lGotItem     = (int)(SCGameStateManager.Instance.GetCookedRecipes().ContainsKey((uint)lAssociatedItems[i].mItemID) ? SCGameStateManager.Instance.GetCookedRecipes()[(uint)lAssociatedItems[i].mItemID]:0);
                    lMissingItem = lItemCount - lGotItem;

                    if(lMissingItem > 0)
                    {
                        lMissingIngredients.Add(lAssociatedItems[i].mItemID);
                    }
                }
                else
                {
                    // The held count stays zero when the ingredient has no entry in the available
                    // ingredients.
                    if(SCGameStateManager.Instance.GetAvailableIngredients().ContainsKey((uint)lAssociatedItems[i].mItemID))
                    {
                        lGotItem = (int)(SCGameStateManager.Instance.GetAvailableIngredients().ContainsKey((uint)lAssociatedItems[i].mItemID) ? SCGameStateManager.Instance.GetAvailableIngredients()[(uint)lAssociatedItems[i].mItemID] : 0);
                    }

                    lMissingItem = lItemCount - lGotItem;
                    if(lMissingItem > 0)
                    {
                        lMissingIngredients.Add(lAssociatedItems[i].mItemID);
                    }
                }                
            }
            return lMissingIngredients;
        }

        /// <summary>
        /// Runs the same check as GetMissingIngredients but returns, for each short component, its
        /// id, the held count and the total needed count. The need is the full amount, not the
        /// shortfall: holding 4 of 6 records have 4 and need 6.
        /// </summary>
        public List<InstantPurchaseInfo> GetMissingIngredientsInfo()
        {         
            List<InstantPurchaseInfo> lMissingIngredients   = new List<InstantPurchaseInfo>();

            SCGameEntity gameEntity       = SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeRecipe,(uint)mRecipeCoverFlowItems[mSelectedRecipeIndex[mSelectedSlotIndex]]);
            List<SCAssociatedItemInfo> lAssociatedItems = gameEntity.GetAssociatedItems();
            
            for(int i=0; i < lAssociatedItems.Count; ++i)
            {
                SCGameEntity assoEntity = SCGameEntityManager.Instance.GetGameEntity((uint)lAssociatedItems[i].mItemID);
                int lGotItem            = 0;
                int lMissingItem        = 0;
                int lItemCount          = lAssociatedItems[i].mCount*mRecipeCookCount[mSelectedSlotIndex];
                
                if(SCGameEntityTypes.eSCGameEntityTypeRecipe == assoEntity.GetEntityType())
                {
                    lGotItem     = (int)(SCGameStateManager.Instance.GetCookedRecipes().ContainsKey((uint)lAssociatedItems[i].mItemID) ? SCGameStateManager.Instance.GetCookedRecipes()[(uint)lAssociatedItems[i].mItemID]:0);
                    lMissingItem = lItemCount - lGotItem;

                    if(lMissingItem > 0)
                    {
                        InstantPurchaseInfo lInstantPurchInfoObj = new InstantPurchaseInfo();
                        lInstantPurchInfoObj.mEntityId  = lAssociatedItems[i].mItemID;
                        lInstantPurchInfoObj.mHaveCount = lGotItem;
                        lInstantPurchInfoObj.mNeedCount = lItemCount;

                        lMissingIngredients.Add(lInstantPurchInfoObj);
                    }
                }
                else
                {
                    if(SCGameStateManager.Instance.GetAvailableIngredients().ContainsKey((uint)lAssociatedItems[i].mItemID))
                    {
                        lGotItem = (int)(SCGameStateManager.Instance.GetAvailableIngredients().ContainsKey((uint)lAssociatedItems[i].mItemID) ? SCGameStateManager.Instance.GetAvailableIngredients()[(uint)lAssociatedItems[i].mItemID] : 0);
                    }

                    lMissingItem = lItemCount - lGotItem;
                    if(lMissingItem > 0)
                    {
                        InstantPurchaseInfo lInstantPurchInfoObj = new InstantPurchaseInfo();
                        lInstantPurchInfoObj.mEntityId  = lAssociatedItems[i].mItemID;
                        lInstantPurchInfoObj.mHaveCount = lGotItem;
                        lInstantPurchInfoObj.mNeedCount = lItemCount;

                        lMissingIngredients.Add(lInstantPurchInfoObj);
                    }
                }                
            }
            return lMissingIngredients;
        }

        /// <summary>
        /// Prices in cash everything the selected recipe still lacks. A short sub-recipe costs the
        /// goodies of its own ingredients plus its cook time, and a short plain ingredient costs
        /// its goodies. Goodies are totalled and converted to cash in one call at the end, and that
        /// amount is added to the summed cook-time cash.
        /// </summary>
        public int GetBypassCashCount()
        {  
            int lBypassCashCount            = 0;

            SCGameEntity gameEntity         = SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeRecipe,(uint)mRecipeCoverFlowItems[mSelectedRecipeIndex[mSelectedSlotIndex]]);
            List<SCAssociatedItemInfo> lAssociatedItems = gameEntity.GetAssociatedItems();
            
            int lGoodiesToBypass = 0;
            for(int i=0; i < lAssociatedItems.Count; ++i)
            {
                SCGameEntity assoEntity = SCGameEntityManager.Instance.GetGameEntity((uint)lAssociatedItems[i].mItemID);
                int lGotItem            = 0;
                // The held count starts from the cooked-recipe entry for every component. For
                // plain ingredients it is replaced further down by the available-ingredient count
                // when one exists.
                if(SCGameStateManager.Instance.GetCookedRecipes().ContainsKey((uint)lAssociatedItems[i].mItemID))                
                {
                    lGotItem     = (int)SCGameStateManager.Instance.GetCookedRecipes()[(uint)lAssociatedItems[i].mItemID];
                }   
                
                int lItemCount = (int)lAssociatedItems[i].mCount*mRecipeCookCount[mSelectedSlotIndex];
                int lMissingItem = lItemCount - lGotItem;

                // This first shortfall decides whether the component is priced at all; the
                // branches below do the pricing.
                if(lMissingItem > 0)
                {
                    if(SCGameEntityTypes.eSCGameEntityTypeRecipe == assoEntity.GetEntityType())
                    {
                        int lMissingWP   = 0;
                        SCGameEntity recipeEntity   = SCGameEntityManager.Instance.GetGameEntity((uint)lAssociatedItems[i].mItemID);
                        List<SCAssociatedItemInfo> lRecipeAssociatedItems = recipeEntity.GetAssociatedItems();
                        // Goodies for one unit of the sub-recipe are the sum of each ingredient's
                        // goodies required times its count, skipping counts of zero or less. That
                        // sum is then multiplied by the missing units. Example: ingredients 2 × 3
                        // goodies and 1 × 5 goodies give 11 per unit, so 2 missing units add 22.
                        for (int t = 0; t < lRecipeAssociatedItems.Count; ++t)
                        {
                            SCGameEntity assoIngredientEntity = SCGameEntityManager.Instance.GetGameEntity((uint)lRecipeAssociatedItems[t].mItemID);
                            int lItemIngredientCount          = lRecipeAssociatedItems[t].mCount;
                            if (lItemIngredientCount > 0)
                            {
                                lMissingWP = lMissingWP + (assoIngredientEntity.GetGoodiesRequired() * lItemIngredientCount);                            
                            }
                        }
                        lGoodiesToBypass += lMissingWP * lMissingItem;

                        // Cook time is priced for the whole missing batch: build time times
                        // missing units, converted in a single call so the conversion sees the
                        // total time.
                        int lCashTime = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)(recipeEntity.GetBuildTime() * lMissingItem), SCTimeLinearType.eSCPurposeRecipeCook);
                        lBypassCashCount += lCashTime;
                    }
                    else
                    {
                        if(SCGameStateManager.Instance.GetAvailableIngredients().ContainsKey((uint)lAssociatedItems[i].mItemID))
                        {
                            lGotItem = (int)SCGameStateManager.Instance.GetAvailableIngredients()[(uint)lAssociatedItems[i].mItemID];
                        }

                        // The shortfall is recomputed with the available-ingredient count before
                        // the goodies are added.
                        lMissingItem = lItemCount - lGotItem;
                        if(lMissingItem > 0)
                        {
                            lGoodiesToBypass = lGoodiesToBypass + (assoEntity.GetGoodiesRequired() * lMissingItem);                                                    
                        }
                    }
                }
            }

            // convert goodies to cash
            lBypassCashCount += (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForGoodies((uint)lGoodiesToBypass);
            return lBypassCashCount;
        }
            
        /// <summary>
        /// Has the shape of a callback: it ignores its argument and runs CloseDialog.
        /// </summary>
        public void CloseThisDialog(object inObject)
        {            
            CloseDialog();
        }

        /// <summary>
        /// The tutorial handler sees the close tap first. If it handles the tap, or a close is
        /// already in progress, nothing else happens. Otherwise the state is saved before the timer
        /// selectors registered for this object are removed, the slots are hidden and the
        /// sub-background animation is turned off, and the base close runs last.
        /// </summary>
        public override void CloseDialog()
        {
            bool lIsTutorialHandling = SCTutorialManager.Instance().GetTutorialHandler().RecipeSceneHandleButtonTappedCallback((uint)RecipeCookSceneButtonTags.eSCRecipeCookSceneCloseButton);
            if(false == lIsTutorialHandling && false == mIsDialogClosing)
            {                
                SaveCurrentState();
                CTimeManager.Instance().RemoveAllSelectorsForObject(this);   
                ShowSlots(false);

                ShowSubBgAnimation(-1);
                mIsFreeButtonAnimating = false;
                base.CloseDialog();                
            }                                                            
        }           
            
        // Cook Speed up button
        public void OnCookSpeedupButtonTapped()
        {
            // Works out the cost of the tapped action only to decide whether a confirming second
            // tap is needed; the purchase itself happens in CookSpeedupButtonTapped. The cost is
            // the cash for the remaining cook time on an unlocked slot, or the slot's unlock price
            // on a locked one.
            SCCookingStationObject lCookSerivice = (SCCookingStationObject) SCGameObjectManager.Instance.GetGameObjectFromId((uint)mSelectedApplianceObjectID);
            List<SCSlotCookInfo> inCookSlotInfos = lCookSerivice.GetSlotCookInfos();
            SCUtilityItem inCookingServiceInfo   = (SCUtilityItem) lCookSerivice.GetGameEntityRef();
            List<SCSlotInfo> lSlots              = inCookingServiceInfo.GetSlotInfos();
                
            SCSlotCookInfo lSlotCookInfo = inCookSlotInfos[mSelectedSlotIndex];
            double lCurrentTime          = SCGameTimeManager.Instance().GetCurrentTime();            
            // Remaining seconds are the total cook time minus the time elapsed since the start,
            // truncated to int. Example: a total of 600 with a start 250 seconds ago gives 350. A
            // null slot info gives 0.
            int   lInstantCashSpeedup    = (null != lSlotCookInfo) ? (int)( lSlotCookInfo.mTotalCookTime - (lCurrentTime-lSlotCookInfo.mCookStartTime) ) : 0; // in seconds               

            // If below is calc. Changes, match it to SCGameVariablesConfigManager:GetModCashForTime

            int cost = 0;
            GameObject lBtnUnlock = null;
            if(null!=lSlotCookInfo && lSlotCookInfo.mIsUnlocked)
            {
                cost = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)lInstantCashSpeedup, SCTimeLinearType.eSCPurposeRecipeCook);
                lBtnUnlock = m_RecipeCookTags.m_SpeedupButton;
            }
            else if(lSlots.Count > mSelectedSlotIndex)
            {
                cost = (int)lSlots[mSelectedSlotIndex].mUnlockCash;
                lBtnUnlock = m_RecipeCookTags.m_UnlockButton;
            }

            // A second tap is required only when the player's preference asks for it, no free
            // speed-up or skip applies, and the player can afford the cost. In every other case
            // the action runs on the first tap, including when cash is short, which leads to the
            // cash shop.
            if (PlayerPrefsManager.Instance().GetDoubleTapRequirementForPlayer() && SCUtilities.IsSpeedUpFree() == false && SCTelraRaManager.Instance().CanSkipCookingTime(lInstantCashSpeedup) == false && SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup() == false && SCUserDetailsManager.Instance.GetCashCount() >= cost)
            {
                // mHasTappedOnce persists between taps: the first tap sets it and shows the
                // confirm text with a button guide animation, and the next tap clears it and
                // performs the action.
                if (mHasTappedOnce)
                {
                    mHasTappedOnce = false;
                    CookSpeedupButtonTapped();
                }
                else
                {
                    mHasTappedOnce = true;
                    SCUtilities.ShowFlyingTextForObject(lBtnUnlock, "TAP_TO_CONFIRM", false);
                    AnimationManager.Instance().LoadGuideAnimationForElement(lBtnUnlock, "guide/button_resize_anim", true);
                }
            }
            else
            {
                CookSpeedupButtonTapped();
            }

        }
        /// <summary>
        /// Performs the paid action for the selected slot. For an unlocked slot it finishes the
        /// running cook by spending cash for the remaining time; for a locked slot that has a
        /// config entry it spends the unlock price. When cash is short, the cash shop opens
        /// instead.
        /// </summary>
        public void CookSpeedupButtonTapped()
        {
            SCCookingStationObject lCookSerivice = (SCCookingStationObject) SCGameObjectManager.Instance.GetGameObjectFromId((uint)mSelectedApplianceObjectID);
            List<SCSlotCookInfo> inCookSlotInfos = lCookSerivice.GetSlotCookInfos();
            SCUtilityItem inCookingServiceInfo   = (SCUtilityItem) lCookSerivice.GetGameEntityRef();
            List<SCSlotInfo> lSlots              = inCookingServiceInfo.GetSlotInfos();

            // mSelectedSlotIndex must be within the slot cook info list. The entry itself may be
            // null, in which case the unlock branch is taken.
            SCSlotCookInfo lSlotCookInfo = inCookSlotInfos[mSelectedSlotIndex];
                      
            if(null!=lSlotCookInfo && lSlotCookInfo.mIsUnlocked)
            {
                double lCurrentTime          = SCGameTimeManager.Instance().GetCurrentTime();            
                int   lInstantCashSpeedup    = (int)( lSlotCookInfo.mTotalCookTime - (lCurrentTime-lSlotCookInfo.mCookStartTime) ); // in seconds

                // A remaining time of zero or below means nothing is left to speed up, so no cash
                // is spent and the slot is only flagged for a UI refresh.
                if(lInstantCashSpeedup >0)
                {
                    // If below is calc. Changes, match it to SCGameVariablesConfigManager:GetModCashForTime
                    int InstantCashCount = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)lInstantCashSpeedup, SCTimeLinearType.eSCPurposeRecipeCook);

                    // Any of the three free conditions sets the cost to zero, which then always
                    // passes the cash check.
                    if(SCUtilities.IsSpeedUpFree() || SCTelraRaManager.Instance().CanSkipCookingTime(lInstantCashSpeedup) || SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup())
                    {
                        InstantCashCount = 0;
                    }

                    if(SCUserDetailsManager.Instance.GetCashCount() >= (long)InstantCashCount)
                    {
                        SCGameEntity recipeEntity = SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeRecipe, (uint)mRecipeCoverFlowItems[mSelectedRecipeIndex[mSelectedSlotIndex]]);
                        
                        // The cook and instant-option events are sent before any cash is spent,
                        // using the slot's selected count and the computed cost.
                        SCEventManager.Instance.SendRecipeCookedEvent(inCookingServiceInfo.GetEntityName(), recipeEntity.GetEntityName(), false, true, (int)lCookSerivice.GetSlotCookInfos()[mSelectedSlotIndex].mSelectedCountToCook);
                        SCEventManager.Instance.SendInstantOptionUsedEvent(2, recipeEntity.GetEntityName(), InstantCashCount);

                        // Post logic in successful record: since we assume 'purchase' was before recipe was cooked!

                        if (SCTelraRaManager.Instance().CanSkipCookingTime(lInstantCashSpeedup) == false && SCUtilities.IsSpeedUpFree() == false && SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup() == false && SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.mSpeedUpTimeMoneyBack))
                        {
                            // The VIP money-back path applies only to a paid speed-up. The refund
                            // is computed from the actual cost, queued on the first entity of that
                            // collectible list, and the money-back dialog is shown. When the list
                            // is empty, nothing is refunded.
                            int moneyBackAmount = SCVIPManager.Instance.GetMoneyBackValue(SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.mSpeedUpTimeMoneyBack), InstantCashCount);
                            SCUserInterfaceScene lMainSceneScript = SCUserInterfaceManager.Instance().GetUserInterfaceScene();

                            List<SCGameEntity> collectables = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeCollectible, 7); // VIP_VOUCHER
                            if (collectables.Count > 0)
                            {
                                SCGameEntity vip = collectables[0];
                                if (vip != null)
                                {
                                    SCCollectiblesConfigManager.Instance().UpdateCollectibleToBeCollected(vip.GetEntityID(), moneyBackAmount, false);
                                    SCVIPManager.Instance.SetIsVIPRewardCollected(false);
                                    lMainSceneScript.ShowVIPMoneyBackDialog(vip.GetEntityID(), moneyBackAmount, false);
                                }
                            }
                        }
                        // Cash is spent even when the cost is zero. The challenge event's free-use
                        // counter is increased whenever that reward is enabled.
                        SCUserDetailsManager.Instance.SpendCash(InstantCashCount, true);

                        if (SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup())
                        {
                          SCRevChefChallengeEventManager.Instance().AddToFreeSkipOrSpeedupCount();
                        }

                        SCEventManager.Instance.SendCashSinksByLevelEvent(15, InstantCashCount);
                        SCAudioManager.SC_PLAY_SFX("sfx_instant_complete");

                        // After the speed-up, the station is updated with a small time step before
                        // the scene refresh, so the refresh reads the changed slot state. The slot
                        // is then flagged for its own UI update.
                        lCookSerivice.SpeedupCookForSlot(mSelectedSlotIndex);

                        lCookSerivice.Update(0.01f);
                        UpdateScene();
                        lSlotCookInfo.mCookStateNeedsUIUpdate = true;

                        if (null != m_RecipeCookTags.m_SpeedupButton)
                        {
                            Button cookButton = m_RecipeCookTags.m_SpeedupButton.GetComponent<Button>();
                            if (null != cookButton)
                            {
                                //means we about to speedup and cook it right away.
                                //so whether slow or fast speedup regardless is not clickable
                                cookButton.interactable = false;
                            }
                        }                        
                    }
                    else
                    {
                        SCAudioManager.SC_PLAY_SFX("tap");    
                        StarChef.SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyCash);
                    }
                }
                else
                {
                    // Assume recipe goes into queue
                    lSlotCookInfo.mCookStateNeedsUIUpdate = true;
                }
            }
            else if(lSlots.Count > mSelectedSlotIndex)
            {
                // The locked-slot branch needs a slot config at this index. The analytics events
                // go out first, with the slot sent as a 1-based number, and then the unlock price
                // is spent.
                if (SCUserDetailsManager.Instance.GetCashCount() >= lSlots[mSelectedSlotIndex].mUnlockCash)
                {
                    SCEventManager.Instance.SendInstantOptionUsedEvent(6, "Slot_Unlock", (int)lSlots[mSelectedSlotIndex].mUnlockCash);
                    SCEventManager.Instance.SendApplianceSlotUpgradeEvent(inCookingServiceInfo.GetEntityName(), mSelectedSlotIndex+1);
                    // Unlock the cook slot
                    SCUserDetailsManager.Instance.SpendCash((int)lSlots[mSelectedSlotIndex].mUnlockCash, true);
                    SCEventManager.Instance.SendCashSinksByLevelEvent(5, (int)lSlots[mSelectedSlotIndex].mUnlockCash);
                    SCAudioManager.SC_PLAY_SFX("sfx_instant_complete");

                    // The slot info may be null. Cash is spent either way, but only an existing
                    // entry is marked unlocked and flagged, after which the slot selection UI is
                    // redrawn.
                    if(null != lSlotCookInfo)
                    {
                        lSlotCookInfo.mIsUnlocked            = true;
                        lSlotCookInfo.mIsJustUnlockedNow     = false;
                        lSlotCookInfo.mCookStateNeedsUIUpdate  = true;
                    }

                    UpdateUIForSlotSelection(0, 0, false);
                }
                else
                {
                    StarChef.SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyCash);
                }
            }
        }
        #region Collect recipe BUTTON
        /// <summary>
        /// Collection goes ahead only when the tutorial allows it; otherwise the tap is ignored.
        /// The station collects using the selected slot's cook info, so mSelectedSlotIndex must be
        /// within that list.
        /// </summary>
        public void CollectRecipeButtonTapped()
        {
            if (SCTutorialManager.Instance().GetTutorialHandler().CanCollectRecipeViaButton())
            {
                SCCookingStationObject lCookSerivice = (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mSelectedApplianceObjectID);
                SCSlotCookInfo lCookSlotInfo = lCookSerivice.GetSlotCookInfos()[mSelectedSlotIndex];

                lCookSerivice.CollectRecipeWithSlotInfo(lCookSlotInfo);
            }
        }
        #endregion
        
		#endregion
	}
}

/*
 * Runs the pool party recipe dialog through two party states: recipe pick, then recipe fill. In
 * pick state the user picks a type tab, the list shows that type's recipes in a two-column grid,
 * and tapping an item marks it selected; Confirm becomes tappable once at least four recipes are
 * selected. Confirm switches the party to fill state, which hides the list, slides the bottom
 * panel and shows one add-supply panel per type. Filling a type uses up cooked recipes, or offers
 * an instant cash purchase that re-enters the fill with skip set. Filling all four types enables
 * Start, which starts the party and closes the dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using StarChef;
using UnityEngine.UI;

namespace StarChef
{
	/// <summary>
	/// Acts as the ListDelegate of the recipe list's ListHandler, which SetupScene binds, so the
	/// grid's size and cells come from RecipeListElementItemOrder and RecipeListElementItemAtIndex.
	/// </summary>
	public class PoolPartyRecipePickDialog : DialogScene, ListDelegate
	{

        /// <summary>
        /// True from the start of a fill until RecipeFadeAnimationEnded runs; while set, tab taps,
        /// add-supply taps and Close do nothing, so a second fill cannot overwrite mFillRecipeType
        /// mid-animation.
        /// </summary>
        private bool mShowingFillAnim = false ;
        /// <summary>
        /// Type of the recipe being filled. It must outlive the instant purchase dialog so
        /// DoInstantFill can retry the same type, and the fade callback uses it to refresh the
        /// right tab; it is reset to 0 afterwards.
        /// </summary>
        private int  mFillRecipeType = 0;
        /// <summary>
        /// Seconds gathered since the early bonus countdown was last redrawn; Update clears it once
        /// it passes one second.
        /// </summary>
        private float mDelta = 0f;
        /// <summary>
        /// Alpha of the tabs that are not selected in pick state; SelectTab sets the chosen tab
        /// back to 1, and so does DisableAllTabs.
        /// </summary>
        private const float SC_PP_TAB_ALPHA = 0.7f;
        /// <summary>
        /// Recipes that back the grid, reloaded for the current tab by RecipeListElementItemOrder
        /// and indexed by RecipeListElementItemAtIndex.
        /// </summary>
        private List<SCUserPoolPartyRecipeInfo>  mRecipeInfos;
        /// <summary>
        /// Tab whose type the list shows and whose slot a list tap fills; null until SelectTab
        /// runs, and SetupScene sets it back to null.
        /// </summary>
        private PoolPartyRecipePickTab          m_SelectedTab = null;
        private Vector3                         m_BG1InitialPos = Vector3.zero;

        #region Public Variables
        /// <summary>
        /// Object that holds the ListHandler and ScrollRect; it is kept hidden until the slide-in
        /// animation ends.
        /// </summary>
        public GameObject                               m_RecipeList;
        public GameObject                               m_RecipeListItemPrefab;
        public GameObject                               m_AttributeConsumedPrefab;

        public Image                                    m_BG1;
        public Image                                    m_PartyIcon;
        public Button                                   m_CloseButton;
        public Text                                     m_HeaderText;

        /// <summary>
        /// Bottom panel with the four type tabs, the Confirm and Start buttons, the early bonus
        /// countdown and the special recipe icons.
        /// </summary>
        public PoolPartyRecipePickBottomPanel           m_BottomPanel;
        /// <summary>
        /// One add-supply panel per type, shown only in fill state; OnAddSupplyButtonClick tells
        /// which type was tapped by comparing against these four references.
        /// </summary>
        public PoolPartyRecipePickAddSupplyPanel        m_AddSupplyAppetiser;
        public PoolPartyRecipePickAddSupplyPanel        m_AddSupplyMainCourse;
        public PoolPartyRecipePickAddSupplyPanel        m_AddSupplyDessert;
        public PoolPartyRecipePickAddSupplyPanel        m_AddSupplyBeverage;


        #endregion

        /// <summary>
        /// The list item that is highlighted for each type. OnListItemClick uses it to clear the
        /// old highlight and unselect the old recipe when a new one is picked.
        /// RecipeListElementItemAtIndex sets it again after every reload, because reloads build
        /// fresh items.
        /// </summary>
        private PoolPartyRecipePickListItem             m_AppetiserListItem = null;
        private PoolPartyRecipePickListItem             m_MainCourseListItem = null;
        private PoolPartyRecipePickListItem             m_DessertListItem = null;
        private PoolPartyRecipePickListItem             m_BeverageListItem = null;

        #region Setup Methods

        /// <summary>
        /// Makes sure mRecipeInfos exists before the list asks for it, and turns off scrolling on
        /// the recipe list.
        /// </summary>
        private void Start()
        {
            mRecipeInfos = new List<SCUserPoolPartyRecipeInfo> ();
            m_RecipeList.GetComponent<ScrollRect>().enabled = false;
        }

        /// <summary>
        /// Styles and fills the bottom panel's fixed labels. The early bonus time starts empty
        /// until Update writes the countdown into it.
        /// </summary>
        public void SetupBottomPanel()
        {
            // In each pair, the text config style is applied first and the localized string
            // second, so the string is what ends up in the component.
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_BottomPanel.m_ConfirmButtonText, "pp_rcp_btn", false);
            GameObject_Ext.SetText(m_BottomPanel.m_ConfirmButtonText, CLocalizationManager.Instance().GetLocalizedStringForKey("CONFIRM", string.Empty));

            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_BottomPanel.m_StartButtonText, "pp_rcp_btn", false);
            GameObject_Ext.SetText(m_BottomPanel.m_StartButtonText, CLocalizationManager.Instance().GetLocalizedStringForKey("STRT_PLY", string.Empty));

            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_BottomPanel.m_EarlyBonusText, "pp_rcp_tme_bns_txt", false);
            GameObject_Ext.SetText(m_BottomPanel.m_EarlyBonusText, CLocalizationManager.Instance().GetLocalizedStringForKey("PP_BNS_TXT", string.Empty));

            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_BottomPanel.m_EarlyBonusTimeText, "pp_rcp_tme_bns", false);
            GameObject_Ext.SetText(m_BottomPanel.m_EarlyBonusTimeText, string.Empty);

            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_BottomPanel.m_LookoutText, "pp_rcp_lookout", false);
            GameObject_Ext.SetText(m_BottomPanel.m_LookoutText, CLocalizationManager.Instance().GetLocalizedStringForKey("PP_RCP_LOOKOUT", string.Empty));

            // Start starts out not tappable and in the light colour; only CheckAndEnableStartPlay
            // turns it on, once all four types are filled.
            m_BottomPanel.m_StartButton.interactable = false;
            m_BottomPanel.m_StartButtonText.color = UIUtilities.ConvertToUnityFontColor(SCDefaults.SC_UI_LIGHT_WHITE_TEXT_FONT_COLOR);
        }

        /// <summary>
        /// Puts every type tab into its empty look: the big icon hidden, a placeholder plate, the
        /// type icon, an "x0" count and dimmed alpha. SetupUI later overwrites any tab that already
        /// has a selected recipe.
        /// </summary>
        public void SetupHorizontalTabs()
        {
            // appetiser
            m_BottomPanel.m_SelectTabAppetiser.m_BigIcon.gameObject.SetActive(false);
            // The same plate image serves as the placeholder on all four tabs; only the type icon
            // sets them apart.
            UIUtilities.FillImage(m_BottomPanel.m_SelectTabAppetiser.m_Icon, "assets/images/recipe/plate_0001.png", null, "gen_texture/");
            UIUtilities.FillImage(m_BottomPanel.m_SelectTabAppetiser.m_TypeIcon, "assets/images/ui_graphics/order_now/appetizers_icon_n.png", null, "gen_texture/");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_BottomPanel.m_SelectTabAppetiser.m_QuantityText, "pp_rcp_sel_itm_qty");
            GameObject_Ext.SetText(m_BottomPanel.m_SelectTabAppetiser.m_QuantityText, "x0");
            // Every tab starts dimmed; in pick state SelectTab brightens the chosen one, and in
            // fill state DisableAllTabs brightens them all.
            GameObject_Ext.SetAlpha(m_BottomPanel.m_SelectTabAppetiser.gameObject, SC_PP_TAB_ALPHA);

            // main course
            m_BottomPanel.m_SelectTabMainCourse.m_BigIcon.gameObject.SetActive(false);
            UIUtilities.FillImage(m_BottomPanel.m_SelectTabMainCourse.m_Icon, "assets/images/recipe/plate_0001.png", null, "gen_texture/");
            UIUtilities.FillImage(m_BottomPanel.m_SelectTabMainCourse.m_TypeIcon, "assets/images/ui_graphics/order_now/main_course_icon_n.png", null, "gen_texture/");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_BottomPanel.m_SelectTabMainCourse.m_QuantityText, "pp_rcp_sel_itm_qty");
            GameObject_Ext.SetText(m_BottomPanel.m_SelectTabMainCourse.m_QuantityText, "x0");
            GameObject_Ext.SetAlpha(m_BottomPanel.m_SelectTabMainCourse.gameObject, SC_PP_TAB_ALPHA);

            // desserts
            m_BottomPanel.m_SelectTabDessert.m_BigIcon.gameObject.SetActive(false);
            UIUtilities.FillImage(m_BottomPanel.m_SelectTabDessert.m_Icon, "assets/images/recipe/plate_0001.png", null, "gen_texture/");
            UIUtilities.FillImage(m_BottomPanel.m_SelectTabDessert.m_TypeIcon, "assets/images/ui_graphics/order_now/desserts_icon_n.png", null, "gen_texture/");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_BottomPanel.m_SelectTabDessert.m_QuantityText, "pp_rcp_sel_itm_qty");
            GameObject_Ext.SetText(m_BottomPanel.m_SelectTabDessert.m_QuantityText, "x0");
            GameObject_Ext.SetAlpha(m_BottomPanel.m_SelectTabDessert.gameObject, SC_PP_TAB_ALPHA);

            // beverage
            m_BottomPanel.m_SelectTabBeverage.m_BigIcon.gameObject.SetActive(false);
            UIUtilities.FillImage(m_BottomPanel.m_SelectTabBeverage.m_Icon, "assets/images/recipe/plate_0001.png", null, "gen_texture/");
            UIUtilities.FillImage(m_BottomPanel.m_SelectTabBeverage.m_TypeIcon, "assets/images/ui_graphics/order_now/beverages_icon_n.png", null, "gen_texture/");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_BottomPanel.m_SelectTabBeverage.m_QuantityText, "pp_rcp_sel_itm_qty");
            GameObject_Ext.SetText(m_BottomPanel.m_SelectTabBeverage.m_QuantityText, "x0");
            GameObject_Ext.SetAlpha(m_BottomPanel.m_SelectTabBeverage.gameObject, SC_PP_TAB_ALPHA);
        }

        /// <summary>
        /// Styles the have/need labels of the four add-supply panels and hides the panels.
        /// ShowAddSupplies shows them once the fill-state bottom panel finishes moving.
        /// </summary>
        public void SetupAddSupplies()
        {
            // Each panel stays hidden in pick state; ShowAddSupplies is the only place here that
            // turns them back on.
            m_AddSupplyAppetiser.gameObject.SetActive(false);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_AddSupplyAppetiser.m_HaveText, "pp_rcp_as_hve");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_AddSupplyAppetiser.m_NeedText, "pp_rcp_as_ned");

            m_AddSupplyMainCourse.gameObject.SetActive(false);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_AddSupplyMainCourse.m_HaveText, "pp_rcp_as_hve");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_AddSupplyMainCourse.m_NeedText, "pp_rcp_as_ned");

            m_AddSupplyDessert.gameObject.SetActive(false);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_AddSupplyDessert.m_HaveText, "pp_rcp_as_hve");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_AddSupplyDessert.m_NeedText, "pp_rcp_as_ned");

            m_AddSupplyBeverage.gameObject.SetActive(false);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_AddSupplyBeverage.m_HaveText, "pp_rcp_as_hve");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_AddSupplyBeverage.m_NeedText, "pp_rcp_as_ned");
        }

        /// <summary>
        /// Shows one icon per special recipe in the pool party info, up to the number of icon
        /// slots. For example, with 5 slots and 3 specials, slots 0 to 2 get icons and slots 3 and
        /// 4 are hidden; with more specials than slots, the extras are not shown.
        /// </summary>
        public void SetupSpecialRecipesPanel()
        {
            SCUserPoolPartyInfo poolInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
            List<SCUserPoolPartyRecipeInfo> specialRecipeInfos = poolInfo.GetSpecialRecipeInfos();
            for (int i = 0; i < m_BottomPanel.m_SpecialRecipeIcons.Length; i++)
            {
                // Slots past the end of the special list are hidden, so icons left from an earlier
                // setup do not linger.
                if (i < specialRecipeInfos.Count)
                {
                    SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)specialRecipeInfos[i].GetId());
                    SCGameObjectManager.Instance.FillItemForElement(m_BottomPanel.m_SpecialRecipeIcons[i],
                        gameEntity.GetEntityType(), (int)gameEntity.GetEntityID(), true, null, "gen_texture/");
                    GameObject_Ext.SetIsVisible(m_BottomPanel.m_SpecialRecipeIcons[i].gameObject, true);
                }
                else
                {
                    GameObject_Ext.SetIsVisible(m_BottomPanel.m_SpecialRecipeIcons[i].gameObject, false);
                }
            }
        }

        /// <summary>
        /// Brings the tabs up to date with the recipe already selected for each type, so reopening
        /// the dialog in either state shows earlier choices. Only pick state also works out whether
        /// Confirm is tappable and hides the lookout text.
        /// </summary>
        public void SetupUI()
        {
            SCUserPoolPartyInfo poolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();

            SCUserPoolPartyRecipeInfo recipeInfo = null;
            // States other than pick and fill leave the tabs as SetupHorizontalTabs left them.
            switch(poolPartyInfo.GetState())
            {
                case SCDefaults.SC_PP_STATE_RECIPE_PICK:
                {
                    // ensure one of them is selected so that the right icon and name appear
                    recipeInfo = poolPartyInfo.GetSelectedRecipeInfoWithType(SCDefaults.SC_PP_EVENT_RECIPE_TYPE_APPETIZER);
                    UpdateTab(m_BottomPanel.m_SelectTabAppetiser, recipeInfo);

                    recipeInfo = poolPartyInfo.GetSelectedRecipeInfoWithType(SCDefaults.SC_PP_EVENT_RECIPE_TYPE_MAIN_COURSE);
                    UpdateTab(m_BottomPanel.m_SelectTabMainCourse, recipeInfo);

                    recipeInfo = poolPartyInfo.GetSelectedRecipeInfoWithType(SCDefaults.SC_PP_EVENT_RECIPE_TYPE_DESSERT);
                    UpdateTab(m_BottomPanel.m_SelectTabDessert, recipeInfo);

                    recipeInfo = poolPartyInfo.GetSelectedRecipeInfoWithType(SCDefaults.SC_PP_EVENT_RECIPE_TYPE_BEVERAGE);
                    UpdateTab(m_BottomPanel.m_SelectTabBeverage, recipeInfo);

                    // The count covers every recipe in the party, not one per type. Since a list
                    // tap replaces the earlier pick of that tab's type, four selections normally
                    // means one per type.
                    List<SCUserPoolPartyRecipeInfo> recipes = poolPartyInfo.GetRecipeInfos();
                    int selCount = 0;
                    for (int i = 0 ; i < recipes.Count ; ++i)
                    {
                        if (recipes[i].IsSelected() > 0)
                        {
                            ++selCount;
                        }
                    }
                    // Sets interactable before UpdateConfirmBtnTextColor, which reads it to pick
                    // the text colour.
                    m_BottomPanel.m_ConfirmButton.interactable = (selCount >= 4);
                    UpdateConfirmBtnTextColor();

                    // The lookout text is shown only in fill state, by ShowRecipeFillUI.
                    m_BottomPanel.m_LookoutText.gameObject.SetActive(false);
                }
                break;

                // In fill state the Confirm logic is skipped, because UpdateUIForCurrentState
                // hides the pick controls right after this.
                case SCDefaults.SC_PP_STATE_RECIPE_FILL:
                {
                    recipeInfo = poolPartyInfo.GetSelectedRecipeInfoWithType(SCDefaults.SC_PP_EVENT_RECIPE_TYPE_APPETIZER);
                    UpdateTab(m_BottomPanel.m_SelectTabAppetiser, recipeInfo);

                    recipeInfo = poolPartyInfo.GetSelectedRecipeInfoWithType(SCDefaults.SC_PP_EVENT_RECIPE_TYPE_MAIN_COURSE);
                    UpdateTab(m_BottomPanel.m_SelectTabMainCourse, recipeInfo);

                    recipeInfo = poolPartyInfo.GetSelectedRecipeInfoWithType(SCDefaults.SC_PP_EVENT_RECIPE_TYPE_DESSERT);
                    UpdateTab(m_BottomPanel.m_SelectTabDessert, recipeInfo);

                    recipeInfo = poolPartyInfo.GetSelectedRecipeInfoWithType(SCDefaults.SC_PP_EVENT_RECIPE_TYPE_BEVERAGE);
                    UpdateTab(m_BottomPanel.m_SelectTabBeverage, recipeInfo);
                }
                break;
            }
        }

        /// <summary>
        /// Moves the screen into its fill-state layout. It is called from SetupScene and again
        /// right after Confirm changes the party state; in any other state it does nothing.
        /// </summary>
        public void UpdateUIForCurrentState()
        {
            SCUserPoolPartyInfo poolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();

            int currentState = poolPartyInfo.GetState();

            switch(currentState)
            {
                // The order here matters: the pick UI is hidden and the panel starts sliding
                // before the tabs are brightened and Start is checked. A party that was already
                // filled can then be started at once.
                case SCDefaults.SC_PP_STATE_RECIPE_FILL:
                {
                    HideRecipePickUI();
                    ShowRecipeFillUI();
                    DisableAllTabs();
                    CheckAndEnableStartPlay();

                    // On non-iPad screens the header and party icon are hidden, to make room for
                    // the raised bottom panel.
                    if (!SCUtilities.IsDeviceIPad())
                    {
                        HideElementNotNeededInIphoneForRecipeFill();
                    }
                }
                break;
            }
        }

        /// <summary>
        /// Turns Confirm on once four or more recipes are marked selected. It never turns Confirm
        /// off; only SetupUI can leave it not tappable.
        /// </summary>
        public void UpdatePickControl()
        {
            SCUserPoolPartyInfo poolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
            List<SCUserPoolPartyRecipeInfo> recipes = poolPartyInfo.GetRecipeInfos();
            int selCount = 0;
            for (int i = 0 ; i < recipes.Count ; ++i)
            {
                if (recipes[i].IsSelected() > 0)
                {
                    ++selCount;
                }
            }
            // Below four selections the button keeps its current state and colour.
            if (selCount >= 4)
            {
                m_BottomPanel.m_ConfirmButton.interactable = true;
                UpdateConfirmBtnTextColor();
            }
        }

        /// <summary>
        /// Rebuilds the list while it is hidden, then slides the BG1 panel up from below: from -100
        /// to 100 on iPad, from -50 to 50 elsewhere, over one second. The list is shown only when
        /// the tween completes.
        /// </summary>
        public void ShowRecipeListSlideAnimation()
        {
            if (m_RecipeList != null)
            {
                m_RecipeList.SetActive(false);
            }

            // Reload runs while the list object is inactive, so the new cells appear together when
            // RecipeListSlideAnimationEnded turns the list on.
            ListHandler handler = m_RecipeList.GetComponent<ListHandler>();
            handler.Reload();

            RectTransform panelRect = m_BG1.gameObject.GetComponent<RectTransform>();
            Vector3 localPos = panelRect.localPosition;
            // The start height is set just before showing BG1, so the panel never appears for a
            // frame at its old position.
            localPos.y = SCUtilities.IsDeviceIPad() ? -100.0f : -50.0f;
            panelRect.localPosition = localPos;
            m_BG1.gameObject.SetActive(true);

            // LeanTween calls the completion lambda once, when the one-second move ends.
            LeanTween.moveLocalY(m_BG1.gameObject, SCUtilities.IsDeviceIPad() ? 100.0f : 50.0f, 1.0f).setEase(LeanTweenType.easeOutSine).setOnComplete( ()=>
                {
                    RecipeListSlideAnimationEnded(m_RecipeList);
                });
        }

        /// <summary>
        /// Completion step of the slide-in. On non-iPad screens it brings back the party icon that
        /// SetupScene hid and plays the pop guide animation on it, then shows the list. The
        /// argument is not used.
        /// </summary>
        public void RecipeListSlideAnimationEnded(object inObject)
        {
            if (!SCUtilities.IsDeviceIPad())
            {
                m_PartyIcon.gameObject.SetActive(true);

                AnimationManager.Instance().LoadGuideAnimationForElement(
                    m_PartyIcon.gameObject, 
                    "guide/attribute_pop",
                    false, 
                    null);
            }

            if (m_RecipeList != null)
            {
                m_RecipeList.SetActive(true);
            }
        }

        /// <summary>
        /// Hides the list, the Confirm button and its label, and the BG1 panel. Every pick-only
        /// control is thus gone before the fill layout appears.
        /// </summary>
        public void HideRecipePickUI()
        {
            m_RecipeList.SetActive(false);
            m_BottomPanel.m_ConfirmButton.gameObject.SetActive(false);
            m_BottomPanel.m_ConfirmButtonText.gameObject.SetActive(false);
            m_BG1.gameObject.SetActive(false);
        }

        /// <summary>
        /// Frees space on phone-sized screens in fill state; SetupScene calls nothing that turns
        /// these back on.
        /// </summary>
        public void HideElementNotNeededInIphoneForRecipeFill()
        {
            m_HeaderText.gameObject.SetActive(false);
            m_PartyIcon.gameObject.SetActive(false);            
        }

        /// <summary>
        /// Slides the bottom panel to y -100 on iPad, or -20 elsewhere, over one second. It dims
        /// the table glass to 0.35 alpha and shows the lookout text. The add-supply panels wait for
        /// BottomPanelMoveEnd.
        /// </summary>
        public void ShowRecipeFillUI()
        {
            RectTransform panelRect = m_BottomPanel.gameObject.GetComponent<RectTransform>();
            Vector3 localPos = panelRect.localPosition;
            // localPos is read but not used; only the target height retVal decides where the panel
            // stops.
            float retVal = -100.0f;
            if (!SCUtilities.IsDeviceIPad())
            {
                retVal = -20.0f;
            }

            // BottomPanelMoveEnd runs once, when this move completes.
            LeanTween.moveLocalY(m_BottomPanel.gameObject, retVal, 1.0f).setEase(LeanTweenType.easeOutSine).setOnComplete( ()=>
                {
                    BottomPanelMoveEnd(m_BottomPanel);
                });

            // The glass dims right away, while the panel is still moving.
            GameObject_Ext.SetAlpha(m_BottomPanel.m_TableGlass.gameObject, 0.35f);

            m_BottomPanel.m_LookoutText.gameObject.SetActive(true);
        }

        #endregion

        /// <summary>
        /// After the bottom panel arrives, the fill tutorial gets its chance first. The add-supply
        /// panels appear now only if that tutorial is not showing, so they do not cover it.
        /// </summary>
        public void BottomPanelMoveEnd(object inObject)
        {
            SCTutorialManager.Instance().GetTutorialHandler().ShowPoolPartyRecipeFillTutorial();

            // When the tutorial is showing, nothing in this method shows the panels.
            if (!SCTutorialManager.Instance().GetTutorialHandler().IsShowingRecipeFillTutorial())
            {
                ShowAddSupplies(0);
            }
        }

        /// <summary>
        /// Shows all four add-supply panels and fills each from the recipe selected for its type.
        /// The pop guide animation plays only when inType is 0, as BottomPanelMoveEnd passes; after
        /// a fill, FillRecipeForType passes the filled type, which only refreshes the counts.
        /// SetAddSupplyRecipeInfo hides any panel whose recipe is already filled.
        /// </summary>
        public void ShowAddSupplies(int inType)
        {
            SCUserPoolPartyInfo poolInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
            SCUserPoolPartyRecipeInfo recipeInfo = null;

            m_AddSupplyAppetiser.gameObject.SetActive(true);
            // The pop plays only on the first showing, so refreshing after a fill does not replay
            // it.
            if (inType == 0)
            {
                AnimationManager.Instance().LoadGuideAnimationForElement(m_AddSupplyAppetiser.gameObject, 
                    "guide/attribute_pop",
                    false, 
                    null);
            }
            // When a type has no selected recipe, its panel stays visible with whatever it last
            // showed.
            recipeInfo = poolInfo.GetSelectedRecipeInfoWithType(SCDefaults.SC_PP_EVENT_RECIPE_TYPE_APPETIZER);
            if (recipeInfo != null)
            {
                SetAddSupplyRecipeInfo(m_AddSupplyAppetiser, recipeInfo);
            }

            m_AddSupplyMainCourse.gameObject.SetActive(true);
            if (inType == 0)
            {
                AnimationManager.Instance().LoadGuideAnimationForElement(m_AddSupplyMainCourse.gameObject, 
                    "guide/attribute_pop",
                    false, 
                    null);
            }
            recipeInfo = poolInfo.GetSelectedRecipeInfoWithType(SCDefaults.SC_PP_EVENT_RECIPE_TYPE_MAIN_COURSE);
            if (recipeInfo != null)
            {
                SetAddSupplyRecipeInfo(m_AddSupplyMainCourse, recipeInfo);
            }

            m_AddSupplyDessert.gameObject.SetActive(true);
            if (inType == 0)
            {
                AnimationManager.Instance().LoadGuideAnimationForElement(m_AddSupplyDessert.gameObject, 
                    "guide/attribute_pop",
                    false, 
                    null);
            }
            recipeInfo = poolInfo.GetSelectedRecipeInfoWithType(SCDefaults.SC_PP_EVENT_RECIPE_TYPE_DESSERT);
            if (recipeInfo != null)
            {
                SetAddSupplyRecipeInfo(m_AddSupplyDessert, recipeInfo);
            }

            m_AddSupplyBeverage.gameObject.SetActive(true);
            if (inType == 0)
            {
                AnimationManager.Instance().LoadGuideAnimationForElement(m_AddSupplyBeverage.gameObject, 
                    "guide/attribute_pop",
                    false, 
                    null);
            }
            recipeInfo = poolInfo.GetSelectedRecipeInfoWithType(SCDefaults.SC_PP_EVENT_RECIPE_TYPE_BEVERAGE);
            if (recipeInfo != null)
            {
                SetAddSupplyRecipeInfo(m_AddSupplyBeverage, recipeInfo);
            }
        }

        /// <summary>
        /// Shows how many of the recipe the user has cooked against how many are needed, and turns
        /// "have" red when it falls short. Once the recipe's fill count equals its need count, the
        /// panel is hidden, since nothing is left to add.
        /// </summary>
        public void SetAddSupplyRecipeInfo(PoolPartyRecipePickAddSupplyPanel inPanel, SCUserPoolPartyRecipeInfo inRecipeInfo)
        {
            Dictionary<uint,uint> cookedRecipes = SCGameStateManager.Instance.GetCookedRecipes();
            // A recipe that was never cooked has no entry in the cooked dictionary and counts as
            // 0.
            int haveCount = (int)(cookedRecipes.ContainsKey((uint)inRecipeInfo.GetId()) ? cookedRecipes[(uint)inRecipeInfo.GetId()] : 0);
            int fillCount = inRecipeInfo.GetFillCount();
            int needCount = inRecipeInfo.GetNeedCount();

            // For example, fill 0 and need 10 shows the panel; after a fill sets fill to 10, it is
            // hidden.
            if (fillCount != needCount)
            {
                SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)inRecipeInfo.GetId());
                SCGameObjectManager.Instance.FillItemForElement(inPanel.m_Icon,
                    gameEntity.GetEntityType(), (int)gameEntity.GetEntityID(), true, null, "gen_texture/");
                inPanel.m_Icon.gameObject.SetActive(true);

                GameObject_Ext.SetText(inPanel.m_HaveText, string.Format("{0:n0}", haveCount));
                GameObject_Ext.SetText(inPanel.m_NeedText, string.Format("/{0:n0}", needCount));

                // Example: have 3, need 10 shows "3" in red next to "/10"; have 12 shows "12" in
                // the normal style.
                if (haveCount < needCount)
                {
                    SCTextConfigManager.Instance().ApplyTextToTextComponent(inPanel.m_HaveText, "pp_rcp_itm_hve_red");
                    // Text with a material takes a font material, and text without one takes a
                    // plain colour; the same rule appears in UpdateTab.
                    if (inPanel.m_HaveText.material != null)
                    {
                        inPanel.m_HaveText.SetTextMaterial("Materials/UI_Red_FontMat");
                    }
                    else
                    {
                        GameObject_Ext.SetColor(inPanel.m_HaveText, SCDefaults.SC_UI_RED_TEXT_FONT_COLOR);
                    }
                }
                else
                {
                    SCTextConfigManager.Instance().ApplyTextToTextComponent(inPanel.m_HaveText, "pp_rcp_as_hve");
                    if (inPanel.m_HaveText.material != null)
                    {
                        inPanel.m_HaveText.SetTextMaterial("Materials/Description_01_FontMat");
                    }
                    else
                    {
                        GameObject_Ext.SetColor(inPanel.m_HaveText, SCDefaults.SC_UI_BLACK_TEXT_FONT_COLOR);
                    }
                }
            }
            else
            {
                // A filled type's panel is hidden, so OnAddSupplyButtonClick cannot reach it
                // again.
                inPanel.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Maps a recipe type to its add-supply panel, for placing the deduction animation.
        /// </summary>
        public PoolPartyRecipePickAddSupplyPanel GetAddSupplyTagForType(int inType)
        {
            // Starting with the appetiser panel means an unknown type falls back to it, not to
            // null.
            PoolPartyRecipePickAddSupplyPanel retVal = m_AddSupplyAppetiser;
            switch(inType)
            {
                case SCDefaults.SC_PP_EVENT_RECIPE_TYPE_APPETIZER:
                {
                    retVal = m_AddSupplyAppetiser;
                }
                break;

                case SCDefaults.SC_PP_EVENT_RECIPE_TYPE_MAIN_COURSE:
                {
                    retVal = m_AddSupplyMainCourse;
                }
                break;

                case SCDefaults.SC_PP_EVENT_RECIPE_TYPE_DESSERT:
                {
                    retVal = m_AddSupplyDessert;
                }
                break;

                case SCDefaults.SC_PP_EVENT_RECIPE_TYPE_BEVERAGE:
                {
                    retVal = m_AddSupplyBeverage;
                }
                break;
            }

            return retVal;
        }

        /// <summary>
        /// Fills the selected recipe of one type. If the user has cooked enough, or inSkip is set,
        /// it uses up needCount cooked recipes and marks the type filled. Otherwise it opens an
        /// instant purchase dialog priced by GetBypassCashCount, whose confirm callback,
        /// DoInstantFill, calls back here with inSkip true.
        /// </summary>
        public void FillRecipeForType(int inType, bool inSkip = false)
        {
            SCUserPoolPartyRecipeInfo recipeInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo().GetSelectedRecipeInfoWithType(inType);

            // Nothing happens when the type has no selected recipe, or when it is already filled,
            // so repeated taps cannot use recipes twice.
            if (recipeInfo != null && recipeInfo.GetFillCount() != recipeInfo.GetNeedCount())
            {
                Dictionary<uint,uint> cookedRecipes = SCGameStateManager.Instance.GetCookedRecipes();
                int haveCount = (int)(cookedRecipes.ContainsKey((uint)recipeInfo.GetId()) ? cookedRecipes[(uint)recipeInfo.GetId()] : 0);
                int needCount = recipeInfo.GetNeedCount();

                // Stored before both branches, so the purchase callback and the fade callback
                // still know the type after this method returns.
                mFillRecipeType = inType;

                // With inSkip, the cooked-count check is bypassed because the purchase dialog has
                // already been accepted.
                if (haveCount >= needCount || inSkip)
                {
                    // Always asks UseRecipe for the full need count, even on the skip path where
                    // fewer may be cooked.
                    SCGameStateManager.Instance.UseRecipe((uint)recipeInfo.GetId(), needCount);
                    // Setting the fill count equal to the need count is what
                    // HasFilledRecipeWithInfo, UpdateTab and SetAddSupplyRecipeInfo read as
                    // filled.
                    recipeInfo.SetFillCount(needCount);

                    // if all 4 are filled enable the start play control
                    CheckAndEnableStartPlay();

                    // The deduction animation ends in RecipeFadeAnimationEnded, which updates the
                    // tab, plays its pop and clears mShowingFillAnim.
                    ShowRecipeFillAnimation(inType, recipeInfo.GetId(), needCount);
                    ShowAddSupplies(inType);
                    // The flag is set last; from here on, tab taps, add-supply taps and Close are
                    // ignored until the fade ends.
                    mShowingFillAnim = true;
                }
                else
                {
                    // The price covers only the recipes not yet cooked; see GetBypassCashCount.
                    int cashNeeded = GetBypassCashCount(recipeInfo.GetId(), needCount);

                    List<InstantPurchaseInfo> infos = new List<InstantPurchaseInfo>();

                    // Add Entity to list that needs counters
                    InstantPurchaseInfo info = new InstantPurchaseInfo();
                    info.mEntityId = recipeInfo.GetId();
                    info.mHaveCount = haveCount;
                    info.mNeedCount = needCount;
                    infos.Add(info);

                    // The info list carries a single entry, with the have and need counts for the
                    // dialog's counter. DoInstantFill is passed as its callback.
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInstantDialog(SCInstantType.eSCInstantCounterItem,
                        (uint)cashNeeded, infos, DoInstantFill, null, null);
                }
            }
        }

        /// <summary>
        /// Purchase callback: retries the fill for the type kept in mFillRecipeType, with the skip
        /// flag. The argument is not used.
        /// </summary>
        public void DoInstantFill(object inObject)
        {
            FillRecipeForType(mFillRecipeType, true);
        }

        /// <summary>
        /// Fills an image with a game entity's picture. Recipes are loaded through
        /// FillItemForElement from the "PoolParty/" folder; farm items are built from the
        /// ingredient image path plus the item's image name. Any other type leaves the image as it
        /// is.
        /// </summary>
        public void FillElement(SCGameEntity inEntity, Image inImage)
        {
            if (inEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
            {
                SCGameObjectManager.Instance.FillItemForElement(inImage,
                    inEntity.GetEntityType(), (int)inEntity.GetEntityID(), true, null, "PoolParty/");
            }
            else if (inEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
            {
                // The path is looked up with the ingredients type, not the farm item type, and id
                // 0; the farm item's own image name is then appended.
                string iconPath = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeIngredients, 0);
                string sFarmItemPath = iconPath + "/" + inEntity.GetIngredientImageName();
                UIUtilities.FillImage(inImage, sFarmItemPath, null, "gen_texture/");
            }
        }

        /// <summary>
        /// Plays the deduction animation over the add-supply panel of the filled type.
        /// </summary>
        public void ShowRecipeFillAnimation(int inType, int inRecipeId, int inCount)
        {
            PoolPartyRecipePickAddSupplyPanel addSupplyPanel = GetAddSupplyTagForType(inType);

            ShowDeductionAnimation(addSupplyPanel, inRecipeId, inCount);
        }

        /// <summary>
        /// Spawns a floating "-count" badge with the recipe's picture beside the add-supply panel.
        /// It pops in scale, rises, fades, and is destroyed by RecipeFadeAnimationEnded. Each call
        /// makes a new instance from m_AttributeConsumedPrefab.
        /// </summary>
        public void ShowDeductionAnimation(PoolPartyRecipePickAddSupplyPanel inAddSupplyPanel, int inRecipeId, int inRecipeCount)
        {
            GameObject attributeInstance = GameObject.Instantiate(m_AttributeConsumedPrefab) as GameObject;
            RectTransform rectTrans = attributeInstance.GetComponent<RectTransform>();
            Image attributeImage = attributeInstance.GetComponentInChildren<Image>();
            Text attributeText = attributeInstance.GetComponentInChildren<Text>();
            // The panel's local position is read before re-parenting; the badge goes under the
            // same parent, so this height is in the same local space.
            Vector3 startPos = inAddSupplyPanel.transform.localPosition;
            Vector2 originalDelta = rectTrans.sizeDelta;

            // Parenting to the panel's parent, not the panel, keeps the badge visible when
            // SetAddSupplyRecipeInfo hides a panel that is now filled.
            attributeInstance.transform.SetParent(inAddSupplyPanel.transform.parent.transform);
            attributeInstance.SetActive(true);

            SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)inRecipeId);

            // Only the inner image is shrunk to 0.6; the whole badge is scaled by the tweens
            // below.
            attributeImage.GetComponent<RectTransform>().localScale = new Vector3(0.6f, 0.6f, 1.0f);
            FillElement(gameEntity, attributeImage);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(attributeText, "cat_evnt_deduct", false);
            GameObject_Ext.SetText(attributeText, string.Format("-{0:n0}", inRecipeCount));

            // The scale pop grows to 1.33 over 0.22 s, then settles back to 1.0 over 0.23 s after
            // a 0.22 s delay; the two tweens meet at 0.22 s.
            LeanTween.scale(attributeInstance, new Vector2(1.33f, 1.33f), 220f*0.001f).setEase(LeanTweenType.easeInCubic);
            LeanTween.scale(attributeInstance, new Vector2(1.0f, 1.0f), 230f*0.001f).setDelay(220f*0.001f).setEase(LeanTweenType.easeOutQuad);

            // The rise starts at 0.44 s, just before the pop finishes at 0.45 s. It lifts the
            // badge 150 scaled units above the panel's height over 0.8 s.
            LeanTween.moveLocalY(attributeInstance, startPos.y + SCUtilities.GetUIScaledY(150.0f), 800f*0.001f).setDelay(440f*0.001f).setEase(LeanTweenType.easeOutCubic);

            // The fade takes the 0.6 and 0.2 second values and a target alpha of 0. It is given
            // RecipeFadeAnimationEnded as its completion callback, which receives the badge.
            SCUtilities.Fade(attributeInstance,
                600f*0.001f,
                200f*0.001f,
                0.0f,
                null,
                RecipeFadeAnimationEnded);
        }

        /// <summary>
        /// Completion step of a fill. It destroys the badge, updates the filled tab to its big
        /// icon, plays the tab's pop, and clears mFillRecipeType and mShowingFillAnim so taps work
        /// again.
        /// </summary>
        public void RecipeFadeAnimationEnded(object inEle)
        {
            GameObject.Destroy((GameObject)inEle);
            // Runs before the type is reset, since both calls need mFillRecipeType.
            UpdateRecipeBoardForRecipeType(mFillRecipeType);
            ShowRecipePlaceAnimForRecipeType(mFillRecipeType);
            mFillRecipeType = 0;
            mShowingFillAnim = false;
        }

        /// <summary>
        /// Prices the cooked recipes still missing in cash. For each missing unit, it adds the
        /// goodies of the recipe's ingredients, one level of sub-recipe ingredients, the
        /// sub-recipes' cook time and the root recipe's cook time. Goodies are turned into cash in
        /// one call; each time amount is turned into cash separately.
        /// </summary>
        public int GetBypassCashCount(int inRecipeId, int inNeededCount)
        {
            int cashNeeded = 0;

            int rootGoodiesRequired = 0;
            int rootTimeRequired = 0;

            Dictionary<uint,uint> cookedRecipes = SCGameStateManager.Instance.GetCookedRecipes();
            List<int> newRecipes = SCGameStateManager.Instance.GetNewRecipes();

            // Determine what the main entities option is worth
            SCGameEntity rootEntity = SCGameEntityManager.Instance.GetGameEntity((uint)inRecipeId);
            // rootBuyCount is the number of units to pay for: the whole need, less what is already
            // cooked.
            int rootBuyCount = inNeededCount;
            if (cookedRecipes.ContainsKey((uint)inRecipeId))
            {
                // Example: need 10 with 4 cooked gives 6. If cooked is 10 or more, the result is 0
                // or below and the price stays 0.
                rootBuyCount = (int)(inNeededCount - cookedRecipes[(uint)inRecipeId]);
            }

            // A missing entity, or nothing left to buy, gives a price of 0.
            if (rootEntity != null && rootBuyCount > 0)
            {
                List<SCAssociatedItemInfo> associatedItemInfos = rootEntity.GetAssociatedItems();
                int rootLinearTime = 0;
                int timeRequired = 0;
                foreach (SCAssociatedItemInfo info in associatedItemInfos)
                {
                    SCGameEntity associatedEntity = SCGameEntityManager.Instance.GetGameEntity((uint)info.mItemID);
                    // The ingredient amount scales with the units to buy: mCount 2 with 6 units to
                    // buy gives 12.
                    int count = info.mCount * rootBuyCount;

                    // Determine how much linear time and goody cost if not in the recipe book
                    if (associatedEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
                    {
                        // A sub-recipe is priced by its own ingredients' goodies, looked up only
                        // one level down.
                        int associatedGoodies = 0;
                        // This is a recipe.  We need to cost it out 1 level.  Any items still needed will
                        // get cost added at the bottom
                        SCGameEntity childEntity = SCGameEntityManager.Instance.GetGameEntity((uint)info.mItemID);
                        List<SCAssociatedItemInfo> childInfos = childEntity.GetAssociatedItems();
                        foreach (SCAssociatedItemInfo childInfo in childInfos)
                        {
                            SCGameEntity childChild = SCGameEntityManager.Instance.GetGameEntity((uint)childInfo.mItemID);
                            associatedGoodies += childChild.GetGoodiesRequired() * childInfo.mCount;
                        }

                        // Example: a sub-recipe whose ingredients sum to 5 goodies, needed 12
                        // times, adds 60 goodies.
                        rootGoodiesRequired += (associatedGoodies * count);
                        // The sub-recipe's cooking time is priced here and added to the price
                        // after the loop.
                        rootLinearTime = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)(childEntity.GetBuildTime() * count), SCTimeLinearType.eSCPurposeRecipeCook);

                        // The sub-recipe's cook time for all count units is already in cash here,
                        // so it is added straight to the price below.
                        timeRequired += rootLinearTime;
                    }
                    else
                    {
                        // A plain ingredient adds its goodies cost times the scaled count.
                        rootGoodiesRequired += (associatedEntity.GetGoodiesRequired() * count);
                    }
                }
                // All goodies are converted to cash in one call, then the sub-recipes' cooking time
                // and that of the root dish for every bought unit are added.
                cashNeeded += (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForGoodies((uint)rootGoodiesRequired);
                cashNeeded += timeRequired;

                // The root recipe's own cook time is multiplied by the units to buy, then turned
                // into cash and added last.
                rootLinearTime = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)(rootEntity.GetBuildTime() * rootBuyCount), SCTimeLinearType.eSCPurposeRecipeCook);
                cashNeeded += rootLinearTime;
            }

            return cashNeeded;
        }

        /// <summary>
        /// Shows or hides the Start button and its label together.
        /// </summary>
        public void EnableStartPlayControl(bool inState)
        {
            m_BottomPanel.m_StartButton.gameObject.SetActive(inState);
            m_BottomPanel.m_StartButtonText.gameObject.SetActive(inState);
        }

        /// <summary>
        /// Shows or hides the Close button.
        /// </summary>
        public void EnableCloseControl(bool inState)
        {
            m_CloseButton.gameObject.SetActive(inState);
        }

        /// <summary>
        /// In fill state all four tabs are shown at full alpha, since no tab is picked any more;
        /// despite the name, nothing here changes whether they can be tapped.
        /// </summary>
        public void DisableAllTabs()
        {
            GameObject_Ext.SetAlpha(m_BottomPanel.m_SelectTabAppetiser.gameObject, 1f);
            GameObject_Ext.SetAlpha(m_BottomPanel.m_SelectTabMainCourse.gameObject, 1f);
            GameObject_Ext.SetAlpha(m_BottomPanel.m_SelectTabDessert.gameObject, 1f);
            GameObject_Ext.SetAlpha(m_BottomPanel.m_SelectTabBeverage.gameObject, 1f);
        }

        /// <summary>
        /// Turns on Start, shows the start-party tutorial and gives Start its brown text, but only
        /// in fill state and when all four types are filled. It never turns Start off.
        /// </summary>
        public void CheckAndEnableStartPlay()
        {
            bool shouldEnable = false;

            SCUserPoolPartyInfo poolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
            int currentState = poolPartyInfo.GetState();

            // Make sure recipes are complete in recipe fill mode
            if (currentState == SCDefaults.SC_PP_STATE_RECIPE_FILL &&
                HasFilledRecipeWithInfo(SCDefaults.SC_PP_EVENT_RECIPE_TYPE_APPETIZER) &&
                HasFilledRecipeWithInfo(SCDefaults.SC_PP_EVENT_RECIPE_TYPE_MAIN_COURSE) &&
                HasFilledRecipeWithInfo(SCDefaults.SC_PP_EVENT_RECIPE_TYPE_DESSERT) &&
                HasFilledRecipeWithInfo(SCDefaults.SC_PP_EVENT_RECIPE_TYPE_BEVERAGE))
            {
                // The && chain stops at the first type that is not filled.
                shouldEnable = true;
            }

            // The tutorial call comes before enabling, so it may run each time this passes, for
            // example after every later fill.
            if (shouldEnable)
            {
                SCTutorialManager.Instance().GetTutorialHandler().ShowPoolPartyStartPartyTutorial();
                m_BottomPanel.m_StartButton.interactable = true;
                m_BottomPanel.m_StartButtonText.color = UIUtilities.ConvertToUnityFontColor(SCDefaults.SC_UI_BROWN_TEXT_FONT_COLOR);
            }
        }

        /// <summary>
        /// A type counts as filled when its selected recipe's fill count equals its need count; a
        /// type with no selected recipe is not filled.
        /// </summary>
        public bool HasFilledRecipeWithInfo(int inType)
        {
            bool hasFilled = false;

            SCUserPoolPartyRecipeInfo recipeInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo().GetSelectedRecipeInfoWithType(inType);

            if (recipeInfo != null)
            {
                int fillCount = recipeInfo.GetFillCount();
                int needCount = recipeInfo.GetNeedCount();

                // Equality, not "at least", is the test; FillRecipeForType sets the fill count to
                // exactly the need count.
                if (fillCount == needCount)
                {
                    hasFilled = true;
                }
            }
            return hasFilled;
        }

        /// <summary>
        /// Plays the pop guide animation on the big icon of the tab for a type; an unknown type
        /// matches no tab and plays nothing.
        /// </summary>
        public void ShowRecipePlaceAnimForRecipeType(int inType)
        {
            PoolPartyRecipePickTab activeTab = null;
            switch(inType)
            {
                case SCDefaults.SC_PP_EVENT_RECIPE_TYPE_APPETIZER:
                {
                    activeTab = m_BottomPanel.m_SelectTabAppetiser;
                }
                break;

                case SCDefaults.SC_PP_EVENT_RECIPE_TYPE_MAIN_COURSE:
                {
                    activeTab = m_BottomPanel.m_SelectTabMainCourse;
                }
                break;

                case SCDefaults.SC_PP_EVENT_RECIPE_TYPE_DESSERT:
                {
                    activeTab = m_BottomPanel.m_SelectTabDessert;
                }
                break;

                case SCDefaults.SC_PP_EVENT_RECIPE_TYPE_BEVERAGE:
                {
                    activeTab = m_BottomPanel.m_SelectTabBeverage;
                }
                break;
            }

            // This runs right after UpdateRecipeBoardForRecipeType has shown the big icon of a
            // filled tab.
            if (activeTab != null)
            {
                AnimationManager.Instance().LoadGuideAnimationForElement(
                    activeTab.m_BigIcon.gameObject, 
                    "guide/attribute_pop",
                    false, 
                    null);
            }
        }

        /// <summary>
        /// Maps a type to its tab and redraws that tab from the type's selected recipe. UpdateTab
        /// does nothing when either is null.
        /// </summary>
        public void UpdateRecipeBoardForRecipeType(int inType)
        {
            PoolPartyRecipePickTab activeTab = null;
            SCUserPoolPartyRecipeInfo recipeInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo().GetSelectedRecipeInfoWithType(inType);
            switch(inType)
            {
                case SCDefaults.SC_PP_EVENT_RECIPE_TYPE_APPETIZER:
                {
                    activeTab = m_BottomPanel.m_SelectTabAppetiser;
                }
                break;

                case SCDefaults.SC_PP_EVENT_RECIPE_TYPE_MAIN_COURSE:
                {
                    activeTab = m_BottomPanel.m_SelectTabMainCourse;
                }
                break;

                case SCDefaults.SC_PP_EVENT_RECIPE_TYPE_DESSERT:
                {
                    activeTab = m_BottomPanel.m_SelectTabDessert;
                }
                break;

                case SCDefaults.SC_PP_EVENT_RECIPE_TYPE_BEVERAGE:
                {
                    activeTab = m_BottomPanel.m_SelectTabBeverage;
                }
                break;
            }

            // An unknown type leaves activeTab null, which makes this call do nothing.
            UpdateTab(activeTab, recipeInfo);
        }

        /// <summary>
        /// Redraws one tab from a recipe. A filled recipe shows only its big icon; otherwise the
        /// small icon shows with an "x" need count, white when enough are cooked and red when
        /// short. Both arguments must be non-null, or nothing changes.
        /// </summary>
        public void UpdateTab(PoolPartyRecipePickTab inTab, SCUserPoolPartyRecipeInfo inRecipeInfo)
        {
            if (inTab != null && inRecipeInfo != null)
            {
                Dictionary<uint,uint> cookedRecipes = SCGameStateManager.Instance.GetCookedRecipes();
                int haveCount = (int)(cookedRecipes.ContainsKey((uint)inRecipeInfo.GetId()) ? cookedRecipes[(uint)inRecipeInfo.GetId()] : 0);
                int needCount = inRecipeInfo.GetNeedCount();
                int fillCount = inRecipeInfo.GetFillCount();

                // The plus icon is hidden in both cases, since the tab now has a recipe.
                inTab.m_PlusIcon.gameObject.SetActive(false);

                Image iconToDisplay = null;

                // When filled, the background, type icon, small icon and count are hidden, so only
                // the big icon is left.
                if (fillCount == needCount)
                {
                    inTab.m_BG.gameObject.SetActive(false);
                    inTab.m_TypeIcon.gameObject.SetActive(false);
                    inTab.m_Icon.gameObject.SetActive(false);
                    inTab.m_QuantityText.gameObject.SetActive(false);

                    iconToDisplay = inTab.m_BigIcon;
                }
                else
                {
                    // When not filled, the big icon is hidden, in case an earlier redraw showed
                    // it.
                    inTab.m_BigIcon.gameObject.SetActive(false);
                    iconToDisplay = inTab.m_Icon;
                }

                SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)inRecipeInfo.GetId());
                SCGameObjectManager.Instance.FillItemForElement(iconToDisplay,
                    gameEntity.GetEntityType(), (int)gameEntity.GetEntityID(), true, null, "gen_texture/");
                iconToDisplay.gameObject.SetActive(true);

                // The style key is picked by the same have/need test as the colour below. Example:
                // have 3, need 10 gives the red key and red text.
                SCTextConfigManager.Instance().ApplyTextToTextComponent(inTab.m_QuantityText, 
                                                                        (haveCount >= needCount) ? "pp_rcp_sel_itm_qty" : "pp_rcp_sel_itm_qty_red", 
                                                                        false);

                if (haveCount >= needCount)
                {
                    if (inTab.m_QuantityText.material != null)
                    {
                        inTab.m_QuantityText.SetTextMaterial("Materials/Recipe_name_FontMat");
                    }
                    else
                    {
                        GameObject_Ext.SetColor(inTab.m_QuantityText, SCDefaults.SC_UI_WHITE_TEXT_FONT_COLOR);
                    }
                }
                else
                {
                    if (inTab.m_QuantityText.material != null)
                    {
                        inTab.m_QuantityText.SetTextMaterial("Materials/UI_Red_FontMat");
                    }
                    else
                    {
                        GameObject_Ext.SetColor(inTab.m_QuantityText, SCDefaults.SC_UI_RED_TEXT_FONT_COLOR);
                    }
                }
                // The count shows how many are needed, not how many are cooked; need 10 gives
                // "x10".
                GameObject_Ext.SetText(inTab.m_QuantityText, string.Format("x{0:n0}", needCount));
            }
        }

        /// <summary>
        /// Looks up game objects of the fixed entity id 10173. If any exist, the game scene plays
        /// its unlock animation on the first one; otherwise nothing happens.
        /// </summary>
        public void LetsStartPartyHoooo()
        {
            List<SCGameObject> gos = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10173);
            if (gos.Count > 0)
            {
                SCGameObject light = gos[0];
                SCUserInterfaceManager.Instance().GetGameScene().ShowObjectUnlockAnimation((int)light.GetObjectID());
            }
        }

        #region Overrides

        /// <summary>
        /// Prepares the dialog each time it is shown. It clears the fill and selection state, binds
        /// this dialog as the list delegate and hides the list, then runs the setup methods in
        /// order. SetupUI must follow SetupHorizontalTabs so saved choices overwrite the
        /// placeholders, and UpdateUIForCurrentState comes last so it can switch straight to the
        /// fill layout.
        /// </summary>
        public override void SetupScene()
        {
            base.SetupScene();

            // On iPhone X the dialog moves up 7 units, and mBackBGGO moves down 7, so the
            // background stays where it was.
            if(SCUtilities.IsDeviceIPhoneX())
            {
                var pos = gameObject.transform.localPosition;
                pos.y += 7f;
                gameObject.transform.localPosition = pos;

                pos = mBackBGGO.transform.localPosition;
                pos.y -= 7f;
                mBackBGGO.transform.localPosition = pos;
            }

            // Clears what a previous opening left behind, including remembered list items that
            // belonged to destroyed cells.
            m_SelectedTab = null;
            mFillRecipeType = 0;
            mDelta = 0.0f;
            mShowingFillAnim = false;
            m_AppetiserListItem = null;
            m_MainCourseListItem = null;
            m_DessertListItem = null;
            m_BeverageListItem = null;

            // Without this binding, the list could not ask this dialog for its size or cells.
            ListHandler listHandler = m_RecipeList.GetComponent<ListHandler>();
            listHandler.ListDelegate = this;
            // The list and BG1 stay hidden until DialogShowComplete runs the slide-in.
            m_RecipeList.SetActive(false);
            m_BG1.gameObject.SetActive(false);

            SetupBottomPanel();
            SetupHorizontalTabs();
            SetupAddSupplies();
            SetupSpecialRecipesPanel();

            SetupUI();
            UpdateUIForCurrentState();

            // On non-iPad screens the party icon returns only at the end of the slide-in, with its
            // pop.
            if (!SCUtilities.IsDeviceIPad())
            {
                m_PartyIcon.gameObject.SetActive(false);
            }

            // Styles the header but leaves its text as it is.
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_HeaderText, "pp_rcp_hd", false);
        }

        /// <summary>
        /// Once a second, in fill state, writes the early bonus time left: the bonus duration minus
        /// the time since the fill started, never below 0. For example, a 3600 s duration with 600
        /// s elapsed shows 3000 s.
        /// </summary>
        public void Update()
        {
            float deltaTime = Time.deltaTime;
            mDelta += deltaTime;

            // The first refresh waits for more than a second after the dialog opens, since mDelta
            // starts at 0.
            if (mDelta > 1.0f)
            {
                mDelta = 0.0f;
                // update the timepanel at every 1 sec
                SCUserPoolPartyInfo poolInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
                int currentState = poolInfo.GetState();
                switch(currentState)
                {
                    case SCDefaults.SC_PP_STATE_RECIPE_FILL:
                    {
                        double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
                        double recipeFillStartTime = poolInfo.GetRecipeFillStartTime();
                        int   recipeFillDuration = poolInfo.GetRecipeFillBonusDuration();
                        double elapsedTime = currentTime - recipeFillStartTime;
                        // If the clock reads earlier than the stored start, the start moves to
                        // now, so the countdown starts over at the full duration.
                        if (elapsedTime < 0)
                        {
                            // if the time has gone backwards lets not allow it
                            elapsedTime = 0.0;
                            poolInfo.SetRecipeFillStartTime(currentTime);
                        }

                        // Once the bonus time has passed, it stays at 0.
                        double timeLeftForEarlyBonus = recipeFillDuration - elapsedTime;
                        if (timeLeftForEarlyBonus < 0)
                        {
                            timeLeftForEarlyBonus = 0;
                        }
                        GameObject_Ext.SetText(m_BottomPanel.m_EarlyBonusTimeText, SCUtilities.GetShortStringForTime(timeLeftForEarlyBonus, false));
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Confirm moves the party from pick to fill state and rebuilds the layout at once through
        /// UpdateUIForCurrentState.
        /// </summary>
        public void OnConfirmButtonClick(Button inButton)
        {
            SCAudioManager.SC_PLAY_SFX ("tap");
            // The state must change before UpdateUIForCurrentState, which only acts in fill state.
            SCPoolPartyManager.Instance.SetPartyState(SCDefaults.SC_PP_STATE_RECIPE_FILL);
            UpdateUIForCurrentState();
        }

        /// <summary>
        /// Start lets the tutorial handle the tap first. If the tutorial does not, it starts the
        /// party, plays the unlock animation and closes the dialog.
        /// </summary>
        public void OnStartButtonClick(Button inButton)
        {
            SCAudioManager.SC_PLAY_SFX ("tap");

            bool handled = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback( SCDefaults.SC_TUTORIAL_TARGET_ELEMENT_ID_POOL_PARTY_RECIPE_FILL_START_PARTY_BUTTON );

            // A tap the tutorial handles does nothing else here.
            if (!handled)
            {
                SCPoolPartyManager.Instance.StartParty();

                LetsStartPartyHoooo();

                CloseDialog();
            }
        }

        /// <summary>
        /// Close lets the tutorial handle the tap first, and closes only if no fill animation is
        /// running. Closing mid-fill would leave the badge and its fade callback without the
        /// dialog.
        /// </summary>
        public void OnCloseButtonClick(Button inButton)
        {
            SCAudioManager.SC_PLAY_SFX("tap");

            bool handled = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback( SCDefaults.SC_TUTORIAL_TARGET_ELEMENT_ID_POOL_PARTY_RECIPE_FILL_CLOSE_BUTTON );

            if (!handled && !mShowingFillAnim)
            {
                CloseDialog();
            }
        }

        /// <summary>
        /// Tab taps do two jobs. In fill state they fill the tab's type, unless a fill animation is
        /// running. Otherwise they select the tab, which reloads the list with that type; tapping
        /// the tab that is already selected does nothing. The other three tab handlers work the
        /// same way.
        /// </summary>
        public void OnSelectTabAppetiserClick(Button inButton)
        {
            SCAudioManager.SC_PLAY_SFX ("tap");

            bool handled = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback( SCDefaults.SC_TUTORIAL_TARGET_ELEMENT_ID_POOL_PARTY_RECIPE_FILL_SELECT_TAB_APPETIZER_BUTTON );

            if (!handled)
            {
                // The state is read on every tap, since Confirm can change it while the dialog is
                // open.
                if (SCUserDetailsManager.Instance.GetPoolPartyInfo().GetState() == SCDefaults.SC_PP_STATE_RECIPE_FILL)
                {
                    // Index 0
                    if (!mShowingFillAnim)
                    {
                        FillRecipeForType(SCDefaults.SC_PP_EVENT_RECIPE_TYPE_APPETIZER);
                    }
                }
                else
                {
                    // Skipping SelectTab for the tab already selected avoids reloading the list
                    // again.
                    if (m_SelectedTab != m_BottomPanel.m_SelectTabAppetiser)
                    {
                        SelectTab(m_BottomPanel.m_SelectTabAppetiser);
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as the appetiser tab, for the main course type and its own tutorial target.
        /// </summary>
        public void OnSelectTabMainCourseClick(Button inButton)
        {
            SCAudioManager.SC_PLAY_SFX ("tap");

            bool handled = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback( SCDefaults.SC_TUTORIAL_TARGET_ELEMENT_ID_POOL_PARTY_RECIPE_FILL_SELECT_TAB_MAIN_COURSE_BUTTON );

            if (!handled)
            {
                if (SCUserDetailsManager.Instance.GetPoolPartyInfo().GetState() == SCDefaults.SC_PP_STATE_RECIPE_FILL)
                {
                    // Index 1
                    if (!mShowingFillAnim)
                    {
                        FillRecipeForType(SCDefaults.SC_PP_EVENT_RECIPE_TYPE_MAIN_COURSE);
                    }
                }
                else
                {
                    if (m_SelectedTab != m_BottomPanel.m_SelectTabMainCourse)
                    {
                        SelectTab(m_BottomPanel.m_SelectTabMainCourse);
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as the appetiser tab, for the dessert type and its own tutorial target.
        /// </summary>
        public void OnSelectTabDessertClick(Button inButton)
        {
            SCAudioManager.SC_PLAY_SFX ("tap");

            bool handled = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback( SCDefaults.SC_TUTORIAL_TARGET_ELEMENT_ID_POOL_PARTY_RECIPE_FILL_SELECT_TAB_DESSERT_BUTTON );

            if (!handled)
            {
                if (SCUserDetailsManager.Instance.GetPoolPartyInfo().GetState() == SCDefaults.SC_PP_STATE_RECIPE_FILL)
                {
                    // Index 2
                    if (!mShowingFillAnim)
                    {
                        FillRecipeForType(SCDefaults.SC_PP_EVENT_RECIPE_TYPE_DESSERT);
                    }
                }
                else
                {
                    if (m_SelectedTab != m_BottomPanel.m_SelectTabDessert)
                    {
                        SelectTab(m_BottomPanel.m_SelectTabDessert);
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as the appetiser tab, for the beverage type and its own tutorial target.
        /// </summary>
        public void OnSelectTabBeverageClick(Button inButton)
        {
            SCAudioManager.SC_PLAY_SFX ("tap");

            bool handled = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback( SCDefaults.SC_TUTORIAL_TARGET_ELEMENT_ID_POOL_PARTY_RECIPE_FILL_SELECT_TAB_BEVERAGE_BUTTON );

            if (!handled)
            {
                if (SCUserDetailsManager.Instance.GetPoolPartyInfo().GetState() == SCDefaults.SC_PP_STATE_RECIPE_FILL)
                {
                    // Index 3
                    if (!mShowingFillAnim)
                    {
                        FillRecipeForType(SCDefaults.SC_PP_EVENT_RECIPE_TYPE_BEVERAGE);
                    }
                }
                else
                {
                    if (m_SelectedTab != m_BottomPanel.m_SelectTabBeverage)
                    {
                        SelectTab(m_BottomPanel.m_SelectTabBeverage);
                    }
                }
            }
        }

        /// <summary>
        /// Fills the type whose add-supply panel was tapped, unless a fill animation is running. A
        /// panel that matches none of the four does nothing.
        /// </summary>
        public void OnAddSupplyButtonClick(PoolPartyRecipePickAddSupplyPanel inPanel)
        {
            SCAudioManager.SC_PLAY_SFX("tap");

            if (!mShowingFillAnim)
            {
                // The panel is matched by reference against the four fields.
                if (inPanel == m_AddSupplyAppetiser)
                {
                    FillRecipeForType(SCDefaults.SC_PP_EVENT_RECIPE_TYPE_APPETIZER);
                }
                else if (inPanel == m_AddSupplyMainCourse)
                {
                    FillRecipeForType(SCDefaults.SC_PP_EVENT_RECIPE_TYPE_MAIN_COURSE);
                }
                else if (inPanel == m_AddSupplyDessert)
                {
                    FillRecipeForType(SCDefaults.SC_PP_EVENT_RECIPE_TYPE_DESSERT);
                }
                else if (inPanel == m_AddSupplyBeverage)
                {
                    FillRecipeForType(SCDefaults.SC_PP_EVENT_RECIPE_TYPE_BEVERAGE);
                }
            }
        }

        /// <summary>
        /// Picks a recipe for the selected tab's type. It swaps the remembered list item for that
        /// type, unhighlights the old item and sets its recipe to 0, sets the new recipe to 1 and
        /// highlights it, redraws the tab, and checks whether Confirm can turn on.
        /// </summary>
        public void OnListItemClick(PoolPartyRecipePickListItem inListItem)
        {
            SCAudioManager.SC_PLAY_SFX ("tap");

            if (inListItem != null)
            {
                PoolPartyRecipePickListItem activeListItem = null;
                PoolPartyRecipePickTab activeTab = null;
                // The old item is read before the slot is overwritten; tapping the same item again
                // still clears and then reselects it.
                if (m_SelectedTab == m_BottomPanel.m_SelectTabAppetiser)
                {
                    activeListItem = m_AppetiserListItem;
                    activeTab = m_BottomPanel.m_SelectTabAppetiser;
                    m_AppetiserListItem = inListItem;
                }
                else if (m_SelectedTab == m_BottomPanel.m_SelectTabMainCourse)
                {
                    activeListItem = m_MainCourseListItem;
                    activeTab = m_BottomPanel.m_SelectTabMainCourse;
                    m_MainCourseListItem = inListItem;
                }
                else if (m_SelectedTab == m_BottomPanel.m_SelectTabDessert)
                {
                    activeListItem = m_DessertListItem;
                    activeTab = m_BottomPanel.m_SelectTabDessert;
                    m_DessertListItem = inListItem;
                }
                else if (m_SelectedTab == m_BottomPanel.m_SelectTabBeverage)
                {
                    activeListItem = m_BeverageListItem;
                    activeTab = m_BottomPanel.m_SelectTabBeverage;
                    m_BeverageListItem = inListItem;
                }

                // The old item may be null, for example when no recipe of this type had been
                // selected yet.
                if (activeListItem != null)
                {
                    activeListItem.m_Bg.gameObject.SetActive(false);
                    SCUserPoolPartyRecipeInfo oldRecipeInfo = activeListItem.m_RecipeInfo;
                    if (oldRecipeInfo != null)
                    {
                        oldRecipeInfo.SetSelected(0);
                    }
                }

                SCUserPoolPartyRecipeInfo recipeInfo = inListItem.m_RecipeInfo;
                // The recipe is marked selected even when no tab matched; activeTab is then null
                // and UpdateTab does nothing.
                recipeInfo.SetSelected(1);

                inListItem.m_Bg.gameObject.SetActive(true);
                UpdateTab(activeTab, recipeInfo);
                // Confirm is checked after every pick, but never turned off here.
                UpdatePickControl();
            }
        }

        /// <summary>
        /// Once the dialog has finished appearing, the recipe pick tutorial gets its chance. In
        /// pick state, the list slides in only when that tutorial is not showing, and the appetiser
        /// tab is selected either way.
        /// </summary>
        public override void DialogShowComplete(object inObject)
        {
            base.DialogShowComplete(inObject);

            SCTutorialManager.Instance().GetTutorialHandler().ShowRecipePickTutorial();

            SCUserPoolPartyInfo poolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
            switch(poolPartyInfo.GetState())
            {
                case SCDefaults.SC_PP_STATE_RECIPE_PICK:
                {
                    if (!SCTutorialManager.Instance().GetTutorialHandler().IsShowingRecipePickTutorial())
                    {
                        ShowRecipeListSlideAnimation();
                    }
                    // SelectTab reloads the list, so the grid shows appetisers whether or not it
                    // has slid in yet.
                    SelectTab(m_BottomPanel.m_SelectTabAppetiser);
                }
                break;
            }
        }

        #endregion

        #region ListDelegate

        /// <summary>
        /// Reports the grid size as (columns, rows) and, on the way, reloads mRecipeInfos for the
        /// selected tab's type. Rows round up: 5 recipes give (2, 3), 4 give (2, 2), none give (2,
        /// 0).
        /// </summary>
        public Vector2 RecipeListElementItemOrder(GameObject list)
        {
            Vector2 itemInfo = Vector2.zero;

            SCUserPoolPartyInfo poolInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();

            if (m_SelectedTab == m_BottomPanel.m_SelectTabAppetiser)
            {
                mRecipeInfos = poolInfo.GetRecipeInfosWithType(SCDefaults.SC_PP_EVENT_RECIPE_TYPE_APPETIZER);
            }
            else if (m_SelectedTab == m_BottomPanel.m_SelectTabMainCourse)
            {
                mRecipeInfos = poolInfo.GetRecipeInfosWithType(SCDefaults.SC_PP_EVENT_RECIPE_TYPE_MAIN_COURSE);
            }
            else if (m_SelectedTab == m_BottomPanel.m_SelectTabDessert)
            {
                mRecipeInfos = poolInfo.GetRecipeInfosWithType(SCDefaults.SC_PP_EVENT_RECIPE_TYPE_DESSERT);
            }
            else if (m_SelectedTab == m_BottomPanel.m_SelectTabBeverage)
            {
                mRecipeInfos = poolInfo.GetRecipeInfosWithType(SCDefaults.SC_PP_EVENT_RECIPE_TYPE_BEVERAGE);
            }
            else if(mRecipeInfos != null)
            {
                // With no tab selected, the list is emptied, so RecipeListElementItemAtIndex
                // builds no cells.
                mRecipeInfos.Clear();
            }

            if (mRecipeInfos != null)
            {
                // (count + 1) / 2 is integer division, which rounds an odd count up to one more
                // row.
                itemInfo = new Vector2(2, (mRecipeInfos.Count + 1) / 2);
            }

            return itemInfo;
        }

        /// <summary>
        /// Builds the cell at column x, row y from mRecipeInfos as last loaded by
        /// RecipeListElementItemOrder. It shows the recipe icon, localized name, cooked count (red
        /// when short), need count, and the highlight for the selected recipe, and it hooks up the
        /// tap handler.
        /// </summary>
        public GameObject RecipeListElementItemAtIndex(GameObject list, int x, int y)
        {
            GameObject go = null;
            // Cells fill row by row: (0,0) is index 0, (1,0) is 1, (0,1) is 2.
            int index = x + (y*2);

            // An odd count leaves the last row's right cell past the end; with 5 recipes, (1,2)
            // gives index 5, and the method returns null.
            if (0 <= index && index < mRecipeInfos.Count)            
            {
                go = GameObject.Instantiate( m_RecipeListItemPrefab ) as GameObject;                
                PoolPartyRecipePickListItem recipeListItem = go.GetComponent<PoolPartyRecipePickListItem>();
                SCUserPoolPartyRecipeInfo recipeInfo = mRecipeInfos[index];
                SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)recipeInfo.GetId());

                recipeListItem.m_RecipeInfo = recipeInfo;

                Dictionary<uint,uint> cookedRecipes = SCGameStateManager.Instance.GetCookedRecipes();
                int haveCount = (int)(cookedRecipes.ContainsKey((uint)recipeInfo.GetId()) ? cookedRecipes[(uint)recipeInfo.GetId()] : 0);
                int needCount = recipeInfo.GetNeedCount();

                SCGameObjectManager.Instance.FillItemForElement(recipeListItem.m_Icon, 
                    gameEntity.GetEntityType(), (int)gameEntity.GetEntityID(), true, null, "gen_texture/");

                SCTextConfigManager.Instance().ApplyTextToTextComponent(recipeListItem.m_NameText, "pp_rcp_itm_nme", false);
                GameObject_Ext.SetText(recipeListItem.m_NameText, CLocalizationManager.Instance().GetLocalizedStringForKey(
                                                                gameEntity.GetEntityName(), string.Empty));

                // Same have-versus-need test as in UpdateTab: have 3, need 10 picks the red style,
                // and the colour set below matches it.
                if (haveCount >= needCount)
                {
                    SCTextConfigManager.Instance().ApplyTextToTextComponent(recipeListItem.m_HaveText, "pp_rcp_itm_hve");
                }
                else
                {
                    SCTextConfigManager.Instance().ApplyTextToTextComponent(recipeListItem.m_HaveText, "pp_rcp_itm_hve_red");
                }

                recipeListItem.m_HaveText.color = UIUtilities.ConvertToUnityFontColor(haveCount >= needCount ? SCDefaults.SC_UI_BLACK_TEXT_FONT_COLOR : SCDefaults.SC_UI_RED_TEXT_FONT_COLOR);

                GameObject_Ext.SetText(recipeListItem.m_HaveText, string.Format("{0:n0}", haveCount));
                
                SCTextConfigManager.Instance().ApplyTextToTextComponent(recipeListItem.m_NeedText, "pp_rcp_itm_ned");
                recipeListItem.m_NeedText.color = UIUtilities.ConvertToUnityFontColor(SCDefaults.SC_UI_BLACK_TEXT_FONT_COLOR);
                GameObject_Ext.SetText(recipeListItem.m_NeedText, string.Format("/{0:n0}", needCount));

                // A selected recipe's cell becomes the remembered item for its tab, since each
                // reload builds new cells and the old references no longer point at shown items.
                if (recipeInfo.IsSelected() > 0)
                {
                    recipeListItem.m_Bg.gameObject.SetActive(true);
                    if (m_SelectedTab == m_BottomPanel.m_SelectTabAppetiser)
                    {
                        m_AppetiserListItem = recipeListItem;
                    }
                    else if (m_SelectedTab == m_BottomPanel.m_SelectTabMainCourse)
                    {
                        m_MainCourseListItem = recipeListItem;
                    }
                    else if (m_SelectedTab == m_BottomPanel.m_SelectTabDessert)
                    {
                        m_DessertListItem = recipeListItem;
                    }
                    else if (m_SelectedTab == m_BottomPanel.m_SelectTabBeverage)
                    {
                        m_BeverageListItem = recipeListItem;
                    }
                    else
                    {
                        // With no tab selected, a selected recipe is still not highlighted.
                        recipeListItem.m_Bg.gameObject.SetActive(false);
                    }
                }
                else
                {
                    recipeListItem.m_Bg.gameObject.SetActive(false);
                }

                // The lambda captures this cell's component, so each cell reports itself to
                // OnListItemClick.
                go.GetComponent<Button>().onClick.AddListener( () => {
                    OnListItemClick(recipeListItem);
                });
            }

            return go;
        }

        /// <summary>
        /// ListDelegate entry point for the grid size; it passes straight to
        /// RecipeListElementItemOrder.
        /// </summary>
        public Vector2 ListItemOrder(GameObject list) 
        {
            return RecipeListElementItemOrder(list);
        }
        
        /// <summary>
        /// ListDelegate entry point for one cell; it passes straight to
        /// RecipeListElementItemAtIndex.
        /// </summary>
        public GameObject ListItemAtIndex(GameObject list, int x, int y) 
        {
            return RecipeListElementItemAtIndex(list, x, y);
        }

        #endregion

        /// <summary>
        /// Dims the previous tab, brightens the new one and reloads the list, so the grid shows the
        /// new tab's type. Passing null only dims the old tab and leaves the list as it is.
        /// </summary>
        public void SelectTab( PoolPartyRecipePickTab inTab )
        {
            // Dimming comes before the field is overwritten; otherwise the old tab would stay
            // bright.
            if (m_SelectedTab != null)
            {
                GameObject_Ext.SetAlpha(m_SelectedTab.gameObject, SC_PP_TAB_ALPHA);
            }
            m_SelectedTab = inTab;
            if (m_SelectedTab != null)
            {
                GameObject_Ext.SetAlpha(m_SelectedTab.gameObject, 1.0f);
                ListHandler handler = m_RecipeList.GetComponent<ListHandler>();
                // Reload runs after m_SelectedTab changes, because RecipeListElementItemOrder
                // reads it to pick the type.
                handler.Reload();
            }
        }
        
        #region Private Methods

        /// <summary>
        /// Matches Confirm's label colour to whether the button can be tapped: brown when it can,
        /// light white when it cannot. Callers must set interactable first.
        /// </summary>
        private void UpdateConfirmBtnTextColor() 
        {
            if (m_BottomPanel.m_ConfirmButton.IsInteractable()) 
            {
                m_BottomPanel.m_ConfirmButtonText.color = UIUtilities.ConvertToUnityFontColor(SCDefaults.SC_UI_BROWN_TEXT_FONT_COLOR);
            } 
            else 
            {
                m_BottomPanel.m_ConfirmButtonText.color = UIUtilities.ConvertToUnityFontColor(SCDefaults.SC_UI_LIGHT_WHITE_TEXT_FONT_COLOR);
            }
        }

        #endregion
        
    }
}

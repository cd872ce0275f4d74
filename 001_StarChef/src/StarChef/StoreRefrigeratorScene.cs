/*
 * Shows the ingredients held in the refrigerator as three tabbed two-column grids, one for milk
 * products, one for meats and one for grocery and spice items, and lets the player pick one to
 * remove when storage cannot be upgraded. LoadListData sorts the game state's refrigerator counts
 * into three ID lists. SetupLists then reads those lists to choose the opening tab and binds each
 * ListHandler to this scene, so ListItemOrder and ListItemAtIndex size and fill the grids from the
 * same lists. Each tab keeps one selected item ID that drives the disabled cell,
 * m_SelectedItemIcon and the removal flow, and ItemRemoved prunes exhausted IDs. Pointer events
 * arrive as numbered commands through SelectedObject and separate a tap from a 0.4 second hold
 * that opens an info panel.
 */
using System;
using System.Collections.Generic;
using StarChef;
using UnityEngine.UI;
using UnityEngine;

namespace StarChef
{
    /// <summary>
    /// Acts as the data source for all three grids (ListDelegate), receives pointer commands from
    /// list cells (SelectableViewDelegate) and hears when a drag ends (ListViewDragDelegate).
    /// </summary>
    public class StoreRefrigeratorScene : StorageScene, ListDelegate, SelectableViewDelegate, ListViewDragDelegate
    {
        /// <summary>
        /// Each toggle is paired with the ListHandler of the same name below; the active tab's
        /// toggle is kept non-interactable so it cannot be switched off by tapping it again.
        /// </summary>
        public Toggle m_DairyTab;
        public Toggle m_MeatStoreTab;
        public Toggle m_SupermarketTab;

        public ListHandler m_DairyList;
        public ListHandler m_MeatStoreList;
        public ListHandler m_SupermarketList;

        public Image m_SelectedItemIcon;

        /// <summary>
        /// Selected item ID per tab, where 0 means nothing is selected; ListItemAtIndex sets it to
        /// the first item it builds for that list, a click replaces it, and ItemRemoved resets it
        /// to 0 once that item runs out.
        /// </summary>
        private int m_DairyListItemId = 0;
        private int m_MeatStoreListItemId = 0;
        private int m_SupermarketListItemId = 0;

        /// <summary>
        /// Tab1 is the dairy grid, Tab2 the meat grid and Tab3 the supermarket grid throughout this
        /// class.
        /// </summary>
        private SCStoreSceneHeaderTags mCurrentTab = SCStoreSceneHeaderTags.eSCStorageStoreTab1;
        /// <summary>
        /// Ingredient IDs shown in each tab, rebuilt by LoadListData; SetupCurrentTab, the grid
        /// sizing, the capacity sum and removal all read from these lists.
        /// </summary>
        private List<int> mRefrigeratorDairyIDList = new List<int>();
        private List<int> mRefrigeratorMeatStoreIDList = new List<int>();
        private List<int> mRefrigeratorSuperMarketIDList = new List<int>();

        /// <summary>
        /// After the base setup, hides the selected-item icon whenever the base class's
        /// m_EmptyButton is inactive.
        /// </summary>
        public override void SetupScene(bool inShouldAutomaticallyShowAllViews = false)
        {
            base.SetupScene(inShouldAutomaticallyShowAllViews);
            if (m_SelectedItemIcon != null && !m_EmptyButton.gameObject.activeSelf)
            {
                m_SelectedItemIcon.gameObject.SetActive(false);
            }
        }

        protected override void SetupTabs()
        {
#region Setup Tabs

            // The lambda ignores the new bool because OnTabValueChanged reads inTab.isOn itself,
            // so one handler covers both switching on and switching off.
            m_DairyTab.onValueChanged.AddListener((value) =>
            {
                OnTabValueChanged(m_DairyTab);
            });

            m_MeatStoreTab.onValueChanged.AddListener((value) =>
            {
                OnTabValueChanged(m_MeatStoreTab);
            });

            m_SupermarketTab.onValueChanged.AddListener((value) =>
            {
                OnTabValueChanged(m_SupermarketTab);
            });

#endregion
        }

        /// <summary>
        /// Clearing first lets this run again without duplicating IDs; list order follows the
        /// dictionary's enumeration order.
        /// </summary>
        protected override void LoadListData()
        {
            mRefrigeratorDairyIDList.Clear();
            mRefrigeratorMeatStoreIDList.Clear();
            mRefrigeratorSuperMarketIDList.Clear();

            Dictionary<uint, uint> availableRefrigeratorIngredients = SCGameStateManager.Instance.GetAvailableRefrigeratorIngredients();
            foreach (var kvp in availableRefrigeratorIngredients)
            {
                // Skips entries with an ID of 0 and ingredients whose stored count is 0, so empty
                // stock never gets a cell.
                if (kvp.Key == 0 || kvp.Value == 0)
                {
                    continue;
                }
                // IDs with no known entity are dropped instead of shown.
                SCGameEntity entity = SCGameEntityManager.Instance.GetGameEntity(kvp.Key);
                if (entity == null)
                {
                    continue;
                }
                // Grocery and spices share the supermarket tab; any other subtype appears in no
                // tab and is not counted by GetCurrentStorageCapacity.
                int subType = (int) entity.GetEntitySubType();
                if (subType == (int) SCIngredientSubTypes.eSCIngredientTypeMilkProducts)
                {
                    mRefrigeratorDairyIDList.Add((int) kvp.Key);
                }
                else if (subType == (int) SCIngredientSubTypes.eSCIngredientTypeMeats)
                {
                    mRefrigeratorMeatStoreIDList.Add((int) kvp.Key);
                }
                else if (subType == (int)SCIngredientSubTypes.eSCIngredientTypeGrocery || subType == (int)SCIngredientSubTypes.eSCIngredientTypeSpices)
                {
                    mRefrigeratorSuperMarketIDList.Add((int) kvp.Key);
                }
            }
        }

        /// <summary>
        /// Each present list gets this scene as its delegate before Reload, so the rebuilt grid
        /// draws on the ID lists filled by LoadListData.
        /// </summary>
        protected override void SetupLists()
        {
            // Must run before the three blocks, because each block compares its tab with
            // mCurrentTab to decide visibility and toggle state.
            SetupCurrentTab();
            #region Setup List.
            if (m_DairyList != null)
            {
                m_DairyList.ListDelegate = this;
                m_DairyList.Reload();
                bool activeTab = mCurrentTab == SCStoreSceneHeaderTags.eSCStorageStoreTab1;
                m_DairyList.gameObject.SetActive(activeTab);
                // The shown tab's toggle is turned on and locked, and the others are turned off
                // and left clickable, which matches the interactable = !isOn rule in
                // OnTabValueChanged.
                m_DairyTab.interactable = !activeTab;
                m_DairyTab.isOn = activeTab;

                // The drag handler reports drags on this grid back to the scene, where OnEndDrag
                // restores scrolling after a hold.
                ListViewDragHandler dragHandler = m_DairyList.gameObject.AddComponent<ListViewDragHandler>();
                dragHandler.SetDelegate(this);
            }

            if (m_MeatStoreList != null)
            {
                m_MeatStoreList.ListDelegate = this;
                m_MeatStoreList.Reload();
                bool activeTab = mCurrentTab == SCStoreSceneHeaderTags.eSCStorageStoreTab2;
                m_MeatStoreList.gameObject.SetActive(activeTab);
                m_MeatStoreTab.interactable = !activeTab;
                m_MeatStoreTab.isOn = activeTab;

                ListViewDragHandler dragHandler = m_MeatStoreList.gameObject.AddComponent<ListViewDragHandler>();
                dragHandler.SetDelegate(this);
            }

            if (m_SupermarketList != null)
            {
                m_SupermarketList.ListDelegate = this;
                m_SupermarketList.Reload();
                bool activeTab = mCurrentTab == SCStoreSceneHeaderTags.eSCStorageStoreTab3;
                m_SupermarketList.gameObject.SetActive(activeTab);
                m_SupermarketTab.interactable = !activeTab;
                m_SupermarketTab.isOn = activeTab;

                ListViewDragHandler dragHandler = m_SupermarketList.gameObject.AddComponent<ListViewDragHandler>();
                dragHandler.SetDelegate(this);
            }
            #endregion
        }

        /// <summary>
        /// The selected-item icon is refreshed only while removal is allowed; otherwise it keeps
        /// whatever state it had.
        /// </summary>
        public override void UpdateUI()
        {
            base.UpdateUI();

            if (CanRemoveItem())
            {
                ShowSelectedItem();
            }
        }

        #region Handle Tabs

        /// <summary>
        /// Opens on the first non-empty tab, checked in the order dairy, meat, supermarket. For
        /// example, with no dairy and two meats it picks Tab2, and when all three lists are empty
        /// it falls back to Tab1.
        /// </summary>
        private void SetupCurrentTab()
        {
            // default is eSCStorageStoreTab1
            if (mRefrigeratorDairyIDList.Count > 0)
            {
                mCurrentTab = SCStoreSceneHeaderTags.eSCStorageStoreTab1;
            }
            else if (mRefrigeratorMeatStoreIDList.Count > 0)
            {
                mCurrentTab = SCStoreSceneHeaderTags.eSCStorageStoreTab2;
            }
            else if (mRefrigeratorSuperMarketIDList.Count > 0)
            {
                mCurrentTab = SCStoreSceneHeaderTags.eSCStorageStoreTab3;
            }
            else
            {
                mCurrentTab = SCStoreSceneHeaderTags.eSCStorageStoreTab1;
            }
        }

        /// <summary>
        /// True only when the current tab is one of the three and its ID list has no entries; any
        /// other tab value gives false.
        /// </summary>
        public bool IsCurrentTabHasEmptyList()
        {
            bool result = false;
            if (mCurrentTab == SCStoreSceneHeaderTags.eSCStorageStoreTab1 && mRefrigeratorDairyIDList.Count == 0)
            {
                result = true;
            }
            else if (mCurrentTab == SCStoreSceneHeaderTags.eSCStorageStoreTab2 && mRefrigeratorMeatStoreIDList.Count == 0)
            {
                result = true;
            }
            else if (mCurrentTab == SCStoreSceneHeaderTags.eSCStorageStoreTab3 && mRefrigeratorSuperMarketIDList.Count == 0)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Shows the grid for the entered tab; values other than the three tabs are ignored.
        /// </summary>
        public void OnEnterTab(SCStoreSceneHeaderTags inTab)
        {
            switch (inTab)
            {
                case SCStoreSceneHeaderTags.eSCStorageStoreTab1:
                    m_DairyList.gameObject.SetActive(true);
                    break;

                case SCStoreSceneHeaderTags.eSCStorageStoreTab2:
                    m_MeatStoreList.gameObject.SetActive(true);
                    break;

                case SCStoreSceneHeaderTags.eSCStorageStoreTab3:
                    m_SupermarketList.gameObject.SetActive(true);
                    break;
            }
        }

        /// <summary>
        /// Hides the grid for the tab being left; values other than the three tabs are ignored.
        /// </summary>
        public void OnExitTab(SCStoreSceneHeaderTags inTab)
        {
            switch (inTab)
            {
                case SCStoreSceneHeaderTags.eSCStorageStoreTab1:
                    m_DairyList.gameObject.SetActive(false);
                    break;

                case SCStoreSceneHeaderTags.eSCStorageStoreTab2:
                    m_MeatStoreList.gameObject.SetActive(false);
                    break;

                case SCStoreSceneHeaderTags.eSCStorageStoreTab3:
                    m_SupermarketList.gameObject.SetActive(false);
                    break;
            }
        }
        /// <summary>
        /// Called for a toggle turning both on and off, so one tab change can mean an exit for one
        /// toggle and an enter for another.
        /// </summary>
        public void OnTabValueChanged(Toggle inTab)
        {
            // Tab1 is only the default for a toggle that matches none of the three fields.
            SCStoreSceneHeaderTags tagValue = SCStoreSceneHeaderTags.eSCStorageStoreTab1;
            // A toggle that is on becomes non-interactable, and one that turns off becomes
            // clickable again.
            inTab.interactable = !inTab.isOn;

            if (m_DairyTab == inTab)
            {
                tagValue = SCStoreSceneHeaderTags.eSCStorageStoreTab1;
            }
            else if (m_MeatStoreTab == inTab)
            {
                tagValue = SCStoreSceneHeaderTags.eSCStorageStoreTab2;
            }
            else if (m_SupermarketTab == inTab)
            {
                tagValue = SCStoreSceneHeaderTags.eSCStorageStoreTab3;
            }

            // Only the toggle that turns on plays the tap sound and moves mCurrentTab, and this
            // happens before UpdateUI so the selected icon shows the new tab's selection.
            if (inTab.isOn)
            {
                SCAudioManager.SC_PLAY_SFX("tap");
                mCurrentTab = tagValue;
                OnEnterTab(tagValue);
                UpdateUI();
            }
            else
            {
                OnExitTab(tagValue);
            }
        }
#endregion
        /// <summary>
        /// Sums the stored counts of every ingredient listed in the three tabs, using a fresh copy
        /// of the refrigerator dictionary. For example, dairy {5: 3} and meat {9: 2} give 5. Every
        /// listed ID must still be a key, because the indexer is used without a check.
        /// </summary>
        public override uint GetCurrentStorageCapacity()
        {
            uint result = 0;
            Dictionary<uint, uint> availableRefrigeratorIngredients = SCGameStateManager.Instance.GetAvailableRefrigeratorIngredients();

            foreach (int itemId in mRefrigeratorDairyIDList)
            {
                result += availableRefrigeratorIngredients[(uint)itemId];
            }

            foreach (int itemId in mRefrigeratorMeatStoreIDList)
            {
                result += availableRefrigeratorIngredients[(uint)itemId];
            }

            foreach (int itemId in mRefrigeratorSuperMarketIDList)
            {
                result += availableRefrigeratorIngredients[(uint)itemId];
            }

            return result;
        }

        /// <summary>
        /// Returns (2, rows) for a two-column grid with at least 8 slots, so empty slots pad short
        /// lists. The slot count is the list size when it is over 8, otherwise 8, and rows = (slots
        /// + 1) / 2 in unsigned integer math. So 3 items give 4 rows, and 11 items give 12 / 2 = 6
        /// rows with one empty slot. A list that matches none of the grids also gets 4 rows.
        /// </summary>
        public Vector2 ListItemOrder(GameObject list)
        {
            Vector2 temp = Vector2.zero;

            // display empty item slots.
            uint columns = 8;

            if (list == m_DairyList.gameObject)
            {
                columns = (uint) (mRefrigeratorDairyIDList.Count > 8 ? mRefrigeratorDairyIDList.Count : (int) columns);
            }
            else if (list == m_MeatStoreList.gameObject)
            {
                columns = (uint) (mRefrigeratorMeatStoreIDList.Count > 8 ? mRefrigeratorMeatStoreIDList.Count : (int) columns);
            }
            else if (list == m_SupermarketList.gameObject)
            {
                columns = (uint)(mRefrigeratorSuperMarketIDList.Count > 8 ? mRefrigeratorSuperMarketIDList.Count : (int) columns);
            }

            temp = new Vector2(2, (float) ((columns + 1) / 2));
            return temp;
        }

        /// <summary>
        /// Converts the cell position to a list index for the two-wide grid, so x = 1, y = 3 gives
        /// index 7. Cells past the end of the list are still built but get no ItemId or click
        /// listener, which leaves them as empty slots.
        /// </summary>
        public GameObject ListItemAtIndex(GameObject list, int x, int y)
        {
            int index = x + y * 2;

            GameObject itemObject = Instantiate<GameObject>(m_ListItemPrefab);
            StoreListItem listItem = itemObject.GetComponent<StoreListItem>();
            listItem.SetDelegate(this);

            if (list == m_DairyList.gameObject)
            {
                if (index < mRefrigeratorDairyIDList.Count)
                {
                    listItem.ItemId = mRefrigeratorDairyIDList[index];
                    // While removal is allowed, the first item built for a tab with no selection
                    // becomes its selection, and the selected cell is marked by disabling its
                    // background button.
                    if (CanRemoveItem())
                    {
                        if (m_DairyListItemId == 0)
                        {
                            m_DairyListItemId = listItem.ItemId;
                        }

                        if (listItem.ItemId == m_DairyListItemId)
                        {
                            listItem.m_Bg.interactable = false;
                        }
                    }

                    // The closure holds this cell, so a background click selects exactly the item
                    // it shows.
                    listItem.m_Bg.onClick.AddListener(() =>
                    {
                        OnDairyListItemClick(listItem);
                    });
                }
            }
            else if (list == m_MeatStoreList.gameObject)
            {
                if (index < mRefrigeratorMeatStoreIDList.Count)
                {
                    listItem.ItemId = mRefrigeratorMeatStoreIDList[index];

                    if (CanRemoveItem())
                    {
                        if (m_MeatStoreListItemId == 0)
                        {
                            m_MeatStoreListItemId = listItem.ItemId;
                        }

                        if (listItem.ItemId == m_MeatStoreListItemId)
                        {
                            listItem.m_Bg.interactable = false;
                        }
                    }

                    listItem.m_Bg.onClick.AddListener(() =>
                    {
                        OnMeatStoreListItemClick(listItem);
                    });
                }
            }
            else if (list == m_SupermarketList.gameObject)
            {
                if (index < mRefrigeratorSuperMarketIDList.Count)
                {
                    listItem.ItemId = mRefrigeratorSuperMarketIDList[index];
                    if (CanRemoveItem())
                    {
                        if (m_SupermarketListItemId == 0)
                        {
                            m_SupermarketListItemId = listItem.ItemId;
                        }

                        if (listItem.ItemId == m_SupermarketListItemId)
                        {
                            listItem.m_Bg.interactable = false;
                        }
                    }

                    listItem.m_Bg.onClick.AddListener(() =>
                    {
                        OnSupermarketListItemClick(listItem);
                    });
                }
            }

            // Setup and UpdateItem run for every cell, empty slots included, before ItemCount is
            // read below.
            listItem.Setup();
            listItem.UpdateItem();

            // The icon texture is loaded only for a known entity with a positive count, and the
            // loaded texture's name is passed to the storage delegate when one is set.
            SCGameEntity ingredient = SCGameEntityManager.Instance.GetGameEntity((uint)listItem.ItemId);
            if (ingredient != null && listItem.ItemCount > 0)
            {
                SCGameObjectManager.Instance.FillItemForElement(listItem.m_Icon, ingredient.GetEntityType(), (int)ingredient.GetEntityID(), true,
                    (texObj) => {
                    if (texObj != null && m_StorageDelegate != null)
                        m_StorageDelegate.SetLoadedTextureName(texObj.name);
                }, "StoreRefrigeratorScene/",true);
            }

            return itemObject;
        }

        /// <summary>
        /// Scans the grid's current cells for the one showing inItemId. It returns null for a null
        /// list, for an ID of 0 or less (no selection), or when no cell matches. The break leaves
        /// only the inner loop, so later columns are still scanned, but IDs in a tab come from
        /// dictionary keys and are unique, so the result does not change.
        /// </summary>
        public StoreListItem GetListItemWithItemId(ListHandler inList, int inItemId)
        {
            StoreListItem listItem = null;

            if (inList != null && inItemId > 0)
            {
                for (int x = 0; x < inList.ItemOrder.x; x++)
                {
                    for (int y = 0; y < inList.ItemOrder.y; y++)
                    {
                        GameObject obj = inList.GetObjectAtIndex(x, y);
                        if (obj != null)
                        {
                            var refListItem = obj.GetComponent<StoreListItem>();
                            if (refListItem.ItemId == inItemId)
                            {
                                listItem = refListItem;
                                break;
                            }
                        }
                    }
                }
            }

            return listItem;
        }

        /// <summary>
        /// Returns the current tab's selected cell, or null when that tab has no selection or the
        /// cell is not in the grid.
        /// </summary>
        protected override StoreListItem GetRemovableListItem()
        {
            StoreListItem listItem = null;

            if (mCurrentTab == SCStoreSceneHeaderTags.eSCStorageStoreTab1)
            {
                listItem = GetListItemWithItemId(m_DairyList, m_DairyListItemId);
            }
            else if (mCurrentTab == SCStoreSceneHeaderTags.eSCStorageStoreTab2)
            {
                listItem = GetListItemWithItemId(m_MeatStoreList, m_MeatStoreListItemId);
            }
            else if (mCurrentTab == SCStoreSceneHeaderTags.eSCStorageStoreTab3)
            {
                listItem = GetListItemWithItemId(m_SupermarketList, m_SupermarketListItemId);
            }

            return listItem;
        }

        /// <summary>
        /// Moves the dairy selection while removal is allowed. It re-enables the previous cell,
        /// disables the new one, plays a bounce on its icon and refreshes the icon through
        /// UpdateUI. It can be reached from the cell's background onClick and from
        /// OnListItemPointerClick.
        /// </summary>
        public void OnDairyListItemClick(StoreListItem inListItem)
        {
            if (inListItem != null && CanRemoveItem())
            {
                StoreListItem prevlistItem = GetListItemWithItemId(m_DairyList, m_DairyListItemId);
                if (prevlistItem != null)
                {
                    prevlistItem.m_Bg.interactable = true;
                }

                m_DairyListItemId = inListItem.ItemId;
                inListItem.m_Bg.interactable = false;

                AnimationManager.Instance().LoadGuideAnimationForElement(inListItem.m_Icon.gameObject, "guide/attribute_pack_bounce_delay", false, null);

                UpdateUI();
            }
        }

        /// <summary>
        /// Same selection move as the dairy handler, applied to the meat grid and
        /// m_MeatStoreListItemId.
        /// </summary>
        public void OnMeatStoreListItemClick(StoreListItem inListItem)
        {
            if (inListItem != null && CanRemoveItem())
            {
                StoreListItem prevlistItem = GetListItemWithItemId(m_MeatStoreList, m_MeatStoreListItemId);
                if (prevlistItem != null)
                {
                    prevlistItem.m_Bg.interactable = true;
                }

                m_MeatStoreListItemId = inListItem.ItemId;
                inListItem.m_Bg.interactable = false;

                AnimationManager.Instance().LoadGuideAnimationForElement(inListItem.m_Icon.gameObject, "guide/attribute_pack_bounce_delay", false, null);

                UpdateUI();
            }
        }

        /// <summary>
        /// Same selection move as the dairy handler, applied to the supermarket grid and
        /// m_SupermarketListItemId.
        /// </summary>
        public void OnSupermarketListItemClick(StoreListItem inListItem)
        {
            if (inListItem != null && CanRemoveItem())
            {
                StoreListItem prevlistItem = GetListItemWithItemId(m_SupermarketList, m_SupermarketListItemId);
                if (prevlistItem != null)
                {
                    prevlistItem.m_Bg.interactable = true;
                }

                m_SupermarketListItemId = inListItem.ItemId;
                inListItem.m_Bg.interactable = false;
                
                AnimationManager.Instance().LoadGuideAnimationForElement(inListItem.m_Icon.gameObject, "guide/attribute_pack_bounce_delay", false, null);

                UpdateUI();
            }
        }


        /// <summary>
        /// Removal is allowed exactly when the storage capacity cannot be upgraded; this gate
        /// controls selection, the selected icon and the click handlers.
        /// </summary>
        protected override bool CanRemoveItem()
        {
            bool result = false;

            result = !(CanUpgradeStorageCapacity());

            return result;
        }

        /// <summary>
        /// After the base removal, re-reads the removed item's count in the current tab. When the
        /// count reaches 0 or less, the ID leaves the tab's list, the selection is cleared and the
        /// grid is reloaded, so the grid shrinks and the first rebuilt item becomes the new
        /// selection.
        /// </summary>
        protected override void ItemRemoved()
        {
            base.ItemRemoved();
            if (mCurrentTab == SCStoreSceneHeaderTags.eSCStorageStoreTab1)
            {
                StoreListItem listItem = GetListItemWithItemId(m_DairyList, m_ItemRemovePanel.ItemId);
                if (listItem != null)
                {
                    listItem.UpdateItem();
                    if (listItem.ItemCount <= 0)
                    {
                        if (mRefrigeratorDairyIDList.Contains(listItem.ItemId))
                        {
                            mRefrigeratorDairyIDList.Remove(listItem.ItemId);
                        }

                        m_DairyListItemId = 0;
                        m_DairyList.Reload();
                    }
                }
            }
            else if (mCurrentTab == SCStoreSceneHeaderTags.eSCStorageStoreTab2)
            {
                StoreListItem listItem = GetListItemWithItemId(m_MeatStoreList, m_ItemRemovePanel.ItemId);
                if (listItem != null)
                {
                    listItem.UpdateItem();
                    if (listItem.ItemCount <= 0)
                    {
                        if (mRefrigeratorMeatStoreIDList.Contains(listItem.ItemId))
                        {
                            mRefrigeratorMeatStoreIDList.Remove(listItem.ItemId);
                        }
                        m_MeatStoreListItemId = 0;
                        m_MeatStoreList.Reload();
                    }
                }
            }
            else if (mCurrentTab == SCStoreSceneHeaderTags.eSCStorageStoreTab3)
            {
                StoreListItem listItem = GetListItemWithItemId(m_SupermarketList, m_ItemRemovePanel.ItemId);
                if (listItem != null)
                {
                    listItem.UpdateItem();
                    if (listItem.ItemCount <= 0)
                    {
                        if (mRefrigeratorSuperMarketIDList.Contains(listItem.ItemId))
                        {
                            mRefrigeratorSuperMarketIDList.Remove(listItem.ItemId);
                        }
                        m_SupermarketListItemId = 0;
                        m_SupermarketList.Reload();
                    }
                }
            }

            // Refreshes the selected icon after any reload, so it follows the new selection or
            // disappears.
            UpdateUI();

            // Reports the removal with the entity's name and the count from the remove panel's
            // counter, provided the entity is known.
            SCGameEntity entity = SCGameEntityManager.Instance.GetGameEntity((uint)m_ItemRemovePanel.ItemId);
            if (entity != null)
            {
                SCEventManager.Instance.SendStorageItemRemoveEvents(3, entity.GetEntityName(), m_ItemRemovePanel.m_CounterElement.GetCount());
            }
        }
        /// <summary>
        /// Maps a tab value to its grid, or null for any other value.
        /// </summary>
        ListHandler GetSelectedList(int inSelectedTab)
        {
            ListHandler list = null;

            switch (inSelectedTab)
            {
                case (int)SCStoreSceneHeaderTags.eSCStorageStoreTab1:
                    list = m_DairyList;
                    break;

                case (int)SCStoreSceneHeaderTags.eSCStorageStoreTab2:
                    list = m_MeatStoreList;
                    break;

                case (int)SCStoreSceneHeaderTags.eSCStorageStoreTab3:
                    list = m_SupermarketList;
                    break;
            }
            return list;
        }

        /// <summary>
        /// Only the visible tab's grid is frozen or released.
        /// </summary>
        void EnableListScroll(bool inState)
        {
            ListHandler curList = GetSelectedList((int)mCurrentTab);
            if (curList != null)
            {
                curList.SetCanScroll(inState);
            }
        }

        #region Setup View Touches
        /// <summary>
        /// For a cell holding stock, arms both tap and hold, then checks again after 0.4 seconds.
        /// If no pointer-up, click, exit or drag end has cancelled the hold by then, the press
        /// becomes a hold: the following click is suppressed, scrolling stops, and the info panel
        /// opens at the cell's position offset by half its height. Empty slots (ID 0 or count 0)
        /// are ignored.
        /// </summary>
        public void OnListItemPointerDown(StoreListItem inListItem)
        {
            if (inListItem != null && inListItem.ItemId > 0 && inListItem.ItemCount > 0)
            {
                mListItemCanRespondToClick = true;
                mListItemCanRespondToTapHold = true;

                LeanTween.delayedCall(0.4f, () =>
                {
                    if (mListItemCanRespondToTapHold)
                    {
                        mListItemCanRespondToClick = false;
                        EnableListScroll(false);
                        Vector3 centerPos = inListItem.gameObject.transform.position;
                        RectTransform rectTransform = inListItem.gameObject.GetComponent<RectTransform>();
                        float height = rectTransform.rect.height / 2f;
                        int itemId = inListItem.ItemId;

                        m_ItemInfoPanel.SetupItemInfoDetail(itemId,"storageScene/");

                        m_ItemInfoPanel.ShowItemPanel(centerPos, height);
                    }
                });
            }
        }

        /// <summary>
        /// Releasing the pointer before 0.4 seconds cancels the pending hold.
        /// </summary>
        public void OnListItemPointerUp(StoreListItem inListItem)
        {
            if (inListItem != null)
            {
                mListItemCanRespondToTapHold = false;
            }
        }

        /// <summary>
        /// Records the tapped entity and cancels any pending hold. A plain tap goes to the current
        /// tab's click handler and then asks the storage delegate to update the scene. A click that
        /// ends a hold only re-arms tapping and hides the info panel.
        /// </summary>
        public void OnListItemPointerClick(StoreListItem inListItem)
        {
            if (inListItem != null && inListItem.ItemId > 0 && inListItem.ItemCount > 0)
            {
                SelectedEntityId = (uint)inListItem.ItemId;
                mListItemCanRespondToTapHold = false;
                if (mListItemCanRespondToClick)
                {
                    if (mCurrentTab == SCStoreSceneHeaderTags.eSCStorageStoreTab1)
                    {
                        OnDairyListItemClick(inListItem);
                    }
                    else if (mCurrentTab == SCStoreSceneHeaderTags.eSCStorageStoreTab2)
                    {
                        OnMeatStoreListItemClick(inListItem);
                    }
                    else if (mCurrentTab == SCStoreSceneHeaderTags.eSCStorageStoreTab3)
                    {
                        OnSupermarketListItemClick(inListItem);
                    }

                    if (m_StorageDelegate != null)
                        m_StorageDelegate.UpdateScene();
                }
                else
                {
                    mListItemCanRespondToClick = true;
                    m_ItemInfoPanel.HideItemPanel();
                }
            }
        }

        /// <summary>
        /// Leaving the cell cancels a pending hold and closes any open info panel.
        /// </summary>
        public void OnListItemPointerExit(StoreListItem inListItem)
        {
            if (inListItem != null)
            {
                mListItemCanRespondToTapHold = false;
                m_ItemInfoPanel.HideItemPanel();
            }
        }

        /// <summary>
        /// Turns a numeric command from a cell into a pointer event: 0 is down, 1 is up, 2 is click
        /// and 3 is exit, and any other value is ignored. sendingObj is expected to be the cell's
        /// GameObject.
        /// </summary>
        public void SelectedObject(System.Object sendingObj, System.Object selectedObj)
        {
            int cmd = System.Convert.ToInt32(selectedObj);
            if (cmd == 0)
            {
                GameObject obj = sendingObj as GameObject;
                StoreListItem refListItem = obj.GetComponent<StoreListItem>();
                OnListItemPointerDown(refListItem);
            }
            else if (cmd == 1)
            {
                GameObject obj = sendingObj as GameObject;
                StoreListItem refListItem = obj.GetComponent<StoreListItem>();
                OnListItemPointerUp(refListItem);
            }
            else if (cmd == 2)
            {
                GameObject obj = sendingObj as GameObject;
                StoreListItem refListItem = obj.GetComponent<StoreListItem>();
                OnListItemPointerClick(refListItem);
            }
            else if (cmd == 3)
            {
                GameObject obj = sendingObj as GameObject;
                StoreListItem refListItem = obj.GetComponent<StoreListItem>();
                OnListItemPointerExit(refListItem);
            }
        }

        /// <summary>
        /// Starting a drag and dragging need no handling here; only the end of a drag resets state.
        /// </summary>
        public void OnBeginDrag()
        {

        }

        public void OnDrag()
        {

        }

        /// <summary>
        /// Undoes a hold: restores the scrolling that the hold disabled, cancels any pending hold
        /// and hides the info panel.
        /// </summary>
        public void OnEndDrag()
        {
            EnableListScroll(true);
            mListItemCanRespondToTapHold = false;
            m_ItemInfoPanel.HideItemPanel();
        }

        #endregion

        /// <summary>
        /// Mirrors the current tab's selected cell in m_SelectedItemIcon, or hides the icon when
        /// removal is not allowed or nothing is selected.
        /// </summary>
        void ShowSelectedItem()
        {
            StoreListItem removableListItem = GetRemovableListItem();

            if (CanRemoveItem() && removableListItem != null)
            {
                if (m_SelectedItemIcon != null)
                {
                    m_SelectedItemIcon.gameObject.SetActive(true);
                    // Old children are cleared before filling, so the previous selection's icon
                    // does not stay under the new one.
                    GameObject_Ext.RemoveAllChilds(m_SelectedItemIcon.gameObject);

                    SCGameEntity ingredient = SCGameEntityManager.Instance.GetGameEntity((uint)removableListItem.ItemId);
                    if (ingredient != null)
                    {
                        SCGameObjectManager.Instance.FillItemForElement(m_SelectedItemIcon, ingredient.GetEntityType(), (int)ingredient.GetEntityID(), true,
                            (texObj) => {
                            if (texObj != null && m_StorageDelegate != null)
                                m_StorageDelegate.SetLoadedTextureName(texObj.name);
                        }, "StoreRefrigeratorScene/",true);
                    }
                    // Keeps the loaded texture's proportions inside the fixed icon frame.
                    m_SelectedItemIcon.preserveAspect = true;
                }
            }
            else
            {
                if (m_SelectedItemIcon != null)
                {
                    m_SelectedItemIcon.gameObject.SetActive(false);
                }
            }
        }
    }
}

/*
 * Drives a storage screen that lists the player's cooked recipes in five tabbed two-column grids.
 * LoadListData sorts each cooked recipe with a nonzero id and count into one of five id lists by
 * entity subtype, and orders each list by count, highest first. SetupLists then picks the first
 * non-empty tab, shows its list, and hooks every list and drag handler to this object. The lists
 * call ListItemOrder and ListItemAtIndex to size and fill their cells. Each cell's pointer events
 * come back through SelectedObject, which drives tap-to-select and a 0.4 second tap-and-hold info
 * panel, and toggle changes swap the visible list and reset the selection.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace StarChef
{
  public class StoreRecipeScene : StorageScene, ListDelegate, SelectableViewDelegate, ListViewDragDelegate
  {
    /// <summary>
    /// Tab toggles, list handlers and id lists are matched by position: the first of each belongs
    /// to eSCStorageRecipeTab1, and so on up to Tab5.
    /// </summary>
    public Toggle m_AppetizerTab;
    public Toggle m_MainCourseTab;
    public Toggle m_BeverageTab;
    public Toggle m_DessertsTab;     
    public Toggle m_PartialProductTab;
    
    public ListHandler m_AppetizerList;
    public ListHandler m_MainCourseList;
    public ListHandler m_BeverageList;
    public ListHandler m_DessertsList;
    public ListHandler m_PartialProductList;

    /// <summary>
    /// The tab whose list is shown. GetSelectedRecipeId, IsCurrentTabHasEmptyList and
    /// EnableListScroll all read it.
    /// </summary>
    SCStoreSceneHeaderTags mCurrentTab = SCStoreSceneHeaderTags.eSCStorageRecipeTab1;
    
    /// <summary>
    /// Entity ids per tab, rebuilt by LoadListData and sorted by cooked count, highest first. Grid
    /// cell index i shows the id at position i.
    /// </summary>
    System.Collections.Generic.List<int> mRecipeAppetizerIDList = new System.Collections.Generic.List<int>();
    System.Collections.Generic.List<int> mRecipeMainCourceIDList = new System.Collections.Generic.List<int>();
    System.Collections.Generic.List<int> mRecipeBeverageIDList = new System.Collections.Generic.List<int>();
    System.Collections.Generic.List<int> mRecipeDessertIDList = new System.Collections.Generic.List<int>();    
    System.Collections.Generic.List<int> mRecipePartialProductIDList = new System.Collections.Generic.List<int>();

    public StoreRecipeScene()
    {
    }

    public override void SetupScene(bool inShouldAutomaticallyShowAllViews = false)
    {
      base.SetupScene(inShouldAutomaticallyShowAllViews);
    }

    protected override void SetupTabs()
    {
      // Each listener passes its own toggle so OnTabValueChanged can tell which tab changed. The
      // bool argument is ignored, and isOn is read instead.
      m_AppetizerTab.onValueChanged.AddListener((bool value) => { this.OnTabValueChanged(m_AppetizerTab); });
      m_MainCourseTab.onValueChanged.AddListener((bool value) => { this.OnTabValueChanged(m_MainCourseTab); });
      m_BeverageTab.onValueChanged.AddListener((bool value) => { this.OnTabValueChanged(m_BeverageTab); });
      m_DessertsTab.onValueChanged.AddListener((bool value) => { this.OnTabValueChanged(m_DessertsTab); });
      m_PartialProductTab.onValueChanged.AddListener((bool value) => { this.OnTabValueChanged(m_PartialProductTab); });
    }

    protected override void LoadListData()
    {
      // Clearing first keeps repeated loads from stacking duplicate ids.
      mRecipeAppetizerIDList.Clear();
      mRecipeMainCourceIDList.Clear();
      mRecipeBeverageIDList.Clear();
      mRecipeDessertIDList.Clear();
      mRecipePartialProductIDList.Clear();

      System.Collections.Generic.Dictionary<uint, uint> storageIdAndCountsList = SCGameStateManager.Instance.GetCookedRecipes();
      foreach (System.Collections.Generic.KeyValuePair<uint, uint> kv in storageIdAndCountsList)
      {
        // Entries with a key or count of 0, and entities that cannot be found, are left out of
        // every tab and so also out of GetCurrentStorageCapacity.
        if (kv.Key != 0 && kv.Value != 0)
        {
          SCGameEntity entity = SCGameEntityManager.Instance.GetGameEntity(kv.Key);
          if (entity != null)
          {
            // Subtypes map to tabs as 1 appetizer, 2 main course, 3 dessert, 4 beverage and 5
            // partial product. Any other subtype is left out of every list. The beverage tab is
            // the third tab even though its subtype is 4.
            int subType = (int)entity.GetEntitySubType();

            if (subType == 1)
            {
              mRecipeAppetizerIDList.Add((int)kv.Key);
            }
            else if (subType == 2)
            {
              mRecipeMainCourceIDList.Add((int)kv.Key);
            }
            else if (subType == 4)
            {
              mRecipeBeverageIDList.Add((int)kv.Key);
            }
            else if (subType == 3)
            {
              mRecipeDessertIDList.Add((int)kv.Key);
            }
            else if (subType == 5)
            {
              mRecipePartialProductIDList.Add((int)kv.Key);
            }
          }
        }
      }

      SortRecipeItems(mRecipeAppetizerIDList);
      SortRecipeItems(mRecipeMainCourceIDList);
      SortRecipeItems(mRecipeBeverageIDList);
      SortRecipeItems(mRecipeDessertIDList);
      SortRecipeItems(mRecipePartialProductIDList);
    }

    /// <summary>
    /// An empty list is left as is.
    /// </summary>
    public void SortRecipeItems(System.Collections.Generic.List<int> inIDList)
    {
      if (inIDList.Count > 0)
      {
        inIDList.Sort(SCRecipeIDSort);
      }
    } 

    /// <summary>
    /// Orders ids by cooked count, highest first, by comparing the second id's count to the
    /// first's. Example: counts 3 for id A and 7 for id B give 7.CompareTo(3) = 1, so B goes before
    /// A. Both ids must be keys of GetCookedRecipes or the indexer throws; ids from LoadListData
    /// meet this while that dictionary is unchanged. The dictionary is fetched again on each
    /// comparison.
    /// </summary>
    public int SCRecipeIDSort(int inId1, int inId2)
    {
      System.Collections.Generic.Dictionary<uint, uint> storageIdAndCountsList = SCGameStateManager.Instance.GetCookedRecipes();

      int firstCount = (int)storageIdAndCountsList[(uint)inId1];
     
      return ((int)storageIdAndCountsList[(uint)inId2]).CompareTo(firstCount);
    }

    protected override void SetupLists()
    {
      // Must run after LoadListData so the current tab is chosen from filled lists. Each list's
      // visibility below depends on that choice.
      SetupCurrentTab();

      if (m_AppetizerList != null)
      {
        m_AppetizerList.ListDelegate = this;
        m_AppetizerList.Reload();

        // bHidden is true only for the current tab. That tab's list is shown and its toggle is
        // turned on and made non-interactable, while the other four lists are hidden with their
        // toggles off and clickable. If tab listeners are attached, a change to isOn here raises
        // OnTabValueChanged through Unity's Toggle.
        bool bHidden = (mCurrentTab == SCStoreSceneHeaderTags.eSCStorageRecipeTab1);
        m_AppetizerList.gameObject.SetActive(bHidden);

        //Set the tab active                
        m_AppetizerTab.interactable = !bHidden;
        m_AppetizerTab.isOn = bHidden;

        // The handler gets this scene as its delegate, which implements ListViewDragDelegate
        // through OnBeginDrag, OnDrag and OnEndDrag.
        ListViewDragHandler appetizerListDragHandler = m_AppetizerList.gameObject.AddComponent<ListViewDragHandler>();
        appetizerListDragHandler.SetDelegate(this);
      }
      
      if (m_MainCourseList != null)
      {
        m_MainCourseList.ListDelegate = this;
        m_MainCourseList.Reload();
        
        bool bHidden = (mCurrentTab == SCStoreSceneHeaderTags.eSCStorageRecipeTab2);
        m_MainCourseList.gameObject.SetActive(bHidden);

        //Set the tab active        
        m_MainCourseTab.interactable = !bHidden;
        m_MainCourseTab.isOn = bHidden;

        ListViewDragHandler mainCoursesListDragHandler = m_MainCourseList.gameObject.AddComponent<ListViewDragHandler>();
        mainCoursesListDragHandler.SetDelegate(this);
      }

      if (m_BeverageList != null)
      {
        m_BeverageList.ListDelegate = this;
        m_BeverageList.Reload();

        bool bHidden = (mCurrentTab == SCStoreSceneHeaderTags.eSCStorageRecipeTab3);
        m_BeverageList.gameObject.SetActive(bHidden);

        //Set the tab active        
        m_BeverageTab.interactable = !bHidden;
        m_BeverageTab.isOn = bHidden;

        ListViewDragHandler beoverageseListDragHandler = m_BeverageList.gameObject.AddComponent<ListViewDragHandler>();
        beoverageseListDragHandler.SetDelegate(this);
      }

      if (m_DessertsList  != null)
      {
        m_DessertsList.ListDelegate = this;
        m_DessertsList.Reload();

        bool bHidden = (mCurrentTab == SCStoreSceneHeaderTags.eSCStorageRecipeTab4);
        m_DessertsList.gameObject.SetActive(bHidden);

        //Set the tab active        
        m_DessertsTab.interactable = !bHidden;
        m_DessertsTab.isOn = bHidden;

        ListViewDragHandler dessertsListDragHandler = m_DessertsList.gameObject.AddComponent<ListViewDragHandler>();
        dessertsListDragHandler.SetDelegate(this);
      }

      if (m_PartialProductList  != null)
      {
        m_PartialProductList.ListDelegate = this;
        m_PartialProductList.Reload();

        bool bHidden = (mCurrentTab == SCStoreSceneHeaderTags.eSCStorageRecipeTab5);
        m_PartialProductList.gameObject.SetActive(bHidden);

        //Set the tab active        
        m_PartialProductTab.interactable = !bHidden;
        m_PartialProductTab.isOn = bHidden;

        ListViewDragHandler partialsListDragHandler = m_PartialProductList.gameObject.AddComponent<ListViewDragHandler>();
        partialsListDragHandler.SetDelegate(this);
      }
    }

    /// <summary>
    /// Picks the first non-empty list in tab order 1 to 5, and falls back to Tab1 when all five are
    /// empty. Example: no appetizers and two main courses select Tab2.
    /// </summary>
    private void SetupCurrentTab()
    {
      if (mRecipeAppetizerIDList.Count > 0)
      {
        mCurrentTab = SCStoreSceneHeaderTags.eSCStorageRecipeTab1;
      }
      else if (mRecipeMainCourceIDList.Count > 0)
      {
        mCurrentTab = SCStoreSceneHeaderTags.eSCStorageRecipeTab2;
      }
      else if (mRecipeBeverageIDList.Count > 0)
      {
        mCurrentTab = SCStoreSceneHeaderTags.eSCStorageRecipeTab3;
      }
      else if (mRecipeDessertIDList.Count > 0)
      {
        mCurrentTab = SCStoreSceneHeaderTags.eSCStorageRecipeTab4;
      }
      else if (mRecipePartialProductIDList.Count > 0)
      {
        mCurrentTab = SCStoreSceneHeaderTags.eSCStorageRecipeTab5;
      }
      else
      {
        mCurrentTab = SCStoreSceneHeaderTags.eSCStorageRecipeTab1;
      }
    }

    // Get the selected recipe entity id - when none is selected, fall back to the first one of the current tab
    public int GetSelectedRecipeId()
    {            
      // Returns 0 when nothing is selected and the current tab's list is empty.
      int selectedID = 0;

      // A set selection wins over the tab. OnTabValueChanged resets it to 0 on every tab switch so
      // the fallback applies to the new tab.
      if (SelectedEntityId > 0)
      {
        return (int)SelectedEntityId;
      }

      if (mCurrentTab == SCStoreSceneHeaderTags.eSCStorageRecipeTab1 && mRecipeAppetizerIDList.Count > 0)
      {        
        selectedID = mRecipeAppetizerIDList[0];
      }
      else if (mCurrentTab == SCStoreSceneHeaderTags.eSCStorageRecipeTab2 && mRecipeMainCourceIDList.Count > 0)
      {
        selectedID = mRecipeMainCourceIDList[0];
      }
      else if (mCurrentTab == SCStoreSceneHeaderTags.eSCStorageRecipeTab3 && mRecipeBeverageIDList.Count > 0)
      {
        selectedID = mRecipeBeverageIDList[0];
      }
      else if (mCurrentTab == SCStoreSceneHeaderTags.eSCStorageRecipeTab4 && mRecipeDessertIDList.Count > 0)
      {
        selectedID = mRecipeDessertIDList[0];
      }
      else if (mCurrentTab == SCStoreSceneHeaderTags.eSCStorageRecipeTab5 && mRecipePartialProductIDList.Count > 0)
      {
        selectedID = mRecipePartialProductIDList[0];
      }

      return selectedID;
    }

    /// <summary>
    /// True only when the current tab's own list has no ids; the other tabs are not checked.
    /// </summary>
    public bool IsCurrentTabHasEmptyList()
    {
      bool hasEmptyList = false;
      if (mCurrentTab == SCStoreSceneHeaderTags.eSCStorageRecipeTab1 && mRecipeAppetizerIDList.Count == 0)
      {
        hasEmptyList = true;
      }
      else if (mCurrentTab == SCStoreSceneHeaderTags.eSCStorageRecipeTab2 && mRecipeMainCourceIDList.Count == 0)
      {
        hasEmptyList = true;
      }
      else if (mCurrentTab == SCStoreSceneHeaderTags.eSCStorageRecipeTab3 && mRecipeBeverageIDList.Count == 0)
      {
        hasEmptyList = true;
      }
      else if (mCurrentTab == SCStoreSceneHeaderTags.eSCStorageRecipeTab4 && mRecipeDessertIDList.Count == 0)
      {
        hasEmptyList = true;
      }
      else if (mCurrentTab == SCStoreSceneHeaderTags.eSCStorageRecipeTab5 && mRecipePartialProductIDList.Count == 0)
      {
        hasEmptyList = true;
      }

      return hasEmptyList;
    }

    /// <summary>
    /// OnEnterTab and OnExitTab only show or hide the list for one tab. They change neither
    /// mCurrentTab nor the toggles.
    /// </summary>
    public void OnEnterTab(SCStoreSceneHeaderTags inTab)
    {
      switch (inTab)
      {
        case SCStoreSceneHeaderTags.eSCStorageRecipeTab1:
          m_AppetizerList.gameObject.SetActive(true);
          break;
        case SCStoreSceneHeaderTags.eSCStorageRecipeTab2:
          m_MainCourseList.gameObject.SetActive(true);
          break;
        case SCStoreSceneHeaderTags.eSCStorageRecipeTab3:
          m_BeverageList.gameObject.SetActive(true);
          break;      
        case SCStoreSceneHeaderTags.eSCStorageRecipeTab4:
          m_DessertsList.gameObject.SetActive(true);
          break;        
        case SCStoreSceneHeaderTags.eSCStorageRecipeTab5:
          m_PartialProductList.gameObject.SetActive(true);
          break;
      }      
    }

    public void OnExitTab(SCStoreSceneHeaderTags inTab)
    {
      switch (inTab)
      {
        case SCStoreSceneHeaderTags.eSCStorageRecipeTab1:
          m_AppetizerList.gameObject.SetActive(false);
          break;
        case SCStoreSceneHeaderTags.eSCStorageRecipeTab2:
          m_MainCourseList.gameObject.SetActive(false);
          break;
        case SCStoreSceneHeaderTags.eSCStorageRecipeTab3:
          m_BeverageList.gameObject.SetActive(false);
          break;
        case SCStoreSceneHeaderTags.eSCStorageRecipeTab4:
          m_DessertsList.gameObject.SetActive(false);
          break;
        case SCStoreSceneHeaderTags.eSCStorageRecipeTab5:
          m_PartialProductList.gameObject.SetActive(false);
          break;
      }
    }

    /// <summary>
    /// Locking a toggle that turns on (interactable false) keeps the active tab from being tapped
    /// off, and a toggle that turns off becomes tappable again.
    /// </summary>
    public void OnTabValueChanged(Toggle inTab)
    {
      // eSCStorageStoreTab1 is only a starting value and stays only if the toggle matches none of
      // the five tab fields.
      SCStoreSceneHeaderTags selectedTab = SCStoreSceneHeaderTags.eSCStorageStoreTab1;
      inTab.interactable = !inTab.isOn;
      if (m_AppetizerTab == inTab)
      {
        selectedTab = SCStoreSceneHeaderTags.eSCStorageRecipeTab1;
      }
      else if (m_MainCourseTab == inTab)
      {
        selectedTab = SCStoreSceneHeaderTags.eSCStorageRecipeTab2;
      }
      else if (m_BeverageTab == inTab)
      {
        selectedTab = SCStoreSceneHeaderTags.eSCStorageRecipeTab3;
      }
      else if (m_DessertsTab == inTab)
      {
        selectedTab = SCStoreSceneHeaderTags.eSCStorageRecipeTab4;
      }
      else if (m_PartialProductTab == inTab)
      {
        selectedTab = SCStoreSceneHeaderTags.eSCStorageRecipeTab5;
      }
                  
      // Turning a tab on plays the tap sound, makes it current, shows its list, and resets the
      // selection so GetSelectedRecipeId falls back to the new tab's first id. It then refreshes
      // the UI and notifies the storage delegate. Turning a tab off only hides that tab's list, so
      // when one toggle turns off and another turns on, the old list is hidden and the new one
      // shown.
      if (inTab.isOn)
      {
        SCAudioManager.SC_PLAY_SFX("tap");
        mCurrentTab = selectedTab;
        
        OnEnterTab(mCurrentTab);
        
        SelectedEntityId = 0;
        UpdateUI();
        
        if (m_StorageDelegate != null)
        {
          m_StorageDelegate.UpdateScene();
        }
      }
      else
      {
        OnExitTab(selectedTab);
      }
    }

    /// <summary>
    /// Sums the cooked counts of every id in the five lists, so only recipes kept by LoadListData
    /// count. Example: appetizers with counts 3 and 5 plus one dessert with count 2 give 10. Each
    /// id must still be a key of GetCookedRecipes. The uint sum wraps on overflow in an unchecked
    /// context.
    /// </summary>
    public override uint GetCurrentStorageCapacity()
    {
      uint totalCount = 0;
      
      System.Collections.Generic.Dictionary<uint, uint> storageIdAndCountsList = SCGameStateManager.Instance.GetCookedRecipes();

      foreach(int storageID in mRecipeAppetizerIDList)
      {
        totalCount += storageIdAndCountsList[(uint)storageID];
      }

      foreach(int storageID in mRecipeMainCourceIDList)
      {
        totalCount += storageIdAndCountsList[(uint)storageID];
      }

      foreach(int storageID in mRecipeBeverageIDList)
      {
        totalCount += storageIdAndCountsList[(uint)storageID];
      }

      foreach(int storageID in mRecipeDessertIDList)
      {
        totalCount += storageIdAndCountsList[(uint)storageID];
      }

      foreach(int storageID in mRecipePartialProductIDList)
      {
        totalCount += storageIdAndCountsList[(uint)storageID];
      }

      return totalCount;
    }

    #region ListDelegate 
    /// <summary>
    /// Returns the grid size as (columns, rows): two columns and enough rows for the tab's ids,
    /// with at least 8 cells. maxRow holds a cell count, not a row count. Rows are (count + 1) / 2
    /// in integer math before the Vector2 is built. Examples: 3 ids give 8 cells and 4 rows; 11 ids
    /// give 12 / 2 = 6 rows with one empty cell. A list matching no field keeps 8 cells.
    /// </summary>
    public Vector2 ListItemOrder(GameObject list)
    {
      Vector2 vector = Vector2.zero;

      uint maxRow = 8;

      if (list == m_AppetizerList.gameObject)
      {
        maxRow = (mRecipeAppetizerIDList.Count > 8) ? (uint)mRecipeAppetizerIDList.Count : maxRow;
      }
      else if (list == m_MainCourseList.gameObject)
      {
        maxRow = (mRecipeMainCourceIDList.Count > 8) ? (uint)mRecipeMainCourceIDList.Count : maxRow;
      }
      else if (list == m_BeverageList.gameObject)
      {
        maxRow = (mRecipeBeverageIDList.Count > 8) ? (uint)mRecipeBeverageIDList.Count : maxRow;
      }
      else if (list == m_DessertsList.gameObject)
      {
        maxRow = (mRecipeDessertIDList.Count > 8) ? (uint)mRecipeDessertIDList.Count : maxRow;
      }
      else if (list == m_PartialProductList.gameObject)
      {
        maxRow = (mRecipePartialProductIDList.Count > 8) ? (uint)mRecipePartialProductIDList.Count : maxRow;
      }

      vector = new Vector2(2, (maxRow + 1)/2);

      return vector;
    }

    /// <summary>
    /// Builds the cell at column x and row y. Cells are numbered row by row, so index = x + y * 2;
    /// for example, x 1 and y 2 give index 5, the sixth id. Cells past the end of the tab's list
    /// keep the default ItemId of 0. UpdateItem hides their parts when no entity or no available
    /// count is found.
    /// </summary>
    public GameObject ListItemAtIndex(GameObject list, int x, int y)
    {
      int index = x + y * 2;

      GameObject go = (GameObject)Instantiate(m_ListItemPrefab);
      StoreListItem item = go.GetComponent<StoreListItem>();      
      // This scene becomes the cell's delegate, so the cell's pointer events arrive in
      // SelectedObject.
      item.SetDelegate(this);

      if (list == m_AppetizerList.gameObject)
      {        
        if (index < mRecipeAppetizerIDList.Count)
        {
          item.ItemId = mRecipeAppetizerIDList[index];  
        }
      }
      else if (list == m_MainCourseList.gameObject)
      {
        if (index < mRecipeMainCourceIDList.Count)
        {
          item.ItemId = mRecipeMainCourceIDList[index];  
        }
      }
      else if (list == m_BeverageList.gameObject)
      {
        if (index < mRecipeBeverageIDList.Count)
        {
          item.ItemId = mRecipeBeverageIDList[index];  
        }
      }
      else if (list == m_DessertsList.gameObject)
      {
        if (index < mRecipeDessertIDList.Count)
        {
          item.ItemId = mRecipeDessertIDList[index];  
        }
      }
      else if (list == m_PartialProductList.gameObject)
      {
        if (index < mRecipePartialProductIDList.Count)
        {
          item.ItemId = mRecipePartialProductIDList[index];
        }
      }

      // ItemId must be set before UpdateItem, which reads the available count that the icon check
      // below depends on.
      item.Setup();
      item.UpdateItem();
     
      SCGameEntity storableEntity = SCGameEntityManager.Instance.GetGameEntity((uint)item.ItemId);
      // Only cells with a found entity and a positive count load an icon. When the texture
      // arrives, its name is passed to the storage delegate.
      if (storableEntity != null && item.ItemCount > 0)
      {
          SCGameObjectManager.Instance.FillItemForElement(item.m_Icon, storableEntity.GetEntityType(), (int)storableEntity.GetEntityID(), true, (Texture2D texObj) =>
          {
              if (texObj != null && m_StorageDelegate != null)
              {
                m_StorageDelegate.SetLoadedTextureName(texObj.name);
              }
          }, "StoreRecipeScene/", true);
      }

      return go;
    }

    /// <summary>
    /// Returns null for any value that is not one of the five recipe tabs, and EnableListScroll
    /// checks for that null.
    /// </summary>
    private ListHandler GetSelectedList(int inSelectedTab)
    {
      ListHandler selectedList = null;
      switch (inSelectedTab)
      {
        case (int)(SCStoreSceneHeaderTags.eSCStorageRecipeTab1):
          selectedList = m_AppetizerList;
        break;
        case (int)(SCStoreSceneHeaderTags.eSCStorageRecipeTab2):
          selectedList = m_MainCourseList;
        break;    
        case (int)(SCStoreSceneHeaderTags.eSCStorageRecipeTab3):
          selectedList = m_BeverageList;
        break;   
        case (int)(SCStoreSceneHeaderTags.eSCStorageRecipeTab4):
          selectedList = m_DessertsList;
        break;    
        case (int)(SCStoreSceneHeaderTags.eSCStorageRecipeTab5):
          selectedList = m_PartialProductList;
        break;  
      }

      return selectedList;
    }

    /// <summary>
    /// Acts on the current tab's list only.
    /// </summary>
    private void EnableListScroll(bool inState)
    {
      ListHandler list = GetSelectedList((int)mCurrentTab);

      if (list != null)
      {
        list.SetCanScroll(inState);
      }
    }

    /// <summary>
    /// Starts tap-and-hold. Both flags are armed, and LeanTween runs the callback after 0.4
    /// seconds. If no pointer up, click, exit or drag end has cleared mListItemCanRespondToTapHold
    /// by then, the callback turns off click response and list scrolling. It then shows the info
    /// panel at the item's position, offset by half its height. Cells with id 0 or count 0 are
    /// ignored.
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

            Vector3 touchCenter = inListItem.gameObject.transform.position;

			      RectTransform selectedItemTransform = inListItem.gameObject.GetComponent<RectTransform>();
            float itemOffset = selectedItemTransform.rect.height/2;

            int itemId = inListItem.ItemId;
            
            m_ItemInfoPanel.SetupItemInfoDetail(itemId, "storageScene/");
            m_ItemInfoPanel.ShowItemPanel(touchCenter, itemOffset);        
          }
        });                
      }
    }

    /// <summary>
    /// Clears only the hold flag, so a quick tap still lets the following click select the item.
    /// </summary>
    public void OnListItemPointerUp(StoreListItem inListItem)
    {
      if (inListItem != null)
      {
        mListItemCanRespondToTapHold = false;
      }
    }

    /// <summary>
    /// A click after a completed hold does not select: it rearms click response and hides the
    /// panel. Otherwise it stores the item id as SelectedEntityId and asks the storage delegate to
    /// update the scene.
    /// </summary>
    public void OnListItemPointerClick(StoreListItem inListItem)
    {
      if (inListItem != null && inListItem.ItemId > 0 && inListItem.ItemCount > 0)
      {
        mListItemCanRespondToTapHold = false;

        if (mListItemCanRespondToClick)
        {
          SelectedEntityId = (uint)inListItem.ItemId;
          
          if (m_StorageDelegate != null)
          {
            m_StorageDelegate.UpdateScene();
          }
        }
        else
        {
          mListItemCanRespondToClick = true;
          m_ItemInfoPanel.HideItemPanel();
        }
      }
    }

    /// <summary>
    /// Leaving the cell cancels a pending hold and hides the panel.
    /// </summary>
    public void OnListItemPointerExit(StoreListItem inListItem)
    {
      if (inListItem != null)
      {
        mListItemCanRespondToTapHold = false;
        m_ItemInfoPanel.HideItemPanel();
      }
    }

    public void OnListItemPointerEndDrag(StoreListItem inListItem)
    {

    }

    /// <summary>
    /// Dispatches on the int value of selectedObj, converted with Convert.ToInt32 so a boxed
    /// ItemPointerType works. sendingObj must be the cell's GameObject and carry a StoreListItem.
    /// Values that match no case do nothing.
    /// </summary>
    public void SelectedObject(System.Object sendingObj, System.Object selectedObj)
    {
      int intObj = System.Convert.ToInt32(selectedObj);

      if (intObj == (int)ItemPointerType.eItemPointerTypeDown)
      {
        GameObject go = sendingObj as GameObject;
        StoreListItem item = go.GetComponent<StoreListItem>();
        OnListItemPointerDown(item);
      }
      else if (intObj == (int)ItemPointerType.eItemPointerTypeUp)
      {
        GameObject go = sendingObj as GameObject;
        StoreListItem item = go.GetComponent<StoreListItem>();
        OnListItemPointerUp(item);
      }
      else if (intObj == (int)ItemPointerType.eItemPointerTypeClick)
      {
        GameObject go = sendingObj as GameObject;
        StoreListItem item = go.GetComponent<StoreListItem>();
        OnListItemPointerClick(item);
      }
      else if (intObj == (int)ItemPointerType.eItemPointerTypeExit)
      {
        GameObject go = sendingObj as GameObject;
        StoreListItem item = go.GetComponent<StoreListItem>();
        OnListItemPointerExit(item);
      }
      else if (intObj == (int)ItemPointerType.eItemPointerTypeEndDrag)
      {
        GameObject go = sendingObj as GameObject;
        StoreListItem item = go.GetComponent<StoreListItem>();
        OnListItemPointerEndDrag(item);
      }
    }

    public void OnBeginDrag()
    {

    }

    public void OnDrag()
    {

    }

    /// <summary>
    /// Turns list scrolling back on after a hold turned it off, cancels any pending hold and hides
    /// the panel.
    /// </summary>
    public void OnEndDrag()
    {
      EnableListScroll(true);
      mListItemCanRespondToTapHold = false;
      m_ItemInfoPanel.HideItemPanel();
    }
    #endregion
  }
};

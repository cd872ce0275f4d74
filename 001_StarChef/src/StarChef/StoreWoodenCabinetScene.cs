/*
 * A storage scene for wooden-cabinet ingredients, split into a crops tab and a trees tab, each
 * backed by a 2-column ListHandler. LoadListData sorts entity IDs from game state into the two
 * lists, in descending order of count; SetupLists and Reload then pick the visible tab and rebuild
 * the lists, which call back into ListItemOrder and ListItemAtIndex for their cells. Pointer
 * events come in through SelectedObject and share two flags, which decide whether a press becomes
 * a selection (a short tap) or an info popup (a hold of 0.4 s or more). The drag delegate
 * re-enables scrolling once a hold has frozen it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace StarChef
{
	public class StoreWoodenCabinetScene : StorageScene,ListDelegate, SelectableViewDelegate, ListViewDragDelegate
	{
		/// <summary>
		/// Tab1 is the crops tab and Tab2 the trees tab; this value decides which list is shown and
		/// which list the selection and scroll helpers use.
		/// </summary>
		SCStoreSceneHeaderTags mCurrentTab = SCStoreSceneHeaderTags.eSCStorageFarmTab1;
		/// <summary>
		/// Entity IDs from the cabinet's ingredient dictionary, ordered by descending count;
		/// rebuilt by LoadListData.
		/// </summary>
		List<int> mWoodenCabinetCropItemIDList = new List<int>();
		List<int> mWoodenCabinetTreeItemIDList = new List<int>();
		//--------
		// Ui elements.
		//
		public UnityEngine.UI.Toggle m_CropsTab;
		public UnityEngine.UI.Toggle m_TreesTab;
        public ListHandler m_CropsList;
        public ListHandler m_TreesList;
	
		//--------
		// public methods.
		//
		public override void SetupScene(bool inShouldAutomaticallyShowAllViews=false)
		{
			base.SetupScene(inShouldAutomaticallyShowAllViews);
		}

		//
		// Subclass implementations.
		//
		protected override void SetupTabs()
		{
			m_CropsTab.onValueChanged.AddListener(delegate(bool value){
				this.OnTabValueChanged(m_CropsTab);
			});
			m_TreesTab.onValueChanged.AddListener(delegate(bool value){
				this.OnTabValueChanged(m_TreesTab);
			});
        }
        /// <summary>
        /// Must run before the lists reload, because ListItemOrder and ListItemAtIndex read these
        /// two lists.
        /// </summary>
        protected override void LoadListData()
        {
            mWoodenCabinetCropItemIDList.Clear();
            mWoodenCabinetTreeItemIDList.Clear();

            Dictionary<uint, uint> woodenCabinetItemList = SCGameStateManager.Instance.GetAvailableWoodenCabinetIngredients();

            foreach(KeyValuePair<uint, uint> entry in woodenCabinetItemList) {
                // Entries with ID 0 or a count of 0 are skipped, as are IDs the entity manager
                // cannot resolve.
                if (entry.Key != 0 && entry.Value != 0) {
                    SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity (entry.Key);
                    if (gameEntity != null)
                    {
                        int entitySubType = (int)gameEntity.GetEntitySubType ();
                        // Subtypes 2 and 3 go to the crops tab; every other subtype goes to the
                        // trees tab.
                        if(entitySubType == 2 || entitySubType == 3) {
                            mWoodenCabinetCropItemIDList.Add ((int)entry.Key);
                        } else {
                            mWoodenCabinetTreeItemIDList.Add ((int)entry.Key);
                        }
                    }
                }
            }
            this.SortFarmItems (mWoodenCabinetCropItemIDList);
            this.SortFarmItems (mWoodenCabinetTreeItemIDList);
        }
        public void SortFarmItems (List<int> inIdList)
        {
            if (inIdList.Count > 0) {
                inIdList.Sort (this.SCFarmIDSort);
            }
        }
        /// <summary>
        /// Compares by stored count, larger first: with counts {7: 2, 9: 5}, ID 9 sorts ahead of ID
        /// 7. The dictionary is fetched again for each comparison, and both IDs are looked up in
        /// it.
        /// </summary>
        int SCFarmIDSort (int inId1, int inId2)
        {
            Dictionary<uint, uint> woodenCabinetItemList = SCGameStateManager.Instance.GetAvailableWoodenCabinetIngredients();
            int count1 = (int)woodenCabinetItemList [(uint)inId1];
            int count2 = (int)woodenCabinetItemList [(uint)inId2];
            return count2.CompareTo (count1);
        }
		/// <summary>
		/// An explicit selection wins. Otherwise the first entry of the current tab's list is used,
		/// which is the one with the highest count; an empty tab gives 0.
		/// </summary>
		public int GetSelectedFarmItemId ()
		{
			int selectedItemId = 0;
			if (SelectedEntityId > 0) {
				selectedItemId = (int)SelectedEntityId;
			} else {
				if (this.mCurrentTab == SCStoreSceneHeaderTags.eSCStorageFarmTab1) {
					if (this.mWoodenCabinetCropItemIDList.Count > 0) {
						selectedItemId = this.mWoodenCabinetCropItemIDList [0];
					}
				} else if (this.mCurrentTab == SCStoreSceneHeaderTags.eSCStorageFarmTab2) {
					if (this.mWoodenCabinetTreeItemIDList.Count > 0) {
						selectedItemId = this.mWoodenCabinetTreeItemIDList [0];
					}
				}
			}
			return selectedItemId;
		}
        public bool IsCurrentTabHasEmptyList()
        {
            bool isEmpty = false;
			if (this.mCurrentTab == SCStoreSceneHeaderTags.eSCStorageFarmTab1) {
                if (this.mWoodenCabinetCropItemIDList.Count == 0) {
                    isEmpty = true;
                }
            } else if (this.mCurrentTab == SCStoreSceneHeaderTags.eSCStorageFarmTab2) {
                if (this.mWoodenCabinetTreeItemIDList.Count == 0) {
                    isEmpty = true;
                }
            }
            return isEmpty;
        }
		/// <summary>
		/// Each list gets this scene as its delegate and is reloaded. Only the current tab's list
		/// stays active, and its toggle is made non-interactable so the active tab cannot be
		/// switched off by tapping it again.
		/// </summary>
		protected override void SetupLists()
		{
			// Must run before the toggles below, since their isOn and interactable states come
			// from mCurrentTab.
			this.SetupCurrentTab ();
			if (m_CropsList != null)
            {
                m_CropsList.ListDelegate = this;
                m_CropsList.Reload();

				bool isCurrentList = (mCurrentTab == SCStoreSceneHeaderTags.eSCStorageFarmTab1);
				m_CropsList.gameObject.SetActive(isCurrentList);
				m_CropsTab.interactable = !isCurrentList;
				m_CropsTab.isOn = isCurrentList;
				ListViewDragHandler dragHandler = m_CropsList.gameObject.AddComponent<ListViewDragHandler>();
				dragHandler.SetDelegate (this);
            }
			if (m_TreesList != null)
            {
                m_TreesList.ListDelegate = this;
                m_TreesList.Reload();

				bool isCurrentList = (mCurrentTab == SCStoreSceneHeaderTags.eSCStorageFarmTab2);
				m_TreesList.gameObject.SetActive(isCurrentList);
				m_TreesTab.interactable = !isCurrentList;
				m_TreesTab.isOn = isCurrentList;
				ListViewDragHandler dragHandler = m_TreesList.gameObject.AddComponent<ListViewDragHandler>();
				dragHandler.SetDelegate (this);
            }
		}
		/// <summary>
		/// Opens on crops if any are stored, else on trees if any are, and falls back to crops when
		/// both are empty.
		/// </summary>
		private void SetupCurrentTab()
		{
			if (this.mWoodenCabinetCropItemIDList.Count > 0) {
				this.mCurrentTab = SCStoreSceneHeaderTags.eSCStorageFarmTab1;
			} else if (this.mWoodenCabinetTreeItemIDList.Count > 0) {
				this.mCurrentTab = SCStoreSceneHeaderTags.eSCStorageFarmTab2;
			} else {
				this.mCurrentTab = SCStoreSceneHeaderTags.eSCStorageFarmTab1;
			}
		}
        public void ReloadLists()
        {
            m_CropsList.Reload();
            m_TreesList.Reload();
        }

		/// <summary>
		/// The order matters: the data is rebuilt before the lists reload so their cell counts
		/// match, and the UI is updated last.
		/// </summary>
		public override void Reload()
		{
			base.Reload();
            this.LoadListData ();
            this.ReloadLists ();
			this.UpdateUI ();
		}

		public void OnEnterTab(SCStoreSceneHeaderTags inTab)
		{
			switch(inTab)
			{
			case SCStoreSceneHeaderTags.eSCStorageFarmTab1:
				m_CropsList.gameObject.SetActive(true);
				break;

			case SCStoreSceneHeaderTags.eSCStorageFarmTab2:
				m_TreesList.gameObject.SetActive(true);
				break;
			}
		}
		
		public void OnExitTab(SCStoreSceneHeaderTags inTab)
		{
			switch(inTab)
			{
			case SCStoreSceneHeaderTags.eSCStorageFarmTab1:
					m_CropsList.gameObject.SetActive(false);
				break;

			case SCStoreSceneHeaderTags.eSCStorageFarmTab2:
					m_TreesList.gameObject.SetActive(false);
				break;
			}
		}
		/// <summary>
		/// Both toggles fire here: the one turning on enters its tab, and the one turning off only
		/// hides its list.
		/// </summary>
		public void OnTabValueChanged(UnityEngine.UI.Toggle inTab)
		{
			SCStoreSceneHeaderTags tag = SCStoreSceneHeaderTags.eSCStorageFarmTab1;
			// An active toggle becomes non-interactable, and a toggle that has been switched off
			// becomes tappable again.
			inTab.interactable = !inTab.isOn;

			if(m_CropsTab == inTab)
				tag = SCStoreSceneHeaderTags.eSCStorageFarmTab1;
			else if(m_TreesTab == inTab)
				tag = SCStoreSceneHeaderTags.eSCStorageFarmTab2;

			// Entering a tab clears SelectedEntityId, so GetSelectedFarmItemId falls back to the
			// new tab's first item.
			if(inTab.isOn)
			{
				SCAudioManager.SC_PLAY_SFX("tap");

				mCurrentTab = tag;
				this.OnEnterTab(mCurrentTab);
                this.SelectedEntityId = 0;
                this.UpdateUI();
                //------------
				// Delegate must be the
				// storage scene handler.
				if(m_StorageDelegate != null)
					m_StorageDelegate.UpdateScene();
			}
			else
				this.OnExitTab(tag);
		}
		/// <summary>
		/// Returns the total units stored, not the number of kinds: a crop with 3 and a tree with 5
		/// give 8.
		/// </summary>
		public override uint GetCurrentStorageCapacity()
		{
			uint woodenCabinetCurrentCount = 0;

			Dictionary<uint, uint> woodenCabinetItemList = SCGameStateManager.Instance.GetAvailableWoodenCabinetIngredients();
			foreach(int cropId in this.mWoodenCabinetCropItemIDList) {
				int tmpCrop = cropId;
				woodenCabinetCurrentCount += woodenCabinetItemList [(uint)tmpCrop];
			}

			foreach(int treeId in this.mWoodenCabinetTreeItemIDList) {
				int tmpTree = treeId;
				woodenCabinetCurrentCount += woodenCabinetItemList [(uint)tmpTree];
			}

			return woodenCabinetCurrentCount;
		}

		//--------
		// list delegate.
		//
		public UnityEngine.Vector2 ListItemOrder(UnityEngine.GameObject list)
		{
			// There are always at least 8 cells (4 rows of 2), so 5 items give 8 cells and 4 rows.
			// Above 8, the row count is rounded up: 9 items give (9 + 1) / 2 = 5 rows.
			uint minVisibleCount = 8;	//--4 rows x 2 columns = 8 total.
			if(list == m_CropsList.gameObject)
			{
				minVisibleCount = (uint)(this.mWoodenCabinetCropItemIDList.Count > minVisibleCount ? this.mWoodenCabinetCropItemIDList.Count: (int)minVisibleCount);
			}
			else if(list == m_TreesList.gameObject)
			{
				minVisibleCount = (uint)(this.mWoodenCabinetTreeItemIDList.Count > minVisibleCount ? this.mWoodenCabinetTreeItemIDList.Count: (int)minVisibleCount);
			}
			//----
			// display rows = count / items per row.
			//			                     
			return new UnityEngine.Vector2(2, (minVisibleCount + 1) / 2);
        }
        /// <summary>
        /// Called for each cell; cells past the end of the list get no ItemId, which is how the
        /// padding cells counted in ListItemOrder stay empty.
        /// </summary>
        public UnityEngine.GameObject ListItemAtIndex(UnityEngine.GameObject list, int x, int y)
        {
            // Row-major over 2 columns: x = 1, y = 2 gives index 5.
            int itemIndex = x + (y * 2);
            UnityEngine.GameObject itemRef = GameObject.Instantiate(m_ListItemPrefab);
            StoreListItem listItem = itemRef.GetComponent<StoreListItem>();
			listItem.SetDelegate (this);
            if (list == m_CropsList.gameObject)
            {
                if (itemIndex < this.mWoodenCabinetCropItemIDList.Count) {
                    listItem.ItemId = this.mWoodenCabinetCropItemIDList [itemIndex];
               }
            }
            else if (list == m_TreesList.gameObject)
            {
                if (itemIndex < this.mWoodenCabinetTreeItemIDList.Count) {
                    listItem.ItemId = this.mWoodenCabinetTreeItemIDList [itemIndex];
                }
            }
            listItem.Setup ();
            listItem.UpdateItem ();

            //--------------
			// Get the farm item information to populate image.
			//
			SCGameEntity entity = SCGameEntityManager.Instance.GetGameEntity ((uint)listItem.ItemId);
			// Icons are loaded only for known entities that have a positive count; each loaded
			// texture name is reported to the storage delegate.
			if(entity != null && listItem.ItemCount > 0) {
				SCGameObjectManager.Instance.FillItemForElement(listItem.m_Icon, entity.GetEntityType(),(int)entity.GetEntityID(),true,(Texture2D texObj)=>{
					if(texObj != null){
						if(m_StorageDelegate != null) {
							m_StorageDelegate.SetLoadedTextureName(texObj.name);
						}
					}
				},"StoreWoodenCabinetScene/", true);
			}
			return itemRef;
		}
		/// <summary>
		/// Maps the tab value to its list; any other value gives null, which EnableListScroll
		/// ignores.
		/// </summary>
		private ListHandler GetSelectedList(int inSelectedTab)
		{
			ListHandler selectedList = null;

			switch(inSelectedTab)
			{
			case (int)SCStoreSceneHeaderTags.eSCStorageFarmTab1:
				selectedList = m_CropsList;		
				break;

			case (int)SCStoreSceneHeaderTags.eSCStorageFarmTab2:
				selectedList = m_TreesList;		
				break;
			}

			return selectedList;
		}

		//----------
		// Enables/disables scrolling - 
		// based on if it is ok to respond to off-list events.
		//
		private void EnableListScroll(bool inState)
		{
			// Used to freeze scrolling while a hold popup is open; OnEndDrag turns it back on.
			ListHandler currentList = GetSelectedList ((int)mCurrentTab);

			if(currentList != null)
				currentList.SetCanScroll(inState);
		}

		//------
		// ListItem handler.
		//
		public void OnListItemPointerDown(StoreListItem inListItem)
		{
			// Both flags are armed on press. If neither pointer up, exit nor click clears the
			// tap-hold flag within 0.4 s, the press becomes a hold: clicking is disabled and the
			// info panel opens above the item.
			if(inListItem != null && inListItem.ItemId > 0 && inListItem.ItemCount > 0)
			{
				mListItemCanRespondToClick = true;
				mListItemCanRespondToTapHold = true;

				LeanTween.delayedCall(0.4f, delegate() {

					if(mListItemCanRespondToTapHold) {
						mListItemCanRespondToClick = false;
						this.EnableListScroll(false);

						Vector3 pos = inListItem.gameObject.transform.position;
						RectTransform rect = inListItem.gameObject.GetComponent<RectTransform>();
						// Half the item height is passed so the panel can be placed relative to
						// the item's edge rather than its centre.
						float offset = rect.rect.height/2.0f;

						int selectedItemId = inListItem.ItemId;

						m_ItemInfoPanel.SetupItemInfoDetail (selectedItemId, "storageScene/");
						m_ItemInfoPanel.ShowItemPanel(pos,offset);
					}
				});
			}
		}

		/// <summary>
		/// A release before the 0.4 s delay cancels the pending info popup.
		/// </summary>
		public void OnListItemPointerUp(StoreListItem inListItem)
		{
			if(inListItem != null){
				mListItemCanRespondToTapHold = false;
			}
		}

		/// <summary>
		/// If a hold already opened the popup, mListItemCanRespondToClick is false. The click then
		/// only re-arms clicking and hides the panel, and does not select the item.
		/// </summary>
		public void OnListItemPointerClick(StoreListItem inListItem)
		{
			if(inListItem != null && inListItem.ItemId > 0 && inListItem.ItemCount > 0)
			{
				mListItemCanRespondToTapHold = false;
				if(mListItemCanRespondToClick) {
					SelectedEntityId = (uint)inListItem.ItemId;

					//----------
					// Update parent scene
					// by invoking delegate.
					//
					if(m_StorageDelegate != null) {
						m_StorageDelegate.UpdateScene();
					}
				} else {
					mListItemCanRespondToClick = true;
					m_ItemInfoPanel.HideItemPanel();
				}
			}
		}

		/// <summary>
		/// Leaving the item cancels a pending hold and closes any open info panel.
		/// </summary>
		public void OnListItemPointerExit(StoreListItem inListItem)
		{
			if(inListItem != null)
			{
				mListItemCanRespondToTapHold = false;
				m_ItemInfoPanel.HideItemPanel();
			}
		}
		
		//---------------
		// Selectable View (Cell) Delegate.
		//
		public void SelectedObject(object sendingObj, object selectedObj)
		{
			// The tag encodes the pointer phase: 0 is down, 1 up, 2 click and 3 exit. Any other
			// value is ignored.
			int selectedTag = System.Convert.ToInt32(selectedObj);
			if (selectedTag == 0) {
				UnityEngine.GameObject gameObj = sendingObj as UnityEngine.GameObject;
				StoreListItem listItem = gameObj.GetComponent<StoreListItem>();

				this.OnListItemPointerDown(listItem);

			} else if (selectedTag == 1) {
				UnityEngine.GameObject gameObj = sendingObj as UnityEngine.GameObject;
				StoreListItem listItem = gameObj.GetComponent<StoreListItem>();

				this.OnListItemPointerUp(listItem);
			} else if (selectedTag == 2) {
				UnityEngine.GameObject gameObj = sendingObj as UnityEngine.GameObject;
				StoreListItem listItem = gameObj.GetComponent<StoreListItem>();

				this.OnListItemPointerClick(listItem);
			} else if (selectedTag == 3) {
				UnityEngine.GameObject gameObj = sendingObj as UnityEngine.GameObject;
				StoreListItem listItem = gameObj.GetComponent<StoreListItem>();

				this.OnListItemPointerExit(listItem);
			}
		}

		//----------
		// Drag delegate.
		//
		public void OnBeginDrag ()
		{
		}
		public void OnDrag ()
		{
		}
		/// <summary>
		/// Ending a drag undoes a hold: scrolling comes back, the pending popup is cancelled, and
		/// the info panel is hidden.
		/// </summary>
		public void OnEndDrag ()
		{
			this.EnableListScroll (true);
			mListItemCanRespondToTapHold = false;
			m_ItemInfoPanel.HideItemPanel ();
		}
	}
}

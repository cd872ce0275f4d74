/*
 * Runs a three-tab storage dialog in which each tab shows one child storage scene: steam table,
 * refrigerator or wooden rack. SetupScene must run first. It hides every tab, binds each child
 * scene to a storage game object and to this dialog as its delegate, then shows the requested tab
 * through SelectTab. SelectTab and RestorePreviousTab share mPreviousStorageTab, so the old tab is
 * hidden before the new one is shown. Every frame, Update refreshes the capacity label and the
 * empty-list message from the selected child, and OnDestroy detaches the delegates again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using StarChef;
using Neuron;

namespace StarChef
{
    public class StorageUIScene : DialogScene, StorageSceneDelegate
    {
        public Text mHeaderText;
        public Text mListEmptyText;
        
        public TabOnOffControl mStorageTabSteamTable;
        public TabOnOffControl mStorageTabRefrigerator;
        public TabOnOffControl mStorageTabWoodenRack;
        
        public GameObject mStorageSteamTableScene;
        public GameObject mStorageRefrigeratorScene;
        public GameObject mStorageWoodenRackScene;
        
        public Button mCloseControl;
        public Text mCapacityText;
        public Text mCapacityValue;
        
        /// <summary>
        /// Tab whose toggle and scene are currently switched on; RestorePreviousTab turns it off
        /// before another tab is shown.
        /// </summary>
        private StorageUITabNames mPreviousStorageTab = StorageUITabNames.eStorageUITabSteamTable;
        /// <summary>
        /// Tab that UpdateCapacityValue reads its figures from; SetupScene and SelectTab both
        /// overwrite it.
        /// </summary>
        private StorageUITabNames mSelectedStorageTab = StorageUITabNames.eStorageUITabSteamTable;
        private uint mStorageGameObjectID = 0;
        
        /// <summary>
        /// Sets the base dialog flag CanCloseDialogForOutsideTap before any setup runs.
        /// </summary>
        private StorageUIScene() {
            CanCloseDialogForOutsideTap = true;
        }
        
        /// <summary>
        /// Clears each child scene's StorageDelegate so the children stop holding a reference to
        /// this dialog once it is destroyed. Children that are missing or lack their component are
        /// skipped.
        /// </summary>
        public override void OnDestroy()
        {   
            if(mStorageSteamTableScene != null)
            {
				StoreRecipeScene lSteamTable = mStorageSteamTableScene.GetComponent<StoreRecipeScene>();
				if( lSteamTable != null )
				{
					lSteamTable.StorageDelegate = null;
				}
            }
            
            if(mStorageRefrigeratorScene != null)
            {
				StoreRefrigeratorScene lStoreRefr			= mStorageRefrigeratorScene.GetComponent<StoreRefrigeratorScene>();
				if( lStoreRefr != null )
				{
					lStoreRefr.StorageDelegate = null;
				}
            }
            
            if(mStorageWoodenRackScene != null)
            {
				StoreWoodenCabinetScene lStoreWoodenCabinet = mStorageWoodenRackScene.GetComponent<StoreWoodenCabinetScene>();
				if( lStoreWoodenCabinet != null )
				{
					lStoreWoodenCabinet.StorageDelegate = null;
				}
			}
            
            base.OnDestroy();
        }

		/// <summary>
		/// Polls every frame, so the capacity text follows changes made inside the child scenes
		/// without them having to notify this dialog.
		/// </summary>
		public void Update() {
			UpdateScene();
		}
        
        public uint StorageGameObjectID
        {
            get
            {
                return mStorageGameObjectID;
            }
            set
            {
                mStorageGameObjectID = value;
            }
        }
        
        /// <summary>
        /// Builds the dialog. Only the child scene matching inTab receives
        /// inShouldAutomaticallyShowAllViews; the other two always get false. For example, inTab =
        /// Refrigerator with the flag true gives steam table false, refrigerator true and wooden
        /// rack false.
        /// </summary>
        public void SetupScene(StorageUITabNames inTab, bool inShouldAutomaticallyShowAllViews = false) {
            mSelectedStorageTab = inTab;

            // Starts from all tabs hidden, so the later SelectTab only has to switch one tab on.
            ClearAllTabInfo();
            
            mCloseControl.onClick.AddListener(CloseDialog);

			SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeaderText, "store_header_text");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeaderText, "store_dlg_emty_itm");
			
			mListEmptyText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey("STORAGE_DLG_EMTY_ITM", String.Empty) );
			// The empty-list message stays hidden until UpdateCapacityValue asks the selected
			// child whether its list is empty.
			mListEmptyText.gameObject.SetActive(false);

			if(mCapacityText != null) {
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mCapacityText, "refri_capacity", false, false);
				// Appends a colon to the configured capacity label, e.g. "Capacity" becomes
				// "Capacity:".
				mCapacityText.SetText(string.Format("{0}:", mCapacityText.text));
			}

			if(mCapacityValue != null) {
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mCapacityValue, "refri_capacity_val", true, false);
			}
            
            if(mStorageSteamTableScene != null)
            {
				StoreRecipeScene lStoreRecipeScene = mStorageSteamTableScene.GetComponent<StoreRecipeScene>();
				if(lStoreRecipeScene != null)
				{
					// Binds the child to the first storage object of entity subtype 1; if none
					// exists, the child's StorageGameObjectID is left untouched. The refrigerator
					// and rack blocks below do the same with subtypes 2 and 3.
					List<SCGameObject> lGameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeStorage, 1u, false);
					
					if(lGameObjects.Count > 0)
					{
						SCGameObject lDoneBench = lGameObjects[0];
						lStoreRecipeScene.StorageGameObjectID = lDoneBench.GetObjectID();
					}

					// Registering this dialog lets the child call back through
					// StorageSceneDelegate, e.g. StorageSceneClose.
					lStoreRecipeScene.StorageDelegate = this;
					
					bool lIsAllViewsAutomaticallyAdded = inShouldAutomaticallyShowAllViews;
					if(mSelectedStorageTab != StorageUITabNames.eStorageUITabSteamTable)
					{
						lIsAllViewsAutomaticallyAdded = false;
					}
					
					lStoreRecipeScene.SetupScene(lIsAllViewsAutomaticallyAdded);
				}
            }
            
            if(mStorageRefrigeratorScene != null)
            {
				StoreRefrigeratorScene lStorageRefrigScene = mStorageRefrigeratorScene.GetComponent<StoreRefrigeratorScene>();
				if(lStorageRefrigScene != null)
				{
					List<SCGameObject> lGameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeStorage, 2u, false);
					
					if(lGameObjects.Count > 0)
					{
						SCGameObject lDoneBench = lGameObjects[0];
						lStorageRefrigScene.StorageGameObjectID = lDoneBench.GetObjectID();
					}

					lStorageRefrigScene.StorageDelegate = this;
					
					bool lIsAllViewsAutomaticallyAdded = inShouldAutomaticallyShowAllViews;
					if(mSelectedStorageTab != StorageUITabNames.eStorageUITabRefrigerator)
					{
						lIsAllViewsAutomaticallyAdded = false;
					}
					
					lStorageRefrigScene.SetupScene(lIsAllViewsAutomaticallyAdded);
				}
            }
            
            if(mStorageWoodenRackScene != null)
            {
				StoreWoodenCabinetScene lStoreWoodenCabinet = mStorageWoodenRackScene.GetComponent<StoreWoodenCabinetScene>();
				if(lStoreWoodenCabinet != null)
				{
					List<SCGameObject> lGameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeStorage, 3u, false);
					
					if(lGameObjects.Count > 0)
					{
						SCGameObject lDoneBench = lGameObjects[0];
						lStoreWoodenCabinet.StorageGameObjectID = lDoneBench.GetObjectID();
					}

					lStoreWoodenCabinet.StorageDelegate = this;
					
					bool lIsAllViewsAutomaticallyAdded = inShouldAutomaticallyShowAllViews;
					if(mSelectedStorageTab != StorageUITabNames.eStorageUITabWoodenRack)
					{
						lIsAllViewsAutomaticallyAdded = false;
					}
					
					lStoreWoodenCabinet.SetupScene(lIsAllViewsAutomaticallyAdded);
				}
			}
            
            // Runs only after all children are set up, because SelectTab reads capacity from the
            // now-configured child.
            SelectTab(mSelectedStorageTab);
        }
        
        /// <summary>
        /// Switches the visible tab, sets the header text for it and refreshes the capacity
        /// display.
        /// </summary>
        public void SelectTab(StorageUITabNames inSelectedTab)
        {
            mSelectedStorageTab = inSelectedTab;
            // This must run before mPreviousStorageTab is overwritten below, otherwise the old tab
            // would be looked up as the new one and stay visible. Reselecting the current tab
            // hides it and then shows it again.
            RestorePreviousTab();
            
            mPreviousStorageTab = inSelectedTab;

            switch(inSelectedTab)
            {
                case StorageUITabNames.eStorageUITabSteamTable:
				{
					if(mHeaderText != null) {
						mHeaderText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey("STORAGE_DIALOG_HEADER_RECIPE", String.Empty ));
					}
					
					mStorageTabSteamTable.SetState(true);
					mStorageSteamTableScene.SetActive(true);
                }
                break;
                
                case StorageUITabNames.eStorageUITabRefrigerator:
				{
					if(mHeaderText != null) {
						mHeaderText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey("STORAGE_DIALOG_HEADER_REFRIG", String.Empty ));
					}
					
					mStorageTabRefrigerator.SetState(true);
					mStorageRefrigeratorScene.SetActive(true);
                }
                break;
                case StorageUITabNames.eStorageUITabWoodenRack:
				{
					if(mHeaderText != null) {
						mHeaderText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey("STORAGE_DIALOG_HEADER_WOODEN", String.Empty ));
					}
					
					mStorageTabWoodenRack.SetState(true);
					mStorageWoodenRackScene.SetActive(true);
                }
                break;
                // An unknown tab value shows nothing and leaves the header as it was. It is still
                // stored as the previous tab.
                default:
				{
				}
		        break;
            }
            
            OnTabSwitched();
        }
        
        /// <summary>
        /// Turns off the toggle and scene of mPreviousStorageTab only; the other tabs are left as
        /// they are.
        /// </summary>
        public void RestorePreviousTab()
        {
            switch(mPreviousStorageTab)
            {
                case StorageUITabNames.eStorageUITabSteamTable:
				{
					mStorageTabSteamTable.SetState(false);
					mStorageSteamTableScene.SetActive(false);
                }
                break;
                
                case StorageUITabNames.eStorageUITabRefrigerator:
				{
					mStorageTabRefrigerator.SetState(false);
					mStorageRefrigeratorScene.SetActive(false);
                }
                break;
                case StorageUITabNames.eStorageUITabWoodenRack:
				{
					mStorageTabWoodenRack.SetState(false);
					mStorageWoodenRackScene.SetActive(false);
                }
		        break;
                default:
				{
				}
		        break;
            }
        }
        
        /// <summary>
        /// Unlike RestorePreviousTab, this switches off all three toggles and scenes, whatever tab
        /// was last shown.
        /// </summary>
        public void ClearAllTabInfo()
        {
			mStorageTabSteamTable.SetState(false);
			mStorageSteamTableScene.SetActive(false);
			
			mStorageTabRefrigerator.SetState(false);
			mStorageRefrigeratorScene.SetActive(false);

			mStorageTabWoodenRack.SetState(false);
			mStorageWoodenRackScene.SetActive(false);
        }
        
        private void OnTabSwitched()
        {
            UpdateCapacityValue();
        }
        
        /// <summary>
        /// Reads the stored count and the capacity from the selected child and writes them as
        /// "capacity/count". If the child scene or its component is missing, both stay 0 and the
        /// label reads "0/0", while the empty-list message keeps its previous state.
        /// </summary>
        public void UpdateCapacityValue()
        {
            int lTotalCountStored = 0;
            int lCountAvailable = 0;
            
            if(mSelectedStorageTab == StorageUITabNames.eStorageUITabSteamTable)
            {
				if(mStorageSteamTableScene != null)
				{
					StoreRecipeScene lStoreRecipeScene			= mStorageSteamTableScene.GetComponent<StoreRecipeScene>();
					if(lStoreRecipeScene != null)
					{
						lTotalCountStored						= (int)lStoreRecipeScene.GetCurrentStorageCapacityCount();
						lCountAvailable							= (int)lStoreRecipeScene.GetCurrentStorageCapacity();
						
						mListEmptyText.gameObject.SetActive(lStoreRecipeScene.IsCurrentTabHasEmptyList());
					}
				}
            }
			else if(mSelectedStorageTab == StorageUITabNames.eStorageUITabRefrigerator)
			{
				if(mStorageRefrigeratorScene != null)
				{
					StoreRefrigeratorScene lStoreRefrigeratorScene	= mStorageRefrigeratorScene.GetComponent<StoreRefrigeratorScene>();
					if(lStoreRefrigeratorScene != null)
					{
						lTotalCountStored						= (int)lStoreRefrigeratorScene.GetCurrentStorageCapacityCount();
						lCountAvailable							= (int)lStoreRefrigeratorScene.GetCurrentStorageCapacity();

						mListEmptyText.gameObject.SetActive(lStoreRefrigeratorScene.IsCurrentTabHasEmptyList());
					}
				}
			}
			else if(mSelectedStorageTab == StorageUITabNames.eStorageUITabWoodenRack && mStorageWoodenRackScene != null)
			{
				StoreWoodenCabinetScene lStoreWoodenCabinetScene		= mStorageWoodenRackScene.GetComponent<StoreWoodenCabinetScene>();
				if(lStoreWoodenCabinetScene != null)
				{
					lTotalCountStored						= (int)lStoreWoodenCabinetScene.GetCurrentStorageCapacityCount();
					lCountAvailable							= (int)lStoreWoodenCabinetScene.GetCurrentStorageCapacity();

					mListEmptyText.gameObject.SetActive(lStoreWoodenCabinetScene.IsCurrentTabHasEmptyList());
				}
			}
			
			if(mCapacityValue != null) {
				// With n0 formatting, a capacity of 1500 and a count of 12 produce "1,500/12" in
				// an English culture.
				mCapacityValue.SetText(string.Format("{0:n0}/{1:n0}", lCountAvailable, lTotalCountStored));
			}
		}
        
        /// <summary>
        /// Maps button index 0, 1 and 2 to the steam table, refrigerator and wooden rack. Any other
        /// index is ignored and plays no sound.
        /// </summary>
        public void OnTabSelected(int inTabIndex)
        {
            switch(inTabIndex)
            {
                case 0:
                {
                    SCAudioManager.SC_PLAY_SFX("tap");
                    SelectTab(StorageUITabNames.eStorageUITabSteamTable);
                }
                break;
                case 1:
                {
                    SCAudioManager.SC_PLAY_SFX("tap");
                    SelectTab(StorageUITabNames.eStorageUITabRefrigerator);
                }
                break;
                case 2:
                {
                    SCAudioManager.SC_PLAY_SFX("tap");
                    SelectTab(StorageUITabNames.eStorageUITabWoodenRack);
                }
                break;
            }
        }
        
		/// <summary>
		/// Lets a child scene close the whole dialog through the delegate.
		/// </summary>
		public void StorageSceneClose() {
			CloseDialog();
		}

        
        /// <summary>
        /// Records a texture name once; duplicates are not added again, and nothing happens when
        /// mLoadedTextureNames is null.
        /// </summary>
        public void SetLoadedTextureName(string inTextureName) {
            if(mLoadedTextureNames != null && mLoadedTextureNames.Contains(inTextureName) == false) {
                mLoadedTextureNames.Add(inTextureName);
            }
        }

		/// <summary>
		/// Called each frame from Update; it only refreshes the capacity figures.
		/// </summary>
		public void UpdateScene() {
			UpdateCapacityValue();
		}
        
    }
}

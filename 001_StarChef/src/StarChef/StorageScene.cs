/*
 * Drives a storage screen where the player either raises a storage object's capacity by spending
 * two kinds of collectibles or, when no upgrade is available, empties out an item. Every helper
 * looks the storage object up again by StorageGameObjectID through SCGameObjectManager, finds the
 * upgrade tier from the current capacity, and compares the required collectible counts with what
 * SCUserDetailsManager says the player owns. SetupScene wires the buttons and text, runs the
 * overridable tab and list hooks, fills the upgrade panel and then calls UpdateUI, which switches
 * between upgrade mode and remove mode. When the player is short of collectibles, the upgrade path
 * opens an instant-purchase dialog whose callback InstantUpgradeStorage completes the upgrade;
 * otherwise UpgradeStorage spends the collectibles directly. Derived scenes supply capacity
 * totals, list contents and removable items through the virtual members, and an optional
 * StorageSceneDelegate is told to refresh after each change.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class StorageScene : MonoBehaviour, ItemInfoToolTipDelegate
	{
	    /// <summary>
	    /// Id of the storage object this screen edits. Every collectible, capacity and upgrade
	    /// helper below looks it up through SCGameObjectManager and casts the result, so it must be
	    /// set before SetupScene or any of those helpers runs.
	    /// </summary>
	    private uint m_StorageGameObjectID = 0;

	    private uint m_SelectedEntityId = 0;

	    public uint SelectedEntityId
	    {
	        set
	        {
	            m_SelectedEntityId = value;
	        }

	        get
	        {
	            return m_SelectedEntityId;
	        }
	    }
		/// <summary>
		/// Scene references assigned in the inspector. Most are null-checked before use, but
		/// SetupScene activates m_TabGroup and m_ListGroup without a check, so those two must be
		/// assigned.
		/// </summary>
		public GameObject m_TabGroup = null;
		public GameObject m_ListGroup = null;
		public GameObject m_ListItemPrefab = null;
		public Button m_UpgradeButton = null;
		public Button m_EmptyButton = null;
		public Text m_UpgradeText = null;
		public Text m_EmptyText = null;
		public StoreUpgradePanel m_UpgradePanel = null;
		public StoreItemRemovePanel m_ItemRemovePanel = null;
		public StorageItemInfoPanel m_ItemInfoPanel = null;

        public uint StorageGameObjectID
        {
            set
            {
                m_StorageGameObjectID = value;
            }

            get
            {
                return m_StorageGameObjectID;
            }
        }

        /// <summary>
        /// Optional listener that is told to refresh (UpdateScene), to close (StorageSceneClose) or
        /// to note a loaded texture; every call site skips it when it is null.
        /// </summary>
        protected StorageSceneDelegate m_StorageDelegate = null;
        public StorageSceneDelegate StorageDelegate
        {
            set
            {
                m_StorageDelegate = value;
            }

            get
            {
                return m_StorageDelegate;
            }
        }

        /// <summary>
        /// Awake sets click response on and tap-hold off.
        /// </summary>
        protected bool mListItemCanRespondToClick = false;
        protected bool mListItemCanRespondToTapHold = false;

        /// <summary>
        /// Hides the shared UI buttons while this screen is open, and the top menu too except on
        /// iPad. OnDestroy sets them back, so the two calls must stay paired. The info panel gets
        /// this scene as its tooltip delegate.
        /// </summary>
        public void Awake()
        {
            if (SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null)
            {
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIButtonsVisibility(false, true, false);
                if (!SCUtilities.IsDeviceIPad())
                {
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(false, true);
                }
            }

            if (m_ItemInfoPanel != null)
            {
                m_ItemInfoPanel.mDelegate = this;
            }

            mListItemCanRespondToClick = true;
            mListItemCanRespondToTapHold = false;
        }

        /// <summary>
        /// Reverses Awake: restores the buttons and the top menu, and detaches this scene from the
        /// info panel so the panel no longer points at a destroyed object.
        /// </summary>
        public void OnDestroy()
        {
            if (SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null)
            {
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIButtonsVisibility(true, true, false);
                if (!SCUtilities.IsDeviceIPad())
                {
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(true, true);
                }
            }

            if (m_ItemInfoPanel != null)
            {
                m_ItemInfoPanel.mDelegate = null;
            }
        }

        // Required Item 1
        protected uint GetCollectible1ItemType()
        {
            uint Collectible1ItemType = 0;
            // The storage object's entity ref is cast to SCUtilityItem. Its required-collectible
            // list is read at index 0 here and at index 1 in GetCollectible2ItemType, so it must
            // hold at least two entries.
            SCUtilityItem Item = (SCUtilityItem)SCGameObjectManager.Instance.GetGameObjectFromId(m_StorageGameObjectID).GetGameEntityRef();

            Collectible1ItemType = Item.GetRequiredCollectibleItems()[0];
            return Collectible1ItemType;
        }

        // Required Item 2
        protected uint GetCollectible2ItemType()
        {
            uint Collectible2ItemType = 0;
            SCUtilityItem Item = (SCUtilityItem)SCGameObjectManager.Instance.GetGameObjectFromId(m_StorageGameObjectID).GetGameEntityRef();

            Collectible2ItemType = Item.GetRequiredCollectibleItems()[1];
            return Collectible2ItemType;
        }

        // Required Count of Item 1 to upgrade
        protected int GetCountOfCollectible1UserNeed()
        {
            int Collectible1Count = 0;

            // The tier is found by scanning the upgrade states in list order for the first one
            // whose mCapacity is above the current capacity. Example: with capacities 20, 30 and
            // 40 and a current capacity of 30, Index ends at 2, so the tier-40 requirement is
            // returned.
            SCStorageObject Item = (SCStorageObject)SCGameObjectManager.Instance.GetGameObjectFromId(m_StorageGameObjectID);
            SCUtilityItem ItemTypeItem = (SCUtilityItem)Item.GetGameEntityRef();
            uint Currentcapacity = Item.GetStorageCapacity();

            List<SCStorageUpgrade> UpgradeStates = ItemTypeItem.GetUpgradeStates();
            uint UpgradeLevels = (uint)UpgradeStates.Count;
            int Index = 0;

            for (Index = 0; Index < UpgradeStates.Count; ++Index)
            {
                if (Currentcapacity < UpgradeStates[Index].mCapacity)
                {
                    break;
                }
            }

            // If the current capacity already reaches every tier, the loop ends with Index equal
            // to the count and the last tier's requirement is reused. An empty tier list returns
            // 0.
            Collectible1Count = 0;

            if (Index < UpgradeLevels)
            {
                Collectible1Count = (int)UpgradeStates[Index].mCollectiblesRequired[0];
            }
            else
            {
                if (UpgradeLevels > 0)
                {
                    Collectible1Count = (int)UpgradeStates[(int)UpgradeLevels - 1].mCollectiblesRequired[0];
                }
            }

            return Collectible1Count;
        }

        // Owned Count of Item 1
        protected int GetCountOfCollectible1UserHave()
        {
            int Collectible1Count = 0;

            Collectible1Count = SCUserDetailsManager.Instance.GetCountForCollectibleItem(GetCollectible1ItemType());

            return Collectible1Count;
        }

        // Owned Count of Item 2
        protected int GetCountOfCollectible2UserHave()
        {
            int Collectible2Count = 0;

            Collectible2Count = SCUserDetailsManager.Instance.GetCountForCollectibleItem(GetCollectible2ItemType());

            return Collectible2Count;
        }

        // Required Count of Item2 to upgrade
        protected int GetCountOfCollectible2UserNeed()
        {
            int Collectible2Count = 0;

            // Uses the same tier search as GetCountOfCollectible1UserNeed but reads slot 1 of
            // mCollectiblesRequired instead of slot 0. The two searches must stay in step so that
            // both needed counts come from the same tier.
            SCStorageObject Item = (SCStorageObject)SCGameObjectManager.Instance.GetGameObjectFromId(m_StorageGameObjectID);
            SCUtilityItem ItemTypeItem = (SCUtilityItem)Item.GetGameEntityRef();
            uint Currentcapacity = Item.GetStorageCapacity();

            List<SCStorageUpgrade> UpgradeStates = ItemTypeItem.GetUpgradeStates();
            uint UpgradeLevels = (uint)UpgradeStates.Count;
            int Index = 0;

            for (Index = 0; Index < UpgradeStates.Count; ++Index)
            {
                if (Currentcapacity < UpgradeStates[Index].mCapacity)
                {
                    break;
                }
            }

            Collectible2Count = 0;

            if (Index < UpgradeLevels)
            {
                Collectible2Count = (int)UpgradeStates[Index].mCollectiblesRequired[1];
            }
            else
            {
                if (UpgradeLevels > 0)
                {
                    Collectible2Count = (int)UpgradeStates[(int)UpgradeLevels - 1].mCollectiblesRequired[1];
                }
            }

            return Collectible2Count;
        }

        // Cash to buy Remaining Item1
        protected uint GetCollectible1InstantCash()
        {
            // The cost is the shortfall times the collectible's cash price, e.g. need 10, have 4,
            // price 25 gives 6 * 25 = 150. The subtraction is done in int and checked first, so a
            // surplus returns 0 instead of being cast to uint while negative.
            if ((GetCountOfCollectible1UserNeed() - GetCountOfCollectible1UserHave()) > 0)
            {
                return (uint)((GetCountOfCollectible1UserNeed() - GetCountOfCollectible1UserHave()) * SCGameEntityManager.Instance.GetGameEntity(GetCollectible1ItemType()).GetPriceCash());
            }

            return 0;
        }

        // Cash to buy Remaining Item2
        protected uint GetCollectible2InstantCash()
        {
            // Applies the same shortfall-times-price rule to the second collectible. Each call
            // re-reads the counts and the tier, so the value follows the latest owned totals.
            if (GetCountOfCollectible2UserNeed() - GetCountOfCollectible2UserHave() > 0)
            {
                return (uint)((GetCountOfCollectible2UserNeed() - GetCountOfCollectible2UserHave()) * SCGameEntityManager.Instance.GetGameEntity(GetCollectible2ItemType()).GetPriceCash());
            }

            return 0;
        }

        /// <summary>
        /// Capacity the storage reaches after the upgrade, as computed by SCGameObjectManager. It
        /// is shown in the panel and written by both upgrade paths.
        /// </summary>
        protected uint GetNewStorageCapacity()
        {
            uint NewStorageCapacity = (uint)SCGameObjectManager.Instance.GetNewStorageCapacity(StorageGameObjectID);
            return NewStorageCapacity;
        }

        /// <summary>
        /// Current fill count of the storage, taken from SCGameObjectManager and cast to uint.
        /// UpdateUI reads it next to GetCurrentStorageCapacity.
        /// </summary>
        public uint GetCurrentStorageCapacityCount()
        {
            uint StorageCapacityCount = (uint)SCGameObjectManager.Instance.GetCurrentStorageCapacityCount(StorageGameObjectID);
            return StorageCapacityCount;
        }

        public virtual uint GetCurrentStorageCapacity()
        {
            return 0; // this needs to be overriden
        }

        /// <summary>
        /// Drives the choice between upgrade mode and remove mode in UpdateUI. In SetupScene it
        /// also decides whether auto-show opens the upgrade flow or the remove panel.
        /// </summary>
        protected bool CanUpgradeStorageCapacity()
        {
            bool CanUpgrade = SCGameObjectManager.Instance.CanUpgradeStorageCapacity(StorageGameObjectID);
            return CanUpgrade;
        }

	    /// <summary>
	    /// Order matters here. Listeners are cleared before they are added, so repeated setup calls
	    /// do not stack click handlers. The list hooks run before UpdateUI because UpdateUI asks
	    /// GetRemovableListItem for an item from the loaded lists.
	    /// </summary>
	    public virtual void SetupScene(bool inShouldAutomaticallyShowAllViews = false)
		{
		    m_TabGroup.SetActive(true);
		    m_ListGroup.SetActive(true);

            if (m_UpgradeButton != null)
            {
                m_UpgradeButton.onClick.RemoveAllListeners();
                m_UpgradeButton.onClick.AddListener(() => { OnUpgradeButtonClick(m_UpgradeButton.gameObject); });
            }

            if (m_EmptyButton != null)
            {
                m_EmptyButton.onClick.RemoveAllListeners();
                m_EmptyButton.onClick.AddListener(() => { OnEmptyButtonClick(m_EmptyButton.gameObject); });
            }

            if(m_UpgradeText != null)
			{
				SCTextConfigManager.Instance().ApplyTextToTextComponent(m_UpgradeText, "refri_capacity_updrd");
            }

			if(m_EmptyText != null)
			{
				SCTextConfigManager.Instance().ApplyTextToTextComponent(m_EmptyText, "store_empty_text");
			}

		    SetupTabs();
		    LoadListData();
		    SetupLists();
		    SetupUpgradePanel();

            if(m_ItemRemovePanel != null)
            {
                m_ItemRemovePanel.OnRemoveItemSel = ItemRemoved;
            }

		    UpdateUI();

            // With auto-show on, the upgrade flow opens half a second later if an upgrade is
            // possible; otherwise the remove panel opens for the first removable item. That item
            // is captured now, so the delayed call shows the item found at setup time.
            if (inShouldAutomaticallyShowAllViews)
            {
                if (CanUpgradeStorageCapacity())
                {
                    LeanTween.delayedCall(0.5f, () => { ShowUpgradePanel(); });
                }
                else
                {
                    if (CanRemoveItem())
                    {
                        StoreListItem listItem = GetRemovableListItem();
                        if (listItem != null)
                        {
                            LeanTween.delayedCall(0.5f, () => { m_ItemRemovePanel.UpdatePanel(listItem.ItemId, listItem.m_Icon.sprite); m_ItemRemovePanel.Show(true); });
                        }
                    }
                }
            }

			if(m_StorageDelegate != null)
			{
				m_StorageDelegate.UpdateScene();
			}
		}

        /// <summary>
        /// Empty hooks in the base class that derived scenes fill in; SetupScene calls them in the
        /// order tabs, data, lists.
        /// </summary>
        protected virtual void SetupTabs() { }
        protected virtual void LoadListData() { }
        protected virtual void SetupLists() { }

        /// <summary>
        /// Fills the have and need labels as text such as "4" and "/10" (n0 adds group separators
        /// and no decimals). Each collectible icon comes from the entity's image path plus "/" plus
        /// its first image name. The new-capacity text set here is overwritten by UpdateUI's
        /// localized format, which SetupScene runs right after.
        /// </summary>
        public virtual void SetupUpgradePanel()
        {
            if(m_UpgradePanel != null)
            {
                m_UpgradePanel.Setup();
                m_UpgradePanel.OnUpgradeButtonClickSel = OnUpgradePanelUpgradeButtonClick;

                m_UpgradePanel.m_Collectible1HaveValueText.SetText(string.Format("{0:n0}", GetCountOfCollectible1UserHave()));
                m_UpgradePanel.m_Collectible1NeedValueText.SetText(string.Format("/{0:n0}", GetCountOfCollectible1UserNeed()));
                m_UpgradePanel.m_Collectible2HaveValueText.SetText(string.Format("{0:n0}", GetCountOfCollectible2UserHave()));
                m_UpgradePanel.m_Collectible2NeedValueText.SetText(string.Format("/{0:n0}", GetCountOfCollectible2UserNeed()));

                SCGameEntity Collectible1GameEntity = SCGameEntityManager.Instance.GetGameEntity(GetCollectible1ItemType());
                string EntityPath = SCGameEntityManager.Instance.GetImagePath(Collectible1GameEntity.GetEntityType(), (int)Collectible1GameEntity.GetEntitySubType()) + "/";
                UIUtilities.FillImage(m_UpgradePanel.m_Collectible1, EntityPath + Collectible1GameEntity.GetImageName(0) );

                SCGameEntity Collectible2GameEntity = SCGameEntityManager.Instance.GetGameEntity(GetCollectible2ItemType());
                string EntityPath2 = SCGameEntityManager.Instance.GetImagePath(Collectible2GameEntity.GetEntityType(), (int)Collectible2GameEntity.GetEntitySubType()) + "/";
                UIUtilities.FillImage(m_UpgradePanel.m_Collectible2, EntityPath2 + Collectible2GameEntity.GetImageName(0) );

                if(m_UpgradePanel.m_NewCapacityCountText != null)
                {
                    m_UpgradePanel.m_NewCapacityCountText.SetText(string.Format("{0:n0}", GetNewStorageCapacity()));
                }
            }
        }

        /// <summary>
        /// Called after a successful upgrade when CanRemoveItem is true, so that derived scenes can
        /// rebuild their lists for the new capacity.
        /// </summary>
        public virtual void Reload() { }

		/// <summary>
		/// Has two outcomes. With any collectible shortfall it sends the upgrade event with false,
		/// shows the instant dialog and returns without notifying the delegate;
		/// InstantUpgradeStorage, passed as the dialog callback, finishes the upgrade. With no
		/// shortfall it spends the collectibles and applies the new capacity here.
		/// </summary>
		public void UpgradeStorage()
		{
			SCStorageObject IdealStorageObject = (SCStorageObject)SCGameObjectManager.Instance.GetGameObjectFromId(StorageGameObjectID);
			SCGameEntity StorageGameEntity = IdealStorageObject.GetGameEntityRef();

			uint InstantCash = GetCollectible1InstantCash() + GetCollectible2InstantCash();
			if(InstantCash > 0)
            {
                // Each of the three entity IDs gets its own event code and bypass label; any other
                // ID sends no event.
                if(StorageGameEntity.GetEntityID() == 2001)
                {
                    SCEventManager.Instance.SendStorageUpgradeEvents(3, (int)GetNewStorageCapacity(), false);
                    SCEventManager.Instance.SetBypassGlobalVariables("Refigerator Upgrade", 8);
                }
                else if(StorageGameEntity.GetEntityID() == 2003)
                {
                    SCEventManager.Instance.SendStorageUpgradeEvents(2, (int)GetNewStorageCapacity(), false);
                    SCEventManager.Instance.SetBypassGlobalVariables("Vegitable Rack Upgrade", 8);
                }
                else if(StorageGameEntity.GetEntityID() == 2002)
                {
                    SCEventManager.Instance.SendStorageUpgradeEvents(1, (int)GetNewStorageCapacity(), false);
                    SCEventManager.Instance.SetBypassGlobalVariables("Steam Table", 8);
                }

                // Builds one entry per collectible with its owned and needed counts, in the same
                // order as the two cost terms summed into InstantCash.
                List<InstantPurchaseInfo> Items = new List<InstantPurchaseInfo>();

                InstantPurchaseInfo Info = new InstantPurchaseInfo();
                Info.mEntityId = (int)GetCollectible1ItemType();
                Info.mHaveCount = GetCountOfCollectible1UserHave();
                Info.mNeedCount = GetCountOfCollectible1UserNeed();
                Items.Add(Info);

                Info = new InstantPurchaseInfo();
                Info.mEntityId = (int)GetCollectible2ItemType();
                Info.mHaveCount = GetCountOfCollectible2UserHave();
                Info.mNeedCount = GetCountOfCollectible2UserNeed();
                Items.Add(Info);

                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInstantDialog(SCInstantType.eSCInstantUpgrade, InstantCash, Items, InstantUpgradeStorage, CloseDialog, OnInstantCloseButtonTapped);
                return;
			}
			else
			{
				// Spends exactly the needed counts; the no-shortfall branch guarantees the player
				// owns at least that many.
				SCUserDetailsManager.Instance.UseCollectibleItem(GetCollectible1ItemType(), GetCountOfCollectible1UserNeed());
				SCUserDetailsManager.Instance.UseCollectibleItem(GetCollectible2ItemType(), GetCountOfCollectible2UserNeed());

				// The capacity is written before the game-state limit, because the limit is read
				// back through GetStorageCapacity.
				IdealStorageObject.SetStorageCapacity(GetNewStorageCapacity());

                // Each of the three storage IDs pushes the new capacity into a different
                // game-state limit and sends the upgrade event with true. Any other ID gets only
                // the capacity change.
                if(StorageGameEntity.GetEntityID() == 2001)
                {
                    SCGameStateManager.Instance.SetMaxRefrigeratorIngredientsCount((int)IdealStorageObject.GetStorageCapacity());
                    SCEventManager.Instance.SendStorageUpgradeEvents(3, (int)GetNewStorageCapacity(), true);
                }
                else if(StorageGameEntity.GetEntityID() == 2003)
                {
                    SCGameStateManager.Instance.SetMaxWoodenCabinetIngredientsCount((int)IdealStorageObject.GetStorageCapacity());
                    SCEventManager.Instance.SendStorageUpgradeEvents(2, (int)GetNewStorageCapacity(), true);
                }
                else if(StorageGameEntity.GetEntityID() == 2002)
                {
                    SCGameStateManager.Instance.SetMaxAvailableRecipeCount((int)IdealStorageObject.GetStorageCapacity());
                    SCEventManager.Instance.SendStorageUpgradeEvents(1, (int)GetNewStorageCapacity(), true);
                }

                // Refreshes the storages in the game scene, then lets derived scenes reload their
                // lists (only when they allow removal) before UpdateUI switches modes for the new
                // state.
                SCUserInterfaceManager.Instance().GetGameScene().UpdateStorages();
				
                if (CanRemoveItem())
                {
                    Reload();
                }

				UpdateUI();

			}

            if(m_StorageDelegate != null)
			{
				m_StorageDelegate.UpdateScene();
			}
		}

        /// <summary>
        /// Shows the same dialog as the shortfall branch of UpgradeStorage and is reached from
        /// ShowUpgradePanel; when there is no shortfall it does nothing.
        /// </summary>
        void ShowInstantPurchaseDialog()
        {
            //If Owned Collectible count less than needed collectibles
            SCStorageObject IdealStorageObject = (SCStorageObject)SCGameObjectManager.Instance.GetGameObjectFromId(StorageGameObjectID);
            SCGameEntity StorageGameEntity = IdealStorageObject.GetGameEntityRef();

            uint InstantCash = GetCollectible1InstantCash() + GetCollectible2InstantCash();
            if (InstantCash > 0)
            {
                if(StorageGameEntity.GetEntityID() == 2001)
                {
                    SCEventManager.Instance.SendStorageUpgradeEvents(3, (int)GetNewStorageCapacity(), false);
                    SCEventManager.Instance.SetBypassGlobalVariables("Refigerator Upgrade", 8);
                }
                else if(StorageGameEntity.GetEntityID() == 2003)
                {
                    SCEventManager.Instance.SendStorageUpgradeEvents(2, (int)GetNewStorageCapacity(), false);
                    SCEventManager.Instance.SetBypassGlobalVariables("Vegitable Rack Upgrade", 8);
                }
                else if(StorageGameEntity.GetEntityID() == 2002)
                {
                    SCEventManager.Instance.SendStorageUpgradeEvents(1, (int)GetNewStorageCapacity(), false);
                    SCEventManager.Instance.SetBypassGlobalVariables("Steam Table", 8);
                }

                List<InstantPurchaseInfo> Items = new List<InstantPurchaseInfo>();

                InstantPurchaseInfo Info = new InstantPurchaseInfo();
                Info.mEntityId = (int)GetCollectible1ItemType();
                Info.mHaveCount = GetCountOfCollectible1UserHave();
                Info.mNeedCount = GetCountOfCollectible1UserNeed();
                Items.Add(Info);

                Info = new InstantPurchaseInfo();
                Info.mEntityId = (int)GetCollectible2ItemType();
                Info.mHaveCount = GetCountOfCollectible2UserHave();
                Info.mNeedCount = GetCountOfCollectible2UserNeed();
                Items.Add(Info);

                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInstantDialog(SCInstantType.eSCInstantUpgrade, InstantCash, Items, InstantUpgradeStorage, CloseDialog, OnInstantCloseButtonTapped);
            }
        }

        /// <summary>
        /// Callback from the instant dialog. It consumes everything the player owns of both
        /// collectibles and reports the instant option with the cash figure. It then applies the
        /// new capacity and game-state limit as UpgradeStorage does, but sends no upgrade event.
        /// </summary>
        public void InstantUpgradeStorage(object inObject)
        {
            SCUserDetailsManager.Instance.UseCollectibleItem(GetCollectible1ItemType(), GetCountOfCollectible1UserHave());
            SCUserDetailsManager.Instance.UseCollectibleItem(GetCollectible2ItemType(), GetCountOfCollectible2UserHave());

            SCStorageObject IdealStorageObject = (SCStorageObject)SCGameObjectManager.Instance.GetGameObjectFromId(StorageGameObjectID);
            uint InstantCash = GetCollectible1InstantCash() + GetCollectible2InstantCash();
            SCGameEntity StorageGameEntity = IdealStorageObject.GetGameEntityRef();
            SCEventManager.Instance.SendInstantOptionUsedEvent(5, StorageGameEntity.GetEntityName(), (int)InstantCash);

            IdealStorageObject.SetStorageCapacity(GetNewStorageCapacity());

            if(StorageGameEntity.GetEntityID() == 2001)
            {
                SCGameStateManager.Instance.SetMaxRefrigeratorIngredientsCount((int)IdealStorageObject.GetStorageCapacity());
            }
            else if(StorageGameEntity.GetEntityID() == 2003)
            {
                SCGameStateManager.Instance.SetMaxWoodenCabinetIngredientsCount((int)IdealStorageObject.GetStorageCapacity());
            }
            else if(StorageGameEntity.GetEntityID() == 2002)
            {
                SCGameStateManager.Instance.SetMaxAvailableRecipeCount((int)IdealStorageObject.GetStorageCapacity());
            }

            SCUserInterfaceManager.Instance().GetGameScene().UpdateStorages();

            if (CanRemoveItem())
            {
                Reload();
            }

            UpdateUI();

            if (m_StorageDelegate != null)
            {
                m_StorageDelegate.UpdateScene();
            }
        }

        /// <summary>
        /// Buys only the missing units of the first collectible. With enough cash it spends the
        /// shortfall cost and adds need minus have, e.g. 150 cash for 6 units in the example above.
        /// Otherwise it opens the in-app cash store.
        /// </summary>
        public void PurchaseCollectible1ByCash()
        {
            if (SCUserDetailsManager.Instance.GetCashCount() >= GetCollectible1InstantCash())
            {
                SCUserDetailsManager.Instance.SpendCash((int)GetCollectible1InstantCash());
                SCUserDetailsManager.Instance.AddToCollectibleItemCount(GetCollectible1ItemType(), (GetCountOfCollectible1UserNeed() - GetCountOfCollectible1UserHave()));
                UpdateUI();
            }
            else
            {
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyCash);
            }
        }

        /// <summary>
        /// Works the same way as PurchaseCollectible1ByCash, for the second collectible.
        /// </summary>
        public void PurchaseCollectible2ByCash()
        {
            if (SCUserDetailsManager.Instance.GetCashCount() >= GetCollectible2InstantCash())
            {
                SCUserDetailsManager.Instance.SpendCash((int)GetCollectible2InstantCash());
                SCUserDetailsManager.Instance.AddToCollectibleItemCount(GetCollectible2ItemType(), (GetCountOfCollectible2UserNeed() - GetCountOfCollectible2UserHave()));
                UpdateUI();
            }
            else
            {
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyCash);
            }
        }

		/// <summary>
		/// Close callback for the instant dialog; it forwards to the delegate so the delegate can
		/// close the storage scene.
		/// </summary>
		public void CloseDialog(object inObject)
		{
			if(m_StorageDelegate != null)
			{
				m_StorageDelegate.StorageSceneClose();
			}
		}

		/// <summary>
		/// Upgrade mode (CanUpgradeStorageCapacity is true) shows the upgrade button and fills in
		/// the panel counts, and it hides the empty button and the remove panel. Remove mode hides
		/// the upgrade UI and shows the empty button only when a removable item exists. The
		/// activeSelf checks avoid re-toggling objects already in the wanted state.
		/// </summary>
		public virtual void UpdateUI()
		{
			bool bCanUpgrade = CanUpgradeStorageCapacity();

            if(m_UpgradePanel != null)
            {
                m_UpgradePanel.m_UpgradeButton.interactable = bCanUpgrade;
            }

			int CapacityCount = (int)GetCurrentStorageCapacityCount();
			int TotalCapacity = (int)GetCurrentStorageCapacity();

            if(m_UpgradePanel != null && m_UpgradePanel.m_NewCapacityCountText != null)
            {
                // Replaces the plain number set in SetupUpgradePanel with a localized format that
                // includes the new capacity.
                string NewFormatString = CLocalizationManager.Instance().GetLocalizedStringForKey("UPGRADE_CAPACITY_N", string.Empty);
                m_UpgradePanel.m_NewCapacityCountText.SetText(Neuron.CUtilities.CStringWithFormat(NewFormatString, GetNewStorageCapacity()));
            }

			if(bCanUpgrade)
			{
				if(m_UpgradeButton != null && m_UpgradeButton.gameObject.activeSelf == false)
				{
					m_UpgradeButton.gameObject.SetActive(true);
				}

                if(m_UpgradePanel != null)
                {
                    m_UpgradePanel.m_Collectible1HaveValueText.SetText(string.Format("{0:n0}", GetCountOfCollectible1UserHave()));
                    m_UpgradePanel.m_Collectible1NeedValueText.SetText(string.Format("/{0:n0}", GetCountOfCollectible1UserNeed()));

                    m_UpgradePanel.m_Collectible2HaveValueText.SetText(string.Format("{0:n0}", GetCountOfCollectible2UserHave()));
                    m_UpgradePanel.m_Collectible2NeedValueText.SetText(string.Format("/{0:n0}", GetCountOfCollectible2UserNeed()));

                    // A collectible with enough owned units gets a tick and a white count. One
                    // that is short hides the tick and turns its count red, e.g. 4/10 shows red
                    // with no tick.
                    if (GetCountOfCollectible1UserHave() >= GetCountOfCollectible1UserNeed())
                    {
                        m_UpgradePanel.m_Collectible1Tick.gameObject.SetActive(true);
                        m_UpgradePanel.m_Collectible1HaveValueText.color = UIUtilities.ConvertToUnityFontColor(SCDefaults.SC_UI_WHITE_TEXT_FONT_COLOR);
                    }
                    else
                    {
                        m_UpgradePanel.m_Collectible1Tick.gameObject.SetActive(false);
                        m_UpgradePanel.m_Collectible1HaveValueText.color = UIUtilities.ConvertToUnityFontColor(SCDefaults.SC_UI_RED_TEXT_FONT_COLOR);
                    }

                    if (GetCountOfCollectible2UserHave() >= GetCountOfCollectible2UserNeed())
                    {
                        m_UpgradePanel.m_Collectible2Tick.gameObject.SetActive(true);
                        m_UpgradePanel.m_Collectible2HaveValueText.color = UIUtilities.ConvertToUnityFontColor(SCDefaults.SC_UI_WHITE_TEXT_FONT_COLOR);
                    }
                    else
                    {
                        m_UpgradePanel.m_Collectible2Tick.gameObject.SetActive(false);
                        m_UpgradePanel.m_Collectible2HaveValueText.color = UIUtilities.ConvertToUnityFontColor(SCDefaults.SC_UI_RED_TEXT_FONT_COLOR);
                    }
                }

				if(m_EmptyButton != null && m_EmptyButton.gameObject.activeSelf == true)
				{
					m_EmptyButton.gameObject.SetActive(false);
				}

				if(m_ItemRemovePanel != null && m_ItemRemovePanel.gameObject.activeSelf == true)
				{
					m_ItemRemovePanel.gameObject.SetActive(false);
				}
			}
			else
			{
				if(m_UpgradeButton != null && m_UpgradeButton.gameObject.activeSelf == true)
				{
					m_UpgradeButton.gameObject.SetActive(false);
				}

				if(m_UpgradePanel != null && m_UpgradePanel.gameObject.activeSelf == true)
				{
					m_UpgradePanel.gameObject.SetActive(false);
				}

				// Preloads the remove panel with the removable item, so that OnEmptyButtonClick or
				// auto-show opens it with current data. m_ItemRemovePanel is used here without a
				// null check, so it must be assigned whenever a removable item exists.
				StoreListItem ListItem = GetRemovableListItem();
				bool CanDisplayEmptyButton = ListItem != null ? true : false;

				if(m_EmptyButton != null && CanDisplayEmptyButton != m_EmptyButton.gameObject.activeSelf)
				{
					m_EmptyButton.gameObject.SetActive(CanDisplayEmptyButton);
				}

                if (ListItem != null)
                {
                    m_ItemRemovePanel.UpdatePanel(ListItem.ItemId, ListItem.m_Icon.sprite);
                }
			}
		}

        /// <summary>
        /// A shortfall skips the panel and goes straight to the instant dialog. Otherwise the
        /// upgrade panel opens, and its button leads to UpgradeStorage.
        /// </summary>
        protected void ShowUpgradePanel()
        {
            uint InstantCash = GetCollectible1InstantCash() + GetCollectible2InstantCash();
            if (InstantCash > 0)
            {
                ShowInstantPurchaseDialog();
            }
            else
            {
                m_UpgradePanel.Show(true);
            }
        }

        /// <summary>
        /// Close-button callback given to ShowInstantDialog. It has an empty body, so closing the
        /// dialog leaves the scene unchanged.
        /// </summary>
        public void OnInstantCloseButtonTapped()
        {

        }
        
        /// <summary>
        /// Wired to m_UpgradeButton in SetupScene.
        /// </summary>
        public void OnUpgradeButtonClick(GameObject inObj)
        {
        	ShowUpgradePanel();
        }

		/// <summary>
		/// Wired to m_EmptyButton in SetupScene. It re-queries the removable item at click time, so
		/// the panel shows the current one.
		/// </summary>
		public void OnEmptyButtonClick(GameObject inObj)
		{
            StoreListItem ListItem = GetRemovableListItem();
            if (ListItem != null)
            {
                m_ItemRemovePanel.UpdatePanel(ListItem.ItemId, ListItem.m_Icon.sprite);
                m_ItemRemovePanel.Show(true);
            }
		}

        //--- Delegates ---//
        public void OnUpgradePanelUpgradeButtonClick(object inObject)
        {
            // Callback set on the upgrade panel in SetupUpgradePanel.
            UpgradeStorage();
        }

        //--- Overrides ---//
        protected virtual bool CanRemoveItem()
        {
            // The base storage never allows removal, so Reload is skipped after upgrades and the
            // auto-show remove path never runs.
            return false;
        }

        protected virtual StoreListItem GetRemovableListItem()
        {
            // Returns null by default, which keeps the empty button hidden in remove mode.
            return null;
        }

        /// <summary>
        /// Hooked to the remove panel's OnRemoveItemSel in SetupScene; derived scenes react to a
        /// removed item here.
        /// </summary>
        protected virtual void ItemRemoved()
        {
        }

        //--- Storage Delegates ---//
        public void AddToLoadedTextureName(string inTexName)
        {
            // Forwards a loaded texture name to the delegate; the name is dropped when no delegate
            // is set.
            if(m_StorageDelegate != null)
            {
                m_StorageDelegate.SetLoadedTextureName(inTexName);
            }
        }
    }
}

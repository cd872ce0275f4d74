/*
 * Runs the backyard store dialog, which lists farm items for one of two tabs and lets the player
 * buy them. SetupScene runs Initialize to wire the close button, styles the tab badges and opens
 * the crops tab. SelectTab fills mCoverFlowItems with the tab's entities, and UpdateScene rebuilds
 * the cells through SetupItemView, so a cell's index is also its entity's index in that list. Taps
 * come back through SelectedObject, which checks unlock level and quantity limits before
 * BuyButtonTapped records mSelectedItemIndex and buys. OutOfCurrencyDialogSuccessful later reads
 * that same index to charge coins or goodies, and BoosterPackOfferDidEnd refreshes goodies prices
 * on the existing cells.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
#pragma warning disable

namespace StarChef
{
	/// <summary>
	/// Acts as the cell delegate: each BackyardItemScrollViewCell gets this scene through
	/// SetDelegate and reports taps to SelectedObject.
	/// </summary>
	public class BackyardItemsScene : DialogScene, SelectableViewDelegate
	{
		public  GameObject mCloseButton = null;
		public TabOnOffControl mTabCropsButton = null;
		public TabOnOffControl mTabTreeButton = null;
		public GameObject mTabCropsNewIcon = null;
		public Text	   mTabCropsNotifText = null;
		public GameObject  mTabTreeNewIcon = null;
		public Text	   mTabTreeNotifText = null;
		public Text	   mStoreHeaderText = null;
		public ScrollRect  mItemsScrollRect = null;
		public GameObject  mScrollRectContentView = null;
		public GameObject  mScrollRectItemPrefab = null;
		/// <summary>
		/// Entities of the current tab in display order; cell i of mBackyardItemsCellList shows
		/// entry i, and cells past its count are blank placeholders.
		/// </summary>
		List<SCGameEntity> mCoverFlowItems = null;
		/// <summary>
		/// Index into mCoverFlowItems of the entity last passed to BuyButtonTapped; reset to 0 on
		/// each tab switch and read by OutOfCurrencyDialogSuccessful and SaveCurrentState.
		/// </summary>
		int mSelectedItemIndex = 0;
		/// <summary>
		/// After SelectTab runs this holds the tab now shown; the next SelectTab uses it to switch
		/// that tab's toggle off.
		/// </summary>
		SCBackyardTabNames mPreviousTab = SCBackyardTabNames.eSCBackyardTabCrops;
		const int MAX_ITEM = 8;
		/// <summary>
		/// Live cell instances, parallel to mCoverFlowItems; created in Initialize, so it is null
		/// until SetupScene has run.
		/// </summary>
		List<BackyardItemScrollViewCell> mBackyardItemsCellList = null;
		private bool mInitialized = false;
		/// <summary>
		/// The body runs once per instance, guarded by mInitialized.
		/// </summary>
		void Initialize()
		{
			if(!mInitialized)
			{
				mSelectedItemIndex = 0;
				mPreviousTab = SCBackyardTabNames.eSCBackyardTabCrops;
				CanCloseDialogForOutsideTap = true;
				mBackyardItemsCellList = new List<BackyardItemScrollViewCell>();
				Button closeButton = mCloseButton.GetComponent<Button>();
				// Clearing listeners first leaves a single CloseDialog handler on the button,
				// whatever was wired on it before.
				closeButton.onClick.RemoveAllListeners();
				closeButton.onClick.AddListener( () =>
				{
					CloseDialog();
				});
				mInitialized = true;
			}
		}
		
		/// <summary>
		/// Hides the shared UI buttons while the store is open, and on devices other than iPad the
		/// top menu too; OnDestroy restores both with the opposite flags.
		/// </summary>
		public override void Awake()
		{
			base.Awake();
			
			// When there is no user interface scene, visibility is left alone.
			if( SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null )
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIButtonsVisibility(false,true,false);
				
				if( !SCUtilities.IsDeviceIPad() )
				{
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(false, true);
				}
			}
		}
		
		/// <summary>
		/// Undoes Awake's visibility changes, unregisters the booster-pack callback set in
		/// SetupScene and hides the banner before the base teardown.
		/// </summary>
		public override void OnDestroy()
		{
			
			SCOfferManager.Instance.RemoveBoosterPackOfferDidEndTarget(this);

			if( SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null )
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIButtonsVisibility(true,true,false);
				
				if( !SCUtilities.IsDeviceIPad() )
				{
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(true, true);
				}
			}
			
			SCAdManager.Instance.HideBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdFarmItems);
			base.OnDestroy();
		}
		
		/// <summary>
		/// Order matters: Initialize must create mBackyardItemsCellList, and mCoverFlowItems must
		/// exist before SelectTab, which clears it and rebuilds cells through UpdateScene.
		/// </summary>
		public override void SetupScene()
		{
			base.SetupScene();
			Initialize();
			mCoverFlowItems = new System.Collections.Generic.List<SCGameEntity>();
			
			mTabCropsNewIcon.SetActive(false);
			// Badges start hidden with a count of zero; SelectTab recomputes and shows them.
			mTabCropsNotifText.SetText("0");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mTabCropsNotifText, "unlck_noitif_count", true, false, false );
			
			mTabTreeNewIcon.SetActive(false);
			mTabTreeNotifText.SetText("0");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mTabTreeNotifText, "unlck_noitif_count", true, false, false );
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mStoreHeaderText, "store_header_text", false, false, false );
			
			// mPreviousTab is already crops from Initialize, so this switches the crops toggle off
			// and straight back on.
			SelectTab(SCBackyardTabNames.eSCBackyardTabCrops);
			
			SCTutorialManager.Instance().GetTutorialHandler().BackyardItemsStoreSetupCallback(this);

			// Registers BoosterPackOfferDidEnd with the offer manager; OnDestroy removes this
			// target again.
			SCOfferManager.Instance.SetBoosterPackOfferDidEndTarget(this, BoosterPackOfferDidEnd);

			// The banner is loaded and shown only when the device is not an iPhone X, while the
			// hide calls in CloseDialog and OnDestroy run either way.
			if(SCUtilities.IsDeviceIPhoneX() == false)
			{
				SCAdManager.Instance.LoadBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdFarmItems);
				SCAdManager.Instance.ShowBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdFarmItems);
			}
		}
		
		public override void DialogShowComplete(object inObject)
		{
			base.DialogShowComplete(inObject);
		}

		/// <summary>
		/// Stores the selected index and the current tab in the user interface manager's save state
		/// under this type's name, creating and registering the dictionary the first time. Keys are
		/// derived from the two fields by GetMemberName, and the tab is stored as its integer
		/// value.
		/// </summary>
		public void SaveCurrentState()
		{
			var dictionary = SCUserInterfaceManager.Instance().GetSaveState(typeof(BackyardItemsScene).ToString());
			if (dictionary == null)
			{
				dictionary = new Dictionary<string, object>();
				// The values are written after this call, into the same dictionary object that was
				// passed to SaveState.
				SCUserInterfaceManager.Instance().SaveState(typeof(BackyardItemsScene).ToString(), dictionary);
			}

			AddToDictionary(dictionary, Neuron.CUtilities.GetMemberName(() => mSelectedItemIndex), mSelectedItemIndex);
			AddToDictionary(dictionary, Neuron.CUtilities.GetMemberName(() => mPreviousTab), (int)mPreviousTab);
		}

		/// <summary>
		/// Overwrites an existing key instead of letting Dictionary.Add throw on a duplicate.
		/// </summary>
		void AddToDictionary(Dictionary<string, object> dictionary, string key, object value)
		{
			if (dictionary.ContainsKey(key))
			{
				dictionary[key] = value;
			}
			else
			{
				dictionary.Add(key, value);
			}
		}

		/// <summary>
		/// Rebuilds the store contents for a tab: clears the item list, turns off the old tab's
		/// toggle, resets the selection and scrolls back to the left before filling. Badge counts
		/// for both tabs are recomputed on every call, whichever tab is chosen.
		/// </summary>
		public void SelectTab( SCBackyardTabNames inSelectedTab )
		{
			mCoverFlowItems.Clear();
			RestorePreviousTab();
			mSelectedItemIndex = 0;
			mItemsScrollRect.horizontalNormalizedPosition = 0;
			mPreviousTab = inSelectedTab;
			
			switch(inSelectedTab)
			{
				case SCBackyardTabNames.eSCBackyardTabCrops:
				
					if(mStoreHeaderText != null)
					{
						mStoreHeaderText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey("STORE_BACKYARD_CROPS_HDR", string.Empty ) );
					}
				
					// Tab Toggle
					mTabCropsButton.SetState(true);
					
					// Crops tab order: dwarf and medium crops are sorted together by unlock level,
					// then the soil entities are put in front of them in the order the entity
					// manager returned.
					List<SCGameEntity> spicesList = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeFarmItems, (int)SCFarmItemSubTypes.eSCFarmItemTypeCropDwarf);
					mCoverFlowItems.AddRange(spicesList);
					spicesList = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeFarmItems, (int)SCFarmItemSubTypes.eSCFarmItemTypeCropMedium);
					mCoverFlowItems.AddRange(spicesList);
					// Soil stays in its own list so SortCoverFlowItems, which sorts all of
					// mCoverFlowItems, does not mix it in with the crops.
					spicesList = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeFarmItems, (int)SCFarmItemSubTypes.eSCFarmItemTypeSoil);
					// The soil layer (bulk grow) is upgraded in the workshop, not sold here.
					spicesList.Remove(SCGameEntityManager.Instance.GetGameEntity((uint)SCGameEntityId.eSCGameEntityIdSoilLayer));
					
					SortCoverFlowItems();
					// Example: soil [S1, S2] and crops with unlock levels 5, 1, 3 end up as S1,
					// S2, then the crops at levels 1, 3, 5.
					mCoverFlowItems.InsertRange(0, spicesList);
					
					break;
					
				case SCBackyardTabNames.eSCBackyardTabTrees:
				
					if(mStoreHeaderText != null)
					{
						mStoreHeaderText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey("STORE_BACKYARD_TREES_HDR", string.Empty ) );
					}
				
					// Tab Toggle
					mTabTreeButton.SetState(true);
				
					// The list returned by the entity manager becomes mCoverFlowItems itself
					// rather than being added to the cleared list, and tree entities are appended
					// to it.
					mCoverFlowItems = SCGameEntityManager.Instance.GetGameEntityList( SCGameEntityTypes.eSCGameEntityTypeFarmItems, (int)SCFarmItemSubTypes.eSCFarmItemTypeCropBig);
					
					List<SCGameEntity> beveragesList = SCGameEntityManager.Instance.GetGameEntityList( SCGameEntityTypes.eSCGameEntityTypeFarmItems, (int)SCFarmItemSubTypes.eSCFarmItemTypeCropTree);
					mCoverFlowItems.AddRange(beveragesList);
					SortCoverFlowItems();
					break;
			}
			
			// Cells are rebuilt only after the list is final, since SetupItemView reads entities
			// by cell index.
			UpdateScene();

			// How many COINS or SILVERS items are ready to unlock?
			mTabCropsNewIcon.SetActive(false);
			// The crops badge counts soil, dwarf and medium crops; example: 1 + 0 + 2 shows a
			// badge of 3, while a total of zero leaves the badge hidden.
			int count = SCGameStateManager.Instance.GetCountOfUnlockedEntities( SCGameEntityTypes.eSCGameEntityTypeFarmItems, (uint)SCFarmItemSubTypes.eSCFarmItemTypeSoil);
			count += SCGameStateManager.Instance.GetCountOfUnlockedEntities( SCGameEntityTypes.eSCGameEntityTypeFarmItems, (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropDwarf);
			count += SCGameStateManager.Instance.GetCountOfUnlockedEntities( SCGameEntityTypes.eSCGameEntityTypeFarmItems, (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropMedium);
			if(count > 0)
			{
				mTabCropsNewIcon.SetActive(true );
				mTabCropsNotifText.SetText( Neuron.CUtilities.CStringWithFormat("%d", count) );
			}
			
			mTabTreeNewIcon.SetActive(false);
			count = SCGameStateManager.Instance.GetCountOfUnlockedEntities( SCGameEntityTypes.eSCGameEntityTypeFarmItems, (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropBig);
			count += SCGameStateManager.Instance.GetCountOfUnlockedEntities( SCGameEntityTypes.eSCGameEntityTypeFarmItems, (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropTree);
			if(count > 0)
			{
				mTabTreeNewIcon.SetActive(true );
				mTabTreeNotifText.SetText( Neuron.CUtilities.CStringWithFormat("%d", count) );
			}

		}
		
		/// <summary>
		/// Only switches off the toggle of mPreviousTab; SelectTab switches on the new tab's
		/// toggle.
		/// </summary>
		public void RestorePreviousTab()
		{
			switch(mPreviousTab)
			{
			case SCBackyardTabNames.eSCBackyardTabCrops:
				mTabCropsButton.SetState(false);
				break;
				
			case SCBackyardTabNames.eSCBackyardTabTrees:
				mTabTreeButton.SetState(false);
				break;
			}
		}
		
		/// <summary>
		/// Destroys all existing cells and creates one per entity, rounding an odd count up by one
		/// so the cell count is always even; example: 5 entities give 6 cells, and SetupItemView
		/// turns the sixth into a disabled placeholder.
		/// </summary>
		public void UpdateScene()
		{
			RemoveBackyardItemItemCells();
			
			if( mCoverFlowItems != null )
			{
				int total = mCoverFlowItems.Count;
				if( total % 2 != 0 )
					total++;
				
				for(int i=0; i < total; i++)
				{
					// Add To Scroll View
					AddToBackyardItemView(i);
				}
			}
		}
		
		/// <summary>
		/// Returns true only when the tutorial handler's callback for button id 5066 returns false,
		/// so closing by an outside tap depends on that callback.
		/// </summary>
		public override bool CanCloseDialog()
		{
			bool returnVal = false;
			returnVal = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback( 5066 );
			return !returnVal;
		}
		
		/// <summary>
		/// Closes only when the same tutorial callback returns false, as in CanCloseDialog; it then
		/// saves state, removes timed selectors registered for this object and hides the banner
		/// before the base close. When the callback returns true nothing happens.
		/// </summary>
		public override void CloseDialog()
		{
			bool isClosable = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback( 5066 );

			if(isClosable == false)
			{
				SaveCurrentState();

				Neuron.CTimeManager.Instance().RemoveAllSelectorsForObject(this);
				SCAdManager.Instance.HideBannerAd(SCBannerAdConfigId.eSCBannerAdConfigIdFarmItems);
				base.CloseDialog();
			}
		}

		/// <summary>
		/// Updates the goodies price text on the existing cells without rebuilding them, pairing
		/// cell i with entity i and skipping placeholder cells past the list end. The reduced value
		/// is applied only if the current booster pack is of the goodies type.
		/// </summary>
		public void BoosterPackOfferDidEnd()
		{
			for(int i = 0; i < mBackyardItemsCellList.Count; i++)
			{
				int index = i;
				if(index < mCoverFlowItems.Count)
				{
					var item = mCoverFlowItems[index];
					if(item != null)
					{
						var cell = mBackyardItemsCellList[i];
						if(cell != null)
						{
							var goodiesText = cell.mItemGoodiesCount;

							if(goodiesText != null)
							{
								var goodiesCount = item.GetGoodiesRequired();

								var boosterPackInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();
								if (boosterPackInfo.IsOfType((int)SCBoosterPackType.eSCBoosterPackTypeGoodies))
								{
									goodiesCount = boosterPackInfo.GetReducedValue(goodiesCount);
								}

								goodiesText.SetText( goodiesCount.ToString() );
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Stores the entity's position in mCoverFlowItems as mSelectedItemIndex so
		/// OutOfCurrencyDialogSuccessful can find the same entity later. The purchase runs only
		/// when the tutorial handler's IngredientBought returns true for that index.
		/// </summary>
		public void BuyButtonTapped(SCGameEntity inEntity)
		{
			if(inEntity != null)
			{
				mSelectedItemIndex = GetListIndexForEntityID((int)inEntity.GetEntityID());
				bool isInTuorial = SCTutorialManager.Instance().GetTutorialHandler().IngredientBought( mSelectedItemIndex );

				if( isInTuorial == true )
				{
					PurchaseItem(inEntity);
				}
			}
		}
		
		/// <summary>
		/// Adds a new game object for the entity through the user interface manager and closes
		/// through base.CloseDialog. That skips the tutorial check, SaveCurrentState and banner
		/// hiding done in this class's CloseDialog. No currency is taken here.
		/// </summary>
		public void PurchaseItem(SCGameEntity inEntity)
		{
			SCUserInterfaceManager.Instance().AddNewGameObject( inEntity.GetEntityType(), inEntity.GetEntityID(), true);
			
			base.CloseDialog();
		}
		
		/// <summary>
		/// Sorts by ascending unlock level; List.Sort is not stable, so entities with equal unlock
		/// levels may come out in any order.
		/// </summary>
		public void SortCoverFlowItems()
		{
			//do sorting only if there is any element
			if(mCoverFlowItems.Count > 0)
			{
				mCoverFlowItems.Sort((SCGameEntity entity1, SCGameEntity entity2) => {
					return entity1.GetUnlockLevel().CompareTo(entity2.GetUnlockLevel());
				});
			}
		}
		
		/// <summary>
		/// Completes the purchase of mCoverFlowItems[mSelectedItemIndex] once the out-of-currency
		/// dialog succeeds. Soil is paid in coins and every other subtype in goodies, reduced when
		/// a goodies booster pack is active. Nothing happens while the balance is still below the
		/// price.
		/// </summary>
		public void OutOfCurrencyDialogSuccessful()
		{
			SCGameEntity selectedGameEntity = mCoverFlowItems[mSelectedItemIndex];
			
			if(selectedGameEntity.GetEntitySubType() == (uint)SCFarmItemSubTypes.eSCFarmItemTypeSoil)
			{
				int requiredAmount = selectedGameEntity.GetPriceCoins();
				int currentAmount = SCUserDetailsManager.Instance.GetCoinsCount();

				if (currentAmount >= requiredAmount)
				{
					PurchaseItem(selectedGameEntity);

					var itemName = selectedGameEntity.GetEntityName();

					SCEventManager.Instance.SendVirtualItemPurchaseEvent(itemName, SCEventNames.VIRTUAL_CURRENCY_COINS, requiredAmount, 1);
					SCEventManager.Instance.SendSimplePurchaseEvent(11, itemName);

					SCUserDetailsManager.Instance.SpendCoins(requiredAmount);
				}
			}
			else
			{
				int requiredAmount = selectedGameEntity.GetGoodiesRequired();
				int currentAmount = SCUserDetailsManager.Instance.GetGoodiesCount();

				var boosterPackInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();
				if (boosterPackInfo.IsOfType((int)SCBoosterPackType.eSCBoosterPackTypeGoodies))
				{
					// The reduced amount is used both for the balance check and for UseGoodies,
					// the same reduction SetupItemView applies to the displayed price.
					requiredAmount = boosterPackInfo.GetReducedValue(requiredAmount);
				}

				if (currentAmount >= requiredAmount)
				{
					var itemName = selectedGameEntity.GetEntityName();

					SCEventManager.Instance.SendVirtualItemPurchaseEvent(itemName, SCEventNames.VIRTUAL_CURRENCY_GOODIES, requiredAmount, 1);

					PurchaseItem(selectedGameEntity);
					
					SCUserDetailsManager.Instance.UseGoodies(requiredAmount, true);
					SCEventManager.Instance.SendGoodieSinksByLevel(2, requiredAmount);
				}
			}
		}
		
		public void OutOfCurrencyDialogFailed()
		{
			
		}
		
		/// <summary>
		/// Scans linearly for the first entity with the given id and returns its index, or
		/// mCoverFlowItems.Count when none matches; example: ids [7, 3, 9] give 2 for 9 and 3 for
		/// 4.
		/// </summary>
		public int GetListIndexForEntityID(int inEntityID)
		{
			int returnVal = 0;
			foreach(SCGameEntity e in mCoverFlowItems)
			{
				var id = (int)(e.GetEntityID());
				if(id == inEntityID)
				{
					break;
				}
				
				returnVal++;
			}
			
			return returnVal;
		}
		
		/// <summary>
		/// Creates one cell from the prefab under the scroll content and appends it to
		/// mBackyardItemsCellList, so its list position equals inIndex, then fills it.
		/// </summary>
		private void AddToBackyardItemView(int inIndex)
		{
			GameObject itemGo = GameObject.Instantiate(mScrollRectItemPrefab) as GameObject;
			itemGo.transform.SetParent(mScrollRectContentView.transform);
			// SetParent keeps the world transform by default, so local position and scale are
			// reset to place the cell at the content's origin at unit scale.
			itemGo.transform.localPosition = Vector3.zero;
			itemGo.transform.localScale = Vector3.one;

			BackyardItemScrollViewCell itemCell = itemGo.GetComponent<BackyardItemScrollViewCell>();
			mBackyardItemsCellList.Add(itemCell);

			SetupItemView(itemCell, inIndex);
		}
		
		/// <summary>
		/// Detaching each cell from its parent before destroying it takes it out of the content's
		/// children at once, since Unity defers the destruction to the end of the frame.
		/// </summary>
		private void RemoveBackyardItemItemCells()
		{
			if(mBackyardItemsCellList != null)
			{
				while(mBackyardItemsCellList.Count > 0)
				{
					mBackyardItemsCellList[0].gameObject.transform.parent = null;
					GameObject.DestroyObject(mBackyardItemsCellList[0].gameObject);
					mBackyardItemsCellList.RemoveAt(0);
				}
				mBackyardItemsCellList.Clear();
			}
		}
		
		/// <summary>
		/// Fills one cell. Indexes at or past the end of mCoverFlowItems become blank,
		/// non-interactive placeholders. For real entities every optional label is first styled and
		/// hidden, then the branch for the entity's subtype turns the relevant ones back on; the
		/// image loads after a delay and the NEW icon comes from the game state.
		/// </summary>
		private void SetupItemView(BackyardItemScrollViewCell inItemCell, int inIndex)
		{
			if(mCoverFlowItems != null)
			{
				inItemCell.SetItemIndex(inIndex);
				inItemCell.SetDelegate(this);
				
				// Only the extra cell that UpdateScene adds for an odd entity count reaches this
				// branch.
				if( inIndex >= mCoverFlowItems.Count )
				{
					// Deactivate Bg Button States.
					if(inItemCell.mItemBgSpecialButton != null)
					{
						inItemCell.mItemBgSpecialButton.GetComponent<Image>().enabled = false;						
					}
					
					inItemCell.mItemBgButton.interactable = false;
					
					// Deactivate Elements.
					inItemCell.mItemElements.SetActive(false);
				}
				else
				{
					// Deactivate Elements.
					inItemCell.mItemGoodiesImage.gameObject.SetActive(false);
					inItemCell.mItemCoinImage.gameObject.SetActive(false);
					SCTextConfigManager.Instance().ApplyTextToTextComponent(inItemCell.mItemName, "byd_items_scene_name", false, false, false );
					SCTextConfigManager.Instance().ApplyTextToTextComponent(inItemCell.mItemSoilLimit, "byd_items_scene_soil_limit", true, false, false );
					inItemCell.mItemSoilLimit.gameObject.SetActive(false);
					SCTextConfigManager.Instance().ApplyTextToTextComponent(inItemCell.mItemSoilMaxLimit, "byd_items_scene_soil_max_limit", true, false, false );
					inItemCell.mItemSoilMaxLimit.gameObject.SetActive(false);
					SCTextConfigManager.Instance().ApplyTextToTextComponent(inItemCell.mItemGoodiesCount, "byd_items_scene_goodies_count", true, false, false );
					inItemCell.mItemGoodiesCount.gameObject.SetActive(false);
					
					var itemCount = inItemCell.mItemCount;
					if(itemCount != null)
					{
						SCTextConfigManager.Instance().ApplyTextToTextComponent(itemCount, "byd_items_scene_goodies_count", true, false, false );
						itemCount.gameObject.SetIsVisible(false);
					}

					var itemSteamTable = inItemCell.mItemSteamTable;
					if(itemSteamTable != null)
					{
						itemSteamTable.SetIsVisible(false);
					}

					var itemCountHolder = inItemCell.mCountHolder;
					if(itemCountHolder != null)
					{
						itemCountHolder.SetIsVisible(false);
					}
					
					var itemCountCenter = inItemCell.mItemCountCenter;
					if(itemCountCenter != null)
					{
						SCTextConfigManager.Instance().ApplyTextToTextComponent(itemCountCenter, "byd_items_scene_goodies_count", true, false, false );
						itemCountCenter.gameObject.SetIsVisible(false);
					}
					
					var itemSteamTableCenter = inItemCell.mItemSteamTableCenter;
					if(itemSteamTableCenter != null)
					{
						itemSteamTableCenter.SetIsVisible(false);
					}
					
					var itemCountHolderCenter = inItemCell.mCountHolderCenter;
					if(itemCountHolderCenter != null)
					{
						itemCountHolderCenter.SetIsVisible(false);
					}

					SCTextConfigManager.Instance().ApplyTextToTextComponent(inItemCell.mItemCoinsCount, "byd_items_scene_coins_count", true, false, false );
					inItemCell.mItemCoinsCount.gameObject.SetActive(false);
					
					SCTextConfigManager.Instance().ApplyTextToTextComponent(inItemCell.mItemUnlock, "byd_items_scene_unlock_text", false, false, false );
					inItemCell.mItemUnlock.gameObject.SetActive(false);
					
					inItemCell.mItemNewIcon.gameObject.SetActive(false);

					// Get Entity from List.
					SCGameEntity entity = mCoverFlowItems[inIndex];
					SCGameEntityTypes type = entity.GetEntityType();
					uint subType = entity.GetEntitySubType();
					uint currentLevel = 0;
					currentLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
					// Base rule: an entity counts as unlocked when its unlock level is at most the
					// player's level; the soil, big-crop and tree branches replace this with a
					// quantity check.
					bool isUnlocked = entity.GetUnlockLevel() <= (int)currentLevel;

					// Setting Name
					inItemCell.mItemName.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey(entity.GetDescription(), string.Empty) );

					// Setting Background.
					if(inItemCell.mItemBgSpecialButton != null)
					{
						inItemCell.mItemBgSpecialButton.GetComponent<Image>().enabled = false;						
					}
					
					// Soil gets the special background, an owned/max counter and a coin price;
					// here isUnlocked means the player owns fewer than the maximum allowed for the
					// subtype at this level.
					if(subType == (uint)SCFarmItemSubTypes.eSCFarmItemTypeSoil)
					{
						inItemCell.mItemBgButton.GetComponent<Image>().enabled = false;
						if(inItemCell.mItemBgSpecialButton != null)
						{
							inItemCell.mItemBgSpecialButton.GetComponent<Image>().enabled = true;						
						}

						int maxQTy = SCGameEntityManager.Instance.GetMaxQuantityOfEntity(type, (int)subType, (int)currentLevel);
						List<SCGameObject> availableEntities = SCGameObjectManager.Instance.GetGameObjectsOfEntityId( entity.GetEntityID() );
						int availableQty = availableEntities.Count;
						// Example for the NEW check below: max 5, owned 3 and 2 recent unlocks
						// gives 5 - 3 == 2, so the icon and the resize guide animation appear;
						// owning 4 gives 1 and no icon.
						int newUnlocks = entity.GetRecentLimitForLevel((int)currentLevel);

						inItemCell.mItemSoilLimit.gameObject.SetActive(true);
						inItemCell.mItemSoilLimit.SetText( availableQty.ToString() );
						inItemCell.mItemSoilMaxLimit.gameObject.SetActive(true);
						inItemCell.mItemSoilMaxLimit.SetText( "/" + maxQTy );
						isUnlocked = maxQTy > availableQty ? true : false;
						
						// Adjust Image Position.
						Vector3 isp = inItemCell.mItemImage.transform.localPosition;
						// Soil images are moved down: y becomes -16 on iPad and -12 on other
						// devices.
						if(SCUtilities.IsDeviceIPad() == true)
						{
							isp.y = -16;
						}
						else
						{
							isp.y = -12;
						}
						inItemCell.mItemImage.transform.localPosition = isp;
						
						// Displaying Silvers.
						inItemCell.mItemCoinImage.SetActive(isUnlocked);
						inItemCell.mItemCoinsCount.gameObject.SetActive(isUnlocked);
						inItemCell.mItemCoinsCount.SetText(entity.GetPriceCoins().ToString());
						
						// Enabling New Icon
						if( newUnlocks > 0 && (maxQTy - availableQty) == newUnlocks )
						{
							// Enable New Icon
							inItemCell.mItemNewIcon.gameObject.SetActive(true);
							AnimationManager.Instance().LoadGuideAnimationForElement( inItemCell.mItemImage.gameObject, "guide/button_resize_anim", true, null );
						}
					}
					else if( subType == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropBig ||
						     subType == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropTree )
					{
						// Big crops and trees take their limit per entity id rather than per
						// subtype, and show owned/max only when the level allows at least one.
						int maxQty = SCGameEntityManager.Instance.GetMaxQuantityOfEntityId((int)entity.GetEntityID(), (int)currentLevel);
						List<SCGameObject> availableEntities = SCGameObjectManager.Instance.GetGameObjectsOfEntityId( entity.GetEntityID() );
						int availableQty = availableEntities.Count;
						int newUnlocks = entity.GetRecentLimitForLevel((int)currentLevel);

						if(maxQty > 0)
						{
							inItemCell.mItemSoilLimit.gameObject.SetActive(true);
							inItemCell.mItemSoilLimit.SetText( availableQty.ToString() );
							inItemCell.mItemSoilMaxLimit.gameObject.SetActive(true);
							inItemCell.mItemSoilMaxLimit.SetText( "/" + maxQty );
						}
						
						// With a max of 0, isUnlocked is false whatever is owned, so the goodies
						// price stays hidden.
						isUnlocked = maxQty > availableQty ? true : false;
						
						// Displaying Goodies
						int goodiesReq = entity.GetGoodiesRequired();
						var boosterPackInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();
						if (boosterPackInfo.IsOfType((int)SCBoosterPackType.eSCBoosterPackTypeGoodies))
						{
							goodiesReq = boosterPackInfo.GetReducedValue(goodiesReq);
						}
						inItemCell.mItemGoodiesImage.SetActive(isUnlocked);
						inItemCell.mItemGoodiesCount.gameObject.SetActive(isUnlocked);
						inItemCell.mItemGoodiesCount.SetText(goodiesReq.ToString());
						
						// Enabling New Icon
						if( newUnlocks > 0 && (maxQty - availableQty) == newUnlocks )
						{
							// Enable New Icon
							inItemCell.mItemNewIcon.SetActive(true);
						}
						
						// Owned and at the limit shows the ingredient count in the centre holder
						// and hides the side holder; owned and below the limit uses the side
						// holder instead. Owning none leaves both hidden.
						if( availableQty > 0 && isUnlocked == false)
						{
							if(itemCountCenter != null)
							{
								itemCountCenter.gameObject.SetIsVisible(true);
								int ingredientCount = SCGameStateManager.Instance.GetAvailableIngredientCountForIngredient(entity.GetEntityID());
								SCTextConfigManager.Instance().ApplyTextToTextComponent(itemCountCenter, "byd_items_scene_goodies_count", false, false, false );
								itemCountCenter.SetText(ingredientCount.ToString());
							}
							
							if(itemSteamTableCenter != null)
							{
								itemSteamTableCenter.SetIsVisible(true);
							}
							
							if(itemCountHolderCenter != null)
							{
								itemCountHolderCenter.SetIsVisible(true);
							}
							
							if(itemCount != null)
							{
								itemCount.gameObject.SetIsVisible(false);
							}
							
							if(itemSteamTable != null)
							{
								itemSteamTable.SetIsVisible(false);
							}
							
							if(itemCountHolder != null)
							{
								itemCountHolder.SetIsVisible(false);
							}
						}
						else if( availableQty > 0 && isUnlocked == true)
						{
							if(itemCountCenter != null)
							{
								itemCountCenter.gameObject.SetIsVisible(false);
							}
							
							if(itemSteamTableCenter != null)
							{
								itemSteamTableCenter.SetIsVisible(false);
							}
							
							if(itemCountHolderCenter != null)
							{
								itemCountHolderCenter.SetIsVisible(false);
							}
							
							if(itemCount != null)
							{
								int ingredientCount = SCGameStateManager.Instance.GetAvailableIngredientCountForIngredient(entity.GetEntityID());
								SCTextConfigManager.Instance().ApplyTextToTextComponent(itemCount, "byd_items_scene_goodies_count", false, false, false );
								itemCount.SetText(ingredientCount.ToString());
								itemCount.gameObject.SetIsVisible(true);
							}
							
							if(itemSteamTable != null)
							{
								itemSteamTable.SetIsVisible(true);
							}
							
							if(itemCountHolder != null)
							{
								itemCountHolder.SetIsVisible(true);
							}
						}
					}
					else
					{
						// In the tabs built here these are dwarf and medium crops, which show the
						// ingredient count and goodies price only when the player's level unlocks
						// them; locked ones keep those hidden.
						if(isUnlocked)
						{
							// Displaying Goodies instead of complex table.
							int goodiesReq = entity.GetGoodiesRequired();
							var boosterPackInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();
							if (boosterPackInfo.IsOfType((int)SCBoosterPackType.eSCBoosterPackTypeGoodies))
							{
								goodiesReq = boosterPackInfo.GetReducedValue(goodiesReq);
							}
							
							if(itemCount != null)
							{
								itemCount.gameObject.SetIsVisible(true);
								int ingredientCount = SCGameStateManager.Instance.GetAvailableIngredientCountForIngredient(entity.GetEntityID());
								SCTextConfigManager.Instance().ApplyTextToTextComponent(itemCount, "byd_items_scene_goodies_count", false, false, false );
								itemCount.SetText(ingredientCount.ToString());
							}
							
							if(itemSteamTable != null)
							{
								itemSteamTable.SetIsVisible(true);
							}
							
							if(itemCountHolder != null)
							{
								itemCountHolder.SetIsVisible(true);
							}

							// Displaying Goodies
							inItemCell.mItemGoodiesImage.SetActive(true);
							inItemCell.mItemGoodiesCount.gameObject.SetActive(true);
							inItemCell.mItemGoodiesCount.SetText(goodiesReq.ToString());
						}
					}
					
					// Image loads are staggered by index. While the dialog is loading, the first 4
					// cells (8 on iPad) load at once and the rest add a start delay; example on a
					// phone: index 5 waits 5 offset delays plus the start delay, and after loading
					// it waits only 5 offset delays.
					float animDelay = SC_ITEM_LOAD_OFFSET_DELAY * inIndex;
					int count = 4;
					if (SCUtilities.IsDeviceIPad())
						count = 8;
					if (mIsDialogLoading)
					{
						if (inIndex < count)
						{
							animDelay = 0;
						}
						else
						{
							animDelay += SC_ITEM_LOAD_START_DELAY;
						}
					}
					// The delayed callback captures this cell and entity, so it loads the image of
					// the entity the cell held when it was set up.
					LeanTween.delayedCall(animDelay, () =>
					{
						// Setting Image
						LoadEntityImageToElement(entity, inItemCell.mItemImage);
					});
					
					// Setting NEW Icon.
					bool isNewUnlock = SCGameStateManager.Instance.IsNewUnlockedItem(entity.GetEntityID());
					// The entity is marked visited as soon as this icon is turned on.
					if(isNewUnlock == true)
					{
						inItemCell.mItemNewIcon.SetActive(true );
						SCGameStateManager.Instance.MarkAsVisitedForUnlockedEnity(entity.GetEntityID());
					}
				}
			}
		}
		
		#region SelectableViewDelegate
		
		/// <summary>
		/// Switches tabs only when the tutorial callback for that tab's button id returns false;
		/// otherwise the tap is ignored with no sound. Index values other than the two tabs do
		/// nothing.
		/// </summary>
		public void OnTabSelected(int inTabIndex)
		{
			switch(inTabIndex)
			{
				case (int)SCBackyardTabNames.eSCBackyardTabTrees:
					
					bool isInTutorial = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback( 5069 );
					
					if( isInTutorial == false )
					{
						SCAudioManager.SC_PLAY_SFX("tap");
						
						SelectTab(SCBackyardTabNames.eSCBackyardTabTrees);
					}
					
					break;
					
				case (int)SCBackyardTabNames.eSCBackyardTabCrops:
					
					bool isInTutorialB = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback( 5068 );
					
					if( isInTutorialB == false )
					{
						SCAudioManager.SC_PLAY_SFX("tap");
						
						SelectTab(SCBackyardTabNames.eSCBackyardTabCrops);
					}
					
					break;
			}
		}
		
		/// <summary>
		/// Handles a tap on the cell whose index arrives in selectedObj. Items locked by level show
		/// a floating unlock-level text. Soil, big crops and trees are bought only while fewer are
		/// owned than the limit, and the max-limit text appears when owned equals the limit. The
		/// tap sound plays in every case.
		/// </summary>
		public void SelectedObject(object sendingObj, object selectedObj)
		{
			int index = System.Convert.ToInt32(selectedObj);
			SCGameEntity ingridient = mCoverFlowItems[index];
			

			var playerCurrentLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			var requiredLevel = ingridient.GetUnlockLevel();

			if (requiredLevel <= playerCurrentLevel)
			{
				bool isAllowedInStore = true;
				uint itemType = ingridient.GetEntitySubType();
				if(itemType == (int)SCFarmItemSubTypes.eSCFarmItemTypeSoil || itemType == (int)SCFarmItemSubTypes.eSCFarmItemTypeCropBig || itemType == (int)SCFarmItemSubTypes.eSCFarmItemTypeCropTree)
				{
					int maxQty = SCGameEntityManager.Instance.GetMaxQuantityOfEntityId((int)ingridient.GetEntityID(), (int)playerCurrentLevel);
					List<SCGameObject> availableEntities = SCGameObjectManager.Instance.GetGameObjectsOfEntityId( ingridient.GetEntityID() );
					int availableQty = availableEntities.Count;
					isAllowedInStore = maxQty > availableQty ? true : false;
					// Example: a limit of 3 with 3 owned blocks the purchase and shows the alert;
					// with 4 owned the purchase is blocked without an alert.
					if(availableQty == maxQty)
					{
						ShowMaxLimitReachedAlert(sendingObj, ingridient);
					}
				}
				
				// Buy Button Tapped.
				if(isAllowedInStore)
				{
					BuyButtonTapped(ingridient);
				}
			}
			else
			{
				ShowUnlocksAtAlert(sendingObj, ingridient);
			}		
			
			SCAudioManager.SC_PLAY_SFX("tap");
		}
		
		public void Notify(object sendingObj, object obj)
		{
			// Do Nothing.
		}
		
		#endregion
		
		#region Alerts
		
		/// <summary>
		/// Clones the cell's unlock label and fills it with the localized unlock-level message. It
		/// floats up by twice its height over 1.5 seconds, then its text fades over 2 seconds and
		/// the clone is destroyed. Each tap makes a new clone.
		/// </summary>
		private void ShowUnlocksAtAlert(object sendingObj, SCGameEntity inEntity)
		{
			BackyardItemScrollViewCell itemCell = sendingObj as BackyardItemScrollViewCell;
			if(itemCell != null)
			{
				if(itemCell.mItemUnlock != null)
				{
					GameObject unlock = GameObject.Instantiate(itemCell.mItemUnlock.gameObject) as GameObject;
					unlock.SetActive(true);
					unlock.transform.SetParent( itemCell.mItemUnlock.transform.parent );
					Text unlockText = unlock.GetComponent<Text>();
					unlock.transform.localScale = Vector3.one;
					unlock.transform.localPosition = itemCell.mItemUnlock.transform.position;
					SCTextConfigManager.Instance().ApplyTextToTextComponent(unlockText,  "byd_items_scene_unlock_text", false, false, false );
				
					string msg = CLocalizationManager.Instance().GetLocalizedStringForKey("UNLOCKS_AT_LEVEL", string.Empty);
					unlockText.SetText( Neuron.CUtilities.CStringWithFormat(msg, inEntity.GetUnlockLevel()) );

					RectTransform textTrans = unlock.GetComponent<RectTransform>();
					Vector3 dest = new Vector3(textTrans.localPosition.x, textTrans.localPosition.y + (textTrans.rect.height * 2));
					LeanTween.moveLocalY(unlock, dest.y, 1.5f).setOnComplete( () =>
					{
							LeanTween.alphaText(textTrans, 0.01f, 2.0f).setDestroyOnComplete(true);
					});
				}
			}
		}
		
		/// <summary>
		/// Allows at most one max-limit label per cell at a time: mIsShowingMaxLimitText is set
		/// here and cleared when the fade completes. The clone rises by 2.5 times its height while
		/// its text fades over the same 1.5 seconds, and is destroyed when the fade ends.
		/// </summary>
		private void ShowMaxLimitReachedAlert(object sendingObj, SCGameEntity inEntity)
		{
			BackyardItemScrollViewCell cell = sendingObj as BackyardItemScrollViewCell;
			if(cell != null)
			{
				if(cell.mItemUnlock != null && cell.mIsShowingMaxLimitText == false)
				{
					cell.mIsShowingMaxLimitText = true;
					GameObject maxLimitRecahed = Instantiate(cell.mMaxLimitRecahed) as GameObject;
					maxLimitRecahed.SetActive(true);
					maxLimitRecahed.transform.SetParent( cell.mItemUnlock.transform.parent );
					Text maxLimitText = maxLimitRecahed.GetComponent<Text>();
					maxLimitRecahed.transform.localScale = Vector3.one;
					maxLimitRecahed.transform.localPosition = cell.mMaxLimitRecahed.transform.localPosition;
					SCTextConfigManager.Instance().ApplyTextToTextComponent(maxLimitText,  "byd_items_scene_unlock_text", false, false, false );
					
					string msg = CLocalizationManager.Instance().GetLocalizedStringForKey("GOODIES_MAX_LIMIT_REACHED", string.Empty);
					maxLimitText.SetText( msg );
					
					RectTransform textTrans = maxLimitRecahed.GetComponent<RectTransform>();
					Vector3 dest = new Vector3(cell.mMaxLimitRecahed.transform.localPosition.x, textTrans.localPosition.y + (textTrans.rect.height * 2.5f));
					LeanTween.moveLocalY(maxLimitRecahed, dest.y, 1.5f);
					LeanTween.alphaText(textTrans, 0.01f, 1.5f).setDestroyOnComplete(true).setOnComplete(()=>{
						cell.mIsShowingMaxLimitText = false;
					});
				}
			}
		}
		
		#endregion
	}
}

/*
 * Runs a dialog with one cell per slot of a single placed object, looked up by id through
 * SCGameObjectManager. In the dialog the player unlocks slots for cash, fills them with raw
 * ingredients or cooked recipes, watches a timer, and collects coins. LoadObjectDetailsFor stores
 * the id and builds the cells through ReloadList and GetElementItemForIndex. Button listeners on
 * each cell route taps into AddIngredient, OnInstantUnlockSlot/UnlockSlot and CollectButtonTapped,
 * which change the slot process data and mostly end by calling UpdateUIForCurrentState. That
 * refresh reads the one-shot pair mAnimateItemAtIndex/mAnimationType to choose which cells to
 * touch and which tweens to play, while Update polls remaining times every frame.
 */
namespace StarChef
{
	using Neuron;
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// Each cell is either a RecipeFillView or a FruitFillView, chosen per slot by the slot's entry
	/// region. The two view types expose parallel fields, so most methods branch once to fetch the
	/// same set of widgets from either type and then share the rest of their logic.
	/// </summary>
	public class WineCounterUIScene : DialogScene, SelectableViewDelegate
	{
		public GameObject mList;

		public Button mCloseBtn;

		public Text mHeaderText;

		public ScrollRect mScrollRect;

		public GameObject mScrollRectContentView;

		/// <summary>
		/// Prefab cloned under mScrollRectContentView for each slot whose entry region is 2.
		/// </summary>
		public GameObject mRecipeFillViewGORef;

		/// <summary>
		/// Prefab cloned for every slot whose entry region is not 2.
		/// </summary>
		public GameObject mFruitFillViewGORef;

		/// <summary>
		/// Id of the counter object. Methods re-resolve it through SCGameObjectManager on every
		/// call instead of holding the object, and most of them do nothing when the lookup returns
		/// null.
		/// </summary>
		private int mWineCounterObjectID;

		/// <summary>
		/// Slot whose cell the next UpdateUIForCurrentState touches; -1 means every unlocked cell.
		/// The refresh resets it to -1 when it finishes.
		/// </summary>
		private int mAnimateItemAtIndex;

		/// <summary>
		/// Animation the next refresh plays. The refresh resets it to None, so a value set here
		/// applies to one refresh call only.
		/// </summary>
		private SCWineCounterUIAnimType mAnimationType;

		/// <summary>
		/// Slot of the last CollectStart refresh, kept so UpdateUiForCollectionEnd can play
		/// CollectEnd on the same cell. SetupScene sets it to -1.
		/// </summary>
		private int mAnimateStartIndex;

		/// <summary>
		/// Slot last tapped for supply or unlock. DoInstantSupply fills this slot once the
		/// instant-purchase dialog is confirmed; -1 makes DoInstantSupply do nothing.
		/// </summary>
		private int mSelectedIndex;

		private Vector3 mRecipeBoxDisabledInitPos;

		private Vector3 mFruitBoxDisabledInitPos;

		/// <summary>
		/// Together with mPreviouslyTappedIndex, tracks the first tap of a two-tap unlock
		/// confirmation.
		/// </summary>
		private bool mHasTappedOnce;

		private int mPreviouslyTappedIndex;

		/// <summary>
		/// Button currently running the tap-to-confirm guide animation, kept so that animation can
		/// be stopped before another one starts.
		/// </summary>
		private GameObject mUnlockBtnAnimationHolder;

		/// <summary>
		/// Set by any collection made while the dialog is open; CloseDialog shows the interstitial
		/// ad only when this is true.
		/// </summary>
		private bool mHasCollectedRewards;

		/// <summary>
		/// Cell views in slot order, stored as object and holding either RecipeFillView or
		/// FruitFillView. Index i must match slot i in both the entity's slot infos and the
		/// object's process infos.
		/// </summary>
		private List<object> mScrollCellViewList;

		public WineCounterUIScene()
			: base()
		{
			this.mHasCollectedRewards = false;
			return;
		}

		public override void Awake()
		{
			base.Awake();
			base.CanCloseDialogForOutsideTap = true;
			this.mAnimateItemAtIndex = -1;
			this.mSelectedIndex = -1;
			this.mAnimationType = SCWineCounterUIAnimType.eSCWineCounterUIAnimTypeNone;
			this.mScrollRect.enabled = true;
			this.mScrollCellViewList = new List<object>();
			this.mScrollRect.enabled = false;
			this.mHasTappedOnce = false;
			this.mPreviouslyTappedIndex = -1;
			this.mUnlockBtnAnimationHolder = null;
			// The top menu is hidden only on non-iPad devices; OnDestroy shows it again under the
			// same test.
			if (!SCUtilities.IsDeviceIPad())
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuActive(false);
			}
			return;
		}

		public override void OnDestroy()
		{
			// Lets the object refresh its terrain UI as the dialog goes away; this is skipped if
			// the object no longer exists.
			SCSpecialObject specialObject = (SCSpecialObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)this.mWineCounterObjectID);
			if (specialObject != null)
			{
				specialObject.UpdateTheTerrainUI(true);
			}
			// Cancels tweens and delayed calls attached to this GameObject, such as the 0.3 s
			// refreshes and the shake guide, so none of them runs on a destroyed scene.
			LeanTween.cancel(this.gameObject);
			if (!SCUtilities.IsDeviceIPad())
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuActive(true);
			}
			base.OnDestroy();
			return;
		}

		public override void SetupScene()
		{
			base.SetupScene();
			// No collection animation is pending yet. If UpdateUiForCollectionEnd runs before any
			// collect, it targets -1, which means every unlocked cell.
			this.mAnimateStartIndex = -1;
			if (this.mHeaderText != null)
			{
				this.mHeaderText.text = string.Empty;
				SCTextConfigManager.Instance().ApplyTextToTextComponent(this.mHeaderText, "wine_ctr_ui_hdr", false, true, false);
			}
			// Preloads the interstitial ad that CloseDialog may show after a collection.
			SCAdManager.Instance.LoadInterstiaialAd(SCInterstitialAdConfigId.eSCInterstitialAdConfigIdWineCounter);
			return;
		}

		public void ReloadList()
		{
			if (this.mScrollCellViewList != null)
			{
				// Destroys each old cell GameObject before removing its list entry, so a rebuild
				// leaves no stale cells under the content view.
				while (this.mScrollCellViewList.Count > 0)
				{
					UnityEngine.Object.DestroyObject(((Component)this.mScrollCellViewList[0]).gameObject);
					this.mScrollCellViewList.RemoveAt(0);
				}
				this.mScrollCellViewList.Clear();
			}
			// Builds one cell per slot info of the entity, in order, so list index equals slot
			// index. If the object is gone, the list stays empty.
			SCSpecialObject specialObject = (SCSpecialObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)this.mWineCounterObjectID);
			if (specialObject != null)
			{
				SCUtilityItem entityRef = (SCUtilityItem)specialObject.GetGameEntityRef();
				for (int i = 0; i < entityRef.GetSlotInfos().Count; i++)
				{
					this.mScrollCellViewList.Add(this.GetElementItemForIndex(i));
				}
			}
			return;
		}

		public void LoadObjectDetailsFor(int inObjectId)
		{
			// Stored first because ReloadList and every later method resolve the object from this
			// id.
			this.mWineCounterObjectID = inObjectId;
			// No null check here, so the id must name an existing SCSpecialObject.
			SCSpecialObject specialObject = (SCSpecialObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)inObjectId);
			SCGameEntity entityRef = specialObject.GetGameEntityRef();
			// When the object has any slot or stage level, the first slots are force-started here,
			// each with a fresh batch, before the cells are built.
			if ((specialObject.GetCurrentSlotLevel() > 0) || (specialObject.GetCurrentStageLevel() > 0))
			{
				List<SCGameObject> gameObjectsOfEntityId = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(0x2af3);
				if (gameObjectsOfEntityId.Count > 0)
				{
					SCSpecialObject specialObject2 = (SCSpecialObject)gameObjectsOfEntityId[0];
					specialObject2.SetCurrentSlotLevel(0);
					specialObject2.SetCurrentStageLevel(0);
				}
				SCUtilityItem utilityItem = (SCUtilityItem)entityRef;
				List<SCSlotInfo> slotInfos = utilityItem.GetSlotInfos();
				// Number of slots to start is the slot level, plus one when a stage level exists,
				// but never fewer than 2. For example, slot level 3 with stage 1 gives 4, and slot
				// level 0 with stage 1 gives 1, which is raised to 2.
				int slotCount = specialObject.GetCurrentSlotLevel();
				if (specialObject.GetCurrentStageLevel() > 0)
				{
					slotCount++;
				}
				if (slotCount < 2)
				{
					slotCount = 2;
				}
				List<SCSlotProcessInfo> slotProcessInfos = specialObject.GetSlotProcessInfos();
				for (int i = 0; i < slotCount; i++)
				{
					// Index access assumes the object's process list and the entity's slot list
					// both hold at least slotCount entries.
					SCSlotProcessInfo processInfo = slotProcessInfos[i];
					SCSlotInfo slotInfo = slotInfos[i];
					processInfo.mIsUnlocked = true;
					// mSelectedNextIngreID is read after this call. The second call at the end of
					// the loop body runs after that id has been copied into mSelectedIngreID.
					specialObject.GenerateIngredientForSlot(i);
					SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity(processInfo.mSelectedNextIngreID);
					// Gain is the entity's maximum sale price times the batch count, plus the
					// academy percentage rounded to a whole number. For example, price 10, count 5
					// and bonus 20 give 50 + 10 = 60.
					float totalGain = gameEntity.GetMaximumSalePrice() * processInfo.mSelectedCountToProcess;
					int bonusPerForEntityWithId = SCAcademyManager.Instance().GetBonusPerForEntityWithId(0x178a);
					int academyBonus = Mathf.RoundToInt(totalGain * (((float)bonusPerForEntityWithId) / 100f));
					totalGain += academyBonus;
					processInfo.mProcessStartTime = SCGameTimeManager.Instance().GetCurrentTime();
					// Process time here is the slot's mMaxLimit as is, without the per-level
					// increase that AddIngredient adds.
					processInfo.mTotalProcessTime = slotInfo.mMaxLimit;
					processInfo.mTotalGainCount = (uint)totalGain;
					processInfo.mSelectedIngreID = processInfo.mSelectedNextIngreID;
					specialObject.GenerateIngredientForSlot(i);
				}
				// Called with a zero delta once all slots are set, before ReloadList builds cells
				// from them.
				specialObject.Update(0f);
			}
			if (this.mHeaderText != null)
			{
				GameObject_Ext.SetText(this.mHeaderText, CLocalizationManager.Instance().GetLocalizedStringForKey(entityRef.GetEntityName(), string.Empty));
			}
			// Cells are rebuilt, then the animation pair is cleared so the refresh below redraws
			// every cell without animating.
			this.ReloadList();
			this.mAnimateItemAtIndex = -1;
			this.mAnimationType = SCWineCounterUIAnimType.eSCWineCounterUIAnimTypeNone;
			this.UpdateUIForCurrentState();
			return;
		}

		/// <summary>
		/// Redraws all cells again once the dialog's show transition has completed.
		/// </summary>
		public override void DialogShowComplete(object inObject)
		{
			base.DialogShowComplete(inObject);
			this.UpdateUIForCurrentState();
			return;
		}

		public void CollectButtonTapped(int inIndex)
		{
			// The cell is cast by the slot's entry region, matching how GetElementItemForIndex
			// created it: region 2 is a RecipeFillView and anything else is a FruitFillView.
			object cellView = this.mScrollCellViewList[inIndex];
			SCSpecialObject specialObject = (SCSpecialObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)this.mWineCounterObjectID);
			List<SCSlotInfo> slotInfos = ((SCUtilityItem)specialObject.GetGameEntityRef()).GetSlotInfos();
			SCSlotInfo info = slotInfos[inIndex];
			bool isRecipe = info.mEntryRegion == 2;
			Button button = null;
			GameObject coinIcon = null;
			if (isRecipe)
			{
				button = ((RecipeFillView)cellView).mCollectBtn;
				coinIcon = ((RecipeFillView)cellView).mCoinIcon1;
			}
			else
			{
				button = ((FruitFillView)cellView).mCollectBtn;
				coinIcon = ((FruitFillView)cellView).mCoinIcon1;
			}
			// The coin icon's world position and the slot index are handed to the object's
			// CollectValues.
			specialObject.CollectValues(coinIcon.transform.position, inIndex);
			// Disabled before the refresh. The refresh turns it back on only if the slot is still
			// started with no time remaining.
			button.interactable = false;
			this.mAnimateItemAtIndex = inIndex;
			// Runs a CollectStart refresh on this cell only. That refresh also stores this index
			// in mAnimateStartIndex for the later CollectEnd.
			this.mAnimationType = SCWineCounterUIAnimType.eSCWineCounterUIAnimTypeCollectStart;
			this.UpdateUIForCurrentState();
			this.mHasCollectedRewards = true;
			return;
		}

		/// <summary>
		/// Plays CollectEnd on the slot stored by the last CollectStart. If no collect has happened
		/// since SetupScene, the index is -1 and every unlocked cell animates.
		/// </summary>
		public void UpdateUiForCollectionEnd()
		{
			this.mAnimateItemAtIndex = this.mAnimateStartIndex;
			this.mAnimationType = SCWineCounterUIAnimType.eSCWineCounterUIAnimTypeCollectEnd;
			this.UpdateUIForCurrentState();
			this.mAnimateItemAtIndex = -1;
			return;
		}

		/// <summary>
		/// The ad plays only if something was collected during this dialog; the base close runs
		/// either way.
		/// </summary>
		public override void CloseDialog()
		{
			if (this.mHasCollectedRewards)
			{
				SCAdManager.Instance.ShowInterstiaialAd(SCInterstitialAdConfigId.eSCInterstitialAdConfigIdWineCounter);
			}
			base.CloseDialog();
			return;
		}

		/// <summary>
		/// Overload with the shape of a CSelectorWithParam callback, used as the instant dialog's
		/// cancel; the argument is ignored.
		/// </summary>
		public void CloseDialog(object inObject)
		{
			this.CloseDialog();
			return;
		}

		public void OnInstantUnlockSlot(int inIndex, GameObject flyTextRefHolder, Button instantButton)
		{
			SCSpecialObject specialObject = (SCSpecialObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)this.mWineCounterObjectID);
			if (specialObject != null)
			{
				SCUtilityItem entityRef = (SCUtilityItem)specialObject.GetGameEntityRef();
				List<SCSlotInfo> slotInfos = entityRef.GetSlotInfos();
				SCSlotInfo slotInfo = slotInfos[inIndex];
				// The two-tap confirmation applies only when the player preference asks for it and
				// the player can afford the unlock. Otherwise UnlockSlot runs at once and handles
				// any shortfall itself.
				if (PlayerPrefsManager.Instance().GetDoubleTapRequirementForPlayer() && (SCUserDetailsManager.Instance.GetCashCount() >= slotInfo.mUnlockCash))
				{
					// A second tap on the same slot unlocks it. A tap on a different slot counts
					// as a new first tap and moves the confirmation to that slot.
					if (this.mHasTappedOnce && (inIndex == this.mPreviouslyTappedIndex))
					{
						this.mHasTappedOnce = false;
						this.mPreviouslyTappedIndex = -1;
						this.UnlockSlot(inIndex);
					}
					else
					{
						this.mHasTappedOnce = true;
						this.mPreviouslyTappedIndex = inIndex;
						if (this.mUnlockBtnAnimationHolder != null)
						{
							// Stops the guide animation on the previously prompted button, so only
							// one button pulses at a time.
							GameObject_Ext.RemoveAllAnimations(this.mUnlockBtnAnimationHolder);
						}
						SCUtilities.ShowFlyingTextForObject(flyTextRefHolder.gameObject, "TAP_TO_CONFIRM", true);
						AnimationManager.Instance().LoadGuideAnimationForElement(instantButton.gameObject, "guide/button_resize_anim", true, null);
						this.mUnlockBtnAnimationHolder = instantButton.gameObject;
					}
				}
				else
				{
					this.UnlockSlot(inIndex);
				}
			}
			return;
		}

		public void UnlockSlot(int inIndex)
		{
			SCSpecialObject specialObject = (SCSpecialObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)this.mWineCounterObjectID);
			if (specialObject != null)
			{
				SCUtilityItem entityRef = (SCUtilityItem)specialObject.GetGameEntityRef();
				List<SCSlotInfo> slotInfos = entityRef.GetSlotInfos();
				List<SCSlotProcessInfo> slotProcessInfos = specialObject.GetSlotProcessInfos();
				SCSlotInfo slotInfo = slotInfos[inIndex];
				SCSlotProcessInfo processInfo = slotProcessInfos[inIndex];
				int cashCount = 0;
				cashCount = SCUserDetailsManager.Instance.GetCashCount();
				// Cash is checked here because this method is also reached directly when the
				// player is short. For example, an unlock cost of 50 with 30 cash opens the in-app
				// cash scene instead.
				if (cashCount >= slotInfo.mUnlockCash)
				{
					// The event id depends on the entry region: region 1 sends 9 and region 2
					// sends 10. Other regions send no event but still unlock.
					if (slotInfo.mEntryRegion == 1)
					{
						SCEventManager.Instance.SendInstantOptionUsedEvent(9, "Slot_Unlock", (int)slotInfo.mUnlockCash);
					}
					else if (slotInfo.mEntryRegion == 2)
					{
						SCEventManager.Instance.SendInstantOptionUsedEvent(10, "Slot_Unlock", (int)slotInfo.mUnlockCash);
					}
					SCUserDetailsManager.Instance.SpendCash((int)slotInfo.mUnlockCash, true);
					SCAudioManager.SC_PLAY_SFX("sfx_instant_complete");
					if (processInfo != null)
					{
						processInfo.mIsUnlocked = true;
						specialObject.GenerateIngredientForSlot(inIndex);
					}
					// Cells are rebuilt rather than refreshed, because locked and unlocked layouts
					// and the instant button are set only when a cell is created.
					this.ReloadList();
					this.mAnimateItemAtIndex = -1;
					this.mAnimationType = SCWineCounterUIAnimType.eSCWineCounterUIAnimTypeNone;
					this.UpdateUIForCurrentState();
				}
				else
				{
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyCash);
				}
			}
			return;
		}

		/// <summary>
		/// shouldSkip is true when called from DoInstantSupply after an instant purchase; the
		/// supply then starts even if the player holds fewer items than needed.
		/// </summary>
		public void AddIngredient(int inIndex, bool shouldSkip = false)
		{
			SCSpecialObject specialObject = (SCSpecialObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)this.mWineCounterObjectID);
			if (specialObject != null)
			{
				SCUtilityItem entityRef = (SCUtilityItem)specialObject.GetGameEntityRef();
				List<SCSlotInfo> slotInfos = entityRef.GetSlotInfos();
				List<SCSlotProcessInfo> slotProcessInfos = specialObject.GetSlotProcessInfos();
				int levelNumber = 0;
				levelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
				// Per-level tuning, read for the player's current level: a coin gain increase and
				// a fruit or recipe time increase, each used as a percentage.
				SCWineCtrFillInfo fillInfo = SCWineCounterFillInfoManager.Instance.GetWineCouterFillInfo(levelNumber);
				SCSlotInfo slotInfo = slotInfos[inIndex];
				SCSlotProcessInfo processInfo = slotProcessInfos[inIndex];
				float neededCount = (float)processInfo.mSelectedCountToProcess;
				uint ingredientId = processInfo.mSelectedNextIngreID;
				SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity(ingredientId);
				// Gain is price times count, plus the rounded academy bonus, plus mCoinGainIncRate
				// percent of the price for each item. For example, price 10, count 5, bonus 20 and
				// rate 10 give 50 + 10 + 1 x 5 = 65.
				float totalGain = gameEntity.GetMaximumSalePrice() * processInfo.mSelectedCountToProcess;
				int bonusPer = SCAcademyManager.Instance().GetBonusPerForEntityWithId(0x178a);
				int bonusGain = Mathf.RoundToInt(totalGain * (((float)bonusPer) / 100f));
				totalGain += bonusGain;
				float extraCoinPerItem = 0f;
				extraCoinPerItem = gameEntity.GetMaximumSalePrice() * (fillInfo.mCoinGainIncRate / 100f);
				totalGain += extraCoinPerItem * (float)processInfo.mSelectedCountToProcess;
				int haveCount = 0;
				// Process time grows by a percentage of mMaxLimit that depends on the kind of
				// supply. For example, 600 with a rate of 50 gives 900. The uint cast when the
				// value is stored drops any fraction.
				float processTime = (float)slotInfo.mMaxLimit;
				if (slotInfo.mEntryRegion == 1)
				{
					// Region 1 counts raw ingredients. Every other region counts cooked recipes,
					// taking 0 when the recipe is not in the dictionary.
					haveCount = SCGameStateManager.Instance.GetAvailableIngredientCountForIngredient(ingredientId);
					processTime += slotInfo.mMaxLimit * fillInfo.mFruitUseIncRete / 100f;
				}
				else
				{
					haveCount = (int)(SCGameStateManager.Instance.GetCookedRecipes().ContainsKey(ingredientId) ? SCGameStateManager.Instance.GetCookedRecipes()[ingredientId] : 0u);
					processTime += slotInfo.mMaxLimit * fillInfo.mRecipeUseIncRete / 100f;
				}
				// Enough stock, or a paid skip, starts the fill; otherwise the instant-purchase
				// dialog is offered.
				if ((haveCount >= neededCount) || shouldSkip)
				{
					object cellView = this.mScrollCellViewList[inIndex];
					if (cellView != null)
					{
						Button tapAreaBtn = null;
						GameObject containerOpen = null;
						GameObject supplyFood = null;
						Button addSupplyBtn = null;
						if (slotInfo.mEntryRegion == 1)
						{
							FruitFillView fruitView = (FruitFillView)cellView;
							tapAreaBtn = fruitView.mTapArea.GetComponent<Button>();
							containerOpen = fruitView.mBarrelCapOpen;
							supplyFood = fruitView.mSceneSupplyFood;
							addSupplyBtn = fruitView.mAddSupplyBtn;
							GameObject barrelCap = fruitView.mBarrelCap;
							// The cap is hidden while the toss animation plays; LidTossAnimDidEnd
							// shows it again.
							barrelCap.SetActive(false);
							GameObject tossAnim = fruitView.mTossAnim;
							if (tossAnim != null)
							{
								tossAnim.SetActive(true);
								string imagePath = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeIngredients, 0);
								string imageName = gameEntity.GetIngredientImageName();
								imagePath = imagePath + "/" + imageName;
								// The animation is built from the ingredient's image path, and
								// LidTossAnimDidEnd runs when it ends.
								AnimationManager.Instance().LoadAnimationForElement(tossAnim, "ui/add_supply_lid_toss_anim", imagePath, "assets/images/ui_graphics/collection_scene", false, 1, new AnimationDidEndSelector(this.LidTossAnimDidEnd));
							}
							GameObject sceneSupplyFood = fruitView.mSceneSupplyFood;
							if (sceneSupplyFood != null)
							{
								GameObject arrowAnimPlace = fruitView.mArrowAnimPlace;
								arrowAnimPlace.SetActive(false);
							}
							SCEventManager.Instance.SendNewWineCounterFillEvent(gameEntity.GetEntityName());
							// On a skip, only what the player holds is consumed; for example, need
							// 5 and have 2 uses 2. Otherwise exactly the needed count is used.
							SCGameStateManager.Instance.UseIngredient(ingredientId, shouldSkip ? haveCount : (int)neededCount);
						}
						else
						{
							RecipeFillView recipeView = (RecipeFillView)cellView;
							tapAreaBtn = recipeView.mTapArea.GetComponent<Button>();
							containerOpen = recipeView.mBoxOpen;
							supplyFood = recipeView.mSupplyFood;
							addSupplyBtn = recipeView.mAddSupplyBtn;
							GameObject boxCap = recipeView.mBoxCap;
							boxCap.SetActive(false);
							GameObject boxOpenAnim = recipeView.mBoxOpenAnim;
							if (boxOpenAnim != null)
							{
								boxOpenAnim.SetActive(true);
								string imagePath = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeRecipe, 0);
								string imageName = gameEntity.GetImageName(0);
								imagePath = imagePath + "/" + imageName;
								AnimationManager.Instance().LoadAnimationForElement(boxOpenAnim, "ui/add_supply_lid_open_anim", imagePath, "assets/images/ui_graphics/collection_scene", false, 1, new AnimationDidEndSelector(this.BoxOpenAnimDidEnd));
							}
							GameObject recipeSupplyFood = recipeView.mSupplyFood;
							if (recipeSupplyFood != null)
							{
								GameObject arrowAnimPlace = recipeView.mArrowAnimPlace;
								arrowAnimPlace.SetActive(false);
							}
							SCEventManager.Instance.SendNewWineCounterFillEvent(gameEntity.GetEntityName());
							SCGameStateManager.Instance.UseRecipe(ingredientId, shouldSkip ? haveCount : (int)neededCount);
							// The order wheel on the terrain is refreshed only in the recipe
							// branch, after recipes are used.
							SCUserInterfaceManager.Instance().GetGameScene().UpdateOrderWheelOnTerrain();
						}
						tapAreaBtn.interactable = false;
						containerOpen.SetActive(false);
						addSupplyBtn.interactable = false;
						// No refresh runs in this method. The AddSupply pair is consumed by the
						// next UpdateUIForCurrentState, such as the one in LidTossAnimDidEnd or
						// BoxOpenAnimDidEnd.
						this.mAnimateItemAtIndex = inIndex;
						this.mAnimationType = SCWineCounterUIAnimType.eSCWineCounterUIAnimTypeAddSupply;
						// Starts the process: the start time is now, the needed count becomes the
						// capacity, and GenerateIngredientForSlot runs after mSelectedIngreID is
						// set.
						processInfo.mProcessStartTime = SCGameTimeManager.Instance().GetCurrentTime();
						processInfo.mSelectedIngreID = ingredientId;
						processInfo.mTotalProcessTime = (uint)processTime;
						processInfo.mCurrentCapacity = (uint)neededCount;
						processInfo.mTotalGainCount = (uint)totalGain;
						specialObject.GenerateIngredientForSlot(inIndex);
						specialObject.SetCurrentWorkingState(SCSpecialObjectStates.eSCSpecialObjectStateIdle);
					}
				}
				else
				{
					// The bypass cost covers only the missing amount. Confirming calls
					// DoInstantSupply, which comes back here with shouldSkip true for
					// mSelectedIndex; cancelling closes this dialog through CloseDialog(object).
					SCEventManager.Instance.SetBypassGlobalVariables("Wine Counter", 6);
					int bypassCash = this.GetBypassCashCount(inIndex, (int)neededCount);
					List<InstantPurchaseInfo> purchaseInfos = new List<InstantPurchaseInfo>();
					InstantPurchaseInfo purchaseInfo;
					purchaseInfo = new InstantPurchaseInfo();
					purchaseInfo.mEntityId = (int)ingredientId;
					purchaseInfo.mHaveCount = haveCount;
					purchaseInfo.mNeedCount = (int)neededCount;
					purchaseInfos.Add(purchaseInfo);
					// Any running unlock-confirm guide animation is stopped before the purchase
					// dialog opens.
					if (this.mUnlockBtnAnimationHolder != null)
					{
						GameObject_Ext.RemoveAllAnimations(this.mUnlockBtnAnimationHolder);
					}
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInstantDialog(SCInstantType.eSCInstantCounterItem, (uint)bypassCash, purchaseInfos, new CSelectorWithParam(this.DoInstantSupply), new CSelectorWithParam(this.CloseDialog), null);
				}
			}
			return;
		}

		public void LidTossAnimDidEnd(object inObj)
		{
			AnimationElement animElement = (AnimationElement)inObj;
			if (animElement.gameObject != null)
			{
				animElement.gameObject.SetActive(false);
			}
			// The fruit cell sits two parents above the animation element. If no FruitFillView is
			// found there, only the refreshes run.
			Transform viewTransform = animElement.transform.parent.parent;
			if (viewTransform != null)
			{
				GameObject viewObject = viewTransform.gameObject;
				FruitFillView fruitView = viewObject.GetComponent<FruitFillView>();
				if (fruitView != null)
				{
					GameObject barrelCap = fruitView.mBarrelCap;
					barrelCap.SetActive(true);
					GameObject arrowAnimPlace = fruitView.mArrowAnimPlace;
					arrowAnimPlace.SetActive(true);
				}
				// This refresh consumes the pending AddSupply pair. The second refresh 0.3 s later
				// redraws without animation, and OnDestroy cancels it if the scene goes away
				// first.
				this.UpdateUIForCurrentState();
				LeanTween.delayedCall(this.gameObject, 0.3f, new Action(() => this.UpdateUIForCurrentState()));
			}
			return;
		}

		public void BoxOpenAnimDidEnd(object inObj)
		{
			// Continues only while the dialog registered under this id is open.
			WineCounterUIScene scene = SceneHandler.Instance().GetDialogScene<WineCounterUIScene>(17004);
			if (scene != null)
			{
				AnimationElement animElement = (AnimationElement)inObj;
				if (animElement.gameObject != null)
				{
					animElement.gameObject.SetActive(false);
				}
				Transform viewTransform = animElement.transform.parent.parent.parent;
				if (viewTransform != null)
				{
					GameObject viewObject = viewTransform.gameObject;
					RecipeFillView recipeView = viewObject.GetComponent<RecipeFillView>();
					GameObject boxCap = recipeView.mBoxCap;
					boxCap.SetActive(true);
					GameObject arrowAnimPlace = recipeView.mArrowAnimPlace;
					arrowAnimPlace.SetActive(true);
					this.UpdateUIForCurrentState();
					LeanTween.delayedCall(this.gameObject, 0.3f, new Action(() => this.UpdateUIForCurrentState()));
				}
			}
			return;
		}

		/// <summary>
		/// Runs at the end of the CollectEnd slide. The container was scaled to 1.265 during the
		/// slide and returns to unit scale here; clearing the pair lets the refresh redraw every
		/// cell.
		/// </summary>
		public void NewContainerArrived(object inObj)
		{
			GameObject container = (GameObject)inObj;
			if (container != null)
			{
				container.transform.localScale = Vector3.one;
			}
			this.mAnimationType = SCWineCounterUIAnimType.eSCWineCounterUIAnimTypeNone;
			this.mAnimateItemAtIndex = -1;
			this.UpdateUIForCurrentState();
			return;
		}

		/// <summary>
		/// Restores alpha to 1 after hiding, so the next SetActive(true) shows the object fully
		/// opaque. Only an Image, or failing that a Text, is reset.
		/// </summary>
		public void FadeToHideDidEnd(object inObj)
		{
			GameObject fadedObject = (GameObject)inObj;
			if (fadedObject != null)
			{
				fadedObject.SetActive(false);
				if (fadedObject.GetComponent<Image>() != null)
				{
					UIUtilities.SetAlpha(fadedObject.GetComponent<Image>(), 1f);
				}
				else if (fadedObject.GetComponent<Text>() != null)
				{
					UIUtilities.SetAlpha(fadedObject.GetComponent<Text>(), 1f);
				}
			}
			return;
		}

		/// <summary>
		/// End callback for fade-ins; there is nothing to finish.
		/// </summary>
		public void FadeToShowDidEnd(object inObj)
		{
		}

		public void UpdateUIForCurrentState()
		{
			SCSpecialObject specialObject = (SCSpecialObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)this.mWineCounterObjectID);
			if (specialObject != null)
			{
				SCUtilityItem entityRef = (SCUtilityItem)specialObject.GetGameEntityRef();
				List<SCSlotInfo> slotInfos = entityRef.GetSlotInfos();
				List<SCSlotProcessInfo> slotProcessInfos = specialObject.GetSlotProcessInfos();
				// Shared tween timings in seconds: slowTime for fade-outs and as a delay,
				// quickTime for fade-ins, and moveTime for the container slide.
				float slowTime = 0.9f;
				float quickTime = 0.4f;
				float moveTime = 0.8f;
				// Loops over the process infos and reads slot infos and cells at the same
				// position, so all three lists must be at least this long.
				for (int index = 0; index < slotProcessInfos.Count; index++)
				{
					SCSlotInfo slotInfo = slotInfos[index];
					SCSlotProcessInfo processInfo = slotProcessInfos[index];
					object cellView = this.mScrollCellViewList[index];
					// With -1 every cell updates; otherwise only the targeted cell does. Locked
					// slots are never touched by this refresh.
					bool shouldUpdate = (this.mAnimateItemAtIndex == -1) || ((this.mAnimateItemAtIndex >= 0) && (this.mAnimateItemAtIndex == index));
					if ((cellView != null) && processInfo.mIsUnlocked && shouldUpdate)
					{
						float neededCount = (float)processInfo.mSelectedCountToProcess;
						Button collectBtn = null;
						GameObject supplyFood = null;
						Image loaderProgress = null;
						GameObject loaderBase = null;
						GameObject timeBg = null;
						Text collectTimeText = null;
						GameObject containerBase = null;
						GameObject containerCap = null;
						GameObject containerOpen = null;
						Button tapAreaBtn = null;
						Text displayLine1Text = null;
						Text displayLine2Text = null;
						GameObject nextContainer = null;
						GameObject containerAnim = null;
						GameObject arrowAnimPlace = null;
						GameObject recipeImage = null;
						GameObject ingreBg = null;
						Button addSupplyBtn = null;
						Text haveText = null;
						Text needText = null;
						Text nameText = null;
						Text collectText = null;
						GameObject starGlowAnim = null;
						GameObject coinIcon1 = null;
						GameObject coinIcon2 = null;
						// Both branches gather the same widgets, so the rest of the loop body is
						// shared between recipe and fruit cells.
						bool isRecipe = slotInfo.mEntryRegion == 2;
						if (isRecipe)
						{
							RecipeFillView recipeView = (RecipeFillView)cellView;
							collectBtn = recipeView.mCollectBtn;
							tapAreaBtn = recipeView.mTapArea.GetComponent<Button>();
							supplyFood = recipeView.mSupplyFood;
							containerBase = recipeView.mBoxBase;
							containerCap = recipeView.mBoxCap;
							nextContainer = recipeView.mBoxDisabled;
							containerOpen = recipeView.mBoxOpen;
							containerAnim = recipeView.mBoxAnim;
							loaderProgress = recipeView.mLoaderProgress;
							loaderBase = recipeView.mLoaderBase;
							timeBg = recipeView.mTimeBg;
							collectTimeText = recipeView.mCollectTimeText;
							displayLine1Text = recipeView.mDisplayLine1Text;
							displayLine2Text = recipeView.mDisplayLine2Text;
							arrowAnimPlace = recipeView.mArrowAnimPlace;
							recipeImage = recipeView.mRecipe;
							ingreBg = recipeView.mIngreBg;
							addSupplyBtn = recipeView.mAddSupplyBtn;
							haveText = recipeView.mHaveText;
							needText = recipeView.mNeedText;
							nameText = recipeView.mNameText;
							collectText = recipeView.mCollectText;
							starGlowAnim = recipeView.mStarGlowAnim;
							coinIcon1 = recipeView.mCoinIcon1;
							coinIcon2 = recipeView.mCoinIcon2;
						}
						else
						{
							FruitFillView fruitView = (FruitFillView)cellView;
							collectBtn = fruitView.mCollectBtn;
							tapAreaBtn = fruitView.mTapArea.GetComponent<Button>();
							supplyFood = fruitView.mSceneSupplyFood;
							containerBase = fruitView.mBarrel;
							containerCap = fruitView.mBarrelCap;
							nextContainer = fruitView.mBarrelDisabled;
							containerOpen = fruitView.mBarrelCapOpen;
							containerAnim = fruitView.mBarrelAnim;
							loaderProgress = fruitView.mLoaderProgress;
							loaderBase = fruitView.mLoaderBase;
							timeBg = fruitView.mTimeBg;
							collectTimeText = fruitView.mCollectTimeText;
							displayLine1Text = fruitView.mDisplayName1Text;
							displayLine2Text = fruitView.mDisplayName2Text;
							arrowAnimPlace = fruitView.mArrowAnimPlace;
							recipeImage = fruitView.mRecipe;
							ingreBg = fruitView.mIngreBg;
							addSupplyBtn = fruitView.mAddSupplyBtn;
							haveText = fruitView.mHaveText;
							needText = fruitView.mNeedText;
							nameText = fruitView.mNameText;
							collectText = fruitView.mCollectText;
							starGlowAnim = fruitView.mStarGlowAnim;
							coinIcon1 = fruitView.mCoinIcon1;
							coinIcon2 = fruitView.mCoinIcon2;
						}
						if (supplyFood != null)
						{
							needText.gameObject.SetActive(true);
							haveText.gameObject.SetActive(true);
							nameText.gameObject.SetActive(true);
							SCGameEntity supplyEntity = SCGameEntityManager.Instance.GetGameEntity(processInfo.mSelectedNextIngreID);
							recipeImage.SetActive(true);
							// The image is drawn with isDisabled true while the slot is idle, that
							// is, while its start time is 0 or less.
							this.FillImageForSupply(recipeImage.GetComponent<Image>(), supplyEntity, processInfo.mProcessStartTime <= 0d);
							if (supplyEntity != null)
							{
								GameObject_Ext.SetText(nameText, CLocalizationManager.Instance().GetLocalizedStringForKey(supplyEntity.GetEntityName(), string.Empty));
							}
							else
							{
								// Fallback label for when the next ingredient id resolves to no
								// entity.
								GameObject_Ext.SetText(nameText, "Add Supply!!");
							}
							int haveCount = 0;
							if (isRecipe)
							{
								haveCount = (int)(SCGameStateManager.Instance.GetCookedRecipes().ContainsKey(processInfo.mSelectedNextIngreID) ? SCGameStateManager.Instance.GetCookedRecipes()[processInfo.mSelectedNextIngreID] : 0u);
							}
							else
							{
								haveCount = SCGameStateManager.Instance.GetAvailableIngredientCountForIngredient(processInfo.mSelectedNextIngreID);
							}
							GameObject_Ext.SetText(haveText, string.Format("{0:n0}", haveCount));
							GameObject_Ext.SetText(needText, string.Format("/{0:n0}", (int)neededCount));
							// A started slot shows the next supply dimmed, using the _d text
							// styles, and hides the add button. An idle slot shows the button and
							// colours the have-count red when the player is short, for example
							// have 3 and need 5.
							if (processInfo.mProcessStartTime > 0d)
							{
								arrowAnimPlace.SetActive(false);
								addSupplyBtn.gameObject.SetActive(false);
								ingreBg.SetActive(true);
								UIUtilities.SetAlpha(ingreBg.GetComponent<Image>(), 0.5f);
								SCTextConfigManager.Instance().ApplyTextToTextComponent(haveText, "wine_ctr_ui_sply_have_d", true, false, false);
								SCTextConfigManager.Instance().ApplyTextToTextComponent(needText, "wine_ctr_ui_sply_need_d", true, false, false);
								SCTextConfigManager.Instance().ApplyTextToTextComponent(nameText, "wine_ctr_ui_sply_name_d", false, false, false);
							}
							else
							{
								arrowAnimPlace.SetActive(true);
								addSupplyBtn.gameObject.SetActive(true);
								Image_Ext.SetGrayScale(recipeImage.GetComponent<Image>(), false);
								ingreBg.SetActive(false);
								if (neededCount > haveCount)
								{
									SCTextConfigManager.Instance().ApplyTextToTextComponent(haveText, "wine_ctr_ui_sply_have_red", true, false, false);
									// Red is applied as a font material when the Text already has
									// a material, and as a colour otherwise.
									if (haveText.material != null)
									{
										Text_Ext.SetTextMaterial(haveText, "Materials/UI_Red_FontMat");
									}
									else
									{
										GameObject_Ext.SetColor(haveText, SCDefaults.SC_UI_RED_TEXT_FONT_COLOR);
									}
								}
								else
								{
									SCTextConfigManager.Instance().ApplyTextToTextComponent(haveText, "wine_ctr_ui_sply_have", true, false, false);
									if (haveText.material != null)
									{
										Text_Ext.SetTextMaterial(haveText, "Materials/Description_01_FontMat");
									}
									else
									{
										GameObject_Ext.SetColor(haveText, SCDefaults.SC_UI_DESCRIPTION_01_FONT_COLOR);
									}
								}
								SCTextConfigManager.Instance().ApplyTextToTextComponent(needText, "wine_ctr_ui_sply_need", true, false, false);
								SCTextConfigManager.Instance().ApplyTextToTextComponent(nameText, "wine_ctr_ui_sply_name", false, false, false);
							}
							// For AddSupply, the arrow and button are reactivated so they can fade
							// out; FadeToHideDidEnd then deactivates them.
							if (this.mAnimationType == SCWineCounterUIAnimType.eSCWineCounterUIAnimTypeAddSupply)
							{
								arrowAnimPlace.SetActive(true);
								addSupplyBtn.gameObject.SetActive(true);
								SCUtilities.Fade(arrowAnimPlace, slowTime, 0.1f, 0.01f, (AnimationDidStartSelector)null, new AnimationDidEndSelector(this.FadeToHideDidEnd));
								SCUtilities.Fade(addSupplyBtn.gameObject, slowTime, 0.1f, 0.01f, (AnimationDidStartSelector)null, new AnimationDidEndSelector(this.FadeToHideDidEnd));
							}
							// CollectStart dims the arrow and button without fading; CollectEnd
							// fades them back with FadeToShowDidEnd.
							if (this.mAnimationType == SCWineCounterUIAnimType.eSCWineCounterUIAnimTypeCollectStart)
							{
								UIUtilities.SetAlpha(arrowAnimPlace.GetComponent<Image>(), 0.1f);
								UIUtilities.SetAlpha(addSupplyBtn.GetComponent<Image>(), 0.1f);
							}
							if (this.mAnimationType == SCWineCounterUIAnimType.eSCWineCounterUIAnimTypeCollectEnd)
							{
								SCUtilities.Fade(arrowAnimPlace, quickTime, slowTime, 1f, (AnimationDidStartSelector)null, new AnimationDidEndSelector(this.FadeToShowDidEnd));
								SCUtilities.Fade(addSupplyBtn.gameObject, quickTime, slowTime, 1f, (AnimationDidStartSelector)null, new AnimationDidEndSelector(this.FadeToShowDidEnd));
							}
						}
						if (collectBtn != null)
						{
							collectBtn.interactable = false;
							collectText.gameObject.SetActive(false);
							starGlowAnim.SetActive(false);
							coinIcon1.SetActive(false);
							coinIcon2.SetActive(false);
							// The collect button is live only for a started slot with no time
							// left, and the amount it shows is mTotalGainCount.
							if ((processInfo.mProcessStartTime > 0d) && (processInfo.mRemainingTime <= 0d))
							{
								collectBtn.interactable = true;
								collectText.gameObject.SetActive(true);
								starGlowAnim.SetActive(true);
								coinIcon1.SetActive(true);
								coinIcon2.SetActive(true);
								GameObject_Ext.SetText(collectText, string.Format("{0:n0}", processInfo.mTotalGainCount));
								// Uses the green material when the entity level, for the same id
								// that supplies the gain bonus, is above zero.
								SCEntityLevelInfo levelInfo = SCGameStateManager.Instance.GetEntityLevelInfoForId(0x178a);
								if (levelInfo.GetEntityLevel() > 0)
								{
									Text_Ext.SetTextMaterial(collectText, "Materials/UI_Green_FontMat2");
								}
								else
								{
									Text_Ext.SetTextMaterial(collectText, "Materials/Recipe_name_FontMat");
								}
								AnimationManager.Instance().LoadAnimationForElement(starGlowAnim, "ui/star_glow_anim", string.Empty, "assets/images/ui_graphics/level_up", true, 1, null);
							}
							// During CollectStart and CollectEnd the coin text and icons are shown
							// even with the button off; CollectEnd then fades them away.
							if (this.mAnimationType == SCWineCounterUIAnimType.eSCWineCounterUIAnimTypeCollectStart)
							{
								collectText.gameObject.SetActive(true);
								coinIcon1.SetActive(true);
								coinIcon2.SetActive(true);
							}
							if (this.mAnimationType == SCWineCounterUIAnimType.eSCWineCounterUIAnimTypeCollectEnd)
							{
								collectText.gameObject.SetActive(true);
								coinIcon1.SetActive(true);
								coinIcon2.SetActive(true);
								SCUtilities.Fade(collectText.gameObject, slowTime, 0.1f, 0.01f, (AnimationDidStartSelector)null, new AnimationDidEndSelector(this.FadeToHideDidEnd));
								SCUtilities.Fade(coinIcon1, slowTime, 0.1f, 0.01f, (AnimationDidStartSelector)null, new AnimationDidEndSelector(this.FadeToHideDidEnd));
								SCUtilities.Fade(coinIcon2, slowTime, 0.1f, 0.01f, (AnimationDidStartSelector)null, new AnimationDidEndSelector(this.FadeToHideDidEnd));
							}
							// For Complete, the coin text, icons and glow are set nearly
							// transparent and then faded back in as the timer ends.
							if (this.mAnimationType == SCWineCounterUIAnimType.eSCWineCounterUIAnimTypeComplete)
							{
								UIUtilities.SetAlpha(collectText.GetComponent<Text>(), 0.1f);
								UIUtilities.SetAlpha(coinIcon1.GetComponent<Image>(), 0.1f);
								UIUtilities.SetAlpha(coinIcon2.GetComponent<Image>(), 0.1f);
								UIUtilities.SetAlpha(starGlowAnim.GetComponent<Image>(), 0.1f);
								SCUtilities.Fade(collectText.gameObject, quickTime, slowTime, 1f, (AnimationDidStartSelector)null, new AnimationDidEndSelector(this.FadeToShowDidEnd));
								SCUtilities.Fade(coinIcon1, quickTime, slowTime, 1f, (AnimationDidStartSelector)null, new AnimationDidEndSelector(this.FadeToShowDidEnd));
								SCUtilities.Fade(coinIcon2, quickTime, slowTime, 1f, (AnimationDidStartSelector)null, new AnimationDidEndSelector(this.FadeToShowDidEnd));
								SCUtilities.Fade(starGlowAnim, quickTime, slowTime, 1f, (AnimationDidStartSelector)null, new AnimationDidEndSelector(this.FadeToShowDidEnd));
							}
						}
						// Baseline for an idle slot: open container shown, timer and loader
						// hidden, tap area live. The block below overrides this for started slots.
						timeBg.SetActive(false);
						collectTimeText.gameObject.SetActive(false);
						loaderProgress.gameObject.SetActive(false);
						loaderBase.SetActive(false);
						containerCap.SetActive(false);
						displayLine1Text.gameObject.SetActive(false);
						displayLine2Text.gameObject.SetActive(false);
						nextContainer.SetActive(false);
						containerOpen.SetActive(true);
						containerBase.SetActive(true);
						containerAnim.SetActive(false);
						tapAreaBtn.interactable = true;
						if (processInfo.mProcessStartTime > 0d)
						{
							displayLine1Text.gameObject.SetActive(true);
							displayLine2Text.gameObject.SetActive(true);
							loaderProgress.gameObject.SetActive(true);
							loaderBase.SetActive(true);
							tapAreaBtn.interactable = false;
							containerCap.SetActive(true);
							nextContainer.SetActive(true);
							containerOpen.SetActive(false);
							// While still running, the timer is shown and the container animation
							// replaces the base, using the recipe or ingredient image. Once
							// finished, the loader is hidden and the collect-now lines are shown.
							if ((processInfo.mRemainingTime > 0) && (processInfo.mSelectedIngreID > 0u))
							{
								timeBg.SetActive(true);
								collectTimeText.gameObject.SetActive(true);
								GameObject_Ext.SetText(displayLine1Text, CLocalizationManager.Instance().GetLocalizedStringForKey("WINE_REM_TM_1", string.Empty));
								GameObject_Ext.SetText(displayLine2Text, CLocalizationManager.Instance().GetLocalizedStringForKey("WINE_REM_TM_2", string.Empty));
								containerAnim.SetActive(true);
								containerBase.SetActive(false);
								if (isRecipe)
								{
									string imagePath = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeRecipe, 0);
									SCGameEntity processEntity = SCGameEntityManager.Instance.GetGameEntity(processInfo.mSelectedIngreID);
									string imageName = processEntity.GetImageName(0);
									imagePath = imagePath + "/" + imageName;
									AnimationManager.Instance().LoadAnimationForElement(containerAnim, "ui/recipe_anim", imagePath, "assets/images/ui_graphics/collection_scene", true, 1, null);
								}
								else
								{
									string imagePath = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeIngredients, 0);
									SCGameEntity processEntity = SCGameEntityManager.Instance.GetGameEntity(processInfo.mSelectedIngreID);
									string imageName = processEntity.GetIngredientImageName();
									imagePath = imagePath + "/" + imageName;
									AnimationManager.Instance().LoadAnimationForElement(containerAnim, "ui/wine_barrel_anim", imagePath, "assets/images/ui_graphics/collection_scene", true, 1, null);
								}
							}
							else
							{
								loaderProgress.gameObject.SetActive(false);
								loaderBase.SetActive(false);
								GameObject_Ext.SetText(displayLine1Text, CLocalizationManager.Instance().GetLocalizedStringForKey("WINE_COL_NOW_1", string.Empty));
								GameObject_Ext.SetText(displayLine2Text, CLocalizationManager.Instance().GetLocalizedStringForKey("WINE_COL_NOW_2", string.Empty));
							}
						}
						// CollectStart forces the closed-container look on the collected cell.
						if (this.mAnimationType == SCWineCounterUIAnimType.eSCWineCounterUIAnimTypeCollectStart)
						{
							nextContainer.SetActive(true);
							containerOpen.SetActive(false);
							containerBase.SetActive(true);
							containerCap.SetActive(true);
							displayLine1Text.gameObject.SetActive(true);
							displayLine2Text.gameObject.SetActive(true);
						}
						if (this.mAnimationType == SCWineCounterUIAnimType.eSCWineCounterUIAnimTypeCollectEnd)
						{
							nextContainer.SetActive(true);
							containerOpen.SetActive(false);
							containerBase.SetActive(true);
							containerCap.SetActive(true);
							displayLine1Text.gameObject.SetActive(true);
							displayLine2Text.gameObject.SetActive(true);
							SCUtilities.Fade(containerBase, slowTime, 0.01f, 0.01f, (AnimationDidStartSelector)null, new AnimationDidEndSelector(this.FadeToHideDidEnd));
							SCUtilities.Fade(containerCap, slowTime, 0.01f, 0.01f, (AnimationDidStartSelector)null, new AnimationDidEndSelector(this.FadeToHideDidEnd));
							SCUtilities.Fade(displayLine1Text.gameObject, slowTime, 0.01f, 0.01f, (AnimationDidStartSelector)null, new AnimationDidEndSelector(this.FadeToHideDidEnd));
							SCUtilities.Fade(displayLine2Text.gameObject, slowTime, 0.01f, 0.01f, (AnimationDidStartSelector)null, new AnimationDidEndSelector(this.FadeToHideDidEnd));
							nextContainer.transform.localScale = Vector3.one;
							// After the fade-out delay, the next container slides to the base's
							// local position over moveTime while scaling to 1.265.
							// NewContainerArrived then restores its scale and refreshes.
							LeanTween.moveLocal(nextContainer, containerBase.transform.localPosition, moveTime).setDelay(slowTime).setOnComplete(new Action(() => this.NewContainerArrived(nextContainer)));
							LeanTween.scale(nextContainer, new Vector3(1.265f, 1.265f, 1f), moveTime).setDelay(slowTime);
						}
						if (this.mAnimationType == SCWineCounterUIAnimType.eSCWineCounterUIAnimTypeAddSupply)
						{
							// The original alpha is saved so the fade returns the next container
							// to its prefab alpha rather than 1. A shake guide starts after the
							// quick fade.
							float containerAlpha = nextContainer.GetComponent<Image>().color.a;
							UIUtilities.SetAlpha(nextContainer.GetComponent<Image>(), 0.1f);
							SCUtilities.Fade(nextContainer, quickTime, 0.1f, containerAlpha, (AnimationDidStartSelector)null, new AnimationDidEndSelector(this.FadeToShowDidEnd));
							LeanTween.delayedCall(this.gameObject, quickTime, new Action(() => AnimationManager.Instance().LoadGuideAnimationForElement(nextContainer, "guide/alert_shake_anim", false, null)));
							UIUtilities.SetAlpha(displayLine1Text.GetComponent<Text>(), 0.1f);
							UIUtilities.SetAlpha(displayLine2Text.GetComponent<Text>(), 0.1f);
							UIUtilities.SetAlpha(timeBg.GetComponent<Image>(), 0.1f);
							SCUtilities.Fade(displayLine1Text.gameObject, quickTime, 0.1f, 1f, (AnimationDidStartSelector)null, new AnimationDidEndSelector(this.FadeToShowDidEnd));
							SCUtilities.Fade(displayLine2Text.gameObject, quickTime, 0.1f, 1f, (AnimationDidStartSelector)null, new AnimationDidEndSelector(this.FadeToShowDidEnd));
							SCUtilities.Fade(timeBg, quickTime, 0.1f, 1f, (AnimationDidStartSelector)null, new AnimationDidEndSelector(this.FadeToShowDidEnd));
						}
						// For Complete, the timer and loader are reactivated so they can fade out.
						if (this.mAnimationType == SCWineCounterUIAnimType.eSCWineCounterUIAnimTypeComplete)
						{
							timeBg.SetActive(true);
							collectTimeText.gameObject.SetActive(true);
							loaderProgress.gameObject.SetActive(true);
							loaderBase.SetActive(true);
							SCUtilities.Fade(loaderProgress.gameObject, slowTime, 0.1f, 0.01f, (AnimationDidStartSelector)null, new AnimationDidEndSelector(this.FadeToHideDidEnd));
							SCUtilities.Fade(loaderBase, slowTime, 0.1f, 0.01f, (AnimationDidStartSelector)null, new AnimationDidEndSelector(this.FadeToHideDidEnd));
							SCUtilities.Fade(timeBg, slowTime, 0.1f, 0.1f, (AnimationDidStartSelector)null, new AnimationDidEndSelector(this.FadeToHideDidEnd));
							SCUtilities.Fade(collectTimeText.gameObject, slowTime, 0.1f, 0.1f, (AnimationDidStartSelector)null, new AnimationDidEndSelector(this.FadeToHideDidEnd));
						}
					}
				}
				// Saved before the reset below, so a following UpdateUiForCollectionEnd can find
				// the slot.
				if (this.mAnimationType == SCWineCounterUIAnimType.eSCWineCounterUIAnimTypeCollectStart)
				{
					this.mAnimateStartIndex = this.mAnimateItemAtIndex;
				}
				// One-shot reset: whatever was requested, the next refresh starts with all cells
				// and no animation.
				this.mAnimateItemAtIndex = -1;
				this.mAnimationType = SCWineCounterUIAnimType.eSCWineCounterUIAnimTypeNone;
			}
			return;
		}

		public void FillImageForSupply(Image objImage, SCGameEntity inEntity, bool isDisabled)
		{
			// A cloned render element sized to the target image is handed to the texture coroutine
			// and released in its callback.
			CRenderElement snapEle = SCUnityAnimationController.Instance().GetClonedRenderElement(false);
			RectTransform rectTransform = objImage.gameObject.GetComponent<RectTransform>();
			CRect frame = new CRect(0f, 0f, rectTransform.rect.width, rectTransform.rect.height);
			snapEle.SetFrame(frame, false);
			snapEle.SetTextureSizeToTex(false);
			snapEle.SetName("snapEle");
			snapEle.SetColor(SCDefaults.SC_CLEAR_COLOR);
			// The cache file name is built from the entity's type, id, image name and the disabled
			// flag, so disabled and normal images use separate files.
			string fileName = CUtilities.CStringWithFormat("f_%d_%d_%s_%d.texture", new object[] { inEntity.GetEntityType(), inEntity.GetEntityID(), inEntity.GetImageName(0), isDisabled });
			Texture2D texObj = CTextureManager.Instance().LoadTextureWithFile(fileName, TextureAlpha.TextureAlphaHigh);
			if (texObj != null)
			{
				CTextureManager.Instance().UnloadTextureWithFileName(fileName, true);
				texObj = null;
			}
			if (texObj == null)
			{
				bool setVal = false;
				// When extension-name textures are already on, the name gains a _100 suffix before
				// the extension, so a.texture becomes a_100.texture. Otherwise the flag is set
				// from the retina or iPad test and, only if it was turned on, switched off again
				// in the callback.
				if (CGameManagerWrapper.IsExtensionNameTexturesSet())
				{
					fileName = string.Concat(SCUtilities.StringByDeletingPathExtenstion(fileName), "_100.", SCUtilities.PathExtension(fileName));
				}
				else
				{
					setVal = SCUtilities.IsRetina() || SCUtilities.IsDeviceIPad();
					CGameManagerWrapper.SetUseExtensionNameTextures(setVal);
				}
				CCoroutineCreator.Instance().StartCoroutine(SCGameObjectManager.Instance.GetTextureForGameObject(new Action<Texture2D>((Texture2D outTexObj) =>
				{
					if (setVal)
					{
						CGameManagerWrapper.SetUseExtensionNameTextures(false);
					}
					// objImage is checked because the callback runs later, after the coroutine,
					// and Unity's null test also catches a destroyed image.
					if (objImage != null)
					{
						if (!isDisabled)
						{
							Material material = Resources.Load<Material>("Materials/StencilGrey");
							if (material != null)
							{
								objImage.material = material;
							}
						}
						Rect rect = new Rect(0f, 0f, (float)outTexObj.width, (float)outTexObj.height);
						// The sprite covers the whole texture with a centred pivot and 100 pixels
						// per unit.
						objImage.sprite = Sprite.Create(outTexObj, rect, new Vector2(0.5f, 0.5f), 100f, 0u, SpriteMeshType.FullRect);
						if ((this.mLoadedTextureNames != null) && (texObj != null) && !this.mLoadedTextureNames.Contains(outTexObj.name))
						{
							this.mLoadedTextureNames.Add(outTexObj.name);
						}
						objImage.color = UIUtilities.ConvertToUnityColor(SCDefaults.SC_WHITE_COLOR);
					}
					// The render element is released here whether or not the image was still
					// there.
					snapEle.RemoveAllChilds(false);
					snapEle.Release();
				}), snapEle, inEntity, fileName, isDisabled, false));
			}
			else if (objImage != null)
			{
				Rect rect = new Rect(0f, 0f, (float)texObj.width, (float)texObj.height);
				objImage.color = UIUtilities.ConvertToUnityColor(SCDefaults.SC_WHITE_COLOR);
				objImage.sprite = Sprite.Create(texObj, rect, new Vector2(0.5f, 0.5f));
				if (!isDisabled)
				{
					Material material = Resources.Load<Material>("Materials/StencilGrey");
					if (material != null)
					{
						objImage.material = material;
					}
				}
			}
			return;
		}

		/// <summary>
		/// Per-frame poll over unlocked cells: it clamps finished timers, plays the completion
		/// animation, and drives the loader and the time text.
		/// </summary>
		public void Update()
		{
			SCSpecialObject specialObject = (SCSpecialObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)this.mWineCounterObjectID);
			if (specialObject != null)
			{
				SCUtilityItem entityRef = (SCUtilityItem)specialObject.GetGameEntityRef();
				List<SCSlotInfo> slotInfos = entityRef.GetSlotInfos();
				List<SCSlotProcessInfo> slotProcessInfos = specialObject.GetSlotProcessInfos();
				for (int index = 0; index < slotProcessInfos.Count; index++)
				{
					SCSlotInfo slotInfo = slotInfos[index];
					SCSlotProcessInfo processInfo = slotProcessInfos[index];
					object cellView = this.mScrollCellViewList[index];
					if ((cellView != null) && processInfo.mIsUnlocked)
					{
						bool isRecipe = slotInfo.mEntryRegion == 2;
						Image loaderProgress = null;
						Text collectTimeText = null;
						Button collectBtn = null;
						if (isRecipe)
						{
							RecipeFillView recipeView = (RecipeFillView)cellView;
							loaderProgress = recipeView.mLoaderProgress;
							collectTimeText = recipeView.mCollectTimeText;
							collectBtn = recipeView.mCollectBtn;
						}
						else
						{
							FruitFillView fruitView = (FruitFillView)cellView;
							loaderProgress = fruitView.mLoaderProgress;
							collectTimeText = fruitView.mCollectTimeText;
							collectBtn = fruitView.mCollectBtn;
						}
						// A negative remaining time marks a slot that has just finished. The
						// Complete refresh runs only while the collect button is still off, and
						// the value is clamped to 0 so this branch fires once.
						if (processInfo.mRemainingTime < 0)
						{
							if ((collectBtn != null) && !collectBtn.IsInteractable())
							{
								this.mAnimateItemAtIndex = index;
								this.mAnimationType = SCWineCounterUIAnimType.eSCWineCounterUIAnimTypeComplete;
								this.UpdateUIForCurrentState();
							}
							processInfo.mRemainingTime = 0;
						}
						// Skipped when the total time is 0, which keeps the division below away
						// from zero.
						if ((loaderProgress != null) && (processInfo.mTotalProcessTime > 0u))
						{
							// The fill is the remaining fraction, so the bar drains over time; 30
							// of 120 left gives 0.25.
							loaderProgress.fillAmount = processInfo.mRemainingTime / (float)processInfo.mTotalProcessTime;
						}
						// The time text is updated only while it is visible.
						if ((collectTimeText != null) && collectTimeText.gameObject.activeSelf)
						{
							GameObject_Ext.SetText(collectTimeText, SCUtilities.GetShortStringForTime(processInfo.mRemainingTime, false));
						}
					}
				}
			}
			return;
		}

		/// <summary>
		/// Confirm callback from the instant dialog; with -1 selected, nothing happens.
		/// </summary>
		public void DoInstantSupply(object inObj)
		{
			if (this.mSelectedIndex >= 0)
			{
				this.AddIngredient(this.mSelectedIndex, true);
			}
			return;
		}

		/// <summary>
		/// Cash price to skip gathering the missing amount for a slot: a goodies cost plus a time
		/// cost, both converted through SCGameVariablesConfigManager.
		/// </summary>
		public int GetBypassCashCount(int inIndex, int inNeededCount)
		{
			SCSpecialObject specialObject = (SCSpecialObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)this.mWineCounterObjectID);
			SCUtilityItem entityRef = (SCUtilityItem)specialObject.GetGameEntityRef();
			List<SCSlotInfo> slotInfos = entityRef.GetSlotInfos();
			List<SCSlotProcessInfo> slotProcessInfos = specialObject.GetSlotProcessInfos();
			SCSlotInfo slotInfo = slotInfos[inIndex];
			SCSlotProcessInfo processInfo = slotProcessInfos[inIndex];
			int cashCount = 0;
			int goodiesCount = 0;
			if (slotInfo.mEntryRegion == 1)
			{
				SCGameEntity ingredientEntity = SCGameEntityManager.Instance.GetGameEntity(processInfo.mSelectedNextIngreID);
				int availableCount = 0;
				Dictionary<uint, uint> availableIngredients = SCGameStateManager.Instance.GetAvailableIngredients();
				// A missing dictionary or a missing key counts as 0 held.
				if ((availableIngredients != null) && availableIngredients.ContainsKey(processInfo.mSelectedNextIngreID))
				{
					availableCount = (int)availableIngredients[processInfo.mSelectedNextIngreID];
				}
				// Missing is needed minus held; for example, need 5 and have 2 gives 3, so goodies
				// are 3 times the goodies per item.
				int missingCount = inNeededCount - availableCount;
				if ((ingredientEntity != null) && (missingCount > 0))
				{
					goodiesCount += ingredientEntity.GetGoodiesRequired() * missingCount;
				}
				int timeCash = 0;
				List<SCGameObject> sourceObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(processInfo.mSelectedNextIngreID);
				// Time is half the harvest time per missing item when an object of that entity id
				// exists, otherwise half the build time. For example, harvest 60 and missing 3
				// give 90.
				if (sourceObjects.Count > 0)
				{
					timeCash = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)(ingredientEntity.GetHarvestTime() / 2 * missingCount), SCTimeLinearType.eSCPurposeGeneral);
				}
				else
				{
					timeCash = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)(ingredientEntity.GetBuildTime() / 2 * missingCount), SCTimeLinearType.eSCPurposeGeneral);
				}
				cashCount += timeCash;
				cashCount += (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForGoodies((uint)goodiesCount);
			}
			else
			{
				Dictionary<uint, uint> cookedRecipes = SCGameStateManager.Instance.GetCookedRecipes();
				SCGameEntity recipeEntity = SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeRecipe, processInfo.mSelectedNextIngreID);
				// If the recipe is not in the dictionary, the whole needed count is missing.
				int missingCount = inNeededCount;
				if (cookedRecipes.ContainsKey(processInfo.mSelectedNextIngreID))
				{
					missingCount = inNeededCount - (int)cookedRecipes[processInfo.mSelectedNextIngreID];
				}
				// When the player already has enough, nothing is charged on the recipe path.
				if ((recipeEntity != null) && (missingCount > 0))
				{
					List<SCAssociatedItemInfo> associatedItems = recipeEntity.GetAssociatedItems();
					int subRecipeCash = 0;
					int timeCash = 0;
					foreach (SCAssociatedItemInfo itemInfo in associatedItems)
					{
						SCGameEntity itemEntity = SCGameEntityManager.Instance.GetGameEntity((uint)itemInfo.mItemID);
						// Each ingredient line scales by the number of missing recipes; for
						// example, 2 per recipe with 3 missing gives 6.
						int itemCount = itemInfo.mCount * missingCount;
						// Ingredients that are themselves recipes are priced one level down, by
						// the goodies of their own ingredients, and their cook time is converted
						// as well. Plain items add their goodies directly.
						if (itemEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
						{
							int subGoodies = 0;
							SCGameEntity subRecipeEntity = SCGameEntityManager.Instance.GetGameEntity((uint)itemInfo.mItemID);
							List<SCAssociatedItemInfo> subItems = subRecipeEntity.GetAssociatedItems();
							foreach (SCAssociatedItemInfo subItemInfo in subItems)
							{
								SCGameEntity subItemEntity = SCGameEntityManager.Instance.GetGameEntity((uint)subItemInfo.mItemID);
								subGoodies += subItemEntity.GetGoodiesRequired() * subItemInfo.mCount;
							}
							goodiesCount += subGoodies * itemCount;
							timeCash = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)(subRecipeEntity.GetBuildTime() * itemCount), SCTimeLinearType.eSCPurposeRecipeCook);
							subRecipeCash += timeCash;
						}
						else
						{
							goodiesCount += itemEntity.GetGoodiesRequired() * itemCount;
						}
					}
					cashCount += (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForGoodies((uint)goodiesCount);
					// The recipe's own cook time for the missing count is added last.
					timeCash = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)(recipeEntity.GetBuildTime() * missingCount), SCTimeLinearType.eSCPurposeRecipeCook);
					cashCount += timeCash;
				}
			}
			return cashCount;
		}

		/// <summary>
		/// Layout callback for the list element: returns a point of 1 and the slot count, or zero
		/// if the object is gone.
		/// </summary>
		public CPoint ListElementItemOrder(CListElement inListElement)
		{
			CPoint order = CGeometry.CPointZero;
			SCSpecialObject specialObject = (SCSpecialObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)this.mWineCounterObjectID);
			if (specialObject != null)
			{
				SCUtilityItem entityRef = (SCUtilityItem)specialObject.GetGameEntityRef();
				order = CGeometry.CPointMake(1f, entityRef.GetSlotInfos().Count);
			}
			return order;
		}

		/// <summary>
		/// Instantiates and sets up one cell for slot inIndex. ReloadList appends it, so its list
		/// position equals the slot index.
		/// </summary>
		public object GetElementItemForIndex(int inIndex)
		{
			SCSpecialObject specialObject = (SCSpecialObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)this.mWineCounterObjectID);
			object cellView = null;
			SCUtilityItem entityRef = (SCUtilityItem)specialObject.GetGameEntityRef();
			SCSlotInfo slotInfo = entityRef.GetSlotInfos()[inIndex];
			SCSlotProcessInfo processInfo = specialObject.GetSlotProcessInfos()[inIndex];
			bool isRecipe = slotInfo.mEntryRegion == 2;
			bool isUnlocked = processInfo.mIsUnlocked;
			GameObject supplyFood = null;
			Button collectBtn = null;
			Button tapAreaBtn = null;
			Image loaderProgress = null;
			GameObject timeBg = null;
			GameObject loaderBase = null;
			Text collectNameText = null;
			Text collectName1Text = null;
			Text collectTimeText = null;
			Text displayLine1Text = null;
			Text displayLine2Text = null;
			GameObject containerOpen = null;
			GameObject containerAnim = null;
			GameObject openAnim = null;
			Button instantBtn = null;
			Text instantUnlockText = null;
			GameObject instantUnlockIcon = null;
			Text collectText = null;
			GameObject starGlowAnim = null;
			GameObject flyTextRefHolder = null;
			GameObject arrowAnimPlace = null;
			GameObject ingredientImage = null;
			GameObject recipeImage = null;
			GameObject ingreBg = null;
			Button addSupplyBtn = null;
			Text haveText = null;
			Text needText = null;
			Text nameText = null;
			if (isRecipe)
			{
				GameObject viewObject = UnityEngine.Object.Instantiate<GameObject>(this.mRecipeFillViewGORef);
				// After parenting, the local position and scale are reset so the clone sits at the
				// content view's origin at unit scale.
				viewObject.transform.SetParent(this.mScrollRectContentView.transform);
				viewObject.transform.localPosition = Vector3.zero;
				viewObject.transform.localScale = Vector3.one;
				RecipeFillView recipeView = viewObject.GetComponent<RecipeFillView>();
				recipeView.SetDelegate(this);
				// itemData holds the slot index.
				recipeView.itemData = inIndex;
				collectBtn = recipeView.mCollectBtn;
				tapAreaBtn = recipeView.mTapArea.GetComponent<Button>();
				supplyFood = recipeView.mSupplyFood;
				loaderProgress = recipeView.mLoaderProgress;
				timeBg = recipeView.mTimeBg;
				loaderBase = recipeView.mLoaderBase;
				collectNameText = recipeView.mCollectNameText;
				collectName1Text = recipeView.mCollectName1Text;
				collectTimeText = recipeView.mCollectTimeText;
				displayLine1Text = recipeView.mDisplayLine1Text;
				displayLine2Text = recipeView.mDisplayLine2Text;
				containerOpen = recipeView.mBoxOpen;
				instantBtn = recipeView.mInstantUnlkBtn;
				instantUnlockText = recipeView.mInstantUnlkText;
				instantUnlockIcon = recipeView.mInstantUnlkIcon;
				flyTextRefHolder = recipeView.mFlyTextRefHolder;
				GameObject boxDisabled = recipeView.mBoxDisabled;
				boxDisabled.SetActive(!isUnlocked);
				GameObject boxBase = recipeView.mBoxBase;
				boxBase.SetActive(isUnlocked);
				// For a locked slot, the disabled container is placed at the base's position at
				// full alpha, because the base itself is hidden.
				if (!isUnlocked)
				{
					boxDisabled.transform.position = boxBase.transform.position;
					UIUtilities.SetAlpha(boxDisabled.GetComponent<Image>(), 1f);
				}
				GameObject boxCap = recipeView.mBoxCap;
				boxCap.SetActive(isUnlocked);
				openAnim = recipeView.mBoxOpenAnim;
				containerAnim = recipeView.mBoxAnim;
				collectText = recipeView.mCollectText;
				starGlowAnim = recipeView.mStarGlowAnim;
				arrowAnimPlace = recipeView.mArrowAnimPlace;
				ingredientImage = recipeView.mIngredent;
				recipeImage = recipeView.mRecipe;
				ingreBg = recipeView.mIngreBg;
				addSupplyBtn = recipeView.mAddSupplyBtn;
				haveText = recipeView.mHaveText;
				needText = recipeView.mNeedText;
				nameText = recipeView.mNameText;
				cellView = recipeView;
			}
			else
			{
				GameObject viewObject = UnityEngine.Object.Instantiate<GameObject>(this.mFruitFillViewGORef);
				viewObject.transform.SetParent(this.mScrollRectContentView.transform);
				viewObject.transform.localPosition = Vector3.zero;
				viewObject.transform.localScale = Vector3.one;
				FruitFillView fruitView = viewObject.GetComponent<FruitFillView>();
				fruitView.SetDelegate(this);
				fruitView.itemData = inIndex;
				collectBtn = fruitView.mCollectBtn;
				tapAreaBtn = fruitView.mTapArea.GetComponent<Button>();
				supplyFood = fruitView.mSceneSupplyFood;
				loaderProgress = fruitView.mLoaderProgress;
				timeBg = fruitView.mTimeBg;
				loaderBase = fruitView.mLoaderBase;
				collectNameText = fruitView.mCollectNameText;
				collectName1Text = fruitView.mCollectName1Text;
				collectTimeText = fruitView.mCollectTimeText;
				displayLine1Text = fruitView.mDisplayName1Text;
				displayLine2Text = fruitView.mDisplayName2Text;
				containerOpen = fruitView.mBarrelCapOpen;
				flyTextRefHolder = fruitView.mFlyTextRefHolder;
				instantBtn = fruitView.mInstantUnlkBtn;
				instantUnlockText = fruitView.mInstantUnlkText;
				instantUnlockIcon = fruitView.mInstantUnlkIcon;
				GameObject barrelDisabled = fruitView.mBarrelDisabled;
				barrelDisabled.SetActive(!isUnlocked);
				GameObject barrel = fruitView.mBarrel;
				barrel.SetActive(isUnlocked);
				if (!isUnlocked)
				{
					barrelDisabled.transform.position = barrel.transform.position;
					UIUtilities.SetAlpha(barrelDisabled.GetComponent<Image>(), 1f);
				}
				GameObject barrelCap = fruitView.mBarrelCap;
				barrelCap.SetActive(isUnlocked);
				openAnim = fruitView.mTossAnim;
				containerAnim = fruitView.mBarrelAnim;
				collectText = fruitView.mCollectText;
				starGlowAnim = fruitView.mStarGlowAnim;
				arrowAnimPlace = fruitView.mArrowAnimPlace;
				ingredientImage = fruitView.mIngredent;
				recipeImage = fruitView.mRecipe;
				ingreBg = fruitView.mIngreBg;
				addSupplyBtn = fruitView.mAddSupplyBtn;
				haveText = fruitView.mHaveText;
				needText = fruitView.mNeedText;
				nameText = fruitView.mNameText;
				cellView = fruitView;
			}
			// Setup from here on uses only the widgets gathered above, so it is shared by both
			// kinds of cell.
			containerOpen.SetActive(isUnlocked);
			containerAnim.SetActive(false);
			openAnim.SetActive(false);
			if (loaderProgress != null)
			{
				loaderProgress.fillAmount = 0f;
				loaderProgress.gameObject.SetActive(false);
			}
			if (loaderBase != null)
			{
				loaderBase.SetActive(false);
			}
			// Listeners capture inIndex, so each cell's buttons stay bound to its slot until the
			// list is rebuilt. Both the tap area and the add button go to supply.
			collectBtn.onClick.AddListener(() => this.OnClickCollectBtnForIndex(inIndex));
			addSupplyBtn.onClick.AddListener(() => this.OnClickSupplyBtnForIndex(inIndex));
			tapAreaBtn.onClick.AddListener(() => this.OnClickSupplyBtnForIndex(inIndex));
			instantBtn.onClick.AddListener(() => this.OnClickUlLockBtnForIndex(inIndex, flyTextRefHolder, instantBtn));
			if ((collectBtn != null) && isUnlocked)
			{
				SCTextConfigManager.Instance().ApplyTextToTextComponent(collectText, "wine_ctr_ui_col_btn_txt", false, false, false);
				starGlowAnim.SetActive(false);
			}
			collectBtn.gameObject.SetActive(isUnlocked);
			// Unlocked cells start with the arrow and add button visible, item images hidden, and
			// HAVE/NEED labels until the first refresh fills in numbers.
			if ((supplyFood != null) && isUnlocked)
			{
				arrowAnimPlace.SetActive(true);
				recipeImage.SetActive(false);
				ingredientImage.SetActive(false);
				ingreBg.SetActive(false);
				addSupplyBtn.gameObject.SetActive(true);
				GameObject_Ext.SetText(haveText, CLocalizationManager.Instance().GetLocalizedStringForKey("HAVE", string.Empty));
				SCTextConfigManager.Instance().ApplyTextToTextComponent(haveText, "wine_ctr_ui_sply_have", true, false, false);
				GameObject_Ext.SetText(needText, "/" + CLocalizationManager.Instance().GetLocalizedStringForKey("NEED", string.Empty));
				SCTextConfigManager.Instance().ApplyTextToTextComponent(needText, "wine_ctr_ui_sply_need", true, false, false);
				SCTextConfigManager.Instance().ApplyTextToTextComponent(nameText, "wine_ctr_ui_sply_name", false, false, false);
			}
			supplyFood.SetActive(isUnlocked);
			timeBg.SetActive(isUnlocked);
			loaderBase.SetActive(isUnlocked);
			tapAreaBtn.interactable = isUnlocked;
			// In each pair the style is applied before the text. Locked cells show the unlocks-at
			// line with the unlock level formatted into the localized LEVEL_NUMBER string.
			SCTextConfigManager.Instance().ApplyTextToTextComponent(collectNameText, "wine_ctr_ui_unlk_1", false, false, false);
			GameObject_Ext.SetText(collectNameText, CLocalizationManager.Instance().GetLocalizedStringForKey("UNLOCKS_AT", string.Empty));
			collectNameText.gameObject.SetActive(!isUnlocked);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(collectName1Text, "wine_ctr_ui_unlk_2", false, false, false);
			string levelFormat = CLocalizationManager.Instance().GetLocalizedStringForKey("LEVEL_NUMBER", string.Empty);
			string levelString = CUtilities.CStringWithFormat("%d", new object[] { slotInfo.mUnlockLevel });
			GameObject_Ext.SetText(collectName1Text, CUtilities.CStringWithFormat(levelFormat, new object[] { levelString }));
			collectName1Text.gameObject.SetActive(!isUnlocked);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(collectTimeText, "wine_ctr_ui_col_time", false, false, false);
			collectTimeText.gameObject.SetActive(isUnlocked);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(displayLine1Text, "wine_ctr_ui_msg_txt1", false, false, false);
			displayLine1Text.gameObject.SetActive(isUnlocked);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(displayLine2Text, "wine_ctr_ui_msg_txt2", false, false, false);
			displayLine2Text.gameObject.SetActive(isUnlocked);
			instantUnlockIcon.SetActive(!isUnlocked);
			// The instant unlock button, its icon and its cost appear only on locked cells; the
			// cost shown is mUnlockCash.
			instantBtn.gameObject.SetActive(!isUnlocked);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(instantUnlockText, "wine_ctr_ui_instant_unlk", false, false, false);
			instantUnlockText.gameObject.SetActive(!isUnlocked);
			if (!isUnlocked)
			{
				GameObject_Ext.SetText(instantUnlockText, CUtilities.CStringWithFormat("%d", new object[] { slotInfo.mUnlockCash }));
			}
			return cellView;
		}

		/// <summary>
		/// Recipe and fruit cells use the same schema size; the size is zero when the object is
		/// gone.
		/// </summary>
		public CSize ListElementItemSize(CListElement inListElement)
		{
			CSize size = CGeometry.CSizeZero;
			SCSpecialObject specialObject = (SCSpecialObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)this.mWineCounterObjectID);
			if (specialObject != null)
			{
				size = SCSchemaManager.Instance.GetSizeForSceneSchema("main_ui/fruit_fill");
			}
			return size;
		}

		public void OnClickCollectBtnForIndex(int index)
		{
			SCAudioManager.SC_PLAY_SFX("tap");
			this.CollectButtonTapped(index);
			return;
		}

		public void OnClickCloseBtn()
		{
			this.CloseDialog((object)null);
			return;
		}

		/// <summary>
		/// The slot is stored before AddIngredient because a short supply leads through the instant
		/// dialog to DoInstantSupply, which reads mSelectedIndex.
		/// </summary>
		public void OnClickSupplyBtnForIndex(int index)
		{
			SCAudioManager.SC_PLAY_SFX("tap");
			this.mSelectedIndex = index;
			this.AddIngredient(index, false);
			return;
		}

		public void OnClickFillTapAreaBtnForIndex(int index)
		{
			this.mSelectedIndex = index;
			this.OnClickSupplyBtnForIndex(index);
			return;
		}

		/// <summary>
		/// The slot is stored before the two-tap unlock logic runs.
		/// </summary>
		public void OnClickUlLockBtnForIndex(int index, GameObject flyTextRefHolder, Button instantButton)
		{
			SCAudioManager.SC_PLAY_SFX("tap");
			this.mSelectedIndex = index;
			this.OnInstantUnlockSlot(index, flyTextRefHolder, instantButton);
			return;
		}

		/// <summary>
		/// A selection coming from a cell is only logged.
		/// </summary>
		public void SelectedObject(object sendingObj, object selectedObj)
		{
			UnityEngine.Debug.Log("SelectedObject");
			return;
		}

		/// <summary>
		/// Notifications are ignored.
		/// </summary>
		public void Notify(object sendingObj, object obj)
		{
		}
	}
}

/*
 * Runs the level-up dialog. On setup it builds the list of entities unlocked at the player's
 * current level, filters and sorts that list, appends coin and cash bonus rows, and hands it to a
 * ListHandler that calls back into ListItemOrder and ListItemAtIndex. Lists of four or more rows
 * get page dots and an automatic scroll, and the collect button is enabled only when that scroll
 * finishes; shorter lists are resized to fit and the button is live at once. Taps on list items
 * open a detail bubble, and taps on page dots scroll to a page. Drag callbacks stop taps made
 * during a scroll from opening the bubble. Collecting credits coins, cash and goodies once,
 * guarded by mHandledClose, then closes the dialog, after a two-second delay when anything was
 * credited.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace StarChef
{
	/// <summary>
	/// Serves as its own list data source, as the selection receiver for list items and page dots,
	/// and as the drag listener for the unlocked-item list; all three roles share the fields below.
	/// </summary>
	public class LevelUpScene : DialogScene, ListDelegate, SelectableViewDelegate, ListViewDragDelegate
	{
		/// <summary>
		/// Cap on the rows shown. At int.MaxValue it is reached only by a list that large, so
		/// mMaxItemCount normally ends equal to mUnlockedItems.Count, because each bonus that
		/// raises the count also appends a marker id.
		/// </summary>
		static int MaxItemUnlocked = int.MaxValue;
		/// <summary>
		/// Row count given to the ListHandler through ListItemOrder; it also bounds detail taps and
		/// drives the page maths. LoadUnlockedItems sets it.
		/// </summary>
		uint mMaxItemCount  = 0;
		bool mShowCoin      = false;
		bool mShowCash      = false;
		/// <summary>
		/// Entity ids in display order. After LoadUnlockedItems the marker ids 12008 (coin) and
		/// 12007 (cash) may sit at the end, and a list row's itemData is an index into this list.
		/// </summary>
		List<uint> mUnlockedItems;
		public GameObject m_RibbonBlastAnim;
		/// <summary>
		/// Set once rewards are credited, so a second HideDialog call does not credit them again.
		/// </summary>
		bool mHandledClose = false;

		public GameObject m_UnlockedItemList;
		public GameObject m_UnlockedItemListPrefab;
		public Image m_UnlockItemListBG, m_CoverImage;
		public Button m_CollectButton;
		public Text m_HeaderText;
		public Text m_DescriptionText;
		public Text m_UnlockedText;
		public Text m_CollectButtonText;

		public GameObject m_ItemDetailsBubble;
		public ItemDetail m_itemDetail;

		ScrollRect mScrollRect;
		public GameObject m_ScrollDotHolder;
		public GameObject m_scrollDotPrefab;
		/// <summary>
		/// One dot per page, each carrying its page index as itemData; the list stays empty for
		/// short lists.
		/// </summary>
		List<LevelUpScrollDot> mScrollDots;
		/// <summary>
		/// Number of whole cells that fit across the viewport; it turns a page index into an item
		/// index.
		/// </summary>
		int mNumOfVisibleItems;

		public List<GameObject> m_SparkeAnimsList;
		/// <summary>
		/// Index of the sparkle object currently shown; UpdateSparkleAnimation advances it
		/// round-robin.
		/// </summary>
		int mSparkleIndex = 0;


		/// <summary>
		/// True between OnBeginDrag and OnEndDrag; item taps only hide the bubble while it is set.
		/// </summary>
		bool mIsListOnScroll = false;

		public override void Awake()
		{
			base.Awake();
			// The dialog can only be left through the collect button, which pays out the rewards.
			CanCloseDialogForOutsideTap = false;
		}

		void Start()
		{
			m_CollectButton.onClick.AddListener(() => OnCollectButtonClick(m_CollectButton.gameObject));
		}

		/// <summary>
		/// Prepares the dialog for showing. listHandler.Reload is called after the delegate is set
		/// and after LoadUnlockedItems has filled mMaxItemCount and mUnlockedItems, which
		/// ListItemOrder and ListItemAtIndex read. The cell count and page layout are worked out
		/// after the reload.
		/// </summary>
		public override void SetupScene()
		{
			base.SetupScene();
			// Resets every flag and counter that later steps read, so nothing from an earlier
			// showing carries over.
			mMaxItemCount       = 0;
			mShowCoin           = false;
			mShowCash           = false;
			mHandledClose       = false;
			mIsListOnScroll     = false;
			mSparkleIndex       = 0;
			mScrollDots         = new List<LevelUpScrollDot>();

			m_itemDetail.m_ItemImage.preserveAspect = true;

			// Hides every sparkle and its Image; the UpdateSparkleAnimation call at the end turns
			// one back on.
			for (int i = 0;i < m_SparkeAnimsList.Count; i++)
			{
				var sparkleImage = m_SparkeAnimsList[i].GetComponent<Image>();
				if (sparkleImage != null)
				{
					sparkleImage.enabled = false;
				}
				m_SparkeAnimsList[i].SetActive(false);
			}

			HideItemDetail();
			LoadUnlockedItems();

			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_HeaderText, "fb_lvl_up_hdr", false, true, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_DescriptionText, "lvl_up_congrats");

			var text = CLocalizationManager.Instance().GetLocalizedStringForKey("LEVEL_UP_DESC_NEW1");
			// The localized description is a format string that is filled with the current level
			// number.
			m_DescriptionText.SetText(Neuron.CUtilities.CStringWithFormat(text, SCUserDetailsManager.Instance.GetCurrentLevelNumber()));

			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_UnlockedText, "lvl_up_unlock");
			m_UnlockedText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("LEVEL_UP_DESC_NEW2"));

			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_CollectButtonText, "lvl_up_btn");

			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_itemDetail.m_LocationOrType, "or_scene_cook_app");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_itemDetail.m_ItemNameOrReward, "or_scene_cook_time");

			var listHandler = m_UnlockedItemList.GetComponent<ListHandler>();
			listHandler.ListDelegate = this;

			listHandler.Reload();

			ListViewDragHandler listViewDragHandler = m_UnlockedItemList.AddComponent<ListViewDragHandler>();
			listViewDragHandler.SetDelegate(this);

			mScrollRect = listHandler.GetComponent<ScrollRect>();

			// Truncated count of whole cells: a 600-wide viewport with 150-wide cells gives 4, and
			// a 650-wide one also gives 4.
			mNumOfVisibleItems = (int)(mScrollRect.GetComponent<RectTransform>().rect.width/mScrollRect.content.GetComponent<GridLayoutGroup>().cellSize.x);
			mScrollRect.onValueChanged.AddListener(OnScrollViewPositionChange);

			// Fewer than four rows, bonus markers included: the list and its background are
			// narrowed to fit, paging is off and the collect button is enabled at once, since no
			// auto-scroll runs.
			if(mUnlockedItems.Count < 4)
			{
				float prefabWidth           = m_UnlockedItemListPrefab.GetComponent<RectTransform>().rect.width;
				float cellSpacing           = mScrollRect.content.GetComponent<GridLayoutGroup>().spacing.x;
				RectTransform scrollRectRT  = mScrollRect.gameObject.GetComponent<RectTransform>();

				float targetScrollRectWidth = (prefabWidth*(float)mMaxItemCount) + (cellSpacing*(float)mMaxItemCount-1);
				scrollRectRT.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, targetScrollRectWidth);

				m_UnlockItemListBG.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, targetScrollRectWidth);

				m_ScrollDotHolder     .SetActive(false);
				m_CollectButton       .interactable = true;
				m_CollectButtonText   .SetButtonTextEnable(true);
				m_RibbonBlastAnim.SetActive(false);
				mScrollRect.horizontal = false;
			}
			else
			{
				// Pages are mMaxItemCount divided by mNumOfVisibleItems, rounded up. For 9 rows
				// with 4 visible the division gives 2 with remainder 1, so there are 3 pages and 3
				// dots.
				int numOfPages = (int)(mMaxItemCount/mNumOfVisibleItems);
				if(mMaxItemCount % mNumOfVisibleItems != 0)
				{
					numOfPages++;
				}

				// The dot holder is widened to its current width times the page count before the
				// dots are added.
				float contentWidth = m_ScrollDotHolder.GetComponent<RectTransform>().rect.width;
				contentWidth *= numOfPages;

				m_ScrollDotHolder.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, contentWidth);

				for(int i = 0; i < numOfPages; i++)
				{
					GameObject newObj = GameObject.Instantiate(m_scrollDotPrefab) as GameObject;
					m_ScrollDotHolder.AddChild(newObj);

					LevelUpScrollDot dot = newObj.GetComponent<LevelUpScrollDot>();
					mScrollDots.Add(dot);
					dot.SetDelegate(this);
					// The dot's page index, which comes back as selectedObj in SelectedObject.
					dot.itemData = i;
				}
				// The button stays disabled until the auto-scroll in DialogShowComplete completes.
				m_CollectButton       .interactable = false;
				m_CollectButtonText   .SetButtonTextEnable(false);
			}
			m_RibbonBlastAnim.SetActive(false);

			// We need to do this to hide the devider for the last item in the list
			if (mScrollRect.content.childCount > 0)
			{
				mScrollRect.content.GetChild(mScrollRect.content.childCount - 1).GetComponent<LevelUpListItem>().m_Devider.SetActive(false);
			}

			// Passing null starts the sparkle loop; each sparkle animation calls
			// UpdateSparkleAnimation again when it ends.
			UpdateSparkleAnimation(null);
		}

		public override void DialogShowWillStart(object inObject)
		{
			base.DialogShowWillStart(inObject);

			SCAudioManager.SC_PLAY_SFX("crowd_01_cheers_applause_03");
			SCUserInterfaceManager.Instance().GetUserInterfaceScene().UpdateBottomBarControl();

		}

		public override void DialogShowComplete(object inObject)
		{
			base.DialogShowComplete(inObject);
			// Long lists scroll from start to end at 0.2 seconds per row, so 9 rows take 1.8
			// seconds. The collect button is enabled only in the completion callback.
			if(mUnlockedItems.Count >= 4)
			{
				float time = (float)0.2 * (float)mMaxItemCount;

				LeanTween.value(0f, 1f, time).setEase(LeanTweenType.linear).setOnUpdate((float val) => 
				{
					mScrollRect.horizontalNormalizedPosition = val;
				}).setOnComplete(() => 
				{
					m_CollectButton       .interactable = true;

					m_CollectButtonText   .SetButtonTextEnable(true);
				});
			}

			m_RibbonBlastAnim.SetActive(true);
			// RibbonBlastAnimDidEnd is passed as the end callback and hides the ribbon again.
			AnimationManager.Instance().LoadAnimationForElement(m_RibbonBlastAnim, "ui/ribbon_blast_anim", null, null, false, 1, RibbonBlastAnimDidEnd);

		}

		/// <summary>
		/// Hides the current sparkle, moves to the next index modulo the list size and plays the
		/// animation on it. It passes itself as the end callback, so the sparkles keep cycling as
		/// long as the animations keep ending. With three sparkles the shown index runs 1, 2, 0, 1
		/// and so on; it starts at 1 because SetupScene resets it to 0 and the first call advances
		/// before showing.
		/// </summary>
		public void UpdateSparkleAnimation(object inObject)
		{
			m_SparkeAnimsList[mSparkleIndex].SetActive(false);
			mSparkleIndex = (mSparkleIndex + 1) % m_SparkeAnimsList.Count;
			m_SparkeAnimsList[mSparkleIndex].SetActive(true);

			AnimationManager.Instance().LoadAnimationForElement(m_SparkeAnimsList[mSparkleIndex], "ui/sparkle_new_anim",string.Empty ,"assets/images/ui_graphics/level_up" , false, 1, UpdateSparkleAnimation);

		}

		public void RibbonBlastAnimDidEnd(Object inObj)
		{
			m_RibbonBlastAnim.SetActive(false);
		}

		/// <summary>
		/// Builds mUnlockedItems and mMaxItemCount for the current level. Ids are first gathered
		/// into removal lists, then removed; the rest is sorted by priority and the bonus markers
		/// are appended. The list comes from the level config's GetLevelUnlockedEntities and is
		/// changed in place.
		/// </summary>
		public void LoadUnlockedItems()
		{
			uint currentLevelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			mUnlockedItems = SCGameLevelConfigManager.Instance().GetDetailsOfLevel(currentLevelNumber).GetLevelUnlockedEntities();

			// Recipes in harvest state 2 are only checked for removal when entity 1021u exists.
			var gardenEntity   = SCGameEntityManager.Instance.GetGameEntity(1021u);

			// Despite their names, all three lists only gather ids to remove from mUnlockedItems
			// below.
			var chefIndes      = new List<uint>();
			var breadIds       = new List<uint>();
			var loungeIds      = new List<uint>();

			for (int i = 0; i < mUnlockedItems.Count; i++)
			{
				SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity(mUnlockedItems[i]);

				if(gameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
				{
					if(gardenEntity != null && gameEntity.GetHarvestState() == 2)
					{
						var assocApps = gardenEntity.GetAssociatedItems();

						// Subtype 5u recipes are removed when they appear among the associated
						// items of any item associated with entity 1021u. Other recipes are
						// removed when entity 1021u lists them directly. The found flag ends the
						// outer loop after the first match.
						if (gameEntity.GetEntitySubType() == 5u)
						{
							bool found = false;
							foreach (var assocApp in assocApps)
							{
								var app = SCGameEntityManager.Instance.GetGameEntity((uint)assocApp.mItemID);
								var assocChefs = app.GetAssociatedItems();

								foreach (var chef in assocChefs)
								{
									if (chef.mItemID == (int)gameEntity.GetEntityID())
									{
										chefIndes.Add(gameEntity.GetEntityID());
										found = true;
										break;
									}
								}

								if(found)
								{
									break;
								}
							}
						}
						else
						{
							foreach (var assocApp in assocApps)
							{
								if(assocApp.mItemID == (int)gameEntity.GetEntityID())
								{
									chefIndes.Add(gameEntity.GetEntityID());
									break;
								}
							}
						}

					}
					else if(gameEntity.GetHarvestState() == 3)
					{
						// Recipes in harvest state 3 are dropped later, and only while the
						// Christmas recipe is disabled.
						breadIds.Add(gameEntity.GetEntityID());
					}
				}
				else
				{
					if (gameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative)
					{
						// Decoratives of these subtypes are removed, and so is every ingredient.
						if(   gameEntity.GetEntitySubType() == 34u
						   || gameEntity.GetEntitySubType() == 25u
						   || gameEntity.GetEntitySubType() == 29u
						   || gameEntity.GetEntitySubType() == 32u
						   || gameEntity.GetEntitySubType() == 26u
						   || gameEntity.GetEntitySubType() == 28u
						   || gameEntity.GetEntitySubType() == 27u
						   || gameEntity.GetEntitySubType() == 33u
						   || gameEntity.GetEntitySubType() == 31u
						   || gameEntity.GetEntitySubType() == 30u
						   || gameEntity.GetEntitySubType() == 35u){
							chefIndes.Add(mUnlockedItems[i]);
						}
					}
					if(gameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeIngredients)
					{
						chefIndes.Add(mUnlockedItems[i]);
					}

					// Any non-recipe with an unlock star level above 0 is also removed, whether or
					// not it was already collected above.
					int starLevel = SCStarRatingConfigManager.Instance().GetUnlockStarLevel((int)gameEntity.GetEntityID());
					if(starLevel > 0)
					{
						loungeIds.Add(mUnlockedItems[i]);
					}
				}
			}

			// Remove drops only the first copy of an id for each collected entry, whereas the
			// RemoveAll below drops every copy of the fixed ids.
			for(int i = 0; i < chefIndes.Count; i++)
			{
				if (mUnlockedItems.Contains(chefIndes[i]))
				{
					mUnlockedItems.Remove(chefIndes[i]);
				}
			}

			if(!SCGameVariablesConfigManager.Instance().IsChristmasRecipeEnabled())
			{
				for(int i = 0; i < breadIds.Count; i++)
				{
					if (mUnlockedItems.Contains(breadIds[i]))
					{
						mUnlockedItems.Remove(breadIds[i]);
					}
				}
			}

			for(int i = 0; i < loungeIds.Count; i++)
			{
				if (mUnlockedItems.Contains(loungeIds[i]))
				{
					mUnlockedItems.Remove(loungeIds[i]);
				}
			}

			mUnlockedItems.RemoveAll(x => x == 15006u || x == 10120u || x == 10121u || x == 10122u);

			// At the cap the row count is pinned to MaxItemUnlocked, and both bonus flags are
			// cleared before they are checked again below.
			if (mUnlockedItems.Count >= MaxItemUnlocked)
			{
				mMaxItemCount = (uint)MaxItemUnlocked;
				mShowCoin = false;
				mShowCash = false;
			}
			else
			{
				mMaxItemCount = (uint)mUnlockedItems.Count;
			}

			// Each bonus adds one row when its amount is positive and the cap leaves room. For
			// example, 5 entities with positive coins and cash give 7 rows.
			if ((ShouldShowCoin()) && (mMaxItemCount+1) <= MaxItemUnlocked)
			{
				mShowCoin = true;
				mMaxItemCount += 1;
			}
			if ((ShouldShowCash()) && (mMaxItemCount+1) <= MaxItemUnlocked)
			{
				mShowCash = true;
				mMaxItemCount += 1;
			}

			// Sorting happens before the markers are appended, so the coin and cash rows come
			// last, with cash after coin.
			if(mUnlockedItems.Count > 0)
			{
				mUnlockedItems.Sort(SCLevelUpSceneSort);
			}

			if (mShowCoin)
			{
				mUnlockedItems.Add(12008);
			}
			if (mShowCash)
			{
				mUnlockedItems.Add(12007);
			}
		}

		/// <summary>
		/// True only when GetCoinValue is positive. At level 7 that means the coin row disappears
		/// once the player already holds the configured amount.
		/// </summary>
		bool ShouldShowCoin()
		{
			bool result = false;
			uint coinVal = GetCoinValue();

			if (coinVal > 0)
			{
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Returns the level's configured coins, except at level 7, where it returns only the
		/// shortfall. With 500 configured and 200 held it gives 300; with 600 held it gives 0.
		/// </summary>
		uint GetCoinValue()
		{
			uint currentLevelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			uint coinVal = SCGameLevelConfigManager.Instance().GetDetailsOfLevel(currentLevelNumber).GetCoinsVal();
			uint userCoins = (uint)SCUserDetailsManager.Instance.GetCoinsCount();

			if (currentLevelNumber == 7)
			{
				if (userCoins < coinVal)
				{
					// The else branch keeps the uint subtraction from wrapping when the player
					// already has enough.
					coinVal -= userCoins;
				}
				else
				{
					coinVal = 0;
				}
			}
			return coinVal;
		}

		bool ShouldShowCash()
		{
			bool result = false;

			uint currentLevelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			int cashVal = (int)SCGameLevelConfigManager.Instance().GetDetailsOfLevel(currentLevelNumber).GetCashVal();

			if (cashVal > 0)
			{
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Recomputes the amount through GetCoinValue at collect time, so at level 7 it reflects
		/// the player's coins at that moment. With a positive amount it sends the currency and
		/// coin-source events, adds the coins and plays the collect animation from the collect
		/// button's world position.
		/// </summary>
		bool CreditCoins()
		{
			bool result = false;
			int pendingCoins = (int)GetCoinValue();

			if (pendingCoins > 0)
			{
				SCEventManager.Instance.SendCurrencyGivenEvent("coins", pendingCoins);

				SCUserInterfaceScene userInterfaceScene     = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
				SCAudioManager.SC_PLAY_SFX("sfx_coins_gain");
				SCUserDetailsManager.Instance.AddToCoinsCount(pendingCoins, false);
				userInterfaceScene.ShowCoinsCollectingAnimation(m_CollectButton.transform.position, pendingCoins);
				SCEventManager.Instance.SendCoinSourcesByLevelEvent(12, pendingCoins);
				result                                      = true;
			}

			return result;
		}

		/// <summary>
		/// Credits the level's cash amount when it is positive: it sends the currency and
		/// cash-source events, adds the cash and plays the animation from the collect button's
		/// local position. Returns false when the level gives no cash.
		/// </summary>
		bool CreditCash()
		{
			bool result = false;

			uint currentLevelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			int cashVal = (int)SCGameLevelConfigManager.Instance().GetDetailsOfLevel(currentLevelNumber).GetCashVal();
			if (cashVal > 0)
			{
				SCEventManager.Instance.SendCurrencyGivenEvent("cash", cashVal);
				SCEventManager.Instance.SendCashSourcesByLevel(14, cashVal);
				SCUserDetailsManager.Instance.AddToCashCount(cashVal, false);
				RectTransform collectButtonRT               = m_CollectButton.GetComponent<RectTransform>();

				SCUserInterfaceScene userInterfaceScene     = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
				userInterfaceScene.ShowCashCollectingAnimation(collectButtonRT.localPosition, cashVal);
				result                                      = true;
			}

			return result;
		}

		/// <summary>
		/// Tops goodies up to the limit. With a limit of 10 and 7 generated, 3 are added; at or
		/// above the limit nothing happens and it returns false.
		/// </summary>
		bool CreditGoodies()
		{
			bool result                         = false;
			int gerneratedGoodies               = 0;
			gerneratedGoodies                   = SCUserDetailsManager.Instance.GetGeneratedGoodiesCount();
			int maxGoodiesCount                 = 0;
			maxGoodiesCount                     = SCUserDetailsManager.Instance.GetMaxLimitOfGoodies(true);
			int pendingGoodies                  = maxGoodiesCount - gerneratedGoodies;
			if (pendingGoodies > 0)
			{
				SCUserDetailsManager.Instance.AddToGoodiesCount(pendingGoodies, false);
				SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
				userInterfaceScene.ShowGoodiesCollectionAnimation(pendingGoodies);
				result                  = true;
			}

			return result;
		}

		/// <summary>
		/// Returns 1, -1 or 0 for the list sort. Lower-priority entities
		/// are placed after higher ones.
		/// </summary>
		int SCLevelUpSceneSort(uint entityId1, uint entityId2)
		{
			int result = 0;

			SCGameEntity gameEntity1 = SCGameEntityManager.Instance.GetGameEntity(entityId1);
			SCGameEntity gameEntity2 = SCGameEntityManager.Instance.GetGameEntity(entityId2);

			int priority1 = SCGameEntityManager.Instance.GetEntityPriority(gameEntity1.GetEntityType(), (int)gameEntity1.GetEntitySubType());
			int priority2 = SCGameEntityManager.Instance.GetEntityPriority(gameEntity2.GetEntityType(), (int)gameEntity2.GetEntitySubType());

			// Priorities 3 and 5 return 1, putting the priority-5 entity first, so the list runs
			// from the highest priority value to the lowest. Equal priorities return 0, and
			// List.Sort is not stable, so their relative order is not kept.
			if (priority1 < priority2)
			{
				result = 1;
			}
			else if (priority1 > priority2)
			{
				result = -1;
			}
			return result;
		}

		public void OnCollectButtonClick(GameObject inButton)
		{
			SCAudioManager.SC_PLAY_SFX("tap");
			// The button is disabled before closing, so further taps during a delayed close do
			// nothing.
			m_CollectButton.interactable = false;
			m_CollectButtonText.SetButtonTextEnable(false);
			HideDialog(inButton);
		}

		// Hide the view
		// Play the animation for all the rewards - coin, cash, gerneratedGoodies
		public void HideDialog(object inObject)
		{
			// The guard makes crediting happen once. All three credits run into separate variables
			// before the test, so none is skipped by short-circuiting.
			if (!mHandledClose)
			{
				bool result = CreditCoins();
				bool result2 = CreditCash();
				bool result3 = CreditGoodies();

				mHandledClose = true;
				if (result2 || result || result3)
				{
					// With any reward, the close waits 2 seconds for the collection animations and
					// the user state is saved right away. The delayed call is tied to this
					// gameObject, so the LeanTween.cancel in CloseDialog removes it if CloseDialog
					// runs first.
					LeanTween.delayedCall(this.gameObject, 2f, () =>
					                      {
						CloseDialog();
					});

					SCUserStateManager.Instance.SaveUserStateForPlayer(false);
				}
				else
				{
					CloseDialog();
				}
			}

			// Recorded on every call, even when the close was already handled.
			SCUserDetailsManager.Instance.SetHasTappedLevelUpDialog(true);
		}

		/// <summary>
		/// Updates the map for the new level and notifies the tutorial. It shows the like dialog
		/// only when it has never been shown, the current level equals the configured one and
		/// Facebook is enabled, then cancels this object's tweens and runs the base close.
		/// </summary>
		public override void CloseDialog()
		{
			GetTileMapScene().UpdateGameSceneOnEnteringNewLevel();
			SCTutorialManager.Instance().GetTutorialHandler().LevelUpCloseTappedCallback();

			uint currentLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();

			if(   SCUserDetailsManager.Instance.GetFBLikeDialogShowCount() == 0
			   && SCGameVariablesConfigManager.Instance().GetFbLikeLeve()  == currentLevel
			   && SCGameStateManager .Instance.IsFacebookEnabled() == true)
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowFBLikeDialog();
			}

			// Stops tweens tied to this object, such as a pending delayed close or a page-dot
			// scroll, before the base close.
			LeanTween.cancel(this.gameObject, false);

			base.CloseDialog();
		}

		public SCTileMapScene GetTileMapScene()
		{
			// Reaches the tile map through the current scene's SCMainScene component.
			return (Neuron.CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>().GetTileMapScene().gameObject.GetComponent<SCTileMapScene>());
		}

		/// <summary>
		/// ListDelegate callback that gives the grid as one column by mMaxItemCount rows, so y in
		/// ListItemAtIndex is the index into mUnlockedItems. It also sets the content layout. With
		/// zero rows it hides the list, its text and its background, and shows the cover image if
		/// one is assigned.
		/// </summary>
		public Vector2 ListItemOrder(GameObject list)
		{
			Vector2 tileMapDimensions = new Vector2(1, (int)mMaxItemCount);

			var contentLayoutGroup = m_UnlockedItemList.GetComponent<ScrollRect>().content.GetComponent<GridLayoutGroup>();
			var contentSizeFilter  = m_UnlockedItemList.GetComponent<ScrollRect>().content.GetComponent<ContentSizeFitter>();

			if(mMaxItemCount > 3)
			{
				contentLayoutGroup.childAlignment = TextAnchor.MiddleCenter;
				contentSizeFilter.horizontalFit = ContentSizeFitter.FitMode.MinSize;

				RectOffset rectOffset = contentLayoutGroup.padding;
				rectOffset.left = 0;
				contentLayoutGroup.padding = rectOffset;
			}
			else
			{
				contentLayoutGroup.childAlignment = TextAnchor.MiddleCenter;
				contentSizeFilter.horizontalFit = ContentSizeFitter.FitMode.MinSize;

				RectOffset rectOffset = contentLayoutGroup.padding;
				rectOffset.left = 0;
				contentLayoutGroup.padding = rectOffset;
			}

			if(mMaxItemCount == 0)
			{
				m_UnlockedText      .gameObject.SetActive(false);
				m_UnlockedItemList  .SetActive(false);
				m_UnlockItemListBG  .gameObject.SetActive(false);

				if(m_CoverImage != null)
				{
					m_CoverImage.gameObject.SetActive(true);
				}
			}
			else
			{
				m_UnlockedText      .gameObject.SetActive(true);
				m_UnlockedItemList  .SetActive(true);
				m_UnlockItemListBG  .gameObject.SetActive(true);

				if(m_CoverImage != null)
				{
					m_CoverImage.gameObject.SetActive(false);
				}
			}

			return tileMapDimensions;
		}

		/// <summary>
		/// Builds one row for mUnlockedItems[y] and stores y as itemData, which SelectedObject
		/// receives back as the item index. Marker ids get the bonus coin or cash icon; other
		/// entities pick an image loader by type, subtype or id.
		/// </summary>
		public GameObject ListItemAtIndex(GameObject list, int x, int y)
		{
			GameObject newObject = GameObject.Instantiate(m_UnlockedItemListPrefab) as GameObject;

			LevelUpListItem levelUpListItem = newObject.GetComponent<LevelUpListItem>();
			levelUpListItem.SetDelegate(this);
			levelUpListItem.itemData = y;

			int entityId = (int)mUnlockedItems[y];

			if (entityId == 12008) // Set bonus coin icon
			{
				levelUpListItem.m_BonusIcon.gameObject.SetActive(true);
				levelUpListItem.m_BonusText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("BONUS"));
				UIUtilities.FillImage(levelUpListItem.m_ItemImage, "assets/images/ui_graphics/gameplay_scene/coin_icon.png", null, "gen_texture/", true);
				levelUpListItem.m_NewText.gameObject.SetActive(false);
			}
			else if (entityId == 12007) // Set bonus cash icon
			{
				levelUpListItem.m_BonusIcon.gameObject.SetActive(true);
				levelUpListItem.m_BonusText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("BONUS"));
				UIUtilities.FillImage(levelUpListItem.m_ItemImage, "assets/images/ui_graphics/gameplay_scene/cash_icon.png", null, "gen_texture/", true);
				levelUpListItem.m_NewText.gameObject.SetActive(false);
			}
			else
			{
				levelUpListItem.m_BonusIcon.gameObject.SetActive(false);

				SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)entityId);

				SCGameEntityTypes type = gameEntity.GetEntityType();
				uint subtype = gameEntity.GetEntitySubType();

				bool isUnlockedDeco = type == SCGameEntityTypes.eSCGameEntityTypeDecorative && (subtype == 10u ||
				                                                                                subtype == 40u ||
				                                                                                subtype == 32u ||
				                                                                                subtype == 21u);

				bool isUnlockedDecoFood = type == SCGameEntityTypes.eSCGameEntityTypeDecorative && (subtype == 19u ||
				                                                                                    subtype == 30u ||
				                                                                                    subtype == 9u);

				// On devices that are not an iPad, these decorative subtypes are drawn at half
				// size, so a 200 by 200 image becomes 100 by 100, and they go through the
				// decorative loader.
				if((isUnlockedDecoFood) && (!SCUtilities.IsDeviceIPad()))
				{
					Vector2 originalSize = levelUpListItem.m_ItemImage.GetComponent<RectTransform>().sizeDelta;
					levelUpListItem.m_ItemImage.GetComponent<RectTransform>().sizeDelta = new Vector2(originalSize.x * 0.5f, originalSize.y * 0.5f);
				}

				if((isUnlockedDeco) || ((isUnlockedDecoFood) && (!SCUtilities.IsDeviceIPad())))
				{
					// The image starts transparent before the entity image is loaded into it.
					levelUpListItem.m_ItemImage.color = Color.clear;

					LoadEntityImageToElement(gameEntity, levelUpListItem.m_ItemImage, true, string.Empty);
				}
				else if (SCGameEntity.GetGameEntityType((uint)entityId) == SCGameEntityTypes.eSCGameEntityTypeAppliance)
				{
					levelUpListItem.m_ItemImage.color = Color.clear;

					LoadEntityImageToElement(gameEntity, levelUpListItem.m_ItemImage, false, "levelup/");
				}
				else if (entityId == 10186)
				{
					UIUtilities.FillImage(levelUpListItem.m_ItemImage, "assets/images/ui_graphics/vip_system/lounge_icon", null, "gen_texture/", true);
				}
				else if (entityId == 10190)
				{
					UIUtilities.FillImage(levelUpListItem.m_ItemImage, "assets/images/ui_graphics/workshop_scene/factory_building", null, "gen_texture/", true);
				}
				else
				{
					levelUpListItem.m_ItemImage.color = Color.clear;

					SCGameObjectManager.Instance.FillItemForElement(
						levelUpListItem.m_ItemImage,
						SCGameEntity.GetGameEntityType((uint)entityId),
						entityId,
						true,
						(texObj) =>
						{
							// Each loaded texture name is recorded once, and only when
							// mLoadedTextureNames exists.
							if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
							{
								mLoadedTextureNames.Add(texObj.name);
							}
						},
						"LevelUp/",
						true);
				}
			}
			return newObject;
		}

		void HideItemDetail()
		{
			// Hides the bubble and clears any children added under its image.
			m_ItemDetailsBubble.SetActive(false);
			m_itemDetail.m_ItemImage.gameObject.RemoveAllChilds();
		}

		/// <summary>
		/// Moves the bubble to the tapped object's x, keeping its own height, and fills it by
		/// entity kind; an index outside 0 to mMaxItemCount hides it instead. The coin row shows
		/// GetCoinValue, and the cash row shows the level's cash amount.
		/// </summary>
		void ShowItemDetail(object inObject, int inIndex)
		{
			if((inIndex >= 0) && (inIndex < mMaxItemCount))
			{
				GameObject selectedObject           = inObject as GameObject;
				Vector3 updatedPosition             = selectedObject.transform.position;
				updatedPosition.y                   = m_ItemDetailsBubble.transform.position.y;
				m_ItemDetailsBubble.transform.position   = updatedPosition;

				m_itemDetail.m_ItemImage.gameObject.RemoveAllChilds();
		
				int entityId        = (int)mUnlockedItems[inIndex];

				if (entityId == 12008) // show coin
				{
					m_itemDetail.m_ItemNameOrReward.SetText("+ " + GetCoinValue());
					UIUtilities.FillImage(m_itemDetail.m_ItemImage, "assets/images/ui_graphics/gameplay_scene/coin_icon.png", null, "gen_texture/", true);
					m_itemDetail.m_LocationOrType.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("COINS"));
				}
				else if (entityId == 12007) // show cash
				{
					uint currentLevelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
					int cashVal = (int)SCGameLevelConfigManager.Instance().GetDetailsOfLevel(currentLevelNumber).GetCashVal();

					m_itemDetail.m_ItemNameOrReward.SetText("+ " + cashVal);
					UIUtilities.FillImage(m_itemDetail.m_ItemImage, "assets/images/ui_graphics/gameplay_scene/cash_icon.png", null, "gen_texture/", true);
					m_itemDetail.m_LocationOrType.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CASH"));
				}
				else
				{

					SCGameEntity gameEntity             = SCGameEntityManager.Instance.GetGameEntity((uint)entityId);
					SCGameEntityTypes entityType        = gameEntity.GetEntityType();
					uint entitySubType                  = gameEntity.GetEntitySubType();

					// set up the title of the bubble
					m_itemDetail.m_ItemNameOrReward.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(gameEntity.GetEntityName()));

					// Terrain that is not a restaurant board, and any store entity, get no bubble:
					// it is hidden and the method returns before the final SetActive.
					if ((entityType == SCGameEntityTypes.eSCGameEntityTypeTerrain) && ((SCGameEntityManager.Instance.IsEntityIdRestaurantBoard((uint)entityId) == false)) || (entityType == SCGameEntityTypes.eSCGameEntityTypeStore))
					{
						m_ItemDetailsBubble.SetActive(false);
						return;
					}
					else if (entityType == SCGameEntityTypes.eSCGameEntityTypeAppliance)
					{
						UIUtilities.FillImage(m_itemDetail.m_ItemImage, "assets/images/ui_graphics/gameplay_scene/appliance_n.png", null, "gen_texture/", true);
						m_itemDetail.m_LocationOrType.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("STORE_APPLIANCE_HDR"));
					}
					else if (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative)
					{
						m_itemDetail.m_LocationOrType.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("DECOR"));
						UIUtilities.FillImage(m_itemDetail.m_ItemImage, "assets/images/ui_graphics/gameplay_scene/deco_n.png", null, "gen_texture/", true);
					}
					else if (entityType == SCGameEntityTypes.eSCGameEntityTypeActor)
					{
						UIUtilities.FillImage(m_itemDetail.m_ItemImage, "assets/images/ui_graphics/gameplay_scene/chef_n.png", null, "gen_texture/", true);
						m_itemDetail.m_LocationOrType.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("STORE_STAFF_CHEFS_HDR"));
					}
					else if (entityType == SCGameEntityTypes.eSCGameEntityTypeRecipe)
					{
						// The image comes from the recipe's associated appliance when there is
						// one. The location text is the name of the first station; with no
						// stations the lookup key is an empty string.
						SCGameEntity recipeEntity = SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeRecipe, (uint)entityId);
						SCGameEntity assocEntity = SCGameEntityManager.Instance.GetRecipeAssociatedApplianceEntity(gameEntity);
						if (assocEntity != null)
						{
							UIUtilities.FillApplianceImage(m_itemDetail.m_ItemImage, assocEntity);
						}

						SCGameEntity appEntity = null;
						if (recipeEntity.GetStations().Count > 0)
						{
							appEntity = SCGameEntityManager.Instance.GetGameEntity((uint)recipeEntity.GetStations()[0]);
						}

						string applianceName = string.Empty;
						if(appEntity != null)
						{
							applianceName = appEntity.GetEntityName();
						}

						m_itemDetail.m_LocationOrType.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(applianceName));
					}
					else if (entityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
					{
						UIUtilities.FillImage(m_itemDetail.m_ItemImage, "assets/images/ui_graphics/gameplay_scene/crop_n.png", null, "gen_texture/", true);
						m_itemDetail.m_LocationOrType.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("BACKYARD"));
					}
					else if (entityType == SCGameEntityTypes.eSCGameEntityTypeIngredients)
					{
						var placeName = SCGameEntityManager.Instance.GetIngredientGenerationPlaceForEntity(gameEntity);

						m_itemDetail.m_LocationOrType.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(placeName));
						// Ingredient subtypes map to a store icon, and spices and grocery share
						// one. Other subtypes set no image here.
						switch((SCIngredientSubTypes)(int)entitySubType)
						{
						case SCIngredientSubTypes.eSCIngredientTypeMilkProducts:
							string icon2 = "assets/images/ui_graphics/common/dairy_store_icon.png";
							UIUtilities.FillImage(m_itemDetail.m_ItemImage, icon2, (texObj) =>
							                      {
								if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
								{
									mLoadedTextureNames.Add(texObj.name);
								}
							}, "recipe_cook/", true);
							break;
						case SCIngredientSubTypes.eSCIngredientTypeMeats:
							string icon1 = "assets/images/ui_graphics/common/meat_store_icon.png";
							UIUtilities.FillImage(m_itemDetail.m_ItemImage, icon1, (texObj) =>
							                      {
								if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
								{
									mLoadedTextureNames.Add(texObj.name);
								}
							}, "recipe_cook/", true);
							break;
						case SCIngredientSubTypes.eSCIngredientTypeSpices:
						case SCIngredientSubTypes.eSCIngredientTypeGrocery:
							string icon0 = "assets/images/ui_graphics/common/super_market_icon.png";
							UIUtilities.FillImage(m_itemDetail.m_ItemImage, icon0, (texObj) =>
							                      {
								if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
								{
									mLoadedTextureNames.Add(texObj.name);
								}
							}, "recipe_cook/", true);
							break;
						default:
							break;
						}
					}
					else if (entityType == SCGameEntityTypes.eSCGameEntityTypeTerrain && SCGameEntityManager.Instance.IsEntityIdRestaurantBoard((uint)entityId)) 
					{
						m_itemDetail.m_LocationOrType.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("DECOR"));
						UIUtilities.FillImage(m_itemDetail.m_ItemImage, "assets/images/ui_graphics/gameplay_scene/deco_n.png", null, "gen_texture/", true);
					}
				}

				m_ItemDetailsBubble.gameObject.SetActive(true);
			}
			else
			{
				HideItemDetail();
			}
		}

		/// <summary>
		/// Passes false to SetOn for the dot at inCurrentIndex and true to every other dot.
		/// </summary>
		void UpdateScrollSlots(int inCurrentIndex)
		{
			for(int i =0; i < mScrollDots.Count; i++)
			{
				if(inCurrentIndex == i)
				{
					mScrollDots[i].SetOn(false);
				}
				else
				{
					mScrollDots[i].SetOn(true);
				}
			}
		}

		/// <summary>
		/// Shared tap handler. When the sender is a LevelUpScrollDot the tap is a page tap;
		/// anything else is a list row whose selectedObj is its index.
		/// </summary>
		public void SelectedObject(object sendingObj, object selectedObj)
		{
			if (sendingObj is LevelUpScrollDot)
			{
				HideItemDetail();

				int indexValue = System.Convert.ToInt32(selectedObj);
				// get the start index of the list

				ListHandler listHandler = m_UnlockedItemList.GetComponent<ListHandler>();

				// Page index times visible cells gives the first item of the page: page 2 with 4
				// visible is item 8.
				int scrollToIndex = indexValue*mNumOfVisibleItems;
				float percentToScroll = listHandler.GetPanPercent(scrollToIndex);

				GridLayoutGroup layoutGroup = mScrollRect.content.GetComponent<GridLayoutGroup>();
				RectTransform contentRect = layoutGroup.GetComponent<RectTransform>();

				// When the content has a width, the target is computed from cell plus spacing
				// instead of GetPanPercent. Item 8 with 150-wide cells and 10 spacing sits at x
				// 1280, which on 2000-wide content is 0.64, clamped to 0 to 1.
				if(contentRect.sizeDelta.x > 0)
				{
					float xPos = scrollToIndex * (layoutGroup.cellSize.x + layoutGroup.spacing.x);

					percentToScroll = Mathf.Clamp(xPos / contentRect.sizeDelta.x, 0.0f, 1.0f);
				}

				// A tween bound to this gameObject moves the list over 0.7 seconds; the dots
				// switch to the tapped page only when it completes.
				LeanTween.value(this.gameObject, mScrollRect.horizontalNormalizedPosition, percentToScroll, 0.7f).setEaseOutCubic().setOnUpdate((float progress) => 
				                                                                         {
					mScrollRect.horizontalNormalizedPosition = progress;
				}).setOnComplete(() => 
				                 {
					UpdateScrollSlots(indexValue);
				});
			}
			else
			{
				// Taps open the bubble only while the list is at rest and not being dragged, so a
				// flick that ends on an item does not open it.
				float absVelocityX = Mathf.Abs(mScrollRect.velocity.x);

				int itemIndex = System.Convert.ToInt32(selectedObj);
				if ((itemIndex >= 0) &&
					Mathf.Approximately(absVelocityX, 0f) &&
					!mIsListOnScroll)
				{
					ShowItemDetail(sendingObj, itemIndex);
				}
				else
				{
					HideItemDetail();
				}
			}
		}

		/// <summary>
		/// Maps the normalized x position to a dot by truncation. With 3 dots, 0.6 gives 1.2 and
		/// dot 1, and only position 1 reaches the last dot. It does nothing with fewer than two
		/// dots.
		/// </summary>
		void OnScrollViewPositionChange(Vector2 inPos)
		{
			if ((mScrollDots != null) && (mScrollDots.Count > 1))
			{
				int dotIndex = (int)(inPos.x * (mScrollDots.Count - 1));
				UpdateScrollSlots(dotIndex);
			}
		}


		// For getting tap events
		public void OnBeginDrag()
		{
			// Marks a drag in progress, so SelectedObject hides the bubble rather than opening it.
			mIsListOnScroll = true;
		}

		public void OnDrag()
		{
		}

		public void OnEndDrag()
		{
			// Clears the drag flag; item taps can open the bubble again once the list's velocity
			// settles.
			mIsListOnScroll = false;
		}
	}
}

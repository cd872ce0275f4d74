/*
 * Renders one daily goal row of the chef challenge event and handles contributing items toward
 * that goal. Setup reads the goal's type, id, required count and completion flag for this row's
 * index from the event manager. It compares them with the player's stored cooked recipes or farm
 * ingredients, then fills the count text, the icon and the completed look. A contribution tap runs
 * AddItem, which either deducts the required amount from storage and marks the goal complete, or
 * opens an instant-purchase dialog whose success callback reruns AddItem with the storage check
 * skipped. After a deduction, ShowDeductionAnimation chains tweens into ItemFadeAnimationEnded and
 * then ItemContributed, which report to the RevChefChallengeGoalScene on the delegate object,
 * whose close button stays disabled in between.
 */
namespace StarChef
{
	using System.Collections.Generic;
	using UnityEngine.UI;

	public class RevChefChallengeGoalListItem : ListItem
	{
		public Text mRecipeCropName;
		public Text mRequireCount;
		public UnityEngine.GameObject mRecipeHolder;
		public Image mCropImage;
		public Image mRecipe;
		public UnityEngine.GameObject mItemTap;
		public UnityEngine.GameObject mPackage;
		public UnityEngine.GameObject mRewardItemImage;
		public UnityEngine.GameObject mRewardCount;
		public UnityEngine.GameObject mGoalTick;
		public UnityEngine.GameObject mConsumedAttributePanel;
		public Text mConsumedAttributeText;
		public Image mConsumedAttributeIcon;
		public UnityEngine.GameObject mArrowImage;
		/// <summary>
		/// Backs ItemId only; Setup and AddItem take the goal id from the event manager by
		/// mItemIndex, not from this field.
		/// </summary>
		private int mItemId;
		/// <summary>
		/// Set by AddItem to the goal's full required count and later passed to the scene by
		/// ItemContributed.
		/// </summary>
		private int mSelectedItemAddedCount;
		private Neuron.CPoint mSlotTouchPoint;
		/// <summary>
		/// Object expected to carry a RevChefChallengeGoalScene; each callback checks both the
		/// reference and the component before use.
		/// </summary>
		private UnityEngine.GameObject mDelegate;
		public int ItemId { get { return mItemId; } set { mItemId = value; } }

		/// <summary>
		/// Cancels tweens targeting the row and the consumed panel, whose completion callbacks
		/// would otherwise touch this component's fields after it is gone.
		/// </summary>
		private void OnDestroy()
		{
			mDelegate = null;
			LeanTween.cancel(gameObject);
			LeanTween.cancel(mConsumedAttributePanel);
		}

		/// <summary>
		/// mItemIndex must be assigned first because every manager query below is keyed by it.
		/// </summary>
		public void Setup(int inIndex, UnityEngine.GameObject inDelegate)
		{
			mItemIndex = inIndex;
			mDelegate = inDelegate;

			// Rows whose index is at or past this count skip the block below and only get the
			// reward text and the localized placeholder count text.
			int eventDaysLength = SCRevChefChallengeEventManager.Instance().GetChefChallengeDailyGoalItemCount();
			var iconType = (int)SCRevChefChallengeEventManager.Instance().GetChefChallengeGoalTypeAtIndex(mItemIndex);
			var inItemd = (int)SCRevChefChallengeEventManager.Instance().GetChefChallengeGoalIdAtIndex(mItemIndex);
			var itemCount = SCRevChefChallengeEventManager.Instance().GetChefChallengeGoalItemRequiredCountAtIndex(mItemIndex);
			var hasCompletedGoalAtIndex = SCRevChefChallengeEventManager.Instance().GetHasCompletedChefChallengeGoalItemAtIndex(mItemIndex);
			// The reward shown is the XP for this goal's full required count, not for what is
			// already in storage.
			var collectibleProgress = SCRevChefChallengeEventManager.Instance().CalculateXpValueForEventWithIndexAndCount(inIndex, itemCount);

			mRewardCount.GetComponent<Text>().SetText(collectibleProgress.ToString());

			int itemStorageCount = 0;
			itemStorageCount = (int)GetItemInStoreCount(inItemd, iconType);

			// The tick starts hidden and is shown again only in the completed branch.
			if (mGoalTick != null) mGoalTick.SetActive(false);

			// Placeholder text, overwritten below for rows inside the day's goal count.
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mRequireCount, "dly_cal_scne_lst_fil");

			if (mItemIndex < eventDaysLength)
			{

				// With 6 in storage and 5 required this shows "6/5" in white; with 3 in storage it
				// shows "3/5" with only the 3 wrapped in red rich-text tags.
				if (itemStorageCount >= itemCount)
				{
					mRequireCount.color = UIUtilities.ConvertToUnityFontColor(SCDefaults.SC_UI_WHITE_TEXT_FONT_COLOR);
						mRequireCount.SetText(itemStorageCount + "/" + itemCount);
				}
				else
				{
					mRequireCount.SetText("<color=red>" + itemStorageCount + "</color>/" + itemCount);
				}


				// Both icons are hidden so that only the one matching the goal type is reactivated
				// below.
				mRecipe.gameObject.SetActive(false);
				mCropImage.gameObject.SetActive(false);

				if (iconType == (int)SCChefChallengeDailyGoalItemType.eItemTypeRecipe)
				{
					var recipe = SCGameEntityManager.Instance.GetGameEntity((uint)inItemd);
					if (recipe != null)
					{
						mRecipe.gameObject.SetActive(true);
						SCGameObjectManager.Instance.FillRecipeForElement(mRecipe, inItemd, SCCookStates.eSCCookStateComplete, true);

					}
					var recipeName = CLocalizationManager.Instance().GetLocalizedStringForKey(recipe.GetEntityName());
					mRecipeCropName.SetText(recipeName);

				}
				else if (iconType == (int)SCChefChallengeDailyGoalItemType.eItemTypeFarm)
				{
					var ingredient = SCGameEntityManager.Instance.GetGameEntity((uint)inItemd);
					if (ingredient != null)
					{

						mCropImage.gameObject.SetActive(true);
						// The path is the ingredient image folder plus the ingredient's image
						// name, loaded with the "gen_texture/" prefix.
						var imagePath = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeIngredients, 0);
						imagePath = imagePath + "/" + ingredient.GetIngredientImageName();
						UIUtilities.FillImage(mCropImage, imagePath, null, "gen_texture/");
						mCropImage.preserveAspect = true;
					}
					var ingredirntName = CLocalizationManager.Instance().GetLocalizedStringForKey(ingredient.GetEntityName());
					mRecipeCropName.SetText(ingredirntName);

				}

				// A completed goal disables the package button, hides the reward, count, arrow and
				// tap hint, and greys the icon with the StencilGrey material loaded from
				// Resources.
				if (hasCompletedGoalAtIndex)
				{
					mGoalTick.SetActive(true);
					mPackage.GetComponent<Button>().interactable = false;
					mRewardItemImage.SetActive(false);
					mRewardCount.SetActive(false);
					mRequireCount.gameObject.SetActive(false);
					mArrowImage.SetActive(false);
					mItemTap.SetActive(false);

					UnityEngine.Material stencilMaterial = (UnityEngine.Resources.Load("Materials/StencilGrey", typeof(UnityEngine.Material)) as UnityEngine.Material);
					if (iconType == (int)SCChefChallengeDailyGoalItemType.eItemTypeRecipe)
					{
						mRecipe.material = stencilMaterial;
						// The recipe image's first child Image is greyed too, so the whole recipe
						// icon takes the same material.
						if (mRecipe.transform.childCount > 0)
						{
							mRecipe.transform.GetChild(0).GetComponent<Image>().material = stencilMaterial;
						}
					}
					else if (iconType == (int)SCChefChallengeDailyGoalItemType.eItemTypeFarm)
					{
						mCropImage.material = stencilMaterial;
					}
				}
			}
		}

		/// <summary>
		/// Looks up the goal id in the cooked-recipe or available-ingredient dictionary matching
		/// the goal type; an absent key or any other type gives 0.
		/// </summary>
		private int GetItemInStoreCount(int inGoalItemId, int inGoalType)
		{
			int itemStorageCount = 0;
			if (inGoalType == (int)SCChefChallengeDailyGoalItemType.eItemTypeRecipe)
			{
				var cookedRecipes = SCGameStateManager.Instance.GetCookedRecipes();
				itemStorageCount = (int)(cookedRecipes.ContainsKey((uint)inGoalItemId) ? cookedRecipes[(uint)inGoalItemId] : 0);
			}
			else if (inGoalType == (int)SCChefChallengeDailyGoalItemType.eItemTypeFarm)
			{
				var availableIngredients = SCGameStateManager.Instance.GetAvailableIngredients();
				itemStorageCount = (int)(availableIngredients.ContainsKey((uint)inGoalItemId) ? availableIngredients[(uint)inGoalItemId] : 0);
			}
			return itemStorageCount;
		}

		public void UpdateGoalItemCountList(object inObject)
		{
			var eventDay = SCRevChefChallengeEventManager.Instance().GetChefChallengeEventGoalInfoAtIndex(mItemIndex);
			if (eventDay != null)
			{
			}
		}

		/// <summary>
		/// Always returns true; the actual outcome surfaces through the deduction animation or the
		/// instant dialog.
		/// </summary>
		public bool OnContributeButtonTapped()
		{
			bool isSuccesfull = true;
			AddItem(false);
			return isSuccesfull;
		}

		/// <summary>
		/// inInstantContribute is true only when called back from a successful instant purchase,
		/// and it bypasses the storage comparison.
		/// </summary>
		private void AddItem(bool inInstantContribute = false)
		{
			var itemCount = SCRevChefChallengeEventManager.Instance().GetChefChallengeGoalItemRequiredCountAtIndex(mItemIndex);

			int itemNeededCount = itemCount;

			var iconType = (int)SCRevChefChallengeEventManager.Instance().GetChefChallengeGoalTypeAtIndex(mItemIndex);
			var inItemId = (int)SCRevChefChallengeEventManager.Instance().GetChefChallengeGoalIdAtIndex(mItemIndex);

			int itemStorageCount = 0;
			itemStorageCount = (int)GetItemInStoreCount(inItemId, iconType);
			// With 5 needed and 2 stored, and no instant flag, control goes to the else branch and
			// prices the 3 missing units.
			if (itemStorageCount >= itemNeededCount || inInstantContribute)
			{
				// The goal is flagged complete before storage is reduced and before the flag is
				// read back below.
				SCRevChefChallengeEventManager.Instance().SetHasCompletedChefChallengeGoalItemAtIndex(mItemIndex, true);
				mSelectedItemAddedCount = itemNeededCount;
				if (iconType == (int)SCChefChallengeDailyGoalItemType.eItemTypeRecipe)
				{
					// Storage is reduced by the full required count, not by the amount that was
					// stored.
					SCGameStateManager.Instance.UseRecipe((uint)inItemId, itemNeededCount);
				}
				else if (iconType == (int)SCChefChallengeDailyGoalItemType.eItemTypeFarm)
				{
					SCGameStateManager.Instance.UseIngredient((uint)inItemId, itemNeededCount);
				}
				// Storage has changed, so the order wheel on the terrain is refreshed.
				SCUserInterfaceManager.Instance().GetGameScene().UpdateOrderWheelOnTerrain();

				// Count and completion flag are read back from the manager rather than reused from
				// earlier locals.
				itemCount = SCRevChefChallengeEventManager.Instance().GetChefChallengeGoalItemRequiredCountAtIndex(mItemIndex);
				var hasCompletedGoalAtIndex = SCRevChefChallengeEventManager.Instance().GetHasCompletedChefChallengeGoalItemAtIndex(mItemIndex);

				itemStorageCount = GetItemInStoreCount(inItemId, iconType);

				// Visual completion and the scene notification happen when the fade tween ends,
				// 2.0 seconds later (1.2 s delay plus 0.8 s fade).
				ShowDeductionAnimation(inItemId, mSelectedItemAddedCount, hasCompletedGoalAtIndex);

				if (hasCompletedGoalAtIndex)
				{
					SCGameEntity inGameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)inItemId);
					if (inGameEntity != null)
					{
						// Sends a goal-completed event with the entity name and the required
						// count.
						SCEventManager.Instance.SendDailyCalendarEventGoalCompletedEvent(inGameEntity.GetEntityName(), itemCount);
					}
				}

				//**Sending user progreess ,only when this is first Contribution for the day**
				if (SCRevChefChallengeEventManager.Instance().IsUserProgressSent(SCRevChefChallengeEventManager.Instance().GetChefChallengeCurrentDayNumber()) == false)
				{
					// Progress is sent once per challenge day number, guarded by the sent flag
					// that is set right after.
					SCRevChefChallengeEventManager.Instance().SetChefChallengeUserProgress();
					SCRevChefChallengeEventManager.Instance().SetUserProgressSentForDay(SCRevChefChallengeEventManager.Instance().GetChefChallengeCurrentDayNumber());
				}

				SCGameEntity entity = SCGameEntityManager.Instance.GetGameEntity((uint)inItemId);
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStorageDeductionUI(entity, itemNeededCount, true);
				SCEventManager.Instance.SetDailyCalendarCustomDimension(true);
				// User state is saved after all storage and goal changes above have been applied.
				SCUserStateManager.Instance.SaveUserStateForPlayer(true);
			}
			else
			{
				// Prices only the shortfall, needed minus stored.
				int bypassCashCount = GetBypassCashCount(inItemId, itemNeededCount - itemStorageCount);
				List<InstantPurchaseInfo> purchaseItems = new List<InstantPurchaseInfo>();
				var instantPurchaseItem = new InstantPurchaseInfo();
				instantPurchaseItem.mEntityId = inItemId;
				instantPurchaseItem.mHaveCount = itemStorageCount;
				instantPurchaseItem.mNeedCount = itemNeededCount;

				purchaseItems.Add(instantPurchaseItem);

				// Success calls DoInstantContribution, which reruns AddItem(true); failure and
				// close both tell the scene that the contribution was cancelled.
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInstantDialog(SCInstantType.eSCInstantCounterItem, (uint)bypassCashCount, purchaseItems, new Neuron.CSelectorWithParam(this.DoInstantContribution), new Neuron.CSelectorWithParam(this.OnInstantDialogByPassFailed), new Neuron.CSelector(this.OnInstantDialogCloseTapped));
			}
		}

		/// <summary>
		/// Reruns the contribution with the storage check skipped.
		/// </summary>
		public void DoInstantContribution(object inObject)
		{
			AddItem(true);
		}

		/// <summary>
		/// Notifies the goal scene that the instant contribution did not happen.
		/// </summary>
		public void OnInstantDialogByPassFailed(object inObject)
		{
			if (mDelegate != null)
			{
				var eventGoalScene = mDelegate.GetComponent<RevChefChallengeGoalScene>();
				if (eventGoalScene != null)
				{
					eventGoalScene.OnInstantContributeCancelled();
				}
			}
		}

		/// <summary>
		/// Closing the dialog is reported to the scene the same way as a failed purchase.
		/// </summary>
		public void OnInstantDialogCloseTapped()
		{
			if (mDelegate != null)
			{
				var eventGoalScene = mDelegate.GetComponent<RevChefChallengeGoalScene>();
				if (eventGoalScene != null)
				{
					eventGoalScene.OnInstantContributeCancelled();
				}
			}
		}

		/// <summary>
		/// Recipes cost cash for all ingredient goodies plus cook time; farm items cost cash for
		/// their goodies; any other entity type costs 0.
		/// </summary>
		private int GetBypassCashCount(int inItemId, int inRequiredCount)
		{
			int requiredCashCount = 0;
			var inGameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)inItemId);

			if (inGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
			{
				// A required count of zero or less leaves the cost at 0.
				if (inGameEntity != null && inRequiredCount > 0)
				{
					List<SCAssociatedItemInfo> associatedItems = inGameEntity.GetAssociatedItems();
					int inNeededGoodies = 0;
					int requiredCashForMainItem = 0;
					int requiredCashCountForSubItem = 0;
					foreach (SCAssociatedItemInfo associatedItem in associatedItems)
					{
						var subEntity = SCGameEntityManager.Instance.GetGameEntity((uint)associatedItem.mItemID);
						// Scales the per-recipe amount by the shortfall: an associated count of 2
						// and 3 missing recipes gives 6 units.
						int requiredSubItemCount = associatedItem.mCount * inRequiredCount;
						if (subEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
						{
							int goodiesForSubitem = 0;
							var subEntity2 = SCGameEntityManager.Instance.GetGameEntity((uint)associatedItem.mItemID);
							List<SCAssociatedItemInfo> subassociatedItems = subEntity2.GetAssociatedItems();

							foreach (SCAssociatedItemInfo subassociatedItem in subassociatedItems)
							{
								var finalsubEntity = SCGameEntityManager.Instance.GetGameEntity((uint)subassociatedItem.mItemID);
								goodiesForSubitem += finalsubEntity.GetGoodiesRequired() * subassociatedItem.mCount;
							}

							// Goodies for one sub-recipe's ingredients, multiplied by how many of
							// that sub-recipe are needed.
							inNeededGoodies += goodiesForSubitem * requiredSubItemCount;

							// Cook time for each sub-recipe is converted to cash from its build
							// time times the needed count, and the results are summed per
							// sub-recipe.
							requiredCashForMainItem = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)(subEntity2.GetBuildTime() * requiredSubItemCount), SCTimeLinearType.eSCPurposeRecipeCook);
							requiredCashCountForSubItem += requiredCashForMainItem;
						}
						else
						{
							inNeededGoodies += subEntity.GetGoodiesRequired() * requiredSubItemCount;
						}
					}
					// All goodies collected above are converted to cash in a single call.
					requiredCashCountForSubItem += (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForGoodies((uint)(inNeededGoodies));
					// Adds the cash for the main recipe's own cook time over the whole shortfall.
					requiredCashForMainItem = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)(inGameEntity.GetBuildTime() * inRequiredCount), SCTimeLinearType.eSCPurposeRecipeCook);
					requiredCashCountForSubItem += requiredCashForMainItem;
					requiredCashCount += requiredCashCountForSubItem;
				}
			}
			else if (inGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
			{
				int inNeededGoodies = 0;
				inNeededGoodies += inGameEntity.GetGoodiesRequired() * inRequiredCount;
				requiredCashCount = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForGoodies((uint)(inNeededGoodies));
			}
			return requiredCashCount;
		}

		/// <summary>
		/// Shows "required/required" if the goal is complete, otherwise "0/required", then passes
		/// the index and added count to the scene.
		/// </summary>
		private void ItemContributed()
		{
			var itemCount = SCRevChefChallengeEventManager.Instance().GetChefChallengeGoalItemRequiredCountAtIndex(mItemIndex);
			var itemStorageCount = (SCRevChefChallengeEventManager.Instance().GetHasCompletedChefChallengeGoalItemAtIndex(mItemIndex) ? itemCount : 0);
			mRequireCount.SetText(itemStorageCount.ToString() + "/" + itemCount.ToString());
			if (mDelegate != null)
			{
				var eventGoalScene = mDelegate.GetComponent<RevChefChallengeGoalScene>();
				if (eventGoalScene != null)
				{
					eventGoalScene.OnItemContributed(mItemIndex, mSelectedItemAddedCount);
				}
			}
		}

		public void UpdateItem()
		{

		}

		public void SetButtonInteractable(bool inState)
		{

		}

		/// <summary>
		/// Reads the goal at index 0 rather than mItemIndex; when storage is short it replaces the
		/// count text with the required number in white.
		/// </summary>
		public void CreditAndShowFreeContributionAndAnimation()
		{
			var iconType = (int)SCRevChefChallengeEventManager.Instance().GetChefChallengeGoalTypeAtIndex(0);
			var inItemd = (int)SCRevChefChallengeEventManager.Instance().GetChefChallengeGoalIdAtIndex(0);
			var itemCount = SCRevChefChallengeEventManager.Instance().GetChefChallengeGoalItemRequiredCountAtIndex(0);

			int inRequiredCount = itemCount;
			int itemStorageCount = 0;

			itemStorageCount = GetItemInStoreCount(inItemd, iconType);
			if (itemStorageCount < inRequiredCount)
			{
				mRequireCount.SetText((string.Empty + inRequiredCount));
				mRequireCount.color = UIUtilities.ConvertToUnityFontColor(SCDefaults.SC_UI_WHITE_TEXT_FONT_COLOR);
			}

			// Plays the attribute bounce guide animation on the count text whether or not the text
			// was changed.
			AnimationManager.Instance().LoadGuideAnimationForElement(mRequireCount.gameObject, "guide/attribute_bounce");
		}

		/// <summary>
		/// Delegates to the free-contribution display with no further logic.
		/// </summary>
		public void HighlightContributebutton()
		{
			CreditAndShowFreeContributionAndAnimation();
		}

		/// <summary>
		/// The close button is disabled here and re-enabled only in ItemFadeAnimationEnded once the
		/// fade tween finishes.
		/// </summary>
		public void ShowDeductionAnimation(int inItemd, int inItemCount, bool hasCompletedGoalAtIndex)
		{
			CanCloseGoalScene(false);
			mArrowImage.SetActive(false);
			mItemTap.SetActive(false);
			mConsumedAttributePanel.SetActive(true);
			// Formats with group separators, for example 1500 becomes "-1,500" in cultures that
			// use a comma.
			mConsumedAttributeText.SetText(string.Format("-{0:n0}", inItemCount));
			var iconType = (int)SCRevChefChallengeEventManager.Instance().GetChefChallengeGoalTypeAtIndex(mItemIndex);

			bool isItemARecipe = false;
			int collectibleProgress = (int)SCRevChefChallengeEventManager.Instance().CalculateXpValueForEventWithIndexAndCount(mItemIndex, inItemCount);
			// Queues the XP for the contributed count against the hard-coded collectible id.
			SCCollectiblesConfigManager.Instance().UpdateCollectibleToBeCollected(12010, collectibleProgress, false);

			if (iconType == (int)SCChefChallengeDailyGoalItemType.eItemTypeRecipe)
			{
				isItemARecipe = true;
				SCGameObjectManager.Instance.FillRecipeForElement(mConsumedAttributeIcon, inItemd, SCCookStates.eSCCookStateComplete, true);
			}
			else if (iconType == (int)SCChefChallengeDailyGoalItemType.eItemTypeFarm)
			{
				var ingredient = SCGameEntityManager.Instance.GetGameEntity((uint)inItemd);
				if (ingredient != null)
				{
					var imagePath = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeIngredients, 0);
					imagePath = imagePath + "/" + ingredient.GetIngredientImageName();
					UIUtilities.FillImage(mConsumedAttributeIcon, imagePath, null, "gen_texture/");
					mConsumedAttributeIcon.preserveAspect = true;
				}
			}



			//Small bounce effect on the icon
			LeanTween.scale(mConsumedAttributeIcon.gameObject, new UnityEngine.Vector3(1.33f, 1.33f, 1f), 0.22f)
				.setEase(LeanTweenType.easeInCubic)
				.setOnComplete(() => {
					// The second scale step runs only after the first completes, and the icon then
					// snaps back to unit scale.
					LeanTween.scale(mConsumedAttributeIcon.gameObject, new UnityEngine.Vector3(0.7518797f, 0.7518797f, 1f), 0.23f)
						.setEase(LeanTweenType.easeOutQuad)
						.setOnComplete(() => mConsumedAttributeIcon.transform.localScale = UnityEngine.Vector3.one);
				});


			// The start position is captured so the move tween's completion can restore it for the
			// next animation.
			UnityEngine.Vector3 panelLocalPosition = mConsumedAttributePanel.transform.localPosition;
			// The panel's local Y is lowered by the UI-scaled offset, 120 on iPad and 100
			// elsewhere, over 1.6 s starting at 0.44 s.
			float upwardOffset = SCUtilities.IsDeviceIPad() ? 120 : 100f;
			LTDescr offsetTween = LeanTween.moveLocalY(mConsumedAttributePanel, panelLocalPosition.y - SCUtilities.GetUIScaledY(upwardOffset), 1.6f);
			offsetTween.delay = 0.44f;
			offsetTween.setEase(LeanTweenType.easeOutCubic);
			offsetTween.setOnComplete(() => mConsumedAttributePanel.transform.localPosition = panelLocalPosition);

			// The fade runs from 1.2 s to 2.0 s, so it finishes before the move tween ends at 2.04
			// s.
			LTDescr tween = LeanTween.alpha(mConsumedAttributePanel, 0f, 0.8f);
			tween.delay = 1.2f;
			tween.setEase(LeanTweenType.easeInCubic);
			tween.setOnComplete(() =>
			{
				mConsumedAttributePanel.SetActive(false);
				// The panel is hidden and its alpha reset to 1 so it is visible the next time it
				// is shown.
				mConsumedAttributePanel.SetAlpha(1f);

				ItemFadeAnimationEnded(isItemARecipe, inItemd, inItemCount, hasCompletedGoalAtIndex);
			});
		}

		/// <summary>
		/// Runs from the fade completion with the values captured when the animation started.
		/// </summary>
		public void ItemFadeAnimationEnded(bool isItemARecipe, int inItemd, int inItemCount, bool hasCompletedGoalAtIndex)
		{
			UnityEngine.Material stencilMaterial = (UnityEngine.Resources.Load("Materials/StencilGrey", typeof(UnityEngine.Material)) as UnityEngine.Material);

			// Anything that is not a recipe greys the crop image.
			if (isItemARecipe == true)
			{
				mRecipe.material = stencilMaterial;
				if (mRecipe.transform.childCount > 0)
				{
					mRecipe.transform.GetChild(0).GetComponent<Image>().material = stencilMaterial;
				}
			}
			else
			{
				mCropImage.material = stencilMaterial;
			}

			if (hasCompletedGoalAtIndex)
			{
				mGoalTick.SetActive(true);
				mRewardItemImage.SetActive(false);
				mRewardCount.SetActive(false);
				mPackage.GetComponent<Button>().interactable = false;
				mRequireCount.gameObject.SetActive(false);
			}
			// The close button is re-enabled before the scene is notified of the contribution.
			CanCloseGoalScene(true);
			ItemContributed();
		}

		/// <summary>
		/// Sets the interactable state of the goal scene's close control when the delegate carries
		/// that scene.
		/// </summary>
		public void CanCloseGoalScene(bool state)
		{
			if (mDelegate != null)
			{
				var eventGoalScene = mDelegate.GetComponent<RevChefChallengeGoalScene>();
				if (eventGoalScene != null)
				{
					eventGoalScene.mCloseControl.GetComponent<Button>().interactable = state;
				}
			}
		}
	}
}

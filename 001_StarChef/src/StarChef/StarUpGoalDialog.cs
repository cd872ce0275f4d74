/*
 * Builds and shows the list of goals a player must meet to reach the next star rating, along with
 * what that rating unlocks. SetupScene wires the list handler and close button.
 * LoadStarLevelDetailsFor then fills mGoalList from the star rating config and live game state,
 * sorts it by goal index and reloads the list. The list handler calls ListItemOrder to size the
 * list, which interleaves up to three native ad slots, and ListItemAtIndex to build each row.
 * After the show animation, DialogShowComplete may pan the list, animate the latest goal tick and
 * blink one goal row picked by the current tutorial.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;
using System.Collections.Generic;
using Neuron;

namespace StarChef 
{
	/// <summary>
	/// Serves as the list handler's data source through ListDelegate and receives row taps through
	/// SelectableViewDelegate. The ListHandler on m_Goal.m_GoalList is given no rows until
	/// LoadStarLevelDetailsFor calls Reload, because SetupScene turns its autoload off.
	/// </summary>
	public class StarUpGoalDialog : DialogScene, ListDelegate, SelectableViewDelegate
	{

		/// <summary>
		/// Goal rows in display order once LoadStarLevelDetailsFor has sorted them by mGoalIndex.
		/// ListItemAtIndex reads this list through the mLastDisplayedGoalIndex counter rather than
		/// by the list position it is given.
		/// </summary>
		private List<SCStarGoalInfo> mGoalList = null;
		/// <summary>
		/// Number of blink steps HighlightSelectedGoal has run. It is zeroed only in Awake, and the
		/// blink reschedules itself while the count stays below 8.
		/// </summary>
		private int mGlowCount;
		/// <summary>
		/// Holder positions captured in Awake. LoadStarLevelDetailsFor can later move the utility
		/// and decorative holders onto their offset holders when the next rating has no reward
		/// utility.
		/// </summary>
		private Vector3 mUtilityHolderOriginalPos;
		private Vector3 mDecorativeHolderOriginalPos;
		/// <summary>
		/// Text component of m_Goal.m_PromoteToText, fetched once in Awake so the reward section
		/// can set the promote label without another GetComponent call.
		/// </summary>
		private Text mPromoteToText;
		/// <summary>
		/// Maps a list position to the native ad config id shown at that position. ListItemOrder
		/// rebuilds it on every sizing pass, and any position found here is built as an ad row
		/// instead of a goal row.
		/// </summary>
		private Dictionary<int, int> mNativeAdIndexIdInfos = null;

		/// <summary>
		/// Inspector-assigned bundle of every widget this dialog drives. Awake reads its holders
		/// and text right away, so it must be assigned before the dialog wakes.
		/// </summary>
		public StarUpGoalDialogTags m_Goal = null;
		/// <summary>
		/// Prefab cloned for each goal row by ListItemAtIndex; it must carry a GoalListItem
		/// component, which is read without a null check.
		/// </summary>
		public GameObject m_GoalListItemPrefab = null;
		/// <summary>
		/// Prefab cloned for each ad row by FillNativeAdInfoForElement; it must carry a
		/// StarUpGoalNativeAdListItem component.
		/// </summary>
		public GameObject mStarUpGoalNativeAdPrefab = null;

		private Vector3 m_BottomPanelInitialPosition;
		/// <summary>
		/// Next mGoalList entry to hand out. ListItemAtIndex advances it once per goal row built,
		/// so the goal placed in a row equals the number of goal rows built before it, whatever x
		/// the list handler passes.
		/// </summary>
		private int mLastDisplayedGoalIndex;


		// Use this for initialization
		public override void Awake () 
		{
			base.Awake();
			// Both collections are created here and only cleared in OnDestroy, so the other
			// methods never see them null once the dialog is awake.
			mGoalList = new List<SCStarGoalInfo>();

			mGlowCount = 0;
			mLastDisplayedGoalIndex = 0;
			mNativeAdIndexIdInfos = new Dictionary<int, int> ();
			mUtilityHolderOriginalPos = m_Goal.m_UtilityHolder.position;
			mDecorativeHolderOriginalPos = m_Goal.m_DecorativeHolder.position;
			mPromoteToText = m_Goal.m_PromoteToText.GetComponent<Text>();

			// An outside tap is made to close the dialog only when no tutorial is active. During a
			// tutorial, CanCloseDialogForOutsideTap keeps the value it already had.
			if (!SCTutorialManager.Instance().GetIsTutorialActive())
			{
				CanCloseDialogForOutsideTap = true;
			}

			// Hides the main UI buttons and top menu while the dialog is open. OnDestroy calls the
			// same two setters with true as the first argument to restore them. The null check
			// skips both calls when no user interface scene exists.
			if (SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null)
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIButtonsVisibility(false, true, false);
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(false, true);
			}
		}

		public override void OnDestroy ()
		{
			// Stops tweens registered on this dialog's own GameObject before the goal and ad lists
			// are cleared.
			LeanTween.cancel(gameObject, false);
			mGoalList.Clear();
			mNativeAdIndexIdInfos.Clear ();

			if (SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null)
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIButtonsVisibility(true, true, false);
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(true, true);
			}

			base.OnDestroy();
		}

		// Use this for initialization
		public override void SetupScene () 
		{
			base.SetupScene();
			// Registers this dialog as the list's data source and disables autoload. The list
			// therefore stays empty until LoadStarLevelDetailsFor has filled mGoalList and calls
			// Reload itself.
			m_Goal.m_GoalList.GetComponent<ListHandler>().ListDelegate = this;
			m_Goal.m_GoalList.GetComponent<ListHandler>().autoload = false;

			// The list stays hidden until LoadStarLevelDetailsFor reloads it and activates it
			// again at its very end.
			m_Goal.m_GoalList.SetActive(false);

			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Goal.m_HeaderText, "star_up_goal_ui_header_txt", false, true);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Goal.m_RewardUtilText, "star_up_goal_ui_reward_util_txt", false, false);
			// Reward images start with the clear color, so nothing shows before
			// LoadStarLevelDetailsFor loads the unlocked items' textures into them through
			// FillItemForElement.
			m_Goal.m_RewardUtil.SetColor(SCDefaults.SC_CLEAR_COLOR);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Goal.m_RewardDecorText, "star_up_goal_ui_reward_decor_txt", false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Goal.m_RewardText, "star_up_goal_ui_reward_txt", false, false);
			m_Goal.m_RewardDecor.SetColor(SCDefaults.SC_CLEAR_COLOR);

			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Goal.m_RewardRateValueText, "star_up_goal_ui_star_txt", false, false);
			// Placeholder rating shown until LoadStarLevelDetailsFor writes the next star rating's
			// value.
			m_Goal.m_RewardRateValueText.SetText("0");

			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Goal.m_RewardDecorUnlockText, "star_up_goal_ui_reward_util_un_txt", false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Goal.m_RewardUtilUnlockText, "star_up_goal_ui_reward_decor_un_txt", false, false);

			RectTransform tempRT = m_Goal.m_BottomPanel.GetComponent<RectTransform>();

			m_Goal.m_BottomPanel.SetActive(true);

			// The listener list is cleared before adding, so repeated SetupScene calls leave a
			// single handler. The tutorial callback gets the first say: when it returns true the
			// tutorial takes the tap and the dialog stays open; otherwise CloseDialog runs.
			if (m_Goal.m_CloseButton != null && m_Goal.m_CloseButton.GetComponent<Button>() != null)
			{
				Button btn = m_Goal.m_CloseButton.GetComponent<Button>();
				btn.onClick.RemoveAllListeners();
				btn.onClick.AddListener(() => 
					{
						bool retValue = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback(10076U);

						if (!retValue)
						{
							CloseDialog();
						}
					});
			}

			// The tutorial handler can hide the close button here. ShowCloseButton is the public
			// way to bring it back later.
			if (SCTutorialManager.Instance().GetTutorialHandler().StarUpGoalShouldHideCloseButton())
			{
				m_Goal.m_CloseButton.SetActive(false);

				if(SCUtilities.IsDeviceIPad())
				{
				}
			}
		}

		/// <summary>
		/// Fills mGoalList for inStarLevel, then writes the reward panel for inStarLevel + 1. Level
		/// 0 gets a fixed set of goals whose text is already localized. Every other level builds
		/// goals from the star rating config and stores localization keys that ListItemAtIndex
		/// resolves. Each goal records a target, an achieved count and a completion flag. Goals are
		/// appended to mGoalList without clearing it first.
		/// </summary>
		public void LoadStarLevelDetailsFor(int inStarLevel)
		{
			// starRating is read only in the branch for levels above 0. starUpState holds counts
			// recorded for the current star-up; several config-driven goals subtract them from
			// live totals so only progress made since then counts.
			SCStarRating starRating = SCStarRatingConfigManager.Instance().GetStarRatingDetails((uint)inStarLevel);
			SCStarUpState starUpState = SCUserDetailsManager.Instance.GetStarUpState();
			int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();

			SCUserDetailsManager.Instance.UpdatedStarUpGoals();

			// Level 0 uses a hand-built goal list. Its mGoalIndex values run 1, 2, 3 and then 4
			// onward in the order added, so the final sort keeps this order.
			if(inStarLevel == 0)
			{
				// first level. customized goal
				// show a tick for the restaurant option
				SCStarGoalInfo goalInfo = new SCStarGoalInfo();
				// Level 0 goal strings are stored already localized, unlike the keys stored for
				// other levels. ListItemAtIndex shows them as they are while the user's star
				// rating is 0.
				goalInfo.mGoalString = CLocalizationManager.Instance().GetLocalizedStringForKey("SC_STAR_GOAL_TABLE_PLACE_1", string.Empty);
				goalInfo.mGoalIconPath = "assets/images/ui_graphics/gameplay_scene/utilities_n.png";
				goalInfo.mGoalIsDecor = false;
				goalInfo.mGoalSpecialString = string.Empty;
				goalInfo.mGoalIndex = 1;
				// Target 2, with mGoalAchieved taken from every decorative subtype 1 object in the
				// scene. Unlike higher levels, no purchased-only filter is applied. The goal
				// completes once more than one exists, which means 2 or more, matching the target.
				goalInfo.mGoalTarget = 2;
				goalInfo.mIsGoalComplete = false;
				List<SCGameObject> decoList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 1);
				int goalAchieved = decoList.Count;

				goalInfo.mGoalAchieved = goalAchieved;
				if (goalAchieved > 1)
				{
					goalInfo.mIsGoalComplete = true;
				}
				mGoalList.Add(goalInfo);

				goalInfo = new SCStarGoalInfo();
				goalInfo.mGoalString = CLocalizationManager.Instance().GetLocalizedStringForKey("SC_STAR_GOAL_TOMATO_SOUP", string.Empty);
				goalInfo.mGoalIconPath = "assets/images/ui_graphics/gameplay_scene/harvest_cook_tomato_soup_n.png";
				goalInfo.mGoalIsDecor = false;
				goalInfo.mGoalSpecialString = string.Empty;
				goalInfo.mGoalIndex = 2;
				// Target 0 makes ListItemAtIndex hide the counter texts, so this row shows only
				// its text and, once recipe 7001 is in the cooked list, a tick.
				goalInfo.mGoalTarget = 0;
				goalInfo.mIsGoalComplete = false;

				// The cooked recipe list is read once and reused by every recipe check in the
				// level 0 branch.
				List<int> cookedRecipes = SCGameStateManager.Instance.GetCookedOnceRecipes();
				// soup glow recipe id is 7001
				if (cookedRecipes.Contains(7001))
				{
					goalInfo.mIsGoalComplete = true;
				}
				mGoalList.Add(goalInfo);

				goalInfo = new SCStarGoalInfo();
				goalInfo.mGoalString = CLocalizationManager.Instance().GetLocalizedStringForKey("SC_STAR_GOAL_CHEF_CIRCLE", string.Empty);
				goalInfo.mGoalIconPath = "assets/images/ui_graphics/gameplay_scene/chef_circle_icon_n.png";
				goalInfo.mGoalIsDecor = false;
				goalInfo.mGoalSpecialString = string.Empty;
				goalInfo.mGoalIndex = 3;
				goalInfo.mGoalTarget = 0;
				goalInfo.mIsGoalComplete = false;
				// Completion of this goal follows a tutorial step rather than any game object or
				// recipe.
				if (SCTutorialManager.Instance().IsTutorialStepCompleted(92U))
				{
					goalInfo.mIsGoalComplete = true;
				}
				mGoalList.Add(goalInfo);

				// Config id 4 builds five more goals (indices 4 to 8); every other config builds
				// four (4 to 7). Config 4 adds the salad station goal and puts the grill goal
				// before the French one. That gives 8 versus 7 level 0 rows, which is why
				// ShouldDisableListItemAtIndex, ShowGoalHighlight and HighlightSelectedGoal each
				// keep a separate position table for config 4.
				if (SCGameConfigManager.Instance().GetConfigId() == 4)
				{
					goalInfo = new SCStarGoalInfo();
					string starUpString = CLocalizationManager.Instance().GetLocalizedStringForKey("SC_STAR_GOAL_BBQ_CHICKEN_LVL_6_NEW", string.Empty);
					SCGameEntity tempEntity = SCGameEntityManager.Instance.GetGameEntity(1004U); 
					int unlockLevel = tempEntity.GetUnlockLevel();
					// The localized text takes the entity's unlock level as its format argument,
					// so the number shown follows the entity config rather than the string table.
					goalInfo.mGoalString = CUtilities.CStringWithFormat(starUpString, unlockLevel);
					goalInfo.mGoalIconPath = "assets/images/ui_graphics/gameplay_scene/appliance_n.png";
					goalInfo.mGoalIsDecor = false;
					goalInfo.mGoalSpecialString = string.Empty;
					goalInfo.mGoalIndex = 4;
					goalInfo.mGoalTarget = 0;
					goalInfo.mIsGoalComplete = false;

					// bbq grill glow recipe id is 7019
					if (cookedRecipes.Contains(7019))
					{
						goalInfo.mIsGoalComplete = true;
					}
					mGoalList.Add(goalInfo);
	
					goalInfo = new SCStarGoalInfo();
					starUpString = CLocalizationManager.Instance().GetLocalizedStringForKey("SC_STAR_GOAL_SALAD_STATION_NEW", string.Empty);
					tempEntity = SCGameEntityManager.Instance.GetGameEntity(1001U); 
					unlockLevel = tempEntity.GetUnlockLevel();
					goalInfo.mGoalString = CUtilities.CStringWithFormat(starUpString, unlockLevel);
					goalInfo.mGoalIconPath = "assets/images/ui_graphics/gameplay_scene/salad_bar_n.png";
					goalInfo.mGoalIsDecor = false;
					goalInfo.mGoalSpecialString = string.Empty;
					goalInfo.mGoalIndex = 5;
					goalInfo.mGoalTarget = 0;
					goalInfo.mIsGoalComplete = false;

					//caesar bar glow recipe id is 7021
					if (cookedRecipes.Contains(7021))
					{
						goalInfo.mIsGoalComplete = true;
					}
					mGoalList.Add(goalInfo);

					goalInfo = new SCStarGoalInfo();
					starUpString = CLocalizationManager.Instance().GetLocalizedStringForKey("SC_STAR_GOAL_FRENCH_CUISINE_LVL_8_NEW", string.Empty);
					tempEntity = SCGameEntityManager.Instance.GetGameEntity(7034U); 
					unlockLevel = tempEntity.GetUnlockLevel();
					goalInfo.mGoalString = CUtilities.CStringWithFormat(starUpString, unlockLevel);
					goalInfo.mGoalIconPath = "assets/images/ui_graphics/gameplay_scene/french_onion_soup_n.png";
					goalInfo.mGoalIsDecor = false;
					goalInfo.mGoalSpecialString = string.Empty;
					goalInfo.mGoalIndex = 6;
					goalInfo.mGoalTarget = 0;
					goalInfo.mIsGoalComplete = false;

					//french onion soup recipe id is 7034
					if (cookedRecipes.Contains(7034))
					{
						goalInfo.mIsGoalComplete = true;
					}
					mGoalList.Add(goalInfo);

					goalInfo = new SCStarGoalInfo();
					goalInfo.mGoalString = CLocalizationManager.Instance().GetLocalizedStringForKey("SC_STAR_GOAL_CHEF_STORE", string.Empty);
					goalInfo.mGoalIconPath = "assets/images/ui_graphics/gameplay_scene/chef_store_icon_n.png";
					goalInfo.mGoalIsDecor = false;
					goalInfo.mGoalSpecialString = string.Empty;
					goalInfo.mGoalIndex = 7;
					goalInfo.mGoalTarget = 0;
					goalInfo.mIsGoalComplete = false;
					if (SCTutorialManager.Instance().IsTutorialStepCompleted(132U))
					{
						goalInfo.mIsGoalComplete = true;
					}
					mGoalList.Add(goalInfo);

					goalInfo = new SCStarGoalInfo();
					goalInfo.mGoalString = CLocalizationManager.Instance().GetLocalizedStringForKey("SC_STAR_GOAL_LEVEL_10", string.Empty);
					goalInfo.mGoalIconPath = "assets/images/ui_graphics/gameplay_scene/level_10_icon.png";
					goalInfo.mGoalIsDecor = false;
					goalInfo.mGoalSpecialString = string.Empty;
					goalInfo.mGoalIndex = 8;
					goalInfo.mGoalTarget = 0;
					goalInfo.mIsGoalComplete = false;

					if (currentLevelNumber >= 10)
					{
						goalInfo.mIsGoalComplete = true;
					}
					mGoalList.Add(goalInfo);
				}
				else
				{
					goalInfo = new SCStarGoalInfo();
					string starUpString = CLocalizationManager.Instance().GetLocalizedStringForKey("SC_STAR_GOAL_FRENCH_CUISINE_NEW", string.Empty);
					SCGameEntity tempEntity = SCGameEntityManager.Instance.GetGameEntity(7034U); 
					int unlockLevel = tempEntity.GetUnlockLevel();
					goalInfo.mGoalString = CUtilities.CStringWithFormat(starUpString, unlockLevel);
					goalInfo.mGoalIconPath = "assets/images/ui_graphics/gameplay_scene/french_onion_soup_n.png";
					goalInfo.mGoalIsDecor = false;
					goalInfo.mGoalSpecialString = string.Empty;
					goalInfo.mGoalIndex = 4;
					goalInfo.mGoalTarget = 0;
					goalInfo.mIsGoalComplete = false;

					//french onion soup recipe id is 7034
					if (cookedRecipes.Contains(7034))
					{
						goalInfo.mIsGoalComplete = true;
					}
					mGoalList.Add(goalInfo);
	
					goalInfo = new SCStarGoalInfo();
					starUpString = CLocalizationManager.Instance().GetLocalizedStringForKey("SC_STAR_GOAL_BBQ_CHICKEN_NEW", string.Empty);
					tempEntity = SCGameEntityManager.Instance.GetGameEntity(1004U); 
					unlockLevel = tempEntity.GetUnlockLevel();
					goalInfo.mGoalString = CUtilities.CStringWithFormat(starUpString, unlockLevel);
					goalInfo.mGoalIconPath = "assets/images/ui_graphics/gameplay_scene/appliance_n.png";
					goalInfo.mGoalIsDecor = false;
					goalInfo.mGoalSpecialString = string.Empty;
					goalInfo.mGoalIndex = 5;
					goalInfo.mGoalTarget = 0;
					goalInfo.mIsGoalComplete = false;

					// bbq grill glow recipe id is 7019
					if (cookedRecipes.Contains(7019))
					{
						goalInfo.mIsGoalComplete = true;
					}
					mGoalList.Add(goalInfo);
	
					goalInfo = new SCStarGoalInfo();
					goalInfo.mGoalString = CLocalizationManager.Instance().GetLocalizedStringForKey("SC_STAR_GOAL_CHEF_STORE", string.Empty);
					goalInfo.mGoalIconPath = "assets/images/ui_graphics/gameplay_scene/chef_store_icon_n.png";
					goalInfo.mGoalIsDecor = false;
					goalInfo.mGoalSpecialString = string.Empty;
					goalInfo.mGoalIndex = 6;
					goalInfo.mGoalTarget = 0;
					goalInfo.mIsGoalComplete = false;
					if (SCTutorialManager.Instance().IsTutorialStepCompleted(132U))
					{
						goalInfo.mIsGoalComplete = true;
					}
					mGoalList.Add(goalInfo);

					goalInfo = new SCStarGoalInfo();
					goalInfo.mGoalString = CLocalizationManager.Instance().GetLocalizedStringForKey("SC_STAR_GOAL_LEVEL_10", string.Empty);
					goalInfo.mGoalIconPath = "assets/images/ui_graphics/gameplay_scene/level_10_icon.png";
					goalInfo.mGoalIsDecor = false;
					goalInfo.mGoalSpecialString = string.Empty;
					goalInfo.mGoalIndex = 7;
					goalInfo.mGoalTarget = 0;
					goalInfo.mIsGoalComplete = false;

					if (currentLevelNumber >= 10)
					{
						goalInfo.mIsGoalComplete = true;
					}
					mGoalList.Add(goalInfo);
				}

				// Runs only for level 0, after all its goals are built. It may mark tutorial steps
				// complete based on cooked recipes and earlier steps, which changes later
				// IsTutorialStepCompleted checks such as those in ShouldDisableListItemAtIndex.
				CheckForTutorialCompletion();
			}
			else
			{
				#region Table Placements goal
				// Each config-driven goal below has the same shape. A SCPlacementRule carries a
				// count limit or an explicit object list, and the goal is added only when one of
				// them is set. mListIndex becomes mGoalIndex, so the final sort follows config
				// order rather than the order of these blocks.
				SCPlacementRule tablePlacements = starRating.GetTablePlacements();
				if (tablePlacements.mLimitCount > 0 || tablePlacements.mObjectList.Count > 0)
				{
					SCStarGoalInfo goalInfo = new SCStarGoalInfo();
					// Config-driven goals store a localization key. ListItemAtIndex resolves it
					// and formats it with the target or the special string.
					goalInfo.mGoalString = "SC_STAR_GOAL_TABLE_PLACE";
					goalInfo.mGoalIconPath = "assets/images/ui_graphics/gameplay_scene/utilities_n.png";
					goalInfo.mGoalIsDecor = false;
					goalInfo.mGoalSpecialString = string.Empty;
					goalInfo.mGoalIndex = tablePlacements.mListIndex;

					// Count mode counts purchased decorative subtype 1 objects, minus the tables
					// recorded in starUpState. For example, 7 purchased with 4 recorded gives 3,
					// which meets a limit of 3. When both a limit and an object list are set,
					// neither branch runs, and target and achieved keep the values a new
					// SCStarGoalInfo starts with.
					if (tablePlacements.mLimitCount > 0 && tablePlacements.mObjectList.Count == 0)
					{
						List<SCGameObject> gameObjectsOnScene = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 1);
						SCGameObjectManager.Instance.RemoveNonPurchasedItems(ref gameObjectsOnScene);
						goalInfo.mGoalTarget = tablePlacements.mLimitCount;

						int goalAchieved = gameObjectsOnScene.Count;
						goalInfo.mGoalAchieved = goalAchieved - starUpState.mInstalledTableCount;
					}
					else if (tablePlacements.mLimitCount == 0 && tablePlacements.mObjectList.Count > 0)
					{
						int totalCount = 0;
						int retrievedCount = 0;
						foreach(KeyValuePair<int, int> val in tablePlacements.mObjectList)
						{
							totalCount += val.Value;
							List<SCGameObject> usedGameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)val.Key);
							retrievedCount += usedGameObjects.Count;
						}

						goalInfo.mGoalTarget = totalCount;
						goalInfo.mGoalAchieved = retrievedCount;
					}

					// Completion is achieved >= target, so counts above the target still complete
					// the goal.
					goalInfo.mIsGoalComplete = (goalInfo.mGoalAchieved >= goalInfo.mGoalTarget) ? true : false;
					mGoalList.Add(goalInfo);
				}
				#endregion

				#region Appliance Additions goal
				// The appliance goal reuses the tablePlacements variable for a different rule. It
				// counts appliance subtypes 1 and 5 together, and only objects whose state, cast
				// to int, is 2 or higher. No starUpState baseline is subtracted here.
				tablePlacements = starRating.GetApplianceAdditions();
				if (tablePlacements.mLimitCount > 0 || tablePlacements.mObjectList.Count > 0)
				{
					SCStarGoalInfo goalInfo = new SCStarGoalInfo();
					goalInfo.mGoalString = "SC_STAR_GOAL_APPLIANCE_ADDITION";
					goalInfo.mGoalIconPath = "assets/images/ui_graphics/gameplay_scene/appliance_n.png";
					goalInfo.mGoalIsDecor = false;
					goalInfo.mGoalSpecialString = string.Empty;
					goalInfo.mGoalIndex = tablePlacements.mListIndex;

					if (tablePlacements.mLimitCount > 0 && tablePlacements.mObjectList.Count == 0)
					{
						int goalAchieved = 0;
						List<SCGameObject> gameObjectsOnScene = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeAppliance, 1);
						List<SCGameObject> doodadAppliances = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeAppliance, 5);
						gameObjectsOnScene.AddRange(doodadAppliances);
						foreach (SCGameObject gameObject in gameObjectsOnScene)
						{
							if ((int)gameObject.GetObjectState() >= 2)
							{
								goalAchieved++;
							}
						}

						goalInfo.mGoalTarget = tablePlacements.mLimitCount;
						goalInfo.mGoalAchieved = goalAchieved;
					}
					else if (tablePlacements.mLimitCount == 0 && tablePlacements.mObjectList.Count > 0)
					{
						int totalCount = 0;
						int retrievedCount = 0;
						// Same object-list sum as the table goal, except that each object must
						// also be in state 2 or above to count.
						foreach(KeyValuePair<int, int> val in tablePlacements.mObjectList)
						{
							totalCount += val.Value;
							List<SCGameObject> usedGameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)val.Key);
							foreach (SCGameObject gameObject in usedGameObjects)
							{
								if ((int)gameObject.GetObjectState() >= 2)
								{
									retrievedCount++;
								}
							}
						}

						goalInfo.mGoalTarget = totalCount;
						goalInfo.mGoalAchieved = retrievedCount;
					}
					goalInfo.mIsGoalComplete = (goalInfo.mGoalAchieved >= goalInfo.mGoalTarget) ? true : false;
					mGoalList.Add(goalInfo);
				}
				#endregion

				#region Restaurant Decoration Placements goal
				// Decoration goals have a third mode, in which mLimitPoint asks for total decor
				// points instead of an item count. When both mLimitCount and mLimitPoint are
				// positive, the count branch wins.
				tablePlacements = starRating.GetDecoPlacements(SCDecoTypes.eSCDecoTypeRestaurent);
				if (tablePlacements.mLimitCount > 0 || tablePlacements.mObjectList.Count > 0 || tablePlacements.mLimitPoint > 0)
				{
					SCStarGoalInfo goalInfo = new SCStarGoalInfo();
					goalInfo.mGoalString = "SC_STAR_GOAL_REST_DECOR_PLACE";
					goalInfo.mGoalIconPath = "assets/images/ui_graphics/gameplay_scene/restaurant_n.png";
					goalInfo.mGoalIsDecor = false;
					goalInfo.mGoalSpecialString = string.Empty;
					goalInfo.mGoalIndex = tablePlacements.mListIndex;

					// Count or point mode applies only while the object list is empty. An object
					// list combined with either limit leaves target and achieved untouched.
					if (tablePlacements.mLimitCount > 0 || tablePlacements.mLimitPoint > 0)
					{
						if (tablePlacements.mObjectList.Count == 0)
						{
							// Placed restaurant decorations are gathered from eight decorative
							// subtypes and filtered to purchased items. The entity list below
							// covers entities of ten subtypes unlocked up to the current level and
							// is used to add items held in stock.
							List<SCGameObject> gameObjectsOnScene = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 10);
							List<SCGameObject> doodadDecorations = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 22);
							gameObjectsOnScene.AddRange(doodadDecorations);
							doodadDecorations = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 12);
							gameObjectsOnScene.AddRange(doodadDecorations);
							doodadDecorations = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 9);
							gameObjectsOnScene.AddRange(doodadDecorations);
							doodadDecorations = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 8);
							gameObjectsOnScene.AddRange(doodadDecorations);
							doodadDecorations = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 1);
							gameObjectsOnScene.AddRange(doodadDecorations);
							doodadDecorations = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 4);
							gameObjectsOnScene.AddRange(doodadDecorations);
							doodadDecorations = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 5);
							gameObjectsOnScene.AddRange(doodadDecorations);
							SCGameObjectManager.Instance.RemoveNonPurchasedItems(ref gameObjectsOnScene);

							List<SCGameEntity> decoList = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 10, currentLevelNumber);
							List<SCGameEntity> doodadDecoList = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 22, currentLevelNumber);
							decoList.AddRange(doodadDecoList);
							doodadDecoList = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 12, currentLevelNumber);
							decoList.AddRange(doodadDecoList);
							doodadDecoList = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 9, currentLevelNumber);
							decoList.AddRange(doodadDecoList);
							doodadDecoList = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 8, currentLevelNumber);
							decoList.AddRange(doodadDecoList);
							doodadDecoList = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 4, currentLevelNumber);
							decoList.AddRange(doodadDecoList);
							doodadDecoList = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 5, currentLevelNumber);
							decoList.AddRange(doodadDecoList);
							doodadDecoList = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 3, currentLevelNumber);
							decoList.AddRange(doodadDecoList);
							doodadDecoList = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 2, currentLevelNumber);
							decoList.AddRange(doodadDecoList);
							doodadDecoList = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 1, currentLevelNumber);
							decoList.AddRange(doodadDecoList);

							// Count mode totals the placed items, the stock of each unlocked
							// entity, and every count in the base wall and floor pattern lists
							// read with argument 0. It then subtracts mInstalledRestDecoCount.
							if (tablePlacements.mLimitCount > 0)
							{
								goalInfo.mGoalTarget = tablePlacements.mLimitCount;

								int goalAchieved = gameObjectsOnScene.Count;
								foreach (SCGameEntity decoEntity in decoList)
								{
									if (decoEntity != null)
									{
										goalAchieved += SCGameStateManager.Instance.GetCountInStock((int)decoEntity.GetEntityID());
									}
								}

								Dictionary<int, int> wallPatternList = SCWallManager.Instance.GetBasePatterenList(0);
								foreach (KeyValuePair<int,int> pattern in wallPatternList)
								{
									goalAchieved += pattern.Value;
								}

								Dictionary<int, int> floorPatternList = SCFloorManager.Instance.GetBasePatterenList(0);
								foreach (KeyValuePair<int,int> pattern in floorPatternList)
								{
									goalAchieved += pattern.Value;
								}
								goalInfo.mGoalAchieved = goalAchieved - starUpState.mInstalledRestDecoCount;
							}
							else if (tablePlacements.mLimitPoint > 0)
							{
								int decorPoints = 0;
								foreach (SCGameObject decorEntity in gameObjectsOnScene)
								{
									decorPoints += decorEntity.GetGameEntityRef().GetDecorPoint();
								}

								foreach (SCGameEntity decoEntity in decoList)
								{
									if (decoEntity != null)
									{
										decorPoints += (SCGameStateManager.Instance.GetCountInStock((int)decoEntity.GetEntityID()) * decoEntity.GetDecorPoint());
									}
								}

								Dictionary<int, int> wallPatternList = SCWallManager.Instance.GetBasePatterenList(0);
								foreach (KeyValuePair<int,int> pattern in wallPatternList)
								{
									SCGameEntity patternEntity = SCGameEntityManager.Instance.GetGameEntity((uint)pattern.Key);
									// Pattern keys without a matching entity add no points,
									// whereas count mode adds their counts regardless.
									if (patternEntity != null)
									{
										decorPoints += pattern.Value * patternEntity.GetDecorPoint();
									}
								}

								Dictionary<int, int> floorPatternList = SCFloorManager.Instance.GetBasePatterenList(0);
								foreach (KeyValuePair<int,int> pattern in floorPatternList)
								{
									SCGameEntity patternEntity = SCGameEntityManager.Instance.GetGameEntity((uint)pattern.Key);
									if (patternEntity != null)
									{
										decorPoints += pattern.Value * patternEntity.GetDecorPoint();
									}
								}

								// Each board adds its stock times its points. The board whose id
								// equals the first entry of GetRestaurantBoardGameObjectsList adds
								// its points once more.
								List<SCGameEntityId> boardIds = SCGameEntityManager.Instance.GetRestaurantBoardIdList();
								foreach (SCGameEntityId entityId in boardIds)
								{
									SCGameEntity boardEntity = SCGameEntityManager.Instance.GetGameEntity((uint)entityId);

									if (boardEntity != null)
									{
										decorPoints += (SCGameStateManager.Instance.GetCountInStock((int)boardEntity.GetEntityID()) * boardEntity.GetDecorPoint());

										List<uint> boardList = SCGameEntityManager.Instance.GetRestaurantBoardGameObjectsList();
										if (boardList[0] == boardEntity.GetEntityID())
										{
											decorPoints += boardEntity.GetDecorPoint();
										}
									}
								}

								goalInfo.mGoalTarget = tablePlacements.mLimitPoint;
								goalInfo.mGoalAchieved = decorPoints - starUpState.mInstalledRestDecoCount;
								// Switches to the _VAL text key and sets mGoalIsDecor, which makes
								// ListItemAtIndex show the decor badge while the goal is
								// incomplete.
								goalInfo.mGoalString = "SC_STAR_GOAL_REST_DECOR_PLACE_VAL";
								goalInfo.mGoalIsDecor = true;
							}
						}
					}
					else if (tablePlacements.mLimitCount == 0 && tablePlacements.mObjectList.Count > 0 && tablePlacements.mLimitPoint == 0)
					{
						int totalCount = 0;
						int retrievedCount = 0;
						foreach(KeyValuePair<int, int> val in tablePlacements.mObjectList)
						{
							totalCount += val.Value;
							List<SCGameObject> usedGameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)val.Key);
							retrievedCount += usedGameObjects.Count;
						}

						goalInfo.mGoalTarget = totalCount;
						goalInfo.mGoalAchieved = retrievedCount;
					}

					goalInfo.mIsGoalComplete = (goalInfo.mGoalAchieved >= goalInfo.mGoalTarget) ? true : false;
					mGoalList.Add(goalInfo);
				}
				#endregion

				#region Kitchen Decoration Placements goal
				// Kitchen version of the restaurant goal. It gathers placed items from scene
				// subtypes 18, 20, 19, 21, 17 and 15, and its entity list adds subtypes 16 and 14.
				// Pattern lists are read with argument 1 and mInstalledKitcDecoCount is the
				// baseline. Unlike the restaurant point mode, no board points are added.
				tablePlacements = starRating.GetDecoPlacements(SCDecoTypes.eSCDecoTypeKitchen);
				if (tablePlacements.mLimitCount > 0 || tablePlacements.mObjectList.Count > 0 || tablePlacements.mLimitPoint > 0)
				{
					SCStarGoalInfo goalInfo = new SCStarGoalInfo();
					goalInfo.mGoalString = "SC_STAR_GOAL_KITCHEN_DECOR_PLACE";
					goalInfo.mGoalIconPath = "assets/images/ui_graphics/gameplay_scene/kitchen_n.png";
					goalInfo.mGoalIsDecor = false;
					goalInfo.mGoalSpecialString = string.Empty;
					goalInfo.mGoalIndex = tablePlacements.mListIndex;

					if (tablePlacements.mLimitCount > 0 || tablePlacements.mLimitPoint > 0)
					{
						if (tablePlacements.mObjectList.Count == 0)
						{
							List<SCGameObject> gameObjectsOnScene = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 18);
							List<SCGameObject> doodadDecorations = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 20);
							gameObjectsOnScene.AddRange(doodadDecorations);
							doodadDecorations = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 19);
							gameObjectsOnScene.AddRange(doodadDecorations);
							doodadDecorations = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 21);
							gameObjectsOnScene.AddRange(doodadDecorations);
							doodadDecorations = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 17);
							gameObjectsOnScene.AddRange(doodadDecorations);
							doodadDecorations = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 15);
							gameObjectsOnScene.AddRange(doodadDecorations);
							SCGameObjectManager.Instance.RemoveNonPurchasedItems(ref gameObjectsOnScene);

							List<SCGameEntity> decoList = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 18, currentLevelNumber);
							List<SCGameEntity> doodadDecoList = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 20, currentLevelNumber);
							decoList.AddRange(doodadDecoList);
							doodadDecoList = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 19, currentLevelNumber);
							decoList.AddRange(doodadDecoList);
							doodadDecoList = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 21, currentLevelNumber);
							decoList.AddRange(doodadDecoList);
							doodadDecoList = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 17, currentLevelNumber);
							decoList.AddRange(doodadDecoList);
							doodadDecoList = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 15, currentLevelNumber);
							decoList.AddRange(doodadDecoList);
							doodadDecoList = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 16, currentLevelNumber);
							decoList.AddRange(doodadDecoList);
							doodadDecoList = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 14, currentLevelNumber);
							decoList.AddRange(doodadDecoList);

							if (tablePlacements.mLimitCount > 0)
							{
								goalInfo.mGoalTarget = tablePlacements.mLimitCount;
								int goalAchieved = gameObjectsOnScene.Count;
								foreach (SCGameEntity decoEntity in decoList)
								{
									if (decoEntity != null)
									{
										goalAchieved += SCGameStateManager.Instance.GetCountInStock((int)decoEntity.GetEntityID());
									}
								}

								Dictionary<int, int> wallPatternList = SCWallManager.Instance.GetBasePatterenList(1);
								foreach (KeyValuePair<int,int> pattern in wallPatternList)
								{
									goalAchieved += pattern.Value;
								}

								Dictionary<int, int> floorPatternList = SCFloorManager.Instance.GetBasePatterenList(1);
								foreach (KeyValuePair<int,int> pattern in floorPatternList)
								{
									goalAchieved += pattern.Value;
								}
								goalInfo.mGoalAchieved = goalAchieved - starUpState.mInstalledKitcDecoCount;
							}
							else if (tablePlacements.mLimitPoint > 0)
							{
								int decorPoints = 0;
								foreach (SCGameObject decorEntity in gameObjectsOnScene)
								{
									decorPoints += decorEntity.GetGameEntityRef().GetDecorPoint();
								}

								foreach (SCGameEntity decoEntity in decoList)
								{
									if (decoEntity != null)
									{
										decorPoints += (SCGameStateManager.Instance.GetCountInStock((int)decoEntity.GetEntityID()) * decoEntity.GetDecorPoint());
									}
								}

								Dictionary<int, int> wallPatternList = SCWallManager.Instance.GetBasePatterenList(1);
								foreach (KeyValuePair<int,int> pattern in wallPatternList)
								{
									SCGameEntity patternEntity = SCGameEntityManager.Instance.GetGameEntity((uint)pattern.Key);
									if (patternEntity != null)
									{
										decorPoints += pattern.Value * patternEntity.GetDecorPoint();
									}
								}

								Dictionary<int, int> floorPatternList = SCFloorManager.Instance.GetBasePatterenList(1);
								foreach (KeyValuePair<int,int> pattern in floorPatternList)
								{
									SCGameEntity patternEntity = SCGameEntityManager.Instance.GetGameEntity((uint)pattern.Key);
									if (patternEntity != null)
									{
										decorPoints += pattern.Value * patternEntity.GetDecorPoint();
									}
								}

								goalInfo.mGoalTarget = tablePlacements.mLimitPoint;
								goalInfo.mGoalAchieved = decorPoints - starUpState.mInstalledKitcDecoCount;
								goalInfo.mGoalString = "SC_STAR_GOAL_KITCHEN_DECOR_PLACE_VAL";
								goalInfo.mGoalIsDecor = true;
							}
						}
					}
					else if (tablePlacements.mLimitCount == 0 && tablePlacements.mObjectList.Count > 0 && tablePlacements.mLimitPoint == 0)
					{
						int totalCount = 0;
						int retrievedCount = 0;
						foreach(KeyValuePair<int, int> val in tablePlacements.mObjectList)
						{
							totalCount += val.Value;
							List<SCGameObject> usedGameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)val.Key);
							retrievedCount += usedGameObjects.Count;
						}

						goalInfo.mGoalTarget = totalCount;
						goalInfo.mGoalAchieved = retrievedCount;
					}

					goalInfo.mIsGoalComplete = (goalInfo.mGoalAchieved >= goalInfo.mGoalTarget) ? true : false;
					mGoalList.Add(goalInfo);
				}
				#endregion

				#region Farm Decoration Placements goal
				// Farm version of the decoration goal. It uses subtypes 11 and 24 only, adds no
				// wall or floor patterns in either mode, and takes mInstalledFarmDecoCount as the
				// baseline.
				tablePlacements = starRating.GetDecoPlacements(SCDecoTypes.eSCDecoTypeFarm);
				if (tablePlacements.mLimitCount > 0 || tablePlacements.mObjectList.Count > 0 || tablePlacements.mLimitPoint > 0)
				{
					SCStarGoalInfo goalInfo = new SCStarGoalInfo();
					goalInfo.mGoalString = "SC_STAR_GOAL_FARM_DECOR_PLACE";
					goalInfo.mGoalIconPath = "assets/images/ui_graphics/gameplay_scene/backyard_n.png";
					goalInfo.mGoalIsDecor = false;
					goalInfo.mGoalSpecialString = string.Empty;
					goalInfo.mGoalIndex = tablePlacements.mListIndex;

					if (tablePlacements.mLimitCount > 0 || tablePlacements.mLimitPoint > 0)
					{
						if (tablePlacements.mObjectList.Count == 0)
						{
							List<SCGameObject> gameObjectsOnScene = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 11);
							List<SCGameObject> doodadDecorations = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 24);
							gameObjectsOnScene.AddRange(doodadDecorations);
							SCGameObjectManager.Instance.RemoveNonPurchasedItems(ref gameObjectsOnScene);

							List<SCGameEntity> decoList = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 11, currentLevelNumber);
							List<SCGameEntity> doodadDecoList = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 24, currentLevelNumber);
							decoList.AddRange(doodadDecoList);

							if (tablePlacements.mLimitCount > 0)
							{
								goalInfo.mGoalTarget = tablePlacements.mLimitCount;
								int goalAchieved = gameObjectsOnScene.Count;
								foreach (SCGameEntity decoEntity in decoList)
								{
									if (decoEntity != null)
									{
										goalAchieved += SCGameStateManager.Instance.GetCountInStock((int)decoEntity.GetEntityID());
									}
								}
								goalInfo.mGoalAchieved = goalAchieved - starUpState.mInstalledFarmDecoCount;
							}
							else if (tablePlacements.mLimitPoint > 0)
							{
								int decorPoints = 0;
								foreach (SCGameObject decorEntity in gameObjectsOnScene)
								{
									decorPoints += decorEntity.GetGameEntityRef().GetDecorPoint();
								}

								foreach (SCGameEntity decoEntity in decoList)
								{
									if (decoEntity != null)
									{
										decorPoints += (SCGameStateManager.Instance.GetCountInStock((int)decoEntity.GetEntityID()) * decoEntity.GetDecorPoint());
									}
								}

								goalInfo.mGoalTarget = tablePlacements.mLimitPoint;
								goalInfo.mGoalAchieved = decorPoints - starUpState.mInstalledFarmDecoCount;
								goalInfo.mGoalString = "SC_STAR_GOAL_FARM_DECOR_PLACE_VAL";
								goalInfo.mGoalIsDecor = true;
							}
						}
					}
					else if (tablePlacements.mLimitCount == 0 && tablePlacements.mObjectList.Count > 0 && tablePlacements.mLimitPoint == 0)
					{
						int totalCount = 0;
						int retrievedCount = 0;
						foreach(KeyValuePair<int, int> val in tablePlacements.mObjectList)
						{
							totalCount += val.Value;
							List<SCGameObject> usedGameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)val.Key);
							retrievedCount += usedGameObjects.Count;
						}

						goalInfo.mGoalTarget = totalCount;
						goalInfo.mGoalAchieved = retrievedCount;
					}

					goalInfo.mIsGoalComplete = (goalInfo.mGoalAchieved >= goalInfo.mGoalTarget) ? true : false;
					mGoalList.Add(goalInfo);
				}
				#endregion

				#region Garden Decoration Placements goal
				tablePlacements = starRating.GetDecoPlacements(SCDecoTypes.eSCDecoTypeGarden);
				if (tablePlacements.mLimitCount > 0 || tablePlacements.mObjectList.Count > 0 || tablePlacements.mLimitPoint > 0)
				{
					SCStarGoalInfo goalInfo = new SCStarGoalInfo();
					goalInfo.mGoalString = "SC_STAR_GOAL_GARDEN_DECOR_PLACE";
					goalInfo.mGoalIconPath = "assets/images/ui_graphics/gameplay_scene/garden_restaurant_n.png";
					goalInfo.mGoalIsDecor = false;
					goalInfo.mGoalSpecialString = string.Empty;
					goalInfo.mGoalIndex = tablePlacements.mListIndex;

					// get the level in which garden restaurant was unlocked
					int gardenUnlockedRestaurantLevel = SCGameStateManager.Instance.GetGardenRestaurantContructedLevel() - 1;

					// if the user is in a later level from when we unlocked the garden restaurant, then that would be the best possible guarantor for when the garden decorations were placed
					int currentLevelEquivalent = currentLevelNumber - gardenUnlockedRestaurantLevel;
					// Garden stock entities are looked up at a level relative to when the garden
					// was built. Built at level 12 and now at level 15 gives 12 - 1 = 11 and 15 -
					// 11 = 4, so only entities unlocked up to level 4 count. Placed objects are
					// not filtered by level.
					if (tablePlacements.mLimitCount > 0 || tablePlacements.mLimitPoint > 0)
					{
						if (tablePlacements.mObjectList.Count == 0)
						{
							List<SCGameObject> gameObjectsOnScene = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 29);
							List<SCGameObject> doodadDecorations = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 31);
							gameObjectsOnScene.AddRange(doodadDecorations);
							doodadDecorations = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 30);
							gameObjectsOnScene.AddRange(doodadDecorations);
							doodadDecorations = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 28);
							gameObjectsOnScene.AddRange(doodadDecorations);
							doodadDecorations = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 26);
							gameObjectsOnScene.AddRange(doodadDecorations);
							doodadDecorations = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 32);
							gameObjectsOnScene.AddRange(doodadDecorations);
							doodadDecorations = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 34);
							gameObjectsOnScene.AddRange(doodadDecorations);
							SCGameObjectManager.Instance.RemoveNonPurchasedItems(ref gameObjectsOnScene);

							List<SCGameEntity> decoList = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 29, currentLevelEquivalent);
							List<SCGameEntity> doodadDecoList = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 31, currentLevelEquivalent);
							decoList.AddRange(doodadDecoList);
							doodadDecoList = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 30, currentLevelEquivalent);
							decoList.AddRange(doodadDecoList);
							doodadDecoList = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 28, currentLevelEquivalent);
							decoList.AddRange(doodadDecoList);
							doodadDecoList = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 26, currentLevelEquivalent);
							decoList.AddRange(doodadDecoList);
							doodadDecoList = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 32, currentLevelEquivalent);
							decoList.AddRange(doodadDecoList);
							doodadDecoList = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 27, currentLevelEquivalent);
							decoList.AddRange(doodadDecoList);
							doodadDecoList = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 25, currentLevelEquivalent);
							decoList.AddRange(doodadDecoList);
							doodadDecoList = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 34, currentLevelEquivalent);
							decoList.AddRange(doodadDecoList);

							if (tablePlacements.mLimitCount > 0)
							{
								goalInfo.mGoalTarget = tablePlacements.mLimitCount;
								int goalAchieved = gameObjectsOnScene.Count;
								foreach (SCGameEntity decoEntity in decoList)
								{
									if (decoEntity != null)
									{
										goalAchieved += SCGameStateManager.Instance.GetCountInStock((int)decoEntity.GetEntityID());
									}
								}

								// Garden pattern lists are read with argument 2, and both modes
								// subtract mInstalledGardenDecoCount.
								Dictionary<int, int> wallPatternList = SCWallManager.Instance.GetBasePatterenList(2);
								foreach (KeyValuePair<int,int> pattern in wallPatternList)
								{
									goalAchieved += pattern.Value;
								}

								Dictionary<int, int> floorPatternList = SCFloorManager.Instance.GetBasePatterenList(2);
								foreach (KeyValuePair<int,int> pattern in floorPatternList)
								{
									goalAchieved += pattern.Value;
								}
								goalInfo.mGoalAchieved = goalAchieved - starUpState.mInstalledGardenDecoCount;
							}
							else if (tablePlacements.mLimitPoint > 0)
							{
								int decorPoints = 0;
								foreach (SCGameObject decorEntity in gameObjectsOnScene)
								{
									decorPoints += decorEntity.GetGameEntityRef().GetDecorPoint();
								}

								foreach (SCGameEntity decoEntity in decoList)
								{
									if (decoEntity != null)
									{
										decorPoints += (SCGameStateManager.Instance.GetCountInStock((int)decoEntity.GetEntityID()) * decoEntity.GetDecorPoint());
									}
								}

								Dictionary<int, int> wallPatternList = SCWallManager.Instance.GetBasePatterenList(2);
								foreach (KeyValuePair<int,int> pattern in wallPatternList)
								{
									SCGameEntity patternEntity = SCGameEntityManager.Instance.GetGameEntity((uint)pattern.Key);
									if (patternEntity != null)
									{
										decorPoints += pattern.Value * patternEntity.GetDecorPoint();
									}
								}

								Dictionary<int, int> floorPatternList = SCFloorManager.Instance.GetBasePatterenList(2);
								foreach (KeyValuePair<int,int> pattern in floorPatternList)
								{
									SCGameEntity patternEntity = SCGameEntityManager.Instance.GetGameEntity((uint)pattern.Key);
									if (patternEntity != null)
									{
										decorPoints += pattern.Value * patternEntity.GetDecorPoint();
									}
								}

								goalInfo.mGoalTarget = tablePlacements.mLimitPoint;
								goalInfo.mGoalAchieved = decorPoints - starUpState.mInstalledGardenDecoCount;
								goalInfo.mGoalString = "SC_STAR_GOAL_GARDEN_DECOR_PLACE_VAL";
								goalInfo.mGoalIsDecor = true;

								// In point mode only, a garden construction level of 1 or less,
								// which makes gardenUnlockedRestaurantLevel 0 or below, forces
								// achieved to 0. Count mode has no such check.
								if (gardenUnlockedRestaurantLevel <= 0)
								{
									goalInfo.mGoalAchieved = 0;
								}
							}
						}
					}
					else if (tablePlacements.mLimitCount == 0 && tablePlacements.mObjectList.Count > 0 && tablePlacements.mLimitPoint == 0)
					{
						int totalCount = 0;
						int retrievedCount = 0;
						foreach(KeyValuePair<int, int> val in tablePlacements.mObjectList)
						{
							totalCount += val.Value;
							List<SCGameObject> usedGameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)val.Key);
							retrievedCount += usedGameObjects.Count;
						}

						goalInfo.mGoalTarget = totalCount;
						goalInfo.mGoalAchieved = retrievedCount;
					}

					goalInfo.mIsGoalComplete = (goalInfo.mGoalAchieved >= goalInfo.mGoalTarget) ? true : false;
					mGoalList.Add(goalInfo);
				}
				#endregion

				#region Staff Hires goal
				tablePlacements = starRating.GetStaffHires();
				if (tablePlacements.mLimitCount > 0 || tablePlacements.mObjectList.Count > 0)
				{
					SCStarGoalInfo goalInfo = new SCStarGoalInfo();
					goalInfo.mGoalString = "SC_STAR_GOAL_STAFF_HIRE";
					goalInfo.mGoalIconPath = "assets/images/ui_graphics/gameplay_scene/chef_n.png";
					goalInfo.mGoalIsDecor = false;
					goalInfo.mGoalSpecialString = string.Empty;
					goalInfo.mGoalIndex = tablePlacements.mListIndex;

					if (tablePlacements.mLimitCount > 0 && tablePlacements.mObjectList.Count == 0)
					{
						// The staff goal counts actor subtypes 4 and 3 together, minus
						// mHiredCheffCount.
						List<SCGameObject> chefList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeActor, 4);
						List<SCGameObject> executiveChefList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeActor, 3);
						chefList.AddRange(executiveChefList);
						goalInfo.mGoalTarget = tablePlacements.mLimitCount;
						goalInfo.mGoalAchieved = chefList.Count - starUpState.mHiredCheffCount;
					}
					else if (tablePlacements.mLimitCount == 0 && tablePlacements.mObjectList.Count > 0)
					{
						int totalCount = 0;
						int retrievedCount = 0;
						foreach(KeyValuePair<int, int> val in tablePlacements.mObjectList)
						{
							totalCount += val.Value;
							List<SCGameObject> usedGameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)val.Key);
							retrievedCount += usedGameObjects.Count;
						}

						goalInfo.mGoalTarget = totalCount;
						goalInfo.mGoalAchieved = retrievedCount;
					}

					goalInfo.mIsGoalComplete = (goalInfo.mGoalAchieved >= goalInfo.mGoalTarget) ? true : false;
					mGoalList.Add(goalInfo);
				}
				#endregion

				#region Plot Constructions goal
				tablePlacements = starRating.GetPlotConstructions();
				if (tablePlacements.mLimitCount > 0 || tablePlacements.mObjectList.Count > 0)
				{
					SCStarGoalInfo goalInfo = new SCStarGoalInfo();
					goalInfo.mGoalString = "SC_STAR_GOAL_PLOT_CONSTRUCT";
					goalInfo.mGoalIconPath = "assets/images/ui_graphics/gameplay_scene/plot_n.png";
					goalInfo.mGoalIsDecor = false;
					goalInfo.mGoalSpecialString = string.Empty;
					goalInfo.mGoalIndex = tablePlacements.mListIndex;

					if (tablePlacements.mLimitCount > 0 && tablePlacements.mObjectList.Count == 0)
					{
						// The unlocked terrain group list is sorted in place before counting. The
						// Contains checks below do not depend on that order.
						List<int> unlockedTerrainPlotNumber = SCTerrainUnlockManager.Instance.GetUnlockedTerrainGroup();
						unlockedTerrainPlotNumber.Sort();
						unlockedTerrainPlotNumber.Distinct().ToList();

						// lastUtilityCount starts at 1 and gains one for every
						// utility-construction object key, in every star rating from the maximum
						// down to 1, that is also an unlocked terrain group. That total is then
						// taken out of the plot count.
						int lastUtilityCount = 1;
						int maxRatingSystem = SCStarRatingConfigManager.Instance().GetMaxStarRating();
						SCStarRating tempStarRating = SCStarRatingConfigManager.Instance().GetStarRatingDetails((uint)maxRatingSystem);
						// The loop handles the maximum rating first, then each lower one. It stops
						// after rating 1, since rating 0 fails maxRatingSystem > 0, or earlier if
						// a rating's details come back null.
						do
						{
							List<SCPlacementRule> constructionList = tempStarRating.GetUtitilityConstructions();
							for (int i = 0; i < constructionList.Count; i++)
							{
								SCPlacementRule placementRule = constructionList[i];
								Dictionary<int, int> objList = placementRule.mObjectList;
								foreach(KeyValuePair<int, int> val in objList)
								{
									if (unlockedTerrainPlotNumber.Contains(val.Key))
									{
										lastUtilityCount++;
									}
								}
							}

							// check with the star rating above the current
							maxRatingSystem--;
							tempStarRating = SCStarRatingConfigManager.Instance().GetStarRatingDetails((uint)maxRatingSystem);

							// check for the total utilties constructed so far
						} while (maxRatingSystem > 0 && tempStarRating != null);

						goalInfo.mGoalTarget = tablePlacements.mLimitCount;
						// Example: 10 unlocked groups, 3 recorded in mUnlockedTerrainPlotsCount
						// and 2 utility matches (so lastUtilityCount is 3) give 10 - 3 - 3 = 4.
						goalInfo.mGoalAchieved = unlockedTerrainPlotNumber.Count - starUpState.mUnlockedTerrainPlotsCount - lastUtilityCount;
					}
					else if (tablePlacements.mLimitCount == 0 && tablePlacements.mObjectList.Count > 0)
					{
						int totalCount = 0;
						int retrievedCount = 0;
						foreach(KeyValuePair<int, int> val in tablePlacements.mObjectList)
						{
							totalCount += val.Value;
							// Each listed terrain group adds its quantity to the target and adds 1
							// to achieved when it is unlocked.
							bool isTerrainUnlocked = SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(val.Key);
							retrievedCount += isTerrainUnlocked ? 1 : 0;
						}

						goalInfo.mGoalTarget = totalCount;
						goalInfo.mGoalAchieved = retrievedCount;
					}

					goalInfo.mIsGoalComplete = (goalInfo.mGoalAchieved >= goalInfo.mGoalTarget) ? true : false;
					mGoalList.Add(goalInfo);
				}
				#endregion

				#region Utilities Constructions goal
				// One goal per utility-construction rule of this rating. mLimitPoint is read as an
				// entity id here. That entity's name becomes mGoalSpecialString, which
				// ListItemAtIndex formats into the goal text, and its image name completes the
				// icon path.
				List<SCPlacementRule> utilConstructList = starRating.GetUtitilityConstructions();
				for (int i = 0; i < utilConstructList.Count; i++)
				{
					tablePlacements = utilConstructList[i];
					if (tablePlacements.mLimitCount > 0 || tablePlacements.mObjectList.Count > 0)
					{
						SCStarGoalInfo goalInfo = new SCStarGoalInfo();
						goalInfo.mGoalString = "SC_STAR_GOAL_UTILITY_CONSTRUCT";
						// The icon path starts as a folder prefix; the entity's first image name
						// plus _n.png is appended below.
						goalInfo.mGoalIconPath = "assets/images/ui_graphics/gameplay_scene/";
						goalInfo.mGoalIsDecor = false;
						goalInfo.mGoalSpecialString = string.Empty;
						goalInfo.mGoalIndex = tablePlacements.mListIndex;

						if (tablePlacements.mLimitCount > 0 && tablePlacements.mObjectList.Count == 0)
						{
						}
						else if (tablePlacements.mLimitCount == 0 && tablePlacements.mObjectList.Count > 0)
						{
							int totalCount = 0;
							int retrievedCount = 0;
							foreach(KeyValuePair<int, int> val in tablePlacements.mObjectList)
							{
								totalCount += val.Value;
								bool isTerrainUnlocked = SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(val.Key);
								retrievedCount += isTerrainUnlocked ? 1 : 0;
							}

							goalInfo.mGoalTarget = totalCount;
							goalInfo.mGoalAchieved = retrievedCount;
						}

						goalInfo.mIsGoalComplete = (goalInfo.mGoalAchieved >= goalInfo.mGoalTarget) ? true : false;
						// When the entity is missing, the icon path is emptied. ListItemAtIndex
						// then leaves the row's image as the prefab had it.
						SCGameEntity utilEntity = SCGameEntityManager.Instance.GetGameEntity((uint)tablePlacements.mLimitPoint);
						if (utilEntity != null)
						{
							goalInfo.mGoalSpecialString = utilEntity.GetEntityName();
							goalInfo.mGoalIconPath += utilEntity.GetImageName(0) + "_n.png";
						}
						else
						{
							goalInfo.mGoalIconPath = string.Empty;
						}
						mGoalList.Add(goalInfo);
					}
				}
				#endregion

				#region Friend additions goal
				// The friend goal uses the singular key when exactly one friend is needed.
				// Progress is mAddedFriendCount as stored, with no baseline subtracted.
				int friendAdditions = starRating.GetFriendAdditions();
				if (friendAdditions > 0)
				{
					SCStarGoalInfo goalInfo = new SCStarGoalInfo();
					goalInfo.mGoalString = (friendAdditions == 1) ? "SC_STAR_GOAL_FRIEND_ADD_SNGL" : "SC_STAR_GOAL_FRIEND_ADD";
					goalInfo.mGoalIconPath = "assets/images/ui_graphics/gameplay_scene/invite_chef_n.png";
					goalInfo.mGoalIsDecor = false;
					goalInfo.mGoalSpecialString = string.Empty;
					goalInfo.mGoalIndex = starRating.GetFriendAdditionsIndex();

					goalInfo.mGoalTarget = friendAdditions;
					goalInfo.mGoalAchieved = starUpState.mAddedFriendCount;
					goalInfo.mIsGoalComplete = (goalInfo.mGoalAchieved >= goalInfo.mGoalTarget) ? true : false;
					mGoalList.Add(goalInfo);
				}
				#endregion
			}

			// load reward decorations
			SCStarRating nextStarRating = SCStarRatingConfigManager.Instance().GetStarRatingDetails((uint)(inStarLevel+1));
			// The reward panel shows what reaching inStarLevel + 1 unlocks. When that rating has
			// no details, the panel keeps the state SetupScene gave it.
			if (nextStarRating != null)
			{
				m_Goal.m_RewardDecor.SetColor(SCDefaults.SC_CLEAR_COLOR);
				m_Goal.m_RewardUtilUnlockText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("UNLOCK", string.Empty));
				mPromoteToText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("SC_PROMOTE_TO", string.Empty));

				// The decoration reward's texture loads through FillItemForElement, and the
				// callback records each loaded texture name in mLoadedTextureNames once. Without
				// an unlocked decoration, its label is hidden.
				SCGameEntity unlockedItem = SCGameEntityManager.Instance.GetGameEntity(nextStarRating.GetUnlockedDecoItemID());
				if (unlockedItem != null)
				{
					SCGameObjectManager.Instance.FillItemForElement(m_Goal.m_RewardDecor.GetComponent<Image>(), unlockedItem.GetEntityType(), (int)unlockedItem.GetEntityID(), true, 
						(Texture2D texObj) => {
							if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
							{
								mLoadedTextureNames.Add(texObj.name);
							}
						}, "gen_texture/");
					m_Goal.m_RewardDecorText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(unlockedItem.GetEntityName(), string.Empty));
				}
				else
				{
					m_Goal.m_RewardDecorText.gameObject.SetActive(false);
				}
				m_Goal.m_RewardDecorUnlockText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("UNLOCK", string.Empty));

				// Chef title icons are picked by inStarLevel, so level 0 shows the first icon and
				// level 4 the fifth. The same single-entry list feeds both the right and the left
				// designation widgets.
				List<string> chefTitleGraphicsList = new List<string>();
				chefTitleGraphicsList.Add("assets/images/ui_graphics/common/station_chef_icon.png");
				chefTitleGraphicsList.Add("assets/images/ui_graphics/common/sous_chef_icon.png");
				chefTitleGraphicsList.Add("assets/images/ui_graphics/common/head_chef_icon.png");
				chefTitleGraphicsList.Add("assets/images/ui_graphics/common/executive_chef_icon.png");
				chefTitleGraphicsList.Add("assets/images/ui_graphics/common/star_chef_icon.png");

				m_Goal.m_RewardRateValueText.SetText(string.Format("{0}", nextStarRating.GetStarRating()));
				List<string> tempList = new List<string>();
				tempList.Add(chefTitleGraphicsList[inStarLevel]);
				m_Goal.m_RewardChefDesig.SetGraphics(tempList);
				m_Goal.m_RewardChefDesig.SetLocalizedImagePath(chefTitleGraphicsList[inStarLevel]);

				m_Goal.m_RewardChefDesigLeft.SetGraphics(tempList);
				m_Goal.m_RewardUtil.SetColor(SCDefaults.SC_CLEAR_COLOR);
				m_Goal.m_RewardChefDesigLeft.SetLocalizedImagePath(chefTitleGraphicsList[inStarLevel]);

				// With a reward utility, the utility image and name are shown and the left
				// designation is hidden. Without one, the right designation is hidden, both
				// holders move to their offset holders, the promote text moves into the utility
				// label, and the left designation is shown instead.
				SCGameEntity rewardUtil = SCGameEntityManager.Instance.GetGameEntity(nextStarRating.GetUnlockedItemID());
				if (rewardUtil != null)
				{
					SCGameObjectManager.Instance.FillItemForElement(m_Goal.m_RewardUtil.GetComponent<Image>(), rewardUtil.GetEntityType(), (int)rewardUtil.GetEntityID(), true, 
					(Texture2D texObj) => {
						if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
						{
							mLoadedTextureNames.Add(texObj.name);
						}
					}, "gen_texture/");
					m_Goal.m_RewardUtilText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(rewardUtil.GetEntityName(), string.Empty));
					m_Goal.m_RewardChefDesigLeft.SetActive(false);
				}
				else
				{
					m_Goal.m_RewardChefDesig.SetActive(false);
					m_Goal.m_UtilityHolder.position = m_Goal.m_UtilityOffsetHolder.position;
					m_Goal.m_RewardUtilText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("SC_PROMOTE_TO", string.Empty));
					m_Goal.m_DecorativeHolder.position = m_Goal.m_DecorativeOffsetHolder.position;
					m_Goal.m_PromoteToText.SetActive(false);
					m_Goal.m_RewardChefDesigLeft.SetActive(true);
					// On screens other than iPad, the utility label is also moved to anchored x =
					// -124.
					if (!SCDeviceManager.Instance.IsIpad())
					{
						Vector2 tempPos = m_Goal.m_RewardUtilText.GetComponent<RectTransform>().anchoredPosition;
						tempPos.x = -124.0f;
						m_Goal.m_RewardUtilText.GetComponent<RectTransform>().anchoredPosition = tempPos;
					}
				}
			}

			// Rows are ordered by mGoalIndex. List.Sort is not stable, so goals sharing an index
			// may come out in either order.
			if (mGoalList.Count > 0)
			{
				mGoalList.Sort(SCStarGoalListSort);
			}
			// The reload happens only after mGoalList is complete and sorted, since autoload was
			// turned off in SetupScene.
			m_Goal.m_GoalList.GetComponent<ListHandler>().Reload();
			m_Goal.m_GoalList.SetActive(true);
		}

		/// <summary>
		/// Comparison used by List.Sort, ascending by mGoalIndex. Indices 3 and 1 compare as
		/// positive, so the goal with index 1 is placed first.
		/// </summary>
		public int SCStarGoalListSort(SCStarGoalInfo g1, SCStarGoalInfo g2)
		{
			return g1.mGoalIndex.CompareTo(g2.mGoalIndex);
		}
		
		/// <summary>
		/// Marks tutorial steps complete after the fact. Steps 192 and 191 are marked once recipe
		/// 7019 has been cooked, for every config except id 4. Step 201 is marked once step 134 is
		/// complete. Steps that are already complete are skipped.
		/// </summary>
		void CheckForTutorialCompletion()
		{
			if (!SCTutorialManager.Instance().IsTutorialStepCompleted(192U) && SCGameConfigManager.Instance().GetConfigId() != 4)
			{
				List<int> cookedRecipes = SCGameStateManager.Instance.GetCookedOnceRecipes();
				// bbq grill glow recipe id is 7019
				if (cookedRecipes.Contains(7019))
				{
					// burger tut
					SCTutorialManager.Instance().AddToCompletedTutorialsList(192U);
					SCTutorialManager.Instance().AddToCompletedTutorialsList(191U); // honey bbq chicken tut
				}
			}
			if (!SCTutorialManager.Instance().IsTutorialStepCompleted(201U))
			{
				// sp gifts 1st manual
				if (SCTutorialManager.Instance().IsTutorialStepCompleted(134U))
				{
					SCTutorialManager.Instance().AddToCompletedTutorialsList(201U);
				}
			}
		}

		/// <summary>
		/// Runs after the show animation. If the tutorial allows the star-up goal animation,
		/// ShowPreviousGoalTick runs after 0.5 seconds and starts the pan, tick and highlight
		/// chain. Otherwise, at star rating 0, the list only pans to the next goal. Higher ratings
		/// get neither.
		/// </summary>
		public override void DialogShowComplete(object inObject)
		{
			base.DialogShowComplete(inObject);
			// The bottom panel is already active from SetupScene; it is activated again here when
			// the tutorial handler asks for sub animation 2.
			bool canShowHorScrollAnim = SCTutorialManager.Instance().GetTutorialHandler().ShouldShowSubAnimation(2);
			if (canShowHorScrollAnim)
			{
				// for touch turotial
				m_Goal.m_BottomPanel.SetActive(true);
			}

			if (SCTutorialManager.Instance().GetTutorialHandler().CanShowStarUPGoalAnimation())
			{
				LeanTween.delayedCall(0.5f, () => {
					ShowPreviousGoalTick();
				});
			}
			else if (SCUserDetailsManager.Instance.GetStarRating() == 0U)
			{
				PanToNextGoalItem();
			}
		}

		/// <summary>
		/// The tutorial callback can veto the close by returning true. Only when it returns false
		/// is the close reported to the tutorial handler and the base close run.
		/// </summary>
		public override void CloseDialog()
		{
			bool closeDialog = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback(10076U);

			if (!closeDialog)
			{
				SCTutorialManager.Instance().GetTutorialHandler().StarUpGoalDlgCloseTappedCallback();

				base.CloseDialog();
			}
		}

		/// <summary>
		/// Skips both tutorial callbacks that CloseDialog makes and closes through the base class
		/// directly.
		/// </summary>
		public void CloseGoalDialogForTutorial()
		{
			base.CloseDialog();
		}

		#region SelectableViewDelegate Methods
		/// <summary>
		/// Plays the tap sound for any selection; neither argument is inspected.
		/// </summary>
		public void SelectedObject(object sendingObj, object selectedObj) 
		{
			SCAudioManager.SC_PLAY_SFX("tap");
		}
		
		public void Notify(object sendingObj, object obj)
		{
		}
		#endregion

		#region ListDelegate Methods
		/// <summary>
		/// Sizes the list as mGoalList.Count plus up to three ad slots and records each slot in
		/// mNativeAdIndexIdInfos. Ad 23 goes at position 0, ad 24 at half the running total, and ad
		/// 25 at the end. With 6 goals and all three ads allowed, the slots are 0 (total 7), 7 / 2
		/// = 3 (total 8) and 8 (total 9), so goals fill positions 1, 2, 4, 5, 6 and 7. The returned
		/// x is the row count and y is 1.
		/// </summary>
		public Vector2 ListItemOrder(GameObject list)
		{
			mNativeAdIndexIdInfos.Clear ();
			int totalItems = mGoalList.Count;
			SCNativeAdInfo nativeAdInfo = null;
			for(int i = 0; i < 3; ++i)
			{
				if (i == 0)
				{
					nativeAdInfo = SCAdConfigManager.Instance.GetNativeAdInfoWithId(23);
					if (SCAdManager.Instance.CanShowNativeAd(nativeAdInfo))
					{
						mNativeAdIndexIdInfos [0] = nativeAdInfo.GetId ();
						totalItems++;
					}
				}
				else if (i == 1)
				{
					nativeAdInfo = SCAdConfigManager.Instance.GetNativeAdInfoWithId(24);
					if (SCAdManager.Instance.CanShowNativeAd(nativeAdInfo))
					{
						// totalItems already includes the first ad when it was allowed, so the
						// middle slot shifts with it. With 7 goals it lands at 8 / 2 = 4 after the
						// first ad, or at 7 / 2 = 3 without it.
						mNativeAdIndexIdInfos [totalItems/2] = nativeAdInfo.GetId ();
						totalItems++;
					}
				}
				else
				{
					nativeAdInfo = SCAdConfigManager.Instance.GetNativeAdInfoWithId(25);
					if (SCAdManager.Instance.CanShowNativeAd(nativeAdInfo))
					{
						mNativeAdIndexIdInfos [totalItems] = nativeAdInfo.GetId ();
						totalItems++;
					}
				}
			}
			return new Vector2(totalItems, 1.0f);
		}

		/// <summary>
		/// Builds the row at position x. Positions present in mNativeAdIndexIdInfos become ad rows;
		/// every other position takes the next goal through mLastDisplayedGoalIndex.
		/// </summary>
		public GameObject ListItemAtIndex(GameObject list, int x, int y)
		{
			int index = x;
			SCStarGoalInfo goalInfo = null;

			if (mNativeAdIndexIdInfos.ContainsKey (index))
			{
				goalInfo = null;
			}
			else
			{
				goalInfo = mGoalList [mLastDisplayedGoalIndex];
			}
			GameObject listItem = null;

			if (goalInfo != null)
			{
				// Each goal row is a fresh prefab instance with this dialog as its delegate and
				// its list position x as itemData.
				listItem = (GameObject)Instantiate(m_GoalListItemPrefab);
				GoalListItem itemHandler = listItem.GetComponent<GoalListItem>();
				itemHandler.SetDelegate(this);
				itemHandler.itemData = x;
				listItem.SetActive(true);
				// An empty icon path, as set for a utility goal without an entity, leaves the
				// prefab's image unchanged.
				if (goalInfo.mGoalIconPath.Length > 0)
				{
					List<string> itemBgImageList = new List<string>();
					itemBgImageList.Add(goalInfo.mGoalIconPath);
					itemHandler.m_Image.SetGraphics(itemBgImageList);
				}
				itemHandler.m_ImageTick.SetActive(goalInfo.mIsGoalComplete);
				if (itemHandler.m_ImageDeco != null)
				{
					itemHandler.m_ImageDeco.SetActive(goalInfo.mGoalIsDecor);
				}
				
				SCTextConfigManager.Instance().ApplyTextToTextComponent(itemHandler.m_CountBottomText, "star_up_goal_ui_achieve_txt", false, false);
				SCTextConfigManager.Instance().ApplyTextToTextComponent(itemHandler.m_DescText, "star_up_goal_ui_item_desc_txt", false, false);
				
				// Glow starts off on every row; ShowGoalHighlight later turns it on for one row.
				if (itemHandler.m_GlowAnim != null)
				{
					itemHandler.m_GlowAnim.SetActive(false);
				}
				
				// Complete goals hide the counter, achieved and target texts and the decor badge,
				// leaving the tick. Incomplete goals with target 0 also hide the counters. Others
				// show, for example, 3/5 together with 3 and /5 as separate texts.
				if (goalInfo.mIsGoalComplete)
				{
					itemHandler.m_CountBottomText.gameObject.SetActive(false);
					itemHandler.m_GoalAchievedText.gameObject.SetActive(false);
					itemHandler.m_GoalTargetText.gameObject.SetActive(false);
					if (itemHandler.m_ImageDeco != null)
					{
						itemHandler.m_ImageDeco.SetActive(false);
					}
				}
				else
				{
					if (goalInfo.mGoalTarget > 0)
					{
						itemHandler.m_CountBottomText.SetText(string.Format ("{0}/{1}", goalInfo.mGoalAchieved, goalInfo.mGoalTarget));
						itemHandler.m_GoalAchievedText.SetText(string.Format ("{0}", goalInfo.mGoalAchieved));
						itemHandler.m_GoalTargetText.SetText(string.Format ("/{0}", goalInfo.mGoalTarget));
					}
					else
					{
						itemHandler.m_CountBottomText.gameObject.SetActive(false);
						itemHandler.m_GoalAchievedText.gameObject.SetActive(false);
						itemHandler.m_GoalTargetText.gameObject.SetActive(false);
					}
				}
				
				// Chooses the description text. A special string is localized and formatted into
				// the goal text. At star rating 0, the stored string is shown as it is. With a
				// positive target, the target is the format argument. Otherwise the key is only
				// localized.
				string tempGoalString = CLocalizationManager.Instance().GetLocalizedStringForKey(goalInfo.mGoalString, string.Empty);
				if (goalInfo.mGoalSpecialString.Length > 0)
				{
					itemHandler.m_DescText.SetText(CUtilities.CStringWithFormat(tempGoalString, CLocalizationManager.Instance().GetLocalizedStringForKey(goalInfo.mGoalSpecialString, string.Empty)));
				}
				else if (SCUserDetailsManager.Instance.GetStarRating() == 0U)
				{
					itemHandler.m_DescText.SetText(goalInfo.mGoalString);
				}
				else if (goalInfo.mGoalTarget > 0)
				{
					itemHandler.m_DescText.SetText(CUtilities.CStringWithFormat(tempGoalString, goalInfo.mGoalTarget));
				}
				else
				{
					itemHandler.m_DescText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(goalInfo.mGoalString, string.Empty));
				}

				// At star rating 0 only, the tick for the most recently completed goal, at
				// position completedGoalCount - 1, starts hidden when the tutorial animation will
				// run. GoalTickListPanComplete then reveals it with a bounce.
				if (SCUserDetailsManager.Instance.GetStarRating() == 0U)
				{
					int completedGoalCount = SCUserDetailsManager.Instance.GetStarUpCompletedGoalCount();
					if (index == (completedGoalCount-1) && goalInfo.mIsGoalComplete && SCTutorialManager.Instance().GetTutorialHandler().CanShowStarUPGoalAnimation())
					{
						itemHandler.m_ImageTick.SetActive(false);
					}

					// Incomplete goals at positions whose tutorial step is not done are greyed
					// out. The description drops to 30% alpha and each direct child Image gets the
					// StencilGrey material. ShowGoalHighlight undoes both for the row it
					// highlights.
					if (ShouldDisableListItemAtIndex (index) && !goalInfo.mIsGoalComplete)
					{
						itemHandler.m_DescText.gameObject.SetAlpha (0.3f);
						// The material is loaded from Resources each time a greyed row is built;
						// if it cannot be loaded, only the alpha change applies.
						Material mat = Resources.Load<Material> ("Materials/StencilGrey") as Material;
						if (mat != null)
						{
							for(int i = 0; i < itemHandler.transform.childCount; ++i)
							{
								Image img = itemHandler.transform.GetChild (i).gameObject.GetComponent<Image> ();
								if (img != null)
								{
									img.material = mat;
								}
							}
						}
					}
				}

				// Advances only for goal rows, so ad rows never use up entries of mGoalList.
				mLastDisplayedGoalIndex++;
			} else
			{
				// Ad rows come from FillNativeAdInfoForElement, which returns null when the ad
				// config or its loaded native ad is missing.
				listItem = FillNativeAdInfoForElement (index);
			}
			return listItem;
		}

		GameObject FillNativeAdInfoForElement(int index)
		{
			GameObject listItem = null;
			if (mNativeAdIndexIdInfos.ContainsKey (index))
			{
				SCNativeAdInfo nativeAdInfo = SCAdConfigManager.Instance.GetNativeAdInfoWithId (mNativeAdIndexIdInfos [index]);

				if (nativeAdInfo != null) 
				{
					// Ad content comes from the native ad loaded for the config's placement id;
					// without one, no row is created and null is returned.
					CFBNativeAd fbNativeAd = CFacebookHandler.SharedManager ().GetNativeAdWithPlacementID (nativeAdInfo.GetPlacementId ());
					if (fbNativeAd != null)
					{
						listItem = (GameObject)Instantiate (mStarUpGoalNativeAdPrefab);
						if (listItem != null) 
						{
							StarUpGoalNativeAdListItem itemHandler = listItem.GetComponent<StarUpGoalNativeAdListItem> ();
							itemHandler.SetDelegate (this);
							itemHandler.itemData = index;
							listItem.SetActive (true);

							StarUpGoalNativeAdListItem nativeAdListItem = listItem.GetComponent<StarUpGoalNativeAdListItem> ();
							DynamicTextImage.AddDynamicTextImageToText (nativeAdListItem.mNativeAdTittle, 1);
							DynamicTextImage.AddDynamicTextImageToText (nativeAdListItem.mNativeAdDesc, 0);

							SCAdManager.Instance.LoadNativeAdIconTexture (nativeAdInfo, nativeAdListItem.mNativeAdIcon);

							nativeAdListItem.mNativeAdTittle.SetText (fbNativeAd.GetTitleText ());
							nativeAdListItem.mNativeAdDesc.SetText (fbNativeAd.GetBodyText ());
							nativeAdListItem.mInstallBtnText.SetText (fbNativeAd.GetInstallText ());

							// get localization
							nativeAdListItem.mSponsoredText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("SPONSORED", string.Empty));
							// The install listener captures this row's native ad, so a click acts
							// on the same ad that filled the row.
							nativeAdListItem.mInstallButton.GetComponent<Button>().onClick.AddListener ( () => OnClickInstallButton (fbNativeAd));
						}
					}
				}
			}
			return listItem;
		}

		/// <summary>
		/// Sends two ad interaction events and then triggers the ad's call to action. A null ad
		/// does nothing.
		/// </summary>
		void OnClickInstallButton(CFBNativeAd inFBNativeAd)
		{
			if (inFBNativeAd != null)
			{
				SCEventManager.Instance.SendAdInteractionsEvent (2, 1);
				SCEventManager.Instance.SendFANClick_ApsalarEvent ();

				inFBNativeAd.CallToAction ();
			}
		}

		/// <summary>
		/// Called only for star rating 0 rows. Returns true when the tutorial step tied to the
		/// row's list position is not complete yet. Positions 0 to 7 are mapped for config id 4 and
		/// 0 to 6 otherwise, following the level 0 goal order; any other position returns false.
		/// </summary>
		bool ShouldDisableListItemAtIndex (int inIndex)
		{
			bool retValue = false;

			if (SCGameConfigManager.Instance().GetConfigId() == 4)
			{
				switch (inIndex) 
				{
					case 0:
					{
						// table placement
						if(!SCTutorialManager.Instance().IsTutorialStepCompleted(161U))
						{
							retValue = true;
						}
					}
					break;

					case 1:
					{
						// appliance addition
						if(!SCTutorialManager.Instance().IsTutorialStepCompleted(40U))
						{
							retValue = true;
						}
					}
					break;

					case 2:
					{
						// restaurant decoration placement
						if(!SCTutorialManager.Instance().IsTutorialStepCompleted(1005U))
						{
							retValue = true;
						}
					}
					break;

					case 3:
					{
						// chef circle unlocked
						if(!SCTutorialManager.Instance().IsTutorialStepCompleted(181U))
						{
							retValue = true;
						}
					}
					break;

					case 4:
					{
						// bbq chicken unlocked
						if(!SCTutorialManager.Instance().IsTutorialStepCompleted(301U))
						{
							retValue = true;
						}
					}
					break;

					case 5:
					{
						// salad bar unlocked
						if(!SCTutorialManager.Instance().IsTutorialStepCompleted(191U))
						{
							retValue = true;
						}
					}
					break;

					// For config id 4, position 6 needs both step 191 and recipe 7019 in the
					// cooked list; missing either greys the row.
					case 6:
					{
						// salad bar unlocked
						List<int> cookedRecipes = SCGameStateManager.Instance.GetCookedOnceRecipes();
						if(!SCTutorialManager.Instance().IsTutorialStepCompleted(191U) || !cookedRecipes.Contains(7019))
						{
							retValue = true;
						}
					}
					break;

					case 7:
					{
						// chef store unlocked
						if(!SCTutorialManager.Instance().IsTutorialStepCompleted(132U))
						{
							retValue = true;
						}
					}
					break;
				}
			}
			else
			{
				switch (inIndex) 
				{
					case 0:
					{
						// table placement
						if(!SCTutorialManager.Instance().IsTutorialStepCompleted(161U))
						{
							retValue = true;
						}
					}
					break;

					case 1:
					{
						// appliance addition
						if(!SCTutorialManager.Instance().IsTutorialStepCompleted(40U))
						{
							retValue = true;
						}
					}
					break;

					case 2:
					{
						// restaurant decoration placement
						if(!SCTutorialManager.Instance().IsTutorialStepCompleted(1005U))
						{
							retValue = true;
						}
					}
					break;

					case 3:
					{
						// chef circle unlocked
						if(!SCTutorialManager.Instance().IsTutorialStepCompleted(181U))
						{
							retValue = true;
						}
					}
					break;

					case 4:
					{
						// salad bar unlocked
						if(!SCTutorialManager.Instance().IsTutorialStepCompleted(191U))
						{
							retValue = true;
						}
					}
					break;

					// Outside config id 4, the same two-part check sits one position earlier, at
					// position 5.
					case 5:
					{
						// salad bar unlocked
						List<int> cookedRecipes = SCGameStateManager.Instance.GetCookedOnceRecipes();
						if(!SCTutorialManager.Instance().IsTutorialStepCompleted(191U) || !cookedRecipes.Contains(7019))
						{
							retValue = true;
						}
					}
					break;

					case 6:
					{
						// chef store unlocked
						if(!SCTutorialManager.Instance().IsTutorialStepCompleted(132U))
						{
							retValue = true;
						}
					}
					break;
				}
			}

			return retValue;
		}

		/// <summary>
		/// Pans to the goal at position completedGoalCount. With 3 of 7 goals complete, it pans to
		/// position 3. Nothing happens when no goal or every goal is complete.
		/// </summary>
		void PanToNextGoalItem()
		{
			int completedGoalCount = SCUserDetailsManager.Instance.GetStarUpCompletedGoalCount();
			int elementToPan = completedGoalCount;
			if (elementToPan > 0 && elementToPan < mGoalList.Count)
			{
				ListHandler listHandlerInst = m_Goal.m_GoalList.GetComponent<ListHandler>();
				listHandlerInst.PanContentsBy(listHandlerInst.GetPanPercent(elementToPan), true);
			}
		}

		/// <summary>
		/// Pans to the last completed goal, at position completedGoalCount - 1, and continues in
		/// GoalTickListPanComplete when the pan ends. With no completed goals the chain stops here.
		/// </summary>
		void ShowPreviousGoalTick()
		{
			int completedGoalCount = SCUserDetailsManager.Instance.GetStarUpCompletedGoalCount();
			int elementToPan = completedGoalCount-1;
			if (elementToPan >= 0 && m_Goal.m_GoalList != null)
			{
				ListHandler listHandlerInst = m_Goal.m_GoalList.GetComponent<ListHandler>();
				listHandlerInst.PanContentsBy(listHandlerInst.GetPanPercent(elementToPan), true, GoalTickListPanComplete);
			}
		}

		/// <summary>
		/// Reveals the tick that ListItemAtIndex hid. The tick scales from 1.8 down to 1 with a
		/// bounce over 0.85 seconds, and ShowGoalHighlight runs when the tween completes.
		/// </summary>
		void GoalTickListPanComplete()
		{
			int completedGoalCount = SCUserDetailsManager.Instance.GetStarUpCompletedGoalCount();
			int elementToPan = completedGoalCount-1;
			if (elementToPan >= 0)
			{
				GameObject goalListItem = m_Goal.m_GoalList.GetComponent<ListHandler>().GetObjectAtIndex(elementToPan);
				GoalListItem glistItemInst = goalListItem.GetComponent<GoalListItem>();
				glistItemInst.m_ImageTick.transform.localScale = new Vector3(1.8f, 1.8f, 1.0f);
				LeanTween.scale(glistItemInst.m_ImageTick, new Vector3(1.0f, 1.0f, 1.0f), 0.85f).setEaseOutBounce().setOnComplete(() => {
					GoalTickAnimEnded();
				});
				// The tick becomes active after its scale is set to 1.8 and the tween has started,
				// so it appears enlarged and shrinks into place.
				glistItemInst.m_ImageTick.SetActive(true);
			}
		}

		void GoalTickAnimEnded()
		{
			ShowGoalHighlight();
		}
		#endregion

        /// <summary>
        /// Picks the goal row tied to the current tutorial number, removes its grey style and
        /// starts its glow animation. For most tutorial numbers the list pans to the row first and
        /// HighlightSelectedGoal runs when the pan completes; for 40 and 1005 it runs at once.
        /// Config id 4 has an extra case, 301, so later cases sit one position further on.
        /// </summary>
        public void ShowGoalHighlight()
        {
			ListHandler listHandlerInst = m_Goal.m_GoalList.GetComponent<ListHandler>();
			uint currentTutorialNumber = SCTutorialManager.Instance().GetCurrentTutorialNumber();
			GameObject goalItem = null;

			if (SCGameConfigManager.Instance().GetConfigId() == 4)
			{
				switch (currentTutorialNumber)
				{
					case 31U:
					{
						// meaning chef currently buying utilities from store
						// highlight table placemnt goal item if any
						// 10013-10014
						goalItem = listHandlerInst.GetObjectAtIndex(0);
						listHandlerInst.PanContentsBy(listHandlerInst.GetPanPercent(0), true, HighlightSelectedGoal);
					}
					break;

					case 40U: 
					{
						// meaning chef currently buying kitchen from store
						// appliance addition
						goalItem = listHandlerInst.GetObjectAtIndex(1);
						HighlightSelectedGoal();
					}
					break;

					case 1005U:
					{
						// meaning chef currently buying farm decor from store
						// restaurant decoration placement
						goalItem = listHandlerInst.GetObjectAtIndex(2);
						HighlightSelectedGoal();
					}
					break;

					case 181U:
					{
						// meaning chef currently hiring a station chef
						// chef circle unlocked
						goalItem = listHandlerInst.GetObjectAtIndex(3);
						listHandlerInst.PanContentsBy(listHandlerInst.GetPanPercent(3), true, HighlightSelectedGoal);
					}
					break;

					case 301U:
					{
						// meaning chef currently hiring a sous chef
						// bbq chicken unlocked
						goalItem = listHandlerInst.GetObjectAtIndex(4);
						listHandlerInst.PanContentsBy(listHandlerInst.GetPanPercent(4), true, HighlightSelectedGoal);
					}
					break;

					case 191U:
					{
						// meaning chef currently hiring a head chef
						// caesar bar unlocked
						goalItem = listHandlerInst.GetObjectAtIndex(5);
						listHandlerInst.PanContentsBy(listHandlerInst.GetPanPercent(5), true, HighlightSelectedGoal);
					}
					break;

					case 201U:
					{
						// meaning chef currently hiring a exec chef
						// burger unlocked
						goalItem = listHandlerInst.GetObjectAtIndex(6);
						listHandlerInst.PanContentsBy(listHandlerInst.GetPanPercent(6), true, HighlightSelectedGoal);
					}
					break;

					case 221U:
					{
						// meaning chef currently hiring a star chef
						// chef store unlocked
						goalItem = listHandlerInst.GetObjectAtIndex(7);
						listHandlerInst.PanContentsBy(listHandlerInst.GetPanPercent(7), true, HighlightSelectedGoal);
					}
					break;
				}
			}
			else
			{
				switch (currentTutorialNumber)
				{
					case 31U:
					{
						// meaning chef currently buying utilities from store
						// highlight table placemnt goal item if any
						// 10013-10014
						goalItem = listHandlerInst.GetObjectAtIndex(0);
						listHandlerInst.PanContentsBy(listHandlerInst.GetPanPercent(0), true, HighlightSelectedGoal);
					}
						break;

					case 40U: 
					{
						// meaning chef currently buying kitchen from store
						// appliance addition
						goalItem = listHandlerInst.GetObjectAtIndex(1);
						HighlightSelectedGoal();
					}
						break;

					case 1005U:
					{
						// meaning chef currently buying farm decor from store
						// restaurant decoration placement
						goalItem = listHandlerInst.GetObjectAtIndex(2);
						HighlightSelectedGoal();
					}
						break;

					case 181U:
					{
						// meaning chef currently hiring a station chef
						// chef circle unlocked
						goalItem = listHandlerInst.GetObjectAtIndex(3);
						listHandlerInst.PanContentsBy(listHandlerInst.GetPanPercent(3), true, HighlightSelectedGoal);
					}
						break;

					case 191U:
					{
						// meaning chef currently hiring a sous chef
						// caesar bar unlocked
						goalItem = listHandlerInst.GetObjectAtIndex(4);
						listHandlerInst.PanContentsBy(listHandlerInst.GetPanPercent(4), true, HighlightSelectedGoal);
					}
						break;

					case 201U:
					{
						// meaning chef currently hiring a head chef
						// burger unlocked
						goalItem = listHandlerInst.GetObjectAtIndex(5);
						listHandlerInst.PanContentsBy(listHandlerInst.GetPanPercent(5), true, HighlightSelectedGoal);
					}
						break;

					case 221U:
					{
						// meaning chef currently hiring a exec chef
						// chef store unlocked
						goalItem = listHandlerInst.GetObjectAtIndex(6);
						listHandlerInst.PanContentsBy(listHandlerInst.GetPanPercent(6), true, HighlightSelectedGoal);
					}
						break;
				}
			}

			// The grey style is removed right away, before any pan finishes. Tutorial numbers with
			// no case leave goalItem null, and nothing is changed.
			if (goalItem != null)
			{
				for(int i = 0; i < goalItem.transform.childCount; ++i)
				{
					Image img = goalItem.transform.GetChild (i).gameObject.GetComponent<Image> ();
					if (img != null)
					{
						img.material = null;
					}
				}

				GoalListItem glistItemInst = goalItem.GetComponent<GoalListItem>();
				glistItemInst.m_DescText.gameObject.SetAlpha (1.0f);

				if (glistItemInst.m_GlowAnim != null)
				{
					glistItemInst.m_GlowAnim.SetActive(true);
					AnimationManager.Instance().LoadAnimationForElement(glistItemInst.m_GlowAnim, "ui/highlight_glow_anim", string.Empty, "assets/images/ui_graphics/tutorials");
				}
			}
		}

		/// <summary>
		/// One blink step. It resolves the same row as ShowGoalHighlight, swaps the row's
		/// background and text colour, and reschedules itself after 0.4 seconds. The eighth call,
		/// when mGlowCount reaches 8, restores graphics 0 and white text and hides the glow, so a
		/// full run spans 7 delays, about 2.8 seconds.
		/// </summary>
		void HighlightSelectedGoal()
		{
			ListHandler listHandlerInst = m_Goal.m_GoalList.GetComponent<ListHandler>();
			uint currentTutorialNumber = SCTutorialManager.Instance().GetCurrentTutorialNumber();
			GameObject goalItem = null;
			if (SCGameConfigManager.Instance().GetConfigId() == 4)
			{
				switch (currentTutorialNumber)
				{
					case 31U:
					{
						// meaning chef currently buying utilities from store
						// highlight table placemnt goal item if any
						// 10013-10014
						goalItem = listHandlerInst.GetObjectAtIndex(0);
					}
					break;

					case 40U: 
					{
						// meaning chef currently buying kitchen from store
						// appliance addition
						goalItem = listHandlerInst.GetObjectAtIndex(1);
					}
					break;

					case 1005U:
					{
						// meaning chef currently buying farm decor from store
						// restaurant decoration placement
						goalItem = listHandlerInst.GetObjectAtIndex(2);
					}
					break;

					case 181U:
					{
						// meaning chef currently hiring a station chef
						// chef circle unlocked
						goalItem = listHandlerInst.GetObjectAtIndex(3);
					}
					break;

					case 301U:
					{
						// meaning chef currently hiring a sous chef
						// bbq chicken unlocked
						goalItem = listHandlerInst.GetObjectAtIndex(4);
					}
					break;

					case 191U:
					{
						// meaning chef currently hiring a head chef
						// caesar bar unlocked
						goalItem = listHandlerInst.GetObjectAtIndex(5);
					}
					break;

					case 201U:
					{
						// meaning chef currently hiring a exec chef
						// burger unlocked
						goalItem = listHandlerInst.GetObjectAtIndex(6);
					}
					break;

					case 221U:
					{
						// meaning chef currently hiring a star chef
						// chef store unlocked
						goalItem = listHandlerInst.GetObjectAtIndex(7);
					}
					break;
				}
			}
			else
			{
				switch (currentTutorialNumber)
				{
					case 31U:
					{
						// meaning chef currently buying utilities from store
						// highlight table placemnt goal item if any
						// 10013-10014
						goalItem = listHandlerInst.GetObjectAtIndex(0);
					}
						break;

					case 40U: 
					{
						// meaning chef currently buying kitchen from store
						// appliance addition
						goalItem = listHandlerInst.GetObjectAtIndex(1);
					}
						break;

					case 1005U:
					{
						// meaning chef currently buying farm decor from store
						// restaurant decoration placement
						goalItem = listHandlerInst.GetObjectAtIndex(2);
					}
						break;

					case 181U:
					{
						// meaning chef currently hiring a station chef
						// chef circle unlocked
						goalItem = listHandlerInst.GetObjectAtIndex(3);
					}
						break;

					case 191U:
					{
						// meaning chef currently hiring a sous chef
						// caesar bar unlocked
						goalItem = listHandlerInst.GetObjectAtIndex(4);
					}
						break;

					case 201U:
					{
						// meaning chef currently hiring a head chef
						// burger unlocked
						goalItem = listHandlerInst.GetObjectAtIndex(5);
					}
						break;

					case 221U:
					{
						// meaning chef currently hiring a exec chef
						// chef store unlocked
						goalItem = listHandlerInst.GetObjectAtIndex(6);
					}
						break;
				}
			}

			if (goalItem != null)
			{
				GoalListItem glistItemInst = goalItem.GetComponent<GoalListItem>();
				float glowDelay = 0.4f;

				if (glistItemInst.m_DescText != null)
				{
					// The current background graphics index drives the swap: 0 switches to 1 with
					// cream text, and any other index switches back to 0 with white text. Without
					// a description text the swap is skipped, but mGlowCount still advances.
					int index = glistItemInst.m_Bg.GetCurrentGraphicsIndex();
					if (index == 0)
					{
						glistItemInst.m_DescText.color = UIUtilities.ConvertToUnityColor(SCDefaults.SC_LIGHT_CREAM_COLOR);
						glistItemInst.m_Bg.SetCurrentGraphicsIndex(1);
					}
					else
					{
						glistItemInst.m_DescText.color = UIUtilities.ConvertToUnityColor(SCDefaults.SC_WHITE_COLOR);
						glistItemInst.m_Bg.SetCurrentGraphicsIndex(0);
					}
				}

				mGlowCount++;

				if (mGlowCount < 8)
				{
					// Exceptions thrown by the delayed re-entry are caught there, so they do not
					// propagate out of the tween callback.
					LeanTween.delayedCall(glowDelay, () => {
						try
						{
							HighlightSelectedGoal();
						}
						catch (Exception)
						{
						}
					});
				}
				else
				{
					if (glistItemInst.m_DescText != null)
					{
						glistItemInst.m_DescText.color = UIUtilities.ConvertToUnityColor(SCDefaults.SC_WHITE_COLOR);
					}
					glistItemInst.m_Bg.SetCurrentGraphicsIndex(0);

					if (glistItemInst.m_GlowAnim != null)
					{
						glistItemInst.m_GlowAnim.SetActive(false);
					}
				}
			}
		}

        public void ShowSubBgAnimation(bool shouldHide = false)
        {
        }

        /// <summary>
        /// Shows again the close button that SetupScene hides when the tutorial handler asks for
        /// it.
        /// </summary>
        public void ShowCloseButton()
        {
            m_Goal.m_CloseButton.SetActive(true);
        }

        public void ResetBgDisplacement()
        {
        }
	}
}

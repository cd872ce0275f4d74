/*
 * Runs a community event dialog with a personal tab and a global tab. SetupScene fetches the event
 * info, its config, the player info and the goal configs for the player's level from singletons
 * into fields. Nearly every other method reads those fields, so SetupScene must run before any
 * Update* method. It builds the top and bottom panels and then selects a tab; SelectTab calls
 * OnExitTab for the old tab and OnEnterTab for the new one, and these show and refresh the
 * matching panels. A contribution goes through SinkItems, which spends stock or offers an instant
 * purchase, raises the sink counts, flags a sync and starts an animation chain whose last callback
 * refreshes the panels and checks goal rewards. Update polls every frame for time text, the global
 * counter, the contribution animation state machine and automatic closing.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Neuron;

namespace StarChef
{
	public class CommunityEventDialog : DialogScene, ListDelegate
	{
		/// <summary>
		/// Initial loader value in UpdatePersonalLoaderPanel; both branches there assign their own
		/// value over it.
		/// </summary>
		private const int DefaultLoaderValue = 2;
		/// <summary>
		/// Clamp range for the loader value. UpdatePersonalLoaderAnim halves the value, so the
		/// loader element receives 0 to 100.
		/// </summary>
		private const int MinLoaderValue = 1;
		private const int MaxLoaderValue = 200;
		
		/// <summary>
		/// Tutorial step numbers checked against SCTutorialManager. Two pairs of names share a
		/// number (325 and 327), so a check under either name of a pair tests the same step.
		/// </summary>
		private const uint PersonalSinkCountTapTutorial = 324;
		private const uint PersonalGoalCompleteTapTutorial = 325;
		private const uint PersonalGoalCompleteTutorial = 325;
		private const uint SinkTwoItemsWithGiftTapTutorial = 326;
		private const uint SinkTwoItemsWithGiftButtonTapTutorial = 327;
		private const uint ContributeSinkItemFirstTapTutorial = 327;
		private const uint ContributionOfGlobalEventInfoTutorial = 328;
		
		/// <summary>
		/// Hidden template that ShowItemContributionMoveAnimation clones for the item that flies to
		/// the player's sink icon; Setup keeps it inactive.
		/// </summary>
		public GameObject m_SinkItemAnimElement;
		/// <summary>
		/// Row prefab that the leaderboard builders instantiate once for each row the list handler
		/// asks for.
		/// </summary>
		public GameObject m_ListItemPrefab;
		
		public CommunityEventTopPanel m_TopPanel;
		public CommunityEventBottomPanel m_BottomPanel;
		
		public Button m_CloseButton;
		public Text m_HeaderText;
		
		public Image m_InfoTruckImage;
		public Text m_InfoDesc1Text;
		public Text m_InfoDesc2Text;
		
		/// <summary>
		/// Selected tab button, compared by reference in Update and the event callbacks to decide
		/// which panel to refresh. It is null until the first SelectTab with a real tab.
		/// </summary>
		private Button mSelectedTab;
		/// <summary>
		/// Global UI sink count last drawn by UpdateGlobalPanelCounterProgress; Update redraws the
		/// digits only when the event's UI count differs from it.
		/// </summary>
		private int mGlobalSinkCount;
		/// <summary>
		/// Current step of the contribution animation state machine. CheckAndShow* methods set
		/// Begin, Wait or End, RemoveContributionAnimation sets None, and the animation end
		/// callbacks read it to choose the next clip.
		/// </summary>
		private CommunityEventContributionAnimationState mContributionAnimationState;
		private SCCommunityEventInfo mEventInfo;
		private SCCommunityEventConfig mEventConfig;
		private SCCommunityPlayerInfo mPlayerInfo;
		private List<SCCommunityEventGoalConfig> mGoalConfigs;
		
		/// <summary>
		/// Original local positions of the personal panel time texts and contribution header. They
		/// are captured once, used to shift the time texts when the player has no contribution, and
		/// tweened back to in CheckAndShowPersonalSinkCountPanel.
		/// </summary>
		private Vector2 m_RemainingTimeHeaderTextPos;
		private Vector3 m_RemainingTimeTextPos;
		private Vector3 m_PlayerContributionHeaderTextPos;
		
		/// <summary>
		/// Resets per-instance state before SetupScene. mGoalConfigs starts as an empty list, so
		/// Count checks made before setup see zero instead of null.
		/// </summary>
		public override void Awake()
		{
			base.Awake();
			mSelectedTab = null;
			mGlobalSinkCount = 0;
			mContributionAnimationState = CommunityEventContributionAnimationState.CommunityEventContributionAnimationStateNone;
			mEventInfo = null;
			mEventConfig = null;
			mPlayerInfo = null;
			mGoalConfigs = new List<SCCommunityEventGoalConfig>();
		}
		
		public override void SetupScene()
		{
			base.SetupScene();
			// Order matters: the config lookup needs the event id, and the goal configs depend on
			// the player's level.
			mEventInfo = SCCommunityEventManager.Instance().GetCommunityEventInfo();
			mEventConfig = SCCommunityEventConfigManager.Instance.GetCommunityEventConfigWithId(mEventInfo.GetId());
			mPlayerInfo = mEventInfo.GetPlayerInfo();
			mGoalConfigs = mEventConfig.GetPersonalGoalConfigsForLevel(mPlayerInfo.GetLevel());
			
			// Abbreviated event name, reused for the header and both info descriptions.
			string abrEventName = CLocalizationManager.Instance().GetLocalizedStringForKey(mEventConfig.GetTextKey("CMNTY_EVNT_ABR_NAME"), string.Empty);
			
			// Setup hides and resets both panels and calls SelectTab(null), so a reopened dialog
			// exits any previous tab before a fresh one is chosen below.
			Setup();
			
			// Positions are captured only while still zero, that is on the first SetupScene. This
			// must happen before SetupTopPanel, because SetupPersonalPanel may move these texts
			// when the player has no contribution yet.
			if (m_RemainingTimeHeaderTextPos.Equals(Vector2.zero))
			{
				m_RemainingTimeHeaderTextPos = m_TopPanel.m_PersonalPanel.m_RemainingTimeHeaderText.GetComponent<RectTransform>().localPosition;
			}
			
			if (m_RemainingTimeTextPos.Equals(Vector3.zero))
			{
				m_RemainingTimeTextPos = m_TopPanel.m_PersonalPanel.m_RemainingTimeText.GetComponent<RectTransform>().localPosition;
			}
			
			if (m_PlayerContributionHeaderTextPos.Equals(Vector3.zero))
			{
				m_PlayerContributionHeaderTextPos = m_TopPanel.m_PersonalPanel.m_PlayerContributionHeaderText.GetComponent<RectTransform>().localPosition;
			}
			
			if (m_InfoTruckImage != null)
			{
				// Each texture load callback records the loaded texture's name in the base class
				// list mLoadedTextureNames and skips duplicates; the same pattern repeats for
				// every icon load in this class.
				mEventInfo.LoadVanIcon(m_InfoTruckImage, delegate(Texture2D texObj) {
					if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
					{
						mLoadedTextureNames.Add(texObj.name);
					}
				}, "gen_texture/CommunityEventDialog/");
			}
			
			// The text style is applied from the key first, then the formatted event name replaces
			// the text.
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_HeaderText, "chty_sce_hdr_fest");
			GameObject_Ext.SetText(m_HeaderText, abrEventName);
			
			SetupTopPanel();
			SetupBottomPanel();
			
			if (m_InfoDesc1Text != null)
			{
				SCTextConfigManager.Instance().ApplyTextToTextComponent(m_InfoDesc1Text, "chty_sce_desc_1");
				GameObject_Ext.SetText(m_InfoDesc1Text, abrEventName);
			}
			
			if (m_InfoDesc2Text != null)
			{
				// The sink item's localized name fills the first placeholder of the extra
				// description and the event name fills the second.
				SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint) mEventConfig.GetSinkItemId());
				string itemName = CLocalizationManager.Instance().GetLocalizedStringForKey(gameEntity.GetEntityName(), string.Empty);
				string descText = CLocalizationManager.Instance().GetLocalizedStringForKey("CMNTY_EVNT_EXTRA_DESC", string.Empty);
				SCTextConfigManager.Instance().ApplyTextToTextComponent(m_InfoDesc2Text, "chty_sce_desc_2");
				GameObject_Ext.SetText(m_InfoDesc2Text, CUtilities.CStringWithFormat(descText, itemName, abrEventName));
			}
			
			// Opens on the personal tab when the player can still contribute or is not eligible
			// for the global event (the global tab would only show its locked panel); otherwise it
			// opens on the global tab.
			if (mEventInfo.CanContribute() || !mEventInfo.IsPlayerEligibleForGlobalEvent())
			{
				SelectTab(m_TopPanel.m_PersonalTab);
			}
			else
			{
				SelectTab(m_TopPanel.m_GlobalTab);
			}
		}
		
		/// <summary>
		/// Runs before the panels are filled. SelectTab(null) exits the current tab and leaves none
		/// selected, so the first real SelectTab always runs OnEnterTab.
		/// </summary>
		private void Setup()
		{
			m_SinkItemAnimElement.SetActive(false);
			m_TopPanel.Setup();
			m_BottomPanel.Setup();
			SelectTab(null);
		}
		
		public void SetupTopPanel()
		{
			// The personal panel is set up first; the global and locked global panels only fill
			// static content and stay hidden until OnEnterTab.
			SetupPersonalPanel();
			SetupGlobalPanel();
			SetupLockedGlobalPanel();
		}
		
		public Button GetSelectedTab()
		{
			return mSelectedTab;
		}
		
		// PERSONAL PANEL
		public void SetupPersonalPanel()
		{
			SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint) mEventConfig.GetSinkItemId());
			CommunityEventPersonalPanel panel = m_TopPanel.m_PersonalPanel;
			CounterElement counterPanel = panel.m_CounterPanel;
			
			panel.gameObject.SetActive(false);
			panel.m_LoaderAnimElement.SetValue(0);
			panel.m_LoaderAnimElement.SetAnimatedFill(true);
			
			// The counter allows 1 up to the per-level batch maximum; SetCounterElementCount may
			// lower the maximum and sets the starting count.
			counterPanel.SetMinCount(1);
			counterPanel.SetMaxCount(mEventConfig.GetMaxSinkCountAtATimeForLevel(mPlayerInfo.GetLevel()));
			counterPanel.SetCountDidChangeSelector(CounterDidChange);
			counterPanel.SetUp();
			SetCounterElementCount();
			
			mEventInfo.LoadSinkItemIcon(panel.m_PlayerSinkItemIcon, delegate(Texture2D texObj) {
				if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
				{
					mLoadedTextureNames.Add(texObj.name);
				}
			}, "gen_texture/CommunityEventDialog/");
			
			// The sink item is either a recipe or a farm item, and only the matching preview
			// element is shown. For any other entity type both previews keep their previous state.
			if (gameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
			{
				SCGameObjectManager.Instance.FillItemForElement(panel.m_SinkItemRecipe, gameEntity.GetEntityType(), (int) gameEntity.GetEntityID(), true, null, "gen_texture/");
				panel.m_SinkItemRecipe.gameObject.SetActive(true);
				panel.m_SinkItemIngredient.gameObject.SetActive(false);
			}
			else if (gameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
			{
				SCGameObjectManager.Instance.FillItemForElement(panel.m_SinkItemIngredient, gameEntity.GetEntityType(), (int) gameEntity.GetEntityID(), true, null, "gen_texture/");
				panel.m_SinkItemIngredient.gameObject.SetActive(true);
				panel.m_SinkItemRecipe.gameObject.SetActive(false);
			}
			
			// Every goal reward panel starts hidden and non-interactable. Because they start
			// hidden, the first UpdatePersonalRewardPanel sees them as newly shown and plays the
			// ScaleElement pop on each.
			for (int i = 0; i < m_TopPanel.m_PersonalPanel.m_GoalRewardPanels.Length; i++)
			{
				CommunityEventGoalRewardPanel goalRewardPanel = m_TopPanel.m_PersonalPanel.m_GoalRewardPanels[i];
				goalRewardPanel.gameObject.SetActive(false);
				
				Button contributionButton = goalRewardPanel.gameObject.GetComponent<Button>();
				
				if (contributionButton != null)
				{
					contributionButton.interactable = false;
				}
				
				goalRewardPanel.m_Icon.gameObject.SetActive(false);
				goalRewardPanel.m_GlobeIcon.gameObject.SetActive(false);
				goalRewardPanel.m_TickMarkElement.gameObject.SetActive(false);
				
				mEventInfo.LoadSinkItemIcon(goalRewardPanel.m_SinkItemIcon, delegate(Texture2D texObj) {
					if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
					{
						mLoadedTextureNames.Add(texObj.name);
					}
				}, "gen_texture/CommunityEventDialog/");
				
				goalRewardPanel.m_SinkItemCountText.text = string.Empty;
			}
			
			for (int i = 0; i < m_TopPanel.m_PersonalPanel.m_ArrowElements.Length; i++)
			{
				m_TopPanel.m_PersonalPanel.m_ArrowElements[i].gameObject.SetActive(false);
			}
			
			// With no contribution yet, the contribution row is hidden and both time texts move by
			// diff3, which reduces to half of (time header y minus contribution header y); the
			// sizeDelta terms cancel. Example: time header y 40, contribution header y 100, time
			// text y 10: diff3 = -30, so the header moves to 70 and the time text to 40.
			if (mPlayerInfo.GetSinkCount() == 0)
			{
				panel.m_PlayerContributionHeaderText.gameObject.SetActive(false);
				panel.m_PlayerSinkItemIcon.gameObject.SetActive(false);
				panel.m_PlayerSinkCountText.gameObject.SetActive(false);
				
				RectTransform headerTransform = panel.m_RemainingTimeHeaderText.GetComponent<RectTransform>();
				RectTransform remainingTimeTextTransform = panel.m_RemainingTimeText.GetComponent<RectTransform>();
				
				float diff = m_RemainingTimeTextPos.y + remainingTimeTextTransform.sizeDelta.y - m_PlayerContributionHeaderTextPos.y;
				float diff2 = m_RemainingTimeTextPos.y + remainingTimeTextTransform.sizeDelta.y - m_RemainingTimeHeaderTextPos.y;
				float diff3 = m_RemainingTimeHeaderTextPos.y - (m_PlayerContributionHeaderTextPos.y + (diff - diff2)/2);
				
				Vector3 newHeaderTransform = headerTransform.localPosition;
				newHeaderTransform.y = m_RemainingTimeHeaderTextPos.y - diff3;
				headerTransform.localPosition = newHeaderTransform;
				
				newHeaderTransform = remainingTimeTextTransform.localPosition;
				newHeaderTransform.y = m_RemainingTimeTextPos.y - diff3;
				remainingTimeTextTransform.localPosition = newHeaderTransform;
			}
			
			UpdatePersonalPanel();
		}
		
		/// <summary>
		/// Refreshes the personal tab in a fixed order: description, loader, reward panels, own
		/// sink count, time text. Callers use this after any change to contribution or event state.
		/// </summary>
		public void UpdatePersonalPanel()
		{
			UpdatePersonalPanelDescriptionText();
			UpdatePersonalLoaderPanel();
			UpdatePersonalRewardPanel();
			UpdatePersonalPanelSinkCountText();
			UpdatePersonalPanelTimeText();
		}
		
		/// <summary>
		/// Chooses the personal description. While contribution is open: not eligible gives the
		/// eligibility message (count and item); eligible but below the last goal gives the
		/// completed-event or complete-goals message depending on event state; at or past the last
		/// goal gives the keep-contributing message. Once closed it shows the event-complete
		/// message. The eligible branch reads the last goal config, so it relies on mGoalConfigs
		/// holding at least one entry.
		/// </summary>
		public void UpdatePersonalPanelDescriptionText()
		{
			bool isPlayerEligible = mEventInfo.IsPlayerEligibleForGlobalEvent();
			int eligibilitySinkCount = mEventConfig.GetEligibilitySinkCountForLevel(mPlayerInfo.GetLevel());
			
			SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint) mEventConfig.GetSinkItemId());
			string itemName = CLocalizationManager.Instance().GetLocalizedStringForKey(gameEntity.GetEntityName(), string.Empty);
			string abrEventName = CLocalizationManager.Instance().GetLocalizedStringForKey(mEventConfig.GetTextKey("CMNTY_EVNT_ABR_NAME"), string.Empty);
			string eventActiveString;
			
			if (mEventInfo.CanContribute())
			{
				if (!isPlayerEligible)
				{
					eventActiveString = CLocalizationManager.Instance().GetLocalizedStringForKey("CMNTY_EVNT_CONTRIB_DESC_ELGBL_GLBL", string.Empty);
					eventActiveString = CUtilities.CStringWithFormat(eventActiveString, eligibilitySinkCount, itemName);
				}
				else if (mPlayerInfo.GetSinkCount() < mGoalConfigs[mGoalConfigs.Count - 1].GetCount())
				{
					if (mEventInfo.GetState() == (int)SCCommunityEventState.eSCCommunityEventStateCompleting ||
						mEventInfo.GetState() == (int)SCCommunityEventState.eSCCommunityEventStateCompleted)
					{
						eventActiveString = CLocalizationManager.Instance().GetLocalizedStringForKey("CMNTY_EVNT_CONTRIB_DESC_CMPLTD", string.Empty);
						eventActiveString = CUtilities.CStringWithFormat(eventActiveString, itemName);
					}
					else
					{
						eventActiveString = CLocalizationManager.Instance().GetLocalizedStringForKey("CMNTY_EVNT_CONTRIB_DESC_CMPLT_GLS", string.Empty);
						eventActiveString = CUtilities.CStringWithFormat(eventActiveString, itemName);
					}
				}
				else
				{
					eventActiveString = CLocalizationManager.Instance().GetLocalizedStringForKey("CMNTY_EVNT_CONTRIB_DESC_KEEP_CNTRIB", string.Empty);
				}
			}
			else
			{
				eventActiveString = CLocalizationManager.Instance().GetLocalizedStringForKey("CMNTY_EVNT_CONTRIB_DESC_EVNT_CMPLT", string.Empty);
			}
			
			// Fades in only when the text actually changes, so repeated refreshes do not replay
			// the fade.
			if (m_TopPanel.m_PersonalPanel.m_DescText.text != eventActiveString)
			{
				GameObject_Ext.SetAlpha(m_TopPanel.m_PersonalPanel.m_DescText.gameObject, 0.0f);
				SCUtilities.Fade(m_TopPanel.m_PersonalPanel.m_DescText.gameObject, 0.3f, 0.1f, 1.0f);
				GameObject_Ext.SetText(m_TopPanel.m_PersonalPanel.m_DescText, eventActiveString);
			}
			
			// The second info text switches to the completed message only when the event is
			// completing or completed and the global sink count has reached the config's target;
			// in every other case it keeps the extra description.
			if (m_InfoDesc2Text != null)
			{
				if (mEventInfo.GetState() == (int)SCCommunityEventState.eSCCommunityEventStateCompleting ||
				    mEventInfo.GetState() == (int)SCCommunityEventState.eSCCommunityEventStateCompleted)
				{
					if (mEventConfig.GetSinkItemCount() <= mEventInfo.GetSinkCount())
					{
						string desCompleted = CLocalizationManager.Instance().GetLocalizedStringForKey("CHTY_INTRO_DESC_CMPLTD", string.Empty);
						eventActiveString = CUtilities.CStringWithFormat(desCompleted, abrEventName);
					}
					else
					{
						string dests = CLocalizationManager.Instance().GetLocalizedStringForKey("CMNTY_EVNT_EXTRA_DESC", string.Empty);
						eventActiveString = CUtilities.CStringWithFormat(dests, itemName, abrEventName);
					}
				}
				else
				{
					string dests = CLocalizationManager.Instance().GetLocalizedStringForKey("CMNTY_EVNT_EXTRA_DESC", string.Empty);
					eventActiveString = CUtilities.CStringWithFormat(dests, itemName, abrEventName);
				}
				
				if (m_InfoDesc2Text.text != eventActiveString)
				{
					GameObject_Ext.SetText(m_InfoDesc2Text, eventActiveString);
				}
			}
		}
		
		/// <summary>
		/// Halves the value by integer division, so 200 fills the loader to 100 and the clamp
		/// minimum of 1 gives 0.
		/// </summary>
		public void UpdatePersonalLoaderAnim(int inProgress)
		{
			m_TopPanel.m_PersonalPanel.m_LoaderAnimElement.SetValue(inProgress/2);
		}
		
		/// <summary>
		/// Maps the player's sink count to a 1..200 loader value. Not eligible: share of the
		/// eligibility count scaled to 200, e.g. 3 of 10 gives 60. Eligible: piecewise linear
		/// between loader partitions from game variables, with the first three goal counts as
		/// breakpoints, so the eligible branch needs at least three goal configs and three
		/// partitions.
		/// </summary>
		public void UpdatePersonalLoaderPanel()
		{
			bool isEligible = mEventInfo.IsPlayerEligibleForGlobalEvent();
			int eligibilitySinkCount = mEventConfig.GetEligibilitySinkCountForLevel(mPlayerInfo.GetLevel());
			int loaderValue = DefaultLoaderValue;
				
			if (!isEligible)
			{
				loaderValue = (mPlayerInfo.GetSinkCount() * 200) / eligibilitySinkCount;
			}
			else
			{
				List<int> loaderPartitions = SCGameVariablesConfigManager.Instance().GetCommunityEventLoaderPartitions();
			
				// Worked example with partitions [100,150,200], goals 20/50/100 and eligibility
				// 10: a sink count of 35 falls between goal 0 and goal 1, giving 100 + (15*50)/30
				// = 125. A count of 15 falls below goal 0, giving (5*100)/10 = 50. Integer
				// division truncates each step.
				if (mPlayerInfo.GetSinkCount() >= mGoalConfigs[2].GetCount())
				{
					loaderValue = loaderPartitions[2];
				}
				else if (mPlayerInfo.GetSinkCount() >= mGoalConfigs[1].GetCount())
				{
					loaderValue = loaderPartitions[1] + (((mPlayerInfo.GetSinkCount() - mGoalConfigs[1].GetCount()) * (loaderPartitions[2] - loaderPartitions[1])) / (mGoalConfigs[2].GetCount() - mGoalConfigs[1].GetCount()));
				}
				else if (mPlayerInfo.GetSinkCount() >= mGoalConfigs[0].GetCount())
				{
					loaderValue = loaderPartitions[0] + (((mPlayerInfo.GetSinkCount() - mGoalConfigs[0].GetCount()) * (loaderPartitions[1] - loaderPartitions[0])) / (mGoalConfigs[1].GetCount() - mGoalConfigs[0].GetCount()));
				}
				else
				{
					loaderValue = ((mPlayerInfo.GetSinkCount() - eligibilitySinkCount) * loaderPartitions[0]) / (mGoalConfigs[0].GetCount() - eligibilitySinkCount);
				}
			}
			
			// Results below range, such as a negative value when the sink count is under the
			// eligibility count on the eligible path, become 1; anything above 200 becomes 200.
			if (loaderValue < MinLoaderValue)
			{
				loaderValue = MinLoaderValue;
			}
			else if (loaderValue > MaxLoaderValue)
			{
				loaderValue = MaxLoaderValue;
			}
			
			UpdatePersonalLoaderAnim(loaderValue);
		}
		
		/// <summary>
		/// Lays out goal reward panel i with arrow i-1 before it. Not eligible: only the last panel
		/// shows, with the globe icon and the eligibility count. Eligible: panel 0 shows the globe
		/// and eligibility count, and panel i&gt;0 shows goal i-1 with its reward icon, plus a tick
		/// once collected. Each pop animation runs only when the panel or its key icon was hidden
		/// before, so it plays once per change.
		/// </summary>
		public void UpdatePersonalRewardPanel()
		{
			bool isEligible = mEventInfo.IsPlayerEligibleForGlobalEvent();
			int eligibilitySinkCount = mEventConfig.GetEligibilitySinkCountForLevel(mPlayerInfo.GetLevel());
			int goalRewardPanelsCount = m_TopPanel.m_PersonalPanel.m_GoalRewardPanels.Length;
			CommunityEventPersonalPanel panel = m_TopPanel.m_PersonalPanel;
			
			for (int i = 0; i < goalRewardPanelsCount; i++)
			{
				CommunityEventGoalRewardPanel goalRewardPanel = m_TopPanel.m_PersonalPanel.m_GoalRewardPanels[i];
				GameObject sinkItemIcon = goalRewardPanel.m_SinkItemIcon.gameObject;
				GameObject rewardIcon = goalRewardPanel.m_Icon.gameObject;
				GameObject globeIcon = goalRewardPanel.m_GlobeIcon.gameObject;
				GameObject tickMarkImage = goalRewardPanel.m_TickMarkElement.gameObject;
				Text sinkItemCountText = goalRewardPanel.m_SinkItemCountText;
				GameObject arrowElement = null;
				
				// Arrows are hidden first and re-shown by the branch that needs them; the bounds
				// check allows one arrow fewer than panels.
				if (i > 0 && (i - 1 < panel.m_ArrowElements.Length))
				{
					arrowElement = panel.m_ArrowElements[i-1].gameObject;
					GameObject_Ext.SetIsVisible(arrowElement, false);
				}
				
				if (!isEligible)
				{
					if (i == (goalRewardPanelsCount - 1))
					{
						if (arrowElement != null)
						{
							GameObject_Ext.SetIsVisible(arrowElement, true);
						}
						
						if (!GameObject_Ext.IsVisible(goalRewardPanel.gameObject) || !GameObject_Ext.IsVisible(globeIcon))
						{
							ScaleElement(goalRewardPanel.gameObject);
						}
						
						GameObject_Ext.SetIsVisible(goalRewardPanel.gameObject, true);
						GameObject_Ext.SetIsVisible(rewardIcon, false);
						GameObject_Ext.SetIsVisible(globeIcon, true);
						GameObject_Ext.SetIsVisible(tickMarkImage, false);
						
						GameObject_Ext.SetText(sinkItemCountText, SCUtilities.GetThousandsSeparatedStringFromInt(eligibilitySinkCount));
						UIUtilities.AlignHorizontalCenter(sinkItemIcon, sinkItemCountText);
					}
					else
					{
						GameObject_Ext.SetIsVisible(goalRewardPanel.gameObject, false);
					}
				}
				else
				{
					if (i == 0)
					{
						if (!GameObject_Ext.IsVisible(goalRewardPanel.gameObject) || !GameObject_Ext.IsVisible(globeIcon))
						{
							ScaleElement(goalRewardPanel.gameObject);
						}
						
						GameObject_Ext.SetIsVisible(goalRewardPanel.gameObject, true);
						GameObject_Ext.SetIsVisible(rewardIcon, false);
						GameObject_Ext.SetIsVisible(globeIcon, true);
						GameObject_Ext.SetIsVisible(tickMarkImage, false);
						
						GameObject_Ext.SetText(sinkItemCountText, SCUtilities.GetThousandsSeparatedStringFromInt(eligibilitySinkCount));
						UIUtilities.AlignHorizontalCenter(sinkItemIcon, sinkItemCountText);
					}
					else
					{
						// Panel i maps to goal i-1, so this needs at least (panel count - 1) goal
						// configs.
						SCCommunityEventGoalConfig goalConfig = mGoalConfigs[i-1];
						
						if (arrowElement != null)
						{
							GameObject_Ext.SetIsVisible(arrowElement, true);
						}
						
						GameObject_Ext.SetText(sinkItemCountText, SCUtilities.GetThousandsSeparatedStringFromInt(goalConfig.GetCount()));
						UIUtilities.AlignHorizontalCenter(sinkItemIcon, sinkItemCountText);
						
						if (mPlayerInfo.GetSinkCount() < goalConfig.GetCount())
						{
							if (!GameObject_Ext.IsVisible(goalRewardPanel.gameObject) || !GameObject_Ext.IsVisible(rewardIcon))
							{
								ScaleElement(goalRewardPanel.gameObject);
							}
							
							GameObject_Ext.SetIsVisible(goalRewardPanel.gameObject, true);
							GameObject_Ext.SetIsVisible(rewardIcon, true);
							GameObject_Ext.SetIsVisible(globeIcon, false);
							GameObject_Ext.SetIsVisible(tickMarkImage, false);
						}
						else
						{
							// A collected reward adds the tick. If the panel was already showing
							// with its icon, only the tick pops instead of the whole panel.
							if (mEventInfo.HasCollectedReward(goalConfig.GetId()))
							{
								if (!GameObject_Ext.IsVisible(goalRewardPanel.gameObject) || !GameObject_Ext.IsVisible(rewardIcon))
								{
									ScaleElement(goalRewardPanel.gameObject);
								}
								else if (!GameObject_Ext.IsVisible(tickMarkImage))
								{
									ScaleElement(tickMarkImage);
								}
								
								GameObject_Ext.SetIsVisible(goalRewardPanel.gameObject, true);
								GameObject_Ext.SetIsVisible(rewardIcon, true);
								GameObject_Ext.SetIsVisible(globeIcon, false);
								GameObject_Ext.SetIsVisible(tickMarkImage, true);
							}
							else
							{
								if (!GameObject_Ext.IsVisible(goalRewardPanel.gameObject) || !GameObject_Ext.IsVisible(rewardIcon))
								{
									ScaleElement(goalRewardPanel.gameObject);
								}
								
								if (arrowElement != null)
								{
									GameObject_Ext.SetIsVisible(arrowElement, true);
								}
								
								// A reached goal whose reward is not yet collected keeps its
								// config on the panel and shows the arrow.
								goalRewardPanel.m_GoalConfig = goalConfig;
								
								GameObject_Ext.SetIsVisible(goalRewardPanel.gameObject, true);
								GameObject_Ext.SetIsVisible(rewardIcon, true);
								GameObject_Ext.SetIsVisible(globeIcon, false);
								GameObject_Ext.SetIsVisible(tickMarkImage, false);
							}
						}
					}
				}
			}
			
			// Contribution stays possible only while the event info allows it; Update watches this
			// flag to run a one-time refresh after contribution closes.
			panel.m_ContributeButton.interactable = mEventInfo.CanContribute();
		}
		
		/// <summary>
		/// Updates the player's total and re-centres it with the sink icon, since the number's
		/// width changes.
		/// </summary>
		public void UpdatePersonalPanelSinkCountText()
		{
			GameObject_Ext.SetText(m_TopPanel.m_PersonalPanel.m_PlayerSinkCountText, SCUtilities.GetThousandsSeparatedStringFromInt(mPlayerInfo.GetSinkCount()));
			UIUtilities.AlignHorizontalCenter(m_TopPanel.m_PersonalPanel.m_PlayerSinkItemIcon.gameObject, m_TopPanel.m_PersonalPanel.m_PlayerSinkCountText);
		}
		
		/// <summary>
		/// Update calls this every frame on the personal tab. Negative remaining time shows as
		/// zero, the text is rewritten only when its string changes, and both time texts are
		/// visible only while contribution is open.
		/// </summary>
		public void UpdatePersonalPanelTimeText()
		{
			double remainingTime = mEventConfig.GetRemainingTime();
			
			if (remainingTime < 0)
			{
				remainingTime = 0;
			}
			
			string remainingTimeStr = SCUtilities.GetShortStringForTime(remainingTime);
			
			if (m_TopPanel.m_PersonalPanel.m_RemainingTimeText.text != remainingTimeStr)
			{
				GameObject_Ext.SetText(m_TopPanel.m_PersonalPanel.m_RemainingTimeText, remainingTimeStr);
			}
			
			GameObject_Ext.SetIsVisible(m_TopPanel.m_PersonalPanel.m_RemainingTimeText.gameObject, mEventInfo.CanContribute());
			m_TopPanel.m_PersonalPanel.m_RemainingTimeHeaderText.gameObject.SetActive(mEventInfo.CanContribute());
		}
		
		/// <summary>
		/// After the first contribution, the hidden contribution row fades in and the time texts
		/// tween back to their captured positions, reversing the shift from SetupPersonalPanel. The
		/// visibility check makes this happen only once.
		/// </summary>
		public void CheckAndShowPersonalSinkCountPanel()
		{
			if (!GameObject_Ext.IsVisible(m_TopPanel.m_PersonalPanel.m_PlayerContributionHeaderText.gameObject) && mPlayerInfo.GetSinkCount() > 0)
			{
				GameObject_Ext.SetIsVisible(m_TopPanel.m_PersonalPanel.m_PlayerContributionHeaderText.gameObject, true);
				GameObject_Ext.SetAlpha(m_TopPanel.m_PersonalPanel.m_PlayerContributionHeaderText.gameObject, 0.0f);
				SCUtilities.Fade(m_TopPanel.m_PersonalPanel.m_PlayerContributionHeaderText.gameObject, 0.3f, 0.1f, 1.0f);
				
				GameObject_Ext.SetIsVisible(m_TopPanel.m_PersonalPanel.m_PlayerSinkItemIcon.gameObject, true);
				GameObject_Ext.SetAlpha(m_TopPanel.m_PersonalPanel.m_PlayerSinkItemIcon.gameObject, 0.0f);
				SCUtilities.Fade(m_TopPanel.m_PersonalPanel.m_PlayerSinkItemIcon.gameObject, 0.3f, 0.1f, 1.0f);
				
				GameObject_Ext.SetIsVisible(m_TopPanel.m_PersonalPanel.m_PlayerSinkCountText.gameObject, true);
				GameObject_Ext.SetAlpha(m_TopPanel.m_PersonalPanel.m_PlayerSinkCountText.gameObject, 0.0f);
				SCUtilities.Fade(m_TopPanel.m_PersonalPanel.m_PlayerSinkCountText.gameObject, 0.3f, 0.1f, 1.0f);
				
				LeanTween.moveLocalY(m_TopPanel.m_PersonalPanel.m_RemainingTimeHeaderText.gameObject, m_RemainingTimeHeaderTextPos.y, 0.4f).setEaseInQuad();
				LeanTween.moveLocalY(m_TopPanel.m_PersonalPanel.m_RemainingTimeText.gameObject, m_RemainingTimeTextPos.y, 0.4f).setEaseInQuad();
			}
		}
		
		// GLOBAL PANEL
		public void SetupGlobalPanel()
		{
			int eligibilitySinkCount = mEventConfig.GetEligibilitySinkCountForLevel(mEventInfo.GetPlayerInfo().GetLevel());
			GameObject_Ext.SetIsVisible(m_TopPanel.m_GlobalPanel.gameObject, false);
			
			mEventInfo.LoadCompletionRewardIcon(m_TopPanel.m_GlobalPanel.m_CompletionRewardIcon, delegate(Texture2D texObj) {
				if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
				{
					mLoadedTextureNames.Add(texObj.name);
				}
			}, "gen_texture/CommunityEventDialog/");
			
			SCCommunityEventRewardConfig rewardConfig = mEventConfig.GetRewardConfigForLevel(mPlayerInfo.GetLevel());
			// The "+%s" pattern is handed to CStringWithFormat, which fills it with the separated
			// reward count.
			GameObject_Ext.SetText(m_TopPanel.m_GlobalPanel.m_RewardAmountText, CUtilities.CStringWithFormat("+%s", SCUtilities.GetThousandsSeparatedStringFromInt(rewardConfig.GetRewardItemCount())));
			
			mEventInfo.LoadSinkItemIcon(m_TopPanel.m_GlobalPanel.m_SinkItemIcon, delegate(Texture2D texObj) {
				if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
				{
					mLoadedTextureNames.Add(texObj.name);
				}
			}, "gen_texture/CommunityEventDialog/");
			
			GameObject_Ext.SetText(m_TopPanel.m_GlobalPanel.m_GoalSinkCountText, SCUtilities.GetThousandsSeparatedStringFromInt(mEventConfig.GetSinkItemCount()));
			
			string lockedText = CLocalizationManager.Instance().GetLocalizedStringForKey("CMNTY_GLBL_LCKD", string.Empty);
			lockedText = CUtilities.CStringWithFormat(lockedText, eligibilitySinkCount);
			
			GameObject_Ext.SetIsVisible(m_TopPanel.m_GlobalPanel.m_LockedText.gameObject, false);
			GameObject_Ext.SetText(m_TopPanel.m_GlobalPanel.m_LockedText, lockedText);
			
			GameObject_Ext.SetIsVisible(m_TopPanel.m_GlobalPanel.m_EventCompletionText.gameObject, false);
			GameObject_Ext.SetIsVisible(m_TopPanel.m_GlobalPanel.m_TimeUpText.gameObject, false);
			
			UpdateGlobalPanel();
		}
		
		/// <summary>
		/// The global list button follows eligibility, and the claim button stays enabled until the
		/// event reports the reward as given. Everything else changes only after contribution
		/// closes: time texts hide, the times-up text shows when the config is inactive, the
		/// completion text replaces the goal count once the global count reaches the target, and
		/// the claim button with its bounce appears when the event is completed and a successful
		/// reward can be claimed.
		/// </summary>
		public void UpdateGlobalPanel()
		{
			Button bottomPanelListButton = m_BottomPanel.m_GlobalList.GetComponent<Button>();
			
			if (bottomPanelListButton != null)
			{
				bottomPanelListButton.interactable = mEventInfo.IsPlayerEligibleForGlobalEvent();
			}
			
			m_TopPanel.m_GlobalPanel.m_ClaimButton.interactable = !mEventInfo.HasRewarded();
			
			if (!mEventInfo.CanContribute())
			{
				GameObject_Ext.SetIsVisible(m_TopPanel.m_GlobalPanel.m_RemainingTimeText.gameObject, false);
				GameObject_Ext.SetIsVisible(m_TopPanel.m_GlobalPanel.m_RemainingTimeHeaderText.gameObject, false);
				
				if (!mEventConfig.IsActive())
				{
					GameObject_Ext.SetIsVisible(m_TopPanel.m_GlobalPanel.m_TimeUpText.gameObject, true);
					GameObject_Ext.SetText(m_TopPanel.m_GlobalPanel.m_TimeUpText, CLocalizationManager.Instance().GetLocalizedStringForKey("CMNTY_TIMES_UP", string.Empty));
				}
				else
				{
					GameObject_Ext.SetIsVisible(m_TopPanel.m_GlobalPanel.m_TimeUpText.gameObject, false);
				}
				
				if (mEventInfo.GetSinkCount() >= mEventConfig.GetSinkItemCount())
				{
					GameObject_Ext.SetIsVisible(m_TopPanel.m_GlobalPanel.m_CommunityGoalText.gameObject, false);
					GameObject_Ext.SetIsVisible(m_TopPanel.m_GlobalPanel.m_SinkItemIcon.gameObject, false);
					GameObject_Ext.SetIsVisible(m_TopPanel.m_GlobalPanel.m_GoalSinkCountText.gameObject, false);
					
					GameObject_Ext.SetText(m_TopPanel.m_GlobalPanel.m_EventCompletionText, CLocalizationManager.Instance().GetLocalizedStringForKey("CMNTY_EVNT_CMPLTD", string.Empty));
					GameObject_Ext.SetIsVisible(m_TopPanel.m_GlobalPanel.m_EventCompletionText.gameObject, true);
				}
				else
				{
					GameObject_Ext.SetIsVisible(m_TopPanel.m_GlobalPanel.m_EventCompletionText.gameObject, false);
				}
				
				if (mEventInfo.GetState() == (int)SCCommunityEventState.eSCCommunityEventStateCompleted)
				{
					GameObject_Ext.SetText(m_TopPanel.m_GlobalPanel.m_RewardText, CLocalizationManager.Instance().GetLocalizedStringForKey("REWARD", string.Empty));
					
					if (mEventInfo.CanClaimSuccessfulReward())
					{
						GameObject_Ext.SetIsVisible(m_TopPanel.m_GlobalPanel.m_ClaimButton.gameObject, true);
						GameObject_Ext.SetIsVisible(m_TopPanel.m_GlobalPanel.m_ClaimText.gameObject, true);
						ShowClaimButtonAnimation();
					}
				}
				else
				{
					GameObject_Ext.SetText(m_TopPanel.m_GlobalPanel.m_RewardText, CLocalizationManager.Instance().GetLocalizedStringForKey("WAIT_RWD", string.Empty));
				}
			}
			
			// The counter and time text refresh on every call, whatever the contribution state.
			UpdateGlobalPanelCounterProgress();
			UpdateGlobalPanelTimeText();
		}
		
		// LOCKED GLOBAL
		public void SetupLockedGlobalPanel()
		{
			SCCommunityEventRewardConfig rewardConfig = mEventConfig.GetRewardConfigForLevel(mPlayerInfo.GetLevel());
			GameObject_Ext.SetIsVisible(m_TopPanel.m_LockedGlobalPanel.gameObject, false);
			
			mEventInfo.LoadCompletionRewardIcon(m_TopPanel.m_LockedGlobalPanel.m_RewardIcon, delegate(Texture2D texObj) {
				if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
				{
					mLoadedTextureNames.Add(texObj.name);
				}
			}, "gen_texture/CommunityEventDialog/");
			
			GameObject_Ext.SetText(m_TopPanel.m_LockedGlobalPanel.m_RewardAmountText, CUtilities.CStringWithFormat("+%s", SCUtilities.GetThousandsSeparatedStringFromInt(rewardConfig.GetRewardItemCount())));
			GameObject_Ext.SetText(m_TopPanel.m_LockedGlobalPanel.m_DescriptionText, CLocalizationManager.Instance().GetLocalizedStringForKey("CMNTY_LCK_DESC", string.Empty));
		}
		
		/// <summary>
		/// Bottom panel for the global tab, shown only to eligible players. It stays active unless
		/// post-completion contribution is enabled and the event is completing or completed. The
		/// rank 1 reward text is filled but kept hidden. An empty leaderboard fades in the
		/// no-friend text, and FadeInAnimationEnded then fades it out again.
		/// </summary>
		private void ShowBottomPanelForGlobalEvent()
		{
			if (mEventInfo.IsPlayerEligibleForGlobalEvent())
			{
				m_BottomPanel.gameObject.SetActive(!SCGameVariablesConfigManager.Instance().CanContributeAfterCommunityEventCompletion() || (mEventInfo.GetState() != (int)SCCommunityEventState.eSCCommunityEventStateCompleting &&
																								!(mEventInfo.GetState() == (int)SCCommunityEventState.eSCCommunityEventStateCompleted)));
				
				SCCommunityEventRewardConfig rewardConfig = mEventConfig.GetLeaderboardRewardConfigForLevel(mEventInfo.GetPlayerInfo().GetLevel(), 1);
				
				GameObject_Ext.SetIsVisible(m_BottomPanel.m_GlobalList, true);
				GameObject_Ext.SetIsVisible(m_BottomPanel.m_NoFriendInfoText.gameObject, false);
				
				GameObject_Ext.SetText(m_BottomPanel.m_ContributorsText1, CLocalizationManager.Instance().GetLocalizedStringForKey("CMNTY_EVNT_TOP_CONT_TEXT", string.Empty));
				GameObject_Ext.SetText(m_BottomPanel.m_ContributorsText2, CUtilities.CStringWithFormat("+%s", SCUtilities.GetThousandsSeparatedStringFromInt(rewardConfig.GetRewardItemCount())));
				GameObject_Ext.SetIsVisible(m_BottomPanel.m_ContributorsText2.gameObject, false);
				
				List<SCCommunityPlayerInfo> communityPlayerInfos = mEventInfo.GetLeaderboardPlayerInfos();
				
				if (communityPlayerInfos.Count == 0)
				{
					GameObject_Ext.SetIsVisible(m_BottomPanel.m_NoFriendInfoText.gameObject, true);
					GameObject_Ext.SetAlpha(m_BottomPanel.m_NoFriendInfoText.gameObject, 0.0f);
					SCUtilities.Fade(m_BottomPanel.m_NoFriendInfoText.gameObject, 1.0f, 0.0f, 1.0f, null, FadeInAnimationEnded);
				}
			}
			else
			{
				GameObject_Ext.SetIsVisible(m_BottomPanel.gameObject, false);
			}
		}
		
		/// <summary>
		/// Same layout rules as the global version but for the friends list; an empty friends list
		/// gets the same fade-in then fade-out of the no-friend text.
		/// </summary>
		private void ShowBottomPanelForPersonalEvent()
		{
			if (mEventInfo.IsPlayerEligibleForGlobalEvent())
			{
				m_BottomPanel.gameObject.SetActive(!SCGameVariablesConfigManager.Instance().CanContributeAfterCommunityEventCompletion() || (mEventInfo.GetState() != (int)SCCommunityEventState.eSCCommunityEventStateCompleting &&
				                                                                !(mEventInfo.GetState() == (int)SCCommunityEventState.eSCCommunityEventStateCompleted)));
				
				GameObject_Ext.SetIsVisible(m_BottomPanel.m_LocalList, true);
				GameObject_Ext.SetIsVisible(m_BottomPanel.m_ContributorsText2.gameObject, false);
				GameObject_Ext.SetIsVisible(m_BottomPanel.m_NoFriendInfoText.gameObject, false);
				
				GameObject_Ext.SetText(m_BottomPanel.m_ContributorsText1, CLocalizationManager.Instance().GetLocalizedStringForKey("CMNTY_EVNT_TOP_FRND_TEXT", string.Empty));
				
				List<SCCommunityPlayerInfo> communityPlayerInfos = mEventInfo.GetFriendPlayerInfos();
				
				if (communityPlayerInfos.Count == 0)
				{
					GameObject_Ext.SetIsVisible(m_BottomPanel.m_NoFriendInfoText.gameObject, true);
					GameObject_Ext.SetAlpha(m_BottomPanel.m_NoFriendInfoText.gameObject, 0.0f);
					SCUtilities.Fade(m_BottomPanel.m_NoFriendInfoText.gameObject, 1.0f, 0.0f, 1.0f, null, FadeInAnimationEnded);
				}
			}
			else
			{
				GameObject_Ext.SetIsVisible(m_BottomPanel.gameObject, false);
			}
		}
		
		/// <summary>
		/// Writes one decimal digit per amount text, least significant first. Example: 1234 with
		/// six texts gives 4,3,2,1,0,0. The style check uses the remaining value, so positions past
		/// the last real digit get the zero style, and digits beyond the number of texts are
		/// dropped.
		/// </summary>
		private void UpdateGlobalPanelCounterProgress()
		{
			CommunityEventContributionCountPanel panel = m_TopPanel.m_GlobalPanel.m_ContributionCountPanel;
			int uiSinkCount = mEventInfo.GetUISinkCount();
			
			for (int i = 0; i < panel.m_AmountTexts.Length; i++)
			{
				int mod = uiSinkCount % 10;
				string amountStr = CUtilities.CStringWithFormat("%d", mod);
				
				if (uiSinkCount > 0)
				{
					SCTextConfigManager.Instance().ApplyTextToTextComponent(panel.m_AmountTexts[i], "chty_cont_slot_amt", true);
					GameObject_Ext.SetColor(panel.m_AmountTexts[i], SCDefaults.SC_UI_COMM_DARK_BROWN_FONT_COLOR);
				}
				else
				{
					SCTextConfigManager.Instance().ApplyTextToTextComponent(panel.m_AmountTexts[i], "chty_cont_slot_amt_zero", true);
					GameObject_Ext.SetColor(panel.m_AmountTexts[i], SCDefaults.SC_UI_COMM_LITE_BROWN_FONT_COLOR);
				}
				
				GameObject_Ext.SetText(panel.m_AmountTexts[i], amountStr);
				
				uiSinkCount = uiSinkCount / 10;
			}
			
			// Fill is the share of the config's sink target, capped at 1 once the community passes
			// it.
			float progress = (float) mEventInfo.GetUISinkCount() / mEventConfig.GetSinkItemCount();
			m_TopPanel.m_GlobalPanel.m_ProgressElement.fillAmount = (progress > 1.0f ? 1.0f : progress);
			// Recording the count lets Update skip redrawing until the UI count moves again.
			mGlobalSinkCount = mEventInfo.GetUISinkCount();
		}
		
		/// <summary>
		/// Global counterpart of UpdatePersonalPanelTimeText, called every frame on the global tab;
		/// it clamps negatives to zero and writes the text only when it changes.
		/// </summary>
		private void UpdateGlobalPanelTimeText()
		{
			double remainingTime = mEventConfig.GetRemainingTime();
			
			if (remainingTime < 0)
			{
				remainingTime = 0;
			}
			
			string remainingTimeStr = SCUtilities.GetShortStringForTime((int) remainingTime);
			
			if (m_TopPanel.m_GlobalPanel.m_RemainingTimeText.text != remainingTimeStr)
			{
				GameObject_Ext.SetText(m_TopPanel.m_GlobalPanel.m_RemainingTimeText, remainingTimeStr);
			}
		}
		
		/// <summary>
		/// Both lists start inactive, and this dialog becomes their delegate before Reload, so each
		/// reload queries ListItemOrder and ListItemAtIndex here. OnEnterTab later shows the list
		/// that matches the tab.
		/// </summary>
		private void SetupBottomPanel()
		{
			GameObject_Ext.SetIsVisible(m_BottomPanel.gameObject, true);
			
			m_BottomPanel.m_LocalList.SetActive(false);
			ListHandler listHandler = m_BottomPanel.m_LocalList.GetComponent<ListHandler>();
			listHandler.ListDelegate = this;
			listHandler.Reload();
			
			m_BottomPanel.m_GlobalList.SetActive(false);
			listHandler = m_BottomPanel.m_GlobalList.GetComponent<ListHandler>();
			listHandler.ListDelegate = this;
			listHandler.Reload();
			
			SetupPlayerPanel();
		}

		/// <summary>
		/// Hides the info truck and descriptions while a tutorial step is on screen; null
		/// references are skipped.
		/// </summary>
		private void HideCommunityEventInfo()
		{
			if (m_InfoTruckImage != null)
			{
				m_InfoTruckImage.gameObject.SetActive(false);
			}
			
			if (m_InfoDesc1Text != null)
			{
				m_InfoDesc1Text.gameObject.SetActive(false);
			}
			
			if (m_InfoDesc2Text != null)
			{
				m_InfoDesc2Text.gameObject.SetActive(false);
			}
		}
		
		/// <summary>
		/// The event info refreshes its player data before the player's own contributor row is
		/// drawn.
		/// </summary>
		private void SetupPlayerPanel()
		{
			GameObject_Ext.SetIsVisible(m_BottomPanel.m_ContributorsBlockPanel.gameObject, true);
			mEventInfo.CheckAndUpdatePlayerInfo();
			UpdatePlayerPanel();
		}

		private void UpdatePlayerPanel()
		{
			UpdateListElement(m_BottomPanel.m_ContributorsBlockPanel, mPlayerInfo);
		}
		
		/// <summary>
		/// Hides the leaving tab's panel and list and makes its tab buttons tappable again. Leaving
		/// the global tab also stops the contribution animation and resets its state to None, so
		/// re-entering starts the chain over. A null tab matches no branch and does nothing.
		/// </summary>
		private void OnExitTab(Button inTab)
		{
			Button tabBG = null;
			Button tabIcon = null;
			
			if (inTab == m_TopPanel.m_PersonalTab)
			{
				tabBG = m_TopPanel.m_PersonalTabBG;
				tabIcon = m_TopPanel.m_PersonalTabIcon;
				GameObject_Ext.SetIsVisible(m_TopPanel.m_PersonalPanel.gameObject, false);
				GameObject_Ext.SetIsVisible(m_BottomPanel.m_LocalList, false);
			}
			else if (inTab == m_TopPanel.m_GlobalTab)
			{
				tabBG = m_TopPanel.m_GlobalTabBG;
				tabIcon = m_TopPanel.m_GlobalTabIcon;
				GameObject_Ext.SetIsVisible(m_TopPanel.m_GlobalPanel.gameObject, false);
				GameObject_Ext.SetIsVisible(m_BottomPanel.m_GlobalList, false);
				
				if (GameObject_Ext.IsVisible(m_TopPanel.m_LockedGlobalPanel.gameObject))
				{
					GameObject_Ext.SetIsVisible(m_TopPanel.m_LockedGlobalPanel.gameObject, false);
				}
				
				RemoveContributionAnimation();
			}
			
			if (tabBG != null)
			{
				tabBG.interactable = true;
			}
			
			if (tabIcon != null)
			{
				tabIcon.interactable = true;
			}
		}
		
		/// <summary>
		/// Switching to the tab that is already selected does nothing, so panels are not rebuilt on
		/// repeated taps.
		/// </summary>
		private void SelectTab(Button inTab)
		{
			if (mSelectedTab != inTab)
			{
				OnExitTab(mSelectedTab);
				mSelectedTab = inTab;
				OnEnterTab(mSelectedTab);
			}
		}
		
		/// <summary>
		/// Shows and refreshes the entered tab and disables its tab buttons, which leaves only the
		/// other tab tappable. Ineligible players see the locked panel on the global tab instead of
		/// the global panel.
		/// </summary>
		private void OnEnterTab(Button inTab)
		{
			Button tabBG = null;
			Button tabIcon = null;
			
			if (inTab == m_TopPanel.m_PersonalTab)
			{
				tabBG = m_TopPanel.m_PersonalTabBG;
				tabIcon = m_TopPanel.m_PersonalTabIcon;
				GameObject_Ext.SetIsVisible(m_TopPanel.m_PersonalPanel.gameObject, true);
				UpdatePersonalPanel();
				ShowBottomPanelForPersonalEvent();
			}
			else if (inTab == m_TopPanel.m_GlobalTab)
			{
				// Resets the UI sink count refresh delta whenever the global tab opens.
				SCCommunityEventManager.Instance().SetEventUISinkCountRefreshDelta(0.0f);
				tabBG = m_TopPanel.m_GlobalTabBG;
				tabIcon = m_TopPanel.m_GlobalTabIcon;
				
				if (mEventInfo.IsPlayerEligibleForGlobalEvent())
				{
					GameObject_Ext.SetIsVisible(m_TopPanel.m_GlobalPanel.gameObject, true);
				}
				else
				{
					GameObject_Ext.SetIsVisible(m_TopPanel.m_LockedGlobalPanel.gameObject, true);
				}
				
				UpdateGlobalPanel();
				ShowBottomPanelForGlobalEvent();
			}
			
			if (tabBG != null)
			{
				tabBG.interactable = false;
			}
			
			if (tabIcon != null)
			{
				tabIcon.interactable = false;
			}
		}
		
		/// <summary>
		/// Sets the counter to the owned stock, or 1 when none is owned. When post-completion
		/// contribution is enabled, the maximum is recomputed; during completing or completed, an
		/// eligible player with unfinished personal goals is capped at what the last goal still
		/// needs. Example: last goal 100, sink count 90, batch maximum 20: 100 &lt;= 110, so the
		/// maximum becomes 10.
		/// </summary>
		private void SetCounterElementCount()
		{
			int itemCount = GetAvailableSinkItemInTheStore();
			
			if (SCGameVariablesConfigManager.Instance().CanContributeAfterCommunityEventCompletion())
			{
				int maxSinkCount = mEventConfig.GetMaxSinkCountAtATimeForLevel(mPlayerInfo.GetLevel());
				
				if (mEventInfo.GetState() == (int)SCCommunityEventState.eSCCommunityEventStateCompleting ||
				    mEventInfo.GetState() == (int)SCCommunityEventState.eSCCommunityEventStateCompleted)
				{
					if (mEventInfo.IsPlayerEligibleForGlobalEvent() && !mEventInfo.HasPlayerCompletedPersonalGoals())
					{
						SCCommunityEventConfig eventConfig = SCCommunityEventConfigManager.Instance.GetCommunityEventConfigWithId(mEventInfo.GetId());
						List<SCCommunityEventGoalConfig> goalConfigs = eventConfig.GetPersonalGoalConfigsForLevel(mPlayerInfo.GetLevel());
						
						if (goalConfigs.Count != 0 && (goalConfigs[goalConfigs.Count - 1].GetCount() <= mPlayerInfo.GetSinkCount() + maxSinkCount))
						{
							maxSinkCount = goalConfigs[goalConfigs.Count - 1].GetCount() - mPlayerInfo.GetSinkCount();
						}
					}
				}
				
				m_TopPanel.m_PersonalPanel.m_CounterPanel.SetMaxCount(maxSinkCount);
			}
			
			m_TopPanel.m_PersonalPanel.m_CounterPanel.SetCount(itemCount > 0 ? itemCount : 1);
		}
		
		/// <summary>
		/// Reads stock of the sink item from cooked recipes or available ingredients by entity
		/// type; a missing entry or any other type yields 0.
		/// </summary>
		private int GetAvailableSinkItemInTheStore()
		{
			int itemCount = 0;
			SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint) mEventConfig.GetSinkItemId());
			
			if (gameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
			{
				Dictionary<uint, uint> cookedRecipes = SCGameStateManager.Instance.GetCookedRecipes();
				
				if (cookedRecipes.ContainsKey(gameEntity.GetEntityID()))
				{
					itemCount = (int) cookedRecipes[gameEntity.GetEntityID()];
				}
			}
			else if (gameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
			{
				Dictionary<uint, uint> availableIngredients = SCGameStateManager.Instance.GetAvailableIngredients();
				
				if (availableIngredients.ContainsKey(gameEntity.GetEntityID()))
				{
					itemCount = (int) availableIngredients[gameEntity.GetEntityID()];
				}
			}
			
			return itemCount;
		}
		
		/// <summary>
		/// True only when contribution is closed and nothing is left to show: no claimable
		/// successful reward, no unclaimed personal goal reward, and none of the collection,
		/// success or top contributor dialogs visible. Update and the event callbacks call it to
		/// close automatically.
		/// </summary>
		private bool ShouldCloseDialog()
        {
			return !mEventInfo.CanContribute() &&
				   !(mEventInfo.CanClaimReward() && mEventInfo.CanClaimSuccessfulReward()) &&
				   !mEventInfo.HasPlayerUnclaimedPersonalGoalReward() &&
				   !SceneHandler.Instance().IsEntityCollectionDialogVisible(30008) &&
				   !SceneHandler.Instance().IsCommunityEventSuccessDialogVisible() &&
				   !SceneHandler.Instance().IsCommunityEventTopContributorDialogVisible();
        }
		
		/// <summary>
		/// First step of the contribution animation: the visible sink preview bounces, then
		/// ShowItemContributionMoveAnimation runs when that guide animation ends.
		/// </summary>
		private void ShowItemContributionAnimation()
		{
			GameObject gameObject = null;
			SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint) mEventConfig.GetSinkItemId());
			
			if (gameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
			{
				gameObject = m_TopPanel.m_PersonalPanel.m_SinkItemRecipe.gameObject;
			}
			else if (gameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
			{
				gameObject = m_TopPanel.m_PersonalPanel.m_SinkItemIngredient.gameObject;
			}
			
			AnimationManager.Instance().LoadGuideAnimationForElement(gameObject, "guide/attribute_pack_bounce", false, ShowItemContributionMoveAnimation);
		}
		
		/// <summary>
		/// Clones the hidden template under the same parent, fills it with the sink item's art, and
		/// over one second shrinks it to 0.65 while moving it along a bezier path to the player's
		/// sink icon. On completion ShowItemContributionAnimationDidEnd destroys the clone.
		/// </summary>
		private void ShowItemContributionMoveAnimation(object animation)
		{
			SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint) mEventConfig.GetSinkItemId());
			GameObject animElement = GameObject.Instantiate(m_SinkItemAnimElement) as GameObject;
			animElement.transform.SetParent(m_SinkItemAnimElement.GetComponent<RectTransform>().parent) ;
			RectTransform animElementRectTransform = animElement.GetComponent<RectTransform>();
			animElementRectTransform.localPosition = m_SinkItemAnimElement.transform.localPosition;
			animElementRectTransform.localScale = Vector3.one;
			SCGameObjectManager.Instance.FillItemForElement(animElement.GetComponent<Image>(), gameEntity.GetEntityType(), (int) gameEntity.GetEntityID(), true, null, "gen_texture/");
			GameObject_Ext.SetIsVisible  (animElement, true);
			
			float time = 1.0f;
		    LeanTween.scale(animElement, new Vector3(.65f, .65f), time);
			LeanTween.moveLocal(animElement, UIUtilities.GetBezierPath(animElement.transform.localPosition, m_TopPanel.m_PersonalPanel.m_PlayerSinkItemIcon.transform.localPosition), time).setEase(LeanTweenType.easeInQuad).setOnComplete(delegate() {
				ShowItemContributionAnimationDidEnd(animElement);
			});
		}
		
		/// <summary>
		/// Only on the personal tab. It takes the first goal reached but not collected, marks it
		/// collected before showing the dialog, and sets PersonalGoalRewardCollectionDidFinish as
		/// the finish callback, which runs this check again. The break makes goal rewards appear
		/// one dialog at a time, chained through that callback.
		/// </summary>
		private void CheckAndShowPersonalGoalRewardDialogs()
		{
			if (mSelectedTab == m_TopPanel.m_PersonalTab)
			{
				for (int i = 0; i < mGoalConfigs.Count; i++)
				{
					SCCommunityEventGoalConfig goalConfig = mGoalConfigs[i];
				
					if (mPlayerInfo.GetSinkCount() >= goalConfig.GetCount() && !mEventInfo.HasCollectedReward(goalConfig.GetId()))
					{
						mEventInfo.SetCollectedReward(goalConfig.GetId(), true);
						List<KeyValuePair<int, int>> itemKeyValueList = new List<KeyValuePair<int, int>>();
						itemKeyValueList.Add(new KeyValuePair<int, int>(goalConfig.GetRewardItemId(), goalConfig.GetRewardItemCount()));
						SceneHandler.Instance().ShowEntityCollectionDialog(itemKeyValueList, 30008, 90);
						EntityCollectionDialog collectionDialog = SceneHandler.Instance().GetDialogScene<EntityCollectionDialog>(SceneHandler.SceneType.EntityCollectionDialog);
						
						if (collectionDialog != null)
						{
							collectionDialog.SetDialogShowStartScale(0.001f);
							collectionDialog.SetCollectionDidFinishSelector(PersonalGoalRewardCollectionDidFinish);
						}
						
						SendGoalRewardEvent(goalConfig);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Drives the contribution animation state machine, called every frame from Update on the
		/// global tab. A UI count behind the real sink count means Begin; otherwise Wait while
		/// contribution is open, else End. Each transition runs only when the state differs, so
		/// clips are not restarted every frame.
		/// </summary>
		private void CheckAndShowContributionAnimation()
		{
			SCCommunityEventInfo inEventInfo = SCCommunityEventManager.Instance().GetCommunityEventInfo();
			
			if (inEventInfo.GetUISinkCount() < inEventInfo.GetSinkCount())
			{
				if (mContributionAnimationState != CommunityEventContributionAnimationState.CommunityEventContributionAnimationStateBegin)
				{
					CheckAndShowBeginContributionAnimation();
				}
			}
			else
			{
				if (mEventInfo.CanContribute())
				{
					if (mContributionAnimationState != CommunityEventContributionAnimationState.CommunityEventContributionAnimationStateWait)
					{
						CheckAndShowWaitContributionAnimation();
					}
				}
				else if (mContributionAnimationState != CommunityEventContributionAnimationState.CommunityEventContributionAnimationStateEnd)
				{
					CheckAndShowEndContributionAnimation();
				}
			}
		}
		
		private void RemoveContributionAnimation()
		{
			GameObject_Ext.RemoveAllAnimations(m_TopPanel.m_GlobalPanel.m_ContributionAnimElement);
			mContributionAnimationState = CommunityEventContributionAnimationState.CommunityEventContributionAnimationStateNone;
		}
		
		/// <summary>
		/// From Wait it plays the begin clip directly. From any other state it plays the start clip
		/// first, whose end callback then continues to the begin clip because the state is now
		/// Begin.
		/// </summary>
		private void CheckAndShowBeginContributionAnimation()
		{
			CommunityEventContributionAnimationState prevContributionAnimationState = mContributionAnimationState;
			mContributionAnimationState = CommunityEventContributionAnimationState.CommunityEventContributionAnimationStateBegin;
			GameObject_Ext.RemoveAllAnimations(m_TopPanel.m_GlobalPanel.m_ContributionAnimElement);
				
			if (prevContributionAnimationState == CommunityEventContributionAnimationState.CommunityEventContributionAnimationStateWait)
			{
				LoadCommunityContributionAnimation(m_TopPanel.m_GlobalPanel.m_ContributionAnimElement, mEventConfig.GetSinkItemId(), "ui/charity_contribution_begin_anim", "assets/images/ui_graphics/charity_scene", false, BeginContributionAnimationEnded);
			}
			else
			{
				LoadCommunityContributionAnimation(m_TopPanel.m_GlobalPanel.m_ContributionAnimElement, mEventConfig.GetSinkItemId(), "ui/charity_contribution_start_anim", "assets/images/ui_graphics/charity_scene", false, StartContributionAnimationEnded);
			}
		}
		
		/// <summary>
		/// From Begin, the playing clip is switched to play once and then hands over to
		/// LoopContributionAnimationEnded. That plays the end clip, then
		/// EndContributionAnimationEnded sees Wait and plays start, and
		/// StartContributionAnimationEnded then loops the wait clip. From any other state it
		/// restarts from the start clip.
		/// </summary>
		private void CheckAndShowWaitContributionAnimation()
		{
			CommunityEventContributionAnimationState prevContributionAnimationState = mContributionAnimationState;
			mContributionAnimationState = CommunityEventContributionAnimationState.CommunityEventContributionAnimationStateWait;
				
			if (prevContributionAnimationState == CommunityEventContributionAnimationState.CommunityEventContributionAnimationStateBegin)
			{
				// If there is no child clip or it has no AnimationElement, the hand-over is called
				// directly instead of waiting for a clip end.
				if (m_TopPanel.m_GlobalPanel.m_ContributionAnimElement.transform.childCount > 0)
				{
					AnimationElement animElement = m_TopPanel.m_GlobalPanel.m_ContributionAnimElement.transform.GetChild(0).GetComponent<AnimationElement>();
					
					if (animElement != null)
					{
						animElement.SetPlayMode(ePlayMode.Once);
						animElement.OnAnimationDidEndSelector = LoopContributionAnimationEnded;
					}
					else
					{
						LoopContributionAnimationEnded(m_TopPanel.m_GlobalPanel.m_ContributionAnimElement);
					}
				}
				else
				{
					LoopContributionAnimationEnded(m_TopPanel.m_GlobalPanel.m_ContributionAnimElement);
				}
			}
			else
			{
				GameObject_Ext.RemoveAllAnimations(m_TopPanel.m_GlobalPanel.m_ContributionAnimElement);
				LoadCommunityContributionAnimation(m_TopPanel.m_GlobalPanel.m_ContributionAnimElement, mEventConfig.GetSinkItemId(), "ui/charity_contribution_start_anim", "assets/images/ui_graphics/charity_scene", false, StartContributionAnimationEnded);
			}
		}
		
		/// <summary>
		/// From Begin or Wait, the current clip finishes once, then the end clip plays, and
		/// EndContributionAnimationEnded sees End and loops the stop clip. From None it loops the
		/// stop clip right away.
		/// </summary>
		private void CheckAndShowEndContributionAnimation()
		{
			CommunityEventContributionAnimationState prevContributionAnimationState = mContributionAnimationState;
			mContributionAnimationState = CommunityEventContributionAnimationState.CommunityEventContributionAnimationStateEnd;
				
			if (prevContributionAnimationState == CommunityEventContributionAnimationState.CommunityEventContributionAnimationStateBegin ||
			    prevContributionAnimationState == CommunityEventContributionAnimationState.CommunityEventContributionAnimationStateWait)
			{
				if (m_TopPanel.m_GlobalPanel.m_ContributionAnimElement.transform.childCount > 0)
				{
					AnimationElement animElement = m_TopPanel.m_GlobalPanel.m_ContributionAnimElement.transform.GetChild(0).GetComponent<AnimationElement>();
					
					if (animElement != null)
					{
						animElement.SetPlayMode(ePlayMode.Once);
						animElement.OnAnimationDidEndSelector = LoopContributionAnimationEnded;
					}
					else
					{
						LoopContributionAnimationEnded(m_TopPanel.m_GlobalPanel.m_ContributionAnimElement);
					}
				}
				else
				{
					LoopContributionAnimationEnded(m_TopPanel.m_GlobalPanel.m_ContributionAnimElement);
				}
			}
			else
			{
				GameObject_Ext.RemoveAllAnimations(m_TopPanel.m_GlobalPanel.m_ContributionAnimElement);
				LoadCommunityContributionAnimation(m_TopPanel.m_GlobalPanel.m_ContributionAnimElement, mEventConfig.GetSinkItemId(), "ui/charity_contribution_stop_anim", "assets/images/ui_graphics/charity_scene", true);
			}
		}
		
		/// <summary>
		/// After the start clip, Begin or End continues to the begin clip and Wait loops the wait
		/// clip; in None the element is left empty.
		/// </summary>
		private void StartContributionAnimationEnded(object inAnimObj)
		{
			GameObject_Ext.RemoveAllAnimations(m_TopPanel.m_GlobalPanel.m_ContributionAnimElement);
				
			if (mContributionAnimationState == CommunityEventContributionAnimationState.CommunityEventContributionAnimationStateBegin ||
			    mContributionAnimationState == CommunityEventContributionAnimationState.CommunityEventContributionAnimationStateEnd)
			{
				LoadCommunityContributionAnimation(m_TopPanel.m_GlobalPanel.m_ContributionAnimElement ,mEventConfig.GetSinkItemId(), "ui/charity_contribution_begin_anim", "assets/images/ui_graphics/charity_scene", false, BeginContributionAnimationEnded);
			}
			else if (mContributionAnimationState == CommunityEventContributionAnimationState.CommunityEventContributionAnimationStateWait)
			{
				LoadCommunityContributionAnimation(m_TopPanel.m_GlobalPanel.m_ContributionAnimElement, mEventConfig.GetSinkItemId(), "ui/charity_contribution_wait_anim", "assets/images/ui_graphics/charity_scene", true);
			}
		}
		
		/// <summary>
		/// After the begin clip, Begin loops the loop clip and End plays the end clip; any other
		/// state leaves the element empty.
		/// </summary>
		private void BeginContributionAnimationEnded(object inAnimObj)
		{
			GameObject_Ext.RemoveAllAnimations(m_TopPanel.m_GlobalPanel.m_ContributionAnimElement);
				
			if (mContributionAnimationState == CommunityEventContributionAnimationState.CommunityEventContributionAnimationStateBegin)
			{
				LoadCommunityContributionAnimation(m_TopPanel.m_GlobalPanel.m_ContributionAnimElement, mEventConfig.GetSinkItemId(), "ui/charity_contribution_loop_anim", "assets/images/ui_graphics/charity_scene", true);
			}
			else if (mContributionAnimationState == CommunityEventContributionAnimationState.CommunityEventContributionAnimationStateEnd)
			{
				LoadCommunityContributionAnimation(m_TopPanel.m_GlobalPanel.m_ContributionAnimElement, mEventConfig.GetSinkItemId(), "ui/charity_contribution_end_anim", "assets/images/ui_graphics/charity_scene", false, EndContributionAnimationEnded);
			}
		}
		
		/// <summary>
		/// Used as the one-shot end handler when leaving Begin or Wait; the end clip's own callback
		/// then chooses the next clip from the current state.
		/// </summary>
		private void LoopContributionAnimationEnded(object inAnimObj)
		{
			GameObject_Ext.RemoveAllAnimations(m_TopPanel.m_GlobalPanel.m_ContributionAnimElement);
			LoadCommunityContributionAnimation(m_TopPanel.m_GlobalPanel.m_ContributionAnimElement, mEventConfig.GetSinkItemId(), "ui/charity_contribution_end_anim", "assets/images/ui_graphics/charity_scene", false, EndContributionAnimationEnded);
		}
		
		/// <summary>
		/// After the end clip, Wait restarts the cycle with the start clip and End settles on the
		/// looping stop clip.
		/// </summary>
		private void EndContributionAnimationEnded(object inAnimObj)
		{
			GameObject_Ext.RemoveAllAnimations(m_TopPanel.m_GlobalPanel.m_ContributionAnimElement);
			
			if (mContributionAnimationState == CommunityEventContributionAnimationState.CommunityEventContributionAnimationStateWait)
			{
				LoadCommunityContributionAnimation(m_TopPanel.m_GlobalPanel.m_ContributionAnimElement, mEventConfig.GetSinkItemId(), "ui/charity_contribution_start_anim", "assets/images/ui_graphics/charity_scene", false, StartContributionAnimationEnded);
			}
			else if (mContributionAnimationState == CommunityEventContributionAnimationState.CommunityEventContributionAnimationStateEnd)
			{
				LoadCommunityContributionAnimation(m_TopPanel.m_GlobalPanel.m_ContributionAnimElement, mEventConfig.GetSinkItemId(), "ui/charity_contribution_stop_anim", "assets/images/ui_graphics/charity_scene", true);
			}
		}
		
		/// <summary>
		/// Pops an element: it jumps to 1.8 scale and bounces back to 1 over 0.85 seconds.
		/// </summary>
		private void ScaleElement(GameObject inEle)
		{
			RectTransform rectTransform = inEle.GetComponent<RectTransform>();
			rectTransform.localScale = new Vector3(1.8f, 1.8f, 1.0f);
			LeanTween.scale(inEle, new Vector3(1.0f, 1.0f, 1.0f), 0.85f).setEaseOutBounce();
		}

		/// <summary>
		/// Destroys the flying clone, bounces the player's sink icon and updates the count text as
		/// the item arrives; ItemContributionBounceAnimEnded runs when the bounce ends.
		/// </summary>
		private void ShowItemContributionAnimationDidEnd(object inObject)
		{
			if (inObject != null)
			{
				GameObject animElement = (GameObject) inObject;
				GameObject.Destroy(animElement);
				AnimationManager.Instance().LoadGuideAnimationForElement(m_TopPanel.m_PersonalPanel.m_PlayerSinkItemIcon.gameObject, "guide/attribute_pack_bounce", false, ItemContributionBounceAnimEnded);
				UpdatePersonalPanelSinkCountText();
			}
		}
		
		/// <summary>
		/// Final step after a contribution. An eligible player who has not completed the
		/// personal-goal-complete step gets that tutorial scheduled after one second plus
		/// analytics, and the panel refresh is skipped here. Otherwise the counter, personal panel,
		/// own row and lists refresh and goal reward dialogs are checked. User state is saved in
		/// both cases.
		/// </summary>
		public void ItemContributionBounceAnimEnded(object inObject)
		{
			if (mEventInfo.IsPlayerEligibleForGlobalEvent())
			{
				if (!SCTutorialManager.Instance().IsTutorialStepCompleted(PersonalGoalCompleteTapTutorial))
				{
					CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowCommunityEventPersonalGoalCompleteTutorial, SCUserInterfaceManager.Instance().GetUserInterfaceScene(), 1.0f);
					SCEventManager.Instance.SendCommunityEventPersonalGoal(mEventInfo.GetId(), mPlayerInfo.GetSinkCount());
					SCEventManager.Instance.SetCommunityEventEligibleForGlobalEventCustomDimension();
				}
				else
				{
					SetCounterElementCount();
					UpdatePersonalPanel();
					UpdatePlayerPanel();
					UpdateAllList();
					CheckAndShowPersonalGoalRewardDialogs();
				}
			}
			else
			{
				SetCounterElementCount();
				UpdatePersonalPanel();
				UpdatePlayerPanel();
				UpdateAllList();
				CheckAndShowPersonalGoalRewardDialogs();
			}
			
			SCUserStateManager.Instance.SaveUserStateForPlayer();
		}

		// BUTTON CALLBACKS
		public void OnCloseButtonClick(Button inButton)
		{
			SCAudioManager.SC_PLAY_SFX("tap");
			CloseDialog();
		}

		// TOP PANEL - PERSONAL TAB
		public void OnTopPanelPersonalTabClick(Button inButton)
		{
			SCAudioManager.SC_PLAY_SFX("tap");
			
			if (mEventInfo.NeedsToSyncServer() && !SCCommunityEventManager.Instance().IsSyncingEventInfoToTheServer())
			{
				SCCommunityEventManager.Instance().SyncEventInfoToServer();
			}
			
			SelectTab(m_TopPanel.m_PersonalTab);
		}
		
		// TOP PANEL - GLOBAL TAB
		public void OnTopPanelGlobalTabClick(Button inButton)
		{
			SCAudioManager.SC_PLAY_SFX("tap");
			
			if (mEventInfo.NeedsToSyncServer() && !SCCommunityEventManager.Instance().IsSyncingEventInfoToTheServer())
			{
				SCCommunityEventManager.Instance().SyncEventInfoToServer();
			}
			
			SelectTab(m_TopPanel.m_GlobalTab);
		}
		
		// PERSONAL TAB PANEL - CONTRIBUTE BUTTON
		public void OnPersonalPanelContributeButton(Button inButton)
		{
			SCAudioManager.SC_PLAY_SFX("tap");
			SinkItems(false);
		}
		
		// GLOBAL TAB PANEL - CLAIM REWARD BUTTON
		public void OnGlobalPanelClaimButton(Button inButton)
		{
			SCAudioManager.SC_PLAY_SFX("tap");
			
			if (mEventInfo.GetState() == (int)SCCommunityEventState.eSCCommunityEventStateCompleted)
			{
				SCCommunityEventManager.Instance().CheckAndRewardPlayer(RewardCollectionDidFinish);
				inButton.interactable = false;
			}
			else if (mEventInfo.GetState() == (int)SCCommunityEventState.eSCCommunityEventStateCompleting)
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowCommunityEventBufferDurationDialog();
			} 
			else
			{
				ShowFlyingTextForClaimButton();
			}
		}
		
		/// <summary>
		/// Ignores rows without player info and the player's own row. The name comes from the row's
		/// text, falling back to the player info. Navigation happens only for a non-empty game id:
		/// it loads the intro scene, opens the friend's restaurant 0.1 seconds later, and closes
		/// this dialog.
		/// </summary>
		public void OnContributorPanelBGClick(CommunityEventContributorPanel inPanel)
		{
			SCAudioManager.SC_PLAY_SFX("tap");
			SCPlayerInfo playerInfo = inPanel.mPlayerInfo;
			
			if (playerInfo != null && playerInfo.GetGameID() != mPlayerInfo.GetGameID())
			{
				string restaurantName = string.Empty;
				
				if (inPanel.m_RestaurantNameText != null)
				{
					restaurantName = inPanel.m_RestaurantNameText.text;
				}
				
				if (restaurantName.Length == 0)
				{
					restaurantName = playerInfo.GetRestaurantName();
				}
				
				if (playerInfo.GetGameID().Length > 0)
				{
					SCUserStateManager.Instance.SetFriendName(restaurantName);
					Neuron.CSceneManager.Instance().CurrentScene().GetComponent<SCMainScene>().LoadTempIntroScene();
					LeanTween.delayedCall(0.1f, delegate() {
						SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
						userInterfaceScene.ShowFriendRestaurantWithID(playerInfo.GetGameID());
					});
					CloseDialog();
				}
			}
		}
		
		/// <summary>
		/// The close button's interactable flag works as a once-only latch: it is disabled before
		/// closing, so calls from Update and the callbacks close the dialog once. Pending
		/// contributions are synced on the way out.
		/// </summary>
		public override void CloseDialog()
		{	
			if (m_CloseButton != null && m_CloseButton.interactable)
			{
				m_CloseButton.interactable = false;
				SceneHandler.Instance().CloseDialogScene(28002);
				
				if (mEventInfo.NeedsToSyncServer())
				{
					SCCommunityEventManager.Instance().SyncEventInfoToServer();
				}
				
				base.CloseDialog();
			}
		}

		/// <summary>
		/// Per-frame polling. When contribution closes while the contribute button is still
		/// enabled, both panels refresh once; UpdatePersonalRewardPanel then disables the button,
		/// so this does not repeat. When nothing more is to be shown, it triggers the reward check
		/// without a callback and closes.
		/// </summary>
		private void Update()
		{
			if (mSelectedTab == m_TopPanel.m_PersonalTab)
			{
				UpdatePersonalPanelTimeText();
			}
			else if (mSelectedTab == m_TopPanel.m_GlobalTab)
			{
				UpdateGlobalPanelTimeText();
				CheckAndShowContributionAnimation();
				
				if (mGlobalSinkCount != mEventInfo.GetUISinkCount())
				{
					UpdateGlobalPanelCounterProgress();
				}
			}
			
			if (mEventInfo != null && !mEventInfo.CanContribute())
			{
				if (m_TopPanel.m_PersonalPanel.m_ContributeButton.interactable)
				{
					UpdatePersonalPanel();
					UpdateGlobalPanel();
				}
				
				if (m_CloseButton.interactable && ShouldCloseDialog())
				{
					SCCommunityEventManager.Instance().CheckAndRewardPlayer(null);
					CloseDialog();
				}
			}
		}

		/// <summary>
		/// On first run the sink count tutorial step is shown, and the bottom panel and info texts
		/// are hidden so they do not cover it.
		/// </summary>
		public override void DialogShowComplete(object inObject)
		{
			base.DialogShowComplete(inObject);
			SCCommunityEventManager.Instance().SetEventUISinkCountRefreshDelta(0.0f);
			
			if (!SCTutorialManager.Instance().IsTutorialStepCompleted(PersonalSinkCountTapTutorial))
			{
				SCTutorialManager.Instance().ShowTutorialStep(PersonalSinkCountTapTutorial);
				GameObject_Ext.SetIsVisible(m_BottomPanel.gameObject, false);
				HideCommunityEventInfo();
			}
		}
		
		// LIST DELEGATES
		public Vector2 ListItemOrder(GameObject list)
		{
			Vector2 listOrder = Vector2.zero;
			
			if (list == m_BottomPanel.m_LocalList)
			{
				List<SCCommunityPlayerInfo> communityPlayerInfos = mEventInfo.GetFriendPlayerInfos();
				listOrder = new Vector2(1, communityPlayerInfos.Count);
			}
			else if (list == m_BottomPanel.m_GlobalList)
			{
				List<SCCommunityPlayerInfo> communityPlayerInfos = mEventInfo.GetLeaderboardPlayerInfos();
				listOrder = new Vector2(1, communityPlayerInfos.Count);
			}
			
			return listOrder;
		}
		
		/// <summary>
		/// Routes row creation to the friends or leaderboard builder; an unknown list gets null.
		/// </summary>
		public GameObject ListItemAtIndex(GameObject list, int x, int y)
		{
			GameObject obj = null;
			
			if (list == m_BottomPanel.m_LocalList)
			{
				obj = GetLocalLeaderboardElementAtIndex(x, y);
			}
			else if (list == m_BottomPanel.m_GlobalList)
			{
				obj = GetGlobalLeaderboardElementAtIndex(x, y);
			}
			
			return obj;
		}
		
		/// <summary>
		/// Cash cost of producing the missing items. A farm item costs its goodies times the count,
		/// e.g. 3 goodies each for 4 items is 12 goodies converted to cash. A recipe adds its
		/// ingredients' goodies and, for ingredients that are themselves recipes, their own
		/// ingredients' goodies plus their cook time as cash, then adds the top recipe's cook time.
		/// Only one level of nested recipes is expanded.
		/// </summary>
		private int GetBypassCashCount(int inItemId, int inRequiredCount)
		{
			int outputCash = 0;
			SCGameEntity entity = SCGameEntityManager.Instance.GetGameEntity((uint)inItemId);
			
			if (entity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe) 
			{
				if (entity != null && inRequiredCount > 0) 
				{
					List<SCAssociatedItemInfo> associatedItems = entity.GetAssociatedItems ();
					int totalGoodies = 0;
					int totalCash = 0;
					int totalCashForTime = 0;
		                
					for (int i = 0; i < associatedItems.Count; i++) 
					{
						SCGameEntity associatedEntity = SCGameEntityManager.Instance.GetGameEntity ((uint)associatedItems [i].mItemID);
						// Ingredient amounts scale with the number of missing items.
						int requiredCount = associatedItems [i].mCount * inRequiredCount;
		                    
						if (associatedEntity.GetEntityType () == SCGameEntityTypes.eSCGameEntityTypeRecipe) 
						{
							int tempTotalGoodies = 0;
							SCGameEntity tempAssociatedEntity = SCGameEntityManager.Instance.GetGameEntity ((uint)associatedItems [i].mItemID);
							List<SCAssociatedItemInfo> tempAssociatedItems = tempAssociatedEntity.GetAssociatedItems ();

							for (int j = 0; j < tempAssociatedItems.Count; j++) 
							{
								SCGameEntity tempAssociatedEntity2 = SCGameEntityManager.Instance.GetGameEntity ((uint)tempAssociatedItems [j].mItemID);
								tempTotalGoodies += tempAssociatedEntity2.GetGoodiesRequired () * tempAssociatedItems [j].mCount;
							}

							totalGoodies += tempTotalGoodies * requiredCount;
							totalCashForTime = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime ((uint)(tempAssociatedEntity.GetBuildTime () * requiredCount), SCTimeLinearType.eSCPurposeRecipeCook);
							totalCash += totalCashForTime;
						} 
						else 
						{
							totalGoodies += associatedEntity.GetGoodiesRequired () * requiredCount;
						}
					}
		                    
					totalCash += (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForGoodies ((uint)totalGoodies);
					totalCashForTime = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime ((uint)(entity.GetBuildTime () * inRequiredCount), SCTimeLinearType.eSCPurposeRecipeCook);
					totalCash += totalCashForTime;
					outputCash += totalCash;
				}
			} 
			else if (entity.GetEntityType () == SCGameEntityTypes.eSCGameEntityTypeFarmItems) 
			{
				int totalGoodies = 0;
		            
				totalGoodies += entity.GetGoodiesRequired () * inRequiredCount;
				outputCash = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForGoodies ((uint)totalGoodies);
			}
		        
		    return outputCash;
		}
		
		/// <summary>
		/// Contributes the counter's amount. Stock is spent when enough is owned, or when isInstant
		/// is set after an instant purchase. The player's sink count grows by the batch. The global
		/// count grows by the batch while the event is running, or by the player's whole total at
		/// the moment this batch makes them eligible. Example: eligibility 10, prior total 8, batch
		/// 3: the player reaches 11 and the global count gains 11.
		/// </summary>
		private void SinkItems(bool isInstant)
		{
			int selectedItemCount = m_TopPanel.m_PersonalPanel.m_CounterPanel.GetCount();
			
			if (selectedItemCount > 0)
			{
				SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint) mEventConfig.GetSinkItemId());
				int itemCount = GetAvailableSinkItemInTheStore();
				
				if (itemCount >= selectedItemCount || isInstant)
				{
					if (gameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
					{
						SCGameStateManager.Instance.UseRecipe(gameEntity.GetEntityID(), selectedItemCount);
					}
					else if (gameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
					{
						SCGameStateManager.Instance.UseIngredient(gameEntity.GetEntityID(), selectedItemCount);
					}
					
					// Eligibility is read before the player count changes, to detect crossing the
					// threshold with this batch.
					bool wasInGlobalEvent = mEventInfo.IsPlayerEligibleForGlobalEvent();
					mPlayerInfo.SetSinkCount(mPlayerInfo.GetSinkCount() + selectedItemCount);
					
					if (mEventInfo.IsPlayerEligibleForGlobalEvent())
					{
						if (wasInGlobalEvent)
						{
							if (mEventInfo.GetState() != (int)SCCommunityEventState.eSCCommunityEventStateCompleting &&
							    mEventInfo.GetState() != (int)SCCommunityEventState.eSCCommunityEventStateCompleted)
							{
								mEventInfo.SetSinkCount(mEventInfo.GetSinkCount() + selectedItemCount);
							}
						}
						else
						{
							mEventInfo.SetSinkCount(mEventInfo.GetSinkCount() + mPlayerInfo.GetSinkCount());
						}
						
						mEventInfo.UpdateRanks();
						SCEventManager.Instance.SendCommunityEventGlobalContribution(mEventInfo.GetId(), selectedItemCount);
					}
					else
					{
						SCEventManager.Instance.SetCommunityEventContributedFirstItemCustomDimension();
						SCEventManager.Instance.SendCommunityEventPersonalContribution(mEventInfo.GetId(), selectedItemCount);
					}
					
					// A pending sync is flagged only while the event is still running; the game
					// variables may also ask for an immediate sync.
					if (mEventInfo.GetState() != (int)SCCommunityEventState.eSCCommunityEventStateCompleting &&
					    mEventInfo.GetState() != (int)SCCommunityEventState.eSCCommunityEventStateCompleted)
					{
						mEventInfo.SetNeedsToSyncServer(true);
					}
					
					if (SCGameVariablesConfigManager.Instance().CanSyncCommunityEventInfoImmediately())
					{
						SCCommunityEventManager.Instance().SyncEventInfoToServer();
					}
					
					ShowItemContributionAnimation();
					CheckAndShowPersonalSinkCountPanel();
					
					// Crossing eligibility fills the loader completely (200, shown as 100) instead
					// of using the goal-based mapping.
					if (!wasInGlobalEvent && mEventInfo.IsPlayerEligibleForGlobalEvent())
					{
						UpdatePersonalLoaderAnim(200);
					}
					else
					{
						UpdatePersonalLoaderPanel();
					}
					
					CompleteContributeButtonTapTutorial();
				}
				else
				{
					// Not enough stock: the instant dialog prices only the shortfall, and on
					// confirm DoInstantSink calls SinkItems(true), which passes the stock check
					// and uses the full selected count.
					int cash = GetBypassCashCount((int)gameEntity.GetEntityID(), (selectedItemCount - itemCount));
					List<InstantPurchaseInfo> purchaseInfoList = new List<InstantPurchaseInfo>();
					InstantPurchaseInfo purchaseInfo;
			            
			        purchaseInfo = new InstantPurchaseInfo();
			        purchaseInfo.mEntityId = (int)gameEntity.GetEntityID();
			        purchaseInfo.mHaveCount = itemCount;
			        purchaseInfo.mNeedCount = selectedItemCount;
			        purchaseInfoList.Add(purchaseInfo);
			        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInstantDialog(SCInstantType.eSCInstantCounterItem, (uint)cash, purchaseInfoList, DoInstantSink, null, null);
				}
			}
		}
			
		private void DoInstantSink(object obj)
		{
			SinkItems(true);
		}
		
		/// <summary>
		/// Creates a row only for an index within the friends list and returns null otherwise. The
		/// click listener captures this row's panel, so each row opens its own player.
		/// </summary>
		private GameObject GetLocalLeaderboardElementAtIndex(int inX, int inY)
		{
			GameObject gameObject = null;
			List<SCCommunityPlayerInfo> communityPlayerInfos = mEventInfo.GetFriendPlayerInfos();
			
			if (inY < communityPlayerInfos.Count)
			{
				gameObject = GameObject.Instantiate(m_ListItemPrefab) as GameObject;
				CommunityEventContributorPanel contributorPanel = gameObject.GetComponent<CommunityEventContributorPanel>();
				contributorPanel.Setup();
				UpdateListElement(gameObject.GetComponent<CommunityEventContributorPanel>(), communityPlayerInfos[inY]);
				contributorPanel.m_BG.onClick.AddListener(delegate() {
					OnContributorPanelBGClick(contributorPanel);
				});
			}
			
			return gameObject;
		}
		
		/// <summary>
		/// Leaderboard counterpart of the friends row builder, with the same bounds check and click
		/// wiring.
		/// </summary>
		private GameObject GetGlobalLeaderboardElementAtIndex(int inX, int inY)
		{
			GameObject gameObject = null;
			List<SCCommunityPlayerInfo> communityPlayerInfos = mEventInfo.GetLeaderboardPlayerInfos();
			
			if (inY < communityPlayerInfos.Count)
			{
				gameObject = GameObject.Instantiate(m_ListItemPrefab) as GameObject;
				CommunityEventContributorPanel contributorPanel = gameObject.GetComponent<CommunityEventContributorPanel>();
				contributorPanel.Setup();
				UpdateListElement(contributorPanel, communityPlayerInfos[inY]);
				contributorPanel.m_BG.onClick.AddListener(delegate() {
					OnContributorPanelBGClick(contributorPanel);
				});
			}
			
			return gameObject;
		}

		/// <summary>
		/// A null row is ignored and null player info hides the row. The player's own row gets the
		/// highlighted text styles, a red background and an inactive button, and shows its rank
		/// badge only when eligible. A rank of 0 or less shows as 1. Ranks of 100 or more use the
		/// large badge, lower ranks the small one.
		/// </summary>
		private void UpdateListElement(CommunityEventContributorPanel inListItem, SCCommunityPlayerInfo inPlayerInfo)
		{
			if (inListItem != null)
			{
				if (inPlayerInfo != null)
				{
					GameObject_Ext.SetIsVisible(inListItem.gameObject, true);
					bool isNotInActiveOrFailedState = true;
					bool isUser = false;
						
					if (inPlayerInfo.GetGameID() == mPlayerInfo.GetGameID())
					{
						isUser = true;
						isNotInActiveOrFailedState = mEventInfo.IsPlayerEligibleForGlobalEvent();
						SCTextConfigManager.Instance().ApplyTextToTextComponent(inListItem.m_ContributionCountText, "chty_cont_blk_contribution_me");
						SCTextConfigManager.Instance().ApplyTextToTextComponent(inListItem.m_RestaurantNameText, "chty_cont_blk_rest_name_me");
					}
					else
					{
						SCTextConfigManager.Instance().ApplyTextToTextComponent(inListItem.m_ContributionCountText, "chty_cont_blk_contribution");
						SCTextConfigManager.Instance().ApplyTextToTextComponent(inListItem.m_RestaurantNameText, "chty_cont_blk_rest_name");
					}
					
					inListItem.mPlayerInfo = inPlayerInfo;

					if (isUser)
					{
						List<string> actualBGPathList = new List<string>();
						actualBGPathList.Add("assets/images/ui_graphics/charity_scene/charity_rank_red.png");
						actualBGPathList.Add("assets/images/ui_graphics/charity_scene/charity_rank_red_p.png");
						GameObject_Ext.SetGraphics(inListItem.m_BG.gameObject, actualBGPathList);
					}
					
					Button_Ext.SetIsActive(inListItem.m_BG.gameObject.GetComponent<Button>(), !(inPlayerInfo.GetGameID() == mPlayerInfo.GetGameID()));
					inListItem.m_SmallRankBG.interactable = !isUser;
					inListItem.m_LargeRankBG.interactable = !isUser;
					
					DynamicTextImage.AddDynamicTextImageToText(inListItem.m_RestaurantNameText);
					PlayerInfoLoader.LoadPlayerInfo(inListItem.m_PlayerPic, inListItem.m_RestaurantNameText, inPlayerInfo.GetGameID(), inPlayerInfo.GetFBID(), inPlayerInfo.GetGCID(), inPlayerInfo.GetRestaurantName());
					
					mEventInfo.LoadSinkItemIcon(inListItem.m_SinkItemIcon, delegate(Texture2D texObj) {
						if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
						{
							mLoadedTextureNames.Add(texObj.name);
						}
					}, "gen_texture/CommunityEventDialog/");
					
					GameObject_Ext.SetText(inListItem.m_ContributionCountText, SCUtilities.GetThousandsSeparatedStringFromInt(inPlayerInfo.GetSinkCount()));
					UIUtilities.AlignHorizontalCenter(inListItem.m_SinkItemIcon.gameObject, inListItem.m_ContributionCountText);
					
					int playerRank = inPlayerInfo.GetRank();
					
					if (playerRank <= 0)
					{
						playerRank = 1;
					}
					
					GameObject_Ext.SetText(inListItem.m_SmallRankNumberText, SCUtilities.GetThousandsSeparatedStringFromInt(playerRank));
					GameObject_Ext.SetText(inListItem.m_LargeRankNumberText, SCUtilities.GetThousandsSeparatedStringFromInt(playerRank));
					
					if (playerRank >= 100)
					{
						GameObject_Ext.SetIsVisible(inListItem.m_SmallRankBG.gameObject, false);
						GameObject_Ext.SetIsVisible(inListItem.m_SmallRankNumberText.gameObject, false);
						GameObject_Ext.SetIsVisible(inListItem.m_LargeRankBG.gameObject, isNotInActiveOrFailedState);
						GameObject_Ext.SetIsVisible(inListItem.m_LargeRankNumberText.gameObject, isNotInActiveOrFailedState);
					}
					else
					{
						GameObject_Ext.SetIsVisible(inListItem.m_SmallRankBG.gameObject, isNotInActiveOrFailedState);
						GameObject_Ext.SetIsVisible(inListItem.m_SmallRankNumberText.gameObject, isNotInActiveOrFailedState);
						GameObject_Ext.SetIsVisible(inListItem.m_LargeRankBG.gameObject, false);
						GameObject_Ext.SetIsVisible(inListItem.m_LargeRankNumberText.gameObject, false);
					}
				}
				else
				{
					GameObject_Ext.SetIsVisible(inListItem.gameObject, false);
				}
			}
		}
		
		/// <summary>
		/// Both lists are refreshed in place, without reloading their rows.
		/// </summary>
		private void UpdateAllList()
		{
			UpdateFriendPlayerList();
			UpdateLeaderboardPlayerList();
		}
		
		/// <summary>
		/// Refreshes only rows that already exist, up to the smaller of the info count and the
		/// handler's row count; new entries do not add rows.
		/// </summary>
		private void UpdateFriendPlayerList()
		{
			List<SCCommunityPlayerInfo> communityPlayerInfos = mEventInfo.GetFriendPlayerInfos();
			ListHandler listHandler = m_BottomPanel.m_LocalList.GetComponent<ListHandler>();
			
			for (int i = 0; i < communityPlayerInfos.Count && i < listHandler.ItemOrder.y; i++)
			{
				UpdateListElement(listHandler.GetObjectAtIndex(i, 0).GetComponent<CommunityEventContributorPanel>(), communityPlayerInfos[i]);
			}
		}
		
		private void UpdateLeaderboardPlayerList()
		{
			List<SCCommunityPlayerInfo> communityPlayerInfos = mEventInfo.GetLeaderboardPlayerInfos();
			ListHandler listHandler = m_BottomPanel.m_GlobalList.GetComponent<ListHandler>();
		
			for (int i = 0; i < communityPlayerInfos.Count && i < listHandler.ItemOrder.y; i++)
			{
				UpdateListElement(listHandler.GetObjectAtIndex(i, 0).GetComponent<CommunityEventContributorPanel>(), communityPlayerInfos[i]);
			}
		}
		
		/// <summary>
		/// Called with new event data: lists refresh, the selected tab refreshes (the personal
		/// panel too once contribution is closed), then the dialog closes if nothing is left to
		/// show.
		/// </summary>
		public void EventInfoDidUpdate(SCCommunityEventInfo inEventInfo)
		{
			UpdateAllList();
			
			if (mSelectedTab == m_TopPanel.m_PersonalTab)
			{
				if (!mEventInfo.CanContribute())
				{
					UpdatePersonalPanel();
				}
				
				UpdatePlayerPanel();
			}
			else if (mSelectedTab == m_TopPanel.m_GlobalTab)
			{
				if (!mEventInfo.CanContribute())
				{
					UpdatePersonalPanel();
				}
				
				UpdateGlobalPanel();
			}
			
			if (ShouldCloseDialog())
			{
				CloseDialog();
			}
		}
		
		/// <summary>
		/// Status change: refreshes the own row on the personal tab or the global panel on the
		/// global tab, then checks for automatic closing.
		/// </summary>
		public void EventStatusDidUpdate(SCCommunityEventInfo inEventInfo)
		{
			if (mSelectedTab == m_TopPanel.m_PersonalTab)
			{
				UpdatePlayerPanel();
			}
			else if (mSelectedTab == m_TopPanel.m_GlobalTab)
			{
				UpdateGlobalPanel();
			}
			
			if (ShouldCloseDialog())
			{
				CloseDialog();
			}
		}
		
		/// <summary>
		/// The count turns red when the selected amount exceeds stock, which means contributing
		/// will open the instant purchase dialog.
		/// </summary>
		public void CounterDidChange(object inObject)
		{
			CounterElement counterElement = (CounterElement) inObject;
			
			if (counterElement.m_CountText != null)
			{
				if (GetAvailableSinkItemInTheStore() >= counterElement.GetCount())
				{
					counterElement.m_CountText.color = UIUtilities.ConvertToUnityFontColor(SCDefaults.SC_UI_WHITE_TEXT_FONT_COLOR);
				}
				else
				{
					counterElement.m_CountText.color = UIUtilities.ConvertToUnityFontColor(SCDefaults.SC_UI_RED_TEXT_FONT_COLOR);
				}
			}
		}
		
		/// <summary>
		/// Acts only while this dialog is still active. It refreshes and reruns the goal check,
		/// which opens the next uncollected goal's dialog if there is one. While the event is
		/// running and the global info step is not completed, the global tutorial is scheduled two
		/// seconds later.
		/// </summary>
		private void PersonalGoalRewardCollectionDidFinish(object inObject)
		{
			CommunityEventDialog communityDialog = SceneHandler.Instance().GetDialogScene<CommunityEventDialog>(SceneHandler.SceneType.CommunityEventDialog);
			
			if (communityDialog != null && communityDialog.gameObject.activeSelf)
			{
				UpdatePersonalPanel();
				UpdatePlayerPanel();
				CheckAndShowPersonalGoalRewardDialogs();
				
				if (mEventInfo.GetState() != (int)SCCommunityEventState.eSCCommunityEventStateCompleting &&
				    mEventInfo.GetState() != (int)SCCommunityEventState.eSCCommunityEventStateCompleted &&
				    !SCTutorialManager.Instance().IsTutorialStepCompleted(ContributionOfGlobalEventInfoTutorial))
				{
					CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowCommunityEventGlobalTutorial, SCUserInterfaceManager.Instance().GetUserInterfaceScene(), 2.0f);
				}
			}
		}
		
		/// <summary>
		/// After the successful reward, analytics get the time left until the config's end and the
		/// reward is marked claimed. A leaderboard reward config for the player's rank opens the
		/// top contributor dialog; without one the event is terminated. State is saved, then the
		/// dialog closes or refreshes.
		/// </summary>
		private void RewardCollectionDidFinish(object inObj)
		{
			SCCommunityEventRewardConfig rewardConfig = mEventConfig.GetLeaderboardRewardConfigForLevel(mEventInfo.GetPlayerInfo().GetLevel(), mEventInfo.GetPlayerInfo().GetRank());
			double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
			double expirationTime = mEventConfig.GetEndTime();
			double timeLeft = expirationTime - currentTime;
			SCEventManager.Instance.SendCommunityEventCompleted(mEventInfo.GetId(), timeLeft);
			SCEventManager.Instance.SetCommunityEventGlobalCompletedCustomDimension();
			mEventInfo.SetClaimedSuccessfulReward(true);
			
			if (rewardConfig != null)
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowCommunityEventTopContributorDialog();
			}
			else
			{
				SCCommunityEventManager.Instance().TerminateCommunityEvent();
			}
			
			SCUserStateManager.Instance.SaveUserStateForPlayer();
			
			if (ShouldCloseDialog())
			{
				CloseDialog();
			}
			else
			{
				UpdatePersonalPanel();
				UpdateGlobalPanel();
			}
		}
		
		/// <summary>
		/// Callback after the top contributor reward: the dialog closes when nothing is left to
		/// show, otherwise both panels refresh.
		/// </summary>
		public void TopContributorRewardCollectionDidFinish(object inObj)
		{
			if (ShouldCloseDialog())
			{
				CloseDialog();
			}
			else
			{
				UpdatePersonalPanel();
				UpdateGlobalPanel();
			}
		}
		
		/// <summary>
		/// Shows the personal goal complete step only when it is not done and no other tutorial is
		/// active, hiding the bottom panel and info texts behind it.
		/// </summary>
		public void SetupCommunityEventPersonalGoalCompleteTutorial()
		{
			if (!SCTutorialManager.Instance().IsTutorialStepCompleted(PersonalGoalCompleteTutorial) && !SCTutorialManager.Instance().GetIsTutorialActive())
			{
				SCTutorialManager.Instance().ShowTutorialStep(PersonalGoalCompleteTutorial);
				m_BottomPanel.gameObject.SetActive(false);
				HideCommunityEventInfo();
			}
		}
		
		/// <summary>
		/// Runs the refresh that ItemContributionBounceAnimEnded skipped during the tutorial, saves
		/// state, and schedules the contribute button bounce one second later.
		/// </summary>
		public void SetupCommunityEventContributeTapTutorial()
		{
			SetCounterElementCount();
			UpdatePersonalPanel();
			UpdatePlayerPanel();
			UpdateAllList();
			CheckAndShowPersonalGoalRewardDialogs();
			SCUserStateManager.Instance.SaveUserStateForPlayer();
			CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowCommunityEventContributeButtonBounceAnim, SCUserInterfaceManager.Instance().GetUserInterfaceScene(), 1.0f);
		}
		
		/// <summary>
		/// Shows the global info step once, switching to the global tab and hiding the bottom panel
		/// and info texts.
		/// </summary>
		public void SetupCommunityEventGobalTutorial()
		{
			if (!SCTutorialManager.Instance().IsTutorialStepCompleted(ContributionOfGlobalEventInfoTutorial))
			{
				SCTutorialManager.Instance().ShowTutorialStep(ContributionOfGlobalEventInfoTutorial);
				SelectTab(m_TopPanel.m_GlobalTab);
				m_BottomPanel.gameObject.SetActive(false);
				HideCommunityEventInfo();
			}
		}
		
		/// <summary>
		/// Completes the contribute tap step only when that step is the active tutorial, then stops
		/// the button's bounce.
		/// </summary>
		public void CompleteContributeButtonTapTutorial()
		{
			if (SCTutorialManager.Instance().GetIsTutorialActive() &&
				SCTutorialManager.Instance().GetCurrentTutorialNumber() == ContributeSinkItemFirstTapTutorial)
			{
				SCTutorialManager.Instance().GetTutorialHandler().CommunityEventContributeButtonTappedCallback();
				RemoveContributeButtonAnimation();
			}
		}
		
		public void EnableCounterButton(bool inState)
		{
			CounterElement counterElement = m_TopPanel.m_PersonalPanel.m_CounterPanel;
			counterElement.m_MinusButton.interactable = inState;
			counterElement.m_PlusButton.interactable = inState;
		}
		
		/// <summary>
		/// Bounces the contribute button and grants exactly the stock needed to reach the first
		/// goal. Example: first goal 2, sink count 0 grants 2; a sink count equal to the goal
		/// grants 0. Past the first goal nothing is granted and the refresh is skipped.
		/// </summary>
		public void GiveItemToContributeForFree()
		{
			AnimationManager.Instance().LoadGuideAnimationForElement(m_TopPanel.m_PersonalPanel.m_ContributeButton.gameObject, "guide/charity_buttom_bounce_anim", true);
			
			if (mGoalConfigs.Count > 0)
			{
				SCCommunityEventGoalConfig communityEventGoalConfig = mGoalConfigs[0];
				int goalCount = communityEventGoalConfig.GetCount();
				int playerSinkCount = mPlayerInfo.GetSinkCount();
				
				if (goalCount >= playerSinkCount)
				{
					int requiredCount = goalCount - playerSinkCount;
					SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint) mEventConfig.GetSinkItemId());
					
					if (gameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
					{
						SCGameStateManager.Instance.AddCookedRecipe(gameEntity.GetEntityID(), requiredCount);
					}
					else if (gameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
					{
						SCGameStateManager.Instance.AddAvailableIngredient(gameEntity.GetEntityID(), requiredCount);
					}
					
					SetCounterElementCount();
					UpdatePersonalPanel();
					AnimationManager.Instance().LoadGuideAnimationForElement(m_TopPanel.m_PersonalPanel.m_CounterPanel.m_CountText.gameObject, "guide/charity_buttom_bounce_anim", false);
				}
			}
		}

		public void SelectCommunityEventPersonalTab()
		{
			SelectTab(m_TopPanel.m_PersonalTab);
		}
		
		/// <summary>
		/// When the first goal is already reached, both gift tutorial steps are marked complete and
		/// the normal post-contribution refresh runs. Otherwise the gift tap step is shown if it is
		/// not done.
		/// </summary>
		public void ShowTutorialIfCommunityEventEligibleForFreeContribution()
		{
			if (mGoalConfigs.Count > 0)
			{
				SCCommunityEventGoalConfig communityEventGoalConfig = mGoalConfigs[0];
				int goalCount = communityEventGoalConfig.GetCount();
				int playerSinkCount = mPlayerInfo.GetSinkCount();
				
				if (playerSinkCount >= goalCount)
				{
					SCTutorialManager.Instance().AddToCompletedTutorialsList(SinkTwoItemsWithGiftTapTutorial);
					SCTutorialManager.Instance().AddToCompletedTutorialsList(SinkTwoItemsWithGiftButtonTapTutorial);
					SetCounterElementCount();
					UpdatePersonalPanel();
					UpdatePlayerPanel();
					UpdateAllList();
					CheckAndShowPersonalGoalRewardDialogs();
					SCUserStateManager.Instance.SaveUserStateForPlayer();
				}
				else if (!SCTutorialManager.Instance().IsTutorialStepCompleted(SinkTwoItemsWithGiftTapTutorial))
				{
					SCTutorialManager.Instance().ShowTutorialStep(SinkTwoItemsWithGiftTapTutorial);
				}
			}
		}
		
		public void RemoveContributeButtonAnimation()
		{
			GameObject_Ext.RemoveAllAnimations(m_TopPanel.m_PersonalPanel.m_ContributeButton.gameObject);
		}
		
		/// <summary>
		/// The bounce is added only when the button has no GuideAnimationElement yet, which avoids
		/// stacking the animation on repeated refreshes.
		/// </summary>
		private void ShowClaimButtonAnimation()
		{
			GuideAnimationElement guideAnimElement = m_TopPanel.m_GlobalPanel.m_ClaimButton.gameObject.GetComponent<GuideAnimationElement>();
			
			if (guideAnimElement == null)
			{
				AnimationManager.Instance().LoadGuideAnimationForElement(m_TopPanel.m_GlobalPanel.m_ClaimButton.gameObject, "guide/charity_buttom_bounce_anim", true);
			}
		}
		
		/// <summary>
		/// Sends analytics with the whole days since the event started; goal ids 1 to 3 each have
		/// their own event, and other ids send nothing.
		/// </summary>
		private void SendGoalRewardEvent(SCCommunityEventGoalConfig inGoalConfig)
		{
			double eventStartTime = mEventConfig.GetStartTime();
			double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
			int daysSinceEventStarts = SCUtilities.GetDayDifference(currentTime, eventStartTime);
			
			if (inGoalConfig.GetId() == 1)
			{
				SCEventManager.Instance.SendCommunityEventAcheivedReward1(mEventInfo.GetId(), inGoalConfig.GetCount(), daysSinceEventStarts);
			}
			else if (inGoalConfig.GetId() == 2)
			{
				SCEventManager.Instance.SendCommunityEventAcheivedReward2(mEventInfo.GetId(), inGoalConfig.GetCount(), daysSinceEventStarts);
			}
			else if (inGoalConfig.GetId() == 3)
			{
				SCEventManager.Instance.SendCommunityEventAcheivedReward3(mEventInfo.GetId(), inGoalConfig.GetCount(), daysSinceEventStarts);
			}
		}
		
		/// <summary>
		/// Clones the hidden flying text, shows it and moves it up to 2.4 times its own height over
		/// 1.5 seconds; ShowFlyingTextForClaimButtonEnded then removes it.
		/// </summary>
		public void ShowFlyingTextForClaimButton()
		{
			GameObject flyingTextObject = GameObject.Instantiate(m_TopPanel.m_GlobalPanel.m_FlyingText.gameObject) as GameObject;
			flyingTextObject.transform.SetParent(m_TopPanel.m_GlobalPanel.transform);
			RectTransform flyingTextRectTransform = flyingTextObject.GetComponent<RectTransform>();
			flyingTextRectTransform.localPosition = m_TopPanel.m_GlobalPanel.m_FlyingText.transform.localPosition;
			flyingTextRectTransform.localScale = Vector3.one;
			flyingTextObject.gameObject.SetActive(true);
			
			float moveValue = flyingTextObject.gameObject.GetComponent<RectTransform>().sizeDelta.y * 2.4f;
			
			LeanTween.moveLocalY(flyingTextObject.gameObject, moveValue, 1.5f).setEaseOutSine().setOnComplete( delegate()
			{
				ShowFlyingTextForClaimButtonEnded(flyingTextObject);
			});
		}
		
		/// <summary>
		/// Fades the clone and destroys it one second later.
		/// </summary>
		public void ShowFlyingTextForClaimButtonEnded(GameObject inObj)
		{
			if (inObj != null)
			{
				GameObject textObj = inObj;
				SCUtilities.Fade(textObj, 0.9f, 0.0f, 0.01f);
				LeanTween.delayedCall(1.0f, delegate() {
					GameObject.Destroy(textObj);
				});
			}
		}
		
		/// <summary>
		/// Second half of the no-friend text fade: after fading in, it fades out.
		/// </summary>
		public void FadeInAnimationEnded(object inObject)
		{
			if (inObject != null)
			{
				SCUtilities.Fade((GameObject) inObject, 1.0f, 2.0f, 0.0f, null, FadeOutAnimationEnded);
			}
		}
		
		/// <summary>
		/// After fading out, the object is hidden and its alpha reset to 1, so the next fade-in
		/// starts from a known state.
		/// </summary>
		public void FadeOutAnimationEnded(object inObject)
		{
			if (inObject != null)
			{
				GameObject gameObject = (GameObject) inObject;
				gameObject.SetActive(false);
				GameObject_Ext.SetAlpha(gameObject, 1.0f);
			}
		}
		
		/// <summary>
		/// Loads a contribution clip onto the element. Each direct child whose name ends with the
		/// placeholder suffix and has a child image gets that image replaced by the sink item's
		/// art, so every clip shows the current event's item. A null element does nothing.
		/// </summary>
		public void LoadCommunityContributionAnimation(GameObject inObject, int inEntityId, string inSchemaName, string inAssetPath, bool shouldLoop = false, AnimationDidEndSelector inSelector = null)
		{
			if (inObject != null)
			{
				AnimationElement animElement = AnimationManager.Instance().LoadAnimationForElement(inObject, inSchemaName, string.Empty, inAssetPath, shouldLoop, 1, inSelector);
				SCGameEntity gameObject = SCGameEntityManager.Instance.GetGameEntity((uint) inEntityId);
				
				if (gameObject != null)
				{
					for (int i = 0; i < animElement.gameObject.transform.childCount; i++)
					{
						GameObject child = animElement.gameObject.transform.GetChild(i).gameObject;
						
						if (child.name.EndsWith("ingredient_tomato") && child.transform.childCount > 0)
						{
							GameObject subChild = child.transform.GetChild(0).gameObject;
							Image image = subChild.GetComponent<Image>();
							
							if (image != null)
							{
								SCGameObjectManager.Instance.FillItemForElement(image, gameObject.GetEntityType(), (int) gameObject.GetEntityID(), true,  delegate(Texture2D texObj) {
									if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
									{
										mLoadedTextureNames.Add(texObj.name);
									}
								}, "gen_texture/");
							}
						}
					}
				}
			}
		}
	}
}

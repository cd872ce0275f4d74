/*
 * Shows the reward dialog for a successful community event and runs the claim. SetupScene loads
 * the current event info, its config and the reward config for the player's level. It then loads
 * the van, sink item and reward icons, fills the labels and starts the star glow animation.
 * Collect opens an entity collection dialog for that one reward and registers
 * RewardCollectionDidFinish as its finish callback. That callback reports completion, marks the
 * reward claimed, then either opens the top contributor dialog or terminates the event. Finally it
 * saves user state and closes this dialog.
 */
using System.Collections.Generic;
using Neuron;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class CommunityEventSuccessDialog : DialogScene
	{
		public GameObject m_StarGlowAnim;

		public GameObject m_ContributorPanel;

		public Image m_SinkItemIcon;

		public Image m_RewardIcon;

		public Image m_VanIcon;

		public Text m_HeaderText;

		public Text m_SubHeaderText;

		public Text m_ContributionCountText;

		public Text m_RewardText;

		public Text m_CollectText;

		public Text m_RewardAmountText;

		public override void SetupScene()
		{
			base.SetupScene();
			SCCommunityEventInfo communityEventInfo = SCCommunityEventManager.Instance().GetCommunityEventInfo();
			SCCommunityEventConfig communityEventConfigWithId = SCCommunityEventConfigManager.Instance.GetCommunityEventConfigWithId(communityEventInfo.GetId());
			// The reward is chosen by the level in the event's player info. OnCollectButtonClick
			// repeats the same lookup, so the shown and granted rewards match only while both use
			// it.
			SCCommunityEventRewardConfig rewardConfigForLevel = communityEventConfigWithId.GetRewardConfigForLevel(communityEventInfo.GetPlayerInfo().GetLevel());
			m_VanIcon.gameObject.SetActive(true);
			communityEventInfo.LoadVanIcon(m_VanIcon, delegate(Texture2D texObj)
			{
				if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
				{
					mLoadedTextureNames.Add(texObj.name);
				}
			}, "gen_texture/CommunityEventSuccessDialog/");
			m_ContributorPanel.SetActive(false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_HeaderText, "chty_succ_sce_cong", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_SubHeaderText, "chty_succ_sce_cont", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_ContributionCountText, "chty_succ_sce_your_cont", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RewardText, "chty_succ_sce_rwd", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RewardAmountText, "chty_succ_sce_amt", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_CollectText, "chty_succ_sce_clct", false, false, false);
			// After the config keys, localized CONGRATS and CMNTY_SCS_SUB_HD strings are written
			// over the header and sub-header.
			string value = CLocalizationManager.Instance().GetLocalizedStringForKey("CONGRATS", string.Empty);
			GameObject_Ext.SetText(m_HeaderText, value);
			string value2 = CLocalizationManager.Instance().GetLocalizedStringForKey("CMNTY_SCS_SUB_HD", string.Empty);
			GameObject_Ext.SetText(m_SubHeaderText, value2);
			communityEventInfo.LoadSinkItemIcon(m_SinkItemIcon, delegate(Texture2D texObj)
			{
				if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
				{
					mLoadedTextureNames.Add(texObj.name);
				}
			}, "gen_texture/CommunityEventSuccessDialog/");
			// Shows the player's own sink count. The sink icon is aligned against this text
			// afterwards, so the text has to be set first.
			GameObject_Ext.SetText(m_ContributionCountText, SCUtilities.GetThousandsSeparatedStringFromInt(communityEventInfo.GetPlayerInfo().GetSinkCount()));
			UIUtilities.AlignHorizontalCenter(m_SinkItemIcon.gameObject, m_ContributionCountText);
			GameObject_Ext.SetText(m_RewardText, CLocalizationManager.Instance().GetLocalizedStringForKey("CMNTY_SCS_RWD", string.Empty));
			GameObject_Ext.SetText(m_CollectText, CLocalizationManager.Instance().GetLocalizedStringForKey("COLLECT", string.Empty));
			communityEventInfo.LoadCompletionRewardIcon(m_RewardIcon, delegate(Texture2D texObj)
			{
				if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
				{
					mLoadedTextureNames.Add(texObj.name);
				}
			}, "gen_texture/CommunityEventSuccessDialog/");
			// Puts a plus sign before the formatted count: if the helper returns "1,200", the
			// label reads "+1,200".
			string value3 = string.Format("+{0}", SCUtilities.GetThousandsSeparatedStringFromInt(rewardConfigForLevel.GetRewardItemCount()));
			GameObject_Ext.SetText(m_RewardAmountText, value3);
			UIUtilities.AlignHorizontalCenter(m_RewardIcon.gameObject, m_RewardAmountText);
			AnimationManager.Instance().LoadAnimationForElement(m_StarGlowAnim, "ui/star_glow_anim", null, null, true, 1, null);
		}

		public void OnCollectButtonClick(GameObject inButton)
		{
			SCAudioManager.SC_PLAY_SFX("tap");
			SCCommunityEventInfo communityEventInfo = SCCommunityEventManager.Instance().GetCommunityEventInfo();
			SCCommunityEventConfig communityEventConfigWithId = SCCommunityEventConfigManager.Instance.GetCommunityEventConfigWithId(communityEventInfo.GetId());
			SCCommunityEventRewardConfig rewardConfigForLevel = communityEventConfigWithId.GetRewardConfigForLevel(communityEventInfo.GetPlayerInfo().GetLevel());
			// The list holds exactly one pair: the reward item id with its count, from the same
			// level-based reward config the dialog displays.
			List<KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>();
			list.Add(new KeyValuePair<int, int>(rewardConfigForLevel.GetRewardItemId(), rewardConfigForLevel.GetRewardItemCount()));
			SceneHandler.Instance().ShowEntityCollectionDialog(list, 30008, 90);
			EntityCollectionDialog dialogScene = SceneHandler.Instance().GetDialogScene<EntityCollectionDialog>(SceneHandler.SceneType.EntityCollectionDialog);
			// If the collection dialog cannot be fetched, no finish callback is set, and nothing
			// here then runs RewardCollectionDidFinish.
			if (dialogScene != null)
			{
				dialogScene.SetCollectionDidFinishSelector(RewardCollectionDidFinish);
			}
		}

		public void RewardCollectionDidFinish(object inObj)
		{
			SCCommunityEventInfo communityEventInfo = SCCommunityEventManager.Instance().GetCommunityEventInfo();
			SCCommunityEventConfig communityEventConfigWithId = SCCommunityEventConfigManager.Instance.GetCommunityEventConfigWithId(communityEventInfo.GetId());
			// Looked up by both level and rank. Whether it is null decides below between the top
			// contributor dialog and terminating the event.
			SCCommunityEventRewardConfig leaderboardRewardConfigForLevel = communityEventConfigWithId.GetLeaderboardRewardConfigForLevel(communityEventInfo.GetPlayerInfo().GetLevel(), communityEventInfo.GetPlayerInfo().GetRank());
			double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
			double endTime = communityEventConfigWithId.GetEndTime();
			// End time minus current time, so the value sent is the time left before the end. For
			// example, end 9000 and now 8400 give 600, and the value goes negative once the end
			// has passed.
			double elapsedTime = endTime - currentTime;
			SCEventManager.Instance.SendCommunityEventCompleted(communityEventInfo.GetId(), elapsedTime);
			SCEventManager.Instance.SetCommunityEventGlobalCompletedCustomDimension();
			communityEventInfo.SetClaimedSuccessfulReward(true);
			if (leaderboardRewardConfigForLevel != null)
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowCommunityEventTopContributorDialog();
			}
			else
			{
				SCCommunityEventManager.Instance().TerminateCommunityEvent();
			}
			// The save runs after the claimed flag and whichever branch was taken, and CloseDialog
			// is the last step.
			SCUserStateManager.Instance.SaveUserStateForPlayer(false, false);
			CloseDialog();
		}
	}
}

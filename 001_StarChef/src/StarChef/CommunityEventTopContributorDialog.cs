/*
 * Fills a dialog that shows the player's community event result: their contribution count, the
 * leaderboard reward for their level and rank, and a panel with their picture, restaurant name and
 * rank. SetupScene reads the current event from SCCommunityEventManager and looks up the matching
 * config and reward config. It then applies text settings, sets localized strings and loads icons,
 * and calls SetupContributorPanel last. The collect button opens an EntityCollectionDialog for the
 * reward and registers RewardCollectionDidFinish. That callback ends the event, updates a visible
 * CommunityEventDialog and closes this dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using Neuron;
using UnityEngine.UI;
using System;

namespace StarChef
{
    public class CommunityEventTopContributorDialog : DialogScene
    {
        public GameObject m_ContributorPanel;
        public GameObject m_StarGlowAnim;
        public Image m_VanIcon;
        public Image m_SinkItemIcon;
        public Image m_RewardIcon;
        public Text m_HeaderText;
        public Text m_SubHeaderText;
        public Text m_ContributionCountText;
        public Text m_RewardText;
        public Text m_CollectText;
        public Text m_RewardAmountText;
        public Image m_TopContributorPanelPlayerPic;
        public Text m_TopContributorPanelRestaurantNameText;
        public Text m_TopContributorPanelRankNumberText;

        public override void SetupScene()
        {
            base.SetupScene();

            // OnCollectButtonClick repeats this lookup chain, so both the shown amount and the
            // granted reward come from the level and rank read at the time of each call.
            SCCommunityEventInfo communityEventInfo = SCCommunityEventManager.Instance().GetCommunityEventInfo();
            SCCommunityEventConfig communityEventConfig = SCCommunityEventConfigManager.Instance.GetCommunityEventConfigWithId(communityEventInfo.GetId());
            SCCommunityEventRewardConfig rewardConfig = communityEventConfig.GetLeaderboardRewardConfigForLevel(communityEventInfo.GetPlayerInfo().GetLevel(), communityEventInfo.GetPlayerInfo().GetRank());

            // Text configuration is applied to every component before the SetText calls below give
            // them content.
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_HeaderText, "chty_succ_sce_cong");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_SubHeaderText, "chty_succ_sce_cont");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_ContributionCountText, "chty_succ_sce_your_cont");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RewardText, "chty_succ_sce_rwd");
            // Only the reward amount text passes the extra true argument.
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RewardAmountText, "chty_succ_sce_amt", true);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_CollectText, "chty_succ_sce_clct");

            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_TopContributorPanelRankNumberText, "chty_suc_blc_rnk");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_TopContributorPanelRestaurantNameText, "chty_suc_blc_rest_name");

            m_HeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("TOP_CONTRIB", string.Empty));
            m_SubHeaderText.SetText (CLocalizationManager.Instance().GetLocalizedStringForKey("CMNTY_TC_SUB_HD", string.Empty));

            // The callback stores each loaded texture name in mLoadedTextureNames only once. It
            // skips null textures and names already in the list, and adds nothing while the list
            // is null.
            communityEventInfo.LoadSinkItemIcon (m_SinkItemIcon, delegate(Texture2D texObj) {
                if ((mLoadedTextureNames != null) && (texObj != null) && !mLoadedTextureNames.Contains (texObj.name)) {
                    mLoadedTextureNames.Add (texObj.name);
                }
            }, "gen_texture/CommunityEventTopContributorDialog/");

            m_ContributionCountText.SetText(SCUtilities.GetThousandsSeparatedStringFromInt(communityEventInfo.GetPlayerInfo().GetSinkCount()));
            // Centering runs right after the count text is set, so the icon is aligned against the
            // final thousands-separated number.
            UIUtilities.AlignHorizontalCenter (m_SinkItemIcon.gameObject, m_ContributionCountText);

            m_RewardText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CMNTY_TC_RWD", string.Empty));
            m_CollectText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("COLLECT", string.Empty));

            communityEventInfo.LoadLeaderboardRewardIcon (m_RewardIcon, communityEventInfo.GetPlayerInfo().GetRank(), delegate(Texture2D texObj) {
                if ((mLoadedTextureNames != null) && (texObj != null) && !mLoadedTextureNames.Contains (texObj.name)) {
                    mLoadedTextureNames.Add (texObj.name);
                }
            }, "gen_texture/CommunityEventTopContributorDialog/");

            // The argument is already a string, so the format only adds the "+" prefix. For
            // example, a count of 12500 shows as "+12,500" when the separator is a comma.
            m_RewardAmountText.SetText(string.Format("+{0:n0}", SCUtilities.GetThousandsSeparatedStringFromInt(rewardConfig.GetRewardItemCount())));

            m_VanIcon.gameObject.SetActive(false);

            m_ContributorPanel.SetActive (true);
            // The glow object's Image is disabled before the animation is loaded onto the same
            // object. The check skips this when the object has no Image.
            if (m_StarGlowAnim.GetComponent<Image>() != null) {
                m_StarGlowAnim.GetComponent<Image> ().enabled = false;
            }
            AnimationManager.Instance ().LoadAnimationForElement(m_StarGlowAnim, "ui/star_glow_anim");

            SetupContributorPanel ();
        }

        public void SetupContributorPanel()
        {
            SCCommunityEventInfo communityEventinfo = SCCommunityEventManager.Instance().GetCommunityEventInfo();
            SCCommunityPlayerInfo playerInfo = communityEventinfo.GetPlayerInfo();

            // The picture and restaurant name are loaded from the player's game, FB and GC ids
            // together with the stored restaurant name.
            PlayerInfoLoader.LoadPlayerInfo(m_TopContributorPanelPlayerPic, m_TopContributorPanelRestaurantNameText, 
                playerInfo.GetGameID(), playerInfo.GetFBID(), playerInfo.GetGCID(), playerInfo.GetRestaurantName());

            m_TopContributorPanelRankNumberText.SetText(SCUtilities.GetThousandsSeparatedStringFromInt (communityEventinfo.GetPlayerInfo().GetRank()));
            // The default photo is filled into the same image right after LoadPlayerInfo is called
            // for it.
            UIUtilities.FillImage(m_TopContributorPanelPlayerPic, "assets/images/ui_graphics/social_scene/default_photo.png", null, "gen_texture/");
        }

        /// <summary>
        /// Grants the leaderboard reward by showing the entity collection dialog. The rest of the
        /// flow continues in RewardCollectionDidFinish once that dialog finishes.
        /// </summary>
        public void OnCollectButtonClick(GameObject inButton)
        {
            SCAudioManager.SC_PLAY_SFX("tap");

            SCCommunityEventInfo communityEventinfo = SCCommunityEventManager.Instance().GetCommunityEventInfo();
            SCCommunityEventConfig communityEventConfig = SCCommunityEventConfigManager.Instance.GetCommunityEventConfigWithId(communityEventinfo.GetId());
            SCCommunityEventRewardConfig rewardConfig = communityEventConfig.GetLeaderboardRewardConfigForLevel(communityEventinfo.GetPlayerInfo().GetLevel(), communityEventinfo.GetPlayerInfo().GetRank());

            // Holds one pair of reward item id and item count.
            List<KeyValuePair<int, int>> keyValuePairList = new List<KeyValuePair<int, int>>();
            keyValuePairList.Add(new KeyValuePair<int, int>(rewardConfig.GetRewardItemId(), rewardConfig.GetRewardItemCount()));
            SceneHandler.Instance().ShowEntityCollectionDialog(keyValuePairList,
                                                               (int)SceneHandler.SceneType.EntityCollectionDialog,
                                                               SCDefaults.SC_DIALOG_COLLECTIBLE_COLLECTED_ZORDER);

            // The dialog is fetched after it is shown, so the finish selector is attached to that
            // instance. If it is not found, no finish callback is registered here.
            EntityCollectionDialog entityCollectionDialog = SceneHandler.Instance().GetDialogScene<EntityCollectionDialog>((int)SceneHandler.SceneType.EntityCollectionDialog);
            if (entityCollectionDialog != null)
            {
                entityCollectionDialog.SetCollectionDidFinishSelector(new CSelectorWithParam(RewardCollectionDidFinish));
            }
        }

        public void RewardCollectionDidFinish(System.Object inObj)
        {
            // The event is terminated before the community event dialog is notified, so that
            // dialog is updated after the event state has changed.
            SCCommunityEventManager.Instance().TerminateCommunityEvent();
            //Will update the community event dialog only if its visible else when CommunityEventDialog
            //object is initialized it will set correct status.
            if (SceneHandler.Instance().IsCommunityEventDialogVisible())
            {
                CommunityEventDialog communityEventDialog = SceneHandler.Instance().GetDialogScene<CommunityEventDialog>((int)SceneHandler.SceneType.CommunityEventDialog);
                if (communityEventDialog != null)
                {
                    communityEventDialog.TopContributorRewardCollectionDidFinish(this);
                }
            }

            // Closes in every case, whether or not the community event dialog was visible.
            CloseDialog();
        }
    }
}

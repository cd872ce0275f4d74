/*
 * Shows one special event reward and grants it when the collect button is tapped. The reward info
 * must be set through SetRewardInfo before SetupScene, which blanks the text fields and then calls
 * UpdateUI to show the first reward item; with no info or no items those fields stay empty.
 * ClaimRewards turns every reward item into a collectible entity id and amount, opens the
 * collection dialog when any were mapped and records the reward id as claimed.
 * UpdateSparkAnimation, once called, keeps replaying a sparkle animation on a random sparkle
 * object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public class SpecialEventRewardDialog : DialogScene
    {
        public const int SC_DIALOG_ASSET_BUNDLE_ID = 28067;
        public GameObject[] m_Sparkles;
        public Image m_Char;
        public Image m_Icon;
        public Image m_CashIcon;
        public Button m_CollectButton;
        public Text m_Header3dText;
        public Text m_DescriptionText;
        public Text m_AmountText;
        public Text m_CollectTextt;
		public GameObject mChineseChar;
		public Button mChineseClaimBtn;
		public Text mChineseClaimBtnText;
        /// <summary>
        /// Reward shown and claimed; null until SetRewardInfo is called, and while null the UI and
        /// claim steps do nothing.
        /// </summary>
        private SCRewardInfo mRewardInfo;

        public void SetRewardInfo(SCRewardInfo inRewardInfo)
        {
            mRewardInfo = inRewardInfo;
        }
        
        public SCRewardInfo GetRewardInfo()
        {
            return mRewardInfo;
        }

        public void ClaimRewards()
        {
            if (GetRewardInfo() != null)
            {
                List<SCRewardItemInfo> theRewardItemInfos = GetRewardInfo().GetRewardItemInfos();
                List<KeyValuePair<int, int>> theRewards = new List<KeyValuePair<int, int>>();
                // Example: a Cash 50 and Coin 200 reward gives the pairs (cash entity, 50) and
                // (coins entity, 200).
                for (int i = 0; i < theRewardItemInfos.Count; i++)
                {
                    SCRewardItemInfo theRewardItemInfo = theRewardItemInfos[i];
                    switch (theRewardItemInfo.GetRewardType())
                    {
                        case SCDefs.GiftTypes.Cash:
                            {
                                theRewards.Add(new KeyValuePair<int, int>((int)SCGameEntityId.eSCGameEntityIdCollectibleCash, theRewardItemInfo.GetAmount()));
                                break;
                            }
                        case SCDefs.GiftTypes.Coin:
                            {
                                theRewards.Add(new KeyValuePair<int, int>((int)SCGameEntityId.eSCGameEntityIdCollectibleCoins, theRewardItemInfo.GetAmount()));
                                break;
                            }
                        case SCDefs.GiftTypes.Essence:
                            {
                                theRewards.Add(new KeyValuePair<int, int>((int)SCGameEntityId.eSCGameEntityIdCollectibleXP, theRewardItemInfo.GetAmount()));
                                break;
                            }
                        case SCDefs.GiftTypes.Goodie:
                            {
                                theRewards.Add(new KeyValuePair<int, int>((int)SCGameEntityId.eSCGameEntityIdCollectibleGoodies, theRewardItemInfo.GetAmount()));
                                break;
                            }
                        // Types with no collectible mapping are skipped.
                        default:
                            {
                                break;
                            }
                    }
                }
				// With nothing mapped, no collection dialog opens, but the reward id below is
				// still recorded as claimed.
				if(theRewards.Count > 0)
				{
					SceneHandler.Instance().ShowEntityCollectionDialog(theRewards, 30008, 90);
				}

                SCUserDetailsManager.Instance.AddClaimedSpecialRewardId(GetRewardInfo().GetId());
            }
        }

        public void UpdateUI()
        {
            if (GetRewardInfo() != null)
            {
                List<SCRewardItemInfo> theRewardItemInfos = GetRewardInfo().GetRewardItemInfos();
                // Only the first reward item is shown, even when the reward holds several.
                if (theRewardItemInfos.Count > 0)
                {
                    SCRewardItemInfo theRewardInfo = theRewardItemInfos[0];
                    List<string> icons = SCFacebookHandler.Instance.GetIcons(theRewardInfo);
                    if (icons.Count > 0)
                    {
                        UIUtilities.FillImage(m_Icon, icons[0]);
                    }

                    // Cash uses the dedicated cash icon; every other type uses the icon loaded
                    // above.
                    if (theRewardInfo.GetRewardType() == SCDefs.GiftTypes.Cash)
                    {
                        m_Icon.gameObject.SetActive(false);
                        m_CashIcon.gameObject.SetActive(true);
                    }
                    else
                    {
                        m_Icon.gameObject.SetActive(true);
                        m_CashIcon.gameObject.SetActive(false);
                    }

                    // The amount shows with a plus sign and no grouping, e.g. 50 as "+50".
                    GameObject_Ext.SetText(m_AmountText, string.Format("+{0}", theRewardInfo.GetAmount()));
                    GameObject_Ext.SetText(m_DescriptionText, CLocalizationManager.Instance().GetLocalizedStringForKey(GetRewardInfo().GetDescriptionKey()));
                    GameObject_Ext.SetText(m_Header3dText, CLocalizationManager.Instance().GetLocalizedStringForKey(GetRewardInfo().GetHeaderKey()));
                }
            }
        }

        public override void SetupScene()
        {
            base.SetupScene();

            // All sparkles start hidden.
            for (int i = 0; i < m_Sparkles.Length; i++)
            {
                m_Sparkles[i].SetActive(false);
            }

            m_CashIcon.gameObject.SetActive(false);
            
            // The collect button passes null, which OnCollectButtonClick does not use.
            m_CollectButton.onClick.AddListener(delegate { OnCollectButtonClick(null); });

            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_AmountText, TextConfigManagerDefs.SPL_RWD_AMT, true);
            // The config step runs first and the text is then blanked, so the field stays empty
            // unless UpdateUI fills it.
            m_AmountText.text = string.Empty;
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_DescriptionText, TextConfigManagerDefs.SPL_RWD_DESC);
            m_DescriptionText.text = string.Empty;
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_CollectTextt, TextConfigManagerDefs.SPL_RWD_CLCT);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Header3dText, TextConfigManagerDefs.GIFT_FOR_YOU_HDR);
            
            // UpdateUI runs last so the reward's values replace the cleared fields.
            UpdateUI();
        }

        /// <summary>
        /// Adds nothing to the base behaviour; the sparkle chain is not started here.
        /// </summary>
        public override void DialogShowComplete(object inObject)
        {
            base.DialogShowComplete(inObject);
        }

        public void OnCollectButtonClick(GameObject inObject)
        {
            SCAudioManager.SC_PLAY_SFX(SCDefs.tap);
            // Claiming happens before the dialog closes; the close button path skips it, so
            // closing that way grants nothing.
            ClaimRewards();
            CloseDialog();
        }

        public void OnCloseButtonClick(GameObject inObject)
        {
            SCAudioManager.SC_PLAY_SFX(SCDefs.tap);
            CloseDialog();
        }

        public void UpdateSparkAnimation(object inObject)
        {
            // The finished sparkle object comes back as the argument and is hidden before the next
            // one starts.
            if (inObject != null)
            {
                ((GameObject)inObject).SetActive(false);
            }

            if (m_Sparkles.Length > 0)
            {
                // Integer Random.Range excludes the upper bound, so the index is always within the
                // array.
                GameObject object_to_use = m_Sparkles[Random.Range(0, m_Sparkles.Length)];
                if (object_to_use != null)
                {
                    // The completion callback is this method, so each finished sparkle starts
                    // another, an open-ended chain.
                    AnimationManager.Instance().LoadAnimationForElement(object_to_use, "ui/sparkle_anim", null, null, false, 1, UpdateSparkAnimation);
                }
            }
        }
    }
}

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    /// <summary>
    /// Dialog that shows a special reward and grants its items on collect, with a looping sparkle
    /// effect.
    /// </summary>
    public class SpecialRewardClaimDialog : DialogScene
    {
        public GameObject[] m_Sparkles;
        public Image m_Icon;
        public Image m_CashIcon;
        public Button m_CollectButton;
        public Text m_Header3dText;
        public Text m_HeaderText;
        public Text m_DescriptionText;
        public Text m_AmountText;
        public Text m_CollectTextt;
        private SCRewardInfo mRewardInfo;

        public void SetRewardInfo(SCRewardInfo inRewardInfo)
        {
            mRewardInfo = inRewardInfo;
        }
        
        public SCRewardInfo GetRewardInfo()
        {
            return mRewardInfo;
        }

        /// <summary>
        /// Cash, Coin, Essence and Goodie items become (icon id, amount) pairs; other types are
        /// dropped.
        /// </summary>
        public void ClaimRewards()
        {
            if (GetRewardInfo() != null)
            {
                List<SCRewardItemInfo> theRewardItemInfos = GetRewardInfo().GetRewardItemInfos();
                List<KeyValuePair<int, int>> theRewards = new List<KeyValuePair<int, int>>();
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
                        default:
                            {
                                break;
                            }
                    }
                }

				// The reward id is recorded as claimed even when no item produced an entry for the
				// collection dialog.
				if(theRewards.Count > 0)
				{
					SceneHandler.Instance().ShowEntityCollectionDialog(theRewards, 30008, 90);
				}
                SCUserDetailsManager.Instance.AddClaimedSpecialRewardId(GetRewardInfo().GetId());
            }
        }

        /// <summary>
        /// Display comes from the first reward item only; an empty item list leaves the cleared
        /// texts blank.
        /// </summary>
        public void UpdateUI()
        {
            if (GetRewardInfo() != null)
            {
                List<SCRewardItemInfo> theRewardItemInfos = GetRewardInfo().GetRewardItemInfos();
                if (theRewardItemInfos.Count > 0)
                {
                    SCRewardItemInfo theRewardInfo = theRewardItemInfos[0];
                    List<string> icons = SCFacebookHandler.Instance.GetIcons(theRewardInfo);
                    if (icons.Count > 0)
                    {
                        UIUtilities.FillImage(m_Icon, icons[0]);
                    }
                    
                    // Cash swaps in the separate cash icon and hides the generic one.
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
                    
                    GameObject_Ext.SetText(m_AmountText, string.Format("+{0}", theRewardInfo.GetAmount()));
                    GameObject_Ext.SetText(m_DescriptionText, CLocalizationManager.Instance().GetLocalizedStringForKey(GetRewardInfo().GetDescriptionKey()));
                    GameObject_Ext.SetText(m_HeaderText, CLocalizationManager.Instance().GetLocalizedStringForKey(GetRewardInfo().GetHeaderKey()));
                }
            }
        }
        
        /// <summary>
        /// All sparkles start hidden; DialogShowComplete starts the sparkle loop.
        /// </summary>
        public override void SetupScene()
        {
            base.SetupScene();

            for (int i = 0; i < m_Sparkles.Length; i++)
            {
                m_Sparkles[i].SetActive(false);
            }
            
            m_CashIcon.gameObject.SetActive(false);

            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_AmountText, TextConfigManagerDefs.SPL_RWD_AMT, true);
            m_AmountText.text = string.Empty;
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_HeaderText, TextConfigManagerDefs.SPL_RWD_HEAD);
            m_HeaderText.text = string.Empty;
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_DescriptionText, TextConfigManagerDefs.SPL_RWD_DESC);
            m_DescriptionText.text = string.Empty;
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_CollectTextt, TextConfigManagerDefs.SPL_RWD_CLCT);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Header3dText, TextConfigManagerDefs.GIFT_FOR_YOU_HDR);

            // This localized text replaces whatever the text config applied to this header just
            // before.
            GameObject_Ext.SetText(m_Header3dText, CLocalizationManager.Instance().GetLocalizedStringForKey("GIFT_FOR_YOU"));

            UpdateUI();
        }

        public override void DialogShowComplete(object inObject)
        {
            base.DialogShowComplete(inObject);
            // The sparkle loop starts only after the show transition ends.
            UpdateSparkAnimation(null);
        }

        public void OnCollectButtonClick(GameObject inObject)
        {
            SCAudioManager.SC_PLAY_SFX(SCDefs.tap);
            ClaimRewards();
            CloseDialog();
        }

        public void OnCloseButtonClick(GameObject inObject)
        {
            SCAudioManager.SC_PLAY_SFX(SCDefs.tap);
            CloseDialog();
        }

        /// <summary>
        /// Each finished sparkle is hidden and a random one is played next, through the completion
        /// callback.
        /// </summary>
        public void UpdateSparkAnimation(object inObject)
        {
            if (inObject != null)
            {
                ((GameObject)inObject).SetActive(false);
            }

            if (m_Sparkles.Length > 0)
            {
                GameObject object_to_use = m_Sparkles[Random.Range(0, m_Sparkles.Length)];
                if (object_to_use != null)
                {
                    AnimationManager.Instance().LoadAnimationForElement(object_to_use, "ui/sparkle_anim", null, null, false, 1, UpdateSparkAnimation);
                }
            }
        }
    }
}

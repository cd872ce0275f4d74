/*
 * Lets the player spend cash to raise the number of servings in one recipe slot. The caller passes
 * the slot, price, servings count and reduction percent through SetUpgradeCashForServingsCount,
 * which also writes the texts. When the double-tap preference is on and the player can afford it,
 * the upgrade button needs two taps. The purchase goes through only while the recipe cook scene is
 * visible; a player short of cash is sent to the cash store instead.
 */
using StarChef;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public class ServingsUpgradeDialog : DialogScene
    {
        private int mSlotId;
        private int mServingsCount;
        private int mUpgradeCash;
        /// <summary>
        /// Set only through SetUpgradeCashForServingsCount, which formats it into the second
        /// description sentence.
        /// </summary>
        private int mReductionPercent;

        /// <summary>
        /// Marks that a first confirming tap was made, so the next tap completes the purchase.
        /// </summary>
        private bool mHasTappedOnce;

        public ServingsUpgradeDialogTags m_Upgrade;

        public override void Awake()
        {
            base.Awake();

            mSlotId = 0;
            mUpgradeCash = 0;
            mServingsCount = 0;
            mReductionPercent = 0;

            mHasTappedOnce = false;
        }

        /// <summary>
        /// Stores the values used later by UpgradeServings and fills the texts. For example, 4
        /// servings show as "x4". The description joins two localized format strings, one filled
        /// with the servings count and one with the reduction percent, separated by a space.
        /// </summary>
        public void SetUpgradeCashForServingsCount(int inSlotId, int inCash, int inServingsCount, int inReductionPercent)
        {
            mSlotId = inSlotId;
            mUpgradeCash = inCash;
            mServingsCount = inServingsCount;
            mReductionPercent = inReductionPercent;

            string temp = string.Empty;
            string temp1 = string.Empty;

            m_Upgrade.m_CashText.SetText(Neuron.CUtilities.CStringWithFormat("%d", mUpgradeCash));
            m_Upgrade.m_ServingsText.SetText(Neuron.CUtilities.CStringWithFormat("x%d", mServingsCount));

            temp = CLocalizationManager.Instance().GetLocalizedStringForKey("SERV_UPGRADE_DESC", string.Empty);
            temp = Neuron.CUtilities.CStringWithFormat(temp, mServingsCount);

            temp1 = CLocalizationManager.Instance().GetLocalizedStringForKey("SERV_UPGRADE_DESC1", string.Empty);
            temp1 = Neuron.CUtilities.CStringWithFormat(temp1, mReductionPercent);

            temp = temp + " " + temp1;
            m_Upgrade.m_DescText.SetText(temp);
        }

        public override void SetupScene()
        {
            base.SetupScene();

            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Upgrade.m_HeaderText, "serv_upgrade_hdr_txt", false, true, false);
            m_Upgrade.m_HeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("SERV_UPGRADE_HDR", string.Empty));

            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Upgrade.m_CashText, "serv_upgrade_cash_txt", false, false, false);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Upgrade.m_ServingsText, "serv_upgrade_serv_txt", false, false, false);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Upgrade.m_DescText, "serv_upgrade_desc_txt", false, false, false);

            if (m_Upgrade.m_CloseBtn != null && m_Upgrade.m_CloseBtn.GetComponent<Button>() != null)
            {
                Button btn = m_Upgrade.m_CloseBtn.GetComponent<Button>();
                btn.onClick.RemoveAllListeners();
                btn.onClick.AddListener(() => CloseDialog());
            }
            if (m_Upgrade.m_UpgradeBtn != null && m_Upgrade.m_UpgradeBtn.GetComponent<Button>() != null)
            {
                Button btn = m_Upgrade.m_UpgradeBtn.GetComponent<Button>();
                btn.onClick.RemoveAllListeners();
                btn.onClick.AddListener(() => OnUpgradeServingBtnTapped());
            }
        }

        public void OnUpgradeServingBtnTapped()
        {
            SCAudioManager.SC_PLAY_SFX("tap");

            bool needsDoubleTap = PlayerPrefsManager.Instance().GetDoubleTapRequirementForPlayer();
            // Two taps are required only when the preference is on and the player can afford the
            // upgrade. If cash is short, one tap goes straight to UpgradeServings, which opens the
            // store.
            if (needsDoubleTap && (SCUserDetailsManager.Instance.GetCashCount() >= mUpgradeCash))
            {
                if (mHasTappedOnce)
                {
                    // The flag is cleared before the purchase, so a later pass through this dialog
                    // starts again at the first tap.
                    mHasTappedOnce = false;
                    UpgradeServings();
                }
                else
                {
                    // The first tap only shows a confirm prompt and a resize animation on the
                    // button.
                    mHasTappedOnce = true;

                    SCUtilities.ShowFlyingTextForObject(m_Upgrade.m_UpgradeBtn, "TAP_TO_CONFIRM", false);
                    AnimationManager.Instance().LoadGuideAnimationForElement(m_Upgrade.m_UpgradeBtn, "guide/button_resize_anim", true, null);
                }
            }
            else
            {
                UpgradeServings();
            }
        }

        /// <summary>
        /// Checks the wallet against the price. The cash is spent, the slot upgraded, a sink event
        /// sent and the dialog closed only when the recipe cook scene exists and is visible.
        /// Otherwise nothing is spent and the dialog stays open.
        /// </summary>
        public void UpgradeServings()
        {
            SCAudioManager.SC_PLAY_SFX("tap");

            uint cashInWallet = (uint)SCUserDetailsManager.Instance.GetCashCount();

            if (cashInWallet >= mUpgradeCash)
            {
                RecipeCookScene recipeCookScene = SceneHandler.Instance().GetDialogScene<RecipeCookScene>(SceneHandler.SceneType.RecipeCookScene);
                if ((recipeCookScene != null) && (recipeCookScene.gameObject.IsVisible()))
                {
                    SCUserDetailsManager.Instance.SpendCash(mUpgradeCash, true);
                    recipeCookScene.UpgradeServingsForSlot(mSlotId);

                    SCEventManager.Instance.SendCashSinksByLevelEvent(20, mUpgradeCash);
                    CloseDialog();
                }
            }
            else
            {
                // Without enough cash, the dialog opens the in-app store on the cash currency and
                // closes itself.
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyCash);
                CloseDialog();
            }
        }
    }
}

/*
 * Introduces the chef hat reward in the hub. It shows localized texts, the standard and premium
 * gift icons with their counts, and a set of decorative idle animations. SetupScene reads both
 * gift counts from game-variable config and keeps them in fields. The collect handler later reuses
 * those fields to play the hat collection animation. The collect handler then tells the tutorial
 * manager to advance and closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using Neuron;

namespace StarChef
{
    // Guide for Chef Hat view in Hub Scene.
    public class TutorialChefHatDialog : DialogScene
    {
        public GameObject m_BirdAnim;
        public GameObject m_LavaAnim1;
        public GameObject m_LavaAnim2;
        public GameObject m_SparkleAnim1;
        public GameObject m_SparkleAnim2;
        public GameObject m_BaloonAnim;
        public GameObject m_Origami1Anim;
        public GameObject m_Origami2Anim;
        public GameObject m_SpeedyPanel;
        public GameObject m_FurtuneHutPanel;
        public Image m_GiftIcon1;
        public Image m_GiftIcon2;
        public Image m_RayGlow1;
        public Image m_RayGlow2;
        public Image m_WaiterSkatesOne;
        public Image m_WaiterSkatesTwo;
        public Image m_WaiterSkatesThree;
        public Text m_AwesomeText;
        public Text m_HeaderText;
        public Text m_DescriptionText;
        public Text m_GiftValue1Text;
        public Text m_GiftValue2Text;
        public Text m_CollectButtonText;


        /// <summary>
        /// These counts are cached by SetupScene and read again by ShowChefHatCollection, so the
        /// numbers shown and the numbers collected match. They stay 0 if SetupScene never ran.
        /// </summary>
        int mStdGiftVal1;
        int mPremGiftVal2;
        //PRIVATE DATA MEMBERS
        private int mTutorialNumber;

        public void SetTutorialNumber(int inTutorialNumber)
        {
            this.mTutorialNumber = inTutorialNumber;
        }

        public override void SetupScene()
        {
            base.SetupScene();

            mStdGiftVal1 = SCGameVariablesConfigManager.Instance().GetChefHatStandardGiftCount();
            mPremGiftVal2 = SCGameVariablesConfigManager.Instance().GetChefHatPremiumGiftCount();

            string lStandardGiftImagePath = "assets/images/ui_graphics/gameplay_scene/chef_hat_standard_icon.png";
            string lPremiumGiftimagePath = "assets/images/ui_graphics/gameplay_scene/chef_hat_premium_icon.png";

            // Each label first gets its config text entry applied, then its content set from a
            // localization key, with an empty string as the second argument.
            SCTextConfigManager.Instance().ApplyTextToTextComponent(this.m_CollectButtonText, "chf_hat_tut_collect");
            GameObject_Ext.SetText(this.m_CollectButtonText,CLocalizationManager.Instance().GetLocalizedStringForKey("COLLECT", string.Empty));

            SCTextConfigManager.Instance().ApplyTextToTextComponent(this.m_AwesomeText, "awesome_hdr");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(this.m_HeaderText, "chf_hat_tut_head");
            GameObject_Ext.SetText(this.m_HeaderText, CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_HAT_TUT_HEAD", string.Empty));
            SCTextConfigManager.Instance().ApplyTextToTextComponent(this.m_DescriptionText, "chf_hat_tut_desc");
            GameObject_Ext.SetText(this.m_DescriptionText, CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_HAT_TUT_DESC", string.Empty));

            UIUtilities.FillImage(m_GiftIcon1, lStandardGiftImagePath, null, "gen_texture/");

            SCTextConfigManager.Instance().ApplyTextToTextComponent(this.m_GiftValue1Text, "chf_hat_tut_gift_val");
            // The count is formatted with a printf-style %d, so a standard count of 5 shows as
            // "5".
            GameObject_Ext.SetText(m_GiftValue1Text, CUtilities.CStringWithFormat("%d", mStdGiftVal1));

            AnimationManager.Instance().LoadAnimationForElement(m_SparkleAnim1, "ui/sparkle_anim");
            
            UIUtilities.FillImage(m_GiftIcon2, lPremiumGiftimagePath, null, "gen_texture/");

            SCTextConfigManager.Instance().ApplyTextToTextComponent(this.m_GiftValue2Text, "chf_hat_tut_gift_val");
            GameObject_Ext.SetText(m_GiftValue2Text, CUtilities.CStringWithFormat("%d", mPremGiftVal2));

            AnimationManager.Instance().LoadAnimationForElement(m_SparkleAnim2, "ui/sparkle_anim");

            // The decorative animations are optional and are skipped when their object is
            // unassigned; the two sparkle animations above are loaded without that check.
            if (m_BirdAnim != null)
            {
                AnimationManager.Instance().LoadAnimationForElement(m_BirdAnim, "ui/macaw_idle_anim");
            }
            if (m_LavaAnim1 != null)
            {
                AnimationManager.Instance().LoadAnimationForElement(m_LavaAnim1, "ui/lava_lamp_01_anim");
            }
            if (m_LavaAnim2 != null)
            {
                AnimationManager.Instance().LoadAnimationForElement(m_LavaAnim2, "ui/lava_lamp_03_anim");
            }
            if (m_BaloonAnim != null)
            {
                AnimationManager.Instance().LoadAnimationForElement(m_BaloonAnim, "ui/fortune_balloon_anim");
            }
            if (m_Origami1Anim != null)
            {
                AnimationManager.Instance().LoadAnimationForElement(m_Origami1Anim, "ui/origami_01_idol_anim");
            }
            if (m_Origami2Anim != null)
            {
                AnimationManager.Instance().LoadAnimationForElement(m_Origami2Anim, "ui/origami_02_idol_anim");
            }

        }

        public void OnCollectButtonClick(GameObject inObject)
        {
            // The collection animation is started with the cached counts before the tutorial
            // manager advances and the dialog closes.
            SCAudioManager.SC_PLAY_SFX("tap");
            ShowChefHatCollection();
            SCTutorialManager.Instance().OkButtonPressed();
            this.CloseDialog();
            
        }

        public void ShowChefHatCollection()
        {
            SCUserInterfaceScene lScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
            // Plays the standard and premium hat collection animation on the user interface scene
            // with the counts cached by SetupScene.
            lScene.ShowStandardAndPremiumChefHatCollectionAnimation(mStdGiftVal1, mPremGiftVal2, 41101);
        }
    }
}

/*
 * Builds the advanced settings dialog from one row prefab: a double-tap confirmation row, a hint
 * system row, and an Apple Music daily recommendations row when its conditions hold. Tapping a row
 * flips the stored player preference at once and marks the row changed. Each row's OnStateChanged
 * callback is deferred to the close button, where it runs only for rows marked changed. The dialog
 * background grows by the summed height of the added rows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef 
{
    /// <summary>
    /// Row component whose fields SetupScene fills and whose callback OnClickCloseBtn invokes.
    /// </summary>
    public class AdvancedSettingItem : MonoBehaviour
    {
        public delegate void ApplyStateChange();

        public Text m_DescriptionText;
        
        public GameObject m_CheckBoxTick;

        /// <summary>
        /// Set on any tap and never cleared, so two taps back to the original value still count as
        /// a change on close.
        /// </summary>
        public bool m_HasChangeState;

        /// <summary>
        /// Deferred action run on close when the flag is set; checked for null before the call.
        /// </summary>
        public ApplyStateChange OnStateChanged;
    }

    public class AdvancedSettingScene : DialogScene
    {
        public Text m_HeaderText;
        public GameObject m_DialogBg;
        public GameObject m_ItemPanel;
        public GameObject m_ItemPrefab;

        /// <summary>
        /// Rows in the order they were added; OnClickCloseBtn walks this list.
        /// </summary>
        private List<AdvancedSettingItem> m_SettingsItems = new List<AdvancedSettingItem>();

        public override void SetupScene()
        {
            base.SetupScene();

            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_HeaderText, "about_scene_header");

            GameObject_Ext.SetText(m_HeaderText, CLocalizationManager.Instance().GetLocalizedStringForKey(TextConfigManagerDefs.ADV_SETTINGS));

            // Running sum of the added rows' heights, applied to the background at the end.
            float totalHeight = 0;

            GameObject dblTapItem = GameObject.Instantiate(m_ItemPrefab) as GameObject;
            AdvancedSettingItem doubleTapSettingsItem = dblTapItem.GetComponent<AdvancedSettingItem>();

            SCTextConfigManager.Instance().ApplyTextToTextComponent(doubleTapSettingsItem.m_DescriptionText, "about_scene_policy");
            GameObject_Ext.SetText(doubleTapSettingsItem.m_DescriptionText, CLocalizationManager.Instance().GetLocalizedStringForKey(TextConfigManagerDefs.DBL_TAP_CONFM_DESC));


            OnOffControl doubleTapCheckBox = doubleTapSettingsItem.m_CheckBoxTick.GetComponent<OnOffControl>();
            // The checkbox starts from the saved preference.
            doubleTapCheckBox.SetState(PlayerPrefsManager.Instance().GetDoubleTapRequirementForPlayer());

            Button dblTapButton = dblTapItem.GetComponent<Button>();
            dblTapButton.onClick.RemoveAllListeners();
            dblTapButton.onClick.AddListener(() =>
                {
                    // The stored preference, not the checkbox, is read and inverted, so the saved
                    // value stays the source of truth and the checkbox mirrors it.
                    bool currentState = PlayerPrefsManager.Instance().GetDoubleTapRequirementForPlayer();
                    PlayerPrefsManager.Instance().SetDoubleTapRequirementForPlayer(!currentState);
                    doubleTapSettingsItem.m_HasChangeState = true;
                    doubleTapCheckBox.SetState(!currentState);
                });

            // Sends the final double-tap setting to analytics once on close, not once per tap.
            doubleTapSettingsItem.OnStateChanged = () =>
            {
                bool isOn = PlayerPrefsManager.Instance().GetDoubleTapRequirementForPlayer();
                SCEventManager.Instance.SendSettingsDoubleTapConfirmEvents(isOn);
            };

            // Passing false keeps the prefab's local layout values instead of preserving its world
            // position.
            dblTapItem.transform.SetParent(m_ItemPanel.transform, false);
            totalHeight += dblTapItem.GetComponent<RectTransform>().sizeDelta.y;
            m_SettingsItems.Add(doubleTapSettingsItem);


            GameObject hintSysItem = GameObject.Instantiate(m_ItemPrefab) as GameObject;
            AdvancedSettingItem hintSettingsItem = hintSysItem.GetComponent<AdvancedSettingItem>();

            SCTextConfigManager.Instance().ApplyTextToTextComponent(hintSettingsItem.m_DescriptionText, "hint_sys_text");
            GameObject_Ext.SetText(hintSettingsItem.m_DescriptionText, CLocalizationManager.Instance().GetLocalizedStringForKey(TextConfigManagerDefs.HINT_SYS_DESC));

            OnOffControl hintCheckBox = hintSettingsItem.m_CheckBoxTick.GetComponent<OnOffControl>();
            hintCheckBox.SetState(PlayerPrefsManager.Instance().GetHintSystemEnabled());

            Button hintBtn = hintSysItem.GetComponent<Button>();
            hintBtn.onClick.RemoveAllListeners();
            hintBtn.onClick.AddListener(() =>
                {
                    bool currentState = PlayerPrefsManager.Instance().GetHintSystemEnabled();
                    PlayerPrefsManager.Instance().SetHintSystemEnabled(!currentState);
                    hintSettingsItem.m_HasChangeState = true;
                    hintCheckBox.SetState(!currentState);
                });

            hintSettingsItem.OnStateChanged = () =>
            {
                // nothing to do here app wide
            };

            hintSysItem.transform.SetParent(m_ItemPanel.transform, false);
            totalHeight += hintSysItem.GetComponent<RectTransform>().sizeDelta.y;
            m_SettingsItems.Add(hintSettingsItem);
            
            // The Apple Music row is added only when both music config flags are on, the service
            // is available and the player's level has reached the configured level.
            if (SCMusicConfigManager.Instance.IsAppleMusicEnabled() &&
                SCMusicConfigManager.Instance.IsAppleMusicDailyRecommendationsEnabled() &&
                AppleMusic.AppleMusicManager.Instance.IsAppleMusicAvailable() &&
                SCUserDetailsManager.Instance.GetCurrentLevelNumber() >= SCMusicConfigManager.Instance.GetAppleMusicDailyRecommendationsLevel())
            {

                GameObject appleMusicSysItem = GameObject.Instantiate(m_ItemPrefab) as GameObject;
                AdvancedSettingItem appleMusicSettingsItem = appleMusicSysItem.GetComponent<AdvancedSettingItem>();

                // Reuses the hint row's text config key before setting the Apple Music string.
                SCTextConfigManager.Instance().ApplyTextToTextComponent(appleMusicSettingsItem.m_DescriptionText, "hint_sys_text");
                GameObject_Ext.SetText(appleMusicSettingsItem.m_DescriptionText, CLocalizationManager.Instance().GetLocalizedStringForKey("APL_MSC_DLY_REC"));

                OnOffControl appleMusicCheckBox = appleMusicSettingsItem.m_CheckBoxTick.GetComponent<OnOffControl>();
                appleMusicCheckBox.SetState(PlayerPrefsManager.Instance().IsAppleMusicDailyRecommendationsEnabled());

                Button appleMusicBtn = appleMusicSysItem.GetComponent<Button>();
                appleMusicBtn.onClick.RemoveAllListeners();
                appleMusicBtn.onClick.AddListener(() =>
                    {
                        bool currentState = PlayerPrefsManager.Instance().IsAppleMusicDailyRecommendationsEnabled();
                        PlayerPrefsManager.Instance().SetAppleMusicDailyRecommendationsEnabled(!currentState);
                        appleMusicSettingsItem.m_HasChangeState = true;
                        appleMusicCheckBox.SetState(!currentState);
                    });

                appleMusicSettingsItem.OnStateChanged = () =>
                {
                    // nothing to do here app wide
                };

                appleMusicSysItem.transform.SetParent(m_ItemPanel.transform, false);
                totalHeight += appleMusicSysItem.GetComponent<RectTransform>().sizeDelta.y;
                m_SettingsItems.Add(appleMusicSettingsItem);
                
                
            }

            RectTransform bgRect = m_DialogBg.GetComponent<RectTransform>();
            // Width stays as is and height grows: a 400-high background with three 80-high rows
            // becomes 640 high.
            bgRect.sizeDelta = new Vector2(bgRect.rect.width, bgRect.rect.height + totalHeight);
        }

        public void OnClickCloseBtn()
        {
            SCAudioManager.SC_PLAY_SFX(SCDefs.tap);

            for (int i = 0; i < m_SettingsItems.Count; i++)
            {
                // Rows never tapped skip their callback.
                if (m_SettingsItems[i].m_HasChangeState && m_SettingsItems[i].OnStateChanged != null)
                {
                    m_SettingsItems[i].OnStateChanged();
                }
            }

            CloseDialog();
        }
    }
}

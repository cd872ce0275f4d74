/*
 * Shows a yes/no/close confirmation for removing one storage item, with the item's localized name
 * and icon. Start wires the three buttons once. The owner supplies CSelector callbacks through the
 * properties and then calls Show with an item id. Each button plays a tap sound, runs its callback
 * if one is set, and then hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Neuron;

namespace StarChef
{
    public class StoreItemRemoveConfirmPanel : MonoBehaviour
    {
        /// <summary>
        /// Optional callbacks; a null one is simply skipped when its button is pressed.
        /// </summary>
        CSelector                       m_OnYesButtonClickSel = null;
        CSelector                       m_OnNoButtonClickSel = null;
        CSelector                       m_OnCloseButtonClickSel = null;
        
        public Image                    m_ItemIcon;
        public Button                   m_YesButton;
        public Button                   m_NoButton;
        public Button                   m_CloseButton;
        public Text                     m_DescriptionText;
        public Text                     m_AlertText;
        public Text                     m_ItemNameText;
        public Text                     m_YesText;
        public Text                     m_NoText;

        void Start()
        {
            Setup();
        }

        /// <summary>
        /// RemoveAllListeners before each AddListener ensures a button never fires its handler
        /// twice, even if Setup runs again.
        /// </summary>
        void Setup()
        {
            m_DescriptionText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("STR_RMV_DESC", string.Empty));
            m_AlertText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("STR_RMV_ALERT", string.Empty));
            m_YesText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("YES", string.Empty));
            m_NoText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("NO", string.Empty));
            
            m_YesButton.onClick.RemoveAllListeners();
            m_YesButton.onClick.AddListener(delegate(){ this.OnYesButtonClick(m_YesButton.gameObject); } );
            m_NoButton.onClick.RemoveAllListeners();
            m_NoButton.onClick.AddListener(delegate(){ this.OnNoButtonClick(m_NoButton.gameObject); } );
            m_CloseButton.onClick.RemoveAllListeners();
            m_CloseButton.onClick.AddListener(delegate(){ this.OnCloseButtonClick(m_CloseButton.gameObject); } );
        }
        
        #region Properties and accessors.
        public CSelector OnYesButtonClickSel
        {
            get
            {
                return(m_OnYesButtonClickSel);
            }
            set
            {
                m_OnYesButtonClickSel = value;
            }
        }
        
        public CSelector OnNoButtonClickSel
        {
            get
            {
                return(m_OnNoButtonClickSel);
            }
            set
            {
                m_OnNoButtonClickSel = value;
            }
        }
        
        public CSelector OnCloseButtonClickSel
        {
            get
            {
                return(m_OnCloseButtonClickSel);
            }
            set
            {
                m_OnCloseButtonClickSel = value;
            }
        }
        #endregion
        
        #region Exposed Functions.
        /// <summary>
        /// Looks the item up by inItemId cast to uint. If no entity is found, the name and icon
        /// keep whatever the previous Show left, but the panel is still shown.
        /// </summary>
        public void Show(int inItemId, Sprite inIconSprite)
        {
            SCGameEntity lGameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)inItemId);
            if(lGameEntity != null)
            {
                m_ItemNameText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(lGameEntity.GetEntityName(), string.Empty));
                
                if(m_ItemIcon != null)
                {
                    // Assigns the sprite only when it differs from the current one.
                    if(m_ItemIcon.sprite != inIconSprite)
                    {
                        m_ItemIcon.sprite = inIconSprite;
                    }
                }
            }
            
            gameObject.SetActive(true);
        }
        
        public void Hide()
        {
            gameObject.SetActive(false);
        }
        #endregion
        
        #region Event Handlers.
        /// <summary>
        /// The callback runs before Hide, so it still sees the panel active; the No and Close
        /// handlers below follow the same order.
        /// </summary>
        public void OnYesButtonClick(GameObject inObject)
        {
            SCAudioManager.SC_PLAY_SFX("tap");
            
            if(m_OnYesButtonClickSel != null)
            {
                m_OnYesButtonClickSel();
            }
            
            Hide();
        }
        
        public void OnNoButtonClick(GameObject inObject)
        {
            SCAudioManager.SC_PLAY_SFX("tap");
            
            if(m_OnNoButtonClickSel != null)
            {
                m_OnNoButtonClickSel();
            }
            
            Hide();
        }
        
        public void OnCloseButtonClick(GameObject inObject)
        {
            SCAudioManager.SC_PLAY_SFX("tap");
            
            if(m_OnCloseButtonClickSel != null)
            {
                m_OnCloseButtonClickSel();
            }
            
            Hide();
        }
        #endregion
    }

}

/*
 * Lets the player pick a quantity of one stored item and remove it, paying cash once a number of
 * free removals has been used up. UpdatePanel loads an item into the panel and sets the counter
 * and the price. OnRemoveButtonClick then either removes the item through RemoveItem or opens the
 * cash shop. When m_MoveButton is assigned, Show and Hide slide the panel between its starting
 * height and y = -75 and swap the button's handler each time. Without that button, Show and Hide
 * simply activate and deactivate the object.
 */
using UnityEngine;
using UnityEngine.UI;
using Neuron;

namespace StarChef
{
    public class StoreItemRemovePanel : MonoBehaviour
    {
        /// <summary>
        /// Id of the item loaded by the last UpdatePanel; RemoveItem looks the entity up again from
        /// it.
        /// </summary>
        int                             m_ItemId = 0;
        /// <summary>
        /// Local y captured in Start; Show returns the panel to it, while Hide moves it to -75.
        /// </summary>
        float                           m_InitialLocalPosY = 0;
        /// <summary>
        /// Called after a successful removal so the owner can refresh; write-only from outside.
        /// </summary>
        CSelector                       m_OnRemoveItemSel = null;
        CSelectorWithParam              m_LoadInfoSel = null;
        
        public Image                    m_ItemIcon;
        public Image                    m_CashIcon;
        public Image                    m_ArrowIcon;
        public Button                   m_CloseButton;
        public Button                   m_RemoveButton;
        public Button                   m_MoveButton;
        public Text                     m_AmountText;
        public Text                     m_DescriptionText;
        public Text                     m_AlertText;
        public Text                     m_ItemNameText;
        public Text                     m_RemoveText;
        public Text                     m_EmptyText;
        public CounterElement           m_CounterElement;
        public StoreItemRemoveConfirmPanel      m_ConfirmPanel;

        void Start()
        {
            m_InitialLocalPosY = gameObject.transform.localPosition.y;
            
            Setup();
        }

        /// <summary>
        /// Sets localized texts, prepares the counter and wires the buttons once. The close button
        /// is optional. The confirm panel starts hidden.
        /// </summary>
        void Setup()
        {
            m_DescriptionText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("STR_RMV_DESC", string.Empty));
            m_AlertText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("STR_RMV_ALERT", string.Empty));
            m_RemoveText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("REMOVE", string.Empty));
            m_CounterElement.SetUp();
            
            if(m_CloseButton != null)
            {
                m_CloseButton.onClick.RemoveAllListeners();
                m_CloseButton.onClick.AddListener(delegate(){ this.OnCloseButtonClick(m_CloseButton.gameObject); } );
            }
            m_RemoveButton.onClick.RemoveAllListeners();
            m_RemoveButton.onClick.AddListener(delegate(){ this.OnRemoveButtonClick(m_RemoveButton.gameObject); } );

            if(m_ConfirmPanel != null)
            {
                m_ConfirmPanel.Hide();
            }
        }
        
        #region Properties and accessors.
        public int ItemId
        {
            get
            {
                return(m_ItemId);
            }
        }
        
        public CSelector OnRemoveItemSel
        {
            set
            {
                m_OnRemoveItemSel = value;
            }
        }
        
        public CSelectorWithParam LoadInfoSel
        {
            get
            {
                return(m_LoadInfoSel);
            }
            set
            {
                m_LoadInfoSel = value;
            }
        }
        #endregion
        
        #region Private functions.
        /// <summary>
        /// Removal is free until the user's removal count reaches the configured free count. For
        /// example, with a free count of 3, counts 0 to 2 return 0 and a count of 3 or more returns
        /// the configured cash price. Only ingredient removals increase that count.
        /// </summary>
        public int GetRequiredCash()
        {
            if(SCGameVariablesConfigManager.Instance().GetStorageItemRemoveFreeCount() <= SCUserDetailsManager.Instance.StorageRefrigeratorItemRemoveCount)
            {
                return(SCGameVariablesConfigManager.Instance().GetRequiredCashToRemoveStorageItem());
            }
            
            return(0);
        }
        
        /// <summary>
        /// Compares the cash the user holds with the current price, so it is always true while
        /// removal is free.
        /// </summary>
        bool HasRequiredCashToRemoveItem()
        {
            return(SCUserDetailsManager.Instance.GetCashCount() >= GetRequiredCash());
        }
        #endregion
        
        #region Exposed Functions.
        /// <summary>
        /// Loads an item and sets up the counter. The minimum is 1, the maximum is the available
        /// count, and the start value is half of it rounded down when more than one is held. For
        /// example, 7 held starts at 3, and 1 held starts at 1.
        /// </summary>
        public void UpdatePanel(int inItemId, Sprite inIconSprite)
        {
            m_ItemId = inItemId;
            SCGameEntity lGameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)ItemId);
            int lTotalCount = 0;
            
            if(lGameEntity != null)
            {
                if(m_ItemIcon != null)
                {
                    if(m_ItemIcon.sprite != inIconSprite)
                    {
                        m_ItemIcon.sprite = inIconSprite;
                        m_ItemIcon.preserveAspect = true;
                    }
                }
                
                if(m_ItemNameText != null)
                {
                    m_ItemNameText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(lGameEntity.GetEntityName(), string.Empty));
                }
                
                lTotalCount = SCGameStateManager.Instance.GetAvailableCount((uint)ItemId);
                
                m_CounterElement.SetMinCount(1);
                m_CounterElement.SetMaxCount(lTotalCount);
                
                m_CounterElement.SetCount(lTotalCount > 1 ? lTotalCount / 2 : lTotalCount);
            }
            
            // Removal is blocked when the item is unknown or none is held, e.g. an available count
            // of 0.
            if(lGameEntity == null || lTotalCount <= 0)
            {
                m_RemoveButton.interactable = false;
            }
            else
            {
                m_RemoveButton.interactable = true;
            }
            
            // A positive price shows the cash icon and amount instead of the plain remove label.
            int lRequiredCash = GetRequiredCash();
            if(lRequiredCash > 0)
            {
                m_CashIcon.gameObject.SetActive(true);
                m_AmountText.gameObject.SetActive(true);
                
                m_AmountText.SetText(lRequiredCash.ToString());
                m_RemoveText.gameObject.SetActive(false);
            }
            else
            {
                m_CashIcon.gameObject.SetActive(false);
                m_AmountText.gameObject.SetActive(false);
                
                m_RemoveText.gameObject.SetActive(true);
            }
        }
        
        /// <summary>
        /// Only the activation above happens when m_MoveButton is missing. Otherwise the move
        /// button is disabled until the slide ends and rewired so its next press hides the panel.
        /// </summary>
        public void Show(bool inAnimate)
        {
            if(gameObject.activeSelf == false)
            {
                gameObject.SetActive(true);
            }
            
            if(m_MoveButton != null)
            {
                m_MoveButton.interactable = false;
                m_MoveButton.onClick.RemoveAllListeners();
                m_MoveButton.onClick.AddListener(delegate(){ this.OnUpButtonClick(m_MoveButton.gameObject); } );
                

                if(m_ArrowIcon != null)
                {
                    m_ArrowIcon.gameObject.SetActive(true);
                }
                
                if(m_EmptyText != null)
                {
                    m_EmptyText.gameObject.SetActive(false);
                }
                
                // Stops any tween still running on this object, so a pending Hide slide cannot
                // fight this one over the position.
                LeanTween.cancel(gameObject);
                
                if(inAnimate == true)
                {
                    // Slides up to the captured y over 0.35 seconds; ShowAnimationDidEnd
                    // re-enables the move button when the slide completes.
                    LeanTween.moveLocalY(gameObject, m_InitialLocalPosY, 0.35f).setEaseInQuad().setOnComplete(
                    delegate()
                    {
                        ShowAnimationDidEnd(gameObject);                            
                    });
                }
                else
                {
                    // The no-animation path snaps to the same position and finishes at once.
                    Vector3 lLocalPos = gameObject.transform.localPosition;
                    lLocalPos.y = m_InitialLocalPosY;
                    
                    RectTransform lTransform = gameObject.GetComponent<RectTransform>();
                    lTransform.localPosition = lLocalPos;
                    
                    ShowAnimationDidEnd(gameObject);
                }
            }
        }
        
        public void ShowAnimationDidEnd(GameObject inObject)
        {
            if(m_MoveButton != null)
            {
                m_MoveButton.interactable = true;
            }
        }
        
        /// <summary>
        /// Mirrors Show. The move button is rewired so its next press shows the panel, the arrow is
        /// hidden, the empty text is shown, and the panel drops to y = -75.
        /// </summary>
        public void Hide(bool inAnimate)
        {
            if(m_MoveButton != null)
            {
                m_MoveButton.interactable = false;
                m_MoveButton.onClick.RemoveAllListeners();
                m_MoveButton.onClick.AddListener(delegate(){ this.OnDownButtonClick(m_MoveButton.gameObject); } );

                
                if(m_ArrowIcon != null)
                {
                    m_ArrowIcon.gameObject.SetActive(false);
                }
                
                if(m_EmptyText != null)
                {
                    m_EmptyText.gameObject.SetActive(true);
                }
                
                LeanTween.cancel(gameObject);
                
                if(inAnimate == true)
                {
                    LeanTween.moveLocalY(gameObject, -75, 0.35f).setEaseOutQuad().setOnComplete(
                    delegate()
                    {
                        HideAnimationDidEnd(gameObject);
                    });
                }
                else
                {
                    Vector3 lLocalPos = gameObject.transform.localPosition;
                    lLocalPos.y = -75;
                    
                    RectTransform lTransform = gameObject.GetComponent<RectTransform>();
                    lTransform.localPosition = lLocalPos;
                    
                    HideAnimationDidEnd(gameObject);
                }
            }
            else
            {
                HideAnimationDidEnd(gameObject);
            }
        }
        
        /// <summary>
        /// With a move button, the panel stays active in its lowered position and only the button
        /// is re-enabled. Without one, hiding deactivates the object.
        /// </summary>
        public void HideAnimationDidEnd(GameObject inObject)
        {
            if(m_MoveButton != null)
            {
                m_MoveButton.interactable = true;
            }
            else
            {
                if(gameObject.activeSelf == true)
                {
                    gameObject.SetActive(false);
                }
            }
        }
        
        /// <summary>
        /// Acts only when the entity exists, the counter is above 0 and the user can pay. Cash is
        /// spent before the item is consumed.
        /// </summary>
        private void RemoveItem()
        {
            SCGameEntity lGameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)ItemId);
            
            if(lGameEntity != null && m_CounterElement.GetCount() > 0 && HasRequiredCashToRemoveItem() == true)
			{
				int lRequiredCash = GetRequiredCash();
				if(lRequiredCash > 0)
				{
					SCUserDetailsManager.Instance.SpendCash(lRequiredCash, true);
					SCEventManager.Instance.SendCashSinksByLevelEvent(29, lRequiredCash);
					SCEventManager.Instance.SendLevelvsCashCoinSinkEvent(1, lRequiredCash);
				}

                // Recipes are consumed through UseRecipe. Ingredients and farm items both go
                // through UseIngredient, but only ingredients raise the removal count that
                // GetRequiredCash checks.
                if(lGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
                {
                    SCGameStateManager.Instance.UseRecipe(lGameEntity.GetEntityID(), m_CounterElement.GetCount());
                }
                else if(lGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeIngredients)
                {
                    SCUserDetailsManager.Instance.StorageRefrigeratorItemRemoveCount++;
                    SCGameStateManager.Instance.UseIngredient(lGameEntity.GetEntityID(), m_CounterElement.GetCount());
                }
                else if(lGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
                {
                    SCGameStateManager.Instance.UseIngredient(lGameEntity.GetEntityID(), m_CounterElement.GetCount());
                }
                
				// Entity types other than these three remove nothing here, though the hint check
				// and the callback below still run.
				SCHintSystemManager.Instance().CheckAndResetIfShowingRecipeCookHint();
				
                if(m_OnRemoveItemSel != null)
                {
                    m_OnRemoveItemSel();
                }
            }
        }
        #endregion
        
        #region Event Handlers.
        void OnUpButtonClick(GameObject inObject)
        {
            SCAudioManager.SC_PLAY_SFX("tap");
            
            Hide(true);
        }
        
        void OnDownButtonClick(GameObject inObject)
        {
            SCAudioManager.SC_PLAY_SFX("tap");
            
            Show(true);
        }

        /// <summary>
        /// When the user cannot pay, the cash shop opens and the panel stays as it is. After a
        /// removal attempt, the panel snaps down without animation.
        /// </summary>
        void OnRemoveButtonClick(GameObject inObj)
        {
            SCAudioManager.SC_PLAY_SFX("tap");

            if(HasRequiredCashToRemoveItem() == true)
            {   
                RemoveItem();
                
                Hide(false);
            }
            else
            {
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyCash);
            }
        }
        
        void OnCloseButtonClick(GameObject inObj)
        {
            SCAudioManager.SC_PLAY_SFX("tap");
            
            Hide(false);
        }
        
        /// <summary>
        /// Relies on RemoveItem's own guard for the entity, the count and the cash check.
        /// </summary>
        void OnYesButtonClick()
        {
            RemoveItem();
        }
        #endregion
    }
}

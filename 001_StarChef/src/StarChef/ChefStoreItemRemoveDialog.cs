/*
 * Shows a confirmation dialog for emptying a chef store sale slot for a cash fee. SetupScene
 * resets the state, fills the texts and routes the close and remove buttons through
 * HandleButtonAction with tags 0 and 1. LoadDetailsForStoreSlot must run after SetupScene, because
 * Initialize resets the slot id to -1. A remove tap goes through OnRemoveItemFromSlot, which may
 * ask for a second confirming tap. It then goes to RemoveItemFromSlot, which either spends the
 * cash and clears the slot or opens the cash purchase scene, and closes the dialog in both cases.
 */
namespace StarChef {

  using Neuron;
  using UnityEngine;
  using UnityEngine.UI;

  public class ChefStoreItemRemoveDialog : DialogScene {
    /// <summary>
    /// Slot being shown. It is -1 until LoadDetailsForStoreSlot sets it, and both button paths read
    /// it.
    /// </summary>
    private int mSlotId;
    public ChefStoreItemRemoveDialogTags m_RemoveDialog;
    /// <summary>
    /// True between the first and second tap of the double-tap confirmation. Initialize resets it,
    /// so each new setup asks for two taps again.
    /// </summary>
    bool mHasTappedOnce;

    private void Initialize() {
      mSlotId = -1;
      mHasTappedOnce = false;
    }

    public override void SetupScene() {
      base.SetupScene();
      Initialize();

      SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RemoveDialog.m_Secondary, "store_itm_rmv_warning");
      SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RemoveDialog.m_Primary, "store_itm_rmv_header");
      SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RemoveDialog.m_ItemCount, "store_itm_rmv_item_count", true);
      SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RemoveDialog.m_CashVal, "store_itm_rmv_cash_val", true);

      m_RemoveDialog.m_Header.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("STORE_ITEM_REM_MAIN_HDR"));
      m_RemoveDialog.m_Primary.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("STORE_ITEM_REM_HDR"));
      m_RemoveDialog.m_Secondary.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("STORE_ITEM_REM_WARN"));

      if (m_RemoveDialog.m_CloseBtn != null && m_RemoveDialog.m_CloseBtn.GetComponent<Button>() != null) {
        Button closeBtn = m_RemoveDialog.m_CloseBtn.GetComponent<Button>();
        closeBtn.onClick.RemoveAllListeners();
        closeBtn.onClick.AddListener(() => {
          HandleButtonAction(0);
        });
      }

      if (m_RemoveDialog.m_RemoveBtn != null && m_RemoveDialog.m_RemoveBtn.GetComponent<Button>() != null) {
        Button removeBtn = m_RemoveDialog.m_RemoveBtn.GetComponent<Button>();
        removeBtn.onClick.RemoveAllListeners();
        removeBtn.onClick.AddListener(() => {
          HandleButtonAction(1);
        });
      }
    }

    /// <summary>
    /// Stores the slot id before the lookup, so a slot with no sale info keeps the id but leaves
    /// the image and texts as they were.
    /// </summary>
    public void LoadDetailsForStoreSlot(int inSlotId) {
      mSlotId = inSlotId;
      SCChefStoreSlotInfo chefStoreSlot = SCChefStoreManager.Instance.GetSaleSlotInfo(inSlotId);

      if (chefStoreSlot != null) {
        var entity = SCGameEntityManager.Instance.GetGameEntity((uint)chefStoreSlot.mItermID);
        // Old children are removed and the tint is reset to white before the new item is drawn, so
        // an earlier item's image does not remain.
        GameObject_Ext.RemoveAllChilds(m_RemoveDialog.m_ItemImage);
        m_RemoveDialog.m_ItemImage.GetComponent<Image>().color = Color.white;
        SCGameObjectManager.Instance.FillItemForElement(m_RemoveDialog.m_ItemImage.GetComponent<Image>(), entity.GetEntityType(), chefStoreSlot.mItermID, true);
        m_RemoveDialog.m_ItemCount.SetText(CUtilities.CStringWithFormat("%d", chefStoreSlot.mSaleCount));
        int cashToRemove = SCGameVariablesConfigManager.Instance().GetCashToEmptyChefStoreSlot();
        m_RemoveDialog.m_CashVal.SetText(CUtilities.CStringWithFormat("%d", cashToRemove));
      }
    }

    /// <summary>
    /// Tag 1 is the remove button and tag 0 the close button. Any other tag does nothing.
    /// </summary>
    public void HandleButtonAction(int inButtonTag) {
      switch (inButtonTag) {
      case 1:
        SCAudioManager.SC_PLAY_SFX("sfx_item_collection");
        OnRemoveItemFromSlot();
        break;
      case 0: {
          ChefStoreScene chefStore = SceneHandler.Instance().GetDialogScene<ChefStoreScene>(SceneHandler.SceneType.ChefStoreScene);

          // The store row is refreshed only when the store scene exists and its object is active.
          if (chefStore != null && chefStore.gameObject.activeSelf) {
            chefStore.UpdateItemAtIndex(mSlotId);
          }

          // Closing this way leaves the slot and the player's cash untouched.
          base.CloseDialog();
        }
        break;
      }
    }

    /// <summary>
    /// Does nothing, and does not close, if the slot has no sale info. When the double-tap
    /// preference is on and the player has enough cash, the first tap only sets mHasTappedOnce and
    /// shows the confirm text and guide animation, and the second tap removes. Without enough cash
    /// the confirmation is skipped, so RemoveItemFromSlot sends the player straight to the purchase
    /// scene.
    /// </summary>
    public void OnRemoveItemFromSlot() {
      var chefStoreSlot = SCChefStoreManager.Instance.GetSaleSlotInfo(mSlotId);

      if (chefStoreSlot != null) {
        int cashToRemove = SCGameVariablesConfigManager.Instance().GetCashToEmptyChefStoreSlot();

        if (PlayerPrefsManager.Instance().GetDoubleTapRequirementForPlayer()) {
          if (SCUserDetailsManager.Instance.GetCashCount() >= cashToRemove) {
            if (mHasTappedOnce) {
              mHasTappedOnce = false;
              RemoveItemFromSlot();
            } else {
              mHasTappedOnce = true;
              SCUtilities.ShowFlyingTextForObject(m_RemoveDialog.m_RemoveBtn, "TAP_TO_CONFIRM");
              AnimationManager.Instance().LoadGuideAnimationForElement(m_RemoveDialog.m_RemoveBtn, "guide/button_resize_anim");
            }
          } else {
            RemoveItemFromSlot();
          }
        } else {
          RemoveItemFromSlot();
        }
      }

    }

    /// <summary>
    /// Reads the slot and the cost again. With enough cash it spends the cash, sends the cash-sink
    /// and clear-slot events, then clears the slot, passing the store's row refresh as the callback
    /// when the store scene is active. With too little cash it refreshes the row and opens the cash
    /// purchase scene. For example, a cost of 50 with 40 cash takes the purchase path.
    /// </summary>
    public void RemoveItemFromSlot() {
      var chefStoreSlot = SCChefStoreManager.Instance.GetSaleSlotInfo(mSlotId);

      if (chefStoreSlot != null) {
        ChefStoreScene chefStore = SceneHandler.Instance().GetDialogScene<ChefStoreScene>(SceneHandler.SceneType.ChefStoreScene);
        int cashToRemove = SCGameVariablesConfigManager.Instance().GetCashToEmptyChefStoreSlot();

        if (SCUserDetailsManager.Instance.GetCashCount() >= cashToRemove) {
          SCUserDetailsManager.Instance.SpendCash(cashToRemove);
          SCEventManager.Instance.SendCashSinksByLevelEvent((int)SCEventCashSinksByLevel.eSCEventCashSinksByLevelAttributeSinkClearChefStoreSlot, cashToRemove);
          SCGameEntity chefStoreEntity = SCGameEntityManager.Instance.GetGameEntity((uint)chefStoreSlot.mItermID);
          // Stays null when no entity matches the item id, and the clear-slot event is still sent
          // with it.
          string itemName = null;

          if (chefStoreEntity != null) {
            itemName = chefStoreEntity.GetEntityName();
          }

          //fireseventForClearSlot
          SCEventManager.Instance.SendChefStore_ClearSlotEvent(itemName, chefStoreSlot.mSaleCount, chefStoreSlot.mSalePrice);
          SCAudioManager.SC_PLAY_SFX("sfx_instant_complete");

          if (chefStore != null && chefStore.gameObject.activeSelf) {

            SCChefStoreManager.Instance.ClearAnItemKeptForSale(mSlotId, new CSelectorWithParam(chefStore.UpdateItemAtIndex));
          } else {
            SCChefStoreManager.Instance.ClearAnItemKeptForSale(mSlotId);
          }
        } else {
          SCAudioManager.SC_PLAY_SFX("tap");

          if (chefStore != null && chefStore.gameObject.activeSelf) {
            chefStore.UpdateItemAtIndex(mSlotId);
          }

          SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyCash);
        }
      }

      // Reached in every case, including a slot with no sale info, so this call always closes the
      // dialog.
      base.CloseDialog();
    }
  }
}

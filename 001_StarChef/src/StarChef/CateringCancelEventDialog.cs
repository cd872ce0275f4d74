/*
 * Lets the player cancel a running catering event for a cash price taken from the game-variables
 * config. SetupScene reads that price and fills the header, description, price and time texts. A
 * cancel tap either acts at once or, when the player's double-tap preference is on and the price
 * is affordable, first arms mHasTappedOnce and shows a tap-to-confirm hint so that only the second
 * tap cancels. CancelButtonTappped does the work: it spends the cash, cancels the order through
 * the user interface scene, closes the dialog and reports the spend. Without enough cash it opens
 * the in-app store for cash instead.
 */
using UnityEngine;
using UnityEngine.UI;
using StarChef;

namespace StarChef
{
  public class CateringCancelEventDialog : DialogScene 
  {
    public Text mHeaderText;
    public Text mCashText;
    public Text mTimeText;
    public Text mDescText;
    public Button mCancelButton;
    public Button mCloseButton;
    
    int mCashValue;
    /// <summary>
    /// Set by the first of two confirming taps and cleared by the second; it stays armed between
    /// taps, and only Awake resets it.
    /// </summary>
    bool mHasTappedOnce;
    //***** Unity Methods *****

    public override void Awake()
    {
      base.Awake();
      mCashValue = 0;
      mHasTappedOnce = false;
    }

    void Start()
    {
      mCancelButton.onClick.AddListener( () => OnCancelButtonTappped()); 
      mCloseButton.onClick.AddListener( () => OnCloseButtonTapped()); 
    }
    
    public override void SetupScene()
    {
      base.SetupScene();
      // Read on every setup so the shown price and the charged price are the same value.
      mCashValue = SCGameVariablesConfigManager.Instance().GetCatEvtCancelCashVal();
      
      SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeaderText, "cat_cacl_evt_head", false, false, false);
      mHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CAT_CACL_EVT_HEAD"));

      SCTextConfigManager.Instance().ApplyTextToTextComponent(mDescText, "cat_cacl_evt_desc", false, false, false);
      mDescText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CAT_CACL_EVT_DESC"));

      SCTextConfigManager.Instance().ApplyTextToTextComponent(mCashText, "cat_cacl_evt_cash", false, false, false);
      mCashText.SetText(mCashValue.ToString());

      SCTextConfigManager.Instance().ApplyTextToTextComponent(mTimeText, "cat_cacl_evt_dur", false, false, false);
      // The time text shows the string under the CAT_CACL_EVT_OK key rather than a computed
      // duration.
      mTimeText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CAT_CACL_EVT_OK"));
    }

    public void OnCancelButtonTappped()
    {
        if(PlayerPrefsManager.Instance().GetDoubleTapRequirementForPlayer())
        {
            // An unaffordable price skips the confirmation, so a single tap reaches
            // CancelButtonTappped and opens the store.
            if(SCUserDetailsManager.Instance.GetCashCount() >= mCashValue)
            {
                if(mHasTappedOnce)
                {
                    mHasTappedOnce = false;
                    CancelButtonTappped();
                }
                else
                {
                    mHasTappedOnce = true;
                    SCUtilities.ShowFlyingTextForObject(mCancelButton.gameObject, "TAP_TO_CONFIRM", false);
                    AnimationManager.Instance().LoadGuideAnimationForElement(mCancelButton.gameObject, "guide/button_resize_anim", true, null);
                }
                
            }
            else
            {
                CancelButtonTappped();
            }
        }
        else
        {
            CancelButtonTappped();
        }
    }

    public void CancelButtonTappped()
    {

      // Checked again here because the two branches above that call this method directly have not
      // tested the cash count.
      if(SCUserDetailsManager.Instance.GetCashCount() >= mCashValue)
      {
        SCUserDetailsManager.Instance.SpendCash(mCashValue, true);
        SCUserInterfaceScene _userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
        _userInterfaceScene.CancelCateringOrderEvent();
        CloseDialog();
        SCEventManager.Instance.SendCashSinksByLevelEvent(22, mCashValue);
      }
      else
      {
        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyCash);
      }
    }

    public void OnCloseButtonTapped()
    {
      CloseDialog();
    }
  }
}

/*
 * Shows a localized TelraRa introduction with an OK button. SetupScene fills the texts and slides
 * the PIL panel out. OK plays a tap sound, slides the panel back in and closes the dialog, so the
 * two slide calls pair across the dialog's life.
 */
using UnityEngine;
using UnityEngine.UI;


namespace StarChef
{
  public class TelraRaIntroDialog : DialogScene
  {
    public Text mHeaderText;
    public Text mDesc1Text;
    public Text mDesc2Text;
    public Button mOkButton;
    public Text mOKButtonText;
    
    public override void Awake()
    {
      base.Awake();

      // The listener is added once in Awake, so a single tap runs OnOKButtonTapped once.
      mOkButton.onClick.AddListener(() => {
        OnOKButtonTapped();
      });
    }

    public override void SetupScene()
    {
      base.SetupScene();

      mHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("TELRARA", string.Empty));
      mDesc1Text.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("PLY_LXRY_DESC1", string.Empty));
      mDesc2Text.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("PLY_LXRY_DESC2", string.Empty));
      mOKButtonText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("OK", string.Empty));

      SCUserInterfaceManager.Instance().GetUserInterfaceScene().SlideOutPILPanel();
    }
    
    public void OnOKButtonTapped()
    {
      SCAudioManager.SC_PLAY_SFX("tap");
      SCUserInterfaceManager.Instance().GetUserInterfaceScene().SlideInPILPanel();
      CloseDialog();
    }
  }


}

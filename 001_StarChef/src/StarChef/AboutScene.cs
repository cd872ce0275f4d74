/*
 * Fills the About dialog's text fields from text config and localization when the scene is set up,
 * and handles its two buttons. The policy button opens a localized URL, and the close button
 * closes the dialog; both play the tap sound.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace StarChef {
  public class AboutScene : DialogScene {
    public Text m_HeaderText;
    public Text m_PolicyText;
    public Text m_VersionText;
    public Text m_CopyrightsText;
    public Text m_GameSiteText;
    public Text m_MusicByText;

       
    /// <summary>
    /// Calls the base setup first, then applies configured text to each label.
    /// </summary>
    public override void SetupScene() {
      base.SetupScene();

      SCTextConfigManager.Instance().ApplyTextToTextComponent(m_HeaderText, "about_scene_header");
      SCTextConfigManager.Instance().ApplyTextToTextComponent(m_PolicyText, "about_scene_policy");

      // Version
      SCTextConfigManager.Instance().ApplyTextToTextComponent(m_VersionText, "about_scene_version");
      // The localized version format string replaces the text applied just above, with the app
      // version from SCUtilities passed to CStringWithFormat as its argument.
      string versionText = CLocalizationManager.Instance().GetLocalizedStringForKey("ABOUT_SCENE_VERSION", string.Empty);
      string appVersion = SCUtilities.GetAndroidAPKAppVersion();
      GameObject_Ext.SetText(m_VersionText, Neuron.CUtilities.CStringWithFormat(versionText,
                                                                                         appVersion));

      SCTextConfigManager.Instance().ApplyTextToTextComponent(m_CopyrightsText, "about_scene_copyright");
      SCTextConfigManager.Instance().ApplyTextToTextComponent(m_GameSiteText, "about_scene_game_site");
      SCTextConfigManager.Instance().ApplyTextToTextComponent(m_MusicByText, "about_scene_music_by");
    }

    public void OnClickPolicyBtn() {
      SCAudioManager.SC_PLAY_SFX("tap");
      // The policy address comes from SCUtilities per locale rather than from a fixed link.
      SCUtilities.OpenURL(SCUtilities.GetLocalizedPolicyURL());
    }

    public void OnClickCloseBtn ()
    {
      SCAudioManager.SC_PLAY_SFX("tap");
      CloseDialog();
    }
  }
}

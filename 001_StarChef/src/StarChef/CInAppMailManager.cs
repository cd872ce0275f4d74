/*
 * Opens the device's mail app through mailto URLs for two flows. One is a support message whose
 * body is pre-filled with device, account and game details. The other is a friend invite whose
 * subject and body come from localized strings. Each method builds the subject and body,
 * percent-encodes them and hands the whole URL to Application.OpenURL; the code sends nothing
 * itself. One shared instance is created when the class is initialized and is reached through
 * Instance.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

namespace StarChef
{
  public class CInAppMailManager
  {
    static readonly CInAppMailManager instance = new CInAppMailManager();
    public static CInAppMailManager Instance
    {
      get
      {
        return instance;
      }
    }

    private const string GAME_NAME = "Game Name ";
    private const string GAME_VERSION = "Game Version ";
    private const string ASSET_VERSION = "Asset Version ";
    private const string OS_VERSION = "OS Version ";
    private const string DEVICE_NAME = "Device Name ";
    private const string DEVICE_MODEL = "Device Model ";
    private const string RETINA_DISPLAY = "Retina Display ";
    private const string PLAYER_ID = "Player ID ";
    private const string GAME_LEVEL = "Game Level ";
    private const string SYSTEM_LANGUAGE = "System Language ";
    private const string GAME_LANGUAGE = "Game Language ";
    private const string NETWORK_TYPE = "Network Type ";
    private const string GAME_CODE = "Game Code ";

    // Talk to us Email
    public void DisplayTalkToUsMailWindow()
    {
      string inGameName = "Star Chef";
      // The app version is followed by the Android package version in parentheses.
      string inGameVersion = SCUtilities.GetAppVersion() + "( " + SCUtilities.GetAndroidAPKAppVersion() + " )";
      string inAssetVersion = "0";
      string inRetinaDisPlay = SCUtilities.IsRetina() ? "true" : "false";
      string inLevel = string.Empty + SCUserDetailsManager.Instance.GetCurrentLevelNumber();
      string inGameLang = SCUtilities.GetPreferedLanguage();
      string inNetwork = string.Empty;
      string inPlayerId = PlayerPrefs.GetString("game_id", string.Empty);
      inPlayerId = SCUIDManager.Instance.GetUIDFromStore();
      // Player id fallback: the id from the UID store, then GetAndroidADID, then GetAndroidID.
      // Each is used only when the one before is null or empty.
      if (string.IsNullOrEmpty(inPlayerId))
      {
        inPlayerId = SCUtilities.GetAndroidADID();
      }
      if (string.IsNullOrEmpty(inPlayerId))
      {
        inPlayerId = SCUtilities.GetAndroidID();
      }

      string inSystemLang = SCUtilities.GetSelectedLanguage();
      string inDeviceName = SCUtilities.GetDeviceName();
      string inDeviceModel = SCUtilities.GetSystemModel();
      string inOs = SCUtilities.GetSystemVersion();
      // "11 " marks a user who has made an in-app purchase and "22 " one who has not; "C-" and the
      // config id follow. For example, a payer on config 7 gives "11 C-7". The subject carries the
      // same 11/22 marker.
      string inGameCode = (SCUserDetailsManager.Instance.HasMadeInApp() ?  "11 " : "22 ") + 
                          "C-" + 
                          SCGameConfigManager.Instance().GetConfigId().ToString();

      string inRecipient = "support@studio.example";
      string subject = (SCUserDetailsManager.Instance.HasMadeInApp() ? "Android: (11) Talk To Us " : "Android: (22) Talk To Us ") + inGameName;
      // EscapeUriString percent-encodes spaces and the body's line breaks, so the text can sit
      // inside the URL.
      subject = Uri.EscapeUriString(subject);

      // The thirteen arguments fill {0} to {12} in order. The placeholder line shows the user
      // where to type, above the labelled detail lines.
      string inMessage = Uri.EscapeUriString(String.Format("-------------------------- " + Environment.NewLine +
                                                        "Message: " + Environment.NewLine + 
                                                        "-------------------------- "  + Environment.NewLine + Environment.NewLine +
                                               "***to be typed here** "                    + Environment.NewLine + Environment.NewLine +
                                               "-------------------------- "               + Environment.NewLine +
                                               "--We need the following details to assist you further -- " + Environment.NewLine +
                                               "-------------------------------------------------------- "             + Environment.NewLine +
                                               "Game Name   : {0}"                          + Environment.NewLine +
                                               "Game Version  :    {1}"                     + Environment.NewLine +
                                               "Asset Version  :   {2}"                     + Environment.NewLine +
                                               "OS Version  :     {3}"                      + Environment.NewLine +
                                               "Device Name  :    {4}"                      + Environment.NewLine +
                                               "Device Model   :   {5}"                     + Environment.NewLine +
                                               "Retina Display  :  {6}"                     + Environment.NewLine +
                                               "Player ID   :      {7}"                     + Environment.NewLine +
                                               "Game Level   :     {8}"                     + Environment.NewLine +
                                               "System Language :  {9}"                     + Environment.NewLine +
                                               "Game Language  :  {10}"                     + Environment.NewLine +
                                               "Network Type   :   {11}"                    + Environment.NewLine +
                                               "Game Code   :      {12}"                    + Environment.NewLine +
                                               "--------------------------------------------------------"       + Environment.NewLine,
                                               inGameName, inGameVersion, inAssetVersion, inOs, inDeviceName, inDeviceModel, inRetinaDisPlay, inPlayerId, 
                                               inLevel, inGameLang, inSystemLang, inNetwork, inGameCode));

      // The recipient is fixed. The mail app opens with subject and body pre-filled, and the user
      // edits and sends.
      Application.OpenURL("mailto:"+ inRecipient + "?subject=" + subject + "&body=" + inMessage);
    }

    // Invite A friend Via Email
    public void InviteFriendByMail()
    {
      string subject = CLocalizationManager.Instance().GetLocalizedStringForKey 
                                                      ("INVITE_FRIEND_EMAIL_SUBJECT", string.Empty);
      string inMessage = CLocalizationManager.Instance().GetLocalizedStringForKey 
                                                      ("INVITE_FRIEND_EMAIL_HTML_BODY", string.Empty);
      // Encode this In Oder to Work URL
      subject   = Uri.EscapeDataString(subject);
      inMessage = Uri.EscapeDataString(inMessage);

      string inRecipient = string.Empty;
      
      // With an empty recipient the URL reads "mailto:?subject=...", which leaves the user to
      // choose whom to send it to.
      Application.OpenURL("mailto:" + inRecipient + "?subject=" + subject + "&body=" + inMessage);
    }

  }

}

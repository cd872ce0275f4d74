/*
 * Offers the player a one-time credit of cash, coins or goodies, taken from the credit info held
 * by the game time manager. SetupScene fills the texts and the pack image from the credit type and
 * value, then wires the buttons. The credit button re-reads the credit info when tapped, grants
 * the amount with a collection animation, records the credit's ID and closes the dialog.
 */
using System.Collections.Generic;
using StarChef;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public class ServerDownCreditDialog : DialogScene
    {
        public ServerDownCreditDialogTags m_ServerDown;

        public override void SetupScene()
        {
            base.SetupScene();

            // typeNum selects what is granted: 1 is cash, 2 is coins and 3 is goodies. creditVal
            // is the amount.
            SCServerDownCreditInfo creditInfo = SCGameTimeManager.Instance().GetCreditInfo();

            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_ServerDown.m_CreditNowText, "please_note_button", false, false, false);
            m_ServerDown.m_CreditNowText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CREDIT_NOW", string.Empty));

            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_ServerDown.m_CoinsValueText, "please_note_coin", false, false, false);
            // Displays the credit amount as a plain integer, whichever currency type it is.
            m_ServerDown.m_CoinsValueText.SetText(Neuron.CUtilities.CStringWithFormat("%d", creditInfo.creditVal));

            // Cash and goodies swap in their own pack image, while type 2 keeps the image the
            // prefab already shows.
            if (creditInfo.typeNum == 1)
            {
                List<string> imageFrames = new List<string>();
                imageFrames.Add("assets/images/ui_graphics/in_app_scene/cash_pack_0003.png");
                m_ServerDown.m_CoinPackImage.SetGraphics(imageFrames);
            }
            else if (creditInfo.typeNum == 2)
            {
                //Coin was the default state and there is no need to change it
            }
            else if (creditInfo.typeNum == 3)
            {
                List<string> imageFrames = new List<string>();
                imageFrames.Add("assets/images/ui_graphics/in_app_scene/goodies_pack_0003.png");
                m_ServerDown.m_CoinPackImage.SetGraphics(imageFrames);
            }

            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_ServerDown.m_Desc1Text, "please_note_desc1", false, false, false);
            m_ServerDown.m_Desc1Text.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CREDIT_NOW_MSG1", string.Empty));

            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_ServerDown.m_Desc2Text, "please_note_desc2", false, false, false);
            m_ServerDown.m_Desc2Text.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CREDIT_NOW_MSG2", string.Empty));

            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_ServerDown.m_HeaderText, "please_note_hdr", false, false, false);

            // The close control is deactivated, so the credit button is the visible way out. The
            // close listener below is still wired.
            m_ServerDown.m_CloseControl.SetActive(false);

            if (m_ServerDown.m_CreditNowControl != null && m_ServerDown.m_CreditNowControl.GetComponent<Button>() != null)
            {
                Button btn = m_ServerDown.m_CreditNowControl.GetComponent<Button>();
                btn.onClick.RemoveAllListeners();
                btn.onClick.AddListener(() => {

                    SCAudioManager.SC_PLAY_SFX("tap");

                    SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                    // Credit info is read again at tap time rather than reusing the value from
                    // setup.
                    SCServerDownCreditInfo tempCreditInfo = SCGameTimeManager.Instance().GetCreditInfo();
                    if(tempCreditInfo.typeNum == 1)
                    {
                        SCUserDetailsManager.Instance.AddToCashCount(tempCreditInfo.creditVal, false, false);
                        userInterfaceScene.ShowCashCollectingAnimation(m_ServerDown.m_CreditNowControl.transform.position, tempCreditInfo.creditVal);
                        SCEventManager.Instance.SendCashSourcesByLevel(10, tempCreditInfo.creditVal);
                    }
                    else if (tempCreditInfo.typeNum == 2)
                    {
                        SCUserDetailsManager.Instance.AddToCoinsCount(tempCreditInfo.creditVal, false, false);
                        userInterfaceScene.ShowCoinsCollectingAnimation(m_ServerDown.m_CreditNowControl.transform.position, tempCreditInfo.creditVal, null);
                    }
                    else if (tempCreditInfo.typeNum == 3)
                    {
                        SCUserDetailsManager.Instance.AddToPurchasedGoodies(tempCreditInfo.creditVal, false);
                        userInterfaceScene.ShowGoodiesCollectionAnimation(tempCreditInfo.creditVal);
                    }
                    // The credit ID is recorded after the grant for every type, including an
                    // unrecognised one that grants nothing. The dialog then closes in all cases.
                    SCUserDetailsManager.Instance.SetServerDownCreditId(tempCreditInfo.serverDownCreditId);
                    CloseDialog();
                });
            }

            if (m_ServerDown.m_CloseControl != null && m_ServerDown.m_CloseControl.GetComponent<Button>() != null)
            {
                Button btn = m_ServerDown.m_CloseControl.GetComponent<Button>();
                btn.onClick.RemoveAllListeners();
                btn.onClick.AddListener(() => {
                    
                    SCAudioManager.SC_PLAY_SFX("tap");

                    CloseDialog();
                });
            }
        }
    }
}

/*
 * Serializable bundle of references to one dialog's objects and Text fields, so Unity can
 * serialize them together as one struct field.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef 
{
[System.Serializable]
public struct ServerDownCreditDialogTags
{
    public GameObject   m_CoinPackImage;
    public GameObject   m_CloseControl;
    public GameObject   m_CreditNowControl;
    public Text m_CreditNowText;
    public Text m_CoinsValueText;
    public Text m_Desc1Text;
    public Text m_Desc2Text;
    public Text m_HeaderText;
};
}

/*
 * Holds public references to the daily login bonus panel's animation objects, images and text
 * fields, which are assigned in the Unity inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyLoginBonusPanel : MonoBehaviour {

    public GameObject m_MagicParticleAnim;
    public GameObject m_MysteryAnim;
    public GameObject m_StarGlowAnim;
    public Image m_BuyBoard;
    public Image m_ItemImage;
    public Image m_Bg;
    public Image m_Light;
    public Image m_MysteryIcon;
    public Text m_HeaderText;
    public Text m_BonusText;
    public Text m_AvailableText;
    public Text m_AvailableDayText;

    void Start () {
        
    }

    void Update () {
        
    }
}

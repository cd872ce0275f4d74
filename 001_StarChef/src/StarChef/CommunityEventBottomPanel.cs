/*
 * Runs the bottom part of the community event screen. Setup fills the contributor block and three
 * texts from fixed text keys. Turning this component on enlarges the top panel's main background,
 * and turning it off shrinks it again, so the two panels' sizes stay in step.
 */
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
  public class CommunityEventBottomPanel : MonoBehaviour
  {
    public CommunityEventTopPanel m_TopPanel;
    public GameObject m_LocalList;
    public GameObject m_GlobalList;

    public CommunityEventContributorPanel m_ContributorsBlockPanel;
    public Text m_ContributorsText1;
    public Text m_ContributorsText2;
    public Text m_NoFriendInfoText;

    public void Setup()
    {
      // The contributor block sets its own four labels here, so calling this Setup also sets up
      // that child panel.
      m_ContributorsBlockPanel.Setup();
      SCTextConfigManager.Instance().ApplyTextToTextComponent(m_ContributorsText1, "chty_btm_sce_cont_1_text", false, false, false);
      SCTextConfigManager.Instance().ApplyTextToTextComponent(m_ContributorsText2, "chty_btm_sce_cont_2_text", false, false, false);
      SCTextConfigManager.Instance().ApplyTextToTextComponent(m_NoFriendInfoText, "chty_btm_sce_cont_3_text", false, false, false);
    }

    private void OnEnable()
    {
      m_TopPanel.MaximizeMainBgSize();
      Debug.Log("CommunityEventBottomPanel: OnEnable");
    }

    private void OnDisable()
    {
      // This undoes the resize made in OnEnable, so the background is large only while this panel
      // is active.
      m_TopPanel.MinimizeMainBgSize();
      Debug.Log("CommunityEventBottomPanel: OnDisable");
    }
  }
}

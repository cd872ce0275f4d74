/*
 * Sets the labels of a contribution slot: one key for the goal text, and one shared amount key for
 * every amount text.
 */
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
  public class CommunityEventContributionCountPanel : MonoBehaviour
  {
    public Text m_ContributionText;
    public Text[] m_AmountTexts;

    private void Start()
    {

    }

    public void Setup()
    {
      SCTextConfigManager.Instance().ApplyTextToTextComponent(m_ContributionText, "chty_cont_slot_comm_goal_text", false, false, false);

      // If the array is empty, only the goal label is set.
      for (int i = 0; i < m_AmountTexts.Length; i++)
      {
        // Unlike the goal text, this call passes true as its first flag.
        SCTextConfigManager.Instance().ApplyTextToTextComponent(m_AmountTexts[i], "chty_cont_slot_amt", true, false, false);
      }
    }

    private void Update()
    {

    }
  }
}

/*
 * Sets a community event counter text from one fixed key when Setup is called; Start and Update do
 * nothing.
 */
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
  public class CommunityEventCounterPanel : MonoBehaviour
  {
    public Text m_CounterText;

    private void Start()
    {

    }

    public void Setup()
    {
      SCTextConfigManager.Instance().ApplyTextToTextComponent(m_CounterText, "chty_loc_cont_amt", false, false, false);
    }

    private void Update()
    {

    }
  }
}

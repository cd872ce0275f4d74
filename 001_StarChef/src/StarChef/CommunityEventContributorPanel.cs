/*
 * Holds the references for one contributor entry: buttons, icon, player picture and four texts,
 * plus a player-info field. Setup only gives the four texts fixed keys and leaves the images,
 * buttons and mPlayerInfo as they are.
 */
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
  public class CommunityEventContributorPanel : MonoBehaviour
  {
    public SCCommunityPlayerInfo mPlayerInfo;

    public Button m_BG;
    public Button m_SmallRankBG;
    public Button m_LargeRankBG;
    public Image m_SinkItemIcon;
    public Image m_PlayerPic;
    public Text m_RestaurantNameText;
    public Text m_ContributionCountText;
    public Text m_LargeRankNumberText;
    public Text m_SmallRankNumberText;


    private void Start()
    {

    }

    public void Setup()
    {
      SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RestaurantNameText, "chty_cont_blk_rest_name", false, false, false);
      SCTextConfigManager.Instance().ApplyTextToTextComponent(m_ContributionCountText, "chty_cont_blk_contribution", false, false, false);
      // The two rank texts get different keys, so the large and small rank numbers can be labelled
      // differently.
      SCTextConfigManager.Instance().ApplyTextToTextComponent(m_LargeRankNumberText, "chty_cont_blk_rank_num", false, false, false);
      SCTextConfigManager.Instance().ApplyTextToTextComponent(m_SmallRankNumberText, "chty_cont_blk_my_rank", false, false, false);
    }

    private void Update()
    {

    }
  }
}

/*
 * Holds scene references for one goal row on top of SelectableView: background, goal image with
 * decoration and tick, description, count, achieved and target texts, and a glow animation.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef{
public class GoalListItem : SelectableView 
{
	public GameObject m_Bg;
	public GameObject m_Image;
	public GameObject m_ImageDeco;
	public GameObject m_ImageTick;
	public Text       m_DescText; 
	public Text       m_CountBottomText;
	public Text 	  m_GoalAchievedText;
	public Text       m_GoalTargetText;
	public GameObject m_GlowAnim;

	
	
}
}

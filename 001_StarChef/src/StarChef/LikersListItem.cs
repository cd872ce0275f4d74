/*
 * A SelectableView row holding scene references for one liker: photo, name, star and new icons,
 * visit, designation, star value and level texts, and a visit button.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef{
	public class LikersListItem : SelectableView 
	{
		public GameObject m_Photo;
		public Text       m_NameText;
		public GameObject m_StarIcon;
		public GameObject m_NewIcon;
		public Text       m_VistText;
		public Text       m_DesignationText;
		public Text       m_StarValueText;
		public Text       m_LevelText;
		public Text       m_LevelValueText;
		public GameObject m_VisitButton;

	}
}

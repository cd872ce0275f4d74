/*
 * Holds Inspector-assigned references to a newsletter, cover image, button and text fields for one
 * announcement row.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class MailBoxAnnouncementsListItem : MonoBehaviour
	{
		public SCNewsLetter m_NewsLetter;
		public Image m_CoverImage;
		public Button m_Button;
		public Text m_HeaderText;	
		public Text m_DescriptionText1;
		public Text m_DescriptionText2;
		public Text m_ButtonText;
	}
}

/*
 * Holds a buyer's board, photo and name references for a selectable entry.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class BuyerDetail : SelectableView
	{
		public 	GameObject		m_PlayerBoard;
		public 	GameObject		m_PlayerPhoto;
		public 	Text			m_PlayerName;
	}
}

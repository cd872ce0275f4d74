/*
 * Holds the scene references one selectable add-to-cart item needs: its image plus selection,
 * tick, need-more and border marker objects.
 */
using Neuron;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    
	public class AddCartView : SelectableView
	{
		public GameObject 	m_ItemOnSelectionBG;
		public GameObject 	m_ItemOnSelectionGlow;
		public Image		m_ItemImage;
		public GameObject	m_TickMark;
		public GameObject	m_NeedMoreMark;
		public GameObject	m_rightBorderMark;
		public GameObject	m_leftBorderMark;
	}
	
}

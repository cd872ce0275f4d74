/*
 * A level-up list entry that reports touches to its selection delegate: pressing passes its item
 * data, releasing passes -1. mDelegate and mItemData come from SelectableView.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Neuron;

namespace StarChef
{
    	public class LevelUpListItem : SelectableView, IPointerDownHandler , IPointerUpHandler 
	{
		public Image m_ItemImage;
		public GameObject m_BonusIcon;
		public Text m_BonusText;
		public GameObject m_Devider;
        public Text m_NewText;
		void Awake ()
		{
    			m_ItemImage.preserveAspect = true;
			m_NewText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("NEW", string.Empty));
		}

		public void OnPointerDown(PointerEventData eventData )
		{
			if(mDelegate != null)
			{
				mDelegate.SelectedObject(gameObject, mItemData);
			}
		}

		public void OnPointerUp(PointerEventData eventData )
		{
			if(mDelegate != null)
			{
				// Both handlers do nothing when no delegate is set.
				mDelegate.SelectedObject(gameObject, -1);
			}
		}
	}
}

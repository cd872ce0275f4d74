/*
 * Turns pointer presses on one order-wheel slot into selection calls on the inherited mDelegate.
 * Pressing down reports the slot's index, but only while the slot is enabled. Releasing always
 * reports -1, whether or not the slot is enabled. The delegate can use -1 to end a selection that
 * a press started.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace StarChef
{
	public class OrderWheelHolder : SelectableView
	{
		public Image mItemImageTag;
		public Text mItmeNameText;
		public Text mItemQuantityText;
		public Text mItemNeedCountText;
		public GameObject mItemTickMark;
		public Image mApplienceImage;
		
		private int mHolderIndex;
		public int holderIndex
		{
			set{mHolderIndex=value;}
		}
		
		private bool mIsHolderEnabled;
		
		public bool isHolderEnabled
		{
			set{mIsHolderEnabled = value;}
		}
		
		/// <summary>
		/// Adds the trigger only when none exists, so enabling the object again doesn't stack
		/// duplicate handlers. If the object already carries an EventTrigger, no entries are added
		/// here.
		/// </summary>
		void OnEnable()
		{
			if(gameObject.GetComponent<EventTrigger>() == null)
			{
				EventTrigger trigger = gameObject.AddComponent<EventTrigger>();
				
				EventTrigger.Entry entry = new EventTrigger.Entry();
				entry.eventID = EventTriggerType.PointerDown;
				entry.callback.AddListener((data) => { OnPointerDown(); });
				trigger.triggers.Add(entry);
				
				EventTrigger.Entry entry1 = new EventTrigger.Entry();
				entry1.eventID = EventTriggerType.PointerUp;
				entry1.callback.AddListener((data) => { OnPointerUp(); });
				trigger.triggers.Add(entry1);
			}
		}
		
		private void OnPointerDown()
		{
			if(mDelegate != null && mIsHolderEnabled)
			{
				mDelegate.SelectedObject(this,mHolderIndex);
			}
		}
		
		/// <summary>
		/// Reports -1 even when the holder is disabled, so a release always clears any selection.
		/// </summary>
		private void OnPointerUp()
		{
			if(mDelegate != null)
			{
				mDelegate.SelectedObject(this,-1);
			}
		}
	}
}

/*
 * Makes a clickable dot that reports its selection to a delegate and shows its inner dot only when
 * not selected.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace StarChef
{
	public class LevelUpScrollDot : SelectableView
	{
		public GameObject m_insideDot;

		private void Start(){
			gameObject.GetComponent <Button> ().onClick.AddListener (delegate {
				OnClickDot();
			});
		}

		/// <summary>
		/// The inner dot is active when isOn is false, and SetActive is called only when that state
		/// changes.
		/// </summary>
		public void SetOn(bool isOn){
			if (m_insideDot.activeSelf != !isOn)
				m_insideDot.SetActive (!isOn);
		}

		private void OnClickDot(){
			
			if (mDelegate != null) {
				mDelegate.SelectedObject (this, mItemData);
			}
		}



	}
}

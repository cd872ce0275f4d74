using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	/// <summary>
	/// Rev chef challenge date block cell.
	/// </summary>
	public class RevChefChallengeDateBlockCell : SelectableView
	{
		public GameObject mDateBlockActive;
		public GameObject mDateBlockLocked;
		public GameObject mDateBlockUnlocked;
		public Text mDateBlockDateText;
		public GameObject mDateBlockCompleted;
		public GameObject mDateBlockFailed;
		public GameObject mDateBlockFriendView;
		public GameObject mDateBlockFriendViewPanel;
		public GameObject mDateBlockKey;

		/// <summary>
		/// Raises the destroy event.
		/// </summary>
		private void OnDestroy()
		{
			// Destroying the cell's own game object when the cell is destroyed keeps a cell from
			// outliving its view.
			Object.DestroyObject( gameObject );
		}
	}
}

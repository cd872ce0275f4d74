using UnityEngine;

namespace StarChef
{
	/// <summary>
	/// Rev chef challenge date block cells holder.
	/// </summary>
	public class RevChefChallengeDateBlockCellsHolder : MonoBehaviour {

		/// <summary>
		/// Calendar day cells assigned in the editor, in the order they appear on the calendar.
		/// </summary>
		public RevChefChallengeDateBlockCell[] mDateBlockCells;
	}
}

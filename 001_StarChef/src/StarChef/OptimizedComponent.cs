using UnityEngine;

namespace StarChef
{
	/// <summary>
	/// A component kept in an OptimizedObjectPool: it records whether its object is active and can restore it.
	/// </summary>
	public class OptimizedComponent : MonoBehaviour
	{
		private bool mRecordedActiveState;

		public void RecordActiveState()
		{
			mRecordedActiveState = gameObject.activeSelf;
		}

		public void RestoreActiveState()
		{
			gameObject.SetActive(mRecordedActiveState);
		}
	}
}

/*
 * Lets any object be attached to a GameObject and read back later through SetInfo and GetInfo.
 */
using UnityEngine;

namespace StarChef {
	public class InfoHolder : MonoBehaviour
	{
		private object mInfo;

		public void SetInfo(object inInfo)
		{
			mInfo = inInfo;
		}

		public object GetInfo()
		{
			return mInfo;
		}
	}
}

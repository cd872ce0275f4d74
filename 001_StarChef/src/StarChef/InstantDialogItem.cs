/*
 * Holds scene references for one entry: an image plus texts for the have and need counts.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef {
	public class InstantDialogItem : MonoBehaviour 
	{
		public	Image	mImage;
		public 	Text	mHaveCount;
		public	Text	mNeedCount;

	}

}

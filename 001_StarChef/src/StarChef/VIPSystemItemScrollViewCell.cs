/*
 * Holds references to the widgets of one cell in a VIP scroll list, which are filled in through
 * the Unity inspector. The cell also remembers its place in the list and passes that position back
 * to its owner when clicked.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Spine.Unity;

namespace StarChef
{
	public class VIPSystemItemScrollViewCell : SelectableView
	{ 
		public List<GameObject> mTransformArray = new List<GameObject>();

		public GameObject mBackground;
		public GameObject mVIPBar;
		public GameObject mInfoObject;
		public Image mTickIcon;
		public Image mLockIcon;
		public Button mButtonControl;

		public Text mVIPBadgeTitle;
		public Image mVIPBadgeIcon;
		public Text mVIPText;

		public Image mProgressBar;
		public Text mPointsText;
		public Text mRequiredPointsText;

		public GameObject mLockAnimPrefab;

		public Image mVIPCrown;
		public GameObject mVIPLockAnim;
		public GameObject mVIPLockPrefab;
		public GameObject mVIPLockHolder;
		public Image mLevelAchievedImage;
		public Text mUnlimtedVIPText;
		public SkeletonGraphic mVIPBadgeAnim;

		/// <summary>
		/// The cell's position in the list. It stays 0 until SetItemIndex is called.
		/// </summary>
		private int mItemIndex;

		public int GetItemIndex()
		{
			return mItemIndex;
		}

		public void SetItemIndex(int inIndex)
		{
			mItemIndex = inIndex;
		}

		public void OnButtonClick()
		{
			// Hands this cell and its stored index to the delegate inherited from SelectableView.
			mDelegate.SelectedObject(this, mItemIndex);
		}


	}
}

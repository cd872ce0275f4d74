/*
 * Holds ordering data for one dialog: a z-order applied as its sibling index, a priority, an
 * integer tag and a tutorial flag, all read and written by the code that manages dialogs.
 */
using UnityEngine;

namespace StarChef {
public class DialogInfo : MonoBehaviour
	{
		public	int 	mZOrder;
		public 	int 	mPrioirity;
		public	int 	mTag;
		public 	bool	mIsTutorialDialog;

		public int zOrder
		{
			get{ return mZOrder; }
			set{ mZOrder = value; }
		}

		public int prioirity
		{
			get{ return mPrioirity; }
			set{ mPrioirity = value; }
		}

		public 	void	SetTag(int inTag)
		{
			mTag = inTag;
		}

		public int GetTag()
		{
			return mTag;
		}


		public void SetZOrder( int inZorder = -1 )
		{
			zOrder = inZorder;
		}

		public void ApplyZOrder()
		{
			// The hierarchy is only touched when the index differs, so repeating the call changes
			// nothing once applied.
			if ( transform.GetSiblingIndex() != mZOrder )
				transform.SetSiblingIndex( mZOrder );
		}

		public bool isTutorialDialog
		{
			set { mIsTutorialDialog = value; }
			get { return mIsTutorialDialog; }
		}

	}
}

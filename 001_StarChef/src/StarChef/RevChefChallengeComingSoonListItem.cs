using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace StarChef
{
	/// <summary>
	/// Rev chef challenge coming soon list item.
	/// </summary>
	public class RevChefChallengeComingSoonListItem : SelectableView
	{
		public GameObject mItemImage;
		public StorageItemInfoPanel mItemInfoPanel;

		private GameObject mScrollContentRect;
		private uint mEntityId = 0;
		private int mCurrentIndex = 0;

		/// <summary>
		/// Inits the values at Start.
		/// </summary>
		public void Start()
		{
			// The press-and-hold handlers are attached once here, so the info panel shows only
			// while the pointer is held on the item image.
			EventTrigger trigger = mItemImage.AddComponent<EventTrigger>();

			EventTrigger.Entry entryDown = new EventTrigger.Entry();

			entryDown.eventID = EventTriggerType.PointerDown;	
			entryDown.callback.AddListener( (data) => 
											{ 
												ShowInfoToolTip( mItemImage ); 
											}
										  );
			trigger.triggers.Add( entryDown );

			EventTrigger.Entry entryUp = new EventTrigger.Entry();

			entryUp.eventID = EventTriggerType.PointerUp;
			entryUp.callback.AddListener( (data) => 
											{ 
												HideInfoToolTip( mItemImage ); 
											}
										);
			trigger.triggers.Add( entryUp );
		}

		/// <summary>
		/// Intializes the details.
		/// </summary>
		/// <param name="entityId">Entity identifier.</param>
		/// <param name="contentRect">Content rect.</param>
		/// <param name="currentIndex">Current index.</param>
		public void IntializeDetails( uint entityId, GameObject contentRect, int currentIndex )
		{
			mEntityId = entityId;
			mScrollContentRect = contentRect;
			mCurrentIndex = currentIndex;
		}

		/// <summary>
		/// Shows the info tool tip.
		/// </summary>
		/// <param name="mItemImage">M item image.</param>
		public void ShowInfoToolTip( GameObject mItemImage )
		{
			// The item info panel needs room at the left edge; 60 units on iPad and 40 elsewhere
			// push the grid content right while the panel is open.
			int paddingValue = SCUtilities.IsDeviceIPad() ? 60 : 40;
			SetPaddingToContentRect( paddingValue, mCurrentIndex );
			mItemInfoPanel.SetupItemInfoDetail( (int)mEntityId, "RevChefChallengeComingSoon/" );
			mItemInfoPanel.gameObject.SetActive( true );
		}

		/// <summary>
		/// Hides the info tool tip.
		/// </summary>
		/// <param name="mItemImage">M item image.</param>
		public void HideInfoToolTip( GameObject mItemImage  )
		{
			mItemInfoPanel.HideItemPanel( );
			// Releasing restores the left padding to zero, so a press and release always leaves
			// the grid as it was.
			SetPaddingToContentRect( 0, mCurrentIndex );
		}

		/// <summary>
		/// Sets the padding to content rect.
		/// </summary>
		/// <param name="paddingValue">Padding value.</param>
		/// <param name="mIndexPosition">M index position.</param>
		public void SetPaddingToContentRect( int paddingValue, int mIndexPosition )
		{
			// Only the first item in the list changes the padding; other items show the panel
			// without moving the grid.
			if( mIndexPosition == 0)
			{
				// A new RectOffset is built and assigned back because the layout group rebuilds
				// only when its padding property is set.
				RectOffset padding = new RectOffset( mScrollContentRect.GetComponent<GridLayoutGroup>().padding.left,     
					mScrollContentRect.GetComponent<GridLayoutGroup>().padding.right,
					mScrollContentRect.GetComponent<GridLayoutGroup>().padding.top,
					mScrollContentRect.GetComponent<GridLayoutGroup>().padding.bottom);   
				if( mIndexPosition == 0)
				{
					padding.left = paddingValue;
				}
				mScrollContentRect.GetComponent<GridLayoutGroup>().padding = padding;
			}
		}
	}
}

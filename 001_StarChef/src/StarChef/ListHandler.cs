/*
 * Fills a ScrollRect's GridLayoutGroup content with items from a ListDelegate, and for horizontal
 * lists adds snap-to-cell scrolling and pagination dots. Reload asks the delegate for a row and
 * column count and sets the grid to fill columns first (horizontal) or rows first (vertical). It
 * then either creates every item at once or sets isLoadingItems so that Update adds one column or
 * row per frame. Update also runs the snap animation that StartSnap begins on pointer-up, and
 * rebuilds the pagination dots every frame. GetPanPercent turns an item index into a normalized
 * scroll position, which PanContentsBy then tweens to with LeanTween.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Handles a GridLayoutGroup with infinite row or 
/// on a ScrollRect with GridLayoutGroup as its content, add this to the ScrollRect gameObject
/// </summary>

namespace StarChef
{
	public class ListHandler : MonoBehaviour {

		/// <summary>
		/// Set in Awake. Reload looks it up again if it is still null, but the other methods assume
		/// it is already set.
		/// </summary>
		private  ScrollRect m_ScrollRect;
        /// <summary>
        /// Grid on the ScrollRect content; the snap and pagination code read cell size and spacing
        /// from it.
        /// </summary>
        private GridLayoutGroup m_GridLayoutGroup;
		
		/// <summary>
		/// Rows in x and columns in y, as returned by the delegate's ListItemOrder in Reload; both
		/// scroll directions use this meaning.
		/// </summary>
		private Vector2 itemOrder;
		private ListDelegate listDelegate;

		/// <summary>
		/// doSnap keeps the snap animation running in Update, updateTargetPos asks for the target
		/// to be computed once when it starts, and t is the growing Lerp factor, capped at 1.
		/// </summary>
		private bool doSnap;
		private bool updateTargetPos;
		private Vector2 targetPos = Vector2.zero;
		private float t;
		
		/// <summary>
		/// Set by the first Reload even when no delegate is set, so autoload tries Reload only
		/// once.
		/// </summary>
		private bool objectsLoaded;
		/// <summary>
		/// Next column (y, horizontal) or row (x, vertical) to add while loading one line per
		/// frame; reset to zero when loading ends.
		/// </summary>
		private Vector2 itemLoadOrderIndex;
		private bool isLoadingItems;

		public GameObject m_PaginationPanel;
        public GameObject m_PaginationDot;
        /// <summary>
        /// autoload calls Reload on the first Update. snap is read only in Awake, to add the
        /// pointer triggers, and in OnPointerUp. loadAtOnce makes Reload build every item in one
        /// call instead of one line per frame.
        /// </summary>
        public bool autoload = true;
        public bool snap = false;
        public bool loadAtOnce = true;

		void Awake(){

			m_ScrollRect = GetComponent<ScrollRect>();			
			m_GridLayoutGroup = m_ScrollRect.content.GetComponent<GridLayoutGroup>();

			// The EventTrigger is added only if snap is already true when Awake runs, so turning
			// snap on later leaves no pointer events to start a snap.
			if(snap){
				EventTrigger trigger = m_ScrollRect.gameObject.AddComponent<EventTrigger>();
				EventTrigger.Entry entry = new EventTrigger.Entry();
				entry.eventID = EventTriggerType.PointerDown; 
				entry.callback.AddListener( (data) => { OnPointerDown((PointerEventData)data); } );
				trigger.triggers.Add(entry);
				
				EventTrigger.Entry entry2 = new EventTrigger.Entry();
				entry2.eventID = EventTriggerType.PointerUp; 
				entry2.callback.AddListener( (data) => { OnPointerUp((PointerEventData)data); } );
				trigger.triggers.Add(entry2);
			}

		}

		void OnDestroy(){
			// Stops pan tweens started by PanContentsBy so their update callbacks no longer run
			// once this object is gone.
			LeanTween.cancel(this.gameObject);
		}

		public ListDelegate ListDelegate{
			set{
				listDelegate = value;
			}
		}

		public Vector2 ItemOrder{
			get{
				return itemOrder;
			}
		}

		public Transform GetContentTransform()
		{
				Transform aTran = null;
				if(m_ScrollRect != null)
				{
					aTran = m_ScrollRect.content.transform;
				}
				return aTran;
		}

		/// <summary>
		/// The item at a position in fill order, whichever way the list scrolls.
		/// </summary>
		public GameObject GetObjectAtIndex(int inIndex)
		{
			return m_ScrollRect.horizontal ? GetObjectAtIndex(inIndex, 0) : GetObjectAtIndex(0, inIndex);
		}

		/// <summary>
		/// inX is the row and inY the column. Children follow the grid's start axis, so a
		/// horizontal list fills a column of itemOrder.x rows before the next one: with 2 rows and
		/// 5 columns, (1, 3) maps to child 2*3+1 = 7. A vertical list fills a row of itemOrder.y
		/// columns first. Out-of-range indices return null.
		/// </summary>
		public GameObject GetObjectAtIndex(int inX, int inY)
		{
			GameObject returnGO = null;
			int index = -1;
			if(m_ScrollRect.horizontal)
			{
				index = (int) itemOrder.x * inY + inX; 
			}
			else
			{
				index = (int) itemOrder.y * inX + inY; 
			}

			GridLayoutGroup gridLayout = m_ScrollRect.content.GetComponent<GridLayoutGroup>();
			if (index >= 0 && gridLayout.transform.childCount > index)
			{
				Transform child = gridLayout.transform.GetChild (index);
				returnGO = child.gameObject;
			}

			return returnGO;
		}

		public bool CanScroll(){			
			return m_ScrollRect.enabled;
		}

		public void SetCanScroll(bool inVal)
		{
			m_ScrollRect.enabled = inVal;
		}

		/// <summary>
		/// Each child is detached before Destroy because Destroy only takes effect at the end of
		/// the frame; detaching lowers childCount at once, which lets the while loop end.
		/// </summary>
		public void RemoveAllChilds(){			
			while (m_ScrollRect.content.transform.childCount > 0)
			{					
				foreach(Transform child in m_ScrollRect.content.transform){						
					child.SetParent(null);
					Destroy(child.gameObject);                        
				}
			}
		}

		/// <summary>
		/// Clears the content and rebuilds it from the delegate. Nothing is created when no
		/// delegate is set or either count is zero, but objectsLoaded is still set.
		/// </summary>
		public void Reload(){

            if (listDelegate != null)
			{	
                if (m_ScrollRect == null)
                {
                    m_ScrollRect = GetComponent<ScrollRect>();
                }

                GridLayoutGroup gridGroup = m_ScrollRect.content.GetComponent<GridLayoutGroup>();

                RemoveAllChilds();

				itemOrder = listDelegate.ListItemOrder(this.gameObject);
				itemLoadOrderIndex = Vector2.zero;
				isLoadingItems = true;
				
				if (itemOrder.x > 0 && itemOrder.y > 0)
				{
					if (m_ScrollRect.horizontal)
					{

						// Starts at the left edge. The grid gets itemOrder.x fixed rows and fills
						// top to bottom, so delegate item (i, j) is row i of column j.
						m_ScrollRect.horizontalNormalizedPosition = 0;
						// To initially show only the first itemOrder number get and arrange the gridlayout number
						
                        if (gridGroup != null)
                        {
                            gridGroup.constraint = GridLayoutGroup.Constraint.FixedRowCount;
                            gridGroup.constraintCount = (int)itemOrder.x;
                            gridGroup.startAxis = GridLayoutGroup.Axis.Vertical;
                        }

                        if (loadAtOnce)
						{
							// Columns outer and rows inner, matching the vertical start axis, so
							// each item lands at the child index GetObjectAtIndex computes for it.
							// A null from the delegate is skipped, and every later item moves up
							// one position.
							for(int j = 0; j < itemOrder.y; j++)
							{
								for(int i = 0; i < itemOrder.x; i++)
								{
									GameObject go = listDelegate.ListItemAtIndex(this.gameObject,i,j);
									if(go != null) 
                                    {
										go.transform.SetParent(m_ScrollRect.content.transform);
										// Position and scale are reset after reparenting; the grid
										// then lays the item out.
										go.transform.localPosition = Vector3.zero;
										go.transform.localScale = Vector3.one;
									}
								}
							}

							// Every item is in place, so Update has nothing left to add.
							isLoadingItems = false;
						}
					}
					else if (m_ScrollRect.vertical)
					{

						// Starts at the top, since 1 is the top of a vertical ScrollRect. The grid
						// gets itemOrder.y fixed columns and fills each row left to right.
						m_ScrollRect.verticalNormalizedPosition = 1;
                        if (gridGroup != null)
                        {
                            gridGroup.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
                            gridGroup.constraintCount = (int)itemOrder.y;
                            gridGroup.startAxis = GridLayoutGroup.Axis.Horizontal;
                        }

						if (loadAtOnce)
						{
							// Rows outer and columns inner, the mirror of the horizontal order.
							for(int i = 0; i < itemOrder.x; i++)
							{
								for(int j = 0; j < itemOrder.y; j++)
								{
									GameObject go = listDelegate.ListItemAtIndex(this.gameObject,i,j);
									if(go != null){
										go.transform.SetParent(m_ScrollRect.content.transform);
										go.transform.localPosition = Vector3.zero;
										go.transform.localScale = Vector3.one;
									}
								}
							}

							isLoadingItems = false;
						}
					}
				}
			}
			
			objectsLoaded = true;
		}

		public void OnPointerDown(PointerEventData data){
			// A new touch cancels any snap in progress so the user can drag freely.
			doSnap = false;
		}
		
		public void OnPointerUp(PointerEventData data){
			if(snap){
				StartSnap();
			}
		}
		
		/// <summary>
		/// With one child or none there is nowhere to snap to, so the call is ignored.
		/// </summary>
		public void StartSnap(){
			if(m_GridLayoutGroup.transform.childCount > 1){
				doSnap = true;
				updateTargetPos = true;
				t = 0;
			}
		}

		/// <summary>
		/// Horizontal only. Rounds the content's x to the nearest cell pitch (cell width plus
		/// spacing), adds one cell in the direction of a fast fling, and clamps to the scrollable
		/// range. With pitch 220, x = -500 and velocity -300: round(-2.27) = -2 gives -440, and the
		/// fling adds -220 for -660. With content sizeDelta 1100 and view 440 the range is [-660,
		/// 0], so -660 is kept.
		/// </summary>
		public void CalculateTargetPos(){
			RectTransform content = m_GridLayoutGroup.GetComponent<RectTransform>();	
			float cellSize = m_GridLayoutGroup.cellSize.x + m_GridLayoutGroup.spacing.x;
			float targetX = Mathf.Round(content.localPosition.x / cellSize ) * cellSize;
			if(Mathf.Abs(m_ScrollRect.velocity.x) > 150){
				targetX += Mathf.Sign(m_ScrollRect.velocity.x) * cellSize;
			}
			targetX = Mathf.Clamp (targetX, -(content.sizeDelta.x - m_ScrollRect.GetComponent<RectTransform>().sizeDelta.x), 0);
			targetPos = new Vector2(targetX, 0);
		}

		public void Update(){

			// Runs Reload once, on the first frame, when autoload is on; a delegate set after that
			// frame needs an explicit Reload call.
			if(autoload && !objectsLoaded)
				Reload();

			if(isLoadingItems)
			{

				// work on the horizontal content panel at the moment

				if (m_ScrollRect.horizontal)
				{
					// One column per frame: all itemOrder.x rows of column itemLoadOrderIndex.y
					// are added, then the index moves on.
					if (itemLoadOrderIndex.y >= 0 && itemLoadOrderIndex.y < itemOrder.y)
					{
						for (int i = 0; i < itemOrder.x; i++)
						{
							GameObject go = listDelegate.ListItemAtIndex(this.gameObject,i,(int)itemLoadOrderIndex.y);
							if(go != null) 
                            {
								go.transform.SetParent(m_ScrollRect.content.transform);
								go.transform.localPosition = Vector3.zero;
								go.transform.localScale = Vector3.one;
							}
						}

						itemLoadOrderIndex.y++;

						// loaded all the items, all done no need to update anymore
						if (itemLoadOrderIndex.y >= itemOrder.y)
						{
							itemLoadOrderIndex.y = 0;
							
							isLoadingItems = false;
						}
					}
				}
				// Load the vertical content panel
				else if (m_ScrollRect.vertical)
				{
					// One row per frame, with itemLoadOrderIndex.x as the row and all itemOrder.y
					// columns added.
					if (itemLoadOrderIndex.x >= 0 && itemLoadOrderIndex.x < itemOrder.x)
					{
						for (int i = 0; i < itemOrder.y; i++)
						{
							GameObject go = listDelegate.ListItemAtIndex(this.gameObject,(int)itemLoadOrderIndex.x,i);
							if(go != null) 
							{
								go.transform.SetParent(m_ScrollRect.content.transform);
								go.transform.localPosition = Vector3.zero;
								go.transform.localScale = Vector3.one;
							}
						}

						itemLoadOrderIndex.x++;
						
						// loaded all the items, all done no need to update anymore
						if (itemLoadOrderIndex.x >= itemOrder.x)
						{
							itemLoadOrderIndex.x = 0;
							
							isLoadingItems = false;
						}
					}
				}
			}


			if(doSnap){
				if(updateTargetPos){
					// Computed once per snap. ScrollRect inertia is then stopped so it does not
					// push the content against the animation.
					CalculateTargetPos();
					m_ScrollRect.StopMovement();
					updateTargetPos = false;
				}

				// t grows with frame time, and Lerp starts from the current position each frame,
				// so the content covers a growing share of the remaining gap. At t = 1 it lands on
				// the target, so a snap lasts about one second at most.
				t +=Time.deltaTime;
				if(t > 1){
					t = 1;
				}	
				
				RectTransform transform = m_GridLayoutGroup.GetComponent<RectTransform>();	
				transform.localPosition = Vector2.Lerp(transform.localPosition, targetPos, t);
				
				// Once within 0.001 units, the content is set exactly onto the target and the
				// animation ends.
				if(Vector3.Distance(transform.localPosition, targetPos) < 0.001f){
					transform.localPosition = targetPos;
					doSnap = false;
				}	
			}

            // Pagination, for horizontal lists only, assumes one dot per cell pitch across the
            // content width.
            if (m_PaginationPanel != null & m_PaginationDot != null)
            {
                if( m_ScrollRect.horizontal)
                {				
                        // Example: a content width of 1100 with pitch 220 gives 5 dots, and a
                        // content x of -440 gives current index 2.
                        int numberOfPagination = (int)Mathf.Round(m_ScrollRect.content.rect.width / (m_GridLayoutGroup.cellSize.x +  m_GridLayoutGroup.spacing.x));
                        int currentIndex = (int) Mathf.Abs(Mathf.Round(m_ScrollRect.content.localPosition.x / ( m_GridLayoutGroup.cellSize.x + m_GridLayoutGroup.spacing.x)));	
                    
                    // Clones dots from the template or removes the last one until the count
                    // matches. The last remaining dot is deactivated instead of removed, and the
                    // loop stops there, so the panel keeps at least one dot child.
                    while(m_PaginationPanel.transform.childCount != numberOfPagination)
                    {
                        if( m_PaginationPanel.transform.childCount < numberOfPagination)
                        {
                            // Instantiate a pagination dot and add to the pagination panel
                            GameObject go = (GameObject)Instantiate(m_PaginationDot); 
                            if(go != null)
                            {
                                go.SetActive(true);
                                m_PaginationPanel.AddChild(go);
                            }
                        }
                        else  
                        {
                            if( m_PaginationPanel.transform.childCount > 0)
                            {
                                Transform child = m_PaginationPanel.transform.GetChild(m_PaginationPanel.transform.childCount - 1);
                                if( child != null)
                                {
                                    if( m_PaginationPanel.transform.childCount == 1)
                                    {
                                        child.gameObject.SetActive(false);
                                        break;
                                    }
                                    else
                                    {
                                        child.gameObject.RemoveFromParent();
                                    }
                                }
                            }
                        }			
                    }

                    for(int i =0; i < m_PaginationPanel.transform.childCount; i++)
                    {
                        Transform child = m_PaginationPanel.transform.GetChild(i);
                        if( child != null)
                        {
                            // Dots past the number of grid children are hidden. The dot for the
                            // current cell is made non-interactable and the others interactable.
                            if( child.gameObject.activeSelf != i < m_GridLayoutGroup.transform.childCount)
                            {
                                child.gameObject.SetActive( i < m_GridLayoutGroup.transform.childCount);
                            }
                            
                            Button button = child.gameObject.GetComponent<Button>();
                            if( button != null)
                            {
                                if( i == currentIndex)
                                {
                                    button.interactable = false;
                                }
                                else
                                {
                                    button.interactable = true;
                                }
                            }
                        }
                    }
                }		
            }

		}


		/// <summary>
		/// Converts an item index to the normalized position PanContentsBy expects: the item's
		/// offset divided by the scrollable range (content sizeDelta minus view sizeDelta), clamped
		/// to 0..1. Returns 0 when there are no items or the content size is not positive.
		/// </summary>
		public float GetPanPercent(float inIndex)
		{

			var inPercent = 0.0f;
				
				if (m_ScrollRect.horizontal)
				{
					if (ItemOrder.y > 0)
					{
						RectTransform scrollRectTransform = m_ScrollRect.GetComponent<RectTransform>();
						GridLayoutGroup gridGroup = m_ScrollRect.content.GetComponent<GridLayoutGroup>();
						RectTransform gridRectTrans = gridGroup.GetComponent<RectTransform>();
						if (gridRectTrans.sizeDelta.x > 0)
						{
							// Example: pitch 220 and a range of 660 turn index 2 into 440 / 660 ≈
							// 0.67; index 3 or more reaches 660 and gives 1.
							float final = inIndex * (gridGroup.cellSize.x + gridGroup.spacing.x);
							
							if (final >= gridRectTrans.sizeDelta.x - scrollRectTransform.sizeDelta.x)
							{
								inPercent = 1.0f;
							}
							else
							{
								inPercent = Mathf.Clamp(final / (gridRectTrans.sizeDelta.x - scrollRectTransform.sizeDelta.x), 0, 1f);
							}
						}
					}
				}
				else if (m_ScrollRect.vertical)
				{
					if (ItemOrder.x > 0)
					{
						RectTransform scrollRectTransform = m_ScrollRect.GetComponent<RectTransform>();
						GridLayoutGroup gridGroup = m_ScrollRect.content.GetComponent<GridLayoutGroup>();
						RectTransform gridRectTrans = gridGroup.GetComponent<RectTransform>();
						if (gridRectTrans.sizeDelta.y > 0)
						{
							// Measured from the bottom because a vertical normalized position of 1
							// is the top: with 6 rows, index 0 gives 5 pitches, which gives 1 once
							// it reaches the range.
							float final = (ItemOrder.x - 1 - inIndex) * (gridGroup.cellSize.y + gridGroup.spacing.y);
							
							if (final >= gridRectTrans.sizeDelta.y - scrollRectTransform.sizeDelta.y)
							{
								inPercent = 1.0f;
							}
							else
							{
								inPercent = Mathf.Clamp(final / (gridRectTrans.sizeDelta.y - scrollRectTransform.sizeDelta.y), 0, 1f);
							}
						}
					}
				}
			return inPercent;
		}

		/// <summary>
		/// Tweens the normalized scroll position from its current value to inPercent over 0.7
		/// seconds with cubic ease-out, then calls inAction if one is given. Tweens already running
		/// on this object are cancelled first, so a new pan replaces the old one.
		/// </summary>
		public void PanContentsBy(float inPercent, bool shouldAnimate, System.Action inAction = null)
		{
			float percent = inPercent;

			// Useful as LeanTween is a little delayed otherwise
			Canvas.ForceUpdateCanvases();

			if (m_ScrollRect.horizontal)
			{
				float currentPercent = m_ScrollRect.horizontalNormalizedPosition;
				
				// Bug Fix for invisiable items
                LeanTween.cancel(this.gameObject, false);
				LeanTween.value(this.gameObject, currentPercent, percent, 0.7f).setEase (LeanTweenType.easeOutCubic).setOnUpdate((float progress) => 
				{
					m_ScrollRect.horizontalNormalizedPosition = (float) progress;
				}).setOnComplete(inAction);
			}
			else if (m_ScrollRect.vertical)
			{
				float currentPercent = m_ScrollRect.verticalNormalizedPosition;

				// Bug Fix for invisiable items
                LeanTween.cancel(this.gameObject, false);
				LeanTween.value(this.gameObject, currentPercent, percent, 0.7f).setEase (LeanTweenType.easeOutCubic).setOnUpdate((float progress) => 
				                                                                                  {
					m_ScrollRect.verticalNormalizedPosition = (float) progress;
				}).setOnComplete(inAction);
			}

		}
	}
}

/// <summary>
/// Callbacks that ListViewDragHandler forwards from Unity's drag events.
/// </summary>
public interface ListViewDragDelegate
{
	void OnBeginDrag();
	void OnEndDrag();
	void OnDrag();
}

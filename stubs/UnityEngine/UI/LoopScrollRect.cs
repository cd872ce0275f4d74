// Stand-in for the third-party "LoopScrollRect" add-on for Unity's UI (its base class; the repo holds its horizontal
// and vertical kinds and LoopScrollRectDelegate): a scroll list of totalCount items that keeps cells only for the
// items in view. Cells are copies of prefabSource, filled through mDelegate; a cell that leaves the view is reset
// through mDelegate and kept for reuse. Each LateUpdate the subclass's UpdateItems compares the view with the content
// and adds or removes one row at either end, as the add-on does. Nothing is laid out or drawn: the content's extent is
// the sum of its rows' sizes (GetSize), from the left (horizontal) or the top (vertical) of the view, shifted by
// content.anchoredPosition; a drag moves it.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class LoopScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		[Serializable]
		public class ScrollRectEvent : UnityEvent<Vector2>
		{
		}

		public GameObject prefabSource;
		public int totalCount;
		[NonSerialized] public LoopScrollRectDelegate mDelegate;

		[SerializeField] RectTransform m_Content;
		[SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

		protected int itemTypeStart;
		protected int itemTypeEnd;
		protected int directionSign;
		protected float threshold;
		protected GridLayoutGroup m_GridLayout;
		float m_ContentSpacing = -1f;
		bool m_Dragging;
		readonly Stack<RectTransform> m_Pool = new Stack<RectTransform>();

		public RectTransform content { get { return m_Content; } set { m_Content = value; } }

		public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

		// It never moves by itself (no inertia here), only with a finger.
		public Vector2 velocity { get { return Vector2.zero; } }

		protected abstract float GetSize(RectTransform item);

		protected abstract float GetDimension(Vector2 vector);

		protected abstract Vector2 GetVector(float value);

		protected virtual bool UpdateItems(Bounds viewBounds, Bounds contentBounds) { return false; }

		// The spacing of the content's layout group along the scroll axis.
		protected float contentSpacing
		{
			get
			{
				if (m_ContentSpacing >= 0f) return m_ContentSpacing;
				m_ContentSpacing = 0f;
				if (content != null)
				{
					var layout = content.GetComponent<HorizontalOrVerticalLayoutGroup>();
					if (layout != null) m_ContentSpacing = layout.spacing;
					m_GridLayout = content.GetComponent<GridLayoutGroup>();
					if (m_GridLayout != null) m_ContentSpacing = Math.Abs(GetDimension(m_GridLayout.spacing));
				}
				return m_ContentSpacing;
			}
		}

		// Items in a row across the scroll axis: the grid's fixed count, else 1.
		int contentConstraintCount
		{
			get
			{
				if (content == null) return 1;
				var grid = content.GetComponent<GridLayoutGroup>();
				if (grid == null || grid.constraint == GridLayoutGroup.Constraint.Flexible) return 1;
				return Math.Max(1, grid.constraintCount);
			}
		}

		bool Horizontal { get { return GetDimension(new Vector2(1f, 0f)) != 0f; } }

		protected override void Awake()
		{
			base.Awake();
			if (content != null) m_GridLayout = content.GetComponent<GridLayoutGroup>();
		}

		public bool GetIsOnDrag() { return m_Dragging; }

		// Fills the cells it has again from their items (after the items or totalCount changed).
		public void RefreshCells()
		{
			if (!isActiveAndEnabled || content == null) return;
			itemTypeEnd = itemTypeStart;
			for (int i = 0; i < content.childCount; i++)
			{
				var cell = (RectTransform)content.GetChild(i);
				if (itemTypeEnd < totalCount)
				{
					Fill(cell, itemTypeEnd);
					itemTypeEnd++;
				}
				else
				{
					ReturnObject(cell);
					i--;
				}
			}
		}

		protected float NewItemAtStart()
		{
			int perRow = contentConstraintCount;
			if (totalCount >= 0 && itemTypeStart - perRow < 0) return 0f;
			float size = 0f;
			for (int i = 0; i < perRow; i++)
			{
				var item = InstantiateNextItem(itemTypeStart - 1);
				if (item == null) break;
				itemTypeStart--;
				item.SetSiblingIndex(0);
				size = Math.Max(GetSize(item), size);
			}
			threshold = Math.Max(threshold, size * 1.5f);
			content.anchoredPosition += GetVector(size);
			return size;
		}

		protected float DeleteItemAtStart()
		{
			if (m_Dragging && totalCount >= 0 && itemTypeEnd >= totalCount - 1 || content.childCount == 0) return 0f;
			float size = 0f;
			for (int i = 0; i < contentConstraintCount; i++)
			{
				var item = (RectTransform)content.GetChild(0);
				size = Math.Max(GetSize(item), size);
				ReturnObject(item);
				itemTypeStart++;
				if (content.childCount == 0) break;
			}
			content.anchoredPosition -= GetVector(size);
			return size;
		}

		protected float NewItemAtEnd()
		{
			if (totalCount >= 0 && itemTypeEnd >= totalCount) return 0f;
			int perRow = contentConstraintCount;
			float size = 0f;
			int count = perRow - content.childCount % perRow;
			for (int i = 0; i < count; i++)
			{
				var item = InstantiateNextItem(itemTypeEnd);
				if (item == null) break;
				size = Math.Max(GetSize(item), size);
				itemTypeEnd++;
				if (totalCount >= 0 && itemTypeEnd >= totalCount) break;
			}
			threshold = Math.Max(threshold, size * 1.5f);
			return size;
		}

		protected float DeleteItemAtEnd()
		{
			if (m_Dragging && totalCount >= 0 && itemTypeStart < contentConstraintCount || content.childCount == 0) return 0f;
			int perRow = contentConstraintCount;
			float size = 0f;
			for (int i = 0; i < perRow; i++)
			{
				var item = (RectTransform)content.GetChild(content.childCount - 1);
				size = Math.Max(GetSize(item), size);
				ReturnObject(item);
				itemTypeEnd--;
				if (itemTypeEnd % perRow == 0 || content.childCount == 0) break;
			}
			return size;
		}

		// A cell for the item: one kept for reuse, else a copy of prefabSource; filled through the delegate.
		RectTransform InstantiateNextItem(int itemIdx)
		{
			RectTransform item = null;
			while (item == null && m_Pool.Count > 0) item = m_Pool.Pop();
			if (item == null)
			{
				if (prefabSource == null) return null;
				item = (RectTransform)Instantiate(prefabSource).transform;
			}
			item.SetParent(content, false);
			item.gameObject.SetActive(true);
			Fill(item, itemIdx);
			return item;
		}

		void Fill(RectTransform item, int itemIdx)
		{
			if (mDelegate != null) mDelegate.FillScrollListItemAtIndex(gameObject, item.gameObject, itemIdx);
		}

		// Resets the cell through the delegate and keeps it, hidden, for reuse.
		void ReturnObject(RectTransform item)
		{
			if (mDelegate != null) mDelegate.ResetScrollListItemAtIndex(gameObject, item.gameObject);
			item.gameObject.SetActive(false);
			item.SetParent(transform, false);
			m_Pool.Push(item);
		}

		// The content's extent along the scroll axis: the sum of its rows' sizes.
		float ContentExtent()
		{
			int perRow = contentConstraintCount;
			float extent = 0f, row = 0f;
			for (int i = 0; i < content.childCount; i++)
			{
				row = Math.Max(row, GetSize((RectTransform)content.GetChild(i)));
				if ((i + 1) % perRow == 0 || i == content.childCount - 1)
				{
					extent += row;
					row = 0f;
				}
			}
			return extent;
		}

		// UpdateItems with the view and the content in the view's frame: x from the view's left, y from its top (down is
		// negative).
		void UpdateItemsInView()
		{
			var viewSize = ((RectTransform)transform).rect.size;
			var offset = content.anchoredPosition;
			float extent = ContentExtent();
			var viewBounds = new Bounds(new Vector3(viewSize.x / 2f, -viewSize.y / 2f, 0f), new Vector3(viewSize.x, viewSize.y, 0f));
			Bounds contentBounds;
			if (Horizontal)
				contentBounds = new Bounds(new Vector3(offset.x + extent / 2f, -viewSize.y / 2f, 0f), new Vector3(extent, viewSize.y, 0f));
			else
				contentBounds = new Bounds(new Vector3(viewSize.x / 2f, offset.y - extent / 2f, 0f), new Vector3(viewSize.x, extent, 0f));
			UpdateItems(viewBounds, contentBounds);
		}

		protected virtual void LateUpdate()
		{
			if (content == null) return;
			UpdateItemsInView();
		}

		// The scroll position from 0 (start) to 1 (end) along the axis, by the first item in view.
		Vector2 NormalizedPosition()
		{
			float position = totalCount > 1 ? Math.Max(0f, Math.Min(1f, itemTypeStart / (float)(totalCount - 1))) : 0f;
			return Horizontal ? new Vector2(position, 0f) : new Vector2(0f, 1f - position);
		}

		public virtual void OnBeginDrag(PointerEventData eventData) { m_Dragging = true; }

		// Moves the content along the scroll axis with the finger.
		public virtual void OnDrag(PointerEventData eventData)
		{
			if (!m_Dragging || content == null) return;
			float move = GetDimension(eventData.delta);
			content.anchoredPosition += Horizontal ? new Vector2(move, 0f) : new Vector2(0f, move);
			UpdateItemsInView();
			m_OnValueChanged.Invoke(NormalizedPosition());
		}

		public virtual void OnEndDrag(PointerEventData eventData) { m_Dragging = false; }
	}
}

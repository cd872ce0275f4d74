/*
 * Horizontal form of LoopScrollRect: it measures item widths, reads the x axis, and on each update
 * adds or removes items at either end by comparing the viewport edges with the content edges.
 */
using UnityEngine;

namespace UnityEngine.UI
{
	[AddComponentMenu("UI/Loop Horizontal Scroll Rect", 50)]
	[DisallowMultipleComponent]
	public class LoopHorizontalScrollRect : LoopScrollRect
	{
		/// <summary>
		/// Gives the width of one item plus spacing. With a grid layout, every item uses the fixed
		/// cell width instead of its own preferred width.
		/// </summary>
		protected override float GetSize (RectTransform item)
		{
			float size = contentSpacing;
			if (m_GridLayout != null) {
				size += m_GridLayout.cellSize.x;
			} else {
				size += LayoutUtility.GetPreferredWidth (item);
			}
			return size;
		}

		protected override float GetDimension (Vector2 vector)
		{
			return vector.x;
		}

		protected override Vector2 GetVector (float value)
		{
			return new Vector2 (-value, 0);
		}

		protected override void Awake ()
		{
			base.Awake ();

			directionSign = +1;
			GridLayoutGroup layout = content.GetComponent<GridLayoutGroup>();
			if (layout != null && layout.constraint != GridLayoutGroup.Constraint.FixedColumnCount)
			{
				Debug.LogError("[LoopHorizontalScrollRect] unsupported GridLayoutGroup constraint");
			}
		}

		/// <summary>
		/// Adding an item raises threshold to 1.1 times its size, and only removal tests use that
		/// margin. For example, after a 100-wide item is added, the view must fall 110 inside the
		/// content edge before an item at that end is deleted.
		/// </summary>
		protected override bool UpdateItems (Bounds viewBounds, Bounds contentBounds)
		{
			bool changed = false;
			if (viewBounds.max.x > contentBounds.max.x) {
				float size = NewItemAtEnd ();
				if (size > 0) {
					if (threshold < size) {
						threshold = size * 1.1f;//防止高频抖动
					}
					changed = true;
				}
			} else if (viewBounds.max.x < contentBounds.max.x - threshold) {
				float size = DeleteItemAtEnd ();
				if (size > 0) {
					changed = true;
				}
			}

			if (viewBounds.min.x < contentBounds.min.x) {
				float size = NewItemAtStart ();
				if (size > 0) {
					if (threshold < size) {
						threshold = size * 1.1f;//防止高频抖动
					}
					changed = true;
				}
			} else if (viewBounds.min.x > contentBounds.min.x + threshold) {
				float size = DeleteItemAtStart ();
				if (size > 0) {
					changed = true;
				}
			}
			return changed;
		}
	}
}

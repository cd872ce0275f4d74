/*
 * Vertical form of LoopScrollRect: it measures items by height, maps scroll values to the y axis,
 * and adds or removes items at both ends as the viewport nears or leaves the content edges.
 */
namespace UnityEngine.UI
{
    [AddComponentMenu("UI/Loop Vertical Scroll Rect", 51)]
    [DisallowMultipleComponent]
    public class LoopVerticalScrollRect : LoopScrollRect
    {
        protected override float GetSize(RectTransform item)
        {
            // Item extent is content spacing plus either the grid cell height or the item's
            // preferred layout height.
            float size = contentSpacing;
            if (m_GridLayout != null)
            {
                size += m_GridLayout.cellSize.y;
            }
            else
            {
                size += LayoutUtility.GetPreferredHeight(item);
            }
            return size;
        }

        protected override float GetDimension(Vector2 vector)
        {
            return vector.y;
        }

        protected override Vector2 GetVector(float value)
        {
            return new Vector2(0, value);
        }

        protected override void Awake()
        {
            base.Awake();
            // Sets directionSign to -1 for the vertical layout; a grid on the content is expected
            // to use FixedColumnCount, and any other constraint is logged as an error.
            directionSign = -1;

            var grid = content.GetComponent<GridLayoutGroup>();
            if (grid != null && grid.constraint != GridLayoutGroup.Constraint.FixedColumnCount)
            {
                Debug.LogError("[LoopHorizontalScrollRect] unsupported GridLayoutGroup constraint");
            }
        }

        protected override bool UpdateItems(Bounds viewBounds, Bounds contentBounds)
        {
            bool changed = false;
            // check if we need to update items
            if (viewBounds.min.y < contentBounds.min.y + 1)
            {
                float size = NewItemAtEnd();
                if (size > 0)
                {
                    // Raising threshold to 1.1 times the new item's size keeps the next pass from
                    // deleting it; e.g. size 100 with threshold 50 gives threshold 110.
                    if (threshold < size) threshold = size * 1.1f;// avoid second update
                    changed = true;
                }
            }
            else if (viewBounds.min.y > contentBounds.min.y + threshold)
            {
                float size = DeleteItemAtEnd();
                if (size > 0)
                {
                    changed = true;
                }
            }
            // The same checks on the top edge add or remove items at the start; the result is true
            // if either end changed.
            if (viewBounds.max.y > contentBounds.max.y - 1)
            {
                float size = NewItemAtStart();
                if (size > 0)
                {
                    if (threshold < size) threshold = size * 1.1f;// avoid second update
                    changed = true;
                }
            }
            else if (viewBounds.max.y < contentBounds.max.y - threshold)
            {
                float size = DeleteItemAtStart();
                if (size > 0)
                {
                    changed = true;
                }
            }
            return changed;
        }
    }
}

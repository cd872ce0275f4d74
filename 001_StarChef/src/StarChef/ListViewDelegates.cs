/*
 * Interfaces for list views: drag notifications, item order and lookup by position, and item taps
 * by index.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public interface ListViewDragDelegate
	{
		void OnBeginDrag();
		void OnDrag();
		void OnEndDrag();
	}
	
	public interface ListDelegate
	{
		Vector2  ListItemOrder(GameObject list);
		GameObject ListItemAtIndex(GameObject list, int x, int y);
	}
	
	public interface ListItemDelegate
	{
		void ListItemTappedAtIndex(int inIndex);
	}
}

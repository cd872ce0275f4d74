/*
 * Receives Unity's begin-drag, drag and end-drag events on this object and forwards each, without
 * the event data, to the ListViewDragDelegate given to SetDelegate; events that arrive before a
 * delegate is set are dropped.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace StarChef
{
public class ListViewDragHandler : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{

	protected ListViewDragDelegate mDelegate;
	public void SetDelegate(ListViewDragDelegate inDelegate)
	{
		mDelegate = inDelegate;
    }
	
	public void OnBeginDrag(PointerEventData eventData)
	{
		if (mDelegate != null)
		{
			mDelegate.OnBeginDrag();
		}
	}	
	
	public void OnEndDrag(PointerEventData eventData)
	{
		if (mDelegate != null)
		{
			mDelegate.OnEndDrag();
		}
	}	
	
	public void OnDrag(PointerEventData eventData)
	{
		if (mDelegate != null)
		{
			mDelegate.OnDrag();
		}
	}

}

}

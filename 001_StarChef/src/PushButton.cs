/*
 * Button subclass that, while pressed, moves a set of other UI transforms by an offset scaled from
 * the button's own rect, and moves them back on release. Start computes the offset once from the
 * rect size. OnPointerDown subtracts it from every transform registered through AddRelatedElement,
 * and OnPointerUp adds the same amounts back. Each press and release pair therefore leaves the
 * registered elements where they started.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;


[ExecuteInEditMode]
[RequireComponent(typeof(Image))]
[DisallowMultipleComponent]
[AddComponentMenu("UI/PushButton")]
[System.Serializable]
public class PushButton : Button
{	
	private float m_xShift;
	/// <summary>
	/// Overwritten in Start before any press, like m_xShift.
	/// </summary>
	private float m_yShift                        = 1.0f;
    private List<Transform> mRelatedElemTransForms;
	
	private Transform mTransform;
	
	protected override void Start()
	{
		base.Start();

		mTransform = gameObject.transform;

		RectTransform theRectTransform = gameObject.GetComponent<RectTransform>();
		// The shift is a fraction of the button's own size, read only here, so a later resize
		// keeps the old shift. For example, width 200 with a pressed-offset scale x of 0.02 gives
		// 4.
		m_xShift = theRectTransform.rect.width * StarChef.SCDefaults.kTopMenuBtnPressedOffsetScale.x;
		m_yShift = theRectTransform.rect.height * StarChef.SCDefaults.kTopMenuBtnPressedOffsetScale.y;
	}

	public override void OnPointerDown (PointerEventData eventData)
	{
		base.OnPointerDown (eventData);
		if (mRelatedElemTransForms != null)
		{
			for (int theIndex = 0; theIndex < mRelatedElemTransForms.Count; theIndex++) 
			{
				Transform theRelatedTrans = mRelatedElemTransForms[theIndex];

				Vector3 theNewPosition = theRelatedTrans.localPosition;
				// OnPointerUp adds back exactly these amounts, so an element returns to place only
				// if it is listed for both the down and the up event.
				theNewPosition.x -= m_xShift;
				theNewPosition.y -= m_yShift;
				theRelatedTrans.transform.localPosition = theNewPosition;
			}
		}
	}
	
	public override void OnPointerUp (PointerEventData eventData)
	{
		base.OnPointerUp (eventData);
		if (mRelatedElemTransForms != null)
		{
			for (int theIndex = 0; theIndex < mRelatedElemTransForms.Count; theIndex++) 
			{
				Transform theRelatedTrans = mRelatedElemTransForms[theIndex];

				Vector3 theNewPosition = theRelatedTrans.localPosition;
				theNewPosition.x += m_xShift;
				theNewPosition.y += m_yShift;
				theRelatedTrans.transform.localPosition = theNewPosition;
			}
		}
	}
	
	public void AddRelatedElement(GameObject inEle)
	{
        if (mRelatedElemTransForms == null)
        {
            mRelatedElemTransForms = new List<Transform>();
        }
        
        Transform thePTransform = inEle != null ? inEle.transform : null;
        // Null objects and transforms already in the list are skipped, so each transform moves at
        // most once per press.
        if (inEle != null && !mRelatedElemTransForms.Contains(thePTransform))
        {
            mRelatedElemTransForms.Add(thePTransform);
        }
	}
	
	public void RemoveRelatedElement(GameObject inEle)
	{
        if (mRelatedElemTransForms != null)
        {
            mRelatedElemTransForms.Remove(inEle.transform);
        }
	}
}

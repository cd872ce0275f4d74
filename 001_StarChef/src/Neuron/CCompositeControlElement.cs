/*
 * Mirrors a control's state onto chosen child render elements. Awake hooks the sibling
 * CRenderElement's m_UpdateComponentBegin callback, and on each callback every registered child
 * tag is looked up and that child is switched to the graphic index for disabled, pressed or normal
 * state. Init hands reading to CControlElement and starts a fresh tag list. Start switches this
 * behaviour off, leaving the callback as the driver.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

namespace Neuron
{
	[ExecuteInEditMode]
	[RequireComponent(typeof(CControlElement))]
	public class CCompositeControlElement : MonoBehaviour
	{
		#region members
		internal CRenderElement renderElement;
		internal CControlElement controlElement;
		
		private List<int> mSubControlElementTags = new List<int>();
		#endregion

		#region MonoBehavior functions
		private void Awake()
		{
			renderElement = GetComponent<CRenderElement>();
			controlElement = GetComponent<CControlElement>();
			renderElement.SetName("CCompositeControlElement");
			// Subscribed in Awake so the hook exists before Init or any tags are added.
			renderElement.m_UpdateComponentBegin += UpdateGameObejctComponentsBegin;
		}

		public void Init(BinaryReader reader, CRenderScene inScene, 
			ElementType elementType = ElementType.RenderElement, bool shouldReadClass = true)
		{
			controlElement.Init(reader, inScene, ElementType.RenderElement, shouldReadClass);
			// Any tags added before Init are discarded.
			mSubControlElementTags = new List<int>();
		}

		public void Start()
		{
			enabled = false;
		}
		#endregion

		#region public functions
		protected internal void UpdateGameObejctComponentsBegin()
		{
			// Index 0 is the normal state; the disabled state is checked first, so it wins over
			// pressed.
			int graphicIndex = 0;
			if (!controlElement.GetIsActive())
			{
				graphicIndex = (int)CControlElement.eControlType.disable;
			}
			else  if (controlElement.IsPressedState())
			{
				graphicIndex = (int)CControlElement.eControlType.pressed;
			}
			
			foreach(int subTag in mSubControlElementTags)
			{
				CRenderElement subElem = renderElement.ChildWithTag((uint)subTag);
				// Missing children, children already on that index, and children with too few
				// graphics for the index are left unchanged.
				if (subElem != null && graphicIndex != subElem.GetCurrentGraphicsIndex() && graphicIndex < subElem.GetGraphics().Count)
				{
					subElem.SetCurrentGraphicsIndex(graphicIndex);
				}
			}
		}

		public void AddSubControlElementTag(int inTag)
		{
			// Duplicate tags are ignored, so each child is updated at most once per callback.
			if (!mSubControlElementTags.Contains(inTag))
			{
				mSubControlElementTags.Add(inTag);
			}
		}
		
		public void RemoveSubControlElementTag(int inTag)
		{
			if (mSubControlElementTags.Contains(inTag))
			{
				mSubControlElementTags.Remove(inTag);
			}
		}
		#endregion
	}
}

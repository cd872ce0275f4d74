using UnityEngine;

namespace Neuron
{
	public static class CRenderElement_Ext
	{
		/// <summary>
		/// This traverses through the tree of CRenderElements, starting with the elements of mContainer and then the element's own sub elements,
		/// and returns the component of type T on the first element with the given tag.
		/// </summary>
		/// <returns>The component of the element with the tag, or null.</returns>
		/// <param name="inEle">In ele.</param>
		/// <param name="inTag">In tag.</param>
		public static T ChildWithTag<T>(this CRenderElement inEle, int inTag, bool shouldSearchDepth = true) where T : Component
		{
			T comp = default(T);
			if(inEle != null)
			{
				CRenderElement renderElement = null;
				if(inEle.m_Container != null)
				{
					CRenderElement rootP = inEle.m_Container;
					for(int i = 0; i < rootP.mSubElements.Count; i++)
					{
						CRenderElement subElement = rootP.mSubElements[i];
						if(subElement.GetTag() == inTag)
						{
							renderElement = subElement;
							break;
						}
						else if (shouldSearchDepth)
						{
							renderElement = subElement.ChildWithTag (inTag, shouldSearchDepth);
							if(renderElement != null)
							{
								break;
							}
						}
					}
				}
				

				if(renderElement == null)
				{
					for(int i = 0; i < inEle.mSubElements.Count; i++)
					{
						CRenderElement subElement = inEle.mSubElements[i];
						
						
						if(subElement.GetTag() == inTag)
						{
							renderElement = subElement;
							break;
						}
						else if (shouldSearchDepth)
						{
							renderElement = subElement.ChildWithTag (inTag, shouldSearchDepth);
							if(renderElement != null)
							{
								break;
							}
						}
					}
				}

				
				if ( null != renderElement )
				{
					comp = renderElement.gameObject.GetComponent<T> ();
				}
			}
			return comp;
		}
		public static bool HasComponent<T>(this CRenderElement inEle) where T : Component
		{
			bool hasComponent = false;
			if(inEle != null)
			{
				hasComponent = (inEle.gameObject.GetComponent<T>() != null);
			}
			return hasComponent;
		}
	}
}

/*
 * Makes a control into a push button that nudges other render elements. Awake installs
 * SetPressedState as the control's pressed-state override. Whenever the pressed state actually
 * changes, every registered related element's frame is moved by mPressedStateOffset: forward on
 * press and back on release. The offset starts at zero until SetPressedStateOffset is called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Neuron
{
    [ExecuteInEditMode]
    [RequireComponent( typeof(CControlElement) )]
    public class CPushElement : MonoBehaviour {

        private CPoint mPressedStateOffset;

        /// <summary>
        /// Elements moved together with the button; null entries are never added.
        /// </summary>
        private List<CRenderElement> mRelatedElements;

        internal CRenderElement renderElement = null;
        internal CControlElement controlElement = null;

        private void Awake()
        {
            renderElement = GetComponent<CRenderElement>();
            controlElement = GetComponent<CControlElement>();

            controlElement.m_PressedStateOverride = new PressedStateOverride(SetPressedState);

            mPressedStateOffset = CGeometry.CPointMake( 0f, 0f );

            mRelatedElements = new List<CRenderElement>();
        }
        private void Start()
        {
            enabled = false;
        }

        public void AddRelatedElement(CRenderElement inEle)
        {
            if(inEle != null)
            {
                mRelatedElements.Add(inEle);
            }
        }

        public void SetPressedStateOffset(CPoint inOffset)
        {
            mPressedStateOffset = inOffset;
        }
        public CPoint GetPressedStateOffset()
        {
            return mPressedStateOffset;
        }

        /// <summary>
        /// Matches by tag, not by reference, and removes only the first element whose tag equals
        /// the given one.
        /// </summary>
        public void RemoveRelatedElement(CRenderElement inEle)
        {
            if(inEle != null)
            {
                CRenderElement releItem = mRelatedElements.Find(item => (item.GetTag() == inEle.GetTag()));

                if(releItem != null) {
                    mRelatedElements.Remove(releItem);
                }
            }
        }

        /// <summary>
        /// Frames move only when the pressed state actually flips, so repeated press calls do not
        /// shift them twice. With an offset of (2,-3), pressing moves each related element by
        /// (+2,-3) and releasing moves it by (-2,+3). Each change uses the offset set at that
        /// moment.
        /// </summary>
        public void SetPressedState(Boolean inVal)
        {
            Boolean oldState = controlElement.IsPressedState();
            controlElement.SetPressedState( inVal );

            if(oldState != controlElement.IsPressedState())
            {
                for(int i=0; i < mRelatedElements.Count; i++)
                {
                    CRenderElement releElement = mRelatedElements[i];
                    if(releElement != null)
                    {
                        CRect relatedElementFrame = releElement.GetFrame();
                        relatedElementFrame.origin.x += ( controlElement.IsPressedState() ? GetPressedStateOffset().x : -GetPressedStateOffset().x );
                        relatedElementFrame.origin.y += ( controlElement.IsPressedState() ? GetPressedStateOffset().y : -GetPressedStateOffset().y );
                        releElement.SetFrame(relatedElementFrame, false);
                    }
                }
            }
        }
    }
}

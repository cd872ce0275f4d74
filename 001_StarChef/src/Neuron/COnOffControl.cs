/*
 * Turns a control element into a two-state switch. Awake takes the sibling render and control
 * components and installs SetPressedState as the control's pressed-state override, so the pressed
 * visuals follow the stored on/off flag. The flag comes from serialized data in Init, or from
 * SetState or ToogleState, and both of those push the new value through SetPressedState.
 */
using System;
using System.IO;
using UnityEngine;
using System.Linq;

namespace Neuron
{
    [ExecuteInEditMode]
    [RequireComponent( typeof(CControlElement) )]
    public class COnOffControl : MonoBehaviour {
        internal CRenderElement renderElement = null;
        internal CControlElement controlElement = null;

        [SerializeField]
        protected internal bool mState = true;
        /// <summary>
        /// Both components must be fetched here, before Init or any press arrives, because every
        /// other method reads them.
        /// </summary>
        private void Awake()
        {
            renderElement = GetComponent<CRenderElement>();
            controlElement = GetComponent<CControlElement>();

            controlElement.m_PressedStateOverride = new PressedStateOverride(SetPressedState);

            renderElement.SetName("COnOffElement");
        }

        //init from serialized data
        public void Init(BinaryReader reader, CRenderScene inScene, ElementType elementType= ElementType.RenderElement, bool shouldReadClass = true) {
            // The base render-element data comes first in the stream and the on/off boolean
            // follows it, so this read order must match the writer.
            renderElement.Init( reader, inScene, ElementType.RenderElement, shouldReadClass);
            mState = false;
            mState = reader.ReadBoolean();
        }


        public void Start()
        {
            // Disables the behaviour once it starts; it does its work only through the override
            // callback and explicit calls.
            enabled = false;
        }

        /// <summary>
        /// Forces the control active for the duration of the call so it accepts the change, then
        /// restores its previous active flag. The request is forwarded only when it matches mState:
        /// with mState true, a request for false does nothing, so the pressed look cannot drift
        /// from the stored state.
        /// </summary>
        public void SetPressedState(Boolean inVal)
        {
            Boolean oldActiveState = controlElement.isActive;
            controlElement.isActive = true;
            if( mState == inVal )
            {
                controlElement.SetPressedState( mState );
            }
            controlElement.isActive = oldActiveState;
        }

        public void SetState(Boolean inVal)
        {
            mState = inVal;
            SetPressedState(mState);
        }

        public Boolean GetState()
        {
            return mState;
        }

        public void ToogleState()
        {
            mState = !mState;
            SetPressedState(mState);
            DebugLog.Log( "State :: " + mState );
        }
    }
}

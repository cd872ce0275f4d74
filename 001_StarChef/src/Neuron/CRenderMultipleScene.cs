/*
 * Splits one screen into several child scenes and relays events to them. In Awake it puts its own
 * methods into the delegate fields of the CRenderScene on the same GameObject. After that, that
 * scene's schema build and forward transition notices run here. BuildUIFromSchema reads a text
 * schema and creates one child scene per "SceneList" entry. It records each child's render element
 * in mRenderSceneList and parents it under this object's element. Pause, resume and transition
 * notices go to the children in creation order. Touch, pinch and scroll input goes from the
 * last-created child back to the first.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using StarChef;

namespace Neuron
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(CRenderScene))]
    public class CRenderMultipleScene : MonoBehaviour
    {
        /// <summary>
        /// Holds child scene elements in the order BuildUIFromSchema appended them. Each method
        /// reaches the child's CRenderScene through the element's GameObject.
        /// </summary>
        protected internal List<CRenderElement> mRenderSceneList = null;

        /// <summary>
        /// CRenderScene requires a CRenderElement, so GetComponent in Awake finds one on this same
        /// GameObject.
        /// </summary>
        internal CRenderElement renderElement;
        internal CRenderScene renderScene;

        void Awake()
        {
            renderElement = GetComponent<CRenderElement>();
            renderScene = GetComponent<CRenderScene>();
            mRenderSceneList = new List<CRenderElement>();

            // From here on, CRenderScene.BuildUIFromSchema calls this class's text-schema build
            // instead of running its own binary-schema path.
            renderScene.m_BuildUIFromSchemaHandler = BuildUIFromSchema;
            renderScene.m_ScreenForwardTransitionWillBegin = ScreenForwardTransitionWillBegin;
            renderScene.m_ScreenForwardTransitionDidEnd = ScreenForwardTransitionDidEnd;
        }

        void Start()
        {
            // Disabling only stops Unity's per-frame messages. The delegates installed in Awake
            // and direct calls to the public methods still run.
            enabled = false;
        }

        public void PauseScreen()
        {
            // Pause goes to every child, first-created first.
            for(int i = 0; i < mRenderSceneList.Count; i ++)
            {
                CRenderScene tmpScene = mRenderSceneList[i].gameObject.GetComponent<CRenderScene>();
                tmpScene.PauseScreen();
            }
        }

        public void ResumeScreen()
        {
            for(int i = 0; i < mRenderSceneList.Count; i ++)
            {
                CRenderScene tmpScene = mRenderSceneList[i].gameObject.GetComponent<CRenderScene>();
                tmpScene.ResumeScreen();
            }
        }

        /// <summary>
        /// Reading is handed straight to the shared CRenderElement, so this and CRenderScene.Init
        /// have the same effect.
        /// </summary>
        public void Init(System.IO.BinaryReader reader, CRenderScene inScene, ElementType elementType = ElementType.RenderElement, bool shouldReadClass = true)
        {
            renderElement.Init(reader, inScene, elementType, shouldReadClass);
        }

        /// <summary>
        /// Existing sub-elements are cleared first. An empty schema path, empty file content or a
        /// missing "SceneList" key builds nothing and leaves the list as it was. For example,
        /// SceneList ["a", "b"] creates scenes named "a" and "b" in that order, and later input
        /// reaches "b" first.
        /// </summary>
        public void BuildUIFromSchema(string inSchemaName)
        {
            renderElement.mSubElements.Clear();

            string lSchemaPath = CSceneManager.Instance().GetEffectiveSchemaPath(inSchemaName);

            if(lSchemaPath.Length > 0)
            {
                string lContent = CFileManager.GetFileContent(lSchemaPath, true);

                if(lContent.Length > 0)
                {
                    // The cast throws InvalidCastException unless the deserialized top-level value
                    // is a Dictionary<string, object>.
                    Dictionary<string, object> lSchemaDictionary = (Dictionary<string, object>)StarChef.SCUtilities.Deserialize(lContent);

                    if(lSchemaDictionary.ContainsKey("SceneList"))
                    {
                        List<object> lSceneList = lSchemaDictionary["SceneList"] as List<object>;

                        for(int i = 0; i < lSceneList.Count; i++)
                        {
                            // A non-string entry becomes null through the as cast and is still
                            // passed to CreateScene.
                            string fileName = lSceneList[i] as string;

                            CRenderScene lRenderScene = CSceneManager.Instance().CreateScene(fileName);

                            mRenderSceneList.Add(lRenderScene.renderElement);
                            lRenderScene.renderElement.SetName(fileName);
                            // Parenting ties the child's element into this scene's element tree,
                            // alongside the name set from its file name.
                            lRenderScene.renderElement.SetParentElement(renderElement);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Children are tried from last to first, and the first override that returns true stops
        /// the loop. With three children where index 1 handles the touch, index 2 is tried, index 1
        /// returns true and index 0 never sees it. An empty list returns false.
        /// </summary>
        public bool touchesEnded(List<CTouch> inTouches, CEvent inEvent)
        {
            bool foundTouch = false;
            for (int i = (mRenderSceneList.Count - 1); i >= 0; i--)
            {
                CRenderScene tmpScene = ((CRenderElement)mRenderSceneList[i]).gameObject.GetComponent<CRenderScene>();
                if(tmpScene != null)
                {
                    if (tmpScene.renderElement.m_TouchesEndedOverride(inTouches, inEvent))
                    {
                        foundTouch = true;
                        break;
                    }
                }
            }
            return foundTouch;
        }

        /// <summary>
        /// Uses the same last-to-first, stop-at-first-true rule as touchesEnded.
        /// </summary>
        public bool touchesMoved(List<CTouch> inTouches, CEvent inEvent)
        {
            bool foundTouch = false;
            for (int i = (mRenderSceneList.Count - 1); i >= 0; i--)
            {
                CRenderScene tmpScene = ((CRenderElement)mRenderSceneList[i]).gameObject.GetComponent<CRenderScene>();
                if(tmpScene != null)
                {
                    if (tmpScene.renderElement.m_TouchesMovedOverride(inTouches, inEvent))
                    {
                        foundTouch = true;
                        break;
                    }
                }
            }
            return foundTouch;
        }

        /// <summary>
        /// Touch-begin follows the same rule, so the child that claims the touch shields the
        /// earlier children.
        /// </summary>
        public bool touchesBegan(List<CTouch> inTouches, CEvent inEvent)
        {
            bool foundTouch = false;
            for (int i = (mRenderSceneList.Count - 1); i >= 0; i--)
            {
                CRenderScene tmpScene = ((CRenderElement)mRenderSceneList[i]).gameObject.GetComponent<CRenderScene>();

                if(tmpScene != null)
                {
                    if (tmpScene.renderElement.m_TouchesBeganOverride(inTouches, inEvent))
                    {
                        foundTouch = true;
                        break;
                    }
                }
            }
            return foundTouch;
        }

        /// <summary>
        /// Cancels follow the same stop-at-first-handler rule.
        /// </summary>
        public bool touchesCancelled(List<CTouch> inTouches, CEvent inEvent)
        {
            bool foundTouch = false;
            for (int i = (mRenderSceneList.Count - 1); i >= 0; i--)
            {
                CRenderScene tmpScene = ((CRenderElement)mRenderSceneList[i]).gameObject.GetComponent<CRenderScene>();
                if(tmpScene != null)
                {
                    if (tmpScene.renderElement.m_TouchesCancelledOverride(inTouches, inEvent))
                    {
                        foundTouch = true;
                        break;
                    }
                }
            }
            return foundTouch;
        }

        /// <summary>
        /// A pinch is claimed the same way. True means some child consumed it.
        /// </summary>
        public bool PinchGestureDetected(CGestureState inState, CPoint inTouchPoint, float inScale, float inVelocity)
        {
            bool foundTouch = false;
            for (int i = (mRenderSceneList.Count - 1); i >= 0; i--)
            {
                CRenderScene tmpScene = ((CRenderElement)mRenderSceneList[i]).gameObject.GetComponent<CRenderScene>();
                if(tmpScene != null)
                {
                    if (tmpScene.renderElement.m_PinchGestureOverride(inState, inTouchPoint, inScale, inVelocity))
                    {
                        foundTouch = true;
                        break;
                    }
                }
            }
            return foundTouch;
        }

        /// <summary>
        /// Unlike touches, scrolling never stops early. Every child with a scroll handler gets the
        /// delta, last-created first.
        /// </summary>
        public void ScrollWheelRotated(float inDelta)
        {
            for (int i = (mRenderSceneList.Count - 1); i >= 0; i--)
            {
                CRenderScene tmpScene = ((CRenderElement)mRenderSceneList[i]).gameObject.GetComponent<CRenderScene>();
                if(tmpScene != null)
                {
                    if (tmpScene.renderElement.m_ScrollWheelRotated != null)
                    {
                        tmpScene.renderElement.m_ScrollWheelRotated(inDelta);
                    }
                }
            }
        }

        /// <summary>
        /// Transition notices go in creation order and reach every child, with no claiming.
        /// </summary>
        public void ScreenForwardTransitionWillBegin()
        {
            for (int i = 0; i < mRenderSceneList.Count; i++)
            {
                CRenderScene tmpScene = ((CRenderElement)mRenderSceneList[i]).gameObject.GetComponent<CRenderScene>();
                tmpScene.ScreenForwardTransitionWillBegin();
            }
        }

        public void ScreenForwardTransitionDidEnd()
        {
            for (int i = 0; i < mRenderSceneList.Count; i++)
            {
                CRenderScene tmpScene = ((CRenderElement)mRenderSceneList[i]).gameObject.GetComponent<CRenderScene>();
                tmpScene.ScreenForwardTransitionDidEnd();
            }
        }
    }
}

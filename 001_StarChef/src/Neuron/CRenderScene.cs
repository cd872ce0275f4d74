/*
 * Scene component built on the CRenderElement on the same GameObject. It builds its UI from a
 * schema either through a delegate another component may install or by feeding a binary schema to
 * renderElement.Init. Forward transition notices go to optional delegates. Pause, resume and touch
 * handling are empty virtual hooks. The parent scene and modal flag are stored for other code to
 * set and read.
 */
using UnityEngine;
using System.IO;
using StarChef;

namespace Neuron
{
    [RequireComponent(typeof(CRenderElement))]
    public class CRenderScene : MonoBehaviour
    {
        internal CRenderElement renderElement;

        void Awake()
        {
            renderElement = GetComponent<CRenderElement>();
            // Starting with no handler means the binary-schema path applies unless another
            // component assigns one.
            m_BuildUIFromSchemaHandler = null;
            renderElement.SetName("CRenderScene");
        }

        public void Start()
        {
            enabled = false;
            // Raises the element's z order by one above its current value, once, before the
            // component disables itself.
            renderElement.SetZOrder(renderElement.m_ZOrder + 1);
        }

        private CRenderScene mParentScene = null;
        public CRenderScene GetParentScene() { return mParentScene; }
        public void SetParentScene(CRenderScene val) { mParentScene = val; }

        private bool mIsModalScene = false;
        public bool GetIsModalScene() { return mIsModalScene; }
        public void SetIsModalScene(bool val) { mIsModalScene = val; }

        public void Init(System.IO.BinaryReader reader, CRenderScene inScene, ElementType elementType = ElementType.RenderElement, bool shouldReadClass = true)
        {
            renderElement.Init(reader, inScene, elementType, shouldReadClass);
        }

        internal BuildUIFromSchemaHandler m_BuildUIFromSchemaHandler;
        /// <summary>
        /// With a handler set, it alone does the build. Otherwise the path is resolved and its
        /// bytes read. An empty path, null bytes or zero bytes leave the scene untouched.
        /// </summary>
        public void BuildUIFromSchema(string inSchemaName)
        {
            if(m_BuildUIFromSchemaHandler != null)
            {
                m_BuildUIFromSchemaHandler(inSchemaName);
            }
            else
            {
                string lSchemaPath = CSceneManager.Instance().GetEffectiveSchemaPath(inSchemaName);

                if(lSchemaPath.Length > 0)
                {
                    byte[] lSchemaContent = StarChef.SCSchemaManager.ReadSObjBytes(lSchemaPath);

                    if(lSchemaContent != null && lSchemaContent.Length > 0)
                    {
                        using(MemoryStream lMemory = new MemoryStream(lSchemaContent))
                        {
                            using(BinaryReader lReader = new BinaryReader(lMemory))
                            {
                                // The reader and stream are disposed as soon as Init returns, so
                                // Init must finish reading before then.
                                Init(lReader, this);
                            }
                        }
                    }
                }
            }
        }

        public virtual void PauseScreen()
        {
            //Screen has deffocussed
        }

        public virtual void ResumeScreen()
        {
            //Screen has gained focus
        }

        public virtual void HandleTouchBeginEvent(CControlElement inObject)
        {
        }

        public virtual void HandleTouchEndEvent(CControlElement inObject)
        {
        }

        internal ScreenForwardTransition m_ScreenForwardTransitionWillBegin;
        internal ScreenForwardTransition m_ScreenForwardTransitionDidEnd;
        /// <summary>
        /// Both notices do nothing when no delegate has been assigned.
        /// </summary>
        public void ScreenForwardTransitionWillBegin()
        {
            if(m_ScreenForwardTransitionWillBegin != null)
            {
                m_ScreenForwardTransitionWillBegin();
            }
        }

        public void ScreenForwardTransitionDidEnd()
        {
            if(m_ScreenForwardTransitionDidEnd != null)
            {
                m_ScreenForwardTransitionDidEnd();
            }
        }
    }
}

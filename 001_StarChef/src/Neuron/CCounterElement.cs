/*
 * Runs a plus/minus counter widget: two child buttons found by tag change an integer count, which
 * is shown in a tagged text child and clamped to a min/max range. Touch handlers on the buttons
 * only set "held" flags; the counting itself happens in UpdateCount, which SetUp registers with
 * CTimeManager as a per-tick update delegate. Holding a button changes the count once after about
 * 0.05 s, then, after 0.5 s, every 0.05 s by a step that doubles with each second held.
 * UpdateCounterTab enforces the range, enables or disables the buttons, refreshes the text and
 * calls the change selector. Tags and min/max must be set before SetUp or SetCount, since both
 * look up children by tag and clamp to mMaxCount.
 */
using System.IO;
using UnityEngine;
using StarChef;

namespace Neuron
{
    [RequireComponent(typeof(CControlElement))]
	[ExecuteInEditMode]
    public class CCounterElement : MonoBehaviour
    {
        internal CRenderElement renderElement;
        internal CControlElement controlElement;
        /// <summary>
        /// Seconds since the last touch begin; it keeps growing while nothing is held and is reset
        /// to zero by HandleControlTouchBeginEvent.
        /// </summary>
        int mCount;
        int mMinCount;
        int mMaxCount;
        uint mPlusBtnTag;
        uint mMinusBtnTag;
        uint mCountTextTag;
        float mStartTime;
        /// <summary>
        /// Value of mStartTime at the last count step; steps happen when the gap exceeds 0.05 s.
        /// </summary>
        float mRefreshTime;
        bool mHasTappedPlusBtn;
        bool mHasTappedMinusBtn;
        bool mIsFirstTap;
        bool mCanIncrementByExpo;
        object mDelegate;
        CSelectorWithParam mCountDidChangeSel;

		 #region Unity functions
        void Awake()   
        {
            renderElement = GetComponent<CRenderElement>();
            controlElement = GetComponent<CControlElement>();
            mCount = 0;
            mMinCount = 0;
            mMaxCount = 0;
            mPlusBtnTag = 0;
            mMinusBtnTag = 0;
            mCountTextTag = 0;
            mStartTime = 0.0f;
            mRefreshTime = 0.0f;
            mHasTappedPlusBtn = false;
            mHasTappedMinusBtn = false;
            mIsFirstTap = false;
            mCanIncrementByExpo = false;
            mDelegate = null;
            mCountDidChangeSel = null;
            renderElement.SetName("CCounterElement");
        }

        void Start()   
        {
        }
		#endregion

		public void Init(BinaryReader reader, CRenderScene inScene, ElementType elementType = ElementType.RenderElement, bool shouldReadClass = true)
		{
			// Reading from the stream is handed to the required CControlElement.
			controlElement.Init(reader, inScene, ElementType.RenderElement, shouldReadClass);
		}

        public void SetTarget(object inTarget)
        {
            mDelegate = inTarget;
        }

        public void SetCountDidChangeSelector(CSelectorWithParam inSel)
        {
            mCountDidChangeSel = inSel;
        }

        public void SetPlusButtonTag(uint inTag)
        {
            mPlusBtnTag = inTag;
        }

        public uint SetPlusButtonTag()
        {
            return mPlusBtnTag;
        }

        public void SetMinusButtonTag(uint inTag)
        {
            mMinusBtnTag = inTag;
        }

        public uint SetMinusButtonTag()
        {
            return mMinusBtnTag;
        }

        public void SetCountTextTag(uint inTag)
        {
            mCountTextTag = inTag;
        }

        public uint GetCountTextTag()
        {
            return mCountTextTag;
        }

        public void SetCount(int inCount)
        {
            mCount = inCount;
            UpdateCounterTab();
        }

        public int GetCount()
        {
            return mCount;
        }

        public void SetMinCount(int inMinCount)
        {
            mMinCount = inMinCount;
        }

        public int GetMinCount()
        {
            return mMinCount;
        }

        public void SetMaxCount(int inMaxCount)
        {
            mMaxCount = inMaxCount;
        }

        public int GetMaxCount()
        {
            return mMaxCount;
        }

        /// <summary>
        /// Needs the button and text tags set first; children not found by tag are skipped. Ends by
        /// showing the current count and starting the per-tick UpdateCount calls.
        /// </summary>
        public void SetUp()
        {
            CControlElement plusBtn = renderElement.ChildWithTag<CControlElement>((int)mPlusBtnTag, false);
            if (plusBtn != null)
            {
                plusBtn.AddTarget(HandleControlTouchBeginEvent, CTouchEventType.CTouchBegin);
                plusBtn.AddTarget(HandleControlTouchMovedEvent, CTouchEventType.CTouchDrag);
                plusBtn.AddTarget(HandleControlTouchEndEvent, CTouchEventType.CTouchEnd);
            }
            CControlElement minusBtn= renderElement.ChildWithTag<CControlElement>((int)mMinusBtnTag, false);
            if (minusBtn != null)
            {
                minusBtn.AddTarget(HandleControlTouchBeginEvent, CTouchEventType.CTouchBegin);
                minusBtn.AddTarget(HandleControlTouchMovedEvent, CTouchEventType.CTouchDrag);
                minusBtn.AddTarget(HandleControlTouchEndEvent, CTouchEventType.CTouchEnd);
            }
            UpdateCounterTab();
            CTimeManager.Instance().SetUpdateDelegate(UpdateCount);
        }

        void HandleControlTouchBeginEvent(object inObject)
        {
            CRenderElement element = ((CControlElement)inObject).renderElement;
            if (element != null)
            {
                // Restarting both timers and setting mIsFirstTap makes the first step come about
                // 0.05 s after the press, with a step of 1.
                if (element.GetTag() == mPlusBtnTag)
                {
                    mHasTappedPlusBtn = true;
                    mStartTime = 0.0f;
                    mRefreshTime = 0.0f;
                    mIsFirstTap = true;
                }
                else if (element.GetTag() == mMinusBtnTag)
                {
                    mHasTappedMinusBtn = true;
                    mStartTime = 0.0f;
                    mRefreshTime = 0.0f;
                    mIsFirstTap = true;
                }
            }
        }

        void HandleControlTouchMovedEvent(object inObject)
        {
            CRenderElement element = ((CControlElement)inObject).renderElement;
            CPoint pt = CEventManager.Instance().GetTouchPoint();
            // Dragging outside the button's touch rect stops its counting for the rest of this
            // touch; coming back inside does not turn it on again.
            if (!CGeometry.CRectContainsPoint(element.GetTouchRect(), pt))
            {
                if (element.GetTag() == mPlusBtnTag)
                {
                    mHasTappedPlusBtn = false;
                }
                else if (element.GetTag() == mMinusBtnTag)
                {
                    mHasTappedMinusBtn = false;
                }
            }
        }

        /// <summary>
        /// Writes the sensitive part
        /// </summary>
        void HandleControlTouchEndEvent(object inObject)
        {
            CRenderElement element = ((CControlElement)inObject).renderElement;
            if (element != null)
            {
                if (element.GetTag() == mPlusBtnTag)
                {
                    mHasTappedPlusBtn = false;
                }
                else if (element.GetTag() == mMinusBtnTag)
                {
                    mHasTappedMinusBtn = false;
                }
            }
        }

        /// <summary>
        /// Example while plus is held from a fresh press: at 60 fps mStartTime passes 0.05 on the
        /// fourth tick, the first-tap step adds (int)2^0.067 = 1, then no steps until mStartTime
        /// exceeds 0.5; after that each 0.05 s step adds (int)2^t, so about 2 at t = 1 s and 8 at t
        /// = 3 s.
        /// </summary>
        void UpdateCount(double inVal)
        {
            float deltaTime = (float)inVal;
            mStartTime += deltaTime;
            if (mStartTime - mRefreshTime > 0.05f)
            {
                if (mCanIncrementByExpo || mIsFirstTap)
                {
                    mRefreshTime = mStartTime;
                    mIsFirstTap = false;
                    if (mHasTappedPlusBtn)
                    {
                        mCount += ((int)Mathf.Pow(2, mStartTime));
                        UpdateCounterTab();
                    }
                    if (mHasTappedMinusBtn)
                    {
                        // Subtracting happens only while above the minimum, and the result is
                        // clamped back, so a large step such as 8 from a count of 3 with min 0
                        // ends at 0.
                        if (mCount > mMinCount)
                        {
                            mCount -= ((int)Mathf.Pow(2, mStartTime));
                        }
                        if (mCount < mMinCount)
                        {
                            mCount = mMinCount;
                        }
                        UpdateCounterTab();
                    }
                }
            }
            // Set after the step test, so the switch to repeated steps takes effect from the next
            // tick.
            if (mStartTime > 0.5f)
            {
                mCanIncrementByExpo = true;
            }
            else
            {
                mCanIncrementByExpo = false;
            }
        }

        /// <summary>
        /// Called on every count change, including SetCount and SetUp, so the change selector also
        /// fires for programmatic changes.
        /// </summary>
        void UpdateCounterTab()
        {
            CControlElement plusBtn = renderElement.ChildWithTag<CControlElement>((int)mPlusBtnTag, true);
            CControlElement minusBtn = renderElement.ChildWithTag<CControlElement>((int)mMinusBtnTag, true);
            if (plusBtn != null && minusBtn != null)
            {
                // Range clamping and button state are applied only when both buttons are found.
                // With mMaxCount still at its Awake value of 0, any count is forced to 0.
                if (mCount >= mMaxCount)
                {
                    mCount = mMaxCount;
                    plusBtn.SetIsActive(false);
                    plusBtn.m_PressedStateOverride(false);
                    // Clearing the held flag stops UpdateCount from pushing further once a limit
                    // is reached.
                    mHasTappedPlusBtn = false;
                }
                else
                {
                    plusBtn.SetIsActive(true);
                }
                if (mCount > mMinCount)
                {
                    minusBtn.SetIsActive(true);
                }
                else
                {
                    minusBtn.SetIsActive(false);
                    minusBtn.m_PressedStateOverride(false);
                    mHasTappedMinusBtn = false;
                }
            }

            CTextImageElement countTextElement = renderElement.ChildWithTag<CTextImageElement>((int)mCountTextTag, true);
            if (countTextElement != null)
            {
                countTextElement.SetText(mCount.ToString());
            }

            if(mCountDidChangeSel != null)
            {
                mCountDidChangeSel(this);
            }
        }
    }
}

/*
 * A plus/minus counter that keeps stepping while a button is held. SetUp adds pointer down and up
 * triggers to both buttons; the handlers only set held flags and reset a timer, and Update does
 * the counting, stepping by more the longer the hold lasts. Every change goes through
 * UpdateCounterTab, which clamps to the maximum, enables or disables the buttons, formats the
 * label and notifies the change selector.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace StarChef
{
public class CounterElement : MonoBehaviour
{
    public Button m_MinusButton;
    public Button m_PlusButton;
    public Text m_CountText;
    public Image m_ElementImage;

    /// <summary>
    /// Count and its bounds; mMaxCount starts at 0, so until SetMaxCount is called any update
    /// clamps the count to 0 and disables plus.
    /// </summary>
    int mCount = 0;
    int mMinCount = 0;
    int mMaxCount = 0;

    /// <summary>
    /// mStartTime counts seconds since the last pointer down and keeps running when nothing is
    /// held; mRefreshTime is the time of the last step.
    /// </summary>
    private float mStartTime = 0.0f;
    private float mRefreshTime = 0.0f;

    private bool mHasTappedPlusBtn = false;
    private bool mHasTappedMinusBtn = false;
    /// <summary>
    /// Set on pointer down so one step can happen before the hold reaches the repeat phase.
    /// </summary>
    private bool mIsFirstTap;

    private bool mCanIncrementByExpo = false;
    object mDelegate = null;

    /// <summary>
    /// Pointer handlers ignore input while false; Start and SetUp set it true.
    /// </summary>
    public bool mCanIncreDecreCount = false;

    //  For notifying various views about the count change, as an event is to generic
    Neuron.CSelectorWithParam mCountDidChangeSel;

    EventTrigger mPlusBtnEventTriggers = null;
    EventTrigger mMinusBtnEventTriggers = null;

    void Awake()
    {
        if(m_ElementImage != null)
            m_ElementImage.preserveAspect = true;

        if (m_CountText != null)
        {
            if (m_ElementImage != null)
                m_CountText.SetText("x" + mCount.ToString());
                        
            else
                m_CountText.SetText(mCount.ToString());

            // Lets best-fit text shrink to half the font size, e.g. from 40 down to 20, when the
            // count grows wide.
            m_CountText.resizeTextMinSize = m_CountText.fontSize/2;
        }
    }

    void Start()
    {
        mCanIncreDecreCount = true;
    }

    public void SetTarget(System.Object inTarget)
    {
        mDelegate = inTarget;
    }

    public void SetCountDidChangeSelector(Neuron.CSelectorWithParam inSel)
    {
        mCountDidChangeSel = inSel;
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

    public Text GetCountText()
    {
        return m_CountText;
    }

    /// <summary>
    /// Must be called before the buttons respond: the null checks add each EventTrigger only once,
    /// so repeated calls don't double the handlers.
    /// </summary>
    public void SetUp()
    {
        if (mPlusBtnEventTriggers == null)
        {
            mPlusBtnEventTriggers = m_PlusButton.gameObject.AddComponent<EventTrigger>();
            EventTrigger.Entry onMinusBtnDown = new EventTrigger.Entry();
            onMinusBtnDown.eventID = EventTriggerType.PointerDown;
            onMinusBtnDown.callback.AddListener((data) => { OnPlusBtnPointerDown((PointerEventData)data); });
            mPlusBtnEventTriggers.triggers.Add(onMinusBtnDown);
            EventTrigger.Entry onMinusBtnUp = new EventTrigger.Entry();
            onMinusBtnUp.eventID = EventTriggerType.PointerUp;
            onMinusBtnUp.callback.AddListener((data) => { OnPlusBtnPointerUp((PointerEventData)data); });
            mPlusBtnEventTriggers.triggers.Add(onMinusBtnUp);
        }
        if (mMinusBtnEventTriggers == null)
        {
            mMinusBtnEventTriggers = m_MinusButton.gameObject.AddComponent<EventTrigger>();
            EventTrigger.Entry inMinusBtnDown = new EventTrigger.Entry();
            inMinusBtnDown.eventID = EventTriggerType.PointerDown;
            inMinusBtnDown.callback.AddListener((data) => { OnMinusBtnPointerDown((PointerEventData)data); });
            mMinusBtnEventTriggers.triggers.Add(inMinusBtnDown);
            EventTrigger.Entry onMinusBtnUp = new EventTrigger.Entry();
            onMinusBtnUp.eventID = EventTriggerType.PointerUp;
            onMinusBtnUp.callback.AddListener((data) => { OnMinusBtnPointerUp((PointerEventData)data); });
            mMinusBtnEventTriggers.triggers.Add(onMinusBtnUp);
        }

        mCanIncreDecreCount = true;

        UpdateCounterTab();
    }

    public void OnPlusBtnPointerDown(PointerEventData data)
    {
        if (mCanIncreDecreCount)
        {
            // A press starts a fresh timeline: the timer is reset and the first-tap flag set.
            mHasTappedPlusBtn = true;

            mStartTime = 0.0f;
            mRefreshTime = 0.0f;
            mIsFirstTap = true;
        }
    }

    public void OnPlusBtnPointerUp(PointerEventData data)
    {
        if (mCanIncreDecreCount)
        {
            mHasTappedPlusBtn = false;
        }
    }

    public void OnMinusBtnPointerDown(PointerEventData data)
    {
        if (mCanIncreDecreCount)
        {
            mHasTappedMinusBtn = true;

            mStartTime = 0.0f;
            mRefreshTime = 0.0f;
            mIsFirstTap = true;
        }
    }

    public void OnMinusBtnPointerUp(PointerEventData data)
    {
        if (mCanIncreDecreCount)
        {
            mHasTappedMinusBtn = false;
        }
    }

    void Update()
    {
        float deltaTime = Time.deltaTime;

        mStartTime += deltaTime;

        // At most one step per 0.05 s. The first step comes once 0.05 s have passed after pointer
        // down; no more follow until the hold passes 0.5 s, after which each step adds or
        // subtracts (int)2^t: 1 below 1 s, 2 at 1 s, 4 at 2 s, 8 at 3 s. A tap released within
        // 0.05 s changes nothing.
        if (mStartTime - mRefreshTime > 0.05f)
        {
            if (mCanIncrementByExpo || mIsFirstTap)
            {
                mRefreshTime = mStartTime;
                mIsFirstTap = false;

                //  Increment count
                if (mHasTappedPlusBtn)
                {
                    mCount = mCount + (int)(Mathf.Pow(2.0f, mStartTime));
                    UpdateCounterTab();
                }

                //  Deccrement count
                if (mHasTappedMinusBtn) 
                {
                    // Example: count 5, minimum 0, held 3 s: 5 - 8 = -3, then clamped up to 0.
                    if (mCount > mMinCount)
                        mCount = mCount - (int)(Mathf.Pow(2.0f, mStartTime));

                    if (mCount < mMinCount)
                        mCount = mMinCount;

                    UpdateCounterTab();
                }
            }
        }

        // Evaluated after the step check, so the switch to repeating takes effect on the next
        // frame.
        if (mStartTime > 0.5f)
        {
            mCanIncrementByExpo = true;
        }
        else
        {
            mCanIncrementByExpo = false;
        }
    }

    void UpdateCounterTab()
    {
        //Increasing by x2 might cause  the count crossing max count. Hence check if count is greater than max count and limit count to max count
        if (m_PlusButton != null && m_MinusButton != null)
        {
            // Clamping and button states are applied only when both buttons are set; reaching the
            // maximum or minimum also ends the hold in that direction, so stepping stops.
            if (mCount >= mMaxCount)
            {
                mCount = mMaxCount;
                m_PlusButton.interactable = false;
                mHasTappedPlusBtn = false;
            }
            else
                m_PlusButton.interactable = true;

            if (mCount > mMinCount)
                m_MinusButton.interactable = true;
            else
            {
                m_MinusButton.interactable = false;
                mHasTappedMinusBtn = false;
            }
        }

        if(m_CountText != null)
        {
            // "{0:n0}" adds group separators, so 12345 shows as 12,345 in an en-US culture,
            // prefixed with x when there is an element image.
            if (m_ElementImage != null)
                m_CountText.SetText("x" + String.Format("{0:n0}", mCount));
            else
                m_CountText.SetText(String.Format("{0:n0}", mCount));
        }

        if (mCountDidChangeSel != null)
        {
            // Fires on every update, including SetCount and SetUp, not only on user changes.
            mCountDidChangeSel(this);
        }
    }
}
}

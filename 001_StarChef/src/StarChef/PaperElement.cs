/*
 * Makes a UI page that the user flips by dragging: the page's horizontal scale shrinks toward one
 * edge, and progress is reported through three callbacks. Initialize must run first. It caches the
 * transforms, resets state and callbacks, and adds the PageDropAnimation that DropPage, FlipPage
 * and OpenPage drive. SetupEventTriggers routes BeginDrag, Drag and EndDrag to touchesBegan,
 * touchesMoved and touchesEnded. Each drag step goes through SlideBy, and release hands off to
 * DropPage. When an animation ends, its callback calls SlideBy(0), which re-checks the current
 * scale and fires the flip-ended or restored callback.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using StarChef;

namespace StarChef {
public class PaperElement : MonoBehaviour
{
    /// <summary>
    /// Same value as C's FLT_EPSILON; it widens the 0.002 tolerance used to decide the page is back
    /// at full scale.
    /// </summary>
    private const float FLT_EPSILON = 1.192092896e-07F;
    /// <summary>
    /// The edge the page folds toward; it picks the sign of every scale and distance computation
    /// below. Initialize sets it to the right side.
    /// </summary>
    private Neuron.EPaperSides mPaperSide;
    /// <summary>
    /// Stays Rested until the first slide that applies a scale, then Sliding until the scale
    /// returns to about 1 or RestorePage or OpenPage runs. The flip-started callback fires only on
    /// the Rested to Sliding change.
    /// </summary>
    private Neuron.EPaperStates mPaperState;
    private int mPaperIndex;
    private bool mIsTouchDown;
    private bool mIsTouchMoved;
    /// <summary>
    /// Only SlideBy checks this; DropPage, FlipPage and OpenPage run regardless of it.
    /// </summary>
    private bool mCanFlipPage;
	private Neuron.CPoint mLastTouchPoint;
    private float mDropDuration;
    private float mDropLenght;
    private float mDeltaAccum;
	private bool mIsFlip;
	private Transform mTransform;
	private RectTransform mRectTransform;
	private GameObject mGameObject;
    private bool mIsInitialized;
    private int mTag;
	private PageDropAnimation mPaperDropAnim;
    public GameObject mPageHolder;
	private object mHandlerTarget;
    /// <summary>
    /// Each callback receives this element. Initialize clears all three, so assign them after
    /// Initialize.
    /// </summary>
    private Neuron.CSelectorWithParam mPaperFlipStarted;
    private Neuron.CSelectorWithParam mPaperFlipEnded;
    private Neuron.CSelectorWithParam mPaperRestored;

    /*-----------------------------------------------------------------------------------------------------*/
    public void SetTag(int inTag) {
        mTag = inTag;
    }
    
    /*-----------------------------------------------------------------------------------------------------*/
    public int GetTag() {
        return mTag;
    }
    
    /*-----------------------------------------------------------------------------------------------------*/
    public void Initialize() {
        // Guarded so repeat calls neither reset state nor add a second PageDropAnimation. The
        // slide, drop, flip and open methods rely on the references cached here.
        if (!mIsInitialized) {
		    mGameObject = gameObject;
		    mTransform = transform;
            mRectTransform = mGameObject.GetComponent<RectTransform>();
		    mPaperSide = Neuron.EPaperSides.ePaperSideRight;
		    mPaperState = Neuron.EPaperStates.ePaperStateRested;
            mHandlerTarget = null;
            mPaperFlipStarted = null;
            mPaperFlipEnded = null;
            mPaperRestored = null;
 		    mIsTouchDown = false;
		    mIsTouchMoved = false;
            mCanFlipPage = true;
            if (mPaperDropAnim == null) {
                // The animation is given this element as its handler target; DropPage and FlipPage
                // set the same target again before each run.
                mPaperDropAnim = gameObject.AddComponent<PageDropAnimation>();
                mPaperDropAnim.SetHandlerTarget(this);
            }
		    mIsInitialized = true;
        }
    }

    public void SetupEventTriggers ()
    {
        // Runs once per element: an EventTrigger already on the GameObject is reused, and the
        // three entries are appended to its list.
        if (mEventTriggers == null) {
            mEventTriggers = GetComponent<EventTrigger> ();
            if (mEventTriggers == null) {
                mEventTriggers = gameObject.AddComponent<EventTrigger> ();
            }

            EventTrigger.Entry pointerDownEvt = new EventTrigger.Entry ();
            // Touch tracking starts on BeginDrag rather than pointer down, so a tap that never
            // passes the EventSystem's drag threshold never marks the page as touched.
            pointerDownEvt.eventID = EventTriggerType.BeginDrag;
            pointerDownEvt.callback.AddListener((data) => {
                touchesBegan ((PointerEventData)data);
            });
            mEventTriggers.triggers.Add(pointerDownEvt);

            EventTrigger.Entry dragEvt = new EventTrigger.Entry ();
            dragEvt.eventID = EventTriggerType.Drag;
            dragEvt.callback.AddListener((data) => {
                touchesMoved ((PointerEventData)data);
            });
            mEventTriggers.triggers.Add (dragEvt);

            EventTrigger.Entry pointerUpEvt = new EventTrigger.Entry ();
            pointerUpEvt.eventID = EventTriggerType.EndDrag;
            pointerUpEvt.callback.AddListener((data) => {
                touchesEnded ((PointerEventData)data);
            });
            mEventTriggers.triggers.Add (pointerUpEvt);
        }   
    }

    private EventTrigger mEventTriggers;
    
    /*-----------------------------------------------------------------------------------------------------*/
    private Neuron.EPaperSides GetPaperSide() {
        return mPaperSide;
    }

    /*-----------------------------------------------------------------------------------------------------*/
    public void SetPaperSide(Neuron.EPaperSides inSide) {
        mPaperSide = inSide;
    }

    /*-----------------------------------------------------------------------------------------------------*/
    public int GetPaperIndex() {
        return mPaperIndex;
    }

    /*-----------------------------------------------------------------------------------------------------*/
    public void SetPaperIndex(int inIndex) {
        mPaperIndex = inIndex;    
    }
    
    /*-----------------------------------------------------------------------------------------------------*/
    public void SetCanFlipPage(bool inVal) {
        mCanFlipPage = inVal;
    }

    /*-----------------------------------------------------------------------------------------------------*/
    private bool CanFlipPage() {
        return mCanFlipPage;
    }

    /*-----------------------------------------------------------------------------------------------------*/
    public void SetHandlerTarget (System.Object mHandler) {
        mHandlerTarget = mHandler;
    }

    /*-----------------------------------------------------------------------------------------------------*/
    public object GetHandlerTarget () {
        return mHandlerTarget;
    }

    /*-----------------------------------------------------------------------------------------------------*/
    public void SetPaperFlipStarted (Neuron.CSelectorWithParam inSelector) {
        mPaperFlipStarted = inSelector;
    }

    /*-----------------------------------------------------------------------------------------------------*/
    public void SetPaperFlipEnded (Neuron.CSelectorWithParam inSelector) {
        mPaperFlipEnded = inSelector;
    }

    /*-----------------------------------------------------------------------------------------------------*/
    public void SetPaperRestored (Neuron.CSelectorWithParam inSelector) {
        mPaperRestored = inSelector;
    }

    /*-----------------------------------------------------------------------------------------------------*/
    public void SlideBy(float inVal)
    {
        // Scales the page by the fraction of its width that inVal removes. On the right side,
        // width 400 and inVal 20 give a factor of 380/400 = 0.95, so scale 1.0 becomes 0.95; a
        // negative inVal grows the page back. A new scale is applied only inside [0.06, 1.0], but
        // the end checks below test the computed value. Reaching 0.06 or less fires flip-ended,
        // and landing within about 0.002 of 1 fires restored and resets the page.
        if (mCanFlipPage) {
            Rect theRect = mRectTransform.rect;
            if (mPaperSide == Neuron.EPaperSides.ePaperSideRight) {
                Vector3 theScale = mTransform.localScale;
                float theXDelta = (theRect.width - inVal) / theRect.width;
                theScale.x = theScale.x * theXDelta;
                if (theScale.x <= 1.0f && theScale.x >= 0.06f)
                {
                    float theTranslate_X = ((1.0f - theScale.x) / 2.0f) * theRect.width;
                    theRect.x = theRect.x - theTranslate_X;
                    mTransform.localScale = theScale;
                    if (mPaperState == Neuron.EPaperStates.ePaperStateRested) {
                        if (mPaperFlipStarted != null) {
                            mPaperFlipStarted(this);
                        }
                        mPaperState = Neuron.EPaperStates.ePaperStateSliding;
                    }
                }
                if (theScale.x <= 0.06f) {
                    mPaperDropAnim.canAnimate = false;
                    if (mPaperFlipEnded != null) {
                        mPaperFlipEnded(this);
                    }
                }           
                // The tolerance is 0.002 plus FLT_EPSILON, so 0.9985 counts as restored while
                // 0.997 does not. RestorePage then snaps the scale to exactly 1 and clears
                // rotation.
                if (System.Math.Abs(theScale.x - 1.0f) < 0.002 + FLT_EPSILON) {
                    mPaperDropAnim.canAnimate = false;
                    if (mPaperRestored != null) {
                        mPaperRestored(this);
                    }
                    mPaperState = Neuron.EPaperStates.ePaperStateRested;
                    RestorePage();
                }
            }else{
                Vector3 theScale = mTransform.localScale;
                // Left-side pages shrink as the finger moves right: a delta.x of +20 makes inVal
                // -20, and with width 400 the factor is 380/400 = 0.95.
                float theXDelta = (theRect.width + inVal) / theRect.width;
                theScale.x = theScale.x * theXDelta;
                if (theScale.x <= 1.0f && theScale.x >= 0.06f)
                {
                    float theTranslate_X = ((1.0f - theScale.x) / 2.0f) * theRect.width;
                    theRect.x = theRect.x + theTranslate_X;
                    mTransform.localScale = theScale;
                    if (mPaperState == Neuron.EPaperStates.ePaperStateRested) {
                        if (mPaperFlipStarted != null) {
                            mPaperFlipStarted(this);
                        }
                        mPaperState = Neuron.EPaperStates.ePaperStateSliding;
                    }
                }
                if (theScale.x <= 0.06f) {
                    mPaperDropAnim.canAnimate = false;
                    if (mPaperFlipEnded != null) {
                        mPaperFlipEnded(this);
                    }
                }           
                if (System.Math.Abs(theScale.x - 1.0f) < 0.002 + FLT_EPSILON) {
                    mPaperDropAnim.canAnimate = false;
                    if (mPaperRestored != null) {
                        mPaperRestored(this);
                    }
                    mPaperState = Neuron.EPaperStates.ePaperStateRested;
                    RestorePage();
                }
            }
        }
    }

    /*-----------------------------------------------------------------------------------------------------*/
    public void DropPage()
    {
        // Called on release to hand the rest of the motion to PageDropAnimation, whose end
        // callback is PageDropAnimEnded. On the right side, a scale under 0.8 yields width ×
        // scale, which is positive. A scale of 0.8 or more yields width × (scale − 1), which is
        // zero or negative: width 400 gives 200 at scale 0.5 and −40 at 0.9. The left branch uses
        // the opposite signs and passes true as Init's third argument.
        Rect theRect = mRectTransform.rect;
        if (mPaperSide == Neuron.EPaperSides.ePaperSideRight) {
            Vector3 theScale = mTransform.localScale;
            float theMutualX = 0.0f;
            if (theScale.x < 0.8f) {
                theMutualX = theRect.width * theScale.x;
            }else{
                theMutualX = theRect.width * (theScale.x - 1.0f);
            }
            mPaperDropAnim.Init(1.0f, theMutualX);
            mPaperDropAnim.SetHandlerTarget(this);
            mPaperDropAnim.SetAnimationDidEndSelector(new AnimationDidEndSelector(PageDropAnimEnded));
        }else{
            Vector3 theScale = mTransform.localScale;
            float theMutualX = 0.0f;
            if (theScale.x < 0.8f) {
                theMutualX = (-theRect.width) * theScale.x;
            }else{
                theMutualX = (+theRect.width) * (1.0f - theScale.x);
            }
            mPaperDropAnim.Init(1.0f, theMutualX, true);
            mPaperDropAnim.SetHandlerTarget(this);
            mPaperDropAnim.SetAnimationDidEndSelector(new AnimationDidEndSelector(PageDropAnimEnded));
        }
          
    }

    /// <summary>
    /// Flips without a drag: the scale jumps to 0.1 at once, and the animation gets 0.9 of the
    /// width, −360 on the right or +360 on the left for width 400. PageFlipAnimEnded is its end
    /// callback. The state goes straight to Sliding, so the flip-started callback does not fire for
    /// this flip.
    /// </summary>
    public void FlipPage() {
        Rect theRect = mRectTransform.rect;
        if (mPaperSide == Neuron.EPaperSides.ePaperSideRight) {
            Vector3 theScale = mTransform.localScale;
            theScale.x = 0.1f;
            float theTranslate_X = ((1.0f - theScale.x) / 2.0f) * theRect.width;
            theRect.x = theRect.x - theTranslate_X;
            float theTranslate_Y = ((1.0f - theScale.x) / 2.0f) * theRect.width;
            theRect.y = theRect.y - theTranslate_Y;
            mTransform.localScale = theScale;
            float theMutualX = theRect.width * (theScale.x - 1.0f);
            mPaperDropAnim.Init(1.0f, theMutualX);
            mPaperDropAnim.SetHandlerTarget(this);
            mPaperDropAnim.SetAnimationDidEndSelector(new AnimationDidEndSelector(PageFlipAnimEnded));
            mPaperState = Neuron.EPaperStates.ePaperStateSliding;
        }else {
            Vector3 theScale = mTransform.localScale;
            theScale.x = 0.1f;
            float theTranslate_X = ((1.0f - theScale.x) / 2.0f) * theRect.width;
            theRect.x = theRect.x + theTranslate_X;
            float theTranslate_Y = ((1.0f - theScale.x) / 2.0f) * theRect.width;
            theRect.y = theRect.y - theTranslate_Y;
            mTransform.localScale = theScale;
            float theMutualX = theRect.width * (1.0f - theScale.x);
            mPaperDropAnim.Init(1.0f, theMutualX, true);
            mPaperDropAnim.SetHandlerTarget(this);
            mPaperDropAnim.SetAnimationDidEndSelector(new AnimationDidEndSelector(PageFlipAnimEnded));
            mPaperState = Neuron.EPaperStates.ePaperStateSliding;
        }
    }

    /*-----------------------------------------------------------------------------------------------------*/
    public void OpenPage() {
        // Uses the same distances as DropPage's under-0.8 branch, but with no end callback and
        // with the state set to Rested immediately. No flip-ended or restored callback follows
        // from this call.
        Rect theRect = mRectTransform.rect;
        if (mPaperSide == Neuron.EPaperSides.ePaperSideRight) {
            Vector3 theScale = mTransform.localScale;
            float theMutualX = theRect.width * theScale.x;
            mPaperDropAnim.Init(1.0f, theMutualX);
            mPaperDropAnim.SetAnimationDidEndSelector(null);
            mPaperState = Neuron.EPaperStates.ePaperStateRested; 
        }else {
            Vector3 theScale = mTransform.localScale;
            float theMutualX = (-theRect.width) * theScale.x;
            mPaperDropAnim.Init(1.0f, theMutualX, true);
            mPaperDropAnim.SetAnimationDidEndSelector(null);
            mPaperState = Neuron.EPaperStates.ePaperStateRested; 
        }
    }

    /*-----------------------------------------------------------------------------------------------------*/
    public void PageFlipAnimEnded(UnityEngine.Object inObj) {
    	// Both end callbacks cast inObj to PaperElement, so an object of another type throws, and
    	// another page is ignored. SlideBy(0) keeps the scale (factor 1) and only re-runs its end
    	// checks; it does nothing if flipping is disabled.
    	PaperElement thePaperEle = (PaperElement)inObj;
        if (thePaperEle == this) {
    		thePaperEle.SlideBy(0.0f);
        }
    } 

    /*-----------------------------------------------------------------------------------------------------*/
    public void PageDropAnimEnded(UnityEngine.Object inObj) {
        PaperElement thePaperEle = (PaperElement)inObj;
        if (thePaperEle == this) {
    		thePaperEle.SlideBy(0.0f);
        }
    }

    /*-----------------------------------------------------------------------------------------------------*/
    public void RestorePage() {
        // Returns the page to its resting pose; unlike resetScaleToChild, it also clears rotation
        // and state.
        gameObject.transform.localScale = Vector3.one;
        gameObject.transform.localEulerAngles = Vector3.zero;
        mPaperState = Neuron.EPaperStates.ePaperStateRested;
    }

    /// <summary>
    /// Resets only the scale; state and rotation stay as they are.
    /// </summary>
    public void resetScaleToChild(){
        gameObject.transform.localScale = Vector3.one;
    }

    /*-----------------------------------------------------------------------------------------------------*/
    public void touchesBegan(PointerEventData data) {
        // Inactive pages ignore the gesture.
        if (gameObject.activeSelf) {
            mIsTouchDown = true;
        }
    }

    /*-----------------------------------------------------------------------------------------------------*/
    public void touchesMoved(PointerEventData data) {
        if (gameObject.activeSelf && mIsTouchDown) {
            mIsTouchMoved = true;
            // Negated so that a leftward drag (negative delta.x) gives a positive slide, which
            // shrinks a right-side page.
            float inSlideBy = - data.delta.x;
            SlideBy(inSlideBy);
        }
    }

    /*-----------------------------------------------------------------------------------------------------*/
    public void touchesEnded(PointerEventData data) {
        // A gesture that never moved does not drop the page. Both flags are cleared either way, so
        // the next gesture starts fresh.
        if (gameObject.activeSelf && mIsTouchDown && mIsTouchMoved){
            DropPage();
        }
        mIsTouchMoved = false;
        mIsTouchDown = false;
    }
}

}

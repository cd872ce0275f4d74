/*
 * Makes a page that can be swiped over like a book leaf. Touch handlers installed on the render
 * element turn horizontal finger motion into SlideBy calls. SlideBy narrows the page's x scale and
 * shifts its frame, firing flip-started, flip-ended and restored callbacks as the scale crosses
 * its thresholds. On release, DropPage, FlipPage or OpenPage queue a CPageDropAnimation that keeps
 * calling SlideBy, and the end selectors call SlideBy(0) to check the thresholds once more.
 * mPaperState moves between Rested and Sliding, and mPaperSide picks the direction in which the
 * page collapses.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Neuron
{
    [ExecuteInEditMode]
    [RequireComponent( typeof(CRenderElement) )]
    public class CPaperElement : MonoBehaviour
    {
        internal CRenderElement renderElement = null;

        /// <summary>
        /// Single-precision epsilon, added to the 0.002 tolerance when SlideBy tests whether the
        /// scale has returned to 1.
        /// </summary>
        const float FLT_EPSILON = 0.0000001192092896f;

        EPaperSides mPaperSide;

        EPaperStates mPaperState;

        int mPaperIndex;

        Boolean mIsTouchDown = false;
        Boolean mIsTouchMoved = false;

        /// <summary>
        /// Checked only by SlideBy; the animations started elsewhere still go through SlideBy, so
        /// turning this off also freezes them.
        /// </summary>
        Boolean mCanFlipPage;

        /// <summary>
        /// Touch x from the previous begin or move, kept so each move can measure how far the
        /// finger travelled since then.
        /// </summary>
        CPoint mLastTouchPoint;

        /// <summary>
        /// Only stored and returned by this class.
        /// </summary>
        System.Object mHandlerTarget = null;

        CSelectorWithParam mPaperFlipStarted = null;
        CSelectorWithParam mPaperFlipEnded = null;
        CSelectorWithParam mPaperRestored = null;

        private void Awake()
        {
            renderElement = GetComponent<CRenderElement>();

            mPaperSide = EPaperSides.ePaperSideRight;

            mPaperState = EPaperStates.ePaperStateRested;

            mHandlerTarget = null;

            mPaperFlipStarted = null;
            mPaperFlipEnded = null;
            mPaperRestored = null;

            mIsTouchDown = false;
            mIsTouchMoved = false;

            mCanFlipPage = true;

            renderElement.SetName("CPaperElement");

            // The begin, end and cancel handlers each finish by calling the render element's own
            // handler, so normal touch handling still runs; touchesMoved does not forward.
            renderElement.m_TouchesBeganOverride = new TouchHandlerOverride( touchesBegan );
            renderElement.m_TouchesEndedOverride = new TouchHandlerOverride( touchesEnded );
            renderElement.m_TouchesMovedOverride = new TouchHandlerOverride( touchesMoved );
            renderElement.m_TouchesCancelledOverride = new TouchHandlerOverride(touchesCancelled);
        }
        public void Start()
        {
            enabled = false;
        }

        /// <summary>
        /// After the add, the sorting layer and order 2 are applied again from this page down
        /// through every descendant, so new children draw with the page.
        /// </summary>
        public void AddChild(CRenderElement inElement, Boolean isContainer=false)
        {
            renderElement.AddChild( inElement, isContainer );

            ChangeLayerForSubElements(renderElement);
        }

        /// <summary>
        /// Recursive walk that sets the sorting layer and order on the given element, then on each
        /// of its sub-elements in turn.
        /// </summary>
        private void ChangeLayerForSubElements(CRenderElement inElemenet)
        {
            inElemenet.UpdateSortingLayer(renderElement.SortingLayer, true);
            inElemenet.UpdateSortingOrder(2, true);

            if (inElemenet.mSubElements.Count == 0)
                return ;

            for (int i = 0; i < inElemenet.mSubElements.Count; ++i)
                ChangeLayerForSubElements(inElemenet.mSubElements[i]);
        }

        public void Init(BinaryReader reader, CRenderScene inScene, ElementType elementType= ElementType.RenderElement, bool shouldReadClass = true)
        {
            renderElement.Init( reader, inScene, elementType, shouldReadClass);
        }

        EPaperSides GetPaperSide()
        {
            return mPaperSide;
        }

        public void SetPaperSide( EPaperSides inSide )
        {
            mPaperSide = inSide;
        }

        public int GetPaperIndex()
        {
            return mPaperIndex;
        }

        public void SetPaperIndex( int inIndex )
        {
            mPaperIndex = inIndex;
        }

        public void SetCanFlipPage( Boolean inVal )
        {
            mCanFlipPage = inVal;
        }

        Boolean CanFlipPage()
        {
            return mCanFlipPage;
        }

        public void SetHandlerTarget( System.Object mHandler )
        {
            mHandlerTarget = mHandler;
        }

        public System.Object GetHandlerTarget()
        {
            return mHandlerTarget;
        }

        public void SetPaperFlipStarted(CSelectorWithParam inSelector)
        {
            mPaperFlipStarted = inSelector;
        }
        public void SetPaperFlipEnded(CSelectorWithParam inSelector)
        {
            mPaperFlipEnded = inSelector;
        }
        public void SetPaperRestored(CSelectorWithParam inSelector)
        {
            mPaperRestored = inSelector;
        }

        /// <summary>
        /// Frame changes start from the original frame every time, so the origin shift depends only
        /// on the current scale and does not pile up. Right page: with a width of 200, inVal 20 and
        /// scale 1, the factor is (200-20)/200 = 0.9, so the scale becomes 0.9 and the origin moves
        /// left by (0.1/2)*200 = 10.
        /// </summary>
        public void SlideBy( float inVal )
        {
            if( mCanFlipPage )
            {
                CRect frame = renderElement.GetOriginalFrame();

                if( mPaperSide == EPaperSides.ePaperSideRight )
                {
                    CPoint scale = renderElement.GetScaleValue();
                    CPoint skew  = renderElement.GetSkewValue();

                    float delta = ( frame.size.width - inVal ) / frame.size.width;

                    scale.x *= delta;

                    // The scale and frame are stored only inside 0.06..1. Outside that range the
                    // page keeps its last stored scale, but the threshold checks below still test
                    // the computed value.
                    if( scale.x <= 1.0f && scale.x >= 0.06f )
                    {
                        skew.x        = scale.x - 1.0f;
                        frame.origin.x = frame.origin.x -( ( 1.0f - scale.x ) / 2.0f ) * frame.size.width;

                        renderElement.SetScaleValue( scale );
                        renderElement.SetFrame( frame, false );

                        // The first applied move from rest fires flip-started once and marks the
                        // page as sliding.
                        if( mPaperState == EPaperStates.ePaperStateRested )
                        {
                            if(mPaperFlipStarted != null) mPaperFlipStarted(this);
                            mPaperState = EPaperStates.ePaperStateSliding;
                        }
                    }

                    // Once the page is collapsed to 6% or less, the running animations stop and
                    // flip-ended fires; the state is left as it is.
                    if( scale.x <= 0.06f )
                    {
                        renderElement.RemoveAllAnimations();
                        if(mPaperFlipEnded != null) mPaperFlipEnded(this);
                    }

                    // A page back within 0.002 of full width counts as restored: for example,
                    // 0.999 gives 0.001, which is under the tolerance.
                    if( Math.Abs ( scale.x - 1.0f )  < 0.002 + FLT_EPSILON )
                    {
                        renderElement.RemoveAllAnimations();
                        if(mPaperRestored != null) mPaperRestored(this);
                        mPaperState = EPaperStates.ePaperStateRested;
                        RestorePage();
                    }
                }
                else
                {
                    CPoint scale = renderElement.GetScaleValue();
                    CPoint skew  = renderElement.GetSkewValue();

                    // For the left page the sign is reversed: a positive inVal widens it and a
                    // negative one narrows it. Since touchesMoved passes last x minus current x, a
                    // drag to the right narrows this page.
                    float delta = ( frame.size.width + inVal ) / frame.size.width;

                    scale.x *= delta;

                    if( scale.x <= 1.0f && scale.x >= 0.06f )
                    {
                        skew.x        = ( 1.0f - scale.x );
                        // The origin moves right by half the lost width, mirroring the right-page
                        // case.
                        frame.origin.x = frame.origin.x + ( ( 1.0f - scale.x ) / 2.0f ) * frame.size.width;

                        renderElement.SetScaleValue( scale );
                        renderElement.SetFrame( frame , false);

                        if( mPaperState == EPaperStates.ePaperStateRested )
                        {
                            if(mPaperFlipStarted != null) mPaperFlipStarted(this);
                            mPaperState = EPaperStates.ePaperStateSliding;
                        }
                    }

                    if( scale.x <= 0.06f )
                    {
                        renderElement.RemoveAllAnimations();
                        if(mPaperFlipEnded != null) mPaperFlipEnded(this);
                    }

                    if( Math.Abs ( scale.x - 1.0f )  < 0.002 + FLT_EPSILON )
                    {
                        renderElement.RemoveAllAnimations();
                        if(mPaperRestored != null) mPaperRestored(this);
                        mPaperState = EPaperStates.ePaperStateRested;
                        RestorePage();
                    }
                }
            }
        }

        /// <summary>
        /// Chooses whether to finish or undo the swipe from the current scale and animates it over
        /// 1.0 time units. Right page: with a width of 200 and scale 0.5 (below 0.8), the length is
        /// +100 and SlideBy keeps narrowing it toward the flip-ended threshold; at scale 0.9 the
        /// length is 200*(0.9-1) = -20, which widens it back toward the restored threshold.
        /// </summary>
        public void DropPage()
        {
            CRect frame = renderElement.GetOriginalFrame();

            if( mPaperSide == EPaperSides.ePaperSideRight )
            {
                CPoint scale = renderElement.GetScaleValue();

                float dropLength = 0.0f;

                if( scale.x < 0.8f )
                {
                    dropLength = frame.size.width * scale.x;
                }
                else
                {
                    dropLength = frame.size.width * ( scale.x -1.0f );
                }

                CPageDropAnimation slideAnimation = new CPageDropAnimation();
                slideAnimation.Init( 1.0f, dropLength );
                slideAnimation.SetHandlerTarget( this );
                slideAnimation.SetAnimationDidEndSelector( PageDropAnimEnded );

                renderElement.AddAnimation( slideAnimation );
            }
            else
            {
                CPoint scale = renderElement.GetScaleValue();

                float dropLength = 0.0f;

                // Left page, mirrored: below 0.8 the length is negative and keeps narrowing it;
                // otherwise it is positive and widens it back.
                if( scale.x < 0.8f )
                {
                    dropLength = -frame.size.width * scale.x;
                }
                else
                {
                    dropLength =  frame.size.width * ( 1.0f - scale.x );
                }

                CPageDropAnimation slideAnimation = new CPageDropAnimation();
                slideAnimation.Init( 1.0f, dropLength, true );
                slideAnimation.SetHandlerTarget( this );
                slideAnimation.SetAnimationDidEndSelector( PageDropAnimEnded );

                renderElement.AddAnimation( slideAnimation );
            }
        }

        /// <summary>
        /// Jumps the page straight to 10% width, moving the origin on both axes by 0.45 times the
        /// width, then animates with a length of -0.9 times the width on the right (+0.9 on the
        /// left), which widens it again under SlideBy's sign rules. The state is set to sliding
        /// directly, without firing flip-started.
        /// </summary>
        public void FlipPage()
        {
            CRect frame = renderElement.GetOriginalFrame();

            if( mPaperSide == EPaperSides.ePaperSideRight )
            {
                CPoint scale = renderElement.GetScaleValue();
                CPoint skew  = renderElement.GetSkewValue();

                scale.x         = 0.1f;
                skew.x          = scale.x - 1.0f;
                frame.origin.x = frame.origin.x - ( ( 1.0f - scale.x ) / 2.0f ) *frame.size.width;
                frame.origin.y = frame.origin.y - ( ( 1.0f - scale.x ) / 2.0f ) *frame.size.width;

                renderElement.SetScaleValue( scale );
                renderElement.SetFrame( frame , false);

                float dropLength  = frame.size.width * ( scale.x - 1.0f );

                CPageDropAnimation slideAnimation = new CPageDropAnimation();
                slideAnimation.Init( 1.0f, dropLength );
                slideAnimation.SetHandlerTarget( this );
                slideAnimation.SetAnimationDidEndSelector( PageFlipAnimEnded );

                renderElement.AddAnimation( slideAnimation );

                mPaperState = EPaperStates.ePaperStateSliding;
            }
            else
            {
                CPoint scale = renderElement.GetScaleValue();
                CPoint skew  = renderElement.GetSkewValue();

                scale.x         = 0.1f;
                skew.x          = ( 1.0f - scale.x );
                frame.origin.x = frame.origin.x + ( ( 1.0f - scale.x ) / 2.0f ) *frame.size.width;
                frame.origin.y = frame.origin.y - ( ( 1.0f - scale.x ) / 2.0f ) *frame.size.width;

                renderElement.SetScaleValue( scale );
                renderElement.SetFrame( frame , false);

                float dropLength  = frame.size.width * ( 1.0f - scale.x );

                CPageDropAnimation slideAnimation = new CPageDropAnimation();
                slideAnimation.Init( 1.0f, dropLength, true );
                slideAnimation.SetHandlerTarget( this );
                slideAnimation.SetAnimationDidEndSelector( PageFlipAnimEnded );

                renderElement.AddAnimation( slideAnimation );

                mPaperState = EPaperStates.ePaperStateSliding;
            }
        }

        /// <summary>
        /// No handler target or end selector is set on this animation, so no end callback runs when
        /// it finishes. The state is set to rested before the animation runs, so its first applied
        /// SlideBy step fires flip-started again.
        /// </summary>
        public void OpenPage()
        {
            CRect frame = renderElement.GetOriginalFrame();

            if( mPaperSide == EPaperSides.ePaperSideRight )
            {
                CPoint scale = renderElement.GetScaleValue();

                // Right page: the length is the width times the scale, which is positive, so
                // SlideBy narrows the page.
                float dropLength  = frame.size.width * scale.x;

                CPageDropAnimation slideAnimation = new CPageDropAnimation();
                slideAnimation.Init( 1.0f, dropLength );

                renderElement.AddAnimation( slideAnimation );

                mPaperState = EPaperStates.ePaperStateRested;
            }
            else
            {
                CPoint scale = renderElement.GetScaleValue();

                float dropLength  = -frame.size.width * scale.x;

                CPageDropAnimation slideAnimation = new CPageDropAnimation();
                slideAnimation.Init( 1.0f, dropLength, true );

                renderElement.AddAnimation( slideAnimation );

                mPaperState = EPaperStates.ePaperStateRested;
            }
        }

        /// <summary>
        /// SlideBy(0) multiplies the scale by 1 and only re-runs the threshold checks, so
        /// flip-ended or restored fires if the animation stopped at a boundary. It acts only when
        /// the finished animation's receiver is this page.
        /// </summary>
        public void PageFlipAnimEnded(CAnimation inAnimation)
        {
            CAnimation obj = inAnimation;

            CPaperElement paper = obj.GetAnimationReceiver().gameObject.GetComponent<CPaperElement>();

            if( paper == this )
            {
                paper.SlideBy( 0.0f );
            }
        }
        public void PageDropAnimEnded(CAnimation inAnimation)
        {
            CAnimation obj = inAnimation;

            CPaperElement paper = obj.GetAnimationReceiver().gameObject.GetComponent<CPaperElement>();

            if( paper == this )
            {
                paper.SlideBy( 0.0f );
            }
        }

        /// <summary>
        /// Resets the scale to 1, the skew to 0 and the frame to the original. It fires no callback
        /// itself; SlideBy fires restored before calling this.
        /// </summary>
        public void RestorePage()
        {
            CRect frame = renderElement.GetOriginalFrame();
            renderElement.SetScaleValue( CGeometry.CPointMake(1.0f, 1.0f) );
            renderElement.SetSkewValue( CGeometry.CPointMake(0.0f, 0.0f) );
            renderElement.SetFrame( frame, false );
            mPaperState = EPaperStates.ePaperStateRested;
        }

        /// <summary>
        /// Resets only the direct sub-elements, both the element scale and the Unity transform
        /// scale, and skips null entries.
        /// </summary>
        public void resetScaleToChild()
        {
            List<CRenderElement> subElemenets = renderElement.GetSubElements();
            for(int i=0; i<subElemenets.Count; i++)
            {
                if( null != subElemenets[i] )
                {
                    subElemenets[i].SetScaleValue( CGeometry.CPointMake( 1.0f, 1.0f) );
                    subElemenets[i].mParGameObject.transform.localScale = Vector3.one;
                }
            }
        }

        /// <summary>
        /// A touch counts as down only if it lands inside the touch rect while the page is visible.
        /// When the page is hidden the previous flag is left as it was.
        /// </summary>
        public Boolean touchesBegan( List<CTouch> touches, CEvent inEvent )
        {
            if( renderElement.m_IsVisible )
            {
                CPoint touchPoint = CEventManager.Instance().GetTouchPoint();
                if ( CGeometry.CRectContainsPoint( renderElement.GetTouchRect(), touchPoint ) )
                {
                    mIsTouchDown = true;
                    mLastTouchPoint = touchPoint;
                }
                else
                {
                    mIsTouchDown = false;
                }
            }

            return renderElement.touchesBegan( touches, inEvent );
        }

        /// <summary>
        /// Touch x moving from 300 to 285 gives a delta of 15, which narrows a right page. The
        /// method returns true only when it handled a drag, and it never calls the render element's
        /// handler.
        /// </summary>
        public Boolean touchesMoved( List<CTouch> touches, CEvent inEvent )
        {
            Boolean isTouched = false;

            if( renderElement.m_IsVisible )
            {
                CPoint touchPoint = CEventManager.Instance().GetTouchPoint();

                if ( mIsTouchDown )
                {
                    mIsTouchMoved = true;
                    float delta = mLastTouchPoint.x - touchPoint.x;
                    mLastTouchPoint = touchPoint;

                    SlideBy( delta );

                    isTouched = true;
                }
            }

            return isTouched;
        }

        /// <summary>
        /// A release finishes or undoes the swipe only if a drag actually moved; a plain tap just
        /// clears the flags, which are reset in every case.
        /// </summary>
        public Boolean touchesEnded( List<CTouch> touches, CEvent inEvent )
        {
            if( renderElement.m_IsVisible && mIsTouchDown && mIsTouchMoved )
            {
                DropPage();
            }
            mIsTouchMoved = false;
            mIsTouchDown = false;

            return renderElement.touchesEnded( touches, inEvent );
        }

        /// <summary>
        /// Handled like a release: a cancelled drag still settles the page through DropPage.
        /// </summary>
        public Boolean touchesCancelled( List<CTouch> touches, CEvent inEvent )
        {
            if( renderElement.m_IsVisible && mIsTouchDown && mIsTouchMoved )
            {
                DropPage();
            }
            mIsTouchMoved = false;
            mIsTouchDown = false;

            return renderElement.touchesCancelled(touches, inEvent);
        }
    }
}

/*
 * Shows a progress bar. mValue (0..100) becomes a unit rectangle trimmed along the chosen
 * direction. Whenever the render element is dirty, the begin-update hook crops both the texture
 * rect and the on-screen frame by that rectangle. With animated fill on, SetValue queues targets:
 * FillNextValue animates toward the head of the queue, and the end selector dequeues it and starts
 * the next, so the values are reached in order. With animated fill off, SetValue applies at once.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Neuron
{
    [ExecuteInEditMode]
    [RequireComponent( typeof(CRenderElement) )]
    public class CProgressElement : MonoBehaviour 
    {
        public const float kProgressElementMaximumValue = 100.0f;

        internal CRenderElement renderElement = null;

        #region Properties
        [SerializeField]
        protected internal float mValue = 0.0f;

        [SerializeField]
        protected internal ProgressDirection mProgressDirection = ProgressDirection.LeftToRight;

        protected CRect mProgressRect;

        protected Boolean mIsAnimatedFill = false;
        /// <summary>
        /// The accumulator units, counted at 20 per second of delta, that one step of the fill
        /// animation costs.
        /// </summary>
        protected float mAnimatedFillRate;

        /// <summary>
        /// Pending fill targets. The head stays in the queue while it is being animated and is
        /// removed only when that animation ends.
        /// </summary>
        protected Queue<float> mValues = null;
        protected Boolean mIsFilling = false;
        #endregion

        protected Boolean mNeedsToUpdateTexValue = false;
        #region methods
        public class CFillAnimation : CAnimation 
        {
            protected float mFillRate;
            protected float mFillToValue;
            protected float mDeltaAccumulator;

            public CFillAnimation() 
            {
            }

            public CFillAnimation Init(float inFillRate, float inDestValue)
            {
                mFillRate = inFillRate;
                mFillToValue = inDestValue;

                return this;
            }

            public override Boolean IsAnimationOver()
            {
                Boolean isOver = false;

                CProgressElement target = GetAnimationReceiver().gameObject.GetComponent<CProgressElement>();
                isOver = Mathf.Abs( mFillToValue - target.GetValue() ) <= Mathf.Epsilon;

                return isOver;
            }

            /// <summary>
            /// Each mFillRate of accumulated units moves the value one unit toward the target, or
            /// by the whole gap once it is 1 or less. With a rate of 1 and a 0.1 s frame, the
            /// accumulator gains 2, which gives two 1-unit steps.
            /// </summary>
            public override void UpdateAnimation( float inDelta )
            {
                if( !isPaused )
                {
                    CProgressElement target = GetAnimationReceiver().gameObject.GetComponent<CProgressElement>();
                    mDeltaAccumulator += inDelta * 20.0f;

                    float delta = mFillToValue - target.GetValue();
                    float step = delta / Mathf.Abs( delta );

                    // If the accumulator holds more than the whole gap needs, it is cut to one
                    // step: with a rate of 1, a gap of 0.5 and an accumulator of 2, one step adds
                    // 0.5 and the loop ends.
                    if( mDeltaAccumulator > mFillRate * Mathf.Abs( delta ) )
                    {
                        mDeltaAccumulator = mFillRate;
                    }

                    while( mDeltaAccumulator >= mFillRate )
                    {
                        if( Mathf.Abs( delta ) <= 1.0f )
                        {
                            target.mValue += delta;
                        }
                        else
                        {
                            target.mValue += step;
                        }
                        target.UpdateValue();

                        mDeltaAccumulator -= mFillRate;

                        CRenderElement.UpdateElement( target.renderElement );

                        // Stops stepping once the target is reached, so leftover accumulator does
                        // not overshoot.
                        if( Mathf.Abs( mFillToValue - target.GetValue() ) <= Mathf.Epsilon )
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The rectangle is rebuilt as the full unit square each time, so the axis that is not
        /// being filled stays at 1. A value of 40 with RightToLeft gives a width of 0.4 and
        /// origin.x 0.6, keeping the right-hand part.
        /// </summary>
        protected void UpdateValue()
        {
            float scale = mValue / kProgressElementMaximumValue;
            mProgressRect = CGeometry.CRectMake(0.0f, 0.0f, 1.0f, 1.0f );

            switch( mProgressDirection )
            {
                case ProgressDirection.LeftToRight:
                    {
                        mProgressRect.size.width = scale;
                        break; 
                    }
                case ProgressDirection.RightToLeft:
                    {
                        mProgressRect.size.width = scale;
                        mProgressRect.origin.x = 1.0f - scale;
                        break;
                    }
                case ProgressDirection.TopToBottom:
                    {
                        mProgressRect.size.height = scale;
                        break;
                    }
                case ProgressDirection.BottomToTop:
                    {
                        mProgressRect.size.height = scale;
                        mProgressRect.origin.y = 1.0f - scale;
                        break;
                    }
                default:
                    break;
            }

            // Marking the element dirty makes UpdateGameObejctComponentsBegin apply the new
            // rectangle on the next update.
            renderElement.SetIsDirty( true );
        }

        /// <summary>
        /// Removes the finished target from the head of the queue and starts the next. When the
        /// queue is empty, FillNextValue clears mIsFilling.
        /// </summary>
        protected void FillAnimationDidEnd(CAnimation inObject)
        {
            CProgressElement.CFillAnimation animation = (CProgressElement.CFillAnimation)inObject;
            CProgressElement target = animation.GetAnimationReceiver().gameObject.GetComponent<CProgressElement>();

            if(target!=null)
            {
                mValues.Dequeue();

                target.FillNextValue();
            }

            renderElement.SetIsDirty( true );
        }
        #endregion
        
        void Awake()
        {
            renderElement = GetComponent<CRenderElement>();

            mValue = 0.0f;
            mProgressDirection = ProgressDirection.LeftToRight;
            // Zero width, matching the starting value of 0.
            mProgressRect = CGeometry.CRectMake(0.0f, 0.0f, 0.0f, 1.0f );

            mIsAnimatedFill = false;
            mAnimatedFillRate = 1.0f;

            renderElement.mElementType = ElementType.ProgressElement;

            mIsFilling = false;
            mValues = new Queue<float>();

            renderElement.mIsSprite = false;

            renderElement.SetName("CProgressElement");
            // Hooks the crop step into the render element's update, so the texture and frame
            // follow mProgressRect.
            renderElement.m_UpdateComponentBegin += UpdateGameObejctComponentsBegin;
        }

        public void Start()
        {
            // Raises the bar one z-order step above where it was placed, then disables the
            // behaviour.
            renderElement.SetZOrder( renderElement.m_ZOrder + 1 );
            enabled = false;
        }

        public void SetProgressDirection(ProgressDirection inDirection )
        {
            mProgressDirection = inDirection;

            UpdateValue();
        }
        public ProgressDirection GetProgressDirection()
        {
            return mProgressDirection;
        }

        public void SetValue(float inValue)
        {
            // Values below 0 or above 100 are ignored. A queued value starts a fill at once only
            // when none is running; otherwise it waits for the current fill to end.
            if( inValue >=0.0f && inValue <= kProgressElementMaximumValue)
            {
                if( mIsAnimatedFill )
                {
                    mValues.Enqueue( inValue );
                    if( !mIsFilling )
                    {
                        FillNextValue();
                    }
                }
                else
                {

                    mValue = inValue;
                    UpdateValue();
                }
            }
        }
        public float GetValue()
        {
            return mValue;
        }

        public void SetAnimatedFill(Boolean inVal )
        {
            mIsAnimatedFill = inVal;
            renderElement.SetIsDirty( true );
        }

        public Boolean IsAnimatedFill()
        {
            return mIsAnimatedFill;
        }

        public float GetAnimatedFillRate()
        {
            return mAnimatedFillRate;
        }

        public void SetAnimatedFillRate(float inRate )
        {
            mAnimatedFillRate = inRate;
            renderElement.SetIsDirty( true );
        }

        //init from serialized data
        public void Init(BinaryReader reader, CRenderScene inScene, ElementType elementType = ElementType.RenderElement, Boolean shouldReadClass = true)
        {
            renderElement.Init( reader, inScene, elementType, shouldReadClass);
            // After the base data, the stream holds the value as a double and then the direction
            // as an Int32, in that order.
            mValue = (float)reader.ReadDouble();
            mProgressDirection = (ProgressDirection)(reader.ReadInt32());

            UpdateValue();
        }

        /// <summary>
        /// Only peeks at the head, leaving it queued for FillAnimationDidEnd to remove.
        /// </summary>
        public void FillNextValue()
        {
            if( mValues.Count > 0 )
            {
                float value = mValues.Peek();

                CFillAnimation fillAnimation = new CFillAnimation();

                fillAnimation.Init( mAnimatedFillRate, value );
                fillAnimation.SetHandlerTarget( this );
                fillAnimation.SetAnimationDidEndSelector( FillAnimationDidEnd );
                
                renderElement.AddAnimation( fillAnimation );

                mIsFilling = true;
            }
            else
            {
                mIsFilling = false;
            }
        }
        /// <summary>
        /// Runs only when the element is dirty. With a 256-pixel-wide texture and a rectangle with
        /// origin.x 0.6 and width 0.4, the texture rect starts at 153.6 and is 102.4 wide.
        /// </summary>
        protected internal void UpdateGameObejctComponentsBegin()
        {
            if(renderElement.m_IsDirty)
            {
                Texture tex = renderElement.CurrentTexture();

                if( tex != null )
                {
                    // Full texture size; the rect fraction is applied once below.
                    CRect origTexFrame = CGeometry.CRectMake(0, 0, tex.width, tex.height);
                    renderElement.SetTex( CGeometry.CRectMake(origTexFrame.origin.x + origTexFrame.size.width * mProgressRect.origin.x, origTexFrame.origin.y + origTexFrame.size.height * mProgressRect.origin.y, origTexFrame.size.width * mProgressRect.size.width, origTexFrame.size.height * mProgressRect.size.height));
                }

                CRect origFrame = renderElement.GetOriginalFrame();
                // The frame is cut from the original frame by the same fractions, so the visible
                // size shrinks with the value and does not stretch the cropped texture.
                renderElement.SetFrame(CGeometry.CRectMake(origFrame.origin.x + origFrame.size.width * mProgressRect.origin.x, origFrame.origin.y + origFrame.size.height * mProgressRect.origin.y , origFrame.size.width*mProgressRect.size.width, origFrame.size.height*mProgressRect.size.height), false);
            }
        }
    }
}

/*
 * Slides a CPaperElement a set distance over a set time. Each Update adds the elapsed time, turns
 * that frame's share of the duration into a distance and passes it to SlideBy. IsAnimationOver
 * reports completion once the accumulated time reaches the duration. Init must be called first,
 * because the constructor leaves both the duration and the length at zero.
 */
using System;
using UnityEngine;

namespace Neuron
{
    public class CPageDropAnimation : CAnimation 
    {
        float mDropDuration;
        float mDropLenght;
        float mDeltaAccum;

        Boolean mIsFlip = false;

        public CPageDropAnimation() 
        {
            mDeltaAccum = 0.0f;
            mDropDuration = 0.0f;
            mDropLenght = 0.0f;
            mIsFlip = false;
        }

        public CPageDropAnimation Init(float inDropDuration, float inDropLength)
        {
            return Init( inDropDuration, inDropLength, false );
        }

        public CPageDropAnimation Init(float inDropDuration, float inDropLength, Boolean inIsFlip)
        {
            mDropDuration = inDropDuration;
            mDropLenght = inDropLength;
            mIsFlip = inIsFlip;
        
            return this;
        }

        public override Boolean IsAnimationOver()
        {
            Boolean isOver = false;

            isOver = mDeltaAccum >= mDropDuration;

            return isOver;
        }

        protected override void Update( float inDelta )
        {
            if( !isPaused )
            {
                CPaperElement target = GetAnimationReceiver().gameObject.GetComponent<CPaperElement>();

                CPoint scale = target.renderElement.GetScaleValue();

                mDeltaAccum += inDelta;

                // Trims the last frame so the total time adds up to exactly the duration: with a
                // duration of 1.0, an accumulated 0.9 and a delta of 0.2, the accumulator reaches
                // 1.1 and the delta used becomes 0.1.
                if( mDeltaAccum > mDropDuration )
                {
                    inDelta += ( mDropDuration - mDeltaAccum );
                }

                float val = 0.0f;
                // Either branch divides the distance by the page's current x scale: a length of
                // 100, a step of 0.1 and a scale of 0.5 give a slide of 20.
                float step = inDelta / mDropDuration;

                if( mIsFlip )
                {
                    val = mDropLenght * step * ( 1.0f /scale.x );
                }
                else
                {
                    val = mDropLenght * step * ( 1.0f /scale.x );
                }

                target.SlideBy( val );
            }
        }
    }
}

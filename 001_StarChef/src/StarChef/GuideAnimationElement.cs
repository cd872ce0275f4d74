/*
 * Plays a frame-by-frame guide animation on one UI element, turning each GuideAnimationInfo into
 * LeanTween moves, scales, rotations and alpha fades. Callers set animationFrames, call Init and
 * then call Play. Init records the starting transform and resets the frame time to about 1/24 s,
 * so frameSliceTime must be set after Init. Each frame schedules a delayed call one frame slice
 * later, and that call advances through OnFrameDidEnd, so the chain runs until the list ends. At
 * the end the end handler fires, then the animation either restarts or the component removes
 * itself. Cancel and OnDestroy stop the pending tweens and the delayed call.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace StarChef {
	/// <summary>
	/// Per-frame data: a relative position offset, two column vectors (mScale.x, mSkew0) and
	/// (mSkew1, mScale.y) for scale, mirror and rotation, an alpha where -1 means unchanged, and an
	/// empty-frame flag that makes the frame a pure delay.
	/// </summary>
	public class GuideAnimationInfo
	{
		public int mFrameNumber;
		public Vector3 mPosition;
		public Vector3 mScale;
		public int mIsVisible;
		public float mSkew0;
		public float mSkew1;
		public float mAlpha;
		public float mScaleX;
		public float mScaleY;
		public bool mIsEmptyFrame;
		public string mGraphics;
		public uint mElementTag;
		public int mZOrder;

		public GuideAnimationInfo()
		{
			mPosition = Vector3.zero;
			mScale = Vector3.one;
		}
	}

	public class GuideAnimationElement : MonoBehaviour
	{
		private string mAnimationName;
		private List<GuideAnimationInfo> mAnimFrames;
		private Image mElementImage;
		private Text mElementText;

		private Vector3 mOriginalPosition;
		private Vector3 mOriginalScale;
		private Vector3 mOriginalRotation;
		private bool mShouldLoop;
		private AnimationDidEndSelector mAnimDidEndSelector;
		private LTDescr mTweenDescr;

		private int mCurrentAnimIndex;
		private RectTransform mRectTransform;
		private Transform mTransform;
		private GameObject mGameObject;

		private float mFrameSliceTime;

		/// <summary>
		/// Handle of the pending frame-advance call. The callback clears it before advancing, so
		/// Cancel only targets a call that is still waiting.
		/// </summary>
		private LTDescr mDelayedCallLTDescr;

		public string animName
		{
			set {mAnimationName = value;}
		}

		public float frameSliceTime
		{
			set {mFrameSliceTime = value;}
		}

		public List<GuideAnimationInfo> animationFrames
		{
			set {mAnimFrames = value;}
		}

		public void SetLoop(bool inVal)
		{
			mShouldLoop = inVal;
		}

		public void Cancel()
		{
			if(LeanTween.isTweening(this.gameObject))
			{
				LeanTween.cancel(this.gameObject);
			}

			// Once the delayed call is cancelled, OnFrameDidEnd does not run again, so the frame
			// chain stops here.
			if(mDelayedCallLTDescr != null)
			{
				if(LeanTween.isTweening(mDelayedCallLTDescr.id))
				{
					LeanTween.cancel(mDelayedCallLTDescr.id);
				}

				mDelayedCallLTDescr = null;
			}
		}

		void OnDestroy()
		{
			if(LeanTween.isTweening(this.gameObject))
			{
				LeanTween.cancel(this.gameObject);
			}

			if(mDelayedCallLTDescr != null)
			{
				if(LeanTween.isTweening(mDelayedCallLTDescr.id))
				{
					LeanTween.cancel(mDelayedCallLTDescr.id);
				}

				mDelayedCallLTDescr = null;
			}
		}

		public virtual void SetAnimationDidEndSelector(AnimationDidEndSelector inHandler)
		{
			mAnimDidEndSelector = inHandler;
		}


		public void Init()
		{
			mGameObject = this.gameObject;
			mTransform = mGameObject.transform;
			mOriginalPosition = mTransform.localPosition;
			mOriginalScale = mTransform.localScale;
			mOriginalRotation = mTransform.eulerAngles;

			mFrameSliceTime = 0.041666668f;
			mElementImage = mGameObject.GetComponent<Image>(); 
			mElementText = mGameObject.GetComponent<Text>();
			mRectTransform = mGameObject.GetComponent<RectTransform>();
			mCurrentAnimIndex = 0;
		}

		public void Play()
		{
			PlayNextFrame();
		}

		public void ResetAnimation()
		{
			// Only scale and rotation return to their Init values. Position stays where the frames
			// left it, because each frame's move is relative.
			if(mTransform != null)
			{
				mCurrentAnimIndex = 0;
				mTransform.localScale = mOriginalScale;
				mTransform.eulerAngles =mOriginalRotation;
			}
		}

		public void PlayNextFrame()
		{
			// Init must have run and animationFrames must be set, since its Count is read here.
			if(mGameObject != null && mCurrentAnimIndex < mAnimFrames.Count)
			{
				if(mAnimFrames[mCurrentAnimIndex].mIsEmptyFrame)
				{
					// It is delay.
					mDelayedCallLTDescr = LeanTween.delayedCall(mFrameSliceTime, delegate() {
						mDelayedCallLTDescr = null;
						OnFrameDidEnd();
					});
				}
				else
				{
					// A zero offset means no move. Otherwise the element tweens to its current
					// local position minus the offset.
					if(mAnimFrames[mCurrentAnimIndex].mPosition != Vector3.zero)
					{
						Vector3 _Pos = mTransform.localPosition;
						_Pos -= mAnimFrames[mCurrentAnimIndex].mPosition;
						LeanTween.moveLocal(mGameObject, _Pos, mFrameSliceTime);
					}

					Vector3 _ScaleVec = Vector3.one;
					Vector3 _ForwardVec = Vector3.forward;
					Vector3 _UpVec = Vector3.up;

					// Rotation comes from the second column (mSkew1, mScale.y), used as the up
					// direction.
					_UpVec.x = mAnimFrames[mCurrentAnimIndex].mSkew1;
					_UpVec.y = mAnimFrames[mCurrentAnimIndex].mScale.y;
					_UpVec.z = 0.0f;

					// Rotation.
					Quaternion _Quaternion = Quaternion.LookRotation(_ForwardVec, _UpVec);
					Vector3 _EulerAngle = Vector3.zero;
					_EulerAngle = _Quaternion.eulerAngles;
					_Quaternion = Quaternion.identity;

					// Example: an up vector of (0, 1, 0) gives z = 0, which becomes 360 and then
					// folds back to 0. After the fold, z ranges from -180 up to 180.
					_EulerAngle.z = 360.0f - _EulerAngle.z;
					if (_EulerAngle.z > 180.0f)
					{
						_EulerAngle.z -= 360.0f;
					}

					// Scale
					Vector4 _Vec4_0 = Vector4.zero;
					Vector4 _Vec4_1 = Vector4.zero;

					// Each axis scale is the length of its column: mScale.x 3 and mSkew0 4 give an
					// x scale of 5.
					_Vec4_0.x = mAnimFrames[mCurrentAnimIndex].mScale.x;
					_Vec4_0.y = mAnimFrames[mCurrentAnimIndex].mSkew0;
					_Vec4_1.x = mAnimFrames[mCurrentAnimIndex].mSkew1;
					_Vec4_1.y = mAnimFrames[mCurrentAnimIndex].mScale.y;
					_ScaleVec = new Vector3(_Vec4_0.magnitude, _Vec4_1.magnitude, 1.0f);

					// The cross product of (a, b, 0) and (c, d, 0) is (0, 0, ad - bc), and x is
					// mirrored unless that value is positive. With mScale (1, 1) and zero skews it
					// is 1, so there is no mirror. A zero result also mirrors, since its
					// normalized value is not forward.
					Vector3 _CrossProduct = Vector3.Cross(_Vec4_0, _Vec4_1);
					_CrossProduct.Normalize();

					if(_CrossProduct != Vector3.forward)
					{
						
						_ScaleVec.x *= -1.0f;
					}

					// Frame scales are relative to the starting scale, unless that scale has a
					// zero x or y.
					if (mOriginalScale.x != 0.0f && mOriginalScale.y != 0.0f)
					{
						_ScaleVec.x *= mOriginalScale.x;
						_ScaleVec.y *= mOriginalScale.y;
					}

					// The first frame snaps to its pose at once. Later frames tween to their pose
					// over one frame slice.
					if (mCurrentAnimIndex == 0)
					{
						if(mTransform.localScale != _ScaleVec)
						{
							mTransform.localScale = _ScaleVec;
						}

						if(mTransform.eulerAngles != _EulerAngle)
						{
							mTransform.eulerAngles = _EulerAngle;
						}

						// An alpha of -1 leaves the current transparency alone.
						if(mAnimFrames[mCurrentAnimIndex].mAlpha != -1.0f)
						{
							GameObject_Ext.SetAlpha(mGameObject, mAnimFrames[mCurrentAnimIndex].mAlpha);
						}
					}
					else
					{
						if(mTransform.localScale != _ScaleVec)
						{
							LeanTween.scale(mGameObject, _ScaleVec, mFrameSliceTime);
						}

						if(mTransform.eulerAngles != _EulerAngle)
						{
							LeanTween.rotateLocal(mGameObject, _EulerAngle, mFrameSliceTime);
						}

						if(mAnimFrames[mCurrentAnimIndex].mAlpha != -1.0f)
						{
							LeanTween.alpha(mRectTransform, mAnimFrames[mCurrentAnimIndex].mAlpha, mFrameSliceTime);
						}
					}

					mDelayedCallLTDescr = LeanTween.delayedCall(mFrameSliceTime, delegate() {
						mDelayedCallLTDescr = null;
						OnFrameDidEnd();
					});
				}
			}
		}

		public void OnFrameDidEnd()
		{
			mCurrentAnimIndex++;
			if(mCurrentAnimIndex >= mAnimFrames.Count)
			{
				// The end handler fires on every pass through the list, including each loop.
				if (mAnimDidEndSelector!=null) 
				{
					mAnimDidEndSelector(this);
				}

				if(mShouldLoop)
				{
					ResetAnimation();
					PlayNextFrame();
				}
				else
				{
					// Destroys only this component. The GameObject keeps its last pose.
					Destroy(this);
				}
			}
			else
			{
				PlayNextFrame();

			}
		}
	}
}

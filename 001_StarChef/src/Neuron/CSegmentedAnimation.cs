/*
 * Plays a frame-by-frame animation decoded from a binary buffer. Init reads the frame count, layer
 * names, a list of element records per frame, named frame labels and the frame rate.
 * UpdateAnimation accumulates elapsed time and calls Update once per time slice, wrapping the
 * frame index for plain or label-bounded looping. Update applies one frame's records either to
 * sub-elements of the receiver found by tag, or in guide mode to the receiver itself. Layer
 * objects hold per-depth visibility and the bound element; Update, ResetElements, HideLayer and
 * ShowLayer all read and change them. Clone shares the decoded frame lists but creates fresh
 * layers.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Neuron
{
	public class CSegmentedAnimation : CAnimation
	{
		/// <summary>
		/// One inner list per frame, indexed by mCurrentFrameIndex; each AnimationInfo describes
		/// one element's state in that frame.
		/// </summary>
		protected List<List<AnimationInfo>>					mAnimationFrames;
		/// <summary>
		/// Indexed by z-order: Init fills slots by layer number, and Update looks them up by each
		/// record's mZOrder; unused slots stay null.
		/// </summary>
		protected List<Layer>								mLayers;
		/// <summary>
		/// Maps label names to frame indexes; the "loop" and "end" labels override the default loop
		/// bounds in Init, and PlayAnimation looks labels up by name.
		/// </summary>
		protected Dictionary<string,uint>				 	mFrameLabels;
		protected uint										mFrameCount;
		protected uint										mFrameRate;
		protected uint										mInitialFrameRate;
		/// <summary>
		/// Index of the next frame Update will apply; it equals mFrameCount once the last frame has
		/// been applied.
		/// </summary>
		protected uint										mCurrentFrameIndex;
		/// <summary>
		/// Used only in guide mode, to measure how far the element's origin moved since the
		/// previously applied frame.
		/// </summary>
		protected uint										mPrevFrameIndex;
		protected uint										mLoopStartIndex;
		protected uint										mLoopEndIndex;
		/// <summary>
		/// Unspent elapsed time; each applied frame consumes one mSliceTime, which is 1/mFrameRate
		/// seconds, and mTotalTime is mSliceTime times the frame count.
		/// </summary>
		protected float										mDeltaAccumulator;
		protected float										mSliceTime;
		protected float										mTotalTime;
		protected bool										mLoop;
		/// <summary>
		/// When set, UpdateAnimation jumps from mLoopEndIndex back to mLoopStartIndex instead of
		/// running to the end.
		/// </summary>
		protected bool										mLoopInternally;
		/// <summary>
		/// Guide mode moves the receiver itself from the first record of each frame instead of
		/// driving its tagged sub-elements.
		/// </summary>
		protected bool										mIsGuide;
		protected bool										mUsesSkew;
		protected bool										mNeedsCompleteAnimLoop;
		
		public CSegmentedAnimation ()
		{
			mIsSegmentedAnim = true;
			mAnimationFrames = new List<List<AnimationInfo>>();
			mFrameLabels = new Dictionary<string, uint>();
			mLayers = new List<Layer>();
			mFrameCount = 0;
			mFrameRate = 0;
			mInitialFrameRate = 0;
			mLoop = false;
			mCurrentFrameIndex = 0;
			mDeltaAccumulator = 0;
			mSliceTime = 0;
			mTotalTime = 0;
			mLoopStartIndex = 0;
			mLoopEndIndex = 0;
			mLoopInternally = false;
			mIsGuide = false;
			mPrevFrameIndex = 0;
			mUsesSkew = false;
			mAlwaysPlay = false;
			mIsPlayLoopCompleted = true;
			mNeedsCompleteAnimLoop = false;
		}
		
		/// <summary>
		/// Hides every sub-element of the receiver and unbinds every layer, so the next applied
		/// frame looks its elements up by tag again; guide mode skips this because it animates only
		/// the receiver.
		/// </summary>
		protected void ResetElements()
		{
			if(mIsGuide)
				return;
			mIsPlayLoopCompleted = true;
			List<CRenderElement> renderElements = mAnimationReceiver.GetSubElements();
			for(int i=0; i<renderElements.Count; ++i)
			{
				if(renderElements[i] != null)
				{
					renderElements[i].SetIsVisible(false);
				}
			}
			for (int i=0; i<mLayers.Count; ++i) {
				Layer layer = mLayers[i];
				if(layer != null){
					layer.mIsVisible = false;
					layer.mElement = null;
				}
			}
		}
		
		/// <summary>
		/// Reads, in order: an int frame count, an int label count followed by that many (int layer
		/// number, string name) pairs, an int layer count, an int frame count with per-frame
		/// records, an int frame-label count with (uint index, string label) pairs, and a uint
		/// frame rate. BinaryReader strings are length-prefixed.
		/// </summary>
		public CSegmentedAnimation Init(byte[] inJsonNode, bool inIsOutOfBoxAnim = false, bool inIsTutorialAnim = false)
		{
			MemoryStream memoryStream = new MemoryStream(inJsonNode);
			BinaryReader reader = new BinaryReader(memoryStream);
			mFrameCount = (uint)reader.ReadInt32();

			// set default loop indexes
			mLoopStartIndex = 0;
			mLoopEndIndex = mFrameCount - 1;

			// read labels data
			List<object> labels = new List<object>();
			int labelCount = reader.ReadInt32();
			for(int i = 0; i < labelCount; ++i)
			{
				Dictionary<string, object> layerData = new Dictionary<string, object>();
				int lrNum = reader.ReadInt32();
				layerData.Add("lrNum", lrNum);

				string lrNam = reader.ReadString();
				layerData.Add("lrNam", lrNam);

				labels.Add(layerData);
			}

			// read layers info
			int layerCount = reader.ReadInt32();
			int index = 0;

			// The list gets layerCount+1 null slots so layer numbers 0 through layerCount can be
			// used directly as indexes.
			mLayers.Capacity = layerCount+1;
			for (int i = 0; i < layerCount+1; ++i) 
			{
				mLayers.Add(null);
			}
			
			index = 0;
			for(; index < labels.Count; ++index)
			{
				Layer layer = null;
				Dictionary<string, object> r = labels[index] as Dictionary<string, object>;
				int lrNum = 0;
				object vLrNum = r["lrNum"];
				if (vLrNum != null)
				{
					lrNum = Convert.ToInt32(vLrNum);
				}
				// If two labels share a layer number, the first one keeps the slot and its name.
				if(mLayers[lrNum] == null)
				{
					layer = new Layer();
					layer.mElement = null;
					layer.mIsVisible = true;
					layer.mZorder = lrNum;
					layer.mName = string.Empty;

					object vLrNam = r["lrNam"];
					if (vLrNam != null)
					{
						layer.mName = vLrNam as string;
					}
					mLayers[lrNum] = layer;
				}
			}
			
			// read animation
			layerCount = reader.ReadInt32();
			for(int i = 0; i < layerCount; ++i)
			{
				int elementCount = reader.ReadInt32();
				List<AnimationInfo> frames = new List<AnimationInfo>();
				
				for(int j = 0; j < elementCount; j++)
				{
					AnimationInfo animInfo = new AnimationInfo();

					animInfo.mElementTag = (uint)reader.ReadInt32();
					animInfo.mIsVisible = reader.ReadInt32();
					animInfo.mZOrder = reader.ReadInt32();
					animInfo.mScaleX = reader.ReadSingle(); 
					animInfo.mScaleY = reader.ReadSingle(); 
					animInfo.mSkew0 = reader.ReadSingle();
					animInfo.mSkew1 = reader.ReadSingle();
					animInfo.mAlpha = reader.ReadSingle();
					CRect frame = new CRect();
					frame.origin.x = reader.ReadSingle();
					frame.origin.y = reader.ReadSingle();
					frame.size.width = reader.ReadSingle();
					frame.size.height = reader.ReadSingle();
					animInfo.mCurrentRect = frame;
					animInfo.mGraphics = reader.ReadString();

					// Any record read switches Update to the skew path, so the non-skew branches
					// run only for an animation with no records at all.
					mUsesSkew = true;
					frames.Add(animInfo);
				}
				mAnimationFrames.Add(frames);
			}

			// read label defined frame indexes
			layerCount = reader.ReadInt32();
			for(int i = 0; i < layerCount; ++i)
			{
				uint frameIndex = reader.ReadUInt32();
				string label = reader.ReadString();
				// A repeated label overwrites the earlier frame index.
				AddToDictionary(mFrameLabels, label, frameIndex);
			}

			// read loop indexes if present
			if(mFrameLabels.Count > 0)
			{
				uint startIndex = 0;
				mFrameLabels.TryGetValue("loop", out startIndex);
				// TryGetValue yields 0 for a missing key, so a "loop" or "end" label placed on
				// frame 0 cannot be told apart from a missing one, and the default bound stays.
				if(startIndex != 0)
				{
					mLoopStartIndex = startIndex;
				}

				startIndex = 0;
				mFrameLabels.TryGetValue("end", out startIndex);
				if(startIndex != 0)
				{
					mLoopEndIndex = startIndex;
				}
			}

			mFrameRate = reader.ReadUInt32();
			mInitialFrameRate = mFrameRate;
			mSliceTime = 1.0f/mFrameRate;

			reader.Close();
			memoryStream.Close();

			// The frame count becomes the number of frame lists actually read, while mLoopEndIndex
			// keeps the value derived from the header count.
			if(mAnimationFrames.Count != mFrameCount)
				mFrameCount = (uint)mAnimationFrames.Count;
			// Example: 30 frames at 24 fps gives a slice of about 0.0417 s and a total of 1.25 s.
			mTotalTime = mSliceTime * mFrameCount;

			mIsOutOfBoxAnim = inIsOutOfBoxAnim;
			mIsTutorialAnim = inIsTutorialAnim;
			
			return this;
		}
		
		/// <summary>
		/// The clone starts at frame 0 at the initial frame rate, not the current one. AddRange
		/// copies references, so the per-frame lists are shared with the source. Its layers are new
		/// objects with no bound element, all marked visible.
		/// </summary>
		public CSegmentedAnimation Clone()
		{
			CSegmentedAnimation cloneAnimation = new CSegmentedAnimation();
			cloneAnimation.mFrameCount = mFrameCount;
			cloneAnimation.mFrameRate = mInitialFrameRate;
			cloneAnimation.mInitialFrameRate = mInitialFrameRate;
			cloneAnimation.mCurrentFrameIndex = 0;
			cloneAnimation.mLoop = mLoop;
			cloneAnimation.mDeltaAccumulator = 0.0f;
			cloneAnimation.mSliceTime = 1.0f/mInitialFrameRate;
			cloneAnimation.mTotalTime = cloneAnimation.mSliceTime * cloneAnimation.mFrameCount;
			cloneAnimation.mLoopStartIndex = mLoopStartIndex;
			cloneAnimation.mLoopEndIndex = mLoopEndIndex;
			cloneAnimation.mLoopInternally = mLoopInternally;
			cloneAnimation.mIsGuide = mIsGuide;
			cloneAnimation.mPrevFrameIndex = 0;
			cloneAnimation.mUsesSkew = mUsesSkew;
			cloneAnimation.mIsOutOfBoxAnim = mIsOutOfBoxAnim;
			cloneAnimation.mIsTutorialAnim = mIsTutorialAnim;
			cloneAnimation.mNeedsCompleteAnimLoop = mNeedsCompleteAnimLoop;
			cloneAnimation.mFrameLabels = new Dictionary<string, uint>(mFrameLabels);
			
			cloneAnimation.mLayers.Capacity = mLayers.Count;
			for (int i = 0; i < mLayers.Count; ++i) {
				if(mLayers[i] != null)
				{
					Layer newLayer = new Layer();
					newLayer.mElement = null;
					newLayer.mIsVisible = true;
					newLayer.mZorder = mLayers[i].mZorder;
					newLayer.mName = mLayers[i].mName;
					cloneAnimation.mLayers.Add(newLayer);
				}
				else
				{
					cloneAnimation.mLayers.Add(null);
				}
			}
			
			cloneAnimation.mAnimationFrames.AddRange(mAnimationFrames);
			
			return cloneAnimation;
		}
		
		public uint GetFrameCount()
		{
			return mFrameCount;
		}
		
		public uint GetFrameRate()
		{
			return mFrameRate;
		}
		
		public void SetFrameRate(uint inVal)
		{
			mFrameRate = inVal;
			// ensure these are updated
			mSliceTime = 1.0f/mFrameRate;
			mTotalTime = mSliceTime * mFrameCount;
		}
		
		public void RestoreFrameRate()
		{
			mFrameRate = mInitialFrameRate;
			// ensure these are updated
			mSliceTime = 1.0f/mFrameRate;
			mTotalTime = mSliceTime * mFrameCount;
		}
		
		public uint GetCurrentFrameIndex()
		{
			return mCurrentFrameIndex;
		}
		
		public void SetLoop(bool inVal)
		{
			mLoop = inVal;
		}
		
		public bool IsLoop()
		{
			return mLoop;
		}
		
		public uint GetLoopStartIndex()
		{
			return mLoopStartIndex;
		}
		
		public void SetLoopStartIndex(uint inIndex)
		{
			mLoopStartIndex = inIndex;
		}
		
		public uint GetLoopEndIndex()
		{
			return mLoopEndIndex;
		}
		
		public void SetLoopEndIndex(uint inIndex)
		{
			mLoopEndIndex = inIndex;
		}
		
		public void StartNamedAniamtion()
		{
			mLoopInternally = true;
		}
		
		public void EndNamedAniamtion()
		{
			mLoopInternally = false;
		}
		
		public bool IsGuide()
		{
			return mIsGuide;
		}
		
		public void SetIsGuide(bool inVal)
		{
			mIsGuide = inVal;
			// Every call sets mAlwaysPlay to true, including a call with false.
			mAlwaysPlay = true;
		}

		public bool NeedsCompleteAnimLoop
		{
			get { return mNeedsCompleteAnimLoop; }
			set { mNeedsCompleteAnimLoop = value; }
		}

		public override bool IsAnimationOver ()
		{
			// Only plain playback can finish: with mLoop set the index wraps, so this never
			// returns true.
			return (mCurrentFrameIndex == mFrameCount && mLoop == false);
		}
		
		public void PlayAnimation(string inStartLabel, string inEndLabel, bool bypassPrevious)
		{
			// Does nothing when the start label is null. If it is not null, inEndLabel must not be
			// null either, because Dictionary.ContainsKey throws on a null key. An unknown start
			// or end label falls back to the last frame.
			if ( null != inStartLabel ) {
				if (mFrameLabels.ContainsKey(inStartLabel)) {
					mLoopStartIndex = mFrameLabels[inStartLabel];
				} else if ( 0 < mFrameCount ) {
					mLoopStartIndex = mFrameCount-1;
				} else {
					mLoopStartIndex = 0;
				}
				
				if (mFrameLabels.ContainsKey(inEndLabel)) {
					mLoopEndIndex = mFrameLabels[inEndLabel];
				} else {
					mLoopEndIndex = mFrameCount-1;
				}
				
				// Example: with labels idle=10 and walk=20, PlayAnimation("idle", "walk", true)
				// from frame 0 applies frames 0 to 9 at once and leaves the index at 10. If the
				// index is already past the start, nothing is skipped.
				if(bypassPrevious)
				{
					while(mCurrentFrameIndex < mLoopStartIndex)
					{
						Update(mSliceTime);
					}
				}
			}
		}
		
		public void ResetAniamtion()
		{
			ResetElements();
			
			mFrameRate = mInitialFrameRate;
			mSliceTime = 1.0f/mFrameRate;
			mTotalTime = mSliceTime * mFrameCount;
			
			mCurrentFrameIndex = 0;
			mDeltaAccumulator = 0;
			mPrevFrameIndex = 0;
		}
		
		/// <summary>
		/// Applies the frame at mCurrentFrameIndex and then advances the index; once the index
		/// reaches mFrameCount, further calls change nothing.
		/// </summary>
		protected override void Update(float delta)
		{
			if(mCurrentFrameIndex < mFrameCount)
			{
				if(mIsGuide)
				{
					List<AnimationInfo> animationInfos = mAnimationFrames[(int)mCurrentFrameIndex];
					if(animationInfos.Count > 0)
					{
						AnimationInfo animInfo = animationInfos[0];
						CRenderElement renderElement = GetAnimationReceiver();
						if(renderElement != null)
						{
							if(animInfo.mAlpha >= 0)
								renderElement.SetAlpha(animInfo.mAlpha);
							if(mUsesSkew)
							{
								CPoint scale = renderElement.GetScaleValue();
								// Keeps the sign of the current scale, so an element mirrored by a
								// negative scale stays mirrored while it takes the frame's
								// magnitudes.
								CPoint newScale = CGeometry.CPointMake(animInfo.mScaleX * (scale.x < 0 ? -1 : 1), animInfo.mScaleY * (scale.y < 0 ? -1 : 1));
								renderElement.SetScaleValue(newScale);
								renderElement.SetSkewValue(CGeometry.CPointMake(animInfo.mSkew0, animInfo.mSkew1));
							}
							else
							{
								renderElement.SetScaleValue(CGeometry.CPointMake(animInfo.mScaleX, animInfo.mScaleY));
								renderElement.SetRotationAngle(animInfo.mAngle);
							}
							if(mCurrentFrameIndex > 0)
							{
								List<AnimationInfo> prevAnimationInfos = mAnimationFrames[(int)mPrevFrameIndex];
								AnimationInfo prevAnimInfo = prevAnimationInfos[0];
								
								CRect f = renderElement.GetFrame();
								CPoint offset = CGeometry.CPointMake(0,0);
								// Moves the receiver by the change in origin rather than to an
								// absolute position. Example: a previous origin of (10, 5) and a
								// current one of (14, 5) shift the frame 4 units in x.
								offset.x = animInfo.mCurrentRect.origin.x - prevAnimInfo.mCurrentRect.origin.x;
								offset.y = animInfo.mCurrentRect.origin.y - prevAnimInfo.mCurrentRect.origin.y;
								f.origin.x += offset.x;
								f.origin.y += offset.y;
								renderElement.SetAnimFrame(f, false);
								mPrevFrameIndex = mCurrentFrameIndex;
							}
						}
					}
				}
				else
				{
					List<AnimationInfo> animationInfos = mAnimationFrames[(int)mCurrentFrameIndex];
					for(int i = 0; i < animationInfos.Count; ++i)
					{
						AnimationInfo animInfo = animationInfos[i];
						
						Layer layer = mLayers[animInfo.mZOrder];
						CRenderElement renderElement = layer.mElement;
						
						// A negative visibility value means this frame leaves the layer's
						// visibility as it was.
						if(animInfo.mIsVisible >= 0)
							layer.mIsVisible = (animInfo.mIsVisible > 0);
						
						// The element is looked up by tag again when the layer has none bound or
						// when the frame's record names a different tag.
						if(layer.mElement == null || (layer.mElement != null && layer.mElement.Tag != animInfo.mElementTag)) 
						{
							renderElement = mAnimationReceiver.ChildWithTag((int)animInfo.mElementTag, false);
							if (renderElement != null) 
							{
								renderElement.SetIsVisible(layer.mIsVisible);
								layer.mElement = renderElement;
							} 
							else 
							{
								layer.mElement = null;
							}
						} 
						else if(layer.mElement != null)
						{
							layer.mElement.SetIsVisible(layer.mIsVisible);
						}
					
						if (renderElement != null && layer.mIsVisible) 
						{
							if(animInfo.mAlpha >= 0)
								renderElement.SetAlpha(animInfo.mAlpha);
							if(!mUsesSkew)
								renderElement.SetRotationAngle(animInfo.mAngle);
							
							renderElement.SetZOrder(animInfo.mZOrder);
							
							CRect r = renderElement.GetOriginalFrame();
							// Replaces only the file name after the last '/' of the first graphics
							// path. Example: "anims/chef/arm_a.png" with "arm_b.png" becomes
							// "anims/chef/arm_b.png". A path with no '/' becomes just the new
							// name.
							if(animInfo.mGraphics.Length > 0)
							{
								List<string> graphics = renderElement.GetGraphics();
								if(graphics.Count > 0)
								{
									string path = graphics[0];
									if(!path.Contains(animInfo.mGraphics))
									{
										int res = path.LastIndexOf('/');
										string final = path.Substring(0, res + 1);
										final += animInfo.mGraphics;
										graphics.Clear();
										graphics.Add(final);
										renderElement.SetGraphics(graphics);
									}
								}
							}
							
							if(r.size.width >= 0 && r.size.height >= 0)
							{
								if(!mUsesSkew)
								{
									// The record's origin is the element's centre and its size is
									// the original size times the scale. Example: 100x50 at scale
									// (0.5, 2) centred on (200, 300) gives a 50x100 frame at (175,
									// 250).
									r.origin.x = animInfo.mCurrentRect.origin.x;
									r.origin.y = animInfo.mCurrentRect.origin.y;
									r.size.width = r.size.width*animInfo.mScaleX;
									r.size.height = r.size.height*animInfo.mScaleY;
									r.origin.x -= r.size.width/2.0f;
									r.origin.y -= r.size.height/2.0f;
									renderElement.SetAnimFrame(r, false);
								}
								else
								{
									bool isDirty = false;
									// An all-zero rect in the record leaves the frame untouched.
									// Otherwise the record's origin is taken as the centre and its
									// size as absolute.
									if(animInfo.mCurrentRect.origin.x != 0 || animInfo.mCurrentRect.origin.y != 0 ||
									   animInfo.mCurrentRect.size.width != 0 || animInfo.mCurrentRect.size.height != 0)
									{
										r = animInfo.mCurrentRect;
										r.origin.x -= r.size.width*0.5f;
										r.origin.y -= r.size.height*0.5f;
										// The frame is written and flagged only when it differs
										// beyond float precision, so unchanged elements are not
										// marked dirty.
										if(!CGeometry.FloatPrecisionEquals(r.size.width, renderElement.Frame.size.width) ||
										   !CGeometry.FloatPrecisionEquals(r.size.height, renderElement.Frame.size.height) ||
										   !CGeometry.FloatPrecisionEquals(r.origin.x, renderElement.Frame.origin.x) ||
										   !CGeometry.FloatPrecisionEquals(r.origin.y, renderElement.Frame.origin.y))
										{
											isDirty = true;
											renderElement.Frame = r;
											renderElement.mAnyChanges |= (Changes.Frame);
										}
									}

									if(renderElement.m_ScaleValue.x != animInfo.mScaleX ||
									   renderElement.m_ScaleValue.y != animInfo.mScaleY ||
									   renderElement.m_SkewValue.x != animInfo.mSkew0 ||
									   renderElement.m_SkewValue.y != animInfo.mSkew1)
									{
										renderElement.m_ScaleValue.x = animInfo.mScaleX;
										renderElement.m_ScaleValue.y = animInfo.mScaleY;
										renderElement.m_SkewValue.x = animInfo.mSkew0;
										renderElement.m_SkewValue.y = animInfo.mSkew1;
										renderElement.mAnyChanges |= Changes.Scale;
										renderElement.mAnyChanges |= (Changes.Skew);
										isDirty = true;
									}

									// SetIsDirty is called once, after both the frame and the
									// scale/skew checks, with mAnyChanges saying which parts
									// changed.
									if(isDirty)
									{
										renderElement.SetIsDirty(true);
										isDirty = false;
									}
								}
							}
						}
					}
				}
				mCurrentFrameIndex++;
			}
		}
		
		public override void UpdateAnimation(float delta)
		{
			if(!isPaused)
			{
				mDeltaAccumulator += delta;
				// Without NeedsCompleteAnimLoop the completion flag alternates on every call. With
				// it, the flag is cleared here and becomes true only when an internal loop wraps
				// or ResetElements runs, and is then cleared on the next call.
				if(mIsPlayLoopCompleted == false && mNeedsCompleteAnimLoop == false)
				{
					mIsPlayLoopCompleted = true;
				}
				else
				{
					mIsPlayLoopCompleted = false;
				}

				// time can sometimes be too big
				if(mDeltaAccumulator > mTotalTime)
					mDeltaAccumulator = mSliceTime;
				
				// The mFrameCount check stops this loop for an empty animation, where Update would
				// never advance the index.
				while(mDeltaAccumulator >= mSliceTime && mFrameCount > 0)
				{
					if(mLoopInternally)
					{
						if(mCurrentFrameIndex == mFrameCount)
						{
							mCurrentFrameIndex = 0;
							ResetElements();
						}

						// The frame at mLoopEndIndex itself is never shown while looping
						// internally. Example: with bounds 10 and 20, frames 10 to 19 play and
						// then playback returns to 10.
						if(mCurrentFrameIndex == mLoopEndIndex)
						{
							mCurrentFrameIndex = mLoopStartIndex;

							mIsPlayLoopCompleted = true;
						}
					}
					
					// Plain looping restarts only after the last frame has been applied. Without
					// mLoop the index stays at mFrameCount, so IsAnimationOver reports true.
					if(mCurrentFrameIndex == mFrameCount && mLoop)
					{
						mCurrentFrameIndex = 0;
						ResetElements();
					}

					Update(mSliceTime);
					mDeltaAccumulator -= mSliceTime;
				}
			}
		}
		
		/// <summary>
		/// Steps one frame regardless of pause state and elapsed time, wrapping to 0 without
		/// resetting elements. Subtracting a slice can make the accumulator negative, so
		/// UpdateAnimation then needs that much extra time before its next step.
		/// </summary>
		public void UpdateToNextFrame()
		{
			if(mCurrentFrameIndex == mFrameCount)
			{
				mCurrentFrameIndex = 0;
			}
			
			Update(mSliceTime);
			mDeltaAccumulator -= mSliceTime;
		}

		/// <summary>
		/// Matching is by substring, and an empty name does nothing. The flag lasts only while
		/// frame records carry a negative visibility, because Update overwrites it from any record
		/// with a visibility of 0 or more.
		/// </summary>
		public void HideLayer(string inName)
		{
			if(inName.Length > 0)
			{
				for (int i=0; i<mLayers.Count; ++i) {
					Layer layer = mLayers[i];
					if(layer != null && layer.mName.Length > 0 && layer.mName.Contains (inName)){
						layer.mIsVisible = false;
					}
				}
			}
		}

		public void ShowLayer(string inName)
		{
			if(inName.Length > 0)
			{
				for (int i=0; i<mLayers.Count; ++i) {
					Layer layer = mLayers[i];
					if(layer != null && layer.mName.Length > 0 && layer.mName.Contains (inName))
					{
						layer.mIsVisible = true;
					}
				}
			}
		}

		/// <summary>
		/// Adds the key or overwrites its value, so a repeated key never throws.
		/// </summary>
		void AddToDictionary(Dictionary<string, uint> dictionary, string key, uint value)
		{
			if(dictionary.ContainsKey (key))
			{
				dictionary[key] = value;
			}
			else
			{
				dictionary.Add (key, value);
			}
		}
		
	}
}

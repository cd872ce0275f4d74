/*
 * Drives the tile map scene's camera and the game's timed updates. The pan entry points SlideBy,
 * PanContentsBy, MoveToCoord/MoveToPoint and the follow target fill mDistance and mFinalOrigin and
 * call StartAnimation. UpdatePaning, while NeedsUpdatePaning reports true, eases the content frame
 * toward mFinalOrigin through UpdateAnimationAtTime until EndAnimation clears the flags and runs
 * the pan-end selector once. CAnimationManager.PlayAllAnims is switched off for long pans and back
 * on near their end. UpdateScene throttles the per-frame and once-a-second manager updates, and
 * ObjectSelectedOfType picks the rearrange type that StoreGameObject later dispatches on.
 */
using System;
using System.Collections.Generic;
using Neuron;
using UnityEngine;
using StarChef;

namespace StarChef
{
	public partial class SCTileMapScene : MonoBehaviour
	{
		/// <summary>
		/// Turns a drag or fling into a clamped pan target in mFinalOrigin. The distance from the
		/// initial touch is measured in content units and then stretched by the fling speed. The
		/// camera position it implies is clamped so the panable view stays inside mBoundingRect.
		/// That position is then converted back into content-frame space about the anchor point,
		/// the inverse of the conversion UpdateAnimationAtTime uses to place the camera.
		/// </summary>
		public void CheckContainerVisibility(CPoint inTouchPoint)
		{
			double currTime = SCGameTimeManager.Instance().GetCurrentTime();
			double timeDelta = currTime - mPreviousTouchTime;
			CRect panableRect = GetPanableViewRect();
			
			// Speed is only sampled when more than 0.02 s have passed since mPreviousTouchTime.
			// Otherwise the mDistance and mPrevVelocity left from earlier are used as they are.
			if(timeDelta > 0.02f)
			{
				// The touch point is made relative to the camera, and the offset from
				// mInitialTouchPt is divided by the scale factor and the zoom, so it is in
				// unscaled content units.
				CPoint calcPoint = inTouchPoint;
				calcPoint.x -= mMainCamera.localPosition.x;
				calcPoint.y -= mMainCamera.localPosition.y;
				
				mDistance.x = ( -mInitialTouchPt.x + calcPoint.x) / mScaleFactor / mScreenZoomVal;
				mDistance.y = (-mInitialTouchPt.y + calcPoint.y) / mScaleFactor / mScreenZoomVal;

				float newVelocity = (float)Mathf.Sqrt((mDistance.x * mDistance.x) + (mDistance.y * mDistance.y));
				
				// Speed is length over time, later scaled back up by mScaleFactor. For example, a
				// 16-unit drag over 0.05 s gives 320 before scaling.
				mPrevVelocity = newVelocity / (float)timeDelta;
				mPrevVelocity *= mScaleFactor;
				mIsMoving = true;
			}
		
			// The fling stretch factor is (speed / panable size) + 1. For example, with speed 320
			// and a panable width of 640 the factor is 1.5, so a 100-unit drag becomes 150. With
			// speed 0 the distance is unchanged.
			mDistance.x = mDistance.x * ((mPrevVelocity / panableRect.size.width) + 1);
			mDistance.y = mDistance.y * ((mPrevVelocity / panableRect.size.height) + 1);

			Vector3 parentContainerScale = renderElement.mContainerTransform.transform.lossyScale;
			
			// The target is the camera position moved opposite to the drag, so content follows the
			// finger.
			Vector3 translate = new Vector3(-mDistance.x * parentContainerScale.x, -mDistance.y * parentContainerScale.x, 0);
			
			Vector3 camPt = mMainCamera.localPosition;
			
			translate += camPt;
			
			float width      = panableRect.size.width;
			float height     = panableRect.size.height;
			
			Rect boundingRect  = new Rect(0, 0, 0, 0);
			
			boundingRect.xMin = mBoundingRect.origin.x * parentContainerScale.x;
			boundingRect.yMin = mBoundingRect.origin.y * parentContainerScale.x;
			
			// The maximum is reduced by the view size so that the right and top edges of the view,
			// not just its origin, stay inside the bounds. For example, bounds 0..2000 at scale 1
			// with a view 640 wide allow x from 0 to 1360, and a target of 1500 is clamped to
			// 1360.
			boundingRect.xMax = ((mBoundingRect.origin.x + mBoundingRect.size.width) * parentContainerScale.x) - width;
			boundingRect.yMax = ((mBoundingRect.origin.y + mBoundingRect.size.height) * parentContainerScale.x) - height;
			
			if(boundingRect.xMin > translate.x)
			{
				translate.x = boundingRect.xMin;
			}
			else if(boundingRect.xMax < translate.x)
			{
				translate.x = boundingRect.xMax;
			}
			if(boundingRect.yMin > translate.y)
			{
				translate.y = boundingRect.yMin;
			}
			else if(boundingRect.yMax < translate.y)
			{
				translate.y = boundingRect.yMax;
			}
			
			// The camera offset is flipped into a content origin. Then, about the anchor point, it
			// is divided by the container's lossy scale to undo the scaling applied above.
			translate *= -1;
		
			Vector3 anchorPoint = Vector3.zero;
			
			anchorPoint.x = renderElement.m_AnchorPoint.x;
			anchorPoint.y = renderElement.m_AnchorPoint.y;
			
			translate -= anchorPoint;
			
			translate.x = translate.x / parentContainerScale.x;
			translate.y = translate.y / parentContainerScale.y;
			
			translate += anchorPoint;
			
			mFinalOrigin.x = translate.x;
			mFinalOrigin.y = translate.y;
		}

		/// <summary>
		/// Pans by a fixed offset as if the touch had moved by (inX, inY). Velocity is reset to 0
		/// and the touch time is set to now. As a result, CheckContainerVisibility normally skips
		/// its speed sampling and applies no fling stretch, unless the clock advances more than
		/// 0.02 s between the two reads.
		/// </summary>
		public void SlideBy(int inX, int inY)
		{
			mPrevVelocity = 0; 
			mPreviousTouchTime = SCGameTimeManager.Instance().GetCurrentTime();
			mPreviousPos = renderElement.GetTouchRect().origin;
			
			// Builds a synthetic touch point: the render element's current touch origin shifted by
			// the offset.
			CPoint inTouchPoint = CGeometry.CPointMake((float)(mPreviousPos.x + inX), (float)(mPreviousPos.y + inY));
			CRect itemRect = renderElement.GetFrame();
			
            itemRect.origin.x += inX;
            itemRect.origin.y += inY;
			
			CPoint translate = new CPoint(0, 0);
			// The camera moves by the difference between the shifted frame origin and m_Frame's
			// origin, applied immediately with UpdateCamPos, before the eased target is computed.
			translate.x = -renderElement.m_Frame.origin.x + itemRect.origin.x;
			translate.y = -renderElement.m_Frame.origin.y + itemRect.origin.y;
			
			UpdateCamPos(translate, false);                     
			CheckContainerVisibility(inTouchPoint);
			
			StartAnimation();
		}
				
		/// <summary>
		/// Pans to a position given as percentages of the content's travel on each axis and stores
		/// inSelector to run when the pan ends. mDistance is set from the percentages, but
		/// mFinalOrigin is not touched here. mDistance only feeds StartAnimation's distance check,
		/// and the easing target stays whatever mFinalOrigin already holds.
		/// </summary>
		public void PanContentsBy( float inXPercent, float inYPercent, CSelectorWithParam inSelector)
		{
			mPanEndSelector = inSelector;

	        CRect frameRect = renderElement.GetFrame();
			CRect panableRect = GetPanableViewRect();
			
			mDistance.y = 0f;
			mDistance.x = 0f;

            float xDist = (frameRect.origin.x + frameRect.size.width) - (panableRect.origin.x + panableRect.size.width);
            float yDist = frameRect.origin.x;
            // Linear blend: xDist weighted by inXPercent and the frame origin weighted by the
            // rest. At 100 the result is the full xDist (content right edge minus view right
            // edge). At 0 it is the origin term alone.
            float xPoint = (xDist * (inXPercent / 100f)) + (yDist * ((100f - inXPercent) / 100f));
            mDistance.x = (-xPoint);
			
            float xDist1 = (frameRect.origin.y + frameRect.size.height) - (panableRect.origin.y + panableRect.size.height);
            float yDist1 = frameRect.origin.y;
            // Same blend for y. For example, at 50 percent with xDist1 = 200 and yDist1 = -100,
            // the result is 100 - 50 = 50, so mDistance.y becomes -50.
            float xPoint1 = (xDist1 * (inYPercent / 100f)) + (yDist1 * ((100f - inYPercent) / 100f));
			mDistance.y = (-xPoint1);
			
			mIsAnimating = true;
			
			StartAnimation();
		}
		
		/// <summary>
		/// Sets or clears the element the camera keeps centred on through UpdatePaning. An ID of 0
		/// clears it. A non-zero ID with no matching game object leaves the previous follow element
		/// in place.
		/// </summary>
		public void SetFollowObjectWithID(uint inObjectID)
		{
			if(inObjectID != 0)
			{
				SCGameObject gameObject = SCGameObjectManager.Instance.GetGameObjectFromId(inObjectID);
				if(gameObject != null)
				{
					mFollowElement = gameObject.GetRenderElementRef();
				}
			}
			else
			{
				mFollowElement = null;
			}
		}
		
		/// <summary>
		/// Centres the view on a map coordinate. Requests whose squared distance from the last
		/// target is 60 or less (about 7.7 units) are ignored unless a selector is given. This
		/// keeps the per-frame follow calls from restarting the pan for small movements. An ignored
		/// call also drops its selector.
		/// </summary>
		public void MoveToCoord( CPoint inCoord, CSelectorWithParam inSelector, bool isGradually)
		{
			Vector3 newMapCoord = new Vector3(inCoord.x, inCoord.y, 0);
			Vector3 prevMapCoord = new Vector3(mPrevMoveCoord.x, mPrevMoveCoord.y, 0);
			
			float deltaCoord = Vector3.SqrMagnitude(prevMapCoord - newMapCoord);
			if(deltaCoord > (20 * 3) || inSelector != null)
			{
				mPrevMoveCoord = inCoord;
				
	            CRect itemRect = renderElement.GetFrame();
                CRect panableRect = GetPanableViewRect();

                mPanEndSelector = inSelector;
                mDistance.y = 0f;
                mDistance.x = 0f;

                CPoint centerPoint = new CPoint(0f, 0f);
                // The centre is half of the view's far corner (origin plus size), not origin plus
                // half the size. The two agree when the panable rect starts at zero.
                centerPoint.x = (panableRect.origin.x + panableRect.size.width) / 2f;
                centerPoint.y = (panableRect.origin.y + panableRect.size.height) / 2f;

                // mFinalOrigin ends up as centre minus coordinate. For example, with frame x -50,
                // coordinate 500 and centre 320, xDist = 50 - 500 + 320 = -130, so mFinalOrigin.x
                // = -180, placing x 500 at the view centre.
                float xDist = ((-itemRect.origin.x) + (-inCoord.x)) + centerPoint.x;
                float yTry1Dist = (-itemRect.origin.y) + (-inCoord.y);
                float apparentYDist = yTry1Dist + centerPoint.y;

                mDistance.x = xDist;
                mDistance.y = apparentYDist;

                mFinalOrigin.x = itemRect.origin.x + mDistance.x;
                mFinalOrigin.y = itemRect.origin.y + mDistance.y;
                
                CanRender(true, false);
                mIsAnimating = true;

                StartAnimation(isGradually);
			}
		}
		
		public void MoveToPoint(CPoint inPointInMap)
		{
			MoveToPoint(inPointInMap, null);
		}
		
		public void MoveToPoint(CPoint inPointInMap, CSelectorWithParam inSelector)
		{
			MoveToPoint(inPointInMap, inSelector, false);
		}
		
		/// <summary>
		/// Converts a tile coordinate to a map position through mTileMapInfo and pans there. With
		/// no tile map info nothing happens, and the selector is never called.
		/// </summary>
		public void MoveToPoint(CPoint inPointInMap, CSelectorWithParam inSelector, bool isGradually)
		{
            if (mTileMapInfo != null)
            {
                CPoint mapCoord = mTileMapInfo.PositionForTileCoord(inPointInMap);
                MoveToCoord(mapCoord, inSelector, isGradually);
            }
		}
		
		/// <summary>
		/// Advances the pan one step by moving the content frame a fixed fraction of the remaining
		/// gap to mFinalOrigin. The step does not depend on elapsed. It then places the camera from
		/// the new origin, and ends the pan once both step components fall below 0.5.
		/// </summary>
		public void UpdateAnimationAtTime(float elapsed)
		{
			float speed1 = 0.5f;
            float speed2 = 0.4f;
			CRect itemRect = renderElement.GetFrame();
			
            if (mIsGradually == true)
            {
				// Gradual pans use 0.8 while a drag is moving, so only 20 percent of the gap is
				// covered per call, instead of 50 percent with the default 0.5.
				speed1 = 0.8f;
                speed2 = kMidZoomValue;
            }

            float diff = mFinalOrigin.x - itemRect.origin.x;
            // The step is diff * (1 - speed). For example, a 100-unit gap while moving with speed
            // 0.5 gives steps of 50, 25, 12.5 and so on. Once the gap is 1 or less, the step is
            // the whole gap, so the frame lands exactly on the target.
            mRunDelta.x = Mathf.Abs(diff) > 1f ? (mIsMoving ? (diff - (diff * speed1)) : (diff - (diff * speed2))) : diff;
		    itemRect.origin.x += mRunDelta.x;

            float diff1 = mFinalOrigin.y - itemRect.origin.y;
            mRunDelta.y = Mathf.Abs(diff1) > 1f ? (mIsMoving ? (diff1 - (diff1 * speed1)) : (diff1 - (diff1 * speed2))) : diff1;
        
			itemRect.origin.y += mRunDelta.y;
			
			CPoint translate = new CPoint(0, 0);
			
			Vector3 translateV = new Vector3(itemRect.origin.x, itemRect.origin.y, 0);
			
			Vector3 anchorPoint = Vector3.zero;
			
			anchorPoint.x = renderElement.m_AnchorPoint.x;
			anchorPoint.y = renderElement.m_AnchorPoint.y;
			
			// Scales the content origin by the container's lossy scale about the anchor point,
			// negates it into a camera position, then subtracts the current camera position.
			// UpdateCamPos therefore receives the offset to apply.
			translateV -= anchorPoint;
			
			Vector3 parentContainerScale = renderElement.mContainerTransform.transform.lossyScale;
		
			translateV.x = translateV.x * parentContainerScale.x;
			translateV.y = translateV.y * parentContainerScale.y;
			
			translateV += anchorPoint;
			
			translateV = -translateV;
			
			translateV -= mMainCamera.localPosition;
			
			translate.x = translateV.x;
			translate.y = translateV.y;
			
			UpdateCamPos(translate, true);
			
			float distance = Mathf.Sqrt(mRunDelta.x * mRunDelta.x + mRunDelta.y * mRunDelta.y);
			
			// Paused animations resume once the step is shorter than 2 units, slightly before the
			// pan finishes.
			if(distance < 2)
            {
                CAnimationManager.PlayAllAnims = true;
            }
			
			// After the snap step, the next call has a zero step and lands here. Resetting
			// mPrevMoveCoord makes the next MoveToCoord compare against the origin rather than the
			// last target.
			if(Mathf.Abs(mRunDelta.x) < 0.5 && Mathf.Abs(mRunDelta.y) < 0.5)
			{
				mPrevMoveCoord = CGeometry.CPointZero;
				EndAnimation();
			}
		}

        /// <summary>
        /// Finishes a pan at most once: it returns at once if no pan is active. It clears the
        /// motion state, then runs the stored pan-end selector once and clears it.
        /// </summary>
        public void EndAnimation()
		{
			if(mIsAnimating != false)
			{
				mIsAnimating = false;
                mIsMoving = false;
                mDistance.y = 0f;
                mDistance.x = 0f;

				if(mPanEndSelector != null)
				{
					mPanEndSelector(this);
					mPanEndSelector = null;
				}
			}
		}
		
		public void StartAnimation()
		{
			StartAnimation(false);
		}
		
		/// <summary>
		/// Arms a pan: records the gradual mode and clears the running step. mIsAnimating is set
		/// last so UpdatePaning starts stepping on its next call.
		/// </summary>
		public void StartAnimation(bool isGradually)
		{
            mIsGradually = isGradually;
			mMoveDeltaTime = 0f;
            mRunDelta.y = 0f;
            mRunDelta.x = 0f;

			float distance = Mathf.Sqrt(mDistance.x * mDistance.x + mDistance.y * mDistance.y);
			
			// All animations are paused only for pans longer than 2 units when no element is being
			// followed, the menu bar is neither animating nor visible, and rendering is allowed.
			// UpdateAnimationAtTime or the zoom steps turn them back on.
			if( distance > 2 && mFollowElement == null && !SCUserInterfaceManager.Instance().GetUserInterfaceScene().IsMenuBarAnimating() 
				&& !SCUserInterfaceManager.Instance().GetUserInterfaceScene().IsMenuBarVisible() && mCanRender)
			{
			    CAnimationManager.PlayAllAnims = false;
			}

            mIsAnimating = true;
		}
		
	    public bool NeedsUpdatePaning()
		{
	        return (mIsAnimating || (mFollowElement != null));
	    }

	    /// <summary>
	    /// Steps any active pan first, then re-targets the follow element's origin as a gradual pan
	    /// with no selector. Small follow movements fall under MoveToCoord's distance threshold and
	    /// are skipped.
	    /// </summary>
	    public void UpdatePaning(float inDelta)
	    {
	        if (mIsAnimating)
	        {
                UpdateAnimationAtTime(inDelta);
	        }
			if (mFollowElement != null)
			{
				MoveToCoord(mFollowElement.GetFrame().origin, null, true);
			}
	    }

		/// <summary>
		/// After a pinch ends, eases the zoom back toward its limits. It also runs any directional
		/// zoom by a fixed factor per call.
		/// </summary>
		public void UpdateZoomAniamtion(float inDeleta)
		{
			if((mScreenZoomVal - Mathf.Epsilon) > (mMidZoomValue + Mathf.Epsilon) && mZoomPinchEnded)
			{
				// Above mid zoom, the scale factor is 1 - sin(excess * 0.4). For example, an
				// excess of 0.5 gives 1 - sin(0.2), about 0.80, so larger overshoots shrink faster
				// and the factor nears 1 as the zoom reaches mid.
				float easeOutVal = 1 - Mathf.Sin((mScreenZoomVal - mMidZoomValue) * 0.4f);
				if(easeOutVal != 1)
				{
					ScaleToVal(easeOutVal);
				}
			}
			else if((mScreenZoomVal + Mathf.Epsilon) < (mMinZoomValue - Mathf.Epsilon) && mZoomPinchEnded)
			{
				// Below the minimum, the factor is 1 + sin(shortfall * kMaxZoomValueIPhone), so
				// the zoom grows back toward the minimum.
				float easeInVal = 1 + Mathf.Sin((mMinZoomValue - mScreenZoomVal) * kMaxZoomValueIPhone);
				if(easeInVal != 1)
				{
					ScaleToVal(easeInVal);
				}
			}

			if(mZoomDirection == SCSCeneZoomDirection.eSCSCeneZoomDirectionIn && mScreenZoomVal < mMidZoomValue)
			{
				// Zooming in multiplies by 1 + speed/100 per call. For example, a speed of 5 gives
				// 1.05. When the product of mScreenZoomVal and the factor reaches mid zoom, the
				// direction is cleared and animations resume.
				float zoomVal = 1 + mScreenZoomSpeed / 100f;				
				ScaleToVal(zoomVal);
				
				float zoomValue = mScreenZoomVal * zoomVal;
				if(zoomValue >= mMidZoomValue)
				{
					mZoomDirection = SCSCeneZoomDirection.eSCSCeneZoomDirectionNone;
					CAnimationManager.PlayAllAnims = true;
				}
			}
			
			if(mZoomDirection == SCSCeneZoomDirection.eSCSCeneZoomDirectionOut && mScreenZoomVal > mMinZoomValue)
			{
				// Zooming out mirrors zooming in with 1 - speed/100 until the product reaches the
				// minimum zoom.
				float zoomVal = 1 - mScreenZoomSpeed/100;
				
				ScaleToVal(zoomVal);
				
				float zoomValue = mScreenZoomVal * zoomVal;
				if(zoomValue <= mMinZoomValue)
				{
					mZoomDirection = SCSCeneZoomDirection.eSCSCeneZoomDirectionNone;
					CAnimationManager.PlayAllAnims = true;
				}
			}
		}
		
	    /// <summary>
	    /// Runs all game-side updates once loading is complete. Zoom easing runs each call with
	    /// frame deltas under 1 s. Everything else is batched: time builds up in mDragUpdateAccum
	    /// and the managers receive the whole accumulated time at once.
	    /// </summary>
	    public void UpdateScene(double inVal)
	    {
			if(mIsGameLoadingCompleted)
			{
                float inDelta = (float)inVal;
				if(inDelta < 1)
				{
					UpdateZoomAniamtion(inDelta);
				}

                mDragUpdateAccum += inDelta;
                // mDontUpdate 1 skips all updates. 0 waits for 0.15 s of accumulated time unless
                // new segmented animations exist. Any other value updates on every call.
                if(mDontUpdate == 1){ //IS BEING DRAGGED
                    return;
                }else if(mDontUpdate == 0 && mDragUpdateAccum < 0.15f && !CAnimationManager.mHasNewSegmentedAnims){
                    //NOT FORCED TO UPDATE AND ACCUMULATION IS LESS THAN 0.15
                    return;
                }
                inDelta = mDragUpdateAccum;
                mDragUpdateAccum = 0;

                // Per-tick updates run in this order: objects, back yard and restaurant first,
                // then waiters, tutorial, delayed messages and user state.
                SCGameObjectManager.Instance.UpdateGameObjects(inDelta);
				SCBackYardManager.Instance.UpdateBackYard(inDelta);
				SCRestaurentManager.Instance.UpdateRestaurent(inDelta);

				SCWaiterManager.Instance.UpdateTablesToAttend();
				
				CheckAndShowTutorialForLevel();
						
                SCMessageDispatcher.Instance().DispatchDelayedMessages(inDelta);

				SCUserStateManager.Instance.UpdateUserState(inDelta);

		   		// The slower tick runs once more than 1 s has accumulated and passes that full
		   		// span to each manager. For example, with 0.15 s batches it fires on the seventh
		   		// batch, at 1.05 s.
		   		mTerrainUpdateAccum +=  inDelta;
				if(mTerrainUpdateAccum > 1)
				{
                    inDelta = mTerrainUpdateAccum;
					SCUserOrderDeliveryOfferInfo info = SCUserDetailsManager.Instance.GetOrderDeliveryOfferInfo();
                    // mOfferActive remembers the previous state. Only the change from active to
                    // inactive hides the call booth and resets the dialog flag, and it does so
                    // once.
                    if (info.IsOfferActive())
                    {
                        mOfferActive = true;
                    }
                    else if (mOfferActive) 
					{
						UpdateCallBooth(false); //Offer has been automatically converted in an order and we need to hide the call booth.
                        info.SetDialogShown(false);
						mOfferActive = false;
					}
                    
					mTerrainUpdateAccum = 0;
			        SCTerrainUnlockManager.Instance.UpdateTerrainToUnlock(); 
					SCUserDetailsManager.Instance.UpdateUserDetails(inDelta);
					SCBotInfoManager.Instance.UpdateBotInfo();
					SCTrafficManager.Instance.UpdateTraffic(inDelta);
					SCChefStoreManager.Instance.UpdateItems(inDelta);
					SCHelpRequestManager.Instance.UpdateItems(inDelta);
					
					if(SCGameVariablesConfigManager.Instance().IsRestaurantLikeEnabled())
					{
						SCRestaurantLikeManager.Instance.Update(inDelta);
					}
					
					if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
					{
						SCOrderNowManager.Instance.UpdateOrderNowDetails();
					}

					//Special Events updates
					SCCateringOrderManager.Instance.UpdateCateringOrders(inDelta);
					SCPoolPartyManager.Instance.Update(inDelta);
					SCParkingLotManager.Instance.Update(inDelta);
				
					// Achievements accumulate the slow-tick spans, so they update after about
					// three slow ticks. For example, three 1.05 s ticks give 3.15 s.
					mAchievementDeltaAccum += inDelta;
					
					if(mAchievementDeltaAccum >= 3)
					{
						mAchievementDeltaAccum = 0;
						UpdateAchievements();
					}
				}				
			}
		}

        /// <summary>
        /// Shows the level tutorial once it is pending and allowed. While any dialog is shown or
        /// queued, it schedules itself again after 3 s. Otherwise it clears mShowTutorial, whether
        /// or not the player is in their own scene and the tutorial was shown.
        /// </summary>
        public void CheckAndShowTutorialForLevel()
        {
            if (mShowTutorial == true && mCanContinueWithTutorial == true)
            {
                if (SCDialogManager.Instance.IsShowingOrQueuedAnyDialog())
                {
                    renderElement.PerformSelectorAfterDelay(CheckAndShowTutorialForLevel, 3.0f);
                }
                else
                {
                    if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
                    {
                        SCTutorialManager.Instance().GetTutorialHandler().ShowTutorialForLevel();
                    }
                    mShowTutorial = false;
                }
            }
        }

		/// <summary>
		/// Always tells the UI about the selection. In rearrange mode it also classifies the entity
		/// into mRearrangeType, which StoreGameObject uses later.
		/// </summary>
		public void ObjectSelectedOfType(SCGameEntity inGameEntity)
		{
			SCUserInterfaceManager.Instance().InformGameObjectSelected(inGameEntity);
			
			if(mTMMode == SCTileMapMode.eTMModeRearrange)
			{
				uint entityType = (uint)inGameEntity.GetEntityType();
				uint entitySubType = inGameEntity.GetEntitySubType();
				
				// The specific decorative subtypes are tested before the generic decorative
				// branch, so they must stay above it. Top, middle and full wall decor all map to
				// the same wall-decorative type.
				if(entityType == (int)SCGameEntityTypes.eSCGameEntityTypeDecorative && (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeSpecialWall || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialWall || 
					entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall))
				{
					mRearrangeType = SCTMModeRearrangeType.eTMRearrangeSpecialWall;
				}
				else if (entityType == (int)SCGameEntityTypes.eSCGameEntityTypeDecorative && (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialFloor || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor))
				{
					mRearrangeType = SCTMModeRearrangeType.eTMRearrangeSpecialFloor;
				}
				else if (entityType == (int)SCGameEntityTypes.eSCGameEntityTypeDecorative && (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallDecorTop || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWallDecorTop || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorTop))
				{
					mRearrangeType = SCTMModeRearrangeType.eTMRearrangeWallDecorative;
				}
				else if (entityType == (int)SCGameEntityTypes.eSCGameEntityTypeDecorative && (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallDecorMiddle || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWallDecorMiddle || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorMiddle))
				{
					mRearrangeType = SCTMModeRearrangeType.eTMRearrangeWallDecorative;
				}
				else if (entityType == (int)SCGameEntityTypes.eSCGameEntityTypeDecorative && (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallDecorFull || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallKitchenDecorFull || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorFull))
				{
					mRearrangeType = SCTMModeRearrangeType.eTMRearrangeWallDecorative;
				}
				else if (entityType == (int)SCGameEntityTypes.eSCGameEntityTypeDecorative && (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypePillar || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenPillar || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenPillar))
				{
					mRearrangeType = SCTMModeRearrangeType.eTMRearrangePillar;
				}
				else if (entityType == (int)SCGameEntityTypes.eSCGameEntityTypeFarmItems && entitySubType == (uint)SCFarmItemSubTypes.eSCFarmItemTypeSoil)
				{
					mRearrangeType = SCTMModeRearrangeType.eTMRearrangeSoil;
				}
				else if (entityType == (int)SCGameEntityTypes.eSCGameEntityTypeFarmItems && (entitySubType == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropTree || entitySubType == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropBig))
				{
					mRearrangeType = SCTMModeRearrangeType.eTMRearrangeTree;
				}
				else if (entityType == (int)SCGameEntityTypes.eSCGameEntityTypeFarmItems && (entitySubType == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropDwarf || entitySubType == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropMedium))
				{
					mRearrangeType = SCTMModeRearrangeType.eTMRearrangeSeed;
				}
				else if (entityType == (int)SCGameEntityTypes.eSCGameEntityTypeAppliance)
				{
					mRearrangeType = SCTMModeRearrangeType.eTMRearrangeStation;
				}
				else if (entityType == (int)SCGameEntityTypes.eSCGameEntityTypeDecorative)
				{
					mRearrangeType = SCTMModeRearrangeType.eTMRearrangeDecorative;
				}
				else if (entityType == (int)SCGameEntityTypes.eSCGameEntityTypeStorage)
				{
					mRearrangeType = SCTMModeRearrangeType.eTMRearrangeStorage;
				}
			}
		}
		
		public void FlipGameObject()
		{
			SCGameObjectManager.Instance.FlipGameObject();
		}
		
		/// <summary>
		/// Sends the current object to storage along a route chosen by mode and type. Wall
		/// decoratives and pillars use PlaceWallDecorativeToStore and reset the current object if
		/// it returns false. Special walls and floors go through their own managers. Combinations
		/// not listed do nothing.
		/// </summary>
		public void StoreGameObject()
		{
			if(mTMMode == SCTileMapMode.eTMModeAddNew && mNewObjectType == SCTMModeAddNewType.eTMAddNewWallDecorative)
			{
				bool result = SCGameObjectManager.Instance.PlaceWallDecorativeToStore();
				if(result == false)
				{
					SCGameObjectManager.Instance.ResetCurrentObject();
				}
			}
			else if(mTMMode == SCTileMapMode.eTMModeAddNew && (mNewObjectType == SCTMModeAddNewType.eTMAddNewKitchenWallDecorative || mNewObjectType == SCTMModeAddNewType.eTMAddNewGardenWallDecorative))
			{
				bool result = SCGameObjectManager.Instance.PlaceWallDecorativeToStore();
				if(result == false)
				{
					SCGameObjectManager.Instance.ResetCurrentObject();
				}
			}
			else if(mTMMode == SCTileMapMode.eTMModeRearrange && (mRearrangeType == SCTMModeRearrangeType.eTMRearrangeWallDecorative || mRearrangeType == SCTMModeRearrangeType.eTMRearrangePillar))
			{
				bool result = SCGameObjectManager.Instance.PlaceWallDecorativeToStore();
				if(result == false)
				{
					SCGameObjectManager.Instance.ResetCurrentObject();
				}
			}
			else if(mTMMode == SCTileMapMode.eTMModeAddNew && (mNewObjectType == SCTMModeAddNewType.eTMAddNewSpecialWall || mNewObjectType == SCTMModeAddNewType.eTMAddNewSpecialFloor))
			{
				SCGameObjectManager.Instance.PlaceObjectInStore();
			}
			
			else if(mTMMode == SCTileMapMode.eTMModeRearrange && mRearrangeType == SCTMModeRearrangeType.eTMRearrangeSpecialWall)
			{
				SCWallManager.Instance.RearrangeModeStoreSpecialWall();
			}
			else if(mTMMode == SCTileMapMode.eTMModeRearrange && mRearrangeType == SCTMModeRearrangeType.eTMRearrangeSpecialFloor)
			{
				SCFloorManager.Instance.RearrangeModeStoreSpecialFloor();
			}
            else if (mTMMode == SCTileMapMode.eTMModeRearrange && mRearrangeType == SCTMModeRearrangeType.eTMRearrangeDecorative)
			{
				// The floor decorative is stored and the current object is then reset, with no
				// result check.
				SCGameObjectManager.Instance.StoreFloorDecorative();
				SCGameObjectManager.Instance.ResetCurrentObject();
			}
		}
		
		public SCGameEntity GetSelectedGameEntity()
		{
			return mSelectedGameEntity;
		}
		
		public void SetSelectedGameEntity(SCGameEntity inEntity)
		{
			mSelectedGameEntity = inEntity;
		}
		
		/// <summary>
		/// Makes sure a refrigerator exists. Only when no refrigerator game object is found is the
		/// first refrigerator entity placed at its storage location. If no such entity is defined,
		/// nothing is placed.
		/// </summary>
		public void SetupStorages()
		{
		    List<SCGameObject> objectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeStorage, (uint)SCStorageSubTypes.eSCStorageTypeRefrigerator, false);
			bool entityAdded = false;
            if (objectList.Count > 0) 
            {
                entityAdded = true;
            }
            
			if(entityAdded == false)
            {
				List<SCGameEntity> gameEntityList = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeStorage, (int)SCStorageSubTypes.eSCStorageTypeRefrigerator);
				if(gameEntityList.Count > 0)
				{
					SCGameEntity gameEntity = gameEntityList[0];
					CPoint objectPosition = GetStorageObjectPlacementLocation(gameEntity);
					
					SCGameObject newObject = SCGameObjectManager.Instance.GetNewTiledGameObject(objectPosition, gameEntity.GetEntityType(), gameEntity.GetEntityID(), 0, SCGameObjectStates.eSCGameObjectStateZero, false);
					SCGameObjectManager.Instance.PlaceGameObject(newObject, false);
				}
			}
		}
		
	    public void AddRestaurantSeperator()
		{
	        CPoint tileCoordMin = CGeometry.CPointMake(0, 0);
	        CPoint tileCoordMax = CGeometry.CPointMake(0, 0);

            // For group 0 the second returned point is added to the first, so it is treated as an
            // extent. For example, a min of (10,10) and a value of (5,6) give a max of (15,16).
            SCTerrainUnlockManager.Instance.GetTileCoordMinAndMaxForTerrainGroupID(0, out tileCoordMin, out tileCoordMax);

	        tileCoordMax.x = tileCoordMin.x + tileCoordMax.x;
	        tileCoordMax.y = tileCoordMin.y + tileCoordMax.y;
            List<CPoint> seperatorList = GetRestaurantSeperatorList(tileCoordMin, tileCoordMax);

            List<SCGameEntity> debrisEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeTerrain, (int)SCTerrainSubTypes.eSCTerrainTypeRestaurantSeperator);
			
            if (debrisEntity.Count > 0) 
            {
				// One separator object is created per listed tile from the first separator terrain
				// entity and released at once. Nothing is created when no separator entity exists.
				foreach(CPoint tileCoord in seperatorList)
				{
	                SCGameObject seperatorObject = SCGameObjectManager.Instance.GetNewTiledGameObject(tileCoord, SCGameEntityTypes.eSCGameEntityTypeTerrain, debrisEntity[0].GetEntityID(), 0, SCGameObjectStates.eSCGameObjectStateZero, false);
	                seperatorObject.Release();
	            }
	        }
	    }

        public void AddRestaurantSeperatorForTerrainID(int inTerrainID)
        {
            CPoint minTileCoord = CGeometry.CPointMake(0, 0);
            CPoint maxTileCoord = CGeometry.CPointMake(0, 0);

            // Here the second returned point is used directly as the max tile. Each separator is
            // also tagged with the terrain group at its own tile.
            SCTerrainUnlockManager.Instance.GetTileCoordMinAndMaxForTerrainGroupID(inTerrainID, out minTileCoord, out maxTileCoord);

            List<CPoint> seperatorList = GetRestaurantSeperatorList(minTileCoord, maxTileCoord);
            List<SCGameEntity> debrisEntity = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeTerrain, (int)SCTerrainSubTypes.eSCTerrainTypeRestaurantSeperator);

            if (debrisEntity.Count > 0)
			{
				foreach(CPoint tileCoord in seperatorList)
				{
	                SCGameObject seperatorObject = SCGameObjectManager.Instance.GetNewTiledGameObject(tileCoord, SCGameEntityTypes.eSCGameEntityTypeTerrain, debrisEntity[0].GetEntityID(), 0, SCGameObjectStates.eSCGameObjectStateZero, false);
					int terrainGroupID = SCTerrainUnlockManager.Instance.GetTerrainGroupID(seperatorObject.GetTilePosition());
	                seperatorObject.SetTerrainGroupID(terrainGroupID);
	                seperatorObject.Release();
	            }
	        }
	    }

		/// <summary>
		/// Lists tiles on the ring one tile outside the given rectangle that belong to a locked
		/// terrain group the player cannot unlock yet. A tile qualifies if its star requirement is
		/// positive and above the player's rating, or else if the player's level is below the
		/// required level.
		/// </summary>
		public List<CPoint> GetRestaurantSeperatorList(CPoint inMinPoint, CPoint inMaxPoint)
		{
			List<CPoint> seperatorList = new List<CPoint>();
			
            // The rectangle grows by one tile on each side. For example, min (2,3) and max (5,6)
            // give x from 1 to 6 and y from 2 to 7, so each of the four loops visits six tiles.
            int minPointX = (int)inMinPoint.x - 1;
            int maxPointX = (int)inMaxPoint.x + 1;
            int minPointY = (int)inMinPoint.y - 1;
            int maxPointY = (int)inMaxPoint.y + 1;

			for (int i = minPointX; i <= maxPointX; i++) 
            {
                CPoint tileCoord = CGeometry.CPointMake(i, minPointY);
				int terrainGroupID = SCTerrainUnlockManager.Instance.GetTerrainGroupID(tileCoord);

                // Group IDs of 0 or below are skipped.
                if(terrainGroupID > 0)	//Dont add on Boundaries
                {
                	bool isTerrainUnlocked = SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(terrainGroupID);
                	
					if(isTerrainUnlocked == false)
					{
                        int terrainUnlockStars = SCTerrainPlotConfigManager.Instance().GetUnlockStarValueForTerrainPlot(terrainGroupID);
                        if (terrainUnlockStars > 0 && SCUserDetailsManager.Instance.GetStarRating() < terrainUnlockStars) 
                        {
                            seperatorList.Add(tileCoord);
                        }
                        else if (SCUserDetailsManager.Instance.GetCurrentLevelNumber() < SCTerrainPlotConfigManager.Instance().GetUnlockLevelNumberForTerrainPlot(terrainGroupID))
                        {
                            seperatorList.Add(tileCoord);
                        }
                    }
                }
            }

            for (int i = minPointX; i <= maxPointX; i++) 
            {
                CPoint tileCoord = CGeometry.CPointMake(i, maxPointY);
                int terrainGroupID = SCTerrainUnlockManager.Instance.GetTerrainGroupID(tileCoord);
                
                if(terrainGroupID > 0)
                {
                	bool isTerrainUnlocked = SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(terrainGroupID);
                	
                    if (isTerrainUnlocked == false)
                    {
                        int terrainUnlockStars = SCTerrainPlotConfigManager.Instance().GetUnlockStarValueForTerrainPlot(terrainGroupID);
                        if (terrainUnlockStars > 0 && SCUserDetailsManager.Instance.GetStarRating() < terrainUnlockStars) 
                        {
                            seperatorList.Add(tileCoord);
                        }
                    	else if(SCUserDetailsManager.Instance.GetCurrentLevelNumber() < SCTerrainPlotConfigManager.Instance().GetUnlockLevelNumberForTerrainPlot(terrainGroupID))
                    	{
                            seperatorList.Add(tileCoord);
                        }
                    }
                }
            }


            // The column loops cover the corner tiles again, so a qualifying corner appears twice
            // in the list.
            for (int i = minPointY; i <= maxPointY; i++) 
            {
                CPoint tileCoord = CGeometry.CPointMake(minPointX, i);
                int terrainGroupID = SCTerrainUnlockManager.Instance.GetTerrainGroupID(tileCoord);

                if(terrainGroupID > 0) //Dont add boundaries.
                {
                	bool isTerrainUnlocked = SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(terrainGroupID);
					if(isTerrainUnlocked == false)
					{
                        int terrainUnlockStars = SCTerrainPlotConfigManager.Instance().GetUnlockStarValueForTerrainPlot(terrainGroupID);
                        if (terrainUnlockStars > 0 && SCUserDetailsManager.Instance.GetStarRating() < terrainUnlockStars) 
                        {
                            seperatorList.Add(tileCoord);
                        }
						else if(SCUserDetailsManager.Instance.GetCurrentLevelNumber() < SCTerrainPlotConfigManager.Instance().GetUnlockLevelNumberForTerrainPlot(terrainGroupID))
						{
                            seperatorList.Add(tileCoord);
                        }
                    }
                }
            }

            for (int i = minPointY; i <= maxPointY; i++) 
            {
                CPoint tileCoord = CGeometry.CPointMake(maxPointX, i);
                int terrainGroupID = SCTerrainUnlockManager.Instance.GetTerrainGroupID(tileCoord);

                if(terrainGroupID > 0) //Dont add boundaries.
                {
                	bool isTerrainUnlocked = SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(terrainGroupID);		
                
                    if (isTerrainUnlocked == false)
                    {
                        int terrainUnlockStars = SCTerrainPlotConfigManager.Instance().GetUnlockStarValueForTerrainPlot(terrainGroupID);
                        if (terrainUnlockStars > 0 && SCUserDetailsManager.Instance.GetStarRating() < terrainUnlockStars) 
                        {
                            seperatorList.Add(tileCoord);
                        }
						else if(SCUserDetailsManager.Instance.GetCurrentLevelNumber() < SCTerrainPlotConfigManager.Instance().GetUnlockLevelNumberForTerrainPlot(terrainGroupID))
						{
                            seperatorList.Add(tileCoord);
                        }
                    }
                }
            }
            
            return seperatorList;
		}
		
		public void ShowCollectible(int inCollectibleType, int inCollectibleState, uint inCollectibleToShow)
		{
			ShowCollectible(inCollectibleType, inCollectibleState, inCollectibleToShow, CGeometry.CPointZero);	
		}
		
		/// <summary>
		/// Spawns a collectible and sets its state and value. For state One it uses inPointToShow.
		/// Otherwise it picks a random point on the first path of the garden region (gift boxes) or
		/// the main entrance region. It then starts loading the gift-box interstitial ad.
		/// </summary>
		public void ShowCollectible(int inCollectibleType, int inCollectibleState, uint inCollectibleToShow, CPoint inPointToShow)
		{
            int regionID = 0;
            CPoint collectiblePoint = CGeometry.CPointZero;

            if (inCollectibleState == (int)SCGameObjectStates.eSCGameObjectStateOne)
            {
                collectiblePoint = inPointToShow;
            }
            else
            {
                if (inCollectibleType == (int)SCTerrainSubTypes.eSCTerrainTypeCollectibleGiftBox || inCollectibleType == (int)SCTerrainSubTypes.eSCTerrainTypeCollectibleMysteryGiftBox)
                {
                    regionID = (int)ECTrafficRegionNumber.eSCRegionNumberGarden;
                }
                else
                {
                    regionID = (int)ECTrafficRegionNumber.eSCRegionNumberMainEntrance;
                }
            
                SCTrafficRegion region = SCTrafficDetailsConfigManager.Instance.GetTrafficRegionDetails((uint)regionID);
                if (region != null)
                {
                    List<CPoint> pathForRegion = region.mRegionPaths[0];
                    // Random.value scaled by the path length and truncated picks the index. For
                    // example, 0.42 with 10 points gives index 4.
                    int giftLocation = (int)(UnityEngine.Random.value * pathForRegion.Count);
                    
                    CPoint pointToShow = pathForRegion[giftLocation];
                    // If the region is not found, the point stays at zero.
                    collectiblePoint = pointToShow;
                }
            }

            int userLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentUserLevelNumber();
			
			// Both branches build the object from the first terrain entity of inCollectibleType.
			// The Halloween branch is taken when the theme is active and the user level is not 5.
			if(SCGameVariablesConfigManager.Instance().GetIsHalloweenThemeActive() && userLevelNumber != 5) 
			{
				List<SCGameEntity> halloweenDebrisArray = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeTerrain, inCollectibleType);
				SCGameObject halloweenObject = SCGameObjectManager.Instance.GetNewTiledGameObject(collectiblePoint, halloweenDebrisArray[0].GetEntityType(), halloweenDebrisArray[0].GetEntityID(), 0, SCGameObjectStates.eSCGameObjectStateZero, false);

				if(halloweenObject != null)
				{
					halloweenObject.UpdateTaskAndCollectibleValue(inCollectibleState, (int)inCollectibleToShow);
					halloweenObject.Release();
				}
			}
			else
			{
				List<SCGameEntity> giftDebrisArray = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeTerrain, inCollectibleType);
				SCGameObject giftObject = SCGameObjectManager.Instance.GetNewTiledGameObject(collectiblePoint, giftDebrisArray[0].GetEntityType(), giftDebrisArray[0].GetEntityID(), 0, SCGameObjectStates.eSCGameObjectStateZero, false);

				if(giftObject != null)
				{
					giftObject.UpdateTaskAndCollectibleValue(inCollectibleState, (int)inCollectibleToShow);
					giftObject.Release();
				}
			}
			
			SCAdManager.Instance.LoadInterstiaialAd(SCInterstitialAdConfigId.eSCInterstitialAdConfigIdGiftBoxClaim);
        }
		
		public void CloseCurrentMode()
		{
		}
		
		/// <summary>
		/// Switches tile map mode in a fixed order: close the old mode, store the new mode and both
		/// subtypes, then open. Omitted subtypes reset to None.
		/// </summary>
		private void ChangeTMMode(SCTileMapMode inMode, SCTMModeAddNewType inAddNewType = SCTMModeAddNewType.eTMAddNone, SCTMModeRearrangeType inRearrangeType = SCTMModeRearrangeType.eTMRearrangeNone)
		{
			CloseCurrentMode();
			mTMMode = inMode;
			mNewObjectType = inAddNewType;
			mRearrangeType = inRearrangeType;
			OpenCurrentMode();
		}
		
		private void OpenCurrentMode()
		{
		}
		
	    /// <summary>
	    /// Setting the same state again does nothing. Otherwise the old state is removed before the
	    /// new one is stored and applied.
	    /// </summary>
	    public void ChangeGameState(SCTileMapGameState inState)
	    {
            if (mCurrentGameState != inState)
            {
                RemoveGameState(mCurrentGameState);

                mCurrentGameState = inState;

                UpdateGameState();
            }
        }
		
	    public void RemoveGameState(SCTileMapGameState inState)
	    {
	        switch (inState)
	        {
	            case SCTileMapGameState.eGameplayState:
	                break;
	            case SCTileMapGameState.eRedesignState:
					break;
				case SCTileMapGameState.eOtherRestaurantState:
				    break;
				default:
					break;
	        }
	    }

	    public void UpdateGameState()
	    {
			switch (mCurrentGameState)
			{
				case SCTileMapGameState.eGameplayState:
                    break;
				case SCTileMapGameState.eRedesignState:
					break;
				case SCTileMapGameState.eOtherRestaurantState:
					break;
				default:
					break;
			}
		}
	};
};

/*
 * Turns touch, pinch and scroll input on the tile map into panning, zooming and taps, and finds
 * free tiles and focus points for placing or showing map objects. touchesBegan records anchor
 * points, both in screen space and relative to the camera. touchesMoved turns motion past a small
 * threshold into a drag, which flows through SetCenterOfTheScene into UpdateCamPos to move the
 * camera and keep the render element's frame in step. touchesEnded either ends a drag with
 * StartAnimation or treats a short touch as a tap on a game object. Pinch and scroll input go
 * through ScaleToVal, which changes mScreenZoomVal only within its limits. The handlers share
 * mTouchPoint, mPrevTouchPt, mPreviousPos, mIsTouchMoved and mIsPinchStarted, so they depend on
 * arriving in begin, move, end order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace StarChef
{

    public partial class SCTileMapScene : MonoBehaviour
    {
        /// <summary>
        /// Farms the floor placement position.
        /// </summary>
        /// <returns>The floor placement position.</returns>
        public Neuron.CPoint GetFarmFloorPlacementPosition()
        {
            // Stays (0,0) and is returned as is when no farm floor entity exists or none of the
            // four candidates fits, so callers get the origin on failure.
            Neuron.CPoint layoutLocation = Neuron.CGeometry.CPointMake(0, 0);
            // Every candidate is an offset from mPlacablePrevTileCoord, the tile where the object
            // was last placed, and is not a search outward from the origin.
            Neuron.CPoint tryPos = mPlacablePrevTileCoord;
            SCTiledGameEntity tempFloorGameEntity = null;

            // The first existing farm floor entity serves only as a template; CanPlaceFarmFloor
            // reads its dimension, layer and region, and the entity itself is never moved.
            List<SCGameEntity> gameEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeFarmFloor);
            if (gameEntities.Count > 0)
            {
                // The explicit cast throws InvalidCastException if the first listed entity is not
                // an SCTiledGameEntity.
                tempFloorGameEntity = (SCTiledGameEntity)gameEntities[0];

            }

            // Becomes true at the first candidate that fits, and later blocks are then skipped.
            // The order is right, left, front, behind, each two tiles from the previous placement.
            bool stopSearch = false;
            if (tempFloorGameEntity != null)
            {
                // search area to the right of where the object was initially placed
                tryPos.x += 2;
                // The first candidate is two tiles along +x. From (50,40) this tries (52,40).
                stopSearch = CanPlaceFarmFloor(tempFloorGameEntity, tryPos);
                if (stopSearch)
                {
                    layoutLocation = tryPos;
                }
                if (!stopSearch)
                {
                    // search area to the left of where the object was initially placed
                    tryPos = mPlacablePrevTileCoord;
                    tryPos.x -= 2;
                    stopSearch = CanPlaceFarmFloor(tempFloorGameEntity, tryPos);
                    if (stopSearch)
                    {
                        layoutLocation = tryPos;
                    }
                }
                if (!stopSearch)
                {
                    // search area in front of about where the object was initially placed
                    tryPos = mPlacablePrevTileCoord;
                    tryPos.y += 2;
                    stopSearch = CanPlaceFarmFloor(tempFloorGameEntity, tryPos);
                    if (stopSearch)
                    {
                        layoutLocation = tryPos;
                    }
                }
                if (!stopSearch)
                {
                    // search area behind where the object was initially placed
                    tryPos = mPlacablePrevTileCoord;
                    tryPos.y -= 2;
                    stopSearch = CanPlaceFarmFloor(tempFloorGameEntity, tryPos);
                    if (stopSearch)
                    {
                        layoutLocation = tryPos;
                    }
                }
            }

            // The base coordinate is cleared after every call, found or not, so a second call with
            // no new placement in between searches around (0,0).
            mPlacablePrevTileCoord = Neuron.CGeometry.CPointZero;

            return layoutLocation;
        }

        /// <summary>
        /// Determines whether this instance can place farm floor the specified inGameEntity inPosition.
        /// </summary>
        /// <returns>true if this instance can place farm floor the specified inGameEntity inPosition; otherwise, false.</returns>
        /// <param name="inGameEntity">In game entity.</param>
        /// <param name="inPosition">In position.</param>
        public bool CanPlaceFarmFloor(SCTiledGameEntity inGameEntity, Neuron.CPoint inPosition)
        {
            // Starts true, so an entity with zero width or height checks no tiles and is reported
            // as placeable.
            bool returnValue = true;

            Neuron.CSize currentGameEntityDimension = inGameEntity.GetDimension();
            SCGameObjectLayer currentGameObjectLayer = SCGameEntityManager.Instance.GetEntityLayer(inGameEntity.GetEntityType(), (int)inGameEntity.GetEntitySubType());
            uint currentSubRegionType = SCGameEntityManager.Instance.GetEntityRegion(inGameEntity.GetEntityType(), (int)inGameEntity.GetEntitySubType());
            SCTileRegions currentTileType = SCTileRegions.eSCTileDefault;
            int currentTileSpec = -1;

            // Tiles are checked from inPosition down and to the left, so inPosition is the
            // largest-x, largest-y corner of the footprint. A 2x2 entity at (10,10) checks
            // (10,10), (10,9), (9,10) and (9,9).
            for (int i = 0; i < currentGameEntityDimension.width; i++)
            {
                for (int j = 0; j < currentGameEntityDimension.height; j++)
                {
                    // currentTileType and currentTileSpec are passed by ref and are not reset
                    // between tiles, so each call sees the values the previous call left in them.
                    returnValue = inGameEntity.IsTileFree(Neuron.CGeometry.CPointMake(inPosition.x - i, inPosition.y - j), (int)currentGameObjectLayer, (int)currentSubRegionType, ref currentTileType, ref currentTileSpec, false);
                    if (!returnValue)
                    {
                        // This break only leaves the inner height loop; the check after the loop
                        // is what stops the width loop.
                        break;
                    }
                }
                if (!returnValue)
                {
                    break;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// finds a valid soil plot placement position based on initial position.
        /// </summary>
        /// <returns>The soil plot placement position.</returns>
        /// <param name="inPosition">In position.</param>
        public Neuron.CPoint GetSoilPlotPlacementPosition(Neuron.CPoint inPosition)
        {
            // Unlike the farm floor search, the fallback here is the requested position itself, so
            // a failed search returns inPosition unchanged.
            Neuron.CPoint layoutLocation = inPosition;
            Neuron.CPoint tryPos = inPosition;
            SCTiledGameEntity tempSoilGameEntity = null;
            // The first soil plot entity is the template for size, layer and region, just as the
            // farm floor search uses its first entity.
            List<SCGameEntity> gameEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeFarmItems, (int)SCFarmItemSubTypes.eSCFarmItemTypeSoil);
            if (gameEntities.Count > 0)
            {
                tempSoilGameEntity = (SCTiledGameEntity)gameEntities[0];
            }
            bool stopSearch = false;
            if (tempSoilGameEntity != null)
            {
                // Inital attempt
                stopSearch = CanPlaceSoilPlot(tempSoilGameEntity, tryPos);
                if (stopSearch)
                {
                    layoutLocation = tryPos;
                }

                // Look to the right with an x offset
                if (!stopSearch)
                {
                    // No reset is needed here because tryPos still equals inPosition after the
                    // first attempt. Soil candidates lie three tiles away, against two for farm
                    // floors.
                    tryPos.x += 3;
                    stopSearch = CanPlaceSoilPlot(tempSoilGameEntity, tryPos);
                    if (stopSearch)
                    {
                        layoutLocation = tryPos;
                    }
                }

                // Look to the left with x offset.
                if (!stopSearch)
                {
                    // tryPos is reset because the block above moved it three tiles to the right.
                    tryPos = inPosition;
                    tryPos.x -= 3;
                    stopSearch = CanPlaceSoilPlot(tempSoilGameEntity, tryPos);
                    if (stopSearch)
                    {
                        layoutLocation = tryPos;
                    }
                }

                // Look to up from inital position with Y offset
                if (!stopSearch)
                {
                    tryPos = inPosition;
                    tryPos.y += 3;
                    stopSearch = CanPlaceSoilPlot(tempSoilGameEntity, tryPos);
                    if (stopSearch)
                    {
                        layoutLocation = tryPos;
                    }
                }

                // Look down from initial pos with Y offset
                if (!stopSearch)
                {
                    tryPos = inPosition;
                    tryPos.y -= 3;
                    stopSearch = CanPlaceSoilPlot(tempSoilGameEntity, tryPos);
                    if (stopSearch)
                    {
                        layoutLocation = tryPos;
                    }
                }
            }

            return layoutLocation;
        }

        /// <summary>
        /// Determines whether this instance can place soil plot the specified inGameEntity inPosition.
        /// </summary>
        /// <returns>true if this instance can place soil plot the specified inGameEntity inPosition; otherwise, false.</returns>
        /// <param name="inGameEntity">In game entity.</param>
        /// <param name="inPosition">In position.</param>
        public bool CanPlaceSoilPlot(SCTiledGameEntity inGameEntity, Neuron.CPoint inPosition)
        {
            // Same footprint walk as CanPlaceFarmFloor: width by height tiles ending at
            // inPosition, and false at the first occupied tile. Zero-sized entities pass.
            bool returnValue = true;

            Neuron.CSize currentGameEntityDimension = inGameEntity.GetDimension();
            SCGameObjectLayer currentGameObjectLayer = SCGameEntityManager.Instance.GetEntityLayer(inGameEntity.GetEntityType(), (int)inGameEntity.GetEntitySubType());
            uint currentSubRegionType = SCGameEntityManager.Instance.GetEntityRegion(inGameEntity.GetEntityType(), (int)inGameEntity.GetEntitySubType());
            SCTileRegions currentTileType = SCTileRegions.eSCTileDefault;
            int currentTileSpec = -1;

            for (int i = 0; i < currentGameEntityDimension.width; i++)
            {
                for (int j = 0; j < currentGameEntityDimension.height; j++)
                {
                    returnValue = inGameEntity.IsTileFree(Neuron.CGeometry.CPointMake(inPosition.x - i, inPosition.y - j), (int)currentGameObjectLayer, (int)currentSubRegionType, ref currentTileType, ref currentTileSpec, false);
                    if (!returnValue)
                    {
                        break;
                    }
                }
                if (!returnValue)
                {
                    break;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Gets the storage object placement location.
        /// </summary>
        /// <returns>The storage object placement location.</returns>
        /// <param name="inGameEntity">In game entity.</param>
        public Neuron.CPoint GetStorageObjectPlacementLocation(SCGameEntity inGameEntity)
        {
            // Every entity other than a refrigerator storage item gets (0,0). Refrigerators get
            // one fixed tile coordinate.
            Neuron.CPoint returnValue = Neuron.CGeometry.CPointZero;

            if (inGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeStorage &&
                inGameEntity.GetEntitySubType() == (uint)SCStorageSubTypes.eSCStorageTypeRefrigerator)
            {
                returnValue = Neuron.CGeometry.CPointMake(107, 90);
            }

            return returnValue;
        }

        /// <summary>
        /// Gets the panable view rect.
        /// </summary>
        /// <returns>The panable view rect.</returns>
        public Neuron.CRect GetPanableViewRect()
        {
            // The panable area is the whole screen from (0,0). Camera position and zoom play no
            // part in it.
            Neuron.CSize inGamePlaySize = Neuron.CGameManagerWrapper.GetScreenSize();

            Neuron.CRect rect = Neuron.CGeometry.CRectMake(0, 0, inGamePlaySize.width, inGamePlaySize.height);

            return rect;
        }

        /// <summary>
        /// Used when no touch point is known. The zero touch point only takes part in the drag
        /// branch, where it is subtracted from mPrevTouchPt.
        /// </summary>
        public void SetCenterOfTheScene(Neuron.CPoint inPoint)
        {
            Neuron.CPoint pt = new Neuron.CPoint(0, 0);
            SetCenterOfTheScene(inPoint, pt);
        }

        /// <summary>
        /// Sets the center of the scene.
        /// </summary>
        /// <param name="inPoint">In point.</param>
        public void SetCenterOfTheScene(Neuron.CPoint inPoint, Neuron.CPoint touchPt)
        {
            // Nothing happens unless mCanPan is set. viewport is the screen rectangle and
            // boundingRect is computed below from mBoundingRect.
            Neuron.CRect viewport = GetPanableViewRect();
            Neuron.CRect boundingRect = default(Neuron.CRect);

            if (mCanPan)
            {
				Neuron.CRect scaledPlayRect = renderElement.GetFrame();

                // The container's world scale is the zoom actually applied. The bounds are grown
                // or shrunk by the difference between the viewport and the viewport divided by
                // that scale.
                Vector3 tempFrameScaleFactor = renderElement.mContainerTransform.transform.lossyScale;
                // With width 1000 and scale 2, widthOffSet is 1000 - 500 = 500. With scale 0.5 it
                // is 1000 - 2000 = -1000, so zooming out shrinks the bounds.
                float widthOffSet = viewport.size.width - (viewport.size.width*(1/tempFrameScaleFactor.x));
                float heightOffSet = viewport.size.height - (viewport.size.height*(1/tempFrameScaleFactor.y));

                // The offset is split evenly: the origin moves back by half and the size grows by
                // the whole, so the bounds grow or shrink about their centre.
                boundingRect.origin.x = (scaledPlayRect.origin.x + mBoundingRect.origin.x) - widthOffSet * 0.5f;
                boundingRect.origin.y = (scaledPlayRect.origin.y + mBoundingRect.origin.y) - heightOffSet * 0.5f;
                boundingRect.size.width = mBoundingRect.size.width + widthOffSet;
                boundingRect.size.height = mBoundingRect.size.height + heightOffSet;

                // The current centre of the view, expressed in frame coordinates, which is what
                // inPoint is compared against.
                Neuron.CPoint tempPoint = Neuron.CGeometry.CPointMake(scaledPlayRect.origin.x + viewport.size.width / 2,scaledPlayRect.origin.y + viewport.size.height / 2);

                // lock x coordinate
				float deltaX = 1.0f;
				// A positive delX means the requested centre lies to the left of the current one.
				// A zero deltaX cancels movement on this axis for this call.
				float delX = tempPoint.x - inPoint.x;
				// Movement is locked when the bounds' left edge is already to the right of the
				// viewport's left edge.
				if ( delX > 0 && boundingRect.origin.x > viewport.origin.x ) {
					deltaX = 0;
				} else if ( delX < 0 && boundingRect.origin.x + boundingRect.size.width <= viewport.origin.x + viewport.size.width && boundingRect.size.width >= viewport.size.width ) {
					deltaX = 0;
				} else if ( delX < 0 && boundingRect.size.width < viewport.size.width ) {
					deltaX = 0;
				}
				scaledPlayRect.origin.x += delX * deltaX;

                // lock y coordinate
				float deltaY = 1.0f;
				// Same three locking rules as for x, applied to the y axis with heights.
				float delY = tempPoint.y - inPoint.y;
				if ( delY > 0 && boundingRect.origin.y > viewport.origin.y ) {
					deltaY = 0;
				} else if ( delY < 0 && boundingRect.origin.y + boundingRect.size.height <= viewport.origin.y + viewport.size.height && boundingRect.size.height >= viewport.size.height ) {
					deltaY = 0;
				} else if ( delY < 0 && boundingRect.size.height < viewport.size.height ) {
					deltaY = 0;
				}
                // While dragging, the camera moves by the previous camera-relative touch minus the
                // current one, zeroed on any locked axis. isDelta true keeps UpdateCamPos from
                // negating or scaling it.
                if(mIsTouchMoved)
                {
                    scaledPlayRect.origin.y += delY * deltaY;
                    Neuron.CPoint delta = new Neuron.CPoint(0, 0);
                    delta.x = (mPrevTouchPt.x - touchPt.x) * deltaX ;
                    delta.y = (mPrevTouchPt.y - touchPt.y) * deltaY ;
                    UpdateCamPos(delta, true);

                }
                else
                {
                    // When no drag is in progress the camera is left alone and only the anchors
                    // are reset: time, raw position, a camera-relative touch point and zero
                    // velocity.
                    mPreviousTouchTime = SCGameTimeManager.Instance().GetCurrentTime();
                    mPreviousPos.x = inPoint.x;
                    mPreviousPos.y = inPoint.y;
                    mPrevTouchPt.x = inPoint.x;
                    mPrevTouchPt.y = inPoint.y;
                    mPrevTouchPt.x -= mMainCamera.localPosition.x;
                    mPrevTouchPt.y -= mMainCamera.localPosition.y;
                    mPrevVelocity = 0;
                }

            }
        }

        //in screen coords (bottom left is 0,0)
        private void UpdateCamPos(Neuron.CPoint delta, bool isDelta = false)
        {
            // Without isDelta, delta is taken as a frame-space move: it is negated and multiplied
            // by the container's scale to get a camera offset. With isDelta it is already a camera
            // offset.
            Vector3 newPosition = new Vector3(delta.x, delta.y,0);
            Vector3 frameScaleFactor = renderElement.mContainerTransform.transform.lossyScale;
            if (!isDelta)
            {
                newPosition.x = (-newPosition.x) * frameScaleFactor.x;
                newPosition.y = (-newPosition.y) * frameScaleFactor.y;
            }
            // The offset is added to the camera's current local position, and the result goes
            // through SetCameraPos.
            newPosition += mMainCamera.transform.localPosition;
            SetCameraPos(newPosition);
            // The position is read back from the camera after SetCameraPos, so the frame follows
            // wherever the camera actually ended up.
            newPosition = mMainCamera.localPosition / 1;
            // The frame moves opposite to the camera.
            newPosition *= -1;
            Vector3 anchorPoint = Vector3.zero;
            anchorPoint.x = renderElement.m_AnchorPoint.x;
            anchorPoint.y = renderElement.m_AnchorPoint.y;

            // Dividing by the scale about the anchor point converts camera units to frame units:
            // (p - a) / s + a. A camera at x 200 with anchor 0 and scale 2 gives a frame origin x
            // of -100.
            newPosition -= anchorPoint;

            newPosition.x = newPosition.x / frameScaleFactor.x;
            newPosition.y = newPosition.y / frameScaleFactor.y;

            newPosition += anchorPoint;
            Neuron.CRect frame =  renderElement.m_Frame;
            frame.origin.x = newPosition.x;
            frame.origin.y = newPosition.y;
            // Only the frame origin is written back. Its size is kept.
            renderElement.m_Frame = frame;
        }

        //use to fix the contianer into alignment with camera
        private void UpdateContainerPos()
        {
            // The inverse of the frame update in UpdateCamPos: (frame - anchor) * scale + anchor.
            // A frame x of -100 at scale 2 with anchor 0 gives a container x of -200, the negated
            // camera position.
            Vector3 newPosition = new Vector3(renderElement.m_Frame.origin.x, renderElement.m_Frame.origin.y, 0);

            Vector3 anchorPoint = Vector3.zero;
            anchorPoint.x = renderElement.m_AnchorPoint.x;
            anchorPoint.y = renderElement.m_AnchorPoint.y;

            newPosition -= anchorPoint;

            Vector3 containerFrameScaleFactor = renderElement.mContainerTransform.transform.lossyScale;

            newPosition.x = newPosition.x * containerFrameScaleFactor.x;
            newPosition.y = newPosition.y * containerFrameScaleFactor.y;
            newPosition += anchorPoint;
            renderElement.mContainerTransform.localPosition = newPosition;
        }

        //////////////////////////////////////////////////////////////////////////////
        // Function : GetRestaurantCenterPosition()
        // Description : determine where to focus the screen on while restaurant is unlocking
        // Paremters :
        //  none
        // Returns : the point to focus on
        //////////////////////////////////////////////////////////////////////////////
        public Neuron.CPoint GetRestaurantCenterPosition()
        {
            // The result is the midpoint between bottomLeft and maximalPosition, rounded down.
            // With only the defaults it is (102 + 8, 131 + 9) = (110, 140).
            Neuron.CPoint topRight = Neuron.CGeometry.CPointMake(112, 147);
            Neuron.CPoint bottomLeft = Neuron.CGeometry.CPointMake(102, 131);
            Neuron.CPoint maximalPosition = Neuron.CGeometry.CPointMake(119, 150);
            // Each unlocked terrain plot is checked, and only the ones whose probe tile reads as
            // restaurant can extend the area.
            List<int> groups = SCTerrainUnlockManager.Instance.GetUnlockedTerrainGroup();
            foreach (int terrainPlotIndex in groups)
            {
                Neuron.CRect terrainArea = SCTerrainPlotConfigManager.Instance().GetTerrainAreaForTerrainPlot(terrainPlotIndex);
                // The probe tile sits three tiles in from the plot's last tile on each axis. A
                // plot at (120,130) of size 10x10 ends at (129,139) and is probed at (126,136).
                Neuron.CPoint topRightCorner = Neuron.CGeometry.CPointMake(terrainArea.origin.x + (terrainArea.size.width - 1) - 3, terrainArea.origin.y + (terrainArea.size.height - 1) - 3);

                SCTileMapScene scTileMapScene = SCGameObjectManager.Instance.GetTileMapScene();
                Neuron.CTileMap tileMapInfo = scTileMapScene.GetTileMapInfo();
                // The region is read from the TileSpec layer of the tile map at the probe tile and
                // cast to SCTileRegions.
                SCTileRegions tileIndex = (SCTileRegions)tileMapInfo.GetTileIndexForTileCoord(topRightCorner, "TileSpec");

                if (tileIndex == SCTileRegions.eSCTileRestaurant)
                {
                    // maximalPosition only grows, and bottomLeft is fixed, so each unlocked
                    // restaurant plot that reaches further up or right moves the focus point that
                    // way.
                    if ((terrainArea.origin.x + (terrainArea.size.width - 1)) > maximalPosition.x)
                    {
                        maximalPosition.x = terrainArea.origin.x + (terrainArea.size.width - 1);
                    }
                    if ((terrainArea.origin.y + (terrainArea.size.height - 1)) > maximalPosition.y)
                    {
                        maximalPosition.y = terrainArea.origin.y + (terrainArea.size.height - 1);
                    }
                }
            }
            topRight.x = maximalPosition.x - bottomLeft.x;
            topRight.y = maximalPosition.y - bottomLeft.y;
            // The (int) cast truncates the half span. A span of 17 gives 8, not 8.5.
            topRight.x = bottomLeft.x + (int)(topRight.x / 2);
            topRight.y = bottomLeft.y + (int)(topRight.y / 2);

            return topRight;
        }

        //////////////////////////////////////////////////////////////////////////////
        // Function : GetKitchenCenterPosition()
        // Description : determine where to focus the screen on while kitchen is unlocking
        // Paremters :
        //  none
        // Returns : the point to focus on
        //////////////////////////////////////////////////////////////////////////////
        public Neuron.CPoint GetKitchenCenterPosition()
        {
            // Same midpoint rule as the restaurant. With only the defaults the result is (102 + 8,
            // 85 + 18) = (110, 103).
            Neuron.CPoint topRight = Neuron.CGeometry.CPointMake(112, 100);
            Neuron.CPoint bottomLeft = Neuron.CGeometry.CPointMake(102, 85);
            Neuron.CPoint maximalPosition = Neuron.CGeometry.CPointMake(119, 122);
            List<int> groups = SCTerrainUnlockManager.Instance.GetUnlockedTerrainGroup();
            foreach (int terrainPlotIndex in groups)
            {
                Neuron.CRect terrainArea = SCTerrainPlotConfigManager.Instance().GetTerrainAreaForTerrainPlot(terrainPlotIndex);
                Neuron.CPoint topRightCorner = Neuron.CGeometry.CPointMake(terrainArea.origin.x + (terrainArea.size.width - 1) - 3, terrainArea.origin.y + (terrainArea.size.height - 1) - 3);

                SCTileMapScene scTileMapScene = SCGameObjectManager.Instance.GetTileMapScene();
                Neuron.CTileMap tileMapInfo = scTileMapScene.GetTileMapInfo();
                SCTileRegions tileIndex = (SCTileRegions)tileMapInfo.GetTileIndexForTileCoord(topRightCorner, "TileSpec");

                // Kitchen plots are recognised by the default region value at the probe tile.
                if (tileIndex == SCTileRegions.eSCTileDefault) // default is the good tile spec for a unlocked kitchen plot. 0 is same as eSCTileDefault, just being explicit
                {
                    if ((terrainArea.origin.x + (terrainArea.size.width - 1)) > maximalPosition.x)
                    {
                        maximalPosition.x = terrainArea.origin.x + (terrainArea.size.width - 1);
                    }
                    if ((terrainArea.origin.y + (terrainArea.size.height - 1)) > maximalPosition.y)
                    {
                        maximalPosition.y = terrainArea.origin.y + (terrainArea.size.height - 1);
                    }
                }
            }
            topRight.x = maximalPosition.x - bottomLeft.x;
            topRight.y = maximalPosition.y - bottomLeft.y;
            // The truncating cast matters here: the y span is 37, so the half is 18.
            topRight.x = bottomLeft.x + (int)(topRight.x / 2);
            topRight.y = bottomLeft.y + (int)(topRight.y / 2);

            return topRight;
        }
		
        //////////////////////////////////////////////////////////////////////////////
        // Function : GetGardenCenterPosition()
        // Description : determine where to focus the screen on while garden is unlocking
        // Paremters :
        //  none
        // Returns : the point to focus on
        //////////////////////////////////////////////////////////////////////////////
        public Neuron.CPoint GetGardenCenterPosition()
        {
            // Same midpoint rule, for garden restaurant plots. With only the defaults the result
            // is (164 + 13, 127 + 20) = (177, 147).
            Neuron.CPoint topRight = Neuron.CGeometry.CPointMake(179, 147);
			Neuron.CPoint bottomLeft = Neuron.CGeometry.CPointMake(164, 127);
            Neuron.CPoint maximalPosition = Neuron.CGeometry.CPointMake(191, 168);
            List<int> groups = SCTerrainUnlockManager.Instance.GetUnlockedTerrainGroup();
            foreach (int terrainPlotIndex in groups)
            {
                Neuron.CRect terrainArea = SCTerrainPlotConfigManager.Instance().GetTerrainAreaForTerrainPlot(terrainPlotIndex);
                Neuron.CPoint topRightCorner = Neuron.CGeometry.CPointMake(terrainArea.origin.x + (terrainArea.size.width - 1) - 3, terrainArea.origin.y + (terrainArea.size.height - 1) - 3);

                SCTileMapScene scTileMapScene = SCGameObjectManager.Instance.GetTileMapScene();
                Neuron.CTileMap tileMapInfo = scTileMapScene.GetTileMapInfo();
                SCTileRegions tileIndex = (SCTileRegions)tileMapInfo.GetTileIndexForTileCoord(topRightCorner, "TileSpec");

                // Only plots whose probe tile reads as garden restaurant extend maximalPosition.
                if (tileIndex == SCTileRegions.eSCTileGardenRestaurant)
                {
                    if ((terrainArea.origin.x + (terrainArea.size.width - 1)) > maximalPosition.x)
                    {
                        maximalPosition.x = terrainArea.origin.x + (terrainArea.size.width - 1);
                    }
                    if ((terrainArea.origin.y + (terrainArea.size.height - 1)) > maximalPosition.y)
                    {
                        maximalPosition.y = terrainArea.origin.y + (terrainArea.size.height - 1);
                    }
                }
            }
            topRight.x = maximalPosition.x - bottomLeft.x;
            topRight.y = maximalPosition.y - bottomLeft.y;
            topRight.x = bottomLeft.x + (int)(topRight.x / 2);
            topRight.y = bottomLeft.y + (int)(topRight.y / 2);

            return topRight;
        }

        //////////////////////////////////////////////////////////////////////////////
        // Function : GetBackyardCenterPosition()
        // Description : determine where to focus the screen on while backyard is unlocking
        // Paremters :
        //  none
        // Returns : the point to focus on
        //////////////////////////////////////////////////////////////////////////////
        public Neuron.CPoint GetBackyardCenterPosition()
        {
            // With no matching backyard plot chosen, the defaults give (97 + 11, 65 + 7) = (108,
            // 72).
            Neuron.CPoint maximalPosition = Neuron.CGeometry.CPointMake(120, 80);
            Neuron.CPoint topRight = Neuron.CGeometry.CPointMake(105, 73);
            Neuron.CPoint bottomLeft = Neuron.CGeometry.CPointMake(97, 65);

            List<int> groups = SCTerrainUnlockManager.Instance.GetUnlockedTerrainGroup();
            // Random.value is in [0,1] inclusive, so this is 0, 1 or 2, and 3 only when value is
            // exactly 1. It selects which backyard plot to focus on.
            int randomIndex = (int)(UnityEngine.Random.value * 3.0f);

            // count only advances on backyard plots, so randomIndex counts backyard plots in list
            // order and ignores the others.
            int count = 0;
            foreach (int terrainPlotIndex in groups)
            {
                Neuron.CRect terrainArea = SCTerrainPlotConfigManager.Instance().GetTerrainAreaForTerrainPlot(terrainPlotIndex);
                Neuron.CPoint topRightCorner = Neuron.CGeometry.CPointMake(terrainArea.origin.x + (terrainArea.size.width - 1) - 3, terrainArea.origin.y + (terrainArea.size.height - 1) - 3);

                SCTileMapScene scTileMapScene = SCGameObjectManager.Instance.GetTileMapScene();
                Neuron.CTileMap tileMapInfo = scTileMapScene.GetTileMapInfo();
                SCTileRegions tileIndex = (SCTileRegions)tileMapInfo.GetTileIndexForTileCoord(topRightCorner, "TileSpec");
                if (tileIndex == SCTileRegions.eSCTileBackyard)
                {
                    // If there are fewer backyard plots than randomIndex + 1, none is chosen and
                    // the defaults are used.
                    if (randomIndex == count)
                    {
                        // The chosen plot's origin replaces bottomLeft, but maximalPosition still
                        // starts from (120,80). A plot at (60,40) of size 10x10 keeps the maximum
                        // at (120,80) and gives (60 + 30, 40 + 20) = (90, 60).
                        bottomLeft = Neuron.CGeometry.CPointMake(terrainArea.origin.x, terrainArea.origin.y);
                        if ((terrainArea.origin.x + (terrainArea.size.width - 1)) > maximalPosition.x)
                        {
                            maximalPosition.x = terrainArea.origin.x + (terrainArea.size.width - 1);
                        }
                        if ((terrainArea.origin.y + (terrainArea.size.height - 1)) > maximalPosition.y)
                        {
                            maximalPosition.y = terrainArea.origin.y + (terrainArea.size.height - 1);
                        }
                        // Only one plot is used, so the loop stops as soon as it is found.
                        break;
                    }
                    count++;
                }
            }
            topRight.x = maximalPosition.x - bottomLeft.x;
            topRight.y = maximalPosition.y - bottomLeft.y;
            topRight.x = bottomLeft.x + (int)(topRight.x / 2);
            topRight.y = bottomLeft.y + (int)(topRight.y / 2);

            return topRight;
        }

        public bool touchesBegan(List<Neuron.CTouch> inTouches, Neuron.CEvent inEvent)
        {
            // When mCanRender is false, nothing is reset and false is returned.
            bool canContinue = false;

            if (mCanRender)
            {
                // All anchors are zeroed on every new touch. If a game object handles the touch
                // below, mTouchPoint stays zero, and touchesMoved treats that as "do not pan".
                mTouchPoint = Neuron.CGeometry.CPointMake(0, 0);
                mPreviousPos = Neuron.CGeometry.CPointMake(0, 0);
                mPrevTouchPt = Neuron.CGeometry.CPointMake(0, 0);
                mInitialTouchPt = Neuron.CGeometry.CPointMake(0, 0);
                mIsPinchStarted = false;
                // Any touch on the map closes the active dialog, the store menu bar and the chef
                // hats panel, provided the UI scene exists.
                if (SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null)
                {
                    SCUserInterfaceManager.Instance().HideActiveDialog();
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().HideStoreMenuBarIfVisible();
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().HideChefHatsPanelIfVisible();
                }


                // Only in the user's own scene do game objects get first claim on the touch. In a
                // friend's scene the touch always sets up a pan.
                if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
                {
                    if (SCGameObjectManager.Instance.HandleGameObjectTouchBegin(inTouches[0].currentPoint) == true)
                    {
                        // Do nothing
                    }
                    else
                    {
                        // A single touch is detected with the event's touchCount, while two
                        // touches are detected with the list's Count.
                        if (inEvent.touchCount == 1)
                        {
                            // mTouchPoint and mPreviousPos keep the raw screen point. mPrevTouchPt
                            // and mInitialTouchPt are made relative to the camera by subtracting
                            // its local position.
                            mTouchPoint = mPreviousPos = mPrevTouchPt = inTouches[0].currentPoint;
                            mPrevTouchPt.x -= mMainCamera.localPosition.x;
                            mPrevTouchPt.y -= mMainCamera.localPosition.y;
                            mInitialTouchPt = mPrevTouchPt;
                            mPrevVelocity = 0;
                            mVelocity = Vector3.zero;
                            mPreviousTouchTime = SCGameTimeManager.Instance().GetCurrentTime();
                            // Velocity is zeroed and EndAnimation is called so a new drag starts
                            // from rest.
                            EndAnimation();
                        }
                        else if ((inTouches.Count == 2) && (mIsTouchMoved == false))
                        {
                            Neuron.CPoint point1 = inTouches[0].currentPoint;
                            Neuron.CPoint point2 = inTouches[1].currentPoint;
                            float dx = point1.x - point2.x;
                            float dy = point1.y - point2.y;
                            // Starting finger distance for the pinch. Points (0,0) and (30,40)
                            // give 50.
                            mInitialDistance = Mathf.Sqrt((dx * dx) + (dy * dy));
                            mPreviousTouchTime = SCGameTimeManager.Instance().GetCurrentTime();
                        }
                    }
                }
                else
                {
                    // Friend scene: the same anchoring as above, with no game object hit test
                    // first.
                    if (inEvent.touchCount == 1)
                    {
                        mTouchPoint = mPreviousPos = mPrevTouchPt = inTouches[0].currentPoint;
                        mPrevTouchPt.x -= mMainCamera.localPosition.x;
                        mPrevTouchPt.y -= mMainCamera.localPosition.y;
                        mInitialTouchPt = mPrevTouchPt;
                        mPrevVelocity = 0;
                        mVelocity = Vector3.zero;
                        mPreviousTouchTime = SCGameTimeManager.Instance().GetCurrentTime();
                        EndAnimation();
                    }
                    else if ((inTouches.Count == 2) && (mIsTouchMoved == false))
                    {
                        Neuron.CPoint point1 = inTouches[0].currentPoint;
                        Neuron.CPoint point2 = inTouches[1].currentPoint;
                        float dx = point1.x - point2.x;
                        float dy = point1.y - point2.y;
                        mInitialDistance = Mathf.Sqrt((dx * dx) + (dy * dy));
                        mPreviousTouchTime = SCGameTimeManager.Instance().GetCurrentTime();
                    }
                }

                // Cleared after the branches so that the checks above can still see the state left
                // by the previous gesture.
                mIsTouchMoved = false;
                canContinue = renderElement.touchesBegan(inTouches, inEvent);
            }

            return canContinue;
        }

        public bool touchesMoved(List<Neuron.CTouch> inTouches, Neuron.CEvent inEvent)
        {
            bool canContinue = false;

            if (mCanRender)
            {
                // Only the first touch drives panning and the move threshold.
                Neuron.CPoint currentTouchPoint = inTouches[0].currentPoint;

                SCGameObject currentSelectedGameObject = SCGameObjectManager.Instance.GetCurrentSelectedGameObject();
                // mDontUpdate is 1 when nothing is selected and 2 when something is. touchesEnded
                // and touchesCancelled set it back to 0.
                if (currentSelectedGameObject == null)
                {
                    mDontUpdate = 1;
                }
                else
                {
                    mDontUpdate = 2;
                }

                // The first move after a pinch re-anchors every point at the current finger
                // position, so the pan continues from here and does not jump by the distance moved
                // during the pinch.
                if (mIsPinchStarted)
                {
                    mTouchPoint = mPreviousPos = mPrevTouchPt = inTouches[0].currentPoint;
                    mPrevTouchPt.x -= mMainCamera.localPosition.x;
                    mPrevTouchPt.y -= mMainCamera.localPosition.y;
                    mInitialTouchPt = mPrevTouchPt;
                    mPrevVelocity = 0;
                    mVelocity = Vector3.zero;
                    mPreviousTouchTime = SCGameTimeManager.Instance().GetCurrentTime();
                    EndAnimation();
                    mIsPinchStarted = false;
                }

                // Nothing happens if the finger is still on mTouchPoint. Before a drag starts,
                // mTouchPoint stays at the begin point, so the threshold below measures total
                // travel.
                if (Neuron.CGeometry.CPointEqualToPoint(mTouchPoint, currentTouchPoint) == false)
                {
                    // In the user's own scene, a game object that takes the move consumes it. All
                    // anchors move to the current point and velocity is zeroed, so a pan that
                    // follows does not jump.
                    if ( SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf && SCGameObjectManager.Instance.HandleGameObjectTouchMove(currentTouchPoint) == true ) {
                        canContinue = true;
                        mPrevVelocity = 0;
                        mPreviousTouchTime = SCGameTimeManager.Instance().GetCurrentTime();
                        mPreviousPos = currentTouchPoint;
                        mPrevTouchPt = currentTouchPoint;
                        mPrevTouchPt.x -= mMainCamera.localPosition.x;
                        mPrevTouchPt.y -= mMainCamera.localPosition.y;
                        mInitialTouchPt = mPrevTouchPt;
                    }
                    else  {
                        // Otherwise the render element sees the move only until a drag has
                        // started.
                        if(!mIsTouchMoved)
                            canContinue = renderElement.touchesMoved(inTouches, inEvent);
                    }
                    // This reduces to "not consumed, or the game object manager is idle": a pan
                    // still happens when a consumer claims the move while idle.
                    if ((!canContinue) || (canContinue && SCGameObjectManager.Instance.IsIdleState()))
                    {

                        Neuron.CRect rect = GetPanableViewRect();

                        // A zero mTouchPoint means touchesBegan let a game object handle the
                        // touch, so no single-finger pan happens. A touch landing exactly on (0,0)
                        // is treated the same way.
                        if (inTouches.Count == 1 && Neuron.CGeometry.CPointEqualToPoint(mTouchPoint, Neuron.CGeometry.CPointZero) == false)
                        {
                            // The distances are truncated to int, so 3.9 units counts as 3 and
                            // does not pass the "more than 3" test.
                            int deltaX = (int)Mathf.Abs(currentTouchPoint.x - mTouchPoint.x);
                            int deltaY = (int)Mathf.Abs(currentTouchPoint.y - mTouchPoint.y);
                            double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
                            double tmpTime = currentTime - mPreviousTouchTime;
                            // A drag starts after more than 3 units of travel on either axis, or
                            // after 0.2 seconds since the last time stamp even without movement.
                            if ((deltaX > 3) || (deltaY > 3) || (tmpTime > 0.2))
                            {
                                if (mIsTouchMoved == false)
                                {
                                    mIsTouchMoved = true;
                                    // mTouchPoint jumps to the current point when the drag starts,
                                    // so the first pan delta below is zero and the threshold
                                    // distance is not applied as a sudden move.
                                    mTouchPoint = currentTouchPoint;
                                    // Map animations pause while dragging unless a dialog is
                                    // showing or queued. touchesEnded and the end of a pinch turn
                                    // them back on.
                                    if (!SCDialogManager.Instance.IsShowingOrQueuedAnyDialog())
                                    {
                                        Neuron.CAnimationManager.PlayAllAnims = false;
                                    }
                                }
                            }
                            if (mIsTouchMoved)
                            {
                                Neuron.CRect scaledPlayRect = renderElement.GetFrame();
                                Neuron.CPoint tempPoint = Neuron.CGeometry.CPointMake(scaledPlayRect.origin.x + rect.size.width / 2, scaledPlayRect.origin.y + rect.size.height / 2);
                                // The screen movement is converted to frame units by dividing by
                                // mScaleFactor and the zoom. A 20-unit move right with
                                // mScaleFactor 2 and zoom 1 gives delta.x = -10, so the target
                                // centre lies 10 left of the current one.
                                Neuron.CPoint delta = new Neuron.CPoint((mTouchPoint.x / mScaleFactor - currentTouchPoint.x / mScaleFactor) / mScreenZoomVal, (mTouchPoint.y / mScaleFactor - currentTouchPoint.y / mScaleFactor) / mScreenZoomVal);
                                Neuron.CPoint finalPoint = Neuron.CGeometry.CPointMake(tempPoint.x + delta.x, tempPoint.y + delta.y);
                                // The camera-relative current point is passed as touchPt.
                                // SetCenterOfTheScene subtracts it from mPrevTouchPt, so
                                // mPrevTouchPt must only be updated after that call.
                                Neuron.CPoint nonScreenSpacePt = currentTouchPoint;
                                nonScreenSpacePt.x -= mMainCamera.localPosition.x;
                                nonScreenSpacePt.y -= mMainCamera.localPosition.y;
                                SetCenterOfTheScene(finalPoint, nonScreenSpacePt);
                                mTouchPoint = currentTouchPoint;
                                mPrevTouchPt = nonScreenSpacePt;
                                // Velocity is sampled only once more than 0.2 seconds have passed:
                                // the frame-space distance from mInitialTouchPt divided by the
                                // elapsed time. 100 units over 0.25 seconds gives 400.
                                if (tmpTime > 0.2)
                                {
                                    Vector3 scaleFactor = renderElement.mContainerTransform.transform.lossyScale;
                                    Neuron.CPoint tempPt = currentTouchPoint;
                                    tempPt.x -= mMainCamera.localPosition.x;
                                    tempPt.y -= mMainCamera.localPosition.y;
                                    mDistance.x = (-mInitialTouchPt.x + tempPt.x) / mScaleFactor / mScreenZoomVal / scaleFactor.x;
                                    mDistance.y = (-mInitialTouchPt.y + tempPt.y) / mScaleFactor / mScreenZoomVal / scaleFactor.y;
                                    float vel = Mathf.Sqrt((mDistance.x * mDistance.x) + (mDistance.y * mDistance.y));
                                    mPrevVelocity = vel / (float)tmpTime;
                                    // The sample anchors restart at the current point and time, so
                                    // the next sample covers only the next window.
                                    mInitialTouchPt = mPrevTouchPt;
                                    mPreviousTouchTime = currentTime;
                                }
                                // Clearing the pinch distance during a pan makes the two-finger
                                // path below measure from previousPoint rather than a stale value.
                                mInitialDistance = 0;
                            }
                        }
                        else if (inTouches.Count == 2)
                        {
                            // The previous spacing is recomputed from each touch's previousPoint,
                            // so the stored value from touchesBegan is overwritten here.
                            Neuron.CPoint point1 = inTouches[0].previousPoint;
                            Neuron.CPoint point2 = inTouches[1].previousPoint;
                            float dx1 = point1.x - point2.x;
                            float dy1 = point1.y - point2.y;
                            mInitialDistance = Mathf.Sqrt((dx1 * dx1) + (dy1 * dy1));

                            point1 = inTouches[0].currentPoint;
                            point2 = inTouches[1].currentPoint;
                            float dx2 = point1.x - point2.x;
                            float dy2 = point1.y - point2.y;

                            float currentDistance = Mathf.Sqrt((dx2 * dx2) + (dy2 * dy2));

                            // Per-event ratio: 1 minus the change in spacing over the screen
                            // width. On a 1000-wide screen, fingers moving from 200 to 250 apart
                            // give 1.05.
                            float scale = 1 - (mInitialDistance - currentDistance) / rect.size.width;
                            // mScreenZoomVal only changes when this per-event ratio itself lies
                            // outside mMinZoomValue..mMaxZoomValue. Ratios inside that range leave
                            // the zoom as it is.
                            if (scale < mMinZoomValue || scale > mMaxZoomValue)
                            {
                                mScreenZoomVal *= scale;
                            }

                            mInitialDistance = currentDistance;
                        }
                        // Reached whenever the pan condition above holds, even with a touch count
                        // other than 1 or 2.
                        canContinue = true;
                    }
                }
            }

            return canContinue;
        }

        public bool touchesEnded(List<Neuron.CTouch> inTouches, Neuron.CEvent inEvent)
        {
            // Cleared before the mCanRender check, so it resets even when the scene is not
            // rendering.
            mDontUpdate = 0;

            bool canContinue = false;

            if (mCanRender)
            {
                Neuron.CPoint tempPoint;

                // Taps and drag endings are only processed while the render element's GameObject
                // is active and at least one touch is reported.
                if ((renderElement.gameObject.activeInHierarchy == true) && (renderElement.gameObject.activeSelf == true) &&
                   (inTouches.Count > 0))
                {
                    tempPoint = inTouches[0].currentPoint;
                    Vector3 tempTouchPoint = new Vector3(tempPoint.x, tempPoint.y, 0);
                    Vector3 prevTouchPoint = new Vector3(mPreviousPos.x, mPreviousPos.y, 0);
                    // Squared travel from mPreviousPos, which is the begin point unless an object
                    // drag, a pinch or SetCenterOfTheScene re-anchored it.
                    float sqrCheckMoveDistance = Vector3.SqrMagnitude(prevTouchPoint - tempTouchPoint);
                    // On dense screens the squared distance is divided by the whole multiple of
                    // 165 dpi. At 400 dpi the multiple is 2, so 10 becomes 5 and passes the tap
                    // test. Up to 329 dpi the multiple is 1 and nothing changes.
                    if (Screen.dpi > 165.0f)
                    {
                        int mul = (int)(Screen.dpi / 165.0f);
                        sqrCheckMoveDistance = sqrCheckMoveDistance / mul;
                    }

                    // Animations paused by a drag or pinch always resume here.
                    Neuron.CAnimationManager.PlayAllAnims = true;

                    // A single-finger touch with tapCount of 2 or more skips both the drag ending
                    // and the tap handling.
                    if ( ( inTouches.Count != 1 ) || ( inTouches[0].tapCount < 2 ) )
                    {
                        // A drag ends by checking container visibility at the lift point and then
                        // calling StartAnimation(true).
                        if (mIsTouchMoved)
                        {
                            Neuron.CPoint touchPt = inTouches[0].currentPoint;
                            CheckContainerVisibility(touchPt);

                            StartAnimation (true);

                            mIsTouchMoved = false;
                        }
                        else
                        {
                            // Counts as a tap only when the dpi-adjusted squared travel is under
                            // 6, about 2.45 units at 165 dpi or below. It goes to the handler for
                            // the own scene or the friend scene.
                            bool isHandled = false;
                            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf && sqrCheckMoveDistance < 6.0f)
                            {
                                isHandled = SCGameObjectManager.Instance.HandleGameObjectTouchEnded(inTouches[0].currentPoint);
                            }
                            if (!isHandled && SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneFriend && sqrCheckMoveDistance < 6.0f)
                            {
                                SCGameObjectManager.Instance.HandleGameObjectTouchEndedInFriendScene(inTouches[0].currentPoint);
                            }
                        }
                    }
                }
                // The render element's result is what the caller receives.
                mInitialDistance = 0;
                canContinue = renderElement.touchesEnded(inTouches, inEvent);
            }

            return canContinue;

        }

        public bool touchesCancelled(List<Neuron.CTouch> inTouches, Neuron.CEvent inEvent)
        {
            bool canContinue = false;

            if (mCanRender)
            {
                // Unlike touchesEnded, mDontUpdate is only cleared when mCanRender is set.
                mDontUpdate = 0;
                if (mIsTouchMoved)
                {
                    // A cancel during a pinch stops movement and calls EndAnimation. Otherwise the
                    // drag is ended the same way as in touchesEnded.
                    if (mIsPinchStarted)
                    {
                        mIsMoving = false;
                        EndAnimation();
                    }
                    else
                    {
                        // inTouches must hold at least one touch on this path.
                        Neuron.CPoint touchPt = inTouches[0].currentPoint;
                        CheckContainerVisibility(touchPt);

                        StartAnimation (true);
                    }
                    mIsTouchMoved = false;
                }

                mInitialDistance = 0;
                // Returns the render element's result directly.
                return renderElement.touchesCancelled(inTouches, inEvent);
            }

            return canContinue;
        }


        public void HandleTouchBeginEvent(Neuron.CControlElement inObject)
        {
            Neuron.CControlElement controlElement = inObject;
            // The render element's tag serves as the game object ID. The object is selected, made
            // current, and then given the event manager's current touch point as a touch begin.
            SCGameObject tempGameObject = SCGameObjectManager.Instance.SelectAndGetObjectWithID((uint)controlElement.renderElement.GetTag());
            SCGameObjectManager.Instance.SetCurrentSelectedGameObject(tempGameObject);
            SCGameObjectManager.Instance.HandleGameObjectTouchBegin(Neuron.CEventManager.Instance().GetTouchPoint());
            controlElement.renderElement.GetTag();
        }

        public void HandleTouchEndEvent(Neuron.CControlElement inObject)
        {
            Neuron.CControlElement controlElement = inObject;

            // The tag is forwarded so the game object manager can finish the touch on the object
            // with that ID.
            SCGameObjectManager.Instance.GameObjectTouchEndWithID (controlElement.renderElement.GetTag());

            controlElement.renderElement.GetTag();
        }

        public bool PinchGestureDetected(Neuron.CGestureState inState, Neuron.CPoint inTouchPoint, float inScale, float inVelocity)
        {
            if (inState == Neuron.CGestureState.CGestureStateBegan)
            {
                // mIsPinchStarted makes the next touchesMoved re-anchor every point, and
                // touchesBegan clears it.
                mIsPinchStarted = true;
                // Animations pause at the start unless a dialog is showing or queued, and any
                // running animation is ended.
                mZoomPinchEnded = false;
                if (!SCDialogManager.Instance.IsShowingOrQueuedAnyDialog())
                {
                    Neuron.CAnimationManager.PlayAllAnims = false;
                }
                EndAnimation();
            }
            else if (inState == Neuron.CGestureState.CGestureStateEnded)
            {
                mZoomPinchEnded = true;
                Neuron.CAnimationManager.PlayAllAnims = true;
            }

            // Zoom is applied only when no single-finger drag is in progress. inScale is used as a
            // multiplier on the current zoom.
            if (mIsTouchMoved == false)
            {
                ScaleToVal(inScale);

                // The anchors move to the pinch point and velocity is zeroed, so a pan right after
                // the pinch does not jump.
                mPreviousPos = inTouchPoint;
                mPrevTouchPt = inTouchPoint;
                mPrevTouchPt.x -= mMainCamera.localPosition.x;
                mPrevTouchPt.y -= mMainCamera.localPosition.y;
                mPrevVelocity = 0;
                mPreviousTouchTime = SCGameTimeManager.Instance().GetCurrentTime();

                CheckContainerVisibility(inTouchPoint);
            }

            // The render element always receives the gesture, whether or not zoom was applied.
            return renderElement.PinchGestureDetected(inState, inTouchPoint, inScale, inVelocity);
        }

        public void ScrollWheelRotated(float inDelta)
        {
            // Ignored unless rendering is enabled and the render element's GameObject is active.
            if( mCanRender && renderElement.gameObject.activeInHierarchy && renderElement.gameObject.activeSelf ) {
                // A negative wheel delta multiplies the zoom by kMaxZoomValue and a positive one
                // by 1.1. Zero does nothing. ScaleToVal drops any step that would leave its
                // limits.
                if( inDelta < 0 ) {
                    ScaleToVal( kMaxZoomValue );
                }
                else if( inDelta > 0 ) {
                    ScaleToVal( 1.1f );
                }
            }
        }


        public void ScaleToVal(float inScaleVal)
        {
            // The proposed zoom is the current zoom times the factor. If it falls outside
            // mMinBaseZoomValue..mMaxZoomValue the step is dropped whole, with no clamping to the
            // limit.
            float newScale = mScreenZoomVal * inScaleVal;

            if (newScale >= mMinBaseZoomValue && newScale <= mMaxZoomValue)
            {
                float speedFactor = 1.0f;
                float interpolatedZoomVal = inScaleVal;

                // Between mid and max, zoom-in steps are damped linearly. With max 2, mid 1.5 and
                // proposed 1.8, speedFactor is 0.4, so a factor of 1.1 becomes 1.04.
                if (newScale > mMidZoomValue && newScale < mMaxZoomValue)
                {
                    // speedFactor comes from the undamped proposal, so the damped result lands
                    // somewhat below newScale.
                    speedFactor = (mMaxZoomValue - newScale) / (mMaxZoomValue - mMidZoomValue);

                    if (inScaleVal > 1)
                    {
                        interpolatedZoomVal = 1 + (inScaleVal - 1) * speedFactor;
                    }
                }
                else if ((newScale > mMinBaseZoomValue) && (newScale <= mMinZoomValue))
                {
                    speedFactor = (newScale - mMinBaseZoomValue) / (mMinZoomValue - mMinBaseZoomValue);
                    if (inScaleVal < 1)
                    {
                        interpolatedZoomVal = 1 - (1 - inScaleVal) * speedFactor;
                    }
                }

                mScreenZoomVal *= interpolatedZoomVal;
                // The render scale is the zoom times mScaleFactor, the same on both axes.
                renderElement.SetScaleValue(Neuron.CGeometry.CPointMake(mScreenZoomVal * mScaleFactor, mScreenZoomVal * mScaleFactor));
            }
        }

        public void ZoomInAnimating(bool inChangeSpeed, float inSpeed = 1.02f)
        {
            // The speed is replaced only when asked. Otherwise the previous mScreenZoomSpeed
            // stays.
            if (inChangeSpeed)
            {
                mScreenZoomSpeed = inSpeed;
            }
            // Only the direction, the speed and the animation pause are set here. Animations stay
            // running while a dialog is showing or queued.
            mZoomDirection = SCSCeneZoomDirection.eSCSCeneZoomDirectionIn;
            if (!SCDialogManager.Instance.IsShowingOrQueuedAnyDialog())
            {
                Neuron.CAnimationManager.PlayAllAnims = false;
            }
        }

        /// <summary>
        /// Same as ZoomInAnimating but sets the outward direction, and inSpeed has no default here.
        /// </summary>
        public void ZoomOutAnimating(bool inChangeSpeed, float inSpeed)
        {
            if (inChangeSpeed)
            {
                mScreenZoomSpeed = inSpeed;
            }
            mZoomDirection = SCSCeneZoomDirection.eSCSCeneZoomDirectionOut;
            if (!SCDialogManager.Instance.IsShowingOrQueuedAnyDialog())
            {
                Neuron.CAnimationManager.PlayAllAnims = false;
            }
        }
    }
}

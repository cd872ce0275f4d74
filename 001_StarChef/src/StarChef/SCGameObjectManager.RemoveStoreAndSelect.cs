/*
 * Manages how placed objects on the tile map are shown, hidden, stored, restored and selected, as
 * part of SCGameObjectManager. Catering callout icons are built once per object as a tagged child
 * render element, faded in, and later removed by that tag. Two lists of SCLockedObject entries,
 * mLockedObjects and mDefaultObjects, record objects to spawn later, and
 * UnlockObjectsFromDefaultList places them once their tiles or the restaurant tile group are
 * unlocked. Selection and touch handling run as a state machine over mGameObjectManagerState and
 * mGameObjectManagerNewObjectType. SelectAndGetObjectWithID picks the object and may retain the
 * old selection in mPreviousObject, and GameObjectTouchEndWithID acts on both and then releases
 * mPreviousObject. RemoveGameObject either discards a new object or snaps a rearranged one back to
 * its tile.
 */
using System;
using System.Collections.Generic;
using Neuron;
using UnityEngine;

namespace StarChef
{
    public partial class SCGameObjectManager
    {
        /// <summary>
        /// Shows the catering help callout on the object with id inObjectId and does nothing for an
        /// unknown id. The callout is a child of the object's render element, found by
        /// SC_HELP_INDICATOR_TAG, so it is built only on the first call and reused after that.
        /// </summary>
        public void AddCateringHelpIcon(UInt32 inObjectId, Int32 inType)
        {
            SCGameObject gameObject = GetGameObjectFromId(inObjectId);
            if (gameObject != null)
            {
                CRenderElement ele = gameObject.GetRenderElementRef();
                // This lookup by tag is what makes the method idempotent: a callout that is
                // already attached is reused rather than duplicated.
                CRenderElement arrowRenderEle = ele.ChildWithTag(SCGameObjectManager.SC_HELP_INDICATOR_TAG);
                if (arrowRenderEle == null)
                {
                    // First call for this object: clone a render element, load the delivery
                    // callout schema into it and leave it hidden with a clear colour and no
                    // graphics, so the fade-in below starts from an invisible element.
                    arrowRenderEle = SCUnityAnimationController.Instance().GetClonedRenderElement();

                    SCSchemaManager.Instance.LoadSceneSchemaForElement(arrowRenderEle, mTilemapScene.renderScene, "terrain/delivery_callout");
                    arrowRenderEle.SetTag(SCGameObjectManager.SC_HELP_INDICATOR_TAG);
                    arrowRenderEle.SetIsVisible(false);
                    arrowRenderEle.SetColor(SCDefaults.SC_CLEAR_COLOR);
                    arrowRenderEle.ClearGraphics();

                    // Layer the callout one step above the item layer child, or at 101 when no
                    // item layer exists. For example, an item layer at z-order 7 puts the callout
                    // at 8.
                    float zorder = 100;
                    CRenderElement itemLayer = ele.ChildWithTag(SC_OBJECT_ITEM_ELE_TAG);
                    if (itemLayer != null)
                    {
                        zorder = itemLayer.GetZorder();
                    }
                    arrowRenderEle.SetZOrder(zorder + 1);

                    CRect frame = arrowRenderEle.GetFrame();
                    // Centre the callout horizontally on the object and put it at a fixed y of -40
                    // in the object's frame. For example, an object 120 wide and a callout 40 wide
                    // give x = (120 - 40) / 2 = 40.
                    frame.origin.x = (ele.GetFrame().size.width - arrowRenderEle.GetFrame().size.width) / 2.0f;
                    frame.origin.y = -40.0f;
                    arrowRenderEle.SetFrame(frame);

                    ele.AddChild(arrowRenderEle);
                    // Releases the reference obtained from the clone once the element has been
                    // attached to ele with AddChild.
                    arrowRenderEle.Release();
                }

                if (arrowRenderEle != null)
                {
                    // Only a hidden callout is animated, so repeated calls while it is showing
                    // don't restart the fade or reload the guide animation. A newly built callout
                    // always passes this check because it was created hidden.
                    if (arrowRenderEle.IsVisible() == false)
                    {
                        // Show fading in animation
                        arrowRenderEle.SetIsVisible(true);
						// Alpha starts at 0 and existing animations are cleared first, so exactly
						// one fade runs, with the Init arguments 0.3 and 1.0, before the guide
						// bounce animation is loaded on the same element.
						arrowRenderEle.SetAlpha(0.0f);
                        CFadeAnimation fadeInAnim = new CFadeAnimation().Init(0.3f, 1.0f);
                        arrowRenderEle.RemoveAllAnimations();
                        arrowRenderEle.AddAnimation(fadeInAnim);

						SCSchemaManager.Instance.LoadGuideAnimationForElement(arrowRenderEle, "guide/attribute_tutorial_bounce", true);
                    }
                }
            }

        } // AddCateringHelpIcon


        /// <summary>
        /// Hides the callout found by SC_HELP_INDICATOR_TAG and detaches it from the object; a
        /// missing object or callout is ignored. Because the child is removed, the next add call
        /// builds a fresh callout. The ready-to-deliver icon uses the same tag, so this call also
        /// removes that icon.
        /// </summary>
        public void RemoveCateringHelpIcon(UInt32 inObjectId)
        {
            SCGameObject baseObject = GetGameObjectFromId(inObjectId);
            if (baseObject != null)
            {
                CRenderElement ele = baseObject.GetRenderElementRef();
                CRenderElement arrowRenderEle = ele.ChildWithTag(SCGameObjectManager.SC_HELP_INDICATOR_TAG, false);
				if (arrowRenderEle != null)
				{
					arrowRenderEle.SetIsVisible(false);
					arrowRenderEle.RemoveFromParent();
				}
            }

        } // RemoveCateringHelpIcon


        /// <summary>
        /// Runs the same build, layering and fade-in steps as AddCateringHelpIcon and also swaps in
        /// a van image on a newly built callout. Both methods use SC_HELP_INDICATOR_TAG, so a
        /// callout already attached by AddCateringHelpIcon is reused as it is and keeps its image.
        /// If the existing callout is removed first, this method builds one with the ready image.
        /// </summary>
        public void AddCateringReadyToDeliverIcon(UInt32 inObjectId)
        {
            SCGameObject gameObject = GetGameObjectFromId(inObjectId);
            if (gameObject != null)
            {
                CRenderElement ele = gameObject.GetRenderElementRef();
                // Found by the same tag as the help icon, so the two icons can't exist on one
                // object at the same time.
                CRenderElement arrowRenderEle = ele.ChildWithTag(SCGameObjectManager.SC_HELP_INDICATOR_TAG);
                if (arrowRenderEle == null)
                {
                    arrowRenderEle = SCUnityAnimationController.Instance().GetClonedRenderElement();

                    SCSchemaManager.Instance.LoadSceneSchemaForElement(arrowRenderEle, mTilemapScene.renderScene, "terrain/delivery_callout");
                    arrowRenderEle.SetTag(SC_HELP_INDICATOR_TAG);
                    arrowRenderEle.SetIsVisible(false);
                    arrowRenderEle.SetColor(SCDefaults.SC_CLEAR_COLOR);
                    arrowRenderEle.ClearGraphics();

                    // Same layering rule as the help icon: the item layer's z-order plus one, or
                    // 101 when there is no item layer.
                    int zorder = 100;
                    CRenderElement itemLayer = ele.ChildWithTag(SC_OBJECT_ITEM_ELE_TAG);
                    if (itemLayer)
                    {
                        zorder = itemLayer.GetZorder();
                    }
                    arrowRenderEle.SetZOrder(zorder + 1);

					// Horizontally centred with y fixed at -40, exactly as in AddCateringHelpIcon.
					CRect frame = arrowRenderEle.GetFrame();
					frame.origin.x = (ele.GetFrame().size.width - arrowRenderEle.GetFrame().size.width) / 2.0f;
                    frame.origin.y = -40.0f;
                    arrowRenderEle.SetFrame(frame);

					// Replaces the graphics of the callout child tagged 9818 with the finished
					// catering van image. The list from GetGraphics is cleared, refilled with that
					// one path and set back, and this only happens while the callout is being
					// built.
					CRenderElement imgObj = arrowRenderEle.ChildWithTag(9818);
					if (imgObj)
					{
						List<string> objGfxs = imgObj.GetGraphics();
                        objGfxs.Clear();
						objGfxs.Add("assets/images/ui_graphics/catering_scene/catering_van_done.png");
						imgObj.SetGraphics(objGfxs);
					}

                    ele.AddChild(arrowRenderEle);
                    arrowRenderEle.Release();
                }

                if (arrowRenderEle != null)
                {
                    // As with the help icon, only a hidden callout gets the fade-in and guide
                    // animation, so repeated calls leave a visible one untouched.
                    if (arrowRenderEle.IsVisible() == false)
                    {
                        // Show fading in animation
                        arrowRenderEle.SetIsVisible(true);
                        arrowRenderEle.SetAlpha(0.0f);
                        CFadeAnimation fadeInAnim = new CFadeAnimation().Init(0.3f, 1.0f);
                        arrowRenderEle.RemoveAllAnimations();
                        arrowRenderEle.AddAnimation(fadeInAnim);

						SCSchemaManager.Instance.LoadGuideAnimationForElement(arrowRenderEle, "guide/attribute_tutorial_bounce", true);
                    }
                }
            }

        } // AddCateringReadyToDeliverIcon


        /// <summary>
        /// Identical to RemoveCateringHelpIcon. Both icons share one tag, so either method removes
        /// whichever callout is attached.
        /// </summary>
        public void RemoveCateringReadyToDeliverIcon(UInt32 inObjectId)
        {
            SCGameObject baseObject = GetGameObjectFromId(inObjectId);
            if (baseObject != null)
            {
                CRenderElement ele = baseObject.GetRenderElementRef();
                CRenderElement arrowRenderEle = ele.ChildWithTag(SCGameObjectManager.SC_HELP_INDICATOR_TAG, false);
				if (arrowRenderEle != null)
				{
					arrowRenderEle.SetIsVisible(false);
					arrowRenderEle.RemoveFromParent();
				}
            }

        } // RemoveCateringReadyToDeliverIcon




        /// <summary>
        /// Scans mLockedObjects linearly for an entry with this entity id; mDefaultObjects is not
        /// searched. Id 0 always returns false, which matches the add methods, since they never
        /// store id 0.
        /// </summary>
        public bool IsObjectAddedToDefaultList(UInt32 inEntityId)
        {
            bool isObjectAdded = false;
            if(inEntityId > 0)
            {
                for(int lp=0;lp< mLockedObjects.Count; lp++)
                {
                    UInt32 checkEntityId = mLockedObjects[lp].mEntityId;
                    if(checkEntityId == inEntityId)
                    {
                        isObjectAdded = true;
                        break;
                    }
                }
            }
            return isObjectAdded;
        }
        /// <summary>
        /// Queues an object for the first pass of UnlockObjectsFromDefaultList, which places it
        /// once its tile is unlocked. Id 0 is ignored and duplicates aren't checked, so two calls
        /// with the same id queue two entries and both get spawned; IsObjectAddedToDefaultList can
        /// be checked beforehand.
        /// </summary>
        public void AddObjectToDefaultList(UInt32 inEntityId,CPoint inObjectPos,bool isRotated)
        {
            if (inEntityId > 0)
            {
                SCLockedObject newObj = new SCLockedObject();
                newObj.mEntityId = inEntityId;
                newObj.mObjectPos = inObjectPos;
                newObj.mIsRotated = isRotated;
                mLockedObjects.Add(newObj);
            }
        }
		/// <summary>
		/// Queues an object for the second pass of UnlockObjectsFromDefaultList. That pass runs
		/// only after the restaurant tile group is unlocked and spawns the object only when none of
		/// it is placed or in stock. Id 0 is ignored and duplicates aren't checked.
		/// </summary>
		public void AddRejectedObjectToDefaultList(UInt32 inEntityId,CPoint inObjectPos,bool isRotated)
		{
			if (inEntityId > 0)
			{
				SCLockedObject newObj = new SCLockedObject();
				newObj.mEntityId = inEntityId;
				newObj.mObjectPos = inObjectPos;
				newObj.mIsRotated = isRotated;
				mDefaultObjects.Add(newObj);
			}
		}
		/// <summary>
		/// Turns the order delivery offer on and records the current game time as the offer's
		/// activation time.
		/// </summary>
		public void SetInitialOrderDeliverOfferSetting()
		{
			SCOrderNowManager.Instance.SetOrderOfferStatus(true);

			SCUserOrderDeliveryOfferInfo orderDeliveryInfo = SCUserDetailsManager.Instance.GetOrderDeliveryOfferInfo();
			orderDeliveryInfo.SetOfferActivatedTime(SCGameTimeManager.Instance().GetCurrentTime());
		}
        /// <summary>
        /// Spawns queued objects in two passes: tile-gated entries from mLockedObjects, then, once
        /// the restaurant tile group is unlocked, entries from mDefaultObjects that the player has
        /// nowhere. Each spawned object goes through the same sequence: create at the stored tile,
        /// flip if recorded as rotated, register wall and floor ids, place, then release the local
        /// reference.
        /// </summary>
        public void UnlockObjectsFromDefaultList()
        {
            SCGameObject newObject = null;
            for (int lp = 0; lp < mLockedObjects.Count; lp++)
            {
                SCLockedObject objInfo = mLockedObjects[lp];
                CPoint objPos = objInfo.mObjectPos;
                // An entry spawns only when its tile is unlocked and it hasn't been added yet, and
                // mIsAdded stops later calls from placing it again. If GetNewTiledGameObject
                // returns null the flag stays false, so the entry is retried on the next call.
                if (SCTerrainUnlockManager.Instance.IsTileCoordUnlocked(objPos) && (objInfo.mIsAdded == false))
                {
                    UInt32 entityId = objInfo.mEntityId;
                    bool isRotated = objInfo.mIsRotated;
                    SCGameEntityTypes entityType = SCGameEntity.GetGameEntityType(entityId);
                    newObject = GetNewTiledGameObject(objInfo.mObjectPos, entityType, entityId);
                    if (newObject != null)
                    {
                        newObject.SetIsObjectFlipped(isRotated);
                        // Wall and floor pieces get their group id and base pattern id recorded
                        // with the user state before the object is placed.
                        SCUserStateManager.Instance.CheckAndAddGroupIDIfWallAndFloor(newObject);
                        SCUserStateManager.Instance.AddBasePatternIDIfWallAndFloor(newObject);
                        Instance.PlaceGameObject(newObject, true);
                        newObject.Release();
                        newObject = null;
                        objInfo.mIsAdded = true;
                    }
                }
            }
			// The second pass ignores each entry's own tile; the only gate is the restaurant tile
			// group being unlocked.
			if (SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked((int)SCDefaults.TerrainTileGroupID.RestaurantTiles) == true) {
				for (int lp = 0; lp < mDefaultObjects.Count; lp++)
				{
					SCLockedObject objInfo = mDefaultObjects[lp];
					CPoint objPos = objInfo.mObjectPos;
					UInt32 entityId = objInfo.mEntityId;
					bool isRotated = objInfo.mIsRotated;
					// mIsAdded is recomputed on every call from live counts instead of being kept
					// from earlier calls, so an entity that has any placed instance or any stock
					// counts as present. For example, 0 placed and 2 in stock gives true and
					// nothing spawns, while 0 and 0 spawns one at the stored position.
					int nObjects = GetGameObjectsOfEntityId (entityId).Count;
					int nStored = SCGameStateManager.Instance.GetCountInStock((int)entityId);
					objInfo.mIsAdded = (nObjects > 0 || nStored > 0);
					if (objInfo.mIsAdded == false)
					{
						SCGameEntityTypes entityType = SCGameEntity.GetGameEntityType(entityId);
						newObject = GetNewTiledGameObject(objPos, entityType, entityId);
						if (newObject != null)
						{
							newObject.SetIsObjectFlipped(isRotated);
							SCUserStateManager.Instance.CheckAndAddGroupIDIfWallAndFloor(newObject);
							SCUserStateManager.Instance.AddBasePatternIDIfWallAndFloor(newObject);
							Instance.PlaceGameObject(newObject, true);
							newObject.Release();
							newObject = null;
							objInfo.mIsAdded = true;
						}
						// The order wheel on the terrain is refreshed for each missing entry,
						// including when GetNewTiledGameObject returned null.
						GetTileMapScene().UpdateOrderWheelOnTerrain();
					}
				}
			}
        }


        /// <summary>
        /// Recomputes the z-orders of an object and its sub-objects from the object's tile
        /// coordinate, then finishes with SortElementLayerForObject. The entity is cast directly to
        /// SCUtilityItem, so an entity of any other type throws InvalidCastException at the
        /// dimension lookup.
        /// </summary>
        public void SetZOrderToCurrentPositionOfObject(SCGameObject inGameObject)
        {
            // Converting the tile to a position and back yields the tile coordinate the tile map
            // reports for that position, which is the one used for depth.
            CTileMap tileMap = mTilemapScene.GetTileMapInfo();
            CPoint pos = tileMap.PositionForTileCoord(inGameObject.GetTilePosition());
            CPoint tilePos = tileMap.TileCoordForPosition(pos);

            CRenderElement ele = inGameObject.GetRenderElementRef();

            CSize dimension = ((SCUtilityItem)inGameObject.GetGameEntityRef()).GetDimension();
            // Z-order is x + y minus the shorter side of the footprint. For example, tile (5, 3)
            // with a 2 x 3 footprint gives 3 + 5 - 2 = 6.
            ele.SetZOrder((Int32)(tilePos.y + tilePos.x - (dimension.width > dimension.height ? dimension.height : dimension.width)));

            List<UInt32> subObjects = inGameObject.GetSubObjects();
            if (subObjects.Count > 0)
            {
                SCUtilityItem item = inGameObject.GetGameEntityRef() as SCUtilityItem;
                if (item != null)
                {
                    for (int i = 0; i < subObjects.Count; i++)
                    {
                        SCGameObject subObject = GetGameObjectFromId(subObjects[i]);
                        if (subObject != null)
                        {
                            // Each sub-object starts at the parent's tile. For tables, garden
                            // tables and pool tables it is shifted by its slot's mItemPlace, and
                            // an index outside the sub-item list leaves it at the parent's tile.
                            // For example, a table at (5, 3) with a slot at (1, 0) gives z-order
                            // 9. Sub-objects get no footprint subtraction.
                            CPoint subObjPos = tilePos;

                            if (item.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative)
                            {
                                if (item.GetEntitySubType() == (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeTable ||
                                    item.GetEntitySubType() == (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeGardenTable ||
                                    item.GetEntitySubType() == (UInt32)SCDecorativeSubTypes.eSCDecorativeTypePoolTable
                                   )
                                {
                                    if (0 <= subObject.GetIndexOfSubItem() && subObject.GetIndexOfSubItem() < item.GetSubItems().Count)
                                    {
                                        SCSubItemInfo subItemInfo = item.GetSubItems()[subObject.GetIndexOfSubItem()];
                                        subObjPos.x += subItemInfo.mItemPlace.x;
                                        subObjPos.y += subItemInfo.mItemPlace.y;
                                    }
                                }
                            }

                            subObject.GetRenderElementRef().SetZOrder((Int32)(subObjPos.y + subObjPos.x));
                        }
                    }
                }
            }

            // Sorting the object's element layer runs after all z-orders are set, so it sees the
            // final values.
            SortElementLayerForObject(inGameObject);
        } // SetZOrderToCurrentPositionOfObject


        /// <summary>
        /// Despite its name, this method has two paths chosen by mGameObjectManagerState. In
        /// NewObject it discards the object being added and restores any object it was replacing.
        /// In every other state it keeps the object and snaps it back onto its current tile, ending
        /// redesign. Null input is ignored. The entity is cast directly to SCTiledGameEntity, so
        /// any other type throws InvalidCastException.
        /// </summary>
        public void RemoveGameObject(SCGameObject inGameObject)
        {
            if (inGameObject != null)
            {
                SCTiledGameEntity t_ge = (SCTiledGameEntity)inGameObject.GetGameEntityRef();

                if (mGameObjectManagerState == SCGameObjectManagerStates.NewObject)
                {
                    // Discard path: re-enable objects that were disabled for this placement, take
                    // the object off its layer and unregister it.
                    EnableIfAnyObjectsDisable(t_ge);
                    SCObjectLayerManager.Instance.DetachObjectFomLayer(inGameObject.GetObjectID());
                    UnregisterGameObject(inGameObject);

                    // If new added is replaced with existing then we are resetting
                    //  game stare to nothing. 
                    if (mCurrentObject.GetObjectID() == inGameObject.GetObjectID())
                    {
                        ResetGameState();
                    }

                    // If new added is a restaurant board then we are resetting all attached items.
                    if (SCGameEntityManager.Instance.IsEntityIdRestaurantBoard(t_ge.GetEntityID()) == true)
                    {
                        // Discarding a restaurant board resets the board being upgraded and
                        // everything attached to it, instead of unhiding a single object.
                        ResetUpgradingRestaurantBoard();
                    }
                    else if (mUpgradingObject != null)
                    {
                        // If we are replacing existing one then Unhidding the existing one.
                        UnHideGameObject(mUpgradingObject);

                        // A table or garden table restored from an upgrade gets its customers
                        // shown again and is registered as a table again. Pool tables aren't part
                        // of this check.
                        SCGameEntity sourceEntity = (SCGameEntity)mUpgradingObject.GetGameEntityRef();
                        if (sourceEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative)
                        {
                            if (
                                (sourceEntity.GetEntitySubType() == (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeTable) ||
                                (sourceEntity.GetEntitySubType() == (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeGardenTable)
                                )
                            {
                                mUpgradingObject.ShowCustomersOnTable();
                                SCRestaurentManager.Instance.RegisterTable(mUpgradingObject.GetObjectID());
                            }
                        }
                        // Clearing the upgrade reference means a later discard won't unhide or
                        // re-register this object a second time.
                        mUpgradingObject = null;
                    }
                }
                else
                {
                    // Snap-back path: the tile coordinate is normalised through a position round
                    // trip, as in SetZOrderToCurrentPositionOfObject.
                    CTileMap tileMap = mTilemapScene.GetTileMapInfo();
                    CPoint pos = tileMap.PositionForTileCoord(inGameObject.GetTilePosition());
                    CPoint tilePos = tileMap.TileCoordForPosition(pos);

                    // Wall decoratives and pillars get their flip recomputed for the tile they end
                    // on.
                    if (GetIsEntityIsWallDecorativeOrPillar(t_ge))
                    {
                        inGameObject.SetIsObjectFlipped(ShouldCurrentObjectBeFlipped(inGameObject, tilePos, inGameObject.GetIsObjectFlipped()));
                    }

                    inGameObject.UpdateRedesignInitialState();

                    // The frame comes from the Objects layer cell at this tile and depends on the
                    // object's state and flip.
                    CRect targetFrame = GetCellFrame(tileMap, "Objects",
                        (UInt32)tilePos.x, (UInt32)tilePos.y,
                        (SCTiledGameEntity)inGameObject.GetGameEntityRef(), (int)
                        inGameObject.GetObjectState(), inGameObject.GetIsObjectFlipped());
                    inGameObject.GetRenderElementRef().SetFrame(targetFrame);
                    // This plain x + y z-order is provisional: SetZOrderToCurrentPositionOfObject
                    // further down replaces it with the footprint-adjusted value.
                    inGameObject.GetRenderElementRef().SetZOrder((Int32)(tilePos.x + tilePos.y));

                    {   // Setting Z order for sub items.
                        // Sub-objects get frames and z-orders at their own cells, offset by their
                        // slot's mItemPlace for tables, garden tables and pool tables.
                        List<UInt32> subObjects = inGameObject.GetSubObjects();
                        if (subObjects.Count > 0)
                        {
                            SCUtilityItem item = (SCUtilityItem)inGameObject.GetGameEntityRef();
                            for (int i = 0; i < subObjects.Count; i++)
                            {
                                SCGameObject subObject = GetGameObjectFromId(subObjects[i]);
                                CPoint subObjPos = tilePos;
                                if (item.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative)
                                {
                                    if (item.GetEntitySubType() == (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeTable ||
                                        item.GetEntitySubType() == (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeGardenTable ||
                                        item.GetEntitySubType() == (UInt32)SCDecorativeSubTypes.eSCDecorativeTypePoolTable
                                       )
                                    {
                                        SCSubItemInfo subItemInfo = item.GetSubItems()[subObject.GetIndexOfSubItem()];
                                        subObjPos.x += subItemInfo.mItemPlace.x;
                                        subObjPos.y += subItemInfo.mItemPlace.y;
                                    }
                                }
                                CRect subObjTargetFrame = GetCellFrame(tileMap, "Objects",
                                    (UInt32)subObjPos.x, (UInt32)subObjPos.y,
                                    (SCTiledGameEntity)subObject.GetGameEntityRef());
                                subObject.GetRenderElementRef().SetFrame(subObjTargetFrame);
                                subObject.GetRenderElementRef().SetZOrder((Int32)(subObjPos.y + subObjPos.x));
                            }
                        }
                    }

                    SortElementLayerForObject(inGameObject);

                    // Leave redesign: re-enable objects disabled during it, set the design state
                    // to idle and clear the rearrange flag before the item is placed at its
                    // current position and reattached to its layer.
                    EnableIfAnyObjectsDisable(t_ge);
                    inGameObject.SetObjectDesignState(SCGameObjectDesignStates.eSCGameObjectStateIdle);
                    mIsSelectedToRearrange = false;

                    inGameObject.PlaceItemAtCurrentPosition();
                    SetZOrderToCurrentPositionOfObject(inGameObject);
                    SCObjectLayerManager.Instance.AttachObjectToLayer(inGameObject);

                    // Remove base element.
                    if (inGameObject.GetRenderElementRef().GetGraphics().Count > 0)
                    {
                        // The base element is hidden and emptied rather than removed.
                        // GameObjectTouchEndWithID rebuilds its cells through
                        // PrepareBaseRectElement when it finds none. This only runs when the
                        // object's own render element has graphics.
                        CRenderElement renderEle = inGameObject.GetRenderElementRef().ChildWithTag(SCGameObjectManager.SC_OBJECT_BASE_ELE_TAG);
                        if (renderEle != null)
                        {
                            // Don't remove, hide it for safety.
                            renderEle.SetIsVisible(false);
                            renderEle.RemoveAllChilds();
                        }
                    }

                }
            }
        } // RemoveGameObject


        /// <summary>
        /// Detaches the object from its layer and hides it along with each sub-object that is still
        /// found by id. UnHideGameObject reverses both steps, and RemoveGameObject uses it to bring
        /// back the object under upgrade.
        /// </summary>
        public void HideGameObject(SCGameObject inGameObject)
        {
            if (inGameObject != null)
            {
                SCObjectLayerManager.Instance.DetachObjectFomLayer(inGameObject.GetObjectID());

                inGameObject.GetRenderElementRef().SetIsVisible(false);
                List<UInt32> subObjects = inGameObject.GetSubObjects();
                for (int i = 0; i < subObjects.Count; i++)
                {
                    SCGameObject subObject = GetGameObjectFromId(subObjects[i]);
                    if (subObject != null)
                    {
                        subObject.GetRenderElementRef().SetIsVisible(false);
                    }
                }
            }
        }
        /// <summary>
        /// Mirror of HideGameObject: reattach to the layer, then show the object and each
        /// sub-object found by id.
        /// </summary>
        public void UnHideGameObject(SCGameObject inGameObject)
        {
            if (inGameObject != null)
            {
                SCObjectLayerManager.Instance.AttachObjectToLayer(inGameObject);

                inGameObject.GetRenderElementRef().SetIsVisible(true);

                List<UInt32> subObjects = inGameObject.GetSubObjects();
                for (int i = 0; i < subObjects.Count; i++)
                {
                    SCGameObject subObject = GetGameObjectFromId(subObjects[i]);
                    if (subObject != null)
                    {
                        subObject.GetRenderElementRef().SetIsVisible(true);
                    }
                }
            }
        }

        /// <summary>
        /// The object is always detached from its layer first. An object missing from
        /// mGameObjectsMap is released here and the method returns, while a registered object goes
        /// through UnregisterGameObject instead.
        /// </summary>
        public void TerminateGameObject(SCGameObject inGameObject)
        {
            if (inGameObject != null)
            {
                SCObjectLayerManager.Instance.DetachObjectFomLayer(inGameObject.GetObjectID());

                if (!mGameObjectsMap.ContainsKey(inGameObject.GetObjectID()))
                {
                    inGameObject.Release();
                    return;
                }

                UnregisterGameObject(inGameObject);
            }
        }


        /// <summary>
        /// Moves an object into the player's stock. It plays the store animation from the object's
        /// on-screen touch rect, takes an extra reference on the object and adds one to the stock
        /// count for its entity id.
        /// </summary>
        private void StoreGameObject(SCGameObject inGameObject)
        {
            if (inGameObject != null)
            {
                SCUserInterfaceScene scene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                CRenderElement ele = inGameObject.GetRenderElementRef();
                scene.ShowAddingToStoreAnimation(SCUserInterfaceManager.Instance().GetUIRect(ele.GetTouchRect()), inGameObject);
                inGameObject.Retain();

                SCGameEntity gameEntity = inGameObject.GetGameEntityRef();
                UInt32 entitySubType = gameEntity.GetEntitySubType();
                // Special walls and floors of the restaurant, kitchen and garden stay visible and
                // on their layer. Every other object is hidden, detached from its layer and marked
                // as moved to store.
                if ((gameEntity.GetEntityType() != SCGameEntityTypes.eSCGameEntityTypeDecorative) ||
                    (entitySubType != (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeSpecialWall &&
                     entitySubType != (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor &&
                     entitySubType != (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialWall &&
                     entitySubType != (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialFloor &&
                     entitySubType != (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall &&
                     entitySubType != (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor))
                {
                    ele.SetIsVisible(false);
                    SCObjectLayerManager.Instance.DetachObjectFomLayer(inGameObject.GetObjectID());
                    inGameObject.SetMovedToStore();
                }

                // Stock rises by exactly one for every stored object, special walls and floors
                // included.
                SCGameStateManager.Instance.AddToStock((int)gameEntity.GetEntityID(), 1);

                if (gameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative)
                {
                    if (entitySubType == 24u)
                    {
                        EnableAllObjects();
                    }
                }
            }

        } // StoreGameObject

        /// <summary>
        /// Only plays the store animation for a replaceable entity into the given frame; no stock
        /// count or object state changes here.
        /// </summary>
        public void StoreReplaceableGameObject(CRect inFrame, SCGameEntity inGameEntity, GameObject inElement = null)
        {
            SCUserInterfaceScene scene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
            scene.ShowAddingToStoreAnimationForReplaceableGameObject(inFrame, inGameEntity, inElement);
        }

        /// <summary>
        /// Terminates a stored object unless it is a decorative wall or floor of any kind, normal
        /// or special, in the restaurant, kitchen or garden. Those twelve subtypes are left
        /// untouched.
        /// </summary>
        public void RemoveStoredGameObject(SCGameObject inGameObject)
        {
            if (inGameObject != null)
            {
                SCGameEntity gameEntity = inGameObject.GetGameEntityRef();
                UInt32 entitySubType = gameEntity.GetEntitySubType();
                if ((gameEntity.GetEntityType() != SCGameEntityTypes.eSCGameEntityTypeDecorative) ||
                    (entitySubType != (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeSpecialWall &&
                     entitySubType != (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor &&
                     entitySubType != (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialWall &&
                     entitySubType != (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialFloor &&
                     entitySubType != (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall &&
                     entitySubType != (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor &&

                     entitySubType != (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeWall &&
                     entitySubType != (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeFloor &&
                     entitySubType != (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWall &&
                     entitySubType != (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor &&
                     entitySubType != (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeGardenWall &&
                     entitySubType != (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor)
                   )
                {
                    TerminateGameObject(inGameObject);
                }
            }

        }


        /// <summary>
        /// Only NewObject drops back to Idle; any other state is left unchanged.
        /// SetCurrentGameState is called without a type, so the new-object type also becomes
        /// Rearrange.
        /// </summary>
        public void ResetGameState()
        {
            if (mGameObjectManagerState == SCGameObjectManagerStates.NewObject)
            {
                SetCurrentGameState(SCGameObjectManagerStates.Idle);
            }
        }

        /// <summary>
        /// The type defaults to Rearrange, so every call that passes only a state also resets
        /// mGameObjectManagerNewObjectType.
        /// </summary>
        public void SetCurrentGameState(SCGameObjectManagerStates inGameObjectManagerState, SCGameObjectManagerNewObjectType inGameObjectManagerNewObjectType = SCGameObjectManagerNewObjectType.Rearrange)
        {
            mGameObjectManagerState = inGameObjectManagerState;
            mGameObjectManagerNewObjectType = inGameObjectManagerNewObjectType;
        }



        /// <summary>
        /// Releases and clears mCurrentObject, and does nothing when it is already null.
        /// </summary>
        public void ResetCurrentObject()
        {
            if (mCurrentObject != null)
            {
                mCurrentObject.Release();
                mCurrentObject = null;
            }
        }
        /// <summary>
        /// Resolves a tapped object id to the object that should be acted on, depending on the
        /// current state and mode. It may update mPreviousObject, mTempReplaceableObject,
        /// mCanReplaceObject, mIsTappedCurrentObject and the new-object type along the way.
        /// </summary>
        public SCGameObject SelectAndGetObjectWithID(uint inObjectID)
        {
            SCGameObject gameObject = null;


            if (mGameObjectManagerState == SCGameObjectManagerStates.ReArrange)
            {
                if (CanRearrangeSelectedObject(inObjectID) == true)
                {
                    // Tapping a different object moves the old current object into mPreviousObject
                    // with an extra reference, releasing any earlier one first, so
                    // GameObjectTouchEndWithID can finish or cancel its edit. mCurrentObject
                    // itself is not changed here.
                    if (mCurrentObject == null || (mCurrentObject != null && mCurrentObject.GetObjectID() != inObjectID))
                    {
                        if (mCurrentObject != null)
                        {
                            if (mPreviousObject != null)
                            {
                                mPreviousObject.Release();
                                mPreviousObject = null;
                            }
                            mPreviousObject = mCurrentObject;
                            mPreviousObject.Retain();
                        }
                        mIsSelectedToRearrange = false;
                        gameObject = GetGameObjectFromId(inObjectID);
                        // A rearrangeable object selects Rearrange mode and any other object
                        // selects Replace. An id with no object hides the placement control, shows
                        // the redesign scene and returns null.
                        if (gameObject != null && gameObject.GetGameEntityRef().GetCanRearrange())
                        {
                            mGameObjectManagerNewObjectType = SCGameObjectManagerNewObjectType.Rearrange;
                            mCanReplaceObject = false;
                        }
                        else if (gameObject != null && !gameObject.GetGameEntityRef().GetCanRearrange())
                        {
                            mGameObjectManagerNewObjectType = SCGameObjectManagerNewObjectType.Replace;
                            mCanReplaceObject = false;
                        }
                        else
                        {
                            SCUserInterfaceManager.Instance().HidePlacementControlAndShowRedesignScene();
                        }
                    }
                    else if (mCurrentObject.GetObjectID() == inObjectID)
                    {
                        // Tapping the current object again sets mIsTappedCurrentObject and, for a
                        // non-rearrangeable object, selects it as a replaceable object.
                        mIsTappedCurrentObject = true;
                        gameObject = mCurrentObject;

                        if (gameObject != null)
                        {
                            if (!gameObject.GetGameEntityRef().GetCanRearrange())
                            {
                                SelectedReplacableObject(gameObject.GetObjectID());
                            }
                        }
                    }
                }
                else
                {
                    // When the tapped id may not be rearranged, the current selection is kept and
                    // returned.
                    gameObject = mCurrentObject;
                }
            }

            else if (mGameObjectManagerState == SCGameObjectManagerStates.Idle)
            {
                // Idle: a plain lookup by id with no state changes.
                gameObject = GetGameObjectFromId(inObjectID);
            }

            else if (mGameObjectManagerState == SCGameObjectManagerStates.NewObject &&
                mGameObjectManagerNewObjectType == SCGameObjectManagerNewObjectType.Replace)
            {
                // mCanReplaceObject becomes true only when the tapped object is the current one.
                mCanReplaceObject = false;
                if (mCurrentObject != null && mCurrentObject.GetObjectID() == inObjectID)
                {
                    gameObject = mCurrentObject;
                    mCanReplaceObject = true;
                }
                else if (IsObjectValidForReplacement(inObjectID))
                {
                    // Before switching to a new replacement target, the current object is stashed
                    // in mTempReplaceableObject with an extra reference. Only a non-rearrangeable
                    // target is returned; a rearrangeable one gives null.
                    if (mCurrentObject != null)
                    {
                        mTempReplaceableObject = mCurrentObject;
                        mTempReplaceableObject.Retain();
                    }

                    gameObject = GetGameObjectFromId(inObjectID);

                    if (gameObject != null)
                    {
                        if (gameObject.GetGameEntityRef().GetCanRearrange() == true)
                        {
                            gameObject = null;
                        }
                    }
                }
                else
                {
                    gameObject = GetGameObjectFromId(inObjectID);

                    if (gameObject != null)
                    {
                        if (gameObject.GetGameEntityRef().GetCanRearrange() == true || gameObject.GetGameEntityRef().GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeSpecial)
                        {
                            gameObject = null;
                        }
                    }

                    gameObject = mCurrentObject;
                }
            }

            else if (mGameObjectManagerState == SCGameObjectManagerStates.NewObject &&
                     mGameObjectManagerNewObjectType == SCGameObjectManagerNewObjectType.Rearrange &&
                     mCurrentObject != null)
            {
                // In Rearrange mode with an object being added, the object being added is always
                // returned and a tap on it is flagged.
                if (mCurrentObject.GetObjectID() == inObjectID)
                {
                    mIsTappedCurrentObject = true;
                }

                gameObject = mCurrentObject;
            }

            else if (mGameObjectManagerState == SCGameObjectManagerStates.Continues)
            {
                // Continues: the current object when the id matches it, otherwise a lookup by id.
                gameObject = mCurrentObject;
                if (mCurrentObject == null || mCurrentObject.GetObjectID() != inObjectID)
                {
                    gameObject = GetGameObjectFromId(inObjectID);
                }
            }

            // Any state or combination not matched above returns null, for example NewObject in
            // Rearrange mode with no current object.
            return gameObject;
        }//SelectAndGetObjectWithID

        /// <summary>
        /// Finishes a tap in ReArrange state. The previous selection is snapped back or has its
        /// special wall or floor edit cancelled, and the current object enters redesign or replace
        /// selection. In every state it then releases mPreviousObject.
        /// </summary>
        public void GameObjectTouchEndWithID(Int32 inObjectID)
        {
            if (mGameObjectManagerState == SCGameObjectManagerStates.ReArrange)
            {
                // The previous selection is only handled when the touch ended on a different
                // object.
                if (mPreviousObject != null && mPreviousObject.GetObjectID() != inObjectID)
                {
                    SCGameEntity mPreviousObjectEntityRef = mPreviousObject.GetGameEntityRef();
                    if (mPreviousObject != null && mPreviousObjectEntityRef != null && mPreviousObjectEntityRef.GetCanRearrange())
                    {
                        if (mPreviousObject.GetObjectDesignState() == SCGameObjectDesignStates.eSCGameObjectStateRedesigning)
                        {
                            // A rearrangeable previous object that is still being redesigned is
                            // snapped back to its tile. The state here is ReArrange, so
                            // RemoveGameObject takes its snap-back path, not the discard path.
                            RemoveGameObject(mPreviousObject);
                        }
                    }
                    else if (mPreviousObject != null && mPreviousObjectEntityRef != null && !mPreviousObjectEntityRef.GetCanRearrange() && mCurrentObject != null)
                    {
                        SCGameEntity mCurrentObjectEntityRef = mCurrentObject.GetGameEntityRef();
                        UInt32 mPreviousObjectEntityRefEntitySubType = mPreviousObjectEntityRef.GetEntitySubType();
                        UInt32 mCurrentObjectEntityRefEntitySubType = mCurrentObjectEntityRef.GetEntitySubType();


                        // A previous special wall or floor has its pending edit cancelled unless
                        // the current object has the same decorative subtype. For example, a
                        // previous SpecialWall with a current KitchenSpecialWall cancels, but a
                        // previous SpecialWall with a current SpecialWall does not.
                        if (mPreviousObjectEntityRef.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative && mPreviousObjectEntityRefEntitySubType == (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeSpecialWall)
                        {
                            if (mCurrentObjectEntityRef.GetEntityType() != SCGameEntityTypes.eSCGameEntityTypeDecorative ||
                                mCurrentObjectEntityRefEntitySubType != (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeSpecialWall)
                            {
                                // Will do the cancel operation for clear from walllayer.
                                SCWallManager.Instance.RearrangeModeCancelSpecialWallWithObject(mPreviousObject);
                            }
                        }
                        else if (mPreviousObjectEntityRef.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative && mPreviousObjectEntityRefEntitySubType == (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialWall)
                        {
                            if (mCurrentObjectEntityRef.GetEntityType() != SCGameEntityTypes.eSCGameEntityTypeDecorative ||
                                mCurrentObjectEntityRefEntitySubType != (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialWall)
                            {
                                // Will do the cancel operation for clear from walllayer.
                                SCWallManager.Instance.RearrangeModeCancelSpecialWallWithObject(mPreviousObject);
                            }
                        }
                        else if (mPreviousObjectEntityRef.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative && mPreviousObjectEntityRefEntitySubType == (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall)
                        {
                            if (mCurrentObjectEntityRef.GetEntityType() != SCGameEntityTypes.eSCGameEntityTypeDecorative ||
                                mCurrentObjectEntityRefEntitySubType != (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall)
                            {
                                // Will do the cancel operation for clear from walllayer.
                                SCWallManager.Instance.RearrangeModeCancelSpecialWallWithObject(mPreviousObject);
                            }
                        }
                        else if (mPreviousObjectEntityRef.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative && mPreviousObjectEntityRefEntitySubType == (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor)
                        {
                            if (mCurrentObjectEntityRef.GetEntityType() != SCGameEntityTypes.eSCGameEntityTypeDecorative ||
                                mCurrentObjectEntityRefEntitySubType != (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor)
                            {
                                // Will do the cancel operation for clear from floorlayer.
                                SCFloorManager.Instance.RearrangeModeCancelSpecialFloorWithObject(mPreviousObject);
                            }
                        }
                        else if (mPreviousObjectEntityRef.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative && mPreviousObjectEntityRefEntitySubType == (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialFloor)
                        {
                            if (mCurrentObjectEntityRef.GetEntityType() != SCGameEntityTypes.eSCGameEntityTypeDecorative ||
                                mCurrentObjectEntityRefEntitySubType != (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialFloor)
                            {
                                // Will do the cancel operation for clear from floorlayer.
                                SCFloorManager.Instance.RearrangeModeCancelSpecialFloorWithObject(mPreviousObject);
                            }
                        }
                        else if (mPreviousObjectEntityRef.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative && mPreviousObjectEntityRefEntitySubType == (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor)
                        {
                            if (mCurrentObjectEntityRef.GetEntityType() != SCGameEntityTypes.eSCGameEntityTypeDecorative ||
                                mCurrentObjectEntityRefEntitySubType != (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor)
                            {
                                // Will do the cancel operation for clear from floorlayer.
                                SCFloorManager.Instance.RearrangeModeCancelSpecialFloorWithObject(mPreviousObject);
                            }
                        }
                    }
                }
                    if (mCurrentObject != null)
                    {
                        SCGameEntity mCurrentObjectEntityRef = mCurrentObject.GetGameEntityRef();
                        if (mCurrentObjectEntityRef != null && mCurrentObjectEntityRef.GetCanRearrange())
                        {
                            // Entering redesign happens once. If the object is already redesigning
                            // these steps are skipped and only the controls and base tint below
                            // are refreshed.
                            if (mCurrentObject.GetObjectDesignState() != SCGameObjectDesignStates.eSCGameObjectStateRedesigning)
                            {
                                RevertAllRedesigningObject();
                                mTilemapScene.ObjectSelectedOfType(mCurrentObject.GetGameEntityRef());
                                mCurrentObject.GetRenderElementRef().BringToFront();
                                BringCropToFrontIfSoilPlot(mCurrentObject);
                                SetRedesignStateForObject(mCurrentObject);
                                mCurrentObject.SetRedesignInitialState();
                                // The object is taken off its layer while being moved;
                                // RemoveGameObject's snap-back path attaches it again.
                                SCObjectLayerManager.Instance.DetachObjectFomLayer(mCurrentObject.GetObjectID());
                                CheckAndDisableRequiredObjects(mCurrentObjectEntityRef);
                                mIsSelectedToRearrange = true;
                            }

                            ShowRedesignControlForObject(mCurrentObject);
                            // Base cells are built on demand when empty, then all tinted green
                            // when the object can be placed at its current position and red
                            // otherwise.
                            CRenderElement baseEle = mCurrentObject.GetRenderElementRef().ChildWithTag(SC_OBJECT_BASE_ELE_TAG);
                            if (baseEle != null)
                            {
                                List<CRenderElement> cells = baseEle.GetSubElements();
                                if (cells.Count == 0)
                                {
                                    PrepareBaseRectElement(mCurrentObject);
                                    cells = baseEle.GetSubElements();
                                }
                                if (mCurrentObject.CanItemBePlacedAtCurrentPosition())
                                {
                                    for (int i = 0; i < cells.Count; i++)
                                    {
                                        if (cells[i] != null)
                                        {
                                            cells[i].SetColor(SCDefaults.SC_GREEN_LT_COLOR);
                                        }
                                    }
                                }
                                else
                                {
                                    for (int i = 0; i < cells.Count; i++)
                                    {
                                        if (cells[i] != null)
                                        {
                                            cells[i].SetColor(SCDefaults.SC_RED_LT_COLOR);
                                        }
                                    }
                                }
                                baseEle.SetIsVisible(true);
                                baseEle.SetIsObjectBaseElement(true);
                            }
                        }
                        else if (mCurrentObjectEntityRef != null && !mCurrentObjectEntityRef.GetCanRearrange())
                        {
                            // A non-rearrangeable current object is selected as a replaceable
                            // object instead of entering redesign.
                            SelectedReplacableObject(mCurrentObject.GetObjectID());

                            SCReplaceableObject replacableObject = mCurrentObject as SCReplaceableObject;
                            if (replacableObject != null)
                            {
                                // A replaceable object whose special pattern hasn't been modified
                                // leaves redesign: the placement control is hidden and all
                                // redesigning objects are reverted.
                                if (replacableObject.GetIsSpecialPatternModified() == false)
                                {
                                    SCUserInterfaceManager.Instance().HidePlacementControlAndShowRedesignScene();
                                    RevertAllRedesigningObject();
                                }
                            }
                        }
                    }
            }

            // Runs in every state and releases the reference taken in SelectAndGetObjectWithID, so
            // mPreviousObject only lives for one select and touch-end pair.
            if (mPreviousObject != null)
            {
                mPreviousObject.Release();
                mPreviousObject = null;
            }

        } // GameObjectTouchEndWithID


        /// <summary>
        /// Decides whether a touch belongs to the current selection before other handlers see it.
        /// &amp;&amp; binds tighter than ||, so each condition is a pair of state and new-object
        /// type.
        /// </summary>
        public Boolean HandleGameObjectTouchBegin(CPoint inTouchPoint)
        {
            bool touchHandled = false;

            if (mGameObjectManagerState == SCGameObjectManagerStates.ReArrange && mGameObjectManagerNewObjectType == SCGameObjectManagerNewObjectType.Rearrange ||
                mGameObjectManagerState == SCGameObjectManagerStates.NewObject && mGameObjectManagerNewObjectType == SCGameObjectManagerNewObjectType.Rearrange)
            {
                if (mCurrentObject != null)
                {
                    // A touch inside the current object's touch rect stores the offset from the
                    // object to the touch point, for use while dragging, and claims the touch.
                    if (CGeometry.CRectContainsPoint(mCurrentObject.GetRenderElementRef().GetTouchRect(), inTouchPoint))
                    {
                        //  Tapped on current object.
                        mObjectTouchPointOffset = CalculateObjectTouchPointOffset(inTouchPoint);
                        touchHandled = true;
                        return touchHandled;
                    }
                }
            }
            if (mGameObjectManagerState == SCGameObjectManagerStates.NewObject && mGameObjectManagerNewObjectType == SCGameObjectManagerNewObjectType.Replace ||
                mGameObjectManagerState == SCGameObjectManagerStates.ReArrange && mGameObjectManagerNewObjectType == SCGameObjectManagerNewObjectType.Replace)
            {
                if (mCurrentObject != null)
                {
                    // In Replace mode the touch is handled entirely by
                    // HandleTouchBeginForReplaceableObject, whatever it returns.
                    touchHandled = HandleTouchBeginForReplaceableObject(inTouchPoint);
                    return touchHandled;
                }
            }
            // A touch in Continues state drops the manager back to Idle and is reported as not
            // handled.
            if (mGameObjectManagerState == SCGameObjectManagerStates.Continues)
            {
                SetCurrentGameState(SCGameObjectManagerStates.Idle);
            }

            return touchHandled;

        } // HandleGameObjectTouchBegin



    } // class SCGameObjectManager



}  // namespace StarChef

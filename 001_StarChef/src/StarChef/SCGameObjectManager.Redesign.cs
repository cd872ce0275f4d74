/*
 * Implements the redesign mode of the game object manager, where the player places, replaces,
 * flips, rearranges and stores objects on the tile map. It copies the flip state of a wall piece
 * from its neighbours and checks whether a footprint fits on unlocked, allowed tiles. It buys or
 * restores wall and floor patterns from stock, and chooses which redesign controls to show. Most
 * methods read shared manager state: mGameObjectManagerState, mGameObjectManagerNewObjectType,
 * mCurrentObject, mTilemapScene and mGameObjectsList. DisableUnusedObjects and EnableAllObjects
 * branch the same way on that state. CheckAndDisableRequiredObjects and EnableIfAnyObjectsDisable
 * wrap them for a decorative subtype 24.
 */
using Neuron;
using System.Collections.Generic;

namespace StarChef
{
    public partial class SCGameObjectManager
    {
        /// <summary>
        /// Returns the flip state that a wall decorative or pillar should take, copied from an
        /// adjacent SCWallObject. Any other entity keeps inPreviousState, and so does a piece with
        /// no wall object at either probed tile. The first probe is one entity width toward smaller
        /// x. Only if that tile holds no wall object does it probe one entity height toward smaller
        /// y, at the original x. Example: a 2x1 piece at (10,5) probes (8,5), then (10,4).
        /// </summary>
        public bool ShouldCurrentObjectBeFlipped(SCGameObject inGameObject, CPoint inTileCoord, bool inPreviousState)
        {
            bool theFlipState = inPreviousState;
            if (GetIsEntityIsWallDecorativeOrPillar(inGameObject.GetGameEntityRef()))
            {
                // The direct cast throws InvalidCastException if the entity is not an
                // SCTiledGameEntity. The dimension supplies both probe offsets.
                CSize theEntityDimension = ((SCTiledGameEntity)inGameObject.GetGameEntityRef()).GetDimension();
                inTileCoord.x -= theEntityDimension.width;

                // Reads the object layer, not the terrain, so only objects placed on that layer
                // are candidates. The int id is reinterpreted as uint for the lookup.
                int theObjectID = SCObjectLayerManager.Instance.GetObjectIdForCoordinate(inTileCoord, SCGameObjectLayer.eGameObjectLayerObject);
                SCWallObject theWallObject = Instance.GetGameObjectFromId((uint)theObjectID) as SCWallObject;

                // The `as` cast gives null both for a non-wall object and for a null lookup
                // result, and either case moves on to the second probe.
                if (theWallObject != null)
                {
                    theFlipState = theWallObject.GetIsObjectFlipped();
                }
                else
                {
                    // Undoes the x shift first, so the second probe differs from the original
                    // coordinate only in y.
                    inTileCoord.x += theEntityDimension.width;
                    inTileCoord.y -= theEntityDimension.height;
                    theObjectID = SCObjectLayerManager.Instance.GetObjectIdForCoordinate(inTileCoord, SCGameObjectLayer.eGameObjectLayerObject);
                    theWallObject = Instance.GetGameObjectFromId((uint)theObjectID) as SCWallObject;
                    if (theWallObject != null)
                    {
                        theFlipState = theWallObject.GetIsObjectFlipped();
                    }
                }
            }
            return theFlipState;
        }
        /// <summary>
        /// Acts in only two situations. The first is placing a new object in Replace mode. The
        /// second is a Rearrange-type placement or rearrangement whose selected entity is a
        /// decorative subtype 24. In every other state it changes nothing. Inside those cases it
        /// walks mGameObjectsList and calls EnabledObjectWithAlpha with true, the object's current
        /// render visibility and alpha 1, on each object outside the excluded groups. Null entries,
        /// and objects without an entity, are skipped.
        /// </summary>
        public void EnableAllObjects()
        {
            if (mGameObjectManagerState == SCGameObjectManagerStates.NewObject && mGameObjectManagerNewObjectType == SCGameObjectManagerNewObjectType.Replace)
            {
                // Replace mode reads the tilemap scene's selection, which must be non-null here.
                // Its type and subtype decide which of the two decorative subtype groups is
                // treated as the selection's own group.
                SCGameEntityTypes theEntityType = mTilemapScene.GetSelectedGameEntity().GetEntityType();
                uint theEntitySubType = mTilemapScene.GetSelectedGameEntity().GetEntitySubType();
                if (theEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative)
                {
                    // Selected decorative in {2,4,16,17,27,28}. Objects of that same group plus
                    // decorative subtype 13 are not touched, nor are terrain, store, or
                    // decoratives of the other group {3,14,25,5,15,26}. Every remaining object is
                    // enabled at alpha 1. Example: selecting subtype 4 leaves a subtype 16 or 13
                    // decorative untouched but enables an appliance.
                    if (theEntitySubType == 2 || theEntitySubType == 4 || theEntitySubType == 16 || theEntitySubType == 17||theEntitySubType==27||theEntitySubType==28)
                    {
                        for (int i = 0; i < mGameObjectsList.Count; i++)
                        {
                            SCGameObject theTempObject = mGameObjectsList[i];
                            if (theTempObject != null && theTempObject.GetGameEntityRef() != null)
                            {
                                SCGameEntityTypes theType = theTempObject.GetGameEntityRef().GetEntityType();
                                uint theGameSubType = theTempObject.GetGameEntityRef().GetEntitySubType();

                                // Passes a non-decorative object whatever its subtype. A
                                // decorative passes only if its subtype is outside the selection's
                                // group and outside 13.
                                if (theType != SCGameEntityTypes.eSCGameEntityTypeDecorative ||
                                   (theGameSubType != 2 && theGameSubType != 4 && theGameSubType != 16 && theGameSubType != 17&&theGameSubType!=27&&theGameSubType!=28&&theGameSubType!=13))
                                {
                                    // Terrain and store objects are never given a call in this
                                    // branch.
                                    if (theType != SCGameEntityTypes.eSCGameEntityTypeTerrain && theType != SCGameEntityTypes.eSCGameEntityTypeStore)
                                    {
                                        // Customers, actors and any remaining object with subtype
                                        // 16 are enabled here. A decorative subtype 16 was already
                                        // filtered out above, so only other types can match that
                                        // subtype test.
                                        if (theType == SCGameEntityTypes.eSCGameEntityTypeCustomer ||
                                            theType == SCGameEntityTypes.eSCGameEntityTypeActor ||
                                            theType == SCGameEntityTypes.eSCGameEntityTypeActor ||
                                            theGameSubType == 16)
                                        {
                                            theTempObject.EnabledObjectWithAlpha(true, theTempObject.GetRenderElementRef().IsVisible(), 1f);
                                        }
                                        else if (theType == SCGameEntityTypes.eSCGameEntityTypeParkingLotPart)
                                        {
                                            // This branch checks the render element for null
                                            // before reading its visibility. The other branches
                                            // read IsVisible directly, so their objects must have
                                            // a render element.
                                            if (theTempObject != null && theTempObject.GetRenderElementRef() != null)
                                            {
                                                theTempObject.EnabledObjectWithAlpha(true, theTempObject.GetRenderElementRef().IsVisible(), 1f);
                                            }
                                        }
										else if(theType==SCGameEntityTypes.eSCGameEntityTypeDecorative)
										{
											// The empty body means decoratives of the other group
											// receive no call at all and keep whatever enabled
											// state and alpha they already had.
											if(theGameSubType == 3 
												|| theGameSubType == 14 
												||theGameSubType==25
												||theGameSubType==5
												||theGameSubType==15
												||theGameSubType==26)
											{

											}
											else
											{
												theTempObject.EnabledObjectWithAlpha(true, theTempObject.GetRenderElementRef().IsVisible(), 1f);
											}
										}
                                        else
                                        {
                                            // Reached by any type other than customer, actor,
                                            // parking-lot part, decorative, terrain or store, for
                                            // example appliances, storage or pool party guests.
                                            theTempObject.EnabledObjectWithAlpha(true, theTempObject.GetRenderElementRef().IsVisible(), 1f);
                                        }
                                    }

                                }
                            }
                        }
                    }
                    else if (theEntitySubType == 3 || theEntitySubType == 14 || theEntitySubType == 25 || theEntitySubType == 5 || theEntitySubType == 15||theEntitySubType==26)
                    {
                        for (int i = 0; i < mGameObjectsList.Count; i++)
                        {
                            SCGameObject theTempObject = mGameObjectsList[i];
                            if (theTempObject != null && theTempObject.GetGameEntityRef() != null)
                            {
                                SCGameEntityTypes theType = theTempObject.GetGameEntityRef().GetEntityType();
                                uint theTempSubType = theTempObject.GetGameEntityRef().GetEntitySubType();
                                if (theType != SCGameEntityTypes.eSCGameEntityTypeDecorative ||
                                    (theTempSubType != 3 && theTempSubType != 14 && theTempSubType != 25 && theTempSubType != 5 && theTempSubType != 15&&theTempSubType!=26))
                                {
                                    if (theType != SCGameEntityTypes.eSCGameEntityTypeTerrain && theType != SCGameEntityTypes.eSCGameEntityTypeStore)
                                    {
                                        // Customers, actors and pool party guests are enabled at
                                        // alpha 1, the same call every other kind reaching this
                                        // point gets.
                                        if (theType == SCGameEntityTypes.eSCGameEntityTypeCustomer 
                                            || theType == SCGameEntityTypes.eSCGameEntityTypeActor 
                                            || theType == SCGameEntityTypes.eSCGameEntityTypeActor 
                                            || theType == SCGameEntityTypes.eSCGameEntityTypePoolPartyGuest)
                                        {
                                            theTempObject.EnabledObjectWithAlpha(true, theTempObject.GetRenderElementRef().IsVisible(), 1f);
                                        }
                                        else if (theType == SCGameEntityTypes.eSCGameEntityTypeParkingLotPart)
                                        {
                                            if (theTempObject != null && theTempObject.GetRenderElementRef() != null)
                                            {
                                                theTempObject.EnabledObjectWithAlpha(true, theTempObject.GetRenderElementRef().IsVisible(), 1f);
                                            }
                                        }
                                        else
                                        {
                                            // The decorative subtype test and the fall-through
                                            // make the same call, so each object reaching this
                                            // else is enabled at alpha 1 whatever its subtype. The
                                            // `continue` only keeps it from receiving that call a
                                            // second time.
                                            if (theType == SCGameEntityTypes.eSCGameEntityTypeDecorative)
                                            {
                                                if (theTempSubType == 2 
                                                    || theTempSubType == 16 
                                                    ||theTempSubType==27
                                                    || theTempSubType == 4 
                                                    || theTempSubType == 17
                                                    ||theTempSubType==28
                                                    ||theTempSubType==13)
                                                {
                                                    theTempObject.EnabledObjectWithAlpha(true, theTempObject.GetRenderElementRef().IsVisible(), 1f);
                                                    continue;
                                                }

                                            }
                                            theTempObject.EnabledObjectWithAlpha(true, theTempObject.GetRenderElementRef().IsVisible(), 1f);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (mGameObjectManagerState == SCGameObjectManagerStates.NewObject || mGameObjectManagerState == SCGameObjectManagerStates.ReArrange)
            {
                // This branch runs only for the Rearrange new-object type, whether the state is
                // NewObject or ReArrange. Replace in NewObject state was handled above.
                if (mGameObjectManagerNewObjectType == SCGameObjectManagerNewObjectType.Rearrange)
                {
                    // The reference entity is the scene's selection while placing a new object,
                    // and mCurrentObject's entity while rearranging. mCurrentObject must be
                    // non-null in ReArrange state. A null entity means nothing is changed.
                    SCGameEntity theSelectedEntity = null;
                    if (mGameObjectManagerState == SCGameObjectManagerStates.NewObject)
                    {
                        theSelectedEntity = mTilemapScene.GetSelectedGameEntity();
                    }
                    else if (mGameObjectManagerState == SCGameObjectManagerStates.ReArrange)
                    {
                        theSelectedEntity = mCurrentObject.GetGameEntityRef();
                    }
                    if (theSelectedEntity != null)
                    {
                        SCGameEntityTypes theEntityType = theSelectedEntity.GetEntityType();
                        uint theEntitySubType = theSelectedEntity.GetEntitySubType();
                        // Only a decorative subtype 24 selection does work in this mode. Other
                        // subtype 24 decoratives are skipped. Terrain, store, customers, actors,
                        // pool party guests and parking-lot parts are never touched.
                        if (theEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && theEntitySubType == 24)
                        {
                            for (int i = 0; i < mGameObjectsList.Count; i++)
                            {
                                SCGameObject theTempObject = mGameObjectsList[i];
                                if (theTempObject != null && theTempObject.GetGameEntityRef() != null)
                                {
                                    SCGameEntityTypes theType = theTempObject.GetGameEntityRef().GetEntityType();
                                    uint theTempSubType = theTempObject.GetGameEntityRef().GetEntitySubType();
                                    if (theType != SCGameEntityTypes.eSCGameEntityTypeDecorative || theTempSubType != 24)
                                    {
                                        if (theType != SCGameEntityTypes.eSCGameEntityTypeTerrain
                                            && theType != SCGameEntityTypes.eSCGameEntityTypeStore
                                            && theType != SCGameEntityTypes.eSCGameEntityTypeCustomer
                                            && theType != SCGameEntityTypes.eSCGameEntityTypeActor
                                            && theType != SCGameEntityTypes.eSCGameEntityTypePoolPartyGuest
                                            && theType != SCGameEntityTypes.eSCGameEntityTypeParkingLotPart)
                                        {
                                            // Every object past the type filter is enabled at
                                            // alpha 1. The subtype list only decides whether
                                            // `continue` skips a second identical call.
                                            if (theType == SCGameEntityTypes.eSCGameEntityTypeDecorative)
                                            {
                                                if (theTempSubType == 3 ||
                                                    theTempSubType == 14 ||
                                                    theTempSubType == 25 ||
                                                    theTempSubType == 5 ||
                                                    theTempSubType == 15||
                                                    theTempSubType==26||
                                                    theTempSubType == 2 ||
                                                    theTempSubType == 16 ||
                                                    theTempSubType == 27 ||
                                                    theTempSubType == 4 ||
                                                    theTempSubType == 17||
                                                    theTempSubType==28||
                                                    theTempSubType == 13)
                                                {
                                                    theTempObject.EnabledObjectWithAlpha(true, theTempObject.GetRenderElementRef().IsVisible(), 1f);
                                                    continue;
                                                }
                                            }
                                            theTempObject.EnabledObjectWithAlpha(true, theTempObject.GetRenderElementRef().IsVisible(), 1f);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Mirrors EnableAllObjects branch for branch. The same states, selection and exclusion
        /// filters decide which objects are reached, so with unchanged state the two methods touch
        /// the same set of objects. Here it passes false, with alpha 0, 0.3, 0.5 or 1 depending on
        /// the object's kind. The scene's selection must be non-null in Replace mode, and
        /// mCurrentObject in ReArrange state.
        /// </summary>
        public void DisableUnusedObjects()
        {
            if (mGameObjectManagerState == SCGameObjectManagerStates.NewObject && mGameObjectManagerNewObjectType == SCGameObjectManagerNewObjectType.Replace)
            {
                SCGameEntityTypes theEntityType = mTilemapScene.GetSelectedGameEntity().GetEntityType();
                uint theEntitySubType = mTilemapScene.GetSelectedGameEntity().GetEntitySubType();
                if (theEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative)
                {
                    if (theEntitySubType == 2 || theEntitySubType == 4 || theEntitySubType == 16 || theEntitySubType == 17||theEntitySubType==27||theEntitySubType==28)
                    {
                        for (int i = 0; i < mGameObjectsList.Count; i++)
                        {
                            SCGameObject theTempObject = mGameObjectsList[i];
                            if (theTempObject != null && theTempObject.GetGameEntityRef() != null)
                            {
                                SCGameEntityTypes theType = theTempObject.GetGameEntityRef().GetEntityType();
                                uint theGameSubType = theTempObject.GetGameEntityRef().GetEntitySubType();

                                // Same filter as in EnableAllObjects. Decoratives of the
                                // selection's group and subtype 13 keep their state.
                                if (theType != SCGameEntityTypes.eSCGameEntityTypeDecorative ||
                                   (theGameSubType != 2 && theGameSubType != 4 && theGameSubType != 16 && theGameSubType != 17&&theGameSubType!=27&&theGameSubType!=28&&theGameSubType!=13))
                                {
                                    if (theType != SCGameEntityTypes.eSCGameEntityTypeTerrain && theType != SCGameEntityTypes.eSCGameEntityTypeStore)
                                    {
                                        // Customers, actors and pool party guests are disabled at
                                        // alpha 0. Parking-lot parts, other decoratives and every
                                        // other reachable kind are disabled at alpha 1.
                                        if (theType == SCGameEntityTypes.eSCGameEntityTypeCustomer ||
                                            theType == SCGameEntityTypes.eSCGameEntityTypeActor ||
                                            theType == SCGameEntityTypes.eSCGameEntityTypePoolPartyGuest)
                                        {
                                            theTempObject.EnabledObjectWithAlpha(false, theTempObject.GetRenderElementRef().IsVisible(), 0f);
                                        }
                                        else if (theType == SCGameEntityTypes.eSCGameEntityTypeParkingLotPart)
                                        {
                                            if (theTempObject != null && theTempObject.GetRenderElementRef() != null)
                                            {
                                                theTempObject.EnabledObjectWithAlpha(false, theTempObject.GetRenderElementRef().IsVisible(), 1f);
                                            }
                                        }
                                        else if (theType == SCGameEntityTypes.eSCGameEntityTypeDecorative)
                                        {
                                            // Decoratives of the other group {3,14,25,5,15,26}
                                            // receive no call and keep their current state.
                                            if (theGameSubType == 3 
                                                || theGameSubType == 14 
                                                ||theGameSubType ==25
                                                || theGameSubType == 5
                                                ||theGameSubType==15
                                                ||theGameSubType == 26)
                                            {
                                            }
                                            else
                                            {
                                                theTempObject.EnabledObjectWithAlpha(false, theTempObject.GetRenderElementRef().IsVisible(), 1f);
                                            }
                                        }
                                        else
                                        {
                                            theTempObject.EnabledObjectWithAlpha(false, theTempObject.GetRenderElementRef().IsVisible(), 1f);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (theEntitySubType == 3 || theEntitySubType == 14 || theEntitySubType == 25 || theEntitySubType == 5 || theEntitySubType == 15||theEntitySubType==26)
                    {
                        for (int i = 0; i < mGameObjectsList.Count; i++)
                        {
                            SCGameObject theTempObject = mGameObjectsList[i];
                            if (theTempObject != null && theTempObject.GetGameEntityRef() != null)
                            {
                                SCGameEntityTypes theType = theTempObject.GetGameEntityRef().GetEntityType();
                                uint theTempSubType = theTempObject.GetGameEntityRef().GetEntitySubType();
                                // Only decoratives sharing the selection's group {3,14,25,5,15,26}
                                // are skipped, besides terrain and store.
                                if (theType != SCGameEntityTypes.eSCGameEntityTypeDecorative ||
                                    (theTempSubType != 3 && theTempSubType != 14 && theTempSubType != 25 && theTempSubType != 5 && theTempSubType != 15&&theTempSubType!=26))
                                {
                                    if (theType != SCGameEntityTypes.eSCGameEntityTypeTerrain && theType != SCGameEntityTypes.eSCGameEntityTypeStore)
                                    {
                                        // Customers, actors and pool party guests are disabled at
                                        // alpha 0, as in the first group.
                                        if (theType == SCGameEntityTypes.eSCGameEntityTypeCustomer || theType == SCGameEntityTypes.eSCGameEntityTypeActor || theType == SCGameEntityTypes.eSCGameEntityTypePoolPartyGuest)
                                        {
                                            theTempObject.EnabledObjectWithAlpha(false, theTempObject.GetRenderElementRef().IsVisible(), 0f);
                                        }
                                        else if (theType == SCGameEntityTypes.eSCGameEntityTypeParkingLotPart)
                                        {
                                            if (theTempObject != null && theTempObject.GetRenderElementRef() != null)
                                            {
                                                theTempObject.EnabledObjectWithAlpha(false, theTempObject.GetRenderElementRef().IsVisible(), 1f);
                                            }
                                        }
                                        else
                                        {
                                            // Decoratives of the {2,4,16,17,27,28} group and
                                            // subtype 13 are disabled at alpha 1 and skip the
                                            // dimming below. Any other object reaching this point,
                                            // such as an appliance, storage, farm item or other
                                            // decorative, is dimmed to 0.3. Example: selecting
                                            // subtype 14 disables a subtype 4 decorative at alpha
                                            // 1 but an appliance at 0.3.
                                            if (theType == SCGameEntityTypes.eSCGameEntityTypeDecorative)
                                            {
                                                if (theTempSubType == 2 
                                                    || theTempSubType == 16 
                                                    || theTempSubType==27
                                                    || theTempSubType == 4
                                                    || theTempSubType == 17
                                                    ||theTempSubType==28
                                                    ||theTempSubType==13)
                                                {
                                                    theTempObject.EnabledObjectWithAlpha(false, theTempObject.GetRenderElementRef().IsVisible(), 1f);
                                                    continue;
                                                }
                                            }
                                            theTempObject.EnabledObjectWithAlpha(false, theTempObject.GetRenderElementRef().IsVisible(), .3f);
                                        }
                                    }

                                }
                            }
                        }
                    }
                }
            }
            else if (mGameObjectManagerState == SCGameObjectManagerStates.NewObject || mGameObjectManagerState == SCGameObjectManagerStates.ReArrange)
            {
                if (mGameObjectManagerNewObjectType == SCGameObjectManagerNewObjectType.Rearrange)
                {
                    SCGameEntity theSelectedEntity = null;
                    if (mGameObjectManagerState == SCGameObjectManagerStates.NewObject)
                    {
                        theSelectedEntity = mTilemapScene.GetSelectedGameEntity();
                    }
                    else if (mGameObjectManagerState == SCGameObjectManagerStates.ReArrange)
                    {
                        theSelectedEntity = mCurrentObject.GetGameEntityRef();
                    }
                    if (theSelectedEntity != null)
                    {
                        SCGameEntityTypes theEntityType = theSelectedEntity.GetEntityType();
                        uint theEntitySubType = theSelectedEntity.GetEntitySubType();
                        // When a subtype 24 decorative is selected, farm items and subtype 11
                        // decoratives are disabled at half alpha and everything else at full
                        // alpha. PoolPartyGuest is excluded here, as in EnableAllObjects.
                        if (theEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && theEntitySubType == 24)
                        {
                            for (int i = 0; i < mGameObjectsList.Count; i++)
                            {
                                SCGameObject theTempObject = mGameObjectsList[i];
                                if (theTempObject != null && theTempObject.GetGameEntityRef() != null)
                                {
                                    SCGameEntityTypes theType = theTempObject.GetGameEntityRef().GetEntityType();
                                    uint theTempSubType = theTempObject.GetGameEntityRef().GetEntitySubType();
                                    if (theType != SCGameEntityTypes.eSCGameEntityTypeDecorative || theTempSubType != 24)
                                    {
                                        if (theType != SCGameEntityTypes.eSCGameEntityTypeTerrain
                                            && theType != SCGameEntityTypes.eSCGameEntityTypeStore
                                            && theType != SCGameEntityTypes.eSCGameEntityTypeCustomer
                                            && theType != SCGameEntityTypes.eSCGameEntityTypeActor
                                            && theType != SCGameEntityTypes.eSCGameEntityTypePoolPartyGuest
                                            && theType != SCGameEntityTypes.eSCGameEntityTypeParkingLotPart)
                                        {
                                            if (theType == SCGameEntityTypes.eSCGameEntityTypeFarmItems || (theType == SCGameEntityTypes.eSCGameEntityTypeDecorative && theTempSubType == 11))
                                            {
                                                theTempObject.EnabledObjectWithAlpha(false, theTempObject.GetRenderElementRef().IsVisible(), .5f);
                                            }
											else
											{
												// For objects that are not farm items or decorative
												// subtype 11, the listed subtypes and the
												// fall-through both disable at alpha 1. The
												// `continue` only prevents a repeat call.
												if (theType == SCGameEntityTypes.eSCGameEntityTypeDecorative)
												{
													if (theTempSubType == 3
														|| theTempSubType == 14
														||theTempSubType== 25
														||theTempSubType == 5
														||theTempSubType == 15
														||theTempSubType == 26
														||theTempSubType == 2
														|| theTempSubType == 16
														||theTempSubType == 27
														|| theTempSubType == 4
														|| theTempSubType == 17
														|| theTempSubType == 28
														|| theTempSubType == 13)
													{
														theTempObject.EnabledObjectWithAlpha(false, theTempObject.GetRenderElementRef().IsVisible(), 1);
														continue;
													}
												}
												theTempObject.EnabledObjectWithAlpha(false, theTempObject.GetRenderElementRef().IsVisible(), 1);
											}

                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Re-enables objects after a decorative subtype 24 has been handled. It tests only
        /// inEntity, which must be non-null. EnableAllObjects then chooses its branch from the
        /// manager state and its own selection, so the outcome depends on those too. The call goes
        /// through Instance rather than this object.
        /// </summary>
        public void EnableIfAnyObjectsDisable(SCGameEntity inEntity)
        {
            SCGameEntityTypes theEntityType = inEntity.GetEntityType();
            uint theEntitySubType = inEntity.GetEntitySubType();
            if (theEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && theEntitySubType == 24)
            {
                Instance.EnableAllObjects();
            }
        }
        /// <summary>
        /// Counterpart of EnableIfAnyObjectsDisable, but it accepts null. For a decorative subtype
        /// 24 it runs DisableUnusedObjects on Instance. A later EnableIfAnyObjectsDisable for the
        /// same entity, with unchanged state, passes true at alpha 1 to the same objects.
        /// </summary>
        public void CheckAndDisableRequiredObjects(SCGameEntity inEntity)
        {
            if (inEntity != null)
            {
                if (inEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative
                    && inEntity.GetEntitySubType() == 24)
                {
                    Instance.DisableUnusedObjects();
                }
            }
        }
        /// <summary>
        /// Leaves inGameObject as the only object, among the list and itself, in the redesigning
        /// state. Every listed object in that state is reset to Idle first, and only then is
        /// inGameObject marked. If it is in the list, the reset therefore cannot undo the new mark.
        /// inGameObject must be non-null; null list entries are skipped.
        /// </summary>
        public void SetRedesignStateForObject(SCGameObject inGameObject)
        {
            for (int i = 0; i < mGameObjectsList.Count; i++)
            {
                SCGameObject theGameObject = mGameObjectsList[i];
                if (theGameObject != null && theGameObject.GetObjectDesignState() == SCGameObjectDesignStates.eSCGameObjectStateRedesigning)
                {
                    theGameObject.SetObjectDesignState(SCGameObjectDesignStates.eSCGameObjectStateIdle);
                }
            }
            inGameObject.SetObjectDesignState(SCGameObjectDesignStates.eSCGameObjectStateRedesigning);
        }
        /// <summary>
        /// Removes each listed object still in the redesigning state whose entity allows
        /// rearranging. Redesigning objects that cannot be rearranged stay, with their state
        /// unchanged. A redesigning object must have a non-null entity reference.
        /// </summary>
        public void RevertAllRedesigningObject()
        {
            for (int i = 0; i < mGameObjectsList.Count; i++)
            {
                SCGameObject theGameObject = mGameObjectsList[i];
                if (theGameObject != null && theGameObject.GetObjectDesignState() == SCGameObjectDesignStates.eSCGameObjectStateRedesigning && theGameObject.GetGameEntityRef().GetCanRearrange())
                {
                    RemoveGameObject(theGameObject);
                }
            }
        }
        /// <summary>
        /// Returns true only when every tile of the entity's footprint, padded by its cell gap on
        /// all four sides, is unlocked and inside the entity's allowed region. The first failing
        /// tile returns false. Offsets are subtracted from inTileCoord, so the footprint runs
        /// toward smaller x and y. Example: width 2, height 1, gap 1 at (10,10) checks x 11 down to
        /// 8 and y 11 down to 9, twelve tiles.
        /// </summary>
        public bool CanPlaceItemWithEntityAtCoordinate(SCGameEntity inEntity, CPoint inTileCoord)
        {
            // A direct cast passes null through, so a null entity returns false below. A non-tiled
            // entity throws InvalidCastException instead.
            SCTiledGameEntity theTiledEntity = (SCTiledGameEntity)inEntity;
            if (theTiledEntity == null) 
                return false;
            CSize theDimension = theTiledEntity.GetDimension();
            int theCellGap = theTiledEntity.GetCellGap();
            // A cell gap of 0 checks exactly width times height tiles. The casts make the width
            // and height bounds integer.
            for (int i = -theCellGap; i < (int)theDimension.width + theCellGap; i++)
            {
                for (int j = -theCellGap; j < (int)theDimension.height + theCellGap; j++)
                {
                    // A locked tile fails at once. An unlocked tile fails only if IsAllowedRegion
                    // rejects it.
                    if (SCTerrainUnlockManager.Instance.IsTileCoordUnlocked(CGeometry.CPointMake(inTileCoord.x - i, inTileCoord.y - j)))
                    {
                        if (!theTiledEntity.IsAllowedRegion(CGeometry.CPointMake(inTileCoord.x - i, inTileCoord.y - j)))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Toggles mCurrentObject's flip flag only for entities that can rotate and belong to the
        /// listed kinds, then calls UpdateRedesignControlAndBaseElement. mCurrentObject must be
        /// non-null; entities of other kinds are left unflipped.
        /// </summary>
        public void FlipGameObject()
        {
            SCGameEntity theEntity = mCurrentObject.GetGameEntityRef();
            if (theEntity != null && theEntity.GetCanRotate())
            {
                SCGameEntityTypes theType = theEntity.GetEntityType();

                uint theSubType = theEntity.GetEntitySubType();
                // Because && binds tighter than ||, the subtype list {8,18,29,11,24} applies only
                // to decoratives. Any appliance or storage entity qualifies, and farm items need
                // subtype 4 or 5.
                if (theType == SCGameEntityTypes.eSCGameEntityTypeDecorative && (theSubType == 8 || theSubType == 18||theSubType==29||theSubType==11||theSubType==24) ||
                    theType == SCGameEntityTypes.eSCGameEntityTypeAppliance ||
                    theType == SCGameEntityTypes.eSCGameEntityTypeStorage ||
                    (theType == SCGameEntityTypes.eSCGameEntityTypeFarmItems && (theSubType == 4 || theSubType == 5)))
                {
                    mCurrentObject.SetIsObjectFlipped(!mCurrentObject.GetIsObjectFlipped());
                    UpdateRedesignControlAndBaseElement();
                }
            }
        }
        /// <summary>
        /// Completes placement of the UI scene's selected entity as a wall or floor object. It
        /// proceeds when the player's coins cover the price or the entity is in stock. Stock is
        /// used first, so with stock no coins are spent and no purchase events, decor points or
        /// animation happen. It returns true only when that check passed and mCurrentObject is an
        /// SCWallObject or SCFloorObject. The selected entity must be non-null.
        /// </summary>
        public bool PlaceObjectInStore()
        {
            bool retVal = false;
            SCGameEntity theSelectedEntity = SCUserInterfaceManager.Instance().GetGameScene().GetSelectedGameEntity();
            SCGameEntityTypes theEntityType = theSelectedEntity.GetEntityType();
            uint theSubtype = theSelectedEntity.GetEntitySubType();
            int theEntityCountInStock = SCGameStateManager.Instance.GetCountInStock((int)theSelectedEntity.GetEntityID());
            int thePrice = theSelectedEntity.GetPriceCoins();
            // Example: price 100, coins 80, stock 1 passes through stock. Price 100, coins 80,
            // stock 0 goes to the out-of-currency dialog.
            if (SCUserDetailsManager.Instance.GetCoinsCount() >= theSelectedEntity.GetPriceCoins() || theEntityCountInStock>0)
            {
                SCWallObject theWallObject = mCurrentObject as SCWallObject;

                if (theWallObject != null)
                {
                    retVal = true;
                    // The wall manager's StoreAndReplaceSpecialPattern runs before either the
                    // stock or the coin path.
                    SCWallManager.Instance.StoreAndReplaceSpecialPattern();

                    if (theEntityCountInStock > 0)
                    {
                        // Restoring one from stock replaces the purchase, so none of the coin-path
                        // steps below run.
                        SCGameStateManager.Instance.RestoreFromStock((int)theSelectedEntity.GetEntityID());
                    }
                    else
                    {
                      
                        string wallItemName = theWallObject.GetGameEntityRef().GetEntityName();
						SCEventManager.Instance.SendVirtualItemPurchaseEvent(wallItemName, SCEventNames.VIRTUAL_CURRENCY_COINS, thePrice, 1);

						// Subtypes 4 and 17 add a simple purchase event with codes 5 and 7. Other
						// subtypes send only the virtual item purchase event above.
						if (theSubtype == 4)
                        {
							SCEventManager.Instance.SendSimplePurchaseEvent(5, wallItemName, (int)(theWallObject.GetGameEntityRef().GetEntityID()));
                        }
                        else if (theSubtype == 17)
                        {
							SCEventManager.Instance.SendSimplePurchaseEvent(7, wallItemName, (int)(theWallObject.GetGameEntityRef().GetEntityID()));
                        }
                        // The touch rect is converted to UI coordinates and its origin moved to
                        // the centre, which is where the decor point animation starts. Example:
                        // origin (100,200) with size (40,60) becomes (120,230).
                        CRect theRect = SCUserInterfaceManager.Instance().GetUIRect(theWallObject.GetRenderElementRef().GetTouchRect());
                        theRect.origin.x += theRect.size.width / 2;
                        theRect.origin.y += theRect.size.height / 2;
                        SCUserDetailsManager.Instance.AddToDecorPoints(theSelectedEntity.GetDecorPoint());
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowDecorPointsCollectingAnimation(theRect.origin, theSelectedEntity.GetDecorPoint());
                        // Coins are deducted last, using the price read once at the top, after
                        // decor points are credited and the animation is shown.
                        SCUserDetailsManager.Instance.SpendCoins(thePrice);
                    }

                }
                // Tested separately rather than as an else of the wall case. Floor subtypes 5 and
                // 15 map to simple purchase codes 6 and 8.
                SCFloorObject theFloorObject = mCurrentObject as SCFloorObject;
				if (theFloorObject != null)
				{
					retVal = true;
					SCFloorManager.Instance.StoreAndReplaceSpecialPattern();
					if (theEntityCountInStock > 0)
					{
                        SCGameStateManager.Instance.RestoreFromStock((int)theSelectedEntity.GetEntityID());
					}
					else
					{
                      
                        string floorItemName= theFloorObject.GetGameEntityRef().GetEntityName();
                        SCEventManager.Instance.SendVirtualItemPurchaseEvent(floorItemName, SCEventNames.VIRTUAL_CURRENCY_COINS, thePrice, 1);

						if (theSubtype == 5)
						{
							SCEventManager.Instance.SendSimplePurchaseEvent(6,floorItemName, (int)(theFloorObject.GetGameEntityRef().GetEntityID()));
						}
						else if (theSubtype == 15)
						{
							SCEventManager.Instance.SendSimplePurchaseEvent(8,floorItemName, (int)(theFloorObject.GetGameEntityRef().GetEntityID()));
						}
						CRect theRect = SCUserInterfaceManager.Instance().GetUIRect(theFloorObject.GetRenderElementRef().GetTouchRect());
						theRect.origin.x += theRect.size.width / 2;
						theRect.origin.y += theRect.size.height / 2;
						SCUserDetailsManager.Instance.AddToDecorPoints(theSelectedEntity.GetDecorPoint());
						SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowDecorPointsCollectingAnimation(theRect.origin, theSelectedEntity.GetDecorPoint());
						SCUserDetailsManager.Instance.SpendCoins(thePrice);
					}
                }

                // Runs whenever the funds check passed, even if the current object was neither
                // wall nor floor. It comes after both cases because they read mCurrentObject.
                SCUserInterfaceManager.Instance().HidePlacementControls();
                ResetCurrentObject();
                if (theEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative)
                {
                    // For these decorative subtypes the UI manager is asked to add a new object of
                    // the same entity id, after the current object has been reset.
                    if (theSubtype == 4 || theSubtype == 17 || theSubtype == 28||theSubtype==5||theSubtype==15||theSubtype==26)
                    {
                        SCUserInterfaceManager.Instance().AddNewGameObject(theEntityType, theSelectedEntity.GetEntityID());
                    }
                }
            }
            else
            {
                // No stock and too few coins. The out-of-currency dialog is shown for the coin
                // price, with StoreSelectedObject as its callback, and retVal stays false.
                SCEventManager.Instance.SetBypassGlobalVariables(theSelectedEntity.GetEntityName(), 4);
                SCUserInterfaceScene theUIScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                theUIScene.ShowOutOfCurrencyDialog(SCCurrencyType.eSCCurrencyCoins, (uint)theSelectedEntity.GetPriceCoins(),
                    new CSelectorWithParam(theUIScene.StoreSelectedObject), null);

            }
            return retVal;
        }
        /// <summary>
        /// Adds one unit of inEntityId to stock before handing the entity, the current object's
        /// touch rect in UI coordinates and its render element's game object to
        /// StoreReplaceableGameObject. mCurrentObject and its render element must be non-null.
        /// </summary>
        public void StoreReplaceableSpecialObject(uint inEntityId)
        {
            SCGameEntity currentEntity = SCGameEntityManager.Instance.GetGameEntity(inEntityId);
            SCGameStateManager.Instance.AddToStock((int)inEntityId,1);
            CRenderElement theRenderElement = mCurrentObject.GetRenderElementRef();
            StoreReplaceableGameObject(SCUserInterfaceManager.Instance().GetUIRect(theRenderElement.GetTouchRect()), currentEntity, theRenderElement.gameObject);
        }
        /// <summary>
        /// Stores objects under the current object's footprint whose region is compatible with it,
        /// then asks the UI scene to place the current object. If nothing matched, or the footprint
        /// holds no objects, the selected object itself is stored and the controls reset. Returns
        /// true only if at least one underlying object was stored.
        /// </summary>
        public bool PlaceWallDecorativeToStore()
        {
            bool status = false;
            if (mCurrentObject == null)
            {
                return false;
            }
            // The direct cast throws if the entity is not an SCTiledGameEntity; a null entity
            // returns false.
            SCTiledGameEntity theCurrentEntity = (SCTiledGameEntity)mCurrentObject.GetGameEntityRef();
            if (theCurrentEntity == null)
            {
                return false;
            }
            // The footprint starts at the current object's present tile coordinate and spans its
            // dimension.
            List<int> theObjectIdList = SCObjectLayerManager.Instance.GetObjectIDListAtLocation(mCurrentObject.GetPresentTileCoordinate(), theCurrentEntity.GetDimension());
            if (theObjectIdList.Count > 0)
            {
                for (int i = 0; i < theObjectIdList.Count; i++)
                {
                    // Every id from the layer is expected to resolve to an object. An object whose
                    // entity is not tiled is skipped.
                    SCGameObject theCurrentObject = GetGameObjectFromId((uint)theObjectIdList[i]);
                    SCTiledGameEntity theEntity = theCurrentObject.GetGameEntityRef() as SCTiledGameEntity;

                    if (theEntity != null)
                    {
                        // Region pairs that let an underlying object be stored: equal regions;
                        // current 1 or 2 over object 5; current 5 over object 1 or 2; current 4
                        // over object 1, 2 or 5. Example: current 4 over object 5 is stored,
                        // current 5 over object 4 is not. The uint and int ids are compared as
                        // long, so no value wraps.
                        uint theCurrentRegionId = SCGameEntityManager.Instance.GetEntityRegion(theCurrentEntity.GetEntityType(), (int)theCurrentEntity.GetEntitySubType());

                        int theObjectRegionId = (int)SCGameEntityManager.Instance.GetEntityRegion(theEntity.GetEntityType(), (int)theEntity.GetEntitySubType());

                        if (theObjectRegionId == theCurrentRegionId)
                        {
                            StoreGameObject(theCurrentObject);
                            status = true;
                        }
                        else if (theCurrentRegionId == 1 && theObjectRegionId == 5)
                        {
                            StoreGameObject(theCurrentObject);
                            status = true;
                        }
                        else if (theCurrentRegionId == 2 && theObjectRegionId == 5)
                        {
                            StoreGameObject(theCurrentObject);
                            status = true;
                        }
                        else if (theCurrentRegionId == 5)
                        {
                            if (theObjectRegionId == 1 || theObjectRegionId == 2)
                            {
                                StoreGameObject(theCurrentObject);
                                status = true;
                            }
                        }
                        else if (theCurrentRegionId == 4)
                        {
                            if (theObjectRegionId == 1 || theObjectRegionId == 2 || theObjectRegionId == 5)
                            {
                                StoreGameObject(theCurrentObject);
                                status = true;
                            }
                        }
                    }
                }
                // Several objects can be stored in one call, but PlaceObject is called once, after
                // the loop.
                if (status)
                {
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().PlaceObject();
                }
                else
                {
                    StoreGameObject(GetCurrentSelectedGameObject());
                    ResetRedesignControl();
                }
            }
            else
            {
                StoreGameObject(GetCurrentSelectedGameObject());
                ResetRedesignControl();
            }
            return status;
        }
        /// <summary>
        /// Collects any currency held by a special decorative before that same selected object is
        /// stored, then resets the redesign controls to their default flags.
        /// </summary>
        public void StoreFloorDecorative()
        {
            CreditCurrencyForSpecialObject();
            StoreGameObject(GetCurrentSelectedGameObject());
            ResetRedesignControl();
        }
        /// <summary>
        /// Only entities that the entity manager reports as special decoratives are cast to
        /// SCSpecialDecorativeObject; that cast throws if the object is of another class. The
        /// selected object and its entity must be non-null.
        /// </summary>
        void CreditCurrencyForSpecialObject()
        {
            SCGameObject theObject = GetCurrentSelectedGameObject();
            SCGameEntity theEntity = theObject.GetGameEntityRef();
            int theEntityType = (int)theEntity.GetEntityType();
            int theEntityId = (int)theEntity.GetEntityID();
            if (theEntityType == (int)SCGameEntityTypes.eSCGameEntityTypeDecorative && SCGameEntityManager.Instance.IsSpecialDecorativeEntity((uint)theEntityId))
            {
                SCSpecialDecorativeObject theSpecailTileMapObject = (SCSpecialDecorativeObject)theObject;
                if (theSpecailTileMapObject != null)
                {
                    theSpecailTileMapObject.CollectAccumlatedCurrency();
                }
            }
        }
        /// <summary>
        /// Chooses the four flags passed to SetRedesignControlOrder from the object's kind, then
        /// runs a short update on the object. The storable flag is computed only in ReArrange state
        /// and is false otherwise. The third flag is usually the entity's rotate permission, and
        /// the second is true on every path.
        /// </summary>
        public void ShowRedesignControlForObject(SCGameObject inGameObject)
        {
            SCGameEntity theEntity = inGameObject.GetGameEntityRef();
            uint theEntitySubType = theEntity.GetEntitySubType();
            bool theStorableFlag = false;
            if (mGameObjectManagerState == SCGameObjectManagerStates.ReArrange)
            {
                theStorableFlag = CheckIsObjectStorable(inGameObject.GetGameEntityRef());
            }
            if (GetIsEntityIsWallDecorativeOrPillar(theEntity))
            {
                // Wall decoratives or pillars that can be placed get true first, plus the storable
                // flag. Those that cannot be placed get false first, and CanReplaceWallDecorative
                // replaces the storable flag.
                if (inGameObject.CanPlaceWallDecorative())
                {
                    SCUserInterfaceManager.Instance().SetRedesignControlOrder(true, true,theEntity.GetCanRotate(), theStorableFlag);
                }
                else
                {
                    SCUserInterfaceManager.Instance().SetRedesignControlOrder(false, true, theEntity.GetCanRotate(), inGameObject.CanReplaceWallDecorative());
                }
            }
            else if (theEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative && theEntitySubType == 6)
            {
                // Decorative subtype 6 always gets true as its first flag, whatever its position.
                SCUserInterfaceManager.Instance().SetRedesignControlOrder(true, true, theEntity.GetCanRotate(), theStorableFlag);
            }
            else if (theEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeAppliance)
            {
                // For appliances, rotation is offered only when the object is an
                // SCCookingStationObject that is available for cooking. Placement follows
                // CanItemBePlacedAtCurrentPosition.
                SCCookingStationObject thisCooker = inGameObject as SCCookingStationObject;
                if (thisCooker == null)
                {
                    // The log line marks an appliance that is not a cooking station object. It
                    // then takes the else branch below, with rotation off.
                    DebugLog.Log(" Obj is null");
                }
                if (thisCooker != null && thisCooker.IsAvailableForCooking())
                {
                    SCUserInterfaceManager.Instance().SetRedesignControlOrder(inGameObject.CanItemBePlacedAtCurrentPosition(), true, inGameObject.GetGameEntityRef().GetCanRotate(), theStorableFlag);
                }
                else
                {
                    SCUserInterfaceManager.Instance().SetRedesignControlOrder(inGameObject.CanItemBePlacedAtCurrentPosition(), true,false, theStorableFlag);
                }
            }
            else if (theEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative && theEntitySubType == 1)
            {
                // Decorative subtype 1 always gets true first. The second argument is named
                // isFlashingRequired here and is true, as in the other calls.
                bool isFlashingRequired = true;
                SCUserInterfaceManager.Instance().SetRedesignControlOrder(true, isFlashingRequired, theEntity.GetCanRotate(), theStorableFlag);
            }
			else if (theEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeTerrain && theEntitySubType == 7)
			{
				// Terrain subtype 7 sets fixed flags only for a restaurant board, with rotation
				// and storing off. Any other terrain subtype 7 leaves the controls as they were.
				if (SCGameEntityManager.Instance.IsEntityIdRestaurantBoard(theEntity.GetEntityID()))
				{
					SCUserInterfaceManager.Instance().SetRedesignControlOrder(true, true, false, false);
				}
			}
            else
            {
                // All remaining kinds use the placement check for the first flag.
                SCUserInterfaceManager.Instance().SetRedesignControlOrder(inGameObject.CanItemBePlacedAtCurrentPosition(), true, inGameObject.GetGameEntityRef().GetCanRotate(), theStorableFlag);
            }
            // Runs on every path, including terrain subtype 7 objects that set no flags.
            inGameObject.Update(0.01f);

        }
        /// <summary>
        /// Same four flags as the restaurant board: first and second true, rotation and storing
        /// off.
        /// </summary>
        public void ResetRedesignControl()
        {
            SCUserInterfaceManager.Instance().SetRedesignControlOrder(true, true, false, false);
        }
        /// <summary>
        /// Returns the entity's GetIsStorable value. inGameEntity must be non-null.
        /// </summary>
        public bool CheckIsObjectStorable(SCGameEntity inGameEntity)
        {
            bool theStorableFlag = false;
            theStorableFlag = inGameEntity.GetIsStorable();
            uint theEntitySubType = inGameEntity.GetEntitySubType();
            if (theStorableFlag && (inGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative))
            {
                if (theEntitySubType == 8 ||
                    theEntitySubType == 18 ||
                    theEntitySubType == 29 ||
                    theEntitySubType == 9 ||
                    theEntitySubType == 12 ||
                    theEntitySubType == 22 ||
                    theEntitySubType == 19 ||
                    theEntitySubType == 20 ||
                    theEntitySubType == 23 ||
                    theEntitySubType == 30 ||
                    theEntitySubType == 31||
                    theEntitySubType==33||
                    theEntitySubType==10||
                    theEntitySubType==21||
                    theEntitySubType==32||
                    theEntitySubType==11||
                    theEntitySubType==24)
                {
                    theStorableFlag = true;
                }
            }
            return theStorableFlag;
        }
        /// <summary>
        /// Defaults to true, including when no object has inObjectID. Early returns block listed
        /// subtypes per type: appliance 2, 3, 5, 6; decorative 6, 13, 36 to 40; store 1 to 5;
        /// terrain 7, 8, 14, 17, 27, 28; actor 10.
        /// </summary>
        public bool CanRearrangeSelectedObject(uint inObjectID)
        {
            bool retVal = true;
            SCGameObject theObject = GetGameObjectFromId(inObjectID);
            if (theObject != null) 
            { 
                SCGameEntity theEntity = theObject.GetGameEntityRef();
                SCGameEntityTypes theType = theEntity.GetEntityType();
                // The subtype is cast to int so it can be compared with the literal lists below.
                int theID = (int)theEntity.GetEntitySubType();
                if (theType == SCGameEntityTypes.eSCGameEntityTypeAppliance)
                {
                    if (theID == 2 || theID == 3 || theID == 6||theID==5)
                    {
                        retVal = false;
                        return retVal;
                    }
                }
                if (theType == SCGameEntityTypes.eSCGameEntityTypeDecorative)
                {
                    if (theID == 13 || theID == 6 || theID == 36 || theID == 37 || theID == 38 || theID == 39 || theID == 40)
                    {
                        retVal = false;
                        return retVal;
                    }
                }
                if (theType == SCGameEntityTypes.eSCGameEntityTypeStore)
                {
                    if (theID == 1 || theID == 2 || theID == 3||theID==4||theID==5)
                    {
                        retVal = false;
                        return retVal;
                    }
                }
                if (theType == SCGameEntityTypes.eSCGameEntityTypeTerrain)
                {
                    if (theID == 8 || theID == 17 || theID == 14 || theID == 28 || theID == 27||theID==7)
                    {
                        retVal = false;
                        return retVal;
                    }
                }
                if (theType == SCGameEntityTypes.eSCGameEntityTypeActor && theID == 10)
                {
                    retVal = false;
                }
                else if(theType == SCGameEntityTypes.eSCGameEntityTypeFarmItems && theID == 1)
                {
                    int theMyRestaurantLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
                    if (theMyRestaurantLevel < 5)
                        retVal = false;
                }
            }
            return retVal;
        }
    }


}

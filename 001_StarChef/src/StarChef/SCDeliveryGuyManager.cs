/*
 * Spawns a single delivery character on the tile map and keeps its object id so later calls can
 * find it again. SpawnNewDeliveryGuy builds a holder element on the "Objects" layer that receives
 * touches, adds a hidden base child and an item child to it, and wraps it in a character object
 * with a random outfit and a state machine whose state is SCDeliveryGuyState. IsRiding,
 * UpdateForItemDeliveredState and SetIsPaused look the character up by the stored id through
 * SCGameObjectManager and act on its current state, so they rely on a successful spawn first.
 * DeleteInstance only resets the stored id to 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace StarChef {

    public class SCDeliveryGuyManager
    {
        /// <summary>
        /// The constructor is private, so the static field below is the only way an instance comes
        /// into being.
        /// </summary>
        SCDeliveryGuyManager()
        {
            mDeliveryGuyId = 0;
           
        }
        
        public static SCDeliveryGuyManager Instance {
            get{
                return instance;
            }
        }

        public void DeleteInstance()
        {
           
            mDeliveryGuyId = 0;
            
        }
        
        ~SCDeliveryGuyManager()
        {
        }
        
        /// <summary>
        /// Returns the object id stored by the last successful spawn, cast to uint; it is 0 before
        /// any spawn and after DeleteInstance.
        /// </summary>
        public uint GetDeliveryGuy()
        {
            return ((uint)(mDeliveryGuyId));
        }

        private Neuron.CPoint GetInitialPositionOfDeliveryGuy()
        {
            Neuron.CPoint inPosition = SCDefaults.SC_DELIVERY_GUY_SOURCE_POSITION;
            return inPosition;
        }
        public void SpawnNewDeliveryGuy()
        {
            
            SCTileMapScene tileMapScene = SCGameObjectManager.Instance.GetTileMapScene();
            Neuron.CTileMap tileMapInfo = tileMapScene.GetTileMapInfo();

            // The template entity is looked up by the fixed id 6022; the as-cast yields null when
            // that entity is not an SCCharacterEntity, and then the whole spawn is skipped.
            SCCharacterEntity gameDeliveryGuyEntity = SCGameEntityManager.Instance.GetGameEntity(6022) as SCCharacterEntity;
            
            // When either the tile map or the entity is missing, nothing is created and
            // mDeliveryGuyId keeps its previous value.
            if (tileMapInfo != null && gameDeliveryGuyEntity != null) {
                Neuron.CRenderElement layer = tileMapInfo.GetTileMapLayerRenderElement("Objects");
                Neuron.CControlElement objectHolder = new UnityEngine.GameObject().AddComponent<Neuron.CControlElement>();

                Neuron.CPoint tileMapDeliveryGuyPosition = SCDefaults.SC_DELIVERY_GUY_SOURCE_POSITION;
                int orderNowState = SCUserDetailsManager.Instance.GetOrderNowState();
                // While no order-now state has started, the character stands at the temporary
                // position instead of the source position.
                if (orderNowState == (int)OrderNowState.eOrderNowStateNone) {
                    tileMapDeliveryGuyPosition = SCDefaults.SC_DELIVERY_GUY_TEMP_SRC_POSITION;
                }
                //New position for Delivery guy state is not yet started.
                //New Position Stand near gate.
                
                objectHolder.AddTarget(tileMapScene.HandleTouchBeginEvent, Neuron.CTouchEventType.CTouchBegin);
                // Touches on the holder are forwarded to the tile map scene's own begin and end
                // handlers, so touching the character behaves like touching the map.
                objectHolder.AddTarget(tileMapScene.HandleTouchEndEvent, Neuron.CTouchEventType.CTouchEnd);
                objectHolder.SetIsActive(true);

                Neuron.CPoint pos = tileMapInfo.PositionForTileCoord(tileMapDeliveryGuyPosition);
                Neuron.CSize size = gameDeliveryGuyEntity.GetImageSize(0);
                Neuron.CPoint offset = gameDeliveryGuyEntity.GetDrawOffset(0);
                // The frame origin is the tile's pixel position minus the entity's draw offset for
                // frame 0; for example pos (300,200) and offset (40,90) give an origin of
                // (260,110), with the frame sized to the image.
                objectHolder.renderElement.SetFrame(Neuron.CGeometry.CRectMake((pos.x - offset.x), (pos.y - offset.y), size.width, size.height), false);
                // Z order is the sum of the tile coordinates, so tile (12,7) gets 19 and draws
                // above anything on a tile whose coordinates add up to less.
                objectHolder.renderElement.SetZOrder(tileMapDeliveryGuyPosition.x + tileMapDeliveryGuyPosition.y);
                // The negative x scale mirrors the character horizontally, while both axes still
                // get the tile map scale.
                objectHolder.renderElement.SetScaleValue(Neuron.CGeometry.CPointMake(-1 * SCDefaults.kTileMapTileScale, 1 * SCDefaults.kTileMapTileScale));
                //Invisible initially.
                objectHolder.renderElement.SetColor(SCDefaults.SC_CLEAR_COLOR);

                layer.AddChild(objectHolder.renderElement, false);



                SCCharacterObject characterObject = new SCCharacterObject(gameDeliveryGuyEntity.GetEntityType(),
                                                                    gameDeliveryGuyEntity.GetEntityID(), objectHolder.renderElement);
                // The character is registered before its id is stored, because the other methods
                // find it only through GetGameObjectFromId.
                SCGameObjectManager.Instance.RegisterGameObject(characterObject);
                
                //Base element.
                Neuron.CRenderElement baseElement = new UnityEngine.GameObject().AddComponent<Neuron.CRenderElement>();
                
                Neuron.CSize geometrySize = tileMapInfo.GetSizeForTileSize(gameDeliveryGuyEntity.GetDimension());
                
                Neuron.CPoint boundsOffset = gameDeliveryGuyEntity.GetDrawOffset(0);
                // The base is centred on the footprint: the draw offset minus half the footprint
                // size, so offset.x 40 and a width of 64 give 8.
                boundsOffset.x = offset.x - geometrySize.width / 2.0f;
                boundsOffset.y = offset.y - geometrySize.height / 2.0f;
                
                // The base spans the full footprint width but only half its height.
                baseElement.SetFrame(Neuron.CGeometry.CRectMake(boundsOffset.x, boundsOffset.y, geometrySize.width, geometrySize.height / 2), false);
                baseElement.SetTag(SCDefaults.SC_OBJECT_BASE_ELE_TAG);
                objectHolder.renderElement.AddChild(baseElement, false);
                baseElement.SendToBack();
                //Color the base different for the sake of easy identification.
                baseElement.SetColor(SCDefaults.SC_RED_COLOR);//Base color -sample.
                baseElement.SetIsVisible(false);//Use it to hide the object to avoid interactions.
                baseElement.Release();


                //Item element.
                Neuron.CRenderElement itemElement = new UnityEngine.GameObject().AddComponent<Neuron.CRenderElement>();
                itemElement.SetFrame(Neuron.CGeometry.CRectMake(0, 0, size.width, size.height), false);
                itemElement.SetTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG);
                objectHolder.renderElement.AddChild(itemElement, false);
                itemElement.Release();

                List<SCOutfitSetInfo> outfits = gameDeliveryGuyEntity.GetOutfitSets();

                // The integer overload of Random.Range excludes the maximum, so three outfits give
                // 0, 1 or 2; with an empty list it returns 0.
                int characterOutfitSetRandomId = UnityEngine.Random.Range(0, outfits.Count);
                characterObject.SetOutfitSetID(characterOutfitSetRandomId);

                characterObject.SetTilePosition(tileMapDeliveryGuyPosition);
                //Initialize character with the idle pose with no expression selected initially;
                characterObject.InitializeCharacterWithExpression("idle");

                SCUnityCharacterLoader.Instance.StartAnimation((int)characterObject.GetObjectID());

                SCStateMachine stateMachine = new SCStateMachine();
                
                SCState state = new SCDeliveryGuyState(characterObject.GetObjectID());
                stateMachine.SetCurrentState(state);
                characterObject.SetStateMachine(stateMachine);
                // This id is what IsRiding, SetIsPaused and UpdateForItemDeliveredState use to
                // look the character up again.
                mDeliveryGuyId = (Int32)characterObject.GetObjectID();
                SCGameObjectManager.Instance.SwitchMode(characterObject);

                objectHolder.renderElement.Release();
                characterObject.Release();

            }
            
        }
        
        /// <summary>
        /// Records the flag, and only when pausing removes the pending tasks of the current
        /// delivery state; unpausing just clears the flag. The casts assume the stored id names a
        /// character whose current state is an SCDeliveryGuyState.
        /// </summary>
        private void SetIsPaused(bool inVal)
        {
            mPaused = inVal;
            SCCharacterObject oven = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId((UInt32)mDeliveryGuyId);
            SCStateMachine machine = oven.GetStateMachine();
            if (machine != null) {
                if (mPaused == true) {
                    SCDeliveryGuyState state = (SCDeliveryGuyState) (machine.GetCurrentState());
                    state.RemoveTasks();
                }
            }
        }
        

        /// <summary>
        /// Returns false when no object has the stored id or the object has no state machine;
        /// otherwise the current delivery state decides.
        /// </summary>
        public bool IsRiding()
        {
            bool isRiding = false;
            SCCharacterObject characterObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId((UInt32)mDeliveryGuyId);
            if (characterObject != null)
            {
                SCStateMachine machine = characterObject.GetStateMachine();
                if (machine != null)
                {
                    SCDeliveryGuyState state = (SCDeliveryGuyState)(machine.GetCurrentState());
                    isRiding = state.IsStateRiding();
                }
                        
            }
                    
            return isRiding;

        }
        /// <summary>
        /// Tells the current delivery state that the booth was reached, passing null as the
        /// parameter.
        /// </summary>
        public void UpdateForItemDeliveredState()
        {
            SCCharacterObject characterObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId((UInt32)mDeliveryGuyId);
            SCStateMachine machine = characterObject.GetStateMachine();
            if (machine != null )
            {
                SCDeliveryGuyState state = (SCDeliveryGuyState)(machine.GetCurrentState());
                state.DeliveryGuyReachedBoothForDelivery(null);
            }
        }

        private static readonly SCDeliveryGuyManager instance = new SCDeliveryGuyManager();
        
        private Int32 mDeliveryGuyId;
        /// <summary>
        /// Written only in SetIsPaused, which reads it right away to decide whether to remove
        /// tasks.
        /// </summary>
        private bool mPaused;
        
    }
}

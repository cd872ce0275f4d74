/*
 * Spawns a pool party guest character onto the current tile map scene. SpawnGuest builds a control
 * element and places its render element in the map's "Objects" layer. It wraps that element in an
 * SCCharacterObject, registered with SCGameObjectManager under the caller's id. It then adds a
 * hidden shadow child and a character image child, and gives the object a state machine that
 * starts in SCPoolPartyGuestState. The class holds no state of its own beyond the shared instance.
 */
using UnityEngine;
using UnityEngine.UI;
using StarChef;
using Neuron;

namespace StarChef
{
    public class SCPoolPartyGuestManager
    {
        /// <summary>
        /// The shared instance is created when the type is initialized, although the public
        /// constructor still allows other instances.
        /// </summary>
        private static readonly SCPoolPartyGuestManager instance = new SCPoolPartyGuestManager();

        public SCPoolPartyGuestManager()
        {
        }

        public static SCPoolPartyGuestManager Instance
        {
            get
            {
                return instance;
            }
        }

        ~SCPoolPartyGuestManager()
        {

        }

        /// <summary>
        /// Places a guest at a tile coordinate, using frame 0 of the entity's image for size and
        /// offset, and returns the registered character object.
        /// </summary>
        public SCCharacterObject SpawnGuest(SCCharacterEntity inCharEntity, CPoint inSpawnPoint, int inOutfitIndex, int inObjectId)
        {
            // Assumes the current scene carries an SCMainScene whose tile map scene has an
            // SCTileMapScene component.
            SCTileMapScene TileMapScene = CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>().GetTileMapScene().gameObject.GetComponent<SCTileMapScene>();
            CTileMap TileMap = TileMapScene.GetTileMapInfo();
            CRenderElement ObjectLayerRenderElement = TileMap.GetTileMapLayerRenderElement("Objects");

            CControlElement Entity = new GameObject().AddComponent<CControlElement>();
            CPoint TileOffset = TileMap.PositionForTileCoord(inSpawnPoint);
            CSize EntityImageSize = inCharEntity.GetImageSize(0);
            CPoint ImageOffset = inCharEntity.GetDrawOffset(0);
            // Shifts the tile's position back by the draw offset so the image anchors on the tile;
            // tile position (100,50) with offset (20,60) and size 40x80 gives a frame at (80,-10)
            // sized 40x80.
            Entity.renderElement.SetFrame(CGeometry.CRectMake(TileOffset.x - ImageOffset.x,
                                                                                    TileOffset.y - ImageOffset.y,
                                                                                    EntityImageSize.width,
                                                                                    EntityImageSize.height),
                                                                                    false);
            // Depth follows the tile's diagonal, so tile (3,4) gets z order 7 and draws over tiles
            // with smaller sums.
            Entity.renderElement.SetZOrder(inSpawnPoint.x + inSpawnPoint.y);
            Entity.renderElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
            Entity.renderElement.SetScaleValue(new CPoint(SCDefaults.kTileMapTileScale, SCDefaults.kTileMapTileScale));
            // Touches go to the tile map scene fetched from SCGameObjectManager, not to the local
            // TileMapScene variable.
            Entity.AddTarget(new CControlElement.TouchHandler(SCGameObjectManager.Instance.GetTileMapScene().HandleTouchBeginEvent), CTouchEventType.CTouchBegin);
            Entity.AddTarget(new CControlElement.TouchHandler(SCGameObjectManager.Instance.GetTileMapScene().HandleTouchEndEvent), CTouchEventType.CTouchEnd);
            Entity.SetIsActive(false);
            ObjectLayerRenderElement.AddChild(Entity.renderElement, false);
           
            SCCharacterObject CharacterObject = new SCCharacterObject(inCharEntity.GetEntityType(),
                                                                                                  inCharEntity.GetEntityID(),
                                                                                                  Entity.renderElement);
            SCGameObjectManager.Instance.RegisterGameObject(CharacterObject, (uint)inObjectId);
            // The tag is read after registration, so it carries whatever ID the object holds once
            // registered.
            Entity.renderElement.SetTag(CharacterObject.GetObjectID());
            CharacterObject.SetTerrainGroupID(21);

            CRenderElement ShadowRenderElement    = new GameObject().AddComponent<CRenderElement>();
            CSize          CharacterShadowSize    = TileMap.GetSizeForTileSize(inCharEntity.GetDimension());
            CPoint         CharacterShadowOffset = inCharEntity.GetDrawOffset(0);
            // Centers the shadow on the draw offset; offset (20,60) with a 64x32 shadow gives
            // (-12,44), and the frame below halves the height to 16.
            CharacterShadowOffset.x = ImageOffset.x - CharacterShadowSize.width  / 2.0f;
            CharacterShadowOffset.y = ImageOffset.y - CharacterShadowSize.height / 2.0f;
            ShadowRenderElement.SetFrame(CGeometry.CRectMake( CharacterShadowOffset.x, CharacterShadowOffset.y, CharacterShadowSize.width, CharacterShadowSize.height / 2.0f), false);
            ShadowRenderElement.SetTag(11201);
            Entity.renderElement.AddChild(ShadowRenderElement, false);
            // The shadow is sent behind its siblings and starts invisible in red.
            ShadowRenderElement.SendToBack();
            ShadowRenderElement.SetColor(SCDefaults.SC_RED_COLOR);
            ShadowRenderElement.SetIsVisible(false);
            ShadowRenderElement.Release();

            CRenderElement CharacterRenderElement = new GameObject().AddComponent<CRenderElement>();
            CharacterRenderElement.SetFrame(CGeometry.CRectMake(0, 0, EntityImageSize.width, EntityImageSize.height), false);
            CharacterRenderElement.SetTag(11202);
            Entity.renderElement.AddChild(CharacterRenderElement, false);
            CharacterRenderElement.Release();

            CharacterObject.SetOutfitSetID(inOutfitIndex);
            CharacterObject.SetTilePosition(inSpawnPoint);
            // Outfit and tile position are set before the character is initialized with the walk
            // expression.
            CharacterObject.InitializeCharacterWithExpression("walk");

            SCStateMachine CharacterObjectStateMachine = new SCStateMachine();
            SCPoolPartyGuestState GuestState = new SCPoolPartyGuestState();
            // The guest state is keyed by the object ID assigned at registration.
            GuestState.SetGuestId((int)CharacterObject.GetObjectID());
            CharacterObjectStateMachine.SetCurrentState(GuestState);
            CharacterObject.SetStateMachine(CharacterObjectStateMachine);
            GuestState.Release();
            CharacterObjectStateMachine.Release();

            // These releases come after the element and object have been handed to the layer and
            // the manager.
            Entity.renderElement.Release();
            CharacterObject.Release();
            return CharacterObject;
        }
    }
}

/*
 * Tracks the object IDs of spawned gardener characters and acts on those gardeners by ID.
 * SpawnNewGardener picks an actor entity by index, builds its render elements on the tile map's
 * "Objects" layer, and registers a character object with SCGameObjectManager. It then starts the
 * character's animation, gives it a state machine in an SCGardenerState, and records the new
 * object ID. SetIsPaused, ShowGardenerWithEntityId and HideGardenerWithEntityId resolve the
 * recorded IDs through SCGameObjectManager each time, so a gardener that is no longer registered
 * is skipped.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace StarChef
{
    public class SCGardenerManager
    {
        /// <summary>
        /// Holds object IDs from GetObjectID in spawn order, not entity IDs. The show and hide
        /// methods match entity IDs through each object's entity reference.
        /// </summary>
        protected List<uint> mGardners;
        /// <summary>
        /// Written by SetIsPaused and read only inside that method.
        /// </summary>
        protected bool mPaused;
        /// <summary>
        /// Created eagerly by the static initializer. The constructor is public, so this shared
        /// instance is not the only one possible.
        /// </summary>
        private static readonly SCGardenerManager instance = new SCGardenerManager();

        public SCGardenerManager()
        {
            mGardners = new List<uint>();
        }
        ~SCGardenerManager()
        {
            
        }
        
        public static SCGardenerManager Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Only empties the ID list. The registered game objects and the singleton itself are left
        /// in place.
        /// </summary>
        public void DeleteInstance()
        {
            mGardners.Clear ();
        }

        public int GetGardenersCount()
        {
            return mGardners.Count;
        }

        /// <summary>
        /// Returns the ID at inIndex, or 0 when inIndex is past the end. With two gardeners, index
        /// 2 gives 0. A negative index passes the check and makes the list indexer throw.
        /// </summary>
        public uint GetFreeGardner(int inIndex)
        {
            uint gardnerId = 0;
            if (inIndex < mGardners.Count)
            {
                gardnerId = mGardners[inIndex];
            }

            return gardnerId;
        }

        /// <summary>
        /// Only index 1 gets the second default position; index 0 and every other index get the
        /// first.
        /// </summary>
        public Neuron.CPoint GetInitialPositionOfGardenerAtIndex(int inIndex)
        {
            Neuron.CPoint gardenerPos = SCDefaults.SC_GARDENER_DEFAULT_POS;
            if (inIndex == 1)
            {
                gardenerPos = SCDefaults.SC_GARDENER_2_DEFAULT_POS;
            }
            return gardenerPos;
        }

        /// <summary>
        /// Does nothing when no non-null gardener entity exists. An inGardenerIndex at or beyond
        /// that count throws on the array lookup below.
        /// </summary>
        public void SpawnNewGardener(int inGardenerIndex = 0)
        {
            SCTileMapScene tileMapScene = SCGameObjectManager.Instance.GetTileMapScene();
            Neuron.CTileMap tileMap = tileMapScene.GetTileMapInfo();
            // Fetches actor entities with the extra argument 6, keyed by entity ID.
            Dictionary<uint, SCGameEntity> gardenersDict = SCGameEntityManager.Instance.GetGameEntities(SCGameEntityTypes.eSCGameEntityTypeActor, 6);

            // OrderedDictionary keeps insertion order, so inGardenerIndex selects the nth non-null
            // entity in the enumeration order of gardenersDict.
            OrderedDictionary tempDict = new OrderedDictionary();

            //Create a copy (shallow) so the original array isn't affected
            if (gardenersDict.Count > 0)
            {
                foreach (KeyValuePair <uint, SCGameEntity> tEntry in gardenersDict)
                {
                    if (tEntry.Value != null)
                    {
                        tempDict.Add(tEntry.Key, tEntry.Value);
                    }
                }
            }

            if (tempDict.Count > 0)
            {
                int index = inGardenerIndex;
                
                var keys = tempDict.Keys;
                // The keys are copied to an array so the index can pick a key by position.
                uint[] myArray = new uint[keys.Count];
                keys.CopyTo(myArray, 0);
                SCCharacterEntity gardenerEntity = new SCCharacterEntity();

                // The key comes from this dictionary's own keys, so the check passes and the hard
                // cast replaces the placeholder entity. The cast throws if the stored entity is
                // not an SCCharacterEntity.
                if (tempDict.Contains(myArray[index]))
                {
                    gardenerEntity = (SCCharacterEntity)tempDict[myArray[index]];
                }

                if (gardenerEntity != null)
                {
                    Neuron.CRenderElement objLayer = tileMap.GetTileMapLayerRenderElement("Objects");
                    Neuron.CRenderElement gardenerRenderElementObj = new GameObject().AddComponent<Neuron.CRenderElement>();
                    // Index 0 uses the first default tile and any other index uses the second.
                    Neuron.CPoint tileCoord = index == 0 ? SCDefaults.SC_GARDENER_DEFAULT_POS : SCDefaults.SC_GARDENER_2_DEFAULT_POS;
                    Neuron.CPoint gardenerPosition = tileMap.PositionForTileCoord(tileCoord);
                    Neuron.CSize imageSize = gardenerEntity.GetImageSize(0);
                    Neuron.CPoint drawOffset = gardenerEntity.GetDrawOffset(0);
                    // The frame's origin is the tile's position minus the draw offset. Position
                    // (100,50) with offset (20,40) gives origin (80,10), sized to image frame 0.
                    gardenerRenderElementObj.SetFrame(Neuron.CGeometry.CRectMake(gardenerPosition.x - drawOffset.x, gardenerPosition.y - drawOffset.y, imageSize.width, imageSize.height));
                    // Depth comes from the sum of the tile coordinates: tile (3,4) gets z-order 7.
                    gardenerRenderElementObj.SetZOrder((int)(tileCoord.x + tileCoord.y));
                    // The negative x scale mirrors the sprite horizontally; both axes are
                    // multiplied by the tile scale.
                    gardenerRenderElementObj.SetScaleValue(Neuron.CGeometry.CPointMake(-1.0f * SCDefaults.kTileMapTileScale, 1.0f * SCDefaults.kTileMapTileScale));
                    gardenerRenderElementObj.SetColor(SCDefaults.SC_CLEAR_COLOR);
                    objLayer.AddChild(gardenerRenderElementObj);
                    gardenerRenderElementObj.SortingLayer = "Objects";

                    SCCharacterObject newGardener = new SCCharacterObject(gardenerEntity.GetEntityType(), gardenerEntity.GetEntityID(), gardenerRenderElementObj);
                    if (newGardener != null)
                    {
                        SCGameObjectManager.Instance.RegisterGameObject(newGardener);

                        // Base Element
                        Neuron.CRenderElement baseEle = new GameObject().AddComponent<Neuron.CRenderElement>();
                        // The base element covers the entity's footprint in pixels and is centred
                        // on the draw offset at half height. Offset (20,40) with tile size (64,32)
                        // gives a 64x16 frame at (-12,24). It sits hidden and red behind the
                        // sprite, found by its tag.
                        Neuron.CSize tileSize = tileMap.GetSizeForTileSize(gardenerEntity.GetDimension());
                        Neuron.CPoint basedDrawOffset = gardenerEntity.GetDrawOffset(0);
                        basedDrawOffset.x = drawOffset.x - (tileSize.width / 2.0f);
                        basedDrawOffset.y = drawOffset.y - (tileSize.height / 2.0f);
                        baseEle.SetFrame(Neuron.CGeometry.CRectMake(basedDrawOffset.x, basedDrawOffset.y, tileSize.width, tileSize.height / 2.0f));
                        baseEle.SetTag(SCDefaults.SC_OBJECT_BASE_ELE_TAG);
                        gardenerRenderElementObj.AddChild(baseEle);
                        baseEle.SendToBack();
                        baseEle.SetColor(SCDefaults.SC_RED_COLOR);
                        baseEle.SetIsVisible(false);
                        baseEle.Release();

                        // Item Element
                        Neuron.CRenderElement itemEle = new GameObject().AddComponent<Neuron.CRenderElement>();
                        // The item element spans the full sprite frame at the parent's origin and
                        // is tagged for later lookup.
                        itemEle.SetFrame(Neuron.CGeometry.CRectMake(0, 0, imageSize.width, imageSize.height));
                        itemEle.SetTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG);
                        gardenerRenderElementObj.AddChild(itemEle);
                        itemEle.Release();

                        List<SCOutfitSetInfo> outfitSets = gardenerEntity.GetOutfitSets();
                        // Random.Range with ints excludes the maximum, so the result is 0 to
                        // Count-1, or 0 when there are no outfit sets.
                        int outfitSetItemID = UnityEngine.Random.Range(0, outfitSets.Count);
                        newGardener.SetOutfitSetID(outfitSetItemID);
                        
                        newGardener.SetTilePosition(tileCoord);
                        newGardener.InitializeCharacterWithExpression("stand_1");

                        // The animation starts only after the outfit, tile position and "stand_1"
                        // expression are set.
                        SCUnityCharacterLoader.Instance.StartAnimation((int)newGardener.GetObjectID());

                        SCStateMachine stateMachine = new SCStateMachine();
                        // The state is keyed by object ID. SetIsPaused later hard-casts the
                        // current state back to SCGardenerState.
                        SCState state = new SCGardenerState(newGardener.GetObjectID());
                        stateMachine.SetCurrentState(state);
                        newGardener.SetStateMachine(stateMachine);

                        // The ID is recorded only after full setup, so pause, show and hide never
                        // see a half-built gardener.
                        mGardners.Add(newGardener.GetObjectID());

                        // Both releases come after attachment, registration and ID recording,
                        // which are the last uses of these locals.
                        gardenerRenderElementObj.Release();
                        newGardener.Release();
                    }
                }
            }
        }

        /// <summary>
        /// Only pausing acts on the gardeners: each current state's tasks are cleared and replaced
        /// by a waiting task. Passing false just stores the flag and restores nothing. The hard
        /// casts assume each ID still maps to an SCCharacterObject whose state is an
        /// SCGardenerState.
        /// </summary>
        public void SetIsPaused(bool inVal)
        {
            mPaused = inVal;
            for (int i = 0; i < mGardners.Count; i++)
            {
                SCCharacterObject gardener = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mGardners[i]);
                SCStateMachine stateMachine = null;
                if (gardener != null) 
                { 
                    stateMachine = gardener.GetStateMachine(); 
                }

                if(stateMachine != null)
                {
                    if (mPaused)
                    {
                        SCGardenerState state = (SCGardenerState)stateMachine.GetCurrentState();
                        state.RemoveTasks();
                        state.AddWaitingTask(mGardners[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Matches on the entity ID, not the stored object ID, and stops at the first match. When
        /// several gardeners share one entity, only the earliest spawned is made visible.
        /// </summary>
        public void ShowGardenerWithEntityId(uint inEntityId)
        {
            for (int i = 0; i < mGardners.Count; ++i)
            {
                uint gardenerObjectId = mGardners[i];
                SCCharacterObject gardener = SCGameObjectManager.Instance.GetGameObjectFromId (gardenerObjectId) as SCCharacterObject;
                if (gardener != null)
                {
                    if (gardener.GetGameEntityRef() != null && gardener.GetGameEntityRef().GetEntityID() == inEntityId && gardener.GetRenderElementRef() != null)
                    {
                        gardener.GetRenderElementRef().SetIsVisible(true);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors ShowGardenerWithEntityId: it hides only the first gardener whose entity ID
        /// matches.
        /// </summary>
        public void HideGardenerWithEntityId(uint inEntityId)
        {
            for (int i = 0; i < mGardners.Count; ++i)
            {
                uint gardenerObjectId = mGardners[i];
                SCCharacterObject gardener = SCGameObjectManager.Instance.GetGameObjectFromId(gardenerObjectId) as SCCharacterObject;
                if (gardener != null)
                {
                    if (gardener.GetGameEntityRef() != null && gardener.GetGameEntityRef().GetEntityID() == inEntityId && gardener.GetRenderElementRef() != null)
                    {
                        gardener.GetRenderElementRef().SetIsVisible(false);
                        break;
                    }
                }
            }
        }
    }

}

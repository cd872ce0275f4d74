/*
 * Spawns, hides, shows and repositions cleaner characters, keeping only their object IDs in a
 * single shared list. SpawnNewCleaner builds the character and its render elements, registers it
 * with SCGameObjectManager, gives it a cleaner state machine, and then records its ID. Every other
 * method resolves each stored ID back to its character through SCGameObjectManager. HideCleaners
 * pauses each cleaner's current state and ShowCleaners restores the previous one, so a hide is
 * expected before a show. ShowCleaners ends by moving any cleaner whose tile is not valid to a
 * spot next to a random appliance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Neuron;
namespace StarChef
{
	/// <summary>
	/// class responsible for controling the cleaners general behaviour
	/// </summary>
	public class SCCleanerManager
	{
		//Singleton Instance
		public static SCCleanerManager Instance
		{
			get
			{
				return instance; 
			}
		}

		/// <summary>
		/// Object IDs of spawned cleaners, in spawn order. SpawnNewCleaner adds to it and
		/// DeleteInstance empties it.
		/// </summary>
		protected List<uint> mCleaners;
		private static readonly SCCleanerManager instance = new SCCleanerManager();

		/// <summary>
		/// //Constructor
		/// </summary>
		public SCCleanerManager()
		{
			mCleaners = new List<uint>();
		}

		/// <summary>
		/// Delete all existing cleaners
		/// </summary>
		public void DeleteInstance()
		{
			// Empties only the ID list. The registered game objects and their render elements are
			// left as they are.
			mCleaners.Clear();
		}
		
		// Destructor
		~SCCleanerManager()
		{ 
		}
		
		/// <summary>
		/// Gets the free cleaner.
		/// </summary>
		/// <returns>The free cleaner.</returns>
		public uint GetFreeCleaner()
		{
			// If cleaners exists, grab the first one
			uint objectID = 0;
			// An empty list gives 0. Otherwise the result is the first spawned cleaner, with no
			// check of its current state.
			if(mCleaners.Count > 0)
			{
				objectID = mCleaners[0];
			}
			return objectID;
		}

		/// <summary>
		/// Hides all cleaners.
		/// </summary>
		public void HideCleaners( )
		{
			for (int i = 0; i < mCleaners.Count; i++) 
			{
				uint cleanerId = mCleaners [i];
				// The lookup result is null-checked below, so an ID with no live object is
				// skipped.
				SCCharacterObject cleanerCharacter = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId (cleanerId);
				//Hide the cleaner object
				if (cleanerCharacter != null && cleanerCharacter.GetRenderElementRef() != null)
				{
					cleanerCharacter.GetRenderElementRef().SetIsVisible(false);
				}
				//Pause the current state
				if(cleanerCharacter != null && cleanerCharacter.GetStateMachine() != null)
				{
					// Pausing here pairs with RestorePreviousState in ShowCleaners, which resumes
					// the state that was paused.
					cleanerCharacter.GetStateMachine().PauseCurrentState();
				}
			}
		}

		/// <summary>
		/// Shows all cleaners.
		/// </summary>
		public void ShowCleaners( )
		{
			for (int i = 0; i < mCleaners.Count; i++) 
			{
				uint cleanerId = mCleaners [i];
				SCCharacterObject cleanerCharacter = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId (cleanerId);
				//Show the cleaner object
				if (cleanerCharacter != null && cleanerCharacter.GetGameEntityRef () != null && SCGameStateManager.Instance.CanShowChefWithEntityId (cleanerCharacter.GetGameEntityRef ().GetEntityID ())) 
				{
					if (cleanerCharacter != null && cleanerCharacter.GetRenderElementRef () != null) 
					{
						cleanerCharacter.GetRenderElementRef ().SetIsVisible (true);
					}
					//Restore the previous state
					if (cleanerCharacter != null && cleanerCharacter.GetStateMachine () != null) 
					{
						cleanerCharacter.GetStateMachine ().RestorePreviousState ();
					}
				}
			}
			//Might need to reposition the cleaner after coming back
			RePositionCleaners( );
		}

		/// <summary>
		/// Checks every stored cleaner, including those ShowCleaners left hidden, and moves only
		/// those whose current tile fails CanItemBePlacedAtCurrentPosition.
		/// </summary>
		public void RePositionCleaners()
		{
			for (int i = 0; i < mCleaners.Count; i++) 
			{
				uint cleanerId = mCleaners [i];
				SCCharacterObject cleanerCharacter = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId (cleanerId);
				if(!cleanerCharacter.CanItemBePlacedAtCurrentPosition())
				{
					CPoint randomPos = GetCleanerPosition ();
					SCTileMapScene map = SCGameObjectManager.Instance.GetTileMapScene ();
					CTileMap tileMap = map.GetTileMapInfo ();
					SCGameEntity gameEntity = cleanerCharacter.GetGameEntityRef ();
					//Update position
					CPoint tilePos = tileMap.PositionForTileCoord (randomPos);
					CSize newSize = gameEntity.GetImageSize ();
					CPoint offset = gameEntity.GetDrawOffset();
					cleanerCharacter.SetTilePosition (randomPos);
					CRenderElement renderElementRef =  cleanerCharacter.GetRenderElementRef();
					// The frame origin is the tile's position minus the entity's draw offset, and
					// its size is the image size. This is the same placement SpawnNewCleaner uses.
					renderElementRef.SetFrame(CGeometry.CRectMake(tilePos.x - offset.x, tilePos.y - offset.y, newSize.width, newSize.height), false);
					// The z order is tile x plus tile y. For example, tile (4,6) gets 10, so tiles
					// further along either axis get a higher order.
					renderElementRef.SetZOrder((int)(randomPos.x + randomPos.y));
				}
			}
		}
		
		/// <summary>
		/// Gets the cleaner position.
		/// </summary>
		/// <returns>The cleaner position.</returns>
		public CPoint GetCleanerPosition()
		{
			// Used unchanged when no appliance of subtype 3 exists.
			CPoint randomPosition = SCDefaults.SC_WAITER_DEFAULT_POS;
			List<SCGameObject> objLists = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType( SCGameEntityTypes.eSCGameEntityTypeAppliance,3, false);
			if (objLists.Count > 0) 
			{
				// The integer Random.Range excludes its maximum, so the index runs from 0 to
				// Count-1.
				int rand = UnityEngine.Random.Range(0, objLists.Count);
				SCGameObject gameObjectRef = objLists[rand];
				randomPosition= gameObjectRef.GetTilePosition ();
				// Moves two tiles along each axis from the appliance. For example, an appliance at
				// (10,5) gives (12,7).
				randomPosition.x += 2;
				randomPosition.y += 2;
			}
			return randomPosition;
		}

		/// <summary>
		/// Spawns the new cleaner.
		/// </summary>
		public void SpawnNewCleaner()
		{
			SCTileMapScene map = SCGameObjectManager.Instance.GetTileMapScene();
			CTileMap tileMap = map.GetTileMapInfo();
			Dictionary<uint, SCGameEntity> gameEntities = SCGameEntityManager.Instance.GetGameEntities(SCGameEntityTypes.eSCGameEntityTypeActor, 7);
			// The entities are copied, and their keys are then put into an array so that one can
			// be picked by a random index.
			Dictionary<uint, SCGameEntity> tempEntities = new Dictionary <uint, SCGameEntity>();
			if (gameEntities != null && gameEntities.Count > 0)
			{
				//Prepare the dummy dictionary
				foreach (KeyValuePair<uint, SCGameEntity> entry in gameEntities)
				{
					tempEntities.Add(entry.Key, entry.Value);
				}
			}
			CPoint randomPos = GetCleanerPosition();
			if (tempEntities.Count > 0)
			{
				// Nothing is spawned when no actor entity of subtype 7 exists.
				int rand = UnityEngine.Random.Range(0, tempEntities.Count);
				ICollection<uint> keys = tempEntities.Keys;
				uint[] res = new uint[keys.Count];
				keys.CopyTo(res, 0);
				
				SCCharacterEntity gameEntity = (SCCharacterEntity) tempEntities[res[rand]];
				
				CRenderElement layerElement = tileMap.GetTileMapLayerRenderElement("Objects");
				// The root element is placed with the same offset formula as RePositionCleaners.
				// It is scaled by the tile-map scale and attached to the "Objects" layer only when
				// that layer is found.
				CRenderElement tmpElement = new GameObject().AddComponent<CRenderElement>();
				CSize newSize = gameEntity.GetImageSize();
				CPoint offSet = gameEntity.GetDrawOffset();
				CPoint tilePos = tileMap.PositionForTileCoord(randomPos);
				tmpElement.SetFrame(CGeometry.CRectMake(tilePos.x - offSet.x, tilePos.y - offSet.y, newSize.width, newSize.height), false);
				tmpElement.SetZOrder((int)(randomPos.x + randomPos.y));
				tmpElement.SetScaleValue(CGeometry.CPointMake(1.0f * SCDefaults.kTileMapTileScale, 1.0f * SCDefaults.kTileMapTileScale));
				tmpElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
				tmpElement.SortingLayer = "Objects";
				if (layerElement != null && tmpElement != null)
				{
					layerElement.AddChild(tmpElement);
				}
				
				// Registering the object lets GetGameObjectFromId find it later by its object ID.
				SCCharacterObject gameObject = new SCCharacterObject(gameEntity.GetEntityType(), gameEntity.GetEntityID(), tmpElement);
				
				SCGameObjectManager.Instance.RegisterGameObject(gameObject);
				
				CRenderElement baseElement = new GameObject().AddComponent<CRenderElement>();
				CSize tmpSize  = tileMap.GetSizeForTileSize(gameEntity.GetDimension());
				CPoint drawOffset = gameEntity.GetDrawOffset();
				// Half of the tile footprint is subtracted from the draw offset. For example, an
				// offset of (20,40) with a 64x32 footprint gives (-12,24), and the frame height
				// becomes 16.
				drawOffset.x = offSet.x - tmpSize.width/2;
				drawOffset.y = offSet.y - tmpSize.height/2;
				//Add the base
				baseElement.SetFrame(CGeometry.CRectMake(drawOffset.x,
				                                         drawOffset.y,
				                                         tmpSize.width,
				                                         tmpSize.height/2),false); //adjust to center based artwork
				
				// The base element is tagged, sent behind its siblings and hidden.
				baseElement.SetTag(SCDefaults.SC_OBJECT_BASE_ELE_TAG);
				tmpElement.AddChild(baseElement);
				baseElement.SendToBack();
				baseElement.SetColor(SCDefaults.SC_RED_COLOR); //for debrug
				baseElement.SetIsVisible(false);
				baseElement.Release();
				
				// The item element sits at the root's origin with the entity's image size.
				CRenderElement itemElement = new GameObject().AddComponent<CRenderElement>();
				itemElement.SetFrame(CGeometry.CRectMake(0, 0, newSize.width, newSize.height),false);
				itemElement.SetTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG);
				tmpElement.AddChild(itemElement);
				itemElement.Release();
				
				//pick a random outfit set for the character
				List<SCOutfitSetInfo> sets = gameEntity.GetOutfitSets();
				int outfitSetID = 0;
				if (sets.Count > 0)
				{
					// An outfit set is chosen only when the entity has sets. Otherwise
					// SetOutfitSetID is not called.
					outfitSetID = UnityEngine.Random.Range(0, sets.Count);
					gameObject.SetOutfitSetID( outfitSetID );
				}
				
				gameObject.SetTilePosition(randomPos);
				gameObject.InitializeCharacterWithExpression("stand_2");
				SCUnityCharacterLoader.Instance.StartAnimation((int)gameObject.GetObjectID());
				SCStateMachine stateMachine = new SCStateMachine();
				// SCCleanerState becomes the current state, which HideCleaners pauses and
				// ShowCleaners restores.
				SCCleanerState state = new SCCleanerState(gameObject.GetObjectID());
				stateMachine.SetCurrentState(state);
				gameObject.SetStateMachine(stateMachine);
				// The ID is stored only after the state machine is attached, so the other methods
				// never reach a cleaner without one.
				mCleaners.Add( gameObject.GetObjectID());
				tmpElement.Release();
				gameObject.Release();
			}
		}

		/// <summary>
		/// Checks the and spawn cleaners.
		/// </summary>
		public void CheckAndSpawnCleaners()
		{
			// Spawning is skipped while the academy reports training the character with entity ID
			// 6008.
			bool isTrainingCleaner = SCAcademyManager.Instance().IsTraningCharacterWithEntityId(6008);
			if (isTrainingCleaner == false) 
			{
				//Spawn the new cleaner
				SpawnNewCleaner ();
			}
		}
		

	}
}

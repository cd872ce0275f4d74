/*
 * Spawns chef characters beside cooking appliances and shows or hides them later by game entity
 * ID. A single static instance keeps mChefs, the object IDs of the chefs it has spawned.
 * SpawnNewChefForAppliance builds the chef's render element with two children, a hidden base and
 * an animation element, and registers the character object. It then gives the chef a random outfit
 * and a chef state machine, records its ID and links it to the appliance. ShowChefWithEntityId and
 * HideChefWithEntityId look each recorded ID up again through the game object manager and change
 * the visibility of the first matching chef.
 */
using UnityEngine;
using System.Collections.Generic;

using Neuron;


namespace StarChef
{
	public class SCChefManager
	{
		/// <summary>
		/// Gains one entry per successful spawn and nothing here removes any. An ID that no longer
		/// resolves to an SCCharacterObject is skipped by the show and hide scans.
		/// </summary>
		protected List<uint> mChefs;
		
		
		/// <summary>
		/// Created eagerly when the class is first used. The constructor is public, so any other
		/// instance gets its own separate chef list.
		/// </summary>
		private static readonly SCChefManager instance = new SCChefManager();
		public static SCChefManager Instance
		{
    		get
    		{
    		    return instance;
    		}
		}
		
		public SCChefManager()
		{
			mChefs = new List<uint>();
		}
		
		~SCChefManager()
		{
		}
	
		/// <summary>
		/// Returns without doing anything when the tile map or the chef entity is missing. The
		/// entity must be an SCCharacterEntity, and inObject must reference an SCUtilityItem and be
		/// an SCCookingStationObject, or the casts throw.
		/// </summary>
		public void SpawnNewChefForAppliance( int inChefEnityID, SCGameObject inObject )
		{
			SCTileMapScene mapScene = SCGameObjectManager.Instance.GetTileMapScene();
			CTileMap tileMap = mapScene.GetTileMapInfo();
			SCGameEntity chef = SCGameEntityManager.Instance.GetGameEntity((uint)inChefEnityID);
			if( tileMap != null && chef != null )
			{
				SCCharacterEntity chefEntity = (SCCharacterEntity)chef;
				CRenderElement chefElement = SCUnityAnimationController.Instance().GetClonedRenderElement( false );
				chefElement.SetName("chefElement");
					
				CPoint objecPos = inObject.GetTilePosition();
				SCUtilityItem utilityItem = (SCUtilityItem)inObject.GetGameEntityRef();
				CPoint characterPosOffset = utilityItem.GetCharacterPositionOffset();
				objecPos.x += characterPosOffset.x;
				objecPos.y += characterPosOffset.y;
				
				CPoint posToStartWalking = GetChefStartWalkPosition( chefEntity );
				
				CSize mapSize = chefEntity.GetImageSize(0);
				CPoint mapOffset = chefEntity.GetDrawOffset(0);
				
				CRenderElement objectLayer = tileMap.GetTileMapLayerRenderElement( "Objects" );
				CPoint scenePos = tileMap.PositionForTileCoord(posToStartWalking);				
				// The frame origin is the tile's scene position minus the draw offset. For
				// example, scene position (100,50) with offset (20,40) gives origin (80,10) at
				// full image size.
				chefElement.SetFrame( CGeometry.CRectMake( scenePos.x - mapOffset.x,
															scenePos.y - mapOffset.y,
															mapSize.width,
															mapSize.height),
																false);

				// The z order is the sum of the tile coordinates, so start tile (9,-2) gets 7.
				chefElement.SetZOrder( (int)(posToStartWalking.x + posToStartWalking.y)  );
				chefElement.SetScaleValue( CGeometry.CPointMake( 1.0f * SCDefaults.kTileMapTileScale,  1.0f* SCDefaults.kTileMapTileScale) );
				chefElement.SetColor( SCDefaults.SC_CLEAR_COLOR ); // Hide character until after first animation frame is computed.
				chefElement.SortingLayer = "Objects";
				objectLayer.AddChild( chefElement, false );

				SCCharacterObject chefObject = new SCCharacterObject(chefEntity.GetEntityType(), chefEntity.GetEntityID(), chefElement);				
				SCGameObjectManager.Instance.RegisterGameObject( chefObject, 0  );	
				
				
				
				
				// Add base element to chef...
				CRenderElement baseRenderElement = SCUnityAnimationController.Instance().GetClonedRenderElement( false );
				
				CSize baseSize = tileMap.GetSizeForTileSize( chefEntity.GetDimension() );	
				CPoint tileBasePos = chefEntity.GetDrawOffset(0);
				// Centres the base on the draw offset. Offset (20,40) with a 32x16 base gives
				// (4,32), and the frame below uses only half the base height.
				tileBasePos.x = mapOffset.x - (baseSize.width  / 2);
				tileBasePos.y = mapOffset.y - (baseSize.height / 2);
				baseRenderElement.SetFrame( CGeometry.CRectMake( tileBasePos.x,
			 														tileBasePos.y,
															 		baseSize.width,
															 		(baseSize.height/2.0f) ), false);

				baseRenderElement.SetTag( SCDefaults.SC_OBJECT_BASE_ELE_TAG );
				chefElement.AddChild( baseRenderElement, false );
				baseRenderElement.SendToBack();
				baseRenderElement.SetColor( SCDefaults.SC_RED_COLOR ); // Hide base
				baseRenderElement.SetIsVisible( false );
				// The local reference is released only after the element has been added to the
				// chef element.
				baseRenderElement.Release();
			
				CRenderElement animationRenderElement = SCUnityAnimationController.Instance().GetClonedRenderElement( false );
				animationRenderElement.SetName("animationElement");
				animationRenderElement.SetFrame( CGeometry.CRectMake( 0, // Anchored on base
														 		 		0,
															 	 		mapSize.width,
															 	 		mapSize.height), false);
				animationRenderElement.SetTag( SCDefaults.SC_OBJECT_ITEM_ELE_TAG );
				chefElement.AddChild( animationRenderElement, false );
				animationRenderElement.Release();

				
				List<SCOutfitSetInfo> outfitSets = chefEntity.GetOutfitSets();
				// Picks an index from 0 to Count-1 for a non-empty outfit list, because the
				// integer overload of Unity's Random.Range excludes its maximum.
				int randomIndex = Random.Range(0, outfitSets.Count);
				chefObject.SetOutfitSetID( randomIndex );
				chefObject.SetTilePosition( posToStartWalking );
				chefObject.InitializeCharacterWithExpression("idle0");				
				
			
				SCUnityCharacterLoader.Instance.StartAnimation( (int)chefObject.GetObjectID() );
			
				
				SCStateMachine chefStateMachine = new SCStateMachine();
				// The state is given both the chef's and the appliance's object IDs, linking the
				// two.
				SCState currentChefState = new SCChefState( chefObject.GetObjectID(), inObject.GetObjectID() );
				chefStateMachine.SetCurrentState( currentChefState );
				chefObject.SetStateMachine(chefStateMachine);
				mChefs.Add( chefObject.GetObjectID() );

				((SCCookingStationObject)inObject).SetAssociatedChef( chefObject );
				
				CRenderElement.UpdateElement( chefElement );
				// Both local references are released only after the object is registered and the
				// element is added to the objects layer.
				chefElement.Release();
				chefObject.Release();
			}
		}
		
		public CPoint GetChefStartWalkPosition( SCCharacterEntity inChef )
		{
			// Starts from the default waiter position unless the chef's first associated item has
			// ID 1021, in which case the garden dishes position is used.
			CPoint posToStartWalking = SCDefaults.SC_WAITER_DEFAULT_POS;
			if(inChef.GetAssociatedItems().Count > 0 &&
				inChef.GetAssociatedItems()[0].mItemID == 1021)
			{
				posToStartWalking = SCDefaults.SC_GARDEN_DISHES_POSITION;
			}
			// The chosen base point is shifted one tile along x and back four along y, so a base
			// of (10,10) yields (11,6).
			posToStartWalking.x += 1.0f;
			posToStartWalking.y -= 4.0f;
			
			return posToStartWalking;
		}
		
		public void ShowChefWithEntityId(uint inEntityId)
		{
			int numChefs = mChefs.Count;
			
			// Stops at the first chef whose entity matches and has a render element. A match
			// without a render element is passed over and the scan goes on.
			for( int i = 0; i < numChefs; ++i )
			{
				uint id = mChefs[i];
				SCCharacterObject chef = SCGameObjectManager.Instance.GetGameObjectFromId( id ) as SCCharacterObject;
				if(chef != null)
				{
					if(chef.GetGameEntityRef() != null && chef.GetGameEntityRef().GetEntityID() == inEntityId)
					{
						if(chef.GetRenderElementRef() != null)
						{
							chef.GetRenderElementRef().SetIsVisible( true );
							break;
						}
					}
				}
			}
		}
		
		public void HideChefWithEntityId( uint inEntityId)
		{
			int numChefs = mChefs.Count;
			
			// Mirrors the show scan but sets the render element invisible, with the same
			// first-match rule.
			for( int i = 0; i < numChefs; ++i )
			{
				uint id = mChefs[i];
				SCCharacterObject chef = SCGameObjectManager.Instance.GetGameObjectFromId( id ) as SCCharacterObject;
				if(chef != null)
				{
					if(chef.GetGameEntityRef() != null && chef.GetGameEntityRef().GetEntityID() == inEntityId)
					{
						if(chef.GetRenderElementRef() != null)
						{
							chef.GetRenderElementRef().SetIsVisible( false );
							break;
						}
					}
				}
			}
		}
		
	}//SCChefManager
}//StarChef

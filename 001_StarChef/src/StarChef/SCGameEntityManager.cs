/*
 * Holds every game entity definition loaded from JSON in one process-wide instance, and answers
 * lookups and per-type presentation questions about those entities. InitFromJSON first resets the
 * store. It then builds one entity object per JSON item and files it in a dictionary chosen by its
 * entity type and keyed by its entity ID. Finally it links associated items to the cooking
 * stations and garden barbecues that list them. Lookups by bare ID derive the type from the ID
 * divided by 1000, so an entity is found only when its ID and stored type agree. The other methods
 * either filter the stored maps by subtype or unlock level, which returns empty results until
 * InitFromJSON has run, or map a type and subtype to asset folders, regions, layers, priorities,
 * UI offsets and keys.
 */
using System;
using System.Collections.Generic;

namespace StarChef
{
    public class SCGameEntityManager
    {
        /// <summary>
        /// Created once when the type is initialized, so the maps exist before the first Instance
        /// access. Every caller shares this one object and the state in its maps.
        /// </summary>
        private static readonly SCGameEntityManager instance = new SCGameEntityManager();
        /// <summary>
        /// One dictionary per entity type, indexed by the type's integer value and keyed by entity
        /// ID. The list length fixes which type values can be used: any value below zero or at 17
        /// or above throws ArgumentOutOfRangeException wherever the list is indexed below.
        /// </summary>
        List<Dictionary<uint, SCGameEntity>> mGameEntityMaps;

        /// <summary>
        /// Private, so only the static field can create the manager. It fills the list with 17
        /// empty dictionaries so that lookups and GetGameEntities work before any JSON has been
        /// loaded, simply finding nothing.
        /// </summary>
        SCGameEntityManager()
        {
            if (mGameEntityMaps == null)
            {
                mGameEntityMaps = new List<Dictionary<uint, SCGameEntity>>();

                // The list is built at this length and indexed directly by type value in the
                // lookups, so this count has to match the one used in DeleteInstance.
                int numberOfEnums = 17;

                // Setting Capacity only reserves room; the list still has Count zero, and it is
                // the loop below that makes indices 0 to 16 valid.
                mGameEntityMaps.Capacity = numberOfEnums;

                for ( int i = 0; i < numberOfEnums; i++ )
                {
                    mGameEntityMaps.Add( new Dictionary<uint, SCGameEntity>() );
                }
            }
        }

        /// <summary>
        /// Returns the single shared manager. The constructor is private, so no second manager can
        /// be built and all callers read and change the same maps.
        /// </summary>
        public static SCGameEntityManager Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Resets the store by dropping every dictionary and adding 17 new empty ones. Dictionaries
        /// already handed out by GetGameEntities keep their old contents and are no longer part of
        /// the manager after this runs.
        /// </summary>
        private void DeleteInstance()
        {
            mGameEntityMaps.Clear();

            int numberOfEnums = 17;

            // Capacity is set only after Clear, when Count is zero; setting it below the current
            // Count would throw ArgumentOutOfRangeException.
            mGameEntityMaps.Capacity = numberOfEnums;

            for ( int i = 0; i < numberOfEnums; i++ )
            {
                mGameEntityMaps.Add( new Dictionary<uint, SCGameEntity>() );
            }
        }

        /// <summary>
        /// Replaces the whole store with the entities described by inJsonValue, a list of decoded
        /// JSON objects. Each item becomes an SCGameEntity, SCUtilityItem or SCCharacterEntity
        /// chosen from its ID and sub_type, is initialized from its own dictionary, and is stored.
        /// A second pass then links associated items to cooking stations. A null list leaves every
        /// map empty, and the station pass then finds nothing to link.
        /// </summary>
        public void InitFromJSON( List<object> inJsonValue )
        {
            // Resetting first means a reload never mixes old and new definitions; entities from an
            // earlier load are dropped even when the new list does not mention them.
            DeleteInstance();

            if ( inJsonValue != null )
            {
                foreach ( object items in inJsonValue )
                {
                    // Items that are not string-keyed dictionaries keep entityType None, fall to
                    // the switch default and are skipped without error.
                    Dictionary<string, object> decodedJsonItem = items as Dictionary<string, object>;
                    SCGameEntity gameEntity = null;
                    SCGameEntityTypes entityType = SCGameEntityTypes.eSCGameEntityTypeNone;
                    // subType stays 0 for skipped items; in this loop it is only read by the
                    // outside traffic case.
                    uint subType = 0;

                    if ( decodedJsonItem != null )
                    {
                        // The "id" key must be present: a missing key throws KeyNotFoundException
                        // and a non-numeric value makes Convert throw, which ends the whole load
                        // with earlier items stored and later ones not.
                        int entityId = System.Convert.ToInt32( decodedJsonItem[ "id" ] );

                        // The thousands part of the ID selects the type. For example, ID 5012
                        // gives 5012 / 1000 = 5, and integer division drops the remainder 12.
                        entityType = ( SCGameEntityTypes )( entityId / 1000 );

                        // sub_type is read for every dictionary item, not only outside traffic, so
                        // a missing sub_type key throws KeyNotFoundException for any item type.
                        subType = System.Convert.ToUInt32( decodedJsonItem[ "sub_type" ] );
                    }

                    // Type values without a case here, None included, leave gameEntity null so the
                    // item is ignored.
                    switch ( entityType )
                    {
                        case SCGameEntityTypes.eSCGameEntityTypeIngredients:
                        case SCGameEntityTypes.eSCGameEntityTypeRecipe:
                        case SCGameEntityTypes.eSCGameEntityTypeCollectible:
                        case SCGameEntityTypes.eSCGameEntityTypeCurrency:
                            // Ingredients, recipes, collectibles and currency are built with the
                            // base entity class.
                            gameEntity = new SCGameEntity();
                            break;
                        case SCGameEntityTypes.eSCGameEntityTypeAppliance:
                        case SCGameEntityTypes.eSCGameEntityTypeStorage:
                        case SCGameEntityTypes.eSCGameEntityTypeDecorative:
                        case SCGameEntityTypes.eSCGameEntityTypeFarmItems:
                        case SCGameEntityTypes.eSCGameEntityTypeStore:
                        case SCGameEntityTypes.eSCGameEntityTypeSpecial:
                            gameEntity = new SCUtilityItem();
                            break;
                        case SCGameEntityTypes.eSCGameEntityTypeActor:
                        case SCGameEntityTypes.eSCGameEntityTypeCustomer:
                        case SCGameEntityTypes.eSCGameEntityTypePoolPartyGuest:
                            // Actors, customers and pool party guests are built as characters.
                            gameEntity = new SCCharacterEntity();
                            break;
                        case SCGameEntityTypes.eSCGameEntityTypeTerrain:
                        case SCGameEntityTypes.eSCGameEntityTypeParkingLotPart:
                            // Terrain and parking lot parts are built as utility items, the same
                            // class as the placeable types above.
                            gameEntity = new SCUtilityItem();
                            break;
                        // Outside traffic is split by sub type. People and people-with-pets traffic
                        // load as characters, and every other sub type loads as a utility item.
                        case SCGameEntityTypes.eSCGameEntityTypeOutsideTraffic:
                            if ( subType == ( uint )SCOutsideTrafficSpecialSubtypes.eSCOutsideTrafficPeople
                                || subType == ( uint )SCOutsideTrafficSpecialSubtypes.eSCOutsideTrafficPeopleWithPets )
                                {
                                    gameEntity = new SCCharacterEntity();
                                }
                            else
                                {
                                    gameEntity = new SCUtilityItem();
                                }
                            break;
                        // Any other type value, such as one from an ID whose thousands part
                        // matches no case, drops the item silently.
                        default: break;
                    }

                    if ( gameEntity != null )
                    {
                        // The entity reads its own fields from the item dictionary. The map slot
                        // chosen on the next line uses the type the entity reports after this
                        // call, not the ID-derived type that chose its class.
                        gameEntity.InitFromJSON( decodedJsonItem );
                        // Dictionary.Add throws ArgumentException when the same entity ID is
                        // already in that type's map, so a duplicate ID within one type aborts the
                        // load and leaves later items unread. A reported type value of 17 or more
                        // throws here as well.
                        mGameEntityMaps[ ( int )gameEntity.GetEntityType() ].Add( gameEntity.GetEntityID(), gameEntity );
                        if ( !mGameEntityMaps[ ( int )gameEntity.GetEntityType() ].ContainsKey( gameEntity.GetEntityID() ) )
                        {
                            DebugLog.Log( "Not inserted\n" );
                        }
                    }
                }
            }

            // Station links are made in a second pass, after every item is stored, so a cooking
            // station can link an item that appears later in the JSON than the station itself.
            Dictionary<uint, SCGameEntity> appliancesMap = GetGameEntities( SCGameEntityTypes.eSCGameEntityTypeAppliance );

            foreach ( KeyValuePair<uint, SCGameEntity> apliancePair in appliancesMap )
            {
                SCGameEntity gameEntity = apliancePair.Value;
                // Only cooking stations and garden barbecues register themselves as production stations. Any
                // other appliance subtype is not added to the station list of its associated
                // items.
                if ( gameEntity.GetEntitySubType() == ( uint )SCApplianceSubTypes.eSCApplianceCookingStation
                        || gameEntity.GetEntitySubType() == ( uint )SCApplianceSubTypes.eSCApplianceGardenBBq )
                {
                    // Every associated item ID that resolves to a stored entity gets this
                    // appliance's ID added as a production station, whatever that entity's type.
                    // IDs with no stored entity are skipped. A station that lists the same item
                    // twice calls AddProductionStation twice.
                    List<SCAssociatedItemInfo> gameEntityAssociateItemList = gameEntity.GetAssociatedItems();
                    foreach ( SCAssociatedItemInfo associatedItemInfo in gameEntityAssociateItemList )
                    {
                        // The lookup derives the type from the ID, so an associated item is found
                        // only if its ID divided by 1000 equals the type it was stored under.
                        SCGameEntity recipe = GetGameEntity( ( uint )associatedItemInfo.mItemID );
                        if ( recipe != null )
                        {
                            recipe.AddProductionStation( gameEntity.GetEntityID() );
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Returns <see cref="SCGameEntity"/> for passed in Entity Id
        /// </summary>
        /// <param name="inEntityId"></param>
        /// <returns></returns>
        public SCGameEntity GetGameEntity( uint inEntityId )
        {
            // Example: ID 3007 gives 3007 / 1000 = 3 and looks in the map at index 3. An ID of
            // 17000 or above gives an index past the list, and the indexer throws instead of
            // returning null.
            SCGameEntityTypes entityType = ( SCGameEntityTypes )( inEntityId / 1000 );

            return GetGameEntity( entityType, inEntityId );
        }

        /// <summary>
        /// Returns <see cref="SCGameEntity"/> for passed in Entity Id
        /// </summary>
        /// <param name="inEntityType">Type of the entity. <see cref="SCGameEntityTypes"/> </param>
        /// <param name="inEntityId">Id of game entity to find </param>
        /// <returns></returns>
        public SCGameEntity GetGameEntity( SCGameEntityTypes inEntityType, uint inEntityId )
        {
            SCGameEntity gameEntity = null;
            // Indexing the list directly means an enum value below zero or at 17 or above throws
            // ArgumentOutOfRangeException.
            Dictionary<uint, SCGameEntity> subGameEntityMap = mGameEntityMaps[ ( int )inEntityType ];

            // An ID absent from that type's map yields null rather than throwing.
            if ( subGameEntityMap.ContainsKey( inEntityId ) )
            {
                gameEntity = subGameEntityMap[ inEntityId ];
            }

            return gameEntity;
        }
        /// <summary>
        /// Returns Game Entity Map for the given game entity Type
        /// </summary>
        /// <param name="inEntityType">Type of the entity. <see cref="SCGameEntityTypes"/> </param>
        /// <returns></returns>
        public Dictionary<uint, SCGameEntity> GetGameEntities( SCGameEntityTypes inEntityType )
        {
            // Returns the manager's own dictionary, not a copy. Changes a caller makes to it
            // change the store, and after the next InitFromJSON the returned dictionary no longer
            // belongs to the store.
            return mGameEntityMaps[ ( int )inEntityType ];
        }

        /// <summary>
        /// Gets the game entities based on type and sub type
        /// </summary>
        /// <returns></returns>
        public Dictionary<uint, SCGameEntity> GetGameEntities( SCGameEntityTypes inEntityType, int inSubType )
        {
            // Each entity's unsigned subtype is cast to int before comparing, and only entries
            // with an equal subtype are copied, with their original keys, into a new dictionary.
            // No match gives an empty dictionary, and changing the result does not touch the
            // store.
            Dictionary<uint, SCGameEntity> entityMapFromType = GetGameEntities( inEntityType );
            Dictionary<uint, SCGameEntity> entityMapWitheType = new Dictionary<uint, SCGameEntity>();

            foreach ( KeyValuePair<uint, SCGameEntity> mapEntryPair in entityMapFromType )
            {
                SCGameEntity mapEntry = mapEntryPair.Value;
                if ( ( int )mapEntry.GetEntitySubType() == inSubType )
                {
                    entityMapWitheType.Add( mapEntryPair.Key, mapEntryPair.Value );
                }
            }

            return entityMapWitheType;
        }

        /// <summary>
        /// Gets the game entities based on type and sub type
        /// </summary>
        /// <returns></returns>
        public List<SCGameEntity> GetGameEntityList( SCGameEntityTypes inEntityType, int inSubType )
        {
            Dictionary<uint, SCGameEntity> entityMapFromType = GetGameEntities( inEntityType );
            // Same filter as the dictionary overload, but it returns the entities themselves in
            // the store's enumeration order. The level-limit lookups below depend on this order,
            // because they stop at the first match.
            List<SCGameEntity> entityListWithType = new List<SCGameEntity>();

            foreach ( KeyValuePair<uint, SCGameEntity> mapEntryPair in entityMapFromType )
            {
                SCGameEntity mapEntry = mapEntryPair.Value;
                if ( ( int )mapEntry.GetEntitySubType() == inSubType )
                {
                    entityListWithType.Add( mapEntry );
                }
            }

            return entityListWithType;
        }

        /// <summary>
        /// Gets the asset path.
        /// </summary>
        /// <returns>
        /// The asset path.
        /// </returns>
        /// <param name='inEntityType'>
        /// Entity type.
        /// </param>
        /// <param name='inSubType'>
        /// In sub type.
        /// </param>
        public string GetAssetPath( SCGameEntityTypes inEntityType, int inSubType )
        {
            // Types not handled below keep this empty string, which GetImagePath then appends
            // after a slash.
            string assetPath = string.Empty;
            switch ( inEntityType )
            {
                case SCGameEntityTypes.eSCGameEntityTypeAppliance:
                    assetPath = "appliances";
                    break;

                // Storage reuses the appliance folder.
                case SCGameEntityTypes.eSCGameEntityTypeStorage:
                    assetPath = "appliances";
                    break;

                case SCGameEntityTypes.eSCGameEntityTypeDecorative:
                    // Decorative items pick a folder by subtype; any decorative subtype not listed
                    // falls to the plain decorative folder.
                    switch ( ( SCDecorativeSubTypes )inSubType )
                    {
                        case SCDecorativeSubTypes.eSCDecorativeTypeTable:
                        case SCDecorativeSubTypes.eSCDecorativeTypeChair:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenTable:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenChair:
                            {
                                assetPath = "tables";
                            }
                            break;
                        case SCDecorativeSubTypes.eSCDecorativeTypeWall:
                        case SCDecorativeSubTypes.eSCDecorativeTypeSpecialWall:
                        case SCDecorativeSubTypes.eSCDecorativeTypeDoor:
                        case SCDecorativeSubTypes.eSCDecorativeTypeWallDecorTop:
                        case SCDecorativeSubTypes.eSCDecorativeTypePillar:
                        case SCDecorativeSubTypes.eSCDecorativeTypeWallDecorMiddle:
                        case SCDecorativeSubTypes.eSCDecorativeTypeSmallWall:
                        case SCDecorativeSubTypes.eSCDecorativeTypeKitchenWall:
                        case SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialWall:
                        case SCDecorativeSubTypes.eSCDecorativeTypeKitchenWallDecorTop:
                        case SCDecorativeSubTypes.eSCDecorativeTypeKitchenWallDecorMiddle:
                        case SCDecorativeSubTypes.eSCDecorativeTypeKitchenPillar:
                        case SCDecorativeSubTypes.eSCDecorativeTypeWallDecorFull:
                        case SCDecorativeSubTypes.eSCDecorativeTypeWallKitchenDecorFull:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenWall:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorTop:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorMiddle:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenPillar:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorFull:
                            {
                                assetPath = "decorative/wall";
                            }
                            break;
                        case SCDecorativeSubTypes.eSCDecorativeTypeFloor:
                        case SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor:
                        case SCDecorativeSubTypes.eSCDecorativeTypeFloorDecor:
                        case SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor:
                        case SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialFloor:
                        case SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloorDecor:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenFloorDecor:
                            {
                                assetPath = "decorative/floor";
                            }
                            break;
                        case SCDecorativeSubTypes.eSCDecorativeTypeFarm:
                        case SCDecorativeSubTypes.eSCDecorativeTypeFarmFloor:
                            {
                                assetPath = "decorative/farm";
                            }
                            break;
                        // Pool decoratives load from the terrain folder rather than from a
                        // decorative one.
                        case SCDecorativeSubTypes.eSCDecorativeTypePoolChair:
                        case SCDecorativeSubTypes.eSCDecorativeTypePoolTable:
                        case SCDecorativeSubTypes.eSCDecorativeTypePoolFloorDecor:
                        case SCDecorativeSubTypes.eSCDecorativeTypePoolFence:
                        case SCDecorativeSubTypes.eSCDecorativeTypePoolPillar:
                        {
                            assetPath = "terrain";
                            }
                            break;
                        default:
                            {
                                assetPath = "decorative";
                            }
                            break;
                    }
                    break;
                case SCGameEntityTypes.eSCGameEntityTypeFarmItems:
                    assetPath = "backyard";
                    break;
                case SCGameEntityTypes.eSCGameEntityTypeIngredients:
                    assetPath = "ingredients";
                    break;
                // Actors, customers and pool party guests all share the character folder.
                case SCGameEntityTypes.eSCGameEntityTypeActor:
                    assetPath = "character";
                    break;
                case SCGameEntityTypes.eSCGameEntityTypeRecipe:
                    assetPath = "recipe";
                    break;
                case SCGameEntityTypes.eSCGameEntityTypeCustomer:
                case SCGameEntityTypes.eSCGameEntityTypePoolPartyGuest:
                    assetPath = "character";
                    break;
                // Uses the same two sub_type values that make InitFromJSON build outside traffic
                // as characters. Those subtypes load from the outside folder, and every other
                // traffic subtype loads from terrain.
                case SCGameEntityTypes.eSCGameEntityTypeOutsideTraffic:
                    {
                        if ( inSubType == ( int )SCOutsideTrafficSpecialSubtypes.eSCOutsideTrafficPeople
                            || inSubType == ( int )SCOutsideTrafficSpecialSubtypes.eSCOutsideTrafficPeopleWithPets )
                        {
                            assetPath = "outside";
                        }
                        else
                        {
                            assetPath = "terrain";
                        }
                    }
                    break;
                case SCGameEntityTypes.eSCGameEntityTypeStore:
                    assetPath = "store";
                    break;
                case SCGameEntityTypes.eSCGameEntityTypeTerrain:
                case SCGameEntityTypes.eSCGameEntityTypeParkingLotPart:
                    {
                        // The restaurant separator is the only terrain or parking lot subtype that
                        // loads from the wall folder; all other subtypes of both types use
                        // terrain.
                        if ( inSubType == ( int )SCTerrainSubTypes.eSCTerrainTypeRestaurantSeperator )
                        {
                            assetPath = "decorative/wall";
                        }
                        else
                        {
                            assetPath = "terrain";
                        }
                    }
                    break;
                case SCGameEntityTypes.eSCGameEntityTypeSpecial:
                    assetPath = "special_objects";
                    break;
                case SCGameEntityTypes.eSCGameEntityTypeCollectible:
                    {
                        // The six numbered collectible subtypes use recipe scene graphics; every
                        // other collectible subtype uses gameplay scene graphics.
                        if ( inSubType == ( int )SCCollectibleSubTypes.eSCCollectibleType1
                            || inSubType == ( int )SCCollectibleSubTypes.eSCCollectibleType2
                            || inSubType == ( int )SCCollectibleSubTypes.eSCCollectibleType3
                            || inSubType == ( int )SCCollectibleSubTypes.eSCCollectibleType4
                            || inSubType == ( int )SCCollectibleSubTypes.eSCCollectibleType5
                            || inSubType == ( int )SCCollectibleSubTypes.eSCCollectibleType6
                        )
                        {
                            assetPath = "ui_graphics/recipe_scene";
                        }
                        else
                        {
                            assetPath = "ui_graphics/gameplay_scene";
                        }
                    }
                    break;
                case SCGameEntityTypes.eSCGameEntityTypeCurrency:
                    {
                        // Both branches give the same folder, so every currency subtype maps to
                        // the gameplay scene graphics.
                        if ( inSubType == ( int )SCCurrencyType.eSCCurrencyCash )
                        {
                            assetPath = "ui_graphics/gameplay_scene";
                        }
                        else
                        {
                            assetPath = "ui_graphics/gameplay_scene";
                        }
                    }
                    break;
                default: break;
            }

            return assetPath;
        }

        /// <summary>
        /// Gets the region to where object of entity type can be added
        /// </summary>
        /// <returns>
        /// The entity region.
        /// </returns>
        /// <param name='inEntityType'>
        /// Entity type.
        /// </param>
        /// <param name='inSubType'>
        /// In sub type.
        /// </param>
        public uint GetEntityRegion( SCGameEntityTypes inEntityType, int inSubType )
        {
            // Every type except Decorative ends with eGameObjectRegionAll. Types with no case here
            // also keep this starting value through the default branch.
            uint reginType = ( uint )SCGameObjectRegion.eGameObjectRegionAll;

            switch ( inEntityType )
            {
                case SCGameEntityTypes.eSCGameEntityTypeAppliance:
                case SCGameEntityTypes.eSCGameEntityTypeStorage:
                case SCGameEntityTypes.eSCGameEntityTypeFarmItems:
                case SCGameEntityTypes.eSCGameEntityTypeIngredients:
                case SCGameEntityTypes.eSCGameEntityTypeActor:
                case SCGameEntityTypes.eSCGameEntityTypeRecipe:
                case SCGameEntityTypes.eSCGameEntityTypeCustomer:
                case SCGameEntityTypes.eSCGameEntityTypeStore:
                case SCGameEntityTypes.eSCGameEntityTypePoolPartyGuest:
                        // Sets the same value as the starting one, so these types behave exactly
                        // like unlisted ones.
                        reginType = ( uint )SCGameObjectRegion.eGameObjectRegionAll;
                        break;

                case SCGameEntityTypes.eSCGameEntityTypeDecorative:
                    // Only wall decor and pillars narrow the region: top decor goes to the top
                    // region, middle decor to the middle, full-height decor to the whole region
                    // and pillars to the bottom. All other decorative subtypes stay at All.
                    switch ( ( SCDecorativeSubTypes )inSubType )
                    {
                        case SCDecorativeSubTypes.eSCDecorativeTypeTable:
                        case SCDecorativeSubTypes.eSCDecorativeTypeWall:
                        case SCDecorativeSubTypes.eSCDecorativeTypeFloor:
                        case SCDecorativeSubTypes.eSCDecorativeTypeSpecialWall:
                        case SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor:
                        case SCDecorativeSubTypes.eSCDecorativeTypeChair:
                        case SCDecorativeSubTypes.eSCDecorativeTypeFloorDecor:
                        case SCDecorativeSubTypes.eSCDecorativeTypeFarm:
                        case SCDecorativeSubTypes.eSCDecorativeTypeSmallWall:
                        case SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor:
                        case SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialFloor:
                        case SCDecorativeSubTypes.eSCDecorativeTypeKitchenWall:
                        case SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialWall:
                        case SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloorDecor: 
                        case SCDecorativeSubTypes.eSCDecorativeTypeFarmFloor:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenWall:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenFloorDecor:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenTable:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenChair:
                            reginType = ( uint )SCGameObjectRegion.eGameObjectRegionAll;
                            break;

                        case SCDecorativeSubTypes.eSCDecorativeTypeWallDecorTop:
                        case SCDecorativeSubTypes.eSCDecorativeTypeKitchenWallDecorTop:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorTop:
                            reginType = ( uint )SCGameObjectRegion.eGameObjectTopRegion;
                            break;
                        case SCDecorativeSubTypes.eSCDecorativeTypeWallDecorMiddle:
                        case SCDecorativeSubTypes.eSCDecorativeTypeKitchenWallDecorMiddle:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorMiddle:
                            reginType = ( uint )SCGameObjectRegion.eGameObjectMiddleRegion;
                            break;

                        case SCDecorativeSubTypes.eSCDecorativeTypeWallDecorFull:
                        case SCDecorativeSubTypes.eSCDecorativeTypeWallKitchenDecorFull:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorFull:
                            reginType = ( uint )SCGameObjectRegion.eGameObjectWholeRegion;
                            break;
                        case SCDecorativeSubTypes.eSCDecorativeTypePillar:
                        case SCDecorativeSubTypes.eSCDecorativeTypeKitchenPillar:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenPillar:
                            reginType = ( uint )SCGameObjectRegion.eGameObjectBottomRegion;
                            break;
                        default:
                            reginType = ( uint )SCGameObjectRegion.eGameObjectRegionAll;
                            break;
                    }
                    break;

                case SCGameEntityTypes.eSCGameEntityTypeTerrain:
                case SCGameEntityTypes.eSCGameEntityTypeSpecial:
                    {
                        // Both branches give All, so the traffic-cone test does not change the
                        // result.
                        if ( inSubType == ( int )SCTerrainSubTypes.eSCTerrainTypeTrafficCone )
                        {
                            reginType = ( uint )SCGameObjectRegion.eGameObjectRegionAll;
                        }
                        else
                        {
                            reginType = ( uint )SCGameObjectRegion.eGameObjectRegionAll;
                        }
                    } break;
                default: break;
            }

            return reginType;
        }

        /// <summary>
        /// Gets the entity layer.
        /// </summary>
        /// <returns>
        /// The entity layer.
        /// </returns>
        /// <param name='inEntityType'>
        /// In entity type.
        /// </param>
        /// <param name='inSubType'>
        /// In sub type.
        /// </param>
        public SCGameObjectLayer GetEntityLayer( SCGameEntityTypes inEntityType, int inSubType )
        {
            // Unlisted types, such as currency, collectibles and parking lot parts, keep
            // eGameObjectLayerNone, the same as ingredients and recipes below.
            SCGameObjectLayer objLayer = SCGameObjectLayer.eGameObjectLayerNone;

            switch ( inEntityType )
            {
                case SCGameEntityTypes.eSCGameEntityTypeAppliance:
                    {
                        objLayer = SCGameObjectLayer.eGameObjectLayerObject;
                    } break;

                case SCGameEntityTypes.eSCGameEntityTypeStorage:
                    {
                        objLayer = SCGameObjectLayer.eGameObjectLayerObject;
                    } break;

                case SCGameEntityTypes.eSCGameEntityTypeDecorative:
                    // Plain and special floors in every area, and farm floors, go to the base
                    // layer. Tables, chairs, walls, floor decor, wall decor, pillars and the farm
                    // subtype go to the object layer.
                    switch ( ( SCDecorativeSubTypes )inSubType )
                    {
                        case SCDecorativeSubTypes.eSCDecorativeTypeTable:
                        case SCDecorativeSubTypes.eSCDecorativeTypeChair:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenTable:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenChair:
                            {
                                objLayer = SCGameObjectLayer.eGameObjectLayerObject;
                            }
                            break;

                        case SCDecorativeSubTypes.eSCDecorativeTypeWall:
                        case SCDecorativeSubTypes.eSCDecorativeTypeSpecialWall:
                        case SCDecorativeSubTypes.eSCDecorativeTypeFloorDecor:
                        case SCDecorativeSubTypes.eSCDecorativeTypeWallDecorTop:
                        case SCDecorativeSubTypes.eSCDecorativeTypePillar:
                        case SCDecorativeSubTypes.eSCDecorativeTypeFarm:
                        case SCDecorativeSubTypes.eSCDecorativeTypeWallDecorMiddle:
                        case SCDecorativeSubTypes.eSCDecorativeTypeSmallWall:
                        case SCDecorativeSubTypes.eSCDecorativeTypeKitchenWall:
                        case SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialWall:
                        case SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloorDecor:
                        case SCDecorativeSubTypes.eSCDecorativeTypeKitchenWallDecorTop:
                        case SCDecorativeSubTypes.eSCDecorativeTypeKitchenWallDecorMiddle:
                        case SCDecorativeSubTypes.eSCDecorativeTypeKitchenPillar:
                        case SCDecorativeSubTypes.eSCDecorativeTypeWallDecorFull:
                        case SCDecorativeSubTypes.eSCDecorativeTypeWallKitchenDecorFull:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenWall:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenFloorDecor:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorTop:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorMiddle:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenPillar:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorFull:
                        {
                            objLayer = SCGameObjectLayer.eGameObjectLayerObject;
                            }
                            break;

                        case SCDecorativeSubTypes.eSCDecorativeTypeFloor:
                        case SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor:
                        case SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor:
                        case SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialFloor:
                        case SCDecorativeSubTypes.eSCDecorativeTypeFarmFloor:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor:
                            {
                                objLayer = SCGameObjectLayer.eGameObjectLayerBase;
                            }
                            break;

                        default:
                            {
                                // Any decorative subtype not named above is also treated as an
                                // object.
                                objLayer = SCGameObjectLayer.eGameObjectLayerObject;
                            } break;
                    }
                    break;
                case SCGameEntityTypes.eSCGameEntityTypeFarmItems:
                    {
                        objLayer = SCGameObjectLayer.eGameObjectLayerObject;
                    } break;

                case SCGameEntityTypes.eSCGameEntityTypeIngredients:
                    {
                        objLayer = SCGameObjectLayer.eGameObjectLayerNone;
                    } break;
                case SCGameEntityTypes.eSCGameEntityTypeActor:
                    // Every actor subtype, listed or not, ends on the object layer.
                    switch ( ( SCActorSubTypes )inSubType )
                    {
                        case SCActorSubTypes.eSCActorTypeFemaleChef:
                        case SCActorSubTypes.eSCActorTypeMaleChef:
                        case SCActorSubTypes.eSCActorTypeWaiter:
                            {
                                objLayer = SCGameObjectLayer.eGameObjectLayerObject;
                            }
                            break;
                        case SCActorSubTypes.eSCActorTypeGardener:
                            {
                                objLayer = SCGameObjectLayer.eGameObjectLayerObject;
                            }
                            break;
                        default:
                            {
                                objLayer = SCGameObjectLayer.eGameObjectLayerObject;
                            } break;
                    }
                    break;
                case SCGameEntityTypes.eSCGameEntityTypeRecipe:
                    {
                        objLayer = SCGameObjectLayer.eGameObjectLayerNone;
                    } break;
                case SCGameEntityTypes.eSCGameEntityTypeCustomer:
                case SCGameEntityTypes.eSCGameEntityTypePoolPartyGuest:
                    {
                        objLayer = SCGameObjectLayer.eGameObjectLayerObject;
                    } break;

                case SCGameEntityTypes.eSCGameEntityTypeOutsideTraffic:
                    {
                        objLayer = SCGameObjectLayer.eGameObjectLayerObject;
                    }
                    break;

                case SCGameEntityTypes.eSCGameEntityTypeStore:
                case SCGameEntityTypes.eSCGameEntityTypeSpecial:
                    {
                        objLayer = SCGameObjectLayer.eGameObjectLayerObject;
                    }
                    break;

                case SCGameEntityTypes.eSCGameEntityTypeTerrain:
                    // The listed terrain subtypes sit on the object layer; any other terrain
                    // subtype is drawn on the base layer.
                    switch ( ( SCTerrainSubTypes )inSubType )
                    {
                        case SCTerrainSubTypes.eSCTerrainTypeDecor:
                        case SCTerrainSubTypes.eSCTerrainTypeBasicBuilding:
                        case SCTerrainSubTypes.eSCTerrainTypeActiveBuilding:
                        case SCTerrainSubTypes.eSCTerrainTypeSaleBoard:
                        case SCTerrainSubTypes.eSCTerrainTypePlotGrass:
                        case SCTerrainSubTypes.eSCTerrainTypePlotEdge:
                        case SCTerrainSubTypes.eSCTerrainTypePlotRibbonHead:
                        case SCTerrainSubTypes.eSCTerrainTypePlotRibbonTail:
                        case SCTerrainSubTypes.eSCTerrainTypeRestaurantSeperator:
                        case SCTerrainSubTypes.eSCTerrainTypeCollectibleBottle:
                        case SCTerrainSubTypes.eSCTerrainBackyardFence:
                        case SCTerrainSubTypes.eSCTerrainTypeCollectibleGiftBox:
                        case SCTerrainSubTypes.eSCTerrainTypeGardenDecorative:
                        case SCTerrainSubTypes.eSCTerrainTypeCaterDecor:
                        case SCTerrainSubTypes.eSCTerrainTypeCollectibleMysteryGiftBox:
                        case SCTerrainSubTypes.eSCTerrainTypeCollectibleMysteryBottle:
                        case SCTerrainSubTypes.eSCTerrainTypeConstructionFenceFlat:
                        case SCTerrainSubTypes.eSCTerrainTypeConstructionFenceDecorative:
                            {
                                objLayer = SCGameObjectLayer.eGameObjectLayerObject;
                            }
                            break;

                        default:
                            {
                                objLayer = SCGameObjectLayer.eGameObjectLayerBase;
                            } break;
                    }
                    break;
                default: break;
            }

            return objLayer;
        }

        /// <summary>
        /// Gets the entity render priority.
        /// </summary>
        /// <returns>
        /// The entity priority.
        /// </returns>
        /// <param name='inEntityType'>
        /// Entity type.
        /// </param>
        /// <param name='inSubType'>
        /// In sub type.
        /// </param>
        public int GetEntityPriority( SCGameEntityTypes inEntityType, int inSubType )
        {
            // Types with no case here, such as outside traffic, collectibles, currency and parking
            // lot parts, keep this value of 50, which is not taken from SCRenderPriority.
            int priority = 50;

            switch ( inEntityType )
            {
                case SCGameEntityTypes.eSCGameEntityTypeAppliance:
                    {
                        // appliance is followed by ingedient, recipe
                        // and scores high so that it can overlap ingredients
                        // over them
                        priority = ( int )SCRenderPriority.eRenderPriorityAppliance;
                    }
                    break;

                // Storage, decoratives, customers, pool party guests, terrain and special items
                // all get eRenderPriorityNone. This method never reads the subtype.
                case SCGameEntityTypes.eSCGameEntityTypeStorage:
                    {
                        priority = ( int )SCRenderPriority.eRenderPriorityNone;
                    } break;
                case SCGameEntityTypes.eSCGameEntityTypeDecorative:
                    priority = ( int )SCRenderPriority.eRenderPriorityNone;
                    break;

                case SCGameEntityTypes.eSCGameEntityTypeFarmItems:
                    {
                        priority = ( int )SCRenderPriority.eRenderPriorityFarmItem;
                    }
                    break;

                case SCGameEntityTypes.eSCGameEntityTypeIngredients:
                    {
                        priority = ( int )SCRenderPriority.eRenderPriorityIngredient;
                    }
                    break;
                case SCGameEntityTypes.eSCGameEntityTypeActor:
                    {
                        priority = ( int )SCRenderPriority.eRenderPriorityActor;
                    }
                    break;
                case SCGameEntityTypes.eSCGameEntityTypeRecipe:
                    {
                        priority = ( int )SCRenderPriority.eRenderPriorityRecipe;
                    } break;
                case SCGameEntityTypes.eSCGameEntityTypeCustomer:
                case SCGameEntityTypes.eSCGameEntityTypePoolPartyGuest:
                    {
                        priority = ( int )SCRenderPriority.eRenderPriorityNone;
                    }
                    break;

                case SCGameEntityTypes.eSCGameEntityTypeStore:
                    {
                        priority = ( int )SCRenderPriority.eRenderPriorityStore;
                    }
                    break;

                case SCGameEntityTypes.eSCGameEntityTypeTerrain:
                case SCGameEntityTypes.eSCGameEntityTypeSpecial:
                    {
                        priority = ( int )SCRenderPriority.eRenderPriorityNone;
                    }
                    break;

                default:

                    break;
            }

            return priority;
        }

        /// <summary>
        /// Used to check whether player can jump to a full contoured tile during character flow
        /// </summary>
        /// <returns>
        /// The can jump full tile.
        /// </returns>
        /// <param name='inEntityType'>
        /// Entity type.
        /// </param>
        /// <param name='inSubType'>
        /// In sub type.
        /// </param>
        public bool GetCanJumpFullTile( SCGameEntityTypes inEntityType, int inSubType )
        {
            // Only the listed decorative subtypes return true: wall decor at top, middle or full
            // height and pillars, in every area. Every other decorative subtype and every other
            // type returns false.
            bool canJump = false;

            switch ( inEntityType )
            {
                case SCGameEntityTypes.eSCGameEntityTypeDecorative:
                    switch ( ( SCDecorativeSubTypes )inSubType )
                    {
                        case SCDecorativeSubTypes.eSCDecorativeTypeKitchenWallDecorTop:
                        case SCDecorativeSubTypes.eSCDecorativeTypeKitchenWallDecorMiddle:
                        case SCDecorativeSubTypes.eSCDecorativeTypeKitchenPillar:
                        case SCDecorativeSubTypes.eSCDecorativeTypeWallDecorFull:
                        case SCDecorativeSubTypes.eSCDecorativeTypeWallKitchenDecorFull:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorTop:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorMiddle:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenPillar:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorFull:
                        case SCDecorativeSubTypes.eSCDecorativeTypeWallDecorTop:
                        case SCDecorativeSubTypes.eSCDecorativeTypePillar:
                        case SCDecorativeSubTypes.eSCDecorativeTypeWallDecorMiddle:
                            {
                                canJump = true;
                            } break;
                        default:
                            {
                                canJump = false;
                            } break;
                    } break;
                default: break;
            }

            return canJump;
        }

        /// <summary>
        /// Used to get the position of the modal opened from entity
        /// </summary>
        /// <returns>
        /// The UI display position for entity.
        /// </returns>
        /// <param name='inEntityType'>
        /// Entity type.
        /// </param>
        /// <param name='inSubType'>
        /// In sub type.
        /// </param>
        public Neuron.CPoint GetUIDisplayPositionForEntity( SCGameEntityTypes inEntityType, int inSubType )
        {
            // The offset stays (0, 0) for every non-decorative type and for decorative subtypes
            // without their own case.
            Neuron.CPoint displayPosition = Neuron.CGeometry.CPointMake( 0f, 0f );
            switch ( inEntityType )
            {
                case SCGameEntityTypes.eSCGameEntityTypeDecorative:
                    switch ( ( SCDecorativeSubTypes )inSubType )
                    {
                        // Each case gives a fixed x, y offset for the modal, for example (0, 100)
                        // for wall top decor and (0, 145) for middle decor. Kitchen and garden
                        // variants differ only where their own case gives other numbers.
                        case SCDecorativeSubTypes.eSCDecorativeTypeWallDecorTop:
                        {
                                displayPosition = Neuron.CGeometry.CPointMake( 0f, 100f );
                        } break;

                        case SCDecorativeSubTypes.eSCDecorativeTypeKitchenWallDecorTop:
                        {
                            displayPosition = Neuron.CGeometry.CPointMake( -20f, 110f );
                        } break;

                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorTop:
                        {
                            displayPosition = Neuron.CGeometry.CPointMake( 0f, 110f );
                        } break;

                        case SCDecorativeSubTypes.eSCDecorativeTypeWallDecorMiddle:
                        case SCDecorativeSubTypes.eSCDecorativeTypeKitchenWallDecorMiddle:
                        {
                            displayPosition = Neuron.CGeometry.CPointMake( 0f, 145f );
                        } break;

                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorMiddle:
                        {
                            displayPosition = Neuron.CGeometry.CPointMake( 0f, 145f );
                        } break;

                        case SCDecorativeSubTypes.eSCDecorativeTypeWallDecorFull:
                        case SCDecorativeSubTypes.eSCDecorativeTypeWallKitchenDecorFull:
                        {
                            displayPosition = Neuron.CGeometry.CPointMake( -10f, 114f );
                        } break;

                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorFull:
                        {
                            displayPosition = Neuron.CGeometry.CPointMake( -10f, 124f );
                        } break;

                        case SCDecorativeSubTypes.eSCDecorativeTypePillar:
                        case SCDecorativeSubTypes.eSCDecorativeTypeKitchenPillar:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenPillar:
                        {
                            displayPosition = Neuron.CGeometry.CPointMake( -64f, 64f );
                        } break;
                        // The listed floor subtypes share the default case, so they get (0, 0)
                        // like any unlisted decorative subtype.
                        case SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor:
                        case SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialFloor:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor:
                        case SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor:
                        case SCDecorativeSubTypes.eSCDecorativeTypeFloor:
                        case SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor:
                        default:
                        {
                            displayPosition = Neuron.CGeometry.CPointMake( 0f, 0f );
                        } break;

                    } break;
                default: break;
            }

            return displayPosition;
        }
        /// <summary>
        /// Used to get the string to display where user can buy that item
        /// </summary>
        /// <returns>
        /// The ingredient generation place for entity.
        /// </returns>
        /// <param name='inGameEntity'>
        /// In game entity.
        /// </param>
        public string GetIngredientGenerationPlaceForEntity( SCGameEntity inGameEntity )
        {
            // Returns a localization key or a station's entity name, not display text. It is empty
            // when nothing applies, including for every type other than recipes, farm items and
            // ingredients.
            string generationPlaceLocalizationKey = string.Empty;

            // inGameEntity must not be null, because its type and subtype are read before any
            // check.
            SCGameEntityTypes entityType = inGameEntity.GetEntityType();
            uint subType = inGameEntity.GetEntitySubType();

            switch ( entityType )
            {
                case SCGameEntityTypes.eSCGameEntityTypeRecipe:
                    {
                        // recipe can be produced in multiple places
                        // choosing first one, if no station entity
                        // id associated then search for the
                        // appliance in which recipe is associated and use that title
                        if ( inGameEntity.GetStations().Count > 0 )
                        {
                            // Station IDs come from the AddProductionStation calls made by
                            // InitFromJSON, so the first one is the first cooking station or
                            // garden barbecue that linked this recipe. A station ID that no longer
                            // resolves leaves the key empty instead of trying the fallback below.
                            SCGameEntity stationEntity = Instance.GetGameEntity( ( uint )inGameEntity.GetStations()[ 0 ] );
                            if ( stationEntity != null )
                            {
                                generationPlaceLocalizationKey = stationEntity.GetEntityName();
                            }
                        }
                        else
                        {
                            // Used only when no station was linked. It searches cooking stations
                            // only, so a recipe linked only to a garden barbecue is found through
                            // GetStations above.
                            SCGameEntity relatedStationEntity = GetRecipeAssociatedApplianceEntity( inGameEntity );
                            if ( relatedStationEntity != null )
                            {
                                generationPlaceLocalizationKey = relatedStationEntity.GetEntityName();
                            }
                        }
                    }
                    break;

                case SCGameEntityTypes.eSCGameEntityTypeFarmItems:
                    {
                        // Every farm item shares one fixed key, whatever its subtype.
                        generationPlaceLocalizationKey = "INGREDIENT_SOURCE_BKYD";
                    }
                    break;

                case SCGameEntityTypes.eSCGameEntityTypeIngredients:
                    {
                        // Only the milk product, meat, spice and grocery subtypes have a source
                        // key; any other ingredient subtype returns an empty key.
                        switch ( ( SCIngredientSubTypes )subType )
                        {
                            case SCIngredientSubTypes.eSCIngredientTypeMilkProducts:
                            {
                                generationPlaceLocalizationKey = "INGREDIENT_SOURCE_DRY";
                            }
                            break;
                            case SCIngredientSubTypes.eSCIngredientTypeMeats:
                            {
                                generationPlaceLocalizationKey = "INGREDIENT_SOURCE_MS";
                            }
                            break;
                            case SCIngredientSubTypes.eSCIngredientTypeSpices:
                            case SCIngredientSubTypes.eSCIngredientTypeGrocery:
                            {
                                generationPlaceLocalizationKey = "INGREDIENT_SOURCE_SM";
                            }
                            break;
                            default: break;
                        }
                    } break;
                default: break;
            }

            return generationPlaceLocalizationKey;
        }

        /// <summary>
        /// Gets the image path for game entity type.
        /// </summary>
        /// <returns>
        /// The image path.
        /// </returns>
        /// <param name='inEntityType'>
        /// Entity type.
        /// </param>
        /// <param name='inSubType'>
        /// In sub type.
        /// </param>
        public string GetImagePath( SCGameEntityTypes inEntityType, int inSubType )
        {
            // The result is kSCImagePath, a slash and the folder from GetAssetPath. Example: a
            // decorative chair gets the folder "tables", which is prefixed to "decorative/tables",
            // so the result is kSCImagePath + "/decorative/tables".
            string imagePath = SCDefaults.kSCImagePath;
            string subDir    = GetAssetPath( inEntityType, inSubType );

            // Special items and four decorative subtypes get an extra "decorative/" prefix on top
            // of whatever GetAssetPath returned. inSubType is compared with uint values, which C#
            // does by widening both sides to long, so a negative subtype never matches.
            if ( ( inEntityType == SCGameEntityTypes.eSCGameEntityTypeSpecial  ) ||
                 ( inEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative &&
                    ( inSubType == ( uint )SCDecorativeSubTypes.eSCDecorativeTypeFloor ||
                      inSubType == ( uint )SCDecorativeSubTypes.eSCDecorativeTypeWall ||
                      inSubType == ( uint )SCDecorativeSubTypes.eSCDecorativeTypeChair ||
                      inSubType == ( uint )SCDecorativeSubTypes.eSCDecorativeTypeTable ) ) )
            {
                subDir = "decorative/" + subDir;
            }

            // An unhandled type gives an empty folder, so the path then ends in a trailing slash.
            imagePath = imagePath + "/" + subDir;

            return imagePath;
        }
        /// <summary>
        /// Gets the maximum quanity of given entity type and sub type.
        /// </summary>
        /// <description>
        /// This api checks for any level limits defined for particular item, returns
        /// the item limit needed for the level passed in, else returns a default value of 1
        /// </description>
        /// <returns>The maximum quanity of entity.</returns>
        /// <param name="inEntityType"> type of the entity. <see cref="SCGameEntityTypes"/> </param>
        /// <param name="inSubType">Sub type. <see cref="SCGameEntityTypeSubTypeEnums.cs"/> </param>
        /// <param name="inLevelNum">level num used to get the limit</param>
        public int GetMaxQuantityOfEntity( SCGameEntityTypes inEntityType, int inSubType, int inLevelNum )
        {
            // Stays 1 when no entity of this type and subtype exists or when none of them has
            // level limits.
            int maxQuantity = 1;
            List<SCGameEntity> entityList = GetGameEntityList( inEntityType, inSubType );

            foreach ( SCGameEntity gameEntity in entityList )
            {
                SCGameEntity entity = gameEntity;

                // Only the first entity with level limits, in enumeration order, is consulted;
                // later matching entities are ignored even if their limits differ.
                if ( entity.HasLevelLimits() )
                {
                    maxQuantity = entity.GetTotalLimitForLevel( inLevelNum );
                    break;
                }
            }

            return maxQuantity;
        }
        /// <summary>
        /// Gets the maximum quanity of given entity id.
        /// </summary>
        /// <returns>The maximum quanity of entity.</returns>
        /// <param name="inEntityId">entity id of an item<see cref="SCGameEntityIds.cs"/> </param>
        /// <param name="inLevelNum">level num used to get the limit</param>
        public int GetMaxQuantityOfEntityId( int inEntityId, int inLevelNum )
        {
            int maxQuantity = 1;
            // The ID must belong to a stored entity: for a missing one GetGameEntity returns null
            // and the HasLevelLimits call throws NullReferenceException.
            SCGameEntity entity = GetGameEntity( ( uint )inEntityId );

            if ( entity.HasLevelLimits() )
            {
                maxQuantity = entity.GetTotalLimitForLevel( inLevelNum );
            }

            return maxQuantity;
        }
        /// <summary>
        /// Gets the maximum possible quanity of given entity id.
        /// </summary>
        /// <returns>The maximum possible quanity of entity.</returns>
        /// <param name="inEntityId">entity id of an item <see cref="SCGameEntityIds.cs"/> </param>

        public int GetMaxPossibleQuantityOfEntityId( int inEntityId )
        {
            // Works like GetMaxQuantityOfEntityId but uses the entity's overall limit instead of
            // the limit for one level. Entities without level limits report 1, and a missing ID
            // throws on the HasLevelLimits call.
            int maxQuantity = 1;
            SCGameEntity entity = GetGameEntity( ( uint )inEntityId );

            if ( entity.HasLevelLimits() )
            {
                maxQuantity = entity.GetTotalLimit();
            }

            return maxQuantity;
        }
        /// <summary>
        /// Gets the next upgrade level of entity.
        /// </summary>
        /// <returns>The next upgrade level of entity.</returns>
        /// <param name="inEntityType"> type of the entity. <see cref="SCGameEntityTypes"/> </param>
        /// <param name="inSubType">Sub type. <see cref="SCGameEntityTypeSubTypeEnums.cs"/> </param>
        /// <param name="inLevelNum">current level entity is purchased at </param>
        public int GetNextUpgradeLevelOfEntity( SCGameEntityTypes inEntityType, int inSubType, int inLevelNum )
        {
            // Returns 1 when no matching entity has level limits; otherwise the first such entity
            // gives the next limit level for inLevelNum.
            int upgradeLevel = 1;
            List<SCGameEntity> entityList = GetGameEntityList( inEntityType, inSubType );

            foreach ( SCGameEntity gameEntity in entityList )
            {
                SCGameEntity entity = gameEntity;

                if ( entity.HasLevelLimits() )
                {
                    upgradeLevel = entity.GetNextLimitLevelForLevel( inLevelNum );
                    break;
                }
            }

            return upgradeLevel;
        }
        /// <summary>
        /// Gets the threshold level of entity.
        /// </summary>
        /// <returns>The threshold level of entity.</returns>
        /// <param name="inEntityType"> type of the entity. <see cref="SCGameEntityTypes"/> </param>
        /// <param name="inSubType">Sub type. <see cref="SCGameEntityTypeSubTypeEnums.cs"/> </param>
        /// <param name="inLevelNum">current level entity is purchased at </param>
        public int GetThresholdLevelOfEntity( SCGameEntityTypes inEntityType, int inSubType, int inLevelNum )
        {
            // Same search as GetNextUpgradeLevelOfEntity, but it returns the threshold for
            // inLevelNum from the first entity with level limits, or 1 if there is none.
            int upgradeLevel = 1;
            List<SCGameEntity> entityList = GetGameEntityList( inEntityType, inSubType );

            foreach ( SCGameEntity gameEntity in entityList )
            {
                SCGameEntity entity = gameEntity;

                if ( entity.HasLevelLimits() )
                {
                    upgradeLevel = entity.GetThresholdForLevel( inLevelNum );
                    break;
                }
            }

            return upgradeLevel;
        }

        /// <summary>
        /// Returns the first cooking station appliance whose associated items include the given
        /// entity's ID, or null if no station lists it. Garden barbecues and other appliance
        /// subtypes are never searched. GetIngredientGenerationPlaceForEntity uses this as its
        /// recipe fallback.
        /// </summary>
        public SCGameEntity GetRecipeAssociatedApplianceEntity( SCGameEntity inGameEntity )
        {
            SCGameEntity relatedApliance = null;
            List<SCGameEntity> applianceEntityList
                = GetGameEntityList( SCGameEntityTypes.eSCGameEntityTypeAppliance, ( int )SCApplianceSubTypes.eSCApplianceCookingStation );

            // Stations are visited in the appliance map's order, so when several stations list the
            // entity, the first one in that order wins.
            foreach ( SCGameEntity apliance in applianceEntityList )
            {
                bool recipeFound = false;
                List<SCAssociatedItemInfo> associatedItemList = apliance.GetAssociatedItems();
                foreach ( SCAssociatedItemInfo itemInfo in associatedItemList )
                {
                    // mItemID is compared with the unsigned entity ID. The inner break only leaves
                    // the item loop, and recipeFound carries the match out to stop the appliance
                    // loop as well.
                    if ( itemInfo.mItemID == inGameEntity.GetEntityID() )
                    {
                        recipeFound = true;
                        break;
                    }
                }
                if ( recipeFound )
                {
                    relatedApliance = apliance;
                    break;
                }
            }

            return relatedApliance;
        }
        /// <summary>
        /// Gets the game entity list unlocked to level.
        /// </summary>
        /// <returns>The game entity list unlocked to level.</returns>
        /// <param name="inEntityType">In entity type.</param>
        /// <param name="inLevelNum">In level number.</param>
        /// <description>
        /// api will check for all entities of particular entity type
        /// and get the list of entities that can be unlocked in particular level
        /// </description>
        public List<SCGameEntity> GetGameEntityListUnlockedToLevel( SCGameEntityTypes inEntityType, int inLevelNum )
        {
            // Returns each entity of the type whose unlock level is at or below inLevelNum, in the
            // map's enumeration order; an empty map gives an empty list.
            Dictionary<uint, SCGameEntity> entityMap = GetGameEntities( inEntityType );
            List<SCGameEntity> entityListToLevel     = new List<SCGameEntity>();
            foreach( KeyValuePair<uint, SCGameEntity> pair in entityMap )
            {
                SCGameEntity gameEntity = pair.Value;

                if ( gameEntity.GetUnlockLevel() <= inLevelNum )
                {
                    entityListToLevel.Add( gameEntity );
                }
            }

            return entityListToLevel;
        }

        /// <summary>
        /// Gets the game entity list unlocked to level.
        /// </summary>
        /// <returns>The game entity list unlocked to level.</returns>
        /// <param name="inEntityType">Entity type.</param>
        /// <param name="inSubType">Sub type.</param>
        /// <param name="inLevelNum">Level number.</param>
        /// <description>
        /// api will check for all entities of particular entity type and sub type 
        /// and get the list of entities that can be unlocked in particular level
        /// </description>
        public List<SCGameEntity> GetGameEntityListUnlockedToLevel( SCGameEntityTypes inEntityType, int inSubType, int inLevelNum )
        {
            // Filters first by subtype through GetGameEntityList and then by unlock level, so the
            // result keeps the enumeration order of the type's map.
            List<SCGameEntity> entityListTypeAndSUbType = GetGameEntityList( inEntityType, inSubType );
            List<SCGameEntity> entityListToLevel        = new List<SCGameEntity>();
            foreach ( SCGameEntity gameEntity in entityListTypeAndSUbType )
            {
                if ( gameEntity.GetUnlockLevel() <= inLevelNum )
                {
                    entityListToLevel.Add( gameEntity );
                }
            }

            return entityListToLevel;
        }

        /// <summary>
        /// Adds to the entity's own build time the build time of each associated recipe multiplied
        /// by that item's count. Associated items that are missing or are not recipes add nothing.
        /// Example: a base of 60 with two of a recipe taking 30 gives 60 + 30 × 2 = 120.
        /// </summary>
        public int GetTotalBuildTime( int inEntityId )
        {
            int totalBuildTime = 0;

            // An ID with no stored entity leaves gameEntity null, and the next line throws
            // NullReferenceException.
            SCGameEntity gameEntity = GetGameEntity( ( uint )inEntityId );
            int baseBuildTime = gameEntity.GetBuildTime();
            List<SCAssociatedItemInfo> subItems = gameEntity.GetAssociatedItems();
            for ( int i = 0; i < subItems.Count; i++ )
            {
                // Instance is this same object, since the constructor is private and only one
                // manager exists.
                SCGameEntity subEntity = Instance.GetGameEntity( ( uint )subItems[ i ].mItemID );
                if ( subEntity != null && subEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe )
                {
                    // Only one level deep: the associated items of a recipe are not added. int
                    // arithmetic is unchecked by default, so a very large product wraps around
                    // instead of throwing.
                    baseBuildTime += subEntity.GetBuildTime() * subItems[ i ].mCount;
                }
            }

            totalBuildTime = totalBuildTime + baseBuildTime;
            return totalBuildTime;
        }

        /// <summary>
        /// used to check whether entity is which defines some special  items
        /// like special decorative objects
        /// </summary>
        /// <returns><c>true</c>, if special decorative entity was ised, <c>false</c> otherwise.</returns>
        /// <param name="inEntityId">In entity identifier.</param>
        public bool IsSpecialDecorativeEntity( uint inEntityId )
        {
            // True only when the ID resolves to an SCUtilityItem whose earned-item type is above
            // zero. Missing IDs and entities of other classes, such as characters, fail the as
            // cast and return false.
            bool isSpecialDecorative = false;
            SCUtilityItem specalDecorativeUtilityItem = GetGameEntity( inEntityId ) as SCUtilityItem;
            if ( specalDecorativeUtilityItem != null && specalDecorativeUtilityItem.GetTypeOfItemEarned() > 0 )
            {
                isSpecialDecorative = true;
            }

            return isSpecialDecorative;
        }

        /// <summary>
        /// Builds a new list of the three restaurant board entity IDs on every call, so callers can
        /// change it without affecting other calls.
        /// </summary>
        public List<SCGameEntityId> GetRestaurantBoardIdList()
{
    List<SCGameEntityId> boardIdList = new List<SCGameEntityId>
            {
                SCGameEntityId.eSCGameEntityIdNameBoard,
                SCGameEntityId.eSCGameEntityRestaurantBoard2,
                SCGameEntityId.eSCGameEntityRestaurantBoard3
            };
    return boardIdList;
}
        /// <summary>
        /// For each board ID, collects the entity ID behind every placed game object of that entity
        /// from SCGameObjectManager. The result has one entry per object, so two placed copies of
        /// one board add its ID twice, and a board with no placed object adds nothing.
        /// </summary>
        public List<uint> GetRestaurantBoardGameObjectsList()
        {
            List<uint> gameObjectIdList = new List<uint>();
            List<SCGameEntityId> boardList = GetRestaurantBoardIdList();
            foreach ( SCGameEntityId boardId in boardList )
            {
                // Reads placed objects from a separate manager, so the result reflects what is
                // placed at the time of the call, not the loaded definitions.
                List<SCGameObject> boardGameObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId( ( uint )boardId );
                for ( int i = 0; i < boardGameObjectList.Count; i++ )
                {
                    // The value stored is the entity ID of the object's entity reference, not an
                    // identifier of the object itself.
                    gameObjectIdList.Add(  boardGameObjectList[i].GetGameEntityRef().GetEntityID() );
                }
            }

            return gameObjectIdList;
        }

        /// <summary>
        /// Linear check of inEntityId against the three board IDs from GetRestaurantBoardIdList;
        /// any other ID returns false.
        /// </summary>
        public bool IsEntityIdRestaurantBoard( uint inEntityId )
        {
            bool entityIdIsRestaurantBoard = false;
            List<SCGameEntityId> boardList = GetRestaurantBoardIdList();
            foreach ( SCGameEntityId boardId in boardList )
            {
                if ( ( uint )boardId == inEntityId )
                {
                    entityIdIsRestaurantBoard = true;
                    break;
                }
            }

            return entityIdIsRestaurantBoard;
        }

        /// <summary>
        /// Maps specific actor entity IDs to a fixed lowercase name string; any ID without a case
        /// returns an empty string.
        /// </summary>
        public string GetAcademyActorNameInfo( uint entityID )
        {
            string nameInfo = string.Empty;

            switch ( entityID )
            {
                case ( uint )SCGameEntityId.eSCGameEntityIdVegetableChef:
                    nameInfo = "nicole";
                break;

                case ( uint )SCGameEntityId.eSCGameEntityIdDefaultWaiter:
                    nameInfo = "matteo";
                break;

                case ( uint )SCGameEntityId.eSCGameEntityIdBakerChef:
                    nameInfo = "luca";
                break;

                case ( uint )SCGameEntityId.eSCGameEntityIdGardener:
                    nameInfo = "hector";
                break;

                case ( uint )SCGameEntityId.eSCGameEntityIdTedCleaner:
                    nameInfo = "ted";
                break;

                case ( uint )SCGameEntityId.eSCGameEntityIdSamJrChef:
                    nameInfo = "sam";
                break;

                case ( uint )SCGameEntityId.eSCGameEntityIdLindaJrChef:
                    nameInfo = "lynda";
                break;

                case ( uint )SCGameEntityId.eSCGameEntityIdSaladChef:
                    nameInfo = "ming";
                break;

                case ( uint )SCGameEntityId.eSCGameEntityIdBBQChef:
                    nameInfo = "derrick";
                break;

                case ( uint )SCGameEntityId.eSCGameEntityIdSinger:
                    nameInfo = "rosy";
                break;

                case ( uint )SCGameEntityId.eSCGameEntityIdBartender:
                    nameInfo = "roy";
                break;

                case ( uint )SCGameEntityId.eSCGameEntityIdFatWaiter:
                    nameInfo = "george";
                break;

                case ( uint )SCGameEntityId.eSCGameEntityIdPastryChef:
                    nameInfo = "emelia";
                break;

                case ( uint )SCGameEntityId.eSCGameEntityIdFryChef:
                    nameInfo = "susan";
                break;

                case ( uint )SCGameEntityId.eSCGameEntityIdBruce:
                    nameInfo = "bruce";
                break;

                case ( uint )SCGameEntityId.eSCGameEntityIdGardener2:
                    nameInfo = "pablo";
                break;

                case ( uint )SCGameEntityId.eSCGameEntityIdGardenWaiter:
                    nameInfo = "nina";
                break;

                case ( uint )SCGameEntityId.eSCGameEntityIdGardenChef:
                    nameInfo = "gregory";
                break;

                case ( uint )SCGameEntityId.eSCGameEntityIdDeliveryGuy:
                    nameInfo = "joe";
                break;

                case ( uint )SCGameEntityId.eSCGameEntityIdCateringAsst:
                    nameInfo = "kathy";
                break;

                case ( uint )SCGameEntityId.eSCGameEntityIdDimSumChef:
                    nameInfo = "yuki";
                break;

                case ( uint )SCGameEntityId.eSCGameEntityIdThirdWaiter:
                    nameInfo = "bruno";
                break;

                case ( uint )SCGameEntityId.eSCGameEntityIdPoolPartyWaiter:
                    nameInfo = "alice";
                break;

                case ( uint )SCGameEntityId.eSCGameEntityIdSushiChef:
                    nameInfo = "taro";
                break;

                case ( uint )SCGameEntityId.eSCGameEntityIdIndianChef:
                    nameInfo = "tarla";
                break;

                case ( uint )SCGameEntityId.eSCGameEntityIdHawaiiChef:
                    nameInfo = "kekoa";
                break;

                case ( uint )SCGameEntityId.eSCGameEntityIdFortuneHutGuy:
                    nameInfo = "ralph";
                break;
            }

            return nameInfo;
        }

        /// <summary>
        /// Maps a few workshop entity IDs to prefab name strings; any other ID returns an empty
        /// string.
        /// </summary>
        public string GetWorkshopEnityNameForID(uint entityID) {
            string entityPrefabName = string.Empty;
                
            switch ( entityID )
            {
                case ( uint )SCGameEntityId.eSCGameEntityIdOfferWall:
                    entityPrefabName = "offerbooth";
                    break;

                case ( uint )SCGameEntityId.eSCGameEntityIdFoodTruck:
                    entityPrefabName = "foodtruck";
                    break;

                case ( uint )SCGameEntityId.eSCGameEntityIdCateringTruck:
                    entityPrefabName = "cateringtruck";
                    break;

                case ( uint )SCGameEntityId.eSCGameEntityIdSoilLayer:
                    entityPrefabName = "soillayer";
                    break;

                case ( uint )SCGameEntityId.eSCGameEntityIdSoilPlot:
                    entityPrefabName = "soilplot";
                    break;

                case ( uint )SCGameEntityId.eSCGameEntityIdGardenBBq:
                    entityPrefabName = "factory_garden_bbq";
                    break;

                default:

                break;
            }

            return entityPrefabName;
        }

        /// <summary>
        /// Returns false only for the listed entity IDs on a device that SCUtilities reports as low
        /// end. Every other ID, and the listed IDs on any other device, keeps looping.
        /// </summary>
        public bool CanLoopSpineAnimationWithEntityId( uint inEntityId )
        {
            bool loopAnimation = true;
            switch (inEntityId)
            {
                case ( uint )SCGameEntityId.eSCGameEntityIdCookbookReward2Star:
                case ( uint )SCGameEntityId.eSCGameEntityIdCookbookReward3Star:
                case ( uint )SCGameEntityId.eSCGameEntityIdCookbookReward4Star:
                case ( uint )SCGameEntityId.eSCGameEntityIdCookbookReward5Star:
                case ( uint )SCGameEntityId.eSCGameEntityIdCookbookReward6Star:
                case ( uint )SCGameEntityId.eSCGameEntityIdCookbookReward1Star:
                case ( uint )SCGameEntityId.eSCGameEntityIdAcademyCoachCTaro:
                case ( uint )SCGameEntityId.eSCGameEntityIdAcademyWineAcad:
                case ( uint )SCGameEntityId.eSCGameEntityIdAcademyWineCert:
                case ( uint )SCGameEntityId.eSCGameEntityIdAcademyWineEduc:
                case ( uint )SCGameEntityId.eSCGameEntityIdAcademyMendCou:
                case ( uint )SCGameEntityId.eSCGameEntityIdAcademyService:
                case ( uint )SCGameEntityId.eSCGameEntityIdAcademyTiki:
                case ( uint )SCGameEntityId.eSCGameEntityIdTaskBoardBkgd:
                case ( uint )SCGameEntityId.eSCGameEntityIdWorkshopProcedural:
                case ( uint )SCGameEntityId.eSCGameEntityIdOfferWall:
                case ( uint )SCGameEntityId.eSCGameEntityIdArcadePartyGame:
                case ( uint )SCGameEntityId.eSCGameEntityIdArcadeDeflateGame:
                    {
                        // The low-end check runs again on every call for a listed ID, so the
                        // answer follows whatever that check returns at the time.
                        if (SCUtilities.IsDeviceConsideredLowEnd())
                            loopAnimation = false;
                    }
                    break;
            }
            return loopAnimation;
        }
    }
}

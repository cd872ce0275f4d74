/*
 * Picks which SCGameObject subclass to build for an entity by looking it up in the
 * SCGameEntityManager singleton and branching on its entity type, then on its subtype or entity
 * ID. Every branch passes the same three arguments to the chosen constructor. Checks run top to
 * bottom and the first match wins, so reordering branches changes which class an entity gets. An
 * entity that matches no rule falls back to a plain SCGameObject.
 */
using Neuron;

namespace StarChef
{
    public class SCGameObjectCreator
    {
        // Creates the correct type of game object given an entity id and the specified element
        public static SCGameObject CreateGameObject(SCGameEntityTypes inEntityType, uint inEntityID, CRenderElement inGameObjectElement)
        {
            SCGameObject lNewGameObject = null;

            SCGameEntity lGameEntity;
            // The looked-up entity alone decides the class; the incoming render element plays no
            // part in the choice.
            lGameEntity = SCGameEntityManager.Instance.GetGameEntity(inEntityType, inEntityID);

            if (lGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeAppliance)
            {
				// Appliance subtypes 2 and 6 become plain game objects, and every other appliance
				// subtype becomes a cooking station.
				if(lGameEntity.GetEntitySubType() == 2u || lGameEntity.GetEntitySubType() == 6u)
                    lNewGameObject = new SCGameObject(inEntityType, inEntityID, inGameObjectElement);
                else
                    lNewGameObject = new SCCookingStationObject(inEntityType, inEntityID, inGameObjectElement);
            }
            else if (lGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeStorage)
            {
                lNewGameObject = new SCStorageObject(inEntityType, inEntityID, inGameObjectElement);
            }
            else if (lGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative)
            {
                // Wall subtypes are tested before the floor and replaceable ones. For example, a
                // decorative entity of subtype 16 becomes an SCWallObject even if its ID would
                // also pass the special-decorative test below.
                if ( lGameEntity.GetEntitySubType() == 2u || lGameEntity.GetEntitySubType() == 16u
                    || lGameEntity.GetEntitySubType() == 27u
					|| lGameEntity.GetEntitySubType() == 4u || lGameEntity.GetEntitySubType() == 17u
				    || lGameEntity.GetEntitySubType() == 28u)
                {
                    lNewGameObject = new SCWallObject(inEntityType, inEntityID, inGameObjectElement);
                }
                else if (lGameEntity.GetEntitySubType() == 3u || lGameEntity.GetEntitySubType() == 14u || lGameEntity.GetEntitySubType() == 25u
					|| lGameEntity.GetEntitySubType() == 5u || lGameEntity.GetEntitySubType() == 15u
                    || lGameEntity.GetEntitySubType() == 26u)
                {
                    lNewGameObject = new SCFloorObject(inEntityType, inEntityID, inGameObjectElement);
                }
                else if (lGameEntity.GetEntitySubType() == 13u)
                {
                    lNewGameObject = new SCReplaceableObject(inEntityType, inEntityID, inGameObjectElement);
                }
                else if(SCGameEntityManager.Instance.IsSpecialDecorativeEntity(lGameEntity.GetEntityID()))
                {
                    lNewGameObject = new SCSpecialDecorativeObject(inEntityType, inEntityID, inGameObjectElement);
                }
                else
                {
                    lNewGameObject = new SCGameObject(inEntityType, inEntityID, inGameObjectElement);
                }
            }
            else if (lGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeSpecial)
            {
                // Only subtype 6 gets the parking lot class, and all other special entities share
                // SCSpecialObject.
                if (lGameEntity.GetEntitySubType() == 6u)
                {
                    lNewGameObject = new SCParkingLotObject(inEntityType, inEntityID, inGameObjectElement);
                }
                else
                {
                    lNewGameObject = new SCSpecialObject(inEntityType, inEntityID, inGameObjectElement);
                }
            }
            else if (lGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeOutsideTraffic &&
                     (lGameEntity.GetEntitySubType() == 2u ||
                      lGameEntity.GetEntitySubType() == 3u) ||
                      (lGameEntity.GetEntityID() == 10087u || lGameEntity.GetEntityID() == 10088u || 
					   lGameEntity.GetEntityID() == 10107u || lGameEntity.GetEntityID() == 10113u ||
					   lGameEntity.GetEntityID() == 10114u || lGameEntity.GetEntityID() == 10180u))
            {
                // Reached only after the appliance, storage, decorative and special checks fail.
                // Outside-traffic subtypes 2 and 3, or any of the six listed entity IDs, produce a
                // vehicle.
                lNewGameObject = new SCVehicle(inEntityType, inEntityID, inGameObjectElement);
            }
            else
            {
                lNewGameObject = new SCGameObject(inEntityType, inEntityID, inGameObjectElement);
            }

            // Every branch assigns a new object, so the initial null never reaches here.
            return lNewGameObject;
        }
    }
}

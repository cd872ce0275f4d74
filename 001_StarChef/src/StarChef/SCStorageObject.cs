/*
 * Shows the fill level of a storage item as visible stage children of a render element, with
 * capacity taken from the entity's capacity factor. UpdateStorage counts stored items: from the
 * game state in the user's own scene, or at random elsewhere. It turns the count into a percentage
 * and maps that to a level from 0 to 4. It then hides every tag listed under "stages" and shows
 * the first ones up to that level. This happens on the first game object of the entity's type and
 * subtype, not necessarily this one.
 */
namespace StarChef
{
    using UnityEngine;
    using System;
    using System.Collections.Generic;

    public class SCStorageObject : SCGameObject
    {
        /// <summary>
        /// Read from the entity in Initialize. SetStorageCapacity overrides it until the next
        /// ReInitialize reads it again.
        /// </summary>
        private uint mStorageCapacity;

        public SCStorageObject( SCGameEntityTypes inEntityType, uint inEntityID, Neuron.CRenderElement inRenderPartRef )
        :base( inEntityType, inEntityID, inRenderPartRef )
        {
            Initialize();
        }

        private void Initialize()
        {
            // The entity's capacity factor, read next, replaces this starting value.
            mStorageCapacity = 40;

            SCGameEntity entityInst = GetGameEntityRef();
            mStorageCapacity = (uint)entityInst.GetCapacityFactor();           
        }

        public override void     ReInitialize()
        {
            base.ReInitialize();
            Initialize();
        }

        public void UpdateStorage(SCGameEntity inEntity)
        {
            int ingrCount = 0;
            int capacity = (int)mStorageCapacity;

            // In the user's own scene, counts come from the game state for the subtypes labelled
            // recipe, refrigerator and drawer. Any other subtype leaves the count at 0.
            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                if (inEntity.GetEntitySubType() == 0x00000002)//StorageType.REFRIGERATOR)
                {
                    ingrCount = SCGameStateManager.Instance.GetAvailableRefrigeratorIngredientsCount();
                }
                else if (inEntity.GetEntitySubType() == 0x00000001)//StorageType.RECIPE)
                {
                    ingrCount = SCGameStateManager.Instance.GetAvailableRecipeCount();
                }
                else if (inEntity.GetEntitySubType() == 0x00000003)//StorageType.DRAWER)
                {
                    ingrCount = SCGameStateManager.Instance.GetAvailableWoodenCabinetIngredientsCount();
                }
            }
            else
            {
                // Other scenes show a random fill. Random.value lies between 0 and 1 inclusive, so
                // with capacity 40 and a value of 0.5 the count is 20.
                if (capacity > 0)
                {
                    ingrCount = (int)(UnityEngine.Random.value * capacity);
                }
            }


            // With capacity 0 the float division gives infinity for a positive count, which
            // reaches level 4. A count of 0 gives NaN, which fails every test and shows nothing.
            float stockPercentage = (float) ingrCount * 1.0f / (float) capacity * 100f; 

            // Hiding every stage first means a drop in level removes the higher stages.
            HideAllStorageStage(inEntity);

            // At 75% or more the level is 4, at 50% it is 3, at 25% it is 2, and above 0 it is 1.
            // For example, 9 of 40 is 22.5% and shows one stage, while 30 of 40 is 75% and shows
            // four.
            int storageReached = 0;
            if (stockPercentage >= 100)
            {
                // Fully stocked.
                storageReached = 4;
            }
            else if (stockPercentage >= 75)
            {
                // mostly stocked.
                storageReached = 4;
            }
            else if (stockPercentage >= 50)
            {
                storageReached = 3;
            }
            else if (stockPercentage >= 25)
            {
                storageReached = 2;
            }
            else if (stockPercentage > 0)   // stocked something
            {
                storageReached = 1;
            }
            
            if (storageReached > 0)
            {
                ShowStorageStage(inEntity, storageReached);
            }
        }

        private void HideAllStorageStage(SCGameEntity inEntity)
        {
            // The entity must be an SCUtilityItem, or this cast throws. Its output places map
            // names to lists of render tags.
            SCUtilityItem utilityItemInst = (SCUtilityItem)inEntity;
            List<SCGameObject> storageObjList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(inEntity.GetEntityType(), inEntity.GetEntitySubType(), false);
            if (storageObjList.Count > 0)
            {
                SCGameObject firstStorageObj = (SCGameObject) storageObjList[0];
                if (firstStorageObj != null)
                {
                    Dictionary<string, List<int>> outputPlaces = utilityItemInst.GetOutputPlaces();

                    // Iterate the dictionary entries.
                    foreach(KeyValuePair<string, List<int>> outputInst in outputPlaces)
                    {
                        if (outputInst.Key == "stages")
                        {
                            List<int> outputTags = outputInst.Value;

                            for (int tagIndx=0; tagIndx<outputTags.Count; tagIndx++)
                            {
                                Neuron.CRenderElement stage = firstStorageObj.GetRenderElementRef().ChildWithTag(outputTags[tagIndx]);
                                
                                if (stage != null)
                                {
                                    stage.SetIsVisible(false);
                                }
                            }
                        }
                    }
                }
            }
        }

        private void ShowStorageStage(SCGameEntity inEntity, int inStorageCount)
        {
            SCUtilityItem utilityItemInst = (SCUtilityItem)inEntity;

            List<SCGameObject> storageObjList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(inEntity.GetEntityType(), inEntity.GetEntitySubType(), false);
            if (storageObjList.Count > 0)
            {
                SCGameObject firstStorageObj = (SCGameObject) storageObjList[0];

                if (firstStorageObj != null)
                {
                    Dictionary<string, List<int>> outputPlaces = utilityItemInst.GetOutputPlaces();
                    // Iterate the dictionary entries.
                    foreach(KeyValuePair<string, List<int>> outputInst in outputPlaces)
                    {
                        if (outputInst.Key == "stages")
                        {
                            List<int> outputTags = outputInst.Value;

                            for (int tagIndx=0; tagIndx<outputTags.Count; tagIndx++)
                            {
                                Neuron.CRenderElement stage = firstStorageObj.GetRenderElementRef().ChildWithTag(outputTags[tagIndx]);

                                if (stage != null)
                                {
                                    stage.SetIsVisible(true);
                                }

                                // Stops once inStorageCount tag positions have been visited, so
                                // level 2 shows the first two tags. A tag with no matching child
                                // still counts toward the level.
                                if (tagIndx+1 >= inStorageCount)
                                    break;
                            }
                        }
                    }
                }
            }
        }


        public uint   GetStorageCapacity()
        {
            return mStorageCapacity;
        }

        public void   SetStorageCapacity(uint inCapacity)
        {
            mStorageCapacity = inCapacity;
        }
    }
}

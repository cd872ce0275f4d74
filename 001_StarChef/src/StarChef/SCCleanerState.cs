/*
 * Drives a cleaner character through its moves by reacting to messages: walk to a tile, clean
 * there, then go back to idle after a delayed wait. A move message may record a dishwasher station
 * id and queue a move task, and when that task ends, CleanerReachedDestination sends the cleaner
 * either a plate-cleaning or a plain-cleaning message. Plate cleaning starts the station's running
 * animation and moves the cleaner's carried item render element into the station's "actor" output
 * places. The delayed wait message undoes that, resets the station and clears the stored id.
 * mDishWasherID is the state these steps share, and it decides which branch runs.
 */
using Neuron;

namespace StarChef
{
    public class SCCleanerState : SCState
    {
        /// <summary>
        /// Sender and receiver of the self-addressed messages in CleanerReachedDestination; the
        /// parameterless constructor leaves it 0.
        /// </summary>
        private uint mCleanerID;
        /// <summary>
        /// Dishwasher station object id; 0 means no station, so the plain-clean path is used. It is
        /// set from "StationID" and reset in the wait handler.
        /// </summary>
        private uint mDishWasherID;
        /// <summary>
        /// Reported through GetPresentState and overwritten by each cleaner message handled below.
        /// </summary>
        private SCCleanerStateTypes mPresentState;
        
        public SCCleanerState()
        {
            mPresentState = SCCleanerStateTypes.eSCCleanerStateIdle;
            mCleanerID = 0;
            mDishWasherID = 0;
        }
        
        /// <summary>
        /// Starts idle with no station; inCleanerID must match the id the cleaner receives messages
        /// on, or the arrival callback addresses the wrong object.
        /// </summary>
        public SCCleanerState(uint inCleanerID)
        {
            mPresentState = SCCleanerStateTypes.eSCCleanerStateIdle;
            mCleanerID = inCleanerID;
            mDishWasherID = 0;
        }

        public override void Exit()
        {
            
        }

        /// <summary>
        /// Gives the front queued task the first chance at the message, then tries the four cleaner
        /// message ids, and lets the base state handle anything still unhandled. The checks are
        /// separate ifs, but each compares against a different id, so at most one matches.
        /// </summary>
        public override bool OnMessage(SCMessage inMsg)
        {
            bool wasHandled = false;

            if (mTaskQ.Count > 0)
            {
                wasHandled = mTaskQ[0].HandleMessage(inMsg);
            }

            if (wasHandled == false)
            {
                if (inMsg.GetId() == SCMessagesID.eSCMessageCleanerMoveToPlace)
                {
                    mPresentState = SCCleanerStateTypes.eSCCleanerStateWalking;
                    SCCharacterObject cleaner = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId());
                    SCGameEntity entity = cleaner.GetGameEntityRef();
                    int actorSpeed = entity.GetMoveSpeed();
                    // A move speed of 0 falls back to 100, so the move task always gets a nonzero
                    // speed.
                    if(actorSpeed == 0)
                    {
                        actorSpeed = 100;
                    }
                    
                    var info = inMsg.GetInfo();
                    
                    // Convert.ToUInt32 throws if the stored value cannot convert to an unsigned
                    // int, for example a negative number.
                    if (info.ContainsKey("StationID"))
                    {
                        mDishWasherID = System.Convert.ToUInt32(info["StationID"]);
                    }
                    
                    // Without "TileToMove" no task is queued and the arrival callback never fires,
                    // yet the message still counts as handled and the state stays Walking.
                    if (info.ContainsKey("TileToMove"))
                    {
                        CPoint itemTile = (CPoint)info["TileToMove"];

                        SCMoveTask task = new SCMoveTask(cleaner, itemTile, actorSpeed, true);
                        // On arrival the task calls CleanerReachedDestination, which picks the
                        // next message from mDishWasherID.
                        task.SetTaskDidEndSelector(new CSelectorWithParam(CleanerReachedDestination));
                        QueueTask(task);
                    }
                    
                    wasHandled = true;
                }

                if(inMsg.GetId() == SCMessagesID.eSCMessageCleanerDoClean)
                {
                    mPresentState = SCCleanerStateTypes.eSCCleanerStateCleaning;
                    SCCharacterObject cleaner = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId());
                    cleaner.SetCurrentExpression("clean");
                    // Queues the cleaner's own wait message with a delay argument of 8, which ends
                    // cleaning and returns it to idle.
                    SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageCleanerWait, inMsg.GetReceiverId(),
                        inMsg.GetReceiverId(), 8, null);
                    wasHandled = true;
                }
                
                if(inMsg.GetId() == SCMessagesID.eSCMessageCleanerDoCleanPlates)
                {
                    mPresentState = SCCleanerStateTypes.eSCCleanerStateCleaning;
                    
                    SCCharacterObject cleaner = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId());
                    
                    // Runs only when a station was recorded by the move message. A missing station
                    // object skips the visuals, but the wash animation and the wait still run.
                    if(mDishWasherID > 0)
                    {
                        SCCookingStationObject dwasherStation = (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId(mDishWasherID);
                        if(dwasherStation != null)
                        {
                            dwasherStation.GotoRunningState("loop", "end", true );
                            
                            CRenderElement cleanerItemEle = cleaner.GetRenderElementRef();

                            SCUtilityItem dWasher = (SCUtilityItem)dwasherStation.GetGameEntityRef();
                            CRenderElement dWasherEle = dwasherStation.GetRenderElementRef();
                            CRenderElement dwasherItemEle = dWasherEle.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG);

                            var placesAndOccupant = dWasher.GetOutputPlaces();
                            // Only the "actor" entry is used. Each of its place ids that has a
                            // tagged child under the station's item element is made visible,
                            // cleared, and given the cleaner's item child.
                            foreach (var kv in placesAndOccupant)
                            {
                                if (kv.Key == "actor")
                                {
                                    var placeIds = kv.Value;
                                    for (int i = 0; i < placeIds.Count; i++)
                                    {
                                        CRenderElement dstPlaceEle = dwasherItemEle.ChildWithTag(placeIds[i], false);
                                        if( dstPlaceEle != null)
                                        {
                                            dstPlaceEle.SetIsVisible(true);
                                            dstPlaceEle.SetColor(SCDefaults.SC_CLEAR_COLOR);
                                            dstPlaceEle.ClearGraphics();
                                            
                                            CRenderElement cleanerItem = cleanerItemEle.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG);
                                            dstPlaceEle.AddChild( cleanerItem, false);
                                        }
                                    }

                                }
                            }
                            // Hides the cleaner's own element while its item is shown at the
                            // station. The wait handler shows it again.
                            cleanerItemEle.SetIsVisible(false);
                        }
                    }
                    
                    // The integer Random.Range excludes its upper bound, so this yields 0 or 1 and
                    // picks each wash expression about half the time.
                    int anim = UnityEngine.Random.Range(0, 2);
                    if(anim > 0)
                    {
                        cleaner.SetCurrentExpression("bowl_wash_back");
                    }
                    else
                    {
                        cleaner.SetCurrentExpression("plate_wash_back");
                    }
                    
                    // Same wait message as plain cleaning, but with a delay argument of 120
                    // instead of 8.
                    SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageCleanerWait, inMsg.GetReceiverId(),
                       inMsg.GetReceiverId(), 120, null);
                    wasHandled = true;
                }   
                
                // Ends cleaning in both paths. When a station is recorded, it also undoes the
                // plate-cleaning visuals before the cleaner stands idle.
                if(inMsg.GetId() == SCMessagesID.eSCMessageCleanerWait)
                {
                    mPresentState = SCCleanerStateTypes.eSCCleanerStateIdle;
                    
                    if(mDishWasherID > 0)
                    {
                        SCCookingStationObject dwasherStation = (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId(mDishWasherID);
                        if(dwasherStation != null)
                        {
                            SCCharacterObject cleaner = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId());
                            
                            // Resets the station's cooked count to 0 and ends its running
                            // animation.
                            dwasherStation.SetNumberOfRecipesCooked(0);
                            dwasherStation.GotoEndState();
                            
                            CRenderElement cleanerItemEle = cleaner.GetRenderElementRef();
                            
                            SCUtilityItem dWasher = (SCUtilityItem)dwasherStation.GetGameEntityRef();
                            CRenderElement dWasherEle = dwasherStation.GetRenderElementRef();
                            CRenderElement dwasherItemEle = dWasherEle.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG, false);
                            
                            var placesAndOccupant = dWasher.GetOutputPlaces();
                            foreach(var kv in placesAndOccupant)
                            {
                                if(kv.Key == "actor")
                                {
                                    var placeIds = kv.Value;
                                    for(int i = 0; i < placeIds.Count; i++)
                                    {
                                        CRenderElement dstPlaceEle = dwasherItemEle.ChildWithTag(placeIds[i], false);
                                        if(dstPlaceEle != null)
                                        {
                                            // Only places that still hold an item child are
                                            // emptied and hidden, and that item is parented back
                                            // to the cleaner's element.
                                            CRenderElement cleanerItem = dstPlaceEle.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG);
                                            if(cleanerItem != null)
                                            {
                                                dstPlaceEle.RemoveAllChilds(false);
                                                dstPlaceEle.SetIsVisible(false);
                                                
                                                dstPlaceEle.SetColor(SCDefaults.SC_CLEAR_COLOR);
                                                dstPlaceEle.ClearGraphics();
                                                cleanerItem.SetParentElement(cleanerItemEle);
                                            }
                                        }   
                                    }
                                    
                                }
                            }
                            cleanerItemEle.SetIsVisible(true);
                        }
                        
                        // Cleared even if the station object was not found, so the next arrival
                        // takes the plain-clean branch unless a new StationID arrives.
                        mDishWasherID = 0;
                    }

                    // Runs whether or not a station was involved, so every wait ends in the
                    // "stand_2" expression.
                    SCCharacterObject cl = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId());
                    cl.SetCurrentExpression("stand_2");
                    wasHandled = true;
                }
            }
            
            // Messages the cleaner handlers did not take fall through to the base state.
            if (wasHandled == false)
            {
                wasHandled = base.OnMessage(inMsg);
            }
            
            return wasHandled;
        }

        public override void Execute(float inDelta)
        {
            base.Execute(inDelta);
        }

        public SCCleanerStateTypes GetPresentState()
        {
            return mPresentState;
        }

        /// <summary>
        /// Move-task end callback. It picks plate cleaning when a station id is stored and plain
        /// cleaning otherwise, and sends the message from mCleanerID to itself with a 0.001 delay
        /// argument.
        /// </summary>
        public void CleanerReachedDestination(object inObj)
        {
            if (mDishWasherID > 0)
            {
                SCMessageDispatcher.Instance()
                    .DispatchMessage(SCMessagesID.eSCMessageCleanerDoCleanPlates, mCleanerID, mCleanerID, 0.001, null);
            }
            else
            {
                SCMessageDispatcher.Instance()
                    .DispatchMessage(SCMessagesID.eSCMessageCleanerDoClean, mCleanerID, mCleanerID, 0.001, null);
            }
        }
    }
}

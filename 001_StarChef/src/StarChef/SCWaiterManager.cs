/*
 * Tracks the restaurant's waiters and the tables waiting on them, and turns that into task
 * messages for the waiters. mWaiters maps each registered waiter's game object id to a flag that
 * is true while the waiter is free; RegisterAsWaiter, RemoveWaiterAsFree and MakeWaiterAttendTable
 * change that flag. Tables enter three de-duplicated queues (attend, serve, clean) through the
 * AddTo methods. When the game is not paused and the player is in their own scene,
 * UpdateTablesToAttend pairs at most one table per queue with a free waiter via
 * GetNearestWaiterIDForTables and dispatches a message. SpawnNewWaiter builds a waiter's render
 * elements and state machine and registers it, while pool party waiters are spawned separately and
 * kept out of the map.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

namespace StarChef {
	public class SCWaiterManager {
		#region Member Variables
		/// <summary>
		/// Static, so DeleteInstance leaves it set; RegisterAsWaiter invokes it with the waiter's
		/// entity id, not its game object id.
		/// </summary>
		public static System.Action<uint> OnWaiterRegisterCallBack;
		/// <summary>
		/// Key is the waiter's game object id. The value is true while the waiter is free for a new
		/// task and false while busy or refused by CanRegisterWaiter. Because the map is sorted,
		/// every scan below visits waiters in ascending object id order, and that order decides
		/// ties.
		/// </summary>
		protected SortedDictionary<uint, bool> mWaiters;
		protected uint mMaxWaiterCount;
		/// <summary>
		/// Table object ids queued for ordering; the AddTo methods keep each id at most once per
		/// list.
		/// </summary>
		protected List<uint> mTablesToAttend;
		protected List<uint> mTablesToServe;
		protected List<uint> mTablesToClean;
		/// <summary>
		/// While true, UpdateTablesToAttend and MakeWaiterAttendTable do nothing.
		/// </summary>
		protected bool mPaused;
		/// <summary>
		/// Created by the static initializer; Instance hands out this one object, so all callers
		/// share the waiter map and queues.
		/// </summary>
		private static readonly SCWaiterManager instance = new SCWaiterManager();
		/// <summary>
		/// Filled with the same four default waiter tile positions by the constructor and by
		/// DeleteInstance.
		/// </summary>
		protected List<Neuron.CPoint> mWaiterDefaultPositions;
		#endregion
		#region Constructor/Destructor
		public SCWaiterManager() {
			mWaiters = new SortedDictionary<uint, bool>();
			mTablesToAttend = new List<uint>();
			mTablesToServe = new List<uint>();
			mTablesToClean = new List<uint>();
			mWaiterDefaultPositions = new List<Neuron.CPoint>();
			mWaiterDefaultPositions.Add(SCDefaults.SC_WAITER_DEFAULT_POS);
			mWaiterDefaultPositions.Add(SCDefaults.SC_WAITER_DEFAULT_POS1);
			mWaiterDefaultPositions.Add(SCDefaults.SC_WAITER_GR_DEFAULT_POS);
			mWaiterDefaultPositions.Add(SCDefaults.SC_WAITER_3_DEFAULT_POS1);
			mPaused = false;
		}

		/// <summary>
		/// Resets the shared instance to the state the constructor leaves. It empties the waiter
		/// map and all three queues, reloads the four default positions and unpauses. The static
		/// callback is left as it is.
		/// </summary>
		public void DeleteInstance() {
			mWaiters.Clear();
			mTablesToAttend.Clear();
			mTablesToServe.Clear();
			mTablesToClean.Clear();
			mWaiterDefaultPositions.Clear();
			mWaiterDefaultPositions.Add(SCDefaults.SC_WAITER_DEFAULT_POS);
			mWaiterDefaultPositions.Add(SCDefaults.SC_WAITER_DEFAULT_POS1);
			mWaiterDefaultPositions.Add(SCDefaults.SC_WAITER_GR_DEFAULT_POS);
			mWaiterDefaultPositions.Add(SCDefaults.SC_WAITER_3_DEFAULT_POS1);
			mPaused = false;
		}

		~SCWaiterManager() {
		}
		#endregion
		#region Member Functions
		public static SCWaiterManager Instance {get { return instance; }}

		/// <summary>
		/// Counts registered waiters, free or busy.
		/// </summary>
		public int GetTotalWaiters() {
			return mWaiters.Count;
		}

		public bool AreThereTablesToServe() {
			return (mTablesToServe.Count != 0);
		}

		public bool AreThereTablesToAttend() {
			return (mTablesToAttend.Count != 0);
		}

		/// <summary>
		/// Matches by entity id, the kind of waiter, not by game object id. Precondition: every
		/// registered id must resolve to a live game object, because the result is dereferenced
		/// directly.
		/// </summary>
		public bool IsWaiterRegistered(int inEntityId){
			bool vOutput = false;
		
			foreach(uint vEntityId in mWaiters.Keys) {
				SCGameObject vWaiter = SCGameObjectManager.Instance.GetGameObjectFromId(vEntityId);
				if( vWaiter.GetGameEntityRef().GetEntityID() == inEntityId){
					vOutput = true;
					break;
				}	
			}

			return vOutput;	
		}

		/// <summary>
		/// Adds the object or marks it free again, then lets the game state manager veto. If
		/// CanRegisterWaiter refuses the waiter's entity id, the flag ends false, so the waiter
		/// stays registered but is never picked for work. Afterwards a visible order view is
		/// refreshed and OnWaiterRegisterCallBack fires. The return value is true in every path.
		/// </summary>
		public bool RegisterAsWaiter(uint inGameObjectID) {
			bool vOutput = true;
			if(!mWaiters.ContainsKey(inGameObjectID)) {
				mWaiters.Add(inGameObjectID, true);
			} else {

				// The key already exists on this branch, so this loop only resets its flag to
				// true.
				foreach(uint vEntityId in mWaiters.Keys) {
					if(vEntityId == inGameObjectID){
						mWaiters[ vEntityId ] = true;
						break;
					}
				}
			}

			// The veto is checked after the flag is set, so on refusal even a waiter that was free
			// before ends up busy.
			SCGameObject vWaiter = SCGameObjectManager.Instance.GetGameObjectFromId(inGameObjectID);
			if(!SCGameStateManager.Instance.CanRegisterWaiter( (int)vWaiter.GetGameEntityRef().GetEntityID())){
				mWaiters[inGameObjectID] = false;
			}

			OrderViewScene vOrderScene = SceneHandler.Instance().GetDialogScene<OrderViewScene>(SceneHandler.SceneType.OrderViewScene);

			if(vOrderScene != null && vOrderScene.gameObject.IsVisible()){
				vOrderScene.UpdateOrders();
			}

			if (OnWaiterRegisterCallBack != null) {
				OnWaiterRegisterCallBack.Invoke(vWaiter.GetGameEntityRef().GetEntityID());
			}

			return vOutput;
		}

		/// <summary>
		/// Returns the object id of a free waiter that may take an order from the given wheel type,
		/// or 0 when none fits. For the garden wheel, the garden waiter qualifies unless the
		/// academy is training it; while it trains, the default, fat and third waiters stand in.
		/// Other wheels accept only those three. The loop never breaks, so the last match in
		/// ascending key order wins: free default waiters 3 and 7 give 7.
		/// </summary>
		public uint GetFreeWaiterID(SCApplianceSubTypes inOrderWheelType = SCApplianceSubTypes.eSCApplianceOrderWheel) {
			uint vOutput = 0;
			if(mWaiters.Count > 0) {

				foreach (uint vWaiterId in mWaiters.Keys){
					if (mWaiters [vWaiterId]) {
						SCGameObject vGameObject = SCGameObjectManager.Instance.GetGameObjectFromId (vWaiterId);

						if (inOrderWheelType == SCApplianceSubTypes.eSCApplianceGardenOrderWheel) {
							if (!SCAcademyManager.Instance().IsTraningCharacterWithEntityId((int)SCGameEntityId.eSCGameEntityIdGardenWaiter)) {
								if (vGameObject != null && vGameObject.GetGameEntityRef () != null && vGameObject.GetGameEntityRef ().GetEntityID () == (int)SCGameEntityId.eSCGameEntityIdGardenWaiter) {
									vOutput = vWaiterId;
								}
							} else {
								if (vGameObject != null && vGameObject.GetGameEntityRef () != null) {
									if (vGameObject.GetGameEntityRef ().GetEntityID () == (int)SCGameEntityId.eSCGameEntityIdDefaultWaiter || vGameObject.GetGameEntityRef ().GetEntityID () == (int)SCGameEntityId.eSCGameEntityIdFatWaiter || vGameObject.GetGameEntityRef ().GetEntityID () == (int)SCGameEntityId.eSCGameEntityIdThirdWaiter) {
										vOutput = vWaiterId;
									}
								}
							}
						} else {
							if (vGameObject != null && vGameObject.GetGameEntityRef () != null) {
								if (vGameObject.GetGameEntityRef ().GetEntityID () == (int)SCGameEntityId.eSCGameEntityIdDefaultWaiter || vGameObject.GetGameEntityRef ().GetEntityID () == (int)SCGameEntityId.eSCGameEntityIdFatWaiter || vGameObject.GetGameEntityRef ().GetEntityID () == (int)SCGameEntityId.eSCGameEntityIdThirdWaiter) {
									vOutput = vWaiterId;
								}
							}
						}
					}

				}
			}

			return vOutput;
		}

		public bool IsWaiterFree(uint inWaiterEnityID) {
			bool vOutput = false;

			// The pool party waiter is not in mWaiters; its availability comes from the pool party
			// state instead, counted free in states 0, 1, 5 and 6.
			if (inWaiterEnityID == (int)SCGameEntityId.eSCGameEntityIdPoolPartyWaiter) {
				int vPoolPartState = SCUserDetailsManager.Instance.GetPoolPartyInfo().GetState();

				if (vPoolPartState == 5 || vPoolPartState == 6 || vPoolPartState == 0 || vPoolPartState == 1) {
					vOutput = true;
				}
			} else {

				// Otherwise the result is true only if some free registered waiter has this entity
				// id.
				if (mWaiters.Count > 0) {

					foreach (uint vWaiterId in mWaiters.Keys){
						if (mWaiters [vWaiterId]) {

							SCGameObject vGameObject = SCGameObjectManager.Instance.GetGameObjectFromId (vWaiterId);
							if (vGameObject != null && vGameObject.GetGameEntityRef () != null && vGameObject.GetGameEntityRef ().GetEntityID () == inWaiterEnityID) {
								vOutput = true;
								break;
							}
						}
					}
				}
			}
				
			return vOutput;
		}

		/// <summary>
		/// Picks a waiter and a table from inTables and writes their ids, or leaves both 0. With a
		/// single registered waiter it takes GetFreeWaiterID's choice (0 if that waiter is busy)
		/// and the first table, without measuring. Otherwise it scans free waiters in key order. A
		/// free garden waiter that is not training returns at once with the first garden table. Any
		/// other waiter measures from its default position, not its current one, to each table's
		/// tile.
		/// </summary>
		public void GetNearestWaiterIDForTables(List<uint> inTables, out uint outWaiterId, out uint outTableId) {
			outWaiterId = 0;
			outTableId = 0;
			
			if(mWaiters.Count > 0 && inTables.Count > 0) {
				if(mWaiters.Count == 1) {
					outWaiterId = GetFreeWaiterID();
					outTableId = inTables[0];
				} else {
					// Shared by all waiters, so a later waiter takes over only by beating the best
					// distance so far. If waiter 2 finds a table at 4 and waiter 5 one at 2,
					// waiter 5 and its table are output; at 6, waiter 2 stays.
					float vDistBetweenWaiterAndTable = 99999.0f;

					foreach (var vItem in mWaiters){
						if (vItem.Value) {

							SCGameObject vWaiter = SCGameObjectManager.Instance.GetGameObjectFromId (vItem.Key);
							SCGameEntity vGameEntity = vWaiter.GetGameEntityRef();
							if(vGameEntity.GetEntityID() == (int)SCGameEntityId.eSCGameEntityIdGardenWaiter){
								foreach(uint vObjId in inTables){
									SCGameObject vWaiterTable = SCGameObjectManager.Instance.GetGameObjectFromId(vObjId);
									SCGameEntity vTableEntity = vWaiterTable.GetGameEntityRef();
									if(vTableEntity != null && vTableEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenTable && !SCAcademyManager.Instance().IsTraningCharacterWithEntityId((int)SCGameEntityId.eSCGameEntityIdGardenWaiter)){
										outTableId = vObjId;
										outWaiterId = vItem.Key;
										return;
									}
								}
							}else{

								Neuron.CPoint vWaiterPosition = GetWaiterDefaultPosition(vItem.Key);
								bool vFoundTable = false;

								foreach(uint vObjId in inTables){
									SCGameObject vWaiterTable = SCGameObjectManager.Instance.GetGameObjectFromId(vObjId);
									SCGameEntity vTableEntity = vWaiterTable.GetGameEntityRef();
									// Non-garden tables are always candidates; garden tables
									// become candidates only while the garden waiter is training,
									// so the other waiters cover them.
									if(vTableEntity != null && vTableEntity.GetEntitySubType() != (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenTable){
										Neuron.CPoint vTablePosition = vWaiterTable.GetTilePosition();
										float vDisTemp = Neuron.CGeometry.CDistanceBetweenPoints(vWaiterPosition, vTablePosition);

										if(vDistBetweenWaiterAndTable > vDisTemp) {
												vDistBetweenWaiterAndTable = vDisTemp;
												outTableId = vObjId;
												vFoundTable = true;
										}
									}else if(vTableEntity != null && vTableEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenTable && SCAcademyManager.Instance().IsTraningCharacterWithEntityId((int)SCGameEntityId.eSCGameEntityIdGardenWaiter)){
										Neuron.CPoint vTablePosition = vWaiterTable.GetTilePosition();
										float vDisTemp = Neuron.CGeometry.CDistanceBetweenPoints(vWaiterPosition, vTablePosition);

										if(vDistBetweenWaiterAndTable > vDisTemp) {
												vDistBetweenWaiterAndTable = vDisTemp;
												outTableId = vObjId;
												vFoundTable = true;
										}
									}
								}

								// Only a waiter that lowered the best distance claims outWaiterId,
								// keeping waiter and table from the same measurement.
								if(vFoundTable) {
									outWaiterId = vItem.Key;
								}
							}

						}
					}
				}
			}
		}

		/// <summary>
		/// Marks a registered waiter busy; an unknown id changes nothing and is not added. The loop
		/// stops at the match, so the map is not enumerated further after its value changes.
		/// </summary>
		public void RemoveWaiterAsFree(uint inWaiterID) {
			foreach (var vItem in mWaiters){
				if(vItem.Key == inWaiterID){
					mWaiters[vItem.Key] = false;
					break;
				}
			}
		}

		/// <summary>
		/// False while the academy is training this entity. Such a waiter is hidden again on
		/// unpause, and its table claims are ignored by AddToTablesToAttend.
		/// </summary>
		private bool IsWaiterAvailable(int inEntityId) {
			bool vOutput = true;

			if (SCAcademyManager.Instance ().IsTraningCharacterWithEntityId (inEntityId)) {
				vOutput = false;
			}

			return vOutput;
		}

		/// <summary>
		/// Queues a table to be attended unless it is already queued or a busy waiter's current
		/// state already attends it. A waiter in training does not count as attending, so its
		/// tables are still queued for others. Each busy waiter's object is cast to
		/// SCCharacterObject and its current state to SCWaiterState, so only waiters of those types
		/// may sit in mWaiters.
		/// </summary>
		public void AddToTablesToAttend(uint inTableID) {
			bool vToAdd = true;

			for (int vCtr = 0; vCtr < mTablesToAttend.Count; vCtr++) {
				if (mTablesToAttend [vCtr] == inTableID) {
					vToAdd = false;
					break;
				}
			}

			//to make sure that the same table is not added.


			if(vToAdd){
				if(vToAdd) {
					foreach (var vItem in mWaiters){
						if (!vItem.Value) {
							SCCharacterObject vWaiter = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId (vItem.Key);
							SCStateMachine vWaiterSM = vWaiter.GetStateMachine ();
							if (vWaiterSM != null && vWaiterSM.GetCurrentState () != null) {
								SCWaiterState vWaiterState = (SCWaiterState)vWaiterSM.GetCurrentState ();
								if (vWaiterState.GetAttendingTableID () == inTableID && IsWaiterAvailable ((int)vWaiter.GetGameEntityRef ().GetEntityID ())) {
									vToAdd = false;
									break;
								}
							}
						}

					}
				}

				if(vToAdd) {
					mTablesToAttend.Add(inTableID);
				}
			}

		}

		/// <summary>
		/// Only duplicates are filtered here; unlike the other two queues, no waiter's state is
		/// checked.
		/// </summary>
		public void AddToTablesToServe(uint inTableID) {
			bool vToAdd = true;
			for(int vCtr = 0; vCtr < mTablesToServe.Count; vCtr++) {
				if(inTableID == mTablesToServe[vCtr]) {
					vToAdd = false;
					break;
				}
			}

			if(vToAdd) {
				mTablesToServe.Add(inTableID);
			}
		}

		/// <summary>
		/// Skips a table that is already queued or that a busy waiter's state is attending; here
		/// waiters in training count too.
		/// </summary>
		public void AddToTablesToClean(uint inTableID) {
			bool vToAdd = true;
			for(int vCtr = 0; vCtr < mTablesToClean.Count; vCtr++) {
				if(inTableID == mTablesToClean[vCtr]) {
					vToAdd = false;
					break;
				}
			}

			if(vToAdd) {
				foreach (var vItem in mWaiters){
					if (!vItem.Value) {
						SCCharacterObject vWaiter = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId (vItem.Key);
						SCStateMachine vWaiterSM = vWaiter.GetStateMachine ();
						if (vWaiterSM != null && vWaiterSM.GetCurrentState () != null) {
							SCWaiterState vWaiterState = (SCWaiterState)vWaiterSM.GetCurrentState ();
							if (vWaiterState.GetAttendingTableID () == inTableID) {
								vToAdd = false;
								break;
							}
						}
					}
				}

			}

			if(vToAdd) {
				mTablesToClean.Add(inTableID);
			}
		}

		/// <summary>
		/// Runs only when unpaused and in the player's own scene, and hands out at most one table
		/// from each queue per call, in the order attend, serve, clean. A table id leaves its queue
		/// only after a message went out, so unmatched tables wait for a later call.
		/// </summary>
		public void UpdateTablesToAttend() {
			if(!mPaused && SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf) {
				uint vOutWaiterId = 0;
				uint vOutTableId = 0;
				if(mTablesToAttend.Count > 0) {
					GetNearestWaiterIDForTables(mTablesToAttend, out vOutWaiterId, out vOutTableId); 
					if(vOutWaiterId > 0 && vOutTableId > 0) {
					 	SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageAttendTable, vOutTableId, vOutWaiterId, 0.0, null, false);
						mTablesToAttend.Remove(vOutTableId);
					}
				}

				if(mTablesToServe.Count > 0) {
					GetNearestWaiterIDForTables(mTablesToServe, out vOutWaiterId, out vOutTableId); 
					if(vOutWaiterId > 0 && vOutTableId > 0) {
						SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageServeTable, vOutTableId, vOutWaiterId, 0.0, null, false);
						mTablesToServe.Remove(vOutTableId);
					}
				}

				if(mTablesToClean.Count > 0) {
					GetNearestWaiterIDForTables(mTablesToClean, out vOutWaiterId, out vOutTableId);
					// Cleaning needs only a waiter id; the table id from
					// GetNearestWaiterIDForTables is sent along as it is.
					if(vOutWaiterId > 0) {
						SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageDoneEating, vOutTableId, vOutWaiterId, 0.0, null, false);
						mTablesToClean.Remove(vOutTableId);
					}
				}
			}
		}

		/// <summary>
		/// Marks inWaiterID free, adding it if absent, then takes the nearest table to attend. The
		/// computed waiter id only gates the dispatch: the message goes to inWaiterID, whichever
		/// waiter scored nearest.
		/// </summary>
		public void MakeWaiterAttendTable(uint inWaiterID) {
			if(!mPaused) {
				mWaiters[inWaiterID] = true;
				if(mTablesToAttend.Count > 0) {
					uint vOutWaiterId = 0;
					uint vOutTableId = 0;
					GetNearestWaiterIDForTables(mTablesToAttend, out vOutWaiterId, out vOutTableId); 
					if(vOutWaiterId > 0 && vOutTableId > 0) {
						SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageAttendTable, vOutTableId, inWaiterID, 0.0, null, false);
						mTablesToAttend.Remove(vOutTableId);
					}
				}
			}
		}

		/// <summary>
		/// Applies the pause to every registered waiter's state machine. Keys are first copied to a
		/// list, so the loop runs over a fixed snapshot. On resume, each state machine restores its
		/// previous state, and waiters the academy is training are hidden again.
		/// </summary>
		public void SetIsPaused(bool inVal) {
			mPaused = inVal;

			List<uint> vWaiterIDList = mWaiters.Keys.ToList();
			foreach(uint vWaiterID in vWaiterIDList) {
				SCCharacterObject vWaiter = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(vWaiterID);
				SCStateMachine vWaiterSM = vWaiter.GetStateMachine();
				if (vWaiterSM != null) {
					if(mPaused) {
						vWaiterSM.PauseCurrentState();
					} else {
						vWaiterSM.RestorePreviousState();
						if(!IsWaiterAvailable((int)vWaiter.GetGameEntityRef().GetEntityID())){
							vWaiter.GetRenderElementRef().SetIsVisible( false );
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the tile where a waiter rests, chosen by its entity. The third waiter uses its
		/// second spot while its first tile is still locked, and unknown or missing objects get the
		/// default spot. In the player's own scene, a running tutorial or a level below 4 overrides
		/// all of these; for example, at level 3 every waiter gets the tutorial spot.
		/// </summary>
		public Neuron.CPoint GetWaiterDefaultPosition(uint inWaiterID) {
			Neuron.CPoint vOutput = SCDefaults.SC_WAITER_DEFAULT_POS;

			SCGameObject vWaiter = SCGameObjectManager.Instance.GetGameObjectFromId(inWaiterID);
			if (vWaiter != null) {
				SCGameEntity vEntity = vWaiter.GetGameEntityRef ();
				if(vEntity != null){
					if( vEntity.GetEntityID () == (int)SCGameEntityId.eSCGameEntityIdDefaultWaiter){
						vOutput = SCDefaults.SC_WAITER_DEFAULT_POS;
					}
						else if( vEntity.GetEntityID () == (int)SCGameEntityId.eSCGameEntityIdFatWaiter){
						vOutput = SCDefaults.SC_WAITER_DEFAULT_POS1;
					}
					else if( vEntity.GetEntityID () == (int)SCGameEntityId.eSCGameEntityIdThirdWaiter){
						vOutput = SCDefaults.SC_WAITER_3_DEFAULT_POS1;

							if(!SCTerrainUnlockManager.Instance.IsTileCoordUnlocked (vOutput)) {
							vOutput = SCDefaults.SC_WAITER_3_DEFAULT_POS2;
							}
					}else if( vEntity.GetEntityID () == (int)SCGameEntityId.eSCGameEntityIdGardenWaiter){
						vOutput = SCDefaults.SC_WAITER_GR_DEFAULT_POS;
					}
				}
			}
				
			if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf) {
				if (SCTutorialManager.Instance().GetIsTutorialActive() || SCUserDetailsManager.Instance.GetCurrentLevelNumber() < 4) {
					vOutput = SCDefaults.SC_WAITER_DEFAULT_POS_TUT;
				}
			}

			return vOutput;
		}

		/// <summary>
		/// Spawns a waiter by entity id. 0 means the default waiter, and a missing entity falls
		/// back to the default waiter's entity. The spot is chosen from the requested id, so a
		/// fallback waiter stands at the requested waiter's spot. Nothing is created unless the
		/// tile map and its "Objects" layer exist.
		/// </summary>
		public void SpawnNewWaiter(uint waiterId = 0) {
			
			SCTileMapScene vTileMapScene = SCGameObjectManager.Instance.GetTileMapScene ();
			Neuron.CTileMap vTileMap = vTileMapScene.GetTileMapInfo ();

			if (waiterId == 0) {
				waiterId = (int)SCGameEntityId.eSCGameEntityIdDefaultWaiter;
			}

			SCCharacterEntity vWaiterEntity = (SCCharacterEntity)SCGameEntityManager.Instance.GetGameEntity (waiterId);
			if (vWaiterEntity == null) {
				vWaiterEntity = (SCCharacterEntity)SCGameEntityManager.Instance.GetGameEntity ((int)SCGameEntityId.eSCGameEntityIdDefaultWaiter);
			}

			if (vWaiterEntity != null && vTileMap != null) {

				Neuron.CRenderElement vObjectsRenderELement = vTileMap.GetTileMapLayerRenderElement("Objects");
				if(vObjectsRenderELement != null) {
					Neuron.CRenderElement vCharacterRenderElement = new GameObject().AddComponent<Neuron.CRenderElement>();

					Neuron.CPoint vWaiterDefaultPos = SCDefaults.SC_WAITER_DEFAULT_POS;
					switch(waiterId){
					case (int)SCGameEntityId.eSCGameEntityIdDefaultWaiter:
						vWaiterDefaultPos = SCDefaults.SC_WAITER_DEFAULT_POS;
						break;

					case (int)SCGameEntityId.eSCGameEntityIdFatWaiter:
						vWaiterDefaultPos = SCDefaults.SC_WAITER_DEFAULT_POS1;
						break;
					case (int)SCGameEntityId.eSCGameEntityIdThirdWaiter:
						vWaiterDefaultPos = SCDefaults.SC_WAITER_3_DEFAULT_POS1;
						if (!SCTerrainUnlockManager.Instance.IsTileCoordUnlocked (vWaiterDefaultPos)) {
							vWaiterDefaultPos = SCDefaults.SC_WAITER_3_DEFAULT_POS2;
						}
						break;

					case (int)SCGameEntityId.eSCGameEntityIdGardenWaiter:
						vWaiterDefaultPos = SCDefaults.SC_WAITER_GR_DEFAULT_POS;
						break;
					default:
						break;
					}



					// Same tutorial and low-level override as GetWaiterDefaultPosition, keeping
					// the spawn spot and the rest position in step.
					if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf) {
						if (SCTutorialManager.Instance().GetIsTutorialActive() || SCUserDetailsManager.Instance.GetCurrentLevelNumber() < 4) {
							vWaiterDefaultPos = SCDefaults.SC_WAITER_DEFAULT_POS_TUT;
						}
					}

					Neuron.CPoint vPosition = vTileMap.PositionForTileCoord(vWaiterDefaultPos);
					Neuron.CSize vSize = vWaiterEntity.GetImageSize(0);
					Neuron.CPoint vDrawOffset = vWaiterEntity.GetDrawOffset(0);
					// The frame is shifted by the entity's draw offset so that the offset point
					// lands on the tile's screen position.
					vCharacterRenderElement.SetFrame(Neuron.CGeometry.CRectMake(vPosition.x -vDrawOffset.x, vPosition.y - vDrawOffset.y, vSize.width, vSize.height), false);
					// Depth follows tile x + y, so a waiter at tile (10, 6) gets z-order 16 and
					// draws over objects with lower sums.
					vCharacterRenderElement.SetZOrder((int)(vWaiterDefaultPos.x + vWaiterDefaultPos.y));
					vCharacterRenderElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
					vCharacterRenderElement.SetScaleValue(new Neuron.CPoint(SCDefaults.kTileMapTileScale, SCDefaults.kTileMapTileScale));
					vCharacterRenderElement.SortingLayer = "Objects";
					vObjectsRenderELement.AddChild(vCharacterRenderElement, false);

					SCCharacterObject vCharacterWaiter = new SCCharacterObject(vWaiterEntity.GetEntityType(), vWaiterEntity.GetEntityID(), vCharacterRenderElement);
					SCGameObjectManager.Instance.RegisterGameObject(vCharacterWaiter, 0);

					Neuron.CRenderElement vBaseElement = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement(false);

					// A hidden red base element sits behind the sprite. It has the entity's
					// footprint width and half its height, and is placed half a footprint left of
					// and above the draw offset.
					Neuron.CSize entitySize = vTileMap.GetSizeForTileSize(vWaiterEntity.GetDimension());
					Neuron.CPoint drawOffset = vWaiterEntity.GetDrawOffset(0);
					drawOffset.x = vDrawOffset.x - entitySize.width / 2;
					drawOffset.y = vDrawOffset.y - entitySize.height / 2;

					vBaseElement.SetFrame(Neuron.CGeometry.CRectMake(drawOffset.x, drawOffset.y, entitySize.width, entitySize.height / 2), false);
					vBaseElement.SetTag(SCDefaults.SC_OBJECT_BASE_ELE_TAG);
					vCharacterRenderElement.AddChild(vBaseElement, false);
					vBaseElement.SendToBack();
					vBaseElement.SetColor(SCDefaults.SC_RED_COLOR);
					vBaseElement.SetIsVisible(false);
					vBaseElement.Release();

					Neuron.CRenderElement vItemRenderElement = new GameObject().AddComponent<Neuron.CRenderElement>();

					vItemRenderElement.SetFrame(Neuron.CGeometry.CRectMake(0, 0, vSize.width, vSize.height), false);
					vItemRenderElement.SetTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG);
					vCharacterRenderElement.AddChild(vItemRenderElement, false);
					
					vItemRenderElement.Release();
					
					vCharacterWaiter.SetOutfitSetID(0);
					if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf) {
						// Skating is on when the speedy service count is positive or the active
						// TelraRa benefit grants free skating, and it applies only to characters
						// that have a "skate_walk" expression.
						bool vShouldSkate = SCUserDetailsManager.Instance.GetSpeedyServiceCount() > 0 || ( SCTelraRaManager.Instance().IsActive() && SCTelraRaManager.Instance().GetBenifitValueForBenifitType(TelraRaBenifitType.eFreeSkatingWaiters) > 0);
						if (vCharacterWaiter.HasExpression("skate_walk")) {
							vCharacterWaiter.SetShouldSkate(vShouldSkate);
							vCharacterWaiter.SetShouldSkateForNextService(vShouldSkate);
						}
					}
					vCharacterWaiter.SetTilePosition(vWaiterDefaultPos);
					vCharacterWaiter.InitializeCharacterWithExpression("standing1");
					SCUnityCharacterLoader.Instance.StartAnimation((int)vCharacterWaiter.GetObjectID());

					// Registration runs before the state machine is attached, so the order refresh
					// and registration callback happen while this waiter has no waiter state yet.
					RegisterAsWaiter(vCharacterWaiter.GetObjectID());
					SCStateMachine vCharacterWaiterStateMachine = new SCStateMachine();
					SCState vWaiterState = new SCWaiterState(vCharacterWaiter.GetObjectID());
					vCharacterWaiterStateMachine.SetCurrentState(vWaiterState);
					vCharacterWaiter.SetStateMachine(vCharacterWaiterStateMachine);
					// Local references are released once each object has been handed to its state
					// machine, parent element or the object manager.
					vWaiterState.Release();
					vCharacterWaiterStateMachine.Release();
					
					vCharacterRenderElement.Release();
					vCharacterWaiter.Release();
				}
			}

		}

		/// <summary>
		/// Spawns the pool party waiter at the given tile and returns it, or null if its entity is
		/// missing. It is registered with the object manager but not in mWaiters, so the queues
		/// never assign it work; its own SCPoolPartyWaiterState drives it instead.
		/// </summary>
		public SCCharacterObject SpawnPoolPartyWaiter(Neuron.CPoint inSpawnPoint){
			SCCharacterObject vOutput = null;
			SCTileMapScene vTileMapScene = SCGameObjectManager.Instance.GetTileMapScene ();
			Neuron.CTileMap vTileMap = vTileMapScene.GetTileMapInfo ();

			SCCharacterEntity vWaiterEntity = (SCCharacterEntity)SCGameEntityManager.Instance.GetGameEntity ((int)SCGameEntityId.eSCGameEntityIdPoolPartyWaiter);

			if (vWaiterEntity != null) {

				Neuron.CRenderElement vObjectsRenderELement = vTileMap.GetTileMapLayerRenderElement("Objects");
				Neuron.CRenderElement vCharacterRenderElement = new GameObject().AddComponent<Neuron.CRenderElement>();

				Neuron.CPoint vPosition = vTileMap.PositionForTileCoord(inSpawnPoint);
				Neuron.CSize vSize = vWaiterEntity.GetImageSize(0);
				Neuron.CPoint vDrawOffset = vWaiterEntity.GetDrawOffset(0);
				vCharacterRenderElement.SetFrame(Neuron.CGeometry.CRectMake(vPosition.x -vDrawOffset.x, vPosition.y - vDrawOffset.y, vSize.width, vSize.height), false);
				vCharacterRenderElement.SetZOrder(inSpawnPoint.x + inSpawnPoint.y);
				vCharacterRenderElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
				vCharacterRenderElement.SetScaleValue(new Neuron.CPoint(SCDefaults.kTileMapTileScale, SCDefaults.kTileMapTileScale));
				vObjectsRenderELement.AddChild(vCharacterRenderElement, false);


				vOutput = new SCCharacterObject(vWaiterEntity.GetEntityType(), vWaiterEntity.GetEntityID(), vCharacterRenderElement);
				SCGameObjectManager.Instance.RegisterGameObject(vOutput, 0);

				Neuron.CRenderElement vBaseElement = new GameObject().AddComponent<Neuron.CRenderElement>();

				Neuron.CSize entitySize = vTileMap.GetSizeForTileSize(vWaiterEntity.GetDimension());
				Neuron.CPoint drawOffset = vWaiterEntity.GetDrawOffset(0);
				drawOffset.x = vDrawOffset.x - entitySize.width / 2;
				drawOffset.y = vDrawOffset.y - entitySize.height / 2;

				vBaseElement.SetFrame(Neuron.CGeometry.CRectMake(drawOffset.x, drawOffset.y, entitySize.width, entitySize.height / 2), false);
				vBaseElement.SetTag(SCGameObjectManager.SC_OBJECT_BASE_ELE_TAG);
				vCharacterRenderElement.AddChild(vBaseElement, false);
				vBaseElement.SendToBack();
				vBaseElement.SetColor(SCDefaults.SC_RED_COLOR);
				vBaseElement.SetIsVisible(false);
				vBaseElement.Release();

				Neuron.CRenderElement vItemRenderElement = new GameObject().AddComponent<Neuron.CRenderElement>();

				vItemRenderElement.SetFrame(Neuron.CGeometry.CRectMake(0, 0, vSize.width, vSize.height), false);
				vItemRenderElement.SetTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG);

				vCharacterRenderElement.AddChild(vItemRenderElement, false);
				vItemRenderElement.Release();

				vOutput.SetOutfitSetID(0);
				vOutput.SetTilePosition(inSpawnPoint);
				vOutput.InitializeCharacterWithExpression("standing1");
				SCUnityCharacterLoader.Instance.StartAnimation((int)vOutput.GetObjectID());

				SCStateMachine vCharacterWaiterStateMachine = new SCStateMachine();
				SCPoolPartyWaiterState vWaiterState = new SCPoolPartyWaiterState();
				vWaiterState.SetWaiterId((int)vOutput.GetObjectID());
				vCharacterWaiterStateMachine.SetCurrentState(vWaiterState);
				vOutput.SetStateMachine(vCharacterWaiterStateMachine);
				vWaiterState.Release();
				vCharacterWaiterStateMachine.Release();

				vCharacterRenderElement.Release();
				vOutput.Release();
			}

			return vOutput;
		}

		/// <summary>
		/// Asks every registered waiter's current state to save its pending orders; waiters without
		/// an object, a state machine or a state are skipped.
		/// </summary>
		public void SavePendingOrdersWithAllTheWaiters() {	
			if(mWaiters != null && mWaiters.Count > 0) {
				foreach (var vItem in mWaiters) {
					SCCharacterObject vWaiter = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(vItem.Key);
					if( vWaiter != null && vWaiter.GetStateMachine() != null && (SCWaiterState)vWaiter.GetStateMachine().GetCurrentState() != null) {
						((SCWaiterState)vWaiter.GetStateMachine().GetCurrentState()).SavePendingOrders();
					}
				}
			}
		}

		/// <summary>
		/// True as soon as any registered waiter's state reports this table; false when there are
		/// no waiters.
		/// </summary>
		public bool HasAttendedTable(int inTableId){
			bool vOutput = false;
			foreach (var vItem in mWaiters) {
				SCCharacterObject vWaiter = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(vItem.Key);
				vOutput = ((SCWaiterState)vWaiter.GetStateMachine().GetCurrentState()).HasAttentedTable(inTableId);
				if(vOutput){
					break;
				}
			}
			return vOutput;
		}

		/// <summary>
		/// Reaches every waiter-subtype actor the object manager knows about, not only those in
		/// mWaiters, and sets skating only for the next service.
		/// </summary>
		public void UpdateWaitersForSkating() {
			if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf) {
				bool vShouldSkate = SCUserDetailsManager.Instance.GetSpeedyServiceCount() > 0 || ( SCTelraRaManager.Instance().IsActive() && SCTelraRaManager.Instance().GetBenifitValueForBenifitType(TelraRaBenifitType.eFreeSkatingWaiters) > 0);
				List<SCGameObject> vWaiters = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeActor, (uint)SCActorSubTypes.eSCActorTypeWaiter, false);
				foreach(SCGameObject vItem in vWaiters) {
					SCCharacterObject vWaiter = (SCCharacterObject)vItem;
					vWaiter.SetShouldSkateForNextService(vShouldSkate);
				}
			}
		}

		/// <summary>
		/// Shows the first registered waiter of this entity and registers it again. That marks it
		/// free, subject to CanRegisterWaiter, refreshes orders and fires the callback.
		/// </summary>
		public void ShowWaiterWithEntityId(uint inEntityId) {
			foreach(uint vItem in mWaiters.Keys) {
				SCGameObject vWaiter = (SCGameObject)SCGameObjectManager.Instance.GetGameObjectFromId(vItem);
				if (vWaiter != null && vWaiter.GetRenderElementRef () != null && vWaiter.GetGameEntityRef().GetEntityID() == inEntityId) {
					vWaiter.GetRenderElementRef ().SetIsVisible (true);
						RegisterAsWaiter (vItem);
					break;
					}
				}
		}
		
	/// <summary>
	/// Hides the waiter but still re-registers it, so the hidden waiter is marked free unless
	/// CanRegisterWaiter refuses it.
	/// </summary>
	public void HideWaiterWithEntityId(uint inEntityId) {
		foreach(uint vItem in mWaiters.Keys) {
			SCGameObject vWaiter = (SCGameObject)SCGameObjectManager.Instance.GetGameObjectFromId(vItem);
			if (vWaiter != null && vWaiter.GetRenderElementRef () != null && vWaiter.GetGameEntityRef().GetEntityID() == inEntityId) {
				vWaiter.GetRenderElementRef ().SetIsVisible (false);
				RegisterAsWaiter (vItem);
				break;
			}
		}
	}




		#endregion
	};
};

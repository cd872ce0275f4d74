/*
 * Drives an animated character through a shared character loader, keyed by this object's ID cast
 * to int. An expression name is looked up in the entity's animation-info dictionary and mapped to
 * a loader animation name. That name gets "_r" when the character is flipped, and an outfit is
 * applied before the animation plays. Pending expressions wait in a first-in-first-out list:
 * PlayNextExpression appends to it, and the loader's completion callback CurrentExpressionDidEnd
 * plays the head entry through SetExpression and then removes it. Each Update first advances the
 * retained state machine. Then, when the list is empty and the current expression is the role's
 * idle pose, it queues random idle variations or dispatches move messages to itself.
 * InitializeCharacterWithExpression has to run first, because it loads the character and registers
 * the completion handler that keeps the list moving.
 */
using UnityEngine;
using System.Collections.Generic;

using Neuron;

namespace StarChef
{
	/// <summary>
	/// Character object holding the state machine, table and chair IDs, flip flag, outfit index and
	/// the expression list that Update and the expression methods read and write.
	/// </summary>
	public class SCCharacterObject : SCGameObject
	{

		/// <summary>
		/// Reference-counted: SetStateMachine retains it, and both replacing it and Dispose release
		/// it. It may be null, and HandleMessage and the top of Update check for that.
		/// </summary>
		protected SCStateMachine mStateMachine;
		/// <summary>
		/// Set through SetTableID and by the LineCook idle branch to the station it is heading for.
		/// The plate-wipe branch reads it only when it is above 0 and then resets it to 0.
		/// </summary>
		protected uint mTableID;
		protected uint mChairID;
		/// <summary>
		/// Index into the entity's outfit sets. Before each use it is clamped down to Count - 1;
		/// for example, with 3 sets an ID of 5 becomes 2.
		/// </summary>
		protected int mOutfitSetID;
		protected bool mIsFlipped;
		/// <summary>
		/// Holds the requested name without any "skate_" prefix, so Update's idle-pose comparisons
		/// work the same whether or not the character skates.
		/// </summary>
		protected string mCurrentExprssion;
		protected bool mWaiting;
		/// <summary>
		/// When true, actors of entity subtype 5 first try "skate_" plus the expression name.
		/// </summary>
		protected bool mShouldSkate;
		/// <summary>
		/// Copied into mShouldSkate by the Waiter idle branch each time it queues an idle cycle, so
		/// the change applies from the next expression played.
		/// </summary>
		protected bool mShouldSkateForNextService;
		/// <summary>
		/// Pending expressions; index 0 plays next. An empty list is the signal Update uses to
		/// decide that the character is idle and may pick a variation.
		/// </summary>
		protected List<SCExpressionChangeInfo> mAskedExpressions;
		/// <summary>
		/// Invoked on every completion, before the next queued expression starts.
		/// </summary>
		protected CSelectorWithParam mExpressionEndSelector;

		/// <summary>
		/// Number of the last random variation chosen, used so the same variation is not picked
		/// twice in a row. The numbers are local to each role branch, so 2 means "turn" for a male
		/// customer but "makeup" for a female one.
		/// </summary>
		public int mLastSpecialAnim;
		/// <summary>
		/// Iteration counts for the DeliveryBoy's bubble, music and sleep loops. Each iteration
		/// queues at least one entry, so a single idle cycle can queue thousands of entries.
		/// </summary>
		public readonly int BUBBLE_LOOP_COUNT = 900;
		public readonly int MUSIC_LOOP_COUNT = 900;
		public readonly int SLEEP_LOOP_COUNT = 4500;

		/// <summary>
		/// Cached from the loader once the character is loaded. Update keeps polling the loader
		/// while either value is still None.
		/// </summary>
		private SCCharacterCategory mCharCategory;
		private SCCharacterRole mCharRole;

		#region Constructor/Destructor

		/// <summary>
		/// Table ID, chair ID, role and category are left at their defaults of 0 and None until set
		/// or fetched.
		/// </summary>
		public SCCharacterObject(SCGameEntityTypes inEntityType, uint inEntityID, CRenderElement inRenderPartRef)
			: base(inEntityType, inEntityID, inRenderPartRef)
		{
			mStateMachine = null;

			mOutfitSetID = 0;
			mIsFlipped = false;
			mCurrentExprssion = string.Empty;
			mLastSpecialAnim = 0;
			mWaiting = false;

			mAskedExpressions = new List<SCExpressionChangeInfo>();
			mExpressionEndSelector = null;
			mShouldSkate = false;
			mShouldSkateForNextService = false;
		}

		/// <summary>
		/// Teardown order: strip animations from the render element, unload every loader object for
		/// this ID, release the state machine, then run the base disposal.
		/// </summary>
		public override void Dispose()
		{
			CRenderElement aEle = GetRenderElementRef();
			if (null != aEle)
			{
				// Animations live on the child tagged as the item element when one exists,
				// otherwise on the root element; the same fallback is used wherever this file
				// resolves the element to animate.
				CRenderElement aChildEle = aEle.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG);
				if (null == aChildEle)
				{
					aChildEle = aEle;
				}

				aChildEle.RemoveAllAnimations();
			}

			// The loader is keyed by the object ID cast to int, the same key used by every other
			// loader call in this file.
			SCUnityCharacterLoader.Instance.UnloadAllObjectsFor((int)GetObjectID());

			if (mStateMachine != null)
			{
				mStateMachine.Release();
			}
				
			base.Dispose();
		}

		#endregion

		#region StateMachine

		/// <summary>
		/// inStateMachine must be non-null, because Retain is called on it. The previous machine is
		/// released before the new one is stored.
		/// </summary>
		public void SetStateMachine(SCStateMachine inStateMachine)
		{
			if (mStateMachine != null)
			{
				mStateMachine.Release();
			}

			mStateMachine = inStateMachine;
			mStateMachine.Retain();
		}

		public SCStateMachine GetStateMachine()
		{
			return mStateMachine;
		}

		#endregion

		#region Message Handling

		/// <summary>
		/// Delegates messages to the state machine and reports false when no state machine is
		/// attached.
		/// </summary>
		public override bool HandleMessage(SCMessage inMsg)
		{
			bool aDidMsgProcessed = false;
			if (mStateMachine != null)
			{
				aDidMsgProcessed = mStateMachine.HandleMessage(inMsg);
			}

			return aDidMsgProcessed;
		}

		#endregion

		#region Characters

		/// <summary>
		/// Loads the character into the item element and applies the outfit. It caches role and
		/// category, registers CurrentExpressionDidEnd as the completion handler, and loads the
		/// mapped animation as looping before stopping playback. Unlike SetExpression, it
		/// dereferences the render element without a null check, so the element has to exist.
		/// </summary>
		public virtual void InitializeCharacterWithExpression(string inExpression)
		{
			SCCharacterEntity aEntity = (SCCharacterEntity) GetGameEntityRef();

			CRenderElement aEle = GetRenderElementRef();
			CRenderElement aChildEle = aEle.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG);
			if (null == aChildEle)
			{
				aChildEle = aEle;
			}
			// The child takes the root's sorting layer so the character draws in the same layer as
			// its parent.
			aChildEle.SortingLayer = aEle.SortingLayer;

			string aExp = inExpression;
			// For a subtype-5 actor with skating on, "idle0" becomes "skate_idle0". If the entity
			// has no such entry, the plain name is used and the flag is cleared, so later
			// expressions stop trying the prefix. Every other entity has the flag cleared.
			if(null != aEntity && aEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeActor && aEntity.GetEntitySubType() == 5)
			{
				if(mShouldSkate)
				{
					aExp = "skate_" + inExpression;
					if(!HasExpression(aExp))
					{
						aExp = inExpression;
						mShouldSkate = false;
					}
				}
			} else {
				mShouldSkate = false;
			}

			SCUnityCharacterLoader aGameCharLoader = SCUnityCharacterLoader.Instance;
			if (null != aEntity)
			{
				Dictionary<string, string> aConfigData = aEntity.GetAnimationInfo();
				// An expression missing from the config loads nothing; only SwitchMode runs for
				// it.
				if (aConfigData.ContainsKey(aExp))
				{
					if (aEntity.GetOutfitSets().Count <= mOutfitSetID)
					{
						// The clamp only lowers the index; an index already below Count is used
						// unchanged.
						mOutfitSetID = (aEntity.GetOutfitSets().Count - 1);
					}

					mCurrentExprssion = inExpression;

					string aAnp = aConfigData[aExp];
					// The mapped animation name gets "_r" appended to select the mirrored clip.
					if (mIsFlipped)
					{
						aAnp += "_r";
					}

					SCOutfitSetInfo aOutfit = null;
					// Customers, pool-party guests and actors whose subtype is not 7 wear the
					// whole selected outfit set. Every other entity gets a fresh outfit carrying
					// only the body part of the selected set, or nothing when the entity has no
					// sets.
					if (aEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeCustomer || aEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypePoolPartyGuest || (aEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeActor && aEntity.GetEntitySubType() != 7u))
					{
						aOutfit = aEntity.GetOutfitSets()[mOutfitSetID];
					}
					else
					{
						aOutfit = new SCOutfitSetInfo();
						if (aEntity.GetOutfitSets().Count > 0)
						{
							aOutfit.mOutfits.mBody = aEntity.GetOutfitSets()[mOutfitSetID].mOutfits.mBody;
						}
					}

					int aObjId = (int)GetObjectID();
					aGameCharLoader.LoadCharacter(aChildEle.gameObject, aObjId, aAnp);
					SCUnityCharacterLoader.Instance.ApplyOutfitsForCharacter(aObjId, aOutfit);
					mCharRole = SCUnityCharacterLoader.Instance.GetCharacterRole(aObjId);
					mCharCategory = SCUnityCharacterLoader.Instance.GetCharacterCategory(aObjId);
					// Registers the handler that makes the queue advance when a clip finishes.
					SCUnityCharacterLoader.Instance.SetCompleteHandler(aObjId, CurrentExpressionDidEnd);

					// Loaded as looping with no per-animation callback, then stopped, so nothing
					// plays until an expression is requested.
					aGameCharLoader.LoadAnimationForCharacter((int)GetObjectID(), aAnp, true, null);
					SCUnityCharacterLoader.Instance.StopAnimation((int)GetObjectID());
				}

				// Runs whenever the entity exists, even when the expression was not found in the
				// config.
				SCGameObjectManager.Instance.SwitchMode(this);
			}
		}

		/// <summary>
		/// Plays one expression on a character that has already been loaded. The entity is cast
		/// here and used in the skate check below before its null test.
		/// </summary>
		protected void SetExpression(string inExpression)
		{
			SCCharacterEntity aEntity = (SCCharacterEntity) GetGameEntityRef();

			CRenderElement aEle = GetRenderElementRef();
			if (null != aEle)
			{

				CRenderElement aChildEle = aEle.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG);
				if (null == aChildEle)
				{
					aChildEle = aEle;
				}

				SCUnityCharacterLoader aGameCharLoader = SCUnityCharacterLoader.Instance;
				string aExp = inExpression;
				// Unlike initialization, this fallback leaves mShouldSkate set, so every later
				// call tries the "skate_" prefix again.
				if(aEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeActor && aEntity.GetEntitySubType() == 5 && mShouldSkate)
				{
					aExp = "skate_" + inExpression ;
					if(!HasExpression(aExp))
					{
						aExp = inExpression;
					}
				}

				if (null != aEntity)
				{
					Dictionary<string, string> aConfigData = aEntity.GetAnimationInfo();
					if (aConfigData.ContainsKey(aExp))
					{
						if (aEntity.GetOutfitSets().Count <= mOutfitSetID)
						{
							mOutfitSetID = (aEntity.GetOutfitSets().Count - 1);
						}

						mCurrentExprssion = inExpression;

						string aAnp = aConfigData[aExp];
						if (mIsFlipped)
						{
							aAnp += "_r";
						}

						SCOutfitSetInfo aOutfit = null;
						if (aEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeCustomer || aEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypePoolPartyGuest || (aEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeActor && aEntity.GetEntitySubType() != 7u))
						{
							aOutfit = aEntity.GetOutfitSets() [mOutfitSetID];
						}
						else
						{
							aOutfit = new SCOutfitSetInfo();
							if (aEntity.GetOutfitSets().Count > 0)
							{
								aOutfit.mOutfits.mBody = aEntity.GetOutfitSets()[mOutfitSetID].mOutfits.mBody;
							}
						}

						int aObjId = (int)GetObjectID();
						SCUnityCharacterLoader.Instance.ApplyOutfitsForCharacter(aObjId, aOutfit);
						// The clip is started here; the branch below decides whether it loops or
						// hands control to the next queued entry when it ends.
						SCUnityCharacterLoader.Instance.PlayAnimation(aAnp, aObjId, false);
						// The entry being played is still in the list during this call, because
						// the caller removes it afterwards. With ["turn","sitting"] queued, "turn"
						// sees Count 2 and plays once with CurrentExpressionDidEnd as its
						// callback. "sitting" then sees Count 1 and loops, which leaves the list
						// empty and the pose held.
						if (mAskedExpressions.Count <= 1)
						{
							aGameCharLoader.LoadAnimationForCharacter((int)GetObjectID(), aAnp, true, null);
						}
						else
						{
							aGameCharLoader.LoadAnimationForCharacter((int)GetObjectID(), aAnp, false, CurrentExpressionDidEnd);
						}
					}
					else
					{
						// A name missing from the config goes straight to the loader as a looping
						// animation name, without skate, flip or outfit handling.
						int aObjId = (int)GetObjectID();
						SCUnityCharacterLoader.Instance.PlayAnimation(inExpression, aObjId, true);
					}
						
					SCGameObjectManager.Instance.SwitchMode(this);
				}
			}
		}
			
		/// <summary>
		/// Stops this character's animation in the loader; the expression list and current name are
		/// left as they are.
		/// </summary>
		public void DoNothing()
		{
			SCUnityCharacterLoader.Instance.StopAnimation((int)GetObjectID());
		}
		#endregion

		#region Update

		/// <summary>
		/// Each role branch acts only when the current expression is that role's idle pose and the
		/// list is empty, so a variation is chosen once per idle cycle rather than once per frame.
		/// </summary>
		public override void Update(float inVal)
		{
			if (mStateMachine != null)
			{
				mStateMachine.Update(inVal);
			}

			SCUnityCharacterLoader aGameCharLoader = SCUnityCharacterLoader.Instance;

			// Role and category are fetched lazily from the loader until they are known. Update
			// picks no idle behaviour while the role stays None.
			if (mCharCategory == SCCharacterCategory.None)
			{
				mCharCategory = aGameCharLoader.GetCharacterCategory((int)mObjectID);
			}

			if (mCharRole == SCCharacterRole.None)
			{
				mCharRole = aGameCharLoader.GetCharacterRole((int)mObjectID);
			}

			// Customers roll only while sitting; any other role or category leaves them alone
			// here.
			if(mCharRole == SCCharacterRole.Customer)
			{
				if(mCharCategory == SCCharacterCategory.Male)
				{
					if(mCurrentExprssion == "sitting" && mAskedExpressions.Count == 0)
					{
						// Random.Range on ints excludes its upper bound, so this yields 0 to 99.
						// Values 70–89 pick turn and 90–99 pick stretch. A roll that would repeat
						// the last variation, such as 75 after turn, falls through to a plain
						// sitting.
						int aRespondValue = Random.Range(0, 100);
						if(aRespondValue >= 70 && aRespondValue < 90 && mLastSpecialAnim != 2)
						{
							//New turn animation
							PlayNextExpression ("turn", false);
							PlayNextExpression ("sitting", false);
							mLastSpecialAnim = 2;
						}
						else if(aRespondValue >= 90 && aRespondValue < 100 && mLastSpecialAnim != 3)
						{
							//New stretch animation
							PlayNextExpression ("stretch", false);
							PlayNextExpression ("sitting", false);
							mLastSpecialAnim = 3;
						}
						else
						{
							//Normal sitting animation
							PlayNextExpression ("sitting", false);
						}
					}
				}
				else if(mCharCategory == SCCharacterCategory.Female)
				{
					if(mCurrentExprssion == "sitting" && mAskedExpressions.Count == 0)
					{
						int aRespondValue = Random.Range(0, 100);
						// 50–69 picks makeup, 70–89 picks turn and 90–99 picks tata, recorded as
						// 2, 3 and 4. Everything else, including repeats, queues plain sitting.
						if(aRespondValue >= 50 && aRespondValue < 70 && mLastSpecialAnim != 2)
						{
							//Makeup animation
							PlayNextExpression ("makeup", false);
							PlayNextExpression ("sitting", false);
							mLastSpecialAnim = 2;
						}
						else if(aRespondValue >= 70 && aRespondValue < 90 && mLastSpecialAnim != 3)
						{
							//New turn Animation
							PlayNextExpression ("turn", false);
							PlayNextExpression ("sitting", false);
							mLastSpecialAnim = 3;
						}
						else if(aRespondValue >= 90 && aRespondValue < 100 && mLastSpecialAnim != 4)
						{
							//New tata Animation
							PlayNextExpression("tata", false);
							PlayNextExpression("sitting", false);
							mLastSpecialAnim = 4;
						}
						else
						{
							//Normal sitting animation
							PlayNextExpression("sitting", false);
						}
					}
				}
			}
			else if(mCharRole == SCCharacterRole.Waiter)
			{
				if(mCurrentExprssion == "standing1" && mAskedExpressions.Count == 0)
				{
					// Yields 1 to 4. A roll of 1 or a repeated variation queues just standing1,
					// which keeps the cycle going.
					int aRespondValue = Random.Range (0, 4) + 1;
					if (aRespondValue == 2 && mLastSpecialAnim != 2) 
					{
						mLastSpecialAnim = aRespondValue;
						//New anim2 animation
						PlayNextExpression ("standing2", false);
						PlayNextExpression ("standing1", false);
					}
					else if (aRespondValue == 3 && mLastSpecialAnim != 3) 
					{
						mLastSpecialAnim = aRespondValue;
						//New anim3 animation
						PlayNextExpression ("standing3", false);
						PlayNextExpression ("standing1", false);
					}
					else if (aRespondValue == 4 && mLastSpecialAnim != 4) 
					{
						mLastSpecialAnim = aRespondValue;
						//New anim4 animation
						PlayNextExpression ("standing4", false);
						PlayNextExpression ("standing1", false);
					}
					else 
					{
						PlayNextExpression("standing1", false);
					}
							
					// Refreshes the skate flag once per idle cycle; the prefix takes effect at the
					// next SetExpression.
					SetShouldSkate(ShouldSkateForNextService());
				}
			}
			else if(mCharRole == SCCharacterRole.Gardener)
			{
				if(mCurrentExprssion == "stand_1" && mAskedExpressions.Count == 0)
				{
					// Same 1–4 scheme as the waiter, using the stand_ poses.
					int aRespondValue = Random.Range(0, 4) + 1;
					if(aRespondValue == 2 && mLastSpecialAnim != 2)
					{
						mLastSpecialAnim = aRespondValue;
						//New stand_2 animation
						PlayNextExpression("stand_2", false);
						PlayNextExpression("stand_1", false);
					}
					else if(aRespondValue == 3 && mLastSpecialAnim != 3)
					{
						mLastSpecialAnim = aRespondValue;
						//New stand_3 animation
						PlayNextExpression("stand_3", false);
						PlayNextExpression("stand_1", false);
					}	
					else if(aRespondValue == 4 && mLastSpecialAnim != 4)
					{
						mLastSpecialAnim = aRespondValue;
						//New stand_4 animation
						PlayNextExpression("stand_4", false);
						PlayNextExpression("stand_1", false);
					}
					else
					{
						PlayNextExpression("stand_1", false);
					}
				}
			}
			else if(mCharRole == SCCharacterRole.Chef)
			{
				// Chef idles only while its associated appliance is not cooking.
				if (!SCRestaurentManager.Instance.IsAssociatedApplianceCooking(this)) 
				{
					SCChefState aState = (SCChefState)GetStateMachine().GetCurrentState ();
					if(mCurrentExprssion == "idle0" && mAskedExpressions.Count == 0)
					{
						// Entity 6018 proceeds only while its chef state is idle; any other chef
						// proceeds whatever its state.
						if(GetGameEntityRef().GetEntityID() != 6018 || ((null != aState) && (aState.GetPresentState() == SCChefStateTypes.eSCChefStateIdle)))
						{
							int aRespondValue = Random.Range(0, 3) + 1;
							if(GetGameEntityRef().GetEntityID() == 6018)
							{
								// Entity 6018 rolls 0 to 7 instead of 1 to 3, so 0 and 4–7 can
								// only reach the last branch below.
								aRespondValue = Random.Range(0, 8);
							}

							// This test is separate from the chain that follows. A roll of 1 can
							// queue idle1, idle1, idle0 here and then, when the state is idle,
							// reach the final else-if and queue one more idle0.
							if(aRespondValue == 1 && mLastSpecialAnim != 1 && HasExpression("idle1"))
							{
								mLastSpecialAnim = aRespondValue;
								PlayNextExpression("idle1", false);
								PlayNextExpression("idle1", false);
								PlayNextExpression("idle0", false);
							}

							if(aRespondValue == 2 && mLastSpecialAnim != 2 && HasExpression("idle2"))
							{
								mLastSpecialAnim = aRespondValue;
								PlayNextExpression("idle2", false);
								PlayNextExpression("idle2", false);
								PlayNextExpression("idle0", false);
							}
							//Spacial condition for VilVil
							else if(GetGameEntityRef().GetEntityID() == 6018 && aRespondValue == 3 && mLastSpecialAnim != 3 && null != SCUserInterfaceManager.Instance().GetGameScene() && SCUserInterfaceManager.Instance().GetGameScene().IsGameLoadingCompleted())
							{
								mLastSpecialAnim = aRespondValue;

								// The list is copied before removal. Only the first appliance with
								// entity ID 1019 is removed, and the loop breaks at once, so no
								// index is visited after the shift.
								List<SCGameObject> aObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeAppliance, 1);
								for (int i = 0; i < aObjects.Count; i++) 
								{
									if (aObjects [i].GetGameEntityRef ().GetEntityID () == 1019) 
									{
										aObjects.RemoveAt (i);
										break;
									}
								}
								if (aObjects.Count > 0) 
								{									
									int aIndex = Random.Range (0, aObjects.Count);
									SCGameObject gameObject = aObjects [aIndex];
									CPoint aTilePos = gameObject.GetTilePosition ();
									SCUtilityItem aEntity = (SCUtilityItem)gameObject.GetGameEntityRef (); 
									if (aEntity.GetEntityType () == SCGameEntityTypes.eSCGameEntityTypeAppliance) {
										// The move target is one tile diagonally from the chosen
										// appliance's position.
										aTilePos.x += 1;
										aTilePos.y += 1;
									}

									Dictionary<string, object> aParams = new Dictionary<string, object> ();
									aParams.Add ("TileToMove", aTilePos);
									// Sent from this object to itself after a short delay; the
									// state machine performs the move using the TileToMove
									// parameter.
									SCMessageDispatcher.Instance ().DispatchMessage (SCMessagesID.eSCMessageChefMoveToPlace, mObjectID, mObjectID, 0.001f, aParams,false);
								}
							}
							else if((null != aState) && ((aState.GetPresentState() == SCChefStateTypes.eSCChefStateIdle)))
							{
								mLastSpecialAnim = aRespondValue;
								PlayNextExpression("idle0", false);
							}	
						}
					}
				}
			}
			else if(mCharRole == SCCharacterRole.Cleaner)
			{
				// Idle variations are allowed when there is no state machine or no current state,
				// or when the cleaner state is idle.
				bool aShouldPlayIdleAnimation = true;
				if (GetStateMachine () != null) 
				{
					SCCleanerState aState = (SCCleanerState)GetStateMachine ().GetCurrentState ();
					if (null != aState) 
					{
						aShouldPlayIdleAnimation = (aState.GetPresentState () == SCCleanerStateTypes.eSCCleanerStateIdle);
					}
				}

				if(mCurrentExprssion == "stand_2" && mAskedExpressions.Count == 0 && aShouldPlayIdleAnimation)
				{
					// Rolls 0 to 9: 1 moves to an appliance or storage, 6 moves to a subtype-3
					// appliance, 3 cleans and 5 plays stand_1. Any other roll queues nothing, so
					// stand_2 keeps looping and the next frame rolls again.
					int aRespondValue = Random.Range(0, 10);
					if(aRespondValue==1 && mLastSpecialAnim != 1)//move to 1
					{
						mLastSpecialAnim = aRespondValue;

						List<SCGameObject> aObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeAppliance, 1);

						List<SCGameObject> aStorages = SCGameObjectManager.Instance.GetGameObjectsOfEntityType(SCGameEntityTypes.eSCGameEntityTypeStorage);
						aObjects.AddRange (aStorages);
						if (aObjects.Count > 0) 
						{									
							int aIndex = Random.Range (0, aObjects.Count);
							SCGameObject gameObject = aObjects [aIndex];
							CPoint aTilePos = gameObject.GetTilePosition ();
							SCUtilityItem aEntity = (SCUtilityItem)gameObject.GetGameEntityRef (); 
							CSize aSize = aEntity.GetDimension ();
							if (aEntity.GetEntityType () == SCGameEntityTypes.eSCGameEntityTypeAppliance) 
							{
								// Appliances offer three side offsets, or only the first two when
								// a line cook is assigned. For a tile at (10,5) with size 2x3,
								// case 0 gives (11,6), case 1 gives (7,6) and case 2 gives (11,1).
								int aYVal = 3;
								SCCookingStationObject aAppliance = ((SCCookingStationObject)gameObject);
								if (aAppliance.GetAssociatedLineCook () != null) 
								{
									aYVal = 2;
								}

								switch(Random.Range(0, aYVal))
								{
								case 0:
									aTilePos.x += 1;
									aTilePos.y += 1;
									break;

								case 1:
									aTilePos.x -= aSize.width + 1;
									aTilePos.y += 1;
									break;

								case 2:
									aTilePos.x += 1;
									aTilePos.y -= aSize.height + 1;
									break;
								default:
									break;
								}
							} else {
								// Storage offers two offsets. For a tile at (10,5) with size 2x3,
								// case 0 gives (7,7) and case 1 gives (12,1).
								int aYVal = 2;
								switch(Random.Range(0, aYVal))
								{
								case 0:
									aTilePos.x -= aSize.width + 1;
									aTilePos.y += 2;
									break;

								case 1:
									aTilePos.x += 2;
									aTilePos.y -= aSize.height + 1;
									break;
								default:
									break;
								}
							}

							Dictionary<string, object> aParams = new Dictionary<string, object> ();
							aParams.Add ("TileToMove", aTilePos);
							SCMessageDispatcher.Instance ().DispatchMessage (SCMessagesID.eSCMessageCleanerMoveToPlace, mObjectID, mObjectID, 0.01f, aParams,false);
						}
					}

					if(aRespondValue == 6 && mLastSpecialAnim != 6)
					{ 
						// Only the first subtype-3 appliance is considered, and only while it is
						// in object state Three.
						List<SCGameObject> aObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeAppliance, 3);
						if(aObjects.Count>0){
							SCCookingStationObject aObj = (SCCookingStationObject)aObjects [0];
							if (aObj.GetObjectState () == SCGameObjectStates.eSCGameObjectStateThree) {
								CPoint aTilePos = aObj.GetTilePosition ();
								SCUtilityItem aEntity = (SCUtilityItem)aObj.GetGameEntityRef (); 
								CSize aSize = aEntity.GetDimension ();
								aTilePos.x += 2;
								// Integer division: a height of 3 moves the target up by 1 tile.
								aTilePos.y -= (aSize.height / 2);

								Dictionary<string, object> aParams = new Dictionary<string, object> ();
								aParams.Add ("TileToMove", aTilePos);
								// StationID is sent as an int, while the line cook's Storage_ID
								// below is a uint; receivers must unbox the matching type.
								aParams.Add ("StationID", (int)aObj.GetObjectID ());
								SCMessageDispatcher.Instance ().DispatchMessage (SCMessagesID.eSCMessageCleanerMoveToPlace, mObjectID, mObjectID, 0.01f, aParams,false);
							}
						}
					}
					else if(aRespondValue == 3 && mLastSpecialAnim != 3)//move to 3
					{
						mLastSpecialAnim = aRespondValue;
						
						SCCharacterEntity aEntity = (SCCharacterEntity)GetGameEntityRef();
						// Queues "clean" one more time than the entity's idle play count; a count
						// of 2 queues three cleans before returning to stand_2.
						for(int i = 0, aPlayTill = (aEntity.GetIdleAnimPlayCount()+1); i < aPlayTill; ++i)
						{
							PlayNextExpression("clean", false);
						}

						PlayNextExpression("stand_2", false);
					}
					else if(aRespondValue == 5 && mLastSpecialAnim != 5)//move to 5
					{
						mLastSpecialAnim = aRespondValue;
						PlayNextExpression("stand_1", false);
						PlayNextExpression("stand_2", false);
					}
				}
			}
			else if(mCharRole == SCCharacterRole.LineCook)
			{
				if(mCurrentExprssion == "idle0" && mAskedExpressions.Count == 0)
				{
					// Rolls 0 to 9; only 1 (storage trip) and 3 (plate wipe) do anything.
					int aRespondValue = Random.Range(0, 10);
					if(aRespondValue == 1 && mLastSpecialAnim != 1)//Move to storage
					{
						mLastSpecialAnim = aRespondValue;
						SCCharacterEntity aEntity = (SCCharacterEntity)GetGameEntityRef();

						// The trip happens only when the free station is both available and
						// cooking. That station is recorded in mTableID so that a later plate wipe
						// can check it.
						uint aTableId = SCRestaurentManager.Instance.GetFreeApplianceForLineCook(GetObjectID());
						SCCookingStationObject aStation =  (SCCookingStationObject) SCGameObjectManager.Instance.GetGameObjectFromId(aTableId);
						if(null != aStation)
						{
							if(aStation.IsAvailableForCooking() && aStation.IsCooking())
							{
								mTableID = aStation.GetObjectID(); 
								List<SCGameObject> aObjects = new List<SCGameObject>();
								// Subtype 1 cooks go to storage subtype 3 and subtype 2 cooks to
								// storage subtype 2. Any other subtype keeps the empty list and
								// dispatches nothing.
								if(aEntity.GetEntitySubType() == 1)
								{
									aObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeStorage, 3);
								}
								else if(aEntity.GetEntitySubType() == 2)
								{
									aObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeStorage, 2);
								}

								if (aObjects.Count > 0) 
								{									
									int aIndex = Random.Range (0, aObjects.Count);
									SCGameObject gameObject = aObjects [aIndex];

									CPoint aTilePos = gameObject.GetTilePosition ();
									// The target is one tile diagonally from the chosen storage's
									// position.
									aTilePos.x += 1;
									aTilePos.y += 1;

									Dictionary<string, object> aParams = new Dictionary<string, object> ();
									aParams.Add ("TileToMove", aTilePos);
									aParams.Add ("Storage_ID", gameObject.GetObjectID ());
									SCMessageDispatcher.Instance ().DispatchMessage (SCMessagesID.eSCMessageLineCookMoveToStorage, mObjectID, mObjectID, 0.01f, aParams,false);
								}
							}
						}
					}
					else if(aRespondValue == 3 && mLastSpecialAnim != 3)//Plate wipe only if cooking
					{
						mLastSpecialAnim = aRespondValue;
						SCCharacterEntity aEntity = (SCCharacterEntity)GetGameEntityRef();
						if(aEntity.GetEntitySubType() == 1)
						{
							PlayNextExpression("idle0", false);
							// Clearing the table ID means the next plate wipe needs another
							// storage trip to record a cooking station.
							SetTableID(0);
						}
						else if(aEntity.GetEntitySubType() == 2)
						{
							if(mTableID > 0)
							{
								SCCookingStationObject aAppl = (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId(mTableID);
								if(null != aAppl && aAppl.IsCooking())
								{
									PlayNextExpression("plate_wipe", false);
									PlayNextExpression("plate_wipe", false);
								}
							}

							PlayNextExpression("idle0", false);
							SetTableID(0);
						}
					}
				}
			}
			else if(mCharRole == SCCharacterRole.DeliveryBoy)
			{
				// The delivery state is cast straight from the current state.
				SCDeliveryGuyState aState = (SCDeliveryGuyState)GetStateMachine().GetCurrentState ();
				int aOrderNowState = SCUserDetailsManager.Instance.GetOrderNowState ();
				bool aShouldChangeImage = false;
				string aFromImage = string.Empty;
				string aToImage = string.Empty;
				// Order-now state 3 requests a swap from bike_carrier to the _full image with the
				// change flag set. Any other state builds the reverse pair but leaves the flag
				// false.
				if (aOrderNowState == 3) 
				{
					aShouldChangeImage = true;
					aFromImage = "bike_carrier";
					aToImage = "assets/images/character/male/deliveryboy/001/bike_carrier_full.png";
				}
				else
				{
					aFromImage = "bike_carrier_full";
					aToImage = "assets/images/character/male/deliveryboy/001/bike_carrier.png";
				}
				// Idles only while waving in the Wait state with nothing queued.
				if(mCurrentExprssion == "wave" && mAskedExpressions.Count == 0 && null != aState && aState.GetPresentState() == SCDeliveryGuyStateTypes.eSCDeliveryGuyStateWait)
				{
					bool shouldShowAllOrderGuyAnimation = SCGameVariablesConfigManager.Instance ().ShouldShowAllOrderGuyAnimation ();
					if (shouldShowAllOrderGuyAnimation)
					{
						// With the config flag on, every clip is queued once in sequence, ending
						// back on wave.
						PlayNextExpressionWithImageChanges ("bubble_start", aFromImage, aToImage, aShouldChangeImage);
						PlayNextExpressionWithImageChanges ("bubble_loop1", aFromImage, aToImage, aShouldChangeImage);
						PlayNextExpressionWithImageChanges ("bubble_loop2", aFromImage, aToImage, aShouldChangeImage);
						PlayNextExpressionWithImageChanges ("bubble_end", aFromImage, aToImage, aShouldChangeImage);
						PlayNextExpressionWithImageChanges ("music_start", aFromImage, aToImage, aShouldChangeImage);
						PlayNextExpressionWithImageChanges ("music_loop", aFromImage, aToImage, aShouldChangeImage); 
						PlayNextExpressionWithImageChanges ("music_end", aFromImage, aToImage, aShouldChangeImage);
						PlayNextExpressionWithImageChanges ("sleep_start", aFromImage, aToImage, aShouldChangeImage);
						PlayNextExpressionWithImageChanges ("sleep_loop", aFromImage, aToImage, aShouldChangeImage);
						PlayNextExpressionWithImageChanges ("sleep_out", aFromImage, aToImage, aShouldChangeImage); 
						PlayNextExpressionWithImageChanges ("sleep_end", aFromImage, aToImage, aShouldChangeImage);
						PlayNextExpressionWithImageChanges ("wave", aFromImage, aToImage, aShouldChangeImage);
					}
					else if (!SCTutorialManager.Instance ().GetTutorialHandler ().IsOrderNowTutorialComplete ()) 
					{
						// Until the order-now tutorial is complete, wave1 is queued 50 times
						// before returning to wave.
						for (int i = 0; i < 50; i++) 
						{
							PlayNextExpressionWithImageChanges ("wave1", aFromImage, aToImage, aShouldChangeImage);
						}

						PlayNextExpressionWithImageChanges ("wave", aFromImage, aToImage, aShouldChangeImage);
					}
					else
					{
						// Rolls 1 to 3: 1 plays bubble then music, and 2 plays music then bubble.
						// The final else takes 3 and also any repeat of 1 or 2, so sleep has no
						// repeat guard.
						int aRespondValue = Random.Range(0, 3) + 1;
						if(aRespondValue == 1 && mLastSpecialAnim != 1)
						{
							mLastSpecialAnim = aRespondValue;
							PlayNextExpressionWithImageChanges("bubble_start", aFromImage, aToImage, aShouldChangeImage);
							// Every iteration queues bubble_loop1. Non-zero multiples of 30 add
							// bubble_loop2, and non-zero multiples of 50 add end, wave1 and start;
							// at i = 150 both apply. Over 900 iterations that is 900 + 29 + 17×3 =
							// 980 entries.
							for(int i = 0; i < BUBBLE_LOOP_COUNT; i++)
							{
								PlayNextExpressionWithImageChanges("bubble_loop1", aFromImage, aToImage, aShouldChangeImage);
								if(i != 0 && i%30 == 0)
								{
									PlayNextExpressionWithImageChanges("bubble_loop2", aFromImage, aToImage, aShouldChangeImage);
								}

								if(i != 0 && i%50 == 0)
								{
									PlayNextExpressionWithImageChanges("bubble_end", aFromImage, aToImage, aShouldChangeImage);
									PlayNextExpressionWithImageChanges("wave1", aFromImage, aToImage, aShouldChangeImage);
									PlayNextExpressionWithImageChanges("bubble_start", aFromImage, aToImage, aShouldChangeImage);
								}
							}

							PlayNextExpressionWithImageChanges("bubble_end", aFromImage, aToImage, aShouldChangeImage);
							PlayNextExpressionWithImageChanges("music_start", aFromImage, aToImage, aShouldChangeImage);
							// Every iteration queues music_loop, and non-zero multiples of 50 add
							// end, wave1 and start: 900 + 17×3 = 951 entries.
							for(int i = 0; i < MUSIC_LOOP_COUNT; i++)
							{
								PlayNextExpressionWithImageChanges("music_loop", aFromImage, aToImage, aShouldChangeImage);
								if(i != 0 && i%50 == 0)
								{
									PlayNextExpressionWithImageChanges("music_end", aFromImage, aToImage, aShouldChangeImage);
									PlayNextExpressionWithImageChanges("wave1", aFromImage, aToImage, aShouldChangeImage);
									PlayNextExpressionWithImageChanges("music_start", aFromImage, aToImage, aShouldChangeImage);
								}
							}

							PlayNextExpressionWithImageChanges("music_end", aFromImage, aToImage, aShouldChangeImage);
							PlayNextExpressionWithImageChanges("wave", aFromImage, aToImage, aShouldChangeImage);
						}
						else if(aRespondValue == 2 && mLastSpecialAnim != 2)
						{
							mLastSpecialAnim = aRespondValue;
							PlayNextExpressionWithImageChanges("music_start", aFromImage, aToImage, aShouldChangeImage);
							for(int i = 0; i < MUSIC_LOOP_COUNT; i++)
							{
								PlayNextExpressionWithImageChanges("music_loop", aFromImage, aToImage, aShouldChangeImage);
								if(i != 0 && i%50 == 0)
								{
									PlayNextExpressionWithImageChanges("music_end", aFromImage, aToImage, aShouldChangeImage);
									PlayNextExpressionWithImageChanges("wave1", aFromImage, aToImage, aShouldChangeImage);
									PlayNextExpressionWithImageChanges("music_start", aFromImage, aToImage, aShouldChangeImage);
								}
							}

							PlayNextExpressionWithImageChanges("music_end", aFromImage, aToImage, aShouldChangeImage);
							PlayNextExpressionWithImageChanges("bubble_start", aFromImage, aToImage, aShouldChangeImage);
							for(int i = 0; i < BUBBLE_LOOP_COUNT; i++)
							{
								PlayNextExpressionWithImageChanges("bubble_loop1", aFromImage, aToImage, aShouldChangeImage);
								if(i != 0 && i%30 == 0)
								{
									PlayNextExpressionWithImageChanges("bubble_loop2", aFromImage, aToImage, aShouldChangeImage);
								}

								if(i != 0 && i%50 == 0)
								{
									PlayNextExpressionWithImageChanges("bubble_end", aFromImage, aToImage, aShouldChangeImage);
									PlayNextExpressionWithImageChanges("wave1", aFromImage, aToImage, aShouldChangeImage);
									PlayNextExpressionWithImageChanges("bubble_start", aFromImage, aToImage, aShouldChangeImage);
								}
							}

							PlayNextExpressionWithImageChanges("bubble_end", aFromImage, aToImage, aShouldChangeImage);
							PlayNextExpressionWithImageChanges("wave", aFromImage, aToImage, aShouldChangeImage);
						}
						else 
						{
							mLastSpecialAnim = aRespondValue;
							PlayNextExpressionWithImageChanges("sleep_start", aFromImage, aToImage, aShouldChangeImage);
							// Queues 4500 sleep_loop entries between sleep_start and the closing
							// sleep_out, sleep_end and wave.
							for(int i = 0; i < SLEEP_LOOP_COUNT; i++)
							{
								PlayNextExpressionWithImageChanges("sleep_loop", aFromImage, aToImage, aShouldChangeImage);
							}

							PlayNextExpressionWithImageChanges("sleep_out", aFromImage, aToImage, aShouldChangeImage);
							PlayNextExpressionWithImageChanges("sleep_end", aFromImage, aToImage, aShouldChangeImage);
							PlayNextExpressionWithImageChanges("wave", aFromImage, aToImage, aShouldChangeImage);
						}
					}
				}
			}
			else if(mCharRole == SCCharacterRole.Caterer)
			{
				if(mCurrentExprssion == "idle0" && mAskedExpressions.Count == 0)
				{
					// Yields 1 to 4. Rolls 2 and 4 both queue idle0 twice and 3 queues wave then
					// idle0. A roll of 1 or a repeat queues a single idle0.
					int aRespondValue = Random.Range(0, 4) + 1;
					if(aRespondValue == 2 && mLastSpecialAnim != 2)
					{
						mLastSpecialAnim = aRespondValue;
						PlayNextExpression("idle0", false);
						PlayNextExpression("idle0", false);
					}
					else if(aRespondValue == 3 && mLastSpecialAnim != 3)
					{
						mLastSpecialAnim = aRespondValue;
						PlayNextExpression("wave", false);
						PlayNextExpression("idle0", false);
					}	
					else if(aRespondValue == 4 && mLastSpecialAnim != 4)
					{
						mLastSpecialAnim = aRespondValue;
						PlayNextExpression("idle0", false);
						PlayNextExpression("idle0", false);
					}
					else 
					{
						PlayNextExpression("idle0", false);
					}
				}
			}
		}

		/// <summary>
		/// Wraps the expression in an info object with mShoulClear set and one from-to image pair,
		/// then queues it like any other entry.
		/// </summary>
		public void PlayNextExpressionWithImageChanges(string inExpression, string inFromImage, string inToImage, bool shouldChangeImage = true, bool shouldDiscardOthers = false)
		{
			SCExpressionChangeInfo aExpChangeInfo = new SCExpressionChangeInfo ();
			aExpChangeInfo.mNextExpression = inExpression;
			aExpChangeInfo.mShoulClear = true;
			aExpChangeInfo.mImageChanges.Add(inFromImage, inToImage);
			PlayNextExpression (aExpChangeInfo, shouldDiscardOthers);
		}

		/// <summary>
		/// Queues a plain expression with mShoulClear off.
		/// </summary>
		public void PlayNextExpression(string inExpression, bool shouldDiscardOthers = false)
		{
			SCExpressionChangeInfo aExpChangeInfo = new SCExpressionChangeInfo ();
			aExpChangeInfo.mNextExpression = inExpression;
			aExpChangeInfo.mShoulClear = false;
			PlayNextExpression (aExpChangeInfo, shouldDiscardOthers);
		}

		/// <summary>
		/// Core enqueue. If the list was empty, looping is switched off for this character in the
		/// loader, so the clip currently holding the pose is no longer set to loop. That check
		/// happens before any discard, and shouldDiscardOthers leaves the new entry as the only
		/// one.
		/// </summary>
		public void PlayNextExpression(SCExpressionChangeInfo inExpression, bool shouldDiscardOthers = false)
		{
			if (mAskedExpressions.Count == 0) 
			{
				SCUnityCharacterLoader.Instance.SetLoop ((int)GetObjectID(), false);
			}

			if(shouldDiscardOthers)
			{
				mAskedExpressions.Clear();
			}
				
			mAskedExpressions.Add(inExpression);
		}

		/// <summary>
		/// Loader completion callback. It ignores completions from any element other than the one
		/// the loader holds for this ID. The end selector runs first; then the head entry is played
		/// and removed, and the count is checked again so RemoveAt never runs on an empty list.
		/// </summary>
		public void CurrentExpressionDidEnd(UnityEngine.Object inObject)
		{
			CRenderElement aEle = (CRenderElement)inObject;
			CRenderElement aEleToUse = SCUnityCharacterLoader.Instance.GetCharacterElement((int)GetObjectID());
			if(aEle == aEleToUse)
			{
				if (mExpressionEndSelector != null) 
				{
					mExpressionEndSelector(this);
				}

				if(mAskedExpressions.Count > 0)
				{
					SetExpression(mAskedExpressions[0].mNextExpression);
					if(mAskedExpressions.Count > 0)
					{
						mAskedExpressions.RemoveAt(0);
					}
				}
			}
		}

		/// <summary>
		/// Same advance without the element check; SetExpression passes this overload as the
		/// per-animation end callback for clips that should not loop.
		/// </summary>
		public void CurrentExpressionDidEnd()
		{
			if (mExpressionEndSelector != null) 
			{
				mExpressionEndSelector(this);
			}

			if(mAskedExpressions.Count > 0)
			{
				SetExpression(mAskedExpressions[0].mNextExpression);
				if(mAskedExpressions.Count > 0)
				{
					mAskedExpressions.RemoveAt(0);
				}
			}
		}

		/// <summary>
		/// Replaces whatever is queued and plays the expression at once.
		/// </summary>
		public void SetCurrentExpression(string inExpression)
		{
			SCExpressionChangeInfo aExp = new SCExpressionChangeInfo ();
			aExp.mNextExpression = inExpression;
			aExp.mShoulClear = false;
			SetCurrentExpression (aExp);
		}

		public void SetCurrentExpression(SCExpressionChangeInfo inExp)
		{
			// Clearing first makes SetExpression see an empty list, so the new expression loops.
			mAskedExpressions.Clear();
			SetExpression(inExp.mNextExpression);
		}

		/// <summary>
		/// Reports whether the entity's animation config has the name; false when there is no
		/// entity.
		/// </summary>
		public bool HasExpression(string inExpression)
		{
			bool aHasExpression = false;
			SCCharacterEntity aEntity = (SCCharacterEntity) GetGameEntityRef();
			if (null != aEntity)
			{
				Dictionary<string, string> aConfigData = aEntity.GetAnimationInfo();
				if (aConfigData.ContainsKey(inExpression))
				{
					aHasExpression = true;
				}
			}
			return aHasExpression;
		}

		/// <summary>
		/// Alpha and visibility are applied to the root element only when there is no tagged child
		/// or that child sits directly under the root; a more deeply nested child leaves everything
		/// unchanged.
		/// </summary>
		public override void EnabledObjectWithAlpha(bool inActiveState, bool inIsVisible = true, float inAlphaValue = 1.0f)
		{
			CRenderElement aEle = GetRenderElementRef();
			CRenderElement aChildEle = aEle.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG);

			if(null == aChildEle || aChildEle.GetParentElement() == aEle)
			{
				aEle.SetAlpha(inAlphaValue);
				aEle.SetIsVisible(inIsVisible);
			}
		}
		#endregion

		#region Animation

		/// <summary>
		/// Returns the longest duration, in seconds, among the segmented animations on the loader's
		/// element for this ID; 48 frames at 24 fps gives 2.0. Other animation types are skipped,
		/// and the result is 0 when there is no element.
		/// </summary>
		public float GetTotalTimeForCurrentExpression()
		{
			float aTotalTime = 0.0f;
			CRenderElement aRenderElement = SCUnityCharacterLoader.Instance.GetCharacterElement((int)GetObjectID());
			if (null != aRenderElement) 
			{
				List<CAnimation> aAnimations = aRenderElement.Animations ();
				for (int i = 0; i < aAnimations.Count; i++) 
				{
					CSegmentedAnimation aAnim = aAnimations [i] as CSegmentedAnimation;
					if (aAnim != null)
					{
						//In seconds
						float aValue = (float)aAnim.GetFrameCount() / (float)aAnim.GetFrameRate();
						if (aValue > aTotalTime) 
						{
							aTotalTime = aValue;
						}
					}
				}
			}

			return aTotalTime;
		}

		/// <summary>
		/// Replaces any previous selector; passing null stops the callback.
		/// </summary>
		public virtual void SetExpressionDidEndSelector(CSelectorWithParam inEndSelector)
		{
			mExpressionEndSelector = inEndSelector;
		}
		#endregion

		#region Custom

		/// <summary>
		/// 0 means no table; the plate-wipe branch tests for a value above 0.
		/// </summary>
		public void SetTableID(uint inTableID)
		{
			mTableID = inTableID;
		}

		public uint GetTableID()
		{
			return mTableID;
		}

		public void SetChairID(uint inChairID)
		{
			mChairID = inChairID;
		}

		public uint GetChairID()
		{
			return mChairID;
		}

		public bool IsFlipped()
		{
			return mIsFlipped;
		}

		public void SetFlipped(bool inVal)
		{
			mIsFlipped = inVal;
		}

		/// <summary>
		/// Not range-checked here; the expression methods clamp the index at use.
		/// </summary>
		public void SetOutfitSetID(int inId)
		{
			mOutfitSetID = inId;
		}

		public int GetOutfitSetID()
		{
			return mOutfitSetID;
		}
			
		public string GetCurrentExpression()
		{
			return mCurrentExprssion;
		}

		/// <summary>
		/// True while queued expressions remain; the list is empty once the last entry has started
		/// playing.
		/// </summary>
		public bool HasMoreExpressionToPlay()
		{
			return (mAskedExpressions.Count > 0);
		}

		public bool IsWaitingForFood()
		{
			return mWaiting;
		}

		public void SetWaitingForFood(bool inVal)
		{
			mWaiting = inVal;
		}

		public bool IsSkating()
		{
			return mShouldSkate;
		}

		/// <summary>
		/// Takes effect at the next SetExpression or initialization; it does not restart the clip
		/// that is playing.
		/// </summary>
		public void SetShouldSkate(bool inVal)
		{
			mShouldSkate = inVal;
		}

		public bool ShouldSkateForNextService()
		{
			return mShouldSkateForNextService;
		}

		public void SetShouldSkateForNextService(bool inVal) 
		{
			mShouldSkateForNextService = inVal;
		}
		#endregion
	}
}

using System.Collections.Generic;
using UnityEngine;

namespace StarChef
{
	public class SCChefState : SCState
	{
		/// <summary>
		/// ID of the chef's game object; every method looks the chef up through SCGameObjectManager
		/// with it, and it is also passed to the message dispatcher. The default constructor leaves
		/// it at 0.
		/// </summary>
		protected uint mChefID;

		/// <summary>
		/// ID of the cooking station the chef works at. Every position this class computes is taken
		/// from that station's frame, tile position or Spine skeleton.
		/// </summary>
		protected uint mStationID;

		/// <summary>
		/// Current phase of the chef. The guards in OnMessage read it to decide whether a message
		/// is accepted, so it must be updated before a movement starts.
		/// </summary>
		protected SCChefStateTypes mPresentState;

		public SCChefState()
		{
			mPresentState = SCChefStateTypes.eSCChefStateIdle;
		}

		public SCChefState(uint inChefID, uint inStationID)
		{
			mPresentState = SCChefStateTypes.eSCChefStateIdle;
			mChefID = inChefID;
			mStationID = inStationID;
		}

		public SCChefStateTypes GetPresentState()
		{
			return mPresentState;
		}

		public override void Exit()
		{
		}

		/// <summary>
		/// Routes a message in three tiers. The task at the front of mTaskQ gets it first, then
		/// this class's own branches, then the base SCState. A later tier runs only when the
		/// earlier ones return false, so an active task can take a message that would otherwise
		/// start a new walk.
		/// </summary>
		public override bool OnMessage(SCMessage inMsg)
		{
			bool handled = false;
			if (mTaskQ.Count > 0)
			{
				handled = mTaskQ[0].HandleMessage(inMsg);
			}
			if (!handled)
			{
				// Wait sends the chef back to its default spot from any phase except Walking. A
				// second Wait arriving mid-walk is therefore left unhandled and falls through to
				// the base class.
				if (inMsg.GetId() == SCMessagesID.eSCMessageChefWait)
				{
					if (mPresentState != SCChefStateTypes.eSCChefStateWalking)
					{
						mPresentState = SCChefStateTypes.eSCChefStateWalking;
						MoveToDefaultPlace();
						handled = true;
					}
				}
				else if (inMsg.GetId() == SCMessagesID.eSCMessageChefCook)
				{
					// Cook and Cutting are accepted only from Idle. A chef who is walking, cooking
					// or inspecting ignores them here.
					if (mPresentState == SCChefStateTypes.eSCChefStateIdle)
					{
						mPresentState = SCChefStateTypes.eSCChefStateWalking;
						MoveToCookingPlace();
						handled = true;
					}
				}
				else if (inMsg.GetId() == SCMessagesID.eSCMessageChefCutting)
				{
					if (mPresentState == SCChefStateTypes.eSCChefStateIdle)
					{
						mPresentState = SCChefStateTypes.eSCChefStateWalking;
						MoveToCuttingPlace();
						handled = true;
					}
				}
				else if (inMsg.GetId() == SCMessagesID.eSCMessageChefMoveToAppliance)
				{
					// The two appliance messages have no state guard: they switch to Walking and
					// start the move even if another walk is in progress.
					mPresentState = SCChefStateTypes.eSCChefStateWalking;
					MoveToApplinacePlace();
					handled = true;
				}
				else if (inMsg.GetId() == SCMessagesID.eSCMessageChefPlaceAtAppliance)
				{
					mPresentState = SCChefStateTypes.eSCChefStateWalking;
					PlaceAtApplinacePlace();
					handled = true;
				}
				else if (inMsg.GetId() == SCMessagesID.eSCMessageChefMoveToPlace && mPresentState != SCChefStateTypes.eSCChefStateWalking)
				{
					mPresentState = SCChefStateTypes.eSCChefStateWalking;
					MoveToApplianceExitPlace(inMsg.GetInfo());
					handled = true;
				}
				else if (inMsg.GetId() == SCMessagesID.eSCMessageChefInspect)
				{
					// Inspect plays a short idle routine and then sends the chef on to the
					// appliance. The chef object here comes from the message's receiver ID, not
					// from mChefID.
					mPresentState = SCChefStateTypes.eSCChefStateInspect;
					SCCharacterObject chefObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId());
					// Range(0, 3) on ints yields 0 to 2, so idleChoice is 1 to 3. A roll of 1 adds
					// idle_normal, 2 adds idle_writing and 3 adds nothing, and idle0 is queued
					// last in every case.
					int idleChoice = UnityEngine.Random.Range(0, 3) + 1;
					chefObject.SetCurrentExpression("idle0");
					if (idleChoice == 1)
					{
						chefObject.PlayNextExpression("idle_normal");
					}
					else if (idleChoice == 2)
					{
						chefObject.PlayNextExpression("idle_writing");
					}
					chefObject.PlayNextExpression("idle0");
					// Self-addressed MoveToAppliance with 10.0 as the last argument. It re-enters
					// OnMessage and runs MoveToApplinacePlace.
					SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageChefMoveToAppliance, mChefID, mChefID, 10.0);
					handled = true;
				}
			}
			if (!handled)
			{
				handled = base.OnMessage(inMsg);
			}
			return handled;
		}

		/// <summary>
		/// Only the character whose entity ID is 6018 is restored. If it was mid-walk or
		/// inspecting, its pending tasks are dropped and it is snapped straight to the default
		/// spot, which also sets the state back to Idle.
		/// </summary>
		public override void RestoreState()
		{
			SCCharacterObject chefObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mChefID);
			if (((SCCharacterEntity)chefObject.GetGameEntityRef()).GetEntityID() == 6018)
			{
				if (GetPresentState() == SCChefStateTypes.eSCChefStateWalking || GetPresentState() == SCChefStateTypes.eSCChefStateInspect)
				{
					// Clears the camera follow only when the camera is tracking this chef's render
					// element, so following another object is left untouched.
					if (SCUserInterfaceManager.Instance().GetGameScene().GetFollowElement() == chefObject.GetRenderElementRef())
					{
						SCUserInterfaceManager.Instance().GetGameScene().SetFollowObjectWithID(0u);
					}
					RemoveTasks();
					PlaceAtDefaultPlace();
				}
			}
		}

		/// <summary>
		/// Walks the chef to the station's chef_position_02 point. The end callback switches to the
		/// cutting pose.
		/// </summary>
		public void MoveToCuttingPlace()
		{
			SCTileMapScene tileMapScene = SCGameObjectManager.Instance.GetTileMapScene();
			SCCookingStationObject stationObject = (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId(mStationID);
			Neuron.CRenderElement stationElement = stationObject.GetRenderElementRef();
			SCCharacterObject chefObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mChefID);
			SCCharacterEntity chefEntity = (SCCharacterEntity)chefObject.GetGameEntityRef();
			Neuron.CPoint targetPos = Neuron.CGeometry.CPointZero;
			Neuron.CRenderElement itemElement = null;
			// Falls back to the station element itself when it has no child tagged as the item
			// element.
			if ((itemElement = stationElement.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG)) == null)
			{
				itemElement = stationElement;
			}
			Neuron.CRect stationFrame = stationElement.GetFrame();
			Neuron.CRenderElement chefElement = chefObject.GetRenderElementRef();
			// The anchor comes from the Spine skeleton two levels under the item's GameObject, and
			// only when that GameObject has more than one child. Otherwise, or when the slot or
			// region attachment is missing, targetPos stays at zero.
			if (itemElement.mParGameObject.transform.childCount > 1)
			{
				GameObject skeletonObject = itemElement.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
				Spine.Unity.SkeletonAnimation skeletonAnimation = skeletonObject.GetComponent<Spine.Unity.SkeletonAnimation>();
				Spine.Slot slot = skeletonAnimation.skeleton.FindSlot("chef_position_02");
				if (slot != null)
				{
					Spine.RegionAttachment regionAttachment;
					if ((regionAttachment = (slot.Attachment as Spine.RegionAttachment)) != null)
					{
						// Converts the slot offset to the station's frame and centres the chef on
						// it. Example: station 200x100, attachment X=20 Y=10, chef width 60 gives
						// x = 100+20-30 = 90 and y = 50-10 = 40.
						float x = stationFrame.size.width * 0.5f + regionAttachment.X;
						targetPos.x = x - chefElement.GetFrame().size.width * 0.5f;
						targetPos.y = stationFrame.size.height * 0.5f - regionAttachment.Y;
					}
				}
			}
			float speed = chefEntity.GetMoveSpeed();
			// An entity speed of exactly 0 would divide by zero below, so the customer walk speed
			// is used instead.
			if (speed == 0f)
			{
				speed = SCDefaults.SC_CUSTOMER_WALK_SPEED;
			}
			chefObject.SetCurrentExpression("walk");
			chefElement.GetParentElement().Sort();
			Neuron.CPoint scaleValue = chefElement.GetScaleValue();
			// Facing is set from the horizontal direction. A target to the left gives a positive x
			// scale, a target to the right a negated one, and an equal x keeps the current scale.
			if (targetPos.x < chefElement.GetFrame().origin.x)
			{
				chefElement.SetScaleValue(Neuron.CGeometry.CPointMake(Mathf.Abs(scaleValue.x), Mathf.Abs(scaleValue.y)));
			}
			else if (targetPos.x > chefElement.GetFrame().origin.x)
			{
				chefElement.SetScaleValue(Neuron.CGeometry.CPointMake(0f - Mathf.Abs(scaleValue.x), Mathf.Abs(scaleValue.y)));
			}
			// Duration is distance over speed. For example, 100 units at speed 50 gives an
			// animation length of 2.
			float inDuration = Neuron.CGeometry.CDistanceBetweenPoints(chefElement.GetFrame().origin, targetPos) / speed;
			Neuron.CMoveAnimation moveAnimation = new Neuron.CMoveAnimation();
			moveAnimation.Init(inDuration, targetPos);
			moveAnimation.SetAnimationDidEndSelector(ReachedToCuttingPlace);
			chefElement.AddAnimation(moveAnimation);
		}

		/// <summary>
		/// Called when the cutting walk ends. It sets the Cutting state and a plain 1,1 scale, then
		/// dispatches ChefWait with 25.0, whose Wait branch later walks the chef back.
		/// </summary>
		public void ReachedToCuttingPlace(object inObj)
		{
			mPresentState = SCChefStateTypes.eSCChefStateCutting;
			SCCharacterObject chefObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mChefID);
			chefObject.SetCurrentExpression("cutting");
			Neuron.CRenderElement chefElement = chefObject.GetRenderElementRef();
			chefElement.SetScaleValue(new Neuron.CPoint(1f, 1f));
			SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageChefWait, mStationID, mChefID, 25.0);
		}

		/// <summary>
		/// Same walk as MoveToCuttingPlace, but to chef_position_01. It also keeps the chef's item
		/// animation running during the move.
		/// </summary>
		public void MoveToCookingPlace()
		{
			SCCookingStationObject stationObject = (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId(mStationID);
			Neuron.CRenderElement stationElement = stationObject.GetRenderElementRef();
			SCCharacterObject chefObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mChefID);
			SCCharacterEntity chefEntity = (SCCharacterEntity)chefObject.GetGameEntityRef();
			Neuron.CPoint targetPos = new Neuron.CPoint(0f, 0f);
			Neuron.CRenderElement itemElement = null;
			if ((itemElement = stationElement.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG)) == null)
			{
				itemElement = stationElement;
			}
			Neuron.CRect stationFrame = stationElement.GetFrame();
			Neuron.CRenderElement chefElement = chefObject.GetRenderElementRef();
			if (itemElement.mParGameObject.transform.childCount > 1)
			{
				GameObject skeletonObject = itemElement.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
				Spine.Unity.SkeletonAnimation skeletonAnimation = skeletonObject.GetComponent<Spine.Unity.SkeletonAnimation>();
				Spine.Slot slot = skeletonAnimation.skeleton.FindSlot("chef_position_01");
				if (slot != null)
				{
					Spine.RegionAttachment regionAttachment;
					if ((regionAttachment = (slot.Attachment as Spine.RegionAttachment)) != null)
					{
						float x = stationFrame.size.width * 0.5f + regionAttachment.X;
						targetPos.x = x - chefElement.GetFrame().size.width * 0.5f;
						targetPos.y = stationFrame.size.height * 0.5f - regionAttachment.Y;
					}
				}
			}
			chefElement.GetParentElement().Sort();
			Neuron.CPoint scaleValue = chefElement.GetScaleValue();
			if (targetPos.x < chefElement.GetFrame().origin.x)
			{
				chefElement.SetScaleValue(Neuron.CGeometry.CPointMake(Mathf.Abs(scaleValue.x), Mathf.Abs(scaleValue.y)));
			}
			else if (targetPos.x > chefElement.GetFrame().origin.x)
			{
				chefElement.SetScaleValue(Neuron.CGeometry.CPointMake(0f - Mathf.Abs(scaleValue.x), Mathf.Abs(scaleValue.y)));
			}
			float speed = chefEntity.GetMoveSpeed();
			if (speed == 0f)
			{
				speed = SCDefaults.SC_CUSTOMER_WALK_SPEED;
			}
			chefObject.SetCurrentExpression("walk");
			float inDuration = Neuron.CGeometry.CDistanceBetweenPoints(chefElement.GetFrame().origin, targetPos) / speed;
			Neuron.CMoveAnimation moveAnimation = new Neuron.CMoveAnimation();
			moveAnimation.Init(inDuration, targetPos);
			moveAnimation.SetAnimationDidEndSelector(ReachedToCookingPlace);
			chefElement.AddAnimation(moveAnimation);
			MakeAlwaysPlayAnim(chefElement);
		}

		/// <summary>
		/// Queues three more cook cycles after the first, then dispatches ChefWait with 10.0 so the
		/// Wait branch returns the chef to the default spot.
		/// </summary>
		public void ReachedToCookingPlace(object inObj)
		{
			mPresentState = SCChefStateTypes.eSCChefStateCooking;
			SCCharacterObject chefObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mChefID);
			chefObject.SetCurrentExpression("cook");
			chefObject.PlayNextExpression("cook");
			chefObject.PlayNextExpression("cook");
			chefObject.PlayNextExpression("cook");
			Neuron.CRenderElement chefElement = chefObject.GetRenderElementRef();
			chefElement.SetScaleValue(new Neuron.CPoint(1f, 1f));
			SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageChefWait, mStationID, mChefID, 10.0);
		}

		/// <summary>
		/// Puts the chef at the default spot instantly, with no animation, by reparenting its
		/// element under the station element. Afterwards targetPos is local to the station, and
		/// RestoreState relies on this.
		/// </summary>
		public void PlaceAtDefaultPlace()
		{
			SCCookingStationObject stationObject = (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId(mStationID);
			SCUtilityItem utilityItem = (SCUtilityItem)stationObject.GetGameEntityRef();
			Neuron.CRenderElement stationElement = stationObject.GetRenderElementRef();
			SCCharacterObject chefObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mChefID);
			SCCharacterEntity chefEntity = (SCCharacterEntity)chefObject.GetGameEntityRef();
			Neuron.CRenderElement chefElement = chefObject.GetRenderElementRef();
			// This lookup has no fallback to the station element, unlike the walk methods.
			Neuron.CRenderElement itemElement = stationElement.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG);
			Neuron.CPoint tilePosition = stationObject.GetTilePosition();
			// The chef's logical tile is one tile down and right of the station's tile. For
			// example, station (10,10) gives chef (11,11).
			tilePosition.x += 1f;
			tilePosition.y += 1f;
			chefObject.SetTilePosition(tilePosition);
			// Retain precedes RemoveFromParent, so the chef element is held across the detach and
			// the re-add under the station.
			chefElement.Retain();
			chefElement.RemoveFromParent();
			chefElement.SetParentElement(null);
			chefElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
			stationElement.AddChild(chefElement);
			Neuron.CPoint targetPos = new Neuron.CPoint(0f, 0f);
			Neuron.CRect stationFrame = stationElement.GetFrame();
			if (itemElement.mParGameObject.transform.childCount > 1)
			{
				GameObject skeletonObject = itemElement.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
				Spine.Unity.SkeletonAnimation skeletonAnimation = skeletonObject.GetComponent<Spine.Unity.SkeletonAnimation>();
				Spine.Slot slot = skeletonAnimation.skeleton.FindSlot("chef_position_01");
				if (slot != null)
				{
					Spine.RegionAttachment regionAttachment;
					if ((regionAttachment = (slot.Attachment as Spine.RegionAttachment)) != null)
					{
						float x = stationFrame.size.width * 0.5f + regionAttachment.X;
						targetPos.x = x - chefElement.GetFrame().size.width * 0.5f;
						targetPos.y = stationFrame.size.height * 0.5f - regionAttachment.Y;
					}
					// Draws the chef one step above the item element so it is not hidden behind
					// the station graphic.
					chefElement.SetZOrder(itemElement.GetZorder() + 1);
					chefElement.SetScaleValue(Neuron.CGeometry.CPointMake(1f * SCDefaults.kTileMapTileScale, 1f * SCDefaults.kTileMapTileScale));
				}
				else
				{
					chefElement.SetScaleValue(Neuron.CGeometry.CPointMake(1f * SCDefaults.kTileMapTileScale, 1f * SCDefaults.kTileMapTileScale));
				}
			}
			chefElement.GetParentElement().Sort();
			Neuron.CPoint scaleValue = chefElement.GetScaleValue();
			if (targetPos.x < chefElement.GetFrame().origin.x)
			{
				chefElement.SetScaleValue(Neuron.CGeometry.CPointMake(Mathf.Abs(scaleValue.x), Mathf.Abs(scaleValue.y)));
			}
			else if (targetPos.x > chefElement.GetFrame().origin.x)
			{
				chefElement.SetScaleValue(Neuron.CGeometry.CPointMake(0f - Mathf.Abs(scaleValue.x), Mathf.Abs(scaleValue.y)));
			}
			// The frame origin is set directly to the station-local anchor. With no anchor found,
			// the chef sits at the station's local origin.
			Neuron.CRect chefFrame = chefElement.GetFrame();
			chefFrame.origin = targetPos;
			chefElement.SetFrame(chefFrame);
			// Finishes through the same callback as the animated walk, so state, expression and
			// scale end up identical either way.
			ReachedToDefaultPlace(null);
		}

		/// <summary>
		/// Animated walk back to chef_position_01 within the chef's current parent. This is the
		/// path the Wait message takes after cooking, cutting or arriving at the appliance.
		/// </summary>
		public void MoveToDefaultPlace()
		{
			SCCookingStationObject stationObject = (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId(mStationID);
			Neuron.CRenderElement stationElement = stationObject.GetRenderElementRef();
			Neuron.CPoint targetPos = new Neuron.CPoint(0f, 0f);
			SCCharacterObject chefObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mChefID);
			SCCharacterEntity chefEntity = (SCCharacterEntity)chefObject.GetGameEntityRef();
			Neuron.CRenderElement itemElement = null;
			if ((itemElement = stationElement.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG)) == null)
			{
				itemElement = stationElement;
			}
			Neuron.CRect stationFrame = stationElement.GetFrame();
			Neuron.CRenderElement chefElement = chefObject.GetRenderElementRef();
			if (itemElement.mParGameObject.transform.childCount > 1)
			{
				GameObject skeletonObject = itemElement.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
				Spine.Unity.SkeletonAnimation skeletonAnimation = skeletonObject.GetComponent<Spine.Unity.SkeletonAnimation>();
				Spine.Slot slot = skeletonAnimation.skeleton.FindSlot("chef_position_01");
				if (slot != null)
				{
					Spine.RegionAttachment regionAttachment;
					if ((regionAttachment = (slot.Attachment as Spine.RegionAttachment)) != null)
					{
						float x = stationFrame.size.width * 0.5f + regionAttachment.X;
						targetPos.x = x - chefElement.GetFrame().size.width * 0.5f;
						targetPos.y = stationFrame.size.height * 0.5f - regionAttachment.Y;
					}
				}
			}
			// The parent is null-checked here, because the chef may have been detached when Wait
			// arrives.
			if (chefElement.GetParentElement() != null)
			{
				chefElement.GetParentElement().Sort();
			}
			Neuron.CPoint scaleValue = chefElement.GetScaleValue();
			if (targetPos.x < chefElement.GetFrame().origin.x)
			{
				chefElement.SetScaleValue(Neuron.CGeometry.CPointMake(Mathf.Abs(scaleValue.x), Mathf.Abs(scaleValue.y)));
			}
			else if (targetPos.x > chefElement.GetFrame().origin.x)
			{
				chefElement.SetScaleValue(Neuron.CGeometry.CPointMake(0f - Mathf.Abs(scaleValue.x), Mathf.Abs(scaleValue.y)));
			}
			float speed = chefEntity.GetMoveSpeed();
			if (speed == 0f)
			{
				speed = SCDefaults.SC_CUSTOMER_WALK_SPEED;
			}
			// Uses the walk_back expression only for targets with a smaller y, and only if the
			// character has that expression. Otherwise it uses walk.
			if (targetPos.y < chefElement.GetFrame().origin.y && chefObject.HasExpression("walk_back"))
			{
				chefObject.SetCurrentExpression("walk_back");
			}
			else
			{
				chefObject.SetCurrentExpression("walk");
			}
			float inDuration = Neuron.CGeometry.CDistanceBetweenPoints(chefElement.GetFrame().origin, targetPos) / speed;
			Neuron.CMoveAnimation moveAnimation = new Neuron.CMoveAnimation();
			moveAnimation.Init(inDuration, targetPos);
			moveAnimation.SetAnimationDidEndSelector(ReachedToDefaultPlace);
			chefElement.AddAnimation(moveAnimation);
			MakeAlwaysPlayAnim(chefElement);
		}

		/// <summary>
		/// End of every return to the default spot, whether animated or instant. It resets the
		/// state to Idle, the pose to idle0 and the scale to 1,1.
		/// </summary>
		public void ReachedToDefaultPlace(object inObj)
		{
			mPresentState = SCChefStateTypes.eSCChefStateIdle;
			SCCharacterObject chefObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mChefID);
			chefObject.SetCurrentExpression("idle0");
			Neuron.CRenderElement chefElement = chefObject.GetRenderElementRef();
			chefElement.SetScaleValue(Neuron.CGeometry.CPointMake(1f, 1f));
			SCCharacterEntity chefEntity = (SCCharacterEntity)chefObject.GetGameEntityRef();
			// A chef whose first associated item has ID 1021 is instead given the tile-map scale
			// with x negated.
			if (chefEntity.GetAssociatedItems().Count > 0 && chefEntity.GetAssociatedItems()[0].mItemID == 1021)
			{
				chefElement.SetScaleValue(Neuron.CGeometry.CPointMake((0f - SCDefaults.kTileMapTileScale) * 1f, 1f * SCDefaults.kTileMapTileScale));
			}
		}

		/// <summary>
		/// Instant counterpart of MoveToApplinacePlace. It converts the target tile to a map
		/// position and subtracts the entity's draw offset so the sprite's anchor lands on the
		/// tile, then finishes through ReachedToAppliancePlace.
		/// </summary>
		public void PlaceAtApplinacePlace()
		{
			SCCookingStationObject stationObject = (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId(mStationID);
			Neuron.CPoint tilePosition = stationObject.GetTilePosition();
			tilePosition.x += 1f;
			tilePosition.y += 1f;
			SCCharacterObject chefObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mChefID);
			SCTileMapScene tileMapScene = SCGameObjectManager.Instance.GetTileMapScene();
			Neuron.CTileMap tileMapInfo = tileMapScene.GetTileMapInfo();
			Neuron.CPoint position = tileMapInfo.PositionForTileCoord(tilePosition);
			SCCharacterEntity chefEntity = (SCCharacterEntity)chefObject.GetGameEntityRef();
			Neuron.CPoint drawOffset = chefEntity.GetDrawOffset(0);
			position.x -= drawOffset.x;
			position.y -= drawOffset.y;
			Neuron.CRenderElement chefElement = chefObject.GetRenderElementRef();
			Neuron.CRect chefFrame = chefElement.GetFrame();
			chefFrame.origin.x = position.x;
			chefFrame.origin.y = position.y;
			chefElement.SetFrame(chefFrame);
			chefObject.SetTilePosition(tilePosition);
			ReachedToAppliancePlace(null);
		}

		/// <summary>
		/// Queues a tile-based SCMoveTask toward the appliance. Its end callback attaches the chef
		/// to the station graphic.
		/// </summary>
		public void MoveToApplinacePlace()
		{
			SCCookingStationObject stationObject = (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId(mStationID);
			Neuron.CPoint tilePosition = stationObject.GetTilePosition();
			tilePosition.x += 1f;
			tilePosition.y += 1f;
			SCCharacterObject chefObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mChefID);
			SCCharacterEntity chefEntity = (SCCharacterEntity)chefObject.GetGameEntityRef();
			if (chefEntity.GetAssociatedItems().Count > 0)
			{
				// First-item overrides of the target tile. For 1021 with station tile (10,10) and
				// dimension 3x2, (11,11) becomes x = 11-4 = 7 and y = 11-(2-4) = 13. For 1026, y
				// drops by 2, giving (11,9).
				if (chefEntity.GetAssociatedItems()[0].mItemID == 1021)
				{
					Neuron.CSize dimension = ((SCTiledGameEntity)stationObject.GetGameEntityRef()).GetDimension();
					tilePosition.x -= dimension.width + 1f;
					tilePosition.y -= dimension.height - 4f;
				}
				else if (chefEntity.GetAssociatedItems()[0].mItemID == 1026)
				{
					tilePosition.y -= 2f;
				}
			}
			float speed = chefEntity.GetMoveSpeed();
			if (speed == 0f)
			{
				speed = SCDefaults.SC_CUSTOMER_WALK_SPEED;
			}
			// The true flag is passed here and for the final walk in ReachedApplianceExitPlace,
			// while the exit step passes false.
			SCMoveTask moveTask = new SCMoveTask(chefObject, tilePosition, speed, true);
			moveTask.SetTaskDidEndSelector(ReachedToAppliancePlace);
			QueueTask(moveTask);
		}

		/// <summary>
		/// Turns the arrived chef into a child of the station graphic. Its world frame is rewritten
		/// as station-local coordinates, and its scale and draw order are chosen by its first
		/// associated item.
		/// </summary>
		public void ReachedToAppliancePlace(object inObj)
		{
			SCCookingStationObject stationObject = (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId(mStationID);
			// Resets the camera follow to ID 0 unconditionally.
			SCUserInterfaceManager.Instance().GetGameScene().SetFollowObjectWithID(0u);
			Neuron.CRenderElement stationElement = stationObject.GetRenderElementRef();
			Neuron.CRenderElement itemElement = stationElement.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG);
			SCCharacterObject chefObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mChefID);
			SCCharacterEntity chefEntity = (SCCharacterEntity)chefObject.GetGameEntityRef();
			Neuron.CRenderElement chefElement = chefObject.GetRenderElementRef();
			chefElement.Retain();
			chefElement.RemoveFromParent();
			chefElement.SetParentElement(null);
			Neuron.CSize imageSize = chefEntity.GetImageSize(0);
			Neuron.CPoint targetPos = Neuron.CGeometry.CPointZero;
			Neuron.CRenderElement innerItemElement = null;
			// Looks for a nested item element inside the item element, falling back to the item
			// element itself.
			if ((innerItemElement = itemElement.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG)) == null)
			{
				innerItemElement = itemElement;
			}
			Neuron.CRect stationFrame = stationElement.GetFrame();
			if (innerItemElement.mParGameObject.transform.childCount > 1)
			{
				GameObject skeletonObject = innerItemElement.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
				Spine.Unity.SkeletonAnimation skeletonAnimation = skeletonObject.GetComponent<Spine.Unity.SkeletonAnimation>();
				Spine.Slot slot = skeletonAnimation.skeleton.FindSlot("chef_position_01");
				if (slot != null)
				{
					Spine.RegionAttachment regionAttachment;
					if ((regionAttachment = (slot.Attachment as Spine.RegionAttachment)) != null)
					{
						float x = stationFrame.size.width * 0.5f + regionAttachment.X;
						targetPos.x = x - chefElement.GetFrame().size.width * 0.5f;
						targetPos.y = stationFrame.size.height * 0.5f - regionAttachment.Y;
					}
				}
			}
			Neuron.CPoint origin = chefElement.GetFrame().origin;
			// Converts to station-local coordinates by subtracting the station origin. For
			// example, chef (500,300) and station (450,260) give (50,40). The size is also reset
			// to the entity's image size.
			Neuron.CPoint localPos = new Neuron.CPoint(origin.x - stationFrame.origin.x, origin.y - stationFrame.origin.y);
			chefElement.SetFrame(Neuron.CGeometry.CRectMake(localPos.x, localPos.y, imageSize.width, imageSize.height));
			// Items 1026, 1027 and 1028 mirror the station's flip. Every other case, including a
			// chef with no items, gets a negated x.
			if (chefEntity.GetAssociatedItems().Count > 0 && (chefEntity.GetAssociatedItems()[0].mItemID == 1026 || chefEntity.GetAssociatedItems()[0].mItemID == 1027 || chefEntity.GetAssociatedItems()[0].mItemID == 1028))
			{
				if (stationObject.GetIsObjectFlipped())
				{
					chefElement.SetScaleValue(Neuron.CGeometry.CPointMake((0f - SCDefaults.kTileMapTileScale) * 1f, 1f * SCDefaults.kTileMapTileScale));
				}
				else
				{
					chefElement.SetScaleValue(Neuron.CGeometry.CPointMake(1f * SCDefaults.kTileMapTileScale, 1f * SCDefaults.kTileMapTileScale));
				}
			}
			else
			{
				chefElement.SetScaleValue(Neuron.CGeometry.CPointMake((0f - SCDefaults.kTileMapTileScale) * 1f, 1f * SCDefaults.kTileMapTileScale));
			}
			chefElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
			// Items 1021 and 1026 are nested under the inner item element at z 5. Others go
			// directly under the station at z 15.
			if (chefEntity.GetAssociatedItems().Count > 0 && (chefEntity.GetAssociatedItems()[0].mItemID == 1021 || chefEntity.GetAssociatedItems()[0].mItemID == 1026))
			{
				chefElement.SetZOrder(5f);
				innerItemElement.AddChild(chefElement);
			}
			else
			{
				chefElement.SetZOrder(15f);
				stationElement.AddChild(chefElement);
			}
			// Idle is set before dispatching Wait, because the Wait branch rejects only Walking.
			// This starts the walk to the default spot.
			mPresentState = SCChefStateTypes.eSCChefStateIdle;
			SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageChefWait, mStationID, mChefID, 0.1);
		}

		/// <summary>
		/// Reverses the station attachment. It moves the chef back onto the map's Objects layer,
		/// derives its tile from its new position, and queues a one-tile step to the right. inInfo
		/// rides along on the task to the next stage.
		/// </summary>
		public void MoveToApplianceExitPlace(Dictionary<string, object> inInfo)
		{
			SCTileMapScene tileMapScene = SCGameObjectManager.Instance.GetTileMapScene();
			Neuron.CTileMap tileMapInfo = tileMapScene.GetTileMapInfo();
			Neuron.CRenderElement tileMapLayerRenderElement = tileMapInfo.GetTileMapLayerRenderElement("Objects");
			SCCharacterObject chefObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mChefID);
			SCGameEntity chefEntity = chefObject.GetGameEntityRef();
			Neuron.CRenderElement chefElement = chefObject.GetRenderElementRef();
			Neuron.CPoint drawOffset = chefEntity.GetDrawOffset(0);
			Neuron.CRenderElement parentElement = chefElement.GetParentElement();
			Neuron.CRect parentFrame = parentElement.GetFrame();
			Neuron.CRect chefFrame = chefElement.GetFrame();
			// Adds only the immediate parent's origin, turning parent-local coordinates into the
			// parent's own coordinate space.
			chefFrame.origin.x += parentFrame.origin.x;
			chefFrame.origin.y += parentFrame.origin.y;
			chefElement.SetFrame(chefFrame);
			// When the chef is already on the Objects layer, both checks fail and it is neither
			// removed nor added twice.
			if (tileMapLayerRenderElement != chefElement.GetParentElement())
			{
				chefElement.RemoveFromParent();
			}
			if (tileMapLayerRenderElement != chefElement.GetParentElement())
			{
				tileMapLayerRenderElement.AddChild(chefElement);
			}
			Neuron.CPoint origin = chefElement.GetFrame().origin;
			// The draw offset is added back before converting to a tile, which undoes the
			// subtraction done when placing on a tile.
			origin.x += drawOffset.x;
			origin.y += drawOffset.y;
			chefObject.SetTilePosition(tileMapInfo.TileCoordForPosition(origin));
			Neuron.CPoint tilePosition = chefObject.GetTilePosition();
			tilePosition.x += 1f;
			// Here any speed of 0 or less falls back to the walk speed, unlike the equality check
			// used by the render-animation walks.
			int speed = (chefEntity.GetMoveSpeed() <= 0) ? SCDefaults.SC_CUSTOMER_WALK_SPEED : chefEntity.GetMoveSpeed();
			SCMoveTask moveTask = new SCMoveTask(chefObject, tilePosition, speed, false);
			moveTask.SetTaskDidEndSelector(ReachedApplianceExitPlace);
			if (inInfo != null)
			{
				moveTask.SetInfo(inInfo);
			}
			QueueTask(moveTask);
		}

		/// <summary>
		/// Second leg of the exit. It reads the destination tile from the finished task's info
		/// under TileToMove, which must hold a CPoint, and walks there. The walk expression is
		/// picked at random.
		/// </summary>
		public void ReachedApplianceExitPlace(object inObject)
		{
			SCMoveTask exitTask = (SCMoveTask)inObject;
			Dictionary<string, object> info = exitTask.GetInfo() as Dictionary<string, object>;
			SCCharacterObject chefObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mChefID);
			SCGameEntity chefEntity = chefObject.GetGameEntityRef();
			int speed = (chefEntity.GetMoveSpeed() <= 0) ? SCDefaults.SC_CUSTOMER_WALK_SPEED : chefEntity.GetMoveSpeed();
			Neuron.CPoint inDestTilePos = (Neuron.CPoint)info["TileToMove"];
			SCMoveTask moveTask = new SCMoveTask(chefObject, inDestTilePos, speed, true);
			// Range(0, 2) on ints returns 0 or 1, so each expression is chosen about half the
			// time.
			if (UnityEngine.Random.Range(0, 2) > 0)
			{
				moveTask.SetWalkExpressionName("walk_head_turn");
			}
			else
			{
				moveTask.SetWalkExpressionName("walk");
			}
			moveTask.SetTaskDidEndSelector(ReachedTheDestination);
			QueueTask(moveTask);
		}

		/// <summary>
		/// Marks the first animation of the first sub-element of the tagged item child as
		/// AlwaysPlay. It does nothing if any link in that chain is missing or empty.
		/// </summary>
		public void MakeAlwaysPlayAnim(Neuron.CRenderElement inEle)
		{
			Neuron.CRenderElement itemElement = null;
			if ((itemElement = inEle.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG)) != null && itemElement.GetSubElements().Count > 0)
			{
				Neuron.CRenderElement firstSubElement = itemElement.GetSubElements()[0];
				if (firstSubElement != null)
				{
					List<Neuron.CAnimation> animations = firstSubElement.Animations();
					if (animations.Count > 0)
					{
						animations[0].AlwaysPlay = true;
					}
				}
			}
		}

		/// <summary>
		/// Closes the loop. Inspect plays the idle routine and sends the chef back to the
		/// appliance, so Inspect, appliance, Wait and MoveToPlace keep cycling as long as the
		/// messages arrive.
		/// </summary>
		public void ReachedTheDestination(object inObject)
		{
			// Near-zero timing value, so Inspect follows the arrival almost at once.
			SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageChefInspect, mChefID, mChefID, 0.0010000000474974513);
		}
	}
}

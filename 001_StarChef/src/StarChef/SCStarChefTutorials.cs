/*
 * Drives tutorial cues on the purchased objects in the game world. It caches the IDs of key
 * objects on screen, switches their control elements on or off, attaches or removes an animated
 * pointing arrow, and moves and zooms the camera onto an object. Every method looks objects up by
 * ID through SCGameObjectManager and branches on entity type, subtype and, for some objects,
 * entity ID. HighlightObject tags each arrow with SC_OBJECT_ITEM_ARROW_TAG, so a later
 * HighlightObject call, or RestoreActiveState(false), can find and remove it. The cached IDs
 * reflect what was on screen when InitializeGameObjectIds last ran.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

using Neuron;
using Facebook.Unity;

namespace StarChef
{
	public partial class SCStarChefTutorials
	{
		//Game object ids
		uint		mWaiterID;
		/// <summary>
		/// These cached IDs, like mWaiterID above, stay 0 unless InitializeGameObjectIds finds a
		/// matching purchased object on screen, so 0 means none was found at the last scan.
		/// </summary>
		uint		mGardnerID;
		uint		mTableID;
		uint		mSoupStationID;
		uint		mOrderWheelID;
		/// <summary>
		/// mSingerStage holds an object ID like its neighbours: the Special entity of subtype 4
		/// found by the scan.
		/// </summary>
		uint		mSingerStage;
		/// <summary>
		/// Reset to 0 by the constructor and by RestoreActiveState.
		/// </summary>
		int			mIdleTapCount;
		
		//Arrow tags
		public const int SC_OBJECT_ITEM_ARROW_TAG 		= 11206;
		/// <summary>
		/// SC_OBJECT_ITEM_ARROW_TAG above is set on each arrow container HighlightObject creates.
		/// ChildWithTag with that value is how HighlightObject and RestoreActiveState find an
		/// existing arrow, so repeated highlight calls reuse one arrow instead of stacking new
		/// ones.
		/// </summary>
		public const int SC_UI_ELEMENT_HIGHLIGHT_TAG 	= 11207;

		//Tutorial Number 54 - status
		static int tutNum54Counter = 0;
		/// <summary>
		/// Both counters are static, so every instance shares them, and the constructor does not
		/// reset them.
		/// </summary>
		static int tutNum55Counter = 0;
		/// <summary>
		/// Zeroes every field and then rescans the screen. InitializeGameObjectIds zeroes the IDs
		/// again on its own, so it can be called later to refresh them without rebuilding the
		/// object.
		/// </summary>
		public SCStarChefTutorials()
		{
			mTableID			= 0;
			mGardnerID			= 0;
			mSingerStage		= 0;
			mWaiterID			= 0;
			mSoupStationID		= 0;
			mOrderWheelID		= 0;
			mIdleTapCount		= 0;

			InitializeGameObjectIds();
		}
		
		/// <summary>
		/// Walks every purchased object on screen and sorts it by entity type and subtype into the
		/// cached ID fields. If two objects match the same slot, the later one in the list wins.
		/// Objects that match no slot are skipped, and their field keeps the 0 set at the top.
		/// </summary>
		public void InitializeGameObjectIds()
		{
			mTableID			= 0;
			mGardnerID			= 0;
			mSingerStage		= 0;
			mWaiterID			= 0;
			mSoupStationID		= 0;
			mOrderWheelID		= 0;
			//Table
			List<uint> purchasedObjects = SCGameObjectManager.Instance.GetListOfPurchasedObjectsOnScreen();
			for(int i = 0; i< purchasedObjects.Count; i++)
			{
				SCGameObject tmpGameObject = SCGameObjectManager.Instance.GetGameObjectFromId(purchasedObjects[i]);
				
				SCGameEntity tmpEntity = tmpGameObject.GetGameEntityRef();
				if(tmpEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative)
				{
					// Type and subtype must both match. For example, a Decorative of subtype 1
					// fills mTableID, while an Actor of subtype 1 fills nothing.
					if(tmpEntity.GetEntitySubType() == 1)
					{
						mTableID = purchasedObjects[i];
					}
				}
				else if(tmpEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeActor)
				{
					if(tmpEntity.GetEntitySubType() == 5)
					{
						mWaiterID = purchasedObjects[i];
					}
					else if(tmpEntity.GetEntitySubType() == 6)
					{
						mGardnerID = purchasedObjects[i];
					}
				}
				else if(tmpEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeAppliance)
				{
					if(tmpEntity.GetEntitySubType() == 1) 
					{
						mSoupStationID = purchasedObjects[i];
					}
					else if(tmpEntity.GetEntitySubType() == 2) 
					{
						mOrderWheelID = purchasedObjects[i];
					}
				}
				else if(tmpEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeSpecial)
				{
					if(tmpEntity.GetEntitySubType() == 4) //Singer Stage
					{
						mSingerStage = purchasedObjects[i];
					}
				}
			}
		}
		
		/// <summary>
		/// Enables the CControlElement on the object's render game object; it never disables one.
		/// An unknown ID does nothing, and so does any entity type outside the listed cases.
		/// </summary>
		public void 	ActivateObject(uint inObjectID)
		{
			SCGameObject tmpObject = SCGameObjectManager.Instance.GetGameObjectFromId(inObjectID);
			if(tmpObject != null)
			{
				SCGameEntity tmpEntity = tmpObject.GetGameEntityRef();
				switch(tmpEntity.GetEntityType())
				{
				case SCGameEntityTypes.eSCGameEntityTypeAppliance:
				case SCGameEntityTypes.eSCGameEntityTypeStorage:
				case SCGameEntityTypes.eSCGameEntityTypeDecorative:
				case SCGameEntityTypes.eSCGameEntityTypeFarmItems:
				case SCGameEntityTypes.eSCGameEntityTypeActor:
				case SCGameEntityTypes.eSCGameEntityTypeStore:
				case SCGameEntityTypes.eSCGameEntityTypeSpecial:
					{
						CControlElement tmpControl = tmpObject.GetRenderElementRef().gameObject.GetComponent<CControlElement>();
						tmpControl.SetIsActive(true);
					}
					break;
				// For terrain, only entity IDs 10095, 10162, 10180, 10186, 10187, 10190 and 10191
				// are enabled. Any other terrain object keeps its current state.
				case SCGameEntityTypes.eSCGameEntityTypeTerrain:
					//ignore the trees and the sign posts
					if(tmpEntity.GetEntityID() == 10095)
					{
						CControlElement tmpControl = tmpObject.GetRenderElementRef().gameObject.GetComponent<CControlElement>();
						tmpControl.SetIsActive(true);
					}
					else if(tmpEntity.GetEntityID() == 10162)
					{
						CControlElement tmpControl = tmpObject.GetRenderElementRef().gameObject.GetComponent<CControlElement>();
						tmpControl.SetIsActive(true);
					}else if(tmpEntity.GetEntityID() == 10180)
					{
						CControlElement tmpControl = tmpObject.GetRenderElementRef().gameObject.GetComponent<CControlElement>();
						tmpControl.SetIsActive(true);
					}
					else if(tmpEntity.GetEntityID() == 10186)
					{
						CControlElement tmpControl = tmpObject.GetRenderElementRef().gameObject.GetComponent<CControlElement>();
						tmpControl.SetIsActive(true);
					}
					else if(tmpEntity.GetEntityID() == 10187)
					{
						CControlElement tmpControl = tmpObject.GetRenderElementRef().gameObject.GetComponent<CControlElement>();
						tmpControl.SetIsActive(true);
					}
					else if(tmpEntity.GetEntityID() == 10190)
					{
						CControlElement tmpControl = tmpObject.GetRenderElementRef().gameObject.GetComponent<CControlElement>();
						tmpControl.SetIsActive(true);
					}
					else if(tmpEntity.GetEntityID() == 10191)
					{
						CControlElement tmpControl = tmpObject.GetRenderElementRef().gameObject.GetComponent<CControlElement>();
						tmpControl.SetIsActive(true);
					}
					break;
				default:
					break;
				}
			}
			else
			{
				//SCStarChefTutorials::ActivateObject - Object returned is null!
			}
		}
		
		/// <summary>
		/// With inState true, creates an animated arrow over the object, or shows the existing one.
		/// With inState false, removes the arrow. Placement depends on entity type, a few fixed
		/// entity IDs, the current tutorial step, and the arrow offset of the current tutorial.
		/// </summary>
		public void		HighlightObject(uint inObjectID, bool inState = true)
		{
			SCGameObject 	tmpObject = SCGameObjectManager.Instance.GetGameObjectFromId(inObjectID);	

			if(tmpObject != null)
			{
				SCUserInterfaceScene currentScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
				SCGameEntity tmpEntity = tmpObject.GetGameEntityRef();
				CRenderElement renderElement = tmpObject.GetRenderElementRef();
				// If the object has a child tagged 11202, that child is the anchor whose frame
				// positions the arrow; otherwise the root render element is used.
				CRenderElement element = renderElement.ChildWithTag(11202);
				if(element == null)
				{
					element = renderElement;
				}
				CRect frame = element.GetFrame();
				
				CRenderElement arrowTag = element.ChildWithTag (SC_OBJECT_ITEM_ARROW_TAG);

				// Arrows for actors and the root-parented entities are parented to the root element,
				// so the lookup has to search the root as well, or a second arrow would be added on each call.
				if(tmpEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeActor || tmpEntity.GetEntityID() == 10095 || (tmpEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeSpecial && tmpEntity.GetEntitySubType() == 4 && tmpEntity.GetEntityID() == 11002))
				{
					arrowTag = renderElement.ChildWithTag (SC_OBJECT_ITEM_ARROW_TAG);
				}
				
				if(inState)
				{
				
					switch(tmpEntity.GetEntityType())
					{
					case SCGameEntityTypes.eSCGameEntityTypeAppliance:
					case SCGameEntityTypes.eSCGameEntityTypeStorage:
					case SCGameEntityTypes.eSCGameEntityTypeDecorative:
					case SCGameEntityTypes.eSCGameEntityTypeFarmItems:
					case SCGameEntityTypes.eSCGameEntityTypeActor:
					case SCGameEntityTypes.eSCGameEntityTypeTerrain:
					case SCGameEntityTypes.eSCGameEntityTypeSpecial:
						{
							// A new arrow is only built when none was found; otherwise the
							// existing one is simply made visible again.
							if(arrowTag == null)
							{
								arrowTag = SCUnityAnimationController.Instance().GetClonedRenderElement(false);

								// The parent chosen here must match the lookup above. Actors,
								// entity 10095 and the Special subtype-4 entity 11002 go on the
								// root; everything else goes on the anchor element.
								if(tmpEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeActor)
								{
									renderElement.AddChild(arrowTag);//Parent Player
								}
								else
								{
									if(tmpEntity.GetEntityID() == 10095)//One of the tree
									{
										renderElement.AddChild(arrowTag);
									}
									else if(tmpEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeSpecial && tmpEntity.GetEntitySubType() == 4 && tmpEntity.GetEntityID() == 11002)
									{
										renderElement.AddChild(arrowTag);
									}
									else
									{
										element.AddChild(arrowTag);
									}
								}
								arrowTag.SetTag(SC_OBJECT_ITEM_ARROW_TAG);
								// The arrow is 90 by 56 units. By default it sits at half the
								// anchor width and two arrow heights above it: a 200-wide anchor
								// gives x=100, y=-112.
								CSize arrowSize = CGeometry.CSizeMake(90,56);
								
								CRect arrowFrame = CGeometry.CRectMake((frame.size.width / 2) , (-arrowSize.height * 2), arrowSize.width, arrowSize.height);
								// Step-specific placements. Terrain at step 143 with a 200-wide
								// anchor gives x=(200-270)/2=-35, y=-270. Farm items at step 49
								// give x=(200-90)/4=27.5, y=-168.
								if(tmpEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeTerrain && SCTutorialManager.Instance().mCurrentTutorialStep == 143)
								{
									arrowFrame = CGeometry.CRectMake(((frame.size.width - (3.0f * arrowSize.width) ) / 2) , -(3.0f * arrowSize.width), arrowSize.width, arrowSize.height);
								}
								else if(tmpEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems && SCTutorialManager.Instance().mCurrentTutorialStep == 49)
								{
									arrowFrame = CGeometry.CRectMake(((frame.size.width - (1.0f * arrowSize.width) ) / 4) , -(arrowSize.height*3), arrowSize.width, arrowSize.height);
								}
								
								// These per-ID checks come after the step checks, so they take
								// precedence over them.
								if(tmpEntity.GetEntityID() == 10095)
								{
									arrowFrame = CGeometry.CRectMake((frame.size.width - arrowSize.width ) / 2 , -(arrowSize.height*3), arrowSize.width, arrowSize.height);
								}

								if(tmpEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeSpecial && tmpEntity.GetEntitySubType() == 4 && tmpEntity.GetEntityID() == 11002)
								{
									CRect _frame = renderElement.GetFrame();
									// Entity 11002 is measured against the root frame, not the
									// anchor. A 300-wide root gives x=(300-90)/1.5=140, y=-168.
									arrowFrame = CGeometry.CRectMake((_frame.size.width - arrowSize.width ) / 1.5f , -(arrowSize.height*3), arrowSize.width, arrowSize.height);
								}
								
								if(tmpEntity.GetEntityID() == 10188)
								{
									arrowFrame = CGeometry.CRectMake((frame.size.width - arrowSize.width ) / 4, -(arrowSize.height*4), arrowSize.width, arrowSize.height);
								}

								if(tmpEntity.GetEntityID() == 10189)
								{
									arrowFrame = CGeometry.CRectMake((frame.size.width - arrowSize.width ) / 4, -(arrowSize.height*4), arrowSize.width, arrowSize.height);
								}

								// The current tutorial's arrow offset shifts whatever frame was
								// chosen above.
								CPoint _tmpOffset = SCTutorialManager.Instance().GetDetailsOfTutorial(SCTutorialManager.Instance().GetCurrentTutorialNumber()).mArrowOffset;

								arrowFrame.origin.x += _tmpOffset.x;
								arrowFrame.origin.y += _tmpOffset.y;
								// subElement carries the looping arrow animation, while arrowTag
								// is the positioned, transparent container.
								CRenderElement subElement = SCUnityAnimationController.Instance().GetClonedRenderElement(false);
								arrowTag.AddChild(subElement);
								CAnimatorHelper animationHelper = SCSchemaManager.Instance.LoadAnimationForElement(subElement , currentScene.renderScene, "ui/tutorial_arrow_anim",string.Empty, "assets/images/ui_graphics/common",true);
								
								animationHelper.AlwaysPlay = true;
								
								// Anchoring at the arrow's centre (45,28) makes the rotation below
								// turn about the middle of the arrow.
								subElement.SetAnchorPoint(CGeometry.CPointMake(arrowSize.width / 2, arrowSize.height / 2));
								subElement.SetFrame(subElement.GetOriginalFrame());
								
								subElement.SetRotationAngle(-90.0f);

								// The frames for 10186, 10187, 10190 and 10191 are assigned after
								// the tutorial offset was added, so that offset does not apply to
								// them.
								if(tmpEntity.GetEntityID() == 10186)
								{
									 // Entity 10186 gets a 135 by 84 frame at x=width+100, y=336,
									 // with a 1.3 scale and no rotation.
									 arrowFrame = CGeometry.CRectMake(frame.size.width + 100,  (arrowSize.height * 6), arrowSize.width* 1.5f, arrowSize.height*1.5f);
									 subElement.SetScaleValue(new CPoint(1.3f,1.3f));
									 subElement.SetRotationAngle(0.0f);
								}

								if(tmpEntity.GetEntityID() == 10187)
								{
									// Entity 10187 sits at x=-10, y=336, rotated 180 degrees.
									arrowFrame = CGeometry.CRectMake(-10,  (arrowSize.height * 6), arrowSize.width, arrowSize.height);
									subElement.SetRotationAngle(180.0f);
								}


								if(tmpEntity.GetEntityID() == 10190)
								{
									arrowFrame = CGeometry.CRectMake( (frame.size.width - arrowSize.width ) / 2, -(frame.size.height / 3), arrowSize.width, arrowSize.height);
								}

								if(tmpEntity.GetEntityID() == 10191)
								{
									// Entity 10191 places the arrow's origin at the centre of the
									// anchor frame.
									arrowFrame = CGeometry.CRectMake( (frame.size.width)/2, (frame.size.height) /2, arrowSize.width, arrowSize.height);
								}


								subElement.Release();
								
								arrowTag.SetFrame(arrowFrame);
								// Clearing the colour keeps the container itself from drawing;
								// only the animated child shows.
								arrowTag.SetColor(SCDefaults.SC_CLEAR_COLOR);
								arrowTag.Release();
							}
							else
							{
								arrowTag.SetIsVisible(true);
							}
						}
						break;
					// Stores build the arrow from plain new GameObject components at size 2 by 2.
					// A 100-wide anchor gives x=(100-2)/2=49, y=-2, before the tutorial offset is
					// added.
					case SCGameEntityTypes.eSCGameEntityTypeStore:
						{
							if(arrowTag == null)
							{
								arrowTag = new GameObject().AddComponent<CRenderElement>();
								
								element.AddChild(arrowTag);
								arrowTag.SetTag(SC_OBJECT_ITEM_ARROW_TAG);
								CSize arrowSize = CGeometry.CSizeMake(2,2);
								
								CRect arrowFrame = CGeometry.CRectMake((frame.size.width - arrowSize.width) / 2, -arrowSize.height, arrowSize.width, arrowSize.height);
								CPoint _tmpOffset = SCTutorialManager.Instance().GetDetailsOfTutorial(SCTutorialManager.Instance().GetCurrentTutorialNumber()).mArrowOffset;

								arrowFrame.origin.x += _tmpOffset.x;
								arrowFrame.origin.y += _tmpOffset.y;

								CRenderElement subElement = new GameObject().AddComponent<CRenderElement>();
								arrowTag.AddChild(subElement);
								CAnimatorHelper animationHelper = SCSchemaManager.Instance.LoadAnimationForElement(subElement, currentScene.renderScene, "ui/tutorial_arrow_anim",string.Empty,"assets/images/ui_graphics/common",true);
								animationHelper.AlwaysPlay = true;
								
								subElement.SetAnchorPoint(CGeometry.CPointMake(arrowSize.width / 2, arrowSize.height / 2));
								subElement.SetFrame(subElement.GetOriginalFrame());
								
								// Store subtype 1 points at 150 degrees and subtype 3 at -90
								// degrees, both with z-order 70. Other stores point at -90 degrees
								// and keep their default z-order.
								uint subEntityType = tmpEntity.GetEntitySubType();
								if(subEntityType == 1)
								{
									subElement.SetRotationAngle(150.0f);
									subElement.SetZOrder(70);
								}
								else if(subEntityType == 3)
								{
									subElement.SetRotationAngle(-90.0f);
									subElement.SetZOrder(70);
								}
								else
								{
									subElement.SetRotationAngle(-90.0f);
								}
								
								
								subElement.Release();
								
								arrowTag.SetFrame(arrowFrame);
								arrowTag.SetColor(SCDefaults.SC_CLEAR_COLOR);
								arrowTag.Release();
							}
							else
							{
								arrowTag.SetIsVisible(true);
							}
						}
						break;
					default:
						break;
						
					}
				}
				else
				{
					// If the first lookup missed, the root is searched too, so an arrow on either
					// parent is removed. If there is no arrow, nothing happens.
					if(arrowTag == null)
					{
						arrowTag = renderElement.ChildWithTag(SC_OBJECT_ITEM_ARROW_TAG);
					}
				
					if(arrowTag != null)
						arrowTag.RemoveFromParent();
				}
			}
			else
			{
				//SCStarChefTutorials::HighlightObject - Object returned is null!
			}
		}	
		
		/// <summary>
		/// Sets the control of every purchased on-screen object to inState and resets
		/// mIdleTapCount. When disabling, it also removes any arrow found on the control's render
		/// element. Actors are skipped except subtype 10.
		/// </summary>
		public void RestoreActiveState(bool inState)
		{
			mIdleTapCount = 0;
			List<uint> purchasedObjects = SCGameObjectManager.Instance.GetListOfPurchasedObjectsOnScreen();
			for(int i = 0; i < purchasedObjects.Count; i++)
			{
				SCGameObject 	tmpObject	= SCGameObjectManager.Instance.GetGameObjectFromId(purchasedObjects[i]);
				if(tmpObject != null)
				{
					SCGameEntity 	tmpEntity 	= tmpObject.GetGameEntityRef();
					
					switch(tmpEntity.GetEntityType())
					{
					case SCGameEntityTypes.eSCGameEntityTypeAppliance:
					case SCGameEntityTypes.eSCGameEntityTypeStorage:
					case SCGameEntityTypes.eSCGameEntityTypeDecorative:
					case SCGameEntityTypes.eSCGameEntityTypeFarmItems:
					case SCGameEntityTypes.eSCGameEntityTypeStore:
					case SCGameEntityTypes.eSCGameEntityTypeTerrain:
					case SCGameEntityTypes.eSCGameEntityTypeSpecial:
					{
						CControlElement tmpControl = tmpObject.GetRenderElementRef().gameObject.GetComponent<CControlElement>();
						tmpControl.SetIsActive(inState);
						if(!inState && tmpControl.renderElement.ChildWithTag(SC_OBJECT_ITEM_ARROW_TAG) != null)
						{
							tmpControl.renderElement.ChildWithTag(SC_OBJECT_ITEM_ARROW_TAG).RemoveFromParent();
						}
						break;
					}
					// Other actor subtypes keep whatever active state they had.
					case SCGameEntityTypes.eSCGameEntityTypeActor:
					{
						if(tmpEntity.GetEntitySubType() == 10)//Sharkie
						{
							CControlElement tmpControl = tmpObject.GetRenderElementRef().gameObject.GetComponent<CControlElement>();
							tmpControl.SetIsActive(inState);
							if(!inState && tmpControl.renderElement.ChildWithTag(SC_OBJECT_ITEM_ARROW_TAG) != null)
							{
								tmpControl.renderElement.ChildWithTag(SC_OBJECT_ITEM_ARROW_TAG).RemoveFromParent();
							}
						}
						break;
					}
					default:
						break;
					}
				}
				else
				{
					//SCStarChefTutorials::RestoreActiveState - Object returned is null!
				}	
					
			}
		}
		
		/// <summary>
		/// Hides open dialogs, scrolls the camera to a tile offset up-left of the object, and then
		/// zooms. Some objects also trigger tutorial-specific animations or a callback once the
		/// move ends.
		/// </summary>
		public void FocusCameraOnObject(uint inObjectID)
		{
			SCGameObject 	tmpObject 	= SCGameObjectManager.Instance.GetGameObjectFromId(inObjectID);
			if(tmpObject != null)
			{
				bool bFlag = false;
				SCGameEntity 	tmpEntity = tmpObject.GetGameEntityRef();
				switch(tmpEntity.GetEntityType())
				{
				case SCGameEntityTypes.eSCGameEntityTypeAppliance:
				case SCGameEntityTypes.eSCGameEntityTypeStorage:
				case SCGameEntityTypes.eSCGameEntityTypeDecorative:
				case SCGameEntityTypes.eSCGameEntityTypeFarmItems:
				case SCGameEntityTypes.eSCGameEntityTypeSpecial:
				{
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().HideActiveUIDialogs();
					
					// These entity types are cast to SCTiledGameEntity. The target is the object's
					// tile minus its dimension: a 3 by 2 object at tile (20,30) targets (17,28).
					SCTiledGameEntity tiledEntity = (SCTiledGameEntity)tmpEntity; 
					CSize size = tiledEntity.GetDimension();
					
					CPoint targetTile = CGeometry.CPointMake(tmpObject.GetTilePosition().x - (uint)(size.width),tmpObject.GetTilePosition().y - (uint)(size.height));
					SCUserInterfaceManager.Instance().GetGameScene().MoveToPoint(targetTile);
					
					if(tmpEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeAppliance && tmpEntity.GetEntitySubType() == 1)
					{
						// Before tutorial 3, the station's chef greets the player and its
						// animations are advanced. From tutorial 3 on, the station's tag-11202
						// child gets a bounce guide animation instead, if that child exists.
						if(SCTutorialManager.Instance().GetCurrentTutorialNumber() < 3)
						{
							SCCookingStationObject tmpCookingStation = (SCCookingStationObject)tmpObject;
							SCCharacterObject tmpChef = tmpCookingStation.GetAssociatedChef();
							if(tmpChef != null)
							{
								tmpChef.SetCurrentExpression("idle0");
								tmpChef.PlayNextExpression("hello");
								tmpChef.PlayNextExpression("idle0");
								CRenderElement tmpElement = tmpChef.GetRenderElementRef();
								CRenderElement buildElement = tmpElement.ChildWithTag(11202, false);

								if(buildElement == null)
								{
									buildElement = tmpElement;
								}

								if(buildElement.GetSubElements().Count > 0)
								{
									List<CAnimation> animations = buildElement.GetSubElements()[0].Animations();
									for(int cursor = 0; cursor < animations.Count; ++cursor)
									{
										CSegmentedAnimation tmpAnimation = animations[cursor] as CSegmentedAnimation;
										if(tmpAnimation != null)
										{
											// Each segmented animation of the first sub-element is
											// stepped to three quarters of its frames. 40 frames
											// gives animTill=30; at 24 fps the clock then advances
											// 30/24=1.25 seconds.
											int frameCount = (int)tmpAnimation.GetFrameCount();
											int animTill = (int)(frameCount * 3.0f / 4.0f);
											for(int frame = 0; frame < animTill; ++frame)
											{
												tmpAnimation.UpdateToNextFrame();
											}
											tmpAnimation.UpdateAnimation(1.0f / tmpAnimation.GetFrameRate() * animTill);

										}
									}

								}
							}
						}
						else
						{
							CRenderElement objectRenderElement = tmpObject.GetRenderElementRef();
							CRenderElement element = objectRenderElement.ChildWithTag(11202);
							if(element != null)
							{
								SCSchemaManager.Instance.LoadGuideAnimationForElement(element , "guide/attribute_tutorial_bounce",false);
							}
							
						}

					}

					bFlag = true;
				}
					break;
					
				case SCGameEntityTypes.eSCGameEntityTypeStore:
				{
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().HideActiveUIDialogs();
					
					// Stores are targeted a fixed 10 tiles up-left of their position, not by their
					// dimension.
					CPoint targetTile = CGeometry.CPointMake(tmpObject.GetTilePosition().x - 10,tmpObject.GetTilePosition().y - 10);
					SCUserInterfaceManager.Instance().GetGameScene().MoveToPoint(targetTile);
					
					bFlag = true;
				}
					break;
				case SCGameEntityTypes.eSCGameEntityTypeActor:
					{
						// Tutorial 47 makes an actor of subtype 6 wave, and tutorial 153 does the
						// same for subtype 11. Every actor then gets the usual 4-tile camera move.
						if(tmpEntity.GetEntitySubType() == 6 && SCTutorialManager.Instance().GetCurrentTutorialNumber() == 47)
						{
							SCCharacterObject tmpGardner = (SCCharacterObject)tmpObject;
							if(tmpGardner != null)
							{
								tmpGardner.SetCurrentExpression("wave");
								tmpGardner.PlayNextExpression("stand_1");
							}
						}

						if(tmpEntity.GetEntitySubType() == 11 && SCTutorialManager.Instance().GetCurrentTutorialNumber() == 153)
						{
							SCCharacterObject 	fishCaptain	= (SCCharacterObject)tmpObject;
							if(fishCaptain != null)
							{
								fishCaptain.SetCurrentExpression("wave");
								fishCaptain.PlayNextExpression("idle0");
							}
						}

						SCUserInterfaceManager.Instance().GetUserInterfaceScene().HideActiveUIDialogs();
						
						CPoint targetTile = CGeometry.CPointMake(tmpObject.GetTilePosition().x - 4,tmpObject.GetTilePosition().y - 4);
						SCUserInterfaceManager.Instance().GetGameScene().MoveToPoint(targetTile);
						
						bFlag = true;
					}
					break;
				case SCGameEntityTypes.eSCGameEntityTypeTerrain:
					{
						// Terrain first moves to a point 4 tiles up-left. Entities 10118 and 10186
						// then issue a second move; only these second moves carry completion
						// callbacks.
						SCUserInterfaceManager.Instance().GetUserInterfaceScene().HideActiveUIDialogs();
						CPoint targetTile = CGeometry.CPointMake(tmpObject.GetTilePosition().x - 4,tmpObject.GetTilePosition().y - 4);
						SCUserInterfaceManager.Instance().GetGameScene().MoveToPoint(targetTile);
							
						SCGameEntity tmpEntity1 = tmpObject.GetGameEntityRef();
						
						if(tmpEntity1.GetEntityID() == 10118)//Fortune hut 
						{
							// Entity 10118 has its render element hidden, and the camera moves
							// again to the same tile with MovedToFortuneHut as the callback.
							CRenderElement tmpTile	= tmpObject.GetRenderElementRef();
							tmpTile.SetIsVisible(false);

							SCUserInterfaceManager.Instance().GetGameScene().MoveToPoint(targetTile, new CSelectorWithParam (MovedToFortuneHut), true);

						}
						else if(tmpEntity1.GetEntityID() == 10186)
						{
							// Entity 10186 is targeted a further 10 tiles away, 14 in all. Only
							// during tutorial 9800 does ShowVIPSystem run when the move ends.
							targetTile.x -= 10.0f;
							targetTile.y -= 10.0f;
							if(SCTutorialManager.Instance().GetCurrentTutorialNumber() == 9800)
							{
								SCUserInterfaceManager.Instance().GetGameScene().MoveToPoint(targetTile, new CSelectorWithParam (ShowVIPSystem), true);
							}
							else
							{
								SCUserInterfaceManager.Instance().GetGameScene().MoveToPoint(targetTile);

							}
						}
						else
						{
							SCUserInterfaceManager.Instance().GetGameScene().MoveToPoint(targetTile);
						}
						bFlag = true;
					}
					break;
				default:
					break;
				}
				
				// bFlag stays false only for entity types that fall to the default case, so the
				// zoom call still runs for those, just with false.
				SCUserInterfaceManager.Instance().GetGameScene().ZoomInAnimating(bFlag, 4.0f);
			}
		}
	}
}

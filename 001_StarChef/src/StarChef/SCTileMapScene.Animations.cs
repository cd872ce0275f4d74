/*
 * Runs one-off visual effects on the tile map and a few refreshes after game state changes. Most
 * effects clone a render element from the animation controller, attach it to a parent, call
 * Release on the local reference, and let an end callback fade or detach it. The soil-plot swipe
 * hint is the one long-lived effect: its hand graphic stays a child of renderElement under tag
 * 13110. Its move callback restarts the move for as long as that tagged child exists, so detaching
 * it is what ends the loop. Store banner text is rebuilt from text-config keys chosen by the store
 * entity's subtype.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Spine;
using Spine.Unity;

namespace StarChef
{
	public partial class SCTileMapScene : MonoBehaviour {

		/// <summary>
		/// Terrain sale display and both unlock checks run before SaveCurrentStateForStarUp. The
		/// rating is read after the save and passed through an int cast, which drops any fractional
		/// part if GetStarRating returns a floating value. It is then posted under the key "star",
		/// with null for all four trailing request arguments.
		/// </summary>
		public void UpdateGameScreenForStarUp()
		{
			ShowTerrainForSale();
			CheckAndUnlockCommunityTruckPlot();
			SCGameObjectManager.Instance.CheckAndUnlockSpecialObjects();
			
			SCUserDetailsManager.Instance.SaveCurrentStateForStarUp();
			
			SCUserInterfaceScene UICanvas = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
			UICanvas.ShowChefDesigIconForStar();
			
			int starRating = (int)(SCUserDetailsManager.Instance.GetStarRating());
			
			Dictionary<string, object> sendDict = new Dictionary<string, object>();
			sendDict.Add("star", starRating);
			SCNetworkInterface.Instance().PostRequest(sendDict, SC_MESSAGE_TYPE.SCM_SEND_STAR_UP, null, null, null, null);
		}

		public void RemoveAllColoredFloorTiles()
		{
			SCGameObjectManager.Instance.RemoveColoredFloor();
		}

		#region Adding Swipe for building Dirt Mounds

		/// <summary>
		/// Moves a hand icon from the first farm plot's frame origin to the last one's over 1.0 s.
		/// An existing child tagged 13110 is reused rather than duplicated. If no farm items exist,
		/// both points stay at CPointZero and the hand animates from the origin to the origin.
		/// </summary>
		public void ShowSoilPlotSwipeAnimation()
		{
			//GetTopMost Y Point and bootm most other Point
			Neuron.CPoint topMostPoint = Neuron.CGeometry.CPointZero;
			Neuron.CPoint bottomMostPoint = Neuron.CGeometry.CPointZero;
			// Both points are passed by ref and are overwritten only when at least one farm item
			// is found.
			GetBackYardSwipePoint(ref topMostPoint, ref bottomMostPoint);

			Neuron.CRenderElement animEle = renderElement.ChildWithTag(13110);
			if (animEle == null)
			{
                // First call only: the element is sized 132 x 84 (66*2 by 42*2), placed on the
                // Objects sorting layer at z-order 140, and then attached so later calls can find
                // it by tag.
                animEle = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement(false);
				animEle.SetTag(13110);
				animEle.SetFrame (Neuron.CGeometry.CRectMake(topMostPoint.x, topMostPoint.y, 66*2, 42*2),false);
				String sAssetPath = "assets/images/ui_graphics/tutorials/hand_icon.png";
				List<String> graphicsPath = new List<String>();
				graphicsPath.Add(sAssetPath);
				animEle.SetIsVisible(true);
				animEle.SetGraphics(graphicsPath);
				animEle.SortingLayer = "Objects";
                animEle.SetZOrder(140);
                renderElement.AddChild(animEle, true);
				// The element stays reachable as a child of renderElement, which is how the else
				// branch and the end callback look it up again.
				animEle.Release ();
			}
			else
			{
				animEle.SetFrame (Neuron.CGeometry.CRectMake(topMostPoint.x, topMostPoint.y, 66*2, 42*2),false);
				animEle.SetIsVisible(true);
				// Clears the previous move before adding a new one, so repeated calls do not stack
				// animations on the same element.
				animEle.RemoveAllAnimations();
			}
			
			Neuron.CMoveAnimation animation = new Neuron.CMoveAnimation();
			animation.Init(1.0f, bottomMostPoint);
			animation.SetHandlerTarget(this);
			// The end callback calls this method again, so the move repeats from the top point for
			// as long as the tagged child remains attached.
			animation.SetAnimationDidEndSelector(ShowSoilPlotSwipeAnimationDidEnd);
			
			animEle.AddAnimation(animation);
		}

		/// <summary>
		/// Hides the hand, drops its pending move and detaches it. After this, ChildWithTag(13110)
		/// returns null, so the end callback no longer restarts the loop.
		/// </summary>
		public void RemoveSoilPlotSwipeAnimation()
		{
			Neuron.CRenderElement animEle = renderElement.ChildWithTag(13110);
			if (animEle != null)
			{
				animEle.SetIsVisible(false);
				animEle.RemoveAllAnimations();
				animEle.RemoveFromParent();
			}
		}

		/// <summary>
		/// Restarts the swipe only while the tagged hand is still a child of renderElement; once
		/// RemoveSoilPlotSwipeAnimation has run, the loop stops here.
		/// </summary>
		public void ShowSoilPlotSwipeAnimationDidEnd(System.Object inElement)
		{
			Neuron.CRenderElement animEle = renderElement.ChildWithTag(13110);
			if (animEle != null)
			{
				ShowSoilPlotSwipeAnimation();
			}
		}
		/// <summary>
		/// Uses the first and the last object of the farm-item list with subtype 1u, taking each
		/// one's frame origin. With a single item both points are equal, so the hand does not move.
		/// With none, the caller's values are left unchanged.
		/// </summary>
		public void GetBackYardSwipePoint(ref Neuron.CPoint outInitialPoint, ref Neuron.CPoint outFinalPoint)
		{
			List<SCGameObject> allIngredientsObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeFarmItems, 1u, false);
			if(allIngredientsObjects.Count>0){
				Neuron.CRenderElement iElement = allIngredientsObjects[0].GetRenderElementRef();
				Neuron.CRect frame = iElement.GetFrame();
				outInitialPoint = frame.origin;
			
				Neuron.CRenderElement jElement = allIngredientsObjects[allIngredientsObjects.Count-1 ].GetRenderElementRef();
                Neuron.CRect frame2 = jElement.GetFrame();
				outFinalPoint = frame2.origin;
            }
		}

		#endregion Adding Swipe for building Dirt Mounds

		/// <summary>
		/// The callout depends on whose scene is shown. In the player's own scene it appears when
		/// there are new sold items; in any other scene it appears when there are items on sale.
		/// The default argument lets this method also serve as a callback that receives an object.
		/// </summary>
		public void ChefStoreItemsUpdated(object obj = null)
		{
			bool shouldShowTag = false;

			if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
			{
				shouldShowTag = SCChefStoreManager.Instance.AnyNewSoldItems();
			}
			else
			{
				shouldShowTag = SCChefStoreManager.Instance.AnySaleItems();
			}
			
			SCGameObjectManager.Instance.ShowChefStoreCallout(shouldShowTag);
		}

		/// <summary>
		/// Makes three passes after a language change. Terrain objects of subtype 8u still in state
		/// zero get their pre-construction animation reset. Every store object has its banners
		/// reloaded. The first object with entity id 10108u gets its element details refreshed.
		/// </summary>
		public void UpdateTerrainLanguage()
		{
			List<SCGameObject> terrainObjectList = 
				SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain, 8u, false);
			
			int count = terrainObjectList.Count;
			for(int index = 0; index < count; index++)
			{
				SCGameObject terrainObject = terrainObjectList[index];
				if(terrainObject.GetObjectState() == SCGameObjectStates.eSCGameObjectStateZero)
				{
					SCTerrainUnlockManager.Instance.ResetBeforeConstructionAnimation(terrainObject);
				}
			}
			terrainObjectList.Clear();			
			
			terrainObjectList = 
				SCGameObjectManager.Instance.GetGameObjectsOfEntityType(SCGameEntityTypes.eSCGameEntityTypeStore);
			
			count = terrainObjectList.Count;
			for(int index = 0; index < count; index++)
			{
				SCGameObject storeObject = terrainObjectList[index];
				{
					ReloadStoreBanners(storeObject.GetRenderElementRef(), storeObject.GetGameEntityRef());
				}
			}
			terrainObjectList.Clear();
			
			terrainObjectList = 
				SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10108u);
			// Only the first match for entity id 10108u is updated; if there is none, nothing
			// happens.
			if(terrainObjectList.Count > 0)
			{
				SCGameObject chefStore = terrainObjectList[0];
				SCGameObjectManager.Instance.UpdateElementDetailsForEntity(chefStore.GetRenderElementRef(), chefStore.GetGameEntityRef());				
			}			
		}
		
		/// <summary>
		/// Rewrites the store's title text and its side-banner texts. Nothing happens unless the
		/// element is non-null and the entity is an SCUtilityItem.
		/// </summary>
		public void ReloadStoreBanners(Neuron.CRenderElement inElement, SCGameEntity inEntity)
		{
			SCUtilityItem utilityItem = inEntity as SCUtilityItem;
			
			if(inElement != null && utilityItem != null)
			{
				Spine.Unity.SkeletonAnimation renderAnim = null;
				GameObject renderEle = null;
				
				//Finding the skeleton animation for the building
				if((inElement.mParGameObject != null) && (inElement.mParGameObject.transform.childCount > 1))
				{
					renderEle = inElement.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
					renderAnim = renderEle.GetComponent<SkeletonAnimation>();
				}
				else if(inElement.mParGameObject == null && inElement.transform.childCount > 1 && 
				        inElement.transform.GetChild(0).childCount > 0 && 
				        inElement.transform.GetChild(0).GetChild(0).GetComponent<SkeletonAnimation>() != null)
				{
					renderEle = inElement.transform.GetChild(0).GetChild(0).gameObject;
					renderAnim = renderEle.GetComponent<SkeletonAnimation>();
				}
				//Set Title on top of the banner following the top bone
				if(renderAnim != null && renderEle != null)
				{
					// The title is written only if the skeleton has a slot named "text_location"
					// and renderEle also has a child transform of the same name. The text
					// component is expected at that transform's first grandchild.
					Slot topBone = renderAnim.skeleton.FindSlot("text_location");
					if(topBone != null)
					{
						Transform textHolder = renderEle.transform.Find("text_location");
						if(textHolder != null)
						{
							Neuron.CTextImageElement textDisplay = textHolder.GetChild(0).
								GetChild(0).GetComponent<Neuron.CTextImageElement>();
							if(textDisplay != null)
							{
								// Subtype mapping: 3 is chef, 1 is dairy, 2 is meat and 4 is super
								// market. Any other subtype leaves the key empty.
								String storeNameKey = String.Empty;
								if(utilityItem.GetEntitySubType() == 3u)
								{
									storeNameKey = "chef_store_hdr";
								}
								else if(utilityItem.GetEntitySubType() == 1u)
								{
									storeNameKey = "dairy_store_hdr";
								}
								else if(utilityItem.GetEntitySubType() == 2u)
								{
									storeNameKey = "meat_store_hdr";
								}
								else if(utilityItem.GetEntitySubType() == 4u)
								{
									storeNameKey = "super_market_hdr";
								}
								
								SCTextDetails txtDetails = SCTextConfigManager.Instance().GetTextDetails(storeNameKey);
								// The configured text is used as a localization key, with an empty
								// fallback. The title is left unchanged when no details or no text
								// are configured.
								if(txtDetails != null && !String.IsNullOrEmpty(txtDetails.mText))
								{
									textDisplay.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(txtDetails.mText, String.Empty));
								}
							}							
						}
					}
				}

				//Set side banner for that store
				List<int> sideBannerTagsForType = new List<int>();
				// The "store_text" entry of the output places lists the tags of side-banner
				// children. Tags with no matching child are skipped.
				Dictionary<string, List<int>> mViewPlaces = utilityItem.GetOutputPlaces();
				foreach (KeyValuePair<string, List<int>> kvp in mViewPlaces)
				{
					if(kvp.Key == "store_text")
					{
						sideBannerTagsForType = kvp.Value;
						for(int index = 0; index < sideBannerTagsForType.Count; index++)
						{
							Neuron.CRenderElement textEle = inElement.ChildWithTag(sideBannerTagsForType[index]);
							if(textEle != null)
							{
								// Each banner is reset to 0 rotation before the skewed guide
								// animation is loaded onto it.
								textEle.SetRotationAngle(0);
								// Default shrink amount applied on iPad; only a banner whose
								// subtype is not 1 to 4 keeps this value of 10.
								uint sizeOffset = 10;
								
								// On iPad the font shrinks by the subtype's offset: 13, 12, 22 or
								// 12. For example, a meat banner at size 40 becomes size 18 on
								// iPad. On other devices, only the meat banner shrinks, by 6.
								Neuron.CTextImageElement txtButton = textEle.gameObject.GetComponent<Neuron.CTextImageElement>();
								if(utilityItem.GetEntitySubType() == 3u)
								{
									SCTextConfigManager.Instance().ApplyConfigToTextElement(txtButton, "chef_store_hdr");
									SCSchemaManager.Instance.LoadGuideAnimationForElement(textEle, "guide/skewed_text", false, null);
									sizeOffset = 13;
								}
								else if(utilityItem.GetEntitySubType() == 1u)
								{
									SCTextConfigManager.Instance().ApplyConfigToTextElement(txtButton, "dairy_store_hdr");
									SCSchemaManager.Instance.LoadGuideAnimationForElement(textEle, "guide/skewed_text", false, null);
									sizeOffset = 12;
								}
								else if(utilityItem.GetEntitySubType() == 2u)
								{
									SCTextConfigManager.Instance().ApplyConfigToTextElement(txtButton, "meat_store_hdr");
									SCSchemaManager.Instance.LoadGuideAnimationForElement(textEle, "guide/skewed_text", false, null);
									sizeOffset = 22;
									
									//Meat store title is too long in non ipads
									//We cannot scale down more as we need the anim to spill over few pixels
									if(!SCUtilities.IsDeviceIPad() && txtButton != null)
									{
										txtButton.SetFontWithSize(txtButton.GetFontName(), txtButton.GetFontSize() - 6, true);
									}
								}
								else if(utilityItem.GetEntitySubType() == 4u)
								{
									SCTextConfigManager.Instance().ApplyConfigToTextElement(txtButton, "super_market_hdr");
									// Subtype 4 uses the flipped skewed animation; the other three
									// subtypes use the plain one.
									SCSchemaManager.Instance.LoadGuideAnimationForElement(textEle, "guide/skewed_text_flip", false, null);
									sizeOffset = 12;
								}
								
								if(SCUtilities.IsDeviceIPad() && txtButton != null)
								{
									txtButton.SetFontWithSize(txtButton.GetFontName(), txtButton.GetFontSize() - sizeOffset, true);
								}
							}
						}
					}
				}
			}
		}		
		
		#region Show animation when an Page is unlocked
		
		/// <summary>
		/// Spawns inCount icons at the top centre of the object's frame. Each falls with a bounce
		/// ease to a random x across the object's width, at y = origin + height. With inCount 0
		/// nothing is spawned. With inCount 1, the single icon is both the first and the last, so
		/// it carries the value label and the dialog trigger together.
		/// </summary>
		public void ShowXPFallAnimationFrom(uint inObjectId, int inXPVal, int inCount)
		{
			SCGameObject animObj = SCGameObjectManager.Instance.GetGameObjectFromId(inObjectId);
			if (animObj != null)
			{
				Neuron.CRenderElement animEle = animObj.GetRenderElementRef();

				Neuron.CRect objectFrame = animEle.GetFrame();

				// The start frame is 82 x 82, with its origin at the object's horizontal midpoint
				// and top edge.
				Neuron.CRect initialAnimFrame = Neuron.CGeometry.CRectMake(objectFrame.origin.x + (objectFrame.size.width / 2), objectFrame.origin.y, 82, 82);
			
				List<String> animGraphics = new List<String>();
				animGraphics.Add("assets/images/ui_graphics/gameplay_scene/xp_icon.png");				
			
				for (int index = 0; index < inCount; index++)
				{
					Neuron.CRenderElement newAnimEle = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement(false);
					newAnimEle.SetGraphics(animGraphics);

                    newAnimEle.SetFrame(initialAnimFrame, false);

					// The last icon becomes the points display. It gets a "+value" label, is moved
					// up by its own height (82), and is scaled to 0.85. Because the origin moved,
					// its fall distance, and so its duration, is longer than the others'.
					if (index == inCount - 1)
					{
						Neuron.CTextImageElement txtButton = new GameObject().AddComponent<Neuron.CTextImageElement>();
						// The label frame is centred on its parent: (-42, -39) with size 84 x 78.
						txtButton.renderElement.SetFrame(Neuron.CGeometry.CRectMake(-42, -39, 84, 78), false);
						SCTextConfigManager.Instance().ApplyConfigToTextElement(txtButton, "xp_fall_count_txt");
						txtButton.SetText(String.Format("+{0}", inXPVal));
						txtButton.renderElement.SetIsVisible(true);
						newAnimEle.AddChild(txtButton.renderElement, false);
						txtButton.renderElement.Release();

						initialAnimFrame.origin.y -= initialAnimFrame.size.height;
                        newAnimEle.SetFrame(initialAnimFrame, false);
                        
						List<String> animGraphicsB = new List<String>();
						animGraphicsB.Add("assets/images/ui_graphics/gameplay_scene/xp_points_display.png");
						newAnimEle.SetGraphics(animGraphicsB);
						newAnimEle.SetScaleValue(Neuron.CGeometry.CPointMake(0.85f, 0.85f));
					}
					
					// Random.value falls in [0, 1], so the int cast gives a whole-pixel offset
					// from 0 up to the full width.
					float xInc = (int)((UnityEngine.Random.value) * objectFrame.size.width);
					float yInc = objectFrame.size.height;

					Neuron.CPoint randPos = Neuron.CGeometry.CPointMake(objectFrame.origin.x + xInc, objectFrame.origin.y + yInc);

					// Fall speed is a constant 200 units per second; for example, a distance of
					// 300 gives a 1.5 s fall.
					float duration = Neuron.CGeometry.CDistanceBetweenPoints(randPos, initialAnimFrame.origin) / 200.0f;
		
					float zorder = animEle.GetZorder();
					// yInc is the full height, so for a positive height only the x test decides.
					// Landing in the left half puts the icon 10 below the object's z-order, and
					// the right half puts it 10 above.
					if (xInc < (objectFrame.size.width * 0.5f) || yInc < (objectFrame.size.height * 0.5f))
					{
						zorder -= 10;
					}
					else
					{
						zorder += 10;		
					}
										
					newAnimEle.SetZOrder(zorder);
					
					Neuron.CRenderElement parentEle = animEle.GetParentElement();
					parentEle.AddChild(newAnimEle,false);

				    Neuron.CBezierCurveMoveAnimation anim = new Neuron.CBezierCurveMoveAnimation();
				    anim.Init(duration,randPos);
				    Neuron.CEaseBase ease = new Neuron.CEaseBounceOut();
				    anim.SetEase(ease);
				    anim.SetHandlerTarget(this);
				    anim.SetAnimationDidEndSelector(XpFallAnimationDidComplete);
				    newAnimEle.AddAnimation(anim);
					// Only the first icon stores the value via SetInfo, so only its completion
					// opens the collectible dialog, once per call.
					if (index == 0)
					{
						int val = 0;
						val = inXPVal;
						newAnimEle.SetInfo(val);
					}

					newAnimEle.Release();
				}
			}
		}
		
		/// <summary>
		/// The finished animation's receiver is the icon. It fades to 0.01 alpha over 3 s and is
		/// detached after 4 s, after the fade has ended.
		/// </summary>
		public void XpFallAnimationDidComplete(System.Object inAnimation)
		{
			Neuron.CAnimation objectAnimation = (Neuron.CAnimation)inAnimation;
			System.Object obj = objectAnimation.GetAnimationReceiver();
			Neuron.CRenderElement animEle = (Neuron.CRenderElement)obj;
			if (animEle != null)
			{
				Neuron.CFadeAnimation fadeout = new Neuron.CFadeAnimation().Init(3.0f,0.01f);
				animEle.AddAnimation(fadeout);
				animEle.PerformSelectorAfterDelay(new Neuron.CSelector(animEle.RemoveFromParent),4.0f);
				System.Object data = animEle.GetInfo();
				if (data != null)
				{
					// The stored info is unboxed back to the int the XP value was set with.
					int dataVal = (int)data;
					// Shows the dialog for the first entity in the collectible list requested with
					// argument 10, passing the stored value. If the list is empty, no dialog is
					// shown.
					List<SCGameEntity> collectibleList = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeCollectible, 10);
					if (collectibleList.Count > 0)
					{
						SCGameEntity entity = collectibleList[0];
						if (entity != null) {
							SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowCollectibleCollectedDialog(entity.GetEntityID(), dataVal, false, false, 3);
						}
					}
				}
			}
		}

		public void creditedAndroidGift()
		{
			mShowTutorial = true;
		}
		
		/// <summary>
		/// Shows the first object with entity id 10118u and plays the fall guide animation on it.
		/// The burst effect starts only when that animation ends, through
		/// ShowFortuneHutUnlockAnimation.
		/// </summary>
		public void ShowFortuneHutFallAnimation()
		{
			List<SCGameObject> fortuneHutObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10118u);
			if (fortuneHutObjects.Count > 0)
			{
				SCGameObject fhObject = fortuneHutObjects[0];
				Neuron.CRenderElement pEle = fhObject.GetRenderElementRef();
							
				pEle.SetIsVisible(true);
				SCSchemaManager.Instance.LoadGuideAnimationForElement(pEle, "guide/fall_anim", false, ShowFortuneHutUnlockAnimation);
			}
		}

		/// <summary>
		/// Plays five ribbon_fly spine bursts on the first object with entity id 10118u. Each burst
		/// is sized like the hut and placed relative to it: the four corners at plus or minus half
		/// its width and height, plus one at (0, 0). Each burst detaches itself through
		/// FortuneHutBlastAnimDidEnd.
		/// </summary>
		public void ShowFortuneHutUnlockAnimation(System.Object inObject)
		{
			
			List<SCGameObject> fortuneHutObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10118u);
			if (fortuneHutObjects.Count > 0)
			{
				SCGameObject fhObject = fortuneHutObjects[0];
				Neuron.CRenderElement pEle = fhObject.GetRenderElementRef();
				if (pEle != null)
				{
					Neuron.CRenderElement explode = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement(false);

					Neuron.CRect ehFrame = pEle.GetFrame();
			
					explode.SetFrame(Neuron.CGeometry.CRectMake(-ehFrame.size.width/2, -ehFrame.size.height/2, ehFrame.size.width, ehFrame.size.height), false);
					
					explode.SetIsVisible(true);
					pEle.AddChild(explode,false);
					
					// The spine animations load into the render scene of the game scene held by
					// the UI manager.
					SCTileMapScene gameScene = SCUserInterfaceManager.Instance().GetGameScene();
					SCSchemaManager.Instance.LoadSpineAnimationForElement(explode,gameScene.renderScene,"particles/ribbon_fly", String.Empty, false, 0, FortuneHutBlastAnimDidEnd);
					
					explode.Release();
					explode = null;	
					
					explode = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement(false);
										
					explode.SetFrame(Neuron.CGeometry.CRectMake(ehFrame.size.width/2, -ehFrame.size.height/2, ehFrame.size.width, ehFrame.size.height), false);
											
					explode.SetIsVisible(true);
					pEle.AddChild(explode,false);
										
					SCSchemaManager.Instance.LoadSpineAnimationForElement(explode,gameScene.renderScene,"particles/ribbon_fly", String.Empty, false, 0, FortuneHutBlastAnimDidEnd);
					
					explode.Release();
					explode = null;	

					explode = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement(false);
					explode.SetFrame(Neuron.CGeometry.CRectMake(0, 0, ehFrame.size.width, ehFrame.size.height), false);
					explode.SetIsVisible(true);
					pEle.AddChild(explode,false);
					SCSchemaManager.Instance.LoadSpineAnimationForElement(explode,gameScene.renderScene,"particles/ribbon_fly", String.Empty, false, 0, FortuneHutBlastAnimDidEnd);
					
					
					explode.Release();
					explode = null;	

					explode = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement(false);
					explode.SetFrame(Neuron.CGeometry.CRectMake(-ehFrame.size.width/2, ehFrame.size.height/2, ehFrame.size.width, ehFrame.size.height), false);
					explode.SetIsVisible(true);
					pEle.AddChild(explode,false);
					SCSchemaManager.Instance.LoadSpineAnimationForElement(explode,gameScene.renderScene,"particles/ribbon_fly", String.Empty, false, 0, FortuneHutBlastAnimDidEnd);				
					
					explode.Release();
					explode = null;	

					explode = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement(false);
					explode.SetFrame(Neuron.CGeometry.CRectMake(ehFrame.size.width/2, ehFrame.size.height/2, ehFrame.size.width, ehFrame.size.height), false);
					explode.SetIsVisible(true);
					pEle.AddChild(explode,false);
					SCSchemaManager.Instance.LoadSpineAnimationForElement(explode,gameScene.renderScene,"particles/ribbon_fly", String.Empty, false, 0, FortuneHutBlastAnimDidEnd);
					
					explode.Release();
					explode = null;	
				}
			}
		}
		
		/// <summary>
		/// Expects the finished burst element as its argument. It is cast directly, so the argument
		/// must be a CRenderElement or null.
		/// </summary>
		public void FortuneHutBlastAnimDidEnd(System.Object inObject)
		{
			Neuron.CRenderElement animEle = (Neuron.CRenderElement)inObject;
			if(animEle != null)
			{
				animEle.RemoveFromParent();
			}
		}
		
		/// <summary>
		/// Uses the same five-burst layout as the fortune hut, for any object id, and reuses
		/// FortuneHutBlastAnimDidEnd to detach each burst.
		/// </summary>
		public void ShowObjectUnlockAnimation(int inObjectId)
		{
			SCGameObject sObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint) inObjectId);
			if (sObject != null)
			{
				Neuron.CRenderElement pEle = sObject.GetRenderElementRef();
				if (pEle != null)
				{
					Neuron.CRenderElement explode = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement(false);
					
					Neuron.CRect ehFrame = pEle.GetFrame();
					
					explode.SetFrame(Neuron.CGeometry.CRectMake(-ehFrame.size.width/2, -ehFrame.size.height/2, ehFrame.size.width, ehFrame.size.height),false);
					
					explode.SetIsVisible(true);
					pEle.AddChild(explode,false);
					
					SCTileMapScene gameScene = SCUserInterfaceManager.Instance().GetGameScene();
					SCSchemaManager.Instance.LoadSpineAnimationForElement(explode,gameScene.renderScene,"particles/ribbon_fly", String.Empty, false, 0, FortuneHutBlastAnimDidEnd);
					
					explode.Release();
					explode = null;	
					
					explode = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement(false);
					
					explode.SetFrame(Neuron.CGeometry.CRectMake(ehFrame.size.width/2, -ehFrame.size.height/2, ehFrame.size.width, ehFrame.size.height),false);
					
					explode.SetIsVisible(true);
					pEle.AddChild(explode,false);
					
					SCSchemaManager.Instance.LoadSpineAnimationForElement(explode,gameScene.renderScene,"particles/ribbon_fly", String.Empty, false, 0, FortuneHutBlastAnimDidEnd);
					
					explode.Release();
					explode = null;	
					
					explode = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement(false);
					explode.SetFrame(Neuron.CGeometry.CRectMake(0, 0, ehFrame.size.width, ehFrame.size.height),false);
					explode.SetIsVisible(true);
					pEle.AddChild(explode,false);
					SCSchemaManager.Instance.LoadSpineAnimationForElement(explode,gameScene.renderScene,"particles/ribbon_fly", String.Empty, false, 0, FortuneHutBlastAnimDidEnd);
					
					
					explode.Release();
					explode = null;	
					
					explode = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement(false);
					explode.SetFrame(Neuron.CGeometry.CRectMake(-ehFrame.size.width/2, ehFrame.size.height/2, ehFrame.size.width, ehFrame.size.height),false);
					explode.SetIsVisible(true);
					pEle.AddChild(explode,false);
					SCSchemaManager.Instance.LoadSpineAnimationForElement(explode,gameScene.renderScene,"particles/ribbon_fly", String.Empty, false, 0, FortuneHutBlastAnimDidEnd);				
					
					explode.Release();
					explode = null;	
					
					explode = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement(false);
					explode.SetFrame(Neuron.CGeometry.CRectMake(ehFrame.size.width/2, ehFrame.size.height/2, ehFrame.size.width, ehFrame.size.height),false);
					explode.SetIsVisible(true);
					pEle.AddChild(explode,false);
					SCSchemaManager.Instance.LoadSpineAnimationForElement(explode,gameScene.renderScene,"particles/ribbon_fly", String.Empty, false, 0, FortuneHutBlastAnimDidEnd);
					
					explode.Release();
					explode = null;	
				}
			}
		}

		/// <summary>
		/// Adds an invisible 82 x 90 holder to inEle and plays a spine animation on it, at 1.5
		/// times speed. For a 200 x 100 parent, the holder is placed at x = (200 + 82) / 2 = 141
		/// and y = 100 + 90 = 190. An empty name falls back to ribbon_fly. Without a callback,
		/// TerrainSpecialAnimDidEnd detaches the holder.
		/// </summary>
		public void ShowSpecialAnimForElement(Neuron.CRenderElement inEle, String inAnim = "", String inAssetPath = "", Neuron.AniamtionSelector inDidEndSel = null)
		{
			Neuron.CRenderElement animEle = Neuron.SCUnityAnimationController.Instance().GetClonedRenderElement(false);
			
			animEle.SetFrame(Neuron.CGeometry.CRectMake(0,0, 82, 90), false);
			animEle.ClearGraphics();
			animEle.SetColor(SCDefaults.SC_CLEAR_COLOR);
			inEle.AddChild(animEle, false);
			
			Neuron.CRect animFrame = animEle.GetFrame();
			animFrame.origin.x =(inEle.GetFrame().size.width + animFrame.size.width) / 2;
			animFrame.origin.y = inEle.GetFrame().size.height + animFrame.size.height;
			
			animEle.SetFrame(animFrame, false);
			animEle.Release();

			String animName = inAnim;
			if(animName.Length == 0)
			{
				animName = "particles/ribbon_fly";
			}

			// set the speed for animation
            SCSchemaManager.Instance.LoadSpineAnimationForElement(animEle, renderScene, animName, String.Empty, false, 0, (inDidEndSel != null)?inDidEndSel:TerrainSpecialAnimDidEnd);
			// The speed is set only when loading added children. The skeleton is expected on the
			// holder's first grandchild.
			if(animEle.transform.childCount > 0)
			{
				GameObject spineBin = animEle.transform.GetChild(0).GetChild(0).gameObject;
				SkeletonAnimation skeleAnim = spineBin.GetComponent<SkeletonAnimation>();
				skeleAnim.state.TimeScale = 1.5f;
			}			
		}
		
		/// <summary>
		/// Unlike FortuneHutBlastAnimDidEnd, this one type-checks first, so an argument that is not
		/// a render element is ignored.
		/// </summary>
		public void TerrainSpecialAnimDidEnd(System.Object inObject)
		{
            if (inObject is Neuron.CRenderElement)
            {
                Neuron.CRenderElement animEle = (Neuron.CRenderElement)inObject;
                if (animEle != null)
                {
                    animEle.RemoveFromParent();
                }
            }
		}

		#endregion
		
		
		/// <summary>
		/// Returns true once mScreenZoomVal has reached or passed below mMinZoomValue. For example,
		/// a value of 0.5 against a minimum of 0.5 counts as at max.
		/// </summary>
		public bool IsScreenZoomValueAtMax()
		{
			bool isAtMax = false;
			if(mScreenZoomVal <= mMinZoomValue)
			{
				isAtMax = true;
			}
			return isAtMax;
		}
	}
}

/*
 * Sets the on-screen look of game objects in the tile scene: it places and re-textures an object's
 * render element for its current state, prepares Spine skins and preloaded animations when an
 * element is first loaded, and re-sorts the Objects layer. The main flow is day/night switching.
 * SwitchToNightMode stores the flag in mSwitchToNightMode, then calls SwitchMode for every object
 * in mGameObjectsMap, and finally tells the ground base to switch. SwitchMode reads that flag to
 * choose Spine skins, show or hide glow and tagged elements, swap texture names, and call
 * SwitchColor with a per-type night tint; SwitchColor reads the same flag to pick between the
 * default and night color. CheckAndSpownWaiters spawns each waiter entity only when its unlock
 * condition holds and no instance already exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Neuron;
using Spine.Unity;
using UnityEngine;

namespace StarChef
{
	public partial class SCGameObjectManager
	{
        /// <summary>
        /// Bit flag for SwitchColor's inMode: when set, an element is recolored only if its current
        /// color rect has a height above zero. The glow code below sets that height to 0 to hide a
        /// glow and to 1 to show it.
        /// </summary>
        private const int SC_COLOR_MODE_MIX = 1;
        /// <summary>
        /// Bit flag for SwitchColor's inMode: when set, only elements with no sub-elements are
        /// recolored. It can be combined with the mix flag as 3, but every call in this class
        /// passes only the mix flag.
        /// </summary>
        private const int SC_COLOR_MODE_SHADED = 2;

		/// <summary>
		/// Re-lays out an object after its state changes. It computes the cell frame from the
		/// object's tile position, entity and state on the "Objects" layer, applies that frame to
		/// the object's render element, and re-textures the item child for the same state. A null
		/// object does nothing. The entity is cast to SCTiledGameEntity, so any other entity type
		/// throws InvalidCastException at that cast.
		/// </summary>
		public void UpdateGameObjectForState(SCGameObject inGameObject)
		{
			if(inGameObject != null)
			{
				CTileMap sceneTilemap = mTilemapScene.GetTileMapInfo();
				SCGameEntity gameEntity = inGameObject.GetGameEntityRef();
				string tileMapLayer = "Objects";
				CPoint temp = inGameObject.GetTilePosition();
				// The object state, cast to int, is what makes GetCellFrame return a
				// state-specific frame; the tile coordinates are cast to uint, so they are
				// expected to be non-negative.
				CRect objectFrame = GetCellFrame(sceneTilemap,tileMapLayer,(uint)temp.x,(uint)temp.y,gameEntity,(int)inGameObject.GetObjectState(),false);

				CRenderElement parentElement = inGameObject.GetRenderElementRef();
				parentElement.SetFrame(objectFrame);

				CControlElement ctrlElement = parentElement.GetComponent<CControlElement>();
				// ReferenceEquals checks only for a real null reference and bypasses the equality
				// operator that UnityEngine.Object overloads.
				if(!object.ReferenceEquals(ctrlElement,null))
				{
					ctrlElement.ResetAlphaCheck();
				}
				
				CRenderElement childElement = parentElement.ChildWithTag(SC_OBJECT_ITEM_ELE_TAG);

				// Dimension is the entity's footprint in tiles; GetRectSizeForTileSize converts
				// that footprint to the on-screen rect size.
				CSize entityDimension = ((SCTiledGameEntity)gameEntity).GetDimension();
				int cellGap = ((SCTiledGameEntity)gameEntity).GetCellGap();
				CSize tileRectSize = sceneTilemap.GetRectSizeForTileSize(entityDimension);
				CSize selSize = tileRectSize;

				if(childElement != null)
				{
                    // The item child keeps the size of the object frame but gets its origin set to
                    // CPointZero, so only the frame's size carries over from the parent's
                    // placement.
                    CRect frameForItem = objectFrame;
                    frameForItem.origin = CGeometry.CPointZero;
                    childElement.SetFrame(frameForItem);
                    SetTextureForElement(childElement,gameEntity,false,(int)inGameObject.GetObjectState());
                    
					// With a positive cell gap, the footprint is padded by the gap on every side
					// before conversion; for example, a 2x2 entity with gap 1 is measured as 4x4
					// tiles.
					if(cellGap>0)
					{
                        selSize = sceneTilemap.GetRectSizeForTileSize(CGeometry.CSizeMake(entityDimension.width+(2*cellGap),entityDimension.height+(2*cellGap)));
					}
					else
					{
						// Without a gap, half of one tile is added on each axis:
						// tileRectSize.width / entityDimension.width is the width of a single
						// tile. For example, 128 wide over 2 tiles is 64 per tile, which adds 32.
						selSize.width += (tileRectSize.width/entityDimension.width)*0.5f;
						selSize.height+= (tileRectSize.height/entityDimension.height)*0.5f;
					}
				}
			}
		}

        /// <summary>
        /// Sets the starting visuals for an entity's element. It applies a "day" skin and a looping
        /// "idle" animation to the Spine rig, overrides the skin for specific entity IDs, and then
        /// loads each preloaded animation into its tagged child elements. The explicit cast to
        /// SCUtilityItem throws for any other entity type; a null entity passes the cast as null
        /// and the whole body is skipped.
        /// </summary>
        public void LoadInitialStateForElement(SCGameEntity inEntity,CRenderElement inElement)
        {
            SCUtilityItem utilityItem = (SCUtilityItem)inEntity;

            CRenderElement childElement = null;

            // The item child is preferred; when there is none, the element passed in is styled
            // directly.
            if((childElement = (inElement.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG,false))) == null)
            {
                childElement = inElement;
            }

            if((utilityItem != null) && (childElement != null))
            {
                uint entityId = utilityItem.GetEntityID();

                SkeletonAnimation skeletonAnimation = null;
                
                // The Spine rig is expected at child 0, grandchild 0 of the parent game object.
                // Child 0 must also have a child of its own for the rig to be read.
                if(childElement.mParGameObject != null && childElement.mParGameObject.transform.childCount > 1 && childElement.mParGameObject.transform.GetChild(0).childCount > 0)
                {
                    GameObject spineHolder = childElement.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
                    skeletonAnimation = spineHolder.GetComponent<SkeletonAnimation>();

                    // The "day" skin is applied only when the rig's skeleton data defines it, so
                    // rigs without one keep their current skin.
                    if(skeletonAnimation != null && skeletonAnimation.skeleton != null && skeletonAnimation.skeleton.data != null && skeletonAnimation.skeleton.data.FindSkin("day") != null)
                    {
                        skeletonAnimation.skeleton.SetSkin("day");
                        skeletonAnimation.skeleton.SetSlotsToSetupPose();
                    }

                    // The "idle" animation loops when the rig has one.
                    if(skeletonAnimation != null && skeletonAnimation.skeletonDataAsset.GetSkeletonData(true).FindAnimation("idle") != null)
                    {
                        skeletonAnimation.state.SetAnimation(0,"idle",true);
                    }
                    
                    // The fixed-ID skins are applied after "day", so for these IDs they replace
                    // it. The IDs are all different, so at most one of these blocks runs. None of
                    // them checks FindSkin first.
                    if(skeletonAnimation != null)
                    {   
                        if(entityId == 3342)
                        {
                            skeletonAnimation.skeleton.SetSkin("lamp_0001");
                        }

                        if(entityId == 3343)
                        {
                            skeletonAnimation.skeleton.SetSkin("lamp_0002");
                        }

                        if(entityId == 3344)
                        {
                            skeletonAnimation.skeleton.SetSkin("lamp_0003");
                        }

                        if(entityId == 3345)
                        {
                            skeletonAnimation.skeleton.SetSkin("lamp_0004");
                        }

                        if(entityId == 3167)
                        {
                            skeletonAnimation.skeleton.SetSkin("kitchen_white_exhaust");
                        }

                        if(entityId == 3269)
                        {
                            skeletonAnimation.skeleton.SetSkin("kitchen_blue_exhaust");
                        }

                        if(entityId == 3270)
                        {
                            skeletonAnimation.skeleton.SetSkin("kitchen_yellow_exhaust");
                        }

                        if(entityId == 3131)
                        {
                            skeletonAnimation.skeleton.SetSkin("pillar_blue");
                        }

                        if(entityId == 3346)
                        {
                            skeletonAnimation.skeleton.SetSkin("macaw_red");
                        }

                        if(entityId == 3347)
                        {
                            skeletonAnimation.skeleton.SetSkin("macaw_blue");
                        }

                        if(entityId == 3348)
                        {
                            skeletonAnimation.skeleton.SetSkin("macaw_green");
                        }

                        if(entityId == 3350)
                        {
                            skeletonAnimation.skeleton.SetSkin("garden_macaw_green");
                        }

                        if(entityId == 3352)
                        {
                            skeletonAnimation.skeleton.SetSkin("garden_macaw_red");
                        }

                        if(entityId == 3353)
                        {
                            skeletonAnimation.skeleton.SetSkin("garden_macaw_blue");
                        }

                        if(entityId == 3354)
                        {
                            skeletonAnimation.skeleton.SetSkin("garden_macaw_mixed");
                        }

                        // In the Spine runtime, changing the skin does not refresh slots that
                        // already show an attachment. Resetting slots to the setup pose makes the
                        // newly set skin's attachments visible.
                        skeletonAnimation.skeleton.SetSlotsToSetupPose();
                    }
                }

                // Only place infos marked mIsPreloaded are loaded here. Each one lists the child
                // tags where its animation mAnimName should appear.
                List<SCAnimationPlaceInfo> preloadedAnimationList = utilityItem.GetAnimationPlaceInfos();

                foreach(SCAnimationPlaceInfo animPlaceInfo in preloadedAnimationList)
                {
                    if(animPlaceInfo.mIsPreloaded)
                    {
                        string currentAnimationName = animPlaceInfo.mAnimName;
                        List<int> currentAnimationPlaceTags = animPlaceInfo.mTags;

                        // A tagged element gets the animation only when that element exists and
                        // the info's mIndex equals placeIndex.
                        int placeIndex = 0;

                        for(int placeIter = 0;placeIter < currentAnimationPlaceTags.Count; placeIter++)
                        {
                            CRenderElement animElement = childElement.ChildWithTag(currentAnimationPlaceTags[placeIter],false);

                            // The base image folder comes from the entity's type and subtype; it
                            // is recomputed for every tag.
                            string animImagePath = SCGameEntityManager.Instance.GetImagePath(utilityItem.GetEntityType(),(int)utilityItem.GetEntitySubType());
                            
                            string extendedImagePath = utilityItem.GetExtendedImagePath(currentAnimationPlaceTags[placeIter]);

                            // A non-empty extended path for the tag is joined to the base with
                            // "/": base "x" and extended "y" give "x/y". An empty extended path
                            // leaves the base unchanged.
                            if(extendedImagePath.Length > 0)
                            {
                                animImagePath = animImagePath+"/"+extendedImagePath;
                            }

                            if((animElement != null) && (placeIndex == animPlaceInfo.mIndex))
                            {
                                // Existing animations on the element are removed before the load,
                                // so a repeat call replaces what is there instead of adding to it.
                                animElement.RemoveAllAnimations();
                                SCSchemaManager.Instance.LoadAnimationForElement(animElement,mTilemapScene.renderScene,currentAnimationName,string.Empty,animImagePath,true);

                                // When the load produced a container with an Animator, the current
                                // state on layer 0 is replayed from normalized time 0, so the
                                // animation starts from its beginning.
                                if((animElement.gameObject.transform.childCount > 0) && (animElement.m_Container!=null))
                                {
                                    GameObject spineHolder = animElement.m_Container.gameObject;
                                    Animator spineAnimator = spineHolder.GetComponent<Animator>();
                                    
                                    if(spineAnimator != null)
                                    {
                                        AnimatorStateInfo stateInfo = spineAnimator.GetCurrentAnimatorStateInfo(0);
                                        spineAnimator.Play(stateInfo.fullPathHash,0,0.0f);
                                    }
                                }
                            }
                        }
                    }
                }               
            }
        }

        /// <summary>
        /// Re-sorts the whole "Objects" layer of the scene tilemap, not only the given object. It
        /// does nothing when the scene or that layer is missing.
        /// </summary>
        private void SortElementLayerForObject(SCGameObject inGameObject)
        {
            if(mTilemapScene != null)
            {
                CTileMap sceneTilemap = mTilemapScene.GetTileMapInfo();
                CRenderElement objectLayer = null;

                objectLayer = sceneTilemap.GetTileMapLayerRenderElement("Objects");

                if(objectLayer != null)
                {
                    objectLayer.Sort();
                }
            }
        }

        /// <summary>
        /// Returns the flag that SwitchToNightMode last stored; it starts at its field default
        /// until that method is called.
        /// </summary>
        public bool CanSwitchToNightMode()
        {
            return mSwitchToNightMode;
        }

        /// <summary>
        /// Recolors a render element tree breadth-first: handledList works as a queue, taking the
        /// front entry and appending children at the end. An element whose tag is in
        /// inModeIndependentElementTags is skipped together with its whole subtree, because
        /// children are queued only inside that check. A null root does nothing; the tag list must
        /// be non-null.
        /// </summary>
        public void SwitchColor(CRenderElement inElement,int inMode,List<int> inModeIndependentElementTags,CRect inDefaultModeColor,CRect inNightModeColor)
        {
            if(inElement != null)
            {
                List<CRenderElement> handledList = new List<CRenderElement>();
                CRenderElement currentElement = null;

                handledList.Add(inElement);
                
                while(handledList.Count > 0)
                {
                    currentElement = handledList[0];
                    
                    // Null entries are dropped from the queue without being inspected, and so are
                    // their children.
                    if((currentElement != null) && !inModeIndependentElementTags.Contains(currentElement.GetTag()))
                    {
                        // Only elements that draw graphics are recolored, but their children are
                        // queued either way, so graphics deeper in the tree are still reached.
                        if(currentElement.GetGraphics().Count > 0)
                        {
                            // Worked case for inMode = SC_COLOR_MODE_MIX (1): 1 & 1 is 1, so the
                            // first test fails and the element must have a color height above 0. 1
                            // & 2 is 0, so the leaf-only test passes for every element.
                            if(((inMode & SC_COLOR_MODE_MIX) <= 0) || (currentElement.GetColor().size.height > 0.0f))
                            {
                                if(((((inMode & SC_COLOR_MODE_SHADED) > 0) && (currentElement.GetSubElements().Count == 0)) || ((inMode & SC_COLOR_MODE_SHADED) <= 0)))
                                {
                                    // The night or default color is applied only when the current
                                    // color differs, so calling this repeatedly in the same mode
                                    // leaves matching elements untouched.
                                    if(mSwitchToNightMode)
                                    {
                                        if(!CGeometry.CRectEqualToRect(currentElement.GetColor(),inNightModeColor))
                                        {
                                            currentElement.SetColor(inNightModeColor);
                                        }
                                    }
                                    else
                                    {
                                        if(!CGeometry.CRectEqualToRect(currentElement.GetColor(),inDefaultModeColor))
                                        {
                                            currentElement.SetColor(inDefaultModeColor);
                                        }
                                    }
                                }
                            }
                        }
                        
                        List<CRenderElement> subElementList = currentElement.GetSubElements();

                        for(int subElementIt = 0; subElementIt < subElementList.Count; subElementIt++)
                        {
                            if(subElementList[subElementIt] != null)
                            {
                                handledList.Add(subElementList[subElementIt]);
                            }
                        }
                    }

                    // The front entry is removed only after its children are appended, so the
                    // queue never empties while a subtree still has unvisited nodes.
                    handledList.RemoveAt(0); 
                }
            }
        }

        /// <summary>
        /// Applies the current day/night flag to one game object. It sets day, night or locked
        /// skins on the Spine rigs at child 0 and child 2, builds the list of tags that SwitchColor
        /// must leave alone, and tints the element with a night color chosen by entity type,
        /// subtype or ID. Some types also toggle glow elements, swap texture names or change the
        /// object's running state. At the end, tagged night-only and day-only children are shown or
        /// hidden. A null object does nothing.
        /// </summary>
        public void SwitchMode(SCGameObject inGameObject)
        {
            if(inGameObject != null)
            {

                SCGameEntity gameEntity = inGameObject.GetGameEntityRef();
                
                CRenderElement objectLayer = null;

                // The item child is preferred; without one, the whole object element is used for
                // the Spine rig lookups.
                if((objectLayer = (inGameObject.GetRenderElementRef().ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG,false))) == null)
                {
                    objectLayer = inGameObject.GetRenderElementRef();
                }

                SkeletonAnimation skeletonAnimation = null;
                
                //for switching the items spine skin (only for front end spine items)
                if(objectLayer.mParGameObject != null && objectLayer.mParGameObject.transform.childCount > 1 && objectLayer.mParGameObject.transform.GetChild(0).childCount > 0)
                {
                   

                    // The front rig sits at child 0, grandchild 0. The check above requires more
                    // than one child and at least one grandchild under child 0.
                    GameObject spineHolder = objectLayer.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
                    skeletonAnimation = spineHolder.GetComponent<SkeletonAnimation>();

                    // A skin is switched only when the rig defines it, so a rig with no "night"
                    // skin keeps its current skin at night.
                    if(mSwitchToNightMode)
                    {
                        if((skeletonAnimation != null) && (skeletonAnimation.skeleton.data.FindSkin("night") != null))
                        {
                            skeletonAnimation.skeleton.SetSkin("night");    
                            skeletonAnimation.skeleton.SetSlotsToSetupPose();
                        }
                    }
                    else
                    {
                        if((skeletonAnimation != null)  && (skeletonAnimation.skeleton.data.FindSkin("day") != null))
                        {
                            skeletonAnimation.skeleton.SetSkin("day");  
                            skeletonAnimation.skeleton.SetSlotsToSetupPose();    
                        }
                    }

                    // Checked after the day/night skin, so for this entity the "locked" skin
                    // overrides it while the player's current level is below the entity's unlock
                    // level. For example, with an unlock level of 10 at level 7, the rig shows
                    // "locked".
                    if(gameEntity.GetEntityID() == 10118)
                    {
                        int kLockedinitLvl = gameEntity.GetUnlockLevel();
                        int currLvlNum = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();

                        if(currLvlNum < kLockedinitLvl && (skeletonAnimation != null  && (skeletonAnimation.skeleton.data.FindSkin("locked") != null)))
                        {
                            skeletonAnimation.skeleton.SetSkin("locked");
                            skeletonAnimation.skeleton.SetSlotsToSetupPose();    
                        }
                    }
                }

                // A second rig may sit at child index 2, which needs at least three children. It
                // gets the same day/night skin choice as the front rig, but no locked skin.
                SkeletonAnimation skeletonLightAnimation = null;

                if(objectLayer.mParGameObject != null && objectLayer.mParGameObject.transform.childCount > 2 && objectLayer.mParGameObject.transform.GetChild(2).childCount > 0)
                {
                    GameObject spineHolder = objectLayer.mParGameObject.transform.GetChild(2).GetChild(0).gameObject;
                    skeletonLightAnimation = spineHolder.GetComponent<SkeletonAnimation>();

                    if(mSwitchToNightMode)
                    {
                        if((skeletonLightAnimation != null) && (skeletonLightAnimation.skeleton.data.FindSkin("night") != null))
                        {
                            skeletonLightAnimation.skeleton.SetSkin("night");    
                            skeletonLightAnimation.skeleton.SetSlotsToSetupPose();
                        }
                    }
                    else
                    {
                        if((skeletonLightAnimation != null)  && (skeletonLightAnimation.skeleton.data.FindSkin("day") != null))
                        {
                            skeletonLightAnimation.skeleton.SetSkin("day");  
                            skeletonLightAnimation.skeleton.SetSlotsToSetupPose();    
                        }
                    }
                }

                if(gameEntity != null)
                {
                    SCGameEntityTypes gameEntityType = gameEntity.GetEntityType();
                    uint gameEntitySubType = gameEntity.GetEntitySubType();

                    SCUtilityItem utilityItem = gameEntity as SCUtilityItem;

                    // Three tag lists come from the item's output places: "night_mode" elements
                    // appear only at night, "def_mode" elements only by day, and "ign_mode"
                    // elements are never tinted. Entities that are not SCUtilityItem keep all
                    // three empty.
                    List<int> nightModeOpTags = new List<int>();
        			List<int> defModeOpTags = new List<int>(); 	
        			List<int> ignModeOpTags = new List<int>();

        			Dictionary<string,List<int>> outPutPlaces = new Dictionary<string, List<int>>();
                    
                    if(utilityItem != null)
                    {
                        outPutPlaces = utilityItem.GetOutputPlaces();

                        if(outPutPlaces.ContainsKey("night_mode"))
                        {
                            // ToList makes a new list, so the AddRange and Add calls below change
                            // only these local lists and not the item's output places.
                            nightModeOpTags = outPutPlaces["night_mode"].ToList();
                        }

                        if(outPutPlaces.ContainsKey("def_mode"))
                        {
                            defModeOpTags = outPutPlaces["def_mode"].ToList();
                        }

                        if(outPutPlaces.ContainsKey("ign_mode"))
                        {
                            ignModeOpTags = outPutPlaces["ign_mode"].ToList();
                        }

                        // Night-only elements are added to the ignore list, so SwitchColor does
                        // not tint them; the loop at the end only toggles their visibility.
                        // Day-only elements are not ignored and do get tinted.
                        ignModeOpTags.AddRange(nightModeOpTags); 
                    }

                    // These three tags are excluded from tinting for every entity, including
                    // entities with no output places.
                    ignModeOpTags.Add(SC_OBJECT_BASE_ELE_TAG);
                    ignModeOpTags.Add(SC_ACADEMY_TRAINING_INDICATOR_TAG);
                    ignModeOpTags.Add(SC_ACADEMY_PROFILE_PIC_TAG);

                    CRenderElement gameObjectElement = inGameObject.GetRenderElementRef();
                    CRenderElement childElement = null;

                    // Actors, customers and pool party guests are tinted over their whole object
                    // element. Entity 6022 first gets its night glows handled.
                    if((gameEntityType == SCGameEntityTypes.eSCGameEntityTypeActor) || (gameEntityType == SCGameEntityTypes.eSCGameEntityTypeCustomer) || (gameEntityType == SCGameEntityTypes.eSCGameEntityTypePoolPartyGuest))
                    {
                        childElement = gameObjectElement;
                        
                        // For this entity, the glow search goes three levels deep: facing
                        // elements, their children, and the children of those. An element at the
                        // third level counts as a glow when any of its graphic names contains
                        // "glow_night".
                        if( gameEntity.GetEntityID() == 6022)
                        {
                            if(childElement.GetSubElements().Count > 0)
                            {   
                                List<CRenderElement> animSubElements = childElement.GetSubElements();

                                // Loop through all the facings
                                for(int animSubIter = 0;animSubIter < animSubElements.Count; animSubIter++)
                                {
                                    // Loop through glow
                                    CRenderElement glowElement = childElement.GetSubElements()[animSubIter];
                                    // Each facing is read again by index from GetSubElements,
                                    // which matches animSubElements above as long as the list is
                                    // not changed during the loop.
                                    List<CRenderElement> glowElementSubElements = glowElement.GetSubElements();
                                    for(int glowSubIter = 0; glowSubIter < glowElementSubElements.Count; glowSubIter++)
                                    {
                                        List<CRenderElement> glowGlowElements = glowElementSubElements[glowSubIter].GetSubElements();
                                        for(int glowGlowIter = 0; glowGlowIter < glowGlowElements.Count; glowGlowIter++)
                                        {
                                            CRenderElement currentGlowGlowElement = glowGlowElements[glowGlowIter];
                                            List<string> glowElementGraphics = currentGlowGlowElement.GetGraphics();

                                            for(int glowEleGraphicIt = 0;glowEleGraphicIt < glowElementGraphics.Count;glowEleGraphicIt++)
                                            {
                                                if(glowElementGraphics[glowEleGraphicIt].Contains("glow_night"))
                                                {
                                                    // Visibility follows the night flag, and textures
                                                    // are dropped when switching to day.
                                                    currentGlowGlowElement.SetIsVisible(mSwitchToNightMode);

                                                    if(!mSwitchToNightMode)
                                                    {
                                                        currentGlowGlowElement.RemoveAllTextures();
                                                    }
                                                    // Traced cases: in day mode the glow is hidden, so
                                                    // its alpha and color height become 0; at night
                                                    // while riding, both become 1; at night without
                                                    // riding, the glow stays visible but its alpha and
                                                    // color height are 0. A height of 0 also makes the
                                                    // SwitchColor call below skip this glow, while a
                                                    // height of 1 lets SwitchColor tint it.
                                                    if(!SCDeliveryGuyManager.Instance.IsRiding() || !currentGlowGlowElement.IsVisible()) // If I'm riding, don't hide glow, if it's visible
                                                    {
                                                        currentGlowGlowElement.SetAlpha(0.0f);
                                                        CRect tempRect = currentGlowGlowElement.GetColor();
                                                        tempRect.size.height = 0.0f;
                                                        currentGlowGlowElement.SetColor(tempRect);
                                                    }
                                                    else
                                                    {
                                                        currentGlowGlowElement.SetAlpha(1.0f);
                                                        CRect tempRect = currentGlowGlowElement.GetColor();
                                                        tempRect.size.height = 1.0f;
                                                        currentGlowGlowElement.SetColor(tempRect);
                                                    }
                                                    // Stops after the first matching graphic, so each
                                                    // glow element is updated once even if several of
                                                    // its graphics match.
                                                    break;

                                                }
                                            }
                                        }
                                    }
                                }   
                            }

                            // Entity 6022 uses its own night mix color; every other actor-like
                            // entity uses the actor color.
                            SwitchColor(childElement,SC_COLOR_MODE_MIX,ignModeOpTags,SCDefaults.SC_WHITE_COLOR,SCDefaults.SC_NIGHT_MODE_DELIVERY_GUY_OBJECT_MIX_COLOR);
                        }
                        else
                        {
                            SwitchColor(childElement,SC_COLOR_MODE_MIX,ignModeOpTags,SCDefaults.SC_WHITE_COLOR,SCDefaults.SC_NIGHT_MODE_ACTOR_OBJECT_MIX_COLOR);
                        }
                    }
                    else if(gameEntityType == SCGameEntityTypes.eSCGameEntityTypeStorage)
                    {
                        // Storage and appliance entities are tinted over the whole object element,
                        // each with its own night color.
                        childElement = gameObjectElement;

                        SwitchColor(childElement,SC_COLOR_MODE_MIX,ignModeOpTags,SCDefaults.SC_WHITE_COLOR,SCDefaults.SC_NIGHT_MODE_STORAGE_OBJECT_MIX_COLOR);
                    }
                    else if(gameEntityType == SCGameEntityTypes.eSCGameEntityTypeAppliance)
                    {
                        childElement = gameObjectElement;
                        
                        SwitchColor(childElement,SC_COLOR_MODE_MIX,ignModeOpTags,SCDefaults.SC_WHITE_COLOR,SCDefaults.SC_NIGHT_MODE_APPLIANCE_OBJECT_MIX_COLOR);
                    }
                    else if(gameEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative)
                    {
                        // The night color for decorative entities is chosen in order: two entity
                        // IDs first, then subtype groups. No subtype appears in more than one
                        // group, and a subtype in none of them keeps the general decorative color.
                        childElement = gameObjectElement;

                        CRect currentColor = SCDefaults.SC_NIGHT_MODE_DECORATIVE_OBJECT_MIX_COLOR;
                        
                        if((utilityItem.GetEntityID() == 3241) || (utilityItem.GetEntityID() == 3368)) // Neon sign
                        {
                            // A night color of white makes both modes apply SC_WHITE_COLOR, so
                            // these IDs look the same by day and by night.
                            currentColor = SCDefaults.SC_WHITE_COLOR;
                        }
                        // Trees and plants one
                        else if((gameEntitySubType == 11) || (gameEntitySubType == 24))
                        {
                            currentColor = SCDefaults.SC_NIGHT_MODE_BACKYARD_OBJECT_MIX_COLOR;
                        }
                        //Tables
                        else if((gameEntitySubType == 1)|| (gameEntitySubType == 34) || (gameEntitySubType == 37))
                        {
                            currentColor = SCDefaults.SC_NIGHT_MODE_TABLE_OBJECT_MIX_COLOR;

                            // Table subtypes also change their object state: at night they enter a
                            // running state with "loop" and "end" arguments, and by day they go to
                            // the end state.
                            if(mSwitchToNightMode)
                            {
                                inGameObject.GotoRunningState("loop","end",true);
                            }
                            else
                            {
                                inGameObject.GotoEndState();
                            }
                        }
                        // Chairs
                        else if((gameEntitySubType == 7) || (gameEntitySubType == 35) || (gameEntitySubType == 36))
                        {
                            currentColor = SCDefaults.SC_NIGHT_MODE_CHAIR_OBJECT_MIX_COLOR;
                        }
                        else if((gameEntitySubType == 8)|| (gameEntitySubType == 18) || (gameEntitySubType == 29) || (gameEntitySubType == 38))
                        {
                            currentColor = SCDefaults.SC_NIGHT_MODE_FLOOR_DECOR_OBJECT_MIX_COLOR;
                        }                                        
                        else if((gameEntitySubType == 9)||(gameEntitySubType == 12)||(gameEntitySubType == 19) || (gameEntitySubType == 20) || (gameEntitySubType == 30) || (gameEntitySubType == 31) ||(gameEntitySubType == 22)||(gameEntitySubType == 23) || (gameEntitySubType == 33))
                        {
                            currentColor = SCDefaults.SC_NIGHT_MODE_WALL_DECOR_OBJECT_MIX_COLOR;
                        }                                            
                        else if((gameEntitySubType == 2) || (gameEntitySubType == 4) || (gameEntitySubType == 27) || (gameEntitySubType == 28) || (gameEntitySubType == 16) || (gameEntitySubType == 17) || (gameEntitySubType == 13) || (gameEntitySubType == 6) || (gameEntitySubType == 10) || (gameEntitySubType == 21) || (gameEntitySubType == 32) || (gameEntitySubType == 39) || (gameEntitySubType == 40))
                        {
                            currentColor = SCDefaults.SC_NIGHT_MODE_WALL_OBJECT_MIX_COLOR;
                        }                                            
                        else if((gameEntitySubType == 3) || (gameEntitySubType == 5) || (gameEntitySubType == 14) ||(gameEntitySubType == 15) || (gameEntitySubType == 25) || (gameEntitySubType == 26))
                        {
                            currentColor = SCDefaults.SC_NIGHT_MODE_FLOOR_OBJECT_MIX_COLOR;
                        }

                        // The chosen color is used only as the night color; by day every
                        // decorative element is set back to white.
                        SwitchColor(childElement,SC_COLOR_MODE_MIX,ignModeOpTags,SCDefaults.SC_WHITE_COLOR,currentColor);
                    }
                    else if(gameEntityType == SCGameEntityTypes.eSCGameEntityTypeTerrain)
                    {
                        // Terrain starts from the outside night color. Items in the open-shop ID
                        // list below take a separate path and set isOpenShopItem, which skips the
                        // subtype table that follows.
                        childElement = gameObjectElement;
                        CRect currentColor = SCDefaults.SC_NIGHT_MODE_OUTSIDE_OBJECT_MIX_COLOR;
                        bool isOpenShopItem = false;
                        
                        //small string manipulation to change texture

                        if(utilityItem != null)
                        {
                            if(utilityItem.GetEntityID() == 10087 || utilityItem.GetEntityID() == 10088 || 
                                utilityItem.GetEntityID() == 10107 || utilityItem.GetEntityID() == 10113 || 
                                utilityItem.GetEntityID() == 10180 || utilityItem.GetEntityID() == 10114)
                            {
                                // The front rig gets the object's own skin name, but only when the
                                // rig defines it; this runs after the day/night skin chosen
                                // earlier and replaces it.
                                if(objectLayer.mParGameObject != null && objectLayer.mParGameObject.transform.childCount > 1 && objectLayer.mParGameObject.transform.GetChild(0).childCount > 0)
                                {  
                                    GameObject spineHolder = objectLayer.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
                                    skeletonAnimation = spineHolder.GetComponent<SkeletonAnimation>();
                                    string skineName = inGameObject.GetSkineName();

                                    if((skeletonAnimation != null) && (skeletonAnimation.skeleton.data.FindSkin(skineName) != null))
                                    {
                                        skeletonAnimation.skeleton.SetSkin(skineName);    
                                        skeletonAnimation.skeleton.SetSlotsToSetupPose();
                                    }
                                }

                                // Tags from "open_shop" and "open_shop_r" are merged into one
                                // list. Either key may be missing, and then that part adds
                                // nothing.
                                List<int> open_shop_tags = new List<int>();

                                if(outPutPlaces.ContainsKey("open_shop"))
                                {
                                    open_shop_tags = outPutPlaces["open_shop"].ToList();
                                }

                                if(outPutPlaces.ContainsKey("open_shop_r"))
                                {
                                    List<int> open_shop_tags_r = outPutPlaces["open_shop_r"].ToList();
                                    open_shop_tags.AddRange(open_shop_tags_r);
                                }

                                for(int open_shop_iter = 0; open_shop_iter < open_shop_tags.Count; open_shop_iter++)
                                {
                                    CRenderElement currentOpenShopEle = childElement.ChildWithTag(open_shop_tags[open_shop_iter]);

                                    if(currentOpenShopEle != null && currentOpenShopEle.GetGraphics().Count > 0)
                                    {
                                        // Only the first graphic of each open-shop element is
                                        // inspected and rewritten.
                                        string orignalCurrentOpenShopGraphicName = currentOpenShopEle.GetGraphics()[0];

                                        string newCurrentOpenShopGraphicName = orignalCurrentOpenShopGraphicName;

                                        if(mSwitchToNightMode)
                                        {
                                            // At night, "_night" is inserted before the dot unless
                                            // it is already there, for example "sign.png" becomes
                                            // "sign_night.png". By day, "sign_night.png" goes back
                                            // to "sign.png". The LastIndexOf guard keeps repeated
                                            // switches to the same mode from adding the suffix
                                            // twice.
                                            if(orignalCurrentOpenShopGraphicName.LastIndexOf("_night.") == -1)
                                            {
                                                newCurrentOpenShopGraphicName = orignalCurrentOpenShopGraphicName.Replace(".","_night.");
                                            }
                                        }
                                        else
                                        {
                                            if(orignalCurrentOpenShopGraphicName.LastIndexOf("_night.") != -1)
                                            {
                                                newCurrentOpenShopGraphicName = orignalCurrentOpenShopGraphicName.Replace("_night.",".");
                                            }
                                        }

                                        currentOpenShopEle.SetGraphics(SCUtilities.GetStringArray(newCurrentOpenShopGraphicName));
                                    }
                                }

                                // The first sub-element is treated as the animation layer. Its
                                // direct children whose first graphic contains "glow_night" are
                                // shown with alpha 1 at night, and are hidden with alpha 0 and
                                // their textures dropped by day.
                                if(childElement.GetSubElements().Count > 0)
                                {
                                    CRenderElement animationLayer = childElement.GetSubElements()[0];
            
                                    List<CRenderElement> animSubElements = animationLayer.GetSubElements();

                                    // Loop through all the facings
                                    for(int animSubIter = 0;animSubIter < animSubElements.Count; animSubIter++)
                                    {
                                        // Loop through glow
                                        CRenderElement currentSubAnimationElement = animSubElements[animSubIter];

                                        List<string> glowElementGraphics = currentSubAnimationElement.GetGraphics();

                                        if(glowElementGraphics.Count > 0 && glowElementGraphics[0].Contains("glow_night"))
                                        {
                                            currentSubAnimationElement.SetIsVisible(mSwitchToNightMode);

                                            if(mSwitchToNightMode)
                                            {
                                                currentSubAnimationElement.SetAlpha(1.0f);
                                            }
                                            else
                                            {
                                                currentSubAnimationElement.SetAlpha(0.0f);
                                            }

                                            if(!mSwitchToNightMode)
                                            {
                                                currentSubAnimationElement.RemoveAllTextures();
                                            }

                                            // Each glow tag is added to the ignore list once, so
                                            // the tint below does not darken the glow.
                                            if(!ignModeOpTags.Contains(currentSubAnimationElement.GetTag()))
                                            {
                                                ignModeOpTags.Add(currentSubAnimationElement.GetTag());
                                            }
                                        }
                                    }
                                }

                                // Open-shop elements are also excluded from tinting, so their
                                // swapped textures are drawn untinted.
                                ignModeOpTags.AddRange(open_shop_tags);

                                currentColor = SCDefaults.SC_NIGHT_MODE_FOOD_TRUCK_OBJECT_MIX_COLOR;
                                
                                SwitchColor(childElement,SC_COLOR_MODE_MIX,ignModeOpTags,SCDefaults.SC_WHITE_COLOR,currentColor);

                                isOpenShopItem = true;
                            }
                        } 

                        // Open-shop items skip this subtype table, but they still reach the
                        // SwitchColor call after it with the food-truck color they already
                        // received.
                        if(!isOpenShopItem)
                        {
                            // These subtypes, and subtype 7 or 6 combined with the listed IDs or a
                            // restaurant board ID, use a fixed color built inline instead of one
                            // from SCDefaults.
                            if((gameEntitySubType == 17) || (gameEntitySubType == 14) || (gameEntitySubType == 28) || (gameEntitySubType == 27) || (gameEntitySubType == 25) || ((gameEntitySubType == 7) && (utilityItem != null) && ((utilityItem.GetEntityID() == 10102)|| SCGameEntityManager.Instance.IsEntityIdRestaurantBoard(utilityItem.GetEntityID()) || (utilityItem.GetEntityID() == 10040) || (utilityItem.GetEntityID() == 10103) || (utilityItem.GetEntityID() == 10104) || (utilityItem.GetEntityID() == 10095) || (utilityItem.GetEntityID() == 10115) || (utilityItem.GetEntityID() == 10106) || (utilityItem.GetEntityID() == 10116) || (utilityItem.GetEntityID() == 10179) || (utilityItem.GetEntityID() == 10118) || (utilityItem.GetEntityID() == 10162) || (utilityItem.GetEntityID() == 10170) || (utilityItem.GetEntityID() == 10171) || (utilityItem.GetEntityID() == 10172) || (utilityItem.GetEntityID() == 10176) || (utilityItem.GetEntityID() == 10177))) || ((gameEntitySubType == 6) && (utilityItem != null) && ((utilityItem.GetEntityID() == 10162) || (utilityItem.GetEntityID() == 10155) || (utilityItem.GetEntityID() == 10156)))) 
                            {
                                currentColor = CGeometry.CRectMake(0.9f,0.9f,0.95f,1.0f);
                            }
                            else if((utilityItem != null) && (utilityItem.GetEntityID() == 10188 || utilityItem.GetEntityID() == 10189))
                            {
                                currentColor = CGeometry.CRectMake(0.9f,0.9f,0.95f,1.0f);
                            }
                            else if((gameEntitySubType == 9)|| (gameEntitySubType == 10) || (gameEntitySubType == 11) || (gameEntitySubType == 12) || (gameEntitySubType == 8))
                            {
                                currentColor = SCDefaults.SC_NIGHT_MODE_PLOT_CONSTRUCTION_OBJECT_MIX_COLOR;
                            }
                            else if(gameEntitySubType == 13)
                            {
                                currentColor = SCDefaults.SC_NIGHT_MODE_WALL_OBJECT_MIX_COLOR;
                            }
                        }
                        
                        SwitchColor(childElement,SC_COLOR_MODE_MIX,ignModeOpTags,SCDefaults.SC_WHITE_COLOR,currentColor);

                        // While this entity is still below its unlock level, childElement is set
                        // to null, so the night/day visibility toggling at the end is skipped for
                        // it. The tint above has already been applied.
                        if( (utilityItem != null) && utilityItem.GetEntityID() == 10118)
                        {
                            int kLockedinitLvl = utilityItem.GetUnlockLevel();
                            int currLvlNum = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();

                            if(currLvlNum < kLockedinitLvl)
                            {
                                childElement = null;
                            }
                        }
                    }
                    else if(gameEntityType == SCGameEntityTypes.eSCGameEntityTypeOutsideTraffic)
                    {
                        // Outside traffic is tinted over the whole element. For subtypes 2 and 3,
                        // glow children of the first sub-element are handled first.
                        childElement = gameObjectElement;
                        
                        // If it's a car 
                        if(gameEntitySubType == 2 || gameEntitySubType == 3)
                        {
                            if(childElement.GetSubElements().Count > 0)
                            {
                                CRenderElement animationLayer = childElement.GetSubElements()[0];
            
                                List<CRenderElement> animSubElements = animationLayer.GetSubElements();

                                // Loop through all the facings
                                for(int animSubIter = 0;animSubIter < animSubElements.Count; animSubIter++)
                                {
                                    // Loop through glow
                                    CRenderElement currentSubAnimationElement = animSubElements[animSubIter];

                                    List<string> glowElementGraphics = currentSubAnimationElement.GetGraphics();

                                    // Unlike the terrain case, every graphic of the element is
                                    // checked; the break handles the element once, on its first
                                    // match.
                                    for(int glowEleGraphicIt = 0;glowEleGraphicIt < glowElementGraphics.Count;glowEleGraphicIt++)
                                    {
                                        if(glowElementGraphics[glowEleGraphicIt].Contains("glow_night"))
                                        {
                                            currentSubAnimationElement.SetIsVisible(mSwitchToNightMode);

                                            if(mSwitchToNightMode)
                                            {
                                                currentSubAnimationElement.SetAlpha(1.0f);
                                            }
                                            else
                                            {
                                                currentSubAnimationElement.SetAlpha(0.0f);
                                            }

                                            if(!mSwitchToNightMode)
                                            {
                                                currentSubAnimationElement.RemoveAllTextures();
                                            }

                                            // Each glow tag is added to the ignore list once, so
                                            // the traffic tint below leaves glows as they are.
                                            if(!ignModeOpTags.Contains(currentSubAnimationElement.GetTag()))
                                            {
                                                ignModeOpTags.Add(currentSubAnimationElement.GetTag());
                                            }
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        SwitchColor(childElement,SC_COLOR_MODE_MIX,ignModeOpTags,SCDefaults.SC_WHITE_COLOR,SCDefaults.SC_NIGHT_MODE_OUTSIDE_TRAFFIC_OBJECT_MIX_COLOR);
                    }
                    else if(gameEntityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
                    {
                        // Farm items with subtypes 1 to 5 are not tinted; they take part only in
                        // the visibility toggling at the end. Other farm subtypes are tinted on
                        // their item child.
                        if((gameEntitySubType == 1) || (gameEntitySubType == 2) || (gameEntitySubType == 3) || (gameEntitySubType == 4) || (gameEntitySubType == 5))
                        {
                            childElement = gameObjectElement.ChildWithTag(SC_OBJECT_ITEM_ELE_TAG);

                        }
                        else
                        {
                            childElement = gameObjectElement.ChildWithTag(SC_OBJECT_ITEM_ELE_TAG);
                            SwitchColor(childElement,SC_COLOR_MODE_MIX,ignModeOpTags,SCDefaults.SC_WHITE_COLOR,SCDefaults.SC_NIGHT_MODE_INSIDE_OBJECT_MIX_COLOR);
                        }
                    }
                    else if(gameEntityType == SCGameEntityTypes.eSCGameEntityTypeStore)
                    {
                        // Store entities are never tinted; only their night-only and day-only
                        // children are toggled.
                        childElement = gameObjectElement;
                    }
                    else if(gameEntityType == SCGameEntityTypes.eSCGameEntityTypeSpecial)
                    {

                        childElement = gameObjectElement;
                        SwitchColor(childElement,SC_COLOR_MODE_MIX,ignModeOpTags,SCDefaults.SC_WHITE_COLOR,SCDefaults.SC_NIGHT_MODE_SPECIAL_OBJECT_MIX_COLOR);
                    }
                    else if(gameEntityType == SCGameEntityTypes.eSCGameEntityTypeParkingLotPart)
                    {
                        // Parking lot parts use the parking lot color, except subtype 2, which
                        // uses the booth color. The tint runs on the whole object element, which
                        // is the same element as childElement here.
                        childElement = gameObjectElement;

                        CRect currentColor = SCDefaults.SC_NIGHT_MODE_PARKING_LOT_OBJECT_MIX_COLOR;

                        if(gameEntitySubType == 2)
                        {
                            currentColor = SCDefaults.SC_NIGHT_MODE_PARKING_BOOTH_OBJECT_MIX_COLOR; 
                        }

                        SwitchColor(gameObjectElement,SC_COLOR_MODE_MIX,ignModeOpTags,SCDefaults.SC_WHITE_COLOR,currentColor);
                    }
                    else
                    {
                        // Any other entity type is tinted on its item child. When that child is
                        // missing, SwitchColor receives null and does nothing.
                        childElement = gameObjectElement.ChildWithTag(SC_OBJECT_ITEM_ELE_TAG);
                        SwitchColor(childElement,SC_COLOR_MODE_MIX,ignModeOpTags,SCDefaults.SC_WHITE_COLOR,SCDefaults.SC_NIGHT_MODE_INSIDE_OBJECT_MIX_COLOR);
                    }

                    // Night-only elements are shown at night, and by day they are hidden with
                    // their textures dropped. Day-only elements do the opposite: in night mode
                    // they are hidden and lose their textures. Tags with no matching child are
                    // ignored.
                    if(childElement != null)
                    {
                        for(int visibleIt = 0;visibleIt < nightModeOpTags.Count; visibleIt++)
                        {
                            CRenderElement visibleElement = childElement.ChildWithTag(nightModeOpTags[visibleIt]); 

                            if(visibleElement != null)
                            {
                                visibleElement.SetIsVisible(mSwitchToNightMode);
                                if(!mSwitchToNightMode)
                                {
                                    visibleElement.RemoveAllTextures();
                                }
                            }
                        }

                        for(int invisibleIt = 0;invisibleIt < defModeOpTags.Count; invisibleIt++)
                        {
                            CRenderElement invisibleElement = childElement.ChildWithTag(defModeOpTags[invisibleIt]); 

                            if(invisibleElement != null)
                            {
                                invisibleElement.SetIsVisible(!mSwitchToNightMode);
                                if(mSwitchToNightMode)
                                {
                                    invisibleElement.RemoveAllTextures();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores the flag first, because SwitchMode and SwitchColor read it; then every object in
        /// mGameObjectsMap is switched. After that, a child transform named "GroundBase" on the
        /// "GroundBase" layer is switched through its SCGroundbaseSetup component; if the layer,
        /// child or component is missing, that step is skipped.
        /// </summary>
        public void SwitchToNightMode(bool inVal)
        {
            mSwitchToNightMode = inVal;

            foreach(KeyValuePair<uint,SCGameObject> iter in mGameObjectsMap)
            {
                SCGameObject curObject = iter.Value;
                SwitchMode(curObject);
            }

            CRenderElement inGroundElement = mTilemapScene.GetTileMapInfo().GetTileMapLayerRenderElement("GroundBase");

            if(inGroundElement != null)
            {
                Transform groundChild = inGroundElement.gameObject.transform.Find("GroundBase");
                if(groundChild != null)
                {
                    SCGroundbaseSetup groundBaseSetup = groundChild.gameObject.GetComponent<SCGroundbaseSetup>();
                    if(groundBaseSetup != null)
                    {
                        groundBaseSetup.SwitchMode();
                    }
                }
            }
        }

		/// <summary>
		/// Spawns up to three waiter entities. Each spawn requires its own condition to hold and no
		/// object with that entity ID to exist already, so calling this repeatedly never adds a
		/// second copy of the same waiter.
		/// </summary>
		public void CheckAndSpownWaiters()
		{
			// count of gauges must be 4 to spawn the AI Waiter
			List<SCGameObject> gauges = Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 1, false);
			// The count must be at least four, so five qualifying objects also pass. Decorative
			// subtype 1 is the same subtype that SwitchMode treats as a table.
			if(gauges.Count >= 4)
			{
				// Waiter 6015 also needs its default tile to be unlocked.
				if(SCTerrainUnlockManager.Instance.IsTileCoordUnlocked(SCDefaults.SC_WAITER_DEFAULT_POS1))
				{
					List<SCGameObject> waiters = GetGameObjectsOfEntityId(6015);
					if(waiters.Count == 0)
					{
						SCWaiterManager.Instance.SpawnNewWaiter(6015);
					}
				}
			}

			// Waiter 6020 depends only on its own tile being unlocked, not on the count above.
			if(SCTerrainUnlockManager.Instance.IsTileCoordUnlocked(SCDefaults.SC_WAITER_GR_DEFAULT_POS))
			{
				List<SCGameObject> waiters = GetGameObjectsOfEntityId(6020);
				if(waiters.Count == 0)
				{
					SCWaiterManager.Instance.SpawnNewWaiter(6020);
				}
			}

			// In the user's own scene the user's hire flag decides whether waiter 6025 appears; in
			// any other scene the friend's flag is used.
			if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
            	if(SCUserDetailsManager.Instance.GetHasHiredThirdWaiter())
				{
					List<SCGameObject> waiters = GetGameObjectsOfEntityId(6025);
					if(waiters.Count == 0)
					{
						SCWaiterManager.Instance.SpawnNewWaiter(6025);
					}
				}
			}
			else
			{
				if(SCUserDetailsManager.Instance.GetFriendHasHiredThirdWaiter())
				{
					List<SCGameObject> waiters = GetGameObjectsOfEntityId(6025);
					if(waiters.Count == 0)
					{
						SCWaiterManager.Instance.SpawnNewWaiter(6025);
					}
				}
			}
		}
	}
}

/*
 * Runs the backyard farm: it advances the growth stages of farm-item game objects from elapsed
 * game time, redraws their stage sprites and Spine skins, and turns taps into seeding, harvesting,
 * watering or product collection. A tap on a highlighted plot charges goodies, records the seed in
 * mSoilSeedMap and sends a gardener. SeedTheCropToObject later turns that recorded seed into a
 * crop object. A harvest flows HarvestTheCropFromObject -> ShowProductBasket ->
 * BasketCollectionAnimationEnded -> CollectProductFromObject, which pays out ingredients and XP.
 * mHarvestSeqMap and mHarvestItemSeq group plots chosen together, so a batch is collected only
 * once each of its plots has been harvested; callers reach all of this through the static
 * Instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Neuron;

namespace StarChef
{
	/// <summary>
	/// Holds backyard state that every method shares: the seed picked for placement, paid seeds
	/// waiting to be planted, storage reserved by pending harvests and the harvest batches.
	/// DeleteInstance puts all of it back to the values the constructor sets.
	/// </summary>
	public class SCBackYardManager
	{
		/// <summary>
		/// Tags for child elements added under an object's SC_OBJECT_ITEM_SUB_TAG element, so later
		/// code can find and remove them with ChildWithTag. ShowProductBasket uses the basket tag,
		/// a plot ordered for seeding uses the seed tag, and a plot ordered for harvest uses the
		/// collect tag.
		/// </summary>
		public int SC_FARM_BASKET_TAG = 50101;
		public int SC_FARM_SEED_TAG = 50102;
		public int SC_FARM_COLLECT_TAG = 50103;
		public int SC_FARM_WATER_TAG = 50104;
		
		/// <summary>
		/// Seed type and ID picked for placement. PrepareToPlaceObject sets them and
		/// DonePlacingObjects clears them; IsPreparedForSeeding needs type FarmItems and an ID
		/// above 0.
		/// </summary>
		protected SCGameEntityTypes mSelectedGameEntityType;
		protected int mSelectedGAmeEntityID;
		/// <summary>
		/// Last tapped object. OutOfCurrencyInstantBuyButtonTapped replays the selection on it
		/// after the currency dialog.
		/// </summary>
		protected uint mTappedObjectID;
		/// <summary>
		/// Plot object ID -&gt; seed entity ID. AddSeedToObject adds an entry once goodies are
		/// charged, and SeededToObject removes it when the crop is created. Dictionary.Add throws
		/// if the same plot is recorded twice before its entry is removed.
		/// </summary>
		protected Dictionary<uint, uint> mSoilSeedMap;
		/// <summary>
		/// Sum of yield counts ordered for harvest but not yet collected.
		/// HandleBackYardItemSelection adds to it and CollectProductFromObject subtracts from it,
		/// and it is part of the capacity check, so pending harvests hold cabinet space.
		/// </summary>
		protected uint mCountOfItemToHarvest;
		/// <summary>
		/// Tile of the last empty plot tapped to open the seed store.
		/// GetAnySelectedSoilPlotPosition returns it once and resets it to zero.
		/// </summary>
		protected CPoint mPositionToHighlight;
		/// <summary>
		/// Current harvest batch number. ChangeBackYardSelectionSequence cycles it through 1..100.
		/// </summary>
		protected int mHarvestOrderSequance;
		/// <summary>
		/// Batch number -&gt; plots in that batch whose harvest step has not yet finished.
		/// </summary>
		protected Dictionary<int, List<uint>> mHarvestSeqMap = new Dictionary<int, List<uint>>();
		/// <summary>
		/// Plot -&gt; batch number. AddToHarvestList keeps only the first batch it is given for a
		/// plot.
		/// </summary>
		protected Dictionary<uint, int> mHarvestItemSeq = new Dictionary<uint, int>();
		/// <summary>
		/// Projected cabinet fill from the last harvest attempt, read through
		/// GetExpectedStorageCount. It is reset to 0 when mCountOfItemToHarvest drops to 0.
		/// </summary>
		private int mExpectedCount;
		
		/// <summary>
		/// Sets the empty starting state. The two harvest maps already exist from their
		/// initializers, so the Clear calls leave them empty.
		/// </summary>
		public SCBackYardManager()
		{
			this.mSelectedGameEntityType = SCGameEntityTypes.eSCGameEntityTypeNone;
			this.mSelectedGAmeEntityID = 0;
			this.mSoilSeedMap = new Dictionary<uint, uint>();
			this.mTappedObjectID = 0;
			this.mCountOfItemToHarvest = 0;
			this.mPositionToHighlight = CGeometry.CPointZero;
			this.mHarvestSeqMap.Clear();
			this.mHarvestItemSeq.Clear();
			this.mHarvestOrderSequance = 0;
			this.mExpectedCount = 0;
		}
		
		/// <summary>
		/// Resets every field to the constructor's values and keeps the same singleton. Seeds still
		/// in mSoilSeedMap are dropped without the purchase events that SeededToObject would send.
		/// </summary>
		public void DeleteInstance()
		{
			this.mSelectedGameEntityType = SCGameEntityTypes.eSCGameEntityTypeNone;
            this.mSelectedGAmeEntityID = 0;
			this.mSoilSeedMap.Clear();
			this.mTappedObjectID = 0;
			this.mCountOfItemToHarvest = 0;
			this.mPositionToHighlight = CGeometry.CPointZero;
			this.mHarvestSeqMap.Clear();
			this.mHarvestItemSeq.Clear();
			this.mHarvestOrderSequance = 0;
			this.mExpectedCount = 0;
		}
		
		~SCBackYardManager()
		{
		}
		
		/// <summary>
		/// Number of plots that have a paid seed recorded but no crop created yet.
		/// </summary>
		public int GetSeededObjectCount()
		{
			return this.mSoilSeedMap.Count;
		}
		
		public void InstanceInitialise()
		{	
		}
		
		/// <summary>
		/// Created eagerly as a static readonly field, so every caller shares one set of maps and
		/// counters.
		/// </summary>
		private static readonly SCBackYardManager instance = new SCBackYardManager();
		public static SCBackYardManager Instance { get { return instance; } }
		
		/// <summary>
		/// One tick of the farm. Each timed object of subtypes 2-5 may move up a growth stage, is
		/// redrawn when flagged, asks for watering at its wither state, and for subtypes 4/5 is
		/// collected automatically 2 s after its basket appears. Fully watered 4/5 objects go back
		/// to maturity. A second pass collects subtype 1 plots whose batch has finished. A last
		/// pass sends idle gardeners home.
		/// </summary>
		public void UpdateBackYard(float inVal)
		{
			double currTime = SCGameTimeManager.Instance().GetCurrentTime();
			// Each InsertRange at index 0 puts the new list in front, so the final order is
			// subtype 5, 4, 3, then 2.
			List<SCGameObject> gameObjects = new List<SCGameObject>(5);
			SCGameObjectManager gom = SCGameObjectManager.Instance;
			List<SCGameObject> crops = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeFarmItems, (uint)2, false);		
			gameObjects.InsertRange(0, crops);
			crops = gom.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeFarmItems, 3, false);
			gameObjects.InsertRange(0, crops);
			crops = gom.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeFarmItems, 4, false);
			gameObjects.InsertRange(0, crops);
			crops = gom.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeFarmItems, 5, false);
			gameObjects.InsertRange(0, crops);
			// The count is read once; nothing in the loop adds to or removes from gameObjects.
			int totalCount = gameObjects.Count;
			for(int index = 0; index < totalCount; index++)
			{
				SCGameObject obj = gameObjects[index];
				
				// The entity supplies the stage count (GetHarvestState), the wither and mature
				// states, and the image name used for redraws.
				SCUtilityItem ent = (SCUtilityItem)obj.GetGameEntityRef();
				// A start time of 0 or below means no timer is running. Such objects can only be
				// redrawn, in the else branch below.
				if (obj != null && obj.GetObjectStateStartTime() > 0.0)
				{
					double startTime = obj.GetObjectStateStartTime();
					// A start time in the future means the device clock went back, so the timer
					// and yield restart from now. The local startTime keeps the old value, so
					// timeElapsed is negative on this tick and no stage advances, except under the
					// tutorial override below.
					if(startTime > currTime)
					{
						// timer has been changed from device settings
						this.StartObject(obj);
						this.UpdateYield(obj);
					}
					double timeElapsed = currTime - startTime;
					
					int objState = (int)obj.GetObjectState();
					
					// Growth time is split evenly across stages. Example: GetTime 600 s and
					// harvest state 3 give eachState 200, so an object in state 1 moves to state 2
					// after more than 400 s. Integer division drops any remainder, so the last
					// stage can come slightly before totalDuration.
					int totalDuration = this.GetTime(obj);
					int eachState = (int)(totalDuration / ent.GetHarvestState());
					int timeForState = eachState * (objState + 1);
					
					bool canChangeState = timeElapsed > timeForState;
					
					// In the type-2 tutorial schema, below level 5 the timer is ignored and the
					// object gains one stage per tick until it is ripe.
					if (SCUtilities.IsTutorialSchemaType2())
					{
						uint levelNum = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
						if( levelNum < 5 )
						{
							canChangeState = true;
						}
					}
					
					// At most one stage is gained per call, even when enough time has passed for
					// several, so a long absence catches up over later ticks. States six to nine
					// are left as they are.
					if(canChangeState && objState < ent.GetHarvestState())
					{
						switch (obj.GetObjectState())
						{
						case SCGameObjectStates.eSCGameObjectStateZero:
							obj.SetObjectState(SCGameObjectStates.eSCGameObjectStateOne);
							break;
						case SCGameObjectStates.eSCGameObjectStateOne:
							obj.SetObjectState(SCGameObjectStates.eSCGameObjectStateTwo);
							break;
						case SCGameObjectStates.eSCGameObjectStateTwo:
							obj.SetObjectState(SCGameObjectStates.eSCGameObjectStateThree);
							break;
						case SCGameObjectStates.eSCGameObjectStateThree:
							obj.SetObjectState(SCGameObjectStates.eSCGameObjectStateFour);
							break;
						case SCGameObjectStates.eSCGameObjectStateFour:
							obj.SetObjectState(SCGameObjectStates.eSCGameObjectStateFive);
							break;
						case SCGameObjectStates.eSCGameObjectStateFive:
							obj.SetObjectState(SCGameObjectStates.eSCGameObjectStateSix);
							break;
						case SCGameObjectStates.eSCGameObjectStateSix:
							break;
						case SCGameObjectStates.eSCGameObjectStateSeven:
							break;
						case SCGameObjectStates.eSCGameObjectStateEight:
							break;
						case SCGameObjectStates.eSCGameObjectStateNine:
							break;
						}
						obj.UpdateToCurrentState();
					}
					// Subtypes 4 and 5 need water at their wither state. The icon is requested on
					// each tick while they stay in that state.
					if( ent.GetEntitySubType() == 4 || ent.GetEntitySubType() == 5 )
					{
						if(obj.GetObjectState() == (SCGameObjectStates)ent.GetWitherState())
						{
							SCGameObjectManager.Instance.AddWateringIcon(obj.GetObjectID());
						}
					}
					// Rebuilds the sprite for the current stage. UpdatedToCurrentState at the end
					// of the block acknowledges the redraw.
					if (obj.NeedsToUpdate())
					{
						CRenderElement ele = obj.GetRenderElementRef();
						CRenderElement subEle = ele.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG);
						int stateIndex = (int)obj.GetObjectState();
						
						// The stage image name is built by inserting "_000" plus a four-digit
						// stage number (state + 1) before the extension. Example: "crop.png" in
						// state 2 becomes "crop_0000003.png". A name without an extension gets the
						// suffix and ".png" only under the detail schema; otherwise it is used as
						// it is.
						string path = SCGameEntityManager.Instance.GetImagePath(ent.GetEntityType(), (int)ent.GetEntitySubType());
						string image = ent.GetImageName(0);
						int index2 = image.LastIndexOf(".");
						string stateNo = CUtilities.CStringWithFormat( "_000%04d",(stateIndex + 1) );
						
						if (index2 != -1)
						{
							string first = image.Substring(0, index2);
							string second = image.Substring(index2, image.Length - index2);
							image = first + stateNo + second;
						}
						else if (ent.UsesDetailSchema())
						{
							image = image + stateNo + ".png";
						}
						string fileName = path + "/" + image;
						
						// if this is the tree then change the graphics for the textures
						if( ent.GetEntitySubType() == 4 )
						{
							gom.UpdateGameObjectForState(obj);
						}
						
						// Detail-schema objects have a Spine skeleton at mParGameObject's first
						// grandchild. Its skin becomes the stage image name without ".png" if the
						// skeleton has that skin, and it plays "loop" when ripe and "idle"
						// otherwise, each only if the animation exists.
						if (ent.UsesDetailSchema())
						{
							if(subEle != null && subEle.mParGameObject != null
							   && subEle.mParGameObject.transform.childCount > 0 
							   && subEle.mParGameObject.transform.GetChild(0) != null) 
							{
								GameObject skelObj = subEle.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
								Spine.Unity.SkeletonAnimation skelAnimBtn = skelObj.GetComponent<Spine.Unity.SkeletonAnimation>();
								string skinImage = image.Replace(".png", string.Empty);
								if( skelAnimBtn != null && skelAnimBtn.skeleton.data.FindSkin(skinImage) != null )
								{
									skelAnimBtn.skeleton.SetSkin(skinImage);
									skelAnimBtn.skeleton.SetSlotsToSetupPose();
								}
								
								if((int)obj.GetObjectState() == ent.GetHarvestState())
								{
									if(skelAnimBtn != null && skelAnimBtn.skeletonDataAsset != null)
									{
										if( skelAnimBtn.skeletonDataAsset.GetSkeletonData(true).FindAnimation("loop") != null )
										{
											skelAnimBtn.state.SetAnimation(0, "loop", true);
										}
									}
								}
								else
								{
									if(skelAnimBtn != null && skelAnimBtn.skeletonDataAsset != null)
									{
										if( skelAnimBtn.skeletonDataAsset.GetSkeletonData(true).FindAnimation("idle") != null )
										{
											skelAnimBtn.state.SetAnimation(0, "idle", true);
										}
									}
								}
							}
							
							// The container's own graphic is cleared and each sub-element gets the
							// stage sprite in white. The container is then tinted clear so only
							// the sub-elements show.
							subEle.ClearGraphics();
							subEle.mIsSegAnimPivotSet = false;
							
							List<CRenderElement> subEleList = subEle.GetSubElements();
							for (int subIndex = 0; subIndex < subEleList.Count; subIndex++)
							{
								CRenderElement subEle1 = subEleList[subIndex];
								subEle1.RemoveAllAnimations();
								subEle1.RemoveAllChilds(false);
								subEle1.SetColor(SCDefaults.SC_WHITE_COLOR);
								subEle1.SetIsVisible(true);
								subEle1.SetGraphics(SCUtilities.GetStringArray(fileName));
								subEle1.mIsSegAnimPivotSet = false;
								if (subEle1.m_Container != null)
								{
									subEle1.m_Container.Release();
									subEle1.m_Container = null;
								}
							}
							subEle.SetColor(SCDefaults.SC_CLEAR_COLOR);
						}
						else
						{
							subEle.RemoveAllAnimations();
							subEle.RemoveAllChilds(false);
							subEle.SetColor(SCDefaults.SC_WHITE_COLOR);
							subEle.SetIsVisible(true);
							subEle.SetGraphics(SCUtilities.GetStringArray(fileName));
							subEle.mIsSegAnimPivotSet = false;
							// need to destroy any unnecessary play animation
							if( subEle.transform.childCount > 1 )//< play animation is added at index 0 and the state is at index 1.
							{
								// Only a first child that itself holds a SkeletonAnimation is
								// destroyed, so the stage sprite at index 1 stays.
								GameObject posObj = subEle.transform.GetChild(0).gameObject;
								if(posObj.transform.childCount > 0 && posObj.transform.GetChild(0).GetComponent<Spine.Unity.SkeletonAnimation>() != null)
								{
									GameObject.Destroy(posObj);
								}
							}
						}
						// A ripe object gets a completion Spine animation unless the tutorial
						// handler's callback with code 3 returns true. In a friend's scene it gets
						// the animation either way.
						CRenderScene renderScene = gom.GetTileMapScene().gameObject.GetComponent<CRenderScene>();
						if ((int)obj.GetObjectState() == ent.GetHarvestState())
						{
							
							if (!SCTutorialManager.Instance().GetTutorialHandler().BackyardItemsStoreButtonTappedCallback(3) || SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneFriend)
							{
								if (ent.GetEntitySubType() == 2)
								{
									string anim = image.Replace(".png", string.Empty);
									SCSchemaManager.Instance.LoadSpineAnimationForElement(subEle, renderScene, "backyard/small_crop_complete", anim, true);
								}
								else if (ent.GetEntitySubType() == 3)
								{
									string anim = image.Replace(".png", string.Empty);
									SCSchemaManager.Instance.LoadSpineAnimationForElement(subEle, renderScene, "backyard/big_crop_complete", anim, true);
								}
								else if (ent.GetEntitySubType() == 5)
								{
									// Subtype 5 uses the name of the entity's first animation
									// place info if there is one, else the default, and attaches
									// it to each sub-element rather than to subEle itself.
									List<SCAnimationPlaceInfo> animPos = ent.GetAnimationPlaceInfos();
									string animName = "backyard/small_tree_complete";
									if( animPos.Count > 0 )
									{
										animName = animPos[0].mAnimName;
									}
									List<CRenderElement> subEleList = subEle.GetSubElements();
									for (int subIndex = 0; subIndex < subEleList.Count; subIndex++)
									{
										CRenderElement subEle1 = subEleList[subIndex];
										SCSchemaManager.Instance.LoadSpineAnimationForElement(subEle1, renderScene, animName, string.Empty, true);
									}
								}
								else if (ent.GetEntitySubType() == 4)
								{
									// Subtype 4 chooses its animation name the same way, but
									// attaches a single animation to subEle.
									List<SCAnimationPlaceInfo> animPos = ent.GetAnimationPlaceInfos();
									string animName = "backyard/tree_complete";
									if( animPos.Count > 0 )
									{
										animName = animPos[0].mAnimName;
									}
									SCSchemaManager.Instance.LoadSpineAnimationForElement(subEle, renderScene, animName, string.Empty, true, 1);
								}
								// to match with the idle state again
								if(subEle.transform.childCount > 1)
								{
									// Advancing the new "loop" by a random time in [0, duration)
									// offsets ripe objects so they do not all animate in step.
									GameObject playAnimObj = subEle.transform.GetChild(0).GetChild(0).gameObject;
									Spine.Unity.SkeletonAnimation skelAnimBtn = playAnimObj.GetComponent<Spine.Unity.SkeletonAnimation>();
									Spine.Animation animPlay = skelAnimBtn.Skeleton.Data.FindAnimation("loop");
									if( animPlay != null )
									{
										skelAnimBtn.state.Update(UnityEngine.Random.Range(0f, animPlay.Duration));
									}
								}
							}
						}
						obj.UpdatedToCurrentState();
					}
					// ShowProductBasket sets the CollectProduct design state, and
					// HarvestTheCropFromObject restarts the timer just before that. More than 2 s
					// later, a subtype 4/5 product is collected without a tap.
					if( ent.GetEntitySubType() == 4 || ent.GetEntitySubType() == 5 )
					{
						if(obj.GetObjectDesignState() == SCGameObjectDesignStates.eSCGameObjectStateCollectProduct && timeElapsed > 2.0)
						{
							this.CollectProductFromObject(obj);
						}
					}
				}
				else if (obj != null && obj.GetObjectStateStartTime() <= 0.0 && obj.NeedsToUpdate())
				{
					CRenderElement ele = obj.GetRenderElementRef();
					CRenderElement subEle = ele.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG);
					int stateIndex = (int)obj.GetObjectState();
					
					string path = SCGameEntityManager.Instance.GetImagePath(ent.GetEntityType(), (int)ent.GetEntitySubType());
					string image = ent.GetImageName(0);
					int index2 = image.LastIndexOf(".");
					string stateNo = CUtilities.CStringWithFormat( "_000%04d",(stateIndex + 1) );
					
					if (index2 != -1)
					{
						string first = image.Substring(0, index2);
						string second = image.Substring(index2, image.Length - index2);
						image = first + stateNo + second;
					}
					else if (ent.UsesDetailSchema())
					{
						image = image + stateNo + ".png";
					}
					string fileName = path + "/" + image;
					
					// if this is the tree then change the graphics for the textures
					if( ent.GetEntitySubType() == 4 )
					{
						gom.UpdateGameObjectForState(obj);
					}
					
					if (ent.UsesDetailSchema())
					{
						if(subEle != null && subEle.mParGameObject != null
						   && subEle.mParGameObject.transform.childCount > 0 
						   && subEle.mParGameObject.transform.GetChild(0) != null) 
						{
							GameObject skelObj = subEle.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
							Spine.Unity.SkeletonAnimation skelAnimBtn = skelObj.GetComponent<Spine.Unity.SkeletonAnimation>();
							string skinImage = image.Replace(".png", string.Empty);
							if( skelAnimBtn != null && skelAnimBtn.skeleton.data.FindSkin(skinImage) != null )
							{
								skelAnimBtn.skeleton.SetSkin(skinImage);
								skelAnimBtn.skeleton.SetSlotsToSetupPose();
							}
						}
						subEle.ClearGraphics();
						List<CRenderElement> subEleList = subEle.GetSubElements();
						for (int subIndex = 0; subIndex < subEleList.Count; subIndex++)
						{
							CRenderElement subEle1 = subEleList[subIndex];
							subEle1.RemoveAllAnimations();
							subEle1.RemoveAllChilds(false);
							subEle1.SetColor(SCDefaults.SC_WHITE_COLOR);
							subEle1.SetIsVisible(true);
							subEle1.SetGraphics(SCUtilities.GetStringArray(fileName));
						}
						subEle.SetColor(SCDefaults.SC_CLEAR_COLOR);
					}
					else
					{
						subEle.RemoveAllAnimations();
						subEle.RemoveAllChilds(false);
						subEle.SetColor(SCDefaults.SC_WHITE_COLOR);
						subEle.SetIsVisible(true);
						subEle.SetGraphics(SCUtilities.GetStringArray(fileName));
					}
					
					obj.UpdatedToCurrentState();
					CRenderElement.UpdateElement(ele);
				}
				// Runs for each object, with or without a timer. A watering count of 4 ends
				// watering: the count resets, the object jumps to its mature state with one
				// product counted, its timer and yield restart, and its watering icon and any help
				// request are cleared.
				if( ent.GetEntitySubType() == 4 || ent.GetEntitySubType() == 5 )
				{
					int wateringCount = 0;
					if(obj != null)
					{
						wateringCount = obj.GetWateringCount();
						if(wateringCount == 4)
						{
							obj.SetWateringCount(0);
							obj.SetObjectState((SCGameObjectStates)ent.GetMatureState());
							obj.SetProductCount(1);
							this.StartObject(obj);
							this.UpdateYield(obj);
							obj.UpdateToCurrentState();
							SCGameObjectManager.Instance.RemoveWateringIcon(obj.GetObjectID());
							SCHelpRequestManager.Instance.ClearAnyHelpRequestFor(obj.GetObjectID(), 0, 0);
						}
					}	
				}
				
			}
			
			gameObjects.Clear();
			// Second pass, over subtype 1 plots. A plot that has shown its basket for more than 2
			// s is collected only when IsAllCropsHarvestedInSequance says its whole batch is
			// harvested. Zeroing the start time afterwards keeps the plot from being collected
			// again on the next tick.
			gameObjects = gom.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeFarmItems, (uint)1, false);
			totalCount = gameObjects.Count;
			for(int index = 0; index < totalCount; index++)
			{
				SCGameObject obj = gameObjects[index];
				if (obj != null && obj.GetObjectStateStartTime() > 0.0)
				{
					double startTime = obj.GetObjectStateStartTime();
					double timeElapsed = currTime - startTime;
					if (obj.GetObjectDesignState() == SCGameObjectDesignStates.eSCGameObjectStateCollectProduct && timeElapsed > 2.0 && this.IsAllCropsHarvestedInSequance(obj.GetObjectID()))
					{
						this.CollectProductFromObject(obj);
						
						obj.SetObjectStateStartTime(0.0);
					}
				}
			}
			
			// Gardeners with no queued tasks who stand off their starting tile get a move-to-tile
			// message back to it.
			int count = SCGardenerManager.Instance.GetGardenersCount();
			for(int index = 0; index < count; index++)
			{
				uint sid = SCGardenerManager.Instance.GetFreeGardner(index);
				SCCharacterObject gardener = (SCCharacterObject)gom.GetGameObjectFromId(sid);
				if(gardener != null && gardener.GetStateMachine() != null && gardener.GetStateMachine().GetCurrentState() != null && gardener.GetStateMachine().GetCurrentState().GetTaskCount() == 0)
				{
					CPoint intialPos = SCGardenerManager.Instance.GetInitialPositionOfGardenerAtIndex(index);
					if(!CGeometry.CPointEqualToPoint(gardener.GetTilePosition(), intialPos))
					{
						Dictionary<string, object> info = new Dictionary<string, object>();
						info.Add("TileToMove", intialPos);
						SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageMoveToTile, 0, sid, 0.0, info, false);
					}
				}
			}
		}
		
		/// <summary>
		/// Repairs plot/crop links. Each subtype 2 or 3 crop starts unlinked; a crop named as the
		/// first sub-object of some plot is marked linked, and plots with no sub-objects count as
		/// free. Unlinked crops are given free plots in list order, and once free plots run out the
		/// rest are unregistered. Example: 3 unlinked crops and 1 free plot give 1 link and 2
		/// removals.
		/// </summary>
		public void PlaceAnyMissingCrops()
		{
			Dictionary<uint, bool> soils = new Dictionary<uint, bool>();
			List<SCGameObject> gameObjects = new List<SCGameObject>();
			SCGameObjectManager gom = SCGameObjectManager.Instance;
			List<SCGameObject> crops = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeFarmItems, (uint)3, false);		
			gameObjects.InsertRange(0, crops);
			crops = gom.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeFarmItems, 2, false);
			gameObjects.InsertRange(0, crops);
			int totalCount = gameObjects.Count;
			for(int index = 0; index < totalCount; index++)
			{
				SCGameObject obj = gameObjects[index];
				if(obj != null)
				{
					// A crop returned by both queries is stored once.
					if(!soils.ContainsKey(obj.GetObjectID()))
					{
						soils.Add(obj.GetObjectID(), false);
					}
				}
			}
			List<SCGameObject> soilsObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeFarmItems, (uint)1, false);
			List<uint> containerSoils = new List<uint>();
			totalCount = soilsObjects.Count;
			for(int index = 0; index < totalCount; index++)
			{
				SCGameObject soil = soilsObjects[index];
				if(soil != null)
				{
					// Only the first sub-object is checked. A plot with any sub-object is not
					// offered as free, even if that ID no longer finds an object.
					if(soil.GetSubObjects().Count > 0)
					{
						SCGameObject crop = SCGameObjectManager.Instance.GetGameObjectFromId(soil.GetSubObjects()[0]);
						if(crop != null)
						{
							CPoint point = soil.GetTilePosition();
							CPoint offset = crop.GetTilePosition();
							if(!CGeometry.CPointEqualToPoint(point, offset))
							{
								offset = point;
							}
							if(soils.ContainsKey(crop.GetObjectID()))
							{
								soils[crop.GetObjectID()] = true;
							}
						}
					}
					else
					{
						containerSoils.Add(soil.GetObjectID());
					}
				}
			}
			foreach(KeyValuePair<uint, bool> pair in soils)
			{
				if(pair.Value == false)
				{
					if(containerSoils.Count > 0)
					{
						SCGameObject containerSoiled = SCGameObjectManager.Instance.GetGameObjectFromId(containerSoils[0]);
						if(containerSoiled != null)
						{
							containerSoiled.AddSubObject(pair.Key);
						}
						// The free plot is used up even when its lookup returns null, so that crop
						// stays without a plot.
						containerSoils.RemoveAt(0);
					}
					else
					{
						SCGameObject crop = SCGameObjectManager.Instance.GetGameObjectFromId(pair.Key);
						if(crop != null)
						{
							SCGameObjectManager.Instance.UnregisterGameObject(crop);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Charges the seed's goodies cost, reduced when the booster is of type 1, and reports the
		/// spend by level. The plot-to-seed entry is recorded only if tutorial callback 1 returns
		/// false, but goodies are charged in both cases.
		/// </summary>
		public void AddSeedToObject(int inObjectID, uint inSeedID, bool isInstant = false)
		{
			SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity(inSeedID);
			uint amount = (uint)gameEntity.GetGoodiesRequired();
			SCUserBoosterPackInfo boosterInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();
			if (boosterInfo.IsOfType(1))
			{
				amount = (uint)boosterInfo.GetReducedValue((int)amount);
			}
			SCUserDetailsManager.Instance.UseGoodies((int)amount, true);
			
			SCEventManager.Instance.SendGoodieSinksByLevel(2, (int)amount);
			
			if (!SCTutorialManager.Instance().GetTutorialHandler().BackyardItemsStoreButtonTappedCallback(1))
			{
				// Add throws ArgumentException if this plot already has a recorded seed.
				this.mSoilSeedMap.Add((uint)inObjectID, inSeedID);
			}
		}
		
		/// <summary>
		/// Turns the seed recorded for a plot into a crop. It hides the seed-bag layer, creates a
		/// state-zero crop at the plot's tile with the seed as its entity ID, places it, removes
		/// the seed record, starts the crop's timer and yield, and links the crop as the plot's
		/// sub-object. RevertAnyGardenerRelatedUpdate calls it for plots that still show a seed
		/// bag.
		/// </summary>
		public void SeedTheCropToObject(int inObjectID)
		{
			SCGameObject gameObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint)inObjectID);
			CRenderElement ele = gameObject.GetRenderElementRef();
			CRenderElement subEle = ele.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_SUB_TAG);
			
			subEle.RemoveAllChilds(false);
			subEle.SetIsVisible(false);
			gameObject.SetObjectDesignState(SCGameObjectDesignStates.eSCGameObjectStateIdle);
			// GetSeedForObject returns 0 when nothing is recorded, and the crop is then requested
			// with entity ID 0.
			uint seedID = this.GetSeedForObject((int)gameObject.GetObjectID());
			
			SCGameObject newCropGameObject = SCGameObjectManager.Instance.GetNewTiledGameObject(gameObject.GetTilePosition(), SCGameEntityTypes.eSCGameEntityTypeFarmItems, seedID, 0, SCGameObjectStates.eSCGameObjectStateZero);
			newCropGameObject.UpdateToCurrentState();
			
			//Place the gameobject.
			SCGameObjectManager.Instance.PlaceGameObject(newCropGameObject, false);
			
			//free the seed from the object.
			SeededToObject((int)gameObject.GetObjectID());
			
			// The crop's timer starts at creation, so UpdateBackYard measures growth from this
			// point.
			this.StartObject(newCropGameObject);
			this.UpdateYield(newCropGameObject);
			
			newCropGameObject.SetObjectState(SCGameObjectStates.eSCGameObjectStateZero);
			newCropGameObject.SetIsPurchased();
			
			// The crop is drawn one Z step above its plot, and its render timestamp is raised to
			// at least the plot's plus 1.
			newCropGameObject.GetRenderElementRef().SetZOrder(ele.GetZorder() + 1);
			
			if(newCropGameObject.GetRenderElementRef() != null && gameObject.GetRenderElementRef() != null)
			{
				if(newCropGameObject.GetRenderElementRef().GetTimeStamp() <= gameObject.GetRenderElementRef().GetTimeStamp())
				{
					newCropGameObject.GetRenderElementRef().SetTimeStamp(gameObject.GetRenderElementRef().GetTimeStamp() + 1f);
				}
			}
			
			gameObject.AddSubObject(newCropGameObject.GetObjectID());
			
			newCropGameObject.Release();
		}
			
		/// <summary>
		/// Reports the goodies purchase of a plot's recorded seed, then removes the record. When
		/// tutorial callback 2 returns true nothing happens and the seed stays recorded. The amount
		/// is worked out again with the current booster, so it can differ from what AddSeedToObject
		/// charged if the booster changed in between.
		/// </summary>
		private void SeededToObject(int inObjectID)
		{
			if (!SCTutorialManager.Instance().GetTutorialHandler().BackyardItemsStoreButtonTappedCallback(2) && this.mSoilSeedMap.ContainsKey((uint)inObjectID))
			{
				SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity(this.mSoilSeedMap[(uint)inObjectID]);
				uint amount = (uint)gameEntity.GetGoodiesRequired();
				SCUserBoosterPackInfo boosterInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();
				if (boosterInfo.IsOfType(1))
				{
					amount = (uint)boosterInfo.GetReducedValue((int)amount);
				}

				String itemName = SCGameEntityManager.Instance.GetGameEntity(this.mSoilSeedMap[(uint)inObjectID]).GetEntityName();
				SCEventManager.Instance.SendVirtualItemPurchaseEvent(itemName, SCEventNames.VIRTUAL_CURRENCY_GOODIES, (int)amount, 1);
				SCEventManager.Instance.SendSimplePurchaseEvent(3, itemName, -1);
				
				this.mSoilSeedMap.Remove((uint)inObjectID);
			}
		}
		
		/// <summary>
		/// Returns 0 when the plot has no recorded seed.
		/// </summary>
		public uint GetSeedForObject(int inObjectID)
		{
			uint retSeed = 0;
			
			if (this.mSoilSeedMap.ContainsKey((uint)inObjectID))
			{
				retSeed = this.mSoilSeedMap[(uint)inObjectID];
			}
			
			return retSeed;
		}
		
		/// <summary>
		/// Counts empty plots that PrepareToPlaceObject highlighted and that have not yet been
		/// ordered for seeding.
		/// </summary>
		public int GetFreeSelectedSoilObjectCount()
		{
			int retCount = 0;
			List<SCGameObject> soilArray = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeFarmItems, 1, false);
			
			foreach (SCGameObject Obj in soilArray)
			{
				if (Obj.GetSubObjects().Count == 0 && Obj.GetObjectDesignState() == SCGameObjectDesignStates.eSCGameObjectStateSelectedForPlacement)
				{
					retCount++;
				}
			}
			
			return retCount;
		}
		
		/// <summary>
		/// Harvest step, run once a gardener reaches the object. For a subtype 1 plot with a ripe
		/// first crop, the crop's coin value moves to the plot, the crop's play animation is
		/// destroyed and the crop is unregistered, the plot's start time is set for the later
		/// collection, and the basket is shown. For subtypes 4/5 the product count rises by one up
		/// to the harvest count, and the object goes back to mature, restarts its timer and shows
		/// the basket.
		/// </summary>
		public void HarvestTheCropFromObject(int inObjectID)
		{
			SCGameObject containerGameObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint)inObjectID);
			if(containerGameObject != null)
			{
				SCGameEntity ent = containerGameObject.GetGameEntityRef();
				if(ent != null)
				{
					// The design state goes back to idle first, so the ordered-for-harvest mark
					// clears even if nothing is harvested.
					containerGameObject.SetObjectDesignState(SCGameObjectDesignStates.eSCGameObjectStateIdle);
					if( ent.GetEntitySubType() == 1 )
					{
						SCGameObject gameObject = containerGameObject;
						if(gameObject.GetSubObjects().Count > 0)
						{
							SCGameObject gameChild = SCGameObjectManager.Instance.GetGameObjectFromId(gameObject.GetSubObjects()[0]);
							SCGameEntity childCropEnt = gameChild.GetGameEntityRef();
							if( (int)gameChild.GetObjectState() == childCropEnt.GetHarvestState() )
							{
								// The crop's coin value, the yield multiplier from UpdateYield, is
								// copied to the plot because ShowProductBasket works out the
								// product count from the plot's coin value.
								gameObject.SetCoinsValue(gameChild.GetCoinsValue());
								gameObject.RemoveSubObject(gameChild.GetObjectID());
								CRenderElement crop = gameChild.GetRenderElementRef();
								CRenderElement subcrop = null;
								if((subcrop = crop.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG, false)) == null) 
								{
									subcrop = crop;
								}
								
								if( subcrop.transform.childCount > 1 )//< play animation is added at index 0 and the state is at index 1.
								{
									GameObject posObj = subcrop.transform.GetChild(0).gameObject;
									if(posObj.transform.childCount > 0 && posObj.transform.GetChild(0).GetComponent<Spine.Unity.SkeletonAnimation>() != null)
									{
										GameObject.Destroy(posObj);
									}
								}
								
								SCGameObjectManager.Instance.UnregisterGameObject(gameChild);
								// A plot in a batch gets a start time 2 s in the past, so
								// UpdateBackYard's "more than 2 s" check can collect it on the
								// next tick once the batch is complete. A single plot waits the
								// full 2 s.
								if( IsSelectedAsMultiple(gameObject.GetObjectID()) )
								{
									gameObject.SetObjectStateStartTime(SCGameTimeManager.Instance().GetCurrentTime() - 2.0);
								}
								else
								{
									gameObject.SetObjectStateStartTime(SCGameTimeManager.Instance().GetCurrentTime());
								}
								
								ShowProductBasket((int)gameObject.GetObjectID(), (int)childCropEnt.GetEntityID());
							}
						}	
					}
					else if( ent.GetEntitySubType() == 4 || ent.GetEntitySubType() == 5 )
					{
						SCGameObject gameObject = containerGameObject;
						SCGameEntity gardenEnt = gameObject.GetGameEntityRef();
						// Example: product count 1 with harvest count 3 becomes 2. At 3 the count
						// and state stay as they are.
						if(gameObject.GetProductCount() < gardenEnt.GetHarvestCount())
						{
							 gameObject.SetObjectState((SCGameObjectStates)gardenEnt.GetMatureState());
							 gameObject.SetProductCount(gameObject.GetProductCount()+1);
						}
						CRenderElement subcrop = null;
						CRenderElement ele = gameObject.GetRenderElementRef();
						if((subcrop = ele.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG, false)) == null) 
						{
							subcrop = ele;
						}
						if( subcrop.transform.childCount > 1 )//< play animation is added at index 0 and the state is at index 1.
						{
							GameObject posObj = subcrop.transform.GetChild(0).gameObject;
							if(posObj.transform.childCount > 0 && posObj.transform.GetChild(0).GetComponent<Spine.Unity.SkeletonAnimation>() != null)
							{
								GameObject.Destroy(posObj);
							}
						}
						// The auto-collect in UpdateBackYard counts its 2 s from this restart.
						// Because the product count is now above 0, GetTime switches to the
						// harvest time.
						this.StartObject(gameObject);
						gameObject.UpdateToCurrentState();
						ShowProductBasket((int)gameObject.GetObjectID(), (int)gardenEnt.GetEntityID());
					}
				}
			}
		}
		
		/// <summary>
		/// Adds a plot to a batch. The plot is added to the batch list on each call, but its batch
		/// lookup keeps only the first number, so adding it again under another batch leaves the
		/// lookup on the old one.
		/// </summary>
		public void AddToHarvestList(uint inCrop, int inSeq)
		{
			if(!mHarvestSeqMap.ContainsKey(inSeq))
			{
				mHarvestSeqMap.Add(inSeq, new List<uint>());
			}
			mHarvestSeqMap[inSeq].Add(inCrop);
			if(!mHarvestItemSeq.ContainsKey(inCrop))
			{
				mHarvestItemSeq.Add(inCrop, inSeq);
			}
		}
		
		/// <summary>
		/// Removes the plot from its batch's pending list but keeps its batch lookup, so
		/// IsSelectedAsMultiple stays true until the plot is collected. List.Remove takes out one
		/// occurrence and does nothing if the plot is not there.
		/// </summary>
		public void HarvestedTheCrop(uint inCrop)
		{
			int seq = -1;
			if(mHarvestItemSeq.ContainsKey(inCrop))
			{
				seq = mHarvestItemSeq[inCrop];
			}
			
			if(seq >= 0 && mHarvestSeqMap.ContainsKey(seq))
			{
				mHarvestSeqMap[seq].Remove(inCrop);
			}
		}
		
		/// <summary>
		/// Run at collection: drops the plot's batch lookup and its pending-list entry.
		/// </summary>
		public void CollectedTheCrop(uint inCrop)
		{
			int seq = -1;
			if(mHarvestItemSeq.ContainsKey(inCrop))
			{
				seq = mHarvestItemSeq[inCrop];
				mHarvestItemSeq.Remove(inCrop);
			}
			
			if(seq >= 0 && mHarvestSeqMap.ContainsKey(seq))
			{
				mHarvestSeqMap[seq].Remove(inCrop);
			}
		}
		
		/// <summary>
		/// True while the plot has a batch lookup, that is, from AddToHarvestList until
		/// CollectedTheCrop.
		/// </summary>
		public bool IsSelectedAsMultiple(uint inCrop)
		{
			bool ret = false;
			int seq = -1;
			if(mHarvestItemSeq.ContainsKey(inCrop))
			{
				seq = mHarvestItemSeq[inCrop];
			}
			
			if(seq >= 0)
			{
				ret = true;
			}
			
			return ret;
		}
		
		/// <summary>
		/// True when a tutorial is active, when the plot has no batch, or when its batch's pending
		/// list is empty. Example: plots A and B share a batch. After A's basket animation ends the
		/// list still holds B, so A waits; once B's ends the list is empty and both can be
		/// collected.
		/// </summary>
		public bool IsAllCropsHarvestedInSequance(uint inCrop)
		{
			bool ret = true;
			if(!SCTutorialManager.Instance().GetIsTutorialActive())
			{
			int seq = -1;
			if(mHarvestItemSeq.ContainsKey(inCrop))
			{
				seq = mHarvestItemSeq[inCrop];
			}
			
			if(seq >= 0 && mHarvestSeqMap.ContainsKey(seq))
			{
				ret = mHarvestSeqMap[seq].Count == 0;
			}
			}
			return ret;
		}
		
		/// <summary>
		/// Pays out a ready product. It plays the sound, ends batch tracking, removes the basket,
		/// shows the storage-collection UI at the object's screen point, credits ingredients,
		/// refreshes storage views, advances the Green Thumb achievements, adds XP plus the
		/// gardener bonus, and may show a collectible. It does nothing if tutorial callback 5
		/// returns true, and stops after the sound and batch step if the object has no sub element.
		/// </summary>
		public void CollectProductFromObject(SCGameObject inGameObject)
		{
			if( inGameObject != null )
			{
				if (!SCTutorialManager.Instance().GetTutorialHandler().BackyardItemsStoreButtonTappedCallback(5))
				{
					SCAudioManager.SC_PLAY_SFX("starchef_sfx_produce");
					this.CollectedTheCrop(inGameObject.GetObjectID());
					CRenderElement subcrop = inGameObject.GetRenderElementRef();
					CRenderElement subProdEle = subcrop.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_SUB_TAG);
					
					if(subProdEle != null)
					{
						CRenderElement basket = subProdEle.ChildWithTag(this.SC_FARM_BASKET_TAG);
						
						if(basket != null)
						{
							basket.RemoveFromParent();
							inGameObject.SetObjectDesignState(SCGameObjectDesignStates.eSCGameObjectStateIdle);
						}
						
						SCTileMapScene tileMapScene = SCGameObjectManager.Instance.GetTileMapScene();
						SCTiledGameEntity gameEntity = (SCTiledGameEntity)inGameObject.GetGameEntityRef();
						// The UI anchor tile is moved back by the object's footprint; subtype 5
						// uses the smaller side on both axes. Example: an object 2 wide and 3 high
						// at (10,10) anchors at (8,8) for subtype 5 and at (8,7) for the others.
						CPoint pos = inGameObject.GetTilePosition();
						pos.x -= gameEntity.GetDimension().width;
						pos.y -= gameEntity.GetDimension().height;
						if( gameEntity.GetEntitySubType() == 5 )
						{
							pos = inGameObject.GetTilePosition();
							CSize dimension = gameEntity.GetDimension();
							float minVal = dimension.width < dimension.height? dimension.width: dimension.height;
							pos.x -= minVal;
							pos.y -= minVal;	
						}
						CPoint point = tileMapScene.GetTileMapInfo().PositionForTileCoord(pos);
						// Subtype 1 plots pay the product count that ShowProductBasket set; the
						// other subtypes pay their yield count.
						int productCount = inGameObject.GetYieldCount();
						if( gameEntity.GetEntitySubType() == 1 )
						{
							productCount = inGameObject.GetProductCount();
						}
						CPoint screenPoint = tileMapScene.GetScreenPoint(point);
						// A negative screen y is flipped to positive before it places the UI.
						if (screenPoint.y < 0)
						{
							screenPoint.y = -screenPoint.y;
						}
						
						SCGameEntity producedEntity = SCGameEntityManager.Instance.GetGameEntity(inGameObject.GetOutputEntityID());
						SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStorageCollectionUI(producedEntity, screenPoint, productCount, null);
						
						// Subtypes 4/5 credit their own entity ID as the ingredient; the others
						// credit the output entity that the basket recorded.
						if( gameEntity.GetEntitySubType() == 4 || gameEntity.GetEntitySubType() == 5 )
						{
							SCGameStateManager.Instance.AddAvailableIngredient(gameEntity.GetEntityID(), productCount);
						}
						else
						{
							SCGameStateManager.Instance.AddAvailableIngredient(inGameObject.GetOutputEntityID(), productCount);
							if (inGameObject.GetOutputEntityID() == 4003 && !SCUserDetailsManager.Instance.GetIsTomatoHarvested())
							{
								SCUserDetailsManager.Instance.SetIsTomatoHarvested(true);
								SCUserDetailsManager.Instance.UpdatedStarUpGoals();
							}
						}
						SCUserInterfaceManager.Instance().GetUserInterfaceScene().RefreshWoodenCabinetScene();
						SCUserInterfaceManager.Instance().GetGameScene().UpdateStorages();
						SCUserAchievementInfo greenThAchieve = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId(SCGameCenterHeader.kGCGreenThumb_I);
						SCUserAchievementInfo greenThAchieve2 = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId(SCGameCenterHeader.kGCGreenThumb_II);
						SCUserAchievementInfo greenThAchieve3 = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId(SCGameCenterHeader.kGCGreenThumb_III);
						// Tiers II and III take tier I's value if they are still 0, then each of
						// the three tiers is posted with +1.
						if(greenThAchieve2.GetValue() == 0)
						{
							greenThAchieve2.SetValue(greenThAchieve.GetValue());
						}
						if(greenThAchieve3.GetValue() == 0)
						{
							greenThAchieve3.SetValue(greenThAchieve.GetValue());
						}
						SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCGreenThumb_I, 1, true);
						SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCGreenThumb_II, 1, true);
						SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCGreenThumb_III, 1, true);
						// Releases the storage reserved when the harvest was ordered. When the
						// reservation reaches 0, the expected storage count resets too.
						this.mCountOfItemToHarvest -= (uint)productCount;
						if (this.mCountOfItemToHarvest == 0)
						{
							mExpectedCount = 0;
						}
						
						SCUserInterfaceScene scene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
						pos = inGameObject.GetTilePosition();
						// The gardener index for this tile chooses which upgrade ID the academy
						// uses for the XP bonus.
						int gardenerIndex = tileMapScene.GetGardenerIndexForTilePosition(pos);
						int gardenerID = gardenerIndex == 0? 6007:6019;	//These IDs are for upgrade IDs.
						
						int xpGain = producedEntity.GetXPGain();
						int gardenerBonus = SCAcademyManager.Instance().CalculateBonusXpForGardener(xpGain, gardenerID);
						
						SCUserDetailsManager.Instance.AddXP(xpGain + gardenerBonus);
						CPoint pos1 = screenPoint;
						// The XP popup rectangle sits just above-left of the screen point: 62x78
						// on iPad, 48x60 otherwise.
						CRect anim_pos = CGeometry.CRectMake(pos1.x - 35, pos1.y - 60, 62, 78);
						if(!SCUtilities.IsDeviceIPad())
						{
							anim_pos = CGeometry.CRectMake(pos1.x - 22, pos1.y - 28, 48, 60);
						}
						scene.ShowXpCollectingAnimation(anim_pos, xpGain + gardenerBonus, true);
						
						uint collectibleToShow = SCCollectiblesConfigManager.Instance().CanShowCollectible(SCCollectibleTasks.eSCCollectibleHarvesting);
						if (collectibleToShow > 0)
						{
							SCCollectiblesConfigManager.Instance().UpdateCollectibleCount(SCCollectibleTasks.eSCCollectibleHarvesting, 1);
							pos = inGameObject.GetTilePosition();
							tileMapScene.ShowCollectible(17, 
								1, collectibleToShow, pos);
						}
						
						// Subtypes 4/5 get their yield multiplier set again from the current
						// booster for the next product.
						if( gameEntity.GetEntitySubType() == 4 || gameEntity.GetEntitySubType() == 5 )
						{
							this.UpdateYield(inGameObject);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Segmented-animation callback that removes the element it animated from its parent.
		/// </summary>
		public void CollectionAnimationOver(object inObj)
		{
			CSegmentedAnimation segAnim = (CSegmentedAnimation)inObj;
			CRenderElement receiver = segAnim.GetAnimationReceiver();
			receiver.RemoveFromParent();
		}
		
		/// <summary>
		/// Starts a new harvest batch number, wrapping 101 back to 1. The value 0 is used only
		/// before the first call.
		/// </summary>
		public void ChangeBackYardSelectionSequence()
		{
			this.mHarvestOrderSequance++;
			if(this.mHarvestOrderSequance > 100)
			{
				this.mHarvestOrderSequance = 1;
			}
		}
		
		/// <summary>
		/// Handles a tap on a farm object and returns true when a gardener task was ordered. For
		/// subtype 1 plots: an idle empty plot opens the seed store on touch end, a highlighted
		/// empty plot buys the picked seed and sends a gardener to plant it, a ripe crop reserves
		/// storage and sends a gardener to harvest, an unripe crop shows its status, and a plot
		/// showing its basket is collected. Subtypes 4/5 act only on touch end.
		/// </summary>
		public bool HandleBackYardItemSelection(int inObjectID, bool isTouchesEnded = false, bool isInstant = false)
		{
			bool itemSelectionTask = false;
			// Stored before the lookup so the out-of-currency retry can replay this tap.
			this.mTappedObjectID = (uint)inObjectID;
			SCGameObject selectedGameObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint)inObjectID);
			if(selectedGameObject != null)
			{
				SCUtilityItem itemEntity = (SCUtilityItem)selectedGameObject.GetGameEntityRef();
				if( itemEntity.GetEntitySubType() == 1)
				{
					//We are selecting the empty soil square.
					if (selectedGameObject.GetSubObjects().Count == 0 && selectedGameObject.GetObjectDesignState() == SCGameObjectDesignStates.eSCGameObjectStateIdle && isTouchesEnded)
					{
						SCUserInterfaceScene uiScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
						if (uiScene != null && !SCTutorialManager.Instance().GetTutorialHandler().BackyardItemsStoreButtonTappedCallback(6))
						{
							uiScene.HideActiveUIDialogs();
							CPoint initialPos = selectedGameObject.GetTilePosition();
							this.mPositionToHighlight = initialPos;
							SCTileMapScene tileMapScene = SCGameObjectManager.Instance.GetTileMapScene();
							CPoint pos = tileMapScene.GetTileMapInfo().PositionForTileCoord(initialPos);
							CPoint screenPoint = tileMapScene.GetScreenPoint(pos);
							uiScene.ShowBackyardItemsScene(screenPoint);
						}
					}
					else if (selectedGameObject.GetSubObjects().Count == 0 && selectedGameObject.GetObjectDesignState() == SCGameObjectDesignStates.eSCGameObjectStateSelectedForPlacement)
					{
						// The seed is looked up by the ID that PrepareToPlaceObject stored.
						// Current goodies must cover the cost after the same booster reduction
						// that AddSeedToObject applies.
						SCGameEntity gameEnt = SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeFarmItems, (uint)this.mSelectedGAmeEntityID);
						int cost = (int)gameEnt.GetGoodiesRequired();
						int hardCash = SCUserDetailsManager.Instance.GetGoodiesCount();
						SCUserBoosterPackInfo boosterInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();
						if (boosterInfo.IsOfType(1))
						{
							cost = boosterInfo.GetReducedValue(cost);
						}
						
						if (hardCash >= cost)
						{
							CRenderElement element = selectedGameObject.GetRenderElementRef();
							if (element != null)
							{
								SCTiledGameEntity gameEntity = (SCTiledGameEntity)selectedGameObject.GetGameEntityRef();
								CRenderElement img = element.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG);
								img.SetColor(SCDefaults.SC_WHITE_COLOR);
								
								CRenderElement subEle = element.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_SUB_TAG);
								if(subEle != null)
								{
									subEle.RemoveAllAnimations();
									subEle.RemoveAllChilds(false);
									subEle.SetIsVisible(true);
									// The 64x32 seed bag is centred in the sub element. Example: a
									// 128x96 parent gives offset (32,32).
									CSize parentSize = subEle.GetFrame().size;
									CSize childSize = CGeometry.CSizeMake(64, 32);
									CPoint offset = CGeometry.CPointMake((parentSize.width - childSize.width) / 2, (parentSize.height - childSize.height) / 2);
									
									CRenderElement img1 = new UnityEngine.GameObject().AddComponent<CRenderElement>();
									img1.SetFrame(CGeometry.CRectMake(offset.x, offset.y, childSize.width, childSize.height));
									img1.SetGraphics(SCUtilities.GetStringArray("assets/images/backyard/seed_bag.png"));
									img1.SetTag(SC_FARM_SEED_TAG);
									img1.SetColor(SCDefaults.SC_WHITE_COLOR);
									subEle.AddChild(img1);
									img1.Release();
								}
								
								// Goodies are charged now, before the gardener arrives.
								// SeedTheCropToObject turns the seed into a crop later.
								this.AddSeedToObject((int)selectedGameObject.GetObjectID(), (uint)this.mSelectedGAmeEntityID, isInstant);
								CPoint floorPos = selectedGameObject.GetTilePosition();
								// The gardener's target tile is half the plot width back in x and
								// the full plot height back in y.
								floorPos.x -= gameEntity.GetDimension().width / 2;
								floorPos.y -= gameEntity.GetDimension().height;
								Dictionary<string, object> info = new Dictionary<string, object>();
								info.Add("TileToMove", floorPos);
								SCTileMapScene tileMapScene = SCGameObjectManager.Instance.GetTileMapScene();
								int gardenerIndex = tileMapScene.GetGardenerIndexForTilePosition(floorPos);
								SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageGardenerMoveToSoil, selectedGameObject.GetObjectID(), SCGardenerManager.Instance.GetFreeGardner(gardenerIndex), 0.0, info, false);
								
								// OrderedForPlacement keeps this plot out of the highlighted-plot
								// branch, so a second tap does not buy again.
								selectedGameObject.SetObjectDesignState(SCGameObjectDesignStates.eSCGameObjectStateOrderedForPlacement);
								itemSelectionTask = true;
							}
						}
						else
						{
							// Not enough goodies. The dialog's instant-buy path calls
							// OutOfCurrencyInstantBuyButtonTapped, which runs this selection again
							// for mTappedObjectID.
							SCEventManager.Instance.SetBypassGlobalVariables(gameEnt.GetEntityName(), 5);
							itemSelectionTask = false;
							SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowOutOfCurrencyDialog(SCCurrencyType.eSCCurrencyGoodies,
								(uint)cost, OutOfCurrencyInstantBuyButtonTapped, null);
						}
					}
					else if (selectedGameObject.GetSubObjects().Count > 0)
					{
						SCGameObject gameObject = SCGameObjectManager.Instance.GetGameObjectFromId(selectedGameObject.GetSubObjects()[0]);
						if(gameObject != null)
						{
							SCGameEntity ent = gameObject.GetGameEntityRef();
							// A ripe crop whose plot is not already ordered for harvest.
							if ((int)gameObject.GetObjectState() == ent.GetHarvestState() && selectedGameObject.GetObjectDesignState() != SCGameObjectDesignStates.eSCGameObjectStateOrderedForHarvest)
							{
								int numberOfItemsInCabinet = SCGameStateManager.Instance.GetAvailableWoodenCabinetIngredientsCount();
								int maxAllowedInCabinet = (int)SCGameStateManager.Instance.GetMaxWoodenCabinetIngredientsCount();
								int coinvalue = gameObject.GetCoinsValue();
								// A coin value above 5 is set back to 1 before harvest.
								// HarvestTheCropFromObject later copies it to the plot as the
								// basket multiplier.
								if (coinvalue > 5)
								{
									gameObject.SetCoinsValue(1);
								}
								// The capacity check counts cabinet contents, this crop's yield
								// and all yields already ordered. Example: 18 stored, yield 2, 3
								// pending and a maximum of 25 give 23, so the harvest goes ahead
								// and pending becomes 5.
								int availInCabinetAndHeap = numberOfItemsInCabinet + gameObject.GetYieldCount() + (int)this.mCountOfItemToHarvest;
								mExpectedCount = availInCabinetAndHeap;
								
								if (availInCabinetAndHeap <= maxAllowedInCabinet)
								{
									if (!SCTutorialManager.Instance().GetTutorialHandler().BackyardItemsStoreButtonTappedCallback(4))
									{
										this.mCountOfItemToHarvest += (uint)gameObject.GetYieldCount();
										// Selections made before touch end join the current batch
										// number, so those plots are collected together.
										if (!isTouchesEnded)
										{
											this.AddToHarvestList(selectedGameObject.GetObjectID(), this.mHarvestOrderSequance);
										}
										
										CRenderElement ele = gameObject.GetRenderElementRef();
										
										CRenderElement img = ele.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG);
										if(img != null)
										{
											// The ripe crop is tinted yellow: its Spine skeleton
											// if it has one, else each sub-element, else the image
											// itself.
											if(img.mParGameObject != null && img.mParGameObject.transform.childCount > 0 
											   && img.mParGameObject.transform.GetChild(0) != null)
											{
												GameObject skelObj = img.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
												Spine.Unity.SkeletonAnimation skelAnimBtn = skelObj.GetComponent<Spine.Unity.SkeletonAnimation>();
												if(skelAnimBtn != null)
												{
													Spine.Unity.SkeletonExtensions.SetColor(skelAnimBtn.Skeleton, UnityEngine.Color.yellow);
													skelAnimBtn.state.Apply(skelAnimBtn.Skeleton);
												}
											}
											else if(img.GetSubElements().Count > 0)
											{
												List<CRenderElement> allSub = img.GetSubElements();
												for(int index = 0; index < allSub.Count; index++)
												{
													CRenderElement subElement = allSub[index];
													subElement.SetColor(SCDefaults.SC_YELLOW_COLOR);
												}
											}
											else
											{
												img.SetColor(SCDefaults.SC_YELLOW_COLOR);
											}
											
											CRenderElement ele1 = selectedGameObject.GetRenderElementRef();
											CRenderElement subEle = ele1.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_SUB_TAG);
											if(subEle != null)
											{
												subEle.RemoveAllAnimations();
												subEle.RemoveAllChilds(false);
												subEle.SetIsVisible(true);
												CSize parentSize = subEle.GetFrame().size;
												CSize childParentSize = img.GetFrame().size;
												CSize childSize = CGeometry.CSizeMake(48, 48);
												// The 48x48 collect icon is centred across and
												// placed at the parent height minus the crop image
												// height minus half the icon. Example: a 128x96
												// parent with a 64-high crop image gives (40, 8).
												CPoint offset = CGeometry.CPointMake((parentSize.width - childSize.width) / 2, parentSize.height - childParentSize.height - childSize.height / 2);
												
												CRenderElement img1 = new UnityEngine.GameObject().AddComponent<CRenderElement>();
												img1.SetFrame(CGeometry.CRectMake(offset.x, offset.y, childSize.width, childSize.height));
												img1.SetGraphics(SCUtilities.GetStringArray("assets/images/backyard/collection_icon.png"));
												img1.SetColor(SCDefaults.SC_WHITE_COLOR);
												img1.SetTag(SC_FARM_COLLECT_TAG);
												subEle.AddChild(img1);
												
												SCSchemaManager.Instance.LoadGuideAnimationForElement(img1, "guide/crop_collection_indicator_anim", true);
												
												img1.Release();
											}
										}
										CPoint floorPos = selectedGameObject.GetTilePosition();
										SCTiledGameEntity gameEntity = (SCTiledGameEntity)selectedGameObject.GetGameEntityRef();
										floorPos.x -= gameEntity.GetDimension().width / 2;
										floorPos.y -= gameEntity.GetDimension().height;
										Dictionary<string, object> info = new Dictionary<string, object>();
										info.Add("TileToMove", floorPos);
										SCTileMapScene tileMapScene = SCGameObjectManager.Instance.GetTileMapScene();
										int gardenerIndex = tileMapScene.GetGardenerIndexForTilePosition(floorPos);
										SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageGardenerHarvestCrop, selectedGameObject.GetObjectID(), SCGardenerManager.Instance.GetFreeGardner(gardenerIndex), 0.0, info, false);
										
										selectedGameObject.SetObjectDesignState(SCGameObjectDesignStates.eSCGameObjectStateOrderedForHarvest);
										itemSelectionTask = true;
									}
								}
								else
								{
									// Storage is full. The projected count minus this yield is
									// kept as the expected count, the storage-full dialog is
									// shown, and nothing is reserved.
									mExpectedCount = mExpectedCount - gameObject.GetYieldCount();
									SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStorageFullDialog(3);
								}
							}
							else if ((int)gameObject.GetObjectState() < ent.GetHarvestState() && selectedGameObject.GetObjectDesignState() != SCGameObjectDesignStates.eSCGameObjectStatSelectedForWatering
								&& !SCTutorialManager.Instance().GetTutorialHandler().BackyardItemsStoreButtonTappedCallback(7) && isTouchesEnded)
							{
								SCUserInterfaceManager.Instance().ShowCropStatusUIWithID(gameObject.GetObjectID());
							}
						}
						else
						{
							// The sub-object ID no longer finds an object, so it is removed from
							// the plot.
							selectedGameObject.RemoveSubObject(selectedGameObject.GetSubObjects()[0]);
						}
					}
					else if (selectedGameObject.GetObjectDesignState() == SCGameObjectDesignStates.eSCGameObjectStateCollectProduct)
					{
						this.CollectProductFromObject(selectedGameObject);
					}
				}
				else if( itemEntity.GetEntitySubType() == 4 || itemEntity.GetEntitySubType() == 5 )
				{
					// Subtypes 4/5 react only when the touch ends, and this path does not add them
					// to a harvest batch.
					if(isTouchesEnded)
					{
						SCGameObject obj = selectedGameObject;
						SCGameEntity ent = obj.GetGameEntityRef();
						//initially check if any mature product is in the objects.
						if ((int)obj.GetObjectState() == ent.GetHarvestState() && obj.GetObjectDesignState() != SCGameObjectDesignStates.eSCGameObjectStateOrderedForHarvest)
						{
							int numberOfItemsInCabinet = SCGameStateManager.Instance.GetAvailableWoodenCabinetIngredientsCount();
							int maxAllowedInCabinet = (int)SCGameStateManager.Instance.GetMaxWoodenCabinetIngredientsCount();
							int coinvalue = obj.GetCoinsValue();
							if (coinvalue > 5)
							{
								obj.SetCoinsValue(1);
							}
							int availInCabinetAndHeap = numberOfItemsInCabinet + obj.GetYieldCount() + (int)this.mCountOfItemToHarvest;
							mExpectedCount = availInCabinetAndHeap;
							
							if (availInCabinetAndHeap <= maxAllowedInCabinet)
							{
								this.mCountOfItemToHarvest += (uint)obj.GetYieldCount();
								
								CRenderElement ele = obj.GetRenderElementRef();
								
								CRenderElement img = ele.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG);
								if(img != null)
								{
									// Detail-schema objects tint either the skeleton found
									// directly on mParGameObject's first child, or each
									// sub-element's parts. The plot branch above reads one level
									// deeper, at the first grandchild.
									if(itemEntity.UsesDetailSchema())
									{
										List<CRenderElement> allSubs = img.GetSubElements();
										for(int index = 0; index < allSubs.Count; index++)
										{
											if(img.mParGameObject != null && img.mParGameObject.transform.childCount > 0 
											   && img.mParGameObject.transform.GetChild(0) != null)
											{
												GameObject skelObj = img.mParGameObject.transform.GetChild(0).gameObject;
												Spine.Unity.SkeletonAnimation skelAnimBtn = skelObj.GetComponent<Spine.Unity.SkeletonAnimation>();
												if(skelAnimBtn != null)
												{
													Spine.Unity.SkeletonExtensions.SetColor(skelAnimBtn.Skeleton, UnityEngine.Color.yellow);
													skelAnimBtn.state.Apply(skelAnimBtn.Skeleton);
												}
											}
											else if(allSubs[index] != null && allSubs[index].GetSubElements().Count > 0)
											{
												List<CRenderElement> allSub = allSubs[index].GetSubElements();
												for(int indx = 0; indx < allSub.Count; indx++)
												{
													CRenderElement subElement = allSub[indx];
													subElement.SetColor(SCDefaults.SC_YELLOW_COLOR);
												}
											}
											else
											{
												allSubs[index].SetColor(SCDefaults.SC_YELLOW_COLOR);
											}
										}
									}
									else if(img.mParGameObject != null && img.mParGameObject.transform.childCount > 0 
									   && img.mParGameObject.transform.GetChild(0) != null)
									{
										GameObject skelObj = img.mParGameObject.transform.GetChild(0).gameObject;
										Spine.Unity.SkeletonAnimation skelAnimBtn = skelObj.GetComponent<Spine.Unity.SkeletonAnimation>();
										if(skelAnimBtn != null)
										{
											Spine.Unity.SkeletonExtensions.SetColor(skelAnimBtn.Skeleton, UnityEngine.Color.yellow);
											skelAnimBtn.state.Apply(skelAnimBtn.Skeleton);
										}
									}
									else if(img.GetSubElements().Count > 0)
									{
										List<CRenderElement> allSub = img.GetSubElements();
										for(int index = 0; index < allSub.Count; index++)
										{
											CRenderElement subElement = allSub[index];
											subElement.SetColor(SCDefaults.SC_YELLOW_COLOR);
										}
									}
									else
									{
										img.SetColor(SCDefaults.SC_YELLOW_COLOR);
									}
									
									CRenderElement ele1 = selectedGameObject.GetRenderElementRef();
									CRenderElement subEle = ele1.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_SUB_TAG);
									if(subEle != null)
									{
										subEle.RemoveAllAnimations();
										subEle.RemoveAllChilds(false);
										subEle.SetIsVisible(true);
										CSize parentSize = subEle.GetFrame().size;
										CSize childSize = CGeometry.CSizeMake(48, 48);
										// Here the icon sits at the bottom centre: a 128x96 parent
										// gives (40, 48), and its Z order is raised 100 above the
										// sub element.
										CPoint offset = CGeometry.CPointMake((parentSize.width - childSize.width) / 2, 
											parentSize.height - childSize.height);
										
										CRenderElement img1 = new UnityEngine.GameObject().AddComponent<CRenderElement>();
										img1.SetFrame(CGeometry.CRectMake(offset.x, offset.y, childSize.width, childSize.height));
										img1.SetGraphics(SCUtilities.GetStringArray("assets/images/backyard/collection_icon.png"));
										img1.SetColor(SCDefaults.SC_WHITE_COLOR);
										img1.SetZOrder(subEle.GetZorder() + 100);
										img1.SetTag(SC_FARM_COLLECT_TAG);
										subEle.AddChild(img1);
										SCSchemaManager.Instance.LoadGuideAnimationForElement(img1, "guide/crop_collection_indicator_anim", true);
										img1.Release();
									}
								}
								CPoint floorPos = selectedGameObject.GetTilePosition();
								SCTiledGameEntity gameEntity = (SCTiledGameEntity)selectedGameObject.GetGameEntityRef();
								// The gardener's target depends on the subtype and on whether the
								// object is flipped. Example: an unflipped subtype 5 object 3 wide
								// and 2 high at (10,10) gives x 10 - floor(1.5) = 9 and y 10 - 2 =
								// 8.
								if (itemEntity.GetEntitySubType() == 5)
								{
									if(selectedGameObject.GetIsObjectFlipped())
									{
										floorPos.x += gameEntity.GetDimension().height / 2;
										floorPos.y -= Mathf.Floor(gameEntity.GetDimension().width / 4);
									}
									else
									{
										floorPos.x -= Mathf.Floor(gameEntity.GetDimension().width / 2);
										floorPos.y -= gameEntity.GetDimension().height;
									}
								}
								else
								{
									if(selectedGameObject.GetIsObjectFlipped())
									{
										floorPos.x++;
										floorPos.y -= gameEntity.GetDimension().width / 2;
									}
									else
									{
										floorPos.x -= gameEntity.GetDimension().width / 2;
										floorPos.y++;
									}
								}
								Dictionary<string, object> info = new Dictionary<string, object>();
								info.Add("TileToMove", floorPos);
								SCTileMapScene tileMapScene = SCGameObjectManager.Instance.GetTileMapScene();
								int gardenerIndex = tileMapScene.GetGardenerIndexForTilePosition(floorPos);
								SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageGardenerHarvestCrop, obj.GetObjectID(), SCGardenerManager.Instance.GetFreeGardner(gardenerIndex), 0.0, info, false);
								
								selectedGameObject.SetObjectDesignState(SCGameObjectDesignStates.eSCGameObjectStateOrderedForHarvest);
								itemSelectionTask = true;
							}
							else
							{
								mExpectedCount = mExpectedCount - obj.GetYieldCount();
								SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStorageFullDialog(3);
							}
						}
						else if (obj.GetObjectDesignState() == SCGameObjectDesignStates.eSCGameObjectStateCollectProduct)
						{
							// Collecting from a 4/5 object that has reached its harvest count
							// moves it to its wither state, where it needs watering again.
							this.CollectProductFromObject(obj);
							if(obj.GetProductCount() >= ent.GetHarvestCount())
							{
								 obj.SetObjectState((SCGameObjectStates)ent.GetWitherState());
							}
							obj.UpdateToCurrentState();
						}
						else if((int)obj.GetObjectState() == ent.GetWitherState()) // for add water
						{
							// Fewer than 4 waterings opens the watering scene, after a particle
							// effect if a help request for the object has been served.
							// UpdateBackYard handles the count reaching 4.
							int wateringCount = obj.GetWateringCount();
							if(wateringCount < 4)
							{
								 SCHelpRequest hlpReq = SCHelpRequestManager.Instance.GetHelpRequestFor(obj.GetObjectID(), 0, 0);
								 if(hlpReq != null && hlpReq.mRequestState == SCHelpRequestState.eSCHelpRequestStateServed)
								 {
									SCGameObjectManager.Instance.GetTileMapScene().ShowSpecialAnimForElement(obj.GetRenderElementRef() , "particles/ribbon_fly", string.Empty);
								 }
								 SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowWateringAddingScene(obj.GetObjectID());
							}
						}
						else if((int)obj.GetObjectState() < ent.GetHarvestState())
						{
							SCUserInterfaceManager.Instance().ShowCropStatusUIWithID(obj.GetObjectID());
						}
					}
				}
			}
			return itemSelectionTask;
		}
		
		/// <summary>
		/// Remembers the picked seed, then tints each idle empty plot light yellow and marks it
		/// SelectedForPlacement, so the next tap on it buys and plants the seed.
		/// </summary>
		public void PrepareToPlaceObject(SCGameEntityTypes inGameEntityType, int inGameEntityID)
		{
			this.mSelectedGameEntityType = inGameEntityType;
			this.mSelectedGAmeEntityID = inGameEntityID;
			List<SCGameObject> soilArray = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeFarmItems, 1, false);
			int totObj = soilArray.Count;
			
			for (int index = 0; index < totObj; index++)
			{
				if (soilArray[index].GetSubObjects().Count == 0 && soilArray[index].GetObjectDesignState() == SCGameObjectDesignStates.eSCGameObjectStateIdle)
				{
					CRenderElement ele = soilArray[index].GetRenderElementRef();
					CRenderElement img = ele.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG);
					if(img != null)
					{
						img.SetColor(SCDefaults.SC_LIGHT_YELLOW_COLOR);
					}
					
					soilArray[index].SetObjectDesignState(SCGameObjectDesignStates.eSCGameObjectStateSelectedForPlacement);
				}
			}
		}
		
		/// <summary>
		/// Returns false during tutorial 51 whatever is selected; otherwise true when a farm-item
		/// seed with a positive ID is selected.
		/// </summary>
		public bool IsPreparedForSeeding()
		{
			if(SCTutorialManager.Instance().GetIsTutorialActive() && SCTutorialManager.Instance().GetCurrentTutorialNumber() == 51)
			{
				return false;
			}
			bool retVal = false;
			retVal = ((this.mSelectedGameEntityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems) && (this.mSelectedGAmeEntityID > 0));
			
			return retVal;
		}
		
		/// <summary>
		/// Ends placement. Plots still SelectedForPlacement lose their tint and go idle, while
		/// plots already ordered keep their state. Gardener 0 is sent to the default tile and the
		/// picked seed is cleared.
		/// </summary>
		public void DonePlacingObjects()
		{
			List<SCGameObject> soilArray = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeFarmItems, 1, false);
			int totObj = soilArray.Count;
			
			for (int index = 0; index < totObj; index++)
			{
				if (soilArray[index].GetSubObjects().Count == 0 && soilArray[index].GetObjectDesignState() == SCGameObjectDesignStates.eSCGameObjectStateSelectedForPlacement)
				{
					CRenderElement ele = soilArray[index].GetRenderElementRef();
					CRenderElement img = ele.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG);
					if(img != null)
					{
						img.SetColor(SCDefaults.SC_WHITE_COLOR);
					}
					
					soilArray[index].SetObjectDesignState(SCGameObjectDesignStates.eSCGameObjectStateIdle);
				}
			}
			Dictionary<string, object> info = new Dictionary<string, object>();
			info.Add("TileToMove", SCDefaults.SC_GARDENER_DEFAULT_POS);
			
			SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageMoveToTile, 0, SCGardenerManager.Instance.GetFreeGardner(0), 0.0, info, false);
			mSelectedGameEntityType = SCGameEntityTypes.eSCGameEntityTypeNone;
			mSelectedGAmeEntityID = 0;
			
		}
		
		/// <summary>
		/// Shows a harvest basket on an object and marks it CollectProduct. It records the output
		/// entity, sets the product count for products that are not subtype 4/5, and builds an
		/// 80x80 basket tagged SC_FARM_BASKET_TAG with a Spine collection animation skinned by the
		/// product's image. After 1.5 s it calls BasketCollectionAnimationEnded.
		/// </summary>
		public void ShowProductBasket(int inCropObjectID, int inProductEntityID)
		{
			SCGameObject gameObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint)inCropObjectID);
			CRenderElement subcrop = gameObject.GetRenderElementRef();
			CRenderElement subProdEle = subcrop.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_SUB_TAG);
			
			if(subProdEle != null)
			{
				gameObject.SetOutputEntityID((uint)inProductEntityID);
				SCGameEntity produceEnt = SCGameEntityManager.Instance.GetGameEntity((uint)inProductEntityID);
				// Product count = capacity factor × coin value, where a coin value of 0 or less
				// counts as 1. Example: factor 3 and coin value 2 give 6.
				uint produceCount = (uint)(produceEnt.GetCapacityFactor() * (gameObject.GetCoinsValue() > 0? gameObject.GetCoinsValue() : 1));		//If getYieldAmount is called earlier, Crop will run out too soon.
				if(produceEnt.GetEntitySubType() != 4 && produceEnt.GetEntitySubType() != 5)
				{
					gameObject.SetProductCount((int)produceCount);
				}
				
				subProdEle.SetIsVisible(true);
				//Create container,which will get added to the subprodEle and play animation.
				
				subProdEle.RemoveAllChilds(false);
				subProdEle.RemoveAllAnimations();
				CSize parentSize = subProdEle.GetFrame().size;
				CRenderElement subProdEleParentImage = new UnityEngine.GameObject().AddComponent<CRenderElement>();
				subProdEleParentImage.SetTag(SC_FARM_BASKET_TAG);
				CSize childSizeImage = CGeometry.CSizeMake(80, 80);
				// The basket frame starts 20% of the parent width to the right and 10% of the
				// parent height upward (negative y). Example: a 100x50 parent gives (20, -5).
				CPoint offsetImage = CGeometry.CPointMake(parentSize.width * 0.2f, parentSize.height * 0.1f);
				subProdEleParentImage.SetFrame(CGeometry.CRectMake(offsetImage.x, -offsetImage.y, childSizeImage.width, childSizeImage.height));
				subProdEle.AddChild(subProdEleParentImage);
				
				SCGameEntity gardenEnt = gameObject.GetGameEntityRef();
				
				string path = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeIngredients, 0);
				if (produceEnt != null)
				{
					path = produceEnt.GetIngredientImageName();
				}
				
				string baseImgPath = SCGameEntityManager.Instance.GetAssetPath(SCGameEntityTypes.eSCGameEntityTypeFarmItems, 1);
				SCTileMapScene tileMapScene = SCGameObjectManager.Instance.GetTileMapScene();
				string schemaFile = string.Empty;
				if(gardenEnt.GetEntitySubType() == 4)
				{
					schemaFile = baseImgPath + "/tree_collection_anim";
				}
				else
				{
					schemaFile = baseImgPath + "/crop_collection_anim";
				}
				subProdEleParentImage.SetInfo(gameObject);
				subProdEleParentImage.SetZOrder(subProdEleParentImage.GetZorder() + 20);
				
				path = path.Replace(".png", string.Empty);
				SCSchemaManager.Instance.LoadSpineAnimationForElement(subProdEleParentImage, tileMapScene.renderScene, schemaFile, path, false);

				// LeanTween ties the delayed call to subProdEle's GameObject, and the closure
				// captures gameObject, so the end step runs for this object.
				LeanTween.delayedCall(subProdEle.gameObject, 1.5f, () =>
				{
					this.BasketCollectionAnimationEnded(gameObject);
				});
				
				// For products not of subtype 4, a basket animation that has a "loop" plays at
				// double speed.
				if(gardenEnt.GetEntitySubType() != 4 && subProdEleParentImage.transform.childCount > 0 && subProdEleParentImage.transform.GetChild(0).childCount > 0)
				{
					GameObject skelObj = subProdEleParentImage.transform.GetChild(0).GetChild(0).gameObject;
					Spine.Unity.SkeletonAnimation skelAnimBtn = skelObj.GetComponent<Spine.Unity.SkeletonAnimation>();
					if(skelAnimBtn != null)
					{
						Spine.Animation animPlay = skelAnimBtn.Skeleton.Data.FindAnimation("loop");
						if( animPlay != null )
						{
							skelAnimBtn.state.TimeScale = 2;
						}
					}
				}
				
				subProdEleParentImage.Release();
				
				// TO BRING THE ANIMATION SORTING BEHIND EVERYTHING IN THE BACKYARD TO SOLVE THE SORTING ISSUES
				SpriteRenderer[] rendArr = subProdEleParentImage.GetComponentsInChildren<SpriteRenderer>();
				for(int index = 0; index < rendArr.Length; index++)
				{
					rendArr[index].sortingOrder = -1;
				}
				
				// UpdateBackYard and tap handling look for the CollectProduct state to collect the
				// basket.
				gameObject.SetObjectDesignState(SCGameObjectDesignStates.eSCGameObjectStateCollectProduct);
			}
		}
		
		/// <summary>
		/// Runs 1.5 s after the basket appears and removes the object from its batch's pending
		/// list. For subtypes 4/5 it also destroys a play animation under the item element; if the
		/// harvest count is used up, it sets the wither state and collects at once.
		/// </summary>
		public void BasketCollectionAnimationEnded(SCGameObject inObj)
		{
				SCGameObject gameObject = inObj;
				if(gameObject != null)
				{
					HarvestedTheCrop(gameObject.GetObjectID());
					SCGameEntity ent = gameObject.GetGameEntityRef();
					if( ent.GetEntitySubType() == 4 || ent.GetEntitySubType() == 5 )
					{
						CRenderElement ele = gameObject.GetRenderElementRef();
						CRenderElement subEle = null;
						if((subEle = ele.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG, false)) == null) 
						{
							subEle = ele;
						}
						if( subEle.transform.childCount > 0 )
						{
							GameObject posObj = subEle.transform.GetChild(0).gameObject;
							if(posObj.transform.childCount > 0 && posObj.transform.GetChild(0).GetComponent<Spine.Unity.SkeletonAnimation>() != null)
							{
								GameObject.Destroy(posObj);
							}
						}
						SCGameObject gameObj = gameObject;
						SCGameEntity subEnt = gameObj.GetGameEntityRef();
						if(gameObj.GetProductCount() >= subEnt.GetHarvestCount())
						{
							gameObj.SetObjectState((SCGameObjectStates)subEnt.GetWitherState());
							CollectProductFromObject(gameObj);
						}
						gameObj.UpdateToCurrentState();
					}
				}
		}
		
		/// <summary>
		/// Retry after buying currency: replays the tap as a touch end on the last tapped object.
		/// </summary>
		public void OutOfCurrencyInstantBuyButtonTapped(object inObj)
		{
			HandleBackYardItemSelection((int)this.mTappedObjectID, true, true);
		}
		
		/// <summary>
		/// Schedules one local notification per entity name for growing objects whose timer has not
		/// finished, timed to the longest remaining time in that group. One object uses
		/// LOC_NOTI_RDY_TO_HARVEST with the entity name; several use LOC_NOTI_ALL_RDY_TO_HARVEST
		/// with the name key plus "_MUL".
		/// </summary>
		public void AddAnyBackYardLocalNotification()
		{
			double currTime = SCGameTimeManager.Instance().GetCurrentTime();
			List<SCGameObject> gameObjects = new List<SCGameObject>();
			Dictionary<string, SCLocalNotifCropInfo> allItems = new Dictionary<string, SCLocalNotifCropInfo>();
			List<SCGameObject> crops = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeFarmItems, (uint)2, false);		
			gameObjects.InsertRange(0, crops);
			crops = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeFarmItems, (uint)3, false);
			gameObjects.InsertRange(0, crops);
			crops = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeFarmItems, (uint)4, false);
			gameObjects.InsertRange(0, crops);
			crops = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeFarmItems, (uint)5, false);
			gameObjects.InsertRange(0, crops);
			int totalCount = gameObjects.Count;
			for(int index = 0; index < totalCount; index++)
			{
				SCGameObject obj = gameObjects[index];
				
				if (obj != null && obj.GetObjectStateStartTime() > 0.0)
				{
					SCGameEntity ent = obj.GetGameEntityRef();
					double timeElapsed = currTime - obj.GetObjectStateStartTime();
					int totalDuration = this.GetTime(obj);
					if (timeElapsed < totalDuration)
					{
						double remDuration = totalDuration - timeElapsed;
						if(allItems.ContainsKey(ent.GetEntityName()))
						{
							SCLocalNotifCropInfo crpInfo = allItems[ent.GetEntityName()];
							// Example: two objects with 120 s and 300 s left give count 2 and 300
							// s, so the notification fires when both are ready.
							if(remDuration > crpInfo.mRemTime)
							{
								crpInfo.mRemTime = remDuration;
							}
							crpInfo.mCount++;
							allItems[ent.GetEntityName()] = crpInfo;
						}
						else
						{
							SCLocalNotifCropInfo crpInfo = new SCLocalNotifCropInfo();
							crpInfo.mRemTime = remDuration;
							crpInfo.mCount = 1;
							allItems.Add(ent.GetEntityName(), crpInfo);
						}
					}
				}
			}
			foreach(KeyValuePair<string, SCLocalNotifCropInfo> pair in allItems)
			{
				if(pair.Value.mCount == 1)
				{
					string msg = CLocalizationManager.Instance().GetLocalizedStringForKey("LOC_NOTI_RDY_TO_HARVEST", string.Empty);
					// The message is skipped when the lookup returns the key unchanged.
					if(msg != "LOC_NOTI_RDY_TO_HARVEST")
					{
						SCLocalNotificationManager.Instance.GenerateLocalNotification( CUtilities.CStringWithFormat(msg, CLocalizationManager.Instance().GetLocalizedStringForKey(pair.Key, string.Empty)), pair.Value.mRemTime, 0);
					}
				}
				else
				{
					string msg = CLocalizationManager.Instance().GetLocalizedStringForKey("LOC_NOTI_ALL_RDY_TO_HARVEST", string.Empty);
					string localKey = pair.Key + "_MUL";
					if(msg != "LOC_NOTI_ALL_RDY_TO_HARVEST")
					{
						SCLocalNotificationManager.Instance.GenerateLocalNotification( CUtilities.CStringWithFormat(msg, CLocalizationManager.Instance().GetLocalizedStringForKey(localKey, string.Empty)), pair.Value.mRemTime, 0);
					}
				}
			}
		}
		
		/// <summary>
		/// Settles all gardener work still in progress at once. Highlighted plots lose their tint,
		/// showing baskets are collected, each farm object goes idle, plots still showing a seed
		/// bag get their crop, and collect icons are removed. The list order is subtype 1, then 5,
		/// 4, 3, 2.
		/// </summary>
		public void RevertAnyGardenerRelatedUpdate()
		{
			List<SCGameObject> gameObjects = new List<SCGameObject>();
			List<SCGameObject> crops = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeFarmItems, (uint)2, false);		
			gameObjects.InsertRange(0, crops);
			crops = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeFarmItems, 3, false);
			gameObjects.InsertRange(0, crops);
			crops = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeFarmItems, 4, false);
			gameObjects.InsertRange(0, crops);
			crops = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeFarmItems, 5, false);
			gameObjects.InsertRange(0, crops);
			crops = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeFarmItems, 1, false);
			gameObjects.InsertRange(0, crops);
			int totalCount = gameObjects.Count;
			for(int index = 0; index < totalCount; index++)
			{
				SCGameObject obj = gameObjects[index];
				
				CRenderElement ele = obj.GetRenderElementRef();
                if (ele != null)
				{
				if(obj.GetObjectDesignState() == SCGameObjectDesignStates.eSCGameObjectStateSelectedForPlacement)
				{
					CRenderElement img = ele.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG);
					if(img != null)
					{
						img.SetColor(SCDefaults.SC_WHITE_COLOR);
					}
				}
				else if( obj.GetObjectDesignState() == SCGameObjectDesignStates.eSCGameObjectStateCollectProduct )
				{
					this.CollectProductFromObject(obj);
					if( obj.GetGameEntityRef().GetEntitySubType() == 1 )
					{
						// Zeroing a plot's start time keeps UpdateBackYard's plot pass from
						// collecting it again.
						obj.SetObjectStateStartTime(0);
					}
				}
				
				obj.SetObjectDesignState(SCGameObjectDesignStates.eSCGameObjectStateIdle);
				
				CRenderElement subcrop = ele.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_SUB_TAG);
				if(subcrop != null)
				{
					// A seed bag means goodies were paid but the gardener had not planted yet, so
					// the crop is created now.
					CRenderElement seed = subcrop.ChildWithTag(this.SC_FARM_SEED_TAG);
					if(seed != null)
					{
						seed.RemoveFromParent();
						this.SeedTheCropToObject((int)obj.GetObjectID());
					}
					CRenderElement collection = subcrop.ChildWithTag(this.SC_FARM_COLLECT_TAG);
					if(collection != null)
					{
						collection.RemoveFromParent();
					}
				}
				}
			}
		}
		
		/// <summary>
		/// Returns the tile stored by the last empty-plot tap, then clears it; else the first idle
		/// empty plot's coordinate; else the fixed default (105, 73). A stored tile at exactly zero
		/// counts as nothing stored.
		/// </summary>
		public CPoint GetAnySelectedSoilPlotPosition()
		{
			CPoint retVal = CGeometry.CPointMake(105, 73);
			
			if (!CGeometry.CPointEqualToPoint(this.mPositionToHighlight, CGeometry.CPointZero))
			{
				retVal = this.mPositionToHighlight;
				this.mPositionToHighlight = CGeometry.CPointZero;
			}
			else
			{
				List<SCGameObject> soilArray = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeFarmItems, 1, false);
				
				foreach (SCGameObject Obj in soilArray)
				{
					if (Obj.GetSubObjects().Count == 0 && Obj.GetObjectDesignState() == SCGameObjectDesignStates.eSCGameObjectStateIdle)
					{
						retVal = Obj.GetPresentTileCoordinate();
						break;
					}
				}
			}
			
			return retVal;
		}
		
		public void CompletePendingTasksForSave()
		{
			// Sets the gardener manager's pause flag on and then off within the same call, before
			// a save.
			SCGardenerManager.Instance.SetIsPaused(true);
			SCGardenerManager.Instance.SetIsPaused(false);
		}

		/// <summary>
		/// Total timer length. It takes the build time, or the harvest time for a 4/5 object that
		/// already has products, and subtracts a workshop percentage bonus (4001 or 4014
		/// respectively). A positive bonus removes at least 1. The object's stored offset is then
		/// added. Examples: 600 with 10% gives 540, and an offset of -60 makes 480; 4 with 10%
		/// rounds 0.4 to 0, so 1 is removed, giving 3.
		/// </summary>
		public int GetTime(SCGameObject inGameObject)
		{
			int baseTime = 0;
			if (inGameObject != null)
			{
				SCUtilityItem ent = (SCUtilityItem)inGameObject.GetGameEntityRef();
				baseTime = ent.GetBuildTime();
				int bonus = SCWorkshopManager.Instance().GetBonusPerForEntityWithId(4001);
				if( ent.GetEntitySubType() == 4 || ent.GetEntitySubType() == 5 )
				{
					if( inGameObject.GetProductCount() > 0 )
					{
						baseTime = ent.GetHarvestTime();
						bonus = SCWorkshopManager.Instance().GetBonusPerForEntityWithId(4014);
					}
				}
				int deductWorkshopTime = Mathf.RoundToInt(baseTime * (bonus / 100f));
				deductWorkshopTime = bonus > 0 && deductWorkshopTime == 0? 1: deductWorkshopTime;
				baseTime -= deductWorkshopTime;
				baseTime += inGameObject.GetTime();				
			}
			return baseTime;
		}
		
		/// <summary>
		/// Starts the timer now and stores the booster time offset. With an active type-5 booster
		/// the offset is minus that percentage of the base time, else 0. Example: a harvest time of
		/// 300 with multiplier 20 gives -60.
		/// </summary>
		public void StartObject(SCGameObject inGameObject)
		{
			if (inGameObject != null)
			{
				inGameObject.SetObjectStateStartTime(SCGameTimeManager.Instance().GetCurrentTime());
				SCUtilityItem ent = (SCUtilityItem)inGameObject.GetGameEntityRef();
					
				int totalTime = ent.GetBuildTime();
				if( ent.GetEntitySubType() == 4 || ent.GetEntitySubType() == 5 )
				{
					if( inGameObject.GetProductCount() > 0 )
					{
						totalTime = ent.GetHarvestTime();
					}
				}
				SCUserBoosterPackInfo boosterInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();
				if (boosterInfo.IsActive() && boosterInfo.IsOfType(5))
				{
					inGameObject.SetTime(-(int)(totalTime * boosterInfo.GetMultiplier() / 100f));
				}
				else
				{
					inGameObject.SetTime(0);
				}
			}
		}
		
		/// <summary>
		/// Sets the coin value that serves as the yield multiplier: the booster multiplier while a
		/// type-6 booster is active, else 1.
		/// </summary>
		public void UpdateYield(SCGameObject inGameObject)
		{
			if (inGameObject != null)
			{
				SCUserBoosterPackInfo boosterInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();
				if( boosterInfo.IsActive() && boosterInfo.IsOfType(6) )
				{
					inGameObject.SetCoinsValue(boosterInfo.GetMultiplier());
				}
				else
				{
					inGameObject.SetCoinsValue(1);
				}
			}
		}
		
		/// <summary>
		/// Applies a booster that became active during growth. For type 5, the offset drops by the
		/// multiplier percentage of the time left: 400 s left at 25 lowers it by 100. For type 6
		/// the coin value takes the multiplier; unlike UpdateYield, it is not set back to 1 when no
		/// booster is active.
		/// </summary>
		public void UpdateObject(SCGameObject inGameObject)
		{
			SCUserBoosterPackInfo boosterInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();
			if (boosterInfo.IsActive() && boosterInfo.IsOfType(5) && inGameObject.GetObjectStateStartTime() > 0.0)
			{
				int buildTime = this.GetTime(inGameObject);
				// Elapsed time is cut to whole seconds before it is subtracted.
				int remainingTime = buildTime - (int)(SCGameTimeManager.Instance().GetCurrentTime() - inGameObject.GetObjectStateStartTime());
				if (remainingTime > 0)
				{
					inGameObject.SetTime((int)(inGameObject.GetTime() - remainingTime * boosterInfo.GetMultiplier() / 100.0));
				}
			}
			if( boosterInfo.IsActive() && boosterInfo.IsOfType(6) )
			{
				inGameObject.SetCoinsValue(boosterInfo.GetMultiplier());
			}
		}
		
		/// <summary>
		/// Projected storage count from the last harvest attempt, as set in
		/// HandleBackYardItemSelection.
		/// </summary>
		public int GetExpectedStorageCount()
		{
			return mExpectedCount;
		}
	}
}

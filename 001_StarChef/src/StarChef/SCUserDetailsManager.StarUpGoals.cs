/*
 * Recomputes the player's star-up goal counters and raises the star rating when goals are met,
 * acting only on the player's own scene once loading is done. The method chooses one of three
 * paths from the configs for the current and next rating. Before the first star, it either
 * promotes on player level alone or tallies a fixed checklist. Between ratings, it checks each
 * goal category of the current rating, adds one to mStarUpGoalCount per configured category and
 * one to mStarUpCompletedGoalCount per met one, and promotes when the two counts match. At the
 * last rating it zeroes both counters.
 */
using System;
using System.Collections.Generic;
using Neuron;
using System.Linq;
using UnityEngine;

namespace StarChef
{
	public partial class SCUserDetailsManager
	{	
        	/// <summary>
        	/// Most paths reset both counters before counting, so they reflect only the latest
        	/// call. The first-star promotion step leaves them as they were. On the between-ratings
        	/// path, CheckAndShowGoalAcheivedDialog is called for every goal that is met during the
        	/// call. Other deco state persists across calls in mStarUpState and mDecoGoalAcheiInfo.
        	/// </summary>
        	public void UpdatedStarUpGoals()
		{
		    	// Nothing happens while another user's scene is showing or before mIsLoaded is
		    	// set, so the counters keep whatever values they last had.
		    	if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf && mIsLoaded == true)
			{
			    	// A null result is read below as no config for that rating. A null current
			    	// rating with a rating-1 next means no star has been earned yet, and a null
			    	// next rating means the top rating has been reached.
			    	SCStarRating currentStarRating = SCStarRatingConfigManager.Instance().GetStarRatingDetails(this.mStarRating);
			    	// The next rating is looked up by adding 1 to mStarRating, so ratings are
			    	// expected to be consecutive numbers in the config.
			    	SCStarRating nextStarRating = SCStarRatingConfigManager.Instance().GetStarRatingDetails(this.mStarRating + 1);

			    	// This stays 0 when there is no next rating, which keeps the first-star path
			    	// from being taken.
			    	uint nextStarGoalLevel = 0;
			    	if (nextStarRating != null)
				    	nextStarGoalLevel = (uint)nextStarRating.GetGoalLevel();

			    	// The first-star path is taken only when there is no current rating, the next
			    	// rating is 1 and that rating has a positive goal level. Any other case with a
			    	// null current rating, such as a next rating other than 1, matches none of the
			    	// branches below and leaves the counters untouched.
			    	if (currentStarRating == null && nextStarRating != null && nextStarRating.GetStarRating() == 1 && nextStarGoalLevel > 0 && nextStarGoalLevel > 0)
			    	{

					// In this phase promotion depends only on mLevelNumber. For example, with goal
					// level 5 a player at level 5 or above is promoted on this call. At level 4
					// the checklist below is counted instead, and that checklist never promotes by
					// itself.
					if (this.mLevelNumber >= nextStarGoalLevel)
					{
						this.SetStarRating(this.mStarRating + 1);

						// The achievement is posted only when the rating read after SetStarRating
						// is 1.
						if( mStarRating == 1)
						SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCStarBorn, 1, true);
							
						// Decor points restart from zero once the first star is earned.
						this.mDecorPoints = 0;
						SCEventManager.Instance.SendStarUpGoalEvent(1);
						// The star-up scene is opened through the time manager after a delay of
						// 0.1f, with the interface scene both as owner of the selector and as its
						// target. The later promotion path shows the scene at once instead.
						Neuron.CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(new Neuron.CSelector(SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStarUpScene), SCUserInterfaceManager.Instance().GetUserInterfaceScene(), 0.1f);
						
					}
					else
					{
							
						// The checklist starts from zero on each call. Each block below adds one
						// goal, and each condition that holds adds one completed goal.
						this.mStarUpGoalCount = 0;
						this.mStarUpCompletedGoalCount = 0;

						// Table Types
						List<SCGameObject> installedTables = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)(SCDecorativeSubTypes.eSCDecorativeTypeTable)), false);
						// Placed tables are counted here without the non-purchased filter that the
						// later table goal applies.
						int installedTableCount = installedTables.Count;

						this.mStarUpGoalCount++;
						// Strictly more than one table is needed, so two placed tables meet this
						// goal and one table does not.
						if (installedTableCount > 1)
						{
							this.mStarUpCompletedGoalCount++;
						}

						//Plate Type
                        List<int> cookedOnceRecipes = SCGameStateManager.Instance.GetCookedOnceRecipes();
						// The recipe goals test fixed ids against the list of recipes cooked at
						// least once. This one list, fetched here, serves every recipe goal in the
						// checklist.
						this.mStarUpGoalCount++;
                        if (cookedOnceRecipes.Contains(7001))
						{
							this.mStarUpCompletedGoalCount++;
						}

						//Cutting Board Type
						this.mStarUpGoalCount++;
						// The tutorial goals pass fixed step ids, and each is met once the
						// tutorial manager reports that step completed.
						if (SCTutorialManager.Instance().IsTutorialStepCompleted(92))
						{
							this.mStarUpCompletedGoalCount++;
						}

						//Mixer
						this.mStarUpGoalCount++;
                        if (cookedOnceRecipes.Contains(7034))
						{
							this.mStarUpCompletedGoalCount++;
						}

						// Gas Stove
						this.mStarUpGoalCount++;
                        if (cookedOnceRecipes.Contains(7019))
						{
							this.mStarUpCompletedGoalCount++;
						}

						// This goal exists only under config id 4, so the checklist has 8 goals
						// under that config and 7 under any other.
						if (SCGameConfigManager.Instance().GetConfigId() == 4)
						{
							this.mStarUpGoalCount++;
                            if (cookedOnceRecipes.Contains(7021))
							{
								this.mStarUpCompletedGoalCount++;
							}
						}

						// Chef Extraodinary
						this.mStarUpGoalCount++;
						if (SCTutorialManager.Instance().IsTutorialStepCompleted(132))
						{
							this.mStarUpCompletedGoalCount++;
						}

						// Level 10
						this.mStarUpGoalCount++;
						// This goal is met at level 10 or higher, read from mLevelNumber like the
						// promotion test above.
						if (this.mLevelNumber >= 10)
						{
							this.mStarUpCompletedGoalCount++;
						}

						// The top menu's star rating and decor values are refreshed after the
						// checklist counters change. The promotion step above does not make these
						// calls.
						SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
						userInterfaceScene.UpdateTopMenuStarRating();
						userInterfaceScene.UpdateTopMenuDecorValues();

					}
			    }
			    else if (currentStarRating != null && nextStarRating != null)
			    {

				    	// This player level feeds the unlocked-entity queries below. Garden goals
				    	// shift it by the level at which the garden was built.
				    	int userLevel = (int)Instance.GetCurrentLevelNumber();
				    	// On the between-ratings path the goals come from the current rating's
				    	// config. Each configured category adds one to mStarUpGoalCount before it
				    	// is checked.
				    	this.mStarUpGoalCount = 0;
				    	this.mStarUpCompletedGoalCount = 0;

				    	// Table Types
				    	int totalInstalledCount = 0;
				    	int totalRequiredCount = 0;
				    	// Every placement rule is read through mLimitCount, mObjectList and
				    	// mLimitPoint. A category becomes a goal only if the fields it checks are
				    	// non-zero or non-empty, so an empty rule adds no goal.
				    	SCPlacementRule placement = currentStarRating.GetTablePlacements();
				    	if (placement.mLimitCount > 0 || placement.mObjectList.Count > 0)
				    	{
						this.mStarUpGoalCount++;

						totalInstalledCount = 0;
						totalRequiredCount = 0;

						// In limit-only mode, all placed purchased tables are counted and the
						// table baseline in mStarUpState is subtracted, so only tables added
						// beyond that baseline count. For example, with limit 3, 8 placed tables
						// and baseline 6, the installed count is 2 and the goal is not met. In
						// every category, a rule that sets both a limit and an object list takes
						// neither branch, leaves both totals at 0 and so counts as met.
						if (placement.mLimitCount > 0 && placement.mObjectList.Count == 0)
						{
					    	List<SCGameObject> installedTables = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)(SCDecorativeSubTypes.eSCDecorativeTypeTable)), false);
					    	// Non-purchased tables are dropped from the list through the ref
					    	// parameter before the list is counted.
					    	SCGameObjectManager.Instance.RemoveNonPurchasedItems(ref installedTables);
                            totalRequiredCount = ( int)placement.mLimitCount;
						    int installedTableCount = installedTables.Count;
                            totalInstalledCount = installedTableCount - this.mStarUpState.mInstalledTableCount;
                            
						}
						else if (placement.mLimitCount == 0 && placement.mObjectList.Count > 0)
						{
					    	// In object-list mode each key is an entity id and each value a
					    	// required count. Placed objects of every id are summed with no cap
					    	// per id, so {A:2, B:1} is met by three A objects and no B.
					    	foreach (KeyValuePair<int, int> tablePlacement in placement.mObjectList)
					    	{
							totalRequiredCount += tablePlacement.Value;
							List<SCGameObject> installedTables = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)tablePlacement.Key);
							totalInstalledCount += installedTables.Count;
					    	}
						}

						// The installed count falls below zero when fewer objects remain than the
						// baseline, and such a negative count simply fails the test.
						bool acheived = (totalInstalledCount >= totalRequiredCount);
						if (acheived == true)
						{
							// The dialog key names the category. Unlike the deco categories, the
							// table goal records nothing in mDecoGoalAcheiInfo.
							CheckAndShowGoalAcheivedDialog("table_type", currentStarRating.GetStarRating(),totalRequiredCount,string.Empty);
						    	this.mStarUpCompletedGoalCount++;
						}
				    	}

				    	// Appliance Types
				    	placement = currentStarRating.GetApplianceAdditions();
				    	// The appliance goal reuses the placement variable and both totals, which
				    	// is why each category resets them first.
				    	if (placement.mLimitCount > 0 || placement.mObjectList.Count > 0)
				    	{
						this.mStarUpGoalCount++;

						totalInstalledCount = 0;
						totalRequiredCount = 0;

						// Limit mode counts cooking stations and garden barbecues together, with
						// no baseline subtracted, and keeps only objects in state
						// eSCGameObjectStateTwo or above.
						if (placement.mLimitCount > 0 && placement.mObjectList.Count == 0)
						{
						    totalRequiredCount = (int)placement.mLimitCount;

						    List<SCGameObject> installedList1 = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeAppliance, ((uint)(SCApplianceSubTypes.eSCApplianceCookingStation)), false);
						    List<SCGameObject> installedList2 = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeAppliance, ((uint)(SCApplianceSubTypes.eSCApplianceGardenBBq)), false);
						    // The second list is appended to the first so that one loop can filter
						    // both subtypes.
						    installedList1.AddRange(installedList2);
						    foreach (SCGameObject obj in installedList1)
						    {
								// This state test depends on the object states being ordered, with
								// every later state comparing above eSCGameObjectStateTwo.
								if (obj.GetObjectState() >= SCGameObjectStates.eSCGameObjectStateTwo)
								{
									totalInstalledCount++;
								}
						    }
						}
						else if (placement.mLimitCount == 0 && placement.mObjectList.Count > 0)
						{
					    	// Object-list mode applies the same state filter for each entity id,
					    	// so objects below eSCGameObjectStateTwo add nothing toward the
					    	// required sum.
					    	foreach (KeyValuePair<int, int> appPlacement in placement.mObjectList)
					    	{
							totalRequiredCount += appPlacement.Value;
							List<SCGameObject> installedList1 = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)appPlacement.Key);
							foreach (SCGameObject obj in installedList1)
							{
						    	if (obj.GetObjectState() >= SCGameObjectStates.eSCGameObjectStateTwo)
						    	{
								totalInstalledCount++;
						    	}
							}
					    	}
						}

						bool acheived = (totalInstalledCount >= totalRequiredCount);
						if (acheived == true)
						{
							CheckAndShowGoalAcheivedDialog("appliance_type", currentStarRating.GetStarRating(), totalRequiredCount,string.Empty);
							mStarUpCompletedGoalCount++;
						}
				    	}

				    	// Restaurent Types
				    	placement = currentStarRating.GetDecoPlacements(SCDecoTypes.eSCDecoTypeRestaurent);
				    	// Restaurant decor becomes a goal if any of the count limit, the object
				    	// list or the point limit is set. Count mode and point mode share the
				    	// gathering step below.
				    	if (placement.mLimitCount > 0 || placement.mObjectList.Count > 0 || placement.mLimitPoint > 0)
				    	{
						this.mStarUpGoalCount++;
						totalInstalledCount = 0;
						totalRequiredCount = 0;

						// The placed list gathers objects of the restaurant decor subtypes. It
						// drops temporary special floors and walls first, then removes all
						// non-purchased items from the combined list.
						if ((placement.mLimitCount > 0 || placement.mLimitPoint > 0) && placement.mObjectList.Count == 0)
						{
						    List<SCGameObject> installedList1 = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType( SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)(SCDecorativeSubTypes.eSCDecorativeTypeWallDecorFull)), false );
						    List<SCGameObject> installedList2 = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType( SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)(SCDecorativeSubTypes.eSCDecorativeTypeFloorDecor)), false );
						    installedList1.InsertRange( installedList1.Count, installedList2 );

						    installedList2 = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)(SCDecorativeSubTypes.eSCDecorativeTypeChair)), false);
						    installedList1.InsertRange(installedList1.Count, installedList2);

						    installedList2 = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)(SCDecorativeSubTypes.eSCDecorativeTypeWallDecorMiddle)), false);
						    installedList1.InsertRange(installedList1.Count, installedList2);

						    installedList2 = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)(SCDecorativeSubTypes.eSCDecorativeTypeWallDecorTop)), false);
						    installedList1.InsertRange(installedList1.Count, installedList2);

						    installedList2 = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)(SCDecorativeSubTypes.eSCDecorativeTypeTable)), false);
						    installedList1.InsertRange(installedList1.Count, installedList2);

						    installedList2 = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)(SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor)), false);
						    // The result of RemoveTemporaryObjectsFromList replaces
						    // installedList2, while RemoveNonPurchasedItems below edits its list
						    // through ref.
						    installedList2 = SCGameObjectManager.Instance.RemoveTemporaryObjectsFromList(installedList2);
						    installedList1.InsertRange(installedList1.Count, installedList2);

						    installedList2 = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)(SCDecorativeSubTypes.eSCDecorativeTypeSpecialWall)), false);
						    installedList2 = SCGameObjectManager.Instance.RemoveTemporaryObjectsFromList(installedList2);
						    installedList1.InsertRange(installedList1.Count, installedList2);

						    SCGameObjectManager.Instance.RemoveNonPurchasedItems(ref installedList1);

						    // The unlocked-entity list, built at the current player level, covers
						    // the placed subtypes plus plain floors and walls. It is used to count
						    // stock that is owned but not placed, and null entries are skipped.
						    List<SCGameEntity> totalEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((int)(SCDecorativeSubTypes.eSCDecorativeTypeWallDecorFull)), userLevel);
						    List<SCGameEntity> unlockedEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((int)(SCDecorativeSubTypes.eSCDecorativeTypeFloorDecor)), userLevel);
						    totalEntities.InsertRange(totalEntities.Count, unlockedEntities);

						    unlockedEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((int)(SCDecorativeSubTypes.eSCDecorativeTypeChair)), userLevel);
						    totalEntities.InsertRange(totalEntities.Count, unlockedEntities);

						    unlockedEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((int)(SCDecorativeSubTypes.eSCDecorativeTypeWallDecorMiddle)), userLevel);
						    totalEntities.InsertRange(totalEntities.Count, unlockedEntities);

						    unlockedEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((int)(SCDecorativeSubTypes.eSCDecorativeTypeWallDecorTop)), userLevel);
						    totalEntities.InsertRange(totalEntities.Count, unlockedEntities);

						    unlockedEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((int)(SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor)), userLevel);
						    totalEntities.InsertRange(totalEntities.Count, unlockedEntities);

						    unlockedEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((int)(SCDecorativeSubTypes.eSCDecorativeTypeSpecialWall)), userLevel);
						    totalEntities.InsertRange(totalEntities.Count, unlockedEntities);

						    unlockedEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((int)(SCDecorativeSubTypes.eSCDecorativeTypeFloor)), userLevel);
						    totalEntities.InsertRange(totalEntities.Count, unlockedEntities);

						    unlockedEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((int)(SCDecorativeSubTypes.eSCDecorativeTypeWall)), userLevel);
						    totalEntities.InsertRange(totalEntities.Count, unlockedEntities);

						    unlockedEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((int)(SCDecorativeSubTypes.eSCDecorativeTypeTable)), userLevel);
						    totalEntities.InsertRange(totalEntities.Count, unlockedEntities);

						    // Count mode adds up placed items, the stock of every unlocked entity
						    // and the counts in the base wall and floor pattern lists for index 0,
						    // then subtracts the restaurant baseline. For example, 5 placed, 3 in
						    // stock, pattern counts 10 and 12 and baseline 20 give an installed
						    // count of 10.
						    if (placement.mLimitCount > 0)
						    {
								totalRequiredCount = ( int)placement.mLimitCount;

								int TotalDecorCount = installedList1.Count;

								foreach( SCGameEntity gEntity in totalEntities)
								{
									if(gEntity != null)
									{
								    		TotalDecorCount += SCGameStateManager.Instance.GetCountInStock( ( int)gEntity.GetEntityID());
									}
							    	}

							    // The base pattern lists map an entity id to a count, and count
							    // mode sums only the counts. The restaurant uses index 0, the
							    // kitchen index 1 and the garden index 2.
							    Dictionary<int,int> mWallsBasePatterenList = SCWallManager.Instance.GetBasePatterenList(0);
							    foreach(int val in mWallsBasePatterenList.Values)
							    {
							    	TotalDecorCount += val;
								}

							    Dictionary<int,int> mFloorsBasePatterenList = SCFloorManager.Instance.GetBasePatterenList(0);
							    foreach(int val in mFloorsBasePatterenList.Values)
							    {
							    	TotalDecorCount += val;
							    }

							   totalInstalledCount = TotalDecorCount - this.mStarUpState.mInstalledRestDecoCount;
						    }
						    else if (placement.mLimitPoint > 0)
						    {

								// Point mode weighs every item by its decor point. Placed items
								// use their entity's points, while stock and base patterns use
								// count times points.
								int InstalledDecorPoint = 0;
								foreach (SCGameObject obj in installedList1)
								{
								    // Each placed object adds its entity's decor point, so two
								    // copies of a 5-point item add 10.
								    InstalledDecorPoint += obj.GetGameEntityRef().GetDecorPoint();
								}

								int AvailableDecorPoint = 0;


								foreach( SCGameEntity gEntity in totalEntities)
								{
									if(gEntity != null)
									{
									    AvailableDecorPoint += SCGameStateManager.Instance.GetCountInStock( ( int)gEntity.GetEntityID()) * gEntity.GetDecorPoint();		
									}
								}

							    Dictionary<int,int> mWallsBasePatterenList = SCWallManager.Instance.GetBasePatterenList(0);
							    foreach(KeyValuePair<int,int> pair in mWallsBasePatterenList)
							    {
								SCGameEntity gEntity = SCGameEntityManager.Instance.GetGameEntity((uint)pair.Key );
								if(gEntity != null)
								{
							    		AvailableDecorPoint +=  pair.Value * gEntity.GetDecorPoint();
								}
							    }

							    Dictionary<int,int> mFloorsBasePatterenList = SCFloorManager.Instance.GetBasePatterenList(0); 
							    foreach(KeyValuePair<int,int> pair in mFloorsBasePatterenList)
							    {
								SCGameEntity gEntity = SCGameEntityManager.Instance.GetGameEntity((uint)pair.Key );
								if(gEntity != null)
								{
							    		AvailableDecorPoint +=  pair.Value * gEntity.GetDecorPoint();
								}
							    }


							    // Each restaurant board adds its stock times its points to the
							    // installed sum. A board whose entity id is first in the board
							    // object list also adds its points once to the available sum.
							    List<SCGameEntityId> boardsIds = SCGameEntityManager.Instance.GetRestaurantBoardIdList();
							    foreach(SCGameEntityId id in boardsIds)
							    {
								SCGameEntity gEntity = SCGameEntityManager.Instance.GetGameEntity((uint) (int)id);
								if(gEntity != null)
								{
								    InstalledDecorPoint += (int)SCGameStateManager.Instance.GetCountInStock( ( int)gEntity.GetEntityID()) * gEntity.GetDecorPoint();
								    List<uint> boardObjects = SCGameEntityManager.Instance.GetRestaurantBoardGameObjectsList();
								    // The board object list is fetched inside the loop and checked
								    // only at index 0, and it is skipped when empty.
								    if(boardObjects.Count > 0  && boardObjects[0] == gEntity.GetEntityID())
								    {
									AvailableDecorPoint += gEntity.GetDecorPoint();
								    }
								}
							    }

							    // Installed and available points are added together, and the same
							    // mInstalledRestDecoCount baseline as in count mode is subtracted
							    // before the comparison with mLimitPoint. For example, 40 placed
							    // points, 25 available and baseline 30 give 35, which meets a
							    // limit of 30.
							    InstalledDecorPoint += AvailableDecorPoint;

							    totalRequiredCount = (int)placement.mLimitPoint;
							    totalInstalledCount = InstalledDecorPoint - mStarUpState.mInstalledRestDecoCount;
						    }

						}
						else if (placement.mLimitCount == 0 && placement.mObjectList.Count > 0 && placement.mLimitPoint == 0)
						{
					    	foreach (KeyValuePair<int, int> decoPlacement in placement.mObjectList)
					    	{
							totalRequiredCount += decoPlacement.Value;
							List<SCGameObject> installedList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)decoPlacement.Key);
							totalInstalledCount += installedList.Count;
					   	}
				    		}

						bool acheived = (totalInstalledCount >= totalRequiredCount);
						if (acheived == true)
						{
						    	CheckAndShowGoalAcheivedDialog("restaurant_type", currentStarRating.GetStarRating(), totalRequiredCount,string.Empty);
						    	mStarUpCompletedGoalCount++;
						    	// The restaurant result is stored in mDecoGoalAcheiInfo as true or
						    	// false on every call. The key is added the first time and
						    	// overwritten after that.
						    	if (!mDecoGoalAcheiInfo.ContainsKey((int)SCDecoTypes.eSCDecoTypeRestaurent))
						   	{
								mDecoGoalAcheiInfo.Add((int)SCDecoTypes.eSCDecoTypeRestaurent, true);
						    	}
						    	else
						    	{
								mDecoGoalAcheiInfo[(int)SCDecoTypes.eSCDecoTypeRestaurent] = true;
						    	}
						}
						else
						{
						    	// A failed check writes false, so a deco goal that was met earlier
						    	// is marked unmet again if the count drops.
						    	if (!mDecoGoalAcheiInfo.ContainsKey((int)SCDecoTypes.eSCDecoTypeRestaurent))
						    	{
								mDecoGoalAcheiInfo.Add((int)SCDecoTypes.eSCDecoTypeRestaurent, false);
						    	}
						    	else
						    	{
								mDecoGoalAcheiInfo[(int)SCDecoTypes.eSCDecoTypeRestaurent] = false;
						    	}
						}
				    	}

				    	// Kitchen types
				    	placement = currentStarRating.GetDecoPlacements(SCDecoTypes.eSCDecoTypeKitchen);
				    	// Kitchen decor follows the restaurant pattern with kitchen subtypes. It
				    	// uses index 1 for base patterns, subtracts the mInstalledKitcDecoCount
				    	// baseline and adds no board points.
				    	if (placement.mLimitCount > 0 || placement.mObjectList.Count > 0  || placement.mLimitPoint > 0)
				    	{
						this.mStarUpGoalCount++;
						totalInstalledCount = 0;
						totalRequiredCount = 0;

						if ((placement.mLimitCount > 0 || placement.mLimitPoint > 0) && placement.mObjectList.Count == 0)
						{
						    List<SCGameObject> installedList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)(SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloorDecor)), false);
						    List<SCGameObject> installedList2 = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)(SCDecorativeSubTypes.eSCDecorativeTypeKitchenPillar)), false);
						    installedList.InsertRange(installedList.Count, installedList2);

						    installedList2 = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)(SCDecorativeSubTypes.eSCDecorativeTypeKitchenWallDecorTop)), false);
						    installedList.InsertRange(installedList.Count, installedList2);

						    installedList2 = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)(SCDecorativeSubTypes.eSCDecorativeTypeKitchenWallDecorMiddle)), false);
						    installedList.InsertRange(installedList.Count, installedList2);

						    installedList2 = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)(SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialWall)), false);
						    installedList.InsertRange(installedList.Count, installedList2);

						    installedList2 = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)(SCDecorativeSubTypes.eSCDecorativeTypeWallKitchenDecorFull)), false);
						    installedList.InsertRange(installedList.Count, installedList2);

						    SCGameObjectManager.Instance.RemoveNonPurchasedItems(ref installedList);
						    // Stock is counted for the unlocked kitchen entities, which include
						    // plain kitchen floors and walls that the placed-object queries do not
						    // cover.
						    List<SCGameEntity> totalEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((int)(SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloorDecor)), userLevel);
						    List<SCGameEntity> totalEntities2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((int)(SCDecorativeSubTypes.eSCDecorativeTypeKitchenPillar)), userLevel);
						    totalEntities.InsertRange(totalEntities.Count, totalEntities2);

						    totalEntities2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((int)(SCDecorativeSubTypes.eSCDecorativeTypeKitchenWallDecorTop)), userLevel);
						    totalEntities.InsertRange(totalEntities.Count, totalEntities2);

						    totalEntities2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((int)(SCDecorativeSubTypes.eSCDecorativeTypeKitchenWallDecorMiddle)), userLevel);
						    totalEntities.InsertRange(totalEntities.Count, totalEntities2);

						    totalEntities2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((int)(SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialWall)), userLevel);
						    totalEntities.InsertRange(totalEntities.Count, totalEntities2);

						    totalEntities2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((int)(SCDecorativeSubTypes.eSCDecorativeTypeWallKitchenDecorFull)), userLevel);
						    totalEntities.InsertRange(totalEntities.Count, totalEntities2);

						    totalEntities2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((int)(SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor)), userLevel);
						    totalEntities.InsertRange(totalEntities.Count, totalEntities2);

						    totalEntities2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((int)(SCDecorativeSubTypes.eSCDecorativeTypeKitchenWall)), userLevel);
						    totalEntities.InsertRange(totalEntities.Count, totalEntities2);

						    if (placement.mLimitCount > 0)
						    {
								totalRequiredCount = (int)placement.mLimitCount;

								int TotalDecorCount = installedList.Count;

								foreach(SCGameEntity gEntity in totalEntities)
								{
									if(gEntity != null)
									{
								    		TotalDecorCount += SCGameStateManager.Instance.GetCountInStock( ( int)gEntity.GetEntityID());
									}
							    	}

							    Dictionary<int,int> mWallsBasePatterenList = SCWallManager.Instance.GetBasePatterenList(1);
							    foreach(int val in mWallsBasePatterenList.Values)
							    {
							    	TotalDecorCount += val;
							    }

							    Dictionary<int,int> mFloorsBasePatterenList = SCFloorManager.Instance.GetBasePatterenList(1);
							    foreach(int val in mFloorsBasePatterenList.Values)
							    {
							    	TotalDecorCount += val;
							    }
							    // For example, limit 4 with 6 placed, 1 in stock, pattern counts
							    // totalling 9 and baseline 12 gives 16 - 12 = 4, so the goal is
							    // met.
							    totalInstalledCount = TotalDecorCount - mStarUpState.mInstalledKitcDecoCount;
						    }
						    else if (placement.mLimitPoint > 0)
						    {

								int InstalledDecorPoint = 0;
								foreach (SCGameObject obj in installedList)
								{
									InstalledDecorPoint += obj.GetGameEntityRef().GetDecorPoint();
								}

								int AvailableDecorPoint = 0;


								foreach(SCGameEntity gEntity in totalEntities)
								{
									if(gEntity != null)
									{
										AvailableDecorPoint += SCGameStateManager.Instance.GetCountInStock( ( int)gEntity.GetEntityID()) * gEntity.GetDecorPoint();		
									}
								}

							    Dictionary<int,int> mWallsBasePatterenList = SCWallManager.Instance.GetBasePatterenList(1);
							    foreach(KeyValuePair<int,int> pair in mWallsBasePatterenList)
							    {
								SCGameEntity gEntity = SCGameEntityManager.Instance.GetGameEntity((uint)pair.Key );
								if(gEntity != null)
								{
									AvailableDecorPoint +=  pair.Value * gEntity.GetDecorPoint();
								}
							    }

							    Dictionary<int,int> mFloorsBasePatterenList = SCFloorManager.Instance.GetBasePatterenList(1); 
							    foreach(KeyValuePair<int,int> pair in mFloorsBasePatterenList)
							    {
								SCGameEntity gEntity = SCGameEntityManager.Instance.GetGameEntity((uint)pair.Key );
								if(gEntity != null)
								{
									AvailableDecorPoint +=  pair.Value * gEntity.GetDecorPoint();
								}
							    }

							    InstalledDecorPoint += AvailableDecorPoint;

							    totalRequiredCount = (int)placement.mLimitPoint;
							    totalInstalledCount = InstalledDecorPoint - mStarUpState.mInstalledKitcDecoCount;
						    }
						}
						else if (placement.mLimitCount == 0 && placement.mObjectList.Count > 0 && placement.mLimitPoint == 0)
						{
					    	foreach (KeyValuePair<int, int> decoPlacement in placement.mObjectList)
					   	{
							totalRequiredCount += decoPlacement.Value;
							List<SCGameObject> installedList1 = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)decoPlacement.Key);
							totalInstalledCount += installedList1.Count;
					    	}
						}

						bool acheived = (totalInstalledCount >= totalRequiredCount);
						if (acheived == true)
						{
						    	CheckAndShowGoalAcheivedDialog("kitchen_type", currentStarRating.GetStarRating(), totalRequiredCount,string.Empty);
						    	this.mStarUpCompletedGoalCount++;
						    	// The kitchen result is stored under the kitchen key with the same
						    	// add-or-overwrite rule as the restaurant flag.
						    	if (!mDecoGoalAcheiInfo.ContainsKey((int)SCDecoTypes.eSCDecoTypeKitchen))
						    	{
								mDecoGoalAcheiInfo.Add((int)SCDecoTypes.eSCDecoTypeKitchen, true);
						    	}
						    	else
						    	{
								mDecoGoalAcheiInfo[(int)SCDecoTypes.eSCDecoTypeKitchen] = true;
						    	}
						}
						else
						{
						    	if (!mDecoGoalAcheiInfo.ContainsKey((int)SCDecoTypes.eSCDecoTypeKitchen))
						    	{
								mDecoGoalAcheiInfo.Add((int)SCDecoTypes.eSCDecoTypeKitchen, false);
						    	}
						    	else
						    	{
								mDecoGoalAcheiInfo[(int)SCDecoTypes.eSCDecoTypeKitchen] = false;
						    	}
						}
				    	}

				    	// Farm types
				    	placement = currentStarRating.GetDecoPlacements(SCDecoTypes.eSCDecoTypeFarm);
				    	// Farm decor uses the farm and farm floor subtypes for both the placed and
				    	// the stock lists. It has no base wall or floor patterns and subtracts
				    	// mInstalledFarmDecoCount.
				    	if (placement.mLimitCount > 0 || placement.mObjectList.Count > 0 || placement.mLimitPoint > 0)
				    	{
						this.mStarUpGoalCount++;
						totalInstalledCount = 0;
						totalRequiredCount = 0;

						if ((placement.mLimitCount > 0 || placement.mLimitPoint > 0) && placement.mObjectList.Count == 0)
						{
						    List<SCGameObject> installedList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)(SCDecorativeSubTypes.eSCDecorativeTypeFarm)), false);
						    List<SCGameObject> installedList2 = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)(SCDecorativeSubTypes.eSCDecorativeTypeFarmFloor)), false);
						    installedList.InsertRange(installedList.Count, installedList2);
						    SCGameObjectManager.Instance.RemoveNonPurchasedItems(ref installedList);
						    List<SCGameEntity> totalEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((int)(SCDecorativeSubTypes.eSCDecorativeTypeFarm)), userLevel);
						    List<SCGameEntity> totalEntities2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((int)(SCDecorativeSubTypes.eSCDecorativeTypeFarmFloor)), userLevel);
						    totalEntities.InsertRange(totalEntities.Count, totalEntities2);

						    if (placement.mLimitCount > 0)
						    {
								totalRequiredCount = (int)placement.mLimitCount;

								int TotalDecorCount = installedList.Count;

								foreach(SCGameEntity gEntity in totalEntities)
								{
									if(gEntity != null)
									{
										TotalDecorCount += SCGameStateManager.Instance.GetCountInStock( ( int)gEntity.GetEntityID());
									}
							    	}

							    // For example, 2 placed, 3 in stock and baseline 1 give an
							    // installed count of 4.
							    totalInstalledCount = TotalDecorCount - mStarUpState.mInstalledFarmDecoCount;
						    }
						    else if (placement.mLimitPoint > 0)
						    {

								int InstalledDecorPoint = 0;
								foreach (SCGameObject obj in installedList)
								{
									InstalledDecorPoint += obj.GetGameEntityRef().GetDecorPoint();
								}

								int AvailableDecorPoint = 0;


								foreach(SCGameEntity gEntity in totalEntities)
								{
									if(gEntity != null)
									{
									    AvailableDecorPoint += SCGameStateManager.Instance.GetCountInStock( ( int)gEntity.GetEntityID()) * gEntity.GetDecorPoint();		
									}
								}

							    // Farm points are only placed points plus stock times points,
							    // because the farm has no pattern or board terms.
							    InstalledDecorPoint += AvailableDecorPoint;

							    totalRequiredCount = (int)placement.mLimitPoint;
							    totalInstalledCount = InstalledDecorPoint - mStarUpState.mInstalledFarmDecoCount;
						    }
						}
						else if (placement.mLimitCount == 0 && placement.mObjectList.Count > 0 && placement.mLimitPoint == 0)
						{
					    	foreach (KeyValuePair<int, int> decoPlacement in placement.mObjectList)
					    	{
							totalRequiredCount += decoPlacement.Value;
							List<SCGameObject> installedList1 = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)decoPlacement.Key);
							totalInstalledCount += installedList1.Count;
					    	}
						}

						bool acheived = (totalInstalledCount >= totalRequiredCount);
						if (acheived == true)
						{
						    	CheckAndShowGoalAcheivedDialog("farm_type", currentStarRating.GetStarRating(), totalRequiredCount,string.Empty);
						    	this.mStarUpCompletedGoalCount++;
						    	if (!mDecoGoalAcheiInfo.ContainsKey((int)SCDecoTypes.eSCDecoTypeFarm))
						    	{
								mDecoGoalAcheiInfo.Add((int)SCDecoTypes.eSCDecoTypeFarm, true);
						    	}
						    	else
						    	{
								mDecoGoalAcheiInfo[(int)SCDecoTypes.eSCDecoTypeFarm] = true;
						    	}
						}
						else
						{
						    	if (!mDecoGoalAcheiInfo.ContainsKey((int)SCDecoTypes.eSCDecoTypeFarm))
						    	{
								mDecoGoalAcheiInfo.Add((int)SCDecoTypes.eSCDecoTypeFarm, false);
						    	}
						    	else
						    	{
								mDecoGoalAcheiInfo[(int)SCDecoTypes.eSCDecoTypeFarm] = false;
						    	}
						}
				    	}

				    	// Garden types
				    	placement = currentStarRating.GetDecoPlacements(SCDecoTypes.eSCDecoTypeGarden);
				    	// Garden decor follows the restaurant pattern with garden subtypes. It
				    	// uses index 2 for base patterns and the mInstalledGardenDecoCount
				    	// baseline.
				    	if (placement.mLimitCount > 0 || placement.mObjectList.Count > 0 || placement.mLimitPoint > 0)
				    	{
						this.mStarUpGoalCount++;
						totalInstalledCount = 0;
						totalRequiredCount = 0;

						// Garden unlocks are measured from the level at which the garden was
						// built. For example, with the garden built at level 12 and the player at
						// level 20, gardenBuildLevel is 11 and the unlocked-entity queries use
						// level 9.
						int gardenBuildLevel = (int)(SCGameStateManager.Instance.GetGardenRestaurantContructedLevel() - 1);
						int gardenBuildUserLevel = (int)((uint)userLevel - gardenBuildLevel);


						if ((placement.mLimitCount > 0 || placement.mLimitPoint > 0) && placement.mObjectList.Count == 0)
						{
						    List<SCGameObject> installedList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)(SCDecorativeSubTypes.eSCDecorativeTypeGardenFloorDecor)), false);
						    List<SCGameObject> installedList2 = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)(SCDecorativeSubTypes.eSCDecorativeTypeGardenTable)), false);
						    installedList.InsertRange(installedList.Count, installedList2);

						    installedList2 = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)(SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor)), false);
						    installedList.InsertRange(installedList.Count, installedList2);

						    installedList2 = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)(SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorFull)), false);
						    installedList.InsertRange(installedList.Count, installedList2);


						    installedList2 = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)(SCDecorativeSubTypes.eSCDecorativeTypeGardenPillar)), false);
						    installedList.InsertRange(installedList.Count, installedList2);


						    installedList2 = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)(SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorTop)), false);
						    installedList.InsertRange(installedList.Count, installedList2);
						    
						    installedList2 = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)(SCDecorativeSubTypes.eSCDecorativeTypeGardenChair)), false);
						    installedList.InsertRange(installedList.Count, installedList2);

						    SCGameObjectManager.Instance.RemoveNonPurchasedItems(ref installedList);

						    // The garden stock queries pass the shifted level instead of
						    // userLevel. Their list also covers middle walls and plain garden
						    // floors, which the placed list leaves out.
						    List<SCGameEntity> totalEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((int)(SCDecorativeSubTypes.eSCDecorativeTypeGardenFloorDecor)), gardenBuildUserLevel);
						    List<SCGameEntity> totalEntities2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((int)(SCDecorativeSubTypes.eSCDecorativeTypeGardenTable)), gardenBuildUserLevel);
						    totalEntities.InsertRange(totalEntities.Count, totalEntities2);

						    totalEntities2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((int)(SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor)), gardenBuildUserLevel);
						    totalEntities.InsertRange(totalEntities.Count, totalEntities2);

						    totalEntities2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((int)(SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorFull)), gardenBuildUserLevel);
						    totalEntities.InsertRange(totalEntities.Count, totalEntities2);


						    totalEntities2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((int)(SCDecorativeSubTypes.eSCDecorativeTypeGardenPillar)), gardenBuildUserLevel);
						    totalEntities.InsertRange(totalEntities.Count, totalEntities2);


						    totalEntities2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((int)(SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorTop)), gardenBuildUserLevel);
						    totalEntities.InsertRange(totalEntities.Count, totalEntities2);

						    totalEntities2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((int)(SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorMiddle)), gardenBuildUserLevel);
						    totalEntities.InsertRange(totalEntities.Count, totalEntities2);

						    totalEntities2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((int)(SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor)), gardenBuildUserLevel);
						    totalEntities.InsertRange(totalEntities.Count, totalEntities2);

						    totalEntities2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((int)(SCDecorativeSubTypes.eSCDecorativeTypeGardenChair)), gardenBuildUserLevel);
						    totalEntities.InsertRange(totalEntities.Count, totalEntities2);


						    if (placement.mLimitCount > 0)
						    {
								totalRequiredCount = (int)placement.mLimitCount;

								int TotalDecorCount = installedList.Count;

								foreach(SCGameEntity gEntity in totalEntities)
								{
								    	if(gEntity != null)
								    	{
								    		TotalDecorCount += SCGameStateManager.Instance.GetCountInStock( ( int)gEntity.GetEntityID());
								    	}
							    	}

							   	 Dictionary<int,int> mWallsBasePatterenList = SCWallManager.Instance.GetBasePatterenList(2);
							    	foreach(int val in mWallsBasePatterenList.Values)
							    	{
							    		 TotalDecorCount += val;
							    	}

							    	Dictionary<int,int> mFloorsBasePatterenList = SCFloorManager.Instance.GetBasePatterenList(2);
							    	foreach(int val in mFloorsBasePatterenList.Values)
							    	{
							    	    TotalDecorCount += val;
							    	}

							    	// Garden count mode and point mode both subtract the same
							    	// garden baseline.
							    	totalInstalledCount = TotalDecorCount - mStarUpState.mInstalledGardenDecoCount;
						    }
						    else if (placement.mLimitPoint > 0)
						    {

								int InstalledDecorPoint = 0;
								foreach (SCGameObject obj in installedList)
								{
								    	InstalledDecorPoint += obj.GetGameEntityRef().GetDecorPoint();
								}

								int AvailableDecorPoint = 0;


							 	foreach(SCGameEntity gEntity in totalEntities)
								{
									if(gEntity != null)
									{
										AvailableDecorPoint += SCGameStateManager.Instance.GetCountInStock( ( int)gEntity.GetEntityID()) * gEntity.GetDecorPoint();
									}
							    	}

							    Dictionary<int,int> mWallsBasePatterenList = SCWallManager.Instance.GetBasePatterenList(2);
							    foreach(KeyValuePair<int,int> pair in mWallsBasePatterenList)
							    {
								SCGameEntity gEntity = SCGameEntityManager.Instance.GetGameEntity((uint)pair.Key );
								if(gEntity != null)
								{
									AvailableDecorPoint +=  pair.Value * gEntity.GetDecorPoint();
								}
							    }

							    Dictionary<int,int> mFloorsBasePatterenList = SCFloorManager.Instance.GetBasePatterenList(2); 
							    foreach(KeyValuePair<int,int> pair in mFloorsBasePatterenList)
							    {
								SCGameEntity gEntity = SCGameEntityManager.Instance.GetGameEntity((uint)pair.Key );
								if(gEntity != null)
								{
									AvailableDecorPoint +=  pair.Value * gEntity.GetDecorPoint();
								}
							    }

							    InstalledDecorPoint += AvailableDecorPoint;

							   	 totalRequiredCount = (int)placement.mLimitPoint;
							    totalInstalledCount = InstalledDecorPoint - mStarUpState.mInstalledGardenDecoCount;
						    }
						}
						else if (placement.mLimitCount == 0 && placement.mObjectList.Count > 0 && placement.mLimitPoint == 0)
						{
					    	foreach (KeyValuePair<int, int> decoPlacement in placement.mObjectList)
					    	{
							totalRequiredCount += decoPlacement.Value;
							List<SCGameObject> installedList1 = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)decoPlacement.Key);
							totalInstalledCount += installedList1.Count;
					    	}
				    		}

						bool acheived = (totalInstalledCount >= totalRequiredCount);
						if (acheived == true)
						{
						    CheckAndShowGoalAcheivedDialog("garden_type", currentStarRating.GetStarRating(), totalRequiredCount,string.Empty);
						    this.mStarUpCompletedGoalCount++;
						    if (!mDecoGoalAcheiInfo.ContainsKey((int)SCDecoTypes.eSCDecoTypeGarden))
						    {
							mDecoGoalAcheiInfo.Add((int)SCDecoTypes.eSCDecoTypeGarden, true);
						    }
						    else
						    {
							mDecoGoalAcheiInfo[(int)SCDecoTypes.eSCDecoTypeGarden] = true;
						    }
						}
						else
						{
						    if (!mDecoGoalAcheiInfo.ContainsKey((int)SCDecoTypes.eSCDecoTypeGarden))
						    {
								mDecoGoalAcheiInfo.Add((int)SCDecoTypes.eSCDecoTypeGarden, false);
						    }
						    else
						    {
								mDecoGoalAcheiInfo[(int)SCDecoTypes.eSCDecoTypeGarden] = false;
						    }
						}
				    }

				    	// Hire types
				    	placement = currentStarRating.GetStaffHires();
				    	// Staff goals have no point mode, so only the count limit and the object
				    	// list are checked.
				    	if (placement.mLimitCount > 0 || placement.mObjectList.Count > 0)
				    	{
						this.mStarUpGoalCount++;

						totalInstalledCount = 0;
						totalRequiredCount = 0;

						if (placement.mLimitCount > 0 && placement.mObjectList.Count == 0)
						{
						    List<SCGameObject> installedList1 = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeActor, ((uint)(SCActorSubTypes.eSCActorTypeFemaleChef)), false);
						    List<SCGameObject> installedList2 = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeActor, ((uint)(SCActorSubTypes.eSCActorTypeMaleChef)), false);
						    installedList1.InsertRange(installedList1.Count, installedList2);
						    totalRequiredCount = (int)placement.mLimitCount;
						    // Limit mode counts female and male chef actors together and subtracts
						    // mHiredCheffCount, so only chefs hired beyond that baseline count.
						    totalInstalledCount = installedList1.Count - this.mStarUpState.mHiredCheffCount;
						}
						else if (placement.mLimitCount == 0 && placement.mObjectList.Count > 0)
						{
					    	foreach (KeyValuePair<int, int> hirePlacement in placement.mObjectList)
					    	{
							totalRequiredCount += hirePlacement.Value;
							List<SCGameObject> installedList1 = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)hirePlacement.Key);
							totalInstalledCount += installedList1.Count;
					    	}
						}

						bool acheived = (totalInstalledCount >= totalRequiredCount);
						if (acheived == true)
						{
						    	CheckAndShowGoalAcheivedDialog("staff_type", currentStarRating.GetStarRating(), totalRequiredCount,string.Empty);
						    	this.mStarUpCompletedGoalCount++;
						}
				    	}

				    	// Plot construct types
				    	placement = currentStarRating.GetPlotConstructions();
				    	// Plot goals count unlocked terrain groups rather than placed objects.
				    	if (placement.mLimitCount > 0 || placement.mObjectList.Count > 0)
				    	{
						this.mStarUpGoalCount++;

						totalInstalledCount = 0;
						totalRequiredCount = 0;

						if (placement.mLimitCount > 0 && placement.mObjectList.Count == 0)
						{

						    // Unlocked terrain groups are sorted and made distinct, so a group
						    // listed twice counts once.
						    List<int> unlockedTerrGroup = SCTerrainUnlockManager.Instance.GetUnlockedTerrainGroup();
						    unlockedTerrGroup.Sort();
						    unlockedTerrGroup = unlockedTerrGroup.Distinct().ToList();

						    // TotalCounter starts at 1 and gains one for each utility-construction
						    // key, across all star ratings, whose terrain group is unlocked. Those
						    // plots are then left out of the installed count.
						    int TotalCounter = 1;


							int MaxStarLevel = SCStarRatingConfigManager.Instance().GetMaxStarRating();

							SCStarRating sRating = SCStarRatingConfigManager.Instance().GetStarRatingDetails((uint)MaxStarLevel);

							// The loop walks the ratings from the maximum down and stops after
							// rating 1 or at the first rating with no config.
							do
					    		{
								List<SCPlacementRule>   utilityConstructs = sRating.GetUtitilityConstructions();
							    	for (int i = 0; i < utilityConstructs.Count; i++)
							    	{
									SCPlacementRule utilityConstruct = utilityConstructs[i];
									Dictionary<int, int> dicObject = utilityConstruct.mObjectList;
									foreach( KeyValuePair<int, int> pair in dicObject)
									{
								    		if(unlockedTerrGroup.Contains(pair.Key) == true)
								    		{
											TotalCounter++;
										}
									}
							    	}
								MaxStarLevel--;
								sRating = SCStarRatingConfigManager.Instance().GetStarRatingDetails((uint)MaxStarLevel);
							} while(MaxStarLevel > 0 && sRating != null);

						    totalRequiredCount = (int)placement.mLimitCount;
						    // For example, 5 distinct unlocked groups, baseline 1 and TotalCounter
						    // 2 give an installed count of 2.
						    totalInstalledCount = (int)unlockedTerrGroup.Count - this.mStarUpState.mUnlockedTerrainPlotsCount - TotalCounter;
						}
						else if (placement.mLimitCount == 0 && placement.mObjectList.Count > 0)
						{
					    	// Each listed group adds 1 when it is unlocked, whatever its required
					    	// value, so a value above 1 cannot be met by that group alone.
					    	foreach (KeyValuePair<int, int> plotPlacement in placement.mObjectList)
					    	{
							totalRequiredCount += plotPlacement.Value;
							bool bCheck = SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(plotPlacement.Key);
							totalInstalledCount += (bCheck == true) ? 1 : 0;
					    	}
						}

						bool acheived = (totalInstalledCount >= totalRequiredCount);
						if (acheived == true)
						{
						    CheckAndShowGoalAcheivedDialog("plot_type", currentStarRating.GetStarRating(), totalRequiredCount,string.Empty);
						    this.mStarUpCompletedGoalCount++;
						}
				    	}

				    	// Utility types
				    	List<SCPlacementRule> utilityList = currentStarRating.GetUtitilityConstructions();
				    	// Each utility rule of the current rating is a separate goal with its own
				    	// dialog key.
				    	for (int i = 0; i < utilityList.Count; i++)
				    	{
						placement = utilityList[i];
						if (placement.mLimitCount > 0 || placement.mObjectList.Count > 0)
						{
					    	this.mStarUpGoalCount++;

					    	totalInstalledCount = 0;
					    	totalRequiredCount = 0;


						    	if (placement.mLimitCount > 0 && placement.mObjectList.Count == 0)
						    	{
						    	}
						    	else if (placement.mLimitCount == 0 && placement.mObjectList.Count > 0)
						    	{
								// Unlocked terrain groups are counted the same way as in the plot
								// object-list mode.
								foreach (KeyValuePair<int, int> plotPlacement in placement.mObjectList)
								{
							    		totalRequiredCount += plotPlacement.Value;
							    		bool bCheck = SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(plotPlacement.Key);
							    		totalInstalledCount += (bCheck == true) ? 1 : 0;
								}
						  	}

						  	bool acheived = (totalInstalledCount >= totalRequiredCount);
						  	if (acheived == true)
						  	{
							  	String decorNames ;
							  	// Here mLimitPoint is read as an entity id. That entity's name is
							  	// passed to the dialog, or an empty string is passed when no
							  	// entity has that id.
							  	SCGameEntity entityRef = SCGameEntityManager.Instance.GetGameEntity((uint)placement.mLimitPoint);
							    	if(entityRef != null)
							    	{
									decorNames = entityRef.GetEntityName();
							    }
							    	else
							    	{
									decorNames = string.Empty;
							    }
							    string mDecoStr ="utility_type";
							    // The dialog key takes mLimitPoint as a suffix, so for example 15
							    // gives utility_type_15.
							    mDecoStr+= "_" + Neuron.CUtilities.CStringWithFormat("%d",placement.mLimitPoint);
							    	CheckAndShowGoalAcheivedDialog(mDecoStr, currentStarRating.GetStarRating(), totalRequiredCount, decorNames);
							    	this.mStarUpCompletedGoalCount++;
						  	}
						}
				    }

				    // The friend goal is driven by a count from the rating config instead of by a
				    // placement rule.
				    int totalFrCount = currentStarRating.GetFriendAdditions();
				    if (totalFrCount > 0)
				    {
						this.mStarUpGoalCount++;

						int trueFriendCount = SCFriendInfoManager.Instance.GetTotalAddedFriendCount();
						totalRequiredCount = totalFrCount;
						// mAddedFriendCount holds the highest friend count seen, and this method
						// only ever raises it. It is not subtracted as a baseline. A stored 4 with
						// 3 friends now still gives 4, while 6 friends now raises it to 6.
						if (trueFriendCount >= mStarUpState.mAddedFriendCount)
						{
						    totalInstalledCount = mStarUpState.mAddedFriendCount = trueFriendCount;
						}
						else
						{
						    totalInstalledCount = mStarUpState.mAddedFriendCount;
						}
											
						bool acheived = (totalInstalledCount >= totalRequiredCount);
						if (acheived == true)
						{
						    CheckAndShowGoalAcheivedDialog("friend_type", currentStarRating.GetStarRating(), totalRequiredCount, string.Empty);
						    this.mStarUpCompletedGoalCount++;
						}
				    }

				    // Promotion needs every goal counted on this call to be met. A rating with no
				    // configured goals leaves both counters at 0 and so promotes at once.
				    if (this.mStarUpCompletedGoalCount == this.mStarUpGoalCount && nextStarRating != null)
				    {
						this.SetStarRating(this.mStarRating + 1);
						// The event carries the new rating, and the star-up scene is shown
						// immediately, without the delay used on the first-star path.
						SCEventManager.Instance.SendStarUpGoalEvent((int)this.mStarRating);
						SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
						userInterfaceScene.ShowStarUpScene();

				    }
			    }
			    else if ((currentStarRating != null && nextStarRating == null) || (currentStarRating != null && nextStarRating == null))
			    {
					this.mStarUpCompletedGoalCount = 0;
					this.mStarUpGoalCount = 0;
			    }

		    	}
            	}
	}
}

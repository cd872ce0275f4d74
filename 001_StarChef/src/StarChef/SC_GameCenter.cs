/*
 * Loads achievement definitions from a JSON-style dictionary into a singleton config that indexes
 * them by id and, per group, in ascending level order. A second singleton recomputes counts of
 * free table slots, soil plots and terrain plots from the entity and object managers, then picks
 * at most one pending reminder in a fixed priority order. CheckForReminder has to run before
 * GetReminderTypeToShow returns anything meaningful, and ReminderShowComplete marks the current
 * reminder as shown and then recounts. A small request record holds ingredient ids, counts and a
 * purchase flag.
 */
using System.Collections.Generic;

namespace StarChef
{
#region CommonClassForGameCenter

public class SCAchievementInfo
{
	private string mId;
	private int mGroupId;
	private int mLevelId;
	private int mMaxCount;
	private string mImagePath;
	private string mHeaderId;
	private string mAchievedDescId;
	private string mUnachievedDescId;
	private int mCash;
	private int mXP;
	
	public SCAchievementInfo()
	{}
	public string GetId()
	{
		return mId;
	}
	public int GetGroupId()
	{
		return mGroupId;
	}
	public int GetLevelId()
	{
		return mLevelId;
	}
	public int GetMaxCount()
	{
		return mMaxCount;
	}
	public string GetImagePath()
	{
		return mImagePath;
	}
	public string GetHeaderId()
	{
		return mHeaderId;
	}
	public string GetAchievedDescriptionId()
	{
		return mAchievedDescId;
	}
	public string GetUnachievedDescriptionId()
	{
		return mUnachievedDescId;
	}
	public int GetCash()
	{
		return mCash;
	}
	public int GetXP()
	{
		return mXP;
	}
	/// <summary>
	/// Does nothing on null, so every field keeps its default. "grp_id" and "lvl_id" are optional
	/// and stay 0 when absent. Every other key read here is indexed directly, so a missing one
	/// throws KeyNotFoundException.
	/// </summary>
	public void LoadFromJson(Dictionary<string, object> inJsonValue)
	{
		if(inJsonValue != null)
		{
			mId = System.Convert.ToString(inJsonValue["achievenment_id"]);
			
			if(inJsonValue.ContainsKey("grp_id"))
			{
				mGroupId = System.Convert.ToInt32(inJsonValue["grp_id"]);
			}
			if(inJsonValue.ContainsKey("lvl_id"))
			{
				mLevelId = System.Convert.ToInt32(inJsonValue["lvl_id"]);
			}
			
			mMaxCount = System.Convert.ToInt32(inJsonValue["max_count"]);
			mImagePath = System.Convert.ToString(inJsonValue["image_path"]);
			mHeaderId = System.Convert.ToString(inJsonValue["header_id"]);
			mAchievedDescId = System.Convert.ToString(inJsonValue["detail_id"]);
			mUnachievedDescId = System.Convert.ToString(inJsonValue["unach_detail_id"]);
			mCash = System.Convert.ToInt32(inJsonValue["cash"]);
			mXP = System.Convert.ToInt32(inJsonValue["xp"]);
		}
	}
}

#endregion



#region GAMECENTER_CONFIGS
////////////////////////////////////////////////////
////////////////Game Center Configs////////////////
////////////////////////////////////////////////////
class SCGameCenterConfig
{
	//Make singleton class
	static readonly SCGameCenterConfig instance = new SCGameCenterConfig();
	
	/// <summary>
	/// Achievement id to its definition, filled by InitFromJSON.
	/// </summary>
	private Dictionary<string, SCAchievementInfo> mAchievementInfos;
	/// <summary>
	/// Group id to that group's achievements, kept in ascending level order by the insertion loop
	/// in InitFromJSON.
	/// </summary>
	private Dictionary<int, List<SCAchievementInfo>> mAchievementGroupInfos;
	private bool mIsGameCenterEnabled;
	
	
	private SCGameCenterConfig()
	{
		mAchievementInfos = new Dictionary<string, SCAchievementInfo>();
		mAchievementGroupInfos = new Dictionary<int, List<SCAchievementInfo>>();
		// Starts enabled, but InitFromJSON resets this to false whenever the loaded data lacks
		// "enable_gamecenter".
		mIsGameCenterEnabled = true;
	}
	
	//===========================================================================================
	public static SCGameCenterConfig Instance
	{
		get
		{
			return instance;
		}
	}
	
	public bool IsGameCenterEnabledInOurServer()
	{
		return mIsGameCenterEnabled;
	}
	
	public Dictionary<int, List<SCAchievementInfo>> GetAchievementGroupInfos()
	{
		return mAchievementGroupInfos;
	}
	
	~SCGameCenterConfig()
	{
		mAchievementInfos.Clear();
	}
	/// <summary>
	/// Empties both lookup tables while keeping the enabled flag, so the instance can be reloaded.
	/// </summary>
	public void DeleteInstance()
	{
		mAchievementInfos.Clear();
		mAchievementGroupInfos.Clear();
	}
	public void InitFromJSON(Dictionary<string, object>	inJsonValue)
	{
		if(inJsonValue != null)
		{
			// Clearing first lets a reload replace the previous data instead of merging into it.
			DeleteInstance();
			
			// A payload without "enable_gamecenter" turns the feature off rather than keeping the
			// constructor's default of true.
			mIsGameCenterEnabled = false;
			if(inJsonValue.ContainsKey("enable_gamecenter"))
			{
				mIsGameCenterEnabled = System.Convert.ToBoolean(inJsonValue["enable_gamecenter"]);
			}
			
			List<object> achievementInfo = inJsonValue["achievement_info"] as List<object>;
			for(int i=0; i<achievementInfo.Count; ++i)
			{
				SCAchievementInfo achData = new SCAchievementInfo();
				achData.LoadFromJson(achievementInfo[i] as Dictionary<string, object>);
				
				// Dictionary.Add throws ArgumentException if two entries share an achievement id.
				mAchievementInfos.Add(achData.GetId(), achData);
			}
			
			mAchievementGroupInfos.Clear();
			// Builds the group lists with an insertion sort. Each achievement is placed before the
			// first existing entry whose level is greater than or equal to its own.
			foreach(KeyValuePair<string, SCAchievementInfo> pair in mAchievementInfos)
			{
				SCAchievementInfo anAchievementInfo = pair.Value;
				int currentIndex = 0;
				
				if(anAchievementInfo != null)
				{
					// Used only when the group has no list yet; currentIndex stays 0 for that
					// first entry.
					List<SCAchievementInfo> achInfos = new List<SCAchievementInfo>();
					if(mAchievementGroupInfos.ContainsKey(anAchievementInfo.GetGroupId()))
					{
						achInfos = mAchievementGroupInfos[anAchievementInfo.GetGroupId()];
						
						//Need to check for level ID and insert accordingly
						//It should be in the ascending order
						for(; currentIndex<achInfos.Count; ++currentIndex)
						{
							// Example: a group holds levels [1,3,5] and a new level-3 entry
							// arrives. The loop stops at index 1, giving [1,3(new),3,5]. Entries
							// with equal levels therefore end up in reverse visiting order, which
							// follows the dictionary's enumeration.
							if(achInfos[currentIndex].GetLevelId() >= anAchievementInfo.GetLevelId())
							{
								break;
							}
						}
					}
					
					achInfos.Insert(currentIndex, anAchievementInfo);
					// Writes the list back, which registers a newly created list; an existing list
					// was already changed in place.
					mAchievementGroupInfos[anAchievementInfo.GetGroupId()] = achInfos;
				}
			}
		}
	}
	/// <summary>
	/// Returns null for an id that is not loaded.
	/// </summary>
	public SCAchievementInfo GetAchievementInfoWithId(string inId)
	{
		SCAchievementInfo achInfo = null;
		
		if(mAchievementInfos.ContainsKey(inId) == true)
		{
			achInfo = mAchievementInfos[inId];
		}
		
		return achInfo;
	}
	/// <summary>
	/// Returns the live, level-sorted list or null for an unknown group; callers that edit it
	/// change the config.
	/// </summary>
	public List<SCAchievementInfo> GetAchievementInfos(int inGroupID)
	{
		List<SCAchievementInfo> achInfos = null;
		if(mAchievementGroupInfos.ContainsKey(inGroupID) == true)
		{
			achInfos = mAchievementGroupInfos[inGroupID];
		}
		
		return achInfos;
	}
	/// <summary>
	/// Walks the group dictionary in its enumeration order, which Dictionary does not specify. It
	/// returns -1 for a negative index or one at or past the group count.
	/// </summary>
	public int GetGroupIdAtIndex(int inIndex)
	{
		int grpId = -1;
		
		int count = 0;
		foreach(KeyValuePair<int, List<SCAchievementInfo>> pair in mAchievementGroupInfos)
		{
			if(count == inIndex)
			{
				grpId = pair.Key;
				break;
			}
			++count;
		}
		
		return grpId;
	}
}
#endregion


#region GAME_REMINDER
public class SCGameReminderManager
{
	private bool mCanShowReminder;
	private bool mReminderShownTime;
	private SCGameReminderStates mReminderStates;
   
	private int mInstallAvailTablesCount;
	private bool mShouldForceTableInstall;
	
	private int mSoilPlotsAvailCount;
	private bool mShouldFOrceSoilInstall;
	
	private int mUnlockedTerrainPlotAvailCount;
	private int mConstructingTerrainPlotAvailCount;
	
	private List<int> mForcedTerrainPlots;
	
	private bool mIsDataUpdated;
	
	
	private static SCGameReminderManager instance;
	
	private SCGameReminderManager()
	{
		mInstallAvailTablesCount = 0;
		mSoilPlotsAvailCount = 0;
		mUnlockedTerrainPlotAvailCount = 0;
		mConstructingTerrainPlotAvailCount = 0;
		
		mForcedTerrainPlots = new List<int>();
		
		mShouldForceTableInstall = false;
		mShouldFOrceSoilInstall = false;
		
		mIsDataUpdated = false;
		//Configure reminder states
		mReminderStates.mIsPlotReminderShown = false;
		mReminderStates.mIsSoilReminderShown = false;
		mReminderStates.mIsTableReminderShown = false;
    }
	
	/// <summary>
	/// Creates the instance on first access.
	/// </summary>
	public static SCGameReminderManager Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new SCGameReminderManager();
			}
        	return instance;
		}
	}
	
    ~SCGameReminderManager()
    {
    }

    /// <summary>
    /// Must run before GetReminderTypeToShow, since that method only reads the counts and flags set
    /// here. Counts and force flags are cleared first, so a threshold of 0 or less leaves the
    /// matching force flag false.
    /// </summary>
    public void CheckForReminder()
    {
    	mSoilPlotsAvailCount = 0;
		mUnlockedTerrainPlotAvailCount = 0;
		mConstructingTerrainPlotAvailCount = 0;
		mForcedTerrainPlots.Clear();
		
		mShouldForceTableInstall = false;
		mShouldFOrceSoilInstall = false;
		
    	//Calculate Table Reminders conditions
    	int experienceLvl = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
    	// Tables are decorative entities of subtype 1; the cap depends on the player's current
    	// level.
    	int maxTableCount = SCGameEntityManager.Instance.GetMaxQuantityOfEntity(SCGameEntityTypes.eSCGameEntityTypeDecorative, 1, experienceLvl);
    	List<SCGameObject> gameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 1, false);
    	
    	int thresholdLevel = SCGameEntityManager.Instance.GetThresholdLevelOfEntity(SCGameEntityTypes.eSCGameEntityTypeDecorative, 1, experienceLvl);
    	
    	//FOR GAMEEVENT PURPOSE
    	List<SCGameEntity> unlockedDecorativeEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 1, experienceLvl);
    	
    	int _4x8Count = 0;
    	int _2x4Count = 0;
    	for(int i=0; i<gameObjects.Count; ++i)
    	{
    		SCGameObject gameObj = gameObjects[i];
    		SCUtilityItem tableItem = (SCUtilityItem)gameObj.GetGameEntityRef();
    		
    		if(tableItem.GetSubItems().Count == 2)
			{
				++_2x4Count;	
			}
			else if(tableItem.GetSubItems().Count == 4)
			{
				++_4x8Count;
			}
    	}
    	
    	int _4x8CountForCurrentVersion = 0;
    	int _2x4CountForCurrentVersion = 0;
    	
    	foreach(SCGameEntity anEntity in unlockedDecorativeEntities)
    	{
    		SCUtilityItem tableItem = (SCUtilityItem)anEntity;
    		
    		if(tableItem.GetSubItems().Count == 2)
			{
				++_2x4CountForCurrentVersion;	
			}
			else if(tableItem.GetSubItems().Count == 4)
			{
				++_4x8CountForCurrentVersion;
			}
    	}
    	
    	// Example: a cap of 6 with 4 tables placed gives 2 free slots. The value can go negative
    	// if more are placed than the cap.
    	mInstallAvailTablesCount = maxTableCount - gameObjects.Count;
    	if(thresholdLevel > 0)
    	{
    		// Example: threshold 10 at level 12 forces the table reminder; at level 9 it does not.
    		mShouldForceTableInstall = (experienceLvl >= thresholdLevel);
    	}
    	//Calculate Soil Plots Reminders conditions
    	int maxSoilCount = SCGameEntityManager.Instance.GetMaxQuantityOfEntity(SCGameEntityTypes.eSCGameEntityTypeFarmItems, 1, experienceLvl);
    	
    	int gameObjCount = 0;
    	List<SCGameEntity> gameEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeFarmItems, 1);
    	// Soil count is summed over every farm item entity of subtype 1, not a single entity id.
    	foreach(SCGameEntity anItem in gameEntities)
    	{
    		List<SCGameObject> gameObjs = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(anItem.GetEntityID());
    		gameObjCount += gameObjs.Count;
    	}
    	
    	mSoilPlotsAvailCount = maxSoilCount - gameObjCount;
    	int thresholdLevelForPlot = SCGameEntityManager.Instance.GetThresholdLevelOfEntity(SCGameEntityTypes.eSCGameEntityTypeFarmItems, 1, experienceLvl);
    	if(thresholdLevelForPlot > 0) 
    	{
    		mShouldFOrceSoilInstall = (experienceLvl >= thresholdLevelForPlot);
    	}
    	
    	//Calculate Terrain Plot Reminders conditions
    	List<SCGameObject> terrainPlots = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain, 8, false);
    	
    	foreach(SCGameObject anObj in terrainPlots)
    	{
    		SCGameObject unlockedPlot = anObj;
    		
    		if(unlockedPlot.GetObjectState() == SCGameObjectStates.eSCGameObjectStateZero)
    		{
    			++mUnlockedTerrainPlotAvailCount;
    			
    			int unlockedLvlNum = SCTerrainPlotConfigManager.Instance().GetUnlockLevelNumberForTerrainPlot(unlockedPlot.GetTerrainGroupID());
    			int thresholdLvlNum = SCTerrainPlotConfigManager.Instance().GetUnlockThresholdLevelNumberForTerrainPlot(unlockedPlot.GetTerrainGroupID());
    			
    			// Example: unlock level 5, threshold 7, player level 8 marks the plot as forced;
    			// at level 6 it is not. A threshold below the unlock level never forces the plot.
    			if(thresholdLvlNum >= unlockedLvlNum &&
    			   experienceLvl >= thresholdLvlNum)
    			{
    				mForcedTerrainPlots.Add(unlockedPlot.GetTerrainGroupID());
    			}
    		}
    		else if(unlockedPlot.GetObjectState() > SCGameObjectStates.eSCGameObjectStateZero)
    		{
    			++mConstructingTerrainPlotAvailCount;
    		}
    	}
    }
    
    /// <summary>
    /// True exactly when GetReminderTypeToShow returns one of its three non-None types.
    /// </summary>
    public bool IsThereAnyReminderToShow()
    {
    	bool shouldShow = false;
    	
    	SCGameReminderTypes reminderType = GetReminderTypeToShow();
    	
    	if(reminderType == SCGameReminderTypes.eSCGameReminderInstallMoreTables ||
           reminderType == SCGameReminderTypes.eSCGameReminderInstallMoreSoilPlots ||
		   reminderType == SCGameReminderTypes.eSCGameReminderForceContructTerrainPlots)
		{
			shouldShow = true;
		}
		
		return shouldShow;
    }
    
    /// <summary>
    /// Priority is tables, then soil, then terrain plots. Each kind is blocked once its shown flag
    /// is set, and in the code here those flags are only cleared through SetReminderStates.
    /// </summary>
    public SCGameReminderTypes GetReminderTypeToShow()
    {
    	SCGameReminderTypes reminderType = SCGameReminderTypes.eSCGameReminderNone;
    	
    	if(mInstallAvailTablesCount > 0 &&
    	   mShouldForceTableInstall &&
    	   !mReminderStates.mIsTableReminderShown)
    	{
    		reminderType = SCGameReminderTypes.eSCGameReminderInstallMoreTables;
    	}
    	else if(mSoilPlotsAvailCount > 0 &&
    			mShouldFOrceSoilInstall &&
    			!mReminderStates.mIsSoilReminderShown)
    	{
    		reminderType = SCGameReminderTypes.eSCGameReminderInstallMoreSoilPlots;
    	}
    	else if(mUnlockedTerrainPlotAvailCount > 0 &&
    			mForcedTerrainPlots.Count > 0 &&
    			!mReminderStates.mIsPlotReminderShown)
    	{
    		reminderType = SCGameReminderTypes.eSCGameReminderForceContructTerrainPlots;
    	}
    	
    	return reminderType;
    }
    
    /// <summary>
    /// Recomputes the type from the current counts to decide which flag to set, so it should be
    /// called without a recount in between. Otherwise it may mark a different reminder than the one
    /// displayed.
    /// </summary>
    public void ReminderShowComplete()
    {
		switch(GetReminderTypeToShow())
		{
			case SCGameReminderTypes.eSCGameReminderInstallMoreTables:
			{
				mReminderStates.mIsTableReminderShown = true;
				break;
			}
			case SCGameReminderTypes.eSCGameReminderInstallMoreSoilPlots:
			{
				mReminderStates.mIsSoilReminderShown = true;
				break;
			}
			case SCGameReminderTypes.eSCGameReminderForceContructTerrainPlots:
			{
				mReminderStates.mIsPlotReminderShown = true;
    			break;
			}
			default:
			{
				break;
			}
		}
		
		// Signals callers that the shown-flags changed; it stays true until SetIsUpdated clears
		// it.
		mIsDataUpdated = true;
		// Recounting afterwards lets the next-priority reminder surface on the following query.
		CheckForReminder();
    }
    
    public SCGameReminderStates GetReminderStates()
    {
        return mReminderStates;
    }
    /// <summary>
    /// Replaces all three shown flags at once, which is the only way shown here to make a reminder
    /// eligible again.
    /// </summary>
    public void SetReminderStates(SCGameReminderStates inState)
    {
        mReminderStates = inState;
    }
    public bool IsDataUpdated()
    {
        return mIsDataUpdated;
    }
    public void SetIsUpdated(bool isUpdated)
    {
        mIsDataUpdated = isUpdated;
    }
}
#endregion


#region INGREDIENT_REQUEST
/// <summary>
/// Plain data holder with public fields and no checks.
/// </summary>
public class SCIngredientRequestInfo
{
	public uint mIngredientID; 
	public uint mIngredientRequestCount; 
	public uint mIngredientPurchaseCount; 
	public bool mIsPurchased; 
	
	public SCIngredientRequestInfo()
	{
		
	}
}
#endregion

}//End of namespace StarChef

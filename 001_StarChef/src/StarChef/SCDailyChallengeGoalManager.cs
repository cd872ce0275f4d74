namespace StarChef{
using System;
using System.Collections.Generic;
using UnityEngine;
using Neuron;


/// <summary>
/// One goal inside an event. mGoalType is 1 for recipe goals, whose required count is derived from
/// build time, and 2 for goals that can fall back to farm items. A goal counts as met once
/// mGoalItemAddCount reaches mGoalItemReqCount.
/// </summary>
public class SCDailyChallengeGoalItem{
    public int mGoalType = 0;
    public int mGoalItemId = 0;
    public int mGoalItemReqCount = 0;
    public int mGoalItemAddCount = 0;
    
    // Constructor
    public SCDailyChallengeGoalItem(){
		
    }
}

/// <summary>
/// One daily challenge instance. When the event is generated, its duration, coin percent, XP factor
/// and decor id are copied from the config, so later lookups by event id read these stored values.
/// UpdateEvent is the exception and reads the duration from the config again.
/// </summary>
public class SCDailyChallengeGoalDetail{
    public int mEventId = 0;
    public double mEventStartTime;
    public int mEventDuration = 0;
    public int mEventCoinRewardPercent = 0;
    public int mEventXpFactor = 0;
    public int mDecorRewardId = 0;
    /// <summary>
    /// Set through SetEventGoalCompleteForEventId or by loading. UpdateEvent uses it to choose
    /// between expiry handling and completion handling.
    /// </summary>
    public bool mEventGoalCompleted = false;
    /// <summary>
    /// Set true when the event is generated and false by UpdateEvent once the event expires or is
    /// completed. In this class it is otherwise only saved and loaded.
    /// </summary>
    public bool mCanUpdateEvent = false;
    public List<SCDailyChallengeGoalItem> mEventGoalItemList = null;
    
    // Constructor
    public SCDailyChallengeGoalDetail(){
        // Created here so that a new detail always has a list to add goals to. Loading replaces it
        // with its own list when saved goal items are present.
        mEventGoalItemList = new List<SCDailyChallengeGoalItem>();
    }
}

/// <summary>
/// Holds the player's daily challenge events in one list, reached through the lazily created
/// Instance.
/// </summary>
public class SCDailyChallengeGoalManager{
    
    /// <summary>
    /// Events are kept in creation or load order. Lookups by id take the first match, while
    /// GetDailyChallengeGoalId takes the last entry.
    /// </summary>
    private List<SCDailyChallengeGoalDetail> mDailyChallengeGoalDetailList;
    
    
    /// <summary>
    /// Time left on the last incomplete event that UpdateEvent processed. It stays 0 until
    /// UpdateEvent runs, and notification scheduling depends on it.
    /// </summary>
    private double mEventRemainingTime;

	public float PROGRESS_STAGE_1 = 33.4f; 
	public float PROGRESS_STAGE_2 = 66.7f; 
	
    /// <summary>
    /// Recipe ids already handed out by ChooseRecipe. It is kept across calls so that this manager
    /// does not pick the same recipe twice.
    /// </summary>
    List<int> mAlreadyAddedRecipeIds;
    
    private static SCDailyChallengeGoalManager instance;  
    
    public SCDailyChallengeGoalManager(){
        PROGRESS_STAGE_1 = 33.4f; 
        PROGRESS_STAGE_2 = 66.7f; 
        mDailyChallengeGoalDetailList = new List<SCDailyChallengeGoalDetail>();
        mEventRemainingTime = 0;
        mAlreadyAddedRecipeIds = new List<int>();

    }
    
    /// <summary>
    /// The manager is created on first read, and later reads return that same object.
    /// </summary>
    public static SCDailyChallengeGoalManager Instance {
        get {
            if(instance == null)
                instance = new SCDailyChallengeGoalManager();
            return instance;
        }
    }
    
    
    public double GetEventRemainingTime(){
        return mEventRemainingTime;
    }
    
    // Destructor
    ~SCDailyChallengeGoalManager(){
        ClearDailyChallengeGoalDetailList();
    }
    
    
    /// <summary>
    /// Empties the whole event list. Loading calls this before it rebuilds the list.
    /// </summary>
    public void ClearDailyChallengeGoalDetailList(){
        
        mDailyChallengeGoalDetailList.Clear();
    }
    
    
    /// <summary>
    /// True whenever at least one event is stored, finished or not.
    /// CheckAndShowAnyDailyChallengeGoal uses this to choose between offering a new challenge and
    /// showing the running one.
    /// </summary>
    public bool CheckAnyEventCreated(){
        bool createdEvent = false;
        
        if(mDailyChallengeGoalDetailList.Count > 0){
            createdEvent = true;
        }
        
        return createdEvent;
    }
    
    
    /// <summary>
    /// Builds one event for inEventId. For each configured goal index it copies the goal type and
    /// picks a random goal item from candidates the player has unlocked and that no earlier goal of
    /// this event uses. It then sets the required count, appends the event and saves user state. A
    /// goal whose config entry is null is skipped, so the event can have fewer goals than
    /// configured.
    /// </summary>
    public void GenerateDailyChallengeGoalDetails(int inEventId){
        
        SCDailyChallengeGoalDetail goalDetail = new SCDailyChallengeGoalDetail();
        
        goalDetail.mEventId = inEventId;
        // The start time is the current game time, and UpdateEvent measures elapsed time from it.
        goalDetail.mEventStartTime = SCGameTimeManager.Instance().GetCurrentTime();
        
        goalDetail.mEventDuration = SCDailyChallengeGoalConfigManager.Instance.GetGoalDurationForEvent(inEventId);
        goalDetail.mEventCoinRewardPercent = SCDailyChallengeGoalConfigManager.Instance.GetCoinRewardPercentForEvent(inEventId);
        goalDetail.mEventXpFactor = SCDailyChallengeGoalConfigManager.Instance.GetXpFactorForEvent(inEventId);
        goalDetail.mDecorRewardId = SCDailyChallengeGoalConfigManager.Instance.GetDecorRewardIdForEvent(inEventId);
        
        goalDetail.mEventGoalCompleted = false;
        goalDetail.mCanUpdateEvent = true;
        goalDetail.mEventGoalItemList.Clear();
        
        int iEventNumOfGoals = SCDailyChallengeGoalConfigManager.Instance.GetNumberOfGoalsForEvent(inEventId);
        
        for(int i = 0; i < iEventNumOfGoals; i++){
            SCDailyChallengeGoalLevelInfo eventGoalLevelInfo = SCDailyChallengeGoalConfigManager.Instance.GetGoalItemInfoForEventAndIndex(inEventId,i);
            if(eventGoalLevelInfo != null){
                SCDailyChallengeGoalItem eventGoalItemInfo = new SCDailyChallengeGoalItem();
                
                eventGoalItemInfo.mGoalType = eventGoalLevelInfo.mGoalType;
                
                // Read for each goal. Items whose unlock level is at or below this value count as
                // available.
                int iCurrentUserLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
                // Non-recipe goals keep the configured count as their required count.
                int iGoalCount = eventGoalLevelInfo.mCount;
                List<int> currentGoalLevelItemList = new List<int>();
                if(eventGoalLevelInfo.mGoalType == 1)
                {
                    // For recipe goals, the configured item list is replaced by a single recipe
                    // that ChooseRecipe picks from a window of mLevelOffset levels below the
                    // player's level. That pick is also recorded in mAlreadyAddedRecipeIds.
                    eventGoalLevelInfo.mItemList = GetListOfRecipesToCook(eventGoalLevelInfo.mLevelOffset);
                }

                foreach(int itemId in eventGoalLevelInfo.mItemList){
                    SCGameEntity entity = SCGameEntityManager.Instance.GetGameEntity((uint)itemId);
                    if(entity != null){
                        // Locked items are not added as candidates, but for recipe goals the count
                        // below is still computed from the entity's build time.
                        if(entity.GetUnlockLevel() <= iCurrentUserLevel){
                            currentGoalLevelItemList.Add(itemId);
                        }
                            
                        if(eventGoalLevelInfo.mGoalType == 1){
                            int iRecipeBuildTime = 0;
                            int iActualRecipeCountNeeded;
                            iRecipeBuildTime = entity.GetBuildTime();
                            // Integer division of the configured count (a cooking time) by the
                            // recipe build time rounds down. For example, a count of 3600 with a
                            // build time of 600 gives 6. A build time of 0 throws
                            // DivideByZeroException.
                            iActualRecipeCountNeeded = eventGoalLevelInfo.mCount / iRecipeBuildTime;
                            iGoalCount = iActualRecipeCountNeeded;

                            // Caps the recipe count at 6, so a result of 10 becomes 6. If the list
                            // holds several items, the last entity processed sets the count.
                            if (iGoalCount > 6){
                                iGoalCount = 6;
                            }
                        }
                    }
                }
                
                // Removes items that earlier goals of this same event already picked, so one event
                // does not repeat an item while other candidates remain.
                foreach(SCDailyChallengeGoalItem oGoal in goalDetail.mEventGoalItemList){
                    if(currentGoalLevelItemList.Contains(oGoal.mGoalItemId)){
                        currentGoalLevelItemList.Remove(oGoal.mGoalItemId);
                    }
                }
                
                // Items are chosen in this order: first an unlocked, unused candidate; if there is
                // none, any recipe cooked once for recipe goals, or any unlocked farm item for
                // type 2 goals. If every source is empty, the goal item id stays 0 and the goal is
                // still added.
                if(currentGoalLevelItemList.Count > 0) {
                    
                    // UnityEngine.Random.Range with int arguments excludes the upper bound, so any
                    // index from 0 to Count-1 can be picked.
                    eventGoalItemInfo.mGoalItemId = currentGoalLevelItemList[UnityEngine.Random.Range(0, currentGoalLevelItemList.Count)];
                    
                }else if(eventGoalItemInfo.mGoalType == 1){
                    
                    // This fallback list is used as returned and is not filtered against items
                    // already chosen for this event.
                    currentGoalLevelItemList = SCGameStateManager.Instance.GetCookedOnceRecipes();
                    
                    if(currentGoalLevelItemList.Count > 0){
                        eventGoalItemInfo.mGoalItemId = currentGoalLevelItemList[UnityEngine.Random.Range(0, currentGoalLevelItemList.Count)];
                    }
                    
                }else if(eventGoalItemInfo.mGoalType == 2){
                    
                    // Farm items unlocked up to the player's level fill the candidate list, which
                    // is empty at this point.
                    int iCurrentLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
                    List<SCGameEntity> tempList = null;
                    tempList = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeFarmItems, iCurrentLevel);
                    
                    // Fallback for harvest goals. It adds every unlocked farm item whose subtype
                    // is not a soil plot. The duplicate removal above does not apply to these.
                    foreach(SCGameEntity entity in tempList){
                        if(entity.GetEntitySubType() != (uint)SCFarmItemSubTypes.eSCFarmItemTypeSoil){
                            currentGoalLevelItemList.Add((int)entity.GetEntityID());
                        }
                    }
                    
                    if(currentGoalLevelItemList.Count > 0){
                        eventGoalItemInfo.mGoalItemId = currentGoalLevelItemList[UnityEngine.Random.Range(0, currentGoalLevelItemList.Count)];
                    }
                    
                }
                
                // Every goal starts with no progress. The required count is the capped recipe
                // count for type 1 goals and the configured count otherwise.
                eventGoalItemInfo.mGoalItemReqCount = iGoalCount;
                eventGoalItemInfo.mGoalItemAddCount = 0;
                
                goalDetail.mEventGoalItemList.Add(eventGoalItemInfo);
            }
        }
        
        mDailyChallengeGoalDetailList.Add(goalDetail);
        
        // Writes the user state straight away, so the new event is saved along with it.
        SCUserStateManager.Instance.SaveUserStateForPlayer(true, true);
    }
    
    
    /// <summary>
    /// Clears every stored event. inEventId is not compared, so any id removes all events.
    /// </summary>
    public void RemoveDailyChallengeGoalDetailsForId(int inEventId){
        mDailyChallengeGoalDetailList.Clear();
    }
    
    /// <summary>
    /// Returns the first id in the config's daily challenge list for which the config reports an
    /// existing challenge, or 0 when there is none. The events stored in this manager are not
    /// consulted.
    /// </summary>
    public int GetPresentDailyChallengeGoalId(){
        int iDailyChallengeGoalId = 0;
        bool bDailyChallengeExists = false;
        
        List<int> iGoalCount = SCDailyChallengeGoalConfigManager.Instance.GetDailyChallengeCount();
        
        foreach(int iGoalId in iGoalCount){
            bDailyChallengeExists = SCDailyChallengeGoalConfigManager.Instance.IsDailyChallengeExistForEventId(iGoalId);
            if (bDailyChallengeExists) {
                iDailyChallengeGoalId = iGoalId;
                break;
            }
        }
        
        return iDailyChallengeGoalId;
    }
    
    /// <summary>
    /// With no stored event, offers the participate dialog for the first configured challenge that
    /// exists and has not been shown for its current start time, and stops after that one dialog.
    /// With stored events, it shows the goal control for each event that is not yet completed.
    /// </summary>
    public void CheckAndShowAnyDailyChallengeGoal(){
        bool bDailyChallengeExists = false;

          if(!CheckAnyEventCreated()){
              List<int> iGoalCount = SCDailyChallengeGoalConfigManager.Instance.GetDailyChallengeCount();
              
              foreach(int iGoalId in iGoalCount){
                  bDailyChallengeExists = SCDailyChallengeGoalConfigManager.Instance.IsDailyChallengeExistForEventId(iGoalId);
                  double startTime = SCDailyChallengeGoalConfigManager.Instance.GetDailyChallengeStartTimeForEvent(iGoalId);
                  // The check for an earlier showing uses both the id and the start time.
                  if (bDailyChallengeExists && (!SCUserDetailsManager.Instance.HasShownDailyChallengeGoalWithId(iGoalId, startTime))) {
                      SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowDailyChallengeGoalParticipateDialog(iGoalId);
                      break;
                  }
              }
          }else{
              foreach(SCDailyChallengeGoalDetail oGoalDetail in mDailyChallengeGoalDetailList){
                  if(!oGoalDetail.mEventGoalCompleted){
                      // Every incomplete event gets its own control call, not only the first one.
                      SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowDailyChallengeGoalControlForEvent(oGoalDetail.mEventId);
                  }
              }
          }
    }
    
    /// <summary>
    /// Returns the live list itself, so callers that change it change the manager's state.
    /// </summary>
    public List<SCDailyChallengeGoalDetail> GetDailyChallengeGoalDetails(){
        return mDailyChallengeGoalDetailList;
    }
    
    /// <summary>
    /// Walks the whole list and keeps the last id, so with several events the most recently added
    /// or loaded one wins. An empty list gives 0.
    /// </summary>
    public int GetDailyChallengeGoalId(){
        int iEventId = 0;
        
        foreach(SCDailyChallengeGoalDetail goalDetail in mDailyChallengeGoalDetailList){
            iEventId = goalDetail.mEventId;
        }
        
        return iEventId;
    }
    
    /// <summary>
    /// Like the other by-id getters, this returns the value from the first event with the given id,
    /// or 0 when no event matches.
    /// </summary>
    public int GetEventDurationForEventId(int inEventId){
        int iEventDuration = 0;
        
        foreach(SCDailyChallengeGoalDetail goalDetail in mDailyChallengeGoalDetailList){
            if(goalDetail.mEventId == inEventId){
                iEventDuration = goalDetail.mEventDuration;
                break;
            }
        }
        
        return iEventDuration;
    }
    
    public int GetEventStartTimeForEventId(int inEventId){
        int iEventStartTime = 0;
        
        foreach(SCDailyChallengeGoalDetail goalDetail in mDailyChallengeGoalDetailList){
            if(goalDetail.mEventId == inEventId){
                // Convert.ToInt32 on a double rounds to the nearest integer with ties to even, so
                // 1000.5 gives 1000 and 1001.5 gives 1002. A value outside the int range throws
                // OverflowException.
                iEventStartTime = Convert.ToInt32(goalDetail.mEventStartTime);
                break;
            }
        }
        
        return iEventStartTime;
    }
    
    public int GetDecorIdForEventId(int inEventId){
        int iEventDecorId = 0;
        
        foreach(SCDailyChallengeGoalDetail goalDetail in mDailyChallengeGoalDetailList){
            if(goalDetail.mEventId == inEventId){
                iEventDecorId = goalDetail.mDecorRewardId;
                break;
            }
        }
        
        return iEventDecorId;
    }
    
    public int GetCoinRewardPercentForEventId(int inEventId){
        int iCoinRewardPercentage = 0;
        
        foreach(SCDailyChallengeGoalDetail goalDetail in mDailyChallengeGoalDetailList){
            if(goalDetail.mEventId == inEventId){
                iCoinRewardPercentage = goalDetail.mEventCoinRewardPercent;
                break;
            }
        }
        
        return iCoinRewardPercentage;
    }
    
    public int GetXpFactorForEventId(int inEventId){
        int iXpFactor = 0;
        
        foreach(SCDailyChallengeGoalDetail goalDetail in mDailyChallengeGoalDetailList){
            if(goalDetail.mEventId == inEventId){
                iXpFactor = goalDetail.mEventXpFactor;
                break;
            }
        }
        
        return iXpFactor;
    }
    
    public int GetNumberOfGoalForEventId(int inEventId){
        int iNumberOfGoals = 0;
        
        foreach(SCDailyChallengeGoalDetail goalDetail in mDailyChallengeGoalDetailList){
            if(goalDetail.mEventId == inEventId){
                iNumberOfGoals = goalDetail.mEventGoalItemList.Count;
                break;
            }
        }
        
        return iNumberOfGoals;
    }
    
    /// <summary>
    /// The index getters return 0 when the event is missing or inIndex is not below the goal count.
    /// Only the upper bound is checked, so a negative index throws from the list indexer.
    /// </summary>
    public int GetGoalTypeForEventIdAtIndex(int inEventId, int inIndex){
        int iGoalType = 0;
        
        foreach(SCDailyChallengeGoalDetail goalDetail in mDailyChallengeGoalDetailList){
            if(goalDetail.mEventId == inEventId){
                if(inIndex < goalDetail.mEventGoalItemList.Count){
                    SCDailyChallengeGoalItem goalItem = goalDetail.mEventGoalItemList[inIndex];
                    iGoalType = goalItem.mGoalType;
                }
                break;
            }
        }
        
        return iGoalType;
    }
    
    public int GetGoalItemForEventIdAtIndex(int inEventId, int inIndex){
        int iGoalItemId = 0;
        
        foreach(SCDailyChallengeGoalDetail goalDetail in mDailyChallengeGoalDetailList){
            if(goalDetail.mEventId == inEventId){
                if(inIndex < goalDetail.mEventGoalItemList.Count){
                    SCDailyChallengeGoalItem goalItem = goalDetail.mEventGoalItemList[inIndex];
                    iGoalItemId = goalItem.mGoalItemId;
                }
                break;
            }
        }
        
        return iGoalItemId;
    }
    
    public int GetGoalItemReqCntForEventIdAtIndex(int inEventId, int inIndex){
        int iGoalItemReqCount = 0;
        
        foreach(SCDailyChallengeGoalDetail goalDetail in mDailyChallengeGoalDetailList){
            if(goalDetail.mEventId == inEventId){
                if(inIndex < goalDetail.mEventGoalItemList.Count){
                    SCDailyChallengeGoalItem goalItem = goalDetail.mEventGoalItemList[inIndex];
                    iGoalItemReqCount = goalItem.mGoalItemReqCount;
                }
                break;
            }
        }
        
        return iGoalItemReqCount;
    }
    
    public int GetGoalItemAddedCntForEventIdAtIndex(int inEventId, int inIndex){
        int iGoalItemAddCount = 0;
        
        foreach(SCDailyChallengeGoalDetail goalDetail in mDailyChallengeGoalDetailList){
            if(goalDetail.mEventId == inEventId){
                if(inIndex < goalDetail.mEventGoalItemList.Count){
                    SCDailyChallengeGoalItem goalItem = goalDetail.mEventGoalItemList[inIndex];
                    iGoalItemAddCount = goalItem.mGoalItemAddCount;
                }
                break;
            }
        }
        
        return iGoalItemAddCount;
    }
    
    /// <summary>
    /// Adds inCount to the goal's progress with no upper limit, so progress can exceed the required
    /// count. A missing event or an out-of-range index changes nothing.
    /// </summary>
    public void AddToGoalItemAddedCntForEventIdAtIndex(int inEventId, int inIndex, int inCount){
        
        foreach(SCDailyChallengeGoalDetail goalDetail in mDailyChallengeGoalDetailList){
            if(goalDetail.mEventId == inEventId){
                if(inIndex < goalDetail.mEventGoalItemList.Count){
                    SCDailyChallengeGoalItem goalItem = goalDetail.mEventGoalItemList[inIndex];
                    
                    goalItem.mGoalItemAddCount += inCount;
                }
                break;
            }
        }
    }
    
    public void CreateDailyChallengeWithId(int inId){
        
    }
    
    /// <summary>
    /// Rebuilds the event list from the nested dictionary that
    /// SaveDailyChallengeGoalDetailsToJSONWriter writes. Each field is read only when its key
    /// exists and is non-null, so absent fields keep the class defaults. The key strings must match
    /// the save method's keys exactly for a round trip to work.
    /// </summary>
    public void LoadSavedDailyChallengeGoalDetails(Dictionary<string, object> inJsonObject)
    {
        if(inJsonObject != null){
            if(inJsonObject.ContainsKey("dialy_challenge_gol_det") && inJsonObject["dialy_challenge_gol_det"] != null)
            {
                // The as casts give null when a value has a different type, and the ContainsKey or
                // Count call that follows then throws NullReferenceException.
                Dictionary<string, object> goalDetails = inJsonObject["dialy_challenge_gol_det"] as Dictionary<string, object>;
                if(goalDetails.ContainsKey("dialy_challenge_tim_info") && goalDetails["dialy_challenge_tim_info"] != null)
                {
                    List<object> jsonEventGoalList = goalDetails["dialy_challenge_tim_info"] as List<object>;
                    
                    // The list is emptied only once a saved event array is found, so input without
                    // one leaves the current events untouched.
                    ClearDailyChallengeGoalDetailList();
                    for(int i=0; i<jsonEventGoalList.Count; i++)
                    {
                        Dictionary<string, object> jsonEvent = jsonEventGoalList[i] as Dictionary<string, object>;
                        
                        SCDailyChallengeGoalDetail eventGoalDetailInfo = new SCDailyChallengeGoalDetail();
                        if(jsonEvent.ContainsKey("evnt_id") && jsonEvent["evnt_id"] != null)
                        {
                            // Convert.ToInt32 accepts the boxed numeric types a JSON parser
                            // produces, and it rounds a fractional double to the nearest integer.
                            eventGoalDetailInfo.mEventId = Convert.ToInt32(jsonEvent["evnt_id"]);
                        }
                        if(jsonEvent.ContainsKey("strt_tim") && jsonEvent["strt_tim"] != null)
                        {
                            eventGoalDetailInfo.mEventStartTime = Convert.ToDouble(jsonEvent["strt_tim"]);
                        }
                        if(jsonEvent.ContainsKey("evnt_dur") && jsonEvent["evnt_dur"] != null)
                        {
                            eventGoalDetailInfo.mEventDuration = Convert.ToInt32(jsonEvent["evnt_dur"]);
                        }
                        if(jsonEvent.ContainsKey("evnt_con_rwd") && jsonEvent["evnt_con_rwd"] != null)
                        {
                            eventGoalDetailInfo.mEventCoinRewardPercent = Convert.ToInt32(jsonEvent["evnt_con_rwd"]);
                        }
                        if(jsonEvent.ContainsKey("evnt_xp_fac") && jsonEvent["evnt_xp_fac"] != null)
                        {
                            eventGoalDetailInfo.mEventXpFactor = Convert.ToInt32(jsonEvent["evnt_xp_fac"]);
                        }
                        if(jsonEvent.ContainsKey("evnt_rwd_id") && jsonEvent["evnt_rwd_id"] != null)
                        {
                            eventGoalDetailInfo.mDecorRewardId = Convert.ToInt32(jsonEvent["evnt_rwd_id"]);
                        }
                        if(jsonEvent.ContainsKey("evnt_gol_comp") && jsonEvent["evnt_gol_comp"] != null)
                        {
                            eventGoalDetailInfo.mEventGoalCompleted = Convert.ToBoolean(jsonEvent["evnt_gol_comp"]);
                        }
                        if(jsonEvent.ContainsKey("can_updt_evnt") && jsonEvent["can_updt_evnt"] != null)
                        {
                            eventGoalDetailInfo.mCanUpdateEvent = Convert.ToBoolean(jsonEvent["can_updt_evnt"]);
                        }

                        if(jsonEvent.ContainsKey("evnt_itm_lst") && jsonEvent["evnt_itm_lst"] != null)
                        {
                            List<object> jsonEventItemGoalList = jsonEvent["evnt_itm_lst"] as List<object>;
                            
                            // Replaces the list the constructor made. An event without an item
                            // list entry keeps that empty list instead.
                            eventGoalDetailInfo.mEventGoalItemList = new List<SCDailyChallengeGoalItem>();
                            for(int j = 0; j<jsonEventItemGoalList.Count; j++)
                            {
                                Dictionary<string, object> jsonGoalItem = jsonEventItemGoalList[j] as Dictionary<string, object>;
                                
                                SCDailyChallengeGoalItem goalItemInfo = new SCDailyChallengeGoalItem();
                                if(jsonGoalItem.ContainsKey("gl_typ") && jsonGoalItem["gl_typ"] != null)
                                {
                                    goalItemInfo.mGoalType = Convert.ToInt32(jsonGoalItem["gl_typ"]);
                                }
                                if(jsonGoalItem.ContainsKey("gl_itm_id") && jsonGoalItem["gl_itm_id"] != null)
                                {
                                    goalItemInfo.mGoalItemId = Convert.ToInt32(jsonGoalItem["gl_itm_id"]);
                                }
                                if(jsonGoalItem.ContainsKey("gl_itm_req_cnt") && jsonGoalItem["gl_itm_req_cnt"] != null)
                                {
                                    goalItemInfo.mGoalItemReqCount = Convert.ToInt32(jsonGoalItem["gl_itm_req_cnt"]);
                                }
                                if(jsonGoalItem.ContainsKey("gl_itm_add_cnt") && jsonGoalItem["gl_itm_add_cnt"] != null)
                                {
                                    goalItemInfo.mGoalItemAddCount = Convert.ToInt32(jsonGoalItem["gl_itm_add_cnt"]);
                                }

                                eventGoalDetailInfo.mEventGoalItemList.Add(goalItemInfo);
                            }
                        }
                        
                        mDailyChallengeGoalDetailList.Add(eventGoalDetailInfo);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Writes every stored event, with its goal items, under the same keys the load method reads.
    /// Dictionary.Add throws ArgumentException if inWriter already holds the top-level key, so this
    /// can run only once per writer.
    /// </summary>
    public void SaveDailyChallengeGoalDetailsToJSONWriter(Dictionary<string, object> inWriter, bool inOnlyUpdated, double inToken)
    {
        List<object> jsonGoalDetailList = new List<object>();
        
        foreach(SCDailyChallengeGoalDetail eventGoalDetail in mDailyChallengeGoalDetailList)
        {

            Dictionary<string, object> jsonGoalDetail = new Dictionary<string, object>();
            
            jsonGoalDetail.Add("evnt_id", eventGoalDetail.mEventId);
            jsonGoalDetail.Add("strt_tim", eventGoalDetail.mEventStartTime);
            jsonGoalDetail.Add("evnt_dur", eventGoalDetail.mEventDuration);
            jsonGoalDetail.Add("evnt_con_rwd", eventGoalDetail.mEventCoinRewardPercent);
            jsonGoalDetail.Add("evnt_xp_fac", eventGoalDetail.mEventXpFactor);
            jsonGoalDetail.Add("evnt_rwd_id", eventGoalDetail.mDecorRewardId);
            jsonGoalDetail.Add("evnt_gol_comp", eventGoalDetail.mEventGoalCompleted);
            jsonGoalDetail.Add("can_updt_evnt", eventGoalDetail.mCanUpdateEvent);
            
            List<object> jsonGoalItemList = new List<object>();
            
            foreach(SCDailyChallengeGoalItem goalItem in eventGoalDetail.mEventGoalItemList)
            {
                Dictionary<string, object> jsonGoalItem = new Dictionary<string, object>();
                
                jsonGoalItem.Add("gl_typ", goalItem.mGoalType);
                jsonGoalItem.Add("gl_itm_id", goalItem.mGoalItemId);
                jsonGoalItem.Add("gl_itm_req_cnt", goalItem.mGoalItemReqCount);
                jsonGoalItem.Add("gl_itm_add_cnt", goalItem.mGoalItemAddCount);
                
                jsonGoalItemList.Add(jsonGoalItem);
            }
            
            jsonGoalDetail.Add("evnt_itm_lst", jsonGoalItemList);
            
            jsonGoalDetailList.Add(jsonGoalDetail);
        }
        
        // Nests the event array under an inner key inside the top-level key, which is the shape
        // the load method walks.
        Dictionary<string, object> goalInfo = new Dictionary<string, object>();
        goalInfo.Add("dialy_challenge_tim_info", jsonGoalDetailList);
        
        inWriter.Add("dialy_challenge_gol_det", goalInfo);
    }
    
    /// <summary>
    /// Handles each stored event in turn. An incomplete event gets its remaining time computed and,
    /// once that reaches zero, is closed with a failure dialog. A completed event is closed with a
    /// delayed completion dialog. The event stays in the list in both cases, so later calls repeat
    /// these dialog steps for it while it remains there.
    /// </summary>
    public void UpdateEvent(){
        if(mDailyChallengeGoalDetailList.Count > 0){
            
            foreach(SCDailyChallengeGoalDetail goalDetail in mDailyChallengeGoalDetailList){
                if(!goalDetail.mEventGoalCompleted){
                    double startTime = goalDetail.mEventStartTime;
                    double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
                    
                    // For example, a start of 1000 and a current time of 50000 give an elapsed
                    // time of 49000.
                    double elapsedTime = currentTime - startTime;
                    //Code for handling TTA hack's
                    if(elapsedTime < 0){
                        // When the current time is earlier than the start, the start moves to now
                        // and elapsed time counts as 0, so the countdown restarts from the full
                        // duration.
                        goalDetail.mEventStartTime = currentTime;
                        elapsedTime = 0;
                    }
                    // The duration is read from the config, not from the stored mEventDuration, so
                    // config changes affect events already running.
                    int iGoalDuration = SCDailyChallengeGoalConfigManager.Instance.GetGoalDurationForEvent(goalDetail.mEventId);
                    
                    // This is a shared field, so with several incomplete events the last one
                    // processed sets it. A duration of 86400 with an elapsed time of 49000 gives
                    // 37400.
                    mEventRemainingTime = iGoalDuration - elapsedTime;
                    
                    if(mEventRemainingTime <= 0){
                        goalDetail.mCanUpdateEvent = false;
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().RemoveDailyChallengeGoalControl();
                        // Zero coin reward for a failed event is handled with a separate UI
                        int coinValue = CalculateCoinValue(goalDetail.mEventId);
                        // CalculateCoinValue counts the progress made so far, so a player with
                        // partial progress gets the reward variant of the failure dialog.
                        if(coinValue == 0){
                            SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowDailyChallengeFailureDialog(goalDetail.mEventId);
                        }else{
                            SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowDailyChallengeFailureWithRewardDialog(goalDetail.mEventId);
                        }
                        
                    }
                }else{
                    // A completed event is closed here whether or not time remains.
                    goalDetail.mCanUpdateEvent = false;
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().RemoveDailyChallengeGoalControl();
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowDailyChallengeCompletionCreditDialogWithDelay(goalDetail.mEventId);
                }
            }
        }
    }
    
    /// <summary>
    /// Returns true when every goal of the first matching event has progress at or above its
    /// required count. It also returns true when no event has this id or the event has no goals.
    /// For example, goals at 3 of 3 and 1 of 2 give false.
    /// </summary>
    public bool CheckAllGoalsCompletedForEventId(int inEventId){
        bool bGoalsCompleted = true;
        
        foreach(SCDailyChallengeGoalDetail goalDetail in mDailyChallengeGoalDetailList){
            if(goalDetail.mEventId == inEventId){
                foreach(SCDailyChallengeGoalItem goalItem in goalDetail.mEventGoalItemList){
                    if(goalItem.mGoalItemAddCount < goalItem.mGoalItemReqCount){
                        bGoalsCompleted = false;
                        break;
                    }
                }
                break;
            }
        }
        
        return bGoalsCompleted;
    }
    
    /// <summary>
    /// Marks only the first event with this id, and does not check progress itself.
    /// </summary>
    public void SetEventGoalCompleteForEventId(int inEventId){
        
        foreach(SCDailyChallengeGoalDetail goalDetail in mDailyChallengeGoalDetailList){
            if(goalDetail.mEventId == inEventId){
                goalDetail.mEventGoalCompleted = true;
                break;
            }
        }
    }
    
    /// <summary>
    /// Coin reward for the progress made so far. Each goal item's maximum sale price is multiplied
    /// by its added count and the results are summed. The event's coin percent is then applied and
    /// the result rounded up. For example, a price of 10 with 3 added gives 30, and 25 percent of
    /// that is 7.5, rounded up to 8. A total of zero skips the scaling and returns 0.
    /// </summary>
    public int CalculateCoinValue(int inEventId){
        int iCoinValue = 0;
        
        int iNumberOfGoals = GetNumberOfGoalForEventId(inEventId);
        for(int i = 0; i < iNumberOfGoals; i++){
            int iGoalItemId = GetGoalItemForEventIdAtIndex(inEventId, i);
            int iGoalItemAddCount = GetGoalItemAddedCntForEventIdAtIndex(inEventId, i);
            
            SCGameEntity itemEntity = SCGameEntityManager.Instance.GetGameEntity((uint)iGoalItemId);
            int iItemCost = itemEntity.GetMaximumSalePrice();
            iCoinValue += (iItemCost * iGoalItemAddCount);
        }
        
        if(iCoinValue > 0){
            iCoinValue = (int)Math.Ceiling(((double)iCoinValue * 1) * ((float)GetCoinRewardPercentForEventId(inEventId)/100));
        }
        
        return iCoinValue;
    }
    
    /// <summary>
    /// XP for the progress made so far. A recipe goal gives build time times added count, divided
    /// by the event's XP factor and rounded up. A farm-item goal gives its XP gain times added
    /// count, and other entity types add nothing. For example, a build time of 600 with 3 added is
    /// 1800, and a factor of 400 gives 4.5, rounded up to 5.
    /// </summary>
    public int CalculateXpValue(int inEventId){
        int iXpValue = 0;
        
        int iNumberOfGoals = GetNumberOfGoalForEventId(inEventId);
        for(int i = 0; i < iNumberOfGoals; i++){
            int iGoalItemId = GetGoalItemForEventIdAtIndex(inEventId, i);
            int iGoalItemAddCount = GetGoalItemAddedCntForEventIdAtIndex(inEventId, i);
            
            SCGameEntity itemEntity = SCGameEntityManager.Instance.GetGameEntity((uint)iGoalItemId);
            
            if(itemEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe){
                int iRecipeBuildTime = itemEntity.GetBuildTime();
                
                
                int iRecipeXpValue = (iRecipeBuildTime * iGoalItemAddCount);
                
                if(iRecipeXpValue > 0){
                    iRecipeXpValue = (int)Math.Ceiling((double)(iRecipeXpValue * 1) / GetXpFactorForEventId(inEventId));
                }
                
                iXpValue +=  iRecipeXpValue;
                
            }else if(itemEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems){
                
                int iItemXpGain = itemEntity.GetXPGain();
                
                iXpValue += (iItemXpGain * iGoalItemAddCount);
            }
        }
        
        return iXpValue;
    }
    
    /// <summary>
    /// Same formula as CalculateCoinValue but with required counts, which gives the coin reward for
    /// a fully completed event.
    /// </summary>
    public int CalculateTotalCoinValue(int inEventId){
        int iCoinValue = 0;
        
        int iNumberOfGoals = GetNumberOfGoalForEventId(inEventId);
        for(int i = 0; i < iNumberOfGoals; i++){
            int iGoalItemId = GetGoalItemForEventIdAtIndex(inEventId, i);
            int iGoalItemReqCount = GetGoalItemReqCntForEventIdAtIndex(inEventId, i);
            
            SCGameEntity itemEntity = SCGameEntityManager.Instance.GetGameEntity((uint)iGoalItemId);
            int iItemCost = itemEntity.GetMaximumSalePrice();
            iCoinValue += (iItemCost * iGoalItemReqCount);
        }
        
        if(iCoinValue > 0){
            iCoinValue = (int)Math.Ceiling(((double)iCoinValue * 1) * ((float)GetCoinRewardPercentForEventId(inEventId)/100));
        }
        
        return iCoinValue;
    }
    
    /// <summary>
    /// Same formula as CalculateXpValue but with required counts, which gives the XP for a fully
    /// completed event.
    /// </summary>
    public int CalculateTotalXpValue(int inEventId){
        int iXpValue = 0;
        
        int iNumberOfGoals = GetNumberOfGoalForEventId(inEventId);
        for(int i = 0; i < iNumberOfGoals; i++){
            int iGoalItemId = GetGoalItemForEventIdAtIndex(inEventId, i);
            int iGoalItemReqCount = GetGoalItemReqCntForEventIdAtIndex(inEventId, i);
            
            SCGameEntity itemEntity = SCGameEntityManager.Instance.GetGameEntity((uint)iGoalItemId);
            
            if(itemEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe){
                int iRecipeBuildTime = itemEntity.GetBuildTime();
                
                
                int iRecipeXpValue = (iRecipeBuildTime * iGoalItemReqCount);
                
                if(iRecipeXpValue > 0){
                    iRecipeXpValue = (int)Math.Ceiling((double)(iRecipeXpValue * 1) / GetXpFactorForEventId(inEventId));
                }
                
                iXpValue +=  iRecipeXpValue;
                
            }else if(itemEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems){
                
                int iItemXpGain = itemEntity.GetXPGain();
                
                iXpValue += (iItemXpGain * iGoalItemReqCount);
            }
        }
        
        return iXpValue;
    }
    
    /// <summary>
    /// Coin value of inCount units of one goal's item, scaled by the event's percent like the other
    /// coin methods. An index at or past the goal count, or a missing event, gives 0.
    /// </summary>
    public int CalculateCoinValueForEventWithIndexAndCount(int inEventId, int inIndex, int inCount){
        int iCoinValue = 0;
        
        int iNumberOfGoals = GetNumberOfGoalForEventId(inEventId);
        if(inIndex < iNumberOfGoals){
            int iGoalItemId = GetGoalItemForEventIdAtIndex(inEventId, inIndex);
            
            SCGameEntity itemEntity = SCGameEntityManager.Instance.GetGameEntity((uint)iGoalItemId);
            int iItemCost = itemEntity.GetMaximumSalePrice();
            iCoinValue += (iItemCost * inCount);
        }
        
        if(iCoinValue > 0){
            iCoinValue = (int)Math.Ceiling(((double)iCoinValue * 1) * ((float)GetCoinRewardPercentForEventId(inEventId)/100));
        }
        
        return iCoinValue;
    }
    
    /// <summary>
    /// XP for inCount units of one goal's item, using the same recipe and farm-item rules as
    /// CalculateXpValue. An out-of-range index gives 0.
    /// </summary>
    public int CalculateXpValueForEventWithIndexAndCount(int inEventId, int inIndex, int inCount){
        int iXpValue = 0;
        
        int iNumberOfGoals = GetNumberOfGoalForEventId(inEventId);
        if(inIndex < iNumberOfGoals){
            int iGoalItemId = GetGoalItemForEventIdAtIndex(inEventId, inIndex);
            
            SCGameEntity itemEntity = SCGameEntityManager.Instance.GetGameEntity((uint)iGoalItemId);
            
            if(itemEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe){
                int iRecipeBuildTime = itemEntity.GetBuildTime();
                
                
                int iRecipeXpValue = (iRecipeBuildTime * inCount);
                
                if(iRecipeXpValue > 0){
                    iRecipeXpValue = (int)Math.Ceiling((double)(iRecipeXpValue * 1) / GetXpFactorForEventId(inEventId));
                }
                
                iXpValue +=  iRecipeXpValue;
                
            }else if(itemEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems){
                
                int iItemXpGain = itemEntity.GetXPGain();
                
                iXpValue += (iItemXpGain * inCount);
            }
        }
        
        return iXpValue;
    }
    
    /// <summary>
    /// Schedules up to three reminders for each stored event: when half of the stored duration
    /// remains, when a quarter remains, and when 3600 remains. Each reminder fires after
    /// mEventRemainingTime minus its threshold, and is scheduled only if more than the threshold is
    /// left. mEventRemainingTime comes from the last UpdateEvent call, so without one it is 0 and
    /// nothing is scheduled. For example, a duration of 86400 with 50000 remaining gives delays of
    /// 6800, 28400 and 46400.
    /// </summary>
    public void AddDailyChallengeGoalLocalNotification(){
        foreach(SCDailyChallengeGoalDetail eventGoalDetailInfo in mDailyChallengeGoalDetailList)
        {
            // The cast truncates, so a duration of 86401 gives 43200.
            int iNotificationDuration = (int) (eventGoalDetailInfo.mEventDuration * 0.50);
            if(mEventRemainingTime > iNotificationDuration)
            {
                string _formattedTime =  SCUtilities.GetShortStringForTime(iNotificationDuration, false);
                string key = Instance.GetRequiredKeyForCurrentEvent("LOC_NOTI_DLY_CLG_GOAL_REM_50_PER");
                string strLocValue = CLocalizationManager.Instance().GetLocalizedStringForKey(key, "");
                // A lookup that returns the key itself is taken as a missing translation, and that
                // reminder is skipped.
                if(strLocValue != key)
                {
                    // The localized text is a format string whose single argument is the
                    // threshold, formatted as a short time string.
                    SCLocalNotificationManager.Instance.GenerateLocalNotification(CUtilities.CStringWithFormat(strLocValue, new object[1]{_formattedTime}), mEventRemainingTime - iNotificationDuration, 0);
                }
            }
            iNotificationDuration = (int) (eventGoalDetailInfo.mEventDuration * 0.25);
            if(mEventRemainingTime > iNotificationDuration)
            {
                
                string _formattedTime = SCUtilities.GetShortStringForTime(iNotificationDuration, false);
                string key = Instance.GetRequiredKeyForCurrentEvent("LOC_NOTI_DLY_CLG_GOAL_REM_25_PER");
                string strLocValue = CLocalizationManager.Instance().GetLocalizedStringForKey(key, "");
                if(strLocValue != key)
                {
                    SCLocalNotificationManager.Instance.GenerateLocalNotification(CUtilities.CStringWithFormat(strLocValue, new object[1]{_formattedTime}), mEventRemainingTime - iNotificationDuration, 0);
                }
            }
            
            iNotificationDuration = 60*60;
            if(mEventRemainingTime > iNotificationDuration)
            {
                
                string _formattedTime = SCUtilities.GetShortStringForTime(iNotificationDuration, false);
                string key = Instance.GetRequiredKeyForCurrentEvent("LOC_NOTI_DLY_CLG_GOAL_REM_HR");
                string strLocValue = CLocalizationManager.Instance().GetLocalizedStringForKey(key, "");
                if(strLocValue != key)
                {
                    SCLocalNotificationManager.Instance.GenerateLocalNotification(CUtilities.CStringWithFormat(strLocValue, new object[1]{_formattedTime}), mEventRemainingTime - iNotificationDuration, 0);
                }
            }
        }
    }
    
    /// <summary>
    /// Uses the event id as a 1-based graphics index, so event 3 selects index 2. With no stored
    /// event it falls back to the first configured challenge. An id of 0, or one larger than the
    /// graphics count, leaves the element unchanged.
    /// </summary>
    public void SetGraphicsIndexOfElementForCurrentEvent(CRenderElement inElement){
        if(inElement != null){
            int iEventId = GetDailyChallengeGoalId();
            if(iEventId == 0)
            {
                iEventId = GetPresentDailyChallengeGoalId();
            }
            if(iEventId != 0 && iEventId <= inElement.GetGraphics().Count)
            {
                inElement.SetCurrentGraphicsIndex(iEventId-1);
            }
        }
    }
    
    /// <summary>
    /// Returns inKey as given. The current event id read here does not change the result.
    /// </summary>
    public string GetRequiredKeyForCurrentEvent(string inKey)
    {
        string requiredKey = inKey;
        int iEventId = GetDailyChallengeGoalId();

        return requiredKey;
    }
	
	/// <summary>
	/// Wraps ChooseRecipe's pick in a one-element list, which holds 0 when no recipe was found.
	/// </summary>
	public List<int> GetListOfRecipesToCook(int levelOffset)
	{
		List<int> recipesToCook = new List<int>();
		int recipeId = ChooseRecipe(levelOffset);
		recipesToCook.Add(recipeId);
		return recipesToCook;
	}
	
	/// <summary>
	/// Picks a random recipe, unlocked below the player's level, that mAlreadyAddedRecipeIds does
	/// not already hold, and records the pick there.
	/// </summary>
	public int ChooseRecipe(int levelOffset)
	{
		int item = 0;
		bool itemFound = false;
        int iCurrentUserLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
        
        // Loops until a recipe not already chosen is found. When no unchosen recipe falls in the
        // level window, the offset doubles. If the window cannot widen any further, 0 is returned.
        while(!itemFound)
        {
            List<int> new_recipes = new List<int>();
            List<int> chosen_recipes = new List<int>();
            // The pool joins new recipes and cooked-once recipes. An id present in both lists
            // appears twice and is twice as likely to be drawn.
            new_recipes.AddRange(SCGameStateManager.Instance.GetNewRecipes());
            new_recipes.AddRange(SCGameStateManager.Instance.GetCookedOnceRecipes());
            foreach(int recipeId in new_recipes)
            {
                SCGameEntity entity = SCGameEntityManager.Instance.GetGameEntity((uint)recipeId);
                int recipeLevel = entity.GetUnlockLevel();
                // The window covers unlock levels from the player's level minus the offset up to,
                // but not including, the player's level. At level 10 with an offset of 2, recipes
                // that unlock at 8 or 9 qualify.
                if(recipeLevel >= iCurrentUserLevel - levelOffset && recipeLevel < iCurrentUserLevel
                   && (mAlreadyAddedRecipeIds == null || !mAlreadyAddedRecipeIds.Contains(recipeId)))
                {
                    chosen_recipes.Add(recipeId);
                }
            }
            if(chosen_recipes.Count > 0)
            {
                item = chosen_recipes[UnityEngine.Random.Range(0, chosen_recipes.Count)];
				
                // Skip recipes that were already chosen for a goal
				if (mAlreadyAddedRecipeIds != null && (!mAlreadyAddedRecipeIds.Contains(item))) 
				{
                	itemFound = true;
					mAlreadyAddedRecipeIds.Add(item);
				}
            }
            else
            {
                // Widens the window, for example 2, then 4, then 8 levels back. An offset of 0
                // stays 0, so the search stops when widening cannot add any level.
                if(levelOffset <= 0 || levelOffset >= iCurrentUserLevel)
                {
                    break;
                }
                levelOffset = levelOffset * 2;
            }
        }//while ends...
		// Returns 0 when the loop ended through the break without a pick.
		return item;
	}
}
}

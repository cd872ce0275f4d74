/*
 * Runs one cooking appliance on the tile map: its per-slot cook timers, the delivery and unboxing
 * of a newly built station, the dishes shown in front of it, and the collection of finished dishes
 * into storage. Initialize builds one SCSlotCookInfo per slot index up to
 * SCUtilityItem.kCookingStationMaxSlot. SetSelectedItemToCook stamps a slot's start time and total
 * time. Update runs every tick, moves each slot from Started to HalfDone to Complete against the
 * game clock, and switches the station between object states Two (idle) and Three (cooking).
 * Collecting checks storage room, hides the dish, records the cook and achievements, then returns
 * the slot to Idle. mRecipePlaceOccupied is the shared table that ShowARecipeInAppliance and
 * HideARecipeInAppliance use to map output places to the recipe drawn there.
 */
using System.Collections.Generic;
using Neuron;
using Spine;
using Spine.Unity;
using UnityEngine;

namespace StarChef
{
	/// <summary>
	/// A cooking station game object. mObjectState follows this code's lifecycle: Zero while under
	/// construction and awaiting delivery, One once ShowApplianceIsDelivered runs, Two when ready
	/// and idle, and Three while cooking. StartCooking and StopCooking are the usual ways between
	/// Two and Three, and IsAvailableForCooking accepts either of those two states.
	/// </summary>
	public class SCCookingStationObject : SCGameObject
	{

		#region Public Constants
        public const int kCookingCompleteBufferTime = 10; // 10 secs to collect a dish
        #endregion


		#region Protected Member Variables

		/// <summary>
		/// One entry per slot index, always SCUtilityItem.kCookingStationMaxSlot long after
		/// Initialize. Most methods index it up to that constant without a bounds check, so they
		/// depend on the list keeping that length until Dispose clears it.
		/// </summary>
		protected List<SCSlotCookInfo> mSlotCookInfos;
		/// <summary>
		/// Chef standing at this station. StartCooking, StopCooking and CheckAndPlayChefExpression
		/// drive its expressions, and SetSelectedItemToCook takes its entity multiplier as a
		/// percentage cut to cook time.
		/// </summary>
		protected SCCharacterObject mAssociatedChef;
		/// <summary>
		/// Line cook assigned from outside through SetAssociatedLineCook. StopCooking drops this
		/// reference whenever the station leaves the cooking state.
		/// </summary>
		protected SCCharacterObject mAssociatedLineCook;
		/// <summary>
		/// One entry per "cooked_recipe" output place. A value of 0 means the place is free; any
		/// other value is the recipe ID of the dish drawn there. Hide matches places by recipe ID,
		/// so when two places hold the same ID, the first one found is the one freed.
		/// </summary>
		protected List<uint> mRecipePlaceOccupied;
		/// <summary>
		/// Running total of items collected from this station. CollectRecipeFromSlot adds the full
		/// slot count, PostAchievements posts it, and the dish washer compares it with its capacity
		/// factor.
		/// </summary>
		protected uint mNumberOfRecipesCooked;
		/// <summary>
		/// Build time override in seconds. GetStationBuildTime uses it in place of the entity build
		/// time only when it is positive.
		/// </summary>
		protected int mConstructionTime;
        /// <summary>
        /// Delivery progress while the station is in object state Zero. Update moves it from None
        /// to Started to Delivered, and AddAnyCookingStationLocalNotification reads it to decide
        /// whether to schedule a delivery notice.
        /// </summary>
        protected SCApplianceDeliveryStates mApplianceDeliverState;
        /// <summary>
        /// Keeps Update from placing a second delivery box once one has been placed.
        /// </summary>
        protected bool mIsDeliveryBoxShown;
        /// <summary>
        /// When true, Update treats the station as cooking even with no active slot, the help icon
        /// is kept when a dish completes, and PlaySlotCookAnimation fills every slot whether or not
        /// a recipe is selected.
        /// </summary>
        protected bool mIsAlwaysCooking;
		/// <summary>
		/// Set when a slot completes. CheckAndSetHasRecipeToCollect recomputes it after each
		/// collection, so it is true only while some slot is still in the Complete state.
		/// </summary>
		protected bool mHasRecipeToCollect;
		#endregion

		#region Constructors

		/// <summary>
        /// Initializes a new instance of the <see cref="StarChef.SCCookingStationObject"/> class.
		/// </summary>
		public SCCookingStationObject(SCGameEntityTypes inEntityType, uint inEntityID, CRenderElement inRenderPartRef) :
            base(inEntityType, inEntityID, inRenderPartRef)
        {
            // All field setup lives in Initialize so ReInitialize can rerun it on a pooled object.
            Initialize();
		}

		#endregion
		#region Accessor methods
        /// <summary>
        /// Read-only outside the class. Only Update advances this value.
        /// </summary>
        public SCApplianceDeliveryStates ApplianceDeliverState
        {
            get { return mApplianceDeliverState; }
        }

		#endregion

		#region Private Methods
        /// <summary>
        /// Resets every field and rebuilds the slot list from the entity's slot definitions and the
        /// current user level. Any slot state held in memory is replaced with idle slots, so a
        /// caller that needs cooks restored must write them back into the slot list afterwards.
        /// </summary>
        private void Initialize()
        {
            mSlotCookInfos = new List<SCSlotCookInfo>();
            // Stations start under construction. The three subtypes handled below skip straight to
            // state Two.
            mObjectState = SCGameObjectStates.eSCGameObjectStateZero;
            mObjectDesignState = 0;
            mNeedsToUpdate = true; // To initially load the animations
            mApplianceDeliverState = SCApplianceDeliveryStates.eSCApplianceDeliveryNone;
            mIsDeliveryBoxShown = false;
            mHasRecipeToCollect = false;
            // Slot unlock levels are compared against this value, and for the garden subtype it is
            // adjusted first.
            uint lUserLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();

            // For the garden cooking sub type, unlock levels are compared against a level offset by the
            // garden restaurant's constructed level minus one. Example: user level 20 with
            // constructed level 3 gives 18. The subtraction is done in uint, so a constructed
            // level of 0 adds one to the user level.
            if (GetGameEntityRef().GetEntitySubType() == (uint)SCApplianceSubTypes.eSCApplianceGardenBBq)
            {
                int lConstructedrestaurantLevel = SCGameStateManager.Instance.GetGardenRestaurantContructedLevel() - 1;
                lUserLevel -= (uint)lConstructedrestaurantLevel;
            }
            
            // The explicit cast throws InvalidCastException if the entity behind this object is
            // not a SCUtilityItem, so this class must only wrap utility items.
            SCUtilityItem lItem = (SCUtilityItem)GetGameEntityRef();
            // Initialize slots
            for (int lCount = 0; lCount < SCUtilityItem.kCookingStationMaxSlot; lCount++)
            {
                // Create Cook info for each slot
                SCSlotCookInfo lSlotInfo = new SCSlotCookInfo();
                lSlotInfo.mSelectedRecipeID = 0;
                lSlotInfo.mSelectedCountToCook = 0;
                // Slot indices beyond the entity's slot info list get capacity 0 and stay locked.
                // CheckAndUnlockSlots skips those indices too, so they never unlock.
                if (lItem.GetSlotInfos().Count > 0 && lItem.GetSlotInfos().Count > lCount)
                {
                    // Get Number of slots for item from SCSlotInfo
                    // Initialize slot capacity and is unlocked based on Initial properties                    
                    SCSlotInfo lSlot = lItem.GetSlotInfos()[lCount];
                    lSlotInfo.mCurrentCapacity = lSlot.mInitialCapacity;
                    // Example: a slot with unlock level 10 is unlocked for a user at level 12 and
                    // locked for a user at level 9.
                    if (lSlot.mUnlockLevel <= lUserLevel)
                    {
                        lSlotInfo.mIsUnlocked = true;
                    }
                    else
                    {
                        lSlotInfo.mIsUnlocked = false;
                    }
                    // Slots unlocked at creation are not flagged as just unlocked; only
                    // CheckAndUnlockSlots sets that flag.
                    lSlotInfo.mIsJustUnlockedNow = false;
                }
                else 
                {
                    lSlotInfo.mCurrentCapacity = 0;
                    lSlotInfo.mIsUnlocked = false;
                    lSlotInfo.mIsJustUnlockedNow = false;
                }
                // A total cook time of 0 marks a slot with no timer, and Update skips every slot
                // whose total is 0.
                lSlotInfo.mCookStartTime = 0;
                lSlotInfo.mTotalCookTime = 0;
                lSlotInfo.mCookState = SCCookStates.eSCCookStateIdle;
                lSlotInfo.mCookStateNeedsUIUpdate = false;
                lSlotInfo.mIsUpdatedInAppliance = false;  
                mSlotCookInfos.Add(lSlotInfo);
            }


			// Sized to match the "cooked_recipe" output place list, with every place free. If the
			// entity has no such key, the list stays empty and no dish is ever drawn.
			mRecipePlaceOccupied = new List<uint>(); 
			//get placedata from tile map
			Dictionary<string, List<int>> lGraphicsPlaces = lItem.GetOutputPlaces();
            foreach(KeyValuePair<string, List<int>> pair in lGraphicsPlaces)
            {
				// Only the "cooked_recipe" entry describes dish places. Other keys in the output
				// dictionary are ignored here.
				if(pair.Key == "cooked_recipe")
				{
					List<int> lPlace = pair.Value;
					for(int i = 0; i < lPlace.Count; i ++)
					{
						mRecipePlaceOccupied.Add(0); //so none are occupied, next be "Recipe ID"
					}
				}
			}

            // These three subtypes begin in the ready state Two, so they never show the delivery
            // box or the unboxing step.
            if (lItem.GetEntitySubType() == (uint)SCApplianceSubTypes.eSCApplianceChoppingTable ||
                lItem.GetEntitySubType() == (uint)SCApplianceSubTypes.eSCApplianceDishWasher ||
                lItem.GetEntitySubType() == (uint)SCApplianceSubTypes.eSCApplianceGardenBBq)
            {
                mObjectState = SCGameObjectStates.eSCGameObjectStateTwo;
            }

            // The chef and line cook are dropped on reinitialization and must be set again through
            // their setters.
            mAssociatedChef = null;
            mAssociatedLineCook = null;
            mNumberOfRecipesCooked = 0;
            mConstructionTime = 0;
            mIsAlwaysCooking = false;
        }
        #endregion

		#region SCGameObject methods
        /// <summary>
        /// The base state is reset first, then this class's fields are rebuilt, including a fresh
        /// slot list.
        /// </summary>
        public override void ReInitialize ()
        {
            base.ReInitialize ();
            Initialize();
        }
		/// <summary>
        /// Release this instance.
		/// </summary>
		public override void Dispose ()
		{
            // This assumes the list holds SCUtilityItem.kCookingStationMaxSlot entries, which Initialize guarantees. Calling
            // Dispose twice would index an empty list.
            for (int lCount = 0; lCount < SCUtilityItem.kCookingStationMaxSlot; lCount++)
            {
                // Each entry is nulled before the list is cleared, so no other holder of this list
                // can still reach the old slot objects through it.
                mSlotCookInfos[lCount] = null;
            }
            mSlotCookInfos.Clear();
			// Only the reference is dropped. The chef object itself is not disposed here.
			if (mAssociatedChef != null) 
			{
                mAssociatedChef = null;
			}
			// Base disposal runs last, after this class has released its own lists.
			base.Dispose ();
		}

		#endregion
        #region COokingStationSpecificMethods
        /// <summary>
        /// Records the recipe and count for a slot. If the slot is Idle, it also stamps the start
        /// time and computes the total time through a chain of cuts: workshop bonus, parallel-cook
        /// reductions, chef multiplier, booster pack, then event reward. If the slot is not Idle,
        /// the recipe and count are overwritten but the timer keeps running. An index past the list
        /// is ignored, yet the 1023 refresh at the end still runs.
        /// </summary>
        public void SetSelectedItemToCook(int inSLotIndex, uint inItem, int inCount)
        {
            SCUtilityItem lApp = (SCUtilityItem)GetGameEntityRef();
            // Only the upper bound is checked. A negative index reaches the list indexer, which
            // throws ArgumentOutOfRangeException.
            if (inSLotIndex < mSlotCookInfos.Count)
            {
                mSlotCookInfos[inSLotIndex].mSelectedCountToCook = (uint)inCount;
                mSlotCookInfos[inSLotIndex].mSelectedRecipeID = inItem;
                SCGameEntity lRecipe = SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeRecipe, inItem);
                
                // Only an idle slot starts a new timer.
                if (mSlotCookInfos[inSLotIndex].mCookState == SCCookStates.eSCCookStateIdle)
                {
                    // This needs the entity to have a slot definition at this index, or the
                    // indexer throws.
                    SCSlotInfo lSlotInfo = lApp.GetSlotInfos()[inSLotIndex];

                    mSlotCookInfos[inSLotIndex].mCookStartTime = SCGameTimeManager.Instance().GetCurrentTime();
                    
                    if (lRecipe != null)
                    {
                        // Base time is the recipe build time multiplied by the count. Example:
                        // build time 60 with count 3 gives 180.
                        int lCookingTime = lRecipe.GetBuildTime() * inCount;

                        // The workshop bonus is a whole percent for this station's entity ID.
                        int lTimeReductionPer = (int)SCWorkshopManager.Instance().GetBonusPerForEntityWithId((int)lApp.GetEntityID());
                        // Example: 180 at 10% gives a cut of 18, leaving 162.
                        int lTimeReductionVal = Mathf.RoundToInt(lCookingTime * (lTimeReductionPer/100.0f));
                        // Any positive bonus removes at least one second. Example: 5 seconds at 5%
                        // rounds to 0, so the cut becomes 1 and the time becomes 4.
                        lTimeReductionVal = (lTimeReductionPer > 0 && lTimeReductionVal == 0) ? 1 : lTimeReductionVal;
                        lCookingTime -= lTimeReductionVal;

                        // If cooking parallel then reduce
                        if (inCount > 1)
                        {
                            // reduce time with first additional time
                            lCookingTime -= (int)(lCookingTime * (lSlotInfo.mCookTimeReduction/100.0f));
                        
                            // reduce time per p% of capacity beyond the first one
                            float lReductionFactor = lSlotInfo.mCookTimeReductionPercent / 100.0f;
                            // The exponent is the count above the slot's initial capacity.
                            // Example: 162 after the first cut, capacity 2, count 3 and a 10%
                            // factor gives 162 × 0.9 = 145.8. When the count is below capacity the
                            // exponent is negative, and the factor then raises the time.
                            float lOtherCapacity = inCount - lSlotInfo.mInitialCapacity;
                            // Rounds up, so 145.8 becomes 146.
                            lCookingTime = Mathf.CeilToInt(lCookingTime * Mathf.Pow (1 - lReductionFactor, lOtherCapacity));
                        }

                        // Cooking time reduce for chef
                        if (mAssociatedChef != null)
                        {
                            // The chef entity's multiplier is read as a percentage cut, and the
                            // (int) cast truncates. Example: 146 at 20% removes 29, leaving 117.
                            int lBonusTime = mAssociatedChef.GetGameEntityRef().GetMultiplier();
                            lCookingTime -= (int)(lCookingTime * (lBonusTime / 100.0f));
                        }

                        // Snapshot taken before the booster, so the event reward below is worked
                        // out from the same pre-booster figure rather than stacked on top of the
                        // booster result.
                        SCUserBoosterPackInfo lBoosterInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();
                        int lCookingTimeForBooster = lCookingTime;
                        if (lBoosterInfo.IsOfType((int)SCBoosterPackType.eSCBoosterPackTypeCookTime))
                        {
                            // The booster manager returns the new time, which replaces the current
                            // value outright.
                            lCookingTime = lBoosterInfo.GetReducedValue(lCookingTimeForBooster);
                        }

                        if (SCRevChefChallengeEventManager.Instance().IsEnabledRewardBoosterFasterCooking() == true)
                        {
                            // The reward amount is subtracted in seconds, computed from the
                            // pre-booster snapshot.
                            lCookingTime -= SCRevChefChallengeEventManager.Instance().GetRewardPercentValue(lCookingTimeForBooster);
                        }

                        // Stored unsigned. From now on Update treats this slot as timed, because
                        // its total is nonzero.
                        mSlotCookInfos[inSLotIndex].mTotalCookTime = (uint)lCookingTime;
    				    // Update promotes this state to HalfDone and then to Complete as time
    				    // passes.
    				    mSlotCookInfos[inSLotIndex].mCookState = SCCookStates.eSCCookStateStarted;
                        mSlotCookInfos[inSLotIndex].mCookStateNeedsUIUpdate = true;
                    }
                    else 
                    { // Bad Recipe
                        // An unknown recipe leaves the slot Idle with a zero total, so Update
                        // ignores it. The selected recipe ID and count stay set until something
                        // else resets them.
                        mSlotCookInfos[inSLotIndex].mTotalCookTime = 0;
                    }
                }
            }
            // Station entity 1023 rebuilds its per-slot visuals after every selection, whether or
            // not a timer started.
            if (lApp.GetEntityID() == 1023)
            {
                PlaySlotCookAnimation();
            }
        }

        /// <summary>
        /// Pushes the slot's start time back so the remaining time drops just below zero. Update
        /// then needs two ticks from Started: the first moves the slot to HalfDone because its
        /// percentage is negative, and the second completes it. From HalfDone a single tick
        /// completes it.
        /// </summary>
        public void SpeedupCookForSlot(int inSlotIndex)
        {
            List<SCSlotCookInfo> lSlotCookInfos = GetSlotCookInfos();
            // Indexes the live list directly, so an out-of-range index throws.
            SCSlotCookInfo lCookSlot = lSlotCookInfos[inSlotIndex];
            if (lCookSlot != null &&  lCookSlot.mIsUnlocked)
            {
                if (lCookSlot.mCookState != SCCookStates.eSCCookStateComplete || lCookSlot.mCookState!= SCCookStates.eSCCookStateIdle)
                {
                    double lCurrentTime = SCGameTimeManager.Instance().GetCurrentTime();
                    // Remaining time is the total minus the elapsed time, truncated to an int.
                    // Example: total 100 with 30 elapsed leaves 70.
                    int lRemainingTime = (int)(lCookSlot.mTotalCookTime - (lCurrentTime - lCookSlot.mCookStartTime));
                    if(lRemainingTime > 0)
                    {
                        // With 70 remaining, the start moves back 71 seconds, so the remaining
                        // time becomes -1 and is already past due.
                        lCookSlot.mCookStartTime -= (lRemainingTime + 1);
                    }
                }
            }
           
        }
        /// <summary>
        /// Per-tick driver. It positions the redesign control, advances delivery while under
        /// construction, steps every slot's cook state, shows finished dishes, and then starts or
        /// stops the cooking animation from the combined result. The dish washer additionally
        /// switches state by its collected count.
        /// </summary>
        public override void Update(float inVal)
        {
            SCUtilityItem lItem = (SCUtilityItem)GetGameEntityRef();
            SCGameObjectManager lGameObjManager = SCGameObjectManager.Instance;
            // In redesign mode the control is anchored at the top-centre of the station frame,
            // converted to a screen point.
            if(mObjectDesignState == 1)
            {
                CRect lFrame = GetRenderElementRef().GetFrame();
                CPoint lAnchorPos = lFrame.origin;
                lAnchorPos.x += lFrame.size.width / 2;
                CPoint lPos = lGameObjManager.GetTileMapScene().GetScreenPoint(lAnchorPos);
                SCUserInterfaceManager.Instance().SetRedesignControlPosition(lPos, SCRedesignControlPosition.eRedesignControlPositionUp);

            }
            // Read once, so every slot in this tick is judged against the same clock value.
            double lCurrentTime = SCGameTimeManager.Instance().GetCurrentTime();

            // Extreme condition for creating the delivery box
            // If the game is turned OFF because of other reasons
            if (mObjectState == SCGameObjectStates.eSCGameObjectStateZero && mObjectStateStartTime > 0)
            {
                // Remaining build time is start plus build time minus now. Example: start 1000,
                // build 300, now 1400 gives -100, which takes the delivered path.
                int lRemainingTime = (int)(mObjectStateStartTime + GetStationBuildTime() - lCurrentTime);

                if (lRemainingTime < 0)
                {
                    // If the build has already run out when first seen, the box is placed with
                    // true and marked Started. The next tick then hits the Started branch, so
                    // Delivered is reached one tick later.
                    if (mApplianceDeliverState == SCApplianceDeliveryStates.eSCApplianceDeliveryNone && mIsDeliveryBoxShown == false)
                    {
                        lGameObjManager.PlaceDeliveryBoxForObject(this, true);
                        mIsDeliveryBoxShown = true;
                        mApplianceDeliverState = SCApplianceDeliveryStates.eSCApplianceDeliveryStarted;
                    }
                    else if (mApplianceDeliverState == SCApplianceDeliveryStates.eSCApplianceDeliveryStarted)
                    {
                        // ShowApplianceIsDelivered sets the object state to One, so this whole
                        // block stops running from the next tick onward.
                        ShowApplianceIsDelivered();
                        mApplianceDeliverState = SCApplianceDeliveryStates.eSCApplianceDeliveryDelivered;
                    }
                }
                else
                {
                    // While the build is still running, the box is placed with false. When the
                    // time runs out on a later tick, the Started branch above finishes the
                    // delivery.
                    if (mApplianceDeliverState == SCApplianceDeliveryStates.eSCApplianceDeliveryNone && mIsDeliveryBoxShown == false)
                    {   
                        lGameObjManager.PlaceDeliveryBoxForObject(this, false);
                        mIsDeliveryBoxShown = true;
                        mApplianceDeliverState = SCApplianceDeliveryStates.eSCApplianceDeliveryStarted;
                    }
                }
            }

            // These flags gather results across all slots; the station animation and the collect
            // flag are decided once, after the loop.
            bool lIsCooking = false;
            bool lShouldShowRecipe = false;
            // Bounded by both the constant and the list count, so once Dispose has cleared the
            // list this loop does nothing.
            for (int lCount = 0; lCount < SCUtilityItem.kCookingStationMaxSlot && lCount < mSlotCookInfos.Count; lCount++)
            {
                // Get a Slot and its cook info
                SCSlotCookInfo lSlotInfo = mSlotCookInfos[lCount];

                // Idle, collected, and bad-recipe slots all have a zero total and are skipped.
                if (lSlotInfo != null && lSlotInfo.mTotalCookTime > 0)
                {
                    // Example: total 100, start 1000, now 1060 gives a remaining time of 40 and a
                    // percentage of 0.4.
                    int lRemainingTime = (int)(lSlotInfo.mTotalCookTime - (lCurrentTime - lSlotInfo.mCookStartTime));
                    float lCookTimePercent = (float)lRemainingTime / (float)lSlotInfo.mTotalCookTime;
                    // If the clock reads earlier than the start, the remaining time exceeds the
                    // total. Example: total 100, start 1000, now 950 gives 150, so the start is
                    // moved to 950.
                    if (lRemainingTime > 0 && lRemainingTime > lSlotInfo.mTotalCookTime)
                    {
                        // Set the start time to current time to avoid negative overflow on remaining time 
                        lSlotInfo.mCookStartTime = lCurrentTime;
                    }

                    // A Complete slot whose dish has not been drawn yet, such as one restored
                    // after reinitialization, is shown here. This check comes before the timer
                    // branches, so it runs whenever the flag is false.
                    if (lSlotInfo.mIsUpdatedInAppliance == false && lSlotInfo.mCookState == SCCookStates.eSCCookStateComplete)
                    {
                        // Do stuff after cook time is completed. i.e Show a cooked pizza in front of the cook station
                        lSlotInfo.mCookStateNeedsUIUpdate = true;
                        // When the "cooked_recipe" key exists, this sets mIsUpdatedInAppliance to
                        // true, so the branch runs once per completion.
                        ShowARecipeInAppliance(lSlotInfo);
                        lShouldShowRecipe = true; // Setting it to true so that we can change the states accordingly of appliance ( objectState )
                        // The helper icon is always cleared; the help icon is kept for
                        // always-cooking stations.
                        lGameObjManager.RemoveHelperIcon(mObjectID);
                        if (mIsAlwaysCooking == false)
                        {
                            lGameObjManager.RemoveHelpIcon(mObjectID);
                        }
                    }
                    else if(lRemainingTime < 0 && lSlotInfo.mCookState == SCCookStates.eSCCookStateHalfDone)
                    {
                        // Completion needs the HalfDone state, so a slot can never go from Started
                        // to Complete in a single tick.
                        lSlotInfo.mCookState = SCCookStates.eSCCookStateComplete;
                        lSlotInfo.mCookStateNeedsUIUpdate = true;

                        // Do stuff after cook time is completed. i.e Show a cooked pizza in front of the cook station
                        mHasRecipeToCollect = true;
                        ShowARecipeInAppliance(lSlotInfo);
                        // Tutorial callback, fired once per slot at the moment it completes.
                        SCTutorialManager.Instance().GetTutorialHandler().CookingCompletedCallback();

                        // Pending help requests for this object and slot are cleared only while
                        // the player views their own scene.
                        if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
                        {
                            // Removing any help request for slot cooking completion immediately
                            SCHelpRequest lHelpRequest = SCHelpRequestManager.Instance.GetHelpRequestFor(mObjectID, lCount, 0);
                            if (lHelpRequest != null)
                            {
                                SCHelpRequestManager.Instance.ClearAnyHelpRequestFor(mObjectID, lCount, 0);
                            }
                        }

                        lGameObjManager.RemoveHelperIcon(mObjectID);
                        if (mIsAlwaysCooking == false)
                        {
                            lGameObjManager.RemoveHelpIcon(mObjectID);
                        }
                        
                    }
                    else if (lCookTimePercent < 0.5 && lSlotInfo.mCookState == SCCookStates.eSCCookStateStarted)
                    {
                        // Example: total 100 with 49 remaining gives 0.49, which is below one
                        // half, so the slot becomes HalfDone.
                        lSlotInfo.mCookState = SCCookStates.eSCCookStateHalfDone;
                        lSlotInfo.mCookStateNeedsUIUpdate = true;
                    }

                    // A slot still counts as cooking in the tick it is promoted to HalfDone, but
                    // not in the tick it completes.
                    if (lSlotInfo.mCookState == SCCookStates.eSCCookStateHalfDone ||
                        lSlotInfo.mCookState == SCCookStates.eSCCookStateStarted)
                    {
                        lIsCooking = true;
                    }
                }
            }
            if (lShouldShowRecipe == true)
            {
                // Covers the redraw branch above; the completion branch has already set this flag
                // itself.
                mHasRecipeToCollect = true;
            }
            // Initialize sets this flag, so the first tick loads the initial animations.
            // StopCooking then acts only if the state is already Three.
            if (mNeedsToUpdate == true)
            {
                // after construction is completed 
                LoadInitalAnimations();
                mNeedsToUpdate = false;
                StopCooking();
            }

            // An always-cooking station animates even when no slot is timing.
            if (mIsAlwaysCooking == true && lIsCooking == false)
            {
                lIsCooking = true;
            }
            if (lIsCooking == true)
            {
                // StartCooking acts only from the ready state, so a station still in delivery or
                // unboxing never animates. The chef expression roll below still runs.
                if (mObjectState == SCGameObjectStates.eSCGameObjectStateTwo)
                {
                    StartCooking();
                }
                CheckAndPlayChefExpression();
            }
            else
            {
                // The dish washer sub type is never stopped here, so its animation keeps looping while
                // idle.
                if(lItem.GetEntitySubType() != (uint)SCApplianceSubTypes.eSCApplianceDishWasher)  // Always playing animation for dish washer
                {
					// Every other subtype is returned to the ready state once no slot is cooking.
					StopCooking();
				}
			}

            // The dish washer moves to state Three once its recipe count reaches the capacity factor,
            // and back to Two when the count falls below it.
            if (lItem.GetEntitySubType() == (uint)SCApplianceSubTypes.eSCApplianceDishWasher)
            {
                // Example: with a capacity factor of 5, collecting the fifth item moves the washer
                // to state Three with a looping animation. Stopping is skipped for this subtype
                // above, so it stays in Three until the count is set below the factor.
                if (mObjectState == SCGameObjectStates.eSCGameObjectStateTwo && mNumberOfRecipesCooked >= lItem.GetCapacityFactor())
                {
                    mObjectState = SCGameObjectStates.eSCGameObjectStateThree;
                    // Loops the running animation, the same clips GotoRunningState receives in
                    // PlayNormalCook.
                    GotoRunningState("loop", "loop", true);
                }
                else if (mObjectState == SCGameObjectStates.eSCGameObjectStateThree && mNumberOfRecipesCooked < lItem.GetCapacityFactor())
                {
                    mObjectState = SCGameObjectStates.eSCGameObjectStateTwo;
                }
            }
        }

		/// <summary>
		/// plays the special cook.
		/// </summary>
		/// <param name="inAssociatedChef">Chef Object</param>
		public void PlaySpecialCook(System.Object inAssociatedChef)
		{
			// The callback receives the chef as a plain object. The comparison below ignores a
			// callback from a chef that no longer belongs to this station.
			SCCharacterObject lAssociatedChef = (SCCharacterObject)inAssociatedChef;
      
			if (mAssociatedChef == lAssociatedChef) {
				// Plays "open" once, then clears the end selector so the callback does not fire
				// again.
				GotoRunningState("open", "open", false);
				mAssociatedChef.SetExpressionDidEndSelector(null);
			}
		}

		/// <summary>
		/// plays the normal cook.
		/// </summary>
		/// <param name="inAssociatedChef">Chef Object</param>
		public void PlayNormalCook(System.Object inAssociatedChef)
		{
			// Same guard as PlaySpecialCook, restoring the normal cooking loop after a chef
			// expression ends.
			SCCharacterObject lAssociatedChef = (SCCharacterObject)inAssociatedChef;
			if (mAssociatedChef == lAssociatedChef) {
				GotoRunningState("loop", "loop", false);
				// Clearing the selector makes this a one-shot return to the loop.
				mAssociatedChef.SetExpressionDidEndSelector(null);
			}
		}
		/// <summary>
		/// Order ballons can drop this to collect recipe
		/// </summary>
		public void CollectCookedRecipe()
        {
            // The tutorial is told about the tap before any slot is checked, even if nothing can
            // be collected.
            SCTutorialManager.Instance().GetTutorialHandler().TappedToCollectRecipeCallback();
            // Slots are scanned in index order, and at most one Complete slot is handled per call,
            // because both outcomes below break out of the loop.
            for (int lCount = 0; lCount < SCUtilityItem.kCookingStationMaxSlot; lCount++)
            {
                SCSlotCookInfo lSlotInfo = mSlotCookInfos[lCount];
                int lMaxAvailableCount = (int)lSlotInfo.mSelectedCountToCook;
                // Slots with a count of 0 are skipped even if their state is Complete.
                if (lMaxAvailableCount > 0 && lSlotInfo.mCookState == SCCookStates.eSCCookStateComplete)
                {
                    // Example: 48 items stored, a maximum of 50, and a slot of 3 gives 51, so the
                    // storage-full dialog is shown instead of collecting.
                    if (CanAddRecipeToStore(lMaxAvailableCount))
                    {
                        // Hide the recipe that is ready to collect in front of the appliance
                        HideARecipeInAppliance(lSlotInfo);

                        // Collect the the recipte inform it to recipe and other necessary classes
                        CollectRecipeFromSlot(lSlotInfo, true);
                    }
                    else
                    {
                        // The slot stays Complete and its dish stays drawn, so it can be collected
                        // once space is freed.
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStorageFullDialog(1/* Store All */);
                        break;
                    }
                    // Exit the loop if we have processed the slot with a cooked status
                    break;
                }
            }

            // Recomputes the collect flag from all slots, and for station 1023 also redraws the
            // slot visuals.
            CheckAndSetHasRecipeToCollect();
		}

        /// <summary>
        /// Collects the given slot without checking its cook state, and passes false so the
        /// collection UI opens at the origin instead of the touch point.
        /// </summary>
        public void CollectRecipeWithSlotInfo(SCSlotCookInfo inSlotInfo)
        {
            if (CanAddRecipeToStore((int)inSlotInfo.mSelectedCountToCook))
            {
                HideARecipeInAppliance(inSlotInfo);
                CollectRecipeFromSlot(inSlotInfo, false);
            }
            else
            {
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStorageFullDialog(1/* Store All */);
            }

            CheckAndSetHasRecipeToCollect();
        }

        
        /// <summary>
        /// Example: with mConstructionTime 0, the entity build time is used; with 120, the result
        /// is 120.
        /// </summary>
        private int GetStationBuildTime()
        {
            int lBuildTime = GetGameEntityRef().GetBuildTime();
            if (mConstructionTime > 0)
            {
                lBuildTime = mConstructionTime;
            }
            return lBuildTime;
        }

		#region SC_Achievements

		/// <summary>
		/// Posts achievement progress in two parts. The first switch, keyed by station entity ID,
		/// posts the station's running total minus each tier's stored value. Example: total 25 with
		/// a stored value of 20 posts 5. The second switch, keyed by recipe ID, posts the slot
		/// count. CollectRecipeFromSlot has already added the slot count to the total before
		/// calling this.
		/// </summary>
		protected void PostAchievements(SCSlotCookInfo inSlotInfo)
		{		
			SCGameEntity lEntity = GetGameEntityRef();

			SCUserAchievementInfo lAchievementInfo = null;
            // Stations not listed post nothing from this switch.
            switch(lEntity.GetEntityID())
            {
                //For any tortilla, including blue corn
                case 1006:
                    // Each tier's stored info is read and its value dereferenced, so every listed
                    // achievement id needs an info record.
                    lAchievementInfo = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId( SCGameCenterHeader.kGCVivaLaTortilla_I );
                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier( SCGameCenterHeader.kGCVivaLaTortilla_I, (long)GetNumberOfRecipesCooked() - lAchievementInfo.GetValue(), true );
                    lAchievementInfo = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId( SCGameCenterHeader.kGCVivaLaTortilla_II);
                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier( SCGameCenterHeader.kGCVivaLaTortilla_II, (long)GetNumberOfRecipesCooked() - lAchievementInfo.GetValue(), true );
                    lAchievementInfo = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId( SCGameCenterHeader.kGCVivaLaTortilla_III);
                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier( SCGameCenterHeader.kGCVivaLaTortilla_III, (long)GetNumberOfRecipesCooked() - lAchievementInfo.GetValue(), true );

                    break;
                //For any "Slice" from slicer
                case 1008:
                    lAchievementInfo = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId( SCGameCenterHeader.kGCChopChop_I );
                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier( SCGameCenterHeader.kGCChopChop_I, (long)GetNumberOfRecipesCooked() - lAchievementInfo.GetValue(), true );
                    lAchievementInfo = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId( SCGameCenterHeader.kGCChopChop_II);
                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier( SCGameCenterHeader.kGCChopChop_II, (long)GetNumberOfRecipesCooked() - lAchievementInfo.GetValue(), true );
                    lAchievementInfo = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId( SCGameCenterHeader.kGCChopChop_III);
                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier( SCGameCenterHeader.kGCChopChop_III, (long)GetNumberOfRecipesCooked() - lAchievementInfo.GetValue(), true );

                    break;
                //For any "Puree" from blender
                case 1010:
                    lAchievementInfo = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId( SCGameCenterHeader.kGCBlenderGuru_I );
                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier( SCGameCenterHeader.kGCBlenderGuru_I, (long)GetNumberOfRecipesCooked() - lAchievementInfo.GetValue(), true );
                    lAchievementInfo = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId( SCGameCenterHeader.kGCBlenderGuru_II);
                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier( SCGameCenterHeader.kGCBlenderGuru_II, (long)GetNumberOfRecipesCooked() - lAchievementInfo.GetValue(), true );
                    lAchievementInfo = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId( SCGameCenterHeader.kGCBlenderGuru_III);
                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier( SCGameCenterHeader.kGCBlenderGuru_III, (long)GetNumberOfRecipesCooked() - lAchievementInfo.GetValue(), true );
                    break;

                //Any sauce from Mix
                case 1011:
                    lAchievementInfo = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId( SCGameCenterHeader.kGCGodOfFlavors_I );
                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier( SCGameCenterHeader.kGCGodOfFlavors_I, (long)GetNumberOfRecipesCooked() - lAchievementInfo.GetValue(), true );
                    lAchievementInfo = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId( SCGameCenterHeader.kGCGodOfFlavors_II);
                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier( SCGameCenterHeader.kGCGodOfFlavors_II, (long)GetNumberOfRecipesCooked() - lAchievementInfo.GetValue(), true );
                    lAchievementInfo = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId( SCGameCenterHeader.kGCGodOfFlavors_III);
                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier( SCGameCenterHeader.kGCGodOfFlavors_III, (long)GetNumberOfRecipesCooked() - lAchievementInfo.GetValue(), true );
                    break;
                //Any Boiled item from Stock pot
                case 1012:
                    lAchievementInfo = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId( SCGameCenterHeader.kGCMasterSaucier_I );
                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier( SCGameCenterHeader.kGCMasterSaucier_I, (long)GetNumberOfRecipesCooked() - lAchievementInfo.GetValue(), true );
                    lAchievementInfo = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId( SCGameCenterHeader.kGCMasterSaucier_II);
                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier( SCGameCenterHeader.kGCMasterSaucier_II, (long)GetNumberOfRecipesCooked() - lAchievementInfo.GetValue(), true );
                    lAchievementInfo = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId( SCGameCenterHeader.kGCMasterSaucier_III);
                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier( SCGameCenterHeader.kGCMasterSaucier_III, (long)GetNumberOfRecipesCooked() - lAchievementInfo.GetValue(), true );
                    break;

                //For any Noodle or Pasta Dough from Pasta Maker
                case 1014:
                    lAchievementInfo = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId(SCGameCenterHeader.kGCPastaNoodleMaestro_I);
                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCPastaNoodleMaestro_I, (long)GetNumberOfRecipesCooked() - lAchievementInfo.GetValue(), true);
                    lAchievementInfo = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId(SCGameCenterHeader.kGCPastaNoodleMaestro_II);
                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCPastaNoodleMaestro_II, (long)GetNumberOfRecipesCooked() - lAchievementInfo.GetValue(), true);
                    lAchievementInfo = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId(SCGameCenterHeader.kGCPastaNoodleMaestro_III);
                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCPastaNoodleMaestro_III, (long)GetNumberOfRecipesCooked() - lAchievementInfo.GetValue(), true);
                    break;

                //Any BBQ from Grill
                case 1021:
                    lAchievementInfo = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId( SCGameCenterHeader.kGCBBQGalore_I );
                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier( SCGameCenterHeader.kGCBBQGalore_I, (long)GetNumberOfRecipesCooked() - lAchievementInfo.GetValue(), true );
                    lAchievementInfo = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId( SCGameCenterHeader.kGCBBQGalore_II);
                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier( SCGameCenterHeader.kGCBBQGalore_II, (long)GetNumberOfRecipesCooked() - lAchievementInfo.GetValue(), true );
                    lAchievementInfo = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId( SCGameCenterHeader.kGCBBQGalore_III);
                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier( SCGameCenterHeader.kGCBBQGalore_III, (long)GetNumberOfRecipesCooked() - lAchievementInfo.GetValue(), true );
                    break;
                //Any dumpling item from Stock pot
                case 1023:
                    lAchievementInfo = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId( SCGameCenterHeader.kGCMakeSomeDimSum_I );
                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier( SCGameCenterHeader.kGCMakeSomeDimSum_I, (long)GetNumberOfRecipesCooked() - lAchievementInfo.GetValue(), true );
                    lAchievementInfo = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId( SCGameCenterHeader.kGCMakeSomeDimSum_II);
                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier( SCGameCenterHeader.kGCMakeSomeDimSum_II, (long)GetNumberOfRecipesCooked() - lAchievementInfo.GetValue(), true );
                    lAchievementInfo = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId( SCGameCenterHeader.kGCMakeSomeDimSum_III);
                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier( SCGameCenterHeader.kGCMakeSomeDimSum_III, (long)GetNumberOfRecipesCooked() - lAchievementInfo.GetValue(), true );
                    break;
                default:
                    break;
            }

			// The recipe switch is skipped for a null slot; the station switch above still runs.
			if (inSlotInfo != null)
			{
				switch(inSlotInfo.mSelectedRecipeID)
				{
					// French Classique
                case 7040:          // Crème Brûlée
                    // This recipe feeds two achievement groups, three tiers each, and every post
                    // uses the slot count.
                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCFrenchClassique_I, (long)inSlotInfo.mSelectedCountToCook, true);
                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCFrenchClassique_II, (long)inSlotInfo.mSelectedCountToCook, true);
                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCFrenchClassique_III, (long)inSlotInfo.mSelectedCountToCook, true);

                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCExquisiteDesserts_I, (long)inSlotInfo.mSelectedCountToCook, true);
                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCExquisiteDesserts_II, (long)inSlotInfo.mSelectedCountToCook, true);
                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCExquisiteDesserts_III, (long)inSlotInfo.mSelectedCountToCook, true);
                    break;
                // Grouped case labels share one block, and each label adds the count to all three
                // tiers of its group.
                case 7027:          // Om Nom Nomelet
                case 7034:          // La Madelaine
                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCFrenchClassique_I, (long)inSlotInfo.mSelectedCountToCook, true);
                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCFrenchClassique_II, (long)inSlotInfo.mSelectedCountToCook, true);
                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCFrenchClassique_III, (long)inSlotInfo.mSelectedCountToCook, true);
                    break;
					// Grilling Essentials
					case 7019:			//Teriyaki Chicken
					case 7020:			//Teriyaki Beef
					case 7026:			//Chicken Satay
					case 7006:			//Beef and Bok Choy Kebabs
						// The three tiers get the same count; the tracker is given each tier
						// separately.
						SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCGrillingAndBBQ_I, (long)inSlotInfo.mSelectedCountToCook, true);
						SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCGrillingAndBBQ_II, (long)inSlotInfo.mSelectedCountToCook, true);
						SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCGrillingAndBBQ_III, (long)inSlotInfo.mSelectedCountToCook, true);
						break;
					// Cucina Italia
					case 7013:			//Sicilian Calzone
					case 7023:			//Chicken Parmesan
					case 7024:			//Beef Parmesan
					case 7025:			//Parmesan and Rosemary Pesto
					case 7059:			//Pork Carnitas
					case 7061:			//Carnitas
					case 7009:			//Roma Crumpets
						SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCCucinaItalia_I, (long)inSlotInfo.mSelectedCountToCook, true);
						SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCCucinaItalia_II, (long)inSlotInfo.mSelectedCountToCook, true);
						SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCCucinaItalia_III, (long)inSlotInfo.mSelectedCountToCook, true);
						break;
					// Asian Delight
					case 7015:			//Chicken Gyoza
					case 7016:			//Beef Gyoza
					case 7017:			//Pork Gyoza
					case 7041:			//Chilli Oil Dumplings
					case 7042:			//Black Bean Shrimp Dumplings
					case 7043:			//Spinach & Tofu Dumplings
					case 7063:			//Pork Gyoza (Prawn Stuffing)
						SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCAsianDelight_I, (long)inSlotInfo.mSelectedCountToCook, true);
						SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCAsianDelight_II, (long)inSlotInfo.mSelectedCountToCook, true);
						SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCAsianDelight_III, (long)inSlotInfo.mSelectedCountToCook, true);
						break;
					// Exquisit Desserts
					case 7038:			//Fig Leaf Sorbet
					case 7039:			//Strawberry Sorbet
                        SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCExquisiteDesserts_I, (long)inSlotInfo.mSelectedCountToCook, true);
                        SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCExquisiteDesserts_II, (long)inSlotInfo.mSelectedCountToCook, true);
                        SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCExquisiteDesserts_III, (long)inSlotInfo.mSelectedCountToCook, true);
						break;
					// Truly Mexican
					case 7045:			//Pork and Bean Black Bean Tacos
					case 7047:			//Quesadilla
					case 7055:			//Beef Burritos
					case 7056:			//Taco Linguini
					case 7064:			//Catfish and Japapeno Tacos
					case 7092:			//Paprika and Chilli Beef Tacos
					case 7093:			//Seafood Chilli Tacos
					case 7119:			//Taco Plate
					case 7190:			//Breakfast Burrito
						SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCTrulyMexican_I, (long)inSlotInfo.mSelectedCountToCook, true);
						SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCTrulyMexican_II, (long)inSlotInfo.mSelectedCountToCook, true);
						SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCTrulyMexican_III, (long)inSlotInfo.mSelectedCountToCook, true);
						break;
					// Art of Deep Frying
					case 7050:			//French Fries
					case 7051:			//Onion Ring
					case 7052:			//Half Ring Half Fries
					case 7054:			//Prawn Doughnuts
						SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCArtOfDeepFrying_I, (long)inSlotInfo.mSelectedCountToCook, true);
						SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCArtOfDeepFrying_II, (long)inSlotInfo.mSelectedCountToCook, true);
						SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCArtOfDeepFrying_III, (long)inSlotInfo.mSelectedCountToCook, true);
						break;



					// Middle East Platters
					case 7057:			//Beef Dumplings in Pumpkin Sauce
					case 7060:			//Lamb and Feta Falafel
					case 7062:			//Mince Quenelles
						SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCMiddleEastPlatters_I, (long)inSlotInfo.mSelectedCountToCook, true);
						SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCMiddleEastPlatters_II, (long)inSlotInfo.mSelectedCountToCook, true);
						SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCMiddleEastPlatters_III, (long)inSlotInfo.mSelectedCountToCook, true);
						break;

					default:
						break;
				}
			}
		}

		#endregion


		/// <summary>
		/// Collects all complete recipe in the cooking slot and places a delivery box in front of appliance
		/// </summary>
		protected void CollectRecipeFromSlot(SCSlotCookInfo inSlotInfo, bool inShouldSendTouchPosition)
        {
            // Order matters: show the collection UI, record the cooked recipe, raise the station
            // total, handle first-time discovery, post achievements, then reset the slot.
            // PostAchievements reads the slot's recipe and count, so the reset has to come last.
            SCUserInterfaceScene lUserInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
            SCTileMapScene lGameSceneRef = SCUserInterfaceManager.Instance().GetGameScene();

            // Recipe ID 0 skips the UI and the recording, but the station total below still grows
            // by the slot count.
            if (inSlotInfo.mSelectedRecipeID > 0)
            {
                SCGameEntity lEntity = SCGameEntityManager.Instance.GetGameEntity(inSlotInfo.mSelectedRecipeID);
                if (lEntity != null)
                {
                    // One activity event is tracked per collection with a known recipe.
                    SegTar.STEAutoSingletonManager<SegTar.GameLearningDataManager>.Instance.TrackGameActivity(SegTar.eGameActivityType.eCoreLoop);

                    if (inShouldSendTouchPosition == true)
                    {
                        // The screen touch point is converted to UI coordinates, so the collection
                        // UI starts where the player tapped.
                        CPoint lTouchPoint = SCUserInterfaceManager.Instance().GetUIPoint(CEventManager.Instance().GetTouchPoint());
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStorageCollectionUI(lEntity, lTouchPoint, (int)inSlotInfo.mSelectedCountToCook, null);
                    }
                    else
                    {
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStorageCollectionUI(lEntity, Vector3.zero, (int)inSlotInfo.mSelectedCountToCook, false, null);
                    }

                    // Partial products go to their own cooked-once list and are excluded from the
                    // discovery flow below.
                    if (lEntity.GetEntitySubType() == (int)SCRecipeSubTypes.eSCRecipeTypePartialProduct)
                    {
                        SCGameStateManager.Instance.AddToCookedOnceSubRecipes(inSlotInfo.mSelectedRecipeID);
                    }
                }
                if (inSlotInfo.mSelectedRecipeID > 0)
                {
                    // The cooked recipe is recorded even when the entity lookup above returned
                    // null.
                    SCGameStateManager.Instance.AddCookedRecipe(inSlotInfo.mSelectedRecipeID, (int)inSlotInfo.mSelectedCountToCook);
                }
            }

            // The station total grows by the full slot count. The dish washer compares this total with
            // its capacity factor.
            mNumberOfRecipesCooked += inSlotInfo.mSelectedCountToCook;

            // The discovery flow applies only to whole recipes that resolve to an entity.
            SCGameEntity lRecipe = SCGameEntityManager.Instance.GetGameEntity(inSlotInfo.mSelectedRecipeID);
            if (lRecipe != null && lRecipe.GetEntitySubType() != (int)SCRecipeSubTypes.eSCRecipeTypePartialProduct)
            {
                List<int> lCookedOnceRecipes = SCGameStateManager.Instance.GetCookedOnceRecipes();
                // Runs only the first time this recipe is ever collected, because it is added to
                // the cooked-once list right below.
                if (lCookedOnceRecipes.Contains((int)inSlotInfo.mSelectedRecipeID) == false)
                {
                    // Star up level upgrade goal update
                    SCGameStateManager.Instance.AddToCookedOnceRecipes(inSlotInfo.mSelectedRecipeID);
                    // Under config type 3, recipe 7021 also triggers the star-up goal update;
                    // under other configs only 7001 and 7019 do.
                    if (SCGameConfigManager.Instance().GetConfigId() == (int)SCGameConfigType.eSCGameConfigType3)
                    {
                        // Star up level upgrade goal update
                        if (inSlotInfo.mSelectedRecipeID == 7001 || inSlotInfo.mSelectedRecipeID == 7019 || inSlotInfo.mSelectedRecipeID == 7021)
                        {
                            SCUserDetailsManager.Instance.UpdatedStarUpGoals();
                        }
                    }
                    else if (inSlotInfo.mSelectedRecipeID == 7001 || inSlotInfo.mSelectedRecipeID == 7019)
                    {
                        // Star up level upgrade goal update
                        SCUserDetailsManager.Instance.UpdatedStarUpGoals();
                    }
                    
                    // Open orders are refreshed with the newly discovered recipe.
                    SCOrderManager.Instance.UpdateOrdersWithNew((int)inSlotInfo.mSelectedRecipeID);
                    // For recipe 7001, a visible recipe cook scene is refreshed by simulating its
                    // cook button.
                    if (inSlotInfo.mSelectedRecipeID == 7001 && lUserInterfaceScene != null)
                    {
                        // Star chow needs to update its UI. As we discovered the recipe for the first time
                        RecipeCookScene lStarChousCookScene = SceneHandler.Instance().GetDialogScene<RecipeCookScene>( SceneHandler.SceneType.RecipeCookScene );
                        if(lStarChousCookScene != null && lStarChousCookScene.gameObject.IsVisible())
                        {
                            lStarChousCookScene.HandleButtonAction((int)RecipeCookSceneButtonTags.eSCRecipeCookButton);
                        }
                    }
                    
                    // The new-recipe dialog and the sound play only on this first discovery.
                    lUserInterfaceScene.ShowNewRecipeCookedDialogUI(inSlotInfo.mSelectedRecipeID);
                    SCAudioManager.SC_PLAY_SFX("smooth_flourish_02_48k");
                }
            }


			// Must run before the reset below, because it reads the slot's recipe ID and count.
			PostAchievements(inSlotInfo);

			
            // Resetting Slot Cook Info
            inSlotInfo.mCookStartTime = 0;
            // A zero total makes Update skip this slot. Clearing mIsUpdatedInAppliance lets the
            // next completion draw its dish again.
            inSlotInfo.mTotalCookTime = 0;
            inSlotInfo.mSelectedCountToCook = 0;
            inSlotInfo.mSelectedRecipeID = 0;
			inSlotInfo.mCookState = SCCookStates.eSCCookStateIdle;
            inSlotInfo.mCookStateNeedsUIUpdate = true;
            inSlotInfo.mIsUpdatedInAppliance = false;
			// Update Orders
			OrderViewScene lOrderView = SceneHandler.Instance().GetDialogScene<OrderViewScene>( SceneHandler.SceneType.OrderViewScene);
			// The order list is refreshed only when its scene exists and is visible.
			if(lOrderView != null && lOrderView.gameObject.IsVisible())
			{
				lOrderView.UpdateOrders();
			}
			
            // Update Order Wheel if visible
            lGameSceneRef.UpdateOrderWheelOnTerrain();
        }

        /// <summary>
        /// Shows a rendered version of the cooking result and places it in the output pane
        /// </summary>
        /// <param name="inSlotInfo">Slot info for cooking</param>
		protected void ShowARecipeInAppliance(SCSlotCookInfo inSlotInfo)
		{
			// Draws a finished dish at the first free output place. The dish is built on a new
			// GameObject placed at the Spine slot "recipe_location_NN" (place index 0 maps to
			// recipe_location_01), and the place is then marked with the slot's recipe ID.
			SCUtilityItem lApp = (SCUtilityItem)GetGameEntityRef();
			CRenderElement lRenderRef = GetRenderElementRef();

			//get placedata from tile map
			Dictionary<string, List<int>> lGraphicsPlaces = lApp.GetOutputPlaces();
            foreach(KeyValuePair<string, List<int>> pair in lGraphicsPlaces)
            {
				if(pair.Key == "cooked_recipe")
				{
					List<int> lPlace = pair.Value;
					int i =0;
					// Finds the first free place. If every place is taken, i ends up equal to the
					// count and nothing is drawn.
					for(; i < lPlace.Count; i ++)
					{
						if(mRecipePlaceOccupied[i] == 0)
						{
							break; //find empty place to place
						}
					}
					// With no free place the dish is not drawn, but the slot is still flagged as
					// shown below, so Update does not retry every tick.
					if(lPlace.Count > 0 && i < lPlace.Count)
					{
                        CRenderElement lEleToPlaceRecipe = null;
                        // The item-tagged child is used when present; otherwise the station's root
                        // element holds the Spine object.
                        if((lEleToPlaceRecipe = GetRenderElementRef().ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG)) == null) 
                        {
                            lEleToPlaceRecipe = GetRenderElementRef();
                        }
                        // The Spine skeleton is expected at child 0's first child, so fewer than
                        // two children means the dish is not drawn.
                        if(lEleToPlaceRecipe.mParGameObject.transform.childCount > 1)
                        {
                            GameObject lSpineObject = lEleToPlaceRecipe.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
                            SkeletonAnimation lSkeleton = lSpineObject.GetComponent<SkeletonAnimation>();
                            // Example: i = 0 formats to "recipe_location_01", and i = 9 to
                            // "recipe_location_10".
                            Slot lSpineSlot = lSkeleton.skeleton.FindSlot(string.Format("recipe_location_{0:D2}", i + 1));
                            // If the first skeleton lacks the slot, the skeleton under child 2 is
                            // tried.
                            if(lSpineSlot == null && lEleToPlaceRecipe.mParGameObject.transform.childCount > 2)
                            {
                                lSpineObject = lEleToPlaceRecipe.mParGameObject.transform.GetChild(2).GetChild(0).gameObject;
                                lSkeleton = lSpineObject.GetComponent<SkeletonAnimation>();
                                lSpineSlot = lSkeleton.skeleton.FindSlot(string.Format("recipe_location_{0:D2}", i + 1));
                            }
                            if(lSpineSlot != null)
                            {
                                // A dish left from an earlier draw is removed first.
                                // SetActive(false) hides it at once, because Destroy only takes
                                // effect at the end of the frame.
                                Transform slotObject = lSpineObject.transform.Find(string.Format("recipe_location_{0:D2}", i + 1));
                                if (slotObject != null)
                                {
                                    slotObject.gameObject.SetActive(false);
                                    GameObject.Destroy(slotObject.gameObject);
                                }
                                RegionAttachment lRegionAttachment = lSpineSlot.Attachment as RegionAttachment;
                                if (null != lRegionAttachment) {

                                    // The new object takes the Spine slot's name, which is the
                                    // same formatted name that Find and HideARecipeInAppliance
                                    // look up.
                                    GameObject lChildGObj = new GameObject(lSpineSlot.Data.Name);
                                    lChildGObj.transform.parent = lSpineObject.transform;
                                    // Positioned at the region attachment's offset. The small
                                    // negative z sets its depth relative to the station sprite.
                                    lChildGObj.GetComponent<Transform>().localPosition = new Vector3(lRegionAttachment.X, lRegionAttachment.Y, -0.035f);
                                    // Flips the y axis for everything drawn under this object.
                                    lChildGObj.transform.localScale = new Vector3(1, -1, 1);

                                    // The dish is drawn in a 35 × 28 frame.
                                    CRect lRecipeSize = CGeometry.CRectMake(0, 0, 35, 28);
                                    CRenderElement lRecipeParent = SCUnityAnimationController.Instance().GetClonedRenderElement();
                                    CRenderElement lRecipeDish = SCUnityAnimationController.Instance().GetClonedRenderElement();


                                    // The parent copies the placement element's sorting layer; the
                                    // dish below copies the station root's layer.
                                    lRecipeParent.m_ZorderLevel = 5;
                                    lRecipeParent.SetFrame(lRecipeSize);
                                    lRecipeParent.SortingLayer = lEleToPlaceRecipe.SortingLayer;
                                    lRecipeParent.transform.SetParent(lChildGObj.transform, true);
                                    
                                    lRecipeDish.SetFrame(lRecipeSize);
                                    lRecipeParent.AddChild(lRecipeDish);


                                    lRecipeDish.SortingLayer = lRenderRef.SortingLayer;
                                    lRecipeDish.SetColor(SCDefaults.SC_CLEAR_COLOR);
                                    // The anchor is at half the width and 1.8 times the height:
                                    // 17.5 and 50.4 for this frame.
                                    lRecipeDish.SetAnchorPoint(CGeometry.CPointMake(lRecipeSize.size.width*0.5f, lRecipeSize.size.height*1.8f));
                                    lRecipeDish.SetZOrder(1);

                                    // Loading the animations
                                    SCSchemaManager.Instance.LoadSpineAnimationForElement(lRecipeDish, SCGameObjectManager.Instance.GetTileMapScene().renderScene, 
                                            "appliances/recipe_complete_anim", "", true, 0);
                                  
                                    // The completion loop starts at a random point in its
                                    // duration, so dishes drawn together do not animate in step.
                                    if (lRecipeDish.transform.childCount > 1)
                                    {
                                        GameObject lRecipeAnimObject = lRecipeDish.transform.GetChild(0).GetChild(0).gameObject;
                                        SkeletonAnimation lSpineRecipeAnim = lRecipeAnimObject.GetComponent<SkeletonAnimation>();
                                        Spine.Animation lRecipeCookAnim = lSpineRecipeAnim.Skeleton.Data.FindAnimation("loop");
                                        if (lRecipeCookAnim != null)
                                        {
                                            lSpineRecipeAnim.state.Update(UnityEngine.Random.Range(0, lRecipeCookAnim.Duration));
                                        }
                                    }

                                    // The dish element is released once its animation is loaded,
                                    // while the recipe parent keeps it as a child.
                                    lRecipeDish.Release();

                                    // The recipe graphic is filled on the parent in the Complete
                                    // state.
                                    SCGameObjectManager.Instance.FillRecipeForElement(lRecipeParent, (int)inSlotInfo.mSelectedRecipeID, SCCookStates.eSCCookStateComplete, true);
                                   
                                    lRecipeParent.SetColor(SCDefaults.SC_CLEAR_COLOR);

                                }
                            }
                        }
						// The place is marked as taken even when no Spine slot or attachment was
						// found.
						mRecipePlaceOccupied[i] = inSlotInfo.mSelectedRecipeID; //The recipe ID occupied this place
					}

                    // Set whenever the "cooked_recipe" key exists, whether or not a dish was
                    // drawn.
                    inSlotInfo.mIsUpdatedInAppliance = true;
				}
			}
		}

        /// <summary>
        /// Hides the collected recipe from the cooking station based on the slotInfo
        /// </summary>
        /// <param name="inSlotInfo">Slot info that needs to be collected</param>
        protected void HideARecipeInAppliance(SCSlotCookInfo inSlotInfo)
        {
            // Removes the drawn dish for a slot by finding the first place that holds its recipe
            // ID. Two slots with the same recipe share that ID, so the first matching place is
            // freed, whichever slot drew it.
            SCUtilityItem lApp = (SCUtilityItem)GetGameEntityRef();

            //get placedata from tile map
            Dictionary<string, List<int>> lGraphicsPlaces = lApp.GetOutputPlaces();
            foreach (KeyValuePair<string, List<int>> pair in lGraphicsPlaces)
            {
                if (pair.Key == "cooked_recipe")
                {
                    List<int> lPlace = pair.Value;
                    int i = 0;
                    for (; i < lPlace.Count; i++)
                    {
                        // Recipe ID 0 matches a free place, so an empty slot frees nothing that is
                        // drawn.
                        if (mRecipePlaceOccupied[i] == inSlotInfo.mSelectedRecipeID)
                        {
                            break; //find place holding this recipe
                        }
                    }
                    if (lPlace.Count > 0 && i < lPlace.Count)
                    {
                        CRenderElement lEleToPlaceRecipe = null;
                        if ((lEleToPlaceRecipe = GetRenderElementRef().ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG)) == null)
                        {
                            lEleToPlaceRecipe = GetRenderElementRef();
                        }
                        if (lEleToPlaceRecipe.mParGameObject.transform.childCount > 1)
                        {
                            GameObject lSpineObject = lEleToPlaceRecipe.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
                            // Looks first under child 0's skeleton and only falls back to child 2
                            // when no object is found there, the same order ShowARecipeInAppliance
                            // uses.
                            Transform slotObject = lSpineObject.transform.Find(string.Format("recipe_location_{0:D2}", i + 1));
                            if (slotObject != null)
                            {
                                slotObject.gameObject.SetActive(false);
                                GameObject.Destroy(slotObject.gameObject);
                            }
                            else if (lEleToPlaceRecipe.mParGameObject.transform.childCount > 2)
                            {
                                lSpineObject = lEleToPlaceRecipe.mParGameObject.transform.GetChild(2).GetChild(0).gameObject;
                                slotObject = lSpineObject.transform.Find(string.Format("recipe_location_{0:D2}", i + 1));
                                if (slotObject != null)
                                {
                                    slotObject.gameObject.SetActive(false);
                                    GameObject.Destroy(slotObject.gameObject);
                                }
                            }
                        }
                        // The place is freed even when no GameObject was found to destroy.
                        mRecipePlaceOccupied[i] = 0; //So none are occupied
                    }

                    // Cleared so this slot's next completion draws a new dish.
                    inSlotInfo.mIsUpdatedInAppliance = false;
                }
            }
        }
        #endregion

        #region Visual Methods
        /// <summary>
		/// Starts the cooking.
		/// </summary>
		public void StartCooking()
		{
            // Acts only from the ready state, so repeated calls while already cooking do nothing.
            if (mObjectState == SCGameObjectStates.eSCGameObjectStateTwo )
            {
                SCUtilityItem lApp = (SCUtilityItem)GetGameEntityRef();
                // Starts the loop, with "end" as the second clip given to GotoRunningState.
                GotoRunningState("loop", "end", true);
                mObjectState = SCGameObjectStates.eSCGameObjectStateThree;
                // Station entity 1023 redraws its per-slot visuals whenever cooking starts.
                if (lApp.GetEntityID() == 1023)
                {
                    PlaySlotCookAnimation();
                }
				if (mAssociatedChef != null)
				{
					// change chef's expression
					SCChefState lChefState  = (SCChefState)mAssociatedChef.GetStateMachine().GetCurrentState();
                    // Chef entity 6018 changes expression only when its state is known and is
                    // neither Inspect nor Walking; any other chef always changes.
                    if(mAssociatedChef.GetGameEntityRef().GetEntityID() != 6018 || (lChefState != null && (lChefState.GetPresentState() != SCChefStateTypes.eSCChefStateInspect && lChefState.GetPresentState() != SCChefStateTypes.eSCChefStateWalking)))
                    {
						// Values 4, 5 and 6 are set by CheckAndPlayChefExpression. The reset to
						// idle happens only when none of those is current.
						if(mAssociatedChef.mLastSpecialAnim < 4)
						{
							mAssociatedChef.SetCurrentExpression("idle0");
							//Override the lastanim to null to make sure expression can be played when they are populated
							mAssociatedChef.mLastSpecialAnim = 1;
						}
                    }
				}
				// SwitchMode runs after the state change, so it sees state Three.
				SCGameObjectManager.Instance.SwitchMode(this);
			}
		}																	

		/// <summary>
		/// Stops the cooking.
		/// </summary>
		public void StopCooking()
		{
			// Acts only while cooking; calling it in any other state does nothing.
			if (mObjectState == SCGameObjectStates.eSCGameObjectStateThree)	
			{
				GotoEndState();
                mObjectState = SCGameObjectStates.eSCGameObjectStateTwo;
                if (mAssociatedChef != null)
                {
                    // change chef's expression	
                    SCChefState lChefState = (SCChefState)mAssociatedChef.GetStateMachine().GetCurrentState();
                    // The same entity 6018 rule as StartCooking decides whether the chef returns
                    // to "idle0".
                    if (mAssociatedChef.GetGameEntityRef().GetEntityID() != 6018 || (lChefState != null && (lChefState.GetPresentState() != SCChefStateTypes.eSCChefStateInspect && lChefState.GetPresentState() != SCChefStateTypes.eSCChefStateWalking)))
                    {
                        mAssociatedChef.SetCurrentExpression("idle0");
                    }
                }
                if (mAssociatedLineCook != null)
                {
                    // The line cook is released every time cooking stops.
                    mAssociatedLineCook = null;
                }
				// SwitchMode runs after the state has been set back to Two.
				SCGameObjectManager.Instance.SwitchMode(this);
			}
		}

        /// <summary>
        /// If there is more than one slot in cookingstation the animations of cooking shoudl be combinely updated. This method would do that.
        /// </summary>
        public void PlaySlotCookAnimation()
        {
            // Rebuilds the visuals for every slot in two passes. The first pass places a dish
            // scaled to 50 × 56 at each Spine slot "recipe_location_NN" whose slot has a recipe,
            // or at every slot on an always-cooking station. The second pass fills or clears the
            // elements tagged by the "cooked_recipe" place list. Both passes index the slot list
            // up to the slot constant.
            SCUtilityItem lApp = (SCUtilityItem)GetGameEntityRef();
            CRenderElement lRenderRef = GetRenderElementRef();

            //get placedata from tile map
            Dictionary<string, List<int>> lGraphicsPlaces = lApp.GetOutputPlaces();
            // The base paths are looked up once and reused for the indicator graphics in both
            // passes.
            string lRecipeBasePath = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeRecipe, 0);
            string lApplianceBasePath = SCGameEntityManager.Instance.GetImagePath(lApp.GetEntityType(), (int)lApp.GetEntitySubType());
            SCTileMapScene lTileMapScene = SCGameObjectManager.Instance.GetTileMapScene();

            CRenderElement lEleToPlaceRecipe = null;
            if ((lEleToPlaceRecipe = GetRenderElementRef().ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG)) == null)
            {
                lEleToPlaceRecipe = GetRenderElementRef();
            }
            // Without at least two children on the placement element, the first pass is skipped;
            // the second pass does not depend on it.
            if (lEleToPlaceRecipe.mParGameObject.transform.childCount > 1)
            {
                GameObject lSpineObject = lEleToPlaceRecipe.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
                SkeletonAnimation lSkeleton = lSpineObject.GetComponent<SkeletonAnimation>();

                for (int i = 0; i < SCUtilityItem.kCookingStationMaxSlot; i++)
                {
                    SCSlotCookInfo lSlotInfo = mSlotCookInfos[i];
                    string lSlotName = string.Format("recipe_location_{0:D2}", i + 1);
                    // Slots with no recipe get nothing in this pass, unless the station is always
                    // cooking.
                    if (lSlotInfo.mSelectedRecipeID > 0 || mIsAlwaysCooking == true)
                    {
                        Slot lSpineSlot = lSkeleton.skeleton.FindSlot(lSlotName);
                        if (lSpineSlot != null)
                        {
                            // The previous object for this slot is destroyed first, so repeated
                            // refreshes do not stack copies.
                            Transform slotObject = lSpineObject.transform.Find(lSlotName);
                            if (slotObject != null)
                            {
                                slotObject.gameObject.SetActive(false);
                                GameObject.Destroy(slotObject.gameObject);
                                slotObject = null;
                            }
                            RegionAttachment lRegionAttachment = lSpineSlot.Attachment as RegionAttachment;
                            if (null != lRegionAttachment)
                            {

                                GameObject lChildGObj = new GameObject(lSpineSlot.Data.Name);
                                lChildGObj.transform.parent = lSpineObject.transform;
                                lChildGObj.GetComponent<Transform>().localPosition = new Vector3(lRegionAttachment.X, lRegionAttachment.Y, -0.035f);
                                lChildGObj.transform.localScale = new Vector3(1, -1, 1);

                                // The dish is drawn at 50 × 56. The schema loaded below is
                                // rescaled to fit that size.
                                CRect lRecipeSize = CGeometry.CRectMake(0, 0, 50, 56);
                                CRenderElement lRecipeDish = SCUnityAnimationController.Instance().GetClonedRenderElement();


                                lRecipeDish.m_ZorderLevel = 5;
                                lRecipeDish.name = "place";
                                lRecipeDish.SetFrame(lRecipeSize);
                                lRecipeDish.SortingLayer = lEleToPlaceRecipe.SortingLayer;
                                lRecipeDish.transform.SetParent(lChildGObj.transform, true);
                                // After the schema loads, the scale is the target size divided by
                                // the loaded frame. Example: a 100 × 112 frame gives a scale of
                                // 0.5 by 0.5.
                                SCSchemaManager.Instance.LoadSceneSchemaForElement(lRecipeDish, lTileMapScene.renderScene, "appliances/dim_sum_recipe");
                                CRect lMinFrame = lRecipeDish.GetFrame();
                                CPoint lScale = new CPoint(lRecipeSize.size.width / lMinFrame.size.width, lRecipeSize.size.height / lMinFrame.size.height);
                                lRecipeDish.SetScaleValue(lScale);
                                // Setting the indicator data
                                CRenderElement lPlaceIndicator = lRecipeDish.ChildWithTag(9837);
                                // This reads element 0 of the tag-9837 child's graphic list, so
                                // that list must not be empty; the entry is replaced by the same
                                // name under the recipe base path.
                                List<string> lIndicatorGraphics = lPlaceIndicator.GetGraphics();
                                string lIndicatorGraphic = lIndicatorGraphics[0];
                                lIndicatorGraphic = lRecipeBasePath + '/' + lIndicatorGraphic;
                                lIndicatorGraphics.Clear();
                                lIndicatorGraphics.Add(lIndicatorGraphic);
                                lPlaceIndicator.SetGraphics(lIndicatorGraphics);


                                // Setting the recipe
                                CRenderElement lPlaceRecipeParent = lRecipeDish.ChildWithTag(9838);
                                // An always-cooking slot has no recipe, so it shows the station's
                                // first associated item, or nothing when it has none.
                                uint lRecipeID = lSlotInfo.mSelectedRecipeID;
                                if (lRecipeID == 0)
                                {
                                    lRecipeID = lApp.GetAssociatedItems().Count > 0 ? (uint)lApp.GetAssociatedItems()[0].mItemID : 0;
                                }
                                if (lRecipeID > 0)
                                {
                                    SCGameObjectManager.Instance.FillRecipeForElement(lPlaceRecipeParent, (int)lRecipeID, SCCookStates.eSCCookStateStarted, true);
                                }
                                // After the fill, the parent's own graphics are cleared and any
                                // boost-status child is removed, leaving only the recipe image.
                                lPlaceRecipeParent.ClearGraphics();
                                CRenderElement lBoostStatus = lPlaceRecipeParent.ChildWithTag((int)SCRenderElementTags.eRenderElementTagBoostStatus);
                                if (null != lBoostStatus)
                                {
                                    lBoostStatus.RemoveFromParent();
                                }
                                lPlaceRecipeParent.SetColor(SCDefaults.SC_CLEAR_COLOR);

                                // Setting the Dim sum steamer
                                CRenderElement lPlaceSteamer = lRecipeDish.ChildWithTag(9839);
                                string lApplianceType = SCGameEntityManager.Instance.GetImagePath(lApp.GetEntityType(), (int)lApp.GetEntitySubType());
                                // The steamer animation gets the appliance image path as its extra
                                // argument.
                                SCSchemaManager.Instance.LoadSpineAnimationForElement(lPlaceSteamer, lTileMapScene.renderScene, "appliances/dim_sum_steamer_anim", lApplianceType, true, 0);
                                if (lPlaceSteamer.transform.childCount > 1)
                                {
                                    GameObject lDimSumSteamerAnimObject = lPlaceSteamer.transform.GetChild(0).GetChild(0).gameObject;
                                    SkeletonAnimation lSpineDimSumSteamerAnim = lDimSumSteamerAnimObject.GetComponent<SkeletonAnimation>();
                                    Spine.Animation lDimSumSteamerCookAnim = lSpineDimSumSteamerAnim.Skeleton.Data.FindAnimation("loop");
                                    if (lDimSumSteamerCookAnim != null)
                                    {
                                        // Starts at a random point so the steamers are out of step
                                        // with each other.
                                        lSpineDimSumSteamerAnim.state.Update(UnityEngine.Random.Range(0, lDimSumSteamerCookAnim.Duration));
                                    }
                                }
                                // This reaches the same skeleton as the block above, makes "loop"
                                // loop on track 0, and randomizes its start again.
                                if (lPlaceSteamer.transform.childCount > 1)
                                {
                                    GameObject lDimSumHotPotParent = lPlaceSteamer.transform.GetChild(0).GetChild(0).gameObject;
                                    SkeletonAnimation lDimSumHotPotSkeleton = lDimSumHotPotParent.GetComponent<SkeletonAnimation>();
                                    if (lDimSumHotPotSkeleton != null)
                                    {
                                        Spine.Animation lDimSumCookAnim = lDimSumHotPotSkeleton.skeletonDataAsset.GetSkeletonData(true).FindAnimation("loop");
                                        if (lDimSumCookAnim != null)
                                        {
                                            lDimSumHotPotSkeleton.state.SetAnimation(0, "loop", true);
                                            lDimSumHotPotSkeleton.state.Update(UnityEngine.Random.Range(0, lDimSumCookAnim.Duration));
                                        }
                                    }
                                }
                                lRecipeDish.SetColor(SCDefaults.SC_CLEAR_COLOR);
                            }
                        }

                    }
                }
            }
            //Getting the output dictionary to update the empty steamer
            foreach (KeyValuePair<string, List<int>> pair in lGraphicsPlaces)
            {
                // The second pass uses the place values as tags of the station's child elements.
                if (pair.Key == "cooked_recipe")
                {
                    List<int> lPlace = pair.Value;
                    for (int i = 0; i < SCUtilityItem.kCookingStationMaxSlot; i++)
                    {

                        SCSlotCookInfo lSlotInfo = mSlotCookInfos[i];
                        // The loop stops once i passes the place count. The case where i equals
                        // the count is filtered out by the next check.
                        if (lPlace.Count < i)
                        {
                            break; //find empty place to place
                        }

                        if (lPlace.Count > 0 && i < lPlace.Count)
                        {
                            // Each place value is the tag of a child element on the station root.
                            CRenderElement lEleToPlaceEmptySteamer = lRenderRef.ChildWithTag(lPlace[i]);
                            if (lEleToPlaceEmptySteamer != null)
                            {
                                // Places whose slot has a recipe, or every place on an
                                // always-cooking station, are rebuilt from scratch; the rest are
                                // emptied.
                                if (lSlotInfo.mSelectedRecipeID > 0 || mIsAlwaysCooking == true)
                                {
                                    lEleToPlaceEmptySteamer.SetIsVisible(true);
                                    lEleToPlaceEmptySteamer.ClearGraphics();
                                    lEleToPlaceEmptySteamer.RemoveAllChilds(false);
                                    CRect lFrame = lEleToPlaceEmptySteamer.GetFrame();
                                    // The origin is zeroed, so the new child fills the element
                                    // from its own corner.
                                    lFrame.origin = new CPoint(0, 0);

                                    lEleToPlaceEmptySteamer.SetColor(SCDefaults.SC_CLEAR_COLOR);
                                    CRenderElement lDimSumSlotObj = SCUnityAnimationController.Instance().GetClonedRenderElement();
                                    lDimSumSlotObj.SetFrame(lFrame);
                                    lEleToPlaceEmptySteamer.AddChild(lDimSumSlotObj);
                                    SCSchemaManager.Instance.LoadSceneSchemaForElement(lDimSumSlotObj, lTileMapScene.renderScene, "appliances/dim_sum_recipe");
                                    CRect lMinFrame = lDimSumSlotObj.GetFrame();
                                    // The element is scaled to fit its original frame. Example: a
                                    // 40 × 40 place with an 80 × 80 schema gives 0.5.
                                    CPoint lScale = new CPoint(lFrame.size.width / lMinFrame.size.width, lFrame.size.height / lMinFrame.size.height);
                                    lEleToPlaceEmptySteamer.SetScaleValue(lScale);
                                    CPoint lAnchorPos = new CPoint(0, 0);
                                    lEleToPlaceEmptySteamer.SetAnchorPoint(lAnchorPos);
                                    // Setting the indicator data
                                    CRenderElement lPlaceIndicator = lDimSumSlotObj.ChildWithTag(9837);
                                    List<string> lIndicatorGraphics = lPlaceIndicator.GetGraphics();
                                    // The same single-graphic assumption as the first pass applies
                                    // to the tag-9837 child.
                                    string lIndicatorGraphic = lIndicatorGraphics[0];
                                    lIndicatorGraphic = lRecipeBasePath + '/' + lIndicatorGraphic;
                                    lIndicatorGraphics.Clear();
                                    lIndicatorGraphics.Add(lIndicatorGraphic);
                                    lPlaceIndicator.SetGraphics(lIndicatorGraphics);


                                    // Setting the recipe
                                    CRenderElement lPlaceRecipeParent = lDimSumSlotObj.ChildWithTag(9838);
                                    uint lRecipeID = lSlotInfo.mSelectedRecipeID;
                                    if (lRecipeID == 0)
                                    {
                                        // The same fallback to the first associated item as the
                                        // first pass.
                                        lRecipeID = lApp.GetAssociatedItems().Count > 0 ? (uint)lApp.GetAssociatedItems()[0].mItemID : 0;
                                    }
                                    if (lRecipeID > 0)
                                    {
                                        SCGameObjectManager.Instance.FillRecipeForElement(lPlaceRecipeParent, (int)lRecipeID, SCCookStates.eSCCookStateStarted, true);
                                    }
                                    lPlaceRecipeParent.ClearGraphics();
                                    CRenderElement lBoostStatus = lPlaceRecipeParent.ChildWithTag((int)SCRenderElementTags.eRenderElementTagBoostStatus);
                                    if (null != lBoostStatus)
                                    {
                                        lBoostStatus.RemoveFromParent();
                                    }
                                    lPlaceRecipeParent.SetColor(SCDefaults.SC_CLEAR_COLOR);

                                    // Setting the Dim sum steamer
                                    CRenderElement lPlaceSteamer = lDimSumSlotObj.ChildWithTag(9839);
                                    // Loads the steamer as an animation with the appliance base
                                    // path and a final argument of 1, unlike the Spine load in the
                                    // first pass.
                                    CAnimatorHelper lEmptyCookAnim = SCSchemaManager.Instance.LoadAnimationForElement(lPlaceSteamer, lTileMapScene.renderScene, "appliances/dim_sum_steamer_anim", "", lApplianceBasePath, true, 1);
                                    // Raised by 100 so the steamer draws above its siblings.
                                    lPlaceSteamer.SetZOrder(lPlaceSteamer.GetZorder() + 100);

                                    lDimSumSlotObj.SetColor(SCDefaults.SC_CLEAR_COLOR);
                                    // Released once built; the place element keeps it as a child.
                                    lDimSumSlotObj.Release();
                                }
                                else
                                {
                                    // Slots without a recipe lose any earlier steamer content.
                                    lEleToPlaceEmptySteamer.RemoveAllChilds(false);
                                }
                            }
                        }
                    }
                }
            }
            
        }
        /// <summary>
        /// Loads the intitial animations.
        /// </summary>
        public void LoadInitalAnimations()
		{
			// Returns the station to its initial animation state, and SwitchMode then reflects
			// that change.
			GotoInitialState();
			SCGameObjectManager.Instance.SwitchMode(this);
		}

        public void ShowApplianceIsDelivered()
        {
            // Shows the delivered box on the build-progress child: for Spine it plays "delivered"
            // once; otherwise it freezes the container's Animator on the "<controller name>_stop"
            // state at normalized time 1/64. In both cases the station then moves to state One.
            CRenderElement lBuildProg = GetRenderElementRef().ChildWithTag(SCGameObjectManager.SC_OBJECT_BUILD_ELE_TAG);
            if (null != lBuildProg)
            {
                if (lBuildProg.transform.childCount > 1)
                {
                    GameObject lDeliveryAnimObject = lBuildProg.transform.GetChild(0).GetChild(0).gameObject;
                    SkeletonAnimation lSpineDeliveryAnim = lDeliveryAnimObject.GetComponent<SkeletonAnimation>();
                    Spine.Animation lDeliveryAnim = lSpineDeliveryAnim.skeletonDataAsset.GetSkeletonData(true).FindAnimation("delivered");
                    if (lDeliveryAnim != null)
                    {
                        // Played without looping, so the box rests on the last frame of the
                        // delivered animation.
                        lSpineDeliveryAnim.state.SetAnimation(0, "delivered", false);

                    }
                }
                else if (lBuildProg.m_Container != null)
                {
                    GameObject lDeliveryContainer = lBuildProg.m_Container.gameObject;
                    Animator lAnimator = lDeliveryContainer.GetComponent<Animator>();
                    if (lAnimator != null)
                    {
                        CRenderElement lRenderElement = lDeliveryContainer.GetComponent<CRenderElement>();
                        lAnimator.enabled = true;
                        // With speed 0 the Animator holds the pose it is given instead of
                        // advancing.
                        lAnimator.speed = 0;
                        int lHashForStop = Animator.StringToHash(lRenderElement.BaseController.name + "_stop");
                        // The state hash is built from the controller name, so each controller
                        // needs a state named "<controller>_stop".
                        lAnimator.Play(lHashForStop, 0, 1.0f / 64);

                    }
                }
            }
            SCGameObjectManager.Instance.SwitchMode(this);
            // State One ends Update's delivery block, which checks for state Zero.
            mObjectState = SCGameObjectStates.eSCGameObjectStateOne;
        }

        public void ShowApplianceUnboxingAnimation()
        {
            // Opens the delivery box and reveals the station, then sets the ready state Two so
            // Update can start cooking. Star-up goals are updated at the end, whether or not a
            // render element exists.
            if (GetRenderElementRef() != null)
            {
                CRenderElement lGameObjectRef = GetRenderElementRef();
                CRenderElement lBuildProg = lGameObjectRef.ChildWithTag(SCGameObjectManager.SC_OBJECT_BUILD_ELE_TAG);

                if (lBuildProg != null)
                {
                    if (lBuildProg.transform.childCount > 1)
                    {
                        GameObject lDeliveryAnimObject = lBuildProg.transform.GetChild(0).GetChild(0).gameObject;
                        SkeletonAnimation lSpineDeliveryAnim = lDeliveryAnimObject.GetComponent<SkeletonAnimation>();
                        Spine.Animation lDeliveryAnim = lSpineDeliveryAnim.skeletonDataAsset.GetSkeletonData(true).FindAnimation("unbox");
                        if (lDeliveryAnim != null)
                        {
                            // "unbox" plays once; the Complete handler below removes the
                            // build-progress element when it finishes.
                            lSpineDeliveryAnim.state.SetAnimation(0, "unbox", false);
                            lSpineDeliveryAnim.state.Complete += delegate
                            {
                                // The closure captures the build-progress element, so the element
                                // is removed from its parent even after this method has returned.
                                lBuildProg.RemoveFromParent();
                            };
                        }
                    }
                    else if (lBuildProg != null && lBuildProg.m_Container != null)
                    {
                        GameObject lDeliveryContainer = lBuildProg.m_Container.gameObject;
                        Animator lAnimator = lDeliveryContainer.GetComponent<Animator>();
                        if (lAnimator != null)
                        {
                            lAnimator.enabled = true;
                            // Unlike the delivered pose, the Animator runs at normal speed and
                            // plays "<controller>_end" from the start.
                            lAnimator.speed = 1;
                            CRenderElement lRenderElement = lDeliveryContainer.GetComponent<CRenderElement>();
                            if (lRenderElement != null)
                            {
                                int lHashForStop = Animator.StringToHash(lRenderElement.BaseController.name + "_end");
                                lAnimator.Play(lHashForStop, 0, 0);
                            }
                        }
                    }
                }

                CRenderElement lGameObjec = GetRenderElementRef();
                CControlElement lControlElement = lGameObjec.GetComponent<CControlElement>();
                if (!object.ReferenceEquals(lControlElement, null))
                {
                    // Resets the control element's alpha check once the station's graphics are
                    // visible again.
                    lControlElement.ResetAlphaCheck();
                }

                CRenderElement lEleToPlaceRecipe = null;
                if ((lEleToPlaceRecipe = lGameObjectRef.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG)) == null)
                {
                    lEleToPlaceRecipe = lGameObjectRef;
                }
                // The item child is made visible; a station without one stands in for it.
                lEleToPlaceRecipe.SetIsVisible(true);
                if (lEleToPlaceRecipe.mParGameObject.transform.childCount > 1)
                {
                    // Child 0 and, when present, child 2 are the same children the dish code reads
                    // skeletons from; both are switched back on here.
                    GameObject lImage = lEleToPlaceRecipe.mParGameObject.transform.GetChild(0).gameObject;
                    lImage.SetActive(true);
                }
                if (lEleToPlaceRecipe.mParGameObject.transform.childCount > 2)
                {
                    GameObject lSelSpine = lEleToPlaceRecipe.mParGameObject.transform.GetChild(2).gameObject;
                    lSelSpine.SetActive(true);
                }
            }

            SCGameObjectManager.Instance.SwitchMode(this);
            // The ready state lets Update's cooking path and IsAvailableForCooking accept this
            // station.
            mObjectState = SCGameObjectStates.eSCGameObjectStateTwo;
            SCUserDetailsManager.Instance.UpdatedStarUpGoals();
        }

        public void RemoveDeliveryBoxAnimation(object inAnim)
        {
            // The argument must be a CRenderElement, or the cast throws.
            CRenderElement lAnimObj = (CRenderElement)inAnim;

            lAnimObj.RemoveFromParent();
        }
		#endregion

		#region Utility Methods
		/// <summary>
		/// Returns wether a station is available to be used for cooking.
		/// </summary>
		public bool IsAvailableForCooking()
		{
            // Both ready and cooking count as available, so a station already cooking can still be
            // offered.
            bool lAvail = false;
            if(mObjectState == SCGameObjectStates.eSCGameObjectStateTwo || mObjectState == SCGameObjectStates.eSCGameObjectStateThree)
            {
                lAvail = true;
            }
            return lAvail;
		}

		/// <summary>
		/// Returns wether a station is cooking.
		/// </summary>
		public bool IsCooking()
		{
			// Reflects the station animation state, not whether any single slot timer is running.
			return mObjectState == SCGameObjectStates.eSCGameObjectStateThree;
		}
		#endregion  

		#region Chef Methods

		/// <summary>
		/// Hides the chefs.
		/// </summary>
		public void HideChefs()
		{
			// Hides the chef and pauses its state machine. ShowChefs undoes both, so the two calls
			// are meant to come in pairs.
			if (mAssociatedChef != null)
			{
				if (mAssociatedChef.GetRenderElementRef() != null)
				{
					mAssociatedChef.GetRenderElementRef().SetIsVisible(false);
                }

                if (mAssociatedChef.GetStateMachine() != null)
                {
                    mAssociatedChef.GetStateMachine().PauseCurrentState();
                }
            }
        }


		/// <summary>
		/// Shows the chefs.
		/// </summary>
		public void ShowChefs()
		{
			if (mAssociatedChef != null)
			{
				if (mAssociatedChef.GetRenderElementRef() != null)
				{
					mAssociatedChef.GetRenderElementRef().SetIsVisible(true);
                }
                if (mAssociatedChef.GetStateMachine() != null)
                {
                    // Restores the state paused by HideChefs rather than choosing a new one.
                    mAssociatedChef.GetStateMachine().RestorePreviousState();
                }
			}
		}

		#endregion Chef Methods

		#region LocalNotifications
        public int GetNumberOfRecipesCookingForLocalNotification()
        {
            // Counts slots with a recipe and a positive remaining time. Example: totals of 100 and
            // 50, both started at 1000 with now 1060, leave 40 and -10, so only one is counted.
            int lRecipeCount = 0;

            //If multiple items are cooking together...
            foreach(SCSlotCookInfo lSlot in mSlotCookInfos)
            {
                if(lSlot.mSelectedRecipeID > 0)
                {
                    double lCurrentTime = SCGameTimeManager.Instance().GetCurrentTime();
                    double lRemainingTime = lSlot.mTotalCookTime - (lCurrentTime - lSlot.mCookStartTime);
                    if(lRemainingTime > 0)
                    {
                        lRecipeCount ++;
                    }
                }
            }

            return lRecipeCount;
        }
        public double GetMaxRemainingTimeOfRecipeCookingForLocalNotification()
        {
            // The largest remaining time among timed slots, or 0 when nothing is cooking.
            double lMaxRemTime = 0;

            //If multiple items are cooking together...
            foreach(SCSlotCookInfo lSlot in mSlotCookInfos)
            {
                if(lSlot.mSelectedRecipeID > 0)
                {
                    double lCurrentTime = SCGameTimeManager.Instance().GetCurrentTime();
                    double lRemainingTime = lSlot.mTotalCookTime - (lCurrentTime - lSlot.mCookStartTime);
                    if(lRemainingTime > 0)
                    {
                        if(lRemainingTime > lMaxRemTime)
                        {
                            lMaxRemTime = lRemainingTime;
                        }
                    }
                }
            }
            return lMaxRemTime;
        }
        public void AddAllRecipeCookedLocalNotification()
        {
             //If multiple items are cooking together...
            foreach(SCSlotCookInfo lSlot in mSlotCookInfos)
            {
                if(lSlot.mSelectedRecipeID > 0)
                {
                    // Every slot with a recipe is looked up and named, even a slot whose timer has
                    // already run out.
                    SCGameEntity lRecipe = SCGameEntityManager.Instance.GetGameEntity(lSlot.mSelectedRecipeID);
                    string lRecipeName = lRecipe.GetEntityName();
                    double lCurrentTime = SCGameTimeManager.Instance().GetCurrentTime();
                    double lRemainingTime = lSlot.mTotalCookTime - (lCurrentTime - lSlot.mCookStartTime);
                    if(lRemainingTime > 0)
                    {
                        string lLocalizedString = CLocalizationManager.Instance().GetLocalizedStringForKey("LOC_NOTI_RECIPE_COOKED", "");
                        // When the lookup returns the key itself, no translation exists, so no
                        // notification is made.
                        if(lLocalizedString != "LOC_NOTI_RECIPE_COOKED")
                        {
                            // One notification per cooking slot, due after that slot's remaining
                            // time, with the localized recipe name filled into the text.
                            SCLocalNotificationManager.Instance.GenerateLocalNotification(CUtilities.CStringWithFormat(lLocalizedString, new object[]{CLocalizationManager.Instance().GetLocalizedStringForKey(lRecipeName, "")}), lRemainingTime, 0);
                        }
                    }
                }
            }
        }

        public void AddRecipeCookedLocalNotificationForCookingStation()
        {
            // A single station-level notice is due when the last slot finishes.
            double lMaxRemTime = GetMaxRemainingTimeOfRecipeCookingForLocalNotification();
            uint lEntityId = GetGameEntityRef().GetEntityID();
            string lLocalizedString = "LOC_NOTI_DISH_COOKED";
            // The text key is picked by station entity ID; unlisted stations use the generic dish
            // key.
            switch(lEntityId)
            {
                case 1001:
                    lLocalizedString = "LOC_NOTI_SALAD_COOKED";
                    break;
                case 1012:
                    lLocalizedString = "LOC_NOTI_SAUSE_COOKED";
                    break;
                case 1011:
                    lLocalizedString = "LOC_NOTI_SPICE_COOKED";
                    break;
                case 1016:
                    lLocalizedString = "LOC_NOTI_JUICE_COOKED";
                    break;
                case 1024:
                    lLocalizedString = "LOC_NOTI_CANDY_COOKED";
                    break;
                case 1006:
                    lLocalizedString = "LOC_NOTI_TORTILLAS_COOKED";
                    break;
                case 1020:
                    lLocalizedString = "LOC_NOTI_DESSERT_COOKED";
                    break;
                case 1015:
                    lLocalizedString = "LOC_NOTI_BEVERAGE_COOKED";
                    break;
                default:
                    lLocalizedString = "LOC_NOTI_DISH_COOKED";
                    break;

            }

            string lLocalizedValue = CLocalizationManager.Instance().GetLocalizedStringForKey(lLocalizedString, "");
            string lGEntityName = CLocalizationManager.Instance().GetLocalizedStringForKey(GetGameEntityRef().GetEntityName(), "");
            // As with the per-dish notices, an untranslated key produces no notification.
            if(lLocalizedValue != lLocalizedString)
            {
                SCLocalNotificationManager.Instance.GenerateLocalNotification(CUtilities.CStringWithFormat(lLocalizedValue, new object[]{lGEntityName}), lMaxRemTime, 0);
            }
        }

        public void AddAnyCookingStationLocalNotification()
        {
            // With the per-dish setting on, every cooking slot gets its own notice. Otherwise,
            // more than one cooking slot gives one station notice, exactly one gives a per-dish
            // notice, and none gives nothing.
            if(SCGameVariablesConfigManager.Instance().ShouldShowLocalNotificationForEachDish())
            {
                AddAllRecipeCookedLocalNotification();
            }
            else if(GetNumberOfRecipesCookingForLocalNotification() > 1)
            {
                AddRecipeCookedLocalNotificationForCookingStation();
            }
            else if(GetNumberOfRecipesCookingForLocalNotification() == 1)
            {
                AddAllRecipeCookedLocalNotification();
            }

            // A station still being delivered also schedules a delivery notice for when its build
            // time ends.
            if(mApplianceDeliverState == SCApplianceDeliveryStates.eSCApplianceDeliveryStarted)
            {
                double lCurrentTime = SCGameTimeManager.Instance().GetCurrentTime();
                // Computed the same way as in Update: start plus build time minus now.
                int lRemainingTime = (int)(mObjectStateStartTime + GetStationBuildTime() - lCurrentTime);
                if(lRemainingTime > 0)
                {
                    string lLocalizedString = CLocalizationManager.Instance().GetLocalizedStringForKey("LOC_NOTI_APPL_DELIVERED", "");
                    if(lLocalizedString != "LOC_NOTI_APPL_DELIVERED")
                    {
                        SCLocalNotificationManager.Instance.GenerateLocalNotification(CUtilities.CStringWithFormat(lLocalizedString, new object[]{CLocalizationManager.Instance().GetLocalizedStringForKey(GetGameEntityRef().GetEntityName(), "")}), lRemainingTime, 0);
                    }
                }
            }
        }

        #endregion

        #region Unlock
        /// <summary>
        /// Unlocks slots the user level has reached, using the same garden level offset as
        /// Initialize. A slot that is already unlocked is never locked again. mIsJustUnlockedNow
        /// marks slots that unlocked during this call.
        /// </summary>
        public void CheckAndUnlockSlots()
        {
            uint lUserLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();

            if (GetGameEntityRef().GetEntitySubType() == (uint)SCApplianceSubTypes.eSCApplianceGardenBBq)
            {
                int lConstructedrestaurantLevel = SCGameStateManager.Instance.GetGardenRestaurantContructedLevel() - 1;
                // Example: user level 20 with garden level 3 gives 18, as in Initialize.
                lUserLevel -= (uint)lConstructedrestaurantLevel;
            }

            SCUtilityItem lItem = (SCUtilityItem)GetGameEntityRef();
            for (int lCount = 0; lCount < SCUtilityItem.kCookingStationMaxSlot; lCount++)
            {
                SCSlotCookInfo lCookInfo = mSlotCookInfos[lCount];
                if (lItem.GetSlotInfos().Count > 0 && lItem.GetSlotInfos().Count > lCount)
                {
                    // Get Number of slots for item from SCSlotInfo
                    // Initialize slot capacity and is unlocked based on Initial properties                    
                    SCSlotInfo lSlot = lItem.GetSlotInfos()[lCount];
                    if (lCookInfo.mIsUnlocked == false)
                    {
                        // Example: unlock level 15 with the user at level 15 unlocks the slot,
                        // because the comparison includes equality.
                        lCookInfo.mIsUnlocked = (lSlot.mUnlockLevel <= lUserLevel);
                        if (lCookInfo.mIsUnlocked == true)
                        {
                            // Got Unlocked just now
                            lCookInfo.mIsJustUnlockedNow = true;
                        }
                    }
                    // Every slot with a definition is marked for UI refresh, including slots that
                    // were already unlocked.
                    lCookInfo.mCookStateNeedsUIUpdate = true;
                }
            }
        }
        public bool CanAddRecipeToStore(int inCount)
        {
            // Example: 48 stored plus 2 is 50, which does not exceed a maximum of 50, so the items
            // fit.
            bool lCanAdd = false;
            int lAvailableLimit = SCGameStateManager.Instance.GetAvailableRecipeCount();
            int lMaxAvailableLimit = SCGameStateManager.Instance.GetMaxAvailableRecipeCount();
            int lLikelyCount = lAvailableLimit + inCount;
            if (lLikelyCount <= lMaxAvailableLimit)
            {
                lCanAdd = true;
            }
            return lCanAdd;
        }
        #endregion

        #region TutorialsRelated
        public void CheckAndSetHasRecipeToCollect()
        {
            // True when any slot is Complete; the loop stops at the first one found.
            bool lHasRecipe = false;
            for (int lCount = 0; lCount < SCUtilityItem.kCookingStationMaxSlot; lCount++)
            {
                SCSlotCookInfo lSlotInfo = mSlotCookInfos[lCount];
                lHasRecipe = (lSlotInfo.mCookState == SCCookStates.eSCCookStateComplete);
                if (lHasRecipe == true)
                {
                    break;
                }
            }
            mHasRecipeToCollect = lHasRecipe;
            // Station entity 1023 also redraws its slot visuals after every recheck.
            if(GetGameEntityRef().GetEntityID() == 1023)
            {
                PlaySlotCookAnimation();
            }
        }

        #endregion
        #region ChefPlacementRelated
        public CPoint GetChefDefaultPos()
        {
            // Starts from the tile holding the scene origin, shifts it by the station's character
            // offset, converts back to a position, and adds draw offset 0.
            SCTileMapScene lTileMapScene = SCGameObjectManager.Instance.GetTileMapScene();
            CTileMap lTileMap = lTileMapScene.GetTileMapInfo();
            CPoint lTileCoord = lTileMap.TileCoordForPosition(new CPoint(0, 0));
            SCUtilityItem lItem = (SCUtilityItem)GetGameEntityRef();

            // This is to offset the drawing position of characters, so the chef's fit well with the station subtype
            CPoint lCharOffset = lItem.GetCharacterPositionOffset();
            // For flipped stations the offset axes are swapped. Example: offset (2, 1) adds 1 to x
            // and 2 to y.
            if (GetIsObjectFlipped())
            {
                lTileCoord.x += lCharOffset.y;
                lTileCoord.y += lCharOffset.x;
            }
            else
            {
                lTileCoord.x += lCharOffset.x;
                lTileCoord.y += lCharOffset.y;
            }

            CPoint lPos = lTileMap.PositionForTileCoord(lTileCoord);

            CPoint lItemOffset = lItem.GetDrawOffset(0);

            lPos.x += lItemOffset.x;
            lPos.y += lItemOffset.y;

            return lPos;
        }
        #endregion

        public void CheckAndPlayChefExpression()
        {
            // Rolls 0 to 99 each time it is called, which is every cooking tick. Rolls 78–79 and
            // 27–28 each pick a band 2% of the time, and 31–34 picks one 4% of the time, the last
            // only when the chef has "cook2". A band is skipped while expressions are queued or
            // when it was the last one played.
            if(mAssociatedChef != null)
            {
                SCUtilityItem lItem = (SCUtilityItem)GetGameEntityRef();
                int lRandom = UnityEngine.Random.Range(0,100);
               

                // Stations 1004 and 1021 play "cook1" and then "open" through PlaySpecialCook. The
                // listed stations send a cutting message instead, 1026 queues two clips, and the
                // rest play "cook1" alone.
                if(lRandom > 77 && lRandom < 80 && mAssociatedChef.HasMoreExpressionToPlay() == false && mAssociatedChef.mLastSpecialAnim != 4)
				{
                    //Free version
                    if(lItem.GetEntityID() == 1004 || lItem.GetEntityID() == 1021)
                    {
                        SCChefState lChefState  = (SCChefState)mAssociatedChef.GetStateMachine().GetCurrentState();
                        if(lChefState != null &&(lChefState.GetPresentState() != SCChefStateTypes.eSCChefStateWalking && lChefState.GetPresentState() != SCChefStateTypes.eSCChefStateInspect))
                        {
                            mAssociatedChef.PlayNextExpression("cook1", false);
                            mAssociatedChef.SetExpressionDidEndSelector(new CSelectorWithParam(PlaySpecialCook));
                        }
                       //Resort version
                    }
                    else if(lItem.GetEntityID() == 1003 || lItem.GetEntityID() == 1007 || lItem.GetEntityID() == 1018|| lItem.GetEntityID() == 1023 || lItem.GetEntityID() == 1027)
                    {
                     // These stations leave the expression to the chef's message handler, sent
                     // after 0.001 seconds.
                     SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageChefCutting,mObjectID,
                                                                    mAssociatedChef.GetObjectID() , 0.001f);
                    }else if(lItem.GetEntityID() == 1026)
                    {
                        SCChefState lChefState  = (SCChefState)mAssociatedChef.GetStateMachine().GetCurrentState();
                        if(lChefState != null &&(lChefState.GetPresentState() != SCChefStateTypes.eSCChefStateWalking && lChefState.GetPresentState() != SCChefStateTypes.eSCChefStateInspect))
                        {
                            mAssociatedChef.PlayNextExpression("cook1", false);
                            mAssociatedChef.PlayNextExpression("cook", false);
                        }
                    }
                    else
                    {
                        SCChefState lChefState  = (SCChefState)mAssociatedChef.GetStateMachine().GetCurrentState();
                        if(lChefState != null &&(lChefState.GetPresentState() != SCChefStateTypes.eSCChefStateWalking && lChefState.GetPresentState() != SCChefStateTypes.eSCChefStateInspect))
                        {
                            mAssociatedChef.PlayNextExpression("cook1", false);
                        }
                    }
					// Recorded even if the chef's state blocked the clip, so this band cannot
					// repeat until another band plays.
					mAssociatedChef.mLastSpecialAnim = 4;
				}
				else if(lRandom > 26 && lRandom < 29 && mAssociatedChef.HasMoreExpressionToPlay() == false && mAssociatedChef.mLastSpecialAnim != 5)
				{
                    //Free Version
                    if(lItem.GetEntityID() == 1004)
                    {
                        SCChefState lChefState  = (SCChefState)mAssociatedChef.GetStateMachine().GetCurrentState();
                        if(lChefState != null &&(lChefState.GetPresentState() != SCChefStateTypes.eSCChefStateWalking && lChefState.GetPresentState() != SCChefStateTypes.eSCChefStateInspect))
                        {
                            mAssociatedChef.PlayNextExpression("cook", false);
                            // Station 1004 returns to the normal loop after "cook", while 1021
                            // below plays "open" instead.
                            mAssociatedChef.SetExpressionDidEndSelector(new CSelectorWithParam(PlayNormalCook));
                        }
                    }
                    else if(lItem.GetEntityID() == 1021)
                    {
                        SCChefState lChefState  = (SCChefState)mAssociatedChef.GetStateMachine().GetCurrentState();
                        if(lChefState != null &&(lChefState.GetPresentState() != SCChefStateTypes.eSCChefStateWalking && lChefState.GetPresentState() != SCChefStateTypes.eSCChefStateInspect))
                        {
                            mAssociatedChef.PlayNextExpression("cook", false);
                            mAssociatedChef.SetExpressionDidEndSelector(new CSelectorWithParam(PlaySpecialCook));
                        }
                    }
                     //Resort version
                    else if(lItem.GetEntityID() == 1003 || lItem.GetEntityID() == 1007 || lItem.GetEntityID() == 1018|| lItem.GetEntityID() == 1023 || lItem.GetEntityID() == 1027)
                    {
                     // The listed stations send the cook message instead of playing a clip here.
                     SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageChefCook,mObjectID,
                                                                    mAssociatedChef.GetObjectID() , 0.001f);
                    }
                    else
                    {
                        SCChefState lChefState  = (SCChefState)mAssociatedChef.GetStateMachine().GetCurrentState();
                        if(lChefState != null &&(lChefState.GetPresentState() != SCChefStateTypes.eSCChefStateWalking && lChefState.GetPresentState() != SCChefStateTypes.eSCChefStateInspect))
                        {
                            mAssociatedChef.PlayNextExpression("cook", false);
                        }
                    }
                    // Marks the second band as last played.
                    mAssociatedChef.mLastSpecialAnim = 5;
                }
                else if(lRandom > 30 && lRandom < 35 && mAssociatedChef.HasMoreExpressionToPlay() == false && mAssociatedChef.mLastSpecialAnim != 6 && mAssociatedChef.HasExpression("cook2"))
                {
                    //Free Version
                    if(lItem.GetEntityID() == 1021)
                    {
                        SCChefState lChefState  = (SCChefState)mAssociatedChef.GetStateMachine().GetCurrentState();
                        if(lChefState != null &&(lChefState.GetPresentState() != SCChefStateTypes.eSCChefStateWalking && lChefState.GetPresentState() != SCChefStateTypes.eSCChefStateInspect))
                        {
                            // Only station 1021 chains a callback after "cook2".
                            mAssociatedChef.PlayNextExpression("cook2", false);
                            mAssociatedChef.SetExpressionDidEndSelector(new CSelectorWithParam(PlayNormalCook));
                        }
                    }
                    else
                    {
                        SCChefState lChefState  = (SCChefState)mAssociatedChef.GetStateMachine().GetCurrentState();
                        if(lChefState != null &&(lChefState.GetPresentState() != SCChefStateTypes.eSCChefStateWalking && lChefState.GetPresentState() != SCChefStateTypes.eSCChefStateInspect))
                        {
                            mAssociatedChef.PlayNextExpression("cook2", false);
                        }
                    }
                    // Marks the third band as last played.
                    mAssociatedChef.mLastSpecialAnim = 6;
                }
            }
        }
		#region Accessor Methods

		/// <summary>
		/// Returns the cook times for all slots
		/// </summary>
		/// <returns>The cook times.</returns>
		public List<SCSlotCookInfo> GetSlotCookInfos()
		{
			// Returns the live list, so callers change slot state directly, as SpeedupCookForSlot
			// does.
			return mSlotCookInfos;
		}

		/// <summary>
		/// Sets the chef for this station
		/// </summary>
		/// <param name="inCheff">In cheff.</param>
		public void SetAssociatedChef(SCCharacterObject inCheff)
		{
			// No check is made; passing null detaches the chef.
			mAssociatedChef = inCheff;
		}

		/// <summary>
		/// Gets the chef this station is associated to
		/// </summary>
		/// <returns>The associated chef.</returns>
		public SCCharacterObject GetAssociatedChef()
		{
			return mAssociatedChef;
		}

        public void SetAssociatedLineCook(SCCharacterObject inCook)
        {
            // StopCooking also clears this reference.
            mAssociatedLineCook = inCook;
        }

        public SCCharacterObject GetAssociatedLineCook()
        {
            return mAssociatedLineCook;
        }

		public void SetAsAlwaysCooking()
        {
            // Nothing in this class sets it back except Initialize, which resets it to false.
            mIsAlwaysCooking = true;
        }
		/// <summary>
		/// Returns wether this cooking station has any recipe ready for collection, 
		/// so implicitly indicating showing order balloons to indicate collection
		/// </summary>
		/// <returns><c>true</c> if this instance has recipe to collect; otherwise, <c>false</c>.</returns>
		public bool HasRecipeToCollect()
		{
			return mHasRecipeToCollect;
		}

		/// <summary>
		/// Gets the number of recipes cooked on this station.. Useful for configurations where only n recipes are allowed to be cooked on a specific station and not more
		/// </summary>
		/// <returns>The number of recipes cooked.</returns>
		public uint GetNumberOfRecipesCooked()
		{
			return mNumberOfRecipesCooked;
		}

        public void SetNumberOfRecipesCooked(int inNumberOfRecipesCooked)
        {
            // Converted to unsigned. Setting it below the capacity factor returns the dish washer
            // to state Two on the next Update.
            mNumberOfRecipesCooked = (uint)inNumberOfRecipesCooked;
        }

        public int GetConstructionTime()
        {
            return mConstructionTime;
        }

        public void SetConstructionTime(int inConstructionTime)
        {
            // A positive value overrides the entity build time in GetStationBuildTime.
            mConstructionTime = inConstructionTime;
        }

		#endregion Accessor Methods
	}
}

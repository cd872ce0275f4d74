/*
 * Runs a single shared hint manager that, on a timer, picks at most one gameplay suggestion to
 * show the player and, when the player taps it, opens the matching tutorial step. UpdateHintSystem
 * adds up frame deltas and, roughly every five seconds, checks whether the per-level spawn time
 * has passed since the last hint. If no dialog is showing or queued and no hint is pending,
 * SpawnNewHint tries the hint checks in a fixed priority order and stops at the first that
 * succeeds. Each CheckCanShow method fills the shared mHintInfo with target ids, and the matching
 * Show method records the hint type and shows the UI control. OnHintControlTapped then dispatches
 * on that stored type to an Execute method, while the public getters, setters and CheckAndReset
 * methods let other code read the targets or cancel a hint of one kind.
 */
namespace StarChef {
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Access goes through the static Instance(), since the constructor is protected; all hint
    /// state lives in the four instance fields at the bottom of the class.
    /// </summary>
    public class SCHintSystemManager
	{
        /// <summary>
        /// Starts with the spawn time stored in user details, so the first timed spawn is measured
        /// from the last hint recorded there rather than from construction.
        /// </summary>
        protected SCHintSystemManager()
        {
            mHintSpawnTime = SCUserDetailsManager.Instance.GetHintSystemSpawnTime();
            mDeltaTime = 0.0;
            mIsShowingHint = false;
            // mHintInfo must exist before ResetHintInfo runs, because ResetHintInfo calls
            // mHintInfo.ResetInfo() and would hit a null reference otherwise.
            mHintInfo = new SCHintInfo();
            ResetHintInfo();
        }

        ~SCHintSystemManager()
        {
        }

        /// <summary>
        /// Only clears the hint state; the static mHintSystemManager reference is left in place, so
        /// a later Instance() call returns this same object.
        /// </summary>
        public void DeleteInstance()
        {
            ResetHintInfo();
        }

        /// <summary>
        /// Clearing mIsShowingHint lets the next timed check in UpdateHintSystem spawn again. It
        /// does not remove the on-screen control; callers that need that also call
        /// HideHintIconInUI.
        /// </summary>
        public void ResetHintInfo()
        {
            mIsShowingHint = false;
            mHintInfo.ResetInfo();
        }

        /// <summary>
        /// Only the mInterfaceScene field is null-checked, so when no interface scene is loaded the
        /// call does nothing.
        /// </summary>
        void HideHintIconInUI()
        {
            UserInterfaceScene interfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene;
            if (interfaceScene != null)
            {
                interfaceScene.HideHintIcon();
            }
        }

        /// <summary>
        /// Holds the crop entity id chosen by CheckCanShowGrowCropHint, or whatever ResetInfo
        /// leaves after a reset.
        /// </summary>
        public int GetGrowCropEntityId()
        {
            return mHintInfo.mGrowCropEntityId;
        }

        /// <summary>
        /// Filled by CheckCanShowGrowCropHint with the object id of the first soil plot that has no
        /// sub-objects. It is written before the order scan, so it can change even when no
        /// grow-crop hint is shown.
        /// </summary>
        public int GetHintSystemSoilPlotId()
        {
            return mHintInfo.mSoilPlotId;
        }

        public void SetHintSystemSoilPlotId(int inId)
        {
            mHintInfo.mSoilPlotId = inId;
        }

        /// <summary>
        /// The meaning depends on the hint. The cooking check stores the cooking station's object
        /// id here, while the place-appliance check stores an appliance entity id.
        /// </summary>
        public int GetHintSystemApplianceId()
        {
            return mHintInfo.mApplianceId;
        }


        /// <summary>
        /// Either the ordered recipe itself or one of its under-cooked sub-recipes, depending on
        /// which pass of CheckCanShowStartCookingHint found a cookable slot.
        /// </summary>
        public int GetHintSystemRecipeId()
        {
            return mHintInfo.mRecipeToCookId;
        }

        public void SetHintSystemRecipeId(int inRecipeId)
        {
            mHintInfo.mRecipeToCookId = inRecipeId;
        }

        /// <summary>
        /// Index of the first unlocked, idle slot found on the cooking station in
        /// CheckCanShowStartCookingHint.
        /// </summary>
        public int GetRecipeCookSlotIndex()
        {
            return mHintInfo.mSlotIndex;
        }

        public void SetRecipeCookSlotIndex(int inSlotIndex)
        {
            mHintInfo.mSlotIndex = inSlotIndex;
        }

        /// <summary>
        /// Object id of the locked terrain plot chosen by CheckCanShowUnlockPlotHint.
        /// </summary>
        public int GetHintSystemUnlockPlotObjectId()
        {
            return mHintInfo.mUnlockPlotObjectId;
        }

        /// <summary>
        /// Set by SetOrderWheelId while the deliver-order check runs. It keeps its previous value
        /// when no matching wheel object is found.
        /// </summary>
        public int GetHintSystemOrderWheelId()
        {
            return mHintInfo.mOrderWheelId;
        }

        public void SetHintSystemOrderWheelId(int inOrderWheelId)
        {
            mHintInfo.mOrderWheelId = inOrderWheelId;
        }

        /// <summary>
        /// Turned on by ExecuteStartCookingHint when the player taps a cooking hint.
        /// </summary>
        public bool GetCanExecuteRecipeCookHint()
        {
            return mHintInfo.mCanExecuteRecipeCookHint;
        }

        public void SetCanExecuteRecipeCookHint(bool inCanShow)
        {
            mHintInfo.mCanExecuteRecipeCookHint = inCanShow;
        }

        /// <summary>
        /// While true, CheckCanShowStartCookingHint returns false at once, so a second cooking hint
        /// cannot be chosen on top of the first.
        /// </summary>
        public bool GetIsShowingRecipeCookHint()
        {
            return mHintInfo.mIsShowingRecipeCookHint;
        }

        public void SetIsShowingRecipeCookHint(bool inIsShowing)
        {
            mHintInfo.mIsShowingRecipeCookHint = inIsShowing;
        }

        /// <summary>
        /// Unlike the other CheckAndReset methods, this one only clears and hides the hint and does
        /// not try to spawn a replacement.
        /// </summary>
        public void CheckAndResetIfShowingDeliverOrderHint()
        {
            if (mHintInfo.mIsShowingDeliverOrderHint)
            {
                ResetHintInfo();
                HideHintIconInUI();
            }   
        }

        /// <summary>
        /// ResetHintInfo must run before SpawnNewHint. It clears mIsShowingRecipeCookHint, which
        /// would otherwise make the cooking check refuse at once. SpawnNewHint here skips
        /// UpdateHintSystem's timer and dialog checks, though each hint's own CanSpawnHint cooldown
        /// still applies.
        /// </summary>
        public void CheckAndResetIfShowingRecipeCookHint()
        {
            if (mHintInfo.mIsShowingRecipeCookHint)
            {
                ResetHintInfo();
                HideHintIconInUI();
                SpawnNewHint();
            }   
        }

        /// <summary>
        /// Same reset, hide and respawn sequence as the cooking variant, triggered by the VIP
        /// showing flag.
        /// </summary>
        public void CheckAndResetIfShowingVIPHint()
        {
            if (mHintInfo.mIsShowingVIPHint)
            {
                ResetHintInfo();
                HideHintIconInUI();
                SpawnNewHint();
            }   
        }

        /// <summary>
        /// Same reset, hide and respawn sequence, triggered by the academy training flag.
        /// </summary>
        public void CheckAndResetIfShowingAcademyHint()
        {
            if (mHintInfo.mIsShowingAcademyTrainingHint)
            {
                ResetHintInfo();
                HideHintIconInUI();
                SpawnNewHint();
            }
        }

        /// <summary>
        /// Same reset, hide and respawn sequence, triggered by the workshop flag.
        /// </summary>
        public void CheckAndResetIfShowingWorkshopHint()
        {
            if (mHintInfo.mIsShowingWorkshopHint)
            {
                ResetHintInfo();
                HideHintIconInUI();
                SpawnNewHint();
            }
        }

        /// <summary>
        /// Creates the manager lazily on the first call. The constructor reads
        /// SCUserDetailsManager, so that manager must be usable by the time of this first call.
        /// </summary>
        public static SCHintSystemManager Instance()
        {
            if (mHintSystemManager == null)
                mHintSystemManager = new SCHintSystemManager();

            return mHintSystemManager;
        }

        public void TestHint()
        {
        }

        /// <summary>
        /// All three conditions must hold: the config flag, the player preference, and a current
        /// level at or above the configured unlock level. For example, an unlock level of 5 with
        /// the player on level 4 gives false.
        /// </summary>
        public bool CanShowHintSystem()
        {
            bool canShow = false;

            int levelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            if (SCGameVariablesConfigManager.Instance().ShouldShowHintSystem() && PlayerPrefsManager.Instance().GetHintSystemEnabled() && levelNumber >= SCGameVariablesConfigManager.Instance().GetHintSystemUnlockLevel())
            {
                canShow = true;
            }

            return canShow;
        }

        /// <summary>
        /// inDelta is added to an accumulator so the expensive checks below run about every five
        /// seconds rather than every frame.
        /// </summary>
        public void UpdateHintSystem(double inDelta)
        {
			mDeltaTime += inDelta;
			
			// The test is strictly greater than 5.0 and the accumulator is set back to zero, so
			// any overshoot is dropped. With deltas of 1.0, the check runs on the sixth call (6.0
			// > 5.0) and counting starts again from 0.
			if(mDeltaTime > 5.0)
			{
	            mDeltaTime = 0.0;

	            double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
	            int levelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
	            int hintSpawnTimeForLevel = SCHintSystemConfigManager.Instance().GetHintSpawnTimeForLevel(levelNumber);
	            // Elapsed game time since the last successful spawn, measured from mHintSpawnTime,
	            // which SpawnNewHint updates.
	            double timeInterval = currentTime - mHintSpawnTime;
	            // A current time earlier than the stored spawn time is clamped to 0. Then only a
	            // per-level spawn time of 0 or less allows a spawn.
	            if (timeInterval < 0.0)
	                timeInterval = 0.0;
	            // This uses <=, while CanSpawnHint uses a strict >. With a level spawn time of 60
	            // and an interval of exactly 60, this test passes but CanSpawnHint(60 seconds ago)
	            // fails.
	            if (hintSpawnTimeForLevel <= timeInterval)
	            {
	                bool isShowingOrQueuedAnyDialog = SCDialogManager.Instance.IsShowingOrQueuedAnyDialog();

	                // A hint is never spawned over an open or queued dialog, or while a previous
	                // hint is still waiting for a tap.
	                if (isShowingOrQueuedAnyDialog == false && mIsShowingHint == false)
	                    SpawnNewHint();
	            }
	        }
        }

        /// <summary>
        /// Runs the action for whichever hint type the last Show method stored. mIsShowingHint is
        /// cleared afterwards, even for an unmatched type, so the timer can spawn again. mHintInfo
        /// itself is not reset, so its ids stay readable through the getters.
        /// </summary>
        public void OnHintControlTapped()
        {         
            switch (mHintInfo.mHintType)
            {
                case SCHintSystemHintType.eSCHintSystemHintTypeVIP:
                    ExecuteVIPHint();
                    break;
                case SCHintSystemHintType.eSCHintSystemHintTypeGrowCrop:
                    ExecuteGrowCropHint();
                    break;
                case SCHintSystemHintType.eSCHintSystemHintTypeCooking:
                    ExecuteStartCookingHint();
                    break;
                case SCHintSystemHintType.eSCHintSystemHintTypeDeliverOrder:
                    ExecuteDeliverOrderHint();
                    break;
                case SCHintSystemHintType.eSCHintSystemHintTypePlaceAppliance:
                    ExecutePlaceApplianceHint();
                    break;
                case SCHintSystemHintType.eSCHintSystemHintTypePlaceTable:
                    ExecutePlaceTableHint();
                    break;
                case SCHintSystemHintType.eSCHintSystemHintTypeUnlockPlot:
                    ExecuteUnlockPlotHint();
                    break;
                case SCHintSystemHintType.eSCHintSystemHintTypeAcademyTraining:
                    ExecuteAcademyTrainingHint();
                    break;
                case SCHintSystemHintType.eSCHintSystemHintTypeWorkshop:
                    ExecuteWorkshopHint();
                    break;
            }
            mIsShowingHint = false;
        }

        /// <summary>
        /// Tries VIP, grow crop, start cooking, deliver order, place appliance, unlock plot,
        /// academy training and workshop, in that order. Each CheckAndShow call both tests and, on
        /// success, shows its hint, so the first success ends the loop. The else-continue branches
        /// skip the break test, which would be false anyway.
        /// </summary>
        void SpawnNewHint()
        {
            bool canSpawnHint = false;
            for (int hintType = 0; hintType < 8; hintType++)
            {
                switch (hintType)
                {
                    case 0:
                        if (CheckAndShowVIPHint() == true)
                        {
                            canSpawnHint = true;
                        }
                        else
                            continue;
                        break;
                    case 1:
                        if (CheckAndShowGrowCropHint () == true)
                        {
                            canSpawnHint = true;
                        }
                        else
                            continue;
                        break;
                    case 2:
                        if (CheckAndShowStartCookingHint() == true)
                        {
                            canSpawnHint = true;
                        }
                        else
                            continue;
                        break;
                    case 3:
                        if (CheckAndShowDeliverOrderHint() == true)
                        {
                            canSpawnHint = true;
                        }
                        else
                            continue;
                        break;
                    case 4:
                        if (CheckAndShowPlaceApplianceHint() == true)
                        {
                            canSpawnHint = true;
                        }
                        else
                            continue;
                        break;
                    case 5:
                        if (CheckAndShowUnlockPlotHint() == true)
                        {
                            canSpawnHint = true;
                        }
                        else
                            continue;
                        break;
                    case 6:
                        if (CheckAndShowAcademyTrainingHint() == true)
                        {
                            canSpawnHint = true;
                        }
                        else
                            continue;
                        break;
                    case 7:
                        if (CheckAndShowWorkshopHint() == true)
                        {
                            canSpawnHint = true;
                        }
                        else
                            continue;
                        break;
                }                
                if (canSpawnHint)
                {                    
                    break;
                }
            }

            // The spawn time is only refreshed when some hint was shown. If none qualified, the
            // stored time stays old and the next five-second check tries again immediately.
            if (canSpawnHint)
            {
                mIsShowingHint = true;
                // The in-memory and persisted copies are kept equal, so both the timer and the
                // constructor of a later instance measure from this moment.
                mHintSpawnTime = SCGameTimeManager.Instance().GetCurrentTime();
                SCUserDetailsManager.Instance.SetHintSystemSpawnTime(mHintSpawnTime);
            }
        }

        /// <summary>
        /// Each CheckAndShow method follows the same pattern: ask the CheckCanShow method, and only
        /// on true call the Show method and report success to SpawnNewHint.
        /// </summary>
        bool CheckAndShowVIPHint()
        {
            bool showedVIPHint = false;

            bool canShowVIPHint = CheckCanShowVIPHint();
            if (canShowVIPHint == true)
            {
                ShowVIPHint();
                showedVIPHint = true;
            }
            return showedVIPHint;
        }

        bool CheckAndShowAcademyTrainingHint()
        {
            bool showedAcademyTrainingHint = false;

            bool canShowAcademyTrainingHint = CheckCanShowAcademyTrainingHint();
            if (canShowAcademyTrainingHint == true)
            {
                ShowAcademyTrainingHint();
                showedAcademyTrainingHint = true;
            }
            return showedAcademyTrainingHint;
        }

        bool CheckAndShowWorkshopHint()
        {
            bool showedWorkshopHint = false;

            bool canShowWorkshopHint = CheckCanShowWorkshopHint();
            if (canShowWorkshopHint == true)
            {
                ShowWorkshopHint();
                showedWorkshopHint = true;
            }
            return showedWorkshopHint;
        }

        bool CheckAndShowGrowCropHint()
        {
            bool showedGrowCropHint = false;

            bool canShowGCHint = CheckCanShowGrowCropHint();
            if (canShowGCHint == true)
            {
                ShowGrowCropHint();
                showedGrowCropHint = true;
            }
            return showedGrowCropHint;
        }

        bool CheckAndShowStartCookingHint()
        {
            bool showedStartCookingHint = false;

            bool canShowSCHint = CheckCanShowStartCookingHint();
            if (canShowSCHint == true)
            {
                ShowStartCookingHint();
                showedStartCookingHint = true;
            }
            return showedStartCookingHint;
        }

        bool CheckAndShowDeliverOrderHint()
        {
            bool showedDeliverOrderHint = false;

            bool canShowDOHint = CheckCanShowDeliverOrderHint();
            if (canShowDOHint == true)
            {
                ShowDeliverOrderHint();
                showedDeliverOrderHint = true;
            }
            return showedDeliverOrderHint;
        }

        bool CheckAndShowPlaceApplianceHint()
        {
            bool showedPlaceApplianceHint = false;

            bool canShowPAHint = CheckCanShowPlaceApplianceHint();
            if (canShowPAHint == true)
            {
                ShowPlaceApplianceHint();
                showedPlaceApplianceHint = true;
            }
            return showedPlaceApplianceHint;
        }

        /// <summary>
        /// Same pattern for place-table hints, pairing CheckCanShowPlaceTableHint with
        /// ShowPlaceTableHint.
        /// </summary>
        bool CheckAndShowPlaceTableHint()
        {
            bool showedPlaceTableHint = false;

            bool canShowPTHint = CheckCanShowPlaceTableHint();
            if (canShowPTHint == true)
            {
                ShowPlaceTableHint();
                showedPlaceTableHint = true;
            }
            return showedPlaceTableHint;
        }

        bool CheckAndShowUnlockPlotHint()
        {
            bool showedUnlockPlotHint = false;

            bool canShowUPHint = CheckCanShowUnlockPlotHint();
            if (canShowUPHint == true)
            {
                ShowUnlockPlotHint();
                showedUnlockPlotHint = true;
            }
            return showedUnlockPlotHint;
        }
        
        /// <summary>
        /// Needs three things: the VIP hint's own cooldown has passed, the user has made an in-app
        /// purchase, and VIP time is not active right now.
        /// </summary>
        bool CheckCanShowVIPHint()
        {
            bool retValue = false;

            // The cooldown is measured from the stored VIP hint time, which ShowVIPHint stamps,
            // against the same per-level spawn time used for all hints.
            if (!CanSpawnHint(SCUserDetailsManager.Instance.GetVIPHintSpawnTime()) || SCUserDetailsManager.Instance.HasMadeInApp() == false)
            {return retValue;}

            if (SCVIPManager.Instance.IsVIPTimeActive())
            {return retValue;}

            retValue = true;

            return retValue;
        }

        /// <summary>
        /// Needs all of these: terrain group 24 unlocked, the academy hint cooldown passed, enough
        /// time since the last character upgrade ended, no character in training, and some
        /// character able to upgrade.
        /// </summary>
        bool CheckCanShowAcademyTrainingHint()
        {
            bool retValue = false;

            // Example: current time 1000, last upgrade end 700 and a configured interval of 300
            // give 300, which passes the >= test below.
            double timeInterval = SCGameTimeManager.Instance().GetCurrentTime() - SCUserDetailsManager.Instance.GetLastCharUpgradeEndTime();

            bool canSpawnHint = CanSpawnHint(SCUserDetailsManager.Instance.GetAcademyTrainingHintSpawnTime());
            bool academyUnlocked = SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(24);
            // The && chain short-circuits, so SCAcademyManager is only queried once the cheaper
            // unlock, cooldown and interval tests have passed.
            if (academyUnlocked && canSpawnHint && timeInterval >= SCGameVariablesConfigManager.Instance().GetAcademyHintSpawnInterval() &&
                SCAcademyManager.Instance().IsAnyCharUnderTraining() == false && SCAcademyManager.Instance().CanUpgradeCharToNextLevel() == true)
                retValue = true;

            return retValue;
        }

        /// <summary>
        /// Mirrors the academy check, using terrain group 25, the workshop hint time, the last
        /// entity upgrade end time and SCWorkshopManager state.
        /// </summary>
        bool CheckCanShowWorkshopHint()
        {
            bool retValue = false;

            double timeInterval = SCGameTimeManager.Instance().GetCurrentTime() - SCUserDetailsManager.Instance.GetLastEntityUpgradeEndTime();

            bool canSpawnHint = CanSpawnHint(SCUserDetailsManager.Instance.GetWorkshopHintSpawnTime());
            bool workshopUnlocked = SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(25);
            if (workshopUnlocked && canSpawnHint && timeInterval >= SCGameVariablesConfigManager.Instance().GetWorkshopHintSpawnInterval() &&
                SCWorkshopManager.Instance().IsAnyEntityBeingUpgraded() == false && SCWorkshopManager.Instance().CanUpgradeEntityToNextLevel() == true)
                retValue = true;

            return retValue;
        }

        /// <summary>
        /// The VIP cooldown is stamped when the hint is shown, not when it is tapped, so an ignored
        /// hint still restarts the VIP wait.
        /// </summary>
        void ShowVIPHint()
        {
            mHintInfo.mIsShowingVIPHint = true;
            SCUserDetailsManager.Instance.SetVIPHintSpawnTime(SCGameTimeManager.Instance().GetCurrentTime());
            mHintInfo.mHintType = SCHintSystemHintType.eSCHintSystemHintTypeVIP;
            UserInterfaceScene interfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene;
            if (interfaceScene != null)
            {
                // The control is told which hint to display through the enum value cast to int.
                interfaceScene.ShowHintControl((int)mHintInfo.mHintType);
            }
        }

        /// <summary>
        /// Any existing tutorial with this id is removed first. The step is then shown only if it
        /// has not been completed, so a finished step is removed and not shown again.
        /// </summary>
        void ExecuteVIPHint()
        {
            SCTutorialManager.Instance().RemoveTutorialWithId(1517u);

            if (!SCTutorialManager.Instance().IsTutorialStepCompleted(1517u))
            {
                SCTutorialManager.Instance().ShowTutorialStep(1517u);
            }
        }

        /// <summary>
        /// Sets the type and showing flag and stamps the academy cooldown, like ShowVIPHint does
        /// for VIP.
        /// </summary>
        void ShowAcademyTrainingHint()
        {
			mHintInfo.mHintType = SCHintSystemHintType.eSCHintSystemHintTypeAcademyTraining;
			mHintInfo.mIsShowingAcademyTrainingHint = true;
			SCUserDetailsManager.Instance.SetAcademyTrainingHintSpawnTime(SCGameTimeManager.Instance().GetCurrentTime());
			UserInterfaceScene interfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene;
			if (interfaceScene != null)
			{
				interfaceScene.ShowHintControl ((int)mHintInfo.mHintType);
			}
        }

        /// <summary>
        /// Same remove-then-show-if-incomplete sequence, for tutorial id 1518.
        /// </summary>
        void ExecuteAcademyTrainingHint()
        {
            SCTutorialManager.Instance().RemoveTutorialWithId(1518u);

			if (!SCTutorialManager.Instance().IsTutorialStepCompleted(1518u))
			{
				SCTutorialManager.Instance().ShowTutorialStep(1518u);
			}
        }

        /// <summary>
        /// Workshop counterpart of ShowAcademyTrainingHint, stamping the workshop cooldown.
        /// </summary>
        void ShowWorkshopHint()
        {
            mHintInfo.mHintType = SCHintSystemHintType.eSCHintSystemHintTypeWorkshop;
            mHintInfo.mIsShowingWorkshopHint = true;
            SCUserDetailsManager.Instance.SetWorkshopHintSpawnTime(SCGameTimeManager.Instance().GetCurrentTime());
            UserInterfaceScene interfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene;
            if (interfaceScene != null)
            {
                interfaceScene.ShowHintControl((int)mHintInfo.mHintType);
            }
        }

        /// <summary>
        /// Same remove-then-show-if-incomplete sequence, for tutorial id 1519.
        /// </summary>
        void ExecuteWorkshopHint()
        {
            SCTutorialManager.Instance().RemoveTutorialWithId(1519u);

            if (!SCTutorialManager.Instance().IsTutorialStepCompleted(1519u))
            {
                SCTutorialManager.Instance().ShowTutorialStep(1519u);
            }
        }

		/// <summary>
		/// First requires an empty soil plot. Then, scanning orders oldest first, it looks for an
		/// unfulfilled deliverable whose ingredients include a dwarf or medium crop that is short
		/// in stock, not yet hinted too often, and affordable in goodies. The ingredient list
		/// covers the recipe's direct items plus, one level down, the items of any under-cooked
		/// sub-recipe.
		/// </summary>
		bool CheckCanShowGrowCropHint()
		{
			bool retValue = false;
			bool isPlotAvailable = false;

			List<SCGameObject> gameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeFarmItems,
                                                                                                        (uint)SCFarmItemSubTypes.eSCFarmItemTypeSoil, false);

            // Only the first plot with no sub-objects is used; later empty plots are not
            // considered.
            for (int objectIndex = 0; objectIndex < gameObjects.Count; objectIndex++)
			{
				SCGameObject gameObject = gameObjects[objectIndex];
				if (gameObject != null && gameObject.GetSubObjects().Count == 0)
				{
					mHintInfo.mSoilPlotId = (int)gameObject.GetObjectID();
					isPlotAvailable = true;
					break;
				}
			}
			// With no empty plot the orders are not examined at all. mSoilPlotId may still hold a
			// value from an earlier call.
			if (!isPlotAvailable)
				return retValue;

			List<SCOrder> sortedOrderList = GetSortedOrderList();
			foreach (SCOrder order in sortedOrderList)
			{
				// The list is sorted oldest first, so a failing order means the ones after it are
				// newer. The break ends the whole scan at the first order placed too recently.
				bool canSpawnHint = CanSpawnHint(order.GetOrderPlaceTime());
				if (canSpawnHint == false)
				{break;}

				List<SCDeliverableItem> deliverableItems = order.GetOrderDetails();
				uint deliverableItemCount = (uint)deliverableItems.Count;
				for (int deliverableItemIndex = 0; deliverableItemIndex < deliverableItemCount; deliverableItemIndex++)
				{
					int currentCountOfDeliverableItem = 0;

					Dictionary<uint, uint> cookedRecipes = SCGameStateManager.Instance.GetCookedRecipes();
					if (cookedRecipes.ContainsKey((uint)deliverableItems[deliverableItemIndex].mRecipeID))
						currentCountOfDeliverableItem = (int)cookedRecipes[(uint)deliverableItems[deliverableItemIndex].mRecipeID];

					bool isDeliverableItemFullfilled = false;
					// Example: an order for 3 of a recipe with 1 cooked is unfulfilled, so its
					// ingredients are examined; with 3 or more cooked, the deliverable is skipped.
					if (currentCountOfDeliverableItem >= (int)deliverableItems[deliverableItemIndex].mCount)
						isDeliverableItemFullfilled = true;

					if (isDeliverableItemFullfilled == false)
					{
						//Order not completed.
						SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeRecipe,
                                                                                              deliverableItems[deliverableItemIndex].mRecipeID);
						if (gameEntity != null)
						{
							List<SCAssociatedItemInfo> associatedItems = gameEntity.GetAssociatedItems();

							// A separate list is built so sub-recipe ingredients can be appended
							// without changing the entity's own associated items list.
							List<SCAssociatedItemInfo> associatedItemsCopy = new List<SCAssociatedItemInfo>();
							associatedItemsCopy.InsertRange(associatedItemsCopy.Count,associatedItems);

                            // The loop runs over the original list, so the items appended to the
                            // copy are never expanded again. The search goes only one sub-recipe
                            // level deep.
                            for (int assocItemIndex = 0; assocItemIndex < associatedItems.Count; assocItemIndex++)
							{
								//add recipe associated items for level 2
                                SCGameEntity assocGameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)associatedItems[assocItemIndex].mItemID);
								if (assocGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
								{
                                    int assocCurrentCount = 0;
                                    if (cookedRecipes.ContainsKey(assocGameEntity.GetEntityID()))
                                        assocCurrentCount = (int)cookedRecipes[assocGameEntity.GetEntityID()];

                                    // Example: an order for 2, where each unit needs 3 of a
                                    // sub-recipe, needs 6. With 4 cooked, 4 < 6, so the
                                    // sub-recipe's ingredients are appended.
                                    if (assocCurrentCount < (int)deliverableItems[deliverableItemIndex].mCount * associatedItems[assocItemIndex].mCount)
								    	associatedItemsCopy.InsertRange(associatedItemsCopy.Count,assocGameEntity.GetAssociatedItems());
								}
							}
							for (int associatedItemIndex = 0; associatedItemIndex < associatedItemsCopy.Count; associatedItemIndex++)
							{
								SCGameEntity associatedItem = SCGameEntityManager.Instance.GetGameEntity((uint)associatedItemsCopy[associatedItemIndex].mItemID);

								int currentCountOfIngredient = 0;
								// Example: 2 of an ingredient per unit and an order count of 3
								// require 6.
								int requiredCountOfIngredient = associatedItemsCopy[associatedItemIndex].mCount * (int)deliverableItems[deliverableItemIndex].mCount;
								if (associatedItem.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
								{
                                    // Only these two crop subtypes can trigger the hint. Other
                                    // farm items and non-farm ingredients are passed over.
                                    if (associatedItem.GetEntitySubType() == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropDwarf || associatedItem.GetEntitySubType() == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropMedium)
									{
										if (SCGameStateManager.Instance.GetAvailableIngredients().ContainsKey((uint)associatedItemsCopy[associatedItemIndex].mItemID))
											currentCountOfIngredient = (int)SCGameStateManager.Instance.GetAvailableIngredients()[(uint)associatedItemsCopy[associatedItemIndex].mItemID];
										int req = 0;
										// The shortfall is clamped at zero. Example: 6 required
										// and 4 held give a shortfall of 2; at 5 goodies per crop,
										// req is 10.
										int diff = requiredCountOfIngredient > currentCountOfIngredient ? requiredCountOfIngredient - currentCountOfIngredient : 0;
										if (diff > 0)
											req = diff * associatedItem.GetGoodiesRequired();
										int haveGoodies = SCUserDetailsManager.Instance.GetGoodiesCount();
										// Counts how often this order was already hinted for this
										// recipe and crop pair. UpdateOrderHintInfo adds to it
										// when the hint is tapped.
										int plantedHintCount = order.GetItemCountFromHintInfo(deliverableItems[deliverableItemIndex].mRecipeID, associatedItemsCopy[associatedItemIndex].mItemID);
										// Needs fewer repeats than the configured limit, an actual
										// shortfall, and enough goodies. With 10 goodies needed
										// and 8 held, the ingredient is skipped.
										if (plantedHintCount < SCGameVariablesConfigManager.Instance().GetSameHintRepeatCount() && requiredCountOfIngredient > currentCountOfIngredient && haveGoodies >= req)
										{
											retValue = true;

                                            // These three ids are what UpdateOrderHintInfo later
                                            // uses to record the tap against the right order and
                                            // crop.
                                            mHintInfo.mTableAreaId = (int)order.GetAreaID();

                                            mHintInfo.mOrderRecipeId = (int)gameEntity.GetEntityID();

                                            mHintInfo.mGrowCropEntityId = (int)associatedItem.GetEntityID();

											break;
										}
									}
								}
							}
						}
					}
					// Once an ingredient qualifies, the checks here and at the order level leave
					// both outer loops with the ids already stored.
					if (retValue)
						break;
				}
				if (retValue)
					break;
			}

			return retValue;
		}

		/// <summary>
		/// Unlike most Show methods, this sets neither a showing flag nor a per-hint spawn time.
		/// Repeats are limited by order age and the per-order repeat count instead.
		/// </summary>
		void ShowGrowCropHint()
		{
            mHintInfo.mHintType = SCHintSystemHintType.eSCHintSystemHintTypeGrowCrop;
			UserInterfaceScene interfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene;
			if (interfaceScene != null)
			{
                interfaceScene.ShowHintControl((int)mHintInfo.mHintType);
            }
		}

        /// <summary>
        /// The tap is recorded first, so the per-order repeat count seen by the next grow-crop
        /// check includes this hint.
        /// </summary>
        void ExecuteGrowCropHint()
		{
            UpdateOrderHintInfo();

			SCTutorialManager.Instance().RemoveTutorialWithId(1511u);

			if (!SCTutorialManager.Instance().IsTutorialStepCompleted(1511u))
			{
                SCTutorialManager.Instance().ShowTutorialStep(1511u);
			}
        }

        /// <summary>
        /// For each unfulfilled deliverable of each old-enough order, it first tries the ordered
        /// recipe itself, then falls back to its under-cooked sub-recipes. A candidate qualifies
        /// only if its ingredients are on hand, its repeat count is under the limit, and its first
        /// station's first object has an unlocked idle slot.
        /// </summary>
        bool CheckCanShowStartCookingHint()
        {
            bool retValue = false;

            List<SCOrder> sortedOrderList = GetSortedOrderList();

            // The order list is built before this guard, but no order is examined while a cooking
            // hint is still showing.
            if (mHintInfo.mIsShowingRecipeCookHint)
            {return false;}
            
            foreach (SCOrder order in sortedOrderList)
            {
                if (CanSpawnHint(order.GetOrderPlaceTime()) == false)
                {break;}

                List<SCDeliverableItem> deliverableItems = order.GetOrderDetails();
                uint deliverableItemCount = (uint)deliverableItems.Count;
                for (int deliverableItemIndex = 0; deliverableItemIndex < deliverableItemCount; deliverableItemIndex++)
                {
                    int currentCountOfDeliverableItem = 0;

                    Dictionary<uint, uint> cookedRecipes = SCGameStateManager.Instance.GetCookedRecipes();
                    if (cookedRecipes.ContainsKey((uint)deliverableItems[deliverableItemIndex].mRecipeID))
                        currentCountOfDeliverableItem = (int)cookedRecipes[(uint)deliverableItems[deliverableItemIndex].mRecipeID];

                    bool isDeliverableItemFullfilled = false;
                    if (currentCountOfDeliverableItem >= (int)deliverableItems[deliverableItemIndex].mCount)
                        isDeliverableItemFullfilled = true;

                    if (isDeliverableItemFullfilled == false)
                    {
                        //Order not completed.
                        SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeRecipe,
                                                                                               deliverableItems[deliverableItemIndex].mRecipeID);
                        if (gameEntity != null)
                        {
                            // Only the remaining amount is checked. Example: an order for 3 with 1
                            // cooked asks whether ingredients for 2 are available.
                            bool hasRequiredItemToCook = CheckHasRequiredItemToCook(gameEntity, (int)deliverableItems[deliverableItemIndex].mCount - currentCountOfDeliverableItem);
                            if(hasRequiredItemToCook)
                            {
                                // For the direct recipe the repeat record is keyed by the recipe
                                // id twice. This matches the pair UpdateOrderHintInfo adds when
                                // mRecipeToCookId equals mOrderRecipeId.
                                int orderRecipeHintCount = order.GetItemCountFromHintInfo(deliverableItems[deliverableItemIndex].mRecipeID, (int)deliverableItems[deliverableItemIndex].mRecipeID);
                                int stationId = 0;
                                // Only the recipe's first station is used. With no stations, the
                                // lookup below searches objects of entity id 0.
                                if (gameEntity.GetStations().Count > 0)
                                    stationId = gameEntity.GetStations()[0];
                                List<SCGameObject> gameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)stationId);
                                // Only the first placed object of the station entity is checked,
                                // even when several exist.
                                if (orderRecipeHintCount < SCGameVariablesConfigManager.Instance().GetSameHintRepeatCount() && gameObjects.Count > 0)
                                {
                                    SCCookingStationObject cookingStationObj =
                                        (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId(gameObjects[0].GetObjectID());
                                    if (cookingStationObj != null)
                                    {
                                        List<SCSlotCookInfo> slotCookInfoList = cookingStationObj.GetSlotCookInfos();
                                        for (int scIndex = 0; scIndex < slotCookInfoList.Count; scIndex++)
                                        {
                                            SCSlotCookInfo slotCookInfo = slotCookInfoList[scIndex];
                                            // The first slot that is both unlocked and idle wins,
                                            // and its index is stored for the cooking UI.
                                            if (slotCookInfo.mIsUnlocked && slotCookInfo.mCookState == SCCookStates.eSCCookStateIdle)
                                            {
                                                mHintInfo.mTableAreaId = (int)order.GetAreaID();

                                                mHintInfo.mApplianceId = (int)gameObjects[0].GetObjectID();

                                                mHintInfo.mOrderRecipeId = (int)gameEntity.GetEntityID();

                                                mHintInfo.mRecipeToCookId = (int)gameEntity.GetEntityID();

                                                mHintInfo.mSlotIndex = scIndex;

                                                retValue = true;
                                                break;
                                            }    
                                        }   
                                    }
                                }
                            }

                            // The sub-recipe pass runs only when the direct recipe produced no
                            // hint for this deliverable.
                            if (retValue == false && gameEntity != null)
                            {
                                List<SCAssociatedItemInfo> associatedItems = gameEntity.GetAssociatedItems();
                                for (int assocItemIndex = 0; assocItemIndex < associatedItems.Count; assocItemIndex++)
                                {
                                    int assocRecipeId = associatedItems[assocItemIndex].mItemID;
                                    int assocRecipeCount = associatedItems[assocItemIndex].mCount;
                                    SCGameEntity assocGameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)assocRecipeId);
                                    if (assocGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
                                    {
                                        // The deliverable's count variable is reused here to hold
                                        // the sub-recipe's cooked count.
                                        currentCountOfDeliverableItem = 0;
                                        if (cookedRecipes.ContainsKey((uint)assocRecipeId))
                                            currentCountOfDeliverableItem = (int)cookedRecipes[(uint)assocRecipeId];

                                        bool isAsscoDeliverableItemFullfilled = false;
                                        // Example: an order for 2 at 3 sub-recipe units each needs
                                        // 6. With 4 cooked it is unfulfilled, and 2 is passed as
                                        // the remaining amount on the next line.
                                        if (currentCountOfDeliverableItem >= (int)deliverableItems[deliverableItemIndex].mCount * assocRecipeCount)
                                            isAsscoDeliverableItemFullfilled = true;

                                        if (isAsscoDeliverableItemFullfilled == false)
                                        {
                                            if (assocGameEntity != null)
                                            {
                                                bool hasRequireItemToCook = CheckHasRequiredItemToCook(assocGameEntity, (int)deliverableItems[deliverableItemIndex].mCount * assocRecipeCount - currentCountOfDeliverableItem);
                                                if (hasRequireItemToCook)
                                                {
                                                    // The repeat record for a sub-recipe is keyed by the
                                                    // ordered recipe and the sub-recipe, so each
                                                    // sub-recipe has its own limit per order recipe.
                                                    int assocOrderRecipeHintCount = order.GetItemCountFromHintInfo(gameEntity.GetEntityID(), (int)assocGameEntity.GetEntityID());
                                                    int stationId = 0;
                                                    if (assocGameEntity.GetStations().Count > 0)
                                                        stationId = assocGameEntity.GetStations()[0];
                                                    List<SCGameObject> gameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)stationId);
                                                    if (assocOrderRecipeHintCount < SCGameVariablesConfigManager.Instance().GetSameHintRepeatCount() && gameObjects.Count > 0)
                                                    {
                                                        SCCookingStationObject cookingStationObj =
                                                        (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId(gameObjects[0].GetObjectID());
                                                        if (cookingStationObj != null)
                                                        {
                                                            List<SCSlotCookInfo> slotCookInfoList = cookingStationObj.GetSlotCookInfos();
                                                            for (int scIndex = 0; scIndex < slotCookInfoList.Count; scIndex++)
                                                            {
                                                                SCSlotCookInfo slotCookInfo = slotCookInfoList[scIndex];
                                                                if (slotCookInfo.mIsUnlocked && slotCookInfo.mCookState == SCCookStates.eSCCookStateIdle)
                                                                {
                                                                    mHintInfo.mTableAreaId = (int)order.GetAreaID();

                                                                    mHintInfo.mApplianceId = (int)gameObjects[0].GetObjectID();

                                                                    mHintInfo.mOrderRecipeId = (int)gameEntity.GetEntityID();

                                                                    // mRecipeToCookId differs from mOrderRecipeId here,
                                                                    // which tells the UI and UpdateOrderHintInfo that
                                                                    // the sub-recipe is the one to cook.
                                                                    mHintInfo.mRecipeToCookId = (int)assocGameEntity.GetEntityID();

                                                                    mHintInfo.mSlotIndex = scIndex;

                                                                    retValue = true;
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }

                                                if(retValue)
                                                    break;
                                            }
                                        }

                                    }
                                }
                            }
                        }
                    }
                    if (retValue)
                        break;
                }
                if (retValue)
                    break;
            }
            return retValue;
        }

        /// <summary>
        /// The showing flag set here is what blocks further cooking checks and what
        /// CheckAndResetIfShowingRecipeCookHint tests. No per-hint cooldown time is stamped.
        /// </summary>
        void ShowStartCookingHint()
        {
            mHintInfo.mHintType = SCHintSystemHintType.eSCHintSystemHintTypeCooking;
            mHintInfo.mIsShowingRecipeCookHint = true;
            UserInterfaceScene interfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene;
            if (interfaceScene != null)
            {
                interfaceScene.ShowHintControl((int)mHintInfo.mHintType);
            }
        }

        /// <summary>
        /// The tap is recorded against the order, then mCanExecuteRecipeCookHint is raised so code
        /// reading GetCanExecuteRecipeCookHint can carry out the cook.
        /// </summary>
        void ExecuteStartCookingHint()
        {
            UpdateOrderHintInfo();
            mHintInfo.mCanExecuteRecipeCookHint = true;	
			SCTutorialManager.Instance().RemoveTutorialWithId(1512u);

			if (!SCTutorialManager.Instance().IsTutorialStepCompleted(1512u))
			{
				SCTutorialManager.Instance().ShowTutorialStep(1512u);
			}
        }
        
        /// <summary>
        /// Finds the oldest order whose deliverables are all cooked in full, whose place time is
        /// old enough, and whose deliver-hint count is under the limit. Unlike the other order
        /// scans, a too-recent order does not end the loop here; the next order is tried.
        /// </summary>
        bool CheckCanShowDeliverOrderHint()
        {
            bool retValue = false;
            List<SCOrder> sortedOrderList = GetSortedOrderList();

            foreach (SCOrder order in sortedOrderList)
            {
                List<SCDeliverableItem> deliverableItems = order.GetOrderDetails();
                uint deliverableItemCount = (uint)deliverableItems.Count;

                // Starts as true, so an order with no deliverables counts as completed.
                bool isCompleted = true;

                for (int deliverableItemIndex = 0; deliverableItemIndex < deliverableItemCount; deliverableItemIndex++)
                {
                    int currentCountOfDeliverableItem = 0;

                    Dictionary<uint, uint> cookedRecipes = SCGameStateManager.Instance.GetCookedRecipes();
                    if (cookedRecipes.ContainsKey(deliverableItems[deliverableItemIndex].mRecipeID))
                        currentCountOfDeliverableItem = (int)cookedRecipes[deliverableItems[deliverableItemIndex].mRecipeID];

                    isCompleted = false;
                    // A deliverable with mCount 0 never counts as complete. Example: needing 2
                    // with 2 cooked passes; needing 0 fails.
                    if (currentCountOfDeliverableItem >= (int)deliverableItems[deliverableItemIndex].mCount && deliverableItems[deliverableItemIndex].mCount != 0)
                        isCompleted = true;  
                    
                    if(isCompleted == false)
                    {
                        break;
                    }
                }
                if (isCompleted && CanSpawnHint(order.GetOrderPlaceTime()) && CanSpawnOrderHint(order, SCHintSystemHintType.eSCHintSystemHintTypeDeliverOrder))
                {
                    mHintInfo.mTableAreaId = (int)order.GetAreaID();
                    // The order's area id is passed as the table object id from which the order
                    // wheel is resolved.
                    SetOrderWheelId(order.GetAreaID());
                    retValue = true;
                    break;
                }
            }

            return retValue;
        }

        /// <summary>
        /// The showing flag set here is what CheckAndResetIfShowingDeliverOrderHint tests.
        /// </summary>
        void ShowDeliverOrderHint()
        {
            mHintInfo.mIsShowingDeliverOrderHint = true;
            mHintInfo.mHintType = SCHintSystemHintType.eSCHintSystemHintTypeDeliverOrder;
            UserInterfaceScene interfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene;
            if (interfaceScene != null)
            {
                interfaceScene.ShowHintControl((int)mHintInfo.mHintType);
            }
        }

        /// <summary>
        /// UpdateOrderHintInfo increments the order wheel count of matching orders before the
        /// tutorial opens. The tutorial itself is shown only while some order is pending.
        /// </summary>
        void ExecuteDeliverOrderHint()
        {
            UpdateOrderHintInfo();
            List<SCOrder> sortedOrderList = GetSortedOrderList();
            if (sortedOrderList.Count > 0)
            {
                SCTutorialManager.Instance().RemoveTutorialWithId(1513u);

                if (!SCTutorialManager.Instance().IsTutorialStepCompleted(1513u))
                {
                    SCTutorialManager.Instance().ShowTutorialStep(1513u);
                }
            }
        }

        /// <summary>
        /// Looks for the first appliance entity from list argument 1 that is unlocked at the
        /// current level, below its maximum placed quantity, and cheaper than the player's coins.
        /// </summary>
        bool CheckCanShowPlaceApplianceHint()
        {
            bool retValue = false;

            if (!CanSpawnHint(SCUserDetailsManager.Instance.GetPlaceApplianceHintSpawnTime()))
            {return retValue;}
            // Example with a repeat limit of 3: a count of 2 gives 3 > 3, false, so the check
            // continues; a count of 3 gives 4 > 3 and stops. At most three taps are allowed until
            // ResetPlaceApplianceHintCount.
            if (SCUserDetailsManager.Instance.GetPlaceApplicanceHintCount() + 1 > SCGameVariablesConfigManager.Instance().GetSameHintRepeatCount())
            {return retValue;}

            List<SCGameEntity> gameEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeAppliance, 1);
            for (int i = 0; i < gameEntities.Count; i++)
            {
                SCGameEntity gameEntity = gameEntities[i];
                SCGameEntityTypes gameEntityType = gameEntity.GetEntityType();
                uint levelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
                uint unlockLevel = (uint)gameEntity.GetUnlockLevel();
                if (unlockLevel <= levelNumber)
                {
                    int objectCount = SCGameObjectManager.Instance.GetObjectCountOfEntity(gameEntity);
                    uint gameEntitySubType = gameEntity.GetEntitySubType();
                    int maxQuantity = (int)SCGameEntityManager.Instance.GetMaxQuantityOfEntity(gameEntityType, (int)gameEntitySubType, (int)levelNumber);
                    if (objectCount < maxQuantity)
                    {
                        int priceCoins = gameEntity.GetPriceCoins();
                        int coinsBalance = SCUserDetailsManager.Instance.GetCoinsCount();
                        // The test is strictly greater. Example: 500 coins with a price of 500
                        // does not qualify; 501 coins does.
                        if (coinsBalance > priceCoins)
                        {
                            retValue = true;
                            // An entity id is stored here, not a placed object id as the cooking
                            // hint stores.
                            mHintInfo.mApplianceId = (int)gameEntity.GetEntityID();
                            break;
                        }
                    }
                }
            }

            return retValue;
        }

        /// <summary>
        /// The cooldown is stamped when the hint is shown; the repeat count only rises when it is
        /// tapped.
        /// </summary>
        void ShowPlaceApplianceHint()
        {
            SCUserDetailsManager.Instance.SetPlaceApplianceHintSpawnTime(SCGameTimeManager.Instance().GetCurrentTime());
            mHintInfo.mHintType = SCHintSystemHintType.eSCHintSystemHintTypePlaceAppliance;
            UserInterfaceScene interfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene;
            if (interfaceScene != null)
            {
                interfaceScene.ShowHintControl((int)mHintInfo.mHintType);
            }
        }

        void ExecutePlaceApplianceHint()
        {
            SCUserDetailsManager.Instance.SetPlaceApplicanceHintCount(SCUserDetailsManager.Instance.GetPlaceApplicanceHintCount() + 1);
            SCTutorialManager.Instance().RemoveTutorialWithId(1514u);

            if (!SCTutorialManager.Instance().IsTutorialStepCompleted(1514u))
            {
                SCTutorialManager.Instance().ShowTutorialStep(1514u);
            }
        }

        /// <summary>
        /// Setting the count back to 0 makes the place-appliance hint available again, subject to
        /// its cooldown.
        /// </summary>
        public void ResetPlaceApplianceHintCount()
        {
            SCUserDetailsManager.Instance.SetPlaceApplicanceHintCount(0);
        }

        /// <summary>
        /// Checks decorative subtype 1 at the current level first. If that fails and the
        /// constructed garden restaurant level minus one is above zero, it checks subtype 34 at a
        /// level reduced by that amount.
        /// </summary>
        bool CheckCanShowPlaceTableHint()
        {
            bool retValue = false;

            if (!CanSpawnHint(SCUserDetailsManager.Instance.GetPlaceTableHintSpawnTime()))
            {return retValue;}

            int levelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            int maxQuantity = (int)SCGameEntityManager.Instance.GetMaxQuantityOfEntity(SCGameEntityTypes.eSCGameEntityTypeDecorative, 1, levelNumber);
            List<SCGameObject> gameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 1, false);
            int objectCount = gameObjects.Count;

            int priceCoins = 0;
            int coinsBalance = 0;
            // With no placed object, price and balance both stay 0, so 0 >= 0 passes and only the
            // quantity test decides.
            if (objectCount > 0)
            {
                priceCoins = gameObjects[0].GetGameEntityRef().GetPriceCoins();
                coinsBalance = SCUserDetailsManager.Instance.GetCoinsCount();
            }

            // The coins test here is >=, so a balance equal to the price qualifies, unlike the
            // appliance and unlock-plot checks.
            if (maxQuantity > objectCount && coinsBalance >= priceCoins)
            {
                retValue = true;
            }

            if (!retValue)
            {
                //Locked table might exists
                int nLUnlockLevel=0;
                // Example: a constructed level of 3 gives an offset of 2, so a player on level 10
                // is checked as level 8.
                nLUnlockLevel = SCGameStateManager.Instance.GetGardenRestaurantContructedLevel() - 1;
                if(nLUnlockLevel>0)
                {
                    levelNumber -= nLUnlockLevel;
                    maxQuantity = (int)SCGameEntityManager.Instance.GetMaxQuantityOfEntity(SCGameEntityTypes.eSCGameEntityTypeDecorative, 34, levelNumber);
                    gameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 34, false);
                    objectCount = gameObjects.Count;
                    
                    priceCoins = 0;
                    coinsBalance = 0;
                    if (objectCount > 0)
                    {
                        priceCoins = gameObjects[0].GetGameEntityRef().GetPriceCoins();
                        coinsBalance = SCUserDetailsManager.Instance.GetCoinsCount();
                    }
                    
                    if (maxQuantity > objectCount && coinsBalance >= priceCoins)
                    {
                        retValue = true;
                    }
                }
                
            }
            return retValue;
        }

        /// <summary>
        /// Stamps the place-table cooldown and shows the control with the place-table type.
        /// </summary>
        void ShowPlaceTableHint()
        {
            SCUserDetailsManager.Instance.SetPlaceTableHintSpawnTime(SCGameTimeManager.Instance().GetCurrentTime());
            mHintInfo.mHintType = SCHintSystemHintType.eSCHintSystemHintTypePlaceTable;
            UserInterfaceScene interfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene;
            if (interfaceScene != null)
            {
                interfaceScene.ShowHintControl((int)mHintInfo.mHintType);
            }
        }

        /// <summary>
        /// Same remove-then-show-if-incomplete sequence, for tutorial id 1515.
        /// </summary>
        void ExecutePlaceTableHint()
        {
            SCTutorialManager.Instance().RemoveTutorialWithId(1515u);

            if (!SCTutorialManager.Instance().IsTutorialStepCompleted(1515u))
            {
                SCTutorialManager.Instance().ShowTutorialStep(1515u);
            }
        }

        /// <summary>
        /// After the cooldown and repeat-count gates, it walks the terrain group ids allowed at the
        /// current level and star rating. It picks the first still-locked group, other than 34 and
        /// 35, that has a subtype-8 terrain object in state zero and costs less than the player's
        /// coins.
        /// </summary>
        bool CheckCanShowUnlockPlotHint()
        {
            bool retValue = false;

            if (!CanSpawnHint(SCUserDetailsManager.Instance.GetUnlockPlotHintSpawnTime()))
            {return retValue;}
            // Same repeat-count rule as the appliance hint: count + 1 must not exceed the
            // configured repeat count.
            if(SCUserDetailsManager.Instance.GetUnlockPlotHintCount() + 1 > SCGameVariablesConfigManager.Instance().GetSameHintRepeatCount())
            {return retValue;}

            List<SCGameObject> gameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain, 8, false);
            int tpCount = gameObjects.Count;

            int levelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            int starLevel = (int)SCUserDetailsManager.Instance.GetStarRating();
            List<int>  validTpIds = SCTerrainPlotConfigManager.Instance().GetTerrainPlotToUnlockTillNow(levelNumber, starLevel);
            int coinsBalance = SCUserDetailsManager.Instance.GetCoinsCount();

            foreach (int validTpId in validTpIds)
            {
                if (SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(validTpId) == false &&
                    validTpId != 34 && validTpId != 35)
                {
                    for (int tpObjectIndex = 0; tpObjectIndex < tpCount; tpObjectIndex++)
                    {
                        SCGameObject obj = gameObjects[tpObjectIndex];
                        if (obj.GetTerrainGroupID() == validTpId && obj.GetObjectState() == SCGameObjectStates.eSCGameObjectStateZero)
                        {
                            int priceCoins = SCTerrainPlotConfigManager.Instance().GetUnlockConstructionCostForTerrainPlot(validTpId);
                            // The test is strictly greater. Example: an unlock cost of 1000 needs
                            // at least 1001 coins.
                            if (coinsBalance > priceCoins)
                            {
                                retValue = true;
                                // The object id, not the group id, is stored for
                                // GetHintSystemUnlockPlotObjectId.
                                mHintInfo.mUnlockPlotObjectId = (int)obj.GetObjectID();
                                break;
                            }
                        }                        
                    }   
                }

                if (retValue)
                {break;}
            }

            return retValue;
        }

        void ShowUnlockPlotHint()
        {
            SCUserDetailsManager.Instance.SetUnlockPlotHintSpawnTime(SCGameTimeManager.Instance().GetCurrentTime());
            mHintInfo.mHintType = SCHintSystemHintType.eSCHintSystemHintTypeUnlockPlot;
            UserInterfaceScene interfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene;
            if (interfaceScene != null)
            {
                interfaceScene.ShowHintControl((int)mHintInfo.mHintType);
            }
        }

        void ExecuteUnlockPlotHint()
        {
            SCUserDetailsManager.Instance.SetUnlockPlotHintCount(SCUserDetailsManager.Instance.GetUnlockPlotHintCount() + 1);
            SCTutorialManager.Instance().RemoveTutorialWithId(1516u);

            if (!SCTutorialManager.Instance().IsTutorialStepCompleted(1516u))
            {
                SCTutorialManager.Instance().ShowTutorialStep(1516u);
            }
        }

        /// <summary>
        /// Setting the count back to 0 makes the unlock-plot hint available again, subject to its
        /// cooldown.
        /// </summary>
        public void ResetUnlockPlotHintCount()
        {
            SCUserDetailsManager.Instance.SetUnlockPlotHintCount(0);
        }

        /// <summary>
        /// Combines pending orders from the regular and garden order wheels into one list, then
        /// sorts it by place time using CompareOrderTime.
        /// </summary>
        List<SCOrder> GetSortedOrderList()
        {
            List<SCOrder> sortedOrderList = SCOrderManager.Instance.GetPendingOrders(SCApplianceSubTypes.eSCApplianceOrderWheel);
            List<SCOrder> gardenOrderList = SCOrderManager.Instance.GetPendingOrders(SCApplianceSubTypes.eSCApplianceGardenOrderWheel);
            sortedOrderList.InsertRange(sortedOrderList.Count, gardenOrderList);
            sortedOrderList.Sort(CompareOrderTime);

            return sortedOrderList;
        }

        public int CompareOrderTime(SCOrder order1, SCOrder order2)
        {
            // Compares the first order's place time against the second, so the list sorts oldest
            // first. Every order scan that breaks on CanSpawnHint depends on this: once one order
            // is too recent, every later order is newer, and stopping early skips none that would
            // pass.
            return order1.GetOrderPlaceTime().CompareTo(order2.GetOrderPlaceTime());
        }

        /// <summary>
        /// True only when strictly more than the level's spawn time has passed since inTime.
        /// Example: with 120 for the level and inTime 900, a current time of 1000 gives 100, false;
        /// 1021 gives 121, true.
        /// </summary>
        bool CanSpawnHint(double inTime)
        {
            bool retValue = false;

            double timeInterval = SCGameTimeManager.Instance().GetCurrentTime() - inTime;
            int levelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            int hintSpawnTimeForLevel = SCHintSystemConfigManager.Instance().GetHintSpawnTimeForLevel(levelNumber);
            if (timeInterval > hintSpawnTimeForLevel)
            {
                retValue = true;
            }   

            return retValue;
        }

        /// <summary>
        /// Only the deliver-order type reads a stored count. For any other type the count stays 0,
        /// so the result is true whenever the repeat limit is above zero.
        /// </summary>
        bool CanSpawnOrderHint(SCOrder inOrder, SCHintSystemHintType inType)
        {
            bool retValue = false;

            int count = 0;
            if (inType == SCHintSystemHintType.eSCHintSystemHintTypeDeliverOrder)
            {
                count = inOrder.GetHintOrderWheelCount();
            }

            if (count < SCGameVariablesConfigManager.Instance().GetSameHintRepeatCount())
            {
                retValue = true;
            }

            return retValue;
        }

        /// <summary>
        /// Returns true unless some associated item is short. Sub-recipes are compared against
        /// cooked recipes, other items against available ingredients, each needing per-unit count
        /// times inReqCount. An empty list, or an inReqCount of 0 or less, gives true.
        /// </summary>
        bool CheckHasRequiredItemToCook(SCGameEntity inGameEntity, int inReqCount)
        {
            bool retValue = true;
            List<SCAssociatedItemInfo> associatedItems = inGameEntity.GetAssociatedItems();
            for (int assocItemIndex = 0; assocItemIndex < associatedItems.Count; assocItemIndex++)
            {
                SCGameEntity assocGameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)associatedItems[assocItemIndex].mItemID);

                int currentCountOfIngredient = 0;
                // Example: 2 per unit with inReqCount 3 requires 6; holding 5 makes the method
                // return false.
                int requiredCountOfIngredient = associatedItems[assocItemIndex].mCount * inReqCount;
                if (assocGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
                {
                    currentCountOfIngredient = 
                        (int)(SCGameStateManager.Instance.GetCookedRecipes().ContainsKey((uint)associatedItems[assocItemIndex].mItemID) ? 
                                           SCGameStateManager.Instance.GetCookedRecipes()[(uint)associatedItems[assocItemIndex].mItemID] : 0);

                    if(requiredCountOfIngredient > currentCountOfIngredient)
                    {
                        retValue = false;
                        break;
                    }
                }
                else
                {
                    if (SCGameStateManager.Instance.GetAvailableIngredients().ContainsKey((uint)associatedItems[assocItemIndex].mItemID))
                        currentCountOfIngredient = 
                            (int)(SCGameStateManager.Instance.GetAvailableIngredients().ContainsKey((uint)associatedItems[assocItemIndex].mItemID) ? 
                          SCGameStateManager.Instance.GetAvailableIngredients()[(uint)associatedItems[assocItemIndex].mItemID] : 0);

                    if (requiredCountOfIngredient > currentCountOfIngredient)
                    {
                        retValue = false;
                        break;
                    }
                }
            }
            return retValue;
        }

        /// <summary>
        /// Records the tapped hint on every pending order whose area matches mTableAreaId, not only
        /// the order the check picked. An area id of 0 records nothing.
        /// </summary>
        void UpdateOrderHintInfo()
        {
            List<SCOrder> sortedOrderList = GetSortedOrderList();

            foreach (SCOrder order in sortedOrderList)
            {
                if (mHintInfo.mHintType == SCHintSystemHintType.eSCHintSystemHintTypeGrowCrop)
                {
                    if (mHintInfo.mTableAreaId != 0 && order.GetAreaID() == (uint)mHintInfo.mTableAreaId)
                    {
                        // This pair, order recipe and crop entity, is the one
                        // CheckCanShowGrowCropHint reads back with GetItemCountFromHintInfo.
                        order.AddToHintInfo((uint)mHintInfo.mOrderRecipeId, mHintInfo.mGrowCropEntityId);
                    }
                }
                else if (mHintInfo.mHintType == SCHintSystemHintType.eSCHintSystemHintTypeCooking)
                {
                    if (mHintInfo.mTableAreaId != 0 && order.GetAreaID() == (uint)mHintInfo.mTableAreaId)
                    {
                        // This pair matches the cooking check's lookups: recipe and recipe for a
                        // direct cook, order recipe and sub-recipe for a sub-recipe cook.
                        order.AddToHintInfo((uint)mHintInfo.mOrderRecipeId, mHintInfo.mRecipeToCookId);
                    }
                }
                else if (mHintInfo.mHintType == SCHintSystemHintType.eSCHintSystemHintTypeDeliverOrder)
                {
                    if (mHintInfo.mTableAreaId != 0 && order.GetAreaID() == (uint)mHintInfo.mTableAreaId)
                    {
                        // This count is what CanSpawnOrderHint compares against the repeat limit
                        // for deliver-order hints.
                        order.AddToHintOrderWheelCount();
                    }
                }
            }
        }

        /// <summary>
        /// Resolves which order wheel object to target from the table's entity subtype. Subtype 34
        /// maps to the first appliance of subtype 6, and any other subtype to the first of subtype
        /// 2. An id of 0, or no matching appliance, leaves mOrderWheelId unchanged.
        /// </summary>
        void SetOrderWheelId(uint inTableObjectId)
        {
            if (inTableObjectId > 0)
            {
                SCGameObject table = SCGameObjectManager.Instance.GetGameObjectFromId(inTableObjectId);
                SCGameEntity tableEntity = table.GetGameEntityRef();
                if (tableEntity.GetEntitySubType() == 34)
                {
                    List<SCGameObject> objs = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeAppliance, 6, false);
                    if (objs.Count > 0)
                    {
                        mHintInfo.mOrderWheelId = (int)objs[0].GetObjectID();
                    }
                }
                else
                {
                    List<SCGameObject> objs = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeAppliance, 2, false);
                    if (objs.Count > 0)
                    {
                        mHintInfo.mOrderWheelId = (int)objs[0].GetObjectID();
                    }
                }
            }
        }

        /// <summary>
        /// The single instance created by Instance(); it is never set back to null in the code
        /// shown.
        /// </summary>
        private static SCHintSystemManager mHintSystemManager = null;

        /// <summary>
        /// Game time of the last successful spawn. UpdateHintSystem measures its interval from this
        /// value.
        /// </summary>
        double                              mHintSpawnTime; 
		/// <summary>
		/// Accumulates frame deltas between the five-second checks.
		/// </summary>
		double								mDeltaTime;
        /// <summary>
        /// True from a successful spawn until a tap or reset, and blocks timed spawns in the
        /// meantime.
        /// </summary>
        bool                                mIsShowingHint;
        /// <summary>
        /// Shared target ids, hint type and showing flags. The CheckCanShow methods write it, and
        /// the Show, Execute, UpdateOrderHintInfo and public accessors read it.
        /// </summary>
        SCHintInfo                          mHintInfo;
    }
}

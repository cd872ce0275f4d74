/*
 * Holds the state of a single hint as public fields: ids of related game objects, flags for which
 * hint kinds are showing, a slot index and the hint type. ResetInfo returns an instance to its
 * empty state, so it can be reused.
 */
namespace StarChef
{
    public class SCHintInfo
    {
        public int mTableAreaId;

        public int mSoilPlotId;

        public int mOrderRecipeId;

        public int mRecipeToCookId;

        public int mGrowCropEntityId;

        public int mApplianceId;

        public int mUnlockPlotObjectId;

        public int mOrderWheelId;

        public bool mCanExecuteRecipeCookHint;

        public bool mIsShowingRecipeCookHint;

        public bool mIsShowingDeliverOrderHint;

        public bool mIsShowingVIPHint;

        public bool mIsShowingAcademyTrainingHint;

        public bool mIsShowingWorkshopHint;

        /// <summary>
        /// Its cleared value is -1 rather than the 0 used by the ids; both the initializer and
        /// ResetInfo set it.
        /// </summary>
        public int mSlotIndex = -1;

        public SCHintSystemHintType mHintType;

        public SCHintInfo()
        {
            // Runs the same clearing as a later reset, so a new instance matches a reset one.
            this.ResetInfo();
        }

        /// <summary>
        /// Sets the listed ids to 0, the flags to false, the slot to -1 and the type to none.
        /// </summary>
        public void ResetInfo()
        {
            this.mTableAreaId = 0;
            this.mGrowCropEntityId = 0;
            this.mSoilPlotId = 0;
            this.mApplianceId = 0;
            this.mOrderRecipeId = 0;
            this.mSlotIndex = -1;
            this.mUnlockPlotObjectId = 0;
            this.mOrderWheelId = 0;
            this.mCanExecuteRecipeCookHint = false;
            this.mIsShowingRecipeCookHint = false;
            this.mIsShowingDeliverOrderHint = false;
            this.mIsShowingVIPHint = false;
            this.mIsShowingAcademyTrainingHint = false;
            this.mIsShowingWorkshopHint = false;
            this.mHintType = SCHintSystemHintType.eSCHintSystemHintTypeNone;
        }
    }
}

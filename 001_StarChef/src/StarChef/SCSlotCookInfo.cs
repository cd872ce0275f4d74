namespace StarChef
{
    /// <summary>
    /// Plain data holder with public fields; defaults are zero, false or the first enum value until
    /// something sets them.
    /// </summary>
    public class SCSlotCookInfo
    {
        // core cook stuff
        public uint mCurrentCapacity;
        public uint mSelectedRecipeID;
        public uint mSelectedCountToCook;
        public double mCookStartTime;
        public uint mTotalCookTime;
        public SCCookStates mCookState;
        public bool mCookStateNeedsUIUpdate;

        // lock info
        public bool mIsUnlocked = false;
        /// <summary>
        /// Kept separate from mIsUnlocked so a fresh unlock can be told apart from one already
        /// unlocked.
        /// </summary>
        public bool mIsJustUnlockedNow = false;

        // these are for the instantiated kitchen slot appliance when it refreshes
        public bool mIsUpdatedInAppliance;
    }
}

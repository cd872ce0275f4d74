namespace StarChef
{
	/// <summary>
	/// Per-slot state for the process menu, with counts and times held as unsigned values except
	/// the remaining time.
	/// </summary>
	public class SCSlotProcessInfo
	{
		public uint											mCurrentCapacity;							// Process Menu - Capacity Size
		public uint											mSelectedIngreID;							// Process Menu - Ingredient ID 
		public uint											mSelectedNextIngreID;						// Process Menu - Next Ingredient ID For Multiple Process Completion
		public uint											mSelectedCountToProcess;					// Process Menu - Count of Ingredients to Process 
		public uint											mTotalProcessTime;							// Process Menu - Total Process Time   
		public uint											mTotalGainCount;							// Process Menu - Total Gain Count
		public double 										mProcessStartTime;							// Process Start Time
		/// <summary>
		/// Signed, unlike the other time fields, so it can hold values below zero.
		/// </summary>
		public int											mRemainingTime;								// Process Remaining time
		public bool											mIsUnlocked;								// Check Process Unlocked
		public bool											mIsCustomerPresent;							// Process Customer Present , Kitchen Helper
	}
}

/*
 * Defines the serializable records that are stored in the session and counter files, which are
 * written with BinaryFormatter and so need [Serializable].
 */
using System;
using UnityEngine;

namespace SegTar
{
	/// <summary>
	/// SegTar mobile learning types.
	/// 
	/// </summary>
	#region MLTypes
	[Serializable]
	public class SessionDayData
	{
		public DateTime mDate;
		public long[]   mHrSlotSessionLengths;
		public int[]    mHrSlotSessionCount;
		public int      mDayOfWeek;
		public int      mSessionCount;
		
		public SessionDayData()
		{
			// Both arrays are indexed by UTC hour, 0 to 23, and hold seconds and session counts.
			mHrSlotSessionLengths = new long[STMLConstants.kMaxHourSlotsPerDay];
			mHrSlotSessionCount   = new int[STMLConstants.kMaxHourSlotsPerDay];
			
			for(int i = 0; i < STMLConstants.kMaxHourSlotsPerDay; i++)
			{
				mHrSlotSessionLengths[i] = 0;
				mHrSlotSessionCount[i]   = 0;
			}
			
			mDayOfWeek = -1;			
		}
	}

	[Serializable]
	public class CurrencyActivityData
	{
		/// <summary>
		/// -1 marks a currency whose numeric value has not yet been set, and such entries are left
		/// out of the activity message.
		/// </summary>
		public int    mCurrencyNumericValue		= -1;
		public string mCurrencyTextValue		= null;

		public uint mSinkCount					= 0;
		public uint mSourceCount				= 0;
	}
	#endregion
}

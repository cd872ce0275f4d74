/*
 * Maps level numbers to hint spawn times read from the "hnt_sys" JSON array.
 * SCHintSystemConfigManager is a lazily created singleton whose InitFromJSON clears its list of
 * SCHintLevelInfo entries and rebuilds it. The lookups then pick the last entry whose level does
 * not exceed the level asked for.
 */
using System;
using System.Collections.Generic;

namespace StarChef
{
	public class SCHintLevelInfo
	{
		private int mLevelNum;
		private int mHintSpawnTime;

		/// <summary>
		/// These defaults, level 1 and spawn time 600, stay in place for any key the JSON entry
		/// omits.
		/// </summary>
		public SCHintLevelInfo()
		{
			mLevelNum = 1;
			mHintSpawnTime = 600;
			
		}

		public void InitFromJSON(Dictionary<string, object> inJsonValue)
		{
			if(inJsonValue != null)
			{
				if(inJsonValue.ContainsKey("lvl"))
				{
					mLevelNum = Convert.ToInt32(inJsonValue["lvl"]);
				}
				if(inJsonValue.ContainsKey("hnt_spn_tim"))
				{
					mHintSpawnTime = Convert.ToInt32(inJsonValue["hnt_spn_tim"]);
				}
			}
		}

		public int GetLevelNumber()
		{
			return mLevelNum;
		}
		
		public int GetHintSpawnTime()
		{
			return mHintSpawnTime;
		}
		
	}

	public class SCHintSystemConfigManager
	{
		private static SCHintSystemConfigManager mInstance = null;
		protected List<SCHintLevelInfo>		mHintLevelList;

		protected SCHintSystemConfigManager()
		{
			mHintLevelList = new List<SCHintLevelInfo>();

		}
		public static SCHintSystemConfigManager Instance()
		{
			if (mInstance == null)
			{
				mInstance = new SCHintSystemConfigManager();
			}
			return mInstance;
		}


		private void DeleteInstance()
		{
			mHintLevelList.Clear();
		}

		/// <summary>
		/// Clearing first means each call replaces the previous levels instead of adding to them,
		/// even when the input is null or lacks "hnt_sys".
		/// </summary>
		public void InitFromJSON(Dictionary<string, object> inJsonValue)
		{
			DeleteInstance();
			if(inJsonValue != null)
			{
				if(inJsonValue.ContainsKey("hnt_sys"))
				{
					List<object> consumerCoinsArray = inJsonValue["hnt_sys"] as List<object>;
					for(int i= 0; i<consumerCoinsArray.Count; i++)
					{
						Dictionary<string, object> consumerGoldJsonDict = consumerCoinsArray[i] as Dictionary<string,object>;

						SCHintLevelInfo hintLevelInfo = new SCHintLevelInfo();
						hintLevelInfo.InitFromJSON(consumerGoldJsonDict);
						
						mHintLevelList.Add(hintLevelInfo);
					}
				}
			}
		}

		/// <summary>
		/// Entries are expected in ascending level order. The scan keeps the latest entry at or
		/// below inLevelNumber and stops at the first higher one. Example: with entries at levels 1
		/// and 5, level 3 gives the level-1 entry. Returns null when the list is empty or the first
		/// entry is above the level.
		/// </summary>
		public SCHintLevelInfo GetHintLevelInfo(int inLevelNumber)
		{
			SCHintLevelInfo hintLevelInfo = null;
			
			for(int i=0; i<mHintLevelList.Count; ++i)
			{
				if(mHintLevelList[i].GetLevelNumber() <= inLevelNumber)
				{
					hintLevelInfo = mHintLevelList[i];
				}
				else
				{
					break;
				}
			}
			return hintLevelInfo;
		}

		/// <summary>
		/// Walks the list the same way as GetHintLevelInfo but returns the spawn time, or 0 when no
		/// entry applies.
		/// </summary>
		public int GetHintSpawnTimeForLevel(int inLevelNumber)
		{
			int inSpawnTimeInSeconds = 0;
			for(int i=0; i<mHintLevelList.Count; ++i)
			{
				if(mHintLevelList[i].GetLevelNumber() <= inLevelNumber)
				{
					inSpawnTimeInSeconds = mHintLevelList[i].GetHintSpawnTime();
				}
				else
				{
					break;
				}
			}
			return inSpawnTimeInSeconds;
		}

	}
}

/*
 * Keeps a process-wide list of wine counter fill settings, one entry per level threshold, parsed
 * from a JSON array. LoadFromJson replaces the whole list, and GetWineCouterFillInfo returns the
 * last entry whose level_num does not exceed the requested level. That lookup expects the JSON
 * entries in ascending level_num order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace StarChef
{
	public class SCWineCounterFillInfoManager
	{
		//---------------------------------------------------------------------------------------------
		protected List<SCWineCtrFillInfo> mWineCounterFillInfos;

		//---------------------------------------------------------------------------------------------
		static readonly SCWineCounterFillInfoManager instance = new SCWineCounterFillInfoManager();

		public static SCWineCounterFillInfoManager Instance
		{
			get
			{
				return instance;
			}
		}

		//---------------------------------------------------------------------------------------------
		public SCWineCounterFillInfoManager()
		{
			mWineCounterFillInfos = new List<SCWineCtrFillInfo>();
		}

		//---------------------------------------------------------------------------------------------
		~SCWineCounterFillInfoManager()
		{
			mWineCounterFillInfos.Clear();
		}

		//---------------------------------------------------------------------------------------------
		public virtual void LoadFromJson(List<object> inJsonValue)
		{
			// Each load replaces earlier entries, and a null input leaves the list empty.
			mWineCounterFillInfos.Clear();

			if (null != inJsonValue)
			{
				for (int infoIndex = 0; infoIndex < inJsonValue.Count; infoIndex++)
				{
					// Every element must be a Dictionary<string, object>; any other element gives
					// null here and the ContainsKey call below throws.
					Dictionary<string, object> infoJson = inJsonValue[infoIndex] as Dictionary<string, object>;
					SCWineCtrFillInfo ctrFillInfo = new SCWineCtrFillInfo();

					// Any key missing from the entry leaves its field at 0.
					ctrFillInfo.mLevelNumber = 0;
					ctrFillInfo.mFruitCountIncRete = 0;
					ctrFillInfo.mFruitUseIncRete = 0;
					ctrFillInfo.mRecipeCountIncRete = 0;
					ctrFillInfo.mRecipeUseIncRete = 0;
					ctrFillInfo.mCoinGainIncRate = 0;

					if (infoJson.ContainsKey("level_num"))
					{
						// Convert.ToInt32 rounds a fractional JSON number to the nearest even
						// integer, so 12.5 becomes 12 and 13.5 becomes 14.
						ctrFillInfo.mLevelNumber = Convert.ToInt32(infoJson["level_num"]);
					}
					if (infoJson.ContainsKey("fruit_cnt_inc_rate"))
					{
						ctrFillInfo.mFruitCountIncRete = Convert.ToInt32(infoJson["fruit_cnt_inc_rate"]);
					}

					if (infoJson.ContainsKey("fruit_use_rate"))
					{
						ctrFillInfo.mFruitUseIncRete = Convert.ToInt32(infoJson["fruit_use_rate"]);
					}

					if (infoJson.ContainsKey("recipe_cnt_inc_rate"))
					{
						ctrFillInfo.mRecipeCountIncRete = Convert.ToInt32(infoJson["recipe_cnt_inc_rate"]);
					}

					if (infoJson.ContainsKey("recipe_use_rate"))
					{
						ctrFillInfo.mRecipeUseIncRete = Convert.ToInt32(infoJson["recipe_use_rate"]);
					}

					if (infoJson.ContainsKey("earning_inc_rate"))
					{
						ctrFillInfo.mCoinGainIncRate = Convert.ToInt32(infoJson["earning_inc_rate"]);
					}

					// Both lists are always created and stay empty when their key is absent.
					ctrFillInfo.mFruitList = new List<int>();
					if (infoJson.ContainsKey("fruit_list"))
					{
						List<object> fruitList = infoJson["fruit_list"] as List<object>;
						for (int fruitIndex = 0; fruitIndex < fruitList.Count; fruitIndex++ )
						{
							ctrFillInfo.mFruitList.Add(Convert.ToInt32(fruitList[fruitIndex]));
						}
					}

					ctrFillInfo.mRecipeList = new List<int>();
					if (infoJson.ContainsKey("recipe_list"))
					{
						List<object> recipeList = infoJson["recipe_list"] as List<object>;
						for (int recipeIndex = 0; recipeIndex < recipeList.Count; recipeIndex++)
						{
							ctrFillInfo.mRecipeList.Add(Convert.ToInt32(recipeList[recipeIndex]));
						}
					}

					mWineCounterFillInfos.Add(ctrFillInfo);
				}
			}
		}

		//---------------------------------------------------------------------------------------------
		public SCWineCtrFillInfo GetWineCouterFillInfo(int inLevel)
		{
			// This fresh instance is returned when the list is empty or the first entry's level is
			// already above inLevel.
			SCWineCtrFillInfo retCtrFillInfo = new SCWineCtrFillInfo();

			for (int filInfoIndex = 0; filInfoIndex < mWineCounterFillInfos.Count; filInfoIndex++)
			{
				SCWineCtrFillInfo ctrFillInfo = mWineCounterFillInfos[filInfoIndex];
				// With levels 1, 5, 10 and inLevel 7, the entries for 1 and 5 are taken and 10
				// stops the scan, so the level-5 entry is returned. With unsorted data the scan
				// stops at the first larger level.
				if (ctrFillInfo.mLevelNumber <= inLevel)
				{
					retCtrFillInfo = ctrFillInfo;
				}
				else
				{
					break;
				}
			}

			return retCtrFillInfo;
		}
	};
}

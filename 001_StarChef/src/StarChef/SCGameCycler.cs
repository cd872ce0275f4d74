/*
 * Enums and small structs used around game start-up: the theme, the loading stages, tag ids for
 * the intro scene, and records for new intro items and achieved goals.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace StarChef
{
	public enum SCGameTheme
	{
		eSCGameThemeDefault = 0,
		eSCGameThemeChristmas = 1,
		eSCGameThemeWinter = 2,
		eSCGameThemeChinese = 3,
	}
	
	/// <summary>
	/// Values follow declaration order from None (0) to Done (10), so inserting a stage renumbers
	/// every stage after it.
	/// </summary>
	public enum SCGameLoadingStage
	{
		eSCGameLoadingStageNone = 0,
		eSCGameLoadingStageRequestServerTime,
		eSCGameLoadingStageRequestConfig,
		eSCGameLoadingStageReadConfig,
		eSCGameLoadingStageReadProfile,
		eSCGameLoadingStageLoadTerrain,
		eSCGameLoadingStageLoadProfile,
		eSCGameLoadingStageLoadMisc,
		eSCGameLoadingStageDownloadAsset,
		eSCGameLoadingStageDownloadInitialAsset,
		eSCGameLoadingStageDone,
	}
	
	public enum SCIntroSceneTags
	{
		eSCIntroSceneServerMarkText = 6969,
		eSCIntroSceneLoadingText = 6957,
		eSCIntroSceneTipsText = 6958,
		eSCIntroSceneServerIDText = 6970,
		eSCIntroSceneLogText = 6971,
		eSCIntroSceneProgressBar = 11280,
	}
	// Login Manager Structs
	internal struct SCNewIntroItemsInfo
	{
		public String mVersion;
		public List<Int32> mItemList;
	}
	
	// LocalNotification Manager Structs
	public struct SCGoalAcheivedInfo
	{
		public String mGoalType;
		public Int32 mStarValue;
	}
	
	
}

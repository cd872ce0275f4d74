/*
 * Data for the loading screen tips and the daily login bonus. A tip pairs a key string with a
 * category number, and the categories split players into level bands. The key constants name each
 * tip. Everything here is a value type or a constant, with no behavior.
 */
using System;

namespace StarChef
{
	/// <summary>
	/// A tip record. mTipCategory is a plain Int32, so an SCLoadingTipCategory value has to be cast
	/// before it can be stored here.
	/// </summary>
	public struct SCLoadingTipInfo
	{
		public String mTipKey;
		public Int32 mTipCategory;
	}
	
	public enum SCLoadingTipCategory
	{
		eSCLoadingTipCategoryGeneric = 0,
		eSCLoadingTipCategoryLvl1To4,
		eSCLoadingTipCategoryLvl5To10,
		eSCLoadingTipCategoryLvl11To20,
		eSCLoadingTipCategoryLvl21To30,
		eSCLoadingTipCategoryLvl31To40,
		eSCLoadingTipCategoryLvl41To50,
		eSCLoadingTipCategoryLvl50Above,
	}
	
	/// <summary>
	/// Holds only constants, which belong to the type itself, so each key is read as
	/// SCLoadingTipKey.name without creating an instance.
	/// </summary>
	public struct SCLoadingTipKey
	{
		public const String genTipAddMoreTable = "GEN_TIP_0001";
		public const String genTipAddNewAppl = "GEN_TIP_0002";
		
		public const String genTipLgnFB = "GEN_TIP_0005";
		
		public const String l5T10SelAtChfStrFrStemTble = "LVL_5_10_TIP_0001";
		public const String l5T10SelAtChfStrFrRerig = "LVL_5_10_TIP_0002";
		public const String l5T10SelAtChfStr = "LVL_5_10_TIP_0003";
		
		public const String l11T20HireChef = "LVL_11_20_TIP_0001";
		public const String l11T20AddMorFrnds = "LVL_11_20_TIP_0002";
		public const String l11T20AddMorDecor = "LVL_11_20_TIP_0003";
		public const String l11T20AdPlotToAdMrTbleAndDecor = "LVL_11_20_TIP_0004";
		public const String l11T20AdPlotToAdMrTbleAndAppl = "LVL_11_20_TIP_0005";
		public const String l11T20TakHlpFrmJoe = "LVL_11_20_TIP_0009";
		public const String l11T20CnstrtWinCntr = "LVL_11_20_TIP_0010";
		
		public const String l21T30CnstrtPrkgLot = "LVL_21_30_TIP_0002";
		public const String l21T30CollCashPrkgLot = "LVL_21_30_TIP_0003";
		
		public const String l31T40UseCatTruck = "LVL_31_40_TIP_0001";
		public const String l31T40ErnCatBonus = "LVL_31_40_TIP_0002";
		
		public const String l41T50ConstGardRest = "LVL_41_50_TIP_0001";
		
		public const String l50AboveHostPoolParty = "LVL_50_ABOVE_TIP_0001";
	}
	
	public enum SCLoginBonusManagerTags
	{
		eSCDailyBonusNone = 0,
		eSCDailyBonusSameDay = 1,
		eSCDailyBonusConsecutiveDay = 2,
		eSCDailyBonusNonConsecutiveDay = 3,
	}
}

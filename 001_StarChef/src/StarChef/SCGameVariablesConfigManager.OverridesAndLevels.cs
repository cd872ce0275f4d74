using System;
using System.Collections.Generic;

namespace StarChef
{
	/// <summary>
	/// The segment-targeting overrides, and the game variables that depend on the player's current
	/// level (the entry of a level table is the last one at or below that level).
	/// </summary>
	public partial class SCGameVariablesConfigManager
	{
		/// <summary>
		/// Order selection settings sent by segment targeting (the "order_ai_info" file). They
		/// replace the ones loaded before and the config's values of the same keys. The analytics
		/// dimension records whether any entry arrived.
		/// </summary>
		public void LoadSegTarOverrideForOrderLogic(Dictionary<string, object> inJsonValue)
		{
			if (inJsonValue != null)
			{
				mOrderLogicOverride = new Dictionary<string, object>(inJsonValue);
				if (mOrderLogicOverride.Count > 0)
					SCEventManager.Instance.SetRobinhoodConfigOverrideCustomDimension("Robinhood_Order_Logic");
				else
					SCEventManager.Instance.SetRobinhoodConfigOverrideCustomDimension("Default_Config");
			}
		}

		/// <summary>
		/// Order now settings sent by segment targeting (the "joe_service_info" file). The same
		/// object also goes to SCOrderNowConfigManager, which records the analytics dimension.
		/// </summary>
		public void LoadSegTarOverrideForOrderNow(Dictionary<string, object> inJsonValue)
		{
			if (inJsonValue != null)
			{
				mOrderNowOverride = new Dictionary<string, object>(inJsonValue);
			}
		}

		/// <summary>
		/// Sale settings sent by segment targeting (the "sales_info" file): the sale switches
		/// replace the config's, and the sale frequencies go to SCSaleInfoConfigManager as its
		/// override, which records the analytics dimension.
		/// </summary>
		public void LoadSegTarOverrideForSales(Dictionary<string, object> inJsonValue)
		{
			if (inJsonValue != null)
			{
				mSalesOverride = new Dictionary<string, object>(inJsonValue);
				SCSaleInfoConfigManager.Instance.InitFromJSONForOverride(inJsonValue);
			}
		}

		protected int GetCurrentLevel()
		{
			return (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
		}

		protected Dictionary<string, object> GetCurrentLevelEntry(string inTableKey)
		{
			return GetTierEntry(inTableKey, "level_number", GetCurrentLevel());
		}

		public int GetMaxItemsInOrderForCurrentLevel()
		{
			return GetLevelTableValue("max_items_in_order_for_current_level", GetCurrentLevel());
		}

		public int GetHelpRequestServeXPForLevel()
		{
			return GetLevelTableValue("help_request_serve_xp_for_level", GetCurrentLevel());
		}

		/// <summary>
		/// The speed-up price of a time, from the "time_linear_info" entry of the current level for
		/// the purpose, or for eSCPurposeGeneral when the purpose has none. The entry prices
		/// "base_minute" minutes (and anything shorter) at "cash_for_minute", an hour at
		/// "cash_for_hour", a day at "cash_for_day" and a week at "cash_for_week"; times in between
		/// are priced on the straight line between the two points around them, longer times at the
		/// week's rate, and the price is rounded up. For example, with 1 minute at 1, an hour at 20,
		/// a day at 260 and a week at 1000, 30 minutes cost 11 and 12 hours cost 135.
		/// </summary>
		public uint GetEquivalentCashForTime(uint inSeconds, SCTimeLinearType inPurpose)
		{
			uint cash = 0;
			SCTimeLinearInfo info = GetTimeLinearInfo(inPurpose);
			if (info == null && inPurpose != SCTimeLinearType.eSCPurposeGeneral)
			{
				info = GetTimeLinearInfo(SCTimeLinearType.eSCPurposeGeneral);
			}
			if (info != null && inSeconds > 0)
			{
				double minutes = inSeconds / 60.0;
				double[] pointMinutes = { info.mBaseMinute, 60.0, 1440.0, 10080.0 };
				double[] pointCash = { info.mCashForMinute, info.mCashForHour, info.mCashForDay, info.mCashForWeek };
				double price = pointCash[0];
				if (minutes > pointMinutes[3])
				{
					price = pointCash[3] * minutes / pointMinutes[3];
				}
				else
				{
					for (int i = 1; i < pointMinutes.Length; i++)
					{
						if (minutes > pointMinutes[i - 1] && minutes <= pointMinutes[i])
						{
							price = pointCash[i - 1] + (pointCash[i] - pointCash[i - 1]) * (minutes - pointMinutes[i - 1]) / (pointMinutes[i] - pointMinutes[i - 1]);
							break;
						}
					}
				}
				cash = (uint)Math.Ceiling(price);
			}
			return cash;
		}

		protected SCTimeLinearInfo GetTimeLinearInfo(SCTimeLinearType inPurpose)
		{
			Dictionary<string, object> entry = null;
			int level = GetCurrentLevel();
			List<Dictionary<string, object>> entries = GetTable("time_linear_info");
			for (int i = 0; i < entries.Count; i++)
			{
				if (GetEntryInt(entries[i], "p_type") == (int)inPurpose && GetEntryInt(entries[i], "level_number") <= level)
				{
					entry = entries[i];
				}
			}
			if (entry == null)
			{
				return null;
			}
			SCTimeLinearInfo info = new SCTimeLinearInfo();
			info.mLevelNumber = GetEntryInt(entry, "level_number");
			info.mBaseMinute = GetEntryInt(entry, "base_minute");
			info.mCashForMinute = GetEntryInt(entry, "cash_for_minute");
			info.mCashForHour = GetEntryInt(entry, "cash_for_hour");
			info.mCashForDay = GetEntryInt(entry, "cash_for_day");
			info.mCashForWeek = GetEntryInt(entry, "cash_for_week");
			info.mPType = inPurpose;
			return info;
		}

		protected SCGoodiesInfo GetGoodiesInfo(Dictionary<string, object> inEntry)
		{
			SCGoodiesInfo info = new SCGoodiesInfo();
			info.mLevelNumber = GetEntryInt(inEntry, "level_number");
			info.mMaxLimit = GetEntryInt(inEntry, "max_limit");
			info.mTimeInterval = GetEntryInt(inEntry, "time_interval");
			info.mCashEquivalent = GetEntryInt(inEntry, "cash_equivalent");
			info.mLevelCashEquivalent = GetEntryInt(inEntry, "level_cash_equivalent");
			return info;
		}

		/// <summary>
		/// Goodies limit of the current level.
		/// </summary>
		public uint GetGoodiesMaxCount()
		{
			return (uint)GetGoodiesInfo(GetCurrentLevelEntry("goodies_info")).mMaxLimit;
		}

		/// <summary>
		/// Cash for goodies: "cash_equivalent" cash a goodie at the current level.
		/// </summary>
		public uint GetEquivalentCashForGoodies(uint inGoodies)
		{
			return (uint)(inGoodies * GetGoodiesInfo(GetCurrentLevelEntry("goodies_info")).mCashEquivalent);
		}

		/// <summary>
		/// The first "goodies_info" entry whose limit is above the player's limit: the step that
		/// cash can buy before its level.
		/// </summary>
		protected SCGoodiesInfo GetNextGoodiesInfo()
		{
			return GetGoodiesInfo(GetNextTierEntry("goodies_info", "max_limit", SCUserDetailsManager.Instance.GetMaxLimitOfGoodies(false)));
		}

		/// <summary>
		/// The next goodies limit that cash can buy; 0 when the player has the last one.
		/// </summary>
		public uint GetNextGoodiesMaxLimit()
		{
			return (uint)GetNextGoodiesInfo().mMaxLimit;
		}

		public uint GetNextGoodiesMaxLimitLevel()
		{
			return (uint)GetNextGoodiesInfo().mLevelNumber;
		}

		public uint GetCashValueToIncreaseMaxLimit()
		{
			return (uint)GetNextGoodiesInfo().mLevelCashEquivalent;
		}

		/// <summary>
		/// The level of the last goodies limit step.
		/// </summary>
		public uint GetLastGoodiesMaxLimitLevel()
		{
			return (uint)GetGoodiesInfo(GetLastTierEntry("goodies_info")).mLevelNumber;
		}

		/// <summary>
		/// Seconds for one goodie to refill once inGeneratedCount goodies have refilled: the
		/// "time_interval" of the last "goodies_gen_time_interval" entry whose "goodies_count" is at
		/// or below that count.
		/// </summary>
		public uint GetGoodiesRefillTime(uint inGeneratedCount)
		{
			return (uint)GetEntryInt(GetTierEntry("goodies_gen_time_interval", "goodies_count", inGeneratedCount), "time_interval");
		}

		/// <summary>
		/// Cash for coins: one cash buys "cash_equivalent" coins at the current level, rounded up.
		/// </summary>
		public uint GetEquivalentCashForCoins(uint inCoins)
		{
			int cashEquivalent = GetEntryInt(GetCurrentLevelEntry("coins_info"), "cash_equivalent");
			uint cash = 0;
			if (cashEquivalent > 0)
			{
				cash = (uint)Math.Ceiling((double)inCoins / cashEquivalent);
			}
			return cash;
		}

		protected SCCashInfo GetCashInfo()
		{
			SCCashInfo info = new SCCashInfo();
			Dictionary<string, object> entry = GetCurrentLevelEntry("cash_info");
			info.mLevelNumber = GetEntryInt(entry, "level_number");
			info.mMaxLimit = GetEntryInt(entry, "max_limit");
			info.mTimeInterval = GetEntryInt(entry, "time_interval");
			info.mLevelCashEquivalent = GetEntryInt(entry, "level_cash_equivalent");
			return info;
		}

		/// <summary>
		/// Cash given as a gift only while the player has less than this.
		/// </summary>
		public uint GetCashInfoMaxCashLimit()
		{
			return (uint)GetCashInfo().mMaxLimit;
		}

		/// <summary>
		/// Days between two cash gifts.
		/// </summary>
		public int GetCashInfoTimeInterval()
		{
			return GetCashInfo().mTimeInterval;
		}

		public int GetCashInfoLevelCashToCredit()
		{
			return GetCashInfo().mLevelCashEquivalent;
		}

		protected SCRateNowInfo GetRateNowInfo()
		{
			SCRateNowInfo info = null;
			Dictionary<string, object> entry = GetCurrentLevelEntry("rate_now_info");
			if (entry != null)
			{
				info = new SCRateNowInfo();
				info.mLevelNumber = GetEntryInt(entry, "level_number");
				info.mLevelInterval = GetEntryInt(entry, "level_interval");
				info.mGoodiesCredited = GetEntryInt(entry, "goodies_credited");
			}
			return info;
		}

		/// <summary>
		/// Asks for a rating at the level of a "rate_now_info" entry and then every
		/// "level_interval" levels (only at that level when the interval is 0).
		/// </summary>
		public bool GetCanShowRateNow()
		{
			bool canShow = false;
			SCRateNowInfo info = GetRateNowInfo();
			if (info != null)
			{
				int levelsPast = GetCurrentLevel() - info.mLevelNumber;
				canShow = levelsPast == 0 || (info.mLevelInterval > 0 && levelsPast % info.mLevelInterval == 0);
			}
			return canShow;
		}

		public int GetRateNowGoodiesCount()
		{
			SCRateNowInfo info = GetRateNowInfo();
			return info != null ? info.mGoodiesCredited : 0;
		}
	}
}

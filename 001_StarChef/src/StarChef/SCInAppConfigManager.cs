/*
 * Stores currency exchange rates from the "ers" JSON array and answers rate queries between two
 * currency codes. LoadFromJson replaces the stored list only when that key is present, and
 * GetExchangeRate scans the list.
 */
using System;
using System.Collections.Generic;

namespace StarChef
{
	public class SCInAppConfigManager
	{
		private static readonly SCInAppConfigManager instance = new SCInAppConfigManager();
		
		public static SCInAppConfigManager Instance
		{
			get
			{
				return instance;
			}
		}

		protected 			List<SCExchangeRateInfo> 	mExchangeRateInfos;

		public SCInAppConfigManager()
		{
			mExchangeRateInfos = new List<SCExchangeRateInfo>();
		}

		~SCInAppConfigManager()
		{
		}

		private void DeleteInstance()
		{
			mExchangeRateInfos.Clear();
		}
		
		//InApp Conifigs 
		public virtual void LoadFromJson(Dictionary<string, Object> inJsonValue)
		{
			if(inJsonValue != null && inJsonValue.ContainsKey("ers"))
			{
				DeleteInstance();
				List<Object> exchangeRateJsonInfos = inJsonValue["ers"] as List<Object>;
				for(int i =0; i < exchangeRateJsonInfos.Count; ++i)
				{
					SCExchangeRateInfo exchangeRateInfo = new SCExchangeRateInfo();
					exchangeRateInfo.LoadFromJson(exchangeRateJsonInfos[i] as Dictionary<string, Object>);
					mExchangeRateInfos.Add(exchangeRateInfo);
				}
			}
		}

		/// <summary>
		/// Checks every entry without stopping, so a later match overrides an earlier one. A direct
		/// pair returns its rate. A reversed pair returns the reciprocal, but only when the stored
		/// rate is above zero. Example: with USD to EUR stored at 0.8, asking for EUR to USD gives
		/// 1.25. No match gives 0.0.
		/// </summary>
		public double GetExchangeRate(string inFromISOCurrencyCode, string inToISOCurrencyCode)
		{
			double exchangeRate = 0.0;
			for(int i=0; i<mExchangeRateInfos.Count; i++)
			{
				if(mExchangeRateInfos[i].GetFromISOCurrencyCode() == inFromISOCurrencyCode && mExchangeRateInfos[i].GetToISOCurrencyCode() == inToISOCurrencyCode)
				{
					exchangeRate = mExchangeRateInfos[i].GetExchangeRate();
				}
				else if(mExchangeRateInfos[i].GetFromISOCurrencyCode() == inToISOCurrencyCode && mExchangeRateInfos[i].GetToISOCurrencyCode() == inFromISOCurrencyCode && mExchangeRateInfos[i].GetExchangeRate() > 0.0)
				{
					exchangeRate = 1.0 / mExchangeRateInfos[i].GetExchangeRate();
				}
			}
			return exchangeRate;
		}
	}
}

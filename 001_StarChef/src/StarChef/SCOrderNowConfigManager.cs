/*
 * Keeps the cash reward per order as tables of level thresholds: a base table from the main config
 * and an override table from segment targeting. Both tables belong to one eagerly created shared
 * instance. InitFromJSON rebuilds the base table and also empties the override table, so
 * LoadSegTarOverrideForOrderNow must run after it for an override to take effect.
 * GetOrderCashCountForCurrentLevel looks up the user's current level in the base table and then
 * lets the override table replace the result.
 */
using System;
using System.Collections.Generic;

namespace StarChef
{
    public class SCOrderNowConfigManager
    {
        /// <summary>
        /// Created when the type is initialized; the static readonly field makes every access
        /// return the same object.
        /// </summary>
        static readonly SCOrderNowConfigManager instance = new SCOrderNowConfigManager();

        protected List<SCOrderNowOrderLevelCashInfo> mOrderLevelCashInfoList;
        protected List<SCOrderNowOrderLevelCashInfo> mOrderLevelCashInfoOverrideList;

        //---------Singleton part------------NEVER TOUCH
        protected SCOrderNowConfigManager()
        {
            mOrderLevelCashInfoList = new List<SCOrderNowOrderLevelCashInfo>();
            mOrderLevelCashInfoOverrideList = new List<SCOrderNowOrderLevelCashInfo>();
        }

        ~SCOrderNowConfigManager()
        {
            mOrderLevelCashInfoList.Clear();
            mOrderLevelCashInfoOverrideList.Clear();
        }

        public static SCOrderNowConfigManager Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Empties both tables. InitFromJSON calls this, so the override table is lost on every
        /// base reload.
        /// </summary>
        private void DeleteInstance()
        {
            mOrderLevelCashInfoList.Clear();
            mOrderLevelCashInfoOverrideList.Clear();
        }
        //---------Singleton part------------NEVER TOUCH

        public void InitFromJSON(Dictionary<string, object> inJsonValue)
        {
            if (inJsonValue != null)
            {
                DeleteInstance();
                if (inJsonValue.ContainsKey("order_now_cash_info"))
                {
                    List<object> orderNowOrderLevelCashInfoList = inJsonValue["order_now_cash_info"] as List<object>;
                    for (int orderNowInfoCounter = 0; orderNowInfoCounter < orderNowOrderLevelCashInfoList.Count; orderNowInfoCounter++)
                    {
                        // Each entry becomes a level and cash pair; a missing level_number or cash
                        // leaves that member as constructed. Entries are appended in payload
                        // order, which GetOrderCashCountForCurrentLevel relies on.
                        Dictionary<string, object> json = orderNowOrderLevelCashInfoList[orderNowInfoCounter] as Dictionary<string, object>;
                        SCOrderNowOrderLevelCashInfo orderNowOrderLevelCashInfo = new SCOrderNowOrderLevelCashInfo();
                        if (json.ContainsKey("level_number"))
                        {
                            orderNowOrderLevelCashInfo.mLevel = Convert.ToInt32(json["level_number"]);
                        }
                        if (json.ContainsKey("cash"))
                        {
                            orderNowOrderLevelCashInfo.mCash = Convert.ToInt32(json["cash"]);
                        }
                        mOrderLevelCashInfoList.Add(orderNowOrderLevelCashInfo);
                    }
                }
            }
        }

        public void LoadSegTarOverrideForOrderNow(Dictionary<string, object> inJsonValue)
        {
            if (inJsonValue != null)
            {
                // Only the override table is replaced here; the base table loaded by InitFromJSON
                // is kept.
                mOrderLevelCashInfoOverrideList.Clear();
                bool customDimensionRequired = false;
                if (inJsonValue.ContainsKey("order_now_cash_info"))
                {
                    List<object> orderNowOrderLevelCashInfoList = inJsonValue["order_now_cash_info"] as List<object>;
                    for (int orderNowInfoCounter = 0; orderNowInfoCounter < orderNowOrderLevelCashInfoList.Count; orderNowInfoCounter++)
                    {
                        Dictionary<string, object> json = orderNowOrderLevelCashInfoList[orderNowInfoCounter] as Dictionary<string, object>;
                        SCOrderNowOrderLevelCashInfo orderNowOrderLevelCashInfo = new SCOrderNowOrderLevelCashInfo();
                        if (json.ContainsKey("level_number"))
                        {
                            orderNowOrderLevelCashInfo.mLevel = Convert.ToInt32(json["level_number"]);
                        }
                        if (json.ContainsKey("cash"))
                        {
                            orderNowOrderLevelCashInfo.mCash = Convert.ToInt32(json["cash"]);
                        }
                        mOrderLevelCashInfoOverrideList.Add(orderNowOrderLevelCashInfo);
                        customDimensionRequired = true;
                    }
                }

                // The custom dimension records whether at least one override entry was loaded; an
                // absent or empty order_now_cash_info list selects the default label.
                if (customDimensionRequired)
                    SCEventManager.Instance.SetRobinhoodConfigOverrideCustomDimension("Robinhood_Joe_Service");
                else
                    SCEventManager.Instance.SetRobinhoodConfigOverrideCustomDimension("Default_Config");
            }
        }

        /// <summary>
        /// Walks each table in stored order and keeps the cash of the last entry whose level is at
        /// or below the current level. It stops at the first higher level, so entries must be in
        /// ascending level order. Base [(1,5),(10,8),(20,12)] at level 15 gives 8; an override
        /// [(5,20)] then gives 20. If no entry applies, the result is 0.
        /// </summary>
        public int GetOrderCashCountForCurrentLevel()
        {
            uint orderCashCount = 0;
            uint currentLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            foreach (SCOrderNowOrderLevelCashInfo orderNowOrderInfo in mOrderLevelCashInfoList)
            {
                if (orderNowOrderInfo.mLevel <= currentLevel)
                {
                    orderCashCount = (uint)orderNowOrderInfo.mCash;
                }
                else
                {
                    break;
                }
            }
            // Any applicable override entry replaces the base result, even one for a lower level
            // than the base match.
            foreach (SCOrderNowOrderLevelCashInfo orderNowOrderInfo in mOrderLevelCashInfoOverrideList)
            {
                if (orderNowOrderInfo.mLevel <= currentLevel)
                {
                    orderCashCount = (uint)orderNowOrderInfo.mCash;
                }
                else
                {
                    break;
                }
            }

            return (int)orderCashCount;
        }
    }
}

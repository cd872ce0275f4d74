/*
 * Holds loading-screen tip keys grouped by integer category, filled from the "lodg_tip_info" array
 * of a parsed JSON dictionary. InitFromJson rebuilds the flat tip list and the category map
 * together, and GetLoadingTipListForCategory reads only from the map. The single shared object is
 * created lazily by Instance.
 */
using System;
using System.Collections.Generic;
using StarChef;

namespace StarChef
{
	// * Singleton
    // * loading tip configuration, data are loaded from config server
	public class SCLoadingTipConfigManager
	{
		private static SCLoadingTipConfigManager mInstance = null;

        // * member variable
        protected List<SCLoadingTipInfo> mLoadingTipInfoList;
        /// <summary>
        /// Category to tip keys, in the order they appear in the data; a key listed twice for one
        /// category is stored twice.
        /// </summary>
        protected Dictionary<int, List<string>> mLoadingTipCategoryMap;

		private SCLoadingTipConfigManager()
		{
            mLoadingTipInfoList = new List<SCLoadingTipInfo>();
            mLoadingTipCategoryMap = new Dictionary<int, List<string>>();
		}

        // * destructor
        ~SCLoadingTipConfigManager()
        {
            mLoadingTipInfoList.Clear();
            mLoadingTipInfoList = null;

            mLoadingTipCategoryMap.Clear();
            mLoadingTipCategoryMap = null;
        }

        // * clear data
        private void ClearData()
        {
            mLoadingTipInfoList.Clear();
            mLoadingTipCategoryMap.Clear();
        }

        // * get the static instance
        public static SCLoadingTipConfigManager Instance()
        {
            if(mInstance==null)
            {
                mInstance = new SCLoadingTipConfigManager();
            }

            return mInstance;
        }

        // * initialize loading tip configuration
        public void InitFromJson(Dictionary<string, object> inJsonValue)
        {
            // A null dictionary leaves the previous tips in place; any non-null one clears them
            // first, even if it lacks "lodg_tip_info".
            if(inJsonValue!=null)
            {
                ClearData();

                if(inJsonValue.ContainsKey("lodg_tip_info"))
                {
                    List<object> tipInfoList = inJsonValue["lodg_tip_info"] as List<object>;
                    for(int index=0; index<tipInfoList.Count; index++)
                    {
                        Dictionary<string, object> tipInfoItem = tipInfoList[index] as Dictionary<string, object>;

                        // * init loading tip info data
                        SCLoadingTipInfo tipInfo;
                        tipInfo = new SCLoadingTipInfo();

                        if(tipInfoItem.ContainsKey("tip_key"))
                        {
                            tipInfo.mTipKey = Convert.ToString(tipInfoItem["tip_key"]);
                        }
                        // Without "cat" the tip keeps the category SCLoadingTipInfo starts with
                        // and is grouped under that value.
                        if(tipInfoItem.ContainsKey("cat"))
                        {
                            tipInfo.mTipCategory = Convert.ToInt32(tipInfoItem["cat"]);
                        }

                        mLoadingTipInfoList.Add(tipInfo);
                        // Groups keys by category: tips (a,1), (b,2), (c,1) produce {1: [a, c], 2:
                        // [b]}.
                        if(mLoadingTipCategoryMap.ContainsKey(tipInfo.mTipCategory))
                        {
                            mLoadingTipCategoryMap[tipInfo.mTipCategory].Add(tipInfo.mTipKey);
                        }
                        else
                        {
                            mLoadingTipCategoryMap.Add(tipInfo.mTipCategory, new List<string>());
                            mLoadingTipCategoryMap[tipInfo.mTipCategory].Add(tipInfo.mTipKey);
                        }
                    }
                }
              
            }
        }

        // * return the key list of loading tips for category
        public List<string> GetLoadingTipListForCategory(int inCategory)
        {
            // A known category returns the map's own list, so edits by the caller change the
            // stored data; an unknown category gets a new empty list.
            List<string> loadingTipList = new List<string>();
            if(mLoadingTipCategoryMap != null && mLoadingTipCategoryMap.ContainsKey(inCategory))
            {
                loadingTipList = mLoadingTipCategoryMap[inCategory];
            }
            return loadingTipList;
        }
	}
}

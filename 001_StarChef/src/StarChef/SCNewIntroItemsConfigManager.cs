/*
 * Keeps a process-wide list of new-intro item sets, each pairing a version string with a list of
 * item IDs, reachable through the static Instance. InitFromJSON appends one entry per JSON object.
 * GetNewIntroItemsInfoForVersion returns a copy of the items of the first entry whose version
 * matches exactly.
 */
using System;
using System.Collections.Generic;

namespace StarChef
{
    public class SCNewIntroItemsConfigManager
    {
        /// <summary>
        /// Created once during type initialization. The public constructor still allows separate
        /// instances with their own lists.
        /// </summary>
        private static readonly SCNewIntroItemsConfigManager instance = new SCNewIntroItemsConfigManager();
        private List<SCNewIntroItemsInfo> mNewIntroItemsInfo = null;
       
        public SCNewIntroItemsConfigManager()
        {
            mNewIntroItemsInfo  = new List<SCNewIntroItemsInfo>();
        }

        public static SCNewIntroItemsConfigManager Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Entries are appended without clearing, so calling this twice keeps both sets, and
        /// version lookups keep returning the earlier match.
        /// </summary>
        public void InitFromJSON(List<System.Object> inJsonValue)
        {
            if (inJsonValue != null)
            {                
                for (int i = 0; i < inJsonValue.Count; i++)
                {
                    Dictionary<string, object> newIntroItemDict = inJsonValue[i] as Dictionary<string, object>;

                    SCNewIntroItemsInfo newIntroItemInfo = new SCNewIntroItemsInfo();
                   
                    // mItemList
                    newIntroItemInfo.mItemList = new List<int>();

                    // version
                    newIntroItemInfo.mVersion = string.Empty;
                    
                    if (newIntroItemDict.ContainsKey("ver"))
                        newIntroItemInfo.mVersion = newIntroItemDict["ver"] as string;                    
                    
                    if (newIntroItemDict.ContainsKey("itms"))
                    {                        
                        List<System.Object> itemList = newIntroItemDict["itms"] as List<System.Object>;
                        
                        for (int j = 0; j < itemList.Count; j++)
                        {
                            newIntroItemInfo.mItemList.Add(System.Convert.ToInt32(itemList[j]));
                        }

                    }
                    mNewIntroItemsInfo.Add(newIntroItemInfo);
                }
            }
        }        

        public List<int>  GetNewIntroItemsInfoForVersion(string inVersion)
        {
            List<int> retItems = new List<int>();
            foreach (SCNewIntroItemsInfo newItemsInfo in mNewIntroItemsInfo)
            {
                // String equality here is ordinal and case-sensitive, so 1.2 and 1.2.0 count as
                // different versions.
                if(newItemsInfo.mVersion == inVersion)
                {
                    // Inserting into the fresh empty list copies the items, so callers can change
                    // the result without touching stored data. With no match, an empty list is
                    // returned, never null.
                    retItems.InsertRange(0,newItemsInfo.mItemList);
                    break;
                }
            }           
            
            return retItems;
        }
    }        
}

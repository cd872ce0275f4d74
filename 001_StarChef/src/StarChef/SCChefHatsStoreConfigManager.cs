/*
 * Holds the chef hat pack catalogue as a process-wide singleton: InitFromJSON builds one
 * SCChefHatsStore per object in the "chf_hats_packs" array, and the lookup and ID-list methods
 * read that list in its JSON order. The list starts empty, so both readers work before any JSON is
 * loaded.
 */
using System.Collections.Generic;

namespace StarChef
{
    public class SCChefHatsStoreConfigManager
    {
        private List<SCChefHatsStore> mChefHatsStoreList;

        public static SCChefHatsStoreConfigManager Instance { get { return instance; } }

        private SCChefHatsStoreConfigManager()
        {
            mChefHatsStoreList = new List<SCChefHatsStore>();
        }

        ~SCChefHatsStoreConfigManager()
        {
        }

        /// <summary>
        /// The "chf_hats_packs" key is read with the dictionary indexer, so a non-null dictionary
        /// without it throws KeyNotFoundException. If the value is not a list, the previous
        /// catalogue is kept unchanged.
        /// </summary>
        public void InitFromJSON( Dictionary<string,object> inJsonValue )
        {
            if( inJsonValue != null )
            {
                List<object> chefHatsStoreList = inJsonValue[ "chf_hats_packs" ] as List<object>;
                if( chefHatsStoreList != null )
                {
                    mChefHatsStoreList = new List<SCChefHatsStore>();
                    for( int i = 0; i < chefHatsStoreList.Count; i ++ )
                    {
                        // Array entries that are not JSON objects are skipped silently, so the
                        // list can be shorter than the array.
                        Dictionary<string, object> chefHatsStoreDetailsJsonValue = chefHatsStoreList[ i ] as Dictionary<string, object>;
                        if( chefHatsStoreDetailsJsonValue != null )
                        {
                            SCChefHatsStore inventory = new SCChefHatsStore();
                            inventory.InitFromJSON( chefHatsStoreDetailsJsonValue );
                            mChefHatsStoreList.Add( inventory );
                        }
                    }
                }
            }
        }

        public SCChefHatsStore GetChefHatsStoreDetailsForID(string inID)
        {
            // Starts as a new default-constructed store, so an unknown ID yields that blank object
            // rather than null.
            SCChefHatsStore chefHatsStore = new SCChefHatsStore();

            for (int i = 0; i < mChefHatsStoreList.Count; i++)
            {
                // String equality compares by value, and the loop stops at the first match, so
                // with duplicate IDs the earliest pack wins.
                if (mChefHatsStoreList[i].GetChefHatsStoreID() == inID)
                {
                    chefHatsStore = mChefHatsStoreList[i];
                    break;
                }
            }

            return chefHatsStore;
        }

        public List<string> GetAvailablePackIds()
        {
            List<string> ids = new List<string>();

            for( int i = 0; i < mChefHatsStoreList.Count; ++i )
            {
                ids.Add( mChefHatsStoreList[ i ].GetChefHatsStoreID() );
            }
            return ids;
        }

        #region Singleton

        private static readonly SCChefHatsStoreConfigManager instance = new SCChefHatsStoreConfigManager();

        #endregion
    }
}

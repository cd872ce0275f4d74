/*
 * Holds the coin pack catalogue as a singleton. InitFromJSON clears the list and then fills it
 * from the "coin_packs" array. The ID lookup and ID listing read that list in its JSON order.
 */
using System.Collections.Generic;

using StarChef;


namespace StarChef
{
    public class SCCoinStoreConfigManager
    {
        
        #region Singelton
        
        private static readonly SCCoinStoreConfigManager instance = new SCCoinStoreConfigManager();
        
        #endregion
        
        protected List< SCCoinStore > mCoinStoreList;
        
        public static SCCoinStoreConfigManager Instance { get { return instance; } }
        
        public SCCoinStoreConfigManager()
        {
            mCoinStoreList = new List< SCCoinStore >();
        }
        
        ~SCCoinStoreConfigManager()
        {
            mCoinStoreList.Clear();
            mCoinStoreList.TrimExcess();
        }
        
        /// <summary>
        /// Empties the list in place. The same List instance stays in use across reloads.
        /// </summary>
        void DeleteInstance()
        {
            mCoinStoreList.Clear();
        }
        
        public void InitFromJSON( Dictionary< string, object > inJsonValue )
        {
            // Clearing happens before the input is checked, so null input or a missing
            // "coin_packs" key leaves the catalogue empty.
            DeleteInstance();
        
            if ( inJsonValue != null && inJsonValue.ContainsKey( "coin_packs" ) )
            {
                List< object > coinList = inJsonValue[ "coin_packs" ] as List< object >;
                if( coinList != null )
                {
                    for( int i = 0; i < coinList.Count; i ++ )
                    {
                        Dictionary<string, object> coinStoreDetailJsonValue = coinList[ i ] as Dictionary< string, object >;
                        if( coinStoreDetailJsonValue != null )
                        {
                            SCCoinStore coinStore = new SCCoinStore();
                            coinStore.InitFromJSON( coinStoreDetailJsonValue );
                            mCoinStoreList.Add( coinStore );
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Returns the first pack whose ID matches by string value, or null when none does. Callers
        /// must check for null.
        /// </summary>
        public SCCoinStore GetCoinStoreDetailsForID( string inID )
        {
            SCCoinStore coinStore = null;

            for( int i = 0; i < mCoinStoreList.Count; i ++ )
            {
                if( mCoinStoreList[ i ].GetCoinStoreID() == inID )
                {
                    coinStore = new SCCoinStore();
                    coinStore = mCoinStoreList[ i ];
                    break;
                }
            }

            return coinStore;
        }

        /// <summary>
        /// IDs come out in catalogue order, duplicates included. A pack without a string
        /// "product_id" contributes an empty string or null.
        /// </summary>
        public List<string> GetAvailablePackIds()
        {
            List<string> ids = new List<string>();

            for( int i = 0; i < mCoinStoreList.Count; ++i )
            {
                ids.Add( mCoinStoreList[ i ].GetCoinStoreID() ); 
            }
            return ids;
        }
    }
}

/*
 * Models one purchasable coin pack read from a JSON object. Each field keeps its constructor
 * default unless its key is present. An optional per-level table can override the coin count by
 * player level. GetCoinCount(uint) walks that table in stored order to pick the amount for a given
 * level.
 */
using System.Collections.Generic;

using StarChef;


namespace StarChef
{
    public class SCCoinStore
    {
        protected string mCoinStoreID;
        protected uint mCoinCount;
        protected float mCoinCost;
        protected string mCoinBoxName;
        protected string mCoinPackImage;
        /// <summary>
        /// Whole-number percentage taken unchanged from the "disc" key. Nothing in this class
        /// applies it to the cost.
        /// </summary>
        protected uint mCoinDiscountPercent; 
        protected int mVIPPoints;
        /// <summary>
        /// Level thresholds and coin amounts in JSON order. The level lookup relies on ascending
        /// "lvl" order.
        /// </summary>
        protected List< SCCoinLvlMap > mCoinLvlMapInfo;

        public SCCoinStore()
        {
            mCoinStoreID = string.Empty;
            mCoinCount = 0;
            mCoinCost = 0.0f;
            mCoinBoxName = string.Empty;
            mCoinPackImage = string.Empty;
            mCoinDiscountPercent = 0;
            mVIPPoints = 0;
            mCoinLvlMapInfo = new List< SCCoinLvlMap >();
        }

        public string GetCoinStoreID()
        {
            return mCoinStoreID;
        }

        public uint GetCoinCount()
        {
            return mCoinCount;
        }

        /// <summary>
        /// Falls back to the flat count, then takes the coin amount of the last entry whose level
        /// is at or below inLvl. The scan stops at the first higher level. For a flat count of 50
        /// and entries (1,100), (5,200), (10,500): level 0 gives 50, level 7 gives 200, level 10
        /// gives 500. If the table is not sorted, entries after the first higher level are never
        /// reached.
        /// </summary>
        public uint GetCoinCount( uint inLvl )
        {
            uint coins = mCoinCount;
            for( int i = 0; i < mCoinLvlMapInfo.Count; ++i )
            {
                SCCoinLvlMap coinsForLevel = mCoinLvlMapInfo[ i ];
                if ( coinsForLevel.mLevel <= inLvl )
                {
                    // The int amount is cast to uint, so a negative "coin_cnt" turns into a very
                    // large count.
                    coins = (uint)( coinsForLevel.mCoinsCnt );
                }
                else
                {
                    break;
                }
            }
            return coins;
        }

        public float GetCoinCost()
        {
            return mCoinCost;
        }

        public string GetCoinBoxName()
        {
            return mCoinBoxName;
        }

        public uint GetDiscountPercent()
        {
            return mCoinDiscountPercent;
        }

        public string GetCoinPackImage()
        {
            return mCoinPackImage;
        }

        public int GetVIPPoints()
        {
            return mVIPPoints;
        }

        public void InitFromJSON( Dictionary< string, object > inJsonValue )
        {            
            if ( inJsonValue != null )
            {
                if( inJsonValue.ContainsKey( "product_id" ) )
                {
                    // The "as" cast stores null when the value is not a string, replacing the
                    // empty-string default.
                    mCoinStoreID = inJsonValue[ "product_id" ] as string;
                }

                if( inJsonValue.ContainsKey( "name" ) )
                {
                    mCoinBoxName = inJsonValue[ "name" ] as string;
                }
                
                if( inJsonValue.ContainsKey( "count" ) )
                {
                    // The Convert calls throw on non-numeric values, and ToUInt32 also throws on
                    // negative ones. An exception here leaves the fields set before it already
                    // filled.
                    mCoinCount = System.Convert.ToUInt32( inJsonValue[ "count" ] );
                }
                
                if( inJsonValue.ContainsKey( "price" ) )
                {
                    mCoinCost = ( float )( System.Convert.ToDouble( inJsonValue[ "price" ] ) );
                }
                
                if( inJsonValue.ContainsKey( "disc" ) )
                {
                    mCoinDiscountPercent = System.Convert.ToUInt32( inJsonValue[ "disc" ] );
                }
                
                if( inJsonValue.ContainsKey( "img" ) )
                {
                    mCoinPackImage = inJsonValue[ "img" ] as string;
                }
                
                if( inJsonValue.ContainsKey( "vip_pts" ) )
                {
                    mVIPPoints = System.Convert.ToInt32( inJsonValue[ "vip_pts" ] );
                }

                // Table rows are appended to the existing list without clearing it, so parsing a
                // second time into the same object doubles the table.
                if ( inJsonValue.ContainsKey ( "coins_per_lvl" ) )
                {
                    List< object > lvlMapInfo = inJsonValue[ "coins_per_lvl" ] as List< object >;
                    for( int j = 0; j < lvlMapInfo.Count; j ++ )
                    {
                        Dictionary<string, object> lvlMapDetailJsonValue = lvlMapInfo[ j ] as Dictionary< string, object >;
                        SCCoinLvlMap lvlMap = new SCCoinLvlMap( );
                        lvlMap.mLevel = 0;
                        lvlMap.mCoinsCnt = 0;
                        // A row missing "lvl" or "coin_cnt" keeps 0 for that part. A row with
                        // level 0 therefore applies to every level.
                        if ( lvlMapDetailJsonValue.ContainsKey ( "lvl" ) )
                        {
                            lvlMap.mLevel = System.Convert.ToInt32( lvlMapDetailJsonValue[ "lvl" ] );   
                        }
                        if ( lvlMapDetailJsonValue.ContainsKey ( "coin_cnt" ) )
                        {
                            lvlMap.mCoinsCnt = System.Convert.ToInt32( lvlMapDetailJsonValue[ "coin_cnt" ] );   
                        }
                        mCoinLvlMapInfo.Add( lvlMap );
                    }
                }
            }
        }
    }
}

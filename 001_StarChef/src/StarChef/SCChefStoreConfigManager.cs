/*
 * Keeps the chef store slot-unlock rules as a singleton: the slot count, the base cash price, the
 * number of friends to add and a percentage increase. The constructor sets defaults of 4, 1, 3 and
 * 10.0, and InitFromJSON can replace them. GetSlotUnlockCash joins these settings with the
 * player's last spend, which it reads from SCUserDetailsManager.
 */
using System;
using System.Collections.Generic;

using StarChef;

namespace StarChef
{
    public class SCChefStoreConfigManager
    {
        protected int mInitialUnlockedSlotCount;
        protected int mSlotUnlockCash;
        protected int mSlotUnlockFriendAdditionCount;
        protected float mSlotUnlockCashIncreasePercent;

        #region Singleton

        private static readonly SCChefStoreConfigManager instance = new SCChefStoreConfigManager();

        public SCChefStoreConfigManager()
        {
            mInitialUnlockedSlotCount = 4;
            mSlotUnlockCash = 1;
            mSlotUnlockFriendAdditionCount = 3;
            mSlotUnlockCashIncreasePercent = 10.0f;
        }
        ~SCChefStoreConfigManager()
        {
        }

        public static SCChefStoreConfigManager Instance { get { return instance; } }

        #endregion
        public int GetInitialUnlockedSlotCount()
        {
            return mInitialUnlockedSlotCount;
        }

        /// <summary>
        /// Price is the larger of the last amount spent on a plot and the base price. The increase
        /// applies only after a real spend, and it is a percentage of the base, not of the last
        /// spend. With base 10, 10 percent and a last spend of 25: max gives 25, plus
        /// (int)(0.1*10)=1, so 26. With a last spend of 0 the result is just 10. With the defaults
        /// (base 1, 10 percent) the increase truncates to 0.
        /// </summary>
        public int GetSlotUnlockCash()
        {
            int slotUnlockCash = SCUserDetailsManager.Instance.GetChefStoreLastSpentAmountForPlot();
            int actualSlotUnlockCash = slotUnlockCash > mSlotUnlockCash ? slotUnlockCash : mSlotUnlockCash;

            if ( slotUnlockCash > 0 && mSlotUnlockCashIncreasePercent > 0.0f )
            {
                actualSlotUnlockCash += ( int )( ( mSlotUnlockCashIncreasePercent / 100.0f ) * mSlotUnlockCash );
            }

            return actualSlotUnlockCash;
        }

        public int GetSlotUnlockFriendAdditionCount()
        {
            return mSlotUnlockFriendAdditionCount;
        }

        public float GetSlotUnlockCashIncreasePercent()
        {
            return mSlotUnlockCashIncreasePercent;
        }

        public void InitFromJSON( Dictionary<string, object> inJsonValue )
        {
            if ( inJsonValue != null )
            {
                // Every setting is zeroed first, so a key missing from the JSON ends up 0, not the
                // constructor default.
                mInitialUnlockedSlotCount = 0;
                mSlotUnlockCash = 0;
                mSlotUnlockFriendAdditionCount = 0;
                mSlotUnlockCashIncreasePercent = 0.0f;

                //InitialUnlockedSlotCount
                if ( inJsonValue.ContainsKey( "initial_slot_count" ) )
                {
                    mInitialUnlockedSlotCount = Convert.ToInt32( inJsonValue[ "initial_slot_count" ] );
                }

                //SlotUnlockCash
                if ( inJsonValue.ContainsKey( "slot_unlock_cash_cnt" ) )
                {
                    mSlotUnlockCash = Convert.ToInt32( inJsonValue[ "slot_unlock_cash_cnt" ] );
                }

                //SlotUnlockFriendAddCount
                if ( inJsonValue.ContainsKey( "slot_unlock_friend_add_cnt" ) )
                {
                    mSlotUnlockFriendAdditionCount = Convert.ToInt32( inJsonValue[ "slot_unlock_friend_add_cnt" ] );
                }

                //SlotUnlockCashIncreasePercent
                if ( inJsonValue.ContainsKey( "unlock_cash_increase_percent" ) )
                {
                    // Converted through double, so integer or floating JSON numbers both parse. A
                    // non-numeric value throws from Convert.
                    mSlotUnlockCashIncreasePercent = ( float )( Convert.ToDouble( inJsonValue[ "unlock_cash_increase_percent" ] ) );
                }
            }
        }
    }
}

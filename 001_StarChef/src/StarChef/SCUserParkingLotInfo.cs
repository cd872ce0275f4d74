/*
 * Holds the saved state of one parking lot: id, level, a duration, a state code, maintenance
 * settings and the cash collected so far. SaveToJSONWriter writes the fields under short keys and
 * LoadFromJson reads the same keys back, so the two key lists must stay in step. Maintenance is a
 * time window that starts at mMaintenanceStartTime and lasts mMaintenanceDuraiton.
 * IsMaintenanceActive and GetRemainingMaintenanceTime check that window against
 * SCGameTimeManager's current time. Cash can be set outright or added to with
 * IncrementCashCollected.
 */
using System;
using System.Collections.Generic;

namespace StarChef
{
    public class SCUserParkingLotInfo
    {
        int mId;
        int mLevel;
        int mDuration;
        int mMaintenanceDuraiton;
        int mMaintenanceCoins;
        int mState;
        double mMaintenanceStartTime;
        /// <summary>
        /// Running total: IncrementCashCollected adds to it, and Reset leaves it unchanged.
        /// </summary>
        int mCashCollected;

        public SCUserParkingLotInfo()
        {
            Reset();
        }

        public void SetId(int inId)
        {
            mId = inId;
        }

        public int GetId()
        {
            return mId;
        }

        public void SetLevel(int inLevel)
        {
            mLevel = inLevel;
        }

        public int GetLevel()
        {
            return mLevel;
        }

        public void SetDuration(int inDur)
        {
            mDuration = inDur;
        }

        public int GetDuration()
        {
            return mDuration;
        }

        public void SetState(int inState)
        {
            mState = inState;
        }

        public int GetState()
        {
            return mState;
        }

        public void SetMaintenanceDuration(int inDur)
        {
            mMaintenanceDuraiton = inDur;
        }

        public int GetMaintenanceDuration()
        {
            return mMaintenanceDuraiton;
        }

        public void SetMaintenanceCoins(int inCoins)
        {
            mMaintenanceCoins = inCoins;
        }

        public int GetMaintenanceCoins()
        {
            return mMaintenanceCoins;
        }

        public void SetMaintenanceStartTime(double inTime)
        {
            mMaintenanceStartTime = inTime;
        }

        public double GetMaintenceStartTime()
        {
            return mMaintenanceStartTime;
        }

        public void SetCashCollected(int cash)
        {
            mCashCollected = cash;
        }

        public int GetCashCollected()
        {
            return mCashCollected;
        }

        ~SCUserParkingLotInfo()
        {
            Reset();
        }

        /// <summary>
        /// Uses Dictionary.Add, so a writer that already holds any of these keys throws
        /// ArgumentException.
        /// </summary>
        public void SaveToJSONWriter(Dictionary<string, object> inWriter)
        {
            inWriter.Add("id", mId);
            inWriter.Add("lvl", mLevel);
            inWriter.Add("dur", mDuration);
            inWriter.Add("s", mState);
            inWriter.Add("m_dur", mMaintenanceDuraiton);
            inWriter.Add("m_cns", mMaintenanceCoins);
            inWriter.Add("m_t", mMaintenanceStartTime);
            inWriter.Add("csh", mCashCollected);
        }

        /// <summary>
        /// A null dictionary leaves every field as it was.
        /// </summary>
        public void LoadFromJson(Dictionary<string, object> inJsonValue)
        {
            if (inJsonValue != null)
            {
                // Every field is zeroed first, so any key missing from the data loads as 0 instead
                // of keeping an older value.
                mId = 0;
                mLevel = 0;
                mDuration = 0;
                mState = 0;
                mMaintenanceDuraiton = 0;
                mMaintenanceCoins = 0;
                mMaintenanceStartTime = 0;
                mCashCollected = 0;

                if (inJsonValue.ContainsKey("id"))
                {
                    mId = System.Convert.ToInt32(inJsonValue["id"]);
                }

                if (inJsonValue.ContainsKey("lvl"))
                {
                    mLevel = System.Convert.ToInt32(inJsonValue["lvl"]);
                }

                if (inJsonValue.ContainsKey("dur"))
                {
                    mDuration = System.Convert.ToInt32(inJsonValue["dur"]);
                }

                if (inJsonValue.ContainsKey("s"))
                {
                    mState = System.Convert.ToInt32(inJsonValue["s"]);
                }

                if (inJsonValue.ContainsKey("m_dur"))
                {
                    mMaintenanceDuraiton = System.Convert.ToInt32(inJsonValue["m_dur"]);
                }

                if (inJsonValue.ContainsKey("m_cns"))
                {
                    mMaintenanceCoins = System.Convert.ToInt32(inJsonValue["m_cns"]);
                }

                if (inJsonValue.ContainsKey("m_t"))
                {
                    mMaintenanceStartTime = System.Convert.ToInt32(inJsonValue["m_t"]);
                }

                if (inJsonValue.ContainsKey("csh"))
                {
                    mCashCollected = System.Convert.ToInt32(inJsonValue["csh"]);
                }
            }
        }
       
        /// <summary>
        /// Closed window test. Example: start 1000 and duration 300 give true for current times
        /// 1000 through 1300. With start and duration both 0, it is true only when the current time
        /// is exactly 0.
        /// </summary>
        public bool IsMaintenanceActive()
        {
            double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
            return (GetMaintenceStartTime() <= currentTime && currentTime <= (GetMaintenceStartTime()+GetMaintenanceDuration()));
        }

        public void IncrementCashCollected(int cash)
        {
            mCashCollected += cash;
        }

        /// <summary>
        /// Returns the time left in the maintenance window, or 0 outside it. Example: start 1000,
        /// duration 300 and current time 1100 give 300 - (1100 - 1000) = 200.
        /// </summary>
        public double GetRemainingMaintenanceTime()
        {
            double remaining = 0;
            if (IsMaintenanceActive())
            {
                remaining = GetMaintenanceDuration() - (SCGameTimeManager.Instance().GetCurrentTime() - GetMaintenceStartTime());
            }
            return remaining;
        }

        /// <summary>
        /// Zeroes every field except mCashCollected.
        /// </summary>
        public void Reset()
        {
            mId = 0;
            mLevel = 0;
            mDuration = 0;
            mState = 0;
            mMaintenanceDuraiton = 0;
            mMaintenanceCoins = 0;
            mMaintenanceStartTime = 0;
        }
    }
}

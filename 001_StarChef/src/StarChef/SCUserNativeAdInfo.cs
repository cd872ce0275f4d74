/*
 * Keeps per-id timing and count data for native ads: three request times, one view time, and
 * completed counts per hour and per day. LoadFromJson and SaveToJSONWriter move these seven values
 * to and from a dictionary under short keys, and the other methods are plain accessors.
 * StartSaveToJSONWriter and EndSaveToJSONWriter are empty virtual hooks that subclasses can fill
 * around saving.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

namespace StarChef
{
    public class SCUserNativeAdInfo
    {
        protected int mId;
        /// <summary>
        /// Request and view times start at 0 and are only stored, loaded and saved here; no method
        /// in this class compares them with a clock.
        /// </summary>
        protected double mFBADRequestTime;
        protected double mIMADRequestTime;
        protected double mMPADRequestTime;
        protected double mFBADViewTime;
        /// <summary>
        /// Completed counts are kept as given; nothing in this class resets them per hour or per
        /// day.
        /// </summary>
        protected int mCmpltedCntPerHr;
        protected int mCmpltedCntPerDay;

        public SCUserNativeAdInfo()
        {
            mId = 0;
            mFBADRequestTime = 0;
            mIMADRequestTime = 0;
            mMPADRequestTime = 0;
            mFBADViewTime = 0;
            mCmpltedCntPerDay = 0;
            mCmpltedCntPerHr = 0;
        }

        ~SCUserNativeAdInfo()
        {
        }

        public virtual void LoadFromJson(Dictionary<string, object> inJsonValue)
        {
            // A null dictionary is ignored, and each absent key leaves that field at its current
            // value rather than 0.
            if (inJsonValue != null)
            {
                if (inJsonValue.ContainsKey("id"))
                {
                    mId = Convert.ToInt32(inJsonValue ["id"]);
                }

                if (inJsonValue.ContainsKey("fb_rt"))
                {
                    mFBADRequestTime = Convert.ToDouble(inJsonValue ["fb_rt"]);
                }

                if (inJsonValue.ContainsKey("im_rt"))
                {
                    mIMADRequestTime = Convert.ToDouble(inJsonValue ["im_rt"]);
                }

                if (inJsonValue.ContainsKey("mp_rt"))
                {
                    mMPADRequestTime = Convert.ToDouble(inJsonValue ["mp_rt"]);
                }

                if (inJsonValue.ContainsKey("fb_vt"))
                {
                    mFBADViewTime = Convert.ToDouble(inJsonValue ["fb_vt"]);
                }

                if (inJsonValue.ContainsKey("cnt_pd"))
                {
                    mCmpltedCntPerDay = Convert.ToInt32(inJsonValue ["cnt_pd"]);
                }

                if (inJsonValue.ContainsKey("cnt_ph"))
                {
                    mCmpltedCntPerHr = Convert.ToInt32(inJsonValue ["cnt_ph"]);
                }
            }
        }

        public virtual void StartSaveToJSONWriter(Dictionary<string, object> inWriter)
        {
        }

        public virtual void SaveToJSONWriter(Dictionary<string, object> inWriter)
        {
            // All seven keys go in with Dictionary.Add, which throws if the writer already holds
            // any of them.
            inWriter.Add("id", mId);
            inWriter.Add("fb_rt", mFBADRequestTime);
            inWriter.Add("im_rt", mIMADRequestTime);
            inWriter.Add("mp_rt", mMPADRequestTime);
            inWriter.Add("fb_vt", mFBADViewTime);
            inWriter.Add("cnt_pd", mCmpltedCntPerDay);
            inWriter.Add("cnt_ph", mCmpltedCntPerHr);
        }

        public virtual void EndSaveToJSONWriter(Dictionary<string, object> inWriter)
        {
        }

        public void SetId(int inId)
        {
            mId = inId;
        }

        public int GetId()
        {
            return mId;
        }

        public void SetFBADRequestTime(double inTime)
        {
            mFBADRequestTime = inTime;
        }

        public double GetFBADRequestTime()
        {
            return mFBADRequestTime;
        }

        public void SetIMADRequestTime(double inTime)
        {
            mIMADRequestTime = inTime;
        }

        public double GetIMADRequestTime()
        {
            return mIMADRequestTime;
        }

        public void SetMPADRequestTime(double inTime)
        {
            mMPADRequestTime = inTime;
        }

        public double GetMPAdRequestTime()
        {
            return mMPADRequestTime;
        }

        public void SetFBADViewTime(double inTime)
        {
            mFBADViewTime = inTime;
        }

        public double GetFBADViewTime()
        {
            return mFBADViewTime;
        }

        public void SetCmpltdCntPerDay(int inCnt)
        {
            mCmpltedCntPerDay = inCnt;
        }

        public int GetCmpltdCntPerDay()
        {
            return mCmpltedCntPerDay;
        }

        public void SetCmpltdCntPerHr(int inCnt)
        {
            mCmpltedCntPerHr = inCnt;
        }

        public int GetCmpltdCntPerHr()
        {
            return mCmpltedCntPerHr;
        }
    }
}

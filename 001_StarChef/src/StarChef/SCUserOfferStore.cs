/*
 * Adds player state to an SCOfferStore: when the offer began showing, when it was bought, whether
 * it was shown, and whether a purchase is in progress. InitFromJSON and SaveToJSONWriter persist
 * the first three after the base data, and SetOfferInfo copies a catalog offer and clears that
 * state. CanDisplay and GetRemainingTime measure the display window against SCGameTimeManager's
 * clock.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

namespace StarChef
{
    public class SCUserOfferStore : SCOfferStore
    {
        protected double mDisplayStartTime;
        protected double mPurchasedTime;

        protected bool mShown;
        /// <summary>
        /// Never loaded or saved, so it is false after construction, Reset or SetOfferInfo, and
        /// after a reload into a new object.
        /// </summary>
        protected bool mPurchasing;

        public SCUserOfferStore()
        {
            Reset();
        }

        ~SCUserOfferStore()
        {
        }

        // Getter / Setter
        public void SetDisplayStartTime(double inTime)
        {
            mDisplayStartTime = inTime;
        }

        public double GetDisplayStartTime()
        {
            return mDisplayStartTime;
        }

        public void SetPurchasedTime(double inTime)
        {
            mPurchasedTime = inTime;
        }

        public double GetPurchasedTime()
        {
            return mPurchasedTime;
        }

        public void SetShown(bool inVal)
        {
            mShown = inVal;
        }

        public bool HasShown()
        {
            return mShown;
        }

        public void SetPurchasing(bool inVal)
        {
            mPurchasing = inVal;
        }

        public bool IsPurchasing()
        {
            return mPurchasing;
        }

        public bool HasPurchased()
        {
            // Zero or below means not purchased.
            return mPurchasedTime > 0;
        }

        // Functions

        public void InitFromJSON(Dictionary<string, object> inJsonValue)
        {
            base.InitFromJSON(inJsonValue);
            if (inJsonValue != null)
            {
                if (inJsonValue.ContainsKey("disp_st_tme"))
                    mDisplayStartTime = Convert.ToDouble(inJsonValue ["disp_st_tme"]);

                if (inJsonValue.ContainsKey("prchsd_tme"))
                    mPurchasedTime = Convert.ToDouble(inJsonValue ["prchsd_tme"]);

                // Read as an integer above 0, while SaveToJSONWriter writes a bool, which
                // Convert.ToInt32 turns into 1 or 0.
                if (inJsonValue.ContainsKey("shwn"))
                    mShown = Convert.ToInt32(inJsonValue ["shwn"]) > 0;
            }
        }

        public void SetOfferInfo(SCOfferStore inInfo)
        {
            base.SetOfferInfo(inInfo);
            // Player state is cleared only when a non-null offer is passed.
            if (inInfo != null)
            {
                mDisplayStartTime = 0;
                mPurchasedTime = 0;
                mShown = false;
                mPurchasing = false;
            }
        }

        public void SaveToJSONWriter(Dictionary<string, object> inWriter)
        {    
            base.SaveToJSONWriter(inWriter);
            inWriter.Add("disp_st_tme", mDisplayStartTime);
            inWriter.Add("prchsd_tme", mPurchasedTime);
            inWriter.Add("shwn", mShown);
        }

        public void Reset()
        {
            mDisplayStartTime = 0;
            mPurchasedTime = 0;
            mShown = false;
            mPurchasing = false;
        }

        public bool CanDisplay()
        {
            double kCurrTime = SCGameTimeManager.Instance().GetCurrentTime();
            // Inclusive window from the display start to start plus GetOfferDuration, closed by
            // any purchase.
            return (!HasPurchased() && mDisplayStartTime <= kCurrTime && kCurrTime <= mDisplayStartTime + GetOfferDuration());
        }

        public double GetRemainingTime()
        {
            double kRemainingTime = 0;

            kRemainingTime = GetDisplayStartTime() + GetOfferDuration() - SCGameTimeManager.Instance().GetCurrentTime();
            // Clamped at 0: a start of 1000 with a duration of 600 gives 100 at time 1500 and 0 at
            // time 1700.
            if ( kRemainingTime < 0 )
                kRemainingTime = 0;
           
            return kRemainingTime;
        }
    }
}

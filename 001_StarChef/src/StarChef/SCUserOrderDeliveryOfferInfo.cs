/*
 * Keeps the state of one order-delivery offer: when it was activated and how long it can be shown,
 * when it was bought and how long the bought effect lasts, plus its discount, cost and whether its
 * dialog was shown. SaveToJSONWriter and LoadFromJson move these fields through a string-keyed
 * dictionary under short key names. The time checks compare the stored times against
 * SCGameTimeManager's current time. Loading a purchase time also pushes a bought or not-bought
 * flag to SCOrderNowManager, so loading has an effect outside this object.
 */
namespace StarChef
{
	using System.Collections.Generic;
	using Neuron;
	using UnityEngine;

    public class SCUserOrderDeliveryOfferInfo
    {
        /// <summary>
        /// Class SCUserOrderDeliveryOfferInfo.
        /// </summary>
        // Attributes
        int mId;
        string mName;
        string mDescriptionKey;
        /// <summary>
        /// Length of the post-purchase window in game-time units, counted from mPurchasedTime;
        /// IsActive uses it.
        /// </summary>
        double mActiveDuration;
        /// <summary>
        /// Zero means not bought, because HasPurchased only tests for a value above zero.
        /// </summary>
        double mPurchasedTime;
        int mDiscountPercent;
        bool mDialogShown;
        double mOfferTotalDuration; //total duration of offer
        /// <summary>
        /// Start of the display window; together with mOfferTotalDuration it bounds both CanDisplay
        /// and IsOfferActive.
        /// </summary>
        double mOfferActivatedTime;
        int mOfferCost;

        public SCUserOrderDeliveryOfferInfo()
        {
            Reset();
        }
        ~SCUserOrderDeliveryOfferInfo()
        {
        }
        public virtual void StartSaveToJSONWriter(Dictionary<string, object> inWriter)
        {
        }
        /// <summary>
        /// Uses Dictionary.Add, so the writer must not already hold any of these keys or an
        /// ArgumentException is thrown.
        /// </summary>
        public virtual void SaveToJSONWriter(Dictionary<string, object> inWriter)
        {
            inWriter.Add("id", mId);
            inWriter.Add("nme", mName);
            inWriter.Add("desc_key", mDescriptionKey);
            inWriter.Add("duration", mActiveDuration);
            inWriter.Add("prchsd_tme", mPurchasedTime);
            inWriter.Add("dlg_shwn", mDialogShown);
            inWriter.Add("discnt_prcnt", mDiscountPercent);
            inWriter.Add("offr_tot_dur", mOfferTotalDuration);
            inWriter.Add("offr_act_time", mOfferActivatedTime);
            inWriter.Add("offr_cst", mOfferCost);

        }
        /// <summary>
        /// Clears only the active duration, activation time, purchase time and dialog flag; id,
        /// name, description key, discount, total duration and cost keep their values, which right
        /// after construction are the type defaults.
        /// </summary>
        public void Reset()
        {
            mActiveDuration = 0.0f;
            mOfferActivatedTime = 0.0f;
            mPurchasedTime = 0.0f;
            mDialogShown = false;
        }
        public virtual void EndSaveToJSONWriter(Dictionary<string, object> inWriter)
        {
        }
        /// <summary>
        /// An absent key leaves its field as it was, so loading over a used object can mix old and
        /// new values. The id, name and description key that SaveToJSONWriter writes are not read
        /// back here.
        /// </summary>
        public virtual void LoadFromJson(Dictionary<string, object> inJsonValue)
        {
            if (inJsonValue.ContainsKey("duration"))
            {
                mActiveDuration = System.Convert.ToDouble(inJsonValue["duration"]);
            }

            if (inJsonValue.ContainsKey("prchsd_tme"))
            {
                // Besides storing the time, this passes it to SetOrderOfferStatus so that
                // SCOrderNowManager learns whether the offer is bought.
                mPurchasedTime = System.Convert.ToDouble(inJsonValue["prchsd_tme"]);
                //Only Set Order Offer status here so that it does not get incremented if collection is not cleared. 
                SetOrderOfferStatus(mPurchasedTime);
            }

            if (inJsonValue.ContainsKey("dlg_shwn"))
            {
                mDialogShown = System.Convert.ToBoolean(inJsonValue["dlg_shwn"]);
            }

            if (inJsonValue.ContainsKey("discnt_prcnt"))
            {
                mDiscountPercent = System.Convert.ToInt16(inJsonValue["discnt_prcnt"]);
            }

            if (inJsonValue.ContainsKey("offr_tot_dur"))
            {
                mOfferTotalDuration = System.Convert.ToDouble(inJsonValue["offr_tot_dur"]);
            }

            if (inJsonValue.ContainsKey("offr_act_time"))
            {
                mOfferActivatedTime = System.Convert.ToDouble(inJsonValue["offr_act_time"]);
            }

            if (inJsonValue.ContainsKey("offr_cst"))
            {
                mOfferCost = System.Convert.ToInt16(inJsonValue["offr_cst"]);
            }
        }
        /// <summary>
        /// True while the offer is not bought and the current time lies inside the closed display
        /// window. Example: activated at 100 with total duration 50 and not bought gives true for
        /// times 100 through 150 and false at 151. Unlike IsOfferActive, it does not require the
        /// activation time to be above zero.
        /// </summary>
        public bool CanDisplay()
        {
            double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
            return (!HasPurchased() && mOfferActivatedTime <= currentTime && (currentTime <= (mOfferActivatedTime + GetOfferTotalDuration())));
        }
        public double GetDisplayDuration()
        {
            return this.mOfferTotalDuration;
        }
        public bool HasPurchased()
        {
            return (mPurchasedTime > 0);
        }
        public double GetActiveDuration()
        {
            return this.mActiveDuration;
        }
        public bool IsActive()
        {
            double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
            // Closed post-purchase window: bought at 200 with active duration 60 gives true from
            // 200 to 260 inclusive, and a purchase time of 0 never counts as active.
            return (this.mPurchasedTime > 0 && this.mPurchasedTime <= currentTime && currentTime <= (this.mPurchasedTime + GetActiveDuration()));
        }
        public bool IsOfferActive()
        {
            double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
            return (mOfferActivatedTime > 0 && mOfferActivatedTime <= currentTime && (currentTime <= (mOfferActivatedTime + GetOfferTotalDuration())));
        }

        public double GetPurchasedTime()
        {
            return this.mPurchasedTime;
        }
        public void SetPurchasedTime(double inTime)
        {
            this.mPurchasedTime = inTime;
        }
        public void SetDuration(double inTime)
        {
            this.mActiveDuration = inTime;
        }
        public void SetDialogShown(bool isDialogShown)
        {
            this.mDialogShown = isDialogShown;
        }
        public bool IsDialogShown()
        {
            return mDialogShown;
        }
        public void SetDiscountPerscent(int discountPercent)
        {
            this.mDiscountPercent = discountPercent;
        }
        public int GetDiscountPercent()
        {
            return mDiscountPercent;
        }
        /// <summary>
        /// A purchase time of exactly 0 sends false; any other value, including a negative one,
        /// sends true.
        /// </summary>
        public void SetOrderOfferStatus(double purchaseTime)
        {
            SCOrderNowManager.Instance.SetOrderOfferStatus(purchaseTime == 0 ? false : true);
        }

        public void SetOfferTotalDuration(double offerTotalDuration)
        {
            this.mOfferTotalDuration = offerTotalDuration;
        }
        public double GetOfferTotalDuration()
        {
            return this.mOfferTotalDuration;
        }
        public void SetOfferActivatedTime(double offerActivatedTime)
        {
            this.mOfferActivatedTime = offerActivatedTime;
        }
        public double GetOfferActivatedDuration()
        {
            return this.mOfferActivatedTime;
        }
        public void SetOfferCost(int offerCost)
        {
            this.mOfferCost = offerCost;
        }
        public double GetOfferCost()
        {
            return this.mOfferCost;
        }

    }
}

/*
 * Models an upgrade offer: a duration, extra offer slots, a start time set at runtime, and a list
 * of discounts, each aimed at one target group with coin and time percentages. Both types load
 * from and save to JSON dictionaries, and SCUpgradeOffer hands each list element to
 * SCDiscountInfo. Callers find the discount for a group with GetDiscountInfoForGroupType and can
 * check it with IsValidDiscount.
 */
using System;
using System.Collections.Generic;

namespace StarChef
{
    public class SCDiscountInfo {

        private string mTargetGroupType = null;
        private int mCoinDiscountPercent = 0;
        private int mTimeDiscountPercent = 0;

        public SCDiscountInfo() {
            this.mTargetGroupType       = string.Empty;
            this.mCoinDiscountPercent   = 0;
            this.mTimeDiscountPercent   = 0;
        }

        public int GetCoinDiscountPercent() {
            return this.mCoinDiscountPercent;
        }

        public int GetTimeDiscountPercent() {
            return this.mTimeDiscountPercent;
        }

        public string GetTargetGroupType() {
            return this.mTargetGroupType;
        }

        /// <summary>
        /// A discount counts only when it has a non-empty target group and at least one positive
        /// percentage. For example, coin 0 and time 10 is valid, while both at 0, or both negative,
        /// is not.
        /// </summary>
        public bool IsValidDiscount() {
            return (!String.IsNullOrEmpty(this.mTargetGroupType)) 
                && (this.mCoinDiscountPercent > 0 || this.mTimeDiscountPercent > 0) ? true : false;
        }

        public virtual void SaveToJSONWriter(Dictionary<string, object> inWriter) {
            inWriter.Add("trgt_group", this.mTargetGroupType);
            inWriter.Add("coin_prcnt", this.mCoinDiscountPercent);
            inWriter.Add("time_prcnt", this.mTimeDiscountPercent);

        }

        /// <summary>
        /// Missing keys keep their current values, and a trgt_group value that is not a string
        /// becomes null.
        /// </summary>
        public virtual void LoadFromJson(Dictionary<string, object> inJsonValue) {
            if (inJsonValue.ContainsKey("trgt_group")) {
                this.mTargetGroupType = inJsonValue["trgt_group"] as string;
            }

            if (inJsonValue.ContainsKey("coin_prcnt")) {
                this.mCoinDiscountPercent = Convert.ToInt32(inJsonValue["coin_prcnt"]);
            }

            if (inJsonValue.ContainsKey("time_prcnt")) {
                this.mTimeDiscountPercent = Convert.ToInt32(inJsonValue["time_prcnt"]);
            }
        }
    }

    public class SCUpgradeOffer
    {
        private int mOfferDuration = 0;
        private double mOfferStartTime = 0;
        private int mAdditionalOfferSlots = 0;
        private List<SCDiscountInfo> mDiscountList = null;

        public SCUpgradeOffer() {
            mOfferDuration = 0;
            mAdditionalOfferSlots = 0;
            mOfferStartTime = 0;
            mDiscountList = new List<SCDiscountInfo>();
        }

        /// <summary>
        /// The start time is not written, so it must be set again with SetOfferStartTime after
        /// loading. The discount list is written only when it has entries.
        /// </summary>
        public virtual void SaveToJsonWriter(Dictionary<string, object> inWriter) {
            inWriter.Add("duration", mOfferDuration);
            inWriter.Add("add_slts", mAdditionalOfferSlots);
            if (mDiscountList != null && mDiscountList.Count > 0) {
                List<Dictionary<string, object>> discountOfferList = new List<Dictionary<string, object>>();
                for(int iter = 0; iter < mDiscountList.Count; ++iter) {
                    Dictionary<string, object> discountInfo = new Dictionary<string, object>();
                    SCDiscountInfo currDiscountInfo = mDiscountList[iter] as SCDiscountInfo;
                    if (currDiscountInfo != null) {
                        currDiscountInfo.SaveToJSONWriter(discountInfo);
                    }
                    // A null list element still adds an empty dictionary, so the saved list stays
                    // the same length as mDiscountList.
                    discountOfferList.Add(discountInfo);
                }

                inWriter.Add("dscnt_offrs", discountOfferList);
            }
        }

        /// <summary>
        /// Discounts are appended to the existing list without clearing it, so loading twice into
        /// the same object doubles the entries. Elements that are not dictionaries are skipped.
        /// </summary>
        public virtual void LoadFromJson(Dictionary<string, object> inJsonValue) {
            if (inJsonValue.ContainsKey ("duration")) {
                mOfferDuration = Convert.ToInt32 (inJsonValue ["duration"]);
            }

            if (inJsonValue.ContainsKey ("add_slts")) {
                mAdditionalOfferSlots = Convert.ToInt32 (inJsonValue ["add_slts"]);
            }

            if (inJsonValue.ContainsKey("dscnt_offrs")) {
                List<object> discountObjects = inJsonValue["dscnt_offrs"] as List<object>;
                if (discountObjects != null) {
                    for (int iter = 0; iter < discountObjects.Count; ++iter) {
                        Dictionary<string, object> discountInfo = discountObjects[iter] as Dictionary<string, object>;
                        if (discountInfo != null) {
                            SCDiscountInfo currDiscountInfo = new SCDiscountInfo();
                            currDiscountInfo.LoadFromJson(discountInfo);
                            mDiscountList.Add(currDiscountInfo);
                        }
                    }
                }
            }
        }

        public int GetAdditionalOfferSlotsCount() {
            return mAdditionalOfferSlots;
        }

        public int GetOfferDuration() {
            return mOfferDuration;
        }

        public double GetOfferStartTime() {
            return mOfferStartTime;
        }

        public void SetOfferStartTime(double inOfferStartTime) {
            mOfferStartTime = inOfferStartTime;
        }

        /// <summary>
        /// Scans the whole list, so when several discounts share a group the last one wins; returns
        /// null when none match. Matching is exact, case-sensitive string equality.
        /// </summary>
        public SCDiscountInfo GetDiscountInfoForGroupType(string inType) { 
            SCDiscountInfo discountInfo = null;
            if (mDiscountList != null) {
                for (int iter = 0; iter < mDiscountList.Count; ++iter) {
                    SCDiscountInfo currDiscountInfo = mDiscountList[iter] as SCDiscountInfo;
                    if (currDiscountInfo != null && currDiscountInfo.GetTargetGroupType().Equals(inType)) {
                        discountInfo = currDiscountInfo;
                    }
                }
            }
            return discountInfo;
        }
    }
}

/*
 * Loads a list of subscription packs from the network config and answers lookups by pack id.
 * SCTelraRaInfo holds one pack: its name, ids, cost text, durations and perk values. These start
 * from constructor defaults and are overwritten only by keys present in its JSON.
 * SCTelraRaConfigManager is a lazily created shared instance whose InitFromJSON empties its list
 * and adds one SCTelraRaInfo per entry of ply_in_lxry. Lookups match a query against either a
 * pack's own id or its offer pack id, and the list is exposed read-only.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace StarChef
{
    //
    // Constant properties initialized from the network connect JSON
    //
    public class SCTelraRaInfo
    {
        private string    mPackName;
        private string    mPackId;
        /// <summary>
        /// Cost kept as text exactly as converted, not as a number.
        /// </summary>
        private string    mPackCost;
        private int       mSubscriptionDays;
        private int       mFreeTrailDays;
        private int       mMaxGoodieLimitPercent;
        private int       mPlotExpanSpeedupPercent;
        private int       mBuildingPlotExpanSpeedupPercent;
        private int       mApplianceDelSpeeupPercent;
        private int       mXpBoostForOrderPercent;
        private int       mSkipCookingForFreeTime;
        private int       mFreeJoeServicePerDay;
        private int       mAcademyAdditionalSlot;
        private int       mWorkshopAdditionalSlot;
        private int       mDailyBonusClaimMultiplier;
        private int       mFreeRoadGiftFrequency;
        private bool      mWaitersSkatForFree;
        private int       mExtraDailyHelpRequest;
        /// <summary>
        /// A second id that GetTelraRaInfoForPackId also matches against, alongside mPackId.
        /// </summary>
        private string    mOfferPackId;
        private int       mOfferDiscountPercent;

        /**** Methods*****/
        public SCTelraRaInfo()
        {
            // Defaults used whenever the matching key is absent from the JSON. The ids start
            // empty, so an unset offer pack id never matches a non-empty query.
            mPackName                        = string.Empty;
            mPackId                          = string.Empty;
            mOfferPackId                     = string.Empty;
            mPackCost                        = string.Empty;
            mSubscriptionDays                = 1;
            mFreeTrailDays                   = 1;
            mMaxGoodieLimitPercent           = 10;
            mBuildingPlotExpanSpeedupPercent = 10;
            mPlotExpanSpeedupPercent         = 10;
            mApplianceDelSpeeupPercent       = 10;
            mXpBoostForOrderPercent          = 10;
            mSkipCookingForFreeTime          = 600;
            mFreeJoeServicePerDay            = 2;
            mAcademyAdditionalSlot           = 1;
            mWorkshopAdditionalSlot          = 1;
            mDailyBonusClaimMultiplier       = 2;
            mFreeRoadGiftFrequency           = 2;
            mWaitersSkatForFree              = false;
            mExtraDailyHelpRequest           = 1;
            mOfferDiscountPercent            = 0;
        }

        public void InitFromJSON(Dictionary<string, object> inJsonValue) 
        {
            // Fields are not reset first: keys absent from this payload keep whatever the object
            // already held, which for a new object is the constructor default.
            if (inJsonValue != null)
            {
                if (inJsonValue.ContainsKey("nme"))
                {
                    // Convert.ToString also turns numbers into text, so a pack id or cost sent as
                    // a number still becomes a string.
                    mPackName = Convert.ToString(inJsonValue["nme"]);
                }

                if (inJsonValue.ContainsKey("pck_id"))
                {
                    mPackId = Convert.ToString(inJsonValue["pck_id"]);
                }

                 if (inJsonValue.ContainsKey("ofr_pck_id"))
                {
                    mOfferPackId = Convert.ToString(inJsonValue["ofr_pck_id"]);
                }

                if (inJsonValue.ContainsKey("pck_cst"))
                {
                    mPackCost = Convert.ToString(inJsonValue["pck_cst"]);
                }

                if (inJsonValue.ContainsKey("sub_dys"))
                {
                    mSubscriptionDays = Convert.ToInt32(inJsonValue["sub_dys"]);
                }

                if (inJsonValue.ContainsKey("fr_trl_dys"))
                {
                    mFreeTrailDays = Convert.ToInt32(inJsonValue["fr_trl_dys"]);
                }

                if (inJsonValue.ContainsKey("mx_good_lmt_prct"))
                {
                    mMaxGoodieLimitPercent = Convert.ToInt32(inJsonValue["mx_good_lmt_prct"]);
                }

                if (inJsonValue.ContainsKey("plt_exp_spdup_prct"))
                {
                    mPlotExpanSpeedupPercent = Convert.ToInt32(inJsonValue["plt_exp_spdup_prct"]);
                }

                if (inJsonValue.ContainsKey("bldg_plt_exp_spdup_prct"))
                {
                    mBuildingPlotExpanSpeedupPercent = Convert.ToInt32(inJsonValue["bldg_plt_exp_spdup_prct"]);
                }

                if (inJsonValue.ContainsKey("aplnc_dlvr_spdup_prct"))
                {
                    mApplianceDelSpeeupPercent = Convert.ToInt32(inJsonValue["aplnc_dlvr_spdup_prct"]);
                }

                if (inJsonValue.ContainsKey("xp_bst_prct"))
                {
                    mXpBoostForOrderPercent = Convert.ToInt32(inJsonValue["xp_bst_prct"]);
                }

                if (inJsonValue.ContainsKey("ck_fr_tm"))
                {
                    mSkipCookingForFreeTime = Convert.ToInt32(inJsonValue["ck_fr_tm"]);
                }

                if (inJsonValue.ContainsKey("fr_joe_srv_pr_dy"))
                {
                    mFreeJoeServicePerDay = Convert.ToInt32(inJsonValue["fr_joe_srv_pr_dy"]);
                }

                if (inJsonValue.ContainsKey("acdmy_ad_slt"))
                {
                    mAcademyAdditionalSlot = Convert.ToInt32(inJsonValue["acdmy_ad_slt"]);
                }

                if (inJsonValue.ContainsKey("wrkshp_ad_slt"))
                {
                    mWorkshopAdditionalSlot = Convert.ToInt32(inJsonValue["wrkshp_ad_slt"]);
                }

                if (inJsonValue.ContainsKey("dly_bns_mltplr"))
                {
                    mDailyBonusClaimMultiplier = Convert.ToInt32(inJsonValue["dly_bns_mltplr"]);
                }

                if (inJsonValue.ContainsKey("fr_rd_gft_frq"))
                {
                    mFreeRoadGiftFrequency = Convert.ToInt32(inJsonValue["fr_rd_gft_frq"]);
                }

                if (inJsonValue.ContainsKey("fr_skt_waiter"))
                {
                    // Convert.ToBoolean accepts a JSON bool, a number (non-zero is true) or the
                    // text true or false; other text throws.
                    mWaitersSkatForFree = Convert.ToBoolean(inJsonValue["fr_skt_waiter"]);
                }

                if (inJsonValue.ContainsKey("ext_dly_hlp_rq"))
                {
                    mExtraDailyHelpRequest = Convert.ToInt32(inJsonValue["ext_dly_hlp_rq"]);
                }

                if (inJsonValue.ContainsKey("ofr_pck_dcnt"))
                {
                    mOfferDiscountPercent = Convert.ToInt32(inJsonValue["ofr_pck_dcnt"]);
                }
            }
        }

        public string GetPackName(){ return mPackName;}
        public string GetPackId(){ return mPackId;}
        public string GetOfferPackId(){ return mOfferPackId;}
        public string GetPackCost(){ return mPackCost;}
        public int GetSubscriptionDays(){ return mSubscriptionDays;}
        public int GetFreeTrailDays(){ return mFreeTrailDays;}
        public int GetMaxGoodieLimitPercent(){ return mMaxGoodieLimitPercent;}
        public int GetPlotExpanSpeedupPercent(){ return mPlotExpanSpeedupPercent;}
        public int GetBuildingPlotExpanSpeedupPercent(){ return mBuildingPlotExpanSpeedupPercent;}
        public int GetApplianceDelSpeeupPercent(){ return mApplianceDelSpeeupPercent;}
        public int GetXpBoostForOrderPercent(){ return mXpBoostForOrderPercent;}
        public int GetSkipCookingForFreeTime(){ return mSkipCookingForFreeTime;}
        public int GetFreeJoeServicePerDay(){ return mFreeJoeServicePerDay;}
        public int GetAcademyAdditionalSlot(){ return mAcademyAdditionalSlot;}
        public int GetWorkshopAdditionalSlot(){ return mWorkshopAdditionalSlot;}
        public int GetDailyBonusClaimMultiplier(){ return mDailyBonusClaimMultiplier;}
        public int GetFreeRoadGiftFrequency(){ return mFreeRoadGiftFrequency;}
        public bool GetWaitersSkatForFree(){ return mWaitersSkatForFree;}
        public int GetExtraDailyHelpRequest(){ return mExtraDailyHelpRequest;}
        public int GetOfferDiscountPercent(){ return mOfferDiscountPercent;}
    }

    public class SCTelraRaConfigManager
    {
        /// <summary>
        /// Created on the first Instance() call and kept for the rest of the run.
        /// </summary>
        private static SCTelraRaConfigManager mInstance = null;

        protected List<SCTelraRaInfo> mTelraRaInfoList;

        //---------Singleton part------------NEVER TOUCH
        protected SCTelraRaConfigManager()
        {
            // The list is created once and reused; InitFromJSON clears it in place.
            mTelraRaInfoList = new List<SCTelraRaInfo>();
        }

        public static SCTelraRaConfigManager Instance()
        {
            if (mInstance == null)
            {
                mInstance = new SCTelraRaConfigManager();
            }

            return mInstance;
        }

        private void DeleteInstance()
        {
            mTelraRaInfoList.Clear();
        }
        //---------Singleton part------------NEVER TOUCH

        public void InitFromJSON(Dictionary<string, object> inJsonValue)
        {
            // The list is cleared before the null check, so a null dictionary leaves the manager
            // with no packs.
            DeleteInstance();
            if (inJsonValue != null)
            {
                if (inJsonValue.ContainsKey("ply_in_lxry"))
                {
                    List<object> telraRaInfoArray = inJsonValue["ply_in_lxry"] as List<object>;
                    for (int telraRaInCounter = 0; telraRaInCounter < telraRaInfoArray.Count; telraRaInCounter++)
                    {
                        // Each entry builds a fresh SCTelraRaInfo, so no perk value carries over
                        // from a previous load. Entries are added in payload order.
                        Dictionary<string, object> Json = telraRaInfoArray[telraRaInCounter] as Dictionary<string, object>;
                        SCTelraRaInfo telraRaInInfo = new SCTelraRaInfo();
                        telraRaInInfo.InitFromJSON(Json);
                        mTelraRaInfoList.Add(telraRaInInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first pack, in load order, whose pack id or offer pack id equals inPackId
        /// under ordinal string comparison. A null or empty id, or no match, returns null.
        /// </summary>
        public SCTelraRaInfo GetTelraRaInfoForPackId(string inPackId)
        {
            SCTelraRaInfo telraRaInInfo = null;
            if (mTelraRaInfoList != null && !string.IsNullOrEmpty(inPackId))
            {
                for (int telraRaInCounter = 0; telraRaInCounter < mTelraRaInfoList.Count; telraRaInCounter++)
                {
                    if ((mTelraRaInfoList[telraRaInCounter].GetPackId()).Equals(inPackId) || (mTelraRaInfoList[telraRaInCounter].GetOfferPackId()).Equals(inPackId))
                    {
                        telraRaInInfo = mTelraRaInfoList[telraRaInCounter];
                        break;
                    }
                }
            }
            return telraRaInInfo;
        }
        /// <summary>
        /// Maps either id of a pack to its offer pack id: for a pack with pck_id A and ofr_pck_id
        /// B, both A and B give B. Returns null when no pack matches or the match has no offer pack
        /// id.
        /// </summary>
        public string GetTelraRaOfferPackIdForId(string inPackId)
        {
            string telraRaInOfferPackId = null;

            SCTelraRaInfo telraRaInfo = GetTelraRaInfoForPackId(inPackId);
            if(telraRaInfo != null && !string.IsNullOrEmpty(telraRaInfo.GetOfferPackId()))
            {
                telraRaInOfferPackId = telraRaInfo.GetOfferPackId();
            }
            return telraRaInOfferPackId;
        }

        /// <summary>
        /// The ReadOnlyCollection wraps the live list rather than copying it, so a later
        /// InitFromJSON changes what an earlier result shows.
        /// </summary>
        public ReadOnlyCollection<SCTelraRaInfo> GetTelraRaInfoList()
        {
            ReadOnlyCollection<SCTelraRaInfo> telraRaInfoReadOnlyList = new ReadOnlyCollection<SCTelraRaInfo>(mTelraRaInfoList);
            return telraRaInfoReadOnlyList;
        }
    }
}

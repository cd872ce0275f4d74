/*
 * Holds one player's copy of a booster pack offer on top of the catalog data in SCBoosterPackInfo,
 * adding a currency amount, a multiplier, display and purchase times and two flags. LoadFromInfo
 * fills it from a catalog entry using values for the player's current level, while LoadFromJson
 * and SaveToJSONWriter move the same seven fields to and from a dictionary under matching keys.
 * Time checks read SCGameTimeManager: CanDisplay tests the display window before purchase, and
 * IsActive tests the active window after it. GetReducedValue and GetMultipliedValue apply the
 * effect only while IsActive holds, and the Get...Description methods fill localized templates
 * with the multiplier and duration, ordering the arguments by language.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Neuron;

namespace StarChef
{
    public class SCUserBoosterPackInfo : SCBoosterPackInfo
    {
        /// <summary>
        /// Amount of currency for the pack, set per level in LoadFromInfo; this class only stores,
        /// loads and saves it.
        /// </summary>
        protected int mCurrencyAmount;
        /// <summary>
        /// One number read two ways: GetReducedValue treats it as a percent cut, GetMultipliedValue
        /// as a whole factor, and the description and event-name methods just print it.
        /// </summary>
        protected int mMultiplier;
        /// <summary>
        /// Start of the display window used by CanDisplay and ScheduleLocalNotification; the window
        /// runs from here to this value plus GetDisplayDuration.
        /// </summary>
        protected double mDisplayStartTime;
        /// <summary>
        /// Zero means not purchased, since HasPurchased tests for a value above zero; once set, it
        /// is the start of the active window checked by IsActive.
        /// </summary>
        protected double mPurchasedTime;

        /// <summary>
        /// Persisted flag that LoadFromInfo leaves untouched, so only Reset, the setter or saved
        /// data change it.
        /// </summary>
        protected bool mExtendDialogShown;

        /// <summary>
        /// Persisted like the flag above and likewise kept as it was by LoadFromInfo.
        /// </summary>
        protected bool mIsPILBenefitAdded;

        public SCUserBoosterPackInfo()
        {
            // Zeroes every field, including the inherited active duration, so GetActiveDuration
            // falls back to the base value until a positive one is loaded.
            Reset();
        }

        ~SCUserBoosterPackInfo()
        {
        }

        // Getter / Setter
        public void SetCurrencyAmount(int inAmount)
        {
            mCurrencyAmount = inAmount;
        }

        public int GetCurrencyAmount()
        {
            return mCurrencyAmount;
        }

        public void SetMultiplier(int inPercent)
        {
            mMultiplier = inPercent;
        }

        public int GetMultiplier()
        {
            return mMultiplier;
        }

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

        public bool HasPurchased()
        {
            // A purchase time of 0 or below counts as not purchased, which is why LoadFromInfo and
            // Reset write 0 there.
            return (mPurchasedTime > 0);
        }

        public void SetShownExtentendDialog(bool value)
        {
            mExtendDialogShown = value;
        }

        public bool IsShownExtentendDialog()
        {
            return mExtendDialogShown;
        }

        public void SetPILBenefitAddedToBooster(bool value)
        {
            mIsPILBenefitAdded = value;
        }

        public bool IsPILBenefitAddedToBooster()
        {
            return mIsPILBenefitAdded;
        }

        // Functions
        public override void LoadFromJson(Dictionary<string, object> inJsonValue)
        {
            // The base class reads its own fields first and is handed the dictionary even when it
            // is null. Each key below is optional, and a missing key leaves that field at its
            // current value, so old values remain unless Reset ran first.
            base.LoadFromJson(inJsonValue);
            if (inJsonValue != null)
            {
                if (inJsonValue.ContainsKey("c_amt"))
                {
                    mCurrencyAmount = Convert.ToInt32(inJsonValue ["c_amt"]);
                }

                if (inJsonValue.ContainsKey("c_prcnt"))
                {
                    mMultiplier = Convert.ToInt32(inJsonValue ["c_prcnt"]);
                }

                if (inJsonValue.ContainsKey("u_act_dur"))
                {
                    // Overwrites the inherited active duration; a positive value loaded here takes
                    // precedence in GetActiveDuration.
                    mActiveDuration = Convert.ToInt32(inJsonValue ["u_act_dur"]);
                }

                if (inJsonValue.ContainsKey("disp_st_tme"))
                {
                    mDisplayStartTime = Convert.ToDouble(inJsonValue ["disp_st_tme"]);
                }

                if (inJsonValue.ContainsKey("prchsd_tme"))
                {
                    mPurchasedTime = Convert.ToDouble(inJsonValue ["prchsd_tme"]);
                }

                if (inJsonValue.ContainsKey("is_ext_dlg_shwn"))
                {
                    mExtendDialogShown = Convert.ToBoolean(inJsonValue ["is_ext_dlg_shwn"]);
                }

                if (inJsonValue.ContainsKey("pil_booster"))
                {
                    mIsPILBenefitAdded = Convert.ToBoolean(inJsonValue ["pil_booster"]);
                }
            }
        }

        public override void LoadFromInfo(SCBoosterPackInfo inInfo)
        {
            base.LoadFromInfo(inInfo);
            if (inInfo != null)
            {
                // Amount, multiplier and active duration are looked up for the player's current
                // level from SCUserDetailsManager, so one catalog entry can yield different values
                // at different levels.
                mCurrencyAmount = inInfo.GetCurrencyAmount((int)SCUserDetailsManager.Instance.GetCurrentLevelNumber());
                mMultiplier = inInfo.GetMultiplier((int)SCUserDetailsManager.Instance.GetCurrentLevelNumber());
                mActiveDuration = inInfo.GetActiveDuration((int)SCUserDetailsManager.Instance.GetCurrentLevelNumber());
                // Both times go to 0, making this copy unpurchased with a display start of 0; the
                // extend-dialog and PIL flags keep their previous values.
                mDisplayStartTime = 0;
                mPurchasedTime = 0;
                SetOfferSource(inInfo.GetOfferSource());
                SetOfferSourceId(inInfo.GetOfferSourceId());
            }
        }

        public override void SaveToJSONWriter(Dictionary<string, object> inWriter)
        {
            // Dictionary.Add throws on an existing key, so the writer must not already hold any of
            // these keys, including the ones the base writes.
            base.SaveToJSONWriter(inWriter);
            inWriter.Add("c_amt", mCurrencyAmount);
            inWriter.Add("c_prcnt", mMultiplier);
            inWriter.Add("u_act_dur", mActiveDuration);
            inWriter.Add("disp_st_tme", mDisplayStartTime);
            inWriter.Add("prchsd_tme", mPurchasedTime);
            inWriter.Add("is_ext_dlg_shwn", mExtendDialogShown);
            inWriter.Add("pil_booster", mIsPILBenefitAdded);
        }

        public void Reset()
        {
            mCurrencyAmount = 0;
            mMultiplier = 0;
            mActiveDuration = 0;
            mDisplayStartTime = 0;
            mPurchasedTime = 0;
            mExtendDialogShown = false;
            mIsPILBenefitAdded = false;
        }

        public override int GetActiveDuration()
        {
            // A zero or negative stored duration falls back to the base class value; for example a
            // stored 1800 returns 1800, while 0 returns whatever the base returns.
            if (mActiveDuration > 0)
            {
                return mActiveDuration;
            }
            return base.GetActiveDuration();
        }

        public string GetStatusHeader()
        {
            return CLocalizationManager.Instance().GetLocalizedStringForKey(GetStatusHeaderKey(), string.Empty);
        }

        public string GetDescription()
        {
            string kDesc = CLocalizationManager.Instance().GetLocalizedStringForKey(GetDescriptionKey(), string.Empty);
            // Template argument order depends on the booster type and the language; types not
            // listed return the localized text unformatted.
            switch ((SCBoosterPackType)GetOfferType())
            {
                case SCBoosterPackType.eSCBoosterPackTypeCookTime:
                case SCBoosterPackType.eSCBoosterPackTypePlantGrowth:
                {
                    string kValue = kDesc;
                    string lang = CLocalizationManager.Instance().GetSelectedLanguage();
                    // These are substring checks on the language code, so a value such as zh-Hans
                    // also matches. These languages receive the time first and the multiplier
                    // second; all others get the multiplier first.
                    if (lang.IndexOf("zh") == -1 && lang.IndexOf("ko") == -1 && lang.IndexOf("ja") == -1)
                        kValue = CUtilities.CStringWithFormat(kValue, GetMultiplier(), SCUtilities.GetShortStringForTime(GetActiveDuration(), false));
                    else
                        kValue = CUtilities.CStringWithFormat(kValue, SCUtilities.GetShortStringForTime(GetActiveDuration(), false), GetMultiplier());
                    kDesc = kValue;
                } break;

                case SCBoosterPackType.eSCBoosterPackTypeOrderCoins:
                case SCBoosterPackType.eSCBoosterPackTypeOrderXP:
                case SCBoosterPackType.eSCBoosterPackTypePlantYield:
                {
                    string kX = kDesc;
                    string lang = CLocalizationManager.Instance().GetSelectedLanguage();
                    // Same rule as above, but this group also puts French in the time-first order.
                    if (lang.IndexOf("zh") == -1 && lang.IndexOf("ko") == -1 && lang.IndexOf("fr") == -1 && lang.IndexOf("ja") == -1)
                        kX = CUtilities.CStringWithFormat(kX, GetMultiplier(), SCUtilities.GetShortStringForTime(GetActiveDuration(), false));
                    else
                        kX = CUtilities.CStringWithFormat(kX, SCUtilities.GetShortStringForTime(GetActiveDuration(), false), GetMultiplier());
                    kDesc = kX;

                } break;

                case SCBoosterPackType.eSCBoosterPackTypeGoodies:
                {
                    string kH = kDesc;
                    // This type's template takes only the duration.
                    kH = CUtilities.CStringWithFormat(kH, SCUtilities.GetShortStringForTime(GetActiveDuration(), false));
                    kDesc = kH;

                } break;

                default:
                    break;
            }

            return kDesc;
        }

        public List<string> GetBoosterPackExtendDescription()
        {
            // Builds the extend texts as GetDescription does, but from the primary and secondary
            // extend keys and with GetActiveDurationExt in place of GetActiveDuration.
            string kDesc = CLocalizationManager.Instance().GetLocalizedStringForKey(GetDescriptionKeyExtPrimary(), string.Empty);
            string kSecDesc = CLocalizationManager.Instance().GetLocalizedStringForKey(GetDescriptionKeyExtSecondary(), string.Empty);
            List<string> lDesc = new List<string>();
            switch ((SCBoosterPackType)GetOfferType())
            {
                case SCBoosterPackType.eSCBoosterPackTypeCookTime:
                case SCBoosterPackType.eSCBoosterPackTypePlantGrowth:
                {
                    string kValue = kDesc;
                    string kSecValue = kSecDesc;
                    string lang = CLocalizationManager.Instance().GetSelectedLanguage();
                    if (lang.IndexOf("zh") == -1 && lang.IndexOf("ko") == -1 && lang.IndexOf("ja") == -1)
                    {
                        kValue = CUtilities.CStringWithFormat(kValue, GetMultiplier(), SCUtilities.GetShortStringForTime(GetActiveDurationExt(), false));
                        kSecValue = CUtilities.CStringWithFormat(kSecValue, GetMultiplier(), SCUtilities.GetShortStringForTime(GetActiveDurationExt(), false));
                    }
                    else
                    {
                        kValue = CUtilities.CStringWithFormat(kValue, SCUtilities.GetShortStringForTime(GetActiveDurationExt(), false), GetMultiplier());
                        kSecValue = CUtilities.CStringWithFormat(kSecValue, SCUtilities.GetShortStringForTime(GetActiveDurationExt(), false), GetMultiplier());
                    }

                    kDesc = kValue;
                    kSecDesc = kSecValue;

                } break;

                case SCBoosterPackType.eSCBoosterPackTypeOrderCoins:
                case SCBoosterPackType.eSCBoosterPackTypeOrderXP:
                case SCBoosterPackType.eSCBoosterPackTypePlantYield:
                {
                    string kX = kDesc;
                    string kSecX = kSecDesc;
                    string lang = CLocalizationManager.Instance().GetSelectedLanguage();
                    if (lang.IndexOf("zh") == -1 && lang.IndexOf("ko") == -1 && lang.IndexOf("fr") == -1 && lang.IndexOf("ja") == -1)
                    {
                        kX = CUtilities.CStringWithFormat(kX, GetMultiplier(), SCUtilities.GetShortStringForTime(GetActiveDurationExt(), false));
                        kSecX = CUtilities.CStringWithFormat(kSecX, GetMultiplier(), SCUtilities.GetShortStringForTime(GetActiveDurationExt(), false));
                    }
                    else
                    {
                        kX = CUtilities.CStringWithFormat(kX, SCUtilities.GetShortStringForTime(GetActiveDurationExt(), false), GetMultiplier());
                        kSecX = CUtilities.CStringWithFormat(kSecX, SCUtilities.GetShortStringForTime(GetActiveDurationExt(), false), GetMultiplier());
                    }
                    kDesc = kX;
                    kSecDesc = kSecX;

                } break;

                case SCBoosterPackType.eSCBoosterPackTypeGoodies:
                {
                    string kH = kDesc;
                    string kSecH = kSecDesc;
                    kH = CUtilities.CStringWithFormat(kH, SCUtilities.GetShortStringForTime(GetActiveDurationExt(), false));
                    kSecH = CUtilities.CStringWithFormat(kSecH, SCUtilities.GetShortStringForTime(GetActiveDurationExt(), false));
                    kDesc = kH;
                    kSecDesc = kSecH;

                } break;

                default:
                    break;
            }

            // Always two entries, primary then secondary, even for types the switch leaves
            // unformatted.
            lDesc.Add(kDesc);
            lDesc.Add(kSecDesc);
            return lDesc;
        }

        public string GetPurchasedDescription()
        {
            string kDescription = CLocalizationManager.Instance().GetLocalizedStringForKey(GetPurchasedDescriptionKey(), string.Empty);
            // Only type 1 fills in a duration; every other type returns the localized text as is.
            if (IsOfType(1))
            {
                string kValue = kDescription;
                kValue = CUtilities.CStringWithFormat(kValue, SCUtilities.GetShortStringForTime(GetActiveDuration(), false));
                kDescription = kValue;
            }

            return kDescription;
        }

        public string GetActiveDescription()
        {
            string kDescription = CLocalizationManager.Instance().GetLocalizedStringForKey(GetActiveDescriptionKey(), string.Empty);
            // Only the multiplier is substituted; the goodies type and any unlisted type fall to
            // the default and stay unformatted.
            switch ((SCBoosterPackType)GetOfferType())
            {
                case SCBoosterPackType.eSCBoosterPackTypeCookTime:
                case SCBoosterPackType.eSCBoosterPackTypeOrderCoins:
                case SCBoosterPackType.eSCBoosterPackTypeOrderXP:
                case SCBoosterPackType.eSCBoosterPackTypePlantGrowth:
                case SCBoosterPackType.eSCBoosterPackTypePlantYield:
                {
                    string kX = kDescription;
                    kX = CUtilities.CStringWithFormat(kX, GetMultiplier());
                    kDescription = kX;

                } break;

                default:
                    break;
            }

            return kDescription;
        }

        public string GetMultiplierDescription()
        {
            string kDescription = string.Empty;
            // Types 3, 4 and 6 use the MULTIPLIER template and all others, including unknown
            // types, use PERCENT; both get the multiplier as their only argument.
            if (IsOfType(3) || IsOfType(4) || IsOfType(6))
            {
                kDescription = CUtilities.CStringWithFormat(CLocalizationManager.Instance().GetLocalizedStringForKey("MULTIPLIER", string.Empty), GetMultiplier());
            } else
                kDescription = CUtilities.CStringWithFormat(CLocalizationManager.Instance().GetLocalizedStringForKey("PERCENT", string.Empty), GetMultiplier());
            
            return kDescription;
        }

        public string GetEventName()
        {
            string kEventName = string.Empty;

            // Builds an identifier from the type and multiplier; for example an order coins
            // booster with multiplier 2 gives OrderCoinsBooster_x2.
            switch ((SCBoosterPackType)GetOfferType())
            {
                case SCBoosterPackType.eSCBoosterPackTypeGoodies:
                    kEventName = "GoodiesBooster";
                    break;

                case SCBoosterPackType.eSCBoosterPackTypeCookTime:
                    kEventName = CUtilities.CStringWithFormat("CookTimeBooster_%d%%", GetMultiplier());
                    break;

                case SCBoosterPackType.eSCBoosterPackTypeOrderCoins:
                    kEventName = CUtilities.CStringWithFormat("OrderCoinsBooster_x%d", GetMultiplier());
                    break;

                case SCBoosterPackType.eSCBoosterPackTypeOrderXP:
                    kEventName = CUtilities.CStringWithFormat("OrderXPBooster_x%d", GetMultiplier());
                    break;

                case SCBoosterPackType.eSCBoosterPackTypePlantGrowth:
                    kEventName = CUtilities.CStringWithFormat("PlantGrowthBooster_%d%%", GetMultiplier());
                    break;

                case SCBoosterPackType.eSCBoosterPackTypePlantYield:
                    kEventName = CUtilities.CStringWithFormat("PlantYieldBooster_x%d", GetMultiplier());
                    break;

                default:
                    break;
            }

            // Unlisted types give an empty name and get no suffix. Otherwise the duration is
            // divided by 60 with integer division, so 5430 adds _90m and the example above becomes
            // OrderCoinsBooster_x2_90m.
            if (kEventName.Length > 0)
                kEventName += CUtilities.CStringWithFormat("_%dm", GetActiveDuration() / 60);

            return kEventName;
        }

        public void ScheduleLocalNotification()
        {
            // Only a pack that is unpurchased and inside its display window gets a notification.
            if (CanDisplay())
            {
                // Time left in the display window, in the game clock's units.
                double kTimer = GetDisplayStartTime() + GetDisplayDuration() - SCGameTimeManager.Instance().GetCurrentTime();
                // Integer arithmetic with the product taken before dividing by 100: a display
                // duration of 7200 and a configured 10 percent give 720.
                int iBufferTimer = GetDisplayDuration() * SCGameVariablesConfigManager.Instance().GetOfferRemainingNotifTimePercent() / 100;
                // For example 5000 left against a buffer of 720 schedules the notice 4280 ahead,
                // with the text reporting the 720 that will remain; with 720 or less left, nothing
                // is scheduled.
                if (kTimer > iBufferTimer)
                {
                    string kTimerStr = SCUtilities.GetShortStringForTime(iBufferTimer, false);
                    string kLocalMessage = CLocalizationManager.Instance().GetLocalizedStringForKey("LOC_NOTI_BOOST_PCK_REM_TIM", string.Empty);
                    // Skipped when the lookup hands back the key itself instead of a separate
                    // text.
                    if (kLocalMessage != "LOC_NOTI_BOOST_PCK_REM_TIM")
                    {
                        // Create Local Notification Here
                        SCLocalNotificationManager.Instance.GenerateLocalNotification(CUtilities.CStringWithFormat(kLocalMessage, kTimerStr), (int)(kTimer-iBufferTimer), 0);
                    }
                }
            }
        }

        public bool IsActive()
        {
            double kCurrTime = SCGameTimeManager.Instance().GetCurrentTime();
            // Both ends are inclusive: bought at 1000 with a duration of 3600, the pack is active
            // from 1000 through 4600; a purchase time of 0 or one later than now is not active.
            return (mPurchasedTime > 0 && mPurchasedTime <= kCurrTime && kCurrTime <= mPurchasedTime + GetActiveDuration());
        }

        public bool CanDisplay()
        {
            double kCurrTime = SCGameTimeManager.Instance().GetCurrentTime();
            // Also inclusive at both ends, and any purchase ends display whatever the window says.
            return (!HasPurchased() && mDisplayStartTime <= kCurrTime && kCurrTime <= mDisplayStartTime + GetDisplayDuration());
        }

        public int GetReducedValue(int inVal)
        {
            if (IsActive())
            {
                // While active, type 1 reduces any value to 0 outright.
                if (IsOfType(1)) return 0;
                // The product is taken in int before dividing by 100.0, then the cast truncates:
                // 100 with a multiplier of 25 gives 75, and 10 with 25 gives 7.5, truncated to 7.
                return (int)(inVal - inVal * GetMultiplier() / 100.0);
            }
            return inVal;
        }

        public int GetMultipliedValue(int inVal)
        {
            if (IsActive())
            {
                // Here the multiplier is a whole factor, so 50 with a multiplier of 2 gives 100;
                // outside the active window the input comes back unchanged.
                return inVal * GetMultiplier();
            }
            return inVal;
        }
    }
}

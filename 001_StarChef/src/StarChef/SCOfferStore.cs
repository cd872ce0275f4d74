/*
 * Holds one store offer: its coin, cash and goodies rewards, price, discount, timing, targeting
 * and display settings. InitFromJSON resets most fields to defaults and then fills each one whose
 * key is present. SaveToJSONWriter writes the fields back under the same keys, and SetOfferInfo
 * copies all of them from another offer. The other methods derive display data from the stored
 * counts and price: which reward leads, whether rewards are combined, the pre-discount price,
 * formatted price strings and a localized reward text. IsActive and the device-family and
 * language-key checks let callers filter offers by time window, device and localization.
 */
using System;
using System.Collections.Generic;

namespace StarChef
{
    public class SCOfferStore
    {
        /**** Attributes*****/
        protected int mOfferID;
        protected string mOfferStoreID;
        protected uint mOfferCoinsCount;
        protected uint mOfferCashCount;
        protected uint mOfferGoodiesCount;
        protected float mOfferCost;
        protected string mOfferBoxName;
        protected string mOfferPackImage;
        /// <summary>
        /// Discount as a percentage of the original price; GetOfferOriginalCost divides by 100
        /// minus this value.
        /// </summary>
        protected uint mOfferPackDiscount;
        protected uint mOfferUnlocksAt;
        protected uint mOfferDuration;
        protected bool mShouldDisplay;
        protected uint mOfferType;
        protected Int32 mIdleDuration;
        protected bool mShouldLoop;
        protected string mOfferSegmentID;    //Target Segment ID
        /// <summary>
        /// Start of the targeted active window. Together with mOfferActiveDuration it limits
        /// IsActive only when both are above zero, and it is passed through
        /// SCUtilities.GetLocalTime before being compared with the current time.
        /// </summary>
        protected double mOfferActiveStartTime;
        protected Int32 mOfferActiveDuration;
        protected int mOfferSource;
        /// <summary>
        /// This field and mOfferActorId start at -1 in the constructor. InitFromJSON sets this one
        /// to 0 before reading src_id, and leaves mOfferActorId unchanged when actor_id is absent.
        /// </summary>
        protected int mOfferSourceId;
        protected int mOfferActorId;
        protected int mVIPPoints;

        //------------Localization keys--------------
        protected List<string> mOfferLanguageKeys;

        /// <summary>
        /// Device family filter: an empty list means the offer applies to every device type (see
        /// DoesOfferExistsForFamilyType).
        /// </summary>
        protected List<int> mOfferDeviceFamilyTypes;


        /**** Methods*****/
        public SCOfferStore()
        {
            mOfferID = 0;
            mOfferStoreID = string.Empty;
            mOfferCashCount = 0;
            mOfferCoinsCount = 0;
            mOfferGoodiesCount = 0;
            mOfferCost = 0.0f;
            mOfferBoxName = string.Empty;
            mOfferPackDiscount = 0;
            mOfferPackImage = string.Empty;
            mOfferUnlocksAt = 0;
            mOfferDuration = 0;
            mShouldDisplay = false;
            mOfferType = 0;
            mIdleDuration = 0;
            mShouldLoop = false;
            mOfferSegmentID = string.Empty;
            mOfferActiveStartTime = 0;
            mOfferActiveDuration = 0;
            mOfferSource = 0;
            mOfferSourceId = -1;
            mOfferActorId = -1;
            mVIPPoints = 0;
            // Both lists are created here. InitFromJSON clears them in place, while SetOfferInfo
            // replaces them with new list objects.
            mOfferLanguageKeys = new List<string>();
            mOfferDeviceFamilyTypes = new List<int>();
        }

        ~SCOfferStore()
        {
        }

        public int GetOfferID() { return mOfferID; }
        public string GetOfferStoreID() { return mOfferStoreID; }
        public uint GetOfferCoinsCount() { return mOfferCoinsCount; }
        public uint GetOfferCashCount() { return mOfferCashCount; }
        public uint GetOfferGoodiesCount() { return mOfferGoodiesCount; }
        public float GetOfferCost() { return mOfferCost; }
        public string GetOfferBoxName() { return mOfferBoxName; }
		public int GetOfferSource() { return mOfferSource; }
		public int GetOfferSourceId() { return mOfferSourceId; }
        public int GetActorID() { return mOfferActorId; }
        public int GetVIPPoints() {return mVIPPoints; }

        public void SetOfferSource( int offerSource ) 
		{
			mOfferSource = offerSource;
		}

		public void SetOfferSourceId( int offerSourceId ) 
		{
			mOfferSourceId = offerSourceId;
		}

        public string GetOfferPackImage() { return mOfferPackImage; }
        public uint GetOfferPackDiscount() { return mOfferPackDiscount; }
        public uint GetOfferPackUnlockAtLevel() { return mOfferUnlocksAt; }
        public uint GetOfferDuration() { return mOfferDuration; }
        public bool GetOfferShouldDisplay() { return mShouldDisplay; }
        public uint GetOfferType() { return mOfferType; }
        public Int32 GetOfferIdleDuration() { return mIdleDuration; }
        public bool GetOfferShouldLoop() { return mShouldLoop; }
        public string GetOfferSegmentID() { return mOfferSegmentID; }
        public double GetOfferActiveStartTime() { return mOfferActiveStartTime; }
        public Int32 GetOfferActiveDuration() { return mOfferActiveDuration; }
        /// <summary>
        /// Returns the internal list itself, so a caller that adds or removes keys changes this
        /// offer.
        /// </summary>
        public List<string> GetOfferLanguageKeys() { return mOfferLanguageKeys; }
        public bool DoesLanguageKeyExist(string inKey)
        {
            // Exact, case-sensitive match against the strings loaded from the keys array.
            return mOfferLanguageKeys.Contains(inKey);
        }

        public List<int> GetOfferDeviceFamilyType() { return mOfferDeviceFamilyTypes; }
        /// <summary>
        /// True when no device filter is set or the filter contains inDeviceType; with filter [1,
        /// 3], type 3 passes and type 2 fails.
        /// </summary>
        public bool DoesOfferExistsForFamilyType(int inDeviceType)
        {
            //No device filters configured or device type filter found
            return ((mOfferDeviceFamilyTypes.Count == 0) || (mOfferDeviceFamilyTypes.Contains(inDeviceType)));
        }


        public void InitFromJSON(Dictionary<string, object> inJsonValue)
        {
            // A null dictionary leaves the offer unchanged. Otherwise the fields below are reset
            // first, so a key absent from this payload yields the default rather than a value left
            // from an earlier load. mOfferActorId and mVIPPoints are not part of this reset and
            // keep their previous values when their keys are absent.
            if (inJsonValue != null)
            {
                mOfferID = 0;
                mOfferStoreID = string.Empty;
                mOfferBoxName = string.Empty;
                mOfferCoinsCount = 0;
                mOfferCashCount = 0;
                mOfferGoodiesCount = 0;
                mOfferCost = 0.0f;
                mOfferPackDiscount = 0;
                mOfferPackImage = string.Empty;
                mOfferUnlocksAt = 0;
                mOfferDuration = 0;
                mShouldDisplay = false;
                mOfferType = 0;
                mIdleDuration = 0;
                mShouldLoop = false;
                mOfferSegmentID = string.Empty;
                mOfferActiveStartTime = 0;
                mOfferActiveDuration = 0;
                mOfferSource = 0;
                mOfferSourceId = 0;
                // Lists are emptied in place, so a list reference obtained earlier from the
                // getters also sees the reload.
                mOfferLanguageKeys.Clear();
                mOfferDeviceFamilyTypes.Clear();

                if (inJsonValue.ContainsKey("id"))
                {
                    // Numeric values go through Convert, so a boxed long, a double or a numeric
                    // string is accepted; a value that cannot be converted throws.
                    mOfferID = Convert.ToInt32(inJsonValue["id"]);
                }
                if (inJsonValue.ContainsKey("product_id"))
                {
                    // The 'as string' cast yields null rather than an exception when the value is
                    // present but not a string.
                    mOfferStoreID = inJsonValue["product_id"] as string;
                }
                if (inJsonValue.ContainsKey("name"))
                {
                    mOfferBoxName = inJsonValue["name"] as string;
                }
                if (inJsonValue.ContainsKey("coin_count"))
                {
                    mOfferCoinsCount = Convert.ToUInt32(inJsonValue["coin_count"]);
                }
                if (inJsonValue.ContainsKey("cash_count"))
                {
                    mOfferCashCount = Convert.ToUInt32(inJsonValue["cash_count"]);
                }
                if (inJsonValue.ContainsKey("goodies_count"))
                {
                    mOfferGoodiesCount = Convert.ToUInt32(inJsonValue["goodies_count"]);
                }
                if (inJsonValue.ContainsKey("price"))
                {
                    // Read as double and narrowed to float, so the price keeps about seven
                    // significant digits.
                    mOfferCost = (float)Convert.ToDouble(inJsonValue["price"]);
                }
                if (inJsonValue.ContainsKey("disc"))
                {
                    mOfferPackDiscount = Convert.ToUInt32(inJsonValue["disc"]);
                }
                if (inJsonValue.ContainsKey("img"))
                {
                    mOfferPackImage = inJsonValue["img"] as string;
                }
                if (inJsonValue.ContainsKey("unlocks_at"))
                {
                    mOfferUnlocksAt = Convert.ToUInt32(inJsonValue["unlocks_at"]);
                }
                if (inJsonValue.ContainsKey("duration"))
                {
                    mOfferDuration = Convert.ToUInt32(inJsonValue["duration"]);
                }
                if (inJsonValue.ContainsKey("display"))
                {
                    // Any non-zero number means true, e.g. 1 gives true and 0 gives false. A bool
                    // written by SaveToJSONWriter also converts, to 1 or 0.
                    mShouldDisplay = Convert.ToUInt32(inJsonValue["display"]) != 0;
                }
                if (inJsonValue.ContainsKey("type"))
                {
                    mOfferType = Convert.ToUInt32(inJsonValue["type"]);
                }
                if (inJsonValue.ContainsKey("idle_dur"))
                {
                    mIdleDuration = Convert.ToInt32(inJsonValue["idle_dur"]);
                }
                if (inJsonValue.ContainsKey("shld_loop"))
                {
                    mShouldLoop = Convert.ToUInt32(inJsonValue["shld_loop"]) != 0;
                }
                if (inJsonValue.ContainsKey("tar_id"))
                {
                    mOfferSegmentID = inJsonValue["tar_id"] as string;
                }
                if (inJsonValue.ContainsKey("ds_t"))
                {
                    mOfferActiveStartTime = Convert.ToDouble(inJsonValue["ds_t"]);
                }
                if (inJsonValue.ContainsKey("d_d"))
                {
                    mOfferActiveDuration = Convert.ToInt32(inJsonValue["d_d"]);
                }
                if (inJsonValue.ContainsKey("src"))
                {
                    mOfferSource = Convert.ToInt32(inJsonValue["src"]);
                }
                if (inJsonValue.ContainsKey("src_id"))
                {
                    mOfferSourceId = Convert.ToInt32(inJsonValue["src_id"]);
                }
                if (inJsonValue.ContainsKey("actor_id"))
                {
                    mOfferActorId = Convert.ToInt32(inJsonValue["actor_id"]);
                }
                if (inJsonValue.ContainsKey("vip_pts"))
                {
                    mVIPPoints = Convert.ToInt32(inJsonValue["vip_pts"]);
                }
                // Each keys element is cast with 'as string', so a non-string entry is added as
                // null.
                mOfferLanguageKeys.Clear();
                if (inJsonValue.ContainsKey("keys"))
                {
                    List<object> offerLanguageKeysArray = inJsonValue["keys"] as List<object>;
                    for (int jsonArrayCounter = 0; jsonArrayCounter < offerLanguageKeysArray.Count; jsonArrayCounter++)
                    {
                        mOfferLanguageKeys.Add(offerLanguageKeysArray[jsonArrayCounter] as string);
                    }
                }
                // Each device type is logged and converted to int. Entries are appended, so
                // duplicates in the payload stay duplicated.
                if (inJsonValue.ContainsKey("d_ts"))
                {
                    List<object> offerDevicesTypesArray = inJsonValue["d_ts"] as List<object>;
                    for (int jsonArrayCounter = 0; jsonArrayCounter < offerDevicesTypesArray.Count; jsonArrayCounter++)
                    {
                        DebugLog.Log("Device type d_ts" + Convert.ToInt32(offerDevicesTypesArray[jsonArrayCounter]));
                        mOfferDeviceFamilyTypes.Add(Convert.ToInt32(offerDevicesTypesArray[jsonArrayCounter]));
                    }
                }
            }
        }

        public void StartSaveToJSONWriter(Dictionary<string, object> inWriter)
        {
        }

        public void SaveToJSONWriter(Dictionary<string, object> inWriter)
        {
            // Dictionary.Add throws if a key already exists, so inWriter must not yet hold any of
            // these keys. The key names match those read by InitFromJSON.
            inWriter.Add("id", GetOfferID());
            inWriter.Add("product_id", GetOfferStoreID());
            inWriter.Add("name", GetOfferBoxName());
            inWriter.Add("coin_count", GetOfferCoinsCount());
            inWriter.Add("cash_count", GetOfferCashCount());
            inWriter.Add("goodies_count", GetOfferGoodiesCount());
            inWriter.Add("price", GetOfferCost());
            inWriter.Add("disc", GetOfferPackDiscount());
            inWriter.Add("img", GetOfferPackImage());
            inWriter.Add("unlocks_at", GetOfferPackUnlockAtLevel());
            inWriter.Add("duration", GetOfferDuration());
            inWriter.Add("display", GetOfferShouldDisplay());
            inWriter.Add("type", GetOfferType());
            inWriter.Add("idle_dur", GetOfferIdleDuration());
            inWriter.Add("shld_loop", GetOfferShouldLoop());
            inWriter.Add("tar_id", GetOfferSegmentID());
            inWriter.Add("ds_t", GetOfferActiveStartTime());
            inWriter.Add("d_d", GetOfferActiveDuration());
            inWriter.Add("src", GetOfferSource());
            inWriter.Add("src_id", GetOfferSourceId());
            inWriter.Add("actor_id", GetActorID());
            // The lists are copied into new arrays, so later edits to this offer do not change
            // what was written.
            List<string> offerLanguageKeysArray = new List<string>();
            foreach (string offerLangKey in mOfferLanguageKeys)
            {
                offerLanguageKeysArray.Add(offerLangKey);
            }
            inWriter.Add("keys", offerLanguageKeysArray.ToArray());
            List<int> offerDevicesTypesArray = new List<int>();
            foreach (int offerType in mOfferDeviceFamilyTypes)
            {
                offerDevicesTypesArray.Add(offerType);
            }
            inWriter.Add("d_ts", offerDevicesTypesArray.ToArray());
        }

        public void EndSaveToJSONWriter(Dictionary<string, object> inWriter)
        {
        }

        /// <summary>
        /// Copies every field from inOfferInfo. The two lists are rebuilt as new lists, so the
        /// offers do not share list objects afterwards.
        /// </summary>
        public void SetOfferInfo(SCOfferStore inOfferInfo)
        {
            mOfferID = inOfferInfo.GetOfferID();
            mOfferStoreID = inOfferInfo.GetOfferStoreID();
            mOfferCoinsCount = inOfferInfo.GetOfferCoinsCount();
            mOfferCashCount = inOfferInfo.GetOfferCashCount();
            mOfferGoodiesCount = inOfferInfo.GetOfferGoodiesCount();
            mOfferCost = inOfferInfo.GetOfferCost();
            mOfferBoxName = inOfferInfo.GetOfferBoxName();
            mOfferPackImage = inOfferInfo.GetOfferPackImage();
            mOfferPackDiscount = inOfferInfo.GetOfferPackDiscount();
            mOfferUnlocksAt = inOfferInfo.GetOfferPackUnlockAtLevel();
            mOfferDuration = inOfferInfo.GetOfferDuration();
            mShouldDisplay = inOfferInfo.GetOfferShouldDisplay();
            mOfferType = inOfferInfo.GetOfferType();
            mIdleDuration = inOfferInfo.GetOfferIdleDuration();
            mShouldLoop = inOfferInfo.GetOfferShouldLoop();
            mOfferSegmentID = inOfferInfo.GetOfferSegmentID();
            mOfferActiveStartTime = inOfferInfo.GetOfferActiveStartTime();
            mOfferActiveDuration = inOfferInfo.GetOfferActiveDuration();
            mOfferSource = inOfferInfo.GetOfferSource();
            mOfferSourceId = inOfferInfo.GetOfferSourceId();
            // Clear empties the old list before it is replaced, so a list previously returned by
            // GetOfferLanguageKeys or GetOfferDeviceFamilyType becomes empty.
            mOfferLanguageKeys.Clear();
            mOfferLanguageKeys = new List<string>(inOfferInfo.GetOfferLanguageKeys());
            mOfferDeviceFamilyTypes.Clear();
            mOfferDeviceFamilyTypes = new List<int>(inOfferInfo.GetOfferDeviceFamilyType());
            mOfferActorId = inOfferInfo.GetActorID();
            mVIPPoints = inOfferInfo.GetVIPPoints();
        }

        /// <summary>
        /// Picks one reward by fixed priority: cash first, then coins, then goodies. Returns 1, 2
        /// or 3, or 0 when all counts are zero; cash 0, coins 500 and goodies 3 gives 2.
        /// </summary>
        public int GetOfferRewardType()
        {
            int offerRewardType = 0;
            if (GetOfferCashCount() > 0)
            {
                offerRewardType = 1;
            }
            else if (GetOfferCoinsCount() > 0)
            {
                offerRewardType = 2;
            }
            else if (GetOfferGoodiesCount() > 0)
            {
                offerRewardType = 3;
            }
            return offerRewardType;
        }

        public float GetOfferOriginalCost()
        {
            // Reverses the percentage discount: original = cost * 100 / (100 - discount). For a
            // cost of 4.99 with discount 50 this is 499 / 50 = 9.98.
            return ((GetOfferCost() * 100) / ((100 - (float)GetOfferPackDiscount()) * 1.0f));
        }

        /// <summary>
        /// Uses the same cash, coins, goodies priority as GetOfferRewardType, so a combo offer is
        /// described only by its first non-zero reward. Cash 50 gives "50 " followed by the
        /// localized CASH text, and all-zero counts give an empty string.
        /// </summary>
        public string GetOfferRewardDescription()
        {
            string offerDescription = string.Empty;
            if (GetOfferCashCount() > 0)
            {
                offerDescription = GetOfferCashCount() + " " + CLocalizationManager.Instance().GetLocalizedStringForKey("CASH", string.Empty);
            }
            else if (GetOfferCoinsCount() > 0)
            {
                offerDescription = GetOfferCoinsCount() + " " + CLocalizationManager.Instance().GetLocalizedStringForKey("COINS", string.Empty);
            }
            else if (GetOfferGoodiesCount() > 0)
            {
                offerDescription = GetOfferGoodiesCount() + " " + CLocalizationManager.Instance().GetLocalizedStringForKey("GOODIES_HEAD", string.Empty);
            }
            return offerDescription;
        }

        public string GetOfferCostString()
        {
            // Formats the float with its default ToString under the current culture; 4.99 gives "$
            // 4.99".
            return string.Format("$ {0}", GetOfferCost());
        }

        public string GetOfferOriginalCostString()
        {
            // Shows the pre-discount price from GetOfferOriginalCost in the same format as
            // GetOfferCostString.
            return string.Format("$ {0}", GetOfferOriginalCost());
        }

        public bool IsComboOffer()
        {
            // Counts how many of the three rewards are non-zero. Cash 10, coins 0 and goodies 5
            // count 2, which is more than 1, so the offer is a combo.
            return (((GetOfferCashCount() > 0) ? 1 : 0) + ((GetOfferCoinsCount() > 0) ? 1 : 0) + ((GetOfferGoodiesCount() > 0) ? 1 : 0)) > 1;
        }

        public bool IsActive()
        {
            bool isActive = true;
            // When either the start time or the duration is zero or below, the offer has no window
            // and always counts as active.
            if ((GetOfferActiveStartTime() > 0) && (GetOfferActiveDuration() > 0))
            {
                SCGameTimeManager gameTimeManager = SCGameTimeManager.Instance();
                double currentTime = gameTimeManager.GetCurrentTime();
                double segmentTargetedTime = SCUtilities.GetLocalTime(GetOfferActiveStartTime());
                // The window includes both ends: with a converted start of 1000 and a duration of
                // 3600, current times from 1000 through 4600 are active.
                if (!(((segmentTargetedTime <= currentTime) && (currentTime <= (segmentTargetedTime + GetOfferActiveDuration())))))
                {
                    isActive = false;
                }
            }
            return isActive;
        }
    }
}

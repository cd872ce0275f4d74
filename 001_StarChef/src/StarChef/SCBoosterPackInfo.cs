/*
 * Holds one booster pack offer: base price, store id, text keys, timing, offer source and VIP
 * points, an optional extension offer, and three level-keyed tables of currency amounts,
 * percentages and active durations. LoadFromJson fills the object from a parsed JSON dictionary,
 * and LoadFromInfo copies another instance. SaveToJSONWriter writes the same keys back into a
 * dictionary, with the extension nested under "extend". The level lookups return the entry for the
 * highest table level at or below the requested level. The remaining methods map the offer type to
 * localisation keys and image paths, and decide from the currency type whether the pack can be
 * bought.
 */
using System;
using System.Collections.Generic;

namespace StarChef
{
    /// <summary>
    /// Fields are protected, and parsing, copying, saving and the active-duration getters are
    /// virtual, so a subclass can read every field and change each of these steps.
    /// </summary>
    public class SCBoosterPackInfo
    {   
        // CORE PROPERTIES
        protected int                               mId;
        /// <summary>
        /// IsPurchasable treats only the values 1 and 2 as buyable; any other currency type makes
        /// the pack not purchasable.
        /// </summary>
        protected int                               mCurrencyType;
        /// <summary>
        /// The offer type is read through GetOfferType and cast to SCBoosterPackType to choose
        /// header keys and images. The constructor does not set it, so it stays at the default 0
        /// until SetType, LoadFromJson or LoadFromInfo sets it.
        /// </summary>
        protected int                               mType;
        /// <summary>
        /// GetActiveDuration(int) returns this fallback when the act_durs table has no level at or
        /// below the requested one.
        /// </summary>
        protected int                               mActiveDuration;            // (mins)
        protected int                               mDisplayDuration;
        protected int                               mOfferSource;
        /// <summary>
        /// The constructor sets this to -1, unlike the other int fields, which start at 0.
        /// </summary>
        protected int                               mOfferSourceId;             // Trigger ID - e.g. Punchout Global ID
        /// <summary>
        /// Read from the top-level vip_pts key, separate from the vip_pts key inside the extend
        /// object.
        /// </summary>
        protected int                               mVIPPoints;
        protected float                             mPackCost;
        /// <summary>
        /// For currency type 1, a non-empty value here is what makes the pack purchasable.
        /// </summary>
        protected string                            mPackId;
        protected string                            mName;
        protected string                            mDescriptionKey;
        protected string                            mPurchasedDescriptionKey;
        protected string                            mActiveDescriptionKey;      
        /// <summary>
        /// Filled from the tar_id key.
        /// </summary>
        protected string                            mOfferSegId;                // Targeted segment ID
        
        // EXTENSION PROPERTIES
        protected bool                              mCanExtend;
        /// <summary>
        /// At parse time, this copies the base mPackCost when the extend object has no p_cst.
        /// </summary>
        protected float                             mPackCostExt;
        /// <summary>
        /// At parse time, this copies mPackId when the extend object omits p_id; a later SetPackId
        /// call does not update it.
        /// </summary>
        protected string                            mPackIdExt;
        protected string                            mPackNameExt;
        protected string                            mDescriptionKeyExtPrimary;
        protected string                            mDescriptionKeyExtSecondary;
        /// <summary>
        /// Read from the extend object's own duration key, independent of mActiveDuration and of
        /// the act_durs table.
        /// </summary>
        protected int                               mActiveDurationExt;         // (mins)
        protected int                               mDisplayDurationExt;
        protected int                               mVIPPointsExt;
        
        // LEVEL DEPENDANT PROPERTIES
        protected SortedDictionary<int, int>    mCurrencyAmounts;
        /// <summary>
        /// Level-to-percentage table from c_t_prcts, used by GetMultiplier.
        /// </summary>
        protected SortedDictionary<int, int>    mMultipliers;
        /// <summary>
        /// Level-to-duration table from act_durs. Unlike the other two tables it is filled with
        /// Add, so a repeated level in the JSON throws.
        /// </summary>
        protected SortedDictionary<int, int>    mActiveDurations;

        /// <summary>
        /// After construction the currency type is 0, which IsPurchasable rejects. The level tables
        /// are empty, so the amount and multiplier lookups return 0 until data is loaded.
        /// </summary>
        public SCBoosterPackInfo()
        {
            mId                         = 0;
            mCurrencyType               = 0;
            mPackId                     = string.Empty;
            mName                       = string.Empty;
            mPackCost                   = 0.0f;
            // The tables start empty rather than null because the lookup methods read Count
            // without a null check.
            mCurrencyAmounts            = new SortedDictionary<int, int>();
            mMultipliers                = new SortedDictionary<int, int>();
            mActiveDurations            = new SortedDictionary<int, int>();
            mActiveDuration             = 0;
            mDisplayDuration            = 0;
            mDescriptionKey             = string.Empty;             
            mPurchasedDescriptionKey    = string.Empty;
            mActiveDescriptionKey       = string.Empty;
            mOfferSegId                 = string.Empty;
            mOfferSource                = 0;
            mOfferSourceId              = -1;
            mVIPPoints                  = 0;

            mCanExtend                  = false;
            mPackCostExt                = 0.0f;                     
            mPackIdExt                  = string.Empty;
            mPackNameExt                = string.Empty;
            mActiveDurationExt          = 0;
            mDescriptionKeyExtPrimary   = string.Empty;             
            mDescriptionKeyExtSecondary = string.Empty;
            mDisplayDurationExt         = 0;                                        
            mVIPPointsExt               = 0;
        }

        // DECONSTRUCTOR
        ~SCBoosterPackInfo()
        {
        }

        // ACCESSORS
        public int          GetId()                                         { return mId; } 
        public void         SetCurrencyType( int inType )                   { mCurrencyType = inType; }
        public int          GetCurrencyType()                               { return mCurrencyType; }
        public void         SetPackId(string inId)                          { mPackId = inId; }
        public string       GetPackId()                                     { return mPackId; }
        public void         SetName( string inName )                        { mName = inName; }
        public string       GetName()                                       { return mName; }
        /// <summary>
        /// Returns the live table, not a copy. LoadFromInfo relies on this getter, so the same
        /// table object can end up held by two packs.
        /// </summary>
        public SortedDictionary<int,int>  GetCurrencyAmounts()              { return mCurrencyAmounts; }
        public SortedDictionary<int,int>  GetMultipliers()                  { return mMultipliers; }
        public SortedDictionary<int,int>  GetActiveDurations()              { return mActiveDurations; }
        public void         SetType( int inType )                           { mType = inType; }
        public int          GetOfferType()                                  { return mType; }
        public void         SetPackCost(float inCost)                       { mPackCost = inCost; }
        public float        GetPackCost()                                   { return mPackCost; }
        /// <summary>
        /// Compares the stored offer type with inType directly; there is no range check, so any int
        /// can be passed.
        /// </summary>
        public bool         IsOfType( int inType )                          { return GetOfferType() == inType; }
        public void         SetActiveDuration( int inDuration )             { mActiveDuration = inDuration; }
        /// <summary>
        /// Virtual, and GetActiveDuration(int) falls back to it, so an override also changes the
        /// default of the level lookup.
        /// </summary>
        public virtual int  GetActiveDuration()                             { return mActiveDuration; }
        public void         SetDisplayDuration( int inDuration )            { mDisplayDuration = inDuration; }
        public int          GetDisplayDuration()                            { return mDisplayDuration; }
      
        public void         SetDescriptionKey(string inKey)                 { mDescriptionKey = inKey; }
        public string       GetDescriptionKey()                             { return mDescriptionKey; }

        public void         SetPurchasedDescriptionKey(string inKey)        { mPurchasedDescriptionKey = inKey; }
        public string       GetPurchasedDescriptionKey()                    { return mPurchasedDescriptionKey; }

        public void         SetActiveDescriptionKey(string inKey)           { mActiveDescriptionKey = inKey; }
        public string       GetActiveDescriptionKey()                       { return mActiveDescriptionKey; }

        public void         SetOfferSource( int inSource )                  { mOfferSource = inSource; }
        public void         SetOfferSourceId( int inSourceId )              { mOfferSourceId = inSourceId; }
        public void         SetOfferSegmentId( string inKey )               { mOfferSegId = inKey; }
        public void         SetVIPPoints( int inVIPPoints )                 { mVIPPoints = inVIPPoints; }

        public string       GetOfferSegmentId()                             { return mOfferSegId; }
        public int          GetOfferSource()                                { return mOfferSource; }
        public int          GetOfferSourceId()                              { return mOfferSourceId; }
        public int          GetVIPPoints()                                  { return mVIPPoints; }

        // EXTENSION 
        public bool         CanExtend()                                     { return mCanExtend; }
        public void         SetPackIdExt(string inId)                       { mPackIdExt = inId; }
        public string       GetPackIdExt()                                  { return mPackIdExt; }
        public void         SetPackCostExt(float inCost)                    { mPackCostExt = inCost; }
        public void         SetPackNameExt(string inName)                   { mPackNameExt = inName; }
        public string       GetPackNameExt()                                { return mPackNameExt; }
        public float        GetPackCostExt()                                { return mPackCostExt; }
        public void         SetDescriptionKeyExtPrimary(string key)         { mDescriptionKeyExtPrimary = key; }
        public string       GetDescriptionKeyExtPrimary()                   { return mDescriptionKeyExtPrimary; }
        public void         SetDescriptionKeyExtSecondary(string key)       { mDescriptionKeyExtSecondary = key; }
        public string       GetDescriptionKeyExtSecondary()                 { return mDescriptionKeyExtSecondary; }
        public void         SetActiveDurationExt(int inDuration)            { mActiveDurationExt = inDuration; }
        public int          GetActiveDurationExt()                          { return mActiveDurationExt; }
        public void         SetDisplayDurationExt(int value)                { mDisplayDurationExt = value; }
        public void         SetVIPPointsExt(int inPoints)                   { mVIPPointsExt = inPoints; }
        public int          GetDisplayDurationExt()                         { return mDisplayDurationExt; }
        public int          GetVIPPointsExt()                               { return mVIPPointsExt; }
       
        // PARSING
        public virtual void LoadFromJson( Dictionary<string, System.Object> inJsonValue )
        {
            // Each key is read only when present, so a missing key keeps the field's current value
            // from the constructor or an earlier load. Numbers go through Convert, which throws on
            // values it cannot convert. String fields use as, which stores null for a non-string
            // value.
            if (inJsonValue.ContainsKey("id"))
            {
                mId = Convert.ToInt32(inJsonValue["id"]);
            }
            if (inJsonValue.ContainsKey("c_type"))
            {
                mCurrencyType = Convert.ToInt32(inJsonValue["c_type"]);
            }
            if (inJsonValue.ContainsKey("p_id"))
            {
                mPackId = inJsonValue["p_id"] as string;
            }
            if (inJsonValue.ContainsKey("nme"))
            {
                mName = inJsonValue["nme"] as string;
            }
            if (inJsonValue.ContainsKey("duration"))
            {
                mActiveDuration = Convert.ToInt32(inJsonValue["duration"]);
            }
            if (inJsonValue.ContainsKey("disp_dur"))
            {
                mDisplayDuration = Convert.ToInt32(inJsonValue["disp_dur"]);
            }
            if (inJsonValue.ContainsKey("p_cst"))
            {
                // Converted through double and then narrowed to float, so both integer and decimal
                // JSON numbers are accepted.
                mPackCost = (float)Convert.ToDouble(inJsonValue["p_cst"]);
            }
            if (inJsonValue.ContainsKey("rwd_type"))
            {
                // The rwd_type key supplies the offer type that GetOfferType returns.
                mType = Convert.ToInt32(inJsonValue["rwd_type"]);
            }
            if (inJsonValue.ContainsKey("desc_key"))
            {
                mDescriptionKey = inJsonValue["desc_key"] as string;
            }
            if (inJsonValue.ContainsKey("prchsd_desc_key"))
            {
                mPurchasedDescriptionKey = inJsonValue["prchsd_desc_key"] as string;
            }
            if (inJsonValue.ContainsKey("actv_desc_key"))
            {
                mActiveDescriptionKey = inJsonValue["actv_desc_key"] as string;
            }           
            if (inJsonValue.ContainsKey("tar_id"))
            {
                mOfferSegId = inJsonValue["tar_id"] as string;
            }           
            // Reset on every load, so a pack reloaded without an extend object reports CanExtend
            // false. Its other extension fields keep their earlier values.
            mCanExtend = false;
            if (inJsonValue.ContainsKey("extend"))
            {
                mCanExtend = true;
                // If the value under extend is not a dictionary, ext is null here and the next
                // ContainsKey call throws.
                Dictionary<string, object> ext = inJsonValue["extend"] as Dictionary<string, object>;

                // Base p_id, nme and p_cst are parsed above this block, so the extension can
                // default to them. For example, {p_id:"a", extend:{p_cst:2.99}} gives mPackIdExt
                // "a" and mPackCostExt 2.99.
                mPackIdExt = mPackId;
                if (ext.ContainsKey("p_id"))
                {
                    mPackIdExt = ext["p_id"] as string;
                }
                mPackNameExt = mName;
                if (ext.ContainsKey("nme"))
                {
                    mPackNameExt = ext["nme"] as string;
                }
                mPackCostExt = mPackCost;
                if (ext.ContainsKey("p_cst"))
                {
                    mPackCostExt = (float)Convert.ToDouble(ext["p_cst"]);
                }
                // The two extension description keys and the duration, display and VIP values have
                // no base fallback; when absent, they keep their previous values.
                if (ext.ContainsKey("desc_key_pm"))
                {
                    mDescriptionKeyExtPrimary = ext["desc_key_pm"] as string;
                }
                if (ext.ContainsKey("desc_key_sc"))
                {
                    mDescriptionKeyExtSecondary = ext["desc_key_sc"] as string;
                }
                if (ext.ContainsKey("duration"))
                {
                    mActiveDurationExt = Convert.ToInt32(ext["duration"]);
                }
                if (ext.ContainsKey("disp_dur"))
                {
                    mDisplayDurationExt = Convert.ToInt32(ext["disp_dur"]);
                }
                if (ext.ContainsKey("vip_pts"))
                {
                    mVIPPointsExt = Convert.ToInt32(ext["vip_pts"]);
                }
            }
            
            if (inJsonValue.ContainsKey("src"))
            {
                mOfferSource = Convert.ToInt32(inJsonValue["src"]);
            }
            if (inJsonValue.ContainsKey("src_id"))
            {
                // When src_id is absent, a freshly constructed pack keeps -1.
                mOfferSourceId = Convert.ToInt32(inJsonValue["src_id"]);
            }
            if (inJsonValue.ContainsKey("vip_pts"))
            {
                mVIPPoints = Convert.ToInt32(inJsonValue["vip_pts"]);
            }

            // All three tables are replaced with new empty ones on every load. Level entries
            // therefore never carry over from an earlier load, and a table shared through
            // LoadFromInfo is left untouched.
            mCurrencyAmounts = new SortedDictionary<int,int>();
            if (inJsonValue.ContainsKey("c_amts"))
            {
                // c_amts must be a List<object> of dictionaries. An entry missing lvl or amt uses
                // 0 for that part, so an entry with no lvl sets the level-0 amount.
                List<object> amts = inJsonValue["c_amts"] as List<object>;
                for ( int iAmt = 0; iAmt < amts.Count; iAmt++ )
                {
                    Dictionary<string, object> amount = amts[iAmt] as Dictionary<string, object>;
                    int level = 0; 
                    int value = 0; 
                    if (amount.ContainsKey("lvl"))
                    {
                        level = Convert.ToInt32(amount["lvl"]);
                    }
                    if (amount.ContainsKey("amt"))
                    {
                        value = Convert.ToInt32(amount["amt"]);
                    }
                    // AddToDictionary lets a later entry for the same level overwrite an earlier
                    // one; for example, [{lvl:3,amt:50},{lvl:3,amt:80}] keeps 80.
                    AddToDictionary( mCurrencyAmounts, level, value );
                }
            }

            mMultipliers = new SortedDictionary<int,int>();
            if (inJsonValue.ContainsKey("c_t_prcts"))
            {
                List<object> mults = inJsonValue["c_t_prcts"] as List<object>;
                for ( int iMul = 0; iMul < mults.Count; iMul++ )
                {
                    Dictionary<string, object> amount = mults[iMul] as Dictionary<string, object>;
                    int level = 0; 
                    int value = 0; 
                    if (amount.ContainsKey("lvl"))
                    {
                        level = Convert.ToInt32(amount["lvl"]);
                    }
                    if (amount.ContainsKey("prcnt"))
                    {
                        value = Convert.ToInt32(amount["prcnt"]);
                    }
                    // The same overwrite rule applies here: the last c_t_prcts entry for a level
                    // wins.
                    AddToDictionary( mMultipliers, level, value );
                }   
            }
            
            mActiveDurations = new SortedDictionary<int, int>();
            if (inJsonValue.ContainsKey("act_durs"))
            {
                List<object> actDurs = inJsonValue["act_durs"] as List<object>;
                for (int iDur = 0; iDur < actDurs.Count; iDur++)
                {
                    Dictionary<string, object> aDur = actDurs[iDur] as Dictionary<string, object>;
                    int level = 0;
                    int dur = 0;

                    if (aDur.ContainsKey("lvl"))
                    {
                        level = Convert.ToInt32(aDur["lvl"]);
                    }

                    if (aDur.ContainsKey("dur"))
                    {
                        dur = Convert.ToInt32(aDur["dur"]);
                    }

                    // Plain Add: a second act_durs entry with the same lvl throws
                    // ArgumentException. The load then stops part way, after all scalar fields and
                    // the other two tables are already set.
                    mActiveDurations.Add(level, dur);
                }
            }
        }

        /// <summary>
        /// Inserts the key or replaces its value, so duplicate levels in the JSON never throw for
        /// the tables filled through this method.
        /// </summary>
        private void AddToDictionary( SortedDictionary<int, int> dictionary, int key, int value )
        {
            if (dictionary.ContainsKey( key ))
            {
                dictionary[ key ] = value;
            }
            else
            {
                dictionary.Add( key, value );
            }
        }

        /// <summary>
        /// Copies every field from inInfo; a null argument leaves this object unchanged. The three
        /// level tables are taken by reference, so both packs share them. A change made through
        /// GetCurrencyAmounts, GetMultipliers or GetActiveDurations on either pack shows in both,
        /// until one pack reloads from JSON and gets new tables.
        /// </summary>
        public virtual void LoadFromInfo( SCBoosterPackInfo inInfo )
        {
            if (inInfo != null)
            {
                mId = inInfo.GetId();
                mCurrencyType = inInfo.GetCurrencyType();
                mPackId = inInfo.GetPackId();
                mName = inInfo.GetName();
                mType = inInfo.GetOfferType();
                mPackCost = inInfo.GetPackCost();
                // Copied through the virtual getter, so an override in inInfo's class decides the
                // value stored here.
                mActiveDuration = inInfo.GetActiveDuration();
                mDisplayDuration = inInfo.GetDisplayDuration();
                mDescriptionKey = inInfo.GetDescriptionKey();
                mPurchasedDescriptionKey = inInfo.GetPurchasedDescriptionKey();
                mActiveDescriptionKey = inInfo.GetActiveDescriptionKey();
                mOfferSegId = inInfo.GetOfferSegmentId();

                mCurrencyAmounts = inInfo.GetCurrencyAmounts();
                mMultipliers = inInfo.GetMultipliers();
                mActiveDurations = inInfo.GetActiveDurations();

                mCanExtend = inInfo.CanExtend();
                mPackCostExt = inInfo.GetPackCostExt();
                mPackNameExt = inInfo.GetPackNameExt();
                mPackIdExt = inInfo.GetPackIdExt();
                mDescriptionKeyExtPrimary = inInfo.GetDescriptionKeyExtPrimary();
                mDescriptionKeyExtSecondary = inInfo.GetDescriptionKeyExtSecondary();
                mActiveDurationExt = inInfo.GetActiveDurationExt();
                mDisplayDurationExt = inInfo.GetDisplayDurationExt();
                mVIPPointsExt = inInfo.GetVIPPointsExt();

                mOfferSource = inInfo.GetOfferSource();
                mOfferSourceId = inInfo.GetOfferSourceId();
                mVIPPoints = inInfo.GetVIPPoints();
            }
        }

        // To be used by child classes to init
        public virtual void StartSaveToJSONWriter( Dictionary<string, System.Object> inWriter )
        {
        }

        /// <summary>
        /// Uses Dictionary.Add, so inWriter must not already hold any of these keys, or it throws
        /// ArgumentException. The extend object is written only when mCanExtend is true.
        /// </summary>
        public virtual void SaveToJSONWriter(Dictionary<string, System.Object> inWriter)
        {
            inWriter.Add("id",              mId);
            inWriter.Add("c_type",          mCurrencyType);
            inWriter.Add("p_id",            mPackId);
            inWriter.Add("nme",             mName);
            inWriter.Add("duration",        mActiveDuration);
            inWriter.Add("disp_dur",        mDisplayDuration);
            inWriter.Add("p_cst",           mPackCost);
            inWriter.Add("rwd_type",        mType);
            inWriter.Add("desc_key",        mDescriptionKey);
            inWriter.Add("prchsd_desc_key", mPurchasedDescriptionKey);
            inWriter.Add("actv_desc_key",   mActiveDescriptionKey);
            inWriter.Add("tar_id",          mOfferSegId);

            if ( mCanExtend )
            {
                Dictionary<string, System.Object> extObj = new Dictionary<string, System.Object>();
                extObj.Add("p_id",              mPackIdExt);
                extObj.Add("nme",               mPackNameExt);
                extObj.Add("p_cst",             mPackCostExt);
                extObj.Add("desc_key_pm",       mDescriptionKeyExtPrimary);
                extObj.Add("desc_key_sc",       mDescriptionKeyExtSecondary);
                extObj.Add("duration",          mActiveDurationExt);
                extObj.Add("disp_dur",          mDisplayDurationExt);
                extObj.Add("vip_pts",           mVIPPointsExt);
                inWriter.Add("extend",          extObj);
            }

            inWriter.Add("src",             mOfferSource);
            inWriter.Add("src_id",          mOfferSourceId);
            // vip_pts is written at the top level for mVIPPoints and inside extend for
            // mVIPPointsExt, matching the two places LoadFromJson reads it.
            inWriter.Add("vip_pts",         mVIPPoints);
            
            List<Dictionary<string, System.Object>> amts = new List<Dictionary<string, System.Object>>();
            // SortedDictionary enumerates keys in ascending order, so each saved list is ordered
            // by level; for example, levels {5, 1} are saved as lvl 1 then lvl 5.
            foreach (KeyValuePair<int, int> item in mCurrencyAmounts)
            {
                Dictionary<string, System.Object> amt = new Dictionary<string, object>();
                amt.Add("lvl", item.Key);
                amt.Add("amt", item.Value);
                amts.Add(amt);
            }
            // Each table is written as an array of small dictionaries that use the same lvl and
            // value key names LoadFromJson reads.
            inWriter.Add("c_amts", amts.ToArray());

            // ToArray already copied the previous list into the writer, so starting a new list
            // does not change what was saved.
            amts = new List<Dictionary<string, System.Object>>();
            foreach (KeyValuePair<int, int> item in mMultipliers)
            {
                Dictionary<string, System.Object> amt = new Dictionary<string, object>();
                amt.Add("lvl", item.Key);
                amt.Add("prcnt", item.Value);
                amts.Add(amt);
            }
            inWriter.Add("c_t_prcts", amts.ToArray());

            amts = new List<Dictionary<string, System.Object>>();
            foreach (KeyValuePair<int, int> item in mActiveDurations)
            {
                Dictionary<string, System.Object> dur = new Dictionary<string, object>();
                dur.Add("lvl", item.Key);
                dur.Add("dur", item.Value);
                amts.Add(dur);
            }
            inWriter.Add("act_durs", amts.ToArray());
        }

        /// <summary>
        /// Virtual and empty here; it receives the same writer after SaveToJSONWriter.
        /// </summary>
        public virtual void EndSaveToJSONWriter(Dictionary<string, System.Object> inWriter)
        {
        }

        // UTILITIES
        public int GetCurrencyAmount( int inLevel )
        {
            // Returns the amount for the highest table level at or below inLevel, or 0 when the
            // table is empty or every level is above inLevel. The keys are copied in ascending
            // order and scanned from the end. For example, with 1→100, 5→250 and 10→400, level 7
            // gives 250, level 12 gives 400 and level 0 gives 0.
            int value = 0;

            if (mCurrencyAmounts.Count > 0)
            {
                List<int> keys = new List<int>( mCurrencyAmounts.Keys );
                for (int i = keys.Count - 1; i >= 0; --i)
                {
                    if (keys[ i ] <= inLevel)
                    {
                        value = mCurrencyAmounts[ keys[ i ] ];
                        break;
                    }
                }
            }
            return value;
        }

        public int GetMultiplier( int inLevel )
        {
            // Uses the same step lookup as GetCurrencyAmount on the c_t_prcts table, with 0 as the
            // result below the first level. For example, with 1→10 and 20→25, level 19 gives 10
            // and level 20 gives 25.
            int value = 0;

            if (mMultipliers.Count > 0)
            {
                List<int> keys = new List<int>( mMultipliers.Keys );
                for (int i = keys.Count - 1; i >= 0; --i)
                {
                    if (keys[i] <= inLevel)
                    {
                        value = mMultipliers[ keys[ i ] ];
                        break;
                    }
                }
            }

            return value;
        }

        public virtual int GetActiveDuration( int inLevel )
        {
            // Unlike the other two lookups, the default is the base duration rather than 0, so an
            // empty table or a level below every entry returns GetActiveDuration(). For example,
            // with base 60 and table 10→120, level 5 gives 60 and level 10 gives 120.
            int value = GetActiveDuration();

            if ( mActiveDurations.Count > 0 )
            {
                List<int> keys = new List<int>( mActiveDurations.Keys );
                for(int i = keys.Count - 1; i >= 0; --i)
                {
                    if (keys[ i ] <= inLevel)
                    {
                        value = mActiveDurations[ keys[ i ] ];
                        break;
                    }
                }
            }

            return value;
        }

        public bool IsPurchasable()
        {
            bool purchasable = false;
            // Only currency types 1 and 2 can make a pack purchasable; every other type returns
            // false.
            if (GetCurrencyType() == 1)
            {
                purchasable = GetPackId().Length > 0; // Real Money - Consumable Type
            }
            else if (GetCurrencyType() == 2)
            {
                purchasable = GetCurrencyAmounts().Count > 0; // Requires Amount - In Game Coins
            }
            return purchasable;
        }

        public string GetStatusHeaderKey()
        {
            string key = string.Empty;

            // The int offer type is cast to SCBoosterPackType; a value that matches none of the
            // six cases returns an empty key.
            switch ( (SCBoosterPackType) GetOfferType() )
            {
                case SCBoosterPackType.eSCBoosterPackTypeGoodies:           key = "BOOST_STS_GOODIES_HEAD"; break;
                case SCBoosterPackType.eSCBoosterPackTypeCookTime:          key = "BOOST_STS_COOK_HEAD"; break;
                case SCBoosterPackType.eSCBoosterPackTypeOrderCoins:        key = "BOOST_STS_ORDR_CNS_H"; break;
                case SCBoosterPackType.eSCBoosterPackTypeOrderXP:           key = "BOOST_STS_ORDR_XP_H"; break;
                case SCBoosterPackType.eSCBoosterPackTypePlantGrowth:       key = "BOOST_STS_PLNT_GRWT_H"; break;
                case SCBoosterPackType.eSCBoosterPackTypePlantYield:        key = "BOOST_STS_PLNT_YLD_H"; break;
                default: break;
            }

            return key;
        }

        public string GetIconPath()
        {
            // Delegates to the static overload, so the instance and the type-number callers share
            // one type-to-icon map.
            return GetIconPath(GetOfferType());
        }

        public string GetThumbnailPath()
        {
            string path = string.Empty;

            // Thumbnails come from the common folder, while GetIconPath uses the in_app_scene
            // folder; a type outside the six cases returns an empty path.
            switch ((SCBoosterPackType)GetOfferType())
            {
                case SCBoosterPackType.eSCBoosterPackTypeGoodies:           path = "assets/images/ui_graphics/common/goodies_booster_pack_icon.png"; break;
                case SCBoosterPackType.eSCBoosterPackTypeCookTime:          path = "assets/images/ui_graphics/common/cook_booster_pack_icon.png"; break;
                case SCBoosterPackType.eSCBoosterPackTypeOrderCoins:        path = "assets/images/ui_graphics/common/coin_booster_pack_icon.png"; break;
                case SCBoosterPackType.eSCBoosterPackTypeOrderXP:           path = "assets/images/ui_graphics/common/xp_booster_pack_icon.png"; break;
                case SCBoosterPackType.eSCBoosterPackTypePlantGrowth:       path = "assets/images/ui_graphics/common/crop_booster_pack_icon.png"; break;
                case SCBoosterPackType.eSCBoosterPackTypePlantYield:        path = "assets/images/ui_graphics/common/yield_booster_pack_icon.png"; break;
                default: break;
            }
            return path;
        }

        public string GetActivePanelPath()
        {
            string path = string.Empty;
            // Only two active-panel images are used: Goodies, OrderCoins and PlantYield get the
            // goodies image, and CookTime, OrderXP and PlantGrowth get the cook image.
            switch ((SCBoosterPackType)GetOfferType())
            {
                case SCBoosterPackType.eSCBoosterPackTypeGoodies:           path = "assets/images/ui_graphics/common/goodies_booster_pack_active.png"; break;
                case SCBoosterPackType.eSCBoosterPackTypeCookTime:          path = "assets/images/ui_graphics/common/cook_booster_pack_active.png"; break;
                case SCBoosterPackType.eSCBoosterPackTypeOrderCoins:        path = "assets/images/ui_graphics/common/goodies_booster_pack_active.png"; break;
                case SCBoosterPackType.eSCBoosterPackTypeOrderXP:           path = "assets/images/ui_graphics/common/cook_booster_pack_active.png"; break;
                case SCBoosterPackType.eSCBoosterPackTypePlantGrowth:       path = "assets/images/ui_graphics/common/cook_booster_pack_active.png"; break;
                case SCBoosterPackType.eSCBoosterPackTypePlantYield:        path = "assets/images/ui_graphics/common/goodies_booster_pack_active.png"; break;
                default: break;
            }
            return path;
        }

        /// <summary>
        /// Static, so callers with only a type number can get an icon; a number outside the six
        /// listed types returns an empty string.
        /// </summary>
        public static string GetIconPath( int inType )
        {
            string path = string.Empty;
            switch ((SCBoosterPackType)inType)
            {
                case SCBoosterPackType.eSCBoosterPackTypeGoodies:           path = "assets/images/ui_graphics/in_app_scene/goodies_unlimited.png"; break;
                case SCBoosterPackType.eSCBoosterPackTypeCookTime:          path = "assets/images/ui_graphics/in_app_scene/cook_half_time.png"; break;
                case SCBoosterPackType.eSCBoosterPackTypeOrderCoins:        path = "assets/images/ui_graphics/in_app_scene/coin_doubled.png"; break;
                case SCBoosterPackType.eSCBoosterPackTypeOrderXP:           path = "assets/images/ui_graphics/in_app_scene/xp_doubled.png"; break;
                case SCBoosterPackType.eSCBoosterPackTypePlantGrowth:       path = "assets/images/ui_graphics/in_app_scene/crop_half_time.png"; break;
                case SCBoosterPackType.eSCBoosterPackTypePlantYield:        path = "assets/images/ui_graphics/in_app_scene/yield_doubled.png"; break;
                default: break;
            }
            return path;
        }
    }
}

/*
 * Extends SCTiledGameEntity with the static data of a placeable item, read by InitFromJSON after
 * the base class has read its own keys. Most keys are optional and fall back to defaults set
 * either in the constructor or just before each key is read. A Special entity with no slot_info
 * gets four generated slots. After loading, the object is mostly read through getters that return
 * the stored collections themselves. Besides InitFromJSON, AddOutputPlace and the two region
 * setters are the methods that change state.
 */
namespace StarChef
{
    #region SCUtilityItem

    using System;
    using System.Collections.Generic;
    using Neuron;

    public class SCUtilityItem : SCTiledGameEntity
    {
        #region Constants
        /// <summary>
        /// Number of slots generated for a Special entity that has no slot_info, and also the
        /// initial capacity given to each of those slots.
        /// </summary>
        public const int kCookingStationMaxSlot = 4;
        #endregion

        #region Construction/Destruction
        /// <summary>
        /// Collections start empty and earned-item values at zero, so getters return empty results
        /// rather than null for absent keys. mApplianceBaseCookAnim and its image path are not set
        /// here and stay null unless the JSON supplies them.
        /// </summary>
        public SCUtilityItem()
        {
            mIsSpecialEventItem         = false;
            mAnimPlaceInfos             = new List<SCAnimationPlaceInfo>();
            mOutputPlaces               = new Dictionary<string, List<int>>();
            mSubItems                   = new List<SCSubItemInfo>();
            mSlotInfos                  = new List<SCSlotInfo>();
            mAssociatedCollectibles     = new List<uint>();
            mStorageUpgradeStates       = new List<SCStorageUpgrade>();
            mCharacterPositionOffset    = new CPoint(0.0f, 0.0f);
            mAnimSeqInfos               = new Dictionary<int, List<List<int>>>();
            mExtendedImagePaths         = new Dictionary<int, string>();
            mApplianceProdType          = string.Empty;
            
            mTypeOfItemEarned           = 0;
            mQtyOfItemEarned            = 0;
            mDuraToEarnItem             = 0;
            mFreqToRenewItem            = 0;
            mSplDecoRenewCost           = 0;
        }
        
        #endregion

        #region Private Data Members
        
        private bool                                            mIsSpecialEventItem;                    //Regular item or Special item.
        /// <summary>
        /// Reset to 0 and read again on each InitFromJSON call; the setters below can override it
        /// afterwards.
        /// </summary>
        private int                                             mEntryRegion;                           // Entry region.
        private int                                             mExitRegion;                            // Exit region.

        protected CPoint                                        mCharacterPositionOffset;               // Character position offset.
        protected List<SCAnimationPlaceInfo>                    mAnimPlaceInfos;                        // Animation place information.
        protected Dictionary<string, List<int>>                 mOutputPlaces;                          // Output places.
        protected List<SCSubItemInfo>                           mSubItems;                              // Sub items.
        protected List<SCSlotInfo>                              mSlotInfos;                             // Slot information.
        protected List<uint>                                    mAssociatedCollectibles;                // Items that is required for this item.
        protected List<SCStorageUpgrade>                        mStorageUpgradeStates;                  // Storage upgrade states.
        /// <summary>
        /// Keys are tags from anim_seq_info. Each value is a list of sequences, and each sequence
        /// is a list of ints, looked up by tag and index in GetAnimSequence.
        /// </summary>
        protected Dictionary<int, List<List<int>>>              mAnimSeqInfos;                          // Holds the animation states for each tag
        /// <summary>
        /// Keys come from JSON keys narrowed to byte on load, so they lie in 0 to 255.
        /// </summary>
        protected Dictionary<int, string>                       mExtendedImagePaths;                    // Holds the extended image path for each tag
        /// <summary>
        /// The short fields are read with Convert.ToInt16, so JSON values outside -32768 to 32767
        /// throw OverflowException. Their getters widen them to int.
        /// </summary>
        protected short                                         mTypeOfItemEarned;                      // Holds Item Type.
        protected short                                         mQtyOfItemEarned;                       // Holds Quantity of Item.
        protected int                                           mDuraToEarnItem;                        // Holds Duration.
        protected short                                         mFreqToRenewItem;                       // Holds the Number of Time Item can renewed.
        protected short                                         mSplDecoRenewCost;                      // Holds the cost to RenewSplDeco Item.
        protected string                                        mApplianceProdType;                     // Appliance product type.
        protected string                                        mApplianceBaseCookAnim;                 // Appliance base cook animation
        protected string                                        mApplianceBaseCookAnimImagePath;        // Appliance base cook animation image path
        /// <summary>
        /// False unless states.hide_vessels says otherwise; reset only when a states object is
        /// present.
        /// </summary>
        protected bool                                          mHideRecipeBase;

        #endregion

        #region Inherited / Overwrite Methods
        /// <summary>
        /// inJsonValue must be non-null, because ContainsKey is called on it directly after the
        /// base call. Sections are read independently, except that max_capacity defaults from
        /// initial_capacity and the Special-slot fallback runs after slot_info.
        /// </summary>
        public override void InitFromJSON(Dictionary<string, object> inJsonValue)
        {
            // Super class initialization
            base.InitFromJSON(inJsonValue);

            if (inJsonValue.ContainsKey("animation_place_info"))
            {
                List<object> anims = inJsonValue["animation_place_info"] as List<object>;
                for (int i = 0; i < anims.Count; i++)
                {
                    Dictionary<string, object> anim = anims[i] as Dictionary<string, object>;
                    SCAnimationPlaceInfo animPlace = new SCAnimationPlaceInfo();

                    // Defaults for an entry without these keys; mIndex keeps its initial value
                    // when idx is absent.
                    animPlace.mIsPreloaded = false;
                    animPlace.mAnimName = string.Empty;

                    if (anim.ContainsKey("pre_loaded"))
                    {
                        animPlace.mIsPreloaded = Convert.ToBoolean(anim["pre_loaded"]);
                    }

                    if (anim.ContainsKey("anim_name"))
                    {
                        animPlace.mAnimName = anim["anim_name"] as string;
                    }

                    if (anim.ContainsKey("idx"))
                    {
                        // Convert.ToByte throws OverflowException for idx values outside 0 to 255.
                        animPlace.mIndex = Convert.ToByte(anim["idx"]);
                    }

                    if (anim.ContainsKey("places"))
                    {
                        List<object> poses = anim["places"] as List<object>;
                        for (int j = 0; j < poses.Count; j++)
                        {
                            // Place tags are appended to mTags in file order.
                            animPlace.mTags.Add(Convert.ToInt32(poses[j]));
                        }
                    }

                    mAnimPlaceInfos.Add(animPlace);
                }
            }

            if (inJsonValue.ContainsKey("output_place"))
            {
                Dictionary<string, object> outputPlaceInfo = inJsonValue["output_place"] as Dictionary<string, object>;
                foreach (KeyValuePair<string, object> kvp in outputPlaceInfo)
                {
                    // A missing, non-list or empty value still creates an empty list for the key,
                    // so AddOutputPlace can append to it later.
                    List<int> placeList = new List<int>();

                    List<object> poses = kvp.Value as List<object>;
                    if (null != poses && poses.Count > 0)
                    {
                        for (int i = 0; i < poses.Count; i++)
                        {
                            placeList.Add(Convert.ToInt32(poses[i]));
                        }
                    }

                    // Dictionary.Add throws ArgumentException if the key is already present, for
                    // example when InitFromJSON runs a second time on the same object.
                    mOutputPlaces.Add(kvp.Key, placeList);
                }
            }

            if (inJsonValue.ContainsKey("character_pos"))
            {
                mCharacterPositionOffset = CGeometry.CPointFromString(inJsonValue["character_pos"] as string);
            }

            if (inJsonValue.ContainsKey("sub_item_places"))
            {
                List<object> subItems = inJsonValue["sub_item_places"] as List<object>;
                for (int i = 0; i < subItems.Count; i++)
                {
                    Dictionary<string, object> subItem = subItems[i] as Dictionary<string, object>;
                    SCSubItemInfo subItemInfo = new SCSubItemInfo();

                    // Defaults: id 0 at the origin, not flipped.
                    subItemInfo.mItemID = 0;
                    subItemInfo.mItemPlace = CGeometry.CPointMake(0.0f, 0.0f);
                    subItemInfo.mIsRotated = false;
                    
                    if (subItem.ContainsKey("item_id"))
                    {
                        subItemInfo.mItemID = Convert.ToUInt32(subItem["item_id"]);
                    }

                    if (subItem.ContainsKey("item_pos"))
                    {
                        subItemInfo.mItemPlace = CGeometry.CPointFromString(subItem["item_pos"] as string);
                    }

                    if (subItem.ContainsKey("flip"))
                    {
                        // The JSON flip flag is stored as mIsRotated.
                        subItemInfo.mIsRotated = Convert.ToBoolean(subItem["flip"]);
                    }    

                    // One entry per sub item place; their count is what GetCustomerCapacity
                    // reports.
                    mSubItems.Add(subItemInfo);
                }
            }

            if (inJsonValue.ContainsKey("slot_info"))
            {
                List<object> info = inJsonValue["slot_info"] as List<object>;
                for (int d = 0; d < info.Count; d++)
                {
                    Dictionary<string, object> infoValue = info[d] as Dictionary<string, object>;
                    SCSlotInfo slotInfo = new SCSlotInfo();
                    
                    // Zero defaults for slots that omit these keys; GetDefaultSlotInfos later
                    // picks out slots whose initial capacity stays 0.
                    slotInfo.mInitialCapacity = 0;
                    slotInfo.mUnlockLevel = 0;
                    slotInfo.mUnlockCash = 0;
                    
                    if (infoValue.ContainsKey("initial_capacity"))
                    {
                        slotInfo.mInitialCapacity = Convert.ToUInt32(infoValue["initial_capacity"]);
                    }

                    if (infoValue.ContainsKey("unlock_level"))
                    {
                        slotInfo.mUnlockLevel = Convert.ToUInt32(infoValue["unlock_level"]);
                    }

                    if (infoValue.ContainsKey("early_unlock_cash"))
                    {
                        slotInfo.mUnlockCash = Convert.ToUInt32(infoValue["early_unlock_cash"]);
                    }

                    // Fallbacks when a key is missing: 10 percent time reduction, serving unlock
                    // cash 1, 10 percent cash increase, 10 percent cook time, max limit 0, and
                    // regions 0.
                    slotInfo.mCookTimeReduction = 10;
                    if (infoValue.ContainsKey("time_reduction_percent"))
                    {
                        slotInfo.mCookTimeReduction = Convert.ToUInt32(infoValue["time_reduction_percent"]);
                    }

                    // Set after initial_capacity is read so the max capacity defaults to it. For
                    // example, initial_capacity 2 with no max_capacity gives a max of 2.
                    slotInfo.mMaxCapacity = slotInfo.mInitialCapacity;
                    if (infoValue.ContainsKey("max_capacity"))
                    {
                        slotInfo.mMaxCapacity = Convert.ToUInt32(infoValue["max_capacity"]);
                    }

                    slotInfo.mServingsUnlockCash = 1;
                    if (infoValue.ContainsKey("serving_unlock_cash"))
                    {
                        slotInfo.mServingsUnlockCash = Convert.ToInt32(infoValue["serving_unlock_cash"]);
                    }

                    slotInfo.mServingsUnlockCashIncresePercent = 10;
                    if (infoValue.ContainsKey("cash_increase_percent"))
                    {
                        slotInfo.mServingsUnlockCashIncresePercent = Convert.ToInt32(infoValue["cash_increase_percent"]);
                    }

                    slotInfo.mCookTimeReductionPercent = 10;
                    if (infoValue.ContainsKey("cook_time_percent"))
                    {
                        slotInfo.mCookTimeReductionPercent = Convert.ToInt32(infoValue["cook_time_percent"]);
                    }

                    slotInfo.mMaxLimit = 0;
                    if (infoValue.ContainsKey("max_limit"))
                    {
                        slotInfo.mMaxLimit = Convert.ToUInt32(infoValue["max_limit"]);
                    }

                    slotInfo.mEntryRegion = 0;
                    if (infoValue.ContainsKey("entry_reg"))
                    {
                        slotInfo.mEntryRegion = Convert.ToInt32(infoValue["entry_reg"]);
                    }

                    slotInfo.mExitRegion = 0;
                    if (infoValue.ContainsKey("exit_reg"))
                    {
                        slotInfo.mExitRegion = Convert.ToInt32(infoValue["exit_reg"]);
                    }

                    mSlotInfos.Add(slotInfo);
                }
            }

            // Runs after slot_info, so it only fills a list left empty. For i = 0 to 3 it gives
            // unlock levels 0, 1, 2, 3, unlock cash 20, 30, 40, 50, cook time reductions 10, 20,
            // 30, 40 and max limits 100, 150, 200, 250, each with initial capacity 4. Fields not
            // set here, such as mMaxCapacity and mServingsUnlockCash, keep their zero defaults.
            // Because the initial capacity is nonzero, GetDefaultSlotInfos returns none of these
            // slots.
            if (GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeSpecial &&
                mSlotInfos.Count == 0)
            {
                for (int i = 0; i < kCookingStationMaxSlot; i++)
                {
                    SCSlotInfo slotInfo = new SCSlotInfo();

                    slotInfo.mInitialCapacity = (uint)kCookingStationMaxSlot;
                    slotInfo.mUnlockLevel = (uint)i;
                    slotInfo.mUnlockCash = (uint)(20 + i * 10);
                    slotInfo.mCookTimeReduction = (uint)(10 + i * 10);
                    slotInfo.mMaxLimit = (uint)(100 + i * 50);

                    slotInfo.mEntryRegion = 0;
                    slotInfo.mExitRegion = 0;

                    mSlotInfos.Add(slotInfo);
                }
            }

            if (inJsonValue.ContainsKey("upgrade_info"))
            {
                // Makes sure both lists exist before anything is appended to them.
                if (mAssociatedCollectibles == null)
                {
                    mAssociatedCollectibles = new List<uint>();
                }
                if (mStorageUpgradeStates == null)
                {
                    mStorageUpgradeStates = new List<SCStorageUpgrade>();
                }
                Dictionary<string, object> upgradeInfo = inJsonValue["upgrade_info"] as Dictionary<string, object>;
                
                if (upgradeInfo.ContainsKey("req_collectibles"))
                {
                    // Collectible ids are appended, so repeated loads accumulate them.
                    List<object> collectibles = upgradeInfo["req_collectibles"] as List<object>;
                    for (int i = 0; i < collectibles.Count; i++)
                    {
                        mAssociatedCollectibles.Add(Convert.ToUInt32(collectibles[i]));
                    }
                }

                if (upgradeInfo.ContainsKey("upgrade_stages"))
                {
                    List<object> upgradeStages = upgradeInfo["upgrade_stages"] as List<object>;
                    for (int i = 0; i < upgradeStages.Count; i++)
                    {
                        Dictionary<string, object> upgrade = upgradeStages[i] as Dictionary<string, object>;
                        // A stage without a capacity or threshold_level key keeps 0 for that
                        // field.
                        SCStorageUpgrade upgradeInfoObject = new SCStorageUpgrade();
                        if (upgrade.ContainsKey("capacity"))
                        {
                            upgradeInfoObject.mCapacity = Convert.ToUInt32(upgrade["capacity"]);
                        }
                        if (upgrade.ContainsKey("threshold_level"))
                        {
                            upgradeInfoObject.mThresholdLevel = Convert.ToUInt32(upgrade["threshold_level"]);
                        }
                        if (upgrade.ContainsKey("collectibles"))
                        {
                            List<object> upgradeCollectibles = upgrade["collectibles"] as List<object>;
                            for (int j = 0; j < upgradeCollectibles.Count; j++)
                            {
                                upgradeInfoObject.mCollectiblesRequired.Add(Convert.ToUInt32(upgradeCollectibles[j]));
                            }
                            // The stage is added inside the collectibles branch, so a stage
                            // without a collectibles key is not stored.
                            mStorageUpgradeStates.Add(upgradeInfoObject);
                        }
                    }
                }
            }

            // Entry and exit regions are reset to 0 on every call before reading. The earned-item
            // fields below are not reset, so they keep their previous values when their keys are
            // absent.
            mEntryRegion = 0;
            if (inJsonValue.ContainsKey("entry_reg"))
            {
                mEntryRegion = Convert.ToInt32(inJsonValue["entry_reg"]);
            }
            
            mExitRegion = 0;
            if (inJsonValue.ContainsKey("exit_reg"))
            {
                mExitRegion = Convert.ToInt32(inJsonValue["exit_reg"]);
            }
            
            if (inJsonValue.ContainsKey("ern_itm_typ"))
            {
                mTypeOfItemEarned = Convert.ToInt16(inJsonValue["ern_itm_typ"]);
            }
            
            if (inJsonValue.ContainsKey("itm_qty"))
            {
                mQtyOfItemEarned = Convert.ToInt16(inJsonValue["itm_qty"]);
            }

            if (inJsonValue.ContainsKey("dura_to_ern"))
            {
                mDuraToEarnItem = Convert.ToInt32(inJsonValue["dura_to_ern"]);
            }

            if (inJsonValue.ContainsKey("renew_freq"))
            {
                mFreqToRenewItem = Convert.ToInt16(inJsonValue["renew_freq"]);
            }
            
            if (inJsonValue.ContainsKey("renew_cost"))
            {
                mSplDecoRenewCost = Convert.ToInt16(inJsonValue["renew_cost"]);
            }

            if (inJsonValue.ContainsKey("states"))
            {
                // states must be a JSON object; each of its keys is optional.
                Dictionary<string, object> states = inJsonValue["states"] as Dictionary<string, object>;
                if (states.ContainsKey("anim_seq_info"))
                {
                    Dictionary<string, object> anims = states["anim_seq_info"] as Dictionary<string, object>;
                    foreach (KeyValuePair<string, object> kvp in anims)
                    {
                        // Each tag maps to a list of sequences, each a list of ints. For example,
                        // "3": [[1,2],[4]] stores tag 3 with two sequences.
                        List<object> word = kvp.Value as List<object>;
                        List<List<int>> sequences = new List<List<int>>();
                        for (int i = 0; i < word.Count; i++)
                        {
                            List<object> points = word[i] as List<object>;
                            List<int> seqPoints = new List<int>();
                            for (int j = 0; j < points.Count; j++)
                            {
                                seqPoints.Add(Convert.ToInt32(points[j]));
                            }

                            sequences.Add(seqPoints);
                        }

                        // Indexer assignment, so a repeated tag replaces the earlier sequences
                        // instead of throwing.
                        mAnimSeqInfos[Convert.ToInt32(kvp.Key)] = sequences;
                    }
                }

                if (states.ContainsKey("ext_img_path"))
                {
                    Dictionary<string, object> images = states["ext_img_path"] as Dictionary<string, object>;
                    foreach (KeyValuePair<string, object> kvp in images)
                    {
                        // The key is narrowed to byte before being stored as an int key, so "258"
                        // is stored under 2. Add throws ArgumentException when two keys narrow to
                        // the same byte, such as "1" and "257".
                        mExtendedImagePaths.Add((byte)Convert.ToInt32(kvp.Key), kvp.Value as string);
                    }
                }

                if (states.ContainsKey("spl_evnt_itm"))
                {
                    mIsSpecialEventItem = Convert.ToBoolean(states["spl_evnt_itm"]);
                }

                if (states.ContainsKey("cook_prod_type"))
                {
                    mApplianceProdType = states["cook_prod_type"] as string;
                }

                if (states.ContainsKey("cook_base_anim"))
                {
                    mApplianceBaseCookAnim = states["cook_base_anim"] as string;
                }

                if (states.ContainsKey("cook_base_anim_path"))
                {
                    mApplianceBaseCookAnimImagePath = states["cook_base_anim_path"] as string;
                }
				
                // Reset here so each load that has a states object starts from false.
                mHideRecipeBase = false;

                if (states.ContainsKey("hide_vessels"))
                {
                    mHideRecipeBase = Convert.ToBoolean(states["hide_vessels"]);
                }
            }
        }
        #endregion

        #region Public Methods.
        /// <summary>
        /// Returns the stored sequence itself when the tag exists and inIndex is below the sequence
        /// count; otherwise it returns a new empty list. A negative inIndex passes the check and
        /// makes the list indexer throw ArgumentOutOfRangeException.
        /// </summary>
        public List<int> GetAnimSequence(int inTag, int inIndex)
        {
            List<int> returnVal = new List<int>();
            if (mAnimSeqInfos.ContainsKey(inTag))
            {
                List<List<int>> sequences = mAnimSeqInfos[inTag];
                if (inIndex < sequences.Count)
                {
                    returnVal = sequences[inIndex];
                }
            }

            return returnVal;
        }

        /// <summary>
        /// The tag is narrowed to byte before lookup, so tags 0 to 255 are used as given and, for
        /// example, 259 looks up tag 3. Returns 0 when the tag is missing.
        /// </summary>
        public int GetAnimSequenceCount(int inTag)
        {
            int returnVal = 0;
            if (mAnimSeqInfos.ContainsKey((byte)inTag))
            {
                returnVal = mAnimSeqInfos[(byte)inTag].Count;
            }

            return returnVal;
        }

        /// <summary>
        /// True only when the tag exists and has at least one sequence; uses the same byte
        /// narrowing as GetAnimSequenceCount.
        /// </summary>
        public bool HasAnimSequence(int inTag)
        {
            bool returnVal = mAnimSeqInfos.ContainsKey((byte)inTag) && mAnimSeqInfos[(byte)inTag].Count > 0;

            return returnVal;
        }

        /// <summary>
        /// Uses the same byte narrowing as loading, so inTag 258 finds the path stored for key 2.
        /// Returns an empty string when no path exists.
        /// </summary>
        public string GetExtendedImagePath(int inTag)
        {
            string returnVal = string.Empty;
            if (mExtendedImagePaths.ContainsKey((byte)inTag))
            {
                returnVal = mExtendedImagePaths[(byte)inTag];
            }

            return returnVal;
        }

        /// <summary>
        /// Builds a new list holding the slots whose initial capacity is 0 and skips null entries.
        /// The slot objects themselves are shared with mSlotInfos, so edits to them show in both.
        /// </summary>
        public List<SCSlotInfo> GetDefaultSlotInfos()
        {
            List<SCSlotInfo> returnVal = new List<SCSlotInfo>();
            foreach (SCSlotInfo slotInfo in mSlotInfos)
            {
                SCSlotInfo currentInfo = slotInfo;
                if (null != currentInfo)
                {
                    if (currentInfo.mInitialCapacity == 0)
                    {
                        returnVal.Add(currentInfo);
                    }
                }
            }
            return returnVal;
            
        }

        /// <summary>
        /// inPlace must be a key loaded from output_place, or the indexer throws
        /// KeyNotFoundException. The tag is appended to the stored list without a duplicate check.
        /// </summary>
        public void AddOutputPlace(string inPlace, int inPlaceTag)
        {
            List<int> outputPlaces = mOutputPlaces[inPlace];
            outputPlaces.Add(inPlaceTag);
        }

        // Accessors
        public List<SCAnimationPlaceInfo> GetAnimationPlaceInfos()
        {
            return mAnimPlaceInfos;
        }

        /// <summary>
        /// Returns the stored dictionary, so callers that change it or its lists change this item's
        /// output places.
        /// </summary>
        public Dictionary<string, List<int>> GetOutputPlaces()
        {
            return mOutputPlaces;
        }

        public List<SCSubItemInfo> GetSubItems()
        {
            return mSubItems;
        }

        public List<SCSlotInfo> GetSlotInfos()
        {
            return mSlotInfos;
        }

        public CPoint GetCharacterPositionOffset()
        {
            return mCharacterPositionOffset;
        }

        /// <summary>
        /// Capacity equals the number of sub item places loaded from sub_item_places.
        /// </summary>
        public uint GetCustomerCapacity()
        {
            return (uint)mSubItems.Count;
        }
        public List<uint> GetRequiredCollectibleItems()
        {
            return mAssociatedCollectibles;
        }

        public List<SCStorageUpgrade> GetUpgradeStates()
        {
            return mStorageUpgradeStates;
        }

        public int GetTypeOfItemEarned()
        {
            return mTypeOfItemEarned;
        }

        public int GetQtyOfItemEarned()
        {
            return mQtyOfItemEarned;
        }

        public int GetDuraToEarnItem()
        {
            return mDuraToEarnItem;
        }

        public int GetFreqToRenewItem()
        {
            return mFreqToRenewItem;
        }

        public int GetSplDecoRenewCost()
        {
            return mSplDecoRenewCost;
        }
		
        public int GetEntryRegion()
        {
            return mEntryRegion;
        }
        
        /// <summary>
        /// Overrides the value read from entry_reg until the next InitFromJSON call resets it to 0
        /// or the JSON value.
        /// </summary>
        public void SetEntryRegion(int inRegion)
        {
            mEntryRegion = inRegion;
        }

        public int GetExitRegion()
        {
            return mExitRegion;
        }
        
        /// <summary>
        /// Overrides the value read from exit_reg until the next InitFromJSON call resets it.
        /// </summary>
        public void SetExitRegion(int inRegion)
        {
            mExitRegion = inRegion;
        }

        public bool IsSpecialEventItem()
        {
            return mIsSpecialEventItem;
        }

        /// <summary>
        /// Returns an empty string when cook_prod_type is absent, from the constructor default. The
        /// two base cook animation getters below return null in that case.
        /// </summary>
        public string GetApplianceProdType()
        {
            return mApplianceProdType;
        }

        public string GetApplianceBaseCookAnim()
        {
            return mApplianceBaseCookAnim;
        }

        public string GetApplianceBaseCookAnimImagePath()
        {
            return mApplianceBaseCookAnimImagePath;
        }

        public bool ShouldHideRecipeBase()
        {
            return mHideRecipeBase;
        }

        #endregion
    }
    #endregion
}

/*
 * Holds reward data parsed from JSON-style dictionaries (string keys mapped to boxed values, with
 * nested arrays as List<object>) and turns reward items into UI visuals. SCRewardInfo is the
 * package. Its LoadFromJson reads text keys, a time window, per-tag graphics lists and the reward
 * items, and it hands each item dictionary to SCRewardItemInfo.LoadFromJson. Each item's
 * FillElement picks a rendering path from the item's type. It prefers a game-entity lookup and
 * falls back to the fixed icon paths from GetIcons. The pick, count and probability classes are
 * separate loaders that read their own keys into fields and expose them through getters.
 */
using UnityEngine;
using StarChef;

namespace StarChef
{
    /// <summary>
    /// One item inside a reward package; the id locates it within the package, the item id names
    /// the game entity for item rewards, and the type selects among the SCFBRewardType values.
    /// </summary>
    public class SCRewardItemInfo
    {
        protected int mId;
        protected int mItemId;
        protected int mAmount;
        protected int mType;
        /// <summary>
        /// Read from JSON under "st" and written back under the same key; nothing shown here
        /// interprets the value.
        /// </summary>
        protected int mState;

        public SCRewardItemInfo()
        {
            mId = 0;
            mItemId = 0;
            mAmount = 0;
            mType = 0;
            mState = 0;
        }

        ~SCRewardItemInfo()
        { }

        public void SetId(int inId)
        {
            mId = inId;
        }

        public int GetId()
        {
            return mId;
        }

        public void SetItemId(int inId)
        {
            mItemId = inId;
        }

        public int GetItemId()
        {
            return mItemId;
        }

        public void SetAmount(int inAmt)
        {
            mAmount = inAmt;
        }

        public int GetAmount()
        {
            return mAmount;
        }

        public void SetType(int inType)
        {
            mType = inType;
        }

        public int GetRewardType()
        {
            return mType;
        }

        public void SetState(int inState)
        {
            mState = inState;
        }

        public int GetState()
        {
            return mState;
        }

        /// <summary>
        /// Each field is copied only when its key is present, so absent keys keep whatever the
        /// object already held (zero after construction), and a null dictionary changes nothing.
        /// Convert.ToInt32 accepts boxed longs, doubles or numeric strings and rounds fractional
        /// values to the nearest even integer, so 2.5 becomes 2 and 3.5 becomes 4.
        /// </summary>
        public virtual void LoadFromJson(System.Collections.Generic.Dictionary<string, object> inJsonValue)
        {
            if (inJsonValue != null)
            {
                if (inJsonValue.ContainsKey("id") == true)
                {
                    mId = System.Convert.ToInt32(inJsonValue["id"]);
                }
                if (inJsonValue.ContainsKey("itm_id") == true)
                {
                    mItemId = System.Convert.ToInt32(inJsonValue["itm_id"]);
                }
                if (inJsonValue.ContainsKey("amt") == true)
                {
                    mAmount = System.Convert.ToInt32(inJsonValue["amt"]);
                }
                if (inJsonValue.ContainsKey("type") == true)
                {
                    mType = System.Convert.ToInt32(inJsonValue["type"]);
                }
                if (inJsonValue.ContainsKey("st") == true)
                {
                    mState = System.Convert.ToInt32(inJsonValue["st"]);
                }
            }
        }

        /// <summary>
        /// Field-by-field copy of another item; a null source leaves this item unchanged.
        /// </summary>
        public void LoadFromInfo(SCRewardItemInfo inInfo)
        {
            if (inInfo != null)
            {
                mId = inInfo.GetId();
                mItemId = inInfo.GetItemId();
                mAmount = inInfo.GetAmount();
                mType = inInfo.GetRewardType();
                mState = inInfo.GetState();
            }
        }

        /// <summary>
        /// Does nothing, like EndSaveToJSONWriter; the whole write happens in SaveToJSONWriter.
        /// </summary>
        public void StartSaveToJSONWriter(System.Collections.Generic.Dictionary<string, object> inWriter)
        {}

        /// <summary>
        /// Writes the same five keys that LoadFromJson reads, so a saved dictionary loads back into
        /// an equal item. Dictionary.Add throws ArgumentException if any of these keys is already
        /// in the writer, so each item must be written into a dictionary that does not yet hold
        /// them.
        /// </summary>
        public void SaveToJSONWriter(System.Collections.Generic.Dictionary<string, object> inWriter)
        {
            inWriter.Add("id", mId);
            inWriter.Add("itm_id", mItemId);
            inWriter.Add("amt", mAmount);
            inWriter.Add("type", mType);
            inWriter.Add("st", mState);
        }

        public void EndSaveToJSONWriter(System.Collections.Generic.Dictionary<string, object> inWriter)
        {
             
        }

        /// <summary>
        /// Returns a new list holding at most one path. Each of the four currency-like types maps
        /// to one fixed icon. The game-entity type and any unrecognised type yield an empty list,
        /// which FillElement checks with Count before using.
        /// </summary>
        public System.Collections.Generic.List<string> GetIcons()
        {
            System.Collections.Generic.List<string> graphics = new System.Collections.Generic.List<string>();
            switch (GetRewardType())
            {
                case (int)SCFBRewardType.eSCRewardTypeCash:
                    {
                        graphics.Add("assets/images/ui_graphics/gameplay_scene/cash_icon.png");
                    } break;
                case (int)SCFBRewardType.eSCRewardTypeCoins:
                    {
                        graphics.Add("assets/images/ui_graphics/gameplay_scene/coin_icon.png");
                    } break;
                case (int)SCFBRewardType.eSCRewardTypeXP:
                    {
                        graphics.Add("assets/images/ui_graphics/gameplay_scene/xp_icon.png");
                    } break;
                case (int)SCFBRewardType.eSCRewardTypeGoodies:
                    {
                        graphics.Add("assets/images/ui_graphics/gameplay_scene/goodies_icon.png");
                    } break;
                // Entity rewards have no fixed icon; FillElement draws them from the entity named
                // by the item id instead.
                case (int)SCFBRewardType.eSCRewardTypeGameEntity:
                    {

                    } break;
                default:
                    {
                       
                    } break;
            }

            return graphics;
        }

        /// <summary>
        /// For the four currency-like types, the matching collectible game entity is looked up
        /// first. When the entity manager returns it, the element is filled from that entity. Only
        /// when the lookup returns null does the code fall back to the fixed icon from GetIcons. A
        /// null element is ignored entirely.
        /// </summary>
        public void FillElement(Neuron.CRenderElement inElement)
        {
            if (inElement != null)
            {
                switch (GetRewardType())
                {
                    case (int)SCFBRewardType.eSCRewardTypeCash:
                        {
                            SCGameEntity ge = SCGameEntityManager.Instance.GetGameEntity((uint)SCGameEntityId.eSCGameEntityIdCollectibleCash);
                            if (ge != null)
                            {
                                SCGameObjectManager.Instance.FillItemForElement(inElement, ge.GetEntityType(), (int)SCGameEntityId.eSCGameEntityIdCollectibleCash, true, true);
                            }
                            else
                            {
                                System.Collections.Generic.List<string> graphics = GetIcons();
                                if (graphics.Count > 0)
                                    inElement.SetGraphics(graphics);
                            }
                        }
                        break;

                    case (int)SCFBRewardType.eSCRewardTypeCoins:
                        {
                            SCGameEntity ge = SCGameEntityManager.Instance.GetGameEntity((uint)SCGameEntityId.eSCGameEntityIdCollectibleCoins);
                            if (ge != null)
                            {
                                SCGameObjectManager.Instance.FillItemForElement(inElement, ge.GetEntityType(), (int)SCGameEntityId.eSCGameEntityIdCollectibleCoins, true, true);
                            }
                            else
                            {
                                System.Collections.Generic.List<string> graphics = GetIcons();
                                if (graphics.Count > 0)
                                    inElement.SetGraphics(graphics);
                            }
                        }
                        break;

                    case (int)SCFBRewardType.eSCRewardTypeXP:
                        {
                            SCGameEntity ge = SCGameEntityManager.Instance.GetGameEntity((uint)SCGameEntityId.eSCGameEntityIdCollectibleXP);
                            if (ge != null)
                            {
                                SCGameObjectManager.Instance.FillItemForElement(inElement, ge.GetEntityType(), (int)SCGameEntityId.eSCGameEntityIdCollectibleXP, true, true);
                            }
                            else
                            {
                                System.Collections.Generic.List<string> graphics = GetIcons();
                                if (graphics.Count > 0)
                                    inElement.SetGraphics(graphics);
                            }
                        }
                        break;

                    case (int)SCFBRewardType.eSCRewardTypeGoodies:
                        {
                            SCGameEntity ge = SCGameEntityManager.Instance.GetGameEntity((uint)SCGameEntityId.eSCGameEntityIdCollectibleGoodies);
                            if (ge != null)
                            {
                                SCGameObjectManager.Instance.FillItemForElement(inElement, ge.GetEntityType(), (int)SCGameEntityId.eSCGameEntityIdCollectibleGoodies, true, true);
                            }
                            else
                            {
                                System.Collections.Generic.List<string> graphics = GetIcons();
                                if (graphics.Count > 0)
                                    inElement.SetGraphics(graphics);
                            }
                        }
                        break;

                    // The item's own item id is used as the entity id. If no entity is found there
                    // is no icon fallback, so the element is left as it was.
                    case (int)SCFBRewardType.eSCRewardTypeGameEntity:
                        {
                            SCGameEntity ge = SCGameEntityManager.Instance.GetGameEntity((uint)GetItemId());
                            if (ge != null)
                            {
                                SCGameObjectManager.Instance.FillItemForElement(inElement, ge.GetEntityType(), GetItemId(), true, true);
                            }
                        }
                        break;

                    // For types outside the five cases GetIcons returns an empty list, so
                    // SetGraphics is not called and the element stays unchanged.
                    default:
                        {
                            System.Collections.Generic.List<string> graphics = GetIcons();
                            if (graphics.Count > 0)
                                inElement.SetGraphics(graphics);
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// A reward package made of display text keys, a start and end time pair, a reward-enabled
    /// flag, graphics path lists keyed by tag, and the items it grants.
    /// </summary>
    public class SCRewardInfo
    {
        protected int mId;
        protected int mThemeType;
        protected bool mCanReward;
        protected double mStartTime;
        protected double mEndTime;
        protected string mHeaderKey;
        protected string mSubHeaderKey;
        protected string mDescriptionKey;
        /// <summary>
        /// Cleared and refilled in place on each load, unlike the two collections below, which are
        /// replaced by new instances.
        /// </summary>
        protected System.Collections.Generic.List<string> mKeys;
        /// <summary>
        /// Maps a tag to its graphics paths; filled from scn.sub_ele during LoadFromJson.
        /// </summary>
        protected System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<string>> mGraphicsInfos;
        protected System.Collections.Generic.List<SCRewardItemInfo> mRewardItemInfos;

        public SCRewardInfo()
        {
            mId = 0;
            mThemeType = 0;
            mCanReward = false;
            mStartTime = 0;
            mEndTime = 0;
            mHeaderKey = string.Empty;
            mSubHeaderKey = string.Empty;
            mDescriptionKey = string.Empty;
            mKeys = new System.Collections.Generic.List<string>();
            mGraphicsInfos = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<string>>();
            mRewardItemInfos = new System.Collections.Generic.List<SCRewardItemInfo>();
        }

        ~SCRewardInfo()
        {}

        public void SetId(int inId)
        {
            mId = inId;
        }

        public int GetId()
        {
            return mId;
        }

        public void SetThemeType(int inType)
        {
            mThemeType = inType;
        }

        public int GetThemeType()
        {
            return mThemeType;
        }

        public void SetReward(bool inVal)
        {
            mCanReward = inVal;
        }

        public bool CanReward()
        {
            return mCanReward;
        }

        public void SetStartTime(double inTime)
        {
            mStartTime = inTime;
        }

        public double GetStartTime()
        {
            return mStartTime;
        }

        public void SetEndTime(double inTime)
        {
            mEndTime = inTime;
        }

        public double GetEndTime()
        {
            return mEndTime;
        }

        public void SetHeaderKey(string inKey)
        {
            mHeaderKey = inKey;
        }

        public string GetHeaderKey()
        {
            return mHeaderKey;
        }

        public void SetSubHeaderKey(string inKey)
        {
            mSubHeaderKey = inKey;
        }

        public string GetSubHeaderKey()
        {
            return mSubHeaderKey;
        }

        public void SetDescriptionKey(string inKey)
        {
            mDescriptionKey = inKey;
        }

        public string GetDescriptionKey()
        {
            return mDescriptionKey;
        }

        /// <summary>
        /// Returns a copy, so callers can change the result without touching mKeys.
        /// GetGraphicsInfos and GetRewardItemInfos, by contrast, hand out the live collections.
        /// </summary>
        public System.Collections.Generic.List<string> GetKeys()
        {
            return new System.Collections.Generic.List<string>(mKeys);
        }

        public System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<string>> GetGraphicsInfos()
        {
            return mGraphicsInfos;
        }

        /// <summary>
        /// Exact, case-sensitive match against the loaded keys.
        /// </summary>
        public bool DoesKeyExists(string inKey)
        {
            return mKeys.Contains(inKey);
        }

        public System.Collections.Generic.List<SCRewardItemInfo> GetRewardItemInfos()
        {
            return mRewardItemInfos;
        }

        /// <summary>
        /// Scalar fields follow the item loader's rule: a missing key keeps the current value. The
        /// three collections behave differently. mKeys is cleared, and the graphics and item
        /// collections are replaced by new empty ones even when their keys are absent, so after a
        /// load these collections reflect only this dictionary. References taken earlier from
        /// GetGraphicsInfos or GetRewardItemInfos still point to the old objects.
        /// </summary>
        public virtual void LoadFromJson(System.Collections.Generic.Dictionary<string, object> inJsonValue)
        {
            if (inJsonValue != null)
            {
                if (inJsonValue.ContainsKey("id") == true)
                {
                    mId = System.Convert.ToInt32(inJsonValue["id"]);
                }
                if (inJsonValue.ContainsKey("thm_typ") == true)
                {
                    mThemeType = System.Convert.ToInt32(inJsonValue["thm_typ"]);
                }
                if (inJsonValue.ContainsKey("can_rwd") == true)
                {
                    // Any positive number counts as true: 1 or 2 enable rewards, while 0 or -1
                    // disable them.
                    mCanReward = (System.Convert.ToInt32(inJsonValue["can_rwd"]) > 0);
                }
                if (inJsonValue.ContainsKey("s_t") == true)
                {
                    mStartTime = System.Convert.ToDouble(inJsonValue["s_t"]);
                }
                if (inJsonValue.ContainsKey("e_t") == true)
                {
                    mEndTime = System.Convert.ToDouble(inJsonValue["e_t"]);
                }
                if (inJsonValue.ContainsKey("h_k") == true)
                {
                    // The as cast yields null when the value is not a string, so a numeric h_k
                    // replaces the key with null rather than keeping the old one; sh_k and d_k
                    // behave the same way.
                    mHeaderKey = inJsonValue["h_k"] as string;
                }
                if (inJsonValue.ContainsKey("sh_k") == true)
                {
                    mSubHeaderKey = inJsonValue["sh_k"] as string;
                }
                if (inJsonValue.ContainsKey("d_k") == true)
                {
                    mDescriptionKey = inJsonValue["d_k"] as string;
                }
                mKeys.Clear();
                if (inJsonValue.ContainsKey("keys") == true)
                {
                    System.Collections.Generic.List<object> keyList = inJsonValue["keys"] as System.Collections.Generic.List<object>;
                    for (int loop = 0; loop < keyList.Count; loop++)
                    {
                        string key = keyList[loop] as string;
                        mKeys.Add(key);
                    }
                }
                // Each entry of scn.sub_ele contributes one tag and its grX path list. The tag
                // defaults to 0 when absent, and an entry without grX still registers its tag with
                // an empty list.
                mGraphicsInfos = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<string>>();
                if (inJsonValue.ContainsKey("scn") == true)
                {
                    System.Collections.Generic.Dictionary<string, object> screenInfo = inJsonValue["scn"] as System.Collections.Generic.Dictionary<string, object>;
                    if (screenInfo.ContainsKey("sub_ele") == true)
                    {
                        System.Collections.Generic.List<object> eleInfos = screenInfo["sub_ele"] as System.Collections.Generic.List<object>;
                        for (int loop = 0; loop < eleInfos.Count; loop++)
                        {
                            System.Collections.Generic.Dictionary<string, object> eleInfo = eleInfos[loop] as System.Collections.Generic.Dictionary<string, object>;
                            int tag = 0;
                            System.Collections.Generic.List<string> graphics = new System.Collections.Generic.List<string>();
                            if (eleInfo.ContainsKey("tag") == true)
                                tag = System.Convert.ToInt32(eleInfo["tag"]);
                            if (eleInfo.ContainsKey("grX") == true)
                            {
                                System.Collections.Generic.List<object> graphicsInfos = eleInfo["grX"] as System.Collections.Generic.List<object>;
                                for (int loop2 = 0; loop2 < graphicsInfos.Count; loop2++)
                                {
                                    graphics.Add(graphicsInfos[loop2] as string);
                                }
                            }
                            // The first entry for a tag wins. With sub_ele [{tag:3, grX:[a,b]},
                            // {tag:3, grX:[c]}] the result is {3: [a,b]} and [c] is dropped.
                            if (mGraphicsInfos.ContainsKey(tag) == false)
                                mGraphicsInfos.Add(tag, graphics);
                        }
                    }
                }
                // Each rwd_itm_infs element becomes its own SCRewardItemInfo, kept in array order.
                // When ids repeat, the first-match search in GetRewardItemInfo returns the earlier
                // entry.
                mRewardItemInfos = new System.Collections.Generic.List<SCRewardItemInfo>();
                if (inJsonValue.ContainsKey("rwd_itm_infs") == true)
                {
                    System.Collections.Generic.List<object> rewItems = inJsonValue["rwd_itm_infs"] as System.Collections.Generic.List<object>;
                    for (int loop = 0; loop < rewItems.Count; loop++)
                    {
                        System.Collections.Generic.Dictionary<string, object> rewItem = rewItems[loop] as System.Collections.Generic.Dictionary<string, object>;
                        SCRewardItemInfo item = new SCRewardItemInfo();
                        item.LoadFromJson(rewItem);
                        mRewardItemInfos.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike LoadFromJson, this keeps the same list object and swaps its contents, so a list
        /// obtained earlier from GetRewardItemInfos sees the new items. The items themselves are
        /// shared with the caller, not cloned. TrimExcess after Clear drops the old capacity.
        /// inInfos must be non-null: AddRange throws ArgumentNullException on null, and by then the
        /// list is already empty.
        /// </summary>
        public void SetRewardItemInfos(System.Collections.Generic.List<SCRewardItemInfo> inInfos)
        {
            mRewardItemInfos.Clear();
            mRewardItemInfos.TrimExcess();
            mRewardItemInfos.AddRange(inInfos);
        }

        /// <summary>
        /// Linear scan that returns the first item whose id matches, or null when none does.
        /// </summary>
        public SCRewardItemInfo GetRewardItemInfo(int inId)
        {
            SCRewardItemInfo info = null;
            foreach (SCRewardItemInfo item in mRewardItemInfos)
            {
                if (item.GetId() == inId)
                {
                    info = item;
                    break;
                }
            }
            return info;
        }
    }

    /// <summary>
    /// Loads a count from "c" and item ids from "its". mItemIds stays null until LoadFromJson runs
    /// with a non-null dictionary, so GetItemIds returns null before that.
    /// </summary>
    public class SCItemsCountInfo
    {
        protected int mId;
        protected int mCount;
        protected System.Collections.Generic.List<int> mItemIds;

        public SCItemsCountInfo()
        {
            mId = 0;
            mCount = 0;
        }

        ~SCItemsCountInfo()
        { }

        public virtual void LoadFromJson(System.Collections.Generic.Dictionary<string, object> inJsonValue)
        {
            if (inJsonValue != null)
            {
                if (inJsonValue.ContainsKey("c") == true)
                {
                    mCount = System.Convert.ToInt32(inJsonValue["c"]);
                }
                // Replaced on every load so ids never accumulate across calls; a dictionary
                // without "its" gives an empty list.
                mItemIds = new System.Collections.Generic.List<int>();
                if (inJsonValue.ContainsKey("its") == true)
                {
                    System.Collections.Generic.List<object> itemIds = inJsonValue["its"] as System.Collections.Generic.List<object>;
                    for (int loop = 0; loop < itemIds.Count; loop++)
                    {
                        mItemIds.Add(System.Convert.ToInt32(itemIds[loop]));
                    }
                }
            }
        }

        public int GetId()
        {
            return mId;
        }

        public int GetCount()
        {
            return mCount;
        }

        public System.Collections.Generic.List<int> GetItemIds()
        {
            return mItemIds;
        }
    }

    /// <summary>
    /// Groups SCItemsCountInfo entries under one id, loading each it_c_infs element in array order.
    /// mItemsCountInfos is null until LoadFromJson runs with a non-null dictionary.
    /// </summary>
    public class SCRewardItemPickInfo
    {
        protected int mId;
        protected System.Collections.Generic.List<SCItemsCountInfo> mItemsCountInfos;

        public SCRewardItemPickInfo()
        {
            mId = 0;
        }

        ~SCRewardItemPickInfo()
        { }

        public virtual void LoadFromJson(System.Collections.Generic.Dictionary<string, object> inJsonValue)
        {
            if (inJsonValue != null)
            {
                if (inJsonValue.ContainsKey("id") == true)
                {
                    mId = System.Convert.ToInt32(inJsonValue["id"]);
                }
                mItemsCountInfos = new System.Collections.Generic.List<SCItemsCountInfo>();
                if (inJsonValue.ContainsKey("it_c_infs") == true)
                {
                    System.Collections.Generic.List<object> itemIdsList = inJsonValue["it_c_infs"] as System.Collections.Generic.List<object>;
                    for (int loop = 0; loop < itemIdsList.Count; loop++)
                    {
                        SCItemsCountInfo del = new SCItemsCountInfo();
                        del.LoadFromJson(itemIdsList[loop] as System.Collections.Generic.Dictionary<string, object>);
                        mItemsCountInfos.Add(del);
                    }
                }
            }
        }

        public int GetId()
        {
            return mId;
        }

        public System.Collections.Generic.List<SCItemsCountInfo> GetItemsCountInfos()
        {
            return mItemsCountInfos;
        }
    }

    /// <summary>
    /// Links its own id to a reward id and a probability-distribution id, read from id, rwd_id and
    /// pd_id; missing keys keep the current values.
    /// </summary>
    public class SCRewardProbabilityInfo
    {
        protected int mId;
        protected int mRewardId;
        protected int mProbabilityDistributionId;

        public SCRewardProbabilityInfo()
        {
            mId = 0;
            mRewardId = 0;
            mProbabilityDistributionId = 0;
        }

        ~SCRewardProbabilityInfo()
        { }

        public virtual void LoadFromJson(System.Collections.Generic.Dictionary<string, object> inJsonValue)
        {
            if (inJsonValue != null)
            {
                if (inJsonValue.ContainsKey("id") == true)
                {
                    mId = System.Convert.ToInt32(inJsonValue["id"]);
                }
                if (inJsonValue.ContainsKey("rwd_id") == true)
                {
                    mRewardId = System.Convert.ToInt32(inJsonValue["rwd_id"]);
                }
                if (inJsonValue.ContainsKey("pd_id") == true)
                {
                    mProbabilityDistributionId = System.Convert.ToInt32(inJsonValue["pd_id"]);
                }
            }
        }

        /// <summary>
        /// The ref parameter only requires the caller to pass an assignable variable; the value is
        /// read and never written back. The other two setters work the same way.
        /// </summary>
        public void SetId(ref int inId)
        {
            mId = inId;
        }

        public int GetId()
        {
            return mId;
        }

        public void SetRewardId(ref int inId)
        {
            mRewardId = inId;
        }

        public int GetRewardId()
        {
            return mRewardId;
        }

        public void SetProbabilityDistributionId(ref int inId)
        {
            mProbabilityDistributionId = inId;
        }

        public int GetProbabilityDistributionId()
        {
            return mProbabilityDistributionId;
        }
    }
}

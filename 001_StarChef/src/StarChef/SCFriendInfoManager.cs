/*
 * Keeps the player's social circle in memory: bot, FB, GC and follower friends taken from server
 * responses, pending help requests, and a list of received gifts and requests that is stored
 * encrypted as JSON in the documents directory. Server calls go through SCNetworkInterface with
 * this object's methods as callbacks, and ServerCommunicationDidComplete dispatches each reply by
 * message type and rebuilds the matching state. A finished friend-list fetch chains into the gift
 * and request fetch, so incoming gifts are matched against the fresh friend map. mFriendInfo and
 * mFriendInfoIDMap hold the same friends and are rebuilt together; GroupAndSortFriendList derives
 * twelve ordered id groups from them, which GetFriendInfo concatenates after the bot ids.
 */
using System;
using System.Collections.Generic;
using Neuron;
using UnityEngine;

namespace StarChef
{
    /// <summary>
    /// No member takes a lock. Network callbacks and public calls all read and write the same lists
    /// and dictionaries.
    /// </summary>
    public class SCFriendInfoManager
    {
        /// <summary>
        /// Appended to the documents directory by both LoadFriendGiftInfo and SaveFriendGiftInfo.
        /// The file holds encrypted UTF-8 JSON with one "cc_frd_gft_info" array.
        /// </summary>
        public const string SC_GIFT_INFO_PATH = "/assets/game/chefCirleGiftInfo.json";
        /// <summary>
        /// Directory part of SC_GIFT_INFO_PATH. It is created before a write when the gift file
        /// does not exist yet.
        /// </summary>
        public const string SC_DIR = "/assets/game/";

        /// <summary>
        /// Every known friend, bots included, in the order they were added. Indices passed to
        /// RemoveRandomFriendAtIndex refer to this raw order.
        /// </summary>
        List<SCFriendInfo> mFriendInfo;
        /// <summary>
        /// Received gifts and requests. The loaders keep only entries with post state 2 or 4, and
        /// new server and bot entries are inserted at index 0. This list is what SaveFriendGiftInfo
        /// writes to disk.
        /// </summary>
        List<SCFriendRequestAndGiftInfo> mFriendRequestAndGiftInfo;
        /// <summary>
        /// Help requests keyed by friend unique id. They are rebuilt on each friend-list response
        /// and counted down by AddHelpedCount.
        /// </summary>
        Dictionary<string, SCRequestCountInfo> mFriendHelpReqs = null;

        /// <summary>
        /// Receiver of completion callbacks. It may be null, and every call site checks for that
        /// before calling it.
        /// </summary>
        SCFacebookFriendInfoDelegate mDelegate;

        /// <summary>
        /// Time of the last friend-list request, in GetCurrentTime units. It starts at 0, so the
        /// first throttled fetch goes through once the current time exceeds the configured
        /// interval.
        /// </summary>
        double mLastUpdateTime;
        /// <summary>
        /// True from the moment a friend-list request is posted until its success or failure
        /// callback has run.
        /// </summary>
        bool mIsFetchingFriendInfos;
        /// <summary>
        /// Same SCFriendInfo objects as mFriendInfo, keyed by unique id. Dictionary.Add throws on a
        /// repeated or null key, so each id may appear only once. GetFollowersList is the only
        /// loader that checks for an existing key first.
        /// </summary>
        Dictionary<string, SCFriendInfo> mFriendInfoIDMap;

        /// <summary>
        /// The collections that LoadFriendGiftInfo uses must exist before it runs. The friend map
        /// is still empty at that point, so gifts loaded here resolve no friend. As a result, only
        /// entries with post type 2 or 4 get their random gift overwritten, with a chef credit.
        /// </summary>
        public SCFriendInfoManager()
        {
            mDelegate = null;
            mFriendInfo = new List<SCFriendInfo>();
            mFriendInfoIDMap = new Dictionary<string, SCFriendInfo>();
            mFriendRequestAndGiftInfo = new List<SCFriendRequestAndGiftInfo>();
            mIsFetchingFriendInfos = false;
            mFriendHelpReqs = new Dictionary<string, SCRequestCountInfo>();
            mLastUpdateTime = 0;  
            // Loading comes before pruning so that RemoveInvalidGiftInfo sees the persisted
            // entries. The pruned list is not written back here; the file keeps the expired
            // entries until the next SaveFriendGiftInfo call.
            LoadFriendGiftInfo();
            RemoveInvalidGiftInfo();
            // The twelve grouping lists are created after loading because LoadFriendGiftInfo never
            // reads them. They stay empty until GroupAndSortFriendList runs.
            mRecentGiftSendersList = new List<string>();
            mRecentlyAddedFriendsList = new List<string>();
            mActiveFBFriendsList = new List<string>();
            mActiveGCFriendsList = new List<string>();
            mActiveFollowersList = new List<string>();
            mChurningFBFriends = new List<string>();
            mChurningGCFriends = new List<string>();
            mChurningFollowers = new List<string>();
            mChurnedFBFriends = new List<string>();
            mChurnedGCFriends = new List<string>();
            mChurnedFollwers = new List<string>();
            mAllOtherFriends = new List<string>();
        }
        
        /// <summary>
        /// Counts kept entries in any state. GetGiftReceivedCount, by contrast, counts only state
        /// 2.
        /// </summary>
        public int GetFriendRequestAndGiftInfoCount()
        {
            return mFriendRequestAndGiftInfo.Count;
        }
        
        public bool IsFetchingFriendInfos()
        {
            return mIsFetchingFriendInfos;
        }
        ~SCFriendInfoManager()
        {
        }
        
        static SCFriendInfoManager instance;
        /// <summary>
        /// Creates the single instance lazily on first access, without locking. That first access
        /// also reads, decrypts and prunes the gift file through the constructor.
        /// </summary>
        public static SCFriendInfoManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SCFriendInfoManager();
                }

                return instance;
            }
        }

        /// <summary>
        /// Reads the gift file, decrypts it and appends each entry of the "cc_frd_gft_info" array
        /// to mFriendRequestAndGiftInfo in file order. A missing file, a failed decryption or a
        /// missing key leaves the list unchanged. For every entry that has a gift id, it also makes
        /// sure SCUserDetailsManager holds a random gift for that id, using the same selection
        /// rules as GetFriendsRequestAndGiftList.
        /// </summary>
        public void LoadFriendGiftInfo()
        {
            string aPath = CPathUtilities.GetApplicationDocumentsDirectory() + SC_GIFT_INFO_PATH;
            if (CPathUtilities.IsFileExistsAtPath(aPath))
            {
                byte[] infoFileContents = System.IO.File.ReadAllBytes(aPath);
                if (infoFileContents != null)
                {
                    byte[] fileData = null;
                // Decryption failures are only logged. fileData then stays null and the parsing
                // loop below is skipped.
                try 
			        {
                        fileData = D3Encoding.Decrypt(infoFileContents);
			        }
			        catch (Exception ex)
			        {
                        DebugLog.Log("Exception :: " + ex.Message);
			        }
                    byte[] NullObject = null;
                    // The body runs once: at its end fileData is replaced by NullObject, which is
                    // null.
                    while (fileData != null)
                    {
                        string aJsonString = System.Text.Encoding.UTF8.GetString(fileData);
                        if (aJsonString != null)
                        {
                            // A null result passes the cast and is rejected by the next check. A
                            // JSON root that is not an object makes the cast throw.
                            Dictionary<string, object> aResponse = (Dictionary<string, object>)SCUtilities.Deserialize(aJsonString);
                            if((aResponse != null) && aResponse.ContainsKey("cc_frd_gft_info"))
                            {
                                List<object> giftInfos =  aResponse["cc_frd_gft_info"] as List<object>;
                                // Each element is read field by field. Absent fields keep the
                                // values a new SCFriendRequestAndGiftInfo starts with, except the
                                // gift id, which becomes empty so that its Length check below
                                // works.
                                for (int i = 0; i < giftInfos.Count; i++)
                                {
                                    Dictionary<string, object> aGift = giftInfos[i] as Dictionary<string, object>;

                                    SCFriendRequestAndGiftInfo aFriendRequestAndGiftInfo = new SCFriendRequestAndGiftInfo();

                                    if (aGift.ContainsKey("usr_gft_id"))
                                    {
                                        aFriendRequestAndGiftInfo.mUserGiftID = aGift["usr_gft_id"] as string;
                                    }
                                    else
                                    {
                                        aFriendRequestAndGiftInfo.mUserGiftID = string.Empty;
                                    }
                                    if (aGift.ContainsKey("frd_frm_id"))
                                    {
                                        aFriendRequestAndGiftInfo.mFriendFromID = aGift["frd_frm_id"] as string;
                                    }
                                    if (aGift.ContainsKey("frd_uni_id"))
                                    {
                                        aFriendRequestAndGiftInfo.mFriendUniqueID = aGift["frd_uni_id"] as string;
                                    }
                                    if (aGift.ContainsKey("frd_fb_id"))
                                    {
                                        aFriendRequestAndGiftInfo.mFriendFBID = aGift["frd_fb_id"] as string;
                                    }
                                    if (aGift.ContainsKey("pst_stat"))
                                    {
                                        aFriendRequestAndGiftInfo.mPostState = Convert.ToInt32(aGift["pst_stat"]);
                                    }
                                    if (aGift.ContainsKey("pst_typ"))
                                    {
                                        aFriendRequestAndGiftInfo.mPostType = Convert.ToInt32(aGift["pst_typ"]);
                                    }
                                    if (aGift.ContainsKey("cnt"))
                                    {
                                        aFriendRequestAndGiftInfo.mCount = Convert.ToInt32(aGift["cnt"]);
                                    }
                                    if (aGift.ContainsKey("lvl"))
                                    {
                                        aFriendRequestAndGiftInfo.mLevel = Convert.ToInt32(aGift["lvl"]); 
                                    }
                                    if (aGift.ContainsKey("star"))
                                    {
                                        aFriendRequestAndGiftInfo.mStar = Convert.ToInt32(aGift["star"]);
                                    }
                                    if (aGift.ContainsKey("name"))
                                    {
                                        aFriendRequestAndGiftInfo.mName = aGift["name"] as string;
                                    }
                                    if (aGift.ContainsKey("strt_tim"))
                                    {
                                        aFriendRequestAndGiftInfo.mStartTime = Convert.ToDouble(aGift["strt_tim"]);
                                    }
                                    
                                    // Only states 2 and 4 are kept in memory. The random gift step
                                    // below still runs for every entry with a gift id, whatever
                                    // its state.
                                    if (aFriendRequestAndGiftInfo.mPostState == 2 || aFriendRequestAndGiftInfo.mPostState == 4)
                                    {
                                        mFriendRequestAndGiftInfo.Add(aFriendRequestAndGiftInfo);
                                    }

                                    if (aFriendRequestAndGiftInfo.mUserGiftID.Length > 0)
                                    {
                                        // Add Gift Details
                                        string aFriendUniqueId = (!string.IsNullOrEmpty(aFriendRequestAndGiftInfo.mFriendFBID) && aFriendRequestAndGiftInfo.mFriendFromID == aFriendRequestAndGiftInfo.mFriendFBID) ? 
                                            aFriendRequestAndGiftInfo.mFriendUniqueID : aFriendRequestAndGiftInfo.mFriendFromID;
                                        // The id chosen just above is the unique id when the from
                                        // id equals the sender's FB id; otherwise the from id
                                        // itself is used as a unique id. Example: from "x" with FB
                                        // id "x" uses the unique id, while from "u1" with FB id
                                        // "x" uses "u1". A null id here makes ContainsKey throw.
                                        SCFriendInfo aFriendInfo = GetFriendInfoWithUniqueId(aFriendUniqueId);

                                        // An existing gift for this id is kept as it is, so
                                        // reloading the file does not roll it again.
                                        SCRandomGiftInfo aRandomGiftInfo = SCUserDetailsManager.Instance.GetSocialRandomGiftInfo(aFriendRequestAndGiftInfo.mUserGiftID);
                                        if (aRandomGiftInfo == null)
                                        {
                                            // Create Random Gift Info
                                            aRandomGiftInfo = SCFriendGiftManager.Instance.GetRandomGiftInfo();
                                            // The new gift keeps whatever GetRandomGiftInfo rolled
                                            // unless one of the branches below overrides its item,
                                            // type and amount.
                                            aRandomGiftInfo.SetID(aFriendRequestAndGiftInfo.mUserGiftID);

                                            // Post types 2 and 4 take precedence over every friend
                                            // check. They give type 3 with an amount scaled to the
                                            // current level, even when the sender is not in the
                                            // friend map.
                                            if (aFriendRequestAndGiftInfo.mPostType == 2 || aFriendRequestAndGiftInfo.mPostType == 4)
                                            {  
                                                // Chef credit
                                                aRandomGiftInfo.SetItemID(0);
                                                aRandomGiftInfo.SetType(3);
                                                aRandomGiftInfo.SetAmount(SCGameVariablesConfigManager.Instance().GetChefCircleHelperGiftCreditCount((int)SCUserDetailsManager.Instance.GetCurrentLevelNumber()));
                                            }
                                            else if ((aFriendInfo != null) && aFriendInfo.mIsFBFriend && CanCreditChefHatForFBFriend())
                                            {
                                                // Chef Hat
                                                aRandomGiftInfo.SetItemID(0);
                                                aRandomGiftInfo.SetType(6);
                                                aRandomGiftInfo.SetAmount(1);
                                                // Recording the credit time makes
                                                // CanCreditChefHatForFBFriend refuse another hat
                                                // until the configured number of hours has passed.
                                                SCUserDetailsManager.Instance.SetFBFriendChefHatCreditTime(SCGameTimeManager.Instance().GetCurrentTime()); 
                                            }
                                            else if (aFriendInfo != null)
                                            {
                                                // Credit cash
                                                if ((aFriendInfo.mIsFBFriend && CanCreditCashForFBFriend()) || 
                                                    (aFriendInfo.mIsGCFriend && SCGameVariablesConfigManager.Instance().GetGCFriendsGiftType() == 1))
                                                {
                                                    // Reached for an FB friend when no hat was allowed
                                                    // and the cash roll passes, or for a GC friend when
                                                    // the configured gift type is 1.
                                                    // CanCreditCashForFBFriend is rolled only for FB
                                                    // friends. In every other case the rolled gift stays
                                                    // unchanged.
                                                    aRandomGiftInfo.SetItemID(0);
                                                    aRandomGiftInfo.SetType(1);
                                                    aRandomGiftInfo.SetAmount(SCGameVariablesConfigManager.Instance().GetChefCircleGiftAmount());
                                                }
                                            }
                                            // Stored under the gift id, so later loads and fetches
                                            // find it and skip creating another.
                                            SCUserDetailsManager.Instance.AddSocialRandomGiftInfo(aRandomGiftInfo);
                                        }
                                    }
                                }
                            }

                            if (fileData == NullObject)
                            {
                                SaveFriendGiftInfo();
                                NullObject = null;
                                fileData = null;
                            }
                            else
                            {
                                fileData = NullObject;
                            }
                        }
                        else
                        {
                            fileData = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Serializes every entry of mFriendRequestAndGiftInfo, including mStartTime, under the
        /// same keys LoadFriendGiftInfo reads. It then encrypts the result and overwrites the whole
        /// file. Nothing is filtered here, so removals made by RemoveInvalidGiftInfo or
        /// UpdateGiftInfoForInfoAndIndex reach disk only when this is called afterwards.
        /// </summary>
        public void SaveFriendGiftInfo()
        {
            Dictionary<string, object> aRoot = new Dictionary<string, object>();
            List<object> aGiftsInfo = new List<object>();
            foreach (SCFriendRequestAndGiftInfo aFriendRequestAndGiftInfo in mFriendRequestAndGiftInfo)
            {
                Dictionary<string, object> aGiftInfo = new Dictionary<string, object>();
                aGiftInfo.Add("usr_gft_id", aFriendRequestAndGiftInfo.mUserGiftID);
                aGiftInfo.Add("frd_frm_id", aFriendRequestAndGiftInfo.mFriendFromID);
                aGiftInfo.Add("frd_fb_id", aFriendRequestAndGiftInfo.mFriendFBID);
                aGiftInfo.Add("frd_uni_id", aFriendRequestAndGiftInfo.mFriendUniqueID);
                aGiftInfo.Add("name", aFriendRequestAndGiftInfo.mName);
                aGiftInfo.Add("pst_stat", aFriendRequestAndGiftInfo.mPostState);
                aGiftInfo.Add("pst_typ", aFriendRequestAndGiftInfo.mPostType);
                aGiftInfo.Add("cnt", aFriendRequestAndGiftInfo.mCount);
                aGiftInfo.Add("lvl", aFriendRequestAndGiftInfo.mLevel);
                aGiftInfo.Add("star", aFriendRequestAndGiftInfo.mStar);
                aGiftInfo.Add("strt_tim", aFriendRequestAndGiftInfo.mStartTime);
                aGiftsInfo.Add(aGiftInfo);
            }
            // Stored as an array under the key that LoadFriendGiftInfo looks up.
            aRoot.Add("cc_frd_gft_info", aGiftsInfo.ToArray());
            string aJsonString = SCUtilities.Serialize(aRoot);
            string aPath = CPathUtilities.GetApplicationDocumentsDirectory() + SC_GIFT_INFO_PATH;
            // The directory is created only when the file is missing; an existing file means the
            // directory already exists.
            if (!CPathUtilities.IsFileExistsAtPath(aPath))
            {
                CPathUtilities.CreateDirectory(CPathUtilities.GetApplicationDocumentsDirectory() + SC_DIR);
            }

            // WriteAllBytes replaces any previous contents. An I/O or encryption exception
            // propagates to the caller.
            System.IO.File.WriteAllBytes(aPath, D3Encoding.Encrypt(System.Text.Encoding.UTF8.GetBytes(aJsonString)));
        }

        /// <summary>
        /// Drops expired entries, measured from mStartTime. State 2 uses one configured day count
        /// and state 4 another. Example: with 3 days configured and GetDaysInSeconds returning
        /// 259200, an entry started 300000 seconds ago is removed. Matches are collected first and
        /// removed after the loop, because removing from a List while a foreach enumerates it
        /// throws.
        /// </summary>
        public void RemoveInvalidGiftInfo()
        {
            List<SCFriendRequestAndGiftInfo> aRemoveList = new List<SCFriendRequestAndGiftInfo>();
            double aCurrentTime = SCGameTimeManager.Instance().GetCurrentTime();
            foreach (SCFriendRequestAndGiftInfo aFriendRequestAndGiftInfo in mFriendRequestAndGiftInfo)
            {
                double aFriendRequestAndGiftTime = aFriendRequestAndGiftInfo.mStartTime;
                double diff = aCurrentTime - aFriendRequestAndGiftTime;
                // Entries in any other state never expire here. The loaders keep only states 2 and
                // 4 in any case.
                if (aFriendRequestAndGiftInfo.mPostState == 2)
                {
                    double aRemoveDuration = SCGameTimeManager.Instance().GetDaysInSeconds(SCGameVariablesConfigManager.Instance().GetChefCircleNotCollectedGiftRemoveDuration());
                    if (diff > aRemoveDuration)
                    {
                        aRemoveList.Add(aFriendRequestAndGiftInfo);
                    }
                }
                else if (aFriendRequestAndGiftInfo.mPostState == 4)
                {
                    double aRemoveDuration = SCGameTimeManager.Instance().GetDaysInSeconds(SCGameVariablesConfigManager.Instance().GetChefCircleCollectedGiftRemoveDuration());
                    if (diff > aRemoveDuration)
                    {
                        aRemoveList.Add(aFriendRequestAndGiftInfo);
                    }
                }
            }

            foreach (SCFriendRequestAndGiftInfo aFriendRequestAndGiftInfo in aRemoveList)
            {
                // Bot entries are also reported to SCBotInfoManager, under the same unique id,
                // before the local entry is removed.
                if (SCBotConfigManager.Instance().CheckIsBotId(aFriendRequestAndGiftInfo.mFriendUniqueID))
                {
                    SCBotInfoManager.Instance.RemoveGiftSentByBot(aFriendRequestAndGiftInfo.mFriendUniqueID);
                }
                mFriendRequestAndGiftInfo.Remove(aFriendRequestAndGiftInfo);
            }
            aRemoveList.Clear();
            aRemoveList = null;
        }
        
        /// <summary>
        /// Returns copies of the friends in display order: bot ids from the bot config first, then
        /// the groups built by GroupAndSortFriendList from most to least relevant. While no
        /// Facebook session is open, FB friends are left out. Every id in the combined list must be
        /// in mFriendInfoIDMap, because the indexer throws otherwise. The groups reflect the state
        /// at the last GroupAndSortFriendList call.
        /// </summary>
        public List<SCFriendInfo> GetFriendInfo()
        {
            List<SCFriendInfo> retList = new List<SCFriendInfo>();
            // An empty friend list is first filled with bots, so that the bot ids looked up below
            // exist in the map.
            if (mFriendInfo.Count == 0)
            {
                GetFriendInfoForBots();
            }

            bool isFBSessionOpen = CFacebookHandler.SharedManager().IsSessionOpen();
            
            // The returned bot id list is extended with each group in turn. The order of these
            // AddRange calls is the display order.
            List<string> sortedFriendIdList = SCBotConfigManager.Instance().GetBotIdList();
            sortedFriendIdList.AddRange(mRecentGiftSendersList);
            sortedFriendIdList.AddRange(mRecentlyAddedFriendsList);
            sortedFriendIdList.AddRange(mActiveFBFriendsList);
            sortedFriendIdList.AddRange(mActiveGCFriendsList);
            sortedFriendIdList.AddRange(mActiveFollowersList);
            sortedFriendIdList.AddRange(mChurningFBFriends);
            sortedFriendIdList.AddRange(mChurningGCFriends);
            sortedFriendIdList.AddRange(mChurningFollowers);
            sortedFriendIdList.AddRange(mChurnedFBFriends);
            sortedFriendIdList.AddRange(mChurnedGCFriends);
            sortedFriendIdList.AddRange(mChurnedFollwers);
            sortedFriendIdList.AddRange(mAllOtherFriends);


            // A follower whose unique id was already mapped is still added to mFriendInfo. Its id
            // can then appear in two groups and be returned twice, both times resolving to the
            // first mapped friend.
            for (int i = 0; i < sortedFriendIdList.Count; i++)
            {
                string friendId = sortedFriendIdList[i];
                SCFriendInfo aFriendInfo = mFriendInfoIDMap[friendId];

                bool shouldAdd = false;
                if (isFBSessionOpen)
                {
                    shouldAdd = true;
                }
                else
                {
                    if (!aFriendInfo.mIsFBFriend)
                    {
                        shouldAdd = true;
                    }
                }

                if (shouldAdd)
                {
                    // Copies only the profile fields. Times such as mFriendGiftTime are not
                    // copied, and callers cannot change the stored entries through the result.
                    SCFriendInfo scFriendInfo = new SCFriendInfo();
                    scFriendInfo.mFriendUniqueID = aFriendInfo.mFriendUniqueID;
                    scFriendInfo.mFriendFBID = aFriendInfo.mFriendFBID;
                    scFriendInfo.mFriendGCID = aFriendInfo.mFriendGCID;
                    scFriendInfo.mFriendName = aFriendInfo.mFriendName;
                    scFriendInfo.mFriendImage = aFriendInfo.mFriendImage;
                    scFriendInfo.mLevelNumber = aFriendInfo.mLevelNumber;
                    scFriendInfo.mStarNumber = aFriendInfo.mStarNumber;
                    scFriendInfo.mIsFBFriend = aFriendInfo.mIsFBFriend;
                    scFriendInfo.mIsGCFriend = aFriendInfo.mIsGCFriend;
                    retList.Add(scFriendInfo);
                }
            }
            return retList;
        }

        /// <summary>
        /// Friend unique ids grouped by GroupAndSortFriendList. Bots never appear here.
        /// GetFriendInfo concatenates these lists in this declaration order after the bot ids.
        /// </summary>
        List<string> mRecentGiftSendersList;
        List<string> mRecentlyAddedFriendsList;
        List<string> mActiveFBFriendsList;
        List<string> mActiveGCFriendsList;
        List<string> mActiveFollowersList;
        List<string> mChurningFBFriends;
        List<string> mChurningGCFriends;
        List<string> mChurningFollowers;
        List<string> mChurnedFBFriends;
        List<string> mChurnedGCFriends;
        List<string> mChurnedFollwers;
        List<string> mAllOtherFriends;

        /// <summary>
        /// Returns copies of friends with a pending help request: cooks first, then water, then the
        /// rest, which covers catering and requests with neither count set. A request counts as
        /// cook whenever its cook count is positive, even if it also has water or catering parts.
        /// Requests from ids missing from the friend map are skipped. Within each bucket, order
        /// follows the enumeration of mFriendHelpReqs.
        /// </summary>
        public List<SCFriendInfo> GetFriendHelpReqInfo()
        {
            List<SCFriendInfo> retList = new List<SCFriendInfo>();
            
            List<SCFriendInfo> waterCntInfo = new List<SCFriendInfo>();
            List<SCFriendInfo> cookCntInfo = new List<SCFriendInfo>();
            List<SCFriendInfo> caterCntInfo = new List<SCFriendInfo>();
            
            foreach (KeyValuePair<string, SCRequestCountInfo> pair in mFriendHelpReqs) 
            {
                SCFriendInfo thisFriendInfo = GetFriendInfoWithUniqueId(pair.Key);
                if (thisFriendInfo != null && thisFriendInfo.mFriendUniqueID != null)
                {
                    SCFriendInfo scFriendInfo = new SCFriendInfo();
                    scFriendInfo.mFriendUniqueID = thisFriendInfo.mFriendUniqueID;
                    scFriendInfo.mFriendFBID = thisFriendInfo.mFriendFBID;
                    scFriendInfo.mFriendGCID = thisFriendInfo.mFriendGCID;
                    scFriendInfo.mFriendName = thisFriendInfo.mFriendName;
                    scFriendInfo.mFriendImage = thisFriendInfo.mFriendImage;
                    scFriendInfo.mLevelNumber = thisFriendInfo.mLevelNumber;
                    scFriendInfo.mStarNumber = thisFriendInfo.mStarNumber;
                    scFriendInfo.mIsFBFriend = thisFriendInfo.mIsFBFriend;
                    scFriendInfo.mIsGCFriend = thisFriendInfo.mIsGCFriend;

                    if (pair.Value.mCookCount > 0)
                    {
                        cookCntInfo.Add(scFriendInfo);
                    }
                    else if (pair.Value.mWaterCount > 0)
                    {
                        waterCntInfo.Add(scFriendInfo);
                    }
                    else
                    {
                        caterCntInfo.Add(scFriendInfo);
                    }
                }
            }
            retList.AddRange(cookCntInfo);
            retList.AddRange(waterCntInfo);
            retList.AddRange(caterCntInfo);

            return retList;
        }

        /// <summary>
        /// Builds one entry for each helper with a non-empty id in SCUserDetailsManager's request
        /// helper list. Known friends are copied from the map. Unknown helpers get the name, level
        /// and star stored with the request, with empty ids and image. Entries whose level ends up
        /// 0 or below are left out of the result and removed from helperInfo.
        /// </summary>
        public List<SCFriendInfo> GetHelperInfo()
        {
            List<SCFriendInfo> retList = new List<SCFriendInfo>();
            List<SCRequestHelperInfo> helperInfo = SCUserDetailsManager.Instance.GetRequestHelperInfo();

            for (int i = 0; i < helperInfo.Count; i++)
            {
                if (helperInfo[i].GetHelperID().Length > 0)
                {
                    SCFriendInfo thisFriendInfo = GetFriendInfoWithUniqueId(helperInfo[i].GetHelperID());
                    SCRequestHelperInfo request = helperInfo[i];
                    SCFriendInfo scFriendInfo = new SCFriendInfo();
                    if (thisFriendInfo != null)
                    {
                        scFriendInfo.mFriendUniqueID = thisFriendInfo.mFriendUniqueID;
                        scFriendInfo.mFriendFBID = thisFriendInfo.mFriendFBID;
                        scFriendInfo.mFriendGCID = thisFriendInfo.mFriendGCID;
                        scFriendInfo.mFriendName = thisFriendInfo.mFriendName;
                        scFriendInfo.mFriendImage = thisFriendInfo.mFriendImage;
                        scFriendInfo.mLevelNumber = thisFriendInfo.mLevelNumber;
                        scFriendInfo.mStarNumber = thisFriendInfo.mStarNumber;
                        scFriendInfo.mIsFBFriend = thisFriendInfo.mIsFBFriend;
                        scFriendInfo.mIsGCFriend = thisFriendInfo.mIsGCFriend;
                    }
                    else
                    {
                        scFriendInfo.mFriendUniqueID = request.GetHelperID();
                        scFriendInfo.mFriendFBID = string.Empty;
                        scFriendInfo.mFriendGCID = string.Empty;
                        scFriendInfo.mFriendName = request.GetHelperName();
                        scFriendInfo.mFriendImage = string.Empty;
                        scFriendInfo.mLevelNumber = request.GetHelperLvl();
                        scFriendInfo.mStarNumber = request.GetHelperStar();
                        scFriendInfo.mIsFBFriend = false;
                        scFriendInfo.mIsGCFriend = false;
                    }

                    if(scFriendInfo.mLevelNumber > 0) {
                        retList.Add(scFriendInfo);
                    }else {
                        helperInfo.Remove(request);
                    }
                }
            }

            return retList;
        }

        /// <summary>
        /// Returns null for an unknown id. A null id throws, because Dictionary.ContainsKey rejects
        /// null keys.
        /// </summary>
        public SCRequestCountInfo GetFriendHelpReqCountInfoWithUniqueId(string inUniqueId)
        {
            SCRequestCountInfo retInfo = null;
            if (mFriendHelpReqs.ContainsKey(inUniqueId))
            {
                retInfo = mFriendHelpReqs[inUniqueId];
            }
            return retInfo;
        }

        /// <summary>
        /// Returns the stored SCFriendInfo objects rather than copies, so changes made by callers
        /// appear here too. Bots never match, because their FB flag is false.
        /// </summary>
        public List<SCFriendInfo> GetFBFriendInfos()
        {
            List<SCFriendInfo> retList = new List<SCFriendInfo>();
            
            for (int i = 0; i < mFriendInfo.Count; i++)
            {
                SCFriendInfo aFriendInfo = mFriendInfo[i];
                if (aFriendInfo != null && aFriendInfo.mIsFBFriend)
                {
                    retList.Add(aFriendInfo);
                }
            }
            
            return retList; 
        }

        /// <summary>
        /// Map lookup by unique id, returning null when the id is absent. The gift loaders pass ids
        /// read from JSON; these must not be null, because ContainsKey throws on a null key.
        /// </summary>
        public SCFriendInfo GetFriendInfoWithUniqueId(string inUniqueId)
        {
            SCFriendInfo retInfo = null;
            if (mFriendInfoIDMap.ContainsKey(inUniqueId))
            {
                retInfo = mFriendInfoIDMap[inUniqueId];
            }
            return retInfo;
        }

        /// <summary>
        /// Copies each gift entry for the caller; mStartTime is not copied onto the new objects.
        /// The order matches mFriendRequestAndGiftInfo, so an index into the result can be passed
        /// to UpdateGiftInfoForInfoAndIndex.
        /// </summary>
        public List<SCFriendRequestAndGiftInfo> GetFriendRequestAndGiftInfo()
        {
            List<SCFriendRequestAndGiftInfo> retList = new List<SCFriendRequestAndGiftInfo>();
            
            foreach (SCFriendRequestAndGiftInfo aFriendRequestAndGiftInfo in mFriendRequestAndGiftInfo)
            {
                SCFriendRequestAndGiftInfo scFriendRequestAndGiftInfo = new SCFriendRequestAndGiftInfo();
                scFriendRequestAndGiftInfo.mUserGiftID = aFriendRequestAndGiftInfo.mUserGiftID;
                scFriendRequestAndGiftInfo.mFriendFromID = aFriendRequestAndGiftInfo.mFriendFromID;
                scFriendRequestAndGiftInfo.mFriendFBID = aFriendRequestAndGiftInfo.mFriendFBID;
                scFriendRequestAndGiftInfo.mFriendUniqueID = aFriendRequestAndGiftInfo.mFriendUniqueID;
                scFriendRequestAndGiftInfo.mPostState = aFriendRequestAndGiftInfo.mPostState;
                scFriendRequestAndGiftInfo.mPostType = aFriendRequestAndGiftInfo.mPostType;
                scFriendRequestAndGiftInfo.mCount = aFriendRequestAndGiftInfo.mCount;
                scFriendRequestAndGiftInfo.mName = aFriendRequestAndGiftInfo.mName;
                scFriendRequestAndGiftInfo.mLevel = aFriendRequestAndGiftInfo.mLevel;
                scFriendRequestAndGiftInfo.mStar = aFriendRequestAndGiftInfo.mStar;
                retList.Add(scFriendRequestAndGiftInfo);
            }

            return retList;
        }
        
        /// <summary>
        /// Adds local bot gifts first, then asks the server for gifts and requests. The user's FB
        /// id is sent only when it is non-empty; otherwise the payload is an empty dictionary. Bot
        /// gifts are added even when the fetch-disabled flag suppresses the server call. The reply
        /// is handled by the SCR_REQUEST_ITEMS_FROM_FRIENDS branch, which refreshes bot gifts once
        /// more before merging server items.
        /// </summary>
        public void GetRequestOrGiftFromFriend()
        {
            // Get Data of Bot
            GetBotRequestAndGiftList();
            SCUserFaceBookInfo aFaceBookInfo = SCUserDetailsManager.Instance.GetFaceBookInfoOfUser();
            Dictionary<string, object> reqDict = new Dictionary<string, object>();
            if (aFaceBookInfo.mFaceBookID != string.Empty)
            {
                Dictionary<string, object> reqUserInfoDict = new Dictionary<string, object>();
                reqUserInfoDict.Add("id", aFaceBookInfo.mFaceBookID);
                reqDict.Add("user_id", reqUserInfoDict);
            }
            GetRequestOrGiftFromFriend(reqDict);
        }

        /// <summary>
        /// Replaces the whole friend state with one entry per configured bot. Both collections are
        /// cleared, so server friends are gone until the next friend-list response adds them back.
        /// A bot id repeated in the config makes the map Add throw.
        /// </summary>
        public void GetFriendInfoForBots()
        {    
            mFriendInfo.Clear();
            mFriendInfoIDMap.Clear();

            List<SCBotInfo> botInfoList = SCBotConfigManager.Instance().GetBotInfoMap();

            foreach (SCBotInfo botInfo in botInfoList)
            {
                SCFriendInfo scFriendInfo = new SCFriendInfo();
                
                scFriendInfo.mFriendUniqueID = botInfo.mId;
                // Every bot gets the same non-empty FB id literal. Lookups by FB id, such as
                // CheckIsFBFriendForId, therefore match a bot when called with that value.
                scFriendInfo.mFriendFBID = "Matt";
                scFriendInfo.mFriendGCID = string.Empty;
                scFriendInfo.mFriendName = botInfo.mName;
                scFriendInfo.mFriendImage = botInfo.mImagePath;
                scFriendInfo.mLevelNumber = botInfo.mLevelNumber;
                scFriendInfo.mStarNumber = botInfo.mStarNumber;
                scFriendInfo.mIsFBFriend = false; // Bot should not be a FBFriend
                scFriendInfo.mIsGCFriend = false;

                mFriendInfo.Add(scFriendInfo);
                mFriendInfoIDMap.Add(scFriendInfo.mFriendUniqueID, scFriendInfo);
            }
        }
        
        /// <summary>
        /// Sends the friend-list request unless the chef circle fetch is disabled. Calls made
        /// during loading are throttled by the configured interval, while other calls always send.
        /// Example: last update 1000, interval 300, now 1200 gives an earliest time of 1300, which
        /// is not below 1200. A loading call is then skipped, and a normal call still sends.
        /// mLastUpdateTime is set before sending, so a failed request also restarts the interval.
        /// </summary>
        public void GetFriendInfoFromServer(bool isFromLoading = false)
        {
            if(!SCGameVariablesConfigManager.Instance().IsChefCircleFetchDisabled())
            {
                // Check if we need to fetch friend info.
                int aGetFriendListInterval = SCGameVariablesConfigManager.Instance().GetFriendInfoUpdateInterval();
                double aCurrentTime = SCGameTimeManager.Instance().GetCurrentTime();
                double aEarliestTimeToFetchFriendList = mLastUpdateTime + aGetFriendListInterval;
                
                bool shouldTryToUpdate = false;
                if (aEarliestTimeToFetchFriendList < aCurrentTime) {
                    shouldTryToUpdate = true;
                }
                
                if (!isFromLoading || shouldTryToUpdate) {
                    mLastUpdateTime = aCurrentTime;
                    
                    Dictionary<string, object> reqDict = new Dictionary<string, object>();
                    SCUserFaceBookInfo aFaceBookInfo = SCUserDetailsManager.Instance.GetFaceBookInfoOfUser();
                    string aStrUserId = aFaceBookInfo.mFaceBookID;
                    
                    Dictionary<string, object> reqUserInfoDict = new Dictionary<string, object>();
                    reqUserInfoDict.Add("id", aStrUserId);
                    reqUserInfoDict.Add("name", aFaceBookInfo.mFaceBookName);
                    reqUserInfoDict.Add("image_link", aFaceBookInfo.mFaceBookImage);
                    reqDict.Add("user_id", reqUserInfoDict);
                    
                    // Success and failure go to the FriendInfosFetch handlers rather than the
                    // generic ones. Those handlers clear the fetching flag, and on success they
                    // chain the gift fetch.
                    SCNetworkInterface.Instance().PostRequest(reqDict, SC_MESSAGE_TYPE.SCM_GET_FRIEND_LIST, this,
                                                              new SCNetworkInterface.NetworkActionHandler(ServerCommunicationDidStart),
                                                              new SCNetworkInterface.NetworkActionHandler(FriendInfosFetchDidComplete),
                                                              new SCNetworkInterface.NetworkActionHandler(FriendInfosFetchDidFail),
                                                              true);
                    // Set after PostRequest returns. IsFetchingFriendInfos reports it until one of
                    // the fetch callbacks clears it.
                    mIsFetchingFriendInfos = true;
                }
            }
        }
        
        /// <summary>
        /// Posts the caller-built payload as SCM_REQUEST_ITEMS_TO_FRIENDS. SendGiftToFriend posts
        /// the same message type with the same handlers, so only the payload tells the two apart.
        /// </summary>
        public void RequestGiftFromFriend(Dictionary<string, object> reqData)
        {
            SCNetworkInterface.Instance().PostRequest(reqData, SC_MESSAGE_TYPE.SCM_REQUEST_ITEMS_TO_FRIENDS, this,
            new SCNetworkInterface.NetworkActionHandler(ServerCommunicationDidStart),
            new SCNetworkInterface.NetworkActionHandler(ServerCommunicationDidComplete),
            new SCNetworkInterface.NetworkActionHandler(ServerCommunicationDidFail),
            true);
        }
        
        /// <summary>
        /// Behaves the same as RequestGiftFromFriend. On success the delegate's
        /// SendOrRequestGiftCompleted is called.
        /// </summary>
        public void SendGiftToFriend(Dictionary<string, object> reqData)
        {
            SCNetworkInterface.Instance().PostRequest(reqData, SC_MESSAGE_TYPE.SCM_REQUEST_ITEMS_TO_FRIENDS, this,
            new SCNetworkInterface.NetworkActionHandler(ServerCommunicationDidStart),
            new SCNetworkInterface.NetworkActionHandler(ServerCommunicationDidComplete),
            new SCNetworkInterface.NetworkActionHandler(ServerCommunicationDidFail),
            true);
        }
        
        /// <summary>
        /// Skipped entirely when the chef circle fetch is disabled, so no completion or failure
        /// callback follows.
        /// </summary>
        public void GetRequestOrGiftFromFriend(Dictionary<string, object> reqData)
        {
            if(!SCGameVariablesConfigManager.Instance().IsChefCircleFetchDisabled())
            {
                SCNetworkInterface.Instance().PostRequest(reqData, SC_MESSAGE_TYPE.SCM_REQUEST_ITEMS_FROM_FRIENDS, this,
                new SCNetworkInterface.NetworkActionHandler(ServerCommunicationDidStart),
                new SCNetworkInterface.NetworkActionHandler(ServerCommunicationDidComplete),
                new SCNetworkInterface.NetworkActionHandler(ServerCommunicationDidFail),
                true);
            }
        }
        
        /// <summary>
        /// A failure is only logged. RemoveRandomFriendAtIndex removes the friend locally without
        /// waiting for this reply.
        /// </summary>
        public void RemoveFriend(Dictionary<string, object> reqData)
        {
            SCNetworkInterface.Instance().PostRequest(reqData, SC_MESSAGE_TYPE.SCM_REMOVE_FRIEND, this,
            new SCNetworkInterface.NetworkActionHandler(ServerCommunicationDidStart),
            new SCNetworkInterface.NetworkActionHandler(ServerCommunicationDidComplete),
            new SCNetworkInterface.NetworkActionHandler(ServerCommunicationDidFail),
            true);
        }

        public void NotifyToFriends(Dictionary<string, object> reqData) 
        {
        }

        /// <summary>
        /// Sends a null payload. On success the first player in recent_players is opened; on
        /// failure the delegate is told only while the chef circle scene is showing.
        /// </summary>
        public void GetRandomChef()
        {
            Dictionary<string, object> reqDict = null;
            SCNetworkInterface.Instance().PostRequest(reqDict, SC_MESSAGE_TYPE.SCM_GET_RANDOM_CHEF, this,
            new SCNetworkInterface.NetworkActionHandler(ServerCommunicationDidStart),
            new SCNetworkInterface.NetworkActionHandler(ServerCommunicationDidComplete),
            new SCNetworkInterface.NetworkActionHandler(ServerCommunicationDidFail),
            true);
        }

        /// <summary>
        /// Called after a gift response has been merged and saved, with the gift_time the server
        /// sent along with it.
        /// </summary>
        public void ReceivedFriendGifts(double inGiftTime)
        {
            Dictionary<string, object> reqDict = new Dictionary<string, object>();
            reqDict.Add("gift_time", inGiftTime);

            SCNetworkInterface.Instance().PostRequest(reqDict, SC_MESSAGE_TYPE.SCM_CLEAR_GIFT_LIST, this,
            new SCNetworkInterface.NetworkActionHandler(ServerCommunicationDidStart),
            new SCNetworkInterface.NetworkActionHandler(ServerCommunicationDidComplete),
            new SCNetworkInterface.NetworkActionHandler(ServerCommunicationDidFail),
            true);
        }
        
        public void ServerCommunicationDidStart(System.Object inObject)
        {
        }
        
        /// <summary>
        /// Shared success handler for every request in this class. The response must be a
        /// dictionary carrying "message_data" and "message_type"; the inner "status" selects the
        /// success or failure switch, and a response without a status is ignored. Each case is
        /// chosen by message type, so a new request type needs a case in both switches.
        /// </summary>
        public void ServerCommunicationDidComplete(System.Object inObject)
        {
            Dictionary<string, object> mResultDict = inObject as Dictionary<string, object>;
            
            if (mResultDict.ContainsKey("message_data"))
            {
                int messageType = Convert.ToInt32(mResultDict["message_type"]);
                Dictionary<string, object> messageData = mResultDict["message_data"] as Dictionary<string, object>;

                if (messageData.ContainsKey("status"))
                {
                    int status = Convert.ToInt32(messageData["status"]);
                    if (status == 301) { // CC_OK
                        
                        switch (messageType)
                        {
                            case (int)SC_MESSAGE_TYPE.SCR_GET_FRIEND_LIST:
                                // Clear old friends list.
                                try {
                                    mFriendInfo.Clear();
                                    mFriendInfoIDMap.Clear();

                                    // Add bots.
                                    GetFriendInfoForBots();
                                    
                                    // Set only when some server list was present. The delegate
                                    // hears about a refresh only if it actually delivered data.
                                    bool aBroadcast = false;
                                    // Add FB friends.
                                    if (mResultDict.ContainsKey("friends"))
                                    {
                                        // FB friends come first, then GC friends, then followers.
                                        // A repeated unique id in the FB or GC lists throws in
                                        // Dictionary.Add and aborts the rebuild through the catch
                                        // below, while followers tolerate repeats.
                                        GetFriendsList(mResultDict["friends"] as List<object>);
                                        aBroadcast = true;
                                    }
                                    if (mResultDict.ContainsKey("gc_friends"))
                                    {
                                        GetGCFriendsList(mResultDict["gc_friends"] as List<object>);
                                        aBroadcast = true;
                                    }
                                    // Add followers.
                                    if (mResultDict.ContainsKey("followers"))
                                    {
                                        GetFollowersList(mResultDict["followers"] as List<object>);
                                        aBroadcast = true;
                                    }
                                    
                                    // Grouping needs the full friend set, so it runs only after
                                    // all three lists have been appended. Help requests are then
                                    // cleared and rebuilt from scratch.
                                    GroupAndSortFriendList();
                                    mFriendHelpReqs.Clear();
                                    if (mResultDict.ContainsKey("help_req_lst"))
                                    {
                                        // GetFriendHelpReqList also adds the tutorial request
                                        // itself, so both branches end with it whenever it
                                        // applies.
                                        GetFriendHelpReqList(mResultDict["help_req_lst"] as List<object>);
                                        aBroadcast = true;
                                    }
                                    else
                                    {
                                        // If nothing from server, we should at least add matt's request.
                                        AddMattHelpRequest();
                                    }

                                    // Both counts are computed after the rebuild, so they include
                                    // bots, friends and followers together.
                                    UpdateAllFriendCount();
                                    UpdateFacebookFriendCount();
                                    
                                    SCUserInterfaceScene aUserInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                                    if (aUserInterfaceScene != null) {
                                        // The delegate is notified only while a social or chef
                                        // circle scene is visible.
                                        if (aUserInterfaceScene.IsShowingSocialScene() || 
                                            aUserInterfaceScene.IsShowingChefCircleScene()) {
                                            if (aBroadcast && mDelegate != null)
                                            {
                                                mDelegate.GetFriendsCompleted();
                                            }
                                        }
                                    }
                                    if(SCDailyCalendarEventManager.Instance.IsShowingAnyDailyCalendarEvent())
                                    {
                                        SCDailyCalendarEventManager.Instance.UpdateFriendInfoAfterLoad();
                                    }
                                }
                                catch (Exception e)
                                {
                                    // Logs the error, reports it and shows an error alert. The
                                    // friend state may be left partly rebuilt; bots are present if
                                    // the failure came after GetFriendInfoForBots.
                                    HandleFriendListAndHelpRequestException(e);
                                    return;
                                }
                                break;
                                
                            case (int)SC_MESSAGE_TYPE.SCR_REQUEST_ITEMS_TO_FRIENDS:
                                DebugLog.Log("SCR_REQUEST_ITEMS_TO_FRIENDS: Success");
                                
                                if (mDelegate != null)
                                {
                                    mDelegate.SendOrRequestGiftCompleted();
                                }
                                
                                break;
                                
                            case (int)SC_MESSAGE_TYPE.SCR_REQUEST_ITEMS_FROM_FRIENDS:
                                {
                                    DebugLog.Log("SCR_REQUEST_ITEMS_FROM_FRIENDS: Success");
                                    
                                    // The "items" key must be present, because the indexer throws
                                    // otherwise. A non-list value arrives as null, and only bot
                                    // gifts are added.
                                    GetFriendsRequestAndGiftList(mResultDict["items"] as List<object>);
                                    // Saved before the server is asked to clear its gift list, so
                                    // the received items are on disk first.
                                    SaveFriendGiftInfo();
                                    
                                    double aGiftTime = 0;
                                    if (messageData.ContainsKey("gift_time")) 
                                    {
                                        aGiftTime = Convert.ToDouble(messageData["gift_time"]);
                                        // The clear request is sent only when the server included
                                        // a gift_time.
                                        ReceivedFriendGifts(aGiftTime);
                                    }
                                    
                                    SCUserInterfaceScene aUserInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                                    if (aUserInterfaceScene != null) {
                                        if (aUserInterfaceScene.IsShowingSocialScene() || 
                                            aUserInterfaceScene.IsShowingChefCircleScene()) {
                                                if (mDelegate != null)
                                                {
                                                    mDelegate.GetRequestOrGiftFromFriendCompleted();
                                                }
                                        }
                                    }
                                }
                                break;

                            case (int)SC_MESSAGE_TYPE.SCR_ITEMS_NOTIFY:
                                DebugLog.Log("SCR_ITEMS_NOTIFY: Success");
                                if (mDelegate != null)
                                {
                                    mDelegate.NotifyAcceptCompleted();
                                }
                                break;

                            case (int)SC_MESSAGE_TYPE.SCR_GET_RANDOM_CHEF:
                                {
                                    if (mResultDict.ContainsKey("message_data"))
                                    {
                                        messageData = mResultDict["message_data"] as Dictionary<string, object>;
                                        // recent_players must exist and be non-empty. Only index 0
                                        // is used, and the indexers throw otherwise.
                                        if (messageData["recent_players"] != null)
                                        {
                                            int cnt = 0;
                                            List<object> players = messageData["recent_players"] as List<object>;
                                            
                                            Dictionary<string, object> item = players[cnt] as Dictionary<string, object>;
                                            // The random player's profile and visit state are
                                            // stored in SCUserStateManager before the restaurant
                                            // is shown by unique id.
                                            SCUserStateManager.Instance.SaveRandomUserProfileDetails(item);

                                            //start loading the random user's data
                                            SCUserStateManager.Instance.SetIsVisitingOthersRestaurent(true);
                                            SCUserStateManager.Instance.SetVisitSource(SCFriendVisitSource.eSCFriendVisitSourceChefCircle);
                                            SCUserStateManager.Instance.GetAllSocialFriendList();
                                            SCUserStateManager.Instance.SetVisitSourceSubValue(1);
                                            string strUniqueId = string.Empty;
                                            strUniqueId = item["unique_id"] as string;

                                            SCUserInterfaceScene aInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                                            if (aInterfaceScene != null)
                                            {
                                                aInterfaceScene.ShowRamdomChefRestaurantWithID(strUniqueId);
                                            }
                                        }
                                    }
                                }
                                break;
                        }
                    }
                    else
                    {
                        
                        // Failure statuses are only logged, except notify and random chef, which
                        // also report to the delegate.
                        switch (messageType)
                        {
                            case (int)SC_MESSAGE_TYPE.SCR_GET_FRIEND_LIST:
                                DebugLog.Log("SCR_GET_FRIEND: Failed");
                                break;
                                
                            case (int)SC_MESSAGE_TYPE.SCR_REQUEST_ITEMS_TO_FRIENDS:
                                DebugLog.Log("SCR_REQUEST_ITEMS_TO_FRIENDS: Failed");
                                break;
                                
                            case (int)SC_MESSAGE_TYPE.SCR_REQUEST_ITEMS_FROM_FRIENDS:
                                DebugLog.Log("SCR_REQUEST_ITEMS_FROM_FRIENDS: Failed");
                                break;
                            
                            case (int)SC_MESSAGE_TYPE.SCR_ITEMS_NOTIFY:
                                DebugLog.Log("SCR_ITEMS_NOTIFY: Failed");
                                if (mDelegate != null)
                                {
                                    mDelegate.NotifyAcceptFailed();
                                }
                                break;

                            case (int)SC_MESSAGE_TYPE.SCR_GET_RANDOM_CHEF:
                                {
                                    SCUserInterfaceScene aInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                                    if ((aInterfaceScene != null) && aInterfaceScene.IsShowingChefCircleScene())
                                    {
                                        if (mDelegate != null)
                                        {
                                            mDelegate.RandomChefFetchFailed();
                                        }
                                    }
                                }
                                break;
                        }
                        
                    }
                }
            }
        }
        
        /// <summary>
        /// Generic failure handler. It logs only and leaves every local list unchanged.
        /// </summary>
        public void ServerCommunicationDidFail(System.Object inObject)
        {
            DebugLog.Log("Server Communication: Failed");
        }
        
        /// <summary>
        /// Processes the friend list first, then clears the flag and starts the gift and request
        /// fetch, so gifts are matched against the refreshed friend map.
        /// </summary>
        public void FriendInfosFetchDidComplete(System.Object inObject)
        {
            ServerCommunicationDidComplete(inObject);
            
            mIsFetchingFriendInfos = false;
            GetRequestOrGiftFromFriend();
        }
        
        /// <summary>
        /// On failure no gift fetch is chained. A later call to GetFriendInfoFromServer or
        /// GetRequestOrGiftFromFriend has to start it.
        /// </summary>
        public void FriendInfosFetchDidFail(System.Object inObject)
        {
            ServerCommunicationDidFail(inObject);
            
            mIsFetchingFriendInfos = false;
        }
        
        /// <summary>
        /// Appends one FB friend per server entry. Each entry needs a "profile" dictionary. The
        /// name prefers name_e, which is URL-decoded and then Base64-decoded, over the plain name.
        /// Absent times keep the initial values of a new SCFriendInfo. A unique id already in the
        /// map throws in Dictionary.Add.
        /// </summary>
        public void GetFriendsList(List<object> infriendInfo)
        {
            if (infriendInfo != null)
            {
                for (int i = 0; i < infriendInfo.Count; i++)
                {
                    Dictionary<string, object> friendData = infriendInfo[i] as Dictionary<string, object>;
                    Dictionary<string, object> friendProfile = friendData["profile"] as Dictionary<string, object>;

                    SCFriendInfo scFriendInfo = new SCFriendInfo();
                    if(friendProfile.ContainsKey("unique_id")) {
                        scFriendInfo.mFriendUniqueID = friendProfile["unique_id"] as string;
                    }
                    string strName = string.Empty;
                    if(friendProfile.ContainsKey("name_e")) {
                        strName = friendProfile["name_e"] as string;
                    }
                    // An empty name_e falls back to the plain name from the profile.
                    if (strName.Length > 0)
                    {
                        scFriendInfo.mFriendName =  SCUtilities.Base64Decode(SCUtilities.GetURLDecode(strName));
                    }
                    else if (friendProfile.ContainsKey("name"))
                    {
                        scFriendInfo.mFriendName = friendProfile["name"] as string;
                    }
                    if(friendProfile.ContainsKey("image_link")) {
                        scFriendInfo.mFriendImage = friendProfile["image_link"] as string;
                    }
                    if(friendData.ContainsKey("fb_id")) {
                        scFriendInfo.mFriendFBID = friendData["fb_id"] as string;
                    }
                    if(friendData.ContainsKey("gc_id")) {
                        scFriendInfo.mFriendGCID = friendData["gc_id"] as string;
                    }
                    if(friendData.ContainsKey("level")) {
                        scFriendInfo.mLevelNumber = Convert.ToInt32(friendData["level"]);
                    }
                    if(friendData.ContainsKey("star")) {
                        scFriendInfo.mStarNumber = Convert.ToInt32(friendData["star"]);
                    }
                    if(friendData.ContainsKey("f_g_t")) {
                        scFriendInfo.mFriendGiftTime = Convert.ToDouble(friendData["f_g_t"]);
                    }
                     if(friendData.ContainsKey("f_ad_t")) {
                        scFriendInfo.mFriendAddedTime = Convert.ToDouble(friendData["f_ad_t"]);
                    }
                     if(friendData.ContainsKey("f_at_t")) {
                        scFriendInfo.mFriendRecentActiveTime = Convert.ToDouble(friendData["f_at_t"]);
                    }
                    
                    // Every entry from this list is flagged FB, whether or not it carried an
                    // fb_id.
                    scFriendInfo.mIsFBFriend = true;
                    scFriendInfo.mIsGCFriend = false;
                    
                    mFriendInfo.Add(scFriendInfo);
                    mFriendInfoIDMap.Add(scFriendInfo.mFriendUniqueID, scFriendInfo);
                }
            }            
        }
        
        /// <summary>
        /// Appends followers flagged as neither FB nor GC. They are counted in
        /// SCUserDetailsManager's random friend temp count, which is reset to 0 first. Unlike the
        /// other loaders, unique_id is required, since the indexer throws when it is missing. An id
        /// already in the map is not re-added to the map, but the follower still goes into
        /// mFriendInfo and the count. Example: an FB friend and a follower both with id u1 leave
        /// two mFriendInfo entries, with the map pointing at the FB one.
        /// </summary>
        public void GetFollowersList(List<object> inFollowersInfo) 
        {
            if (inFollowersInfo != null)
            {
                SCUserDetailsManager.Instance.SetRandomFrdTempCount(0);
                for (int i = 0; i < inFollowersInfo.Count; i++)
                {
                    Dictionary<string, object> friendInfo = inFollowersInfo[i] as Dictionary<string, object>;
                    Dictionary<string, object> friendProfile = friendInfo["profile"] as Dictionary<string, object>;

                    SCFriendInfo scFriendInfo = new SCFriendInfo();
                    scFriendInfo.mFriendUniqueID = friendProfile["unique_id"].ToString();
                    string strName = string.Empty;
                    if(friendProfile.ContainsKey("name_e")) {
                        strName = friendProfile["name_e"] as string;
                    }
                    // IsNullOrEmpty here also covers a name_e value that is not a string.
                    if (!string.IsNullOrEmpty(strName))
                    {
                        scFriendInfo.mFriendName = SCUtilities.Base64Decode(SCUtilities.GetURLDecode(strName));
                    }
                    else if (friendProfile.ContainsKey("name"))
                    {
                        scFriendInfo.mFriendName = friendProfile["name"] as string;
                    }

                    if (friendProfile.ContainsKey("image_link"))
                    {
                        scFriendInfo.mFriendImage = friendProfile["image_link"] as string;
                    }

                    if (friendInfo.ContainsKey("fb_id")) 
                    {
                        scFriendInfo.mFriendFBID = friendInfo["fb_id"] as string;
                    }
                    if (friendInfo.ContainsKey("gc_id")) 
                    {
                        scFriendInfo.mFriendGCID = friendInfo["gc_id"] as string;
                    }

                    if (friendInfo.ContainsKey("level"))
                    {
                        scFriendInfo.mLevelNumber = Convert.ToInt32(friendInfo["level"]);
                    }

                    if (friendInfo.ContainsKey("star"))
                    {
                        scFriendInfo.mStarNumber = Convert.ToInt32(friendInfo["star"]);
                    }

                    if (friendInfo.ContainsKey("f_g_t"))
                    {
                        scFriendInfo.mFriendGiftTime = Convert.ToDouble(friendInfo["f_g_t"]);
                    }

                    if (friendInfo.ContainsKey("f_ad_t"))
                    {
                        scFriendInfo.mFriendAddedTime = Convert.ToDouble(friendInfo["f_ad_t"]);
                    }

                    if (friendInfo.ContainsKey("f_at_t"))
                    {
                        scFriendInfo.mFriendRecentActiveTime = Convert.ToDouble(friendInfo["f_at_t"]);
                    }
                    
                    scFriendInfo.mIsFBFriend = false;
                    scFriendInfo.mIsGCFriend = false;
                    
                    mFriendInfo.Add(scFriendInfo);
                    if (!mFriendInfoIDMap.ContainsKey(scFriendInfo.mFriendUniqueID))
                    {
                        mFriendInfoIDMap.Add(scFriendInfo.mFriendUniqueID, scFriendInfo);
                    }
                    SCUserDetailsManager.Instance.IncreaseRandomFrdTempCount();
                }
            }
        }
        
        /// <summary>
        /// Appends GC friends. Unlike GetFriendsList, gc_id is read from the profile rather than
        /// the outer entry. The name parsed from name_e or name is finally replaced by the Game
        /// Center display name for that id; UpdateGCFriendsList later refreshes it when a non-empty
        /// name is available.
        /// </summary>
        public void GetGCFriendsList(List<object> inGCFriendsInfo) 
        {
            if (inGCFriendsInfo != null)
            {
                for (int i = 0; i < inGCFriendsInfo.Count; i++)
                {
                    Dictionary<string, object> friendData = inGCFriendsInfo[i] as Dictionary<string, object>;
                    Dictionary<string, object> friendProfile = friendData["profile"] as Dictionary<string, object>;

                    SCFriendInfo scFriendInfo = new SCFriendInfo();
                    if(friendProfile.ContainsKey("unique_id")) {
                        scFriendInfo.mFriendUniqueID = friendProfile["unique_id"] as string;
                    }
                    string strName = string.Empty;
                    if(friendProfile.ContainsKey("name_e")) {
                        strName = friendProfile["name_e"] as string;
                    }
                    if (strName.Length > 0)
                    {
                        scFriendInfo.mFriendName =  SCUtilities.Base64Decode(SCUtilities.GetURLDecode(strName));
                    }
                    else if (friendProfile.ContainsKey("name"))
                    {
                        scFriendInfo.mFriendName = friendProfile["name"] as string;
                    }
                    if(friendProfile.ContainsKey("image_link")) {
                        scFriendInfo.mFriendImage = friendProfile["image_link"] as string;
                    }
                    if(friendProfile.ContainsKey("gc_id")) {
                        scFriendInfo.mFriendGCID = friendProfile["gc_id"] as string;
                    }
                    
                    if(friendData.ContainsKey("fb_id")) {
                        scFriendInfo.mFriendFBID = friendData["fb_id"] as string;
                    }

                    if(friendData.ContainsKey("level")) {
                        scFriendInfo.mLevelNumber = Convert.ToInt32(friendData["level"]);
                    }
                    if(friendData.ContainsKey("star")) {
                        scFriendInfo.mStarNumber = Convert.ToInt32(friendData["star"]);
                    }
                    if(friendData.ContainsKey("f_g_t")) {
                        scFriendInfo.mFriendGiftTime = Convert.ToDouble(friendData["f_g_t"]);
                    }
                    if(friendData.ContainsKey("f_ad_t")) {
                        scFriendInfo.mFriendAddedTime = Convert.ToDouble(friendData["f_ad_t"]);
                    }
                    if(friendData.ContainsKey("f_at_t")) {
                        scFriendInfo.mFriendRecentActiveTime = Convert.ToDouble(friendData["f_at_t"]);
                    }
                    
                    scFriendInfo.mIsFBFriend = false;
                    scFriendInfo.mIsGCFriend = true;

                    // Overwrites any server name unconditionally, whatever Game Center returns.
                    scFriendInfo.mFriendName = SCGameCenterManager.Instance.GetPlayerDisplayNameFromID(scFriendInfo.mFriendGCID);
                    
                    mFriendInfo.Add(scFriendInfo);
                    mFriendInfoIDMap.Add(scFriendInfo.mFriendUniqueID, scFriendInfo);
                }
            }            
        }
        
        /// <summary>
        /// Rebuilds the twelve id groups from mFriendInfo. Each non-bot friend lands in exactly one
        /// group, and the first test that passes wins, in this order: recent gift, recently added,
        /// FB by activity, GC by activity, others by activity, then all other. Activity tests apply
        /// only when the active time is positive. Example: an FB friend who sent a gift an hour
        /// ago, with a one-day gift range, goes to recent gift senders even if also active.
        /// </summary>
        private void GroupAndSortFriendList() 
        {
            mRecentGiftSendersList.Clear();
            mRecentlyAddedFriendsList.Clear();
            mActiveFBFriendsList.Clear();
            mActiveGCFriendsList.Clear();
            mActiveFollowersList.Clear();
            mChurningFBFriends.Clear();
            mChurningGCFriends.Clear();
            mChurningFollowers.Clear();
            mChurnedFBFriends.Clear();
            mChurnedGCFriends.Clear();
            mChurnedFollwers.Clear();
            mAllOtherFriends.Clear();
            if (mFriendInfo != null && mFriendInfo.Count > 0) 
            {
                for (int i = 0; i < mFriendInfo.Count; i++) 
                {                  
                    SCFriendInfo aFriendInfo = mFriendInfo[i];
                    if (SCBotConfigManager.Instance().CheckIsBotId(aFriendInfo.mFriendUniqueID)) {
                        continue;
                    }
                    
                    // The recent gift and recently added tests come before any friend-type test,
                    // so any kind of friend can land in these two groups.
                    if (aFriendInfo.mFriendGiftTime > 0 && 
                        GetTimeDiffToCurrentTime(aFriendInfo.mFriendGiftTime) < SCGameVariablesConfigManager.Instance().GetFriendGiftTimeRangeInSeconds()) {
                        mRecentGiftSendersList.Add(aFriendInfo.mFriendUniqueID);
                    }
                    else if (aFriendInfo.mFriendAddedTime > 0 &&
                             GetTimeDiffToCurrentTime(aFriendInfo.mFriendAddedTime) < SCGameVariablesConfigManager.Instance().GetFriendAddedTimeRangeInSeconds()) {
                        mRecentlyAddedFriendsList.Add(aFriendInfo.mFriendUniqueID);
                    }
                    else if (aFriendInfo.mIsFBFriend &&
                             aFriendInfo.mFriendRecentActiveTime > 0 && 
                             GetTimeDiffToCurrentTime(aFriendInfo.mFriendRecentActiveTime) < SCGameVariablesConfigManager.Instance().GetActiveFBFriendTimeRangeInSeconds()) {
                        // For an FB friend with a positive active time, the three FB tests cover
                        // every age: below the active range is active, below the churning range is
                        // churning, and anything older is churned. The churning group can only
                        // fill if its range exceeds the active one.
                        mActiveFBFriendsList.Add(aFriendInfo.mFriendUniqueID);
                    }
                    else if (aFriendInfo.mIsFBFriend &&
                             aFriendInfo.mFriendRecentActiveTime > 0 && 
                             GetTimeDiffToCurrentTime(aFriendInfo.mFriendRecentActiveTime) < SCGameVariablesConfigManager.Instance().GetChurningFBFriendTimeRangeInSeconds()) {
                        mChurningFBFriends.Add(aFriendInfo.mFriendUniqueID);
                    }
                    else if (aFriendInfo.mIsFBFriend &&
                             aFriendInfo.mFriendRecentActiveTime > 0 && 
                             GetTimeDiffToCurrentTime(aFriendInfo.mFriendRecentActiveTime) >= SCGameVariablesConfigManager.Instance().GetChurningFBFriendTimeRangeInSeconds()) {
                        mChurnedFBFriends.Add(aFriendInfo.mFriendUniqueID);
                    }
                    else if (aFriendInfo.mIsGCFriend &&
                             aFriendInfo.mFriendRecentActiveTime > 0 && 
                             GetTimeDiffToCurrentTime(aFriendInfo.mFriendRecentActiveTime) < SCGameVariablesConfigManager.Instance().GetActiveGCFriendTimeRangeInSeconds()) {
                        // Same three-way split for GC friends, using the GC ranges.
                        mActiveGCFriendsList.Add(aFriendInfo.mFriendUniqueID);
                    }
                    else if (aFriendInfo.mIsGCFriend &&
                             aFriendInfo.mFriendRecentActiveTime > 0 && 
                             GetTimeDiffToCurrentTime(aFriendInfo.mFriendRecentActiveTime) < SCGameVariablesConfigManager.Instance().GetChurningGCFriendTimeRangeInSeconds()) {
                        mChurningGCFriends.Add(aFriendInfo.mFriendUniqueID);
                    }
                    else if (aFriendInfo.mIsGCFriend &&
                             aFriendInfo.mFriendRecentActiveTime > 0 && 
                             GetTimeDiffToCurrentTime(aFriendInfo.mFriendRecentActiveTime) >= SCGameVariablesConfigManager.Instance().GetChurningGCFriendTimeRangeInSeconds()) {
                        mChurnedGCFriends.Add(aFriendInfo.mFriendUniqueID);
                    }
                    else if (aFriendInfo.mFriendRecentActiveTime > 0 && 
                             GetTimeDiffToCurrentTime(aFriendInfo.mFriendRecentActiveTime) < SCGameVariablesConfigManager.Instance().GetActiveFollowerTimeRangeInSeconds()) {
                        // Remaining friends with a positive active time, followers and entries
                        // with neither flag, are split by the follower ranges. A zero active time
                        // falls through to all other friends.
                        mActiveFollowersList.Add(aFriendInfo.mFriendUniqueID);
                    }
                    else if (aFriendInfo.mFriendRecentActiveTime > 0 && 
                             GetTimeDiffToCurrentTime(aFriendInfo.mFriendRecentActiveTime) < SCGameVariablesConfigManager.Instance().GetChurningFollowerTimeRangeInSeconds()) {
                        mChurningFollowers.Add(aFriendInfo.mFriendUniqueID);
                    }
                    else if (aFriendInfo.mFriendRecentActiveTime > 0 && 
                             GetTimeDiffToCurrentTime(aFriendInfo.mFriendRecentActiveTime) >= SCGameVariablesConfigManager.Instance().GetChurningFollowerTimeRangeInSeconds()) {
                        mChurnedFollwers.Add(aFriendInfo.mFriendUniqueID);
                    }
                    else {
                        mAllOtherFriends.Add(aFriendInfo.mFriendUniqueID);
                    }
                }
                
                // Sorted groups run newest first by the time that placed them there. The churned
                // and all-other groups keep mFriendInfo order.
                mRecentGiftSendersList.Sort(SortByFriendGiftTime);
                mRecentlyAddedFriendsList.Sort(SortByFriendAddedTime);
                mActiveFBFriendsList.Sort(SortByActiveTime);
                mActiveGCFriendsList.Sort(SortByActiveTime);
                mActiveFollowersList.Sort(SortByActiveTime);
                mChurningFBFriends.Sort(SortByActiveTime);
                mChurningGCFriends.Sort(SortByActiveTime);
                mChurningFollowers.Sort(SortByActiveTime);
                
            }
        }

        /// <summary>
        /// Positive for past times. A future time gives a negative difference, which passes every
        /// below-range test.
        /// </summary>
        private double GetTimeDiffToCurrentTime(double inTime) {
            double aCurrentTime = SCGameTimeManager.Instance().GetCurrentTime();
            double aTimeDiff = aCurrentTime - inTime;
            return aTimeDiff;
        }
        
        /// <summary>
        /// Comparing info2 to info1 sorts newest first. Example: gift times 100 and 200 put 200
        /// before 100. Both ids must be in mFriendInfoIDMap, because the indexer throws otherwise.
        /// </summary>
        private int SortByFriendGiftTime(string inId1, string inId2) 
        {
            SCFriendInfo info1 = mFriendInfoIDMap[inId1];
            SCFriendInfo info2 = mFriendInfoIDMap[inId2];

            return info2.mFriendGiftTime.CompareTo(info1.mFriendGiftTime);
        }
        
        /// <summary>
        /// Sorts newest first by added time, the same way SortByFriendGiftTime does.
        /// </summary>
        private int SortByFriendAddedTime(string inId1, string inId2) 
        {
            SCFriendInfo info1 = mFriendInfoIDMap[inId1];
            SCFriendInfo info2 = mFriendInfoIDMap[inId2];
                        
            return info2.mFriendAddedTime.CompareTo(info1.mFriendAddedTime);
        }

        /// <summary>
        /// Sorts newest first by recent active time. It is used for both the active and the
        /// churning groups.
        /// </summary>
        private int SortByActiveTime(string inId1, string inId2) 
        {
            SCFriendInfo info1 = mFriendInfoIDMap[inId1];
            SCFriendInfo info2 = mFriendInfoIDMap[inId2];
                        
            return info2.mFriendRecentActiveTime.CompareTo(info1.mFriendRecentActiveTime);
        }

        /// <summary>
        /// Refreshes GC friends' names from Game Center, keeping the stored name when the display
        /// name comes back null or empty.
        /// </summary>
        public void UpdateGCFriendsList()
        {
            if (mFriendInfo != null && mFriendInfo.Count > 0)
            {
                for (int i = 0; i < mFriendInfo.Count; i++)
                {
                    if (mFriendInfo[i].mIsGCFriend)
                    {
                        string aDisplayName = SCGameCenterManager.Instance.GetPlayerDisplayNameFromID(mFriendInfo[i].mFriendGCID);
                        if (!string.IsNullOrEmpty(aDisplayName))
                        {
                            mFriendInfo[i].mFriendName = aDisplayName;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the tutorial request first, then one SCRequestCountInfo for each server entry that
        /// passes validation, and finally decides the new help request icon. An entry is valid when
        /// its total count is positive. If every request in it is catering, at least one listed
        /// recipe must also be unlocked at or below the user's level. A repeated unique id,
        /// including the tutorial's key, throws in Dictionary.Add.
        /// </summary>
        public void GetFriendHelpReqList(List<object> inReqInfo)
        {
            AddMattHelpRequest();

            if (inReqInfo != null)
            {
                SCGameEntityManager aGameEntityManager = SCGameEntityManager.Instance;
                int aLevel = (int)SCUserDetailsManager.Instance.GetCurrentUserLevelNumber();

                for (int i = 0; i < inReqInfo.Count; i++)
                {
                    Dictionary<string, object> reqData = inReqInfo[i] as Dictionary<string, object>;
                    string aUniqueId = string.Empty;
                    SCRequestCountInfo countInfo = new SCRequestCountInfo();

                    if (reqData.ContainsKey("unique_id"))
                    {
                        aUniqueId = reqData["unique_id"] as string;
                    }
                    if (reqData.ContainsKey("count"))
                    {
                        countInfo.mTotalCount = Convert.ToInt32(reqData["count"]);
                    }
                    if (reqData.ContainsKey("rt_none"))
                    {
                        countInfo.mNoneCount = Convert.ToInt32(reqData["rt_none"]);
                    }
                    if (reqData.ContainsKey("rt_water"))
                    {
                        countInfo.mWaterCount = Convert.ToInt32(reqData["rt_water"]);
                    }
                    if (reqData.ContainsKey("rt_cook"))
                    {
                        countInfo.mCookCount = Convert.ToInt32(reqData["rt_cook"]);
                    }
                    if (reqData.ContainsKey("rt_cate"))
                    {
                        countInfo.mCaterCount = Convert.ToInt32(reqData["rt_cate"]);
                    }

                    // Cleared before filling, so the recipe ids come only from this entry's
                    // rt_rec_ids.
                    countInfo.mCaterRecipeIds.Clear();
                    if (reqData.ContainsKey("rt_rec_ids"))
                    {
                        List<object> aDishIdList = reqData["rt_rec_ids"] as List<object>;
                        for (int j = 0; j < aDishIdList.Count; j++)
                        {
                            int dishId = Convert.ToInt32(aDishIdList[j]);
                            countInfo.mCaterRecipeIds.Add(dishId);
                        }
                    }

                    bool isHelpReqValid = countInfo.mTotalCount > 0;

                    int aDishUnlockLevelCount = 0;
                    for (int j = 0; j < countInfo.mCaterRecipeIds.Count; j++)
                    {
                        // Recipe ids are cast to uint for the lookup. Ids with no game entity are
                        // not counted as unlocked.
                        SCGameEntity aGameEntity = aGameEntityManager.GetGameEntity((uint)countInfo.mCaterRecipeIds[j]);
                        if (aGameEntity != null)
                        {
                            int aUnlockLevel = aGameEntity.GetUnlockLevel();
                            if (aUnlockLevel <= aLevel)
                            {
                                aDishUnlockLevelCount = aDishUnlockLevelCount + 1;
                            }
                        }
                    }
                    // Example: total 2, cater 2, recipes unlocking at levels 10 and 20. At level
                    // 15 one recipe is unlocked and the request stays; at level 5 none is and it
                    // is dropped. A request with any non-catering part skips this test.
                    if (isHelpReqValid && countInfo.mCaterCount > 0 && countInfo.mCaterCount == countInfo.mTotalCount)
                    {
                        isHelpReqValid = aDishUnlockLevelCount > 0;
                    }
                    
                    if (isHelpReqValid)
                    {
                        mFriendHelpReqs.Add(aUniqueId, countInfo);
                    }
                    else
                    {
                        countInfo = null;
                    }
                }
            }

            bool aShouldShowNewHelpRequestIcon = false;
            int numRequests = mFriendHelpReqs.Count;
            int aLastSeenHelpRequestCount = SCUserDetailsManager.Instance.GetRegisHelpRequestReceivedCount();

            // The icon shows when it is already flagged, or when a positive request count differs
            // from the last seen count; the stored count is then reset to 0. Example: last seen 3,
            // now 3 and no flag gives no icon, while now 4 gives the icon. The tutorial request is
            // included in the count.
            if (SCUserDetailsManager.Instance.GetShouldShowNewHelpRequestIcon() || (numRequests > 0 && numRequests != aLastSeenHelpRequestCount))
            {
                aShouldShowNewHelpRequestIcon = true;
                SCUserDetailsManager.Instance.SetRegisHelpRequestReceivedCount(0);
            }
            else
            {
                aShouldShowNewHelpRequestIcon = false;
            }

            // The flag is stored and the icon refreshed only on the player's own scene with an
            // interface present. Otherwise the decision is dropped, although the count reset above
            // has already happened.
            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf && SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null)
            {
                SCUserDetailsManager.Instance.SetShouldShowNewHelpRequestIcon(aShouldShowNewHelpRequestIcon);
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().UpdateNewsLetterNotifIcon();
            }
        }
        
        /// <summary>
        /// Records one help given: type 1 water, 2 cook, 3 catering, each posting one step to its
        /// three achievement tiers. Any other type only lowers the total. Once the total reaches 0
        /// or below the request is removed, and GetFriendHelpReqInfo and GetRequestReceivedCount
        /// stop including it. Unknown ids are ignored.
        /// </summary>
        public void AddHelpedCount(string inUniqueId, int inType) 
        {
            if (mFriendHelpReqs.ContainsKey(inUniqueId)) 
            {
                SCRequestCountInfo countInfo = mFriendHelpReqs[inUniqueId];
                countInfo.mTotalCount--;
                switch(inType) {
                case 1:
                    countInfo.mWaterCount--;

                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCHappyHelper_I, 1, true);
                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCHappyHelper_II, 1, true);
                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCHappyHelper_III, 1, true);
                    break;
                case 2:
                    countInfo.mCookCount--;

                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCLendASpatula_I, 1, true);
                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCLendASpatula_II, 1, true);
                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCLendASpatula_III, 1, true);
                    break;
                case 3:
                    countInfo.mCaterCount--;

                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCCaterUp_I, 1, true);
                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCCaterUp_II, 1, true);
                    SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCCaterUp_III, 1, true);
                    break;
                }

                if(mFriendHelpReqs[inUniqueId].mTotalCount <= 0) {
                    mFriendHelpReqs.Remove(inUniqueId);
                }
            }
        }

        /// <summary>
        /// Adds the tutorial help request under the fixed key "bot1": one cook request with a
        /// single recipe id. Reaching exactly the tutorial level turns the show flag on. The
        /// request is then added at that level or above while the flag is set, the request is not
        /// completed and no "bot1" entry exists. The ContainsKey test means repeated calls add it
        /// only once.
        /// </summary>
        public void AddMattHelpRequest() 
        {
            int aUserLevel = (int)SCUserDetailsManager.Instance.GetCurrentUserLevelNumber();
            int aTutorialLevel = SCGameVariablesConfigManager.Instance().GetHelpReqTutLvl();
            if(aUserLevel == aTutorialLevel) {
                SCUserDetailsManager.Instance.SetShouldShowMattHelpReq(true);
            }
            if (aUserLevel >= aTutorialLevel && 
                 SCUserDetailsManager.Instance.ShouldShowMattHelpReq() &&
                !SCUserDetailsManager.Instance.HasCompletedMattHelpReq() && 
                !mFriendHelpReqs.ContainsKey("bot1"))
            {
                SCRequestCountInfo countInfo = new SCRequestCountInfo();
                countInfo.mCookCount = 1;
                countInfo.mTotalCount = 1;
                countInfo.mNoneCount = 0;
                countInfo.mWaterCount = 0;
                countInfo.mCaterCount = 0;
                countInfo.mCaterRecipeIds = new List<int>();
                countInfo.mCaterRecipeIds.Add(7001);
                mFriendHelpReqs.Add("bot1", countInfo);
            }
        }
        
        /// <summary>
        /// Merges a server gift and request list into mFriendRequestAndGiftInfo after refreshing
        /// bot gifts. Each server entry gets the current time as start time, and entries in state 2
        /// or 4 are inserted at index 0. The list therefore ends newest first with server order
        /// reversed: items A then B give B, A, then older entries. Gift ids get a random gift as in
        /// LoadFriendGiftInfo. The sender's mFriendGiftTime is set to now, which puts them in
        /// recent gift senders at the next grouping.
        /// </summary>
        public void GetFriendsRequestAndGiftList(List<object> infriendInfo)
        {
            // Get Data of Bot
            GetBotRequestAndGiftList();
            
            double aCurrentTime = SCGameTimeManager.Instance().GetCurrentTime();
            
            // Get Data of Friends
            if (infriendInfo != null)
            {
                for (int i = 0; i < infriendInfo.Count; i++)
                {
                    Dictionary<string, object> aInfo = infriendInfo[i] as Dictionary<string, object>;
                    SCFriendRequestAndGiftInfo aFriendRequestAndGiftInfo = new SCFriendRequestAndGiftInfo();
                    if (aInfo.ContainsKey("usr_gft_id"))
                    {
                        aFriendRequestAndGiftInfo.mUserGiftID = aInfo["usr_gft_id"] as string;
                    }
                    else
                    {
                        aFriendRequestAndGiftInfo.mUserGiftID = string.Empty;
                    }
                    if (aInfo.ContainsKey("from"))
                    {
                        aFriendRequestAndGiftInfo.mFriendFromID = aInfo["from"] as string;
                    }
                    if (aInfo.ContainsKey("unique_id"))
                    {
                        aFriendRequestAndGiftInfo.mFriendUniqueID = aInfo["unique_id"] as string;
                    }
                    if (aInfo.ContainsKey("fb_id"))
                    {
                        aFriendRequestAndGiftInfo.mFriendFBID = aInfo["fb_id"] as string;
                    }
                    if (aInfo.ContainsKey("item_state"))
                    {
                        aFriendRequestAndGiftInfo.mPostState = Convert.ToInt32(aInfo["item_state"]);
                    }
                    if (aInfo.ContainsKey("type"))
                    {
                        aFriendRequestAndGiftInfo.mPostType = Convert.ToInt32(aInfo["type"]);
                    }
                    if (aInfo.ContainsKey("count"))
                    {
                        aFriendRequestAndGiftInfo.mCount = Convert.ToInt32(aInfo["count"]);
                    }
                    if (aInfo.ContainsKey("level"))
                    {
                        aFriendRequestAndGiftInfo.mLevel = Convert.ToInt32(aInfo["level"]); 
                    }
                    if (aInfo.ContainsKey("star"))
                    {
                        aFriendRequestAndGiftInfo.mStar = Convert.ToInt32(aInfo["star"]);
                    }
                    string strName = string.Empty;
                    if(aInfo.ContainsKey("name_e")) {
                        strName = aInfo["name_e"] as string;
                    }
                    // A name_e that fails to decode is kept raw. Without name_e the plain name is
                    // used, and its key must be present.
                    if (strName.Length > 0)
                    {
                        try {
                            aFriendRequestAndGiftInfo.mName  = SCUtilities.Base64Decode(SCUtilities.GetURLDecode(strName));
                        }catch(Exception) {
                            aFriendRequestAndGiftInfo.mName = strName;
                        }                            
                    }
                    else
                    {
                        aFriendRequestAndGiftInfo.mName = aInfo["name"] as string;
                    }
                    aFriendRequestAndGiftInfo.mStartTime = aCurrentTime;
                    if (aFriendRequestAndGiftInfo.mPostState == 2 || aFriendRequestAndGiftInfo.mPostState == 4)
                    {
                        mFriendRequestAndGiftInfo.Insert(0, aFriendRequestAndGiftInfo);
                    }

                    if (aFriendRequestAndGiftInfo.mUserGiftID.Length > 0)
                    {
                        // Add Gift Details
                        string aFriendUniqueId = (!string.IsNullOrEmpty(aFriendRequestAndGiftInfo.mFriendFBID) && aFriendRequestAndGiftInfo.mFriendFromID == aFriendRequestAndGiftInfo.mFriendFBID) ? 
                            aFriendRequestAndGiftInfo.mFriendUniqueID : aFriendRequestAndGiftInfo.mFriendFromID;
                        SCFriendInfo aFriendInfo = GetFriendInfoWithUniqueId(aFriendUniqueId);
                        if (aFriendInfo != null)
                        {
                            aFriendInfo.mFriendGiftTime = aCurrentTime;      
                        }

                        SCRandomGiftInfo aRandomGiftInfo = SCUserDetailsManager.Instance.GetSocialRandomGiftInfo(aFriendRequestAndGiftInfo.mUserGiftID);
                        if (aRandomGiftInfo == null)
                        {
                            // Create Random Gift Info
                            aRandomGiftInfo = SCFriendGiftManager.Instance.GetRandomGiftInfo();
                            aRandomGiftInfo.SetID(aFriendRequestAndGiftInfo.mUserGiftID);

                            if (aFriendRequestAndGiftInfo.mPostType == 2 || aFriendRequestAndGiftInfo.mPostType == 4)
                            {  
                                // Chef credit
                                aRandomGiftInfo.SetItemID(0);
                                aRandomGiftInfo.SetType(3);
                                aRandomGiftInfo.SetAmount(SCGameVariablesConfigManager.Instance().GetChefCircleHelperGiftCreditCount((int)SCUserDetailsManager.Instance.GetCurrentLevelNumber()));
                            }
                            else if ((aFriendInfo != null) && aFriendInfo.mIsFBFriend && CanCreditChefHatForFBFriend())
                            {
                                // Chef Hat
                                aRandomGiftInfo.SetItemID(0);
                                aRandomGiftInfo.SetType(6);
                                aRandomGiftInfo.SetAmount(1);
                                SCUserDetailsManager.Instance.SetFBFriendChefHatCreditTime(SCGameTimeManager.Instance().GetCurrentTime()); 
                            }
                            else if (aFriendInfo != null)
                            {
                                // Credit cash
                                if ((aFriendInfo.mIsFBFriend && CanCreditCashForFBFriend()) || 
                                    (aFriendInfo.mIsGCFriend && SCGameVariablesConfigManager.Instance().GetGCFriendsGiftType() == 1))
                                {
                                    aRandomGiftInfo.SetItemID(0);
                                    aRandomGiftInfo.SetType(1);
                                    aRandomGiftInfo.SetAmount(SCGameVariablesConfigManager.Instance().GetChefCircleGiftAmount());
                                }
                            }
                            SCUserDetailsManager.Instance.AddSocialRandomGiftInfo(aRandomGiftInfo);
                        }
                    }
                }
                
                // Any non-empty server list sets the new gift icon flag, even if none of its
                // entries had state 2 or 4.
                if (infriendInfo.Count > 0)
                {
                    // Mark person has new gift for notification icon
                    SCUserDetailsManager.Instance.SetShouldShowNewGiftIcon(true);
                }

                //Check if the random gift is in use, this has to be in sync with the giftlist returned by the server
                Dictionary<string, SCRandomGiftInfo> aCurGiftSettings = SCUserDetailsManager.Instance.GetSocialRandomGiftInfos();
                // Ids are collected first and removed afterwards, because removing from a
                // dictionary during enumeration throws. A stored random gift survives only if some
                // kept entry carries its id.
                List<string> aToDelete = new List<string>();

                foreach (KeyValuePair<string, SCRandomGiftInfo> pair in aCurGiftSettings)
                {
                    bool gift_found = false;

                    for (int i = 0; i < mFriendRequestAndGiftInfo.Count; i++)
                    {
                        if (mFriendRequestAndGiftInfo[i].mUserGiftID == pair.Key)
                        {
                            gift_found = true;
                            break;
                        }
                    }

                    if (!gift_found)
                    {
                        aToDelete.Add(pair.Key);
                    }
                }

                for (int i = 0; i < aToDelete.Count; i++)
                {
                    SCUserDetailsManager.Instance.RemoveSocialRandomGiftInfo(aToDelete[i]);
                }
            }
            
            // Refreshes the gift indicator for the current scene, own restaurant or a friend's.
            // This runs even when the server list was null.
            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf && SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null)
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().UpdateNewsLetterNotifIcon();
            else if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneFriend)
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().UpdateNeighbourRestaurantGiftIcon();
        }
        
        /// <summary>
        /// Syncs bot gifts into mFriendRequestAndGiftInfo. While tutorial step 91 is not completed
        /// in a loaded game, the bot list comes from ForceGiftSentByBot; otherwise it comes from
        /// GetGiftSentByBot. For each listed bot, one existing entry is removed. If none remains, a
        /// fresh entry is inserted at index 0 with the current time, state 4 if the bot's gift was
        /// accepted and 2 otherwise. Bot entries have an empty gift id, so no random gift is
        /// created.
        /// </summary>
        public void GetBotRequestAndGiftList()
        {
            double aCurrentTime = SCGameTimeManager.Instance().GetCurrentTime();
            List<string> aBotIdList = new List<string>();

            if ((SCUserInterfaceManager.Instance().GetGameScene() != null) && SCUserInterfaceManager.Instance().GetGameScene().IsGameLoadingCompleted() && !SCTutorialManager.Instance().IsTutorialStepCompleted(91))
            {
                aBotIdList = SCBotInfoManager.Instance.ForceGiftSentByBot();
            }
            else
            {
                aBotIdList = SCBotInfoManager.Instance.GetGiftSentByBot();
            }

            foreach (string aId in aBotIdList)
            {
                // Only the first matching entry is removed per id. The break stops the scan once
                // the list has changed.
                for (int i = 0; i < mFriendRequestAndGiftInfo.Count; i++)
                {
                    SCFriendRequestAndGiftInfo aFriendRequestAndGiftInfo = mFriendRequestAndGiftInfo[i];

                    if (aFriendRequestAndGiftInfo.mFriendUniqueID == aId)
                    {
                        mFriendRequestAndGiftInfo.Remove(aFriendRequestAndGiftInfo);
                        break;
                    }
                }
            }
            
            foreach (string aId in aBotIdList)
            {
                if (!CheckHasGiftFromBotWithId(aId))
                {
                    bool aSentStatus = SCBotInfoManager.Instance.GetIsGiftSentByBotAccepted(aId);
                
                    SCFriendRequestAndGiftInfo aFriendRequestAndGiftInfo = new SCFriendRequestAndGiftInfo();
                    aFriendRequestAndGiftInfo.mUserGiftID = string.Empty;
                    aFriendRequestAndGiftInfo.mFriendFromID = aId;
                    aFriendRequestAndGiftInfo.mFriendFBID = string.Empty;
                    aFriendRequestAndGiftInfo.mFriendUniqueID = aId;
                    aFriendRequestAndGiftInfo.mPostState = 2;
                    // Placeholder name, replaced below when the bot config knows this id.
                    aFriendRequestAndGiftInfo.mName = "Bot";
                    if (aSentStatus)
                    {
                        aFriendRequestAndGiftInfo.mPostState = 4;
                    }
                    aFriendRequestAndGiftInfo.mPostType = 1;
                    aFriendRequestAndGiftInfo.mCount = 1;
                    aFriendRequestAndGiftInfo.mStartTime = aCurrentTime;
                    SCBotInfo aBotInfo = SCBotConfigManager.Instance().GetBotInfoForId(aId);
                    if (aBotInfo != null)
                    {
                        aFriendRequestAndGiftInfo.mName = aBotInfo.mName;
                        aFriendRequestAndGiftInfo.mLevel = aBotInfo.mLevelNumber;
                        aFriendRequestAndGiftInfo.mStar = aBotInfo.mStarNumber;
                    }

                    mFriendRequestAndGiftInfo.Insert(0, aFriendRequestAndGiftInfo);
                }
            }
        }
        
        public void SetDelegate(SCFacebookFriendInfoDelegate inDelegate)
        {
            mDelegate = inDelegate;
        }
        
        public void HandleFacebookLogout()
        {
        }
        
        /// <summary>
        /// Rolls UnityEngine.Random.Range(0, 100), an int from 0 to 99, and succeeds when the roll
        /// is at most the configured value. Example: a value of 30 passes for rolls 0 to 30, 31
        /// chances in 100. A value of 99 or more always passes, and a negative value never does.
        /// </summary>
        public bool CanCreditCashForFBFriend()
        {
            bool aStatus = false;
            int aPlayFrequency = SCGameVariablesConfigManager.Instance().GetFBCashGiftProbablity();
            int aRandomValue = UnityEngine.Random.Range(0, 100);
            
            if (aRandomValue <= aPlayFrequency)
            {
                aStatus = true;
            }
            
            return aStatus;
        }
        
        /// <summary>
        /// Allows a hat once the player reaches the configured level and more than the configured
        /// number of hours has passed since the last hat credit. Example: if GetHoursInSeconds
        /// turns 24 into 86400, a hat credited at time 1000 allows the next one only after 87400.
        /// The credit time is recorded by the gift loaders when a hat is given, not here.
        /// </summary>
        public bool CanCreditChefHatForFBFriend()
        {
            bool aStatus = false;
            int aChefHatLevel = SCGameVariablesConfigManager.Instance().GetChefHatsLevel();
            int aCurrentLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            
            if (aCurrentLevel >= aChefHatLevel)
            {
                double aCurrentTime = SCGameTimeManager.Instance().GetCurrentTime();
                double aFreqGiftTime = SCUserDetailsManager.Instance.GetFBFriendChefHatCreditTime();
                // Cast to int before the comparison, dropping any fraction of a second.
                int aHourDiffBetookCC = (int)SCGameTimeManager.Instance().GetHoursInSeconds(SCGameVariablesConfigManager.Instance().GetFBFrndChefHatFreq());
                
                if ((aCurrentTime - aFreqGiftTime) > aHourDiffBetookCC)
                {
                    aStatus = true;
                }
            }
            
            return aStatus;
        }
        
        /// <summary>
        /// Looks the id up as a unique id first and returns that friend's FB flag, with no FB-id
        /// scan even when the flag is false. Only an id missing from the map is compared against FB
        /// ids. Empty input gives false. Null is not equal to string.Empty, so it reaches
        /// ContainsKey, which throws.
        /// </summary>
        public bool CheckIsFriendForId(string inFriendId)
        {
            bool aStatus = false;
            bool aIsProcessed = false;

            if (inFriendId != string.Empty)
            {
                if (mFriendInfoIDMap.ContainsKey(inFriendId)) 
                {
                    aStatus = mFriendInfoIDMap[inFriendId].mIsFBFriend;
                    aIsProcessed = true;
                }
                
                if (!aIsProcessed)
                {
                    for (int i = 0; i < mFriendInfo.Count; i++)
                    {
                        SCFriendInfo aFriendInfo = mFriendInfo[i];
                        if (aFriendInfo.mFriendFBID == inFriendId)
                        {
                            aStatus = aFriendInfo.mIsFBFriend;
                            break;
                        }
                    }
                }
            }
            
            return aStatus;
        }
        
        /// <summary>
        /// True for a mapped FB friend, or for any entry whose FB id equals the input whatever its
        /// flags. A mapped follower whose FB id differs gives false. Null or empty input gives
        /// false.
        /// </summary>
        public bool CheckIsFollowerOrFriendForId(string inFriendId)
        {
            bool aStatus = false;
            
            if ((inFriendId != null) && inFriendId != string.Empty) 
            {
                if (mFriendInfoIDMap.ContainsKey(inFriendId)) 
                {
                    aStatus = mFriendInfoIDMap[inFriendId].mIsFBFriend;
                }
                
                if (!aStatus)
                {
                    for (int i = 0; i < mFriendInfo.Count; i++)
                    {
                        SCFriendInfo aFriendInfo = mFriendInfo[i];
                        if (aFriendInfo.mFriendFBID == inFriendId)
                        {
                            aStatus = true;
                            break;
                        }
                    }
                }
            }
            
            return aStatus;
        }
        
        /// <summary>
        /// Matches on mFriendFBID only and ignores mIsFBFriend, so a GC friend or follower carrying
        /// an FB id also counts.
        /// </summary>
        public bool CheckIsFBFriendForId(string inFriendId)
        {
            bool aStatus = false;
            
            if (inFriendId != string.Empty)
            {
                for (int i = 0; i < mFriendInfo.Count; i++)
                {
                    SCFriendInfo aFriendInfo = mFriendInfo[i];
                    if (aFriendInfo.mFriendFBID == inFriendId)
                    {
                        aStatus = true;
                        break;
                    }
                }
            }
            
            return aStatus;
        }
        
        /// <summary>
        /// Matches by unique id in any state. An accepted bot gift in state 4 still counts and
        /// prevents GetBotRequestAndGiftList from adding a new one.
        /// </summary>
        public bool CheckHasGiftFromBotWithId(string inBotId)
        {
            bool aStatus = false;
            
            foreach (SCFriendRequestAndGiftInfo aFriendRequestAndGiftInfo in mFriendRequestAndGiftInfo)
            {
                if (aFriendRequestAndGiftInfo.mFriendUniqueID == inBotId)
                {
                    aStatus = true;
                    break;
                }
            }
            
            return aStatus;
        }
        
        /// <summary>
        /// Counts state 2 entries only. Entries moved to state 4 by UpdateGiftInfoForInfoAndIndex
        /// no longer count.
        /// </summary>
        public int GetGiftReceivedCount()
        {
            int aCount = 0;
            
            foreach (SCFriendRequestAndGiftInfo aFriendRequestAndGiftInfo in mFriendRequestAndGiftInfo)
            {
                if (aFriendRequestAndGiftInfo.mPostState == 2)
                {
                    aCount = aCount + 1;
                }
            }
            
            return aCount; 
        }
        
        /// <summary>
        /// Every pending help request, the tutorial one included.
        /// </summary>
        public int GetRequestReceivedCount()
        {
            int aCount = 0;
            
            aCount = mFriendHelpReqs.Count;
            
            return aCount;
        }
        
        /// <summary>
        /// Bots are included in mFriendInfo. Example: 5 entries store 4, and an empty list stores 0
        /// through the clamp below.
        /// </summary>
        public void UpdateAllFriendCount()
        {
            int aCount = 0;
            
            // All Friends count excluding self
            aCount = mFriendInfo.Count - 1;
            if (aCount < 0)
            {
                aCount = 0;
            }
            
            SCUserDetailsManager.Instance.SetTotalFriendCount(aCount);
        }
        
        /// <summary>
        /// The stored FB friend count only ever rises: stored 10 with 8 now keeps 10. The goodies
        /// dialog uses the current count. It is shown on every call while the limit is not yet
        /// usable and both the level and FB count thresholds are met.
        /// </summary>
        public void UpdateFacebookFriendCount()
        {
            int aFacebookFriendCount = SCUserDetailsManager.Instance.GetFacebookFriendCount();
            int aFBFriendCount = GetFacebookFriendCount();
            
            if (aFBFriendCount > aFacebookFriendCount)
            {
                SCUserDetailsManager.Instance.SetFacebookFriendCount(aFBFriendCount);
            }
            
            //If fb friend count >= certain number, the goodies max limit can be increased
            if(!SCUserDetailsManager.Instance.CanUseFBFriendAddGodyMaxLimit())
            {
                int aFBMinFriendCount = SCGameVariablesConfigManager.Instance().GetFBFrdCntToIncGodyMaxLmt();
                int aMinLevelToIncreaseMaxGoody = (int)SCGameVariablesConfigManager.Instance().GetLastGoodiesMaxLimitLevel();
                int aCurLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();

                if(aCurLevel >= aMinLevelToIncreaseMaxGoody && aFBFriendCount >= aFBMinFriendCount)
                {
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowIncreasedMaxGoodiesDialog(2);
                }
            }
        }
        
        /// <summary>
        /// Counts entries flagged FB. Bots and followers are not counted.
        /// </summary>
        public int GetFacebookFriendCount()
        {
            int aCount = 0;
            
            for (int i = 0; i < mFriendInfo.Count; i++)
            {
                SCFriendInfo aFriendInfo = mFriendInfo[i];
                if (aFriendInfo.mIsFBFriend)
                {
                    aCount = aCount + 1;
                }
            }
            
            return aCount; 
        }
        
        /// <summary>
        /// Counts entries with neither flag, which includes followers and every bot added by
        /// GetFriendInfoForBots.
        /// </summary>
        public int GetRandomFriendCount()
        {
            int aCount = 0;
            
            for (int i = 0; i < mFriendInfo.Count; i++)
            {
                SCFriendInfo aFriendInfo = mFriendInfo[i];
				if (!aFriendInfo.mIsFBFriend && !aFriendInfo.mIsGCFriend) // Friend could either be FB friend, GC friend or random DB friend
                {
                    aCount = aCount + 1;
                }
            }
            
            return aCount; 
        }
        
        /// <summary>
        /// With a Facebook session open, returns the raw entry count. Otherwise it returns the
        /// stored total from UpdateAllFriendCount, which was one less than the count at that time.
        /// </summary>
        public int GetTotalAddedFriendCount()
        {
            int aCount = 0;
            
            aCount = mFriendInfo.Count;
            if (!CFacebookHandler.SharedManager().IsSessionOpen())
            {
                aCount = SCUserDetailsManager.Instance.GetTotalFriendCount();
            }
            
            return aCount; 
        }

        /// <summary>
        /// The first entry with this unique id wins. Returns empty when there is none, otherwise
        /// the name shortened by SCUtilities.
        /// </summary>
        public string GetProfileNameForId(string inId) {
            string aName = string.Empty;

            // Find friends.
            for (int i = 0; i < mFriendInfo.Count; i++)
            {
                SCFriendInfo aFriendInfo = mFriendInfo[i];
                if (aFriendInfo.mFriendUniqueID == inId) {
                    aName = SCUtilities.MakeFriendNameShort(aFriendInfo.mFriendName);
                    break;
                }
            }

            return aName;
        }
        
        /// <summary>
        /// Returns 0 when no entry has this unique id, the same value as a friend with no stars.
        /// </summary>
        public int GetProfileStarForId(string inId) {
            int aStar = 0;

            // Find friends.
            for (int i = 0; i < mFriendInfo.Count; i++)
            {
                SCFriendInfo aFriendInfo = mFriendInfo[i];
                if (aFriendInfo.mFriendUniqueID == inId) {
                    aStar = aFriendInfo.mStarNumber;
                    break;
                }
            }
            
            return aStar;
        }
        
        /// <summary>
        /// Returns 0 when no entry has this unique id.
        /// </summary>
        public int GetProfileLevelForId(string inId) {
            int aLevel = 0;

            // Find friends.
            for (int i = 0; i < mFriendInfo.Count; i++)
            {
                SCFriendInfo aFriendInfo = mFriendInfo[i];
                if (aFriendInfo.mFriendUniqueID == inId) {
                    aLevel = aFriendInfo.mLevelNumber;
                    break;
                }
            }
            
            return aLevel;
        }

        /// <summary>
        /// Finds the image of the first entry with this unique id. The second loop runs only when
        /// that image is non-empty, and then an entry whose FB id equals the same input replaces
        /// it. An id matching no unique id returns empty without trying FB ids.
        /// </summary>
        public string GetProfileURLPathForId(string inId) {
            string aPath = string.Empty;

            if (!string.IsNullOrEmpty(inId))
            {
                // Find in unique ids first.
                for (int i = 0; i < mFriendInfo.Count; i++)
                {
                    SCFriendInfo aFriendInfo = mFriendInfo[i];
                    if (!string.IsNullOrEmpty(aFriendInfo.mFriendUniqueID) && aFriendInfo.mFriendUniqueID == inId)
                    {
                        aPath = aFriendInfo.mFriendImage;
                        break;
                    }
                }
            }

            if (!string.IsNullOrEmpty(aPath)) // that means we found the required friend in unique ids
            {
                for (int i = 0; i < mFriendInfo.Count; i++)
                {
                    SCFriendInfo aFriendInfo = mFriendInfo[i];
                    if (!string.IsNullOrEmpty(aFriendInfo.mFriendFBID) && aFriendInfo.mFriendFBID == inId)
                    {
                        aPath = aFriendInfo.mFriendImage;
                        break;
                    }
                }
            }

            return aPath;
        }

        /// <summary>
        /// FB friends contribute their FB id, and all others, bots included, their unique id, in
        /// mFriendInfo order.
        /// </summary>
        public List<string> GetAllSocialFriendIdList()
        {
            List<string> anIdList = new List<string>();

            anIdList.Clear();

            for (int i = 0; i < mFriendInfo.Count; i++)
            {
                SCFriendInfo aFriendInfo = mFriendInfo[i];
                if (aFriendInfo.mIsFBFriend)
                {
                    anIdList.Add(aFriendInfo.mFriendFBID);
                }
                else
                {
                    anIdList.Add(aFriendInfo.mFriendUniqueID);
                }
            }
            
            return anIdList;
        }

        /// <summary>
        /// FB ids of FB-flagged entries only, in mFriendInfo order.
        /// </summary>
        public List<string> GetAllFBFriendIdList()
        {
            List<string> anIdList = new List<string>();

            for (int i = 0; i < mFriendInfo.Count; i++)
            {
                if (mFriendInfo[i].mIsFBFriend)
                {
                    anIdList.Add(mFriendInfo[i].mFriendFBID);
                }
            }

            return anIdList;
        }

        /// <summary>
        /// Advances the gift at an index of mFriendRequestAndGiftInfo, or of
        /// GetFriendRequestAndGiftInfo's result, which has the same order. inPostState 2 marks the
        /// entry as 4, inPostState 4 removes it, and any other value does nothing. The stored state
        /// is not checked against inPostState. Nothing is saved here, so SaveFriendGiftInfo must
        /// follow for the change to reach disk.
        /// </summary>
        public void UpdateGiftInfoForInfoAndIndex(int inIndex, int inPostState)
        {
            int aFriendRequestAndGiftInfoCnt = mFriendRequestAndGiftInfo.Count;

            if (aFriendRequestAndGiftInfoCnt > 0 && (inIndex < aFriendRequestAndGiftInfoCnt))
            {
                SCFriendRequestAndGiftInfo aFriendRequestAndGiftInfo = mFriendRequestAndGiftInfo[inIndex];

                if (inPostState == 2)
                {
                    aFriendRequestAndGiftInfo.mPostState = 4;
                    mFriendRequestAndGiftInfo[inIndex] = aFriendRequestAndGiftInfo;
                }
                else if (inPostState == 4)
                {
                    mFriendRequestAndGiftInfo.Remove(aFriendRequestAndGiftInfo);
                }
            }
        }
        
        /// <summary>
        /// Removes a friend with neither flag at an index of mFriendInfo, which is not the order
        /// GetFriendInfo returns. The server request is sent, the friend is removed locally at once
        /// and the groups are rebuilt. FB and GC friends are left untouched, while bots, which also
        /// have neither flag, pass the test.
        /// </summary>
        public void RemoveRandomFriendAtIndex(int inIndex)
        {
            int aFriendInfoCount = mFriendInfo.Count;
            if (aFriendInfoCount > 0 && (inIndex < aFriendInfoCount))
            {
                SCFriendInfo aFriendInfo = mFriendInfo[inIndex];
                
                if (!aFriendInfo.mIsFBFriend && !aFriendInfo.mIsGCFriend)
                {
                    Dictionary<string, object> reqDict = new Dictionary<string, object>();
                    reqDict.Add("frd_id", aFriendInfo.mFriendUniqueID);
                    RemoveFriend(reqDict);
                    mFriendInfo.Remove(aFriendInfo);
                    if (mFriendInfoIDMap.ContainsKey(aFriendInfo.mFriendUniqueID))
                    {
                        mFriendInfoIDMap.Remove(aFriendInfo.mFriendUniqueID);
                    }
                    GroupAndSortFriendList();
                }
            }
        }

        /// <summary>
        /// Logs the message, sends a server event with a method name and the message, then shows
        /// the loading error alert. The trace is taken inside this method, so its frame 0 is this
        /// handler rather than the code that threw.
        /// </summary>
        public void HandleFriendListAndHelpRequestException(Exception e)
        {
            DebugLog.Log(e.Message);
            System.Diagnostics.StackTrace aTrace = new System.Diagnostics.StackTrace();
            List<string> aDescList = new List<string>();
            aDescList.Add(aTrace.GetFrame(0).GetMethod().Name);
            aDescList.Add(e.Message);
            SCEventManager.Instance.SendServerEvent(aDescList);
            SCStarChefDelegate.Instance().ShowLoadingErrorAlert(231);
        }
    } // _SCFriendInfoManager
}

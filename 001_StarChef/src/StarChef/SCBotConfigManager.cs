/*
 * Loads bot definitions from parsed JSON into a process-wide manager. Each bot has a name, id,
 * image path, level, star count, and lists of request and gift settings. Instance() lazily creates
 * one shared manager, and InitFromJSON replaces its whole list. The lookup methods then search
 * that list by id in load order. Missing JSON keys become zero or empty values.
 */
using System;
using System.Collections.Generic;

namespace StarChef
{
    /// <summary>
    /// Plain data holder whose public fields InitFromJSON fills. The request and gift lists start
    /// empty, with capacity for four entries.
    /// </summary>
    public class SCBotInfo
    {
        public string               mName;
        public string               mId;
        public string               mImagePath;
        public int                  mLevelNumber;
        public int                  mStarNumber;
        /// <summary>
        /// SCBotRequestInfo is a value type, so each request added by InitFromJSON is stored as its
        /// own copy.
        /// </summary>
        public List<SCBotRequestInfo>   mRequestInfo   = new List<SCBotRequestInfo>(4);
        public List<SCBotGiftInfo>      mGiftInfo      = new List<SCBotGiftInfo>(4) ;
    }

    public class SCBotConfigManager
    {
        private List<SCBotInfo> mBotInfoList;

        /// <summary>
        /// Created on the first Instance() call. The constructor is public, so separately
        /// constructed managers can exist, and they do not share this list.
        /// </summary>
        static private SCBotConfigManager _instance = null;

        public SCBotConfigManager()
        {
            mBotInfoList = new List<SCBotInfo>(4);

        }

        static public SCBotConfigManager Instance()
        {
            if (null == _instance)
            {
                _instance = new SCBotConfigManager();
            }

            return _instance;
        }


        /// <summary>
        /// A null argument leaves the current list untouched. Otherwise the list is cleared first,
        /// so each call replaces all bots instead of appending. Each element must be a dictionary:
        /// any other element makes dict null, and the first ContainsKey call throws.
        /// </summary>
        public void InitFromJSON(List<object> inJsonValue)
        {
            if (inJsonValue != null)
            {
                mBotInfoList.Clear();
                for (int i = 0; i < inJsonValue.Count; i++)
                {

                    Dictionary<string, object> dict = inJsonValue[i] as Dictionary<string, object>;

                    // Bot Info
                    SCBotInfo info = new SCBotInfo();
                    // Defaults are set explicitly, so missing keys give empty strings and 0. A
                    // present but non-string name, id or image still becomes null through as.
                    info.mName = string.Empty;
                    info.mId = string.Empty;
                    info.mImagePath = string.Empty;
                    info.mLevelNumber = 0;
                    info.mStarNumber = 0;

                    if (dict.ContainsKey("name"))
                    {
                        info.mName = dict["name"] as string;
                    }

                    if (dict.ContainsKey("id"))
                    {
                        info.mId = dict["id"] as string;
                    }

                    if (dict.ContainsKey("image"))
                    {
                        info.mImagePath = dict["image"] as string;
                    }

                    if (dict.ContainsKey("level"))
                    {
                        info.mLevelNumber = Convert.ToInt32(dict["level"]);
                    }

                    if (dict.ContainsKey("star"))
                    {
                        info.mStarNumber = Convert.ToInt32(dict["star"]);
                    }


                    // Request Info
                    if (dict.ContainsKey("request_info"))
                    {
                        List<object> requestInfo = dict["request_info"] as List<object>;

                        // Each entry is cast to a dictionary on every access, so a non-dictionary
                        // entry throws InvalidCastException.
                        for (int ii = 0; ii < requestInfo.Count; ii++)
                        {
                            // Frequency, amount and type start at 0, so any missing req_ key
                            // leaves that value at 0.
                            SCBotRequestInfo request;
                            request.mRequestFrequency = 0;
                            request.mRequestAmount = 0;
                            request.mRequestType = 0;

                            if (((Dictionary<string, object>)requestInfo[ii]).ContainsKey("req_freq"))
                            {
                                request.mRequestFrequency = Convert.ToInt32(((Dictionary<string, object>)requestInfo[ii])["req_freq"]);
                            }

                            if (((Dictionary<string, object>)requestInfo[ii]).ContainsKey("req_amt"))
                            {
                                request.mRequestAmount = Convert.ToInt32(((Dictionary<string, object>)requestInfo[ii])["req_amt"]);
                            }

                            if (((Dictionary<string, object>)requestInfo[ii]).ContainsKey("req_type"))
                            {
                                request.mRequestType = Convert.ToInt32(((Dictionary<string, object>)requestInfo[ii])["req_type"]);
                            }

                            info.mRequestInfo.Add(request);

                        }
                    }

                    // Gift Info
                    if (dict.ContainsKey("gift_info"))
                    {
                        List<object> giftInfo = dict["gift_info"] as List<object>;

                        for (int ii = 0; ii < giftInfo.Count; ii++)
                        {
                            // Starts at 0 like the request entries, so any missing gift_ key
                            // leaves that value at 0.
                            SCBotGiftInfo gift;
                            gift.mGiftFrequency = 0;
                            gift.mGiftAmount = 0;
                            gift.mGiftType = 0;

                            if (((Dictionary<string, object>)giftInfo[ii]).ContainsKey("gift_freq"))
                            {
                                gift.mGiftFrequency = Convert.ToInt32(((Dictionary<string, object>)giftInfo[ii])["gift_freq"]);
                            }

                            if (((Dictionary<string, object>)giftInfo[ii]).ContainsKey("gift_amt"))
                            {
                                gift.mGiftAmount = Convert.ToInt32(((Dictionary<string, object>)giftInfo[ii])["gift_amt"]);
                            }

                            if (((Dictionary<string, object>)giftInfo[ii]).ContainsKey("gift_type"))
                            {
                                gift.mGiftType = Convert.ToInt32(((Dictionary<string, object>)giftInfo[ii])["gift_type"]);
                            }

                            info.mGiftInfo.Add(gift);

                        }
                    }

                    // Add to the Map
                    mBotInfoList.Add(info);

                }

            }
        }

        /// <summary>
        /// Returns the manager's own list, so changes made by the caller affect later lookups and
        /// counts.
        /// </summary>
        public List<SCBotInfo> GetBotInfoMap()
        {
            return mBotInfoList;
        }
        

        public int GetBotCount()
        {
            return mBotInfoList.Count;
          
        }

        /// <summary>
        /// A null or empty id returns false without scanning. Otherwise the result is true at the
        /// first bot whose id matches exactly, using ordinal, case-sensitive string equality.
        /// </summary>
        public bool CheckIsBotId(string inBotId)
        {
            bool ret = false;

            if (!string.IsNullOrEmpty(inBotId))
            {

                foreach (SCBotInfo botInfo in mBotInfoList)
                {
                    if (botInfo.mId == inBotId)
                    {
                        ret = true;
                        break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns the first bot with a matching id, or null when none matches. Unlike CheckIsBotId
        /// it does not reject a null id, so a null id matches a bot whose id was stored as null.
        /// </summary>
        public SCBotInfo GetBotInfoForId(string inBotId)
        {
            SCBotInfo botInfo = null;

            foreach (SCBotInfo bot in mBotInfoList)
            {
                if (bot.mId == inBotId)
                {
                    botInfo = bot;
                    break;
                }
            }

            return botInfo;
        }

        /// <summary>
        /// Builds a new list of ids in load order, keeping duplicates and nulls.
        /// </summary>
        public List<string> GetBotIdList()
        {
            List<string> idList = new List<string>();

            foreach (SCBotInfo bot in mBotInfoList)
            {
                idList.Add(bot.mId);
            }

            return idList;
        }
    }
}

/*
 * Holds one local notification definition: id, type, level, duration, repeat interval and
 * description key. Values start at zero or empty and can be set one by one. LoadFromJson
 * overwrites only the fields whose short keys are present in a parsed JSON dictionary.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace StarChef
{
    public class SCLocalNotifInfo
    {
        // * member variable
        protected int mID;
        /// <summary>
        /// Read through GetNotifType, where callers compare it with SCLocalNotificationType values
        /// cast to int.
        /// </summary>
        protected int mType;
        /// <summary>
        /// SCLocalNotifConfigManager keeps only entries at or below the player's level, preferring
        /// those with the highest such level.
        /// </summary>
        protected int mLevel;
        protected int mDuration;
        /// <summary>
        /// Unsigned, so no negative interval can be stored.
        /// </summary>
        protected uint mRepeatInterval;
        protected string mDescriptionKey;

        // * constructor
        public SCLocalNotifInfo()
        {
            mID = 0;
            mType = 0;
            mLevel = 0;
            mDuration = 0;
            mRepeatInterval = 0;
            mDescriptionKey = string.Empty;
        }

        // * destructor
        ~SCLocalNotifInfo()
        {
        }

        // * set and get
        public void SetID(int inID)
        {
            mID = inID;
        }
        public int GetID()
        {
            return mID;
        }

        public void SetType(int inType)
        {
            mType = inType;
        }
        public int GetNotifType()
        {
            return mType;
        }
    
        public void SetLevel(int inLevel)
        {
            mLevel = inLevel;
        }
        public int GetLevel()
        {
            return mLevel;
        }

        public void SetDuration(int inDuration)
        {
            mDuration = inDuration;
        }
        public int GetDuration()
        {
            return mDuration;
        }
    
        public void SetRepeatInterval(uint inInterval)
        {
            mRepeatInterval = inInterval;
        }
        public uint GetRepeatInterval()
        {
            return mRepeatInterval;
        }

        public void SetDescriptionKey(string inKey)
        {
            mDescriptionKey = inKey;
        }
        public string GetDescriptionKey()
        {
            return mDescriptionKey;
        }

        // * initialize with json data
        public virtual void LoadFromJson(Dictionary<string, object> inJsonValue)
        {
            // Absent keys keep their current values instead of resetting, so loading into a used
            // object merges with what it already holds.
            if(inJsonValue!=null)
            {
                if(inJsonValue.ContainsKey("id"))
                {
                    mID = Convert.ToInt32(inJsonValue["id"]);
                }
                if(inJsonValue.ContainsKey("type"))
                {
                    mType = Convert.ToInt32(inJsonValue["type"]);
                }
                if(inJsonValue.ContainsKey("lvl"))
                {
                    mLevel = Convert.ToInt32(inJsonValue["lvl"]);
                }
                if(inJsonValue.ContainsKey("dur"))
                {
                    mDuration = Convert.ToInt32(inJsonValue["dur"]);
                }
                if(inJsonValue.ContainsKey("rep_intvl"))
                {
                    // Convert.ToUInt32 throws OverflowException when the data holds a negative
                    // number.
                    mRepeatInterval = Convert.ToUInt32(inJsonValue["rep_intvl"]);
                }
                if(inJsonValue.ContainsKey("desc"))
                {
                    // A value that is not a string yields null here, replacing the empty default.
                    mDescriptionKey = ((object)inJsonValue["desc"])as string;
                }
            }
        }
    }
}

/*
 * Records whether a share for a given level and star count has been posted, and copies the three
 * values to and from a dictionary; keys missing on load leave the current values in place.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

namespace StarChef
{
    public class SCUserFBStarUpShareInfo
    {
        protected int mLevel;
        protected int mStar;
        protected bool mPosted;

        public SCUserFBStarUpShareInfo()
        {
            mLevel = 0;
            mStar = 0;
            mPosted = false;
        }

        ~SCUserFBStarUpShareInfo()
        {
        }

        public void SetLevel(int inLevel)
        {
            mLevel = inLevel;
        }

        public int GetLevel()
        {
            return mLevel;
        }

        public void SetStar(int inStar)
        {
            mStar = inStar;
        }

        public int GetStar()
        {
            return mStar;
        }

        public void SetPosted(bool inVal)
        {
            mPosted = inVal;
        }

        public bool IsPosted()
        {
            return mPosted;
        }

        public virtual void LoadFromJson(Dictionary<string, object> inJsonValue)
        {
            if (inJsonValue != null)
            {
                if (inJsonValue.ContainsKey("lvl"))
                {
                    mLevel = Convert.ToInt32(inJsonValue ["lvl"]);
                }

                if (inJsonValue.ContainsKey("str"))
                {
                    mStar = Convert.ToInt32(inJsonValue ["str"]);
                }

                if (inJsonValue.ContainsKey("pstd"))
                {
                    // Any integer above 0 counts as posted.
                    mPosted = (Convert.ToInt32(inJsonValue ["pstd"]) > 0);
                }
            }
        }

        public virtual void SaveToJSONWriter(ref Dictionary<string, object> inWriter)
        {
            inWriter.Add("lvl", GetLevel());
            inWriter.Add("str", GetStar());
            // Written as a bool while loading reads it as an integer; Convert.ToInt32 turns true
            // into 1, so a saved true loads back as posted.
            inWriter.Add("pstd", IsPosted());
        }

    }
}

/*
 * Extends the base player record with a rank and a sink count, both starting at zero. Reset and
 * the JSON dictionary load and save each run the base version first, then handle the two counters
 * under the keys "r" and "s_c".
 */
using UnityEngine;
using System.Collections.Generic;

namespace StarChef
{
    public class SCCommunityPlayerInfo : SCPlayerInfo
    {
        private int mRank;

        private int mSinkCount;

        public SCCommunityPlayerInfo()
        {
            mRank = 0;
            mSinkCount = 0;

        }
        
        ~SCCommunityPlayerInfo()
        {

        }

        public override void Reset()
        {
            base.Reset();
            mRank = 0;
            mSinkCount = 0;

        }

        public override void LoadFromJson(Dictionary<string, object> inJsonValue)
        {
            // A null dictionary is skipped entirely, so the base fields are not loaded either.
            if(inJsonValue != null)
            {
                base.LoadFromJson(inJsonValue);
                // A missing key keeps the counter's current value.
                if (inJsonValue.ContainsKey("r"))
                {
                    // Convert.ToInt32 takes any boxed number, such as a long or double; a double
                    // 3.6 becomes 4.
                    mRank = System.Convert.ToInt32(inJsonValue["r"]);
                }
                if (inJsonValue.ContainsKey("s_c"))
                {
                    mSinkCount = System.Convert.ToInt32(inJsonValue["s_c"]);
                }

            }

        }

        public override void SaveToJSONWriter(Dictionary<string, object> inJsonValue)
        {
            if (inJsonValue != null)
            {
                base.SaveToJSONWriter(inJsonValue);
                // Add throws if "r" or "s_c" is already present, so the dictionary must not hold
                // these keys.
                inJsonValue.Add("r", mRank);
                inJsonValue.Add("s_c", mSinkCount);
            }
        }

        public void SetRank(int inRank)
        {
            mRank = inRank;
        }

        public int GetRank()
        {
            return mRank;
        }

        public void SetSinkCount(int inCount)
        {
            mSinkCount = inCount;
        }

        public int GetSinkCount()
        {
            return mSinkCount;
        }


    }
}

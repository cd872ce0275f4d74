/*
 * Stores a reward record made of an id, an integer state and a timestamp, and copies it to and
 * from a dictionary under the keys id, state and timestamp. Loading changes only the fields whose
 * keys are present, so values from the constructor or an earlier load stay for missing keys.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

namespace StarChef
{
    public class SCUserFBRewardInfo
    {
        protected int mId;
        protected int mState;
        protected double mTimestamp;

        public SCUserFBRewardInfo()
        {
            mId = 0;
            mState = 0;
            mTimestamp = 0.0;
        }

        ~SCUserFBRewardInfo()
        {

        }

        public void SetId(int inID)
        {
            mId = inID;
        }

        public int GetId()
        {
            return mId;
        }

        public void SetState(int inState)
        {
            mState = inState;
        }

        public int GetState()
        {
            return mState;
        }

        public void SetTimestamp(double inTimestamp)
        {
            mTimestamp = inTimestamp;
        }

        public double GetTimestamp()
        {
            return mTimestamp;
        }

        public virtual void LoadFromJson(Dictionary<string, object> inJsonValue)
        {
            if (inJsonValue != null)
            {
                if (inJsonValue.ContainsKey("id"))
                {
                    mId = Convert.ToInt32(inJsonValue ["id"]);
                }

                if (inJsonValue.ContainsKey("state"))
                {
                    mState = Convert.ToInt32(inJsonValue ["state"]);
                }

                if (inJsonValue.ContainsKey("timestamp"))
                {
                    mTimestamp = Convert.ToDouble(inJsonValue ["timestamp"]);
                }
            }
        }

        public virtual void SaveToJSONWriter(ref Dictionary<string, object> inWriter)
        {
            // The writer must not already contain these keys, since Dictionary.Add throws on a
            // duplicate; the ref parameter is only read here, never reassigned.
            inWriter.Add("id", GetId());
            inWriter.Add("state", GetState());
            inWriter.Add("timestamp", GetTimestamp());
        }

    }
}

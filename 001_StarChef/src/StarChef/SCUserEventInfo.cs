/*
 * Records one counted event for a player: an id, a count, a timestamp and a map from attribute id
 * to integer value. LoadFromJson rebuilds all of it from a dictionary, resetting the scalars to 0
 * and clearing the map first. SaveToJSONWriter writes the same data back under the same keys, the
 * map as a list of id and value pairs. StartSaveToJSONWriter and EndSaveToJSONWriter are empty
 * virtual hooks around saving that subclasses may override.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

namespace StarChef
{
    public class SCUserEventInfo
    {
        protected int mID;
        protected int mCount;
        protected double mTimestamp;
        /// <summary>
        /// Assigned only new dictionaries, in the constructor and in ClearAttributeValueInfos, so
        /// it is never null; it holds at most one value per attribute id.
        /// </summary>
        protected Dictionary<int, int> mAttributeValueInfos;

        public SCUserEventInfo()
        {
            mAttributeValueInfos = new Dictionary<int, int>();
        }

        ~SCUserEventInfo()
        {
        }

        // Getter / Setter
        public void SetID(int inID)
        {
            mID = inID;
        }

        public int GetID()
        {
            return mID;
        }

        public void SetCount(int inCount)
        {
            mCount = inCount;
        }

        public int GetCount()
        {
            return mCount;
        }

        public void SetTimestamp(double inTimestamp)
        {
            mTimestamp = inTimestamp;
        }

        public double GetTimestamp()
        {
            return mTimestamp;
        }

        public void ClearAttributeValueInfos()
        {
            // Replaces the map with a new one, so a dictionary obtained earlier from
            // GetAttributeValueInfos keeps its old entries and no longer tracks this object.
            mAttributeValueInfos = new Dictionary<int, int>();
        }

        public Dictionary<int, int> GetAttributeValueInfos()
        {
            // Returns the live map, so changes made through it change this object's state and what
            // gets saved.
            return mAttributeValueInfos;
        }

        // Functions
        public virtual void LoadFromJson(Dictionary<string, object> inJsonValue)
        {
            if (inJsonValue != null)
            {
                // Reset first, so a key missing from the data leaves 0 rather than the previous
                // value.
                mID = 0;
                mCount = 0;
                mTimestamp = 0;

                if (inJsonValue.ContainsKey("id"))
                {
                    mID = Convert.ToInt32(inJsonValue ["id"]);
                }

                if (inJsonValue.ContainsKey("cnt"))
                {
                    mCount = Convert.ToInt32(inJsonValue ["cnt"]);
                }

                if (inJsonValue.ContainsKey("ts"))
                {
                    mTimestamp = Convert.ToDouble(inJsonValue ["ts"]);
                }

                // Cleared even when av_infs is absent, so every load discards the old attributes.
                mAttributeValueInfos.Clear();
                if (inJsonValue.ContainsKey("av_infs"))
                {
                    int kID, kValue;
                    List<object> lInfo = inJsonValue ["av_infs"] as List<object>;
                    for (int i=0; i<lInfo.Count; ++i)
                    {
                        Dictionary<string, object> kInfo = lInfo[i] as Dictionary<string, object>;
                        // An entry without an id is stored under id 0, and one without a value
                        // stores 0.
                        kID = 0;
                        kValue = 0;

                        if (kInfo.ContainsKey("id"))
                        {
                            kID = Convert.ToInt32(kInfo ["id"]);
                        }
                        if (kInfo.ContainsKey("val"))
                        {
                            kValue = Convert.ToInt32(kInfo ["val"]);
                        }

                        // When an id repeats, the first entry wins and later ones are ignored.
                        if (!mAttributeValueInfos.ContainsKey(kID))
                        {
                            mAttributeValueInfos.Add(kID, kValue);
                        }
                    }
                }

            }
        }

        public virtual void StartSaveToJSONWriter(Dictionary<string, object> inWriter)
        {
        }

        public virtual void SaveToJSONWriter(Dictionary<string, object> inWriter)
        {
            inWriter.Add("id", mID);
            inWriter.Add("cnt", mCount);
            inWriter.Add("ts", mTimestamp);

            // Each attribute becomes its own dictionary with id and val keys, in the map's
            // enumeration order.
            List<Dictionary<string, object>> lInfo = new List<Dictionary<string, object>>();
            foreach (KeyValuePair<int, int> kVal in mAttributeValueInfos)
            {
                Dictionary<string, object> kInfo = new Dictionary<string, object>();
                kInfo.Add("id", kVal.Key);
                kInfo.Add("val", kVal.Value);
                lInfo.Add(kInfo);
            }
            inWriter.Add("av_infs", lInfo);
        }

        public virtual void EndSaveToJSONWriter(Dictionary<string, object> inWriter)
        {
        }

        public void SetAttributeValue(int inAttributeID, int inValue)
        {
            // Replaces any existing value for the id.
            mAttributeValueInfos.Remove(inAttributeID);
            mAttributeValueInfos[inAttributeID] = inValue;
        }

        public int GetAttributeValue(int inAttributeID)
        {
            // A missing id reads as 0, the same as a stored 0.
            return mAttributeValueInfos.ContainsKey(inAttributeID) ? mAttributeValueInfos [inAttributeID] : 0;
        }
    }
}

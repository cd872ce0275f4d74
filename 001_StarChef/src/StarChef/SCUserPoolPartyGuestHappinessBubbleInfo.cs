/*
 * Stores one pool party happiness bubble: an id, a state code, a type code, the time its reward
 * was collected and the tile it sits on. LoadFromJson and SaveToJSONWriter map these fields to the
 * keys id, s, t, rct and tp, and the tile position is held as text.
 */
using System;
using System.Collections.Generic;
using Neuron;

namespace StarChef
{
    public class SCUserPoolPartyGuestHappinessBubbleInfo : CRoot
    {
        /// <summary>
        /// SCUserPoolPartyGuestHappinessBubbleInfo : holds local information of a particular user in user pool party guest happiness bubble
        /// Using infor stored in this class we can conduct all operations on only those guests that has this bubble generated
        /// </summary>
        protected int mId; // this should be World instance Id(NOT GUEST ID)
        protected int mState;
        protected int mType;
        protected double mRewardCollectedTime;

        protected CPoint mTilePosition; // this is the position of the bubble
        public SCUserPoolPartyGuestHappinessBubbleInfo()
        {
            mId = 0;
            mState = 0;
            mType = 0;
            mRewardCollectedTime = 0.0f;
            mTilePosition = CGeometry.CPointZero;
        }

        public void SetId(int inId)
        {
            mId = inId;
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

        public void SetType(int inType)
        {
            mType = inType;
        }

        public int GetUserPoolPartyGuestType()
        {
            return mType;
        }

        public void SetRewardCollectedTime(double inTime)
        {
            mRewardCollectedTime = inTime;
        }

        public double GetRewardCollectedTime()
        {
            return mRewardCollectedTime;
        }

        public void SetTilePosition(CPoint inPos)
        {
            mTilePosition = inPos;
        }

        public CPoint GetTilePosition()
        {
            return mTilePosition;
        }

        ~SCUserPoolPartyGuestHappinessBubbleInfo()
        {
        }

        /// <summary>
        /// An absent key leaves its numeric field unchanged, but the tile position is always
        /// replaced: it is parsed from the tp value when that key is present, and from an empty
        /// string otherwise. Because the value is read with "as string", a tp value that is not a
        /// string reaches CGeometry.CPointFromString as null.
        /// </summary>
        public void LoadFromJson(Dictionary<string, object> inJsonValue)
        {
            string valueStr = string.Empty;

            if (inJsonValue.ContainsKey("id"))
            {
                mId = Convert.ToInt32(inJsonValue["id"]);
            }

            if (inJsonValue.ContainsKey("s"))
            {
                mState = Convert.ToInt32(inJsonValue["s"]);
            }

            if (inJsonValue.ContainsKey("t"))
            {
                mType = Convert.ToInt32(inJsonValue["t"]);
            }

            if (inJsonValue.ContainsKey("rct"))
            {
                mRewardCollectedTime = Convert.ToDouble(inJsonValue["rct"]);
            }

            if (inJsonValue.ContainsKey("tp"))
            {
                valueStr = inJsonValue["tp"] as string;
            }

            mTilePosition = CGeometry.CPointFromString(valueStr);
        }

        /// <summary>
        /// Uses Dictionary.Add, so the writer must not already contain any of these keys.
        /// </summary>
        public void SaveToJSONWriter(Dictionary<string, object> inWriter)
        {
            inWriter.Add("id", mId);
            inWriter.Add("s", mState);
            inWriter.Add("t", mType);
            inWriter.Add("rct", mRewardCollectedTime);
            // The doubled braces are escapes for literal braces, so a tile at x 3, y 5 is written
            // as {3,5}. LoadFromJson hands this text to CGeometry.CPointFromString.
            inWriter.Add("tp", string.Format("{{{0},{1}}}", mTilePosition.x, mTilePosition.y)); ;
        }
    }
}

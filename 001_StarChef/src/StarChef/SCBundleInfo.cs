/*
 * Holds a bundle's id, size and type, read from a parsed JSON dictionary under the keys id, sz and
 * t.
 */
using System;
using System.Collections.Generic;


namespace StarChef
{
	public class SCBundleInfo
	{
        protected int                   mId;
        protected int                   mSize;
        protected int                   mType;
    
        public SCBundleInfo()
		{
		    mId = 0;
            mSize = 0;
            mType = 0;
		}

        // DECONSTRUCTOR
		~SCBundleInfo()
		{
		}

        // ACCESSOR
        public int          GetId()        { return mId; }
        public int          GetSize()      { return mSize; }
        public int          GetBundleType(){ return mType; }
        
        // PARSING
        public virtual void LoadFromJson(Dictionary<string, System.Object> inJsonValue)
		{
            // A null dictionary or a missing key leaves the current values, which start at 0.
            // Present values go through Convert.ToInt32, which throws on values it cannot convert.
            if (inJsonValue != null)
            {
                if (inJsonValue.ContainsKey("id"))
                {
                    mId = Convert.ToInt32(inJsonValue["id"]);
                }
                if (inJsonValue.ContainsKey("sz"))
                {
                    mSize = Convert.ToInt32(inJsonValue["sz"]);
                }
                if (inJsonValue.ContainsKey("t"))
                {
                    mType = Convert.ToInt32(inJsonValue["t"]);
                }
            }
		}
	}
}

/*
 * Holds one request record (id, table entity id and index, recipe id, integer state and a closed
 * time as a double) with getters and setters, and maps it to and from a string-keyed dictionary
 * using short keys. LoadFromJson and SaveToJSONWriter use the same six keys, so a saved dictionary
 * loads back into an equal record.
 */
using System;
using System.Collections.Generic;

namespace StarChef
{
	public class SCUserPoolPartyRecipeRequestInfo : Neuron.CRoot
	{
		private int mId = 0;
		private int mTableEntityId = 0;
		private int mTableIndex = 0;
		private int mRecipeId = 0;
		private int mState = 0;
		private double mRequestClosedTime = 0.0;

		public void SetId(int inId)
		{
			mId = inId;
		}

		public int GetId()
		{
			return mId;
		}

		public void SetTableEntityId(int inId)
		{
			mTableEntityId = inId;
		}

		public int GetTableEntityId()
		{
			return mTableEntityId;
		}

		public void SetTableIndex(int inIndex)
		{
			mTableIndex = inIndex;
		}

		public int GetTableIndex()
		{
			return mTableIndex;
		}

		public void SetRecipeId(int inId)
		{
			mRecipeId = inId;
		}

		public int GetRecipeId()
		{
			return mRecipeId;
		}

		public void SetState(int inState)
		{
			mState = inState;
		}

		public int GetState()
		{
			return mState;
		}

		public void SetRequestClosedTime(double inTime)
		{
			mRequestClosedTime = inTime;
		}

		public double GetRequestClosedTime()
		{
			return mRequestClosedTime;
		}

		/// <summary>
		/// A null dictionary is ignored, and each field changes only when its key is present, so
		/// absent keys keep whatever the record held before rather than resetting to zero.
		/// </summary>
		public void LoadFromJson(Dictionary<string, System.Object> inJsonValue)
		{
			if (inJsonValue != null)
			{
				if (inJsonValue.ContainsKey("id"))
				{
					mId = System.Convert.ToInt32(inJsonValue["id"]);
				}
				if (inJsonValue.ContainsKey("te_id"))
				{
					mTableEntityId = System.Convert.ToInt32(inJsonValue["te_id"]);
				}
				if (inJsonValue.ContainsKey("te_idx"))
				{
					mTableIndex = System.Convert.ToInt32(inJsonValue["te_idx"]);
				}
				if (inJsonValue.ContainsKey("r_id"))
				{
					mRecipeId = System.Convert.ToInt32(inJsonValue["r_id"]);
				}
				if (inJsonValue.ContainsKey("s"))
				{
					mState = System.Convert.ToInt32(inJsonValue["s"]);
				}
				if (inJsonValue.ContainsKey("rc_t"))
				{
					mRequestClosedTime = System.Convert.ToDouble(inJsonValue["rc_t"]);
				}
			}
		}

		/// <summary>
		/// The writer must not already contain any of these keys, because Dictionary.Add throws on
		/// a duplicate key; writing the same record twice into one dictionary fails on "id".
		/// </summary>
		public void SaveToJSONWriter(Dictionary<string, System.Object> inWriter)
		{
			inWriter.Add("id", mId);
			inWriter.Add("te_id", mTableEntityId);
			inWriter.Add("te_idx", mTableIndex);
			inWriter.Add("r_id", mRecipeId);
			inWriter.Add("s", mState);
			inWriter.Add("rc_t", mRequestClosedTime);
		}
	}
}

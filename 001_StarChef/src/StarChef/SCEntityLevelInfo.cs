/*
 * Holds one entity's id and level, both starting at zero, and round-trips them through a
 * string-keyed JSON dictionary under the keys "e_id" and "e_lvl"; a key missing on load leaves
 * that field unchanged.
 */
using System;
using System.Collections.Generic;

namespace StarChef
{
	/// <summary>
	/// parser class for getting entity level info from file
	/// </summary>
	public class SCEntityLevelInfo
	{
		#region SCEntityLevelInfo Interface

		public SCEntityLevelInfo()
		{
			mEntityID = 0;
			mEntityLevel = 0;
		}

		public int GetEntityId()
		{
			return mEntityID;
		}

		public void SetEntityId(int inEntityId)
		{
			mEntityID = inEntityId;
		}

		public int GetEntityLevel()
		{
			return mEntityLevel;
		}

		public void SetEntityLevel(int inEntityLevel)
		{
			mEntityLevel = inEntityLevel;
		}

		public void SaveToJsonWriter( Dictionary< string, System.Object > inWriter )
		{
			if(inWriter != null)
			{
				// Dictionary.Add throws if either key is already present, so the writer must not
				// hold these keys yet.
				inWriter.Add("e_id", mEntityID);
				inWriter.Add("e_lvl", mEntityLevel);
			}
		}

		public void LoadFromJson( Dictionary< string, System.Object > inJsonValue )
		{
			if(inJsonValue != null)
			{
				if(inJsonValue.ContainsKey("e_id"))
				{
					// Convert.ToInt32 accepts boxed longs, doubles or numeric strings, so a parsed
					// JSON number of any width loads.
					mEntityID = Convert.ToInt32(inJsonValue["e_id"]);
				}
				
				if(inJsonValue.ContainsKey("e_lvl"))
				{
					mEntityLevel = Convert.ToInt32(inJsonValue["e_lvl"]);
				}
			}
		}

		#endregion

		// data members
		private int		mEntityID;
		private int		mEntityLevel;
	}
}

/*
 * Turns a JSON-style dictionary into one recipe category: scalar settings from short keys, two
 * level-keyed tables (cook time and request count) kept in insertion order, and a list of recipe
 * ids. GetCookTime and GetRequestCount return the value of the last table entry whose level key is
 * at or below the given level, scanning from the end, so they depend on the entries arriving in
 * ascending level order. The parameterless overloads pass the current user level from
 * SCUserDetailsManager. LoadFromJson must run first, since the tables and the id list are only
 * created there.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;

//----------------------------------------------------------------------
namespace StarChef
{

public class SCPoolPartyRecipeCategoryInfo
{
	protected int mId;
	protected int mType;
	protected int mLevel;
	protected int mLevelOffset;
	protected int mOptionCount;
	protected int mSampleCount;
	/// <summary>
	/// OrderedDictionary keeps insertion order, which the backward scans in GetCookTime and
	/// GetRequestCount rely on; keys and values are boxed ints.
	/// </summary>
	protected OrderedDictionary mCookTimeInfos;
	protected OrderedDictionary mRequestInfos;
	protected List<int> mRecipeIds;
	
	public SCPoolPartyRecipeCategoryInfo()
	{
		mId = 0;		
		mType = 0;
		mLevel = 0;
		mLevelOffset = 0;
		mOptionCount = 0;
		mSampleCount = 0;
	}
	
	~SCPoolPartyRecipeCategoryInfo()
	{
	}

	/// <summary>
	/// Missing scalar keys keep their earlier values, but all three collections are replaced on
	/// every call with non-null input, so a reload drops old table entries even when their key is
	/// absent. Null input changes nothing.
	/// </summary>
	virtual public void LoadFromJson(Dictionary<string, object> inJsonValue)
	{
		if (inJsonValue != null)
		{
			if (inJsonValue.ContainsKey("id"))
				mId = System.Convert.ToInt32(inJsonValue["id"]);			
			if (inJsonValue.ContainsKey("t"))
				mType = System.Convert.ToInt32(inJsonValue["t"]);
			if (inJsonValue.ContainsKey("lvl"))
				mLevel = System.Convert.ToInt32(inJsonValue["lvl"]);
			if (inJsonValue.ContainsKey("lvl_ofst"))
				mLevelOffset = System.Convert.ToInt32(inJsonValue["lvl_ofst"]);
			if (inJsonValue.ContainsKey("opt_sz"))
				mOptionCount = System.Convert.ToInt32(inJsonValue["opt_sz"]);		
			if (inJsonValue.ContainsKey("smp_sz"))
				mSampleCount = System.Convert.ToInt32(inJsonValue["smp_sz"]);
			
			mCookTimeInfos = new OrderedDictionary();
			if (inJsonValue.ContainsKey("ct_infs"))
			{
				List<object> jsonArray = inJsonValue["ct_infs"] as List<object>;
				for (int aIndex = 0; aIndex < jsonArray.Count; aIndex++)				
				{
					int levelNumber = 0;
					int cookDuration = 0;
					Dictionary<string, object> cookTimeInfoDict = jsonArray[aIndex] as Dictionary<string, object>;
					if (cookTimeInfoDict.ContainsKey("lvl"))
						levelNumber = System.Convert.ToInt32(cookTimeInfoDict["lvl"]);
					if (cookTimeInfoDict.ContainsKey("t"))
						cookDuration = System.Convert.ToInt32(cookTimeInfoDict["t"]);					
					
					// An entry without "lvl" goes in under level 0; a second entry with the same
					// level makes OrderedDictionary.Add throw an ArgumentException.
					mCookTimeInfos.Add(levelNumber, cookDuration);
				}

			}
			
			mRecipeIds = new List<int>();
			if (inJsonValue.ContainsKey("e_ids"))
			{
				List<object> jsonArray = inJsonValue["e_ids"] as List<object>;
				for (int aIndex = 0; aIndex < jsonArray.Count; aIndex++)
				{
					// Zero and negative ids are skipped, so the list can be shorter than the JSON
					// array.
					if (System.Convert.ToInt32(jsonArray[aIndex]) > 0)
						mRecipeIds.Add(System.Convert.ToInt32(jsonArray[aIndex]) );					
				}
			}
			
			mRequestInfos = new OrderedDictionary();
			if (inJsonValue.ContainsKey("rq_infs"))
			{
				List<object> jsonArray = inJsonValue["rq_infs"] as List<object>;
				for (int aIndex = 0; aIndex < jsonArray.Count; aIndex++)				
				{
					Dictionary<string, object> requestInfoDict = jsonArray[aIndex] as Dictionary<string, object>;
					int levelNumber = 0;
					int requestCount = 0;
					
					if (requestInfoDict.ContainsKey("lvl"))
						levelNumber = System.Convert.ToInt32(requestInfoDict["lvl"]);
					if (requestInfoDict.ContainsKey("rq"))
						requestCount = System.Convert.ToInt32(requestInfoDict["rq"]);										
					
					mRequestInfos.Add(levelNumber, requestCount);
				}
				
			}
		}
	}
	
	public int GetCookTime(int inLevel)
	{
		int cookTime = 0;
		// Example: entries {1:30, 5:60, 10:120} and level 7 check 10 (too high), then 5, and
		// return 60; level 0 matches nothing and returns 0, as does an empty table.
		for (int aIndex = mCookTimeInfos.Count-1; aIndex >= 0; aIndex--)
		{
			if ( (int)mCookTimeInfos.Cast<System.Collections.DictionaryEntry>().ElementAt(aIndex).Key <= inLevel)
			{
				cookTime = (int)mCookTimeInfos.Cast<System.Collections.DictionaryEntry>().ElementAt(aIndex).Value;
				break;
			}
		}
		
		return cookTime;
	}
	
	public int GetCookTime() {
		return GetCookTime((int)SCUserDetailsManager.Instance.GetCurrentLevelNumber());
	}
	
	public int GetRequestCount(int inLevel)
	{
		int requestCount = 0;
		// Same rule as GetCookTime: the last entry whose level is at or below inLevel wins, and 0
		// comes back when no entry qualifies.
		for (int aIndex = mRequestInfos.Count-1; aIndex >= 0; aIndex--)
		{
			if ( (int)mRequestInfos.Cast<System.Collections.DictionaryEntry>().ElementAt(aIndex).Key <= inLevel)
			{
				requestCount = (int)mRequestInfos.Cast<System.Collections.DictionaryEntry>().ElementAt(aIndex).Value;
				break;
			}
		}
		
		return requestCount;
	}
	
	public int GetRequestCount() {
		return GetRequestCount((int)SCUserDetailsManager.Instance.GetCurrentLevelNumber());
	}
	
	
	public int GetId() { return mId; }
	public int GetPoolPartyRecipeType() { return mType; }
	public int GetLevel() { return mLevel; }
	public int GetLevelOffset() { return mLevelOffset; }
	public int GetOptionCount() { return mOptionCount; }
	public int GetSampleCount() { return mSampleCount; }
	public OrderedDictionary GetCookTimeInfos() { return mCookTimeInfos; }
	public List<int> GetRecipeIds() { return mRecipeIds; }
}

}

/*
 * Holds one distribution: an id, a group id and a map from item id to probability read from
 * "p_infs". GetItemIds lists the map's keys and GetProbabilityOfItemWithId returns 0 for unknown
 * ids. The probabilities are neither checked nor normalised here.
 */
using System.Collections.Generic;

//----------------------------------------------------------------------
namespace StarChef
{
public class SCProbabilityDistributionInfo
{				
	protected int mId;	
	protected int mGroupId;	
	protected Dictionary<int, float> mProbabilityInfos;
	
	public SCProbabilityDistributionInfo()
	{
		mId = 0;
		mGroupId = 0;
	}
	
	~SCProbabilityDistributionInfo()
	{
	}

	virtual public void LoadFromJson(Dictionary<string, object> inJsonValue)
	{
		if (inJsonValue != null)
		{
			if (inJsonValue.ContainsKey("id"))
				mId = System.Convert.ToInt32(inJsonValue["id"]);			
			if (inJsonValue.ContainsKey("g_id"))
				mGroupId = System.Convert.ToInt32(inJsonValue["g_id"]);
			
			// Rebuilt on every load with non-null input, so earlier entries are dropped.
			mProbabilityInfos = new Dictionary<int, float>();
			if (inJsonValue.ContainsKey("p_infs"))
			{
				List<object> jsonArray = inJsonValue["p_infs"] as List<object>;
				for (int aIndex = 0; aIndex < jsonArray.Count; aIndex++)				
				{
					Dictionary<string, object> probabilityInfoDict = jsonArray[aIndex] as Dictionary<string, object>;
					int id = 0;
					float probability = 0.0f;
					
					if (probabilityInfoDict.ContainsKey("id"))
						id = System.Convert.ToInt32(probabilityInfoDict["id"]);
					if (probabilityInfoDict.ContainsKey("p"))
						probability = (float)System.Convert.ToDouble(probabilityInfoDict["p"]);
					
					// Dictionary.Add throws on a repeated id, and entries missing "id" all share
					// key 0, so two such entries throw.
					mProbabilityInfos.Add(id, probability);					
				}
			}
		}
	}
	
	public List<int> GetItemIds()
	{
		List<int> resultList = new List<int>();
		// Order follows Dictionary enumeration, which is not guaranteed to match the JSON order.
		foreach( KeyValuePair<int, float> aInfo in mProbabilityInfos )
		{
			resultList.Add( aInfo.Key );
		}
		return resultList;
	}
	
	public float GetProbabilityOfItemWithId( int inId )
	{
		float retValue = 0.0f;
		if (mProbabilityInfos.ContainsKey( inId ))
		{
			retValue = mProbabilityInfos[inId];
		}
		return retValue;
	}
		
	public void SetId(int inId){ mId = inId; }
	public int GetId(){ return mId; }
	
	public void SetGroupId(int inId){ mGroupId = inId; }
	public int GetGroupId(){ return mGroupId; }	
	
	public Dictionary<int, float> GetProbabilityInfos(){ return mProbabilityInfos; }
}

}

/*
 * Singleton registry of probability distributions read from the "p_ds" array, each entry parsed by
 * SCProbabilityDistributionInfo.LoadFromJson. Lookups scan the list in load order: by id they
 * return the first match or null, by group id every match, possibly none. LoadFromJson must run
 * before any lookup, as the list is only created there.
 */
using System.Collections.Generic;

//----------------------------------------------------------------------
namespace StarChef
{

public class SCProbabilityConfigManager
{
	/// <summary>
	/// Created eagerly when the class is first used; the private constructor leaves this the only
	/// instance.
	/// </summary>
	private static readonly SCProbabilityConfigManager instance = new SCProbabilityConfigManager();
	
	private List<SCProbabilityDistributionInfo> mProbabilityDistributions;
	
	private SCProbabilityConfigManager()
	{
		
	}
	
	public static SCProbabilityConfigManager Instance {
		get { return instance; }
	}

	~SCProbabilityConfigManager()
	{
	}

	virtual public void LoadFromJson(Dictionary<string, object> inJsonValue)
	{
		if (inJsonValue != null)
		{
			// Replaced on each load with non-null input, so a reload discards earlier
			// distributions; without "p_ds" the list stays empty.
			mProbabilityDistributions = new List<SCProbabilityDistributionInfo>();
			if (inJsonValue.ContainsKey("p_ds"))
			{
				List<object> jsonArray = inJsonValue["p_ds"] as List<object>;
				for (int aIndex = 0; aIndex < jsonArray.Count; aIndex++)				
				{
					SCProbabilityDistributionInfo aProbabilityInfo = new SCProbabilityDistributionInfo();
					aProbabilityInfo.LoadFromJson( jsonArray[aIndex] as Dictionary<string, object> );
					mProbabilityDistributions.Add( aProbabilityInfo );
				}
			}
		}
	}
	
	public SCProbabilityDistributionInfo GetProbabilityDistributionInfoWithId( int inId )
	{
		SCProbabilityDistributionInfo aProbabilityDistribution = null;
		for (int aIndex = 0; aIndex < mProbabilityDistributions.Count; aIndex++)
		{
			// With duplicate ids the first loaded one wins.
			if (mProbabilityDistributions[aIndex].GetId() == inId)
			{
				aProbabilityDistribution = mProbabilityDistributions[aIndex];
				break;
			}
		}
		return aProbabilityDistribution;
	}
	
	public List<SCProbabilityDistributionInfo> GetProbabilityDistributionInfoWithGroupId( int inGroupId )
	{
		// The list is new on each call, so changing it leaves the registry alone, though its
		// elements are the stored objects.
		List<SCProbabilityDistributionInfo> probabilityDistributionList = new List<SCProbabilityDistributionInfo>();
		for (int aIndex = 0; aIndex < mProbabilityDistributions.Count; aIndex++)
		{
			if (mProbabilityDistributions[aIndex].GetGroupId() == inGroupId)
			{
				probabilityDistributionList.Add( mProbabilityDistributions[aIndex] );				
			}
		}
		return probabilityDistributionList;
	}
}

}

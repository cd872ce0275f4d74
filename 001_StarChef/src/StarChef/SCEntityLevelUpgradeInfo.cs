using System;
using System.Collections.Generic;

namespace StarChef
{
	/// <summary>
	/// Parser class for getting entity upgrade info from file.
	/// </summary>
	public class SCEntityLevelUpgradeInfo
	{
		// data members
		private int		mLevelNo;
		private int		mBenifitPercent;
		private int		mRequiredCoins;
		private int		mRequiredChefHats;
		private int		mUpgradeTime;

		// Ctor
		public SCEntityLevelUpgradeInfo()
		{
			// initializing
			mLevelNo = 0;
			mBenifitPercent = 0;
			mRequiredCoins = 0;
			mRequiredChefHats = 0;
			mUpgradeTime = 0;
		}
		
		// Initializes JSON
		public void InitFromJSON( Dictionary< string, System.Object > inJsonValue )
		{
			if(inJsonValue != null)
			{
				if(inJsonValue.ContainsKey("l"))
				{
					// Convert.ToInt32 throws if the value cannot be turned into a number or does
					// not fit in an int.
					mLevelNo = Convert.ToInt32(inJsonValue["l"]);
				}
				
				if(inJsonValue.ContainsKey("b_p"))
				{
					mBenifitPercent = Convert.ToInt32(inJsonValue["b_p"]);
				}
				
				if(inJsonValue.ContainsKey("r_c"))
				{
					mRequiredCoins = Convert.ToInt32(inJsonValue["r_c"]);
				}

				if(inJsonValue.ContainsKey("r_chf_ht"))
				{
					mRequiredChefHats = Convert.ToInt32(inJsonValue["r_chf_ht"]);
				}
				
				if(inJsonValue.ContainsKey("l_t"))
				{
					mUpgradeTime = Convert.ToInt32(inJsonValue["l_t"]);
				}
			}
		}
		
		#region SCEntityLevelUpgradeInfo Interface

		// Gets the entity level
		public int GetEntityLevelNumber()
		{
			return this.mLevelNo;
		}
		
		// Set the entity level
		public void SetEntityLevelNumber( int inLevelNo)
		{
			this.mLevelNo = inLevelNo;
		}
		
		// Gets the entity benifit percentage
		public int GetBenifitPercent()
		{
			return this.mBenifitPercent;
		}
		
		// Set the entity benifit percentage
		public void SetBenifitPercent( int inBenPer)
		{
			this.mBenifitPercent = inBenPer;
		}
		
		// Gets the entity required coins
		public int GetRequiredCoins()
		{
			return this.mRequiredCoins;
		}
		
		// Set the entity required coins
		public void SetRequiredCoins( int inRequiredCoins)
		{
			this.mRequiredCoins= inRequiredCoins;
		}
		
		// Gets the entity chef hats required
		public int GetRequiredChefHats()
		{
			return this.mRequiredChefHats;
		}
		
		// Set the entity chef hats required
		public void SetRequiredChefHats( int inRequiredChefHats)
		{
			this.mRequiredChefHats= inRequiredChefHats;
		}
		
		// Gets the entity upgrade time
		public int GetUpgradeTime()
		{
			return this.mUpgradeTime;
		}
		
		// Set the  upgrade time
		public void SetUpgradeTime( int inUpgradeTime)
		{
			this.mUpgradeTime= inUpgradeTime;
		}
		
		#endregion
	}
}

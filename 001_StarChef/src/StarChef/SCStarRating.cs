/*
 * Holds the configuration for one star rating: goal values, unlocked entity ids, designation text
 * keys, and a set of placement rules for staff, decor, tables, appliances, plots and utility
 * buildings. The constructor fills every field with a default and gives each rule an empty object
 * dictionary and a default list index. InitFromJSON then overwrites only the values whose keys are
 * present in one parsed JSON object, turning each rule's list of number pairs into dictionary
 * entries. The getters hand back the parsed values, and GetFBStoryID and GetIconPath map ratings 1
 * to 5 to fixed results.
 */
using System;
using System.Collections.Generic;

namespace StarChef
{
	public class SCStarRating
	{
		/// <summary>
		/// Rating this entry describes; the config manager uses it as the map key, so each loaded
		/// entry needs its own value.
		/// </summary>
		protected int mStarRating;
		
		protected int mGoalLevel;
		
		protected int mGoalDecor;
		
		/// <summary>
		/// Entity id unlocked at this rating; the config manager scans all ratings for it in
		/// GetUnlockStarRatingForItem.
		/// </summary>
		protected uint mUnlockedEntityID;
		
		protected uint mUnlockedDecoEntityID;
		
		/// <summary>
		/// Localization key for the designation title; it also seeds the description key when
		/// desg_desc is missing.
		/// </summary>
		protected string mChefDesignationKey;
		
		protected string mChefDesignationDescriptionKey;
		
		protected SCPlacementRule mStaffHires;								// RULE 1
		
		/// <summary>
		/// Four decor rules filled by position from the decor_placement array and read back by
		/// casting an SCDecoTypes value to an index, so the enum order and the JSON order must
		/// agree.
		/// </summary>
		protected SCPlacementRule[] mDecoPlacements;						// RULE 2-5
		
		protected SCPlacementRule mTablePlacements;							// RULE 6
		
		protected SCPlacementRule mApplianceAdditions;						// RULE 9
		
		// NEW rules
		protected SCPlacementRule mPlotConstructions;
		/// <summary>
		/// Unlike the single rules, this list holds one rule per utility_construction object and is
		/// rebuilt on every InitFromJSON call.
		/// </summary>
		protected List<SCPlacementRule> mUtitilityConstructions;
		protected int mFriendAdditions;										
		/// <summary>
		/// List index for the friend rule; it is 8 unless friend_l_idx overrides it.
		/// </summary>
		protected int mFriendAdditionsIndex;
		protected int mChefHatsRewardProbabilityId;

		public SCStarRating ()
		{
			// The array has to exist before the slot fields below are written; it has exactly four
			// slots.
			mDecoPlacements = new SCPlacementRule[4];
			mStarRating = 0;
			mGoalLevel = 0;
			mGoalDecor = 0;
			mUnlockedEntityID = 0;
			mUnlockedDecoEntityID = 0;
			mChefDesignationKey = string.Empty;
			mChefDesignationDescriptionKey = string.Empty;
			// Every rule starts with an empty dictionary so InitFromJSON can Add into it directly.
			mStaffHires.mObjectList = new Dictionary<int, int> ();
			mStaffHires.mLimitCount = 0;
			mStaffHires.mLimitPoint = 0;
			// Default list indexes are 0 for staff, 1 to 4 for the decor slots, 5 for tables, 6
			// for plots, 9 for appliances and 8 for friends; any l_idx key replaces them.
			mStaffHires.mListIndex = 0;
			mDecoPlacements[0].mObjectList = new Dictionary<int, int> ();
			mDecoPlacements[0].mLimitPoint = 0;
			mDecoPlacements[0].mLimitCount = 0;
			mDecoPlacements[0].mListIndex = 1;
			mDecoPlacements[1].mObjectList = new Dictionary<int, int> ();
			mDecoPlacements[1].mLimitPoint = 0;
			mDecoPlacements[1].mLimitCount = 0;
			mDecoPlacements[1].mListIndex = 2;
			mDecoPlacements[2].mObjectList = new Dictionary<int, int> ();
			mDecoPlacements[2].mLimitPoint = 0;
			mDecoPlacements[2].mLimitCount = 0;
			mDecoPlacements[2].mListIndex = 3;
			mDecoPlacements[3].mObjectList = new Dictionary<int, int> ();
			mDecoPlacements[3].mLimitPoint = 0;
			mDecoPlacements[3].mLimitCount = 0;
			mDecoPlacements[3].mListIndex = 4;
			mTablePlacements.mObjectList = new Dictionary<int, int> ();
			mTablePlacements.mLimitCount = 0;
			mTablePlacements.mLimitPoint = 0;
			mTablePlacements.mListIndex = 5;
			mApplianceAdditions.mObjectList = new Dictionary<int, int> ();
			mApplianceAdditions.mLimitCount = 0;
			mApplianceAdditions.mLimitPoint = 0;
			mApplianceAdditions.mListIndex = 9;
			mPlotConstructions.mObjectList = new Dictionary<int, int> ();
			mPlotConstructions.mLimitCount = 0;
			mPlotConstructions.mLimitPoint = 0;
			mPlotConstructions.mListIndex = 6;
			mUtitilityConstructions = new List<SCPlacementRule> ();
			mFriendAdditions = 0;
			mFriendAdditionsIndex = 8;
			mChefHatsRewardProbabilityId = 0;
		}
		
		public void InitFromJSON( Dictionary<string, object> inJsonValue )
		{
			// A null object leaves every constructor default in place, and each missing key keeps
			// its own default.
			if( inJsonValue != null )
			{
				if( inJsonValue.ContainsKey( "star_rating" ) == true )
				{
					mStarRating = Convert.ToInt32( inJsonValue[ "star_rating" ] );
				}
				
				if( inJsonValue.ContainsKey( "goal_level" ) == true )
				{
					mGoalLevel = Convert.ToInt32( inJsonValue[ "goal_level" ] );
				}
				
				if( inJsonValue.ContainsKey( "goal_decor" ) == true )
				{
					mGoalDecor = Convert.ToInt32( inJsonValue[ "goal_decor" ] );
				}
				
				if( inJsonValue.ContainsKey( "unlocked_entity_id" ) == true )
				{
					mUnlockedEntityID = Convert.ToUInt32( inJsonValue[ "unlocked_entity_id" ] );
				}
				
				if( inJsonValue.ContainsKey( "unlocked_decor" ) == true )
				{
					mUnlockedDecoEntityID = Convert.ToUInt32( inJsonValue[ "unlocked_decor" ] );
				}
				
				if( inJsonValue.ContainsKey( "designation_name" ) == true )
				{
					// The as cast yields null when the value is not a string.
					mChefDesignationKey = inJsonValue[ "designation_name" ] as string;
			  	}
				
				// Runs after designation_name is read, because without desg_desc the description
				// key is derived from it, e.g. HEAD_CHEF becomes HEAD_CHEF_DESC.
				if(inJsonValue.ContainsKey("desg_desc") == true)
				{
					mChefDesignationDescriptionKey = inJsonValue["desg_desc"] as string;
				}
				else
				{
					mChefDesignationDescriptionKey = mChefDesignationKey + "_DESC";
				}
				
				if( inJsonValue.ContainsKey( "friend_addition" ) == true )
				{
					mFriendAdditions = Convert.ToInt32( inJsonValue[ "friend_addition" ] );
				}
				
				if( inJsonValue.ContainsKey( "friend_l_idx" ) == true )
				{
					mFriendAdditionsIndex = Convert.ToInt32( inJsonValue[ "friend_l_idx" ] );
				}
				
				if( inJsonValue.ContainsKey( "chf_hats" ) == true )
				{
					mChefHatsRewardProbabilityId = Convert.ToInt32( inJsonValue[ "chf_hats" ] );
				}
				
				// Staff hire rules
				
				if( inJsonValue.ContainsKey( "staff_hire" ) == true )
				{
					// staff_hire is an object with optional list, limit and l_idx keys.
					Dictionary<string, object> lStaffHireRuleDic = inJsonValue[ "staff_hire" ] as Dictionary<string, object>;
					
					if( lStaffHireRuleDic.ContainsKey( "list" ) == true )
					{
						List<object> lStaffHireList = lStaffHireRuleDic[ "list" ] as List<object>;
						
						for( int i = 0; i < lStaffHireList.Count; i++ )
						{
							List<object> objectIdConstruct = ( List<object> )lStaffHireList[ i ];
							
							// Only exact [id, value] pairs are stored; entries with any other
							// element count are skipped.
							if( objectIdConstruct.Count == 2 )
							{
								// A repeated object id throws from Dictionary.Add.
								mStaffHires.mObjectList.Add( Convert.ToInt32( objectIdConstruct[ 0 ] ), Convert.ToInt32( objectIdConstruct[ 1 ] ) );
							}
						}
					}
					
					if( lStaffHireRuleDic.ContainsKey( "limit" ) == true )
					{
						mStaffHires.mLimitCount = Convert.ToInt32( lStaffHireRuleDic[ "limit" ] );
					}
					
					if( lStaffHireRuleDic.ContainsKey( "l_idx" ) == true )
					{
						mStaffHires.mListIndex = Convert.ToInt32( lStaffHireRuleDic[ "l_idx" ] );
					}
					
					mStaffHires.mLimitPoint = 0;	// This rule does not have onlimit point
				}
				
	 			// Decoration/Decal rules
	 			
	 			if( inJsonValue.ContainsKey( "decor_placement" ) == true )
				{
					// Element i of decor_placement fills mDecoPlacements[i], so more than four
					// elements index past the array and fewer leave the later slots at their
					// defaults.
					List<object> lDecorRuleList = inJsonValue[ "decor_placement" ] as List<object>;
					
					for( int i = 0; i < lDecorRuleList.Count; i++ )
					{
						if( ( ( Dictionary<string, object> )lDecorRuleList[ i ] ).ContainsKey( "list" ) == true )
						{
							List<object> lDecorationList = ( ( Dictionary<string, object> )lDecorRuleList[ i ] )[ "list" ] as List<object>;
							
							if( lDecorationList != null )
							{
								for( int j = 0; j < lDecorationList.Count; j++ )
								{
									List<object> objectIdConstruct = ( List<object> )lDecorationList[ j ];
							
									if( objectIdConstruct.Count == 2 )
									{
										mDecoPlacements[ i ].mObjectList.Add( Convert.ToInt32( objectIdConstruct[ 0 ] ), Convert.ToInt32( objectIdConstruct[ 1 ] ) );
									}
								}
							}
						}
						
						if( ( ( Dictionary<string, object> )lDecorRuleList[ i ] ).ContainsKey( "limit" ) == true )
						{
							mDecoPlacements[ i ].mLimitCount = Convert.ToInt32( ( ( Dictionary<string, object> )lDecorRuleList[ i ] )[ "limit" ] );
						}
						
						// Only decor rules read points into mLimitPoint; the staff, table,
						// appliance and plot rules force it to 0.
						if( ( ( Dictionary<string, object> )lDecorRuleList[ i ] ).ContainsKey( "points" ) == true )
						{
							mDecoPlacements[ i ].mLimitPoint = Convert.ToInt32( ( ( Dictionary<string, object> )lDecorRuleList[ i ] )[ "points" ] );
						}

						if( ( ( Dictionary<string, object> )lDecorRuleList[ i ] ).ContainsKey( "l_idx" ) == true )
						{
							mDecoPlacements[ i ].mListIndex = Convert.ToInt32( ( ( Dictionary<string, object> )lDecorRuleList[ i ] )[ "l_idx" ] );
						}
					}
				}
				
				// Table placement rule
				
				if( inJsonValue.ContainsKey( "table_placement" ) == true )
				{
					// If table_placement is not an object the cast yields null, all reads are
					// skipped, and only mLimitPoint is reset below.
					Dictionary<string, object> lTabeRuleDic = inJsonValue[ "table_placement" ] as Dictionary<string, object>;
					
					if( lTabeRuleDic != null )
					{
						if( lTabeRuleDic.ContainsKey( "list" ) == true )
						{
							List<object> lTableList = lTabeRuleDic[ "list" ] as List<object>;
							
							for( int i = 0; i < lTableList.Count; i++ )
							{
								List<object> objectIdConstruct = ( List<object> )lTableList[ i ];
							
								if( objectIdConstruct.Count == 2 )
								{
									mTablePlacements.mObjectList.Add( Convert.ToInt32( objectIdConstruct[ 0 ] ), Convert.ToInt32( objectIdConstruct[ 1 ] ) );
								}
							}
						}
						
						if( lTabeRuleDic.ContainsKey( "limit" ) == true )
						{
							mTablePlacements.mLimitCount = Convert.ToInt32( lTabeRuleDic[ "limit" ] );
						}
						
						if( lTabeRuleDic.ContainsKey( "l_idx" ) == true )
						{
							mTablePlacements.mListIndex = Convert.ToInt32( lTabeRuleDic[ "l_idx" ] );
						}
					}
					
					mTablePlacements.mLimitPoint = 0;	// This rule does not have onlimit point
				}
				
				// Appliance additions rule
				
				if( inJsonValue.ContainsKey( "appliance_addition" ) == true )
				{
					Dictionary<string, object> lAppliancesRuleDic = inJsonValue[ "appliance_addition" ] as Dictionary<string, object>;
					
					if( lAppliancesRuleDic.ContainsKey( "list" ) == true )
					{
						List<object> lApplianceList = lAppliancesRuleDic[ "list" ] as List<object>;
						
						for( int i = 0; i < lApplianceList.Count; i++ )
						{
							// Appliance entries accept two or more elements; anything past the
							// second element is ignored.
							List<object> objectIdConstruct = lApplianceList[ i ] as List<object>;
							
							if( objectIdConstruct.Count >= 2 )
							{
								mApplianceAdditions.mObjectList.Add( Convert.ToInt32( objectIdConstruct[ 0 ] ), Convert.ToInt32( objectIdConstruct[ 1 ] ) );
							}
						}
					}
					
					if( lAppliancesRuleDic.ContainsKey( "limit" ) == true )
					{
						mApplianceAdditions.mLimitCount = Convert.ToInt32( lAppliancesRuleDic[ "limit" ] );
					}
					
					if( lAppliancesRuleDic.ContainsKey( "l_idx" ) == true )
					{
						mApplianceAdditions.mListIndex = Convert.ToInt32( lAppliancesRuleDic[ "l_idx" ] );
					}
					
					mApplianceAdditions.mLimitPoint = 0;	// This rule does not have onlimit point
				}
				
				// Plot constructions rules NEW
				
				if( inJsonValue.ContainsKey( "plot_construction" ) == true )
				{
					// plot_construction has the same shape as table_placement: a list of pairs
					// plus limit and l_idx.
					Dictionary<string, object> lTabeRuleDic = inJsonValue[ "plot_construction" ] as Dictionary<string, object>;
					
					if( lTabeRuleDic.ContainsKey( "list" ) == true )
					{
						List<object> lTableList = lTabeRuleDic[ "list" ] as List<object>;
						
						for( int i = 0; i < lTableList.Count; i++ )
						{
							List<object> objectIdConstruct = ( List<object> )lTableList[ i ];
							
							if( objectIdConstruct.Count == 2 )
							{
								mPlotConstructions.mObjectList.Add( Convert.ToInt32( objectIdConstruct[ 0 ] ), Convert.ToInt32( objectIdConstruct[ 1 ] ) );
							}
						}
					}
					
					if( lTabeRuleDic.ContainsKey( "limit" ) == true )
					{
						mPlotConstructions.mLimitCount = Convert.ToInt32( lTabeRuleDic[ "limit" ] );
					}
					
					if( lTabeRuleDic.ContainsKey( "l_idx" ) == true )
					{
						mPlotConstructions.mListIndex = Convert.ToInt32( lTabeRuleDic[ "l_idx" ] );
					}
					
					mPlotConstructions.mLimitPoint = 0;
				}
				
				// Cleared first so the list holds only the rules from this call; the single rules'
				// dictionaries are not cleared, so reading the same ids into one instance twice
				// would throw on Add.
				mUtitilityConstructions.Clear();
				
				if( inJsonValue.ContainsKey( "utility_construction" ) == true )
				{
					List<object> lUtilityConstructionList = inJsonValue[ "utility_construction" ] as List<object>;
					
					for( int i = 0; i < lUtilityConstructionList.Count; i++ )
					{
						SCPlacementRule lUtilityConstructionRule;
						lUtilityConstructionRule = new SCPlacementRule();
						
						// Each utility rule gets its own dictionary, so no two rules share an
						// object list.
						lUtilityConstructionRule.mObjectList = new Dictionary<int, int>(); 
						
						Dictionary<string, object> lTabeRuleDic = lUtilityConstructionList[ i ] as Dictionary<string, object>;
						
						if( lTabeRuleDic.ContainsKey( "list" ) == true )
						{
							List<object> lTableList = lTabeRuleDic[ "list" ] as List<object>;
							
							for( int j = 0; j < lTableList.Count; j++ )
							{
								List<object> objectIdConstruct = ( List<object> )lTableList[ j ];
								
								if( objectIdConstruct.Count == 2 )
								{
									lUtilityConstructionRule.mObjectList.Add( Convert.ToInt32( objectIdConstruct[ 0 ] ), Convert.ToInt32( objectIdConstruct[ 1 ] ) );
								}
							}
						}
						
						if( lTabeRuleDic.ContainsKey( "limit" ) == true )
						{
							lUtilityConstructionRule.mLimitCount = Convert.ToInt32( lTabeRuleDic[ "limit" ] );
						}
						
						if( lTabeRuleDic.ContainsKey( "l_idx" ) == true )
						{
							lUtilityConstructionRule.mListIndex = Convert.ToInt32( lTabeRuleDic[ "l_idx" ] );
						}
						
						// For utility rules mLimitPoint carries the e_id value rather than a
						// points value.
						if( lTabeRuleDic.ContainsKey( "e_id" ) == true )
						{
							lUtilityConstructionRule.mLimitPoint = Convert.ToInt32( lTabeRuleDic[ "e_id" ] );
						}
						
						mUtitilityConstructions.Add( lUtilityConstructionRule );
					}
				}
			}
		}
		
		public int GetStarRating()
		{
			return mStarRating;
		}

		public int GetGoalLevel()
		{
			return mGoalLevel;
		}

		public int GetGoalDecor()
		{
			return mGoalDecor;
		}

		public uint GetUnlockedItemID()
		{
			return mUnlockedEntityID;
		}

		public uint GetUnlockedDecoItemID()
		{
			return mUnlockedDecoEntityID;
		}

		public string GetChefDesignationKey()
		{
			return mChefDesignationKey;
		}

		// This function return the chef designtation description display string key
		
		public string GetChefDesignationDescriptionKey()
		{
			return mChefDesignationDescriptionKey;
		}
		
		// Staff hiring rules		
		public SCPlacementRule GetStaffHires()
		{
			return mStaffHires;
		}

		// Decoration placement rules
		public SCPlacementRule GetDecoPlacements( SCDecoTypes inDecoType )
		{
			// Uses Array.GetValue with the enum cast to int; a value outside 0 to 3 throws
			// IndexOutOfRangeException.
			return ( SCPlacementRule )mDecoPlacements.GetValue( ( int )inDecoType );
		}
		
		// Appliance placemet rules
		public SCPlacementRule GetApplianceAdditions()
		{
			return mApplianceAdditions;
		}

		// Table placement rules
		public SCPlacementRule GetTablePlacements()
		{
			return mTablePlacements;
		}
		
		// Plot constructions rule
		public SCPlacementRule GetPlotConstructions()
		{
			return mPlotConstructions;
		}
		
		// Utility constructions rule
		public List<SCPlacementRule> GetUtitilityConstructions()
		{
			// Returns the live list, so caller changes show up here and are wiped by the next
			// InitFromJSON.
			return mUtitilityConstructions;
		}
		
		// Friend additions rule
		public int GetFriendAdditions()
		{
			return mFriendAdditions;
		}
		
		// Friend additions index rule
		public int GetFriendAdditionsIndex()
		{
			return mFriendAdditionsIndex;
		}
		
		public int GetChefHatsRewardProbabilityId()
		{
			return mChefHatsRewardProbabilityId;
		}
		
		
		/// <summary>
		/// Ratings 1 to 5 map to fixed story ids; any other rating, including 0, gives 0.
		/// </summary>
		public int GetFBStoryID()
		{
			int lFBStoryID = 0;
			switch ( GetStarRating() )
			{
			case 1: lFBStoryID =5;
				break;
			case 2: lFBStoryID = 3;
				break;
			case 3: lFBStoryID = 2;
				break;
			case 4: lFBStoryID =6;
				break;
			case 5: lFBStoryID = 4;
				break;
			}
			return lFBStoryID;
		}
		
		/// <summary>
		/// Ratings 1 to 5 each pick a rank icon; any other rating keeps the generic chef icon.
		/// </summary>
		public string GetIconPath()
		{
			string lPath = "assets/images/ui_graphics/common/chef_icon.png";
			switch(mStarRating)
			{
			case 1:
				lPath = "assets/images/ui_graphics/common/station_chef_icon.png";
				break;
			case 2:
				lPath = "assets/images/ui_graphics/common/sous_chef_icon.png";
				break;
			case 3:
				lPath = "assets/images/ui_graphics/common/head_chef_icon.png";
				break;
			case 4:
				lPath = "assets/images/ui_graphics/common/executive_chef_icon.png";
				break;
			case 5:
				lPath = "assets/images/ui_graphics/common/star_chef_icon.png";
				break;
			default:
				break;
			}
			return lPath;
		}
	}
}

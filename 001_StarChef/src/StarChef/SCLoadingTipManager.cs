/*
 * Chooses which localization key to show as a loading tip and remembers which tips were already
 * shown, keeping that state in PlayerPrefs between sessions. The constructor restores the saved
 * category and the three lists. GenerateAndSaveLoadingTips rebuilds the eligible list for the
 * player's level band and the generic list, filtering each key through a per-band eligibility
 * check, then writes the state back. GetLoadingTip draws from unseen eligible keys first, then
 * unseen generic ones, and starts over once both are used up. When either list is empty, it falls
 * back to a list read from the localized "TIPS" string.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace StarChef
{
	/// <summary>
	/// Lazily created singleton whose tip state lives in the four fields below and in PlayerPrefs.
	/// </summary>
	public class SCLoadingTipManager
	{	
		/// <summary>
		/// Level band the eligible list was built for; a change of band clears the shown history.
		/// </summary>
		private SCLoadingTipCategory mCurrentLoadingTipCategory;
		/// <summary>
		/// Tip keys of the current band that passed their eligibility checks.
		/// </summary>
		private List<string> mEligibleTipList;
		/// <summary>
		/// Generic tip keys that passed their checks; for the generic band it is the same list
		/// object as the eligible list.
		/// </summary>
		private List<string> mGenericTipList;
		/// <summary>
		/// Keys already returned, used to avoid repeats until both pools are used up.
		/// </summary>
		private List<string> mShownTipList;
		
		public static SCLoadingTipManager mInstance = null;
		
		/// <summary>
		/// Private so that Instance is the only way to create the manager; saved state is loaded
		/// before any tip is asked for.
		/// </summary>
		private SCLoadingTipManager()
		{	
			mCurrentLoadingTipCategory = SCLoadingTipCategory.eSCLoadingTipCategoryGeneric;
			mEligibleTipList = new List<string>();
			mGenericTipList = new List<string>();
			mShownTipList = new List<string>();
			LoadLoadingTipInfoToPreference();
		}
		
		~SCLoadingTipManager()
		{
			mCurrentLoadingTipCategory = SCLoadingTipCategory.eSCLoadingTipCategoryGeneric;
			mEligibleTipList.Clear();
			mEligibleTipList = null;
			mGenericTipList.Clear();
			mGenericTipList = null;
			mShownTipList.Clear();
			mShownTipList = null;
		}
		
		
		/// <summary>
		/// Creates the manager on first use, which is also when PlayerPrefs are read.
		/// </summary>
		public static SCLoadingTipManager Instance()
		{
			if( mInstance == null )
			{
				mInstance = new SCLoadingTipManager();
			}
			return mInstance;
		}
		
		/// <summary>
		/// Generation must come before saving so that the saved lists match the player's current
		/// level and game state.
		/// </summary>
		public void GenerateAndSaveLoadingTips( )
		{
			GenerateLoadingTipList();
			SaveLoadingTipInfoToPreference();
		}
		
		/// <summary>
		/// Returns a tip key. Shown history changes here only in memory and reaches PlayerPrefs on
		/// the next GenerateAndSaveLoadingTips.
		/// </summary>
		public string GetLoadingTip()
		{
			string tip = string.Empty;
			List<string> openTipPool = new List<string>();
			// Both lists must be non-empty; otherwise the tip stays empty and the localized
			// fallback below is used.
			if( mEligibleTipList.Count > 0 && mGenericTipList.Count > 0 )
			{
				// first we check for any fresh tips from the eligible tips of the current leve category
				// if not we use the tips from the generic category
				// Else we clear all tips of the current level category and show one from the eligible tip list
				foreach( string eligibleKey in mEligibleTipList )
				{
					if( !mShownTipList.Contains( eligibleKey ) )
					{
						openTipPool.Add( eligibleKey );
					}
				}
				if( openTipPool.Count > 0 )
				{
					tip = openTipPool[ UnityEngine.Random.Range( 0,openTipPool.Count ) ];
					mShownTipList.Add( tip );
				}
				else
				{
					foreach( string genericKey in mGenericTipList )
					{
						if( !mShownTipList.Contains( genericKey ) )
						{
							openTipPool.Add( genericKey );
						}
					}
					if( openTipPool.Count > 0 )
					{
						tip = openTipPool[ UnityEngine.Random.Range( 0,openTipPool.Count ) ];
						mShownTipList.Add( tip );
					}
				}
				
				// Reached empty only when every eligible and every generic key has been shown; the
				// history is reset and a random eligible key starts the next round.
				if( openTipPool.Count == 0 )
				{
					// case of all tips have been used up	
					ClearAllTips();
					tip = mEligibleTipList[ UnityEngine.Random.Range( 0,mEligibleTipList.Count ) ];
					mShownTipList.Add( tip );
				}
			}
			
			// Example: a localized value "TIP_3, TIP_7" splits on ", " into two keys and one is
			// picked at random.
			if( tip == string.Empty )
			{
			// fetch tips from the resource variables file
				string tipData = CLocalizationManager.Instance( ).GetLocalizedStringForKey( "TIPS", string.Empty );	
				// A result equal to the key text itself is treated as no value, and "TIP_1" is
				// used instead.
				if( tipData ==  "TIPS")
				{
					tip = "TIP_1";
				}
				else
				{
					string[] delim = { ", " };
					// Split always returns at least one element, so an empty string yields a
					// single empty key.
					List<string> tipCollection = new List<string>(tipData.Split( delim, StringSplitOptions.None ) );
					if( tipCollection.Count > 0 )
					{
						tip = tipCollection[ UnityEngine.Random.Range( 0,tipCollection.Count ) ];
					}
				}
			}
			return tip;
		}
		
		private List<string> GetLoadingTipForCategory( SCLoadingTipCategory inCategory )
		{
			List<string> tipList = (SCLoadingTipConfigManager.Instance()).GetLoadingTipListForCategory( (int)inCategory );
			return tipList;
		}
		
		/// <summary>
		/// Falls back to level 1 until the game scene exists and has finished loading.
		/// </summary>
		private int GetCurrentLevelNumber( )
		{
			int levelNumber = 1;
			if( SCUserInterfaceManager.Instance().GetGameScene() != null && SCUserInterfaceManager.Instance().GetGameScene().IsGameLoadingCompleted()  )
			{
				levelNumber = (int)SCUserDetailsManager.Instance.GetCurrentUserLevelNumber();
			}
			return levelNumber;
		}
		
		/// <summary>
		/// Maps a level to its band: 1 to 4, 5 to 10 and so on in steps of ten up to 50, then above
		/// 50. A level below 1 stays generic. Example: level 23 gives the 21 to 30 band.
		/// </summary>
		private SCLoadingTipCategory GetCurrentLevelCategory()
		{
			SCLoadingTipCategory levelCategory = SCLoadingTipCategory.eSCLoadingTipCategoryGeneric;
			int userLevel = GetCurrentLevelNumber();
			
			if( userLevel >= 1 && userLevel <= 4 )
			{
				levelCategory = SCLoadingTipCategory.eSCLoadingTipCategoryLvl1To4;
			}
			// The bands do not overlap, so this chain starting with a plain if does not undo the 1
			// to 4 match.
			if( userLevel >= 5 && userLevel <= 10 )
			{
				levelCategory = SCLoadingTipCategory.eSCLoadingTipCategoryLvl5To10;		
			}
			else if( userLevel >= 11 && userLevel <= 20 )
			{
				levelCategory = SCLoadingTipCategory.eSCLoadingTipCategoryLvl11To20;		
			}
			else if( userLevel >= 21 && userLevel <= 30 )
			{
				levelCategory = SCLoadingTipCategory.eSCLoadingTipCategoryLvl21To30;		
			}
			else if( userLevel >= 31 && userLevel <= 40 )
			{
				levelCategory = SCLoadingTipCategory.eSCLoadingTipCategoryLvl31To40;		
			}
			else if( userLevel >= 41 && userLevel <= 50 )
			{
				levelCategory = SCLoadingTipCategory.eSCLoadingTipCategoryLvl41To50;		
			}
			else if( userLevel > 50 )
			{
				levelCategory = SCLoadingTipCategory.eSCLoadingTipCategoryLvl50Above;		
			}
			return levelCategory;
		}
		
		/// <summary>
		/// Fetches the configured keys for the band and keeps those that pass that band's check. An
		/// unlisted category returns an empty list.
		/// </summary>
		private List<string> GetEligibleListOfTipsForCategory( SCLoadingTipCategory inTipCategory )
		{
			List<string> tipList = new List<string>();
			// get the total tip list for that category
			List<string> prospectiveTipList = GetLoadingTipForCategory( inTipCategory);
			// for each tip in the list check for the eligibility
			if( inTipCategory == SCLoadingTipCategory.eSCLoadingTipCategoryGeneric )
			{
				for( int counter = 0; counter < prospectiveTipList.Count; counter ++ )
				{
					bool isEligible = IsGenericTipCategoryEligible( prospectiveTipList[ counter ] );
					if( isEligible )  
					{
						tipList.Add( prospectiveTipList[ counter ] );
					}
				}
			}
			else if( inTipCategory == SCLoadingTipCategory.eSCLoadingTipCategoryLvl1To4 )
			{
				for( int counter = 0; counter < prospectiveTipList.Count; counter ++ )
				{
					bool isEligible = IsLoadingTipForCategoryLvl1To4Eligible( prospectiveTipList[ counter ] );
					if( isEligible )  
					{
						tipList.Add( prospectiveTipList[ counter ] );
					}
				}
			}
			else if( inTipCategory == SCLoadingTipCategory.eSCLoadingTipCategoryLvl5To10 )
			{
				for( int counter = 0; counter < prospectiveTipList.Count; counter ++ )
				{
					bool isEligible = IsLoadingTipForCategoryLvl5To10Eligible( prospectiveTipList[ counter ] );
					if( isEligible )  
					{
						tipList.Add( prospectiveTipList[ counter ] );
					}
				}
			}
			else if( inTipCategory == SCLoadingTipCategory.eSCLoadingTipCategoryLvl11To20 )
			{
				for( int counter = 0; counter < prospectiveTipList.Count; counter ++ )
				{
					bool isEligible = IsLoadingTipForCategoryLvl11To20Eligible( prospectiveTipList[ counter ] );
					if( isEligible )  
					{
						tipList.Add( prospectiveTipList[ counter ] );
					}
				}
			}
			else if( inTipCategory == SCLoadingTipCategory.eSCLoadingTipCategoryLvl21To30 )
			{
				for( int counter = 0; counter < prospectiveTipList.Count; counter ++ )
				{
					bool isEligible = IsLoadingTipForCategoryLvl21To30Eligible( prospectiveTipList[ counter ] );
					if( isEligible )  
					{
						tipList.Add( prospectiveTipList[ counter ] );
					}
				}
			}
			else if( inTipCategory == SCLoadingTipCategory.eSCLoadingTipCategoryLvl31To40 )
			{
				for( int counter = 0; counter < prospectiveTipList.Count; counter ++ )
				{
					bool isEligible = IsLoadingTipForCategoryLvl31To40Eligible( prospectiveTipList[ counter ] );
					if( isEligible )  
					{
						tipList.Add( prospectiveTipList[ counter ] );
					}
				}
			}
			else if( inTipCategory == SCLoadingTipCategory.eSCLoadingTipCategoryLvl41To50 )
			{
				for( int counter = 0; counter < prospectiveTipList.Count; counter ++ )
				{
					bool isEligible = IsLoadingTipForCategoryLvl41To50Eligible( prospectiveTipList[ counter ] );
					if( isEligible )  
					{
						tipList.Add( prospectiveTipList[ counter ] );
					}
				}
			}
			else if( inTipCategory == SCLoadingTipCategory.eSCLoadingTipCategoryLvl50Above )
			{
				for( int counter = 0; counter < prospectiveTipList.Count; counter ++ )
				{
					bool isEligible = IsLoadingTipForCategoryLvl50AboveEligible( prospectiveTipList[ counter ] );
					if( isEligible )  
					{
						tipList.Add( prospectiveTipList[ counter ] );
					}
				}
			}
			return tipList;
		}
		
		/// <summary>
		/// Keys not tested below are always eligible.
		/// </summary>
		private bool IsGenericTipCategoryEligible( string inTipKey )
		{
			bool status = true;
			// Ineligible when placed decoratives of subtype 1 already equal the level's maximum,
			// unless the subtype 34 check below reopens it.
			if( inTipKey == "GEN_TIP_0001" )
			{
				// check if they should be eligible untill max limits are reached 
				uint userLevel  = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
				int inLevelNum = (int) userLevel;
				int maxAdditionalItems = SCGameEntityManager.Instance.GetMaxQuantityOfEntity( SCGameEntityTypes.eSCGameEntityTypeDecorative, 1, inLevelNum );
				List<SCGameObject> decorObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType( SCGameEntityTypes.eSCGameEntityTypeDecorative, 1, false );
				int currentItems = decorObjects.Count;
				if( maxAdditionalItems == currentItems )
				{
					status = false;
				}
				
				// taking GardenRestaurant into consideration
				if( !status )
				{
					// The level used for subtype 34 is offset by the construction level minus one.
					// For example, at level 20 with construction at level 12, the lookup uses
					// level 20 - 11 = 9.
					int restaurantContructedOnLevel = SCGameStateManager.Instance.GetGardenRestaurantContructedLevel() - 1;
					if( restaurantContructedOnLevel > 0 )
					{
						inLevelNum -= restaurantContructedOnLevel;
						maxAdditionalItems = SCGameEntityManager.Instance.GetMaxQuantityOfEntity( SCGameEntityTypes.eSCGameEntityTypeDecorative, 34, inLevelNum );
						decorObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType( SCGameEntityTypes.eSCGameEntityTypeDecorative, 34, false );
						currentItems = decorObjects.Count;
						if( maxAdditionalItems > currentItems )
						{
							status = true;	
						}
					}
				}
			}
			else if( inTipKey == "GEN_TIP_0002" )
			{
				// check for any appliance unlock and for any one unlocked item	
				List<SCGameEntity> applianceEntities = SCGameEntityManager.Instance.GetGameEntityList( SCGameEntityTypes.eSCGameEntityTypeAppliance, 1 );
				// Eligible as soon as one appliance of subtype 1 is unlocked at the current level
				// and still has fewer placed copies than its maximum.
				uint userLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
				status = false;
				for( int typeCounter = 0; typeCounter < applianceEntities.Count; typeCounter ++  )
				{
					SCGameEntity entity = applianceEntities[ typeCounter ];
					SCGameEntityTypes entityType = entity.GetEntityType();
					uint subTypeValue = entity.GetEntitySubType();
					int inLevelNum = (int) userLevel;
					int maxQty = SCGameEntityManager.Instance.GetMaxQuantityOfEntity( entityType, (int)subTypeValue, inLevelNum );
					int placedObjectsCount = SCGameObjectManager.Instance.GetObjectCountOfEntity( entity );
					if( userLevel >= entity.GetUnlockLevel() && placedObjectsCount < maxQty )
					{
						// find one item that is unlocked
						status = true;
						break;
					}
				}
			}
			else if(inTipKey == "GEN_TIP_0005")
			{
				// Ineligible when GetIsLoggedInToFB reports true.
				if(SCUserDetailsManager.Instance.GetIsLoggedInToFB()==true)
				{
					status = false;
				}
			}
			return status;
		}
		
		/// <summary>
		/// Every key in the 1 to 4 band passes.
		/// </summary>
		private bool IsLoadingTipForCategoryLvl1To4Eligible( string inTipKey )
		{
			bool status = true;
			return status;
		}
		
		private bool IsLoadingTipForCategoryLvl5To10Eligible( string inTipKey )
		{	
			bool status = true;
			// These three keys need level 9 or above; other keys in the band always pass.
			if( inTipKey == "LVL_5_10_TIP_0001" || inTipKey == "LVL_5_10_TIP_0002" || inTipKey == "LVL_5_10_TIP_0003" )
			{
				// check for level 9
				uint userlevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
				if( userlevel < 9 )
				{
					status = false;
				}
			}
			return status;
		}
		
		private bool IsLoadingTipForCategoryLvl11To20Eligible( string inTipKey )
		{	
			bool status = true;
			int inLevelNum = (int) SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			// Each unlocked actor of subtype 3 or 4 with a station overwrites status in turn, so
			// the last such entity decides. If none has a station, the tip stays eligible.
			if( inTipKey ==  "LVL_11_20_TIP_0001")
			{
				// check for atleast 1 staff and 1item is unlocked 	
				List<SCGameEntity> laborEntities = SCGameEntityManager.Instance.GetGameEntityList( SCGameEntityTypes.eSCGameEntityTypeActor, 3 );
				List<SCGameEntity> chefEntities = SCGameEntityManager.Instance.GetGameEntityList( SCGameEntityTypes.eSCGameEntityTypeActor, 4 );
				
				laborEntities.AddRange( chefEntities );
				//walk thru all Labor entities, check the unlock level and the station where they are to be placed is vacant
				for( int entityCounter = 0; entityCounter < laborEntities.Count; entityCounter ++ )
				{
					SCGameEntity entity = laborEntities[ entityCounter ];
					if( entity.GetUnlockLevel() <= inLevelNum )
					{
						SCCookingStationObject associatedStation = SCGameUtilities.GetAssociatedStation( entity );
						if( associatedStation != null )
						{
							// A station counts as open when it is available for cooking and has no
							// chef assigned.
							if( associatedStation.IsAvailableForCooking( ) && associatedStation.GetAssociatedChef() == null )
							{
								status = true;
							}
							else
							{
								status = false;
							}
						}
					}
				}
			}
			else if( inTipKey == "LVL_11_20_TIP_0002" )
			{
				// get the max friends invite to win badge for current level
				// check if the user has any free friends to get the badges
				uint userStarRatingValue = SCUserDetailsManager.Instance.GetStarRating();
				SCStarRating scststarRatingConfigData = SCStarRatingConfigManager.Instance().GetStarRatingDetails( userStarRatingValue );
				SCStarUpState userStarUpState = SCUserDetailsManager.Instance.GetStarUpState();
				int userStarRatingFriendMaxCount = scststarRatingConfigData.GetFriendAdditions();
				// Ineligible when the star rating allows no friend additions, or when the added
				// count has reached the maximum, e.g. maximum 3 with 3 added.
				if( userStarRatingFriendMaxCount > 0 )
				{
					if( userStarUpState.mAddedFriendCount >= userStarRatingFriendMaxCount )
					{
						status = false;
					}
				}
				else
				{
					status = false;
				}
			}
			else if( inTipKey == "LVL_11_20_TIP_0003" )
			{
				status = true;
			}
			else if( inTipKey == "LVL_11_20_TIP_0004" )
			{
				if( !SCGameUtilities.HasAnyUnlockedRestaurantOrKitchenPlotToConstruct() )
				{
					status = false;
				}
			}
			else if( inTipKey == "LVL_11_20_TIP_0005" )
			{
				if( !SCGameUtilities.HasAnyUnlockedRestaurantOrKitchenPlotToConstruct() )
				{
					status = false;
				}
			}
			else if( inTipKey == "LVL_11_20_TIP_0009" )
			{
				// Order foods now panel unlock
				int orderFoodPanelTipLvl = SCGameVariablesConfigManager.Instance().GetOrderNowUnlockLevel();
				// Ineligible below the level at which the order-now feature unlocks.
				if( inLevelNum < orderFoodPanelTipLvl )
				{
					status = false;
				}	
			}
			else if( inTipKey == "LVL_11_20_TIP_0010" )
			{
				int bankPlotId = 1;
				if( !SCGameUtilities.HasUnlockedPlotToConstruct( bankPlotId ) )
				{
					status = false;
				}
			}
			return status;
		}
		
		private bool IsLoadingTipForCategoryLvl21To30Eligible( string inTipKey )
		{	
			bool status = true;
			// Both keys share one plot check; any other key in this band passes.
			if( inTipKey == "LVL_21_30_TIP_0002" || inTipKey == "LVL_21_30_TIP_0003" )
			{
				// check for unlock of cheese shop
				if( !SCGameUtilities.HasUnlockedPlotToConstruct( 18 ) )
				{
					status = false;
				}
			}
			return status;
		}
		
		private bool IsLoadingTipForCategoryLvl31To40Eligible( string inTipKey )
		{	
			bool status = true;
			// Eligible if either the plot can be built or the terrain group is already unlocked.
			if( inTipKey == "LVL_31_40_TIP_0001" )
			{
				// check if theres a unlocked beach plot to construct or the beach terrain itself is unlocked
				if( !SCGameUtilities.HasUnlockedPlotToConstruct(33) && !SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(33) )
				{
					status = false;
				}	
			}
			else if( inTipKey == "LVL_31_40_TIP_0002" )
			{
				// check only if the beach terrain is unlocked
				if( !SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(33) )
				{
					status = false;
				}
			}
			return status;
		}
		
		private bool IsLoadingTipForCategoryLvl41To50Eligible( string inTipKey )
		{	
			bool status = true;
			// Ineligible unless plot 20 can be built.
			if( inTipKey == "LVL_41_50_TIP_0001" )
			{
				// check if theres a unlocked Pizza plot to construct
				int pizzaPlotId = 20;
				if( !SCGameUtilities.HasUnlockedPlotToConstruct( pizzaPlotId ) )
				{
					status = false;
				}
			}
			return status;
		}
		
		private bool IsLoadingTipForCategoryLvl50AboveEligible( string inTipKey )
		{	
			bool status = true;
			// Ineligible unless terrain group 21 is unlocked.
			if( inTipKey == "LVL_50_ABOVE_TIP_0001" )
			{
				// check if the unlock for the sushi terrain plot could have been done by then, that is if level is above 50.
				if( !SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(21) )
				{
					status = false;
				}
			}
			return status;
		}
		
		/// <summary>
		/// Clears only the shown history; the eligible and generic lists are kept.
		/// </summary>
		private void ClearAllTips()
		{
			mShownTipList.Clear();
		}
		
		private void GenerateLoadingTipList()
		{
			// Nothing is rebuilt before the game scene has loaded or below level 5, so the saved
			// or empty lists stay in use. Because of this gate the band here is always 5 to 10 or
			// higher.
			if( SCUserInterfaceManager.Instance().GetGameScene() !=null && SCUserInterfaceManager.Instance().GetGameScene().IsGameLoadingCompleted() && GetCurrentLevelNumber() >= 5 )
			{
				SCLoadingTipCategory currentLevelCategory = GetCurrentLevelCategory();
				// A band change resets the shown history so the new band's tips all count as
				// unseen.
				if( currentLevelCategory != mCurrentLoadingTipCategory )
				{
					ClearAllTips();
				}
				mCurrentLoadingTipCategory = currentLevelCategory;
				mEligibleTipList = GetEligibleListOfTipsForCategory( mCurrentLoadingTipCategory );
				if( mCurrentLoadingTipCategory == SCLoadingTipCategory.eSCLoadingTipCategoryGeneric )
				{
					// Aliasing keeps one list for the generic band; the else branch builds a
					// separate generic list.
					mGenericTipList = mEligibleTipList;
				}
				else
				{
					mGenericTipList = GetEligibleListOfTipsForCategory( SCLoadingTipCategory.eSCLoadingTipCategoryGeneric );
				}
			}
		}
		
		/// <summary>
		/// Each list is joined with commas, e.g. ["A","B","C"] becomes "A,B,C". An empty list
		/// writes nothing, so the value stored earlier remains.
		/// </summary>
		private void SaveLoadingTipInfoToPreference( )	
		{
			// save the current level category
			if( mCurrentLoadingTipCategory != SCLoadingTipCategory.eSCLoadingTipCategoryGeneric )
			{
				// The generic category is not written, so a previously saved band value stays in
				// PlayerPrefs.
				PlayerPrefs.SetInt( "curr_cat", (int) mCurrentLoadingTipCategory );
			}
			// save the eligible tip list and the shown tip list
			string appendedString = string.Empty;
			if( mEligibleTipList.Count > 0 )
			{
				for( int counter = 0; counter < mEligibleTipList.Count; counter ++ )
				{
					if( counter != mEligibleTipList.Count - 1 )
					{
						appendedString = appendedString + mEligibleTipList[ counter ] + ",";	
					}
					else
					{
						appendedString = appendedString + mEligibleTipList[ counter ];
					}
				}
				PlayerPrefs.SetString( "eligbl_tp_str", appendedString );
			}
			
			appendedString = string.Empty;
			if( mGenericTipList.Count > 0 )
			{
				for( int counter = 0; counter < mGenericTipList.Count; counter ++ )
				{
					if( counter != mGenericTipList.Count - 1 )
					{
						appendedString = appendedString + mGenericTipList[ counter ] + ",";	
					}
					else
					{
						appendedString = appendedString + mGenericTipList[ counter ];
					}
				}
				PlayerPrefs.SetString( "gen_tp_str", appendedString );
			}
			
			appendedString = string.Empty;
			if( mShownTipList.Count > 0 )
			{
				for( int counter = 0; counter < mShownTipList.Count; counter ++ )
				{
					if( counter != mShownTipList.Count - 1 )
					{
						appendedString = appendedString + mShownTipList[ counter ] + ",";	
					}
					else
					{
						appendedString = appendedString + mShownTipList[ counter ];
					}
				}
				PlayerPrefs.SetString( "shn_tp_str", appendedString );
			}
		}
		
		/// <summary>
		/// Restores each part only when its key exists; missing keys leave the values the
		/// constructor set. Lists are split on the comma that the save step uses.
		/// </summary>
		private void LoadLoadingTipInfoToPreference( )
		{
			// load the current level category
			if( PlayerPrefs.HasKey( "curr_cat" ) )
			{
				mCurrentLoadingTipCategory = (SCLoadingTipCategory) PlayerPrefs.GetInt( "curr_cat" );	
			}
			if( PlayerPrefs.HasKey( "eligbl_tp_str" ) )
			{
				string eligibleTips = PlayerPrefs.GetString( "eligbl_tp_str" );
				string[] eligibleTipsArray = eligibleTips.Split( ",".ToCharArray() );
				// The list is cleared before refilling, so a stored value replaces rather than
				// extends it.
				mEligibleTipList.Clear();
				for( int counter = 0; counter < eligibleTipsArray.Length; counter ++ )
				{
					mEligibleTipList.Add( eligibleTipsArray[ counter ] );
				}
			}
			
			if( PlayerPrefs.HasKey( "gen_tp_str" ) )
			{
				string genericTips = PlayerPrefs.GetString( "gen_tp_str" );
				string[] genericTipsArray = genericTips.Split( ",".ToCharArray() );
				mGenericTipList.Clear();
				for( int counter = 0; counter < genericTipsArray.Length; counter ++ )
				{
					mGenericTipList.Add( genericTipsArray[ counter ] );
				}
			}
			
			if( PlayerPrefs.HasKey( "shn_tp_str" ) )
			{
				string shownTips = PlayerPrefs.GetString( "shn_tp_str" );
				string[] shownTipsArray = shownTips.Split( ",".ToCharArray() );
				mShownTipList.Clear();
				for( int counter = 0; counter < shownTipsArray.Length; counter ++ )
				{
					mShownTipList.Add( shownTipsArray[ counter ] );
				}
			}
		}	
	}
}

/*
 * Keeps every terrain plot from the config list in a map keyed by sub id and answers unlock, cost,
 * time and position questions through a lazily created shared instance. InitFromJSON clears and
 * refills the map and has to run before any query. A plot unlocks by star rating when it has one
 * and by player level otherwise. The unlock lists and the next and last searches scan all plots,
 * while the per-plot getters index the map and return 0 or an empty rectangle for unknown ids.
 */
using System;
using System.Collections.Generic;
using Neuron;

namespace StarChef
{
	public class SCTerrainPlotConfigManager
	{
		protected Dictionary<int, SCTerrainPlot> mTerrainPlotMap;
		
		private static SCTerrainPlotConfigManager _instance;
		
		public SCTerrainPlotConfigManager()
		{
			mTerrainPlotMap = new Dictionary<int, SCTerrainPlot>();
		}
		
		public static SCTerrainPlotConfigManager Instance()
		{
			if( _instance == null )
			{
				_instance = new SCTerrainPlotConfigManager();
			}
			
			return _instance;
		}
		
		private void DeleteInstance()
		{
			mTerrainPlotMap.Clear();
		}
		
		public void InitFromJSON( List<object> inJsonValue )
		{
			DeleteInstance();
			
			if( inJsonValue != null )
			{
				for( int i = 0; i < inJsonValue.Count; i++ )
				{
					Dictionary<string, object> lTerrainPlotMap = inJsonValue[ i ] as Dictionary<string, object>;
					
					SCTerrainPlot lTerrainPlot = new SCTerrainPlot();
					
					lTerrainPlot.InitFromJSON( lTerrainPlotMap );
					
					// Keyed by sub id, not plot id; a repeated sub id makes Add throw
					// ArgumentException.
					mTerrainPlotMap.Add( lTerrainPlot.GetTerrainPlotSubID(), lTerrainPlot );
				}
			}
		}			
		
		public List<int> GetTerrainPlotToUnlockForCurrentState( int inLevel, int inStarLevel )
		{
			List<int> lUnlockedTerrainPlot = new List<int>(mTerrainPlotMap.Values.Count);
			
			// first check for unlock terrain plot for current star level or level
			
			foreach( SCTerrainPlot lTerrainPlot in mTerrainPlotMap.Values )
			{
				int lStarLevelNeeded = lTerrainPlot.GetUnlockAtStarRating();
				
				// A plot with a star requirement matches only that exact star level, and one
				// without is matched on exact level instead, e.g. a star-3 plot appears only when
				// inStarLevel is 3.
				if( lStarLevelNeeded != 0 && lStarLevelNeeded == inStarLevel )
				{
					lUnlockedTerrainPlot.Add( lTerrainPlot.GetTerrainPlotSubID() );
				}
				
				else if( lStarLevelNeeded == 0 && lTerrainPlot.GetUnlockAtLevel() == inLevel )
				{
					lUnlockedTerrainPlot.Add( lTerrainPlot.GetTerrainPlotSubID() );
				}
			}
			
			return lUnlockedTerrainPlot;
			
		}
		
		public List<int> GetTerrainPlotToUnlockTillNow( int inLevel, int inStarLevel )
		{
			List<int> lUnlockedTerrainPlot = new List<int>(mTerrainPlotMap.Values.Count);
			
			// first check for unlock terrain plot for current star level or level
			
			foreach( SCTerrainPlot lTerrainPlot in mTerrainPlotMap.Values )
			{
				int lStarLevelNeeded = lTerrainPlot.GetUnlockAtStarRating();
				
				// Same split as above but with <=, so it lists every plot already reachable; a
				// plot needing star 0 and level 0 is included for any non-negative inLevel.
				if( lStarLevelNeeded != 0 && lStarLevelNeeded <= inStarLevel )
				{
					lUnlockedTerrainPlot.Add( lTerrainPlot.GetTerrainPlotSubID() );
				}
				
				else if( lStarLevelNeeded == 0 && lTerrainPlot.GetUnlockAtLevel() <= inLevel )
				{
					lUnlockedTerrainPlot.Add( lTerrainPlot.GetTerrainPlotSubID() );
				}
			}
			
			return lUnlockedTerrainPlot;
			
		}

		// This functino returns next unlocking terrain plot id
		
		public int GetNextUnlockingTerrainPlotId( int inLevel, int inStarLevel )
		{
			// lMinLevel still equal to inLevel marks that nothing has been found yet, since every
			// candidate's level is above inLevel.
			int lMinLevel = inLevel;
			
			int lTerrainPlotSubId = 0;

			bool mIsUnlockingPlotFound = false;
			
			foreach( SCTerrainPlot lTerrainPlot in mTerrainPlotMap.Values )
			{
				SCTerrainPlot lTerrainObj = ( SCTerrainPlot )lTerrainPlot;
				
				if( lTerrainObj.GetUnlockAtLevel() > inLevel )
				{
					// Only unlock levels are compared, and ties keep the plot enumerated first,
					// e.g. inLevel 5 with plots at 8, 12 and 7 in that order takes 8, skips 12,
					// then switches to 7.
					if( lMinLevel > lTerrainObj.GetUnlockAtLevel() || lMinLevel == inLevel )
					{
						lMinLevel = lTerrainObj.GetUnlockAtLevel();
						
						lTerrainPlotSubId = lTerrainObj.GetTerrainPlotSubID();

						mIsUnlockingPlotFound = true;
					}
				}
			}
			
			if( mIsUnlockingPlotFound == false )
			{
				lTerrainPlotSubId = 0;
			}
			
			return lTerrainPlotSubId;
		}

		// This function return last unlocked terrain plot id
		
		public int GetLastUnlockedTerrainPlotId( int inLevel, int inStarLevel )
		{
			List<int> lUnlockedTerrainPlot = GetTerrainPlotToUnlockTillNow( inLevel, inStarLevel );
			
			// Starting at 1 means only plots whose unlock level is above 1 can be chosen; if none
			// qualify the result is 0.
			int lMinLevel = 1;

			int lPlotId = 0;

			foreach( int lPlotSubId in lUnlockedTerrainPlot )
			{
				// Every id in the list came from this map, so the indexer finds it.
				SCTerrainPlot lTerrainObj = mTerrainPlotMap[ lPlotSubId ];
				
				// Strict < keeps the first of equal levels, so the result is the reached plot with
				// the highest unlock level, e.g. levels 3, 9, 9 give the first 9.
				if( lMinLevel < lTerrainObj.GetUnlockAtLevel() )
				{
					lMinLevel = lTerrainObj.GetUnlockAtLevel();
					
					lPlotId = lTerrainObj.GetTerrainPlotSubID();
				}
			}
			return lPlotId;
		}

		// This function return unlock start value for terrain plot
		
		public int GetUnlockStarValueForTerrainPlot( int inTerrainPlot )
		{			
			int lUnlockStarLevel = 0;

			if( mTerrainPlotMap.ContainsKey( inTerrainPlot ) == true )
			{
				lUnlockStarLevel = mTerrainPlotMap[ inTerrainPlot ].GetUnlockAtStarRating();
			}

			return lUnlockStarLevel;
		}

		// This function return unlock level number for terrain plot
		
		public int GetUnlockLevelNumberForTerrainPlot( int inTerrainPlot )
		{			
			int lUnlockLevelNumber = 0;

			if( mTerrainPlotMap.ContainsKey( inTerrainPlot ) == true )
			{
				lUnlockLevelNumber = mTerrainPlotMap[ inTerrainPlot ].GetUnlockAtLevel();
			}

			return lUnlockLevelNumber;
		}

		// This function return unlock threshold level number for terran plot
		
		public int GetUnlockThresholdLevelNumberForTerrainPlot( int inTerrainPlot )
		{
			int lUnlockThresholdLevelNumber = 0;

			if( mTerrainPlotMap.ContainsKey( inTerrainPlot ) == true )
			{
				lUnlockThresholdLevelNumber = mTerrainPlotMap[ inTerrainPlot ].GetUnlockAtThresholdLevel();
			}
			
			return lUnlockThresholdLevelNumber;
		}

		// This function return construction time for terrain plot
		
		public int GetUnlockConstructionTimeForTerrainPlot( int inTerrainPlot )
		{			
			int lConstructionTime = 0;

			if( mTerrainPlotMap.ContainsKey( inTerrainPlot ) == true )
			{
				lConstructionTime = mTerrainPlotMap[ inTerrainPlot ].GetConstructionTime();
			}
			
			// A positive reduced time from SCUserDetailsManager replaces the configured time, even
			// for an id missing from the map.
			if( SCUserDetailsManager.Instance.GetReducedConstructionTimeFor( inTerrainPlot ) > 0 )
			{
				lConstructionTime = ( int )SCUserDetailsManager.Instance.GetReducedConstructionTimeFor( inTerrainPlot );
			}
			
			return lConstructionTime;
		}		
		
		/// <summary>
		/// Returns the configured time only, without the per-user reduction applied above.
		/// </summary>
		public int GetActualConstructionTimeForPlot( int inTerrainPlot )
		{
			int lConstructionTime = 0;
			
			if( mTerrainPlotMap.ContainsKey( inTerrainPlot ) == true )
			{
				lConstructionTime = mTerrainPlotMap[ inTerrainPlot ].GetConstructionTime();
			}
			
			return lConstructionTime;
		}

		// This function return construction cost for terrain plot
		
		public int GetUnlockConstructionCostForTerrainPlot( int inTerrainPlot )
		{
			int lConstructionCost = 0;

			if( mTerrainPlotMap.ContainsKey( inTerrainPlot ) == true )
			{
				lConstructionCost = mTerrainPlotMap[ inTerrainPlot ].GetConstructionCost();
			}
			
			return lConstructionCost;
		}

		// This function return terrain area for terrain plot
		
		public CRect GetTerrainAreaForTerrainPlot( int inTerrainPlot )
		{
			CRect lTerrainGrid = new CRect( 0.0f, 0.0f, 0.0f, 0.0f );

			if( mTerrainPlotMap.ContainsKey( inTerrainPlot ) == true )
			{
				lTerrainGrid = mTerrainPlotMap[ inTerrainPlot ].GetTerrainArea();

				// Stored rects keep the far corner in the size fields, so subtracting the origin
				// gives real width and height, e.g. origin (2, 3) with stored size (10, 8) becomes
				// size (8, 5).
				lTerrainGrid.size.width = lTerrainGrid.size.width - lTerrainGrid.origin.x;

				lTerrainGrid.size.height = lTerrainGrid.size.height - lTerrainGrid.origin.y;
			}

			return lTerrainGrid;
		}

		// This function search for the terrain plot in which point is located and return the plotId
		
		public int GetTerrainPlotIdForTerrainPosition( CPoint inTerrainPosition )
		{
			int lPlotId = 0;
			
			foreach( KeyValuePair<int, SCTerrainPlot> lTerrainPlot in mTerrainPlotMap )
			{
				CRect lPlotArea = lTerrainPlot.Value.GetTerrainArea();

				// Bounds are inclusive on all four edges and use the stored far corner, so a point
				// on an edge shared by two plots goes to whichever plot is enumerated first.
				if(inTerrainPosition.x >= lPlotArea.origin.x && inTerrainPosition.x <= lPlotArea.size.width
				   && inTerrainPosition.y >= lPlotArea.origin.y && inTerrainPosition.y <= lPlotArea.size.height)
				{
					// Returns the map key, which is the sub id; the result stays 0 when no plot
					// contains the point.
					lPlotId = lTerrainPlot.Key;
					
					break;
				}
			}
			
			return lPlotId;
		}
	}
}

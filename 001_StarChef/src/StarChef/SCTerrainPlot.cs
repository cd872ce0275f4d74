/*
 * Describes one terrain plot read from a JSON object: its ids, the level or star rating that
 * unlocks it, its construction cost and times, and the grid rectangle it covers. The constructor
 * zeroes everything, and InitFromJSON overwrites only the fields whose keys are present, deriving
 * a threshold level when none is given. SCTerrainPlotConfigManager reads these getters and keys
 * each plot by its sub id.
 */
using System;
using System.Collections.Generic;

namespace StarChef
{
	public class SCTerrainPlot
	{
		protected int mTerrainPlotID;
		
		/// <summary>
		/// The config manager stores the plot under this sub id, not under mTerrainPlotID.
		/// </summary>
		protected int mTerrainPlotSubID;

		protected int mUnlockAtLevel;

		protected int mUnlockAtThresholdLevel;
		
		/// <summary>
		/// Non-zero means the plot unlocks by star rating; zero makes the manager fall back to
		/// mUnlockAtLevel.
		/// </summary>
		protected int mUnlockAtStarRating;

		protected int mConstructionCost;

		protected int mConstructionTime;
		
		protected int mConstructionSpeedupTime;

		/// <summary>
		/// Parsed from the grid string; the manager treats size.width and size.height as the far x
		/// and y corners, not as extents.
		/// </summary>
		protected Neuron.CRect mTerrainArea;
		
		public SCTerrainPlot()
		{
			mTerrainPlotID				= 0;

			mTerrainPlotSubID			= 0;

			mUnlockAtLevel				= 0;
			
			mUnlockAtThresholdLevel		= 0;

			mUnlockAtStarRating			= 0;

			mConstructionCost			= 0;

			mConstructionTime			= 0;

			mConstructionSpeedupTime	= 0;
			
			mTerrainArea				= new Neuron.CRect( 0.0f, 0.0f, 0.0f, 0.0f );
		}

		public void InitFromJSON( Dictionary<string, object> inJsonValue )
		{
			if( inJsonValue != null )
			{
				if( inJsonValue.ContainsKey( "terrain_plot_id" ) == true )
				{
					mTerrainPlotID = Convert.ToInt32( inJsonValue[ "terrain_plot_id" ] );
				}
				
				if( inJsonValue.ContainsKey( "terrain_plot_sub_id" ) == true )
				{
					mTerrainPlotSubID =  Convert.ToInt32( inJsonValue[ "terrain_plot_sub_id" ] );
				}

				if( inJsonValue.ContainsKey( "unlock_at_level" ) == true )
				{
					mUnlockAtLevel = Convert.ToInt32( inJsonValue[ "unlock_at_level" ] );
				}

				if( inJsonValue.ContainsKey( "unlock_at_star_rating" ) == true )
				{
					mUnlockAtStarRating = Convert.ToInt32( inJsonValue[ "unlock_at_star_rating" ] );
				}

				if( inJsonValue.ContainsKey( "construction_time" ) == true )
				{
					mConstructionTime = Convert.ToInt32( inJsonValue[ "construction_time" ] );
				}

				if( inJsonValue.ContainsKey( "construction_speedup_time" ) == true )
				{
					mConstructionSpeedupTime = Convert.ToInt32( inJsonValue[ "construction_speedup_time" ] );
				}

				if( inJsonValue.ContainsKey( "construction_cost" ) == true )
				{
					mConstructionCost = Convert.ToInt32( inJsonValue[ "construction_cost" ] );
				}

				if( inJsonValue.ContainsKey( "grid" ) == true )
				{
					string lGridValueString = inJsonValue[ "grid" ] as string;

					mTerrainArea = Neuron.CGeometry.CRectFromString( lGridValueString );
				}

				if( inJsonValue.ContainsKey( "threshold_limit" ) == true )
				{
					mUnlockAtThresholdLevel = Convert.ToInt32( inJsonValue[ "threshold_limit" ] );
				}
				else
				{
					// Runs last so it sees the parsed unlock level, and the division is integer,
					// e.g. unlock level 15 gives 15 + 2 * (1 + 1) = 19, level 9 gives 11, and
					// level 0 gives 2.
					mUnlockAtThresholdLevel = mUnlockAtLevel + 2 * ( mUnlockAtLevel / 10 + 1 );
				}
			}
		}

		public int GetTerrainPlotID()
		{
			return mTerrainPlotID;
		}
		
		public int GetTerrainPlotSubID()
		{
			return mTerrainPlotSubID;
		}

		public int GetUnlockAtLevel()
		{
			return mUnlockAtLevel;
		}

		public int GetUnlockAtThresholdLevel()
		{
			return mUnlockAtThresholdLevel;
		}

		public int GetUnlockAtStarRating()
		{
			return mUnlockAtStarRating;
		}

		public int GetConstructionCost()
		{
			return mConstructionCost;
		}

		public int GetConstructionTime()
		{
			return mConstructionTime;
		}

		public int GetConstructionSpeedupTime()
		{
			return mConstructionSpeedupTime;
		}

		public Neuron.CRect GetTerrainArea()
		{
			return mTerrainArea;
		}
	}
}

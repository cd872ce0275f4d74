/*
 * Loads the list of star-rating objects into a map keyed by rating and answers lookups against it
 * through a lazily created shared instance. InitFromJSON has to run before the queries; it clears
 * the map, builds one SCStarRating per element and tracks the highest rating seen. Queries either
 * index the map directly or scan it for the rating that unlocks a given id, returning null or 0
 * when nothing matches.
 */
using System.Collections.Generic;

namespace StarChef
{
	public class SCStarRatingConfigManager
	{
		protected Dictionary<int, SCStarRating> mStarRatingMap;
		
		/// <summary>
		/// DeleteInstance does not reset this, so after a reload it holds the largest rating seen
		/// across all loads.
		/// </summary>
		protected int mMaxStarRating;

		private static SCStarRatingConfigManager _instance;
		
		public SCStarRatingConfigManager()
		{
			mStarRatingMap = new Dictionary<int, SCStarRating>();
			
			mMaxStarRating = 0;
		}
		
		/// <summary>
		/// Created on the first call; later calls return the same object.
		/// </summary>
		public static SCStarRatingConfigManager Instance()
		{
			if( _instance == null )
			{
				_instance = new SCStarRatingConfigManager();
			}
			
			return _instance;
		}

		private void DeleteInstance()
		{
			mStarRatingMap.Clear();
		}
		
		public void InitFromJSON( List<object> inJsonValue )
		{
			// Clearing first lets a reload replace earlier ratings instead of colliding with them
			// in Add.
			DeleteInstance();

			if( inJsonValue != null )
			{
				for( int i = 0; i < inJsonValue.Count; i++ )
				{
					// A non-object element yields null, which SCStarRating.InitFromJSON ignores,
					// so that entry is stored under rating 0.
					Dictionary<string, object> lStarRatingMap = inJsonValue[ i ] as Dictionary<string, object>;
					
					SCStarRating lStarRating = new SCStarRating();
					
					lStarRating.InitFromJSON( lStarRatingMap );
					
					// Two elements with the same star_rating, or two without one, make Add throw
					// ArgumentException.
					mStarRatingMap.Add( lStarRating.GetStarRating(), lStarRating );
					
					if( lStarRating.GetStarRating() > mMaxStarRating )
					{
						mMaxStarRating = lStarRating.GetStarRating();
					}
				}
			}
		}		

		public SCStarRating GetStarRatingDetails( uint inStarRating )
		{
			SCStarRating lStarRatingDetails = null;
			
			// Casts the unsigned rating to int for the lookup; returns null when that rating was
			// not loaded.
			if( mStarRatingMap.ContainsKey( (int)inStarRating ) == true )
			{
				lStarRatingDetails = mStarRatingMap[ (int)inStarRating ];
			}
			
			return lStarRatingDetails;
		}

		public int GetMaxStarRating()
		{
			return mMaxStarRating;
		}

		// This function return chef designation name based on current star value
		
		public string GetChefDesignationName( int inStarValue )
		{
			string lDesignationName = string.Empty;
			
			// Ratings 1 to 5 pick a rank key; everything else, including 0 and negatives, uses
			// CHEF.
			switch( inStarValue )
			{
				case 1:
				
					lDesignationName = CLocalizationManager.Instance().GetLocalizedStringForKey( "STATION_CHEF", string.Empty );
					
					break;
					
				case 2:

					lDesignationName = CLocalizationManager.Instance().GetLocalizedStringForKey( "SOUS_CHEF", string.Empty );
					
					break;

				case 3:

					lDesignationName = CLocalizationManager.Instance().GetLocalizedStringForKey( "HEAD_CHEF", string.Empty );
					
					break;

				case 4:

					lDesignationName = CLocalizationManager.Instance().GetLocalizedStringForKey( "EXECUTIVE_CHEF", string.Empty );

					break;
					
				case 5:

					lDesignationName = CLocalizationManager.Instance().GetLocalizedStringForKey( "STAR_CHEF", string.Empty );

					break;
				
				default:
					
					lDesignationName = CLocalizationManager.Instance().GetLocalizedStringForKey( "CHEF", string.Empty );
					
					break;
			}
			
			return lDesignationName;
		}

		// This function return star rating required to unlock item on restaurant
		
		public int GetUnlockStarRatingForItem( uint inUnlockItemId )
		{
			int lUnlockStarRating = 0;
			
			// Linear scan where 0 means no rating unlocks the id; if several ratings share the id,
			// the result is whichever the dictionary enumerates first.
			foreach( KeyValuePair<int, SCStarRating> lStarRating in mStarRatingMap )
			{
				if( lStarRating.Value != null && lStarRating.Value.GetUnlockedItemID() == inUnlockItemId )
				{
					lUnlockStarRating = lStarRating.Value.GetStarRating();
					
					break;
				}
			}
		
			return lUnlockStarRating;
		}

		// This function return star rating required to unlock item on restaurant
		
		public int GetUnlockStarLevel( int inEntityId )
		{
			int lUnlockStarRating = 0;
			
			foreach( KeyValuePair<int, SCStarRating> lStarRating in mStarRatingMap )
			{
				// Comparing uint with int promotes both to long, so a negative inEntityId never
				// matches.
				if( lStarRating.Value != null && lStarRating.Value.GetUnlockedDecoItemID() == inEntityId )
				{
					lUnlockStarRating = lStarRating.Value.GetStarRating();
					
					break;
				}
			}
			
			return lUnlockStarRating;
		}		
	}
}

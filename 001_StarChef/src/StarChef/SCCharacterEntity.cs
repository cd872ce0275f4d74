using System;
using System.Collections.Generic;

namespace StarChef
{
	// an Outfit struct
	public class SCCharOutfit
	{
		public uint						mBag;		// the id of the bag of choice
		public uint						mBody;		// the is of the body of choice
		public uint						mHair;		// the id of the hair of choice
		public uint						mHat;		// the id of the hat of choice
		public uint						mHead;		// the id of the head of choice
		public uint						mShoe;		// the id of the shoe of choice

		/// <summary>
		/// Every part defaults to 1 here, but outfit sets read from JSON reset all six parts to 0
		/// before reading their combination.
		/// </summary>
		public SCCharOutfit()
		{
			mBag		= 1;
			mBody		= 1;
			mHair		= 1;
			mHat		= 1;
			mHead		= 1;
			mShoe		= 1;
		}
	}
	
	// the info of a specific outfit set
	public class SCOutfitSetInfo
	{
		/// <summary>
		/// Stored as read from "percent"; nothing in this class checks that the sets add up to 100.
		/// </summary>
		public uint						mPercent;	// the percentage of this combination set
		public SCCharOutfit				mOutfits;	// the outfit of this combination

		public SCOutfitSetInfo()
		{
			mOutfits = new SCCharOutfit();
		}
	}

	public class SCCharacterEntity : SCTiledGameEntity
	{
		// ctor
		public SCCharacterEntity()
		{
			mAnimationInfo		= new Dictionary< string, string >();
			mOutfitSets			= new List<SCOutfitSetInfo>();
		}
		
		// inits the JSON
		public override void InitFromJSON( Dictionary< string, System.Object > inJsonValue )
		{
			if( inJsonValue != null )
			{
				base.InitFromJSON( inJsonValue );
				
				// Each animation_info value is cast with "as String", so a value that is not a
				// string is stored as null rather than failing.
				if( inJsonValue.ContainsKey( "animation_info" ) == true )
				{
					Dictionary< string, System.Object > jsonDict	= inJsonValue["animation_info"] as Dictionary< string, System.Object >;
					
					foreach( KeyValuePair< string, object > kvp in jsonDict )
					{			
						string	key		= kvp.Key;
						string	value	= kvp.Value as String;
						// Dictionary.Add throws on a duplicate key, so calling InitFromJSON twice
						// on one entity fails here.
						mAnimationInfo.Add( key, value );
					}
				}
				
				if( inJsonValue.ContainsKey( "outfits" ) == true )
				{
					List<System.Object> jsonList = inJsonValue["outfits"] as List<System.Object>;
					for( int outfitIndex = 0; outfitIndex < jsonList.Count; outfitIndex++ )
					{
						// Each outfit entry is assumed to be a JSON object; another shape gives
						// null and the ContainsKey call below throws.
						Dictionary< string, System.Object >	outfitDict	= jsonList[outfitIndex] as Dictionary< string, System.Object >;
						SCOutfitSetInfo outfitInfo						= new SCOutfitSetInfo();
						
						if( outfitDict.ContainsKey( "percent" ) == true )
						{
							outfitInfo.mPercent = Convert.ToUInt32( outfitDict["percent"] );
						}
						
						// init the default outfit set
						outfitInfo.mOutfits.mBag	= outfitInfo.mOutfits.mBody = outfitInfo.mOutfits.mHair = 0 ;
						outfitInfo.mOutfits.mHat	= outfitInfo.mOutfits.mHead = outfitInfo.mOutfits.mShoe = 0;
						
						// read the outfit set
						if( outfitDict.ContainsKey( "combination" ) == true )
						{
							List<System.Object> outfitList	= outfitDict["combination"] as List<System.Object>;

							// The combination is read only when it has exactly six ids, in the
							// order bag, body, hair, hat, head, shoe; any other length leaves all
							// parts at 0.
							if( outfitList.Count == 6 )
							{
								int counter = 0;
								outfitInfo.mOutfits.mBag	= Convert.ToUInt32( outfitList[ counter ] );
								counter++;
								outfitInfo.mOutfits.mBody	= Convert.ToUInt32( outfitList[ counter ] );
								counter++;
								outfitInfo.mOutfits.mHair	= Convert.ToUInt32( outfitList[ counter ] );
								counter++;
								outfitInfo.mOutfits.mHat	= Convert.ToUInt32( outfitList[ counter ] );
								counter++;
								outfitInfo.mOutfits.mHead	= Convert.ToUInt32( outfitList[ counter ] );
								counter++;
								outfitInfo.mOutfits.mShoe	= Convert.ToUInt32( outfitList[ counter ] );
								counter++;
							}
						}
						
						// The set is added even when it had no combination, so a set of all-zero
						// parts can appear in the list.
						mOutfitSets.Add( outfitInfo );
					}
				}
			}
			
			return;
		}
		
		// get the available outfit sets
		public List<SCOutfitSetInfo> GetOutfitSets()
		{
			// The live list is returned, so callers that change it change the entity's data.
			return mOutfitSets;
		}
		
		// animation info
		public Dictionary< string, string > GetAnimationInfo()
		{
			return mAnimationInfo;
		}
		
		// data members
		private Dictionary< string, string >		mAnimationInfo;
		private List<SCOutfitSetInfo>				mOutfitSets;
	}
}

using System;
using System.Linq;
using System.Collections.Generic;
using Neuron;

namespace StarChef
{
	/// <summary>
	/// Sizes and offsets are kept in image pixels; the getters on SCGameEntity scale them by
	/// kTileMapTileScale.
	/// </summary>
	public class SCImageInfo
	{
		public string		mImageName;		// the name of the image
		public CSize		mImageSize;		// the size of the image
		/// <summary>
		/// Offsets here are from the bottom left of the image.
		/// </summary>
		public CPoint		mDrawOffset;	// the offset from bottom left to where the graphic should be anchored
		public int			mBaseHeight;	// base height
		/// <summary>
		/// Derived, not read: x is image width minus draw offset x and y is the same, e.g. width
		/// 128 and offset x 40 give 88.
		/// </summary>
		public CPoint		mFlippedDrawOffset;
	}
	
	public class SCAssociatedItemInfo
	{
		public int			mItemID;		// the id of the item to look for
		public int			mCount;			// the number of times the item has to occur
	}
	
	public class SCAnimationPlaceInfo
	{
		public string			mAnimName;		// the name of the animation
		public bool				mIsPreloaded;	// wthere or not its preloaded
		public byte				mIndex;			// the index theatm corrospondes
		public List< int >		mTags;			// the tags that it should play the animation on

		public SCAnimationPlaceInfo()
		{
			mTags = new List< int >();
		}
	}
	
	/// <summary>
	/// One purchase limit that starts at mLevelNum; entities keep these keyed and sorted by level
	/// number.
	/// </summary>
	public class SCLevelLim
	{
		public int	mLevelNum;
		public int	mLimitCount;
		public int	mThresholdLevelNum;
	}

	public class SCGameEntity
	{
		private SCGameEntityTypes				mEntityType;			// the general type of this entity
		private uint							mEntitySubType;			// the sub type of the item
		private uint							mEntityID;				// the unique id of this entity
		private string							mEntityName;			// the name of this entity

		// UI related members
		private string							mDescription;			// the description for this entity
		private bool							mCanRotate;				// wether or not this entity can be rotated
		private bool							mCanRearrange;			// wether or not this entity can be moved
		private bool							mIsStorable;			// wether or not its storable
		private	bool							mUsesDetailSchema;		// whether or not this is a detail entity
		private List<SCAssociatedItemInfo>		mAssociatedItems;		// the items that it needs to be completely created

		// important member variables
		private int								mBuildTime;				// the time to create the item
		private int								mHarvestTime;			// the time to harvest this item
		private short							mMultiplier;			// number of times this can be harvested
		private short							mCapacityFactor;		// increments or decrements the capacity
		private short							mMatureState;			// the basic grown state of this item
		private short							mHarvestState;			// the harvest state of this item
		private short							mWitherState;			// the withered state of this item
		private short							mMoveSpeed;				// how fast the character should move (only available for characters)
		private short							mIdleAnimPlayCount;		// the times to play the standing idle animation
		private int								mCoins;					// the coins necessary to get this item
		private int								mCash;					// the cash necessary to get this item
		private int								mGoodies;				// the goodies required to get this item
		private int								mChefHats;				// the chef hats required to get this item
		private int								mXPGain;				// the XP to get when this item gets created
		private int								mUnlockLevel;			// the level at which this is unlocked
		private int								mUnlockThresholdLevel;	// the level at which this is locked down again
		private int								mMaxSaleCount;			// max the amount of this that can be sold
		private int								mMinSalePrice;			// min price at which this can be sold
		private int								mMaxSalePrice;			// max price at which this can be sold
		/// <summary>
		/// Sorted by level number, so the limit lookups below can walk levels in ascending order
		/// and stop early.
		/// </summary>
		private SortedDictionary<int, SCLevelLim>	mLevelLimits;		// the item limits based on player's current level
		
		// data
		private List<SCImageInfo>				mImageInfos;			// all the images needed to show this item
		private List<int>						mStations;				// stations that its associated with for everybody

		public SCGameEntity()
		{
			mEntityType		= SCGameEntityTypes.eSCGameEntityTypeNone;
			mEntityID		= 0;
			mEntitySubType	= 0;
			mCanRotate		= false;
			mCanRearrange	= false;
			mIsStorable		= false;
			mUsesDetailSchema = false;
			mAssociatedItems	= new List<SCAssociatedItemInfo>();
			mAssociatedItems.Clear();	
			mStations			= new List<int>();

			mBuildTime		= 0;
			mHarvestTime	= 0;
			// The default of 1 makes GetHarvestCount return 2 for entities with no "multiplier"
			// key.
			mMultiplier		= 1;
			mCapacityFactor	= 0;
			mMatureState	= 1;				//eSCEntityStateTypeMature
			mHarvestState	= 1;				//eSCEntityStateTypeMature
			mWitherState	= 1;				//eSCEntityStateTypeMature
			mMoveSpeed		= 0;
			mIdleAnimPlayCount = 0;
			mCoins			= 0;
			mGoodies		= 0;
			mChefHats 		= 0;
			mMaxSaleCount	= 0;
			mMinSalePrice	= 0;
			mMaxSalePrice	= 0;
			
			mImageInfos		= new List< SCImageInfo >();
			mLevelLimits	= new SortedDictionary<int, SCLevelLim>();
		}
		
		// get the general game entity type of a specific entity id
		public static SCGameEntityTypes GetGameEntityType( uint inEntityID )
		{
			SCGameEntityTypes type		= SCGameEntityTypes.eSCGameEntityTypeNone;
			// The type is the id's thousands part, e.g. id 3042 gives type 3; InitFromJSON derives
			// mEntityType the same way.
			type = (SCGameEntityTypes)(inEntityID / 1000);
			return type;
		}
		
		// get the total build time
		public int GetTotalBuildTime()
		{
			int totalBuildTime = this.GetBuildTime();
			
			SCGameEntityTypes entityType		= this.GetEntityType();
			
			// total build time is only relevant for recipes
			if(entityType == SCGameEntityTypes.eSCGameEntityTypeRecipe)
			{
				// add build time of all the intermediate recipes
				List<SCAssociatedItemInfo>		associatedItems					= this.GetAssociatedItems();
				
				// Only intermediate recipes add time, and each counts once per required unit (e.g.
				// build time 30 and count 2 add 60); this goes one level deep.
				for(int assocItemCtr = 0; assocItemCtr < associatedItems.Count; assocItemCtr++)
				{
					// Ids the manager cannot find return null and add nothing.
					SCGameEntity		sItemEntity		= SCGameEntityManager.Instance.GetGameEntity( (uint)associatedItems[assocItemCtr].mItemID );
					if(sItemEntity != null && sItemEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
					{
						totalBuildTime += (sItemEntity.GetBuildTime() * associatedItems[assocItemCtr].mCount);
					}
				}	
			}
			
			return totalBuildTime;
		}

		// get the total cooking time
		public int GetTotalCookTime()
		{
			int totalBuildTime = this.GetBuildTime();
			
			SCGameEntityTypes entityType		= this.GetEntityType();
			
			// total build time is only relevant for recipes
			if(entityType == SCGameEntityTypes.eSCGameEntityTypeRecipe)
			{
				// add build time of all the intermediate recipes
				List<SCAssociatedItemInfo>		associatedItems					= this.GetAssociatedItems();
				
				for(int assocItemCtr = 0; assocItemCtr < associatedItems.Count; assocItemCtr++)
				{
					SCGameEntity		sItemEntity		= SCGameEntityManager.Instance.GetGameEntity( (uint)associatedItems[assocItemCtr].mItemID );
					if(sItemEntity != null && sItemEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
					{
						// Like GetTotalBuildTime, but farm-item ingredients add their build time
						// too, and fruit trees and vegetables also add harvest time per unit.
						totalBuildTime += (sItemEntity.GetBuildTime() * associatedItems[assocItemCtr].mCount);
					}
					else if(sItemEntity != null && sItemEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
					{
						totalBuildTime += (sItemEntity.GetBuildTime() * associatedItems[assocItemCtr].mCount);

						if(sItemEntity.GetEntitySubType() == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropTree ||
						   sItemEntity.GetEntitySubType() == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropBig)
						{
							totalBuildTime += (sItemEntity.GetHarvestTime() * associatedItems[assocItemCtr].mCount);
						}
					}
				}	
			}
			
			return totalBuildTime;
		}

		/// <summary>
		/// Fruit trees and vegetables add harvest time to build time, e.g. 60 and 120 give 180;
		/// every other sub type returns build time alone.
		/// </summary>
		public int GetTotalGrowTime()
		{
			// by default add the build time
			int totalGrowTime = this.GetBuildTime();

			// This switches on the sub type alone, without checking that the entity is a farm
			// item.
			switch(this.mEntitySubType)
			{
			case (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropBig:
				totalGrowTime += GetHarvestTime();
				break;

			case (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropTree:
				totalGrowTime += GetHarvestTime();
				break;
			default:
				break;
			}
			return totalGrowTime;
		}

		// get the image name
		public string GetImageName( int inIndex = 0 )
		{
			// An index past the end falls back to image 0 only when there is exactly one image;
			// otherwise it returns an empty string. A negative index throws.
			string filename	= mImageInfos.Count > 0 && inIndex < mImageInfos.Count ? mImageInfos[inIndex].mImageName : (mImageInfos.Count == 1 && inIndex >= mImageInfos.Count ? mImageInfos[0].mImageName : string.Empty);
			return filename;
		}
		
		// get the image size
		public CSize GetImageSize( int inIndex = 0 )
		{
			CSize size			= mImageInfos.Count > 0 && inIndex < mImageInfos.Count ? mImageInfos[inIndex].mImageSize : (mImageInfos.Count == 1 && inIndex >= mImageInfos.Count ? mImageInfos[0].mImageSize : CGeometry.CSizeMake(0,0));
			// CSize is treated as a value copy here, so scaling it does not change the stored
			// image info.
			size.width	*= SCDefaults.kTileMapTileScale;
			size.height *= SCDefaults.kTileMapTileScale;
			return size;
		}
		
		// get the draw offset
		public CPoint GetDrawOffset( int inIndex = 0 )
		{
			// Unlike the other getters, any index past the end falls back to image 0 whenever at
			// least one image exists.
			CPoint offset				= mImageInfos.Count > 0 && inIndex < mImageInfos.Count ? mImageInfos[inIndex].mDrawOffset : (mImageInfos.Count >= 1  && inIndex >= mImageInfos.Count ? mImageInfos[0].mDrawOffset : CGeometry.CPointMake( 0, 0 ));
			offset.x			*= SCDefaults.kTileMapTileScale;
			offset.y			*= SCDefaults.kTileMapTileScale;
			return offset;
		}
		
		// gets the flipped draw offset
		public CPoint GetFlippedDrawOffset( int inIndex = 0 )
		{
			CPoint offset				= mImageInfos.Count > 0 && inIndex < mImageInfos.Count ? mImageInfos[inIndex].mFlippedDrawOffset : (mImageInfos.Count == 1  && inIndex >= mImageInfos.Count ? mImageInfos[0].mFlippedDrawOffset : CGeometry.CPointMake( 0, 0 ));
			offset.x			*= SCDefaults.kTileMapTileScale;
			offset.y			*= SCDefaults.kTileMapTileScale;
			return offset;
		}

		// base height
		public int GetBaseHeight( int inIndex = 0 )
		{
			int baseHeight			= mImageInfos.Count > 0 && inIndex < mImageInfos.Count ? mImageInfos[inIndex].mBaseHeight : (mImageInfos.Count == 1 && inIndex >= mImageInfos.Count ? mImageInfos[0].mBaseHeight : 0);
			// The scale is cast to int before multiplying, so any fraction in kTileMapTileScale is
			// dropped.
			baseHeight					*= (int)SCDefaults.kTileMapTileScale;
			return baseHeight;
		}
		
		// get the ingredient image name
		public string GetIngredientImageName()
		{
			string filename		= string.Empty;
			
			if(mEntityType == SCGameEntityTypes.eSCGameEntityTypeIngredients)
			{
				filename	= GetImageName(0);
			}
			else if(mEntityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
			{
				if(mEntitySubType == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropBig ||
				   mEntitySubType == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropTree ||
				   mEntitySubType == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropDwarf ||
				   mEntitySubType == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropMedium)
				{
					// the state of harvest contains the image
					filename	= GetImageName(mImageInfos.Count - 1);
				}
				else
				{
					filename	= GetImageName(0);
				}
			}
			else if(mEntityType == SCGameEntityTypes.eSCGameEntityTypeRecipe)
			{
				// Recipes use their last image; an empty image list also throws here.
				filename	= GetImageName(mImageInfos.Count - 1);
			}
			else
			{
				filename	= GetImageName(0);
			}
			
			return filename;
		}
		
		// the ingredient image size
		public CSize GetIngredientImageSize()
		{
			// Types not handled below keep size 0 by 0, unlike GetIngredientImageName, which falls
			// back to image 0.
			CSize size			= CGeometry.CSizeMake(0, 0);
			
			if(mEntityType == SCGameEntityTypes.eSCGameEntityTypeIngredients)
			{
				size	= GetImageSize(0);
			}
			else if(mEntityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
			{
				if(mEntitySubType == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropBig ||
				   mEntitySubType == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropTree ||
				   mEntitySubType == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropDwarf ||
				   mEntitySubType == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropMedium)
				{
					// the state of harvest contains the image
					size	= GetImageSize(mImageInfos.Count - 1);
				}
			}
			else if(mEntityType == SCGameEntityTypes.eSCGameEntityTypeRecipe)
			{
				size	= GetImageSize(mImageInfos.Count - 1);
			}
			
			return size;
		}

		// initialize the game entity from its JSON values
		public virtual void InitFromJSON( Dictionary< string, System.Object > inJsonValue )
		{
			// Fields whose keys are missing keep their constructor or earlier values, and a null
			// dictionary changes nothing.
			if(inJsonValue != null)
			{
				// id
				if(inJsonValue.ContainsKey("id") == true)
				{
					mEntityID			= Convert.ToUInt32(inJsonValue["id"]);
					// Type always comes from the id, using the same rule as GetGameEntityType.
					mEntityType			= (SCGameEntityTypes)(mEntityID / 1000);
				}
				
				if(inJsonValue.ContainsKey("name") == true)
				{
					mEntityName			= inJsonValue["name"] as string;
				}
				
				// sub type	
				if(inJsonValue.ContainsKey("sub_type") == true)
				{
					mEntitySubType		= Convert.ToUInt32(inJsonValue["sub_type"]);
				}
				
				// description
				if(inJsonValue.ContainsKey("description") == true)
				{
					mDescription			= inJsonValue["description"] as string;
				}
				
				// can rotate
				if(inJsonValue.ContainsKey("can_rotate") == true)
				{
					mCanRotate				= Convert.ToBoolean(inJsonValue["can_rotate"]);
				}
				
				// can rearrange
				if(inJsonValue.ContainsKey("can_rearrange") == true)
				{
					mCanRearrange				= Convert.ToBoolean(inJsonValue["can_rearrange"]);
				}
				
				// storable
				if(inJsonValue.ContainsKey("storable") == true)
				{
					mIsStorable				= Convert.ToBoolean(inJsonValue["storable"]);
				}
				
				// build time
				if(inJsonValue.ContainsKey("build_time") == true)
				{
					mBuildTime		= Convert.ToInt32(inJsonValue["build_time"]);
				}
				
				// harvest time
				if(inJsonValue.ContainsKey("harvest_time") == true)
				{
					mHarvestTime	= Convert.ToInt32(inJsonValue["harvest_time"]);	
				}
				
				// multiplier
				if(inJsonValue.ContainsKey("multiplier") == true)
				{
					mMultiplier		= Convert.ToInt16(inJsonValue["multiplier"]);
				}
				
				// Capacity factor
				if(inJsonValue.ContainsKey("capacity_factor") == true)
				{
					mCapacityFactor		= Convert.ToInt16(inJsonValue["capacity_factor"]);
				}
				
				// coins
				if(inJsonValue.ContainsKey("value_coins") == true)
				{
					mCoins		= Convert.ToInt32(inJsonValue["value_coins"]);
				}
				
				// cash
				if(inJsonValue.ContainsKey("value_cash") == true)
				{
					mCash		= Convert.ToInt32(inJsonValue["value_cash"]);
				}
				
				// goodies
				if(inJsonValue.ContainsKey("value_goodies") == true)
				{
					mGoodies		= Convert.ToInt32(inJsonValue["value_goodies"]);
				}
				
				// chef hats
				if(inJsonValue.ContainsKey("chef_hats") == true)
				{
					mChefHats		= Convert.ToInt32(inJsonValue["chef_hats"]);
				}
				
				// xp gain
				if(inJsonValue.ContainsKey("xp_gained") == true)
				{
					mXPGain		= Convert.ToInt32(inJsonValue["xp_gained"]);	
				}
				
				// unlock level
				if(inJsonValue.ContainsKey("unlock_at_level") == true)
				{
					mUnlockLevel		= Convert.ToInt32(inJsonValue["unlock_at_level"]);
				}
				
				// unlock threshold level
				mUnlockThresholdLevel	= mUnlockLevel + ((3) * (mUnlockLevel/10 + 1));
				if(inJsonValue.ContainsKey("threshold_limit") == true)
				{
					mUnlockThresholdLevel		= Convert.ToInt32(inJsonValue["threshold_limit"]);
				}
				
				// sale count
				if(inJsonValue.ContainsKey("max_sale_count") == true)
				{
					mMaxSaleCount		= Convert.ToInt32(inJsonValue["max_sale_count"]);
				}
				
				// min sale price
				if(inJsonValue.ContainsKey("min_sale_price") == true)
				{
					mMinSalePrice		= Convert.ToInt32(inJsonValue["min_sale_price"]);
				}
				
				// max sale price
				if(inJsonValue.ContainsKey("max_sale_price") == true)
				{
					mMaxSalePrice		= Convert.ToInt32(inJsonValue["max_sale_price"]);
				}
				
				// image infos
				if(inJsonValue.ContainsKey("image_infos") == true)
				{
					List<System.Object> jsonList		= inJsonValue["image_infos"] as List<System.Object>;
					for(int imageCtr = 0; imageCtr < jsonList.Count; imageCtr++)
					{
						SCImageInfo imageInfo			= new SCImageInfo();
						Dictionary< string, System.Object >	jsonDict	= jsonList[imageCtr] as Dictionary< string, System.Object >;
						if(jsonDict.ContainsKey("image_name") == true)
						{
							imageInfo.mImageName		= jsonDict["image_name"] as string;
						}
						
						if(jsonDict.ContainsKey("image_size") == true)
						{
							string imageSize			= jsonDict["image_size"] as string;
							imageInfo.mImageSize		= CGeometry.CSizeFromString( imageSize );
						}
						
						if(jsonDict.ContainsKey("draw_offset") == true)
						{
							string drawOffset			= jsonDict["draw_offset"] as string;
							imageInfo.mDrawOffset		= CGeometry.CPointFromString( drawOffset );
						}

						// Computed after size and offset are read; a missing size or offset leaves
						// its struct defaults, so the flip uses those.
						imageInfo.mFlippedDrawOffset.x = imageInfo.mImageSize.width - imageInfo.mDrawOffset.x;
						imageInfo.mFlippedDrawOffset.y = imageInfo.mDrawOffset.y;
						
						// base height
						if(jsonDict.ContainsKey("base_height"))
						{
							imageInfo.mBaseHeight = Convert.ToInt32( jsonDict["base_height"] );
						}
						
						mImageInfos.Add( imageInfo );
					}
				}
				
				// associated items
				if(inJsonValue.ContainsKey("associated_items") == true)
				{
					List<System.Object> jsonList		= inJsonValue["associated_items"] as List<System.Object>;
					for(int itemCtr = 0; itemCtr < jsonList.Count; itemCtr++)
					{
						SCAssociatedItemInfo itemInfo			= new SCAssociatedItemInfo();
						Dictionary< string, System.Object >	jsonDict	= jsonList[itemCtr] as Dictionary< string, System.Object >;
						if(jsonDict.ContainsKey("id") == true)
						{
							itemInfo.mItemID		= Convert.ToInt32( jsonDict["id"] );
						}
						
						if(jsonDict.ContainsKey("count") == true)
						{
							itemInfo.mCount			= Convert.ToInt32( jsonDict["count"] );
						}
						
						// Entries without "id" or "count" keep 0, so they add no time to the
						// totals.
						mAssociatedItems.Add( itemInfo );
					}
				}

				// states
				if(inJsonValue.ContainsKey("states") == true)
				{
					Dictionary< string, System.Object >	jsonDict						= inJsonValue["states"] as Dictionary< string, System.Object >;
					
					// mature state
					if(jsonDict.ContainsKey("mature_state") == true )
					{
						mMatureState		= Convert.ToInt16(jsonDict["mature_state"]);
					}
					
					// harvest state
					if(jsonDict.ContainsKey("harvest_state") == true)
					{
						mHarvestState		= Convert.ToInt16(jsonDict["harvest_state"]);
					}
					
					// withered state
					if(jsonDict.ContainsKey("wither_state") == true)
					{
						mWitherState		= Convert.ToInt16(jsonDict["wither_state"]);
					}
					
					// player/chef move speed
					if(jsonDict.ContainsKey("move_speed") == true)
					{
						mMoveSpeed			= Convert.ToInt16(jsonDict["move_speed"]);
					}
					
					// idle anim play count
					if(jsonDict.ContainsKey("idle_anim_play_count"))
					{
						mIdleAnimPlayCount	= Convert.ToInt16(jsonDict["idle_anim_play_count"]);
					}
				}
				
				// level limits
				if(inJsonValue.ContainsKey("level_limits") == true)
				{
					List<System.Object> jsonList		= inJsonValue["level_limits"] as List<System.Object>;
					for(int itemCtr = 0; itemCtr < jsonList.Count; itemCtr++)
					{
						SCLevelLim levelLimit			= new SCLevelLim();
						Dictionary< string, System.Object >	jsonDict	= jsonList[itemCtr] as Dictionary< string, System.Object >;
						if(jsonDict.ContainsKey("ln") == true)
						{
							levelLimit.mLevelNum		= Convert.ToInt32(jsonDict["ln"]);
						}
						
						if(jsonDict.ContainsKey("ll") == true)
						{
							levelLimit.mLimitCount		= Convert.ToInt32(jsonDict["ll"]);
						}
						
						if(jsonDict.ContainsKey("tln") == true)
						{
							levelLimit.mThresholdLevelNum = Convert.ToInt32(jsonDict["tln"]);
						}
						
						// Dictionary.Add throws on a duplicate level number, and entries with no
						// "ln" go under key 0.
						mLevelLimits.Add(levelLimit.mLevelNum, levelLimit);
					}
				}
				
				// look at the image file type to see if the schema is uv or detail
				if(GetImageName(0).Length > 0)
				{
					mUsesDetailSchema	= GetImageName(0).LastIndexOf(".png") == -1 ? true : false;
				}
				
				// adjust the wall and window sizes to a reasonable size
				if(mEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative)
				{
					if(mEntitySubType == (uint)SCDecorationalItemTypes.eSCDecItemTypeWall ||
					   mEntitySubType == (uint)SCDecorationalItemTypes.eSCDecItemTypeWindows ||
					   mEntitySubType == (uint)SCDecorationalItemTypes.eSCDecItemTypeCurtain ||
					   mEntitySubType == (uint)SCDecorationalItemTypes.eSCDecItemTypeDarkTheme ||
					   mEntitySubType == (uint)SCDecorationalItemTypes.eSCDecItemTypeStoreWall ||
					   mEntitySubType == (uint)SCDecorationalItemTypes.eSCDecItemTypeStoreWindow ||
					   mEntitySubType == (uint)SCDecorationalItemTypes.eSCDecItemTypeCurtainRod)
					{
						// Only applied with two or more images, and only the first two are
						// changed.
						if(mImageInfos.Count >= 2)
						{
							if(mEntitySubType == (uint)SCDecorationalItemTypes.eSCDecItemTypeStoreWall)
							{
								mImageInfos[0].mImageSize.width		= 104f;
								mImageInfos[0].mImageSize.height	= 208f;
								mImageInfos[0].mDrawOffset.y		= 208f;
								
								mImageInfos[1].mImageSize.width		= 104f;
								mImageInfos[1].mImageSize.height	= 208f;
								mImageInfos[1].mDrawOffset.y		= 208f;
							}
							else if(mEntitySubType == (uint)SCDecorationalItemTypes.eSCDecItemTypeCurtainRod)
							{
								// The curtain rod images are resized only when they are still 128
								// wide.
								if(mImageInfos[0].mImageSize.width == 128f)
								{
									mImageInfos[0].mImageSize.width = 88f;
									mImageInfos[0].mDrawOffset.y = 138f;
								}
								
								if(mImageInfos[1].mImageSize.width == 128f)
								{
									mImageInfos[1].mImageSize.width = 88f;
									mImageInfos[1].mDrawOffset.y = 138f;
								}
							}
							else
							{
								mImageInfos[0].mImageSize.width		= 88f;
								mImageInfos[0].mImageSize.height	= 280f;
								mImageInfos[0].mDrawOffset.y		= 280f;
								
								mImageInfos[1].mImageSize.width		= 88f;
								mImageInfos[1].mImageSize.height	= 280f;
								mImageInfos[1].mDrawOffset.y		= 280f;
							}
							
							// The flipped offsets are rebuilt because the overrides above changed
							// sizes and offsets after they were first computed.
							mImageInfos[0].mFlippedDrawOffset.x = mImageInfos[0].mImageSize.width - mImageInfos[0].mDrawOffset.x;
							mImageInfos[0].mFlippedDrawOffset.y = mImageInfos[0].mDrawOffset.y;

							mImageInfos[1].mFlippedDrawOffset.x = mImageInfos[1].mImageSize.width - mImageInfos[1].mDrawOffset.x;
							mImageInfos[1].mFlippedDrawOffset.y = mImageInfos[1].mDrawOffset.y;
							
							// Both images end up with the first image's name.
							mImageInfos[1].mImageName			= mImageInfos[0].mImageName;
						}
					}
				}
			}
		}
		
		// add production station
		public void AddProductionStation( uint inStationID)
		{
			mStations.Add((int)inStationID);
		}
		
		// checks the limit count for the specific level number
		public int GetLevelLimitFor( int inLevelNum )
		{
			int retVal			= 0;
			SCLevelLim levelLimit;
			// Returns only the limit for that exact level; levels without their own entry, and
			// levels of 0 or below, give 0.
			if(inLevelNum > 0 && mLevelLimits.TryGetValue( inLevelNum, out levelLimit ) && levelLimit != null)
			{
				retVal			= levelLimit.mLimitCount;
			}
			return retVal;
		}
		
		// get the total limit for this specific level
		public int GetTotalLimitForLevel( int inLevelNum )
		{
			// Adds every limit at or below the level, e.g. limits {1:2, 5:3, 10:4} at level 7 give
			// 5.
			int retVal			= 0;
			
			if(inLevelNum > 0)
			{
				foreach(KeyValuePair<int, SCLevelLim> kvp in mLevelLimits)
				{
					if(kvp.Key <= inLevelNum && kvp.Value != null)
					{
						retVal			+= kvp.Value.mLimitCount;
					}
				}
			}
			
			return retVal;
		}
		
		// get the total limit
		public int GetTotalLimit()
		{
			int retVal			= 0;
			foreach(KeyValuePair<int, SCLevelLim> kvp in mLevelLimits)
			{
				if(kvp.Value != null)
				{
					retVal			+= kvp.Value.mLimitCount;
				}
			}
			return retVal;
		}
		
		// get the next limit level starting with this level
		public int GetNextLimitLevelForLevel( int inLevelNum )
		{
			// Returns the first limit level at or after the given level, or the highest one if
			// none is that high; an empty table or a level below 1 gives 0.
			int retVal			= 0;
			int farthestLevel	= 0;
			
			if(inLevelNum > 0)
			{
				foreach(KeyValuePair<int, SCLevelLim> kvp in mLevelLimits)
				{
					farthestLevel	= kvp.Key;
					if(kvp.Key >= inLevelNum)
					{
						retVal			= kvp.Key;
						break;
					}
				}
				
				if(retVal == 0)
				{
					retVal			= farthestLevel;
				}
			}
			
			return retVal;
		}
		
		// check the most recent limit for a specific level and return it
		public int GetRecentLimitForLevel( int inLevelNum )
		{
			// The table is sorted, so the last match is the limit of the highest level at or below
			// the given one, e.g. {1:2, 5:3} at level 7 gives 3.
			int retVal		= 0;
			
			if(inLevelNum > 0)
			{
				foreach(KeyValuePair<int, SCLevelLim> kvp in mLevelLimits)
				{
					if(kvp.Key <= inLevelNum && kvp.Value != null)
					{
						retVal			= kvp.Value.mLimitCount;
					}
				}
			}
			
			return retVal;
		}

		// get the threshold level that corresponds to a specific level number
		public int GetThresholdForLevel( int inLevelNum )
		{
			int retVal			= 0;
			int maxLevel		= 0;
			
			if(inLevelNum > 0)
			{
				foreach(KeyValuePair<int, SCLevelLim> kvp in mLevelLimits)
				{
					if(kvp.Key <= inLevelNum && kvp.Value != null && kvp.Key >= maxLevel)
					{
						maxLevel		= kvp.Key;
					}
				}

				// Level-0 entries are never used here, because maxLevel must be above 0.
				if(maxLevel > 0)
				{
					retVal		= mLevelLimits[ maxLevel ].mThresholdLevelNum;
				}
			}
			
			return retVal;
		}
		
		// get the decor point that this entity provides
		public int GetDecorPoint()
		{
			int retVal			= 0;
			// Decorative items and restaurant boards reuse the XP value as their decor point.
			if(mEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative ||
				SCGameEntityManager.Instance.IsEntityIdRestaurantBoard( mEntityID ))
			{
				retVal		= mXPGain;
			}
			return retVal;
		}

		// get the entity identifier associated with this entity
		public uint GetEntityID()
		{
			return mEntityID;
		}
		
		// get the entity type for this entity
		public SCGameEntityTypes GetEntityType()
		{
			return mEntityType;
		}
		
		// get the entity sub type
		public uint GetEntitySubType()
		{
			return mEntitySubType;
		}
		
		public string GetEntityName()
		{
			return mEntityName;
		}
		
		// can rotate
		public bool GetCanRotate()
		{
			return mCanRotate;
		}
		
		// can rearrange
		public bool GetCanRearrange()
		{
			return mCanRearrange;
		}
		
		// store able
		public bool GetIsStorable()
		{
			return mIsStorable;
		}
		
		// get the description for this game entity
		public string GetDescription()
		{
			return mDescription;
		}
		
		// check if this entity uses detail schema instead of uv images
		public bool UsesDetailSchema()
		{
			return mUsesDetailSchema;
		}
		
		// gets the build time for this item
		public int GetBuildTime()
		{
			return mBuildTime;
		}
		
		// get the harvest time for this item
		public int GetHarvestTime()
		{
			return mHarvestTime;
		}
		
		// get the associated items list
		public List<SCAssociatedItemInfo> GetAssociatedItems()
		{
			return mAssociatedItems;
		}
		
		// get the mechanical state associated with this item
		public int GetMatureState()
		{
			return mMatureState;
		}
		
		// get the mechanical state associated with this item
		public int GetHarvestState()
		{
			return mHarvestState;
		}
		
		// get the withered state associated with this item
		public int GetWitherState()
		{
			return mWitherState;
		}
		
		// get the move speed associated with this item
		public int GetMoveSpeed()
		{
			return mMoveSpeed;
		}
		
		// get the number of times the idle animation should play when standing
		public int GetIdleAnimPlayCount()
		{
			return mIdleAnimPlayCount;
		}
		
		// get the harvest count
		public int GetHarvestCount()
		{
			// This is always one more than the multiplier, e.g. the default of 1 gives 2.
			return mMultiplier + 1;
		}
		
		public int GetMultiplier()
		{
			return mMultiplier;
		}
		
		// get the capacity factor
		public int GetCapacityFactor()
		{
			return mCapacityFactor;
		}
		
		public int GetMaxSaleCount()
		{
			return mMaxSaleCount;
		}
		
		public int GetMinimiumSalePrice()
		{
			return mMinSalePrice;
		}
		
		public int GetMaximumSalePrice()
		{
			return mMaxSalePrice;
		}
		
		// get the image infos
		public List<SCImageInfo> GetImageInfos()
		{
			return mImageInfos;
		}
		
		// price in coins
		public int GetPriceCoins()
		{
			return mCoins;
		}
		
		// price in cash
		public int GetPriceCash()
		{
			return mCash;
		}
		
		// get the goodies required to unlock this
		public int GetGoodiesRequired()
		{
			return mGoodies;
		}
		
		// get the xp for this
		public int GetXPGain()
		{
			return mXPGain;
		}
		
		// get the unlock level
		public int GetUnlockLevel()
		{
			return mUnlockLevel;
		}
		
		// get the threshold locking level
		public int GetUnlockThresholdLevel()
		{
			return mUnlockThresholdLevel;
		}
		
		// whether of not this entity has level limits
		public bool HasLevelLimits()
		{
			return mLevelLimits.Count > 0;
		}

		// get the stations
		public List<int> GetStations()
		{
			return mStations;
		}
		
		// the chef hats required to unlock this
		public int GetChefHatsRequired()
		{
			return mChefHats;
		}
		
		/// <summary>
		/// Holds for recipes whose harvest state is the garden restaurant tier (2).
		/// </summary>
		public bool IsGardenRestaurantRecipe()
		{
			return GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe &&
				GetHarvestState() == (int)SCHarvestState.eSCHarvestStateSapling;
		}
	}
}

/*
 * Holds share configuration as a process-wide singleton filled by LoadFromJson: level-up share
 * entries, story templates and share items, plus three threshold tables that map a level or star
 * count to a cash or goodies reward. SCShareInfo entries point to an item and a story by ID and
 * build their header, subheader, description and image path by looking both up through
 * SCShareConfigManager.Instance, so those texts stay empty until the manager has been loaded.
 * SCShareItemInfo gets its display name either from its own localization key or, when that key is
 * empty, from the game entity with the same ID. The reward getters return the last table entry
 * whose threshold is not above the input, and 1 when a table is empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace StarChef
{
	public class SCShareConfigManager
	{
		/// <summary>
		/// Created once when the type is initialized; Instance always returns this object.
		/// </summary>
		private static readonly SCShareConfigManager instance = new SCShareConfigManager ();

		protected List<SCShareInfo>	mLevelUpShareInfos;
		protected List<SCFBStoryInfo>	mFBStoryInfos;
		protected List<SCShareItemInfo>	mShareItemInfos;
		/// <summary>
		/// Level threshold to cash, filled from lvl_shr_rwd_infs entries; a missing lvl or csh
		/// field becomes 0.
		/// </summary>
		protected Dictionary<int, int>		mLevelUpShareCashInfos;
		/// <summary>
		/// Star threshold to cash, filled from str_shr_rwd_infs entries using their str and csh
		/// fields.
		/// </summary>
		protected Dictionary<int, int>		mStarUpShareCashInfos;
		/// <summary>
		/// Level threshold to goodies, filled from rcp_shr_rwd_infs entries using their lvl and gds
		/// fields.
		/// </summary>
		protected Dictionary<int, int>		mRecipeShareGoodiesInfos;

		public SCShareConfigManager()
		{
			mShareItemInfos		= new List<SCShareItemInfo>();
			mLevelUpShareCashInfos	= new Dictionary<int, int>();
			mStarUpShareCashInfos	= new Dictionary<int, int>();
			mRecipeShareGoodiesInfos= new Dictionary<int, int>();
			mLevelUpShareInfos		= new List<SCShareInfo>();
			mFBStoryInfos			= new List<SCFBStoryInfo>();
		}

		/// <summary>
		/// The finalizer empties the same six collections that DeleteInstance does.
		/// </summary>
		~SCShareConfigManager()
		{
			mLevelUpShareInfos.Clear();
			mFBStoryInfos.Clear();
			mShareItemInfos.Clear();
			mStarUpShareCashInfos.Clear();
			mRecipeShareGoodiesInfos.Clear();
			mLevelUpShareCashInfos.Clear();
		}

		public static SCShareConfigManager Instance
		{
			get
			{
				return instance;
			}
		}

		/// <summary>
		/// Returns the field itself, so a caller's changes affect the manager, and the next
		/// LoadFromJson empties it.
		/// </summary>
		public List<SCShareInfo> GetLevelUpShareInfos()
		{
			return mLevelUpShareInfos;
		}

		public List<SCShareItemInfo> GetShareItemInfos()
		{
			return mShareItemInfos;
		}

		/// <summary>
		/// Empties every list and table; LoadFromJson calls it first so that a reload replaces the
		/// data rather than appending to it.
		/// </summary>
		private void DeleteInstance()
		{
			mLevelUpShareInfos.Clear();
			mFBStoryInfos.Clear();
			mShareItemInfos.Clear();
			mStarUpShareCashInfos.Clear();
			mRecipeShareGoodiesInfos.Clear();
			mLevelUpShareCashInfos.Clear();
		}

		/// <summary>
		/// A null argument leaves all loaded data as it was; otherwise any section missing from the
		/// JSON ends up empty after the clear.
		/// </summary>
		public virtual void LoadFromJson( Dictionary<string, object> inJsonValue )
		{
			if( inJsonValue != null )
			{
				DeleteInstance();

				if( inJsonValue.ContainsKey( "lvl_shr_infs" ) )
				{
					List<object> lShareInfos = inJsonValue[ "lvl_shr_infs" ] as List<object>;
					for( int i = 0; i < lShareInfos.Count; ++i )
					{
						SCShareInfo lShareInfo = new SCShareInfo();
						// An element that is not a string-keyed dictionary reaches
						// SCShareInfo.LoadFromJson as null, and that entry keeps its defaults of
						// 0.
						lShareInfo.LoadFromJson( lShareInfos[ i ] as Dictionary<string, object> );
						mLevelUpShareInfos.Add( lShareInfo );
					}
				}
				if( inJsonValue.ContainsKey( "fb_st_infs" ) )
				{
					List<object> lStoryInfos = inJsonValue[ "fb_st_infs" ] as List<object>;
					for( int i = 0; i < lStoryInfos.Count; ++i )
					{
						SCFBStoryInfo lStoryInfo = new SCFBStoryInfo();
						lStoryInfo.LoadFromJson( lStoryInfos[ i ] as Dictionary<string, object> );
						mFBStoryInfos.Add( lStoryInfo );
					}
				}
				if( inJsonValue.ContainsKey( "shr_itm_infs" ) )
				{
					List<object> lItemInfos = inJsonValue[ "shr_itm_infs" ] as List<object>;
					for( int i = 0; i < lItemInfos.Count; ++i )
					{
						SCShareItemInfo lItemInfo = new SCShareItemInfo();
						lItemInfo.LoadFromJson( lItemInfos[ i ] as Dictionary<string, object> );
						mShareItemInfos.Add( lItemInfo );
					}
				}
				// Each of the three reward tables is replaced by a new dictionary before it is
				// filled.
				mLevelUpShareCashInfos = new Dictionary<int, int> ();
				if( inJsonValue.ContainsKey( "lvl_shr_rwd_infs" ) )
				{
					List<object> lItemInfos = inJsonValue[ "lvl_shr_rwd_infs" ] as List<object>;
					for( int i = 0; i < lItemInfos.Count; ++i )
					{
						Dictionary<string, object> lItem = lItemInfos[ i ] as Dictionary<string, object>;
						int lLevel = 0;
						int lCash = 0;

						if (lItem.ContainsKey("lvl"))
							lLevel = Convert.ToInt32( lItem[ "lvl" ] );

						if (lItem.ContainsKey("csh"))
							lCash = Convert.ToInt32( lItem[ "csh" ] );

						// Add throws ArgumentException when two entries share a level, and that
						// includes two entries that both lack lvl and so both use 0.
						mLevelUpShareCashInfos.Add ( lLevel, lCash );
					}
				}
				mStarUpShareCashInfos = new Dictionary<int, int> ();
				if( inJsonValue.ContainsKey( "str_shr_rwd_infs" ) )
				{
					List<object> lItemInfos = inJsonValue[ "str_shr_rwd_infs" ] as List<object>;
					for( int i = 0; i < lItemInfos.Count; ++i )
					{
						Dictionary<string, object> lItem = lItemInfos[ i ] as Dictionary<string, object>;
						int lStar = 0;
						int lCash = 0;

						if (lItem.ContainsKey("str"))
							lStar = Convert.ToInt32( lItem[ "str" ] );

						if (lItem.ContainsKey("csh"))
							lCash = Convert.ToInt32( lItem[ "csh" ] );

						mStarUpShareCashInfos.Add ( lStar, lCash );
					}
				}
				mRecipeShareGoodiesInfos = new Dictionary<int, int> ();
				if( inJsonValue.ContainsKey( "rcp_shr_rwd_infs" ) )
				{
					List<object> lItemInfos = inJsonValue[ "rcp_shr_rwd_infs" ] as List<object>;
					for( int i = 0; i < lItemInfos.Count; ++i )
					{
						Dictionary<string, object> lItem = lItemInfos[ i ] as Dictionary<string, object>;
						int lLevel = 0;
						int lGoodies = 0;

						if (lItem.ContainsKey("lvl"))
							lLevel = Convert.ToInt32( lItem[ "lvl" ] );

						if (lItem.ContainsKey("gds"))
							lGoodies = Convert.ToInt32( lItem[ "gds" ] );

						mRecipeShareGoodiesInfos.Add ( lLevel, lGoodies );
					}
				}
			}
		}

		/// <summary>
		/// Linear search that returns the first entry with the given level, or null when none
		/// matches.
		/// </summary>
		public SCShareInfo GetLevelUpShareInfo(int inLevel)
		{
			SCShareInfo lShareInfo = null;
			foreach( SCShareInfo lInfo in mLevelUpShareInfos )
			{
				SCShareInfo lTempInfo = lInfo as SCShareInfo;
				if( lTempInfo.GetLevel() == inLevel )
				{
					lShareInfo = lTempInfo;
					break;
				}
			}
			return lShareInfo;
		}

		public SCFBStoryInfo GetFBStoryInfo(int inID)
		{
			SCFBStoryInfo lStoryInfo = null;
			foreach( SCFBStoryInfo lInfo in mFBStoryInfos )
			{
				SCFBStoryInfo lTempInfo = lInfo as SCFBStoryInfo;
				if( lTempInfo.GetID() == inID )
				{
					lStoryInfo = lTempInfo;
					break;
				}
			}
			return lStoryInfo;
		}

		/// <summary>
		/// Unlike the ID overload, this returns a new default SCFBStoryInfo instead of null when no
		/// entry matches both the action type and the object type.
		/// </summary>
		public SCFBStoryInfo GetFBStoryInfo(string inActionType, string inObjectType)
		{
			SCFBStoryInfo lStoryInfo = new SCFBStoryInfo();

			foreach( SCFBStoryInfo lInfo in mFBStoryInfos )
			{
				SCFBStoryInfo lTempInfo = lInfo as SCFBStoryInfo;
				if ((lTempInfo.GetActionType() == inActionType) && (lTempInfo.GetObjectType() == inObjectType))
				{
					lStoryInfo = lTempInfo;
					break;
				}
			}
			return lStoryInfo;
		}

		public SCShareItemInfo GetShareItemInfo(int inID)
		{
			SCShareItemInfo lItemInfo = null;
			foreach( SCShareItemInfo lInfo in mShareItemInfos )
			{
				SCShareItemInfo lTempInfo = lInfo as SCShareItemInfo;
				if( lTempInfo.GetID() == inID )
				{
					lItemInfo = lTempInfo;
					break;
				}
			}
			return lItemInfo;
		}

		public int GetLevelUpShareCash(int inLevel)
		{
			int lCash = 0;

			// Walks the keys from last to first in the order Keys yields them and returns the
			// value of the first key not above inLevel. Example: keys yielded as 1, 5, 10 with
			// cash 2, 3, 4 and inLevel 7: 10 is skipped, 5 matches, and the result is 3. With the
			// same keys, an inLevel of 0 matches nothing and returns 0.
			if (mLevelUpShareCashInfos.Count > 0)
			{
				ICollection lKeys = mLevelUpShareCashInfos.Keys;
				int[] lKeyList = new int[lKeys.Count];

				lKeys.CopyTo ( lKeyList, 0 );

				for (int i = lKeyList.Length - 1; i >= 0; i--)
				{
					int lLevel = Convert.ToInt32( lKeyList.GetValue( i ) );

					if (lLevel <= inLevel)
					{
						lCash = mLevelUpShareCashInfos[ lLevel ];
						break;
					}
				}
			}
			else
			{
				// An empty table, for example when lvl_shr_rwd_infs was absent, gives 1 rather
				// than 0.
				lCash = 1;
			}
			return lCash;
		}

		/// <summary>
		/// Same backward lookup as GetLevelUpShareCash but over the star table, again with 0 for no
		/// match and 1 for an empty table.
		/// </summary>
		public int GetStarUpShareCash(int inStar)
		{
			int lCash = 0;

			if (mStarUpShareCashInfos.Count > 0)
			{
				ICollection lKeys = mStarUpShareCashInfos.Keys;
				int[] lKeyList = new int[lKeys.Count];

				lKeys.CopyTo ( lKeyList, 0 );

				for (int i = lKeyList.Length - 1; i >= 0; i--)
				{
					if ((int)lKeyList.GetValue(i) <= inStar)
					{
						lCash = mStarUpShareCashInfos[(int)lKeyList.GetValue(i)];
						break;
					}
				}
			}
			else
			{
				lCash = 1;
			}

			return lCash;
		}

		/// <summary>
		/// Same backward lookup over the recipe goodies table keyed by level, with 0 for no match
		/// and 1 for an empty table.
		/// </summary>
		public int GetRecipeShareGoodies(int inLevel)
		{
			int lGoodies = 0;

			if (mRecipeShareGoodiesInfos.Count > 0)
			{
				ICollection lKeys = mRecipeShareGoodiesInfos.Keys;
				int[] lKeyList = new int[lKeys.Count];

				lKeys.CopyTo ( lKeyList, 0 );

				for (int i = lKeyList.Length - 1; i >= 0; i--)
				{
					if ((int)lKeyList.GetValue(i) <= inLevel)
					{
						lGoodies = mRecipeShareGoodiesInfos[(int)lKeyList.GetValue(i)];
						break;
					}
				}
			}
			else
			{
				lGoodies = 1;
			}

			return lGoodies;
		}
	}

	/// <summary>
	/// One level-up share entry: the level it applies to, plus the IDs of a share item and a story
	/// template that are resolved through the manager.
	/// </summary>
	public class SCShareInfo
	{
		protected int	mLevel;
		protected int	mItemID;
		protected int	mStoryID;

		public SCShareInfo()
		{
			mLevel = 0;
			mItemID = 0;
			mStoryID = 0;
		}

		public void SetLevel(int inLevel)
		{
			mLevel = inLevel;
		}

		public int GetLevel()
		{
			return mLevel;
		}

		public void SetItemID(int inID)
		{
			mItemID = inID;
		}

		public int GetItemID()
		{
			return mItemID;
		}

		public void SetStoryID(int inID)
		{
			mStoryID = inID;
		}

		public int GetStoryID()
		{
			return mStoryID;
		}

		/// <summary>
		/// A field whose key is absent keeps its current value, which is 0 for a new instance.
		/// </summary>
		public virtual void LoadFromJson( Dictionary<string, object> inJsonValue )
		{
			if (inJsonValue != null)
			{
				if (inJsonValue.ContainsKey("lvl"))
				{
					mLevel = Convert.ToInt32( inJsonValue["lvl"] );
				}

				if (inJsonValue.ContainsKey("si_id"))
				{
					mItemID = Convert.ToInt32( inJsonValue["si_id"] );
				}

				if (inJsonValue.ContainsKey("s_id"))
				{
					mStoryID = Convert.ToInt32( inJsonValue["s_id"] );
				}
			}
		}

		public string GetHeader()
		{
			string lHeader = string.Empty;

			// Both lookups go through the singleton; if either ID has no entry, the result is an
			// empty string rather than null.
			SCShareItemInfo lItemInfo = SCShareConfigManager.Instance.GetShareItemInfo( GetItemID() );
			SCFBStoryInfo lStoryInfo = SCShareConfigManager.Instance.GetFBStoryInfo( GetStoryID() );
			if( lItemInfo != null && lStoryInfo != null )
			{
				lHeader = lStoryInfo.GetHeader( lItemInfo.GetName() );
			}
			return( lHeader );
		}

		public string GetSubHeader()
		{
			string lSubHeader = string.Empty;

			SCShareItemInfo lItemInfo = SCShareConfigManager.Instance.GetShareItemInfo( GetItemID() );
			SCFBStoryInfo lStoryInfo = SCShareConfigManager.Instance.GetFBStoryInfo( GetStoryID() );
			if( lItemInfo != null && lStoryInfo != null )
			{
				lSubHeader = lStoryInfo.GetSubHeader( lItemInfo.GetName() );
			}
			return( lSubHeader );
		}

		public string GetDescription()
		{
			string lDescription = string.Empty;

			SCShareItemInfo lItemInfo = SCShareConfigManager.Instance.GetShareItemInfo( GetItemID() );
			SCFBStoryInfo lStoryInfo = SCShareConfigManager.Instance.GetFBStoryInfo( GetStoryID() );
			if( lItemInfo != null && lStoryInfo != null )
			{
				lDescription = lStoryInfo.GetDescription( lItemInfo.GetName() );
			}
			return( lDescription );
		}

		/// <summary>
		/// Needs only the share item, not the story, so a missing story still yields the item's
		/// image path.
		/// </summary>
		public string GetImagePath()
		{
			string lImagePath = string.Empty;

			SCShareItemInfo lItemInfo = SCShareConfigManager.Instance.GetShareItemInfo( GetItemID() );
			if( lItemInfo != null )
			{
				lImagePath = lItemInfo.GetImagePath();
			}
			return( lImagePath );
		}
	}

	public class SCShareItemInfo
	{
		protected int		mID;
		protected string		mNameKey;
		protected string		mImagePath;

		public SCShareItemInfo()
		{
			mID = 0;
			mNameKey = string.Empty;
			mImagePath = string.Empty;
		}

		public void SetID(int inID)
		{
			mID = inID;
		}

		public int GetID()
		{
			return mID;
		}

		public void SetNameKey(string inKey)
		{
			mNameKey = inKey;
		}

		public string GetNameKey()
		{
			return mNameKey;
		}

		public void SetImagePath(string inPath)
		{
			mImagePath = inPath;
		}

		public string GetImagePath()
		{
			return mImagePath;
		}

		public virtual void LoadFromJson( Dictionary<string, object> inJsonValue )
		{
			if (inJsonValue != null)
			{
				if (inJsonValue.ContainsKey("id"))
				{
					mID = Convert.ToInt32( inJsonValue["id"] );
				}

				if (inJsonValue.ContainsKey("n_k"))
				{
					mNameKey = inJsonValue["n_k"] as string;
				}

				if (inJsonValue.ContainsKey("i_p"))
				{
					mImagePath = inJsonValue["i_p"] as string;
				}

				// A non-empty path that IsAssetPath rejects gets the share images folder as a
				// prefix, so chef.png becomes assets/images/share/chef.png; an empty path stays
				// empty.
				if (mImagePath.Length > 0 && !SCUtilities.IsAssetPath(mImagePath))
				{
					mImagePath = "assets/images/share/" + mImagePath;
				}
			}
		}

		/// <summary>
		/// A non-empty name key takes priority. Otherwise the item ID is cast to uint, used as a
		/// game entity ID, and that entity's name is localized. With no key and no matching entity,
		/// the result is an empty string.
		/// </summary>
		public string GetName()
		{
			string lName = string.Empty;

			if( GetNameKey().Length > 0 )
			{
				lName = CLocalizationManager.Instance().GetLocalizedStringForKey( GetNameKey(), string.Empty );
			}
			else
			{
				SCGameEntity lEntity = SCGameEntityManager.Instance.GetGameEntity( (uint)GetID() );
				if( lEntity != null )
				{
					lName = CLocalizationManager.Instance().GetLocalizedStringForKey( lEntity.GetEntityName(), string.Empty );
				}
			}

			return( lName );
		}
	}
}// end namespace

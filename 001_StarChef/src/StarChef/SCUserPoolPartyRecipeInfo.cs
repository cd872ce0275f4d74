/*
 * Stores one pool-party recipe entry: an id, fill, need and serve counts, and a selected flag, all
 * starting at 0. It reads them from a dictionary with the keys id, f_c, n_c, sc and s and writes
 * the same keys back, so the parent party object can save and load its recipe lists.
 */
using System.Collections.Generic;

namespace StarChef
{
    public class SCUserPoolPartyRecipeInfo : Neuron.CRoot
    {
        private int mId;
        private int mFillCount;
        private int mNeedCount;
        private int mServeCount;
        private int mSelected;

        public SCUserPoolPartyRecipeInfo()
        {
            mId = 0;
            mFillCount = 0;
            mNeedCount = 0;
            mServeCount = 0;
            mSelected = 0;
        }

        public void SetId( int inId )
        {
            mId = inId;
        }

        public int GetId()
        {
            return mId;
        }

        public void SetFillCount( int inCount )
        {
            mFillCount = inCount;
        }

        public int GetFillCount()
        {
            return mFillCount;
        }

        public void SetNeedCount( int inCount )
        {
            mNeedCount = inCount;
        }

        public int GetNeedCount()
        {
            return mNeedCount;
        }
        
        public void SetServeCount( int inCount )
        {
            mServeCount = inCount;
        }

        public int GetServeCount()
        {
            return mServeCount;
        }        

        public void SetSelected( int inVal )
        {
            mSelected = inVal;
        }
        
        /// <summary>
        /// Returns the raw int; callers such as GetSelectedRecipeInfoWithType treat any value above
        /// 0 as selected.
        /// </summary>
        public int IsSelected()
        {
            return mSelected;
        }

        /// <summary>
        /// Unlike the parent's loader, fields are not zeroed first, so a missing key keeps the
        /// current value. A null dictionary loads nothing, which leaves a freshly built entry all
        /// zero.
        /// </summary>
        public void LoadFromJson( Dictionary<string, object> inJsonValue )
        {
            if ( inJsonValue != null )
            {
				if (inJsonValue.ContainsKey ("id")) {
					mId = System.Convert.ToInt32( inJsonValue [ "id" ]);
				}

				if (inJsonValue.ContainsKey ("f_c")) {
					mFillCount = System.Convert.ToInt32( inJsonValue [ "f_c" ]);
				}

				if (inJsonValue.ContainsKey ("n_c")) {
					mNeedCount = System.Convert.ToInt32( inJsonValue [ "n_c" ]);
				}

				if (inJsonValue.ContainsKey ("sc")) {
					mServeCount = System.Convert.ToInt32( inJsonValue [ "sc" ]);
				}

				if (inJsonValue.ContainsKey ("s")) {
					mSelected = System.Convert.ToInt32( inJsonValue [ "s" ]);
				}

            }
        }
        
        /// <summary>
        /// Dictionary.Add throws if a key already exists, so each entry needs its own empty
        /// dictionary, as the parent's SaveToJSONWriter provides.
        /// </summary>
        public void SaveToJSONWriter( Dictionary<string, object> inWriter )
        {
            inWriter.Add( "id", mId );
            inWriter.Add( "f_c", mFillCount );
            inWriter.Add( "n_c", mNeedCount );
            inWriter.Add( "sc", mServeCount );
            inWriter.Add( "s", mSelected );
        }
    }
}

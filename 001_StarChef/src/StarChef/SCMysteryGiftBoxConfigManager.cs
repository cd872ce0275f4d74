/*
 * Stores mystery gift box definitions loaded from the "mstry_gft_box_infs" JSON array. It picks
 * the one matching a gift count, a scene and the current user level. The shared instance is
 * created eagerly; InitFromJSON replaces the list and the lookups read it.
 */
using System.Collections.Generic;

namespace StarChef
{
	public class SCMysteryGiftBoxConfigManager
	{
		private static readonly SCMysteryGiftBoxConfigManager instance = new SCMysteryGiftBoxConfigManager();
        // * member variable
        protected List<SCMysteryGiftBoxInfo> mMysteryGiftBoxInfos;

		public SCMysteryGiftBoxConfigManager()
		{
            mMysteryGiftBoxInfos = new List<SCMysteryGiftBoxInfo>();
		}
		
        ~SCMysteryGiftBoxConfigManager()
        {
            mMysteryGiftBoxInfos.Clear();
        }
	
        public static SCMysteryGiftBoxConfigManager Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Returns the internal list itself; the next InitFromJSON clears that list and puts a new
        /// one in its place.
        /// </summary>
        public List<SCMysteryGiftBoxInfo> GetMysteryGiftBoxInfos ()
        {
            return (mMysteryGiftBoxInfos);
        }

        // * return the mystery gift box at index
        public SCMysteryGiftBoxInfo GetMysteryGiftBoxInfo(int inGiftBoxCount, int inScene)
        {
            // The level is read from SCUserDetailsManager on each call, so the result follows the
            // player's current level.
            int level = (int)SCUserDetailsManager.Instance.GetCurrentUserLevelNumber();
            SCMysteryGiftBoxInfo outGiftBoxInfo = null;

            // Scene 0 maps to 1 and every other value to 2, to compare with the scene values
            // loaded from the "restaurant" key.
            if(inScene == 0)
	        {
                inScene = 1;
	        }
	        else
	        {
                inScene = 2;
	        }

            if(mMysteryGiftBoxInfos != null)
            {
                for(int index=0; index < mMysteryGiftBoxInfos.Count; index++)
                {
                    // The first match wins. For level 12, count 3 and scene 0, the first box with
                    // count 3, scene 1 and min ≤ 12 ≤ max is returned, or null if there is none.
                    if(inGiftBoxCount == mMysteryGiftBoxInfos[index].GetGiftBoxCount() &&
                       inScene == mMysteryGiftBoxInfos[index].GetUserScene() &&
                       (level <= mMysteryGiftBoxInfos[index].GetMaxLevel() && level >= mMysteryGiftBoxInfos[index].GetMinLevel()))
                    {
                        outGiftBoxInfo = mMysteryGiftBoxInfos[index];
                        break;
                    }
                }
            }
            return outGiftBoxInfo;
        }

		/// <summary>
		/// Counts every box for the scene, regardless of level or gift count.
		/// </summary>
		public int GetMaximumMysteryGiftCount(int inScene)
		{
			int count = 0;
			if(inScene == 0)
			{
                inScene = 1;
			}
			else
			{
                inScene = 2;
			}

            if(mMysteryGiftBoxInfos != null)
            {
                for(int index=0; index < mMysteryGiftBoxInfos.Count; index++)
                {
                    if(inScene == mMysteryGiftBoxInfos[index].GetUserScene())
                    {
                        count++;
                    }
                }
            }

			return count;
		}
		
        public void DeleteInstance()
        {
            mMysteryGiftBoxInfos.Clear();
        }
	
        public void InitFromJSON(Dictionary<string, object> inJsonValue)
        {
            // Null input keeps the old list.
            if(inJsonValue != null)
            {
                DeleteInstance();

                // A new list replaces the cleared one, so a list handed out earlier by
                // GetMysteryGiftBoxInfos stays empty and detached.
                mMysteryGiftBoxInfos = new List<SCMysteryGiftBoxInfo>();
			    if(inJsonValue.ContainsKey("mstry_gft_box_infs"))
			    {
				    List<object> mysteryGiftBoxInfoList =  inJsonValue["mstry_gft_box_infs"] as List<object>;
				    for(int index = 0;index < mysteryGiftBoxInfoList.Count; index++)
				    {
                        SCMysteryGiftBoxInfo giftBoxInfo = new SCMysteryGiftBoxInfo();
                        giftBoxInfo.LoadFromJson(mysteryGiftBoxInfoList[index] as Dictionary<string, object>);

					    mMysteryGiftBoxInfos.Add(giftBoxInfo);
				    }
			    }
            }
        }
	}
}

using System;
using System.Collections.Generic;

namespace StarChef
{
    /// <summary> Star Chef Chef Hats information. </summary>
    public class SCChefHatsInfo
    {
        #region Members
        //POD
        protected Int32 mId;
        protected Int32 mCollectibleEntityId;
        protected Int32 mEntityId;
        protected string mNameKey;
        protected string mIconPath;
        #endregion Members

        /// <summary>Initializes a new instance of the <see cref="StarChef.SCChefHatsInfo"/> class.</summary>
        public SCChefHatsInfo()
        {
            mId = 0;
            mCollectibleEntityId = 0;
            mEntityId = 0;
            mNameKey = string.Empty;
            mIconPath = string.Empty;
        }

        ~SCChefHatsInfo()
        {
        }

        /// <summary>Loads the SCChefHatsInfo data from specified JSON value.</summary>
        /// <param name="inJsonValue"> Json value. </param>
        public virtual void LoadFromJson(Dictionary<string, System.Object> inJsonValue)
        {
            if (inJsonValue != null)
            {
                if (inJsonValue.ContainsKey("id"))
                {
                    mId = Convert.ToInt32(inJsonValue["id"]);
                }
                if (inJsonValue.ContainsKey("cbl_enty_id"))
                {
                    mCollectibleEntityId = Convert.ToInt32(inJsonValue["cbl_enty_id"]);
                }
                if (inJsonValue.ContainsKey("e_id"))
                {
                    mEntityId = Convert.ToInt32(inJsonValue["e_id"]);
                }
                if (inJsonValue.ContainsKey("n_k"))
                {
                    mNameKey = inJsonValue["n_k"] as string;
                }
                if (inJsonValue.ContainsKey("i_p")) 
                {
                    // A non-string value gives null and throws on Length. Relative icon names get
                    // the gameplay UI image folder prefixed, while empty names and paths that
                    // already count as asset paths stay as they are.
                    mIconPath = inJsonValue["i_p"] as string;
                    if (mIconPath.Length > 0 && !SCUtilities.IsAssetPath(mIconPath))
                    {
                        // For example, "hat.png" becomes
                        // "assets/images/ui_graphics/gameplay_scene/hat.png".
                        mIconPath = "assets/images/ui_graphics/gameplay_scene/" + mIconPath;
                    }				
                } 
            }
        }

        #region get_methods
        /// <summary> Gets the identifier. </summary>
        public Int32 GetId()
        {
            return mId;
        }

        /// <summary> Gets the collectible entity identifier. </summary>
        public Int32 GetCollectibleEntityId()
        {
            return mCollectibleEntityId;
        }

        /// <summary> Gets the entity identifier. </summary>
        public Int32 GetEntityId()
        {
            return mEntityId;
        }

        /// <summary> Gets the name key. </summary>
        /// <returns>The name key.</returns>
        public string GetNameKey()
        {
            return mNameKey;
        }

        /// <summary> Gets the icon path. </summary>
        /// <returns>The icon path.</returns>
        public string GetIconPath()
        {
            return mIconPath;
        }
        #endregion
    }
}

/*
 * Keeps one shared map of cuisine intro configs keyed by cuisine id. InitFromJSON clears the map
 * and rebuilds it from a list of dictionaries. Lookups go either straight to the map by cuisine id
 * or through a linear scan that matches on trigger recipe id.
 */
using System.Collections.Generic;

namespace StarChef
{
    public class SCCuisineIntroConfigManager
    {        
        public static SCCuisineIntroConfigManager Instance
        {
            get{return instance;}
        }
        
        /// <summary>
        /// The instance is created when the type is first used, but the public constructor still
        /// allows separate instances, each with its own map.
        /// </summary>
        private static readonly SCCuisineIntroConfigManager instance = new SCCuisineIntroConfigManager();
        
        private Dictionary<int, SCCuisineIntroConfig> mCuisineItroItems;
        
        public SCCuisineIntroConfigManager()
        {
            mCuisineItroItems = new Dictionary<int, SCCuisineIntroConfig>();
        }

        ~SCCuisineIntroConfigManager()
        {
            mCuisineItroItems.Clear();
        }

        void DeleteInstance()
        {
            mCuisineItroItems.Clear();
        }

        /// <summary>
        /// List entries that are not dictionaries are skipped. Dictionary.Add throws
        /// ArgumentException on a repeated cuisine id, for example when two entries both lack
        /// cuisine_id and both key to 0.
        /// </summary>
        public void InitFromJSON(List<object> inJsonValue)
        {
            if(inJsonValue != null)
            {
                // Clearing first lets a reload replace the old entries instead of colliding with
                // them.
                DeleteInstance();

                for(int i = 0; i < inJsonValue.Count; ++i)
                {
                    Dictionary<string, object> jsonDict = inJsonValue[i] as Dictionary<string, object>;
                    if (jsonDict != null)
                    {
                        SCCuisineIntroConfig obj = new SCCuisineIntroConfig();
                        obj.InitFromJSON(jsonDict);
                        mCuisineItroItems.Add(obj.GetCuisineIntroId(), obj);
                    }
                }
            }
        }
        
        /// <summary>
        /// On a miss it returns a fresh, uninitialized config instead of null, so callers get id 0
        /// and null strings. The new object is allocated even when the id is found.
        /// </summary>
        public SCCuisineIntroConfig GetCuisineIntroForID(int inID)
        {
            SCCuisineIntroConfig obj = new SCCuisineIntroConfig();
            if( mCuisineItroItems.ContainsKey(inID) )
            {
                obj = mCuisineItroItems[inID];
            }
            return obj;
        }
        
        /// <summary>
        /// Returns the first config in the dictionary's enumeration order whose trigger recipe id
        /// matches, or null if none does.
        /// </summary>
        public SCCuisineIntroConfig GetCuisineIntroForRecipeId(uint inRecipeId)
        {
            SCCuisineIntroConfig outObj = null;
            foreach(KeyValuePair<int, SCCuisineIntroConfig> pair in mCuisineItroItems)
            {
                if(pair.Value!=null)
                {
                    if(pair.Value.GetCuisineIntroDialogTriggerRecipeId() == inRecipeId)
                    {
                        outObj = pair.Value;
                        break;
                    }
                }
            }
            return outObj;
        }
        
    }
}

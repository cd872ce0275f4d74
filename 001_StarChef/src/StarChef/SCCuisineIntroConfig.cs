/*
 * Holds one cuisine-introduction dialog entry read from a JSON-style dictionary: a cuisine id, a
 * trigger recipe id, several display strings, and two lists of integer ids for the recipes and
 * ingredients to show. InitFromJSON first resets the scalar fields to defaults and then overwrites
 * each one whose key is present. The getters hand back the stored values, and the two lists are
 * returned as the field objects themselves.
 */
using System;
using System.Collections.Generic;

namespace StarChef
{
    public class SCCuisineIntroConfig
    {
        /// <summary>
        /// The lists are created only here and never in InitFromJSON, so calling InitFromJSON twice
        /// on one instance appends the new ids after the earlier ones instead of replacing them.
        /// </summary>
        public SCCuisineIntroConfig()
        {
            mCuisineIntroDialogRecipes     = new List<int>();
            mCuisineIntroDialogIngres      = new List<int>();
        }

        ~SCCuisineIntroConfig()
        {
        }

        public int GetCuisineIntroId()
        {
            return mCuisineIntroId;
        }

        public string GetCuisineIntroDialogFoodType()
        {
            return mCuisineIntroDialogFoodType;
        }

        public string GetCuisineIntroDialogFoodImage()
        {
            return mCuisineIntroDialogFoodImage;
        }
        
        public uint GetCuisineIntroDialogTriggerRecipeId()
        {
            return mCuisineIntroDialogTriggerRecipeId;
        }
        
        public string GetCuisineIntroDialogHeader()
        {
            return mCuisineIntroDialogHeader;
        }
        
        public string GetCuisineIntroDialogDesc1()
        {
            return mCuisineIntroDialogDesc1;
        }
        
        public string GetCuisineIntroDialogDesc2()
        {
            return mCuisineIntroDialogDesc2;
        }
        
        /// <summary>
        /// The caller gets the live list, so adding to or removing from it changes this config's
        /// data.
        /// </summary>
        public List<int> GetCuisineIntroDialogRecipes()
        {
            return mCuisineIntroDialogRecipes;
        }

        public List<int> GetCuisineIntroDialogIngres()
        {
            return mCuisineIntroDialogIngres;
        }
        
        public string GetCuisineIntroDialogChef()
        {
            return mCuisineIntroDialogChef;
        }
        
        /// <summary>
        /// A null dictionary leaves every field as it was, so a new instance keeps id 0, trigger id
        /// 0 and null strings.
        /// </summary>
        public void InitFromJSON(Dictionary<string, object> inJsonValue)
        {
            if (inJsonValue != null)
            {
                mCuisineIntroId                    = 0;
                mCuisineIntroDialogFoodType        = string.Empty;
                // An absent food_image key leaves this non-empty default, while the other strings
                // fall back to empty.
                mCuisineIntroDialogFoodImage       = "french_food";
                mCuisineIntroDialogTriggerRecipeId = 0;
                mCuisineIntroDialogHeader          = string.Empty;
                mCuisineIntroDialogDesc1           = string.Empty;
                mCuisineIntroDialogDesc2           = string.Empty;
                mCuisineIntroDialogChef            = string.Empty;
                
                if (inJsonValue.ContainsKey("cuisine_id"))
				{
					// Convert.ToInt32 accepts the boxed numeric types a JSON parser produces (a
					// boxed long 12 becomes 12) and throws when the value cannot be converted or
					// does not fit in an int.
					mCuisineIntroId = Convert.ToInt32 (inJsonValue["cuisine_id"]);
				}

				if (inJsonValue.ContainsKey("food_type"))
				{
					// With "as string", a key that is present but holds a non-string value sets
					// the field to null rather than keeping the empty default.
					mCuisineIntroDialogFoodType = inJsonValue["food_type"] as string;
				}

				if (inJsonValue.ContainsKey("food_image"))
                {
                    mCuisineIntroDialogFoodImage = inJsonValue["food_image"] as string;
                }

				if (inJsonValue.ContainsKey("trigger_recipe_id"))
				{
					// Convert.ToUInt32 throws an OverflowException for a negative value such as
					// -1.
					mCuisineIntroDialogTriggerRecipeId = Convert.ToUInt32 (inJsonValue["trigger_recipe_id"]);
				}
				
				if (inJsonValue.ContainsKey("dlg_header_text"))
				{
					mCuisineIntroDialogHeader = inJsonValue["dlg_header_text"] as string;
				}
				
				if (inJsonValue.ContainsKey("dlg_desc1_text"))
				{
					mCuisineIntroDialogDesc1 = inJsonValue["dlg_desc1_text"] as string;
				}
				
				if (inJsonValue.ContainsKey("dlg_desc2_text"))
				{
					mCuisineIntroDialogDesc2 = inJsonValue["dlg_desc2_text"] as string;
				}
                
                if (inJsonValue.ContainsKey("chef_name"))
                {
                    mCuisineIntroDialogChef = inJsonValue["chef_name"] as string;
                }
                
				if (inJsonValue.ContainsKey("display_recipes"))
				{
					// The value is expected to be a List<object>; each element is converted to int
					// and appended in list order.
					List<object> listObject = inJsonValue["display_recipes"] as List<object>;
					for(int i = 0; i < listObject.Count; ++i)
					{
						mCuisineIntroDialogRecipes.Add(Convert.ToInt32(listObject[i]));
					}
				}
				
				if (inJsonValue.ContainsKey("display_ingredients"))
				{
					List<object> listObject = inJsonValue["display_ingredients"] as List<object>;
					for(int i = 0; i < listObject.Count; ++i)
					{
						mCuisineIntroDialogIngres.Add(Convert.ToInt32(listObject[i]));
					}
				}				
            }
        }

        protected int mCuisineIntroId;
        protected string mCuisineIntroDialogFoodType;
        protected string mCuisineIntroDialogFoodImage;
        protected uint mCuisineIntroDialogTriggerRecipeId;
        protected string mCuisineIntroDialogHeader;
        protected string mCuisineIntroDialogDesc1;
        protected string mCuisineIntroDialogDesc2;
        protected List<int> mCuisineIntroDialogRecipes;
        protected List<int> mCuisineIntroDialogIngres;
        protected string mCuisineIntroDialogChef;

    }
}

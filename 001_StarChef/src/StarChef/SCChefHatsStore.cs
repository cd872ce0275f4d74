using System;
using System.Collections.Generic;

namespace StarChef
{
    /// <summary> Star Chef Chef Hats store. </summary>
    public class SCChefHatsStore
    {
        //POD
        protected string mChefHatsStoreID;
        protected Int32 mChefHatsID;
        protected uint mChefHatsCount;
        protected float mChefHatsCost;
        protected string mChefHatsBoxName;
        protected uint mChefHatsDiscountPercent;
        protected string mChefHatsPackImage;

        /// <summary>Initializes a new instance of the <see cref="StarChef.SCChefHatsStore"/> class.</summary>
        public SCChefHatsStore()
        {
            mChefHatsStoreID = string.Empty;
            mChefHatsID = 0;
            mChefHatsCount = 0;
            mChefHatsCost = 0f;
            mChefHatsBoxName = string.Empty;
            mChefHatsDiscountPercent = 0;
            mChefHatsPackImage = string.Empty;
        }

        ~SCChefHatsStore()
        {
        }

        #region Main_methods
        /// <summary>Loads the SCChefHatsStore data from inJsonValue.</summary>
        /// <param name="inJsonValue"> JSON value. </param>
        public void InitFromJSON(Dictionary<string, System.Object> inJsonValue)
        {
            if (inJsonValue != null)
            {
                if (inJsonValue.ContainsKey("product_id"))
                {
                    mChefHatsStoreID = inJsonValue["product_id"] as string;
                }
                if (inJsonValue.ContainsKey("ch_id"))
                {
                    mChefHatsID = Convert.ToInt32(inJsonValue["ch_id"]);
                }
                if (inJsonValue.ContainsKey("name"))
                {
                    mChefHatsBoxName = inJsonValue["name"] as string;
                }
                if (inJsonValue.ContainsKey("count"))
                {
                    // The count is cast from a signed int, so a negative value wraps to a large
                    // unsigned number instead of throwing, unlike SCChefHatStore.
                    mChefHatsCount = (uint)Convert.ToInt32(inJsonValue["count"]);
                }
                if (inJsonValue.ContainsKey("price"))
                {
                    // Price goes through ToInt32, which rounds fractional prices to the nearest
                    // whole number (halves to even) before storing them as a float. For example,
                    // 1.99 becomes 2.
                    mChefHatsCost = Convert.ToInt32(inJsonValue["price"]);
                }
                if (inJsonValue.ContainsKey("disc"))
                {
                    // Same unchecked cast as the count: for example, -1 becomes 4294967295.
                    mChefHatsDiscountPercent = (uint)Convert.ToInt32(inJsonValue["disc"]);
                }
                if (inJsonValue.ContainsKey("img"))
                {
                    mChefHatsPackImage = inJsonValue["img"] as string;
                }
            }
        }
        #endregion Main_methods

        #region get_methods
        /// <summary> Gets the chef hats store ID. </summary>
        /// <returns>The chef hats store ID.</returns>
        public string GetChefHatsStoreID()
        {
            return mChefHatsStoreID;
        }

        /// <summary> Gets the chef hats ID. </summary>
        /// <returns>The chef hats ID.</returns>
        public Int32 GetChefHatsID()
        {
            return mChefHatsID;
        }

        /// <summary> Gets the chef hats count. </summary>
        /// <returns>The chef hats count.</returns>
        public uint GetChefHatsCount()
        {
            return mChefHatsCount;
        }

        /// <summary> Gets the chef hats cost. </summary>
        /// <returns>The chef hats cost.</returns>
        public float GetChefHatsCost()
        {
            return mChefHatsCost;
        }

        /// <summary> Gets the chef hats box name. </summary>
        /// <returns>The chef hats box name.</returns>
        public string GetChefHatsBoxName()
        {
            return mChefHatsBoxName;
        }

        /// <summary> Gets the chef hats discount percent. </summary>
        /// <returns>The chef hats discount percent.</returns>
        public uint GetChefHatsDiscount()
        {
            return mChefHatsDiscountPercent;
        }

        /// <summary> Gets the chef hats pack image. </summary>
        /// <returns>The chef hats pack image.</returns>
        public string GetChefHatsPackImage()
        {
            return mChefHatsPackImage;
        }
        #endregion
    }
}

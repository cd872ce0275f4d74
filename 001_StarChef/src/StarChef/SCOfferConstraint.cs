/*
 * Pairs an amount threshold with the pack ID to offer for it, loaded from one JSON object with the
 * keys amt and p_id.
 */
using System;
using System.Collections.Generic;

namespace StarChef
{
    public class SCOfferConstraint
    {
        protected int mAmount;          // Amount of Cash or Coins or Goodies	
        protected int mPackID;          // Pack id which the player should be shown.
        

        public SCOfferConstraint()
        {
            mAmount = 0;
            mPackID = 0;
        }

        #region Setters and Getters
        public void    SetAmount(int inAmount)
        {
            mAmount = inAmount;
        } 

        public int GetAmount()
        {
            return mAmount;
        }

        public void    SetPackID(int inPackID)
        {
            mPackID = inPackID;
        }

        public int GetPackID()
        {
            return mPackID;
        }
        #endregion

        #region Loads
        /// <summary>
        /// Only keys that are present overwrite the fields, and a null input changes nothing, so a
        /// fresh instance keeps 0 for any missing value.
        /// </summary>
        public virtual void LoadFromJson(Dictionary<string, object> inJsonValue)
        {
            if (inJsonValue != null)
            {
                if (inJsonValue.ContainsKey("amt"))
                {
                    mAmount =  Convert.ToInt32(inJsonValue["amt"]);
                }   
                
                if (inJsonValue.ContainsKey("p_id"))
                {
                    mPackID =  Convert.ToInt32(inJsonValue["p_id"]);
                }   
                
            }
        }
        #endregion
    }
}

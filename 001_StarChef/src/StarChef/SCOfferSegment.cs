/*
 * Groups the offer rules for one level into separate lists of SCOfferConstraint tiers for cash,
 * coins and goodies. LoadFromJson rebuilds the three lists from their JSON arrays and hands each
 * element to SCOfferConstraint.LoadFromJson. Each Get*Constraint method takes an amount and
 * returns the first tier, in list order, whose amount is at or above it. When nothing matches it
 * falls back to a blank constraint, so callers always get an object.
 */
using System;
using System.Collections.Generic;

namespace StarChef
{
    public class SCOfferSegment
    {
        protected int mLevel;                                   // Level number at which offer needs to get to apply. 
        protected List<SCOfferConstraint> mCashConstraints;     // List of cashconstraints
        protected List<SCOfferConstraint> mCoinsConstraints;    // List of coinsconstraints
        protected List<SCOfferConstraint> mGoodiesConstraints;  // List of goodiesconstraints

        /// <summary>
        /// All three lists exist from construction onward, so the getters never return null.
        /// </summary>
        public SCOfferSegment()
        {
            mLevel = 0;
            mCashConstraints = new List<SCOfferConstraint>();
            mCoinsConstraints = new List<SCOfferConstraint>();
            mGoodiesConstraints = new List<SCOfferConstraint>();
        }

        ~SCOfferSegment()
        {
            mCashConstraints.Clear();
            mCoinsConstraints.Clear();
            mGoodiesConstraints.Clear();
        }

        #region Setters and Getters
        public void    SetLevel(int inLevel)
        {
            mLevel = inLevel;
        } 

        public int GetLevel()
        {
            return mLevel;
        }        

        /// <summary>
        /// Returns the live list, so changes made by callers alter what the lookups below search.
        /// </summary>
        public List<SCOfferConstraint> GetCashConstraints()
        {
            return mCashConstraints;
        }

        public List<SCOfferConstraint> GetCoinsConstraints()
        {
            return mCoinsConstraints;
        }

        public List<SCOfferConstraint> GetGoodiesConstraints()
        {
            return mGoodiesConstraints;
        }
        #endregion

        #region Loads
        /// <summary>
        /// A null input changes nothing. The level keeps its old value when lvl is absent, but each
        /// constraint list is cleared first, so an absent key leaves that list empty.
        /// </summary>
        public virtual void LoadFromJson(Dictionary<string, object> inJsonValue)
        {
            if (inJsonValue != null)
            {
                if (inJsonValue.ContainsKey("lvl"))
                {
                    mLevel =  Convert.ToInt32(inJsonValue["lvl"]);
                }

                // clear the existing values
                mCashConstraints.Clear();
                if (inJsonValue.ContainsKey("csh_lmts"))
                {                    
                    List<System.Object> lConstraints = inJsonValue["csh_lmts"] as List<System.Object>;

                    for (int j = 0; j < lConstraints.Count; j++)
                    {
                        SCOfferConstraint constraintInfoCash = new SCOfferConstraint();
						// An element that is not a JSON object arrives as null, which
						// SCOfferConstraint.LoadFromJson ignores, so it still adds a tier with
						// amount 0 and pack 0.
						constraintInfoCash.LoadFromJson(lConstraints[j] as Dictionary<string, object>);
                        mCashConstraints.Add(constraintInfoCash);
                    }
                }
                
                mCoinsConstraints.Clear();    
                if (inJsonValue.ContainsKey("cns_lmts"))
                {
                    List<System.Object> lConstraints = inJsonValue["cns_lmts"] as List<System.Object>;

                    for (int j = 0; j < lConstraints.Count; j++)
                    {
                        SCOfferConstraint constraintInfo = new SCOfferConstraint();
						constraintInfo.LoadFromJson(lConstraints[j] as Dictionary<string, object>);
                        mCoinsConstraints.Add(constraintInfo);
                    }
                }

                mGoodiesConstraints.Clear();                
                if (inJsonValue.ContainsKey("gds_lmts"))
                {
                    List<System.Object> lConstraints = inJsonValue["gds_lmts"] as List<System.Object>;

                    for (int j = 0; j < lConstraints.Count; j++)
                    {
                        SCOfferConstraint lConstraintInfo = new SCOfferConstraint();
						lConstraintInfo.LoadFromJson(lConstraints[j] as Dictionary<string, object>);
                        mGoodiesConstraints.Add(lConstraintInfo);
                    }
                }                
            }
        }
        #endregion

        /// <summary>
        /// Tiers are matched in load order, not sorted. With amounts 100, 500, 1000 and inCash 300,
        /// the 500 tier is returned. An inCash of 2000 matches none and yields a new constraint
        /// with amount 0 and pack 0. Had the tiers been loaded in descending order, the first and
        /// largest tier would win instead.
        /// </summary>
        public SCOfferConstraint GetCashConstraint(int inCash)
        {
            SCOfferConstraint constraint = new SCOfferConstraint();
            foreach (SCOfferConstraint constraintCash in mCashConstraints)
            {
                // An input equal to a tier's amount counts as a match, so 500 picks the 500 tier.
                if(constraintCash != null && inCash <= constraintCash.GetAmount())
                {
                    constraint = constraintCash;
                    break;
                }
            }

            return constraint;
        }
        /// <summary>
        /// Same first-match search as GetCashConstraint, over the coins tiers.
        /// </summary>
        public SCOfferConstraint GetCoinsConstraint(int inCoins)
        {
           SCOfferConstraint constraint = new SCOfferConstraint();
            foreach (SCOfferConstraint constraintCoin in mCoinsConstraints)
            {
                if(constraintCoin != null && inCoins <= constraintCoin.GetAmount())
                {
                    constraint = constraintCoin;
                    break;
                }
            }
            return constraint;
        }

        /// <summary>
        /// Same search over the goodies tiers. A pack ID of 0 comes back when no tier matches.
        /// </summary>
        public SCOfferConstraint GetGoodiesConstraint(int inGoodies)
        {
            SCOfferConstraint constraint = new SCOfferConstraint();
            foreach (SCOfferConstraint constraintGoody in mGoodiesConstraints)
            {
                if(constraintGoody != null && inGoodies <= constraintGoody.GetAmount())
                {
                    constraint = constraintGoody;
                    break;
                }
            }
            return constraint;
        }       
    }
}

/*
 * Holds one currency conversion record, made of a source ISO code, a target ISO code and the rate
 * between them. LoadFromJson fills it from a parsed JSON-style dictionary, and the three getters
 * read it back.
 */
using System;
using System.Collections.Generic;
using Neuron;

namespace StarChef
{
    public class SCExchangeRateInfo
    {
        protected string mFromISOCurrencyCode;
        protected string mToISOCurrencyCode;
        protected double mExchangeRate;

        /// <summary>
        /// Only the rate gets a value here; both codes stay null until LoadFromJson runs with a
        /// non-null dictionary.
        /// </summary>
        public SCExchangeRateInfo()
        {
            mExchangeRate = 0.0;
        }

        ~SCExchangeRateInfo()
        {
        }

        public virtual void LoadFromJson(Dictionary<string, object> inJsonValue)
        {
            if (inJsonValue != null)
            {
                // Each non-null load resets both codes to empty, so a key missing now clears a
                // code from an earlier load. A missing "er" instead keeps the previous rate.
                mFromISOCurrencyCode = string.Empty;
                mToISOCurrencyCode = string.Empty;

                // From ISO currency code
                if (inJsonValue.ContainsKey("fcc") == true)
                {
                    mFromISOCurrencyCode = inJsonValue["fcc"] as string;
                }

                // To ISO currency code
                if (inJsonValue.ContainsKey("tcc") == true)
                {
                    mToISOCurrencyCode = inJsonValue["tcc"] as string;
                }

                // Exchange rate
                if (inJsonValue.ContainsKey("er") == true)
                {
                    mExchangeRate = Convert.ToDouble(inJsonValue["er"]);
                }
            }
        }

        public string GetFromISOCurrencyCode()
        {
            return mFromISOCurrencyCode;
        }

        public string GetToISOCurrencyCode()
        {
            return mToISOCurrencyCode;
        }

        public double GetExchangeRate()
        {
            return mExchangeRate;
        }
    }
}

/*
 * Holds two sale configurations, read from the appl_spl_sale and deco_spl_sale keys of a decoded
 * JSON dictionary, each as one SCSplOccOfferSaleInfo. InitFromJSON must run first, because until a
 * key has been seen its entry stays null and its getters return fixed defaults. The private
 * getters give each entry's item list, its duration as end time minus start time, its percentage,
 * and whether the current time falls within its window.
 */
using System;
using System.Collections.Generic;
using Neuron;

namespace StarChef
{	
	/// <summary>
	/// One sale entry: item ids, start and end times as stored in the JSON, and the sal_per value.
	/// </summary>
	public class SCSplOccOfferSaleInfo
	{
        public List<int> mSaleItmList;
      	public int mStartTime;
		public int mEndTime;
		public int mSalePerc;

		public SCSplOccOfferSaleInfo()
		{
            mSaleItmList = new List<int>();
		}
	}

    public class SCSplOccOfferSaleInfoConfigManager
    {		
        private SCSplOccOfferSaleInfo mSplOccApplSaleInfo;
		private SCSplOccOfferSaleInfo mSplOccDecoSaleInfo;
        private static SCSplOccOfferSaleInfoConfigManager instance = null;

        /// <summary>
        /// Private, so Instance is the only way to get an object; both entries start null, which
        /// the getters treat as no sale loaded.
        /// </summary>
        private SCSplOccOfferSaleInfoConfigManager()
        {
            mSplOccApplSaleInfo = null;
			mSplOccDecoSaleInfo = null;

        }

        /// <summary>
        /// Created lazily on first access and shared from then on.
        /// </summary>
        public static SCSplOccOfferSaleInfoConfigManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SCSplOccOfferSaleInfoConfigManager();
                }

                return instance;
            }
        }

        ~SCSplOccOfferSaleInfoConfigManager(){ }

        /// <summary>
        /// A key that is present replaces that entry with a new one even if its value is not a
        /// dictionary, in which case the entry keeps an empty list and zero times and percent. An
        /// absent key keeps the entry from any earlier call.
        /// </summary>
        public void InitFromJSON(Dictionary<string, object> inJsonValue)
        {
            if (inJsonValue != null)
            {
                if (inJsonValue.ContainsKey("appl_spl_sale"))
                {
					Dictionary<string, object> applSplSaleItem = inJsonValue["appl_spl_sale"] as Dictionary<string, object>;
					mSplOccApplSaleInfo = new SCSplOccOfferSaleInfo();
                    if (applSplSaleItem != null)
                    {
                        if (applSplSaleItem.ContainsKey("list"))
                        {
                           mSplOccApplSaleInfo.mSaleItmList = new List<int>();
                            // The value under list is required to be an array, since its Count is
                            // read directly.
                            List<object> saleList = applSplSaleItem["list"] as List<object>;
                            for (int listIndex = 0; listIndex < saleList.Count; listIndex++)
                            {
                                mSplOccApplSaleInfo.mSaleItmList.Add(Convert.ToInt32(saleList[listIndex]));
                            }
                        }

                        if (applSplSaleItem.ContainsKey("start_tim"))
                        {
							mSplOccApplSaleInfo.mStartTime = Convert.ToInt32(applSplSaleItem["start_tim"]);
                        }
                        if (applSplSaleItem.ContainsKey("end_tim"))
                        {
							mSplOccApplSaleInfo.mEndTime = Convert.ToInt32(applSplSaleItem["end_tim"]);
                        }

                        if (applSplSaleItem.ContainsKey("sal_per"))
                        {
							mSplOccApplSaleInfo.mSalePerc = Convert.ToInt32(applSplSaleItem["sal_per"]);
                        }
						
                    }

                }


                if (inJsonValue.ContainsKey("deco_spl_sale"))
                {
                    Dictionary<string, object> decoSplSaleItem = inJsonValue["deco_spl_sale"] as Dictionary<string, object>;
					mSplOccDecoSaleInfo = new SCSplOccOfferSaleInfo();
                    if (decoSplSaleItem != null)
                    {
                        if (decoSplSaleItem.ContainsKey("list"))
                        {
                            mSplOccDecoSaleInfo.mSaleItmList = new List<int>();
                            List<object> saleList = decoSplSaleItem["list"] as List<object>;
                            for (int listIndex = 0; listIndex < saleList.Count; listIndex++)
                            {
                                mSplOccDecoSaleInfo.mSaleItmList.Add(Convert.ToInt32(saleList[listIndex]));
                            }
                       }

						if (decoSplSaleItem.ContainsKey("start_tim"))
                        {
							mSplOccDecoSaleInfo.mStartTime = Convert.ToInt32(decoSplSaleItem["start_tim"]);
                        }
						if (decoSplSaleItem.ContainsKey("end_tim"))
                        {
							mSplOccDecoSaleInfo.mEndTime = Convert.ToInt32(decoSplSaleItem["end_tim"]);
                        }

						if (decoSplSaleItem.ContainsKey("sal_per"))
                        {
							mSplOccDecoSaleInfo.mSalePerc = Convert.ToInt32(decoSplSaleItem["sal_per"]);
                        }
                       
                    }
                }
            }
        }			

        // Following API are used in Occasional Offers, to sold out clients
        private List<int> GetApplSplOccList()
        {
			// Returns the stored list itself rather than a copy, or a new empty list when no
			// appliance entry was loaded.
			List<int> applSplOccList = new List<int>();
            if (mSplOccApplSaleInfo != null)
            {
                applSplOccList = mSplOccApplSaleInfo.mSaleItmList;
            }
            return applSplOccList;
        }

        private int GetApplSplOccDura()
        {
            int applSplOccDura = 3600; //3600 sec = 1 hour
            if (mSplOccApplSaleInfo != null)
            {
                // Duration is the raw difference of the stored times: start 1000 and end 4600 give
                // 3600. If the entry exists but lacks both times, the result is 0, not the
                // default.
                applSplOccDura = mSplOccApplSaleInfo.mEndTime - mSplOccApplSaleInfo.mStartTime;
            }
            return applSplOccDura;
        }

        private int GetApplSplOccPerc()
        {
            int applSplOccPerc = 5; // by default sale will be  5% of the original value in store
            if (mSplOccApplSaleInfo != null)
            {
                // The default applies only when no entry exists; an entry without sal_per returns
                // 0.
                applSplOccPerc = mSplOccApplSaleInfo.mSalePerc;
            }
            return applSplOccPerc;
        }

		/// <summary>
		/// Converts both stored times with SCUtilities.GetLocalTime and compares them to
		/// CTimeManager's current time, inclusive at both ends; with no appliance entry it returns
		/// false.
		/// </summary>
		private bool CanShowApplianceOffer()
		{
			bool canWeShow = false;
			if (mSplOccApplSaleInfo != null)
			{
				double currentServerTimestamp = CTimeManager.Instance().GetCurrentTime();
				double StartTime = SCUtilities.GetLocalTime(mSplOccApplSaleInfo.mStartTime);
				double EndTime = SCUtilities.GetLocalTime(mSplOccApplSaleInfo.mEndTime);
				if ((currentServerTimestamp >= StartTime) && (currentServerTimestamp <= EndTime))
				{
					canWeShow = true;
				}
			}
			return canWeShow;
		}


		// Following API are used in Occasional Offers, to sold out clients
        private List<int> GetDecoSplOccList()
        {
			// Counterpart of GetApplSplOccList for the deco_spl_sale entry, likewise returning the
			// stored list itself.
			List<int> decoSplOccList = new List<int>();
            if (mSplOccDecoSaleInfo != null)
            {
                decoSplOccList = mSplOccDecoSaleInfo.mSaleItmList;
            }
            return decoSplOccList;
        }

        private int GetDecoSplOccDura()
        {
            int decoSplOccDura = 3600; //3600 sec = 1 hour
            if (mSplOccDecoSaleInfo != null)
            {
				// Same raw end-minus-start difference as the appliance duration, so missing times
				// give 0 here too.
				decoSplOccDura = mSplOccDecoSaleInfo.mEndTime - mSplOccDecoSaleInfo.mStartTime;
            }
            return decoSplOccDura;
        }

        private int GetDecoSplOccPerc()
        {
            int decoSplOccPerc = 5; // by default sale will be  5% of the original value in store
            if (mSplOccDecoSaleInfo != null)
            {
				decoSplOccPerc = mSplOccDecoSaleInfo.mSalePerc;
            }
            return decoSplOccPerc;
        }

		/// <summary>
		/// Same inclusive window test as CanShowApplianceOffer, applied to the deco_spl_sale entry.
		/// </summary>
		private bool CanShowDecorativeOffer()
		{
			bool canWeShow = false;
			if (mSplOccDecoSaleInfo != null)
			{
				double currentServerTimestamp = CTimeManager.Instance().GetCurrentTime();
				double StartTime = SCUtilities.GetLocalTime(mSplOccDecoSaleInfo.mStartTime);
				double EndTime = SCUtilities.GetLocalTime(mSplOccDecoSaleInfo.mEndTime);
				if ((currentServerTimestamp >= StartTime) && (currentServerTimestamp <= EndTime))
				{
					canWeShow = true;
				}
			}
			return canWeShow;
		}
			
    }

}

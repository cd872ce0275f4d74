/*
 * Tracks one timed workshop upgrade offer: its start time, campaign id, viewed flag and
 * SCUpgradeOffer data. An offer is active while the current time from SCGameTimeManager is earlier
 * than the start time plus the offer's duration. Saving writes state only while the offer is
 * active, and loading restores whichever keys are present. Queries return 0, null or false when no
 * offer is loaded.
 */
using System;
using System.Collections.Generic;

namespace StarChef
{
	public class SCWorkshopOfferManager
	{
		//---------------------------------------------------------------------------------------------
		private double mOfferStartTime;
		private int mSegTarOfferCampainID;
		private bool mIsOfferViewed;
		private SCUpgradeOffer mOffer;

		//---------------------------------------------------------------------------------------------
		static readonly SCWorkshopOfferManager instance = new SCWorkshopOfferManager();

		public static SCWorkshopOfferManager Instance
		{
			get
			{
				return instance;
			}
		}

		//---------------------------------------------------------------------------------------------
		public SCWorkshopOfferManager()
		{
			mOfferStartTime = 0.0;
			mOffer = null;
			mIsOfferViewed = false;
			mSegTarOfferCampainID = 0;
		}

		//---------------------------------------------------------------------------------------------
		public int				GetSegTarOfferCampainID() { return mSegTarOfferCampainID; }
		public void				SetSegTarOfferCampainID( int inOfferCampainID ) { mSegTarOfferCampainID = inOfferCampainID; }
		public bool				IsOfferViewed() { return mIsOfferViewed; }
		public void				SetIsOfferViewed(bool isOfferViewed) { mIsOfferViewed = isOfferViewed; }


		//---------------------------------------------------------------------------------------------
		public virtual void SaveToJsonWriter(Dictionary<string, object> inWriter)
		{
			// Only save offer active data if there is a running offer
			if (IsOfferActive())
			{
				// Dictionary.Add throws on a duplicate key, so the writer must not already hold
				// these keys.
				inWriter.Add("wrkspofr_st_time", mOfferStartTime);
				inWriter.Add("wrksp_offr_cmp_id", mSegTarOfferCampainID);
				inWriter.Add("wrksp_offr_viewed", mIsOfferViewed);

				if (null != mOffer)
				{
					Dictionary<string, object> offerWriter = new Dictionary<string, object>();
					mOffer.SaveToJsonWriter(offerWriter);

					inWriter.Add("wrksp_ofrs", offerWriter);
				}
			}
		}

		//---------------------------------------------------------------------------------------------
		public virtual void LoadFromJson(Dictionary<string, object> inJsonValue)
		{
			// Missing keys keep current values, so a load without an offer section leaves any
			// previous offer in place.
			if (inJsonValue.ContainsKey("wrkspofr_st_time"))
			{
				mOfferStartTime = Convert.ToDouble(inJsonValue["wrkspofr_st_time"]);
			}

			if (inJsonValue.ContainsKey("wrksp_offr_cmp_id"))
			{
				mSegTarOfferCampainID = Convert.ToInt32( inJsonValue["wrksp_offr_cmp_id"] );
			}

			if (inJsonValue.ContainsKey("wrksp_offr_viewed"))
			{
				mIsOfferViewed = Convert.ToBoolean(inJsonValue["wrksp_offr_viewed"]);
			}

			if (inJsonValue.ContainsKey("wrksp_ofrs"))
			{
				// A value that is not a dictionary is ignored and keeps the previous offer.
				Dictionary<string, object> offerReader = inJsonValue["wrksp_ofrs"] as Dictionary<string, object>;

				if (null != offerReader)
				{
					SCUpgradeOffer offer = new SCUpgradeOffer();
					offer.LoadFromJson(offerReader);

					mOffer = offer;
				}
			}
		}

		//---------------------------------------------------------------------------------------------
		public int GetOfferDuration()
		{
			int retOfferDuration = 0;
			if (null != mOffer)
			{
				retOfferDuration = mOffer.GetOfferDuration();
			}

			return retOfferDuration;
		}

		//---------------------------------------------------------------------------------------------
		public double GetOfferStartTime()
		{
			return mOfferStartTime;
		}

		//---------------------------------------------------------------------------------------------
		public void SetOfferStartTime(double inOfferStartTime)
		{
			mOfferStartTime = inOfferStartTime;
		}

		//---------------------------------------------------------------------------------------------
		public SCDiscountInfo GetDiscountInfoForGroupType(string inType)
		{
			// Unlike DoesOfferExistsForType, this returns the discount even after the offer has
			// expired.
			SCDiscountInfo retDiscountInfo = null;
			if (null != mOffer)
			{
				retDiscountInfo = mOffer.GetDiscountInfoForGroupType(inType);
			}

			return retDiscountInfo;
		}

		//---------------------------------------------------------------------------------------------
		public int GetAdditionalOfferSlotsCount()
		{
			int retCount = 0;
			if (null != mOffer)
			{
				retCount = mOffer.GetAdditionalOfferSlotsCount();
			}
			return retCount;
		}

		//---------------------------------------------------------------------------------------------
		public bool DoesOfferExistsForType(string inType)
		{
			bool retFound = false;

			if ((null != mOffer) && IsOfferActive())
			{
				SCDiscountInfo discountInfo = mOffer.GetDiscountInfoForGroupType(inType);

				// An offer counts for a group type only when it is active and its discount passes
				// IsValidDiscount.
				if ((null != discountInfo) && discountInfo.IsValidDiscount())
				{
					retFound = true;
				}
			}

			return retFound;
		}

		//---------------------------------------------------------------------------------------------
		public bool IsOfferActive()
		{
			bool retIsActive = false;
			if (null != mOffer)
			{
				double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
				double timeDiff = currentTime - mOfferStartTime;
				// The Int32 cast truncates toward zero. With start 1000, current time 1300 and
				// duration 600, remaining is 300 and the offer is active. A remaining 0.5 becomes
				// 0, so the offer counts as ended.
				double offerTimeRemainig = (Int32)(mOffer.GetOfferDuration() - timeDiff);
				if (offerTimeRemainig > 0)
				{
					retIsActive = true;
				}
			}

			return retIsActive;
		}

		//---------------------------------------------------------------------------------------------
		public bool IsFreeSlotOfferActive()
		{
			bool retIsActive = false;
			// Requires the offer to be active and to grant at least one extra slot.
			if ((null != mOffer) && (IsOfferActive()) && (mOffer.GetAdditionalOfferSlotsCount() > 0))
			{
				retIsActive = true;
			}

			return retIsActive;
		}
	};
}

using System;
using System.Collections.Generic;

namespace StarChef
{
	/// <summary>
	/// Some of the popup offer can be defined and managed here as a student popup.
	/// e.g. Freemium Offer, segment Targeted Offers
	/// </summary>
	public class SCAcademyOfferManager
	{
		private static readonly SCAcademyOfferManager instance = new SCAcademyOfferManager();

		private double mOfferStartTime;
		private int mSegTarOfferCampainID;
		private bool mIsOfferViewed;
		private SCUpgradeOffer mOffer;


		public SCAcademyOfferManager()
		{
			mOfferStartTime = 0;
			mOffer = null;
			mIsOfferViewed = false;
			mSegTarOfferCampainID = 0;
		}

		
		public static SCAcademyOfferManager Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// Gets the campaign ID of the segment targeted offer.
		/// </summary>
		/// <returns>The seg tar offer campain I.</returns>
		public int GetSegTarOfferCampainID()
		{
			return mSegTarOfferCampainID;
		}

		/// <summary>
		/// Sets the campaign ID of the segment targeted offer.
		/// </summary>
		/// <param name="inOfferCampainID">In offer campain I.</param>
		public void SetSegTarOfferCampainID(int inOfferCampainID)
		{
			mSegTarOfferCampainID = inOfferCampainID;
		}

		/// <summary>
		/// Determines whether this instance is offer viewed.
		/// </summary>
		/// <returns><c>true</c> if this instance is offer viewed; otherwise, <c>false</c>.</returns>
		public bool IsOfferViewed()
		{
			return mIsOfferViewed;
		}

		/// <summary>
		/// Sets if the offer is viewed.
		/// </summary>
		/// <param name="isOfferViewed">If set to <c>true</c> is offer viewed.</param>
		public void SetIsOfferViewed(bool isOfferViewed)
		{
			mIsOfferViewed = isOfferViewed;
		}
		
		/// <summary>
		/// Saves to json writer.
		/// </summary>
		/// <param name="inWriter">In writer.</param>
		public virtual void SaveToJsonWriter(Dictionary<string, object> inWriter)
		{	
			// Nothing is written once the offer has expired or was never loaded, so a later load
			// keeps whatever defaults the manager had and an expired offer disappears from saves.
			if(IsOfferActive())
			{
				// Dictionary.Add throws if a key is already present, so the writer passed in must
				// not already hold these keys.
				inWriter.Add("acdmofr_st_time", mOfferStartTime);
				inWriter.Add("acdm_offr_cmp_id", mSegTarOfferCampainID);
				inWriter.Add("acdm_offr_viewed", mIsOfferViewed);

				if(mOffer != null)
				{
					Dictionary<string, object> offerWriter = new Dictionary<string, object>();
					mOffer.SaveToJsonWriter(offerWriter);
					inWriter.Add("acdmy_ofrs", offerWriter);
				}
			}
		}
		
		/// <summary>
		/// Loads from json.
		/// </summary>
		/// <param name="inJsonValue">In json value.</param>
		public virtual void LoadFromJson(Dictionary<string, object> inJsonValue)
		{
			//If the offer exists, this will be valid
			if (inJsonValue.ContainsKey("acdmofr_st_time"))
			{
				mOfferStartTime = Convert.ToDouble(inJsonValue["acdmofr_st_time"]);
			}

			if(inJsonValue.ContainsKey("acdm_offr_cmp_id"))
			{
				mSegTarOfferCampainID = Convert.ToInt32(inJsonValue["acdm_offr_cmp_id"]);
			}

			if(inJsonValue.ContainsKey("acdm_offr_viewed"))
			{
				mIsOfferViewed = Convert.ToBoolean(inJsonValue["acdm_offr_viewed"]);
			}

			//If the offer exists, this will be valid
			if (inJsonValue.ContainsKey("acdmy_ofrs"))
			{
				// A value that is not a dictionary is skipped and leaves the previous offer in
				// place rather than clearing it.
				Dictionary<string, object> offerDict = inJsonValue["acdmy_ofrs"] as Dictionary<string, object>;
				if (offerDict != null)
				{				
					SCUpgradeOffer newOffer = new SCUpgradeOffer();
					newOffer.LoadFromJson(offerDict);
					mOffer = newOffer;
				}
			}
		}


		/// <summary>
		/// Gets the offer duration.
		/// </summary>
		/// <returns>The offer duration.</returns>
		public int GetOfferDuration()
		{
			int inOfferDuration = 0;
			if(mOffer != null)
			{
				inOfferDuration = mOffer.GetOfferDuration();
			}
			return inOfferDuration;
		}

		/// <summary>
		/// Gets the offer start time.
		/// </summary>
		/// <returns>The offer start time.</returns>
		public double GetOfferStartTime()
		{
			return mOfferStartTime;
		}

		/// <summary>
		/// Sets the offer start time.
		/// </summary>
		/// <param name="inOfferStartTime">In offer start time.</param>
		public void SetOfferStartTime(double inOfferStartTime)
		{
			mOfferStartTime = inOfferStartTime;
		}

		/// <summary>
		/// Gets the discount info for group type.
		/// </summary>
		/// <returns>The discount info for group type.</returns>
		/// <param name="inType">In type.</param>
		public SCDiscountInfo GetDiscountInfoForGroupType(string inType)
		{
			SCDiscountInfo offerDiscountInfo = null;
			if(mOffer != null)
			{
				offerDiscountInfo = mOffer.GetDiscountInfoForGroupType(inType);
			}
			return offerDiscountInfo;
		}

		/// <summary>
		/// Gets the additional offer slots count.
		/// </summary>
		/// <returns>The additional offer slots count.</returns>
		public int GetAdditionalOfferSlotsCount()
		{
			int inOffersCount = 0;
			if(mOffer != null)
			{
				inOffersCount = mOffer.GetAdditionalOfferSlotsCount();
			}
			return inOffersCount;
		}

		/// <summary>
		/// Dos the offer exists for type.
		/// </summary>
		/// <returns><c>true</c>, if offer exists for type was done, <c>false</c> otherwise.</returns>
		/// <param name="inType">In type.</param>
		public bool DoesOfferExistsForType(string inType)
		{
			bool isOfferAvailable = false;
			if(mOffer != null)
			{
				if(IsOfferActive())
				{
					SCDiscountInfo discInfo = mOffer.GetDiscountInfoForGroupType(inType);
					if(discInfo != null && discInfo.IsValidDiscount())
					{
						isOfferAvailable = true;
					}
				}
			}

			return isOfferAvailable;
		}

		/// <summary>
		/// Determines whether this instance is offer active.
		/// </summary>
		/// <returns><c>true</c> if this instance is offer active; otherwise, <c>false</c>.</returns>
		public bool IsOfferActive()
		{
			bool isOfferActive = false;

			if(mOffer != null)
			{
				//Get time left for offer
				double currTime 		= SCGameTimeManager.Instance().GetCurrentTime();
				// Start time and current time must share the same clock and units as the offer
				// duration; for example start 1000, now 1030 and duration 60 leave 30 remaining.
				double timeElapsed 		= currTime - mOfferStartTime;
				int offerDuration 		= mOffer.GetOfferDuration() ;
				// The cast drops the fraction, so 0.9 seconds left becomes 0 and the offer already
				// counts as inactive.
				double offerRemainTime 	= (int)(offerDuration - timeElapsed);

				if(offerRemainTime > 0)
				{
					isOfferActive = true;
				}
			}
			return isOfferActive;
		}

		/// <summary>
		/// Determines whether this instance is FreeSlot active.
		/// </summary>
		/// <returns><c>true</c> if this instance is FreeSlot active; otherwise, <c>false</c>.</returns>
		public bool IsFreeSlotOfferActive()
		{
			bool isOfferActive = false;

			// Active only while the offer is running and it grants at least one extra slot.
			if( mOffer != null && IsOfferActive() && mOffer.GetAdditionalOfferSlotsCount() > 0)
			{
				isOfferActive = true;
			}
			return isOfferActive;

		}

	}
}

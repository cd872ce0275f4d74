/*
 * Collects on-device play statistics and sends summaries to a server. Play time is split into
 * per-UTC-hour slots for each calendar day. SessionStarted runs on init and on resume, and
 * SessionEnded runs on pause. The latest kMaxTrackableSessionDays days are kept and
 * binary-serialized under Application.persistentDataPath. Counters for activities, currency sinks
 * and sources and purchase hours live in one dictionary, which also stores the current sample
 * window's start and end dates. On pause, GetMLdetails reduces the stored days to the most and
 * least active hour and weekday, at most once per UTC day; the counter dictionary is posted and
 * reset when a tracking call finds its window has expired, and server replies are only logged.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using UnityEngine;
using StarChef;

namespace SegTar
{
	/// <summary>
	/// Overrides the base class's InitManager setup hook; every other member relies on the
	/// collections that hook creates.
	/// </summary>
	public class GameLearningDataManager : STEAutoSingletonManager<GameLearningDataManager>
	{
		DateTime mEpochTime;
		DateTime mSessionStartDate;
		DateTime mSessionStartDateTime;
		int      mSessionStartHour;
		
		/// <summary>
		/// Holds int counters keyed by activity name, nested dictionaries under kCurrencyActivity
		/// and kIAPHrs, and DateTime values under the two sample-date keys; it is serialized as a
		/// whole.
		/// </summary>
		Dictionary<string, object> mGameLearningAcivityDict;
		/// <summary>
		/// Sorted ascending by date after load and before trimming, so index 0 is the oldest day.
		/// </summary>
		List<SessionDayData>       mSessionDays;
		
		/// <summary>
		/// Reused for every outgoing message and cleared before each fill; PostEvent also writes
		/// the token into it.
		/// </summary>
		Dictionary<string, object> mTempMessageDict;
		bool mIsSamDay = false;
		
		public GameLearningDataManager()
		{
		}
		
		public override void InitManager ()
		{
			// Keeps this object, and so the open session's start time, alive across scene loads.
			DontDestroyOnLoad(gameObject);
			
			mTempMessageDict = new Dictionary<string, object>();
			
			mSessionStartDateTime = DateTime.UtcNow;
			// Loading must come before SessionStarted, because SessionStarted does nothing while
			// mSessionDays is still null.
			LoadSessionInfoData();
			LoadGameLearningActivityInfo();
			
			SessionStarted();
		}
		
		
		//
		// On Game Pause or Resume
		//
		void OnApplicationPause(bool isPaused)
		{
			if(isPaused)
			{
				// The session is folded into the day data first, so that both the ML summary and
				// the saved file include it.
				SessionEnded();
				PostMLDetails();
				SaveSessionInfoData();
				SaveGameActivityInfoData();
			}
			else
			{
				SessionStarted();
			}
		}
		
		//
		// On Quit 
		//
		void OnApplicationQuit ()
		{
			// Only persists the data; it does not call SessionEnded, so time since the last
			// SessionStarted is not added here.
			SaveSessionInfoData();
			SaveGameActivityInfoData();	
		}
		
		#region Data Store
		void LoadSessionInfoData()
		{
			// A missing file, or any exception while reading or casting, ends with an empty list
			// instead.
			if (File.Exists(Application.persistentDataPath + "/" + STMLConstants.kSessionInfoDetails)) 
			{
				// Loading the session days back from the file.
				try
				{
					using (Stream stream = File.Open(Application.persistentDataPath + "/" + STMLConstants.kSessionInfoDetails, FileMode.Open))
					{
						if(stream != null)
						{
							BinaryFormatter bformatter = new BinaryFormatter();	
							List<SessionDayData> sessionInfoDetailsLoaded = (List<SessionDayData>)bformatter.Deserialize(stream);
							mSessionDays = sessionInfoDetailsLoaded;
							// Ascending order lets DiscardAdditionalDays drop the oldest days with
							// RemoveAt(0).
							SortSessionDays();
						}
					}
				}
				catch(Exception)
				{
					mSessionDays = null;
				}
			}
			
			if(mSessionDays == null)
			{
				mSessionDays = new List<SessionDayData>();
			}
		}

		void LoadGameLearningActivityInfo()
		{
			if (File.Exists(Application.persistentDataPath + "/" + STMLConstants.kGameActivityInfoDetails)) 
			{
				// Loading the dictionary back from the file.
				try
				{
					using (Stream stream = File.Open(Application.persistentDataPath + "/" + STMLConstants.kGameActivityInfoDetails, FileMode.Open))
					{
						if(stream != null)
						{
							BinaryFormatter bformatter = new BinaryFormatter();	
							Dictionary<string, object> gameActivityInfoDetailsLoaded = (Dictionary<string, object>)bformatter.Deserialize(stream);
							mGameLearningAcivityDict = gameActivityInfoDetailsLoaded;
						}
					}
				}
				catch(Exception)
				{
					mGameLearningAcivityDict = null;
				}
			}
			
			if(mGameLearningAcivityDict == null)
			{
				mGameLearningAcivityDict = new Dictionary<string, object>();
			}
		}

		void SaveSessionInfoData()
		{
			// Writes nothing when the list is empty, leaving any earlier file as it is.
			if( (mSessionDays != null) && (mSessionDays.Count > 0))
			{
				BinaryFormatter bformatter = new BinaryFormatter();
				// FileMode.Create truncates an existing file, so each save replaces the whole
				// previous contents.
				FileStream fileForSessionInfo = new FileStream(Application.persistentDataPath + "/" + STMLConstants.kSessionInfoDetails, FileMode.Create);
				bformatter.Serialize(fileForSessionInfo, mSessionDays);
				fileForSessionInfo.Close();
			}
		}

		void SaveGameActivityInfoData()
		{
			if( (mGameLearningAcivityDict != null))
			{
				BinaryFormatter bformatter = new BinaryFormatter();
				FileStream fileForSessionInfo = new FileStream(Application.persistentDataPath + "/" + STMLConstants.kGameActivityInfoDetails, FileMode.Create);
				bformatter.Serialize(fileForSessionInfo, mGameLearningAcivityDict);
				fileForSessionInfo.Close();
			}
		}		
		#endregion
		
		#region Utility Methods
		void SortSessionDays()
		{
			// Orders by date ascending; entries on the same date keep no guaranteed relative
			// order.
			mSessionDays.Sort(delegate (SessionDayData session1, SessionDayData session2)
				              {
									return DateTime.Compare(session1.mDate, session2.mDate);
				              } 
			);
		}
		
		void DiscardAdditionalDays()
		{
			// For example, 17 stored days with a limit of 15 sorts the list and removes the two
			// oldest.
			if(mSessionDays.Count > STMLConstants.kMaxTrackableSessionDays)
			{
				SortSessionDays();
				
				while(mSessionDays.Count > STMLConstants.kMaxTrackableSessionDays)
				{
					mSessionDays.RemoveAt(0);
				}
			}
		}
		#endregion
		
		#region Server Communications
		void PostEvent(eSTEMessageType messageType, Dictionary<string, object> messageDataDictionary)
		{
			// The token is written into the caller's dictionary, so a reused dictionary keeps it
			// until it is cleared.
			if(!messageDataDictionary.ContainsKey("token"))
			{
				messageDataDictionary["token"] = STEAutoSingletonManager<SegTarEventsManager>.Instance.GetDeviceToken();
			}
			
			// The callback sends any reply data on to HandleResponseData, which only logs the
			// outcome.
			STEAutoSingletonManager<STEServerInterface>.Instance.PostReqest( messageType, messageDataDictionary, delegate(STEServerResponse response) 
				{ 
					if(response.m_data != null)
					{
						HandleResponseData(response.m_data as Dictionary<string, object>);
					}
				}
			, false, false
			);
		}
		
		void HandleResponseData(Dictionary<string, object> responseDict)
		{
			if(responseDict != null)
			{
				Dictionary<string, object> responseMessageDataDict = responseDict["message_data"] as Dictionary<string, object>;
				// message_type is compared with the eRespo_ enum values below, to tell which
				// request this reply belongs to.
				int messageType    = Convert.ToInt32(responseDict["message_type"]);
				
				if(responseMessageDataDict != null)
				{
					if(responseMessageDataDict.ContainsKey("status"))
					{
						int status = Convert.ToInt32(responseMessageDataDict["status"]);
						// Status 301 is logged as success and 302 as failure; any other status, or
						// a missing status, is ignored.
						if(status == 301)
						{
							if(messageType == (int)eSTEMessageType.eRespo_MLDetails)
							{
								Debug.Log("PostMLDetails : SUCCESS");
							}
							else if(messageType == (int)eSTEMessageType.eRespo_GameActivityDetails)
							{
								Debug.Log("GameActivity : SUCCESS");
							}
						}
						else if(status == 302)
						{
							if(messageType == (int)eSTEMessageType.eRespo_MLDetails)
							{
								Debug.Log("PostMLDetails : FAILED");
							}
							else if(messageType == (int)eSTEMessageType.eRespo_GameActivityDetails)
							{
								Debug.Log("GameActivity : FAILED");
							}
						}
					}
				}
			}
		}
		
		void PostMLDetails()
		{
			// Nothing is sent until the events manager reports it is initialized, and nothing is
			// sent when GetMLdetails returns null.
			if(STEAutoSingletonManager<SegTarEventsManager>.Instance.IsInitialized())
			{
				Dictionary<string, object> outMLDetails = GetMLdetails();
				if(outMLDetails != null)
				{
					mTempMessageDict.Clear();
					mTempMessageDict[STMLEventKeys.kEVENTKEY_MLDETAILS] = outMLDetails;
					
					PostEvent(eSTEMessageType.eReq_MLDetails, mTempMessageDict);
				}
			}
		}

		void PostGameActivityDetails()
		{
			// When reached from UpdateSampleDates, the dictionary always holds at least the two
			// sample-date keys, so this check passes.
			if( (mGameLearningAcivityDict != null) && (mGameLearningAcivityDict.Count > 0) )
			{
				Dictionary<string, object> msgToSend = new Dictionary<string, object>();

				// Activity counters are stored under the enum member's name, which is the key
				// TrackGameActivity writes.
				string coreLoopKey = eGameActivityType.eCoreLoop.ToString();
				if(mGameLearningAcivityDict.ContainsKey(coreLoopKey))
				{
					int coreLoopCount = Convert.ToInt32(mGameLearningAcivityDict[coreLoopKey]);
					msgToSend[STMLDetailKeys.kMLDKEY_CORELOOP_FACTOR] = coreLoopCount;
				}

				string tradingKey = eGameActivityType.eTrading.ToString();
				if(mGameLearningAcivityDict.ContainsKey(tradingKey))
				{
					int tradingCount = Convert.ToInt32(mGameLearningAcivityDict[tradingKey]);
					msgToSend[STMLDetailKeys.kMLDKEY_TRADING_FACTOR] = tradingCount;
				}

				string socialKey = eGameActivityType.eSocial.ToString();
				if(mGameLearningAcivityDict.ContainsKey(socialKey))
				{
					int socialCount = Convert.ToInt32(mGameLearningAcivityDict[socialKey]);
					msgToSend[STMLDetailKeys.kMLDKEY_SOCIAL_FACTOR] = socialCount;
				}

				string payerKey = eGameActivityType.ePayer.ToString();
				if(mGameLearningAcivityDict.ContainsKey(payerKey))
				{
					int payerCount = Convert.ToInt32(mGameLearningAcivityDict[payerKey]);
					msgToSend[STMLDetailKeys.kMLDKEY_PAYER_FACTOR] = payerCount;
				}

				string adKey = eGameActivityType.eAdView.ToString();
				if(mGameLearningAcivityDict.ContainsKey(adKey))
				{
					int adCount = Convert.ToInt32(mGameLearningAcivityDict[adKey]);
					msgToSend[STMLDetailKeys.kMLDKEY_AD_FACTOR] = adCount;
				}
								
				if(mGameLearningAcivityDict.ContainsKey(STMLDataKeys.kIAPHrs))
				{
					// Sent only when some hour has a positive purchase count, because GetBestIAPHr
					// returns -1 otherwise.
					int bestIAPHr = GetBestIAPHr();
					if(bestIAPHr >= 0)
					{
						msgToSend[STMLDetailKeys.kMLDKEY_IAP_BEST_HOUR] = bestIAPHr;
					}
				}

				if(mGameLearningAcivityDict.ContainsKey(STMLDataKeys.kCurrencyActivity))
				{
					Dictionary<string, object> currActivity = mGameLearningAcivityDict[STMLDataKeys.kCurrencyActivity] as Dictionary<string, object>;
					foreach(string currType in currActivity.Keys)
					{
						CurrencyActivityData currData = currActivity[currType] as CurrencyActivityData;
						if(currData != null)
						{
							int currTypeValue = currData.mCurrencyNumericValue;
							if(currTypeValue != -1)
							{
								float value = 0;
								// The ratio is sources over sinks, so 6 sources and 4 sinks give
								// 1.5; with no sinks the raw source count is sent, so 5 sources
								// give 5.
								if(currData.mSinkCount > 0)
								{
									value = (float)currData.mSourceCount / (float)currData.mSinkCount;
								}
								else
								{
									value = (float)currData.mSourceCount;
								}
								
								// A currency whose numeric value is 2 produces the key
								// "currency_2".
								msgToSend["currency_" + currTypeValue] = value;
							}
						}
					}
				}
				
				mTempMessageDict.Clear();
				// Sent under the same "details" key that the ML summary uses.
				mTempMessageDict[STMLEventKeys.kEVENTKEY_MLDETAILS] = msgToSend;
				PostEvent(eSTEMessageType.eReq_GameActivityDetails, mTempMessageDict);
			}
		}

		void TrackActivity(string inActivity)
		{
			if(mGameLearningAcivityDict != null)
			{
				// Checking the window first means an expired window is posted and cleared before
				// this increment, so the new count starts the next window.
				UpdateSampleDates();

				int currCount = 0;
				if( mGameLearningAcivityDict.ContainsKey(inActivity) )
				{
					// Convert.ToInt32 accepts the boxed value whether it was just stored or came
					// back from deserialization.
					currCount = Convert.ToInt32(mGameLearningAcivityDict[inActivity]);
				}

				currCount++;
				mGameLearningAcivityDict[inActivity] = currCount;
			}
		}

		void ClearLearningData()
		{
			if(mGameLearningAcivityDict != null)
			{
				mGameLearningAcivityDict.Clear();
			}
		}


		/// <summary>
		/// Keeps a rolling sample window of kGameActivityLearningSampleDays UTC days inside the
		/// counter dictionary, creating it on first use and posting and restarting it once today
		/// passes its end date.
		/// </summary>
		void UpdateSampleDates()
		{
			if(mGameLearningAcivityDict != null)
			{
				DateTime currDate = DateTime.UtcNow.Date;
				if( mGameLearningAcivityDict.ContainsKey(STMLDataKeys.kGLISampleStartDate) )
				{
					// Both date keys are always written together, so the end key is present
					// whenever the start key is.
					DateTime startDate = (DateTime)mGameLearningAcivityDict[STMLDataKeys.kGLISampleStartDate];
					DateTime endDate = (DateTime)mGameLearningAcivityDict[STMLDataKeys.kGLISampleEndDate];

					// Without an initialized events manager an expired window is not rolled, and
					// counts keep going into it until a later call rolls it.
					if( STEAutoSingletonManager<SegTarEventsManager>.Instance.IsInitialized() )
					{
						if(currDate > endDate)
						{
							//Post the current sample data
							//and reset
							PostGameActivityDetails();

							TimeSpan difference = currDate.Subtract(endDate);
							// With a 15-day window, an end date 20 days ago gives 20 % 15 = 5, so
							// the new window starts 5 days ago and ends 10 days from today,
							// aligned to the old window's cycle.
							int dayDifference = (int)difference.TotalDays % STMLConstants.kGameActivityLearningSampleDays;

							// Clears every entry, including IAP hours, currency data and the
							// dates, which are written again just below.
							ClearLearningData();

							startDate = currDate.AddDays(-dayDifference);
							mGameLearningAcivityDict[STMLDataKeys.kGLISampleStartDate] = startDate;
							mGameLearningAcivityDict[STMLDataKeys.kGLISampleEndDate] = startDate.AddDays(STMLConstants.kGameActivityLearningSampleDays);
						}
					}
				}
				else
				{
					// First use, or a dictionary loaded without dates: the counters are dropped
					// and a window starting today is opened.
					ClearLearningData();

					DateTime startDate = currDate; 
					DateTime endDate = startDate.AddDays(STMLConstants.kGameActivityLearningSampleDays);

					mGameLearningAcivityDict[STMLDataKeys.kGLISampleStartDate] = startDate;
					mGameLearningAcivityDict[STMLDataKeys.kGLISampleEndDate]   = endDate;

				}
			}
		}

		/// <summary>
		/// Returns the UTC hour with the highest purchase count, or -1 when no hour has a positive
		/// count.
		/// </summary>
		int GetBestIAPHr()
		{
			int bestHour = -1;
			
			if(mGameLearningAcivityDict != null)
			{
				if(mGameLearningAcivityDict != null)
				{
					if(mGameLearningAcivityDict.ContainsKey(STMLDataKeys.kIAPHrs))
					{
						Dictionary<string, object> iapHrs = mGameLearningAcivityDict[STMLDataKeys.kIAPHrs] as Dictionary<string, object>;
						// Starting from 0 means only positive counts can win; a strict comparison
						// keeps the first hour enumerated on a tie.
						int bestIAP = 0;
						foreach(string sIapHr in iapHrs.Keys)
						{
							int iapHr = Convert.ToInt32(sIapHr);
							int iapCount = Convert.ToInt32(iapHrs[sIapHr]);
							if(iapCount > bestIAP){
								bestIAP = iapCount;
								bestHour = iapHr;
							}
						}
					}
				}
			}
			
			return bestHour;
		}
		#endregion
		
		#region Tracking
		/// <summary>
		/// Records the UTC start instant, date and hour, and makes sure a day entry exists for the
		/// start date so that SessionEnded can find it.
		/// </summary>
		public void SessionStarted()
		{
			if(mSessionDays != null)
			{
				mSessionStartDateTime = DateTime.UtcNow;
				mSessionStartDate     = mSessionStartDateTime.Date;
				mSessionStartHour     = mSessionStartDateTime.Hour;

				SessionDayData  dayToUpdate = mSessionDays.Find(delegate(SessionDayData session) 
				                                               {
				                                               	// Entries are matched by UTC date alone, so every
				                                               	// session started on one day shares the same entry.
				                                               	return session.mDate == mSessionStartDate;
				                                               }
				                                               );

				if ( dayToUpdate == null ) 
				{
					dayToUpdate = new SessionDayData();
					dayToUpdate.mDate = mSessionStartDate;
					
					mSessionDays.Add(dayToUpdate);
				}
			}
		}

		/// <summary>
		/// Spreads the time since mSessionStartDateTime over hour slots: the start and end hours
		/// get partial seconds, the hours between are set to a full hour, and each slot touched
		/// gets one more session count.
		/// </summary>
		public void SessionEnded()
		{
			if(mSessionDays != null)
			{
				DateTime   sessionEndDateTime = DateTime.UtcNow;
				TimeSpan   sessionDuration    = sessionEndDateTime - mSessionStartDateTime;

				// The whole duration is used only when the session starts and ends within the same
				// hour.
				long   sessionLength = (long)sessionDuration.TotalSeconds;
				
				DateTime currDate = sessionEndDateTime.Date;
				int      currHour = sessionEndDateTime.Hour;
				
				// The entry is looked up by start date; if it is gone, for example after the list
				// was cleared, nothing is recorded but trimming still runs.
				SessionDayData  dayToUpdate = mSessionDays.Find(delegate(SessionDayData session) 
				                                               {
				                                               		return session.mDate == mSessionStartDate;
				                                               }
				                                               );
				if(dayToUpdate != null)
				{
					if(currDate != mSessionStartDate)
					{
						//Transition to next date
						if(currDate > mSessionStartDate)
						{
							// Seconds left in the start hour: a start at minute 20, second 0 gives
							// (59 - 20) * 60 + 60 = 2400.
							long remainingStartHour = ((59 - mSessionStartDateTime.Minute) * 60) + (60 - mSessionStartDateTime.Second);
							dayToUpdate.mHrSlotSessionLengths[mSessionStartHour] += remainingStartHour;
							dayToUpdate.mHrSlotSessionCount[mSessionStartHour]   += 1;
							
							for(int hrSlot = mSessionStartHour + 1; hrSlot < STMLConstants.kMaxHourSlotsPerDay; hrSlot++ )
							{
								// Full hours replace the slot's stored length with 3600 rather
								// than adding to it.
								dayToUpdate.mHrSlotSessionLengths[hrSlot] = STMLConstants.kTotalSecondsPerHour;
								dayToUpdate.mHrSlotSessionCount[hrSlot]   += 1;
							}
							
							SessionDayData newdayToUpdate = new SessionDayData();
							// The end date gets its own entry: the hours before the end hour count
							// as full, and the end hour gets only its elapsed seconds.
							newdayToUpdate.mDate = currDate;
							mSessionDays.Add(newdayToUpdate);

							// An end at 01:15:30 puts 15 * 60 + 30 = 930 seconds into slot 1, and
							// slot 0 is set to a full hour.
							long remainingInEndHour = (sessionEndDateTime.Minute * 60) + (sessionEndDateTime.Second);
							newdayToUpdate.mHrSlotSessionLengths[currHour] += remainingInEndHour;
							newdayToUpdate.mHrSlotSessionCount[currHour]   += 1;
							
							for(int hrSlot = 0; hrSlot < currHour; hrSlot++ )
							{
								newdayToUpdate.mHrSlotSessionLengths[hrSlot] = STMLConstants.kTotalSecondsPerHour;
								newdayToUpdate.mHrSlotSessionCount[hrSlot]   += 1;
							}
						}
						else
						{
							//Something is wrong!! can not set a new date for a session in a past date time.
							//Clear all and restart
							mSessionDays.Clear();
						}
					}
					else if(currHour == mSessionStartHour)
					{
						dayToUpdate.mHrSlotSessionLengths[currHour] += sessionLength;
						dayToUpdate.mHrSlotSessionCount[currHour]   += 1;
					}
					else
					{
						//Update the first hour
						long remainingStartHour = ((59 - mSessionStartDateTime.Minute) * 60) + (60 - mSessionStartDateTime.Second);
						dayToUpdate.mHrSlotSessionLengths[mSessionStartHour] += remainingStartHour;
						dayToUpdate.mHrSlotSessionCount[mSessionStartHour]   += 1;
						
						long remainingInEndHour = (sessionEndDateTime.Minute * 60) + (sessionEndDateTime.Second);
						dayToUpdate.mHrSlotSessionLengths[currHour] += remainingInEndHour;
						dayToUpdate.mHrSlotSessionCount[currHour]   += 1;
						
						//Over day's span
						int spanDiffInHours = currHour - mSessionStartHour;
						// Adjacent hours, such as 10 to 11, have no whole hours between them.
						if(spanDiffInHours > 1)
						{
							for(int hrSlot = mSessionStartHour + 1; hrSlot < currHour; hrSlot++ )
							{
								dayToUpdate.mHrSlotSessionLengths[hrSlot] = STMLConstants.kTotalSecondsPerHour;
								dayToUpdate.mHrSlotSessionCount[hrSlot]   += 1;
							}
						}
					}
				}
				
				// Trimming runs after every session end, so the list never holds more than
				// kMaxTrackableSessionDays days once a session has ended.
				DiscardAdditionalDays();
			}
		}
		#endregion
		
		#region ML Details And Output
		/// <summary>
		/// Sums session seconds per weekday, and averages each hour slot over the days on which
		/// that slot was used. It returns the extreme hours and weekdays with a device flag, or
		/// null when there is too little data or today has already been processed.
		/// </summary>
		public Dictionary<string, object> GetMLdetails()
		{
			// Needs a full history, at least kMaxTrackableSessionDays days, before producing
			// anything.
			if((mSessionDays != null) && (mSessionDays.Count >= STMLConstants.kMaxTrackableSessionDays))
			{
				DateTime currDateTime = DateTime.UtcNow;

				DateTime currDate = currDateTime.Date;
				string lastProcessedDateStr = PlayerPrefs.GetString("lastprocessedDate");
				if( !string.IsNullOrEmpty(lastProcessedDateStr))
				{
					DateTime lastProcessedDate = DateTime.Parse(lastProcessedDateStr).Date;
					if(lastProcessedDate == currDate)
					{
						return null;
					}
				}

				// The date is stored before the summary is built, so every later call on the same
				// UTC day returns null.
				PlayerPrefs.SetString("lastprocessedDate", currDate.ToString());

				SortSessionDays();
				DiscardAdditionalDays();

				long[] dowDurations       = new long[STMLConstants.kTotalDaysInWeek];
				long[] hourSlotDurations  = new long[STMLConstants.kMaxHourSlotsPerDay];
				int[]  hourSlotCountNonZero  = new int[STMLConstants.kMaxHourSlotsPerDay];

				for(int inSessionDayIndex = 0; inSessionDayIndex < mSessionDays.Count; inSessionDayIndex++)
				{
					SessionDayData day = mSessionDays[inSessionDayIndex];
					
					// DayOfWeek runs from Sunday = 0 to Saturday = 6, which matches the 7-element
					// weekday array.
					int dayOfWeek = (int)day.mDate.DayOfWeek;
					
					long daySessionDuration = 0;
					
					for(int timeSlot = 0; timeSlot < STMLConstants.kMaxHourSlotsPerDay; timeSlot++)
					{
						long hourSlotActual = day.mHrSlotSessionLengths[timeSlot];
						
						hourSlotDurations[timeSlot] += hourSlotActual;
						
						if(hourSlotActual > 0)
						{
							// Only days with time in a slot count towards that slot's average.
							hourSlotCountNonZero[timeSlot]++;
						}

						daySessionDuration += hourSlotActual;
					}
					
					dowDurations[dayOfWeek] += daySessionDuration;
				}
				
				int mostActiveDOWIndex  = -1;
				int leastActiveDOWIndex = -1;
				
				long maxDurDOW  = Int64.MinValue;
				long minDurDOW  = Int64.MaxValue;
				
				for(int dowIndex = 0; dowIndex < STMLConstants.kTotalDaysInWeek; dowIndex++)
				{
					// Weekdays with no time are skipped; strict comparisons keep the lower index
					// on a tie, and -1 stays when no weekday has time.
					if(dowDurations[dowIndex] > 0)
					{
						if( minDurDOW > dowDurations[dowIndex] )
						{
							minDurDOW = dowDurations[dowIndex];
							leastActiveDOWIndex = dowIndex;
						}
						
						if( maxDurDOW < dowDurations[dowIndex] )
						{
							maxDurDOW = dowDurations[dowIndex];
							mostActiveDOWIndex = dowIndex;
						}
					}
				}
				
				int mostActiveHrIndex  = -1;
				int leastActiveHrIndex = -1;
				
				long maxDurHr  = Int64.MinValue;
				long minDurHr  = Int64.MaxValue;
				
				for(int inHourIndex = 0; inHourIndex < hourSlotDurations.Length; inHourIndex++)
				{
					if(hourSlotCountNonZero[inHourIndex] > 0)
					{
						//Find the average
						long averageHrDur = hourSlotDurations[inHourIndex] / hourSlotCountNonZero[inHourIndex];
						
						if( minDurHr > averageHrDur )
						{
							minDurHr = averageHrDur;
							leastActiveHrIndex = inHourIndex;
						}
						
						if( maxDurHr < averageHrDur )
						{
							maxDurHr = averageHrDur;
							mostActiveHrIndex = inHourIndex;
						}
					}
				}
				
				Dictionary<string, object> outDict = new Dictionary<string, object>
				{
					{STMLDetailKeys.kMLDKEY_LEAST_ACTIVE_HOUR	, leastActiveHrIndex},
					{STMLDetailKeys.kMLDKEY_MOST_ACTIVE_HOUR  	, mostActiveHrIndex},
					{STMLDetailKeys.kMLDKEY_LEAST_ACTIVE_DOW  	, leastActiveDOWIndex},
					{STMLDetailKeys.kMLDKEY_MOST_ACTIVE_DOW  	,mostActiveDOWIndex},
					{STMLDetailKeys.kMLDKEY_IS_JAIL_BROKEN  	, (StarChef.SCUtilities.IsBrokenPlateOrGlass()?1:0)},
				};
				
				return outDict;
			}
			
			return null;
		}
		#endregion
		
		#region Launcher Counters
		public void TrackGameActivity( eGameActivityType inActivity )
		{
			string key = inActivity.ToString();
			// Uses the enum member's name as the key, so it shares a counter with a custom
			// activity of the same string.
			TrackActivity(key);
		}

		public void TrackCustomGameActivity( string inActivity )
		{
			TrackActivity(inActivity);
		}

		// Track currencies.
		public void TrackCurrencyActivity( uint inCurrencyType, eGameCurrencyActivityType inActivityType )
		{
			// Does nothing until the counter dictionary exists; otherwise it rolls the sample
			// window and then counts against the current one.
			if(mGameLearningAcivityDict != null)
			{
				UpdateSampleDates();

				Dictionary<string, object> currActivity = null;
				if( mGameLearningAcivityDict.ContainsKey(STMLDataKeys.kCurrencyActivity) )
				{
					currActivity = mGameLearningAcivityDict[STMLDataKeys.kCurrencyActivity] as Dictionary<string, object>;
				}
				else
				{
					currActivity = new Dictionary<string, object>();
					mGameLearningAcivityDict[STMLDataKeys.kCurrencyActivity] = currActivity;
				}

				// Currency entries are keyed by the type's decimal string.
				string key = inCurrencyType.ToString();

				CurrencyActivityData currData = null;
				if(currActivity.ContainsKey(key))
				{
					currData = currActivity[key] as CurrencyActivityData;
				}

				if(currData == null)
				{
					currData = new CurrencyActivityData();
				}

				// The numeric value is stored so that PostGameActivityDetails, which skips entries
				// still at -1, includes this currency.
				currData.mCurrencyNumericValue = (int)inCurrencyType;

				// An activity type that is neither sink nor source still creates or keeps the
				// entry, but changes no count.
				if( inActivityType == eGameCurrencyActivityType.eCurrencySink )
				{
					currData.mSinkCount++;
				}
				else 
				if( inActivityType == eGameCurrencyActivityType.eCurrencySource )
				{
					currData.mSourceCount++;
				}

				// Writing the entry back stores a newly created object; an existing one is the
				// same reference being replaced.
				currActivity[key] = currData;
				
			}
		}

		public void TrackIAPActivity()
		{
			if(mGameLearningAcivityDict != null)
			{
				DateTime currDateTime = DateTime.UtcNow;
				// Purchases are bucketed by UTC hour, keyed "0" to "23".
				string currHour = currDateTime.Hour.ToString();

				Dictionary<string, object> iapHrs = null;
				if(mGameLearningAcivityDict.ContainsKey(STMLDataKeys.kIAPHrs))
				{
					iapHrs = mGameLearningAcivityDict[STMLDataKeys.kIAPHrs] as Dictionary<string, object>;
				}
				else
				{
					iapHrs = new Dictionary<string, object>();
					mGameLearningAcivityDict[STMLDataKeys.kIAPHrs] = iapHrs;
				}

				int currIAPValue = 0;
				if(iapHrs.ContainsKey(currHour))
				{
					currIAPValue = Convert.ToInt32(iapHrs[currHour]);
				}

				currIAPValue++;
				iapHrs[currHour] = currIAPValue;
			}
		}
		#endregion
	}
}

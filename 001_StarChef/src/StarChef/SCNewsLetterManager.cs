/*
 * Keeps the newsletters fetched from the server and the ID of the last one the user viewed. It
 * uses that ID to start an animation on a world object when a newer newsletter exists.
 * LoadNewsLettersFromServer sends a throttled request, and NewsLetterInfoRequestDidComplete
 * rebuilds the list from the response. A delayed call to CheckAndUpdateGameObjectForNewsLetters
 * then compares the newest ID against the last viewed ID. The last viewed ID is saved and restored
 * through the ns_v_info entry of the save dictionaries.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Neuron;

namespace StarChef
{
	public class SCNewsLetterManager 
	{
		/// <summary>
		/// Replaced entirely on each successful response. Callers of GetNewsLetters get this same
		/// list instance.
		/// </summary>
		List<SCNewsLetter> mNewsLetters;
		/// <summary>
		/// Restored from saved data, and newsletters with a higher ID than this count as unread.
		/// </summary>
		double mLastViewedNewsId;
		bool mIsDataLoaded;
		/// <summary>
		/// Game time of the last request sent, used to throttle server requests.
		/// </summary>
		double mLastCheckTime;
		
		static SCNewsLetterManager instance = null;
		
		public SCNewsLetterManager()
		{
			
			mLastViewedNewsId = 0;
			mIsDataLoaded = false;
			mLastCheckTime = 0;
			
			mNewsLetters = new List<SCNewsLetter>();
		}

		public List<SCNewsLetter> GetNewsLetters()
		{
			
			return mNewsLetters;
		}
		
		public double GetLastReadNewsId()
		{
			return mLastViewedNewsId;
		}
		
		public void SetLastReadNewsId(double inValue)
		{
			mLastViewedNewsId = inValue;
		}

		public static SCNewsLetterManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new SCNewsLetterManager();
				}
				
				return instance;
			}
		}
		
		~SCNewsLetterManager()
		{
			// Network callbacks registered for this instance are removed before the list is
			// cleared.
			SCNetworkInterface.Instance().RemoveAllSectorsForTarget(this);
			mNewsLetters.Clear();
		}

		public void LoadNewsLettersFromServer()
		{

			// Requests are sent only while the user is in their own scene.
			if((int)SCUserSceneManager.Instance().GetCurrentUserScene() == (int)SCUserSceneTag.eSCUserSceneSelf)
			{
				int updateInterval =  SCGameVariablesConfigManager.Instance().GetNewsLetterUpdateInterval();
				double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
				// A request is sent only once the update interval has fully passed. With a last
				// check at 1000 and an interval of 300, the next request goes out once the current
				// time is past 1300. The time is recorded before sending, so a failed request is
				// not retried until the next interval.
				if ((mLastCheckTime + updateInterval) < currentTime) 
				{
					mLastCheckTime = currentTime;
					Dictionary<string,object> request = new Dictionary<string, object>();
					SCNetworkInterface.Instance().PostRequest(request,SC_MESSAGE_TYPE.SCM_GET_NOTES_FROM_SERVER,this,
					                                          NewsLetterInfoRequestDidStart,NewsLetterInfoRequestDidComplete,NewsLetterInfoRequestDidFail,true);
				}
				
			}

		}

		public void LoadSavedNewsLetterInfo(object inJsonValue)
		{
			Dictionary<string, object> reader = inJsonValue as Dictionary<string, object>;
			
			// Restoring is skipped when mIsDataLoaded is set or when the saved entry is missing.
			// The stored ID is parsed from its string form, so both numeric and string values are
			// accepted.
			if(!mIsDataLoaded && reader != null && reader.ContainsKey("ns_v_info"))
			{
				Dictionary<string, object> newsViewInfo = reader["ns_v_info"] as Dictionary<string, object>;
				if(newsViewInfo.ContainsKey("ns_last_v_id") && newsViewInfo["ns_last_v_id"] != null)
				{
					mLastViewedNewsId = double.Parse(newsViewInfo["ns_last_v_id"].ToString());
				}
			}
		}

		public void SaveNewsLetterInfo(Dictionary<string, object> inWriter, bool inOnlyUpdated, double inToken)
		{
			Dictionary<string, object> newsInfo = new Dictionary<string, object> ();
			newsInfo.Add ("ns_last_v_id", mLastViewedNewsId);			
			// Dictionary.Add throws if the writer already holds ns_v_info, so this must run only
			// once per writer.
			inWriter.Add ("ns_v_info", newsInfo);
		}

		public void NewsLetterInfoRequestDidStart(object inObject)
		{
			
		}
		
		public void NewsLetterInfoRequestDidComplete(object inObject)
		{
			Dictionary<string, object> newsLetterInfo = inObject as Dictionary<string, object>;
			if(newsLetterInfo.ContainsKey("message_type"))
			{
				int messageType = Convert.ToInt32(newsLetterInfo["message_type"]);
				Dictionary<string, object> messageData = newsLetterInfo["message_data"] as Dictionary<string, object>;
				if(messageData.ContainsKey("status"))
				{
					int statusCode = Convert.ToInt32 (messageData ["status"]);
					// A status of 301 is treated as success. Any other status leaves the current
					// newsletters unchanged.
					if(statusCode == 301)
					{
						if(messageType == (int)SC_MESSAGE_TYPE.SCM_GET_NOTES_FROM_SERVER)
						{
							if(messageData.ContainsKey("notes"))
							{
								// The old list is cleared only once the response contains notes,
								// so a response without notes keeps the previous newsletters.
								mNewsLetters.Clear();
								List<object>notesList = messageData["notes"] as List<object>;
								for(int index = 0; index < notesList.Count; index++)
								{
									Dictionary<string , object> rewardInfoDict = notesList[index] as Dictionary<string, object>;
									SCNewsLetter  newsLetter;
									newsLetter = new SCNewsLetter();
									// The dictionary indexer throws on missing keys, so each note
									// must carry n_id, n_act and n_icon. A note must also carry
									// n_hdr when it has no non-empty n_hdr_e, and n_desc when it
									// has no non-empty n_desc_e.
									if(rewardInfoDict["n_id"] != null)
									{

										newsLetter.mNsId =  Convert.ToDouble(rewardInfoDict["n_id"]);
									}
									
									// Earlier header and desc values were from the key("n_hdr" & "n_desc") directly without decrypting the key. 
									// Now we are decrypting the values and assiging it to the key(n_hdr_e & n_desc_e). 
									// Only for backward compatibility for the clients before this update will not have n_hdr_e & n_desc_e values. 
									// So, reading the value from n_hdr & n_desc in that cases.
									string stringValueToConvert = string.Empty;
									if(rewardInfoDict.ContainsKey("n_hdr_e"))
									{
										stringValueToConvert = rewardInfoDict["n_hdr_e"] as string;
									}

									// The encoded field wins when it is non-empty. It is
									// URL-decoded first and then Base64-decoded. If the field is
									// absent or empty, the plain n_hdr text is used instead.
									if(!string.IsNullOrEmpty(stringValueToConvert) && stringValueToConvert.Length > 0)
									{										
										newsLetter.mNsHeader = SCUtilities.Base64Decode(SCUtilities.GetURLDecode(stringValueToConvert));
									}
									else if(rewardInfoDict["n_hdr"] != null)
									{
										newsLetter.mNsHeader = rewardInfoDict["n_hdr"] as string;	
									}
									
									stringValueToConvert = string.Empty;
									if(rewardInfoDict.ContainsKey("n_desc_e"))
									{
										stringValueToConvert = rewardInfoDict["n_desc_e"] as string;
									}
									
									if(!string.IsNullOrEmpty(stringValueToConvert) && stringValueToConvert.Length > 0)
									{										
										newsLetter.mNsDesc = SCUtilities.Base64Decode(SCUtilities.GetURLDecode(stringValueToConvert));
									}
									else if(rewardInfoDict["n_desc"] != null)
									{
										newsLetter.mNsDesc = rewardInfoDict["n_desc"] as string;
									}

									if(rewardInfoDict["n_act"] != null)
									{
										newsLetter.mNsAction = rewardInfoDict["n_act"] as string;
										
									}
									if(rewardInfoDict["n_icon"] != null)
									{
										newsLetter.mNsIconImage = rewardInfoDict["n_icon"] as string;
									}
									if(rewardInfoDict.ContainsKey("n_cover"))
									{
										newsLetter.mNsCoverImage = rewardInfoDict["n_cover"] as string;
									}
									string dateName = "n_act_vals";
									// The n_act_vals_v2_19 list is used when present; otherwise
									// the n_act_vals list is read. Each entry is stored as its
									// string form.
									if(rewardInfoDict.ContainsKey("n_act_vals_v2_19"))
									{
										dateName = "n_act_vals_v2_19";
									}
									
									if(rewardInfoDict.ContainsKey(dateName))
									{
										List<object>linksList = rewardInfoDict[dateName] as List<object>;
										newsLetter.mNsLinks = new List<string>();
										for(int linkIndex = 0; linkIndex < linksList.Count; linkIndex++)
										{
											newsLetter.mNsLinks.Add(linksList[linkIndex].ToString());
										}
									}
									
									mNewsLetters.Add(newsLetter);
									
								}
								// The unread check runs after a delay of 2f, once the new list has
								// been stored.
								CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(new CSelector(CheckAndUpdateGameObjectForNewsLetters), this, 2f);
							}
						}
					}
				}
			}
		}
		
		public void NewsLetterInfoRequestDidFail(object inObject)
		{
		}

		/// <summary>
		/// Only starts the running state of the first game object with entity ID 10106, and only
		/// when the newest ID is above the last viewed ID. Nothing here stops the animation.
		/// </summary>
		public void CheckAndUpdateGameObjectForNewsLetters()
		{
			if((int) SCUserSceneManager.Instance().GetCurrentUserScene() == (int) SCUserSceneTag.eSCUserSceneSelf)
			{

				double latestNewsId = GetLatestNewsLetterId();
				double lastReadNewsId = GetLastReadNewsId();
				List<SCGameObject> gameObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10106u);
				
				if (gameObjectList.Count > 0)
				{
					SCGameObject gameObject = gameObjectList[0];
					if (gameObject != null)
					{
						if(latestNewsId > lastReadNewsId)
						{
							gameObject.GotoRunningState("loop", "end", true, null);
						}
					}
				}

			}
		}
		
		/// <summary>
		/// Returns the highest ID among newsletters that have an action, or 0 when there are none.
		/// For example, ID 5 with an action and ID 9 without one gives 5.
		/// </summary>
		public double GetLatestNewsLetterId()
		{
			double latest = 0;
			foreach (SCNewsLetter newsLetter in mNewsLetters) 
			{
				if(newsLetter.mNsAction != null)
				{
					if(latest < newsLetter.mNsId)
						latest =  newsLetter.mNsId;
				}
				
			}
			return latest;
		}
	}
}

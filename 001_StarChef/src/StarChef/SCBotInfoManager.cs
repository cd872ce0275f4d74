/*
 * Tracks gifts that bots send to the player, held as one record per bot id in a single shared
 * instance. Records are created once, then cycle between offered, accepted and cleared; time
 * windows read from the social config reset or hide them. SaveBotInfoToJSONWriter writes the
 * records under "bot_info" and "gift_sent_by_bot", which LoadSavedBotInfo reads back. Saving sets
 * a pending flag and stores a token, and UpdatedToServer clears that flag only when it gets a
 * matching token, so IsDataUpdated stays true until the server confirms.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

namespace StarChef
{
	// Gift or Request Sent by Bot information
	public class SCGiftOrRequestSentByBotInfo
	{
		/// <summary>
		/// mTime is in the units of SCGameTimeManager.GetCurrentTime and is compared against the
		/// day windows from GetDaysInSeconds.
		/// </summary>
		public string mBotId;
		public double mTime;		
		public bool mIsCleared = false;
		public bool mIsAccepted = false;
	}
	
	internal class SCBotInfoManager
	{
		/// <summary>
		/// Bot ids come from SCBotConfigManager and are fetched lazily when this list is empty or
		/// when no saved "bot_info" exists.
		/// </summary>
		private List<string> mAllBotIdList;
		private List<SCGiftOrRequestSentByBotInfo> mGiftSentByBotList;
		
		/// <summary>
		/// mIsDataUpdated marks changes not yet written. mIsSentToServer marks a write not yet
		/// confirmed. mUpdateToken holds the token of that write.
		/// </summary>
		private bool mIsDataUpdated;
		private bool mIsSentToServer;
		private double mUpdateToken;

		private SCBotInfoManager()
		{
			mGiftSentByBotList = new List<SCGiftOrRequestSentByBotInfo>();
			mAllBotIdList = new List<string>();

			mIsDataUpdated = false;
			mIsSentToServer = false;
		}

		/// <summary>
		/// Created eagerly once per process; DeleteInstance empties it but does not replace it.
		/// </summary>
		private static readonly SCBotInfoManager instance = new SCBotInfoManager();

		public static SCBotInfoManager Instance
		{
			get
			{
				return instance;
			}
		}

		/// <summary>
		/// Resets the lists and flags on the same object. mUpdateToken keeps its old value.
		/// </summary>
		public void DeleteInstance()
		{
			mGiftSentByBotList.Clear();
			mAllBotIdList.Clear();
			
			mIsDataUpdated = false;
			mIsSentToServer = false;
		}

		~SCBotInfoManager()
		{
			mGiftSentByBotList.Clear();
			mAllBotIdList.Clear();
		}
		
		/// <summary>
		/// Staggers start times so each bot gets a distinct time, for example the third bot gets
		/// inTime + 2000. A bot id gets a gift record only if it passes CheckIsBotId and has none
		/// yet.
		/// </summary>
		public void SetInitialBotInfo()
		{
			uint timeOffset = 0;
			double inTime = SCGameTimeManager.Instance().GetCurrentTime();
			foreach (string botId in mAllBotIdList)
			{
			    SetGiftSentByBotTime(botId, inTime + timeOffset * 1000u); 
				SetRequestSentByBotTime(botId, inTime + timeOffset * 1000u);
				timeOffset++;
			}
		}

		private bool CheckIfGiftAlreadyExistForBotId(string inBotId)
		{
			bool isExist = false;
			foreach (SCGiftOrRequestSentByBotInfo giftSentByBot in mGiftSentByBotList)
			{
				if (giftSentByBot.mBotId == inBotId)
				{
					isExist = true;
					break;
				}
			}
			
			return isExist;
		}
		
		private bool CheckIfRequestAlreadyExistForBotId(string inBotId)
		{
			bool isExist = false;
 
			return isExist;
		}

		/// <summary>
		/// Keeps at most one gift record per bot id, so a repeat call for a known bot does not
		/// change its time.
		/// </summary>
		public void SetGiftSentByBotTime(string inBotId, double inTime)
		{
			if (SCBotConfigManager.Instance().CheckIsBotId(inBotId) &&
				CheckIfGiftAlreadyExistForBotId(inBotId) == false)
			{
				SCGiftOrRequestSentByBotInfo giftSentByBot = new SCGiftOrRequestSentByBotInfo();
				giftSentByBot.mBotId = inBotId;
				giftSentByBot.mTime = inTime;
				giftSentByBot.mIsAccepted = false;
				giftSentByBot.mIsCleared = false;
				mGiftSentByBotList.Add(giftSentByBot);
				mIsDataUpdated = true;
			}
		}

		private void SetRequestSentByBotTime(string inBotId, double inTime)
		{
		}

		public void SetGiftSentToBotTime(string inBotId, double inTime)
		{

		}
		
		private void SetRequestSentToBotTime(string inBotId, double inTime)
		{

		}
		
		private void SetRequestAcceptedByBotTime(string inBotId, double inTime)
		{

		}

		/// <summary>
		/// Sets mIsDataUpdated even when no record matches inBotId.
		/// </summary>
		public void GiftSentByBotAccepted(string inBotId)
		{
			foreach (SCGiftOrRequestSentByBotInfo giftSentByBot in mGiftSentByBotList)
			{
				if (giftSentByBot.mBotId == inBotId)
				{
					giftSentByBot.mIsAccepted = true;
				}
			}
			mIsDataUpdated = true;
		}
		
		/// <summary>
		/// The record stays in the list. Both flags are set so GetGiftSentByBot skips it until
		/// UpdateBotInfo or ForceGiftSentByBot resets it.
		/// </summary>
		public void RemoveGiftSentByBot(string inBotId)
		{
			foreach (SCGiftOrRequestSentByBotInfo giftSentByBot in mGiftSentByBotList)
			{
				if (giftSentByBot.mBotId == inBotId)
				{
					giftSentByBot.mIsAccepted = true;
					giftSentByBot.mIsCleared = true;
				}
			}
			mIsDataUpdated = true;
		}
		
		private void RemoveRequestSentByBot(string inBotId)
		{

		}
		
		private void RemoveRequestAcceptedByBot(string inBotId)
		{

		}

		/// <summary>
		/// Lists the bots whose record is younger than the removal window and not both accepted and
		/// cleared. A gift that is accepted but not cleared is still listed.
		/// </summary>
		public List<string> GetGiftSentByBot()
		{
			List<string> usersOfferGiftList = new List<string>();
			foreach (SCGiftOrRequestSentByBotInfo giftSentByBot in mGiftSentByBotList)
			{
				double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
				double diffTime = currentTime - giftSentByBot.mTime;
				if(diffTime < SCGameTimeManager.Instance().GetDaysInSeconds(SCSocialConfigManager.Instance.GetTimestampToRemoveGiftSentByBot()))
				{
					if (!giftSentByBot.mIsAccepted || !giftSentByBot.mIsCleared)
					{
						usersOfferGiftList.Add(giftSentByBot.mBotId);	
					}
				}
			}
			
			return usersOfferGiftList;
		}
		
		/// <summary>
		/// If there are no records, reloads the bot ids and seeds one record for the first bot. It
		/// then restamps every record to now as unaccepted and uncleared, and returns all their
		/// ids.
		/// </summary>
		public List<string> ForceGiftSentByBot()
		{
			List<string> usersOfferGiftList = new List<string>();
			double currentTime = SCGameTimeManager.Instance().GetCurrentTime();	
			int recordCount = mGiftSentByBotList.Count;
			if( recordCount == 0)
			{
				mAllBotIdList.Clear();
				mAllBotIdList = SCBotConfigManager.Instance().GetBotIdList();
				
				int botCount = mAllBotIdList.Count;
				if(botCount > 0)
				{
					SetGiftSentByBotTime(mAllBotIdList[0], currentTime);
				}
			}
			
			
			foreach (SCGiftOrRequestSentByBotInfo giftSentByBot in mGiftSentByBotList)
			{
				giftSentByBot.mTime = currentTime;
				giftSentByBot.mIsAccepted = false;
				giftSentByBot.mIsCleared = false;
				mIsDataUpdated = true;
				
				usersOfferGiftList.Add(giftSentByBot.mBotId);	
			}

			return usersOfferGiftList;
		}
		
		/// <summary>
		/// If several records match, the last one decides; with no match the result is false.
		/// </summary>
		public bool GetIsGiftSentByBotAccepted(string inBotId)
		{
			bool isAccept = false;
			foreach (SCGiftOrRequestSentByBotInfo giftSentByBot in mGiftSentByBotList)
			{
				if (giftSentByBot.mBotId == inBotId)
				{
					isAccept = giftSentByBot.mIsAccepted;
				}
			}
			return isAccept;
		}
		
		private List<string> GetRequestSentByBot()
		{
			List<string> usersRequestSentList = new List<string>();			
			return usersRequestSentList;
		}
		
		private List<string> GetRequestAcceptedByBot()
		{
			List<string> requestAcceptedList = new List<string>();

			return requestAcceptedList;
		}

		private bool CanRequestToBotWithId(string inBotId)
		{
			bool canRequest = true;
			
			return canRequest;
		}

		/// <summary>
		/// Each record at least the reload window old is restamped to now and offered again. For
		/// example, with a 1-day window, a gift accepted 25 hours ago becomes available again.
		/// </summary>
		public void UpdateBotInfo()
		{	
			if(mAllBotIdList.Count == 0)
			{
				mAllBotIdList = SCBotConfigManager.Instance().GetBotIdList();
			}		
			
			double currentTime = SCGameTimeManager.Instance().GetCurrentTime();			
			foreach (SCGiftOrRequestSentByBotInfo giftSentByBot in mGiftSentByBotList)
			{
				double diffTime = currentTime - giftSentByBot.mTime;
				if(diffTime >= SCGameTimeManager.Instance().GetDaysInSeconds(SCSocialConfigManager.Instance.GetReloadTimeForGiftSentByBot()))
				{
					giftSentByBot.mTime = currentTime;
					giftSentByBot.mIsAccepted = false;
					giftSentByBot.mIsCleared = false;
					mIsDataUpdated = true;
				}
			}
		}
		
		/// <summary>
		/// Replaces the in-memory records only when the saved array is non-empty. An empty or
		/// missing array keeps the current records. If "bot_info" is absent, the bot ids are
		/// refreshed instead.
		/// </summary>
		public void LoadSavedBotInfo(Dictionary<string,object> inJsonObject)
		{
			if(inJsonObject != null && inJsonObject.Count > 0)
			{
				if(inJsonObject.ContainsKey("bot_info"))
				{
					Dictionary<string,object> botInfoObject 		  = inJsonObject["bot_info"] as Dictionary<string,object>;
					
					if(botInfoObject.ContainsKey("gift_sent_by_bot"))
					{
						List<object> giftSentByBotObject 				  = botInfoObject["gift_sent_by_bot"] as List <object>;
						if(giftSentByBotObject != null && giftSentByBotObject.Count > 0)
						{
							mGiftSentByBotList.Clear();
							for (int count=0; count<giftSentByBotObject.Count; count++)
							{						
								Dictionary<string,object> giftSentInfo = giftSentByBotObject[count] as Dictionary<string,object> ;
								
								SCGiftOrRequestSentByBotInfo giftSentByBot = new SCGiftOrRequestSentByBotInfo();
								giftSentByBot.mBotId = Convert.ToString(giftSentInfo["bot_id"]);
								giftSentByBot.mTime = Convert.ToDouble(giftSentInfo["time"]);
								giftSentByBot.mIsAccepted = Convert.ToBoolean(giftSentInfo["is_accepted"]);
								// Older saves may lack "is_cleared", so it defaults to false.
								giftSentByBot.mIsCleared = giftSentInfo.ContainsKey("is_cleared") ? Convert.ToBoolean(giftSentInfo["is_cleared"]) : false;
								mGiftSentByBotList.Add(giftSentByBot);
							}
						}
					}
				}
				else
				{
					mAllBotIdList.Clear();
					mAllBotIdList = SCBotConfigManager.Instance().GetBotIdList();
				}
			}
		}
		
		/// <summary>
		/// Writes when there are unsaved changes, when an earlier write is still unconfirmed, or
		/// when inOnlyUpdated is false. The token is kept for UpdatedToServer.
		/// </summary>
		public void SaveBotInfoToJSONWriter(Dictionary<string,object> inWriter, bool inOnlyUpdated, double inToken)
		{	
			if (mIsDataUpdated || mIsSentToServer || !inOnlyUpdated)
			{
				List<object> giftSentByBotList = new List<object>();
        		foreach (SCGiftOrRequestSentByBotInfo giftSentByBot in mGiftSentByBotList)
				{
					Dictionary<string,object> giftSentByBotEntry = new Dictionary<string, object>();
					giftSentByBotEntry.Add("bot_id",giftSentByBot.mBotId);
					giftSentByBotEntry.Add("time",giftSentByBot.mTime);
					giftSentByBotEntry.Add("is_accepted",giftSentByBot.mIsAccepted);
					giftSentByBotEntry.Add("is_cleared",giftSentByBot.mIsCleared);
					
					giftSentByBotList.Add(giftSentByBotEntry);
				}
				
				Dictionary<string, object> botInfoEntryDict = new Dictionary<string, object>();
				botInfoEntryDict["gift_sent_by_bot"] = giftSentByBotList;
				// Overwrites any previous "bot_info" entry in inWriter.
				inWriter["bot_info"] = botInfoEntryDict;
				
				mIsDataUpdated = false;
				mIsSentToServer = true;
				mUpdateToken = inToken;
			}
		}

		public bool IsDataUpdated()
		{
			return mIsDataUpdated || mIsSentToServer;
		}
				
		public void UpdatedToServer(double inToken)
		{
			// Only the integer parts are compared, so tokens 12.7 and 12.2 count as a match.
			if (mIsSentToServer && (int)inToken == (int)mUpdateToken)
			{
				mIsSentToServer = false;
			}
		}
	}
}

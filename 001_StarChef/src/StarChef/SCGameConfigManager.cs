/*
 * Keeps the game's server-delivered configuration files in step with the server and feeds them to
 * the many per-feature config managers at startup. CheckIntegrirty compares MD5 digests of the
 * local gzip files with digests sent by the server and records the keys that differ in
 * mNeededConfigs. LoadGameConfig or RequestForGameConfig then either posts those keys to the
 * server or goes straight to reading local files. When the server answers,
 * GameConfigRequestDidComplete writes each Base64 payload into the caches directory and starts
 * LoadGameConfigFromFile, the coroutine that inflates, parses and hands each file to its manager
 * one step at a time. Failures go through HandleConfigLoadingException, and a finished load
 * schedules GameConfiLoadingCompleted on the tile map scene after 0.2 seconds; the singleton holds
 * the shared state between these calls.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using Neuron;

namespace StarChef
{
	/// <summary>
	/// One shared instance is reached through Instance(). Its fields carry state across the digest
	/// check, the network request and the loading coroutine, so those calls must all run against
	/// that same object.
	/// </summary>
	public class SCGameConfigManager
	{
		private static SCGameConfigManager _instance;
		
		public SCGameConfigManager()
		{
			// Each row pairs a path, written with a leading slash, with the key the server uses
			// for that file in both the digest map and the game_config payload. This table drives
			// the digest check, the cache writes and RemoveAllConfigs. LoadGameConfigFromFile
			// reads its own hard-coded paths instead, so a new config file needs a row here as
			// well as its own step in the coroutine.
			kConfigPathMaps = new string[,]
			{
				{"/assets/config/virtual_items.gz"				, "virtual_items"},
				{"/assets/config/terrain_plots.gz"				, "terrain_plots"},
				{"/assets/config/level_data.gz"					, "level_details"},
				{"/assets/config/tutorial_data.gz"				, "tutorial_details"},
				{"/assets/config/inapp_data.gz"					, "inapp_details"},
				{"/assets/config/config_variables.gz"			, "variable_details"},
				{"/assets/config/star_ratings_data.gz"			, "star_ratings"},
				{"/assets/config/collectibles_data.gz"			, "collectible_details"},
				{"/assets/config/traffic_data.gz"				, "traffic_details"},
				{"/assets/config/example1.gz"					, "bot1_profile"},
				{"/assets/config/bot_info.gz"					, "bot_details"},
				{"/assets/config/social_info.gz"				, "social_info"},
				{"/assets/config/gc_achievement_info.gz"		, "gc_achievement_info"},
				{"/assets/config/cuisine_intro_conf.gz"			, "cuisine_dialogs"},
				{"/assets/config/chef_store_info.gz"			, "chef_store_info"},
				{"/assets/config/order_now_info.gz"				, "order_now"},
				{"/assets/config/daily_login_info.gz"			, "daily_login"},
				{"/assets/config/fest_rwd_info.gz"				, "fest_rwd"},
				{"/assets/config/catering_order_info.gz"		, "catering_order"},
				{"/assets/config/notif_infos.gz"				, "notif_infs"},
				{"/assets/config/wine_ctr_info.gz"				, "wine_counter_fill_info"},
				{"/assets/config/shr_infos.gz"					, "shr_infs"},
				{"/assets/config/evnt_infos.gz"					, "evnt_infs"},
				{"/assets/config/ch_infos.gz"					, "chf_hat_infs"},
				{"/assets/config/watch_cfg_info.gz"				, "watch_cfg_info"},
				{"/assets/config/misc_infos.gz"					, "misc_infs"},
				{"/assets/config/ftn_infos.gz"					, "ftn_ht"},
				{"/assets/config/pp_infos.gz"					, "pl_pty_infs"},
				{"/assets/config/spl_evnt_goal_infos.gz"		, "spl_evnt_goal"},
				{"/assets/config/daily_challenge_goal_infos.gz"	, "daily_challenge_goal"},
				{"/assets/config/cal_evnt_infos.gz"				, "cal_evnt_info"},
				{"/assets/config/com_evt_infos.gz"				, "cte_is"},
                {"/assets/config/lodg_tip_info.gz"				, "lodg_tip"},
                {"/assets/config/vip_infos.gz"                  , "vip_infs"},
                {"/assets/config/v_ind_infos.gz"                , "v_ind_infs"},
                {"/assets/config/chf_chall_evnt_infos.gz"	    , "chf_chall_evnt_info"}
            };
			
			mConfigVersion = 0.0;
			mIsGameConfigLoaded = false;
			// Filled by CheckIntegrirty with the server keys whose local digest differed, and
			// emptied once a request has been posted.
			mNeededConfigs = new List<string>();
			// Default sent as "schema" until SetConfigId replaces it. It is also written to
			// PlayerPrefs under config_id when loading finishes.
			mConfigId = 2;
			
			// Set when a new language file is written or the English localization JSON is absent;
			// it tells the coroutine to extract the language file again.
			mIsLocalizationLoadNeeded = false;
			mSegGroupId = 0;
			// A single-row table in the same layout as kConfigPathMaps. The file path depends on
			// the device type, while the server key is always text_details.
			kTextDetailsMap = new string[1,2];
			kTextDetailsMap[0,1] = "text_details";
			kTextDetailsMap[0,0] = "/assets/config/text_data_ipad.gz";
			// Any device type other than iPad gets the iPhone text file.
			if (SCUtilities.GetDeviceType() != (int)SCDeviceType.iPad)
			{
				kTextDetailsMap[0,0] = "/assets/config/text_data_iphone.gz";
			}
		}
		
		/// <summary>
		/// Creates the instance on the first call; every later call returns that same object.
		/// </summary>
		public static SCGameConfigManager Instance()
		{
			if (_instance == null)
				_instance = new SCGameConfigManager();
			
			return _instance;
		}
		
		public bool IsGameConfigLoaded()
		{
			return mIsGameConfigLoaded;
		}
		
		/// <summary>
		/// True while CheckIntegrirty has found at least one stale key that has not yet been sent
		/// in a request.
		/// </summary>
		public bool NeedsConfigUpdate()
		{
			return mNeededConfigs.Count > 0;
		}
		
		/// <summary>
		/// TrimExcess after Clear releases the list's spare capacity as well as removing its items.
		/// </summary>
		public void ClearConfigCheck()
		{
			mNeededConfigs.Clear();
			mNeededConfigs.TrimExcess();
		}
		
		/// <summary>
		/// The value is sent as "group" in the next config request.
		/// </summary>
		public void SetInAppSegGroupId(int inId)
		{
			mSegGroupId = inId;
		}
		
		public int GetInAppSegGroupId()
		{
			return mSegGroupId;
		}
		
		/// <summary>
		/// The value is sent as "schema" and compared with the stored config_id at the end of
		/// loading.
		/// </summary>
		public void SetConfigId(int inId)
		{
			mConfigId = inId;
		}
		
		public int GetConfigId()
		{
			return mConfigId;
		}
		
		/// <summary>
		/// Rebuilds mNeededConfigs from scratch. A null map leaves the previous list untouched.
		/// Otherwise the method checks each table file, then the device's text file, then the
		/// selected language file, and adds a file's server key whenever the server digest and the
		/// local MD5 are not equal as strings.
		/// </summary>
		public void CheckIntegrirty(Dictionary<string, object> inJsonValue)
		{
			if (inJsonValue != null)
			{
				mNeededConfigs.Clear();
				mNeededConfigs.TrimExcess();
				
				string srcDigest = string.Empty;						string dstDigest = string.Empty;
				for (int i = 0; i < kConfigPathMaps.GetLength(0); i++)
				{
					// Reset on every row, so a digest from the previous row is never compared when
					// this row's key is missing.
					dstDigest = string.Empty;
					string configPath = (string)kConfigPathMaps.GetValue(i, 0);
					
					// Substring(1) strips the leading slash. For example,
					// "/assets/config/level_data.gz" becomes "assets/config/level_data.gz", the
					// relative form passed to the digest helper.
					srcDigest = SCUtilities.GetMD5DigestForFileAtPath(configPath.Substring(1));
					if (inJsonValue.ContainsKey((string)kConfigPathMaps.GetValue(i, 1)))
					{
						// A value that is not a string becomes null through the as cast, and null
						// is unequal to any non-null local digest.
						dstDigest = inJsonValue[(string)kConfigPathMaps.GetValue(i, 1)] as string;
					}
					
					if (dstDigest != srcDigest)
					{
						// The server key is recorded rather than the path, because
						// RequestForGameConfig sends these names as required_configs.
						mNeededConfigs.Add((string)kConfigPathMaps.GetValue(i, 1));
					}
				}
				
				// As in the table above, a key the server leaves out compares as an empty digest.
				dstDigest = string.Empty;
				// Uses the device-specific path chosen in the constructor, so the digest is taken
				// of the text file this device loads.
				string file = (string)kTextDetailsMap.GetValue (0,0);
				srcDigest = SCUtilities.GetMD5DigestForFileAtPath(file.Substring(1));
				if (inJsonValue.ContainsKey((string)kTextDetailsMap.GetValue (0,1)))
				{
					dstDigest = inJsonValue[(string)kTextDetailsMap.GetValue (0,1)] as string;
				}
				
				if (dstDigest != srcDigest)
				{
					mNeededConfigs.Add((string)kTextDetailsMap.GetValue (0,1));
				}
				
				// The language code is used both in the file name and as the server key. For a
				// code "fr", the file is assets/config/language_fr.gz and the key is "fr".
				string language = SCUtilities.GetSelectedLanguage();
				string localizeFile = "assets/config/language_" + language + ".gz";
				srcDigest = SCUtilities.GetMD5DigestForFileAtPath(localizeFile);
				dstDigest = string.Empty;
				if (inJsonValue.ContainsKey(language))
				{
					dstDigest = inJsonValue[language] as string;
				}
				
				if (dstDigest != srcDigest)
				{
					// The language code itself is recorded, so the request asks for the language
					// file by that key.
					mNeededConfigs.Add(language);
				}
			}
		}
		
		/// <summary>
		/// Deletes the cached copy of every table file, calling both SCUtilities.RemoveFileAtPath
		/// and File.Delete on the same effective path. The text-details file and the language files
		/// are not touched. File.Delete does not throw when the file itself no longer exists.
		/// </summary>
		public void RemoveAllConfigs()
		{
			for (int i = 0; i < kConfigPathMaps.GetLength(0); i++)
			{
				string injForSCUtils = CPathUtilities.GetEffectivePathForPath((string)kConfigPathMaps.GetValue(i, 0));
				SCUtilities.RemoveFileAtPath(injForSCUtils);
				File.Delete(injForSCUtils);
			}
		}
		
		/// <summary>
		/// Chooses between the offline path and the network path. Local files are used directly
		/// only when the game runs from a local save and the server is unreachable. In every other
		/// case RequestForGameConfig decides whether a download is needed.
		/// </summary>
		public void LoadGameConfig()
		{
			if (SCGameTimeManager.Instance().IsInLocalSave() && !SCNetworkInterface.Instance().IsServerReachable())
			{
				// If the configs were already parsed, the scene is told loading has completed
				// after 0.2 s, and nothing is parsed again.
				if (!mIsGameConfigLoaded)
				{
					Neuron.CCoroutineCreator.Instance().StartCoroutine(this.LoadGameConfigFromFile());
				}
				else
				{
					CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(new CSelector(SCGameObjectManager.Instance.GetTileMapScene().GameConfiLoadingCompleted),
                        SCGameObjectManager.Instance.GetTileMapScene(), 0.2f);
				}
			}
			else
			{
				RequestForGameConfig();
			}
		}
		
		/// <summary>
		/// Posts a request only when CheckIntegrirty left stale keys. Otherwise it acts like the
		/// offline branch of LoadGameConfig: it loads local files once, or only signals completion.
		/// </summary>
		public void RequestForGameConfig()
		{
			if (mNeededConfigs.Count > 0)
			{
				Dictionary<string, object>	args = new Dictionary<string, object>();
				// The keys are copied into a new list so the Clear below does not empty the list
				// placed in args. Without the copy, both would be the same reference.
				List<string> lNeededConfig = new List<string>();
				for (int i = 0; i < mNeededConfigs.Count; i++)
				{
					lNeededConfig.Add(mNeededConfigs[i]);
				}
				
				// required_configs carries the server keys exactly as CheckIntegrirty recorded
				// them.
				args.Add("required_configs", lNeededConfig);
				args.Add("group", mSegGroupId);
				args.Add("schema", mConfigId);
				
				
				// The three handlers are this object's start, complete and fail callbacks. The
				// fail callback always starts the file-loading coroutine, and the complete
				// callback does so unless it throws.
				SCNetworkInterface.Instance().PostRequest(args,
                    SC_MESSAGE_TYPE.SCM_GAME_SETTINGS, 
					this, 
					new SCNetworkInterface.NetworkActionHandler(GameConfigRequestDidStart),
                    new SCNetworkInterface.NetworkActionHandler(GameConfigRequestDidComplete), 
					new SCNetworkInterface.NetworkActionHandler(GameConfigRequestDidFail));
				
				
				// Cleared after posting, so NeedsConfigUpdate returns false and a second call
				// takes the local branch instead of requesting the same keys again.
				mNeededConfigs.Clear();
				mNeededConfigs.TrimExcess();
			}
			else
			{
				if (!mIsGameConfigLoaded)
				{
					Neuron.CCoroutineCreator.Instance().StartCoroutine(this.LoadGameConfigFromFile());
				}
				else
				{
					CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(new CSelector(SCGameObjectManager.Instance.GetTileMapScene().GameConfiLoadingCompleted),
                        SCGameObjectManager.Instance.GetTileMapScene(), 0.2f);
				}
			}
		}
		
		/// <summary>
		/// Writes every payload the server sent into the caches directory, then starts the loading
		/// coroutine to parse the files. Each payload is a Base64 string, decoded to raw bytes and
		/// written unchanged to its .gz path. A null or non-dictionary response makes the first
		/// ContainsKey throw; the catch reports the exception and returns without starting the
		/// coroutine.
		/// </summary>
		public void GameConfigRequestDidComplete(object inObject)
		{
            try
            {
                Dictionary<string, object> lDictionary = inObject as Dictionary<string, object>;
                if (lDictionary.ContainsKey("message_data"))
                {
                    // Only the existence of test.txt is checked. When it is absent, the config
                    // directory under the caches directory is created, and that is the folder the
                    // writes below target.
                    string cachePath = CPathUtilities.GetApplicationLibraryCachesDirectory() + "/assets/config/test.txt";
                    if (!CPathUtilities.IsFileExistsAtPath(cachePath)) 
                    {
                        CPathUtilities.CreateDirectory(CPathUtilities.GetApplicationLibraryCachesDirectory() + "/assets/config",true);
                    }
                    // If message_data is not a dictionary, the as cast gives null and the next
                    // ContainsKey throws into the catch.
                    Dictionary<string, object> lInnerDictionary = lDictionary["message_data"] as Dictionary<string, object>;
                    if (lInnerDictionary.ContainsKey("game_config"))
                    {
                        // A null game_config is checked here, so no file is written and the
                        // coroutine still starts.
                        Dictionary<string, object> configData = lInnerDictionary["game_config"] as Dictionary<string, object>;
                        if (configData != null)
                        {
                            String configCachePath = CPathUtilities.GetApplicationLibraryCachesDirectory();
                            // A key that is missing from game_config or mapped to null is skipped,
                            // and whatever file is already at that path stays in place.
                            for (int i = 0; i < kConfigPathMaps.GetLength(0); i++)
                            {
                                if (configData.ContainsKey(kConfigPathMaps[i, 1]) &&
                                    configData[kConfigPathMaps[i, 1]] != null)
                                {
                                    string configEncodedString = configData[kConfigPathMaps[i, 1]] as string;
                                    byte[] decodedBytes = SCUtilities.Base64DecodeToByte(configEncodedString);
                                    // Table paths begin with a slash, so plain concatenation gives
                                    // the caches directory followed by "/assets/config/...".
                                    string configFilePath = configCachePath + kConfigPathMaps[i, 0];
                                    File.WriteAllBytes(configFilePath, decodedBytes);
                                }
                            }
                            
                            if (configData.ContainsKey(kTextDetailsMap[0, 1]) &&
                                configData[kTextDetailsMap[0, 1]] != null)
                            {
                                string configEncodedString = configData[kTextDetailsMap[0, 1]] as string;
                                byte[] decodedBytes = SCUtilities.Base64DecodeToByte(configEncodedString);
                                string configFilePath = configCachePath + kTextDetailsMap[0, 0];
                                File.WriteAllBytes(configFilePath, decodedBytes);
                            }
                            
                            string language = SCUtilities.GetSelectedLanguage();
                            // This path keeps the leading slash, unlike the one in the digest
                            // check, because it is appended to the caches directory.
                            string localizeFile = "/assets/config/language_" + language + ".gz";
                            
                            if (configData.ContainsKey(language) && 
                                configData[language] != null)
                            {
                                string configEncodedString = configData[language] as string;
                                byte[] decodedBytes = SCUtilities.Base64DecodeToByte(configEncodedString);
                                string configFilePath = configCachePath + localizeFile;
                                File.WriteAllBytes(configFilePath, decodedBytes);
                                // Tells the coroutine to extract the language file that was just
                                // written.
                                mIsLocalizationLoadNeeded = true;
                            }
                        }
                    }                           
                }
            }
            catch(Exception except)
            {
                // Returning here skips the coroutine start below, so this call loads no config
                // after a failed parse or write.
                HandleConfigLoadingException(except);
                return;
            } 
            CCoroutineCreator.Instance().StartCoroutine(LoadGameConfigFromFile());
		}
		
		/// <summary>
		/// After a failed request, the files already on disk are parsed, and loading continues with
		/// those.
		/// </summary>
		public void GameConfigRequestDidFail(object inObject)
		{			
			CCoroutineCreator.Instance().StartCoroutine(this.LoadGameConfigFromFile());			
		}
		
		/// <summary>
		/// Only updates the loading screen's stage. If the current scene has no SCMainScene
		/// component, GetComponent returns null and the call throws.
		/// </summary>
		public void GameConfigRequestDidStart(object inObject)
		{
			CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>().SetLoadingStage(SCGameLoadingStage.eSCGameLoadingStageRequestConfig);
		}
		
		/// <summary>
		/// Reads a gzip file and returns its inflated text. When the file cannot be read, it
		/// returns "{}", whose length of 2 passes the callers' Length &gt; 0 checks, so their parse
		/// branch runs instead of their log-only branch. useBundleData switches path resolution
		/// from GetEffectivePathForPath to GetFullPathForPath; every call in this class passes only
		/// a path.
		/// </summary>
		string GET_CONTENT(string path, bool useBundleData = false)
		{
			string destString = "{}";
			string effPath	  = CPathUtilities.GetEffectivePathForPath(path);
			if (useBundleData)
			{
				effPath = CPathUtilities.GetFullPathForPath(path);
			}
			byte[] bytes	  = CFileManager.GetFileContentAsByteArray(effPath);
			if (bytes != null)
			{
				// If inflation fails, only a log line records it, and whatever GzipInflate put in
				// the out parameter is returned.
				if(SCUtilities.GzipInflate(bytes, out destString, false) == false)
					DebugLog.Log(string.Format("Uncompress error occured for {0}", path));
				bytes		 = null;
			}
			return destString;
		}

		/// <summary>
		/// Parses each config file in a fixed order and hands it to its manager, yielding between
		/// steps so the work is spread across frames. Each step reads the file, deserializes it,
		/// casts it to the shape the manager expects (List&lt;object&gt; or Dictionary&lt;string,
		/// object&gt;), then initializes the manager. A failing step is reported through
		/// HandleConfigLoadingException and the next step still runs. The coroutine then applies
		/// override files from the documents directory, marks the config loaded, records the config
		/// id and schedules the completion signal.
		/// </summary>
		public IEnumerator LoadGameConfigFromFile()
		{
			CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>().SetLoadingStage(SCGameLoadingStage.eSCGameLoadingStageReadConfig);		
			// WaitForSeconds with this tiny duration still suspends until at least the next frame.
			// Each yield therefore splits the work across frames rather than waiting a noticeable
			// time.
			float durInSec = 0.00001f;

			string destString = GET_CONTENT("assets/config/virtual_items.gz");
			if (destString.Length > 0)
			{
                try
                {
                    // The cast to List<object> throws for a JSON object, which is caught and
                    // reported, and the coroutine moves on to terrain plots.
                    System.Object lObject = SCUtilities.Deserialize(destString);
                    List<object> lVirtualItemInfos = (List<object>)lObject;
                    SCGameEntityManager.Instance.InitFromJSON(lVirtualItemInfos);
                    lObject = null;
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
			}
			else
			{
				DebugLog.Log(string.Format("Error : ...Loading Virtual item details from JSON...."));
			}
			
			yield return new WaitForSeconds(durInSec);
			destString = GET_CONTENT("assets/config/terrain_plots.gz");
			if (destString.Length > 0)
			{
                try
                {
                    System.Object lObject = SCUtilities.Deserialize(destString);
                    List<object> lTerrainPlotConfigInfos = (List<object>)lObject;
                    SCTerrainPlotConfigManager.Instance().InitFromJSON(lTerrainPlotConfigInfos);
                    lObject = null;
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
			}
			else
			{
				DebugLog.Log(string.Format ("Error : ...Loading Terrain details from JSON.... \n"));
			}
			
			yield return new WaitForSeconds(durInSec);
			destString = GET_CONTENT("assets/config/level_data.gz");
			if (destString.Length > 0)
			{
                try
                {
                    System.Object lObject = SCUtilities.Deserialize(destString);
                    List<object> lLevelInfos = (List<object>)lObject;
                    SCGameLevelConfigManager.Instance().InitFromJSON(lLevelInfos);
                    lObject = null;
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
			}
			else
			{
				DebugLog.Log(string.Format("Error : ...Loading Tlevel details from JSON.... \n"));
			}
			
			yield return new WaitForSeconds(durInSec);
			destString = GET_CONTENT("assets/config/tutorial_data.gz");
			if (destString.Length > 0)
			{
                try
                {
                    System.Object lObject = SCUtilities.Deserialize(destString);
                    List<object> lJSONTutorialDetails = (List<object>)lObject;
                    SCTutorialManager.Instance().InitFromJSON(lJSONTutorialDetails);
                    lObject = null;
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
			}
			else
			{
				DebugLog.Log(string.Format ("Error : ...Loading tutorial details from JSON.... \n"));
			}
			
			yield return new WaitForSeconds(durInSec);
			destString = GET_CONTENT("assets/config/config_variables.gz");
			if (destString.Length > 0)
			{
				// For inapp, chef store, order now and misc, Deserialize and the cast sit outside
				// the try, so a malformed file there makes the coroutine throw and every later step,
				// including the completion signal, is skipped.
				System.Object lObject = null;
				Dictionary<string, object> lVariableInfos = null;
                // Deserialize and the cast share this try. If either throws, lVariableInfos stays
                // null, and both managers below are still called with null.
                try
                {
                    lObject = SCUtilities.Deserialize(destString);
                    lVariableInfos = (Dictionary<string, object>)lObject;
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
				
                // Separate try blocks let SCLanguageConfigManager initialize from the same
                // dictionary even when SCGameVariablesConfigManager throws.
                try
                {
                    SCGameVariablesConfigManager.Instance().InitFromJSON(lVariableInfos);
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
				
                try
                {
                    SCLanguageConfigManager.Instance().InitFromJSON(lVariableInfos);
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
				
				lObject = null;
			}
			else
			{
				DebugLog.Log(string.Format("Error : ...Loading game variables config from JSON.... \n"));
			}
			
			yield return new WaitForSeconds(durInSec);
			destString = GET_CONTENT("assets/config/star_ratings_data.gz");
			if (destString.Length > 0)
			{
                try
                {
                    System.Object lObject = SCUtilities.Deserialize(destString);
                    List<object> lStarRatingInfos = (List<object>)lObject;
                    SCStarRatingConfigManager.Instance().InitFromJSON(lStarRatingInfos);
                    lObject = null;
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
			}
			else
			{
				DebugLog.Log(string.Format("Error : ...Loading star rating config details from JSON.... \n"));
			}
			
			// The device-specific text file is chosen the same way as in the constructor, so this
			// step reads the file the digest check compared.
			string detailsPath = "assets/config/text_data_ipad.gz";
			if (SCUtilities.GetDeviceType() != (int)SCDeviceType.iPad)
			{
				detailsPath = "assets/config/text_data_iphone.gz";
			}
			yield return new WaitForSeconds(durInSec);
			destString = GET_CONTENT(detailsPath);
			if (destString.Length > 0)
			{
                try
                {
                    System.Object lObject = SCUtilities.Deserialize(destString);
                    List<object> lTextConfigInfos = (List<object>)lObject;
                    SCTextConfigManager.Instance().InitFromJSON(lTextConfigInfos);
                    destString = null;
                    lObject = null;
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
                
				// This extra yield runs only when the text file had content.
				yield return new WaitForSeconds(durInSec);
			}
			else
			{
				DebugLog.Log (string.Format ("Error : ...Loading text config details from JSON.... \n"));
			}
			
			// Even when no new language file arrived, a missing en.lproj/Localization.json in the
			// documents directory forces the language file to be extracted.
			if (!mIsLocalizationLoadNeeded)
			{
				string localeConfig = CPathUtilities.GetFullPathForPathFromDocumentDirectory("en.lproj/Localization.json");
				if (!CPathUtilities.IsFileExistsAtPath(localeConfig))
				{
					mIsLocalizationLoadNeeded = true;
				}
			}
			
			// Runs after the text-details step, so SCTextConfigManager has been initialized from
			// the text file before it receives the selected language's text.
			if (mIsLocalizationLoadNeeded)
			{
                try
                {
                    string language = SCUtilities.GetSelectedLanguage();
                    LoadAndExtractLocalization(language);
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
			}
			yield return new WaitForSeconds(durInSec);
			
            try
            {
                // Called whether or not extraction ran above, and always after it.
                CLocalizationManager.Instance().LoadLocalizationForCurrentLanguage();
            }
            catch (Exception e)
            {
                HandleConfigLoadingException(e);
            }
			
			yield return new WaitForSeconds(durInSec);
			
			destString = GET_CONTENT("assets/config/collectibles_data.gz");
			if (destString.Length > 0)
			{
                try
                {
                    System.Object lObject = SCUtilities.Deserialize(destString);
                    // Collectibles and traffic are cast to Dictionary rather than List, so these
                    // files must hold a JSON object.
                    Dictionary<string, object> lCollectibleConfigInfos = (Dictionary<string, object>)lObject;
                    SCCollectiblesConfigManager.Instance().InitFromJSON(lCollectibleConfigInfos);
                    lObject = null;
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
			}
			else
			{
				DebugLog.Log("Error : ...Loading collectibles config details from JSON....");
			}
			yield return new WaitForSeconds(durInSec);
			
			destString = GET_CONTENT("assets/config/traffic_data.gz");
			if (destString.Length > 0)
			{
                try
                {
                    System.Object lObject = SCUtilities.Deserialize(destString);
                    Dictionary<string, object> lTrafficConfigInfos = (Dictionary<string, object>)lObject;
                    SCTrafficDetailsConfigManager.Instance.InitFromJSON(lTrafficConfigInfos);
                    lObject = null;
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
			}
			else
			{
				DebugLog.Log("Error : ...Loading traffic config details from JSON....");
			}
			yield return new WaitForSeconds(durInSec);
			
			// One dictionary feeds seven store and purchase managers. Each call has its own try,
			// so one failing manager does not stop the others from initializing.
			destString = GET_CONTENT("assets/config/inapp_data.gz");
			if (destString.Length > 0)
			{
				System.Object lObject = SCUtilities.Deserialize(destString);
				Dictionary<string, object> jsonDict = (Dictionary<string, object>)lObject;
				
                try
                {
                    SCCoinStoreConfigManager.Instance.InitFromJSON(jsonDict);
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
				
                try
                {
                    SCCashStoreConfigManager.Instance.InitFromJSON(jsonDict);
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
				
                try
                {
                    SCGoodieStoreConfigManager.Instance.InitFromJSON(jsonDict);
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
				
                try
                {
                    SCChefHatsStoreConfigManager.Instance.InitFromJSON(jsonDict);
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
				
                try
                {
                    SCInAppOfferConfigManager.Instance.InitFromJSON(jsonDict);
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
				
                try
                {
                    IAPInterface.SharedInstance().InitFromJSON(jsonDict);
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
				
                try
                {
                    SCInAppConfigManager.Instance.LoadFromJson(jsonDict);
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
				
				lObject = null;
				jsonDict = null;
			}
			else
			{
				DebugLog.Log(string.Format("nError : ...Loading traffic config details from JSON...."));
			}
			yield return new WaitForSeconds(durInSec);
			
			destString = GET_CONTENT("assets/config/bot_info.gz");			
			if (destString.Length > 0)
			{
                try
                {
                    System.Object lObject = SCUtilities.Deserialize(destString);
                    List<object> lBotProfileInfos = (List<object>)lObject;
                    SCBotConfigManager.Instance().InitFromJSON(lBotProfileInfos);
                    lObject = null;
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
			}
			else
			{
				DebugLog.Log("Error : ...Loading bot data from JSON....");
			}
			yield return new WaitForSeconds(durInSec);
			destString = GET_CONTENT("assets/config/social_info.gz");
			if (destString.Length > 0)
			{
                try
                {
                    System.Object lObject = SCUtilities.Deserialize(destString);
                    Dictionary<string, object> lSocialInfos = (Dictionary<string, object>)lObject;
                    SCSocialConfigManager.Instance.InitFromJSON(lSocialInfos);
                    lObject = null;
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
			}
			else
			{
				DebugLog.Log("Error : ...Loading Social data from JSON....");
			}
			yield return new WaitForSeconds(durInSec);
			
			destString = GET_CONTENT("assets/config/gc_achievement_info.gz");
			if (destString.Length > 0)
			{
                try
                {
                    System.Object lObject = SCUtilities.Deserialize(destString);
                    Dictionary<string, object> lAchievementInfos = (Dictionary<string, object>)lObject;
                    SCGameCenterConfig.Instance.InitFromJSON(lAchievementInfos);
                    lObject = null;
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
			}
			else
			{
				DebugLog.Log("Error : ...Loading game center achievement data from JSON....");
			}
			yield return new WaitForSeconds(durInSec);
			destString = GET_CONTENT("assets/config/cuisine_intro_conf.gz");
			if (destString.Length > 0)
			{
                try
                {
                    System.Object lObject = SCUtilities.Deserialize(destString);
                    List<object> lCuisineDialogInfos = (List<object>)lObject;
                    SCCuisineIntroConfigManager.Instance.InitFromJSON(lCuisineDialogInfos);
                    lObject = null;
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
			}
			else
			{
				DebugLog.Log("Error : ...Loading cuisine intro diaolog data from JSON....");
			}
			yield return new WaitForSeconds(durInSec);

			destString = GET_CONTENT("assets/config/chef_store_info.gz");
			if (destString.Length > 0)
			{
				// One dictionary feeds both the chef store manager and the food truck manager,
				// each in its own try.
				System.Object lObject = SCUtilities.Deserialize(destString);
				Dictionary<string, object> jsonDict = (Dictionary<string, object>)lObject;
				
                try
                {
                    SCChefStoreConfigManager.Instance.InitFromJSON(jsonDict);
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
				
                try
                {
                    SCFoodTruckConfigManager.Instance.InitFromJSON(jsonDict);
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
				
				lObject = null;
				jsonDict = null;
			}
			else
			{
				DebugLog.Log("Error : ...Loading chef store config details from JSON....");
			}
			yield return new WaitForSeconds(durInSec);			
			
			destString = GET_CONTENT("assets/config/order_now_info.gz");
			if (destString.Length > 0)
			{
				System.Object lObject = SCUtilities.Deserialize(destString);
				Dictionary<string, object> lOrderNowData = (Dictionary<string, object>)lObject;
                try
                {
                    SCOrderNowConfigManager.Instance.InitFromJSON(lOrderNowData);
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
				lObject = null;
			}
			else
			{
				DebugLog.Log("Error : ...Loading order now data from JSON....");
			}
			yield return new WaitForSeconds(durInSec);
			
			destString = GET_CONTENT("assets/config/daily_login_info.gz");
			if (destString.Length > 0)
			{
                try
                {
                    System.Object lObject = SCUtilities.Deserialize(destString);
                    Dictionary<string, object> lDailyLoginInfos = (Dictionary<string, object>)lObject;
                    SCDailyLoginConfigManager.Instance.InitFromJSON(lDailyLoginInfos);
                    lObject = null;
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
			}
			else
			{
				DebugLog.Log("Error : ...Loading daily login data from JSON....");
			}
			yield return new WaitForSeconds(durInSec);
			
			destString = GET_CONTENT("assets/config/fest_rwd_info.gz");
			if (destString.Length > 0)
			{
                try
                {
                    System.Object lObject = SCUtilities.Deserialize(destString);
                    Dictionary<string, object> lFestRewardInfo = (Dictionary<string, object>)lObject;
                    SCFestiveRewardConfigManager.Instance.InitFromJSON(lFestRewardInfo);
                    lObject = null;
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
			}
			else
			{
				DebugLog.Log("Error : ...Loading festive reward data from JSON....");
			}
			yield return new WaitForSeconds(durInSec);
			
			destString = GET_CONTENT("assets/config/catering_order_info.gz");
			if (destString.Length > 0)
			{
                try
                {
                    System.Object lObject = SCUtilities.Deserialize(destString);
                    Dictionary<string, object> lCateringOrderInfo = (Dictionary<string, object>)lObject;
                    SCCateringOrderConfigManager.Instance.InitFromJSON(lCateringOrderInfo);
                    lObject = null;
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
			}
			else
			{
				DebugLog.Log("Error : ...Loading catering order data from JSON....");
			}
			yield return new WaitForSeconds(durInSec);
			
			destString = GET_CONTENT("assets/config/notif_infos.gz");
			if (destString.Length > 0)
			{
                try
                {
                    System.Object lObject = SCUtilities.Deserialize(destString);
                    Dictionary<string, object> lNotificationInfo = (Dictionary<string, object>)lObject;
                    SCLocalNotifConfigManager.Instance.LoadFromJson(lNotificationInfo);
                    lObject = null;
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
			}
			else
			{
				DebugLog.Log("Error : ...Loading notification infos from JSON....");
			}
			
			yield return new WaitForSeconds(durInSec);
			
			
			destString = GET_CONTENT("assets/config/wine_ctr_info.gz");
			if (destString.Length > 0)
			{
                try
                {
                    System.Object lObject = SCUtilities.Deserialize(destString);
                    List<object> lWineCounterInfo = (List<object>)lObject;
                    SCWineCounterFillInfoManager.Instance.LoadFromJson(lWineCounterInfo);
                    lObject = null;
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
			}
			else
			{
				DebugLog.Log("Error : ...Loading wine counter infos from JSON....");
			}
			
			yield return new WaitForSeconds(durInSec);
			
			
			destString = GET_CONTENT("assets/config/shr_infos.gz");
			if (destString.Length > 0)
			{
                try
                {
                    System.Object lObject = SCUtilities.Deserialize(destString);
                    Dictionary<string, object> lShareInfo = (Dictionary<string, object>)lObject;
                    SCShareConfigManager.Instance.LoadFromJson(lShareInfo);
                    lObject = null;
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
			}
			else
			{
				DebugLog.Log("Error : ...Loading share infos from JSON....");
			}
			
			yield return new WaitForSeconds(durInSec);
			
			
			destString = GET_CONTENT("assets/config/evnt_infos.gz");
			if (destString.Length > 0)
			{
                try
                {
                    System.Object lObject = SCUtilities.Deserialize(destString);
                    Dictionary<string, object> lEventInfo = (Dictionary<string, object>)lObject;
                    SCEventConfigManager.Instance.LoadFromJson(lEventInfo);
                lObject = null;
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
			}
			else
			{
				DebugLog.Log("Error : ...Loading event infos from JSON....");
			}
			
			yield return new WaitForSeconds(durInSec);
			
			
			destString = GET_CONTENT("assets/config/ch_infos.gz");
			if (destString.Length > 0)
			{
                try
                {
                    System.Object lObject = SCUtilities.Deserialize(destString);
                    Dictionary<string, object> lChefHatInfo = (Dictionary<string, object>)lObject;
                    SCChefHatsConfigManager.Instance.LoadFromJson(lChefHatInfo);
                    lObject = null;
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
			}
			else
			{
				DebugLog.Log("Error : ...Loading chefhats infos from JSON....");
			}
			yield return new WaitForSeconds(durInSec);
			
			
			destString = GET_CONTENT("assets/config/watch_cfg_info.gz");
			if (destString.Length > 0)
			{
			}
			else
			{
				DebugLog.Log("\nError : ...Loading chefhats infos from JSON....");
			}
			yield return new WaitForSeconds(durInSec);
			
			destString = GET_CONTENT("assets/config/misc_infos.gz");
			if (destString.Length > 0)
			{
                System.Object lObject = SCUtilities.Deserialize(destString);
                Dictionary<string, object> lMiscInfo = (Dictionary<string, object>)lObject;
                // Probability and hint-system setup share one try, so if
                // SCProbabilityConfigManager throws, the hint system is not initialized from this
                // file. The remaining managers each have their own try.
                try
                {
                    SCProbabilityConfigManager.Instance.LoadFromJson(lMiscInfo);
                    SCHintSystemConfigManager.Instance().InitFromJSON(lMiscInfo);
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
                try
                {
                    SCAdConfigManager.Instance.LoadFromJson(lMiscInfo);
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
				
                try
                {
                    SCAssetUpdater.Instance().InitFromConfig(lMiscInfo);
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
				
                try
                {
                    SCMysteryGiftBoxConfigManager.Instance.InitFromJSON(lMiscInfo);
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
				
                try
                {
                    SCTelraRaConfigManager.Instance().InitFromJSON(lMiscInfo);
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
                
                lMiscInfo = null;
			}
			else
			{
				DebugLog.Log("Error : ...Loading misc infos from JSON....");
			}
			
			yield return new WaitForSeconds(durInSec);
			
			destString = GET_CONTENT("assets/config/ftn_infos.gz");
			if (destString.Length > 0)
			{
                try
                {
                    System.Object lObject = SCUtilities.Deserialize(destString);
                    Dictionary<string, object> lFortuneInfo = (Dictionary<string, object>)lObject;
                    SCFortuneHutConfigManager.Instance.LoadFromJSON(lFortuneInfo);
                    lObject = null;
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
			}
			else
			{
				DebugLog.Log("Error : ...Loading fortune infos from JSON....");
			}
			
			yield return new WaitForSeconds(durInSec);
			
			destString = GET_CONTENT("assets/config/pp_infos.gz");
			if (destString.Length > 0)
			{
                try
                {
                    System.Object lObject = SCUtilities.Deserialize(destString);
                    Dictionary<string, object> lPoolPartyInfos = (Dictionary<string, object>)lObject;
                    SCPoolPartyConfigManager.Instance.LoadFromJson(lPoolPartyInfos);
                    lObject = null;
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
			}
			else
			{
				DebugLog.Log("Error : ...Loading pool party infos from JSON....");
			}
			
			yield return new WaitForSeconds(durInSec);
			destString = GET_CONTENT("assets/config/spl_evnt_goal_infos.gz");
			if (destString.Length > 0)
			{
                try
                {
                    System.Object lObject = SCUtilities.Deserialize(destString);
                    Dictionary<string, object> lSpecialEventGoalInfos = (Dictionary<string, object>)lObject;
                    SCSpecialEventGoalConfigManager.Instance.InitFromJSON(lSpecialEventGoalInfos);
                    lObject = null;
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
			}
			else
			{
				DebugLog.Log("Error : ...Loading special event goal infos from JSON....");
			}
			
			yield return new WaitForSeconds(durInSec);
			destString = GET_CONTENT("assets/config/daily_challenge_goal_infos.gz");
			if (destString.Length > 0)
			{
                try
                {
                    System.Object lObject = SCUtilities.Deserialize(destString);
                    Dictionary<string, object> lReversedChallengeGoalInfos = (Dictionary<string, object>)lObject;
                    SCDailyChallengeGoalConfigManager.Instance.InitFromJSON(lReversedChallengeGoalInfos);
                    lObject = null;
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
			}
			else
			{
				DebugLog.Log("Error : ...Loading special event goal infos from JSON....");
			}
			yield return new WaitForSeconds(durInSec);
			destString = GET_CONTENT("assets/config/cal_evnt_infos.gz");
			if (destString.Length > 0)
			{
                try
                {
                    System.Object lObject = SCUtilities.Deserialize(destString);
                    Dictionary<string, object> lDailyCalendarEventConfigInfos = (Dictionary<string, object>)lObject;
                    SCDailyCalendarEventConfigManager.Instance.InitFromJSON(lDailyCalendarEventConfigInfos);
                    lObject = null;
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
			}
			else
			{
				DebugLog.Log("\nError : ...Loading daily Calendar event infos from JSON...");
			}
			yield return new WaitForSeconds(durInSec);

            destString = GET_CONTENT("assets/config/chf_chall_evnt_infos.gz");
			if (destString.Length > 0)
			{
				try
				{
					System.Object lObject = SCUtilities.Deserialize(destString);
					Dictionary<string, object> lRevChefEventConfigInfo = (Dictionary<string, object>)lObject;
					SCRevChefChallengeConfigManager.Instance().InitFromJSON(lRevChefEventConfigInfo);
					lObject = null;
				}
				catch (Exception e)
				{
					HandleConfigLoadingException(e);
				}
			}
			else
			{
				DebugLog.Log("\nError : ...Loading Chef Challenge event infos from JSON...");
			}
			yield return new WaitForSeconds(durInSec);

			destString = GET_CONTENT("assets/config/com_evt_infos.gz");
			if (destString.Length > 0)
			{
				try
				{
					System.Object lObject = SCUtilities.Deserialize(destString);
					Dictionary<string, object> lCommunityEventConfigInfos = (Dictionary<string, object>)lObject;
					SCCommunityEventConfigManager.Instance.LoadFromJson(lCommunityEventConfigInfos);
					lObject = null;
				}
				catch (Exception e)
				{
					HandleConfigLoadingException(e);
				}
			}
			else
			{
				DebugLog.Log("\nError : ...Loading Community Event infos from JSON...");
			}
			yield return new WaitForSeconds(durInSec);

            destString = GET_CONTENT("assets/config/lodg_tip_info.gz");
			if (destString.Length > 0)
			{
				try
				{
					System.Object lObject = SCUtilities.Deserialize(destString);
					Dictionary<string, object> lTipConfigInfos = (Dictionary<string, object>)lObject;
					SCLoadingTipConfigManager.Instance().InitFromJson(lTipConfigInfos);
					lObject = null;
				}
				catch (Exception e)
				{
					HandleConfigLoadingException(e);
				}
			}
			else
			{
				DebugLog.Log("\nError : ...Loading Loading Tip infos from JSON...");
			}
			yield return new WaitForSeconds(durInSec);


			destString = GET_CONTENT("assets/config/vip_infos.gz");
            if (destString.Length > 0)
            {
                try
                {
                    System.Object lObject = SCUtilities.Deserialize(destString);
                    Dictionary<string, object> lVIPConfigInfos = (Dictionary<string, object>)lObject;
                    SCVIPConfigManager.Instance().LoadFromJson(lVIPConfigInfos);
                    lObject = null;
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
            }
            else
            {
                DebugLog.Log("\nError : ...Loading VIP infos from JSON...");
            }
			
            destString = GET_CONTENT("assets/config/v_ind_infos.gz");
            if (destString.Length > 0)
            {
                try
                {
                    System.Object lObject = SCUtilities.Deserialize(destString);
                    Dictionary<string, object> lVersionIndependentConfigInfos = (Dictionary<string, object>)lObject;
                    SCMusicConfigManager.Instance.LoadFromJson(lVersionIndependentConfigInfos);
                    lObject = null;
                }
                catch (Exception e)
                {
                    HandleConfigLoadingException(e);
                }
            }
            else
            {
                DebugLog.Log("Error : ...Loading Version Independent Infos from JSON....");
            }
			
            // Applies optional override files from the documents directory: order_ai_info,
            // joe_service_info and sales_info. For each file that exists, its JSON goes to the
            // matching managers. For each absent file, SetRobinhoodConfigOverrideCustomDimension
            // receives Default_Config. All three share one try, so an exception on an earlier file
            // skips the later ones.
            try
            {
                bool segOverride = false;

                string docPath = CPathUtilities.GetApplicationDocumentsDirectory();
                string path = docPath + "/order_ai_info";

                if (CPathUtilities.IsFileExistsAtPath(path))
                {
                    string jsonInfo = CFileManager.GetFileContent(path);
                    // The direct cast throws if the file's JSON is not an object, and control
                    // jumps to the catch below.
                    Dictionary<string, object> lOrderInfo = (Dictionary<string, object>)SCUtilities.Deserialize(jsonInfo);
                    SCGameVariablesConfigManager.Instance().LoadSegTarOverrideForOrderLogic(lOrderInfo);
                    segOverride = true;
                }
                
                if (false == segOverride)
                {
                    SCEventManager.Instance.SetRobinhoodConfigOverrideCustomDimension("Default_Config");
                }

                // Reset so the next file's presence is judged on its own.
                segOverride = false;

                path = docPath + "/joe_service_info";

                if (CPathUtilities.IsFileExistsAtPath(path))
                {
                    string jsonInfo = CFileManager.GetFileContent(path);
                    Dictionary<string, object> lOrderInfo = (Dictionary<string, object>)SCUtilities.Deserialize(jsonInfo);
                    SCOrderNowConfigManager.Instance.LoadSegTarOverrideForOrderNow(lOrderInfo);
                    SCGameVariablesConfigManager.Instance().LoadSegTarOverrideForOrderNow(lOrderInfo);
                    lOrderInfo = null;
                    segOverride = true;
                }

                if (false == segOverride)
                {
                    SCEventManager.Instance.SetRobinhoodConfigOverrideCustomDimension("Default_Config");
                }

                segOverride = false;

                path = docPath + "/sales_info";

                if (CPathUtilities.IsFileExistsAtPath(path))
                {
                    string jsonInfo = CFileManager.GetFileContent(path);
                    Dictionary<string, object> lOrderInfo = (Dictionary<string, object>)SCUtilities.Deserialize(jsonInfo);
                    SCGameVariablesConfigManager.Instance().LoadSegTarOverrideForSales(lOrderInfo);
                    lOrderInfo = null;
                    segOverride = true;
                }

                if (false == segOverride)
                {
                    SCEventManager.Instance.SetRobinhoodConfigOverrideCustomDimension("Default_Config");
                }   
            }
            catch (Exception e)
            {
                HandleConfigLoadingException(e);
            }
			
			// Set even when earlier steps failed, because those failures were handled and the
			// coroutine went on. After this, a call to LoadGameConfig or RequestForGameConfig with
			// nothing to download only signals completion.
			mIsGameConfigLoaded = true;
			bool shouldSendEvent = false;
			
			// The event goes out on the first run, when no config_id is stored, or when the id has
			// changed. For example, stored 1 with mConfigId 2 sends the event and stores 2, while
			// stored 2 sends nothing.
			if (PlayerPrefs.HasKey("config_id"))
			{
				int playerConfigId = PlayerPrefs.GetInt("config_id");
				if (playerConfigId != GetConfigId())
				{
					shouldSendEvent = true;
					PlayerPrefs.SetInt("config_id", mConfigId);
				}
			}
			else {
				shouldSendEvent = true;
				PlayerPrefs.SetInt("config_id", mConfigId);
			}
			
			// Forces a collection after the large parsed objects have been dropped by the
			// assignments to null in the steps above.
			GC.Collect();
			
			if (shouldSendEvent)
			{
				SCEventManager.Instance.SendConfigSelectionEvent(GetConfigId());
			}
			
			// The custom dimension is set on every load, unlike the selection event above.
			SCEventManager.Instance.SetGameConfigCustomDimension(GetConfigId());
          
            try
            {
                // The 0.2 s delay matches the other places where completion is signalled. A throw
                // here is reported rather than ending the coroutine.
                CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(new CSelector(SCGameObjectManager.Instance.GetTileMapScene().GameConfiLoadingCompleted),
                    SCGameObjectManager.Instance.GetTileMapScene(), 0.2f);
            }
            catch (Exception e)
            {
                HandleConfigLoadingException(e);
            }
            
			Resources.UnloadUnusedAssets();
            yield return null;
		}
		
		/// <summary>
		/// Logs the message, reports it as a server event and shows an error alert whose code
		/// depends on how many exceptions came before. This class only ever increments the count,
		/// so the first exception shows alert 221 and every later one, across all loads, shows 222.
		/// </summary>
		public void HandleConfigLoadingException(System.Exception e)
		{
			DebugLog.Log(e.Message);
			StackTrace trace = new StackTrace();
			List<string> serverEvents = new List<string>();
			// Frame 0 of a StackTrace built here is this method itself, so its name is the first
			// item sent.
			serverEvents.Add(trace.GetFrame(0).GetMethod().Name);
			serverEvents.Add(e.Message);
			SCEventManager.Instance.SendServerEvent(serverEvents);
			++mConfigReloadCount;
			
			if (mConfigReloadCount == 1)
			{
				SCStarChefDelegate.Instance().ShowLoadingErrorAlert(221);
			}
			else
			{
				SCStarChefDelegate.Instance().ShowLoadingErrorAlert(222);
			}
		}
		
		/// <summary>
		/// Reads the gzip language file for the given code and passes it to SCTextConfigManager
		/// only if it parses as a JSON array. Any other shape is dropped without a log. There is no
		/// try here, so a Deserialize failure reaches the caller; in the coroutine the call sits
		/// inside a try.
		/// </summary>
		public void LoadAndExtractLocalization(string inLanguage)
		{
			string language = inLanguage;
			string localizeFile = "assets/config/language_" + language + ".gz";
			string destString = GET_CONTENT(localizeFile);
			if (destString.Length > 0)
			{
				System.Object lObject = SCUtilities.Deserialize(destString);
				if (lObject!= null && lObject is List<object>)
				{
					SCTextConfigManager.Instance().InitLocalizationTextFromJSON((List<object>)lObject);
				}
				lObject = null;
			}
			else{
				DebugLog.Log("Error : ...Loading localization config details from JSON....");
			}
		}
		
		/// <summary>
		/// Loads only the device's text details into SCTextConfigManager, the same work as the
		/// coroutine's text step. It runs synchronously and without a try, so a parse or cast
		/// failure reaches the caller.
		/// </summary>
		public void LoadTextDetails()
		{
			string destString = string.Empty;
			if (SCUtilities.GetDeviceType() != (int)SCDeviceType.iPad)
			{
				destString = GET_CONTENT("assets/config/text_data_iphone.gz");
			}
			else
			{
				destString = GET_CONTENT("assets/config/text_data_ipad.gz");
			}
			if (destString.Length > 0)
			{
				List<object> lListTemp = (List<object>)SCUtilities.Deserialize(destString);
				SCTextConfigManager.Instance().InitFromJSON(lListTemp);
				
				destString = null;
				lListTemp = null;
			}
			else{
				DebugLog.Log("\nError : ...Loading text config details from JSON....");
			}
		}
		
		/// <summary>
		/// Server keys whose local file needs replacing: second-column table keys, text_details or
		/// a language code.
		/// </summary>
		protected System.Collections.Generic.List<string>			mNeededConfigs;
		protected double											mConfigVersion;
		
		/// <summary>
		/// Sent as "group"; zero until SetInAppSegGroupId is called.
		/// </summary>
		protected int mSegGroupId;
		protected int mConfigId;
		/// <summary>
		/// Set at the end of LoadGameConfigFromFile; nothing in this class sets it back to false.
		/// </summary>
		protected bool mIsGameConfigLoaded;
		
		protected bool mIsLocalizationLoadNeeded;
		
		protected string[,] kConfigPathMaps;
		protected string[,] kTextDetailsMap;
		
		/// <summary>
		/// Counts the exceptions reported through HandleConfigLoadingException, starting from the
		/// default of zero.
		/// </summary>
		private int mConfigReloadCount;
		
	}
}

/*
 * Stores and reads the app's persistent player settings through Unity's PlayerPrefs, with one
 * shared instance created lazily by Instance. Boolean settings are saved as the ints 1 or 0, and
 * each getter supplies its own default when its key has never been written. Three public int
 * fields hold the last 0/1 value read or written for their flags. The two Apple Music setters
 * write only when the key is missing or the value changes, and each write also sends an event
 * through SCEventManager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace StarChef {
		public class PlayerPrefsManager {
				public int doubleTapReqForPlayer;
				public int ghostAppearedOnce;
				public int mCanInitializeEvents;

				/// <summary>
				/// Shared instance, created on the first call to Instance and reused after that.
				/// </summary>
				private static PlayerPrefsManager _instance;

				public PlayerPrefsManager() {
						// default value of all PlayerPrefs values
						doubleTapReqForPlayer = 0;
						ghostAppearedOnce = 0;
						mCanInitializeEvents = 0;
				}

				public static PlayerPrefsManager Instance() {
						if(_instance == null) {
								_instance = new PlayerPrefsManager();
						}
						return _instance;
				}

				/// <summary>
				/// Null or empty codes are ignored, so any code stored earlier stays in place.
				/// </summary>
				public void SetCountryCode(string inCode) {
						if(!string.IsNullOrEmpty(inCode)) {
								PlayerPrefs.SetString("country_code", inCode);
						}
				}

				/// <summary>
				/// Returns an empty string when no code has ever been stored.
				/// </summary>
				public string GetCountryCode() {
						if(PlayerPrefs.HasKey("country_code")) {
								return PlayerPrefs.GetString("country_code");
						}
						return string.Empty;
				}

				public void SetDoubleTapRequirementForPlayer(bool state) {
						doubleTapReqForPlayer = (state == true) ? 1 : 0;
						PlayerPrefs.SetInt("double_tap_req", doubleTapReqForPlayer);
				}

				public bool GetDoubleTapRequirementForPlayer() {    // First Launch

						// Starts at 0 so a missing key reads as false. Any nonzero stored int
						// converts to true.
						doubleTapReqForPlayer = 0;

						if(PlayerPrefs.HasKey("double_tap_req")) { // Return Launch
								doubleTapReqForPlayer = PlayerPrefs.GetInt("double_tap_req");
						}

						return Convert.ToBoolean(doubleTapReqForPlayer);
				}

				public void EnableThemeMusic(bool state) {
						int isEnabled = (state == true) ? 1 : 0;
						PlayerPrefs.SetInt("thm_msc_enabled", isEnabled);
				}

				public bool IsThemeMusicEnabled() {
						// Theme music counts as enabled until it is explicitly turned off.
						int isEnabled = 1;

						if(PlayerPrefs.HasKey("thm_msc_enabled")) {
								isEnabled = PlayerPrefs.GetInt("thm_msc_enabled");
						}

						return Convert.ToBoolean(isEnabled);
				}

				public void SetHintSystemEnabled(bool state) {
						int isEnabled = (state == true) ? 1 : 0;
						PlayerPrefs.SetInt("hnt_sys_enab", isEnabled);
				}

				public bool GetHintSystemEnabled() {
						// Hints count as enabled until a value has been stored.
						bool isHintEnabled = true;

						if(PlayerPrefs.HasKey("hnt_sys_enab")) {
								isHintEnabled = Convert.ToBoolean(PlayerPrefs.GetInt("hnt_sys_enab"));
						}

						return isHintEnabled;
				}

				public void SetCanPlayAppleMusicCatalog(bool canPlay) {
						// The event is sent and the value saved only on the first call or when the
						// value changes. For example, with 1 stored, calling with true does
						// nothing.
						if(!PlayerPrefs.HasKey("can_ply_apl_msc_cat") || (canPlay != Convert.ToBoolean(PlayerPrefs.GetInt("can_ply_apl_msc_cat")))) {
								SCEventManager.Instance.SendAppleMusicCatalogPlaybackEvent(canPlay);
								PlayerPrefs.SetInt("can_ply_apl_msc_cat", (canPlay == true) ? 1 : 0);
						}
				}

				public void SetAppleMusicDailyRecommendationsEnabled(bool state) {
						if(!PlayerPrefs.HasKey("apl_msc_dly_rec_enbld") || (state != Convert.ToBoolean(PlayerPrefs.GetInt("apl_msc_dly_rec_enbld")))) {
								SCEventManager.Instance.SendDailyRecommendationsEvent(state);
								PlayerPrefs.SetInt("apl_msc_dly_rec_enbld", (state == true) ? 1 : 0);
						}
				}

				public bool IsAppleMusicDailyRecommendationsEnabled() {
						bool enabled = true;

						// On the first read, true is written through the setter. This also sends
						// the daily recommendations event once, and later reads only load the
						// stored value.
						if(PlayerPrefs.HasKey("apl_msc_dly_rec_enbld")) {
								enabled = Convert.ToBoolean(PlayerPrefs.GetInt("apl_msc_dly_rec_enbld"));
						} else {
								SetAppleMusicDailyRecommendationsEnabled(true);
						}

						return enabled;
				}

				public void SetAppleMusicDailyRecommendationsTime(int time) {
						PlayerPrefs.SetInt("apl_msc_dly_rec_time", time);
				}

				public int GetAppleMusicDailyRecommendationsTime() {
						// Reads as 0 until a time has been stored.
						int time = 0;

						if(PlayerPrefs.HasKey("apl_msc_dly_rec_time")) {
								time = PlayerPrefs.GetInt("apl_msc_dly_rec_time");
						}

						return time;
				}

				public void SetGiftCollectionPointForHalloween(float x, float y) {
						PlayerPrefs.SetFloat("gift_position_x", x);
						PlayerPrefs.SetFloat("gift_position_y", y);
				}

				public List<float> GetGiftCollectionPointForHalloween() {
						// Index 0 holds x and index 1 holds y. PlayerPrefs.GetFloat returns 0 for
						// a missing key, so a point that was never set reads as (0, 0).
						List<float> giftPosition = new List<float>() { PlayerPrefs.GetFloat("gift_position_x"), PlayerPrefs.GetFloat("gift_position_y") };
						return giftPosition;
				}

				public void SetHasHalloweenGhostAppeared(bool state) {
						ghostAppearedOnce = (state == true) ? 1 : 0;
						PlayerPrefs.SetInt("ghost_appeared", ghostAppearedOnce);
				}

				public bool GetHasHalloweenGhostAppeared() {
						// As with the double tap flag, a missing key reads as false and updates
						// the field to 0.
						ghostAppearedOnce = 0;

						if(PlayerPrefs.HasKey("ghost_appeared")) {
								ghostAppearedOnce = PlayerPrefs.GetInt("ghost_appeared");
						}

						return Convert.ToBoolean(ghostAppearedOnce);
				}

				public void SetSelectedServer(string serverName) {
						PlayerPrefs.SetString("srvr_nam", serverName);
				}

				/// <summary>
				/// Reports whether the argument matches the stored server name. With nothing
				/// stored, only the literal fallback name below matches.
				/// </summary>
				public bool GetSelectedServer(string server) {
						string serverName = "SC_DEV_SERVER_URL";
						bool serverFound = false;

						if(PlayerPrefs.HasKey("srvr_nam")) {
								serverName = PlayerPrefs.GetString("srvr_nam");
						}

						if(server == serverName) {
								serverFound = true;
						}


						return serverFound;
				}

				public void SetCanInitializeEvents(bool value) {
					mCanInitializeEvents = (value == true) ? 1 : 0;
						PlayerPrefs.SetInt("can_initialize", mCanInitializeEvents);
				}

				public bool CanInitializeEvents() {
						// Starts at 0, so event initialization stays off until
						// SetCanInitializeEvents(true) has been saved.
						mCanInitializeEvents = 0;

						if(PlayerPrefs.HasKey("can_initialize")) {
							mCanInitializeEvents = PlayerPrefs.GetInt("can_initialize");
						}

						return Convert.ToBoolean(mCanInitializeEvents);
				}
		}
}

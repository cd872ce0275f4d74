/*
 * Caches six device preference flags in memory, backed by Unity PlayerPrefs under the string keys
 * declared at the top. The constructor sets defaults and then calls UpdateInfo, which reloads
 * every flag from PlayerPrefs. Each setter updates its cached field and writes 1 or 0 under the
 * matching key, so getters reflect changes without rereading storage. Instance lazily creates one
 * shared object on first access.
 */
using UnityEngine;

namespace StarChef{
	public class SCDeviceProfileManager {
	
		public readonly string gCanRegisterPushNotification ="can_register_push_notification";

		public readonly string gHasBlockedPushNotification ="has_blocked_push_notification";
			
		public readonly string gIsRegisteredToGameCenter ="is_registered_to_gamecenter";

		public readonly string gCanPlayMusic ="can_play_music";

		public readonly string gCanPlaySound  ="can_play_sound";

		public readonly string gIsRegisteredToRobinhood  ="is_registered_to_robinhood";

		private bool mCanRegisterPushNotification;
		private bool mHasBlockedPushNotification;
		private bool mIsRegisteredToGameCenter;
		private bool mCanPlaySound;
		private bool mCanPlayMusic; 
		private bool mIsRegisteredForRobinhoodPushNotifications;
		private static SCDeviceProfileManager instance;

		public SCDeviceProfileManager()
		{		
			// These defaults match the PlayerPrefs fallbacks used in UpdateInfo, which overwrites
			// them right away.
			mCanRegisterPushNotification = true;
			mHasBlockedPushNotification = false;
			mIsRegisteredToGameCenter = false;
			mCanPlaySound = true;
			mCanPlayMusic = true;
			mIsRegisteredForRobinhoodPushNotifications = false;
			
			UpdateInfo();
		}
		
		public static SCDeviceProfileManager Instance{
			get { 
				if(instance == null){
					instance = new SCDeviceProfileManager();
				}
				return instance; 
			}
		}

		public bool GetCanRegisterPushNotification()
		{
			return mCanRegisterPushNotification;
		}

		public bool GetHasBlockedPushNotification()
		{
			return mHasBlockedPushNotification;
		}

		public bool GetIsRegisteredToGameCenter()
		{
			return mIsRegisteredToGameCenter;
		}

		public bool GetCanPlaySound()
		{
			return mCanPlaySound;
		}

		public bool GetCanPlayMusic()
		{
			return mCanPlayMusic;
		}
		
		~SCDeviceProfileManager(){
		}


		public void UpdateInfo()
		{
			// Any stored int above zero counts as true, so a stored 2 gives true and a stored 0
			// gives false. A missing key falls back to the second argument: push registration,
			// music and sound default to on, while blocked, Game Center and Robinhood default to
			// off.
			mCanRegisterPushNotification = ( PlayerPrefs.GetInt(gCanRegisterPushNotification,1) > 0 );

			mHasBlockedPushNotification = ( PlayerPrefs.GetInt(gHasBlockedPushNotification,0) > 0 );
			
			mCanPlayMusic = ( PlayerPrefs.GetInt(gCanPlayMusic,1) > 0 );
			
			mCanPlaySound = ( PlayerPrefs.GetInt(gCanPlaySound,1) > 0 );
			
			mIsRegisteredToGameCenter = ( PlayerPrefs.GetInt(gIsRegisteredToGameCenter,0) > 0 );

			mIsRegisteredForRobinhoodPushNotifications = ( PlayerPrefs.GetInt(gIsRegisteredToRobinhood,0) > 0 );

		}

		public void SetCanRegisterPushNotification(bool inState)
		{
			// The previous state is captured so the notification setup below runs only when the
			// flag changes.
			bool wasEnabled = GetCanRegisterPushNotification();
			mCanRegisterPushNotification = inState;
			
			PlayerPrefs.SetInt(gCanRegisterPushNotification, inState ? 1 : 0);
			
			// Runs only on a false-to-true change: the shared notification objects are created,
			// then all local notifications are cleared. Setting true when already true, or setting
			// false, skips this.
			if (inState && true != wasEnabled) {
				NotificationInterface.SharedInstance ();

				LocalNotifications.SharedInstance();
				LocalNotifications.ClearAllNotification();
			}
		}

		public void SetHasBlockedPushNotification(bool inState)
		{
			mHasBlockedPushNotification = inState;
			
			PlayerPrefs.SetInt(gHasBlockedPushNotification, inState ? 1:0);
		}

		/// <summary>
		/// Only ever sets the flag to true, and no method here clears it.
		/// </summary>
		public void SetRegisterToGameCenter()
		{
			mIsRegisteredToGameCenter = true;
			PlayerPrefs.SetInt(gIsRegisteredToGameCenter,1);
		}

		public void SetCanPlayMusic(bool inState)
		{
			mCanPlayMusic = inState;
			
			PlayerPrefs.SetInt(gCanPlayMusic, inState ? 1:0);
		}

		public void SetCanPlaySound(bool inState)
		{
			mCanPlaySound = inState;
			
			PlayerPrefs.SetInt(gCanPlaySound, inState ? 1:0);
		}

		public bool IsiOSVersionGreaterThanTen()
		{
			return false;
		}

		public bool GetIsRegisteredForRobinhoodPushNotifications()
		{
			return mIsRegisteredForRobinhoodPushNotifications;
		}

		public void SetIsRegisteredForRobinhoodPushNotifications(bool inState)
		{
			mIsRegisteredForRobinhoodPushNotifications = inState;
			
			PlayerPrefs.SetInt(gIsRegisteredToRobinhood, inState ? 1 : 0);
		}
	}
}

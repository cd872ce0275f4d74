using System;
using System.Linq;
using UnityEngine;

namespace AppleMusic
{
    public class AppleMusicManager : MonoBehaviour
    {	
		#region Singleton
		
		public AppleMusicManager ()
		{
			// The instance is set in the constructor rather than in Awake, so the last constructed
			// component wins and Instance refers to it even before Awake or Start runs.
			instance = this;
		}

        /// <summary>
        /// Start always calls Initialize, so an explicit call from game code makes Initialize run
        /// twice; Initialize has to tolerate repeated calls.
        /// </summary>
        void Start()
        {
            // Force initialize to prevent bad implementations by forgetting to call it.
            Initialize();
        }

		private static AppleMusicManager instance = null;
		public static AppleMusicManager Instance {
			get {
				// Returns null until some AppleMusicManager component has been constructed;
				// callers that run before the component exists must check for that.
				return instance;
			}
		}

		#endregion

		#region API Public Methods
		
		public bool IsAppleMusicAvailable()
		{
			return false;
		}

        public void Initialize()
        {
            
        }

		public void SetDeveloperToken(string inDeveloperToken)
		{
			// Null or empty tokens are ignored, so passing one never clears a token set earlier.
			if (!string.IsNullOrEmpty(inDeveloperToken))
			{
			}
		}

        public void SetAppleMusicAffiliateToken(string inToken)
        {
            if (!string.IsNullOrEmpty(inToken))
            {
            }
        }

        public void SetAppleMusicCampaignToken(string inToken)
        {
            if (!string.IsNullOrEmpty(inToken))
            {
            }
        }

        public void RequestCloudServiceAuthorization()
		{
		}

		public void ShowAppleMusicUI()
		{
		}

        public void LoadRecommendedResources(string data)
        {
        }
		
		public void PlayRandomRecommendedResource()
		{
		}

		public void PlayPreviousResources()
		{
		}

		public void PlayResourceWithId(string resourceId)
		{
		}

		public bool CanPlayMusicCatalog()
		{
			return false;
		}

		public bool CanSubscribeMusicCatalog()
		{
			return false;
		}

		public CloudServiceAuthorizationStatus GetCloudServiceAuthorizationStatus()
		{
			// On this build the status is always NotDetermined, so callers that wait for an
			// authorized status never proceed.
			return CloudServiceAuthorizationStatus.CloudServiceAuthorizationStatusNotDetermined;
		}

        public int GetCloudServiceCapabilities()
        {
            // Returns a capability bit set; zero means no capability flags are set.
            return 0;
        }

		public void OpenApplicationMediaSettings()
		{
		}

        public bool SecondaryAudioShouldBeSilencedHint()
        {
			return false;
        }

		public AppleMusicPlaybackState GetPlaybackState()
		{
			// Always Stopped on this build, so IsPlayingMusic depends only on the silence hint,
			// which is also false here.
			return AppleMusicPlaybackState.AppleMusicPlaybackStateStopped;
		}

		public bool IsPlayingMusic()
		{
			// Music counts as playing either when the reported state is Playing or when the system
			// hints that secondary audio should be silenced, so the game can mute its own music in
			// both cases.
			return GetPlaybackState() == AppleMusicPlaybackState.AppleMusicPlaybackStatePlaying
				|| SecondaryAudioShouldBeSilencedHint();
		}

		public void Play()
		{
		}

		public void Pause()
		{
		}

		/// <summary>
		/// Raises the authorization completed callback.
		/// It can be called multiple times on the same session. The OS will trigger this event once and keep updating
		/// this result if needed e.g if user cancel suscription.
		/// If you want to have one event firing only use a dirty bool for example.
		/// </summary>
		public event Action<string> onRequestAuthorizationCompletedEvent
		{
			add
			{
				// Checking the invocation list first makes adding the same handler twice a no-op,
				// so each handler runs at most once per raise however often a caller subscribes.
				if (_onRequestAuthorizationCompleted == null || !_onRequestAuthorizationCompleted.GetInvocationList().Contains(value))
				{
					_onRequestAuthorizationCompleted += value;
				}
			}

			remove
			{
				// Removing a handler that was never added leaves the list untouched; the null
				// check is needed because GetInvocationList cannot be called on an empty event.
				if (_onRequestAuthorizationCompleted != null && _onRequestAuthorizationCompleted.GetInvocationList().Contains(value))
				{
					_onRequestAuthorizationCompleted -= value;
				}
			}
		}

		private event Action<string> _onRequestAuthorizationCompleted;

		public void OnRequestAuthorizationCompleted(string status)
		{
			// Raising with no subscribers does nothing, so the native side may report status
			// before any handler is attached.
			if (_onRequestAuthorizationCompleted != null)
			{
				_onRequestAuthorizationCompleted(status);
			}
		}

		/// <summary>
		/// Raises the capabilities request completed callback.
		/// It can be called multiple times on the same session. The OS will trigger this event once and keep updating
		/// this result if needed e.g if user cancel suscription.
		/// If you want to have one event firing only use a dirty bool for example.
		/// </summary>
		public event Action<string> onRequestCapabilitiesCompletedEvent
		{
			add
			{
				// Same duplicate guard as the authorization event: a handler subscribed twice
				// still runs once per raise.
				if (_onRequestCapabilitiesCompleted == null || !_onRequestCapabilitiesCompleted.GetInvocationList().Contains(value))
				{
					_onRequestCapabilitiesCompleted += value;
				}
			}

			remove
			{
				if (_onRequestCapabilitiesCompleted != null && _onRequestCapabilitiesCompleted.GetInvocationList().Contains(value))
				{
					_onRequestCapabilitiesCompleted -= value;
				}
			}
		}
		
		private event Action<string> _onRequestCapabilitiesCompleted;
		
		public void OnRequestCapabilitiesCompleted(string status)
		{
			if (_onRequestCapabilitiesCompleted != null)
			{
				_onRequestCapabilitiesCompleted(status);
			}
		}
		
		/// <summary>
		/// Raises the application did became active event.
		/// Used on iOS to know when device has left the application to registering phone setting changes.
		/// </summary>
		public event Action<string> onApplicationDidBecomeActive
		{
			add
			{
				// Same duplicate guard: each handler runs at most once per raise.
				if (_onApplicationDidBecomeActive == null || !_onApplicationDidBecomeActive.GetInvocationList().Contains(value))
				{
					_onApplicationDidBecomeActive += value;
				}
			}
			
			remove
			{
				if (_onApplicationDidBecomeActive != null && _onApplicationDidBecomeActive.GetInvocationList().Contains(value))
				{
					_onApplicationDidBecomeActive -= value;
				}
			}
		}
		
		private event Action<string> _onApplicationDidBecomeActive;
		
		public void OnApplicationDidBecomeActive(string data)
		{
			if (_onApplicationDidBecomeActive != null)
			{
				_onApplicationDidBecomeActive(data);
			}
		}

		/// <summary>
		/// Recommended resource prepared to play event.
		/// The prepareToPlay delay can take sometimes so it takes a callback.
		/// </summary>
		public event Action<string> onRecommendedResourcePreparedToPlay
		{
			add
			{
				// Same duplicate guard: each handler runs at most once per raise.
				if (_onRecommendedResourcePreparedToPlay == null || !_onRecommendedResourcePreparedToPlay.GetInvocationList().Contains(value))
				{
					_onRecommendedResourcePreparedToPlay += value;
				}
			}
			
			remove
			{
				if (_onRecommendedResourcePreparedToPlay != null && _onRecommendedResourcePreparedToPlay.GetInvocationList().Contains(value))
				{
					_onRecommendedResourcePreparedToPlay -= value;
				}
			}
		}
		
		private event Action<string> _onRecommendedResourcePreparedToPlay;
		
		/// <summary>
		/// The payload is passed through to handlers unchanged; handlers parse it themselves.
		/// </summary>
		public void OnRecommendedResourcePreparedToPlay(string resourceJSON)
		{
			if (_onRecommendedResourcePreparedToPlay != null)
			{
				_onRecommendedResourcePreparedToPlay(resourceJSON);
			}
		}

		/// <summary>
		/// Raises the music player playback state did change event.
		/// Use this event to know native playback state of music player in iOS / Android.
		/// </summary>
		public event Action<string> onMusicPlayerControllerPlaybackStateDidChangeEvent
		{
			add
			{
				// Same duplicate guard: each handler runs at most once per raise.
				if (_onMusicPlayerControllerPlaybackStateDidChange == null || !_onMusicPlayerControllerPlaybackStateDidChange.GetInvocationList().Contains(value))
				{
					_onMusicPlayerControllerPlaybackStateDidChange += value;
				}
			}
			
			remove
			{
				if (_onMusicPlayerControllerPlaybackStateDidChange != null && _onMusicPlayerControllerPlaybackStateDidChange.GetInvocationList().Contains(value))
				{
					_onMusicPlayerControllerPlaybackStateDidChange -= value;
				}
			}
		}
		
		private event Action<string> _onMusicPlayerControllerPlaybackStateDidChange;
		
		public void OnMusicPlayerControllerPlaybackStateDidChange(string state)
		{
			if (_onMusicPlayerControllerPlaybackStateDidChange != null)
			{
				_onMusicPlayerControllerPlaybackStateDidChange(state);
			}
		}

		/// <summary>
		/// Raises the audio session silence secondary audio hint notification event.
		/// Triggered when a music session is interupted by secondary audio playback
		/// e.g when user came back to the game AND when music notification is lost.
		/// </summary>
		public event Action<string> onAudioSessionSilenceSecondaryAudioHintNotification
		{
			add
			{
				// Same duplicate guard: each handler runs at most once per raise.
				if (_onAudioSessionSilenceSecondaryAudioHintNotification == null || !_onAudioSessionSilenceSecondaryAudioHintNotification.GetInvocationList().Contains(value))
				{
					_onAudioSessionSilenceSecondaryAudioHintNotification += value;
				}
			}
			
			remove
			{
				if (_onAudioSessionSilenceSecondaryAudioHintNotification != null && _onAudioSessionSilenceSecondaryAudioHintNotification.GetInvocationList().Contains(value))
				{
					_onAudioSessionSilenceSecondaryAudioHintNotification -= value;
				}
			}
		}
		
		private event Action<string> _onAudioSessionSilenceSecondaryAudioHintNotification;

		public void OnAudioSessionSilenceSecondaryAudioHintNotification(string data)
		{
			if (_onAudioSessionSilenceSecondaryAudioHintNotification != null)
			{
				_onAudioSessionSilenceSecondaryAudioHintNotification(data);
			}
		}

        #endregion
    }
}

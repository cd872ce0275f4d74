/*
 * Plays the game's sound effects and background music, and keeps the music out of the way of Apple
 * Music playback. Static play methods load a clip from the sound asset bundle, fall back to
 * Resources, and play it on AudioSource objects that are created on first use and parented under
 * the interface utility parent. One-shot effects share one source, looping effects get one source
 * per file name, and music has its own source. Effect clips are cached by file name in the
 * singleton's pool, while music clips are loaded on every play call. Initialize hooks the
 * instance's handlers to AppleMusicManager events, which pause or resume game music and show Apple
 * Music prompts on the main scene.
 */
using UnityEngine;
using Neuron;
using System.Collections.Generic;
using StarChef;
using AppleMusic;

namespace StarChef
{
    public class SCAudioManager
    {   
        /// <summary>
        /// Lazily created holders for the music source and the one-shot effect source; Unity's null
        /// check treats a destroyed object as null, so the getters rebuild it.
        /// </summary>
        static GameObject mMusicObjectInstance = null;
        static GameObject mSFXObjectInstance = null;
        /// <summary>
        /// Cache of loaded effect clips keyed by the file name passed in; only the effect methods
        /// fill it, and only with clips that actually loaded.
        /// </summary>
        public Dictionary<string, AudioClip> mMusicPool;
        /// <summary>
        /// One GameObject with its own AudioSource per looping effect name, kept after stopping so
        /// the same source is reused.
        /// </summary>
        public Dictionary<string, GameObject> mRepeatSFXPool;
        static SCAudioManager instance = null;

        /// <summary>
        /// Created on first access; the constructor is public too, so other instances can exist,
        /// but the static methods always use this one.
        /// </summary>
        public static SCAudioManager Instance
        {
            get
            {
                if (instance == null) 
                                instance = new SCAudioManager ();
                        return instance;
            }
        }

        public SCAudioManager()
        {
            mMusicPool = new Dictionary<string, AudioClip>();
            mRepeatSFXPool = new Dictionary<string, GameObject>();
        }
        
        /// <summary>
        /// Detaches the handlers that Initialize attached and empties both pools.
        /// </summary>
        ~SCAudioManager()
        {
            if(AppleMusicManager.Instance != null)
            {
                AppleMusicManager.Instance.onRequestAuthorizationCompletedEvent -= OnRequestAuthorizationCompleted;
                AppleMusicManager.Instance.onRequestCapabilitiesCompletedEvent -= OnRequestCapabilitiesCompleted;
                AppleMusicManager.Instance.onRecommendedResourcePreparedToPlay -= OnRecommendedResourcePreparedToPlay;
                AppleMusicManager.Instance.onMusicPlayerControllerPlaybackStateDidChangeEvent -= OnMusicPlayerControllerPlaybackStateDidChangeEvent;
                AppleMusicManager.Instance.onAudioSessionSilenceSecondaryAudioHintNotification -= OnAudioSessionSilenceSecondaryAudioHintNotification;
                AppleMusicManager.Instance.onApplicationDidBecomeActive -= OnApplicationDidBecomeActive;
            }

            mMusicPool.Clear();
            mRepeatSFXPool.Clear();
        }
        /// <summary>
        /// Each handler is removed before it is added, so calling Initialize more than once leaves
        /// exactly one subscription per event; removing a handler that was never added has no
        /// effect. Nothing is hooked if AppleMusicManager.Instance is null.
        /// </summary>
        public void Initialize()
        {
            if(AppleMusicManager.Instance != null)
            {
                AppleMusicManager.Instance.onRequestAuthorizationCompletedEvent -= OnRequestAuthorizationCompleted;
                AppleMusicManager.Instance.onRequestAuthorizationCompletedEvent += OnRequestAuthorizationCompleted;

                AppleMusicManager.Instance.onRequestCapabilitiesCompletedEvent -= OnRequestCapabilitiesCompleted;
                AppleMusicManager.Instance.onRequestCapabilitiesCompletedEvent += OnRequestCapabilitiesCompleted;

                AppleMusicManager.Instance.onRecommendedResourcePreparedToPlay -= OnRecommendedResourcePreparedToPlay;
                AppleMusicManager.Instance.onRecommendedResourcePreparedToPlay += OnRecommendedResourcePreparedToPlay;
                
                AppleMusicManager.Instance.onMusicPlayerControllerPlaybackStateDidChangeEvent -= OnMusicPlayerControllerPlaybackStateDidChangeEvent;
                AppleMusicManager.Instance.onMusicPlayerControllerPlaybackStateDidChangeEvent += OnMusicPlayerControllerPlaybackStateDidChangeEvent;

                AppleMusicManager.Instance.onAudioSessionSilenceSecondaryAudioHintNotification -= OnAudioSessionSilenceSecondaryAudioHintNotification;
                AppleMusicManager.Instance.onAudioSessionSilenceSecondaryAudioHintNotification += OnAudioSessionSilenceSecondaryAudioHintNotification;

                AppleMusicManager.Instance.onApplicationDidBecomeActive -= OnApplicationDidBecomeActive;
                AppleMusicManager.Instance.onApplicationDidBecomeActive += OnApplicationDidBecomeActive;
            }
        }
        static AudioSource GetBackgroundMusicSource()
        {
            if (mMusicObjectInstance == null)
            {
                mMusicObjectInstance = getAnObject("Background Music");
            }   

            return mMusicObjectInstance.GetComponent<AudioSource>();
        }

        /// <summary>
        /// Makes a named GameObject carrying an AudioSource, parented under the interface utility
        /// parent.
        /// </summary>
        static GameObject getAnObject(string inName)
        {
            GameObject new_object = new GameObject (inName);
            
            GameObject dontDestroy = InterfaceUtility.GetInterfaceUtilityParent();
            new_object.transform.SetParent (dontDestroy.transform);
            
            new_object.AddComponent<AudioSource>();
            
            return new_object;
        }

        /// <summary>
        /// All one-shot effects play through this single source, so starting a new effect replaces
        /// the clip of one that is still playing.
        /// </summary>
        static AudioSource GetSFXMusicSource()
        {
            if (mSFXObjectInstance == null)
            {
                mSFXObjectInstance = getAnObject("SFX Manager");
            }   

            return mSFXObjectInstance.GetComponent<AudioSource>();
        }

        /// <summary>
        /// Does nothing when the device profile disallows sound. The clip for a name such as click
        /// is looked up in the cache, then at assets/sfx/click in the sound asset bundle, then at
        /// the same path in Resources.
        /// </summary>
        public static void SC_PLAY_SFX(string inFile)
        {
            if(SCDeviceProfileManager.Instance.GetCanPlaySound())
            {
                SCAudioManager audioManagerInstance = SCAudioManager.Instance;
                AudioClip new_audioClip = null;

                if(audioManagerInstance.mMusicPool.ContainsKey(inFile))
                {
                    new_audioClip = audioManagerInstance.mMusicPool[inFile];
                }
                else 
                {
                    new_audioClip = CAssetBundleManager.Instance.LoadAssetFromSoundAssetBundle("assets/sfx/" + inFile, typeof(AudioClip)) as AudioClip;

                    if(new_audioClip==null)
                    {
                        new_audioClip = Resources.Load("assets/sfx/" + inFile, typeof(AudioClip)) as AudioClip;                    
                    }

                    // Only a loaded clip is cached, so a missing file is searched for again on
                    // every call.
                    if(new_audioClip)
                    {
                        audioManagerInstance.mMusicPool.Add(inFile, new_audioClip);
                    }
                }

                if(new_audioClip)
                {
                    GetSFXMusicSource().clip = new_audioClip;
                    GetSFXMusicSource().loop = false;
                    GetSFXMusicSource().Play();
                }
            }
        }

        /// <summary>
        /// Same lookup and caching as SC_PLAY_SFX, but the clip loops on a source owned by this
        /// file name, so several looping effects can play at once and each plays until
        /// SC_STOP_SFX_REPEAT or MuteAllSounds.
        /// </summary>
        public static void SC_PLAY_SFX_REPEAT(string inFile)
        {
            if(SCDeviceProfileManager.Instance.GetCanPlaySound())
            {
                SCAudioManager audioManagerInstance = SCAudioManager.Instance;

                // The holder is registered under inFile before the clip is loaded, so it stays in
                // the pool even when no clip is found; SC_IS_SFX_PLAYING then reports false for
                // it.
                if(!audioManagerInstance.mRepeatSFXPool.ContainsKey(inFile))
                {
                    audioManagerInstance.mRepeatSFXPool.Add(inFile, getAnObject("inFile") );   
                }
                
                AudioClip new_audioClip = null;
                
                if(audioManagerInstance.mMusicPool.ContainsKey(inFile))
                {
                    new_audioClip = audioManagerInstance.mMusicPool[inFile];
                }
                else 
                {
                    new_audioClip = CAssetBundleManager.Instance.LoadAssetFromSoundAssetBundle("assets/sfx/" + inFile, typeof(AudioClip)) as AudioClip;

                    if(new_audioClip==null)
                    {
                        new_audioClip = Resources.Load("assets/sfx/" + inFile, typeof(AudioClip)) as AudioClip;
                    }

                    if(new_audioClip)
                    {
                        audioManagerInstance.mMusicPool.Add(inFile, new_audioClip);
                    }
                }
                
                if(new_audioClip)
                {
                    audioManagerInstance.mRepeatSFXPool[inFile].GetComponent<AudioSource>().clip = new_audioClip;
                    audioManagerInstance.mRepeatSFXPool[inFile].GetComponent<AudioSource>().loop = true;
                    audioManagerInstance.mRepeatSFXPool[inFile].GetComponent<AudioSource>().Play();
                }
            }           
        }

        /// <summary>
        /// Starts music only when the profile allows music and the music source is not playing; a
        /// call made while a track plays is ignored, so callers stop the current track first. A
        /// paused track counts as not playing and is replaced.
        /// </summary>
        public static void SC_PLAY_MUSIC(string inFile)
        {
            if(SCDeviceProfileManager.Instance.GetCanPlayMusic() == true && GetBackgroundMusicSource().isPlaying == false)
            {
                // Music clips are not cached: each call loads from assets/music/ in the sound
                // asset bundle, then from Resources.
                GetBackgroundMusicSource().clip = CAssetBundleManager.Instance.LoadAssetFromSoundAssetBundle("assets/music/" + inFile, typeof(AudioClip)) as AudioClip;

                if(GetBackgroundMusicSource().clip == null)
                {
                    GetBackgroundMusicSource().clip = Resources.Load("assets/music/" + inFile, typeof(AudioClip)) as AudioClip;
                }

                GetBackgroundMusicSource().loop = true;

                // The clip is assigned and its loop flag set even while Apple Music plays, so
                // SC_RESUME_MUSIC can start it once Apple Music stops.
                if(!AppleMusicManager.Instance.IsPlayingMusic())
                {
                    GetBackgroundMusicSource().Play();
                }
            }
        }

               /// <summary>
               /// Same as the one-argument overload except that the caller chooses whether the
               /// track loops.
               /// </summary>
               public static void SC_PLAY_MUSIC(string inFile,bool loop)
        {
            if(SCDeviceProfileManager.Instance.GetCanPlayMusic() == true && GetBackgroundMusicSource().isPlaying == false)
            {
                GetBackgroundMusicSource().clip = CAssetBundleManager.Instance.LoadAssetFromSoundAssetBundle("assets/music/" + inFile, typeof(AudioClip)) as AudioClip;

                if(GetBackgroundMusicSource().clip == null)
                {
                    GetBackgroundMusicSource().clip = Resources.Load("assets/music/" + inFile, typeof(AudioClip)) as AudioClip;
                }

                GetBackgroundMusicSource().loop = loop;

                if(!AppleMusicManager.Instance.IsPlayingMusic())
                {
                    GetBackgroundMusicSource().Play();
                }
            }
        }

        public static void SC_RESUME_MUSIC()
        {
            // Resumes only when music is allowed, nothing is playing, a clip was set by an earlier
            // play call, and Apple Music is silent.
            if(SCDeviceProfileManager.Instance.GetCanPlayMusic() == true && GetBackgroundMusicSource().isPlaying == false && GetBackgroundMusicSource().clip != null && !AppleMusicManager.Instance.IsPlayingMusic())
            {
                GetBackgroundMusicSource().Play();
            }
        }

        public static void SC_PAUSE_MUSIC()
        {
            if(GetBackgroundMusicSource().isPlaying==true)
            {
                GetBackgroundMusicSource().Pause();
            }
        }

        /// <summary>
        /// Stops and unloads the clip only while it plays; a paused track is left loaded and in
        /// place.
        /// </summary>
        public static void SC_STOP_MUSIC()
        {
            if(GetBackgroundMusicSource().isPlaying==true)
            {
                GetBackgroundMusicSource().Stop();
                Resources.UnloadAsset(GetBackgroundMusicSource().clip);
            }
        }

        /// <summary>
        /// The holder stays in the pool, so a later SC_PLAY_SFX_REPEAT with the same name reuses
        /// it.
        /// </summary>
        public static void SC_STOP_SFX_REPEAT(string inFile)
        {
            if(SCAudioManager.Instance.mRepeatSFXPool.ContainsKey(inFile))
            {
                SCAudioManager.Instance.mRepeatSFXPool[inFile].GetComponent<AudioSource>().Stop();
            }
        }

        /// <summary>
        /// Affects only looping effects; the one-shot source and the music source keep playing.
        /// </summary>
        public static void MuteAllSounds()
        {
            foreach(KeyValuePair<string, GameObject> item in SCAudioManager.Instance.mRepeatSFXPool)
            {
                item.Value.GetComponent<AudioSource>().Stop();
            }
        }

        /// <summary>
        /// Plays every looping source in the pool again, including ones stopped by
        /// SC_STOP_SFX_REPEAT, and does not check whether the profile allows sound.
        /// </summary>
        public static void UnMuteAllSounds()
        {
            foreach(KeyValuePair<string, GameObject> item in SCAudioManager.Instance.mRepeatSFXPool)
            {
                item.Value.GetComponent<AudioSource>().Play();
            }
        }

        /// <summary>
        /// Reports only looping effects; a name never passed to SC_PLAY_SFX_REPEAT gives false.
        /// </summary>
        public static bool SC_IS_SFX_PLAYING(string inFile)
        {
            bool result = false;

            if(SCAudioManager.Instance.mRepeatSFXPool.ContainsKey(inFile))
            {
                result = SCAudioManager.Instance.mRepeatSFXPool[inFile].GetComponent<AudioSource>().isPlaying;
            }

            return result;
        }

        /// <summary>
        /// Refreshes the Apple Music display only when the current user scene is eSCUserSceneSelf,
        /// the current scene carries SCMainScene, and a user interface scene exists.
        /// </summary>
        public void OnRequestAuthorizationCompleted(string inStatus)
        {
            if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                if(Neuron.CSceneManager.Instance().CurrentScene() != null)
                {
                    SCMainScene scene = Neuron.CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>();
                    
                    if(scene != null && SCUserInterfaceManager.Instance().GetUserInterfaceScene())
                    {
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().CheckAndShowAppleMusic(false);
                    }
                }
            }
        }
        
        public void OnRequestCapabilitiesCompleted(string inStatus)
        {
            if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                if(AppleMusicManager.Instance.CanPlayMusicCatalog())
                {
                    if(Neuron.CSceneManager.Instance().CurrentScene() != null)
                    {
                        SCMainScene scene = Neuron.CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>();
                        
                        if(scene != null && SCUserInterfaceManager.Instance().GetUserInterfaceScene())
                        {
                            SCUserInterfaceManager.Instance().GetUserInterfaceScene().CheckAndShowAppleMusic(false);
                        }
                    }
                }
            }
            
            // The catalog permission is saved whatever scene is showing, so the stored preference
            // follows every capability result.
            PlayerPrefsManager.Instance().SetCanPlayAppleMusicCatalog(AppleMusicManager.Instance.CanPlayMusicCatalog());
        }
        
        /// <summary>
        /// Reads id, attributes.name and attributes.artwork.url from the JSON; for example
        /// {"id":"a","attributes":{"name":"b","artwork":{"url":"c"}}} leads to
        /// ShowRecommendedPopupScene("a","b","c"). The popup needs a non-empty id and name, while
        /// the artwork URL may stay empty.
        /// </summary>
        public void OnRecommendedResourcePreparedToPlay(string inResourceJSON)
        {
            if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                if(!string.IsNullOrEmpty(inResourceJSON))
                {
                    Dictionary<string, object> resourceJSON = (Dictionary<string, object>)SCUtilities.Deserialize(inResourceJSON);

                    if(resourceJSON != null)
                    {
                        string resourceID = string.Empty;
                        string resourceTitle = string.Empty;
                        string resourceArtworkURL = string.Empty;
                        
                        if(resourceJSON.ContainsKey("id"))
                        {
                            resourceID = resourceJSON["id"] as string;
                        }

                        if(resourceJSON.ContainsKey("attributes"))
                        {
                            Dictionary<string, object> recommendationAttributes = resourceJSON["attributes"] as Dictionary<string, object>;

                            if(recommendationAttributes != null)
                            {
                                if(recommendationAttributes.ContainsKey("name"))
                                {
                                    resourceTitle = recommendationAttributes["name"] as string;
                                }

                                if(recommendationAttributes.ContainsKey("artwork"))
                                {
                                    Dictionary<string, object> songArtworkAttributes = recommendationAttributes["artwork"] as Dictionary<string, object>;
                                
                                    if(songArtworkAttributes.ContainsKey("url"))
                                    {
                                        resourceArtworkURL = songArtworkAttributes["url"] as string;
                                    }
                                }
                            }
                        }

                        if(!string.IsNullOrEmpty(resourceID) && !string.IsNullOrEmpty(resourceTitle))
                        {
                            if(Neuron.CSceneManager.Instance().CurrentScene() != null)
                            {
                                SCMainScene scene = Neuron.CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>();
                                
                                if(scene != null && SCUserInterfaceManager.Instance().GetUserInterfaceScene())
                                {
                                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowRecommendedPopupScene(resourceID, resourceTitle, resourceArtworkURL);
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Game music pauses while Apple Music plays and resumes otherwise; the same rule is
        /// applied on the audio session hint and on activation, so whichever notification arrives
        /// last decides.
        /// </summary>
        public void OnMusicPlayerControllerPlaybackStateDidChangeEvent(string state)
        {
            if(AppleMusicManager.Instance.IsPlayingMusic())
            {
                SCAudioManager.SC_PAUSE_MUSIC();
            }
            else
            {
                SCAudioManager.SC_RESUME_MUSIC();
            }
        }
        
        /// <summary>
        /// SC_RESUME_MUSIC checks IsPlayingMusic and the music permission again before playing, so
        /// a resume from here does not start music over Apple Music.
        /// </summary>
        public void OnAudioSessionSilenceSecondaryAudioHintNotification(string data)
        {
            if(AppleMusicManager.Instance.IsPlayingMusic())
            {
                SCAudioManager.SC_PAUSE_MUSIC();
            }
            else
            {
                SCAudioManager.SC_RESUME_MUSIC();
            }
        }

        /// <summary>
        /// Applies the same pause-or-resume rule when this event fires.
        /// </summary>
        public void OnApplicationDidBecomeActive(string data)
        {
            if(AppleMusicManager.Instance.IsPlayingMusic())
            {
                SCAudioManager.SC_PAUSE_MUSIC();
            }
            else
            {
                SCAudioManager.SC_RESUME_MUSIC();
            }
        }
    }
}

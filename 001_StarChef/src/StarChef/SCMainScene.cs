/*
 * Drives the game's startup and reload sequence and owns the full-screen loading overlay shown
 * while it runs. BuildUIFromSchema creates the tile-map and user-interface child scenes and
 * registers UpdateMainScene as the per-frame delegate. UpdateMainScene then acts as a state
 * machine over the flags below and the time, config, user-state and asset-updater singletons,
 * moving through disk-space check, initial asset download, asset-bundle load, config and profile
 * loading, and per-level asset download. When these finish, LoadingComplete fades the overlay out,
 * and LoaderDidFaded releases it and shows the in-game HUD. SyncToServerTime restarts the sequence
 * by clearing the stage flags, and the alert callbacks at the end route each dialog button to its
 * action by numeric tag.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Neuron;
using Object = UnityEngine.Object;
using UnityEngine.SceneManagement;
using StarChef;
using Facebook.Unity;
using UnityEngine.UI;


namespace StarChef
{
	[RequireComponent(typeof (CRenderMultipleScene))]
    public class SCMainScene : MonoBehaviour
    {
		/// <summary>
		/// Element of this GameObject that the child scenes are parented under and that owns the
		/// touch overrides and delayed selectors used throughout.
		/// </summary>
		internal CRenderElement renderElement;
        internal CRenderScene renderScene;
		/// <summary>
		/// Guaranteed by RequireComponent; its mRenderSceneList holds the tile-map scene at index 0
		/// and the UI scene at index 1, in the order BuildUIFromSchema adds them.
		/// </summary>
		internal CRenderMultipleScene renderMultipleScene;

		/// <summary>
		/// Loading overlay; null while no loader is up. LoadIntroScene creates it once and later
		/// calls only reactivate it, and LoaderDidFaded releases it and sets it back to null.
		/// </summary>
		protected CControlElement mInitialLoadingElelment = null;
		/// <summary>
		/// Set once the profile/config request has been issued, so the final branch of
		/// UpdateMainScene does not repeat it every frame; alert handlers clear it to allow a new
		/// request.
		/// </summary>
		protected bool mIsRequestedForConfig = false;
		/// <summary>
		/// Set when the scenes were torn down (ShowLoadScene, or a sync that stopped parallel
		/// loading); UpdateMainScene reloads the scene once the user state reports saved, then
		/// clears it.
		/// </summary>
		protected bool mLoadUnloadScene = false;
		/// <summary>
		/// True until the config/scene load has been triggered once in this loading pass;
		/// SyncToServerTime sets it back to true to permit another pass.
		/// </summary>
		protected bool mLoadUnloadConfig = true;
		protected bool mCanShowAd = false;
		protected bool mIsLaunch = false;
		protected bool mIsFromBackground = false;
        protected string mMsg;
        protected string mLoadingStr;

		/// <summary>
		/// Marks the end of a loading pass; while it is false, UpdateMainScene keeps stepping
		/// through its branches each frame.
		/// </summary>
		private bool mIsInitialLoadStageDone = false;
		private bool mIsCheckedDownloadedAssets = false;
		private bool mIsAssetsDownloaded = false;
		/// <summary>
		/// Nothing in this class sets this, mIsAssetBundlesLoadingStarted or mIsAssetBundlesLoaded
		/// back to false after Awake, so the initial download and the bundle load run at most once
		/// per instance.
		/// </summary>
		private bool mIsInitialAssetsDownloaded = false;
		/// <summary>
		/// Holds UpdateMainScene's first branch idle while the low-storage alert is on screen; the
		/// alert's tag 232 handler clears it.
		/// </summary>
		private bool mIsStroageSpaceAlertShown = false;
		private bool mIsAssetBundlesLoadingStarted = false;
		private bool mIsAssetBundlesLoaded = false;

		private bool mIsFTUEPlayed = false;
		private SCGameLoadingStage mLoadingStage;
		private float mLoadingPercent;
		/// <summary>
		/// Encrypted server game id, computed on first use in SetLoadingStage and then reused for
		/// every later stage.
		/// </summary>
		private string mLoadingServerIdString;
		/// <summary>
		/// Seconds accumulated by UpdateMainScene; each time it reaches 10 the loading tip is
		/// swapped and the timer restarts.
		/// </summary>
		private double mLoadingTextDisplayTime = 0.0;


		//========================================

		void Awake()
        {		
			// The three render components are cached once here; every other method uses these
			// fields rather than looking them up again.
			renderElement = GetComponent<CRenderElement>();
			renderScene = GetComponent<CRenderScene>();
			renderMultipleScene = GetComponent<CRenderMultipleScene>();

			// The render scene calls back into BuildUIFromSchema when it is built, which is how
			// the child scenes and the update delegate are set up.
			renderScene.m_BuildUIFromSchemaHandler = BuildUIFromSchema;

			mIsRequestedForConfig = false;
			mInitialLoadingElelment = null;
			mLoadUnloadScene = false;
			mLoadUnloadConfig = true;
			mCanShowAd = false;
			mIsLaunch = false;
			mIsFromBackground = false;
			mIsInitialLoadStageDone = false;
			mIsCheckedDownloadedAssets = false;
			mIsAssetsDownloaded = false;
			mIsInitialAssetsDownloaded = false;
			mIsStroageSpaceAlertShown = false;
			mIsAssetBundlesLoadingStarted = false;
			mIsAssetBundlesLoaded = false;

			mCanShowAd = false;
			// Marks the element dirty so it is redrawn on the next update after these resets.
			renderElement.SetIsDirty(true);

			mIsFTUEPlayed = false;
			mLoadingStage = SCGameLoadingStage.eSCGameLoadingStageNone;
			mLoadingPercent = 0;
			mLoadingServerIdString = string.Empty;

			//touches
			renderElement.m_TouchesBeganOverride = touchesBegan;
			// All touch and gesture input reaching this element is diverted to the handlers near
			// the end of the class, which forward it to the multi-scene.
			renderElement.m_TouchesEndedOverride = touchesEnded;
			renderElement.m_TouchesMovedOverride = touchesMoved;
			renderElement.m_TouchesCancelledOverride = touchesCancelled;
			renderElement.m_PinchGestureOverride = PinchGestureDetected;
			renderElement.m_ScrollWheelRotated = ScrollWheelRotated;

			// Attaches the AWS Unity initializer to this GameObject so its component lives
			// alongside the main scene.
			Amazon.UnityInitializer.AttachToGameObject(gameObject);
        }

		/// <summary>
		/// Reports the per-level asset download stage; SyncToServerTime and ShowLoadScene reset it
		/// so each loading pass checks again.
		/// </summary>
		public bool IsAssetDownloaded()
		{
			return mIsAssetsDownloaded;
		}

		// Build pre requisites
        public void BuildUIFromSchema(string inSchemaName)
        {
            // The schema name argument is ignored and each child scene is built with an empty
            // name. The tile-map scene must be added to the list first, because GetTileMapScene
            // reads index 0 and GetUIScene reads index 1.
            GameObject newTileMapSchemeParentPrefabInstance = new GameObject();
            SCTileMapScene scTileMapScene = newTileMapSchemeParentPrefabInstance.AddComponent<SCTileMapScene>();
			scTileMapScene.BuildUIFromSchema(string.Empty);
			renderMultipleScene.mRenderSceneList.Add(scTileMapScene.renderElement);
			scTileMapScene.renderElement.SetName("SCTileMapScene");
			scTileMapScene.renderElement.SetParentElement(renderElement);
			// Zero alpha, so the tile-map scene's own background is invisible.
			scTileMapScene.renderElement.SetColor(CGeometry.CRectMake(0.0f, 0.0f, 0.0f, 0.0f));


            GameObject newUIParentPrefabInstance = new GameObject();
            SCUserInterfaceScene uiScene = newUIParentPrefabInstance.AddComponent<SCUserInterfaceScene>();
			uiScene.BuildUIFromSchema(string.Empty);
			renderMultipleScene.mRenderSceneList.Add(uiScene.renderElement);
			uiScene.renderElement.SetName("SCUserInterfaceScene");
			uiScene.renderElement.SetParentElement(renderElement);
			
			renderElement.SetName("SCMainScene");
			renderElement.ClearGraphics();
            renderElement.SetColor(SCDefaults.SC_CLEAR_COLOR);

			CRenderScene scene = null;
			// Reparenting needs both scenes present and an object tagged "TileMap". When the
			// element uses a separate parent GameObject, that parent is moved instead of the
			// element itself, so the hierarchy under it stays intact.
			if ( renderMultipleScene.mRenderSceneList.Count > 1 )
			{
                GameObject uiCamera = GameObject.FindWithTag("TileMap");
				if(null != uiCamera)
				{
					scene = renderMultipleScene.mRenderSceneList[0].gameObject.GetComponent<CRenderScene>();
					if(scene.renderElement.mParGONeeded)
					{
						scene.renderElement.mParGameObject.transform.SetParent(uiCamera.transform);
					}
					else
					{
						scene.renderElement.gameObject.transform.SetParent(uiCamera.transform);
					}
				}
			}

			// Any stored value above 0 counts as having played the first-time sequence; a missing
			// key reads as 0, which means not played.
			mIsFTUEPlayed = (PlayerPrefs.GetInt("is_played_ftue", 0) > 0) ? true : false;

            bool retina      = SCDeviceManager.Instance.IsRetina();
            bool isIpad      = SCUtilities.IsDeviceIPad();

            // Texture-name extensions are enabled only on a device that is both retina and iPad.
            CGameManagerWrapper.SetUseExtensionNameTextures ( retina && isIpad );

			mMsg = string.Empty;

            mLoadingStr = CLocalizationManager.Instance().GetLocalizedStringForKey("LOADING", string.Empty);

			// Registering this delegate starts the per-frame loading state machine;
			// SyncToServerTime and LoadScene register it again after restarts.
			CTimeManager.Instance().SetUpdateDelegate(UpdateMainScene);
		}

		/// <summary>
		/// Kept as a separate entry point; it behaves exactly like LoadIntroScene.
		/// </summary>
		public void LoadTempIntroScene()
        {
            LoadIntroScene();
		}

	    public void LoadIntroScene()
        {
            // The overlay is built only once. While it exists, later calls just make it active
            // again (the else branch) and then redo the camera ordering, refresh and unload steps
            // below.
            if (!mInitialLoadingElelment)
            {
				SCAdManager.Instance.HideAllBannerAds();

				// Banner ads are hidden before the overlay prefab is loaded under the name
				// "Loading".
				CRenderElement introLoadingElement = SCSchemaManager.Instance.LoadScenePrefab ( "main_ui/intro_scene",
				                                                                                "Loading",
				                                                                                null,
				                                                                                null );
				mInitialLoadingElelment = introLoadingElement.gameObject.AddComponent<CControlElement>();
				mInitialLoadingElelment.SetIsActive(true);
                introLoadingElement.SetScaleValue(CGeometry.CPointMake(1,1));
				GameObject renderElementGO = renderElement.gameObject;
				// The overlay is attached to the same parent as the main element (or its pivot
				// object), so it sits beside the scene, not inside it.
				if(renderElement.mParGONeeded)
				{
					renderElementGO = renderElement.GetPivotGameObject();
				}

				if(mInitialLoadingElelment.renderElement.mParGONeeded)
				{
					mInitialLoadingElelment.renderElement.GetPivotGameObject().transform.SetParent(renderElementGO.transform.parent);
				}
				else
				{
					mInitialLoadingElelment.renderElement.gameObject.transform.SetParent(renderElementGO.transform.parent);
				}


				CSize scrSize = CGameManagerWrapper.GetScreenSize();
				CSize uiSize = SCUserInterfaceManager.Instance().GetUIScreenSize();
				// Scales from UI design size to the real screen size; for example, a 2048x1536
				// screen with a 1024x768 UI size gives a scale of (2, 2). The zero anchor point
				// pins the overlay at its origin corner.
				mInitialLoadingElelment.renderElement.SetScaleValue(CGeometry.CPointMake(scrSize.width / uiSize.width, scrSize.height / uiSize.height));
                mInitialLoadingElelment.renderElement.SetAnchorPoint(CGeometry.CPointZero);

                CRenderElement versionLabel = mInitialLoadingElelment.renderElement.ChildWithTag(11408);	
                if ( null != versionLabel )
                {
                    versionLabel.SetIsVisible(false);
				}

                String currentLang = SCUtilities.GetSelectedLanguage();
                // For Chinese or Japanese the first graphic of each listed tagged child gets a
                // language folder prefix, e.g. "bg.png" becomes "ja.lproj/bg.png". Missing
                // children and children with no graphics are skipped.
                if (currentLang.Contains("zh-"))
                {
                    int[] zhTags = { 11400,
                                     11401,
                                     11425,
                                     11424,
                                     11405,
                                     11418,
                                     11281,
                                     11276,
                                     11280,
                                     11402,
                                     11417,
                                     11406
                                   }; 

                    for (int i = 0; i < zhTags.Length; i++)
                    {
                        CRenderElement zhRenderElement = mInitialLoadingElelment.renderElement.ChildWithTag(zhTags[i]);
                        if (null != zhRenderElement)
                        {
                            List<String> texture = zhRenderElement.GetGraphics();
                            if (texture.Count > 0)
                            {
                                texture[0] = "zh-Hans.lproj/" + texture[0];
                            }
                            zhRenderElement.SetGraphics(texture);
                        }
                    }
                }
                else if (currentLang.Contains("ja"))
                {
                    int[] jaTags = { 11400,
                                     11401,
                                     11404,
                                     11418,
                                     11281,
                                     11276,
                                     11280,
                                     11402,
                                     11417
                                   };

                    for (int i = 0; i < jaTags.Length; i++)
                    {
                        CRenderElement jaRenderElement = mInitialLoadingElelment.renderElement.ChildWithTag(jaTags[i]);
                        if (null != jaRenderElement)
                        {
                            List<String> texture = jaRenderElement.GetGraphics();
                            if (texture.Count > 0)
                            {
                                texture[0] = "ja.lproj/" + texture[0];
                            }
                            jaRenderElement.SetGraphics(texture);
                        }
                    }
                }

                // mLoadingStr is the text ShowLoadingText falls back to. When the player is
                // visiting another player's restaurant, the visit text is stored here too, so it
                // survives the label being overwritten below.
                mLoadingStr = CLocalizationManager.Instance().GetLocalizedStringForKey("LOADING", string.Empty);
				CTextImageElement loadLabel = mInitialLoadingElelment.renderElement.ChildWithTag<CTextImageElement>(6957);
				if(!SCUserStateManager.Instance.IsVisitingOthersRestaurent())
                {
                    loadLabel.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("LOADING", string.Empty));
                }
				else if (SCUserStateManager.Instance.IsVisitingOthersRestaurent() && 
                         !SCUserStateManager.Instance.IsReturningFromOthersRestaurent())
                {
					String fName = SCUserStateManager.Instance.GetFriendName();
					// A known friend name is formatted into the visit text; otherwise the generic
					// random-visit text is used.
					if(fName != string.Empty)
					{
						string formattedString = CLocalizationManager.Instance().GetLocalizedStringForKey("VSIT_CHF", string.Empty);
						loadLabel.SetText(CUtilities.CStringWithFormat(formattedString, fName));
                        mLoadingStr = CUtilities.CStringWithFormat (formattedString, fName);
					}
					else
					{
						loadLabel.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("VSIT_CHF_RAND", string.Empty));
						mLoadingStr = CLocalizationManager.Instance().GetLocalizedStringForKey("VSIT_CHF_RAND", string.Empty);
					}
				}
				else
				{
					loadLabel.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("LOADING", string.Empty));
				}

				loadLabel.SetFontWithSize("Helvetica-Bold", (uint)(SCUtilities.IsDeviceIPad() ? 20 : 12), true);
				loadLabel.SetFgColor(CGeometry.CRectMake(255, 192, 0, 255));

				String connStr = CLocalizationManager.Instance().GetLocalizedStringForKey("CONNECTING", string.Empty);
				// Whatever text was chosen above, the label ends up reading the connecting text
				// followed by "...", until ShowLoadingText replaces it.
				loadLabel.SetText(connStr + "...");

                CTextImageElement tipLabel = mInitialLoadingElelment.renderElement.ChildWithTag<CTextImageElement>(6958);
				String loadTip = SCLoadingTipManager.Instance().GetLoadingTip();
                if(loadTip != string.Empty)
                {
                    tipLabel.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(loadTip, string.Empty));
                }
				String fontname = "ArialRounded";
				tipLabel.SetFontWithSize(fontname, (uint)(SCUtilities.IsDeviceIPad() ? 20 : 12), true);
				tipLabel.SetFgColor(CGeometry.CRectMake(255, 255, 255, 255));

                // The progress bar starts at 0 and UpdateMainScene moves it every frame while the
                // overlay exists.
                CProgressElement progControlElement = mInitialLoadingElelment.renderElement.ChildWithTag<CProgressElement>(11280);
				if(null != progControlElement)
				{
					progControlElement.SetValue(0.0f);
				}

                CTextImageElement progLabel  = mInitialLoadingElelment.renderElement.ChildWithTag<CTextImageElement>(6969);
                if ( null != progLabel )
                {
                    progLabel.SetText(string.Empty);
                    // The progress label is hidden; it is only used below as the anchor for the id
                    // label's frame.
                    progLabel.renderElement.SetIsVisible(false);
				}
                
				String userLabelStr = string.Empty;
                // Creates the label (tag 6970) that SetLoadingStage later fills with the encrypted
                // server id; it starts with empty text.
                CTextImageElement idLabel = new GameObject().AddComponent<CTextImageElement>();
				if(idLabel != null)
				{
					CSize lblSize = SCUtilities.GetUIScaledSize(new CSize(400, 50));

                    if ( null != progLabel )
                    {
                        CRect rect = progLabel.renderElement.GetFrame();
                        // The id label copies the progress label's frame, moved by 3 units on y.
                        idLabel.renderElement.SetFrame(CGeometry.CRectMake(rect.origin.x, rect.origin.y + 3, rect.size.width, rect.size.height), false);
					}
                    else
                    {
						// Without a progress label the id label is placed near the lower-right
						// area. If the scaled size stays 400x50 on a 1024x768 UI, then x = 624 and
						// y = 768 - 153.6 - 1 = 613.4.
						idLabel.renderElement.SetFrame(CGeometry.CRectMake(uiSize.width - lblSize.width, uiSize.height - (uiSize.height / 5) - 1, lblSize.width, lblSize.height), false);
                    }
                    
					idLabel.renderElement.SetTag(6970);
					idLabel.SetFgColor(CGeometry.CRectMake(255, 192, 0, 127.5f));
					idLabel.SetTextAlignment(TextAlignment.Left);

					String fontnam = "Helvetica-Bold";
					if(SCUtilities.IsDeviceIPad())
						idLabel.SetFontWithSize(fontnam, 20, true);
					else
						idLabel.SetFontWithSize(fontnam, 10, true);

					idLabel.SetNumberOfLines(1);
					idLabel.renderElement.SetIsVisible(true);
					idLabel.renderElement.SetZOrder(100);

					idLabel.SetText(userLabelStr); 
					mInitialLoadingElelment.renderElement.AddChild(idLabel.renderElement);
					// Release is called after the overlay has taken the label as a child, so the
					// local reference is dropped here.
					idLabel.renderElement.Release();
				}
			}
			else
			{
				mInitialLoadingElelment.renderElement.SetActive(true);
			}
			// Puts the main camera one depth step above the UI camera so the overlay draws on top;
			// LoaderDidFaded sets the depth back to 0.
			Camera.main.depth = GameObject.FindWithTag("UICamera").GetComponent<Camera>().depth + 1;
			CRenderElement.UpdateElement(mInitialLoadingElelment.renderElement);

			StartCoroutine(UnloadAllUnusedAssets());
	    }

		private IEnumerator UnloadAllUnusedAssets()
		{
			// Unloading unused resources is skipped while visiting another restaurant; the garbage
			// collection below runs in both cases.
			if(!SCUserStateManager.Instance.IsVisitingOthersRestaurent())
			{
				yield return Resources.UnloadUnusedAssets();
			}
			System.GC.Collect();
		}
	  
		public void SetLoadingStage(SCGameLoadingStage inStage)
		{
			DebugLog.Log("Loading stage: " + inStage);
			mLoadingStage = inStage;
			// Percent is stage value times 10, rounded up: a stage whose integer value is 3 gives
			// 30%. UpdateMainScene uses the next stage's value as the ceiling for the bar.
			mLoadingPercent = (float)System.Math.Ceiling ((int) mLoadingStage * 100.0 / 10.0);
        	ShowLoadingText();
			if ( null != mInitialLoadingElelment )
			{
				CTextImageElement userLabel = mInitialLoadingElelment.renderElement.ChildWithTag<CTextImageElement>(6970);
				if ( null != userLabel )
				{
					// The id is encrypted only once and cached; later stage changes reuse the
					// cached string.
					if(string.IsNullOrEmpty(mLoadingServerIdString))
					{
						string id2Show = SCGameTimeManager.Instance().ServerGameID;
						String key = SCGameVariablesConfigManager.Instance().GetUserIdEncryptionSecretKey();
						mLoadingServerIdString = SCEncrypterDecrypter.EncryptString(id2Show, key);
					}
					DebugLog.Log("Encrypted String: " + mLoadingServerIdString);
					userLabel.SetText(mLoadingServerIdString);
				}
			}
		}

		public void SetLoadingText(String str)
		{
			mLoadingStr = str;
			ShowLoadingText();
		}

		public void ShowLoadingText()
		{
			if(null != mInitialLoadingElelment)
			{
				CTextImageElement loadLabel = mInitialLoadingElelment.renderElement.ChildWithTag<CTextImageElement>(6957);
				if(null != loadLabel)
				{
                    // Looks for a stage-specific text "SC_LOADING_STAGE_<n>". A lookup result
                    // equal to the key (ignoring case) is treated as having no translation.
                    string loadKey = "SC_LOADING_STAGE_" + ((int)mLoadingStage);
					string loadKeyStr = CLocalizationManager.Instance().GetLocalizedStringForKey(loadKey, string.Empty);

					// Stage texts are used only after the initial assets are downloaded.
					// Otherwise, or without a translation, the label shows e.g. "Loading (30%)
					// ...", built from mLoadingStr and mLoadingPercent.
					if (mIsInitialAssetsDownloaded && !string.Equals(loadKey, loadKeyStr, System.StringComparison.OrdinalIgnoreCase))
                    {
                        loadLabel.SetText(loadKeyStr); 
                    }
                    else
                    {
                        loadLabel.SetText(string.Format("{0} ({1}%) ...", mLoadingStr, mLoadingPercent));
                    }
				}
			}
		}

        /// <summary>
        /// Called every frame through the time manager delegate. The else-if chain runs at most one
        /// branch per frame, chosen by the stage flags and the singletons' readiness, and each
        /// branch moves the sequence one step toward setting mIsInitialLoadStageDone.
        /// </summary>
        public void UpdateMainScene(double inDeltaTime)
		{

		    // Set only by download branches; it makes the progress bar show the exact download
		    // percent instead of creeping toward the next stage.
		    bool progress = false;

			if (!mIsInitialLoadStageDone &&
				 SCGameTimeManager.Instance().IsServerTimeFetchComplete() &&
				!mIsInitialAssetsDownloaded)
			{
				// Requires 100 of free disk space (in the unit SCUtilities uses) before
				// downloading. The alert uses tag 232, and the branch does nothing more until that
				// alert's handler clears the shown flag.
				if(!mIsStroageSpaceAlertShown && !SCUtilities.IsRequiredDiskSpaceAvailable(100))
				{
					String titleStr = CLocalizationManager.Instance().GetLocalizedStringForKey("DEVICE_STRG_FULL_HD", string.Empty);
					String msgStr   = CLocalizationManager.Instance().GetLocalizedStringForKey("DEVICE_STRG_FULL_DESC", string.Empty);
					// If the localization lookup returns the key itself, built-in English text is
					// used instead.
					if(titleStr == "DEVICE_STRG_FULL_HD")
					{
						titleStr = "Storage Almost Full";
					}
					if(msgStr == "DEVICE_STRG_FULL_DESC")
					{
						msgStr = "You can manage your storage in Settings";
					}
					SCUtilities.ShowAlertDialogForString(titleStr, msgStr, 232, "OK", string.Empty);
					mIsStroageSpaceAlertShown = true;
				}
				else if (!mIsStroageSpaceAlertShown) 
				{
					if(!mIsCheckedDownloadedAssets)
					{
						// The downloaded-bundle check runs once per pass; the same flag is shared
						// with the per-level download branch below.
						CAssetBundleManager.Instance.CheckAndUpdateDownloadedAssetBundles();
						mIsCheckedDownloadedAssets = true;
					}

					// Starts the level-0 critical update only if none is already running and this
					// stage has not been entered, so repeated frames do not start it again.
					if (mLoadingStage != SCGameLoadingStage.eSCGameLoadingStageDownloadInitialAsset &&
						 SCAssetUpdater.Instance().IsDownloading() == false &&
						 SCAssetUpdater.Instance().IsCriticalUpdateInProgress() == false &&
						 SCAssetUpdater.Instance().IsCriticalUpdateRequiredForCurrentLevel(0))
					{
						SCAssetUpdater.Instance().UpdateAssetsToGameLevel(0, true);
					}

					// The initial download counts as done as soon as no critical update is in
					// progress, including when none was ever needed.
					if (!SCAssetUpdater.Instance().IsCriticalUpdateInProgress())
					{
						mIsInitialAssetsDownloaded = true;
					}
					else
					{
						if (mLoadingStage != SCGameLoadingStage.eSCGameLoadingStageDownloadInitialAsset)
						{
							SetLoadingStage(SCGameLoadingStage.eSCGameLoadingStageDownloadInitialAsset);
						}

						mLoadingStr = CLocalizationManager.Instance().GetLocalizedStringForKey("DOWN_LOADING", string.Empty);
						// Progress is a fraction turned into a whole percent, rounded up: 0.456
						// becomes 46.
						mLoadingPercent = Mathf.Ceil(SCAssetUpdater.Instance().GetUpdateProgress() * 100.0f);

						progress = true;
						ShowLoadingText();
					}
				}
			}
			else if (!mIsInitialLoadStageDone && 
				      SCGameTimeManager.Instance().IsServerTimeFetchComplete() &&
				      mIsInitialAssetsDownloaded &&
				     !mIsAssetBundlesLoaded)
			{

				// LoadAssetBundles is called once; later frames only poll until every bundle
				// reports loaded.
				if(!mIsAssetBundlesLoadingStarted)
				{
					CAssetBundleManager.Instance.LoadAssetBundles();
					mIsAssetBundlesLoadingStarted = true;
				}
				if(CAssetBundleManager.Instance.IsAllAssetBundlesLoaded())
				{
					DebugLog.Log("Asset bundles loaded.....");
					mIsAssetBundlesLoaded = true;
				}
			}
			else if (!mIsInitialLoadStageDone &&
					 SCGameConfigManager.Instance().IsGameConfigLoaded() &&
                     SCGameConfigManager.Instance().NeedsConfigUpdate() &&
					 SCGameTimeManager.Instance().IsServerTimeFetchComplete())
			{
				// Runs once per pass: a loaded user state that still needs a profile fetch is
				// unloaded first, then the scene load/unload is triggered.
				if (mLoadUnloadConfig)
				{
					if (SCUserStateManager.Instance.IsUserStateLoaded() &&
						SCGameTimeManager.Instance().IsRequiredProfileFetch())
					{
						SCUserStateManager.Instance.UnloadUserState(false);
						SCGameTimeManager.Instance().RequestedProfileFetch();
					}
					SCUserInterfaceManager.Instance().LoadUnloadScene(true);
					mLoadUnloadConfig = false;

					ShowLoadingText();
				}
			}
            else if (!mIsInitialLoadStageDone &&
                      SCGameConfigManager.Instance().IsGameConfigLoaded() &&
                      SCUserStateManager.Instance.IsUserStateLoaded() &&
                      SCGameTimeManager.Instance().IsServerTimeFetchComplete() &&
                     !SCGameTimeManager.Instance().IsRequiredProfileFetch()  &&
                     !mLoadUnloadScene)
            {
				// Everything is loaded; first make sure critical assets for the player's current
				// level are present, then finish the pass.
				if(!mIsAssetsDownloaded)
				{
					if(!mIsCheckedDownloadedAssets)
					{
						CAssetBundleManager.Instance.CheckAndUpdateDownloadedAssetBundles();
						mIsCheckedDownloadedAssets = true;
					}
                
					// Level downloads start only in the player's own scene, and not while another
					// download or critical update is active.
					if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf &&
						mLoadingStage != SCGameLoadingStage.eSCGameLoadingStageDownloadAsset &&
						SCAssetUpdater.Instance().IsDownloading() == false &&
						SCAssetUpdater.Instance().IsCriticalUpdateInProgress() == false)
					{


						uint curLvl = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
                        if (SCAssetUpdater.Instance().IsCriticalUpdateRequiredForCurrentLevel((int)curLvl))
                        {
                            SCAssetUpdater.Instance().UpdateAssetsToGameLevel((int)curLvl, true);
                        }
					}

					// As with the initial download, no critical update in progress counts as
					// finished.
					if (!SCAssetUpdater.Instance().IsCriticalUpdateInProgress())
					{
						mIsAssetsDownloaded = true;
					}
					else
					{
						if (mLoadingStage != SCGameLoadingStage.eSCGameLoadingStageDownloadAsset)
						{
							SetLoadingStage(SCGameLoadingStage.eSCGameLoadingStageDownloadAsset);
						}
						mLoadingStr = CLocalizationManager.Instance().GetLocalizedStringForKey("DOWN_LOADING", string.Empty);
						mLoadingPercent = Mathf.Ceil(SCAssetUpdater.Instance().GetUpdateProgress() * 100.0f);
						progress = true;

						ShowLoadingText();
					}
				}
				else
				{
					// Finishing the pass: GameUserStateLoadingCompleted runs after 0.1 s and
					// LoadingComplete after 0.2 s, so state post-processing runs before the UI is
					// told loading is complete.
					mIsRequestedForConfig = false;

					SetLoadingStage(SCGameLoadingStage.eSCGameLoadingStageLoadMisc);

					renderElement.PerformSelectorAfterDelay(GameUserStateLoadingCompleted, 0.1f);
					renderElement.PerformSelectorAfterDelay(LoadingComplete, 0.2f);

					mLoadUnloadConfig = false;
					renderElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
					// Setting this flag stops every branch above until SyncToServerTime or
					// ShowLoadScene clears it again.
					mIsInitialLoadStageDone = true;
				}
			}
            else if (!mIsInitialLoadStageDone && 
                     SCGameConfigManager.Instance().IsGameConfigLoaded() &&
                     SCUserStateManager.Instance.IsUserStateLoaded() &&
                     SCGameTimeManager.Instance().IsServerTimeFetchComplete() &&                    
                     SCGameTimeManager.Instance().IsRequiredProfileFetch())
            {
                if (SCGameTimeManager.Instance().IsRequiredProfileFetch())
                {
                    // The loaded state is dropped and the scene unloaded only for the player's own
                    // restaurant; the fetch is marked requested in both cases.
                    if (!SCUserStateManager.Instance.IsVisitingOthersRestaurent())
                    {
                        SCUserStateManager.Instance.UnloadUserState(false);
                        SCUserInterfaceManager.Instance().LoadUnloadScene(false);
                        ShowLoadingText();
                    }
                    SCGameTimeManager.Instance().RequestedProfileFetch();
                }
            }
            else if (!mIsInitialLoadStageDone)
			{
				// First request for the player's profile: it is scheduled for the next frame by
				// delayed selector, and mIsRequestedForConfig stops it being scheduled again.
				if (!mIsRequestedForConfig &&
					 SCGameTimeManager.Instance().IsServerTimeFetchComplete() &&
					!SCGameConfigManager.Instance().IsGameConfigLoaded())
				{
					SCGameTimeManager.Instance().RequestedProfileFetch();
					renderElement.PerformSelectorAfterDelay(RequestForUserGameProfile, 0.001f);
					mIsRequestedForConfig = true;
				}
				else if (!mIsRequestedForConfig &&
					      mLoadUnloadConfig &&
						  SCGameTimeManager.Instance().IsServerTimeFetchComplete() &&
						  SCGameConfigManager.Instance().IsGameConfigLoaded())
				{
					if (SCUserStateManager.Instance.IsUserStateLoaded() &&  
						SCGameTimeManager.Instance().IsRequiredProfileFetch())
					{
						SCUserStateManager.Instance.UnloadUserState(false);
						SCGameTimeManager.Instance().RequestedProfileFetch();
					}
				    SCUserInterfaceManager.Instance().LoadUnloadScene(true);

					ShowLoadingText();

					mIsRequestedForConfig = true;
					mLoadUnloadConfig = false;
				}

				// A scene torn down by ShowLoadScene or by a sync is reloaded only after the user
				// state reports it has been saved.
				if (mLoadUnloadScene && SCUserStateManager.Instance.IsUserStateSaved())
				{
					SCUserInterfaceManager.Instance().LoadUnloadScene(false);
					mLoadUnloadScene = false;

					ShowLoadingText();
				}
			}

			if(null != mInitialLoadingElelment)
			{
				CProgressElement progControlElement = mInitialLoadingElelment.renderElement.ChildWithTag<CProgressElement>(11280);
				// Without download progress the bar jumps up to the stage percent if it is behind,
				// then rises by 1 per frame, capped at the next stage. Stage value 3 gives a bar
				// from 30 that climbs to 40 and stays there.
				float currProg = progControlElement.GetValue();
				if(progress)
				{ 
					currProg = mLoadingPercent;
				}
				else
				{
					float nextStagePer = (float)System.Math.Ceiling ((int) (mLoadingStage + 1) * 100.0 / 10.0);
					if(currProg < mLoadingPercent)
					{
						currProg = mLoadingPercent;
					}
					currProg++;
					if(currProg > nextStagePer)
					{
						currProg = nextStagePer;
					}
				}
				progControlElement.SetValue(currProg);
			}

			mLoadingTextDisplayTime += inDeltaTime;
			// Every 10 seconds of accumulated frame time a new tip is shown; an empty tip leaves
			// the current text in place.
			if(mLoadingTextDisplayTime >= 10.0)
			{
				mLoadingTextDisplayTime = 0.0;
				if(null != mInitialLoadingElelment)
				{
					CTextImageElement tipLabel = mInitialLoadingElelment.renderElement.ChildWithTag<CTextImageElement>(6958);
					String loadTip = SCLoadingTipManager.Instance().GetLoadingTip();
					if(loadTip != string.Empty)
					{
						tipLabel.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(loadTip, string.Empty));
					}
				}
			}
		}

		/// <summary>
		/// Scheduled by UpdateMainScene; refreshes the loading text and then asks the user state
		/// manager to load the player's state with an empty name.
		/// </summary>
		public void RequestForUserGameProfile()
		{
			ShowLoadingText();

			SCUserStateManager.Instance.LoadUserStateForPlayer(string.Empty);
		}

		public void RequestForGameConfig()
		{
			SCGameConfigManager.Instance().LoadGameConfig();
		}

		/// <summary>
		/// Once the user state has been fetched, the game config is requested next.
		/// </summary>
		public void GameUserStateFetchCompleted()
		{
			RequestForGameConfig();
		}

		/// <summary>
		/// Polls every 0.1 s through delayed selectors until the first-time sequence has finished,
		/// and only then sets up the game objects from the loaded state.
		/// </summary>
		public void GameConfiLoadingCompleted()
		{
            if (!SCFTUEPlayScene.Instance().IsFinishedFTUE())
            {
                renderElement.PerformSelectorAfterDelay(GameConfiLoadingCompleted, 0.1f);
            }
            else
            {            
				LoadUserGameProfile();
			}
		}

		public void LoadUserGameProfile()
		{
			SCUserStateManager.Instance.SetupGameObjectsFromGameState();
		}

		public void GameUserFriendStateFetchCompleted()
		{
			LoadUserGameProfile();
		}

		/// <summary>
		/// The post-load work runs only when the state manager reports it is needed, and ends by
		/// reporting it done. The tile-map scene is notified first, then the UI scene if present,
		/// and a return from a friend's restaurant is then marked complete.
		/// </summary>
		public void GameUserStateLoadingCompleted()
		{
			if (SCUserStateManager.Instance.NeedsToPerformUserStatePostLoadingOperation())
			{
				GetTileMapScene().gameObject.GetComponent<SCTileMapScene>().GameUserStateLoadingCompleted();

				if (SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null)
				{
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().GameUserStateLoadingCompleted();
				}

				if (SCUserStateManager.Instance.IsReturningFromOthersRestaurent())
				{
					SCUserStateManager.Instance.ReturnedFromOthersProfileVisit();
				}
				SCUserStateManager.Instance.DonePerformingUserStatePostLoadingOperation();
			}
		}

		public void FTUEPlayStarted(System.Object inObj)
		{
			SCAudioManager.SC_PLAY_MUSIC("skipping_stones_30_48k");
		}

		/// <summary>
		/// After the first-time sequence, the overlay is brought back: through a server sync if
		/// server time is not yet fetched, otherwise directly.
		/// </summary>
		public void FTUEPlayComplete(System.Object inObj)
		{
			SCAudioManager.SC_STOP_MUSIC();
			if (mInitialLoadingElelment)
			{
				CRenderElement.UpdateElement(mInitialLoadingElelment.renderElement);
			}

			if (!SCGameTimeManager.Instance().IsServerTimeFetchComplete())
			{
				SyncToServerTime(false, false);
			}
			else
			{
				LoadIntroScene();
			}
			
            SCFTUEPlayScene.Instance().UnloadFTUEAnimations();
		}

		public void LoadingComplete()
		{
			DebugLog.Log("Loading complete.....");
			// On launch, the ad manager singleton is created once the player is within 2 levels of
			// the video-ad level. With an ad level of 10 this happens from level 8 (8 + 2 >= 10).
			if (mIsLaunch)
            {
                SCGameVariablesConfigManager gVariablesMgr = SCGameVariablesConfigManager.Instance();
                uint currLevelUp = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
				if( currLevelUp + 2 >= gVariablesMgr.GetVideoAdShowLevel() )
				{
					CTapjoyManager.Instance();
				}
			}

			SCUserInterfaceManager.Instance().GetUserInterfaceScene().GameLoadingCompleted();
            SCUserInterfaceManager.Instance().GetGameScene().GameLoadingCompleted(false);
            // Interstitials are only allowed in the player's own restaurant.
            if (SCUserSceneManager.Instance().GetCurrentUserScene() != SCUserSceneTag.eSCUserSceneSelf)
            {
                mCanShowAd = false;
            }

		   

			if ( mCanShowAd )
			{
			    // Placement by user level: up to 15 gives 10, 16–25 gives 14, 26–35 gives 15,
			    // 36–45 gives 16, and 46 or more gives 17. Level 30, for example, gives placement
			    // 15. mCanShowAd is cleared after one show.
			    int adPlacement = 10;
			    uint lvlNum = SCUserDetailsManager.Instance.GetCurrentUserLevelNumber();
				if(lvlNum >= 16 && lvlNum <= 25)
				{
					adPlacement = 14;
				}
				else if(lvlNum >= 26 && lvlNum <= 35)
				{
					adPlacement = 15;
				}
				else if(lvlNum >= 36 && lvlNum <= 45)
				{
					adPlacement = 16;
				}
                else if (lvlNum >= 46)
                {
                    adPlacement = 17;
                }
				SCAdManager.Instance.ShowFBInterstitialWithPlacement(adPlacement);
				mCanShowAd = false;
			}

			SCFacebookHandler.Instance.ClaimPendingFBRewards();
            if (SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null &&
                SCUserDetailsManager.Instance.CanShowFBLikeDialogOnUpdate() &&
                SCGameStateManager.Instance.IsFacebookEnabled())
            {
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowFBLikeDialog();
                SCUserDetailsManager.Instance.SetShowFBLikeDialogOnUpdate(false);
            }
            
			// Starts a non-critical asset update for the current level in the background after
			// loading.
			SCAssetUpdater.Instance().UpdateAssetsToGameLevel((int) SCUserDetailsManager.Instance.GetCurrentLevelNumber(), false);
            
            if (mIsLaunch)
            {
				SCGameCenterAcheivementTracker.Instance.CheckForCompletedAchievements();
				SCUserStateManager.Instance.CheckPlayerIsHaker();
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene.ShowGDPRDialog();
			}

			// A return from background in the player's own restaurant counts as one more level
			// session.
			if (mIsFromBackground && SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
			{
				SCUserDetailsManager.Instance.SetLevelSessions(SCUserDetailsManager.Instance.GetLevelSessions() + 1); 
			}
            
			SCVideoAdManager.Instance.CheckAndCreditAnyVideoAdReward(mIsLaunch);

			bool showGDPRper		= SCGameVariablesConfigManager.Instance().ShouldShowGDPRDialogToPlayer();
			bool playerHasNotSeen	= SCGameVariablesConfigManager.Instance().CanCloseGDPRDialog();
			bool playerNotAgreed	= SCUserDetailsManager.Instance.HasPlayerAcceptedPrivaryPolicy();

			// Events are started here only when the prefs manager says it cannot start them
			// itself. Then any of these is enough: the GDPR dialog is not required; it is required
			// and CanCloseGDPRDialog is true; or HasPlayerAcceptedPrivaryPolicy is true.
			if(!PlayerPrefsManager.Instance().CanInitializeEvents())
			{
				if((showGDPRper && playerHasNotSeen) || !showGDPRper || playerNotAgreed)
				{
					Initializer.Instance ().InitializeEventsAfterLoading ();
				}
			}
			if (mInitialLoadingElelment)
			{
				// Fades the overlay to alpha 0 over 0.6 s; LoaderDidFaded then releases it. Older
				// animations are removed first so the fade is the one that ends.
				float duration = 0.6f;
				float toValue = 0.0f;

				mInitialLoadingElelment.renderElement.RemoveAllAnimations();
				CFadeAnimation faddingAnim = new CFadeAnimation();
				faddingAnim.Init(duration, toValue);
				faddingAnim.SetAnimationDidEndSelector(LoaderDidFaded);
				mInitialLoadingElelment.renderElement.AddAnimation(faddingAnim);
				faddingAnim.Release();
			}

			SCFacebookHandler.Instance.ClaimPendingFBShareRewards();

			if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
			{
				// Special rewards are checked after 0.7 s, just after the 0.6 s fade ends.
				renderElement.PerformSelectorAfterDelay(ClaimSpecialRewards, 0.7f);
	
				if(mIsLaunch || mIsFromBackground)
				{
					// mIsLaunch is copied because it is cleared below, before the 3 s delayed call
					// runs.
					bool launch = mIsLaunch;
					LeanTween.delayedCall (3.0f, () => {
						SCUserInterfaceManager.Instance().GetUserInterfaceScene().CheckAndShowAppleMusic(launch);
					});
				}
			}
			mIsLaunch = false;
		}

		/// <summary>
		/// Shows a special-reward dialog only when the UI scene has no child tagged 30005. Only the
		/// first reward in list order that is unclaimed, inside its time window and available for
		/// the selected language is shown.
		/// </summary>
		public void ClaimSpecialRewards()
		{
            List<SCRewardInfo> festiveRewardList = SCFestiveRewardConfigManager.Instance.GetSpecialRewardInfos();
            double curTime = CTimeManager.Instance().GetCurrentTime();
            SCUserInterfaceScene uiScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
            
			if (uiScene.renderElement.ChildWithTag(30005) == null) 
			{
                string currentLang = SCUtilities.GetSelectedLanguage();
				for (int i = 0; i < festiveRewardList.Count; i++)
				{
                    SCRewardInfo rewardInfo   = festiveRewardList[i];
                    double currentStartTime = SCUtilities.GetLocalTime(rewardInfo.GetStartTime());
                    double currentEndTime   = SCUtilities.GetLocalTime(rewardInfo.GetEndTime());

                    bool rewardNotClaimed = !SCUserDetailsManager.Instance.HasClaimedSpecialReward(rewardInfo.GetId());
                    // Both ends are inclusive: a reward from local time 100 to 200 is shown at 100
                    // and at 200 but not at 201.
                    bool showReward       = (currentStartTime <= curTime) && (curTime <= currentEndTime);

					if (rewardNotClaimed && showReward)
                    {
                        // With no selected language any reward qualifies; otherwise the reward
                        // must have an entry for that language.
                        if (currentLang.Length == 0 || rewardInfo.DoesKeyExists(currentLang))
                        {
                            uiScene.ShowChristmasGiftDialog(rewardInfo);
                            break;
                        }
					}
				}
			}
		}

		public void PauseScreen()
		{
			renderScene.PauseScreen();
		}

		public void ResumeScreen()
		{
			renderScene.ResumeScreen();
		}

		public void ResumeGame()
		{
			// Launch re-reads the saved first-play flag after checking whether a game already
			// exists.
			if(mIsLaunch)
			{
				SCUserStateManager.Instance.CheckForGameExists();
				mIsFTUEPlayed = (PlayerPrefs.GetInt("is_played_ftue", 0) > 0) ? true : false;
			}

			// The first-time sequence starts only on a fresh game at launch that has not played
			// it. The flag is saved before starting so it will not replay, and texts and
			// localization are loaded first for the sequence to use.
			if (SCUserStateManager.Instance.IsFreshGamePlay() && mIsLaunch && !mIsFTUEPlayed)
            {
				mIsFTUEPlayed = true;
				PlayerPrefs.SetInt("is_played_ftue", 1);
				SCGameConfigManager.Instance().LoadTextDetails();
        	    String userLang = SCUtilities.GetSelectedLanguage();
                SCGameConfigManager.Instance().LoadAndExtractLocalization(userLang);
                SCFTUEPlayScene.Instance().StartFTUEAnmiation(renderScene, FTUEPlayStarted, FTUEPlayComplete);
            }

            SCFTUEPlayScene.Instance().UnloadFTUEAnimations();
			// Every resume goes through a full server time sync with the long-time-difference flag
			// set.
			SyncToServerTime(false, true);
		}

		public void ResumeGameWithCurrentTime()
		{
			// When config, user state and server time are all in place and no profile fetch is
			// pending, the scenes are only told loading completed (with true). Otherwise a
			// retrying sync starts, unless a game sync is already running.
			if (!mIsRequestedForConfig && 
				 SCGameTimeManager.Instance().IsServerTimeFetchComplete() && 
				 SCGameConfigManager.Instance().IsGameConfigLoaded() &&
				 SCUserStateManager.Instance.IsUserStateLoaded() &&
				!SCGameTimeManager.Instance().IsRequiredProfileFetch())
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().GameLoadingCompleted();
				SCUserInterfaceManager.Instance().GetGameScene().GameLoadingCompleted(true);
            }
			else
			{
				bool isSyncing = SCGameSyncManager.Instance.IsSyncingGame();
				if (!isSyncing)
				{
					SyncToServerTime(true, false);
				}
			}
		}

		/// <summary>
		/// Runs the sync through a coroutine so it can wait for the user id to be synced first.
		/// </summary>
		public void SyncToServerTime(bool shouldRetry = false, bool hasLongTimeDiff = false)
		{
			CCoroutineCreator.Instance().MakeCoroutine(SyncToServerTimeAndWaiteForID(shouldRetry, hasLongTimeDiff));
		}

		IEnumerator SyncToServerTimeAndWaiteForID(bool shouldRetry, bool hasLongTimeDiff)
		{
			bool isWaitedForIdSync = false;

			// If the id is not synced yet, a non-retry sync shows the overlay and resets the stage
			// flags before waiting. isWaitedForIdSync then stops the same reset from running again
			// after the wait.
			if(!SCUIDManager.Instance.IsIDSynced)
			{
				DebugLog.Log("Waiting for Sync to complete.....");

                if (!shouldRetry)
				{
					if (SCFTUEPlayScene.Instance().IsFinishedFTUE())
					{
						LoadIntroScene();
					}

					mLoadUnloadConfig             = true;
					mIsInitialLoadStageDone       = false;
					mIsAssetsDownloaded           = false;
					isWaitedForIdSync             = true;
				}

				yield return new WaitUntil (()=>{bool tr = true;return SCUIDManager.Instance.IsIDSynced == tr;});
				DebugLog.Log("Sync to complete.....");
			}


			// A retry only re-fetches server time. The full path stops any parallel state load,
			// marks the scene for reload through mLoadUnloadScene, fetches server time, and
			// registers UpdateMainScene again so the pass restarts.
			if (shouldRetry) 
			{
				SCGameTimeManager.Instance ().FetchServerTime (shouldRetry);
			} 
			else
			{
				if (SCUserStateManager.Instance.IsParallelLoadingStarted ()) {
					SCUserStateManager.Instance.StopLoading ();
					SCUserStateManager.Instance.UnloadUserState (false);
					mLoadUnloadScene = true;
					SetLoadingStage (SCGameLoadingStage.eSCGameLoadingStageReadConfig);
				}

				SCUserInterfaceManager.Instance().GetGameScene().StopPostLoadingCompleted();

				SCGameTimeManager.Instance ().FetchServerTime (true);

				if (!isWaitedForIdSync) 
				{
					if (SCFTUEPlayScene.Instance ().IsFinishedFTUE ()) 
					{
						LoadIntroScene ();
					}
					mLoadUnloadConfig = true;
					mIsInitialLoadStageDone = false;
					mIsAssetsDownloaded = false;
					mIsCheckedDownloadedAssets = false;
				}

                CTimeManager.Instance().SetUpdateDelegate(UpdateMainScene);
			}
			yield return true;
		}

		/// <summary>
		/// Restarts the loading pass with the overlay visible; mLoadUnloadScene makes
		/// UpdateMainScene reload the scene once the user state is saved.
		/// </summary>
		public void ShowLoadScene()
		{
			mIsInitialLoadStageDone = false;
			mIsAssetsDownloaded = false;
			mIsCheckedDownloadedAssets = false;

			LoadIntroScene();
			CRenderElement.UpdateElement(mInitialLoadingElelment.renderElement);
			mLoadUnloadScene = true;
		}

		public void UnloadScene()
		{
			// Destroys the ground-base child object, then strips animations, children and textures
			// from every child scene; the scenes themselves stay in the list for LoadScene.
			CTileMap baseTileMap = SCSchemaManager.Instance.GetBaseTileMap();
            CRenderElement groundBase = baseTileMap.GetTileMapLayerRenderElement("GroundBase");
			if ( groundBase != null )
			{
				Transform child = groundBase.gameObject.transform.Find("GroundBase");
				if ( child != null)
				{
					Object.Destroy(child.gameObject);
				}
			}

			for (int i = 0; i < renderMultipleScene.mRenderSceneList.Count; i++)
			{
				renderMultipleScene.mRenderSceneList[i].RemoveAllAnimations();
				renderMultipleScene.mRenderSceneList[i].RemoveAllChilds();
				renderMultipleScene.mRenderSceneList[i].ReleaseTextures();
			}
		}

		/// <summary>
		/// Rebuilds both child scenes in place and runs their forward-transition hooks in
		/// begin-then-end order, then registers the update delegate again.
		/// </summary>
		public void LoadScene()
		{
            SCTileMapScene scTileMapScene = GetTileMapScene().gameObject.GetComponent<SCTileMapScene>();
			scTileMapScene.BuildUIFromSchema(string.Empty);
			scTileMapScene.ScreenForwardTransitionWillBegin();
			scTileMapScene.ScreenForwardTransitionDidEnd();

            SCUserInterfaceScene scUserInterfaceScene = GetUIScene().gameObject.GetComponent<SCUserInterfaceScene>();
			scUserInterfaceScene.BuildUIFromSchema(string.Empty);
			scUserInterfaceScene.ScreenForwardTransitionWillBegin();
			scUserInterfaceScene.ScreenForwardTransitionDidEnd();
            
            CTimeManager.Instance().SetUpdateDelegate(UpdateMainScene);
		}

		public void HandleTouchEndEvent(CControlElement inTarget)
		{
			renderScene.HandleTouchEndEvent(inTarget);
		}

		/// <summary>
		/// Fade-end callback. Only when the animation's receiver is the overlay is the overlay
		/// released, textures unloaded, stage reset and the right HUD shown: the top menu in the
		/// player's own restaurant, the neighbour menu otherwise.
		/// </summary>
		public void LoaderDidFaded(CAnimation inAimation)
        {
            if ( inAimation != null )
            {
                Camera.main.depth = 0;
				SCUserInterfaceScene uiScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
				CAnimation anim = inAimation;
				CRenderElement renderElement = anim.GetAnimationReceiver();
                if ( mInitialLoadingElelment.renderElement == renderElement )
                {
                    mInitialLoadingElelment.renderElement.Release();
                    mInitialLoadingElelment = null;	
                    CTextureManager.Instance().UnloadUnusedTextures();
                    mLoadingStage = SCGameLoadingStage.eSCGameLoadingStageNone;
                    mLoadingPercent = 0;
					
                    if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
                    {
						uiScene.mInterfaceScene.gameObject.SetActive(true);
                        SceneHandler.Instance().mTopMenu.gameObject.gameObject.SetActive(true);
					}
					else
					{
						NeighbourMenuHud nMenu = SceneHandler.Instance().mNeighbourMenuHud;
						nMenu.gameObject.gameObject.SetActive(true);
					}
                }

				if ( renderElement != null )
				{
					renderElement = null;
				}

				// Whenever a UI scene exists, the neighbour menu is told loading completed, even
				// if the faded element was not the overlay.
				if (uiScene != null)
				{
					NeighbourMenuHud nMenu = SceneHandler.Instance().mNeighbourMenuHud;
                    if (nMenu != null)
					{
						nMenu.GameLoadingCompleted();
					}
				}
            }
		}

		/// <summary>
		/// Returns null when the list is empty or the multi-scene is missing; callers that
		/// dereference it rely on BuildUIFromSchema having run.
		/// </summary>
		public CRenderScene GetTileMapScene()
		{
			CRenderScene tileMapScene = null;
			if(renderMultipleScene != null)
			{
				if ( renderMultipleScene.mRenderSceneList.Count > 0 )
				{
					tileMapScene = renderMultipleScene.mRenderSceneList[0].gameObject.GetComponent<CRenderScene>();
				}
			}
			return tileMapScene;
		}

		public CRenderScene GetUIScene()
		{
			CRenderScene uiScene = null;
			if (renderMultipleScene != null)
			{
				if ((renderMultipleScene.mRenderSceneList.Count > 1))
				{
					uiScene = renderMultipleScene.mRenderSceneList[1].gameObject.GetComponent<CRenderScene>();
				}
			}
			return uiScene;
		}

		// Touch handling
		public bool touchesEnded(List<CTouch> inTouches, CEvent inEvent)
		{
			bool retVal = false;
			renderMultipleScene.touchesEnded(inTouches, inEvent);
			return retVal;
		}

		public bool touchesMoved(List<CTouch> inTouches, CEvent inEvent)
		{
			bool retVal = false;
			renderMultipleScene.touchesMoved(inTouches, inEvent);
			return retVal;
		}

		public bool touchesBegan(List<CTouch> inTouches, CEvent inEvent)
		{
			bool retVal = false;
			// Any new touch unpauses the animation manager before the touch is forwarded.
			CAnimationManager.Instance().SetPaused(false);
			renderMultipleScene.touchesBegan(inTouches, inEvent);
			return retVal;
		}

		public bool touchesCancelled(List<CTouch> inTouches, CEvent inEvent)
		{
			bool retVal = false;
			renderMultipleScene.touchesCancelled(inTouches, inEvent);
			return retVal;
		}

		public bool PinchGestureDetected(CGestureState inState, CPoint inTouchPoint, float inScale, float inVelocity)
		{
			bool retVal = false;
			retVal = renderMultipleScene.PinchGestureDetected(inState, inTouchPoint, inScale, inVelocity);
			return retVal;
		}

		public void ScrollWheelRotated(float inDelta)
		{
			renderMultipleScene.ScrollWheelRotated(inDelta);
		}


		public void SetShowAd(bool inVal)
		{
			   mCanShowAd = inVal;
        }

		public void SetLaunch(bool inVal)
        {
			mIsLaunch = inVal;
        }

		public void SetFromBackground(bool inVal)
		{
			mIsFromBackground = inVal;
		}


		public bool IsFromBackground()
		{
			return mIsFromBackground;
		}

		public bool IsLoadUnloadConfig()
		{
			return mLoadUnloadConfig;
		}

		public void MoveAnimationEnded()
		{
		}
        #region Alert View Delegates

        /// <summary>
        /// Alerts are kept as a stack in SCUtilities.mAlertInfo. Cancel pops the top entry, using
        /// tag 0 if there is no entry or it has no "tag" key, and clears the delayed back switch
        /// once the stack is empty.
        /// </summary>
        public void OnAlertCancel()
        {
            int tag = 0;
            if (SCUtilities.mAlertInfo.Count > 0)
            {
                Dictionary<string, object> dic = SCUtilities.mAlertInfo[SCUtilities.mAlertInfo.Count - 1];
                SCUtilities.mAlertInfo.RemoveAt(SCUtilities.mAlertInfo.Count - 1);
                if (dic.ContainsKey("tag"))
                {
                    tag = Convert.ToInt32(dic["tag"]);
                }
            }

            if (SCUtilities.mAlertInfo.Count == 0)
            {
                SCUtilities.mDelayedBackSwitch = false;
            }

            DebugLog.Log("Alert Cancelled");

            // A few tags react to cancel; any other tag, including the default 0, does nothing
            // more.
            if (tag == 129)
            {
                SCGameTimeManager.Instance().CheckAndShowHasTimeDiffAlert();
            }
            else if (tag == 121)
            {
                SCMainScene scene = Neuron.CSceneManager.Instance().CurrentScene().GetComponent<SCMainScene>();
                if (scene != null)
                {
                    scene.SyncToServerTime(true, false);
                }
            }
            else if (tag == 125)
            {
                if (!SCNetworkInterface.Instance().IsConnectedToNetwork())
                {
                    SCGameTimeManager.Instance().CheckForInet(true);
                }
            }
			else if(tag == 132)
			{
                SCFacebookHandler.Instance.SetFBShareRewardClaimDialogShown(false);
                SCFacebookHandler.Instance.ClaimPendingFBShareRewards();
			}
			else if(tag == 165)
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowGoodyPackPurchaseAnimation();
			}
			else if(tag == 167)
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowChefHatsPurchaseAnimation();
			}
		}

		void delayedQuit()
		{
			SCUtilities.QuitApplication();
		}

        /// <summary>
        /// Button index 0 means the pressed text matches the alert's stored "ok_text"; any other
        /// text means 1. The entry must contain both "tag" and "ok_text", as the dictionary indexer
        /// throws otherwise.
        /// </summary>
        public void OnAlertFinish(string inString)
        {
            if (SCUtilities.mAlertInfo.Count > 0)
            {
                Dictionary<string, object> dic = SCUtilities.mAlertInfo[SCUtilities.mAlertInfo.Count - 1];
                int tag = Convert.ToInt32(dic["tag"]);
                int inButtonIndex = 0; // passed

                if (Convert.ToString(dic["ok_text"]).CompareTo(inString) != 0)
                {
                    inButtonIndex = 1;
                }

                SCUtilities.mAlertInfo.RemoveAt(SCUtilities.mAlertInfo.Count - 1);
                if (SCUtilities.mAlertInfo.Count == 0)
                {
                    SCUtilities.mDelayedBackSwitch = false;
                }

                OnAlertFinishWithTag(tag, inButtonIndex);
            }
        }

        /// <summary>
        /// Dispatches on the alert tag; most cases act only on button 0, and tags without a case
        /// fall through to the empty default.
        /// </summary>
        public void OnAlertFinishWithTag(int inTag, int inButtonIndex)
        {
            switch (inTag)
            {
                case 1000:
                    if (inButtonIndex == 0)
                    {
                        // State is saved before the quit, which is delayed by 0.2 s so the save
                        // call is issued first.
                        SCUserStateManager.Instance.SaveUserStateForPlayer(true, true);
                        renderElement.PerformSelectorAfterDelay(delayedQuit, 0.2f);
                    }
                    break;
                case 100:
                    break;
                case 101:
                    // Maps button 0 and 1 to request values 1 and 2.
                    SCUserStateManager.Instance.RequestForUserState(inButtonIndex + 1);
                    break;
                case 121:
                     if (inButtonIndex == 0)
                    {
                        SCUtilities.OpenURL(SCDefaults.SC_ANDROID_APP_LINK);
					}
                    break;
                case 122:
                    if (inButtonIndex == 0)
                    {
                        SCUserStateManager.Instance.AddRewardValues();
                    }
                    break;
                case 123:
                    if (inButtonIndex == 0)
                    {
                        SCMainScene scene = Neuron.CSceneManager.Instance().CurrentScene().GetComponent<SCMainScene>();
                        if (scene != null)
                        {
                            scene.SyncToServerTime(true, false);
                        }
                    }
                    break;
                case 124:
                    break;
                case 125:
                    if (inButtonIndex == 0)
                    {
                        if (!SCNetworkInterface.Instance().IsConnectedToNetwork())
                        {
                            SCGameTimeManager.Instance().CheckForInet(true);
                        }
                        else
                        {
                            SCMainScene scene = Neuron.CSceneManager.Instance().CurrentScene().GetComponent<SCMainScene>();
                            if (scene != null)
                            {
                                scene.SyncToServerTime(false, false);
                            }
                        }
                    }
                    break;
                case 126:
                    break;
                case 201:
                    // Leaving a friend's restaurant: unload their state, remove their restaurant
                    // from the UI, then return to the player's own profile.
                    SCUserStateManager.Instance.UnloadUserState(true);
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().RemoveFriendRestaurant();
                    SCUserStateManager.Instance.ReturnFromOthersProfileVisit();
                    break;
                case 127:
                    if (inButtonIndex == 0)
                    {
                        SCMainScene scene = Neuron.CSceneManager.Instance().CurrentScene().GetComponent<SCMainScene>();
                        if (scene != null)
                        {
                            scene.SyncToServerTime(false, false);
                        }
                    }
                    break;
                    case 128:
                    if (inButtonIndex == 0)
                    {
                        SCMainScene scene = Neuron.CSceneManager.Instance().CurrentScene().GetComponent<SCMainScene>();
                        if (scene != null)
                        {
                            // The profile that failed is asked for again once the server time is back.
                            scene.mIsRequestedForConfig = false;
                            scene.SyncToServerTime(true, false);
                        }
                    }
                    break;
                case 129:
                    if (inButtonIndex == 0)
                    {
                        SCMainScene scene = Neuron.CSceneManager.Instance().CurrentScene().GetComponent<SCMainScene>();
                        if (scene != null)
                        {
                            scene.SyncToServerTime(false, false);
                        }
                    }
                    break;
                case 131:
                    SCMainScene mainScene = Neuron.CSceneManager.Instance().CurrentScene().GetComponent<SCMainScene>();
                    if (mainScene != null  )
                    {
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().UpdateUserProfileWithServerCredit();
                    }
                    break;
                case 132:
                    // Pending share rewards are paid only after game loading has completed, and
                    // then set to 0 so they are not paid twice; the dialog-shown flag is cleared
                    // in every case.
                    if (SCFacebookHandler.Instance.GetPendingFBShareRewardCash() > 0 ||
                        SCFacebookHandler.Instance.GetPendingFBShareRewardGoodies() > 0 )
                    {
                        if (SCUserInterfaceManager.Instance().GetGameScene() != null &&
                            SCUserInterfaceManager.Instance().GetGameScene().IsGameLoadingCompleted())
                        {
                            if (SCFacebookHandler.Instance.GetPendingFBShareRewardCash() > 0)
                            {
                                SCUserDetailsManager.Instance.AddToCashCount(SCFacebookHandler.Instance.GetPendingFBShareRewardCash(), false, false);
                                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowCashCollectingAnimation(Vector3.zero, SCFacebookHandler.Instance.GetPendingFBShareRewardCash());
                                // Cash is added, animated from the origin and reported as cash
                                // source 6 at the current level.
                                SCEventManager.Instance.SendCashSourcesByLevel(6, SCFacebookHandler.Instance.GetPendingFBShareRewardCash());

                            }

                            if (SCFacebookHandler.Instance.GetPendingFBShareRewardGoodies() > 0)
                            {
                                SCUserDetailsManager.Instance.AddToPurchasedGoodies(SCFacebookHandler.Instance.GetPendingFBShareRewardGoodies());
                            }

                            SCFacebookHandler.Instance.SetPendingFBShareRewardCash(0);
                            SCFacebookHandler.Instance.SetPendingFBShareRewardGoodies(0);
                        }
				    }

				    SCFacebookHandler.Instance.SetFBShareRewardClaimDialogShown(false);
                    break;
                case 133:
                    if (inButtonIndex == 0)
                    {
                        SCMainScene scene = Neuron.CSceneManager.Instance().CurrentScene().GetComponent<SCMainScene>();
                        if (scene != null)
                        {
                            SCUserInterfaceManager.Instance().GetUserInterfaceScene().UpdateUserProfileGMECredit(SCStarChefDelegate.Instance().getSTECashValue(), SCStarChefDelegate.Instance().getSTECoinValue(), SCStarChefDelegate.Instance().getSTEGoodiesValue(), SCStarChefDelegate.Instance().getSTEStandardChefHatValue(), SCStarChefDelegate.Instance().getSTEPremiumChefHatValue());
                        }
                        // Stored credit values are reset whenever button 0 is pressed, even when
                        // no main scene is found.
                        SCStarChefDelegate.Instance().resetSTECreditValue();
                    }
                    break;
				case 161:
					if(inButtonIndex == 0)
					{
						SCUserInterfaceManager.Instance().GetUserInterfaceScene().PurchaseGoodyPack();
					}
				break;
				case 162:
					ChefStoreScene shScene = SceneHandler.Instance().GetDialogScene<ChefStoreScene>(SceneHandler.SceneType.ChefStoreScene);
					if(null != shScene)
					{
						shScene.UnlockFBSlots();
					}
				break;
				case 163:
					if(inButtonIndex == 0)
					{
						SCFacebookHandler.Instance.PublishOpenGraphStory();
					}
					else
					{
						SCFacebookHandler.Instance.ResetFBOGInfos();
					}
				break;
				case 164:
					
				SCInappPurchaseManager.Instance.ShowCollectionAnimation();

				break;
				case 165:
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowGoodyPackPurchaseAnimation();
				break;
				case 166:
					if(inButtonIndex == 0)
					{
						SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().PurchaseChefHatsPack();
					}
                break;
				case 167:
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowChefHatsPurchaseAnimation();
				break;
				case 168:
					if(inButtonIndex == 0)
					{
						SCUserInterfaceManager.Instance().GetUserInterfaceScene().PurchasedDailyCalendarKey();
					}
				break;
                case 221:
                    if (inButtonIndex == 0)
                    {
                        // Button 0 retries the config load through a new server sync; the other
                        // button opens the support FAQs, stops game time and flags the application
                        // to quit. The cases up to 231 follow the same pattern with different
                        // primary actions.
                        ConfigLoadingFailedFetchServerTime();
                    }
                    else
                    {
                        SCHelpshiftHandler.Instance().ShowHelpShiftSupportFAQs();
                        Time.timeScale = 0;
                        SCStarChefDelegate.Instance().ApplicationHasToQuit = true;
                    }
                    break;
                case 222:
                    if ( inButtonIndex == 0 )
                    {
                        SCUtilities.QuitApplication();
                    }
                    else
                    {
                        SCHelpshiftHandler.Instance().ShowHelpShiftSupportFAQs();
                        Time.timeScale = 0;
						SCStarChefDelegate.Instance().ApplicationHasToQuit = true;
                    }
                    break;
                case 223:
                    if (inButtonIndex == 0)
                    {
						ProfileLoadingFailedFetctFromServer();
                    }
                    else
                    {
                        SCHelpshiftHandler.Instance().ShowHelpShiftSupportFAQs();
                        Time.timeScale = 0;
						SCStarChefDelegate.Instance().ApplicationHasToQuit = true;
                    }
                    break;
                case 224:
                    if (inButtonIndex == 0)
                    {
                        SCUtilities.QuitApplication();
                    }
                    else
                    {
                        SCHelpshiftHandler.Instance().ShowHelpShiftSupportFAQs();
                        Time.timeScale = 0;
						SCStarChefDelegate.Instance().ApplicationHasToQuit = true;
                    }
                    break;
                case 231:
                    if (inButtonIndex == 0)
                    {
                        SCUtilities.QuitApplication();
                    }
                    else
                    {
                        SCHelpshiftHandler.Instance().ShowHelpShiftSupportFAQs();
                        Time.timeScale = 0;
						SCStarChefDelegate.Instance().ApplicationHasToQuit = true;
                    }
                    break;
                case 232:
                    // Clears the storage-alert block so UpdateMainScene checks again next frame;
                    // if 100 of space is still not free, the application quits.
                    mIsStroageSpaceAlertShown = false;
                    if (!SCUtilities.IsRequiredDiskSpaceAvailable(100))
                    {
                        SCUtilities.QuitApplication();
                    }
                    break;
				case 241:
					SCTelraRaManager.Instance().RefreshPurchaseRecipts();
				break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Clearing mIsRequestedForConfig lets UpdateMainScene request the profile again once the
        /// new server sync completes.
        /// </summary>
        public void ConfigLoadingFailedFetchServerTime()
        {
			mIsRequestedForConfig = false;
			SyncToServerTime(false, false);
 		}

        public void ProfileLoadingFailedFetctFromServer()
        {
			// Deletes the locally cached profile file, if present, so the reload below has to use
			// the server copy; the server-game flag is set before the load is started.
			string cachePath = CPathUtilities.GetApplicationDocumentsDirectory() + "/assets/game/mygame_1.json";
			if( CPathUtilities.IsFileExistsAtPath(cachePath) )
			{
				File.Delete(cachePath);
			}

			SCGameTimeManager.Instance().SetUseAndLoadServerGame(true);
			SCUserStateManager.Instance.LoadUserStateForPlayer(string.Empty);
		}

        #endregion
    }
}

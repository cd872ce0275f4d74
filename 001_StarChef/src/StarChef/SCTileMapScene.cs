/*
 * Drives the tile-map scene: Awake hooks this component's transition, schema, touch, pinch and
 * scroll handlers into the sibling CRenderScene and CRenderElement, and BuildUIFromSchema resets
 * state through InitScene and picks zoom limits and a scale factor from the screen size. When the
 * forward transition ends, the base tile map is loaded, the render element is sized, centred and
 * scaled to the minimum zoom, and UpdateScene becomes the time manager's update delegate. Once
 * user state has loaded, a coroutine spawns staff, unlocks objects and sets up UI, terrain
 * separators, storages and ads. mMainCamera is set only in SetupTileMapScene, so the camera
 * accessors need that to have run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Neuron;

namespace StarChef
{
	[RequireComponent(typeof(CRenderScene))]
	public partial class SCTileMapScene : MonoBehaviour
	{
		/// <summary>
		/// Both render references are filled in Awake by GetComponent on this GameObject.
		/// </summary>
		internal CRenderElement renderElement;
		internal CRenderScene renderScene;

		/// <summary>
		/// Default zoom limits, copied into the m-prefixed fields by BuildUIFromSchema.
		/// </summary>
		public const float kMinBaseZoomValue = 0.34f;
		public const float kMinZoomValue = 0.44f;
		public const float kMidZoomValue = 0.7f;
		public const float kMaxZoomValue = 0.9f;

		/// <summary>
		/// Replace the max and mid limits only when both screen ratios in BuildUIFromSchema differ
		/// from 1.
		/// </summary>
		public const float kMidZoomValueIPhone = 0.84f;
		public const float kMaxZoomValueIPhone = 1.2f;

		public readonly int SC_SINGLE_BASE_ELE_TAG = 1111111;

		/// <summary>
		/// Per-instance zoom limits chosen in BuildUIFromSchema; the min base and min values always
		/// keep their constant defaults.
		/// </summary>
		protected float mMinBaseZoomValue;
		protected float mMinZoomValue;
		protected float mMidZoomValue;
		protected float mMaxZoomValue;

		protected CPoint mTouchPoint;

		protected bool mIsTouchMoved;
		protected bool mIsMoving;
		protected bool mIsAnimating;
		public int mDontUpdate;

		protected CRenderElement mFollowElement;
		protected bool mIsGradually;
		protected bool mIsPinchStarted;
		protected CRenderElement mSnapElement;

		protected bool mCanPan;

		protected CPoint mRunDelta;

		protected CPoint mDistance;

		protected CPoint mPreviousPos;
		protected double mPreviousTouchTime;
		protected float mPrevVelocity;
		protected Vector3 mVelocity;
		protected float mMoveDeltaTime;

		protected CEaseBase mMoveAnimEase;
		protected CEaseBase mPanAnimEase;
		protected CSelectorWithParam mPanEndSelector;

		protected float mInitialDistance;
		/// <summary>
		/// Starts at 1 in InitScene and is set to mMinZoomValue in SetupTileMapScene; the applied
		/// scale is this value times mScaleFactor.
		/// </summary>
		protected float mScreenZoomVal;
		/// <summary>
		/// Either 1 or 0.5, as chosen in BuildUIFromSchema.
		/// </summary>
		protected float mScaleFactor;
		protected float mScreenZoomSpeed;
		protected SCSCeneZoomDirection mZoomDirection;
		protected bool mZoomPinchEnded;

		protected CRect mBoundingRect;

		protected bool mIsGameLoadingCompleted;
		protected bool mShowTutorial;
		protected bool mCanRender;

		protected CTileMap mTileMapInfo;

		protected SCGameEntity mSelectedGameEntity;

		protected float mAchievementDeltaAccum;
		protected float mTerrainUpdateAccum;
		public float mDragUpdateAccum;

		protected SCGameEntityTypes mPlacableType;
		protected uint mPlacableTypeID;
		protected CPoint mPlacablePrevTileCoord;

		protected SCTileMapGameState mCurrentGameState;

		protected SCRedesignStates mCurrentRedesignScene;

		protected SCTileMapMode mTMMode;
		protected SCTMModeAddNewType mNewObjectType;
		protected SCTMModeRearrangeType mRearrangeType;

		/// <summary>
		/// Created once in InitScene and reused when the scene is rebuilt.
		/// </summary>
		private GameObject mTileMapContainerGO;
		private Transform mMainCamera;

		private CPoint mPrevTouchPt;
		private CPoint mInitialTouchPt;
		private CPoint mFinalOrigin;
		private bool mCanContinueWithTutorial;

		private CPoint mPrevMoveCoord;

		private bool mDoesPilNeedsDataRefetch;
		/// <summary>
		/// Holds the running post-loading coroutine so it can be stopped or replaced, and is
		/// cleared when the routine finishes.
		/// </summary>
		private System.Collections.IEnumerator mPostLoadingRoutine;

        private bool mOfferActive;

		/// <summary>
		/// Only x and y are replaced, so the camera keeps its z depth.
		/// </summary>
		public void SetCameraPos(Vector3 camPos)
		{
			Vector3 camPosition = this.mMainCamera.localPosition;
			camPosition.x = camPos.x;
			camPosition.y = camPos.y;
			this.mMainCamera.localPosition = camPosition;
		}

		/// <summary>
		/// Drops z and returns only the camera's local x and y.
		/// </summary>
		public CPoint GetCameraPos()
		{
			Vector3 camPosition = this.mMainCamera.localPosition;
			return  CGeometry.CPointMake(camPosition.x, camPosition.y);
		}

		public bool IsGameLoadingCompleted()
		{
			return mIsGameLoadingCompleted;
		}

		public CTileMap GetTileMapInfo()
		{
			return mTileMapInfo;
		}

		public bool IsRendering()
		{
			return mCanRender;
		}

		public CRenderElement GetFollowElement()
		{
			return mFollowElement;
		}

		/// <summary>
		/// After this wiring, CRenderScene calls BuildUIFromSchema and the transition hooks, and
		/// CRenderElement routes all touch, pinch and scroll input to this class.
		/// </summary>
		void Awake()
		{
			this.renderElement = GetComponent<CRenderElement>();
			this.renderScene = GetComponent<CRenderScene>();
			this.renderScene.m_ScreenForwardTransitionWillBegin = ScreenForwardTransitionWillBegin;
			this.renderScene.m_ScreenForwardTransitionDidEnd = ScreenForwardTransitionDidEnd;
			this.renderScene.m_BuildUIFromSchemaHandler = BuildUIFromSchema;


			this.renderElement.m_TouchesBeganOverride = touchesBegan;
			this.renderElement.m_TouchesEndedOverride = touchesEnded;
			this.renderElement.m_TouchesMovedOverride = touchesMoved;
			this.renderElement.m_TouchesCancelledOverride = touchesCancelled;
			this.renderElement.m_PinchGestureOverride = PinchGestureDetected;
			this.renderElement.m_ScrollWheelRotated = ScrollWheelRotated;

			// The three accumulators start at 1.0 here, and InitScene does not reset them.
			mAchievementDeltaAccum = 1.0f;
			mTerrainUpdateAccum = 1.0f;
			mDragUpdateAccum = 1.0f;
			mSnapElement = null;

			mDoesPilNeedsDataRefetch = false;
			mPostLoadingRoutine = null;
		}

		/// <summary>
		/// Resets input, zoom, placement and mode state to defaults, and turns rendering and global
		/// animation playback on through CanRender(true).
		/// </summary>
		private void InitScene()
		{
			mCanPan = true;
			mIsAnimating = false;
			mDontUpdate = 0;
			mScreenZoomVal = 1;
			mInitialDistance = 0.0f;
			// Stays null until LoadInitialTileMap runs after the forward transition.
			mTileMapInfo = null;
			mPanEndSelector = null;

			mSelectedGameEntity = null;

			mPlacableType = SCGameEntityTypes.eSCGameEntityTypeNone;
			mPlacableTypeID = 0;
			mPlacablePrevTileCoord = CGeometry.CPointMake(0, 0);

			mCurrentGameState = SCTileMapGameState.eGameplayState;

			mTMMode = SCTileMapMode.eTMModeNone;
			mNewObjectType = SCTMModeAddNewType.eTMAddNone;
			mRearrangeType = SCTMModeRearrangeType.eTMRearrangeNone;
			mZoomPinchEnded = false;
			mShowTutorial = true;
			mIsGameLoadingCompleted = false;
			mScreenZoomSpeed = 1.02f;
			mZoomDirection = SCSCeneZoomDirection.eSCSCeneZoomDirectionNone;
			mCanContinueWithTutorial = true;

			this.CanRender(true);

			mFollowElement = null;
			mSnapElement = null;

			mMoveAnimEase = new CEaseQuintOut();
			mPanAnimEase = new CEaseQuartOut();

			// The hierarchy is built only the first time: a TileConGO container with a
			// TileMapBaseGO child, set as the element's container transform and parented to this
			// object with worldPositionStays false, so it keeps its local coordinates.
			if (mTileMapContainerGO == null)
			{
				mTileMapContainerGO = new GameObject("TileConGO");

				GameObject tMap = new GameObject("TileMapBaseGO");

				this.renderElement.mContainerTransform = mTileMapContainerGO.transform;
				tMap.transform.SetParent(this.renderElement.mContainerTransform);

				this.renderElement.mContainerTransform.SetParent(this.renderElement.gameObject.transform, false);
			}

			mVelocity = Vector3.zero;

			mPrevMoveCoord = CGeometry.CPointZero;
		}

		public void BuildUIFromSchema(string inSchemaName)
		{
			InitScene();

			CSize size = CGameManagerWrapper.GetScreenSize();
			CRect frame = this.renderElement.GetFrame();

			frame.size.width = size.width;
			frame.size.height = size.height;

			CSceneManager.Instance().SetVisibleRect(frame);

			mScaleFactor = 1;
			mMaxZoomValue = kMaxZoomValue;
			mMidZoomValue = kMidZoomValue;
			mMinZoomValue = kMinZoomValue;
			mMinBaseZoomValue = kMinBaseZoomValue;
			// Compares the screen with 1024x768: at 1024x768 the ratio is (1,1) and the defaults
			// stay; at 2048x1536 it is (2,2), so the scale becomes 0.5 with the iPhone max and mid
			// zoom. Both components must differ from 1, so a 1024-wide screen of any height keeps
			// the defaults.
			CPoint rattio = CGeometry.CPointMake(size.width / 1024, size.height / 768);

			if (rattio.x != 1 && rattio.y != 1)
			{
				mScaleFactor = 0.5f;
				mMaxZoomValue = kMaxZoomValueIPhone;
				mMidZoomValue = kMidZoomValueIPhone;
			}
		}

		/// <summary>
		/// Because CanRender also writes the static CAnimationManager.PlayAllAnims, this restores
		/// global animation playback when the scene goes away.
		/// </summary>
		public void OnDestroy()
		{
			this.CanRender(true);
		}

		/// <summary>
		/// The shouldDisable argument is not read; the flag both gates this scene's rendering and
		/// sets animation playback for every element.
		/// </summary>
		public void CanRender(bool inVal, bool shouldDisable = false)
		{
			CAnimationManager.PlayAllAnims = inVal;
			mCanRender = inVal;
		}

		/// <summary>
		/// Lazily creates a cloned render element sized to the screen and centred at half its width
		/// and height, then applies a fresh screenshot texture to it. inVal is not read; the
		/// element's visibility follows shouldDisable.
		/// </summary>
		public void TilemapSnapshot(bool inVal, bool shouldDisable = false)
		{
			if (mSnapElement == null)
			{
				mSnapElement = SCUnityAnimationController.Instance().GetClonedRenderElement();
				CSize size = CGameManagerWrapper.GetScreenSize();
				mSnapElement.SetFrame(CGeometry.CRectMake(size.width/2, size.height/2, size.width, size.height));
				mSnapElement.SetScaleValue(CGeometry.CPointMake(1f, 1f));
			}
			else if(!mSnapElement.gameObject.activeSelf)
			{
				mSnapElement.gameObject.SetActive(true);
			}
			CRenderElement.UpdateElement(mSnapElement);

			Texture texture = RenderTextureHelper.Instance.CreateScreenShotTexure();

			// When no texture is returned, the element keeps whatever texture it had, but
			// visibility and parenting below are still applied.
			if (texture)
			{
				texture.name = "TilemapSnapshot";
				// Start runs only once, before the first texture is applied.
				if(!mSnapElement.mIsStarted)
				{
					mSnapElement.Start();
				}
				mSnapElement.UseTexture(texture);
				mSnapElement.SetIsDirty(true);
				CRenderElement.UpdateElement(mSnapElement);
			}
			mSnapElement.SetIsVisible(shouldDisable);
			// When shown, the snapshot is moved under the SCStarChefDelegate instance, using the
			// pivot object instead when mParGONeeded is set.
			if (shouldDisable)
			{
				if(mSnapElement.mParGONeeded)
					mSnapElement.GetPivotGameObject().transform.SetParent(SCStarChefDelegate.Instance().transform);
				else
					mSnapElement.gameObject.transform.SetParent(SCStarChefDelegate.Instance().transform);
			}
		}

		/// <summary>
		/// Leaves redesign mode before the scene transition begins.
		/// </summary>
		public void ScreenForwardTransitionWillBegin()
		{
			SCGameObjectManager objectManager = SCGameObjectManager.Instance;
			objectManager.ExitRedesignMode();
		}

		/// <summary>
		/// Order matters: SetupTileMapScene reads the map dimensions loaded on the previous line,
		/// and UpdateScene is registered only once setup is done.
		/// </summary>
		public void ScreenForwardTransitionDidEnd()
		{
			LoadInitialTileMap();
			SetupTileMapScene();
			CTimeManager.Instance().SetUpdateDelegate(UpdateScene);
        }

		public void UpdateStorages()
		{
			this.UpdateRefrigeratorStorage();
			this.UpdateBackYardStorage();
            this.UpdateRecipeStorage();
		}

		/// <summary>
		/// Only the first refrigerator-type storage is updated; an empty list does nothing.
		/// </summary>
		public void UpdateRefrigeratorStorage()
		{
			List<SCGameObject> lstObj = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeStorage, (ushort)SCStorageSubTypes.eSCStorageTypeRefrigerator,false);
			if (lstObj.Count > 0)
			{
				SCGameObject sGameObj = lstObj[0] as SCGameObject;
				if (sGameObj != null)
				{
					(sGameObj as SCStorageObject).UpdateStorage(sGameObj.GetGameEntityRef());
				}
			}
		}

        /// <summary>
        /// Same as the refrigerator case, for the wooden-cabinet subtype.
        /// </summary>
        public void UpdateBackYardStorage()
        {
            List<SCGameObject> lstObj = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeStorage, (ushort)SCStorageSubTypes.eSCStorageTypeWoodenCabinet, false);
            if (lstObj.Count > 0)
            {
                SCGameObject sGameObj = lstObj[0] as SCGameObject;
                if (sGameObj != null)
                {
                    (sGameObj as SCStorageObject).UpdateStorage(sGameObj.GetGameEntityRef());
                }
            }
        }

        /// <summary>
        /// Same pattern, for the pantry subtype.
        /// </summary>
        public void UpdateRecipeStorage()
        {
            List<SCGameObject> lstObj = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeStorage, (ushort)SCStorageSubTypes.eSCStorageTypePantry, false);
            if (lstObj.Count > 0)
            {
                SCGameObject sGameObj = lstObj[0] as SCGameObject;
                if (sGameObj != null)
                {
                    (sGameObj as SCStorageObject).UpdateStorage(sGameObj.GetGameEntityRef());
                }
            }
        }

		public void LoadInitialTileMap()
		{
			mTileMapInfo = SCSchemaManager.Instance.GetBaseTileMap();
		}

		/// <summary>
		/// Sets the map frame to columns times tile width, and rows times tile height plus the tile
		/// object height. For example, 100 columns of 64 gives a width of 6400. Needs mTileMapInfo
		/// and Camera.main to be present.
		/// </summary>
		public void SetupTileMapScene()
		{
			this.mMainCamera = Camera.main.transform;
			CRect frame = CGeometry.CRectZero;
			frame.size = CGeometry.CSizeMake((mTileMapInfo.GetMapWidth() * mTileMapInfo.GetMapTileWidth()),
				(mTileMapInfo.GetMapHeight() * mTileMapInfo.GetMapTileHeight()) + mTileMapInfo.GetTileObjectHeight());

			renderElement.SetFrame(frame, true);

			// The bounding rect spans the positions of two fixed tile coordinates; its size is
			// their coordinate differences.
			CPoint topRight = mTileMapInfo.PositionForTileCoord(CGeometry.CPointMake(6, 122));
			CPoint bottomRight = mTileMapInfo.PositionForTileCoord(CGeometry.CPointMake(255, 133));
			mBoundingRect.origin = topRight;
			mBoundingRect.size = CGeometry.CSizeMake((bottomRight.x - topRight.x),
				(bottomRight.y - topRight.y));

			CRect panableViewRect = GetPanableViewRect();

			CRect backObjectsFrame = renderElement.GetFrame();
			// Centres the map inside the pannable rect: a 2000-wide rect and a 1500-wide frame
			// give an origin x of 250.
			CPoint objectPosition = CGeometry.CPointMake((panableViewRect.size.width - backObjectsFrame.size.width) / 2.0f,
				(panableViewRect.size.height - backObjectsFrame.size.height) / 2.0f);
			backObjectsFrame.origin = objectPosition;
			renderElement.SetFrame(backObjectsFrame);

			// Opens at minimum zoom; on half-scale screens the applied scale is 0.44 times 0.5,
			// which is 0.22. The anchor sits at the pannable rect's centre.
			mScreenZoomVal = mMinZoomValue;
			renderElement.SetScaleValue(CGeometry.CPointMake(mScreenZoomVal * mScaleFactor, mScreenZoomVal * mScaleFactor));
			renderElement.SetAnchorPoint(CGeometry.CPointMake(panableViewRect.size.width * 0.5f, panableViewRect.size.height * 0.5f));
		}

		/// <summary>
		/// Forwards to the SCMainScene on the current scene's GameObject, as do the next two
		/// methods.
		/// </summary>
		public void GameConfiLoadingCompleted()
		{
			GameObject goBaseScene = CSceneManager.Instance().CurrentScene().gameObject;
			goBaseScene.GetComponent<SCMainScene>().GameConfiLoadingCompleted();
		}

		public void GameUserStateFetchCompleted()
		{
			GameObject goBaseScene = CSceneManager.Instance().CurrentScene().gameObject;
			goBaseScene.GetComponent<SCMainScene>().GameUserStateFetchCompleted();
		}

		public void GameUserFriendStateFetchCompleted()
		{
			GameObject goBaseScene = CSceneManager.Instance().CurrentScene().gameObject;
			goBaseScene.GetComponent<SCMainScene>().GameUserFriendStateFetchCompleted();
		}

		/// <summary>
		/// Stops any earlier post-loading routine first, so only one runs at a time.
		/// </summary>
		public void GameUserStateLoadingCompleted()
		{
			if(mPostLoadingRoutine != null)
			{
				CCoroutineCreator.Instance().StopMyCoroutine(mPostLoadingRoutine);
			}
			mPostLoadingRoutine = PostLoadingCompleted();
			CCoroutineCreator.Instance().MakeCoroutine(mPostLoadingRoutine);
		}

		public void StopPostLoadingCompleted()
		{
			if(mPostLoadingRoutine != null)
			{
				CCoroutineCreator.Instance().StopMyCoroutine(mPostLoadingRoutine);
				mPostLoadingRoutine = null;
			}
		}

		/// <summary>
		/// Every step runs in the coroutine's first step, before its single yield. GC.Collect calls
		/// separate the spawn, unlock, UI and ad phases.
		/// </summary>
		public IEnumerator PostLoadingCompleted()
		{
			GC.Collect();

			// Instance initialise for Back Yard Manager
			SCBackYardManager.Instance.InstanceInitialise();
			SCWaiterManager.Instance.SpawnNewWaiter();
			SCCleanerManager.Instance.CheckAndSpawnCleaners();

			GC.Collect();
			SCGameObjectManager.Instance.CheckAndSpownWaiters();
			SCGameObjectManager.Instance.CheckAndSpownLinecooks();
			// An exception from spawning a gardener is swallowed, so the remaining setup still
			// runs.
			try
			{
				SCGardenerManager.Instance.SpawnNewGardener();
			}
			catch (Exception)
			{
				
			}
			SCGameObjectManager.Instance.CheckAndSpownGardener();
            GC.Collect();
			SCGameObjectManager.Instance.UnlockObjectsFromDefaultList();
			SCGameObjectManager.Instance.CheckAndUnlockSpecialObjects();
			SCGameObjectManager.Instance.CheckAndUnlockFortuneHut();
            SCGameObjectManager.Instance.ApplyZodersForObjects();

			SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetupUIControls();
			UpdateOrderWheelOnTerrain();
			GC.Collect();

			// Adds a restaurant separator for each unlocked terrain group.
			List<int> terrainGroupList = SCTerrainUnlockManager.Instance.GetUnlockedTerrainGroup();

			foreach (int terrainId in terrainGroupList)
			{
				AddRestaurantSeperatorForTerrainID(terrainId);
			}

			UpdateStorages();

            int sceneType = (int)SCUserSceneManager.Instance().GetCurrentUserScene();
            // Runs only when the current user scene casts to 0. The garden restaurant level is
            // recorded once: when terrain group 20 is unlocked and no level above 0 is stored yet.
            if (sceneType == 0)
            { 
                uint currLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
                if (SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(20) &&
                    SCGameStateManager.Instance.GetGardenRestaurantContructedLevel() <= 0)
                {
                    SCGameStateManager.Instance.SetGardenRestaurantContructedLevel((int)currLevel);

                }
                // update the vault storage capacity
                SCGameObjectManager.Instance.UpdateStorageCapacityToGameState();

                // Checks for cuisine intros on the UI scene after 8 seconds.
                CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(new CSelectorWithParam(
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().CheckAnyCuisineIntroForOrdersDel),
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene(), 8.0f);
                SCAdManager.Instance.CacheNativeAds();
            }

            SCAdManager.Instance.SetupNativeAds();
            SCAdManager.Instance.CheckAndShowNativeAds();
            SCPoolPartyManager.Instance.Setup();
            SCParkingLotManager.Instance.Setup();

            // After returning from another restaurant, the level-up check runs 0.5 seconds later.
            if (SCUserStateManager.Instance.IsReturningFromOthersRestaurent())
            {
                CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(new CSelector(
                    SCUserDetailsManager.Instance.CheckForLevelUp), SCUserDetailsManager.Instance, 0.5f);
            }

			GC.Collect();
			// Clearing the field means StopPostLoadingCompleted will not try to stop a routine
			// that has finished.
			mPostLoadingRoutine = null;
			yield return null;
		}
	}
}

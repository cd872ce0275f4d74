/*
 * Base MonoBehaviour for pop-up dialogs that handles showing, closing and destroying a dialog over
 * a full-screen backdrop, and loads entity images into dialog Images. Showing runs from
 * ShowSceneFromPoint to ShowDialog, which either tweens the scale up or shows at once, then calls
 * DialogShowWillStart (activates the object, pauses map rendering, reorders dialogs) and
 * DialogShowComplete (fades in the backdrop). Closing runs from CloseDialog, through an optional
 * shrink tween, to DialogHideComplete, whose coroutine DelayedCanRenderForClose waits for
 * mIsDialogLoading to clear, frees textures, resumes map rendering and destroys the object.
 * Texture names gathered by LoadEntityImageToElement's callbacks go into mLoadedTextureNames so
 * both the close path and OnDestroy can unload them.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using Neuron;

using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace StarChef
{
	// DialogScene
	public class DialogScene : MonoBehaviour
	{
		/// <summary>
		/// ShowSceneFromPoint ignores a start point equal to this one, as it does Vector2.zero, and
		/// keeps the stored point.
		/// </summary>
		public static readonly Vector2 		SC_DIALOG_DEFAULT_PT					= new Vector2(0.5f, 0.5f);
		/// <summary>
		/// An animated show tweens the scale from this value up to SC_DIALOG_SHOW_END_SCALE, and an
		/// animated close tweens it back down.
		/// </summary>
		public static readonly float		SC_DIALOG_SHOW_START_SCALE				= 0.3f;
		public static readonly float		SC_DIALOG_SHOW_END_SCALE				= 1.0f;
		public static readonly float		SC_ITEM_LOAD_START_DELAY				= 0.7f;
		public static readonly float		SC_ITEM_LOAD_OFFSET_DELAY				= 0.1f;
		public static readonly float		SC_ITEM_LOAD_OFFSET_DELAY_SKIP			= 1.3f;
		/// <summary>
		/// Durations in seconds passed to LeanTween: the show tween takes 0.55 s by default and the
		/// hide tween 0.02 s.
		/// </summary>
		public static readonly float		SC_DIALOG_SHOW_SPEED					= 0.55f;
		public static readonly float		SC_DIALOG_HIDE_SPEED					= 0.02f;
		public static readonly float		SC_DIALOG_BG_HIDE_SPEED					= 0.01f;

		/// <summary>
		/// Full-screen backdrop behind the dialog. Awake sizes it to the canvas and points its
		/// Button at CloseDialog, and DialogShowComplete fades its Image alpha in.
		/// </summary>
		public GameObject					mBackBGGO;
		/// <summary>
		/// Names of textures loaded for this dialog, added by the image-loading callbacks and
		/// cleared by ReleaseLoadedTextures.
		/// </summary>
		protected internal List<string>		mLoadedTextureNames;
		protected Vector2					mDialogShowStartPoint;
		protected Vector2					mDialogShowEndPoint;
		protected bool						mAnimateShowHide;
		protected float						mHideAnimDuration;
		/// <summary>
		/// Stays true until DialogShowComplete runs. DelayedCanRenderForClose will not unload or
		/// destroy anything until it becomes false.
		/// </summary>
		protected internal bool				mIsDialogLoading							= true;
		/// <summary>
		/// Set once a close has started, so further CloseDialog calls (for example repeated
		/// backdrop taps) do nothing.
		/// </summary>
		protected internal bool				mIsDialogClosing							= false;
		protected bool						mCanCloseDialogForOutsideTap;
		protected bool						mPauseRenderMapOnDialogDisplay;
		/// <summary>
		/// Only size.height is read from this rect, as the target alpha of the backdrop.
		/// </summary>
		protected CRect						mBGColor;
		protected SCAnimator				mShowAnimator;
		protected float						mDialogStartScale;
		protected float						mShowAnimDuration;
		protected DialogInfo				mDialogInfo;

		//--------------------------------------------------------------
		public DialogScene ()
		{
			mLoadedTextureNames 					= new List<string>();
			
			mDialogShowStartPoint					= new Vector2(0.5f, 0.5f);
			
			// defaults
			mDialogShowStartPoint 					= new Vector2(0.5f, 0.5f);
			
			// The fourth argument, 0.725, becomes the backdrop's target alpha.
			mBGColor 								= CGeometry.CRectMake(0.0f, 0.0f, 0.0f, 0.725f);
			
			mIsDialogLoading						= true;
			mIsDialogClosing						= false;
			
			// hide stuff
			mHideAnimDuration						= SC_DIALOG_HIDE_SPEED;
			
			mCanCloseDialogForOutsideTap 			= false;
			// By default every dialog pauses tile-map rendering while it is shown.
			mPauseRenderMapOnDialogDisplay			= true;
			
			mShowAnimator 							= null;
			mShowAnimDuration						= SC_DIALOG_SHOW_SPEED;
			mDialogStartScale						= SC_DIALOG_SHOW_START_SCALE;
		}
		
		//--------------------------------------------------------------
		public bool CanCloseDialogForOutsideTap
		{
			get{ return mCanCloseDialogForOutsideTap; }
			set{ mCanCloseDialogForOutsideTap = value; }
		}

		//--------------------------------------------------------------
		public bool PauseRenderMapOnDialogDisplay
		{
			get{ return mPauseRenderMapOnDialogDisplay; }
			set{ mPauseRenderMapOnDialogDisplay = value; }
		}

		//--------------------------------------------------------------
		public bool IsDialogClosing
		{
			get{ return mIsDialogClosing; }
		}

		// Create Mono Functions
		//--------------------------------------------------------------
		// Init components in here, do not make connections to other objects
		public virtual void Awake ()
		{
			// The listener is removed before it is added, so running Awake more than once never
			// registers CloseDialog twice.
			if (mBackBGGO != null && mBackBGGO.GetComponent<UnityEngine.UI.Button>() != null)
			{
				mBackBGGO.GetComponent<UnityEngine.UI.Button>().onClick.RemoveListener (CloseDialog);
				mBackBGGO.GetComponent<UnityEngine.UI.Button>().onClick.AddListener (CloseDialog);
				
				// With no transition the backdrop shows no tint or colour change when it is
				// tapped.
				mBackBGGO.GetComponent<UnityEngine.UI.Button>().transition				= UnityEngine.UI.Selectable.Transition.None;
			}
			
			if (mBackBGGO != null)
			{
				RectTransform screenRt					= mBackBGGO.GetComponent<RectTransform>();
				
				// The backdrop takes the current canvas's width and height so that it covers the
				// whole screen.
				RectTransform parentRt					= SCUtilities.GetCurrentUICanvasObject().GetComponent<RectTransform>();
				float screenW							= parentRt.rect.width;
				float screenH							= parentRt.rect.height;
				
				screenRt.sizeDelta = new Vector2(screenW, screenH);
			}
		}
		
		//--------------------------------------------------------------
		public void SetBGColor(CRect inColor)
		{
			mBGColor = inColor;
		}
		
		//--------------------------------------------------------------
		public CRect GetBGColor()
		{
			return mBGColor;
		}
		
		//--------------------------------------------------------------
		public void SetModal(bool inVal)
		{
		}
		
		//--------------------------------------------------------------
		public bool IsModal()
		{
			// Always reports true.
			bool isModal 					= true;
			
			return isModal;
		}

		//--------------------------------------------------------------
		public void SetShowAnimator(SCAnimator inAnimator)
		{
		}

		//--------------------------------------------------------------
		public SCAnimator GetShowAnimator()
		{
			return mShowAnimator;
		}

		//--------------------------------------------------------------
		public virtual void OnDestroy()
		{
			// Frees any textures still listed, then asks the bottom bar to refresh if the UI
			// manager and its scene exist.
			ReleaseLoadedTextures();
			
			if (SCUserInterfaceManager.Instance() != null && SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null)
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().UpdateBottomBarControl();
			}
		}

		//--------------------------------------------------------------
		public virtual void SetupScene()
		{
			// Leaves the dialog inactive with an invisible, disabled backdrop. The show path turns
			// both back on.
			if (this.gameObject.activeSelf)
			{
				this.gameObject.SetActive(false);
			}
			
			if (mBackBGGO != null && mBackBGGO.GetComponent<UnityEngine.UI.Image>() != null)
			{
				mBackBGGO.GetComponent<UnityEngine.UI.Image>().color 					= Color.clear;
				mBackBGGO.GetComponent<UnityEngine.UI.Image>().enabled					= false;
				
				if (mBackBGGO.GetComponent<UnityEngine.UI.Button>() != null)
				{
					// Until the show completes, the backdrop only takes taps if outside-tap
					// closing is enabled.
					mBackBGGO.GetComponent<UnityEngine.UI.Button>().interactable		= mCanCloseDialogForOutsideTap;
				}
			}
		}
		
		//--------------------------------------------------------------
		public void ShowSceneFromPoint(bool shouldAnimate 			= false,
									   Vector2 inStartPoint 		= default(Vector2))
		{
			// if no start pt passed, can use default
			if (inStartPoint != SC_DIALOG_DEFAULT_PT)
			{
				if (inStartPoint != Vector2.zero)
				{
					mDialogShowStartPoint 				= inStartPoint;
				}
			}
			
			// reset any local scales
			this.gameObject.transform.localScale		= Vector3.one;
			
			mAnimateShowHide 							= shouldAnimate;
			
			// The object stays inactive until DialogShowWillStart. In the animated path that
			// happens in the tween's start callback.
			if (this.gameObject.activeSelf)
			{
				this.gameObject.SetActive(false);
			}

			// Expects a DialogInfo component on the same object. Dialogs tagged DialogOrderMystery
			// never pause the map.
			DialogInfo dialogInfo 							= (this.gameObject.GetComponent<DialogInfo>());
			if (mPauseRenderMapOnDialogDisplay && dialogInfo.GetTag() != (int)SCViewTags.DialogOrderMystery)
			{
				SCGameObjectManager.Instance.GetTileMapScene().CanRender(false, false);
			}

			ShowDialog();
		}

		//--------------------------------------------------------------
		public void SetAnimateShowHide(bool inVal)
		{
			mAnimateShowHide 				= inVal;
		}
		
		//--------------------------------------------------------------
		public void SetHideAnimDuration(float inVal)
		{
			mHideAnimDuration 				= inVal;
		}
		
		//--------------------------------------------------------------
		public void SetShowAnimDuration(float inVal)
		{
			mShowAnimDuration 				= inVal;
		}
		
		//--------------------------------------------------------------
		public void SetCloseDialogForOutsideTap(bool inVal)
		{
			mCanCloseDialogForOutsideTap 	= inVal;
		}
		
		//--------------------------------------------------------------
		public void SetDialogShowStartPoint(Vector2 inPoint)
		{
			mDialogShowStartPoint			= inPoint;
		}
		
		//--------------------------------------------------------------
		public void SetDialogShowStartScale(float inVal)
		{
			mDialogStartScale				= inVal;
		}
		
		//--------------------------------------------------------------
		public virtual void DialogShowWillStart(System.Object inObject)
		{
			// Reached once per show, either from the tween's start callback or directly in the
			// non-animated path.
			if (!this.gameObject.activeSelf)
			{
				this.gameObject.SetActive(true);
			}

			DialogInfo dialogInfo 							= (this.gameObject.GetComponent<DialogInfo>());

			if (mPauseRenderMapOnDialogDisplay && dialogInfo.GetTag() != (int)SCViewTags.DialogOrderMystery)
			{
				// Called again here with a different second argument, after the object is active.
				SCGameObjectManager.Instance.GetTileMapScene().CanRender(false, true);
			}

			// Runs after activation so that this dialog is included when the z orders are
			// recomputed.
			SceneHandler.Instance().UpdateDialogSceneZOrders();
		}

		//--------------------------------------------------------------
		public virtual void DialogShowComplete(System.Object inObject)
		{
			// Clearing this lets a pending DelayedCanRenderForClose go on to unload and destroy.
			mIsDialogLoading	= false;
			
			if (mBackBGGO != null && mBackBGGO.GetComponent<UnityEngine.UI.Image>() != null)
			{
				// A positive height fades alpha from 0 to that value over 95% of the show
				// duration, for example to 0.725 over 0.55 × 0.95 = 0.5225 s. The Button becomes
				// interactable only when the fade finishes.
				if (mBGColor.size.height > 0.0f)
				{
					mBackBGGO.GetComponent<UnityEngine.UI.Image>().enabled				= true;
					
					LeanTween.value(0.0f, mBGColor.size.height, mShowAnimDuration * 0.95f)
						.setEase(LeanTweenType.easeOutQuint)
						.setOnUpdate((float val)=>
						{
							// The backdrop may be destroyed while the tween is still running, so
							// it is checked on every update.
							if (mBackBGGO != null)
							{
								Image bgImage							= mBackBGGO.GetComponent<Image>();
								
								Color lColor							= bgImage.color;
								lColor.a								= val;
								
								bgImage.color							= lColor;
							}
						})
						.setOnComplete(()=>
						{
							if (mBackBGGO != null && mBackBGGO.GetComponent<UnityEngine.UI.Button>() != null)
							{
								mBackBGGO.GetComponent<UnityEngine.UI.Button>().interactable	= mCanCloseDialogForOutsideTap;
							}
						});
				}
				else if (mBackBGGO != null && mBackBGGO.GetComponent<UnityEngine.UI.Image>() != null)
				{
					Image bgImage								= mBackBGGO.GetComponent<Image>();
					
					bgImage.enabled								= true;
					
					Color lColor								= bgImage.color;
					lColor.a									= 0.0f;
					
					bgImage.color								= lColor;
					
					if (mBackBGGO.GetComponent<UnityEngine.UI.Button>() != null)
					{
						mBackBGGO.GetComponent<UnityEngine.UI.Button>().interactable	= mCanCloseDialogForOutsideTap;
					}
				}
			}
		}

		//--------------------------------------------------------------
		public virtual void DialogHideComplete( CAnimation cAnimation)
		{
			if (this.gameObject != null)
			{
				// In order: play the close sound, deactivate, tell the dialog manager, drop the
				// dialog's tag from the scene handler, and cancel tweens on this object.
				SCAudioManager.SC_PLAY_SFX("starchef_sfx_ui_close_alt");
				
				if (this.gameObject.activeSelf)
				{
					this.gameObject.SetActive(false);
				}
				
				SCDialogManager.Instance.EndedHidingDialog(this);
				SceneHandler.Instance().RemoveFromSceneHandler(this.gameObject.GetComponent<DialogInfo>().GetTag());
				
				LeanTween.cancel(this.gameObject);
						
				// The cleanup coroutine is started through CCoroutineCreator rather than this
				// component, which has just been deactivated.
				CCoroutineCreator.Instance().MakeCoroutine(DelayedCanRenderForClose());
			}
		}
		
		//--------------------------------------------------------------
		private void ShowDialog()
		{
			// The dialog manager is told first, before any callback that checks which dialogs are
			// showing.
			SCDialogManager.Instance.StartedShowingDialog(this);
			
			if (mAnimateShowHide)
			{
				// The animated path ties both show callbacks to the tween: DialogShowWillStart
				// runs on its start and DialogShowComplete on its end.
				LeanTween.value(mDialogStartScale, SC_DIALOG_SHOW_END_SCALE, mShowAnimDuration)
									.setEase(LeanTweenType.easeOutBack)
									.setOnUpdate((float val) =>
									{
										if (this.gameObject != null)
										{
											this.gameObject.transform.localScale 	= new Vector3(val, val, 1.0f);
										}
									})
									.setOnStart(()=>
									{
										DialogShowWillStart(null);
									})
									.setOnComplete(()=>
									{
										DialogShowComplete(null);
									});
			}
			else
			{
				// The non-animated path activates at once and defers completion to the end of the
				// frame.
				DialogShowWillStart(null);
				
				CCoroutineCreator.Instance().MakeCoroutine(DelayedDialogShowComplete());
			}
		}
		
		//--------------------------------------------------------------
		public IEnumerator DelayedDialogShowComplete()
		{
			// Holds completion until the end of the frame in which the dialog was activated.
			yield return new WaitForEndOfFrame();
			
			DialogShowComplete(null);
			
			yield return null;
		}
		
		//--------------------------------------------------------------
		public void ReleaseLoadedTextures()
		{
			if (mLoadedTextureNames != null)
			{
				// Each name is unloaded both as a texture file and as a sprite. Clearing the list
				// afterwards makes a second call, for example from OnDestroy after a close, do
				// nothing.
				for (int tIndex = 0; tIndex < mLoadedTextureNames.Count; tIndex++)
				{
					CTextureManager.Instance().UnloadTextureWithFileName(mLoadedTextureNames[tIndex], true);
				
					CTextureManager.Instance().UnloadSpriteByName(mLoadedTextureNames[tIndex]);
				}
				
				mLoadedTextureNames.Clear();
			}
		}

		//--------------------------------------------------------------
		public virtual bool CanCloseDialog()
		{
			// By default any dialog allows closing; subclasses may override this.
			return true;
		}

		//--------------------------------------------------------------
		// used by derived scropts
		public void CloseTheDialog()
		{
			CloseDialog();
		}

		//--------------------------------------------------------------
		public virtual void CloseDialog()
		{
			bool canClose				= true;
			// The tutorial handler decides whether the dialog may close, replacing the initial
			// true.
			canClose					= SCTutorialManager.Instance().GetTutorialHandler().CanCloseDialog();
			
			if (canClose && !mIsDialogClosing)
			{
				if (mAnimateShowHide)
				{
					if (mBackBGGO != null)
					{
						// On an animated close the backdrop vanishes at once rather than fading
						// out.
						mBackBGGO.GetComponent<UnityEngine.UI.Image>().enabled				= false;
						mBackBGGO.GetComponent<UnityEngine.UI.Image>().color				= Color.clear;
					}
					
					LeanTween.cancel(this.gameObject);
					
					// Shrinks from 1.0 back to mDialogStartScale over mHideAnimDuration (0.02 s by
					// default), then finishes the hide.
					LeanTween.value(SC_DIALOG_SHOW_END_SCALE, mDialogStartScale, mHideAnimDuration)
						.setEase(LeanTweenType.easeInQuint)
						.setOnUpdate((float val) =>
						{
							if (this.gameObject != null)
							{
								this.gameObject.transform.localScale = new Vector3(val, val, 1.0f);
							}
						})
						.setOnComplete(()=>
						{
							DialogHideComplete(null);
						});
				}
				else
				{
					// Without animation the hide finishes synchronously, before the closing flag
					// is set below.
					DialogHideComplete(null);
				}
			
				// Set after either branch, so the flag is also true once a synchronous
				// DialogHideComplete has run.
				mIsDialogClosing										= true;
			}
		}
		
		//--------------------------------------------------------------
		public IEnumerator DelayedCanRenderForClose()
		{
			// If the dialog is closed before its show completes, this waits frame by frame until
			// DialogShowComplete clears the flag.
			while (mIsDialogLoading)
			{
				yield return new WaitForEndOfFrame();
			}
			
			CTextureManager.Instance().UnloadUnusedTextures();
			ReleaseLoadedTextures();
			
			if (this.gameObject != null)
			{
				// Map rendering resumes only when no other dialog is still showing. This object is
				// then destroyed, which also triggers OnDestroy.
				if (!SCDialogManager.Instance.IsAnyDialogShowing())
				{
					SCGameObjectManager.Instance.GetTileMapScene().CanRender(true, false);
				}
				
				GameObject.Destroy(this.gameObject);
			}
			
			yield return null;
		}

		//--------------------------------------------------------------
		public void LoadEntityImageToElement(SCGameEntity entity, UnityEngine.UI.Image objImage, bool forceUnlockState = false, string prefixName = "")
		{
			// Unlock rule: if the entity has a nonzero unlock star level, the user's star rating
			// must reach it, otherwise the user's level must reach the entity's unlock level. For
			// example, star level 3 with rating 2 is locked, and star level 0 with entity level 5
			// at user level 7 is unlocked.
			uint levelNumUser 					= SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			int starLevel						= SCStarRatingConfigManager.Instance().GetUnlockStarLevel((int)entity.GetEntityID());
			int starLevelOfUser					= (int)SCUserDetailsManager.Instance.GetStarRating();
			
			int entityLevel 					= (int)SCGameStateManager.Instance.GetGameEntityUnlockLevel(entity);
			
			bool isUnlocked 					= false;
			
			if (starLevel != 0 && (starLevel <= starLevelOfUser))
			{
				isUnlocked 						= true;
			}
			else if (starLevel == 0 && entityLevel <= levelNumUser)
			{
				isUnlocked						= true;
			}
			
			// Special condition for show unlock more chairs/waiter..
			if (entity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeActor && entity.GetEntitySubType() == (uint)SCActorSubTypes.eSCActorTypeWaiter)
			{
				// For waiters this block replaces the earlier result, so any waiter ID other than
				// the three below counts as unlocked. For example, 6015 with three chairs placed
				// is locked.
				List<SCGameObject>  seatSGOList 		= SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (uint)SCDecorativeSubTypes.eSCDecorativeTypeChair, false);
				if (entity.GetEntityID() == 6025 && seatSGOList.Count < SCGameVariablesConfigManager.Instance().GetTableCntToUnlktirdWaiter())
				{
					isUnlocked 						= false;
				}
				else if (entity.GetEntityID() == 6015 && seatSGOList.Count < 4)
				{
					isUnlocked 						= false;
				}
				else if (entity.GetEntityID() == 6020 && SCGameStateManager.Instance.GetGardenRestaurantContructedLevel() <= 0)
				{
					isUnlocked 						= false;
				}
				else
				{
					isUnlocked 						= true;
				}
			}
			
			// A constructed garden level of 0 or 1 gives a state of 0 or less, which locks entity
			// 1021 and any entity whose first associated item is 1021.
			int gardenState							= SCGameStateManager.Instance.GetGardenRestaurantContructedLevel() - 1;
				
			if (gardenState <= 0)
			{
				if ((entity.GetAssociatedItems().Count > 0 && entity.GetAssociatedItems()[0].mItemID == 1021) || entity.GetEntityID() == 1021)
				{
					isUnlocked						= false;
				}
			}

			// Forcing the unlock state overrides every rule above.
			if (forceUnlockState)
			{
				isUnlocked 						= true;
			}
			
			if (entity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
			{
				// Recipe images come from the game object manager. Each loaded texture name is
				// recorded once so it can be released later.
				SCGameObjectManager.Instance.FillRecipeForElement(objImage, (int)entity.GetEntityID(), SCCookStates.eSCCookStateComplete,
																	true,
																	(texObj)=>
																	{
																		if (mLoadedTextureNames != null && texObj != null)
																		{
																			if (!mLoadedTextureNames.Contains(texObj.name))
																			{
																				mLoadedTextureNames.Add(texObj.name);
																			}
																		}
																	});
				
				if (!isUnlocked)
				{
					// Locked recipes show the grey stencil material on the image and on each
					// child, and every child is expected to carry an Image.
					Material mat 					= (Material)Resources.Load ("Materials/StencilGrey");
					
					if (mat != null)
					{
						objImage.material			= mat;
						for (int i = 0; i < objImage.transform.childCount; i++)
						{
							objImage.transform.GetChild(i).gameObject.GetComponent<Image>().material = mat;
							
						}
					}
				}
			}
			else if (entity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeActor)
			{
				string imagePath				= entity.GetImageName((int)SCGameEntityImageTypes.eSCGameEntityImageResource);
				// Actor images are read from the chefs folder under the default image path and set
				// to plain white so no earlier tint remains.
				imagePath						= SCDefaults.kSCImagePath + "/chefs/" + imagePath;
				
				UIUtilities.FillImage(objImage, imagePath,
												(texObj)=>
												{
													if (mLoadedTextureNames != null && texObj != null)
													{
														if (!mLoadedTextureNames.Contains(texObj.name))
														{
															mLoadedTextureNames.Add(texObj.name);
														}
													}
												}, "gen_staffs/");			
		
				objImage.color					= new Color(1.0f, 1.0f, 1.0f);
				
				if (!isUnlocked)
				{
					Material mat 					= (Material)Resources.Load ("Materials/StencilGrey");
					
					if (mat != null)
					{
						objImage.material			= mat;
					}
				}
			}
			else
			{
				// Other entities use a file name built from type, ID and first image name, giving
				// "a_{type}_{id}_{name}.texture", with prefixName added in front when it is not
				// empty.
				string imagePath						= string.Format ("a_{0}_{1}_{2}.texture",
																									entity.GetEntityType (),
																									entity.GetEntityID (),
																									entity.GetImageName (0));

				if (!string.IsNullOrEmpty(prefixName))
				{
					imagePath							= prefixName + imagePath;
				}
				
				TextureAlpha alpha 						= TextureAlpha.TextureAlphaHigh;
				UnityEngine.Texture2D loadedObjTex 		= CTextureManager.Instance().LoadTextureWithFile(imagePath, alpha);
				
				// If the file texture does not load, a cloned render element sized to the Image's
				// rect is used to produce one. Appliances on retina non-iPad devices get double
				// size, for example 100×80 becomes 200×160.
				if (loadedObjTex == null && objImage != null)
				{
					CRenderElement snapEle 				= SCUnityAnimationController.Instance().GetClonedRenderElement(false);
					RectTransform rectTra 				= objImage.gameObject.GetComponent<RectTransform>();
					CRect rect;
					
					if (entity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeAppliance && (SCUtilities.IsRetina() && !SCUtilities.IsDeviceIPad()))
					{
						rect 						= new CRect(0.0f, 0.0f, (float)rectTra.rect.width * 2.0f, (float)rectTra.rect.height * 2.0f);
					}
					else
					{
						rect 						= new CRect(0.0f, 0.0f, (float)rectTra.rect.width, (float)rectTra.rect.height);
					}
					snapEle.SetFrame(rect, false);
					snapEle.SetTextureSizeToTex(false);
					snapEle.SetName("snapEle");
					
					snapEle.SetColor(SCDefaults.SC_CLEAR_COLOR);
					
					bool setVal							= false;
					
					// If extension-named textures are already on, "_100" goes before the
					// extension, so "x.texture" becomes "x_100.texture". Otherwise the flag is set
					// to retina-or-iPad and, when it is set true, the callback turns it back off.
					if (CGameManagerWrapper.IsExtensionNameTexturesSet())
					{
						imagePath 						= CUtilities.StringByDeletingPathExtenstion (imagePath) + "_100." + CUtilities.PathExtension (imagePath);

					}
					else
					{
						setVal							= SCUtilities.IsRetina() || SCUtilities.IsDeviceIPad();
						CGameManagerWrapper.SetUseExtensionNameTextures(setVal);
					}

					CCoroutineCreator.Instance().StartCoroutine(SCGameObjectManager.Instance.GetTextureForGameObject((outTexObj)=>
																											{
																												// The generated texture's name is recorded so
																												// ReleaseLoadedTextures unloads it with the others.
																												if (mLoadedTextureNames != null)
																												{
																													mLoadedTextureNames.Add(outTexObj.name);
																												}
																												
																												if (setVal)
																												{
																													CGameManagerWrapper.SetUseExtensionNameTextures(false);
																												}
																												
																												if (objImage != null)
																												{
																													if (!isUnlocked)
																													{
																														Material mat 					= (Material)Resources.Load ("Materials/StencilGrey");
																														
																														if (mat != null)
																														{
																															objImage.material			= mat;
																														}
																													}
																													
																													Rect myUnityRect 					= new Rect(0.0f, 0.0f, (float)outTexObj.width, (float)outTexObj.height);
					
																													// The new sprite covers the whole texture, with a
																													// centred pivot and 100 pixels per unit.
																													objImage.sprite 					= Sprite.Create(outTexObj, myUnityRect, new Vector2(0.5f, 0.5f), 100.0f);
																													
																													objImage.color						= UIUtilities.ConvertToUnityColor(SCDefaults.SC_WHITE_COLOR);
																												}
									
																												// The temporary render element is emptied and
																												// released once its texture has been used.
																												snapEle.RemoveAllChilds(false);
																												snapEle.Release();
																											}, snapEle, entity, imagePath, isUnlocked));
				}
				else if (objImage != null)
				{
					// A texture that loaded directly becomes the sprite straight away, with the
					// same centred pivot and 100 pixels per unit, and is greyed if locked.
					Rect myUnityRect							= new Rect(0.0f, 0.0f, (float)loadedObjTex.width, (float)loadedObjTex.height);
					
					objImage.color								= UIUtilities.ConvertToUnityColor(SCDefaults.SC_WHITE_COLOR);
													
					objImage.sprite 							= Sprite.Create(loadedObjTex, myUnityRect, new Vector2(0.5f, 0.5f), 100.0f);
					
					if (!isUnlocked)
					{
						Material mat 					= (Material)Resources.Load ("Materials/StencilGrey");
						
						if (mat != null)
						{
							objImage.material			= mat;
						}
					}
				}
			}
		}
	}
}

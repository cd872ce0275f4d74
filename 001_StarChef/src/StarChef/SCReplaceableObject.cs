/*
 * Tracks which pattern a placed object shows: a base pattern, and optionally a special pattern
 * that takes priority when mShouldShowSpecialPattern is set. Each change passes through
 * SCPatternState: Set* methods move from actual to temporary (dimmed to 0.9 alpha, floors get an
 * outline highlight), Place* moves temporary to new, Cancel*, Refresh and Confirm* return to
 * actual, and Redesign* methods place straight back into actual. Before a Set* call, the chosen
 * pattern must be written with SetCurrentEntityID, since those methods copy mCurrentEntityID.
 * SetObjectPattern then swaps the base-class mEntityID, re-registers the object in
 * SCGameObjectManager's type map and redraws through UpdateBasePattern.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Neuron;

namespace StarChef
{
	public class SCReplaceableObject : SCGameObject
	{

//--------------- Constants -----------------------//

		public readonly float VISIBILITY_SEMI_TRANSPERENT = 0.9f;
		public readonly float VISIBILITY_NORMAL = 1.0f;
		/// <summary>
		/// Tag on the outline child made by AddHighlight, so that RemoveHighlight can find that
		/// child again through ChildWithTag.
		/// </summary>
		public readonly int	eHighlightElementTag = 91030;

//----------------Members --------------------------//

		protected uint	mPreviousEntityID;
		/// <summary>
		/// Pattern picked for the next set call; SetBasePattern, SetSpecialPattern and
		/// RedesignModeSetSpecialPattern copy it into the base or special ID.
		/// </summary>
		protected uint	mCurrentEntityID;
		/// <summary>
		/// In every pattern ID field, zero means no pattern; the restore branches test for zero or
		/// for greater than zero on this basis.
		/// </summary>
		protected uint	mBasePatternID;
		//1. For floor and wall groups this will hold the pattern type pattern id
		protected uint	mPreviousBasePatternID;
		// used to restore to add the previous pattern in case of a revert to last applied pattern
		protected uint	mSpecialPatternID;
		// 1. For floor and wall group this will hold the special pattern ids,
		// 2. For decoratives available for adding to the object group.
		protected uint	mPreviousSpecialPatternID;
		// used to restore to special pattern in the case of cancellation in special pattern selection
		protected uint	mSpecialPatternIDToRearrange;
		// used to swap the special object through degree icon
		protected int	mObjectPlacementGroupID;
		//Denotes to which group does this object belongs
		protected int	mObjectImageIndex;
		/// <summary>
		/// Goes from actual to temporary while previewed, to new once placed, and back to actual on
		/// confirm or cancel; most methods act only in one of these states.
		/// </summary>
		protected SCPatternState			mPatternState;
		protected bool						mIsSelectedForRedesign;
		protected bool						mIsSpecialObject;
		//Whether the current object has a special pattern or not
		protected bool						mShouldShowSpecialPattern;
		protected bool						mIsBasePatternModified;
		protected bool						mIsSpecialPatternModified;
		protected bool						mIsPatternModifiedInNewState;
		protected bool						mIsSpecialPatternSelectedForRearrange;

		/// <summary>
		/// The base constructor sets up the entity and render element; Initialize then resets every
		/// pattern field.
		/// </summary>
		public SCReplaceableObject(SCGameEntityTypes inEntityType, uint inEntityID, CRenderElement inRenderPartRef)
			:base(inEntityType, inEntityID, inRenderPartRef)
		{

			Initialize();
		}

		/// <summary>
		/// Sets IDs to zero, flags to false, the group ID to -1 and the state to actual;
		/// ReInitialize shares it, so a reused object starts from the same defaults as a new one.
		/// </summary>
		void Initialize()
		{
			mIsSelectedForRedesign = false;
			mPreviousEntityID = 0;
			mCurrentEntityID = 0;
			mIsSpecialObject = false;
			mShouldShowSpecialPattern = false;
			mObjectPlacementGroupID = -1;
			mPatternState = SCPatternState.eActualAssetState;
			mObjectImageIndex = 0;
			mBasePatternID = 0;
			mPreviousBasePatternID = 0;
			mIsBasePatternModified = false;
			mSpecialPatternID = 0;
			mPreviousSpecialPatternID = 0;
			mIsSpecialPatternModified = false;
			mIsSpecialPatternSelectedForRearrange = false;
			mSpecialPatternIDToRearrange = 0;
			mIsPatternModifiedInNewState = false;
		}

		public override void ReInitialize ()
		{
			base.ReInitialize();
			Initialize();
		}

		public void SetBasePatternIDToEntityID()
		{
			// mEntityID is the entity currently shown, so the displayed pattern becomes the stored
			// base pattern.
			mBasePatternID = mEntityID;
		}


// ------------- Setting pattern of the object group ----------/

		public void SetBasePattern()
		{
			// Remembers the pattern to revert to, then previews mCurrentEntityID. With no stored
			// base (zero) on a non-special object, the shown mEntityID is remembered instead.
			// Example: entity 12, base 0, current 40 gives previous 12, base 40, state temporary.
			if( mPatternState == SCPatternState.eActualAssetState )
			{
				if( mBasePatternID == 0 && false == mIsSpecialObject )
				{
					mPreviousBasePatternID = mEntityID;
				}
				else
				{
					mPreviousBasePatternID = mBasePatternID;
				}

				mBasePatternID				= mCurrentEntityID;
				mIsBasePatternModified		= true;
				mPatternState				= SCPatternState.eTemporaryAssetState;
				// Only non-special objects are dimmed for the preview.
				if( false == mIsSpecialObject )
				{
					SetObjectVisibility(VISIBILITY_SEMI_TRANSPERENT);
				}

				// Points mEntityID at the new base ID, unless the special pattern is flagged for
				// display, and redraws.
				SetObjectPattern();
			}
			else if( mPatternState == SCPatternState.eNewAssetState )
			{
				// From the new state no ID changes; the placed pattern just goes back to temporary
				// and is dimmed again for another preview.
				mIsBasePatternModified		= true;
				mPatternState				= SCPatternState.eTemporaryAssetState;
				SetObjectVisibility(VISIBILITY_SEMI_TRANSPERENT);
			}
		}

		public void PlaceBasePattern()
		{
			// Only a temporary preview becomes new and returns to full alpha; in any state the
			// design state is set to idle.
			if( mPatternState == SCPatternState.eTemporaryAssetState )
			{
				mPatternState = SCPatternState.eNewAssetState;
				SetObjectVisibility(VISIBILITY_NORMAL);
			}

			SetObjectDesignState( SCGameObjectDesignStates.eSCGameObjectStateIdle );
		}

		public void CancelBasePattern()
		{
			// Restores the remembered base ID and redraws. Example: previous 12, base 40 gives
			// base 12, previous 0. In other states the call only sets idle.
			if( mPatternState == SCPatternState.eTemporaryAssetState )
			{
				mPatternState	= SCPatternState.eActualAssetState;
				mBasePatternID	= mPreviousBasePatternID;
				mPreviousBasePatternID = 0;
				SetObjectVisibility(VISIBILITY_NORMAL);
				SetObjectPattern();
			}

			SetObjectDesignState( SCGameObjectDesignStates.eSCGameObjectStateIdle );
		}

		public void ConfirmBasePattern()
		{
			// While still temporary, this does the same restore as CancelBasePattern: base takes
			// the previous ID and the object is redrawn.
			if( mPatternState == SCPatternState.eTemporaryAssetState )
			{
				mPatternState = SCPatternState.eActualAssetState;
				mBasePatternID = mPreviousBasePatternID;
				mPreviousBasePatternID = 0;
				SetObjectVisibility(VISIBILITY_NORMAL);
				SetObjectPattern();
			}
			// Whatever the state was, it ends as actual with the modified flag cleared, so a
			// pattern left in the new state stays as the shown one.
			mPatternState = SCPatternState.eActualAssetState;
			mIsBasePatternModified		= false;
			SetObjectDesignState( SCGameObjectDesignStates.eSCGameObjectStateIdle );
		}


//-------------- Special pattern settings ------------------------//
		public virtual bool SetSpecialPattern()
		{
			// Returns true whenever the object had no special pattern at the call, even if neither
			// state branch below runs.
			bool isNewObject = false;
			if( false == mIsSpecialObject )
			{
				isNewObject = true;
				// The shown entity becomes the base, the picked ID becomes the special one, and
				// the show flag makes SetObjectPattern display it. Example: entity 12, current 55
				// gives base 12, special 55, and 55 is drawn.
				if( mPatternState == SCPatternState.eActualAssetState )
				{
					mBasePatternID				= mEntityID;
					mSpecialPatternID			= mCurrentEntityID;
					mPatternState				= SCPatternState.eTemporaryAssetState;
					AddHighlight();
					mShouldShowSpecialPattern	= true;
					mIsSpecialPatternModified	= true;
					SetObjectVisibility(VISIBILITY_SEMI_TRANSPERENT);
					SetObjectPattern();
				}
				else if( mPatternState == SCPatternState.eNewAssetState )
				{
					// No ID changes; this flag records that the preview began from a placed
					// pattern, so that RefreshSelectedSpecialPattern can return to the new state.
					mIsPatternModifiedInNewState	= true;
					mPatternState					= SCPatternState.eTemporaryAssetState;
					AddHighlight();
					mIsSpecialPatternModified		= true;
					SetObjectVisibility(VISIBILITY_SEMI_TRANSPERENT);
				}
			}
			// if it is a special object then do not allow any modificaiton if the object is
			// already in modified mode
			else if( false == mIsSpecialPatternModified )
			{
				// Keeps the old special ID so that cancel or refresh can put it back. If a change
				// is already in progress, the whole call does nothing.
				mPreviousSpecialPatternID	= mSpecialPatternID;
				mSpecialPatternID			= mCurrentEntityID;
				mPatternState				= SCPatternState.eTemporaryAssetState;
				AddHighlight();
				mShouldShowSpecialPattern	= true;
				mIsSpecialPatternModified	= true;
				SetObjectVisibility(VISIBILITY_SEMI_TRANSPERENT);
				SetObjectPattern();
			}

			return isNewObject;
		}

		public virtual void PlaceSpecialPattern()
		{
			// Only an in-progress special preview moves to new, losing its highlight and dimming.
			if( mPatternState == SCPatternState.eTemporaryAssetState && true == mIsSpecialPatternModified )
			{
				mPatternState = SCPatternState.eNewAssetState;
				RemoveHighlight();
				mShouldShowSpecialPattern = true;
				SetObjectVisibility(VISIBILITY_NORMAL);
			}

			SetObjectDesignState( SCGameObjectDesignStates.eSCGameObjectStateIdle );
		}

		public virtual void CancelSpecialPattern()
		{
			// Restores the previous special ID when one exists (greater than zero). Otherwise the
			// object stops being special, and the redraw falls back to mBasePatternID.
			if( mPatternState == SCPatternState.eTemporaryAssetState && true == mIsSpecialPatternModified )
			{
				mIsSpecialPatternModified	= false;
				mPatternState				= SCPatternState.eActualAssetState;
				RemoveHighlight();
				if( mPreviousSpecialPatternID > 0 )
				{
					mSpecialPatternID = mPreviousSpecialPatternID;
					mPreviousSpecialPatternID = 0;
					mIsSpecialObject = true;
					mShouldShowSpecialPattern = true;
				}
				else
				{
					mSpecialPatternID = 0;
					mIsSpecialObject = false;
					mShouldShowSpecialPattern = false;
				}

				// Clears the marker set when the preview started from the new state, so a later
				// refresh will not return to new.
				if(true == mIsPatternModifiedInNewState )
				{
					mIsPatternModifiedInNewState	= false;
				}
				SetObjectVisibility(VISIBILITY_NORMAL);
				SetObjectPattern();
			}

			SetObjectDesignState( SCGameObjectDesignStates.eSCGameObjectStateIdle );
		}

		public virtual void RefreshSelectedSpecialPattern()
		{
			// Same restore as CancelSpecialPattern, with one more case. With no previous special
			// ID and a preview that began in the new state, the object returns to new with
			// mSpecialPatternID kept and shown. Example: 55 placed, set again, refreshed: state
			// new, 55 still drawn.
			if( mPatternState == SCPatternState.eTemporaryAssetState && true == mIsSpecialPatternModified )
			{
				mIsSpecialPatternModified	= false;
				mPatternState				= SCPatternState.eActualAssetState;
				RemoveHighlight();
				if( mPreviousSpecialPatternID > 0 )
				{
					mSpecialPatternID = mPreviousSpecialPatternID;
					mPreviousSpecialPatternID = 0;
					mIsSpecialObject = true;
					mShouldShowSpecialPattern = true;
				}
				else if( mIsPatternModifiedInNewState == true )
				{
					mShouldShowSpecialPattern	= true;
					mIsSpecialPatternModified	= true;
					mIsPatternModifiedInNewState = false;
					// Overrides the actual state set above for this case only.
					mPatternState				= SCPatternState.eNewAssetState;
				}
				else
				{
					mSpecialPatternID = 0;
					mIsSpecialObject = false;
					mShouldShowSpecialPattern = false;
				}

				SetObjectVisibility(VISIBILITY_NORMAL);
				SetObjectPattern();
			}
			SetObjectDesignState( SCGameObjectDesignStates.eSCGameObjectStateIdle );
		}

		public virtual void StoreSpecialPattern()
		{
			// Hands any replaced special ID to the manager and moves to new. No SetObjectPattern
			// call here, so the entity drawn does not change. mIsSpecialObject is cleared, and the
			// modified flag stays set for ConfirmSpecialPattern.
			if( mPatternState == SCPatternState.eTemporaryAssetState && true == mIsSpecialPatternModified )
			{
				if( mPreviousSpecialPatternID > 0 )
				{
					SCGameObjectManager.Instance.StoreReplaceableSpecialObject(mPreviousSpecialPatternID);
				}
				mPreviousSpecialPatternID = 0;
				mPatternState = SCPatternState.eNewAssetState;
				RemoveHighlight();
				mIsSpecialObject = false;
				mIsSpecialPatternModified = true;
				SetObjectVisibility(VISIBILITY_NORMAL);
				// Idle is set only when the preview branch ran.
				SetObjectDesignState( SCGameObjectDesignStates.eSCGameObjectStateIdle );
			}
		}

		public virtual void ConfirmSpecialPattern()
		{
			// A placed pattern is committed: the object becomes special, the state becomes actual
			// and both change flags are cleared.
			if( mPatternState == SCPatternState.eNewAssetState )
			{
				mIsSpecialObject = true;
				mPatternState = SCPatternState.eActualAssetState;
				mIsSpecialPatternModified	= false;
				mIsPatternModifiedInNewState = false;
			}
			else if( mPatternState == SCPatternState.eTemporaryAssetState && true == mIsSpecialPatternModified )
			{
				// A preview still in progress is cancelled instead of committed; other states
				// leave everything unchanged.
				CancelSpecialPattern();
			}		
		}

//-------------- Redesign Methods ------------------------------------//
		public void RedesignModeSelectSpecialPattern()
		{
			// Only special objects can be selected. The current ID is recorded so that
			// RedesignModeRevertToSelectedPattern can restore it.
			if( true == mIsSpecialObject )
			{
				mIsSpecialPatternSelectedForRearrange = true;
				mSpecialPatternIDToRearrange = mSpecialPatternID;

				mPatternState = SCPatternState.eTemporaryAssetState;
				AddHighlight();
				mIsSpecialPatternModified = true;
				SetObjectVisibility(VISIBILITY_SEMI_TRANSPERENT);
			}
		}

		public void RedesignModeSetSpecialPattern()
		{
			// Works like the state branches of SetSpecialPattern, but it has no state check,
			// leaves the base ID untouched and returns nothing.
			if( false == mIsSpecialObject )
			{
				mSpecialPatternID			= mCurrentEntityID;
				mPatternState				= SCPatternState.eTemporaryAssetState;
				AddHighlight();
				mShouldShowSpecialPattern	= true;
				mIsSpecialPatternModified	= true;
				SetObjectVisibility(VISIBILITY_SEMI_TRANSPERENT);
				SetObjectPattern();
			}
			else if( false == mIsSpecialPatternModified )
			{
				// Keeps the replaced special ID for cancel or store. If a change is already in
				// progress, the call does nothing.
				mPreviousSpecialPatternID	= mSpecialPatternID;
				mSpecialPatternID			= mCurrentEntityID;
				mPatternState				= SCPatternState.eTemporaryAssetState;
				AddHighlight();
				mShouldShowSpecialPattern	= true;
				mIsSpecialPatternModified	= true;
				SetObjectVisibility(VISIBILITY_SEMI_TRANSPERENT);
				SetObjectPattern();
			}
		}

		public void RedesignModePlaceSpecialPattern()
		{
			// Commits straight to actual and marks the object special, with no new state in
			// between.
			if( mPatternState == SCPatternState.eTemporaryAssetState && true == mIsSpecialPatternModified )
			{
				mIsSpecialObject			= true;
				mPatternState				= SCPatternState.eActualAssetState;
				RemoveHighlight();
				mIsSpecialPatternModified	= false;
				mShouldShowSpecialPattern	= true;
				SetObjectVisibility(VISIBILITY_NORMAL);
			}

			SetObjectDesignState( SCGameObjectDesignStates.eSCGameObjectStateIdle );
		}

		public void RedesignModeCancelSpecialPattern()
		{
			// Same restore as CancelSpecialPattern, but it has no new-state marker to clear.
			if( mPatternState == SCPatternState.eTemporaryAssetState && true == mIsSpecialPatternModified )
			{
				mIsSpecialPatternModified		= false;
				mPatternState					= SCPatternState.eActualAssetState;
				RemoveHighlight();
				if( mPreviousSpecialPatternID > 0 )
				{
					mSpecialPatternID			= mPreviousSpecialPatternID;
					mPreviousSpecialPatternID	= 0;
					mIsSpecialObject			= true;
					mShouldShowSpecialPattern	= true;
				}
				else
				{
					mSpecialPatternID			= 0;
					mIsSpecialObject			= false;
					mShouldShowSpecialPattern	= false;
				}
				SetObjectVisibility(VISIBILITY_NORMAL);
				SetObjectPattern();
			}

			SetObjectDesignState( SCGameObjectDesignStates.eSCGameObjectStateIdle );
		}

		public void RedesignModeStoreSpecialPattern()
		{
			// Exactly one ID goes to the manager. If a previous ID exists, that one is stored and
			// the current special stays. Otherwise the current special is stored and the object
			// falls back to its base. Example: previous 30, special 55 stores 30; previous 0,
			// special 55 stores 55 and sets special to 0.
			if( mPatternState == SCPatternState.eTemporaryAssetState && true == mIsSpecialPatternModified )
			{
				if( mPreviousSpecialPatternID > 0 )
				{
					SCGameObjectManager.Instance.StoreReplaceableSpecialObject(mPreviousSpecialPatternID);
					mPreviousSpecialPatternID	= 0;
					mIsSpecialObject			= true;
					mShouldShowSpecialPattern	= true;
				}
				else
				{
					SCGameObjectManager.Instance.StoreReplaceableSpecialObject(mSpecialPatternID);
					mSpecialPatternID			= 0;
					mIsSpecialObject			= false;
					mShouldShowSpecialPattern	= false;
				}
				mPatternState				= SCPatternState.eActualAssetState;
				RemoveHighlight();
				mIsSpecialPatternModified	= false;
				SetObjectVisibility(VISIBILITY_NORMAL);
				SetObjectPattern();
				SetObjectDesignState( SCGameObjectDesignStates.eSCGameObjectStateIdle );
			}
		}

		public void RedesignModeRevertToSelectedPattern()
		{
			// Puts back the ID recorded at selection and redraws. The state, highlight and
			// modified flag are not changed here.
			if( true == mIsSpecialPatternSelectedForRearrange )
			{
				mIsSpecialPatternSelectedForRearrange = false;
				mSpecialPatternID = mSpecialPatternIDToRearrange;
				mSpecialPatternIDToRearrange = 0;
				mShouldShowSpecialPattern	= true;
				mIsSpecialObject			= true;

				SetObjectVisibility(VISIBILITY_NORMAL);
				SetObjectPattern();
			}
		}
		public void RedesignModeRemoveToSelectedPattern()
		{
			// Drops the recorded selection without changing the shown pattern.
			if( true == mIsSpecialPatternSelectedForRearrange )
			{
				mIsSpecialPatternSelectedForRearrange = false;
				mSpecialPatternIDToRearrange = 0;
				
			}
		}

//---------------------------------------/

		public void SetSpecialPatternID(int inSpecialPatternID)
		{
			// Zero leaves the show and special flags as they were, while a positive ID turns both
			// on. Nothing is redrawn until SetObjectPattern runs.
			mSpecialPatternID = (uint)inSpecialPatternID;
			if( mSpecialPatternID > 0 )
			{
				mShouldShowSpecialPattern = true;
				mIsSpecialObject = true;
			}
		}


		public void SetObjectPattern()
		{
			// The object is removed from the manager's type map under its old entity before
			// mEntityID changes, then added again under the entity read after ResetGameEntityRef,
			// so the map follows the shown pattern.
			SCGameEntity gameEntity = GetGameEntityRef();
			SCGameObjectManager.Instance.RemoveObjectIdFromGameObjectTypeMap(gameEntity.GetEntityType(), gameEntity, this);

			if( mShouldShowSpecialPattern )
			{
				mEntityID = mSpecialPatternID;
			}
			else
			{
				mEntityID = mBasePatternID;
			}

			ResetGameEntityRef();
			UpdateBasePattern();

			gameEntity = GetGameEntityRef();
			SCGameObjectManager.Instance.AddObjectIdToGameObjectTypeMap(gameEntity.GetEntityType(), gameEntity, this);
		}

		public void SetObjectVisibility(float inValue)
		{
			CRenderElement renderElement = GetRenderElementRef();
			renderElement.SetAlpha(inValue);
		}

		public virtual void UpdateBasePattern()
		{
			SCGameEntity gameEnitity = GetGameEntityRef();
			CRenderElement renderElement = GetRenderElementRef();
			// Does nothing unless both the entity and the render element exist. The cast to
			// UnityEngine.Object makes the null test use Unity's equality, which also treats
			// destroyed objects as null.
			if( null != gameEnitity && (null != (UnityEngine.Object)renderElement) )
			{
				// The manager fills in the element, then the x scale sign is set from
				// mIsObjectFlipped and y is kept positive. Example: scale (-2, 3) on an unflipped
				// object becomes (2, 3).
				if( gameEnitity.UsesDetailSchema() == true )
				{
					SCGameObjectManager.Instance.UpdateElementDetailsForEntity(renderElement, gameEnitity);
					CPoint		renderElementScale		= renderElement.GetScaleValue();
					if(mIsObjectFlipped == true)
					{
						renderElement.SetScaleValue( CGeometry.CPointMake(- Mathf.Abs(renderElementScale.x), Mathf.Abs(renderElementScale.y)));	
					}
					else
					{
						renderElement.SetScaleValue( CGeometry.CPointMake( Mathf.Abs(renderElementScale.x), Mathf.Abs(renderElementScale.y)));	
					}
				}
				else
				{
					// Other entities show a single image, the folder path plus "/" plus image name
					// 0, and UpdateOrientation then applies the texture.
					string 		imageNameFolderPath = SCGameEntityManager.Instance.GetImagePath(gameEnitity.GetEntityType(), (int)gameEnitity.GetEntitySubType());
					renderElement.ClearGraphics();
					List<string> userImageNames = new List<string>();
					
					userImageNames.Add( imageNameFolderPath + "/" + gameEnitity.GetImageName(0));
					renderElement.SetGraphics(userImageNames);
					UpdateOrientation();
				}
				// Runs for both kinds of entity once the graphics are updated.
				SCGameObjectManager.Instance.SwitchMode(this);
			}
		}

		public void UpdateOrientation()
		{
			CRenderElement renderElement 	= GetRenderElementRef();
			SCGameEntity gameEntity 		= GetGameEntityRef();
			SCGameEntityTypes entityType	= gameEntity.GetEntityType();
			int subType						= (int)gameEntity.GetEntitySubType();
			// Doors, and small walls with more than one image info, are placed again on the
			// "Objects" layer at the tile position, textured with the flip applied, tinted white,
			// and given a scale sign as in UpdateBasePattern.
			if( entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && (subType == (int)SCDecorativeSubTypes.eSCDecorativeTypeDoor || subType == (int)SCDecorativeSubTypes.eSCDecorativeTypeDoor || subType == (int)SCDecorativeSubTypes.eSCDecorativeTypeDoor || subType == (int)SCDecorativeSubTypes.eSCDecorativeTypeDoor || subType == (int)SCDecorativeSubTypes.eSCDecorativeTypeDoor || subType == (int)SCDecorativeSubTypes.eSCDecorativeTypeDoor || ( subType == (int)SCDecorativeSubTypes.eSCDecorativeTypeSmallWall && gameEntity.GetImageInfos().Count > 1 ) ) )
			{
				SCTileMapScene gameScene = SCGameObjectManager.Instance.GetTileMapScene();
				CTileMap tileMapInfo		= gameScene.GetTileMapInfo();
				CPoint position				= GetTilePosition();
				SCGameObjectManager.Instance.PlaceRenderElementInTerrain(renderElement, tileMapInfo, "Objects", (uint)(position.x), (uint)(position.y), gameEntity, 0, mIsObjectFlipped);
				SCGameObjectManager.Instance.SetTextureForElement(renderElement, gameEntity, mIsObjectFlipped, 0);

				renderElement.SetColor( SCDefaults.SC_WHITE_COLOR );

				CPoint		renderElementScale		= renderElement.GetScaleValue();
				if(mIsObjectFlipped == true)
				{
					renderElement.SetScaleValue( CGeometry.CPointMake(- Mathf.Abs(renderElementScale.x), Mathf.Abs(renderElementScale.y)));	
				}
				else
				{
					renderElement.SetScaleValue( CGeometry.CPointMake( Mathf.Abs(renderElementScale.x), Mathf.Abs(renderElementScale.y)));	
				}
			}
			else if( mIsObjectFlipped == true )
			{
				// Other entities use texture index 1 when flipped and 0 otherwise, and are cast to
				// SCTiledGameEntity for this.
				SCGameObjectManager.Instance.SetTextureForElement(renderElement, (SCTiledGameEntity)GetGameEntityRef(), false, 1);
			}
			else
			{
				SCGameObjectManager.Instance.SetTextureForElement(renderElement, (SCTiledGameEntity)GetGameEntityRef(), false, 0);
			}

			// A nonzero stored image index then replaces whichever texture was chosen above.
			if( mObjectImageIndex != 0 )
			{
				SCGameObjectManager.Instance.SetTextureForElement(renderElement, (SCTiledGameEntity)GetGameEntityRef(), false, mObjectImageIndex);
			}
		}

		protected SCTileMapScene GetGameScene()
		{
			// Finds the tile map scene through the SCMainScene component of the current scene.
			return CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>().GetTileMapScene().gameObject.GetComponent<SCTileMapScene>();
		}

		public void SetObjectImageIndex( int inObjectImageIndex )
		{
			// An index of 0 is stored but sets no texture now; later UpdateOrientation calls then
			// keep their own choice.
			mObjectImageIndex = inObjectImageIndex;
			CRenderElement renderElement = GetRenderElementRef();

			if( inObjectImageIndex != 0 )
			{
				SCGameObjectManager.Instance.SetTextureForElement(renderElement, (SCTiledGameEntity)GetGameEntityRef(), false, inObjectImageIndex);
			}
		}

		public void SetShouldShowSpecialPattern(bool inState)
		{
			mShouldShowSpecialPattern = inState;
		}

		protected void AddHighlight()
		{
			SCGameEntity gameEntity = GetGameEntityRef();
			SCGameEntityTypes gameEntityType =  gameEntity.GetEntityType();
			SCDecorativeSubTypes gameEntitySubType = (SCDecorativeSubTypes)(int)gameEntity.GetEntitySubType();
			// Only the six decorative floor subtypes get a highlight. The child has a 128 by 78
			// frame starting at (-64, -39), so it is centred on the parent's origin, and it
			// carries eHighlightElementTag.
			if( gameEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative &&  ( gameEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeFloor 			||
																						gameEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor 	||
																						gameEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor 	||
																						gameEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialFloor ||
																						gameEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor 	||
																						gameEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor ))
			{
				CRenderElement highlightImageElement;

				highlightImageElement = new GameObject().AddComponent<CRenderElement>();
				
				highlightImageElement.SetFrame(CGeometry.CRectMake(-64f,
				                                                   -39f,
				                                                   128f,
				                                                   78f)
				                              , false );
				highlightImageElement.SetColor( SCDefaults.SC_TILE_MARK_COLOR );
				highlightImageElement.SetTag(eHighlightElementTag);
				List<string>	userImageNames = new	List<string>();
				userImageNames.Add("assets/images/ui_graphics/common/floor_outline.png");
				highlightImageElement.SetGraphics(userImageNames);
				GetRenderElementRef().AddChild(highlightImageElement, false);
				highlightImageElement.Release();
			}
		}

		protected void RemoveHighlight()
		{
			SCGameEntity gameEntity = GetGameEntityRef();
			SCGameEntityTypes gameEntityType =  gameEntity.GetEntityType();
			SCDecorativeSubTypes gameEntitySubType = (SCDecorativeSubTypes)(int)gameEntity.GetEntitySubType();
			// Uses the same subtype test as AddHighlight, and does nothing when no tagged child is
			// found.
			if( gameEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative &&  ( gameEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeFloor 			||
																						gameEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor 	||
																						gameEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor 	||
																						gameEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialFloor ||
																						gameEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor 	||
																						gameEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor ))
			{
				CRenderElement selfRenderelement = GetRenderElementRef();
				CRenderElement existingHightlight = selfRenderelement.ChildWithTag(eHighlightElementTag);
				if(null != (UnityEngine.Object)existingHightlight)
				{
					existingHightlight.RemoveFromParent();
				}
			}
		}

		public SCPatternState GetPatternState()
		{
			return mPatternState;
		}

		public uint GetPreviousEntityID()
		{
			return mPreviousEntityID;
		}
		public void SetPreviousEntityID(uint inEntityID)
		{
			mPreviousEntityID = inEntityID;
		}
		public uint GetCurrentEntityID()
		{
			return mCurrentEntityID;
		}
		public void SetCurrentEntityID(uint inEntityID)
		{
			mCurrentEntityID = inEntityID;
		}

		public bool GetIsBasePatternModified()
		{
			return mIsBasePatternModified;
		}
		public void SetIsBasePatternModified(uint inIsBasePatternModified)
		{
			// Convert.ToBoolean gives false for 0 and true for any other value; the other uint
			// flag setters work the same way.
			mIsBasePatternModified = System.Convert.ToBoolean(inIsBasePatternModified);
		}
		public bool GetIsSpecialObject()
		{
			return mIsSpecialObject;
		}
		public void SetIsSpecialObject(uint inIsSpecialObject)
		{
			mIsSpecialObject = System.Convert.ToBoolean(inIsSpecialObject);
		}
		public int GetObjectGroupID()
		{
			return mObjectPlacementGroupID;
		}
		public void SetObjectGroupID(int inObjectPlacementGroupID)
		{
			// Initialize sets -1 for an object that belongs to no group.
			mObjectPlacementGroupID = inObjectPlacementGroupID;
		}
		public uint	GetBasePatternID()
		{
			return mBasePatternID;
		}
		public void SetBasePatternID(int inBasePatternID)
		{
			// The int argument is stored as uint, as in SetSpecialPatternID.
			mBasePatternID = (uint)inBasePatternID;
		}
		public bool GetIsSpecialPatternModified()
		{
			return mIsSpecialPatternModified;
		}
		public void SetIsSpecialPatternModified(uint inIsSpecialPatternModified)
		{
			mIsSpecialPatternModified = System.Convert.ToBoolean(inIsSpecialPatternModified);
		}
		public uint GetSpecialPatternID()
		{
			return mSpecialPatternID;
		}
		public int GetObjectImageIndex()
		{
			return mObjectImageIndex;
		}
		public bool GetIsSelectedForRedesign()
		{
			return mIsSelectedForRedesign;
		}
		public void SetIsSelectedForRedesign(bool inIsSelectedForRedesign)
		{
			mIsSelectedForRedesign = inIsSelectedForRedesign;
		}
		public bool GetIsSpecialPatternSelectedForRearrange()
		{
			return mIsSpecialPatternSelectedForRearrange;
		}
		public void SetIsSpecialPatternSelectedForRearrange(bool inIsSpecialPatternSelectedForRearrange)
		{
			mIsSpecialPatternSelectedForRearrange = inIsSpecialPatternSelectedForRearrange;
		}
		public uint GetSpecialPatternIDToRearrange()
		{
			return mSpecialPatternIDToRearrange;
		}
		public void SetSpecialPatternIDToRearrange(int inSpecialPatternIDToRearrange)
		{
			mSpecialPatternIDToRearrange = (uint)inSpecialPatternIDToRearrange;
		}

		public  uint GetPreviousBasePatternID()
		{
			return mPreviousBasePatternID;
		}

		public bool GetIsPatternModifiedInNewState()
		{
			return mIsPatternModifiedInNewState;
		}

	}	//------------ End of class ------------
}		//------------- End of namespace -----------

/*
 * Shows the preview dialog for an upcoming chef challenge. SetupScene fills in localized text, the
 * reward description and the reward box animation, then lays out up to six goal items that show
 * tooltips while pressed. While the dialog is open, Awake hides the main UI buttons and top menu,
 * and OnDestroy restores them. Update polls the remaining preview time every frame and closes the
 * dialog once the time runs out. mItemsList is filled in LoadChefChallengeItemDetails and is read
 * by slot index in the tooltip handlers and the shuffle.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine.EventSystems;

namespace StarChef
{
	/// <summary>
	/// Rev chef challenge comming soon dialog.
	/// </summary>
    public class RevChefChallengeCommingSoonDialog : DialogScene
    {
        public const int ASSET_BUNDLE_ID = 15163;
		public Text mHeaderText;
		public Text mDescText1;
		public Text mDescText2;
		public Text mRewardDescText;
		public Text mRemainingTimeText;
		public Text mChallengeStartsInText;
		public Text mRewardText;
		public GameObject mChefChallengeBox;
		public List<GameObject> mGoalList;
		public RevChefChallengeComingSoonSceneTag[] mGoalListItemsTag;
		public Button mCloseButton;

		private List<int> mItemsList;

		/// <summary>
		/// Start this instance.
		/// </summary>
		public void Start()
		{
			// This is skipped when no close button is assigned; RemoveAllListeners clears
			// listeners added from script, so a tap runs OnCloseButtonTapped once.
			if( mCloseButton != null )
			{
				mCloseButton.onClick.RemoveAllListeners( );
				mCloseButton.onClick.AddListener( OnCloseButtonTapped );
			}
		}

		/// <summary>
		/// Awake this instance.
		/// </summary>
		public override void Awake()
		{
			base.Awake( );

			// The user interface scene may be absent, so the visibility calls are guarded;
			// OnDestroy undoes them by passing true as the first flag.
			if( SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null )
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIButtonsVisibility( false, true, false );
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility( false, true );
			}
		}

		public override void OnDestroy()
		{
			if( SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null )
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIButtonsVisibility( true, true, false );
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility( true, true );
			}
		}


		/// <summary>
		/// Updates the remaining time, or closes the dialog when it has run out.
		/// </summary>
		public void Update()
		{
			// This is polled every frame; any value at or below zero closes the dialog instead of
			// updating the text, so the countdown never shows zero or a negative time.
			double mRemainingValue = SCRevChefChallengeEventManager.Instance().GetRemainingPreviewDuration();
			if( mRemainingValue > 0 )
			{
				mRemainingTimeText.SetText( SCUtilities.GetShortStringForTime( mRemainingValue, false ) );
			}
			else
			{
				OnCloseButtonTapped( );
			}
		}

		/// <summary>
		/// Setups the scene.
		/// </summary>
		public override void SetupScene()
		{
			base.SetupScene();

			mHeaderText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey( "CHF_CHLN_COMM_SOON_HDR", string.Empty ) );
			mDescText1.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey( "CHF_CHLN_COMM_SOON_PR_DESC", string.Empty ) );
			mDescText2.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey( "CHF_CHLN_COMM_SOON_SC_DESC", string.Empty ) );
			mRewardText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey( "CHF_CHLN_COMM_RWD_TXT", string.Empty ) );
			mChallengeStartsInText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey( "CHF_CHLN_COMM_STRT_IN", string.Empty ) );

			// A frequency of 1 picks the daily reward text and anything above 1 picks the periodic
			// text; 0 or a negative value leaves mRewardDescText as it already was.
			int rewardFrequency = SCRevChefChallengeConfigManager.Instance().GetFinalRewardFrequency( SCRevChefChallengeEventManager.Instance().GetChefChallengeEventId(),
																									  SCRevChefChallengeEventManager.Instance().IsUsingSecondaryReward( ) );
			if( rewardFrequency == 1 )
			{
				mRewardDescText.SetText(  SCRevChefChallengeEventManager.Instance().GetRewardDescriptionForDailyRewards() );
			}
			else if( rewardFrequency > 1 )
			{
				mRewardDescText.SetText( SCRevChefChallengeEventManager.Instance( ).GetRewardDescriptionStringForPeriodlyRewards( ) );
			}
				
			// The reward box is a Spine skeleton whose skin is set to the current reward, with the
			// "info" animation looping on track 0; without a SkeletonGraphic the box is left
			// unchanged.
			SkeletonGraphic mSpineObj = mChefChallengeBox.GetComponent<SkeletonGraphic>( );	

			if( mSpineObj != null )
			{
				mSpineObj.Skeleton.SetSkin( SCRevChefChallengeEventManager.Instance().GetRewardSkinName() );
				mSpineObj.AnimationState.SetAnimation( 0, "info", true );
			}	

			LoadChefChallengeItemDetails( );
		}

		/// <summary>
		/// Loads the chef challenge goal items details.
		/// </summary>
		public void LoadChefChallengeItemDetails( )
		{
			// A new list is made on each call, and the goal items are copied into it, so
			// ShuffleRecipeCropItems reorders only this dialog's copy.
			mItemsList = new List<int>( );
			mItemsList.AddRange( SCRevChefChallengeEventManager.Instance().GetNextGoalItemList() );
			for( int i=0; i<mItemsList.Count; i++ )
			{
				// Slot i must exist in both mGoalList and mGoalListItemsTag for every item shown;
				// slots past the item count keep their prefab state.
				mGoalList[i].SetActive( true );

				SCGameEntity mEntity = SCGameEntityManager.Instance.GetGameEntity( (uint)mItemsList[i] );
				int mEntityIDValue =(int)mEntity.GetEntityID( );
				// Recipes are filled through the object manager, and farm items load from the
				// ingredient image folder plus the entity's ingredient image name; any other type
				// keeps the slot's existing image.
				if( mEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe )
				{
					SCGameObjectManager.Instance.FillItemForElement( mGoalListItemsTag[i].mGoalItemImage, SCGameEntityTypes.eSCGameEntityTypeRecipe, (int)mEntity.GetEntityID(), true, null, "gen_texture/", true );
				}
				else if( mEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems )
				{
					string mImagePath = SCGameEntityManager.Instance.GetImagePath( SCGameEntityTypes.eSCGameEntityTypeIngredients, 0 ) + "/" + mEntity.GetIngredientImageName();
					UIUtilities.FillImage( mGoalListItemsTag[i].mGoalItemImage, mImagePath, null, "gen_texture/", true );
				}

				// The image must accept raycasts, or the EventTrigger added next never receives
				// pointer events.
				mGoalListItemsTag[i].mGoalItemImage.raycastTarget = true;
				SetEventHandlers( i );
				// The loop stops after index 5, so at most six goal items are shown even if the
				// list is longer; mItemsList still keeps every entry.
				if( i == 5 )
				{
					break;
				}
			}
		}

		/// <summary>
		/// Sets the event handlers.
		/// </summary>
		/// <param name="indexPosition">Index position.</param>
		public void SetEventHandlers( int indexPosition )
		{
			// Each call adds a new EventTrigger to the slot's image; both closures capture
			// indexPosition, so each slot's handlers use its own info panel and item.
			EventTrigger trigger = mGoalListItemsTag[indexPosition].mGoalItemImage.gameObject.AddComponent<EventTrigger>( );

			EventTrigger.Entry entryDown = new EventTrigger.Entry( );
			entryDown.eventID = EventTriggerType.PointerDown;	
			entryDown.callback.AddListener( ( data ) => 
											{ 	
												ShowInfoToolTip( mGoalListItemsTag[indexPosition].mGoalItemImage.gameObject, indexPosition ); 
											} 
											);
			trigger.triggers.Add( entryDown );

			EventTrigger.Entry entryUp = new EventTrigger.Entry( );
			entryUp.eventID = EventTriggerType.PointerUp;
			entryUp.callback.AddListener( ( data ) => 
											{ 
												HideInfoToolTip( mGoalListItemsTag[indexPosition].mGoalItemImage.gameObject, indexPosition ); 
											}
											);
			trigger.triggers.Add( entryUp );
		}

		/// <summary>
		/// Raises the close button tapped event.
		/// </summary>
		public void OnCloseButtonTapped()
		{
			CloseDialog( );
		}

		/// <summary>
		/// Shows the info tool tip.
		/// </summary>
		/// <param name="mItemImage">M item image.</param>
		/// <param name="indexPosition">Index position.</param>
		public void ShowInfoToolTip(  GameObject mItemImage, int indexPosition )
		{
			// The entity is looked up by slot index in mItemsList, so LoadChefChallengeItemDetails
			// must have filled the list before any press.
			mGoalListItemsTag[indexPosition].mInfoPanel.SetupItemInfoDetail( mItemsList[indexPosition], "RevChefChallengeComingSoon/" );
			mGoalListItemsTag[indexPosition].mInfoPanel.gameObject.SetActive( true );
		}

		public void HideInfoToolTip( GameObject mItemImage, int indexPosition )
		{
			mGoalListItemsTag[indexPosition].mInfoPanel.HideItemPanel( );
		}

		/// <summary>
		/// Shuffles the recipe crop items.
		/// </summary>
		public void ShuffleRecipeCropItems()
		{
			// Each position is swapped with a random position from itself to the end. Random.Range
			// on ints excludes the upper bound, so with 3 items step 0 picks index 0 to 2, and the
			// last step always swaps an item with itself. Tooltips read mItemsList by slot index,
			// so shuffling changes which entity each slot's tooltip shows.
			int temp ;
			for( int i=0; i<mItemsList.Count; i++)
			{
				temp = mItemsList[i] ;
				int randomIndex  = UnityEngine.Random.Range(i, mItemsList.Count);
				mItemsList[i] = mItemsList[randomIndex];
				mItemsList[randomIndex] = temp;
			}
		}
    }
}

/*
 * Drives a daily-calendar challenge dialog made of a grid of day cells, a row of reward key
 * buttons and a mystery box whose locks open as rewards are bought with chef hats. SetupScene
 * caches the event id, slot count, collect flag and friend progress from the event manager, then
 * builds the grid, mystery box and key buttons; DialogShowComplete then either applies the
 * tutorial layout or picks the board size. Day taps arrive through SelectedObject and key taps
 * through OnClickKeyButton. A purchase runs from SpendCurrency to PurchasedKeyWithChefHat, then a
 * key flight, a lock animation and DailyCalendarLockOpenAnimEnded. Three holders slide sideways
 * with LeanTween to hand over to the goal or redeem scenes, and slide back to x = 0 on return or
 * close.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Neuron;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace StarChef
{	
	/// <summary>
	/// Cells built in FillRowWithItems get this scene as their delegate, so their taps come back
	/// through SelectedObject.
	/// </summary>
	public class ChefsChallengeScene : DialogScene, SelectableViewDelegate
	{
		public const int ASSET_BUNDLE_ID = 15089;
		//UI ELEMENTS
		public GameObject mCloseButton;
		public GameObject mStickerBoard;
		public GameObject mStickerBoardSmall;
		public GameObject mDateBlockList;
		public GameObject mStarGlow;
		public GameObject mMysteryBox;
		public Text mTextUpString;
		public Text mTextTitle;
		public GameObject mHeaderLine;
		public GameObject mHeaderLine2;
		public GameObject mHeaderDesign;
		public GameObject mTutorialArrow;
		/// <summary>
		/// Buttons are addressed by view tag, not by reward index; GetKeyViewTag and
		/// GetIndexOfKeyView convert between the two.
		/// </summary>
		public ChefsChallengeKeyButton[] mKeyButtonButtons;
		public GameObject mDateBlockRowBg;
		/// <summary>
		/// Mystery box locks indexed by lock tag; with two reward slots only tags 1 and 2 are used
		/// and tags 0 and 3 are skipped in every loop over them.
		/// </summary>
		public GameObject[] mMysteryLockOpens;
		/// <summary>
		/// One floating label shared by the locked-day and locked-key messages; mCanShowFlyingText
		/// keeps two messages from running at once.
		/// </summary>
		public Text mLockKeyFadeText;
		//HOLDERS
		public GameObject mHeaderHolder;
		public GameObject mMysteryBoxHolder;
		public GameObject mDateBlockHolder;
		public GameObject mKeyButtonButtonsHolder;
		//scroll View
		public ScrollRect mDateBlockScrollView;
		public GameObject mDateBlockScrollViewContent;
		/// <summary>
		/// Row template cloned once per row in FillRowWithItems; its mDateBlockCells must hold at
		/// least NUMBER_OF_ITEMS_IN_EACH_ROW cells, since cells are indexed by position in the row.
		/// </summary>
		public GameObject mDateBlockScrollContentObjectRef;
		//SPECIAL PREF'S
		private float SC_DLY_CAL_MOVE_CENTER_ANIM_DUR = SCUtilities.IsDeviceIPad () ? 0.26f : 0.2f;
		/// <summary>
		/// Vertical shift in local units for the three holders during the tutorial: added once,
		/// animated, when raised, and subtracted once, instantly, when undone.
		/// </summary>
		private int SC_DLY_CAL_MYSTERY_BOX_TUT_MOVE_OFFSET = 35;
		/// <summary>
		/// Days per grid row: zero-based day index i goes to row i / 6 and cell i % 6.
		/// </summary>
		private int NUMBER_OF_ITEMS_IN_EACH_ROW = 6;
		//RowHeight
		private float CELL_BOARD_SIZE_HIEGHT = SCUtilities.IsDeviceIPad () ? 392 : 220;
		private float CELL_BOARD_SIZE_HIEGHT_SMALL_BOARD = SCUtilities.IsDeviceIPad () ? 196 : 110;
		//INT's
		private int mEventId;
		/// <summary>
		/// Number of reward slots; the tag and index mappings only give distinct results for 2 and
		/// 4, and any other count sends every reward index to button tag 0.
		/// </summary>
		private int mNoOfBlocks;
		/// <summary>
		/// Day number, starting at 1, of the cell currently being filled in FillRowWithItems.
		/// </summary>
		private int dayNum;
		//BOOL's
		private bool mCanShowFlyingText;
		/// <summary>
		/// Whether a key can be collected now; it only decides whether the star glow animation is
		/// loaded.
		/// </summary>
		private bool mCanCollect;
		/// <summary>
		/// Set when the tutorial raised the holders, so AnimateToShowScene lowers them exactly
		/// once.
		/// </summary>
		private bool mMystryBoxMovedForTutorial;
		//POSITION
		private Vector3 mFadeTextInitialPos;
		//int 
		private int mChefHatKeyPurchaseIndex;
		//LOGICAL REFERENCE
		private Dictionary<string, int> mFbFriendsProgress;
		/// <summary>
		/// Row components in row order, cleared and refilled on every FillRowWithItems call.
		/// </summary>
		private List<ChefsChallengeDateBlockCellsHolder> mDateBlockRowHolders; 

		/// <summary>
		/// Awake this instance.
		/// </summary>
		public override void Awake()
		{
			base.Awake ();

			mEventId = 0;
			mChefHatKeyPurchaseIndex = -1;
			mMystryBoxMovedForTutorial = false;
			mCanShowFlyingText=true;
			// Captured here, before SetupScene or any flying text tween can move the label, so the
			// saved value is the untouched layout position.
			mFadeTextInitialPos = mLockKeyFadeText.gameObject.transform.localPosition;
			mDateBlockRowHolders = new List<ChefsChallengeDateBlockCellsHolder> ();

			// Repeats the field initializers, so the board heights follow the device check made at
			// Awake.
			CELL_BOARD_SIZE_HIEGHT = SCUtilities.IsDeviceIPad () ? 392 : 220;
			CELL_BOARD_SIZE_HIEGHT_SMALL_BOARD = SCUtilities.IsDeviceIPad() ?  196 : 110;
		}

		public override void OnDestroy ()
		{
			mEventId = 0;
			// Removing the rows here drops the grid built by FillRowWithItems along with the
			// holder list that points into it.
			mDateBlockScrollViewContent.RemoveAllChilds ();
			mDateBlockRowHolders.Clear ();
			// Cancels tweens and delayed calls registered on this object, such as the 0.25 s and 1
			// s delayed calls, so none of them fires into a destroyed scene.
			LeanTween.cancel(gameObject);
			base.OnDestroy ();
		}

		/// <summary>
		/// Setups the scene.
		/// </summary>
		public override void SetupScene()
		{
			base.SetupScene ();

			// These four cached values feed every layout step below and the tag mappings, so they
			// must be read before any of them runs.
			mEventId = SCDailyCalendarEventManager.Instance.GetDailyCalendarEventId ();
			mNoOfBlocks = SCDailyCalendarEventManager.Instance.GetDailyCalendarBlockToCollectCount ();
			mCanCollect = SCDailyCalendarEventManager.Instance.IsKeyAvailableToCollect ();
			mFbFriendsProgress = SCDailyCalendarEventManager.Instance.GetFbFriendsProgress ();

			SetUpTextInfo();
			SetUpCalendarList ();
			UIUtilities.FillImage( mHeaderDesign.GetComponent<Image>(), SCDailyCalendarEventConfigManager.Instance.GetCalendarEventImagePath(mEventId),null, "gen_texture/", true);
			mTutorialArrow.SetActive (false);

			SetUpMysteryBox ();
			SetUpKeyButtons ();

			// Until tutorial step 2 is done, the holders start at their centered positions instead
			// of the saved layout.
			if (!SCTutorialManager.Instance ().IsTutorialStepCompleted ((uint)SCStarChefTutorialsTags.eSCTutDailyCalEvent_2)) {
				SetUIElementInitialPosition ();
			}

			mLockKeyFadeText.gameObject.SetActive (false);

			//If reward is on the first or second 
			int rewardDayIndex = SCDailyCalendarEventConfigManager.Instance.GetRewardDayCount(mEventId);
			// On iPhone 4 with a reward day count of 2 or less, the label is lifted to the row of
			// the first key button; for example a count of 2 moves it, while 3 restores the prefab
			// position.
			if (SCUtilities.IsDeviceIPhone4() && rewardDayIndex<=2) {
				Vector3 localPos = mFadeTextInitialPos;
				localPos.y = mKeyButtonButtons[0].transform.localPosition.y;
				mLockKeyFadeText.gameObject.transform.localPosition = localPos;
			} else {
				mLockKeyFadeText.gameObject.transform.localPosition = mFadeTextInitialPos;
			}


		}

		public override void DialogShowComplete(object inObject)
		{
			base.DialogShowComplete (inObject);

			// Runs after the show animation; the tutorial branch below then decides the layout
			// used on this display.
			SetAnimateShowHide (false);
			if (!SCTutorialManager.Instance ().IsTutorialStepCompleted ((uint)SCStarChefTutorialsTags.eSCTutDailyCalEvent_2)) {



				// Tutorial layout: start the step, hide the close button, force the small board
				// and freeze scrolling so the tutorial controls navigation.
				SCTutorialManager.Instance ().ShowTutorialStep((uint)SCStarChefTutorialsTags.eSCTutDailyCalEvent_2);

				mCloseButton.SetActive (false);
				mStickerBoard.SetActive (false);
				mStickerBoardSmall.SetActive (true);
			
				mDateBlockScrollView.enabled = false;
				RectTransform mDateBlockSize = mDateBlockScrollView.gameObject.GetComponent<RectTransform> ();
				// Shrinks the viewport to the small board height, 110 or 196 on iPad, independent
				// of how many days the event has.
				mDateBlockSize.sizeDelta = new Vector2 (mDateBlockSize.sizeDelta.x, CELL_BOARD_SIZE_HIEGHT_SMALL_BOARD);


				// On devices that are neither iPad nor iPhone 4, the holders rise after one second
				// and the flag is set so the rise is undone later.
				if (!SCUtilities.IsDeviceIPad() && !SCUtilities.IsDeviceIPhone4()) {
					LeanTween.delayedCall (gameObject, 1.0f, () => {
						MoveMysteryBoxAfterDelay ();
					});
				} 

				// Loads the lock animations a second time after SetupScene, which also schedules
				// another round of PlayMysteryBoxUnlockAnimation calls.
				SetUpMysteryBox ();
				// 3 is the calendar scene and shouldShow is false, so this only slides the holders
				// back to x = 0.
				AnimateToShowScene(false, 3);
				//Text
				mTextUpString.gameObject.SetActive(false);
				
			} else {

				// Outside the tutorial only the board size is chosen, since the grid was already
				// built in SetupScene.
				UpdateStickerBoardAndListElement ();
			}


		}

		public void MoveMysteryBoxAfterDelay()
		{
			// The flag is set before the move so AnimateToShowScene knows a matching downward move
			// is owed.
			mMystryBoxMovedForTutorial = true;
			MoveMysteryBoxForTutorial (true);
		}

		/// <summary>
		/// Rotates the arrow 180 degrees about Z and plays its looping animation; on iPad with two
		/// reward slots it is nudged 30 units lower.
		/// </summary>
		public void ShowTutorialArrow()
		{
			mTutorialArrow.SetActive (true);
			AnimationManager.Instance().LoadAnimationForElement(mTutorialArrow,"ui/tutorial_arrow_anim",null,null,true);
			mTutorialArrow.transform.localRotation=Quaternion.AngleAxis(180,Vector3.forward);

			//FIX FOR IPAD WHEN DAYS ARE JUST 2
			if (SCUtilities.IsDeviceIPad () && mNoOfBlocks == 2) {

				Vector3 tutorialArrowPos = mTutorialArrow.transform.localPosition;
				// The two-argument Vector3 constructor sets z to 0.
				mTutorialArrow.transform.localPosition = new Vector3(tutorialArrowPos.x,tutorialArrowPos.y - 30);
				
			}

		}

		public bool ShouldShowSmallStickerBoard()
		{
			// Events of 12 days or fewer, which fit in two rows of six, use the small board; 13
			// days or more use the full scrolling board.
			bool shouldShow = false;
			int days = SCDailyCalendarEventConfigManager.Instance.GetNumberOfDaysOfEvent (mEventId);
			if (days <= 12) {
				shouldShow = true;
			}
			return shouldShow;
		}

		public void UpdateStickerBoardAndListElement()
		{
			// Only switches to the small board; switching back is left to ResetStickerBoard.
			if (ShouldShowSmallStickerBoard()) {
				mStickerBoard.SetActive (false);
				mStickerBoardSmall.SetActive (true);

				RectTransform mDateBlockSize = mDateBlockScrollView.gameObject.GetComponent<RectTransform> ();
				mDateBlockSize.sizeDelta = new Vector2 (mDateBlockSize.sizeDelta.x, CELL_BOARD_SIZE_HIEGHT_SMALL_BOARD);
				mDateBlockScrollView.enabled = false;
			}
		}

		public void ResetStickerBoard()
		{
			// Acts only while the small board is showing: restores full height, 220 or 392 on
			// iPad, re-enables scrolling and rebuilds the grid.
			if (mStickerBoardSmall.activeSelf) {
				mStickerBoard.SetActive (true);
				mStickerBoardSmall.SetActive (false);
				
				RectTransform mDateBlockSize = mDateBlockScrollView.gameObject.GetComponent<RectTransform> ();
				mDateBlockSize.sizeDelta = new Vector2 (mDateBlockSize.sizeDelta.x, CELL_BOARD_SIZE_HIEGHT);
				mDateBlockScrollView.enabled = true;
			
				ReloadDateBlockListView ();
			}
		}

		public void MoveMysteryBoxForTutorial(bool inState)
		{
			// true gives an animated rise by the offset and false an instant drop by the same
			// offset, so a finished rise followed by a drop returns the holders to where they
			// began.
			int offSet = SC_DLY_CAL_MYSTERY_BOX_TUT_MOVE_OFFSET;
			bool shouldAnimate = true;
			if (!inState) 
			{
				offSet = -offSet;
				shouldAnimate = false;
			}
			MoveToDest(mMysteryBoxHolder,offSet,shouldAnimate);
			MoveToDest (mKeyButtonButtonsHolder, offSet, shouldAnimate);
			MoveToDest (mDateBlockHolder, offSet, shouldAnimate);
		}
		
		public void MoveToDest(GameObject element,int offset, bool inShouldAnimate)
		{

			// The target is computed from the current local y at call time; the animated path
			// tweens toward it, while the instant path writes it at once.
			if (inShouldAnimate) {
				LeanTween.moveLocalY(element,element.transform.localPosition.y+offset,SC_DLY_CAL_MOVE_CENTER_ANIM_DUR).setEase(LeanTweenType.easeInQuad);
			} else {
				Vector3 pos = element.transform.localPosition;
				pos.y += offset;
				element.transform.localPosition = pos;
			}
		}

		/// <summary>
		/// Sets up Text Info for this scene
		/// </summary>
		public void SetUpTextInfo()
		{

			// iPad and phone use different text styles for the title.
			if (SCUtilities.IsDeviceIPad()) {
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mTextTitle, "dly_cal_title_txt");
			}else{
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mTextTitle, "dly_cal_title_txt_ip");
			}

			// The header text key comes from the event config and is localized before display.
			mTextTitle.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey(SCDailyCalendarEventConfigManager.Instance.GetCalendarEventHeaderText(mEventId),""));
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mTextUpString, "dly_cal_upstring_txt");
			mTextUpString.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("DLY_CAL_UPSTRING_TXT",""));
		
		}

		public void UpdateBlockCollectionText()
		{

		}

		public void RefreshDailyCalendarScene()
		{
			UpdateBlockCollectionText ();
			// Rebuilds the grid from the current manager state.
			ReloadDateBlockListView ();
		}

		/// <summary>
		/// Shows the header.
		/// </summary>
		/// <param name="shouldShow">If set to <c>true</c> should show.</param>
		public void ShowHeader(bool shouldShow = true)
		{
			// Header parts are hidden while another scene slides in and shown again on return.
			mHeaderLine.SetActive (shouldShow);
			mHeaderLine2.SetActive (shouldShow);
			mHeaderDesign.SetActive (shouldShow);
			mTextTitle.gameObject.SetActive (shouldShow);
		}
		/// <summary>
		/// Shows the text.
		/// </summary>
		/// <param name="shouldShow">If set to <c>true</c> should show.</param>
		public void ShowText(bool shouldShow = true)
		{
			mTextUpString.gameObject.SetActive (shouldShow);
		}

		/// <summary>
		/// Sets up Mystery box
		/// </summary>
		public void SetUpMysteryBox()
		{
			// Each used lock gets a fresh lock-open animation whose end calls
			// DailyCalendarLockOpenAnimEnded; every lock that gets an animator schedules
			// PlayMysteryBoxUnlockAnimation 0.25 s later, so with four locks it runs four times,
			// each pass setting all completed locks.
			if (mMysteryBox != null) 
			{
				for (int i = 0; i < mMysteryLockOpens.Length; i++) 
				{
					GameObject mLockOpens = mMysteryLockOpens [i];
					// With two reward slots only the middle locks, tags 1 and 2, belong to
					// rewards.
					if (mNoOfBlocks == 2 && (i==0 || i== 3)) {
						continue;
					}else{
						mLockOpens.RemoveAllChilds ();
						AnimationElement animElement=AnimationManager.Instance ().LoadAnimationForElement (mLockOpens, "ui/daily_calendar_lock_open_anim", "", "assets/images/ui_graphics/calendar_scene",false,1,new AnimationDidEndSelector(DailyCalendarLockOpenAnimEnded));
						Animator anim = animElement.animator;
						if (anim != null)
						{
							LeanTween.delayedCall (gameObject, 0.25f, () => {
								PlayMysteryBoxUnlockAnimation();
							});
						}
					}	
				}
			
			}

			if (mStarGlow != null)
			{
				// The star glow loop is added only when a key can be collected now.
				if (mCanCollect)
				{
					mStarGlow.RemoveAllChilds();
					AnimationManager.Instance().LoadAnimationForElement(mStarGlow,"ui/star_glow_anim","","assets/images/ui_graphics/level_up",true);
				}
			}
		}

		/// <summary>
		///Sets up key buttons 
		/// </summary>
		public void SetUpKeyButtons()
		{
			// Resets the parts of every button, not only the first mNoOfBlocks, so unused buttons
			// show nothing; UpdateKeyButtons then fills in the used ones.
			for (int i = 0; i < mKeyButtonButtons.Length; i++) 
			{
				ChefsChallengeKeyButton keyButtonView = mKeyButtonButtons [i];
				if (keyButtonView != null)
				{
					keyButtonView.mKeyButton.SetActive(false);
					keyButtonView.mMysteryUnlockKey.SetActive(false);
					keyButtonView.mKeyLock.SetActive(false);
					keyButtonView.mChefHatPack.SetActive (false);
					keyButtonView.mDoneButton.SetActive (false);
					keyButtonView.mSncAmtText.gameObject.SetActive (false);

					SCTextConfigManager.Instance().ApplyTextToTextComponent(keyButtonView.mSncAmtText,"dly_cal_key_hat_txt", true);

				}
			}

			UpdateKeyButtons ();
		}

		/// <summary>
		/// Updates the key buttons.
		/// </summary>
		public void UpdateKeyButtons()
		{
			// For each reward index, picks the button by view tag, hides all its parts, then shows
			// the parts for the reward state; a state not listed in the switch leaves everything
			// hidden.
			for (int i = 0; i < mNoOfBlocks; i++) 
			{
				ChefsChallengeKeyButton keyButtonView = mKeyButtonButtons [GetKeyViewTag(i)];
				if (keyButtonView != null)
				{

					keyButtonView.gameObject.SetActive(true);
					int state = SCDailyCalendarEventManager.Instance.GetDailyCalendarDecorOrMystryRewardState(i);
				

					keyButtonView.mKeyButton.SetActive(false);
					keyButtonView.mMysteryUnlockKey.SetActive(false);
					keyButtonView.mKeyLock.SetActive(false);
					keyButtonView.mChefHatPack.SetActive (false);
					keyButtonView.mDoneButton.SetActive (false);
					keyButtonView.mSncAmtText.gameObject.SetActive (false);

					switch (state) 
					{
						// Locked: the reward icon is greyed with the StencilGrey material when
						// that loads, the cost reads "?", and the whole button is drawn at 70%
						// alpha.
						case (int)SCDailyCalendarDecorOrMystry.eSCDailyCalendarDecorOrMystryRewardStateLocked:
						{
							keyButtonView.mKeyButton.SetActive(true);
							keyButtonView.mMysteryUnlockKey.SetActive(true);

							List<string> rewardIcons = SCDailyCalendarEventConfigManager.Instance.GetRewardAssetList(mEventId);
							// The icon is set only when the config lists one for this index.
							if (i < rewardIcons.Count) {
								String rewardIconStr = rewardIcons[i];
								UIUtilities.FillImage(keyButtonView.mMysteryUnlockKey.GetComponent<Image>(),rewardIconStr,null,"gen_texture/",true);
								Material material =  (Material)Resources.Load ("Materials/StencilGrey", typeof(Material));
								if (material != null) {
									keyButtonView.mMysteryUnlockKey.GetComponent<Image>().material = material;
								}
							}

							keyButtonView.mChefHatPack.SetActive (true);
							keyButtonView.mSncAmtText.gameObject.SetActive (true);
							keyButtonView.mSncAmtText.SetText("?");
							keyButtonView.gameObject.SetAlpha(0.7f);

						
						} break;
                        // Active: full alpha, the icon with its default material restored, and the
                        // real chef hat cost as the label.
                        case (int)SCDailyCalendarDecorOrMystry.eSCDailyCalendarDecorOrMystryRewardStateActive: {

								keyButtonView.mKeyButton.SetActive (true);
								keyButtonView.gameObject.SetAlpha(1);
								keyButtonView.mMysteryUnlockKey.SetActive(true);

							List<string> rewardIcons = SCDailyCalendarEventConfigManager.Instance.GetRewardAssetList(mEventId);
							if (i < rewardIcons.Count) {
								String rewardIconStr = rewardIcons[i];
								UIUtilities.FillImage(keyButtonView.mMysteryUnlockKey.GetComponent<Image>(),rewardIconStr,null,"gen_texture/",true);
								keyButtonView.mMysteryUnlockKey.GetComponent<Image>().material = null;
							}

							keyButtonView.mChefHatPack.SetActive (true);
							keyButtonView.mSncAmtText.gameObject.SetActive (true);
							keyButtonView.mSncAmtText.SetText(string.Format("{0}",SCDailyCalendarEventManager.Instance.GetDailyCalendarDecorOrMystryRewardChefHatToSpend(i)));

							// The first time an active key is drawn, tutorial step 7 starts and
							// the key gets a bounce guide animation.
							if (!SCTutorialManager.Instance().IsTutorialStepCompleted((uint)SCStarChefTutorialsTags.eSCTutDailyCalEvent_7)) {
								SCTutorialManager.Instance().ShowTutorialStep((uint)SCStarChefTutorialsTags.eSCTutDailyCalEvent_7);
								AnimationManager.Instance().LoadGuideAnimationForElement(keyButtonView.mMysteryUnlockKey,"guide/charity_buttom_bounce_anim");
							}

						} break;
						// Complete: shows the lock and done images with no icon or cost.
						case (int)SCDailyCalendarDecorOrMystry.eSCDailyCalendarDecorOrMystryRewardStateComplete:
						{
							keyButtonView.mKeyButton.SetActive(true);
							keyButtonView.gameObject.SetAlpha(1);
							keyButtonView.mKeyLock.SetActive(true);
							keyButtonView.mDoneButton.SetActive (true);
						} break;
					}

				}
			}
		}

		/// <summary>
		/// Gets the view tag for index.
		/// </summary>
		/// <returns>The view tag for index.</returns>
		/// <param name="inIndex">In index.</param>
		public int GetKeyViewTag(int inIndex)
		{
			// Maps a reward index to a button tag. With two slots, phone gives 0 to 0 and 1 to 1,
			// while iPad gives 0 to 1 and 1 to 2, leaving the outer buttons unused. Four slots map
			// each index to itself. Any other count or index gives 0.
			int tagIndex = 0;
			if (mNoOfBlocks == 2) 
			{
				switch (inIndex) {
				case 0:
				if(SCUtilities.IsDeviceIPad()){
					tagIndex = 1;
				}else{
					tagIndex = 0;
				}
					break;
				case 1:
				if(SCUtilities.IsDeviceIPad()){
					tagIndex = 2;
				}else{
					tagIndex = 1;
				}
					break;
				default:
					break;
				}
			} 
			else if(mNoOfBlocks == 4)
			{
				switch (inIndex) {
				case 0:
					tagIndex = 0;
					break;
				case 1:
					tagIndex = 1;
					break;
				case 2:
					tagIndex = 2;
					break;
				case 3:
					tagIndex = 3;
					break;
				default:
					break;
				}
			}
			return tagIndex;
		}

		/// <summary>
		/// Gets the index of key view.
		/// </summary>
		/// <returns>The index of key view.</returns>
		/// <param name="inTag">In tag.</param>
		public int GetIndexOfKeyView(int inTag)
		{
			// Inverse of GetKeyViewTag, from button tag back to reward index; a tag with no reward
			// gives -1, which OnClickKeyButton ignores. Example: iPad with two slots maps tag 2 to
			// index 1 and tag 0 to -1.
			int inIndex = -1;
			if (mNoOfBlocks == 2)
			{
			
				if(SCUtilities.IsDeviceIPad()){
					switch (inTag) {
					case 1:
						inIndex = 0;
						break;
					case 2:
						inIndex = 1;
						break;
					default:
						break;
					}
				}else{

				switch (inTag) {
					case 0:
						inIndex = 0;
						break;
					case 1:
						inIndex = 1;
						break;
					default:
						break;
				}

				}
			}
			else if(mNoOfBlocks == 4)
			{
				switch (inTag) {
					case 0:
						inIndex = 0;
						break;
					case 1:
						inIndex = 1;
						break;
					case 2:
						inIndex = 2;
						break;
					case 3:
						inIndex = 3;
						break;
					default:
						break;
				}
			}
			return inIndex;
		}

		/// <summary>
		/// Plays the mystery box unlock animation.
		/// </summary>
		public void PlayMysteryBoxUnlockAnimation()
		{
			// Sets the Animator "State" parameter to 2 on each used lock whose reward is complete;
			// locks without a loaded animation are skipped.
			if (mMysteryBox != null) 
			{
				for (int i = 0; i < mMysteryLockOpens.Length; i++) {
					if (mNoOfBlocks == 2 && (i==0 || i== 3)) {
						continue;
					}else{
						GameObject mLockOpens = mMysteryLockOpens [i];
						AnimationElement animElement = AnimationManager.Instance ().GetAnimationElementForParent (mLockOpens);
						if (animElement != null) {
							Animator anim = animElement.animator;
							if (anim != null) {
								// The lock tag is converted to its reward index before the state
								// lookup.
								int state = SCDailyCalendarEventManager.Instance.GetDailyCalendarDecorOrMystryRewardState(GetIndexForLock(i));
								if (state == (int)SCDailyCalendarDecorOrMystry.eSCDailyCalendarDecorOrMystryRewardStateComplete) {
									anim.SetInteger ("State", 2);
								}
							}
						}
					}

				}
		
			}			
		}

		/// <summary>
		/// Gets the index for lock.
		/// </summary>
		/// <returns>The index for lock.</returns>
		/// <param name="lockTag">Lock tag.</param>
		private int GetIndexForLock(int lockTag)
		{
			// Maps a lock tag to a reward index: with two slots lock 1 gives 0 and lock 2 gives 1,
			// four slots map each tag to itself, and everything else gives 0.
			int index = 0;
			if (mNoOfBlocks == 2) {
				switch (lockTag) {
				case 1:
					index = 0;
					break;
				case 2:
					index= 1;
					break;
				default:
					break;
				}

			} else if (mNoOfBlocks == 4) {
				switch (lockTag) {
				case 0:
					index = 0;
					break;
				case 1:
					index= 1;
					break;
				case 2:
					index= 2;
					break;
				case 3:
					index = 3;
					break;
				default:
					break;
				}
			}

			return index;
		}

		/// <summary>
		/// Gets the lock for index.
		/// </summary>
		/// <returns>The lock for index.</returns>
		/// <param name="inIndex">In index.</param>
		public int GetLockForIndex(int inIndex)
		{
			// Reverse of GetIndexForLock: two slots give index + 1 (0 to 1, 1 to 2), four slots
			// give the index, and any other count gives -1, which stops MoveKeyToLockAnimation.
			int lockTag = -1;
			if (mNoOfBlocks == 2) {
			
				lockTag = inIndex + 1;

			} else if (mNoOfBlocks == 4) {
				lockTag = inIndex;
			}
			return lockTag;
		}

		/// <summary>
		/// Sets up calendar list view and list of events
		/// </summary>
		public void SetUpCalendarList()
		{
			ReloadDateBlockListView ();
		}

		public void HandleDayElementTapped(ChefsChallengeDateBlockCell target)
		{
			// itemData holds the day number that FillRowWithItems stored on the cell.
			int day = System .Convert.ToInt32(target.itemData);
			int dayStatus=SCDailyCalendarEventManager.Instance.GetDailyCalendarGoalStatusForDay(day);
			// Tapping a locked day, or one with no status, only shows the floating "locked" message.
			if(dayStatus == (int)SCDailyCalendarGoal.eSCDailyCalendarGoalLocked || dayStatus == (int)SCDailyCalendarGoal.eSCDailyCalendarGoalNone)
			{
				ShowFlyingTextForLockedItem(target,day);
			}
			else if(dayStatus == (int)SCDailyCalendarGoal.eSCDailyCalendarGoalActive)
			{
				// Only today's active day does anything; an active day other than today, and
				// completed or failed days, ignore the tap.
				if(day == SCDailyCalendarEventManager.Instance.GetDailyCalendarDayNumber())
				{
					// The slide to scene type 1 runs only when the tutorial handler allows the
					// tap.
					if (SCTutorialManager.Instance().GetTutorialHandler().DailyCalendarSceneCanHandleTap()) {
						AnimateToShowScene(true, 1);
					}
				 
					if(SCTutorialManager.Instance().GetIsTutorialActive())
					{
						// During the tutorial the tap also hides the arrow, brings back the close
						// button and advances the tutorial handler.
						mTutorialArrow.SetActive(false);
						mCloseButton.SetActive(true);
					
						SCTutorialManager.Instance ().GetTutorialHandler ().DailyCalendarDaySceneCallback ();
					}
			   }
			}
		
		}

		/// <summary>
		/// Sets the user interface element initial position.
		/// </summary>
		public void SetUIElementInitialPosition()
		{
			// The holder is offset by the negative of the box's local x, so at unit scale the box
			// lands at x = 0 in the holder's parent; a box at x 120 puts the holder at -120. The
			// other two holders go to x = 0.
			Vector3 pos =  mMysteryBoxHolder.transform.localPosition;
			pos.x = -mMysteryBox.transform.localPosition.x;
			mMysteryBoxHolder.transform.localPosition = pos;
			
			pos =  mKeyButtonButtonsHolder.transform.localPosition;
			pos.x = 0.0f;
			mKeyButtonButtonsHolder.transform.localPosition = pos;

			pos = mDateBlockHolder.transform.localPosition;
			pos.x = 0.0f;
			mDateBlockHolder.transform.localPosition = pos;
		}


		public void AnimateToShowScene(bool shouldShow,int inSceneType)
		{
			// Showing another scene hides this background, text and header; returning shows them
			// again.
			mBackBGGO.SetActive (!shouldShow);
				ShowText (!shouldShow);
				ShowHeader (!shouldShow);

			// Returning from any scene but the calendar scene restores the full board for events
			// over 12 days, shows the text and background, and undoes a pending tutorial rise.
			if(!shouldShow && inSceneType!=(int)SCDailyCalendarSceneType.eSCSceneTypeCalendarScene)
			{
				//REMOVE STICKER BOARD BIG PROBLEM FIX
				if (!ShouldShowSmallStickerBoard ()) {
					ResetStickerBoard ();
				}

				//TEXT
				mTextUpString.gameObject.SetActive(true);

				ShowDialogBg(true);
				if(mMystryBoxMovedForTutorial)
				{
					MoveMysteryBoxForTutorial(false);
					mMystryBoxMovedForTutorial = false;
				}
			}
			if(shouldShow)
			{
				switch(inSceneType)
				{
					case (int)SCDailyCalendarSceneType.eSCSceneTypeRedeemRewardScene:
					{
						// Redeem: the box holder centers the box as in
						// SetUIElementInitialPosition, the keys slide right and the grid slides
						// left by their own widths; the redeem scene opens when the grid slide
						// finishes.
						LeanTween.moveLocalX(mMysteryBoxHolder,-mMysteryBox.transform.localPosition.x,SC_DLY_CAL_MOVE_CENTER_ANIM_DUR).setEase(LeanTweenType.easeInCubic);
						LeanTween.moveLocalX(mKeyButtonButtonsHolder,mKeyButtonButtonsHolder.GetComponent<RectTransform>().rect.width,SC_DLY_CAL_MOVE_CENTER_ANIM_DUR).setEase(LeanTweenType.easeInCubic);
						LeanTween.moveLocalX(mDateBlockHolder,-mDateBlockHolder.GetComponent<RectTransform>().rect.width,SC_DLY_CAL_MOVE_CENTER_ANIM_DUR).setEase(LeanTweenType.easeInCubic)
						.setOnComplete(()=>{
							ShowRewardRedeemScene (null);
						});
					} break;
					case (int)SCDailyCalendarSceneType.eSCSceneTypeGoalScene:
					case (int)SCDailyCalendarSceneType.eSCSceneTypeGoalSceneTutorial:
					{
						// Goal scenes: all three holders slide off, box and keys to the right and
						// grid to the left; the goal scene opens when the box slide completes.
						LeanTween.moveLocalX(mMysteryBoxHolder,mMysteryBoxHolder.GetComponent<RectTransform>().rect.width,SC_DLY_CAL_MOVE_CENTER_ANIM_DUR).setEase(LeanTweenType.easeInCubic)
						.setOnComplete(()=>
							{
								ShowCalendarGoalScene(null);
						});
						LeanTween.moveLocalX(mKeyButtonButtonsHolder,mKeyButtonButtonsHolder.GetComponent<RectTransform>().rect.width,SC_DLY_CAL_MOVE_CENTER_ANIM_DUR).setEase(LeanTweenType.easeInCubic);
						LeanTween.moveLocalX(mDateBlockHolder,-mDateBlockHolder.GetComponent<RectTransform>().rect.width,SC_DLY_CAL_MOVE_CENTER_ANIM_DUR).setEase(LeanTweenType.easeInCubic);
						
					} break;
				}
			}
			else
			{
				// Every listed scene type slides all holders back to x = 0; with shouldShow true,
				// a type not listed in the show switch, such as the calendar scene, changes only
				// visibility.
				switch(inSceneType)
				{
					case (int)SCDailyCalendarSceneType.eSCSceneTypeRedeemRewardScene:
					case (int)SCDailyCalendarSceneType.eSCSceneTypeGoalScene:
					case (int)SCDailyCalendarSceneType.eSCSceneTypeGoalSceneTutorial:
					case (int)SCDailyCalendarSceneType.eSCSceneTypeCalendarScene:
					{
						LeanTween.moveLocalX(mMysteryBoxHolder,0,SC_DLY_CAL_MOVE_CENTER_ANIM_DUR).setEase(LeanTweenType.easeInCubic);
						LeanTween.moveLocalX(mKeyButtonButtonsHolder,0,SC_DLY_CAL_MOVE_CENTER_ANIM_DUR).setEase(LeanTweenType.easeInCubic);
						LeanTween.moveLocalX(mDateBlockHolder,0,SC_DLY_CAL_MOVE_CENTER_ANIM_DUR).setEase(LeanTweenType.easeInCubic);
						
					} break;
				}
			}

		}

		/// <summary>
		/// Shows the reward redeem scene.
		/// </summary>
		/// <param name="inObject">In object.</param>
		public void ShowRewardRedeemScene(object inObject)
		{
			SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowDlyCalRewardRedeemScene(false);
		}

		/// <summary>
		/// Shows the calendar goal scene.
		/// </summary>
		/// <param name="inObject">In object.</param>
		public void ShowCalendarGoalScene(object inObject=null)
		{
			SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowDailyCalendarGoalScene(false);
		}

		public void ShowDialogBg(bool inState)
		{
			mBackBGGO.SetActive (inState);
		}

		/// <summary>
		/// Calendar okay button tapped.
		/// </summary>
		public void CalendarSceneOkButtonTapped()
		{
			// Calls base.CloseDialog directly, so the holders skip the slide back that the
			// override performs.
			ShowCalendarGoalScene ();
			base.CloseDialog ();
		}

		/// <summary>
		/// Fills the row with items.
		/// </summary>
		private void FillRowWithItems()
		{
			// Rebuilds the whole grid: all rows are removed, then zero-based day i uses row i / 6
			// and cell i % 6. Example: 14 days fill rows 0 to 2, and day 14 is row 2, cell 1.
			int days = SCDailyCalendarEventConfigManager.Instance.GetNumberOfDaysOfEvent(mEventId);

			mDateBlockScrollViewContent.RemoveAllChilds ();
			mDateBlockRowHolders.Clear ();

			for (int i = 0; i < days; i++) {

				dayNum = i + 1;

				int rowNumber = i / NUMBER_OF_ITEMS_IN_EACH_ROW;
				int indexInRow = i % NUMBER_OF_ITEMS_IN_EACH_ROW;

				ChefsChallengeDateBlockCellsHolder rowHolder = null;
				// Days are visited in order, so a new row is needed exactly when rowNumber reaches
				// the current row count.
				if (rowNumber > mDateBlockRowHolders.Count - 1) {

					GameObject rowElem = (GameObject)Instantiate (mDateBlockScrollContentObjectRef);
					rowElem.transform.SetParent (mDateBlockScrollViewContent.transform);
					// SetParent keeps the world transform by default, so local position and scale
					// are reset to sit the row cleanly in the layout.
					rowElem.transform.localPosition = Vector3.zero;
					rowElem.transform.localScale = Vector3.one;
					
					rowHolder = rowElem.GetComponent<ChefsChallengeDateBlockCellsHolder> ();
					mDateBlockRowHolders.Add (rowHolder);
				} else {
					rowHolder = mDateBlockRowHolders [rowNumber];
				}

				
				ChefsChallengeDateBlockCell dateBlockCellElem = rowHolder.mDateBlockCells [indexInRow];

				bool shouldShowRedemptionKeyReward=SCDailyCalendarEventManager.Instance.IsDailyCalendarRewardDay(dayNum);
				dateBlockCellElem.gameObject.SetActive(true);
				// The tap handler reads this back as the day number.
				dateBlockCellElem.itemData = dayNum;
				dateBlockCellElem.SetDelegate(this);

				GameObject mDateBlockControl = dateBlockCellElem.mDateBlockControl;
				Text mDateBlockDateText = dateBlockCellElem.mDateBlockDateText;
				GameObject mDateBlockCompleted = dateBlockCellElem.mDateBlockCompleted;
				GameObject mDateBlockFailed = dateBlockCellElem.mDateBlockFailed;
				GameObject mDateBlockFriendView = dateBlockCellElem.mDateBlockFriendView;
				GameObject mDateBlockFriendViewPanel = dateBlockCellElem.mDateBlockFriendViewPanel;
				GameObject mDateBlockOutline = dateBlockCellElem.mDateBlockOutline;
				GameObject mDateBlockLockedAnim = dateBlockCellElem.mDateBlockLockedAnim;
				GameObject mDateBlockPatch = dateBlockCellElem.mDateBlockPatch;
				GameObject mDateBlockHighlight = dateBlockCellElem.mDateBlockHighlight;
				GameObject mDateBlockSparkleAnim = dateBlockCellElem.mDateBlockSparkleAnim;

				GameObject mDateBlockFlipAnim = dateBlockCellElem.mDateBlockFlipAnim;
				GameObject mDateBlockSplKey=dateBlockCellElem.mDateBlockSplKey;

				// Cells start non-tappable; only the active and locked or no-status cases make
				// them tappable.
				dateBlockCellElem.gameObject.GetComponent<Button>().interactable = false;

				SCTextConfigManager.Instance().ApplyTextToTextComponent(mDateBlockDateText, "dly_cal_date_txt");
				mDateBlockDateText.SetText(dayNum.ToString());

				mDateBlockCompleted.SetActive(false);
				mDateBlockFailed.SetActive(false);
				mDateBlockPatch.SetActive(false);
				mDateBlockHighlight.SetActive(false);
				mDateBlockOutline.SetActive(false);
				mDateBlockSparkleAnim.SetActive(false);
				mDateBlockFlipAnim.SetActive(false);

				if(shouldShowRedemptionKeyReward){
					mDateBlockSplKey.SetActive(true);
				}else{
					mDateBlockSplKey.SetActive(false);
				}

				// GetCalendarEventStartDate returns the id of a friend whose progress equals this
				// day, or an empty string; a non-empty id puts that friend's picture on the cell.
				string friendId = GetCalendarEventStartDate(dayNum);
				if(friendId.Length>0)
				{
					mDateBlockFriendView.SetActive(true);
					mDateBlockFriendViewPanel.SetActive(true);
					Image mFriendImage = mDateBlockFriendView.GetComponent<Image>();
					PlayerInfoLoader.LoadPlayerInfo(mFriendImage,null,string.Empty,friendId,string.Empty,string.Empty);
				}
				else
				{
					mDateBlockFriendView.SetActive(false);
					mDateBlockFriendViewPanel.SetActive(false);
				}
				//SET TOUCH BLOCK LOGIC
				mDateBlockLockedAnim.RemoveAllChilds();
				// The lock animation is loaded paused at speed 0 and hidden, and the states below
				// decide whether it shows or plays; its end calls UnlockAnimationDidEnd, which
				// rebuilds the grid.
				AnimationElement animElem = AnimationManager.Instance().LoadAnimationForElement(mDateBlockLockedAnim,"ui/daily_calendar_date_lock_anim","","assets/images/ui_graphics/calendar_scene",false,1,new AnimationDidEndSelector(UnlockAnimationDidEnd));
				Animator anim = animElem.animator;
				if (anim != null) {
					anim.enabled = true;
					anim.speed = 0;
				}
				mDateBlockLockedAnim.SetActive(false);

				switch(SCDailyCalendarEventManager.Instance.GetDailyCalendarGoalStatusForDay(dayNum))
				{
					case (int)SCDailyCalendarGoal.eSCDailyCalendarGoalActive:
					{
						dateBlockCellElem.gameObject.GetComponent<Button>().interactable = true;
						mDateBlockOutline.SetActive(true);
						// The first time a day is active the lock animation plays once and the day
						// is marked shown; the rebuild from its end callback then takes the else
						// branch and shows the looping flip animation.
						if(!SCDailyCalendarEventManager.Instance.HasShownDailyCalendarGoalDayUnlockForDay(dayNum))
						{
							mDateBlockLockedAnim.SetActive(true);
							if (anim != null) 
							{
								anim.enabled = true;
								anim.speed = 1;
							}
							SCDailyCalendarEventManager.Instance.SetDailyCalendarGoalDayUnlockAnimShownForDay(dayNum);
						} 
						else
						{
							mDateBlockFlipAnim.RemoveAllChilds();
							mDateBlockFlipAnim.SetActive(true);
							AnimationElement animEl = AnimationManager.Instance().LoadAnimationForElement(mDateBlockFlipAnim,"ui/daily_calendar_date_block_flipping_anim","","assets/images/ui_graphics/calendar_scene",true);
							Animator animat = animEl.animator;
							// AlwaysAnimate keeps the flip running even when its renderer is
							// culled, and Normal update follows the game time scale.
							animat.cullingMode = AnimatorCullingMode.AlwaysAnimate;
							animat.updateMode = AnimatorUpdateMode.Normal;                             
						}

						mDateBlockOutline.GetComponent<Image>().color = UIUtilities.ConvertToUnityColor(SCDefaults.SC_DAILY_CALENDAR_NORMAL_ACTIVE);
						mDateBlockControl.GetComponent<Image>().color = UIUtilities.ConvertToUnityColor(SCDefaults.SC_DAILY_CALENDAR_NORMAL_ACTIVE);
						mDateBlockDateText.color = UIUtilities.ConvertToUnityFontColor(SCDefaults.SC_DAILY_CALENDAR_NORMAL_ACTIVE_TXT);

					} break;
					case (int)SCDailyCalendarGoal.eSCDailyCalendarGoalLocked:
					case (int)SCDailyCalendarGoal.eSCDailyCalendarGoalNone:
					{
						// On reward days the special key is greyed while the day is locked or has
						// no status.
						if(shouldShowRedemptionKeyReward)
						{
							Material material =  (Material)Resources.Load ("Materials/StencilGrey", typeof(Material));
							if (material != null) {
								mDateBlockSplKey.GetComponent<Image>().material = material;
							}
						}

						// Locked days stay tappable so that a tap can show the locked message.
						dateBlockCellElem.gameObject.GetComponent<Button>().interactable = true;
						// Shown, but held at speed 0 so the lock does not play.
						mDateBlockLockedAnim.SetActive(true);

						mDateBlockOutline.GetComponent<Image>().color = UIUtilities.ConvertToUnityColor(SCDefaults.SC_DAILY_CALENDAR_NORMAL_LOCKED);
						mDateBlockControl.GetComponent<Image>().color = UIUtilities.ConvertToUnityColor(SCDefaults.SC_DAILY_CALENDAR_NORMAL_LOCKED);
						mDateBlockDateText.color = UIUtilities.ConvertToUnityFontColor(SCDefaults.SC_DAILY_CALENDAR_NORMAL_LOCKED_TXT);

					} break;
					case (int)SCDailyCalendarGoal.eSCDailyCalendarGoalCompleted:
					{
						// Completed days stay non-tappable and only show the completed mark.
						mDateBlockCompleted.SetActive(true);
						mDateBlockOutline.GetComponent<Image>().color = UIUtilities.ConvertToUnityColor(SCDefaults.SC_DAILY_CALENDAR_NORMAL_DISABLE);
						mDateBlockControl.GetComponent<Image>().color = UIUtilities.ConvertToUnityColor(SCDefaults.SC_DAILY_CALENDAR_NORMAL_DISABLE);
						mDateBlockDateText.color = UIUtilities.ConvertToUnityFontColor(SCDefaults.SC_DAILY_CALENDAR_NORMAL_DISABLE_TXT);

					} break;
					case (int)SCDailyCalendarGoal.eSCDailyCalendarGoalFailed:
					case (int)SCDailyCalendarGoal.eSCDailyCalendarGoalNotAttempted:
					{
						// On reward days the failed mark is left off.
						if(!shouldShowRedemptionKeyReward)
						{
							mDateBlockFailed.SetActive(true);
						}
						mDateBlockOutline.GetComponent<Image>().color = UIUtilities.ConvertToUnityColor(SCDefaults.SC_DAILY_CALENDAR_NORMAL_DISABLE);
						mDateBlockControl.GetComponent<Image>().color = UIUtilities.ConvertToUnityColor(SCDefaults.SC_DAILY_CALENDAR_NORMAL_DISABLE);
						mDateBlockDateText.color = UIUtilities.ConvertToUnityFontColor(SCDefaults.SC_DAILY_CALENDAR_NORMAL_DISABLE_TXT);
						
					} break;
				}
			}
		}
		
		/// <summary>
		/// Gets the profile URL path for identifier.
		/// </summary>
		/// <returns>The profile URL path for identifier.</returns>
		/// <param name="inId">In identifier.</param>
		private string GetProfileURLPathForId(string inId)
		{
			return SCFriendInfoManager.Instance.GetProfileURLPathForId(inId);
		}

		/// <summary>
		/// Gets the calendar event start date.
		/// </summary>
		/// <returns>The calendar event start date.</returns>
		/// <param name="day">Day.</param>
		private string GetCalendarEventStartDate(int day)
		{
			string userId = string.Empty;
			// The loop stops at the first match, so when several friends are on the same day only
			// one, in dictionary enumeration order, is shown.
			foreach (KeyValuePair<string,int> item in  mFbFriendsProgress) 
			{
				if (item.Value == day) {
					userId = item.Key;
					break;
				}
			}
			return userId;
		}	

		/// <summary>
		/// Shows the flying text for locked item.
		/// </summary>
		/// <param name="inCellElem">In cell element.</param>
		/// <param name="day">Day.</param>
		public void ShowFlyingTextForLockedItem(ChefsChallengeDateBlockCell inCellElem,int day)
		{
			// A null cell, or a message already running, makes this a no-op.
			if(inCellElem!=null)
			{
				if(mCanShowFlyingText)
				{
				mLockKeyFadeText.gameObject.SetActive(true);
				// The world position is copied from the cell, then the label rises by the cell's
				// height over 1.5 s before fading.
				mLockKeyFadeText.gameObject.transform.position=inCellElem.gameObject.transform.position;
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mLockKeyFadeText, "dl_cal_locked_text");
				string strFormat = CLocalizationManager.Instance().GetLocalizedStringForKey("DL_CAL_LOCKED_TEXT", "");
				// The day number is inserted into the localized format string.
				string str = CUtilities.CStringWithFormat(strFormat,day);
					mLockKeyFadeText.SetText(str);
				RectTransform rectSize=inCellElem.gameObject.GetComponent<RectTransform>();

				LeanTween.moveLocalY(mLockKeyFadeText.gameObject,mLockKeyFadeText.gameObject.transform.localPosition.y+rectSize.sizeDelta.y,1.5f).setEase(LeanTweenType.easeOutSine).setOnComplete(()=>{
						FlyingTextMoved();
					});

				// Cleared only after a message was shown; it is set back about 2.5 s later, after
				// the 1.5 s rise, the 0.5 s fade in FlyingTextMoved and the 0.5 s delay in
				// ShowFlyingTextForLockedItemEnded.
				mCanShowFlyingText=false;
				}
			}
		}

		private void FlyingTextMoved()
		{

			// Fades to alpha 0 over 0.5 s; RemoveFlyingTextForLockedItem later restores alpha 1 so
			// the next message is visible.
			LeanTween.alpha(mLockKeyFadeText.gameObject.GetComponent<RectTransform>(),0,0.5f).setOnComplete(()=>{
					ShowFlyingTextForLockedItemEnded(null);
				});

		}

		/// <summary>
		/// Unlocks the animation did end.
		/// </summary>
		/// <param name="inObj">In object.</param>
		public void UnlockAnimationDidEnd(System.Object inObj)
		{
			// End callback of a day's lock animation; the rebuild sees the unlock marked shown and
			// draws the flip animation instead.
			ReloadDateBlockListView();
		}

		/// <summary>
		/// Shows the flying text for locked item ended.
		/// </summary>
		/// <param name="inAnimation">In animation.</param>
		public void ShowFlyingTextForLockedItemEnded(CAnimation inAnimation)
		{
			LeanTween.delayedCall(gameObject,0.5f,()=>{
			             		RemoveFlyingTextForLockedItem();
						});
			

		}

		/// <summary>
		/// Removes the flying text for locked item.
		/// </summary>
		public void RemoveFlyingTextForLockedItem()
		{
			// Last step of the message chain: the label is hidden at full alpha and a new message
			// may start.
			mCanShowFlyingText=true;
			mLockKeyFadeText.gameObject.SetAlpha(1);
			mLockKeyFadeText.gameObject.SetActive(false);
		}

		/// <summary>
		/// Shows the text for locked animation.
		/// </summary>
		/// <param name="index">Key index.</param>
		public void ShowLockedKeyUnlocksAtLevel(int index)
		{
			// index is a reward index; the text gets the reward day at that index in the config
			// list, and the label starts at that reward's key button and rises by the button's
			// height.
			if(mCanShowFlyingText)
			{
			//get rewarded day
				List<int> rewardDayList = SCDailyCalendarEventConfigManager.Instance.GetRewardDayList(mEventId);
				mLockKeyFadeText.gameObject.SetAlpha(1);
				mLockKeyFadeText.gameObject.SetActive(true);
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mLockKeyFadeText, "dl_cal_key_lock_txt");
				string strFormat = CLocalizationManager.Instance().GetLocalizedStringForKey("DL_CAL_KEY_LOCK_TXT", "");
				// For example, a reward day list of {3, 7} with index 1 puts day 7 into the text.
				string str = CUtilities.CStringWithFormat(strFormat,rewardDayList[index]);
				mLockKeyFadeText.SetText(str);


				//get button
				ChefsChallengeKeyButton keyButtonView = mKeyButtonButtons [GetKeyViewTag(index)];


				mLockKeyFadeText.gameObject.transform.position=keyButtonView.gameObject.transform.position;
				RectTransform keyButtonRectSize=keyButtonView.gameObject.GetComponent<RectTransform>();
				LeanTween.moveLocalY(mLockKeyFadeText.gameObject,mLockKeyFadeText.gameObject.transform.localPosition.y+keyButtonRectSize.sizeDelta.y,1.5f).setEase(LeanTweenType.easeOutSine).setOnComplete(()=>{
					FlyingTextMoved();
				});

				mCanShowFlyingText = false;
			}
		}

		/// <summary>
		/// Shows the locked key unlocks at level ended.
		/// </summary>
		public void ShowLockedKeyUnlocksAtLevelEnded()
		{
			// A slower 0.9 s fade whose end only hides the label, leaving the alpha and
			// mCanShowFlyingText as they were.
			LeanTween.alpha(mLockKeyFadeText.gameObject.GetComponent<RectTransform>(),0,0.9f).setOnComplete( ()=>{
				LockedKeyFadeAnimationEnded(null);
			});

		}

		/// <summary>
		/// Fades the animation ended.
		/// </summary>
		/// <param name="inAnimation">In animation.</param>
		public void LockedKeyFadeAnimationEnded(CAnimation inAnimation) 
		{
			mLockKeyFadeText.gameObject.SetActive(false);
		}


		/// <summary>
		/// Spends the currency.
		/// </summary>
		/// <param name="inIndex">In index.</param>
		public void SpendCurrency(int inIndex)
		{
			int chefHatType = SCDailyCalendarEventConfigManager.Instance.GetCalendarEventChefHatType(mEventId);
			int chefHatToSpend = SCDailyCalendarEventManager.Instance.GetDailyCalendarDecorOrMystryRewardChefHatToSpend(inIndex);
			int chefHatAvailable = SCUserDetailsManager.Instance.GetChefHats(chefHatType);
			// Cost is compared with the hats of the event's hat type, and an equal count is
			// enough: a cost of 5 with 5 hats opens the confirmation.
			if (chefHatToSpend <= chefHatAvailable) {

				// Stored for PurchasedKeyWithChefHat, which spends hats for this reward later.
				mChefHatKeyPurchaseIndex = inIndex;

				string strFormat = CLocalizationManager.Instance().GetLocalizedStringForKey("DLY_CAL_HAT_DESC","");
				string str = CUtilities.CStringWithFormat(strFormat,chefHatToSpend);

				string strHead = CLocalizationManager.Instance().GetLocalizedStringForKey("DLY_CAL_HAT_HEAD","");
				string strOk = CLocalizationManager.Instance().GetLocalizedStringForKey("OK","");
				string strCancel = CLocalizationManager.Instance().GetLocalizedStringForKey("CANCEL","");

				SCUtilities.ShowAlertDialogForStringOKCancel(strHead, str, 168, strOk, strCancel);
			}else{

			// With too few hats the chef hat store opens and this dialog closes through the
			// override, so the holders slide back first.
			SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyChefHats);
				base.CloseDialog();
			}
		}

		/// <summary>
		/// play the move key to lock animation
		/// </summary>
		/// <param name="inIndex">In index.</param>
		public void MoveKeyToLockAnimation(int inIndex)
		{
			// Lock tag for the reward; -1, when the slot count is neither 2 nor 4, skips the whole
			// animation.
			int lock1 = GetLockForIndex(inIndex);
			//get key and lock 

			ChefsChallengeKeyButton keyButtonView = mKeyButtonButtons [GetKeyViewTag(inIndex)];
			GameObject key = keyButtonView.mMysteryUnlockKey; 
			if (lock1 != -1 && key != null) 
			{
				key.RemoveAllAnimations();
				key.SetActive(true);
				GameObject mKeyLock = mMysteryLockOpens [lock1];
				// World positions are captured before the tweens start, and the flight follows a
				// Bezier path from key to lock.
				Vector3 keyPos = key.transform.position;
				Vector3 lockPos = mKeyLock.transform.position;

				// Chain: scale to 1.33 in 0.22 s, then to about 0.75 and then 0.5 in 0.23 s each,
				// then a 2 s flight; after it the key returns to unit scale at its origin, is
				// hidden, and the lock animation starts.
				LeanTween.scale(key,new Vector3(1.33f,1.33f,1),0.22f).setEase(LeanTweenType.easeInCubic).setOnComplete(()=>{
					LeanTween.scale(key,new Vector3(0.7518797f,0.7518797f,1),0.23f).setEase(LeanTweenType.easeInOutQuad).setOnComplete(()=>{
						LeanTween.scale(key,new Vector3(0.5f,0.5f,1),0.23f).setEase(LeanTweenType.easeInOutQuad).setOnComplete(()=>{
							LeanTween.move(key,UIUtilities.GetBezierPath(keyPos,lockPos),2.0f).setEase(LeanTweenType.easeInQuad).setOnComplete(()=>{
								key.transform.localScale = Vector3.one;
								key.transform.localPosition = new Vector3(0, 0, 0);
								key.SetActive(false);
								//play unlock animation
								PlayUnlockAnimation(mKeyLock,key);

							});
						});
					});
				});
			     
			}
		}

		public void PlayUnlockAnimation(GameObject inkeyLock,GameObject inKey)
		{
			//Animate the key lock
			inkeyLock.RemoveAllChilds ();
			// Replaces the lock's animation with a fresh lock-open animation set to State 1; its
			// end calls DailyCalendarLockOpenAnimEnded.
			AnimationElement animElement=AnimationManager.Instance ().LoadAnimationForElement (inkeyLock, "ui/daily_calendar_lock_open_anim", "", "assets/images/ui_graphics/calendar_scene",false,1,new AnimationDidEndSelector(DailyCalendarLockOpenAnimEnded));
			Animator anim = animElement.animator;

			if (anim != null) {
				anim.SetInteger("State",1);
			}
		}

		public void DailyCalendarLockOpenAnimEnded(System.Object inObj)
		{
			// When every reward is unlocked the completed dialog opens and this one closes;
			// otherwise the key buttons are redrawn from their current states.
			if(SCDailyCalendarEventManager.Instance.CheckAllDecorOrMystryRewardUnlocked())
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowDailyCalendarEventCompletedDialog();
				base.CloseDialog();
			}else{
				
				UpdateKeyButtons();
			}
		}


		/// <summary>
		/// Unlocks the animation ended.
		/// </summary>
		/// <param name="inAnimation">In animation.</param>
		public void UnlockAnimationEnded(CAnimation inAnimation) 
		{
			// Same decision as DailyCalendarLockOpenAnimEnded, for the CAnimation callback
			// signature.
			if(SCDailyCalendarEventManager.Instance.CheckAllDecorOrMystryRewardUnlocked())
			{
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowDailyCalendarEventCompletedDialog();
					base.CloseDialog();
			}else{

				UpdateKeyButtons();
			}
		}

		public void DisableKeyHighlight()
		{
				// Acts on the button of reward index 0 and removes the children of its key image.
				ChefsChallengeKeyButton mKeyButton = mKeyButtonButtons[GetKeyViewTag(0)];

				if (mKeyButton != null)
				{
					GameObject mKey = mKeyButton.mMysteryUnlockKey;
					if (mKey != null)
					{
						mKey.RemoveAllChilds ();

					}
				}
		}

		public void PurchasedKeyWithChefHat()
		{
			// Must follow SpendCurrency, which stored the reward index. Order: spend hats, send
			// events, count the block, mark the reward complete, rebuild the grid, start the key
			// flight, clear the index, save.
			int chefHatType = SCDailyCalendarEventConfigManager.Instance.GetCalendarEventChefHatType(mEventId);
			int chefHatToSpend = SCDailyCalendarEventManager.Instance.GetDailyCalendarDecorOrMystryRewardChefHatToSpend(mChefHatKeyPurchaseIndex);
			SCUserDetailsManager.Instance.SpendChefHats(chefHatType,chefHatToSpend);
			SCEventManager.Instance.SendChefHatSinkEvent(4, chefHatToSpend, chefHatType,0, "");
			SCEventManager.Instance.SendDailyCalendarDecorOrKeyCollectedEvent(SCDailyCalendarEventManager.Instance.GetDailyCalendarDayNumber());
			SCDailyCalendarEventManager.Instance.AddToDailyCalendarBlockCollectedCount(1);
			// Marked complete before the key flight, so when the lock animation ends the
			// all-unlocked check counts it and UpdateKeyButtons draws it as done.
			SCDailyCalendarEventManager.Instance.UpdateDailyCalendarDecorOrMystryRewardState(mChefHatKeyPurchaseIndex,(int)SCDailyCalendarDecorOrMystry.eSCDailyCalendarDecorOrMystryRewardStateComplete);
			//update scene 
			RefreshDailyCalendarScene();
		 
			MoveKeyToLockAnimation(mChefHatKeyPurchaseIndex);
			// Reset only after MoveKeyToLockAnimation has read it.
			mChefHatKeyPurchaseIndex = -1;

			SCUserStateManager.Instance.SaveUserStateForPlayer(false, false);
		}


		/// <summary>
		/// Reloads the date block list view.
		/// </summary>
		private void ReloadDateBlockListView()
		{
			// Every grid rebuild in this class comes through here, from setup, board reset,
			// refresh and the day unlock callback.
			FillRowWithItems();
		}

		#region UI_NAVIGATION_METHODS

		/// <summary>
		/// Ons the click close button.
		/// </summary>
		public void OnClickCloseButton()
		{
			// Goes through the override, so the holders slide back before closing.
			CloseDialog ();
		}

		/// <summary>
		/// Ons the click mystery box.
		/// </summary>
		public void OnClickMysteryBox()
		{

		}

		/// <summary>
		/// Closes the dialog.
		/// </summary>
		public override void CloseDialog () 
		{
			// Slides the holders back to x = 0 before the base close.
			AnimateToShowScene (false,(int)SCDailyCalendarSceneType.eSCSceneTypeCalendarScene);
			base.CloseDialog();
		}

		/// <summary>
		/// Ons the click sticker board.
		/// </summary>
		private void OnClickStickerBoard()
		{
			// Slides the holders off and opens the goal scene when the box slide completes.
			AnimateToShowScene (true,(int)SCDailyCalendarSceneType.eSCSceneTypeGoalScene);
		}

		/// <summary>
		/// Ons the click key button.
		/// </summary>
		/// <param name="inIndex">In index.</param>
		public void OnClickKeyButton(int inIndex)
		{
			// inIndex is a button view tag; it is converted to a reward index, and -1 means this
			// button has no reward.
			int index = GetIndexOfKeyView(inIndex);
			if (index >= 0) {
			
				int state = SCDailyCalendarEventManager.Instance.GetDailyCalendarDecorOrMystryRewardState (index);

				// Active keys start a purchase, locked keys show their unlock day, and complete
				// keys do nothing.
				if (state == (int)SCDailyCalendarDecorOrMystry.eSCDailyCalendarDecorOrMystryRewardStateActive) {

					SpendCurrency(index);
					
				}else if(state == (int)SCDailyCalendarDecorOrMystry.eSCDailyCalendarDecorOrMystryRewardStateLocked)
				{
					ShowLockedKeyUnlocksAtLevel(index);
				}
			}
		}

		#endregion

		public void SelectedObject(System.Object sendingObj,System.Object selectedObj)
		{
			// Cells registered in FillRowWithItems pass themselves as sender; a sender of any
			// other type would make the cast throw InvalidCastException.
			HandleDayElementTapped((ChefsChallengeDateBlockCell)sendingObj);
		}
	}
}

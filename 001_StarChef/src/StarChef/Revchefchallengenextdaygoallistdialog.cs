/*
 * Lists the goal items for the next day of the chef challenge and counts down the time left in the
 * current day's goal. SetupScene reads the goal duration and the current day's start time, fills
 * in the localized texts, and then calls LoadNextDayGoals to fill the item slots. Update works out
 * the remaining time each frame and closes the dialog once it runs out. Each filled slot gets
 * pointer-down and pointer-up triggers that show and hide an info panel for its item.
 */
using UnityEngine;
using System.Collections.Generic;
using Neuron;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace StarChef
{
	public class RevChefChallengeNextDayGoalListDialog : DialogScene 
	{
		public const int ASSET_BUNDLE_ID = 15171;
		public Text mHeaderText;
		public Text mEventNameText;
		public Text mDescText;
		public Text mTimeDescText;
		public Text mRemainingTimeText;

		public Text mOkButtonText;

		public Button mOkButton;
		public List<GameObject> mGoalListItems;
		public RevChefChallengeNextDayGoalListDlgTags[] mGoalListItemsTag;

		/// <summary>
		/// Goal length in seconds, because Update subtracts a difference in seconds from it.
		/// </summary>
		int mGoalDuartion;
		double mGoalStartTime;

		public void Start()
		{
			if (mOkButton != null)
			{
				mOkButton.onClick.RemoveAllListeners ();
				mOkButton.onClick.AddListener (OnOkButtonTapped);
			}
		}

		public override void SetupScene ()
		{
			base.SetupScene ();

			mGoalDuartion = SCRevChefChallengeEventManager.Instance().GetChefChallengeGoalDuration();
			mGoalStartTime = SCRevChefChallengeEventManager.Instance().GetChefChallengeGoalStartTimeForDay(SCRevChefChallengeEventManager.Instance().GetChefChallengeCurrentDayNumber());

			// The upcoming day's number, used in the time text; for example, current day 2 gives
			// 3.
			int dayNum = SCRevChefChallengeEventManager.Instance().GetChefChallengeCurrentDayNumber () + 1;
			GameObject_Ext.SetText (mHeaderText, CLocalizationManager.Instance().GetLocalizedStringForKey("NXT_GOAL_SCN_HDR", string.Empty));

			string eventKeyName = SCRevChefChallengeConfigManager.Instance().GetEventKey(SCRevChefChallengeEventManager.Instance().GetChefChallengeEventId());
			// The event's config key is joined with "_NXT_GOAL_HDR" to pick the event-specific
			// name string.
			GameObject_Ext.SetText (mEventNameText, CLocalizationManager.Instance().GetLocalizedStringForKey(eventKeyName+"_NXT_GOAL_HDR", string.Empty));

			GameObject_Ext.SetText (mDescText, CLocalizationManager.Instance().GetLocalizedStringForKey("NXT_GOAL_SCN_DESC", string.Empty));

			GameObject_Ext.SetText (mTimeDescText, Neuron.CUtilities.CStringWithFormat(CLocalizationManager.Instance().GetLocalizedStringForKey("NXT_GOAL_SCN_REM_TME", string.Empty), dayNum));

			GameObject_Ext.SetText (mOkButtonText, CLocalizationManager.Instance().GetLocalizedStringForKey("OK", string.Empty));

			LoadNextDayGoals();
		}

		public void Update()
		{
			// For example, a duration of 86400 with 86000 seconds elapsed leaves 400 to display;
			// at 0 or below the dialog closes.
			double mDuration = (double)mGoalDuartion - SCUtilities.GetTimeDifferenceInSeconds (SCGameTimeManager.Instance ().GetCurrentTime (), mGoalStartTime);

			if (mDuration > 0)
			{
				GameObject_Ext.SetText (mRemainingTimeText, SCUtilities.GetShortStringForTime (mDuration));
			} 
			else
			{
				CloseDialog ();
			}
		}
			
		public void LoadNextDayGoals()
		{
			List<int> mGoalItemList = new List<int>();

			mGoalItemList.AddRange (GetGoalItemsAfterShuffling());

			// Slot i shows item i, so mGoalListItems and mGoalListItemsTag need an entry for each
			// item shown. The break after index 5 caps the list at six slots; for example, eight
			// items fill only slots 0 to 5.
			for (int i = 0; i < mGoalItemList.Count; i++) 
			{
				mGoalListItems [i].gameObject.SetActive (true);
				SCGameEntity mGameEntity = SCGameEntityManager.Instance.GetGameEntity ((uint)mGoalItemList[i]);

				// Recipes are drawn by the object manager. Farm items use an ingredient image path
				// built from the entity's image name. Any other type is still activated and gets
				// its handlers, but no image is filled.
				if (mGameEntity.GetEntityType () == SCGameEntityTypes.eSCGameEntityTypeRecipe) 
				{
					SCGameObjectManager.Instance.FillItemForElement (mGoalListItemsTag [i].mGoalItemImage, SCGameEntityTypes.eSCGameEntityTypeRecipe, (int)mGameEntity.GetEntityID (), true);
				} 
				else if (mGameEntity.GetEntityType () == SCGameEntityTypes.eSCGameEntityTypeFarmItems) 
				{
					string mImagePath = SCGameEntityManager.Instance.GetImagePath (SCGameEntityTypes.eSCGameEntityTypeIngredients, 0);
					string mIngredientImagePath = mImagePath + "/" + mGameEntity.GetIngredientImageName ();

					UIUtilities.FillImage (mGoalListItemsTag [i].mGoalItemImage, mIngredientImagePath, null, "gen_texture/", true);
				}

				// The image must be a raycast target, or its EventTrigger would never receive
				// pointer events.
				mGoalListItemsTag [i].mGoalItemImage.raycastTarget = true;

				SetEventHandlers (i, mGoalItemList);

				if (i == 5)
					break;
			}
		}

		public void SetEventHandlers(int indexPosition, List<int> itemList)
		{
			EventTrigger trigger = mGoalListItemsTag [indexPosition].mGoalItemImage.gameObject.AddComponent<EventTrigger> ();

			EventTrigger.Entry mBegin = new EventTrigger.Entry ();
			mBegin.eventID = EventTriggerType.PointerDown;

			// The lambdas capture this slot's index and the item list, so each slot opens the info
			// panel for its own item.
			mBegin.callback.AddListener ((data) => { ShowInfoToolTip (mGoalListItemsTag [indexPosition].mGoalItemImage.gameObject, indexPosition, itemList);});

			trigger.triggers.Add (mBegin);

			EventTrigger.Entry mEnd = new EventTrigger.Entry ();
			mEnd.eventID = EventTriggerType.PointerUp;

			mEnd.callback.AddListener ((data) => { HideInfoToolTip (indexPosition);});

			trigger.triggers.Add (mEnd);
		}

		public void ShowInfoToolTip(GameObject mItemImage, int indexPosition, List<int> itemList)
		{
			// The panel is filled with the item id from the list and a path prefix string before
			// it is shown.
			mGoalListItemsTag [indexPosition].mInfoPanel.SetupItemInfoDetail (itemList[indexPosition], "RevChefChallengeComingSoon/");
			mGoalListItemsTag [indexPosition].mInfoPanel.gameObject.SetActive (true);
		}

		public void HideInfoToolTip(int indexPosition)
		{
			mGoalListItemsTag [indexPosition].mInfoPanel.HideItemPanel ();
		}

		/// <summary>
		/// Returns a new list holding the manager's next goal item ids, in the order the manager
		/// gives them.
		/// </summary>
		public List<int> GetGoalItemsAfterShuffling()
		{
			List<int> mNextGoalItemList = new List<int> ();

			mNextGoalItemList.AddRange (SCRevChefChallengeEventManager.Instance ().GetNextGoalItemList ());

			return mNextGoalItemList;
		}

		public void OnOkButtonTapped()
		{
			CloseDialog ();
		}
	}
}

/*
 * Builds and shows the reward, collection and booster dialogs and drives the fly-to-menu
 * animations that follow a pickup. Dialog helpers first ask SceneHandler for an open dialog under
 * a scene tag and load one through SCDialogManager only when none exists, so setup that happens
 * only on load is skipped on repeat calls. Each collect animation creates a temporary Image on the
 * UI canvas and tweens it with LeanTween along a Bezier path to a top-menu or panel target. The
 * matching completion callback refreshes the displayed value and destroys the object.
 * mCollectibleCashMap carries each collectible's amount from the start of its animation to its
 * completion callback, and the login-bonus texts keep their own fields and shown-flags across
 * calls.
 */
using StarChef;
using UnityEngine;
using System.Collections.Generic;
using System;
using Neuron;
using UnityEngine.UI;

namespace StarChef
{
public partial class UserInterfaceScene : MonoBehaviour
{
	/// <summary>
	/// Returns the open entity collection dialog for inTag, or loads and shows a new one. Either
	/// way it receives the new entity list and is shown again from the centre of the screen.
	/// </summary>
	public EntityCollectionDialog ShowEntityCollectionDialog(List<KeyValuePair<int, int>> inEntityInfos, CRenderElement inParentElement, int inTag = SceneHandler.SceneType.EntityCollectionDialog, int inZOrder = SCDefaults.SC_DIALOG_DEFAULT_ZORDER)
	{
		// When a dialog is already open under this tag, it is reused and keeps its original
		// z-order; inZOrder matters only when a new dialog is loaded.
		EntityCollectionDialog lCollectionDialog = SceneHandler.Instance().GetDialogScene<EntityCollectionDialog>(inTag);
		if(lCollectionDialog == null)
		{
			lCollectionDialog = SCDialogManager.Instance.LoadDialogFor<EntityCollectionDialog>(inTag, inZOrder);
			SCDialogManager.Instance.SetupAndShowDialog(lCollectionDialog, inZOrder, DialogScene.SC_DIALOG_DEFAULT_PT, 1);
		}
		// Runs for both the reused and the new dialog, so a second call replaces the shown
		// entities instead of opening another dialog.
		lCollectionDialog.SetEntityInfos(inEntityInfos);
		lCollectionDialog.ShowSceneFromPoint(false, new Vector2(0.5f, 0.5f));
		
		return lCollectionDialog;
	}
	
	/// <summary>
	/// Callback for when an entity collection dialog finishes. The explicit cast throws if inObject
	/// is some other type, while null skips all work. It advances the tutorial only for the dialog
	/// opened under the StandardAndPremiumChefHatCollection tag.
	/// </summary>
	public void					StandardAndPremiumChefHatCollectionDidFinish(object inObject)
	{
		EntityCollectionDialog lScene = (EntityCollectionDialog)inObject;
		if(lScene != null)
		{
			// Reads the tag from the DialogInfo component rather than from the scene object,
			// because the same dialog class is loaded under more than one tag.
			if(lScene.gameObject.GetComponent<DialogInfo>().GetTag() == SceneHandler.SceneType.StandardAndPremiumChefHatCollection)
			{
				SCTutorialManager.Instance().ShowTutorialStep(213);
			}
		}
	}
	
	/// <summary>
	/// Flies the given goal image from the canvas centre to the star indicator in the top menu over
	/// a fixed 2 seconds.
	/// </summary>
	public void					ShowGoalAchievementAnimation(string inImagePath)
	{
		GameObject lAchievement = new GameObject();
		
		// The object is parented to the canvas before its local position and scale are reset, so
		// it starts at the canvas origin at unit scale.
		SCUtilities.GetCurrentUICanvasObject().AddChild(lAchievement);
		RectTransform lAchievementTransform = lAchievement.AddComponent<RectTransform>();
		lAchievement.transform.localPosition 	= Vector3.zero;
		lAchievement.transform.localScale 		= Vector3.one;
		// A 100 by 100 box in design units, scaled to the current screen by the UI scale helpers.
		lAchievementTransform.sizeDelta			= new Vector2(SCUtilities.GetUIScaledX(100), SCUtilities.GetUIScaledY(100));
		
		Image lImage = lAchievement.AddComponent<Image>();
		UIUtilities.FillImage(lImage, inImagePath, null, "gen_texture/", true);
		
		Vector3 lEndPosition = SceneHandler.Instance().mTopMenu.mStarIndicator.transform.position;
		
		// The completion lambda captures this GameObject so the callback can destroy the same
		// instance it animated.
		LeanTween.move(lAchievement, UIUtilities.GetBezierPath(lAchievement.transform.position, lEndPosition), 2.0f).setEase(LeanTweenType.easeInOutCubic).setOnComplete(
			()=> {GoalAchievementMoveAnimationDidComplete(lAchievement);});
	}

	/// <summary>
	/// Runs once the goal image lands. It refreshes the top-menu decor values, plays the star
	/// animation and clears the pending goal-achievement flag before destroying the flying image.
	/// </summary>
	public void					GoalAchievementMoveAnimationDidComplete(object inElement)
	{
		UpdateTopMenuDecorValues();
		ShowTopMenuStarAnimation();
		// Clearing the flag here means the flag stays set until the animation actually finishes,
		// not when it starts.
		SCUserDetailsManager.Instance.SetIsThereAnyGoalAchievementToShow(false);
		
		GameObject lBackImage = ((GameObject)inElement);
		UnityEngine.Object.Destroy(lBackImage);
	}
	
	/// <summary>
	/// Shows the daily login reward in the collectible dialog registered under the
	/// DailyLoginRewardCollectedScene tag. A new dialog is initialised with both flags false and,
	/// when shouldSetMaterial is true, gets its font colour set. The reward itself is shown with
	/// auto-hide on every call.
	/// </summary>
	public void					ShowDailyLoginRewardCollectDialog(uint inType, int inColledCount, bool shouldSetMaterial = false)
	{
		// ShowVideoAdRewardCollectDialog looks up this same tag, so whichever of the two methods
		// loads the dialog first fixes its initialisation until it is closed.
		CollectibleCollectedScene lScene    = (CollectibleCollectedScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.DailyLoginRewardCollectedScene);
		
		if(lScene == null)
		{
			lScene = SCDialogManager.Instance.LoadDialogFor<CollectibleCollectedScene>(SceneHandler.SceneType.DailyLoginRewardCollectedScene, SCDefaults.SC_DIALOG_COLLECTIBLE_COLLECTED_ZORDER);
			lScene.InitializeCollectibleCollectedScene(false, false);
			// Applies only when the dialog is newly loaded; a reused dialog keeps whatever font
			// colour it already has.
			if(shouldSetMaterial)
			{
				lScene.SetFontColorAtIndex();
			}
			SCDialogManager.Instance.SetupAndShowDialog(lScene, SCDefaults.SC_DIALOG_COLLECTIBLE_COLLECTED_ZORDER, DialogScene.SC_DIALOG_DEFAULT_PT, 0);
		}
		
		lScene.ShowCollectibleCollectedDialog(inType, inColledCount, true, SCDefaults.SC_COLLECT_BONUS_AUTOHIDE_DURATION); 
	}
	
	/// <summary>
	/// Shows a video-ad reward in the same dialog instance as the daily login reward. Unlike that
	/// method, it passes isVip and isAd into initialisation and shows the reward without auto-hide.
	/// </summary>
	public void ShowVideoAdRewardCollectDialog(uint inType, int inColledCount, bool isVip, bool isAd)
	{
		CollectibleCollectedScene lScene 	= (CollectibleCollectedScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.DailyLoginRewardCollectedScene);
		
		if(lScene == null)
		{			
			lScene = SCDialogManager.Instance.LoadDialogFor<CollectibleCollectedScene>(SceneHandler.SceneType.DailyLoginRewardCollectedScene, SCDefaults.SC_DIALOG_COLLECTIBLE_COLLECTED_ZORDER);
			// isVip and isAd take effect only when the dialog is created here; if it is already
			// open, they are ignored.
			lScene.InitializeCollectibleCollectedScene(isVip, isAd);
			SCDialogManager.Instance.SetupAndShowDialog(lScene, SCDefaults.SC_DIALOG_COLLECTIBLE_COLLECTED_ZORDER, DialogScene.SC_DIALOG_DEFAULT_PT, 1);
		}
		
		lScene.ShowCollectibleCollectedDialog(inType, inColledCount, false, SCDefaults.SC_COLLECT_BONUS_AUTOHIDE_DURATION); 
	}
	
	/// <summary>
	/// Opens the VIP money-back dialog only if it is not already showing. A second call while it is
	/// open does nothing, and its arguments are dropped.
	/// </summary>
	public void ShowVIPMoneyBackDialog(uint inType, int inColledCount, bool isAd = false)
	{
		VIPMoneyBackDialog lScene 	= (VIPMoneyBackDialog)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.VIPMoneyBackDialog);
		
		if(lScene == null)
		{			
			lScene = SCDialogManager.Instance.LoadDialogFor<VIPMoneyBackDialog>(SceneHandler.SceneType.VIPMoneyBackDialog, SCDefaults.SC_DIALOG_COLLECTIBLE_COLLECTED_ZORDER);
			// Type, count and ad flag are handed over before the dialog is set up and shown, and
			// SetUpScene runs after showing, so its work happens on an already displayed dialog.
			lScene.InitializeScene(inType, inColledCount, isAd);
			SCDialogManager.Instance.SetupAndShowDialog(lScene, SCDefaults.SC_DIALOG_COLLECTIBLE_COLLECTED_ZORDER, DialogScene.SC_DIALOG_DEFAULT_PT, 1);
            lScene.SetUpScene();
		}
	}
	
	/// <summary>
	/// Shows the mystery gift dialog for inObjectId, loading it if needed. The object id is applied
	/// on every call, so an open dialog is switched to the new gift.
	/// </summary>
	public void					ShowMysteryGiftCollectDialog(uint inObjectId)
	{
		MysteryGiftCollectScene lScene   = (MysteryGiftCollectScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.MysteryGiftCollectScene);
		
		if(lScene == null)
		{
			lScene = SCDialogManager.Instance.LoadDialogFor<MysteryGiftCollectScene>(SceneHandler.SceneType.MysteryGiftCollectScene, SCDefaults.SC_DIALOG_COLLECTIBLE_COLLECTED_ZORDER);
			SCDialogManager.Instance.SetupAndShowDialog(lScene, SCDefaults.SC_DIALOG_COLLECTIBLE_COLLECTED_ZORDER, DialogScene.SC_DIALOG_DEFAULT_PT, 1);
		}
		
		// Guards against a failed load before SetupInfo is called.
		if(lScene != null)
		{
			lScene.SetupInfo(inObjectId);
		}
	}
	
	/// <summary>
	/// Shows a collected item and works out the amount to credit when the caller passes zero. The
	/// amount comes from the collectible config, the tutorial handler or a fixed 1, depending on
	/// the entity subtype and the daily-bonus flag. It then displays the amount, updates the
	/// collectible config for daily bonuses and always saves user state.
	/// </summary>
	public void ShowCollectibleCollectedDialog(uint inType, int inColledCount, bool isDailyLoginBonus = false, bool shouldHideAuto=false, int inAutoHideDuration = SCDefaults.SC_COLLECT_BONUS_AUTOHIDE_DURATION)
	{
		CollectibleCollectedScene lScene 	= (CollectibleCollectedScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.CollectibleCollectedScene);
		
		if(lScene == null)
		{
			lScene = SCDialogManager.Instance.LoadDialogFor<CollectibleCollectedScene>(SceneHandler.SceneType.CollectibleCollectedScene, SCDefaults.SC_DIALOG_COLLECTIBLE_COLLECTED_ZORDER);
			lScene.InitializeCollectibleCollectedScene(false, false);
			SCDialogManager.Instance.SetupAndShowDialog(lScene, SCDefaults.SC_DIALOG_COLLECTIBLE_COLLECTED_ZORDER, DialogScene.SC_DIALOG_DEFAULT_PT, 0);
		}
		else
		{
			GameObject_Ext.SetIsVisible(lScene.gameObject, true);
		}
		
		// The current user scene chooses the task type that IsGiftFree checks: the player's own
		// scene maps to the daily-login task, and any other scene is treated as visiting a friend.
		int lScenetype = (int)SCUserSceneManager.Instance().GetCurrentUserScene();
		SCCollectibleTasks lTaskType;
		
		if(lScenetype == (int)SCUserSceneTag.eSCUserSceneSelf)
		{
			lTaskType = SCCollectibleTasks.eSCCollectibleDailyLogin;
		}
		else//visiting scene
		{
			lTaskType = SCCollectibleTasks.eSCCollectibleFriendVisiting;
		}
		
		// A non-zero count from the caller is used as is, and the whole subtype switch is skipped,
		// so no analytics events or gift-time updates are sent for it.
		int lCountToShow = inColledCount;

		// Example: a coin collectible passed with count 0 and isDailyLoginBonus false first asks
		// the tutorial handler; if that returns 0, the configured coin amount is used, and that
		// value is what the dialog shows.
		if(lCountToShow == 0)
		{
			SCGameEntity lEntity = SCGameEntityManager.Instance.GetGameEntity(inType);
			switch(lEntity.GetEntitySubType())
			{
				case (int)SCCollectibleSubTypes.eSCCollectibleType1:
				case (int)SCCollectibleSubTypes.eSCCollectibleType2:
				case (int)SCCollectibleSubTypes.eSCCollectibleType3:
				case (int)SCCollectibleSubTypes.eSCCollectibleType4:
				case (int)SCCollectibleSubTypes.eSCCollectibleType5:
				case (int)SCCollectibleSubTypes.eSCCollectibleType6:
					lCountToShow = 1;
					if(isDailyLoginBonus)
						SCEventManager.Instance.SendDailyLoginBonusReceivedEvent(lEntity.GetEntityName(), lCountToShow);
					break;
				// Cash, coins, goodies and chef hats share one pattern: for a daily bonus, a free
				// gift uses the configured amount, and otherwise GetCreditForRewardType is called
				// with 1, 2, 3 or 4 respectively. Outside a daily bonus, the configured amount is
				// used directly.
				case (int)SCCollectibleSubTypes.eSCCollectibleTypeCash:
					if(isDailyLoginBonus)
					{
						if(SCCollectiblesConfigManager.Instance().IsGiftFree(lTaskType))
						{
							lCountToShow = (int)SCCollectiblesConfigManager.Instance().GetCashToCredit();
						}
						else
						{
							lCountToShow = SCCollectiblesConfigManager.Instance().GetCreditForRewardType(1);
						}
						
						SCEventManager.Instance.SendDailyLoginBonusReceivedEvent("cash", lCountToShow);
					}
					else
						lCountToShow = (int)SCCollectiblesConfigManager.Instance().GetCashToCredit();
					
					// The cash gift time is recorded whether or not this is a daily bonus, and
					// both paths also send the currency-given event.
					SCUserDetailsManager.Instance.SetCashCreditAsGiftTime(SCGameTimeManager.Instance().GetCurrentTime());
					SCEventManager.Instance.SendCurrencyGivenEvent("cash", lCountToShow);
					break;
				case (int)SCCollectibleSubTypes.eSCCollectibleTypeCoin:
					if(isDailyLoginBonus)
					{
						if(SCCollectiblesConfigManager.Instance().IsGiftFree(lTaskType))
						{
							lCountToShow = SCCollectiblesConfigManager.Instance().GetCoinsToCredit();
						}
						else
						{
							lCountToShow = SCCollectiblesConfigManager.Instance().GetCreditForRewardType(2);
						}
						SCEventManager.Instance.SendDailyLoginBonusReceivedEvent("coins", lCountToShow);
					}
					else
					{
						// Outside a daily bonus, a non-zero tutorial-supplied coin amount takes
						// priority over the configured one.
						lCountToShow = SCTutorialManager.Instance().GetTutorialHandler().GetCollectibleCoinsToCredit();
						if(lCountToShow == 0)
							lCountToShow = SCCollectiblesConfigManager.Instance().GetCoinsToCredit();
					}
					SCEventManager.Instance.SendCurrencyGivenEvent("coins", lCountToShow);
					break;
				case (int)SCCollectibleSubTypes.eSCCollectibleTypeGoodies:
					if(isDailyLoginBonus)
					{
						if(SCCollectiblesConfigManager.Instance().IsGiftFree(lTaskType))
						{
							lCountToShow = (int)SCCollectiblesConfigManager.Instance().GetGoodiesToCredit();
						}
						else
						{
							lCountToShow = SCCollectiblesConfigManager.Instance().GetCreditForRewardType(3);
						}
						SCEventManager.Instance.SendDailyLoginBonusReceivedEvent("goodies", lCountToShow);
					}
					else
						lCountToShow = (int)SCCollectiblesConfigManager.Instance().GetGoodiesToCredit();
					
					SCEventManager.Instance.SendCurrencyGivenEvent("goodies", lCountToShow);
					break;
				// Chef hats pick an amount like the other currencies but, unlike them, send no
				// daily-bonus or currency-given event.
				case (int)SCCollectibleSubTypes.eSCCollectibleTypeChefHats:
					if(isDailyLoginBonus)
					{
						if(SCCollectiblesConfigManager.Instance().IsGiftFree(lTaskType))
						{
							lCountToShow = SCCollectiblesConfigManager.Instance().GetChefHatsToCredit();
						}
						else
						{
							lCountToShow = SCCollectiblesConfigManager.Instance().GetCreditForRewardType(4);
						}
					}
					else
					{
						lCountToShow = SCCollectiblesConfigManager.Instance().GetChefHatsToCredit();
					}
					break;
				// Subtypes not listed, such as XP, keep a count of 0 and send no events.
				default:
					break;
			}
		}

		// The scene call takes no daily-bonus flag; shouldHideAuto and the duration are passed
		// straight through.
		lScene.ShowCollectibleCollectedDialog(inType, lCountToShow, shouldHideAuto, inAutoHideDuration);
		
		// Only daily bonuses are recorded as collected in the collectible config, using the amount
		// actually shown.
		if(isDailyLoginBonus)
		{
			SCCollectiblesConfigManager.Instance().UpdateCollectibleToBeCollected(inType, lCountToShow, true);
		}
		
		// Saves user state on every call, including when nothing was credited.
		SCUserStateManager.Instance.SaveUserStateForPlayer(false, false);
	}
	
	/// <summary>
	/// Credits a collected item to the player at once, then animates its icon from inCollectiblePos
	/// to the matching top-menu or button target. The amount is stored in mCollectibleCashMap so
	/// the completion callback can update the display afterwards.
	/// </summary>
	public void ShowCollectiblesCollectingAnimation(Vector3 inCollectiblePos, uint inEntityId, int inCollectibleVal)
	{
		// Collecting anything dismisses the daily login text and the friends-login text. The flags
		// set inside those calls stop either text from being shown again.
		HideDailyLoginBonusText();
		ShowFBLoginBonusText(false);
		
		SCGameEntity lCollectedEntity = SCGameEntityManager.Instance.GetGameEntity(inEntityId);
		string lImageDirPath = SCGameEntityManager.Instance.GetImagePath(lCollectedEntity.GetEntityType(), (int)lCollectedEntity.GetEntitySubType());
	
		// The map is keyed by entity and holds one pending amount per entity. A later collect of
		// the same entity overwrites the amount before an earlier animation completes, and
		// whichever completion runs first removes it.
		if(!mCollectibleCashMap.ContainsKey(lCollectedEntity))
			mCollectibleCashMap.Add(lCollectedEntity, inCollectibleVal);
		else
			mCollectibleCashMap[lCollectedEntity] = inCollectibleVal;
			
		GameObject lCollectedObject = new GameObject("CollectiblesCollectAnim");
		
		SCUtilities.GetCurrentUICanvasObject().AddChild(lCollectedObject);
		RectTransform lControlTransform = lCollectedObject.AddComponent<RectTransform>();
		lCollectedObject.transform.localPosition = Vector3.zero;
		lCollectedObject.transform.localScale    = Vector3.one;
		CSize lImageSize = SCUtilities.GetUIScaledSize(lCollectedEntity.GetImageSize());
		lControlTransform.sizeDelta = new Vector2(lImageSize.width, lImageSize.height);
		
		// The world position is set after the local reset, so the icon starts exactly where the
		// collectible was.
		lCollectedObject.transform.position = inCollectiblePos;
		
		Image lImage = lCollectedObject.AddComponent<Image>();
		UIUtilities.FillImage(lImage, lImageDirPath + "/" + lCollectedEntity.GetImageName(), null, "gen_texture/", true);
		
		InfoHolder lInfoHolder = lCollectedObject.AddComponent<InfoHolder>();
		lInfoHolder.SetInfo(lCollectedEntity);
		
		// The store button is the default target and animation duration; subtypes below replace
		// them with their own top-menu icon.
		Vector3 lEndPos = mBottomMenuStoreButton.transform.position;
		uint lCollectDuration = SCDefaults.SC_UNITY_COLLECT_ANIMATION_DURATION_STANDARD;
		TopMenu lTopMenu = SceneHandler.Instance().mTopMenu;

		// The player's own totals change only in the player's own scene. In any other scene, the
		// amount is recorded as collected from a friend and the icon still flies to the store
		// button.
		if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
		{
			switch(lCollectedEntity.GetEntitySubType())
			{
				case (int)SCCollectibleSubTypes.eSCCollectibleType1:
				case (int)SCCollectibleSubTypes.eSCCollectibleType2:
				case (int)SCCollectibleSubTypes.eSCCollectibleType3:
				case (int)SCCollectibleSubTypes.eSCCollectibleType4:
				case (int)SCCollectibleSubTypes.eSCCollectibleType5:
				case (int)SCCollectibleSubTypes.eSCCollectibleType6:
					{
						SCUserDetailsManager.Instance.AddToCollectibleItemCount(inEntityId, inCollectibleVal);
					}
					break;
				case (int)SCCollectibleSubTypes.eSCCollectibleTypeCash:
					{	
						// Cash, coins, goodies and chef hats use GetCollectAnimDuration; XP keeps
						// the standard value. lCollectDuration is set in each branch but is not
						// read by the tween below, whose length comes from distance.
						lCollectDuration = (uint)GetCollectAnimDuration();
						lEndPos = lTopMenu.mCashIconImage.transform.position;
					
						SCUserDetailsManager.Instance.AddToCashCount(inCollectibleVal);														
						SCEventManager.Instance.SendCashSourcesByLevel((int)SCEventCashSourcesByLevel.eSCEventCashSourcesByLevelAttributeSourceGiftbox, inCollectibleVal);
					}
					break;
				case (int)SCCollectibleSubTypes.eSCCollectibleTypeCoin:
					{	
						lCollectDuration = (uint)GetCollectAnimDuration();
						lEndPos = lTopMenu.mCoinIconImage.transform.position;
						
                        SCUserDetailsManager.Instance.AddToCoinsCount(inCollectibleVal);
						SCEventManager.Instance.SendCoinSourcesByLevelEvent((int)SCEventCoinSourcesByLevel.eSCEventCoinSourcesByLevelAttributeSourceDailyLogin, inCollectibleVal);
					}
					break;
				case (int)SCCollectibleSubTypes.eSCCollectibleTypeGoodies:
					{
						lCollectDuration = (uint)GetCollectAnimDuration();
						lEndPos = lTopMenu.mGoodiesIconImage.transform.position;
						
						SCUserDetailsManager.Instance.AddToPurchasedGoodies(inCollectibleVal);
					}
					break;
				case (int)SCCollectibleSubTypes.eSCCollectibleTypeXp:
					{
						lCollectDuration = SCDefaults.SC_UNITY_COLLECT_ANIMATION_DURATION_STANDARD;
						lEndPos = lTopMenu.mLevelTextBase.transform.position;
						
						SCUserDetailsManager.Instance.AddXP(inCollectibleVal);
					}
					break;
				case (int)SCCollectibleSubTypes.eSCCollectibleTypeChefHats:
					{
						lCollectDuration = (uint)GetCollectAnimDuration();
						
						// Chef hats are credited by the hat id looked up from the collectible
						// entity id. If no hat info is found, nothing is credited and the icon
						// still flies to the store button.
						SCChefHatsInfo lChefHatInfo = SCChefHatsConfigManager.Instance.GetChefHatsInfoWithCollectibleEntityId((int)lCollectedEntity.GetEntityID());
						if(lChefHatInfo != null)
						{
							SCUserDetailsManager.Instance.AddChefHats(lChefHatInfo.GetId(), inCollectibleVal);
							lEndPos = mSCChefHatsButton.transform.position;
						}
					}
					break;
				default:
					break;
			}
		}
		else
		{
			SCUserStateManager.Instance.AddToCollectibleCollectedFromFriendItemCount(inEntityId, inCollectibleVal);
		}
		
		// Duration grows with travel distance. For example, 400 units at a multiplier of 0.005
		// gives a 2 second flight.
		float lCollectibleMoveDuration = Vector3.Distance(lEndPos, lCollectedObject.transform.position) * SC_COLLECT_ANIMATION_DURATION_MULTIPLIER;

		// The 0.5 second delay leaves the icon in place briefly before it starts to move.
		LeanTween.move(lCollectedObject, UIUtilities.GetBezierPath(lCollectedObject.transform.position, lEndPos), lCollectibleMoveDuration).setEase(LeanTweenType.easeInOutCubic).setOnComplete(
			()=> {CollectiblesMoveAnimationDidComplete(lCollectedObject);}).setDelay(0.5f);
	}
	
	/// <summary>
	/// Finishes a collectible flight. It reads the entity from the InfoHolder, takes and removes
	/// its pending amount from mCollectibleCashMap and refreshes the matching top-menu value. It
	/// then destroys the icon and may close the entity collection dialog.
	/// </summary>
	public void					CollectiblesMoveAnimationDidComplete(object inElement)
	{
		GameObject lBackImage = ((GameObject)inElement);
	
		InfoHolder lInfoHolder = lBackImage.GetComponent<InfoHolder>();
		SCGameEntity lEntity = null;
		// If the InfoHolder is missing, the entity stays null, all display updates are skipped and
		// the icon is still destroyed.
		if(lInfoHolder != null) lEntity = ((SCGameEntity)lInfoHolder.GetInfo());
		
		if(lEntity != null)
		{
			int lCash = 0;
			// If no amount is pending, for example because another completion for the same entity
			// already removed it, the update below uses 0.
			if(mCollectibleCashMap.ContainsKey(lEntity))
			{
				lCash = mCollectibleCashMap[lEntity];
				mCollectibleCashMap.Remove(lEntity);
			}
			
			// The first argument of 1 is passed the same way to each top-menu update; chef hats go
			// through their own animation keyed by hat id.
			switch(lEntity.GetEntitySubType())
			{
				case (int)SCCollectibleSubTypes.eSCCollectibleTypeCash:
					UpdateTopMenuCash(1, lCash, true);
					break;
				case (int)SCCollectibleSubTypes.eSCCollectibleTypeCoin:
					UpdateTopMenuCoin(1, lCash, true);
					break;
				case (int)SCCollectibleSubTypes.eSCCollectibleTypeGoodies:
					UpdateTopMenuGoodiesUI(1, lCash, true);
					break;
				case (int)SCCollectibleSubTypes.eSCCollectibleTypeXp:
					UpdateTopMenuXPValue();
					// A level-up check runs only in gameplay mode, after the XP display has been
					// refreshed.
					if(mUIMode == SCUserInterfaceMode.eUIModeGamePlay)
					SCUserDetailsManager.Instance.CheckForLevelUp();
					break;
				case (int)SCCollectibleSubTypes.eSCCollectibleTypeChefHats:
					SCChefHatsInfo lChefHatInfo = SCChefHatsConfigManager.Instance.GetChefHatsInfoWithCollectibleEntityId((int)lEntity.GetEntityID());
					if(lChefHatInfo != null)
					{
						ShowChefHatsUpdateAnimation(1, lChefHatInfo.GetId(), lCash);
					}
					break;
				default:
					break;
			}
		}
		UnityEngine.Object.Destroy(lBackImage);
		
		// The goal scenes are looked up by their asset bundle id used as the scene tag.
		ChefChallengeGoalScene inGoalScene = SceneHandler.Instance().GetDialogScene<ChefChallengeGoalScene>(ChefChallengeGoalScene.ASSET_BUNDLE_ID);
		ChefsChallengeGoalCompletedScene inGoalCompletedScene = SceneHandler.Instance().GetDialogScene<ChefsChallengeGoalCompletedScene>(ChefsChallengeGoalCompletedScene.ASSET_BUNDLE_ID);
		
		if(inGoalScene != null || inGoalCompletedScene != null)
		{
			EntityCollectionDialog collectedScene = SceneHandler.Instance().GetDialogScene<EntityCollectionDialog>(SceneHandler.SceneType.EntityCollectionDialog);
			// Closes the collection dialog only when a chef challenge goal scene is open, the
			// dialog is visible and the item that just landed was XP.
			if(collectedScene != null && GameObject_Ext.IsVisible(collectedScene.gameObject) && lEntity != null && lEntity.GetEntitySubType() == (uint)SCCollectibleSubTypes.eSCCollectibleTypeXp)
			{
				// The close is delayed by 1.5 seconds on iPad and 0.5 seconds on other devices.
				if(SCUtilities.IsDeviceIPad())
				{
					LeanTween.delayedCall(1.5f, ()=>{collectedScene.CloseDialogAfterAnimationCompletes();});
				}
				else
				{
					LeanTween.delayedCall(0.5f, ()=>{collectedScene.CloseDialogAfterAnimationCompletes();});
				}
			}
		}
	}
	
	/// <summary>
	/// Flies a decor-point icon from a game-world point to the star indicator. It does this only
	/// when the player already has a star rating above zero and the value is positive; otherwise
	/// nothing is created.
	/// </summary>
	public void					ShowDecorPointsCollectingAnimation(CPoint inDecorPointPos, int inDecorVal)
	{
		if(SCUserDetailsManager.Instance.GetStarRating() > 0 && inDecorVal > 0)
		{
			GameObject lDecorPointsObject = new GameObject();
			
			SCUtilities.GetCurrentUICanvasObject().AddChild(lDecorPointsObject);
			RectTransform lControlTransform = lDecorPointsObject.AddComponent<RectTransform>();
			lDecorPointsObject.transform.localPosition = Vector3.zero;
			lDecorPointsObject.transform.localScale    = Vector3.one;
			// inDecorPointPos is a CPoint, so it is converted to a canvas position before being
			// used as the start.
			lDecorPointsObject.transform.position      = SCUtilities.GetOnCanvasPositionForCPoint(inDecorPointPos);
			lControlTransform.sizeDelta	       		   = new Vector2(SCUtilities.GetUIScaledX(82), SCUtilities.GetUIScaledY(82));
			
			Image lImage = lDecorPointsObject.AddComponent<Image>();
			UIUtilities.FillImage(lImage, "assets/images/ui_graphics/common/deco_icon.png", null, "gen_texture/", true);
			
			InfoHolder lInfoHolder = lDecorPointsObject.AddComponent<InfoHolder>();
			int lDecorVal = 0;
			lDecorVal = inDecorVal;
			// The value is stored on the icon's InfoHolder; the completion callback does not read
			// it.
			lInfoHolder.SetInfo(lDecorVal);
			
			Vector3 lEndPosition = SceneHandler.Instance().mTopMenu.mStarIndicator.transform.position;
			// Here distance is divided by GetCollectAnimDuration, so that value works as a speed.
			// For example, 600 units divided by 300 gives a 2 second flight.
			float lDecorDuration = Vector3.Distance(lDecorPointsObject.transform.position, lEndPosition)/GetCollectAnimDuration();
			
			LeanTween.move(lDecorPointsObject, UIUtilities.GetBezierPath(lDecorPointsObject.transform.position, lEndPosition), lDecorDuration).setEase(LeanTweenType.easeInOutCubic).setOnComplete(
				()=> {DecorPointsMoveAnimationDidComplete(lDecorPointsObject);});
		}
	}

	/// <summary>
	/// When the decor icon lands, the star-up goals are updated and the icon is destroyed.
	/// </summary>
	public void 				DecorPointsMoveAnimationDidComplete(object inElement)
	{
		GameObject lBackImage = ((GameObject)inElement);
		
		SCUserDetailsManager.Instance.UpdatedStarUpGoals();
		UnityEngine.Object.Destroy(lBackImage);
	}
	
	/// <summary>
	/// Copies a booster icon's position and size into a new canvas image and flies it to the
	/// booster pack panel icon. A null pack info does nothing; inBoosterIcon must have a
	/// RectTransform because its sizeDelta is copied.
	/// </summary>
	public void ShowBoosterPackCollectionAnimation(SCUserBoosterPackInfo inBoosterPackInfo, GameObject inBoosterIcon)
	{
		if(inBoosterPackInfo != null)
		{
			GameObject lBoosterPackIcon = new GameObject();
			
			SCUtilities.GetCurrentUICanvasObject().AddChild(lBoosterPackIcon);
			RectTransform lControlTransform = lBoosterPackIcon.AddComponent<RectTransform>();
			lBoosterPackIcon.transform.localPosition = Vector3.zero;
			lBoosterPackIcon.transform.localScale    = Vector3.one;
			// Converting to Vector2 drops the z component, so the copy starts at z = 0.
			Vector2 lBoosterPos = inBoosterIcon.transform.position;
			RectTransform lBoosterTransform = inBoosterIcon.GetComponent<RectTransform>();
			lBoosterPackIcon.transform.position = lBoosterPos;
			lControlTransform.sizeDelta = lBoosterTransform.sizeDelta;
			
			Image lImage = lBoosterPackIcon.AddComponent<Image>();
			UIUtilities.FillImage(lImage, inBoosterPackInfo.GetIconPath(), null, "gen_texture/", true);
			
			Vector3 lEndPosition = mBoosterPackPanelRef.mBoosterPackPanelIcon.transform.position;
			// Distance is divided by five times the collect duration, making this flight five
			// times shorter than a decor flight of the same distance. For example, 600 units with
			// a duration of 300 gives 0.4 seconds.
			float lDecorDuration = Vector3.Distance(lEndPosition, lBoosterPos)/(GetCollectAnimDuration()*5.0f);
			
			LeanTween.move(lBoosterPackIcon, UIUtilities.GetBezierPath(lBoosterPackIcon.transform.position, lEndPosition), lDecorDuration).setEase(LeanTweenType.easeInOutCubic).setOnComplete(
				()=> {BoosterPackCollectionAnimationDidEnd(lBoosterPackIcon);});
		}
	}
	
	/// <summary>
	/// Destroys the flying booster icon and refreshes the booster pack panel.
	/// </summary>
	public void BoosterPackCollectionAnimationDidEnd(object inObject)
	{
		if(inObject != null)
		{
			GameObject lBackImage = ((GameObject)inObject);
			UnityEngine.Object.Destroy(lBackImage);
		
			// Update the booster pack
			UpdateBoosterPackPanel();
			
			// The PIL benefit material is applied to the panel's time text only when the mystery
			// booster pack has the benefit added and is active; otherwise the text keeps the
			// styling set by the panel refresh.
			if(SCUserDetailsManager.Instance.GetMysteryBoosterPackInfo().IsPILBenefitAddedToBooster() && 
			   SCUserDetailsManager.Instance.GetMysteryBoosterPackInfo().IsActive())
			{
				SCTelraRaManager.Instance().ApplyPILBenefitTextMaterialTo(mBoosterPackPanelRef.mBoosterPackPanelTimeText, TelraRaBenifitType.eEnhancedDailyBonus, 
																				SCDefaults.SC_UI_RECIPE_NAME_FONT_MATERIAL, false);
			}
		}
	}
	
	/// <summary>
	/// Loads and sets up the servings upgrade dialog with the given slot, cash, count and
	/// reduction. If it already exists, it is only made visible and keeps its previous values.
	/// </summary>
	public void ShowServingsUpgradeDialog(int inSelectedSlot, int inCash, int inServingsCount, int inReductionPercent)
	{
        ServingsUpgradeDialog lServingsUpgradeDialog = (ServingsUpgradeDialog)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.ServingsUpgradeDialog);
		if(lServingsUpgradeDialog == null)
		{
			lServingsUpgradeDialog = SCDialogManager.Instance.LoadDialogFor<ServingsUpgradeDialog>(SceneHandler.SceneType.ServingsUpgradeDialog, SCDefaults.SC_DIALOG_SERVINGS_UPDATE_ZORDER);
			lServingsUpgradeDialog.SetUpgradeCashForServingsCount(inSelectedSlot, inCash, inServingsCount, inReductionPercent);
			SCDialogManager.Instance.SetupAndShowDialog(lServingsUpgradeDialog, SCDefaults.SC_DIALOG_SERVINGS_UPDATE_ZORDER, DialogScene.SC_DIALOG_DEFAULT_PT, 1);
		}
		else
		{
			GameObject_Ext.SetIsVisible(lServingsUpgradeDialog.gameObject, true);
		}
	}
	
	/// <summary>
	/// Opens the speedy service dialog with the service count only when none is showing; repeat
	/// calls while it is open do nothing.
	/// </summary>
	public void ShowSpeedyServiceActiveDialog(int inServiceCount)
	{
		SpeedyServiceActive lSpeedyServiceActive = (SpeedyServiceActive)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.SpeedyServiceActive);
		
		if(lSpeedyServiceActive == null)
		{
			lSpeedyServiceActive = SCDialogManager.Instance.LoadDialogFor<SpeedyServiceActive>(SceneHandler.SceneType.SpeedyServiceActive, SCDefaults.SC_DIALOG_DEFAULT_ZORDER);
			lSpeedyServiceActive.SetServiceCount(inServiceCount); 
			SCDialogManager.Instance.SetupAndShowDialog(lSpeedyServiceActive, SCDefaults.SC_DIALOG_DEFAULT_ZORDER, DialogScene.SC_DIALOG_DEFAULT_PT, 1); 
		}
	}
	
#region LoginBonus
	/// <summary>
	/// Slides the daily login bonus text up from below the canvas, once per shown-flag. After the
	/// slide-in, DailyLoginBonusTextEntered waits 2 seconds and then HideDailyLoginBonusText slides
	/// it off the top, and DailyLoginBonusTextExited destroys it.
	/// </summary>
	public void ShowDailyLoginBonusText()
	{
		// The flag is set only when the text is hidden, so calling this again before then adds a
		// second text object and overwrites mDailyLoginBonusText.
		if(SCUserDetailsManager.Instance.GetHasShownLoginBonusText() == false)
		{
			CSize lTextBoxSize = SCUtilities.GetUIScaledSize(new CSize(500.0f, 100.0f));
			GameObject lUICanvas = SCUtilities.GetCurrentUICanvasObject();
			Rect lCanvasRect = lUICanvas.GetComponent<RectTransform>().rect;
	        GameObject lTextObject      = new GameObject();
			
			RectTransform lControlTransform = lTextObject.AddComponent<RectTransform>();
			lControlTransform.sizeDelta = new Vector2(lTextBoxSize.width, lTextBoxSize.height);
			
			lUICanvas.AddChild(lTextObject);
			// Starts just below the canvas. For example, with a canvas height of 1000 and a box
			// height of 100, y = -(1000 + 100) / 2 = -550.
			lTextObject.transform.localPosition = new Vector3(0, -((lCanvasRect.height + lTextBoxSize.height)/2.0f), 0);
        	mDailyLoginBonusText = lTextObject.AddComponent<Text>();
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mDailyLoginBonusText, "daily_login_msg_text", false, false, false);
			mDailyLoginBonusText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("DAILY_LOGIN_BONUS_TEXT", string.Empty));
			
			// The text rises over 1 second to 73 percent of the half-height below centre, which is
			// -365 for a 1000-high canvas.
			float lEndPosition = -(lCanvasRect.height/2.0f * 0.73f);
			LeanTween.moveLocalY(lTextObject, lEndPosition, 1.0f).setOnComplete(()=>{DailyLoginBonusTextEntered();});
		}
	}
	
	/// <summary>
	/// With show true, adds the friends-login bonus text at 10 percent of the canvas height above
	/// centre unless it was already marked shown. With show false, marks it shown and destroys the
	/// text, so it never appears again.
	/// </summary>
	public void ShowFBLoginBonusText(bool show)
	{
		if(show)
		{
			if(!SCUserDetailsManager.Instance.GetHasShownFBLoginBonusText())
			{
				CSize lTextBoxSize = SCUtilities.GetUIScaledSize(new CSize(300.0f, 100.0f));
				GameObject lUICanvas = SCUtilities.GetCurrentUICanvasObject();
				Rect lCanvasRect = lUICanvas.GetComponent<RectTransform>().rect;
		        GameObject lTextObject      = new GameObject();
				
				RectTransform lControlTransform = lTextObject.AddComponent<RectTransform>();
				lControlTransform.sizeDelta = new Vector2(lTextBoxSize.width, lTextBoxSize.height);
				
				lUICanvas.AddChild(lTextObject);
				// Placed at a fixed position with no tween, unlike the daily login text.
				lTextObject.transform.localPosition = new Vector3(0, lCanvasRect.height * 0.1f, 0);
	        	mFBLoginBonusText = lTextObject.AddComponent<Text>();
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mFBLoginBonusText, "fb_login_bonus_text", false, false, false);
				mFBLoginBonusText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("PLAY_WITH_FRIENDS_LOGIN_BONUS", string.Empty));
			}
		}
		else
		{
			// The shown-flag is set even when no text object exists, which also stops any later
			// show call from creating it.
			if(!SCUserDetailsManager.Instance.GetHasShownFBLoginBonusText())
			{
				SCUserDetailsManager.Instance.SetHasShownFBLoginBonusText(true);		
                Text lTextObject = mFBLoginBonusText;
				
				if(lTextObject != null)
				{
					UnityEngine.Object.Destroy(lTextObject.gameObject);
				}
			}
		}
	}
	/// <summary>
	/// Marks the daily login text as shown and slides it above the canvas over 1 second, destroying
	/// it on arrival. Because the flag is checked first, only the first of the timed call or the
	/// collect-triggered call does anything.
	/// </summary>
	public void HideDailyLoginBonusText()
	{
		if(SCUserDetailsManager.Instance.GetHasShownLoginBonusText() == false)
		{
			// The flag is set before the null check, so the text is treated as shown even if it
			// was never created.
			SCUserDetailsManager.Instance.SetHasShownLoginBonusText(true);		
            Text lLoginBonusText = mDailyLoginBonusText;
			
			if(lLoginBonusText != null)
			{
				GameObject lUICanvas = SCUtilities.GetCurrentUICanvasObject();
				Rect lCanvasRect = lUICanvas.GetComponent<RectTransform>().rect;
				
				// The end point is 1.1 times the canvas height above centre, enough to carry the
				// text fully past the top edge.
				float lEndPosition = lCanvasRect.height * 1.1f;
				
				LeanTween.moveLocalY(lLoginBonusText.gameObject, lEndPosition, 1.0f).setOnComplete(()=>{DailyLoginBonusTextExited(null);});
			}
		}
	}
	
	/// <summary>
	/// Called when the slide-in ends; it schedules the hide 2 seconds later.
	/// </summary>
	public void DailyLoginBonusTextEntered()
	{
		LeanTween.delayedCall(2.0f, ()=>{HideDailyLoginBonusText();});
	}
	
	/// <summary>
	/// Destroys the daily login text's GameObject and clears the field, so a later
	/// ShowDailyLoginBonusText starts from a null reference.
	/// </summary>
	public void DailyLoginBonusTextExited(object inObject)
	{
		UnityEngine.Object.Destroy(mDailyLoginBonusText.gameObject);
		mDailyLoginBonusText = null;
	}
#endregion //LoginBonus
	
	/// <summary>
	/// Makes the store element visible if the reference is set; otherwise it does nothing.
	/// </summary>
	public void ShowStoreElement()
	{
        GameObject lStoreOnTablet   = mStoreElement;
		
		if(lStoreOnTablet != null)
		{
			GameObject_Ext.SetIsVisible(lStoreOnTablet, true);	
		}
	}
}
}

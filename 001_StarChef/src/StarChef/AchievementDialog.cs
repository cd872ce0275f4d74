/*
 * Shows a scrolling list of achievement groups, one row per group, and lets the player claim cash
 * and XP rewards for completed achievements. The ListHandler asks this dialog, as its
 * ListDelegate, for the row count (ListItemOrder) and for each row (ListItemAtIndex). Each row is
 * filled by UpdateThumbnail with the first achievement in its group that is not both completed and
 * rewarded. A claim marks the reward as taken, opens a collection dialog and, after a bounce,
 * refreshes the row so the group's next achievement appears. Once the dialog has finished showing,
 * the list pans to the first claimable row, and any claim made while the dialog is open arms an
 * interstitial that is shown on destroy.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace StarChef {
	public class AchievementDialog : DialogScene, ListDelegate {
		////////////////////////////////
		/// Booleans
		////////////////////////////////
		bool		mCanShowAd;

		////////////////////////////////
		/// Objects
		////////////////////////////////
		public GameObject		mAchievementList;
		public GameObject 		mAchievementListItemPrefab;
		
		////////////////////////////////
		/// UI Components
		////////////////////////////////
		public Button			mGCButton;
		public Text				mHeaderText;

		/// <summary>
		/// Writes one achievement's state into a row and changes nothing if there is no user record
		/// for it. The row counts as completed only when the reward is taken and the whole group is
		/// completed; a completed row hides progress, rewards and the claim button and shows the
		/// tick. When the row previously held a different achievement, each text is set to 25%
		/// alpha and faded back in.
		/// </summary>
		private void UpdateThumbnail(GameObject inThumbnail, SCAchievementInfo inInfo) {
			if(inThumbnail != null && inInfo != null) {
				var aListItemObj = inThumbnail.GetComponent <AchievementListItem>();
				var aOldInfo = aListItemObj.mAchievementInfo;
				// Stored first so the claim handler can read which achievement this row shows;
				// aOldInfo tells whether the row is switching achievements.
				aListItemObj.mAchievementInfo = inInfo;
				
				var aUserInfo = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId(inInfo.GetId());
				if(aUserInfo != null) {
					var aCompleted = (aUserInfo.HasRewarded() && SCUserDetailsManager.Instance.IsAchievementGroupCompleted(inInfo.GetGroupId()));
					// Progress is clamped to the maximum, so a value of 12 with a maximum of 10
					// shows 10/10.
					var aVal = aUserInfo.GetValue() <= inInfo.GetMaxCount() ? aUserInfo.GetValue() : inInfo.GetMaxCount();
					
					// The bar defaults to full and is only computed for a positive maximum on an
					// incomplete achievement, so a zero maximum never divides; 3 of 10 gives 0.3.
					var aPercent = 1.0f;
					if(inInfo.GetMaxCount() > 0 && !aUserInfo.IsCompleted()) {
						aPercent = (aVal * 1.0f) / inInfo.GetMaxCount();
					}
					
					if(inInfo.GetImagePath().Length > 0) {
						UIUtilities.FillImage(aListItemObj.mIcon, inInfo.GetImagePath(), null, "gen_texture/");
						aListItemObj.mIcon.gameObject.SetActive(true);
					}
					else {
						aListItemObj.mIcon.gameObject.SetActive(false);
					}
					
					aListItemObj.mProgressBg.gameObject.SetActive(!aCompleted);
					aListItemObj.mProgressBar.fillAmount = aPercent;
					aListItemObj.mProgressBar.gameObject.SetActive(!aCompleted);

					// The pop plays only when the tick goes from hidden to completed: it grows to
					// 1.8 and then returns to 1 in two 0.85s bounces. This check must come before
					// the tick is activated below, because it reads IsActive.
					if(aListItemObj.mTick.IsActive() == false && aCompleted) {
						aListItemObj.mTick.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

						
						LeanTween.scale(aListItemObj.mTick.gameObject, new Vector3(1.8f, 1.8f, 1.0f), 0.85f).setEaseOutBounce().setOnComplete(()=> {
							LeanTween.scale(aListItemObj.mTick.gameObject, new Vector3(1.0f, 1.0f, 1.0f), 0.85f).setEaseOutBounce().setOnComplete(()=> {
								aListItemObj.mTick.transform.localScale = Vector3.one;
							});	
						});
					}

					aListItemObj.mTick.gameObject.SetActive(aCompleted);
					aListItemObj.mCashIcon.gameObject.SetActive(!aCompleted);
					aListItemObj.mXPIcon.gameObject.SetActive(!aCompleted);
					aListItemObj.mClaimButton.gameObject.SetActive(!aCompleted);
					aListItemObj.mClaimButtonText.gameObject.SetActive(!aCompleted);

					
					// The button is clickable only while completed and unrewarded; otherwise it is
					// greyed, with light text and no outline, unless the tick is already showing.
					if(aUserInfo.IsCompleted() && !aUserInfo.HasRewarded()) {
						aListItemObj.mClaimButton.interactable = true;
					}
					else {
						aListItemObj.mClaimButton.interactable = false;
						if(aListItemObj.mTick.IsActive() == false) {
							var aButtonOutline = aListItemObj.mClaimButton.GetComponentInChildren <Outline>();
							aListItemObj.mClaimButtonText.color = UIUtilities.ConvertToUnityFontColor(SCDefaults.SC_UI_LIGHT_WHITE_TEXT_FONT_COLOR);
							aButtonOutline.enabled = false;
						}
					}



					var aText = CLocalizationManager.Instance().GetLocalizedStringForKey(inInfo.GetHeaderId(), string.Empty);
					aListItemObj.mHeaderText.SetText(aText);
					
					if(aOldInfo != null && aOldInfo != inInfo) {
						LeanTween.cancel(aListItemObj.mHeaderText.gameObject);
						var aColor = aListItemObj.mHeaderText.color;
						aListItemObj.mHeaderText.color = new Color(aColor.r, aColor.g, aColor.b, 0.25f);
						SCUtilities.Fade(aListItemObj.mHeaderText.gameObject, 0.65f, 0.0f, 1.0f, null, null);
					}



					if(aUserInfo.IsCompleted()) {	
						aText = CLocalizationManager.Instance().GetLocalizedStringForKey(inInfo.GetAchievedDescriptionId(), string.Empty);
					}
					else {
						aText = CLocalizationManager.Instance().GetLocalizedStringForKey(inInfo.GetUnachievedDescriptionId(), string.Empty);
					}
					aListItemObj.mDescriptionText.SetText(aText);
					
					if(aOldInfo != null && aOldInfo != inInfo) {
						LeanTween.cancel(aListItemObj.mDescriptionText.gameObject, false);
						var aColor = aListItemObj.mDescriptionText.color;
						aListItemObj.mDescriptionText.color = new Color(aColor.r, aColor.g, aColor.b, 0.25f);
						SCUtilities.Fade(aListItemObj.mDescriptionText.gameObject, 0.65f, 0.0f, 1.0f, null, null);
					}


					
					// "{0:n0}" adds group separators, for example 1500/10000 becomes
					// "1,500/10,000" in an English culture. This text hides on the achievement's
					// own completion, not the group's.
					aListItemObj.mProgressText.SetText(string.Format("{0:n0}/{1:n0}", aVal, inInfo.GetMaxCount() ) );
					aListItemObj.mProgressText.gameObject.SetActive(!aUserInfo.IsCompleted());

					if(aOldInfo != null && aOldInfo != inInfo) {
						LeanTween.cancel(aListItemObj.mProgressText.gameObject, false);
						var aColor = aListItemObj.mProgressText.color;
						aListItemObj.mProgressText.color = new Color(aColor.r, aColor.g, aColor.b, 0.25f);
						SCUtilities.Fade(aListItemObj.mProgressText.gameObject, 0.65f, 0.0f, 1.0f, null, null);
					}

					
					aListItemObj.mCashText.SetText(string.Format("{0:n0}", inInfo.GetCash()));
					aListItemObj.mCashText.gameObject.SetActive(!aCompleted);
					
					if(aOldInfo != null && aOldInfo != inInfo) {
						LeanTween.cancel(aListItemObj.mCashText.gameObject, false);
						var aColor = aListItemObj.mCashText.color;
						aListItemObj.mCashText.color = new Color(aColor.r, aColor.g, aColor.b, 0.25f);
						SCUtilities.Fade(aListItemObj.mCashText.gameObject, 0.65f, 0.0f, 1.0f, null, null);
					}
					


					aListItemObj.mXpText.SetText(string.Format("{0:n0}", inInfo.GetXP()));
					aListItemObj.mXpText.gameObject.SetActive(!aCompleted);

					if(aOldInfo != null && aOldInfo != inInfo) {
						LeanTween.cancel(aListItemObj.mXpText.gameObject, false);
						var aColor = aListItemObj.mXpText.color;
						aListItemObj.mXpText.color = new Color(aColor.r, aColor.g, aColor.b, 0.25f);
						SCUtilities.Fade(aListItemObj.mXpText.gameObject, 0.65f, 0.0f, 1.0f, null, null);
					}



					// On a refresh, not the first build, a row that has just turned completed
					// briefly reactivates the progress pieces hidden above and fades them out over
					// 0.15s.
					if(aCompleted && aOldInfo != null) {
						if(!aListItemObj.mProgressBg.IsActive()) {
							aListItemObj.mProgressBg.gameObject.SetActive(true);
							SCUtilities.Fade(aListItemObj.mProgressBg.gameObject, 0.15f, 0.0f, 0.0f, null, FadeOutAnimDidEnd);
						}
						
						
						if(!aListItemObj.mProgressBar.IsActive()) {
							aListItemObj.mProgressBar.gameObject.SetActive(true);
							SCUtilities.Fade(aListItemObj.mProgressBar.gameObject, 0.15f, 0.0f, 0.0f, null, FadeOutAnimDidEnd);
						}
					
						
					}
				}
			}
		}
		
		/// <summary>
		/// Picks the first achievement in the group that is not both completed and rewarded. If
		/// every entry is claimed, the loop leaves aInfo at the last entry, so a fully claimed
		/// group shows its final achievement.
		/// </summary>
		private void UpdateThumbnail(GameObject inThumbnail, int inGroupId) {
			var aList = SCGameCenterConfig.Instance.GetAchievementGroupInfos()[inGroupId];
			if(inThumbnail != null && aList.Count > 0) {
				SCAchievementInfo aInfo = null;
				for(int i=0; i<aList.Count; ++i) {
					aInfo = aList[i];
					var aUserInfo = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId(aInfo.GetId());
					if(!aUserInfo.IsCompleted() || !aUserInfo.HasRewarded()) {
						break;
					}
				}
				
				if(aInfo != null) {
					UpdateThumbnail(inThumbnail, aInfo);
				}
			}
		}

		/// <summary>
		/// Scans the first ItemOrder.x rows and returns the index of the first row with an active,
		/// interactable claim button, or -1. Rows the handler returns as null are skipped.
		/// </summary>
		public int GetIndexOfAchievementWithReward() {
			var aRetVal = -1;
			var aHandler = mAchievementList.GetComponent<ListHandler>();
			var aFirstItemCount = (int) aHandler.ItemOrder.x;
			for(int i=0; i<aFirstItemCount; ++i) {
				var aObj = aHandler.GetObjectAtIndex(i);
				if(aObj != null) {
					var aItem = aObj.GetComponent <AchievementListItem>();
					if(aItem.mClaimButton.gameObject.activeSelf && aItem.mClaimButton.interactable) {
						aRetVal = i;
						break;
					}
				}
			}
			
			return aRetVal;
		}

		/// <summary>
		/// Does nothing for an empty list; the flourish sound plays only for an animated pan.
		/// </summary>
		public void PanContentsToIndex(int inIndex, bool shouldAnimate) {
			var aHandler = mAchievementList.GetComponent <ListHandler>();
			var aCount = aHandler.ItemOrder.x;
			if(aCount > 0) {
				if(shouldAnimate == true) {
					SCAudioManager.SC_PLAY_SFX("smooth_flourish_02_48k");
				}

				aHandler.PanContentsBy(aHandler.GetPanPercent(inIndex), shouldAnimate);
			}
		}

		public override void Awake() {
			base.Awake ();

			// Lets a tap outside the dialog close it.
			CanCloseDialogForOutsideTap = true;

			mCanShowAd = false;
			
			// Clearing the listeners first keeps a single click handler on the button.
			mGCButton.onClick.RemoveAllListeners();
			mGCButton.onClick.AddListener(()=> {
				OnGCButtonClick(null);
			});
		}

		public override void OnDestroy() {
			base.OnDestroy ();
			
			// The interstitial is shown only if a reward was claimed while the dialog was open.
			if(mCanShowAd == true) {
				SCAdManager.Instance.ShowFBInterstitialWithPlacement(11);
			}
		}


		public override void SetupScene() {
			base.SetupScene();
			
			var aListHandler = mAchievementList.GetComponent <ListHandler>();
			// The delegate is set before Reload so that the rows are built through ListItemOrder
			// and ListItemAtIndex.
			aListHandler.ListDelegate = this;
			aListHandler.Reload();

			SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeaderText, "ach_dlg_head", false, false);

			
			var aTextures = new List <string>();
			aTextures.Add("assets/images/ui_graphics/common/play_game_n.png");
			aTextures.Add("assets/images/ui_graphics/common/play_game_p.png");
			mGCButton.gameObject.SetGraphics(aTextures);			
			
			// The button is visible only for an authenticated local user; Update keeps it in sync
			// after this.
			mGCButton.gameObject.SetActive(Social.localUser.authenticated);
		}

		public override void DialogShowComplete(object inObject) {
			base.DialogShowComplete(inObject);
				
			var aHandler = mAchievementList.GetComponent <ListHandler>();
			var aFirstItemCount = (int) aHandler.ItemOrder.x;
			var aIndex = GetIndexOfAchievementWithReward();
			// Runs after the show animation so the pan to a claimable row is visible.
			if(aIndex >= 0 && aIndex < aFirstItemCount) {		
				PanContentsToIndex(aIndex, true);
			}
		}


		public void FadeOutAnimDidEnd(object inObject) {
			
		}

		
		#region IBUTTON_METHODS

		public void OnCloseButtonClick(GameObject inButton) {
			SCAudioManager.SC_PLAY_SFX("tap");
			

			// Achievements are checked and loaded again before closing.
			SCGameCenterManager.Instance.CheckAndLoadGameCenterAchievements();
			CloseDialog();
		}
		
		public void OnGCButtonClick(GameObject inButton) {
			SCAudioManager.SC_PLAY_SFX("tap");
			
			if(SCGameCenterManager.Instance.Authenticated == true) {
				SCGameCenterManager.Instance.ShowAchievementsUI();
			}
			else {
				// If not yet authenticated, authenticates first and opens the achievements UI only
				// on success.
				SCGameCenterManager.Instance.Authenticate((success)=> {
					if(success == true) {
						SCGameCenterManager.Instance.ShowAchievementsUI();
					}
				});
			}
		}
		/// <summary>
		/// Expects the button's parent to carry AchievementListItem. The claim state is checked
		/// again, so a repeat tap after SetRewarded does nothing. Cash and XP go into the
		/// collection list as id and amount pairs, and only when positive.
		/// </summary>
		public void OnClaimButtonClick(GameObject inButton) {
			SCAudioManager.SC_PLAY_SFX("tap");
			
			var aListItem = inButton.transform.parent.gameObject;
			var aListItemObj = aListItem.GetComponent <AchievementListItem>();
			var aInfo = aListItemObj.mAchievementInfo;
			
			var aUserInfo = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId(aInfo.GetId());
			if(aUserInfo.IsCompleted() && !aUserInfo.HasRewarded()) {
				var aCash = aInfo.GetCash();
				var aXp = aInfo.GetXP();
				var aItemList = new List <KeyValuePair<int, int>>();
				if(aCash > 0) {
					aItemList.Add(new KeyValuePair <int, int> (12007, aCash));
				}
				if(aXp > 0) {
					aItemList.Add(new KeyValuePair <int, int> (12010, aXp));
				}
				
				SceneHandler.Instance().ShowEntityCollectionDialog(aItemList, 30008, 90);
				
				aUserInfo.SetRewarded(true);
				
				// The row refresh waits until the bounce ends, so the group's next achievement
				// replaces this one after the animation.
				LeanTween.scale(aListItemObj.mClaimButton.gameObject, new Vector3(0.8f, 0.8f, 1.0f), 0.84f).setEaseOutBounce().setOnComplete(()=> {
					aListItemObj.mClaimButton.transform.localScale = Vector3.one;
					UpdateThumbnail(aListItem, aInfo.GetGroupId());
			    });
				
				LeanTween.scale(aListItemObj.mIcon.gameObject, new Vector3(0.8f, 0.8f, 1.0f), 0.84f).setEaseOutBounce().setOnComplete(()=> {
					aListItemObj.mIcon.transform.localScale = Vector3.one;
			    });
				mCanShowAd = true;
			}
		}

		#endregion

		#region UP_Commons
		
		public Vector2 ListItemOrder(GameObject list) {
			// One column, with one row for each achievement group.
			var aRetVal = new Vector2(SCGameCenterConfig.Instance.GetAchievementGroupInfos().Count, 1);
			return aRetVal;
		}
		
		/// <summary>
		/// Builds a new row on each call; the claim listener closes over this row's button. Text
		/// styles are applied before UpdateThumbnail fills in the content, and column x is mapped
		/// to a group id.
		/// </summary>
		public GameObject ListItemAtIndex(GameObject list, int x, int y) {
			var aRetVal = Instantiate(mAchievementListItemPrefab) as GameObject;
			aRetVal.SetActive(true);

			var aListItemObj = aRetVal.GetComponent <AchievementListItem>();
			aListItemObj.mClaimButton.onClick.AddListener(()=> {
				OnClaimButtonClick(aListItemObj.mClaimButton.gameObject);
			});


			SCTextConfigManager.Instance().ApplyTextToTextComponent(aListItemObj.mHeaderText, "ach_itm_head", false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(aListItemObj.mDescriptionText, "ach_itm_desc", false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(aListItemObj.mProgressText, "ach_itm_prgs", true, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(aListItemObj.mClaimButtonText, "ach_itm_btn", false, true, true);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(aListItemObj.mCashText, "ach_itm_csh", true, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(aListItemObj.mXpText, "ach_itm_xp", true, false);
			
			var aGroupId = SCGameCenterConfig.Instance.GetGroupIdAtIndex(x);
			UpdateThumbnail(aRetVal, aGroupId);
			
			return aRetVal;
		}

		#endregion


		/// <summary>
		/// Polls each frame so the button follows sign-in changes made while the dialog is open.
		/// </summary>
		private void Update() {
			if(mGCButton.IsActive() != Social.localUser.authenticated) {
				mGCButton.gameObject.SetActive(Social.localUser.authenticated);
			}
		}
	}
}

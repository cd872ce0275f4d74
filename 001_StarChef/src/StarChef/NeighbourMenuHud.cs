/*
 * Drives the heads-up menu shown while visiting another player's restaurant: profile name, level,
 * rank icon, friend and like controls, navigation buttons and help-request icons. Awake wires the
 * button handlers, Start sets the dialog's draw order, and InitializeNeighbourMenuHud must run
 * before UpdateWithValues, because only the former loads the like-button animation element that
 * the latter pauses. UpdateWithValues re-reads user, friend and like state from the singleton
 * managers and toggles visibility. The button handlers change that state through the managers and
 * then call UpdateWithValues again. Short alert and limit messages are faded in and out with
 * LeanTween.
 */
using System.Collections.Generic;
using UnityEngine;
using Neuron;
using UnityEngine.UI;

namespace StarChef
{
	public class NeighbourMenuHud : MonoBehaviour
	{
		#region members
		public GameObject mMenuHudPanel;
		public GameObject mMenuHudlevelIcon;
		public Image mMenuHudStarIcon;
		public Image mMenuHudProfileImage;
		public Button mMenuHudHomeControl;
		
		public Text mMenuHudProfileName;
		public Text mMenuHudlevelValue;
		public Text mMenuHudStarValue;

		public GameObject mMenuHudFriendIcon;
		
		// friend status related
		public GameObject mMenuHudStatusPanel;
		public GameObject mMenuHudGCIcon;
		public GameObject mMenuHudFBIcon;
		public GameObject mMenuHudLikedIcon;
		public Button mMenuHudFriendAdd;
		public Button mMenuHudLikeButton;
		public Button mMenuHudUnfriendButton;
		public Text mMenuHudFriendAddText;
		public Text mMenuHudFriendAddMsgText;
		public Text mMenuHudAlertText;

		public Button mMenuHudChefCircleControl;
		
		public GameObject mMenuHudChefCircleIcon;
		
		public Text mRandFrndMaxText;
		public Button mMenuHudMailBoxControl;

		//help icon
		public GameObject mCateringHelpIcon;						//icon showing restaurant has a catering notification
		public GameObject mCookingHelpIcon;							//icon showing restaurant has a cooking notification
		public GameObject mWateringHelpIcon;						//icon showing restaurant has a watering notification
		public GameObject mHelpIconPanel;

		/// <summary>
		/// Resting Y of the random-friend limit text, captured in Awake; the limit animation slides
		/// the text back to this height.
		/// </summary>
		private float mRndFrndMaxTextOrgnYPos;
		/// <summary>
		/// Like-button animation handle, replaced on every LoadLikeButtonAnimation call and null
		/// until the first one.
		/// </summary>
		private AnimationElement mLikeBtnAnimEle;

		public GameObject mHalloweenGhostHolder;
		public GameObject mHalloweenGhostAnimPrefab;
		#endregion
		
		#region unity methods
		private void Awake()
		{
			// Read before any animation moves the text, so it holds the layout position.
			mRndFrndMaxTextOrgnYPos = mRandFrndMaxText.transform.localPosition.y;

			// Every handler is registered after RemoveAllListeners, so a click never calls the
			// same handler twice.
			mMenuHudHomeControl.onClick.RemoveAllListeners();
			mMenuHudHomeControl.onClick.AddListener(OnClickHomeButton);

			mMenuHudFriendAdd.onClick.RemoveAllListeners();
			mMenuHudFriendAdd.onClick.AddListener(OnClickFriendAdd);

			mMenuHudLikeButton.onClick.RemoveAllListeners();
			mMenuHudLikeButton.onClick.AddListener(OnClickLikeButton);

			mMenuHudUnfriendButton.onClick.RemoveAllListeners();
			mMenuHudUnfriendButton.onClick.AddListener(OnClickUnfriendButton);

			mMenuHudChefCircleControl.onClick.RemoveAllListeners();
			mMenuHudChefCircleControl.onClick.AddListener(OnClickChefCircleControl);

			mMenuHudMailBoxControl.onClick.RemoveAllListeners();
			mMenuHudMailBoxControl.onClick.AddListener(OnClickMailBoxControl);
		}

		private void Start()
		{
			DialogInfo dialogInfo = base.gameObject.GetComponent<DialogInfo> ();
			if (dialogInfo == null) 
			{
				dialogInfo = base.gameObject.AddComponent<DialogInfo>();
			}
			// Assigns draw order 41 to this dialog, adding a DialogInfo component first if none
			// exists, and then has the scene handler re-sort all dialog orders.
			dialogInfo.SetZOrder(41);
			dialogInfo.ApplyZOrder();

			SceneHandler.Instance ().UpdateDialogSceneZOrders ();

			if(mMenuHudMailBoxControl!=null)
			{
				// Re-registers the mail box handler and hides the button's first child, if it has
				// one.
				mMenuHudMailBoxControl.onClick.RemoveAllListeners();
				if(mMenuHudMailBoxControl.transform.childCount>0)
					mMenuHudMailBoxControl.transform.GetChild(0).gameObject.SetActive(false);
				mMenuHudMailBoxControl.onClick.AddListener(()=>{OnClickMailBoxControl();});
			}
		}
		
		public void InitializeNeighbourMenuHud()
		{
			// The add-friend button starts hidden; UpdateWithValues decides whether to show it.
			mMenuHudFriendAdd.gameObject.SetActive(false);

			// Falls back to the default photo when no sprite or texture is set yet.
			if(mMenuHudProfileImage.sprite==null || mMenuHudProfileImage.sprite.texture==null)
			{
				mMenuHudProfileImage.SetGraphics("assets/images/ui_graphics/social_scene/default_photo.png");
			}

			SCTextConfigManager.Instance().ApplyTextToTextComponent(mMenuHudProfileName,"neighbour_menu_profile_name", false, false, false );
			mMenuHudProfileName.SetColor(SCDefaults.SC_UI_DESC_TEXT_FONT_COLOR);
			// Any Outline on the name text is removed before the dynamic text image is attached.
			Outline profileTextOutline = mMenuHudProfileName.GetComponent<Outline>();
			if(profileTextOutline!=null)Destroy(profileTextOutline);
			DynamicTextImage.AddDynamicTextImageToText(mMenuHudProfileName, 1, true );
			mMenuHudProfileName.SetText( SCUserDetailsManager.Instance.GetRestaurantName() );
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent( mMenuHudlevelValue,"neighbour_menu_level", false, false, false );
			mMenuHudlevelValue.SetText(SCUserDetailsManager.Instance.GetCurrentLevelNumber().ToString() );
			SCTextConfigManager.Instance().ApplyTextToTextComponent( mMenuHudStarValue, "neighbour_menu_star", false, false, false );
			mMenuHudStarValue.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("LEVEL", string.Empty)); 


			SCTextConfigManager.Instance().ApplyTextToTextComponent( mMenuHudFriendAddText, "neighbour_menu_friend_add_txt", false, false, false );
			mMenuHudFriendAddText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("ADD_FRIEND", string.Empty));
			mMenuHudFriendAddText.gameObject.SetActive(false);

			SCTextConfigManager.Instance().ApplyTextToTextComponent( mMenuHudFriendAddMsgText, "neighbour_menu_friend_msg_txt", false, false, false );
			mMenuHudFriendAddMsgText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("FRIEND", string.Empty));
			mMenuHudFriendAddMsgText.gameObject.SetActive(false);

			// Loads the one-shot bounce animation and pauses it at once; GameLoadingCompleted
			// reloads and resumes it later.
			LoadLikeButtonAnimation("ui/like_bounce_anim",false,BounceAnimationDidEnd);


			mLikeBtnAnimEle.PauseAnimations ();

			if(mMenuHudLikedIcon != null)
				mMenuHudLikedIcon.SetActive(false);

			// At or below the social unlock level, the chef circle and mail box buttons are
			// hidden. They are never re-shown in this class.
			if (SCUserDetailsManager.Instance.GetCurrentUserLevelNumber () <= SCDefaults.SC_LEVEL_TO_UNLOCK_SOCIAL) 
			{
				if(mMenuHudChefCircleControl!=null)
					mMenuHudChefCircleControl.gameObject.SetActive(false);

				if(mMenuHudMailBoxControl!=null)
					mMenuHudMailBoxControl.gameObject.SetActive(false);
			}

			if(mMenuHudChefCircleIcon != null)
				mMenuHudChefCircleIcon.SetActive(false);

			mRandFrndMaxText.gameObject.SetActive(false);

			mMenuHudAlertText.gameObject.SetActive(false);

			if(mHelpIconPanel!=null)
				mHelpIconPanel.SetActive(false);

			mCateringHelpIcon.SetActive(false);
			mCookingHelpIcon.SetActive(false);
			mWateringHelpIcon.SetActive(false);
		}

		public void OnDestroy()
		{

		}

		/// <summary>
		/// Rebuilds the HUD from the current manager state: first it hides every friend control,
		/// then it shows the one set that fits the visited chef's relation. Like controls are
		/// handled the same way.
		/// </summary>
		public void UpdateWithValues()
		{
			mMenuHudProfileName.SetText( SCUserDetailsManager.Instance.GetRestaurantName() );
			mMenuHudlevelValue.SetText(SCUserDetailsManager.Instance.GetCurrentLevelNumber().ToString() );

			mMenuHudFriendAdd.gameObject.SetActive(false);
			mMenuHudFriendAddText.gameObject.SetActive(false);
			mMenuHudFriendAddMsgText.gameObject.SetActive(false);
			mMenuHudUnfriendButton.gameObject.SetActive(false);

			mMenuHudGCIcon.SetActive(false);
			mMenuHudFBIcon.SetActive(false);

			// Swaps the rank icon according to the star rating; see GetStarImage.
			string starImg = GetStarImage ();
			mMenuHudStarIcon.gameObject.SetLocalizedImagePath (starImg);

			SCUserFaceBookInfo user_fb_Info = SCUserDetailsManager.Instance.GetFaceBookInfo ();
			// A non-bot profile loads its real picture and name through PlayerInfoLoader. A bot id
			// gets a fixed image.
			if( SCBotConfigManager.Instance().CheckIsBotId( user_fb_Info.mFaceBookID ) == false )
			{
				PlayerInfoLoader.LoadPlayerInfo
					(
						mMenuHudProfileImage,mMenuHudProfileName,
						SCUserStateManager.Instance.GetChefId(),user_fb_Info.mFaceBookID,
						string.Empty,SCUserDetailsManager.Instance.GetRestaurantName()
					);
			}
			else
			{
				mMenuHudProfileImage.SetGraphics("assets/images/ui_graphics/social_scene/gusteau.png");
			}

			// The whole friend section depends on the config flag; when it is zero or less, every
			// friend control stays hidden.
			if(SCGameVariablesConfigManager.Instance().GetShouldShowAddFriend() > 0)
			{
				// Shows the add-friend button only when the visited chef is neither a follower or
				// friend nor a random-chef friend.
				if( SCUserStateManager.Instance.CheckFollowerOrFriendExistForId( SCUserStateManager.Instance.GetChefId() ) == false &&
					SCUserStateManager.Instance.IsRandomChefFriend() == false )
				{
					mMenuHudFriendAdd.gameObject.SetActive(true);
					string addFriendText = CLocalizationManager.Instance().GetLocalizedStringForKey("ADD_FRIEND", string.Empty);
					if(mMenuHudFriendAddText.text != addFriendText)
						mMenuHudFriendAddText.SetText(addFriendText);
					mMenuHudFriendAddText.gameObject.SetActive(true);

					mMenuHudFriendAddMsgText.gameObject.SetActive(false);
					mMenuHudUnfriendButton.gameObject.SetActive(false);

				}
				else 
				{
					// Friend type is a bit mask. The FB bit is tested before the GC bit, so a chef
					// with both bits shows only the FB icon.
					if( (SCUserStateManager.Instance.GetFriendType() & (int)SCFriendType.eSCFriendTypeFB ) != 0 )
					{
						mMenuHudFBIcon.SetActive(true);
						mMenuHudFriendAddMsgText.gameObject.SetActive(true);
					}
					else if( (SCUserStateManager.Instance.GetFriendType() & (int)SCFriendType.eSCFriendTypeGC ) != 0 )
					{
						mMenuHudGCIcon.SetActive(true);
						mMenuHudFriendAddMsgText.gameObject.SetActive(true);
					}
					else
					{
						// A non-bot friend with neither bit gets an unfriend button, which reuses
						// the add-friend text component with the unfriend label. A bot friend only
						// gets the message text.
						if( SCBotConfigManager.Instance().CheckIsBotId( user_fb_Info.mFaceBookID ) == true )
						{
							mMenuHudFriendAddMsgText.gameObject.SetActive(true);
						}
						else
						{
							string unfriendText = CLocalizationManager.Instance().GetLocalizedStringForKey("UNFRND", string.Empty);
							if(mMenuHudFriendAddText.text != unfriendText)
								mMenuHudFriendAddText.SetText(unfriendText); 
							mMenuHudFriendAddText.gameObject.SetActive(true);
							mMenuHudUnfriendButton.gameObject.SetActive(true);
						}
					}
				}
			}

			// The like controls need three things: a scene other than the player's own, and both
			// level numbers at or above the restaurant vote level. If the vote level is 10, a
			// level-12 visitor at a level-9 restaurant sees no like button.
			if( SCUserSceneManager.Instance().GetCurrentUserScene() != SCUserSceneTag.eSCUserSceneSelf &&
			   SCUserDetailsManager.Instance.GetCurrentLevelNumber() >= SCGameVariablesConfigManager.Instance().GetRestaurantVoteLevel() &&
			   SCUserDetailsManager.Instance.GetCurrentUserLevelNumber() >= SCGameVariablesConfigManager.Instance().GetRestaurantVoteLevel() )
			{
				mMenuHudLikeButton.gameObject.SetActive(true);

				// An already-liked restaurant shows the liked icon instead of the button, and the
				// button animation is paused.
				if(SCRestaurantLikeManager.Instance.HasLikedRestaurant(SCUserStateManager.Instance.GetGameId()) == true)
				{
					mLikeBtnAnimEle.PauseAnimations ();
					mMenuHudLikeButton.gameObject.SetActive(false);
					mMenuHudLikedIcon.SetActive(true);
				}
				else
				{
					mMenuHudLikeButton.gameObject.SetActive(true);
					mMenuHudLikedIcon.SetActive(false);
				}
			}
			else
			{
				mMenuHudLikeButton.gameObject.SetActive(false);
				mLikeBtnAnimEle.PauseAnimations ();
				mMenuHudLikedIcon.SetActive(false);
			}
		}

		/// <summary>
		/// Maps star ratings 1 to 5 to rank icons. Any other value, such as 0 or 6, falls back to
		/// the plain chef icon; for example, rating 3 returns the head chef icon.
		/// </summary>
		public string GetStarImage()
		{
			string imgStr = string.Empty;

			imgStr = "assets/images/ui_graphics/common/chef_icon.png";

			switch (SCUserDetailsManager.Instance.GetStarRating())
			{
			case 1:
				imgStr = "assets/images/ui_graphics/common/station_chef_icon.png";
				break;
			case 2:
				imgStr = "assets/images/ui_graphics/common/sous_chef_icon.png";
				break;
			case 3:
				imgStr = "assets/images/ui_graphics/common/head_chef_icon.png";
				break;
			case 4:
				imgStr = "assets/images/ui_graphics/common/executive_chef_icon.png";
				break;
			case 5:
				imgStr = "assets/images/ui_graphics/common/star_chef_icon.png";
				break;
			default:
				imgStr = "assets/images/ui_graphics/common/chef_icon.png";
				break;
			}

			return imgStr;
		}

		public void GameLoadingCompleted()
		{
			// Acts only when the HUD and like button are active. It restarts the bounce animation
			// from a fresh load and then resumes it, since initialization left it paused.
			if(gameObject.activeSelf && mMenuHudLikeButton != null && mMenuHudLikeButton.gameObject.activeSelf )
			{
				mMenuHudLikeButton.gameObject.RemoveAllChilds();
				LoadLikeButtonAnimation("ui/like_bounce_anim",false,BounceAnimationDidEnd);
				mLikeBtnAnimEle.ResumeAnimations();
			}
		}

		/// <summary>
		/// Clears the like button's children before loading, so reloads replace the old animation
		/// objects instead of stacking new ones on them.
		/// </summary>
		public void LoadLikeButtonAnimation(string inAnim, bool shouldLoop, AnimationDidEndSelector inSelector)
		{
			mMenuHudLikeButton.gameObject.RemoveAllChilds();
			mLikeBtnAnimEle = AnimationManager.Instance().LoadAnimationForElement( mMenuHudLikeButton.gameObject, inAnim, string.Empty , "assets/images/ui_graphics/social_scene", shouldLoop, 1, inSelector );
		}
		
		/// <summary>
		/// When the one-shot bounce finishes, the looping like animation replaces it and has no end
		/// callback.
		/// </summary>
		public void BounceAnimationDidEnd( object inObject )
		{
			LoadLikeButtonAnimation("ui/like_anim",true,null);
		}
		/// <summary>
		/// Runs when the ribbon blast from a like ends. It counts the like as a bot like when
		/// visiting a bot's restaurant and as a friend like otherwise, then calls
		/// ShowRestaurantLikeTrophy with false.
		/// </summary>
		public void RibbonBlastAnimDidEnd( object inObject )
		{
			SCUserInterfaceManager.Instance().GetUserInterfaceScene().SpecialAnimDidEnd(inObject);
			if(SCUserSceneManager.Instance().GetCurrentUserScene() != SCUserSceneTag.eSCUserSceneSelf &&
			   SCBotConfigManager.Instance().CheckIsBotId( SCUserDetailsManager.Instance.GetFaceBookInfo().mFaceBookID ) == true)
			{
				SCUserDetailsManager.Instance.SetBotRestaurantLikes( SCUserDetailsManager.Instance.GetBotRestaurantLikes() + 1 );
			}
			else
			{
				SCUserDetailsManager.Instance.SetFriendRestaurantLikes( SCUserDetailsManager.Instance.GetFriendRestaurantLikes() + 1 );
			}
			SCGameObjectManager.Instance.ShowRestaurantLikeTrophy(false);
		}

		/// <summary>
		/// inElement serves only as a null check. The text is set to alpha 0, faded in over 0.3
		/// seconds, held for 3 seconds, faded out over 0.3 seconds and then deactivated.
		/// </summary>
		public void ShowAlertText( GameObject inElement, string inTextKey )
		{
			if(inElement != null)
			{
				SCTextConfigManager.Instance().ApplyTextToTextComponent( mMenuHudAlertText, "neighbour_menu_liked", false, false, false );
				mMenuHudAlertText.gameObject.SetActive(true);
				// White is applied first, so the colour's RGB is reset before its alpha is zeroed
				// for the fade-in.
				mMenuHudAlertText.color = Color.white;
				mMenuHudAlertText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(inTextKey, string.Empty)) ;
				Color clr = mMenuHudAlertText.color;
				clr.a = 0.0f;
				mMenuHudAlertText.color = clr;
				mAlertTextRectTrans = mMenuHudAlertText.gameObject.GetComponent<RectTransform>();
				LeanTween.alpha(mAlertTextRectTrans, 1.0f, 0.3f ) .setEase( LeanTweenType.easeInCubic );
				
				LeanTween.delayedCall(3.0f, ()=>{LeanTween.alpha(mAlertTextRectTrans, 0.0f, 0.3f ) .setEase( LeanTweenType.easeInCubic ).setOnComplete(()=>{AlertTextFadeAnimDidEnd(null);});});
			}
		}

		/// <summary>
		/// Kept as a field so the delayed fade-out lambda can reach the same RectTransform later.
		/// </summary>
		private RectTransform mAlertTextRectTrans;
		public void AlertTextFadeAnimDidEnd( object inObject )
		{
			mMenuHudAlertText.gameObject.SetActive(false);
		}
		#endregion

		#region button handlers
		public void OnClickFriendAdd()
		{
			// A follow goes ahead only while the temporary count is below the configured maximum.
			// With a maximum of 3 and a count of 2, the follow runs and the count becomes 3; the
			// next tap shows the limit message instead. A maximum of 0 always shows the message.
			int maxCount = SCGameVariablesConfigManager.Instance ().GetMaxRandomFrndCnt ();
			int curCount = SCUserDetailsManager.Instance.GetRandomFrdTempCount ();
			if (curCount < maxCount) 
			{
				SCUserStateManager.Instance.FollowRandomChef ();
				// The HUD refreshes right after the follow, before the counter is increased and
				// the event is sent.
				UpdateWithValues ();

				SCUserDetailsManager.Instance.IncreaseRandomFrdTempCount ();
				SCEventManager.Instance.SendRandomChefFriendAddedEvent ();
			}
			else 
			{
				ShowRanFrdMaxLimitTextAnimation ();
			}
				
		}

		public void OnClickLikeButton()
		{
			// A repeat tap only shows the already-liked alert. A first like plays the ribbon blast
			// on the liked icon, records the like, refreshes the HUD and sends an event with the
			// visitor's level.
			if(SCRestaurantLikeManager.Instance.HasLikedRestaurant(SCUserStateManager.Instance.GetGameId()) == true)
			{
				ShowAlertText( mMenuHudLikedIcon, "ALRDY_LKD");
			}
			else
			{
				AnimationManager.Instance().LoadAnimationForElement(mMenuHudLikedIcon, "ui/ribbon_blast_anim",string.Empty, string.Empty, false, 1,RibbonBlastAnimDidEnd);
				ShowAlertText( mMenuHudLikedIcon, "LKD");
				SCRestaurantLikeManager.Instance.LikeRestaurant();
				UpdateWithValues();
				SCEventManager.Instance.SendLikeRestaurantEvent((int)SCUserDetailsManager.Instance.GetCurrentUserLevelNumber());
			}
		}
		
		public void OnClickUnfriendButton()
		{
			// The unfriend event is sent before the unfollow, while the state still reflects the
			// friendship.
			SCEventManager.Instance.SendUnfriendEvent((int)SCUserDetailsManager.Instance.GetCurrentUserLevelNumber());
			SCUserStateManager.Instance.UnFollowRandomChef();
			UpdateWithValues();
		}

		public void OnClickMailBoxControl()
		{
			// The tutorial handler sees each tap first; the mail box dialog opens only when it
			// returns false. The chef circle and home handlers follow the same pattern.
			bool showDialog = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback((uint)NeighbourMenuHudTags.eSCNeighbourMenuHudMailBoxControl);
			if( showDialog == false )
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene.ShowMailBoxDialog();
			}
		}

		public void OnClickChefCircleControl()
		{
			bool showDialog = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback((uint)NeighbourMenuHudTags.eSCNeighbourMenuHudChefCircleControl);
			if( showDialog == false )
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowChefCircleScene(1,0);
			}
		}
		
		public void OnClickHomeButton()
		{
			bool showDialog = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback((uint)NeighbourMenuHudTags.eSCNeighbourMenuHudHomeControl);
			if( showDialog == false )
			{
				((Component)Neuron.CSceneManager.Instance().CurrentScene()).gameObject.GetComponent<SCMainScene>().LoadTempIntroScene();
				
				LeanTween.delayedCall(0.1f, ()=> 
				{
					SCUserStateManager.Instance.UnloadUserState(true);
					SCUserStateManager.Instance.ReturnFromOthersProfileVisit();
					
					SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
					userInterfaceScene.mInterfaceScene.gameObject.SetActive(false);
					SceneHandler.Instance().mTopMenu.gameObject.SetActive(false);
					userInterfaceScene.RemoveFriendRestaurant();
				});
			}
		}

		public void UpdateChefCircleIcon()
		{

		}
		#endregion
	
		#region RanFrdMax Animation
		/// <summary>
		/// Resets alpha to 1, because the previous run left it at 0.01. The text jumps to the
		/// panel's local position and slides back to its stored Y over 2 seconds, then
		/// RanFrdMaxLimitTexAnimEnd fades it out.
		/// </summary>
		public void ShowRanFrdMaxLimitTextAnimation()
		{
			mRandFrndMaxText.gameObject.SetActive(true);
			Color maxTextClr = mRandFrndMaxText.color;
			maxTextClr.a = 1.0f;
			mRandFrndMaxText.color = maxTextClr;
			Vector3 pos = mMenuHudPanel.transform.localPosition;

			mRandFrndMaxText.transform.localPosition = pos;
			SCTextConfigManager.Instance().ApplyTextToTextComponent( mRandFrndMaxText, "ran_frd_max_lmt", false, false, false );
			int maxCnt = SCGameVariablesConfigManager.Instance().GetMaxRandomFrndCnt();
			// The singular key is used when the maximum is exactly 1; the plural key gets the
			// count formatted into it.
			string msg = CLocalizationManager.Instance().GetLocalizedStringForKey(maxCnt==1? "RAN_FRD_MAX_LMT_SNGL" : "RAN_FRD_MAX_LMT", string.Empty);
			string  txt = CUtilities.CStringWithFormat(msg, maxCnt);
			mRandFrndMaxText.SetText(txt);
			LeanTween.moveLocalY(mRandFrndMaxText.gameObject, mRndFrndMaxTextOrgnYPos, 2.0f).setEase(LeanTweenType.easeOutSine).setOnComplete(()=>{RanFrdMaxLimitTexAnimEnd(null);});
		}
		
		public void RanFrdMaxLimitTexAnimEnd(object inAnimation)
		{
			// Fades to alpha 0.01 over 0.9 seconds and then deactivates the text.
			LeanTween.alpha(mRandFrndMaxText.GetComponent<RectTransform>(), 0.01f, 0.9f).setOnComplete(()=>{
				mRandFrndMaxText.gameObject.SetActive(false);
			});
		}

		public void RemoveAllAnimationFromHomeButton()
		{
			mMenuHudHomeControl.gameObject.RemoveAllAnimations();
		}

		/// <summary>
		/// Only one help icon is shown even when several request types are present. The order is
		/// cooking, then watering, then catering. Only the dictionary's keys are checked, not their
		/// counts.
		/// </summary>
		public void UpdateHelpRequestStatus(	Dictionary<int,int> inhelpCountDict	)
		{
			mWateringHelpIcon.SetActive(false);
			mCookingHelpIcon.SetActive(false);
			mCateringHelpIcon.SetActive(false);

            //cooking help
            if (inhelpCountDict.ContainsKey((int)SCHelpRequestType.eSCHelpRequestTypeCooking)) 
            {
                mCookingHelpIcon.SetActive(true);
            }
            //watering help
            else if (inhelpCountDict.ContainsKey((int)SCHelpRequestType.eSCHelpRequestTypeWatering)) 
            {
                mWateringHelpIcon.SetActive(true);
            }
            //catering help
            else if (inhelpCountDict.ContainsKey((int)SCHelpRequestType.eSCHelpRequestTypeCatering)) 
            {
                mCateringHelpIcon.SetActive(true);
            }
		}
		#endregion
	}
}

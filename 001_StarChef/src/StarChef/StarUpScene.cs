/*
 * Runs the celebration dialog shown when the player's star rating goes up. DialogShowWillStart
 * calls SetUpStarUpScene, which hides every element. A chain of 0.2-second delayed calls then
 * reveals the header, the background and finally the star pop animation. When that animation ends,
 * StarAnimEnded reads the current star rating, shows the number, fills up to two reward slots from
 * the star rating config, sets their localized labels and shows the designation badge for that
 * rating. CloseDialog and HideDialog both notify the tutorial, offer the chef-hats reward when one
 * is set, refresh the game screen for the new rating and check the share dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using Neuron;
using System.Collections.Generic;
using System;
namespace StarChef
{
	public class StarUpScene : DialogScene 
	{
		public GameObject mBg;
		

		public Text mStarUpNumText;
		public Text mStarUpDescText;
		public Text mFabText;
		public Text mUnlockedText;
		public Text mUnlockedNameText;
		
	    public Text mHeaderText;

		public Text mUnlockedItemNameOne;
		public Text mUnlockedItemNameTwo;
		public Text mUnlockedItemNameThree;
		public Text mNewText1;
		public Text mNewText2;
		public Text mNewText3;

		/// <summary>
		/// Sparkle objects shown one at a time by UpdateSparklePosition; SetUpStarUpScene turns all
		/// of them off.
		/// </summary>
		public List<GameObject> mSparkleAnimList;
		public Image mChefDesignationBadge;

		/// <summary>
		/// Position in mSparkleAnimList of the active sparkle; reset to 0 in Awake and advanced
		/// modulo the list length.
		/// </summary>
		private int mSparkleIndex;

		public GameObject mStarPopAnim;

		public Image mStarGlowAnim1;
		public Image mStarGlowAnim2;
		public Image mStarGlowAnim3;

		/// <summary>
		/// Reward slots: slot 2 holds the rating's unlocked item, slot 3 its deco item when both
		/// exist, and slot 1 the deco item when it is the only unlock.
		/// </summary>
		public Image mStarReward1;
		public Image mStarReward2;
		public Image mStarReward3;

		/// <summary>
		/// Labels for slots 2 and 3, written only when both unlocks exist; a single unlock writes
		/// mUnlockedItemNameOne instead.
		/// </summary>
		public Text mStarRewardText2;
		public Text mStarRewardText3;

		/// <summary>
		/// Read by CloseDialog and HideDialog; when non-null its id selects a chef-hats config
		/// entry whose collectible entity is offered through the reward collect dialog.
		/// </summary>
		private SCRewardItemInfo mChefHatsRewardItemInfo;
		
		// Use this for initialization
		void Start () 
		{
			CanCloseDialogForOutsideTap = true;
		}
		
		// Update is called once per frame
		void Update () 
		{
			
		}
		
		public override void Awake()
		{
			base.Awake();

			mSparkleIndex = 0;

            mChefHatsRewardItemInfo = null;

			if (mChefHatsRewardItemInfo == null && SCUserDetailsManager.Instance.GetCurrentLevelNumber() >= SCGameVariablesConfigManager.Instance().GetChefHatsLevel())
			{
				SCStarRating lStarRating = SCStarRatingConfigManager.Instance().GetStarRatingDetails(SCUserDetailsManager.Instance.GetStarRating());
			}

			// Seeds each label from the text config by key; the three unlocked-name labels and
			// both reward labels share one key, and StarAnimEnded may later overwrite them with
			// item names.
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mStarUpNumText, "star_up_num", true);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mStarUpDescText, "star_up_desc", false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mFabText, "star_up_fab", false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mUnlockedItemNameOne, "star_up_unlocked_name", false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mUnlockedItemNameTwo, "star_up_unlocked_name", false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mUnlockedItemNameThree, "star_up_unlocked_name", false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeaderText, "star_up_hdr", false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mStarRewardText2, "star_up_unlocked_name", false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mStarRewardText3, "star_up_unlocked_name", false);
		}
		
		public override void SetupScene()
		{
			base.SetupScene();
		}
		
		public override void DialogShowWillStart(object inObject)
		{
			base.DialogShowWillStart(inObject);

			// Resets the layout and starts the reveal chain; the two sound effects then play
			// alongside it.
			SetUpStarUpScene();

			SCAudioManager.SC_PLAY_SFX("crowd_01_cheers_applause_03");
			SCAudioManager.SC_PLAY_SFX("smooth_flourish_05_48k");
		}

		/// <summary>
		/// Hides every animated element so the reveal chain starts from an empty dialog; all reward
		/// slots start hidden, so only the slots a given rating unlocks become visible.
		/// </summary>
		public void SetUpStarUpScene()
		{
			for (int lIndex = 0; lIndex < mSparkleAnimList.Count; lIndex++)
			{
				mSparkleAnimList[lIndex].SetActive(false);
			}

			mBg.SetActive(false);
			mFabText.gameObject.SetActive(false);
			mStarUpDescText.gameObject.SetActive(false);
			mStarUpNumText.gameObject.SetActive(false);
			mStarReward2.gameObject.SetActive(false);
			mStarReward3.gameObject.SetActive(false);
			mChefDesignationBadge.gameObject.SetActive(false);
			mUnlockedNameText.gameObject.SetActive(false);
			mStarPopAnim.SetActive(false);
			mHeaderText.gameObject.SetActive(false);

			mStarGlowAnim2.gameObject.SetActive(false);
			mStarGlowAnim3.gameObject.SetActive(false);
			mStarGlowAnim1.gameObject.SetActive(false);

			mStarReward1.gameObject.SetActive(false);

			ShowStarUpHeading();
		}

		public override void CloseDialog()
		{
			// Order of steps: tutorial callback, optional reward dialog, game screen refresh for
			// the new rating, share dialog check, and the base close last.
			SCTutorialManager.Instance().GetTutorialHandler().StarUpCloseTappedCallback();

            // The reward dialog appears only when the reward info, its chef-hats config entry and
            // the collectible entity are all found; any missing link skips it without error.
            if (mChefHatsRewardItemInfo != null)
            {
                SCChefHatsInfo lChefHatsInfo = SCChefHatsConfigManager.Instance.GetChefHatsInfoWithId(mChefHatsRewardItemInfo.GetId());
                if (lChefHatsInfo != null)
                {
                    SCGameEntity lSCGameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)lChefHatsInfo.GetCollectibleEntityId());

                    if (lSCGameEntity != null)
                    {
                        SCUserInterfaceScene lUserInterface = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                        lUserInterface.ShowVideoAdRewardCollectDialog(lSCGameEntity.GetEntityID(), mChefHatsRewardItemInfo.GetAmount(), false, false);
                    }
                }
            }

			SCUserInterfaceManager.Instance().GetGameScene().UpdateGameScreenForStarUp();
			SCUserInterfaceManager.Instance().GetUserInterfaceScene().CheckAndShowFBStarUpShareDialog();
			base.CloseDialog();
		}

		/// <summary>
		/// Animation-complete callback that moves the sparkle along. With three sparkles and index
		/// 2, object 2 is hidden, the index wraps to 0 and object 0 plays the sparkle animation
		/// with this method as its callback, so the cycle repeats. An empty list stops it.
		/// </summary>
		public void UpdateSparklePosition(object inObject)
		{
			if (mSparkleAnimList.Count > 0)
			{
				mSparkleAnimList[mSparkleIndex].SetActive(false);
				mSparkleIndex = (mSparkleIndex + 1) % mSparkleAnimList.Count;
				mSparkleAnimList[mSparkleIndex].SetActive(true);
				AnimationManager.Instance().LoadAnimationForElement(mSparkleAnimList[mSparkleIndex], "ui/sparkle_anim", string.Empty, "assets/images/ui_graphics/level_up", false, 1, UpdateSparklePosition);
			}
		}

		/// <summary>
		/// Completion callback of the star pop; the rating comes from user details, not the
		/// argument, so user details must already hold the new rating.
		/// </summary>
		public void StarAnimEnded(object inObject)
		{
			uint lNumberOfStars = 0;
			lNumberOfStars = SCUserDetailsManager.Instance.GetStarRating();
			mStarUpNumText.SetText(lNumberOfStars.ToString());
			mStarUpNumText.gameObject.SetActive(true);

			string lNewItemOne = string.Empty;
			string lNewItemTwo = string.Empty;
			string lNewItemThree = string.Empty;

			SCStarRating lStarRating = SCStarRatingConfigManager.Instance().GetStarRatingDetails(lNumberOfStars);
			// The unlocked item always goes to slot 2 and its name to lNewItemTwo; a decorative
			// entity is also recorded as unlocked in the game state.
			if (lStarRating != null && lStarRating.GetUnlockedItemID() > 0)
			{
				SCGameEntity lGameEntity = SCGameEntityManager.Instance.GetGameEntity(SCStarRatingConfigManager.Instance().GetStarRatingDetails(lNumberOfStars).GetUnlockedItemID());

				lNewItemTwo = lGameEntity.GetEntityName();

				mStarReward2.gameObject.SetActive(true);

				// Records each loaded texture's name in mLoadedTextureNames once, skipping null
				// results and names already listed.
				SCGameObjectManager.Instance.FillItemForElement(mStarReward2, lGameEntity.GetEntityType(), (int)lGameEntity.GetEntityID(), true, (tObj) => 
				{
					if(mLoadedTextureNames != null && tObj != null && !mLoadedTextureNames.Contains(tObj.name))
					{
						mLoadedTextureNames.Add(tObj.name);
					}
				} );

				if (lGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative)
				{
					SCGameStateManager.Instance.AddToUnlockedEntities((int)lGameEntity.GetEntityID());
				}
			}


			// The deco item's slot depends on the unlocked item. If both exist, the deco item goes
			// to slot 3 beside slot 2. If it is the only unlock, it goes to slot 1, and its name
			// is copied to lNewItemOne so the label check below passes.
			if (lStarRating != null && lStarRating.GetUnlockedDecoItemID() > 0)
			{
				SCGameEntity lGameEntity = SCGameEntityManager.Instance.GetGameEntity(SCStarRatingConfigManager.Instance().GetStarRatingDetails(lNumberOfStars).GetUnlockedDecoItemID());

				lNewItemThree = lGameEntity.GetEntityName();

				if (SCStarRatingConfigManager.Instance().GetStarRatingDetails(lNumberOfStars).GetUnlockedItemID() > 0)
				{
					mStarReward3.gameObject.SetActive(true);
					// Slot 3's image color is set to clear before it is filled.
					mStarReward3.GetComponent<Image>().color = Color.clear;
					SCGameObjectManager.Instance.FillItemForElement(mStarReward3, lGameEntity.GetEntityType(), (int)lGameEntity.GetEntityID(), true, (tObj) => 
					{
						if(mLoadedTextureNames != null && tObj != null && !mLoadedTextureNames.Contains(tObj.name))
						{
							mLoadedTextureNames.Add(tObj.name);
						}
					} );
					if (lGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative)
					{
						SCGameStateManager.Instance.AddToUnlockedEntities((int)lGameEntity.GetEntityID());
					}
				}
				else
				{
					mStarReward1.gameObject.SetActive(true);
					lNewItemOne = lNewItemThree;
					SCGameObjectManager.Instance.FillItemForElement(mStarReward1, lGameEntity.GetEntityType(), (int)lGameEntity.GetEntityID());
					if (lGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative)
					{
						SCGameStateManager.Instance.AddToUnlockedEntities((int)lGameEntity.GetEntityID());
					}
					// Keeps glows 2 and 3 hidden for the single-slot layout.
					mStarGlowAnim2.gameObject.SetActive(false);
					mStarGlowAnim3.gameObject.SetActive(false);
				}
			}

			// Item names are localized before display. Example: only item A gives
			// mUnlockedItemNameOne the localized A. Item A plus deco item B puts A and B in reward
			// labels 2 and 3, each with the "NEW_CAP" text.
			if (lNewItemOne.Length > 0 || lNewItemTwo.Length > 0)
			{
				string lItem1 = CLocalizationManager.Instance().GetLocalizedStringForKey(lNewItemTwo);
				string lItem2 = CLocalizationManager.Instance().GetLocalizedStringForKey(lNewItemThree);

				if (lNewItemTwo.Length > 0 && lNewItemThree.Length > 0)
				{
					mStarRewardText2.SetText(lItem1);
					mStarRewardText3.SetText(lItem2);
					mNewText2.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("NEW_CAP"));
					mNewText3.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("NEW_CAP"));
				}
				else
				{
					// Single unlock: only that item's name goes into slot 1's label.
					mUnlockedItemNameOne.SetText(lNewItemTwo.Length > 0 ? lItem1 : lItem2);
					mNewText1.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("NEW_CAP"));
				}
			}

			// Badge icons in ascending order, indexed by star rating minus one: a rating of 3
			// selects head_chef_icon.png and 5 selects star_chef_icon.png.
			List<string> lChefDesignationIcons = new List<string>();
			lChefDesignationIcons.Add("assets/images/ui_graphics/common/station_chef_icon.png");
			lChefDesignationIcons.Add("assets/images/ui_graphics/common/sous_chef_icon.png");
			lChefDesignationIcons.Add("assets/images/ui_graphics/common/head_chef_icon.png");
			lChefDesignationIcons.Add("assets/images/ui_graphics/common/executive_chef_icon.png");
			lChefDesignationIcons.Add("assets/images/ui_graphics/common/star_chef_icon.png");

			mChefDesignationBadge.gameObject.SetActive(true);
			UIUtilities.FillImage(mChefDesignationBadge, lChefDesignationIcons[(int)(lNumberOfStars - 1)]);
			// The same path is also stored as the badge's localized image path.
			mChefDesignationBadge.gameObject.SetLocalizedImagePath(lChefDesignationIcons[(int)(lNumberOfStars - 1)]);

			// The fab and description texts appear last, after the number, rewards and badge.
			mFabText.gameObject.SetActive(true);
			mStarUpDescText.gameObject.SetActive(true);
		}

		/// <summary>
		/// Callback version of closing. It runs the tutorial callback, the reward check, the
		/// screen update and the share check once, closing through the base dialog.
		/// </summary>
		public void HideDialog(object inObject)
		{
			SCTutorialManager.Instance().GetTutorialHandler().StarUpCloseTappedCallback();

            if (mChefHatsRewardItemInfo != null) {

                SCChefHatsInfo lChefHatsInfo = SCChefHatsConfigManager.Instance.GetChefHatsInfoWithId(mChefHatsRewardItemInfo.GetId());

                if (lChefHatsInfo != null)
                {
                    SCGameEntity lSCGameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)lChefHatsInfo.GetCollectibleEntityId());

                    if (lSCGameEntity != null)
                    {
                        SCUserInterfaceScene lUserInterface = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                        lUserInterface.ShowVideoAdRewardCollectDialog(lSCGameEntity.GetEntityID(), mChefHatsRewardItemInfo.GetAmount(), false, false);
                    }
                }
            }

            // Unlike CloseDialog, the base close runs here before the game screen update and the
            // share dialog check.
            base.CloseDialog();

			SCUserInterfaceManager.Instance().GetGameScene().UpdateGameScreenForStarUp();
			SCUserInterfaceManager.Instance().GetUserInterfaceScene().CheckAndShowFBStarUpShareDialog();
		}

		public void ShowStars()
		{

		}

		/// <summary>
		/// First step of the reveal: the header shows now, the background after 0.2 seconds, and
		/// the star pop 0.2 seconds later, about 0.4 seconds after the header.
		/// </summary>
		public void ShowStarUpHeading()
		{
			mHeaderText.gameObject.SetActive(true);

			LeanTween.delayedCall(0.2f, () => ShowStarUpBg());
		}

		public void ShowStarUpBg()
		{
			mBg.SetActive(true);
			LeanTween.delayedCall(0.2f, () => ShowStarUpNumberAnimation());
		}

		public void ShowStarUpNumberAnimation()
		{
			mStarPopAnim.SetActive(true);

			// The star pop object's own Image, when present, is disabled before the animation
			// loads onto the object; StarAnimEnded is passed as the completion callback.
			if (mStarPopAnim.GetComponent<Image>() != null)
			{
				mStarPopAnim.GetComponent<Image>().enabled = false;
			}

			AnimationManager.Instance().LoadAnimationForElement(mStarPopAnim, "ui/star_pop_anim", string.Empty, "assets/images/ui_graphics/gameplay_scene", false, 1, StarAnimEnded);
		}
	}
}

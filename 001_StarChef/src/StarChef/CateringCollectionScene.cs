/*
 * Shows the rewards of a finished catering order (coins, XP and chef hats) and hands them to the
 * player as they fly out. A caller stores the values with SetCoinAndXpValue before SetupScene
 * displays them. Closing, including by an outside tap, does not close at once: CloseDialog runs
 * CollectXpAndCoin, which starts one collection animation per reward through the user interface
 * scene and hides the panel. Each animation's end callback grants and reports its reward and
 * counts itself in mAnimIndex. The callback that brings the count to three opens the catering
 * bonus collection scene for mTruckId and then closes the dialog through the base class.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using StarChef;

namespace StarChef
{
	public class CateringCollectionScene : DialogScene 
	{
		public GameObject mStarGlowAnim1;
		public GameObject mStarGlowAnim2;
		public GameObject mStarGlowAnim3;

		public Text mGiftHeaderText;
		public Text mXpValueText;
		public Text mCoinValueText;
		public Text mChefHatValueText;

		public GameObject mXpIcon;
		public GameObject mCoinIcon;
		public GameObject mChefHatIcon;

		int mCoinVal;
		int mXpVal;
		int mChefHatsId;
		int mChefHatsVal;
		
		int mBonusCoinVal;
		int mBonusXpVal;
		
		/// <summary>
		/// Used only to open the catering bonus collection scene once the finished-animation count
		/// reaches three.
		/// </summary>
		int mTruckId;

    /// <summary>
    /// True until collection starts; it keeps a repeated close request from starting the animations
    /// again, which would grant the rewards twice through their callbacks.
    /// </summary>
    bool mCanClose;
		/// <summary>
		/// Counts finished collection animations: coin, XP and chef hat each add one, and the
		/// callback that makes it 3 ends the dialog.
		/// </summary>
		int mAnimIndex;

		//***** Unity Methods *****
		public override void Awake()
		{
			base.Awake();

			mCoinVal = 0;
			mXpVal = 0;
			mChefHatsId = 0;
			mChefHatsVal = 0;
			mBonusCoinVal = 0;
			mBonusXpVal = 0;
			mTruckId = 0;
      mCanClose = true;
			mAnimIndex = 0;

			CanCloseDialogForOutsideTap = true;
	    }
	    
    	public override void SetupScene()
    	{
      		base.SetupScene();
			
			// Without config info for the id, the chef hat icon keeps whatever image it already
			// has.
			SCChefHatsInfo _chefHatsInfo = SCChefHatsConfigManager.Instance.GetChefHatsInfoWithId(mChefHatsId);
			if(_chefHatsInfo != null)
			{
				UIUtilities.FillImage(mChefHatIcon.GetComponent<Image>(), _chefHatsInfo.GetIconPath() );
			}
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mCoinValueText, "cat_collec_coin", true, false, false);
			// The n0 format groups digits and drops decimals, so 12500 shows as 12,500 under an
			// English culture.
			mCoinValueText.SetText( string.Format("{0:n0}", mCoinVal) );

			SCTextConfigManager.Instance().ApplyTextToTextComponent(mXpValueText, "cat_collec_xp", true, false, false);
			// Color if value has been bonused
			if(SCAcademyManager.Instance().GetBonusPerForEntityWithId(6023) > 0)
			{
				mXpValueText.SetTextMaterial("Materials/UI_Green_FontMat");
			}
			mXpValueText.SetText( string.Format("{0:n0}", mXpVal) );
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mChefHatValueText, "cat_collec_chf_hats", true, false, false);
			// Chef hats show as a plain number, without digit grouping.
			mChefHatValueText.SetText( ""+mChefHatsVal );

			SCTextConfigManager.Instance().ApplyTextToTextComponent( mGiftHeaderText, "cat_collec_bons", false, false, false );
			mGiftHeaderText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey("CAT_COLL_BONS") );

			AnimationManager.Instance().LoadAnimationForElement(mStarGlowAnim1, "ui/star_glow_anim", string.Empty, "assets/images/ui_graphics/level_up");
			AnimationManager.Instance().LoadAnimationForElement(mStarGlowAnim2, "ui/star_glow_anim", string.Empty, "assets/images/ui_graphics/level_up");
			AnimationManager.Instance().LoadAnimationForElement(mStarGlowAnim3, "ui/star_glow_anim", string.Empty, "assets/images/ui_graphics/level_up");

			mStarGlowAnim1.SetActive(true);
			mStarGlowAnim2.SetActive(true);
			mStarGlowAnim3.SetActive(true);

			mGiftHeaderText.gameObject.SetActive(true);
			mXpValueText.gameObject.SetActive(true);
			mCoinValueText.gameObject.SetActive(true);
			mChefHatValueText.gameObject.SetActive(true);
			mXpIcon.SetActive(true);
			mCoinIcon.SetActive(true);
			mChefHatIcon.SetActive(true);
      
      // Re-armed on every setup so a reused dialog can collect again.
      mCanClose = true;
    }
	
    /// <summary>
    /// Must run before SetupScene, which reads these values; the chef hat id also picks the icon
    /// shown and the kind of hat granted.
    /// </summary>
    public void SetCoinAndXpValue( int inCoinVal, int inXpVal, int inChefHatsId, int inChefHatsVal, int inTruckId )
    {
    	mCoinVal = inCoinVal;
      	mXpVal = inXpVal;
		mChefHatsId = inChefHatsId;
		mChefHatsVal = inChefHatsVal;
	
		mTruckId = inTruckId;
    }
    
    /// <summary>
    /// Replaces the base close: the real close happens later, in a collection callback or in
    /// CheckForLevelUp. Outside-tap closing is turned off once collection has started.
    /// </summary>
    public override void CloseDialog()
    {
    	if (mCanClose)
    	{
      		CollectXpAndCoin();
      		CanCloseDialogForOutsideTap = false;
		}
	}

	public override void DialogShowComplete(object inObject)
	{
		base.DialogShowComplete(inObject);
	}

	/// <summary>
	/// Places the header one screen width to the left of its resting x, slides it back over one
	/// second with a quadratic ease-out, then calls ShowXpAndCoins.
	/// </summary>
	public void BringBonusTextFromLeft()
	{
		mGiftHeaderText.gameObject.SetActive(true);
		Vector3 getTimePosition1 = mGiftHeaderText.transform.localPosition;
		Vector3 getTimePosition2 = getTimePosition1;
		getTimePosition2.x = -SCUserInterfaceManager.Instance().GetUIScreenSize().width;

		mGiftHeaderText.transform.localPosition = getTimePosition2;
		
		LeanTween.moveLocalX(mGiftHeaderText.gameObject, getTimePosition1.x, 1.0F).setEase( LeanTweenType.easeOutQuad ).setOnComplete(() =>
			{
				ShowXpAndCoins();
			});
	}

	public void ShowXpAndCoins()
	{
		mCoinIcon.SetActive(true);
		// Only the coin bounce has a completion callback; it switches the star glows back on.
		AnimationManager.Instance().LoadGuideAnimationForElement(mCoinIcon, "guide/attribute_bounce", false, BringTimeBonusTextFromRight);
		mXpIcon.SetActive(true);
		AnimationManager.Instance().LoadGuideAnimationForElement(mXpIcon, "guide/attribute_bounce", false, null);
		mChefHatIcon.SetActive(true);
		AnimationManager.Instance().LoadGuideAnimationForElement(mChefHatIcon, "guide/attribute_bounce", false, null);


		mCoinValueText.gameObject.SetActive(true);
		AnimationManager.Instance().LoadGuideAnimationForElement(mCoinValueText.gameObject, "guide/attribute_bounce", false, null);
		mXpValueText.gameObject.SetActive(true);
		AnimationManager.Instance().LoadGuideAnimationForElement(mXpValueText.gameObject, "guide/attribute_bounce", false, null);
		mChefHatValueText.gameObject.SetActive(true);
		AnimationManager.Instance().LoadGuideAnimationForElement(mChefHatValueText.gameObject, "guide/attribute_bounce", false, null);

      	mCanClose = true;
	}

	public void BringTimeBonusTextFromRight(System.Object obj)
	{
		mStarGlowAnim1.SetActive(true);
		mStarGlowAnim2.SetActive(true);
		mStarGlowAnim3.SetActive(true);
	}

	/// <summary>
	/// Animations start from the icons' current positions before the panel is hidden, and mCanClose
	/// drops so later close requests are ignored.
	/// </summary>
	public void CollectXpAndCoin()
	{
		if(mCoinIcon != null)
		{
			ShowCoinCollectionAnimation();
		}
		if(mXpIcon != null)
		{
			ShowXpCollectionAnimation();
		}
		if(mChefHatIcon != null)
		{
			ShowChefHatCollectionAnimation();
		}
		mStarGlowAnim1.SetActive(false);
		mStarGlowAnim2.SetActive(false);
		mStarGlowAnim3.SetActive(false);

		mGiftHeaderText.gameObject.SetActive(false);
		mXpValueText.gameObject.SetActive(false);
		mCoinValueText.gameObject.SetActive(false);
		mChefHatValueText.gameObject.SetActive(false);

    	mCanClose = false;
	}

	#region Activity Methods

	void ShowCoinCollectionAnimation()
	{
		Vector3 _itemPosition  = mCoinIcon.transform.position;
		SCUserInterfaceScene _userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
		// The coins are granted in the callback, not here; the icon is hidden as soon as the
		// flying copy starts.
		_userInterfaceScene.ShowCoinsCollectingAnimation(_itemPosition, mCoinVal, CoinCollectionFadeAnimationEnded);
		mCoinIcon.SetActive(false);
	}

	void CoinCollectionFadeAnimationEnded()
	{
		mAnimIndex++;
		SCAudioManager.SC_PLAY_SFX("sfx_coins_gain");
		// Coins are added only when their animation has ended, then reported as a coin source.
		SCUserDetailsManager.Instance.AddToCoinsCount(mCoinVal, false, false);
		SCEventManager.Instance.SendCoinSourcesByLevelEvent(8, mCoinVal);

		// Any of the three callbacks may finish last; whichever brings the count to 3 opens the
		// bonus scene and closes.
		if(mAnimIndex == 3)
		{
			SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowCateringBonusCollectionScene(mTruckId);
			base.CloseDialog();
		}
	}

	void ShowXpCollectionAnimation()
	{
		Vector3 _itemPosition  = mXpIcon.transform.position;
		SCUserInterfaceScene _userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
		_userInterfaceScene.ShowXpCollectingAnimation(_itemPosition, mXpVal, false, 0.0f, XpCollectionFadeAnimationEnded);
		mXpIcon.SetActive(false);
	}
	
	void XpCollectionFadeAnimationEnded()
	{
		mAnimIndex++;
		SCUserDetailsManager.Instance.AddXP(mXpVal);
		// Runs after AddXP so the level check sees XP that includes this reward.
		CheckForLevelUp();
		if(mAnimIndex == 3)
		{
			SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowCateringBonusCollectionScene(mTruckId);
			base.CloseDialog();
		}
	}
	
	void ShowChefHatCollectionAnimation()
	{
		Vector3 _itemPosition  = mChefHatIcon.transform.position;
		// The icon size is passed so the flying hats start at the icon's on-screen size.
		Vector2 _iconSize  = mChefHatIcon.GetComponent<RectTransform>().sizeDelta;
		SCUserInterfaceScene _userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
		_userInterfaceScene.ShowChefHatsCollectionAnimation( _itemPosition, 
															_iconSize,
															mChefHatsId,
															mChefHatsVal,
															ChefHatCollectionFadeAnimationEnded );
		mChefHatIcon.SetActive(false);
	}
	
	void ChefHatCollectionFadeAnimationEnded()
	{
		mAnimIndex++;
		
		// Hats are granted by id, so the id from SetCoinAndXpValue decides which kind the player
		// receives.
		SCUserDetailsManager.Instance.AddChefHats(mChefHatsId, mChefHatsVal);
		SCEventManager.Instance.SendChefHatSourceEvent(2, mChefHatsVal, mChefHatsId);
		SCEventManager.Instance.SendChefHatSourcesByLevelEvent(4, mChefHatsVal);
		
		if(mAnimIndex == 3)
		{
			SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowCateringBonusCollectionScene(mTruckId);
			base.CloseDialog();
		}
	}
	
	/// <summary>
	/// Acts only in the player's own scene and only when the current level has config. It reads the
	/// XP total and the level's goal before asking the user details to level up, then compares
	/// them. With a goal of 500 and 510 XP after this reward, the dialog closes at once.
	/// </summary>
	public void CheckForLevelUp()
	{
		int _currentLevel = (int)SCUserSceneManager.Instance().GetCurrentUserScene();
		if(_currentLevel == (int)SCUserSceneTag.eSCUserSceneSelf)
		{
			int _userLeveNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			
			SCGameLevel _currentLevelDetails = SCGameLevelConfigManager.Instance().GetDetailsOfLevel((uint)_userLeveNumber);
			if(_currentLevelDetails != null)
			{
				int _userXpCount = SCUserDetailsManager.Instance.GetXpCount();
				uint _remainingXpToNextLevel = _currentLevelDetails.GetGoalXP();
				
				SCUserDetailsManager.Instance.CheckForLevelUp();
				// When the XP with this reward meets the level goal, the dialog closes here,
				// before the remaining animations are counted.
				if(_userXpCount >= _remainingXpToNextLevel)
				{
					base.CloseDialog();
				}
			}
		}
	}

	#endregion
}
}

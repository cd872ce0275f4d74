/*
 * Shows the coins and XP earned for a filled catering container, coloring each value green when an
 * academy bonus applies to it. SetCoinAndXpValue stores the amounts, the per-container coin base
 * and the recipe id before SetupScene displays them. Closing runs CollectXpAndCoin once: it hides
 * the panel and starts the coin and XP fly animations. The coin side has no completion callback
 * and reports the recipe's bonus coins as coin-source events. The XP animation's end callback
 * checks for a level up, lets a visible catering order scene select recipes or containers again,
 * and closes the dialog through the base class.
 */
using UnityEngine;
using UnityEngine.UI;
using StarChef;

namespace StarChef
{
  public class CateringContainerCollectScene : DialogScene
  {
    public Text mCatCollectionCoinText;
    public Text mCatCollectionXpText;

    public Image mCoinIcon;
    public Image mXpIcon;

    public GameObject mGlowAnimOne;
    public GameObject mGlowAnimTwo;
    public GameObject mContainer;
    public GameObject mTick;

    int mCoinVal;
    int mXpVal;
    /// <summary>
    /// The base amount that the recipe's bonus percentages are applied to when reporting bonus
    /// coins.
    /// </summary>
    int mCoinPerContainer;
    int mRecipeId;

    /// <summary>
    /// Cleared by CollectXpAndCoin so only the first close request starts collection.
    /// </summary>
    bool mCanCollect;

    //***** Unity Methods *****
    public override void Awake()
    {
      base.Awake();
      mCoinVal = 0;
      mXpVal = 0;
      mCoinPerContainer = 0;
      mRecipeId = 0;
      mCanCollect = true;

      CanCloseDialogForOutsideTap = true;
    }
    
    public void SetCoinAndXpValue( int inCoinVal, int inXpVal, int coinPerContainer, int recipeId )
    {
      mCoinVal = inCoinVal;
      mXpVal = inXpVal;

      mCoinPerContainer = coinPerContainer;
      mRecipeId = recipeId;
    }
    
    public override void SetupScene()
    {
      base.SetupScene();

      SCTextConfigManager.Instance().ApplyTextToTextComponent(mCatCollectionCoinText, "cat_collec_coin", true, false, false);
      
      // The coin text turns green when the recipe's bonus percent, queried with both flags set, is
      // above zero.
      if(SCAcademyManager.Instance().GetBonusPercentForRecipe((uint)mRecipeId, true, true) >0 )
        mCatCollectionCoinText.SetTextMaterial("Materials/UI_Green_FontMat");

      mCatCollectionCoinText.SetText(""+mCoinVal );
      
      SCTextConfigManager.Instance().ApplyTextToTextComponent(mCatCollectionXpText, "cat_collec_xp", true, false, false);

      if(SCAcademyManager.Instance().GetBonusPerForEntityWithId(6023) > 0)
        mCatCollectionXpText.SetTextMaterial("Materials/UI_Green_FontMat");

      mCatCollectionXpText.SetText(""+mXpVal );

      AnimationManager.Instance().LoadAnimationForElement(mGlowAnimOne, "ui/star_glow_anim", string.Empty, "assets/images/ui_graphics/level_up");
      AnimationManager.Instance().LoadAnimationForElement(mGlowAnimTwo, "ui/star_glow_anim", string.Empty, "assets/images/ui_graphics/level_up");
     
      mCoinIcon.gameObject.SetActive(true);
      mXpIcon.gameObject.SetActive(true);
      
      mCatCollectionCoinText.gameObject.SetActive(true);
      mCatCollectionXpText.gameObject.SetActive(true);

      mGlowAnimOne.SetActive(true);
      mGlowAnimTwo.SetActive(true);

      mContainer.SetActive(true);
      mTick.SetActive(true);
    }

    /// <summary>
    /// No base close here; the dialog closes when the XP animation ends or in CheckForLevelUp.
    /// </summary>
    public override void CloseDialog()
    {
      if(mCanCollect)
      {
        CollectXpAndCoin();
      }
    }

    public void CollectXpAndCoin()
    {
      mCanCollect = false;
      mCatCollectionCoinText.gameObject.SetActive(false);
      mCatCollectionXpText.gameObject.SetActive(false);

      mGlowAnimOne.SetActive(false);
      mGlowAnimTwo.SetActive(false);
      mContainer.SetActive(false);
      mTick.SetActive(false);

      if(mCoinIcon != null)
      {
        ShowCoinCollectionAnimation();
      }

      if(mXpIcon != null)
      {
        ShowXpCollectionAnimation();
      }
    }
    
    #region Activity Methods
    void ShowCoinCollectionAnimation()
    {
        Vector3 _itemPosition  = mCoinIcon.transform.position;
        SCUserInterfaceScene _userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
        // Passed without a callback; the icon is hidden right away by calling the end handler
        // directly.
        _userInterfaceScene.ShowCoinsCollectingAnimation(_itemPosition, mCoinVal, null);
        CoinCollectionFadeAnimationEnded();

        int _getBonusPercent = SCAcademyManager.Instance().GetBonusPercentForRecipe((uint)mRecipeId, true, false);

        // Dividing by 100f keeps the fraction: 40 coins per container at a 12 percent bonus gives
        // 4.8, rounded to 5 and reported as event 15.
        int _bonusCoint = Mathf.RoundToInt(mCoinPerContainer * (_getBonusPercent/100f));
        
        if( _bonusCoint > 0 )
        {
            SCEventManager.Instance.SendCoinSourcesByLevelEvent(15, _bonusCoint);
        }
        
        // The second query swaps the flags, and its bonus is reported separately as event 17.
        _getBonusPercent = SCAcademyManager.Instance().GetBonusPercentForRecipe((uint)mRecipeId, false, true);
        _bonusCoint = Mathf.RoundToInt(mCoinPerContainer * (_getBonusPercent/100f));
        if( _bonusCoint > 0 )
        {
            SCEventManager.Instance.SendCoinSourcesByLevelEvent(17, _bonusCoint);
        }
    }
    
    void ShowXpCollectionAnimation()
    {
      Vector3 _itemPosition  = mXpIcon.transform.position;
      SCUserInterfaceScene _userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
      _userInterfaceScene.ShowXpCollectingAnimation(_itemPosition, mXpVal, false, 0.0f, XpCollectionFadeAnimationEnded);
      mXpIcon.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Same check as in the catering collection dialog. It runs only in the player's own scene with
    /// level config, compares the XP read before the level-up call with the level's goal, and
    /// closes when the goal is met.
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
          // The order scene added this reward's XP when the container was filled, so the
          // total read above includes it, as in the catering collection dialog.
          if(_userXpCount >= _remainingXpToNextLevel)
          {
            base.CloseDialog();
          }
        }
      }
    }
    #endregion

    public void CoinCollectionFadeAnimationEnded()
    {
      mCoinIcon.gameObject.SetActive(false);
    }
    
    public void XpCollectionFadeAnimationEnded()
    {
      mXpIcon.gameObject.SetActive(false);
      CheckForLevelUp();

      CateringOrderScene _cateringOrderScene =  (CateringOrderScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.CateringOrderScene);
      // Selection is re-enabled only when the order scene exists and is visible.
      if( _cateringOrderScene != null && GameObject_Ext.IsVisible(_cateringOrderScene.gameObject) )
        _cateringOrderScene.canSelectRecipeOrContainer = true;

      // Closes through the base class, bypassing this type's CloseDialog override.
      base.CloseDialog();
    }
  }
}

/*
 * Shows the rewards that the next level unlocks and lets the player close the dialog with a
 * collect button. SetupScene resets state, builds mUnlockedItems through LoadUnlockedItems and
 * fills the texts, then has the ListHandler pull rows back through ListItemOrder and
 * ListItemAtIndex, so the list must be loaded before Reload. With four or more entries the list
 * becomes a paged horizontal scroll with one dot per page, and the collect button stays disabled
 * until the auto-scroll tween in DialogShowComplete ends. Taps on dots and rows both arrive
 * through SelectedObject, and the drag callbacks set mIsListOnScroll so that a row tapped mid-drag
 * hides the detail bubble instead of showing it. Closing ends in DialogHideComplete, which asks
 * the user details manager to check for another level-up.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using Neuron;

namespace StarChef
{
  //------------------------------------------------//------------------------------------------------
  /// Next Level Class
  ///
  /// Dialog scene that shows the rewards unlocked by the next level.
  //------------------------------------------------//------------------------------------------------
  public class NextLevelScene : DialogScene, ListDelegate, SelectableViewDelegate, ListViewDragDelegate
  {
    /// <summary>
    /// Upper bound on the number of list entries, coin and cash bonus entries included. At
    /// int.MaxValue the capping branch in LoadUnlockedItems is reached only by a list of that size,
    /// so in practice every filtered item is shown.
    /// </summary>
    private const int                 MaxItemUnlocked = (int.MaxValue);

    public        GameObject          m_RibbonBlastAnim;
    public        GameObject          m_UnlockedItemList;
    public        GameObject          m_UnlockedItemListPrefab;
    
    public        Image               m_UnlockItemListBG;
    public        Image               m_CoverImage;
    public        Button              m_CollectButton;

    public        Text                m_HeaderText;
    public        Text                m_DescriptionText;
    public        Text                m_UnlockedText;
    public        Text                m_CollectButtonText;
    public        GameObject          m_ItemDetailsBubble;
    public        NextLevel_ItemDetail m_itemDetail;
    public        GameObject          m_ScrollDotHolder;
    public        GameObject          m_scrollDotPrefab;

    /// <summary>
    /// Sparkle objects that UpdateSparkleAnimation cycles through one at a time; SetupScene hides
    /// all of them.
    /// </summary>
    public        List<GameObject>    m_SparkeAnimsList;

    //-------------------------------------------------------------------
    private uint                      mMaxItemCount;
    /// <summary>
    /// Set in LoadUnlockedItems when the next level grants coins; the coin entry is then appended
    /// to mUnlockedItems and counted in mMaxItemCount.
    /// </summary>
    private bool                      mShowCoin;
    /// <summary>
    /// Same as mShowCoin but for the cash reward, whose entry is appended after the coin entry.
    /// </summary>
    private bool                      mShowCash;
    /// <summary>
    /// Entity ids in display order. After LoadUnlockedItems it holds the filtered, priority-sorted
    /// unlocks followed by the coin id and then the cash id, so a row index from the list maps
    /// straight to an id here.
    /// </summary>
    private List<uint>                mUnlockedItems;
    private bool                      mHandledClose;

    /// <summary>
    /// Scroll rect of the unlocked-item list, cached in SetupScene and read by the auto-scroll
    /// tween, the dot taps and the tap-speed check.
    /// </summary>
    private ScrollRect                mScrollRect;
    /// <summary>
    /// One dot per page, indexed by page number; the list stays empty when there are fewer than
    /// four entries, so the dot handling does nothing then.
    /// </summary>
    private List<LevelUpScrollDot>    mScrollDots;

    /// <summary>
    /// Whole cells that fit across the viewport, used as the page size; for example a 600-wide
    /// viewport with 180-wide cells gives 3.33, truncated to 3.
    /// </summary>
    private int                       mNumOfVisibleItems;
    private int                       mSparkleIndex;
    /// <summary>
    /// True between OnBeginDrag and OnEndDrag, so row taps while the list is being dragged do not
    /// open the detail bubble.
    /// </summary>
    private bool                      mIsListOnScroll;

    //---------------------------------------------------------------
    public override void Awake()
    {
      base.Awake();
      // The player must leave through the collect button rather than by tapping outside the
      // dialog.
      CanCloseDialogForOutsideTap = false;
    }

    /// Start function - Called from Unity.
    void Start ()
    {
      // The collect button is wired in code here, so it has no click handler until Start has run.
      m_CollectButton.onClick.AddListener(() => {OnCollectButtonClick(m_CollectButton.gameObject);});
    }
    //---------------------------------------------------------------
    public override void SetupScene()
    {
      base.SetupScene();

      // Stores 1 under this PlayerPrefs key each time the scene is set up.
      PlayerPrefs.SetInt("shd_lvl_up", 1);

      // Every per-showing field is reset here, because the same scene object can be set up again
      // for another level-up.
      mMaxItemCount = 0;
      mShowCoin = false;
      mShowCash = false;
      mHandledClose = false;
      mIsListOnScroll = false;
      mSparkleIndex = 0;
      mScrollDots = new List<LevelUpScrollDot>();

      m_itemDetail.m_ItemImage.preserveAspect = true;

        // All sparkles start hidden, both the Image component and the object, so none shows until
        // an animation activates one.
        for (int i = 0; i < m_SparkeAnimsList.Count; i++)
        {
            Image image = m_SparkeAnimsList[i].GetComponent<Image>();
            if (image != null)
            {
                image.enabled = false;
            }

            m_SparkeAnimsList[i].SetActive(false);
        }

        HideItemDetail();

      // Must run before the list is reloaded below, since ListItemOrder reads mMaxItemCount and
      // ListItemAtIndex reads mUnlockedItems.
      LoadUnlockedItems();

      var DynamicText = DynamicTextImage.AddDynamicTextImageToText(m_HeaderText, 1, true);

      // Header Text
      SCTextConfigManager.Instance().ApplyTextToTextComponent(m_HeaderText, "menu_scene_front_page_header");
      // The text config is applied first for styling, then the header content is replaced with the
      // restaurant name.
      m_HeaderText.SetText(SCUserDetailsManager.Instance.GetRestaurantName());

      //Congrats This Content
      SCTextConfigManager.Instance().ApplyTextToTextComponent(m_DescriptionText, "lvl_up_congrats");
      string description = CLocalizationManager.Instance().GetLocalizedStringForKey("NEXT_LEVEL_DESC", string.Empty);
      // The description is formatted with the next level number, current level plus one; for
      // example current level 9 shows 10.
      m_DescriptionText.SetText(CUtilities.CStringWithFormat(description, SCUserDetailsManager.Instance.GetCurrentLevelNumber() + 1));

      // Unlocked Text
      SCTextConfigManager.Instance().ApplyTextToTextComponent(m_UnlockedText, "lvl_up_unlock");
      // Shows the current level number, without the plus one used in the description.
      m_UnlockedText.SetText(SCUserDetailsManager.Instance.GetCurrentLevelNumber() + "");

      // Collect button Text
      SCTextConfigManager.Instance().ApplyTextToTextComponent(m_CollectButtonText, "lvl_up_btn");

      SCTextConfigManager.Instance().ApplyTextToTextComponent(m_itemDetail.m_LocationOrType, "or_scene_cook_app");
      SCTextConfigManager.Instance().ApplyTextToTextComponent(m_itemDetail.m_ItemNameOrReward, "or_scene_cook_time");
      
      // This section loads the scroll list
      var unlockedItemList = m_UnlockedItemList.GetComponent<ListHandler>();
      unlockedItemList.ListDelegate = this;
      // Reload makes the ListHandler call ListItemOrder for the grid size and ListItemAtIndex for
      // each row.
      unlockedItemList.Reload();

      // allocate the scroll-event handler
      var unlockedItemListDragHandler = m_UnlockedItemList.AddComponent<ListViewDragHandler>();
      // The drag handler reports begin and end of drag back to this scene, which keeps
      // mIsListOnScroll up to date.
      unlockedItemListDragHandler.SetDelegate(this);

      // calculate member vars
      mScrollRect = unlockedItemList.GetComponent<ScrollRect>();
      // Page size is the viewport width over one grid cell width, truncated to whole cells.
      mNumOfVisibleItems = (int)(mScrollRect.GetComponent<RectTransform>().rect.width / mScrollRect.content.GetComponent<GridLayoutGroup>().cellSize.x);

      // subscribe to scroll-rect events
      mScrollRect.onValueChanged.AddListener(OnScrollViewPositionChange);

      // Because the coin and cash entries are already appended, this count equals mMaxItemCount.
      // Three or fewer entries get a fixed-width, non-scrolling list with no dots and an enabled
      // collect button.
      if (mUnlockedItems.Count < 4)
        {
            float cellWidth = m_UnlockedItemListPrefab.GetComponent<RectTransform>().rect.width;
            float spacing = mScrollRect.content.GetComponent<GridLayoutGroup>().spacing.x;

            RectTransform rect = mScrollRect.gameObject.GetComponent<RectTransform>();

            // Sizes the list and its background to the entries; for example cell 180, spacing 20
            // and 3 entries give 540 + (60 - 1) = 599 as written.
            float width = (cellWidth * mMaxItemCount) + (spacing * mMaxItemCount - 1);
            rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
            m_UnlockItemListBG.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
            
            m_ScrollDotHolder.SetActive(false);
            m_CollectButton.interactable = true;
            m_CollectButtonText.SetButtonTextEnable(true);
            // With horizontal scrolling off, the scroll-position listener has nothing to update,
            // and DialogShowComplete skips its auto-scroll for this case.
            mScrollRect.horizontal = false;
        }
        else
        {
            // Pages are entries divided by page size, rounded up; for example 7 entries with 3
            // visible give 2 full pages plus a partial one, so 3 pages.
            int numOfPages = (int)(mMaxItemCount / mNumOfVisibleItems);
            if ((mMaxItemCount % mNumOfVisibleItems) != 0)
            {
                ++numOfPages;
            }

            // The dot holder width is half its prefab width per page; for example 200 becomes 100
            // and then 300 for 3 pages.
            float width = m_ScrollDotHolder.GetComponent<RectTransform>().rect.width / 2;
            width *= numOfPages;
            m_ScrollDotHolder.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
            
            for (int i = 0; i < numOfPages; ++i)
            {
                GameObject inst = Object.Instantiate(m_scrollDotPrefab);
                m_ScrollDotHolder.AddChild(inst);

							  LevelUpScrollDot dot = inst.GetComponent<LevelUpScrollDot>();
                mScrollDots.Add(dot);
                dot.SetDelegate(this);
                // The page index is stored on the dot and comes back as selectedObj in
                // SelectedObject when the dot is tapped.
                dot.itemData = i;
            }
            
            // Collect stays disabled while the list is long; the auto-scroll tween in
            // DialogShowComplete enables it when it finishes.
            m_CollectButton.interactable = false;
            m_CollectButtonText.SetButtonTextEnable(false);
        }

      // This is for hiding the divader for the last item in the list
      if( mScrollRect.content.childCount > 0 )
      {
        // Runs after Reload so the rows exist; with no rows the check prevents GetChild(-1).
        mScrollRect.content.GetChild( mScrollRect.content.childCount - 1 ).GetComponent<LevelUpListItem>().m_Devider.SetActive( false );
      }
    }
    
    //---------------------------------------------------------------
    public override void DialogShowWillStart(object inObject)
    {
      base.DialogShowWillStart(inObject);
      // Refreshes the bottom bar of the main interface scene as the dialog starts to appear.
      SCUserInterfaceManager.Instance().GetUserInterfaceScene().UpdateBottomBarControl();
    }
    
    //---------------------------------------------------------------
    public override void DialogShowComplete(object inObject)
    {
      base.DialogShowComplete(inObject);

      // Only the scrolling case animates; the list is scrolled from its start to its end, about
      // 0.2 seconds per entry, for example 1.6 seconds for 8 entries.
      if (mUnlockedItems.Count >= 4)
      {
          float timeToScroll = 0.2f * mMaxItemCount;

          LeanTween.value(0f, 1f, timeToScroll)
           .setEase(LeanTweenType.linear)
           .setOnUpdate((float val) =>
          {
              // Both callbacks check for null because the tween can outlive the dialog, and Unity
              // reports destroyed objects as null.
              if (mScrollRect != null)     
                mScrollRect.horizontalNormalizedPosition = val;
          })
           .setOnComplete(() =>
          {
              if (m_CollectButton != null)
                m_CollectButton.interactable = true;

              if (m_CollectButtonText != null)
                m_CollectButtonText.SetButtonTextEnable(true);
          });


      }
    }
    
    //---------------------------------------------------------------
    public override void DialogHideComplete(CAnimation cAnimation)
    {
      base.DialogHideComplete(null);

      // Once the dialog has finished hiding, the user details manager checks for another level-up,
      // so consecutive level-ups are handled one after another.
      SCUserDetailsManager.Instance.CheckForLevelUp();
    }

    //---------------------------------------------------------------
    public void UpdateSparkleAnimation(object inObject)
    {
      // Hides the current sparkle, advances with wraparound (with 3 sparkles: 0, 1, 2, 0) and
      // shows the next one. Passing itself as the completion callback makes the loop continue
      // after each animation.
      m_SparkeAnimsList[mSparkleIndex].SetActive(false);
      mSparkleIndex = (mSparkleIndex + 1) % m_SparkeAnimsList.Count;
      m_SparkeAnimsList[mSparkleIndex].SetActive(true);

      AnimationManager.Instance().LoadAnimationForElement(m_SparkeAnimsList[mSparkleIndex], "ui/sparkle_new_anim", string.Empty, "assets/images/ui_graphics/level_up", false, 1, UpdateSparkleAnimation);
    }

    //---------------------------------------------------------------
    public void RibbonBlastAnimDidEnd(Object inObj)
    {
    }
    
    //---------------------------------------------------------------
    public void LoadUnlockedItems()
    {
      // The unlocks shown belong to the level the player is moving to, current level plus one.
      uint currentLevelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber() + 1;

      if ( mUnlockedItems != null )
      {
        mUnlockedItems.Clear();
      }

      // A new list is created on each call, so ids from an earlier call are not kept.
      mUnlockedItems = new List<uint>();
      mUnlockedItems.AddRange( SCGameLevelConfigManager.Instance().GetDetailsOfLevel( currentLevelNumber ).GetLevelUnlockedEntities() );

      // This entity's associated items serve as the reference set for the recipe filtering below;
      // when it is null, no non-seasonal recipe is filtered.
      SCGameEntity boardEntity = SCGameEntityManager.Instance.GetGameEntity(1021);
      List<uint> filterOutItems = new List<uint>();
      List<uint> filterOutItemsWeekly = new List<uint>();
      // Removal candidates go into three lists, because the seasonal list is applied only under a
      // config condition and the others always apply.
      List<uint> filterOutItemsStars = new List<uint>();
      
      for ( int index = 0; index < mUnlockedItems.Count; index++ )
      {
        SCGameEntity unlockedItem = SCGameEntityManager.Instance.GetGameEntity( mUnlockedItems[ index ] );

        if ( unlockedItem.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe )
        {
          // A non-seasonal recipe is filtered when it is already reachable from the board entity;
          // other harvest states skip this check and drop to the seasonal test.
          if ( ( boardEntity != null ) && ( unlockedItem.GetHarvestState() == (int)SCHarvestState.HARVEST_STATE_NON_SEASONAL  ) )
          {
            List<SCAssociatedItemInfo> boardAssociatedItems = boardEntity.GetAssociatedItems();
            
            // A partial-product recipe is looked for one level deeper: in the associated items of
            // each recipe that the board entity is associated with. The search stops at the first
            // match.
            if ( unlockedItem.GetEntitySubType() == (uint)SCRecipeSubTypes.eSCRecipeTypePartialProduct )
            {
              bool isAdded = false;

              foreach ( SCAssociatedItemInfo boardAssociatedItem in boardAssociatedItems )
              {
                SCGameEntity subRecipe = SCGameEntityManager.Instance.GetGameEntity( (uint) boardAssociatedItem.mItemID );
                List<SCAssociatedItemInfo> subRecipeAssociatedItems = subRecipe.GetAssociatedItems();
                
                foreach ( SCAssociatedItemInfo subRecipeAssociatedItem in subRecipeAssociatedItems )
                {
                  if ( subRecipeAssociatedItem.mItemID == unlockedItem.GetEntityID() )
                  {
                    filterOutItems.Add( unlockedItem.GetEntityID() );
                    isAdded = true;
                    break;
                  } 
                }

                if ( isAdded == true )
                {
                  break;
                }
              }
            }
            else
            {
              // Any other recipe is filtered when it is directly among the board entity's
              // associated items.
              foreach ( SCAssociatedItemInfo boardAssociatedItem in boardAssociatedItems )
              {
                if ( boardAssociatedItem.mItemID == unlockedItem.GetEntityID() )
                {
                  filterOutItems.Add( unlockedItem.GetEntityID() );
                  break;                                                        
                }
              }
            }
          }
          else if( unlockedItem.GetHarvestState() == (int)SCHarvestState.HARVEST_STATE_SEASONAL )
          {
            // Seasonal recipes are collected separately and removed below only when the Christmas
            // recipe flag is off.
            filterOutItemsWeekly.Add( unlockedItem.GetEntityID() );
          }
        }
        else
        {
          if ( unlockedItem.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative )
          {
            // Decorative items whose subtype is one of these garden subtypes are never listed.
            if ( unlockedItem.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenTable || 
                 unlockedItem.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor || 
                 unlockedItem.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenFloorDecor ||
                 unlockedItem.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenPillar ||
                 unlockedItem.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor ||
                 unlockedItem.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall ||
                 unlockedItem.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWall ||
                 unlockedItem.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorFull ||
                 unlockedItem.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorMiddle ||
                 unlockedItem.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorTop ||
                 unlockedItem.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenChair )
            {
              filterOutItems.Add( mUnlockedItems[ index ] );
            } 
          }

          // Ingredients are never listed as unlocks.
          if ( unlockedItem.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeIngredients )
          {
            filterOutItems.Add( mUnlockedItems[ index ] );
          }

          // Any non-recipe item with an unlock star level above zero is filtered; recipes never
          // reach this check.
          int stars = SCStarRatingConfigManager.Instance().GetUnlockStarLevel((int)unlockedItem.GetEntityID());
          if (stars > 0)
          {
              filterOutItemsStars.Add(mUnlockedItems[index]);
          }
        }
      }

      // Contains guards each Remove; List.Remove takes out only the first matching id per
      // candidate entry.
      for ( int index = 0; index < filterOutItems.Count; index++ )
      {
        if( mUnlockedItems.Contains( filterOutItems[ index ] ) )
        {
          mUnlockedItems.Remove( filterOutItems[ index ] );
        }
      }

      if ( !(SCGameVariablesConfigManager.Instance().IsChristmasRecipeEnabled())) 
      {
        for ( int index = 0; index < filterOutItemsWeekly.Count; index++ )
        {
          if( mUnlockedItems.Contains( filterOutItemsWeekly[ index ] ) )
          {
            mUnlockedItems.Remove( filterOutItemsWeekly[ index ] );
          }
        }
      }

      for (int index = 0; index < filterOutItemsStars.Count; index++)
      {
          if (mUnlockedItems.Contains(filterOutItemsStars[index]))
          {
              mUnlockedItems.Remove(filterOutItemsStars[index]);
          }
      }
      
      // These four ids are always removed, whatever their type.
      mUnlockedItems.RemoveAll((x) => (
                                  x == 15006 ||                //Opal Black
                                  x == 10120 ||                //Purple Onix
                                  x == 10121 ||                //Red Onix
                                  x == 10122        ));        // Green Onix 

      // mMaxItemCount becomes the number of filtered items, then grows by one for each bonus entry
      // while it stays within MaxItemUnlocked.
      if ( mUnlockedItems.Count >= MaxItemUnlocked )
      {
        mMaxItemCount = MaxItemUnlocked;
        mShowCoin = false;
        mShowCash = false;
      }
      else
      {
        mMaxItemCount = (uint)mUnlockedItems.Count;
      }
      
      // The coin and cash checks run separately, so a level can add zero, one or two bonus
      // entries.
      if( ShouldShowCoin() && ( mMaxItemCount + 1 ) <= MaxItemUnlocked )
      {
        mShowCoin = true;
        mMaxItemCount = mMaxItemCount + 1;
      }

      if( ShouldShowCash() && ( mMaxItemCount + 1 ) <= MaxItemUnlocked )
      {
        mShowCash = true;
        mMaxItemCount = mMaxItemCount + 1;
      }
      
      // Sorting happens before the bonus ids are appended, so the coin entry and then the cash
      // entry always come after the sorted unlocks.
      if( mUnlockedItems.Count > 0 )
      {
        mUnlockedItems.Sort( SCLevelUpSceneSort );
      }

      if( mShowCoin )
      {
       // The coin id is recognised by ListItemAtIndex and ShowItemDetail, which draw the coin icon
       // and amount for it instead of looking it up as an entity.
       mUnlockedItems.Add( 12008 );
      }
      
      if( mShowCash )
      {
        mUnlockedItems.Add( 12007 );
      }
    }
  
    //---------------------------------------------------------------
    private bool ShouldShowCoin()
    {
      bool inResult = false;
      
      uint coinValue = GetCoinValue();

      if( coinValue > 0 )
      {
        inResult = true;
      }
      
      return inResult;
    }

    private uint GetCoinValue()
    {
      // Reads the coin reward configured for the next level.
      uint currentLevelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber() + 1;  
      uint coinValue = (uint) SCGameLevelConfigManager.Instance().GetDetailsOfLevel( currentLevelNumber ).GetCoinsVal();

      uint coinCount = (uint)SCUserDetailsManager.Instance.GetCoinsCount();
      // For next level 7 only, the coins already held are taken off the reward: reward 500 with
      // 200 held gives 300, and 600 held gives 0, so then no coin entry is shown.
      if(currentLevelNumber == 7)
      {
          if(coinCount < coinValue)
          {
             coinValue -= coinCount;
          }
          else
          {
              coinValue = 0;
          }
      }
      return coinValue;
    }
   

    //---------------------------------------------------------------
    private bool ShouldShowCash()
    {
      bool inResult = false;
      
      uint currentLevelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber() + 1;  
      // Reads the next level's cash reward; the cash entry is shown whenever it is above zero.
      int cashValue = (int)SCGameLevelConfigManager.Instance().GetDetailsOfLevel( currentLevelNumber ).GetCashVal();

      if( cashValue > 0 )
      {
        inResult = true;
      }
      
        return inResult;
    }

    //---------------------------------------------------------------
    private bool CreditCoins()
    {
      bool didCredit = false;
      
      // Uses the same amount as the coin entry, so the level 7 adjustment from GetCoinValue
      // applies here too.
      int coinValue = (int)GetCoinValue();
      
      if( coinValue > 0 )
      {
        SCEventManager.Instance.SendCurrencyGivenEvent("coins", coinValue);
        
        RectTransform  rectTransform = m_CollectButton.GetComponent<RectTransform>();
        CRect tempRect = new CRect();
        tempRect.origin.x = rectTransform.localPosition.x;
        tempRect.origin.y = rectTransform.localPosition.y;
        tempRect.size.width = rectTransform.sizeDelta.x;
        tempRect.size.height = rectTransform.sizeDelta.y;
        
        SCUserInterfaceScene scene   = SCUserInterfaceManager.Instance().GetUserInterfaceScene();

        // Play sound first
        SCAudioManager.SC_PLAY_SFX("sfx_coins_gain");

        // Now add coins to the player's account - without animating them into the hud screen nor saving the game.
        SCUserDetailsManager.Instance.AddToCoinsCount(coinValue, false, false);

        // Finally, run the animation for collecting the coins.
        scene.ShowCoinsCollectingAnimation(m_CollectButton.transform.position, coinValue, null);
        // Reports the coin amount with source code 12 after the collecting animation has been
        // started.
        SCEventManager.Instance.SendCoinSourcesByLevelEvent(12, coinValue);
        
        didCredit = true;
      }

      return didCredit;
    }
    
    //---------------------------------------------------------------
    private bool CreditCash()
    {
      bool didCredit = false;
      uint currentLevelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber() + 1;  
      // Reads the cash reward directly from the next level's config, with no adjustment like the
      // one for coins.
      int cashValue = (int)SCGameLevelConfigManager.Instance().GetDetailsOfLevel( currentLevelNumber ).GetCashVal();

      if( cashValue > 0 )
      {
        SCEventManager.Instance.SendCurrencyGivenEvent("cash", cashValue);
        // Sends the currency event and the cash-source event (source code 14) before the cash is
        // added to the account.
        SCEventManager.Instance.SendCashSourcesByLevel(14,cashValue);
        SCUserDetailsManager.Instance.AddToCashCount (cashValue, false, false);

        RectTransform  rectTransform = m_CollectButton.GetComponent<RectTransform>();

        CRect tempRect      = new CRect();
        tempRect.origin.x   = rectTransform.localPosition.x; 
        tempRect.origin.y   = rectTransform.localPosition.y;
        tempRect.size.width = rectTransform.sizeDelta.x;
        tempRect.size.height= rectTransform.sizeDelta.y;

        SCUserInterfaceScene scene  = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
        // The collecting animation starts from the collect button's local position.
        scene.ShowCashCollectingAnimation( rectTransform.localPosition, cashValue );

        didCredit = true;
      }

      return didCredit;
    }

    //---------------------------------------------------------------
    private bool CreditGoodies()
    {
      bool didCredit = false;

      int generatedGoodies = 0;
      // Credits the gap between the goodies limit and those already generated; for example limit
      // 10 and 7 generated credit 3, and nothing is credited when the gap is zero or negative.
      generatedGoodies = SCUserDetailsManager.Instance.GetGeneratedGoodiesCount();

      int maxLimitOfGoodies = 0;
      maxLimitOfGoodies = SCUserDetailsManager.Instance.GetMaxLimitOfGoodies(true);

      int delta = maxLimitOfGoodies - generatedGoodies;

      if( delta > 0 )
      {
        SCUserDetailsManager.Instance.AddToGoodiesCount( delta, false );

        SCUserInterfaceScene scene  = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
        scene.ShowGoodiesCollectionAnimation( delta );

        didCredit = true;
      }

      return didCredit;
    }

    /// <summary>
    /// Higher priority comes first, since 1 is returned when the first entity's priority is lower.
    /// Equal priorities return 0, and a first entity with higher priority returns -1.
    /// </summary>
    private int SCLevelUpSceneSort( uint entityId1, uint entityId2 )
    {
      int inResult = 0;
      
      SCGameEntity Entity1 = SCGameEntityManager.Instance.GetGameEntity(entityId1);
      SCGameEntity Entity2 = SCGameEntityManager.Instance.GetGameEntity(entityId2);
      
      // Priority is looked up by entity type and subtype, so items of the same type and subtype
      // compare as equal. List.Sort is not stable, so the relative order of equal-priority items
      // is not guaranteed.
      int prioirtyValue1 = SCGameEntityManager.Instance.GetEntityPriority(Entity1.GetEntityType(), (int)(Entity1.GetEntitySubType()));
      
      int prioirtyValue2 = SCGameEntityManager.Instance.GetEntityPriority(Entity2.GetEntityType(), (int)(Entity2.GetEntitySubType()));
      
      if( prioirtyValue1 < prioirtyValue2 )
      {
        inResult = 1;
      }
      else if( prioirtyValue1 > prioirtyValue2 )
      {
        inResult = -1;
      }
      
      return inResult;
    }
    
    //---------------------------------------------------------------
    public void  OnCollectButtonClick( GameObject inButton )
    {
      SCAudioManager.SC_PLAY_SFX("tap");
      // The button is disabled before CloseDialog so a second tap during the hide animation does
      // nothing more.
      m_CollectButton.interactable = false;
      m_CollectButtonText.SetButtonTextEnable(false);
      CloseDialog();
    }

    //---------------------------------------------------------------
    public SCTileMapScene GetTileMapScene()
    {
      // Gets the current scene's SCMainScene, takes its tile map scene object and returns that
      // object's SCTileMapScene component.
      SCTileMapScene inResult = ((GameObject)Neuron.CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>().GetTileMapScene().gameObject).GetComponent<SCTileMapScene>();
      return inResult;
    }

    //------------------------------------------------- ListDelegate Methods ------------------------------------------

    public Vector2  ListItemOrder(GameObject list)
    {
      // Grid size is one by mMaxItemCount; the ListHandler passes the second coordinate as y to
      // ListItemAtIndex, which uses it as the index into mUnlockedItems.
      Vector2 inResult = new Vector2(1, mMaxItemCount);

      GridLayoutGroup gridLayout = m_UnlockedItemList.GetComponent<ScrollRect>().content.GetComponent<GridLayoutGroup>();
      ContentSizeFitter fitter = m_UnlockedItemList.GetComponent<ScrollRect>().content.GetComponent<ContentSizeFitter>();

      if (mMaxItemCount > 3)
      {
          gridLayout.childAlignment = TextAnchor.MiddleCenter;
          fitter.horizontalFit = ContentSizeFitter.FitMode.MinSize;
          RectOffset padding = gridLayout.padding;
          padding.left = 0;
          gridLayout.padding = padding;
      }
      else
      {
          gridLayout.childAlignment = TextAnchor.MiddleCenter;
          fitter.horizontalFit = ContentSizeFitter.FitMode.MinSize;
          RectOffset padding = gridLayout.padding;
          padding.left = 0;
          gridLayout.padding = padding;
      }


      // With nothing unlocked and no bonus, the unlocked text, list and background are hidden and
      // the cover image is shown instead; otherwise the reverse.
      if (mMaxItemCount == 0)
      {
          m_UnlockedText.gameObject.SetActive(false);
          m_UnlockedItemList.SetActive(false);
          m_UnlockItemListBG.gameObject.SetActive(false);

          if (m_CoverImage != null)
          {
              m_CoverImage.gameObject.SetActive(true);
          }
      }
      else
      {
          m_UnlockedText.gameObject.SetActive(true);
          m_UnlockedItemList.SetActive(true);
          m_UnlockItemListBG.gameObject.SetActive(true);

          if (m_CoverImage != null)
          {
              m_CoverImage.gameObject.SetActive(false);
          }
      }


      return inResult;
    }

    //---------------------------------------------------------------
    public GameObject ListItemAtIndex(GameObject list, int x, int y)
    {
      GameObject csi = ((GameObject) Instantiate(m_UnlockedItemListPrefab));
   	  LevelUpListItem ListItem = csi.GetComponent<LevelUpListItem>();
      ListItem.SetDelegate( this );
      // The row index is stored on the item and returned as selectedObj when the row is tapped,
      // which ShowItemDetail uses to find the id again.
      ListItem.itemData = y;

      int listItemId = (int)mUnlockedItems[ y ];

      // Coin and cash entries are not game entities, so they get a bonus badge, a fixed icon and
      // no new label instead of an entity lookup.
      if( listItemId == 12008 ) // Equivalent to 12008 (EID_COIN_VIRTUAL_ITEM) in mUnlockedItems
      {
        ListItem.m_BonusIcon.gameObject.SetActive( true );
        ListItem.m_BonusText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey( "BONUS" , string.Empty ) );
        UIUtilities.FillImage( ListItem.m_ItemImage , "assets/images/ui_graphics/gameplay_scene/coin_icon.png" , null ,"gen_texture/" , true );
        ListItem.m_NewText.gameObject.SetActive(false);

      }
      else if( listItemId == 12007) // This is for cash in mUnclockedItems
      {
        ListItem.m_BonusIcon.gameObject.SetActive( true );
        ListItem.m_BonusText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey( "BONUS" , string.Empty ) );
        UIUtilities.FillImage(ListItem.m_ItemImage, "assets/images/ui_graphics/gameplay_scene/cash_icon.png", null, "gen_texture/", true);
        ListItem.m_NewText.gameObject.SetActive(false);
      }
      else
      {
        ListItem.m_BonusIcon.gameObject.SetActive( false );
        SCGameEntity Entity          = SCGameEntityManager.Instance.GetGameEntity( (uint)listItemId );
        SCGameEntityTypes entityType = Entity.GetEntityType();
        uint subType                 = Entity.GetEntitySubType();

        // Pillar-type decorations use the entity image loader with the image hidden until it
        // loads.
        bool bSingleDecoration = entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && (subType == (uint)SCDecorativeSubTypes.eSCDecorativeTypePillar ||
                                                               subType == (uint)SCDecorativeSubTypes.eSCDecorativeTypePoolPillar ||
                                                               subType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenPillar ||
                                                               subType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenPillar);

        bool bHalfSizedSingleDecoration = entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && (subType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWallDecorTop ||
                                                                         subType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorTop ||
                                                                         subType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallDecorTop);

        // Top wall decorations are drawn at half size on devices other than iPad; for example 200
        // by 200 becomes 100 by 100.
        if(bHalfSizedSingleDecoration && !SCUtilities.IsDeviceIPad() )
        {
            Vector2 sizeDelta = ListItem.m_ItemImage.GetComponent<RectTransform>().sizeDelta;
            ListItem.m_ItemImage.GetComponent<RectTransform>().sizeDelta = new Vector2(sizeDelta.x * 0.5f, sizeDelta.y*0.5f);
        }

        // Every branch that starts with Color.clear relies on its loader to make the image visible
        // after loading.
        if( bSingleDecoration ||  ( bHalfSizedSingleDecoration && !SCUtilities.IsDeviceIPad()) )
        {
          ListItem.m_ItemImage.color = Color.clear;
          LoadEntityImageToElement( Entity, ListItem.m_ItemImage, true , string.Empty );
        }
        else if( SCGameEntity.GetGameEntityType( (uint)listItemId ) == SCGameEntityTypes.eSCGameEntityTypeAppliance )
        {
          // These are appliances
          ListItem.m_ItemImage.color = Color.clear;
          LoadEntityImageToElement( Entity , ListItem.m_ItemImage , true , string.Empty );
        }
        else if(listItemId == 10186)//sound studio
        {
          UIUtilities.FillImage(ListItem.m_ItemImage, "assets/images/ui_graphics/vip_system/lounge_icon", null, "gen_texture/", true);
        }
        else if( listItemId == 10190 )//soup manufacturer
        {
          UIUtilities.FillImage(ListItem.m_ItemImage, "assets/images/ui_graphics/workshop_scene/factory_building", null, "gen_texture/", true);
        }
        else
        {
          ListItem.m_ItemImage.color = Color.clear;
          // The callback records each loaded texture name once in mLoadedTextureNames, skipping
          // null textures and names already recorded.
          SCGameObjectManager.Instance.FillItemForElement( ListItem.m_ItemImage , SCGameEntity.GetGameEntityType( (uint)listItemId ) , listItemId , true, texObj => {
              if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name)) {
                mLoadedTextureNames.Add(texObj.name);
				  }}, "next_level/" ); 
        }

      }
      
      // Every row leaves here with its new label and divider hidden.
      ListItem.m_NewText.gameObject.SetActive( false );
      ListItem.m_Devider.gameObject.SetActive( false );

      return csi;
    }

    private void HideItemDetail()
    {
        m_ItemDetailsBubble.SetActive(false);
        // Removes any children left in the detail image from a previous item before the bubble is
        // reused.
        m_itemDetail.m_ItemImage.gameObject.RemoveAllChilds();
    }

    //---------------------------------------------------------------¡
    private void ShowItemDetail(object inObject, int inIndex)
    {
      // Indexes outside the entry range only hide the bubble.
      if( inIndex >= 0 && inIndex < mMaxItemCount )
      {
        GameObject button = (inObject as GameObject);
        Vector3 position = (button.transform.position);
        // The bubble moves to the tapped row horizontally but keeps its own height.
        position.y = m_ItemDetailsBubble.transform.position.y;
        m_ItemDetailsBubble.transform.position = position;

        m_itemDetail.m_ItemImage.gameObject.RemoveAllChilds();

        int listItemId = (int)mUnlockedItems[ inIndex ];
        
        if( listItemId == 12008 ) // This is for coins in mUnclockedItems
        {
          // Shows the same coin amount that GetCoinValue gives, including the level 7 adjustment.
          m_itemDetail.m_ItemNameOrReward.SetText( "+ " + GetCoinValue() ); 
          UIUtilities.FillImage(m_itemDetail.m_ItemImage, "assets/images/ui_graphics/gameplay_scene/coin_icon.png", null, "gen_texture/", true);
          m_itemDetail.m_LocationOrType.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey( "COINS" , string.Empty ) );
        }
        else if( listItemId == 12007) // This is for cash in mUnclockedItems
        {
          uint currentLevelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber() + 1;  
          int cashValue = (int)SCGameLevelConfigManager.Instance().GetDetailsOfLevel( currentLevelNumber ).GetCashVal();
          m_itemDetail.m_ItemNameOrReward.SetText( "+ " + cashValue ); 
          UIUtilities.FillImage(m_itemDetail.m_ItemImage, "assets/images/ui_graphics/gameplay_scene/cash_icon.png", null, "gen_texture/", true);
          m_itemDetail.m_LocationOrType.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey( "CASH" , string.Empty ) );
        }
        else
        {
          SCGameEntity Entity          = SCGameEntityManager.Instance.GetGameEntity( (uint)listItemId );
          SCGameEntityTypes entityType = Entity.GetEntityType();
          uint              subType    = Entity.GetEntitySubType();

          m_itemDetail.m_ItemNameOrReward.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey( Entity.GetEntityName() , string.Empty) );	
          
          // Stores and terrain other than the restaurant board show no detail: the bubble is
          // hidden and the method returns before it is shown.
          if ( (entityType == SCGameEntityTypes.eSCGameEntityTypeTerrain && !SCGameEntityManager.Instance.IsEntityIdRestaurantBoard((uint) listItemId) ) || entityType == SCGameEntityTypes.eSCGameEntityTypeStore ) //This is a store
          {
              m_ItemDetailsBubble.SetActive(false);
              return;
          }
          else if( entityType == SCGameEntityTypes.eSCGameEntityTypeAppliance )
          {
            UIUtilities.FillImage(m_itemDetail.m_ItemImage, "assets/images/ui_graphics/gameplay_scene/appliance_n.png", null, "gen_texture/", true);
            m_itemDetail.m_LocationOrType.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey( "STORE_APPLIANCE_HDR" , string.Empty ) );	
          }
          else if( entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative )
          {
            m_itemDetail.m_LocationOrType.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey( "DECOR" , string.Empty ) );	

            UIUtilities.FillImage(m_itemDetail.m_ItemImage, "assets/images/ui_graphics/gameplay_scene/deco_n.png", null, "gen_texture/", true);
          }
          else if( entityType == SCGameEntityTypes.eSCGameEntityTypeActor )
          {
            UIUtilities.FillImage(m_itemDetail.m_ItemImage, "assets/images/ui_graphics/gameplay_scene/chef_n.png", null, "gen_texture/", true);
            m_itemDetail.m_LocationOrType.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey( "STORE_STAFF_CHEFS_HDR" , string.Empty ) );	
          }
          else if( entityType == SCGameEntityTypes.eSCGameEntityTypeRecipe )
          {
            // For a recipe the image comes from its associated appliance, when there is one, and
            // the location text from the name of its first station; with no station the name stays
            // empty.
            SCGameEntity RecipeEntity   = SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeRecipe, (uint) listItemId);
            SCGameEntity applianceEnity = SCGameEntityManager.Instance.GetRecipeAssociatedApplianceEntity(Entity);
            if (applianceEnity != null)
            {
              UIUtilities.FillApplianceImage(m_itemDetail.m_ItemImage, applianceEnity);
            }

            SCGameEntity stationEntity = null;
            if (RecipeEntity.GetStations().Count > 0)
            {
              stationEntity = SCGameEntityManager.Instance.GetGameEntity((uint)RecipeEntity.GetStations()[0]);
            }
            
            string stationName = string.Empty;
            if (stationEntity != null)
            {
              stationName = stationEntity.GetEntityName();
            }

            m_itemDetail.m_LocationOrType.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(stationName , string.Empty));
          }
          else if( entityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems )
          {
            UIUtilities.FillImage(m_itemDetail.m_ItemImage , "assets/images/ui_graphics/gameplay_scene/crop_n.png" , null, "gen_texture/", true);
            m_itemDetail.m_LocationOrType.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey( "BACKYARD" , string.Empty ) );
          }
          else if( entityType == SCGameEntityTypes.eSCGameEntityTypeIngredients )
          {
            string placement = SCGameEntityManager.Instance.GetIngredientGenerationPlaceForEntity( Entity );

            m_itemDetail.m_LocationOrType.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey( placement , string.Empty ) );


            // The ingredient subtype selects the store icon; milk products, meats and spices or
            // grocery each have one, and other subtypes set no image.
            switch( (SCIngredientSubTypes) (int)subType )
            {
            case SCIngredientSubTypes.eSCIngredientTypeMilkProducts:

              string dairyImageUrl = "assets/images/ui_graphics/common/dairy_store_icon.png";
              UIUtilities.FillImage( m_itemDetail.m_ItemImage , dairyImageUrl, texObj => {
                  if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name)) {
                    mLoadedTextureNames.Add(texObj.name);
				  }}, "recipe_cook/", true);
              break;
            case SCIngredientSubTypes.eSCIngredientTypeMeats:
              string meatImageUrl = "assets/images/ui_graphics/common/meat_store_icon.png";
              UIUtilities.FillImage( m_itemDetail.m_ItemImage , meatImageUrl, texObj => {
                  if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name)) {
                    mLoadedTextureNames.Add(texObj.name);
				  }}, "recipe_cook/", true);
              break;
            case SCIngredientSubTypes.eSCIngredientTypeSpices:
            case SCIngredientSubTypes.eSCIngredientTypeGrocery:
              string groceryImageUrl = "assets/images/ui_graphics/common/super_market_icon.png";
              UIUtilities.FillImage( m_itemDetail.m_ItemImage , groceryImageUrl, texObj => {
                  if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name)) {
                    mLoadedTextureNames.Add(texObj.name);
				  }}, "recipe_cook/", true);
              break;
            default:
              break;
            }
          }
          else if( entityType == SCGameEntityTypes.eSCGameEntityTypeTerrain && SCGameEntityManager.Instance.IsEntityIdRestaurantBoard((uint) listItemId) )
          {
            m_itemDetail.m_LocationOrType.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey( "DECOR" , string.Empty ) );	

            UIUtilities.FillImage(m_itemDetail.m_ItemImage, "assets/images/ui_graphics/gameplay_scene/deco_n.png", null, "gen_texture/", true);
          }

        }

        // Reached by every branch except the store and terrain early return.
        m_ItemDetailsBubble.SetActive(true);
      }
      else
      {
        HideItemDetail();
      }
    }
    //---------------------------------------------------------------
    private void UpdateScrollSlots(int inCurrentIndex)
    {
      // The current page's dot gets SetOn(false) and every other dot SetOn(true).
      for (int index = 0; index < mScrollDots.Count; ++index)
      {
        if (inCurrentIndex == index)
        {
          mScrollDots[index].SetOn(false);
        }
        else
        {
          mScrollDots[index].SetOn(true);
        }
      }
    }

    #region SelectableViewDelegate

    //---------------------------------------------------------------
    public void SelectedObject(object sendingObj, object selectedObj)
    {
      // Dots and rows share this delegate method and are told apart by the sender's type.
      if (sendingObj is LevelUpScrollDot) // We are clicking on the buttons
      {
        HideItemDetail();

        int indexValue = System.Convert.ToInt32(selectedObj);

        ListHandler unlockedItemList = m_UnlockedItemList.GetComponent<ListHandler>();
        // The first item of the tapped page is page times page size; for example page 1 with 3
        // visible starts at item 3.
        int itemIndex = indexValue * mNumOfVisibleItems;

        float perCent = unlockedItemList.GetPanPercent(itemIndex);
        
        GridLayoutGroup gridLayout = mScrollRect.content.GetComponent<GridLayoutGroup>();
        
        RectTransform content = gridLayout.GetComponent<RectTransform>();
        
        // When the content has a width, the target is recomputed from the grid: item 3 with cell
        // 180 and spacing 20 gives 600, which over a 1400-wide content is about 0.43.
        // GetPanPercent is used only when the width is not positive.
        if (content.sizeDelta.x > 0)
        {
          float width = ((float) itemIndex) * (gridLayout.cellSize.x + gridLayout.spacing.x); 
          perCent = Mathf.Clamp(width / content.sizeDelta.x, 0.0f, 1.0f);
        }
        
        LeanTween.value( this.gameObject , mScrollRect.horizontalNormalizedPosition , perCent, 0.7f )
        .setEaseOutCubic()
        .setOnUpdate( ( float progress ) => {
                        mScrollRect.horizontalNormalizedPosition = progress;
                      }
        ).setOnComplete( ()=>
                         {
                            // The dots are updated once the 0.7-second tween ends, after the
                            // listener has also updated them while scrolling.
                            UpdateScrollSlots(indexValue);
                         }
        );
      }
      else
      {
        // Handling the custom list delegte here
        float absSpeed = Mathf.Abs(mScrollRect.velocity.x);

        int itemIndex = System.Convert.ToInt32(selectedObj);
        // A row tap shows its detail only when the list has stopped moving and is not being
        // dragged; otherwise the bubble is hidden.
        if (itemIndex >= 0 && Mathf.Approximately(absSpeed, 0.0f) && mIsListOnScroll == false) // So the items stopped moving...
        {
            ShowItemDetail(sendingObj, itemIndex);
        }
        else
        {
            HideItemDetail();
        }
      }
    }

    private void OnScrollViewPositionChange(Vector2 inPos)
    {
        if (mScrollDots != null && mScrollDots.Count > 1)
        {
            // Maps the normalised scroll position to a page index; with 3 dots, 0.6 gives 1.2,
            // truncated to 1, and 1.0 gives 2.
            int currentPageIndex = (int) (inPos.x * (mScrollDots.Count - 1));
            UpdateScrollSlots(currentPageIndex);
        }
    }

    #endregion SelectableViewDelegate

    #region ListViewDragDelegate
    public void OnBeginDrag()
    {
      // Set when a drag begins so SelectedObject ignores row taps until the drag ends.
      mIsListOnScroll = true;
    }

    public void OnDrag()
    {

    }

    public void OnEndDrag()
    {
      // Cleared when the drag ends, so row taps once the list has stopped can open the detail
      // bubble again.
      mIsListOnScroll = false;
    } 
    #endregion ListViewDragDelegate
  }
}

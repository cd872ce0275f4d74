/*
 * Slides the scene's side UI on and off screen with LeanTween. ShowRightButtons moves a fixed set
 * of side panels and buttons together, MoveAnimBtn moves one tagged button and can run a
 * completion callback, and ShowBottomLeftButtons moves the store element, store button and store
 * icon. Each method first cancels any tween still running on the objects it will move, then either
 * tweens them with staggered delays or snaps them in one step. Shown positions come from the
 * class's stored start-position fields; hidden positions come from the current canvas width or
 * from each object's own rect width.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
  public partial class UserInterfaceScene : MonoBehaviour {

    /// <summary>
    /// Shows (inState true) or hides (false) the whole side set, animated or instant per
    /// canAnimate. Panels such as the booster pack, offer pack and hint alert hide by sliding left
    /// by their own width. The other buttons hide by moving their local x past half the canvas
    /// width. Showing always returns every object to its stored start position.
    /// </summary>
    public void ShowRightButtons(bool inState, bool canAnimate)
    {
      // Each object's running tween is cancelled before any new one starts. Otherwise an earlier
      // show or hide tween would keep moving the object against the new one, and the final
      // position would depend on which finished last.
      if (LeanTween.isTweening(mOfferPackControl.gameObject))
      {
        LeanTween.cancel(mOfferPackControl.gameObject);
      }
      if (LeanTween.isTweening(mHintAlertControl.gameObject))
      {
        LeanTween.cancel(mHintAlertControl.gameObject);
      }
      if (LeanTween.isTweening(mHelpButton.gameObject))
      {
        LeanTween.cancel(mHelpButton.gameObject);
      }
      if(LeanTween.isTweening(mBoosterPackPanel.gameObject))
      {
        LeanTween.cancel(mBoosterPackPanel.gameObject);
        // A cancelled tween on the booster panel could leave it partly faded, so its opacity is
        // forced back to fully opaque here. The other objects get no such reset.
        mBoosterPackPanel.SetAlpha(1.0f);
      }
      if (LeanTween.isTweening(mCaterTruckButton.gameObject))
      {
        LeanTween.cancel(mCaterTruckButton.gameObject);
      }
      if (LeanTween.isTweening(mCommunityEventTruckButton.gameObject))
      {
        LeanTween.cancel(mCommunityEventTruckButton.gameObject);
      }
      if (LeanTween.isTweening(mFBShareButton.gameObject))
      {
        LeanTween.cancel(mFBShareButton.gameObject);
      }
      if (LeanTween.isTweening(mReferFriendButton.gameObject))
      {
        LeanTween.cancel(mReferFriendButton.gameObject);
      }
      if (LeanTween.isTweening(mSCChefHatsButton.gameObject))
      {
        LeanTween.cancel(mSCChefHatsButton.gameObject);
      }
      if (LeanTween.isTweening(mSplEventGoalControl.gameObject))
      {
        LeanTween.cancel(mSplEventGoalControl.gameObject);
      }
      if(LeanTween.isTweening(mRemyCrossPromoBtn.gameObject))
      {
        LeanTween.cancel(mRemyCrossPromoBtn.gameObject);
      }
      if(LeanTween.isTweening(mPILStausBtn.gameObject))
      {
        LeanTween.cancel(mPILStausBtn.gameObject);
      }
      if(LeanTween.isTweening(mVIPStatusButton.gameObject))
      {
        LeanTween.cancel(mVIPStatusButton.gameObject);
      }
      if(LeanTween.isTweening(mVIPIntroDlgBtn.gameObject))
      {
        LeanTween.cancel(mVIPIntroDlgBtn.gameObject);
      }
      if(LeanTween.isTweening(mDailyCalendarControl.gameObject))
      {
        LeanTween.cancel(mDailyCalendarControl.gameObject);
      }
      if (LeanTween.isTweening(mDailyCalendarComingSoonCntrl.gameObject))
      {
        LeanTween.cancel(mDailyCalendarComingSoonCntrl.gameObject);
      }
      // From here the four cases are show/animated, show/instant, hide/animated and hide/instant;
      // only the instant cases call UpdateOfferPanels.
      if(inState == true)
      {
        //Show..

        if(canAnimate == true)
        {//need to animate

          // The delay builds up so objects start one after another rather than all at once. In
          // this show path each step is 0.125 seconds.
          float lDelayTime = 0.0f;

          // The booster panel's target depends on the offer pack: if the offer pack is visible,
          // the booster returns to its own start position. If not, it moves into the offer pack
          // control's start position, taking that slot.
          if(mOfferPackControl.IsVisible() == true)
          {
            // Unity's Vector3 inequality uses a small tolerance, so an object already at (or very
            // near) its target gets no tween and does not push the delay forward.
            if (mBoosterPackPanel.gameObject.transform.localPosition != mBoosterPackPanelInitPos)
            {
              lDelayTime += 0.125f;
              LeanTween.moveLocal(mBoosterPackPanel, mBoosterPackPanelInitPos, UserInterfaceScene.SC_BOTTOM_UI_SHOW_ANIM_DURATION).setDelay(lDelayTime).setEase(LeanTweenType.easeOutCubic);
            }
          }
          else
          {
            if (mBoosterPackPanel.gameObject.transform.localPosition != mOfferPackControlInitPos)
            {
              lDelayTime += 0.125f;
              LeanTween.moveLocal(mBoosterPackPanel, mOfferPackControlInitPos, UserInterfaceScene.SC_BOTTOM_UI_SHOW_ANIM_DURATION).setDelay(lDelayTime).setEase(LeanTweenType.easeOutCubic);
            }
          }

          // When both the booster and the offer pack move, the offer pack starts at 0.25 seconds,
          // after the booster at 0.125.
          if (mOfferPackControl.gameObject.transform.localPosition != mOfferPackControlInitPos)
          {
            lDelayTime += 0.125f;
            LeanTween.moveLocal(mOfferPackControl, mOfferPackControlInitPos, UserInterfaceScene.SC_BOTTOM_UI_SHOW_ANIM_DURATION).setDelay(lDelayTime).setEase(LeanTweenType.easeOutCubic);
          }
          if (mHintAlertControl.gameObject.transform.localPosition != mHintAlertControlInitPos)
          {
            // This is an assignment, not an addition, so the hint alert always waits 0.125 seconds
            // whatever the panels before it did.
            lDelayTime = 0.125f;
            LeanTween.moveLocal(mHintAlertControl, mHintAlertControlInitPos, UserInterfaceScene.SC_BOTTOM_UI_SHOW_ANIM_DURATION).setDelay(lDelayTime).setEase(LeanTweenType.easeOutCubic);
          }

          // The delay restarts at zero for the right-hand buttons, so their stagger does not
          // include the left panels' delays.
          lDelayTime = 0.0f;
          if (mHelpButton.gameObject.transform.localPosition != mHelpButtonInitPos)
          {
            // Help, share, both VIP buttons, the caterer truck and the community truck each set
            // the delay to exactly 0.125. Any of them that move therefore start together.
            lDelayTime = 0.125f;
            LeanTween.moveLocal(mHelpButton.gameObject, mHelpButtonInitPos, UserInterfaceScene.SC_BOTTOM_UI_SHOW_ANIM_DURATION).setDelay(lDelayTime).setEase(LeanTweenType.easeOutCubic);
          }

          if (mFBShareButton.gameObject.transform.localPosition != mFBShareButtonInitPos)
          {
            lDelayTime = 0.125f;
            LeanTween.moveLocal(mFBShareButton.gameObject, mFBShareButtonInitPos, UserInterfaceScene.SC_BOTTOM_UI_SHOW_ANIM_DURATION).setDelay(lDelayTime).setEase(LeanTweenType.easeOutCubic);
          }

          if(mVIPStatusButton.gameObject.transform.localPosition != mVIPStatusButtonInitPos)
          {
            lDelayTime = 0.125f;
            LeanTween.moveLocal(mVIPStatusButton.gameObject, mVIPStatusButtonInitPos, UserInterfaceScene.SC_BOTTOM_UI_SHOW_ANIM_DURATION).setDelay(lDelayTime).setEase(LeanTweenType.easeOutCubic);
          }

          if(mVIPIntroDlgBtn.gameObject.transform.localPosition != mVIPIntroDlgBtnInitPos)
          {
            lDelayTime = 0.125f;
            LeanTween.moveLocal(mVIPIntroDlgBtn.gameObject, mVIPIntroDlgBtnInitPos, UserInterfaceScene.SC_BOTTOM_UI_SHOW_ANIM_DURATION).setDelay(lDelayTime).setEase(LeanTweenType.easeOutCubic);
          }

          if (mCaterTruckButton.gameObject.transform.localPosition != mCaterTruckButtonInitPos)
          {
            lDelayTime = 0.125f;
            LeanTween.moveLocal(mCaterTruckButton.gameObject, mCaterTruckButtonInitPos, UserInterfaceScene.SC_BOTTOM_UI_SHOW_ANIM_DURATION).setDelay(lDelayTime).setEase(LeanTweenType.easeOutCubic);
          }

          if (mCommunityEventTruckButton.gameObject.transform.localPosition != mCommunityEventTruckButtonInitPos)
          {
            lDelayTime = 0.125f;
            LeanTween.moveLocal(mCommunityEventTruckButton.gameObject, mCommunityEventTruckButtonInitPos, UserInterfaceScene.SC_BOTTOM_UI_SHOW_ANIM_DURATION).setDelay(lDelayTime).setEase(LeanTweenType.easeOutCubic);
          }

          // From here the delay is added to. If at least one earlier right-hand button moved, the
          // chef hats button starts at 0.25, the goal control at 0.375 and so on. If none moved,
          // the chef hats button starts at 0.125. Buttons that need no move add nothing.
          if (mSCChefHatsButton.gameObject.transform.localPosition != mSCChefHatsButtonInitPos)
          {
            lDelayTime += 0.125f;
            LeanTween.moveLocal(mSCChefHatsButton.gameObject, mSCChefHatsButtonInitPos, UserInterfaceScene.SC_BOTTOM_UI_SHOW_ANIM_DURATION).setDelay(lDelayTime).setEase(LeanTweenType.easeOutCubic);
          }

          if (mSplEventGoalControl.gameObject.transform.localPosition != mSplEventGoalControlInitPos)
          {
            lDelayTime += 0.125f;
            LeanTween.moveLocal(mSplEventGoalControl.gameObject, mSplEventGoalControlInitPos, UserInterfaceScene.SC_BOTTOM_UI_SHOW_ANIM_DURATION).setDelay(lDelayTime).setEase(LeanTweenType.easeOutCubic);
          }

          if(mRemyCrossPromoBtn.gameObject.transform.localPosition != mRemyCrossPromoBtnInitPos)
          {
            lDelayTime += 0.125f;
            LeanTween.moveLocal(mRemyCrossPromoBtn.gameObject, mRemyCrossPromoBtnInitPos, UserInterfaceScene.SC_BOTTOM_UI_SHOW_ANIM_DURATION).setDelay(lDelayTime).setEase(LeanTweenType.easeOutCubic);
          }

          if(mPILStausBtn.gameObject.transform.localPosition != mPILStausBtnInitPos)
          {
            lDelayTime += 0.125f;
            LeanTween.moveLocal(mPILStausBtn.gameObject, mPILStausBtnInitPos, UserInterfaceScene.SC_BOTTOM_UI_SHOW_ANIM_DURATION).setDelay(lDelayTime).setEase(LeanTweenType.easeOutCubic);
          }

          if (mDailyCalendarControl.gameObject.transform.localPosition != mDailyCalendarControlInitPos)
          {
            lDelayTime += 0.125f;
            LeanTween.moveLocal(mDailyCalendarControl.gameObject, mDailyCalendarControlInitPos, UserInterfaceScene.SC_BOTTOM_UI_SHOW_ANIM_DURATION).setDelay(lDelayTime).setEase(LeanTweenType.easeOutCubic);
          }
          if (mDailyCalendarComingSoonCntrl.gameObject.transform.localPosition != mDailyCalendarComingSoonCntrlInitPos)
          {
            lDelayTime += 0.125f;
            LeanTween.moveLocal(mDailyCalendarComingSoonCntrl.gameObject, mDailyCalendarComingSoonCntrlInitPos, UserInterfaceScene.SC_BOTTOM_UI_SHOW_ANIM_DURATION).setDelay(lDelayTime).setEase(LeanTweenType.easeOutCubic);
          }
        }//animate..
        else
        {//no anim, so directly move back..
          // The instant show also places the refer-friend button, which the animated show above
          // never moves.
          mBoosterPackPanel.transform.localPosition         = mBoosterPackPanelInitPos;
          mOfferPackControl.transform.localPosition         = mOfferPackControlInitPos;
          mHelpButton.transform.localPosition               = mHelpButtonInitPos;
          mFBShareButton.transform.localPosition            = mFBShareButtonInitPos;
          mReferFriendButton.transform.localPosition        = mReferFriendButtonInitPos;
          mSCChefHatsButton.transform.localPosition         = mSCChefHatsButtonInitPos;
          mHintAlertControl.transform.localPosition         = mHintAlertControlInitPos;
          mCaterTruckButton.transform.localPosition         = mCaterTruckButtonInitPos;
          mCommunityEventTruckButton.transform.localPosition= mCommunityEventTruckButtonInitPos;
          mSplEventGoalControl.transform.localPosition      = mSplEventGoalControlInitPos;
          mRemyCrossPromoBtn.transform.localPosition        = mRemyCrossPromoBtnInitPos;
          mPILStausBtn.transform.localPosition              = mPILStausBtnInitPos;
          mVIPStatusButton.transform.localPosition          = mVIPStatusButtonInitPos;
          mVIPIntroDlgBtn.transform.localPosition           = mVIPIntroDlgBtnInitPos;
          mDailyCalendarControl.transform.localPosition     = mDailyCalendarControlInitPos;
          mDailyCalendarComingSoonCntrl.transform.localPosition     = mDailyCalendarComingSoonCntrlInitPos;
          
          // Refreshes the offer panels only after this instant placement; the animated show
          // returns without calling it.
          UpdateOfferPanels();
        }//no anim...
      }
      else
      {
        //hide...

        RectTransform currentUI = SCUtilities.GetCurrentUICanvasObject().GetComponent<RectTransform>();
        
        // The hidden x for right-hand buttons is half the canvas width plus 50 units. For a
        // 1080-wide canvas that is 540 + 50 = 590, beyond the right edge when the origin is
        // centred.
        float lWidth_hb             = (currentUI.rect.width / 2) + 50;

        //offscreen...
        float lBoosterPackPanelNewX = (mBoosterPackPanelInitPos.x) - (mBoosterPackPanel.GetComponent<RectTransform>().rect.width);
        // Each left panel's hidden x is its start x minus its own rect width. Example: start x
        // -400 and width 300 give -700.
        float lOfferPackControlNewX = (mOfferPackControlInitPos.x) - (mOfferPackControl.GetComponent<RectTransform>().rect.width);
        float lHintAlertControlNewX = (mHintAlertControlInitPos.x) - (mHintAlertControl.GetComponent<RectTransform>().rect.width);

        // On devices for which SCUtilities.IsDeviceIPhoneX returns true, the three left panels go
        // a further 70 units left. The earlier example becomes -770.
        if(SCUtilities.IsDeviceIPhoneX() == true)
        {
          lBoosterPackPanelNewX = (mBoosterPackPanelInitPos.x) - (mBoosterPackPanel.GetComponent<RectTransform>().rect.width) - 70;
          lOfferPackControlNewX = (mOfferPackControlInitPos.x) - (mOfferPackControl.GetComponent<RectTransform>().rect.width) - 70;
          lHintAlertControlNewX = (mHintAlertControlInitPos.x) - (mHintAlertControl.GetComponent<RectTransform>().rect.width) - 70;
        }
        
        
        if(canAnimate == true)
        {//need to animate...

          // The hide path uses 0.09-second steps, shorter than the show path's 0.125.
          float lDelayTime = 0.0f;
          
          if(mBoosterPackPanel.transform.localPosition.x != lBoosterPackPanelNewX)
          {
            lDelayTime += 0.09f;
            // Only x is tweened when hiding, so y and z stay at their current values.
            LeanTween.moveLocalX(mBoosterPackPanel, lBoosterPackPanelNewX, UserInterfaceScene.SC_BOTTOM_UI_HIDE_ANIM_DURATION).setEase(LeanTweenType.easeInCubic).setDelay(lDelayTime);
          }
          
          if(mOfferPackControl.transform.localPosition.x != lOfferPackControlNewX)
          {
            lDelayTime += 0.09f;
            // If both the booster panel and the offer pack move, they start at 0.09 and 0.18
            // seconds.
            LeanTween.moveLocalX(mOfferPackControl, lOfferPackControlNewX, UserInterfaceScene.SC_BOTTOM_UI_HIDE_ANIM_DURATION).setEase(LeanTweenType.easeInCubic).setDelay(lDelayTime);
          }
          if(mHintAlertControl.transform.localPosition.x != lHintAlertControlNewX)
          {
            // Assigned, not added, so the hint alert always waits 0.09 seconds.
            lDelayTime = 0.09f;
            LeanTween.moveLocalX(mHintAlertControl, lHintAlertControlNewX, UserInterfaceScene.SC_BOTTOM_UI_HIDE_ANIM_DURATION).setEase(LeanTweenType.easeInCubic).setDelay(lDelayTime);
          }

          // The delay restarts for the right-hand buttons. Those up to the community truck each
          // assign 0.09, so any that move start together.
          lDelayTime = 0.0f;
          if(mHelpButton.gameObject.transform.localPosition.x != lWidth_hb)
          {
            lDelayTime = 0.09f;
            LeanTween.moveLocalX(mHelpButton.gameObject, lWidth_hb, UserInterfaceScene.SC_BOTTOM_UI_HIDE_ANIM_DURATION).setEase(LeanTweenType.easeInCubic).setDelay(lDelayTime);
          }

          if(mFBShareButton.transform.localPosition.x != lWidth_hb)
          {
            lDelayTime = 0.09f;
            LeanTween.moveLocalX(mFBShareButton.gameObject, lWidth_hb, UserInterfaceScene.SC_BOTTOM_UI_HIDE_ANIM_DURATION).setEase(LeanTweenType.easeInCubic).setDelay(lDelayTime);
          }

          if(mVIPStatusButton.transform.localPosition.x != lWidth_hb)
          {
            lDelayTime = 0.09f;
            LeanTween.moveLocalX(mVIPStatusButton.gameObject, lWidth_hb, UserInterfaceScene.SC_BOTTOM_UI_HIDE_ANIM_DURATION).setEase(LeanTweenType.easeInCubic).setDelay(lDelayTime);
          }

          if(mVIPIntroDlgBtn.transform.localPosition.x != lWidth_hb)
          {
            lDelayTime = 0.09f;
            LeanTween.moveLocalX(mVIPIntroDlgBtn.gameObject, lWidth_hb, UserInterfaceScene.SC_BOTTOM_UI_HIDE_ANIM_DURATION).setEase(LeanTweenType.easeInCubic).setDelay(lDelayTime);
          }

          if(mCaterTruckButton.transform.localPosition.x != lWidth_hb)
          {
            lDelayTime = 0.09f;
            LeanTween.moveLocalX(mCaterTruckButton.gameObject, lWidth_hb, UserInterfaceScene.SC_BOTTOM_UI_HIDE_ANIM_DURATION).setEase(LeanTweenType.easeInCubic).setDelay(lDelayTime);
          }

          if(mCommunityEventTruckButton.transform.localPosition.x != lWidth_hb)
          {
            lDelayTime = 0.09f;
            LeanTween.moveLocalX(mCommunityEventTruckButton.gameObject, lWidth_hb, UserInterfaceScene.SC_BOTTOM_UI_HIDE_ANIM_DURATION).setEase(LeanTweenType.easeInCubic).setDelay(lDelayTime);
          }
         
          // From the chef hats button on, delays add up again. After any of the earlier right-hand
          // buttons moved, the sequence is 0.18, 0.27, 0.36 and so on, counting only buttons that
          // actually move.
          if(mSCChefHatsButton.transform.localPosition.x != lWidth_hb)
          {
            lDelayTime += 0.09f;
            LeanTween.moveLocalX(mSCChefHatsButton.gameObject, lWidth_hb, UserInterfaceScene.SC_BOTTOM_UI_HIDE_ANIM_DURATION).setEase(LeanTweenType.easeInCubic).setDelay(lDelayTime);
          }

          if(mSplEventGoalControl.transform.localPosition.x != lWidth_hb)
          {
            lDelayTime += 0.09f;
            LeanTween.moveLocalX(mSplEventGoalControl, lWidth_hb, UserInterfaceScene.SC_BOTTOM_UI_HIDE_ANIM_DURATION).setEase(LeanTweenType.easeInCubic).setDelay(lDelayTime);
          }

          if(mRemyCrossPromoBtn.transform.localPosition.x != lWidth_hb)
          {
            lDelayTime += 0.09f;
            LeanTween.moveLocalX(mRemyCrossPromoBtn.gameObject, lWidth_hb, UserInterfaceScene.SC_BOTTOM_UI_HIDE_ANIM_DURATION).setEase(LeanTweenType.easeInCubic).setDelay(lDelayTime);
          }

          if(mPILStausBtn.transform.localPosition.x != lWidth_hb)
          {
            lDelayTime += 0.09f;
            LeanTween.moveLocalX(mPILStausBtn.gameObject, lWidth_hb, UserInterfaceScene.SC_BOTTOM_UI_HIDE_ANIM_DURATION).setEase(LeanTweenType.easeInCubic).setDelay(lDelayTime);
          }

          if(mDailyCalendarControl.transform.localPosition.x != lWidth_hb)
          {
            lDelayTime += 0.09f;
            LeanTween.moveLocalX(mDailyCalendarControl, lWidth_hb, UserInterfaceScene.SC_BOTTOM_UI_HIDE_ANIM_DURATION).setEase(LeanTweenType.easeInCubic).setDelay(lDelayTime);
          }

          if(mDailyCalendarComingSoonCntrl.transform.localPosition.x != lWidth_hb)
          {
            lDelayTime += 0.09f;
            LeanTween.moveLocalX(mDailyCalendarComingSoonCntrl, lWidth_hb, UserInterfaceScene.SC_BOTTOM_UI_HIDE_ANIM_DURATION).setEase(LeanTweenType.easeInCubic).setDelay(lDelayTime);
          }
        }//need to animate...
        else
        {//do not anim...
          // The instant hide starts from each object's stored start position and replaces only x.
          // So y and z come from the start position, not from wherever the object currently sits.
          Vector3 lPos                      = mBoosterPackPanelInitPos;
          lPos.x                            = lBoosterPackPanelNewX;
          mBoosterPackPanel.transform.localPosition          = lPos;

          lPos                              = mOfferPackControlInitPos;
          lPos.x                            = lOfferPackControlNewX;
          mOfferPackControl.transform.localPosition          = lPos;
          
          lPos                              = mHintAlertControlInitPos;
          lPos.x                            = lHintAlertControlNewX;
          mHintAlertControl.transform.localPosition          = lPos;
          
          lPos                              = mHelpButtonInitPos;
          lPos.x                            = lWidth_hb;
          mHelpButton.transform.localPosition                = lPos;
          
          lPos                              = mFBShareButtonInitPos;
          lPos.x                            = lWidth_hb;
          mFBShareButton.transform.localPosition             = lPos;

          lPos                              = mVIPStatusButtonInitPos;
          lPos.x                            = lWidth_hb;
          mVIPStatusButton.transform.localPosition           = lPos;

          lPos                              = mVIPIntroDlgBtnInitPos;
          lPos.x                            = lWidth_hb;
          mVIPIntroDlgBtn.transform.localPosition           = lPos;
          
          lPos                              = mSCChefHatsButtonInitPos;
          lPos.x                            = lWidth_hb;
          mSCChefHatsButton.transform.localPosition          = lPos;
          
          lPos                              = mCaterTruckButtonInitPos;
          lPos.x                            = lWidth_hb;
          mCaterTruckButton.transform.localPosition          = lPos;

          lPos                              = mCommunityEventTruckButtonInitPos;
          lPos.x                            = lWidth_hb;
          mCommunityEventTruckButton.transform.localPosition = lPos;

          lPos                              = mSplEventGoalControlInitPos;
          lPos.x                            = lWidth_hb;
          mSplEventGoalControl.transform.localPosition       = lPos;

          lPos                              = mRemyCrossPromoBtnInitPos;
          lPos.x                            = lWidth_hb;
          mRemyCrossPromoBtn.transform.localPosition         = lPos;

          lPos                              = mPILStausBtnInitPos;
          lPos.x                            = lWidth_hb;
          mPILStausBtn.transform.localPosition               = lPos;

          lPos                              = mDailyCalendarControlInitPos;
          lPos.x                            = lWidth_hb;
          mDailyCalendarControl.transform.localPosition      = lPos;

          lPos                              = mDailyCalendarComingSoonCntrlInitPos;
          lPos.x                            = lWidth_hb;
          mDailyCalendarComingSoonCntrl.transform.localPosition      = lPos;
          
          // As in the instant show, offer panels are refreshed only after the instant placement.
          UpdateOfferPanels();
        }//no animate..
      }
    }//..ShowRightButtons

    /// <summary>
    /// Shows or hides one button chosen by inTag, moving only its local x. The shown x comes from
    /// the start position of the share button, the caterer truck or the community truck. Only an
    /// animated move that actually runs attaches a callback. It fires on arrival for the chef's
    /// table tag and after hiding for each of the three tags.
    /// </summary>
    public void MoveAnimBtn(bool inState, bool canAnimate, uint inTag, Button inBtnObj)
    {
      GameObject  lTmpButtonObj = inBtnObj.gameObject;
      // A tag matching none of the three branches leaves the shown x at 0.
      float       lInitPos_X    = 0.0f;

      if(inTag == (uint)SC_UI_BUTTON_TAGS.FB_SHARE_BUTTON_TAG)
      {//facebook share button...
        lInitPos_X = mFBShareButtonInitPos.x;
      }//facebook share button
      else if(inTag == (uint)SC_UI_BUTTON_TAGS.CHEFS_TABLE_BUTTON_TAG)
      {//chef's table button
        lInitPos_X = mCaterTruckButtonInitPos.x;
      }//..chef's table button
      else if(inTag == (uint)SC_UI_BUTTON_TAGS.COMMUNITY_EVENT_BUTTON_TAG)
      {//community event truck
        lInitPos_X = mCommunityEventTruckButtonInitPos.x;
      }

      // Only this button's running tween is cancelled, so other buttons keep any animation they
      // have.
      if(LeanTween.isTweening(inBtnObj.gameObject) == true)
      {//is tweening...
        LeanTween.cancel(inBtnObj.gameObject);
      }//..is tweening

      if(inState == true)
      {//..show transition
        if(canAnimate == true)
        {
          float     lDelayTime  = 0.0f;

          // No tween and no arrival callback is created when the button is already at its shown x.
          // Exact float comparison is used here, unlike the Vector3 checks in ShowRightButtons.
          if(lTmpButtonObj.transform.localPosition.x != lInitPos_X)
          {
            lDelayTime = 0.125f;

            LTDescr   lEaseTween  = LeanTween.moveLocalX(lTmpButtonObj, lInitPos_X, UserInterfaceScene.SC_BOTTOM_UI_SHOW_ANIM_DURATION).setEase(LeanTweenType.easeOutCubic).setDelay(lDelayTime);

            // Only the chef's table tag gets a callback on arrival; it receives the button's game
            // object.
            if(inTag == (uint)SC_UI_BUTTON_TAGS.CHEFS_TABLE_BUTTON_TAG)
            {//chef's table..
              lEaseTween.setOnComplete(()=>{
                CaterTruckButtonDidArrive(lTmpButtonObj);
              });                
            }//..chef's table..
          }
        }
        else
        {
          // The instant show keeps the current y and z and sets only x. No callback is called on
          // this path.
          Vector3 lStorePanelPos  = lTmpButtonObj.transform.localPosition;

          lStorePanelPos.x        = lInitPos_X;

          lTmpButtonObj.transform.localPosition = lStorePanelPos;
        }
      }//..show transition
      else
      {//..hide transition

        RectTransform currentUI   = SCUtilities.GetCurrentUICanvasObject().GetComponent<RectTransform>();

        // This hide offset is half the canvas width plus 10, smaller than the 50 used by
        // ShowRightButtons. The two methods therefore park buttons at different x values.
        float         lWidth_hb   = (currentUI.rect.width / 2) + 10;

        if(canAnimate == true)
        {//..animate
          float       lDelayTime  = 0.0f;

          // A button already at the hidden x gets no tween, so its hide-end callback does not run
          // either.
          if(lTmpButtonObj.transform.localPosition.x != lWidth_hb)
          {
            //offscreen - facebook/caterer/communityevent...

            lDelayTime = 0.125f;

            // This hide uses easeOutCubic, while ShowRightButtons hides with easeInCubic.
            LTDescr     lEaseTween  = LeanTween.moveLocalX(lTmpButtonObj, lWidth_hb, UserInterfaceScene.SC_BOTTOM_UI_HIDE_ANIM_DURATION).setEase(LeanTweenType.easeOutCubic).setDelay(lDelayTime);

            // Each of the three tags has its own completion handler, passed the same game object.
            // Any other tag still animates but gets no callback.
            if(inTag == (uint)SC_UI_BUTTON_TAGS.FB_SHARE_BUTTON_TAG)
            {//facebook share button...
              lEaseTween.setOnComplete(()=>{
                FBShareButtonHideAnimDidEnd(lTmpButtonObj);
              });
            }//facebook share button
            else if(inTag == (uint)SC_UI_BUTTON_TAGS.CHEFS_TABLE_BUTTON_TAG)
            {//chef's table button
              lEaseTween.setOnComplete(()=>{
                CaterTruckHideBtnAnimDidEnd(lTmpButtonObj);
              });
            }//..chef's table button
            else if(inTag == (uint)SC_UI_BUTTON_TAGS.COMMUNITY_EVENT_BUTTON_TAG)
            {//community event truck
              lEaseTween.setOnComplete(()=>{
                CommunityEventTruckHideBtnAnimDidEnd(lTmpButtonObj);
              });
            }
          }
        }//..animate
        else
        {//do not animate..
          // The instant hide sets x only and skips the hide-end callbacks entirely.
          Vector3     lStorePanelPos  = lTmpButtonObj.transform.localPosition;

          lStorePanelPos.x            = lWidth_hb;

          lTmpButtonObj.transform.localPosition = lStorePanelPos;
        }
      }
    }//..MoveAnimBtn

    /// <summary>
    /// Shows or hides the store element, store button and store icon together by sliding them along
    /// x. Nothing happens unless mStoreNIcon is set.
    /// </summary>
    public void ShowBottomLeftButtons(bool inState, bool canAnimate)
    {
      // Everything below is gated on mStoreNIcon being non-null. If it is null, no tween is
      // cancelled and nothing moves.
      GameObject dquestBtn = mStoreNIcon;
      if(dquestBtn != null)
      {
        // All three objects have their tweens cancelled before any show or hide starts, so a
        // reversed transition takes over from the current position.
        if(LeanTween.isTweening(mBottomMenuStoreElement) == true)
        {//is tweening...
          LeanTween.cancel(mBottomMenuStoreElement);
        }//..is tweening

        if(LeanTween.isTweening(mBottomMenuStoreButton.gameObject) == true)
        {//is tweening...
          LeanTween.cancel(mBottomMenuStoreButton.gameObject);
        }//..is tweening

        if(LeanTween.isTweening(mStoreNIcon) == true)
        {//is tweening...
          LeanTween.cancel(mStoreNIcon);
        }//..is tweening

        if(inState == true)
        {//..show transition
          if(canAnimate == true)
          {
            // Move store panel..

            if(mBottomMenuStoreElement.transform.localPosition.x != mBottomMenuStoreElementInitPos.x)
            {
              // The show tweens have no delay, so the three objects slide back together. Each one
              // is skipped if its x already matches its start x.
              LeanTween.moveLocalX(mBottomMenuStoreElement, mBottomMenuStoreElementInitPos.x, UserInterfaceScene.SC_BOTTOM_UI_SHOW_ANIM_DURATION).setEase(LeanTweenType.easeOutCubic);
            }

            if(mBottomMenuStoreButton.gameObject.transform.localPosition.x != mBottomMenuStoreButtonInitPos.x)
            {
              LeanTween.moveLocalX(mBottomMenuStoreButton.gameObject, mBottomMenuStoreButtonInitPos.x, UserInterfaceScene.SC_BOTTOM_UI_SHOW_ANIM_DURATION).setEase(LeanTweenType.easeOutCubic);
            }

            if(mStoreNIcon.transform.localPosition.x != mStoreNIconInitPos.x)
            {
              LeanTween.moveLocalX(mStoreNIcon, mStoreNIconInitPos.x, UserInterfaceScene.SC_BOTTOM_UI_SHOW_ANIM_DURATION).setEase(LeanTweenType.easeOutCubic);
            }
          }
          else
          {
            // The instant show places the store element, button and icon at their stored start positions.
            Vector3 lStorePanelPos            = mBottomMenuStoreElementInitPos;
            mBottomMenuStoreElement.transform.localPosition = lStorePanelPos;
            mBottomMenuStoreButton.gameObject.transform.localPosition = mBottomMenuStoreButtonInitPos;
            mStoreNIcon.transform.localPosition = mStoreNIconInitPos;
          }
        }//..show transition
        else
        {//..hide transition
          // The hide offset is the store button's rect width times 1.1, negated, and is applied to
          // all three objects. Example: a width of 200 gives -220, so a start x of 100 becomes
          // -120.
          float lWidth  = -mBottomMenuStoreButton.GetComponent<RectTransform>().rect.width * 1.1f;
          float lTargetBottomMenuStoreElementPosition = mBottomMenuStoreElementInitPos.x + lWidth;
          float lTargetBottomMenuButtonPosition = mBottomMenuStoreButtonInitPos.x + lWidth;
          float lTargetStoreNIconButtonPosition = mStoreNIconInitPos.x + lWidth;
          // Each target is measured from the stored start position, not the current one, so
          // repeated hides land on the same x.
          if(canAnimate == true)
          {
            if(mBottomMenuStoreElement.transform.localPosition.x != lTargetBottomMenuStoreElementPosition)
            {
              // All three hide tweens share the same 0.015-second delay and ease in, so they leave
              // together.
              LeanTween.moveLocalX(mBottomMenuStoreElement, lTargetBottomMenuStoreElementPosition, UserInterfaceScene.SC_BOTTOM_UI_HIDE_ANIM_DURATION).setEase(LeanTweenType.easeInCubic).setDelay(0.015f);
            }

            if(mBottomMenuStoreButton.gameObject.transform.localPosition.x != lTargetBottomMenuButtonPosition)
            {
              LeanTween.moveLocalX(mBottomMenuStoreButton.gameObject, lTargetBottomMenuButtonPosition, UserInterfaceScene.SC_BOTTOM_UI_HIDE_ANIM_DURATION).setEase(LeanTweenType.easeInCubic).setDelay(0.015f);
            }

            if(mStoreNIcon.transform.localPosition.x != lTargetStoreNIconButtonPosition)
            {
              LeanTween.moveLocalX(mStoreNIcon, lTargetStoreNIconButtonPosition, UserInterfaceScene.SC_BOTTOM_UI_HIDE_ANIM_DURATION).setEase(LeanTweenType.easeInCubic).setDelay(0.015f);
            }
          }
          else
          {
            // The instant hide takes y and z from each stored start position and x from the
            // computed hidden target.
            Vector3 lStorePanelPos            = mBottomMenuStoreElementInitPos;
            lStorePanelPos.x                  = lTargetBottomMenuStoreElementPosition;
            mBottomMenuStoreElement.transform.localPosition = lStorePanelPos;

            lStorePanelPos                    = mBottomMenuStoreButtonInitPos;
            lStorePanelPos.x                  = lTargetBottomMenuButtonPosition;
            mBottomMenuStoreButton.gameObject.transform.localPosition = lStorePanelPos;

            lStorePanelPos                    = mStoreNIconInitPos;
            lStorePanelPos.x                  = lTargetStoreNIconButtonPosition;
            mStoreNIcon.transform.localPosition = lStorePanelPos;
          }
        }//..hide transition
      }
    }//..ShowBottomLeftButtons

  }
}

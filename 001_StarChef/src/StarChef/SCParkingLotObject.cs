/*
 * Manages a parking lot object that keeps one slot object per slot info of its utility entity,
 * plus a table of tile positions for work-in-progress boards, indexed by slot level. On each
 * terrain UI update, boards standing on the positions of levels already reached are removed. With
 * animation they fade out under a ribbon spine effect and are terminated when the fade ends;
 * otherwise they are terminated at once. Unlocking upgrades past slots with zero initial capacity,
 * then refreshes the UI without animation. Update checks about once per accumulated second and
 * shows or hides a bubble on the first booth part when the collected count reaches the current
 * level's maximum.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Neuron;

namespace StarChef
{
  public class SCParkingLotObject : SCSpecialObject
  {
    public const string PARKING_SLOT_STAGE_0_IMG = "assets/images/ui_graphics/collection_scene/parking_a.png";
    public const string PARKING_SLOT_STAGE_1_IMG = "assets/images/ui_graphics/collection_scene/parking_b.png";
    public const string PARKING_SLOT_STAGE_2_IMG = "assets/images/ui_graphics/collection_scene/parking_c.png";
    public const string PARKING_SLOT_STAGE_3_IMG = "assets/images/ui_graphics/collection_scene/parking_d.png";
    public const string PARKING_SLOT_STAGE_4_IMG = "assets/images/ui_graphics/collection_scene/parking_e.png";

    /// <summary>
    /// Tag set on the bubble child so that ChildWithTag can find an existing bubble and only one is
    /// ever created per booth render element.
    /// </summary>
    public const int eParkingLotBubble = 12312;

    /// <summary>
    /// Holds one slot object per slot info, with IDs 0 to count-1 in slot order.
    /// </summary>
    private List<SCParkingSlotObject> mParkingSlots;
    /// <summary>
    /// Entry j lists the tile positions of the boards that cover slot level j; six entries are
    /// filled in Initialize.
    /// </summary>
    private List<List<CPoint>> mWipPositions;
    /// <summary>
    /// Seconds summed from Update's inVal since the last bubble check.
    /// </summary>
    private float mDelayAccum;

    public SCParkingLotObject(SCGameEntityTypes inEntityType, uint inEntityID, CRenderElement inRenderPartRef) :
      base(inEntityType, inEntityID, inRenderPartRef)
    {
      // Both the constructor and ReInitialize run this, and each call replaces both lists with new
      // ones.
      Initialize();
    }
    
    private void Initialize()
    {
      mParkingSlots = new List<SCParkingSlotObject>();
      mWipPositions = new List<List<CPoint>>();

      // With a null entity ref no slot objects are created, so GetParkingSlots returns an empty
      // list.
      SCUtilityItem lPLGameEntity = (SCUtilityItem)GetGameEntityRef();
      if (null != lPLGameEntity)
      {
        for (int i = 0; i < lPLGameEntity.GetSlotInfos().Count; ++i)
        {
          SCParkingSlotObject lParkingLotObj = new SCParkingSlotObject();
          lParkingLotObj.SetID(i);
          mParkingSlots.Add(lParkingLotObj);
        }
      }

      // The first two levels are covered by two tiles each and the rest by one; level 0, for
      // example, checks (83,172) and (83,168).
      List<CPoint> lWip1Pos = new List<CPoint>();
      lWip1Pos.Add(CGeometry.CPointMake(83, 172));
      lWip1Pos.Add(CGeometry.CPointMake(83, 168));
      mWipPositions.Add(lWip1Pos);

      List<CPoint> lWip2Pos = new List<CPoint>();
      lWip2Pos.Add(CGeometry.CPointMake(75, 172));
      lWip2Pos.Add(CGeometry.CPointMake(75, 168));
      mWipPositions.Add(lWip2Pos);

      List<CPoint> lWip3Pos = new List<CPoint>();
      lWip3Pos.Add(CGeometry.CPointMake(83, 176));
      mWipPositions.Add(lWip3Pos);

      List<CPoint> lWip4Pos = new List<CPoint>();
      lWip4Pos.Add(CGeometry.CPointMake(75, 176));
      mWipPositions.Add(lWip4Pos);

      List<CPoint> lWip5Pos = new List<CPoint>();
      lWip5Pos.Add(CGeometry.CPointMake(83, 180));
      mWipPositions.Add(lWip5Pos);

      List<CPoint> lWip6Pos = new List<CPoint>();
      lWip6Pos.Add(CGeometry.CPointMake(75, 180));
      mWipPositions.Add(lWip6Pos);

      mDelayAccum = 0f;
    }

    public override void ReInitialize()
    {
      base.ReInitialize();
      Initialize();
    }

    ~SCParkingLotObject()
    {
      
    }

    public override void Dispose()
    {
      mParkingSlots.Clear();
      mWipPositions.Clear();
      base.Dispose();
    }

    public virtual void LoadFromJson(Dictionary<string, object> inJsonValue)
    {

    }

    public virtual void SaveToJson(Dictionary<string, object> inJsonValue)
    {
      
    }

    public override void UpdateTheTerrainUI(bool inCanAnimate)
    {
      base.UpdateTheTerrainUI(inCanAnimate);

      //remove the unnecessary wip
      List<SCGameObject> lWipObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubTypeWithTerrainGroupId(SCGameEntityTypes.eSCGameEntityTypeParkingLotPart, (uint)SCParkingLotPartSubTypes.eSCParkingLotPartWorkInProgressBoard, (uint)GetTerrainGroupID());
      if (lWipObjects.Count > 0)
      {
        List<SCGameObject> lWipObjectsToRemove = new List<SCGameObject>();
        // Only the levels below the current slot level are matched. At level 2, entries 0 and 1
        // are used, which gives four tile positions.
        for (int j = 0; j < GetCurrentSlotLevel(); ++j)
        {
          for (int i = 0; i < mWipPositions[j].Count; ++i)
          {
            for (int k = 0; k < lWipObjects.Count; ++k)
            {
              // The Contains check keeps a board from being queued twice if it matches more than
              // one position.
              if (CGeometry.CPointEqualToPoint(mWipPositions[j][i], lWipObjects[k].GetTilePosition()) && !lWipObjectsToRemove.Contains(lWipObjects[k]))
              {
                lWipObjectsToRemove.Add(lWipObjects[k]);
              }
            }
          }
        }
        
        for (int i = 0; i < lWipObjectsToRemove.Count; ++i)
        {
          CRenderElement lRenderEl = lWipObjectsToRemove[i].GetRenderElementRef();
          if (inCanAnimate && null != lRenderEl)
          {
            lRenderEl.RemoveAllAnimations();
            // The object ID is stored as the tag so that FadeOutAnimationDidEnd can look up and
            // terminate the game object after the 1.25 second fade to the clear color.
            lRenderEl.SetTag(lWipObjectsToRemove[i].GetObjectID());
            
            CColorAnimation lColorAnim = new CColorAnimation().Init(1.25f, SCDefaults.SC_CLEAR_COLOR) as CColorAnimation;
            lColorAnim.SetAnimationDidEndSelector(FadeOutAnimationDidEnd);
            lRenderEl.AddAnimation(lColorAnim);

            // An 82x90 transparent container holds the ribbon spine effect and is attached as a
            // child of the fading board, which FadeOutAnimationDidEnd removes again.
            CRenderElement lSpineContainer = (new GameObject()).AddComponent<CRenderElement>();
            lSpineContainer.SetFrame(CGeometry.CRectMake(0, 0, 82, 90), false);
            lSpineContainer.ClearGraphics();
            lSpineContainer.SetColor(SCDefaults.SC_CLEAR_COLOR);
            lRenderEl.AddChild(lSpineContainer, false);
            lSpineContainer.Release();

            //center this
            CRect lFrame = lSpineContainer.GetFrame();
            // Centres the container: a board 120 wide gives x = (120 - 82) / 2 = 19.
            lFrame.origin.x = (lRenderEl.GetFrame().size.width - lSpineContainer.GetFrame().size.width) / 2;
            lFrame.origin.y = (lRenderEl.GetFrame().size.height - lSpineContainer.GetFrame().size.height) / 2;
            lSpineContainer.SetFrame(lFrame, false);

            SCTileMapScene lTmScene = CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>().GetTileMapScene().gameObject.GetComponent<SCTileMapScene>();
            SCSchemaManager.Instance.LoadSpineAnimationForElement(lSpineContainer, lTmScene.renderScene, "particles/ribbon_fly", string.Empty, false, 0, null);
            lSpineContainer.SetScaleValue(CGeometry.CPointMake(0.25f, 0.25f));
          }
          else
          {
            // Without animation, or when the board has no render element, it is terminated right
            // away.
            SCGameObjectManager.Instance.TerminateGameObject(lWipObjectsToRemove[i]);
          }
        }
      }
    }

    public override void UpgradeStage()
    {
      base.UpgradeStage();
    }

    public override void UnlockObject()
    {
      base.UnlockObject();
      SCUtilityItem lEntity = (SCUtilityItem)GetGameEntityRef();
      // Skips every slot with zero initial capacity. Capacities [0, 0, 5] at level 0 lead to two
      // upgrades that stop at level 2. The loop ends only at the slot count or at a nonzero slot,
      // so it relies on UpgradeStage raising GetCurrentSlotLevel.
      while (GetCurrentSlotLevel() < lEntity.GetSlotInfos().Count && lEntity.GetSlotInfos()[GetCurrentSlotLevel()].mInitialCapacity == 0)
      {
        UpgradeStage();
      }
      // Passing false terminates the boards of the skipped levels immediately instead of fading
      // them.
      UpdateTheTerrainUI(false);
    }

    public override void Update(float inVal)
    {
      // Nothing runs, not even base.Update, until this terrain group is unlocked.
      if (SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(18))
      {
        base.Update(inVal);

        mDelayAccum += inVal;
        // The accumulator is reset to 0 rather than reduced, so any remainder is lost: frames of
        // 0.4 trigger a check at 1.2 and restart from zero.
        if (mDelayAccum >= 1)
        {
          //lets get the main stage parking lot 
          List<SCGameObject> lList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeParkingLotPart, (uint)SCParkingLotPartSubTypes.eSCParkingLotPartBooth, false);
          if (lList.Count > 0)
          {
            CRenderElement lRenEl = lList[0].GetRenderElementRef();
            CRenderElement lBubble = lRenEl.ChildWithTag(eParkingLotBubble);

            // The bubble is due once the collected count is at least the maximum for the current
            // slot level.
            if (GetMaxCollectedValueCount(GetCurrentSlotLevel()) <= GetCollectedValueCount())
            {
              if (null == lBubble)
              {
                SCTileMapScene lTmScene = CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>().GetTileMapScene().gameObject.GetComponent<SCTileMapScene>();

                // A new bubble starts hidden and clear, centred horizontally and placed 60 units
                // above the booth at Z order 100. The block below makes it visible.
                lBubble = (new GameObject()).AddComponent<CRenderElement>();
                lRenEl.AddChild(lBubble, false);
                SCSchemaManager.Instance.LoadSceneSchemaForElement(lBubble, lTmScene.renderScene, "special_objects/parking_collection");
                lBubble.SetTag(eParkingLotBubble);
                lBubble.SetIsVisible(false);
                lBubble.SetColor(SCDefaults.SC_CLEAR_COLOR);
                lBubble.ClearGraphics();
                lBubble.SetZOrder(100f);
                lBubble.SetIsVisible(false);

                //center this
                CRect lFrame = lBubble.GetFrame();
                lFrame.origin.x = (lRenEl.GetFrame().size.width - lBubble.GetFrame().size.width) / 2;
                lFrame.origin.y = -60;
                lBubble.SetFrame(lFrame, false);

                lBubble.Release();
              }
              
              // Because of the visibility check, the 0.3 second fade to alpha 1 and the looping
              // bounce guide animation start once, not on every one-second check.
              if(null != lBubble && !lBubble.IsVisible())
              {
                lBubble.SetIsVisible(true);
                lBubble.SetAlpha(0);
                CFadeAnimation lFade = new CFadeAnimation();
                lFade.Init(0.3f, 1.0f);
                lBubble.RemoveAllAnimations();
                lBubble.AddAnimation(lFade);

                SCSchemaManager.Instance.LoadGuideAnimationForElement(lBubble, "guide/attribute_tutorial_bounce", true, null);
              }
            }
            else if (null != lBubble && lBubble.IsVisible())
            {
              // When the lot is no longer full the bubble is hidden but stays attached, so a later
              // check can reuse it through its tag.
              lBubble.SetIsVisible(false);
              lBubble.RemoveAllAnimations();
            }
          }

          mDelayAccum = 0;
        }
      }
    }

    public SCParkingSlotObject GetParkingSlot(int inID)
    {
      // A linear search by ID that returns null when no slot has that ID.
      SCParkingSlotObject lRetObj = null;
      foreach(SCParkingSlotObject lObj in mParkingSlots)
      {
        if (lObj.GetID() == inID)
        {
          lRetObj = lObj;
          break;
        }
      }
      return lRetObj;
    }

    public bool IsSlotUnlocked(int inSlotID)
    {
      // True only when none of the slot's positions holds a board in this terrain group. IDs
      // outside the six-entry position table return false, whatever the slot count is.
      bool lRetVal = true;
      if (0 <= inSlotID && inSlotID < mWipPositions.Count)
      {
        List<SCGameObject> lWipObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubTypeWithTerrainGroupId(SCGameEntityTypes.eSCGameEntityTypeParkingLotPart, (uint)SCParkingLotPartSubTypes.eSCParkingLotPartWorkInProgressBoard, (uint)GetTerrainGroupID());
        // The && lRetVal condition stops the outer loop after the first match, and break leaves
        // the inner one.
        for (int i = 0; i < mWipPositions[inSlotID].Count && lRetVal; ++i)
        {
          for (int k = 0; k < lWipObjects.Count; ++k)
          {
            if (CGeometry.CPointEqualToPoint(mWipPositions[inSlotID][i], lWipObjects[k].GetTilePosition()))
            {
              lRetVal = false;
              break;
            }
          }
        }
      }
      else
      {
        lRetVal = false;
      }
      return lRetVal;
    }

    public void FadeOutAnimationDidEnd(object inObj)
    {
      if (null != inObj)
      {
        // Called when the board's color animation ends. The receiver's tag holds the object ID set
        // in UpdateTheTerrainUI, and the spine container is removed before the game object is
        // terminated.
        CRenderElement lRenderEl = ((CAnimation)inObj).GetAnimationReceiver();
        lRenderEl.RemoveAllChilds(false);
        SCGameObject lGameObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint)lRenderEl.GetTag());
        if (null != lGameObject)
        {
          SCGameObjectManager.Instance.TerminateGameObject(lGameObject);
        }
      }
    }

    public List<SCParkingSlotObject> GetParkingSlots()
    {
      // Returns the internal list itself, so callers see and share any later changes to it.
      return mParkingSlots;
    }
  }
}

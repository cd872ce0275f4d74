using System;
using System.Collections.Generic;
using UnityEngine;
using Spine;

namespace StarChef
{
  public struct MoneyBackRewardInfo
  {
    private UInt32 mVIPRewardEntityId;
    private Int32 mVIPMoneyBackAmount;

    public MoneyBackRewardInfo(UInt32 inVIPRewardEntityId, Int32 inVIPMoneyBackAmount)
    {
      mVIPRewardEntityId = inVIPRewardEntityId;
      mVIPMoneyBackAmount = inVIPMoneyBackAmount;
    }
    public UInt32 GetVIPRewardEntityId() { return mVIPRewardEntityId; }
    public void SetVIPRewardEntityId(UInt32 inVal) { mVIPRewardEntityId = inVal; }

    public Int32 GetVIPMoneyBackRewardAmount() { return mVIPMoneyBackAmount; }
    public void SetVIPMoneyBackRewardAmount(Int32 inVal) { mVIPMoneyBackAmount = inVal; }

    

  }
  public class SCVIPManager
  {
    static SCVIPManager instance = null;

    public Int32 mMoneyBackCash;
    public Int32 mMoneyBackCoins;
    public Int32 mMoneyBackGoodies;
    public Int32 mMoneyBackChefHats;
    public Int32 mVIPPointsToCredit;
    public Int32 mVIPDurationToCredit;

    public bool mBoosterIAP;
    private bool mIsLeveledUp;
    private Int32 mPointsAdded;
    private bool mIsTutorialActive;

    private bool mIsVipRewardCollected;

    private List<MoneyBackRewardInfo> mMoneyBackRewardInfoList;

    private Boolean mHasBoosterPackExtended;

    public SCVIPManager()
    {
      mMoneyBackCash = 0;
      mMoneyBackCoins = 0;
      mMoneyBackGoodies = 0;
      mMoneyBackChefHats = 0;
      mVIPPointsToCredit = 0;
      mVIPDurationToCredit = 0;
      mBoosterIAP = false;
      mIsLeveledUp = false;
      mPointsAdded = 0;
      mIsVipRewardCollected = true;
      mHasBoosterPackExtended = false;
      mMoneyBackRewardInfoList = new List<MoneyBackRewardInfo>();
    }

    public static SCVIPManager Instance
    {
      get
      {
        if (instance == null)
        {
          instance = new SCVIPManager();
        }
        return instance;
      }
    }

    public void SetHasBoosterPackExtended(Boolean value)
    {
      mHasBoosterPackExtended = value;
    }

    public Boolean GetHasBoosterPackExtended()
    {
      return mHasBoosterPackExtended;
    }
    
    #region param_accessors
    public Int32 GetMoneyBackCoins() { return mMoneyBackCoins; }
    public void SetMoneyBackCoins(Int32 inVal) 
    {
      mMoneyBackCoins = inVal;
    }

    public Int32 GetMoneyBackCash() { return mMoneyBackCash; }
    public void SetMoneyBackCash(Int32 inVal) 
    {
      mMoneyBackCash = inVal;
    }

    public Int32 GetMoneyBackGoodies() { return mMoneyBackGoodies; }
    public void SetMoneyBackGoodies(Int32 inVal) 
    {
      mMoneyBackGoodies = inVal;
    }

    public Int32 GetMoneyBackChefHats() { return mMoneyBackChefHats; }
    public void SetMoneyBackChefHats(Int32 inVal) 
    {
      mMoneyBackChefHats = inVal;
    }

    public Int32 GetVIPPointsToCredit() { return mVIPPointsToCredit; }
    public void SetVIPPointsToCredit(Int32 inVal) { mVIPPointsToCredit = inVal; }

    public Int32 GetVIPDurationToCredit() { return mVIPDurationToCredit; }
    public void SetVIPDurationToCredit(Int32 inVal) { mVIPDurationToCredit = inVal; }

    public Boolean GetIsBoosterIAP() { return mBoosterIAP; }
    public void SetBoosterIAP(Boolean inState) { mBoosterIAP = inState; }

    public Boolean IsVIPRewardCollected() { return mIsVipRewardCollected; }
    public void SetIsVIPRewardCollected(Boolean inVal) { mIsVipRewardCollected = inVal; }

    #endregion

    #region vip_internals
    public void AddVIPPoints(Int32 inPoints)
    {
      mPointsAdded = inPoints;
      SCUserDetailsManager.Instance.SetVIPPoints(SCUserDetailsManager.Instance.GetVIPPoints() + inPoints);
    }

    public void AddVIPDuration(Int32 inDuration)
    {
      if (IsVIPTimeActive())
      {
        SCUserDetailsManager.Instance.SetVIPDuration(SCUserDetailsManager.Instance.GetVIPDuration() + inDuration);

        SCVIPBenefitConfig benefit = GetCurrentVIPBenefitConfig();
        if (benefit != null)
        {
          if (benefit.IsBenefitUnlimitedVIPTimeAvailable() == true)
          {
            double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
            if (
              (SCUserDetailsManager.Instance.GetVIPStartTime() <= currentTime &&
                currentTime <= SCUserDetailsManager.Instance.GetVIPStartTime() + SCUserDetailsManager.Instance.GetVIPDuration())
             == false)
            {
              SCUserDetailsManager.Instance.SetVIPStartTime(currentTime);
            }

          }
        }
      }
      else
      {
        SCUserDetailsManager.Instance.SetVIPStartTime(SCGameTimeManager.Instance().GetCurrentTime());
        SCUserDetailsManager.Instance.SetVIPDuration(inDuration);

      // Show the VIP Time View.
      VIPSystemScene vip_system_scene = SceneHandler.Instance().GetDialogScene<VIPSystemScene>(50001);
        if(vip_system_scene != null)
        {
          vip_system_scene.HideVIPCenterView(); // Hide the VIP Center View in case it is opened.
          vip_system_scene.ShowVIPTimeView();
          vip_system_scene.SetupVIPTime();
        }
    }
  }


    public void AddVIPInfos(Int32 inPoints, Int32 inDuration)
    {
      mVIPPointsToCredit = inPoints;
      mVIPDurationToCredit = inDuration;
      AddVIPDuration(inDuration);
      AddVIPPoints(inPoints);

      CheckForVIPLevelUp();
      UpdateVIPInfoInapp();
    }

    public Boolean IsVIPTimeActive()
    {
      Boolean isVIPTimeActive = false;
      double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
      SCVIPLevelConfig levelConfig = SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(SCUserDetailsManager.Instance.GetVIPLevel());
      isVIPTimeActive = (levelConfig != null);
      isVIPTimeActive = isVIPTimeActive && ((SCUserDetailsManager.Instance.GetVIPStartTime() <= currentTime &&
                                            currentTime <= SCUserDetailsManager.Instance.GetVIPStartTime() + SCUserDetailsManager.Instance.GetVIPDuration()) ||
                                            levelConfig.GetBenefit().IsBenefitUnlimitedVIPTimeAvailable());

      return isVIPTimeActive;
    }

    
    public SCVIPLevelConfig GetCurrentVIPLevelConfig()
    {
      return SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(SCUserDetailsManager.Instance.GetVIPLevel());
    }

    public SCVIPLevelConfig GetVIPLevelConfigForLevel(Int32 inLevel) 
    {
      return SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(inLevel);
    }

    public SCVIPBenefitConfig GetCurrentVIPBenefitConfig()
    {
      SCVIPBenefitConfig benefit = null;
      SCVIPLevelConfig levelConfig = SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(SCUserDetailsManager.Instance.GetVIPLevel());
      if (levelConfig != null)
      {
        benefit = levelConfig.GetBenefit();
      }
      return benefit;
    }


    public bool IsBenefitAvailable(SCVIPBenefit inBenefit)
    {
      Boolean isBenefitAvailable = false;
      SCVIPBenefitConfig benefit = GetCurrentVIPBenefitConfig();
      if (benefit != null && benefit.IsBenefitAvailable(inBenefit) == true)
      {
        if (benefit.IsBenefitPermanent(inBenefit) == true || IsVIPTimeActive() == true)
        {
          isBenefitAvailable = true;
        }
      }

      return isBenefitAvailable;
    }

    public void CheckForVIPLevelUp()
    {
      SCVIPLevelConfig levelConfig = SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(SCUserDetailsManager.Instance.GetVIPLevel() + 1);
      if (levelConfig != null)
      {
        Int32 levelAchieved = SCVIPConfigManager.Instance().GetVIPLevelBasedOnPoints();
        if (SCUserDetailsManager.Instance.GetVIPLevel() < levelAchieved)
        {
          SCUserDetailsManager.Instance.SetVIPLevel(levelAchieved);

          if (levelAchieved > 1)
          {
            mIsLeveledUp = true;
          }

          SCEventManager.Instance.SetVIPLevelCustomDimension(levelAchieved);

          if (SCTutorialManager.Instance().IsTutorialStepCompleted((uint)SCStarChefTutorialsTags.eVIPExistingTutorial) == true)
          {
            if (SCUserDetailsManager.Instance.GetVIPLevel() > 1)
            {
              if (SCTutorialManager.Instance().IsTutorialStepCompleted((uint)SCStarChefTutorialsTags.eVIPInitialTutorial) == true ||
                  SCTutorialManager.Instance().IsTutorialStepCompleted((uint)SCStarChefTutorialsTags.eVIPExistingTutorial_4) == true)
              {
                SCTutorialManager.Instance().RemoveTutorialWithId((uint)SCStarChefTutorialsTags.eVIPLevelUp);
                SCTutorialManager.Instance().GetTutorialHandler().ShowVIPLevelUpTutorial();
              }
            }
          }

        }
      }
    }

    void UpdateVIPInfoInapp()
    {
      SCHintSystemManager.Instance().CheckAndResetIfShowingVIPHint();
    }

    public Int32 GetCurrentVIPBenefit(SCVIPBenefit inBenefit)
    {
      Int32 benefitVal = 0;
      SCVIPBenefitConfig benefitConfig = Instance.GetCurrentVIPBenefitConfig();
      if (benefitConfig != null)
      {
        switch(inBenefit)
        {
          case SCVIPBenefit.eIAPExtra:
          {
            benefitVal = benefitConfig.GetIAPExtraPercent();
          }
          break;

          case SCVIPBenefit.mCookingTimeReduction:
          {
            benefitVal = benefitConfig.GetCookingTimeReductionPercent();
          }
          break;

          case SCVIPBenefit.mPlantGrowthTimeReduction:
          {
            benefitVal = benefitConfig.GetPlantGrowthTimeReductionPercent();
          }
          break;

          case SCVIPBenefit.ePlotExpansionMoneyBack:
          {
            benefitVal = benefitConfig.GetPlotExpansionMoneyBackPercent();
          }
          break;

          case SCVIPBenefit.mApplianceMoneyBack:
          {
            benefitVal = benefitConfig.GetApplianceMoneyBackPercent();
          }
          break;

          case SCVIPBenefit.mDecorMoneyBack:
          {
            benefitVal = benefitConfig.GetDecorMoneyBackPercent();
          }
          break;

          case SCVIPBenefit.eGoodieTimeReduction:
          {
            benefitVal = benefitConfig.GetGoodieTimeReductionPercent();
          }
          break;

          case SCVIPBenefit.eAdsReward:
          {
            benefitVal = benefitConfig.GetAdsRewardMultiplier();
          }
          break;

          case SCVIPBenefit.eSendGiftSlots:
          {
            benefitVal = benefitConfig.GetSendGiftSlots();
          }
          break;
          
          case SCVIPBenefit.mSpeedUpTimeMoneyBack:
          {
            benefitVal = benefitConfig.GetSpeedUpTimeMoneyBackPercent();
          }
          break;

          default:
          break;
        }
      }
      return benefitVal;
    }

    public Int32 GetMoneyBackValue(Int32 inPercent, Int32 inVal)
    {
      Int32 moneyBackVal = 0;

      if (inVal > 0 && inPercent > 0)
        {
          moneyBackVal = (Int32)System.Math.Round((inVal * inPercent) / 100.0);
          if (moneyBackVal == 0)
          {
            moneyBackVal = 1;
          }
        }
      return moneyBackVal;
    }
    #endregion
    
    public Boolean IsLeveledUp() { return mIsLeveledUp; }
    public void SetIsLeveledUp(Boolean leveledUp) { mIsLeveledUp = leveledUp; }
    public Int32 GetPointsAdded() { return mPointsAdded; }
    public Boolean WasTutorialActive() { return mIsTutorialActive; }
    public void SetTutorialActive(Boolean tutorialActive) { mIsTutorialActive = tutorialActive; }
    #region vip_level_up
    public void OnCompletingLevelUpIntroAnimation(TrackEntry inEntry)
    {
      inEntry.Complete -= new Spine.AnimationState.TrackEntryDelegate(OnCompletingLevelUpIntroAnimation);

    SceneHandler.Instance().mUserInterfaceScene.ShowVIPSystemScene(true, VIPSystemTabType.eVIPSystemTabVIPCenter);
      Instance.UpdateVIPLoungeInTerrain();
    }

    String GetCurrentVIPLoungeName()
    {
      String loungeAnimName = "vip_lounge_level_00";
      Int32 currentVIPLevel = SCUserDetailsManager.Instance.GetVIPLevel();
      if (currentVIPLevel > 0)
      {
        loungeAnimName = "vip_lounge_level_0" + currentVIPLevel.ToString();
      }
      return loungeAnimName;
    }

    public void ShowVIPLoungeLevelUpIntroAnimation()
    {
      String loungeAnimName = GetCurrentVIPLoungeName() + "_intro";
      List<SCGameObject> vipLoungeGameObjList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((UInt32)SCGameEntityId.eSCGameEntityIDVIPLounge);
      if (vipLoungeGameObjList.Count > 0)
      {
        SCGameObject vipLoungeObj = vipLoungeGameObjList[0];
        Neuron.CRenderElement renderElement = vipLoungeObj.GetRenderElementRef();
        if (renderElement.mParGameObject != null && renderElement.mParGameObject.transform.childCount > 1 )
        {
          GameObject animationObj = renderElement.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
          Spine.Unity.SkeletonAnimation skAnim = animationObj.GetComponent<Spine.Unity.SkeletonAnimation>();

          if (skAnim.skeletonDataAsset.GetSkeletonData(true).FindAnimation(loungeAnimName) != null)
          {
            TrackEntry tEntry = skAnim.state.SetAnimation(0, loungeAnimName, false);
            tEntry.Complete += new Spine.AnimationState.TrackEntryDelegate(OnCompletingLevelUpIntroAnimation);
          }
          skAnim.loop = false;
        }
      }
    }
    #endregion

    #region others
    
    public void UpdateVIPLoungeInTerrain()
    {
      String loungeAnimName = GetCurrentVIPLoungeName();
      List<SCGameObject> vipLoungeGameObjList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((UInt32)SCGameEntityId.eSCGameEntityIDVIPLounge);
      if (vipLoungeGameObjList.Count > 0)
      {
        SCGameObject vipLoungeObj = vipLoungeGameObjList[0];
        Neuron.CRenderElement renderElement = vipLoungeObj.GetRenderElementRef();
        if (renderElement.mParGameObject != null && renderElement.mParGameObject.transform.childCount > 1)
        {
          GameObject animationObj = renderElement.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
          Spine.Unity.SkeletonAnimation skAnim = animationObj.GetComponent<Spine.Unity.SkeletonAnimation>();

          if (skAnim.skeletonDataAsset.GetSkeletonData(true).FindAnimation(loungeAnimName) != null)
          {
            skAnim.state.SetAnimation(0, loungeAnimName, true);
          }
          skAnim.loop = false;
        }
      }
    }
    
    public UInt32 GetVIPLoungeObjectId()
    {
      UInt32 vipLoungeObjectId = 0;
      List<SCGameObject> vipObjList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((UInt32)SCGameEntityId.eSCGameEntityIDVIPLounge);
      if (vipObjList.Count > 0)
      {
        SCGameObject vipLoungeObj = vipObjList[0];
        vipLoungeObjectId = vipLoungeObj.GetObjectID();
      }
      return vipLoungeObjectId;
    }
    #endregion

    #region LOCAL_NOTIFICATIONS
    public void ScheduleLocalNotifications()
    {
      SCVIPLevelConfig levelConfig = SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(SCUserDetailsManager.Instance.GetVIPLevel());
      if (levelConfig != null && levelConfig.GetBenefit().IsBenefitUnlimitedVIPTimeAvailable() == false)
      {
        Double remDuration = SCUserDetailsManager.Instance.GetVIPStartTime() + SCUserDetailsManager.Instance.GetVIPDuration() - 
                         SCGameTimeManager.Instance().GetCurrentTime();
      
        Int32 thresholdDuration = SCUserDetailsManager.Instance.GetVIPDuration() * SCGameVariablesConfigManager.Instance().GetVIPTimeRemainPrimaryThreshold() / 100;
        Int32 triggerTime = 0;
        if (remDuration > thresholdDuration)
        {
          triggerTime = (Int32)(remDuration - thresholdDuration);
          GenerateLocalNotificationForVIPSystem(thresholdDuration, triggerTime);
        }

        Int32 secondaryThresholdDuration = SCUserDetailsManager.Instance.GetVIPDuration() * SCGameVariablesConfigManager.Instance().GetVIPTimeRemainSecondaryThreshold() / 100;
        if (remDuration > secondaryThresholdDuration)
        {
          triggerTime = (Int32)(remDuration - secondaryThresholdDuration);
          GenerateLocalNotificationForVIPSystem(secondaryThresholdDuration, triggerTime);
        }
      }
    }

    public void GenerateLocalNotificationForVIPSystem(Int32 thresholdDuration, Int32 triggerTime)
    {
      String remTimeString = SCUtilities.GetShortStringForTime(thresholdDuration);
      String localizedMsg = CLocalizationManager.Instance().GetLocalizedStringForKey("LOC_NOTI_VIP_TIME_REM", String.Empty);
      if (localizedMsg != "LOC_NOTI_VIP_TIME_REM")
      {
        SCLocalNotificationManager.Instance.GenerateLocalNotification(Neuron.CUtilities.CStringWithFormat(localizedMsg, new System.Object[] { remTimeString }),
                                                                      triggerTime, 0);
      }
    }
    #endregion

    public Boolean IsVIPTutorialActive()
    {
      return (SCTutorialManager.Instance().GetCurrentTutorialNumber() == (uint)SCStarChefTutorialsTags.eVIPInitialTutorial ||
              SCTutorialManager.Instance().GetCurrentTutorialNumber() == (uint)SCStarChefTutorialsTags.eVIPExistingTutorial_4  ||
              SCTutorialManager.Instance().GetCurrentTutorialNumber() == (uint)SCStarChefTutorialsTags.eVIPExistingTutorial_3 ||
              SCTutorialManager.Instance().GetCurrentTutorialNumber() == (uint)SCStarChefTutorialsTags.eVIPLevelUp) &&
             SCTutorialManager.Instance().GetIsTutorialActive();
    }

    public void SetAndShowVIPRewardAfterDelay(UInt32 entityId, Int32 vipMoneyBackValue)
    {
      MoneyBackRewardInfo rewardInfo = new MoneyBackRewardInfo(entityId, vipMoneyBackValue);
      mMoneyBackRewardInfoList.Add(rewardInfo);
      SCCollectiblesConfigManager.Instance().UpdateCollectibleToBeCollected(entityId, vipMoneyBackValue);
      Instance.SetIsVIPRewardCollected(false);
      Neuron.CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(ShowVIPMoneyBackRewardCollectionScene, (object)this, 3.0f);
    }

    public void ShowVIPMoneyBackRewardCollectionScene()
    {

      UserInterfaceScene uiScene = SceneHandler.Instance().mUserInterfaceScene;
      if (mMoneyBackRewardInfoList.Count > 0)
      {
        MoneyBackRewardInfo rewardInfo = mMoneyBackRewardInfoList[0];
        uiScene.ShowVIPMoneyBackDialog(rewardInfo.GetVIPRewardEntityId(), rewardInfo.GetVIPMoneyBackRewardAmount());
        mMoneyBackRewardInfoList.RemoveAt(0);
      }
    }

    public void UpdateVIPStatusAfterInApp()
    {
      SCVIPLevelConfig levelConfig = SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(SCUserDetailsManager.Instance.GetVIPLevel());
      if (levelConfig != null && levelConfig.GetBenefit().IsBenefitUnlimitedVIPTimeAvailable() == false)
      {
        UserInterfaceScene uiScene = SceneHandler.Instance().mUserInterfaceScene;
        uiScene.ShowVIPStatusAfterIAP();
      }
      else if (levelConfig != null && levelConfig.GetBenefit().IsBenefitUnlimitedVIPTimeAvailable() == true)
      {
        UserInterfaceScene uiScene = SceneHandler.Instance().mUserInterfaceScene;
        uiScene.SetVIPStatusDurationAsUnlimited();
      }

      Boolean isFirstInAppPurchase = SCInappPurchaseManager.Instance.IsFirstInAppPurchase();

      if ((SCUserDetailsManager.Instance.GetCurrentLevelNumber() > 5u) &&
          isFirstInAppPurchase == true &&
          SCTutorialManager.Instance().IsTutorialStepCompleted((uint)SCStarChefTutorialsTags.eVIPExistingTutorial_4) == false)
      {
        SCVIPManager.Instance.SetTutorialActive(true);
        SCInappPurchaseManager.Instance.SetFirstInAppPurchase(false);

        PlayerPrefs.SetInt("shd_vip_tut", 1);

        SCTutorialManager.Instance().GetTutorialHandler().ShowVIPInitialPayerTutorial();
      }
    }
  }
}

/*
 * Confirms a TelraRa purchase or restore. The caller passes pack info through Intialize before
 * SetupScene. SetupScene picks a restore, free-trial or purchase header, fills the subscription
 * duration and the VIP rewards for the rounded price, and shows either the TelraRa title or the
 * price due after the trial. Awake parks three holders off-screen; DialogShowComplete slides them
 * back and then pops the OK button, which updates VIP status and closes.
 */
using System;

using UnityEngine;
using UnityEngine.UI;



namespace StarChef
{
  public class TelraRaPurchaseSuccessDialog : DialogScene
  {
    public Text mHeader;
    public Text mPILBenefitDuration;    
    public Text mPILText;
    public Text mVIPBenefitDesc;
    public Text mVIPPoints;
    public Text mVIPDuartion;
    public Text mOKBtnText;
    public Button mOKButton;
    public GameObject mTableViewHolder;
    public GameObject mMatImageHolder;
    public GameObject mContentViewHolder;
    
	  /// <summary>
	  /// Pack being confirmed, null until Intialize is called.
	  /// </summary>
	  private SCTelraRaInfo mTelraRaInfo;
    private Vector3            mTableViewHolderOrgPos;
    private Vector3            mMatImageHolderOrgPos;
    private Vector3            mContentViewHolderOrgPos;
    
    public override void Awake()
    {
      base.Awake();

      // Resting positions are saved before any offset is applied, so they are the tween targets in
      // UpdateViewAnimations.
      mTableViewHolderOrgPos   = mTableViewHolder.transform.localPosition;
      mMatImageHolderOrgPos    = mMatImageHolder.transform.localPosition;
      mContentViewHolderOrgPos = mContentViewHolder.transform.localPosition;

      mTableViewHolder.SetActive(false);
      mMatImageHolder.SetActive(false);
      mContentViewHolder.SetActive(false);
      mOKButton.gameObject.SetActive(false);
      
      // The table and content holders start one height below rest and the mat one width to the
      // left. For example, height 200 at rest y = 0 starts at y = -200.
      Vector3 tablePosMove = mTableViewHolderOrgPos;
      tablePosMove.y -= mTableViewHolder.GetComponent<RectTransform>().sizeDelta.y;
      mTableViewHolder.transform.localPosition = tablePosMove;

      Vector3 matPosMove = mMatImageHolderOrgPos;
      matPosMove.x -= mMatImageHolder.GetComponent<RectTransform>().sizeDelta.x;
      mMatImageHolder.transform.localPosition = matPosMove;
      
      Vector3 contentPosMove = mContentViewHolderOrgPos;
      contentPosMove.y -= mContentViewHolder.GetComponent<RectTransform>().sizeDelta.y;
      mContentViewHolder.transform.localPosition = contentPosMove;

      // The OK listener is wired once here, so a single tap runs OkBtnClicked once.
      mOKButton.onClick.AddListener(() => {
          OkBtnClicked();
        });
    }

    /// <summary>
    /// This must be called before SetupScene. SetupScene reads mTelraRaInfo without checking
    /// it for null.
    /// </summary>
    public void Intialize(SCTelraRaInfo inTelraRaInfo)
    {
      mTelraRaInfo = inTelraRaInfo;
    }

    public override void SetupScene()
    {
      base.SetupScene();

      // A restore shows a restore header and hides the VIP lines. The VIP texts below are still
      // filled but stay hidden.
      if(SCInappPurchaseManager.Instance.IsRestoringPurchase())
      {
        mHeader.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("PIL_RESTORE_SUCCES", string.Empty));
        mVIPBenefitDesc.gameObject.SetActive(false);
        mVIPPoints.gameObject.SetActive(false);
        mVIPDuartion.gameObject.SetActive(false);
      }
      else
      {
        double remainingDays = SCTelraRaManager.Instance().GetRemainingFreeTrialDuration(mTelraRaInfo.GetPackId());

        // The free-trial header shows when no trial was used yet or trial time remains. For
        // example, a used trial with 3 remaining still shows it, while a used trial with 0
        // remaining shows purchase success.
        if(!SCTelraRaManager.Instance().IsFreeTrailAvailedForPackID(mTelraRaInfo.GetPackId()) || remainingDays > 0)
        {
          string freeTrailDurationDay = SCUtilities.GetTimeStringForSubscription(mTelraRaInfo.GetFreeTrailDays());
          string freeTrialDuration = CLocalizationManager.Instance().GetLocalizedStringForKey("FREE_TRL_HDR", string.Empty);
          freeTrialDuration = Neuron.CUtilities.CStringWithFormat(freeTrialDuration, freeTrailDurationDay);
          mHeader.SetText(freeTrialDuration);
        }
        else
        {
          mHeader.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("PIL_PRCSE_SUCCES", string.Empty));
        }

      }
      
      string subscriptionDurationDay  = SCUtilities.GetTimeStringForSubscription(mTelraRaInfo.GetSubscriptionDays());
      mPILBenefitDuration.SetText(subscriptionDurationDay);
      mVIPBenefitDesc.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("VIP_BENFT_DESC", string.Empty));
      double cost = System.Convert.ToDouble(mTelraRaInfo.GetPackCost());
      // Rounding matches the pack list, so 4.99 becomes 5 for the VIP points and duration lookups.
      int roundedCost = (int)System.Math.Round(cost);
      mVIPPoints.SetText(SCVIPConfigManager.Instance().GetVIPPointsForIAPPrice(roundedCost).ToString());
      mVIPDuartion.SetText(SCUtilities.GetShortStringForTime(SCVIPConfigManager.Instance().GetVIPDurationForIAPPrice(roundedCost)));

      mOKBtnText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey("OK", string.Empty) );

      // A used trial or a restore shows the TelraRa title. A first-time trial shows the price
      // charged after the trial, falling back to "$" plus the config cost when the store gives no
      // cost string.
      if(SCTelraRaManager.Instance().IsFreeTrailAvailedForPackID(mTelraRaInfo.GetPackId()) || SCInappPurchaseManager.Instance.IsRestoringPurchase())
      {
        mPILText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("TELRARA", string.Empty));
      }
      else
      {
        string packCost = SCInappPurchaseManager.Instance.GetProductCostString(mTelraRaInfo.GetPackId());
        if (string.IsNullOrEmpty(packCost) || packCost.Length == 0)
        {
          packCost = "$" + mTelraRaInfo.GetPackCost();
        }

        // These material and font settings are applied only on this path, so the title line keeps
        // the prefab's styling.
        mPILText.SetTextMaterial(SCDefaults.SC_UI_RECIPE_NAME_FONT_MATERIAL);
        mPILText.font = Resources.Load<Font>("game_fonts/Futura-Heavy");
        mPILText.SetText(Neuron.CUtilities.CStringWithFormat(CLocalizationManager.Instance().GetLocalizedStringForKey("PCK_CST_AFR_TRL_END", string.Empty), packCost));
      }
    }

    public override void DialogShowComplete(object inObject)
    {
      base.DialogShowComplete(inObject);

      UpdateViewAnimations();
    }

    private void UpdateViewAnimations()
    {
      // The table moves over 0 to 0.75 s, the mat over 0.5 to 1.25 s and the content over 1.2 to
      // 1.95 s. Then the OK button appears with the pop animation.
      float duration = 0.75f;
      mTableViewHolder.SetActive(true);
      LeanTween.moveLocalY(mTableViewHolder, mTableViewHolderOrgPos.y, duration).setEase(LeanTweenType.easeOutCubic);

      mMatImageHolder.SetActive(true);
      LeanTween.moveLocalX(mMatImageHolder, mMatImageHolderOrgPos.x, duration).setDelay(0.5f).setEase(LeanTweenType.easeOutCubic);

      mContentViewHolder.SetActive(true);
      LeanTween.moveLocalY(mContentViewHolder, mContentViewHolderOrgPos.y, duration).setDelay(1.2f).setEase(LeanTweenType.easeOutCubic)
               .setOnComplete(() => {
                  if(mOKButton != null)
                  {
                    mOKButton.gameObject.SetActive(true);
                    AnimationManager.Instance().LoadGuideAnimationForElement(mOKButton.gameObject, "guide/pop_up_anim", false);
                  }
                });

    }

    public void OkBtnClicked()
    {
      // VIP status is updated before the dialog closes.
      SCVIPManager.Instance.UpdateVIPStatusAfterInApp();
      CloseDialog();
    }
  }



}

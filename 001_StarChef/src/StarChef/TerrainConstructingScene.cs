/*
 * Shows a terrain plot's construction countdown and lets the player finish it at once for cash.
 * SetupScene stores the terrain object ID and resets the display; then, on every frame, Update
 * works out the seconds left from the object's state start time and the plot's configured time,
 * fills the progress bar and refreshes mCashRequired, which the tap handlers read. When time runs
 * out, Update passes the object to the unlock manager and closes the dialog. Finishing at once may
 * need a confirming second tap, then spends mCashRequired or opens the cash store.
 */
using System;
using System.Collections.Generic;
using Neuron;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public class TerrainConstructingScene : DialogScene
    {

        public Image  m_Icon;
        public Text mConstructingText;
        public Text mTimeRemainingText;
        public Text mInstantConstructText;
        public Image  mProgressElement;
        public Button mInstantButton;

        /// <summary>
        /// Stored as int but cast to uint for every object lookup.
        /// </summary>
        private int  mSelectedTerrainObjectID;

        /// <summary>
        /// Price of finishing now, refreshed each frame by Update; the tap handlers charge whatever
        /// the last frame computed.
        /// </summary>
        private uint mCashRequired;
        /// <summary>
        /// Set by the first tap when confirmation is required, and cleared by the confirming tap or
        /// by Awake.
        /// </summary>
        private bool mHasTappedOnce;

        public TerrainConstructingScene() : base()
        {
            // Outside taps close this dialog, and the background colour is fully transparent.
            CanCloseDialogForOutsideTap = true;
            mBGColor = CGeometry.CRectMake(0, 0, 0, 0);
        }

        public override void Awake()
        {
            base.Awake();
            // Resets the confirm-tap flag each time the dialog wakes.
            mHasTappedOnce = false;
        }

        void Update()
        {
            // Does nothing until the object exists and its state start time is positive.
            SCGameObject selectedGameObj = SCGameObjectManager.Instance.GetGameObjectFromId((uint)mSelectedTerrainObjectID);

            if (selectedGameObj != null)
            {
                double curTime = SCGameTimeManager.Instance().GetCurrentTime();
                string text = string.Empty;

                if (selectedGameObj.GetObjectStateStartTime() > 0)
                {
                    int correctTime = SCTerrainPlotConfigManager.Instance().GetUnlockConstructionTimeForTerrainPlot(selectedGameObj.GetTerrainGroupID());
                    // Example: a configured time of 600 s with the state started 150 s ago gives
                    // 450 s left; elapsed time is truncated to whole seconds.
                    int timeRemaining = correctTime - (int)(curTime - selectedGameObj.GetObjectStateStartTime());
                    text = SCUtilities.GetShortStringForTime(timeRemaining, false);

                    // At zero or below, stop the repeating hammer sound, pass the object to the
                    // unlock manager and close; the bar and price are not updated on that frame.
                    if (timeRemaining <= 0)
                    {
                        //stop playing construction sounds
                        SCAudioManager.SC_STOP_SFX_REPEAT("cinder_block_sledge_hammer_impact_05_48k");

                        // Set as fully constructed
                        SCTerrainUnlockManager.Instance.AddUnderConstructionTerrainObjectID(selectedGameObj.GetObjectID());

                        // Close dialog
                        this.CloseDialog();
                    }
                    else
                    {
                        GameObject_Ext.SetText(mTimeRemainingText, text);

                        // Set progress bar 
                        int timeForCompleteConstruction = SCTerrainPlotConfigManager.Instance().GetActualConstructionTimeForPlot(selectedGameObj.GetTerrainGroupID());
                        // The bar divides by the plot's actual construction time, not the unlock
                        // time used for the countdown; e.g. an actual time of 900 s with 450 s
                        // left gives (900 − 450) / 900 = 0.5.
                        float fillAmount = (float)(timeForCompleteConstruction - timeRemaining) / (float)timeForCompleteConstruction;

                        mProgressElement.fillAmount = fillAmount;


                        //RevChef
                        if (SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup())
                        {
                            // With the free speed-up reward active, the price is 0 and the label
                            // reads FREE.
                            mCashRequired = 0;
                            GameObject_Ext.SetText(mInstantConstructText, CLocalizationManager.Instance().GetLocalizedStringForKey("FREE"));
                        }
                        else
                        {
                            // Compute cash required to complete construction
                            mCashRequired = SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)timeRemaining,
                                                                                                           SCTimeLinearType.eSCPurposeTerrainConstruction);

                            // Otherwise the price is converted from the seconds left on each
                            // frame, so it follows the countdown.
                            GameObject_Ext.SetText(mInstantConstructText, string.Format("{0:n0}", mCashRequired));
                        }
                    }
                }
            }
        }

        public void SetupScene(int inTerrainObjectID)
        {
            // Update and both tap handlers look the object up by this ID.
            mSelectedTerrainObjectID = inTerrainObjectID;

            mBGColor = CGeometry.CRectMake(0.0f, 0.0f, 0.0f, 0.0f);

            SCTextConfigManager.Instance().ApplyTextToTextComponent(mConstructingText, "tcing_const", false, true, false);

            GameObject_Ext.SetText(mConstructingText, CLocalizationManager.Instance().GetLocalizedStringForKey("TERRAIN_CONSTRUCTING"));
            // Placeholder label, replaced by a price or FREE on the first frame that counts down.
            GameObject_Ext.SetText(mInstantConstructText, "INSTANT");
            mInstantButton.onClick.AddListener(OnInstantConstructButtonTapped);

            mProgressElement.fillAmount = 0.0f;

            // The icon's texture name is added once to the inherited mLoadedTextureNames list,
            // skipping null textures and duplicates.
            UIUtilities.FillImage(m_Icon,
                                  "assets/images/ui_graphics/common/callout_maintenance.png",
                                  delegate (Texture2D texObj)
                                  {
                                      if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
                                          mLoadedTextureNames.Add(texObj.name);
                                  },
                                  "gen_texture/",
                                  true);

            SCGameObject selectedGameObj = SCGameObjectManager.Instance.GetGameObjectFromId((uint)mSelectedTerrainObjectID);
            SCTelraRaManager.Instance().ApplyPILBenefitTextMaterialTo(mTimeRemainingText, TelraRaBenifitType.eXPBoostForOrders, SCDefaults.SC_UI_DESC_01_FONT_MATERIAL);
        }

        public void OnInstantConstructButtonTapped()
        {
            // A confirming second tap is needed only when the player setting asks for it, the
            // speed-up is not free and the cash is enough; in every other case the handler goes
            // straight on, which with too little cash opens the store.
            if (PlayerPrefsManager.Instance().GetDoubleTapRequirementForPlayer() && !SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup() && (SCUserDetailsManager.Instance.GetCashCount() >= mCashRequired))
            {
                if (mHasTappedOnce)
                {
                    mHasTappedOnce = false;
                    InstantConstructButtonTapped();
                }
                else
                {
                    // The first tap arms the flag and shows a tap-to-confirm prompt with a resize
                    // animation on the button.
                    mHasTappedOnce = true;
                    SCUtilities.ShowFlyingTextForObject(mInstantButton.gameObject, "TAP_TO_CONFIRM");
                    AnimationManager.Instance().LoadGuideAnimationForElement(mInstantButton.gameObject, "guide/button_resize_anim", true, null);
                }
            }
            else
                InstantConstructButtonTapped();
        }

        // Instant construct button is tapped
        public void InstantConstructButtonTapped()
        {
            // Checks cash against the price from the last frame; with the free reward that price
            // is 0.
            if (SCUserDetailsManager.Instance.GetCashCount() >= mCashRequired)
            {
                SCGameObject selectedGameObj = SCGameObjectManager.Instance.GetGameObjectFromId((uint)mSelectedTerrainObjectID);

                // Track event
                string virtualItemName = string.Empty;
                // Uses the same TerrainPlot_ID item name as the purchase dialog; 3 is passed as
                // the instant-option type.
                virtualItemName = CUtilities.CStringWithFormat("TerrainPlot_%d",selectedGameObj.GetTerrainGroupID());

                SCEventManager.Instance.SendInstantOptionUsedEvent(3,
                                                                  virtualItemName, (int)mCashRequired);

                // Money-back applies only to a paid speed-up and goes to the first cash
                // collectible entity found.
                if (SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.mSpeedUpTimeMoneyBack) && mCashRequired > 0)
                {
                    Int32 coinStashValue = SCVIPManager.Instance.GetMoneyBackValue(SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.mSpeedUpTimeMoneyBack), (int)mCashRequired);

                    SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                    List<SCGameEntity> collectibleCoinStashList = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeCollectible, (int)SCCollectibleSubTypes.eSCCollectibleTypeCash);

                    if (collectibleCoinStashList.Count > 0)
                    {
                        SCGameEntity collectibleCoinStash = collectibleCoinStashList[0];

                        if (collectibleCoinStash != null)
                        {
                            SCVIPManager.Instance.SetAndShowVIPRewardAfterDelay(collectibleCoinStash.GetEntityID(), coinStashValue);
                        }
                    }
                }

                // Cash is spent even when the price is 0, and a free use is then counted if the
                // reward is active.
                SCUserDetailsManager.Instance.SpendCash((int)mCashRequired, true);

                //Revchef
                if (SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup())
                {
                    SCRevChefChallengeEventManager.Instance().AddToFreeSkipOrSpeedupCount();
                }

                // Terrain now fully constructed
                SCTerrainUnlockManager.Instance.ConstructTerrainInstantly(mSelectedTerrainObjectID);

                // Track event
                SCEventManager.Instance.SendCashSinksByLevelEvent((int)SCEventCashSinksByLevel.eSCEventCashSinksByLevelAttributeSinkTerrainBypass, (int)mCashRequired);

                //stop playing construction sounds
                SCAudioManager.SC_STOP_SFX_REPEAT("cinder_block_sledge_hammer_impact_05_48k");

                //Play Hammers sfx
                SCAudioManager.SC_PLAY_SFX("sfx_instant_complete");
            }
            else
            { 
                // Play click sound
                SCAudioManager.SC_PLAY_SFX("tap");

                // Hides the open dialogs before the cash store is shown.
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().HideActiveUIDialogs();

                // Show cash in-app purchase
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyCash);
            }
        }
    }
}

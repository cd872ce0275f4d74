/*
 * Shows a dialog for an appliance whose delivery is counting down, with its name, image, a
 * progress bar, the time left and the cash price to finish at once. SetupScene binds the dialog to
 * one game object id and wires the button. Update then polls that object every frame, redraws time
 * and progress, closes the dialog when time runs out and stores the current price in
 * mCashRequired. A tap runs HandleButtonAction, then OnInstantDeliveryButtonTapped, which may ask
 * for a confirming second tap, then InstantDeliveryButtonTapped. That last step spends
 * mCashRequired and completes the delivery, or closes the dialog and opens the cash store when the
 * player cannot pay.
 */
using System.Collections.Generic;

namespace StarChef
{
    public class ApplianceDeliveryStatusScene : DialogScene
    {

        //###############################################################################################################
        //###############################################################################################################
        //
        // Scene Tags Data Starts
        //
        //###############################################################################################################
        //###############################################################################################################

        [UnityEngine.Header("Scene Tags Data")]
        public ApplianceDeliveryStatusSceneTags m_SceneTag = new ApplianceDeliveryStatusSceneTags();

        //###############################################################################################################
        //###############################################################################################################
        //
        // Scene Tags Data ends
        //
        //###############################################################################################################
        //###############################################################################################################


        int mCashRequired;
        /// <summary>
        /// Id of the appliance object this dialog tracks; it is passed in by SetupScene and looked
        /// up again in each Update and at purchase time, so no object reference is kept.
        /// </summary>
        int mSelectedApplianceObjectID;
        /// <summary>
        /// Set by the first tap when a confirming second tap is needed. It is cleared when the
        /// second tap goes through and when SetupScene prepares the dialog again.
        /// </summary>
        bool mHasTappedOnce;

        public ApplianceDeliveryStatusScene()
        {

            // Lets a tap outside the dialog close it, which is the same exit Update takes when the
            // countdown ends.
            CanCloseDialogForOutsideTap = true;

            mBGColor = Neuron.CGeometry.CRectMake(0.0f, 0.0f, 0.0f, 0.0f);

            // mCashRequired stays 0 from here until Update has run for a started delivery; it is
            // also set to 0 while the free skip-or-speedup event is on.
            mCashRequired   =   0;
            mHasTappedOnce  =   false;
        }

        public void SetupScene( int inApplianceObjectID )
        {
            // Resetting the tap flag here keeps a half-finished confirm from an earlier showing of
            // the dialog from carrying over.
            mSelectedApplianceObjectID  =   inApplianceObjectID;
            mHasTappedOnce              =   false;

            // The id must name an existing object, because its entity is read at once with no null
            // check, unlike Update, which skips a missing object.
            SCGameObject gameObject = SCGameObjectManager.Instance.GetGameObjectFromId( (uint)mSelectedApplianceObjectID );

            SCGameEntity gameEntity = gameObject.GetGameEntityRef();

            string imagePartialPathWithoutExtensionName = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeAppliance,0);
            imagePartialPathWithoutExtensionName        = imagePartialPathWithoutExtensionName + "/" + gameEntity.GetImageName(0);

            // Progress starts empty, and Update sets the real value on its first frame.
            m_SceneTag.m_ProgressBar.fillAmount =   0.0f;

            m_SceneTag.m_NameText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey( gameEntity.GetEntityName() ) );

            UIUtilities.FillApplianceImage( m_SceneTag.m_Image1.GetComponent<UnityEngine.UI.Image>(), gameEntity );

            // Hands the countdown text, the faster-appliance-delivery benefit type and a default
            // font material to the benefit manager, which picks the material used for the time
            // text.
            SCTelraRaManager.Instance().ApplyPILBenefitTextMaterialTo( m_SceneTag.m_TimeRemainingText, TelraRaBenifitType.eFasterApplianceDelivery, SCDefaults.SC_UI_DESC_01_FONT_MATERIAL);

			// Old listeners are removed first so that a repeated SetupScene does not stack
			// handlers and run a purchase more than once per tap.
			m_SceneTag.m_InsantDeliveryButton.onClick.RemoveAllListeners 					( );
			m_SceneTag.m_InsantDeliveryButton.onClick.AddListener         					( () =>
			{
                HandleButtonAction(0);
				
			} );
        }

        public override void DialogShowComplete(object inObject)
        {
            base.DialogShowComplete(inObject);
        }

        /// <summary>
        /// A confirming second tap is needed only when the player's setting asks for it, the free
        /// event is off and the player can afford mCashRequired. Otherwise the first tap goes
        /// straight to the purchase, which also handles the cannot-afford case by opening the
        /// store.
        /// </summary>
        public void OnInstantDeliveryButtonTapped()
        {
            bool shouldTap = PlayerPrefsManager.Instance().GetDoubleTapRequirementForPlayer() && !SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup();
            if (shouldTap && SCUserDetailsManager.Instance.GetCashCount() >= mCashRequired)
            {
                if (mHasTappedOnce) {
                    mHasTappedOnce = false;
                    InstantDeliveryButtonTapped();
                } else {
                    // The first tap only arms the flag and shows the confirm hint; nothing is
                    // bought until a later tap finds the flag still set.
                    mHasTappedOnce = true;
					SCUtilities.ShowFlyingTextForObject(m_SceneTag.m_InsantDeliveryButton.gameObject, "TAP_TO_CONFIRM");
					AnimationManager.Instance().LoadGuideAnimationForElement( m_SceneTag.m_InsantDeliveryButton.gameObject, "guide/button_resize_anim" );
                }
            }
            else
            {
                InstantDeliveryButtonTapped();
            }
        }

        /// <summary>
        /// Uses mCashRequired from the latest Update rather than recomputing the price here.
        /// </summary>
        public void InstantDeliveryButtonTapped()
        {
            int cashAmount = SCUserDetailsManager.Instance.GetCashCount();

            if( cashAmount >= mCashRequired )
            {
                // The cast assumes the tracked object is a cooking station object;
                // ShowApplianceIsDelivered is called on it before any cash is spent.
                SCCookingStationObject gameObject = (SCCookingStationObject)SCGameObjectManager.Instance.GetGameObjectFromId( (uint)mSelectedApplianceObjectID );
                gameObject.ShowApplianceIsDelivered();
                
                SCAudioManager.SC_PLAY_SFX("sfx_instant_complete");

                // Money back applies only to a paid delivery while the VIP benefit is active. The
                // reward is shown against the first cash collectible entity, and nothing is shown
                // if that list is empty.
                if ( SCVIPManager.Instance.IsBenefitAvailable (SCVIPBenefit.mSpeedUpTimeMoneyBack) && mCashRequired > 0) {
                    int moneyBack = SCVIPManager.Instance.GetMoneyBackValue (SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.mSpeedUpTimeMoneyBack), mCashRequired);
                    SCUserInterfaceScene mUserInterface = SCUserInterfaceManager.Instance ().GetUserInterfaceScene ();
                    List<SCGameEntity> collectibleItems = SCGameEntityManager.Instance.GetGameEntityList (SCGameEntityTypes.eSCGameEntityTypeCollectible, (int)SCCollectibleSubTypes.eSCCollectibleTypeCash);
                    if (collectibleItems.Count > 0) {
                        SCGameEntity vipItem = collectibleItems [0];
                        if (vipItem != null) {
                            SCVIPManager.Instance.SetAndShowVIPRewardAfterDelay (vipItem.GetEntityID(), moneyBack);
                        }
                    }
                }

                // With the free event on, mCashRequired is 0, so this spends nothing, and the free
                // use is counted just after.
                SCUserDetailsManager.Instance.SpendCash( mCashRequired , true );

				if (SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup()) {
					SCRevChefChallengeEventManager.Instance().AddToFreeSkipOrSpeedupCount();	
				}

                SCUtilityItem gameEntity    =   (SCUtilityItem)gameObject.GetGameEntityRef();

                // The codes 4 here and 10 in the cash-sink event tag this purchase in analytics;
                // CropStatusScene sends 1 and 16 for its own speed-ups.
                SCEventManager.Instance.SendInstantOptionUsedEvent( 4, gameEntity.GetEntityName() , mCashRequired );

				SCEventManager.Instance.SendCashSinksByLevelEvent(10, mCashRequired);

                CloseDialog();
            }
            else
            {
                // The dialog closes first and the cash in-app store opens in its place.
                CloseDialog();
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene( SCCurrencyType.eSCCurrencyCash );
            }
        }
        public void HandleButtonAction(int inButtonTag)
        {
            // The sound plays on every tap, including a first tap that only arms the confirm.
            SCAudioManager.SC_PLAY_SFX("sfx_instant_complete");
            OnInstantDeliveryButtonTapped();
        }

        /// <summary>
        /// Runs each frame. Remaining seconds are the construction time minus the time since the
        /// object's state started, so 600 s with 150 s elapsed gives 450 s left.
        /// </summary>
        public void Update()
        {
            SCGameObject gameObject  =   null;

            gameObject      =   SCGameObjectManager.Instance.GetGameObjectFromId( (uint)mSelectedApplianceObjectID );

            if( gameObject != null )
            {
                SCGameEntity gameEntity  =   gameObject.GetGameEntityRef();

                double currentTime          =   SCGameTimeManager.Instance().GetCurrentTime();

                string timeString   =   string.Empty;

                // A start time of 0 or less means there is no countdown, so nothing is redrawn and
                // the price is left unchanged.
                if( gameObject.GetObjectStateStartTime() > 0.0f)
                {

                    int constructionTime = gameEntity.GetBuildTime();
                    SCCookingStationObject cso = gameObject as SCCookingStationObject;
                    // A positive construction time on the cooking station object replaces the
                    // entity's base build time.
                    if(cso != null && cso.GetConstructionTime() > 0)
					{
						constructionTime = cso.GetConstructionTime();
                    }

					int remainingTime           =   constructionTime - (int)(currentTime - gameObject.GetObjectStateStartTime());

                    timeString          =   SCUtilities.GetShortStringForTime( remainingTime );

                    // Once fewer than one second remains the dialog closes by itself, and text,
                    // progress and price are not updated on that frame.
                    if( remainingTime < 1 )
                    {
                        CloseDialog();
                    }
                    else
                    {

                        m_SceneTag.m_TimeRemainingText.SetText( timeString );

                        // Fraction of time already passed: with 600 s total and 450 s left, the
                        // bar is (600-450)/600 = 0.25 full.
                        float progressBarFilledAmount                   =   (float)( constructionTime - remainingTime)
                            /
                            (float)constructionTime;

                        m_SceneTag.m_ProgressBar.fillAmount             =   progressBarFilledAmount;

                        if (SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup())
                        {
                            mCashRequired = 0;
                            m_SceneTag.m_InsantDeliverText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("FREE"));
                        }
                        else
                        {
                            // The price is converted from the remaining seconds every frame, so it
                            // follows the shrinking countdown.
                            mCashRequired = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)remainingTime, SCTimeLinearType.eSCPurposeApplianceConstruction);
                            m_SceneTag.m_InsantDeliverText.SetText(string.Format("{0:n0}", mCashRequired));
                        }
                    }
                }
            }
        }
    }
}

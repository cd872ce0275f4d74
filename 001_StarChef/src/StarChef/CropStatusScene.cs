/*
 * Shows a dialog for a growing crop or tree, with its ingredient image, a progress bar, the time
 * left, the price to finish growing at once and any active plant booster. SetupScene binds the
 * dialog to one object id, resets the display, wires the button and runs Update once so the first
 * frame is already filled. Update then keeps time, progress and price current and closes the
 * dialog when growth is done. A tap goes through HandleButtonAction and OnInstantGrowButtonTapped,
 * which may ask for a confirming second tap, to InstantGrowButtonTapped, which recomputes the
 * price and finishes growth by moving the object's start time back. Booster visuals refresh at
 * setup and whenever the offer manager reports an ended booster offer, through a callback
 * registered in Awake and removed in OnDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public class CropStatusScene : DialogScene
    {

        //###############################################################################################################
        //###############################################################################################################
        //
        // Scene Tags Data Starts
        //
        //###############################################################################################################
        //###############################################################################################################

        int mSelectedCropObjectID;

        public GameObject m_IngredientImage1;
        public GameObject m_IngredientCashIcon;
        public Image m_ProgressBar;
        public Button m_InsantGrowButton;
        public Text m_IngredientNameText;
        public Text m_TimeRemainingText;
        public Text m_InsantGrowText;
        /// <summary>
        /// Shown in place of the price text and cash icon while the speed-up is free.
        /// </summary>
        public Text m_InsantGrowFreeText;
        /// <summary>
        /// The yield-booster visuals (animation, multiplier background and text) and the
        /// growth-booster visuals (icon and animation) are switched on and off by
        /// UpdateBoosterDetails.
        /// </summary>
        public GameObject m_PlantYieldBoosterAnim;
        public GameObject m_GrowthBoosterIcon;
        public GameObject m_MultiplierBG;
        public GameObject m_PlantGrowthBoosterAnim;
        public Text m_MultiplierText;

        /// <summary>
        /// Arms the confirm step between two taps. It is reset only in Awake and after a confirmed
        /// second tap, so it is kept across SetupScene calls on the same instance.
        /// </summary>
        bool       mHasTappedOnce;

        public CropStatusScene()
        {

            CanCloseDialogForOutsideTap = true;

            mBGColor = Neuron.CGeometry.CRectMake(0.0f, 0.0f, 0.0f, 0.0f);
        }

        public override void Awake ()
        {
            base.Awake ();
            mHasTappedOnce = false;

            // Registers BoosterPackOfferDidEnd so the booster visuals refresh when an offer ends;
            // OnDestroy removes this registration.
            SCOfferManager.Instance.SetBoosterPackOfferDidEndTarget (this, new Neuron.CSelector (this.BoosterPackOfferDidEnd));
        }

        public override void OnDestroy()
        {
            // Removing the target keeps the offer manager from calling back into a destroyed
            // dialog, and any LeanTween animation still running on the button is cancelled.
            SCOfferManager.Instance.RemoveBoosterPackOfferDidEndTarget (this);
            LeanTween.cancel (m_InsantGrowButton.gameObject);
            base.OnDestroy();
        }

        public void SetupScene( int inCropObjectID )
        {
            // Every handler looks the crop object up again by this id instead of keeping a
            // reference.
            mSelectedCropObjectID           =   inCropObjectID;

            // No null check here, so the id must name an existing object.
            SCGameObject gameObject = SCGameObjectManager.Instance.GetGameObjectFromId( (uint)inCropObjectID );

            SCGameEntity gameEntity = gameObject.GetGameEntityRef();

            // Every crop type except the big one moves the dialog from its current position: down
            // 80 and right 20 on iPad, otherwise down 40. The shift is added to wherever the
            // dialog already is, so each call moves it again.
            if( gameEntity.GetEntitySubType() != (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropBig)
            {
                Vector3 position = transform.localPosition;

                if( SCUtilities.IsDeviceIPad() )
                {
                    position.y -= 80.0f;
                    position.x += 20.0f;
                }else
                {
                    position.y -= 40.0f;
                }

                transform.localPosition = position;
            }
            string imagePartialPathWithoutExtensionName = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeIngredients,0);
            imagePartialPathWithoutExtensionName        = imagePartialPathWithoutExtensionName + "/" + gameEntity.GetIngredientImageName();
            // The texture callback records each loaded texture's name once in mLoadedTextureNames,
            // skipping null textures and names already listed.
            UIUtilities.FillImage(m_IngredientImage1.GetComponent<UnityEngine.UI.Image>(), imagePartialPathWithoutExtensionName
                , (System.Action<UnityEngine.Texture2D>)((Texture2D texObj)=>{
                    if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
                    {
                        mLoadedTextureNames.Add(texObj.name);
                    }
                })
                , "gen_texture/", true);

            m_ProgressBar.fillAmount    =   0.0f;
            m_IngredientNameText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey( gameEntity.GetEntityName() ) );

            // All booster visuals and the free label are hidden first; UpdateBoosterDetails and
            // Update then turn on only what applies.
            m_InsantGrowFreeText.gameObject.SetActive(false);
            m_PlantYieldBoosterAnim.SetActive (false);
            m_PlantGrowthBoosterAnim.SetActive (false);
            m_GrowthBoosterIcon.SetActive (false);
            m_MultiplierBG.SetActive (false);
            m_MultiplierText.text = string.Empty;
            m_MultiplierText.gameObject.SetActive (false);

			// Instance ( DYNAMIC ) Events

			m_InsantGrowButton.onClick.RemoveAllListeners 					( );
			// Because the listeners were cleared just before, repeated setup leaves one handler on
			// the button, and it sends every tap to HandleButtonAction.
			m_InsantGrowButton.onClick.AddListener         					( () =>
			{
                HandleButtonAction(0);

			} );

            UpdateBoosterDetails ();

            // While speed-ups are free, the button gets a scale up-and-down animation.
            if (SCUtilities.IsSpeedUpFree()) {
                SCUtilities.ScaleUpAndDownAnimation (m_InsantGrowButton.gameObject);
            }

            // Calling Update now fills time, progress and price before the first frame, so the
            // empty bar is not shown.
            Update();
        }

        public override void CloseDialog() {
            base.CloseDialog();
        }

        /// <summary>
        /// Computes the price the same way InstantGrowButtonTapped does, so the confirm step is
        /// judged on the current cost. A second tap is asked for only when the player's setting
        /// wants it, neither free speed-up nor the free event is on, and the player can afford the
        /// price.
        /// </summary>
        public void OnInstantGrowButtonTapped()
        {
            double     currentTime         =   SCGameTimeManager.Instance().GetCurrentTime();
            SCGameObject    gameObject      =   SCGameObjectManager.Instance.GetGameObjectFromId( (uint)mSelectedCropObjectID );
            SCGameEntity gameEntity =   gameObject.GetGameEntityRef();
            double     timeSinceGrowthStarted      =   currentTime - gameObject.GetObjectStateStartTime();

            SCTimeLinearType timePurpose = SCTimeLinearType.eSCPurposeCropHarvest;
            int defaultGrowthTime = SCBackYardManager.Instance.GetTime (gameObject);
            // Big crops and trees that already hold products are priced as a tree harvest;
            // everything else, including a tree with no products, is priced as a crop harvest.
            if(gameEntity.GetEntitySubType() == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropBig || gameEntity.GetEntitySubType() == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropTree)
            {
                if (gameObject.GetProductCount () > 0) {
                    timePurpose = SCTimeLinearType.eSCPurposeTreeHarvest;
                }
            }
            // For example, 300 s of growth time with 120 s elapsed leaves 180 s, which the config
            // converts to a cash price.
            int remainingTime = defaultGrowthTime - (int)timeSinceGrowthStarted;
            int cashRequired    =   (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime( (uint)remainingTime, timePurpose );

            bool shouldTap = PlayerPrefsManager.Instance().GetDoubleTapRequirementForPlayer() && !SCUtilities.IsSpeedUpFree() && !SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup();
            if (shouldTap && SCUserDetailsManager.Instance.GetCashCount() >= cashRequired)
            {
                if (mHasTappedOnce) {
                    mHasTappedOnce = false;
                    InstantGrowButtonTapped();
                } else {
                    mHasTappedOnce = true;
					SCUtilities.ShowFlyingTextForObject(m_InsantGrowButton.gameObject, "TAP_TO_CONFIRM");
					AnimationManager.Instance().LoadGuideAnimationForElement( m_InsantGrowButton.gameObject, "guide/button_resize_anim" );
                }
            }
            else
            {
                InstantGrowButtonTapped();
            }
        }

        /// <summary>
        /// The sound plays before the cash check, so it also plays when the player cannot afford
        /// the speed-up and the store opens instead.
        /// </summary>
        public void InstantGrowButtonTapped()
        {
			SCAudioManager.SC_PLAY_SFX("sfx_instant_complete");

			double     currentTime         =   SCGameTimeManager.Instance().GetCurrentTime();

			SCGameObject    gameObject      =   SCGameObjectManager.Instance.GetGameObjectFromId( (uint)mSelectedCropObjectID );

			SCGameEntity gameEntity =   gameObject.GetGameEntityRef();

			double     timeSinceGrowthStarted      =   currentTime - gameObject.GetObjectStateStartTime();				

            int defaultGrowthTime = SCBackYardManager.Instance.GetTime (gameObject);
            SCTimeLinearType timePurpose = SCTimeLinearType.eSCPurposeCropHarvest;
            if(gameEntity.GetEntitySubType() == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropBig || gameEntity.GetEntitySubType() == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropTree)
            {
                if (gameObject.GetProductCount () > 0) {
                    timePurpose = SCTimeLinearType.eSCPurposeTreeHarvest;
                }
            }
            int remainingTime = defaultGrowthTime - (int)timeSinceGrowthStarted;
            int cashRequired    =   (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime( (uint)remainingTime, timePurpose );

			//free speedup event
			if (SCUtilities.IsSpeedUpFree () || SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup()) {
				// Either free condition makes the price 0, so the cash check below passes at any
				// balance.
				cashRequired = 0;
			}

			if( SCUserDetailsManager.Instance.GetCashCount() >= cashRequired )
			{
				// Moving the start time back by the remaining seconds makes the elapsed time equal
				// the growth time. With 180 s left, elapsed goes from 120 to 300 s, remaining
				// becomes 0, and the next Update closes the dialog.
				gameObject.SetObjectStateStartTime( gameObject.GetObjectStateStartTime() - remainingTime );

				SCEventManager.Instance.SendInstantOptionUsedEvent( 1, gameEntity.GetEntityName() , cashRequired );

				// Money back is paid only on a paid speed-up. It queues the first cash collectible
				// with the money-back amount, marks the VIP reward as not yet collected and shows
				// the money-back dialog at once, where the appliance dialog uses a delayed reward.
				if (!SCUtilities.IsSpeedUpFree () && !SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup() && SCVIPManager.Instance.IsBenefitAvailable (SCVIPBenefit.mSpeedUpTimeMoneyBack)) {
					int moneyBack = SCVIPManager.Instance.GetMoneyBackValue (SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.mSpeedUpTimeMoneyBack), cashRequired);
					SCUserInterfaceScene mUserInterface = SCUserInterfaceManager.Instance ().GetUserInterfaceScene ();

					List<SCGameEntity> collectibleItems = SCGameEntityManager.Instance.GetGameEntityList (SCGameEntityTypes.eSCGameEntityTypeCollectible, (int)SCCollectibleSubTypes.eSCCollectibleTypeCash);
					if (collectibleItems.Count > 0) {
						SCGameEntity vipItem = collectibleItems[0];
						if (vipItem != null) {
							SCCollectiblesConfigManager.Instance ().UpdateCollectibleToBeCollected (vipItem.GetEntityID(), moneyBack, false);
							SCVIPManager.Instance.SetIsVIPRewardCollected (false);
							mUserInterface.ShowVIPMoneyBackDialog (vipItem.GetEntityID(), moneyBack, false);
						}
					}
				}

				// This spends 0 when the speed-up is free, and the free-event use is counted right
				// after.
				SCUserDetailsManager.Instance.SpendCash( cashRequired , true );

				if (SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup())
				{
					SCRevChefChallengeEventManager.Instance().AddToFreeSkipOrSpeedupCount();	
				}

				SCEventManager.Instance.SendCashSinksByLevelEvent(16, cashRequired);
			}
			else
			{
				// Unlike the appliance dialog, this one stays open while the cash store is shown.
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene( SCCurrencyType.eSCCurrencyCash );
            }
        }


        /// <summary>
        /// The yield check and the growth check run separately, so each set of visuals follows
        /// whether the current pack is active and of that type; with no pack, both sets are hidden.
        /// </summary>
        public void UpdateBoosterDetails()
        {
            SCUserBoosterPackInfo boosterPack = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();
            if (boosterPack != null && boosterPack.IsActive() && boosterPack.IsOfType ((int)SCBoosterPackType.eSCBoosterPackTypePlantYield))
            {
                m_MultiplierBG.SetActive (true);
                m_MultiplierText.gameObject.SetActive (true);
                m_MultiplierText.SetText(boosterPack.GetMultiplierDescription());
                m_PlantYieldBoosterAnim.SetActive (true);
            }
            else
            {
                m_MultiplierBG.SetActive (false);
                m_MultiplierText.gameObject.SetActive (false);
                m_PlantYieldBoosterAnim.SetActive (false);
            }

            if (boosterPack != null && boosterPack.IsActive() && boosterPack.IsOfType ((int)SCBoosterPackType.eSCBoosterPackTypePlantGrowth))
            {
                m_GrowthBoosterIcon.SetActive (true);
                m_PlantGrowthBoosterAnim.SetActive (true);
            }
            else
            {
                m_GrowthBoosterIcon.SetActive (false);
                m_PlantGrowthBoosterAnim.SetActive (false);
            }
        }

        //###############################################################################################################
        //###############################################################################################################
        // click action
		public void HandleButtonAction(int inButtonTag)
        {
            // The button tag is ignored, and every tap goes to the confirm logic.
            OnInstantGrowButtonTapped();
        }
        //###############################################################################################################
        //###############################################################################################################

        public void Update()
        {
            SCGameObject gameObject  =   SCGameObjectManager.Instance.GetGameObjectFromId( (uint)mSelectedCropObjectID );

            if( gameObject != null )
            {
                SCGameEntity gameEntity  =   gameObject.GetGameEntityRef();

                double currentTime          =   SCGameTimeManager.Instance().GetCurrentTime();

                string timeString   =   string.Empty;

                if( gameObject.GetObjectStateStartTime() > 0.0f)
                {
                    int defaultGrowthTime = SCBackYardManager.Instance.GetTime (gameObject);
                    // Holds the workshop bonus for the soil plot, or for the soil layer when a
                    // tree with products is shown; it is only tested for being positive, which
                    // turns the time text green.
                    int divisorGrowthTime = SCWorkshopManager.Instance ().GetBonusPerForEntityWithId ((int)SCGameEntityId.eSCGameEntityIdSoilPlot);
                    SCTimeLinearType timePurpose = SCTimeLinearType.eSCPurposeCropHarvest;
                    if(gameEntity.GetEntitySubType() == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropBig || gameEntity.GetEntitySubType() == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropTree)
                    {
                        if (gameObject.GetProductCount () > 0) {
                            timePurpose = SCTimeLinearType.eSCPurposeTreeHarvest;
                            divisorGrowthTime = SCWorkshopManager.Instance ().GetBonusPerForEntityWithId ((int)SCGameEntityId.eSCGameEntityIdSoilLayer);
                        }
                    }
                    // Remaining seconds are the growth time minus the time since the state
                    // started, the same formula the tap handlers use.
                    int remainingTime = defaultGrowthTime - (int)(currentTime - gameObject.GetObjectStateStartTime());

                    if (divisorGrowthTime > 0) {
                        m_TimeRemainingText.SetTextMaterial ("Materials/UI_Green_FontMat");
                    }

                    timeString          =   SCUtilities.GetShortStringForTime( remainingTime );

                    // The dialog closes at 1 second or less, one second earlier than the appliance
                    // dialog, which waits for fewer than 1.
                    if( remainingTime <= 1 )
                    {
                        CloseDialog();
                    }
                    else
                    {
                        m_TimeRemainingText.SetText( timeString );
                        // With 300 s of growth time and 120 s left, (300-120)/300 = 0.6 of the bar
                        // is filled.
                        float progressBarFilledAmount                   =   (float)(defaultGrowthTime - remainingTime)
                            /
                            (float)defaultGrowthTime;

                        m_ProgressBar.fillAmount             =   progressBarFilledAmount;

                        // The price is recomputed and shown each frame whether or not the speed-up
                        // is free; the block below then hides it and the cash icon when it is
                        // free.
                        int cashRequired          =   (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime( (uint)remainingTime , timePurpose );
                        m_InsantGrowText.SetText(cashRequired.ToString());
                        m_InsantGrowText.gameObject.SetActive(true);

                        // speed-up cost
                        if( SCUtilities.IsSpeedUpFree() || SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup())
                        {
                            // In the free state the cash icon and price are hidden in favour of
                            // the free label.
                            m_IngredientCashIcon.SetActive(false);
                            m_InsantGrowText.gameObject.SetActive(false);
                            m_InsantGrowFreeText.gameObject.SetActive(true);

                            m_InsantGrowFreeText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("BOOST_GOODIES_FREE"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Callback registered in Awake that refreshes the booster visuals after an offer ends.
        /// </summary>
        public void BoosterPackOfferDidEnd()
        {
			UpdateBoosterDetails ();
        }
    }
}

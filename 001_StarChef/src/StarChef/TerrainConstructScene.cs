/*
 * Shows the purchase dialog for a locked terrain plot and, when the player pays, starts its
 * construction. SetupInfo must run first: it stores the object ID, picks the header and
 * description text, cover and character images and coin cost from the plot's terrain group ID, and
 * wires the buy and close buttons. If the cover texture has to be fetched, the asset updater's
 * callbacks or a five-second timer reload the cover and swap the loading background back to the
 * normal one. BuyButtonTapped recomputes the cost from the same config, then either spends coins
 * and starts unlocking or opens the out-of-currency dialog, whose buy callback runs it again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Neuron;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    /// <summary>
    /// A plain holder of four inspector-assigned GameObject references, with no behaviour of its
    /// own.
    /// </summary>
    public class WaiterSkatesElement : MonoBehaviour
    {
        public GameObject  mWaiterSkatesOne;
        public GameObject  mWaiterSkatesTwo;
        public GameObject  mWaiterSkatesThree;
        public GameObject  mSkatingBoot;
    }

    /// <summary>
    /// The dialog's own state is one object ID and one cover image path, both set by SetupInfo and
    /// read later by the buy handler and the download callbacks.
    /// </summary>
    public class TerrainConstructScene : DialogScene
    {

        public Text mHeader, mDescription;
        public Text mCoinValue;
        public Button mBuyButton;
        public Image mBG, mLoadingBG;
        public Image mCoverImage;
        public Image mCharacter;
        public Image mLockImage;
        public Image mBowImage;
        public Button mCloseButton;

        /// <summary>
        /// Game object ID of the plot on offer; while it is zero, BuyButtonTapped only plays the
        /// tap sound.
        /// </summary>
        private uint mObjectID;
        /// <summary>
        /// Cover texture path chosen in SetupInfo, kept so both download callbacks can reload the
        /// same image.
        /// </summary>
        private string mImagePath = string.Empty;

        public override void OnDestroy()
        {
            // Cancels the five-second download fallback tween on this GameObject so it cannot fire
            // after destruction, then removes the three download callbacks that SetupInfo may have
            // registered.
            LeanTween.cancel(gameObject);

            SCAssetUpdater.Instance().RemoveDownloadSelectors(new CSelector(this.FileDownloadDidStart),
                                                              new CSelector(this.FileDownloadDidComplete),
                                                              new CSelector(this.FileDownloadDidFail));
            base.OnDestroy();
        }

        public void SetupInfo(uint inObjectID, CPoint inTilePosition)
        {
            // Both stay empty if the object lookup fails; the description is written further down
            // only when a case filled it.
            string localizeHeaderText = string.Empty, localizeDescText = string.Empty;
            mCoinValue.text = string.Empty;
            mObjectID = inObjectID;
            
            // Resets lock, bow and buy-button visibility on each call, so a reused dialog shows
            // the purchasable state.
            mLockImage.gameObject.SetActive(false);
            mBowImage.gameObject.SetActive(true);
            mBuyButton.gameObject.SetActive(true);
            

            SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeader, "tc_header", false, true, false);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mDescription, "tc_const");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mCoinValue, "tc_coin", true);

            // mObjectID is already stored above, so a tap on Buy acts on this object.
            mBuyButton.onClick.AddListener(BuyButtonTapped);
            mCloseButton.onClick.AddListener(this.CloseDialog);


            // Set some default text and texture displayed by scene
            mCoverImage.preserveAspect = true;
            // Filled vertical mode anchored at the top with fillAmount 0.99 shows the top 99% of
            // the cover and clips the bottom 1%; preserveAspect keeps the picture's proportions.
            mCoverImage.type = Image.Type.Filled;
            mCoverImage.fillMethod = Image.FillMethod.Vertical;
            mCoverImage.fillAmount = 0.99f;
            mCoverImage.fillOrigin = (int)Image.OriginVertical.Top;

            // Stays 0 when the object is missing, so the coin label then reads 0.
            int correctCoinValue = 0;

            SCGameObject selectedGameObj = SCGameObjectManager.Instance.GetGameObjectFromId(mObjectID);
            if (selectedGameObj != null)
            {
                // The terrain group ID drives both the switch below and the cost, which comes from
                // plot config rather than from the object.
                int terrainPlotID = selectedGameObj.GetTerrainGroupID();
                correctCoinValue = SCTerrainPlotConfigManager.Instance().GetUnlockConstructionCostForTerrainPlot(terrainPlotID);

                string texturePath = string.Empty, charTexturePath = string.Empty;

                // Each known plot ID selects a header key, a description key, a cover texture and
                // a character portrait; several plots share the same portrait.
                switch (terrainPlotID)
                {
                    case (int)ESCTerrainPlotID.eSCTerrainPlotIDRestaurant1:
                        {

                            localizeHeaderText = CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_REST_01");
                            localizeDescText = CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_REST_01_CNSTRCT");

                            texturePath = @"assets/images/ui_graphics/common/buy_restaurant_01.png";
                            charTexturePath = @"assets/images/ui_graphics/tutorials/m_mascot.png";
                        }
                        break;

                    case (int)ESCTerrainPlotID.eSCTerrainPlotIDRestaurant2:
                        {
                            localizeHeaderText = CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_REST_02");
                            localizeDescText = CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_REST_02_CNSTRCT");

                            texturePath = @"assets/images/ui_graphics/common/buy_restaurant_02.png";
                            charTexturePath = @"assets/images/ui_graphics/tutorials/m_mascot.png";
                        }
                        break;

                    case (int)ESCTerrainPlotID.eSCTerrainPlotIDKitchenPlot1:
                        {
                            localizeHeaderText = CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_KITCH_01");
                            localizeDescText = CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_KITCH_01_CNSTRCT");

                            texturePath = @"assets/images/ui_graphics/common/buy_kitchen_01.png";
                            charTexturePath = @"assets/images/ui_graphics/tutorials/french_chef.png";
                        }
                        break;

                    case (int)ESCTerrainPlotID.eSCTerrainPlotIDKitchenPlot2:
                        {
                            localizeHeaderText = CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_KITCH_02");
                            localizeDescText = CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_KITCH_02_CNSTRCT");

                            texturePath = @"assets/images/ui_graphics/common/buy_kitchen_02.png";
                            charTexturePath = @"assets/images/ui_graphics/tutorials/french_chef.png";
                        }
                        break;

                    case (int)ESCTerrainPlotID.eSCTerrainPlotIDKitchenPlot3:
                        {
                            localizeHeaderText = CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_KITCH_03");
                            localizeDescText = CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_KITCH_03_CNSTRCT");

                            texturePath = @"assets/images/ui_graphics/common/buy_kitchen_03.png";
                            charTexturePath = @"assets/images/ui_graphics/tutorials/french_chef.png";
                        }
                        break;

                    case (int)ESCTerrainPlotID.eSCTerrainPlotIDRestKitchen1:
                        {
                            localizeHeaderText = CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_REST_KITCH_01");
                            localizeDescText = CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_REST_KITCH_01_CNSTRCT");

                            texturePath = @"assets/images/ui_graphics/common/buy_restaurant_kitchen_01.png";
                            charTexturePath = @"assets/images/ui_graphics/tutorials/m_mascot.png";
                        }
                        break;

                    case (int)ESCTerrainPlotID.eSCTerrainPlotIDRestKitchen2:
                        {
                            localizeHeaderText = CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_REST_KITCH_02");
                            localizeDescText = CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_REST_KITCH_02_CNSTRCT");

                            texturePath = @"assets/images/ui_graphics/common/buy_restaurant_kitchen_02.png";
                            charTexturePath = @"assets/images/ui_graphics/tutorials/m_mascot.png";
                        }
                        break;


                    case (int)ESCTerrainPlotID.eSCTerrainPlotIDWineCounter:
                        {
                            localizeHeaderText = CLocalizationManager.Instance().GetLocalizedStringForKey("WINE_COUNTER");
                            localizeDescText = CLocalizationManager.Instance().GetLocalizedStringForKey("WINE_COUNTER_CNSTRCT");

                            texturePath = @"assets/images/ui_graphics/common/buy_wine_counter.png";
                            charTexturePath = @"assets/images/ui_graphics/tutorials/m_mascot.png";
                        }
                        break;
                    case (int)ESCTerrainPlotID.eSCTerrainPlotIDCateringArea1:
                        {
                            localizeHeaderText = CLocalizationManager.Instance().GetLocalizedStringForKey("NEW_CATER_PLOT");
                            localizeDescText = CLocalizationManager.Instance().GetLocalizedStringForKey("NEW_CATER_PLOT_CNSTRCT");

                            texturePath = @"assets/images/ui_graphics/common/buy_catering_truck_01.png";
                            charTexturePath = @"assets/images/ui_graphics/tutorials/f_kathy.png";
                        }
                        break;
                    case (int)ESCTerrainPlotID.eSCTerrainPlotIDCateringArea2:
                        {
                            localizeHeaderText = CLocalizationManager.Instance().GetLocalizedStringForKey("NEW_CATER_PLOT_02");
                            localizeDescText = CLocalizationManager.Instance().GetLocalizedStringForKey("NEW_CATER_PLOT_02_CNSTRCT");

                            texturePath = @"assets/images/ui_graphics/common/buy_catering_truck_02.png";
                            charTexturePath = @"assets/images/ui_graphics/tutorials/f_kathy.png";
                        }
                        break;
                    case (int)ESCTerrainPlotID.eSCTerrainPlotIDBackYardPlot1:
                        {
                            localizeHeaderText = CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_BACKYARD_01");
                            localizeDescText = CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_BACKYARD_01_CNSTRCT");

                            texturePath = @"assets/images/ui_graphics/common/buy_backyard_01.png";
                            charTexturePath = @"assets/images/ui_graphics/tutorials/gardener.png";
                        }
                        break;
                    case (int)ESCTerrainPlotID.eSCTerrainPlotIDBackYardPlot2:
                        {
                            localizeHeaderText = CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_BACKYARD_02");
                            localizeDescText = CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_BACKYARD_02_CNSTRCT");

                            texturePath = @"assets/images/ui_graphics/common/buy_backyard_02.png";
                            charTexturePath = @"assets/images/ui_graphics/tutorials/gardener.png";
                        }
                        break;
                    case (int)ESCTerrainPlotID.eSCTerrainPlotIDGardenRestaurant1:
                        {
                            localizeHeaderText = CLocalizationManager.Instance().GetLocalizedStringForKey("GARDEN_RESTAURANT");
                            localizeDescText = CLocalizationManager.Instance().GetLocalizedStringForKey("GARDEN_RESTAURANT_CNSTRCT");

                            texturePath = @"assets/images/ui_graphics/common/buy_garden_restaurant_01.png";
                            charTexturePath = @"assets/images/ui_graphics/tutorials/m_mascot.png";
                        }
                        break;
                    case (int)ESCTerrainPlotID.eSCTerrainPlotIDParkingLot:
                        {
                            localizeHeaderText = CLocalizationManager.Instance().GetLocalizedStringForKey("PARKING_LOT");
                            localizeDescText = CLocalizationManager.Instance().GetLocalizedStringForKey("PARKING_LOT_CNSTRCT");

                            texturePath = @"assets/images/ui_graphics/common/buy_car_parking.png";
                            charTexturePath = @"assets/images/ui_graphics/tutorials/m_mascot.png";
                        }
                        break;
                    case (int)ESCTerrainPlotID.eSCTerrainPlotIDPoolParty:
                        {
                            localizeHeaderText = CLocalizationManager.Instance().GetLocalizedStringForKey("POOL_PARTY");
                            localizeDescText = CLocalizationManager.Instance().GetLocalizedStringForKey("POOL_PARTY_CNSTRCT");

                            texturePath = @"assets/images/ui_graphics/common/buy_poolparty.png";
                            charTexturePath = @"assets/images/ui_graphics/tutorials/f_kathy.png";
                        }
                        break;
                    case (int)ESCTerrainPlotID.eSCTerrainPlotIDCommunityTruck:
                        {
                            localizeHeaderText = CLocalizationManager.Instance().GetLocalizedStringForKey("CHARITY_BOX_CS");
                            localizeDescText = CLocalizationManager.Instance().GetLocalizedStringForKey("CHARITY_BOX_CS_CNSTRCT");

                            texturePath = @"assets/images/ui_graphics/common/buy_community_truck.png";
                            charTexturePath = @"assets/images/ui_graphics/tutorials/f_kathy.png";
                        }
                        break;
                    case (int)ESCTerrainPlotID.eSCTerrainPlotIDAcademyBuilding:
                        {
                            localizeHeaderText = CLocalizationManager.Instance().GetLocalizedStringForKey("ACADEMY_SCENE_HEADER");
                            localizeDescText = CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_ADMY_CNSTRCT");

                            texturePath = @"assets/images/ui_graphics/common/buy_academy.png";
                            charTexturePath = @"assets/images/ui_graphics/tutorials/french_chef.png";
                        }
                        break;
                    case (int)ESCTerrainPlotID.eSCTerrainPlotIDWorkshopBuilding:
                        {
                            localizeHeaderText = CLocalizationManager.Instance().GetLocalizedStringForKey("WRKSHP_SCENE_HEADER");
                            localizeDescText   = CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_WRKSHP_CNSTRCT");

                            texturePath = @"assets/images/ui_graphics/common/buy_workshop.png";
                            charTexturePath = @"assets/images/ui_graphics/tutorials/french_chef.png";
                        }
                        break;
                    // Plot IDs with no case fall back to a generic header and the first
                    // restaurant's images and set no description, so mDescription keeps whatever
                    // it already showed.
                    default:
                        {
                            localizeHeaderText = CLocalizationManager.Instance().GetLocalizedStringForKey("NEW_PLOT");

                            texturePath = @"assets/images/ui_graphics/common/buy_restaurant_01.png";
                            charTexturePath = @"assets/images/ui_graphics/tutorials/m_mascot.png";
                        }
                        break;
                }

                // Display terrain type text and image
                mImagePath = texturePath;

                // The cover is requested straight away from the local path; if the file is not
                // there yet, the download branch below reloads it later.
                LoadCoverImage(mImagePath);

                // Attempt to download inventory assets if not available
                string texName = Path.GetFileNameWithoutExtension(mImagePath);

                string curImageFileNameWithoutExt = string.Empty;
                // The name of the sprite currently shown is kept so a cover that already matches
                // (by substring) does not trigger a downloadable-asset lookup.
                if (mCoverImage.sprite != null)
                {
                    curImageFileNameWithoutExt = Path.GetFileNameWithoutExtension(mCoverImage.sprite.name);
                }

                // An asset already listed as available is taken first; only when there is none and
                // the shown sprite does not match is a downloadable asset looked up.
                CAssetInfo assetInfo = SCAssetUpdater.Instance().GetAvailableAssetInfoWithContentName(texName);

                if (assetInfo == null && !curImageFileNameWithoutExt.Contains(texName))
                    assetInfo = SCAssetUpdater.Instance().GetDownloadableAssetInfoWithContentName(texName);

                // Any asset found, available or downloadable, is requested through the updater,
                // and the loading background replaces the normal one until a callback or the timer
                // restores it.
                if (assetInfo != null)
                {
                    SCAssetUpdater.Instance().DownloadAsset(assetInfo,
                                                            new CSelector(FileDownloadDidStart),
                                                            new CSelector(FileDownloadDidComplete),
                                                            new CSelector(FileDownloadDidFail));

                    mLoadingBG.gameObject.SetActive(true);
                    mBG.gameObject.SetActive(false);

                    // Fallback: after 5 seconds the fail handler reloads the cover and restores
                    // the normal background even if no callback arrived; the complete handler
                    // cancels this timer.
                    LeanTween.delayedCall(this.gameObject, 5.0f, () =>
                        {
                            FileDownloadDidFail();
                        });
                }
                else
                {
                    // Nothing to fetch, so the normal background is shown at once.
                    mLoadingBG.gameObject.SetActive(false);
                    mBG.gameObject.SetActive(true);
                }

                // mCharacter may be left unassigned; the portrait is then skipped.
                if (mCharacter != null)
                {
                    UIUtilities.FillImage(mCharacter, charTexturePath, null, "gen_texture/", true);
                    mCharacter.preserveAspect = true;
                }
            }

            // Runs whether or not the object was found; with no object the header key is still the
            // empty initial value.
            GameObject_Ext.SetText(mHeader, CLocalizationManager.Instance().GetLocalizedStringForKey(localizeHeaderText));

            // Only plots handled by a named case set a description; the default case leaves the
            // label untouched.
            if (!string.IsNullOrEmpty(localizeDescText))
            {
                GameObject_Ext.SetText(mDescription, CLocalizationManager.Instance().GetLocalizedStringForKey(localizeDescText));
                
            }
            // n0 formats with group separators and no decimals, e.g. 12500 becomes "12,500" under
            // an English culture.
            GameObject_Ext.SetText(mCoinValue, string.Format("{0:n0}", correctCoinValue));
        }

        /// <summary>
        /// Loads the texture into mCoverImage and adds its name to the inherited
        /// mLoadedTextureNames list once, skipping a null list, a null texture or a name already
        /// present.
        /// </summary>
        public void LoadCoverImage(string inImagePath)
        {
            UIUtilities.FillImage(
                        mCoverImage,
                        inImagePath,
                        delegate (Texture2D texObj)
                        {
                            if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
                                mLoadedTextureNames.Add(texObj.name);
                        },
                        "gen_texture/TerrainConstructScene/");
        }

        /// <summary>
        /// Handles both a direct tap and the retry from the out-of-currency dialog. Cost and
        /// terrain ID are looked up again from the object rather than reused from SetupInfo, so the
        /// charge follows current config.
        /// </summary>
        public void BuyButtonTapped()
        {
            // Play click sound
            SCAudioManager.SC_PLAY_SFX("tap");

            // Zero means no object was stored; the tap then only plays the sound.
            if (mObjectID > 0)
            {
                int correctCoinValue;

                // Retrieve terrainID
                SCGameObject selectedGameObj = SCGameObjectManager.Instance.GetGameObjectFromId(mObjectID);
                // With no object, coinCost and terrainID both stay 0; the coin check then passes
                // at a cost of 0 and no unlock is begun.
                uint coinCost = 0;
                if (selectedGameObj != null)
                {
                    int terrainPlotID = selectedGameObj.GetTerrainGroupID();
                    coinCost = (uint)SCTerrainPlotConfigManager.Instance().GetUnlockConstructionCostForTerrainPlot(terrainPlotID);
                }
                int terrainID = 0;
                if (selectedGameObj != null)
                {
                    terrainID = selectedGameObj.GetTerrainGroupID();
                }

                correctCoinValue = (int)coinCost;

                // Coins are compared before any spending; the unlock, analytics, money-back and
                // deduction all happen only on this branch.
                if (SCUserDetailsManager.Instance.GetCoinsCount() >= coinCost)
                {
                    // Track spend on coins
                    string virtualItemName = string.Empty;
                    // The "%d" in the pattern takes the terrain ID, e.g. ID 7 yields
                    // "TerrainPlot_7", the item name used by both purchase events.
                    virtualItemName = CUtilities.CStringWithFormat("TerrainPlot_%d", terrainID);

                    SCEventManager.Instance.SendVirtualItemPurchaseEvent(virtualItemName,
                                                                         SCEventNames.VIRTUAL_CURRENCY_COINS,
                                                                         (int)coinCost, 1);

                    SCEventManager.Instance.SendSimplePurchaseEvent((int)eSCSimpleAnalyticsEventTypes.eSCSimpleAnalyticsEventTypeTerrainPlotPurchased, virtualItemName);

                    if (selectedGameObj != null)
                    {
                        // Unlocking is started by object ID before the coins are deducted further
                        // down.
                        SCTerrainUnlockManager.Instance.BeginTerrainUnlocking(selectedGameObj.GetObjectID());
                    }

                    // VIP money-back is computed from the full coinCost and shown on the first
                    // coin collectible entity in the list; with no such entity, no reward is
                    // shown.
                    if (SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.ePlotExpansionMoneyBack))
                    {
                        Int32 coinStashValue = SCVIPManager.Instance.GetMoneyBackValue(SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.ePlotExpansionMoneyBack), (int)coinCost);

                        SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                        List<SCGameEntity> collectibleCoinStashList = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeCollectible, (int)SCCollectibleSubTypes.eSCCollectibleTypeCoin);

                        if (collectibleCoinStashList.Count > 0)
                        {
                            SCGameEntity collectibleCoinStash = collectibleCoinStashList[0];

                            if (collectibleCoinStash != null)
                            {
                                SCVIPManager.Instance.SetAndShowVIPRewardAfterDelay(collectibleCoinStash.GetEntityID(), coinStashValue);
                            }
                        }
                    }

                    // Deducts the cost after the unlock and reward steps above, within the same
                    // tap handling.
                    SCUserDetailsManager.Instance.SpendCoins((int)coinCost);

                    SCHintSystemManager.Instance().ResetUnlockPlotHintCount();

                    // Track event
                    if (terrainID == (int)ESCTerrainPlotID.eSCTerrainPlotIDAcademyBuilding)
                    {
                        // Academy and workshop builds report their own coin-sink attribute plus a
                        // named SDK event; every other plot uses the generic terrain-plot sink.
                        // correctCoinValue equals coinCost here.
                        SCEventManager.Instance.SendCoinSinksByLevelEvent((int)SCEventCoinSinksByLevel.eSCEventCoinSinksByLevelAttributeSinkAcademyBuild, (int)correctCoinValue);

                        SingularSDK.Event("AcademyBuilt");
                    }
                    else if (terrainID == (int)ESCTerrainPlotID.eSCTerrainPlotIDWorkshopBuilding)
                    {
                        SCEventManager.Instance.SendCoinSinksByLevelEvent((int)SCEventCoinSinksByLevel.eSCEventCoinSinksByLevelAttributeSinkWorkshopBuild, (int)correctCoinValue);

                        SingularSDK.Event("WorkshopBuilt");
                    }
                    else
                    {
                        SCEventManager.Instance.SendCoinSinksByLevelEvent((int)SCEventCoinSinksByLevel.eSCEventCoinSinksByLevelAttributeSinkTerrainPlot, (int)correctCoinValue);
                    }

                    // Start playing construction sounds
                    SCAudioManager.SC_PLAY_SFX_REPEAT("cinder_block_sledge_hammer_impact_05_48k");


                    // Closes the dialog only after a successful purchase; on the shortfall branch
                    // it stays open.
                    base.CloseDialog();
                }
                else
                {
                    string virtualItemName = string.Empty;
                    virtualItemName = CUtilities.CStringWithFormat("TerrainPlot_%d", terrainID);
                    // Stores the same TerrainPlot_ID item name and the terrain subtype with the
                    // event manager before the shortfall dialog opens.
                    SCEventManager.Instance.SetBypassGlobalVariables(virtualItemName, (int)eSCBypassPaymentAddSubTypes.eSCBypassPaymentAddSubTypeTerrain);

                    // The buy delegate ignores its argument and reruns BuyButtonTapped, which
                    // checks the coin balance again.
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowOutOfCurrencyDialog(SCCurrencyType.eSCCurrencyCoins,
                                                                                                                     coinCost,
                                                                                                                     new CSelectorWithParam(this.OutOfCurrencyDialogBuyDelegate),
                                                                                                                     null);
                }
            }
        }

        public void OutOfCurrencyDialogBuyDelegate(object inObject)
        {
            BuyButtonTapped();
        }


        // Callback when starting file download
        public void FileDownloadDidStart()
        {

        }


        // Callback when file download completes
        public void FileDownloadDidComplete()
        {
            // Reloads the cover from mImagePath after the download, restores the normal background
            // and cancels the five-second fallback so the fail handler does not also run.
            LoadCoverImage(mImagePath);

            mLoadingBG.gameObject.SetActive(false);
            mBG.gameObject.SetActive(true);

            LeanTween.cancel(this.gameObject);
        }


        // Callback when file download fails
        public void FileDownloadDidFail()
        {
            // Also reached from the five-second timer; it reloads whatever is available at
            // mImagePath and restores the normal background.
            LoadCoverImage(mImagePath);

            mLoadingBG.gameObject.SetActive(false);
            mBG.gameObject.SetActive(true);
        }

    }
}

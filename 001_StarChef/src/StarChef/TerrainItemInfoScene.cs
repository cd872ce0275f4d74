/*
 * Builds an info dialog for a locked terrain plot or game item. SetInfo first picks a localized
 * header, an unlock description, a cover image path and a character image path from the terrain
 * group id. It then overrides them from the game entity when one exists, and falls back to generic
 * texts and images for anything still empty. After writing the texts it loads the cover. If the
 * asset updater reports a newer or downloadable copy of the cover, it starts a download, shows the
 * loading background and arms a 5-second timer that runs the failure path. Both the completion and
 * failure callbacks reload the cover from the shared mImagePath field. OnDestroy cancels that
 * timer and unregisters the download callbacks.
 */
using UnityEngine;
using UnityEngine.UI;
using StarChef;
using System;
using Neuron;
using System.IO;

namespace StarChef
{
    /// <summary>
    /// SetupScene and SetInfo use most of the public fields without null checks. Only mCharacter
    /// and mBowLockImage are tested before use, so every other reference must be assigned in the
    /// scene before those methods run.
    /// </summary>
    public class TerrainItemInfoScene : DialogScene
    {
        public Text mHeader;                           //	Header	
        public Text mDescription;                      //	Description of the offer.
        public Text mCoinValue;                        //	Coin Value
        public Button mBuyButton;                      //	Buy Button
        public Image mBG;                              //  Background for the scene.
        public Image mLoadingBG;                       //  Loading Background.
        public Image mCoverImage;                      //  Cover Image that can be changed.
        public Image mCharacter;                       //  Image of the character in the background.
        public Image mLockImage;                       //  Lock Image
        public Image mBowImage;                        // Bow Image
        public Button mCloseButton;                    //  Close Button.

        /// <summary>
        /// Optional. When it is assigned, Start hides mBowImage and shows this image in its place;
        /// when it is left null, mBowImage keeps whatever visibility SetupScene gave it.
        /// </summary>
        public Image mBowLockImage;
        /// <summary>
        /// Cover image path chosen by the most recent SetInfo call. The download callbacks run
        /// later and receive no arguments, so they read this field to know which image to reload.
        /// </summary>
        private string mImagePath;

        public TerrainItemInfoScene()
        {
            // Starts empty so the field is never null, even if a callback fires before SetInfo has
            // stored a real path.
            mImagePath = String.Empty;
        }
        public override void OnDestroy()
        {
            // Cancels every LeanTween on this object, including the 5-second fallback armed in
            // SetInfo, so that timer cannot call FileDownloadDidFail after the scene is gone.
            LeanTween.cancel(gameObject);
            // Unregisters the three callbacks passed to DownloadAsset, so a download that finishes
            // after this scene is destroyed does not call back into it.
            SCAssetUpdater.Instance().RemoveDownloadSelectors(
                new CSelector(this.FileDownloadDidStart),
                new CSelector(this.FileDownloadDidComplete),
                new CSelector(this.FileDownloadDidFail));
            // The base teardown runs last, after this scene's own timers and callbacks are
            // released.
            base.OnDestroy();
        }
        // Use this for initialization
        void Start()
        {
            // The close button is wired here, in Start, not in SetupScene.
            mCloseButton.onClick.AddListener(CloseDialog);
            // Only scenes that assign a bow-lock image get the swap; the null test leaves other
            // layouts unchanged.
            if (mBowLockImage != null)
            {
                mBowImage.gameObject.SetIsVisible(false);
                mBowLockImage.gameObject.SetIsVisible(true);
            }
        }
        public override void SetupScene()
        {
            // The base setup runs first; the settings below then overwrite widget state for this
            // dialog.
            base.SetupScene();
            // These keyed texts are placeholders. SetInfo replaces both the header and the
            // description through SetText.
            SCTextConfigManager.Instance().ApplyTextToTextComponent(this.mHeader, "tc_header", false, true, false);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(this.mDescription, "terrain_info_desc", false, false, false);

            // This dialog only gives information: the price and buy button stay hidden and the
            // lock and bow images are shown.
            mBuyButton.gameObject.SetActive(false);
            mCoinValue.gameObject.SetActive(false);
            mLockImage.gameObject.SetActive(true);
            mBowImage.gameObject.SetActive(true);
            // The cover is drawn as a vertical fill anchored at the top with fillAmount 0.99. The
            // top 99% of the image's height is shown and a thin strip at the bottom is cut off.
            // preserveAspect keeps the picture's proportions.
            mCoverImage.preserveAspect = true;
            mCoverImage.type = Image.Type.Filled;
            mCoverImage.fillMethod = Image.FillMethod.Vertical;
            mCoverImage.fillAmount = 0.99f;
            mCoverImage.fillOrigin = (int)Image.OriginVertical.Top;
        }
        //inLevel is unlock_level & inStar is unlock_star_rating.
        public void SetInfo(int inTerrainGroupId, int inEntityId, int inLevel, int inStar)
        {
            //Set the header and description for the particular entity and load the appropriate image.
            string headerText = String.Empty;
            // All four locals start empty. Each later step overwrites only what it knows, and an
            // empty value at the end triggers the generic fallback, so "not set yet" is tested
            // with IsNullOrEmpty, not null.
            string descriptionText = String.Empty;
            string imagePath = String.Empty;
            string characterImagePath = String.Empty;


            //-------------------------------- PLOT SECTION -----------------------------------
            //First give the Plot information otherwise each entity information will be overwritted
            switch (inTerrainGroupId)
            {
                //--------------- Restaurant 1
                case 4:
                    // Most plot cases follow one pattern. The header comes from a fixed key, and
                    // the description is filled only when inLevel is positive, by formatting that
                    // key's text with the level. With inLevel 12 the "_UNLOCKS_AT_LEVEL" text is
                    // formatted with 12. With inLevel 0 the description stays empty and the
                    // generic fallback below decides it.
                    headerText = CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_REST_01");
                    if (inLevel > 0)
                    {
                        string levelString = CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_REST_01_UNLOCKS_AT_LEVEL");
                        descriptionText = CUtilities.CStringWithFormat(levelString, inLevel);
                    }
                    imagePath = "assets/images/ui_graphics/common/buy_restaurant_01.png";
                    characterImagePath = "assets/images/ui_graphics/tutorials/m_mascot.png";
                    break;
                //--------------- Restaurant 2
                case 7:
                    headerText = CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_REST_02");
                    if (inLevel > 0)
                    {
                        string levelString = CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_REST_02_UNLOCKS_AT_LEVEL");
                        descriptionText = CUtilities.CStringWithFormat(levelString, inLevel);
                    }
                    imagePath = "assets/images/ui_graphics/common/buy_restaurant_02.png";
                    characterImagePath = "assets/images/ui_graphics/tutorials/m_mascot.png";
                    break;
                //--------------- Restaurant 1 Kitchen
                case 5:
                    headerText = CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_REST_KITCH_01");
                    if (inLevel > 0)
                    {
                        string levelString = CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_REST_KITCH_01_UNLOCKS_AT_LEVEL");
                        descriptionText = CUtilities.CStringWithFormat(levelString, inLevel);
                    }
                    imagePath = "assets/images/ui_graphics/common/buy_restaurant_kitchen_01.png";
                    characterImagePath = "assets/images/ui_graphics/tutorials/m_mascot.png";
                    break;
                //--------------- Restaurant 2 Kitchen
                case 13:
                    headerText = CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_REST_KITCH_02");
                    if (inLevel > 0)
                    {
                        string levelString = CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_REST_KITCH_02_UNLOCKS_AT_LEVEL");
                        descriptionText = CUtilities.CStringWithFormat(levelString, inLevel);
                    }
                    //This image doesnt look like the others but is same as earlier implementation.
                    imagePath = "assets/images/ui_graphics/common/buy_restaurant_kitchen_02.png";
                    characterImagePath = "assets/images/ui_graphics/tutorials/m_mascot.png";
                    break;
                //--------------- Food Truck
                case 35:
                    // This case ignores both inLevel and inStar: the header and description are
                    // fixed texts passed through CStringWithFormat with no arguments.
                    headerText = CUtilities.CStringWithFormat(CLocalizationManager.Instance().GetLocalizedStringForKey("CHARITY_BOX_CS"));
                    descriptionText = CUtilities.CStringWithFormat(CLocalizationManager.Instance().GetLocalizedStringForKey("COMNTY_TRUCK_COMING_SOON"));
                    imagePath = "assets/images/ui_graphics/common/buy_community_truck.png";
                    characterImagePath = "assets/images/ui_graphics/tutorials/f_kathy.png";
                    break;
                //--------------- Wine Counter
                case 1:
                    headerText = CLocalizationManager.Instance().GetLocalizedStringForKey("WINE_COUNTER");
                    // This plot, like cases 20 and 18, is gated by inStar, not inLevel, so inLevel
                    // has no effect on its description here.
                    if (inStar > 0)
                    {
                        string levelString = CLocalizationManager.Instance().GetLocalizedStringForKey("WINE_COUNTER_UNLOCKS_AT_STAR");
                        descriptionText = CUtilities.CStringWithFormat(levelString, inStar);
                    }
                    imagePath = "assets/images/ui_graphics/common/buy_wine_counter.png";
                    characterImagePath = "assets/images/ui_graphics/tutorials/m_mascot.png";
                    break;
                //--------------- Catering1
                case 33:
                    headerText = CLocalizationManager.Instance().GetLocalizedStringForKey("NEW_CATER_PLOT");
                    if (inLevel > 0)
                    {
                        string levelString = CLocalizationManager.Instance().GetLocalizedStringForKey("NEW_CATER_PLOT_UNLOCKS_AT_LEVEL");
                        descriptionText = CUtilities.CStringWithFormat(levelString, inLevel);
                    }
                    imagePath = "assets/images/ui_graphics/common/buy_catering_truck_01.png";
                    characterImagePath = "assets/images/ui_graphics/tutorials/f_kathy.png";
                    break;
                //--------------- Catering Area 02
                case 34:
                    headerText = CLocalizationManager.Instance().GetLocalizedStringForKey("NEW_CATER_PLOT_02");
                    // Case 34 ignores inLevel and inStar. Its text depends on whether terrain
                    // group 33 is already unlocked.
                    bool isCAN1Unlocked = SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(33);
                    //if CAn1 is unlocked then we should show the count or else show it normally.
                    if(isCAN1Unlocked)
                    {
                       string lLevelString = CLocalizationManager.Instance().GetLocalizedStringForKey("NEW_CATER_PLOT_UNLK_ON_ORD");       
                        // The remaining count is the configured order total minus the orders the
                        // user has completed. With a total of 10 and 3 completed, neededCount is 7
                        // and is formatted into the text.
                        int unlock_count = SCGameVariablesConfigManager.Instance().GetCateringCountToUnlockExtendedArea();
                        int completedOrderCount = SCUserDetailsManager.Instance.GetCompletedCateringOrderCount();
                        int neededCount = unlock_count - completedOrderCount;
                        descriptionText = CUtilities.CStringWithFormat(lLevelString,neededCount);
                    }
                    else
                    {
                        // While group 33 is still locked, the level comes from group 33's plot
                        // config, not from inLevel. A config level of 0 or below leaves the
                        // description empty for the fallback.
                        int levelNumber = SCTerrainPlotConfigManager.Instance().GetUnlockLevelNumberForTerrainPlot(33);
                        if (levelNumber > 0)
                        {
                            string levelString = CLocalizationManager.Instance().GetLocalizedStringForKey("NEW_CATER_PLOT_UNLOCKS_AT_LEVEL");
                            descriptionText = CUtilities.CStringWithFormat(levelString, levelNumber);
                        }
                    }
                        // The image paths are set after the if/else, so both branches share the
                        // same cover and character.
                        imagePath = "assets/images/ui_graphics/common/buy_catering_truck_02.png";

                        characterImagePath = "assets/images/ui_graphics/tutorials/f_kathy.png";
                    break;
                //--------------- Backyard 1
                case 10:
                    headerText = CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_BACKYARD_01");
                    if (inLevel > 0)
                    {
                        string levelString = CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_BACKYARD_01_UNLOCKS_AT_LEVEL");
                        descriptionText = CUtilities.CStringWithFormat(levelString, inLevel);
                    }
                    imagePath = "assets/images/ui_graphics/common/buy_backyard_01.png";
                    characterImagePath = "assets/images/ui_graphics/tutorials/gardener.png";
                    break;
                //--------------- Backyard 2
                case 11:
                    headerText = CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_BACKYARD_02");
                    if (inLevel > 0)
                    {
                        string levelString = CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_BACKYARD_02_UNLOCKS_AT_LEVEL");
                        descriptionText = CUtilities.CStringWithFormat(levelString, inLevel);
                    }
                    imagePath = "assets/images/ui_graphics/common/buy_backyard_02.png";
                    characterImagePath = "assets/images/ui_graphics/tutorials/gardener.png";
                    break;
                //--------------- Garden restaurant
                case 20:
                    headerText = CLocalizationManager.Instance().GetLocalizedStringForKey("GARDEN_RESTAURANT");
                    if (inStar > 0)
                    {
                        string levelString = CLocalizationManager.Instance().GetLocalizedStringForKey("GARDEN_RESTAURANT_UNLOCKS_AT_STAR");
                        descriptionText = CUtilities.CStringWithFormat(levelString, inStar);
                    }
                    imagePath = "assets/images/ui_graphics/common/buy_garden_restaurant_01.png";
                    characterImagePath = "assets/images/ui_graphics/tutorials/m_mascot.png";
                    break;
                //--------------- Car Parking
                case 18:
                    headerText = CLocalizationManager.Instance().GetLocalizedStringForKey("PARKING_LOT");
                    if (inStar > 0)
                    {
                        string levelString = CLocalizationManager.Instance().GetLocalizedStringForKey("PARKING_LOT_UNLOCKS_AT_STAR");
                        descriptionText = CUtilities.CStringWithFormat(levelString, inStar);
                    }
                    imagePath = "assets/images/ui_graphics/common/buy_car_parking.png";
                    characterImagePath = "assets/images/ui_graphics/tutorials/m_mascot.png";
                    break;
                //--------------- Pool Party
                case 21:
                    headerText = CLocalizationManager.Instance().GetLocalizedStringForKey("POOL_PARTY");
                    // The pool party reads its unlock level from the plot config for group 21
                    // itself, so the inLevel argument is not used in this case.
                    int lLevelNumber = SCTerrainPlotConfigManager.Instance().GetUnlockLevelNumberForTerrainPlot(21);
                    if (lLevelNumber > 0)
                    {
                        string levelString = CLocalizationManager.Instance().GetLocalizedStringForKey("POOL_PARTY_UNLOCKS_AT_LEVEL");
                        descriptionText = CUtilities.CStringWithFormat(levelString, lLevelNumber);
                    }
                    imagePath = "assets/images/ui_graphics/common/buy_poolparty.png";
                    characterImagePath = "assets/images/ui_graphics/tutorials/f_kathy.png";
                    break;
                //--------------- Kitchen 1
                case 9:
                    headerText = CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_KITCH_01");
                    if (inLevel > 0)
                    {
                        string levelString = CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_KITCH_01_UNLOCKS_AT_LEVEL");
                        descriptionText = CUtilities.CStringWithFormat(levelString, inLevel);
                    }
                    imagePath = "assets/images/ui_graphics/common/buy_kitchen_01.png";
                    characterImagePath = "assets/images/ui_graphics/tutorials/french_chef.png";
                    break;
                //--------------- Branded Restaurant
                case 12:
                    headerText = CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_KITCH_02");
                    if (inLevel > 0)
                    {
                        string levelString = CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_KITCH_02_UNLOCKS_AT_LEVEL");
                        descriptionText = CUtilities.CStringWithFormat(levelString, inLevel);
                    }
                    imagePath = "assets/images/ui_graphics/common/buy_kitchen_02.png";
                    characterImagePath = "assets/images/ui_graphics/tutorials/french_chef.png";
                    break;
                //--------------- Kitchen 3
                case 17:
                    headerText = CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_KITCH_03");
                    if (inLevel > 0)
                    {
                        string levelString = CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_KITCH_03_UNLOCKS_AT_LEVEL");
                        descriptionText = CUtilities.CStringWithFormat(levelString, inLevel);
                    }
                    imagePath = "assets/images/ui_graphics/common/buy_kitchen_03.png";
                    characterImagePath = "assets/images/ui_graphics/tutorials/french_chef.png";
                    break;
                //--------------- Academy
                case 24:
                    headerText = CLocalizationManager.Instance().GetLocalizedStringForKey("ACADEMY_SCENE_HEADER");
                    if (inLevel > 0)
                    {
                        string levelString = CLocalizationManager.Instance().GetLocalizedStringForKey("ACADEMY_UNL_AT_LVL");
                        descriptionText = CUtilities.CStringWithFormat(levelString, inLevel);
                    }
                    imagePath = "assets/images/ui_graphics/common/buy_academy.png";
                    characterImagePath = "assets/images/ui_graphics/tutorials/french_chef.png";
                    break;
                //--------------- Workshop
                case 25:
                    headerText = CLocalizationManager.Instance().GetLocalizedStringForKey("WRKSHP_SCENE_HEADER");
                    if (inLevel > 0)
                    {
                        string levelString = CLocalizationManager.Instance().GetLocalizedStringForKey("WRKSHP_UNL_AT_LVL");
                        descriptionText = CUtilities.CStringWithFormat(levelString, inLevel);
                    }
                    imagePath = "assets/images/ui_graphics/common/buy_workshop.png";
                    characterImagePath = "assets/images/ui_graphics/tutorials/french_chef.png";
                    break;
            }

            //Now overwrite if the entity id is present.

            //-------------------------------- ITEM SECTION -----------------------------------
            SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)inEntityId);
            // A group id with no matching case leaves every local empty. When the entity lookup
            // also returns null, all four values come from the fallbacks below. A negative
            // inEntityId wraps when cast to uint, for example -1 becomes 4294967295.
            if (gameEntity != null)
            {
                // The star rating is used only by the default branch below. The named entity cases
                // look only at the entity's unlock level.
                int starRating = SCStarRatingConfigManager.Instance().GetUnlockStarRatingForItem(gameEntity.GetEntityID());
                int level = gameEntity.GetUnlockLevel();

                // When an entity exists, the header always comes from its localized name and
                // replaces any header from the plot section.
                headerText = CLocalizationManager.Instance().GetLocalizedStringForKey(gameEntity.GetEntityName());
                // The named cases always replace both image paths. When their level is 0 or less
                // they leave descriptionText as the plot section set it, which may be empty and
                // then falls through to the generic description.
                switch (inEntityId)
                {
                    //Singing Stage
                    case 11002:
                        if (level > 0)
                        {
                            string levelString = CLocalizationManager.Instance().GetLocalizedStringForKey("SINGER_STAGE_UNLOCKS_AT_LEVEL");
                            descriptionText = CUtilities.CStringWithFormat(levelString, level);
                        }
                        imagePath = "assets/images/ui_graphics/common/singer_stage.png";
                        characterImagePath = "assets/images/ui_graphics/tutorials/m_mascot.png";
                        break;

                    //Joe Service
                    case 10095:
                        if (level > 0)
                        {
                            string levelString = CLocalizationManager.Instance().GetLocalizedStringForKey("JOE_SERVICE_UNLOCKS_AT_LEVEL");
                            descriptionText = CUtilities.CStringWithFormat(levelString, level);
                        }
                        imagePath = "assets/images/ui_graphics/common/joe_service.png";
                        characterImagePath = "assets/images/ui_graphics/tutorials/m_mascot.png";
                        break;

                    //Fortune Hut
                    case 10118:
                        if (level > 0)
                        {
                            string levelString = CLocalizationManager.Instance().GetLocalizedStringForKey("FORTUNE_HUT_UNLOCKS_AT_LEVEL");
                            descriptionText = CUtilities.CStringWithFormat(levelString, level);
                        }
                        imagePath = "assets/images/ui_graphics/common/fortune_hut.png";
                        characterImagePath = "assets/images/ui_graphics/tutorials/m_mascot.png";
                        break;
                    //Chef Store
                    case 9003:
                        if (level > 0)
                        {
                            string levelString = CLocalizationManager.Instance().GetLocalizedStringForKey("CHEF_STORE_UNLOCKS_AT_LEVEL");
                            descriptionText = CUtilities.CStringWithFormat(levelString, level);
                        }
                        imagePath = "assets/images/ui_graphics/common/buy_chef_store.png";
                        characterImagePath = "assets/images/ui_graphics/tutorials/m_mascot.png";
                        break;
                    //VIP Lounge
                    case 10186:
                        if (level > 0)
                        {
                            string levelString = CLocalizationManager.Instance().GetLocalizedStringForKey("VIP_LOUNGE_UNLOCKS_AT_LEVEL");
                            descriptionText = CUtilities.CStringWithFormat(levelString, level);
                        }
                        imagePath = "assets/images/ui_graphics/common/buy_vip_lounge.png";
                        characterImagePath = "assets/images/ui_graphics/tutorials/m_mascot.png";
                        break;
                    // Like the cases above, this one formats its own key with the entity level and
                    // sets fixed images.
                    case 10191:
                        if (level > 0)
                        {
                            string levelString = CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CHALL_UNLOCKS_AT_LEVEL");
                            descriptionText = CUtilities.CStringWithFormat(levelString, level);
                        }
                        imagePath = "assets/images/ui_graphics/common/chef_challenge_building.png";
                        characterImagePath = "assets/images/ui_graphics/tutorials/m_mascot.png";
                        break;
                    //Everything else if level or star rating is present.
                    default:
                        // The default branch keeps the image paths from the plot section but
                        // always sets a description. Level wins over star rating: level 8 with
                        // star 3 gives the level text with 8, and level 0 with star 3 gives the
                        // star text with 3. If both are zero or less, the coming-soon text is
                        // used.
                        if (level > 0)
                        {
                            string levelString = CLocalizationManager.Instance().GetLocalizedStringForKey("UNLOCKS_AT_LEVEL");
                            descriptionText = CUtilities.CStringWithFormat(levelString, level);
                        }
                        else if (starRating > 0)
                        {
                            string starRatingString = CLocalizationManager.Instance().GetLocalizedStringForKey("UNLOCKS_AT_STAR");
                            descriptionText = CUtilities.CStringWithFormat(starRatingString, starRating);
                        }
                        else
                        {
                            descriptionText = CLocalizationManager.Instance().GetLocalizedStringForKey("COMING_SOON");
                        }
                        break;
                }
            }


            //If the value is not set, then show some generic message.
            if (string.IsNullOrEmpty(headerText))
            {
                headerText = CLocalizationManager.Instance().GetLocalizedStringForKey("NEW_PLOT");
            }
            if (string.IsNullOrEmpty(descriptionText))
            {
                // The fallback uses the caller's inLevel and inStar, not the entity's values, and
                // again prefers level over star.
                if (inLevel > 0)
                {
                    string levelString = CLocalizationManager.Instance().GetLocalizedStringForKey("UNLOCKS_AT_LEVEL");
                    descriptionText = CUtilities.CStringWithFormat(levelString, inLevel);
                }
                else if (inStar > 0)
                {
                    string starString = CLocalizationManager.Instance().GetLocalizedStringForKey("UNLOCKS_AT_STAR");
                    descriptionText = CUtilities.CStringWithFormat(starString, inStar);
                }
                else
                {
                    descriptionText = CLocalizationManager.Instance().GetLocalizedStringForKey("COMING_SOON");
                }
            }
            // With no image chosen, the first restaurant cover is used, so LoadCoverImage never
            // gets an empty path.
            if (string.IsNullOrEmpty(imagePath))
            {
                //Because certain rest are not available and gets corrupted sometimes
                imagePath = "assets/images/ui_graphics/common/buy_restaurant_01.png";
            }
            //Mascot chef
            if (string.IsNullOrEmpty(characterImagePath))
            {
                // The mascot is the default character for unknown groups and for entities without
                // their own character.
                characterImagePath = "assets/images/ui_graphics/tutorials/m_mascot.png";
            }
            // The texts are written before any image work, so they appear even while the cover is
            // still downloading.
            mHeader.SetText(headerText);
            mDescription.SetText(descriptionText);

            // The path is stored in the field before loading, because the download callbacks later
            // reload from this field, not from the local.
            mImagePath = imagePath; //Sets the image path for mCoverImage

            //Load the plot cover image image now.
            LoadCoverImage(mImagePath);

            //Check if the mCoverImage requires to be updated or not.
            string imageFileName = Path.GetFileNameWithoutExtension(mImagePath);
            string exisitingImageFileName = string.Empty;
            // When the cover has no sprite, the existing name stays empty and cannot contain a
            // non-empty file name, so the downloadable lookup below will run.
            if (mCoverImage.sprite != null)
                exisitingImageFileName = Path.GetFileNameWithoutExtension(mCoverImage.sprite.name);

            //When availableAssetInfo is not null, it indicates that we have updated version. But if its null
            //and also the file is not Contained in exisitingImageFileName we should pull from updater
            /* Eg: mCoverImage texture = m_mascot__23EA9CBE, mImagePath = m_mascot__1.false.png
             * when exisitingImageFileName contains imaageFileName then we should not check DownloadableAssetInfo */
            CAssetInfo availableAssetInfo = SCAssetUpdater.Instance().GetAvailableAssetInfoWithContentName(imageFileName);
            // The downloadable lookup runs only when no updated asset is reported and the current
            // sprite's name does not already contain the wanted file name. A sprite that already
            // matches therefore avoids a second download.
            if (availableAssetInfo == null && !exisitingImageFileName.Contains(imageFileName))
                availableAssetInfo = SCAssetUpdater.Instance().GetDownloadableAssetInfoWithContentName(imageFileName);

            if (availableAssetInfo != null)
            {
                // The three selectors here are the same ones OnDestroy removes, so they stay
                // registered with the updater only while this scene exists.
                SCAssetUpdater.Instance().DownloadAsset(
                    availableAssetInfo,
                    new CSelector(this.FileDownloadDidStart),
                    new CSelector(this.FileDownloadDidComplete),
                    new CSelector(this.FileDownloadDidFail));
                // While the download runs, the loading background replaces the normal one; every
                // exit path below switches them back.
                mLoadingBG.gameObject.SetActive(true);
                mBG.gameObject.SetActive(false);
                // The 5-second timer runs the failure path if nothing has finished by then.
                // FileDownloadDidComplete cancels it; otherwise the loading background is cleared
                // and the cover is reloaded from what is already available.
                LeanTween.delayedCall(gameObject, 5f, () => FileDownloadDidFail());
            }
            else
            {
                // With nothing to download, the normal background is shown right away, because the
                // cover was already loaded above.
                mLoadingBG.gameObject.SetActive(false);
                mBG.gameObject.SetActive(true);
            }

            // The character image is optional; scenes without one skip it.
            if (mCharacter != null)
            {
                // The character is filled with no load callback, so its texture name is not added
                // to mLoadedTextureNames the way the cover's is.
                UIUtilities.FillImage(mCharacter, characterImagePath, null, "gen_texture/", true);
                mCharacter.preserveAspect = true;
            }
        }
        /// <summary>
        /// This is called once from SetInfo and again from each download callback, always with
        /// mImagePath, so a finished download replaces the cover already shown.
        /// </summary>
        public void LoadCoverImage(string inImagePath)
        {
            mCoverImage.preserveAspect = true;
            UIUtilities.FillImage(mCoverImage, inImagePath,
                (Texture2D texObj) =>
                {
                    // Adds each loaded cover texture's name at most once. The callback ignores a
                    // null texture and does nothing when the list itself is null.
                    if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
                        mLoadedTextureNames.Add(texObj.name);
                }, "gen_texture/TerrainItemInfoScene/", false);
        }
        /// <summary>
        /// This is registered as the start callback and does nothing; SetInfo has already shown the
        /// loading background before the download begins.
        /// </summary>
        public void FileDownloadDidStart()
        {
        }
        public void FileDownloadDidComplete()
        {
            // The cover is reloaded from the stored path so the downloaded file replaces the image
            // loaded before the download.
            LoadCoverImage(mImagePath);
            mLoadingBG.gameObject.SetActive(false);
            mBG.gameObject.SetActive(true);
            // Cancels the 5-second fallback so the failure path does not run afterwards. It also
            // cancels any other LeanTween on this object.
            LeanTween.cancel(this.gameObject);
        }
        /// <summary>
        /// This runs for a real download failure and for the 5-second timeout. It does not cancel
        /// tweens, and it reloads the cover from the same path, so whatever FillImage can supply is
        /// shown.
        /// </summary>
        public void FileDownloadDidFail()
        {
            LoadCoverImage(mImagePath);
            // These are the same background swaps as in the completion path, so the loading
            // background is never left on screen.
            mLoadingBG.gameObject.SetActive(false);
            mBG.gameObject.SetActive(true);
        }
    }
}

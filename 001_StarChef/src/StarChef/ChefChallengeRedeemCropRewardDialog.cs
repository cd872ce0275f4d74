/*
 * Offers a bundle of crops for the current calendar day in exchange for chef hats. SetupScene
 * prices the bundle from the hats earned on the previous reward day, resolves the crop and bundle
 * size from the event config, and fills the icons and description. Tapping collect spends the hats
 * and adds the crop to storage, or opens the chef hat store when the player cannot pay. Once
 * shown, the dialog closes the main calendar scenes behind it.
 */
using Neuron;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public class ChefChallengeRedeemCropRewardDialog : DialogScene
    {
        public const int ASSET_BUNDLE_ID = 15095;
        public Text mHeaderText;
        public Text mDescText;
        public Text mCollectText;
        public Button mCollectButton;
        public GameObject mStarGlowAnim;
        public Image mIngreAttri1;
        public Image mIngreAttri2;
        public Image mIngreAttri3;
        public Image mIngreAttri4;
        public Image mIngreAttri5;
        public Image mIngreAttri6;
        public Image mIngreAttri7;

        /// <summary>
        /// These three fields are set in SetupScene and read by OnCollectButtonTapped, so setup
        /// must run before the button is used.
        /// </summary>
        int mEntityId;
        int mCropCount;
        int mChefHatsToSpend;

        public override void SetupScene()
        {
            base.SetupScene();
            if (SCUtilities.IsDeviceIPad())
            {
                SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeaderText, "dl_cal_rdm_crop_upstrng");
            }
            else
            {
                SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeaderText, "dl_cal_rdm_crop_upstrng_ip");
            }

            SCTextConfigManager.Instance().ApplyTextToTextComponent(mCollectText, "dl_cal_rdm_crop_collect");
            // The price is cached so that the label and the charge made in OnCollectButtonTapped
            // use the same value.
            mChefHatsToSpend = GetChefsHatsToSpend();
            mCollectText.SetText(CUtilities.CStringWithFormat("%d", mChefHatsToSpend));

            AnimationManager.Instance().LoadAnimationForElement(mStarGlowAnim, "ui/star_glow_anim");

            // An entity id of 0 falls back to farm item 4003 for display, and
            // OnCollectButtonTapped uses the same fallback when it looks the item up again.
            mEntityId = SCDailyCalendarEventConfigManager.Instance.GetBundleEntityTypeForDay(SCDailyCalendarEventManager.Instance.GetDailyCalendarEventId(), SCDailyCalendarEventManager.Instance.GetDailyCalendarDayNumber());
            SCGameEntity gameEntity = null;
            if (mEntityId != 0)
            {
                gameEntity = SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeFarmItems, (uint)mEntityId);
            }
            else
            {
                //Fail condition if the dayincalendar has entity id null
                gameEntity = SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeFarmItems, 4003);
            }

            // All seven attribute images show the same ingredient icon, built from the ingredient
            // image folder and the entity's ingredient image name.
            string ingreImagePath = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeIngredients, 0);
            ingreImagePath = ingreImagePath + "/" + gameEntity.GetIngredientImageName();
            UIUtilities.FillImage(mIngreAttri1, ingreImagePath, null, "gen_texture/");
            UIUtilities.FillImage(mIngreAttri2, ingreImagePath, null, "gen_texture/");
            UIUtilities.FillImage(mIngreAttri3, ingreImagePath, null, "gen_texture/");
            UIUtilities.FillImage(mIngreAttri4, ingreImagePath, null, "gen_texture/");
            UIUtilities.FillImage(mIngreAttri5, ingreImagePath, null, "gen_texture/");
            UIUtilities.FillImage(mIngreAttri6, ingreImagePath, null, "gen_texture/");
            UIUtilities.FillImage(mIngreAttri7, ingreImagePath, null, "gen_texture/");

            // The bundle size is used both as the count in the description and as the amount
            // credited on collect. A size of 0 makes collecting open the store instead.
            mCropCount = SCDailyCalendarEventConfigManager.Instance.GetBundleSizeForDay(SCDailyCalendarEventManager.Instance.GetDailyCalendarEventId(), SCDailyCalendarEventManager.Instance.GetDailyCalendarDayNumber());

            SCTextConfigManager.Instance().ApplyTextToTextComponent(mDescText, "dl_cal_rdm_crop_dwnstrng");
            string downString = CLocalizationManager.Instance().GetLocalizedStringForKey("DL_CAL_RDM_CROP_DWNSTRNG");
            string cropName = CUtilities.CStringWithFormat(CLocalizationManager.Instance().GetLocalizedStringForKey(gameEntity.GetEntityName()));
            // The localized template is filled with the crop name first and the count second.
            string descText = CUtilities.CStringWithFormat(downString, cropName, mCropCount);
            mDescText.SetText(descText);

            // The listener added here is removed in OnDestroy.
            mCollectButton.onClick.AddListener(OnCollectButtonTapped);
        }

        public override void OnDestroy()
        {
            mCollectButton.onClick.RemoveListener(OnCollectButtonTapped);
            base.OnDestroy();
        }

        public override void DialogShowComplete(object inObject)
        {
            base.DialogShowComplete(inObject);
            SCUserInterfaceManager.Instance().GetUserInterfaceScene().CloseAllDailyCalendarMainScenes();
        }

        public void OnCollectButtonTapped()
        {
            // Collecting needs at least the cached price in hat type 1 and a positive bundle size.
            // Otherwise the chef hat purchase scene opens.
            int currentChefHats = SCUserDetailsManager.Instance.GetChefHats(1);
            if (currentChefHats >= mChefHatsToSpend && mCropCount > 0)
            {
                // Hats are spent only when the entity lookup returns an item.
                SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeFarmItems, mEntityId != 0 ? (uint)mEntityId : 4003);
                if (gameEntity != null)
                {
                    SCUserDetailsManager.Instance.SpendChefHats(1, mChefHatsToSpend);
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStorageCollectionUI(gameEntity, Vector3.zero, mCropCount, false);
                    SCGameStateManager.Instance.AddAvailableIngredient(gameEntity.GetEntityID(), mCropCount);
                    SCEventManager.Instance.SendChefHatSinkEvent(4, mChefHatsToSpend, (int)SCChefHatsType.eSCChefHatsStandardId, 0, string.Empty);
                }

                // The dialog closes after the check passes, whether or not the lookup returned an
                // item.
                CloseDialog();
            }
            else
            {
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyChefHats);
            }
        }

        public override void CloseDialog()
        {
            base.CloseDialog();
        }

        /// <summary>
        /// Price = the previous reward day's earned hats plus the addition factor as a percentage
        /// of them, truncated. For example, 20 hats with factor 25 gives 20 + 5 = 25, and 10 with
        /// factor 15 gives 10 + 1 = 11.
        /// </summary>
        int GetChefsHatsToSpend()
        {
            int PreviousDay = SCDailyCalendarEventConfigManager.Instance.GetPreviousRewardDayForDay(SCDailyCalendarEventManager.Instance.GetDailyCalendarEventId(), SCDailyCalendarEventManager.Instance.GetDailyCalendarDayNumber());
            int chefHatRewardCountForPrevDay = SCDailyCalendarEventManager.Instance.GetChefHatEarnedCountFromDay(PreviousDay);
            int additionFactor = SCDailyCalendarEventConfigManager.Instance.GetChefHatAdditionFactor(SCDailyCalendarEventManager.Instance.GetDailyCalendarEventId());
            int chefHatsToSpend = chefHatRewardCountForPrevDay + (int)(chefHatRewardCountForPrevDay * additionFactor / 100.0);
            return chefHatsToSpend;
        }
    }
}

/*
 * Shows a VIP reward after a collection and hands the reward to the game state when the dialog
 * closes. InitializeScene must run first to store the item id, the count and the ad flag.
 * SetUpScene then fills either the ad/VIP split panels or the money-back panel, and CloseDialog
 * credits the items and starts the collection animation. All three calls share the stored fields,
 * so the id and count given to InitializeScene are what the player finally receives.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class VIPMoneyBackDialog : DialogScene
	{
		public GameObject mAdReward;
		public Image mAdRewardImage;
		public Text mAdRewardValue;
		public GameObject mAdRewardStarGlow;

		public GameObject mVIPReward;
		public Text mVIPBenefitHeader;
		public Image mVIPRewardImage;
		public Text mVIPRewardValue;
		public Text mVIPAdRewardDesc;
		public GameObject mVIPRewardStarGlow;

		public GameObject mMoneyBackReward;
		public Text mMoneyBackHeader;
		public Text mMoneyBackValue;
		public Image mMoneyBackImage;
		public Text mMoneyBackDesc;
		public GameObject mMoneyBackRewardStarGlow;

		public GameObject mCloseButton;

		protected uint mCollectedItemId;
		protected int mCollectedCount;
		protected bool mIsAdReward;
		/// <summary>
		/// Guards CloseDialog so the reward is granted once; it is set on the first close and never
		/// cleared.
		/// </summary>
		protected bool mIsClosingDialog;

		public VIPMoneyBackDialog() {
			mCollectedItemId = 0;
			mCollectedCount = 0;
			mIsAdReward = false;
			mIsClosingDialog = false;
		}

		public void InitializeScene(uint entityId, int count, bool isAdReward) {
			mCollectedItemId = entityId;
			mCollectedCount = count;
			mIsAdReward = isAdReward;
			// A tap outside the dialog also closes it, and that still goes through CloseDialog, so
			// the reward is granted.
			CanCloseDialogForOutsideTap = true;
		}

		public void SetUpScene() {
			if(mCloseButton != null && mCloseButton.GetComponent<Button>() != null)
			{
				Button closeButton = mCloseButton.GetComponent<Button>();
				closeButton.interactable = true;
				closeButton.onClick.RemoveAllListeners();
				closeButton.onClick.AddListener(delegate() {
					CloseDialog();
				});
			}

			// The entity is looked up by the stored id and is used without a null check in the
			// money-back branch, so the id must belong to a known entity.
			SCGameEntity entity = SCGameEntityManager.Instance.GetGameEntity(mCollectedItemId);

			if(mIsAdReward) {
				mAdReward.SetActive(true);
				mVIPReward.SetActive(true);

				FillRewardImage(mAdRewardImage);
				FillRewardImage(mVIPRewardImage);

				// The total is split by integer division by the current ad reward benefit, which
				// must not be zero. With 300 collected and a benefit of 3, the ad part is 100 and
				// the VIP part 200. With 100 and 3 it is 33 and 67, so the remainder goes to VIP.
				int adValue = mCollectedCount / SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.eAdsReward);
				int vipValue = mCollectedCount - adValue;

				// The n0 format prints the number with group separators and no decimals, for
				// example +1,000 in an English culture.
				mAdRewardValue.SetText(string.Format("+{0:n0}", adValue));
				mVIPRewardValue.SetText(string.Format("+{0:n0}", vipValue));

				ShowStarGlowAnim(mAdRewardStarGlow);
				ShowStarGlowAnim(mVIPRewardStarGlow);

				mVIPAdRewardDesc.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("VIP_AD_RWD_DESC3"));
				mVIPBenefitHeader.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("VIP_BNF_DESC"));
			} else {
				mMoneyBackReward.SetActive(true);

				FillRewardImage(mMoneyBackImage);
				mMoneyBackValue.SetText(string.Format("+{0:n0}", mCollectedCount));
				ShowStarGlowAnim(mMoneyBackRewardStarGlow);
				mMoneyBackHeader.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("VIP_BNF_DESC"));


				// Only entities 12007 and 12008 get a description text; any other id leaves
				// mMoneyBackDesc as it was.
				if(entity.GetEntityID() == 12007)
				{
					mMoneyBackDesc.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("VIP_CSHBCK_DESC3"));
				}
				else if(entity.GetEntityID() == 12008)
				{
					mMoneyBackDesc.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("VIP_CNBCK_DESC3"));
				}
			}
		}

		/// <summary>
		/// Recipes are drawn through FillItemForElement. Farm items reuse the ingredient image
		/// folder (subtype 0) with their ingredient image name. Every other type builds the path
		/// from its own type, its subtype and its first image name.
		/// </summary>
		public void FillRewardImage(Image imageElement){
			SCGameEntity entity = SCGameEntityManager.Instance.GetGameEntity(mCollectedItemId);

			if(entity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
			{
				SCGameObjectManager.Instance.FillItemForElement(imageElement, SCGameEntityTypes.eSCGameEntityTypeRecipe, (int)entity.GetEntityID());
			}
			else if(entity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
			{
				string path = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeIngredients, 0);
				string farmfullPath = path + "/" + entity.GetIngredientImageName();

				UIUtilities.FillImage(imageElement, farmfullPath);
			}
			else
			{
				string path = SCGameEntityManager.Instance.GetImagePath(entity.GetEntityType(), (int)entity.GetEntitySubType());
				string fullPath = path + "/" + entity.GetImageName(0);
				UIUtilities.FillImage(imageElement, fullPath);
			}
		}

		/// <summary>
		/// The star glow's own Image is turned off before the animation from the level_up folder is
		/// loaded onto the same object.
		/// </summary>
		public void ShowStarGlowAnim(GameObject starGlow){
			starGlow.GetComponent<Image>().enabled = false;
			AnimationManager.Instance().LoadAnimationForElement(starGlow, "ui/star_glow_anim", string.Empty, "assets/images/ui_graphics/level_up");
		}

		public override void CloseDialog() {
			if(mIsClosingDialog == false) {
				mIsClosingDialog = true;

				// Clears the pending collectible, marks the VIP reward as collected and saves the
				// user state before crediting the items.
				SCCollectiblesConfigManager.Instance().UpdateCollectibleToBeCollected(0, 0, false);
				SCVIPManager.Instance.SetIsVIPRewardCollected(true);
				SCUserStateManager.Instance.SaveUserStateForPlayer(false, false);

				SCGameEntity entity = SCGameEntityManager.Instance.GetGameEntity(mCollectedItemId);
				// Cancels any LeanTween tweens running on this dialog's object before it closes.
				LeanTween.cancel(gameObject);

				// The collection animation starts from the header in the ad case and from the
				// money-back image otherwise, matching the panel that SetUpScene showed.
				Vector3 iconTransform;
				if(mIsAdReward) {
					iconTransform = mVIPBenefitHeader.transform.position;
				} else {
					iconTransform = mMoneyBackImage.transform.position;
				}
					
				// Recipes are added as cooked recipes and the order wheel is refreshed. Farm items
				// and ingredients are added as available ingredients. Any other type only plays
				// the collectibles animation and, if the dialog found under id 17004 exists, tells
				// it that collection ended.
				if(entity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe) {
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStorageCollectionUI(entity, iconTransform, mCollectedCount, false);
					SCGameStateManager.Instance.AddCookedRecipe(entity.GetEntityID(), mCollectedCount);
					SCUserInterfaceManager.Instance().GetGameScene().UpdateOrderWheelOnTerrain();
				} else if(entity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems) {
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStorageCollectionUI(entity, iconTransform, mCollectedCount, false);
					SCGameStateManager.Instance.AddAvailableIngredient(entity.GetEntityID(), mCollectedCount);
				} else if(entity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeIngredients) {
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStorageCollectionUI(entity, iconTransform, mCollectedCount, false);
					SCGameStateManager.Instance.AddAvailableIngredient(entity.GetEntityID(), mCollectedCount);
				} else {
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowCollectiblesCollectingAnimation(iconTransform, mCollectedItemId, mCollectedCount);
					WineCounterUIScene wineCounterScene;
					wineCounterScene = SceneHandler.Instance().GetDialogScene<WineCounterUIScene>(17004);
					if(wineCounterScene != null) {
						wineCounterScene.UpdateUiForCollectionEnd();
					}
				}



				base.CloseDialog();
			}
		}
	}
}

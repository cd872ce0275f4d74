/*
 * Shows a reward popup for one collected item and credits the item when the popup closes. Callers
 * set the reward flags with InitializeCollectibleCollectedScene and then call
 * ShowCollectibleCollectedDialog. That method stores the item id and count, fills the item image
 * and count text, and picks a plain, VIP or VIP-with-ad layout from the flags. CloseDialog reads
 * the same stored id and count to add the item to game state by entity type. It then may show an
 * interstitial ad, runs the finish selector and closes. The close button and the automatic hide
 * both go through CloseDialog.
 */
using Neuron;
using UnityEngine;
using UI = UnityEngine.UI;

namespace StarChef
{
public class CollectibleCollectedScene : DialogScene
{
	/// <summary>
	/// When true, CloseDialog shows an interstitial ad after crediting the item; the constructor
	/// starts it false.
	/// </summary>
	protected bool mCanShowAd;

	/// <summary>
	/// Stored by ShowCollectibleCollectedDialog and read back by CloseDialog to credit the item;
	/// Initialize resets both to 0.
	/// </summary>
	protected uint mCollectedItemId;
	protected int mCollectedCount;

	public CollectibleCollectedSceneTags m_Collectible;
	public CollectibleCollectedSceneTags mVipBenefit;
	public UI::Text mVIPMoneyBackDesc;

	public GameObject m_Close;

	/// <summary>
	/// Awake resets this to null, so it must be set after Awake; CloseDialog calls it just before
	/// the base close.
	/// </summary>
	private CSelectorWithParam mCollectionDidFinishSel;

	/// <summary>
	/// Set by InitializeCollectibleCollectedScene, which must run before
	/// ShowCollectibleCollectedDialog; together the two flags pick the VIP or VIP-with-ad layout.
	/// </summary>
	private bool mIsVipReward;
	private bool mIsAdReward;

	//Constructor
	public CollectibleCollectedScene()
		: base()
	{
		mCanShowAd = false;
	}

	//Methods
	public void SetCanShowAd(bool inShowAd)
	{
		mCanShowAd = inShowAd;
	}

	public override void	Awake()
	{
		base.Awake();
		mCollectionDidFinishSel = null;
	}

	//Initialize the scene
	private void Initialize ()
	{
		mCollectedItemId = 0;
		mCollectedCount = 0;

		mIsVipReward = false;
		mIsAdReward = false;
		mVIPMoneyBackDesc.gameObject.SetActive (false);
	}

	//Initialize the Collectible Collected Scene
	public void InitializeCollectibleCollectedScene(bool isVip = false, bool isAd = false)
	{
		// Resets the stored id, count and flags, so calling this after
		// ShowCollectibleCollectedDialog would leave CloseDialog with id 0.
		Initialize ();
		CanCloseDialogForOutsideTap = true;
		//Set the header
		SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Collectible.m_Count, "collected_item_count", true, false, false);

		mIsVipReward = isVip;
		mIsAdReward = isAd;
	}

	public void SetFontColorAtIndex()
	{
		SCTelraRaManager.Instance().ApplyPILBenefitTextMaterialTo(m_Collectible.m_Count, TelraRaBenifitType.eEnhancedDailyBonus, SCDefaults.SC_UI_RECIPE_NAME_FONT_MATERIAL, false);
	}
	public void SetCollectionDidFinishSelector(CSelectorWithParam inSel)
	{
		mCollectionDidFinishSel = inSel;
	}

	//Show a collectible that has been collected
	public void ShowCollectibleCollectedDialog(uint inCollectedItemId, int inCollecedCount, bool mShouldHideAutomatically = false, float inAutoHideDuration = 3.0f)
	{
		if (m_Close != null && m_Close.GetComponent<UI::Button> () != null)
		{
			m_Collectible.m_Img.GetComponent<UI::Image> ().raycastTarget = false;
			UI::Button close = m_Close.GetComponent<UI::Button> ();
			close.interactable = true;
			// Clearing first keeps repeated shows from stacking several CloseDialog handlers on
			// the same button.
			close.onClick.RemoveAllListeners ();
			close.onClick.AddListener (() => {
				CloseDialog();
			});
		}

		//Collected item id
		mCollectedItemId = inCollectedItemId;
		mCollectedCount = inCollecedCount;

		//Set the sprite for the collected item
		SCGameEntity    lGameEntity = SCGameEntityManager.Instance.GetGameEntity(mCollectedItemId);

		// Start from the plain layout; the VIP branches below turn the extra parts back on.
		mVipBenefit.m_ObjRef.gameObject.SetActive (false);
		m_Collectible.m_ObjRef.gameObject.SetActive (true);
		m_Collectible.m_Indicator.gameObject.SetActive (false);

		// The image source depends on the type. Recipes use FillItemForElement; farm items use the
		// ingredients folder with subtype 0 and the ingredient image name; other types use their
		// own type and subtype folder with image name 0.
		GameObject_Ext.RemoveAllChilds (m_Collectible.m_Img);
		if (lGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe) {
			SCGameObjectManager.Instance.FillItemForElement ((UI::Image)m_Collectible.m_Img.GetComponent<UI::Image>(),SCGameEntityTypes.eSCGameEntityTypeRecipe,(int)lGameEntity.GetEntityID(),true,null,"gen_texture/",true);
		}
		else if (lGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems) {
			string lFolderPath = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeIngredients,0);
			string lImagePath = lFolderPath + "/" + lGameEntity.GetIngredientImageName();
			UIUtilities.FillImage(m_Collectible.m_Img.GetComponent<UI::Image>(),lImagePath,null,"gen_texture/",true);
		}
		else {
			string lFolderPath = SCGameEntityManager.Instance.GetImagePath(lGameEntity.GetEntityType(),(int)lGameEntity.GetEntitySubType());
			lFolderPath = lFolderPath + "/" + lGameEntity.GetImageName(0);
			UIUtilities.FillImage(m_Collectible.m_Img.GetComponent<UI::Image>(),lFolderPath,null,"gen_texture/",true);
		}

		//Set the Collected Item Number
		GameObject_Ext.SetText(m_Collectible.m_Count, string.Format("+{0:n0}", mCollectedCount));
		m_Collectible.m_BkgGlow.GetComponent<UI::Image>().enabled = false;
		AnimationManager.Instance().LoadAnimationForElement(m_Collectible.m_BkgGlow, "ui/star_glow_anim", string.Empty, "assets/images/ui_graphics/level_up", true, 1);

		//Show for 3 seconds if requested
		if (mShouldHideAutomatically)
		{
			// The call is scheduled on this gameObject, so the LeanTween.cancel in CloseDialog
			// drops it if the dialog closes earlier.
			LeanTween.delayedCall(this.gameObject,inAutoHideDuration,(object inObj)=>{
				CloseDialog();
			});
		}

		#region POWERUPS
		// VIP reward without an ad: the money-back cash is zeroed and the description shown. Its
		// text is set only for the two ids below; for any other id it keeps whatever text it
		// already had.
		if (!mIsAdReward && mIsVipReward) {
			m_Collectible.m_Indicator.gameObject.SetActive (true);
			SCVIPManager.Instance.SetMoneyBackCash (0);
			mVIPMoneyBackDesc.gameObject.SetActive (true);
			if (lGameEntity.GetEntityID () == 12007u)
				GameObject_Ext.SetText (mVIPMoneyBackDesc, CLocalizationManager.Instance().GetLocalizedStringForKey("VIP_CSHBCK_DESC3", string.Empty));
			else if (lGameEntity.GetEntityID () == 12008u)
				GameObject_Ext.SetText (mVIPMoneyBackDesc, CLocalizationManager.Instance().GetLocalizedStringForKey("VIP_CNBCK_DESC3", string.Empty));
		}
			
		// VIP reward with an ad: the VIP panel gets its own copy of the item image, chosen by the
		// same type rules as above, and shows part of the count.
		if (mIsAdReward && mIsVipReward) {
			mVipBenefit.m_ObjRef.gameObject.SetActive (true);
			mVipBenefit.m_Indicator.gameObject.SetActive (true);
            mVIPMoneyBackDesc.gameObject.SetActive (true);
            GameObject_Ext.SetText(mVIPMoneyBackDesc, CLocalizationManager.Instance().GetLocalizedStringForKey("VIP_AD_RWD_DESC3", string.Empty));


            GameObject_Ext.RemoveAllChilds (mVipBenefit.m_Img);
			if (lGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe) {
				SCGameObjectManager.Instance.FillItemForElement ((UI::Image)mVipBenefit.m_Img.GetComponent<UI::Image>(),SCGameEntityTypes.eSCGameEntityTypeRecipe,(int)lGameEntity.GetEntityID(),true,null,"gen_texture/",true);
			}
			else if (lGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems) {
				string lFolderPath = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeIngredients,0);
				string lImagePath = lFolderPath + "/" + lGameEntity.GetIngredientImageName();
				UIUtilities.FillImage(mVipBenefit.m_Img.GetComponent<UI::Image>(),lImagePath,null,"gen_texture/",true);
			}
			else {
				string lFolderPath = SCGameEntityManager.Instance.GetImagePath(lGameEntity.GetEntityType(),(int)lGameEntity.GetEntitySubType());
				lFolderPath = lFolderPath + "/" + lGameEntity.GetImageName(0);
				UIUtilities.FillImage(mVipBenefit.m_Img.GetComponent<UI::Image>(),lFolderPath,null,"gen_texture/",true);
			}								
            // VIP-Ad Rewards Update Amount
			int individualValue = mCollectedCount / SCVIPManager.Instance.GetCurrentVIPBenefit (SCVIPBenefit.eAdsReward);
			int multiplierValue = mCollectedCount - individualValue;
			GameObject_Ext.SetText(m_Collectible.m_Count, string.Format("+{0:n0}", individualValue));
			GameObject_Ext.SetText(mVipBenefit.m_Count, string.Format("+{0:n0}", multiplierValue));

			mVipBenefit.m_BkgGlow.GetComponent<UI::Image>().enabled = false;
			AnimationManager.Instance().LoadAnimationForElement(mVipBenefit.m_BkgGlow, "ui/star_glow_anim", string.Empty, "assets/images/ui_graphics/level_up", true, 1);

			//Show for 3 seconds if requested
			if (mShouldHideAutomatically)
			{
				LeanTween.delayedCall(this.gameObject,inAutoHideDuration,(object inObj)=>{
					CloseDialog();
				});
			}
		}
		#endregion
	}

	//Close Dialog
	public override void CloseDialog()
	{
		// The pending collectible is cleared, a VIP reward is marked collected and user state is
		// saved before the item is credited below.
		SCCollectiblesConfigManager.Instance ().UpdateCollectibleToBeCollected (0, 0, false);
		if (mIsVipReward) {
			SCVIPManager.Instance.SetIsVIPRewardCollected (true);
		}
		SCUserStateManager.Instance.SaveUserStateForPlayer(false, false);

		SCGameEntity    lGameEntity = SCGameEntityManager.Instance.GetGameEntity(mCollectedItemId);
		LeanTween.cancel(this.gameObject);
		Vector3 lFromPos = m_Collectible.m_Img.transform.position;
		// Recipes become cooked recipes and refresh the order wheel, while farm items and
		// ingredients become available ingredients. Other types play the collectibles animation
		// from the image position and update the counter dialog when GetDialogScene finds it.
		if (lGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe) {
			SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStorageCollectionUI(lGameEntity,lFromPos,mCollectedCount, false);
			SCGameStateManager.Instance.AddCookedRecipe(lGameEntity.GetEntityID(),mCollectedCount);
			SCUserInterfaceManager.Instance().GetGameScene().UpdateOrderWheelOnTerrain();
		}
		else if (lGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems) {
			SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStorageCollectionUI(lGameEntity,lFromPos,mCollectedCount, false);
			SCGameStateManager.Instance.AddAvailableIngredient(lGameEntity.GetEntityID(),mCollectedCount);
		}
		else if (lGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeIngredients) {
			SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStorageCollectionUI(lGameEntity,lFromPos,mCollectedCount, false);
			SCGameStateManager.Instance.AddAvailableIngredient(lGameEntity.GetEntityID(),mCollectedCount);
		}
		else {
			SCUserInterfaceScene lSCScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
			Vector3 lPos = m_Collectible.m_Img.gameObject.transform.position;
			lSCScene.ShowCollectiblesCollectingAnimation(lPos,mCollectedItemId,mCollectedCount);
			WineCounterUIScene counterUI = SceneHandler.Instance().GetDialogScene<WineCounterUIScene>(17004);
			if(counterUI != null)
			{
				counterUI.UpdateUiForCollectionEnd();
			}
		}

		if (mCanShowAd) {
			SCAdManager.Instance.ShowInterstiaialAd(SCInterstitialAdConfigId.eSCInterstitialAdConfigIdGiftBoxClaim);
		}

		if(mCollectionDidFinishSel != null)
		{
			mCollectionDidFinishSel(this);
		}

		//Close the element
		base.CloseDialog();
	}
}
}

/*
 * Shows a special-offer popup for either an academy offer or a workshop offer, chosen by the flag
 * that Intialize sets before SetupScene runs. SetupScene asks the matching lookup helper for a
 * discount. If one is found, it fills the percentage panel and the description; otherwise, if the
 * offer is active, it hides the discount panel and shows the extra-slot count instead. The
 * building image and remaining duration are filled for the chosen kind either way. Pressing "show
 * me" closes the dialog and opens the academy chef tab or the workshop appliance tab, following
 * the same flag.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class SpecialOfferDialog : DialogScene
	{
		public Text mHeaderText, mDescText, mButtonText, mDiscountText, mOffText, mDurationText;
		public Button mShowMeButton;
		public Image mBuildingImage;

		public Button mCloseButton;
		public GameObject mDiscountPanel;
		public Text mExtraSlotText;
		/// <summary>
		/// Defaults to false, so a dialog set up without calling Intialize shows the workshop offer
		/// and opens the workshop tab.
		/// </summary>
		bool isAcademyOffer = false;
		/// <summary>
		/// Written only on the extra-slot path; stays 0 when a discount is found or no offer is
		/// active.
		/// </summary>
		int mExtraSlotCount = 0;
		void Start ()
		{
			mCloseButton.onClick.AddListener(() =>      { CloseDialog();
				
			});
			mShowMeButton.onClick.AddListener (() => {
				ShowMeButtonClicked();
			});
		}

		/// <summary>
		/// Must be called before SetupScene, which reads this flag once to decide all of the
		/// dialog's content.
		/// </summary>
		public void Intialize(bool value){
			isAcademyOffer = value;
		}

		public override void SetupScene ()
		{

			mHeaderText.SetText (CLocalizationManager.Instance ().GetLocalizedStringForKey ("SPL_OFF_HDR", string.Empty));
			mButtonText.SetText (CLocalizationManager.Instance ().GetLocalizedStringForKey ("SHOW_ME", string.Empty));
			if (isAcademyOffer) {
				SCDiscountInfo discountInfo = GetDiscountDetailsOfAcademyOffer ();
				if (discountInfo != null) {
					// The coin discount wins whenever it is positive; e.g. coin 0 and time 25
					// shows "25%", while coin 10 and time 25 shows "10%".
					int discountPercentage = (discountInfo.GetCoinDiscountPercent () > 0) 
						? discountInfo.GetCoinDiscountPercent () : discountInfo.GetTimeDiscountPercent ();
					mDiscountText.SetText (discountPercentage + "%");
					mOffText.SetText (CLocalizationManager.Instance().GetLocalizedStringForKey ("OFF", string.Empty));
					string discountDescription = CLocalizationManager.Instance ().GetLocalizedStringForKey ("ADMY_OFFR_DESC", string.Empty);
					mDescText.SetText (Neuron.CUtilities.CStringWithFormat (discountDescription, discountPercentage));
				} else if (SCAcademyOfferManager.Instance.IsOfferActive ()) {
					mExtraSlotCount = SCAcademyOfferManager.Instance.GetAdditionalOfferSlotsCount ();
					string extraSlotDescription = CLocalizationManager.Instance ().GetLocalizedStringForKey ("ADMY_ADD_SLOT", string.Empty);
					mDescText.SetText (Neuron.CUtilities.CStringWithFormat (extraSlotDescription, mExtraSlotCount));
					mDiscountPanel.SetActive (false);
					mExtraSlotText.gameObject.SetActive (true);
					mExtraSlotText.SetText (CLocalizationManager.Instance ().GetLocalizedStringForKey ("EXTRA_SLOT", string.Empty));
				}
				// The academy image comes from a game entity fetched by a fixed id, whereas the
				// workshop branch loads a fixed texture path.
				SCGameEntity academyEntity = SCGameEntityManager.Instance.GetGameEntity (10187);
				LoadEntityImageToElement (academyEntity, mBuildingImage, true, string.Empty);
				mDurationText.SetText (SCUtilities.GetShortStringForTime (SCAcademyOfferManager.Instance.GetOfferDuration ()));
			} else {
				SCDiscountInfo discountInfo = GetDiscountDetailsOfWorkshopOffer ();
				if (discountInfo != null) {
					int discountPercentage = (discountInfo.GetCoinDiscountPercent () > 0) 
						? discountInfo.GetCoinDiscountPercent () : discountInfo.GetTimeDiscountPercent ();
					mDiscountText.SetText (discountPercentage + "%");
					mOffText.SetText (CLocalizationManager.Instance().GetLocalizedStringForKey ("OFF", string.Empty));
					string discountDescription = CLocalizationManager.Instance ().GetLocalizedStringForKey ("WRKSP_OFFR_DESC", string.Empty);
					mDescText.SetText (Neuron.CUtilities.CStringWithFormat (discountDescription, discountPercentage));
				} else if (SCWorkshopOfferManager.Instance.IsOfferActive ()) {
					mExtraSlotCount = SCWorkshopOfferManager.Instance.GetAdditionalOfferSlotsCount ();
					string extraSlotDescription = CLocalizationManager.Instance ().GetLocalizedStringForKey ("WRKSP_ADD_SLOT", string.Empty);
					mDescText.SetText (Neuron.CUtilities.CStringWithFormat (extraSlotDescription, mExtraSlotCount));
					mDiscountPanel.SetActive (false);
					mExtraSlotText.gameObject.SetActive (true);
					mExtraSlotText.SetText (CLocalizationManager.Instance ().GetLocalizedStringForKey ("EXTRA_SLOT", string.Empty));
				}
				UIUtilities.FillImage (mBuildingImage, "assets/images/ui_graphics/workshop_scene/factory_building", null, "gen_texture/");
				mDurationText.SetText (SCUtilities.GetShortStringForTime (SCWorkshopOfferManager.Instance.GetOfferDuration()));
			}
		}
			
		/// <summary>
		/// Closes this dialog, then routes to a tab using the same flag that SetupScene used.
		/// </summary>
		public void ShowMeButtonClicked(){
			CloseDialog ();
			if (isAcademyOffer) {
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowAcademyUIeScene(AcademyUITabNames.eAcademyUITabChef);
			} else {
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowWorkshopUIScene(WorkshopUITabNames.eWorkshopUITabAppliance);
			}
		}

		public override void CloseDialog ()
		{
			base.CloseDialog ();
		}

		/// <summary>
		/// Checks the group types in the order chef, waiter, other and returns the first one that
		/// has an offer; it returns null when none does, and SetupScene treats null as the
		/// extra-slot case.
		/// </summary>
		public SCDiscountInfo GetDiscountDetailsOfAcademyOffer(){
			SCDiscountInfo discountInfo = null;
			// check if chef type offer is available
			if (SCAcademyOfferManager.Instance.DoesOfferExistsForType ("chef")) {
				discountInfo = SCAcademyOfferManager.Instance.GetDiscountInfoForGroupType("chef");
			} else if (discountInfo == null && SCAcademyOfferManager.Instance.DoesOfferExistsForType ("waiter")) {
				discountInfo = SCAcademyOfferManager.Instance.GetDiscountInfoForGroupType("waiter");
			} else if (discountInfo == null && SCAcademyOfferManager.Instance.DoesOfferExistsForType ("other")) {
				discountInfo = SCAcademyOfferManager.Instance.GetDiscountInfoForGroupType("other");
			}
			return discountInfo; 
		}

		/// <summary>
		/// Uses the same priority lookup with appliance checked before other; it returns null when
		/// neither has an offer.
		/// </summary>
		public SCDiscountInfo GetDiscountDetailsOfWorkshopOffer(){
			SCDiscountInfo discountInfo = null;
			// check if appliance type offer is available
			if (SCWorkshopOfferManager.Instance.DoesOfferExistsForType ("appliance")) {
				discountInfo = SCWorkshopOfferManager.Instance.GetDiscountInfoForGroupType("appliance");
			} else if (SCWorkshopOfferManager.Instance.DoesOfferExistsForType ("other")) {
				discountInfo = SCWorkshopOfferManager.Instance.GetDiscountInfoForGroupType("other");
			}
			return discountInfo; 
		}
	}
}
